using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Security.Permissions;

using PeriodenAbschluss.Umsatzsteuer;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace PeriodenAbschluss.Elster
{
    /// <summary>
    /// Zusammenfassende Beschreibung für ElsterFormular.
    /// </summary>
	public class ElsterFormular : WindowsControlLibrary.Base.ZephirBaseDialog
	{
        private const string http_proxy_host = "http.proxy_host\0";
        private const string http_proxy_port = "http.proxy_port\0";

        enum WAY : int
        {
            ESTPoverHTTPS = 3,
            ESTP = 1,
        }
        public enum eric_bearbeitung_flag_t
        {
            ERIC_VALIDIERE = 2,
            ERIC_SENDE = 4,
            ERIC_VALIDIERE_UND_SENDE = 6,
            ERIC_PRINT_PDF = 32,
            ERIC_VALIDIERE_UND_PRINT_PDF = 34,
            ERIC_VALIDIERE_UND_SENDE_UND_PRINT_PDF = 38,
            ERIC_PRUEFE_HINWEISE = 128,
            ERIC_VALIDIERE_UND_PRUEFE_HINWEISE = 130,
        };
        private ElsterXML datei;

        static bool initERiC;

        private static string elsterPath;
        [DatabaseLibrary.Misc.ZephirNonSerialisable]
        internal static string ElsterPath
        {
            get
            {
                if (string.IsNullOrEmpty(elsterPath) == false)
                    return elsterPath;

                try
                {
                    elsterPath = User.AppDataPath + "ELSTER";

                    FileIOPermission fileIOPerm = new FileIOPermission(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, elsterPath);
                    if (Directory.Exists(elsterPath) == false)
                    {
                        Directory.CreateDirectory(elsterPath);
                    }
                }
                catch
                    (Exception ex)
                {
#if TRACE
                    Trace.WriteLine(ex.Message, "AppDataPath");
#endif
                    elsterPath = Application.StartupPath;
                }

                elsterPath += @"\";
                return elsterPath;
            }
        }

        private User user;
        private UStErklärung UStE;
        private UStVoranmeldung UStVA;
        private ZMeldung ZMeldung;
        public System.Collections.Generic.List<string> nutzdatenblöcke = new System.Collections.Generic.List<string>();

        public enum Abholungsschritt
        {
            keineAbholung,
            Anfrage,
            Abholung,
            Bestätigung
        }
        private bool Bescheidabholung = true;
        private bool Zertifizierung = true;
        private bool testsendung;
        private string SteuerNummer_Elster;
        private string Fehler = "";
        private string Pin = "";
        public string serverantwort = "";
        private string Zertifikatspfad = "";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbDaten;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbSteuernummer;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private System.Windows.Forms.GroupBox gbPlausi;
        private System.Windows.Forms.ToolStrip toolBar1;
        private System.Windows.Forms.ToolStripButton buPlausi;
        private System.Windows.Forms.ToolStripButton buVorschau;
        private System.Windows.Forms.ToolStripButton buSenden;
        private System.Windows.Forms.ToolStripButton buElsterBeenden;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ToolStripButton buElsterHilfe;
        private WindowsControlLibrary.AnschriftControls.AnschriftsFeld anschriftsFeld;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbFirma2;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbFirma1;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobFinanzamt;
        private System.Windows.Forms.GroupBox groupBox2;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbTestsendung;
        private System.Windows.Forms.ToolStripButton buEinstellungen;
        private WindowsControlLibrary.BaseControls.ZephirButton buCancel;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbBescheid;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbSchlüssel;
        private System.Windows.Forms.ToolStripSplitButton buBescheid;
        private WindowsControlLibrary.BaseControls.ZephirLabel laEmail;
        private WindowsControlLibrary.SpecialControls.EMailTextBox tbEMail;
        private WindowsControlLibrary.BaseControls.ZephirRichTextBox zrtFehler;
        private System.Windows.Forms.ToolStripMenuItem bescheidAnfragenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bescheidAbholenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bescheidBestätigenToolStripMenuItem;


        public ElsterFormular(User User, UStVoranmeldung UStVA, UStErklärung UStE, ZMeldung Zmeldung)
		{
			InitializeComponent();
			if (User.Current == null) return;

			this.HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.Rechnungswesen;
			this.user = User;
            this.UStVA = UStVA;
            this.UStE = UStE;
            this.ZMeldung = Zmeldung;

            buSenden.Enabled = true;

            SetEditable(gbDaten, false);
            SetEditable(gbPlausi, false);

            cobFinanzamt.SetContent("Finanzaemter", user.Datenbankverbindung, "finanzaemter", "BUFA_Nr", "CONCAT(FinanzamtsName,' ',Ergaenzung_FAName)", "WHERE CONCAT(FinanzamtsName,', ',Ergaenzung_FAName) IS NOT NULL");
			

            ELSTER_Init();
            MaskenLaden();
            UpdateButtons();

            if(this.UStVA != null || this.ZMeldung != null)
            {
                this.tbEMail.Enabled = false;
                this.cbBescheid.Enabled = false;
                this.laEmail.Enabled = false;

                this.toolBar1.Items.Remove(this.buBescheid);
               this.UStE = null;

               if(this.UStVA != null)
                this.toolTip.SetToolTip(cbSchlüssel,Sprachtools.Translate("Achtung, nur bis zum 31.08.2013 kann eine nicht authentifizierte Versendung der UStVA durchgeführt werden."));

               if(ZMeldung != null)
               {
                   this.cbSchlüssel.Checked = true;
                   this.cbSchlüssel.Enabled = false;
               }
            }

            if(UStVA != null)
            {
                this.cbSchlüssel.Checked = true;
                this.cbSchlüssel.Enabled = false;
                
            }
            else if(UStE != null)
            {
                this.UStVA = null;
            }
        }
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void  Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
                this.components = new System.ComponentModel.Container();
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElsterFormular));
                this.gbDaten = new System.Windows.Forms.GroupBox();
                this.cobFinanzamt = new WindowsControlLibrary.SpecialControls.EditableComboBox();
                this.anschriftsFeld = new WindowsControlLibrary.AnschriftControls.AnschriftsFeld();
                this.tbFirma2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
                this.tbFirma1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
                this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
                this.tbSteuernummer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
                this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
                this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
                this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
                this.gbPlausi = new System.Windows.Forms.GroupBox();
                this.zrtFehler = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
                this.toolBar1 = new System.Windows.Forms.ToolStrip();
                this.buPlausi = new System.Windows.Forms.ToolStripButton();
                this.buVorschau = new System.Windows.Forms.ToolStripButton();
                this.buSenden = new System.Windows.Forms.ToolStripButton();
                this.buBescheid = new System.Windows.Forms.ToolStripSplitButton();
                this.buEinstellungen = new System.Windows.Forms.ToolStripButton();
                this.buElsterHilfe = new System.Windows.Forms.ToolStripButton();
                this.buElsterBeenden = new System.Windows.Forms.ToolStripButton();
                this.imageList = new System.Windows.Forms.ImageList(this.components);
                this.groupBox1 = new System.Windows.Forms.GroupBox();
                this.groupBox2 = new System.Windows.Forms.GroupBox();
                this.tbEMail = new WindowsControlLibrary.SpecialControls.EMailTextBox();
                this.cbSchlüssel = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
                this.cbBescheid = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
                this.buCancel = new WindowsControlLibrary.BaseControls.ZephirButton();
                this.cbTestsendung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
                this.laEmail = new WindowsControlLibrary.BaseControls.ZephirLabel();
                this.bescheidAnfragenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
                this.bescheidAbholenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
                this.bescheidBestätigenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
                this.gbDaten.SuspendLayout();
                this.gbPlausi.SuspendLayout();
                this.toolBar1.SuspendLayout();
                this.groupBox2.SuspendLayout();
                this.SuspendLayout();
                // 
                // gbDaten
                // 
                this.gbDaten.Controls.Add(this.cobFinanzamt);
                this.gbDaten.Controls.Add(this.anschriftsFeld);
                this.gbDaten.Controls.Add(this.tbFirma2);
                this.gbDaten.Controls.Add(this.tbFirma1);
                this.gbDaten.Controls.Add(this.label6);
                this.gbDaten.Controls.Add(this.tbSteuernummer);
                this.gbDaten.Controls.Add(this.label5);
                this.gbDaten.Controls.Add(this.label4);
                this.gbDaten.Controls.Add(this.label1);
                this.gbDaten.Location = new System.Drawing.Point(8, 48);
                this.gbDaten.Name = "gbDaten";
                this.gbDaten.Size = new System.Drawing.Size(544, 216);
                this.gbDaten.TabIndex = 1;
                this.gbDaten.TabStop = false;
                this.gbDaten.Text = "Steuerpflichtiger";
                // 
                // cobFinanzamt
                // 
                this.cobFinanzamt.BackColor = System.Drawing.SystemColors.Window;
                this.cobFinanzamt.ForeColor = System.Drawing.SystemColors.ControlText;
                this.cobFinanzamt.Location = new System.Drawing.Point(288, 184);
                this.cobFinanzamt.Name = "cobFinanzamt";
                this.cobFinanzamt.SelectedID = 0;
                this.cobFinanzamt.Size = new System.Drawing.Size(248, 23);
                this.cobFinanzamt.Sorted = true;
                this.cobFinanzamt.TabIndex = 3;
                // 
                // anschriftsFeld
                // 
                this.anschriftsFeld.Location = new System.Drawing.Point(8, 88);
                this.anschriftsFeld.Name = "anschriftsFeld";
                this.anschriftsFeld.Size = new System.Drawing.Size(529, 88);
                this.anschriftsFeld.TabIndex = 2;
                // 
                // tbFirma2
                // 
                this.tbFirma2.BackColor = System.Drawing.SystemColors.Window;
                this.tbFirma2.ForeColor = System.Drawing.SystemColors.ControlText;
                this.tbFirma2.Location = new System.Drawing.Point(92, 56);
                this.tbFirma2.MaxLength = 32767;
                this.tbFirma2.Name = "tbFirma2";
                this.tbFirma2.Size = new System.Drawing.Size(444, 21);
                this.tbFirma2.TabIndex = 1;
                // 
                // tbFirma1
                // 
                this.tbFirma1.BackColor = System.Drawing.SystemColors.Window;
                this.tbFirma1.ForeColor = System.Drawing.SystemColors.ControlText;
                this.tbFirma1.Location = new System.Drawing.Point(92, 24);
                this.tbFirma1.MaxLength = 32767;
                this.tbFirma1.Name = "tbFirma1";
                this.tbFirma1.Size = new System.Drawing.Size(444, 21);
                this.tbFirma1.TabIndex = 0;
                // 
                // label6
                // 
                this.label6.Location = new System.Drawing.Point(8, 24);
                this.label6.Name = "label6";
                this.label6.Size = new System.Drawing.Size(87, 21);
                this.label6.TabIndex = 21;
                this.label6.Text = "Firma";
                this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // tbSteuernummer
                // 
                this.tbSteuernummer.BackColor = System.Drawing.SystemColors.Window;
                this.tbSteuernummer.ForeColor = System.Drawing.SystemColors.ControlText;
                this.tbSteuernummer.Location = new System.Drawing.Point(92, 184);
                this.tbSteuernummer.MaxLength = 10;
                this.tbSteuernummer.MinValue = 0;
                this.tbSteuernummer.Name = "tbSteuernummer";
                this.tbSteuernummer.Size = new System.Drawing.Size(108, 21);
                this.tbSteuernummer.TabIndex = 4;
                // 
                // label5
                // 
                this.label5.Location = new System.Drawing.Point(8, 184);
                this.label5.Name = "label5";
                this.label5.Size = new System.Drawing.Size(80, 21);
                this.label5.TabIndex = 19;
                this.label5.Text = "Steuer Nr.";
                this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // label4
                // 
                this.label4.Location = new System.Drawing.Point(203, 184);
                this.label4.Name = "label4";
                this.label4.Size = new System.Drawing.Size(82, 23);
                this.label4.TabIndex = 18;
                this.label4.Text = "Finanzamt";
                this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // label1
                // 
                this.label1.Location = new System.Drawing.Point(340, 24);
                this.label1.Name = "label1";
                this.label1.Size = new System.Drawing.Size(100, 23);
                this.label1.TabIndex = 16;
                this.label1.Text = "label1";
                this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // gbPlausi
                // 
                this.gbPlausi.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.gbPlausi.Controls.Add(this.zrtFehler);
                this.gbPlausi.Location = new System.Drawing.Point(8, 378);
                this.gbPlausi.Name = "gbPlausi";
                this.gbPlausi.Padding = new System.Windows.Forms.Padding(5);
                this.gbPlausi.Size = new System.Drawing.Size(544, 206);
                this.gbPlausi.TabIndex = 2;
                this.gbPlausi.TabStop = false;
                this.gbPlausi.Text = "Plausibilitätsprüfung";
                // 
                // zrtFehler
                // 
                this.zrtFehler.AcceptsTab = true;
                this.zrtFehler.BilderNichtMöglich = true;
                this.zrtFehler.Dock = System.Windows.Forms.DockStyle.Fill;
                this.zrtFehler.ForeColor = System.Drawing.SystemColors.ControlText;
                this.zrtFehler.HideSelection = false;
                this.zrtFehler.Location = new System.Drawing.Point(5, 19);
                this.zrtFehler.Maxspeicherplatz = 0;
                this.zrtFehler.Name = "zrtFehler";
                this.zrtFehler.Palette = null;
                this.zrtFehler.Protected = false;
                this.zrtFehler.Size = new System.Drawing.Size(534, 182);
                this.zrtFehler.TabIndex = 0;
                this.zrtFehler.TabStop = false;
                this.zrtFehler.Text = "";
                // 
                // toolBar1
                // 
                this.toolBar1.AutoSize = false;
                this.toolBar1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
                this.toolBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buPlausi,
            this.buVorschau,
            this.buSenden,
            this.buBescheid,
            this.buEinstellungen,
            this.buElsterHilfe,
            this.buElsterBeenden});
                this.toolBar1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
                this.toolBar1.Location = new System.Drawing.Point(0, 0);
                this.toolBar1.Name = "toolBar1";
                this.toolBar1.Size = new System.Drawing.Size(560, 42);
                this.toolBar1.TabIndex = 0;
                this.toolBar1.Text = "toolBar1";
                this.toolBar1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolBar_ButtonClick1);
                // 
                // buPlausi
                // 
                this.buPlausi.AutoSize = false;
                this.buPlausi.Image = ((System.Drawing.Image)(resources.GetObject("buPlausi.Image")));
                this.buPlausi.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.buPlausi.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
                this.buPlausi.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.buPlausi.Name = "buPlausi";
                this.buPlausi.Size = new System.Drawing.Size(70, 36);
                this.buPlausi.Text = "Plausibilität";
                this.buPlausi.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.buPlausi.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
                // 
                // buVorschau
                // 
                this.buVorschau.AutoSize = false;
                this.buVorschau.Image = ((System.Drawing.Image)(resources.GetObject("buVorschau.Image")));
                this.buVorschau.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.buVorschau.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
                this.buVorschau.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.buVorschau.Name = "buVorschau";
                this.buVorschau.Size = new System.Drawing.Size(70, 36);
                this.buVorschau.Text = "Vorschau";
                this.buVorschau.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.buVorschau.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
                // 
                // buSenden
                // 
                this.buSenden.AutoSize = false;
                this.buSenden.Image = ((System.Drawing.Image)(resources.GetObject("buSenden.Image")));
                this.buSenden.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.buSenden.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
                this.buSenden.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.buSenden.Name = "buSenden";
                this.buSenden.Size = new System.Drawing.Size(70, 36);
                this.buSenden.Text = "Senden";
                this.buSenden.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.buSenden.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
                // 
                // buBescheid
                // 
                this.buBescheid.AutoSize = false;
                this.buBescheid.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bescheidAnfragenToolStripMenuItem,
            this.bescheidAbholenToolStripMenuItem,
            this.bescheidBestätigenToolStripMenuItem});
                this.buBescheid.Image = ((System.Drawing.Image)(resources.GetObject("buBescheid.Image")));
                this.buBescheid.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.buBescheid.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
                this.buBescheid.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.buBescheid.Name = "buBescheid";
                this.buBescheid.Size = new System.Drawing.Size(70, 36);
                this.buBescheid.Text = "Bescheid";
                this.buBescheid.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.buBescheid.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
                // 
                // buEinstellungen
                // 
                this.buEinstellungen.AutoSize = false;
                this.buEinstellungen.Image = ((System.Drawing.Image)(resources.GetObject("buEinstellungen.Image")));
                this.buEinstellungen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.buEinstellungen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
                this.buEinstellungen.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.buEinstellungen.Name = "buEinstellungen";
                this.buEinstellungen.Size = new System.Drawing.Size(80, 36);
                this.buEinstellungen.Text = "Einstellungen";
                this.buEinstellungen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.buEinstellungen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
                // 
                // buElsterHilfe
                // 
                this.buElsterHilfe.AutoSize = false;
                this.buElsterHilfe.Image = ((System.Drawing.Image)(resources.GetObject("buElsterHilfe.Image")));
                this.buElsterHilfe.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.buElsterHilfe.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
                this.buElsterHilfe.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.buElsterHilfe.Name = "buElsterHilfe";
                this.buElsterHilfe.Size = new System.Drawing.Size(70, 36);
                this.buElsterHilfe.Text = "Hilfe";
                this.buElsterHilfe.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.buElsterHilfe.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
                // 
                // buElsterBeenden
                // 
                this.buElsterBeenden.AutoSize = false;
                this.buElsterBeenden.Image = ((System.Drawing.Image)(resources.GetObject("buElsterBeenden.Image")));
                this.buElsterBeenden.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.buElsterBeenden.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
                this.buElsterBeenden.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.buElsterBeenden.Name = "buElsterBeenden";
                this.buElsterBeenden.Size = new System.Drawing.Size(70, 36);
                this.buElsterBeenden.Text = "Beenden";
                this.buElsterBeenden.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.buElsterBeenden.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
                // 
                // imageList
                // 
                this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
                this.imageList.TransparentColor = System.Drawing.Color.Transparent;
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
                // 
                // groupBox1
                // 
                this.groupBox1.Location = new System.Drawing.Point(8, 40);
                this.groupBox1.Name = "groupBox1";
                this.groupBox1.Size = new System.Drawing.Size(544, 8);
                this.groupBox1.TabIndex = 19;
                this.groupBox1.TabStop = false;
                // 
                // groupBox2
                // 
                this.groupBox2.Controls.Add(this.tbEMail);
                this.groupBox2.Controls.Add(this.cbSchlüssel);
                this.groupBox2.Controls.Add(this.cbBescheid);
                this.groupBox2.Controls.Add(this.buCancel);
                this.groupBox2.Controls.Add(this.cbTestsendung);
                this.groupBox2.Controls.Add(this.laEmail);
                this.groupBox2.Location = new System.Drawing.Point(8, 264);
                this.groupBox2.Name = "groupBox2";
                this.groupBox2.Size = new System.Drawing.Size(544, 113);
                this.groupBox2.TabIndex = 20;
                this.groupBox2.TabStop = false;
                this.groupBox2.Text = "Sendeoptionen";
                // 
                // tbEMail
                // 
                this.tbEMail.Location = new System.Drawing.Point(96, 85);
                this.tbEMail.MaxLength = 32767;
                this.tbEMail.Name = "tbEMail";
                this.tbEMail.Size = new System.Drawing.Size(441, 21);
                this.tbEMail.TabIndex = 24;
                // 
                // cbSchlüssel
                // 
                this.cbSchlüssel.Checked = true;
                this.cbSchlüssel.CheckState = System.Windows.Forms.CheckState.Checked;
                this.cbSchlüssel.Location = new System.Drawing.Point(96, 38);
                this.cbSchlüssel.Name = "cbSchlüssel";
                this.cbSchlüssel.Size = new System.Drawing.Size(416, 24);
                this.cbSchlüssel.TabIndex = 4;
                this.cbSchlüssel.Text = "authentifizierte Datenübetragung";
                // 
                // cbBescheid
                // 
                this.cbBescheid.Location = new System.Drawing.Point(96, 57);
                this.cbBescheid.Name = "cbBescheid";
                this.cbBescheid.Size = new System.Drawing.Size(416, 24);
                this.cbBescheid.TabIndex = 3;
                this.cbBescheid.Text = "elektronische Bescheidabholung";
                // 
                // buCancel
                // 
                this.buCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.buCancel.Location = new System.Drawing.Point(8, 24);
                this.buCancel.Name = "buCancel";
                this.buCancel.Size = new System.Drawing.Size(75, 23);
                this.buCancel.TabIndex = 2;
                this.buCancel.Text = "Abbrechen";
                this.buCancel.Visible = false;
                // 
                // cbTestsendung
                // 
                this.cbTestsendung.Location = new System.Drawing.Point(96, 20);
                this.cbTestsendung.Name = "cbTestsendung";
                this.cbTestsendung.Size = new System.Drawing.Size(416, 24);
                this.cbTestsendung.TabIndex = 1;
                this.cbTestsendung.Text = "Testsendung nach Aufforderung des Finanzamtes";
                // 
                // laEmail
                // 
                this.laEmail.Location = new System.Drawing.Point(10, 85);
                this.laEmail.Name = "laEmail";
                this.laEmail.Size = new System.Drawing.Size(87, 23);
                this.laEmail.TabIndex = 23;
                this.laEmail.Text = "Email";
                this.laEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // bescheidAnfragenToolStripMenuItem
                // 
                this.bescheidAnfragenToolStripMenuItem.Name = "bescheidAnfragenToolStripMenuItem";
                this.bescheidAnfragenToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
                this.bescheidAnfragenToolStripMenuItem.Text = "Bescheid anfragen";
                this.bescheidAnfragenToolStripMenuItem.Click += new System.EventHandler(this.miBescheidAnfrageClick);
                // 
                // bescheidAbholenToolStripMenuItem
                // 
                this.bescheidAbholenToolStripMenuItem.Name = "bescheidAbholenToolStripMenuItem";
                this.bescheidAbholenToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
                this.bescheidAbholenToolStripMenuItem.Text = "Bescheid abholen";
                this.bescheidAbholenToolStripMenuItem.Click += new System.EventHandler(this.miBescheidAbholungClick);
                // 
                // bescheidBestätigenToolStripMenuItem
                // 
                this.bescheidBestätigenToolStripMenuItem.Name = "bescheidBestätigenToolStripMenuItem";
                this.bescheidBestätigenToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
                this.bescheidBestätigenToolStripMenuItem.Text = "Bescheid bestätigen";
                this.bescheidBestätigenToolStripMenuItem.Click += new System.EventHandler(this.miBescheidBestätigungClick);
                // 
                // ElsterFormular
                // 
                this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
                this.CancelButton = this.buCancel;
                this.ClientSize = new System.Drawing.Size(560, 591);
                this.Controls.Add(this.groupBox2);
                this.Controls.Add(this.groupBox1);
                this.Controls.Add(this.toolBar1);
                this.Controls.Add(this.gbPlausi);
                this.Controls.Add(this.gbDaten);
                this.Name = "ElsterFormular";
                this.Text = "ELSTER ERiC";
                this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ElsterFormular_FormClosing);
                this.gbDaten.ResumeLayout(false);
                this.gbDaten.PerformLayout();
                this.gbPlausi.ResumeLayout(false);
                this.toolBar1.ResumeLayout(false);
                this.toolBar1.PerformLayout();
                this.groupBox2.ResumeLayout(false);
                this.groupBox2.PerformLayout();
                this.ResumeLayout(false);

		}
		#endregion

        private int BearbeiteVorgang(ElsterXML Datei, eric_bearbeitung_flag_t Bearbeitungsflag, crypto_parameter CP)
        {
            int rc;
            druck_parameter printCfg;
		    string ErrorFileName = Datei.path + "_" + Datei.i.ToString() + "_"  + "Fehlerdatei.txt";
		    string CryptoMessageFileName = Datei.path + "_" + Datei.i.ToString() + "_"  + "Serverantwort.xml";
            bool mitPDF = false;

            if (Bearbeitungsflag == eric_bearbeitung_flag_t.ERIC_PRINT_PDF || 
                Bearbeitungsflag == eric_bearbeitung_flag_t.ERIC_VALIDIERE_UND_PRINT_PDF)
            {
                mitPDF = true;
                printCfg.version = 2;
                printCfg.vorschau = 1;
                printCfg.ersteSeite = 0;
                printCfg.duplexDruck = 0;
                printCfg.pdfName = datei.pathkomplett.Replace("xml", "pdf");
                printCfg.fussText = null;
            }
            else if (Bearbeitungsflag == eric_bearbeitung_flag_t.ERIC_VALIDIERE_UND_SENDE_UND_PRINT_PDF)
            {
                mitPDF = true;
                printCfg.version = 2;
                printCfg.vorschau = 0;
                printCfg.ersteSeite = 0;
                printCfg.duplexDruck = 0;
                printCfg.pdfName = datei.pathkomplett.Replace("xml","pdf");
                printCfg.fussText = null;
            }
            else
            {
                printCfg.version = 2;
                printCfg.vorschau = 0;
                printCfg.ersteSeite = 0;
                printCfg.duplexDruck = 0;
                printCfg.pdfName = null;
                printCfg.fussText = null;
            }

            string xmlHandle = Datei.elsterxml;
            ProgressDialogAsyncNew.Instance.StartProgressbar(null, "Verarbeite Daten...");

            EricPuffer serverantwortpuffer = new EricPuffer();
            EricPuffer Fehlerpuffer = new EricPuffer();

            int empfangsHandle = 0;
            if(Zertifizierung == false)
                rc = ERiC_Modul.EricBearbeiteVorgang(xmlHandle, Datei.datenartversion, (int)Bearbeitungsflag, ref printCfg,System.IntPtr.Zero, ref empfangsHandle, Fehlerpuffer.Handle, serverantwortpuffer.Handle);
            else
                rc = ERiC_Modul.EricBearbeiteVorgang(xmlHandle, Datei.datenartversion, (int)Bearbeitungsflag, ref printCfg, ref CP, ref empfangsHandle, Fehlerpuffer.Handle, serverantwortpuffer.Handle);

            ProgressDialogAsyncNew.Instance.DisposeProgressbar();

            if (rc == 0 && mitPDF)
            {
                Toolkit.BeginWait();
                try
                {
                    using (WindowsControlLibrary.Base.HilfeFormular fenster = new WindowsControlLibrary.Base.HilfeFormular(printCfg.pdfName, Path.GetFileNameWithoutExtension(printCfg.fussText), true))
                    {
                        fenster.ShowDialog(this);
                    }
                }
                catch (System.Windows.Forms.AxHost.InvalidActiveXStateException ex)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Bitte installieren sie zur korrekten Anzeige der PDF-Vorschaudatei den Adobe Acrobat Reader.\nDieser befindet sich auf der ZEPHIR Avenue Installations-CD oder kann über http://www.adobe.com kostenfrei bezogen werden.\n\n[ {0} ]", ex.Message),
                        Sprachtools.Translate("Fehler beim Öffnen der Vorschaudatei"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Systemfehler:\r\n\n\n{0}", ex.Message),
                        Sprachtools.Translate("Fehler beim Öffnen der Vorschaudatei"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    Toolkit.EndWait();
                }
            }

            if (rc != 0)			// bei Fehler
            {
                EricPuffer TempFehlerpuffer = new EricPuffer();
                ERiC_Modul.EricHoleFehlerText(rc, TempFehlerpuffer.Handle);

                string Fehlertext = "";
                string Text = Fehlertextfiltern(Fehlerpuffer.Inhalt);

                Fehler = Text + "\n" + CryptoMessageFileName;

                Fehlertext = " Fehlercode " + rc.ToString() + ": " + ElsterXML.DekodiereUTF8(TempFehlerpuffer.Inhalt) + "\n" + Text;

                StreamWriter Fehlerdatei = new StreamWriter(ErrorFileName);
                Fehlerdatei.Write(Fehlertext + "\n" + ElsterXML.DekodiereUTF8(Fehlerpuffer.Inhalt));
                Fehlerdatei.Close();

                TempFehlerpuffer.Dispose();

                if (rc != 0)
                {
                    // Jetzt wird untersucht und gespeichert, ob auch eine Serverantwort vorhanden ist.
                    if (string.IsNullOrEmpty(serverantwortpuffer.Inhalt) == false)
                    {
                        StreamWriter Cryptodatei = new StreamWriter(CryptoMessageFileName, false, System.Text.Encoding.Default);
                        Cryptodatei.Write(serverantwortpuffer.Inhalt);
                        Cryptodatei.Close();
                    }
                }
            }

            if (rc == 0)
            {
                // Bei einem Versand muss die Serverantwort vor dem Freigeben der Puffers aus dem Handle exportiert
                // und gespeichert werden.
                if (Bearbeitungsflag == eric_bearbeitung_flag_t.ERIC_VALIDIERE_UND_SENDE_UND_PRINT_PDF ||
                    Bearbeitungsflag == eric_bearbeitung_flag_t.ERIC_VALIDIERE_UND_SENDE)
                {
                    serverantwort = serverantwortpuffer.Inhalt;
                    // Jetzt wird untersucht und gespeichert, ob auch eine Serverantwort vorhanden ist.
                    if (string.IsNullOrEmpty(serverantwortpuffer.Inhalt) == false)
                    {
                        StreamWriter Cryptodatei = new StreamWriter(CryptoMessageFileName, false, System.Text.Encoding.Default);
                        Cryptodatei.Write(serverantwortpuffer.Inhalt);
                        Cryptodatei.Close();
                    }
                }
            }

            serverantwortpuffer.Dispose();
            Fehlerpuffer.Dispose();
            return rc;
        }
        /*Verschlüsselter Abruf von Bescheiddaten*/
        private int BescheidAbholen(bool Testmerker, Abholungsschritt Nutzdaten)
        {
            try
            {
                int rc;
                crypto_parameter CP;

                SetProxy();

                string ClientCertPath = ElsterPath + @"UStBescheide\";
                string zertpath = ElsterPath + @"ClientZertifikate\";

                CP.pin = "";
                CP.abrufcode = null;
                CP.zertifikathandle = 0;
                CP.version = 2;


                Zertifizierung = cbSchlüssel.Checked;

                EricPuffer PublicKeyPuf = new EricPuffer();
                uint zerthandle = 0;
                int meldung_art = 0;
                int PinStatus = 0;
                EricPuffer Fingerprintpuf = new EricPuffer();
                EricPuffer Zertnamepuf = new EricPuffer();
                string Fingerprintxml = "";
                int Proxycode = 0;
                this.zrtFehler.Text = "";
                if (System.IO.Directory.Exists(ClientCertPath) == false)
                {
                    System.IO.Directory.CreateDirectory(ClientCertPath);
                }


                if (UStE != null)
                {
                    if (Zertifizierung == true)
                    {
                        using (PinAbfrageDialog dlg = new PinAbfrageDialog(Zertifizierung, ""))
                        {
                            if (dlg.ShowDialog(this) != DialogResult.OK)
                            {
                                Fingerprintpuf.Dispose();
                                Zertnamepuf.Dispose();
                                PublicKeyPuf.Dispose();
                                return 1;
                            }
                            this.Zertifikatspfad = dlg.tbPfad.Text;
                            this.Pin = dlg.tbPin.Text;
                        }
                        meldung_art = (int)ERiCAlgorithmID.STUER_ART_SIGKEY_PLUS_VERSCHLUESSELUNG;
                        PinStatus = (int)ERiCAlgorithmID.PARAM_PINSTATUS;
                        Proxycode = ERiC_Modul.EricGetHandleToCertificate(ref zerthandle, ref meldung_art, this.Zertifikatspfad);
                        if (Proxycode != 0)
                        {
                            SetzeFehlermeldung(Proxycode, true, Fehler);
                            Fehler = "";
                            Fingerprintpuf.Dispose();
                            Zertnamepuf.Dispose();
                            PublicKeyPuf.Dispose();
                            return 1;
                        }
                        Proxycode = ERiC_Modul.EricGetPinStatus(zerthandle, ref PinStatus, (int)ESteuerdatenTransferExitCode.TYPE_TRANSPORTSCHLUESSEL);
                        if (Proxycode != 0)
                        {
                            SetzeFehlermeldung(Proxycode, true, Fehler);
                            Fehler = "";
                            Fingerprintpuf.Dispose();
                            Zertnamepuf.Dispose();
                            PublicKeyPuf.Dispose();
                            return 1;
                        }
                        this.zrtFehler.Text = Pinstatusabfragen(PinStatus);

                        CP.pin = Pin;
                        CP.zertifikathandle = zerthandle;
                        Proxycode = ERiC_Modul.EricGetPublicKey(ref CP, PublicKeyPuf.Handle);
                        if (Proxycode != 0)
                        {
                            SetzeFehlermeldung(Proxycode, true, Fehler);
                            Fehler = "";
                            Fingerprintpuf.Dispose();
                            Zertnamepuf.Dispose();
                            PublicKeyPuf.Dispose();
                            return 1;
                        }
                        Fingerprintpuf.Dispose();
                        Zertnamepuf.Dispose();
                    }
                    else
                    {
                        if (System.IO.Directory.Exists(zertpath) == false)
                        {
                            System.IO.Directory.CreateDirectory(zertpath);
                        }
                        if (File.Exists(zertpath + "\\eric_public.cer") == false || File.Exists(zertpath + "\\eric_private.p12") == false)
                        {
                            MessageBox.Show(this, Sprachtools.Translate("Die Zertifikatsdateien eric_public.cer und eric_private.p12 konnten im Verzeichnis {0} nicht gefunden werden. Bitte legen sie ein neues Clientzertifikat an unter Einstellungen.", zertpath), Sprachtools.S_Achtung);
                            Fingerprintpuf.Dispose();
                            Zertnamepuf.Dispose();
                            PublicKeyPuf.Dispose();
                            return 1;
                        }
                        Proxycode = ERiC_Modul.EricGetHandleToCertificate(ref zerthandle, ref meldung_art, zertpath);
                        if (Proxycode != 0)
                        {
                            SetzeFehlermeldung(Proxycode, true, Fehler);
                            Fehler = "";
                            Fingerprintpuf.Dispose();
                            Zertnamepuf.Dispose();
                            PublicKeyPuf.Dispose();
                            return 1;
                        }
                        CP.zertifikathandle = zerthandle;

                        using (PinAbfrageDialog dlg = new PinAbfrageDialog(false))
                        {
                            if (dlg.ShowDialog(this) == DialogResult.OK)
                            {
                                CP.pin = dlg.tbPin.Text;
                            }
                            else
                            {
                                Fingerprintpuf.Dispose();
                                Zertnamepuf.Dispose();
                                PublicKeyPuf.Dispose();
                                return 1;
                            }
                        }
                        Proxycode = ERiC_Modul.EricHoleZertifikatFingerabdruck(ref CP, Zertnamepuf.Handle, Fingerprintpuf.Handle);
                        if (Proxycode != 0)
                        {
                            SetzeFehlermeldung(Proxycode, true, Fehler);
                            Fehler = "";
                            Fingerprintpuf.Dispose();
                            Zertnamepuf.Dispose();
                            PublicKeyPuf.Dispose();
                            return 1;
                        }
                        Fingerprintxml = "<Fingerprint name=\"" + Zertnamepuf.Inhalt + "\">" + Fingerprintpuf.Inhalt + "</Fingerprint>";
                        Zertnamepuf.Dispose();
                        Fingerprintpuf.Dispose();
                    }
                    if (Nutzdaten == Abholungsschritt.Abholung)
                    {
                        using (BescheidAnfrageAntwortDialog dlg = new BescheidAnfrageAntwortDialog(ClientCertPath, true))
                        {
                            if (dlg.ShowDialog(this) == DialogResult.OK)
                            {
                                ClientCertPath = dlg.verzeichnis;
                            }
                            else
                            {
                                ERiC_Modul.EricCloseHandleToCertificate(zerthandle);
                                PublicKeyPuf.Dispose();
                                return 1;
                            }
                        }
                    }
                    else if (Nutzdaten == Abholungsschritt.Bestätigung)
                    {
                        using (BescheidAnfrageAntwortDialog dlg = new BescheidAnfrageAntwortDialog(ClientCertPath, false))
                        {
                            if (dlg.ShowDialog(this) == DialogResult.OK)
                            {
                                ClientCertPath = dlg.verzeichnis;
                            }
                            else
                            {
                                ERiC_Modul.EricCloseHandleToCertificate(zerthandle);
                                PublicKeyPuf.Dispose();
                                return 1;
                            }
                        }
                    }

                    datei = new ElsterXML(user, UStE, SteuerNummer_Elster, PublicKeyPuf.Inhalt, Testmerker, Nutzdaten, ClientCertPath, Fingerprintxml);
                    PublicKeyPuf.Dispose();


                    if ((Nutzdaten == Abholungsschritt.Abholung && datei.idliste.Count == 0) || (Nutzdaten == Abholungsschritt.Bestätigung && datei.idliste.Count == 0))
                    {
                        this.zrtFehler.Text = Sprachtools.Translate("Es sind keine Bescheiddaten vorhanden.");
                        ERiC_Modul.EricCloseHandleToCertificate(zerthandle);
                        return 1;
                    }
                    if (datei.rc == 0)
                    {
                        rc = BearbeiteVorgang(datei, ElsterFormular.eric_bearbeitung_flag_t.ERIC_VALIDIERE_UND_SENDE, CP);
                        if (rc == 0 || rc == 610001222)
                        {
                            Proxycode = ERiC_Modul.EricCloseHandleToCertificate(zerthandle);
                            if (Proxycode != 0)
                            {
                                SetzeFehlermeldung(Proxycode, true, Fehler);
                                Fehler = "";
                                return 1;
                            }

                            switch (datei.nutzdaten)
                            {
                                case Abholungsschritt.Anfrage:
                                    this.zrtFehler.Text = Sprachtools.Translate("Die Plausibilitätsprüfung wurde erfolgreich abgeschlossen.\nXML-Datei erstellt.\nDer verschlüsselte Versand der Anfrage wurde erfolgreich abgeschlossen.");
                                    break;
                                case Abholungsschritt.Abholung:
                                    this.zrtFehler.Text = Sprachtools.Translate("Die Plausibilitätsprüfung wurde erfolgreich abgeschlossen.\nXML-Datei erstellt.\nDer verschlüsselte Versand der Abholung wurde erfolgreich abgeschlossen.\n Die verschlüsselten Daten wurden gespeichert");
                                    break;
                                case Abholungsschritt.Bestätigung:
                                    this.zrtFehler.Text = Sprachtools.Translate("Die Plausibilitätsprüfung wurde erfolgreich abgeschlossen.\nXML-Datei erstellt.\nDer verschlüsselte Versand der Bestätigung wurde erfolgreich abgeschlossen.");
                                    break;
                            }

                            if(datei.nutzdaten == Abholungsschritt.Abholung)
                            {
                                this.nutzdatenblöcke = datei.Nutzdatenblöckeextrahieren(serverantwort);

                                string Datei = "<?xml version=\"1.0\" encoding=\"utf-8\"?> <Elster xmlns=\"http://www.elster.de/2002/XMLSchema\">";

                                EricPuffer Dekodierpuffer = new EricPuffer();
                                int anzahl = 0;
                                foreach (string s in this.nutzdatenblöcke)
                                {
                                    rc = ERiC_Modul.EricDekodiere_VB(ref CP, s, "ElsterDatenabholung", Dekodierpuffer.Handle);
                                    if (rc != 0)
                                    {
                                        SetzeFehlermeldung(rc, true, Fehler);
                                        Fehler = "";
                                        continue;
                                    }
                                    Datei += Dekodierpuffer.Inhalt;
                                    anzahl ++;
                              
                                }
                                Dekodierpuffer.Dispose();
                                Datei += "</Elster>";
                                string Bescheiddatendatei = datei.verzeichnis;
                                if (anzahl != 0)
                                {
                                    for (int i = 0; i <= i + 1; i++)
                                    {

                                        Bescheiddatendatei = datei.verzeichnis + "Bescheiddaten" + datei.jahr + "_" + i + ".xml";

                                        if (File.Exists(Bescheiddatendatei) == false)
                                        {
                                            StreamWriter XMLDatei = new StreamWriter(Bescheiddatendatei,false,System.Text.Encoding.UTF8);
                                            XMLDatei.Write(Datei);
                                            XMLDatei.Close();
                                            break;
                                        }
                                    }
                                }
                                this.zrtFehler.Text += Sprachtools.Translate("\n{0} von {1} Bescheiddatensätze konnten entschlüsselt und gespeichert werden.", anzahl, datei.anzahl);
                            }
                            return 0;
                        }
                        SetzeFehlermeldung(rc, true, Fehler);
                        Fehler = "";
                        return 1;
                    }
                    Proxycode = ERiC_Modul.EricCloseHandleToCertificate(zerthandle);
                    SetzeFehlermeldung(datei.rc, true, Fehler);
                    Fehler = "";
                    return 1;
                }

                this.zrtFehler.Text = Sprachtools.Translate("Fehler: Die UStErklärung ist leer.");
                return 0;
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
                return (int)IPC_CODES.PLAUSIFEHLER;
            }
        }
        private void EinstellungenDialog()
        {
            if (this.UStVA != null)
            {
                using (ElsterEinstellungenDialog dlg = new ElsterEinstellungenDialog(user, true, false, ElsterPath))
                {
                    // Dialog aufrufen.
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        MaskenLaden();
                    }
                }
            }
            else if (UStE != null)
            {
                using (ElsterEinstellungenDialog dlg = new ElsterEinstellungenDialog(user, false, false, ElsterPath))
                {
                    // Dialog aufrufen.
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        MaskenLaden();
                    }
                }
            }
            else
            {
                using (ElsterEinstellungenDialog dlg = new ElsterEinstellungenDialog(user,false,true,ElsterPath))
                {
                    // Dialog aufrufen.
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        MaskenLaden();
                    }
                }
            }
        }
        private void ELSTER_Init()
        {
            try
            {
                int rc = ERiC_Modul.EricInitialisiere(Application.StartupPath, ElsterPath);
                if (initERiC) return;

                if (rc != 0)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Fehler in der Initialisierung: ") + rc.ToString());
                }
                Elster.ElsterFormular.initERiC = true;
            }
            catch (Exception ex)
            {
#if TRACE
                Trace.WriteLine(ex.Message, "ELSTER");
#endif
                // Lass halt
            }
        }
        private string Fehlertextfiltern(string XML, int Zähler = 0)
        {
            string Fehlerdatei = XML;
            int z = Zähler;
            if (string.IsNullOrEmpty(Fehlerdatei) == true)
            {
                return Fehlerdatei;
            }
            int anfpos = XML.IndexOf("<Text");
            int endpos = XML.IndexOf("</Text>");
            if (anfpos > 0 && endpos > 0)
            {
                Fehlerdatei = Fehlerdatei.Substring(anfpos + 6, (endpos - anfpos - 6));
            }
            XML = XML.Substring(XML.IndexOf("</Text>") + 7, XML.Length - XML.IndexOf("</Text>") - 7);
            anfpos = XML.IndexOf("<Text");
            if (anfpos >= 0)
            {
                Fehlerdatei += "\n" + Fehlertextfiltern(XML, z += 1);
            }
            if (Zähler == 0)
                return ElsterXML.DekodiereUTF8(Fehlerdatei);
            else
                return Fehlerdatei;
        }
        private string Generiere_ElsterSteuernummer()
        {
            try
            {
                EricPuffer ElsterSteuernummer = new EricPuffer();
                // Generiere elsterstnr
                string stnr = null;
                string fa = null;
                string bufanr = null;
                int BUFANR = 0;

		     
					// Die Steuernummer muss nullterminiert sein.
				WindowsControlLibrary.Mandanten.Mandant ma = user.Mandant;
                stnr = ma.SteuerNr + "\0";
					// Die Finanzamtsnummer muss in 4 Ziffern vorliegen.
				BUFANR = Convert.ToInt32(ma.BUFA_Nr);
                bufanr = BUFANR.ToString() + "\0";
                fa = bufanr.Substring(0,2) + "\0";


                int rc = ERiC_Modul.EricMakeElsterStnr(stnr, fa, bufanr, ElsterSteuernummer.Handle);
                if (rc == 0)
                {
                    zrtFehler.Text = "";
                    stnr = ElsterSteuernummer.Inhalt.TrimEnd('\0');
                    ElsterSteuernummer.Dispose();
                    return stnr;
                }

                EricPuffer FehlerPuffer = new EricPuffer();
                ERiC_Modul.EricHoleFehlerText(rc, FehlerPuffer.Handle);
                zrtFehler.Text = Sprachtools.Translate("Fehlercode: {0} {1}", rc, ElsterXML.DekodiereUTF8(FehlerPuffer.Inhalt));
                ElsterSteuernummer.Dispose();
                FehlerPuffer.Dispose();

            }
            catch (Exception ex)
            {
#if TRACE
                Trace.WriteLine(ex.Message, "ELSTER");
#endif
                if (ex.InnerException != null)
                {
#if TRACE
                    Trace.WriteLine(ex.InnerException.Message, "ELSTER");
#endif
                }
                
                if (ex is DllNotFoundException)
                {
                    throw new ApplicationException(Sprachtools.Translate("{0}\nEs wird dringend empfohlen \nden Vorgang abzubrechen und sich mit dem Systemverwalter in Verbindung zu setzen.", ex.Message));
                }
                else if (ex is ArgumentOutOfRangeException)
                {
                    throw new ApplicationException(Sprachtools.Translate("Die Steuernummer oder die Finanzamtangabe im Mandantenstamm ist ungültig!"));
                }
            }
            return null;
        }
		public string HoleVersionsNummernVonXML(string XML)
		{
			string XML_Version = "";

			System.Collections.Generic.List<string> subXMLProduktversionen = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> subXMLDateiversionen = new System.Collections.Generic.List<string>();

			// FromXml Dokument Daten holen
			XmlDocument XML_Datei = new XmlDocument();

			XML_Datei.LoadXml(XML);
			foreach(object Node in XML_Datei.GetElementsByTagName("Bibliothek"))
			{
				int anzahl = ((XmlNode)Node).ChildNodes.Count;
				for(int i = 0; i < anzahl;i ++)
				{
					XmlNode node = ((XmlNode)Node).ChildNodes[i];
					if(node.LocalName.Equals("Name") && node.InnerText == "esigner.dll") break; // *** Fremdbibliothek nicht mehr analysieren
					if(node.LocalName.Equals("Produktversion"))
					{
						subXMLProduktversionen.Add(node.InnerText);
					}
					else if(node.LocalName.Equals("Dateiversion"))
					{
						subXMLDateiversionen.Add(node.InnerText);
					}
				}
				
			}
			// FromXml Dokument bzw. Nodes strczuktur finden, Node "Latest"
			int z = 0;
			Version version = new System.Version(0,0,0,0);
			// Junk Daten der Nodestructure abschneiden
			foreach(string z1 in subXMLProduktversionen)
			{
				string version_string = z1;
				if(version_string.IndexOf(",") < 0)
				{
					z ++;
					continue;
				}
				int major = Convert.ToInt32(version_string.Substring(0,version_string.IndexOf(",")));
				version_string = version_string.Substring(version_string.IndexOf(",") + 2,version_string.Length - version_string.IndexOf(",") - 2);
				if(version_string.IndexOf(",") < 0)
				{
					z++;
					continue;
				}
				int minor = Convert.ToInt32(version_string.Substring(0,version_string.IndexOf(",")));
				version_string = version_string.Substring(version_string.IndexOf(",") + 2,version_string.Length - version_string.IndexOf(",") - 2);
				if(version_string.IndexOf(",") < 0)
				{
					z++;
					continue;
				}
				int build = Convert.ToInt32(version_string.Substring(0,version_string.IndexOf(",")));
				version_string = version_string.Substring(version_string.IndexOf(",") + 2,version_string.Length - version_string.IndexOf(",") - 2);
				int revision = Convert.ToInt32(version_string);

				Version temp_version = new Version(major,minor,build,revision);
				if(version.CompareTo(temp_version) < 0)
				{
					version = temp_version;
					XML_Version = "ERiC " + version.ToString() + " (" + subXMLDateiversionen[z].Replace(", ",".") + ")";
				}
				z++;
			}
			return XML_Version;
		}
        private void MaskenLaden()
        {
            try
            {

                ElsterEinrichtung Einstellungen = ElsterEinrichtung.GetEinrichtung();

                this.tbSteuernummer.Text = user.Mandant.SteuerNr;
                this.tbFirma1.Text = user.Mandant.Firma1;
                this.tbFirma2.Text = user.Mandant.Firma2;
                this.cobFinanzamt.Text = "";

                this.anschriftsFeld.Anschrift = user.Mandant.Anschrift;
                this.cobFinanzamt.SetSelectedValueDBKey(Convert.ToInt32(user.Mandant.BUFA_Nr));


                cbBescheid.Checked = Einstellungen.BescheidAbholen;
                cbSchlüssel.Checked = Einstellungen.SchlüsselErzeugen;
                cbTestsendung.Checked = Einstellungen.IsTestsendung;
                tbEMail.Text = Einstellungen.Email;



                SteuerNummer_Elster = Generiere_ElsterSteuernummer();
                EricPuffer Versionspuffer = new EricPuffer();

                if (ERiC_Modul.EricVersion(Versionspuffer.Handle) == 0)
                {
                    string version = this.HoleVersionsNummernVonXML(Versionspuffer.Inhalt);
                    this.Text = version;
                }
                else
                    this.Text = "ELSTER ERiC";

                Versionspuffer.Dispose();
            }
            catch (Exception ex)
            {
                if (ex is DllNotFoundException)
                {
#if TRACE
                    Trace.WriteLine(ex.Message, "ELSTER");
#endif
                    if (ex.InnerException != null)
                    {
#if TRACE
                        Trace.WriteLine(ex.InnerException.Message, "ELSTER");
#endif
                    }
                    throw new ApplicationException(Sprachtools.Translate("Die DLL ({0}) kann nicht geladen werden.\nEs wird dringend empfohlen,den Vorgang abzubrechen und\nsich mit dem Systemverwalter in Verbindung zu setzen.", "ericapi.dll"));
                }
                else
                {
                    throw ex;
                }
            }
        }
        private string Pinstatusabfragen(int Status)
        {
            switch(Status)
            {
                case (int)ESteuerdatenTransferPinEnum.StatusPinOk:
                    {
                        return Sprachtools.Translate("StatusPinOk: Kein Fehlversuch oder keine Informationen verfügbar\n");
                    }
                case (int)ESteuerdatenTransferPinEnum.StatusPinLocked:
                    {
                        return Sprachtools.Translate("StatusPinLocked: PIN gesperrt\n");
                    }
                case (int)ESteuerdatenTransferPinEnum.StatusPreviousPinError:
                    {
                        return Sprachtools.Translate("StatusPreviousPinError: Die letzte PIN-Eingabe war fehlerhaft\n");
                    }
                case (int)ESteuerdatenTransferPinEnum.StatusLockedIfPinError:
                    {
                        return Sprachtools.Translate("StatusLockedIfPinError: Beim nächsten fehlerhaften Versuch wird die PIN gesperrt\n");
                    }
                default:
                    {
                        return "";
                    }

            }
        }
        private int PlausibilitätsprüfungUStVA(bool Druckvorschau, bool Senden, bool Testmerker)
        {
            try
            {

                int rc = 0;
                EricPuffer PublicKeyPuf;
                uint zerthandle;
                this.zrtFehler.Text = "";

                crypto_parameter CP;
                CP.pin = "";
                CP.abrufcode = null;
                CP.zertifikathandle = 0;
                CP.version = 2;

                Zertifizierung = cbSchlüssel.Checked & Senden;


                if (this.UStVA != null)
                {
                    PublicKeyPuf = new EricPuffer();
                    zerthandle = 0;
                    if (Senden == true && Zertifizierung == true)
                    {
                        using (PinAbfrageDialog dlg = new PinAbfrageDialog(Zertifizierung, ""))
                        {
                            if (dlg.ShowDialog(this) == DialogResult.OK)
                            {
                                this.Zertifikatspfad = dlg.tbPfad.Text;
                                this.Pin = dlg.tbPin.Text;
                                // UStVA wird grundsätzlich authentifiziert übermittelt.
                                int meldung_art = (int)ERiCAlgorithmID.STUER_ART_SIGKEY_PLUS_VERSCHLUESSELUNG;
                                int PinStatus = (int)ERiCAlgorithmID.PARAM_PINSTATUS;
                                rc = ERiC_Modul.EricGetHandleToCertificate(ref zerthandle, ref meldung_art, this.Zertifikatspfad);
                                if (rc != 0)
                                {
                                    SetzeFehlermeldung(rc, true, this.Fehler);
                                    Fehler = "";
                                    PublicKeyPuf.Dispose();
                                    return 1;
                                }

                                rc = ERiC_Modul.EricGetPinStatus(zerthandle, ref PinStatus, (int)ESteuerdatenTransferExitCode.TYPE_TRANSPORTSCHLUESSEL);
                                if (rc != 0)
                                {
                                    SetzeFehlermeldung(rc, true, Fehler);
                                    Fehler = "";
                                    PublicKeyPuf.Dispose();
                                    return 1;
                                }
                                this.zrtFehler.Text = Pinstatusabfragen(PinStatus);
                                CP.pin = Pin;
                                CP.zertifikathandle = zerthandle;
                                rc = ERiC_Modul.EricGetPublicKey(ref CP, PublicKeyPuf.Handle);
                                if (rc != 0)
                                {
                                    SetzeFehlermeldung(rc, true, Fehler);
                                    Fehler = "";
                                    PublicKeyPuf.Dispose();
                                    return 1;
                                }
                            }
                            else
                            {
                                PublicKeyPuf.Dispose();
                                return 1;
                            }
                        }
                    }

                    datei = new ElsterXML(user, UStVA, SteuerNummer_Elster, PublicKeyPuf.Inhalt, Testmerker,cbSchlüssel.Checked);

                    PublicKeyPuf.Dispose();

                    if (datei.rc == 0)
                    {

                        // Hier bearbeiten wir die Daten und testen, ober der Versand möglich ist.
                        if (Druckvorschau == false && Senden == false)
                        {
                            rc = BearbeiteVorgang(datei, ElsterFormular.eric_bearbeitung_flag_t.ERIC_VALIDIERE, CP);
                        }
                        else if (Druckvorschau == true && Senden == false)
                        {
                            rc = BearbeiteVorgang(datei, ElsterFormular.eric_bearbeitung_flag_t.ERIC_VALIDIERE_UND_PRINT_PDF, CP);

                        }
                        else if (Druckvorschau == false && Senden == true)
                        {
                            rc = BearbeiteVorgang(datei, ElsterFormular.eric_bearbeitung_flag_t.ERIC_VALIDIERE_UND_SENDE_UND_PRINT_PDF, CP);
                            if (rc != 0)
                            {
                                SetzeFehlermeldung(rc, true, Fehler);
                                Fehler = "";
                                return 1;
                            }
                            if (Zertifizierung == true)
                            {
                                rc = ERiC_Modul.EricCloseHandleToCertificate(zerthandle);
                            }
                            if (rc != 0)
                            {
                                SetzeFehlermeldung(rc, true, Fehler);
                                Fehler = "";
                                return 1;
                            }
                        }
                        if (rc != 0)
                        {
                            SetzeFehlermeldung(rc, true, Fehler);
                            Fehler = "";
                            return 1;
                        }
                        if (Druckvorschau == false && Senden == false)
                        {
                            zrtFehler.Text += Sprachtools.Translate("Die Plausibilitätsprüfung wurde erfolgreich abgeschlossen.\nXML-Datei erstellt.");
                        }
                        else if (Druckvorschau == true && Senden == false)
                        {
                            zrtFehler.Text += Sprachtools.Translate("Die Plausibilitätsprüfung wurde erfolgreich abgeschlossen.\nXML- und PDF-Datei erstellt.");
                        }
                        else if (Druckvorschau == false && Senden == true)
                        {
                            zrtFehler.Text = Sprachtools.Translate("Die Plausibilitätsprüfung wurde erfolgreich abgeschlossen.\nXML-Datei und PDF-Datei erstellt.\nDer verschlüsselte Versand der UStVA wurde erfolgreich abgeschlossen.");
                        }
                        return 0;
                    }
                    else
                    {
                        SetzeFehlermeldung(datei.rc, true, datei.fehlertext);
                        return 1;
                    }
                }
                else
                {
                    zrtFehler.Text = Sprachtools.Translate("Fehler: Die UStVA ist leer.");
                }
                return 0;
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
                return (int)IPC_CODES.PLAUSIFEHLER;
            }
        }
        private int PlausibilitätsprüfungUStE(bool Druckvorschau, bool Senden, bool Testmerker)
        {
            try
            {
                int rc = 0;
                EricPuffer PublicKeyPuffer;
                this.zrtFehler.Text = "";
                string Email = this.tbEMail.Text;

                crypto_parameter CP;
                CP.pin = "";
                CP.abrufcode = null;
                CP.zertifikathandle = 0;
                CP.version = 2;


                Zertifizierung = cbSchlüssel.Checked & Senden;
                Bescheidabholung = cbBescheid.Checked;
                if (UStE != null)
                {
                    PublicKeyPuffer = new EricPuffer();
                    uint zerthandle = 0;
                    PinAbfrageDialog dlg = null;
                    int meldung_art = 0;
                    string zertpath = ElsterPath;
                    if (Senden == true)
                    {
                        if (Zertifizierung == false && Bescheidabholung == true)
                        {
                            zertpath += @"ClientZertifikate\";
                            if (System.IO.Directory.Exists(zertpath) == false)
                            {
                                System.IO.Directory.CreateDirectory(zertpath);
                            }
                            if (File.Exists(zertpath + "\\eric_public.cer") == false && File.Exists(zertpath + "\\eric_private.p12") == false)
                            {
                                dlg = new PinAbfrageDialog(Zertifizierung, zertpath);
                            }
                            else
                            {
                                dlg = null;
                            }
                        }
                        else if (Zertifizierung == true)
                        {
                            // Der Benutzer wird nach dem PIN oder Kennwort gefragt
                            dlg = new PinAbfrageDialog(Zertifizierung, "");
                        }



                    }
                    if (dlg != null)
                    {
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            this.Zertifikatspfad = dlg.tbPfad.Text;
                            this.Pin = dlg.tbPin.Text;
                            dlg.Dispose();

                            if (Zertifizierung == false && Bescheidabholung == true)
                            {
                                // Testzertifikat erzeugen.
                                zertifikat_parameter Para_Ditigaltes_Zertifikat;
                                Para_Ditigaltes_Zertifikat.version = 1;  //Die Zertifikat Versionsnummer
                                Para_Ditigaltes_Zertifikat.name = "";    //der Name des Zertifikats
                                Para_Ditigaltes_Zertifikat.land = "";    //das Land
                                Para_Ditigaltes_Zertifikat.ort = "";     //die Ortsbezeichnung
                                Para_Ditigaltes_Zertifikat.organisation = ""; //die Organisation
                                Para_Ditigaltes_Zertifikat.abteilung = "";    //die Abteilung
                                Para_Ditigaltes_Zertifikat.adresse = "";     //die Adresse
                                Para_Ditigaltes_Zertifikat.email = "";       //die E-Mail Adresse
                                Para_Ditigaltes_Zertifikat.beschreibung = "Dieses CEZ wird bei der Bescheiddatenabholung benötigt";   //die Beschreibung

                                if(user.Mandant.Firma1 != "")
                                    Para_Ditigaltes_Zertifikat.name = user.Mandant.Firma1;
                                if(user.Mandant.Anschrift.LandID > 0)
                                    Para_Ditigaltes_Zertifikat.land = user.Mandant.Anschrift.Landname;
                                if(user.Mandant.Anschrift.Ort != "")
                                    Para_Ditigaltes_Zertifikat.ort = user.Mandant.Anschrift.Ort;
                                if(user.Mandant.Anschrift.Straße != "")
                                    Para_Ditigaltes_Zertifikat.adresse = user.Mandant.Anschrift.Straße;
                                if(user.Mandant.Email != "")
                                    Para_Ditigaltes_Zertifikat.email = user.Mandant.Email;


                                rc = ERiC_Modul.EricCreateKey(Pin,this.Zertifikatspfad, ref Para_Ditigaltes_Zertifikat);
                                if (rc != 0)
                                {
                                    SetzeFehlermeldung(rc, true, Fehler);
                                    Fehler = "";
                                    PublicKeyPuffer.Dispose();
                                    return 1;
                                }
                            }
                            meldung_art = (int)ERiCAlgorithmID.STUER_ART_SIGKEY_PLUS_VERSCHLUESSELUNG;

                            rc = ERiC_Modul.EricGetHandleToCertificate(ref zerthandle, ref meldung_art, this.Zertifikatspfad);
                            if (rc != 0)
                            {
                                SetzeFehlermeldung(rc, true, Fehler);
                                Fehler = "";
                                PublicKeyPuffer.Dispose();
                                return 1;
                            }
                            if (Zertifizierung == true)
                            {
                                int PinStatus = (int)ERiCAlgorithmID.PARAM_PINSTATUS;
                                rc = ERiC_Modul.EricGetPinStatus(zerthandle, ref PinStatus, (int)ESteuerdatenTransferExitCode.TYPE_TRANSPORTSCHLUESSEL);
                                if (rc != 0)
                                {
                                    SetzeFehlermeldung(rc, true, Fehler);
                                    Fehler = "";
                                    PublicKeyPuffer.Dispose();
                                    return 1;
                                }
                                this.zrtFehler.Text = Pinstatusabfragen(PinStatus);
                            }
                            CP.pin = Pin;
                            CP.zertifikathandle = zerthandle;
                            rc = ERiC_Modul.EricGetPublicKey(ref CP, PublicKeyPuffer.Handle);
                            if (rc != 0)
                            {
                                SetzeFehlermeldung(rc, true, Fehler);
                                Fehler = "";
                                PublicKeyPuffer.Dispose();
                                return 1;
                            }
                        }
                        else
                        {
                            dlg.Dispose();
                            PublicKeyPuffer.Dispose();
                            return 1;
                        }
                    }
                    else if (Bescheidabholung == true)
                    {
                        rc = ERiC_Modul.EricGetHandleToCertificate(ref zerthandle, ref meldung_art, zertpath);
                        if (rc != 0)
                        {
                            SetzeFehlermeldung(rc, false, Fehler);
                            Fehler = "";
                            PublicKeyPuffer.Dispose();
                            return 1;
                        }
                        CP.pin = null;
                        CP.zertifikathandle = zerthandle;
                        rc = ERiC_Modul.EricGetPublicKey(ref CP, PublicKeyPuffer.Handle);
                        if (rc != 0)
                        {
                            SetzeFehlermeldung(rc, true, Fehler);
                            Fehler = "";
                            PublicKeyPuffer.Dispose();
                            return 1;
                        }
                    }
                    datei = new ElsterXML(user, UStE, SteuerNummer_Elster, PublicKeyPuffer.Inhalt, Testmerker, Bescheidabholung, cbSchlüssel.Checked, Email);
                    PublicKeyPuffer.Dispose();

                    if (datei.rc == 0)
                    {
                        // Hier bearbeiten wir die Daten und testen, ober der Versand möglich ist.
                        if (Druckvorschau == false && Senden == false)
                        {
                            rc = BearbeiteVorgang(datei, ElsterFormular.eric_bearbeitung_flag_t.ERIC_VALIDIERE, CP);
                        }
                        else if (Druckvorschau == true && Senden == false)
                        {
                            rc = BearbeiteVorgang(datei, ElsterFormular.eric_bearbeitung_flag_t.ERIC_VALIDIERE_UND_PRINT_PDF, CP);
                        }
                        else if (Druckvorschau == false && Senden == true)
                        {
                            rc = BearbeiteVorgang(datei, ElsterFormular.eric_bearbeitung_flag_t.ERIC_VALIDIERE_UND_SENDE_UND_PRINT_PDF, CP);
                            switch (rc)
                            {
                                case 0:
                                case 610001222:
                                    {
                                        if (Bescheidabholung == true || Zertifizierung == true)
                                            rc = ERiC_Modul.EricCloseHandleToCertificate(zerthandle);
                                        if (rc != 0)
                                        {
                                            SetzeFehlermeldung(rc, true, Fehler);
                                            Fehler = "";
                                            return 1;
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        SetzeFehlermeldung(rc, true, Fehler);
                                        Fehler = "";
                                        return 1;
                                    }
                            }


                        }
                        if (rc != 0)
                        {
                            SetzeFehlermeldung(rc, true, Fehler);
                            Fehler = "";
                            return 1;
                        }
                        if (Druckvorschau == false && Senden == false)
                        {
                            zrtFehler.Text += Sprachtools.Translate("Die Plausibilitätsprüfung wurde erfolgreich abgeschlossen.\nXML-Datei erstellt.");
                        }
                        else if (Druckvorschau == true && Senden == false)
                        {
                            zrtFehler.Text += Sprachtools.Translate("Die Plausibilitätsprüfung wurde erfolgreich abgeschlossen.\nXML- und PDF-Datei erstellt.");
                        }
                        else if (Druckvorschau == false && Senden == true)
                        {
                            zrtFehler.Text = Sprachtools.Translate("Die Plausibilitätsprüfung wurde erfolgreich abgeschlossen.\nXML-Datei und PDF-Datei erstellt.\nDer verschlüsselte Versand der UStErklärung wurde erfolgreich abgeschlossen.");
                        }
                        return 0;
                    }

                    SetzeFehlermeldung(datei.rc, true, datei.fehlertext);
                    Fehler = "";
                    return 1;
                }
                else
                {
                    zrtFehler.Text = Sprachtools.Translate("Fehler: Die UStErklärung ist leer.");
                }

                return 0;
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
                return (int)IPC_CODES.PLAUSIFEHLER;
            }
        }
        private int PlausibilitätsprüfungZMDO(bool Druckvorschau,bool Senden, bool Testmerker)
        {
            try
            {

                int rc = 0;
                EricPuffer PublicKeyPuf;
                uint zerthandle;
                this.zrtFehler.Text = "";

                crypto_parameter CP;
                CP.pin = "";
                CP.abrufcode = null;
                CP.zertifikathandle = 0;
                CP.version = 2;

                Zertifizierung = cbSchlüssel.Checked & Senden;

                if (this.ZMeldung != null)
                {
                    PublicKeyPuf = new EricPuffer();
                    zerthandle = 0;
                    if (Zertifizierung == true)
                    {
                        using (PinAbfrageDialog dlg = new PinAbfrageDialog(Zertifizierung, ""))
                        {
                            if (dlg.ShowDialog(this) == DialogResult.OK)
                            {
                                this.Zertifikatspfad = dlg.tbPfad.Text;
                                this.Pin = dlg.tbPin.Text;

                                int meldung_art = (int)ERiCAlgorithmID.STUER_ART_SIGKEY_PLUS_VERSCHLUESSELUNG;
                                int PinStatus = (int)ERiCAlgorithmID.PARAM_PINSTATUS;
                                rc = ERiC_Modul.EricGetHandleToCertificate(ref zerthandle, ref meldung_art, this.Zertifikatspfad);
                                if (rc != 0)
                                {
                                    SetzeFehlermeldung(rc, false, Fehler);
                                    Fehler = "";
                                    PublicKeyPuf.Dispose();
                                    return 1;
                                }

                                rc = ERiC_Modul.EricGetPinStatus(zerthandle, ref PinStatus, (int)ESteuerdatenTransferExitCode.TYPE_TRANSPORTSCHLUESSEL);
                                if (rc != 0)
                                {
                                    SetzeFehlermeldung(rc, false, Fehler);
                                    Fehler = "";
                                    PublicKeyPuf.Dispose();
                                    return 1;
                                }
                                this.zrtFehler.Text = Pinstatusabfragen(PinStatus);
                                CP.pin = Pin;
                                CP.zertifikathandle = zerthandle;
                                rc = ERiC_Modul.EricGetPublicKey(ref CP, PublicKeyPuf.Handle);
                                if (rc != 0)
                                {
                                    SetzeFehlermeldung(rc, true, Fehler);
                                    Fehler = "";
                                    PublicKeyPuf.Dispose();
                                    return 1;
                                }
                            }
                            else
                            {
                                PublicKeyPuf.Dispose();
                                return 1;
                            }
                        }
                    }

                    datei = new ElsterXML(user, ZMeldung, PublicKeyPuf.Inhalt, Testmerker, cbSchlüssel.Checked);

                    PublicKeyPuf.Dispose();
                    if (datei.rc == 0)
                    {

                        if (Druckvorschau == false && Senden == false)
                        {
                            rc = BearbeiteVorgang(datei,ElsterFormular.eric_bearbeitung_flag_t.ERIC_VALIDIERE, CP);
                        }
                        else if (Druckvorschau == true && Senden == false)
                        {
                            rc = BearbeiteVorgang(datei, ElsterFormular.eric_bearbeitung_flag_t.ERIC_VALIDIERE_UND_PRINT_PDF, CP);

                        }
                        else if (Druckvorschau == false && Senden == true)
                        {
                            rc = BearbeiteVorgang(datei,ElsterFormular.eric_bearbeitung_flag_t.ERIC_VALIDIERE_UND_SENDE_UND_PRINT_PDF, CP);
                            if (rc != 0)
                            {
                                SetzeFehlermeldung(rc, true, this.Fehler);
                                Fehler = "";
                                return 1;
                            }
                            if (Zertifizierung == true)
                            {
                                rc = ERiC_Modul.EricCloseHandleToCertificate(zerthandle);
                            }
                            if (rc != 0)
                            {
                                SetzeFehlermeldung(rc, true, this.Fehler);
                                Fehler = "";
                                return 1;
                            }
                        }
                        if (rc != 0)
                        {
                            SetzeFehlermeldung(rc, true, this.Fehler);
                            Fehler = "";
                            return 1;
                        }
                        if (Druckvorschau == false && Senden == false)
                        {
                            zrtFehler.Text += Sprachtools.Translate("Die Plausibilitätsprüfung wurde erfolgreich abgeschlossen.\nXML-Datei erstellt.");
                        }
                        else if (Druckvorschau == true && Senden == false)
                        {
                            zrtFehler.Text += Sprachtools.Translate("Die Plausibilitätsprüfung wurde erfolgreich abgeschlossen.\nXML- und PDF-Datei erstellt.");
                        }
                        else if (Druckvorschau == false && Senden == true)
                        {
                            zrtFehler.Text = Sprachtools.Translate("Die Plausibilitätsprüfung wurde erfolgreich abgeschlossen.\nXML-Datei und PDF-Datei erstellt.\nDer verschlüsselte Versand der Zusammenfassenden Meldung wurde erfolgreich abgeschlossen.");
                        }
                        return 0;
                    }
                    else
                    {
                        SetzeFehlermeldung(datei.rc, true, datei.fehlertext);
                        Fehler = "";
                        return 1;
                    }
                }
                else
                {
                    zrtFehler.Text = Sprachtools.Translate("Fehler: Die Zusammenfassende Meldung ist leer.");
                }

                return 0;
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
                return (int)IPC_CODES.PLAUSIFEHLER;
            }
        }
        /// <summary>
        /// Erstmal nur Anbindung an ESPT
        /// </summary>
        /// <param name="BVorschau"></param>
        /// <returns></returns>
        private int SendAndPrintUStE(bool BVorschau)
        {
            try
            {
                if (cbTestsendung.Checked == true && BVorschau == false)
                {
                    if (MessageBox.Show(this, Sprachtools.Translate("Handelt es sich wirklich um eine vom Finanzamt angefordete Testsendung?"),
                        Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        return 0;
                    }
                }
                testsendung = cbTestsendung.Checked;
                SetProxy();

                int ret = PlausibilitätsprüfungUStE(BVorschau, !BVorschau, testsendung); // BVorschau, Senden, Testmerker

                if (ret == 0 && testsendung == false && BVorschau == false)
                {
                    // Beim erfolgreichen Transfer wird alles gesperrt und der Suchfilter neu initialisiert.
                    UStE.Gemeldet = true;
                    UStE.BerichtigteGemeldet = UStE.Berichtigt;
                }
                return ret;
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
                return 1;
            }
        }
        /// <summary>
        /// Erstmal nur Anbindung an ESPT
        /// </summary>
        /// <param name="BVorschau"></param>
        /// <returns></returns>
        private int SendAndPrintUStVA(bool BVorschau)
        {
            try
            {
                if (cbTestsendung.Checked == true && BVorschau == false)
                {
                    if (MessageBox.Show(this, Sprachtools.Translate("Handelt es sich wirklich um eine vom Finanzamt angeforderte Testsendung?"), 
                         Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        return 0;
                    }
				}
				testsendung = cbTestsendung.Checked;
                SetProxy();

                int ret = PlausibilitätsprüfungUStVA(BVorschau, !BVorschau, testsendung); // BVorschau, Senden, Testmerker
                if (ret == 0)
                {
                    if (testsendung == false && BVorschau == false)
                    {
                        // Beim erfolgreichen Transfer wird alles gesperrt und der Suchfilter neu initialisiert.
                        UStVA.Gemeldet = true;
					    UStVA.BerichtigteGemeldet = UStVA.Berichtigt;
                        UStVA.DatumUStVAGesendet = new ZephirDate(user.Datenbankverbindung.GetDate());
                        UStVA.Save();
                    }
                }
				return ret;
			}
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
                return 1;
            }
        }
        private int SendAndPrintZMDO(bool BVorschau)
        {
            try
            {
                if (cbTestsendung.Checked == true && BVorschau == false)
                {
                    if (MessageBox.Show(this, Sprachtools.Translate("Handelt es sich wirklich um eine vom Finanzamt angefordete Testsendung?"),
                        Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        return 0;
                    }
                }
                testsendung = cbTestsendung.Checked;
                SetProxy();

                int ret = PlausibilitätsprüfungZMDO(BVorschau, !BVorschau,testsendung);

                return ret;
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
                return 1;
            }
        }
        private int SetProxy()
        {
            ElsterEinrichtung Einstellungen = ElsterEinrichtung.GetEinrichtung();
            int rc = ERiC_Modul.EricEinstellungSetzen(http_proxy_host, Einstellungen.MyIP1.Trim());
            if (rc == 0)
            {
                rc = ERiC_Modul.EricEinstellungSetzen(http_proxy_port, Einstellungen.MyPort1.ToString());
            }
            return rc;
        }
        private void SetzeFehlermeldung(int RC, bool Zeilenumbruch, string Zusatztext)
        {
            EricPuffer TempFehlerpuffer = new EricPuffer();

            ERiC_Modul.EricHoleFehlerText(RC, TempFehlerpuffer.Handle);

            string Fehlertext = Sprachtools.Translate("Fehlercode: {0} {1}", RC, ElsterXML.DekodiereUTF8(TempFehlerpuffer.Inhalt));
            if (string.IsNullOrEmpty(Zusatztext) == false)
                Fehlertext += "\n" + Zusatztext;
            if (Zeilenumbruch == true)
                this.zrtFehler.Text += Fehlertext;
            else
                this.zrtFehler.Text = Fehlertext;
            TempFehlerpuffer.Dispose();
        }
        private void UpdateButtons()
        {
            this.buPlausi.Enabled = string.IsNullOrEmpty(SteuerNummer_Elster) == false;
            this.buVorschau.Enabled = string.IsNullOrEmpty(SteuerNummer_Elster) == false;
            this.buSenden.Enabled = string.IsNullOrEmpty(SteuerNummer_Elster) == false;

        }
        private void ElsterFormular_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                ERiC_Modul.EricBeende();
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex.Message);
            }

        }
        protected void miBescheidAbholungClick(object sender, System.EventArgs e)
        {
            BescheidAbholen(cbTestsendung.Checked, Abholungsschritt.Abholung);
        }
        protected void miBescheidAnfrageClick(object sender, System.EventArgs e)
        {
            BescheidAbholen(cbTestsendung.Checked, Abholungsschritt.Anfrage);
        }
        protected void miBescheidBestätigungClick(object sender, System.EventArgs e)
        {
            BescheidAbholen(cbTestsendung.Checked, Abholungsschritt.Bestätigung);
        }
        #region keydown issue workaround
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {

            if (keyData == System.Windows.Forms.Keys.Escape)
                Close();
            else
                return base.ProcessCmdKey(ref msg, keyData);

            return true;
        }
        #endregion
        #region Eventhandler
        private void toolBar_ButtonClick1(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            try
            {
            
                if (e.ClickedItem == this.buPlausi)
                {
                    if (UStE != null)
                    {
                        testsendung = cbTestsendung.Checked;
                        this.PlausibilitätsprüfungUStE(false, false, testsendung);
                    }
                    else if(UStVA != null)
                    {
                        testsendung = cbTestsendung.Checked;
                        this.PlausibilitätsprüfungUStVA(false,false, testsendung);
                    }
                    else if(this.ZMeldung != null)
                    {
                        testsendung = cbTestsendung.Checked;
                        this.PlausibilitätsprüfungZMDO(false,false,testsendung);
                    }
                }
                else if (e.ClickedItem == this.buVorschau)
                {
                    if(UStE != null)
                    {
                        this.SendAndPrintUStE(true);
                    }
                    else if(UStVA != null)
                    {
                        this.SendAndPrintUStVA(true);
                    }
                    else if(this.ZMeldung != null)
                    {
                        this.SendAndPrintZMDO(true);
                    }
                }

                else if (e.ClickedItem == this.buSenden)
                {

                    if(UStE != null)
                    {
                        this.SendAndPrintUStE(false);
                    }
                    else if(UStVA != null)
                    {
                        this.SendAndPrintUStVA(false);
                    }
                    else if(this.ZMeldung != null)
                    {
                        this.SendAndPrintZMDO(false);
                    }
                }
                else if (e.ClickedItem == this.buEinstellungen)
                {
                    EinstellungenDialog();
                }
                else if (e.ClickedItem == this.buBescheid)
                {
                    if (this.buBescheid.Enabled == false || this.buBescheid.Visible == false)
                        return;
                    this.buBescheid.ShowDropDown();
                    // Daten abholen.
                }
                else if (e.ClickedItem == this.buElsterBeenden)
                {
                    try
                    {
                        this.Close();
                    }
                    catch (Exception ex)
                    {
                        if (ex is DllNotFoundException)
                        {
                            this.Close();
                        }
                    }
                }
                return;
            }
            catch (NotImplementedException ex)
            {
                ZephirEvents.Notification(ex);
            }
            finally
            {
                // Datenbank-Transaktion wird abgebrochen, wenn nicht abgeschlossen.
                User.Current.Datenbankverbindung.TestTransactionComplete();
            }
        }
        #endregion
    }
}
