/*
 * Shows the manufacturing order linked to a stock object in a user control: the order's header
 * fields, the stock movements booked against it, and its linked documents. The constructor builds
 * the controls and translates their labels, but only when a user is logged in. FillMaske then does
 * the loading in four steps: it loads the order from the object's order ID, copies header values
 * into the text boxes and pickers, queries the movements into the list view, and finally
 * initialises the document control with the order ID. FAID reads the stored order, so it works
 * only after FillMaske has loaded one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DatabaseLibrary;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;

using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien;

namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// Fertigungsauftragsdetails zu einem Wareneingang/-ausgang
    /// </summary>
    public class FertigungsauftragDetailWawi : ZephirUserControl, WaWi.Artikel.Serials.IFertigungsauftragDetailWawi
    {
        /// <summary>
        /// Holds the order loaded by the last FillMaske call; it stays null until then, and FAID
        /// and the error caption both read it.
        /// </summary>
        private Fertigungsauftrag auftrag;

        /// <summary>
        /// Assigned from the current user's connection in FillMaske just before the movement query;
        /// it is not set in the constructor.
        /// </summary>
        public DB_Connection dbConn;
        /// <summary>
        /// Overwritten for every result row, so after loading it holds the movement type of the
        /// last row read.
        /// </summary>
        private bool Einlagerung;

        /// <summary>
        /// Designer container, disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private GroupBox gbDetail;
        private ZephirTextBox tbAuftrag;
        private Label laZeichnungNr;
        private Label laBearbeiter;
        private Label laBez2;
        private Label laBez;
        private Label laStatus;
        private Label laArt;
        private Label laEingesteuert;
        private Label laEnde;
        private Label laStart;
        private Label laVon;
        private Label laVersion;
        private ZephirTextBox tbVersion;
        private ZephirTextBox tbZeichn;
        private WindowsControlLibrary.Benutzerverwaltung.UserPicker ucBearbeiter;
        private ZephirTextBox tbBezeichnug2;
        private TechnologiePicker ucTechnologie;
        private ZephirTextBox tbStatus;
        private ZephirTextBox tbArt;
        private ZephirDatePicker dateStart;
        private ZephirDatePicker dateEnde;
        private ZephirDatePicker dateEingesteuert;
        private ZephirDatePicker dateVon;
        private Label laAuftrag;
        private GroupBox gbObjekte;
        /// <summary>
        /// Column reordering is enabled on this list, so FillMaske fills sub-items through each
        /// column's Index rather than by position.
        /// </summary>
        private ZephirListView lvObjekte;
        private ColumnHeader chPosition;
        private ColumnHeader chBez;
        private ColumnHeader chArt;
        private ColumnHeader chSerie;
        private ColumnHeader chCharge;
        private ColumnHeader chMenge;
        private ColumnHeader chLagerort;
        private ColumnHeader chZeit;
        private ZephirSplitter zephirSplitter1;
        private System.Windows.Forms.GroupBox gbBelege;
        /// <summary>
        /// Filled by Init with the order ID at the end of a successful FillMaske.
        /// </summary>
        private BelegZuordnungControl ucBelege;
        #region Initialization

        /// <summary>
        /// Bietet Zugriff auf faID
        /// </summary>
        public int FAID
        {
            // Throws if read before FillMaske has loaded an order, because auftrag is still null
            // then.
            get { return auftrag.ID; }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public FertigungsauftragDetailWawi()
        {

            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Without a logged-in user (for example in the designer) translation and labels are
            // skipped.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;

            // Runs after InitializeComponent, because the translation walks controls that must
            // already exist.
            Sprachtools.ControlÜbersetzen(this);

            // This label takes its text from the PPS domain, overriding the generic translation
            // applied just above.
            laBearbeiter.Text = Sprachtools.TranslateDom(Domain.PPS, "Bearbeiter");
        }

        /// <summary>
        /// Runs the parameterless constructor; the displayed order still comes only from FillMaske.
        /// </summary>
        public FertigungsauftragDetailWawi(int faID)
            : this()
        {
        }
        #endregion

        /// <summary>
        /// Setzen des auf dem Formular anzuzeigenden Inhalts
        /// </summary>
        public void FillMaske(WaWi.Artikel.Serials.FertigungsObjekt lo)
        {
            // Order ID 0 means no order is linked, and without a current user there is no database
            // connection, so the panel stays empty.
            if (lo.FEAuftragID == 0 || WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;

            // The connection must be set here because the query further down runs on it.
            this.dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;

            // The constructor result is never null, so this check never returns; an unknown ID
            // surfaces inside the Fertigungsauftrag object instead.
            this.auftrag = new Fertigungsauftrag(lo.FEAuftragID);
            if (this.auftrag == null)
                return;

            //Auftrag
            this.tbAuftrag.Text = this.auftrag.VolleNummer;
            // The order kind is shown through its ToString text.
            tbArt.Text = this.auftrag.Art.ToString();
            tbStatus.Text = this.auftrag.Status.Bezeichnung;
            // The picker receives the whole technology object, while the next lines copy its
            // designation and its Bearbeiter ID into separate controls.
            ucTechnologie.Technologie = this.auftrag.Technologie;
            // Technologie and its Bearbeiter are dereferenced without a check, so the order must
            // have both.
            tbBezeichnug2.Text = this.auftrag.Technologie.Bezeichnung;
            this.ucBearbeiter.DatensatzID = this.auftrag.Technologie.Bearbeiter.ID;
            tbZeichn.Text = this.auftrag.ZeichnungsNummer;
            // Version is optional and shows as an empty box when absent.
            tbVersion.Text = this.auftrag.Version != null ? this.auftrag.Version.ToString() : "";
            this.dateVon.ZephirValue = this.auftrag.VersionVon;
            this.dateStart.ZephirValue = this.auftrag.WunschStart;
            this.dateEnde.ZephirValue = this.auftrag.WunschFertig;

            // The try block covers both the movement query and the document control, so a failure
            // in either one is handled by the single catch below.
            try
            {
                //Lagerbewegungen zum Fertigungsauftrag
                string sql = "SELECT lbw.dateBewegDatum, lbw.aSeriennummer, lbw.aChargennummer, lbw.bbewegungtyp, lbw.fpMenge, v.aBez, lo.aBez AS LagerOrtName, tp.PosNummer, tp.positionid, tpm.techposid FROM lagerbewegung lbw JOIN Lagerplatz lp ON lbw.LagerplatzID = lp.LagerplatzID JOIN LagerOrt lo ON lp.LagerortID = lo.LagerOrtID JOIN varianten v ON lbw.variantenid = v.variantenid LEFT JOIN techposmatzuordnung tpm ON (v.variantenid = tpm.variantenid) AND (tpm.obertechnologieid = " + this.auftrag.Technologie.ID.ToString() + ") LEFT JOIN techposition tp ON tpm.techposID = tp.positionID WHERE (lbw.FEAuftragID = " + this.auftrag.ID.ToString() + ") AND (bbewegungtyp = 0) UNION SELECT lbw.dateBewegDatum, lbw.aSeriennummer, lbw.aChargennummer, lbw.bbewegungtyp, lbw.fpMenge, v.aBez, lo.aBez AS LagerOrtName, ('') AS PosNummer, ('') AS positionid, ('') AS techposid FROM lagerbewegung lbw  JOIN Lagerplatz lp ON lbw.LagerplatzID = lp.LagerplatzID JOIN LagerOrt lo ON lp.LagerortID = lo.LagerOrtID JOIN varianten v ON lbw.variantenid = v.variantenid WHERE (lbw.FEAuftragID = " + this.auftrag.ID.ToString() + ") AND (bbewegungtyp = 1)";

                // Cleared before reading so that repeated calls do not pile up rows.
                lvObjekte.Items.Clear();

                // The query has its IDs written into the text, so it passes an empty parameter
                // array. It is a UNION of two selects. Type 0 rows are left-joined to the
                // technology position mapping for this order's technology, so they can carry a
                // position number. Type 1 rows get empty position columns. UNION drops exact
                // duplicate rows: two identical movements with the same time, serial, batch and
                // quantity show as one row. A variant mapped to two positions gives two rows.
                using (DataReaderEx reader = this.dbConn.getResultReaderEx(sql, new Parameter[0]))
                {
                    // Each result row becomes one list row; an empty result leaves the cleared
                    // list empty.
                    while (reader.Read())
                    {
                        // The row is created with one empty sub-item per column, so sub-items can
                        // be addressed by column index regardless of column order.
                        ListViewItem lvi = new ListViewItem(new string[lvObjekte.Columns.Count]);

                        // The null-safe read is needed because the left join yields no position
                        // number when the variant has no mapping.
                        lvi.SubItems[chPosition.Index].Text = reader.GetNullsafeString("PosNummer");
                        // The variant designation goes into the designation column.
                        lvi.SubItems[chBez.Index].Text = reader.GetString("aBez").ToString();

                        // The movement type is read as a boolean: true means receipt, false means
                        // withdrawal.
                        this.Einlagerung = reader.GetBoolean("bbewegungtyp");
                        // A bit value of 1 reads as true, so the type 1 rows, which have no
                        // position, show as Einlagerung.
                        if (this.Einlagerung)
                            lvi.SubItems[chArt.Index].Text = "Einlagerung";
                        else
                            lvi.SubItems[chArt.Index].Text = "Entnahme";

                        lvi.SubItems[chSerie.Index].Text = reader.GetString("aSeriennummer");
                        lvi.SubItems[chCharge.Index].Text = reader.GetString("achargennummer");
                        // The quantity is read as text and parsed with the current culture before
                        // being formatted for display.
                        lvi.SubItems[chMenge.Index].Text = Format.NKSMinAnzeige(decimal.Parse(reader.GetString("fpMenge")));
                        // The storage location name comes from the LagerOrt table, reached through
                        // the storage place of the movement.
                        lvi.SubItems[chLagerort.Index].Text = reader.GetString("LagerOrtName").ToString();
                        // The movement time is shown as the reader's string form of the date
                        // column, with no formatting of its own.
                        lvi.SubItems[chZeit.Index].Text = reader.GetString("datebewegdatum").ToString();

                        // Rows are added one at a time while reading, so an error part-way leaves
                        // earlier rows in the list until the catch clears them.
                        lvObjekte.Items.Add(lvi);
                    }
                }

                // Linked documents load only if the movement list loaded without error; any
                // exception aborts both, empties the list and is shown to the user.
                ucBelege.Init(this.auftrag.ID);
            }
            catch (Exception ex)
            {
                // Removes the rows added before the failure, so the list never shows a partial
                // result.
                lvObjekte.Items.Clear();
                // The dialog caption joins the order number label text with the order's full
                // number to show which order failed.
                MessageBox.Show(ex.Message, laAuftrag.Text + " " + this.auftrag.VolleNummer, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose; the finalizer path skips them.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base class is disposed in both cases.
            base.Dispose(disposing);
        }
        #endregion

        #region Code, der vom Windows-Formulardesigner generiert wurde.

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.gbDetail = new System.Windows.Forms.GroupBox();
            this.dateStart = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateEnde = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateEingesteuert = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.tbVersion = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbZeichn = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.ucBearbeiter = new WindowsControlLibrary.Benutzerverwaltung.UserPicker();
            this.tbBezeichnug2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.ucTechnologie = new PPS.Planung.Technologien.TechnologiePicker();
            this.tbStatus = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbArt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbAuftrag = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laEingesteuert = new System.Windows.Forms.Label();
            this.laEnde = new System.Windows.Forms.Label();
            this.laStart = new System.Windows.Forms.Label();
            this.laVon = new System.Windows.Forms.Label();
            this.laVersion = new System.Windows.Forms.Label();
            this.laZeichnungNr = new System.Windows.Forms.Label();
            this.laBearbeiter = new System.Windows.Forms.Label();
            this.laBez2 = new System.Windows.Forms.Label();
            this.laBez = new System.Windows.Forms.Label();
            this.laStatus = new System.Windows.Forms.Label();
            this.laArt = new System.Windows.Forms.Label();
            this.laAuftrag = new System.Windows.Forms.Label();
            this.gbObjekte = new System.Windows.Forms.GroupBox();
            this.lvObjekte = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chPosition = new System.Windows.Forms.ColumnHeader();
            this.chBez = new System.Windows.Forms.ColumnHeader();
            this.chArt = new System.Windows.Forms.ColumnHeader();
            this.chSerie = new System.Windows.Forms.ColumnHeader();
            this.chCharge = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chLagerort = new System.Windows.Forms.ColumnHeader();
            this.chZeit = new System.Windows.Forms.ColumnHeader();
            this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gbBelege = new System.Windows.Forms.GroupBox();
            this.ucBelege = new PPS.Fertigungsaufträge.BelegZuordnungControl();
            this.gbDetail.SuspendLayout();
            this.gbObjekte.SuspendLayout();
            this.gbBelege.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbDetail
            // 
            this.gbDetail.Controls.Add(this.dateStart);
            this.gbDetail.Controls.Add(this.dateEnde);
            this.gbDetail.Controls.Add(this.dateEingesteuert);
            this.gbDetail.Controls.Add(this.dateVon);
            this.gbDetail.Controls.Add(this.tbVersion);
            this.gbDetail.Controls.Add(this.tbZeichn);
            this.gbDetail.Controls.Add(this.ucBearbeiter);
            this.gbDetail.Controls.Add(this.tbBezeichnug2);
            this.gbDetail.Controls.Add(this.ucTechnologie);
            this.gbDetail.Controls.Add(this.tbStatus);
            this.gbDetail.Controls.Add(this.tbArt);
            this.gbDetail.Controls.Add(this.tbAuftrag);
            this.gbDetail.Controls.Add(this.laEingesteuert);
            this.gbDetail.Controls.Add(this.laEnde);
            this.gbDetail.Controls.Add(this.laStart);
            this.gbDetail.Controls.Add(this.laVon);
            this.gbDetail.Controls.Add(this.laVersion);
            this.gbDetail.Controls.Add(this.laZeichnungNr);
            this.gbDetail.Controls.Add(this.laBearbeiter);
            this.gbDetail.Controls.Add(this.laBez2);
            this.gbDetail.Controls.Add(this.laBez);
            this.gbDetail.Controls.Add(this.laStatus);
            this.gbDetail.Controls.Add(this.laArt);
            this.gbDetail.Controls.Add(this.laAuftrag);
            this.gbDetail.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbDetail.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gbDetail.Location = new System.Drawing.Point(0, 0);
            this.gbDetail.Name = "gbDetail";
            this.gbDetail.Size = new System.Drawing.Size(653, 234);
            this.gbDetail.TabIndex = 0;
            this.gbDetail.TabStop = false;
            this.gbDetail.Text = "Fertigungsauftragsdetails";
            // 
            // dateStart
            // 
            this.dateStart.Location = new System.Drawing.Point(104, 201);
            this.dateStart.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateStart.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateStart.Name = "dateStart";
            this.dateStart.Size = new System.Drawing.Size(88, 21);
            this.dateStart.TabIndex = 23;
            // 
            // dateEnde
            // 
            this.dateEnde.Location = new System.Drawing.Point(254, 201);
            this.dateEnde.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateEnde.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateEnde.Name = "dateEnde";
            this.dateEnde.Size = new System.Drawing.Size(88, 21);
            this.dateEnde.TabIndex = 22;
            // 
            // dateEingesteuert
            // 
            this.dateEingesteuert.Location = new System.Drawing.Point(451, 201);
            this.dateEingesteuert.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateEingesteuert.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateEingesteuert.Name = "dateEingesteuert";
            this.dateEingesteuert.Size = new System.Drawing.Size(88, 21);
            this.dateEingesteuert.TabIndex = 21;
            // 
            // dateVon
            // 
            this.dateVon.Location = new System.Drawing.Point(451, 162);
            this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateVon.Name = "dateVon";
            this.dateVon.Size = new System.Drawing.Size(88, 21);
            this.dateVon.TabIndex = 20;
            // 
            // tbVersion
            // 
            this.tbVersion.Location = new System.Drawing.Point(290, 165);
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Size = new System.Drawing.Size(111, 21);
            this.tbVersion.TabIndex = 19;
            // 
            // tbZeichn
            // 
            this.tbZeichn.Location = new System.Drawing.Point(104, 165);
            this.tbZeichn.Name = "tbZeichn";
            this.tbZeichn.Size = new System.Drawing.Size(116, 21);
            this.tbZeichn.TabIndex = 18;
            // 
            // ucBearbeiter
            // 
            this.ucBearbeiter.Location = new System.Drawing.Point(104, 133);
            this.ucBearbeiter.Name = "ucBearbeiter";
            this.ucBearbeiter.Size = new System.Drawing.Size(434, 23);
            this.ucBearbeiter.TabIndex = 17;
            // 
            // tbBezeichnug2
            // 
            this.tbBezeichnug2.Location = new System.Drawing.Point(104, 96);
            this.tbBezeichnug2.Name = "tbBezeichnug2";
            this.tbBezeichnug2.Size = new System.Drawing.Size(434, 21);
            this.tbBezeichnug2.TabIndex = 16;
            // 
            // ucTechnologie
            // 
            this.ucTechnologie.Location = new System.Drawing.Point(104, 65);
            this.ucTechnologie.Name = "ucTechnologie";
            this.ucTechnologie.Size = new System.Drawing.Size(434, 24);
            this.ucTechnologie.TabIndex = 15;
            // 
            // tbStatus
            // 
            this.tbStatus.Location = new System.Drawing.Point(436, 28);
            this.tbStatus.Name = "tbStatus";
            this.tbStatus.Size = new System.Drawing.Size(102, 21);
            this.tbStatus.TabIndex = 14;
            // 
            // tbArt
            // 
            this.tbArt.Location = new System.Drawing.Point(248, 28);
            this.tbArt.Name = "tbArt";
            this.tbArt.Size = new System.Drawing.Size(125, 21);
            this.tbArt.TabIndex = 13;
            // 
            // tbAuftrag
            // 
            this.tbAuftrag.Location = new System.Drawing.Point(104, 28);
            this.tbAuftrag.Name = "tbAuftrag";
            this.tbAuftrag.Size = new System.Drawing.Size(104, 21);
            this.tbAuftrag.TabIndex = 12;
            // 
            // laEingesteuert
            // 
            this.laEingesteuert.AutoSize = true;
            this.laEingesteuert.Location = new System.Drawing.Point(346, 204);
            this.laEingesteuert.Name = "laEingesteuert";
            this.laEingesteuert.Size = new System.Drawing.Size(98, 15);
            this.laEingesteuert.TabIndex = 11;
            this.laEingesteuert.Text = "Eingesteuert am";
            // 
            // laEnde
            // 
            this.laEnde.AutoSize = true;
            this.laEnde.Location = new System.Drawing.Point(196, 205);
            this.laEnde.Name = "laEnde";
            this.laEnde.Size = new System.Drawing.Size(53, 15);
            this.laEnde.TabIndex = 10;
            this.laEnde.Text = "FA-Ende";
            // 
            // laStart
            // 
            this.laStart.AutoSize = true;
            this.laStart.Location = new System.Drawing.Point(13, 205);
            this.laStart.Name = "laStart";
            this.laStart.Size = new System.Drawing.Size(49, 15);
            this.laStart.TabIndex = 9;
            this.laStart.Text = "FA-Start";
            // 
            // laVon
            // 
            this.laVon.AutoSize = true;
            this.laVon.Location = new System.Drawing.Point(407, 168);
            this.laVon.Name = "laVon";
            this.laVon.Size = new System.Drawing.Size(27, 15);
            this.laVon.TabIndex = 8;
            this.laVon.Text = "Von";
            // 
            // laVersion
            // 
            this.laVersion.AutoSize = true;
            this.laVersion.Location = new System.Drawing.Point(233, 168);
            this.laVersion.Name = "laVersion";
            this.laVersion.Size = new System.Drawing.Size(48, 15);
            this.laVersion.TabIndex = 7;
            this.laVersion.Text = "Version";
            // 
            // laZeichnungNr
            // 
            this.laZeichnungNr.AutoSize = true;
            this.laZeichnungNr.Location = new System.Drawing.Point(13, 168);
            this.laZeichnungNr.Name = "laZeichnungNr";
            this.laZeichnungNr.Size = new System.Drawing.Size(65, 15);
            this.laZeichnungNr.TabIndex = 6;
            this.laZeichnungNr.Text = "Zeichn. Nr.";
            // 
            // laBearbeiter
            // 
            this.laBearbeiter.AutoSize = true;
            this.laBearbeiter.Location = new System.Drawing.Point(13, 133);
            this.laBearbeiter.Name = "laBearbeiter";
            this.laBearbeiter.Size = new System.Drawing.Size(64, 15);
            this.laBearbeiter.TabIndex = 5;
            this.laBearbeiter.Text = "?";
            // 
            // laBez2
            // 
            this.laBez2.AutoSize = true;
            this.laBez2.Location = new System.Drawing.Point(13, 100);
            this.laBez2.Name = "laBez2";
            this.laBez2.Size = new System.Drawing.Size(88, 15);
            this.laBez2.TabIndex = 4;
            this.laBez2.Text = "Bezeichnung 2";
            // 
            // laBez
            // 
            this.laBez.AutoSize = true;
            this.laBez.Location = new System.Drawing.Point(13, 66);
            this.laBez.Name = "laBez";
            this.laBez.Size = new System.Drawing.Size(80, 15);
            this.laBez.TabIndex = 3;
            this.laBez.Text = "Bez. 1 (Tech.)";
            // 
            // laStatus
            // 
            this.laStatus.AutoSize = true;
            this.laStatus.Location = new System.Drawing.Point(387, 32);
            this.laStatus.Name = "laStatus";
            this.laStatus.Size = new System.Drawing.Size(42, 15);
            this.laStatus.TabIndex = 2;
            this.laStatus.Text = "Status";
            // 
            // laArt
            // 
            this.laArt.AutoSize = true;
            this.laArt.Location = new System.Drawing.Point(217, 31);
            this.laArt.Name = "laArt";
            this.laArt.Size = new System.Drawing.Size(21, 15);
            this.laArt.TabIndex = 1;
            this.laArt.Text = "Art";
            // 
            // laAuftrag
            // 
            this.laAuftrag.AutoSize = true;
            this.laAuftrag.Location = new System.Drawing.Point(13, 32);
            this.laAuftrag.Name = "laAuftrag";
            this.laAuftrag.Size = new System.Drawing.Size(64, 15);
            this.laAuftrag.TabIndex = 0;
            this.laAuftrag.Text = "Auftrag-Nr.";
            // 
            // gbObjekte
            // 
            this.gbObjekte.Controls.Add(this.lvObjekte);
            this.gbObjekte.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbObjekte.Location = new System.Drawing.Point(0, 234);
            this.gbObjekte.Name = "gbObjekte";
            this.gbObjekte.Size = new System.Drawing.Size(653, 106);
            this.gbObjekte.TabIndex = 2;
            this.gbObjekte.TabStop = false;
            // 
            // lvObjekte
            // 
            this.lvObjekte.AllowColumnReorder = true;
            this.lvObjekte.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvObjekte.BackColor = System.Drawing.SystemColors.Window;
            this.lvObjekte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosition,
            this.chBez,
            this.chArt,
            this.chSerie,
            this.chCharge,
            this.chMenge,
            this.chLagerort,
            this.chZeit});
            this.lvObjekte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvObjekte.FullRowSelect = true;
            this.lvObjekte.GridLines = true;
            this.lvObjekte.HideSelection = false;
            this.lvObjekte.Location = new System.Drawing.Point(9, 18);
            this.lvObjekte.Name = "lvObjekte";
            this.lvObjekte.Protected = false;
            this.lvObjekte.Size = new System.Drawing.Size(627, 82);
            this.lvObjekte.SpalteAnpassen = true;
            this.lvObjekte.TabIndex = 0;
            this.lvObjekte.UseCompatibleStateImageBehavior = false;
            this.lvObjekte.View = System.Windows.Forms.View.Details;
            // 
            // chPosition
            // 
            this.chPosition.Text = "Position";
            // 
            // chBez
            // 
            this.chBez.Text = "Bezeichnung";
            // 
            // chArt
            // 
            this.chArt.Text = "Art";
            // 
            // chSerie
            // 
            this.chSerie.Text = "Seriennr.";
            // 
            // chCharge
            // 
            this.chCharge.Text = "Chargennr.";
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            // 
            // chLagerort
            // 
            this.chLagerort.Text = "Lagerort";
            // 
            // chZeit
            // 
            this.chZeit.Text = "Zeit";
            // 
            // zephirSplitter1
            // 
            this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.zephirSplitter1.Location = new System.Drawing.Point(0, 340);
            this.zephirSplitter1.MinExtra = 50;
            this.zephirSplitter1.MinSize = 50;
            this.zephirSplitter1.Name = "zephirSplitter1";
            this.zephirSplitter1.Size = new System.Drawing.Size(653, 22);
            this.zephirSplitter1.TabIndex = 3;
            this.zephirSplitter1.TabStop = false;
            // 
            // gbBelege
            // 
            this.gbBelege.Controls.Add(this.ucBelege);
            this.gbBelege.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBelege.Location = new System.Drawing.Point(0, 362);
            this.gbBelege.Name = "gbBelege";
            this.gbBelege.Size = new System.Drawing.Size(653, 334);
            this.gbBelege.TabIndex = 4;
            this.gbBelege.TabStop = false;
            this.gbBelege.Text = "Belege";
            // 
            // ucBelege
            // 
            this.ucBelege.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucBelege.BackColor = System.Drawing.SystemColors.Control;
            this.ucBelege.Location = new System.Drawing.Point(3, 17);
            this.ucBelege.Name = "ucBelege";
            this.ucBelege.Size = new System.Drawing.Size(632, 311);
            this.ucBelege.TabIndex = 0;
            // 
            // FertigungsauftragDetailWawi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbBelege);
            this.Controls.Add(this.zephirSplitter1);
            this.Controls.Add(this.gbObjekte);
            this.Controls.Add(this.gbDetail);
            this.Name = "FertigungsauftragDetailWawi";
            this.Size = new System.Drawing.Size(653, 696);
            this.gbDetail.ResumeLayout(false);
            this.gbDetail.PerformLayout();
            this.gbObjekte.ResumeLayout(false);
            this.gbBelege.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion



    }
}
