/*
 * Lets the user search production orders and production offers by order, technology, customer and
 * the date passed to ShowDialog, and returns the ID of the chosen row in SelectedID. A filter
 * change, leaving the start-row box, a tab switch or the refresh key calls FAsLaden. FAsLaden
 * builds one SQL query, reads at most 200 rows from the given start row and fills the list view of
 * the active tab. The sucheAktiv flag is cleared around each load so that handlers reached during
 * a load skip their own load. SetInitFA must be called before ShowDialog to preselect an order.
 * Both list views feed one selected ID, and OK is enabled only while that ID is set.
 */
using WindowsControlLibrary;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Interfaces;

using WindowsControlLibrary.Benutzerverwaltung;

using PPS.Fertigungsaufträge;
using WaWi.Geschäftspartner;
using PPS.Planung.Technologien;
using DatabaseLibrary;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls
{
    public class FASuchenDialog :ZephirBaseDialog
    {

        /// <summary>
        /// Page size: FAsLaden shows at most this many rows and asks the database for one more to
        /// tell whether the list was cut off.
        /// </summary>
        private int limit = 200;
        /// <summary>
        /// ID of the order selected in either list, or -1 while no row is selected; read it after
        /// ShowDialog returns OK.
        /// </summary>
        public int SelectedID
        {
            get { return this.auftragID; }
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buOK;
        private System.Windows.Forms.Button buAbbrechen;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvProduktion;
        private System.Windows.Forms.ColumnHeader chNummer;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAb;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbDatum;
        private WaWi.Geschäftspartner.KundenPicker ucKunde;
        private PPS.Planung.Technologien.TechnologiePicker ucTechnologie;
        private PPS.Fertigungsaufträge.FertigungsauftragPicker ucFA;
        private WindowsControlLibrary.BaseControls.ZephirLabel la5;
        private WindowsControlLibrary.BaseControls.ZephirLabel la3;
        private WindowsControlLibrary.BaseControls.ZephirLabel la2;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        /// <summary>
        /// Lower date bound given to ShowDialog; the default value has year 1, so no date filter
        /// applies until ShowDialog sets a later date.
        /// </summary>
        private System.DateTime von = new DateTime();
        /// <summary>
        /// Text of tbAb at the last load; tbAb_Leave reloads only when the box text differs from
        /// it.
        /// </summary>
        private string tbAbText = "1";
        private WindowsControlLibrary.BaseControls.ZephirLabel la4;
        private WindowsControlLibrary.BaseControls.ZephirLabel laErgebnisse;
        private System.Windows.Forms.ColumnHeader chTyp;
        private System.Windows.Forms.ColumnHeader chTech;
        private System.Windows.Forms.ColumnHeader chMenge;
        private System.Windows.Forms.ColumnHeader chBeginn;
        private System.Windows.Forms.ColumnHeader chEnde;
        private System.Windows.Forms.ColumnHeader chAngelegt;
        private System.Windows.Forms.ColumnHeader chEingesteuert;
        private System.Windows.Forms.ColumnHeader chKunden;
        private int auftragID = -1;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tab;
        private System.Windows.Forms.TabPage tabAufträge;
        private System.Windows.Forms.TabPage tabAngebote;
        /// <summary>
        /// Guard against nested loads: handlers load only while it is true, clear it during the
        /// load and set it back afterwards.
        /// </summary>
        private bool sucheAktiv;
        /// <summary>
        /// Order to preselect on the first load after ShowDialog; cleared after that load.
        /// </summary>
        private PPS.Fertigungsaufträge.Fertigungsauftrag initFA = null;
        WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvPlanung;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        /// <summary>
        /// Status IDs handed to the order picker; tab_SelectedIndexChanged switches entry 0 between
        /// 256 and 255, and the other three entries stay fixed.
        /// </summary>
        private int[] suchstatus ;

        public FASuchenDialog()
        {
            this.InitializeComponent();

            if (null == User.Current)
            {
                // Empty Template for designer.
                return;
            }

            // The array is indexed by the lvProduktion headers. lvPlanung orders its columns
            // differently and gets its own column type array.
            WindowsControlLibrary.ZephirColumnTypes[] list = new ZephirColumnTypes[this.lvPlanung.Columns.Count];
            list[this.chNummer.Index] = ZephirColumnTypes.Text;
            list[this.chTyp.Index] = ZephirColumnTypes.Text;
            list[this.chTech.Index] = ZephirColumnTypes.Text;
            list[this.chKunden.Index] = ZephirColumnTypes.Text;
            list[this.chMenge.Index] = ZephirColumnTypes.Numeric;
            list[this.chBeginn.Index] = ZephirColumnTypes.DateTime;
            list[this.chEnde.Index] = ZephirColumnTypes.DateTime;
            list[this.chEingesteuert.Index] = ZephirColumnTypes.DateTime;
            list[this.chAngelegt.Index] = ZephirColumnTypes.DateTime;

            ZephirColumnTypes[] listPlanung = new ZephirColumnTypes[this.lvPlanung.Columns.Count];
            listPlanung[this.columnHeader1.Index] = ZephirColumnTypes.Text;
            listPlanung[this.columnHeader2.Index] = ZephirColumnTypes.Text;
            listPlanung[this.columnHeader3.Index] = ZephirColumnTypes.Text;
            listPlanung[this.columnHeader4.Index] = ZephirColumnTypes.Numeric;
            listPlanung[this.columnHeader5.Index] = ZephirColumnTypes.DateTime;
            listPlanung[this.columnHeader6.Index] = ZephirColumnTypes.DateTime;
            listPlanung[this.columnHeader7.Index] = ZephirColumnTypes.DateTime;
            listPlanung[this.columnHeader8.Index] = ZephirColumnTypes.DateTime;
            listPlanung[this.columnHeader9.Index] = ZephirColumnTypes.Text;

            this.lvPlanung.SetColumnTypes(listPlanung);
            this.lvProduktion.SetColumnTypes(list);

            // With auftragID still -1 this disables OK until a row is selected.
            this.UpdateButtons();

            this.tbAb.Text = "1";
            // Entry 0 starts at 256, the value tab_SelectedIndexChanged uses for the order tab,
            // which is the first tab.
            this.suchstatus = new int[4];
            this.suchstatus[0] = 256;
            this.suchstatus[1] = FertigungsauftragStatus.Disponiert.ID;
            this.suchstatus[2] = FertigungsauftragStatus.Eingesteuert.ID;
            this.suchstatus[3] = FertigungsauftragStatus.Terminiert.ID;
            this.ucFA.SuchStatus = this.suchstatus;

            this.sucheAktiv = true;
        }

        /// <summary>
        /// Nach dem new und vor dem ShowDialog setzen, damit
        /// FA bei ShowDialog selektiert wird
        /// </summary>
        /// <param name="initFA">Initialer FA (wird in Suchmaske vorausgewählt, kann noch geändert werden)</param>
        public void SetInitFA(Fertigungsauftrag initFA)
        {
            // Also put into the order picker, whose AuftragID FAsLaden uses as a filter.
            this.initFA = initFA;
            this.ucFA.Fertigungsauftrag = initFA;
        }

        /// <summary>
        /// Zeigt den Dialog an.
        /// </summary>
        /// <param name="von">Fertigungsaufträge, die mindestens die ersten 
        /// Fertigungsvorgänge erst nach diesem Datum starten, werden angezeigt.</param>
        public DialogResult ShowDialog(DateTime von)
        {
            this.sucheAktiv = false;
            this.von = von;
            // A year of 1900 or earlier counts as no date: the box stays empty and FAsLaden adds
            // no date condition.
            if (von.Year > 1900) this.tbDatum.Text = von.ToShortDateString();
            this.sucheAktiv = true;

            // Selecting the offer tab raises SelectedIndexChanged, which loads the list; otherwise
            // the handler is called directly, so the tab already shown gets loaded.
            if (this.initFA != null && this.initFA.Fertigungsauftragtyp == FertigungsauftragTyp.Angebot) this.tab.SelectedTab = this.tabAngebote;
            else this.tab_SelectedIndexChanged(null, null);


            // Shown modally over the main window; OK is returned only through buOK, which is
            // enabled only while a row is selected.
            DialogResult dr = base.ShowDialog(ZephirBaseForm4.MainWindow);
            return dr;
        }

        /// <summary>
        /// Loads one page of orders of the given type into the list of the matching tab and updates
        /// the result label. tbAb holds a 1-based start row: "abc" or "0" give offset 0 and the box
        /// is reset to "1". "201" gives offset 200, so LIMIT 200, 201 is sent, and the label reads
        /// "Ergebnisse: 201 bis 400" when 200 rows come back.
        /// </summary>
        private void FAsLaden(FertigungsauftragTyp fatyp, DateTime von)
        {
            int vonIndex = 0;
            if (false == int.TryParse(this.tbAb.Text, out vonIndex)) vonIndex = 0;
            else vonIndex = Math.Max(vonIndex - 1, 0);
            this.tbAb.Text = (vonIndex + 1).ToString();
            // Each filter adds an AND condition only when its picker holds an ID above 0; the
            // order, technology and date conditions go into the ON clause of the
            // ressourcenbelegung join.
            string auftragWhere = (this.ucFA.AuftragID > 0 ? "AND fa.auftragid = " + this.ucFA.AuftragID.ToString() + " " : "");
            string techWhere = (this.ucTechnologie.TechnologieID > 0 ? "AND fa.originaltechnologieid = " + this.ucTechnologie.TechnologieID.ToString() + " " : "");
            string kundenWhere = (this.ucKunde.KundenID > 0 ? "AND eb.geschaeftspartnerID = " + this.ucKunde.KundenID.ToString() + " " : "");
            // With a customer filter the customer joins are inner, so only orders linked to that
            // customer remain. Without one they are LEFT joins, so orders with no customer link
            // are kept and aFirm1 comes back as NULL.
            string leftWennNeeded = (this.ucKunde.KundenID > 0 ? "" : "LEFT ");
            // The date filter keeps only bookings that start on or after von, so dateStart and
            // dateEnde are the minimum and maximum over those bookings only.
            string vonWhere = (von.Year > 1900 ? "AND rb.dateVon >= '" + DbTools.DateTimeToDBValue(von) + "' " : "");

            // Grouping by order number yields one row per order, sorted by number descending;
            // LIMIT takes the offset and limit + 1 rows, and the extra row signals truncation.
            string sql =
                "SELECT DISTINCT fa.aAuftragNummer, fa.auftragID, fa.fpSollmenge, fa.fpSollmengeWE, fa.fpZusatzmenge, fa.fpZusatzmengeWE, " +
                         "fa.eArt, fa.dateEingesteuert, fa.dateAngelegt, t.atechnologienummer, t.abezeichnung, " +
                         "MIN(rb.dateVon) AS dateStart, MAX(rb.dateBis) AS dateEnde, kd.aFirm1 " +
                    "FROM fertigungsauftrag fa " +
                    "JOIN ressourcenbelegung rb ON rb.feauid = fa.auftragid " +
                                "AND fa.bFertigungsauftragTyp = " + ((int)fatyp).ToString() + " " +
                                 auftragWhere +
                                 techWhere +
                                 vonWhere +
                    "JOIN technologie t ON t.technologieid = fa.technologieid " +
                         leftWennNeeded +
                    "JOIN feauftragbelegzuordnung zuo ON zuo.FEAUftragID = fa.auftragid " +
                         leftWennNeeded +
                    "JOIN bestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID = zuo.BestellungArtikelPositionenID " +
                         leftWennNeeded +
                    "JOIN einkaufbeleg eb ON bap.bestellungID = eb.belegID " +
                                kundenWhere +
                         leftWennNeeded +
                    "JOIN kunden kd ON eb.geschaeftspartnerID = kd.kundenID " +
                    "GROUP BY fa.aAuftragNummer ORDER BY fa.aAuftragNummer DESC " +
                    "LIMIT " + vonIndex.ToString() + ", " + (limit + 1).ToString();

            DatabaseLibrary.ZephirDataTable dt = new ZephirDataTable(User.Current.Datenbankverbindung, sql);

            // Offers go to lvPlanung, all other types to lvProduktion.
            ZephirListView lv = (fatyp == FertigungsauftragTyp.Angebot ? this.lvPlanung : this.lvProduktion);
            lv.Items.Clear();
            bool angebot = (lv == this.lvPlanung);

            int zaehl = 0;
            // At most limit rows are read; a row still left in dt afterwards is the extra one
            // requested by LIMIT.
            for (zaehl = 0; zaehl < this.limit && false == dt.EOF; zaehl++)
            {
                ListViewItem lvi = new ListViewItem(new string[lv.Columns.Count]);
                // Number, type and technology use the lvProduktion indexes for both lists, which
                // works because these are the first three columns in both. The remaining columns
                // sit at different positions and are chosen by the angebot flag.
                lvi.SubItems[this.chNummer.Index].Text = dt.GetString("aAuftragNummer");
                lvi.SubItems[this.chTyp.Index].Text = FertigungsauftragArt.GetAuftragArtKürzel(dt.GetInt16("eArt"));
                lvi.SubItems[this.chTech.Index].Text = dt.GetString("atechnologienummer") + " - " + dt.GetString("abezeichnung");
                lvi.SubItems[angebot ? this.columnHeader9.Index : this.chKunden.Index].Text = dt.GetNullsafeString("aFirm1");

                WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit menge = WindowsControlLibrary.Misc.WE.GetWertEinheit(dt, "fpSollmenge");
                WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit zusatzmenge = WindowsControlLibrary.Misc.WE.GetWertEinheit(dt, "fpZusatzmenge");
                // The additional quantity is added only when both values exist; if the target
                // quantity is missing, the cell stays empty.
                if (menge != null && zusatzmenge != null)
                    menge += zusatzmenge;
                // Formatted with the configured number of decimals, e.g. a setting of 2 gives
                // format "n2".
                if (menge != null)
                    lvi.SubItems[angebot ? this.columnHeader4.Index : this.chMenge.Index].Text = menge.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString());

                // Start and end show date and time, entry and creation only the date; NULL columns
                // leave their cells empty.
                if (false == dt.IsDBNull("dateStart")) lvi.SubItems[angebot ? this.columnHeader5.Index : this.chBeginn.Index].Text = dt.GetDateTime("dateStart").ToString();
                if (false == dt.IsDBNull("dateEnde")) lvi.SubItems[angebot ? this.columnHeader6.Index : this.chEnde.Index].Text = dt.GetDateTime("dateEnde").ToString();
                if (false == dt.IsDBNull("dateEingesteuert")) lvi.SubItems[angebot ? this.columnHeader8.Index : this.chEingesteuert.Index].Text = dt.GetDateTime("dateEingesteuert").ToShortDateString();
                if (false == dt.IsDBNull("dateAngelegt")) lvi.SubItems[angebot ? this.columnHeader7.Index : this.chAngelegt.Index].Text = dt.GetDateTime("dateAngelegt").ToShortDateString();
                // The tag holds the order ID that the selection handlers copy into auftragID.
                lvi.Tag = dt.GetInt32("auftragID");
                lv.Items.Add(lvi);
                dt.Next();
            }
            if (zaehl == 0)
            {
                this.laErgebnisse.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Ergebnisse: -");
            }
            else
            {
                this.laErgebnisse.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Ergebnisse: {0} bis {1}", (vonIndex + 1).ToString(), (vonIndex + zaehl).ToString());
                // dt not at its end means the limit + 1 row exists, so more matches follow.
                if (false == dt.EOF) this.laErgebnisse.Text += " " + WindowsControlLibrary.Globalization.Sprachtools.Translate("(Ergebnisliste abgeschnitten)");
            }
        }

        private void UpdateButtons()
        {
            this.buOK.Enabled = (this.auftragID != -1);
        }

        private void buOK_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buAbbrechen_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Takes the ID of the first selected row, or -1 when the selection is emptied.
        /// </summary>
        private void lvProduktion_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.lvProduktion.SelectedItems.Count == 0)
            {
                auftragID = -1;
                this.UpdateButtons();
                return;
            }

            // The other list is cleared first, and when it had a selection its own handler sets
            // auftragID to -1. The next lines then overwrite that with this row's ID; in the
            // reverse order the ID would end as -1 and OK would be disabled.
            this.lvPlanung.SelectedItems.Clear();

            auftragID = (int)this.lvProduktion.SelectedItems[0].Tag;
            this.UpdateButtons();
        }

        private void lvPlanung_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.lvPlanung.SelectedItems.Count == 0)
            {
                auftragID = -1;
                this.UpdateButtons();
                return;
            }

            // Same order of steps as in lvProduktion_SelectedIndexChanged, for the other list.
            this.lvProduktion.SelectedItems.Clear();

            auftragID = (int)this.lvPlanung.SelectedItems[0].Tag;
            this.UpdateButtons();
        }

        /// <summary>
        /// A filter change reloads the active tab from the start row in tbAb and remembers that
        /// text in tbAbText.
        /// </summary>
        private void ucFA_AuswahlGeändert(object sender, System.EventArgs e)
        {
            if (this.sucheAktiv)
            {
                this.sucheAktiv = false;
                this.tbAbText = this.tbAb.Text;
                this.FAsLaden(this.tab.SelectedTab == this.tabAngebote ? FertigungsauftragTyp.Angebot : FertigungsauftragTyp.Produktionsauftrag, this.von);
            }

            this.sucheAktiv = true;
        }

        /// <summary>
        /// Same reload as for the order picker.
        /// </summary>
        private void ucTechnologie_AuswahlGeändert(object sender, System.EventArgs e)
        {
            if (this.sucheAktiv)
            {
                this.sucheAktiv = false;
                this.tbAbText = this.tbAb.Text;
                this.FAsLaden(this.tab.SelectedTab == this.tabAngebote ? FertigungsauftragTyp.Angebot : FertigungsauftragTyp.Produktionsauftrag, this.von);
            }

            this.sucheAktiv = true;
        }

        /// <summary>
        /// Same reload as for the order picker.
        /// </summary>
        private void ucKunde_AuswahlGeändert(object sender, System.EventArgs e)
        {
            if (this.sucheAktiv)
            {
                this.sucheAktiv = false;
                this.tbAbText = this.tbAb.Text;
                this.FAsLaden(this.tab.SelectedTab == this.tabAngebote ? FertigungsauftragTyp.Angebot : FertigungsauftragTyp.Produktionsauftrag, this.von);
            }

            this.sucheAktiv = true;
        }

        /// <summary>
        /// Runs on a tab switch and once from ShowDialog.
        /// </summary>
        private void tab_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.sucheAktiv)
            {
                this.sucheAktiv = false;
                FertigungsauftragTyp type = (this.tab.SelectedTab == this.tabAngebote ? FertigungsauftragTyp.Angebot : FertigungsauftragTyp.Produktionsauftrag);
                // Status entry 0 becomes 255 on the offer tab and 256 on the order tab before the
                // picker gets the array.
                this.suchstatus[0] = (this.tab.SelectedTab == this.tabAngebote ? 255 : 256);
                this.ucFA.SuchStatus = this.suchstatus;
                // A picked order of the other type is dropped, because its ID filter combined with
                // the new type condition would leave the list empty.
                if (this.ucFA.AuftragID > 0 && this.ucFA.Fertigungsauftrag.Fertigungsauftragtyp != type)
                    this.ucFA.Fertigungsauftrag = null;

                this.tbAbText = this.tbAb.Text;

                this.FAsLaden(type, this.von);

                // The initial order is searched only among the rows just loaded; if it lies beyond
                // this page, no row is selected.
                if (this.initFA != null)
                {
                    ZephirListView lv = (type == FertigungsauftragTyp.Angebot ? this.lvPlanung : this.lvProduktion);
                    foreach (ListViewItem lvi in lv.Items)
                    {
                        if ((int)lvi.Tag == this.initFA.ID)
                        {
                            lvi.Selected = true;
                            lv.EnsureVisible(lvi.Index);
                            break;
                        }
                    }
                    // Cleared so later tab switches do not select it again.
                    this.initFA = null;
                }
            }

            this.sucheAktiv = true;
        }

        /// <summary>
        /// Reloads only when the start-row text changed since the last load, so tabbing through the
        /// box sends no query.
        /// </summary>
        private void tbAb_Leave(object sender, System.EventArgs e)
        {
            if (this.sucheAktiv)
            {
                if (this.tbAb.Text != this.tbAbText)
                {
                    this.sucheAktiv = false;
                    this.tbAbText = this.tbAb.Text;
                    this.FAsLaden(this.tab.SelectedTab == this.tabAngebote ? FertigungsauftragTyp.Angebot : FertigungsauftragTyp.Produktionsauftrag, this.von);
                }
            }

            this.sucheAktiv = true;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The refresh key reloads the active tab and is consumed by returning true; the flag
            // check skips the reload during a load.
            if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.OnActualize))
            {
                if (this.sucheAktiv) this.FAsLaden(this.tab.SelectedTab == this.tabAngebote ? FertigungsauftragTyp.Angebot : FertigungsauftragTyp.Produktionsauftrag, this.von);
                this.sucheAktiv = true;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the controls are disposed by the base
            // form's Dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FASuchenDialog));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tab = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabAufträge = new System.Windows.Forms.TabPage();
            this.lvProduktion = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chTech = new System.Windows.Forms.ColumnHeader();
            this.chKunden = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chBeginn = new System.Windows.Forms.ColumnHeader();
            this.chEnde = new System.Windows.Forms.ColumnHeader();
            this.chAngelegt = new System.Windows.Forms.ColumnHeader();
            this.chEingesteuert = new System.Windows.Forms.ColumnHeader();
            this.tabAngebote = new System.Windows.Forms.TabPage();
            this.lvPlanung = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.laErgebnisse = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.la4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.la5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.la3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.la2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbAb = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbDatum = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.ucKunde = new WaWi.Geschäftspartner.KundenPicker();
            this.ucTechnologie = new PPS.Planung.Technologien.TechnologiePicker();
            this.ucFA = new PPS.Fertigungsaufträge.FertigungsauftragPicker();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.buOK = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.tab.SuspendLayout();
            this.tabAufträge.SuspendLayout();
            this.tabAngebote.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tab);
            this.groupBox1.Controls.Add(this.laErgebnisse);
            this.groupBox1.Controls.Add(this.la4);
            this.groupBox1.Controls.Add(this.la5);
            this.groupBox1.Controls.Add(this.la3);
            this.groupBox1.Controls.Add(this.la2);
            this.groupBox1.Controls.Add(this.zephirLabel1);
            this.groupBox1.Controls.Add(this.tbAb);
            this.groupBox1.Controls.Add(this.tbDatum);
            this.groupBox1.Controls.Add(this.ucKunde);
            this.groupBox1.Controls.Add(this.ucTechnologie);
            this.groupBox1.Controls.Add(this.ucFA);
            this.groupBox1.Controls.Add(this.buAbbrechen);
            this.groupBox1.Controls.Add(this.buOK);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(818, 484);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Fertigungsauftrag suchen";
            // 
            // tab
            // 
            this.tab.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.tab.ControlGuid = new System.Guid("131c4d22-af43-436b-bd3c-99039a537aec");
            this.tab.Controls.Add(this.tabAufträge);
            this.tab.Controls.Add(this.tabAngebote);
            this.tab.Location = new System.Drawing.Point(8, 112);
            this.tab.Name = "tab";
            this.tab.SelectedIndex = 0;
            this.tab.Size = new System.Drawing.Size(800, 331);
            this.tab.TabIndex = 17;
            this.tab.SelectedIndexChanged += new System.EventHandler(this.tab_SelectedIndexChanged);
            // 
            // tabAufträge
            // 
            this.tabAufträge.Controls.Add(this.lvProduktion);
            this.tabAufträge.Location = new System.Drawing.Point(4, 24);
            this.tabAufträge.Name = "tabAufträge";
            this.tabAufträge.Padding = new System.Windows.Forms.Padding(3);
            this.tabAufträge.Size = new System.Drawing.Size(792, 303);
            this.tabAufträge.TabIndex = 0;
            this.tabAufträge.Text = "Fertigungsaufträge";
            // 
            // lvProduktion
            // 
            this.lvProduktion.AllowColumnReorder = true;
            this.lvProduktion.BackColor = System.Drawing.SystemColors.Window;
            this.lvProduktion.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chTyp,
            this.chTech,
            this.chKunden,
            this.chMenge,
            this.chBeginn,
            this.chEnde,
            this.chAngelegt,
            this.chEingesteuert});
            this.lvProduktion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvProduktion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvProduktion.FullRowSelect = true;
            this.lvProduktion.GridLines = true;
            this.lvProduktion.HideSelection = false;
            this.lvProduktion.Location = new System.Drawing.Point(3, 3);
            this.lvProduktion.Name = "lvProduktion";
            this.lvProduktion.Protected = false;
            this.lvProduktion.Size = new System.Drawing.Size(786, 297);
            this.lvProduktion.TabIndex = 0;
            this.lvProduktion.UseCompatibleStateImageBehavior = false;
            this.lvProduktion.View = System.Windows.Forms.View.Details;
            this.lvProduktion.SelectedIndexChanged += new System.EventHandler(this.lvProduktion_SelectedIndexChanged);
            // 
            // chNummer
            // 
            this.chNummer.Text = "Auftrag-Nr.";
            this.chNummer.Width = 80;
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 40;
            // 
            // chTech
            // 
            this.chTech.Text = "Technologie";
            this.chTech.Width = 150;
            // 
            // chKunden
            // 
            this.chKunden.Text = "Kunde";
            this.chKunden.Width = 200;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMenge.Width = 130;
            // 
            // chBeginn
            // 
            this.chBeginn.Text = "Beginn";
            this.chBeginn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBeginn.Width = 130;
            // 
            // chEnde
            // 
            this.chEnde.Text = "Ende";
            this.chEnde.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEnde.Width = 130;
            // 
            // chAngelegt
            // 
            this.chAngelegt.Text = "angelegt";
            this.chAngelegt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAngelegt.Width = 90;
            // 
            // chEingesteuert
            // 
            this.chEingesteuert.Text = "eingesteuert";
            this.chEingesteuert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEingesteuert.Width = 90;
            // 
            // tabAngebote
            // 
            this.tabAngebote.Controls.Add(this.lvPlanung);
            this.tabAngebote.Location = new System.Drawing.Point(4, 24);
            this.tabAngebote.Name = "tabAngebote";
            this.tabAngebote.Padding = new System.Windows.Forms.Padding(3);
            this.tabAngebote.Size = new System.Drawing.Size(792, 303);
            this.tabAngebote.TabIndex = 1;
            this.tabAngebote.Text = "Fertigungsangebote";
            // 
            // lvPlanung
            // 
            this.lvPlanung.AllowColumnReorder = true;
            this.lvPlanung.BackColor = System.Drawing.SystemColors.Window;
            this.lvPlanung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9});
            this.lvPlanung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPlanung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPlanung.FullRowSelect = true;
            this.lvPlanung.GridLines = true;
            this.lvPlanung.HideSelection = false;
            this.lvPlanung.Location = new System.Drawing.Point(3, 3);
            this.lvPlanung.Name = "lvPlanung";
            this.lvPlanung.Protected = false;
            this.lvPlanung.Size = new System.Drawing.Size(786, 297);
            this.lvPlanung.TabIndex = 1;
            this.lvPlanung.UseCompatibleStateImageBehavior = false;
            this.lvPlanung.View = System.Windows.Forms.View.Details;
            this.lvPlanung.SelectedIndexChanged += new System.EventHandler(this.lvPlanung_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Auftrag-Nr.";
            this.columnHeader1.Width = 80;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Typ";
            this.columnHeader2.Width = 40;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Technologie";
            this.columnHeader3.Width = 150;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Menge";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader4.Width = 130;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Beginn";
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader5.Width = 130;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Ende";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader6.Width = 130;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "angelegt";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader7.Width = 90;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "eingesteuert";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader8.Width = 90;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Kunde";
            this.columnHeader9.Width = 200;
            // 
            // laErgebnisse
            // 
            this.laErgebnisse.Location = new System.Drawing.Point(8, 80);
            this.laErgebnisse.Name = "laErgebnisse";
            this.laErgebnisse.Size = new System.Drawing.Size(800, 24);
            this.laErgebnisse.TabIndex = 16;
            this.laErgebnisse.Text = "Ergebnisse";
            this.laErgebnisse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // la4
            // 
            this.la4.Location = new System.Drawing.Point(416, 52);
            this.la4.Name = "la4";
            this.la4.Size = new System.Drawing.Size(96, 24);
            this.la4.TabIndex = 15;
            this.la4.Text = "ab Datensatz";
            this.la4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // la5
            // 
            this.la5.Location = new System.Drawing.Point(624, 52);
            this.la5.Name = "la5";
            this.la5.Size = new System.Drawing.Size(80, 24);
            this.la5.TabIndex = 14;
            this.la5.Text = "ab Datum";
            this.la5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // la3
            // 
            this.la3.Location = new System.Drawing.Point(416, 24);
            this.la3.Name = "la3";
            this.la3.Size = new System.Drawing.Size(96, 24);
            this.la3.TabIndex = 13;
            this.la3.Text = "Technologie";
            this.la3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // la2
            // 
            this.la2.Location = new System.Drawing.Point(8, 52);
            this.la2.Name = "la2";
            this.la2.Size = new System.Drawing.Size(96, 24);
            this.la2.TabIndex = 12;
            this.la2.Text = "Kunde";
            this.la2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(8, 24);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(96, 24);
            this.zephirLabel1.TabIndex = 11;
            this.zephirLabel1.Text = "Fert.-Auftrag";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAb
            // 
            this.tbAb.Location = new System.Drawing.Point(512, 52);
            this.tbAb.Name = "tbAb";
            this.tbAb.Size = new System.Drawing.Size(97, 21);
            this.tbAb.TabIndex = 10;
            this.tbAb.Leave += new System.EventHandler(this.tbAb_Leave);
            // 
            // tbDatum
            // 
            this.tbDatum.BackColor = System.Drawing.Color.Beige;
            this.tbDatum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbDatum.Location = new System.Drawing.Point(704, 52);
            this.tbDatum.Name = "tbDatum";
            this.tbDatum.Protected = true;
            this.tbDatum.ReadOnly = true;
            this.tbDatum.Size = new System.Drawing.Size(104, 21);
            this.tbDatum.TabIndex = 9;
            this.tbDatum.TabStop = false;
            // 
            // ucKunde
            // 
            this.ucKunde.AnsprechpartnerPflicht = false;
            this.ucKunde.KundenNummer = "";
            this.ucKunde.KundeValidieren = true;
            this.ucKunde.Location = new System.Drawing.Point(104, 52);
            this.ucKunde.Name = "ucKunde";
            this.ucKunde.Size = new System.Drawing.Size(280, 20);
            this.ucKunde.TabIndex = 8;
            this.ucKunde.AuswahlGeändert += new System.EventHandler(this.ucKunde_AuswahlGeändert);
            // 
            // ucTechnologie
            // 
            this.ucTechnologie.Location = new System.Drawing.Point(512, 24);
            this.ucTechnologie.Name = "ucTechnologie";
            this.ucTechnologie.Size = new System.Drawing.Size(296, 21);
            this.ucTechnologie.TabIndex = 7;
            this.ucTechnologie.AuswahlGeändert += new System.EventHandler(this.ucTechnologie_AuswahlGeändert);
            // 
            // ucFA
            // 
            this.ucFA.Fertigungsauftrag = null;
            this.ucFA.Location = new System.Drawing.Point(104, 24);
            this.ucFA.Name = "ucFA";
            this.ucFA.Size = new System.Drawing.Size(280, 21);
            this.ucFA.TabIndex = 6;
            this.ucFA.AuswahlGeändert += new System.EventHandler(this.ucFA_AuswahlGeändert);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buAbbrechen.Location = new System.Drawing.Point(703, 451);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(105, 24);
            this.buAbbrechen.TabIndex = 2;
            this.buAbbrechen.Text = "&Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buOK.Location = new System.Drawing.Point(528, 451);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(164, 24);
            this.buOK.TabIndex = 1;
            this.buOK.Text = "In Plantafel &suchen";
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // FASuchenDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(818, 484);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FASuchenDialog";
            this.Text = "Fertigungsauftragsübersicht";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tab.ResumeLayout(false);
            this.tabAufträge.ResumeLayout(false);
            this.tabAngebote.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
