/*
 * Edits one serial, batch or drawing-number object that belongs to a document line. The
 * constructor copies the object's values into the controls, shows, hides, locks or focuses fields
 * according to how the line handles serials, batches and drawing numbers, and may preset a batch
 * number. The search button opens a search form and fills the fields from the stock objects chosen
 * there. When the dialog closes with OK, OnClosing checks the input, writes the controls back into
 * the same object and validates the line's whole object list, putting the old values back if that
 * validation throws. The step width is stored per user under "ChargenNrVorschlag" and read back by
 * the next constructor.
 */
using System;
using System.Windows.Forms;

using Sprache = WindowsControlLibrary.Globalization.Sprachtools;
using DatabaseLibrary;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WaWi.Belege.Base;
using WaWi.Belege.WaWiEinrichtung;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Serials;

namespace WaWi.Belege.Serials
{
  /// <summary>
  /// The OK and cancel buttons and the button panel come from the dialog base class;
  /// InitializeComponent only positions them.
  /// </summary>
  public class EinzelObjektDialog : WindowsControlLibrary.Base.ZephirDialog
  {
    /// <summary>
    /// The object under edit. It is changed in place only in OnClosing, and only after CheckOK
    /// passes.
    /// </summary>
    IPositionsEinzelObjekt obj;
    /// <summary>
    /// Document line that owns obj. Its handling settings decide the layout, and its EinzelObjekte
    /// list is validated on close.
    /// </summary>
    WaWi.Belege.Interfaces.IArtikelPosition pos;
    /// <summary>
    /// Set only in the constructor and may stay null; InitLagerplätze passes it to
    /// LagerplätzeFürArtikel.
    /// </summary>
    WaWi.Artikel.Artikelstamm.Artikel artikel;
    /// <summary>
    /// When false, InitLagerplätze leaves the storage-place combo empty; it stays false when no
    /// article could be found.
    /// </summary>
    bool lagerPlatzFührung;

    /// <summary>
    /// Stays null until the search form returns stock single objects; after that it refers to that
    /// form's list.
    /// </summary>
    public System.Collections.Generic.List<LagerEinzelobjekt> LagereinzelObjektListe = null;

    WaWiEinrichtung.WaWiEinrichtung einrichtung = null;

    /// <summary>
    /// True when an existing object is edited. It suppresses the batch suggestion and keeps the
    /// stored purchase price.
    /// </summary>
    bool bearbeiten = false;
    bool istBeistellung;
    bool istEinkauf;

    /// <summary>
    /// Read by the caller after the dialog closes. OnClosing sets it from the step-width box, or to
    /// 0 when that box is empty or unreadable.
    /// </summary>
    public int Schrittweite = 0;
    private ZephirLabel label1;
    private ZephirLabel label2;
    private ZephirLabel label3;
    private ZephirLabel label4;
    private ZephirLabel lblPreis;
    private ZephirLabel label7;
    private ZephirLabel label8;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEK;
    private ZephirTextBox tbBemerkungen;
    private ZephirDatePicker dateEinkauf;
    private ZephirDatePicker dateVerfall;
    private ZephirDatePicker dateHerstellung;
    private WaWi.Geschäftspartner.LieferantenPicker ucLieferant;
    private ZephirTextBox tbSeriennummer;
    private ZephirTextBox tbChargennummer;
    private ZephirLabel label11;
    private WaWi.Geschäftspartner.LieferantenPicker ucHersteller;
    private ZephirTextBox tbBezeichnung;
    private System.Windows.Forms.GroupBox groupBox1;
    private ZephirLabel laSeriennummer;
    private ZephirLabel laMenge;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMenge;
    private ZephirTextBox tbZeichnungsnummer;
    private ZephirLabel laZeichnungsnummer;
    private ZephirTextBox tbVersion;
    private ZephirLabel laVersion;
    private System.Windows.Forms.Panel nummernsuchpanel;
    private WindowsControlLibrary.SpecialControls.ZephirSuchButton buSuchen;
    protected ZephirComboBox cobLagerplatz;
    protected WaWi.Artikel.Lagerverwaltung.LagerPicker ucLagerPicker;
    private ZephirLabel laLager;
    private ZephirLabel laLagerPlatz;
    private ZephirLabel labelEinheit;
    private ZephirLabel laChargennummer;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox tbEtikettCharge;
    private ZephirLabel laEtikettCharge;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox itbSchrittweite;
    private ZephirLabel lbSchrittweite;
    /// <summary>
    /// Starts as the running number's current value and is overwritten by each call to
    /// ChargennummerAusgeben.
    /// </summary>
    string chargenummer;

    #region Methoden
    public EinzelObjektDialog(WaWi.Belege.Interfaces.IArtikelPosition Pos, IPositionsEinzelObjekt Obj, bool IstEinkauf, bool IstBeistellung, bool Bearbeiten)
    {
      InitializeComponent();

      // Without a current user every later step is skipped, so pos, obj and einrichtung stay null.
      if (User.Current == null) return;

      pos = Pos;
      obj = Obj;
      tbSeriennummer.Text = obj.Serial;

      bearbeiten = Bearbeiten;
      // A purchase document type makes the dialog a purchase one even when the argument is false.
      istEinkauf = IstEinkauf || WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp);
      istBeistellung = IstBeistellung;


     
      

      // Die erwartete Charge setzen
      LaufnummerAlpha NR = new LaufnummerAlpha(NummerTyp.Chargennummer, "", "", false);
      // Only the text is kept; ChargennummerAusgeben compares its first eight characters with
      // today's date.
      chargenummer = NR.Nummer;

      einrichtung = WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();

