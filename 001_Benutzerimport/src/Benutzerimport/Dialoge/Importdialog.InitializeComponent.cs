using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Benutzerimport.Base;
using WindowsControlLibrary;

namespace Benutzerimport.Dialoge
{
	/// <summary>
	/// Hauptdialog des AsciiImporters
	/// </summary>
	public partial class Importdialog : ZephirBaseForm, IImportDialog
	{
		#region Private

		#region Felder
#if false // the 100 designer fields: Importdialog.cs declares the same fields (and 25 more)

		private ColumnHeader columnHeader1;
		/// <summary>
		/// Tabs are added in the order Allgemein, Dateiaufbau, Zuordnung, Funktionen, Fortschritt.
		/// Their TabIndex values do not follow that order, so look up pages by field rather than by
		/// position.
		/// </summary>
		private ZephirTabControl tcImport;
		private TabPage tpAllgemein;
		private FocusableGroupBox gbSkript;
		private GroupBox groupBox5;
		private ZephirComboBox cbArt;
		private GroupBox groupBox4;
		/// <summary>
		/// Starts hidden. It sits in the same row as the long-text directory label and box.
		/// </summary>
		private Label lbNotFound;
		private Label lblLangtextVerzeichnis;
		private ZephirButton buLangtextVerzeichnis;
		private ZephirTextBox tbLangtextVerzeichnis;
		private Label lbDateityp;
		private ZephirButton buPfadSuche;
		private ZephirTextBox tbTransferpfad;
		private GroupBox groupBox2;
		private ZephirRichTextBox rtKommentar;
		private FocusableGroupBox gbProfil;
		private GroupBox groupBox1;
		private ZephirRichTextBox rtBeschreibung;
		private Label label22;
		private Label label21;
		private ZephirTextBox tbDatum;
		private ZephirTextBox tbName;
		private TabPage tpDateiaufbau;
		private GroupBox groupBox6;
		private GroupBox gpVoransicht;
		private ZephirListView lvDatenSatzVorAnsicht;
		private GroupBox gpOption;
		/// <summary>
		/// Its handler runs on LostFocus, not CheckedChanged. A change takes effect only once focus
		/// moves away, and the same holds for cbSpaltenNamen.
		/// </summary>
		private ZephirCheckBox cbTrimmen;
		private ZephirCheckBox cbSpaltenNamen;
		private TextBox tbFeldanzahl;
		private Label label1;
		private ZephirComboBox cbZusatztrennzeichen;
		/// <summary>
		/// The designer gives this list only an empty entry, and the same holds for
		/// cbZusatztrennzeichen.
		/// </summary>
		private ZephirComboBox cbTrennzeichen;
		private Label label12;
		/// <summary>
		/// Index 0 is an empty entry, so the list reads "", "ASCII", "ANSI". Code that maps
		/// SelectedIndex to an encoding must allow for this offset.
		/// </summary>
		private ZephirComboBox cbCodierung;
		private Label label18;
		private Label label19;
		private TabPage tpZuordnung;
		private GroupBox groupBox3;
		private ZephirCheckBox cbBelege;
		private Label label16;
		/// <summary>
		/// ImageIndex 22 refers to "2.gif" in the shared imageList.
		/// </summary>
		private Button buEntfernen;
		/// <summary>
		/// ImageIndex 21 refers to the "1.gif" entry of the shared imageList. Inserting or
		/// reordering images there changes this button's icon.
		/// </summary>
		private Button buÜbernehmen;
		private ZephirListView lvZephirAnsicht;
		private ColumnHeader chTyp;
		private ColumnHeader chFeldname;
		private ColumnHeader chIndex2;
		private ZephirListView lvDateiAnsicht;
		private ColumnHeader chIndex;
		private ColumnHeader chWert;
		/// <summary>
		/// Its range is 0 to 21 and it starts at 1. Any record number given to it must stay within
		/// this range, or NumericUpDown throws.
		/// </summary>
		private ZephirNumericUpDown dpDatensatz;
		private TabPage tpFunktion;
		private GroupBox gBVoransicht2;
		private ZephirListView lvDatenSatzVorAnsicht2;
		private GroupBox gBFunktion;
		private ZephirComboBox cbOperator;
		private ZephirComboBox cbSpalte;
		private ZephirComboBox cbDatensätze;
		private Label lblBenutzerwert2;
		private Label lblBenutzerwert1;
		private ZephirTextBox tbBenutzerwert2;
		private ZephirButton buFunktionEntfernen;
		private ZephirListView lvFunktionen;
		private ColumnHeader chFunktionsIndex;
		private ColumnHeader chFunktion;
		private Label lblAktion;
		private ZephirComboBox cbAktion;
		private ZephirTextBox tbBenutzerwert1;
		private Label lblOperator;
		private Label lblSpalte;
		private Label lblDatensätze;
		private ZephirButton buHinzufügen;
		private ZephirCheckBox cbFunktionenAktivieren;
		private TabPage tpFortschritt;
		private GroupBox gpFortschritt;
		private Label label7;
		private Label label6;
		private ProgressBar pBProfile;
		private ProgressBar pBSkripte;
		private GroupBox gpImportstatus;
		private Label label15;
		private TextBox tbStatus;
		private TextBox tbFehlgeschlagen;
		private TextBox tbErfolgreich;
		private TextBox tbStartzeit;
		private TextBox tbSkript;
		private TextBox tbDateiname;
		private Label label9;
		private Label label8;
		private Label label5;
		private Label label4;
		private Label label3;
		private ContextMenu contextMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private ContextMenu contextMenu2;
		private MenuItem mIProfildateiLaden;
		private MenuItem mIProfildateiErstellen;
		/// <summary>
		/// Placed at y 48, under the 50-pixel toolbar. The SetChildIndex calls bring the toolbar
		/// last to the front, so the toolbar covers the overlap.
		/// </summary>
		private ImportSuchPanel ucImportSuchPanel;

#endif
		#endregion

		#endregion

