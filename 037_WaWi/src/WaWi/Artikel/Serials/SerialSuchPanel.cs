/*
 * Search panel that finds serial, batch and drawing-number entries across several kinds of records
 * and shows them in a virtual list. SucheBeginnen collects the ticked places and passes them, with
 * the search text, search type, date range, article and storage place, to SerialSuchGenerator. It
 * stores the generator's query result in a per-user temporary table and binds the list to that
 * table. For each row shown, the list calls vlvLagerobjekte_QueryItem, which picks a record kind
 * from the row's typ and fills the columns and Tag. The isLoading flag keeps change handlers from
 * starting searches while controls are being set up.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;


namespace WaWi.Artikel.Serials
{
  /// <summary>
  ///   Zusammenfassung für SerialSuchPanel.
  /// </summary>
  public class SerialSuchPanel : SuchPanel
  {
    #region members

    /// <summary>
    /// Places ticked at the moment of the last search, rebuilt from the six checkboxes by Suchorte
    /// on every search and handed to SerialSuchGenerator as the list of places to search.
    /// </summary>
    private List<SerialSuchOrt> arraySuchOrte;

    private System.ComponentModel.IContainer components;

    private GroupBox groupBox2;

    private ZephirLabel label1;

    public ZephirButton buErweitern;

    public ArtikelPicker ucArtikel;
    private ZephirLabel label3;
    private ZephirLabel label4;
    private ZephirDatePicker dateVon;
    private ZephirDatePicker dateBis;

    private System.Windows.Forms.Timer timer;
    private System.Windows.Forms.Timer timerChecklistBox;
    public ZephirLabel lbNurArtikel;
    public GroupBox gbSuche;
    private ZephirLabel laResults;
    private ZephirTextBox tbSuchbegriff;
    private ZephirComboBox cobSuchort;
    private CheckBox cbFertigungsaufträge;
    private CheckBox cbStücklisten;
    private CheckBox cbLager;
    private CheckBox cbInventur;
    private CheckBox cbAufträge;
    private CheckBox cbBestellungen;
    public WaWi.Artikel.Lagerverwaltung.LagerPicker ucLager;
    private ZephirLabel zephirLabel1;
    private ZephirLabel zephirLabel2;
    public ZephirComboBox zephirComboBox1;
    private ZephirButton buErwSuchEinst;
    private ZephirVirtualListView vlvLagerobjekte;
    private ColumnHeader chVTyp;
    private ColumnHeader chVBeleg;
    private ColumnHeader chVLagerplatz;
    private ColumnHeader chVArtikel;
    private ColumnHeader chVBez;
    private ColumnHeader chVBez2;
    private ColumnHeader chVZeichnungNr;
    private ColumnHeader chVVersion;
    private ColumnHeader chVSeriennr;
    private ColumnHeader chVChargennr;
    private ColumnHeader chVMenge;
    private ColumnHeader chVErstellung;
    private ColumnHeader chVEinkaufDatum;
    private ColumnHeader chVHerstellung;
    private ColumnHeader chVVerfall;
    private ColumnHeader chVKunde;
    private ColumnHeader chEKP;
    #endregion
    #region properties
    /// <summary>
    /// The base search panel works with the list through this property, so it resolves to the same
    /// virtual list that SucheBeginnen fills.
    /// </summary>
    public override ZephirListView ActiveListView
    {
      get { return vlvLagerobjekte; }
    }
    /// <summary>
    /// Exposes the end-date picker so code outside the panel can read or preset the upper bound of
    /// the date range.
    /// </summary>
    public ZephirDatePicker DateBis
    {
      get { return this.dateBis; }
    }
    /// <summary>
    /// Callers set this to true while they change several filter controls at once. The change
    /// handlers and the parameterless SucheBeginnen then skip searching until it is set back to
    /// false.
    /// </summary>
    public bool IsLoading
    {
      get { return this.isLoading; }
      set { this.isLoading = value; }
    }
    public ZephirVirtualListView SerialListView
    {
      get { return vlvLagerobjekte; }
    }

    public TextBox SuchBegriff
    {
      get { return tbSuchbegriff; }
    }

    /// <summary>
    /// These column getters let code outside the panel find columns by header object instead of by
    /// index. Column order can change, because the list allows column reordering.
    /// </summary>
    public ColumnHeader ChBezeichnung
    {
      get
      {
        return chVBez;
      }
    }

    public ColumnHeader ChZeichnungsNummer
    {
      get
      {
        return chVZeichnungNr;
      }
    }

    public ColumnHeader ChVersion
    {
      get
      {
        return chVVersion;
      }
    }

    public ColumnHeader ChSerial
    {
      get
      {
        return chVSeriennr;
      }
    }

    public ColumnHeader ChCharge
    {
      get
      {
        return chVChargennr;
      }
    }

    public ColumnHeader ChMenge
    {
      get
      {
        return chVMenge;
      }
    }
    public ColumnHeader ChHerstellung
    {
      get
      {
        return chVHerstellung;
      }
    }

    public ColumnHeader ChEinkaufdatum
    {
      get
      {
        return chVEinkaufDatum;
      }
    }

    public ColumnHeader ChVerfall
    {
      get
      {
        return chVVerfall;
      }
    }

    #endregion
    /// <summary>
    /// Sucharten in die Auswahl, alle Orte angehakt, kein Zeitraum; isLoading hält die Ereignisse
    /// des Aufbaus von einer Suche ab.
    /// </summary>
    public SerialSuchPanel()
    {
      // Set before InitializeComponent so that events raised by the designer setup and by the
      // defaults below cannot start a search.
      this.isLoading = true;
      InitializeComponent();
      this.arraySuchOrte = new List<SerialSuchOrt>();
      // QueryItem is how the virtual list asks for the contents of each row it shows. Without this
      // handler the rows would stay blank.
      this.vlvLagerobjekte.QueryItem += this.vlvLagerobjekte_QueryItem;
      this.vlvLagerobjekte.SelectedIndexChanged += this.lvSerials_SelectedIndexChanged;
      // ein anderer Lagerplatz sucht wie ein anderer Artikel neu (derselbe, etwa beim Validieren, nicht)
      int platzID = 0;
      this.ucLager.AuswahlGeändert += (s, e) =>
      {
        int neu = this.ucLager.Lagerplatz != null ? this.ucLager.Lagerplatz.ID : 0;
        if (neu == platzID) return;
        platzID = neu;
        this.ucArtikel_AuswahlGeändert(s, e);
      };
      // Filter defaults are set only when a user is logged in. Without a user the search-type
      // combo stays empty, which matches SucheBeginnen returning early in that case before it
      // casts the selected item.
      if (User.Current != null)
      {
        this.cobSuchort.Items.AddRange(SerialSuchArt.GetValues());
        // Because isLoading is still true here, cobSuchort_SelectedIndexChanged and the
        // CheckedChanged handlers run without starting a search.
        this.cobSuchort.SelectedIndex = 0;
        this.cbAufträge.Checked = this.cbBestellungen.Checked = this.cbFertigungsaufträge.Checked = true;
        this.cbInventur.Checked = this.cbLager.Checked = this.cbStücklisten.Checked = true;
        this.laResults.Text = "";
        this.dateVon.ZephirValue = null;
        this.dateBis.ZephirValue = null;
      }
      // Only from here on do control changes start automatic searches.
      this.isLoading = false;
    }
    #region methods
    /// <summary>
    /// Only disables the six place checkboxes. Their ticked state stays as it is, so every later
    /// search still uses the current selection.
    /// </summary>
    public void SetAllChackboxesProtected()
    {
      cbFertigungsaufträge.Enabled = false;
      cbStücklisten.Enabled = false;
      cbInventur.Enabled = false;
      cbLager.Enabled = false;
      cbAufträge.Enabled = false;
      cbBestellungen.Enabled = false;
    }
    public override void SucheBeginnen()
    {
      // The parameterless search does nothing while controls are being set up or when no user is
      // logged in.
      if (isLoading || User.Current == null) return;

      Suchorte();

      // The hint appears only when an article is chosen. With no article and no ticked place, the
      // search goes on with an empty place list.
      if (arraySuchOrte.Count == 0 && ucArtikel.Artikel != null)
      {
        ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie mindestens einen Suchort aus."));
        return;
      }

      try
      {
        // When the storage-place picker still has focus, its typed value may not be accepted yet.
        // Validating first makes the search use what the user entered.
        if (this.ActiveControl == ucLager)
        {
          this.ucLager.ValidateAndAcceptChanges();
        }
        // Any progress bar left from an earlier call is closed before a new one opens, so only one
        // is shown.
        ProgressDialogAsyncNew.Instance.DisposeProgressbar();
        ProgressDialogAsyncNew.Instance.StartProgressbar(FindForm(), Sprachtools.Translate("Aktualisiere..."));
        vlvLagerobjekte.Items.Clear();
        SerialSuchGenerator serialSuchGenerator = 
          new SerialSuchGenerator(this.tbSuchbegriff.Text,
          (SerialSuchArt)this.cobSuchort.SelectedItem, this.arraySuchOrte, 
          this.dateVon.ZephirValue, this.dateBis.ZephirValue, this.ucArtikel.Artikel,
          this.ucLager.Lagerplatz);
        var query = serialSuchGenerator.GetQuery();
        // An empty query leaves the list cleared and skips the database steps. The status below
        // then reports zero entries.
        if (!string.IsNullOrEmpty(query))
        {
          // Suchergebnis ist die tabelle tempSerialSuch_BenutzerID hinterliegen
          dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tempSerialSuch_"+ user.BenutzerID);
          // A temporary table is visible only on the connection that created it. Adding the user
          // ID to its name separates users, and dropping it first replaces the previous result.
          dbConn.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS tempSerialSuch_"+ user.BenutzerID + " " + query);
          // The virtual list reads the materialised result from the temporary table, with "ID" as
          // the key column. Rows are then built on demand through vlvLagerobjekte_QueryItem.
          this.vlvLagerobjekte.Init(this.dbConn, $"SELECT * FROM tempSerialSuch_{user.BenutzerID}", "ID", 50);
        }
      }
      finally
      {
        // Runs even when building or running the query throws, so the progress bar never stays
        // open.
        ProgressDialogAsyncNew.Instance.DisposeProgressbar();
        try
        {
          // Gives the progress form up to ten rounds of message pumping with 100 ms pauses, about
          // one second at most. It stops early once the form is no longer valid, and any exception
          // here is swallowed.
          for (int i = 0; i < 10; i++)
          {
            Application.DoEvents(); if (!ProgressDialogAsyncNew.Instance.ProgressForm_IsValid)
              break; Thread.Sleep(100);
          }
        }
        catch { }
      }
      // Ergebnisstatus anzeigen.
      this.DisplayResultStatus(this.laResults, this.vlvLagerobjekte.Items.Count);
    }
    /// <summary>
    /// The three parts are joined with single spaces into the search box. For example, "A1", "C7"
    /// and "Z9" give "A1 C7 Z9". The text is set while isLoading is true, and the search then runs
    /// once with isLoading false.
    /// </summary>
    public void SucheBeginnen(string Serial, string Charge, string Zeichnungsnummer)
    {
      this.isLoading = true;
      this.tbSuchbegriff.Text = 
        string.Format("{0} {1} {2}", Serial, Charge, Zeichnungsnummer);

      if (this.tbSuchbegriff.Text == @" ")
      {
        this.tbSuchbegriff.Clear();
      }
      this.isLoading = false;
      this.SucheBeginnen();
    }
    /// <summary>
    /// Shows one known storage object without querying the temporary table. The list is cleared and
    /// a single row is built straight from the object's own values.
    /// </summary>
    public void SucheBeginnen(LagerEinzelobjekt leo)
    {
      this.SerialListView.Items.Clear();

      // ListViewItem.
      var lvi = new ListViewItem(new string[this.SerialListView.Columns.Count]);
      lvi.SubItems[this.chVTyp.Index].Text = SerialSuchOrt.Lager.Bezeichnung;
      // Reads the storage-location name and the storage-place name of the object's place in one
      // query.
      var row = this.dbConn.getSingleRow_Raw
        ("SELECT lo.aBez,lp.aBez FROM lagerort lo JOIN lagerplatz lp ON " +
        $"lp.LagerOrtID=lo.LagerOrtID WHERE LagerPlatzID={leo.LagerplatzID} LIMIT 1");
      // With no matching place, or fewer than two values, both location columns stay empty instead
      // of failing on the index.
      if (row == null || row.Count < 2)
      {
        lvi.SubItems[this.chVBeleg.Index].Text = "";
        lvi.SubItems[this.chVLagerplatz.Index].Text = "";
      }
      else
      {
        lvi.SubItems[this.chVBeleg.Index].Text = row[0].ToString();
        lvi.SubItems[this.chVLagerplatz.Index].Text = row[1].ToString();
      }
      lvi.SubItems[this.chVArtikel.Index].Text = this.dbConn.gettext($"SELECT aArtikelNummer FROM varianten WHERE VariantenID={leo.VariantenID}");
      lvi.SubItems[this.chVBez.Index].Text = leo.Bezeichnung;
      lvi.SubItems[this.chVZeichnungNr.Index].Text = leo.Zeichnungsnummer;
      lvi.SubItems[this.chVVersion.Index].Text = leo.Version;
      lvi.SubItems[this.chVSeriennr.Index].Text = leo.Serial;
      lvi.SubItems[this.chVChargennr.Index].Text = leo.Charge;
      lvi.SubItems[this.chVMenge.Index].Text = leo.Menge.NKSMinAnzeige();
      lvi.SubItems[this.chVHerstellung.Index].Text = leo.HerstellungsDatum == null ? "" : leo.HerstellungsDatum.Date.ToShortDateString();
      lvi.SubItems[this.chVEinkaufDatum.Index].Text = leo.EinkaufsDatum == null ? "" : leo.EinkaufsDatum.Date.ToShortDateString();
      lvi.SubItems[this.chVVerfall.Index].Text = leo.VerfallsDatum == null ? "" : leo.VerfallsDatum.Date.ToShortDateString();
      lvi.SubItems[this.chEKP.Index].Text = leo.EKP.ToString("n2");
      // As with rows from the search, Tag holds the object itself so that actions on the selection
      // can reach it.
      lvi.Tag = leo;
      this.SerialListView.Items.Add(lvi);
    }

    /// <summary>
    /// Die Orte, an denen gesucht wird, kommen in die Arrays.
    /// </summary>
    private void Suchorte()
    {
      // Clearing first means a place that has been unticked since the last search drops out. The
      // places are added in a fixed order, whatever order the boxes were ticked in.
      this.arraySuchOrte.Clear();

      if (this.cbBestellungen.Checked)
      {
        this.arraySuchOrte.Add(SerialSuchOrt.Einkaufsbelege);
      }
      if (this.cbAufträge.Checked)
      {
        this.arraySuchOrte.Add(SerialSuchOrt.Verkaufsbelege);
      }
      if (this.cbInventur.Checked)
      {
        this.arraySuchOrte.Add(SerialSuchOrt.Inventuren);
      }
      if (this.cbLager.Checked)
      {
        this.arraySuchOrte.Add(SerialSuchOrt.Lager);
      }
      if (this.cbStücklisten.Checked)
      {
        this.arraySuchOrte.Add(SerialSuchOrt.Stücklisten);
      }
      if (this.cbFertigungsaufträge.Checked)
      {
        this.arraySuchOrte.Add(SerialSuchOrt.Fertigungsaufträge);
      }
    }
    /// <summary>
    /// Ticks only Lager. CheckedChanged fires only on a real change, so with AutomatischeSuche on
    /// and isLoading false each changed box can start its own search.
    /// </summary>
    public void NurLagerSuche()
    {
      cbLager.Checked = true;
      cbInventur.Checked = false;
      cbAufträge.Checked = false;
      cbStücklisten.Checked = false;
      cbBestellungen.Checked = false;
      cbFertigungsaufträge.Checked = false;
    }
    #region ListView-Ereignisse

    /// <summary>
    /// Wird aufgrund der Spaltenanzahl in der ListView eigenständig geschrieben.
    /// Kümmert sich also um jede einzelne Spalte.
    /// </summary>
    /// <param name="lvi">An dieses ListView-Element wird das zurückgebrachte Objekt angefügt.</param>
    /// <param name="dr">Datenquelle zu dem Listview-Item.</param>
    private void vlvLagerobjekte_QueryItem(ListViewItem lvi, DataRecordEx dr)
    {
      // The row's typ column decides the record kind. Each branch below fills the item and
      // returns, and a typ that matches no branch leaves the item as it came in.
      var serialSuchOrt = SerialSuchOrt.GetByID(dr.GetInt16("typ"));
      // The user's language code is used to pick the matching text from the JSON-encoded unit
      // names in the Stücklisten and Belege branches.
      var iso = WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B;

      #region Lager
      if (serialSuchOrt == SerialSuchOrt.Lager)
      {
        var serialSuchErgebnisObjekt = new SuchergebnisObjekt();
        // The storage object is rebuilt from the row's columns, so each column read here must
        // exist in the query that SerialSuchGenerator produces for storage rows.
        var leo = new LagerEinzelobjekt(dr.GetInt32("VariantenID"), dr.GetInt32("Lagerplatz"));
        leo.Set_LeoID(dr.GetInt32("ID"));
        leo.Menge = dr.GetDecimal("Menge");
        leo.EinkaufsDatum = dr.GetZephirDate("Einkauf");
        leo.HerstellungsDatum = dr.GetZephirDate("Herstellung");
        leo.VerfallsDatum = dr.GetZephirDate("Verfall");
        leo.Serial = dr.GetString("aSerial");
        leo.Charge = dr.GetString("Charge");
        leo.Zeichnungsnummer = dr.GetString("ZeichnungNr");
        leo.Version = dr.GetString("aVersion");
        leo.EKP = dr.GetDecimal("Wert");
        leo.Bezeichnung = dr.GetString("Bezeichnung");
        leo.Bemerkungen = dr.GetNullsafeString("Bemerkung");
        leo.LieferantID = dr.GetNullsafeInt("LieferantID");
        leo.IstKBS = dr.GetBoolean("KBS");
        leo.HerstellerID = dr.GetNullsafeInt("HerstellerID");
        leo.FertigungsauftragpositionID = dr.GetNullsafeInt("FapID");
        leo.EKFaktorID = dr.GetNullsafeInt("FaktorID");
        leo.EinkaufpositionID = dr.GetNullsafeInt("eapID");
        leo.EinkaufsBelegID = dr.GetNullsafeInt("BelegID");
        leo.VerkaufskonsignationskundeID = dr.GetNullsafeInt("KundenID");
        // The versionhash column is read as a signed 64-bit value and reinterpreted as unsigned to
        // build the row locker for this object.
        leo.rowLocker = leo.CreateDataRowLocker((UInt64)dr.GetInt64("versionhash"));
        serialSuchErgebnisObjekt.Leo = leo;
        if (leo.Lagerplatz == null)
        {
          lvi.SubItems[this.chVBeleg.Index].Text = "";
          lvi.SubItems[this.chVLagerplatz.Index].Text = "";
        }
        else
        {
          // The location column shows the warehouse name, followed by the separator and the area
          // name only when the area has a non-empty name.
          lvi.SubItems[this.chVBeleg.Index].Text = leo.Lagerplatz.Lager.Bezeichnung +
          ((!string.IsNullOrEmpty(leo.Lagerplatz.LagerBereich.Bezeichnung)) ?
          Lager.Separator + leo.Lagerplatz.LagerBereich.Bezeichnung : "");
          lvi.SubItems[this.chVLagerplatz.Index].Text = leo.Lagerplatz.Bezeichnung;
        }

        lvi.SubItems[this.chVTyp.Index].Text = serialSuchOrt.Singular;
        lvi.SubItems[this.chVArtikel.Index].Text = dr.GetNullsafeString("ArtikelNummer");
        lvi.SubItems[this.chVBez.Index].Text = leo.Bezeichnung;
        lvi.SubItems[this.chVBez2.Index].Text = dr.GetNullsafeString("Bezeichnung2");
        lvi.SubItems[this.chVZeichnungNr.Index].Text = leo.Zeichnungsnummer;
        lvi.SubItems[this.chVVersion.Index].Text = leo.Version;
        lvi.SubItems[this.chVSeriennr.Index].Text = leo.Serial;
        lvi.SubItems[this.chVChargennr.Index].Text = leo.Charge;
        lvi.SubItems[this.chVMenge.Index].Text = leo.Menge.NKSMinAnzeige();
        lvi.SubItems[this.chVKunde.Index].Text = leo.VerkaufskonsignationKundenBezeichnung;
        lvi.SubItems[this.chVHerstellung.Index].Text = leo.HerstellungsDatum == null ? "" : leo.HerstellungsDatum.Date.ToShortDateString();
        lvi.SubItems[this.chVEinkaufDatum.Index].Text = leo.EinkaufsDatum == null ? "" : leo.EinkaufsDatum.Date.ToShortDateString();
        lvi.SubItems[this.chVVerfall.Index].Text = leo.VerfallsDatum == null ? "" : leo.VerfallsDatum.Date.ToShortDateString();
        lvi.SubItems[this.chEKP.Index].Text = leo.EKP.ToString("n2");
        // Tag holds the storage object, which is the same kind of value that
        // SucheBeginnen(LagerEinzelobjekt) stores.
        lvi.Tag = leo;
        return;
      }
      #endregion
      #region Fertigungsaufträge
      if (serialSuchOrt == SerialSuchOrt.Fertigungsaufträge)
      {
        var fertigungsObjekt = new FertigungsObjekt();
        // The find-place text joins the order type's short code with the order number from the Ort
        // column.
        fertigungsObjekt.FundOrtBez = 
          FertigungsauftragArt.GetByID(dr.GetNullsafeInt("Art")).Kürzel + dr.GetNullsafeInt("Ort").ToString();
        fertigungsObjekt.ArtikelID = dr.GetInt32("VariantenID");
        fertigungsObjekt.FundPositionBez = "";
        fertigungsObjekt.Artikelnummer = dr.GetString("Artikelnummer");
        fertigungsObjekt.Artikelbez = dr.GetString("Bezeichnung");
        fertigungsObjekt.Artikelbez2 = dr.GetString("Bezeichnung2");
        fertigungsObjekt.Zeichnungsnummer = dr.GetString("ZeichnungNr");
        fertigungsObjekt.Version = dr.GetString("aVersion");
        fertigungsObjekt.Serial = dr.GetString("aSerial");
        fertigungsObjekt.Charge = dr.GetString("Charge");
        fertigungsObjekt.Menge = dr.GetDecimal("Menge");
        fertigungsObjekt.FundOrt = SerialSuchOrt.Fertigungsaufträge;
        fertigungsObjekt.FEAuftragID = dr.GetNullsafeInt("ID");
        fertigungsObjekt.Datum = dr.GetZephirDate("Erstellung");
        fertigungsObjekt.LetzterPreis = dr.GetDecimal("EKP");
        var lagerplatzID = dr.GetNullsafeInt("LagerplatzID");
        // A storage place is looked up only for a valid ID. Otherwise it stays null.
        fertigungsObjekt.LagerPlatz = DatensatzToolkit.IsValidID(lagerplatzID) ? 
          LagerManager.GetLagerPlatz(lagerplatzID) : null;
        // The sign of the amount gives the direction. For example, -3 shows as Einlagerung with
        // amount 3, and 3 or 0 shows as Entnahme with amount 3 or 0.
        if (fertigungsObjekt.Menge < Decimal.Zero)
        {
          lvi.SubItems[this.chVTyp.Index].Text = Sprachtools.TranslateVar(serialSuchOrt.Singular) + " - " + Sprachtools.Translate("Einlagerung");
          lvi.SubItems[this.chVMenge.Index].Text = Decimal.Negate(fertigungsObjekt.Menge).NKSMinAnzeige();
        }
        else
        {
          lvi.SubItems[this.chVTyp.Index].Text = Sprachtools.TranslateVar(serialSuchOrt.Singular) + " - " + Sprachtools.Translate("Entnahme");
          lvi.SubItems[this.chVMenge.Index].Text = fertigungsObjekt.Menge.NKSMinAnzeige();
        }
        lvi.SubItems[this.chVBeleg.Index].Text = fertigungsObjekt.FundOrtBez;
        lvi.SubItems[this.chVLagerplatz.Index].Text = fertigungsObjekt.FundPositionBez;
        lvi.SubItems[this.chVArtikel.Index].Text = fertigungsObjekt.Artikelnummer;
        lvi.SubItems[this.chVBez.Index].Text = fertigungsObjekt.Artikelbez;
        lvi.SubItems[this.chVBez2.Index].Text = fertigungsObjekt.Artikelbez2;
        lvi.SubItems[this.chVZeichnungNr.Index].Text = "";
        lvi.SubItems[this.chVVersion.Index].Text = "";
        lvi.SubItems[this.chVSeriennr.Index].Text = fertigungsObjekt.Serial;
        lvi.SubItems[this.chVChargennr.Index].Text = fertigungsObjekt.Charge;
        // In this branch the creation date goes into the manufacturing column, and the
        // creation-date column is not written.
        lvi.SubItems[this.chVHerstellung.Index].Text = fertigungsObjekt.Datum == null ? "" : fertigungsObjekt.Datum.Date.ToShortDateString();
        lvi.SubItems[this.chVEinkaufDatum.Index].Text = "";
        lvi.SubItems[this.chVVerfall.Index].Text = "";
        lvi.SubItems[this.chEKP.Index].Text = fertigungsObjekt.LetzterPreis.ToString("n2");
        lvi.Tag = fertigungsObjekt;
        return;
      }
      #endregion
      #region Inventuren
      if (serialSuchOrt == SerialSuchOrt.Inventuren)
      {
        var inventurObjekt= new InventurObjekt();
        inventurObjekt.Serial = dr.GetString("aSerial");
        inventurObjekt.Charge = dr.GetString("Charge");
        inventurObjekt.Menge = dr.GetDecimal("Menge");
        inventurObjekt.ArtikelID = dr.GetInt32("VariantenID");
        inventurObjekt.Datum = dr.GetZephirDate("Erstellung");
        inventurObjekt.InventurID = dr.GetInt32("ID");
        inventurObjekt.FundOrtBez = dr.GetString("Ort");
        inventurObjekt.FundPositionBez = dr.GetString("Lagerplatz");
        inventurObjekt.Inventurwert = dr.GetDecimal("Wert");
        inventurObjekt.Artikelnummer = dr.GetString("Artikelnummer");
        inventurObjekt.Artikelbez = dr.GetString("Bezeichnung");
        inventurObjekt.Artikelbez2 = dr.GetString("Bezeichnung2");
        inventurObjekt.FundOrt = SerialSuchOrt.Inventuren;
        inventurObjekt.KundenBezeichnung = dr.GetString("kunde");
        inventurObjekt.LagerPlatz = LagerManager.GetLagerPlatz(dr.GetNullsafeInt("LagerplatzID"));
        inventurObjekt.LetzterPreis = dr.GetDecimal("EKP");
        lvi.SubItems[this.chVTyp.Index].Text = SerialSuchOrt.Inventuren.Singular;
        lvi.SubItems[this.chVBeleg.Index].Text = inventurObjekt.FundOrtBez;
        lvi.SubItems[this.chVLagerplatz.Index].Text = inventurObjekt.FundPositionBez;
        lvi.SubItems[this.chVArtikel.Index].Text = inventurObjekt.Artikelnummer;
        lvi.SubItems[this.chVBez.Index].Text = inventurObjekt.Artikelbez;
        lvi.SubItems[this.chVBez2.Index].Text = inventurObjekt.Artikelbez2;
        lvi.SubItems[this.chVZeichnungNr.Index].Text = "";
        lvi.SubItems[this.chVVersion.Index].Text = "";
        lvi.SubItems[this.chVSeriennr.Index].Text = inventurObjekt.Serial;
        lvi.SubItems[this.chVChargennr.Index].Text = inventurObjekt.Charge;
        lvi.SubItems[this.chVMenge.Index].Text = inventurObjekt.Menge.NKSMinAnzeige();
        lvi.SubItems[this.chVKunde.Index].Text = inventurObjekt.KundenBezeichnung;
        // The date is shown only when it is later than DateTime.MinValue, so a default date leaves
        // the cell empty.
        lvi.SubItems[this.chVErstellung.Index].Text = inventurObjekt.Datum != null && inventurObjekt.Datum.Date > DateTime.MinValue ? inventurObjekt.Datum.Date.ToShortDateString() : "";
        lvi.SubItems[this.chVEinkaufDatum.Index].Text = "";
        lvi.SubItems[this.chVVerfall.Index].Text = "";
        lvi.SubItems[this.chEKP.Index].Text = inventurObjekt.LetzterPreis.ToString("n2");
        lvi.Tag = inventurObjekt;
        return;
      }
      #endregion
      #region Stücklisten
      if (serialSuchOrt == SerialSuchOrt.Stücklisten)
      {
        var stücklistenObjekt = new StücklistenObjekt();
        stücklistenObjekt.Menge = dr.GetDecimal("Menge");
        stücklistenObjekt.Serial = dr.GetString("aSerial");
        stücklistenObjekt.Charge = dr.GetString("Charge");
        stücklistenObjekt.Einheit = new ZJson(iso, dr.GetString("Einheit")).GetString();
        stücklistenObjekt.Datum = dr.GetZephirDate("Erstellung");
        stücklistenObjekt.ArtikelID = dr.GetNullsafeInt("VariantenID");
        var lagerplatzID = dr.GetNullsafeInt("LagerplatzID");
        // A parts-list entry without a valid storage place falls back to the default warehouse
        // from the storage settings.
        if (DatensatzToolkit.IsValidID(lagerplatzID))
        {
          stücklistenObjekt.LagerPlatz = 
            LagerManager.GetLagerPlatz(lagerplatzID);
        }
        else
        {
          stücklistenObjekt.LagerPlatz = 
            LagerEinrichtung.GetEinrichtung().Standardlager;
        }
        stücklistenObjekt.FundOrt = SerialSuchOrt.Stücklisten;
        stücklistenObjekt.FundOrtBez = dr.GetString("Bezeichnung");
        stücklistenObjekt.StücklistenID = dr.GetInt32("ID");
        stücklistenObjekt.StücklistenObjektID = dr.GetInt32("ObjID");
        stücklistenObjekt.Artikelbez = dr.GetString("Bezeichnung");
        stücklistenObjekt.Artikelbez2 = dr.GetString("Bezeichnung2");
        stücklistenObjekt.Artikelnummer = dr.GetString("ArtikelNummer");
        stücklistenObjekt.LetzterPreis = dr.GetNullsafeDecimal("EKP");
        lvi.SubItems[this.chVTyp.Index].Text = SerialSuchOrt.Stücklisten.Singular;
        lvi.SubItems[this.chVBeleg.Index].Text = stücklistenObjekt.FundOrtBez;
        // FundPositionBez is never set in this branch, so the position column shows whatever the
        // object holds by default.
        lvi.SubItems[this.chVLagerplatz.Index].Text = stücklistenObjekt.FundPositionBez;
        lvi.SubItems[this.chVArtikel.Index].Text = stücklistenObjekt.Artikelnummer;
        lvi.SubItems[this.chVBez.Index].Text = stücklistenObjekt.Artikelbez;
        lvi.SubItems[this.chVBez2.Index].Text = stücklistenObjekt.Artikelbez2;
        lvi.SubItems[this.chVZeichnungNr.Index].Text = "";
        lvi.SubItems[this.chVVersion.Index].Text = "";
        lvi.SubItems[this.chVSeriennr.Index].Text = stücklistenObjekt.Serial;
        lvi.SubItems[this.chVChargennr.Index].Text = stücklistenObjekt.Charge;
        lvi.SubItems[this.chVMenge.Index].Text = stücklistenObjekt.Menge.NKSMinAnzeige();
        lvi.SubItems[this.chVKunde.Index].Text = "";
        lvi.SubItems[this.chVHerstellung.Index].Text = stücklistenObjekt.Datum == null ? "" : stücklistenObjekt.Datum.Date.ToShortDateString();
        lvi.SubItems[this.chVEinkaufDatum.Index].Text = "";
        lvi.SubItems[this.chVVerfall.Index].Text = "";
        lvi.SubItems[this.chEKP.Index].Text = stücklistenObjekt.LetzterPreis.ToString("n2");

        lvi.Tag = stücklistenObjekt;
        return;
      }
      #endregion
      #region Belege (Ver und Ein)
      // Sales and purchase documents share one branch. The find place taken from the row keeps the
      // two apart in the Typ column.
      if (serialSuchOrt == SerialSuchOrt.Verkaufsbelege || serialSuchOrt == SerialSuchOrt.Einkaufsbelege)
      {
        var hauptBelegObjekt = new HauptBelegObjekt();
        hauptBelegObjekt.Serial = dr.GetString("aSerial");
        hauptBelegObjekt.Charge = dr.GetString("Charge");
        hauptBelegObjekt.Zeichnungsnummer = dr.GetString("ZeichnungNr");
        hauptBelegObjekt.Version = dr.GetString("aVersion");
        hauptBelegObjekt.BelegID = dr.GetInt32("BelegID");
        hauptBelegObjekt.FundOrtBez = dr.GetString("Ort");
        // For documents the Lagerplatz column holds a number, which is shown as text in the
        // position column.
        hauptBelegObjekt.FundPositionBez = dr.GetInt32("Lagerplatz").ToString();
        hauptBelegObjekt.ArtikelID = dr.GetInt32("VariantenID");
        hauptBelegObjekt.Datum = dr.GetZephirDate("Erstellung");
        hauptBelegObjekt.Einheit = new ZJson(iso, dr.GetString("Einheit")).GetString();
        hauptBelegObjekt.Menge = dr.GetDecimal("Menge");
        hauptBelegObjekt.Artikelnummer = dr.GetString("ArtikelNummer");
        hauptBelegObjekt.Artikelbez = dr.GetString("Bezeichnung");
        hauptBelegObjekt.Artikelbez2 = dr.GetString("Bezeichnung2");
        hauptBelegObjekt.FundOrt = serialSuchOrt;
        hauptBelegObjekt.LetzterPreis = dr.GetDecimal("EKP");
        lvi.SubItems[this.chVTyp.Index].Text = serialSuchOrt.Singular;
        lvi.SubItems[this.chVBeleg.Index].Text = hauptBelegObjekt.FundOrtBez;
        lvi.SubItems[this.chVLagerplatz.Index].Text = hauptBelegObjekt.FundPositionBez;
        lvi.SubItems[this.chVArtikel.Index].Text = hauptBelegObjekt.Artikelnummer;
        lvi.SubItems[this.chVBez.Index].Text = hauptBelegObjekt.Artikelbez;
        lvi.SubItems[this.chVBez2.Index].Text = hauptBelegObjekt.Artikelbez2;
        lvi.SubItems[this.chVZeichnungNr.Index].Text = "";
        lvi.SubItems[this.chVVersion.Index].Text = "";
        lvi.SubItems[this.chVSeriennr.Index].Text = hauptBelegObjekt.Serial;
        lvi.SubItems[this.chVChargennr.Index].Text = hauptBelegObjekt.Charge;
        lvi.SubItems[this.chVMenge.Index].Text = hauptBelegObjekt.Menge.NKSMinAnzeige();
        lvi.SubItems[this.chVKunde.Index].Text = "";
        lvi.SubItems[this.chVErstellung.Index].Text = hauptBelegObjekt.Datum == null ? "" : hauptBelegObjekt.Datum.Date.ToShortDateString();
        lvi.SubItems[this.chVEinkaufDatum.Index].Text = "";
        lvi.SubItems[this.chVVerfall.Index].Text = "";
        lvi.SubItems[this.chEKP.Index].Text = hauptBelegObjekt.LetzterPreis.ToString("n2");
        lvi.Tag = hauptBelegObjekt;
        return;
      }
      #endregion
    }
    #endregion
    #region Control and other events

    /// <summary>
    /// The cast expects the panel to sit in a SerialSuchFormular. Under any other parent form the
    /// cast throws after the expansion has already happened.
    /// </summary>
    private void buErweitern_Click(object sender, System.EventArgs e)
    {
      this.Erweitern();
      ((SerialSuchFormular)this.ParentForm).MinimizeDialog();
    }

    /// <summary>
    /// Passes the expand button to the base class, which does the expanding.
    /// </summary>
    public override void Erweitern()
    {
      this.OnErweitern(this.buErweitern);
    }

    /// <summary>
    /// Settings
    /// </summary>
    private void buErwSuchEinst_Click(object sender, EventArgs e)
    {
      // The current start and automatic-search settings are copied into the dialog and read back
      // after it closes, whichever button closed it.
      using (var formErwDiag = new FormErweiterteEinstellungenDialog())
      {
        formErwDiag.SucheBeimStart = this.SucheBeimStart;
        formErwDiag.AutomatischeSuche = this.automatischeSuche;
        formErwDiag.ShowDialog(this);
        this.SucheBeimStart = formErwDiag.SucheBeimStart;
        this.automatischeSuche = formErwDiag.AutomatischeSuche;
      }
    }

    /// <summary>
    /// Typing in the search box goes to the base class's input handling instead of searching here
    /// directly.
    /// </summary>
    private void tbSerial_TextChanged(object sender, EventArgs e)
    {
      this.OnBenutzereingabe(sender, e);
    }

    private void tbCharge_TextChanged(object sender, System.EventArgs e)
    {
      this.OnBenutzereingabe(sender, e);
    }

    /// <summary>
    /// Lets the base panel put the cursor into the search box, for example when the panel is shown.
    /// </summary>
    public override void SuchfeldFokussieren()
    {
      this.tbSuchbegriff.Focus();
    }

    private void cobSuchart_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (this.AutomatischeSuche)
      {
        this.SucheBeginnen();
      }
    }
    private void dateVon_ContentChanged(object sender, EventArgs e)
    {
      if (this.AutomatischeSuche)
      {
        this.SucheBeginnen();
      }
    }
    private void dateBis_ContentChanged(object sender, EventArgs e)
    {
      if (this.AutomatischeSuche)
      {
        this.SucheBeginnen();
      }
    }

    /// <summary>
    /// Unlike the date and article handlers, this one also checks isLoading, so selecting the first
    /// entry in the constructor does not search.
    /// </summary>
    private void cobSuchort_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (!this.isLoading && this.AutomatischeSuche)
      {
        this.SucheBeginnen();
      }
    }
    /// <summary>
    /// Also called by the storage-place lambda in the constructor, so changing the place uses the
    /// same automatic-search rule as changing the article.
    /// </summary>
    private void ucArtikel_AuswahlGeändert(object sender, EventArgs e)
    {
      if (this.AutomatischeSuche)
      {
        this.SucheBeginnen();
      }
    }
    /// <summary>
    /// The status line shows the total when nothing is selected. For example, with 2 of 40 rows
    /// selected it reports 2 of 40.
    /// </summary>
    private void lvSerials_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (SerialListView.SelectedIndices.Count == 0)
      {
        this.laResults.Text = Sprachtools.Translate("Es wurden {0} Einträge gefunden.", this.SerialListView.Items.Count);
      }
      else
      {
        this.laResults.Text =
          Sprachtools.Translate("Es sind {0} von {1} Einträgen ausgewählt.",
          this.SerialListView.SelectedIndices.Count, this.SerialListView.Items.Count);
      }
    }
    /// <summary>
    /// Shared by all six place checkboxes. Every real change of a tick can start a search once
    /// loading is over.
    /// </summary>
    private void cb_CheckedChanged(object sender, EventArgs e)
    {
      if (!this.isLoading && this.AutomatischeSuche)
      {
        this.SucheBeginnen();
      }
    }
    private void lvSerials_MouseDown(object sender, MouseEventArgs e)
    {
      var serialSuchFormular = this.FindForm() as SerialSuchFormular;
      if (serialSuchFormular != null)
      {
        this.SerialListView.ContextMenu =
          serialSuchFormular.GetContextMenu(this.SerialListView.ContextMenu, this.SerialListView);
      }
    }
    /// <summary>
    /// On each mouse down the form is asked for a context menu, and is given the current one. The
    /// result replaces the list's menu, and without a SerialSuchFormular the menu stays unchanged.
    /// </summary>
    private void vlvLagerobjekte_MouseDown(object sender, MouseEventArgs e)
    {
      var serialSuchFormular = this.FindForm() as SerialSuchFormular;
      if (serialSuchFormular != null)
      {
        this.SerialListView.ContextMenu =
          serialSuchFormular.GetContextMenu(this.SerialListView.ContextMenu, this.SerialListView);
      }
    }
    #endregion

    /// <summary>
    /// Die verwendeten Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Managed components such as the timers are disposed only on an explicit Dispose, not during
      // finalization.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion
    #region Vom Komponenten-Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SerialSuchPanel));
      this.timer = new System.Windows.Forms.Timer(this.components);
      this.timerChecklistBox = new System.Windows.Forms.Timer(this.components);
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.vlvLagerobjekte = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
      this.chVTyp = new System.Windows.Forms.ColumnHeader();
      this.chVBeleg = new System.Windows.Forms.ColumnHeader();
      this.chVLagerplatz = new System.Windows.Forms.ColumnHeader();
      this.chVArtikel = new System.Windows.Forms.ColumnHeader();
      this.chVBez = new System.Windows.Forms.ColumnHeader();
      this.chVBez2 = new System.Windows.Forms.ColumnHeader();
      this.chVZeichnungNr = new System.Windows.Forms.ColumnHeader();
      this.chVVersion = new System.Windows.Forms.ColumnHeader();
      this.chVSeriennr = new System.Windows.Forms.ColumnHeader();
      this.chVChargennr = new System.Windows.Forms.ColumnHeader();
      this.chVMenge = new System.Windows.Forms.ColumnHeader();
      this.chVErstellung = new System.Windows.Forms.ColumnHeader();
      this.chVEinkaufDatum = new System.Windows.Forms.ColumnHeader();
      this.chVHerstellung = new System.Windows.Forms.ColumnHeader();
      this.chVVerfall = new System.Windows.Forms.ColumnHeader();
      this.chVKunde = new System.Windows.Forms.ColumnHeader();
      this.chEKP = new System.Windows.Forms.ColumnHeader();
      this.gbSuche = new System.Windows.Forms.GroupBox();
      this.buErwSuchEinst = new WindowsControlLibrary.BaseControls.ZephirButton();
      this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.zephirComboBox1 = new WindowsControlLibrary.BaseControls.ZephirComboBox();
      this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.ucLager = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
      this.cbFertigungsaufträge = new System.Windows.Forms.CheckBox();
      this.cbStücklisten = new System.Windows.Forms.CheckBox();
      this.cbLager = new System.Windows.Forms.CheckBox();
      this.cbInventur = new System.Windows.Forms.CheckBox();
      this.cbAufträge = new System.Windows.Forms.CheckBox();
      this.cbBestellungen = new System.Windows.Forms.CheckBox();
      this.cobSuchort = new WindowsControlLibrary.BaseControls.ZephirComboBox();
      this.laResults = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
      this.lbNurArtikel = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.ucArtikel = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
      this.tbSuchbegriff = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.buErweitern = new WindowsControlLibrary.BaseControls.ZephirButton();
      this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
      this.groupBox2.SuspendLayout();
      this.gbSuche.SuspendLayout();
      this.SuspendLayout();
      // 
      // timer
      // 
      this.timer.Interval = 500;
      // 
      // timerChecklistBox
      // 
      this.timerChecklistBox.Interval = 50;
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.vlvLagerobjekte);
      this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox2.Location = new System.Drawing.Point(0, 152);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(840, 248);
      this.groupBox2.TabIndex = 1;
      this.groupBox2.TabStop = false;
      // 
      // vlvLagerobjekte
      // 
      this.vlvLagerobjekte.AllowColumnReorder = true;
      this.vlvLagerobjekte.BackColor = System.Drawing.SystemColors.Window;
      this.vlvLagerobjekte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chVTyp,
            this.chVBeleg,
            this.chVLagerplatz,
            this.chVArtikel,
            this.chVBez,
            this.chVBez2,
            this.chVZeichnungNr,
            this.chVVersion,
            this.chVSeriennr,
            this.chVChargennr,
            this.chVMenge,
            this.chVErstellung,
            this.chVEinkaufDatum,
            this.chVHerstellung,
            this.chVVerfall,
            this.chVKunde,
            this.chEKP});
      this.vlvLagerobjekte.Dock = System.Windows.Forms.DockStyle.Fill;
      this.vlvLagerobjekte.ForeColor = System.Drawing.SystemColors.ControlText;
      this.vlvLagerobjekte.HideSelection = false;
      this.vlvLagerobjekte.Location = new System.Drawing.Point(3, 17);
      this.vlvLagerobjekte.Name = "vlvLagerobjekte";
      this.vlvLagerobjekte.Protected = false;
      this.vlvLagerobjekte.RecoverBackgroundColor = System.Drawing.Color.Empty;
      this.vlvLagerobjekte.RecoverConditions = new bool[5];
      this.vlvLagerobjekte.RecoverIndexes = new int[] {
        -1,
        -1};
      this.vlvLagerobjekte.RecoverText = "";
      this.vlvLagerobjekte.SekundärSortierung = null;
      this.vlvLagerobjekte.Size = new System.Drawing.Size(834, 228);
      this.vlvLagerobjekte.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.vlvLagerobjekte.SpalteAnpassen = true;
      this.vlvLagerobjekte.SpaltenGeschützt = new int[17];
      this.vlvLagerobjekte.TabIndex = 3;
      this.vlvLagerobjekte.UseCompatibleStateImageBehavior = false;
      this.vlvLagerobjekte.View = System.Windows.Forms.View.Details;
      this.vlvLagerobjekte.ZweiteSortierungZulassen = true;
      this.vlvLagerobjekte.MouseDown += new System.Windows.Forms.MouseEventHandler(this.vlvLagerobjekte_MouseDown);
      // 
      // chVTyp
      // 
      this.chVTyp.Text = "Typ";
      // 
      // chVBeleg
      // 
      this.chVBeleg.Text = "Ort/Beleg";
      // 
      // chVLagerplatz
      // 
      this.chVLagerplatz.Text = "Lagerplatz/Pos.";
      // 
      // chVArtikel
      // 
      this.chVArtikel.Text = "Art.-Nr.";
      // 
      // chVBez
      // 
      this.chVBez.Text = "Bezeichnung";
      // 
      // chVBez2
      // 
      this.chVBez2.Text = "Bezeichnung 2";
      this.chVBez2.Width = 116;
      // 
      // chVZeichnungNr
      // 
      this.chVZeichnungNr.Text = "Zeichnungsnummer";
      // 
      // chVVersion
      // 
      this.chVVersion.Text = "Version";
      // 
      // chVSeriennr
      // 
      this.chVSeriennr.Text = "Seriennummer";
      // 
      // chVChargennr
      // 
      this.chVChargennr.Text = "Chargennummer";
      // 
      // chVMenge
      // 
      this.chVMenge.Text = "Menge";
      // 
      // chVErstellung
      // 
      this.chVErstellung.Text = "Erstellungsdatum";
      // 
      // chVEinkaufDatum
      // 
      this.chVEinkaufDatum.Text = "Einkaufsdatum";
      // 
      // chVHerstellung
      // 
      this.chVHerstellung.Text = "Herstellung";
      // 
      // chVVerfall
      // 
      this.chVVerfall.Text = "Verfall";
      // 
      // chVKunde
      // 
      this.chVKunde.Text = "Kunde";
      // 
      // chEKP
      // 
      this.chEKP.Text = "EK-Preis";
      this.chEKP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // gbSuche
      // 
      this.gbSuche.Controls.Add(this.buErwSuchEinst);
      this.gbSuche.Controls.Add(this.zephirLabel2);
      this.gbSuche.Controls.Add(this.zephirComboBox1);
      this.gbSuche.Controls.Add(this.zephirLabel1);
      this.gbSuche.Controls.Add(this.ucLager);
      this.gbSuche.Controls.Add(this.cbFertigungsaufträge);
      this.gbSuche.Controls.Add(this.cbStücklisten);
      this.gbSuche.Controls.Add(this.cbLager);
      this.gbSuche.Controls.Add(this.cbInventur);
      this.gbSuche.Controls.Add(this.cbAufträge);
      this.gbSuche.Controls.Add(this.cbBestellungen);
      this.gbSuche.Controls.Add(this.cobSuchort);
      this.gbSuche.Controls.Add(this.laResults);
      this.gbSuche.Controls.Add(this.dateVon);
      this.gbSuche.Controls.Add(this.lbNurArtikel);
      this.gbSuche.Controls.Add(this.ucArtikel);
      this.gbSuche.Controls.Add(this.tbSuchbegriff);
      this.gbSuche.Controls.Add(this.buErweitern);
      this.gbSuche.Controls.Add(this.label1);
      this.gbSuche.Controls.Add(this.label3);
      this.gbSuche.Controls.Add(this.label4);
      this.gbSuche.Controls.Add(this.dateBis);
      this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
      this.gbSuche.Location = new System.Drawing.Point(0, 0);
      this.gbSuche.Name = "gbSuche";
      this.gbSuche.Size = new System.Drawing.Size(840, 152);
      this.gbSuche.TabIndex = 0;
      this.gbSuche.TabStop = false;
      this.gbSuche.Text = "Suche";
      // 
      // buErwSuchEinst
      // 
      this.buErwSuchEinst.Image = ((System.Drawing.Image)(resources.GetObject("buErwSuchEinst.Image")));
      this.buErwSuchEinst.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.buErwSuchEinst.Location = new System.Drawing.Point(790, 20);
      this.buErwSuchEinst.Name = "buErwSuchEinst";
      this.buErwSuchEinst.Size = new System.Drawing.Size(29, 29);
      this.buErwSuchEinst.TabIndex = 15;
      this.buErwSuchEinst.UseVisualStyleBackColor = true;
      this.buErwSuchEinst.Click += new System.EventHandler(this.buErwSuchEinst_Click);
      // 
      // zephirLabel2
      // 
      this.zephirLabel2.Location = new System.Drawing.Point(459, 84);
      this.zephirLabel2.Name = "zephirLabel2";
      this.zephirLabel2.Size = new System.Drawing.Size(68, 23);
      this.zephirLabel2.TabIndex = 14;
      this.zephirLabel2.Text = "Lagerplatz";
      this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // zephirComboBox1
      // 
      this.zephirComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.zephirComboBox1.Location = new System.Drawing.Point(533, 84);
      this.zephirComboBox1.Name = "zephirComboBox1";
      this.zephirComboBox1.SelectedID = 0;
      this.zephirComboBox1.Size = new System.Drawing.Size(286, 23);
      this.zephirComboBox1.TabIndex = 13;
      // 
      // zephirLabel1
      // 
      this.zephirLabel1.Location = new System.Drawing.Point(459, 54);
      this.zephirLabel1.Name = "zephirLabel1";
      this.zephirLabel1.Size = new System.Drawing.Size(42, 21);
      this.zephirLabel1.TabIndex = 12;
      this.zephirLabel1.Text = "Lager";
      this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ucLager
      // 
      this.ucLager.LagerAuswahlAusInventur = false;
      this.ucLager.Location = new System.Drawing.Point(533, 54);
      this.ucLager.Name = "ucLager";
      this.ucLager.Size = new System.Drawing.Size(286, 21);
      this.ucLager.TabIndex = 11;
      // 
      // cbFertigungsaufträge
      // 
      this.cbFertigungsaufträge.AutoSize = true;
      this.cbFertigungsaufträge.Location = new System.Drawing.Point(210, 108);
      this.cbFertigungsaufträge.Name = "cbFertigungsaufträge";
      this.cbFertigungsaufträge.Size = new System.Drawing.Size(130, 19);
      this.cbFertigungsaufträge.TabIndex = 8;
      this.cbFertigungsaufträge.Text = "Fertigungsaufträge";
      this.cbFertigungsaufträge.UseVisualStyleBackColor = true;
      this.cbFertigungsaufträge.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
      // 
      // cbStücklisten
      // 
      this.cbStücklisten.AutoSize = true;
      this.cbStücklisten.Location = new System.Drawing.Point(210, 83);
      this.cbStücklisten.Name = "cbStücklisten";
      this.cbStücklisten.Size = new System.Drawing.Size(86, 19);
      this.cbStücklisten.TabIndex = 7;
      this.cbStücklisten.Text = "Stücklisten";
      this.cbStücklisten.UseVisualStyleBackColor = true;
      this.cbStücklisten.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
      // 
      // cbLager
      // 
      this.cbLager.AutoSize = true;
      this.cbLager.Location = new System.Drawing.Point(124, 108);
      this.cbLager.Name = "cbLager";
      this.cbLager.Size = new System.Drawing.Size(58, 19);
      this.cbLager.TabIndex = 6;
      this.cbLager.Text = "Lager";
      this.cbLager.UseVisualStyleBackColor = true;
      this.cbLager.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
      // 
      // cbInventur
      // 
      this.cbInventur.AutoSize = true;
      this.cbInventur.Location = new System.Drawing.Point(124, 83);
      this.cbInventur.Name = "cbInventur";
      this.cbInventur.Size = new System.Drawing.Size(69, 19);
      this.cbInventur.TabIndex = 5;
      this.cbInventur.Text = "Inventur";
      this.cbInventur.UseVisualStyleBackColor = true;
      this.cbInventur.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
      // 
      // cbAufträge
      // 
      this.cbAufträge.AutoSize = true;
      this.cbAufträge.Location = new System.Drawing.Point(19, 108);
      this.cbAufträge.Name = "cbAufträge";
      this.cbAufträge.Size = new System.Drawing.Size(71, 19);
      this.cbAufträge.TabIndex = 4;
      this.cbAufträge.Text = "Aufträge";
      this.cbAufträge.UseVisualStyleBackColor = true;
      this.cbAufträge.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
      // 
      // cbBestellungen
      // 
      this.cbBestellungen.AutoSize = true;
      this.cbBestellungen.Location = new System.Drawing.Point(19, 83);
      this.cbBestellungen.Name = "cbBestellungen";
      this.cbBestellungen.Size = new System.Drawing.Size(99, 19);
      this.cbBestellungen.TabIndex = 3;
      this.cbBestellungen.Text = "Bestellungen";
      this.cbBestellungen.UseVisualStyleBackColor = true;
      this.cbBestellungen.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
      // 
      // cobSuchort
      // 
      this.cobSuchort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cobSuchort.Location = new System.Drawing.Point(304, 24);
      this.cobSuchort.Name = "cobSuchort";
      this.cobSuchort.SelectedID = 0;
      this.cobSuchort.Size = new System.Drawing.Size(136, 23);
      this.cobSuchort.TabIndex = 1;
      this.cobSuchort.SelectedIndexChanged += new System.EventHandler(this.cobSuchort_SelectedIndexChanged);
      // 
      // laResults
      // 
      this.laResults.Location = new System.Drawing.Point(4, 126);
      this.laResults.Name = "laResults";
      this.laResults.Size = new System.Drawing.Size(359, 19);
      this.laResults.TabIndex = 9;
      this.laResults.Text = "<results>";
      this.laResults.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // dateVon
      // 
      this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.dateVon.Location = new System.Drawing.Point(533, 24);
      this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dateVon.MinDate = new System.DateTime(((long)(0)));
      this.dateVon.Name = "dateVon";
      this.dateVon.Size = new System.Drawing.Size(88, 21);
      this.dateVon.TabIndex = 9;
      this.dateVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
      this.dateVon.Uhrzeitmöglich = false;
      this.dateVon.ContentChanged += new System.EventHandler(this.dateVon_ContentChanged);
      // 
      // lbNurArtikel
      // 
      this.lbNurArtikel.Location = new System.Drawing.Point(8, 54);
      this.lbNurArtikel.Name = "lbNurArtikel";
      this.lbNurArtikel.Size = new System.Drawing.Size(72, 21);
      this.lbNurArtikel.TabIndex = 3;
      this.lbNurArtikel.Text = "Artikel";
      this.lbNurArtikel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ucArtikel
      // 
      this.ucArtikel.Artikel = null;
      this.ucArtikel.ArtikelNummer = "";
      this.ucArtikel.ArtikelValidieren = true;
      this.ucArtikel.Location = new System.Drawing.Point(104, 54);
      this.ucArtikel.Name = "ucArtikel";
      this.ucArtikel.Size = new System.Drawing.Size(336, 21);
      this.ucArtikel.TabIndex = 2;
      this.ucArtikel.AuswahlGeändert += new System.EventHandler(this.ucArtikel_AuswahlGeändert);
      // 
      // tbSuchbegriff
      // 
      this.tbSuchbegriff.BackColor = System.Drawing.SystemColors.Window;
      this.tbSuchbegriff.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbSuchbegriff.Location = new System.Drawing.Point(104, 24);
      this.tbSuchbegriff.MaxLength = 32767;
      this.tbSuchbegriff.Name = "tbSuchbegriff";
      this.tbSuchbegriff.Size = new System.Drawing.Size(192, 21);
      this.tbSuchbegriff.TabIndex = 0;
      this.tbSuchbegriff.TextChanged += new System.EventHandler(this.tbSerial_TextChanged);
      // 
      // buErweitern
      // 
      this.buErweitern.Location = new System.Drawing.Point(368, 122);
      this.buErweitern.Name = "buErweitern";
      this.buErweitern.Size = new System.Drawing.Size(72, 23);
      this.buErweitern.TabIndex = 8;
      this.buErweitern.Text = "Erweitern";
      this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(8, 18);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(96, 32);
      this.label1.TabIndex = 0;
      this.label1.Text = "Serial/Charge/ Zeichnungs-Nr.";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(459, 24);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(67, 21);
      this.label3.TabIndex = 4;
      this.label3.Text = "Datum von";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(623, 24);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(38, 21);
      this.label4.TabIndex = 4;
      this.label4.Text = "bis";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // dateBis
      // 
      this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.dateBis.Location = new System.Drawing.Point(664, 24);
      this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dateBis.MinDate = new System.DateTime(((long)(0)));
      this.dateBis.Name = "dateBis";
      this.dateBis.Size = new System.Drawing.Size(88, 21);
      this.dateBis.TabIndex = 10;
      this.dateBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
      this.dateBis.Uhrzeitmöglich = false;
      this.dateBis.ContentChanged += new System.EventHandler(this.dateBis_ContentChanged);
      // 
      // SerialSuchPanel
      // 
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.gbSuche);
      this.Name = "SerialSuchPanel";
      this.Size = new System.Drawing.Size(840, 400);
      this.groupBox2.ResumeLayout(false);
      this.gbSuche.ResumeLayout(false);
      this.gbSuche.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
