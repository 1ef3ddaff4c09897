/*
 * A WinForms picker control that holds one selected business partner and, optionally, one of its
 * contact persons, and shows the partner's number and company name in its text boxes. Both the
 * search button path (Suchen) and the typed-number path (PickerValidating) end up assigning the
 * Geschäftspartner or Ansprechpartner property. Those two setters share the fields firma, ansp and
 * anspZuweisung: setting a contact also sets its company, and changing the company drops the
 * contact. The partner setter also enforces the not-changeable and no-default-partner rules and
 * raises OnAuswahlGeändert. OnValidating additionally rejects the record with ID 1.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Windows.Forms;
using System.ComponentModel;
using DatabaseLibrary;
using WindowsControlLibrary;
using FiBuModul.Base;
using DatabaseLibrary.Base;
using WährungsModul;
using WindowsControlLibrary.Globalization;
using WaWi.Geschäftspartner.Ansprechpartner;

namespace WaWi.Geschäftspartner
{
    /// <summary>
    /// Dient zum Auswählen von Ansprechpartnern, Adressen, Kunden und Lieferanten
    /// </summary>
    public class GeschäftspartnerPicker : BasePicker 
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the subscribers of AnspVorauswahl; the event accessors add and remove handlers
        /// here, and OnAnspVorauswahl invokes them.
        /// </summary>
        private AnspVorauswahlEventHandler bn;

        public LieferantenTyp lieferantenTyp;

        private Geschäftspartner firma;
        private Ansprechpartner.Ansprechpartner ansp;
        private GeschäftspartnerTyp geschäftspartnerTyp;
        /// <summary>
        /// True only while the Ansprechpartner setter is assigning the contact's company, so that
        /// the Geschäftspartner setter keeps the newly set contact instead of clearing it.
        /// </summary>
        private bool anspZuweisung;
        /// <summary>
        /// Write-only through BestellungOffen; when true, every search dialog opened in Suchen gets
        /// ShowDialogOffen set on its search panel.
        /// </summary>
        private bool flagBestellungOffen;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary> 
        protected override void Dispose(bool disposing) 
        {
            // InitializeComponent here never creates components, so the null check is needed
            // before disposing it.
            if (disposing && components != null) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Size = new System.Drawing.Size(107, 21);
            // 
            // GeschäftspartnerPicker
            // 
            this.Name = "GeschäftspartnerPicker";
            this.Size = new System.Drawing.Size(224, 21);
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Wird ausgelöst, wenn ein Ansprechpartner als vorausgewählt
        /// gilt.
        /// </summary>
        public event AnspVorauswahlEventHandler AnspVorauswahl
        {
            add { bn += value; }
            remove { bn -= value; }
        }

        public bool BestellungOffen
        {
            set { flagBestellungOffen = value; }
        }

        public override int DatensatzID
        {
            // The getter returns the current partner's ID; the setter loads the partner only for a
            // valid ID and clears it otherwise. Either way it goes through the Geschäftspartner
            // setter, so the same checks and change notification apply.
            get { return DatensatzToolkit.GetNullSafeID(this.Geschäftspartner); }
            set { this.Geschäftspartner = DatensatzToolkit.IsValidID(value) ? Geschäftspartner.GeschäftspartnerLaden(value) : null; }
        }

        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GeschäftspartnerTyp GeschäftspartnerTyp
        {
            get { return geschäftspartnerTyp; }
            set { geschäftspartnerTyp = value; }
        }

        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public GeschäftspartnerPicker()
            : base(true)
        {
            InitializeComponent();
        }


        /// <summary>
        /// Relays AnspVorauswahl from the search dialogs with this picker as sender, so subscribers
        /// see the picker rather than the dialog.
        /// </summary>
        private void OnAnspVorauswahl(object sender, AnspVorauswahlEventArgs e)
        {
            if (bn != null)
                bn(this, e);
        }

        public bool GeschäftspartnerÄnderbar
        {
            get { return geschäftspartnerÄnderbar; }
            set { geschäftspartnerÄnderbar = value; }
        }

        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Geschäftspartner Geschäftspartner
        {
            get { return firma; }

            set
            {
                // Both guards throw before any field or text box is touched, so a rejected value
                // leaves the picker unchanged. The change guard only applies once a partner is
                // set; a first assignment to an empty picker passes even when changes are not
                // allowed.
                if (firma != null && !DatensatzToolkit.Vergleich(firma, value) && !geschäftspartnerÄnderbar)
                    throw new InvalidOperationException(Sprachtools.Translate("Der {0} darf nicht geändert werden.", geschäftspartnerTyp.Bezeichnung));
                if (value != null && Geschäftspartner.IsDefaultGeschäftspartner(value.ID))
                    throw new InvalidOperationException(Sprachtools.Translate("Die {0} darf nicht verwendet werden", geschäftspartnerTyp.Standardbezeichnung));
                // geändert must be computed before firma is overwritten. Example: if contact X of
                // partner A is selected and partner B is then assigned directly, ansp is cleared
                // so no contact of another company remains selected.
                bool geändert = !DatensatzToolkit.Vergleich(firma, value);
                firma = value;
                if (!anspZuweisung && geändert)
                    ansp = null;

                if (firma != null)
                {
                    tbNummer.Text = value.Nummer.ToString();
                    tbBezeichnung.Text = value.Firmenname;
                }
                else
                {
                    tbNummer.Text = Sprachtools.Translate("");
                    tbBezeichnung.Text = Sprachtools.Translate("");
                }
                // Raised after every successful assignment, including one with the same partner.
                OnAuswahlGeändert();
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Ansprechpartner.Ansprechpartner Ansprechpartner
        {
            get { return ansp; }

            set
            {
                // Setting null only clears the contact and leaves the partner as it is. If
                // assigning the contact's company throws, the previous contact is restored before
                // rethrowing, and finally always resets anspZuweisung.
                Ansprechpartner.Ansprechpartner alt = ansp;
                ansp = value;
                if (ansp != null)
                {
                    anspZuweisung = true;
                    try
                    {
                        this.Geschäftspartner = ansp.Firma;
                    }
                    catch
                    {
                        ansp = alt;
                        throw;
                    }
                    finally
                    {
                        anspZuweisung = false;
                    }
                }
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LieferantenTyp Typ
        {
            get { return lieferantenTyp; }
            set { lieferantenTyp = value; }
        }

        /// <summary>
        /// Standardwert für "Kunde" ist leer (keine Vorauswahl)
        /// </summary>
        public string KundenVorauswahl = "";

        protected override bool Suchen()
        {
            // Chooses the dialog from geschäftspartnerTyp and returns true only when the dialog
            // ends with OK. For customers, an empty number with no partner selected falls back to
            // KundenVorauswahl as the preset search value.
            if (geschäftspartnerTyp == GeschäftspartnerTyp.Kunde)
            {
                String val = "";
                val = tbNummer.Text;
                if (tbNummer.Text == "" && Geschäftspartner == null)
                    val = KundenVorauswahl;

                using (KundenFormular f = new KundenFormular(true, val))
                {
                    if (flagBestellungOffen)
                        f.ucSuchPanel.ShowDialogOffen = true;
                    // Auslösen des Ereignisses
                    f.AnspVorauswahl += new AnspVorauswahlEventHandler(OnAnspVorauswahl);

                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        // A chosen contact sets the partner through the Ansprechpartner setter.
                        // Otherwise the contact is cleared first and the partner assigned, so no
                        // earlier contact survives the new selection.
                        if (f.AusgewählterAnsprechpartner != null)
                            Ansprechpartner = f.AusgewählterAnsprechpartner;
                        else
                        {
                            Ansprechpartner = null;
                            Geschäftspartner = f.AusgewählterKunde;
                        }
                        return true;
                    }
                }
            }
            else if (geschäftspartnerTyp == GeschäftspartnerTyp.Lieferant)
            {
                // This dialog is opened with LieferantenTyp.Lieferant regardless of the Typ
                // property.
                using (LieferantenFormular f = new LieferantenFormular(LieferantenTyp.Lieferant, true, tbNummer.Text))
                {
                    if (flagBestellungOffen)
                        f.ucSuchPanel.ShowDialogOffen = true;
                    // Auslösen des Ereignisses
                    f.AnspVorauswahl += new AnspVorauswahlEventHandler(OnAnspVorauswahl);

                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        if (f.AusgewählterAnsprechpartner != null)
                            Ansprechpartner = f.AusgewählterAnsprechpartner;
                        else
                        {
                            Ansprechpartner = null;
                            Geschäftspartner = f.AusgewählterLieferant;
                        }
                        return true;
                    }
                }
            }
            else
            {
                // Every type other than Kunde and Lieferant uses the address dialog, which is
                // additionally preset with the typed number via VorauswahlSetzen.
                using (MarketingModul.AdressenFormular f = new MarketingModul.AdressenFormular(true, tbNummer.Text))
                {
                    if (flagBestellungOffen)
                        f.ucSuchPanel.ShowDialogOffen = true;
                    f.VorauswahlSetzen(tbNummer.Text, false, true, true);
                    // Auslösen des Ereignisses
                    f.AnspVorauswahl += new AnspVorauswahlEventHandler(OnAnspVorauswahl);

                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        if (f.AusgewählterAnsprechpartner != null)
                            Ansprechpartner = f.AusgewählterAnsprechpartner;
                        else
                        {
                            Ansprechpartner = null;
                            Geschäftspartner = f.AusgewählterGeschäftspartner;
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            // Turns on currency data caching only for the duration of validation; the finally
            // block restores the previous setting even if base validation or the message box
            // throws.
            bool tmp = Währung.CacheDataFromDB_Währung;
            try
            {
                Währung.CacheDataFromDB_Währung = true;

                base.OnValidating(e);

                // Die StandardAdresse wird nie zugelässig sein
                // der erste DATENSATZ (ID == 1) ist der DEFAULTDATENSATZ
                if (this.firma != null && this.firma.ID == 1)
                {
                    // Cancelling validation keeps the focus in the picker until the user picks
                    // another record.
                    e.Cancel = true;
                    MessageBox.Show(Sprachtools.Translate("Der Standard-{0} darf nicht verwendet werden", geschäftspartnerTyp.ToString()));
                }
            }
            finally
            {
                Währung.CacheDataFromDB_Währung = tmp;
            }
        }

        private bool nummervalidieren = true;

        public bool NummerValidieren
        {
            get { return nummervalidieren; }
            set { nummervalidieren = value; }
        }

        private bool geschäftspartnerÄnderbar = true;

        /// <summary>
        /// ID des Geschäftspartners beim Betreten des Pickers (0: keiner).
        /// </summary>
        public int OnEnterGPID { get; private set; }

        protected override void OnEnter(EventArgs e)
        {
            // Stored before base.OnEnter so that Enter handlers can already read it; 0 when no
            // partner is set.
            OnEnterGPID = DatensatzID;
            base.OnEnter(e);
        }

        protected override void PickerValidating()
        {
            // Empty text clears the partner, but only if one is set, so OnAuswahlGeändert is not
            // raised needlessly.
            if (tbNummer.Text == "")
            {
                if (Geschäftspartner != null)
                    Geschäftspartner = null;
                return;
            }

            // Text that is not a whole number, e.g. "12a", makes int.Parse throw a FormatException
            // and leaves the partner unchanged; "007" parses to 7.
            int nr = int.Parse(tbNummer.Text);

            // Example: the partner with number 1005 is selected and the text still reads "1005",
            // so nothing is reloaded.
            if (Geschäftspartner != null && Geschäftspartner.Nummer == nr)
                return; // Keine Prüfung notwendig, die Nummer hat sich nicht geändert

            if (NummerValidieren)
            {
                if (GeschäftspartnerÄnderbar)
                {
                    // Loads by number through the loader matching the partner type; the result
                    // goes through the Geschäftspartner setter and its checks.
                    if (geschäftspartnerTyp == GeschäftspartnerTyp.Lieferant)
                        Geschäftspartner = Lieferant.LieferantLaden(nr);
                    else if (geschäftspartnerTyp == GeschäftspartnerTyp.Kunde)
                        Geschäftspartner = Kunden.KundeLaden(nr);
                    else
                        Geschäftspartner = Geschäftspartner.GeschäftspartnerLaden(tbNummer.Text);
                }
                else
                {
                    // When changes are not allowed, the user is notified and the text is reset to
                    // the current partner's number, or to empty if there is none.
                    ZephirEvents.Notification(Sprachtools.Translate("Der {0} darf nicht geändert werden. ", geschäftspartnerTyp.Bezeichnung));
                    tbNummer.Text = this.Geschäftspartner != null ? this.Geschäftspartner.Nummer.ToString() : "";
                }
            }
            else
                if (AllowEmpty && Nummer == "")
                {
                    // Alles OK
                }
                else
                {
                    // The parsed value is not used; the call only has an effect by throwing when
                    // Nummer is not a whole number.
                    int test = int.Parse(Nummer);
                }
        }

    }
}
