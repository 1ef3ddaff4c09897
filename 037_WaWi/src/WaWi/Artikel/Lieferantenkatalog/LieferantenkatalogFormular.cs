/*
 * Provides the window for editing supplier catalog records: a search panel on the left lists
 * records, and two tabs on the right show the selected one. Selecting a row loads that record by
 * the int ID stored in the row's Tag into the shared katalogartikel field. MaskenLaden copies the
 * record's properties into the controls, and Speichern validates them, copies them back and saves.
 * New and copied records first get a placeholder row, inserted while the inserting flag is set, so
 * the list's selection handler ignores that insert. Price, discount and list-price boxes recompute
 * one another in ContentChanged handlers that use isLoading to stop recursion, and
 * FaktorgleichungAktualisieren keeps the unit-factor display and the linked master article in
 * step.
 */
namespace WaWi.Artikel.Lieferantenkatalog
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
  public partial class LieferantenkatalogFormular : WindowsControlLibrary.Base.ZephirBaseForm3
  {
    #region Datenmember

    /// <summary>
    /// The record being shown and edited, or null when nothing is selected. Neu, Kopieren,
    /// KatalogartikelLaden and Verwerfen replace it, and every save, check and handler reads it, so
    /// whatever sits here is what the next save writes.
    /// </summary>
    private Lieferantenkatalog katalogartikel;

    /// <summary>
    /// Button that flips which unit the conversion factor refers to; SteuerElementeZeichnen moves
    /// it to sit right after the factor equation label.
    /// </summary>
    private WindowsControlLibrary.BaseControls.ZephirButton buFaktorEkVkBezugÄndern;
    /// <summary>
    /// The list row that mirrors katalogartikel. Speichern writes the saved ID into its Tag and
    /// refreshes its columns, so it must point at the current record's row before a save; Neu and
    /// Kopieren set it to their placeholder row.
    /// </summary>
    private System.Windows.Forms.ListViewItem aktListviewItem;
    /// <summary>
    /// Settings that supply the decimal places for quantities, times and unit prices. InitFormat
    /// sets it, and MaskenLaden and the currency handler read EinzelpreiseNKS from it, so it must
    /// be set before either of them runs.
    /// </summary>
    private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung einr;
    /// <summary>
    /// This flag and the two search flags below receive the user settings in
    /// BenutzereinstellungenLaden; saving the settings reads the live values from the search panel,
    /// not these fields.
    /// </summary>
    private bool allesSortierbar = false;
    private bool automatischeSucheGlob = false;
    /// <summary>
    /// Set when the order number or the supplier changes during editing. Speichern runs the
    /// uniqueness query only while this is true; leaving edit mode, or the immediate save in
    /// ucLieferant_AuswahlGeändert, clears it.
    /// </summary>
    private bool bestellnummerOderLieferantGeändert = false;
    /// <summary>
    /// Armed by cobWährung_SelectedIndexChanged only for a currency picked while editing, outside
    /// loading and with tier prices present; cobWährung_Leave then asks whether to convert.
    /// Entering the combo disarms it.
    /// </summary>
    private bool cobWährung_Leave_Enabled = false;
    /// <summary>
    /// True only while OnToolstripItemClick passes a click to the base form, so the order-number
    /// Leave handler shows no uniqueness message when that click moves the focus.
    /// </summary>
    private bool DisableWarningOnLeave = false;
    /// <summary>
    /// This flag and the one below are true only while the matching ContentChanged handler runs,
    /// and tell SetzeEkpVkpTextbox which of the two prices the user changed.
    /// </summary>
    private bool geändertEinkaufspreis = false;
    private bool geändertListenpreis = false;
    /// <summary>
    /// Re-entry guard for tbRabatt_ContentChanged while it forces the discount back to 0.
    /// </summary>
    private bool geändertRabatt = false;
    /// <summary>
    /// True while a placeholder row is inserted into the list, so
    /// lvLfKatArtikel_SelectedIndexChanged ignores the selection change this causes.
    /// </summary>
    private bool inserting = false;
    /// <summary>
    /// Gates both consignment flags: while false, MaskenLaden shows them unchecked and Speichern
    /// and the master-data copy write false, whatever the checkboxes say.
    /// </summary>
    private bool konsigationEnabled = false;
    /// <summary>
    /// True only during Neu; it lets FaktorgleichungAktualisieren copy master-article data even
    /// though edit mode may not be fully set up yet.
    /// </summary>
    private bool neuhinzugefügt = false;
    private bool sucheBeimStartGlob = false;
    /// <summary>
    /// True while Verwerfen rejects changes, so FaktorgleichungAktualisieren neither asks about
    /// fixed-price tiers nor writes the picker's article back into the record.
    /// </summary>
    private bool verwerfenModus = false;
    /// <summary>
    /// Makes the notice about master articles without position discounts appear at most once per
    /// form instance; nothing sets it back to true.
    /// </summary>
    private bool meldungAnzeige = true;
    /// <summary>
    /// Currency ID remembered at the last Leave of the currency combo; restored when the user
    /// cancels the conversion dialog.
    /// </summary>
    private int cobWährung_SelectedID = 0;
    /// <summary>
    /// Decimal places for the list-price and EK-price boxes: the larger of the configured
    /// unit-price places and the currency's places, e.g. settings 4 and a currency with 2 give the
    /// format "n4", settings 2 and a currency with 3 give "n3".
    /// </summary>
    private int nks;
    /// <summary>
    /// Designer container; Dispose releases it together with the form.
    /// </summary>
    private System.ComponentModel.IContainer components;

    #endregion

    #region Konstruktoren

    /// <summary>
    /// Each public constructor chains to the four-argument overload, passing false or true, a
    /// record or null, and a record ID. Their bodies only preset the search panel and then start a
    /// search or a new record. This one presets nothing and runs the panel's start search.
    /// </summary>
    public LieferantenkatalogFormular(WindowsControlLibrary.Benutzerverwaltung.User User) : this(User, false, null, 0)
    {
      ucSuchPanel.SucheBeginnenBeimStart();
    }

    public LieferantenkatalogFormular(WindowsControlLibrary.Benutzerverwaltung.User User,
      WaWi.Geschäftspartner.Lieferant Lieferant) : this(User,true,null,0)
    {
      // Each filter preset in these constructors is wrapped in bParentIsLoading true and false.
      // Neu then builds a new record that takes this supplier from the panel.
      ucSuchPanel.bParentIsLoading = true;
      ucSuchPanel.Lieferant =Lieferant;
      ucSuchPanel.bParentIsLoading = false;
      Neu();
    }


    /// <summary>
    /// Presets the article filter and opens a new record; Neu copies the panel's article into it
    /// and takes EK price, price unit, purchase unit and factor from the master article.
    /// </summary>
    public LieferantenkatalogFormular(WindowsControlLibrary.Benutzerverwaltung.User User, WaWi.Artikel.Artikelstamm.Artikel Art) : this(User,false,null,0)
    {
      ucSuchPanel.bParentIsLoading = true;
      ucSuchPanel.Artikel = Art;
      ucSuchPanel.bParentIsLoading = false;
      Neu();
    }


    /// <summary>
    /// The given record goes to the chained constructor; no filter is preset and no search or new
    /// record is started here.
    /// </summary>
    public LieferantenkatalogFormular(WindowsControlLibrary.Benutzerverwaltung.User User, Lieferantenkatalog LK) : this(User, false, LK, 0)
    {

    }

    /// <summary>
    /// With both supplier and article preset, the new record from Neu gets both, including the
    /// article's prices and its number as the order number.
    /// </summary>
    public LieferantenkatalogFormular(WindowsControlLibrary.Benutzerverwaltung.User User, WaWi.Geschäftspartner.Lieferant Lieferant, WaWi.Artikel.Artikelstamm.Artikel Art) : this(User,false,null,0)
    {
      ucSuchPanel.bParentIsLoading = true;
      ucSuchPanel.Lieferant =Lieferant;
      ucSuchPanel.Artikel = Art;
      ucSuchPanel.bParentIsLoading = false;
      Neu();
    }

    public LieferantenkatalogFormular(WindowsControlLibrary.Benutzerverwaltung.User User,
      WaWi.Geschäftspartner.Lieferant Lieferant, string Suchtext) : this(User,true,null,0)
    {
      ucSuchPanel.bParentIsLoading = true;
      ucSuchPanel.Lieferant =Lieferant;
      ucSuchPanel.bParentIsLoading = false;

      // An empty text or "*" counts as no search term, so the panel runs its start search instead
      // of a text search.
      if (Suchtext == "" || Suchtext == "*")
        ucSuchPanel.SucheBeginnenBeimStart();
      else
        ucSuchPanel.SucheBeginnen(Suchtext);
    }

    public LieferantenkatalogFormular(WindowsControlLibrary.Benutzerverwaltung.User User,
      WaWi.Geschäftspartner.Lieferant Lieferant, string Suchtext, int KatalogartikelID) : this(User,true,null,KatalogartikelID)
    {
      ucSuchPanel.bParentIsLoading = true;
      ucSuchPanel.Lieferant =Lieferant;
      ucSuchPanel.bParentIsLoading = false;

      // A nonzero record ID wins over the text: the panel searches with the ID and the text
      // together; only ID 0 falls back to the text rules used by the previous constructor.
      if(KatalogartikelID == 0)
      {
        if (Suchtext == ""||Suchtext=="*")
          ucSuchPanel.SucheBeginnenBeimStart();
        else
          ucSuchPanel.SucheBeginnen(Suchtext);
      }
      else
        ucSuchPanel.SucheBeginnen(KatalogartikelID,Suchtext);
    }
    #endregion

    #region Eigenschaften

    /// <summary>
    /// Gives callers the current record; null when no row is selected or after a new record was
    /// discarded.
    /// </summary>
    public Lieferantenkatalog Lieferantenartikel
    {
      get{return katalogartikel;}
    }

    /// <summary>
    /// Zeigt den aktuell dargestellten Datensatz an
    /// </summary>
    protected override DatabaseLibrary.Base.IDatensatz Datensatz
    {
      // Returns the same object as Lieferantenartikel, so base-form logic that works through
      // Datensatz acts on the record being edited.
      get
      {
        return katalogartikel;
      }
    }

    private System.Windows.Forms.ListViewItem AktListviewItem
    {
      get
      {
        return aktListviewItem;
      }
      set
      {
        aktListviewItem = value;
      }
    }
    #endregion

    #region Methoden

    /// <summary>
    /// Shows the change history of the current record in a modal dialog; without a record nothing
    /// happens.
    /// </summary>
    protected override void ÄnderungsHistorie()
    {
      if (katalogartikel != null)
      {
        using (WindowsControlLibrary.Änderungsverfolgung.HistoryAnzeigeDialog dialog = new WindowsControlLibrary.Änderungsverfolgung.HistoryAnzeigeDialog(katalogartikel.History))
        {
          dialog.ShowDialog(this);
        }
      }
    }

    /// <summary>
    /// Shows the change overview for the whole supplier-catalog module; it does not depend on the
    /// selected record.
    /// </summary>
    protected override void ÄnderungsÜbersicht()
    {
      using (WindowsControlLibrary.Änderungsverfolgung.ÄnderungsübersichtFormular dialog = new WindowsControlLibrary.Änderungsverfolgung.ÄnderungsübersichtFormular(WindowsControlLibrary.Änderungsverfolgung.HistoryModul.Lieferantenkatalog))
      {
        dialog.ShowDialog(this);
      }
    }

    /// <summary>
    /// Offers to copy descriptions, matchcode, drawing number, version, consignment flags, image
    /// and categories from a master article into the current record. Whatever the answer, a still
    /// unsaved record that already has a valid supplier ID is then saved, and the picker protection
    /// is re-evaluated. FaktorgleichungAktualisieren calls this when the article picker changes.
    /// </summary>
    private void Artikeldatenübernehmen(WaWi.Artikel.Artikelstamm.Artikel Artikel)
    {
      if (Artikel != null)
      {
        // When the form is not visible, the main window's active control owns the question box
        // instead of this form.
        if (System.Windows.Forms.MessageBox.Show(base.Visible ? this : WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow.ActiveControl,
          WindowsControlLibrary.Globalization.Sprachtools.Translate("Möchten Sie die Daten aus dem Artikel übernehmen?"),
          WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo,
          System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
        {
          this.katalogartikel.Bezeichnung1 = Artikel.Bezeichnung;
          this.katalogartikel.Bezeichnung2 = Artikel.Beschreibung;
          this.katalogartikel.Matchcode = Artikel.BasisArtikel.Matchcode;
          this.katalogartikel.Zeichnungsnummer = Artikel.Zeichnungsnummer;
          this.katalogartikel.Version = Artikel.BasisArtikel.Version;
          this.katalogartikel.EinkaufKonsignation = Artikel.EinkaufKonsignation;
          this.katalogartikel.VerkaufKonsignation = Artikel.VerkaufKonsignation;
          // The image is copied only when the master article has one, so an empty master image
          // never clears the catalog record's image.
          if (Artikel.BasisArtikel != null && Artikel.BasisArtikel.ImageData != null)
          {
            this.katalogartikel.ImageData = Artikel.BasisArtikel.ImageData;
          }
          // Categories are copied only when a supplier is set; a record without a valid ID is
          // saved first, then each master category is added to the record's list by ID and name.
          if (this.katalogartikel.Lieferant != null)
          {
            if (!DatabaseLibrary.Base.DatensatzToolkit.IsValidID(this.katalogartikel.ID))
              this.katalogartikel.Save();

            WindowsControlLibrary.KategorienControls.KategorienListe al = this.katalogartikel.KategorienListe;

            foreach (WindowsControlLibrary.KategorienControls.Kategorie kat in Artikel.BasisArtikel.KategorienListe.Items)
            {
              al.Add(kat.ID, kat.Bezeichnung);
            }
          }
          // The category view is bound again even when nothing was added, so it shows the record's
          // current list.
          this.ucWarengruppen.KategorienListe = this.katalogartikel.KategorienListe;
        }

        // This runs whether or not the user agreed: a new record with a valid supplier ID is saved
        // here and so gets its own ID.
        if (!DatabaseLibrary.Base.DatensatzToolkit.IsValidID(katalogartikel.ID) &&
          DatabaseLibrary.Base.DatensatzToolkit.IsValidID(katalogartikel.LieferantenID))
        {
          katalogartikel.Save();
        }

        // The record may now have an ID, which decides whether the article picker may be edited.
        this.ProtectedSetzen();
      }
    }

    /// <summary>
    /// Enters edit mode for the current record. Nothing happens unless Extended is set, a record is
    /// loaded and edit mode is not already on. When QueryEditmode returns true the mask is
    /// reloaded, so the fields show the record's state at the time of locking. An
    /// ApplicationException goes to the notification helper and leaves edit mode off, because
    /// Editiermodus(true) is not reached.
    /// </summary>
    protected override void Bearbeiten()
    {
      if (!Extended)
        return;

      if (katalogartikel == null || editiermodus)
        return;

      try
      {
        if (katalogartikel.QueryEditmode())
          MaskenLaden();

        Editiermodus(true);
        UpdateButtons();
        this.tsBearbeiten.Enabled = false;
        // Existing records get the focus on the first description; new ones on the order number,
        // which they still need before a save.
        if (!katalogartikel.IsNew)
        {
          this.ActiveControl = this.tbBezeichnung1;
          this.tbBezeichnung1.Focus();
        }
        else
        {
          this.ActiveControl = this.tbBestellnummer;
          this.tbBestellnummer.Focus();
        }
      }
      catch (System.ApplicationException ex)
      {
        WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
      }
    }

    /// <summary>
    /// Reads the three search-panel settings of this form with defaults true, true and false.
    /// </summary>
    protected override void BenutzereinstellungenLaden()
    {
      base.BenutzereinstellungenLaden();
      this.automatischeSucheGlob = WindowsControlLibrary.Benutzerverwaltung.User.Current.GetBoolValue(this.GetType(),"LiefArtFormularAutoSuche",true);
      this.sucheBeimStartGlob = WindowsControlLibrary.Benutzerverwaltung.User.Current.GetBoolValue(this.GetType(),"LiefArtFormularSucheBeimStart",true);
      this.allesSortierbar = WindowsControlLibrary.Benutzerverwaltung.User.Current.GetBoolValue(this.GetType(),"LiefArtFormularAllesSortierbar",false);
    }

    /// <summary>
    /// Writes the search panel's current values under the same keys BenutzereinstellungenLaden
    /// reads; skipped when the panel no longer exists.
    /// </summary>
    protected override void BenutzereinstellungenSpeichern()
    {
      base.BenutzereinstellungenSpeichern();
      if (this.ucSuchPanel != null)
      {
        WindowsControlLibrary.Benutzerverwaltung.User.Current.SetBoolValue(this.GetType(),"LiefArtFormularAutoSuche",this.ucSuchPanel.AutomatischeSuche);
        WindowsControlLibrary.Benutzerverwaltung.User.Current.SetBoolValue(this.GetType(),"LiefArtFormularSucheBeimStart",this.ucSuchPanel.SucheBeimStart);
        WindowsControlLibrary.Benutzerverwaltung.User.Current.SetBoolValue(this.GetType(),"LiefArtFormularAllesSortierbar",this.ucSuchPanel.AllesSortierbar);
      }
    }

    /// <summary>
    /// Leaving edit mode resets the change flag for order number and supplier and offers Bearbeiten again for
    /// the record shown (as choosing it in the list does).
    /// </summary>
    protected override void Editiermodus(bool Editable)
    {
      base.Editiermodus(Editable);
      // The category control is locked whenever editing is off, and unlocked together with the
      // rest of the mask.
      this.ucWarengruppen.Protected = !Editable;
      if(!Editable)this.bestellnummerOderLieferantGeändert = Editable;
      this.tsBearbeiten.Enabled = !Editable && katalogartikel != null;
    }

    /// <summary>
    /// True as soon as any tier entry in the price control is of a fixed-price type (up to or from
    /// a quantity); an empty list gives false.
    /// </summary>
    private bool FestpreiseVorhanden()
    {
      foreach (WaWi.Artikel.Rabatte.Rabatt rab in this.ucStaffelpreise.Rabatte.Rabatte)
      {
        if (rab.RabattTyp == WaWi.Artikel.Rabatte.RabattTyp.FestpreisBisMenge ||
          rab.RabattTyp == WaWi.Artikel.Rabatte.RabattTyp.FestpreisAbMenge)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Sets the number formats from the settings: quantity boxes get "n" plus the quantity places,
    /// e.g. 3 gives "n3", and working minutes always one place. The price places here use the
    /// tenant currency; MaskenLaden and the currency handler later recompute them from the record's
    /// currency.
    /// </summary>
    private void InitFormat()
    {
      this.einr = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();

      this.tbGebinde.Format = "n" + this.einr.MengenangabenNKS.ToString();
      this.tbPreisPro.Format = "n" + this.einr.MengenangabenNKS.ToString();
      this.tbMinBestellmenge.Format = "n" + this.einr.MengenangabenNKS.ToString();
      this.ucLieferzeit.MaxNachkommaStellen = this.einr.ZeitangabenNKS;

      this.tbLohnminuten.Format = "N1";

      this.nks = ((this.einr.EinzelpreiseNKS >= user.Mandant.Währung.Nachkommastellen) ? this.einr.EinzelpreiseNKS : user.Mandant.Währung.Nachkommastellen);
      this.tbEinkaufsPreis.Format = "n" + this.nks.ToString();
      this.tbListenpreis.Format = "n" + this.nks.ToString();
    }

    /// <summary>
    /// Creates a master article from the current record. When one comes back, the picker shows its
    /// default variant and the new master article's edit lock is released, then the buttons are
    /// refreshed.
    /// </summary>
    private void InStammÜbernehmen()
    {
      WaWi.Artikel.Artikelstamm.BasisArtikel artikel = this.katalogartikel.StammartikelAnlegen();
      
      if (artikel != null)
      {
        this.ucArtikel.Artikel = artikel.DefaultVariante;
        artikel.LeaveEditmode();
        this.UpdateButtons();
      }
    }


    /// <summary>
    /// Returns true and shows a message only when another record already has this order number with
    /// this supplier. Incomplete input (no record, no supplier, empty number) and loading count as
    /// not violated, so Leave handlers and setup code never block on half-entered data.
    /// </summary>
    private bool IstEindeutigkeitVerletzt()
    {
      if (this.katalogartikel == null || this.ucLieferant.Lieferant == null || this.tbBestellnummer.Text == "" || this.isLoading)
        return false;

      if (!this.katalogartikel.IstEindeutig(this.tbBestellnummer.Text,this.ucLieferant.Lieferant.ID))
      {
        System.Windows.Forms.MessageBox.Show(this,
          WindowsControlLibrary.Globalization.Sprachtools.Translate("Es existiert bereits ein anderer Katalogartikel mit der Bestellnummer\r\n '{0}' und dem Lieferanten '{1}'.\r\nBitte ändern Sie eine der beiden Angaben.",new object[]{this.tbBestellnummer.Text,this.ucLieferant.Lieferant.ToString()}),
          WindowsControlLibrary.Globalization.Sprachtools.Translate("Eindeutigkeit verletzt"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
        return true;
      }

      return false;
    }


    /// <summary>
    /// Replaces the current record with one freshly loaded by ID and fills the mask; with pageflag
    /// set it is locked for editing at once. If loading throws, the previous record stays current,
    /// and the error is shown only when Verbose is true.
    /// </summary>
    private void KatalogartikelLaden(int ID, bool Verbose)
    {
      try
      {
        katalogartikel = new Lieferantenkatalog(ID);
        MaskenLaden();  
        if (pageflag)
          katalogartikel.QueryEditmode();

        UpdateButtons();
      }
      catch (System.ApplicationException ex)
      {
        if (Verbose)
        {
          WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
        }
      }
    }
    /// <summary>
    /// Ends editing, clears every field, drops the record and refreshes the buttons. Used when the
    /// list selection becomes empty and after a new record is discarded.
    /// </summary>
    private void KeinArtikelAusgewählt()
    {
      this.BearbeitenVerlassen(true);
      this.LeereMaskeLaden(this);
      this.katalogartikel = null;
      this.UpdateButtons();
    }

    /// <summary>
    /// Duplicates the current record under a new order number and/or supplier. Pending changes must
    /// first be saved or dropped through Speicherabfrage, then the edit lock is released. The
    /// dialog repeats until the input passes, the copy becomes the current record with a
    /// placeholder row, and it opens in edit mode. Any exception ends in the notification helper.
    /// </summary>
    protected override void Kopieren()
    {
      try
      {
        if(katalogartikel == null)
          return;

        if (editiermodus)
        {
          if (katalogartikel.Modified)
          {
            if (!Speicherabfrage())
              return;
          }

          katalogartikel.LeaveEditmode();
          Editiermodus(false);
        }

        using (KopierDialog dialog = new KopierDialog(katalogartikel))
        {
          // Each failed check shows a message and reopens the dialog: empty number, no supplier
          // (ID 0), or an existing record with that number and supplier. Only Cancel or a valid
          // pair leaves the loop.
          while (true)
          {
            if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.Cancel)
              return;

            if (dialog.InputResponse == "")
            {
              System.Windows.Forms.MessageBox.Show(this,WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Bestellnummer darf nicht leer sein."),
                WindowsControlLibrary.Globalization.Sprachtools.Translate("Katalogartikel kopieren"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
              continue;
            }

            if (dialog.LieferantenID == 0)
            {
              System.Windows.Forms.MessageBox.Show(this,
                WindowsControlLibrary.Globalization.Sprachtools.Translate("Es muss ein Lieferant angegeben werden."),
                WindowsControlLibrary.Globalization.Sprachtools.Translate("Katalogartikel kopieren"),
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
              continue;
            }


            if (Lieferantenkatalog.IstVorhanden(dialog.InputResponse, dialog.LieferantenID))
            {
              System.Windows.Forms.MessageBox.Show(this,WindowsControlLibrary.Globalization.Sprachtools.Translate("Es existiert bereits ein anderer Katalogartikel mit der Bestellnummer\r\n '{0}' und dem Lieferanten '{1}'.\r\nBitte ändern Sie eine der beiden Angaben.",new object[]{dialog.InputResponse,dialog.Lieferant.ToString()})
                ,WindowsControlLibrary.Globalization.Sprachtools.Translate("Eindeutigkeit verletzt"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
              continue;
            }
            else
              break;
          }

          // The copy replaces katalogartikel, so from here on every action works on the new
          // record; CheckboxValue is passed to CreateCopy unchanged.
          katalogartikel = katalogartikel.CreateCopy(dialog.CheckboxValue, dialog.InputResponse, dialog.Lieferant);
        }

        // While the placeholder row is inserted, inserting stops the list's selection handler from
        // loading another record.
        inserting = true;
        AktListviewItem = this.ucSuchPanel.lvLfKatArtikel.InsertNewItem(katalogartikel.ID);
        AktListviewItem.SubItems[1].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Neuer Eintrag");
        inserting = false;
        MaskenLaden();
        
        Bearbeiten();

        DatensatzWurdeVerändert(null, null);

        UpdateButtons();
      }
      catch (System.Exception ex)
      {
        WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
      }
    }

    /// <summary>
    /// After the base clears the inputs, the factor equation label is emptied too; only
    /// FaktorgleichungAktualisieren writes to it otherwise.
    /// </summary>
    protected override void LeereMaskeLaden(System.Windows.Forms.Control Container)
    {
      base.LeereMaskeLaden(Container);
      this.laFaktorgleichnung.Text = "";
    }

    /// <summary>
    /// Deletes the current record after a confirmation whose default is No. The prompt takes the
    /// first two entries of the returned array as the counts of open documents and of parts lists
    /// in open documents that use it; "0" and "0" give the short text. After Delete the list row is
    /// removed by the record's ID.
    /// </summary>
    private void LieferantenstammArtikelLöschen()
    {
      if (katalogartikel == null)
        return;

      try
      {
        string[] belegexistiertInfo = WaWi.Artikel.Artikelstamm.BasisArtikel.CheckArtikelExistsInBeleg(this.katalogartikel.ID, WindowsControlLibrary.Belege.PositionsTyp.Artikelkatalog);
        
        if(System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Möchten Sie diesen Katalogartikel wirklich löschen?")+
          "\n\n"+(belegexistiertInfo[0]=="0" && belegexistiertInfo[1]=="0"?
          WindowsControlLibrary.Globalization.Sprachtools.Translate("Dieser Artikel wird in keinem offenen Beleg verwendet."):
          WindowsControlLibrary.Globalization.Sprachtools.Translate("Dieser Artikel wird in {0} offenen Belegen und in {1} Stücklisten in offenen Belegen verwendet!",new object[]{belegexistiertInfo[0],belegexistiertInfo[1]})), 
          WindowsControlLibrary.Globalization.Sprachtools.S_Achtung,
          System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation,
          System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
        {
          katalogartikel.Delete();
          this.ucSuchPanel.lvLfKatArtikel.DeleteItem(katalogartikel.ID);
        }
      }
      catch (System.ApplicationException ex)
      {
        WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
      }
    }

    /// <summary>
    /// Applies the archive flag and offers to give a linked master article the same state. Called
    /// from the context menu it flips the flag and saves at once; called from Speichern it only
    /// handles the master article, since Speichern writes the flag itself. A lock failure on the
    /// master article is shown as information and does not stop the rest; any other error ends in a
    /// generic notice.
    /// </summary>
    private void LieferantenkatalogArchivieren(bool PerKontextmenüAufgerufen)
    {
      try
      {
        #region Katalogartikel Archivflag standardmäßig setzen

        if (PerKontextmenüAufgerufen)
        {
          // When the record is already being edited its lock is kept; otherwise a lock is taken
          // just for this save and released again.
          if (this.katalogartikel.Editiermodus)
          {
            this.katalogartikel.Archiviert = !this.katalogartikel.Archiviert;
            this.katalogartikel.Save();
          }
          else
          {
            this.katalogartikel.QueryEditmode();
            this.katalogartikel.Archiviert = !this.katalogartikel.Archiviert;
            this.katalogartikel.Save();
            this.katalogartikel.LeaveEditmode();
          }
        // The checkbox follows the flipped flag, so a later Speichern writes the same value
        // instead of the old one.
        this.zcbArchivierung.Checked = this.katalogartikel.Archiviert;
        }

        #endregion

        #region Verlinkten Artikel mit Meldung (dearchivieren)

        // Only records linked to a master article (StammartikelID not 0) lead to the question
        // about that article.
        if (katalogartikel.StammartikelID != 0)
        {
          if (katalogartikel.Archiviert && PerKontextmenüAufgerufen || this.zcbArchivierung.Checked)
          {
            WaWi.Artikel.Artikelstamm.BasisArtikel artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(this.katalogartikel.StammartikelID).BasisArtikel;

            //nur archivieren wenn noch nicht archiviert, ansonsten macht es keinen Sinn irgendjemanden noch zu fragen
            if (!artikel.Archiv && System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Dieser Lieferantenkatalogartikel ist an einen Stammartikel gekoppelt.\nMöchten sie diesen auch archivieren?"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Archivierung"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
              try
              {
                // The master article gets its own lock for these four steps; a failure in any of
                // them lands in the catch below.
                artikel.QueryEditmode();
                artikel.Archiv = true;
                artikel.Save();
                artikel.LeaveEditmode();
              }
              catch
              {
                System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Stammartikel ist bereits durch einen anderen Benutzer gesperrt, die Archivierung konnte nicht durchgeführt werden."),
                WindowsControlLibrary.Globalization.Sprachtools.S_Information, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
              }
            }
          }
          else if (!katalogartikel.Archiviert && PerKontextmenüAufgerufen || !this.zcbArchivierung.Checked)
          {
            WaWi.Artikel.Artikelstamm.BasisArtikel artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(this.katalogartikel.StammartikelID).BasisArtikel;

            //nur dearchivieren wenn noch nicht, ansonsten macht es keinen Sinn irgendjemanden noch zu fragen
            if (artikel.Archiv && System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Dieser Lieferantenkatalogartikel ist an einen Stammartikel gekoppelt.\nMöchten sie diesen auch dearchivieren?"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Archivierung rückgängig machen"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
              try
              {
                artikel.QueryEditmode();
                artikel.Archiv = false;
                artikel.Save();
                artikel.LeaveEditmode();
              }
              catch
              {
                System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Stammartikel ist bereits durch einen anderen Benutzer gesperrt, die Archivierung konnte nicht rückgängig gemacht werden."), WindowsControlLibrary.Globalization.Sprachtools.S_Information, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
              }
            }
          }
        }

        #endregion

        #region Item aus der Liste löschen wenn nicht angezeigt

        // Only from the context menu: the row is removed when its new state no longer fits the
        // panel's archive filter, i.e. archived with NurArchiv 0, or not archived with NurArchiv
        // 1; any other filter value keeps the row.
        if (PerKontextmenüAufgerufen)
        {
          if (this.katalogartikel.Archiviert && ucSuchPanel.NurArchiv == 0 || !this.katalogartikel.Archiviert && ucSuchPanel.NurArchiv == 1)
          {
            //Item aus der Liste entfernen wenn nicht angezeigt
            this.ucSuchPanel.lvLfKatArtikel.DeleteItem(ucSuchPanel.lvLfKatArtikel.SelectedItems[0]);
          }
        }

        #endregion
      }
      catch (System.Exception ex)
      {
        // The exception text goes only to the trace; the user sees a translated general message.
        System.Diagnostics.Trace.WriteLine(ex.Message);
        WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es ist ein Fehler beim Archivieren aufgetreten."));
      }
    }

    /// <summary>
    /// In edit mode with tier-price rows selected, Delete removes those rows rather than the
    /// record; otherwise exactly one selected list row is needed to delete the record.
    /// </summary>
    protected override void Löschen()
    {
      if (editiermodus && this.ucStaffelpreise.LvStaffelpreise.SelectedItems.Count >= 1)
      {
        this.ucStaffelpreise.LvStaffelpreise.Löschen();
      }
      else if (this.ucSuchPanel.lvLfKatArtikel.SelectedItems.Count == 1)
      {
        this.LieferantenstammArtikelLöschen();
      }
    }

    /// <summary>
    /// Copies every record property into its control. editiermodus is set false during the copy and
    /// restored afterwards, also after an error, so ContentChanged handlers that check it do not
    /// treat loaded values as user input. The price formats are recomputed from the record's
    /// currency before the prices are set.
    /// </summary>
    protected override void MaskenLaden()
    {
      if(katalogartikel == null)
        return;

      bool ed = this.editiermodus;
      try
      {
        this.editiermodus = false;

        tbBestellnummer.Text = katalogartikel.Bestellnummer;
        tbBarcode.Text = katalogartikel.Barcode;
        tbBezeichnung1.Text = katalogartikel.Bezeichnung1;
        tbBezeichnung2.Text = katalogartikel.Bezeichnung2;
        tbHersteller.Text = katalogartikel.Hersteller;
        tbHerstellerNr.Text = katalogartikel.Herstellernummer;
        tbMatchcode.Text = katalogartikel.Matchcode;
        tbZeichnungsNr.Text = katalogartikel.Zeichnungsnummer;
        tbVersionsNr.Text = katalogartikel.Version;

        this.nks = ((this.einr.EinzelpreiseNKS >= katalogartikel.Währung.Nachkommastellen) ? this.einr.EinzelpreiseNKS : katalogartikel.Währung.Nachkommastellen);
        this.tbEinkaufsPreis.Format = "n" + this.nks.ToString();
        this.tbListenpreis.Format = "n" + this.nks.ToString();

        tbEinkaufsPreis.Value = katalogartikel.Einkaufspreis;
        tbListenpreis.Value = katalogartikel.EVP;
        tbPreisPro.Value = katalogartikel.MengeProPreis;
        this.tbRabatt.Value = katalogartikel.Rabattgruppe;

        // New records get a null category list here; Speichern and the supplier handler bind the
        // real list once the record can be saved.
        this.ucWarengruppen.KategorienListe = this.katalogartikel.IsNew?null: katalogartikel.KategorienListe;

        cobGewichtmerker.SelectedItem = katalogartikel.Kupfermerker;
        tbKupferaufschlag.Value = katalogartikel.Kupferaufschlag;
        tbKupfergewicht.Value = katalogartikel.Kupfergewicht;
        tbKupferzahl.Value = katalogartikel.Kupferzahl;

        ucLieferzeit.WertEinheit = katalogartikel.Lieferzeit;

        cbSpezifischerPreis.Checked = katalogartikel.Preisvorschlagen;
        tbGebinde.Value = katalogartikel.Gebinde;
        datePreisGültigBis.ZephirValue = katalogartikel.PreisGültigBis;

        this.ztbLtzEinkauf.Text = DatabaseLibrary.ZephirDate.ToShortDateString(this.katalogartikel.LtzEinkauf);
        this.ztbLtzVerkauf.Text = DatabaseLibrary.ZephirDate.ToShortDateString(this.katalogartikel.LtzVerkauf);
        
        // The record stores warranty as one value; GetGarantieZeit splits it into a number and a
        // unit for the two controls, and Speichern joins them again with GetGarantieTage.
        WaWi.Artikel.Artikelstamm.GarantieZeit garantie = WaWi.Artikel.Artikelstamm.GarantieZeitEinheit.GetGarantieZeit(katalogartikel.GarantieEK);
        tbGarantieEK.Value = garantie.Value;
        cobGarantieEKEinheit.SelectedItem = garantie.Einheit;

        tbBemerkungen.Text = katalogartikel.Bemerkungen;
        tbMinBestellmenge.Value = katalogartikel.MinBestellmenge;
        tbURL.Text = katalogartikel.URL;
        tbLohnminuten.Value = katalogartikel.Lohnminuten;

        ucLieferantenWarengruppe.LieferantID = katalogartikel.LieferantenID;

        //Hack um OnSelectedItemChange auszulösen
        ucLieferantenWarengruppe.KategorienID = 1;
        // Setting 1 first means this assignment always changes the value, even when the record's
        // group ID equals the one shown before.
        ucLieferantenWarengruppe.KategorienID = katalogartikel.WarengruppenID;

        tbFaktorEkEinheitZuVkEinheit.Value = katalogartikel.FaktorEkZuLagerZurAnzeige;
        this.ucEkEinheit.SetzeEinheit(katalogartikel.WaWiEinheit);
        // If this selection raises cobWährung_SelectedIndexChanged, editiermodus is false at this
        // point, so the handler neither arms the conversion question nor changes formats.
        cobWährung.SelectedID = katalogartikel.Währung.ID;
        
        DatePicker.ZephirValue = katalogartikel.PreisVom;


        ucStaffelpreise.Lieferantenartikel = katalogartikel;
        // The hint label and the tier-price control fill the same area; the hint shows while no
        // master article is linked.
        laErstStammartikelZuordnen.Visible = katalogartikel.Artikel == null;
        ucArtikel.Artikel = katalogartikel.Artikel;
        ucLieferant.Lieferant = katalogartikel.Lieferant;
        pictureHolder.ImageData = katalogartikel.ImageData;


        // The raw-material combo shows the name looked up by RohstoffID; Speichern maps the name
        // back to an ID and stores -1 for empty text.
        cobRohstoffe.Text = dbConn.gettext("SELECT aBezeichnung FROM rohstoffpreise WHERE RohstoffpreisID=" + katalogartikel.RohstoffID.ToString());

        cbEinkaufKonsignation.Checked = this.konsigationEnabled && katalogartikel.EinkaufKonsignation;
        cbVerkaufKonsignation.Checked = this.konsigationEnabled && katalogartikel.VerkaufKonsignation;

        zcbArchivierung.Checked = katalogartikel.Archiviert;

        // The toggle button is repositioned only when a master article is linked, the only case in
        // which FaktorgleichungAktualisieren shows it.
        if (this.ucArtikel.Artikel != null)
        {
          this.SteuerElementeZeichnen();
        }

        this.editiermodus = ed;
      }
      catch (System.Exception ex)
      {
        // Restored here too, so a failed load does not leave the form in the wrong edit state.
        this.editiermodus = ed;
        WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
      }
    }

    /// <summary>
    /// Starts a new record prefilled with the search panel's supplier and article. It stops if the
    /// search controls fail validation or the user cancels the save prompt. With an article,
    /// prices, units and conversion factor come from the master article and its number becomes the
    /// order number, and SetEindeutigeBestellnummer then runs for every new record. A placeholder
    /// row is inserted, edit mode is entered, and the row texts are filled from the record.
    /// </summary>
    protected override void Neu()
    {
      if (!ValidateAllControls(this.ucSuchPanel.grpSuche))
        return;

      if (!this.Speicherabfrage())
        return;

      try
      {
        // The old record's lock is released before the field is overwritten, because nothing
        // refers to that record afterwards.
        if (katalogartikel != null && katalogartikel.Editiermodus)
          katalogartikel.LeaveEditmode();

        katalogartikel = new Lieferantenkatalog();
        katalogartikel.Lieferant = this.ucSuchPanel.Lieferant;
        katalogartikel.Artikel = this.ucSuchPanel.Artikel;
        inserting = true;
        this.neuhinzugefügt = true;

        if (katalogartikel.Artikel != null)
        {
          katalogartikel.Einkaufspreis = katalogartikel.Artikel.EKP;
          katalogartikel.MengeProPreis = katalogartikel.Artikel.BasisArtikel.EKMenge;
          katalogartikel.WaWiEinheit = katalogartikel.Artikel.BasisArtikel.EkEinheit;
          katalogartikel.FaktorEkZuLager = katalogartikel.Artikel.BasisArtikel.FaktorEkZuLagerZurAnzeige;
          katalogartikel.bFaktorLagerZuEk = katalogartikel.Artikel.BasisArtikel.bFaktorLagerZuEk;
          katalogartikel.SetEkFaktorID(katalogartikel.Artikel.BasisArtikel.EKFaktorID);
          katalogartikel.Rabattgruppe = System.Decimal.Zero;
          katalogartikel.Preisvorschlagen = true;
          katalogartikel.PreisVom = new DatabaseLibrary.ZephirDate(System.DateTime.Now);
    
          katalogartikel.Bestellnummer = katalogartikel.Artikel.Artikelnummer;
        }

        katalogartikel.SetEindeutigeBestellnummer(); 
   
        aktListviewItem = this.ucSuchPanel.lvLfKatArtikel.InsertNewItem(katalogartikel.ID);
        tsBearbeiten.Enabled = false;
        tsKopieren.Enabled = false;
        // The supplier picker is locked while a supplier is preset. After MaskenLaden the rule
        // changes: it is locked only while both the order number and the supplier are empty, the
        // same rule tbBestellnummer_ContentChanged applies.
        ucLieferant.Protected = katalogartikel.Lieferant != null;
        
        inserting = false;

        Bearbeiten();

        MaskenLaden();
        ucLieferant.Protected = string.IsNullOrEmpty(this.tbBestellnummer.Text)&&this.ucLieferant.Lieferant==null;


        // Columns 0, 1, 2, 6 and 7 of the placeholder row get order number, first description (or
        // "Neuer Eintrag"), second description, article number and first description, so the row
        // needs at least eight subitems.
        aktListviewItem.SubItems[0].Text = string.IsNullOrEmpty(katalogartikel.Bestellnummer)?"":katalogartikel.Bestellnummer;
        aktListviewItem.SubItems[1].Text = string.IsNullOrEmpty(katalogartikel.Bezeichnung1)?WindowsControlLibrary.Globalization.Sprachtools.Translate("Neuer Eintrag"):katalogartikel.Bezeichnung1;
        aktListviewItem.SubItems[2].Text = string.IsNullOrEmpty(katalogartikel.Bezeichnung2)? "" : katalogartikel.Bezeichnung2;
        aktListviewItem.SubItems[6].Text= katalogartikel.Artikel == null || string.IsNullOrEmpty(katalogartikel.Artikel.Artikelnummer) ? "" : katalogartikel.Artikel.Artikelnummer;
        aktListviewItem.SubItems[7].Text= string.IsNullOrEmpty(katalogartikel.Bezeichnung1) ? "" : katalogartikel.Bezeichnung1;

        DatensatzWurdeVerändert(null, null);

        UpdateButtons();
        // Cleared only at the very end; while it was set, article changes raised during the setup
        // above could copy master data.
        this.neuhinzugefügt = false;
      }
            
      catch (System.Exception ex)
      {
        WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
      }
    }


    /// <summary>
    /// The article picker can be edited only in edit mode on a record with a positive ID, so a
    /// master article can be linked only after the first save.
    /// </summary>
    private void ProtectedSetzen()
    {
      this.ucArtikel.Protected = !this.editiermodus || this.katalogartikel == null || this.katalogartikel.ID <= 0;
    }

    /// <summary>
    /// Before an existing record is saved, when its factor reference was flipped but the factor
    /// value stayed the same, asks whether to keep the flip; No flips both flags back, undoing the
    /// change.
    /// </summary>
    private void PrüfeEkFaktorBezugÄnderung()
    {
      if(this.katalogartikel != null && !this.katalogartikel.IsNew)
      {
        if(this.katalogartikel.bEkFaktorBezugGeändert && this.katalogartikel.FaktorEkZuLagerZurAnzeige == this.tbFaktorEkEinheitZuVkEinheit.Value)
        {
          if(System.Windows.Forms.MessageBox.Show(
            this,WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie haben den Bezug des Faktors Einkauf- zu Lagereinheit geändert. Soll diese Änderung übernommen werden?"),
            WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung: Faktorbezug geändert"),System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
          {
            this.katalogartikel.bFaktorLagerZuEk = !this.katalogartikel.bFaktorLagerZuEk;
            this.katalogartikel.bEkFaktorBezugGeändert = !this.katalogartikel.bEkFaktorBezugGeändert;
          }
        }
      }
    }

    /// <summary>
    /// Keeps list price, discount and EK price consistent after one of the two price boxes changed,
    /// as marked by geändertEinkaufspreis or geändertListenpreis. Every write happens with
    /// isLoading true, so the ContentChanged handlers do not call back into here. Zero prices are
    /// handled first, then the case without a discount, then the general recalculation.
    /// </summary>
    private void SetzeEkpVkpTextbox()
    {
      bool tmp;

      // EK price set to 0: discount and list price become 0 as well.
      if (this.tbEinkaufsPreis.Value == 0 && this.geändertEinkaufspreis)
      {
        tmp = this.isLoading;
        this.isLoading = true;
        this.tbRabatt.Value = 0;
        this.tbListenpreis.Value = 0;
        this.isLoading = tmp;
        return;
      }
      else if(this.tbEinkaufsPreis.Value == 0 && this.geändertListenpreis)
      {
        // EK is 0 and the list price changed: EK takes the list price and the discount is 0.
        tmp = this.isLoading;
        this.isLoading = true; // Abfänge sonst wird rabatt berechnet
        this.tbRabatt.Value = 0;
        this.tbEinkaufsPreis.Value = this.tbListenpreis.Value;
        this.isLoading = tmp;
        return;
      }
      else if (this.tbListenpreis.Value == 0 && this.geändertListenpreis)
      {
        // List price cleared: EK follows to 0.
        tmp = this.isLoading;
        this.isLoading = true; // Abfänge sonst wird rabatt berechnet
        this.tbRabatt.Value = 0;
        this.tbEinkaufsPreis.Value = 0;
        this.isLoading = tmp;
        return;
      }
      else if (this.tbListenpreis.Value == 0 && this.geändertEinkaufspreis)
      {
        // EK entered while the list price is 0: the list price takes the EK value.
        tmp = this.isLoading;
        this.isLoading = true; // Abfänge sonst wird Rabatt berechnet
        this.tbRabatt.Value = 0;
        this.tbListenpreis.Value = this.tbEinkaufsPreis.Value;
        this.isLoading = tmp;
        return;
      }
      else if(this.geändertEinkaufspreis || this.geändertListenpreis)
      {
        // With no discount yet, an EK below the list price produces a discount, e.g. list 200 and
        // EK 150 give 100 × (1 − 150/200) = 25 %; an EK at or above the list price overwrites the
        // list price instead.
        if( this.tbRabatt.Value == 0)
        {
          if (this.geändertEinkaufspreis)
          {
            tmp = this.isLoading;
            this.isLoading = true; //Abfangen, sonst Callstackoverflow
            if (this.tbListenpreis.Value > this.tbEinkaufsPreis.Value && this.tbRabatt.Value == 0)
            {
              decimal rabatt = 100 * (1 - (this.tbEinkaufsPreis.Value / this.tbListenpreis.Value));
              // Outside −100 to 100 the EK is set back to the list price instead of storing such a
              // discount.
              if (rabatt < -100 || rabatt > 100)
              {
                this.tbEinkaufsPreis.Value = this.tbListenpreis.Value;
              }
              else
              {
                this.tbRabatt.Value = rabatt;
              }
            }
            else
              this.tbListenpreis.Value = this.tbEinkaufsPreis.Value;
            this.isLoading = tmp;
            return;
          }
          else if (this.geändertListenpreis)
          {
            // With no discount yet, a changed list price is copied into the EK price.
            tmp = this.isLoading;
            this.isLoading = true;//Abfangen, sonst CallstackOverflow
            this.tbEinkaufsPreis.Value = this.tbListenpreis.Value;
            this.isLoading = tmp;
            return;
          }
        }
      }
      // A discount already exists and the EK changed: the discount is recomputed, e.g. list 80 and
      // EK 100 give −25 %, which is kept; list 40 and EK 100 give −150 %, out of range, so the
      // discount becomes 0 and the list price takes the EK.
      if (this.geändertEinkaufspreis)
      {
        tmp = this.isLoading;
        this.isLoading = true; //Abfangen, sonst Callstackoverflow
        try
        {
          if (this.tbListenpreis.Value == 0)
          {
            this.tbEinkaufsPreis.Value = 0;
          }
          else
          {
            decimal rabatt = 100 * (1 - (this.tbEinkaufsPreis.Value / this.tbListenpreis.Value));
            if (rabatt < -100 || rabatt > 100)
            {
              this.tbRabatt.Value = 0;
              this.tbListenpreis.Value = this.tbEinkaufsPreis.Value;
            }
            else
            {
              this.tbRabatt.Value = rabatt;
            }
          }
        }
        finally
        {
          this.isLoading = tmp;
        }
      }
      else
      {
        // A discount exists and the list price changed: EK = list × (1 − discount/100), e.g. 200
        // with 25 % gives 150.
        tmp = this.isLoading;
        this.isLoading = true;//Abfangen, sonst CallstackOverflow
        try
        {
          this.tbEinkaufsPreis.Value = this.tbListenpreis.Value * (1 - this.tbRabatt.Value / 100);
        }
        finally
        {
          this.isLoading = tmp;
        }
      }
    }

    /// <summary>
    /// An ordinary save never converts prices into another currency; only the currency Leave
    /// handler passes true.
    /// </summary>
    protected override bool Speichern()
    {
      return Speichern(false);
    }

    /// <summary>
    /// Validates, copies every control into the record and saves it, then refreshes the list row
    /// and the controls that depend on the saved state. Returns false without saving when
    /// validation fails, supplier, order number or currency is missing, the uniqueness check fails,
    /// or the record throws an ApplicationException. With WährungUmrechnen set and a changed
    /// currency, prices are converted before the final Save.
    /// </summary>
    private bool Speichern(bool WährungUmrechnen)
    {
      if (katalogartikel == null || !this.ValidateAllControls(this.tcFormular))
        return false;

      if (this.ucLieferant.Lieferant == null)
      {
        System.Windows.Forms.MessageBox.Show(this,WindowsControlLibrary.Globalization.Sprachtools.Translate("Geben Sie bitte einen Lieferanten ein."),
          WindowsControlLibrary.Globalization.Sprachtools.Translate(" Fehler"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
        ucLieferant.Focus();
        return false;
      }
      if (this.tbBestellnummer.Text == "")
      {
        System.Windows.Forms.MessageBox.Show(this,
          WindowsControlLibrary.Globalization.Sprachtools.Translate("Geben Sie bitte eine Bestellnummer ein."),
          WindowsControlLibrary.Globalization.Sprachtools.Translate(" Fehler"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
        tbBestellnummer.Focus();
        return false;
      }
      if (cobWährung.SelectedID == 0)
      {
        System.Windows.Forms.MessageBox.Show(this,WindowsControlLibrary.Globalization.Sprachtools.Translate("Geben Sie bitte eine Währung an."),
          WindowsControlLibrary.Globalization.Sprachtools.Translate(" Fehler"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
        cobWährung.Focus();
        return false;
      }


      // The database uniqueness query runs only when the number or the supplier changed in this
      // edit session.
      if (this.bestellnummerOderLieferantGeändert && this.IstEindeutigkeitVerletzt())
      {
        return false;
      }

      this.PrüfeEkFaktorBezugÄnderung();

      // XOR: only when the checkbox differs from the stored flag is the master article handled;
      // the flag itself is written further down.
      if (this.zcbArchivierung.Checked ^ this.katalogartikel.Archiviert)
      {
        this.LieferantenkatalogArchivieren(false);
      }

      try
      {
        WährungsModul.Währung alteWährung;
        // A record without a currency is treated as being in the tenant's currency, so the
        // comparison with the new currency below still works.
        alteWährung = katalogartikel.Währung == null ? WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.Währung : katalogartikel.Währung;

        WährungsModul.Währung neueWährung;
        neueWährung = WährungsModul.Währung.GetByID(cobWährung.SelectedID);
        
        // A currency ID that cannot be found falls back to the tenant currency, so neueWährung is
        // never null below.
        if (neueWährung == null)
            neueWährung = WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.Währung;
        

        katalogartikel.Barcode = tbBarcode.Text;
        katalogartikel.Bestellnummer = tbBestellnummer.Text;
        katalogartikel.Bezeichnung1 = tbBezeichnung1.Text;
        katalogartikel.Bezeichnung2 = tbBezeichnung2.Text;
        katalogartikel.WaWiEinheit = ucEkEinheit.WaWiEinheit;
        katalogartikel.Währung = neueWährung;
        katalogartikel.Hersteller = tbHersteller.Text;
        katalogartikel.Herstellernummer = tbHerstellerNr.Text;
        katalogartikel.Matchcode = tbMatchcode.Text;
        katalogartikel.Zeichnungsnummer = tbZeichnungsNr.Text;
        katalogartikel.Version = tbVersionsNr.Text;

        katalogartikel.Einkaufspreis = tbEinkaufsPreis.Value;
        katalogartikel.EVP = tbListenpreis.Value;
        katalogartikel.MengeProPreis = tbPreisPro.Value;
        katalogartikel.Rabattgruppe = tbRabatt.Value;

        katalogartikel.Kupfermerker = (WaWi.Artikel.Artikelstamm.Kupfermerker)cobGewichtmerker.SelectedItem;
        katalogartikel.Kupferaufschlag = tbKupferaufschlag.Value;
        katalogartikel.Kupfergewicht = tbKupfergewicht.Value;
        katalogartikel.Kupferzahl = tbKupferzahl.Value;

        katalogartikel.Gebinde = tbGebinde.Value;
        katalogartikel.Preisvorschlagen = cbSpezifischerPreis.Checked;
        katalogartikel.Lieferzeit = ucLieferzeit.WertEinheit;

        katalogartikel.Bemerkungen = tbBemerkungen.Text;
        katalogartikel.MinBestellmenge = tbMinBestellmenge.Value;
        katalogartikel.URL = tbURL.Text;
        katalogartikel.Lohnminuten = tbLohnminuten.Value;
        katalogartikel.WarengruppenID = ucLieferantenWarengruppe.KategorienID;
        katalogartikel.PreisVom = DatePicker.ZephirValue;
        katalogartikel.PreisGültigBis = datePreisGültigBis.ZephirValue;

        katalogartikel.GarantieEK = WaWi.Artikel.Artikelstamm.GarantieZeitEinheit.GetGarantieTage(this.tbGarantieEK.Value, (WaWi.Artikel.Artikelstamm.GarantieZeitEinheit)this.cobGarantieEKEinheit.SelectedItem);
        
        katalogartikel.Artikel = ucArtikel.Artikel;
        katalogartikel.Lieferant = ucLieferant.Lieferant;
        katalogartikel.ImageData = pictureHolder.ImageData;
        // An illegal factor is rejected by the record; the box shows the stored factor again and
        // saving continues with it.
        try
        {
          katalogartikel.FaktorEkZuLager = tbFaktorEkEinheitZuVkEinheit.Value;
        }
        catch (DatabaseLibrary.Base.ZephirIllegalOperationException illegalEx)
        {
          this.tbFaktorEkEinheitZuVkEinheit.Value = katalogartikel.FaktorEkZuLagerZurAnzeige;
          WindowsControlLibrary.Misc.ZephirEvents.Notification(illegalEx);
        }

        if (this.cobRohstoffe.Text == "")
        {
          this.katalogartikel.RohstoffID = -1;
        }
        else
        {
          this.katalogartikel.RohstoffID = int.Parse(dbConn.gettext("SELECT RohstoffpreisID FROM rohstoffpreise WHERE aBezeichnung=" + DatabaseLibrary.DbTools.ValueToDBValue(this.cobRohstoffe.Text)));
        }

        // The conversion runs before the consignment and archive flags are set and before the
        // final Save.
        if (WährungUmrechnen && alteWährung.ID != neueWährung.ID)
        {
          this.katalogartikel.WährungUmrechnenUndSpeichern(neueWährung);
        }

        katalogartikel.EinkaufKonsignation = this.konsigationEnabled && this.cbEinkaufKonsignation.Checked;
        katalogartikel.VerkaufKonsignation = this.konsigationEnabled && this.cbVerkaufKonsignation.Checked;
        katalogartikel.Archiviert = this.zcbArchivierung.Checked;

        // A new record's category list is bound to the view before its first save.
        if(this.katalogartikel.IsNew)
          this.ucWarengruppen.KategorienListe = this.katalogartikel.KategorienListe;

        katalogartikel.Save();

        // The saved ID goes into the row's Tag, which the list's selection handler later casts to
        // int to reload this record.
        AktListviewItem.Tag = katalogartikel.ID;
        this.ucSuchPanel.UpdateListViewItem(AktListviewItem,katalogartikel);

        this.UpdateButtons();
        this.tbFaktorEkEinheitZuVkEinheit.Protected = this.ucArtikel.Artikel == null;
        this.tbFaktorEkEinheitZuVkEinheit.Value = katalogartikel.FaktorEkZuLagerZurAnzeige;
        laErstStammartikelZuordnen.Visible = katalogartikel.Artikel == null;
        this.ucStaffelpreise.Lieferantenartikel = katalogartikel;
        this.FaktorgleichungAktualisieren(null, null);
      }
      catch(System.ApplicationException ex)
      {
        WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
        return false;
      }
      // Copying becomes possible again only after a successful save.
      tsKopieren.Enabled = true;
      return true;
    }

    /// <summary>
    /// Puts the toggle button right after the equation label and keeps its height, e.g. label at X
    /// 280 with width 260 moves the button to X 540; it is hidden during the move.
    /// </summary>
    private void SteuerElementeZeichnen()
    {
      this.buFaktorEkVkBezugÄndern.Hide();
      this.buFaktorEkVkBezugÄndern.Location = new System.Drawing.Point(this.laFaktorgleichnung.Location.X+this.laFaktorgleichnung.Size.Width,this.buFaktorEkVkBezugÄndern.Location.Y);
      this.buFaktorEkVkBezugÄndern.Show();
    }

    /// <summary>
    /// Save and discard are enabled only while the record reports changes. The button that creates
    /// a master article needs a record in edit mode with ID above 0 and no linked article; the
    /// factor box is editable only with a linked article in edit mode.
    /// </summary>
    protected override void UpdateButtons()
    {
      if (katalogartikel != null && katalogartikel.Modified)
      {
        tsSpeichern.Enabled = true;
        tsVerwerfen.Enabled = true;
      }
      else
      {
        tsSpeichern.Enabled = false;
        tsVerwerfen.Enabled = false;
      }

      this.tsInStammÜbernehmen.Enabled = this.katalogartikel != null && this.editiermodus && this.ucArtikel.Artikel == null && this.katalogartikel.ID > 0;
      this.tbFaktorEkEinheitZuVkEinheit.Protected = this.ucArtikel.Artikel == null || !this.editiermodus;
      this.ProtectedSetzen();
    }

    /// <summary>
    /// Drops pending changes. A new record is rejected, its row removed and the form cleared; an
    /// existing one is rejected, its row refreshed and the mask reloaded with edit mode off.
    /// verwerfenModus suppresses the article checks in FaktorgleichungAktualisieren meanwhile and
    /// is reset in finally whatever happens.
    /// </summary>
    protected override void Verwerfen()
    {
      try
      {
        this.verwerfenModus = true;

        if (katalogartikel.IsNew)
        {
          katalogartikel.Reject();
          katalogartikel.IsNew = false;
          this.ucSuchPanel.lvLfKatArtikel.DeleteItem(katalogartikel.ID);
          katalogartikel = null;
        }
        else
        {
          katalogartikel.Reject();

          this.ucSuchPanel.UpdateListViewItem(AktListviewItem,katalogartikel);
          if ((int)AktListviewItem.Tag == 0)
          {
            AktListviewItem.Tag = katalogartikel.ID;
          }
        }

        if (katalogartikel != null)
        {
          // Cleared before the reload, so only the reject and the list update above run with the
          // suppression.
          this.verwerfenModus = false;
          MaskenLaden();
          Editiermodus(false);
        }
        else
          this.KeinArtikelAusgewählt();
      }
      finally
      {
        this.verwerfenModus = false;
      }
    }

    /// <summary>
    /// Flips which unit the factor refers to and the "reference changed" flag, then redraws the
    /// equation; clicking twice restores both flags. Ignored when the button is disabled or
    /// protected, or no record is loaded.
    /// </summary>
    private void buFaktorEkVkBezugÄndern_Click(object sender, System.EventArgs e)
    {
      if(!this.buFaktorEkVkBezugÄndern.Enabled || this.buFaktorEkVkBezugÄndern.Protected || katalogartikel == null)
        return;

      this.katalogartikel.bFaktorLagerZuEk = !this.katalogartikel.bFaktorLagerZuEk;
      this.katalogartikel.bEkFaktorBezugGeändert = !this.katalogartikel.bEkFaktorBezugGeändert;
      this.FaktorgleichungAktualisieren(null,new System.EventArgs());

      if (this.ucArtikel.Artikel != null)
      {
        this.SteuerElementeZeichnen();
      }
    }

    /// <summary>
    /// Entering the combo disarms the conversion question until a new selection arms it again.
    /// </summary>
    private void cobWährung_Enter(object sender, System.EventArgs e)
    {
      this.cobWährung_Leave_Enabled = false;
    }

    /// <summary>
    /// When a currency change was armed, asks whether to save now; OK saves with or without price
    /// conversion as chosen, Cancel puts the previous currency back with the flag off during the
    /// reset. Either way the selected ID is remembered for the next cancel.
    /// </summary>
    private void cobWährung_Leave(object sender, System.EventArgs e)
    {
      if(this.cobWährung_Leave_Enabled)
      {
        using(WährungUmstellenDialog dialog = new WährungUmstellenDialog())
        {
          if(dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
          {
            this.Speichern(dialog.Umrechnen);
          }
          else
          {
            this.cobWährung_Leave_Enabled = false;
            this.cobWährung.SelectedID = this.cobWährung_SelectedID;
            this.cobWährung_Leave_Enabled = true;
          }
        }
      }
      this.cobWährung_SelectedID = this.cobWährung.SelectedID;
    }

    /// <summary>
    /// Arms the Leave question only for user changes in edit mode with tier prices present, and
    /// reformats both price boxes to the decimals of the new currency, falling back to the tenant
    /// currency when the ID is not found.
    /// </summary>
    private void cobWährung_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      this.cobWährung_Leave_Enabled = !this.isLoading && this.editiermodus && this.ucStaffelpreise.StaffelpreiseVorhanden;

      if (this.editiermodus && this.cobWährung.SelectedID >= 0)
      {
        WährungsModul.Währung nw;

        nw = WährungsModul.Währung.GetByID(this.cobWährung.SelectedID);

        if (nw == null)
          nw = WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.Währung;

        this.nks = ((this.einr.EinzelpreiseNKS >= nw.Nachkommastellen) ? this.einr.EinzelpreiseNKS : nw.Nachkommastellen);
        this.tbEinkaufsPreis.Format = "n" + this.nks.ToString();
        this.tbListenpreis.Format = "n" + this.nks.ToString();
      }

    }

    /// <summary>
    /// Runs for the article picker, the purchase-unit picker and factor changes, and on direct
    /// calls with null. Without a linked article it hides the factor equation and locks the factor
    /// box, after possibly asking whether to drop the link; No puts the article back. With an
    /// article it writes the equation in the direction given by bFaktorLagerZuEk and, for a picker
    /// change, offers to copy master data. In edit mode the picker's article finally goes into the
    /// record.
    /// </summary>
    private void FaktorgleichungAktualisieren(object sender, System.EventArgs e)
    {
      if(this.ucArtikel.Artikel == null)
      {
        // The question about fixed-price tiers needs edit mode, no discard in progress, a
        // VariantenID above 1 and at least one fixed-price tier; a change of the purchase unit
        // never asks.
        if(this.editiermodus && !this.verwerfenModus && this.katalogartikel != null && this.katalogartikel.VariantenID > 1 && this.FestpreiseVorhanden() && sender!=this.ucEkEinheit)
        {
          if(System.Windows.Forms.MessageBox.Show(this,WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Lieferantenartikel verfügt über Staffelpreise vom Typ \"Festpreis ab\", bzw. \"Festpreis bis\".\r\nDiese dürfen nur zusammen mit Stammartikeln verwendet werden und gehen beim Speichern verloren.\r\nSind Sie sicher, dass Sie dem Lieferantenartikel keinen Stammartikel zuweisen möchten?"),
            WindowsControlLibrary.Globalization.Sprachtools.Translate("Staffelpreise und Rabatte"),
            System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
          {
            this.katalogartikel.Artikel = null;
            this.ucStaffelpreise.Lieferantenartikel = this.katalogartikel;
          }
          else
          {
            this.ucArtikel.Artikel = this.katalogartikel.Artikel;
            return;
          }
        }

        this.laFaktorgleichnung.Hide();
        this.buFaktorEkVkBezugÄndern.Hide();
        this.tbFaktorEkEinheitZuVkEinheit.Protected = true;
      }
      else
      {
        this.laFaktorgleichnung.Show();
        this.buFaktorEkVkBezugÄndern.Show();
        // The equation reads like "1 Stk (Lager) = 12 Karton (Kat.)" in blue when the reference is
        // flipped, otherwise like "1 Karton (Kat.) = 12 Stk (Lager)" in black, with the factor
        // formatted like the price-unit box.
        if(this.katalogartikel != null && this.katalogartikel.bFaktorLagerZuEk)
        {
          this.zephirLabel1.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Lagereinheit zu Kat.-Einheit");
          this.laFaktorgleichnung.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1} (Lager) = {2} {3} (Kat.)",new object[]{
            WindowsControlLibrary.Misc.Format.Menge(1), this.ucArtikel.Artikel.BasisArtikel.VKEinheit, this.tbFaktorEkEinheitZuVkEinheit.Value.ToString(this.tbPreisPro.Format), this.ucEkEinheit.EinheitString});
          this.zephirLabel1.ForeColor = System.Drawing.Color.Blue;
          this.laFaktorgleichnung.ForeColor = System.Drawing.Color.Blue;
        }
        else
        {
          this.zephirLabel1.Text =  WindowsControlLibrary.Globalization.Sprachtools.Translate("Kat.-Einheit zu Lagereinheit");
          this.laFaktorgleichnung.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1} (Kat.) = {2} {3} (Lager)",new object[]{WindowsControlLibrary.Misc.Format.Menge(1),
            this.ucEkEinheit.EinheitString,this.tbFaktorEkEinheitZuVkEinheit.Value.ToString(this.tbPreisPro.Format),this.ucArtikel.Artikel.BasisArtikel.VKEinheit});
          this.zephirLabel1.ForeColor = System.Drawing.Color.Black;
          this.laFaktorgleichnung.ForeColor = System.Drawing.Color.Black;
        }
        if (editiermodus)
        {
          this.tbFaktorEkEinheitZuVkEinheit.Protected = false;
        }


        // Only a real change from a control (sender not null and not the unit picker) offers the
        // copy, and only while editing or during Neu; the copied fields are then written back into
        // their text boxes.
        if (this.ucArtikel.Artikel != null && sender != null && sender != this.ucEkEinheit)
        {
          if (this.editiermodus || this.neuhinzugefügt)
          {
            this.Artikeldatenübernehmen(this.ucArtikel.Artikel);
            this.tbBezeichnung1.Text = katalogartikel.Bezeichnung1;
            this.tbBezeichnung2.Text = katalogartikel.Bezeichnung2;
            this.tbMatchcode.Text = katalogartikel.Matchcode;
            this.tbZeichnungsNr.Text = katalogartikel.Zeichnungsnummer;
            this.tbVersionsNr.Text = katalogartikel.Version;
            this.cbEinkaufKonsignation.Checked = this.konsigationEnabled && katalogartikel.EinkaufKonsignation;
            this.cbVerkaufKonsignation.Checked = this.konsigationEnabled && katalogartikel.VerkaufKonsignation;
          }

        }

        if (this.ucArtikel.Artikel != null)
        {
          this.SteuerElementeZeichnen();
        }
      }

      // Skipped while discarding and for unit changes, so neither can overwrite the record's
      // linked article.
      if (editiermodus && !this.verwerfenModus && sender != this.ucEkEinheit)
      {
        katalogartikel.Artikel = this.ucArtikel.Artikel;
        this.ucStaffelpreise.Lieferantenartikel = this.katalogartikel;
      }
    }

    /// <summary>
    /// The context-menu entry archives directly, as opposed to the checkbox that Speichern
    /// processes.
    /// </summary>
    private void LieferantenkatalogFormular_OnArchivierenClick(object sender, System.EventArgs e)
    {
      this.LieferantenkatalogArchivieren(true);
    }

    /// <summary>
    /// Activating a row enters edit mode for the record the selection handler has already loaded.
    /// </summary>
    private void lvLfKatArtikel_ItemActivate(object sender, System.EventArgs e)
    {
      this.Bearbeiten();
    }

    /// <summary>
    /// Ignored while a placeholder is inserted or several rows are selected. If Speicherabfrage
    /// allows leaving the current record, one selected row loads its record by the int ID in Tag,
    /// skipping IDs that are not valid, and enables the record commands; an empty selection clears
    /// the form. Otherwise only the buttons are refreshed.
    /// </summary>
    private void lvLfKatArtikel_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (inserting || ucSuchPanel.lvLfKatArtikel.SelectedItems.Count>1)
      {
        return;
      }
      if (this.Speicherabfrage())
      {
        if (ucSuchPanel.lvLfKatArtikel.SelectedItems.Count > 0)
        {
          // Without pageflag edit mode ends when switching records; with pageflag it stays on and
          // KatalogartikelLaden locks the newly loaded record.
          if (!pageflag)
            Editiermodus(false);

          int IDzumanzeigen = (int)ucSuchPanel.lvLfKatArtikel.SelectedItems[0].Tag;
          AktListviewItem = ucSuchPanel.lvLfKatArtikel.SelectedItems[0];
          if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(IDzumanzeigen))
            KatalogartikelLaden(IDzumanzeigen, true);
          tsBearbeiten.Enabled = true;
          tsLöschen.Enabled = true;
          tsKopieren.Enabled = true;
          miDatensatzÄnderungen.Enabled = true;
        }
        else
        {
          this.ucEkEinheit.SetzeEinheit(null);
          KeinArtikelAusgewählt();
          tsBearbeiten.Enabled = false;
          tsLöschen.Enabled = false;
          tsKopieren.Enabled = false;
          miDatensatzÄnderungen.Enabled = false;
        }
      }
      else
      {
        this.UpdateButtons();
      }
    }

    #region Importroutinen

    /// <summary>
    /// Requires a supplier in the search panel (a LieferantID that is not negative), runs the
    /// import dialog for that supplier and then searches again, so the list is rebuilt after the
    /// import.
    /// </summary>
    private void miDataNormImport_Click(object sender, System.EventArgs e)
    {
      this.ValidateAllControls(this.ucSuchPanel);
      if(this.ucSuchPanel.ucLieferant.LieferantID<0)
      {
        System.Windows.Forms.MessageBox.Show(this,
          WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte zuerst einen Lieferanten auswählen!"),
          WindowsControlLibrary.Globalization.Sprachtools.Translate(" Fehler"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
        return;
      }
      using(Import dialog =new Import(this.ucSuchPanel.ucLieferant.Lieferant,user))
      {
        dialog.ShowDialog(this);
      }
      this.ucSuchPanel.SucheBeginnen();
    }

    /// <summary>
    /// Needs write permission on the article role and edit mode off. The import dialog is then
    /// created by class name from the ASCII import library, with the price-list mode as its
    /// constructor argument, and the list is searched again afterwards.
    /// </summary>
    private void miPreislistenImport_Click(object sender, System.EventArgs e)
    {
      object[] args = {WindowsControlLibrary.Interfaces.ImportModus.Preislisten};

      if (!(user.RolePermission(WindowsControlLibrary.Benutzerverwaltung.Rolle.WaWi_Lager_Artikel, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Write)))
      {
        System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie benötigen Schreibrecht für die Rolle '{0}', um diese Aktion auszuführen.\r\nBitte wenden Sie sich an den Administrator.", new object[] { WindowsControlLibrary.Benutzerverwaltung.Rolle.WaWi_Lager_Artikel.Name }), WindowsControlLibrary.Globalization.Sprachtools.Translate("Preislisten-Import"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
        return;
      }

      if (editiermodus)
      {
        System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte verlassen Sie zuerst den Bearbeiten-Modus."), WindowsControlLibrary.Globalization.Sprachtools.Translate("Preislisten-Import"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
        return;
      }

      using (WindowsControlLibrary.Interfaces.IImportDialog dlg = (WindowsControlLibrary.Interfaces.IImportDialog)WindowsControlLibrary.Interfaces.ObjectSupport.ObjectLoader(WindowsControlLibrary.Interfaces.Dlls.AsciiImport, "AsciiImport.Dialoge.Importdialog", args))
      {
        dlg.ShowDialog(this);
      }

      this.ucSuchPanel.SucheBeginnen();

      this.UpdateButtons();
    }
    #endregion

    /// <summary>
    /// The import split button only opens its drop-down when its button part is pressed and never
    /// reaches the base handler; the master-article button is handled here too. All other items go
    /// to the base with DisableWarningOnLeave set, so a Leave of the order-number box caused by the
    /// click shows no uniqueness message.
    /// </summary>
    protected override void OnToolstripItemClick(System.Windows.Forms.ToolStripItemClickedEventArgs e)
    {
      if (e.ClickedItem == this.tsImport)
      {
        if (!this.tsImport.Enabled || !this.tsImport.Visible)
          return;

        if (this.tsImport.ButtonPressed)
        {
          this.tsImport.ShowDropDown();
          return;
        }
        return;
      }
      else if (e.ClickedItem == this.tsInStammÜbernehmen)
      {
        this.InStammÜbernehmen();
        return;
      }

      this.DisableWarningOnLeave = true;
      base.OnToolstripItemClick(e);
      this.DisableWarningOnLeave = false;
    }

    /// <summary>
    /// The key configured for InStammÜbernehmen runs it from anywhere in the form and is consumed;
    /// all other keys go to the base.
    /// </summary>
    protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
    {
      if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.InStammÜbernehmen))
      {
        InStammÜbernehmen();
        return true;
      }
      return base.ProcessCmdKey (ref msg, keyData);
    }

    /// <summary>
    /// In edit mode, marks the pair as changed and unlocks the supplier picker as soon as there is
    /// a number or a supplier. A new record without a valid ID but with a number and a supplier is
    /// saved at once, so it gets an ID with the keystroke that completes the pair.
    /// </summary>
    private void tbBestellnummer_ContentChanged(object sender, System.EventArgs e)
    {
      if (this.editiermodus)
      {
        this.bestellnummerOderLieferantGeändert = true;
        this.ucLieferant.Protected = string.IsNullOrEmpty(this.tbBestellnummer.Text) && this.ucLieferant.Lieferant==null;
        if (!string.IsNullOrEmpty(this.tbBestellnummer.Text) && !DatabaseLibrary.Base.DatensatzToolkit.IsValidID(this.katalogartikel.ID) && this.ucLieferant.Lieferant != null)
        {
          this.katalogartikel.Lieferant = this.ucLieferant.Lieferant;
          this.katalogartikel.Bestellnummer = this.tbBestellnummer.Text;
          this.katalogartikel.Save();
        }
      }
    }

    /// <summary>
    /// Clears the text selection and, unless a toolbar click caused the Leave, shows the uniqueness
    /// message; the result is ignored here because Speichern checks again.
    /// </summary>
    private void tbBestellnummer_Leave(object sender, System.EventArgs e)
    {
      this.tbBestellnummer.SelectionStart = 0;
      this.tbBestellnummer.SelectionLength = 0;

      if(!this.DisableWarningOnLeave)this.IstEindeutigkeitVerletzt();
    }

    /// <summary>
    /// Programmatic writes with isLoading set are skipped; user edits set the flag only for the
    /// duration of SetzeEkpVkpTextbox.
    /// </summary>
    private void tbEinkaufsPreis_ContentChanged(object sender, System.EventArgs e)
    {
      if (!this.isLoading)
      {
        this.geändertEinkaufspreis = true;
        this.SetzeEkpVkpTextbox();
        this.geändertEinkaufspreis = false;
      }
    }

    /// <summary>
    /// Redraws the equation for user changes of the factor; values written while loading are
    /// skipped.
    /// </summary>
    private void tbFaktorEkEinheitZuVkEinheit_ContentChanged(object sender, System.EventArgs e)
    {
      if(this.isLoading)
        return;
      
      this.FaktorgleichungAktualisieren(null,null);
    }

    /// <summary>
    /// On entering the factor box, warns when the stock info of the linked master article shows a
    /// nonzero ordered quantity.
    /// </summary>
    private void tbFaktorEkEinheitZuVkEinheit_Enter(object sender, System.EventArgs e)
    {
      if(this.ucArtikel.Artikel != null)
      {
        decimal menge;
        menge = WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.GetLagerInfo(this.ucArtikel.Artikel, null).Bestellt;
        if (menge != 0)
        {
          WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung! Ändern des Einheitenumrechnungsfaktors kann unbeabsichtigte Folgen haben, da sich zu diesem Artikel noch offene Bestellungen in Ihrem System befinden.\r\nBitte prüfen Sie diese gegebenenfalls."));
        }
      }
    }

    /// <summary>
    /// A factor of 0 or below becomes 1 without triggering ContentChanged, then the equation is
    /// redrawn; validation is never cancelled.
    /// </summary>
    private void tbFaktorEkEinheitZuVkEinheit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if(this.tbFaktorEkEinheitZuVkEinheit.Value <= 0)
      {
        bool tmp = this.isLoading;
        this.isLoading = true;
        this.tbFaktorEkEinheitZuVkEinheit.Value = 1;
        this.isLoading = tmp;
      }
      this.FaktorgleichungAktualisieren(null,null);
    }

    /// <summary>
    /// Same pattern as the EK handler, marking the list price as the changed value.
    /// </summary>
    private void tbListenpreis_ContentChanged(object sender, System.EventArgs e)
    {
      if (!this.isLoading)
      {
        this.geändertListenpreis = true;
        this.SetzeEkpVkpTextbox();
        this.geändertListenpreis = false;
      }
    }

    /// <summary>
    /// A price unit of 0 or below becomes 1 on leaving the box, written without triggering change
    /// handlers.
    /// </summary>
    private void tbPreisPro_Leave(object sender, System.EventArgs e)
    {
      if(this.tbPreisPro.Value <= 0)
      {
        bool tmp = this.isLoading;
        this.isLoading = true;
        this.tbPreisPro.Value = 1;
        this.isLoading = tmp;
      }
    }

    /// <summary>
    /// Derives the EK from list price and discount: EK = (100 − discount) / 100 × list, e.g. 10 %
    /// on 250 gives 225. With both prices 0 the discount is forced back to 0, with geändertRabatt
    /// stopping the re-entry this causes. A list price of 0 counts as 1, so 10 % on a list price of
    /// 0 gives an EK of 0.9.
    /// </summary>
    private void tbRabatt_ContentChanged(object sender, System.EventArgs e)
    {
      if (!this.isLoading && !this.geändertRabatt)
      {
        this.geändertRabatt = true;
        if (tbListenpreis.Value == 0 && tbEinkaufsPreis.Value == 0)
        {
          tbRabatt.Value = 0;
          this.geändertRabatt = false;
          return;
        }
        this.geändertRabatt = false;

        decimal lp = tbListenpreis.Value;
        if (lp == 0)
          lp = 1;

        bool tmp = this.isLoading;
        this.isLoading = true;
        tbEinkaufsPreis.Value = (100 - tbRabatt.Value) / 100 * lp;

        // The notice appears only for user edits (tmp false), only when a linked master article
        // disallows position discounts, and once per form.
        if (this.ucArtikel.Artikel != null && !this.ucArtikel.Artikel.BasisArtikel.PositionsRabatt && !tmp && this.meldungAnzeige)
        {
          WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Stammartikel lässt keine Positionsrabatte zu."));
          this.meldungAnzeige = false;
        }
        this.isLoading = tmp;
      }
    }

    /// <summary>
    /// When a supplier is picked for a record in edit mode that had none, the uniqueness check runs
    /// first; if it passes, supplier and order number go into the record, and a non-empty number
    /// triggers an immediate save that refreshes the row and clears the change flag. Any other
    /// supplier change in edit mode sets the flag, so Speichern checks uniqueness. The
    /// supplier-group picker follows the chosen supplier, or 0 when cleared.
    /// </summary>
    private void ucLieferant_AuswahlGeändert(object sender, System.EventArgs e)
    {
      bool müsstesichernowegen = false;


      if (ucLieferant.Lieferant != null)
      {
        if (katalogartikel.Lieferant == null && katalogartikel.Editiermodus)
        {
          if (this.IstEindeutigkeitVerletzt())
            return;

          
          katalogartikel.Lieferant = ucLieferant.Lieferant;
          katalogartikel.Bestellnummer = tbBestellnummer.Text;
          if (!string.IsNullOrEmpty(katalogartikel.Bestellnummer))
          {
            katalogartikel.Save();
            this.bestellnummerOderLieferantGeändert = false;
            müsstesichernowegen = true;
            // The Tag is replaced only when the row already has one.
            if (AktListviewItem != null && AktListviewItem.Tag != null)
            {
              AktListviewItem.Tag = katalogartikel.ID;

            }
            this.ucSuchPanel.UpdateListViewItem(AktListviewItem, katalogartikel);

            
          }
          // Once the record has a valid ID, whether from this save or an earlier one, its category
          // list is shown.
          if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(katalogartikel.ID))
            this.ucWarengruppen.KategorienListe = katalogartikel.KategorienListe;

          
        }
      ucLieferantenWarengruppe.LieferantID = ucLieferant.LieferantID;
      }
      else
      {
        this.ucLieferantenWarengruppe.LieferantID = 0;
      }

      if (this.editiermodus && !müsstesichernowegen)
      {
        this.bestellnummerOderLieferantGeändert = true;
      }

      this.ProtectedSetzen();
    }

    /// <summary>
    /// In edit mode, when the delivery time differs from the record's and tier entries exist,
    /// offers to copy it into every tier entry; each entry is saved at once, whether or not the
    /// record itself is saved later.
    /// </summary>
    private void ucLieferzeit_Leave(object sender, System.EventArgs e)
    {
      if (this.editiermodus)
      {
        if (this.ucLieferzeit.WertEinheit != this.katalogartikel.Lieferzeit && this.ucStaffelpreise.Rabatte.Rabatte.Length != 0)
        {
          if (System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Lieferzeit wurde geändert. Soll diese Änderung auch in alle zugeordneten Staffelpreise übernommen werden?"),WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferzeit geändert"),System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
          {
            foreach (WaWi.Artikel.Rabatte.Rabatt rab in this.ucStaffelpreise.Rabatte.Rabatte)
            {
              rab.Lieferzeit = this.ucLieferzeit.WertEinheit;
              rab.Save();
            }
          }
        }
      }
    }
    #endregion

    /// <summary>
    /// Releases the designer container before the base form disposes its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Windows Form Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LieferantenkatalogFormular));
      this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
      this.tabAllgemein = new System.Windows.Forms.TabPage();
      this.panel1 = new System.Windows.Forms.Panel();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.ucWarengruppen = new WindowsControlLibrary.KategorienControls.KategorienListenAnzeige();
      this.grpInput = new System.Windows.Forms.GroupBox();
      this.ztbLtzVerkauf = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.ztbLtzEinkauf = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.zcbArchivierung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
      this.cbEinkaufKonsignation = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
      this.cbVerkaufKonsignation = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
      this.tbVersionsNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.lbVersionsNr = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.ucLieferzeit = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
      this.ucLieferant = new WaWi.Geschäftspartner.LieferantenPicker();
      this.tbGarantieEK = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
      this.cobGarantieEKEinheit = new WindowsControlLibrary.BaseControls.ZephirComboBox();
      this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.ucLieferantenWarengruppe = new WindowsControlLibrary.KategorienControls.KategorienPicker();
      this.tbHersteller = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.pictureHolder = new WindowsControlLibrary.SpecialControls.PictureHolder();
      this.ucArtikel = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
      this.tbBarcode = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.tbZeichnungsNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.tbHerstellerNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.tbMatchcode = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbBezeichnung2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.tbBezeichnung1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.tbBestellnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbGebinde = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbMinBestellmenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.labelLohnminuten = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbLohnminuten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbURL = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tabPreise = new System.Windows.Forms.TabPage();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.ucStaffelpreise = new WaWi.Artikel.Rabatte.Ansichten.EinkaufKatalogartikelStaffelpreiseControl();
      this.laErstStammartikelZuordnen = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.ucEkEinheit = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenPicker2();
      this.buFaktorEkVkBezugÄndern = new WindowsControlLibrary.BaseControls.ZephirButton();
      this.cbSpezifischerPreis = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
      this.cobWährung = new WindowsControlLibrary.BaseControls.ZephirComboBox();
      this.tbRabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.tbListenpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.DatePicker = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
      this.tbEinkaufsPreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbPreisPro = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.datePreisGültigBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
      this.label29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbFaktorEkEinheitZuVkEinheit = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.laFaktorgleichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.grpKupferverarbeitung = new System.Windows.Forms.GroupBox();
      this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbKupferzahl = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.cobGewichtmerker = new WindowsControlLibrary.BaseControls.ZephirComboBox();
      this.tbKupferaufschlag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbKupfergewicht = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.laRohstoffe = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.cobRohstoffe = new WindowsControlLibrary.SpecialControls.EditableComboBox();
      this.ilButton = new System.Windows.Forms.ImageList(this.components);
      this.decimalTextBox1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.tsImport = new System.Windows.Forms.ToolStripSplitButton();
      this.miDataNormImport = new System.Windows.Forms.ToolStripMenuItem();
      this.miPreislistenImport = new System.Windows.Forms.ToolStripMenuItem();
      this.tsInStammÜbernehmen = new System.Windows.Forms.ToolStripButton();
      this.ucSuchPanel = new WaWi.Artikel.Lieferantenkatalog.LieferantenkatalogSuchPanel();
      this.panelDetails.SuspendLayout();
      this.splitterDetails.SuspendLayout();
      this.buttonpanel.SuspendLayout();
      this.tcFormular.SuspendLayout();
      this.tabAllgemein.SuspendLayout();
      this.panel1.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.grpInput.SuspendLayout();
      this.tabPreise.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.grpKupferverarbeitung.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelDetails
      // 
      this.panelDetails.Controls.Add(this.tcFormular);
      this.panelDetails.Location = new System.Drawing.Point(414, 45);
      this.panelDetails.Size = new System.Drawing.Size(594, 616);
      // 
      // splitterDetails
      // 
      this.splitterDetails.Location = new System.Drawing.Point(393, 45);
      this.splitterDetails.MinExtra = 391;
      this.splitterDetails.MinSize = 594;
      this.splitterDetails.Size = new System.Drawing.Size(21, 616);
      // 
      // buttonC
      // 
      this.buttonC.Location = new System.Drawing.Point(0, 35);
      // 
      // buttonD
      // 
      this.buttonD.Location = new System.Drawing.Point(0, 862);
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Location = new System.Drawing.Point(275, 6);
      // 
      // imageList
      // 
      this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
      this.imageList.Images.SetKeyName(0, "");
      this.imageList.Images.SetKeyName(1, "");
      this.imageList.Images.SetKeyName(2, "");
      this.imageList.Images.SetKeyName(3, "");
      this.imageList.Images.SetKeyName(4, "");
      this.imageList.Images.SetKeyName(5, "");
      this.imageList.Images.SetKeyName(6, "");
      this.imageList.Images.SetKeyName(7, "");
      this.imageList.Images.SetKeyName(8, "");
      this.imageList.Images.SetKeyName(9, "");
      this.imageList.Images.SetKeyName(10, "");
      this.imageList.Images.SetKeyName(11, "");
      this.imageList.Images.SetKeyName(12, "");
      this.imageList.Images.SetKeyName(13, "");
      this.imageList.Images.SetKeyName(14, "");
      this.imageList.Images.SetKeyName(15, "");
      this.imageList.Images.SetKeyName(16, "");
      this.imageList.Images.SetKeyName(17, "");
      this.imageList.Images.SetKeyName(18, "");
      this.imageList.Images.SetKeyName(19, "");
      this.imageList.Images.SetKeyName(20, "");
      // 
      // buErweitern
      // 
      this.buErweitern.Location = new System.Drawing.Point(360, 632);
      this.buErweitern.Size = new System.Drawing.Size(32, 24);
      // 
      // buOK
      // 
      this.buOK.Location = new System.Drawing.Point(181, 6);
      this.buOK.Size = new System.Drawing.Size(80, 24);
      // 
      // buttonpanel
      // 
      this.buttonpanel.Location = new System.Drawing.Point(0, 624);
      this.buttonpanel.Size = new System.Drawing.Size(393, 37);
      // 
      // tcFormular
      // 
      this.tcFormular.ControlGuid = new System.Guid("fa948c54-b6fb-4250-8f8b-d43c7b24209d");
      this.tcFormular.Controls.Add(this.tabAllgemein);
      this.tcFormular.Controls.Add(this.tabPreise);
      this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tcFormular.Location = new System.Drawing.Point(0, 0);
      this.tcFormular.Name = "tcFormular";
      this.tcFormular.SelectedIndex = 0;
      this.tcFormular.Size = new System.Drawing.Size(594, 616);
      this.tcFormular.TabIndex = 0;
      // 
      // tabAllgemein
      // 
      this.tabAllgemein.Controls.Add(this.panel1);
      this.tabAllgemein.Controls.Add(this.grpInput);
      this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
      this.tabAllgemein.Name = "tabAllgemein";
      this.tabAllgemein.Size = new System.Drawing.Size(586, 588);
      this.tabAllgemein.TabIndex = 0;
      this.tabAllgemein.Text = "Allgemein";
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.groupBox1);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 442);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(586, 146);
      this.panel1.TabIndex = 76;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.ucWarengruppen);
      this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox1.Location = new System.Drawing.Point(0, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(586, 146);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Artikelkategorien";
      // 
      // ucWarengruppen
      // 
      this.ucWarengruppen.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ucWarengruppen.KategorienListe = null;
      this.ucWarengruppen.Location = new System.Drawing.Point(3, 17);
      this.ucWarengruppen.Name = "ucWarengruppen";
      this.ucWarengruppen.Protected = false;
      this.ucWarengruppen.Size = new System.Drawing.Size(580, 126);
      this.ucWarengruppen.StrukturListe = null;
      this.ucWarengruppen.TabIndex = 0;
      // 
      // grpInput
      // 
      this.grpInput.Controls.Add(this.ztbLtzVerkauf);
      this.grpInput.Controls.Add(this.zephirLabel4);
      this.grpInput.Controls.Add(this.ztbLtzEinkauf);
      this.grpInput.Controls.Add(this.zephirLabel3);
      this.grpInput.Controls.Add(this.zcbArchivierung);
      this.grpInput.Controls.Add(this.cbEinkaufKonsignation);
      this.grpInput.Controls.Add(this.cbVerkaufKonsignation);
      this.grpInput.Controls.Add(this.tbVersionsNr);
      this.grpInput.Controls.Add(this.lbVersionsNr);
      this.grpInput.Controls.Add(this.ucLieferzeit);
      this.grpInput.Controls.Add(this.ucLieferant);
      this.grpInput.Controls.Add(this.tbGarantieEK);
      this.grpInput.Controls.Add(this.cobGarantieEKEinheit);
      this.grpInput.Controls.Add(this.label25);
      this.grpInput.Controls.Add(this.ucLieferantenWarengruppe);
      this.grpInput.Controls.Add(this.tbHersteller);
      this.grpInput.Controls.Add(this.label16);
      this.grpInput.Controls.Add(this.pictureHolder);
      this.grpInput.Controls.Add(this.ucArtikel);
      this.grpInput.Controls.Add(this.tbBarcode);
      this.grpInput.Controls.Add(this.tbZeichnungsNr);
      this.grpInput.Controls.Add(this.tbHerstellerNr);
      this.grpInput.Controls.Add(this.tbMatchcode);
      this.grpInput.Controls.Add(this.label13);
      this.grpInput.Controls.Add(this.tbBezeichnung2);
      this.grpInput.Controls.Add(this.tbBezeichnung1);
      this.grpInput.Controls.Add(this.tbBestellnummer);
      this.grpInput.Controls.Add(this.label3);
      this.grpInput.Controls.Add(this.label2);
      this.grpInput.Controls.Add(this.label1);
      this.grpInput.Controls.Add(this.label12);
      this.grpInput.Controls.Add(this.label10);
      this.grpInput.Controls.Add(this.label9);
      this.grpInput.Controls.Add(this.label8);
      this.grpInput.Controls.Add(this.label4);
      this.grpInput.Controls.Add(this.label24);
      this.grpInput.Controls.Add(this.tbGebinde);
      this.grpInput.Controls.Add(this.label26);
      this.grpInput.Controls.Add(this.label11);
      this.grpInput.Controls.Add(this.tbMinBestellmenge);
      this.grpInput.Controls.Add(this.labelLohnminuten);
      this.grpInput.Controls.Add(this.tbLohnminuten);
      this.grpInput.Controls.Add(this.label21);
      this.grpInput.Controls.Add(this.tbBemerkungen);
      this.grpInput.Controls.Add(this.label27);
      this.grpInput.Controls.Add(this.tbURL);
      this.grpInput.Controls.Add(this.label30);
      this.grpInput.Dock = System.Windows.Forms.DockStyle.Top;
      this.grpInput.Location = new System.Drawing.Point(0, 0);
      this.grpInput.Name = "grpInput";
      this.grpInput.Size = new System.Drawing.Size(586, 442);
      this.grpInput.TabIndex = 0;
      this.grpInput.TabStop = false;
      // 
      // ztbLtzVerkauf
      // 
      this.ztbLtzVerkauf.BackColor = System.Drawing.Color.Beige;
      this.ztbLtzVerkauf.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ztbLtzVerkauf.Location = new System.Drawing.Point(112, 296);
      this.ztbLtzVerkauf.MaxLength = 32767;
      this.ztbLtzVerkauf.Name = "ztbLtzVerkauf";
      this.ztbLtzVerkauf.Protected = true;
      this.ztbLtzVerkauf.ProtectedSperre = true;
      this.ztbLtzVerkauf.ReadOnly = true;
      this.ztbLtzVerkauf.Size = new System.Drawing.Size(70, 21);
      this.ztbLtzVerkauf.TabIndex = 44;
      this.ztbLtzVerkauf.TabStop = false;
      // 
      // zephirLabel4
      // 
      this.zephirLabel4.Location = new System.Drawing.Point(9, 296);
      this.zephirLabel4.Name = "zephirLabel4";
      this.zephirLabel4.Size = new System.Drawing.Size(99, 21);
      this.zephirLabel4.TabIndex = 43;
      this.zephirLabel4.Text = "ltz. Verkauf";
      this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ztbLtzEinkauf
      // 
      this.ztbLtzEinkauf.BackColor = System.Drawing.Color.Beige;
      this.ztbLtzEinkauf.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ztbLtzEinkauf.Location = new System.Drawing.Point(112, 268);
      this.ztbLtzEinkauf.MaxLength = 32767;
      this.ztbLtzEinkauf.Name = "ztbLtzEinkauf";
      this.ztbLtzEinkauf.Protected = true;
      this.ztbLtzEinkauf.ProtectedSperre = true;
      this.ztbLtzEinkauf.ReadOnly = true;
      this.ztbLtzEinkauf.Size = new System.Drawing.Size(70, 21);
      this.ztbLtzEinkauf.TabIndex = 42;
      this.ztbLtzEinkauf.TabStop = false;
      // 
      // zephirLabel3
      // 
      this.zephirLabel3.Location = new System.Drawing.Point(9, 268);
      this.zephirLabel3.Name = "zephirLabel3";
      this.zephirLabel3.Size = new System.Drawing.Size(99, 21);
      this.zephirLabel3.TabIndex = 41;
      this.zephirLabel3.Text = "ltz. Einkauf";
      this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // zcbArchivierung
      // 
      this.zcbArchivierung.AutoSize = true;
      this.zcbArchivierung.Location = new System.Drawing.Point(450, 298);
      this.zcbArchivierung.Name = "zcbArchivierung";
      this.zcbArchivierung.Size = new System.Drawing.Size(93, 19);
      this.zcbArchivierung.TabIndex = 40;
      this.zcbArchivierung.Text = "Archivierung";
      this.zcbArchivierung.UseVisualStyleBackColor = true;
      // 
      // cbEinkaufKonsignation
      // 
      this.cbEinkaufKonsignation.AutoSize = true;
      this.cbEinkaufKonsignation.Location = new System.Drawing.Point(450, 271);
      this.cbEinkaufKonsignation.Name = "cbEinkaufKonsignation";
      this.cbEinkaufKonsignation.Size = new System.Drawing.Size(118, 19);
      this.cbEinkaufKonsignation.TabIndex = 39;
      this.cbEinkaufKonsignation.Text = "Konsignation EK";
      this.cbEinkaufKonsignation.UseVisualStyleBackColor = true;
      // 
      // cbVerkaufKonsignation
      // 
      this.cbVerkaufKonsignation.AutoSize = true;
      this.cbVerkaufKonsignation.Location = new System.Drawing.Point(450, 244);
      this.cbVerkaufKonsignation.Name = "cbVerkaufKonsignation";
      this.cbVerkaufKonsignation.Size = new System.Drawing.Size(117, 19);
      this.cbVerkaufKonsignation.TabIndex = 38;
      this.cbVerkaufKonsignation.Text = "Konsignation VK";
      this.cbVerkaufKonsignation.UseVisualStyleBackColor = true;
      // 
      // tbVersionsNr
      // 
      this.tbVersionsNr.BackColor = System.Drawing.SystemColors.Window;
      this.tbVersionsNr.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbVersionsNr.Location = new System.Drawing.Point(408, 324);
      this.tbVersionsNr.MaxLength = 32767;
      this.tbVersionsNr.Name = "tbVersionsNr";
      this.tbVersionsNr.Size = new System.Drawing.Size(172, 21);
      this.tbVersionsNr.TabIndex = 37;
      // 
      // lbVersionsNr
      // 
      this.lbVersionsNr.AutoSize = true;
      this.lbVersionsNr.Location = new System.Drawing.Point(337, 327);
      this.lbVersionsNr.Name = "lbVersionsNr";
      this.lbVersionsNr.Size = new System.Drawing.Size(68, 15);
      this.lbVersionsNr.TabIndex = 36;
      this.lbVersionsNr.Text = "Versionsnr.";
      this.lbVersionsNr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // ucLieferzeit
      // 
      this.ucLieferzeit.ComboboxProtected = false;
      this.ucLieferzeit.EinheitenListe = null;
      this.ucLieferzeit.Location = new System.Drawing.Point(112, 153);
      this.ucLieferzeit.Name = "ucLieferzeit";
      this.ucLieferzeit.Protected = false;
      this.ucLieferzeit.Size = new System.Drawing.Size(168, 26);
      this.ucLieferzeit.TabIndex = 14;
      this.ucLieferzeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
      this.ucLieferzeit.TextboxProtected = false;
      this.ucLieferzeit.TextboxProtectedSperre = false;
      this.ucLieferzeit.Leave += new System.EventHandler(this.ucLieferzeit_Leave);
      // 
      // ucLieferant
      // 
      this.ucLieferant.InStaffelpreiseRabatte = false;
      this.ucLieferant.Location = new System.Drawing.Point(112, 100);
      this.ucLieferant.Name = "ucLieferant";
      this.ucLieferant.Size = new System.Drawing.Size(344, 21);
      this.ucLieferant.TabIndex = 10;
      this.ucLieferant.AuswahlGeändert += new System.EventHandler(this.ucLieferant_AuswahlGeändert);
      // 
      // tbGarantieEK
      // 
      this.tbGarantieEK.BackColor = System.Drawing.SystemColors.Window;
      this.tbGarantieEK.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbGarantieEK.Location = new System.Drawing.Point(398, 184);
      this.tbGarantieEK.MaxLength = 11;
      this.tbGarantieEK.Name = "tbGarantieEK";
      this.tbGarantieEK.Size = new System.Drawing.Size(58, 21);
      this.tbGarantieEK.TabIndex = 16;
      // 
      // cobGarantieEKEinheit
      // 
      this.cobGarantieEKEinheit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cobGarantieEKEinheit.Location = new System.Drawing.Point(464, 184);
      this.cobGarantieEKEinheit.Name = "cobGarantieEKEinheit";
      this.cobGarantieEKEinheit.SelectedID = 0;
      this.cobGarantieEKEinheit.Size = new System.Drawing.Size(116, 23);
      this.cobGarantieEKEinheit.TabIndex = 17;
      // 
      // label25
      // 
      this.label25.Location = new System.Drawing.Point(284, 184);
      this.label25.Name = "label25";
      this.label25.Size = new System.Drawing.Size(111, 21);
      this.label25.TabIndex = 15;
      this.label25.Text = "Garantie EK";
      this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // ucLieferantenWarengruppe
      // 
      this.ucLieferantenWarengruppe.Location = new System.Drawing.Point(112, 128);
      this.ucLieferantenWarengruppe.Name = "ucLieferantenWarengruppe";
      this.ucLieferantenWarengruppe.Size = new System.Drawing.Size(344, 22);
      this.ucLieferantenWarengruppe.TabIndex = 12;
      // 
      // tbHersteller
      // 
      this.tbHersteller.BackColor = System.Drawing.SystemColors.Window;
      this.tbHersteller.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbHersteller.Location = new System.Drawing.Point(408, 352);
      this.tbHersteller.MaxLength = 32767;
      this.tbHersteller.Name = "tbHersteller";
      this.tbHersteller.Size = new System.Drawing.Size(172, 21);
      this.tbHersteller.TabIndex = 31;
      // 
      // label16
      // 
      this.label16.AutoSize = true;
      this.label16.Location = new System.Drawing.Point(344, 355);
      this.label16.Name = "label16";
      this.label16.Size = new System.Drawing.Size(61, 15);
      this.label16.TabIndex = 30;
      this.label16.Text = "Hersteller";
      this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // pictureHolder
      // 
      this.pictureHolder.BackColor = System.Drawing.SystemColors.Window;
      this.pictureHolder.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pictureHolder.ForeColor = System.Drawing.SystemColors.ControlText;
      this.pictureHolder.Größeändern = true;
      this.pictureHolder.ImageData = null;
      this.pictureHolder.Location = new System.Drawing.Point(464, 16);
      this.pictureHolder.Maxbreite = 120;
      this.pictureHolder.Maxhöhe = 160;
      this.pictureHolder.Name = "pictureHolder";
      this.pictureHolder.Protected = false;
      this.pictureHolder.Size = new System.Drawing.Size(120, 160);
      this.pictureHolder.TabIndex = 4;
      this.pictureHolder.TabStop = false;
      this.pictureHolder.Title = "Bild";
      this.pictureHolder.Zentrieren = true;
      // 
      // ucArtikel
      // 
      this.ucArtikel.Artikel = null;
      this.ucArtikel.ArtikelNummer = "";
      this.ucArtikel.ArtikelValidieren = true;
      this.ucArtikel.Location = new System.Drawing.Point(112, 240);
      this.ucArtikel.Name = "ucArtikel";
      this.ucArtikel.Size = new System.Drawing.Size(328, 21);
      this.ucArtikel.Suchmodus = false;
      this.ucArtikel.TabIndex = 23;
      this.ucArtikel.AuswahlGeändert += new System.EventHandler(this.FaktorgleichungAktualisieren);
      // 
      // tbBarcode
      // 
      this.tbBarcode.BackColor = System.Drawing.SystemColors.Window;
      this.tbBarcode.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbBarcode.Location = new System.Drawing.Point(112, 184);
      this.tbBarcode.MaxLength = 32767;
      this.tbBarcode.Name = "tbBarcode";
      this.tbBarcode.Size = new System.Drawing.Size(160, 21);
      this.tbBarcode.TabIndex = 27;
      // 
      // tbZeichnungsNr
      // 
      this.tbZeichnungsNr.BackColor = System.Drawing.SystemColors.Window;
      this.tbZeichnungsNr.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbZeichnungsNr.Location = new System.Drawing.Point(112, 324);
      this.tbZeichnungsNr.MaxLength = 32767;
      this.tbZeichnungsNr.Name = "tbZeichnungsNr";
      this.tbZeichnungsNr.Size = new System.Drawing.Size(202, 21);
      this.tbZeichnungsNr.TabIndex = 25;
      // 
      // tbHerstellerNr
      // 
      this.tbHerstellerNr.BackColor = System.Drawing.SystemColors.Window;
      this.tbHerstellerNr.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbHerstellerNr.Location = new System.Drawing.Point(112, 352);
      this.tbHerstellerNr.MaxLength = 32767;
      this.tbHerstellerNr.Name = "tbHerstellerNr";
      this.tbHerstellerNr.Size = new System.Drawing.Size(202, 21);
      this.tbHerstellerNr.TabIndex = 29;
      // 
      // tbMatchcode
      // 
      this.tbMatchcode.BackColor = System.Drawing.SystemColors.Window;
      this.tbMatchcode.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbMatchcode.Location = new System.Drawing.Point(360, 16);
      this.tbMatchcode.MaxLength = 32767;
      this.tbMatchcode.Name = "tbMatchcode";
      this.tbMatchcode.Size = new System.Drawing.Size(96, 21);
      this.tbMatchcode.TabIndex = 3;
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.Location = new System.Drawing.Point(291, 19);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(66, 15);
      this.label13.TabIndex = 2;
      this.label13.Text = "Matchcode";
      this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // tbBezeichnung2
      // 
      this.tbBezeichnung2.BackColor = System.Drawing.SystemColors.Window;
      this.tbBezeichnung2.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbBezeichnung2.Location = new System.Drawing.Point(112, 72);
      this.tbBezeichnung2.MaxLength = 32767;
      this.tbBezeichnung2.Name = "tbBezeichnung2";
      this.tbBezeichnung2.Size = new System.Drawing.Size(344, 21);
      this.tbBezeichnung2.TabIndex = 8;
      // 
      // tbBezeichnung1
      // 
      this.tbBezeichnung1.BackColor = System.Drawing.SystemColors.Window;
      this.tbBezeichnung1.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbBezeichnung1.Location = new System.Drawing.Point(112, 44);
      this.tbBezeichnung1.MaxLength = 32767;
      this.tbBezeichnung1.Name = "tbBezeichnung1";
      this.tbBezeichnung1.Size = new System.Drawing.Size(344, 21);
      this.tbBezeichnung1.TabIndex = 6;
      // 
      // tbBestellnummer
      // 
      this.tbBestellnummer.BackColor = System.Drawing.SystemColors.Window;
      this.tbBestellnummer.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbBestellnummer.Location = new System.Drawing.Point(112, 16);
      this.tbBestellnummer.MaxLength = 32767;
      this.tbBestellnummer.Name = "tbBestellnummer";
      this.tbBestellnummer.Size = new System.Drawing.Size(168, 21);
      this.tbBestellnummer.TabIndex = 1;
      this.tbBestellnummer.ContentChanged += new System.EventHandler(this.tbBestellnummer_ContentChanged);
      this.tbBestellnummer.Leave += new System.EventHandler(this.tbBestellnummer_Leave);
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(9, 72);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(99, 21);
      this.label3.TabIndex = 7;
      this.label3.Text = "Bezeichnung 2";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(9, 44);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(99, 21);
      this.label2.TabIndex = 5;
      this.label2.Text = "Bezeichnung 1";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(9, 16);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(99, 21);
      this.label1.TabIndex = 0;
      this.label1.Text = "Bestellnummer";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label12
      // 
      this.label12.Location = new System.Drawing.Point(9, 240);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(99, 21);
      this.label12.TabIndex = 22;
      this.label12.Text = "Stammartikel";
      this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label10
      // 
      this.label10.Location = new System.Drawing.Point(9, 352);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(99, 21);
      this.label10.TabIndex = 28;
      this.label10.Text = "Hersteller Art.-Nr.";
      this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label9
      // 
      this.label9.Location = new System.Drawing.Point(9, 184);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(99, 21);
      this.label9.TabIndex = 26;
      this.label9.Text = "Barcode";
      this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label8
      // 
      this.label8.Location = new System.Drawing.Point(9, 324);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(99, 21);
      this.label8.TabIndex = 24;
      this.label8.Text = "Zeichnungsnr.";
      this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(9, 126);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(99, 21);
      this.label4.TabIndex = 11;
      this.label4.Text = "Lief.-spez. WG";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label24
      // 
      this.label24.Location = new System.Drawing.Point(9, 212);
      this.label24.Name = "label24";
      this.label24.Size = new System.Drawing.Size(99, 21);
      this.label24.TabIndex = 18;
      this.label24.Text = "Gebinde";
      this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbGebinde
      // 
      this.tbGebinde.Location = new System.Drawing.Point(112, 212);
      this.tbGebinde.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
      this.tbGebinde.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
      this.tbGebinde.Name = "tbGebinde";
      this.tbGebinde.Size = new System.Drawing.Size(160, 21);
      this.tbGebinde.TabIndex = 32;
      this.tbGebinde.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // label26
      // 
      this.label26.Location = new System.Drawing.Point(9, 155);
      this.label26.Name = "label26";
      this.label26.Size = new System.Drawing.Size(99, 21);
      this.label26.TabIndex = 13;
      this.label26.Text = "Lieferzeit";
      this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label11
      // 
      this.label11.Location = new System.Drawing.Point(281, 212);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(180, 21);
      this.label11.TabIndex = 20;
      this.label11.Text = "Mindestbestellmenge";
      this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // tbMinBestellmenge
      // 
      this.tbMinBestellmenge.BackColor = System.Drawing.SystemColors.Window;
      this.tbMinBestellmenge.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbMinBestellmenge.Location = new System.Drawing.Point(464, 212);
      this.tbMinBestellmenge.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
      this.tbMinBestellmenge.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
      this.tbMinBestellmenge.Name = "tbMinBestellmenge";
      this.tbMinBestellmenge.Size = new System.Drawing.Size(116, 21);
      this.tbMinBestellmenge.TabIndex = 21;
      this.tbMinBestellmenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // labelLohnminuten
      // 
      this.labelLohnminuten.Location = new System.Drawing.Point(284, 156);
      this.labelLohnminuten.Name = "labelLohnminuten";
      this.labelLohnminuten.Size = new System.Drawing.Size(111, 21);
      this.labelLohnminuten.TabIndex = 20;
      this.labelLohnminuten.Text = "Lohnminuten";
      this.labelLohnminuten.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // tbLohnminuten
      // 
      this.tbLohnminuten.BackColor = System.Drawing.SystemColors.Window;
      this.tbLohnminuten.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbLohnminuten.Format = "N1";
      this.tbLohnminuten.Location = new System.Drawing.Point(398, 156);
      this.tbLohnminuten.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            65536});
      this.tbLohnminuten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.tbLohnminuten.Name = "tbLohnminuten";
      this.tbLohnminuten.Size = new System.Drawing.Size(58, 21);
      this.tbLohnminuten.TabIndex = 21;
      this.tbLohnminuten.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
      // 
      // label21
      // 
      this.label21.Location = new System.Drawing.Point(9, 408);
      this.label21.Name = "label21";
      this.label21.Size = new System.Drawing.Size(99, 21);
      this.label21.TabIndex = 34;
      this.label21.Text = "Bemerkungen";
      this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbBemerkungen
      // 
      this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
      this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbBemerkungen.Location = new System.Drawing.Point(112, 408);
      this.tbBemerkungen.MaxLength = 255;
      this.tbBemerkungen.Name = "tbBemerkungen";
      this.tbBemerkungen.Size = new System.Drawing.Size(468, 21);
      this.tbBemerkungen.TabIndex = 35;
      // 
      // label27
      // 
      this.label27.Location = new System.Drawing.Point(9, 380);
      this.label27.Name = "label27";
      this.label27.Size = new System.Drawing.Size(99, 21);
      this.label27.TabIndex = 32;
      this.label27.Text = "URL";
      this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbURL
      // 
      this.tbURL.BackColor = System.Drawing.SystemColors.Window;
      this.tbURL.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbURL.Location = new System.Drawing.Point(112, 380);
      this.tbURL.MaxLength = 255;
      this.tbURL.Name = "tbURL";
      this.tbURL.Size = new System.Drawing.Size(468, 21);
      this.tbURL.TabIndex = 33;
      // 
      // label30
      // 
      this.label30.Location = new System.Drawing.Point(9, 100);
      this.label30.Name = "label30";
      this.label30.Size = new System.Drawing.Size(99, 21);
      this.label30.TabIndex = 9;
      this.label30.Text = "Lieferant";
      this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tabPreise
      // 
      this.tabPreise.Controls.Add(this.groupBox3);
      this.tabPreise.Controls.Add(this.groupBox2);
      this.tabPreise.Controls.Add(this.grpKupferverarbeitung);
      this.tabPreise.Location = new System.Drawing.Point(4, 24);
      this.tabPreise.Name = "tabPreise";
      this.tabPreise.Size = new System.Drawing.Size(586, 588);
      this.tabPreise.TabIndex = 1;
      this.tabPreise.Text = "Preise";
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.ucStaffelpreise);
      this.groupBox3.Controls.Add(this.laErstStammartikelZuordnen);
      this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox3.Location = new System.Drawing.Point(0, 151);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(586, 349);
      this.groupBox3.TabIndex = 1;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "Staffelpreise und Rabatte";
      // 
      // ucStaffelpreise
      // 
      this.ucStaffelpreise.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ucStaffelpreise.Location = new System.Drawing.Point(3, 17);
      this.ucStaffelpreise.Name = "ucStaffelpreise";
      this.ucStaffelpreise.Protected = false;
      this.ucStaffelpreise.Rabatte = null;
      this.ucStaffelpreise.Size = new System.Drawing.Size(580, 329);
      this.ucStaffelpreise.StaffelImportierenMöglich = false;
      this.ucStaffelpreise.TabIndex = 0;
      this.ucStaffelpreise.UngueltigePreiseAnzeigenMöglich = false;
      // 
      // laErstStammartikelZuordnen
      // 
      this.laErstStammartikelZuordnen.Dock = System.Windows.Forms.DockStyle.Fill;
      this.laErstStammartikelZuordnen.Location = new System.Drawing.Point(3, 17);
      this.laErstStammartikelZuordnen.Name = "laErstStammartikelZuordnen";
      this.laErstStammartikelZuordnen.Size = new System.Drawing.Size(580, 329);
      this.laErstStammartikelZuordnen.TabIndex = 0;
      this.laErstStammartikelZuordnen.Text = "Sie können Staffelpreise und Rabatte nur bei Lieferantenartikeln eingeben, die zu " +
          "einem Stammartikel zugeordnet sind.";
      this.laErstStammartikelZuordnen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.ucEkEinheit);
      this.groupBox2.Controls.Add(this.buFaktorEkVkBezugÄndern);
      this.groupBox2.Controls.Add(this.cbSpezifischerPreis);
      this.groupBox2.Controls.Add(this.cobWährung);
      this.groupBox2.Controls.Add(this.tbRabatt);
      this.groupBox2.Controls.Add(this.tbListenpreis);
      this.groupBox2.Controls.Add(this.label15);
      this.groupBox2.Controls.Add(this.DatePicker);
      this.groupBox2.Controls.Add(this.tbEinkaufsPreis);
      this.groupBox2.Controls.Add(this.label14);
      this.groupBox2.Controls.Add(this.tbPreisPro);
      this.groupBox2.Controls.Add(this.label7);
      this.groupBox2.Controls.Add(this.label6);
      this.groupBox2.Controls.Add(this.label5);
      this.groupBox2.Controls.Add(this.label23);
      this.groupBox2.Controls.Add(this.datePreisGültigBis);
      this.groupBox2.Controls.Add(this.label29);
      this.groupBox2.Controls.Add(this.tbFaktorEkEinheitZuVkEinheit);
      this.groupBox2.Controls.Add(this.zephirLabel1);
      this.groupBox2.Controls.Add(this.laFaktorgleichnung);
      this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
      this.groupBox2.Location = new System.Drawing.Point(0, 0);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(586, 151);
      this.groupBox2.TabIndex = 0;
      this.groupBox2.TabStop = false;
      // 
      // ucEkEinheit
      // 
      this.ucEkEinheit.Location = new System.Drawing.Point(206, 88);
      this.ucEkEinheit.Name = "ucEkEinheit";
      this.ucEkEinheit.Size = new System.Drawing.Size(88, 21);
      this.ucEkEinheit.TabIndex = 8;
      this.toolTip.SetToolTip(this.ucEkEinheit, "Die Einheit mit der der Artikel im Einkauf geführt wird");
      this.ucEkEinheit.ContentChanged += new System.EventHandler(this.FaktorgleichungAktualisieren);
      // 
      // buFaktorEkVkBezugÄndern
      // 
      this.buFaktorEkVkBezugÄndern.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.buFaktorEkVkBezugÄndern.Location = new System.Drawing.Point(546, 120);
      this.buFaktorEkVkBezugÄndern.Name = "buFaktorEkVkBezugÄndern";
      this.buFaktorEkVkBezugÄndern.Size = new System.Drawing.Size(36, 23);
      this.buFaktorEkVkBezugÄndern.TabIndex = 10;
      this.buFaktorEkVkBezugÄndern.Text = "< >";
      this.toolTip.SetToolTip(this.buFaktorEkVkBezugÄndern, "Ändert den Bezug bei der Einheitenumrechnung für Einkauf und Verkauf.");
      this.buFaktorEkVkBezugÄndern.UseVisualStyleBackColor = true;
      this.buFaktorEkVkBezugÄndern.Visible = false;
      this.buFaktorEkVkBezugÄndern.Click += new System.EventHandler(this.buFaktorEkVkBezugÄndern_Click);
      // 
      // cbSpezifischerPreis
      // 
      this.cbSpezifischerPreis.AutoSize = true;
      this.cbSpezifischerPreis.Location = new System.Drawing.Point(405, 58);
      this.cbSpezifischerPreis.Name = "cbSpezifischerPreis";
      this.cbSpezifischerPreis.Size = new System.Drawing.Size(172, 19);
      this.cbSpezifischerPreis.TabIndex = 6;
      this.cbSpezifischerPreis.Text = "Listenpreis vorschlagen";
      this.toolTip.SetToolTip(this.cbSpezifischerPreis, "Gibt an, ob dieser Katalogartikel als Lieferantenspezifischer Preis vorgeschlagen" +
              " wird, sonst der rabattierte Listenpreis.");
      this.cbSpezifischerPreis.UseVisualStyleBackColor = true;
      // 
      // cobWährung
      // 
      this.cobWährung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cobWährung.Location = new System.Drawing.Point(299, 87);
      this.cobWährung.Name = "cobWährung";
      this.cobWährung.SelectedID = 0;
      this.cobWährung.Size = new System.Drawing.Size(72, 23);
      this.cobWährung.Sorted = true;
      this.cobWährung.TabIndex = 9;
      this.toolTip.SetToolTip(this.cobWährung, "Die Währung, in welcher die Preise für diesen Katalogartikel angegeben sind.");
      this.cobWährung.SelectedIndexChanged += new System.EventHandler(this.cobWährung_SelectedIndexChanged);
      this.cobWährung.Enter += new System.EventHandler(this.cobWährung_Enter);
      this.cobWährung.Leave += new System.EventHandler(this.cobWährung_Leave);
      // 
      // tbRabatt
      // 
      this.tbRabatt.BackColor = System.Drawing.SystemColors.Window;
      this.tbRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbRabatt.Format = "N2";
      this.tbRabatt.Location = new System.Drawing.Point(299, 24);
      this.tbRabatt.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
      this.tbRabatt.MinValue = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
      this.tbRabatt.Name = "tbRabatt";
      this.tbRabatt.Size = new System.Drawing.Size(72, 21);
      this.tbRabatt.TabIndex = 2;
      this.toolTip.SetToolTip(this.tbRabatt, "Ihr Einkaufsrabatt bei diesem Lieferantenspezifischen Artikel.");
      this.tbRabatt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      this.tbRabatt.ContentChanged += new System.EventHandler(this.tbRabatt_ContentChanged);
      // 
      // tbListenpreis
      // 
      this.tbListenpreis.BackColor = System.Drawing.SystemColors.Window;
      this.tbListenpreis.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbListenpreis.Location = new System.Drawing.Point(106, 24);
      this.tbListenpreis.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
      this.tbListenpreis.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
      this.tbListenpreis.Name = "tbListenpreis";
      this.tbListenpreis.Size = new System.Drawing.Size(96, 21);
      this.tbListenpreis.TabIndex = 1;
      this.toolTip.SetToolTip(this.tbListenpreis, "Der Listenpreis ohne Rabatt.");
      this.tbListenpreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      this.tbListenpreis.ContentChanged += new System.EventHandler(this.tbListenpreis_ContentChanged);
      // 
      // label15
      // 
      this.label15.Location = new System.Drawing.Point(5, 24);
      this.label15.Name = "label15";
      this.label15.Size = new System.Drawing.Size(100, 21);
      this.label15.TabIndex = 11;
      this.label15.Text = "Listenpreis";
      this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // DatePicker
      // 
      this.DatePicker.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.DatePicker.Location = new System.Drawing.Point(106, 56);
      this.DatePicker.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.DatePicker.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
      this.DatePicker.Name = "DatePicker";
      this.DatePicker.Size = new System.Drawing.Size(88, 21);
      this.DatePicker.TabIndex = 4;
      this.DatePicker.Uhrzeit = System.TimeSpan.Parse("00:00:00");
      this.DatePicker.Uhrzeitmöglich = false;
      // 
      // tbEinkaufsPreis
      // 
      this.tbEinkaufsPreis.BackColor = System.Drawing.SystemColors.Window;
      this.tbEinkaufsPreis.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbEinkaufsPreis.Location = new System.Drawing.Point(488, 24);
      this.tbEinkaufsPreis.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
      this.tbEinkaufsPreis.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
      this.tbEinkaufsPreis.Name = "tbEinkaufsPreis";
      this.tbEinkaufsPreis.Size = new System.Drawing.Size(96, 21);
      this.tbEinkaufsPreis.TabIndex = 3;
      this.toolTip.SetToolTip(this.tbEinkaufsPreis, "Ihr Einkaufspreis bei diesem Lieferantenspezifischen Artikel");
      this.tbEinkaufsPreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      this.tbEinkaufsPreis.ContentChanged += new System.EventHandler(this.tbEinkaufsPreis_ContentChanged);
      // 
      // label14
      // 
      this.label14.Location = new System.Drawing.Point(5, 56);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(100, 21);
      this.label14.TabIndex = 9;
      this.label14.Text = "EK-Preis vom";
      this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbPreisPro
      // 
      this.tbPreisPro.Location = new System.Drawing.Point(106, 88);
      this.tbPreisPro.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
      this.tbPreisPro.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
      this.tbPreisPro.Name = "tbPreisPro";
      this.tbPreisPro.Size = new System.Drawing.Size(96, 21);
      this.tbPreisPro.TabIndex = 7;
      this.tbPreisPro.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      this.tbPreisPro.Leave += new System.EventHandler(this.tbPreisPro_Leave);
      // 
      // label7
      // 
      this.label7.Location = new System.Drawing.Point(204, 24);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(93, 21);
      this.label7.TabIndex = 0;
      this.label7.Text = "- Einkaufsrabatt";
      this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // label6
      // 
      this.label6.Location = new System.Drawing.Point(5, 88);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(100, 21);
      this.label6.TabIndex = 6;
      this.label6.Text = "VK/EK-Preis pro";
      this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(393, 24);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(93, 21);
      this.label5.TabIndex = 4;
      this.label5.Text = "= Einkaufspreis";
      this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // label23
      // 
      this.label23.Location = new System.Drawing.Point(201, 56);
      this.label23.Name = "label23";
      this.label23.Size = new System.Drawing.Size(96, 21);
      this.label23.TabIndex = 15;
      this.label23.Text = "Gültig bis";
      this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // datePreisGültigBis
      // 
      this.datePreisGültigBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.datePreisGültigBis.Location = new System.Drawing.Point(299, 56);
      this.datePreisGültigBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.datePreisGültigBis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
      this.datePreisGültigBis.Name = "datePreisGültigBis";
      this.datePreisGültigBis.Size = new System.Drawing.Size(88, 21);
      this.datePreisGültigBis.TabIndex = 5;
      this.datePreisGültigBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
      this.datePreisGültigBis.Uhrzeitmöglich = false;
      // 
      // label29
      // 
      this.label29.Location = new System.Drawing.Point(374, 24);
      this.label29.Name = "label29";
      this.label29.Size = new System.Drawing.Size(15, 21);
      this.label29.TabIndex = 2;
      this.label29.Text = "%";
      this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbFaktorEkEinheitZuVkEinheit
      // 
      this.tbFaktorEkEinheitZuVkEinheit.Location = new System.Drawing.Point(179, 121);
      this.tbFaktorEkEinheitZuVkEinheit.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
      this.tbFaktorEkEinheitZuVkEinheit.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
      this.tbFaktorEkEinheitZuVkEinheit.Name = "tbFaktorEkEinheitZuVkEinheit";
      this.tbFaktorEkEinheitZuVkEinheit.Size = new System.Drawing.Size(96, 21);
      this.tbFaktorEkEinheitZuVkEinheit.TabIndex = 10;
      this.tbFaktorEkEinheitZuVkEinheit.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      this.tbFaktorEkEinheitZuVkEinheit.ContentChanged += new System.EventHandler(this.tbFaktorEkEinheitZuVkEinheit_ContentChanged);
      // 
      // zephirLabel1
      // 
      this.zephirLabel1.Location = new System.Drawing.Point(5, 120);
      this.zephirLabel1.Name = "zephirLabel1";
      this.zephirLabel1.Size = new System.Drawing.Size(202, 22);
      this.zephirLabel1.TabIndex = 6;
      this.zephirLabel1.Text = "Kat.-Einheit zu Lagereinheit";
      this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // laFaktorgleichnung
      // 
      this.laFaktorgleichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.laFaktorgleichnung.Location = new System.Drawing.Point(280, 121);
      this.laFaktorgleichnung.Name = "laFaktorgleichnung";
      this.laFaktorgleichnung.Size = new System.Drawing.Size(260, 21);
      this.laFaktorgleichnung.TabIndex = 6;
      this.laFaktorgleichnung.Text = "<faktorgleichnung>";
      this.laFaktorgleichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.laFaktorgleichnung.Visible = false;
      // 
      // grpKupferverarbeitung
      // 
      this.grpKupferverarbeitung.Controls.Add(this.zephirLabel5);
      this.grpKupferverarbeitung.Controls.Add(this.tbKupferzahl);
      this.grpKupferverarbeitung.Controls.Add(this.label17);
      this.grpKupferverarbeitung.Controls.Add(this.cobGewichtmerker);
      this.grpKupferverarbeitung.Controls.Add(this.tbKupferaufschlag);
      this.grpKupferverarbeitung.Controls.Add(this.label22);
      this.grpKupferverarbeitung.Controls.Add(this.tbKupfergewicht);
      this.grpKupferverarbeitung.Controls.Add(this.label20);
      this.grpKupferverarbeitung.Controls.Add(this.label19);
      this.grpKupferverarbeitung.Controls.Add(this.laRohstoffe);
      this.grpKupferverarbeitung.Controls.Add(this.cobRohstoffe);
      this.grpKupferverarbeitung.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.grpKupferverarbeitung.Location = new System.Drawing.Point(0, 500);
      this.grpKupferverarbeitung.Name = "grpKupferverarbeitung";
      this.grpKupferverarbeitung.Size = new System.Drawing.Size(586, 88);
      this.grpKupferverarbeitung.TabIndex = 2;
      this.grpKupferverarbeitung.TabStop = false;
      this.grpKupferverarbeitung.Text = "Rohstoffverarbeitung";
      // 
      // zephirLabel5
      // 
      this.zephirLabel5.Location = new System.Drawing.Point(216, 56);
      this.zephirLabel5.Name = "zephirLabel5";
      this.zephirLabel5.Size = new System.Drawing.Size(22, 21);
      this.zephirLabel5.TabIndex = 8;
      this.zephirLabel5.Text = "kg";
      this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbKupferzahl
      // 
      this.tbKupferzahl.BackColor = System.Drawing.SystemColors.Window;
      this.tbKupferzahl.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbKupferzahl.Location = new System.Drawing.Point(321, 56);
      this.tbKupferzahl.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
      this.tbKupferzahl.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
      this.tbKupferzahl.Name = "tbKupferzahl";
      this.tbKupferzahl.Size = new System.Drawing.Size(72, 21);
      this.tbKupferzahl.TabIndex = 5;
      this.tbKupferzahl.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // label17
      // 
      this.label17.Location = new System.Drawing.Point(218, 56);
      this.label17.Name = "label17";
      this.label17.Size = new System.Drawing.Size(100, 21);
      this.label17.TabIndex = 4;
      this.label17.Text = "Rohstoffbasis";
      this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // cobGewichtmerker
      // 
      this.cobGewichtmerker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cobGewichtmerker.Location = new System.Drawing.Point(144, 24);
      this.cobGewichtmerker.Name = "cobGewichtmerker";
      this.cobGewichtmerker.SelectedID = 0;
      this.cobGewichtmerker.Size = new System.Drawing.Size(144, 23);
      this.cobGewichtmerker.TabIndex = 1;
      // 
      // tbKupferaufschlag
      // 
      this.tbKupferaufschlag.BackColor = System.Drawing.SystemColors.Window;
      this.tbKupferaufschlag.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbKupferaufschlag.Location = new System.Drawing.Point(509, 56);
      this.tbKupferaufschlag.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
      this.tbKupferaufschlag.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
      this.tbKupferaufschlag.Name = "tbKupferaufschlag";
      this.tbKupferaufschlag.Size = new System.Drawing.Size(72, 21);
      this.tbKupferaufschlag.TabIndex = 7;
      this.tbKupferaufschlag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // label22
      // 
      this.label22.Location = new System.Drawing.Point(395, 56);
      this.label22.Name = "label22";
      this.label22.Size = new System.Drawing.Size(111, 21);
      this.label22.TabIndex = 6;
      this.label22.Text = "Rohstoffzuschlag";
      this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // tbKupfergewicht
      // 
      this.tbKupfergewicht.BackColor = System.Drawing.SystemColors.Window;
      this.tbKupfergewicht.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbKupfergewicht.Location = new System.Drawing.Point(144, 56);
      this.tbKupfergewicht.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
      this.tbKupfergewicht.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
      this.tbKupfergewicht.Name = "tbKupfergewicht";
      this.tbKupfergewicht.Size = new System.Drawing.Size(72, 21);
      this.tbKupfergewicht.TabIndex = 3;
      this.tbKupfergewicht.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // label20
      // 
      this.label20.Location = new System.Drawing.Point(8, 56);
      this.label20.Name = "label20";
      this.label20.Size = new System.Drawing.Size(101, 21);
      this.label20.TabIndex = 2;
      this.label20.Text = "Rohstoffzahl";
      this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label19
      // 
      this.label19.Location = new System.Drawing.Point(8, 24);
      this.label19.Name = "label19";
      this.label19.Size = new System.Drawing.Size(144, 23);
      this.label19.TabIndex = 0;
      this.label19.Text = "Gewichtsfaktor";
      this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // laRohstoffe
      // 
      this.laRohstoffe.Location = new System.Drawing.Point(267, 24);
      this.laRohstoffe.Name = "laRohstoffe";
      this.laRohstoffe.Size = new System.Drawing.Size(129, 23);
      this.laRohstoffe.TabIndex = 0;
      this.laRohstoffe.Text = "Rohstoff";
      this.laRohstoffe.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // cobRohstoffe
      // 
      this.cobRohstoffe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cobRohstoffe.Location = new System.Drawing.Point(400, 24);
      this.cobRohstoffe.Name = "cobRohstoffe";
      this.cobRohstoffe.SelectedID = 0;
      this.cobRohstoffe.Size = new System.Drawing.Size(181, 23);
      this.cobRohstoffe.Sorted = true;
      this.cobRohstoffe.TabIndex = 2;
      // 
      // ilButton
      // 
      this.ilButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButton.ImageStream")));
      this.ilButton.TransparentColor = System.Drawing.Color.Transparent;
      this.ilButton.Images.SetKeyName(0, "");
      this.ilButton.Images.SetKeyName(1, "");
      // 
      // decimalTextBox1
      // 
      this.decimalTextBox1.BackColor = System.Drawing.SystemColors.Window;
      this.decimalTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.decimalTextBox1.ForeColor = System.Drawing.SystemColors.ControlText;
      this.decimalTextBox1.Location = new System.Drawing.Point(392, 120);
      this.decimalTextBox1.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
      this.decimalTextBox1.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
      this.decimalTextBox1.Name = "decimalTextBox1";
      this.decimalTextBox1.Size = new System.Drawing.Size(56, 20);
      this.decimalTextBox1.TabIndex = 16;
      this.toolTip.SetToolTip(this.decimalTextBox1, "Der Empfohlene Verkaufspreis");
      this.decimalTextBox1.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // tsImport
      // 
      this.tsImport.AutoSize = false;
      this.tsImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miDataNormImport,
            this.miPreislistenImport});
      this.tsImport.Image = ((System.Drawing.Image)(resources.GetObject("tsImport.Image")));
      this.tsImport.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.tsImport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsImport.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsImport.Name = "tsImport";
      this.tsImport.Size = new System.Drawing.Size(81, 36);
      this.tsImport.Text = "Import";
      this.tsImport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.tsImport.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      this.tsImport.ToolTipText = "Importiert Katalogartikel aus DataNorm oder Preislisten aus CSV-Dateien";
      // 
      // miDataNormImport
      // 
      this.miDataNormImport.Name = "miDataNormImport";
      this.miDataNormImport.Size = new System.Drawing.Size(129, 22);
      this.miDataNormImport.Text = "DataNorm";
      this.miDataNormImport.Click += new System.EventHandler(this.miDataNormImport_Click);
      // 
      // miPreislistenImport
      // 
      this.miPreislistenImport.Name = "miPreislistenImport";
      this.miPreislistenImport.Size = new System.Drawing.Size(129, 22);
      this.miPreislistenImport.Text = "Preislisten";
      this.miPreislistenImport.Click += new System.EventHandler(this.miPreislistenImport_Click);
      // 
      // tsInStammÜbernehmen
      // 
      this.tsInStammÜbernehmen.AutoSize = false;
      this.tsInStammÜbernehmen.Image = ((System.Drawing.Image)(resources.GetObject("tsInStammÜbernehmen.Image")));
      this.tsInStammÜbernehmen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.tsInStammÜbernehmen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsInStammÜbernehmen.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsInStammÜbernehmen.Name = "tsInStammÜbernehmen";
      this.tsInStammÜbernehmen.Size = new System.Drawing.Size(70, 36);
      this.tsInStammÜbernehmen.Text = "Artikel";
      this.tsInStammÜbernehmen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.tsInStammÜbernehmen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      this.tsInStammÜbernehmen.ToolTipText = "F11 - Übernimmt den aktuellen Katalogartikel in den Artikelstamm";
      // 
      // ucSuchPanel
      // 
      this.ucSuchPanel.AllesSortierbar = false;
      this.ucSuchPanel.AutomatischeSuche = true;
      this.ucSuchPanel.DisplayMax = 5000;
      this.ucSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ucSuchPanel.Location = new System.Drawing.Point(0, 45);
      this.ucSuchPanel.Name = "ucSuchPanel";
      this.ucSuchPanel.ProtectedSperre = true;
      this.ucSuchPanel.Size = new System.Drawing.Size(393, 579);
      this.ucSuchPanel.SucheBeimStart = true;
      this.ucSuchPanel.TabIndex = 1;
      // 
      // LieferantenkatalogFormular
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.ClientSize = new System.Drawing.Size(1008, 661);
      this.Controls.Add(this.ucSuchPanel);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "LieferantenkatalogFormular";
      this.Text = "Lieferantenkatalog";
      this.Controls.SetChildIndex(this.panelDetails, 0);
      this.Controls.SetChildIndex(this.splitterDetails, 0);
      this.Controls.SetChildIndex(this.buttonpanel, 0);
      this.Controls.SetChildIndex(this.ucSuchPanel, 0);
      this.panelDetails.ResumeLayout(false);
      this.splitterDetails.ResumeLayout(false);
      this.buttonpanel.ResumeLayout(false);
      this.tcFormular.ResumeLayout(false);
      this.tabAllgemein.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.grpInput.ResumeLayout(false);
      this.grpInput.PerformLayout();
      this.tabPreise.ResumeLayout(false);
      this.groupBox3.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.grpKupferverarbeitung.ResumeLayout(false);
      this.grpKupferverarbeitung.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion
  
    private System.Windows.Forms.TabPage tabAllgemein;
    private WindowsControlLibrary.BaseControls.ZephirLabel label1;
    private WindowsControlLibrary.BaseControls.ZephirLabel label2;
    private WindowsControlLibrary.BaseControls.ZephirLabel label3;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbBestellnummer;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung1;
    private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
    private WindowsControlLibrary.BaseControls.ZephirLabel label8;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbMatchcode;
    private WindowsControlLibrary.BaseControls.ZephirLabel label9;
    private WindowsControlLibrary.BaseControls.ZephirLabel label10;
    private WindowsControlLibrary.BaseControls.ZephirLabel label12;
    private WindowsControlLibrary.BaseControls.ZephirLabel label13;    
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbHerstellerNr;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbBarcode;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbZeichnungsNr;
    private System.Windows.Forms.GroupBox grpInput;
    /// <summary>
    /// Search panel on the left; it owns lvLfKatArtikel, whose row Tags hold the record IDs read by
    /// the selection handler.
    /// </summary>
    private LieferantenkatalogSuchPanel ucSuchPanel;
    private WindowsControlLibrary.SpecialControls.PictureHolder pictureHolder;
    /// <summary>
    /// Master-article picker; its AuswahlGeändert event runs FaktorgleichungAktualisieren with the
    /// picker as sender, which enables the master-data copy.
    /// </summary>
    private WaWi.Artikel.Artikelstamm.ArtikelPicker ucArtikel;
    private WindowsControlLibrary.BaseControls.ZephirLabel label16;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbHersteller;
    private WindowsControlLibrary.KategorienControls.KategorienPicker ucLieferantenWarengruppe;
    private System.Windows.Forms.ImageList ilButton;
    private WindowsControlLibrary.BaseControls.ZephirLabel label24;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbGebinde;
    private WindowsControlLibrary.BaseControls.ZephirLabel label26;
    private System.Windows.Forms.Panel panel1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMinBestellmenge;
    private WindowsControlLibrary.BaseControls.ZephirLabel labelLohnminuten;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbLohnminuten;
    private WindowsControlLibrary.BaseControls.ZephirLabel label21;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbBemerkungen;
    private WindowsControlLibrary.BaseControls.ZephirLabel label27;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbURL;
    private System.Windows.Forms.GroupBox grpKupferverarbeitung;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKupferzahl;
    private WindowsControlLibrary.BaseControls.ZephirLabel label17;
    private WindowsControlLibrary.BaseControls.ZephirComboBox cobGewichtmerker;
    private WindowsControlLibrary.BaseControls.ZephirLabel label22;
    public WindowsControlLibrary.BaseControls.ZephirLabel label20;
    private WindowsControlLibrary.BaseControls.ZephirLabel label19;
    private System.Windows.Forms.GroupBox groupBox1;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKupferaufschlag;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKupfergewicht;
    private WindowsControlLibrary.KategorienControls.KategorienListenAnzeige ucWarengruppen;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.GroupBox groupBox3;
    /// <summary>
    /// Tier-price control; it receives the current record after every load, save and article
    /// change, and its entries decide the currency and delivery-time questions.
    /// </summary>
    private WaWi.Artikel.Rabatte.Ansichten.EinkaufKatalogartikelStaffelpreiseControl ucStaffelpreise;
    private WindowsControlLibrary.BaseControls.ZephirLabel laErstStammartikelZuordnen;
    private System.Windows.Forms.TabPage tabPreise;
    private WindowsControlLibrary.BaseControls.ZephirCheckBox cbSpezifischerPreis;
    /// <summary>
    /// Currency combo; selection, Enter and Leave together drive the question whether to save with
    /// price conversion.
    /// </summary>
    private WindowsControlLibrary.BaseControls.ZephirComboBox cobWährung;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbRabatt;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbListenpreis;
    private WindowsControlLibrary.BaseControls.ZephirLabel label15;
    private WindowsControlLibrary.BaseControls.ZephirDatePicker DatePicker;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEinkaufsPreis;
    private WindowsControlLibrary.BaseControls.ZephirLabel label14;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPreisPro;
    private WindowsControlLibrary.BaseControls.ZephirLabel label7;
    private WindowsControlLibrary.BaseControls.ZephirLabel label6;
    private WindowsControlLibrary.BaseControls.ZephirLabel label5;
    private WindowsControlLibrary.BaseControls.ZephirLabel label23;
    private WindowsControlLibrary.BaseControls.ZephirDatePicker datePreisGültigBis;
    private WindowsControlLibrary.BaseControls.ZephirLabel label29;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox tbGarantieEK;
    private WindowsControlLibrary.BaseControls.ZephirComboBox cobGarantieEKEinheit;
    public WindowsControlLibrary.BaseControls.ZephirLabel label25;

    /// <summary>
    /// Supplier picker; protected rather than private, and locked by the order-number rule in Neu
    /// and tbBestellnummer_ContentChanged.
    /// </summary>
    protected WaWi.Geschäftspartner.LieferantenPicker ucLieferant;
    private WindowsControlLibrary.BaseControls.ZephirLabel label30;
    private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucLieferzeit;
    private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
    /// <summary>
    /// Shows the unit equation built in FaktorgleichungAktualisieren; visible only while a master
    /// article is linked.
    /// </summary>
    private WindowsControlLibrary.BaseControls.ZephirLabel laFaktorgleichnung;
    /// <summary>
    /// Conversion factor between catalog unit and stock unit; values at or below 0 become 1 on
    /// validation, and the record may reject a value on save.
    /// </summary>
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbFaktorEkEinheitZuVkEinheit;
    private WindowsControlLibrary.BaseControls.ZephirLabel laRohstoffe;
    /// <summary>
    /// Raw-material names; the record stores the matching ID, found by name when saving.
    /// </summary>
    private WindowsControlLibrary.SpecialControls.EditableComboBox cobRohstoffe;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox1;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbVersionsNr;
    private WindowsControlLibrary.BaseControls.ZephirLabel lbVersionsNr;
    private System.Windows.Forms.ToolStripSplitButton tsImport;
    private System.Windows.Forms.ToolStripMenuItem miDataNormImport;
    private System.Windows.Forms.ToolStripMenuItem miPreislistenImport;
    private System.Windows.Forms.ToolStripButton tsInStammÜbernehmen;
    private WindowsControlLibrary.BaseControls.ZephirCheckBox cbVerkaufKonsignation;
    private WindowsControlLibrary.BaseControls.ZephirCheckBox cbEinkaufKonsignation;
    /// <summary>
    /// Archive checkbox; Speichern compares it with the stored flag to decide whether to ask about
    /// the linked master article.
    /// </summary>
    private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbArchivierung;
    private WindowsControlLibrary.BaseControls.ZephirTextBox ztbLtzVerkauf;
    private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel4;
    private WindowsControlLibrary.BaseControls.ZephirTextBox ztbLtzEinkauf;
    private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
    private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel5;
    /// <summary>
    /// Purchase-unit picker; its ContentChanged also runs FaktorgleichungAktualisieren, which
    /// recognises it as sender and skips the article checks and the write-back.
    /// </summary>
    private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenPicker2 ucEkEinheit;
  }
}