      // Batch preset in priority order: the object-number generator when it is usable for a new
      // object; otherwise a date-based suggestion for new purchase lines with batch numbering that
      // are not deliveries; otherwise the object's own batch.
      if (!bearbeiten && ObjektnummernGenerator.ChargengeneratorVerwendbar(obj, einrichtung, istEinkauf, false, true))
      {
        string ch = "";
        // Only the part before the first ';' is handed to the generator; a batch without ';' is
        // passed whole.
        string[] cs = obj.Charge.Split(';');
        ObjektnummernGenerator.CN_Generator_AlveRio(obj, cs[0], obj.Menge, 1, true, out ch);
        tbChargennummer.Text = ch;
      }
      else if (!bearbeiten && pos.ChargenNrVerw != ChargenNrVerw.Keine && einrichtung.ChargenNrVorschlag && istEinkauf && pos.Beleg.BelegTyp != WindowsControlLibrary.Belege.BelegTyp.Lieferung)
        tbChargennummer.Text = ChargennummerAusgeben();
      else
        tbChargennummer.Text = obj.Charge;
      // The step width is offered only when batch suggestions are on in a purchase. Its value is
      // the per-user setting, defaulting to 0. In every other case it is hidden and locked.
      if (einrichtung.ChargenNrVorschlag && istEinkauf)
        itbSchrittweite.Value = User.Current.GetIntValue(this.GetType(), "ChargenNrVorschlag", 0);
      else
      {
        lbSchrittweite.Hide();
        itbSchrittweite.Hide();
        itbSchrittweite.Protected=true;
        itbSchrittweite.ProtectedSperre=true;
      }
      // A stored count of 0 is shown as 1, so 0 becomes 1 while 3 stays 3.
      tbEtikettCharge.Value = obj.EtikettenProCharge == 0 ? 1 : obj.EtikettenProCharge;
      tbZeichnungsnummer.Text = obj.Zeichnungsnummer;
      tbVersion.Text = obj.Version;
      tbBemerkungen.Text = obj.Bemerkungen;
      tbBezeichnung.Text = obj.Bezeichnung;
      // New objects start at 0; in a purchase the line's price at 142 replaces this value either
      // way.
      tbEK.Value = Bearbeiten ? obj.EKP:0;
      dateEinkauf.ZephirValue = obj.EinkaufsDatum;
      dateHerstellung.ZephirValue = obj.HerstellungsDatum;
      dateVerfall.ZephirValue = obj.VerfallsDatum;

      ucLieferant.Typ = FiBuModul.Base.LieferantenTyp.Lieferant;
      ucLieferant.Lieferant = obj.Lieferant;

      ucHersteller.Typ = FiBuModul.Base.LieferantenTyp.Hersteller;
      ucHersteller.Lieferant = obj.Hersteller;

      // The number of decimals comes from the global settings; for example, 3 gives the format
      // "n3".
      this.tbMenge.Format = "n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString();

      // In a purchase the price is locked to the line's net single purchase price.
      if (istEinkauf)
      {
        tbEK.Protected = true;
        tbEK.Value = Pos.EinzelNettoEKP;
        lblPreis.Text = Sprache.Translate("Einkaufspreis");
      }
      // Hidden fields are still written back to obj on OK with whatever value they hold.
      if (istBeistellung)
      {
        tbEK.Visible = false;
        label1.Visible = false;
        lblPreis.Visible = false;
        dateEinkauf.Visible = false;
      }

      // Marks that a focus control has been chosen. The serial field takes focus first, the
      // quantity field replaces it whenever quantity is shown, and the batch and drawing-number
      // fields take it only while nothing has been chosen.
      bool aktiv = false;
      //Seriennummern
      if (pos.SerialBehandlung == SerialBehandlung.Keine)
      {
        // Free quantity is the line's maximum converted quantity minus the sum of all its objects.
        // Base-article lines and follow objects add their own quantity back, because the sum
        // already counts it. Example: maximum 10 and sum 6 including this object's 4 gives 4, plus
        // 4 makes 8.
        decimal max = pos.GetMaximaleObjektMengeUmrechnung() - pos.EinzelObjekte.GesamtMenge;
        if (pos is BasisArtikelPosition  || obj is FolgePositionsObjekt)
          max += obj.Menge;
        // The lower limit is the part that is no longer open (Menge minus RestMenge), unless max
        // is smaller. Example: Menge 4 and RestMenge 1 give 3. The upper limit never drops below
        // 0.
        tbMenge.MinValue = Math.Min(obj.Menge - obj.RestMenge, max);
        tbMenge.MaxValue = Math.Max(0, max);

        tbMenge.Value = obj.Menge;

        laSeriennummer.Enabled = false;
        laSeriennummer.Visible = false;
        tbSeriennummer.Protected = true;
        tbSeriennummer.Visible = false;
        // The serial row is hidden, so the search button moves up to the batch row.
        buSuchen.Location = new System.Drawing.Point(buSuchen.Location.X, tbChargennummer.Location.Y);
        if (pos is BasisArtikelPosition)
        {
          artikel = (pos as BasisArtikelPosition).Artikel;
          lagerPlatzFührung = artikel.BasisArtikel.LagerplatzFührung;
          cobLagerplatz.Protected = !lagerPlatzFührung;
        }
        else
          cobLagerplatz.Protected = true;
      }
      else
      {
        // With serial handling each object counts as one unit with the line's sign. Minimum and
        // maximum are both that value: quantity 5 gives 1, -2 gives -1 and 0 gives 0.
        tbMenge.MaxValue = tbMenge.Value = Math.Sign(pos.Menge);
        tbMenge.MinValue = Math.Sign(pos.Menge);
        // A supplier article's master article comes first; otherwise the line's article is used.
        // If neither exists, artikel stays null and the storage place stays locked.
        if (pos.LieferantenartikelID > 0 && pos.Lieferantenartikel.Artikel != null)
          artikel = pos.Lieferantenartikel.Artikel;
        else if (pos.Artikel != null)
          artikel = pos.Artikel;
        if (artikel != null && artikel.BasisArtikel != null)
        {
          BasisArtikel ba = artikel.BasisArtikel;

          // The unit label shows the sales unit. Supplier articles add the master article number;
          // otherwise "(VK)" is added when the sales and purchase units match but the
          // purchase-to-stock factor is not 1.
          labelEinheit.Text = ba.VKEinheit;
          if (pos.LieferantenartikelID > 0 && pos.Lieferantenartikel.Artikel != null)
            labelEinheit.Text += " (" + Sprache.Translate("Stammartikel") + " " + artikel.Artikelnummer + ")";
          else if (ba.VKEinheit == ba.EKEinheit && ba.FaktorEkZuLager != 1)
            labelEinheit.Text += " (" + Sprache.Translate("VK") + ")";


          lagerPlatzFührung = ba.LagerplatzFührung;
          cobLagerplatz.Protected = !lagerPlatzFührung;
        }
        else
          cobLagerplatz.Protected = true;

        ActiveControl = tbSeriennummer;
        aktiv = true;
      }



