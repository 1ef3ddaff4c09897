/*
 * Lets a user import data for one client number into the logged-in user's database and set up the
 * import configuration. The constructor first checks or rebuilds the per-user registry key. It
 * then loads the configuration file beside the executable in two passes: ConfigFileCreate counts
 * its lines into lconfigFile, and TreeViewBauen splits each line on '=' into the rows of
 * configfile. Neu walks the checked top-level nodes of ImportTreeView in tree order and hands
 * fixed configfile rows to one import method per section. Each import method builds an importer,
 * writes its record count through the shared logfile and marks its registry flag. Speichern
 * rewrites the folder parts of every configuration line and reloads configfile, while the
 * remaining handlers pick folders, cascade tree checks and show the log and error files.
 */
using WindowsControlLibrary.SpecialControls;
namespace Import
{
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.Benutzerverwaltung;
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using Microsoft.Win32;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using WindowsControlLibrary.Globalization;
    using CallaTia;
    using WindowsControlLibrary;
    using WindowsControlLibrary.LaufendeNummern;

    /// <summary>
    /// Zusammenfassung für ImportFromulardialog.
    /// </summary>
    public class ImportFromular : WindowsControlLibrary.ZephirBaseForm
    {
        /// <summary>
        /// Container the designer hands to components that need disposal, such as imageList1 and
        /// eP; Dispose releases it.
        /// </summary>
        private IContainer components;
        private ImageList imageList1;
        private Label label4;
        private TabControl tabControl1;
        private TabPage tabPageImport;
        private TabPage tabPageLogFile;
        private TabPage tabPageEinrichten;
        private TabPage tbPositionstexte;
        private ZephirListView zephirListView2;
        private ColumnHeader chNamePositionstext;
        private GroupBox groupBox1;
        private GroupBox groupBox5;
        private TextBox textBox2;
        private TextBox textBox1;
        private TextBox tbMNr;
        /// <summary>
        /// Table names for the importer being built. Every import method replaces this array before
        /// constructing its importer, so its content only reflects the latest call.
        /// </summary>
        private string[] tableNames;
        private Label label5;
        private Label label3;
        private Label label7;
        /// <summary>
        /// Log shared by all import methods of one run. Neu creates a fresh instance before the
        /// first section, and each import method writes its count and calls SchreibenSchließen
        /// through it.
        /// </summary>
        private LogFile logfile;
        private ErrorProvider eP;
        /// <summary>
        /// Client number copied from tbMNr at the start of Neu and passed to every importer and
        /// every log entry of that run.
        /// </summary>
        private string MDNr; 
        private GroupBox groupBox2;
        private TreeView ImportTreeView;
        private GroupBox groupBox6;
        private Button buPfadTrans;
        private ZephirTextBox tbPfadTrans;
        private Label label9;
        private GroupBox groupBox4;
        private CheckBox cbauto;
        private CheckBox cbManuell;
        private GroupBox gpEinrichtung;
        private ZephirTextBox tbPfadZuord;
        private ZephirTextBox tbPfadStruk;
        private Button buStruk;
        private Button buZuord;
        private Label label2;
        private Label label1;
        private GroupBox groupBox8;
        private WindowsControlLibrary.BaseControls.WinFormsDateTimePicker dtDatum;
        private Button buAuslesen;
        private ZephirListView lvLogFile;
        private ColumnHeader chDate;
        private ColumnHeader chMdnr;
        private ColumnHeader chNa;
        private ColumnHeader chAnz;
        private GroupBox groupBox7;
        private TextBox tbGe;
        private Label lbGe;
        /// <summary>
        /// Full path of the configuration file: the startup folder plus \Stammdaten\ConfigFile.iza.
        /// It is set once in the constructor and used by every read and by the rewrite in
        /// Speichern.
        /// </summary>
        private string pfadconfig;
        /// <summary>
        /// Writer and reader for the rewrite in Speichern. The reader is closed before the writer
        /// opens the same path.
        /// </summary>
        private StreamWriter configschreiben;
        private StreamReader configlesen;
        private Button buPositionstexte;
        private Label label6;
        private TextBox tbPfadPositionstext;
        private ZephirComboBox cbAuswahl;
        private Button buErrorLog;
        private GroupBox groupBox9;
        private ZephirTextBox tbErrorText;
        private WindowsControlLibrary.BaseControls.WinFormsDateTimePicker dDatumErroLog;
        private Label label10;
        private Label label12;
        private Label label11;
        /// <summary>
        /// Consulted through Check with a section name. Neu runs any section only when
        /// Check("Einrichten") passes, and it skips a single section with a message when that
        /// section's own check fails.
        /// </summary>
        private  Exceptions exception;
        private GroupBox gbZusatz;
        private GroupBox gbAnsprech;
        private CheckBox cbAlle;
        private CheckBox cbBelege;
        private CheckBox cbVorEin;      
        private ZephirCheckBox cbLF;
        private CheckBox cbUeberschreiben;
        /// <summary>
        /// Parsed configuration, one row per line and four columns from the '=' split. Column 0
        /// goes to the importers as the transfer file, column 2 as the structure file and column 3
        /// as the assignment file; column 1 is only carried through Speichern. Rows are addressed
        /// by fixed position from 0 to 23, so the order of lines in the file decides which file
        /// each section reads.
        /// </summary>
        private string[,] configfile;
        /// <summary>
        /// Number of configuration lines up to the first empty one. ConfigFileCreate adds to it
        /// only in the constructor, and it fixes the row count that TreeViewBauen allocates on
        /// every reload.
        /// </summary>
        private int lconfigFile = 0;
        /// <summary>
        /// Running-number source created inside an import when lfd is set. The same instance reads
        /// the start number and later saves the last number, so it is only meaningful within one
        /// import method.
        /// </summary>
        private LaufnummerAlpha laufendenumer;
        /// <summary>
        /// Start year text taken from cbBelegjahr when the document headers are imported.
        /// </summary>
        private string jahr;
        /// <summary>
        /// Running-number switch, copied from cbLF at the start of Neu. Artikelimport also sets it
        /// from cbLF and clears it when it finishes.
        /// </summary>
        private bool lfd = false;
        /// <summary>
        /// When true, the customer, supplier and article imports go ahead even if their target
        /// table already holds data. The personnel import does not consult it.
        /// </summary>
        private bool ueberschreiben = false;
        private ComboBox cbBelegjahr;
        private Label label8;
        private GroupBox gbBelege;
        private Label lbFremd;
        private EditableComboBox cbFremdw;
        private GroupBox gbLagerbestand;
        private GroupBox gbLagerführung;
        private CheckBox cbLagerführung;
        private GroupBox gpPersonal;
        private CheckBox cbBeginn;
        private CheckBox cbNegBestandAufNullSetzen;
        private CheckBox cbSA;
        /// <summary>
        /// Registry path below HKEY_CURRENT_USER. Its Import subkey holds the 13 values that
        /// RegistrierungsSchlüsselAnlegen creates and SetRegistryKey sets to 1.
        /// </summary>
        private static string zp_keyname = "Software\\Valnefen\\Zephir";

