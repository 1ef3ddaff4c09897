/*
 * Builds a license-management form with a search panel on the left and a tab control whose first
 * page lets a user tick main packages and their add-on modules and set a license count for each.
 * Checkbox handlers enable a count field, and a package's add-on boxes, only while the owning box
 * is ticked. On saving, CheckLizenzen compares the counts pairwise and marks the first field whose
 * count exceeds its parent's count through an ErrorProvider. The WaWi count field has its own
 * Validating handler that sets or replaces its error text.
 */
using WindowsControlLibrary;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using DatabaseLibrary.Base;

namespace KundenModul
{
	/// <summary>
	/// Form built on ZephirBaseForm; the toolbar, imageList and the buttons buSpeichern,
	/// buVerwerfen, buDrucken, buOK, buAbbrechen and buErweitern used here come from that base
	/// class.
	/// </summary>
	public class Lizenzverwaltung : WindowsControlLibrary.ZephirBaseForm
	{
		#region Designvariablen

		/// <summary>
		/// Designer container; errorProvider1 is created inside it, so disposing the container also
		/// disposes the error provider.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Search panel on the left of the form, set to search automatically and at start; the
		/// constructor hands it to the base class together with tabControl1.
		/// </summary>
		private LizenzSuchPanel ucLizenzSuchPanel;		
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
		/// <summary>
		/// Customer selector with KundeValidieren set; its ContentChanged event is wired to
		/// kundenPicker_ContentChanged.
		/// </summary>
		private WaWi.Geschäftspartner.KundenPicker kundenPicker;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox5;
		/// <summary>
		/// Starts checked and Protected, without a tab stop or CheckedChanged handler, so
		/// itbHP_WaWi is the one count field enabled from the start.
		/// </summary>
		private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbWaWi;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbHP_RW;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbZM_AlBh;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbZM_Ctrl;
		/// <summary>
		/// Each count field accepts 1 to 9999 with at most four digits and starts at 1; all except
		/// itbHP_WaWi start disabled until their checkbox is ticked.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.IntegerTextBox itbHP_RW;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox itbZM_AlBh;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox itbZM_Ctrl;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader chDatum;
		private System.Windows.Forms.ColumnHeader chStatus;
		private WindowsControlLibrary.BaseControls.ZephirTextBox zephirTextBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.GroupBox groupBox6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label12;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox itbZM_CRM;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox itbHP_WaWi;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbZM_Personal;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbZM_CRM;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox itbZM_Personal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox itbHP_Terminal;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbHP_Terminal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox itbZM_KapPlng;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox itbHP_Produktion;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbZM_KapPlng;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbHP_Produktion;
		private WindowsControlLibrary.BaseControls.ZephirLabel label13;
		/// <summary>
		/// Attached to this form; CheckLizenzen and itbHP_WaWi_Validating set their messages on the
		/// count fields through it.
		/// </summary>
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label14;
		private WindowsControlLibrary.BaseControls.ZephirLabel label15;
		private WindowsControlLibrary.BaseControls.ZephirLabel label16;
		private System.Windows.Forms.TabPage tpLizenzen;
		private System.Windows.Forms.TabPage tpArtikel;
		/// <summary>
		/// Bordered labels to the right of the count fields, each initialised to "0" by the
		/// designer.
		/// </summary>
		private WindowsControlLibrary.BaseControls.ZephirLabel lbHP_WaWi;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbZM_CRM;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbZM_Personal;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbHP_RW;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbZM_AlBh;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbZM_Ctrl;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbHP_Produktion;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbZM_KapPlng;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbHP_Terminal;
		private WindowsControlLibrary.BaseControls.ZephirLabel label17;
		private WindowsControlLibrary.BaseControls.ZephirTextBox zephirTextBox3;
		private WindowsControlLibrary.BaseControls.ZephirTextBox zephirTextBox2;