      //Wenn die Objektmenge nicht angezeigt wird, darf und muss sie auch nicht bearbeitet werden.
      if (!PositionsToolkit.ObjektMengeAnzeigen(pos))
      {
        tbMenge.Value = Math.Sign(pos.Menge);
        tbMenge.Protected = true;
        tbMenge.Visible = false;
        laMenge.Enabled = false;
        laMenge.Visible = false;
        lbSchrittweite.Enabled = false;
        lbSchrittweite.Visible = false;
        itbSchrittweite.Protected = true;
        itbSchrittweite.Visible = false;
        labelEinheit.Visible = false;
        // Reached only without serial handling, where the serial row is hidden.
        if (!aktiv)
          buSuchen.Location = new System.Drawing.Point(buSuchen.Location.X, tbChargennummer.Location.Y);
      }
      else
      {
        aktiv = true;
        this.ActiveControl = this.tbMenge;
      }


      //Chargennummer

      if (pos.ChargenBehandlung == ChargenBehandlung.Keine)
      {
        laChargennummer.Enabled = false;
        tbChargennummer.Protected = true;
        laEtikettCharge.Enabled = false;
        tbEtikettCharge.Protected = true;
        tbEtikettCharge.Value = 0;
        if (!aktiv)
          buSuchen.Location = new System.Drawing.Point(buSuchen.Location.X, tbZeichnungsnummer.Location.Y);

      }
      else
      {
        if (!aktiv)
        {
          aktiv = true;
          this.ActiveControl = this.tbChargennummer;
        }
      }




      // Drawing number and version are locked together; their current values still go back to obj
      // on OK.
      if (pos.ZeichnungsnummerBehandlung == ZeichnungsnummerBehandlung.Keine)
      {
        laZeichnungsnummer.Enabled = false;
        tbZeichnungsnummer.Protected = true;
        laVersion.Enabled = false;
        tbVersion.Protected = true;
      }
      else
      {
        if (!aktiv)
          this.ActiveControl = this.tbZeichnungsnummer;
      }




      // The whole dialog becomes read-only for a follow line, for an object whose invoice
      // remainder differs from its quantity, or for an object with no remaining quantity. The
      // storage picker is also locked at 297 in this case.
      bool alleMengeZurueckberechnen = pos is FolgeArtikelPosition || obj.RechnungsrestMenge != obj.Menge || obj.RestMenge == 0;

      if (alleMengeZurueckberechnen)
        this.Editiermodus(false);

      buSuchen.SetCompanion(nummernsuchpanel);

       // Provision documents allow only one storage type: the supplier provision store in a
       // purchase, the customer provision store otherwise.
       if (istBeistellung)
      {
        ucLagerPicker.ZulässigeLagerTypen.Clear();
        ucLagerPicker.ZulässigeLagerTypen.Add(istEinkauf ? LagerTyp.Lieferantenbeistelllager : LagerTyp.Kundenbeistelllager);
      }

      //ucLagerPicker

      if (obj.Lagerplatz == null)
      {
        ucLagerPicker.LagerBereich = null;
        return;
      }

      LagerBereich lb = obj.Lagerplatz.LagerBereich;
      ucLagerPicker.LagerBereich = lb;
      // Helper storage areas cannot be changed here, and neither can objects in the read-only
      // case.
      ucLagerPicker.Protected = LagerBereich.IstHilfslager(lb) || alleMengeZurueckberechnen;
      // The combo must be filled before the stored place is selected below.
      InitLagerplätze();
      // The default place is shown as no selection. A place missing from the article's list is
      // appended, so the current value stays visible and selectable.
      if (this.obj.Lagerplatz.IsDefault)
        this.cobLagerplatz.SelectedIndex = -1;
      else if (this.cobLagerplatz.Items.Contains(this.obj.Lagerplatz))
        this.cobLagerplatz.SelectedItem = this.obj.Lagerplatz;
      else
        this.cobLagerplatz.SelectedIndex = this.cobLagerplatz.Items.Add(this.obj.Lagerplatz);










    }

    /// <summary>
    /// Returns today's batch number, made of the four-digit year, the two-digit month and the
    /// two-digit day, followed by a four-digit counter, and stores it back in chargenummer. The
    /// prefix is compared with chargenummer. If it matches and the rest is a non-zero number, that
    /// number is kept: a suffix "0007" returns "0007". In every other case the suffix is "0001".
    /// </summary>
    private string ChargennummerAusgeben()
    {
      ZephirDate date;
      // The date comes from the database connection, not from the local clock.
      date = new ZephirDate(User.Current.Datenbankverbindung.GetDate());
      string a, b, c, chgSplt;
      int nr;
      a = date.Date.Day.ToString("D2");
      b = date.Date.Month.ToString("D2");
      c = date.Date.Year.ToString();
      chgSplt = "";

      // A value shorter than eight characters cannot hold the date prefix, so counting starts
      // again at 0001.
      if (chargenummer.Length < 8)
      {
        chargenummer = c + b + a + "0001";
        return chargenummer;
      }

      chgSplt = chargenummer.Substring(0, 8);
      nr = 0;

      if (chgSplt == c + b + a)
        int.TryParse(chargenummer.Substring(8), out nr);
      chargenummer = c + b + a + (nr == 0 ? nr + 1 : nr).ToString("D4");
      return chargenummer;
    }

    /// <summary>
    /// Rebuilds the place list for the picker's current area and the article, then tries to
    /// reselect the previous item. It runs from the constructor and on every content change of the
    /// picker.
    /// </summary>
    private void InitLagerplätze()
    {
      object o = cobLagerplatz.SelectedItem;
      cobLagerplatz.Items.Clear();
      if (lagerPlatzFührung && this.ucLagerPicker.LagerBereich != null)
        cobLagerplatz.Items.AddRange(ucLagerPicker.LagerBereich.LagerplätzeFürArtikel(artikel).ToArray());
      cobLagerplatz.SelectedItem = o;
    }