		#region Initialisierung

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Importdialog));
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.tcImport = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tpAllgemein = new System.Windows.Forms.TabPage();
			this.gbSkript = new WindowsControlLibrary.FocusableGroupBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.cbArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.lbNotFound = new System.Windows.Forms.Label();
			this.lblLangtextVerzeichnis = new System.Windows.Forms.Label();
			this.buLangtextVerzeichnis = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.tbLangtextVerzeichnis = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.lbDateityp = new System.Windows.Forms.Label();
			this.buPfadSuche = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.tbTransferpfad = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rtKommentar = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.gbProfil = new WindowsControlLibrary.FocusableGroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rtBeschreibung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.label22 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.tbDatum = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tpDateiaufbau = new System.Windows.Forms.TabPage();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.gpVoransicht = new System.Windows.Forms.GroupBox();
			this.lvDatenSatzVorAnsicht = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.gpOption = new System.Windows.Forms.GroupBox();
			this.cbTrimmen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbSpaltenNamen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbFeldanzahl = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cbZusatztrennzeichen = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cbTrennzeichen = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this.cbCodierung = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label18 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.tpZuordnung = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.cbBelege = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label16 = new System.Windows.Forms.Label();
			this.buEntfernen = new System.Windows.Forms.Button();
			this.buÜbernehmen = new System.Windows.Forms.Button();
			this.lvZephirAnsicht = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chFeldname = new System.Windows.Forms.ColumnHeader();
			this.chIndex2 = new System.Windows.Forms.ColumnHeader();
			this.lvDateiAnsicht = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chIndex = new System.Windows.Forms.ColumnHeader();
			this.chWert = new System.Windows.Forms.ColumnHeader();
			this.dpDatensatz = new WindowsControlLibrary.BaseControls.ZephirNumericUpDown();
			this.tpFunktion = new System.Windows.Forms.TabPage();
			this.gBVoransicht2 = new System.Windows.Forms.GroupBox();
			this.lvDatenSatzVorAnsicht2 = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.gBFunktion = new System.Windows.Forms.GroupBox();
			this.cbOperator = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cbSpalte = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cbDatensätze = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.lblBenutzerwert2 = new System.Windows.Forms.Label();
			this.lblBenutzerwert1 = new System.Windows.Forms.Label();
			this.tbBenutzerwert2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.buFunktionEntfernen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.lvFunktionen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chFunktionsIndex = new System.Windows.Forms.ColumnHeader();
			this.chFunktion = new System.Windows.Forms.ColumnHeader();
			this.lblAktion = new System.Windows.Forms.Label();
			this.cbAktion = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbBenutzerwert1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.lblOperator = new System.Windows.Forms.Label();
			this.lblSpalte = new System.Windows.Forms.Label();
			this.lblDatensätze = new System.Windows.Forms.Label();
			this.buHinzufügen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.cbFunktionenAktivieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tpFortschritt = new System.Windows.Forms.TabPage();
			this.gpFortschritt = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.pBProfile = new System.Windows.Forms.ProgressBar();
			this.pBSkripte = new System.Windows.Forms.ProgressBar();
			this.gpImportstatus = new System.Windows.Forms.GroupBox();
			this.label15 = new System.Windows.Forms.Label();
			this.tbStatus = new System.Windows.Forms.TextBox();
			this.tbFehlgeschlagen = new System.Windows.Forms.TextBox();
			this.tbErfolgreich = new System.Windows.Forms.TextBox();
			this.tbStartzeit = new System.Windows.Forms.TextBox();
			this.tbSkript = new System.Windows.Forms.TextBox();
			this.tbDateiname = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.contextMenu2 = new System.Windows.Forms.ContextMenu();
			this.mIProfildateiLaden = new System.Windows.Forms.MenuItem();
			this.mIProfildateiErstellen = new System.Windows.Forms.MenuItem();
			this.ucImportSuchPanel = new Benutzerimport.Dialoge.ImportSuchPanel();
			this.tcImport.SuspendLayout();
			this.tpAllgemein.SuspendLayout();
			this.gbSkript.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.gbProfil.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tpDateiaufbau.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.gpVoransicht.SuspendLayout();
			this.gpOption.SuspendLayout();
			this.tpZuordnung.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dpDatensatz)).BeginInit();
			this.tpFunktion.SuspendLayout();
			this.gBVoransicht2.SuspendLayout();
			this.gBFunktion.SuspendLayout();
			this.tpFortschritt.SuspendLayout();
			this.gpFortschritt.SuspendLayout();
			this.gpImportstatus.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(304, 640);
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
			this.imageList.Images.SetKeyName(8, "drucker.gif");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			this.imageList.Images.SetKeyName(13, "profil.gif");
			this.imageList.Images.SetKeyName(14, "");
			this.imageList.Images.SetKeyName(15, "Info2.gif");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "Historie.gif");
			this.imageList.Images.SetKeyName(19, "reload.gif");
			this.imageList.Images.SetKeyName(20, "lkw2.gif");
			this.imageList.Images.SetKeyName(21, "1.gif");
			this.imageList.Images.SetKeyName(22, "2.gif");
			// 
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(1008, 50);
			// 
			// buNeu
			// 
			this.buNeu.DropDownMenu = this.contextMenu1;
			this.buNeu.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(384, 640);
			this.buErweitern.Visible = false;
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(224, 640);
			this.buOK.Visible = false;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Width = 200;
			// 
			// tcImport
			// 
			this.tcImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
			this.tcImport.ControlGuid = new System.Guid("296f3f15-4e15-47ec-9fb9-c91df9117bac");
			this.tcImport.Controls.Add(this.tpAllgemein);
			this.tcImport.Controls.Add(this.tpDateiaufbau);
			this.tcImport.Controls.Add(this.tpZuordnung);
			this.tcImport.Controls.Add(this.tpFunktion);
			this.tcImport.Controls.Add(this.tpFortschritt);
			this.tcImport.Customizable = true;
			this.tcImport.Location = new System.Drawing.Point(424, 56);
			this.tcImport.Name = "tcImport";
			this.tcImport.SelectedIndex = 0;
			this.tcImport.Size = new System.Drawing.Size(584, 585);
			this.tcImport.TabIndex = 46;
			this.tcImport.Click += new System.EventHandler(this.tcImport_Click);
			// 
			// tpAllgemein
			// 
			this.tpAllgemein.Controls.Add(this.gbSkript);
			this.tpAllgemein.Controls.Add(this.gbProfil);
			this.tpAllgemein.Location = new System.Drawing.Point(4, 24);
			this.tpAllgemein.Name = "tpAllgemein";
			this.tpAllgemein.Size = new System.Drawing.Size(576, 557);
			this.tpAllgemein.TabIndex = 0;
			this.tpAllgemein.Text = "Allgemein";
			// 
			// gbSkript
			// 
			this.gbSkript.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
			this.gbSkript.Controls.Add(this.groupBox5);
			this.gbSkript.Controls.Add(this.groupBox4);
			this.gbSkript.Controls.Add(this.groupBox2);
			this.gbSkript.ForeColor = System.Drawing.Color.Black;
			this.gbSkript.Location = new System.Drawing.Point(0, 240);
			this.gbSkript.Name = "gbSkript";
			this.gbSkript.Size = new System.Drawing.Size(574, 263);
			this.gbSkript.TabIndex = 1;
			this.gbSkript.TabStop = false;
			this.gbSkript.Text = "Skript";
			// 
			// groupBox5
			// 
			this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox5.Controls.Add(this.cbArt);
			this.groupBox5.Location = new System.Drawing.Point(8, 16);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(558, 48);
			this.groupBox5.TabIndex = 24;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Art";
			// 
			// cbArt
			// 
			this.cbArt.BackColor = System.Drawing.Color.Beige;
			this.cbArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbArt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbArt.Location = new System.Drawing.Point(8, 16);
			this.cbArt.Name = "cbArt";
			this.cbArt.Protected = true;
			this.cbArt.Size = new System.Drawing.Size(304, 23);
			this.cbArt.TabIndex = 6;
			this.cbArt.TabStop = false;
			this.cbArt.SelectedIndexChanged += new System.EventHandler(this.cbArt_SelectedIndexChanged);
			// 
			// groupBox4
			// 
			this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox4.Controls.Add( this.lbNotFound);
			this.groupBox4.Controls.Add(this.lblLangtextVerzeichnis);
			this.groupBox4.Controls.Add(this.buLangtextVerzeichnis);
			this.groupBox4.Controls.Add(this.tbLangtextVerzeichnis);
			this.groupBox4.Controls.Add(this.lbDateityp);
			this.groupBox4.Controls.Add(this.buPfadSuche);
			this.groupBox4.Controls.Add(this.tbTransferpfad);
			this.groupBox4.Location = new System.Drawing.Point(8, 64);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(558, 88);
			this.groupBox4.TabIndex = 23;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Bitte wählen sie die Datei aus, die sie importieren möchten";
			// 
			// lbNotFound
			// 
			this.lbNotFound.Font = new System.Drawing.Font("Arial", 9F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.lbNotFound.ForeColor = System.Drawing.Color.Red;
			this.lbNotFound.Location = new System.Drawing.Point(200, 56);
			this.lbNotFound.Name = "lbNotFound";
			this.lbNotFound.Size = new System.Drawing.Size(312, 16);
			this.lbNotFound.TabIndex = 34;
			this.lbNotFound.Text = "Datei nicht gefunden oder fehlerhaft.";
			this.lbNotFound.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbNotFound.Visible = false;
			// 
			// lblLangtextVerzeichnis
			// 
			this.lblLangtextVerzeichnis.Location = new System.Drawing.Point(160, 56);
			this.lblLangtextVerzeichnis.Name = "lblLangtextVerzeichnis";
			this.lblLangtextVerzeichnis.Size = new System.Drawing.Size(120, 24);
			this.lblLangtextVerzeichnis.TabIndex = 33;
			this.lblLangtextVerzeichnis.Text = "Langtextverzeichnis:";
			// 
			// buLangtextVerzeichnis
			// 
			this.buLangtextVerzeichnis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buLangtextVerzeichnis.Image = ((System.Drawing.Image)(resources.GetObject("buLangtextVerzeichnis.Image")));
			this.buLangtextVerzeichnis.Location = new System.Drawing.Point(518, 56);
			this.buLangtextVerzeichnis.Name = "buLangtextVerzeichnis";
			this.buLangtextVerzeichnis.Size = new System.Drawing.Size(32, 23);
			this.buLangtextVerzeichnis.TabIndex = 10;
			// 
			// tbLangtextVerzeichnis
			// 
			this.tbLangtextVerzeichnis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbLangtextVerzeichnis.BackColor = System.Drawing.Color.Beige;
			this.tbLangtextVerzeichnis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.tbLangtextVerzeichnis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLangtextVerzeichnis.Location = new System.Drawing.Point(288, 56);
			this.tbLangtextVerzeichnis.Name = "tbLangtextVerzeichnis";
			this.tbLangtextVerzeichnis.Protected = true;
			this.tbLangtextVerzeichnis.ReadOnly = true;
			this.tbLangtextVerzeichnis.Size = new System.Drawing.Size(222, 21);
			this.tbLangtextVerzeichnis.TabIndex = 9;
			this.tbLangtextVerzeichnis.TabStop = false;
			// 
			// lbDateityp
			// 
			this.lbDateityp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.lbDateityp.ForeColor = System.Drawing.Color.Black;
			this.lbDateityp.Location = new System.Drawing.Point(8, 56);
			this.lbDateityp.Name = "lbDateityp";
			this.lbDateityp.Size = new System.Drawing.Size(152, 16);
			this.lbDateityp.TabIndex = 30;
			this.lbDateityp.Text = "Dateityp: Unbekannt";
			this.lbDateityp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buPfadSuche
			// 
			this.buPfadSuche.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buPfadSuche.Image = ((System.Drawing.Image)(resources.GetObject("buPfadSuche.Image")));
			this.buPfadSuche.Location = new System.Drawing.Point(518, 24);
			this.buPfadSuche.Name = "buPfadSuche";
			this.buPfadSuche.Size = new System.Drawing.Size(32, 23);
			this.buPfadSuche.TabIndex = 8;
			this.buPfadSuche.Click += new System.EventHandler(this.buPfadSuche_Click);
			// 
			// tbTransferpfad
			// 
			this.tbTransferpfad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbTransferpfad.BackColor = System.Drawing.Color.Beige;
			this.tbTransferpfad.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.tbTransferpfad.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTransferpfad.Location = new System.Drawing.Point(8, 24);
			this.tbTransferpfad.Name = "tbTransferpfad";
			this.tbTransferpfad.Protected = true;
			this.tbTransferpfad.ReadOnly = true;
			this.tbTransferpfad.Size = new System.Drawing.Size(502, 21);
			this.tbTransferpfad.TabIndex = 7;
			this.tbTransferpfad.TabStop = false;
			this.tbTransferpfad.Leave += new System.EventHandler(this.tbTransferpfad_Leave);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.rtKommentar);
			this.groupBox2.Location = new System.Drawing.Point(8, 152);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(558, 99);
			this.groupBox2.TabIndex = 22;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Beschreibung";
			// 
			// rtKommentar
			// 
			this.rtKommentar.AcceptsTab = true;
			this.rtKommentar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.rtKommentar.BackColor = System.Drawing.Color.Beige;
			this.rtKommentar.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rtKommentar.HideSelection = false;
			this.rtKommentar.Location = new System.Drawing.Point(8, 16);
			this.rtKommentar.Name = "rtKommentar";
			this.rtKommentar.Protected = true;
			this.rtKommentar.ReadOnly = true;
			this.rtKommentar.Size = new System.Drawing.Size(542, 75);
			this.rtKommentar.TabIndex = 11;
			this.rtKommentar.TabStop = false;
			this.rtKommentar.Text = "";
			// 
			// gbProfil
			// 
			this.gbProfil.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gbProfil.Controls.Add(this.groupBox1);
			this.gbProfil.Controls.Add(this.label22);
			this.gbProfil.Controls.Add(this.label21);
			this.gbProfil.Controls.Add(this.tbDatum);
			this.gbProfil.Controls.Add(this.tbName);
			this.gbProfil.ForeColor = System.Drawing.Color.Black;
			this.gbProfil.Location = new System.Drawing.Point(0, 0);
			this.gbProfil.Name = "gbProfil";
			this.gbProfil.Size = new System.Drawing.Size(574, 240);
			this.gbProfil.TabIndex = 0;
			this.gbProfil.TabStop = false;
			this.gbProfil.Text = "Profil";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.rtBeschreibung);
			this.groupBox1.Location = new System.Drawing.Point(8, 64);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(558, 168);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Profil-Beschreibung";
			// 
			// rtBeschreibung
			// 
			this.rtBeschreibung.AcceptsTab = true;
			this.rtBeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.rtBeschreibung.BackColor = System.Drawing.Color.Beige;
			this.rtBeschreibung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rtBeschreibung.HideSelection = false;
			this.rtBeschreibung.Location = new System.Drawing.Point(8, 16);
			this.rtBeschreibung.Name = "rtBeschreibung";
			this.rtBeschreibung.Protected = true;
			this.rtBeschreibung.ReadOnly = true;
			this.rtBeschreibung.Size = new System.Drawing.Size(542, 144);
			this.rtBeschreibung.TabIndex = 5;
			this.rtBeschreibung.TabStop = false;
			this.rtBeschreibung.Text = "";
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(16, 32);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(48, 16);
			this.label22.TabIndex = 3;
			this.label22.Text = "Name";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(400, 32);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(56, 16);
			this.label21.TabIndex = 2;
			this.label21.Text = "Datum";
			this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tbDatum
			// 
			this.tbDatum.BackColor = System.Drawing.Color.Beige;
			this.tbDatum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDatum.Location = new System.Drawing.Point(456, 32);
			this.tbDatum.Name = "tbDatum";
			this.tbDatum.Protected = true;
			this.tbDatum.ReadOnly = true;
			this.tbDatum.Size = new System.Drawing.Size(112, 21);
			this.tbDatum.TabIndex = 1;
			this.tbDatum.TabStop = false;
			// 
			// tbName
			// 
			this.tbName.BackColor = System.Drawing.Color.Beige;
			this.tbName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbName.Location = new System.Drawing.Point(88, 32);
			this.tbName.Name = "tbName";
			this.tbName.Protected = true;
			this.tbName.ReadOnly = true;
			this.tbName.Size = new System.Drawing.Size(232, 21);
			this.tbName.TabIndex = 0;
			this.tbName.TabStop = false;
			// 
			// tpDateiaufbau
			// 
			this.tpDateiaufbau.Controls.Add(this.groupBox6);
			this.tpDateiaufbau.Location = new System.Drawing.Point(4, 24);
			this.tpDateiaufbau.Name = "tpDateiaufbau";
			this.tpDateiaufbau.Size = new System.Drawing.Size(576, 557);
			this.tpDateiaufbau.TabIndex = 4;
			this.tpDateiaufbau.Text = "Dateiaufbau";
			// 
			// groupBox6
			// 
			this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox6.Controls.Add(this.gpVoransicht);
			this.groupBox6.Controls.Add(this.gpOption);
			this.groupBox6.Controls.Add(this.cbZusatztrennzeichen);
			this.groupBox6.Controls.Add(this.cbTrennzeichen);
			this.groupBox6.Controls.Add(this.label12);
			this.groupBox6.Controls.Add(this.cbCodierung);
			this.groupBox6.Controls.Add(this.label18);
			this.groupBox6.Controls.Add(this.label19);
			this.groupBox6.Location = new System.Drawing.Point(0, 0);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(576, 556);
			this.groupBox6.TabIndex = 34;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Dateiaufbau";
			// 
			// gpVoransicht
			// 
			this.gpVoransicht.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gpVoransicht.Controls.Add(this.lvDatenSatzVorAnsicht);
			this.gpVoransicht.Location = new System.Drawing.Point(8, 208);
			this.gpVoransicht.Name = "gpVoransicht";
			this.gpVoransicht.Size = new System.Drawing.Size(560, 340);
			this.gpVoransicht.TabIndex = 41;
			this.gpVoransicht.TabStop = false;
			this.gpVoransicht.Text = "Voransicht";
			// 
			// lvDatenSatzVorAnsicht
			// 
			this.lvDatenSatzVorAnsicht.AllowColumnReorder = true;
			this.lvDatenSatzVorAnsicht.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvDatenSatzVorAnsicht.BackColor = System.Drawing.SystemColors.Window;
			this.lvDatenSatzVorAnsicht.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvDatenSatzVorAnsicht.FullRowSelect = true;
			this.lvDatenSatzVorAnsicht.GridLines = true;
			this.lvDatenSatzVorAnsicht.HideSelection = false;
			this.lvDatenSatzVorAnsicht.Location = new System.Drawing.Point(8, 16);
			this.lvDatenSatzVorAnsicht.Name = "lvDatenSatzVorAnsicht";
			this.lvDatenSatzVorAnsicht.Protected = false;
			this.lvDatenSatzVorAnsicht.Size = new System.Drawing.Size(544, 316);
			this.lvDatenSatzVorAnsicht.TabIndex = 25;
			this.lvDatenSatzVorAnsicht.UseCompatibleStateImageBehavior = false;
			this.lvDatenSatzVorAnsicht.View = System.Windows.Forms.View.Details;
			// 
			// gpOption
			// 
			this.gpOption.Controls.Add(this.cbTrimmen);
			this.gpOption.Controls.Add(this.cbSpaltenNamen);
			this.gpOption.Controls.Add(this.tbFeldanzahl);
			this.gpOption.Controls.Add(this.label1);
			this.gpOption.Location = new System.Drawing.Point(8, 120);
			this.gpOption.Name = "gpOption";
			this.gpOption.Size = new System.Drawing.Size(360, 80);
			this.gpOption.TabIndex = 38;
			this.gpOption.TabStop = false;
			this.gpOption.Text = "Option";
			// 
			// cbTrimmen
			// 
			this.cbTrimmen.Location = new System.Drawing.Point(16, 48);
			this.cbTrimmen.Name = "cbTrimmen";
			this.cbTrimmen.Size = new System.Drawing.Size(224, 21);
			this.cbTrimmen.TabIndex = 25;
			this.cbTrimmen.Text = "Zeichenketten trimmen";
			this.cbTrimmen.LostFocus += new System.EventHandler(this.cbTrimmen_LostFocus);
			// 
			// cbSpaltenNamen
			// 
			this.cbSpaltenNamen.Location = new System.Drawing.Point(16, 24);
			this.cbSpaltenNamen.Name = "cbSpaltenNamen";
			this.cbSpaltenNamen.Size = new System.Drawing.Size(104, 21);
			this.cbSpaltenNamen.TabIndex = 24;
			this.cbSpaltenNamen.Text = "Spaltenname";
			this.cbSpaltenNamen.LostFocus += new System.EventHandler(this.cbSpaltenNamen_LostFocus);
			// 
			// tbFeldanzahl
			// 
			this.tbFeldanzahl.Location = new System.Drawing.Point(264, 24);
			this.tbFeldanzahl.Name = "tbFeldanzahl";
			this.tbFeldanzahl.ReadOnly = true;
			this.tbFeldanzahl.Size = new System.Drawing.Size(80, 21);
			this.tbFeldanzahl.TabIndex = 23;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(144, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 16);
			this.label1.TabIndex = 22;
			this.label1.Text = "max. Feldanzahl";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cbZusatztrennzeichen
			// 
			this.cbZusatztrennzeichen.BackColor = System.Drawing.SystemColors.Window;
			this.cbZusatztrennzeichen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbZusatztrennzeichen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbZusatztrennzeichen.Items.AddRange(new object[] {
																	  ""});
			this.cbZusatztrennzeichen.Location = new System.Drawing.Point(136, 56);
			this.cbZusatztrennzeichen.Name = "cbZusatztrennzeichen";
			this.cbZusatztrennzeichen.Size = new System.Drawing.Size(232, 23);
			this.cbZusatztrennzeichen.TabIndex = 37;
			this.cbZusatztrennzeichen.SelectedIndexChanged += new System.EventHandler(this.cbZusatztrennzeichen_SelectedIndexChanged);
			// 
			// cbTrennzeichen
			// 
			this.cbTrennzeichen.BackColor = System.Drawing.SystemColors.Window;
			this.cbTrennzeichen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTrennzeichen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbTrennzeichen.Items.AddRange(new object[] {
																""});
			this.cbTrennzeichen.Location = new System.Drawing.Point(136, 24);
			this.cbTrennzeichen.Name = "cbTrennzeichen";
			this.cbTrennzeichen.Size = new System.Drawing.Size(232, 23);
			this.cbTrennzeichen.TabIndex = 35;
			this.cbTrennzeichen.SelectedIndexChanged += new System.EventHandler(this.cbTrennzeichen_SelectedIndexChanged);
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(16, 88);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(96, 24);
			this.label12.TabIndex = 40;
			this.label12.Text = "Codierung";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbCodierung
			// 
			this.cbCodierung.BackColor = System.Drawing.SystemColors.Window;
			this.cbCodierung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCodierung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbCodierung.Items.AddRange(new object[] {
															 "",
															 "ASCII",
															 "ANSI"});
			this.cbCodierung.Location = new System.Drawing.Point(136, 88);
			this.cbCodierung.Name = "cbCodierung";
			this.cbCodierung.Size = new System.Drawing.Size(112, 23);
			this.cbCodierung.TabIndex = 35;
			this.cbCodierung.SelectedIndexChanged += new System.EventHandler(this.cbCodierung_SelectedIndexChanged);
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(16, 24);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(96, 24);
			this.label18.TabIndex = 34;
			this.label18.Text = "Trennzeichen";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(16, 56);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(116, 24);
			this.label19.TabIndex = 39;
			this.label19.Text = "Zusatztrennzeichen";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tpZuordnung
			// 
			this.tpZuordnung.Controls.Add(this.groupBox3);
			this.tpZuordnung.Location = new System.Drawing.Point(4, 24);
			this.tpZuordnung.Name = "tpZuordnung";
			this.tpZuordnung.Size = new System.Drawing.Size(576, 557);
			this.tpZuordnung.TabIndex = 2;
			this.tpZuordnung.Text = "Zuordnung";
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.cbBelege);
			this.groupBox3.Controls.Add(this.label16);
			this.groupBox3.Controls.Add(this.buEntfernen);
			this.groupBox3.Controls.Add(this.buÜbernehmen);
			this.groupBox3.Controls.Add(this.lvZephirAnsicht);
			this.groupBox3.Controls.Add(this.lvDateiAnsicht);
			this.groupBox3.Controls.Add(this.dpDatensatz);
			this.groupBox3.Location = new System.Drawing.Point(0, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(578, 556);
			this.groupBox3.TabIndex = 10;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Zuordnung";
			this.groupBox3.Resize += new System.EventHandler(this.groupBox3_Resize);
			// 
			// cbBelege
			// 
			this.cbBelege.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cbBelege.Location = new System.Drawing.Point(136, 508);
			this.cbBelege.Name = "cbBelege";
			this.cbBelege.Size = new System.Drawing.Size(208, 32);
			this.cbBelege.TabIndex = 16;
			this.cbBelege.Text = "Folgebelege auto. erzeugen";
			this.cbBelege.CheckedChanged += new System.EventHandler(this.cbBelege_CheckedChanged);
			// 
			// label16
			// 
			this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label16.Location = new System.Drawing.Point(8, 508);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(64, 32);
			this.label16.TabIndex = 15;
			this.label16.Text = "Datensatz Voransicht";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buEntfernen
			// 
			this.buEntfernen.ImageIndex = 22;
			this.buEntfernen.ImageList = this.imageList;
			this.buEntfernen.Location = new System.Drawing.Point(274, 248);
			this.buEntfernen.Name = "buEntfernen";
			this.buEntfernen.Size = new System.Drawing.Size(30, 32);
			this.buEntfernen.TabIndex = 14;
			this.buEntfernen.Click += new System.EventHandler(this.buEntfernen_Click);
			// 
			// buÜbernehmen
			// 
			this.buÜbernehmen.ImageIndex = 21;
			this.buÜbernehmen.ImageList = this.imageList;
			this.buÜbernehmen.Location = new System.Drawing.Point(274, 208);
			this.buÜbernehmen.Name = "buÜbernehmen";
			this.buÜbernehmen.Size = new System.Drawing.Size(30, 32);
			this.buÜbernehmen.TabIndex = 13;
			this.buÜbernehmen.Click += new System.EventHandler(this.buÜbernehmen_Click);
			// 
			// lvZephirAnsicht
			// 
			this.lvZephirAnsicht.AllowColumnReorder = true;
			this.lvZephirAnsicht.AllowDrop = true;
			this.lvZephirAnsicht.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.lvZephirAnsicht.BackColor = System.Drawing.SystemColors.Window;
			this.lvZephirAnsicht.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.chTyp,
																							  this.chFeldname,
																							  this.chIndex2});
			this.lvZephirAnsicht.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvZephirAnsicht.FullRowSelect = true;
			this.lvZephirAnsicht.GridLines = true;
			this.lvZephirAnsicht.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvZephirAnsicht.HideSelection = false;
			this.lvZephirAnsicht.Location = new System.Drawing.Point(309, 16);
			this.lvZephirAnsicht.Name = "lvZephirAnsicht";
			this.lvZephirAnsicht.Protected = false;
			this.lvZephirAnsicht.Size = new System.Drawing.Size(263, 476);
			this.lvZephirAnsicht.TabIndex = 11;
			this.toolTip.SetToolTip(this.lvZephirAnsicht, "Zeigt die Felder des Zephir Avenue");
			this.lvZephirAnsicht.UseCompatibleStateImageBehavior = false;
			this.lvZephirAnsicht.View = System.Windows.Forms.View.Details;
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ";
			this.chTyp.Width = 77;
			// 
			// chFeldname
			// 
			this.chFeldname.Text = "Feldname";
			this.chFeldname.Width = 120;
			// 
			// chIndex2
			// 
			this.chIndex2.Text = "Index";
			// 
			// lvDateiAnsicht
			// 
			this.lvDateiAnsicht.AllowColumnReorder = true;
			this.lvDateiAnsicht.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.lvDateiAnsicht.BackColor = System.Drawing.SystemColors.Window;
			this.lvDateiAnsicht.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.chIndex,
																							 this.chWert});
			this.lvDateiAnsicht.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvDateiAnsicht.FullRowSelect = true;
			this.lvDateiAnsicht.GridLines = true;
			this.lvDateiAnsicht.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvDateiAnsicht.HideSelection = false;
			this.lvDateiAnsicht.Location = new System.Drawing.Point(6, 16);
			this.lvDateiAnsicht.Name = "lvDateiAnsicht";
			this.lvDateiAnsicht.Protected = false;
			this.lvDateiAnsicht.Size = new System.Drawing.Size(263, 476);
			this.lvDateiAnsicht.TabIndex = 10;
			this.toolTip.SetToolTip(this.lvDateiAnsicht, "Zeigt die Felder der Auslagerungsdatei.");
			this.lvDateiAnsicht.UseCompatibleStateImageBehavior = false;
			this.lvDateiAnsicht.View = System.Windows.Forms.View.Details;
			// 
			// chIndex
			// 
			this.chIndex.Text = "Index";
			this.chIndex.Width = 108;
			// 
			// chWert
			// 
			this.chWert.Text = "Wert";
			this.chWert.Width = 158;
			// 
			// dpDatensatz
			// 
			this.dpDatensatz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.dpDatensatz.Location = new System.Drawing.Point(80, 516);
			this.dpDatensatz.Maximum = new System.Decimal(new int[] {
																		21,
																		0,
																		0,
																		0});
			this.dpDatensatz.Name = "dpDatensatz";
			this.dpDatensatz.Size = new System.Drawing.Size(48, 21);
			this.dpDatensatz.TabIndex = 11;
			this.dpDatensatz.Value = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
			// 
			// tpFunktion
			// 
			this.tpFunktion.Controls.Add(this.gBVoransicht2);
			this.tpFunktion.Controls.Add(this.gBFunktion);
			this.tpFunktion.Location = new System.Drawing.Point(4, 24);
			this.tpFunktion.Name = "tpFunktion";
			this.tpFunktion.Size = new System.Drawing.Size(576, 557);
			this.tpFunktion.TabIndex = 5;
			this.tpFunktion.Text = "Funktionen";
			// 
			// gBVoransicht2
			// 
			this.gBVoransicht2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gBVoransicht2.Controls.Add(this.lvDatenSatzVorAnsicht2);
			this.gBVoransicht2.Location = new System.Drawing.Point(8, 8);
			this.gBVoransicht2.Name = "gBVoransicht2";
			this.gBVoransicht2.Size = new System.Drawing.Size(560, 196);
			this.gBVoransicht2.TabIndex = 1;
			this.gBVoransicht2.TabStop = false;
			this.gBVoransicht2.Text = "Voransicht";
			// 
			// lvDatenSatzVorAnsicht2
			// 
			this.lvDatenSatzVorAnsicht2.AllowColumnReorder = true;
			this.lvDatenSatzVorAnsicht2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvDatenSatzVorAnsicht2.BackColor = System.Drawing.SystemColors.Window;
			this.lvDatenSatzVorAnsicht2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvDatenSatzVorAnsicht2.FullRowSelect = true;
			this.lvDatenSatzVorAnsicht2.GridLines = true;
			this.lvDatenSatzVorAnsicht2.HideSelection = false;
			this.lvDatenSatzVorAnsicht2.Location = new System.Drawing.Point(8, 16);
			this.lvDatenSatzVorAnsicht2.Name = "lvDatenSatzVorAnsicht2";
			this.lvDatenSatzVorAnsicht2.Protected = false;
			this.lvDatenSatzVorAnsicht2.Size = new System.Drawing.Size(544, 172);
			this.lvDatenSatzVorAnsicht2.TabIndex = 28;
			this.lvDatenSatzVorAnsicht2.UseCompatibleStateImageBehavior = false;
			this.lvDatenSatzVorAnsicht2.View = System.Windows.Forms.View.Details;
			// 
			// gBFunktion
			// 
			this.gBFunktion.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gBFunktion.Controls.Add(this.cbOperator);
			this.gBFunktion.Controls.Add(this.cbSpalte);
			this.gBFunktion.Controls.Add(this.cbDatensätze);
			this.gBFunktion.Controls.Add(this.lblBenutzerwert2);
			this.gBFunktion.Controls.Add(this.lblBenutzerwert1);
			this.gBFunktion.Controls.Add(this.tbBenutzerwert2);
			this.gBFunktion.Controls.Add(this.buFunktionEntfernen);
			this.gBFunktion.Controls.Add(this.lvFunktionen);
			this.gBFunktion.Controls.Add(this.lblAktion);
			this.gBFunktion.Controls.Add(this.cbAktion);
			this.gBFunktion.Controls.Add(this.tbBenutzerwert1);
			this.gBFunktion.Controls.Add(this.lblOperator);
			this.gBFunktion.Controls.Add(this.lblSpalte);
			this.gBFunktion.Controls.Add(this.lblDatensätze);
			this.gBFunktion.Controls.Add(this.buHinzufügen);
			this.gBFunktion.Controls.Add(this.cbFunktionenAktivieren);
			this.gBFunktion.Location = new System.Drawing.Point(8, 204);
			this.gBFunktion.Name = "gBFunktion";
			this.gBFunktion.Size = new System.Drawing.Size(560, 354);
			this.gBFunktion.TabIndex = 0;
			this.gBFunktion.TabStop = false;
			this.gBFunktion.Text = "Funktion";
			// 
			// cbOperator
			// 
			this.cbOperator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.cbOperator.BackColor = System.Drawing.Color.Beige;
			this.cbOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOperator.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbOperator.Items.AddRange(new object[] {
															""});
			this.cbOperator.Location = new System.Drawing.Point(248, 228);
			this.cbOperator.Name = "cbOperator";
			this.cbOperator.Protected = true;
			this.cbOperator.Size = new System.Drawing.Size(304, 23);
			this.cbOperator.TabIndex = 11;
			this.cbOperator.TabStop = false;
			// 
			// cbSpalte
			// 
			this.cbSpalte.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cbSpalte.BackColor = System.Drawing.Color.Beige;
			this.cbSpalte.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSpalte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbSpalte.Items.AddRange(new object[] {
														  ""});
			this.cbSpalte.Location = new System.Drawing.Point(128, 228);
			this.cbSpalte.Name = "cbSpalte";
			this.cbSpalte.Protected = true;
			this.cbSpalte.Size = new System.Drawing.Size(112, 23);
			this.cbSpalte.TabIndex = 10;
			this.cbSpalte.TabStop = false;
			// 
			// cbDatensätze
			// 
			this.cbDatensätze.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cbDatensätze.BackColor = System.Drawing.Color.Beige;
			this.cbDatensätze.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDatensätze.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbDatensätze.Items.AddRange(new object[] {
															  ""});
			this.cbDatensätze.Location = new System.Drawing.Point(8, 228);
			this.cbDatensätze.Name = "cbDatensätze";
			this.cbDatensätze.Protected = true;
			this.cbDatensätze.Size = new System.Drawing.Size(112, 23);
			this.cbDatensätze.TabIndex = 9;
			this.cbDatensätze.TabStop = false;
			// 
			// lblBenutzerwert2
			// 
			this.lblBenutzerwert2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblBenutzerwert2.AutoSize = true;
			this.lblBenutzerwert2.Location = new System.Drawing.Point(8, 292);
			this.lblBenutzerwert2.Name = "lblBenutzerwert2";
			this.lblBenutzerwert2.Size = new System.Drawing.Size(91, 15);
			this.lblBenutzerwert2.TabIndex = 33;
			this.lblBenutzerwert2.Text = "Benutzerwert 2:";
			// 
			// lblBenutzerwert1
			// 
			this.lblBenutzerwert1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblBenutzerwert1.AutoSize = true;
			this.lblBenutzerwert1.Location = new System.Drawing.Point(8, 264);
			this.lblBenutzerwert1.Name = "lblBenutzerwert1";
			this.lblBenutzerwert1.Size = new System.Drawing.Size(91, 15);
			this.lblBenutzerwert1.TabIndex = 32;
			this.lblBenutzerwert1.Text = "Benutzerwert 1:";
			// 
			// tbBenutzerwert2
			// 
			this.tbBenutzerwert2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbBenutzerwert2.BackColor = System.Drawing.Color.Beige;
			this.tbBenutzerwert2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBenutzerwert2.Location = new System.Drawing.Point(128, 288);
			this.tbBenutzerwert2.Name = "tbBenutzerwert2";
			this.tbBenutzerwert2.Protected = true;
			this.tbBenutzerwert2.ReadOnly = true;
			this.tbBenutzerwert2.Size = new System.Drawing.Size(184, 21);
			this.tbBenutzerwert2.TabIndex = 14;
			this.tbBenutzerwert2.TabStop = false;
			// 
			// buFunktionEntfernen
			// 
			this.buFunktionEntfernen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buFunktionEntfernen.Location = new System.Drawing.Point(424, 322);
			this.buFunktionEntfernen.Name = "buFunktionEntfernen";
			this.buFunktionEntfernen.Size = new System.Drawing.Size(128, 24);
			this.buFunktionEntfernen.TabIndex = 16;
			this.buFunktionEntfernen.Text = "Funktion entfernen";
			// 
			// lvFunktionen
			// 
			this.lvFunktionen.AllowColumnReorder = true;
			this.lvFunktionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvFunktionen.BackColor = System.Drawing.SystemColors.Window;
			this.lvFunktionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.chFunktionsIndex,
																						   this.chFunktion});
			this.lvFunktionen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvFunktionen.FullRowSelect = true;
			this.lvFunktionen.GridLines = true;
			this.lvFunktionen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvFunktionen.HideSelection = false;
			this.lvFunktionen.Location = new System.Drawing.Point(8, 48);
			this.lvFunktionen.Name = "lvFunktionen";
			this.lvFunktionen.Protected = false;
			this.lvFunktionen.Size = new System.Drawing.Size(544, 148);
			this.lvFunktionen.TabIndex = 29;
			this.lvFunktionen.UseCompatibleStateImageBehavior = false;
			this.lvFunktionen.View = System.Windows.Forms.View.Details;
			// 
			// chFunktionsIndex
			// 
			this.chFunktionsIndex.Text = "Index";
			// 
			// chFunktion
			// 
			this.chFunktion.Text = "Funktion";
			this.chFunktion.Width = 500;
			// 
			// lblAktion
			// 
			this.lblAktion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblAktion.AutoSize = true;
			this.lblAktion.Location = new System.Drawing.Point(332, 264);
			this.lblAktion.Name = "lblAktion";
			this.lblAktion.Size = new System.Drawing.Size(43, 15);
			this.lblAktion.TabIndex = 17;
			this.lblAktion.Text = "Aktion:";
			// 
			// cbAktion
			// 
			this.cbAktion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.cbAktion.BackColor = System.Drawing.Color.Beige;
			this.cbAktion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAktion.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbAktion.Items.AddRange(new object[] {
														  ""});
			this.cbAktion.Location = new System.Drawing.Point(380, 260);
			this.cbAktion.Name = "cbAktion";
			this.cbAktion.Protected = true;
			this.cbAktion.Size = new System.Drawing.Size(172, 23);
			this.cbAktion.TabIndex = 13;
			this.cbAktion.TabStop = false;
			// 
			// tbBenutzerwert1
			// 
			this.tbBenutzerwert1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbBenutzerwert1.BackColor = System.Drawing.Color.Beige;
			this.tbBenutzerwert1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBenutzerwert1.Location = new System.Drawing.Point(128, 260);
			this.tbBenutzerwert1.Name = "tbBenutzerwert1";
			this.tbBenutzerwert1.Protected = true;
			this.tbBenutzerwert1.ReadOnly = true;
			this.tbBenutzerwert1.Size = new System.Drawing.Size(184, 21);
			this.tbBenutzerwert1.TabIndex = 12;
			this.tbBenutzerwert1.TabStop = false;
			// 
			// lblOperator
			// 
			this.lblOperator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblOperator.AutoSize = true;
			this.lblOperator.Location = new System.Drawing.Point(248, 208);
			this.lblOperator.Name = "lblOperator";
			this.lblOperator.Size = new System.Drawing.Size(55, 15);
			this.lblOperator.TabIndex = 14;
			this.lblOperator.Text = "Operator";
			// 
			// lblSpalte
			// 
			this.lblSpalte.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblSpalte.AutoSize = true;
			this.lblSpalte.Location = new System.Drawing.Point(128, 208);
			this.lblSpalte.Name = "lblSpalte";
			this.lblSpalte.Size = new System.Drawing.Size(42, 15);
			this.lblSpalte.TabIndex = 12;
			this.lblSpalte.Text = "Spalte";
			// 
			// lblDatensätze
			// 
			this.lblDatensätze.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblDatensätze.AutoSize = true;
			this.lblDatensätze.Location = new System.Drawing.Point(8, 208);
			this.lblDatensätze.Name = "lblDatensätze";
			this.lblDatensätze.Size = new System.Drawing.Size(69, 15);
			this.lblDatensätze.TabIndex = 11;
			this.lblDatensätze.Text = "Datensätze";
			// 
			// buHinzufügen
			// 
			this.buHinzufügen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buHinzufügen.Location = new System.Drawing.Point(288, 322);
			this.buHinzufügen.Name = "buHinzufügen";
			this.buHinzufügen.Size = new System.Drawing.Size(128, 24);
			this.buHinzufügen.TabIndex = 15;
			this.buHinzufügen.Text = "Funktion hinzufügen";
			// 
			// cbFunktionenAktivieren
			// 
			this.cbFunktionenAktivieren.AutoSize = true;
			this.cbFunktionenAktivieren.Location = new System.Drawing.Point(8, 24);
			this.cbFunktionenAktivieren.Name = "cbFunktionenAktivieren";
			this.cbFunktionenAktivieren.Size = new System.Drawing.Size(142, 19);
			this.cbFunktionenAktivieren.TabIndex = 1;
			this.cbFunktionenAktivieren.Text = "Funktionen aktivieren";
			// 
			// tpFortschritt
			// 
			this.tpFortschritt.Controls.Add(this.gpFortschritt);
			this.tpFortschritt.Controls.Add(this.gpImportstatus);
			this.tpFortschritt.Location = new System.Drawing.Point(4, 24);
			this.tpFortschritt.Name = "tpFortschritt";
			this.tpFortschritt.Size = new System.Drawing.Size(576, 557);
			this.tpFortschritt.TabIndex = 3;
			this.tpFortschritt.Text = "Fortschritt";
			// 
			// gpFortschritt
			// 
			this.gpFortschritt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gpFortschritt.Controls.Add(this.label7);
			this.gpFortschritt.Controls.Add(this.label6);
			this.gpFortschritt.Controls.Add(this.pBProfile);
			this.gpFortschritt.Controls.Add(this.pBSkripte);
			this.gpFortschritt.Location = new System.Drawing.Point(0, 232);
			this.gpFortschritt.Name = "gpFortschritt";
			this.gpFortschritt.Size = new System.Drawing.Size(576, 168);
			this.gpFortschritt.TabIndex = 48;
			this.gpFortschritt.TabStop = false;
			this.gpFortschritt.Text = "Fortschritt";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(152, 16);
			this.label7.TabIndex = 47;
			this.label7.Text = "Fortschritt aktuelles Skript";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 96);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(168, 16);
			this.label6.TabIndex = 46;
			this.label6.Text = "Fortschritt importiertes Profil";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pBProfile
			// 
			this.pBProfile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pBProfile.Location = new System.Drawing.Point(8, 128);
			this.pBProfile.Name = "pBProfile";
			this.pBProfile.Size = new System.Drawing.Size(552, 23);
			this.pBProfile.TabIndex = 45;
			// 
			// pBSkripte
			// 
			this.pBSkripte.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pBSkripte.Location = new System.Drawing.Point(8, 56);
			this.pBSkripte.Name = "pBSkripte";
			this.pBSkripte.Size = new System.Drawing.Size(552, 23);
			this.pBSkripte.TabIndex = 44;
			// 
			// gpImportstatus
			// 
			this.gpImportstatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gpImportstatus.Controls.Add(this.label15);
			this.gpImportstatus.Controls.Add(this.tbStatus);
			this.gpImportstatus.Controls.Add(this.tbFehlgeschlagen);
			this.gpImportstatus.Controls.Add(this.tbErfolgreich);
			this.gpImportstatus.Controls.Add(this.tbStartzeit);
			this.gpImportstatus.Controls.Add(this.tbSkript);
			this.gpImportstatus.Controls.Add(this.tbDateiname);
			this.gpImportstatus.Controls.Add(this.label9);
			this.gpImportstatus.Controls.Add(this.label8);
			this.gpImportstatus.Controls.Add(this.label5);
			this.gpImportstatus.Controls.Add(this.label4);
			this.gpImportstatus.Controls.Add(this.label3);
			this.gpImportstatus.Location = new System.Drawing.Point(0, 0);
			this.gpImportstatus.Name = "gpImportstatus";
			this.gpImportstatus.Size = new System.Drawing.Size(576, 232);
			this.gpImportstatus.TabIndex = 47;
			this.gpImportstatus.TabStop = false;
			this.gpImportstatus.Text = "Importstatus";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(16, 192);
			this.label15.Name = "label15";
			this.label15.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label15.Size = new System.Drawing.Size(100, 16);
			this.label15.TabIndex = 62;
			this.label15.Text = "Status";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbStatus
			// 
			this.tbStatus.BackColor = System.Drawing.SystemColors.Menu;
			this.tbStatus.Font = new System.Drawing.Font("Arial", 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.tbStatus.ForeColor = System.Drawing.Color.Red;
			this.tbStatus.Location = new System.Drawing.Point(200, 192);
			this.tbStatus.Name = "tbStatus";
			this.tbStatus.ReadOnly = true;
			this.tbStatus.Size = new System.Drawing.Size(224, 21);
			this.tbStatus.TabIndex = 61;
			this.tbStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// tbFehlgeschlagen
			// 
			this.tbFehlgeschlagen.Location = new System.Drawing.Point(200, 160);
			this.tbFehlgeschlagen.Name = "tbFehlgeschlagen";
			this.tbFehlgeschlagen.ReadOnly = true;
			this.tbFehlgeschlagen.Size = new System.Drawing.Size(224, 21);
			this.tbFehlgeschlagen.TabIndex = 56;
			// 
			// tbErfolgreich
			// 
			this.tbErfolgreich.Location = new System.Drawing.Point(200, 128);
			this.tbErfolgreich.Name = "tbErfolgreich";
			this.tbErfolgreich.ReadOnly = true;
			this.tbErfolgreich.Size = new System.Drawing.Size(224, 21);
			this.tbErfolgreich.TabIndex = 55;
			// 
			// tbStartzeit
			// 
			this.tbStartzeit.Location = new System.Drawing.Point(200, 96);
			this.tbStartzeit.Name = "tbStartzeit";
			this.tbStartzeit.ReadOnly = true;
			this.tbStartzeit.Size = new System.Drawing.Size(224, 21);
			this.tbStartzeit.TabIndex = 54;
			// 
			// tbSkript
			// 
			this.tbSkript.Location = new System.Drawing.Point(200, 64);
			this.tbSkript.Name = "tbSkript";
			this.tbSkript.ReadOnly = true;
			this.tbSkript.Size = new System.Drawing.Size(224, 21);
			this.tbSkript.TabIndex = 53;
			// 
			// tbDateiname
			// 
			this.tbDateiname.Location = new System.Drawing.Point(200, 32);
			this.tbDateiname.Name = "tbDateiname";
			this.tbDateiname.ReadOnly = true;
			this.tbDateiname.Size = new System.Drawing.Size(224, 21);
			this.tbDateiname.TabIndex = 52;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(16, 160);
			this.label9.Name = "label9";
			this.label9.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label9.Size = new System.Drawing.Size(112, 16);
			this.label9.TabIndex = 51;
			this.label9.Text = "Fehlgeschlagene";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 128);
			this.label8.Name = "label8";
			this.label8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label8.Size = new System.Drawing.Size(136, 16);
			this.label8.TabIndex = 50;
			this.label8.Text = "Erfolgreich übermittelte";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 96);
			this.label5.Name = "label5";
			this.label5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label5.Size = new System.Drawing.Size(72, 16);
			this.label5.TabIndex = 49;
			this.label5.Text = "Startzeit";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 64);
			this.label4.Name = "label4";
			this.label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label4.Size = new System.Drawing.Size(48, 16);
			this.label4.TabIndex = 48;
			this.label4.Text = "Skript";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 32);
			this.label3.Name = "label3";
			this.label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label3.Size = new System.Drawing.Size(72, 16);
			this.label3.TabIndex = 47;
			this.label3.Text = "Profil";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItem1,
																						 this.menuItem2});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "Profil";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "Skript";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// contextMenu2
			// 
			this.contextMenu2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mIProfildateiLaden,
																						 this.mIProfildateiErstellen});
			// 
			// mIProfildateiLaden
			// 
			this.mIProfildateiLaden.Index = 0;
			this.mIProfildateiLaden.Text = "Profildatei laden";
			// 
			// mIProfildateiErstellen
			// 
			this.mIProfildateiErstellen.Index = 1;
			this.mIProfildateiErstellen.Text = "Profildatei erstellen";
			// 
			// ucImportSuchPanel
			// 
			this.ucImportSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left));
			this.ucImportSuchPanel.AutomatischeSuche = true;
			this.ucImportSuchPanel.Location = new System.Drawing.Point(0, 48);
			this.ucImportSuchPanel.Modus = WindowsControlLibrary.Interfaces.ImportModus.Einzeln;
			this.ucImportSuchPanel.Name = "ucImportSuchPanel";
			this.ucImportSuchPanel.ProtectedSperre = true;
			this.ucImportSuchPanel.Size = new System.Drawing.Size(416, 601);
			this.ucImportSuchPanel.SucheBeimStart = true;
			this.ucImportSuchPanel.TabIndex = 47;
			// 
			// Importdialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1008, 654);
			this.Controls.Add(this.ucImportSuchPanel);
			this.Controls.Add(this.tcImport);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximumSize = new System.Drawing.Size(2000, 1500);
			this.MinimumSize = new System.Drawing.Size(1018, 688);
			this.Name = "Importdialog";
			this.Text = "ASCII - Import";
			this.Controls.SetChildIndex(this.tcImport, 0);
			this.Controls.SetChildIndex(this.ucImportSuchPanel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tcImport.ResumeLayout(false);
			this.tpAllgemein.ResumeLayout(false);
			this.gbSkript.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.gbProfil.ResumeLayout(false);
			this.gbProfil.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.tpDateiaufbau.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.gpVoransicht.ResumeLayout(false);
			this.gpOption.ResumeLayout(false);
			this.gpOption.PerformLayout();
			this.tpZuordnung.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dpDatensatz)).EndInit();
			this.tpFunktion.ResumeLayout(false);
			this.gBVoransicht2.ResumeLayout(false);
			this.gBFunktion.ResumeLayout(false);
			this.gBFunktion.PerformLayout();
			this.tpFortschritt.ResumeLayout(false);
			this.gpFortschritt.ResumeLayout(false);
			this.gpImportstatus.ResumeLayout(false);
			this.gpImportstatus.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
