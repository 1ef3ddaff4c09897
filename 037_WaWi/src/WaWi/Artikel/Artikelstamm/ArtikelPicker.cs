/*
 * Implements a Windows Forms picker that turns a typed number into an article, optionally by way
 * of a customer catalog, and calls OnAuswahlGeändert when the chosen article changes. Text,
 * ArtikelNummer and PickerValidating all pass the typed value to one resolution routine. That
 * routine loads the master article and the matching catalog entries, then selects one of them
 * directly, asks the user in KundenkatalogAuswahlDialog, or throws. Suchen opens the article
 * search form and applies the result in a similar way, and SetArtikelNummer lets callers pass an
 * already known variant or catalog entry. The fields artikel and kundenkatalog hold the current
 * selection together, and the mode and flag fields decide which resolution path runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WaWi.Artikel.Kundenkatalog;
using WaWi.Belege.BaseGUI;
using WaWi.Geschäftspartner;


namespace WaWi.Artikel.Artikelstamm
{
    using Kundenkatalog = WaWi.Artikel.Kundenkatalog.Kundenkatalog;

	public class ArtikelPicker:BasePicker
	{
        public ArtikelTyp FilterTyp;
        public const int TextBoxStandardWidth = 87;
        /// <summary>
        /// Selects the catalog behaviour: Nein skips every catalog lookup, AlsEingabeZulassen lets
        /// a catalog entry's own number and texts become the selection, and the other values
        /// resolve through the catalog but select only the entry's article.
        /// </summary>
        public KundenkatalogVerwenden KundenkatalogVerwenden;
        /// <summary>
        /// Customer passed to every catalog lookup; whether it is null is also passed to
        /// KundenkatalogAuswahlDialog.
        /// </summary>
        public Geschäftspartner.Kunden KundeFürKatalog;

        /// <summary>
        /// Currently selected article; null means nothing is selected.
        /// </summary>
        Artikel artikel;

        string artikelnummer = "";
        /// <summary>
        /// Decides whether the ArtikelNummer setter rethrows a resolution error. The setter resets
        /// it to true on entry, so only a ClearException call made while the setter is running
        /// turns the rethrow off.
        /// </summary>
        bool handleException = true;
        /// <summary>
        /// True for interactive resolution. SetArtikelNummer sets it to false for a single call so
        /// the setter attaches catalog data to an already loaded variant instead of searching.
        /// </summary>
        bool manuelleZuordnungKundenkatalog = true;

        readonly bool artikelValidieren = true;
        bool suchmodus = true;
        protected System.Windows.Forms.Control bezeichnungsControl;
        /// <summary>
        /// Catalog entry behind the current selection. It is null whenever a plain master article
        /// is selected.
        /// </summary>
        protected Kundenkatalog kundenkatalog;
        private System.ComponentModel.IContainer components;

        public ArtikelPicker():
            base(true)
        {
            InitializeComponent();
            // The number box gets its standard width only when a user is signed in; otherwise it
            // keeps the designer width.
            if (User.Current != null)
                tbNummer.Width = TextBoxStandardWidth;
        }

        public Artikel Artikel
		{
            get { return artikel; }
            set
            {
                // In search mode the change notification fires only for a real change: the same
                // reference, or two objects with the same ID, do not count. An old article with ID
                // 5 replaced by a freshly loaded object with ID 5 raises no event. Outside search
                // mode every assignment raises it.
                bool change;
                if (Suchmodus)
                    change = artikel != value && (artikel == null || value == null || artikel.ID != value.ID);
                else
                    change = true;
                artikel = value;
                // The two text boxes are always kept in line with the new value, even when no
                // event follows.
                if (value != null)
                {
                    tbNummer.Text = value.QualifizierteNummer;
                    tbBezeichnung.Text = value.Bezeichnung;
                }
                else
                {
                    tbNummer.Text = string.Empty;
                    tbBezeichnung.Text = string.Empty;
                }

                if (change)
                    OnAuswahlGeändert();
            }
		}

        public BasisArtikel BasisArtikel
        {
			// Null when no article is selected.
			get { return artikel?.BasisArtikel; }
        }

        public Kundenkatalog Kundenkatalog
        {
            get { return kundenkatalog; }
        }

        public bool ArtikelValidieren
        {
            get { return artikelValidieren; }
            set { }
        }

		public bool getFocus
		{
			get { return tbNummer.Focused; }
		}

        public bool Suchmodus
        {
            get { return suchmodus; }
            set { suchmodus = value; }
        }

        public override int DatensatzID
        {
            // Returns the selected article's ID, or the toolkit's null-safe value when nothing is
            // selected.
            get { return DatensatzToolkit.GetNullSafeID(artikel); }
            // Setting an ID that the toolkit rejects clears the selection instead of loading
            // anything.
            set { this.Artikel = DatensatzToolkit.IsValidID(value) ? Artikel.Load(value) : null; }
        }

        public string ArtikelNummer
        {
            get { return tbNummer.Text; }
            set 
            {
                // Reset on each assignment so an earlier ClearException does not carry over to
                // this call.
                handleException = true;
                try
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        // Wenn nur die Variante ausgewählt wurde, dann muss der Artikel auch geladen werden 
                        if (manuelleZuordnungKundenkatalog && artikel != null && artikel.Artikelnummer == value && artikel.KundenArtikelstammID == 0)
                        {
                            // This block leaves without reloading when the text still shows the
                            // current plain article. Since the enclosing check has already matched
                            // the numbers, it returns when the mode is Nein or when the article
                            // has no catalog entries for the customer. Otherwise it goes on so
                            // that the user can still pick a catalog entry.
                            if (KundenkatalogVerwenden == KundenkatalogVerwenden.NurSuche || (KundenkatalogVerwenden == KundenkatalogVerwenden.Nein) || kundenkatalog == null)
                            {
                                if (artikel.Artikelnummer != value || KundenkatalogVerwenden == KundenkatalogVerwenden.Nein || Kundenkatalog.LoadKundenkatalogartikel(KundeFürKatalog, artikel, null, true).Count == 0)
                                    return;
                            }
                        }
                        // Die Zuordnung zum Kundenkatalog bleibt erhalten
                        if (KundenkatalogVerwenden == KundenkatalogVerwenden.AlsEingabeZulassen && kundenkatalog != null && kundenkatalog.Nummer == value)
                            return;
                        // Catalog-aware path. The else branch further down loads the article by
                        // number and nothing else.
                        if (KundenkatalogVerwenden != KundenkatalogVerwenden.Nein)
                        {
                            if (manuelleZuordnungKundenkatalog)
                            {
                                // Catalog entries are looked up by the typed number and the master
                                // article by the same number. A failed master load is swallowed
                                // and leaves stamm null, so a number that exists only as a
                                // customer number can still resolve.
                                List<Kundenkatalog> kunden = Kundenkatalog.LoadKundenkatalogartikel(KundeFürKatalog, null, value, false);
                                Artikel stamm = null;
                                try
                                {
                                    stamm = Artikel.Load(value);
                                }
                                catch { }

                                // An article with ID 1 is refused with the standard-article
                                // message when no catalog entry matches. If catalog entries exist,
                                // the master hit is dropped instead, and only the entries are
                                // offered.
                                if (stamm != null &&  stamm.ID == 1 && artikelValidieren)
                                {
                                    if (kunden.Count == 0)
                                        throw new InvalidOperationException(Sprachtools.Translate("Der Standardartikel darf nicht verwendet werden"));
                                    else
                                    {
                                        stamm = null;
                                    }
                                }
                                // In input mode the catalog entries of the master article found
                                // are merged in as well. Entries whose ID is not yet in the list
                                // go to the front, so the dialog lists the master article's own
                                // entries first.
                                if (stamm != null && KundenkatalogVerwenden == KundenkatalogVerwenden.AlsEingabeZulassen)
                                {
                                    foreach (Kundenkatalog neueKunden in Kundenkatalog.LoadKundenkatalogartikel(KundeFürKatalog, stamm, null, true))
                                    {
                                        bool found = false;
                                        foreach (Kundenkatalog l in kunden)
                                        {
                                            if (l.ID == neueKunden.ID)
                                            {
                                                found = true;
                                                break;
                                            }
                                        }
                                        if (!found)
                                        {
                                            kunden.Insert(0,neueKunden);
                                        }
                                    }
                                }
                                // The four branches cover every combination: master only, one
                                // catalog entry only, master plus entries or several entries, and
                                // nothing at all.
                                if (stamm != null && kunden.Count == 0)
                                {
                                    kundenkatalog = null;
                                    this.Artikel = stamm;
                                    tbNummer.Text = stamm.QualifizierteNummer;
                                    tbBezeichnung.Text = stamm.Bezeichnung;
                                }
                                else if (stamm == null && kunden.Count == 1)
                                {
                                    // In input mode the entry's number, ID and both texts are
                                    // written onto the object now held in artikel, and the box
                                    // shows the customer number. Otherwise only the entry's
                                    // article is selected.
                                    if (KundenkatalogVerwenden == KundenkatalogVerwenden.AlsEingabeZulassen)
                                    {
                                        this.kundenkatalog = kunden[0];
                                        this.Artikel = this.kundenkatalog.Artikel;
                                        this.artikel.Kundenartikelnummer = this.kundenkatalog.Nummer;
                                        this.artikel.KundenArtikelstammID = kundenkatalog.ID;
                                        this.artikel.Bezeichnung = this.kundenkatalog.Bezeichnung1;
                                        this.artikel.Beschreibung = this.kundenkatalog.Bezeichnung2;
                                        tbNummer.Text = kundenkatalog.Nummer;
                                        tbBezeichnung.Text = kundenkatalog.Bezeichnung1;
                                    }
                                    else
                                    {
                                        kundenkatalog = null;
                                        this.Artikel = kunden[0].Artikel;
                                        tbNummer.Text = artikel.QualifizierteNummer;
                                        tbBezeichnung.Text = artikel.Bezeichnung;
                                    }
                                }
                                else if (stamm != null || kunden.Count > 1)
                                {
                                    // Sollte der Kundenartikel gleich der Stammnummer sein, kann der Kundenartikel 
                                    // aus der Liste entfernt werden
                                    for (int i = 0 ; i < kunden.Count;i++ )
                                    {
                                        // Removes entries that merely repeat the master number:
                                        // for example, an entry numbered A100 whose article is
                                        // A100 while the master is A100. The index is stepped back
                                        // after each removal so the next element is not skipped.
                                        if (stamm != null && kunden[i].Artikel.Artikelnummer == kunden[i].Nummer && kunden[i].Nummer == stamm.Nummer)
                                        {
                                            kunden.RemoveAt(i);
                                            i--;
                                        }
                                    }
                                    // If all entries were removed as duplicates, the master
                                    // article is selected without a dialog.
                                    if (kunden.Count > 0)
                                    {
                                        using (KundenkatalogAuswahlDialog dialog = new KundenkatalogAuswahlDialog(kunden, stamm, KundeFürKatalog == null, KundenkatalogVerwenden))
                                        {
                                            dialog.ShowDialog(this.ParentForm as IWin32Window);
                                            if (dialog.StammartikelAusgewählt)
                                            {
                                                kundenkatalog = null;
                                                this.Artikel = stamm;
                                                tbNummer.Text = stamm.QualifizierteNummer;
                                                tbBezeichnung.Text = stamm.Bezeichnung;
                                            }
                                            else if (dialog.KundenkatalogAusgewählt != null)
                                            {
                                                if (KundenkatalogVerwenden == KundenkatalogVerwenden.AlsEingabeZulassen)
                                                {
                                                    this.kundenkatalog = dialog.KundenkatalogAusgewählt;
                                                    // The catalog number, ID and consignment flags are
                                                    // put on the entry's article before it is selected.
                                                    // The number, ID and texts are then written again on
                                                    // whatever artikel holds after the setter has run.
                                                    this.kundenkatalog.Artikel.Kundenartikelnummer = this.kundenkatalog.Nummer;
                                                    this.kundenkatalog.Artikel.KundenArtikelstammID = this.kundenkatalog.ID;
                                                    this.kundenkatalog.Artikel.EinkaufKonsignation = this.kundenkatalog.EinkaufKonsignation;
                                                    this.kundenkatalog.Artikel.VerkaufKonsignation = this.kundenkatalog.VerkaufKonsignation;
                                                    this.Artikel = this.kundenkatalog.Artikel;
                                                    this.artikel.KundenArtikelstammID = this.kundenkatalog.ID;
                                                    this.artikel.Kundenartikelnummer = this.kundenkatalog.Nummer;
                                                    this.artikel.Beschreibung = this.kundenkatalog.Bezeichnung2;
                                                    this.artikel.Bezeichnung = this.kundenkatalog.Bezeichnung1;
                                                    tbNummer.Text = kundenkatalog.Nummer;
                                                    tbBezeichnung.Text = kundenkatalog.Bezeichnung1;
                                                }
                                                else
                                                {
                                                    kundenkatalog = null;
                                                    this.Artikel = dialog.KundenkatalogAusgewählt.Artikel;
                                                    tbNummer.Text = artikel.QualifizierteNummer;
                                                    tbBezeichnung.Text = artikel.Bezeichnung;
                                                }
                                            }
                                            else
                                            {
                                                // Dialog closed without a choice: the box goes back
                                                // to the previous selection, showing the customer
                                                // number if the current article came from a catalog
                                                // entry, otherwise its article number, or empty if
                                                // nothing was selected.
                                                tbNummer.Text = (artikel == null || artikel.KundenArtikelstammID == 0) ?  ( artikel ==null ? "" :  artikel.Artikelnummer)  : artikel.Kundenartikelnummer;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        kundenkatalog = null;
                                        this.Artikel = stamm;
                                        tbNummer.Text = stamm.QualifizierteNummer;
                                        tbBezeichnung.Text = stamm.Bezeichnung;
                                    }
                                }
                                else if (stamm == null && kunden.Count == 0)
                                {
                                    kundenkatalog = null;
                                    // Neither a master article nor a catalog entry matches the
                                    // number.
                                    throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der von Ihnen gesuchte Stammartikel existiert nicht."));
                                }
                            }
                            else
                            {
                                // Non-manual path: the article itself stays as it is, and only the
                                // catalog entry is decided. An existing entry for this article and
                                // number is reused. Otherwise a new, unsaved Kundenkatalog is
                                // built when the number differs from the article's own number.
                                kundenkatalog = null;
                                if (artikel != null)
                                {
                                    List<Kundenkatalog> kunden = Kundenkatalog.LoadKundenkatalogartikel(KundeFürKatalog, artikel, value, false);
                                    if (kunden.Count > 0)
                                    {
                                        kundenkatalog = kunden[0];
                                        tbNummer.Text = value;
                                    }
                                }
                                if (kundenkatalog == null && value != artikel.Nummer)
                                {
                                    kundenkatalog = new Kundenkatalog();
                                    kundenkatalog.Artikel = this.artikel;
                                    kundenkatalog.Bezeichnung1 = artikel.Bezeichnung;
                                    kundenkatalog.Bezeichnung2 = artikel.Beschreibung;
                                    kundenkatalog.Nummer = value;
                                    tbNummer.Text = value;
                                }
                            }
                        }
                        else
                        {
                            // Without the catalog, load errors are not swallowed here and reach
                            // the catch block below.
                            Artikel stamm = Artikel.Load(value);
                            if (stamm.ID == 1 && artikelValidieren)
                                throw new InvalidOperationException(Sprachtools.Translate("Der Standardartikel darf nicht verwendet werden"));
                            this.Artikel = stamm;
                        }
                    }
                    else
                    {
                        // An empty or null value clears the whole selection.
                        kundenkatalog = null;
                        this.Artikel = null; 
                    }
                    // Only reached when resolution finished without an early return or exception.
                    artikelnummer = value;
                }
                catch (Exception ex)
                {
                    // Any failure clears the selection but leaves the typed text in the box, and
                    // notifies listeners. The error is rethrown only when both handleException and
                    // artikelValidieren are set.
                    kundenkatalog = null;
                    this.Artikel = null;
                    tbNummer.Text = value;
                    OnAuswahlGeändert();
                    if (handleException && artikelValidieren)
                        throw ex;
                }
            }
        }

        /// <summary>
        /// Die zu wählende Artikelnummer
        /// </summary>
        public override string Text
        {
            // Text is the raw box content, so it can differ from the selected article's number
            // after a failed resolution.
            get
            {
                return tbNummer.Text;
            }
            set
            {
                // Assigning Text runs the full number resolution, dialogs and exceptions included.
                ArtikelNummer = value;
            }
        }

        /// <summary>
        /// Applies an externally chosen number. A catalog entry with a nonzero stamm ID wins
        /// outright. With the mode Nein, or a variant ID below 2, the number goes through normal
        /// resolution. Otherwise the variant is loaded by ID and the number is resolved against it
        /// without any search.
        /// </summary>
        public void SetArtikelNummer(string ArtikelNummer, int VariantenID, Kundenkatalog Kundenartikel, int KundenartikelstammID)
        {
            if (Kundenartikel != null && KundenartikelstammID != 0) // Wenn Kundenartikelsuche auch Kundenartikel gesucht ist vorziehen
            {
                this.Artikel = Kundenartikel.Artikel;
                this.artikel.Kundenartikelnummer = Kundenartikel.Nummer;
                this.artikel.KundenArtikelstammID = Kundenartikel.ID;
                this.artikel.Bezeichnung = Kundenartikel.Bezeichnung1;
                this.artikel.Beschreibung = Kundenartikel.Bezeichnung2;
                tbNummer.Text = Kundenartikel.Nummer;
                tbBezeichnung.Text = Kundenartikel.Bezeichnung1;
            }
            else if ((KundenkatalogVerwenden == KundenkatalogVerwenden.Nein) || (VariantenID < 2))
            {
                this.ArtikelNummer = ArtikelNummer;
            }
            else
            {
                this.Artikel = Artikel.Load(VariantenID);

                // Switching to non-manual makes the setter attach catalog data to the variant just
                // loaded instead of searching. The finally block restores interactive mode even
                // when the setter throws.
                manuelleZuordnungKundenkatalog = false;
                try
                {
                    this.ArtikelNummer = ArtikelNummer;
                }
                finally
                {
                    manuelleZuordnungKundenkatalog = true;
                }
            }
        }

        public void SetBezeichnungsBox(Control BezeichnungsControl)
        {
            bezeichnungsControl = BezeichnungsControl;
            // The description control can now start a search with the configured search key,
            // through bezeichnungsControl_KeyDown.
            bezeichnungsControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.bezeichnungsControl_KeyDown);
        }

		public void setFocus()
		{
			tbNummer.Focus();
		}



        protected override bool Suchen()
        {
            string suchString;
            // Searches with the number box text unless a separate description control exists and
            // the focus lies outside the picker; in that case the description text is used.
            if (this.bezeichnungsControl == null || ContainsFocus)
            {
                suchString = tbNummer.Text;
            }
            else
            {
                suchString = bezeichnungsControl.Text;
            }
            try
            {
                // With an empty search text, the Bez1 text of an ArtikelAuswahlDialog or
                // BeistellDialog four parent levels up is used instead. Any exception on that
                // chain, such as a missing parent, is swallowed, and the search text stays empty.
                if (suchString == "")
                {
                    ArtikelAuswahlDialog artikelDialog = this.Parent.Parent.Parent.Parent as ArtikelAuswahlDialog;

                    if (artikelDialog == null)
                    {
                        BeistellDialog beistellDialog = this.Parent.Parent.Parent.Parent as BeistellDialog;

                        // AuftragDetail-Picker befindet sich im BeistellDialog
                        // Suchtext wird eingearbeitet, sofern vorhanden
                        if(beistellDialog != null && beistellDialog.tbBez1.Text != "") 
                            suchString = beistellDialog.tbBez1.Text;
                    }
                    else
                    {
                        // Suchtext wird eingearbeitet, sofern vorhanden
                        if (artikelDialog.tbBez1.Text != "")
                            suchString = artikelDialog.tbBez1.Text;
                    }
                }
            }
            catch { }

            // Restricts the search form to the current article's base article; 0 when nothing is
            // selected.
            int BasisArtikelID = 0;

            if (this.BasisArtikel != null)
                BasisArtikelID = this.BasisArtikel.ID;

            using (ArtikelFormular f = new ArtikelFormular(Artikelsuche.SuchePPSinWaWi.Alle, true, suchString, BasisArtikelID))
            {
				// Compact layout for screens at most 240 pixels wide: fixed panel and form sizes,
				// smaller splitter limits, and no extend button.
				if (User.Screen_PrimaryScreen_Bounds.Width <= 240)
				{
					f.FormBorderStyle = FormBorderStyle.FixedToolWindow;
					f.MySuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
					f.MySuchPanel.Size = new Size(234,268);

					ArtikelSuchPanel panel = f.MySuchPanel as ArtikelSuchPanel;
					panel.splBasisartikelUndVarianten.MinExtra = 10;
					panel.splBasisartikelUndVarianten.MinSize = 10;

					f.buErweitern.Visible = false;
					f.StandardButtonsYSpace = 24;
					f.Size = new Size(240,320);
					f.UpdateButtonLocation();
				}

				// Returns true whenever the search form is confirmed, even if the catalog dialog
				// that follows is cancelled and nothing changes. Returns false only when the
				// search form itself is not confirmed.
				if (f.ShowDialog(this) == DialogResult.OK)
                {
                    Artikel selectedArtikel = f.GewählteVariante;
                    if (selectedArtikel != null && selectedArtikel.ID == 1 && artikelValidieren)
                        throw new InvalidOperationException(Sprachtools.Translate("Der Standardartikel darf nicht verwendet werden"));

                    // In input mode a selected article that has catalog entries offers them for
                    // choice first. Without entries it is taken directly.
                    if (KundenkatalogVerwenden == KundenkatalogVerwenden.AlsEingabeZulassen && selectedArtikel != null)
                    {
                        List<Kundenkatalog> kunden = Kundenkatalog.LoadKundenkatalogartikel(this.KundeFürKatalog,selectedArtikel, null, true);
                        if (kunden.Count == 0)
                        {
                            this.Artikel = selectedArtikel;
                            kundenkatalog = null;
                        }
                        else
                        {
                            using (KundenkatalogAuswahlDialog dialog = new KundenkatalogAuswahlDialog(kunden, selectedArtikel, this.KundeFürKatalog == null, KundenkatalogVerwenden))
                            {
                                if (DialogResult.OK == dialog.ShowDialog(this.ParentForm))
                                {
                                    if (dialog.KundenkatalogAusgewählt != null)
                                    {
                                        if (KundenkatalogVerwenden == KundenkatalogVerwenden.AlsEingabeZulassen)
                                        {
                                            this.kundenkatalog = dialog.KundenkatalogAusgewählt;
                                            // With nothing selected, the mode is switched to Nein
                                            // while the entry's article is assigned and back
                                            // afterwards. If that fails, the selection is cleared,
                                            // the entry's number and text are left in the boxes,
                                            // focus returns to the number box, and the exception
                                            // is rethrown.
                                            if (this.artikel == null)
                                            {
                                                try
                                                {
                                                    KundenkatalogVerwenden = KundenkatalogVerwenden.Nein;
                                                    this.Artikel = this.kundenkatalog.Artikel;
                                                    KundenkatalogVerwenden = KundenkatalogVerwenden.AlsEingabeZulassen;
                                                    this.artikel.Kundenartikelnummer = this.kundenkatalog.Nummer;
                                                    this.artikel.KundenArtikelstammID = kundenkatalog.ID;
                                                }
                                                catch (Exception ex)
                                                {
                                                    this.Artikel = null;
                                                    OnAuswahlGeändert();
                                                    tbNummer.Text = this.Kundenkatalog.Nummer;
                                                    tbBezeichnung.Text = this.Kundenkatalog.Bezeichnung1;
                                                    tbNummer.Focus();
                                                    throw ex;
                                                }
                                            }
                                            else
                                            {
                                                // The number and ID are written to the previous
                                                // article object before it is replaced. They are set
                                                // again on the new one together with the texts.
                                                this.artikel.Kundenartikelnummer = this.kundenkatalog.Nummer;
                                                this.artikel.KundenArtikelstammID = kundenkatalog.ID;
                                                this.Artikel = this.kundenkatalog.Artikel;
                                                this.artikel.Kundenartikelnummer = this.kundenkatalog.Nummer;
                                                this.artikel.KundenArtikelstammID = kundenkatalog.ID;
                                                this.artikel.Bezeichnung = this.kundenkatalog.Bezeichnung1;
                                                this.artikel.Beschreibung = this.kundenkatalog.Bezeichnung2;
                                            }
                                            tbNummer.Text = kundenkatalog.Nummer;
                                            tbBezeichnung.Text = kundenkatalog.Bezeichnung1;
                                        }
                                    }
                                    else
                                    {
                                        // The catalog dialog was confirmed without an entry, so
                                        // the plain search result is used.
                                        kundenkatalog = null;
                                        this.Artikel = selectedArtikel;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        this.Artikel = selectedArtikel;
                    }

                    return true;
                }
            }
            return false;
        }

        public void ClearException()
        {
            // Turns off the rethrow of the resolution error currently in progress. Because the
            // setter resets the flag, calling it outside that call has no effect.
            handleException = false;
        }


        private void ArtikelPicker_FontChanged(object sender, System.EventArgs e)
        {
            this.AutoScaleMode = AutoScaleMode.Font;
            // Takes the sender's font and shrinks the control to the number box height so that the
            // control fits around the box.
            this.Font = (sender as Control).Font;
            this.Size = new Size(this.Width, this.tbNummer.Height);
        }

        //KeyPress bzw. KeyDown explizit mit dieser Signatur, da sonst kein Intellisense aktiv wird
        private void bezeichnungsControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The search key is looked up in the configured key assignments, so the key can be
            // changed without touching this handler.
            if (e.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Suche))
            {
                Suchen();
            }
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);
        }
        protected override void PickerValidating()
        {
            //Während der Initialisierung kann es sein, dass der Picker validiert wird bevor der Artikel eingetragen ist.
            //Tritt in diesem Fall ein Fehler auf, dann diese Funktion nicht werfen
            try
            {
                // Validation re-resolves whatever is typed. Only ApplicationException is handled
                // here: the selection is cleared, and the exception is rethrown when validation is
                // enabled. Other exception types pass through unchanged.
                this.ArtikelNummer = this.tbNummer.Text;
            }
            catch (ApplicationException)
            {
                this.Artikel = null;

                if (artikelValidieren)
                {
                    throw;
                }
            }
        }

		protected override void Dispose( bool disposing )
		{
			// Releases the designer container, then the base control's resources.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// ArtikelPicker
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ArtikelPicker";
			this.FontChanged += new System.EventHandler(this.ArtikelPicker_FontChanged);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

    }
}