        /// <summary>
        /// Releases the designer components only on an explicit dispose, before the base form
        /// cleans up its own resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportFromular));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Langtexte");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Zahlungsbedingung");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Kostenstelle/Kostenträger");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Sachkontenstamm");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Steuerschlüssel");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Personalstamm");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Kundenstamm");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Lieferantenstamm");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Staffelpreise");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Kundenpreise");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Lieferantenpreise");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Artikelstamm", new System.Windows.Forms.TreeNode[] {
            treeNode9,
            treeNode10,
            treeNode11});
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Stücklisten");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("Artikelkatalog");
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Belege");
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageImport = new System.Windows.Forms.TabPage();
            this.gbBelege = new System.Windows.Forms.GroupBox();
            this.lbFremd = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.cbBelegjahr = new System.Windows.Forms.ComboBox();
            this.cbFremdw = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.cbBelege = new System.Windows.Forms.CheckBox();
            this.gbZusatz = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbPfadPositionstext = new System.Windows.Forms.TextBox();
            this.buPositionstexte = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbMNr = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.gbAnsprech = new System.Windows.Forms.GroupBox();
            this.cbSA = new System.Windows.Forms.CheckBox();
            this.gbLagerbestand = new System.Windows.Forms.GroupBox();
            this.cbNegBestandAufNullSetzen = new System.Windows.Forms.CheckBox();
            this.gbLagerführung = new System.Windows.Forms.GroupBox();
            this.cbLagerführung = new System.Windows.Forms.CheckBox();
            this.gpPersonal = new System.Windows.Forms.GroupBox();
            this.cbBeginn = new System.Windows.Forms.CheckBox();
            this.tabPageEinrichten = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.tbGe = new System.Windows.Forms.TextBox();
            this.lbGe = new System.Windows.Forms.Label();
            this.buPfadTrans = new System.Windows.Forms.Button();
            this.tbPfadTrans = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cbauto = new System.Windows.Forms.CheckBox();
            this.cbManuell = new System.Windows.Forms.CheckBox();
            this.gpEinrichtung = new System.Windows.Forms.GroupBox();
            this.tbPfadZuord = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbPfadStruk = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.buStruk = new System.Windows.Forms.Button();
            this.buZuord = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPageLogFile = new System.Windows.Forms.TabPage();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.dtDatum = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
            this.buAuslesen = new System.Windows.Forms.Button();
            this.lvLogFile = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chDate = new System.Windows.Forms.ColumnHeader();
            this.chMdnr = new System.Windows.Forms.ColumnHeader();
            this.chNa = new System.Windows.Forms.ColumnHeader();
            this.chAnz = new System.Windows.Forms.ColumnHeader();
            this.tbPositionstexte = new System.Windows.Forms.TabPage();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.dDatumErroLog = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.tbErrorText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.buErrorLog = new System.Windows.Forms.Button();
            this.cbAuswahl = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbVorEin = new System.Windows.Forms.CheckBox();
            this.cbLF = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbUeberschreiben = new System.Windows.Forms.CheckBox();
            this.zephirListView2 = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNamePositionstext = new System.Windows.Forms.ColumnHeader();
            this.eP = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbAlle = new System.Windows.Forms.CheckBox();
            this.ImportTreeView = new System.Windows.Forms.TreeView();
            this.tabControl1.SuspendLayout();
            this.tabPageImport.SuspendLayout();
            this.gbBelege.SuspendLayout();
            this.gbZusatz.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.gbAnsprech.SuspendLayout();
            this.gbLagerbestand.SuspendLayout();
            this.gbLagerführung.SuspendLayout();
            this.gpPersonal.SuspendLayout();
            this.tabPageEinrichten.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.gpEinrichtung.SuspendLayout();
            this.tabPageLogFile.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.tbPositionstexte.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eP)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(448, 480);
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
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(1000, 50);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(640, 480);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(536, 480);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(29, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(163, 26);
            this.label4.TabIndex = 8;
            this.label4.Text = "Mandantennummer";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageImport);
            this.tabControl1.Controls.Add(this.tabPageEinrichten);
            this.tabControl1.Controls.Add(this.tabPageLogFile);
            this.tabControl1.Controls.Add(this.tbPositionstexte);
            this.tabControl1.Location = new System.Drawing.Point(336, 56);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(656, 448);
            this.tabControl1.TabIndex = 52;
            // 
            // tabPageImport
            // 
            this.tabPageImport.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabPageImport.Controls.Add(this.gbBelege);
            this.tabPageImport.Controls.Add(this.gbZusatz);
            this.tabPageImport.Controls.Add(this.groupBox5);
            this.tabPageImport.Controls.Add(this.gbAnsprech);
            this.tabPageImport.Controls.Add(this.gbLagerbestand);
            this.tabPageImport.Controls.Add(this.gbLagerführung);
            this.tabPageImport.Controls.Add(this.gpPersonal);
            this.tabPageImport.Location = new System.Drawing.Point(4, 24);
            this.tabPageImport.Name = "tabPageImport";
            this.tabPageImport.Size = new System.Drawing.Size(648, 420);
            this.tabPageImport.TabIndex = 0;
            this.tabPageImport.Text = "Import";
            // 
            // gbBelege
            // 
            this.gbBelege.Controls.Add(this.lbFremd);
            this.gbBelege.Controls.Add(this.label8);
            this.gbBelege.Controls.Add(this.cbBelegjahr);
            this.gbBelege.Controls.Add(this.cbFremdw);
            this.gbBelege.Controls.Add(this.cbBelege);
            this.gbBelege.Enabled = false;
            this.gbBelege.Location = new System.Drawing.Point(8, 208);
            this.gbBelege.Name = "gbBelege";
            this.gbBelege.Size = new System.Drawing.Size(280, 160);
            this.gbBelege.TabIndex = 69;
            this.gbBelege.TabStop = false;
            this.gbBelege.Text = "Belege";
            // 
            // lbFremd
            // 
            this.lbFremd.Location = new System.Drawing.Point(16, 32);
            this.lbFremd.Name = "lbFremd";
            this.lbFremd.Size = new System.Drawing.Size(104, 23);
            this.lbFremd.TabIndex = 3;
            this.lbFremd.Text = "Fremdwährung";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(16, 72);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 23);
            this.label8.TabIndex = 2;
            this.label8.Text = "Start";
            // 
            // cbBelegjahr
            // 
            this.cbBelegjahr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBelegjahr.Items.AddRange(new object[] {
            "1993",
            "1994",
            "1995",
            "1996",
            "1997",
            "1998",
            "1999",
            "2000",
            "2001",
            "2002",
            "2003",
            "2004",
            "2005",
            "2006",
            "2007"});
            this.cbBelegjahr.Location = new System.Drawing.Point(184, 72);
            this.cbBelegjahr.Name = "cbBelegjahr";
            this.cbBelegjahr.Size = new System.Drawing.Size(88, 23);
            this.cbBelegjahr.TabIndex = 1;
            // 
            // cbFremdw
            // 
            this.cbFremdw.IsReadOnly = false;
            this.cbFremdw.Location = new System.Drawing.Point(144, 32);
            this.cbFremdw.Name = "cbFremdw";
            this.cbFremdw.Size = new System.Drawing.Size(128, 23);
            this.cbFremdw.Sorted = true;
            this.cbFremdw.TabIndex = 0;
            // 
            // cbBelege
            // 
            this.cbBelege.Location = new System.Drawing.Point(16, 112);
            this.cbBelege.Name = "cbBelege";
            this.cbBelege.Size = new System.Drawing.Size(256, 32);
            this.cbBelege.TabIndex = 0;
            this.cbBelege.Text = "Rechnung aus aktuellem Jahr archivieren";
            // 
            // gbZusatz
            // 
            this.gbZusatz.Controls.Add(this.label6);
            this.gbZusatz.Controls.Add(this.tbPfadPositionstext);
            this.gbZusatz.Controls.Add(this.buPositionstexte);
            this.gbZusatz.Enabled = false;
            this.gbZusatz.Location = new System.Drawing.Point(408, 8);
            this.gbZusatz.Name = "gbZusatz";
            this.gbZusatz.Size = new System.Drawing.Size(232, 112);
            this.gbZusatz.TabIndex = 66;
            this.gbZusatz.TabStop = false;
            this.gbZusatz.Text = "Zusatztexte";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 32);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(32, 23);
            this.label6.TabIndex = 60;
            this.label6.Text = "Pfad";
            // 
            // tbPfadPositionstext
            // 
            this.tbPfadPositionstext.Location = new System.Drawing.Point(16, 56);
            this.tbPfadPositionstext.Name = "tbPfadPositionstext";
            this.tbPfadPositionstext.Size = new System.Drawing.Size(184, 21);
            this.tbPfadPositionstext.TabIndex = 59;
            // 
            // buPositionstexte
            // 
            this.buPositionstexte.Image = ((System.Drawing.Image)(resources.GetObject("buPositionstexte.Image")));
            this.buPositionstexte.Location = new System.Drawing.Point(200, 56);
            this.buPositionstexte.Name = "buPositionstexte";
            this.buPositionstexte.Size = new System.Drawing.Size(24, 23);
            this.buPositionstexte.TabIndex = 61;
            this.buPositionstexte.Click += new System.EventHandler(this.buPositionstexte_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label7);
            this.groupBox5.Controls.Add(this.label3);
            this.groupBox5.Controls.Add(this.tbMNr);
            this.groupBox5.Controls.Add(this.label5);
            this.groupBox5.Controls.Add(this.textBox2);
            this.groupBox5.Controls.Add(this.textBox1);
            this.groupBox5.Location = new System.Drawing.Point(8, 8);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(384, 192);
            this.groupBox5.TabIndex = 59;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Mandanten Info";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(16, 144);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(96, 32);
            this.label7.TabIndex = 64;
            this.label7.Text = "Datenbankname Zephir Avenue";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(104, 32);
            this.label3.TabIndex = 63;
            this.label3.Text = "Datenbankname Zephir Project";
            // 
            // tbMNr
            // 
            this.tbMNr.Location = new System.Drawing.Point(136, 32);
            this.tbMNr.Name = "tbMNr";
            this.tbMNr.Size = new System.Drawing.Size(40, 21);
            this.tbMNr.TabIndex = 62;
            this.tbMNr.TextChanged += new System.EventHandler(this.tbMNr_TextChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(112, 32);
            this.label5.TabIndex = 61;
            this.label5.Text = "Mandantennummer Zephir Project";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(136, 88);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(240, 21);
            this.textBox2.TabIndex = 60;
            this.textBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(136, 144);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(240, 21);
            this.textBox1.TabIndex = 59;
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // gbAnsprech
            // 
            this.gbAnsprech.Controls.Add(this.cbSA);
            this.gbAnsprech.Enabled = false;
            this.gbAnsprech.Location = new System.Drawing.Point(408, 128);
            this.gbAnsprech.Name = "gbAnsprech";
            this.gbAnsprech.Size = new System.Drawing.Size(232, 72);
            this.gbAnsprech.TabIndex = 67;
            this.gbAnsprech.TabStop = false;
            this.gbAnsprech.Text = "Ansprechpartner";
            // 
            // cbSA
            // 
            this.cbSA.Location = new System.Drawing.Point(16, 24);
            this.cbSA.Name = "cbSA";
            this.cbSA.Size = new System.Drawing.Size(200, 32);
            this.cbSA.TabIndex = 0;
            this.cbSA.Text = "Sammelkunde für restliche Ansprechpartner";
            // 
            // gbLagerbestand
            // 
            this.gbLagerbestand.Controls.Add(this.cbNegBestandAufNullSetzen);
            this.gbLagerbestand.Enabled = false;
            this.gbLagerbestand.Location = new System.Drawing.Point(408, 272);
            this.gbLagerbestand.Name = "gbLagerbestand";
            this.gbLagerbestand.Size = new System.Drawing.Size(232, 72);
            this.gbLagerbestand.TabIndex = 68;
            this.gbLagerbestand.TabStop = false;
            this.gbLagerbestand.Text = "Lagerbestand";
            // 
            // cbNegBestandAufNullSetzen
            // 
            this.cbNegBestandAufNullSetzen.Location = new System.Drawing.Point(16, 24);
            this.cbNegBestandAufNullSetzen.Name = "cbNegBestandAufNullSetzen";
            this.cbNegBestandAufNullSetzen.Size = new System.Drawing.Size(200, 32);
            this.cbNegBestandAufNullSetzen.TabIndex = 0;
            this.cbNegBestandAufNullSetzen.Text = "negativen Lagerbestand auf 0 setzten";
            // 
            // gbLagerführung
            // 
            this.gbLagerführung.Controls.Add(this.cbLagerführung);
            this.gbLagerführung.Enabled = false;
            this.gbLagerführung.Location = new System.Drawing.Point(408, 208);
            this.gbLagerführung.Name = "gbLagerführung";
            this.gbLagerführung.Size = new System.Drawing.Size(232, 56);
            this.gbLagerführung.TabIndex = 69;
            this.gbLagerführung.TabStop = false;
            this.gbLagerführung.Text = "Lagerführung";
            // 
            // cbLagerführung
            // 
            this.cbLagerführung.Location = new System.Drawing.Point(16, 24);
            this.cbLagerführung.Name = "cbLagerführung";
            this.cbLagerführung.Size = new System.Drawing.Size(200, 24);
            this.cbLagerführung.TabIndex = 0;
            this.cbLagerführung.Text = "Lagerführung abschalten";
            // 
            // gpPersonal
            // 
            this.gpPersonal.Controls.Add(this.cbBeginn);
            this.gpPersonal.Enabled = false;
            this.gpPersonal.Location = new System.Drawing.Point(408, 352);
            this.gpPersonal.Name = "gpPersonal";
            this.gpPersonal.Size = new System.Drawing.Size(232, 56);
            this.gpPersonal.TabIndex = 69;
            this.gpPersonal.TabStop = false;
            this.gpPersonal.Text = "Personal";
            // 
            // cbBeginn
            // 
            this.cbBeginn.Location = new System.Drawing.Point(16, 24);
            this.cbBeginn.Name = "cbBeginn";
            this.cbBeginn.Size = new System.Drawing.Size(200, 24);
            this.cbBeginn.TabIndex = 0;
            this.cbBeginn.Text = "Import während eines Jahres";
            // 
            // tabPageEinrichten
            // 
            this.tabPageEinrichten.Controls.Add(this.groupBox6);
            this.tabPageEinrichten.Location = new System.Drawing.Point(4, 24);
            this.tabPageEinrichten.Name = "tabPageEinrichten";
            this.tabPageEinrichten.Size = new System.Drawing.Size(648, 420);
            this.tabPageEinrichten.TabIndex = 2;
            this.tabPageEinrichten.Text = "Einrichten";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.groupBox7);
            this.groupBox6.Controls.Add(this.buPfadTrans);
            this.groupBox6.Controls.Add(this.tbPfadTrans);
            this.groupBox6.Controls.Add(this.label9);
            this.groupBox6.Controls.Add(this.groupBox4);
            this.groupBox6.Controls.Add(this.gpEinrichtung);
            this.groupBox6.Location = new System.Drawing.Point(8, 8);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(632, 336);
            this.groupBox6.TabIndex = 39;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Einrichten";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.tbGe);
            this.groupBox7.Controls.Add(this.lbGe);
            this.groupBox7.Location = new System.Drawing.Point(8, 256);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(616, 72);
            this.groupBox7.TabIndex = 44;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Information ConfigFile";
            // 
            // tbGe
            // 
            this.tbGe.Location = new System.Drawing.Point(192, 32);
            this.tbGe.Name = "tbGe";
            this.tbGe.ReadOnly = true;
            this.tbGe.Size = new System.Drawing.Size(232, 21);
            this.tbGe.TabIndex = 1;
            this.tbGe.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lbGe
            // 
            this.lbGe.Location = new System.Drawing.Point(16, 32);
            this.lbGe.Name = "lbGe";
            this.lbGe.Size = new System.Drawing.Size(80, 23);
            this.lbGe.TabIndex = 0;
            this.lbGe.Text = "geändert am";
            // 
            // buPfadTrans
            // 
            this.buPfadTrans.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buPfadTrans.ImageIndex = 0;
            this.buPfadTrans.ImageList = this.imageList1;
            this.buPfadTrans.Location = new System.Drawing.Point(560, 104);
            this.buPfadTrans.Name = "buPfadTrans";
            this.buPfadTrans.Size = new System.Drawing.Size(24, 21);
            this.buPfadTrans.TabIndex = 43;
            this.buPfadTrans.Click += new System.EventHandler(this.buPfadTrans_Click);
            // 
            // tbPfadTrans
            // 
            this.tbPfadTrans.BackColor = System.Drawing.SystemColors.Window;
            this.tbPfadTrans.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPfadTrans.Location = new System.Drawing.Point(200, 104);
            this.tbPfadTrans.Name = "tbPfadTrans";
            this.tbPfadTrans.Size = new System.Drawing.Size(360, 21);
            this.tbPfadTrans.TabIndex = 42;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(16, 104);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(136, 16);
            this.label9.TabIndex = 41;
            this.label9.Text = "Pfad für Transferdatei";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cbauto);
            this.groupBox4.Controls.Add(this.cbManuell);
            this.groupBox4.Location = new System.Drawing.Point(8, 24);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(616, 48);
            this.groupBox4.TabIndex = 40;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Einrichtmethoden";
            // 
            // cbauto
            // 
            this.cbauto.Location = new System.Drawing.Point(16, 16);
            this.cbauto.Name = "cbauto";
            this.cbauto.Size = new System.Drawing.Size(168, 24);
            this.cbauto.TabIndex = 14;
            this.cbauto.Text = "automatische Einrichtung";
            this.cbauto.CheckedChanged += new System.EventHandler(this.cbauto_CheckedChanged);
            // 
            // cbManuell
            // 
            this.cbManuell.Location = new System.Drawing.Point(384, 16);
            this.cbManuell.Name = "cbManuell";
            this.cbManuell.Size = new System.Drawing.Size(160, 24);
            this.cbManuell.TabIndex = 15;
            this.cbManuell.Text = "manuelle Einrichtung";
            this.cbManuell.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // gpEinrichtung
            // 
            this.gpEinrichtung.Controls.Add(this.tbPfadZuord);
            this.gpEinrichtung.Controls.Add(this.tbPfadStruk);
            this.gpEinrichtung.Controls.Add(this.buStruk);
            this.gpEinrichtung.Controls.Add(this.buZuord);
            this.gpEinrichtung.Controls.Add(this.label2);
            this.gpEinrichtung.Controls.Add(this.label1);
            this.gpEinrichtung.Enabled = false;
            this.gpEinrichtung.Location = new System.Drawing.Point(8, 144);
            this.gpEinrichtung.Name = "gpEinrichtung";
            this.gpEinrichtung.Size = new System.Drawing.Size(616, 104);
            this.gpEinrichtung.TabIndex = 39;
            this.gpEinrichtung.TabStop = false;
            this.gpEinrichtung.Text = "Manuelle Einrichtung";
            // 
            // tbPfadZuord
            // 
            this.tbPfadZuord.BackColor = System.Drawing.Color.AliceBlue;
            this.tbPfadZuord.ForeColor = System.Drawing.Color.AliceBlue;
            this.tbPfadZuord.Location = new System.Drawing.Point(192, 72);
            this.tbPfadZuord.Name = "tbPfadZuord";
            this.tbPfadZuord.Protected = true;
            this.tbPfadZuord.ReadOnly = true;
            this.tbPfadZuord.Size = new System.Drawing.Size(360, 21);
            this.tbPfadZuord.TabIndex = 27;
            this.tbPfadZuord.TabStop = false;
            // 
            // tbPfadStruk
            // 
            this.tbPfadStruk.BackColor = System.Drawing.Color.AliceBlue;
            this.tbPfadStruk.ForeColor = System.Drawing.Color.AliceBlue;
            this.tbPfadStruk.Location = new System.Drawing.Point(192, 32);
            this.tbPfadStruk.Name = "tbPfadStruk";
            this.tbPfadStruk.Protected = true;
            this.tbPfadStruk.ReadOnly = true;
            this.tbPfadStruk.Size = new System.Drawing.Size(360, 21);
            this.tbPfadStruk.TabIndex = 26;
            this.tbPfadStruk.TabStop = false;
            // 
            // buStruk
            // 
            this.buStruk.ImageIndex = 0;
            this.buStruk.ImageList = this.imageList1;
            this.buStruk.Location = new System.Drawing.Point(552, 32);
            this.buStruk.Name = "buStruk";
            this.buStruk.Size = new System.Drawing.Size(24, 21);
            this.buStruk.TabIndex = 25;
            this.buStruk.Click += new System.EventHandler(this.buStruk_Click);
            // 
            // buZuord
            // 
            this.buZuord.ImageIndex = 0;
            this.buZuord.ImageList = this.imageList1;
            this.buZuord.Location = new System.Drawing.Point(552, 72);
            this.buZuord.Name = "buZuord";
            this.buZuord.Size = new System.Drawing.Size(24, 21);
            this.buZuord.TabIndex = 24;
            this.buZuord.Click += new System.EventHandler(this.buZuord_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(4, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(168, 16);
            this.label2.TabIndex = 14;
            this.label2.Text = "Pfad für Zuordnungsdateien";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(168, 24);
            this.label1.TabIndex = 13;
            this.label1.Text = "Pfad für Strukturdateien";
            // 
            // tabPageLogFile
            // 
            this.tabPageLogFile.Controls.Add(this.groupBox8);
            this.tabPageLogFile.Location = new System.Drawing.Point(4, 24);
            this.tabPageLogFile.Name = "tabPageLogFile";
            this.tabPageLogFile.Size = new System.Drawing.Size(648, 420);
            this.tabPageLogFile.TabIndex = 1;
            this.tabPageLogFile.Text = "LogFile";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.label10);
            this.groupBox8.Controls.Add(this.dtDatum);
            this.groupBox8.Controls.Add(this.buAuslesen);
            this.groupBox8.Controls.Add(this.lvLogFile);
            this.groupBox8.Location = new System.Drawing.Point(8, 8);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(632, 336);
            this.groupBox8.TabIndex = 54;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "LogFile";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(16, 32);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(48, 23);
            this.label10.TabIndex = 57;
            this.label10.Text = "Datum";
            // 
            // dtDatum
            // 
            this.dtDatum.Location = new System.Drawing.Point(104, 32);
            this.dtDatum.Name = "dtDatum";
            this.dtDatum.Size = new System.Drawing.Size(208, 21);
            this.dtDatum.TabIndex = 56;
            // 
            // buAuslesen
            // 
            this.buAuslesen.Location = new System.Drawing.Point(352, 32);
            this.buAuslesen.Name = "buAuslesen";
            this.buAuslesen.Size = new System.Drawing.Size(120, 23);
            this.buAuslesen.TabIndex = 55;
            this.buAuslesen.Text = "LogFile Auslesen";
            this.buAuslesen.Click += new System.EventHandler(this.buAuslesen_Click_1);
            // 
            // lvLogFile
            // 
            this.lvLogFile.AllowColumnReorder = true;
            this.lvLogFile.BackColor = System.Drawing.Color.AliceBlue;
            this.lvLogFile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDate,
            this.chMdnr,
            this.chNa,
            this.chAnz});
            this.lvLogFile.ForeColor = System.Drawing.Color.AliceBlue;
            this.lvLogFile.FullRowSelect = true;
            this.lvLogFile.GridLines = true;
            this.lvLogFile.HideSelection = false;
            this.lvLogFile.Location = new System.Drawing.Point(8, 72);
            this.lvLogFile.Name = "lvLogFile";
            this.lvLogFile.Protected = false;
            this.lvLogFile.Size = new System.Drawing.Size(624, 248);
            this.lvLogFile.TabIndex = 54;
            this.lvLogFile.UseCompatibleStateImageBehavior = false;
            this.lvLogFile.View = System.Windows.Forms.View.Details;
            // 
            // chDate
            // 
            this.chDate.Text = "Datum/Uhrzeit";
            this.chDate.Width = 150;
            // 
            // chMdnr
            // 
            this.chMdnr.Text = "Mandant";
            this.chMdnr.Width = 75;
            // 
            // chNa
            // 
            this.chNa.Text = "Name";
            this.chNa.Width = 145;
            // 
            // chAnz
            // 
            this.chAnz.Text = "Übermittelte Datensätze";
            this.chAnz.Width = 250;
            // 
            // tbPositionstexte
            // 
            this.tbPositionstexte.Controls.Add(this.label12);
            this.tbPositionstexte.Controls.Add(this.label11);
            this.tbPositionstexte.Controls.Add(this.dDatumErroLog);
            this.tbPositionstexte.Controls.Add(this.groupBox9);
            this.tbPositionstexte.Controls.Add(this.buErrorLog);
            this.tbPositionstexte.Controls.Add(this.cbAuswahl);
            this.tbPositionstexte.Location = new System.Drawing.Point(4, 24);
            this.tbPositionstexte.Name = "tbPositionstexte";
            this.tbPositionstexte.Size = new System.Drawing.Size(648, 420);
            this.tbPositionstexte.TabIndex = 3;
            this.tbPositionstexte.Text = "ErrorLog";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(24, 8);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(56, 23);
            this.label12.TabIndex = 59;
            this.label12.Text = "Auswahl";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(296, 8);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(48, 23);
            this.label11.TabIndex = 58;
            this.label11.Text = "Datum";
            // 
            // dDatumErroLog
            // 
            this.dDatumErroLog.Location = new System.Drawing.Point(352, 8);
            this.dDatumErroLog.Name = "dDatumErroLog";
            this.dDatumErroLog.Size = new System.Drawing.Size(200, 21);
            this.dDatumErroLog.TabIndex = 3;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.tbErrorText);
            this.groupBox9.Location = new System.Drawing.Point(8, 40);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(632, 336);
            this.groupBox9.TabIndex = 2;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Text";
            // 
            // tbErrorText
            // 
            this.tbErrorText.AcceptsReturn = true;
            this.tbErrorText.AcceptsTab = true;
            this.tbErrorText.BackColor = System.Drawing.Color.AliceBlue;
            this.tbErrorText.ForeColor = System.Drawing.Color.AliceBlue;
            this.tbErrorText.Location = new System.Drawing.Point(8, 24);
            this.tbErrorText.MaxLength = 65000;
            this.tbErrorText.Multiline = true;
            this.tbErrorText.Name = "tbErrorText";
            this.tbErrorText.Protected = true;
            this.tbErrorText.ReadOnly = true;
            this.tbErrorText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbErrorText.Size = new System.Drawing.Size(616, 304);
            this.tbErrorText.TabForwardHandling = false;
            this.tbErrorText.TabIndex = 0;
            this.tbErrorText.TabStop = false;
            // 
            // buErrorLog
            // 
            this.buErrorLog.Location = new System.Drawing.Point(560, 8);
            this.buErrorLog.Name = "buErrorLog";
            this.buErrorLog.Size = new System.Drawing.Size(75, 23);
            this.buErrorLog.TabIndex = 1;
            this.buErrorLog.Text = "Auslesen";
            this.buErrorLog.Click += new System.EventHandler(this.buErrorLog_Click);
            // 
            // cbAuswahl
            // 
            this.cbAuswahl.BackColor = System.Drawing.SystemColors.Window;
            this.cbAuswahl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAuswahl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbAuswahl.Location = new System.Drawing.Point(96, 8);
            this.cbAuswahl.Name = "cbAuswahl";
            this.cbAuswahl.Size = new System.Drawing.Size(192, 23);
            this.cbAuswahl.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbVorEin);
            this.groupBox1.Controls.Add(this.cbLF);
            this.groupBox1.Controls.Add(this.cbUeberschreiben);
            this.groupBox1.Enabled = false;
            this.groupBox1.Location = new System.Drawing.Point(720, 496);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(232, 104);
            this.groupBox1.TabIndex = 56;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Allgemeine Einstellung";
            this.groupBox1.Visible = false;
            // 
            // cbVorEin
            // 
            this.cbVorEin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cbVorEin.Location = new System.Drawing.Point(24, 64);
            this.cbVorEin.Name = "cbVorEin";
            this.cbVorEin.Size = new System.Drawing.Size(184, 32);
            this.cbVorEin.TabIndex = 57;
            this.cbVorEin.Text = "Voreinstellung verwenden";
            // 
            // cbLF
            // 
            this.cbLF.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cbLF.Location = new System.Drawing.Point(24, 40);
            this.cbLF.Name = "cbLF";
            this.cbLF.Size = new System.Drawing.Size(184, 32);
            this.cbLF.TabIndex = 56;
            this.cbLF.TabStop = false;
            this.cbLF.Text = "Laufendenummer verwenden";
            // 
            // cbUeberschreiben
            // 
            this.cbUeberschreiben.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cbUeberschreiben.Location = new System.Drawing.Point(24, 24);
            this.cbUeberschreiben.Name = "cbUeberschreiben";
            this.cbUeberschreiben.Size = new System.Drawing.Size(168, 24);
            this.cbUeberschreiben.TabIndex = 54;
            this.cbUeberschreiben.Text = "alten Inhalt Überschreiben";
            // 
            // zephirListView2
            // 
            this.zephirListView2.AllowColumnReorder = true;
            this.zephirListView2.BackColor = System.Drawing.Color.AliceBlue;
            this.zephirListView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNamePositionstext});
            this.zephirListView2.ForeColor = System.Drawing.Color.AliceBlue;
            this.zephirListView2.FullRowSelect = true;
            this.zephirListView2.GridLines = true;
            this.zephirListView2.HideSelection = false;
            this.zephirListView2.Location = new System.Drawing.Point(24, 72);
            this.zephirListView2.Name = "zephirListView2";
            this.zephirListView2.Protected = false;
            this.zephirListView2.Size = new System.Drawing.Size(432, 272);
            this.zephirListView2.TabIndex = 3;
            this.zephirListView2.UseCompatibleStateImageBehavior = false;
            this.zephirListView2.View = System.Windows.Forms.View.Details;
            // 
            // chNamePositionstext
            // 
            this.chNamePositionstext.Text = "Name";
            this.chNamePositionstext.Width = 428;
            // 
            // eP
            // 
            this.eP.ContainerControl = this;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbAlle);
            this.groupBox2.Controls.Add(this.ImportTreeView);
            this.groupBox2.Location = new System.Drawing.Point(0, 56);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(336, 440);
            this.groupBox2.TabIndex = 58;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Auswahl";
            // 
            // cbAlle
            // 
            this.cbAlle.Location = new System.Drawing.Point(40, 24);
            this.cbAlle.Name = "cbAlle";
            this.cbAlle.Size = new System.Drawing.Size(120, 24);
            this.cbAlle.TabIndex = 56;
            this.cbAlle.Text = "Alle Markieren";
            this.cbAlle.CheckedChanged += new System.EventHandler(this.cbAlle_CheckedChanged);
            // 
            // ImportTreeView
            // 
            this.ImportTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ImportTreeView.CheckBoxes = true;
            this.ImportTreeView.Location = new System.Drawing.Point(16, 56);
            this.ImportTreeView.Name = "ImportTreeView";
            treeNode1.Name = "";
            treeNode1.Text = "Langtexte";
            treeNode2.Name = "";
            treeNode2.Text = "Zahlungsbedingung";
            treeNode3.Name = "";
            treeNode3.Text = "Kostenstelle/Kostenträger";
            treeNode4.Name = "";
            treeNode4.Text = "Sachkontenstamm";
            treeNode5.Name = "";
            treeNode5.Text = "Steuerschlüssel";
            treeNode6.Name = "";
            treeNode6.Text = "Personalstamm";
            treeNode7.Name = "";
            treeNode7.Text = "Kundenstamm";
            treeNode8.Name = "";
            treeNode8.Text = "Lieferantenstamm";
            treeNode9.Name = "";
            treeNode9.Text = "Staffelpreise";
            treeNode10.Name = "";
            treeNode10.Text = "Kundenpreise";
            treeNode11.Name = "";
            treeNode11.Text = "Lieferantenpreise";
            treeNode12.Name = "";
            treeNode12.Text = "Artikelstamm";
            treeNode13.Name = "";
            treeNode13.Text = "Stücklisten";
            treeNode14.Name = "";
            treeNode14.Text = "Artikelkatalog";
            treeNode15.Name = "";
            treeNode15.Text = "Belege";
            this.ImportTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode12,
            treeNode13,
            treeNode14,
            treeNode15});
            this.ImportTreeView.Size = new System.Drawing.Size(312, 376);
            this.ImportTreeView.TabIndex = 55;
            // 
            // ImportFromular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1000, 501);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.groupBox1);
            this.Name = "ImportFromular";
            this.Text = "Zephir Projekt - Import";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.tabControl1.ResumeLayout(false);
            this.tabPageImport.ResumeLayout(false);
            this.gbBelege.ResumeLayout(false);
            this.gbZusatz.ResumeLayout(false);
            this.gbZusatz.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.gbAnsprech.ResumeLayout(false);
            this.gbLagerbestand.ResumeLayout(false);
            this.gbLagerführung.ResumeLayout(false);
            this.gpPersonal.ResumeLayout(false);
            this.tabPageEinrichten.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.gpEinrichtung.ResumeLayout(false);
            this.gpEinrichtung.PerformLayout();
            this.tabPageLogFile.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.tbPositionstexte.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.eP)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Order matters here. The controls must exist before InitZephirBaseClass, and the registry
        /// key is checked before anything can set a flag in it. The configuration is loaded before
        /// the tree handler is attached.
        /// </summary>
        public ImportFromular(User user): base(user, LizenzTyp.ZephirProject, "43")
        {
            //
            // Erforderlich für die Unterstützung des Windows Form-Designers
            //
            InitializeComponent();           
            // InitZephirBaseClass MUSS nach Initialize Component aufgerufen werden
            InitZephirBaseClass(null, tabControl1, false);
            // Creates the Import registry key, or deletes and recreates it, so that later
            // SetRegistryKey calls find a key with the expected values.
            RegistrierungsSchlüsselLesen();
            this.user = user;
            dbConn = user.Datenbankverbindung;
            // Shows the name of the database the user is connected to in the read-only field of
            // the client information group.
            textBox1.Text = dbConn.Database.ToString();

            // Makes sure the fixed folder C:\Importtemp exists; CreateDirectory is only called
            // when the folder is missing.
            bool ex = System.IO.Directory.Exists("C:\\Importtemp");
            if(!ex)
            {
                System.IO.Directory.CreateDirectory("C:\\Importtemp");
            }
            exception = new Exceptions();
            // Fills the currency combo from table Waehrung, with Waehrungid as key and aKuerzel as
            // text. Belegimport later reads the selected key to look up the exchange rate.
            cbFremdw.SetContent("test", dbConn, "Waehrung", "Waehrungid", "aKuerzel");
            //Buttons
            buOK.Visible = false;
            // Of the inherited toolbar buttons, only Speichern, Neu, Beenden, Hilfe and Drucken
            // stay visible. Neu and Speichern are relabelled below for starting the import and for
            // setting up the configuration.
            buErweitern.Visible = false;
            buVerwerfen.Visible = false;
            buKopieren.Visible = false;
            buLöschen.Visible = false;
            buAbbrechen.Visible = false;
            buBearbeiten.Visible = false;
            buSpeichern.Visible = true;
            buNeu.Visible = true;
            buBeenden.Visible = true;
            buHilfe.Visible = true;
            buDrucken.Visible = true;
            // Start stays disabled until a tree node is checked; ImportTreeView_AfterSelect
            // enables it then.
            buNeu.Enabled = false;

            buNeu.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Start");
            buNeu.ToolTipText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Startet den Import");
            buNeu.ImageIndex = 5;

            buSpeichern.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Einrichten");
            buSpeichern.ToolTipText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Aktualisiert das ConfigFile");

            //ComboBox Auswahl für ErrorLog
            cbAuswahl.Items.Add("Kunden");
            // Each entry is passed unchanged as the name to ErrorLogLesen in buErrorLog_Click.
            cbAuswahl.Items.Add("Kundenpreise");
            cbAuswahl.Items.Add("Lieferantenpreise");
            cbAuswahl.Items.Add("Staffelpreise");
            cbAuswahl.Items.Add("StücklistenPositionen");
            cbAuswahl.Items.Add("ZusatztexteFürArtikel");
            cbAuswahl.Items.Add("Belegköpfe");
            cbAuswahl.Items.Add("BelegPositionen");

            // The configuration lives in the Stammdaten folder next to the executable.
            pfadconfig = Application.StartupPath;
            pfadconfig = pfadconfig+"\\Stammdaten\\ConfigFile.iza";
            // Both passes are needed: ConfigFileCreate sizes the array by counting lines, and
            // TreeViewBauen then fills it. Without the file, configfile stays null, which
            // tbMNr_TextChanged tests before reading row 17.
            if(File.Exists(pfadconfig))
            {               
                tbGe.Text = File.GetLastWriteTime(pfadconfig).ToLongDateString();
                ConfigFileCreate();
                TreeViewBauen();                
            }
            else
            {
                MessageBox.Show(Sprachtools.Translate("Die Konfigurationsdatei wurde nicht gefunden. Es kann kein Import durchgeführt werden."), 
                    Sprachtools.Translate("Achtung!"),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // The handler is attached to AfterCheck, so it fires on every checkbox change,
            // including those made by cbAlle and by its own cascade to child nodes. Attaching it
            // last keeps the constructor from triggering it.
            this.ImportTreeView.AfterCheck += new TreeViewEventHandler(this.ImportTreeView_AfterSelect);
        }

        /// <summary>
        /// Counts the lines of the configuration file, read as code page 1252, up to the first
        /// empty line or the end. It adds to lconfigFile without resetting it, so it is called
        /// once, from the constructor. For a file of 24 lines followed by a blank one, lconfigFile
        /// becomes 24.
        /// </summary>
        private void ConfigFileCreate()
        {
            System.IO.StreamReader leseconfig = new System.IO.StreamReader(pfadconfig, Encoding.GetEncoding(1252));
            string zeilelesen = "";            
            while(zeilelesen != null)
            {
                zeilelesen = leseconfig.ReadLine();
                // An empty line ends the count, so anything after a blank line is not part of the
                // configuration.
                if(((zeilelesen == null)) || (zeilelesen == ""))
                {
                    break;
                }
                lconfigFile++;
            }
            // The file is closed before TreeViewBauen opens it again for the second pass.
            leseconfig.Close();
        }

        /// <summary>
        /// Loads the configuration into configfile: it allocates lconfigFile rows of four columns
        /// and stores the '='-separated parts of each line in order. A line A=B=C=D fills all four
        /// cells, a line with fewer parts leaves the rest null, and a line with five or more parts
        /// runs past column 3 and throws IndexOutOfRangeException. Speichern calls it again after
        /// the rewrite, which keeps the line count, so the size still fits.
        /// </summary>
        private void TreeViewBauen()
        {           
            string[] itemdieb;
            string zeilelesen = "";
            //konfigfile einlesen
            this.configfile = new string[lconfigFile, 4];
            int i1 = 0;
            System.IO.StreamReader leseconfig = new System.IO.StreamReader(pfadconfig.ToString(), Encoding.GetEncoding(1252));
            while (zeilelesen != null)
            {
                zeilelesen = leseconfig.ReadLine();
                // Like ConfigFileCreate and the rewrite in Speichern, the config ends at the first
                // empty line, so no more rows are filled than were counted.
                if ((zeilelesen == null) || (zeilelesen == ""))
                {
                    break;
                }
                itemdieb = zeilelesen.Split(new char[] { '=' });
                for (int i2 = 0; i2 < itemdieb.Length; i2++)
                {
                    this.configfile[i1, i2] = itemdieb[i2];
                }
                i1++;
            }
            leseconfig.Close();
        }

        /// <summary>
        /// Fills lvLogFile with the import log entries whose first field contains the short date of
        /// dtDatum. Nothing changes unless LogLesen returns 1. Each entry is split on ';', and
        /// fields 0, 2, 3 and 4 fill the columns date/time, client, name and transferred records,
        /// so field 1 is not shown.
        /// </summary>
        private void LogFileRead()
        {
            LogFile log = new LogFile();
            if(log.LogLesen() == 1)
            {
                // Reading is closed before the entries are walked, so the loop only uses the
                // in-memory list log.log.
                log.LesenSchließen();
                // Clearing first makes each click replace the list instead of appending the same
                // entries again.
                lvLogFile.Items.Clear();                
                for(int i=0; i<log.log.Count; i++)
                {
                    string _feld = log.log[i].ToString();
                    string[] felder = null;
                    felder = _feld.Split(new char[]{';'});
                    DateTime Dat = dtDatum.Value;
                    // This is a substring test: the date only has to appear somewhere in the first
                    // field, for example at the start of a date-and-time stamp. A matching entry
                    // with fewer than five fields throws on felder[4].
                    if(felder[0].IndexOf(Dat.Date.ToShortDateString())!= -1)
                    {                        
                        ListViewItem item = new ListViewItem();
                        lvLogFile.Items.Add(item);
                        item.SubItems[0].Text = felder[0]; 
                        item.SubItems.Add(felder[2]);
                        item.SubItems.Add(felder[3]);
                        item.SubItems.Add(felder[4]);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the import for the checked sections. A missing client number puts an error on tbMNr
        /// and stops. Once Check("Einrichten") passes, it copies the option checkboxes into fields,
        /// starts a new log and processes the checked top-level nodes in tree order: Langtexte,
        /// Zahlungsbedingung, Kostenstelle/Kostenträger, Sachkontenstamm, Steuerschlüssel,
        /// Personalstamm, Kundenstamm, Lieferantenstamm, Artikelstamm, Stücklisten, Artikelkatalog,
        /// Belege.
        /// </summary>
        protected override void Neu()// Start der Daten
        {          
            if(tbMNr.Text.Length == 0)
            {
                eP.SetError(tbMNr, WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie müssen eine Mandantennummer angeben!"));
                return;
            }
            // If this check fails, the method ends without running any section and without a
            // message.
            if(exception.Check("Einrichten"))
            {
                eP.SetError(this.tbMNr, WindowsControlLibrary.Globalization.Sprachtools.Translate(""));
                // The options are copied into fields here because the import methods read
                // ueberschreiben and lfd rather than the checkboxes.
                if(cbUeberschreiben.Checked)
                {
                    this.ueberschreiben = true;
                }
                else
                {
                    this.ueberschreiben = false;
                }
                if(cbLF.Checked)
                {
                    this.lfd = true;
                }
                else
                {
                    this.lfd = false;
                }
                // A fresh log for each run; every section below writes through this instance.
                this.logfile = new LogFile();
                MDNr = this.tbMNr.Text;
                bool bImportEnthalten = false;
                bool bStaffel = false;
                bool bKunde = false;
                bool bLieferant = false;
                // Only top-level nodes are walked. The three price nodes are children of
                // Artikelstamm and are only seen through the inner loop.
                TreeNodeCollection TreeCollect = ImportTreeView.Nodes;
                // Sections are matched by node.Text, so the node texts set in InitializeComponent
                // and the strings compared below must stay identical.
                foreach(TreeNode node in TreeCollect)
                {
                    if(node.Checked)
                    { 
                        bImportEnthalten = true; 
                        // Child flags are only collected under a checked Artikelstamm. Checking
                        // the parent checks its children through the AfterCheck cascade, but a
                        // child can be unchecked afterwards. A checked child under an unchecked
                        // parent is ignored.
                        foreach(TreeNode node1 in node.Nodes)
                        {
                            if(node.Text == "Artikelstamm")
                            {
                                if(node1.Checked)
                                {
                                    if(node1.Text == "Staffelpreise")
                                       bStaffel = true;
                                    if(node1.Text == "Kundenpreise")
                                        bKunde = true;
                                    if(node1.Text == "Lieferantenpreise")
                                        bLieferant = true;
                                }
                            }
                        }
                        // Each branch passes fixed configfile rows: for example, row 6 for payment
                        // terms, row 4 for cost centres and row 1 for ledger accounts. These three
                        // importers take only the transfer file (column 0) and the structure file
                        // (column 2).
                        if (node.Text == "Zahlungsbedingung")
                        {
                            this.Zahlungsbedingungsimport(this.configfile[6, 0], this.configfile[6, 2]);
                            continue;
                        }
                        else if (node.Text == "Kostenstelle/Kostenträger")
                        {
                            this.Kostenstellenimport(this.configfile[4, 0], this.configfile[4, 2]);
                            continue;
                        }
                        else if (node.Text == "Sachkontenstamm")
                        {
                            this.Sachkontenimport(this.configfile[1, 0], this.configfile[1, 2]);
                            continue;
                        }
                        else if (node.Text == "Artikelstamm")
                        {
                            // Within Artikelstamm, the product groups (row 18) are imported before
                            // the articles (row 0), then the optional price lists. Scale prices
                            // (row 13) need no further check; customer prices (row 16) and
                            // supplier prices (row 15) run only if their own Check also passes.
                            if(this.exception.Check("Artikelstamm"))
                            {
                                this.Warengruppen(this.configfile[18, 0], this.configfile[18, 2], this.configfile[18, 3]);
                                this.Artikelimport(this.configfile[0, 0],this.configfile[0, 2], this.configfile[0, 3]);
                                if (bStaffel == true)
                                    this.Staffelpreise(this.configfile[13,0], this.configfile[13,2],this.configfile[13,3]);
                                if (bKunde == true)
                                {
                                    if (this.exception.Check("Kundenpreise"))
                                        this.Kundenpreise(this.configfile[16, 0], this.configfile[16, 2], this.configfile[16, 3]);
                                }
                                if (bLieferant == true)
                                {
                                    if (this.exception.Check("Lieferantenpreise"))
                                        this.Lieferantenpreise(this.configfile[15, 0], this.configfile[15, 2], this.configfile[15, 3]);
                                }                                                               
                            }
                            else
                            {
                                // A refused check only skips this section; continue moves on to
                                // the next checked node.
                                MessageBox.Show(Sprachtools.Translate("Import wurde abgebrochen!"), 
                                    Sprachtools.Translate("Achtung!"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            continue;
                        }
                        else if (node.Text == "Lieferantenstamm")
                        {
                            // Rows used by the remaining sections: 8 suppliers, 7 personnel, 5
                            // customers, 11 and 12 document headers and positions, 9 and 10 bill
                            // heads and positions, 2 and 3 tax keys, 20 catalogue.
                            if (this.exception.Check("Lieferantenstamm"))
                            {
                                this.Lieferantenimport(this.configfile[8, 0], this.configfile[8, 2], this.configfile[8, 3]);
                            }
                            else
                            {
                                MessageBox.Show(Sprachtools.Translate("Import wurde abgebrochen!"), 
                                    Sprachtools.Translate("Achtung!"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            continue;
                        }
                        else if (node.Text == "Personalstamm")
                        {
                            if (this.exception.Check("Personalstamm"))
                            {
                                this.Personalimport(this.configfile[7, 0], this.configfile[7, 2], this.configfile[7, 3]);
                            }
                            else
                            {
                                MessageBox.Show(Sprachtools.Translate("Import wurde abgebrochen!"), 
                                    Sprachtools.Translate("Achtung!"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            continue;
                        }
                        else if (node.Text == "Kundenstamm")
                        {
                            if(this.exception.Check("Kundenstamm"))
                            {
                                this.Kundenimport(this.configfile[5, 0], this.configfile[5, 2], this.configfile[5, 3]);
                            }
                            else
                            {
                                MessageBox.Show(Sprachtools.Translate("Import wurde abgebrochen!"), 
                                    Sprachtools.Translate("Achtung!"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            continue;
                        }
                        else if(node.Text == "Belege")
                        {
                            // Both document settings are required. A missing one shows a
                            // notification and returns from Neu at once instead of moving on.
                            // Because Belege is the last top-level node, the earlier checked
                            // sections have already run, but the final nothing-selected test is
                            // skipped.
                            if(this.cbFremdw.Text == "")
                            {
                                WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Wenn Sie Belege importieren muss eine Fremdwährung angegeben werden da sonst Fehler beim Import auftreten!"));
                                return;
                            }
                            if(this.cbBelegjahr.Text == "")
                            {
                                WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Wenn Sie Belege importieren muss ein Startjahr angegeben werden da sonst Fehler beim Import auftreten!"));
                                return;
                            }
                            if(this.exception.Check("Belege"))
                            {
                                // Headers are imported before their positions; only the positions
                                // step sets the registry flag Belege.
                                this.Belegimport(this.configfile[11,0], this.configfile[11,2], this.configfile[11,3]);
                                this.BelegPositionen(this.configfile[12,0], this.configfile[12,2], this.configfile[12,3]);
                            }
                            else
                            {
                                MessageBox.Show(Sprachtools.Translate("Import wurde abgebrochen!"), 
                                    Sprachtools.Translate("Achtung!"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            continue;
                        }
                        else if(node.Text == "Stücklisten")
                        {
                            if(this.exception.Check("Stücklisten"))
                            {
                                // Bill-of-material heads come before their positions, and only the
                                // positions step sets the Stueckliste flag.
                                this.Stuecklistenimport(this.configfile[9, 0], this.configfile[9, 2], this.configfile[9, 3]);
                                this.StuecklistenPositionen(this.configfile[10, 0],this.configfile[10,2], this.configfile[10,3]); 
                            }
                            else
                            {
                                MessageBox.Show(Sprachtools.Translate("Import wurde abgebrochen!"), 
                                    Sprachtools.Translate("Achtung!"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            continue;
                        }
                        else if(node.Text == "Steuerschlüssel")
                        {
                            if(this.exception.Check("Steuerschlüssel"))
                            {
                                // Rows 2 and 3 are passed as two transfer/structure pairs, which
                                // the two passes inside Steuerschluessel use.
                                this.Steuerschluessel(this.configfile[2, 0], this.configfile[2, 2],this.configfile[3, 0], this.configfile[3, 2]);
                            }
                            else
                            {
                                MessageBox.Show(Sprachtools.Translate("Import wurde abgebrochen!"), 
                                    Sprachtools.Translate("Achtung!"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            continue;
                        }
                        else if(node.Text == "Artikelkatalog")
                        {
                            if(this.exception.Check("Artikelkatalog"))
                            {
                                this.Artikelkatalog(this.configfile[20,0], this.configfile[20,2], this.configfile[20,3]);
                            }
                            else
                            {
                                MessageBox.Show(Sprachtools.Translate("Import wurde abgebrochen!"), 
                                    Sprachtools.Translate("Achtung!"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            continue;
                        }
                        else if (node.Text == "Langtexte")
                        {
                            // Long texts take their folder from tbPfadPositionstext, not from
                            // configfile.
                            Langtextimport();
                            continue;
                        }
                        else if(node.Text == "Test")
                        {
                            Test();
                            continue;
                        }
                    }
                }
                // bImportEnthalten is set for any checked node, even one whose section was then
                // refused. This message therefore appears only when no top-level node is checked.
                if (bImportEnthalten == false)
                {
                    MessageBox.Show(Sprachtools.Translate("Sie haben nichts ausgewählt!"), 
                        Sprachtools.Translate("Achtung!"),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Rewrites the configuration file so that its paths point to the chosen folders, then
        /// reloads configfile. It requires a transfer folder, an existing file that is not flagged
        /// read-only plus archive, and one of the two set-up methods; each failed requirement shows
        /// a message. The result is true on every path.
        /// </summary>
        protected override bool Speichern()//Hier werden die configfiel eingerichtet
        {
            if(tbPfadTrans.Text != "")
            {
                if(File.Exists(pfadconfig))
                {                
                    if(File.GetAttributes(pfadconfig) != (FileAttributes.ReadOnly | FileAttributes.Archive))
                    {
                        // Automatic set-up puts structure and assignment files into fixed folders
                        // under the startup path. tbPfadStruk and tbPfadZuord are filled so the
                        // paths are displayed and feed the rewrite.
                        if (cbauto.Checked == true)
                        {
                            tbPfadStruk.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}\\Stammdaten\\Strukturdateien", Application.StartupPath);
                            tbPfadZuord.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}\\Stammdaten\\Zuordnungsdateien", Application.StartupPath);
                            // Update repaints the two boxes at once, so the paths show while the
                            // file is processed.
                            tbPfadStruk.Update();
                            tbPfadZuord.Update();
                            StringBuilder bild = new StringBuilder();                            
                            string zeileconfiglesen = "";
                            string[] itemconfig;
                            string[] items;
                            ArrayList _configList = new ArrayList();
                            int dateizaehler = 0;
                            //configfile zum einrichten anpassen                            
                            configlesen = new System.IO.StreamReader(pfadconfig.ToString(), Encoding.GetEncoding(1252));
                            while (zeileconfiglesen != null)
                            {
                                zeileconfiglesen = configlesen.ReadLine();                                
                                if((zeileconfiglesen == null) || (zeileconfiglesen == ""))
                                {
                                    break;
                                }
                                // Each line is rebuilt from its four parts. From columns 0, 2 and
                                // 3 only the file name after the last backslash survives, and it
                                // is put under the transfer, structure or assignment folder.
                                // Column 1 is copied, and the literal text Benötigt Keine in
                                // column 3 is kept unchanged. With transfer folder T and structure
                                // folder S, a\x.txt=K=b\x.str=Benötigt Keine becomes
                                // T\x.txt=K=S\x.str=Benötigt Keine. A line with fewer than four
                                // parts throws at itemconfig[3].
                                itemconfig = zeileconfiglesen.Split(new char[] { '=' });
                                zeileconfiglesen = itemconfig[0];
                                items = zeileconfiglesen.Split(new char[] { '\\' });
                                dateizaehler = items.Length;                              
                                bild.Append(tbPfadTrans.Text);
                                bild.Append("\\");
                                bild.Append(items[dateizaehler - 1]);
                                bild.Append("=");
                                bild.Append(itemconfig[1]);
                                bild.Append("=");
                                zeileconfiglesen = itemconfig[2];                                
                                items = zeileconfiglesen.Split(new char[] { '\\' });
                                dateizaehler = items.Length;                                
                                bild.Append(tbPfadStruk.Text);
                                bild.Append("\\");
                                bild.Append(items[dateizaehler - 1]);
                                bild.Append("=");
                                zeileconfiglesen = itemconfig[3];
                                if (zeileconfiglesen != "Benötigt Keine")
                                {
                                    items = zeileconfiglesen.Split(new char[] { '\\' });
                                    dateizaehler = items.Length;                                    
                                    bild.Append(tbPfadZuord.Text);
                                    bild.Append("\\");
                                    bild.Append(items[dateizaehler - 1]);
                                }
                                else
                                {
                                    bild.Append(zeileconfiglesen);
                                }

                                // The new lines are kept in memory until the whole file is read,
                                // because the writer below truncates the same file.
                                _configList.Add(bild.ToString());     
                                // Setting the length to zero reuses the builder for the next line.
                                bild.Length = 0;                             
                            }
                            configlesen.Close();
                            // The file is overwritten in code page 1252 with only the lines that
                            // were read, so anything after the first empty line is dropped from
                            // the file.
                            configschreiben = new StreamWriter(pfadconfig,false, Encoding.GetEncoding(1252));
                            for (int counter = 0; counter < _configList.Count; counter++)
                            {
                                configschreiben.WriteLine(_configList[counter]);
                            }
                            configschreiben.Close();
                            MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Das ConfigFile wurde aktualisiert!"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Information"), 
                                System.Windows.Forms.MessageBoxButtons.OK, 
                                System.Windows.Forms.MessageBoxIcon.Information);
                            // Reloading keeps configfile in step with the new paths; the line
                            // count is unchanged, so lconfigFile still fits. SetRegistryKey then
                            // marks the set-up as done.
                            TreeViewBauen();
                            SetRegistryKey("Einrichten");
                            tbGe.Text = File.GetLastWriteTime(pfadconfig).ToLongDateString();
                        }
                        else if (cbManuell.Checked == true)
                        {
                            // Manual set-up requires both folders, chosen with buStruk and
                            // buZuord; the transfer folder was already checked at the top. Ticking
                            // cbManuell clears these boxes, so the folders are picked after
                            // choosing the method. The rewrite is the same as in the automatic
                            // branch.
                            if(tbPfadStruk.Text != "" && tbPfadZuord.Text != "")
                            {                             
                                configlesen = new System.IO.StreamReader(pfadconfig.ToString(), Encoding.GetEncoding(1252));
                                StringBuilder bild = new StringBuilder();                                                                                                                        
                                string zeileconfiglesen = "";
                                string[] itemconfig;
                                string[] items;
                                ArrayList _configList = new ArrayList();
                                int dateizaehler = 0;
                                //configfile zum einrichten anpassen                            
                                while (zeileconfiglesen != null)
                                {
                                    zeileconfiglesen = configlesen.ReadLine();                                                                        
                                    if((zeileconfiglesen == null) || (zeileconfiglesen == ""))
                                    {
                                        break;
                                    }
                                    itemconfig = zeileconfiglesen.Split(new char[] { '=' });
                                    zeileconfiglesen = itemconfig[0];
                                    items = zeileconfiglesen.Split(new char[] { '\\' });
                                    dateizaehler = items.Length;                                  
                                    bild.Append(tbPfadTrans.Text);
                                    bild.Append("\\");
                                    bild.Append(items[dateizaehler - 1]);
                                    bild.Append("=");
                                    bild.Append(itemconfig[1]);                                                                                                     
                                    bild.Append("=");
                                    zeileconfiglesen = itemconfig[2];
                                    items = zeileconfiglesen.Split(new char[] { '\\' });
                                    dateizaehler = items.Length;                                                                                                      
                                    bild.Append(tbPfadStruk.Text);
                                    bild.Append("\\");
                                    bild.Append(items[dateizaehler - 1]);
                                    bild.Append("=");
                                    zeileconfiglesen = itemconfig[3];                                    
                                    if(zeileconfiglesen != "Benötigt Keine")
                                    {
                                        items = zeileconfiglesen.Split(new char[]{'\\'});
                                        dateizaehler = items.Length;                                       
                                        bild.Append(tbPfadZuord.Text);
                                        bild.Append("\\");
                                        bild.Append(items[dateizaehler - 1]);
                                    }
                                    else
                                    {
                                        bild.Append(zeileconfiglesen);
                                    }
                                    _configList.Add(bild.ToString()); 
                                    bild.Length = 0;                                 
                                }                         
                                configlesen.Close();
                                configschreiben = new StreamWriter(pfadconfig,false, Encoding.GetEncoding(1252));
                                for (int counter = 0; counter < _configList.Count; counter++)
                                {
                                    configschreiben.WriteLine(_configList[counter]);
                                }
                                configschreiben.Close();
                                MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Das ConfigFile wurde aktualisiert!"), 
                                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Information"), 
                                    System.Windows.Forms.MessageBoxButtons.OK, 
                                    System.Windows.Forms.MessageBoxIcon.Information);
                                TreeViewBauen();                                
                                tbGe.Text = File.GetLastWriteTime(pfadconfig).ToLongDateString();
                                SetRegistryKey("Einrichten");
                            }
                            else
                            {
                                MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie müssen den Pfad für die Strukturdateien und Zuordnungsdateien angeben!"), 
                                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung!"), 
                                    System.Windows.Forms.MessageBoxButtons.OK, 
                                    System.Windows.Forms.MessageBoxIcon.Hand); 
                            }
                        }
                        else
                        {
                            // Reached when neither method is ticked. This happens after the active
                            // one is unticked, since neither handler acts on an untick.
                            MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie müssen die Einrichtvariante angeben!"), 
                                WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung!"), 
                                System.Windows.Forms.MessageBoxButtons.OK, 
                                System.Windows.Forms.MessageBoxIcon.Hand); 
                        }
                    }
                    else
                    {
                        MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Konfigurationsdatei ist Schreibgeschützt!"), 
                            WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung!"), 
                            System.Windows.Forms.MessageBoxButtons.OK, 
                            System.Windows.Forms.MessageBoxIcon.Hand);
                    }
                }
                else
                {
                    MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Konfigurationsdatei ist nicht vorhanden!"), 
                        WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung!"), 
                        System.Windows.Forms.MessageBoxButtons.OK, 
                        System.Windows.Forms.MessageBoxIcon.Hand);
                }
            }
            else
            {
                MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie müssen den Pfad für die Transferdateien angeben!"),
                WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung!"), 
                System.Windows.Forms.MessageBoxButtons.OK, 
                System.Windows.Forms.MessageBoxIcon.Hand);
            }
            return true;
        }

        protected override void UpdateButtons()
        {
            // The mask has no edit mode: its fields, which the base protects on load and after Einrichten (Speichern), stay
            // open; the error text and the paths of the automatic set-up stay protected, as the designer and cbauto set them.
            SetEditable(this, true);
            tbErrorText.Protected = true;
            tbPfadStruk.Protected = tbPfadZuord.Protected = !cbManuell.Checked;
        }

        /// <summary>
        /// No single record backs this form, so the property yields null.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get { return null; }
        }

        /// <summary>
        /// Creates the Import subkey with exactly 13 values: twelve flags at 0 plus Version.
        /// RegistrierungsSchlüsselLesen compares against this count, so adding or removing a value
        /// here needs the same change there.
        /// </summary>
        private void RegistrierungsSchlüsselAnlegen()
        {
            RegistryKey ckey = Registry.CurrentUser.CreateSubKey(zp_keyname + "\\Import");
            ckey.SetValue("Einrichten", 0);
            ckey.SetValue("Zahlungsbed", 0);
            ckey.SetValue("Kostenstelle", 0);
            ckey.SetValue("Sachkonten", 0);
            ckey.SetValue("Steuerschluessel", 0);
            ckey.SetValue("Personal", 0);
            ckey.SetValue("Kunden", 0);
            ckey.SetValue("Lieferanten", 0);
            ckey.SetValue("Artikel", 0);
            ckey.SetValue("Stueckliste", 0);
            ckey.SetValue("Belege", 0);
            // Version keeps the first three dotted parts of ProductVersion, so a.b.c.d becomes
            // a.b.c. A version string with fewer than three parts would throw here.
            string[] versiondirty = System.Windows.Forms.Application.ProductVersion.Split(new char[] { '.' });
            string versionclear = versiondirty[0] + "." + versiondirty[1] + "." + versiondirty[2];
            ckey.SetValue("Version", versionclear);
            ckey.SetValue("Zusatztexte", 0);
            ckey.Close();
        }

        /// <summary>
        /// Keeps the Import key in line with the current build. A missing key is created. A key
        /// with a value count other than 13, or with a different stored Version, is deleted and
        /// recreated, which resets every flag to 0.
        /// </summary>
        private void RegistrierungsSchlüsselLesen()
        {            
            RegistryKey ckey = Registry.CurrentUser.OpenSubKey(zp_keyname + "\\Import", true);

            if(ckey != null)
            {
                if(ckey.ValueCount != 13)
                {
                    ckey.Close();
                    // The parent key is opened writable because DeleteSubKey works on the parent;
                    // the subkey handle is closed first.
                    ckey = Registry.CurrentUser.OpenSubKey(zp_keyname, true);
                    ckey.DeleteSubKey("Import");
                    ckey.Close();
                    RegistrierungsSchlüsselAnlegen();
                    return;
                }
                string[] versiondirty = System.Windows.Forms.Application.ProductVersion.Split(new char[] { '.' });
                string versionclear = versiondirty[0] + "." + versiondirty[1] + "." + versiondirty[2];
                // Only the first three version parts are compared, so a change in the fourth part
                // keeps the existing flags.
                if(ckey.GetValue("Version").ToString() != versionclear)
                {
                    ckey.Close();
                    ckey = Registry.CurrentUser.OpenSubKey(zp_keyname, true);
                    ckey.DeleteSubKey("Import");
                    ckey.Close();
                    RegistrierungsSchlüsselAnlegen();
                    return;
                }
            }
            else
            {
                RegistrierungsSchlüsselAnlegen();
            }                        
        }

        /// <summary>
        /// Sets one named value to 1. The name must be one of the 13 created values: a new name
        /// raises the value count to 14, and the next constructor run then deletes the key and
        /// resets all flags.
        /// </summary>
        private void SetRegistryKey(string name)
        {
            RegistryKey ckey = Registry.CurrentUser.OpenSubKey(zp_keyname + "\\Import", true);
            ckey.SetValue(name, 1);
            ckey.Close();
        }

        //FUNKTIONEN FÜR DIE EINZELEN IMPORTSINDHIERDRAN
        
        public void Personalimport(string transdatei, string struk, string zuord)//Hashtabelleanlegen in Personal
        {
            
            this.tableNames = new string[5];
            this.tableNames[0]="anschrift";
            this.tableNames[1] = "bank";
            this.tableNames[2] = "bankverbindung";
            this.tableNames[3] = "personal";
			this.tableNames[4]="pvortragsdaten";
			// The importer receives the transfer, assignment and structure files in that order,
			// which differs from this method's parameter order. It also gets the table list and
			// the cbBeginn option.
			Personalimport perso = new Personalimport(user, transdatei, zuord, struk, MDNr, this.tableNames, null, cbBeginn.Checked);			
			// The import only runs when CheckOfEmtyTable reports 1 for the personnel table.
			// ueberschreiben is not consulted, so existing personnel data always leads to the
			// message and AllesSchließen.
			if(perso.CheckOfEmtyTable("personal") == 1)
			{  
                if(this.lfd == true)
                {                   
                    // With running numbers on, the current number is parsed as an int to seed
                    // ArNrZ. After the import, the importer's Artikelnummer is saved back, so the
                    // counter continues after the last number used. Int32.Parse throws if the
                    // stored number is not plain digits.
                    this.laufendenumer = new LaufnummerAlpha("Personalnummer", "Personal", "Nummer");
                    perso.ArNrZ = Int32.Parse(laufendenumer.Nummer);                                                 
                } 
                perso.Hashtabelleanlegen();
				// The count goes to the log right after the import, followed by
				// SchreibenSchließen; every section uses this same pairing.
				this.logfile.LogSchreiben("Personalstamm", perso.anzahl, MDNr);
                this.logfile.SchreibenSchließen();
				if(this.lfd == true)
				{
                    this.laufendenumer.Save(perso.Artikelnummer.ToString());					
				}
				SetRegistryKey("Personal");
			}
			else
			{
                MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Tabelle enthält bereits Daten!"), 
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung!"), 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Hand); 
				// When the import is refused, AllesSchließen is called on the importer instead.
				perso.AllesSchließen();
			}                        
        }

         public void Kundenimport(string transdatei, string struk, string zuord)//Hashtabelleanlegen in Kunden
        {
           // Customer groups from row 23 are imported before the emptiness check, so they run even
           // when the customer import itself is refused.
           Kundengruppen(configfile[23, 0], configfile[23, 2], configfile[23, 3]);             
           this.tableNames = new string[6];
           this.tableNames[0] = "anschrift";
           this.tableNames[1] = "bank";
           this.tableNames[2] = "bankverbindung";
           this.tableNames[3] = "kunden";
           this.tableNames[4] = "bonitaet";
           this.tableNames[5] = "personenkonto";
           // Country data from row 22 is handed to the importer.
           Landtabelle land = new Landtabelle(user, this.configfile[22, 0], this.MDNr, this.configfile[22, 2]);
           Kundenimport kimp = new Kundenimport(user, transdatei, zuord, struk, MDNr, tableNames, land);
           // Goes ahead when the customer table is empty or ueberschreiben is set.
           if (kimp.CheckOfEmtyTable("kunden", "kunden") == 1 || ueberschreiben)
           {
               if (this.lfd == true)
               {
                   this.laufendenumer = new LaufnummerAlpha("Kunde", "kunden", "Nummer");
                   kimp.ArNrZ = Int32.Parse(laufendenumer.Nummer);
               }
               kimp.Hashtabelleanlegen();
               this.logfile.LogSchreiben("Kundenstamm", kimp.anzahl, MDNr);
               this.logfile.SchreibenSchließen();
               // Contact persons from row 19 follow the customers with code KU, which
               // Ansprechpartnerimport logs as customer contacts.
               Ansprechpartnerimport(configfile[19, 0], configfile[19, 2], configfile[19, 3], "KU");               
               SetRegistryKey("Kunden");
           }
           else
           {
               MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Tabelle enthält bereits Daten!"), 
                   WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung!"), 
                   System.Windows.Forms.MessageBoxButtons.OK, 
                   System.Windows.Forms.MessageBoxIcon.Hand); 
               kimp.AllesSchließen();
           }
        }

        public void Lieferantenimport(string transdatei, string struk, string zuord)//Hashtabelleanlegen in Lieferanten
        {            
            // Suppliers use the same six tables as customers, including kunden. The emptiness
            // check is made for kunden, with lieferanten as the second argument.
            this.tableNames = new string[6];
            this.tableNames[0] = "anschrift";
            this.tableNames[1] = "bank";
            this.tableNames[2] = "bankverbindung";
            this.tableNames[3] = "kunden";
            this.tableNames[4] = "bonitaet";
            this.tableNames[5] = "personenkonto";
            Landtabelle land = new Landtabelle(user, this.configfile[22, 0],this.MDNr, this.configfile[22, 2]);
            Lieferantenimport limp = new Lieferantenimport(user, transdatei, zuord, struk, MDNr, tableNames, land);
            if (limp.CheckOfEmtyTable("kunden", "lieferanten") == 1 || ueberschreiben)
            {
                if (this.lfd == true)
                {
                    this.laufendenumer = new LaufnummerAlpha("Lieferant", "kunden", "Nummer");
                    limp.ArNrZ = Int32.Parse(laufendenumer.Nummer);
                }
                limp.Hashtabelleanlegen();
                this.logfile.LogSchreiben("Lieferantenstamm", limp.anzahl, MDNr);
                this.logfile.SchreibenSchließen();
                if (this.lfd == true)
                {
                    this.laufendenumer.Save(limp.Artikelnummer.ToString());
                }
                // Contact persons use row 19 again, with code L, which falls into the supplier
                // branch of Ansprechpartnerimport's log text.
                Ansprechpartnerimport(configfile[19, 0], configfile[19, 2], configfile[19, 3], "L");
                SetRegistryKey("Lieferanten");
            }
            else
            {
                MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Tabelle enthält bereits Daten!"), 
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung!"), 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Hand); 
                limp.AllesSchließen();
            }
        }

        /// <summary>
        /// Imports long texts from the folder in tbPfadPositionstext and sets the Zusatztexte flag.
        /// Without a folder, it only puts an error on the text box. Nothing is written to logfile
        /// for this section.
        /// </summary>
        public void Langtextimport()
        {
            if(tbPfadPositionstext.Text != "")
            {
                eP.SetError(tbPfadPositionstext, WindowsControlLibrary.Globalization.Sprachtools.Translate(""));
                Positionstexteimport lager = new Positionstexteimport(tbPfadPositionstext.Text);
			    lager.Transfer();
                SetRegistryKey("Zusatztexte");
            }
            else
            {
                eP.SetError(tbPfadPositionstext, WindowsControlLibrary.Globalization.Sprachtools.Translate("Kein Pfad ausgewählt!"));
            }
        }

        /// <summary>
        /// Imports contact persons. _ek only chooses the log text: KU for customers, SO for others,
        /// and any other code is logged as supplier contacts. cbSA is passed to the importer.
        /// </summary>
        public void Ansprechpartnerimport(string transdatei, string struk, string zuord, string _ek)//Hashtabelleanlegen Ansprechpartner
        {
            this.tableNames = new string[2];
            this.tableNames[0] = "anschrift";
            this.tableNames[1] = "ansprechpartner";
            Ansprechpartner apimp = new Ansprechpartner(user, transdatei, zuord, struk, MDNr, tableNames, _ek, cbSA.Checked);			
            apimp.Hashtabelleanlegen();
            if (_ek == "KU")
            {
                logfile.LogSchreiben("Ansprechpartner für Kunden", apimp.anzahl, MDNr);
            }
            else if (_ek == "SO")
            {
                logfile.LogSchreiben("Sonstige Ansprechpartner", apimp.anzahl, MDNr);
            }
            else
            {
                logfile.LogSchreiben("Ansprechpartner für Lieferanten", apimp.anzahl, MDNr);
            }
            logfile.SchreibenSchließen();
        }

        /// <summary>
        /// Imports customer groups into kategorien, the same table Warengruppen fills. No registry
        /// flag is set here.
        /// </summary>
        public void Kundengruppen(string transdatei, string struk, string zuord)//Hashtabelleanlegen Kundengruppe
        {
            this.tableNames = new string[1];
            this.tableNames[0] = "kategorien";
            Kundengruppen kgimp = new Kundengruppen(user, transdatei, zuord, struk, MDNr, tableNames);            
            kgimp.Hashtabelleanlegen();
            this.logfile.LogSchreiben("Kundengruppen", kgimp.anzahl, MDNr);
            this.logfile.SchreibenSchließen();                      
        }

        private void Test()
        {            
        }

        public void Sachkontenimport(string transdatei, string struk)//Hashtabelleanlegen Sachkonten
        {                
			// Ledger accounts, payment terms and cost centres use importers that take no
			// assignment file. Their constructors expect the client number before the structure
			// file.
			Sachkontenimport skimp = new Sachkontenimport(user, transdatei, MDNr, struk);
			skimp.Hashtabelleanlegen();
			this.logfile.LogSchreiben("Sachkonten", skimp.anzahl, this.MDNr);
            this.logfile.SchreibenSchließen();
			this.SetRegistryKey("Sachkonten");                        
        }

        /// <summary>
        /// One importer runs two passes, M first and V second, and each pass is followed by a log
        /// line with the anzahl read after it. SteuerschlZuSachkonto runs only after both passes.
        /// </summary>
        public void Steuerschluessel(string transdateiM, string strukM, string transdateiV, string strukV)
        {
            Steuerschlüsselimport stimp = new Steuerschlüsselimport(user,this.MDNr); 
            stimp.Laden('M', transdateiM, strukM, transdateiV, strukV);
            logfile.LogSchreiben("Steuerschlüssel MwSt", stimp.anzahl, MDNr);
            logfile.SchreibenSchließen();            
            stimp.Laden('V', transdateiM, strukM, transdateiV, strukV);
            logfile.LogSchreiben("Steuerschlüssel VorSt", stimp.anzahl, MDNr);
            logfile.SchreibenSchließen(); 
            stimp.SteuerschlZuSachkonto();
			SetRegistryKey("Steuerschluessel");
        }

        public void Zahlungsbedingungsimport(string transdatei, string struk)
        {            
			// Same shape as Sachkontenimport: transfer and structure file only, then a log entry
			// and the Zahlungsbed flag.
			Zahlungsbedinungimport zbimp = new Zahlungsbedinungimport(user, transdatei, MDNr, struk);	
			zbimp.Hashtabelleanlegen();
			this.logfile.LogSchreiben("Zahlungsbedingungen", zbimp.anzahl, this.MDNr);
            this.logfile.SchreibenSchließen();
			this.SetRegistryKey("Zahlungsbed");            
        }

        public void Kostenstellenimport(string transdatei, string struk)
        {
			// Same shape again; it sets the Kostenstelle flag.
			Kostenstellenimport ksimp = new Kostenstellenimport(user, transdatei, MDNr, struk);
			ksimp.Hashtabelleanlegen();
			this.logfile.LogSchreiben("Kostenstelle", ksimp.anzahl, this.MDNr);
            this.logfile.SchreibenSchließen();
			this.SetRegistryKey("Kostenstelle");
        }

        public void OffenePostenimport(string transdatei, string struk, string zuord)
        {
            this.tableNames = new string[1];
            tableNames[0] = "offene_posten";
            OffenePosten opLager = new OffenePosten(user, transdatei, zuord, struk, MDNr, tableNames);            
            opLager.Hashtabelleanlegen();
            this.logfile.SchreibenSchließen();
        }

        /// <summary>
        /// Sets no registry flag itself. StuecklistenPositionen, which Neu calls right after, sets
        /// Stueckliste.
        /// </summary>
        public void Stuecklistenimport(string transdatei, string struk, string zuord)
        {
            this.tableNames = new string[1];
            this.tableNames[0] = "stuecklisten";
            StücklistenImport sklimp = new StücklistenImport(user, transdatei, zuord, struk, MDNr, tableNames);
             sklimp.Hashtabelleanlegen();
            this.logfile.LogSchreiben("Stücklisten", sklimp.anzahl, MDNr);
            this.logfile.SchreibenSchließen();
        }

        public void StuecklistenPositionen(string transdatei, string struk, string zuord)
        {
            // Positions go to stklst_positionen after their heads have been imported.
            this.tableNames = new string[1];
            this.tableNames[0] = "stklst_positionen";
            StücklistenPositionImport sklimp = new StücklistenPositionImport(user, transdatei, zuord, struk, MDNr, tableNames);
            sklimp.Hashtabelleanlegen();
            this.logfile.LogSchreiben("Stücklisten Positionen", sklimp.anzahl, MDNr);
            this.logfile.SchreibenSchließen();
			SetRegistryKey("Stueckliste");
        }

        public void Belegimport(string transdatei, string struk, string zuord)
        {
            this.tableNames = new string[2];
            this.tableNames[0]= "anschrift";
            this.tableNames[1] = "einkaufbeleg";
            // The selected currency key drives both the rate lookup and the importer.
            int fremdw = this.cbFremdw.GetSelectedValueDBKey();
            decimal kurs = new decimal(0.0);
            // Reads fpKurs for that currency. If several rows match, the last one wins; with no
            // row, kurs stays 0. Decimal.Parse uses the current culture's number format.
            using (IDataReaderEx reader = dbConn.getResultReaderEx("select fpKurs from waehrung where waehrungid="+fremdw))
            {
                while (reader.Read())
                {
                    kurs = Decimal.Parse(reader["fpKurs"].ToString());
                }
            }
            // The year is the text of cbBelegjahr, which Neu has checked is not empty. cbBelege is
            // passed as the archive option.
            jahr = this.cbBelegjahr.Text;
            Belegimport belegimport = new Belegimport(user, transdatei, zuord, struk, MDNr, this.tableNames, cbBelege.Checked,fremdw, kurs, jahr);
            belegimport.Hashtabelleanlegen();
            this.logfile.LogSchreiben("Belege", belegimport.anzahl, MDNr);
            this.logfile.SchreibenSchließen();           
        }

        public void BelegPositionen(string transdatei, string struk, string zuord)
        {
            // Positions go to three tables, and the importer receives the start year as text.
            this.tableNames = new string[3];
            this.tableNames[0] = "bestellungartikelpositionen";
            this.tableNames[1] = "einkaufartikelpositionen";
            this.tableNames[2] = "bestellungtextpositionen";
            BelegPositionenImport Belegp = new BelegPositionenImport(user, transdatei, zuord, struk, MDNr, this.tableNames, cbBelegjahr.Text);
            Belegp.Hashtabelleanlegen();
            this.logfile.LogSchreiben("Beleg Positionen", Belegp.anzahl, MDNr);
            this.logfile.SchreibenSchließen();
			SetRegistryKey("Belege");
        }

        public void Artikelimport(string transdatei, string struk, string zuord)
        {
            this.tableNames = new string[5];
            // This line only ever sets lfd to true. Together with the reset at the end, lfd
            // follows cbLF for this call, whatever Neu copied.
            if (this.cbLF.Checked == true)
            {
                this.lfd = true;
            }
            tableNames[0] = "basisartikel";
            this.tableNames[1] = "varianten";
            this.tableNames[2] = "lagervariante";
            this.tableNames[3] = "lagereinzelobjekte";
            this.tableNames[4] = "textmodul";
            // The two stock options come straight from the checkboxes on the import page.
            Artikelimport al = new Artikelimport(user, transdatei, zuord, struk, MDNr, tableNames, cbNegBestandAufNullSetzen.Checked, cbLagerführung.Checked);
            // Like the customer import, this goes ahead when basisartikel is empty or
            // ueberschreiben is set.
            if (al.CheckOfEmtyTable("basisartikel") == 1 || ueberschreiben)
            {
                if (this.lfd == true)
                {
                    // The parsed running number seeds ArNrZ, and the importer's final
                    // Artikelnummer is saved after the import.
                    this.laufendenumer = new LaufnummerAlpha("aArtikelNr", "varianten", "aArtikelnummer");                    
                    al.ArNrZ = Int32.Parse(laufendenumer.Nummer);
                }               
                al.Hashtabelleanlegen();
                this.logfile.LogSchreiben("Artikelstamm", al.anzahl, MDNr);
                this.logfile.SchreibenSchließen();
                if (this.lfd == true)
                {
                    this.laufendenumer.Save(al.Artikelnummer.ToString());
                }
                SetRegistryKey("Artikel");
            }
            else
            {
                MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Tabelle enthält bereits Daten!"), 
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung!"), 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Hand);
                al.AllesSchließen();
            }
            // Clearing lfd affects sections that run later in the same Neu. In tree order, none of
            // the sections after Artikelstamm read it.
            this.lfd = false;          
        }

        public void Staffelpreise(string transdatei, string struk, string zuord)
        {
            this.tableNames = new string[1];
            // All three price imports write into rabatte.
            this.tableNames[0] = "rabatte";
            // The scale definition from row 14 is read before the importer is built and is handed
            // to it.
            Staffeldefinition sd = new Staffeldefinition(this.configfile[14,0], MDNr);
            sd.Transferdateilesen();
            StaffelpreisImport spimp = new StaffelpreisImport(user, transdatei, zuord, struk, MDNr, this.tableNames, sd);
            spimp.Hashtabelleanlegen();
            this.logfile.LogSchreiben("Staffelpreise", spimp.anzahl, MDNr);
            this.logfile.SchreibenSchließen();
        }

        public void Kundenpreise(string transdatei, string struk, string zuord)
        {
            this.tableNames = new string[1];
            this.tableNames[0] = "rabatte";
            KundenpreisImport kpimp = new KundenpreisImport(user, transdatei, zuord, struk, MDNr, this.tableNames);
            kpimp.Hashtabelleanlegen();
            this.logfile.LogSchreiben("Kundenpreise", kpimp.anzahl, MDNr);
            this.logfile.SchreibenSchließen();
        }
        
        public void Lieferantenpreise(string transdatei, string struk, string zuord)
        {
            this.tableNames = new string[1];
            this.tableNames[0] = "rabatte";
            LieferantenpreisImport lpimp = new LieferantenpreisImport(user, transdatei, zuord, struk, MDNr, this.tableNames);
            lpimp.Hashtabelleanlegen();
            this.logfile.LogSchreiben("Lieferantenpreise", lpimp.anzahl, MDNr);
            this.logfile.SchreibenSchließen();
        }

        public void Warengruppen(string transdatei, string struk, string zuord)
        {
            this.tableNames = new string[1];
            // Product groups share the kategorien table with customer groups and run before the
            // articles.
            this.tableNames[0] = "kategorien";
            Warenhauptgruppen wgimp = new Warenhauptgruppen(user, transdatei, zuord, struk, MDNr, tableNames);
            wgimp.Hashtabelleanlegen();
            this.logfile.LogSchreiben("Warenhauptgruppen", wgimp.anzahl, MDNr);
            this.logfile.SchreibenSchließen();
        }

        public void Artikelkatalog(string transdatei, string struk, string zuord)
        {
            this.tableNames = new string[1];
            // The catalogue goes into lieferantenartikelstamm and sets no registry flag.
            this.tableNames[0] = "lieferantenartikelstamm";
            Artiklekatalog artikat = new Artiklekatalog(user, transdatei, zuord, struk, MDNr, tableNames);
            artikat.Hashtabelleanlegen();
            this.logfile.LogSchreiben("Artiklekatalogdaten", artikat.anzahl, MDNr);
            this.logfile.SchreibenSchließen();
        }  
      
        #region Buttonklicks
        /// <summary>
        /// The folder pickers leave their text box unchanged when the dialog is cancelled.
        /// </summary>
        private void buPositionstexte_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog browse = new FolderBrowserDialog();
            if (browse.ShowDialog() == DialogResult.OK)
                tbPfadPositionstext.Text = browse.SelectedPath;
        }

        private void buAuslesen_Click(object sender, System.EventArgs e)
        {
            LogFileRead();
        }

        /// <summary>
        /// Wired to cbManuell. Ticking it unticks cbauto, whose handler then does nothing because
        /// it only acts on a tick. It also unlocks the path group and clears all three paths.
        /// Unticking changes nothing.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            if (cbManuell.Checked == true)
            {
                this.cbauto.Checked = false;
                this.gpEinrichtung.Enabled = true;
                this.tbPfadStruk.Protected = false;
                this.tbPfadZuord.Protected = false;
                this.tbPfadStruk.Clear();
                this.tbPfadTrans.Clear();
                this.tbPfadZuord.Clear();       
            }
        }

        /// <summary>
        /// Mirror of the manual handler. Ticking clears the paths and locks the manual group, since
        /// Speichern fills the structure and assignment paths itself. The transfer path must be
        /// chosen again afterwards.
        /// </summary>
        private void cbauto_CheckedChanged(object sender, EventArgs e)
        {
            if (cbauto.Checked == true)
            {
                this.cbManuell.Checked = false;
                this.gpEinrichtung.Enabled = false;
                this.tbPfadStruk.Protected = true;
                this.tbPfadZuord.Protected = true;
                this.tbPfadStruk.Clear();
                this.tbPfadTrans.Clear();
                this.tbPfadZuord.Clear();       
            }
        }

        private void buStruk_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog browse = new FolderBrowserDialog();
            if (browse.ShowDialog() == DialogResult.OK)
                tbPfadStruk.Text = browse.SelectedPath;
        }

        private void buZuord_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog browse = new FolderBrowserDialog();
            if (browse.ShowDialog() == DialogResult.OK)
                tbPfadZuord.Text = browse.SelectedPath;
        }

        private void buPfadTrans_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog browse = new FolderBrowserDialog();
            if (browse.ShowDialog() == DialogResult.OK)
                tbPfadTrans.Text = browse.SelectedPath;
        }

        /// <summary>
        /// Runs after any check change. It copies the node's state to its direct children, and each
        /// of those changes raises AfterCheck again, so the state spreads down the whole subtree.
        /// Checking any node enables Start, which unchecking does not undo, and the option groups
        /// follow their section node.
        /// </summary>
        private void ImportTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            for (TreeNode vorher = e.Node.FirstNode; vorher != null; vorher = vorher.NextNode)
            {
                vorher.Checked = e.Node.Checked;
            }
            if (e.Node.Checked)
            {
                this.buNeu.Enabled = true;
            }
            if (e.Node.Text == "Langtexte")
            {
                this.gbZusatz.Enabled = e.Node.Checked;
            }
            if (e.Node.Text == "Kundenstamm")
            {
                this.gbAnsprech.Enabled = e.Node.Checked;
            }
            if (e.Node.Text == "Belege")
            {
                this.gbBelege.Enabled = e.Node.Checked;
            }
            if (e.Node.Text == "Artikelstamm")
            {
                if (e.Node.Checked)
                {
                    this.gbLagerbestand.Enabled = true;
                    this.gbLagerführung.Enabled = true;
                }
                else
                {
                    this.gbLagerbestand.Enabled = false;
                    this.gbLagerführung.Enabled = false;
                }
            }
            if (e.Node.Text == "Personalstamm")
            {
                this.gpPersonal.Enabled = e.Node.Checked;
            }
        }

        /// <summary>
        /// Shows the client information for the typed number on every text change, using the file
        /// from row 17. The null test skips this when no configuration was loaded.
        /// </summary>
        private void tbMNr_TextChanged(object sender, EventArgs e)
        {
            if (this.tbMNr.Text.Length > 0 && this.configfile != null)
            {
                BasisImport mandantinfo = new BasisImport();
                textBox2.Text = mandantinfo.MandantInfo(this.tbMNr.Text, this.configfile[17,0]);
            }
        }

        private void buAuslesen_Click_1(object sender, EventArgs e)
        {
            LogFileRead();
        }

        /// <summary>
        /// Reads the error log for the chosen name and the short date string. Nothing happens
        /// without a selection, and a null result shows a not-found text.
        /// </summary>
        private void buErrorLog_Click(object sender, EventArgs e)
        {
            ErrorLog ela = new ErrorLog();
            string date = this.dDatumErroLog.Value.ToShortDateString();
            object item = this.cbAuswahl.SelectedItem;
            StringBuilder filetext = null;
            if (item != null)
            {
                filetext = ela.ErrorLogLesen(item.ToString(), date);
                if (filetext != null)
                {
                    this.tbErrorText.Text = filetext.ToString();
                }
                else
                {
                    this.tbErrorText.Text = Sprachtools.Translate("File did not find");
                }
            }
        }

        /// <summary>
        /// Sets or clears only the top-level nodes. Each change fires AfterCheck, which carries it
        /// to the price nodes and the option groups. Nodes already in the wanted state are skipped,
        /// so no redundant events are raised.
        /// </summary>
        private void cbAlle_CheckedChanged(object sender, EventArgs e)
        {
            TreeNodeCollection TreeCollect = ImportTreeView.Nodes;            
            if (cbAlle.Checked)
            {
                foreach(TreeNode node in TreeCollect)
                {
                    if (!node.Checked)
                    {                        
                        node.Checked = true;
                    }
                }
            }
            else
            {
                foreach(TreeNode node in TreeCollect)
                {
                    if (node.Checked)
                    {                        
                        node.Checked = false;
                    }
                }
            }
        }
        #endregion 
    }
}
