using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls;

namespace PeriodenAbschluss
{
	/// <summary>
	/// Designer piece of the VAT return form (stood nowhere): the positions tab (year, list of the ELSTER fields) and
	/// the two Anlage UR tabs whose boxes are named tb&lt;Kz&gt;Z&lt;line&gt;_&lt;column&gt;, as MaskenLaden reads them.
	/// The image list holds blank placeholders (the original images are missing); index 9 is the reload image.
	/// </summary>
	public partial class UStErklärungFormular
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.buElster = new System.Windows.Forms.ToolBarButton();
			this.buÜbersicht = new System.Windows.Forms.ToolBarButton();
			this.buBerichtigt = new System.Windows.Forms.ToolBarButton();
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabUStErklärung = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobKalenderjahr = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.fgbPositionen = new WindowsControlLibrary.FocusableGroupBox();
			this.lvPositionen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chNr = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chElsterNr = new System.Windows.Forms.ColumnHeader();
			this.chKZ = new System.Windows.Forms.ColumnHeader();
			this.chFormat = new System.Windows.Forms.ColumnHeader();
			this.chZeile = new System.Windows.Forms.ColumnHeader();
			this.chSpalte = new System.Windows.Forms.ColumnHeader();
			this.chWert = new System.Windows.Forms.ColumnHeader();
			this.tabAnlageUR1 = new System.Windows.Forms.TabPage();
			this.tabAnlageUR2 = new System.Windows.Forms.TabPage();
			this.gbAnlageUR1 = new System.Windows.Forms.GroupBox();
			this.gbAnlageUR2 = new System.Windows.Forms.GroupBox();
			this.gbAnlageUR3 = new System.Windows.Forms.GroupBox();
			this.gbAnlageUR4 = new System.Windows.Forms.GroupBox();
			this.gbAnlageUR5 = new System.Windows.Forms.GroupBox();
			this.gbAnlageUR6 = new System.Windows.Forms.GroupBox();
			this.tbAURZ013_2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb796Z012_2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb799Z011_2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb793Z010_2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb797Z009_2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb794Z012_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb798Z011_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb793Z010_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb797Z009_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb791Z007_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb748Z019_2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb746Z018_2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb743Z017_2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb747Z019_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb746Z018_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb743Z017_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb742Z015_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbBURZ020_2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb884Z026_2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbCURZ027_2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb883Z026_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb874Z023_2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb878Z025_2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb876Z024_2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb877Z025_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb875Z024_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb873Z023_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb871Z022_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb852Z029_2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbDURZ029_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb852Z029_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb872Z022_2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbAURZ036_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb749Z035_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb744Z034_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb741Z033_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbParZ048_0 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbParZ049_0 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tb240Z050_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbAURZ049_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbAURZ048_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbParZ045_0 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbAURZ046_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb287Z045_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb286Z044_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbParZ039_0 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbAURZ038_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb237Z042_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbAURZ041_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbAURZ040_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbAURZ039_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb208Z060_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb208Z055_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb204Z059_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb205Z058_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb207Z057_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb206Z056_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb209Z053_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tb000Z052_1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tcFormular.SuspendLayout();
			this.tabUStErklärung.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(24, 24);
			for (int i = 0; i < 9; i++)
				this.imageList1.Images.Add(new System.Drawing.Bitmap(24, 24));
			this.imageList1.Images.Add(global::WindowsControlLibrary.Properties.Resources.reload);
			// 
			// buElster, buÜbersicht, buBerichtigt
			// 
			this.buElster.Text = "Elster";
			this.buElster.ToolTipText = "Übermittelt die Umsatzsteuererklärung mit ELSTER";
			this.buElster.ImageIndex = base.AddImageToImageList(global::WindowsControlLibrary.Properties.Resources.elster2);
			this.buÜbersicht.Text = "Übersicht";
			this.buBerichtigt.Text = "Berichtigt";
			// 
			// tcFormular
			// 
			this.tcFormular.Controls.Add(this.tabUStErklärung);
			this.tcFormular.Controls.Add(this.tabAnlageUR1);
			this.tcFormular.Controls.Add(this.tabAnlageUR2);
			this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.TabIndex = 0;
			// 
			// tabUStErklärung
			// 
			this.tabUStErklärung.Controls.Add(this.fgbPositionen);
			this.tabUStErklärung.Controls.Add(this.groupBox1);
			this.tabUStErklärung.Name = "tabUStErklärung";
			this.tabUStErklärung.Text = "Umsatzsteuererklärung";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.cobKalenderjahr);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Height = 52;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			this.label12.Location = new System.Drawing.Point(8, 22);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(90, 16);
			this.label12.Text = "Kalenderjahr";
			this.cobKalenderjahr.Location = new System.Drawing.Point(104, 18);
			this.cobKalenderjahr.Name = "cobKalenderjahr";
			this.cobKalenderjahr.Size = new System.Drawing.Size(90, 21);
			this.cobKalenderjahr.TabIndex = 0;
			this.cobKalenderjahr.FireDirtyOn = false;
			this.cobKalenderjahr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cobKalenderjahr_KeyDown);
			// 
			// fgbPositionen
			// 
			this.fgbPositionen.Controls.Add(this.lvPositionen);
			this.fgbPositionen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgbPositionen.Name = "fgbPositionen";
			this.fgbPositionen.Text = "Positionen";
			this.lvPositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.chNr, this.chBezeichnung, this.chElsterNr, this.chKZ, this.chFormat, this.chZeile, this.chSpalte, this.chWert});
			this.lvPositionen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPositionen.FullRowSelect = true;
			this.lvPositionen.MultiSelect = false;
			this.lvPositionen.Name = "lvPositionen";
			this.lvPositionen.View = System.Windows.Forms.View.Details;
			this.lvPositionen.SelectedIndexChanged += new System.EventHandler(this.lvPositionen_SelectedIndexChanged);
			this.lvPositionen.ItemActivate += new System.EventHandler(this.lvPositionen_ItemActivate);
			this.chNr.Text = "Nr";
			this.chNr.Width = 40;
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 320;
			this.chElsterNr.Text = "Elsternummer";
			this.chElsterNr.Width = 90;
			this.chKZ.Text = "Kz";
			this.chKZ.Width = 40;
			this.chFormat.Text = "Format";
			this.chFormat.Width = 50;
			this.chZeile.Text = "Zeile";
			this.chZeile.Width = 45;
			this.chSpalte.Text = "Spalte";
			this.chSpalte.Width = 45;
			this.chWert.Text = "Wert";
			this.chWert.Width = 120;
			// 
			// tabAnlageUR1, tabAnlageUR2
			// 
			this.tabAnlageUR1.Controls.Add(this.gbAnlageUR3);
			this.tabAnlageUR1.Controls.Add(this.gbAnlageUR2);
			this.tabAnlageUR1.Controls.Add(this.gbAnlageUR1);
			this.tabAnlageUR1.AutoScroll = true;
			this.tabAnlageUR1.Name = "tabAnlageUR1";
			this.tabAnlageUR1.Text = "Anlage UR 1";
			this.tabAnlageUR2.Controls.Add(this.gbAnlageUR6);
			this.tabAnlageUR2.Controls.Add(this.gbAnlageUR5);
			this.tabAnlageUR2.Controls.Add(this.gbAnlageUR4);
			this.tabAnlageUR2.AutoScroll = true;
			this.tabAnlageUR2.Name = "tabAnlageUR2";
			this.tabAnlageUR2.Text = "Anlage UR 2";
			// 
			// gbAnlageUR1
			// 
			this.gbAnlageUR1.Controls.Add(this.tb791Z007_1);
			this.gbAnlageUR1.Controls.Add(this.tb797Z009_1);
			this.gbAnlageUR1.Controls.Add(this.tb797Z009_2);
			this.gbAnlageUR1.Controls.Add(this.tb793Z010_1);
			this.gbAnlageUR1.Controls.Add(this.tb793Z010_2);
			this.gbAnlageUR1.Controls.Add(this.tb798Z011_1);
			this.gbAnlageUR1.Controls.Add(this.tb799Z011_2);
			this.gbAnlageUR1.Controls.Add(this.tb794Z012_1);
			this.gbAnlageUR1.Controls.Add(this.tb796Z012_2);
			this.gbAnlageUR1.Controls.Add(this.tbAURZ013_2);
			this.gbAnlageUR1.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbAnlageUR1.Height = 184;
			this.gbAnlageUR1.Name = "gbAnlageUR1";
			this.gbAnlageUR1.TabStop = false;
			this.tb791Z007_1.Location = new System.Drawing.Point(148, 20);
			this.tb791Z007_1.Name = "tb791Z007_1";
			this.tb791Z007_1.Size = new System.Drawing.Size(120, 20);
			this.tb797Z009_1.Location = new System.Drawing.Point(148, 46);
			this.tb797Z009_1.Name = "tb797Z009_1";
			this.tb797Z009_1.Size = new System.Drawing.Size(120, 20);
			this.tb797Z009_2.Location = new System.Drawing.Point(288, 46);
			this.tb797Z009_2.Name = "tb797Z009_2";
			this.tb797Z009_2.Size = new System.Drawing.Size(120, 20);
			this.tb793Z010_1.Location = new System.Drawing.Point(148, 72);
			this.tb793Z010_1.Name = "tb793Z010_1";
			this.tb793Z010_1.Size = new System.Drawing.Size(120, 20);
			this.tb793Z010_2.Location = new System.Drawing.Point(288, 72);
			this.tb793Z010_2.Name = "tb793Z010_2";
			this.tb793Z010_2.Size = new System.Drawing.Size(120, 20);
			this.tb798Z011_1.Location = new System.Drawing.Point(148, 98);
			this.tb798Z011_1.Name = "tb798Z011_1";
			this.tb798Z011_1.Size = new System.Drawing.Size(120, 20);
			this.tb799Z011_2.Location = new System.Drawing.Point(288, 98);
			this.tb799Z011_2.Name = "tb799Z011_2";
			this.tb799Z011_2.Size = new System.Drawing.Size(120, 20);
			this.tb794Z012_1.Location = new System.Drawing.Point(148, 124);
			this.tb794Z012_1.Name = "tb794Z012_1";
			this.tb794Z012_1.Size = new System.Drawing.Size(120, 20);
			this.tb796Z012_2.Location = new System.Drawing.Point(288, 124);
			this.tb796Z012_2.Name = "tb796Z012_2";
			this.tb796Z012_2.Size = new System.Drawing.Size(120, 20);
			this.tbAURZ013_2.Location = new System.Drawing.Point(288, 150);
			this.tbAURZ013_2.Name = "tbAURZ013_2";
			this.tbAURZ013_2.Size = new System.Drawing.Size(120, 20);
			// 
			// gbAnlageUR2
			// 
			this.gbAnlageUR2.Controls.Add(this.tb742Z015_1);
			this.gbAnlageUR2.Controls.Add(this.tb743Z017_1);
			this.gbAnlageUR2.Controls.Add(this.tb743Z017_2);
			this.gbAnlageUR2.Controls.Add(this.tb746Z018_1);
			this.gbAnlageUR2.Controls.Add(this.tb746Z018_2);
			this.gbAnlageUR2.Controls.Add(this.tb747Z019_1);
			this.gbAnlageUR2.Controls.Add(this.tb748Z019_2);
			this.gbAnlageUR2.Controls.Add(this.tbBURZ020_2);
			this.gbAnlageUR2.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbAnlageUR2.Height = 158;
			this.gbAnlageUR2.Name = "gbAnlageUR2";
			this.gbAnlageUR2.TabStop = false;
			this.tb742Z015_1.Location = new System.Drawing.Point(148, 20);
			this.tb742Z015_1.Name = "tb742Z015_1";
			this.tb742Z015_1.Size = new System.Drawing.Size(120, 20);
			this.tb743Z017_1.Location = new System.Drawing.Point(148, 46);
			this.tb743Z017_1.Name = "tb743Z017_1";
			this.tb743Z017_1.Size = new System.Drawing.Size(120, 20);
			this.tb743Z017_2.Location = new System.Drawing.Point(288, 46);
			this.tb743Z017_2.Name = "tb743Z017_2";
			this.tb743Z017_2.Size = new System.Drawing.Size(120, 20);
			this.tb746Z018_1.Location = new System.Drawing.Point(148, 72);
			this.tb746Z018_1.Name = "tb746Z018_1";
			this.tb746Z018_1.Size = new System.Drawing.Size(120, 20);
			this.tb746Z018_2.Location = new System.Drawing.Point(288, 72);
			this.tb746Z018_2.Name = "tb746Z018_2";
			this.tb746Z018_2.Size = new System.Drawing.Size(120, 20);
			this.tb747Z019_1.Location = new System.Drawing.Point(148, 98);
			this.tb747Z019_1.Name = "tb747Z019_1";
			this.tb747Z019_1.Size = new System.Drawing.Size(120, 20);
			this.tb748Z019_2.Location = new System.Drawing.Point(288, 98);
			this.tb748Z019_2.Name = "tb748Z019_2";
			this.tb748Z019_2.Size = new System.Drawing.Size(120, 20);
			this.tbBURZ020_2.Location = new System.Drawing.Point(288, 124);
			this.tbBURZ020_2.Name = "tbBURZ020_2";
			this.tbBURZ020_2.Size = new System.Drawing.Size(120, 20);
			// 
			// gbAnlageUR3
			// 
			this.gbAnlageUR3.Controls.Add(this.tb871Z022_1);
			this.gbAnlageUR3.Controls.Add(this.tb872Z022_2);
			this.gbAnlageUR3.Controls.Add(this.tb873Z023_1);
			this.gbAnlageUR3.Controls.Add(this.tb874Z023_2);
			this.gbAnlageUR3.Controls.Add(this.tb875Z024_1);
			this.gbAnlageUR3.Controls.Add(this.tb876Z024_2);
			this.gbAnlageUR3.Controls.Add(this.tb877Z025_1);
			this.gbAnlageUR3.Controls.Add(this.tb878Z025_2);
			this.gbAnlageUR3.Controls.Add(this.tb883Z026_1);
			this.gbAnlageUR3.Controls.Add(this.tb884Z026_2);
			this.gbAnlageUR3.Controls.Add(this.tbCURZ027_2);
			this.gbAnlageUR3.Controls.Add(this.tbDURZ029_1);
			this.gbAnlageUR3.Controls.Add(this.tb852Z029_1);
			this.gbAnlageUR3.Controls.Add(this.tb852Z029_2);
			this.gbAnlageUR3.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbAnlageUR3.Height = 210;
			this.gbAnlageUR3.Name = "gbAnlageUR3";
			this.gbAnlageUR3.TabStop = false;
			this.tb871Z022_1.Location = new System.Drawing.Point(148, 20);
			this.tb871Z022_1.Name = "tb871Z022_1";
			this.tb871Z022_1.Size = new System.Drawing.Size(120, 20);
			this.tb872Z022_2.Location = new System.Drawing.Point(288, 20);
			this.tb872Z022_2.Name = "tb872Z022_2";
			this.tb872Z022_2.Size = new System.Drawing.Size(120, 20);
			this.tb873Z023_1.Location = new System.Drawing.Point(148, 46);
			this.tb873Z023_1.Name = "tb873Z023_1";
			this.tb873Z023_1.Size = new System.Drawing.Size(120, 20);
			this.tb874Z023_2.Location = new System.Drawing.Point(288, 46);
			this.tb874Z023_2.Name = "tb874Z023_2";
			this.tb874Z023_2.Size = new System.Drawing.Size(120, 20);
			this.tb875Z024_1.Location = new System.Drawing.Point(148, 72);
			this.tb875Z024_1.Name = "tb875Z024_1";
			this.tb875Z024_1.Size = new System.Drawing.Size(120, 20);
			this.tb876Z024_2.Location = new System.Drawing.Point(288, 72);
			this.tb876Z024_2.Name = "tb876Z024_2";
			this.tb876Z024_2.Size = new System.Drawing.Size(120, 20);
			this.tb877Z025_1.Location = new System.Drawing.Point(148, 98);
			this.tb877Z025_1.Name = "tb877Z025_1";
			this.tb877Z025_1.Size = new System.Drawing.Size(120, 20);
			this.tb878Z025_2.Location = new System.Drawing.Point(288, 98);
			this.tb878Z025_2.Name = "tb878Z025_2";
			this.tb878Z025_2.Size = new System.Drawing.Size(120, 20);
			this.tb883Z026_1.Location = new System.Drawing.Point(148, 124);
			this.tb883Z026_1.Name = "tb883Z026_1";
			this.tb883Z026_1.Size = new System.Drawing.Size(120, 20);
			this.tb884Z026_2.Location = new System.Drawing.Point(288, 124);
			this.tb884Z026_2.Name = "tb884Z026_2";
			this.tb884Z026_2.Size = new System.Drawing.Size(120, 20);
			this.tbCURZ027_2.Location = new System.Drawing.Point(288, 150);
			this.tbCURZ027_2.Name = "tbCURZ027_2";
			this.tbCURZ027_2.Size = new System.Drawing.Size(120, 20);
			this.tbDURZ029_1.Location = new System.Drawing.Point(148, 176);
			this.tbDURZ029_1.Name = "tbDURZ029_1";
			this.tbDURZ029_1.Size = new System.Drawing.Size(120, 20);
			this.tb852Z029_1.Location = new System.Drawing.Point(148, 176);
			this.tb852Z029_1.Name = "tb852Z029_1";
			this.tb852Z029_1.Size = new System.Drawing.Size(120, 20);
			this.tb852Z029_2.Location = new System.Drawing.Point(288, 176);
			this.tb852Z029_2.Name = "tb852Z029_2";
			this.tb852Z029_2.Size = new System.Drawing.Size(120, 20);
			// 
			// gbAnlageUR4
			// 
			this.gbAnlageUR4.Controls.Add(this.tb741Z033_1);
			this.gbAnlageUR4.Controls.Add(this.tb744Z034_1);
			this.gbAnlageUR4.Controls.Add(this.tb749Z035_1);
			this.gbAnlageUR4.Controls.Add(this.tbAURZ036_1);
			this.gbAnlageUR4.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbAnlageUR4.Height = 132;
			this.gbAnlageUR4.Name = "gbAnlageUR4";
			this.gbAnlageUR4.TabStop = false;
			this.tb741Z033_1.Location = new System.Drawing.Point(148, 20);
			this.tb741Z033_1.Name = "tb741Z033_1";
			this.tb741Z033_1.Size = new System.Drawing.Size(120, 20);
			this.tb744Z034_1.Location = new System.Drawing.Point(148, 46);
			this.tb744Z034_1.Name = "tb744Z034_1";
			this.tb744Z034_1.Size = new System.Drawing.Size(120, 20);
			this.tb749Z035_1.Location = new System.Drawing.Point(148, 72);
			this.tb749Z035_1.Name = "tb749Z035_1";
			this.tb749Z035_1.Size = new System.Drawing.Size(120, 20);
			this.tbAURZ036_1.Location = new System.Drawing.Point(148, 98);
			this.tbAURZ036_1.Name = "tbAURZ036_1";
			this.tbAURZ036_1.Size = new System.Drawing.Size(120, 20);
			// 
			// gbAnlageUR5
			// 
			this.gbAnlageUR5.Controls.Add(this.tbAURZ038_1);
			this.gbAnlageUR5.Controls.Add(this.tbParZ039_0);
			this.gbAnlageUR5.Controls.Add(this.tbAURZ039_1);
			this.gbAnlageUR5.Controls.Add(this.tbAURZ040_1);
			this.gbAnlageUR5.Controls.Add(this.tbAURZ041_1);
			this.gbAnlageUR5.Controls.Add(this.tb237Z042_1);
			this.gbAnlageUR5.Controls.Add(this.tb286Z044_1);
			this.gbAnlageUR5.Controls.Add(this.tbParZ045_0);
			this.gbAnlageUR5.Controls.Add(this.tb287Z045_1);
			this.gbAnlageUR5.Controls.Add(this.tbAURZ046_1);
			this.gbAnlageUR5.Controls.Add(this.tbParZ048_0);
			this.gbAnlageUR5.Controls.Add(this.tbAURZ048_1);
			this.gbAnlageUR5.Controls.Add(this.tbParZ049_0);
			this.gbAnlageUR5.Controls.Add(this.tbAURZ049_1);
			this.gbAnlageUR5.Controls.Add(this.tb240Z050_1);
			this.gbAnlageUR5.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbAnlageUR5.Height = 314;
			this.gbAnlageUR5.Name = "gbAnlageUR5";
			this.gbAnlageUR5.TabStop = false;
			this.tbAURZ038_1.Location = new System.Drawing.Point(148, 20);
			this.tbAURZ038_1.Name = "tbAURZ038_1";
			this.tbAURZ038_1.Size = new System.Drawing.Size(120, 20);
			this.tbParZ039_0.Location = new System.Drawing.Point(8, 46);
			this.tbParZ039_0.Name = "tbParZ039_0";
			this.tbParZ039_0.Size = new System.Drawing.Size(120, 20);
			this.tbAURZ039_1.Location = new System.Drawing.Point(148, 46);
			this.tbAURZ039_1.Name = "tbAURZ039_1";
			this.tbAURZ039_1.Size = new System.Drawing.Size(120, 20);
			this.tbAURZ040_1.Location = new System.Drawing.Point(148, 72);
			this.tbAURZ040_1.Name = "tbAURZ040_1";
			this.tbAURZ040_1.Size = new System.Drawing.Size(120, 20);
			this.tbAURZ041_1.Location = new System.Drawing.Point(148, 98);
			this.tbAURZ041_1.Name = "tbAURZ041_1";
			this.tbAURZ041_1.Size = new System.Drawing.Size(120, 20);
			this.tb237Z042_1.Location = new System.Drawing.Point(148, 124);
			this.tb237Z042_1.Name = "tb237Z042_1";
			this.tb237Z042_1.Size = new System.Drawing.Size(120, 20);
			this.tb286Z044_1.Location = new System.Drawing.Point(148, 150);
			this.tb286Z044_1.Name = "tb286Z044_1";
			this.tb286Z044_1.Size = new System.Drawing.Size(120, 20);
			this.tbParZ045_0.Location = new System.Drawing.Point(8, 176);
			this.tbParZ045_0.Name = "tbParZ045_0";
			this.tbParZ045_0.Size = new System.Drawing.Size(120, 20);
			this.tb287Z045_1.Location = new System.Drawing.Point(148, 176);
			this.tb287Z045_1.Name = "tb287Z045_1";
			this.tb287Z045_1.Size = new System.Drawing.Size(120, 20);
			this.tbAURZ046_1.Location = new System.Drawing.Point(148, 202);
			this.tbAURZ046_1.Name = "tbAURZ046_1";
			this.tbAURZ046_1.Size = new System.Drawing.Size(120, 20);
			this.tbParZ048_0.Location = new System.Drawing.Point(8, 228);
			this.tbParZ048_0.Name = "tbParZ048_0";
			this.tbParZ048_0.Size = new System.Drawing.Size(120, 20);
			this.tbAURZ048_1.Location = new System.Drawing.Point(148, 228);
			this.tbAURZ048_1.Name = "tbAURZ048_1";
			this.tbAURZ048_1.Size = new System.Drawing.Size(120, 20);
			this.tbParZ049_0.Location = new System.Drawing.Point(8, 254);
			this.tbParZ049_0.Name = "tbParZ049_0";
			this.tbParZ049_0.Size = new System.Drawing.Size(120, 20);
			this.tbAURZ049_1.Location = new System.Drawing.Point(148, 254);
			this.tbAURZ049_1.Name = "tbAURZ049_1";
			this.tbAURZ049_1.Size = new System.Drawing.Size(120, 20);
			this.tb240Z050_1.Location = new System.Drawing.Point(148, 280);
			this.tb240Z050_1.Name = "tb240Z050_1";
			this.tb240Z050_1.Size = new System.Drawing.Size(120, 20);
			// 
			// gbAnlageUR6
			// 
			this.gbAnlageUR6.Controls.Add(this.tb000Z052_1);
			this.gbAnlageUR6.Controls.Add(this.tb209Z053_1);
			this.gbAnlageUR6.Controls.Add(this.tb208Z055_1);
			this.gbAnlageUR6.Controls.Add(this.tb206Z056_1);
			this.gbAnlageUR6.Controls.Add(this.tb207Z057_1);
			this.gbAnlageUR6.Controls.Add(this.tb205Z058_1);
			this.gbAnlageUR6.Controls.Add(this.tb204Z059_1);
			this.gbAnlageUR6.Controls.Add(this.tb208Z060_1);
			this.gbAnlageUR6.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbAnlageUR6.Height = 236;
			this.gbAnlageUR6.Name = "gbAnlageUR6";
			this.gbAnlageUR6.TabStop = false;
			this.tb000Z052_1.Location = new System.Drawing.Point(148, 20);
			this.tb000Z052_1.Name = "tb000Z052_1";
			this.tb000Z052_1.Size = new System.Drawing.Size(120, 20);
			this.tb209Z053_1.Location = new System.Drawing.Point(148, 46);
			this.tb209Z053_1.Name = "tb209Z053_1";
			this.tb209Z053_1.Size = new System.Drawing.Size(120, 20);
			this.tb208Z055_1.Location = new System.Drawing.Point(148, 72);
			this.tb208Z055_1.Name = "tb208Z055_1";
			this.tb208Z055_1.Size = new System.Drawing.Size(120, 20);
			this.tb206Z056_1.Location = new System.Drawing.Point(148, 98);
			this.tb206Z056_1.Name = "tb206Z056_1";
			this.tb206Z056_1.Size = new System.Drawing.Size(120, 20);
			this.tb207Z057_1.Location = new System.Drawing.Point(148, 124);
			this.tb207Z057_1.Name = "tb207Z057_1";
			this.tb207Z057_1.Size = new System.Drawing.Size(120, 20);
			this.tb205Z058_1.Location = new System.Drawing.Point(148, 150);
			this.tb205Z058_1.Name = "tb205Z058_1";
			this.tb205Z058_1.Size = new System.Drawing.Size(120, 20);
			this.tb204Z059_1.Location = new System.Drawing.Point(148, 176);
			this.tb204Z059_1.Name = "tb204Z059_1";
			this.tb204Z059_1.Size = new System.Drawing.Size(120, 20);
			this.tb208Z060_1.Location = new System.Drawing.Point(148, 202);
			this.tb208Z060_1.Name = "tb208Z060_1";
			this.tb208Z060_1.Size = new System.Drawing.Size(120, 20);
			// 
			// UStErklärungFormular
			// 
			this.ClientSize = new System.Drawing.Size(900, 560);
			this.Controls.Add(this.tcFormular);
			this.Name = "UStErklärungFormular";
			this.Text = "Umsatzsteuererklärung";
			this.tabUStErklärung.ResumeLayout(false);
			this.tcFormular.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
