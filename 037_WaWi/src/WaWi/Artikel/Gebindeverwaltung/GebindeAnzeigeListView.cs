/*
 * Shows one article variant's Gebinde records in a virtual, editable list, with each record's
 * definition, carrier variant and storage place read from the database. Init() builds the columns
 * in code and subscribes the edit events, and Init(Artikel) stores the article and prepares the
 * Menge column. FillListView clears the list, may insert the base class's new-item row first,
 * hands the query to the base class and then restores the saved sort. The base class raises
 * QueryItem with loaded records, which GebindeQueryItem turns into cell texts, while
 * UpdateGebindeLvi rewrites one existing row from a Gebinde object.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.SpecialControls;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Artikel.Gebindeverwaltung
{
    using Artikel = WaWi.Artikel.Artikelstamm.Artikel;

    public class GebindeAnzeigeListView : EditableVirtualListView
    {
        /// <summary>
        /// These headers are created only in SpaltenFestlegen. Until Init() has run they are null,
        /// and every .Index lookup in this class would throw.
        /// </summary>
        private ColumnHeader chBreite;
        private ColumnHeader chHöhe;
        private ColumnHeader chGebindenummer;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chLänge;
        private ColumnHeader chLagerBezeichnung;
        private ColumnHeader chLagerNummer;
        private ColumnHeader chMenge;
        private ColumnHeader chGebindeträger;
        private ColumnHeader chÜbermenge;
        private ColumnHeader chGebindeeinheit;
        private ColumnHeader chKapazität;
        private ColumnHeader chTyp;
        private ColumnHeader chSeriennummerGebindeArtikel;
        private ColumnHeader chChargennummerGebindeArtikel;
        private ColumnHeader chSeriennummerGebindeTräger;
        private ColumnHeader chChargennummerGebindeTräger;
        private ColumnHeader chZeichnungsnummerGebindeArtikel;
        private ColumnHeader chZeichnungsnummerGebindeTräger;
        #region Felder

        /// <summary>
        /// Its VariantenID filters the query. It stays null until Init(Artikel), and FillListView
        /// then leaves the list empty.
        /// </summary>
        Artikel aktArtikel;
        bool archiv;
        private System.ComponentModel.IContainer components;

        #endregion Felder

        #region Properties

        /// <summary>
        /// The hosting control sets this from its archive checkbox just before it calls
        /// FillListView.
        /// </summary>
        public bool Archiv
        {
            set { archiv = value; }
            get { return archiv; }
        }



        #endregion Properties

        #region Konstruktor
        /// <summary>
        /// Without a current user, no connection is taken and QueryItem is not hooked, so loaded
        /// records would never become cell texts.
        /// </summary>
        public GebindeAnzeigeListView()
        {
            InitializeComponent();
            if (User.Current == null) return;
            this.user = User.Current;
            this.dbConn = user.Datenbankverbindung;
            // This subscription links the base class's record loading to GebindeQueryItem.
            this.QueryItem += new QueryItemHandler(GebindeQueryItem);
        }

        #endregion Konstruktor

        #region Methoden

        public void FillListView()
        {
            // Clearing first means a reload, such as after the archive checkbox changes, starts
            // from an empty list.
            this.Items.ClearALL();
            if (this.aktArtikel == null)
                return;
            // The new-item row is offered only when the list is editable and the Hinzufügen
            // command is allowed. The ListView == null test keeps the item from being inserted
            // while it still belongs to a list view, which WinForms rejects.
            if (!this.Protected && CanExecuteCommand(ControlCommand.Hinzufügen) && this.NeuItem.ListView == null)
            {
                this.Items.Insert(0, this.NeuItem);
                UpdateCheckBoxVerdecker();
            }
            LadeGebinde();
            // The connection is read again from User.Current here, not from the dbConn field set
            // in the constructor.
            Load_CustomSortColumn(User.Current.Datenbankverbindung, true);
        }

        public void Init()
        {
            // This should run once per instance: each call adds another 19 columns and subscribes
            // the three edit handlers again.
            if (User.Current == null) return;
            SpaltenFestlegen();
            this.AllowColumnReorder = true;
            this.FullRowSelect = true;
            this.GridLines = true;
            this.HideSelection = false;
            this.VirtualItemActivateAktion = VirtualItemActivateAktion.Keine;
            this.UseCompatibleStateImageBehavior = false;
            this.View = System.Windows.Forms.View.Details;
            this.ItemLöschen += new VirtualListViewEditEventHandler(GebindeAnzeigeListView_ItemLöschen);
            this.ItemHinzufügen += new VirtualListViewEditEventHandler(GebindeAnzeigeListView_ItemHinzufügen);
            this.ItemBearbeiten += new VirtualListViewEditEventHandler(GebindeAnzeigeListView_ItemBearbeiten);
        }

        public void Init(Artikel artikel)
        {
            // Requires Init() first, because chMenge is null before SpaltenFestlegen runs. Given
            // the column order set there, chMenge.Index is 2, so entry 2 of SpaltenGeschützt is
            // set to 0 after the column is shown.
            this.aktArtikel = artikel;
            ShowColumn(chMenge);
            this.SpaltenGeschützt[chMenge.Index] = 0;
        }

        /// <summary>
        /// Lade alle Gebinde aus der Datenbank.
        /// </summary>
        public void LadeGebinde()
        {
            // Joins each Gebinde to its definition, then the definition's FolgeArtikel and that
            // article's variant, whose aBez becomes the carrier text. It also joins storage place,
            // area and location, whose combined number and name return as LagerNummer and
            // LagerBezeichnung. Because WHERE tests gd.VariantenID, rows without a definition drop
            // out despite the LEFT JOIN, and rows with a FapID are excluded. aktArtikel must be
            // set; FillListView checks this before calling.
            string query = "SELECT g.aGebindenummer, g.aBezeichnung, g.fpMenge," + 
                                 "v.aBez, gd.aEinheitGebinde, gd.bUebermenge, gd.fpKapazitaet, g.fpLaenge, g.fpBreite, g.fpHoehe, g.bArchiv," + Lager.GetLagerNummerQuery("lo", "lb", "lp", "LagerNummer") + "," + Lager.GetLagerBezQuery("lo", "lb", "lp","LagerBezeichnung") +
                                 ", g.fpMengeWE,g.fpLaengeWE, g.fpBreiteWE, g.fpHoeheWE,g.GebindeID " +
                           "FROM gebinde g " +
                           "LEFT JOIN gebindedefinition gd ON g.GebindedefinitionID = gd.GebindedefinitionID " + 
                           "LEFT JOIN folgeartikel fa ON fa.FolgeArtikel = gd.FolgeArtikel " + 
                           "LEFT JOIN varianten v ON fa.FolgeArtikelID = v.VariantenID " +
                           "LEFT JOIN Lagerplatz lp ON lp.LagerplatzID = g.LagerplatzID " + 
                           "LEFT JOIN Lagerbereich lb ON lp.LagerBereichID = lb.LagerBereichID  LEFT JOIN LagerOrt lo ON lb.LagerOrtID = lo.LagerOrtID " +
                           "WHERE gd.VariantenID = " + aktArtikel.VariantenID.ToString() + " AND g.FapID IS NULL";
            // Only the query and key column are handed over here. Rows get their texts later, when
            // the base class raises QueryItem.
            base.Init(this.dbConn, query, "GebindeID", 100);
        }

        /// <summary>
        /// Maps one loaded record onto one row's cells using the aliases from LadeGebinde. Each
        /// measurement joins its value, formatted by NKSMinAnzeige, with the unit found by the
        /// matching WE id column; for example, fpLaenge pairs with fpLaengeWE. Only aBez and the
        /// two Lager columns use null-safe reads, matching the joins that can leave them NULL. The
        /// serial, batch and drawing-number cells are not written here.
        /// </summary>
        void GebindeQueryItem(ListViewItem lvi, DataRecordEx dr)
        {
            lvi.SubItems[chGebindenummer.Index].Text = dr.GetString("aGebindenummer");
            lvi.SubItems[chBezeichnung.Index].Text = dr.GetString("aBezeichnung");
            lvi.SubItems[chMenge.Index].Text = Format.NKSMinAnzeige(dr.GetDecimal("fpMenge")) + " " + EinheitenTabelle.GetEinheitByID(dr.GetInt32("fpMengeWE"));
            lvi.SubItems[chGebindeeinheit.Index].Text = dr.GetString("aEinheitGebinde");
            lvi.SubItems[chGebindeträger.Index].Text = dr.GetNullsafeString("aBez");
            lvi.SubItems[chÜbermenge.Index].Text = dr.GetBoolean("bUebermenge") ? Sprachtools.S_Ja : Sprachtools.S_Nein;
            lvi.SubItems[chKapazität.Index].Text = Format.NKSMinAnzeige(dr.GetDecimal("fpKapazitaet"));
            lvi.SubItems[chLänge.Index].Text = Format.NKSMinAnzeige(dr.GetDecimal("fpLaenge")) + " " + EinheitenTabelle.GetEinheitByID(dr.GetInt32("fpLaengeWE"));
            lvi.SubItems[chBreite.Index].Text = Format.NKSMinAnzeige(dr.GetDecimal("fpBreite")) + " " + EinheitenTabelle.GetEinheitByID(dr.GetInt32("fpBreiteWE"));
            lvi.SubItems[chHöhe.Index].Text = Format.NKSMinAnzeige(dr.GetDecimal("fpHoehe")) + " " + EinheitenTabelle.GetEinheitByID(dr.GetInt32("fpHoeheWE"));
            lvi.SubItems[chLagerNummer.Index].Text = dr.GetNullsafeString("LagerNummer");
            lvi.SubItems[chLagerBezeichnung.Index].Text = dr.GetNullsafeString("LagerBezeichnung");
            // bArchiv picks the translated type text, the same rule UpdateGebindeLvi applies.
            if (dr.GetBoolean("bArchiv"))
                lvi.SubItems[chTyp.Index].Text = Sprachtools.Translate("Archiv");
            else
                lvi.SubItems[chTyp.Index].Text = Sprachtools.Translate("Gebinde");

        }

        /// <summary>
        /// Creates all 19 headers, gives them translated captions and some widths, adds them in one
        /// AddRange call and then gives the base class their value types. Headers without a width
        /// keep the WinForms default.
        /// </summary>
        private void SpaltenFestlegen()
        {
            this.chGebindenummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chGebindeträger = new System.Windows.Forms.ColumnHeader();
            this.chGebindeeinheit = new System.Windows.Forms.ColumnHeader();
            this.chÜbermenge = new System.Windows.Forms.ColumnHeader();
            this.chKapazität = new System.Windows.Forms.ColumnHeader();
            this.chLänge = new System.Windows.Forms.ColumnHeader();
            this.chBreite = new System.Windows.Forms.ColumnHeader();
            this.chHöhe = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chLagerNummer = new System.Windows.Forms.ColumnHeader();
            this.chLagerBezeichnung = new System.Windows.Forms.ColumnHeader();

            // 
            // chSeriennummerGebindeArtikel
            // 
            this.chSeriennummerGebindeArtikel = new System.Windows.Forms.ColumnHeader();
            // 
            // chChargennummerGebindeArtikel
            // 
            this.chChargennummerGebindeArtikel = new System.Windows.Forms.ColumnHeader();
            // 
            // chSeriennummerGebindeTräger
            // 
            this.chSeriennummerGebindeTräger = new System.Windows.Forms.ColumnHeader();
            // 
            // chChargennummerGebindeTräger
            // 
            this.chChargennummerGebindeTräger = new System.Windows.Forms.ColumnHeader();
            // 
            // chZeichnungsnummerGebindeArtikel
            // 
            this.chZeichnungsnummerGebindeArtikel = new System.Windows.Forms.ColumnHeader();
            // 
            // chZeichnungsnummerGebindeTräger
            // 
            this.chZeichnungsnummerGebindeTräger = new System.Windows.Forms.ColumnHeader();
            // 
            // chGebindenummer
            // 
            this.chGebindenummer.Text = Sprachtools.Translate("Gebindenr.");
            this.chGebindenummer.Width = 120;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
            this.chBezeichnung.Width = 100;
            // 
            // chMenge
            // 
            this.chMenge.Text = Sprachtools.Translate("Menge in Lagereinheit");
            // 
            // chGebindeeinheit
            // 
            this.chGebindeeinheit.Text = Sprachtools.Translate("Gebindeeinheit");
            // 
            // chGebindeträger
            // 
            this.chGebindeträger.Text = Sprachtools.Translate("Gebindeträger");
            // 
            // chÜbermenge
            // 
            this.chÜbermenge.Text = Sprachtools.Translate("Übermenge");
            // 
            // chKapazität
            // 
            this.chKapazität.Text = Sprachtools.Translate("Kapazität");
            // 
            // chLänge
            // 
            this.chLänge.Text = Sprachtools.Translate("Länge");
            // 
            // chBreite
            // 
            this.chBreite.Text = Sprachtools.Translate("Breite");
            // 
            // chHöhe
            // 
            this.chHöhe.Text = Sprachtools.Translate("Höhe");
            // 
            // chTyp
            // 
            this.chTyp.Text = Sprachtools.Translate("Typ");
            this.chTyp.Width = 120;
            // 
            // chLagerNummer
            // 
            this.chLagerNummer.Text = Sprachtools.Translate("Lager-Nr.");
            this.chLagerNummer.Width = 60;
            // 
            // chLagerBezeichnung
            // 
            this.chLagerBezeichnung.Text = Sprachtools.Translate("Lager");
            this.chLagerBezeichnung.Width = 150;
            // 
            // chSeriennummerGebindeArtikel
            // 
            this.chSeriennummerGebindeArtikel.Text = Sprachtools.Translate("Art.-SNr.");
            this.chSeriennummerGebindeArtikel.Width = 100;
            // 
            // chChargennummerGebindeArtikel
            // 
            this.chChargennummerGebindeArtikel.Text = Sprachtools.Translate("Art.-CNr.");
            this.chChargennummerGebindeArtikel.Width = 100;
            // 
            // chSeriennummerGebindeTräger
            // 
            this.chSeriennummerGebindeTräger.Text = Sprachtools.Translate("Geb.Träger-SNr.");
            this.chSeriennummerGebindeTräger.Width = 100;
            // 
            // chChargennummerGebindeTräger
            // 
            this.chChargennummerGebindeTräger.Text = Sprachtools.Translate("Geb.Träger-CNr.");
            this.chChargennummerGebindeTräger.Width = 100;
            // 
            // chZeichnungsnummerGebindeArtikel
            // 
            this.chZeichnungsnummerGebindeArtikel.Text = Sprachtools.Translate("Art.-ZeichNr.");
            this.chZeichnungsnummerGebindeArtikel.Width = 100;
            // 
            // chZeichnungsnummerGebindeTräger
            // 
            this.chZeichnungsnummerGebindeTräger.Text = Sprachtools.Translate("Geb.Träger-ZeichNr.");
            this.chZeichnungsnummerGebindeTräger.Width = 100;

            // The order here fixes each header's Index (Gebindenummer 0, Bezeichnung 1, Menge 2,
            // through the carrier's drawing number at 18), and every SubItems access in this class
            // depends on it. Inserting a column shifts the index of every column after it.
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                    chGebindenummer,
                    chBezeichnung,
                    chMenge,
                    chGebindeträger,
                    chGebindeeinheit,
                    chÜbermenge,
                    chKapazität,
                    chLänge,
                    chBreite,
                    chHöhe,
                    chTyp,
                    chLagerNummer,
                    chLagerBezeichnung,
                    chSeriennummerGebindeArtikel,
                    chChargennummerGebindeArtikel,
                    chSeriennummerGebindeTräger,
                    chChargennummerGebindeTräger,
                    chZeichnungsnummerGebindeArtikel,
                    chZeichnungsnummerGebindeTräger});
            // The array is sized from Columns.Count and filled through each header's Index, so its
            // entries stay aligned with the columns even if the AddRange order changes. Menge,
            // Länge, Breite and Höhe are Zahl, Kapazität is Kurzzahl, Gebindenummer gets the
            // enum's zero value and the rest are Normal.
            ZephirColumnTypes[] columnTypes = new ZephirColumnTypes[this.Columns.Count];
            columnTypes[chGebindenummer.Index] = default(ZephirColumnTypes);
            columnTypes[chBezeichnung.Index] = ZephirColumnTypes.Normal;
            columnTypes[chMenge.Index] = ZephirColumnTypes.Zahl;
            columnTypes[chGebindeträger.Index] = ZephirColumnTypes.Normal;
            columnTypes[chGebindeeinheit.Index] = ZephirColumnTypes.Normal;
            columnTypes[chÜbermenge.Index] = ZephirColumnTypes.Normal;
            columnTypes[chKapazität.Index] = ZephirColumnTypes.Kurzzahl;
            columnTypes[chLänge.Index] = ZephirColumnTypes.Zahl;
            columnTypes[chBreite.Index] = ZephirColumnTypes.Zahl;
            columnTypes[chHöhe.Index] = ZephirColumnTypes.Zahl;
            columnTypes[chTyp.Index] = ZephirColumnTypes.Normal;
            columnTypes[chLagerNummer.Index] = ZephirColumnTypes.Normal;
            columnTypes[chLagerBezeichnung.Index] = ZephirColumnTypes.Normal;
            columnTypes[chSeriennummerGebindeArtikel.Index] = ZephirColumnTypes.Normal;
            columnTypes[chChargennummerGebindeArtikel.Index] = ZephirColumnTypes.Normal;
            columnTypes[chSeriennummerGebindeTräger.Index] = ZephirColumnTypes.Normal;
            columnTypes[chChargennummerGebindeTräger.Index] = ZephirColumnTypes.Normal;
            columnTypes[chZeichnungsnummerGebindeArtikel.Index] = ZephirColumnTypes.Normal;
            columnTypes[chZeichnungsnummerGebindeTräger.Index] = ZephirColumnTypes.Normal;
            SetColumnTypes(columnTypes);
            SetListViewColumns();
        }

        /// <summary>
        /// Das Gebinde wird aus dem Eigenschaftsfenster in die ListView übernommen.
        /// </summary>
        private void UpdateGebindeLvi(Gebinde gebinde)
        {

            // Rewrites one Gebinde's row in place from the object instead of reloading from the
            // database. Units come from each measurement's AktEinheit rather than from the unit
            // table used in GebindeQueryItem.
            ListViewItem lviTmp = new ListViewItem();
            lviTmp = FindByTag(gebinde.ID);
            // FindByTag gives null when no row carries this ID, and then nothing changes.
            if (lviTmp != null)
            {
                lviTmp.SubItems[chGebindenummer.Index].Text = gebinde.Gebindenummer;
                lviTmp.SubItems[chBezeichnung.Index].Text = gebinde.Bezeichnung;
                lviTmp.SubItems[chMenge.Index].Text = Format.NKSMinAnzeige(gebinde.Menge.Wert) + " " + gebinde.Menge.AktEinheit;
                lviTmp.SubItems[chGebindeeinheit.Index].Text = gebinde.Gebindedefinition.EinheitGebinde.Bezeichnung;
                // Without a Gebindeträger, the carrier cell is cleared rather than left with old
                // text.
                if(gebinde.Gebindedefinition.Gebindeträger!=null)
                    lviTmp.SubItems[chGebindeträger.Index].Text = gebinde.Gebindedefinition.Gebindeträger.GebindeträgerArtikel.Bezeichnung;
                else
                    lviTmp.SubItems[chGebindeträger.Index].Text = "";
                lviTmp.SubItems[chÜbermenge.Index].Text = gebinde.Gebindedefinition.Übermenge ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                lviTmp.SubItems[chKapazität.Index].Text = Format.NKSMinAnzeige(gebinde.Gebindedefinition.Kapazität);
                lviTmp.SubItems[chLänge.Index].Text = Format.NKSMinAnzeige(gebinde.Länge.Wert) + " " + gebinde.Länge.AktEinheit;
                lviTmp.SubItems[chBreite.Index].Text = Format.NKSMinAnzeige(gebinde.Breite.Wert) + " " + gebinde.Breite.AktEinheit;
                lviTmp.SubItems[chHöhe.Index].Text = Format.NKSMinAnzeige(gebinde.Höhe.Wert) + " " + gebinde.Höhe.AktEinheit;
                // The storage cells are overwritten only when a LagerPlatz is set; otherwise their
                // previous text stays.
                if (gebinde.LagerPlatz != null)
                {
                    lviTmp.SubItems[chLagerNummer.Index].Text = gebinde.LagerPlatz.FullNumber;
                    lviTmp.SubItems[chLagerBezeichnung.Index].Text = gebinde.LagerPlatz.FullName;
                }
                if (gebinde.Archiv)
                    lviTmp.SubItems[chTyp.Index].Text = Sprachtools.Translate("Archiv");
                else
                    lviTmp.SubItems[chTyp.Index].Text = Sprachtools.Translate("Gebinde");
                lviTmp.SubItems[chSeriennummerGebindeArtikel.Index].Text = "<Im Test>";
                lviTmp.SubItems[chSeriennummerGebindeTräger.Index].Text = "<Im Test>";
                lviTmp.SubItems[chChargennummerGebindeArtikel.Index].Text = "<Im Test>";
                lviTmp.SubItems[chChargennummerGebindeTräger.Index].Text = "<Im Test>";
                lviTmp.SubItems[chZeichnungsnummerGebindeArtikel.Index].Text = "<Im Test>";
                lviTmp.SubItems[chZeichnungsnummerGebindeTräger.Index].Text = "<Im Test>";
            }
        }

        #endregion Methoden

        #region Events

        private void GebindeAnzeigeListView_ItemBearbeiten(object sender, VirtualListViewEditEventArgs e)
        {
        }

        private void GebindeAnzeigeListView_ItemHinzufügen(object sender, VirtualListViewEditEventArgs e)
        {
        }

        private void GebindeAnzeigeListView_ItemLöschen(object sender, VirtualListViewEditEventArgs e)
        {
        }

        #endregion Events

        /// <summary>
        /// Disposes the container made in InitializeComponent before the base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only creates the component container, and it runs even when there is no user. Columns
        /// and list settings come from Init().
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

    }
}
