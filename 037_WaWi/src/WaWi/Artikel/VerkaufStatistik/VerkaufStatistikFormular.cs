/*
 * Builds a per-article sales report for a chosen year, showing quantity, value and average price
 * for that year, the year before and all years up to it, plus stock at a cut-off. The constructor
 * fills the year list, hides the record-editing buttons and sets up the list view columns.
 * Neuladen opens a transaction, fills a temporary stock table, runs one grouped query filtered by
 * article, category and storage location, and then fills the list. The geladen flag is set only
 * when rows arrived, and UpdateButtons uses it to enable printing and export.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Artikel.VerkaufStatistik
{
    public class VerkaufStatistikFormular : WindowsControlLibrary.Base.ZephirBaseForm2
    {
        /// <summary>
        /// Replaced from ucArtikel at the start of each reload; a null value means no article
        /// filter, which lets the category filter apply.
        /// </summary>
        Artikelstamm.Artikel artikel = new Artikelstamm.Artikel();
        /// <summary>
        /// Year parsed from zcbJahr on each reload; every date window in both queries is derived
        /// from it.
        /// </summary>
        int Jahr;
        /// <summary>
        /// True only after a reload returned at least one row; reset to false on an empty result or
        /// an exception.
        /// </summary>
        private bool geladen = false;
        private System.Windows.Forms.ColumnHeader chWertGesamt;
        private System.Windows.Forms.ToolStripButton tsExport;
        private System.Windows.Forms.ColumnHeader chMengeGesamt;
        private ColumnHeader chPreisGesamt;
        public VerkaufStatistikFormular()
            :
            base(CallaTia.LizenzTyp.StandardLizenz, "01")
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.ActiveControl = ucArtikel;

            // Without a current user the form stays in its designer state: no base initialisation,
            // no year entries and no column types.
            if (User.Current == null)
                return;

            InitZephirBaseClass();
            this.tsNeu.Visible = false;
            this.tsRefresh.Visible = true;
            this.tsDrucken.Visible = true;
            this.tsBearbeiten.Visible = false;
            this.tsVerwerfen.Visible = false;
            this.tsSpeichern.Visible = false;
            this.tsLöschen.Visible = false;
            // tsExport is created in InitializeComponent but only appears in the shared toolstrip
            // once it is inserted here, just before the print button.
            toolStripBase.Items.Insert(toolStripBase.Items.IndexOf(tsDrucken), tsExport);
            tsDrucken.ToolTipText = "F9 - Artikelliste drucken";

            ucKategorie.KategorienTyp = KategorienTyp.ArtikelKategorien;
            // The years come from the database connection's date, not the local clock: with server
            // year Y the entries are Y down to Y-9, ten in all.
            for (int i = 0; i <= 9; i++)
                zcbJahr.Items.Add((dbConn.GetDate().Year - i).ToString());
            // Index 0 is the newest year, so the report defaults to the current year.
            zcbJahr.SelectedIndex = 0;
            // Must follow InitializeComponent, because the column types are placed by each
            // header's Index.
            InitListView();

            lvArtikelliste.Load_CustomSortColumn(User.Current.Datenbankverbindung, false);
            UpdateButtons();
        }
        /// <summary>
        /// The form has no underlying record, so the base class gets null here.
        /// </summary>
        protected override DatabaseLibrary.Base.IDatensatz Datensatz
        {
            get { return null; }
        }

        /// <summary>
        /// Article, category, year and store are filters of this form without a record: they stay open after the base
        /// has protected the fields on load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetEditable(this, true);
        }

        private void InitListView()
        {
            // The array has one slot per column and is written through each header's Index, so a
            // type stays with its column even if the designer order changes.
            ZephirColumnTypes[] types = new ZephirColumnTypes[lvArtikelliste.Columns.Count];
            types[chArtikelNr.Index] = ZephirColumnTypes.TString;
            types[chArtikelBez.Index] = ZephirColumnTypes.TString;
            types[chBestand.Index] = ZephirColumnTypes.TDecmial;
            types[chMengeGesamt.Index] = ZephirColumnTypes.TDecmial;
            types[chWertGesamt.Index] = ZephirColumnTypes.TDecmial;
            types[chPreisGesamt.Index] = ZephirColumnTypes.TDecmial;
            types[chMengeVor.Index] = ZephirColumnTypes.TDecmial;
            types[chWertVor.Index] = ZephirColumnTypes.TDecmial;
            types[chAverageVor.Index] = ZephirColumnTypes.TDecmial;
            types[chMengelfd.Index] = ZephirColumnTypes.TDecmial;
            types[chWertlfd.Index] = ZephirColumnTypes.TDecmial;
            types[chAverageLfd.Index] = ZephirColumnTypes.TDecmial;
            types[chJahr.Index] = ZephirColumnTypes.TInt;
            lvArtikelliste.SetColumnTypes(types);


        }

        /// <summary>
        /// A width of -2 makes a WinForms column fit its header and content; the width check keeps
        /// hidden columns at zero.
        /// </summary>
        private void SpaltengrößenAnpassen()
        {

            foreach (ColumnHeader col in lvArtikelliste.Columns)
                if (col.Width > 0) //0 = Spalte wird nie angezeigt
                    col.Width = -2;
        }
        /// <summary>
        /// Runs the whole reload: read the filters, build stock, query sales, fill rows, then clean
        /// up in finally whatever the outcome.
        /// </summary>
        protected override void Neuladen()
        {

            try
            {
                ProgressDialogAsync.StartProgressbar(this.FindForm(), Sprachtools.Translate("Lade Berichtdaten..."));


               // The filters are captured once, so both queries use the same article and year.
               artikel = ucArtikel.Artikel;
               Jahr = Convert.ToInt32(zcbJahr.SelectedItem);

                // The temporary table and both queries run inside this transaction; the finally
                // block drops the table and commits on every path.
                dbConn.BeginTransaction();

                lvArtikelliste.Items.Clear();

                // Removes a table left by an earlier run; otherwise the CREATE below would fail.
                dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tempBestand");


                string str_ListenbuilderGroup = "GROUP BY v.variantenid";
                // "(1=1)" lets every later condition be appended with a leading AND.
                string str_ListenbuilderWhere = "WHERE (1=1) ";
                // A separate WHERE builder is needed because the sales query reaches the storage
                // tables through lagervariante, not lagerbewegung.
                string str_ListenbuilderWhere_Lager = "WHERE (1=1) ";


                // Stock per variant is the signed sum of movements: bBewegungtyp 1 gives factor +1
                // and 0 gives -1, so an inflow of 5 and an outflow of 2 give 5 - 2 = 3.
                string StrListBuilderBestand = @"CREATE TEMPORARY TABLE tempBestand SELECT v.variantenid AS id, lb.datebewegdatum AS BewegDatum, SUM(lb.fpMenge*(lb.bBewegungtyp*2-1)) AS Bestand FROM varianten v
                                                    LEFT JOIN lagerbewegung lb ON v.variantenid = lb.variantenid ";
     
        // Storage joins and conditions are added only when a storage place is chosen. The store ID
        // is always applied, and area and place narrow it further only when they are not the
        // default.
        if (ucLager.Lagerplatz != null)
        {
            StrListBuilderBestand += @"LEFT JOIN lagerplatz lp ON lp.LagerplatzID=lb.LagerplatzID
                                                    LEFT JOIN lagerbereich l ON lp.lagerbereichid = l.lagerbereichid
                                                    LEFT JOIN lagerort lao ON lao.LagerortID=l.LagerortID ";

            str_ListenbuilderWhere += "AND lao.LagerortID= " + ucLager.Lagerplatz.Lager.ID + " ";
            if (!ucLager.LagerBereich.IsDefault)
                str_ListenbuilderWhere += "AND lp.lagerbereichid =" + ucLager.LagerBereich.ID + " ";
            if (!ucLager.Lagerplatz.IsDefault)
                str_ListenbuilderWhere += "AND lp.LagerplatzID =" + ucLager.Lagerplatz.ID + " ";

        }
                // Only movements strictly before 31 December of the year before Jahr count.
                // Because this WHERE tests lagerbewegung columns, variants without such movements
                // get no stock row, and the later LEFT JOIN leaves their Bestand NULL.
                StrListBuilderBestand += str_ListenbuilderWhere + "AND lb.datebewegdatum < '" + DB_Connection.DateTimeToDBString(new DateTime(Jahr - 1, 12, 31)) + "' ";
                StrListBuilderBestand += str_ListenbuilderGroup;

                dbConn.nonquery(StrListBuilderBestand);


                // One grouped pass yields all figures. "Lfd" sums rows dated on or after 1 January
                // of Jahr, which the YEAR limit below confines to Jahr itself. "Vor" sums rows
                // strictly between 1 January and 31 December of Jahr-1. Each average is value
                // divided by quantity, rounded to 2; a zero quantity sum yields NULL in MySQL.
                string str_Listenbuilder = @"SELECT v.aartikelnummer AS ArtNummer, v.abez AS ArtBezeichnung, 
                                            t.Bestand, SUM(eap.fpMenge) AS MengeGesamt, SUM(eap.fpGesamtPreis) AS WertGesamt, ROUND(SUM(eap.fpGesamtPreis)/SUM(eap.fpMenge) ,2) AS durchGesamt,
                                            SUM(IF(b.dateAusgang >= '" + Jahr.ToString()+ @"-1-1',eap.fpMenge, 0)) AS MengeLfd, SUM(IF(b.dateAusgang >= '"+ Jahr.ToString() + @"-1-1',eap.fpGesamtPreis, 0)) AS WertLfd, ROUND(SUM(IF(b.dateAusgang >= '" + Jahr.ToString() + @"-1-1',eap.fpGesamtPreis, 0))
                                            /SUM(IF(b.dateAusgang >= '" + Jahr.ToString()+ @"-1-1',eap.fpMenge, 0)) ,2) AS durchLfd,  SUM(IF(b.dateAusgang < '" + (Jahr-1).ToString() + @"-12-31' AND b.dateAusgang >'" + (Jahr -1).ToString()+@"-1-1' ,eap.fpMenge, 0)) AS MengeVor,
                                            SUM(IF(b.dateAusgang < '"+ (Jahr -1).ToString() + @"-12-31' AND b.dateAusgang >'" + (Jahr -1).ToString()+ @"-1-1' ,eap.fpGesamtPreis, 0)) AS WertVor,
                                            ROUND(SUM(IF(b.dateAusgang < '" + (Jahr-1).ToString() + @"-12-31' AND b.dateAusgang >'" + (Jahr-1).ToString() + @"-1-1' ,eap.fpGesamtPreis, 0))/
                                            SUM(IF(b.dateAusgang < '" + (Jahr-1).ToString() + @"-12-31' AND b.dateAusgang >'" + (Jahr-1).ToString()+ @"-1-1' ,eap.fpMenge, 0)) ,2) AS durchVor,                                           
                                            MAX(YEAR(b.dateausgang)) AS Verkaufsjahr
                                            FROM  EinkaufBeleg b 
                                            JOIN EinkaufArtikelPositionen eap ON b.BelegID=eap.BelegID JOIN BestellungArtikelPositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID  
                                            JOIN varianten v  ON v.variantenid = bap.artikelid AND v.basisartikelid <> 1
                                            JOIN basisartikel ba ON ba.basisartikelid = v.basisartikelid 
                                            LEFT JOIN tempBestand t ON t.id = v.variantenid ";

                // The category join applies only when no article is chosen and the category is not
                // the root, so an article filter takes precedence over a category.
                if (artikel == null && ucKategorie.Kategorie != null && ucKategorie.Kategorie.KategorienID != ucKategorie.Kategorie.Root)
                    str_Listenbuilder += "JOIN artikelkategorienzuordnung zuo ON zuo.BasisArtikelID = ba.BasisArtikelID " +
                                         "JOIN kategorien k ON k.KategorienID = zuo.KategorienID AND k.KategorienID  = " + ucKategorie.Kategorie.KategorienID + " ";
 

        if (ucLager.Lagerplatz != null)
        {
            str_Listenbuilder += @"LEFT JOIN lagervariante lv ON  v.variantenid = lv.variantenid 
                                    LEFT JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID
                                    LEFT JOIN lagerbereich l ON lp.lagerbereichid = l.lagerbereichid
                                    LEFT JOIN lagerort lao ON lao.LagerortID=l.LagerortID  ";

            str_ListenbuilderWhere_Lager += "AND lao.LagerortID= " + ucLager.Lagerplatz.Lager.ID + " ";
            if (!ucLager.LagerBereich.IsDefault)
                str_ListenbuilderWhere_Lager += "AND lp.lagerbereichid =" + ucLager.LagerBereich.ID + " ";
            if (!ucLager.Lagerplatz.IsDefault)
                str_ListenbuilderWhere_Lager += "AND lp.LagerplatzID =" + ucLager.Lagerplatz.ID + " ";

        }

                // Service-only articles, alternative positions and documents other than sales
                // invoices are left out, and no date after the end of Jahr is counted, so "gesamt"
                // means all years up to and including Jahr.
                str_Listenbuilder += str_ListenbuilderWhere_Lager + "AND ba.eArtikelTyp != " + (int)EArtikelTyp.DienstleistungOhneArtikel + " " +
                                     "AND  b.BelegTyp= " + (int)EBelegtyp.Eingangsrechnung + " AND bap.eAlternativPosition = " + (int)(EAlternativArtikel.Standartartikel) + " " +
                                     "AND YEAR(b.dateAusgang ) <=" + Jahr.ToString() + " ";


                // Narrows the result to the single chosen variant.
                if (artikel != null)
                    str_Listenbuilder += "AND v.variantenid = " + artikel.VariantenID + " ";

                // One result row per variant, matching the stock table's key.
                str_Listenbuilder += " GROUP BY v.variantenid";

                using (IDataReaderEx DR = dbConn.getResultReaderEx(str_Listenbuilder))
                {

                    // An empty result shows a warning instead of an empty list, and printing and
                    // export stay disabled.
                    if (DR.Rows > 0)
                    {




                        while (DR.Read())
                        {
                            // Every column gets an empty sub-item first, so the assignments below
                            // can address them by header index.
                            ListViewItem item = new ListViewItem(new string[lvArtikelliste.Columns.Count]);
                            item.SubItems[chArtikelNr.Index].Text = DR.GetString("ArtNummer");
                            item.SubItems[chArtikelBez.Index].Text = DR.GetString("ArtBezeichnung");
                            // A NULL aggregate shows the fixed text "0,00", while real values use
                            // "n2" in the current culture.
                            item.SubItems[chBestand.Index].Text = !DR.IsDBNull("Bestand") ? DR.GetDecimal("Bestand").ToString("n2") : "0,00";
                            item.SubItems[chMengeGesamt.Index].Text = !DR.IsDBNull("MengeGesamt") ? DR.GetDecimal("MengeGesamt").ToString("n2") : "0,00";
                            item.SubItems[chWertGesamt.Index].Text = !DR.IsDBNull("WertGesamt") ? DR.GetDecimal("WertGesamt").ToString("n2") : "0,00";
                            item.SubItems[chPreisGesamt.Index].Text = !DR.IsDBNull("durchGesamt") ? DR.GetDecimal("durchGesamt").ToString("n2") : "0,00";
                            item.SubItems[chMengeVor.Index].Text = !DR.IsDBNull("MengeVor") ? DR.GetDecimal("MengeVor").ToString("n2") : "0,00";
                            item.SubItems[chWertVor.Index].Text = !DR.IsDBNull("WertVor") ? DR.GetDecimal("WertVor").ToString("n2") : "0,00";
                            item.SubItems[chAverageVor.Index].Text = !DR.IsDBNull("durchVor") ? DR.GetDecimal("durchVor").ToString("n2") : "0,00";
                            item.SubItems[chMengelfd.Index].Text = !DR.IsDBNull("MengeLfd") ? DR.GetDecimal("MengeLfd").ToString("n2") : "0,00";
                            item.SubItems[chWertlfd.Index].Text = !DR.IsDBNull("WertLfd") ? DR.GetDecimal("WertLfd").ToString("n2") : "0,00";
                            item.SubItems[chAverageLfd.Index].Text = !DR.IsDBNull("durchLfd") ? DR.GetDecimal("durchLfd").ToString("n2") : "0,00";
                            // A NULL sales year is left blank rather than shown as zero.
                            item.SubItems[chJahr.Index].Text = !DR.IsDBNull("Verkaufsjahr") ? DR.GetInt32("Verkaufsjahr").ToString() : "";
                        lvArtikelliste.Items.AddOptimiert(item);


                        }
                        // Items added through AddOptimiert in the loop are displayed by this call
                        // after the loop.
                        lvArtikelliste.Items.ShowAddedListViewItems();
                    geladen = true;
                    }
                    else
                    {
                        // The progress bar is suspended before the modal warning is shown.
                        ProgressDialogAsync.SuspendProgressbar();
                        MessageBox.Show(this, Sprachtools.Translate("Für die eingegebenen Kriterien wurden keine Artikel gefunden."),Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        geladen = false;
                    }
                }
            }
            catch (Exception exc)
            {
                // The progress bar is closed before the error box; the finally block calls
                // DisposeProgressbar again on every path.
                ProgressDialogAsync.DisposeProgressbar();
                geladen = false;
                MessageBox.Show(this, Sprachtools.Translate("Fehler: \n") + exc.Message, Sprachtools.S_Fehler);
            }
            finally
            {
                // This block runs after success, an empty result or an error. It drops the
                // temporary table, commits, reloads the sort column (with true, unlike the false
                // in the constructor), resizes the columns and refreshes the buttons.
                ProgressDialogAsync.DisposeProgressbar();
                dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tempBestand");
                dbConn.Commit();
                lvArtikelliste.Load_CustomSortColumn(User.Current.Datenbankverbindung, true);
                SpaltengrößenAnpassen();
                UpdateButtons();
            }
        }

        /// <summary>
        /// Print and export are useful only after a successful load, so both follow geladen.
        /// </summary>
        protected override void UpdateButtons()
        {
            tsDrucken.Enabled = geladen;
            tsExport.Enabled = geladen;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            base.OnToolstripItemClick(e);

            // The base class handles the standard buttons first; only the inserted export button
            // is handled here, by exporting the list to Excel.
            if (e.ClickedItem == tsExport)
            lvArtikelliste.ExcelExport(); 
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Prints the list view's current contents, so the printout matches what is on screen.
        /// </summary>
        protected override void Drucken()
        {
            lvArtikelliste.ListenDruck();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is released here; everything else is left to
            // the base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form Designer generierter Code

        private System.Windows.Forms.GroupBox gbFilter;
        private System.Windows.Forms.GroupBox gbListe;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvArtikelliste;
        private System.Windows.Forms.ColumnHeader chArtikelNr;
        private System.Windows.Forms.ColumnHeader chArtikelBez;
        private System.Windows.Forms.ColumnHeader chBestand;
        private System.Windows.Forms.ColumnHeader chMengeVor;
        private System.Windows.Forms.ColumnHeader chWertVor;
        private System.Windows.Forms.ColumnHeader chAverageVor;
        private System.Windows.Forms.ColumnHeader chMengelfd;
        private System.Windows.Forms.ColumnHeader chWertlfd;
        private System.Windows.Forms.ColumnHeader chAverageLfd;
        private System.Windows.Forms.ColumnHeader chJahr;
        private Artikel.Artikelstamm.ArtikelPicker ucArtikel;
        private System.Windows.Forms.Label laArtikel;
        private System.ComponentModel.IContainer components;
        private ZephirLabel laKategorie;
        private ZephirLabel laJahr;
        private KategorienPicker ucKategorie;
        private ZephirComboBox zcbJahr;
        private Label laLager;
        private LagerPicker ucLager;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerkaufStatistikFormular));
            this.gbFilter = new System.Windows.Forms.GroupBox();
            this.laLager = new System.Windows.Forms.Label();
            this.ucLager = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
            this.zcbJahr = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.ucKategorie = new WindowsControlLibrary.KategorienControls.KategorienPicker();
            this.laKategorie = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laJahr = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laArtikel = new System.Windows.Forms.Label();
            this.ucArtikel = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
            this.gbListe = new System.Windows.Forms.GroupBox();
            this.lvArtikelliste = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chArtikelNr = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chArtikelBez = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chBestand = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chMengeGesamt = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chWertGesamt = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chPreisGesamt = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chMengeVor = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chWertVor = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chAverageVor = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chMengelfd = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chWertlfd = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chAverageLfd = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chJahr = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.tsExport = new System.Windows.Forms.ToolStripButton();
            this.gbFilter.SuspendLayout();
            this.gbListe.SuspendLayout();
            this.SuspendLayout();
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
            // gbFilter
            // 
            this.gbFilter.Controls.Add(this.laLager);
            this.gbFilter.Controls.Add(this.ucLager);
            this.gbFilter.Controls.Add(this.zcbJahr);
            this.gbFilter.Controls.Add(this.ucKategorie);
            this.gbFilter.Controls.Add(this.laKategorie);
            this.gbFilter.Controls.Add(this.laJahr);
            this.gbFilter.Controls.Add(this.laArtikel);
            this.gbFilter.Controls.Add(this.ucArtikel);
            this.gbFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbFilter.Location = new System.Drawing.Point(0, 45);
            this.gbFilter.Name = "gbFilter";
            this.gbFilter.Size = new System.Drawing.Size(1011, 58);
            this.gbFilter.TabIndex = 48;
            this.gbFilter.TabStop = false;
            this.gbFilter.Text = "Filterkriterien";
            // 
            // laLager
            // 
            this.laLager.Location = new System.Drawing.Point(594, 27);
            this.laLager.Name = "laLager";
            this.laLager.Size = new System.Drawing.Size(61, 15);
            this.laLager.TabIndex = 7;
            this.laLager.Text = "Lager";
            this.laLager.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ucLager
            // 
            this.ucLager.LagerAuswahlAusInventur = false;
            this.ucLager.Location = new System.Drawing.Point(658, 24);
            this.ucLager.Name = "ucLager";
            this.ucLager.Size = new System.Drawing.Size(200, 23);
            this.ucLager.TabIndex = 5;
            // 
            // zcbJahr
            // 
            this.zcbJahr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zcbJahr.FormattingEnabled = true;
            this.zcbJahr.Location = new System.Drawing.Point(918, 24);
            this.zcbJahr.Name = "zcbJahr";
            this.zcbJahr.SelectedID = ((int)(0));
            this.zcbJahr.Size = new System.Drawing.Size(87, 23);
            this.zcbJahr.TabIndex = 6;
            // 
            // ucKategorie
            // 
            this.ucKategorie.Location = new System.Drawing.Point(398, 24);
            this.ucKategorie.Name = "ucKategorie";
            this.ucKategorie.Size = new System.Drawing.Size(184, 21);
            this.ucKategorie.TabIndex = 4;
            // 
            // laKategorie
            // 
            this.laKategorie.Location = new System.Drawing.Point(286, 25);
            this.laKategorie.Name = "laKategorie";
            this.laKategorie.Size = new System.Drawing.Size(109, 19);
            this.laKategorie.TabIndex = 3;
            this.laKategorie.Text = "Artikelkategorie";
            this.laKategorie.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laJahr
            // 
            this.laJahr.Location = new System.Drawing.Point(864, 24);
            this.laJahr.Name = "laJahr";
            this.laJahr.Size = new System.Drawing.Size(51, 18);
            this.laJahr.TabIndex = 2;
            this.laJahr.Text = "Jahr";
            this.laJahr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laArtikel
            // 
            this.laArtikel.AutoSize = true;
            this.laArtikel.Location = new System.Drawing.Point(8, 26);
            this.laArtikel.Name = "laArtikel";
            this.laArtikel.Size = new System.Drawing.Size(40, 15);
            this.laArtikel.TabIndex = 1;
            this.laArtikel.Text = "Artikel";
            // 
            // ucArtikel
            // 
            this.ucArtikel.Artikel = null;
            this.ucArtikel.ArtikelNummer = "";
            this.ucArtikel.ArtikelValidieren = true;
            this.ucArtikel.Location = new System.Drawing.Point(51, 24);
            this.ucArtikel.Name = "ucArtikel";
            this.ucArtikel.Size = new System.Drawing.Size(231, 21);
            this.ucArtikel.Suchmodus = true;
            this.ucArtikel.TabIndex = 0;
            // 
            // gbListe
            // 
            this.gbListe.Controls.Add(this.lvArtikelliste);
            this.gbListe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbListe.Location = new System.Drawing.Point(0, 103);
            this.gbListe.Name = "gbListe";
            this.gbListe.Size = new System.Drawing.Size(1011, 399);
            this.gbListe.TabIndex = 49;
            this.gbListe.TabStop = false;
            this.gbListe.Text = "Artikelliste:";
            // 
            // lvArtikelliste
            // 
            this.lvArtikelliste.AllowColumnReorder = true;
            this.lvArtikelliste.BackColor = System.Drawing.SystemColors.Window;
            this.lvArtikelliste.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtikelNr,
            this.chArtikelBez,
            this.chBestand,
            this.chMengeGesamt,
            this.chWertGesamt,
            this.chPreisGesamt,
            this.chMengeVor,
            this.chWertVor,
            this.chAverageVor,
            this.chMengelfd,
            this.chWertlfd,
            this.chAverageLfd,
            this.chJahr});
            this.lvArtikelliste.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvArtikelliste.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvArtikelliste.FullRowSelect = true;
            this.lvArtikelliste.GridLines = true;
            this.lvArtikelliste.HideSelection = false;
            this.lvArtikelliste.Location = new System.Drawing.Point(3, 17);
            this.lvArtikelliste.Name = "lvArtikelliste";
            this.lvArtikelliste.Protected = false;
            this.lvArtikelliste.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvArtikelliste.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvArtikelliste.RecoverIndexes = new int[] {
        ((int)(-1)),
        ((int)(-1))};
            this.lvArtikelliste.RecoverText = "";
            this.lvArtikelliste.Size = new System.Drawing.Size(1005, 379);
            this.lvArtikelliste.SpalteAnpassen = true;
            this.lvArtikelliste.SpaltenGeschützt = new int[] {
        ((int)(0)),
        ((int)(0)),
        ((int)(0)),
        ((int)(0)),
        ((int)(0)),
        ((int)(0)),
        ((int)(0)),
        ((int)(0)),
        ((int)(0)),
        ((int)(0)),
        ((int)(0)),
        ((int)(0)),
        ((int)(0))};
            this.lvArtikelliste.TabIndex = 1;
            this.lvArtikelliste.UseCompatibleStateImageBehavior = false;
            this.lvArtikelliste.View = System.Windows.Forms.View.Details;
            // 
            // chArtikelNr
            // 
            this.chArtikelNr.Text = "Artikelnummer";
            this.chArtikelNr.Width = 100;
            // 
            // chArtikelBez
            // 
            this.chArtikelBez.Text = "Artikelbezeichnung";
            this.chArtikelBez.Width = 120;
            // 
            // chBestand
            // 
            this.chBestand.Text = "Bestand 31.12.";
            this.chBestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBestand.Width = 100;
            // 
            // chMengeGesamt
            // 
            this.chMengeGesamt.Text = "Menge (gesamt)";
            this.chMengeGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMengeGesamt.Width = 81;
            // 
            // chWertGesamt
            // 
            this.chWertGesamt.Text = "Wert (gesamt)";
            this.chWertGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chPreisGesamt
            // 
            this.chPreisGesamt.Text = "Durchnittspreis (gesamt)";
            this.chPreisGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chPreisGesamt.Width = 114;
            // 
            // chMengeVor
            // 
            this.chMengeVor.Text = "Menge (Vorjahr)";
            this.chMengeVor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chWertVor
            // 
            this.chWertVor.Text = "Wert (Vorjahr)";
            this.chWertVor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chAverageVor
            // 
            this.chAverageVor.Text = "Durchnittspreis (Vorjahr)";
            this.chAverageVor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAverageVor.Width = 100;
            // 
            // chMengelfd
            // 
            this.chMengelfd.Text = "Menge (Lfd. Jahr)";
            this.chMengelfd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chWertlfd
            // 
            this.chWertlfd.Text = "Wert (Lfd. Jahr)";
            this.chWertlfd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chAverageLfd
            // 
            this.chAverageLfd.Text = "Durchnittspreis (Lfd. Jahr)";
            this.chAverageLfd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAverageLfd.Width = 100;
            // 
            // chJahr
            // 
            this.chJahr.Text = "Verkaufsjahr";
            this.chJahr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chJahr.Width = 90;
            // 
            // tsExport
            // 
            this.tsExport.AutoSize = false;
            this.tsExport.Image = ((System.Drawing.Image)(resources.GetObject("tsExport.Image")));
            this.tsExport.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsExport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsExport.Name = "tsExport";
            this.tsExport.Size = new System.Drawing.Size(81, 36);
            this.tsExport.Text = "Export";
            this.tsExport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsExport.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsExport.ToolTipText = "Excel-Export";
            // 
            // VerkaufStatistikFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1011, 502);
            this.Controls.Add(this.gbListe);
            this.Controls.Add(this.gbFilter);
            this.Name = "VerkaufStatistikFormular";
            this.Text = "Verkaufsstatistik";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.gbFilter, 0);
            this.Controls.SetChildIndex(this.gbListe, 0);
            this.gbFilter.ResumeLayout(false);
            this.gbFilter.PerformLayout();
            this.gbListe.ResumeLayout(false);
            this.ResumeLayout(false);

        }
   

        #endregion

    }
}