    /// <summary>
    /// Opens the serial search form. If the line has an article, the form is prefilled with it and
    /// the current serial, batch and drawing numbers. On OK the fields are filled from whichever
    /// result list the form returns.
    /// </summary>
    private void buSuchen_Click(object sender, EventArgs e)
    {
      using (var suchendialog = new WaWi.Artikel.Serials.SerialSuchFormular(User.Current, true, false, true))
      {
        #region Suchbegriff
        if (obj.Position.ArtikelID != 0)
        {
          WaWi.Artikel.Artikelstamm.Artikel a = WaWi.Artikel.Artikelstamm.Artikel.Load(obj.Position.ArtikelID);
          suchendialog.LagerSuche(a, tbSeriennummer.Text, tbChargennummer.Text, tbZeichnungsnummer.Text);
        }
        #endregion
        if (suchendialog.ShowDialog(FindForm()) == DialogResult.OK)
        {
          // The three number fields are emptied first, because the loop below only appends to
          // them.
          if (suchendialog.SuchergebnisObjekt != null) { tbSeriennummer.Text = ""; tbChargennummer.Text = ""; tbZeichnungsnummer.Text = ""; }
          if (suchendialog.SuchergebnisObjekt != null)
          {
            // All entries except the last are appended with ';', and only when they are non-empty;
            // the last is appended bare. Serials "A", "", "B" give "A;B", while "A", "B", "" give
            // "A;B;".
            for (int i = 0; i < suchendialog.SuchergebnisObjektListe.Count; i++)
            {
              if (i == suchendialog.SuchergebnisObjektListe.Count - 1) tbSeriennummer.Text += suchendialog.SuchergebnisObjektListe[i].Serial;
              else
                if (!string.IsNullOrEmpty(suchendialog.SuchergebnisObjektListe[i].Serial)) { tbSeriennummer.Text += suchendialog.SuchergebnisObjektListe[i].Serial + ";"; }
              #region ChargenNummer
              if (i == suchendialog.SuchergebnisObjektListe.Count - 1) tbChargennummer.Text += suchendialog.SuchergebnisObjektListe[i].Charge;
              else
                if (!string.IsNullOrEmpty(suchendialog.SuchergebnisObjektListe[i].Charge)) { tbChargennummer.Text += suchendialog.SuchergebnisObjektListe[i].Charge + ";"; }
              #endregion
              #region Zeichnungsnummer
              if (i == suchendialog.SuchergebnisObjektListe.Count - 1) tbZeichnungsnummer.Text += suchendialog.SuchergebnisObjektListe[i].Zeichnungsnummer;
              else
                if (!string.IsNullOrEmpty(suchendialog.SuchergebnisObjektListe[i].Zeichnungsnummer)) { tbZeichnungsnummer.Text += suchendialog.SuchergebnisObjektListe[i].Zeichnungsnummer + ";"; }
              #endregion
              // Version and the other single-value fields are overwritten on each pass, so the
              // last entry wins. The quantity is set to its upper limit.
              tbVersion.Text = suchendialog.SuchergebnisObjektListe[i].Version;
              tbMenge.Value = tbMenge.MaxValue;
              // For stock objects the stored single object is loaded by its ID to fill the
              // remaining fields.
              if (suchendialog.SuchergebnisObjektListe[i] is LagerObjekt)
              {
                LagerEinzelobjekt leo = new LagerEinzelobjekt(((LagerObjekt)suchendialog.SuchergebnisObjektListe[i]).LagerObjektID);
                tbBemerkungen.Text = leo.Bemerkungen;
                tbBezeichnung.Text = leo.Bezeichnung;
                tbEK.Value = leo.EKP;
                dateEinkauf.ZephirValue = leo.EinkaufsDatum;
                dateHerstellung.ZephirValue = leo.HerstellungsDatum;
                dateVerfall.ZephirValue = leo.VerfallsDatum;
                ucLieferant.Lieferant = leo.Lieferant;
                ucHersteller.Lieferant = leo.Hersteller;
                LagerPlatz lp = LagerManager.GetLagerPlatz(leo.LagerplatzID);
                // The storage place is taken over only in a purchase or outside provision
                // documents, and never from a helper storage area.
                if ((istEinkauf || !istBeistellung) && lp != null && !LagerBereich.IstHilfslager(lp.LagerBereich))
                {
                  ucLagerPicker.LagerBereich = lp.LagerBereich;
                  if (!cobLagerplatz.Items.Contains(lp)) cobLagerplatz.Items.Add(lp);
                  if (lp.IsDefault)
                    this.cobLagerplatz.SelectedIndex = -1;
                  else if (this.cobLagerplatz.Items.Contains(lp))
                    this.cobLagerplatz.SelectedItem = lp;
                  else
                    this.cobLagerplatz.SelectedIndex = this.cobLagerplatz.Items.Add(lp);

                }
              }
            }
          }
          // Second result form: the list is kept in the public field and the quantities of all
          // entries are summed.
          if (suchendialog.LagereinzelObjekt != null)
          {
            tbSeriennummer.Text = "";
            tbChargennummer.Text = "";
            tbZeichnungsnummer.Text = "";
            decimal summe = 0;
            LagereinzelObjektListe = suchendialog.LagereinzelObjektListe;
            for (int i = 0; i < suchendialog.LagereinzelObjektListe.Count; i++)
            {
              if (i == suchendialog.LagereinzelObjektListe.Count - 1) tbSeriennummer.Text += suchendialog.LagereinzelObjektListe[i].Serial;
              else
                if (!string.IsNullOrEmpty(suchendialog.LagereinzelObjektListe[i].Serial)) { tbSeriennummer.Text += suchendialog.LagereinzelObjektListe[i].Serial + ";"; }
              #region ChargenNummer
              if (i == suchendialog.LagereinzelObjektListe.Count - 1) tbChargennummer.Text += suchendialog.LagereinzelObjektListe[i].Charge;
              else
                if (!string.IsNullOrEmpty(suchendialog.LagereinzelObjektListe[i].Charge)) { tbChargennummer.Text += suchendialog.LagereinzelObjektListe[i].Charge + ";"; }
              #endregion
              #region Zeichnungsnummer
              if (i == suchendialog.LagereinzelObjektListe.Count - 1) tbZeichnungsnummer.Text += suchendialog.LagereinzelObjektListe[i].Zeichnungsnummer;
              else
                if (!string.IsNullOrEmpty(suchendialog.LagereinzelObjektListe[i].Zeichnungsnummer)) { tbZeichnungsnummer.Text += suchendialog.LagereinzelObjektListe[i].Zeichnungsnummer + ";"; }
              #endregion
              tbVersion.Text = suchendialog.LagereinzelObjektListe[i].Version;
              summe += suchendialog.LagereinzelObjektListe[i].Menge;
              tbBemerkungen.Text = suchendialog.LagereinzelObjektListe[i].Bemerkungen;
              tbBezeichnung.Text = suchendialog.LagereinzelObjektListe[i].Bezeichnung;
              tbEK.Value = suchendialog.LagereinzelObjektListe[i].EKP;
              dateEinkauf.ZephirValue = suchendialog.LagereinzelObjektListe[i].EinkaufsDatum;
              dateHerstellung.ZephirValue = suchendialog.LagereinzelObjektListe[i].HerstellungsDatum;
              dateVerfall.ZephirValue = suchendialog.LagereinzelObjektListe[i].VerfallsDatum;
              ucLieferant.Lieferant = suchendialog.LagereinzelObjektListe[i].Lieferant;
              ucHersteller.Lieferant = suchendialog.LagereinzelObjektListe[i].Hersteller;
              if ((istEinkauf || !istBeistellung) && !LagerBereich.IstHilfslager(suchendialog.LagereinzelObjektListe[i].Lagerplatz.LagerBereich))
              {
                ucLagerPicker.LagerBereich = suchendialog.LagereinzelObjektListe[i].Lagerplatz.LagerBereich;
                if (!cobLagerplatz.Items.Contains(suchendialog.LagereinzelObjektListe[i].Lagerplatz)) cobLagerplatz.Items.Add(suchendialog.LagereinzelObjektListe[i].Lagerplatz);
                if (suchendialog.LagereinzelObjektListe[i].Lagerplatz.IsDefault)
                  this.cobLagerplatz.SelectedIndex = -1;
                else if (this.cobLagerplatz.Items.Contains(suchendialog.LagereinzelObjektListe[i].Lagerplatz))
                  this.cobLagerplatz.SelectedItem = suchendialog.LagereinzelObjektListe[i].Lagerplatz;
                else
                  this.cobLagerplatz.SelectedIndex = this.cobLagerplatz.Items.Add(suchendialog.LagereinzelObjektListe[i].Lagerplatz);
              }
            }
            // The summed quantity is capped at the upper limit: a sum of 7 with a limit of 5 gives
            // 5.
            tbMenge.Value = summe < tbMenge.MaxValue ? summe : tbMenge.MaxValue;
          }
        }
      }
    }

