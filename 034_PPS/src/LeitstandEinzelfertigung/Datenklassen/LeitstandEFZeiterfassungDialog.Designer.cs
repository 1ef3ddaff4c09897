namespace LeitstandEinzelfertigung.Datenklassen
{
	partial class LeitstandEFZeiterfassungDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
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
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.tbArtNum = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.dtSummeStartSoll = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.tbRüstSummeSoll = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBearbeitenSummeNettoSoll = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtSummeEndeSoll = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.tbBearbeitenSummeSoll = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.dtSummeStart = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.tbRüstSumme = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBearbeitenSummeNetto = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtSummeEnde = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.tbBearbeitenSumme = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.labelÜberschreitet = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lvNettoZeit = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chMonat = new System.Windows.Forms.ColumnHeader();
			this.chBrutto = new System.Windows.Forms.ColumnHeader();
			this.chNetto = new System.Windows.Forms.ColumnHeader();
			this.chManuell = new System.Windows.Forms.ColumnHeader();
			this.chIstTyp = new System.Windows.Forms.ColumnHeader();
			this.rbNettoEingeben = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbNettoBerechnen = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.tbNettoZeit = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ucNettoZeit = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.tbArt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.lv = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chBeginn = new System.Windows.Forms.ColumnHeader();
			this.chEnde = new System.Windows.Forms.ColumnHeader();
			this.chDauer = new System.Windows.Forms.ColumnHeader();
			this.chArbeiter = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.gbAuswahl = new System.Windows.Forms.GroupBox();
			this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucMitarbeiter = new PPS.RessourcenPicker();
			this.cbLäuft = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.dtStart = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.tbDauer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtEnde = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.labelDefault = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.labelArbeitskraft = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbRüstSummeNetto = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbRüstSummeNettoSoll = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.gbAuswahl.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox
			// 
			this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox.Controls.Add(this.tbArtNum);
			this.groupBox.Controls.Add(this.zephirLabel2);
			this.groupBox.Controls.Add(this.groupBox3);
			this.groupBox.Controls.Add(this.groupBox1);
			this.groupBox.Controls.Add(this.groupBox2);
			this.groupBox.Controls.Add(this.tbArt);
			this.groupBox.Controls.Add(this.lv);
			this.groupBox.Controls.Add(this.gbAuswahl);
			this.groupBox.Location = new System.Drawing.Point(2, 0);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(759, 439);
			this.groupBox.TabIndex = 1001;
			this.groupBox.TabStop = false;
			// 
			// tbArtNum
			// 
			this.tbArtNum.BackColor = System.Drawing.Color.Beige;
			this.tbArtNum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbArtNum.Location = new System.Drawing.Point(580, 16);
			this.tbArtNum.Name = "tbArtNum";
			this.tbArtNum.Protected = true;
			this.tbArtNum.ReadOnly = true;
			this.tbArtNum.Size = new System.Drawing.Size(44, 21);
			this.tbArtNum.TabIndex = 1261;
			this.tbArtNum.TabStop = false;
			this.toolTip.SetToolTip(this.tbArtNum, "Fertigungsauftrag oder -angebot");
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.AutoSize = true;
			this.zephirLabel2.Location = new System.Drawing.Point(532, 17);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(40, 15);
			this.zephirLabel2.TabIndex = 1260;
			this.zephirLabel2.Text = "Artikel";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.tbRüstSummeNettoSoll);
			this.groupBox3.Controls.Add(this.zephirLabel15);
			this.groupBox3.Controls.Add(this.dtSummeStartSoll);
			this.groupBox3.Controls.Add(this.tbRüstSummeSoll);
			this.groupBox3.Controls.Add(this.zephirLabel10);
			this.groupBox3.Controls.Add(this.zephirLabel11);
			this.groupBox3.Controls.Add(this.tbBearbeitenSummeNettoSoll);
			this.groupBox3.Controls.Add(this.zephirLabel12);
			this.groupBox3.Controls.Add(this.zephirLabel13);
			this.groupBox3.Controls.Add(this.zephirLabel14);
			this.groupBox3.Controls.Add(this.dtSummeEndeSoll);
			this.groupBox3.Controls.Add(this.tbBearbeitenSummeSoll);
			this.groupBox3.Location = new System.Drawing.Point(528, 44);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(224, 191);
			this.groupBox3.TabIndex = 1259;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Sollzeit";
			// 
			// dtSummeStartSoll
			// 
			this.dtSummeStartSoll.Algorithmus = 0;
			this.dtSummeStartSoll.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtSummeStartSoll.LeftAllign = false;
			this.dtSummeStartSoll.Location = new System.Drawing.Point(96, 19);
			this.dtSummeStartSoll.MaxDate = new System.DateTime(2999, 12, 31, 23, 59, 0, 0);
			this.dtSummeStartSoll.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtSummeStartSoll.Name = "dtSummeStartSoll";
			this.dtSummeStartSoll.Protected = true;
			this.dtSummeStartSoll.Size = new System.Drawing.Size(120, 24);
			this.dtSummeStartSoll.TabIndex = 1245;
			this.dtSummeStartSoll.TabStop = false;
			this.dtSummeStartSoll.TopAllign = false;
			// 
			// tbRüstSummeSoll
			// 
			this.tbRüstSummeSoll.BackColor = System.Drawing.Color.Beige;
			this.tbRüstSummeSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbRüstSummeSoll.Location = new System.Drawing.Point(96, 75);
			this.tbRüstSummeSoll.Name = "tbRüstSummeSoll";
			this.tbRüstSummeSoll.Protected = true;
			this.tbRüstSummeSoll.ReadOnly = true;
			this.tbRüstSummeSoll.Size = new System.Drawing.Size(120, 21);
			this.tbRüstSummeSoll.TabIndex = 1250;
			this.tbRüstSummeSoll.TabStop = false;
			this.toolTip.SetToolTip(this.tbRüstSummeSoll, "Fertigungsauftrag oder -angebot");
			// 
			// zephirLabel10
			// 
			this.zephirLabel10.AutoSize = true;
			this.zephirLabel10.Location = new System.Drawing.Point(12, 20);
			this.zephirLabel10.Name = "zephirLabel10";
			this.zephirLabel10.Size = new System.Drawing.Size(46, 15);
			this.zephirLabel10.TabIndex = 1246;
			this.zephirLabel10.Text = "Beginn";
			this.zephirLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel11
			// 
			this.zephirLabel11.AutoSize = true;
			this.zephirLabel11.Location = new System.Drawing.Point(12, 76);
			this.zephirLabel11.Name = "zephirLabel11";
			this.zephirLabel11.Size = new System.Drawing.Size(70, 15);
			this.zephirLabel11.TabIndex = 1249;
			this.zephirLabel11.Text = "Rüst. brutto";
			this.zephirLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBearbeitenSummeNettoSoll
			// 
			this.tbBearbeitenSummeNettoSoll.BackColor = System.Drawing.Color.Beige;
			this.tbBearbeitenSummeNettoSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeitenSummeNettoSoll.Location = new System.Drawing.Point(96, 159);
			this.tbBearbeitenSummeNettoSoll.Name = "tbBearbeitenSummeNettoSoll";
			this.tbBearbeitenSummeNettoSoll.Protected = true;
			this.tbBearbeitenSummeNettoSoll.ReadOnly = true;
			this.tbBearbeitenSummeNettoSoll.Size = new System.Drawing.Size(120, 21);
			this.tbBearbeitenSummeNettoSoll.TabIndex = 1257;
			this.tbBearbeitenSummeNettoSoll.TabStop = false;
			this.toolTip.SetToolTip(this.tbBearbeitenSummeNettoSoll, "Fertigungsauftrag oder -angebot");
			// 
			// zephirLabel12
			// 
			this.zephirLabel12.AutoSize = true;
			this.zephirLabel12.Location = new System.Drawing.Point(12, 132);
			this.zephirLabel12.Name = "zephirLabel12";
			this.zephirLabel12.Size = new System.Drawing.Size(77, 15);
			this.zephirLabel12.TabIndex = 1251;
			this.zephirLabel12.Text = "Bearb. brutto";
			this.zephirLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel13
			// 
			this.zephirLabel13.AutoSize = true;
			this.zephirLabel13.Location = new System.Drawing.Point(12, 48);
			this.zephirLabel13.Name = "zephirLabel13";
			this.zephirLabel13.Size = new System.Drawing.Size(36, 15);
			this.zephirLabel13.TabIndex = 1248;
			this.zephirLabel13.Text = "Ende";
			this.zephirLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel14
			// 
			this.zephirLabel14.AutoSize = true;
			this.zephirLabel14.Location = new System.Drawing.Point(12, 160);
			this.zephirLabel14.Name = "zephirLabel14";
			this.zephirLabel14.Size = new System.Drawing.Size(73, 15);
			this.zephirLabel14.TabIndex = 1256;
			this.zephirLabel14.Text = "Bearb. netto";
			this.zephirLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtSummeEndeSoll
			// 
			this.dtSummeEndeSoll.Algorithmus = 0;
			this.dtSummeEndeSoll.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtSummeEndeSoll.LeftAllign = false;
			this.dtSummeEndeSoll.Location = new System.Drawing.Point(96, 47);
			this.dtSummeEndeSoll.MaxDate = new System.DateTime(2999, 12, 31, 23, 59, 0, 0);
			this.dtSummeEndeSoll.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtSummeEndeSoll.Name = "dtSummeEndeSoll";
			this.dtSummeEndeSoll.Protected = true;
			this.dtSummeEndeSoll.Size = new System.Drawing.Size(120, 24);
			this.dtSummeEndeSoll.TabIndex = 1247;
			this.dtSummeEndeSoll.TabStop = false;
			this.dtSummeEndeSoll.TopAllign = false;
			// 
			// tbBearbeitenSummeSoll
			// 
			this.tbBearbeitenSummeSoll.BackColor = System.Drawing.Color.Beige;
			this.tbBearbeitenSummeSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeitenSummeSoll.Location = new System.Drawing.Point(96, 131);
			this.tbBearbeitenSummeSoll.Name = "tbBearbeitenSummeSoll";
			this.tbBearbeitenSummeSoll.Protected = true;
			this.tbBearbeitenSummeSoll.ReadOnly = true;
			this.tbBearbeitenSummeSoll.Size = new System.Drawing.Size(120, 21);
			this.tbBearbeitenSummeSoll.TabIndex = 1252;
			this.tbBearbeitenSummeSoll.TabStop = false;
			this.toolTip.SetToolTip(this.tbBearbeitenSummeSoll, "Fertigungsauftrag oder -angebot");
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbRüstSummeNetto);
			this.groupBox1.Controls.Add(this.zephirLabel8);
			this.groupBox1.Controls.Add(this.dtSummeStart);
			this.groupBox1.Controls.Add(this.tbRüstSumme);
			this.groupBox1.Controls.Add(this.zephirLabel3);
			this.groupBox1.Controls.Add(this.zephirLabel4);
			this.groupBox1.Controls.Add(this.tbBearbeitenSummeNetto);
			this.groupBox1.Controls.Add(this.zephirLabel6);
			this.groupBox1.Controls.Add(this.zephirLabel5);
			this.groupBox1.Controls.Add(this.zephirLabel9);
			this.groupBox1.Controls.Add(this.dtSummeEnde);
			this.groupBox1.Controls.Add(this.tbBearbeitenSumme);
			this.groupBox1.Location = new System.Drawing.Point(528, 240);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(224, 191);
			this.groupBox1.TabIndex = 1258;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Istzeit";
			// 
			// dtSummeStart
			// 
			this.dtSummeStart.Algorithmus = 0;
			this.dtSummeStart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtSummeStart.LeftAllign = false;
			this.dtSummeStart.Location = new System.Drawing.Point(96, 19);
			this.dtSummeStart.MaxDate = new System.DateTime(2999, 12, 31, 23, 59, 0, 0);
			this.dtSummeStart.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtSummeStart.Name = "dtSummeStart";
			this.dtSummeStart.Protected = true;
			this.dtSummeStart.Size = new System.Drawing.Size(120, 24);
			this.dtSummeStart.TabIndex = 1245;
			this.dtSummeStart.TabStop = false;
			this.dtSummeStart.TopAllign = false;
			// 
			// tbRüstSumme
			// 
			this.tbRüstSumme.BackColor = System.Drawing.Color.Beige;
			this.tbRüstSumme.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbRüstSumme.Location = new System.Drawing.Point(96, 75);
			this.tbRüstSumme.Name = "tbRüstSumme";
			this.tbRüstSumme.Protected = true;
			this.tbRüstSumme.ReadOnly = true;
			this.tbRüstSumme.Size = new System.Drawing.Size(120, 21);
			this.tbRüstSumme.TabIndex = 1250;
			this.tbRüstSumme.TabStop = false;
			this.toolTip.SetToolTip(this.tbRüstSumme, "Fertigungsauftrag oder -angebot");
			// 
			// zephirLabel3
			// 
			this.zephirLabel3.AutoSize = true;
			this.zephirLabel3.Location = new System.Drawing.Point(12, 20);
			this.zephirLabel3.Name = "zephirLabel3";
			this.zephirLabel3.Size = new System.Drawing.Size(46, 15);
			this.zephirLabel3.TabIndex = 1246;
			this.zephirLabel3.Text = "Beginn";
			this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel4
			// 
			this.zephirLabel4.AutoSize = true;
			this.zephirLabel4.Location = new System.Drawing.Point(12, 76);
			this.zephirLabel4.Name = "zephirLabel4";
			this.zephirLabel4.Size = new System.Drawing.Size(70, 15);
			this.zephirLabel4.TabIndex = 1249;
			this.zephirLabel4.Text = "Rüst. brutto";
			this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBearbeitenSummeNetto
			// 
			this.tbBearbeitenSummeNetto.BackColor = System.Drawing.Color.Beige;
			this.tbBearbeitenSummeNetto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeitenSummeNetto.Location = new System.Drawing.Point(96, 159);
			this.tbBearbeitenSummeNetto.Name = "tbBearbeitenSummeNetto";
			this.tbBearbeitenSummeNetto.Protected = true;
			this.tbBearbeitenSummeNetto.ReadOnly = true;
			this.tbBearbeitenSummeNetto.Size = new System.Drawing.Size(120, 21);
			this.tbBearbeitenSummeNetto.TabIndex = 1257;
			this.tbBearbeitenSummeNetto.TabStop = false;
			this.toolTip.SetToolTip(this.tbBearbeitenSummeNetto, "Fertigungsauftrag oder -angebot");
			// 
			// zephirLabel6
			// 
			this.zephirLabel6.AutoSize = true;
			this.zephirLabel6.Location = new System.Drawing.Point(12, 132);
			this.zephirLabel6.Name = "zephirLabel6";
			this.zephirLabel6.Size = new System.Drawing.Size(77, 15);
			this.zephirLabel6.TabIndex = 1251;
			this.zephirLabel6.Text = "Bearb. brutto";
			this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel5
			// 
			this.zephirLabel5.AutoSize = true;
			this.zephirLabel5.Location = new System.Drawing.Point(12, 48);
			this.zephirLabel5.Name = "zephirLabel5";
			this.zephirLabel5.Size = new System.Drawing.Size(36, 15);
			this.zephirLabel5.TabIndex = 1248;
			this.zephirLabel5.Text = "Ende";
			this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel9
			// 
			this.zephirLabel9.AutoSize = true;
			this.zephirLabel9.Location = new System.Drawing.Point(12, 160);
			this.zephirLabel9.Name = "zephirLabel9";
			this.zephirLabel9.Size = new System.Drawing.Size(73, 15);
			this.zephirLabel9.TabIndex = 1256;
			this.zephirLabel9.Text = "Bearb. netto";
			this.zephirLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtSummeEnde
			// 
			this.dtSummeEnde.Algorithmus = 0;
			this.dtSummeEnde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtSummeEnde.LeftAllign = false;
			this.dtSummeEnde.Location = new System.Drawing.Point(96, 47);
			this.dtSummeEnde.MaxDate = new System.DateTime(2999, 12, 31, 23, 59, 0, 0);
			this.dtSummeEnde.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtSummeEnde.Name = "dtSummeEnde";
			this.dtSummeEnde.Protected = true;
			this.dtSummeEnde.Size = new System.Drawing.Size(120, 24);
			this.dtSummeEnde.TabIndex = 1247;
			this.dtSummeEnde.TabStop = false;
			this.dtSummeEnde.TopAllign = false;
			// 
			// tbBearbeitenSumme
			// 
			this.tbBearbeitenSumme.BackColor = System.Drawing.Color.Beige;
			this.tbBearbeitenSumme.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeitenSumme.Location = new System.Drawing.Point(96, 131);
			this.tbBearbeitenSumme.Name = "tbBearbeitenSumme";
			this.tbBearbeitenSumme.Protected = true;
			this.tbBearbeitenSumme.ReadOnly = true;
			this.tbBearbeitenSumme.Size = new System.Drawing.Size(120, 21);
			this.tbBearbeitenSumme.TabIndex = 1252;
			this.tbBearbeitenSumme.TabStop = false;
			this.toolTip.SetToolTip(this.tbBearbeitenSumme, "Fertigungsauftrag oder -angebot");
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.labelÜberschreitet);
			this.groupBox2.Controls.Add(this.lvNettoZeit);
			this.groupBox2.Controls.Add(this.rbNettoEingeben);
			this.groupBox2.Controls.Add(this.rbNettoBerechnen);
			this.groupBox2.Controls.Add(this.tbNettoZeit);
			this.groupBox2.Controls.Add(this.ucNettoZeit);
			this.groupBox2.Location = new System.Drawing.Point(8, 255);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(516, 176);
			this.groupBox2.TabIndex = 9;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Nettozeit nach Monaten";
			// 
			// labelÜberschreitet
			// 
			this.labelÜberschreitet.AutoSize = true;
			this.labelÜberschreitet.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelÜberschreitet.ForeColor = System.Drawing.Color.Red;
			this.labelÜberschreitet.Location = new System.Drawing.Point(220, 43);
			this.labelÜberschreitet.Name = "labelÜberschreitet";
			this.labelÜberschreitet.Size = new System.Drawing.Size(198, 15);
			this.labelÜberschreitet.TabIndex = 1267;
			this.labelÜberschreitet.Text = "Nettozeit überschreitet Bruttozeit.";
			this.labelÜberschreitet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelÜberschreitet.Visible = false;
			// 
			// lvNettoZeit
			// 
			this.lvNettoZeit.AllowColumnReorder = true;
			this.lvNettoZeit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.lvNettoZeit.BackColor = System.Drawing.SystemColors.Window;
			this.lvNettoZeit.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMonat,
            this.chBrutto,
            this.chNetto,
            this.chManuell,
            this.chIstTyp});
			this.lvNettoZeit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvNettoZeit.FullRowSelect = true;
			this.lvNettoZeit.GridLines = true;
			this.lvNettoZeit.HideSelection = false;
			this.lvNettoZeit.Location = new System.Drawing.Point(8, 64);
			this.lvNettoZeit.Name = "lvNettoZeit";
			this.lvNettoZeit.Protected = false;
			this.lvNettoZeit.Size = new System.Drawing.Size(500, 104);
			this.lvNettoZeit.TabIndex = 13;
			this.lvNettoZeit.UseCompatibleStateImageBehavior = false;
			this.lvNettoZeit.View = System.Windows.Forms.View.Details;
			this.lvNettoZeit.SelectedIndexChanged += new System.EventHandler(this.lvNettoZeit_SelectedIndexChanged);
			// 
			// chMonat
			// 
			this.chMonat.Text = "Monat";
			this.chMonat.Width = 90;
			// 
			// chBrutto
			// 
			this.chBrutto.Text = "Bruttozeit";
			this.chBrutto.Width = 109;
			// 
			// chNetto
			// 
			this.chNetto.Text = "Nettozeit";
			this.chNetto.Width = 122;
			// 
			// chManuell
			// 
			this.chManuell.Text = "Art";
			this.chManuell.Width = 90;
			// 
			// chIstTyp
			// 
			this.chIstTyp.Text = "Typ";
			// 
			// rbNettoEingeben
			// 
			this.rbNettoEingeben.AutoSize = true;
			this.rbNettoEingeben.Location = new System.Drawing.Point(8, 40);
			this.rbNettoEingeben.Name = "rbNettoEingeben";
			this.rbNettoEingeben.Protected = true;
			this.rbNettoEingeben.Size = new System.Drawing.Size(175, 19);
			this.rbNettoEingeben.TabIndex = 11;
			this.rbNettoEingeben.Text = "Nettozeit manuell eingeben";
			this.rbNettoEingeben.UseVisualStyleBackColor = true;
			this.rbNettoEingeben.CheckedChanged += new System.EventHandler(this.rbNettoEingeben_CheckedChanged);
			// 
			// rbNettoBerechnen
			// 
			this.rbNettoBerechnen.AutoSize = true;
			this.rbNettoBerechnen.Checked = true;
			this.rbNettoBerechnen.Location = new System.Drawing.Point(8, 20);
			this.rbNettoBerechnen.Name = "rbNettoBerechnen";
			this.rbNettoBerechnen.Protected = true;
			this.rbNettoBerechnen.Size = new System.Drawing.Size(138, 19);
			this.rbNettoBerechnen.TabIndex = 10;
			this.rbNettoBerechnen.TabStop = true;
			this.rbNettoBerechnen.Text = "Nettozeit abschätzen";
			this.rbNettoBerechnen.UseVisualStyleBackColor = true;
			this.rbNettoBerechnen.CheckedChanged += new System.EventHandler(this.rbNettoBerechnen_CheckedChanged);
			// 
			// tbNettoZeit
			// 
			this.tbNettoZeit.BackColor = System.Drawing.Color.Beige;
			this.tbNettoZeit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNettoZeit.Location = new System.Drawing.Point(356, 16);
			this.tbNettoZeit.Name = "tbNettoZeit";
			this.tbNettoZeit.Protected = true;
			this.tbNettoZeit.ReadOnly = true;
			this.tbNettoZeit.Size = new System.Drawing.Size(152, 21);
			this.tbNettoZeit.TabIndex = 1259;
			this.tbNettoZeit.TabStop = false;
			this.toolTip.SetToolTip(this.tbNettoZeit, "Fertigungsauftrag oder -angebot");
			// 
			// ucNettoZeit
			// 
			this.ucNettoZeit.ComboboxProtected = true;
			this.ucNettoZeit.EinheitenListe = null;
			this.ucNettoZeit.Location = new System.Drawing.Point(220, 15);
			this.ucNettoZeit.Name = "ucNettoZeit";
			this.ucNettoZeit.Protected = true;
			this.ucNettoZeit.Size = new System.Drawing.Size(136, 24);
			this.ucNettoZeit.TabIndex = 12;
			this.ucNettoZeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucNettoZeit.TextboxProtected = true;
			this.ucNettoZeit.TextboxProtectedSperre = false;
			this.ucNettoZeit.Leave += new System.EventHandler(this.ucNettoZeit_Leave);
			// 
			// tbArt
			// 
			this.tbArt.BackColor = System.Drawing.Color.Beige;
			this.tbArt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbArt.Location = new System.Drawing.Point(624, 16);
			this.tbArt.Name = "tbArt";
			this.tbArt.Protected = true;
			this.tbArt.ReadOnly = true;
			this.tbArt.Size = new System.Drawing.Size(128, 21);
			this.tbArt.TabIndex = 1255;
			this.tbArt.TabStop = false;
			this.toolTip.SetToolTip(this.tbArt, "Fertigungsauftrag oder -angebot");
			// 
			// lv
			// 
			this.lv.AllowColumnReorder = true;
			this.lv.BackColor = System.Drawing.SystemColors.Window;
			this.lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBeginn,
            this.chEnde,
            this.chDauer,
            this.chArbeiter,
            this.chTyp});
			this.lv.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lv.FullRowSelect = true;
			this.lv.GridLines = true;
			this.lv.HideSelection = false;
			this.lv.Location = new System.Drawing.Point(8, 16);
			this.lv.Name = "lv";
			this.lv.Protected = false;
			this.lv.Size = new System.Drawing.Size(516, 143);
			this.lv.TabIndex = 1;
			this.lv.UseCompatibleStateImageBehavior = false;
			this.lv.View = System.Windows.Forms.View.Details;
			this.lv.SelectedIndexChanged += new System.EventHandler(this.lv_SelectedIndexChanged);
			// 
			// chBeginn
			// 
			this.chBeginn.Text = "Beginn";
			this.chBeginn.Width = 115;
			// 
			// chEnde
			// 
			this.chEnde.Text = "Ende";
			this.chEnde.Width = 116;
			// 
			// chDauer
			// 
			this.chDauer.Text = "Dauer";
			this.chDauer.Width = 113;
			// 
			// chArbeiter
			// 
			this.chArbeiter.Text = "Arbeitskraft";
			this.chArbeiter.Width = 129;
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ";
			this.chTyp.Width = 100;
			// 
			// gbAuswahl
			// 
			this.gbAuswahl.Controls.Add(this.zephirLabel7);
			this.gbAuswahl.Controls.Add(this.ucMitarbeiter);
			this.gbAuswahl.Controls.Add(this.cbLäuft);
			this.gbAuswahl.Controls.Add(this.dtStart);
			this.gbAuswahl.Controls.Add(this.tbDauer);
			this.gbAuswahl.Controls.Add(this.label1);
			this.gbAuswahl.Controls.Add(this.zephirLabel1);
			this.gbAuswahl.Controls.Add(this.dtEnde);
			this.gbAuswahl.Controls.Add(this.label2);
			this.gbAuswahl.Location = new System.Drawing.Point(8, 159);
			this.gbAuswahl.Name = "gbAuswahl";
			this.gbAuswahl.Size = new System.Drawing.Size(516, 96);
			this.gbAuswahl.TabIndex = 2;
			this.gbAuswahl.TabStop = false;
			this.gbAuswahl.Text = "ausgewählter Eintrag";
			// 
			// zephirLabel7
			// 
			this.zephirLabel7.AutoSize = true;
			this.zephirLabel7.Location = new System.Drawing.Point(8, 69);
			this.zephirLabel7.Name = "zephirLabel7";
			this.zephirLabel7.Size = new System.Drawing.Size(68, 15);
			this.zephirLabel7.TabIndex = 1253;
			this.zephirLabel7.Text = "Arbeitskraft";
			this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucMitarbeiter
			// 
			this.ucMitarbeiter.Location = new System.Drawing.Point(92, 68);
			this.ucMitarbeiter.Name = "ucMitarbeiter";
			this.ucMitarbeiter.Protected = true;
			this.ucMitarbeiter.Ressource = null;
			this.ucMitarbeiter.RessourcenNummer = "";
			this.ucMitarbeiter.Size = new System.Drawing.Size(416, 22);
			this.ucMitarbeiter.TabIndex = 5;
			this.ucMitarbeiter.TabStop = false;
			this.ucMitarbeiter.Typ = WindowsControlLibrary.Strukturen.StrukturTyp.allgemein;
			this.ucMitarbeiter.AuswahlGeändert += new System.EventHandler(this.ucMitarbeiter_AuswahlGeändert);
			// 
			// cbLäuft
			// 
			this.cbLäuft.AutoSize = true;
			this.cbLäuft.Location = new System.Drawing.Point(360, 46);
			this.cbLäuft.Name = "cbLäuft";
			this.cbLäuft.Protected = true;
			this.cbLäuft.Size = new System.Drawing.Size(128, 19);
			this.cbLäuft.TabIndex = 7;
			this.cbLäuft.TabStop = false;
			this.cbLäuft.Text = "Zeiterfassung läuft";
			this.cbLäuft.UseVisualStyleBackColor = true;
			this.cbLäuft.CheckedChanged += new System.EventHandler(this.cbLäuft_CheckedChanged);
			// 
			// dtStart
			// 
			this.dtStart.Algorithmus = 0;
			this.dtStart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtStart.LeftAllign = false;
			this.dtStart.Location = new System.Drawing.Point(92, 20);
			this.dtStart.MaxDate = new System.DateTime(2999, 12, 31, 23, 59, 0, 0);
			this.dtStart.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtStart.Name = "dtStart";
			this.dtStart.Protected = true;
			this.dtStart.Size = new System.Drawing.Size(120, 24);
			this.dtStart.TabIndex = 3;
			this.dtStart.TabStop = false;
			this.dtStart.TopAllign = false;
			this.dtStart.Leave += new System.EventHandler(this.dtStart_Leave);
			// 
			// tbDauer
			// 
			this.tbDauer.BackColor = System.Drawing.Color.Beige;
			this.tbDauer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDauer.Location = new System.Drawing.Point(360, 20);
			this.tbDauer.Name = "tbDauer";
			this.tbDauer.Protected = true;
			this.tbDauer.ReadOnly = true;
			this.tbDauer.Size = new System.Drawing.Size(148, 21);
			this.tbDauer.TabIndex = 6;
			this.tbDauer.TabStop = false;
			this.toolTip.SetToolTip(this.tbDauer, "Fertigungsauftrag oder -angebot");
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 21);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(46, 15);
			this.label1.TabIndex = 1246;
			this.label1.Text = "Beginn";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.AutoSize = true;
			this.zephirLabel1.Location = new System.Drawing.Point(300, 21);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(41, 15);
			this.zephirLabel1.TabIndex = 1249;
			this.zephirLabel1.Text = "Dauer";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtEnde
			// 
			this.dtEnde.Algorithmus = 0;
			this.dtEnde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtEnde.LeftAllign = false;
			this.dtEnde.Location = new System.Drawing.Point(92, 44);
			this.dtEnde.MaxDate = new System.DateTime(2999, 12, 31, 23, 59, 0, 0);
			this.dtEnde.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtEnde.Name = "dtEnde";
			this.dtEnde.Protected = true;
			this.dtEnde.Size = new System.Drawing.Size(120, 24);
			this.dtEnde.TabIndex = 4;
			this.dtEnde.TabStop = false;
			this.dtEnde.TopAllign = false;
			this.dtEnde.Leave += new System.EventHandler(this.dtEnde_Leave);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 45);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(36, 15);
			this.label2.TabIndex = 1248;
			this.label2.Text = "Ende";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelDefault
			// 
			this.labelDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelDefault.AutoSize = true;
			this.labelDefault.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelDefault.Location = new System.Drawing.Point(8, 453);
			this.labelDefault.Name = "labelDefault";
			this.labelDefault.Size = new System.Drawing.Size(407, 15);
			this.labelDefault.TabIndex = 1251;
			this.labelDefault.Text = "Korrekturen wirken sich nicht auf schon getätigte BDE-Meldungen aus.";
			this.labelDefault.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelArbeitskraft
			// 
			this.labelArbeitskraft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelArbeitskraft.AutoSize = true;
			this.labelArbeitskraft.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelArbeitskraft.ForeColor = System.Drawing.Color.Red;
			this.labelArbeitskraft.Location = new System.Drawing.Point(8, 453);
			this.labelArbeitskraft.Name = "labelArbeitskraft";
			this.labelArbeitskraft.Size = new System.Drawing.Size(343, 15);
			this.labelArbeitskraft.TabIndex = 1254;
			this.labelArbeitskraft.Text = "Noch nicht allen Einträgen ist eine Arbeitskraft zugewiesen.";
			this.labelArbeitskraft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelArbeitskraft.Visible = false;
			// 
			// tbRüstSummeNetto
			// 
			this.tbRüstSummeNetto.BackColor = System.Drawing.Color.Beige;
			this.tbRüstSummeNetto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbRüstSummeNetto.Location = new System.Drawing.Point(96, 103);
			this.tbRüstSummeNetto.Name = "tbRüstSummeNetto";
			this.tbRüstSummeNetto.Protected = true;
			this.tbRüstSummeNetto.ReadOnly = true;
			this.tbRüstSummeNetto.Size = new System.Drawing.Size(120, 21);
			this.tbRüstSummeNetto.TabIndex = 1251;
			this.tbRüstSummeNetto.TabStop = false;
			this.toolTip.SetToolTip(this.tbRüstSummeNetto, "Fertigungsauftrag oder -angebot");
			// 
			// zephirLabel8
			// 
			this.zephirLabel8.AutoSize = true;
			this.zephirLabel8.Location = new System.Drawing.Point(12, 104);
			this.zephirLabel8.Name = "zephirLabel8";
			this.zephirLabel8.Size = new System.Drawing.Size(66, 15);
			this.zephirLabel8.TabIndex = 1258;
			this.zephirLabel8.Text = "Rüst. netto";
			this.zephirLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbRüstSummeNettoSoll
			// 
			this.tbRüstSummeNettoSoll.BackColor = System.Drawing.Color.Beige;
			this.tbRüstSummeNettoSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbRüstSummeNettoSoll.Location = new System.Drawing.Point(96, 103);
			this.tbRüstSummeNettoSoll.Name = "tbRüstSummeNettoSoll";
			this.tbRüstSummeNettoSoll.Protected = true;
			this.tbRüstSummeNettoSoll.ReadOnly = true;
			this.tbRüstSummeNettoSoll.Size = new System.Drawing.Size(120, 21);
			this.tbRüstSummeNettoSoll.TabIndex = 1251;
			this.tbRüstSummeNettoSoll.TabStop = false;
			this.toolTip.SetToolTip(this.tbRüstSummeNettoSoll, "Fertigungsauftrag oder -angebot");
			// 
			// zephirLabel15
			// 
			this.zephirLabel15.AutoSize = true;
			this.zephirLabel15.Location = new System.Drawing.Point(12, 104);
			this.zephirLabel15.Name = "zephirLabel15";
			this.zephirLabel15.Size = new System.Drawing.Size(66, 15);
			this.zephirLabel15.TabIndex = 1258;
			this.zephirLabel15.Text = "Rüst. netto";
			this.zephirLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LeitstandEFZeiterfassungDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(763, 483);
			this.Controls.Add(this.labelDefault);
			this.Controls.Add(this.labelArbeitskraft);
			this.Controls.Add(this.groupBox);
			this.Name = "LeitstandEFZeiterfassungDialog";
			this.Text = "Zeiterfassung für";
			this.Controls.SetChildIndex(this.groupBox, 0);
			this.Controls.SetChildIndex(this.labelArbeitskraft, 0);
			this.Controls.SetChildIndex(this.labelDefault, 0);
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.gbAuswahl.ResumeLayout(false);
			this.gbAuswahl.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.GroupBox groupBox;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lv;
		private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtStart;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtEnde;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ZephirLabel labelDefault;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbDauer;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBearbeitenSumme;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel6;
		private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtSummeStart;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbRüstSumme;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel4;
		private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtSummeEnde;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel5;
		private System.Windows.Forms.GroupBox gbAuswahl;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbLäuft;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel7;
		private PPS.Ressourcen.RessourcenPicker ucMitarbeiter;
		private System.Windows.Forms.ColumnHeader chArbeiter;
		private System.Windows.Forms.ColumnHeader chBeginn;
		private System.Windows.Forms.ColumnHeader chEnde;
		private System.Windows.Forms.ColumnHeader chDauer;
		private System.Windows.Forms.ColumnHeader chTyp;
		private WindowsControlLibrary.BaseControls.ZephirLabel labelArbeitskraft;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbArt;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbNettoZeit;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucNettoZeit;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbNettoEingeben;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbNettoBerechnen;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvNettoZeit;
		private System.Windows.Forms.ColumnHeader chMonat;
		private System.Windows.Forms.ColumnHeader chBrutto;
		private System.Windows.Forms.ColumnHeader chNetto;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.BaseControls.ZephirLabel labelÜberschreitet;
		private System.Windows.Forms.ColumnHeader chManuell;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBearbeitenSummeNetto;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel9;
		private System.Windows.Forms.GroupBox groupBox3;
		private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtSummeStartSoll;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbRüstSummeSoll;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel10;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel11;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBearbeitenSummeNettoSoll;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel12;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel13;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel14;
		private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtSummeEndeSoll;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBearbeitenSummeSoll;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbArtNum;
		private System.Windows.Forms.ColumnHeader chIstTyp;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbRüstSummeNettoSoll;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel15;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbRüstSummeNetto;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel8;
	}
}
