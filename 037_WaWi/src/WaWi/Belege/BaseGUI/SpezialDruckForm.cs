/*
 * Exports, as one PDF file per row, the bills of materials linked to purchase-document positions
 * that match a date range, a document-number filter and a business partner. btRefresh_Click builds
 * the shared FROM/WHERE text in the query field and shows how many documents match. Start calls it
 * again so the export always follows the current filters, then selects StuecklisteID and
 * Belegnummer from the same text. For each row it loads the chosen form, passes the
 * bill-of-materials ID, the client company and a serial-number subreport, and writes the PDF into
 * the output folder. Drucken checks the folder and the form before calling Start.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Sql;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using FormularModul;
using FormularModul.CRXI_R2;
using WaWi.Belege.Base;
using WaWi.Stückliste;
using CallaTia;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using System.Text;
using WindowsControlLibrary.BaseControls;

namespace WaWi.Belege.BaseGUI
{
    public class SpezialDruckForm : ZephirBaseForm2
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Holds the FROM/WHERE fragment that both the count in btRefresh_Click and the row select
        /// in Start append to; it stays empty until btRefresh_Click has run, which is why Start
        /// calls it first.
        /// </summary>
        private string query = "";
        private WaWi.Geschäftspartner.GeschäftspartnerPicker ucGeschäftspartner;
        private ZephirLabel lbGeschäftspartner;
        private ZephirDatePicker dateFällig;
        private ZephirLabel lbFällig;
        private ZephirDatePicker dateBeleg;
        private ZephirLabel label12;
        private FormularModul.FormularPicker ucFormular;
        private ZephirLabel zephirLabel1;
        private ZephirTextBox ztbBelegFilter;
        private ZephirLabel zephirLabel3;
        private ZephirTextBox ztbAusgabepfad;
        private ZephirLabel zephirLabel4;
        private Button btRefresh;
        private ZephirLabel zephirLabel6;
        private ZephirLabel zephirLabel7;

        /// <summary>
        /// Only builds the controls: the toolbar setup and the default partner and form are applied
        /// by the other constructor alone.
        /// </summary>
        public SpezialDruckForm()
            : base(CallaTia.LizenzTyp.Deaktiviert, "00")
        {
            InitializeComponent();

            if (User.Current == null) return;
        }

        public SpezialDruckForm(CallaTia.LizenzTyp Lizenztyp, string Rolle)
            : base(Lizenztyp, Rolle)
        {
            InitializeComponent();

            // With no logged-in user the toolbar and pickers keep their designer values, and
            // Drucken is not set up as the export button.
            if (User.Current == null) return;

            // The print button becomes the export trigger, which runs Drucken; the editing actions
            // are switched off because this form never saves a record.
            tsDrucken.Text = "PDF-Export";
            tsDrucken.Enabled = true;
            tsDrucken.Visible = true;

            tsNeu.Enabled = false;
            tsBearbeiten.Enabled = false;
            tsSpeichern.Enabled = false;
            tsVerwerfen.Enabled = false;
            tsLöschen.Enabled = false;
            tsHilfe.Enabled = false;

            ucGeschäftspartner.GeschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.Kunde;
            ucGeschäftspartner.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(73); //STANDARD: 73 Intern > SerialNr.

            ucFormular.FormularFilter = 33620992;   //Serial-Nr. Etiketten
            ucFormular.FormularID = 33620994;       //"SerialNr. Etiketten dynamisches Blatt"
        }

        /// <summary>
        /// No record backs this form; it only reads documents and writes files.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Customer, dates, order filter, form and output path choose what is exported (this form has no edit mode): they
        /// stay open after the base has protected the fields on load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetEditable(this, true);
        }

        protected override void Drucken()
        {
            string sPath = ztbAusgabepfad.Text;

            // An empty text or a folder that does not exist stops the export before any query
            // runs.
            if (sPath == "" || !Directory.Exists(sPath))
            {
                MessageBox.Show(this, Sprachtools.Translate("Der Ausgabepfad ist ungültig."), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // A FormularID of 0 means no form is chosen, so there would be nothing to load in
            // Start.
            if (ucFormular.FormularID == 0)
            {
                MessageBox.Show(this, Sprachtools.Translate("Das Formular ist ungültig."), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // A trailing backslash is added because Start joins the folder and the file name
            // directly, e.g. "C:\Out" becomes "C:\Out\" and then "C:\Out\SL1 - AU42.pdf".
            if (!sPath.EndsWith("\\"))
                sPath += "\\";

            Start(sPath);
        }

        public void Start(string Pfad)
        {
            //Aktualisieren.
            btRefresh_Click(null, null);

            // ORDER BY 2 sorts by Belegnummer, the second selected column, so the files are
            // written in document-number order.
            ZephirDataTable dtBelege = new ZephirDataTable(this.dbConn, "SELECT b.StuecklisteID,e.Belegnummer " + query + " ORDER BY 2");

            // When no row matches, only an info box is shown and no file is written.
            if (dtBelege.RowCount == 0)
            {
                MessageBox.Show(this, "Nix da...", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            System.Windows.Forms.Application.DoEvents();

            // The row count fills the {0} placeholder of the translated question; answering No
            // ends without exporting.
            if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie den Export nun starten?\r\r" + "Es werden {0} Stücklisten exportiert.", dtBelege.RowCount), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;    

            // The progress bar has one step per row, so its Maximum equals the row count.
            WarteWin w = new WarteWin(Sprachtools.Translate("Ausgabe läuft..."));

            w.progressBar1.Minimum = 0;
            w.progressBar1.Maximum = dtBelege.RowCount;
            w.progressBar1.Step = 1;
            w.Show(this);

            System.Windows.Forms.Application.DoEvents();

            // One kernel serves the whole loop, while each report document is loaded and disposed
            // per row.
            IKernel kernel = KernelBase.CreateKernel(this.user);
            WaWi.Stückliste.Stückliste sl;            
            // i numbers duplicate file names; it is set back to 1 after each written file.
            int i = 1;
            string sFullpath = "";

            dtBelege.First();
            while (!dtBelege.EOF)
            {
                sl = new WaWi.Stückliste.Stückliste(dbConn, dtBelege.GetInt32("StuecklisteID"));
                string sAuNr = dtBelege.GetString("Belegnummer");
                ReportDocumentHolder doc = null;
                
                try
                {                    
                    
                    ArrayList pars = new ArrayList(2);

                    // The form gets two parameters: the bill-of-materials ID and the client's
                    // company name.
                    pars.Add(new FormParam("StuecklistenID", sl.SL_ID));
                    pars.Add(new FormParam("Mandant", this.user.Mandant.Firma1));

                    DataTable dtSerial = WaWi.Stückliste.SerialDruck.Init(sl.SL_ID);

                    SubreportDataSource[] subDataSource = new SubreportDataSource[1];
                    // The serial table is bound to the subreport named "SerialChargenNr".
                    subDataSource[0] = new SubreportDataSource("SerialChargenNr", dtSerial);

                    DateTime printTime;
                    doc = kernel.LoadFormular(ucFormular.FormularID, out printTime);
                    // If PrepareReport returns false, no file is written for this row and the loop
                    // goes on without a message.
                    if (kernel.PrepareReport(doc, true, false, null, null, subDataSource, pars, ""))
                    {
                        // E.g. bill of materials "SL1" and document "42" give "SL1 - AU42.pdf"; if
                        // that exists, i goes to 2 and the name becomes "SL1 - AU42 #2.pdf", then
                        // "#3" and so on until the name is free.
                        sFullpath = Pfad + sl.SL_Nummer + " - AU" + dtBelege.GetString("Belegnummer") + ".pdf";

                        while (File.Exists(sFullpath))
                        {
                            i++;
                            sFullpath = Pfad + sl.SL_Nummer + " - AU" + dtBelege.GetString("Belegnummer") + " #" + i.ToString() + ".pdf";
                        }

                        kernel.ExportToDisk(doc, ExportFormatType2.PortableDocFormat, sFullpath);

                        i = 1;
                    }
                }
                catch (Exception ex)
                {
                    // The wait window is hidden so the question can be seen, and it is not shown
                    // again for the rows that follow; No leaves the loop, and the finally block
                    // still disposes the document.
                    w.Hide();

                    if (MessageBox.Show(this, Sprachtools.Translate("Es ist ein Fehler aufgetreten, möchten sie den Export fortsetzen?\r\r") + ex.Message, "Exception", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        break;
                }               

                finally
                {
                    // The report document is disposed whether the export succeeded or not.
                    if (doc != null)
                        kernel.DisposeDocument(ref doc);
                }

                // Next and PerformStep also run after an error the user chose to skip, so every
                // row counts as a step.
                dtBelege.Next();
                w.progressBar1.PerformStep();
            }

            // This also runs after a break out of the loop, so the wait window is always closed.
            w.Hide();
            w.Dispose();

            MessageBox.Show(this, Sprachtools.Translate("Ich habe fertig."), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        protected override void UpdateButtons()
        {
            
        }

        /// <summary>
        /// Start also calls this handler with null for both arguments, so it must not use sender or
        /// e.
        /// </summary>
        private void btRefresh_Click(object sender, EventArgs e)
        {
            // Without a chosen date the range defaults to 1900-01-01 to 2100-01-01, so effectively
            // no date limit. The chosen end date is included in full.
            DateTime dtStart = new DateTime(1900, 1, 1);
            DateTime dtEnde = new DateTime(2100, 1, 1);

            if (this.dateBeleg.ZephirValue != null)
                dtStart = this.dateBeleg.ZephirValue.Date;

            // E.g. an end day D becomes midnight of D+1, so a document created at 23:59 on D still
            // passes the < test.
            if (this.dateFällig.ZephirValue != null)
                dtEnde = this.dateFällig.ZephirValue.Date.AddDays(1);

            // The fragment begins with a space because it is appended straight after "SELECT
            // COUNT(*)" and after the column list in Start; the number filter matches any
            // Belegnummer2 that contains the text, and the partner filter is added only when a
            // partner is chosen.
            query = @" FROM bestellungartikelpositionen b
                  JOIN einkaufbeleg e ON e.BelegID=b.BestellungID
                  WHERE e.dateErstellung >= " + DbTools.DateToDBValue(dtStart) + " AND e.dateErstellung < " + DbTools.DateToDBValue(dtEnde) + @"
                  AND BelegTyp=-2147483646 AND StuecklisteID IS NOT NULL" +
                  (this.ztbBelegFilter.Text == "" ? "" : String.Format(" AND e.BelegNummer2 LIKE '%{0}%'", DbTools.EscapeFullText(this.ztbBelegFilter.Text))) +
                  (this.ucGeschäftspartner.Geschäftspartner == null ? "" : String.Format(" AND GeschaeftspartnerID={0}", this.ucGeschäftspartner.Geschäftspartner.ID)) 
                  + @" ";

            object obj = this.dbConn.getScalar("SELECT COUNT(*)" + query);            
            // A null result from the count is shown as 0.
            this.zephirLabel6.Text = (obj == null ? "0" : Convert.ToString(obj)) + " Beleg(e) gefunden.";
        }


        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaWi.Belege.BaseGUI.SpezialDruckForm));
            this.lbGeschäftspartner = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateFällig = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.lbFällig = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateBeleg = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucFormular = new FormularModul.FormularPicker();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ztbBelegFilter = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ztbAusgabepfad = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.btRefresh = new System.Windows.Forms.Button();
            this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucGeschäftspartner = new WaWi.Geschäftspartner.GeschäftspartnerPicker();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(215, 406);
            this.buAbbrechen.Size = new System.Drawing.Size(84, 27);
            this.buAbbrechen.Visible = false;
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
            this.buErweitern.Location = new System.Drawing.Point(308, 406);
            this.buErweitern.Size = new System.Drawing.Size(37, 27);
            this.buErweitern.Visible = false;
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(121, 406);
            this.buOK.Size = new System.Drawing.Size(84, 27);
            this.buOK.Visible = false;
            // 
            // lbGeschäftspartner
            // 
            this.lbGeschäftspartner.Location = new System.Drawing.Point(17, 112);
            this.lbGeschäftspartner.Name = "lbGeschäftspartner";
            this.lbGeschäftspartner.Size = new System.Drawing.Size(61, 21);
            this.lbGeschäftspartner.TabIndex = 47;
            this.lbGeschäftspartner.Text = "Firma";
            this.lbGeschäftspartner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateFällig
            // 
            this.dateFällig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateFällig.Location = new System.Drawing.Point(282, 139);
            this.dateFällig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateFällig.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateFällig.Name = "dateFällig";
            this.dateFällig.Size = new System.Drawing.Size(88, 21);
            this.dateFällig.TabIndex = 53;
            this.dateFällig.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateFällig.Uhrzeitmöglich = false;
            // 
            // lbFällig
            // 
            this.lbFällig.Location = new System.Drawing.Point(208, 139);
            this.lbFällig.Name = "lbFällig";
            this.lbFällig.Size = new System.Drawing.Size(71, 21);
            this.lbFällig.TabIndex = 52;
            this.lbFällig.Text = "bis";
            this.lbFällig.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateBeleg
            // 
            this.dateBeleg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBeleg.Location = new System.Drawing.Point(112, 139);
            this.dateBeleg.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBeleg.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateBeleg.Name = "dateBeleg";
            this.dateBeleg.Size = new System.Drawing.Size(88, 21);
            this.dateBeleg.TabIndex = 51;
            this.dateBeleg.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateBeleg.Uhrzeitmöglich = false;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(17, 139);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(75, 21);
            this.label12.TabIndex = 50;
            this.label12.Text = "Datum vom";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucFormular
            // 
            this.ucFormular.FormularFilter = 0;
            this.ucFormular.FormularID = 0;
            this.ucFormular.Location = new System.Drawing.Point(112, 222);
            this.ucFormular.Name = "ucFormular";
            this.ucFormular.Size = new System.Drawing.Size(373, 21);
            this.ucFormular.TabIndex = 47;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(17, 222);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(61, 21);
            this.zephirLabel1.TabIndex = 54;
            this.zephirLabel1.Text = "Formular";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ztbBelegFilter
            // 
            this.ztbBelegFilter.BackColor = System.Drawing.SystemColors.Window;
            this.ztbBelegFilter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ztbBelegFilter.Location = new System.Drawing.Point(112, 166);
            this.ztbBelegFilter.MaxLength = 32767;
            this.ztbBelegFilter.Name = "ztbBelegFilter";
            this.ztbBelegFilter.Size = new System.Drawing.Size(373, 21);
            this.ztbBelegFilter.TabIndex = 55;
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.Location = new System.Drawing.Point(17, 249);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(86, 21);
            this.zephirLabel3.TabIndex = 58;
            this.zephirLabel3.Text = "Ausgabepfad";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ztbAusgabepfad
            // 
            this.ztbAusgabepfad.BackColor = System.Drawing.SystemColors.Window;
            this.ztbAusgabepfad.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ztbAusgabepfad.Location = new System.Drawing.Point(112, 249);
            this.ztbAusgabepfad.MaxLength = 32767;
            this.ztbAusgabepfad.Name = "ztbAusgabepfad";
            this.ztbAusgabepfad.Size = new System.Drawing.Size(373, 21);
            this.ztbAusgabepfad.TabIndex = 57;
            // 
            // zephirLabel4
            // 
            this.zephirLabel4.Location = new System.Drawing.Point(17, 166);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(95, 21);
            this.zephirLabel4.TabIndex = 60;
            this.zephirLabel4.Text = "Kundenauftrag";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btRefresh
            // 
            this.btRefresh.Location = new System.Drawing.Point(112, 317);
            this.btRefresh.Name = "btRefresh";
            this.btRefresh.Size = new System.Drawing.Size(99, 48);
            this.btRefresh.TabIndex = 61;
            this.btRefresh.Text = "Aktualisieren";
            this.btRefresh.UseVisualStyleBackColor = true;
            this.btRefresh.Click += new System.EventHandler(this.btRefresh_Click);
            // 
            // zephirLabel6
            // 
            this.zephirLabel6.Location = new System.Drawing.Point(112, 284);
            this.zephirLabel6.Name = "zephirLabel6";
            this.zephirLabel6.Size = new System.Drawing.Size(373, 21);
            this.zephirLabel6.TabIndex = 63;
            this.zephirLabel6.Text = "0 Beleg(e) gefunden";
            this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel7
            // 
            this.zephirLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel7.BackColor = System.Drawing.SystemColors.ControlLight;
            this.zephirLabel7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.zephirLabel7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.zephirLabel7.ForeColor = System.Drawing.Color.Red;
            this.zephirLabel7.Location = new System.Drawing.Point(17, 64);
            this.zephirLabel7.Name = "zephirLabel7";
            this.zephirLabel7.Size = new System.Drawing.Size(119, 24);
            this.zephirLabel7.TabIndex = 64;
            this.zephirLabel7.Text = "  VALNEFEN (Intern)";
            this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucGeschäftspartner
            // 
            this.ucGeschäftspartner.GeschäftspartnerÄnderbar = true;
            this.ucGeschäftspartner.Location = new System.Drawing.Point(112, 112);
            this.ucGeschäftspartner.Name = "ucGeschäftspartner";
            this.ucGeschäftspartner.NummerValidieren = true;
            this.ucGeschäftspartner.Size = new System.Drawing.Size(373, 21);
            this.ucGeschäftspartner.TabIndex = 48;
            // 
            // SpezialDruckForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 386);
            this.Controls.Add(this.dateFällig);
            this.Controls.Add(this.zephirLabel7);
            this.Controls.Add(this.zephirLabel6);
            this.Controls.Add(this.btRefresh);
            this.Controls.Add(this.zephirLabel4);
            this.Controls.Add(this.zephirLabel3);
            this.Controls.Add(this.ztbAusgabepfad);
            this.Controls.Add(this.ztbBelegFilter);
            this.Controls.Add(this.zephirLabel1);
            this.Controls.Add(this.ucGeschäftspartner);
            this.Controls.Add(this.lbGeschäftspartner);
            this.Controls.Add(this.lbFällig);
            this.Controls.Add(this.dateBeleg);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.ucFormular);
            this.Name = "SpezialDruckForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PDF-Export von Stücklisten aus Aufträgen";
            this.Controls.SetChildIndex(this.ucFormular, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.label12, 0);
            this.Controls.SetChildIndex(this.dateBeleg, 0);
            this.Controls.SetChildIndex(this.lbFällig, 0);
            this.Controls.SetChildIndex(this.lbGeschäftspartner, 0);
            this.Controls.SetChildIndex(this.ucGeschäftspartner, 0);
            this.Controls.SetChildIndex(this.zephirLabel1, 0);
            this.Controls.SetChildIndex(this.ztbBelegFilter, 0);
            this.Controls.SetChildIndex(this.ztbAusgabepfad, 0);
            this.Controls.SetChildIndex(this.zephirLabel3, 0);
            this.Controls.SetChildIndex(this.zephirLabel4, 0);
            this.Controls.SetChildIndex(this.btRefresh, 0);
            this.Controls.SetChildIndex(this.zephirLabel6, 0);
            this.Controls.SetChildIndex(this.zephirLabel7, 0);
            this.Controls.SetChildIndex(this.dateFällig, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