		#endregion
		#region Dispose
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose call, not during
			// finalisation; the base form is disposed in both cases.
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Lizenzverwaltung));
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
																													  "22.12.2004",
																													  "Lala"}, -1);
			this.ucLizenzSuchPanel = new KundenModul.LizenzSuchPanel();
			this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tpLizenzen = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.zephirTextBox3 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.lbHP_Terminal = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.itbHP_Terminal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.zcbHP_Terminal = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.lbZM_KapPlng = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbHP_Produktion = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.itbZM_KapPlng = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.itbHP_Produktion = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.zcbZM_KapPlng = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.zcbHP_Produktion = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lbZM_Ctrl = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbZM_AlBh = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbHP_RW = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.itbZM_AlBh = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.itbHP_RW = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.zcbZM_Ctrl = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.zcbZM_AlBh = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.zcbHP_RW = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.itbZM_Ctrl = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lbZM_Personal = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbZM_CRM = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbHP_WaWi = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.itbZM_Personal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.itbZM_CRM = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.itbHP_WaWi = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.zcbZM_Personal = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.zcbZM_CRM = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.zcbWaWi = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.kundenPicker = new WaWi.Geschäftspartner.KundenPicker();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirTextBox1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.listView1 = new System.Windows.Forms.ListView();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirTextBox2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tpArtikel = new System.Windows.Forms.TabPage();
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.tabControl1.SuspendLayout();
			this.tpLizenzen.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.tpArtikel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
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
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(800, 50);
			// 
			// ucLizenzSuchPanel
			// 
			this.ucLizenzSuchPanel.AutomatischeSuche = true;
			this.ucLizenzSuchPanel.Location = new System.Drawing.Point(0, 49);
			this.ucLizenzSuchPanel.Name = "ucLizenzSuchPanel";
			this.ucLizenzSuchPanel.ProtectedSperre = true;
			this.ucLizenzSuchPanel.Size = new System.Drawing.Size(392, 514);
			this.ucLizenzSuchPanel.SucheBeimStart = true;
			this.ucLizenzSuchPanel.TabIndex = 46;
			this.ucLizenzSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			// 
			// tabControl1
			// 
			this.tabControl1.ControlGuid = new System.Guid("f45e9837-244c-4b65-bf46-eb7ff4a9a1af");
			this.tabControl1.Controls.Add(this.tpLizenzen);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tpArtikel);
			this.tabControl1.Location = new System.Drawing.Point(395, 51);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(402, 510);
			this.tabControl1.TabIndex = 47;
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			// 
			// tpLizenzen
			// 
			this.tpLizenzen.Controls.Add(this.groupBox1);
			this.tpLizenzen.Location = new System.Drawing.Point(4, 24);
			this.tpLizenzen.Name = "tpLizenzen";
			this.tpLizenzen.Size = new System.Drawing.Size(394, 482);
			this.tpLizenzen.TabIndex = 0;
			this.tpLizenzen.Text = "Lizenzen";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.zephirTextBox3);
			this.groupBox1.Controls.Add(this.label17);
			this.groupBox1.Controls.Add(this.groupBox5);
			this.groupBox1.Controls.Add(this.groupBox4);
			this.groupBox1.Controls.Add(this.groupBox3);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.kundenPicker);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(393, 482);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			// 
			// zephirTextBox3
			// 
			this.zephirTextBox3.BackColor = System.Drawing.Color.AliceBlue;
			this.zephirTextBox3.ForeColor = System.Drawing.Color.AliceBlue;
			this.zephirTextBox3.Location = new System.Drawing.Point(120, 440);
			this.zephirTextBox3.Name = "zephirTextBox3";
			this.zephirTextBox3.Size = new System.Drawing.Size(48, 21);
			this.zephirTextBox3.TabIndex = 12;
			this.zephirTextBox3.Text = "1.2.03";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(24, 440);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(88, 21);
			this.label17.TabIndex = 11;
			this.label17.Text = "Zephir Version";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.lbHP_Terminal);
			this.groupBox5.Controls.Add(this.label10);
			this.groupBox5.Controls.Add(this.itbHP_Terminal);
			this.groupBox5.Controls.Add(this.zcbHP_Terminal);
			this.groupBox5.Location = new System.Drawing.Point(8, 355);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(377, 56);
			this.groupBox5.TabIndex = 6;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = " Hauptpaket Terminal";
			this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			// 
			// lbHP_Terminal
			// 
			this.lbHP_Terminal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbHP_Terminal.Location = new System.Drawing.Point(320, 24);
			this.lbHP_Terminal.Name = "lbHP_Terminal";
			this.lbHP_Terminal.Size = new System.Drawing.Size(40, 21);
			this.lbHP_Terminal.TabIndex = 13;
			this.lbHP_Terminal.Text = "0";
			this.lbHP_Terminal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(248, 24);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(64, 21);
			this.label10.TabIndex = 10;
			this.label10.Text = "Lizenz(en)";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// itbHP_Terminal
			// 
			this.itbHP_Terminal.BackColor = System.Drawing.Color.AliceBlue;
			this.itbHP_Terminal.Enabled = false;
			this.itbHP_Terminal.ForeColor = System.Drawing.Color.AliceBlue;
			this.itbHP_Terminal.Location = new System.Drawing.Point(200, 24);
			this.itbHP_Terminal.MaxLength = 4;
			this.itbHP_Terminal.MaxValue = 9999;
			this.itbHP_Terminal.MinValue = 1;
			this.itbHP_Terminal.Name = "itbHP_Terminal";
			this.itbHP_Terminal.Size = new System.Drawing.Size(40, 21);
			this.itbHP_Terminal.TabIndex = 7;
			this.itbHP_Terminal.Value = 1;
			// 
			// zcbHP_Terminal
			// 
			this.zcbHP_Terminal.Location = new System.Drawing.Point(16, 24);
			this.zcbHP_Terminal.Name = "zcbHP_Terminal";
			this.zcbHP_Terminal.Size = new System.Drawing.Size(100, 21);
			this.zcbHP_Terminal.TabIndex = 3;
			this.zcbHP_Terminal.Text = "HP Terminal";
			this.zcbHP_Terminal.CheckedChanged += new System.EventHandler(this.zcbHP_Terminal_CheckedChanged);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.lbZM_KapPlng);
			this.groupBox4.Controls.Add(this.lbHP_Produktion);
			this.groupBox4.Controls.Add(this.label9);
			this.groupBox4.Controls.Add(this.label8);
			this.groupBox4.Controls.Add(this.itbZM_KapPlng);
			this.groupBox4.Controls.Add(this.itbHP_Produktion);
			this.groupBox4.Controls.Add(this.zcbZM_KapPlng);
			this.groupBox4.Controls.Add(this.zcbHP_Produktion);
			this.groupBox4.Location = new System.Drawing.Point(8, 275);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(377, 80);
			this.groupBox4.TabIndex = 5;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = " Hauptpaket Produktion";
			this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			// 
			// lbZM_KapPlng
			// 
			this.lbZM_KapPlng.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbZM_KapPlng.Location = new System.Drawing.Point(320, 48);
			this.lbZM_KapPlng.Name = "lbZM_KapPlng";
			this.lbZM_KapPlng.Size = new System.Drawing.Size(40, 21);
			this.lbZM_KapPlng.TabIndex = 14;
			this.lbZM_KapPlng.Text = "0";
			this.lbZM_KapPlng.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbHP_Produktion
			// 
			this.lbHP_Produktion.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbHP_Produktion.Location = new System.Drawing.Point(320, 24);
			this.lbHP_Produktion.Name = "lbHP_Produktion";
			this.lbHP_Produktion.Size = new System.Drawing.Size(40, 21);
			this.lbHP_Produktion.TabIndex = 13;
			this.lbHP_Produktion.Text = "0";
			this.lbHP_Produktion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(248, 48);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(64, 21);
			this.label9.TabIndex = 11;
			this.label9.Text = "Lizenz(en)";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(248, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(64, 21);
			this.label8.TabIndex = 10;
			this.label8.Text = "Lizenz(en)";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// itbZM_KapPlng
			// 
			this.itbZM_KapPlng.BackColor = System.Drawing.Color.AliceBlue;
			this.itbZM_KapPlng.Enabled = false;
			this.itbZM_KapPlng.ForeColor = System.Drawing.Color.AliceBlue;
			this.itbZM_KapPlng.Location = new System.Drawing.Point(200, 48);
			this.itbZM_KapPlng.MaxLength = 4;
			this.itbZM_KapPlng.MaxValue = 9999;
			this.itbZM_KapPlng.MinValue = 1;
			this.itbZM_KapPlng.Name = "itbZM_KapPlng";
			this.itbZM_KapPlng.Size = new System.Drawing.Size(40, 21);
			this.itbZM_KapPlng.TabIndex = 8;
			this.itbZM_KapPlng.Value = 1;
			// 
			// itbHP_Produktion
			// 
			this.itbHP_Produktion.BackColor = System.Drawing.Color.AliceBlue;
			this.itbHP_Produktion.Enabled = false;
			this.itbHP_Produktion.ForeColor = System.Drawing.Color.AliceBlue;
			this.itbHP_Produktion.Location = new System.Drawing.Point(200, 24);
			this.itbHP_Produktion.MaxLength = 4;
			this.itbHP_Produktion.MaxValue = 9999;
			this.itbHP_Produktion.MinValue = 1;
			this.itbHP_Produktion.Name = "itbHP_Produktion";
			this.itbHP_Produktion.Size = new System.Drawing.Size(40, 21);
			this.itbHP_Produktion.TabIndex = 7;
			this.itbHP_Produktion.Value = 1;
			// 
			// zcbZM_KapPlng
			// 
			this.zcbZM_KapPlng.Enabled = false;
			this.zcbZM_KapPlng.Location = new System.Drawing.Point(32, 48);
			this.zcbZM_KapPlng.Name = "zcbZM_KapPlng";
			this.zcbZM_KapPlng.Size = new System.Drawing.Size(147, 21);
			this.zcbZM_KapPlng.TabIndex = 4;
			this.zcbZM_KapPlng.Text = "ZM Kapazitätsplanung";
			this.zcbZM_KapPlng.CheckedChanged += new System.EventHandler(this.zcbZM_KapPlng_CheckedChanged);
			// 
			// zcbHP_Produktion
			// 
			this.zcbHP_Produktion.Location = new System.Drawing.Point(16, 24);
			this.zcbHP_Produktion.Name = "zcbHP_Produktion";
			this.zcbHP_Produktion.Size = new System.Drawing.Size(110, 21);
			this.zcbHP_Produktion.TabIndex = 3;
			this.zcbHP_Produktion.Text = "HP Produktion";
			this.zcbHP_Produktion.CheckedChanged += new System.EventHandler(this.zcbHP_Produktion_CheckedChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.lbZM_Ctrl);
			this.groupBox3.Controls.Add(this.lbZM_AlBh);
			this.groupBox3.Controls.Add(this.lbHP_RW);
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.itbZM_AlBh);
			this.groupBox3.Controls.Add(this.itbHP_RW);
			this.groupBox3.Controls.Add(this.zcbZM_Ctrl);
			this.groupBox3.Controls.Add(this.zcbZM_AlBh);
			this.groupBox3.Controls.Add(this.zcbHP_RW);
			this.groupBox3.Controls.Add(this.itbZM_Ctrl);
			this.groupBox3.Location = new System.Drawing.Point(8, 171);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(377, 104);
			this.groupBox3.TabIndex = 4;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = " Hauptpaket Rechnungswesen";
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			// 
			// lbZM_Ctrl
			// 
			this.lbZM_Ctrl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbZM_Ctrl.Location = new System.Drawing.Point(320, 72);
			this.lbZM_Ctrl.Name = "lbZM_Ctrl";
			this.lbZM_Ctrl.Size = new System.Drawing.Size(40, 21);
			this.lbZM_Ctrl.TabIndex = 15;
			this.lbZM_Ctrl.Text = "0";
			this.lbZM_Ctrl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbZM_AlBh
			// 
			this.lbZM_AlBh.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbZM_AlBh.Location = new System.Drawing.Point(320, 48);
			this.lbZM_AlBh.Name = "lbZM_AlBh";
			this.lbZM_AlBh.Size = new System.Drawing.Size(40, 21);
			this.lbZM_AlBh.TabIndex = 14;
			this.lbZM_AlBh.Text = "0";
			this.lbZM_AlBh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbHP_RW
			// 
			this.lbHP_RW.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbHP_RW.Location = new System.Drawing.Point(320, 24);
			this.lbHP_RW.Name = "lbHP_RW";
			this.lbHP_RW.Size = new System.Drawing.Size(40, 21);
			this.lbHP_RW.TabIndex = 13;
			this.lbHP_RW.Text = "0";
			this.lbHP_RW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(248, 72);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 21);
			this.label7.TabIndex = 12;
			this.label7.Text = "Lizenz(en)";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(248, 48);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 21);
			this.label6.TabIndex = 11;
			this.label6.Text = "Lizenz(en)";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(248, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 21);
			this.label5.TabIndex = 10;
			this.label5.Text = "Lizenz(en)";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// itbZM_AlBh
			// 
			this.itbZM_AlBh.BackColor = System.Drawing.Color.AliceBlue;
			this.itbZM_AlBh.Enabled = false;
			this.itbZM_AlBh.ForeColor = System.Drawing.Color.AliceBlue;
			this.itbZM_AlBh.Location = new System.Drawing.Point(200, 48);
			this.itbZM_AlBh.MaxLength = 4;
			this.itbZM_AlBh.MaxValue = 9999;
			this.itbZM_AlBh.MinValue = 1;
			this.itbZM_AlBh.Name = "itbZM_AlBh";
			this.itbZM_AlBh.Size = new System.Drawing.Size(40, 21);
			this.itbZM_AlBh.TabIndex = 8;
			this.itbZM_AlBh.Value = 1;
			// 
			// itbHP_RW
			// 
			this.itbHP_RW.BackColor = System.Drawing.Color.AliceBlue;
			this.itbHP_RW.Enabled = false;
			this.itbHP_RW.ForeColor = System.Drawing.Color.AliceBlue;
			this.itbHP_RW.Location = new System.Drawing.Point(200, 24);
			this.itbHP_RW.MaxLength = 4;
			this.itbHP_RW.MaxValue = 9999;
			this.itbHP_RW.MinValue = 1;
			this.itbHP_RW.Name = "itbHP_RW";
			this.itbHP_RW.Size = new System.Drawing.Size(40, 21);
			this.itbHP_RW.TabIndex = 7;
			this.itbHP_RW.Value = 1;
			// 
			// zcbZM_Ctrl
			// 
			this.zcbZM_Ctrl.Enabled = false;
			this.zcbZM_Ctrl.Location = new System.Drawing.Point(32, 72);
			this.zcbZM_Ctrl.Name = "zcbZM_Ctrl";
			this.zcbZM_Ctrl.Size = new System.Drawing.Size(112, 21);
			this.zcbZM_Ctrl.TabIndex = 5;
			this.zcbZM_Ctrl.Text = "ZM Controlling";
			this.zcbZM_Ctrl.CheckedChanged += new System.EventHandler(this.zcbZM_Ctrl_CheckedChanged);
			// 
			// zcbZM_AlBh
			// 
			this.zcbZM_AlBh.Enabled = false;
			this.zcbZM_AlBh.Location = new System.Drawing.Point(32, 48);
			this.zcbZM_AlBh.Name = "zcbZM_AlBh";
			this.zcbZM_AlBh.Size = new System.Drawing.Size(160, 21);
			this.zcbZM_AlBh.TabIndex = 4;
			this.zcbZM_AlBh.Text = "ZM Anlagenbuchhaltung";
			this.zcbZM_AlBh.CheckedChanged += new System.EventHandler(this.zcbZM_AlBh_CheckedChanged);
			// 
			// zcbHP_RW
			// 
			this.zcbHP_RW.Location = new System.Drawing.Point(16, 24);
			this.zcbHP_RW.Name = "zcbHP_RW";
			this.zcbHP_RW.Size = new System.Drawing.Size(152, 21);
			this.zcbHP_RW.TabIndex = 3;
			this.zcbHP_RW.Text = "HP Rechnungswesen";
			this.zcbHP_RW.CheckedChanged += new System.EventHandler(this.zcbHP_RW_CheckedChanged);
			// 
			// itbZM_Ctrl
			// 
			this.itbZM_Ctrl.BackColor = System.Drawing.Color.AliceBlue;
			this.itbZM_Ctrl.Enabled = false;
			this.itbZM_Ctrl.ForeColor = System.Drawing.Color.AliceBlue;
			this.itbZM_Ctrl.Location = new System.Drawing.Point(200, 72);
			this.itbZM_Ctrl.MaxLength = 4;
			this.itbZM_Ctrl.MaxValue = 9999;
			this.itbZM_Ctrl.MinValue = 1;
			this.itbZM_Ctrl.Name = "itbZM_Ctrl";
			this.itbZM_Ctrl.Size = new System.Drawing.Size(40, 21);
			this.itbZM_Ctrl.TabIndex = 9;
			this.itbZM_Ctrl.Value = 1;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lbZM_Personal);
			this.groupBox2.Controls.Add(this.lbZM_CRM);
			this.groupBox2.Controls.Add(this.lbHP_WaWi);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.itbZM_Personal);
			this.groupBox2.Controls.Add(this.itbZM_CRM);
			this.groupBox2.Controls.Add(this.itbHP_WaWi);
			this.groupBox2.Controls.Add(this.zcbZM_Personal);
			this.groupBox2.Controls.Add(this.zcbZM_CRM);
			this.groupBox2.Controls.Add(this.zcbWaWi);
			this.groupBox2.Location = new System.Drawing.Point(8, 67);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(377, 104);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " Hauptpaket Warenwirtschaft";
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			// 
			// lbZM_Personal
			// 
			this.lbZM_Personal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbZM_Personal.Location = new System.Drawing.Point(320, 72);
			this.lbZM_Personal.Name = "lbZM_Personal";
			this.lbZM_Personal.Size = new System.Drawing.Size(40, 21);
			this.lbZM_Personal.TabIndex = 14;
			this.lbZM_Personal.Text = "0";
			this.lbZM_Personal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbZM_CRM
			// 
			this.lbZM_CRM.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbZM_CRM.Location = new System.Drawing.Point(320, 48);
			this.lbZM_CRM.Name = "lbZM_CRM";
			this.lbZM_CRM.Size = new System.Drawing.Size(40, 21);
			this.lbZM_CRM.TabIndex = 13;
			this.lbZM_CRM.Text = "0";
			this.lbZM_CRM.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbHP_WaWi
			// 
			this.lbHP_WaWi.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbHP_WaWi.Location = new System.Drawing.Point(320, 24);
			this.lbHP_WaWi.Name = "lbHP_WaWi";
			this.lbHP_WaWi.Size = new System.Drawing.Size(40, 21);
			this.lbHP_WaWi.TabIndex = 12;
			this.lbHP_WaWi.Text = "0";
			this.lbHP_WaWi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(248, 72);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(64, 21);
			this.label4.TabIndex = 11;
			this.label4.Text = "Lizenz(en)";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(248, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 21);
			this.label3.TabIndex = 10;
			this.label3.Text = "Lizenz(en)";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(248, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 21);
			this.label2.TabIndex = 9;
			this.label2.Text = "Lizenz(en)";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// itbZM_Personal
			// 
			this.itbZM_Personal.BackColor = System.Drawing.Color.AliceBlue;
			this.itbZM_Personal.Enabled = false;
			this.itbZM_Personal.ForeColor = System.Drawing.Color.AliceBlue;
			this.itbZM_Personal.Location = new System.Drawing.Point(200, 72);
			this.itbZM_Personal.MaxLength = 4;
			this.itbZM_Personal.MaxValue = 9999;
			this.itbZM_Personal.MinValue = 1;
			this.itbZM_Personal.Name = "itbZM_Personal";
			this.itbZM_Personal.Size = new System.Drawing.Size(40, 21);
			this.itbZM_Personal.TabIndex = 8;
			this.itbZM_Personal.Value = 1;
			// 
			// itbZM_CRM
			// 
			this.itbZM_CRM.BackColor = System.Drawing.Color.AliceBlue;
			this.itbZM_CRM.Enabled = false;
			this.itbZM_CRM.ForeColor = System.Drawing.Color.AliceBlue;
			this.itbZM_CRM.Location = new System.Drawing.Point(200, 48);
			this.itbZM_CRM.MaxLength = 4;
			this.itbZM_CRM.MaxValue = 9999;
			this.itbZM_CRM.MinValue = 1;
			this.itbZM_CRM.Name = "itbZM_CRM";
			this.itbZM_CRM.Size = new System.Drawing.Size(40, 21);
			this.itbZM_CRM.TabIndex = 7;
			this.itbZM_CRM.Value = 1;
			// 
			// itbHP_WaWi
			// 
			this.itbHP_WaWi.BackColor = System.Drawing.Color.AliceBlue;
			this.itbHP_WaWi.ForeColor = System.Drawing.Color.AliceBlue;
			this.itbHP_WaWi.Location = new System.Drawing.Point(200, 24);
			this.itbHP_WaWi.MaxLength = 4;
			this.itbHP_WaWi.MaxValue = 9999;
			this.itbHP_WaWi.MinValue = 1;
			this.itbHP_WaWi.Name = "itbHP_WaWi";
			this.itbHP_WaWi.Size = new System.Drawing.Size(40, 21);
			this.itbHP_WaWi.TabIndex = 6;
			this.itbHP_WaWi.Value = 1;
			this.itbHP_WaWi.Validating += new System.ComponentModel.CancelEventHandler(this.itbHP_WaWi_Validating);
			// 
			// zcbZM_Personal
			// 
			this.zcbZM_Personal.Location = new System.Drawing.Point(32, 72);
			this.zcbZM_Personal.Name = "zcbZM_Personal";
			this.zcbZM_Personal.Size = new System.Drawing.Size(136, 21);
			this.zcbZM_Personal.TabIndex = 5;
			this.zcbZM_Personal.Text = "ZM Personalwesen";
			this.zcbZM_Personal.CheckedChanged += new System.EventHandler(this.zcbZM_Personal_CheckedChanged);
			// 
			// zcbZM_CRM
			// 
			this.zcbZM_CRM.Location = new System.Drawing.Point(32, 48);
			this.zcbZM_CRM.Name = "zcbZM_CRM";
			this.zcbZM_CRM.Size = new System.Drawing.Size(80, 21);
			this.zcbZM_CRM.TabIndex = 4;
			this.zcbZM_CRM.Text = "ZM CRM";
			this.zcbZM_CRM.CheckedChanged += new System.EventHandler(this.zcbZM_CRM_CheckedChanged);
			// 
			// zcbWaWi
			// 
			this.zcbWaWi.Checked = true;
			this.zcbWaWi.CheckState = System.Windows.Forms.CheckState.Checked;
			this.zcbWaWi.Location = new System.Drawing.Point(16, 24);
			this.zcbWaWi.Name = "zcbWaWi";
			this.zcbWaWi.Protected = true;
			this.zcbWaWi.Size = new System.Drawing.Size(136, 21);
			this.zcbWaWi.TabIndex = 3;
			this.zcbWaWi.TabStop = false;
			this.zcbWaWi.Text = "HP Warenwirtschaft";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(9, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(45, 21);
			this.label1.TabIndex = 1;
			this.label1.Text = "Kunde";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// kundenPicker
			// 
			this.kundenPicker.AnsprechpartnerPflicht = false;
			this.kundenPicker.KundenNummer = "";
			this.kundenPicker.KundeValidieren = true;
			this.kundenPicker.Location = new System.Drawing.Point(56, 25);
			this.kundenPicker.Name = "kundenPicker";
			this.kundenPicker.Size = new System.Drawing.Size(328, 21);
			this.kundenPicker.TabIndex = 0;
			this.kundenPicker.ContentChanged += new System.EventHandler(this.kundenPicker_ContentChanged);
			this.kundenPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.label11);
			this.tabPage2.Controls.Add(this.zephirTextBox1);
			this.tabPage2.Controls.Add(this.listView1);
			this.tabPage2.Location = new System.Drawing.Point(4, 24);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(394, 482);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Historie";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 315);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(100, 21);
			this.label11.TabIndex = 2;
			this.label11.Text = "Beschreibung";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			// 
			// zephirTextBox1
			// 
			this.zephirTextBox1.AcceptsReturn = true;
			this.zephirTextBox1.AcceptsTab = true;
			this.zephirTextBox1.BackColor = System.Drawing.Color.AliceBlue;
			this.zephirTextBox1.ForeColor = System.Drawing.Color.AliceBlue;
			this.zephirTextBox1.Location = new System.Drawing.Point(8, 339);
			this.zephirTextBox1.MaxLength = 65000;
			this.zephirTextBox1.Multiline = true;
			this.zephirTextBox1.Name = "zephirTextBox1";
			this.zephirTextBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.zephirTextBox1.Size = new System.Drawing.Size(377, 136);
			this.zephirTextBox1.TabIndex = 1;
			this.zephirTextBox1.Text = "zephirTextBox1";
			this.zephirTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.chDatum,
																						this.chStatus});
			this.listView1.GridLines = true;
			this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
																					  listViewItem1});
			this.listView1.Location = new System.Drawing.Point(8, 8);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(377, 299);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			// 
			// chDatum
			// 
			this.chDatum.Text = "Datum";
			this.chDatum.Width = 70;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			this.chStatus.Width = 277;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.groupBox6);
			this.tabPage3.Location = new System.Drawing.Point(4, 24);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(394, 482);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "tabPage3";
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.label13);
			this.groupBox6.Controls.Add(this.zephirTextBox2);
			this.groupBox6.Controls.Add(this.label12);
			this.groupBox6.Location = new System.Drawing.Point(0, 0);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(384, 344);
			this.groupBox6.TabIndex = 0;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "groupBox6";
			// 
			// label13
			// 
			this.label13.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label13.Location = new System.Drawing.Point(80, 24);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(296, 21);
			this.label13.TabIndex = 2;
			this.label13.Text = "<Picker>";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// zephirTextBox2
			// 
			this.zephirTextBox2.AcceptsReturn = true;
			this.zephirTextBox2.AcceptsTab = true;
			this.zephirTextBox2.BackColor = System.Drawing.Color.AliceBlue;
			this.zephirTextBox2.ForeColor = System.Drawing.Color.AliceBlue;
			this.zephirTextBox2.Location = new System.Drawing.Point(8, 48);
			this.zephirTextBox2.MaxLength = 65000;
			this.zephirTextBox2.Multiline = true;
			this.zephirTextBox2.Name = "zephirTextBox2";
			this.zephirTextBox2.Protected = true;
			this.zephirTextBox2.ReadOnly = true;
			this.zephirTextBox2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.zephirTextBox2.Size = new System.Drawing.Size(368, 288);
			this.zephirTextBox2.TabIndex = 1;
			this.zephirTextBox2.TabStop = false;
			this.zephirTextBox2.Text = "Historie";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 24);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(64, 16);
			this.label12.TabIndex = 0;
			this.label12.Text = "Endkunde";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tpArtikel
			// 
			this.tpArtikel.Controls.Add(this.label16);
			this.tpArtikel.Controls.Add(this.label15);
			this.tpArtikel.Controls.Add(this.label14);
			this.tpArtikel.Location = new System.Drawing.Point(4, 24);
			this.tpArtikel.Name = "tpArtikel";
			this.tpArtikel.Size = new System.Drawing.Size(394, 482);
			this.tpArtikel.TabIndex = 3;
			this.tpArtikel.Text = "Artikelnummern";
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(16, 64);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(146, 23);
			this.label16.TabIndex = 2;
			this.label16.Text = "Lizenz / Artikel-Nr";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(16, 40);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(146, 23);
			this.label15.TabIndex = 1;
			this.label15.Text = "Lizenz / Artikel-Nr";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(16, 16);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(146, 23);
			this.label14.TabIndex = 0;
			this.label14.Text = "Lizenz / Artikel-Nr";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// Lizenzverwaltung
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(800, 563);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.ucLizenzSuchPanel);
			this.Name = "Lizenzverwaltung";
			this.Text = "Lizenzverwaltung";
			this.Controls.SetChildIndex(this.ucLizenzSuchPanel, 0);
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tabControl1.ResumeLayout(false);
			this.tpLizenzen.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.tpArtikel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The base constructor receives the user, the license type of this form and a fixed string
		/// argument.
		/// </summary>
		public Lizenzverwaltung(Benutzerverwaltung.User user)
			: base(user, CallaTia.LizenzTyp.Lizenzverwaltung, "FF")
		{
			InitializeComponent();

			// Must follow InitializeComponent, because ucLizenzSuchPanel and tabControl1 are only
			// created there.
			InitZephirBaseClass(ucLizenzSuchPanel, tabControl1, false);

			// Oberfläche einrichten
			UpdateButtons();

			// Buttonzustände anpassen
			this.buSpeichern.Enabled = true;
			// These assignments come after UpdateButtons, so they replace whatever PrepareButtons
			// set: saving stays available while discarding and printing are switched off.
			this.buVerwerfen.Enabled = false;
			this.buDrucken.Enabled = false;
		}

		#region UpdateButtons

		protected override void UpdateButtons()
		{
            // The button state comes entirely from the base class's PrepareButtons.
            PrepareButtons(false);
		}

		#endregion
		#region Masken laden

		/// <summary>
		/// Masken gemäß angezeigtem Listeneintrag aufbauen
		/// </summary>
		protected override void MaskenLaden()
		{

			
		}

		#endregion

		#region ZephirBaseForm überschriebene Methoden

		/// <summary>
		/// Neuer Eintrag
		/// </summary>
		protected override void Neu()
		{

		}

		/// <summary>
		/// Eintrag bearbeiten
		/// </summary>
		protected override void Bearbeiten()
		{
           
		}

		/// <summary>
		/// Eintrag kopieren
		/// </summary>
		protected override void Kopieren()
		{
			
		}

		/// <summary>
		/// Eintrag speichern
		/// </summary>
		protected override bool Speichern()
		{
            // CheckLizenzen runs to place or replace the error markers on the count fields; this
            // method returns true whatever that check finds.
            CheckLizenzen();
            return true;
		}

		/// <summary>
		/// Eintrag verwerfen
		/// </summary>
		protected override void Verwerfen()
		{

		}

		/// <summary>
		/// Eintrag löschen
		/// </summary>
		protected override void Löschen()
		{

		}

		#endregion

       
		private void kundenPicker_ContentChanged(object sender, System.EventArgs e)
		{
			

		}


        /// <summary>
        /// Checks eight rules in a fixed order: Terminal, Produktion, Rechnungswesen, Personal and
        /// CRM against WaWi, Kapazitätsplanung against Produktion, and Anlagenbuchhaltung and
        /// Controlling against Rechnungswesen. It returns false at the first rule broken, so fields
        /// checked later keep their previous error text. Example: WaWi 5, Terminal 1, Produktion 8,
        /// KapPlng 3 passes Terminal (1 ≤ 5) and KapPlng (3 ≤ 8), then fails on Produktion (8 &gt;
        /// 5), marking itbHP_Produktion.
        /// </summary>
        private bool CheckLizenzen()
        {
            // The values are read whether or not the matching checkbox is ticked, so an unticked
            // module still takes part in the checks with its field's current value, by default 1.
            int itb_HP_WaWi   = itbHP_WaWi.Value;
            int itb_ZM_Pers   = itbZM_Personal.Value;
            int itb_ZM_CRM    = itbZM_CRM.Value;
            int itb_HP_RW     = itbHP_RW.Value;
            int itb_ZM_AlBh   = itbZM_AlBh.Value;
            int itb_ZM_Ctrl   = itbZM_Ctrl.Value;
            int itb_HP_Prod   = itbHP_Produktion.Value;
            int itb_ZM_KapPlng = itbZM_KapPlng.Value;
            int itb_HP_Term   = itbHP_Terminal.Value;
            
            // Err_WaWi is used for counts compared with WaWi on Terminal, Produktion and
            // Rechnungswesen; Err_HP_RW is used for the other five fields.
            string Err_WaWi   = "Mehr Lizenzen als im WaWi-Hauptpaket.";
            string Err_HP_RW  = "Mehr Lizenzen als im Hauptpaket.";

            // The comparison is strict, so equal counts pass: Terminal 5 with WaWi 5 is accepted.
            if( itb_HP_Term > itb_HP_WaWi )
            {
                errorProvider1.SetError( itbHP_Terminal, Err_WaWi );
                return false;
            }
            else
                errorProvider1.SetError( itbHP_Terminal, WindowsControlLibrary.Globalization.Sprachtools.Translate("") );

            if( itb_ZM_KapPlng > itb_HP_Prod )
            {
                errorProvider1.SetError( itbZM_KapPlng, Err_HP_RW );
                return false;
            }
            else
                errorProvider1.SetError( itbZM_KapPlng, WindowsControlLibrary.Globalization.Sprachtools.Translate("") );

            if( itb_HP_Prod > itb_HP_WaWi )
            {
                errorProvider1.SetError( itbHP_Produktion, Err_WaWi );
                return false;
            }
            else
                errorProvider1.SetError( itbHP_Produktion, WindowsControlLibrary.Globalization.Sprachtools.Translate("") );

            if( itb_ZM_Ctrl > itb_HP_RW )
            {
                errorProvider1.SetError( itbZM_Ctrl, Err_HP_RW );
                return false;
            }
            else
                errorProvider1.SetError( itbZM_Ctrl, WindowsControlLibrary.Globalization.Sprachtools.Translate("") );

            if( itb_ZM_AlBh > itb_HP_RW )
            {
                errorProvider1.SetError( itbZM_AlBh, Err_HP_RW );
                return false;
            }
            else
                errorProvider1.SetError( itbZM_AlBh, WindowsControlLibrary.Globalization.Sprachtools.Translate("") );

            if( itb_HP_RW > itb_HP_WaWi )
            {
                errorProvider1.SetError( itbHP_RW, Err_WaWi );
                return false;
            }
            else
                errorProvider1.SetError( itbHP_RW, WindowsControlLibrary.Globalization.Sprachtools.Translate("") );

            if( itb_ZM_Pers > itb_HP_WaWi )
            {
                errorProvider1.SetError( itbZM_Personal, Err_HP_RW );   
                return false;
            }
            else
                errorProvider1.SetError( itbZM_Personal, WindowsControlLibrary.Globalization.Sprachtools.Translate("") );

            if( itb_ZM_CRM > itb_HP_WaWi )
            {
                errorProvider1.SetError( itbZM_CRM, Err_HP_RW   );
                return false;
            }
            else
                errorProvider1.SetError( itbZM_CRM, WindowsControlLibrary.Globalization.Sprachtools.Translate("") );

            return true;
        }

        /// <summary>
        /// Ticking Rechnungswesen enables its count field and the Anlagenbuchhaltung and
        /// Controlling boxes; unticking disables them again.
        /// </summary>
        private void zcbHP_RW_CheckedChanged(object sender, System.EventArgs e)
        {
            bool bcb_HP_RW = zcbHP_RW.Checked;
            itbHP_RW.Enabled = bcb_HP_RW;
            zcbZM_AlBh.Enabled = bcb_HP_RW;
            // A child count field is enabled only when both the child box and the parent box are
            // ticked. Example: with Anlagenbuchhaltung ticked, unticking Rechnungswesen disables
            // itbZM_AlBh, and ticking it again enables the field once more.
            itbZM_AlBh.Enabled = zcbZM_AlBh.Checked && bcb_HP_RW;
            zcbZM_Ctrl.Enabled = bcb_HP_RW;
            itbZM_Ctrl.Enabled = zcbZM_Ctrl.Checked && bcb_HP_RW;
        }

        /// <summary>
        /// Looks only at the child box; the user can reach it only while zcbHP_RW has it enabled.
        /// </summary>
        private void zcbZM_AlBh_CheckedChanged(object sender, System.EventArgs e)
        {
            itbZM_AlBh.Enabled = zcbZM_AlBh.Checked;
        }

        private void zcbZM_Ctrl_CheckedChanged(object sender, System.EventArgs e)
        {
            itbZM_Ctrl.Enabled = zcbZM_Ctrl.Checked;
        }

        /// <summary>
        /// CRM and Personalwesen have no parent box of their own here and are enabled from the
        /// start.
        /// </summary>
        private void zcbZM_CRM_CheckedChanged(object sender, System.EventArgs e)
        {
            itbZM_CRM.Enabled = zcbZM_CRM.Checked;
        }

        private void zcbZM_Personal_CheckedChanged(object sender, System.EventArgs e)
        {
            itbZM_Personal.Enabled = zcbZM_Personal.Checked;
        }

        /// <summary>
        /// Same scheme as Rechnungswesen, with Kapazitätsplanung as the single child module.
        /// </summary>
        private void zcbHP_Produktion_CheckedChanged(object sender, System.EventArgs e)
        {
            bool bcb_HP_Prod  = zcbHP_Produktion.Checked;
            itbHP_Produktion.Enabled = bcb_HP_Prod;
            zcbZM_KapPlng.Enabled = bcb_HP_Prod;
            itbZM_KapPlng.Enabled = zcbZM_KapPlng.Checked && bcb_HP_Prod;
        }

        private void zcbZM_KapPlng_CheckedChanged(object sender, System.EventArgs e)
        {
            itbZM_KapPlng.Enabled = zcbZM_KapPlng.Checked;
        }

        /// <summary>
        /// Terminal has no child modules, so only its count field follows the box.
        /// </summary>
        private void zcbHP_Terminal_CheckedChanged(object sender, System.EventArgs e)
        {
            itbHP_Terminal.Enabled = zcbHP_Terminal.Checked;
        }

        /// <summary>
        /// Sets the translated message "Wert zu groß" when the value is exactly 123; any other
        /// value gets the translated empty text. e.Cancel is never set, so focus can leave the
        /// field either way.
        /// </summary>
        private void itbHP_WaWi_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if( itbHP_WaWi.Value == 123 )
            {
                errorProvider1.SetError( itbHP_WaWi, WindowsControlLibrary.Globalization.Sprachtools.Translate("Wert zu groß"));
            }
            else
                errorProvider1.SetError( itbHP_WaWi, WindowsControlLibrary.Globalization.Sprachtools.Translate("") );

        }


		protected override IDatensatz Datensatz
		{
			get
			{return null;}
		}
	}
}