    /// <summary>
    /// On OK the input is checked, written into obj and validated across the line. Any failure
    /// cancels the close. The step width is saved on every close that gets past this block.
    /// </summary>
    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      if (DialogResult == DialogResult.OK)

      {
        // A snapshot of every field written below, so a throwing Validate leaves obj exactly as it
        // was.
        var altLagerplatz = obj.Lagerplatz;
        var altMenge = obj.Menge;
        var altBemerkungen = obj.Bemerkungen;
        var altBezeichnung = obj.Bezeichnung;
        var altEKP = obj.EKP;
        var altEinkaufsDatum = obj.EinkaufsDatum;
        var altHerstellungsDatum = obj.HerstellungsDatum;
        var altVerfallsDatum = obj.VerfallsDatum;
        var altLieferant = obj.Lieferant;
        var altHersteller = obj.Hersteller;
        var altZeichnungsnummer = obj.Zeichnungsnummer;
        var altVersion = obj.Version;
        var altSerial = obj.Serial;
        var altCharge = obj.Charge;
        var altEtikettenProCharge = obj.EtikettenProCharge;
        try
        {
          string Message;

          LagerPlatz lagerPlatz;

          // The place chosen in the combo is used first. With an area but no chosen place, the
          // picker's own place is used. Without an area there is no place.
          if (ucLagerPicker.LagerBereich == null) lagerPlatz = null;
          else if (cobLagerplatz.SelectedItem != null) lagerPlatz = ((LagerPlatz)cobLagerplatz.SelectedItem);
          else lagerPlatz = ucLagerPicker.Lagerplatz;

          SCNFehlercode fehlercode;

          // CheckOK runs before obj is touched, so on error only the message, the focus on the
          // field concerned and the cancelled close are needed, with no restore.
          if ((fehlercode = PositionsObjekteControl.CheckOK(pos, obj, lagerPlatz, tbSeriennummer.Text, tbChargennummer.Text, tbZeichnungsnummer.Text, out Message)) != SCNFehlercode.Kein_Fehler)
          {
            WindowsControlLibrary.Misc.ZephirEvents.Notification(Message);
            if (fehlercode == SCNFehlercode.SN) tbSeriennummer.Focus();
            else if (fehlercode == SCNFehlercode.CN) tbChargennummer.Focus();
            else if (fehlercode == SCNFehlercode.ZN) tbZeichnungsnummer.Focus();
            e.Cancel = true;
            return;
          }

          // Every field is written, hidden or locked ones included.
          obj.Lagerplatz = lagerPlatz;

          //Mengen übernehmen
          obj.Menge = tbMenge.Value;

          obj.Bemerkungen = tbBemerkungen.Text;
          obj.Bezeichnung = tbBezeichnung.Text;
          obj.EKP = tbEK.Value;
          obj.EinkaufsDatum = dateEinkauf.ZephirValue;
          obj.HerstellungsDatum = dateHerstellung.ZephirValue;
          obj.VerfallsDatum = dateVerfall.ZephirValue;
          obj.Lieferant = ucLieferant.Lieferant;
          obj.Hersteller = ucHersteller.Lieferant;
          obj.Zeichnungsnummer = tbZeichnungsnummer.Text;
          obj.Version = tbVersion.Text;
          obj.Serial = tbSeriennummer.Text;
          obj.Charge = tbChargennummer.Text;
          obj.EtikettenProCharge = tbEtikettCharge.Value;

          // The whole object list of the line is validated. An ApplicationException keeps the
          // dialog open and puts the previous values back into `obj`.
          pos.EinzelObjekte.Validate();
          
        }
        catch (ApplicationException exception)
        {
          // Only ApplicationException triggers this restore; other exceptions leave obj holding
          // the new values.
          obj.Lagerplatz = altLagerplatz;
          obj.Menge = altMenge;
          obj.Bemerkungen = altBemerkungen;
          obj.Bezeichnung = altBezeichnung;
          obj.EKP = altEKP;
          obj.EinkaufsDatum = altEinkaufsDatum;
          obj.HerstellungsDatum = altHerstellungsDatum;
          obj.VerfallsDatum = altVerfallsDatum;
          obj.Lieferant = altLieferant;
          obj.Hersteller = altHersteller;
          obj.Zeichnungsnummer = altZeichnungsnummer;
          obj.Version = altVersion;
          obj.Serial = altSerial;
          obj.Charge = altCharge;
          obj.EtikettenProCharge = altEtikettenProCharge;
          WindowsControlLibrary.Misc.ZephirEvents.Notification(exception);
          e.Cancel = true;
          return;
        }
      }
      try
      {
        // An empty box gives 0, and any exception while reading the value gives 0 as well.
        this.Schrittweite = this.itbSchrittweite.Text == "" ? 0 : this.itbSchrittweite.Value;
      }
      catch
      {
        this.Schrittweite = 0;
      }
      // Saved under the same key the constructor reads, so the next dialog of this type starts
      // with this step width.
      User.Current.SetIntValue(this.GetType(), "ChargenNrVorschlag", this.Schrittweite);
      base.OnClosing(e);
    }
    #endregion

    private void ucLagerPicker_ContentChanged(object sender, System.EventArgs e)
    {
      // A new storage area invalidates the place list, so the list is rebuilt from the new area.
      this.InitLagerplätze();
      return;
    }

    #region Komponenten-Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Bereinigt alle verwendeten Ressourcen.
    /// </summary>
    /// <param name="disposing">True wenn verwaltete Ressourcen gelöscht werden sollen; ansonsten False.</param>
    protected override void Dispose(bool disposing)
    {
      // Designer components are released only on explicit disposal, not from the finalizer path.
      if (disposing)
      {
        if (components != null) components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung - ändern Sie den Inhalt der
    /// Methode nicht mit dem Code-Editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.tbEK = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.dateEinkauf = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
      this.dateVerfall = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
      this.dateHerstellung = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
      this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.lblPreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.laSeriennummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbSeriennummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.tbChargennummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.laChargennummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.tbEtikettCharge = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
      this.laEtikettCharge = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.nummernsuchpanel = new System.Windows.Forms.Panel();
      this.buSuchen = new WindowsControlLibrary.SpecialControls.ZephirSuchButton();
      this.laMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.lbSchrittweite = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.laVersion = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.itbSchrittweite = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
      this.tbZeichnungsnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.laZeichnungsnummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbVersion = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.labelEinheit = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.ucLieferant = new WaWi.Geschäftspartner.LieferantenPicker();
      this.ucHersteller = new WaWi.Geschäftspartner.LieferantenPicker();
      this.ucLagerPicker = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
      this.cobLagerplatz = new WindowsControlLibrary.BaseControls.ZephirComboBox();
      this.laLagerPlatz = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.laLager = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.buttonPanel.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.nummernsuchpanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Location = new System.Drawing.Point(460, 8);
      this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
      // 
      // buOK
      // 
      this.buOK.Location = new System.Drawing.Point(372, 8);
      this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
      // 
      // buttonPanel
      // 
      this.buttonPanel.Location = new System.Drawing.Point(0, 514);
      this.buttonPanel.Size = new System.Drawing.Size(546, 40);
      // 
      // tbEK
      // 
      this.tbEK.BackColor = System.Drawing.SystemColors.Window;
      this.tbEK.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.tbEK.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbEK.Location = new System.Drawing.Point(128, 280);
      this.tbEK.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
      this.tbEK.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
      this.tbEK.Name = "tbEK";
      this.tbEK.Size = new System.Drawing.Size(86, 21);
      this.tbEK.TabIndex = 7;
      this.tbEK.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // tbBemerkungen
      // 
      this.tbBemerkungen.AcceptsReturn = true;
      this.tbBemerkungen.AcceptsTab = true;
      this.tbBemerkungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
      this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbBemerkungen.Location = new System.Drawing.Point(128, 377);
      this.tbBemerkungen.MaxLength = 255;
      this.tbBemerkungen.Multiline = true;
      this.tbBemerkungen.Name = "tbBemerkungen";
      this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.tbBemerkungen.Size = new System.Drawing.Size(400, 117);
      this.tbBemerkungen.TabForwardHandling = false;
      this.tbBemerkungen.TabIndex = 17;
      // 
      // dateEinkauf
      // 
      this.dateEinkauf.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.dateEinkauf.Location = new System.Drawing.Point(440, 216);
      this.dateEinkauf.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dateEinkauf.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
      this.dateEinkauf.Name = "dateEinkauf";
      this.dateEinkauf.Size = new System.Drawing.Size(88, 21);
      this.dateEinkauf.TabIndex = 11;
      this.dateEinkauf.Uhrzeit = System.TimeSpan.Parse("00:00:00");
      this.dateEinkauf.Uhrzeitmöglich = false;
      // 
      // dateVerfall
      // 
      this.dateVerfall.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.dateVerfall.Location = new System.Drawing.Point(285, 216);
      this.dateVerfall.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dateVerfall.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
      this.dateVerfall.Name = "dateVerfall";
      this.dateVerfall.Size = new System.Drawing.Size(88, 21);
      this.dateVerfall.TabIndex = 3;
      this.dateVerfall.Uhrzeit = System.TimeSpan.Parse("00:00:00");
      this.dateVerfall.Uhrzeitmöglich = false;
      // 
      // dateHerstellung
      // 
      this.dateHerstellung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.dateHerstellung.Location = new System.Drawing.Point(128, 216);
      this.dateHerstellung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dateHerstellung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
      this.dateHerstellung.Name = "dateHerstellung";
      this.dateHerstellung.Size = new System.Drawing.Size(88, 21);
      this.dateHerstellung.TabIndex = 1;
      this.dateHerstellung.Uhrzeit = System.TimeSpan.Parse("00:00:00");
      this.dateHerstellung.Uhrzeitmöglich = false;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(375, 216);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(62, 21);
      this.label1.TabIndex = 10;
      this.label1.Text = "Einkauf";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(221, 216);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(61, 21);
      this.label2.TabIndex = 2;
      this.label2.Text = "Verfall";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(8, 216);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(81, 21);
      this.label3.TabIndex = 0;
      this.label3.Text = "Herstellung";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(8, 381);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(120, 21);
      this.label4.TabIndex = 16;
      this.label4.Text = "Bemerkungen";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblPreis
      // 
      this.lblPreis.Location = new System.Drawing.Point(8, 280);
      this.lblPreis.Name = "lblPreis";
      this.lblPreis.Size = new System.Drawing.Size(120, 21);
      this.lblPreis.TabIndex = 6;
      this.lblPreis.Text = "EK-Preis";
      this.lblPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbBezeichnung
      // 
      this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
      this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbBezeichnung.Location = new System.Drawing.Point(128, 250);
      this.tbBezeichnung.MaxLength = 32767;
      this.tbBezeichnung.Name = "tbBezeichnung";
      this.tbBezeichnung.Size = new System.Drawing.Size(400, 21);
      this.tbBezeichnung.TabIndex = 5;
      // 
      // label7
      // 
      this.label7.Location = new System.Drawing.Point(8, 250);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(120, 21);
      this.label7.TabIndex = 4;
      this.label7.Text = "Bezeichnung";
      this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label8
      // 
      this.label8.Location = new System.Drawing.Point(8, 314);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(120, 21);
      this.label8.TabIndex = 12;
      this.label8.Text = "Lieferant";
      this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // laSeriennummer
      // 
      this.laSeriennummer.Location = new System.Drawing.Point(0, 0);
      this.laSeriennummer.Name = "laSeriennummer";
      this.laSeriennummer.Size = new System.Drawing.Size(120, 21);
      this.laSeriennummer.TabIndex = 6;
      this.laSeriennummer.Text = "Seriennummer";
      this.laSeriennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbSeriennummer
      // 
      this.tbSeriennummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbSeriennummer.BackColor = System.Drawing.SystemColors.Window;
      this.tbSeriennummer.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbSeriennummer.Location = new System.Drawing.Point(120, 0);
      this.tbSeriennummer.MaxLength = 40;
      this.tbSeriennummer.Name = "tbSeriennummer";
      this.tbSeriennummer.Size = new System.Drawing.Size(380, 21);
      this.tbSeriennummer.TabIndex = 7;
      // 
      // tbChargennummer
      // 
      this.tbChargennummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbChargennummer.BackColor = System.Drawing.SystemColors.Window;
      this.tbChargennummer.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbChargennummer.Location = new System.Drawing.Point(120, 32);
      this.tbChargennummer.MaxLength = 40;
      this.tbChargennummer.Name = "tbChargennummer";
      this.tbChargennummer.Size = new System.Drawing.Size(380, 21);
      this.tbChargennummer.TabIndex = 10;
      // 
      // laChargennummer
      // 
      this.laChargennummer.Location = new System.Drawing.Point(0, 32);
      this.laChargennummer.Name = "laChargennummer";
      this.laChargennummer.Size = new System.Drawing.Size(120, 21);
      this.laChargennummer.TabIndex = 10;
      this.laChargennummer.Text = "Chargennummer";
      this.laChargennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label11
      // 
      this.label11.Location = new System.Drawing.Point(8, 344);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(120, 21);
      this.label11.TabIndex = 14;
      this.label11.Text = "Hersteller";
      this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox1.Controls.Add(this.tbEtikettCharge);
      this.groupBox1.Controls.Add(this.laEtikettCharge);
      this.groupBox1.Controls.Add(this.nummernsuchpanel);
      this.groupBox1.Controls.Add(this.label8);
      this.groupBox1.Controls.Add(this.ucLieferant);
      this.groupBox1.Controls.Add(this.tbBemerkungen);
      this.groupBox1.Controls.Add(this.label7);
      this.groupBox1.Controls.Add(this.tbEK);
      this.groupBox1.Controls.Add(this.tbBezeichnung);
      this.groupBox1.Controls.Add(this.lblPreis);
      this.groupBox1.Controls.Add(this.label4);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.dateHerstellung);
      this.groupBox1.Controls.Add(this.dateVerfall);
      this.groupBox1.Controls.Add(this.dateEinkauf);
      this.groupBox1.Controls.Add(this.ucHersteller);
      this.groupBox1.Controls.Add(this.label11);
      this.groupBox1.Controls.Add(this.ucLagerPicker);
      this.groupBox1.Controls.Add(this.cobLagerplatz);
      this.groupBox1.Controls.Add(this.laLagerPlatz);
      this.groupBox1.Controls.Add(this.laLager);
      this.groupBox1.Location = new System.Drawing.Point(0, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(543, 516);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      // 
      // tbEtikettCharge
      // 
      this.tbEtikettCharge.Location = new System.Drawing.Point(128, 121);
      this.tbEtikettCharge.MaxLength = 10;
      this.tbEtikettCharge.MinValue = 0;
      this.tbEtikettCharge.Name = "tbEtikettCharge";
      this.tbEtikettCharge.Size = new System.Drawing.Size(121, 21);
      this.tbEtikettCharge.TabIndex = 1006;
      this.tbEtikettCharge.Value = 1;
      // 
      // laEtikettCharge
      // 
      this.laEtikettCharge.Location = new System.Drawing.Point(8, 121);
      this.laEtikettCharge.Name = "laEtikettCharge";
      this.laEtikettCharge.Size = new System.Drawing.Size(120, 21);
      this.laEtikettCharge.TabIndex = 1005;
      this.laEtikettCharge.Text = "Etiketten pro Charge";
      this.laEtikettCharge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // nummernsuchpanel
      // 
      this.nummernsuchpanel.Controls.Add(this.buSuchen);
      this.nummernsuchpanel.Controls.Add(this.laSeriennummer);
      this.nummernsuchpanel.Controls.Add(this.tbSeriennummer);
      this.nummernsuchpanel.Controls.Add(this.laMenge);
      this.nummernsuchpanel.Controls.Add(this.lbSchrittweite);
      this.nummernsuchpanel.Controls.Add(this.laVersion);
      this.nummernsuchpanel.Controls.Add(this.tbMenge);
      this.nummernsuchpanel.Controls.Add(this.itbSchrittweite);
      this.nummernsuchpanel.Controls.Add(this.tbZeichnungsnummer);
      this.nummernsuchpanel.Controls.Add(this.tbChargennummer);
      this.nummernsuchpanel.Controls.Add(this.laZeichnungsnummer);
      this.nummernsuchpanel.Controls.Add(this.tbVersion);
      this.nummernsuchpanel.Controls.Add(this.laChargennummer);
      this.nummernsuchpanel.Controls.Add(this.labelEinheit);
      this.nummernsuchpanel.Location = new System.Drawing.Point(8, 24);
      this.nummernsuchpanel.Name = "nummernsuchpanel";
      this.nummernsuchpanel.Size = new System.Drawing.Size(520, 88);
      this.nummernsuchpanel.TabIndex = 24;
      // 
      // buSuchen
      // 
      this.buSuchen.Location = new System.Drawing.Point(500, 0);
      this.buSuchen.Name = "buSuchen";
      this.buSuchen.Size = new System.Drawing.Size(19, 21);
      this.buSuchen.TabIndex = 10;
      this.buSuchen.Click += new System.EventHandler(this.buSuchen_Click);
      // 
      // laMenge
      // 
      this.laMenge.Location = new System.Drawing.Point(0, 0);
      this.laMenge.Name = "laMenge";
      this.laMenge.Size = new System.Drawing.Size(120, 21);
      this.laMenge.TabIndex = 4;
      this.laMenge.Text = "Menge";
      this.laMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lbSchrittweite
      // 
      this.lbSchrittweite.Location = new System.Drawing.Point(318, 0);
      this.lbSchrittweite.Name = "lbSchrittweite";
      this.lbSchrittweite.Size = new System.Drawing.Size(78, 21);
      this.lbSchrittweite.TabIndex = 14;
      this.lbSchrittweite.Text = "Schrittweite";
      this.lbSchrittweite.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // laVersion
      // 
      this.laVersion.Location = new System.Drawing.Point(322, 64);
      this.laVersion.Name = "laVersion";
      this.laVersion.Size = new System.Drawing.Size(52, 21);
      this.laVersion.TabIndex = 3;
      this.laVersion.Text = "Version";
      this.laVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // tbMenge
      // 
      this.tbMenge.BackColor = System.Drawing.SystemColors.Window;
      this.tbMenge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.tbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbMenge.Location = new System.Drawing.Point(120, 0);
      this.tbMenge.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
      this.tbMenge.MinValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            -2147483648});
      this.tbMenge.Name = "tbMenge";
      this.tbMenge.Size = new System.Drawing.Size(96, 21);
      this.tbMenge.TabIndex = 8;
      this.tbMenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // itbSchrittweite
      // 
      this.itbSchrittweite.BackColor = System.Drawing.SystemColors.Window;
      this.itbSchrittweite.ForeColor = System.Drawing.SystemColors.ControlText;
      this.itbSchrittweite.Format = "n0";
      this.itbSchrittweite.Location = new System.Drawing.Point(398, 0);
      this.itbSchrittweite.MaxLength = 10;
      this.itbSchrittweite.MinValue = 0;
      this.itbSchrittweite.Name = "itbSchrittweite";
      this.itbSchrittweite.Size = new System.Drawing.Size(96, 21);
      this.itbSchrittweite.TabIndex = 9;
      // 
      // tbZeichnungsnummer
      // 
      this.tbZeichnungsnummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbZeichnungsnummer.BackColor = System.Drawing.SystemColors.Window;
      this.tbZeichnungsnummer.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbZeichnungsnummer.Location = new System.Drawing.Point(120, 64);
      this.tbZeichnungsnummer.MaxLength = 40;
      this.tbZeichnungsnummer.Name = "tbZeichnungsnummer";
      this.tbZeichnungsnummer.Size = new System.Drawing.Size(192, 21);
      this.tbZeichnungsnummer.TabIndex = 11;
      // 
      // laZeichnungsnummer
      // 
      this.laZeichnungsnummer.Location = new System.Drawing.Point(0, 64);
      this.laZeichnungsnummer.Name = "laZeichnungsnummer";
      this.laZeichnungsnummer.Size = new System.Drawing.Size(120, 21);
      this.laZeichnungsnummer.TabIndex = 1;
      this.laZeichnungsnummer.Text = "Zeichnungsnummer";
      this.laZeichnungsnummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbVersion
      // 
      this.tbVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbVersion.BackColor = System.Drawing.SystemColors.Window;
      this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbVersion.Location = new System.Drawing.Point(376, 64);
      this.tbVersion.MaxLength = 40;
      this.tbVersion.Name = "tbVersion";
      this.tbVersion.Size = new System.Drawing.Size(144, 21);
      this.tbVersion.TabIndex = 12;
      // 
      // labelEinheit
      // 
      this.labelEinheit.Location = new System.Drawing.Point(220, 0);
      this.labelEinheit.Name = "labelEinheit";
      this.labelEinheit.Size = new System.Drawing.Size(53, 21);
      this.labelEinheit.TabIndex = 13;
      this.labelEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ucLieferant
      // 
      this.ucLieferant.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ucLieferant.InStaffelpreiseRabatte = false;
      this.ucLieferant.Location = new System.Drawing.Point(128, 314);
      this.ucLieferant.Name = "ucLieferant";
      this.ucLieferant.Size = new System.Drawing.Size(400, 21);
      this.ucLieferant.TabIndex = 13;
      // 
      // ucHersteller
      // 
      this.ucHersteller.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ucHersteller.InStaffelpreiseRabatte = false;
      this.ucHersteller.Location = new System.Drawing.Point(128, 346);
      this.ucHersteller.Name = "ucHersteller";
      this.ucHersteller.Size = new System.Drawing.Size(400, 21);
      this.ucHersteller.TabIndex = 15;
      // 
      // ucLagerPicker
      // 
      this.ucLagerPicker.AllowEmpty = false;
      this.ucLagerPicker.LagerAuswahlAusInventur = false;
      this.ucLagerPicker.Location = new System.Drawing.Point(128, 152);
      this.ucLagerPicker.Name = "ucLagerPicker";
      this.ucLagerPicker.Size = new System.Drawing.Size(400, 21);
      this.ucLagerPicker.TabIndex = 1002;
      this.ucLagerPicker.ContentChanged += new System.EventHandler(this.ucLagerPicker_ContentChanged);
      // 
      // cobLagerplatz
      // 
      this.cobLagerplatz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cobLagerplatz.Location = new System.Drawing.Point(128, 184);
      this.cobLagerplatz.Name = "cobLagerplatz";
      this.cobLagerplatz.SelectedID = 0;
      this.cobLagerplatz.Size = new System.Drawing.Size(400, 23);
      this.cobLagerplatz.TabIndex = 1004;
      // 
      // laLagerPlatz
      // 
      this.laLagerPlatz.Location = new System.Drawing.Point(8, 184);
      this.laLagerPlatz.Name = "laLagerPlatz";
      this.laLagerPlatz.Size = new System.Drawing.Size(67, 21);
      this.laLagerPlatz.TabIndex = 1003;
      this.laLagerPlatz.Text = "Lagerplatz";
      this.laLagerPlatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // laLager
      // 
      this.laLager.Location = new System.Drawing.Point(8, 152);
      this.laLager.Name = "laLager";
      this.laLager.Size = new System.Drawing.Size(42, 21);
      this.laLager.TabIndex = 1001;
      this.laLager.Text = "Lager";
      this.laLager.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // EinzelObjektDialog
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(546, 554);
      this.Controls.Add(this.groupBox1);
      this.Name = "EinzelObjektDialog";
      this.Text = "Serien/Chargen-Objekt";
      this.Controls.SetChildIndex(this.buttonPanel, 0);
      this.Controls.SetChildIndex(this.groupBox1, 0);
      this.buttonPanel.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.nummernsuchpanel.ResumeLayout(false);
      this.nummernsuchpanel.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
