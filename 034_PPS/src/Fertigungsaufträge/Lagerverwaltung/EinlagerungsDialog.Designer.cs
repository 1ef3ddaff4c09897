namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	partial class EinlagerungsDialog
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox gbAuftrag;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucBereitsEingelagerteMenge;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucGesamtMenge;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucMehrMenge;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucZusatzMenge;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucSollMenge;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucAusschuss;
		private WindowsControlLibrary.BaseControls.ZephirLabel laGutmenge;
		private WindowsControlLibrary.BaseControls.ZephirLabel laZurückgemeldet;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucGutmenge;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucZurückgemeldet;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WaWi.Artikel.Lagerverwaltung.LagerPicker ucLager;
		private PPS.Planung.Technologien.TechnologiePicker ucTechnologie;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucEinlagerungsmenge;
		private WindowsControlLibrary.BaseControls.ZephirLabel laEinlagerungsmenge;
		private FertigungsauftragPicker ucAuftrag;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAuftrag;
		private WindowsControlLibrary.BaseControls.ZephirButton buAbbruch;
		private WindowsControlLibrary.BaseControls.ZephirButton buOK;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;

		#region Vom Windows Form-Designer generierter Code

		private void InitializeComponent()
		{
			this.gbAuftrag = new System.Windows.Forms.GroupBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buAbbruch = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buOK = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ucBereitsEingelagerteMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucGesamtMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucMehrMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucZusatzMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucSollMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucGutmenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucZurückgemeldet = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucAusschuss = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laZurückgemeldet = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laGutmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucLager = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
			this.ucTechnologie = new PPS.Planung.Technologien.TechnologiePicker();
			this.ucEinlagerungsmenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laEinlagerungsmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucAuftrag = new FertigungsauftragPicker();
			this.laAuftrag = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbAuftrag.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbAuftrag
			// 
			this.gbAuftrag.Controls.Add(this.zephirLabel1);
			this.gbAuftrag.Controls.Add(this.buAbbruch);
			this.gbAuftrag.Controls.Add(this.buOK);
			this.gbAuftrag.Controls.Add(this.groupBox1);
			this.gbAuftrag.Controls.Add(this.ucBereitsEingelagerteMenge);
			this.gbAuftrag.Controls.Add(this.label8);
			this.gbAuftrag.Controls.Add(this.ucGesamtMenge);
			this.gbAuftrag.Controls.Add(this.label6);
			this.gbAuftrag.Controls.Add(this.label5);
			this.gbAuftrag.Controls.Add(this.label4);
			this.gbAuftrag.Controls.Add(this.label3);
			this.gbAuftrag.Controls.Add(this.ucMehrMenge);
			this.gbAuftrag.Controls.Add(this.ucZusatzMenge);
			this.gbAuftrag.Controls.Add(this.ucSollMenge);
			this.gbAuftrag.Controls.Add(this.ucGutmenge);
			this.gbAuftrag.Controls.Add(this.ucZurückgemeldet);
			this.gbAuftrag.Controls.Add(this.ucAusschuss);
			this.gbAuftrag.Controls.Add(this.laZurückgemeldet);
			this.gbAuftrag.Controls.Add(this.laGutmenge);
			this.gbAuftrag.Controls.Add(this.label2);
			this.gbAuftrag.Controls.Add(this.label1);
			this.gbAuftrag.Controls.Add(this.ucLager);
			this.gbAuftrag.Controls.Add(this.ucTechnologie);
			this.gbAuftrag.Controls.Add(this.ucEinlagerungsmenge);
			this.gbAuftrag.Controls.Add(this.laEinlagerungsmenge);
			this.gbAuftrag.Controls.Add(this.ucAuftrag);
			this.gbAuftrag.Controls.Add(this.laAuftrag);
			this.gbAuftrag.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbAuftrag.Location = new System.Drawing.Point(0, 0);
			this.gbAuftrag.Name = "gbAuftrag";
			this.gbAuftrag.Size = new System.Drawing.Size(752, 291);
			this.gbAuftrag.TabIndex = 1;
			this.gbAuftrag.TabStop = false;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(6, 167);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(125, 23);
			this.zephirLabel1.TabIndex = 26;
			this.zephirLabel1.Text = "davon Ausschuss";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buAbbruch
			// 
			this.buAbbruch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbruch.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbruch.Location = new System.Drawing.Point(656, 256);
			this.buAbbruch.Name = "buAbbruch";
			this.buAbbruch.Size = new System.Drawing.Size(84, 23);
			this.buAbbruch.TabIndex = 21;
			this.buAbbruch.Text = "Abbrechen";
			this.buAbbruch.UseVisualStyleBackColor = true;
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(566, 256);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(84, 23);
			this.buOK.TabIndex = 20;
			this.buOK.Text = "OK";
			this.buOK.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Black;
			this.groupBox1.Location = new System.Drawing.Point(425, 98);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(315, 2);
			this.groupBox1.TabIndex = 19;
			this.groupBox1.TabStop = false;
			// 
			// ucBereitsEingelagerteMenge
			// 
			this.ucBereitsEingelagerteMenge.ComboboxProtected = true;
			this.ucBereitsEingelagerteMenge.EinheitenListe = null;
			this.ucBereitsEingelagerteMenge.Location = new System.Drawing.Point(141, 196);
			this.ucBereitsEingelagerteMenge.Name = "ucBereitsEingelagerteMenge";
			this.ucBereitsEingelagerteMenge.Protected = true;
			this.ucBereitsEingelagerteMenge.Size = new System.Drawing.Size(221, 24);
			this.ucBereitsEingelagerteMenge.TabIndex = 18;
			this.ucBereitsEingelagerteMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucBereitsEingelagerteMenge.TextboxProtected = true;
			this.ucBereitsEingelagerteMenge.TextboxProtectedSperre = false;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(6, 196);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(127, 20);
			this.label8.TabIndex = 17;
			this.label8.Text = "bereits eingel. Menge";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucGesamtMenge
			// 
			this.ucGesamtMenge.ComboboxProtected = true;
			this.ucGesamtMenge.EinheitenListe = null;
			this.ucGesamtMenge.Location = new System.Drawing.Point(546, 105);
			this.ucGesamtMenge.Name = "ucGesamtMenge";
			this.ucGesamtMenge.Protected = true;
			this.ucGesamtMenge.Size = new System.Drawing.Size(195, 24);
			this.ucGesamtMenge.TabIndex = 16;
			this.ucGesamtMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucGesamtMenge.TextboxProtected = true;
			this.ucGesamtMenge.TextboxProtectedSperre = false;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(431, 105);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(93, 20);
			this.label6.TabIndex = 14;
			this.label6.Text = "Gesamtmenge";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(431, 72);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(84, 20);
			this.label5.TabIndex = 13;
			this.label5.Text = "Mehrmenge";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(431, 45);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(84, 20);
			this.label4.TabIndex = 12;
			this.label4.Text = "Zusatzmenge";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(431, 17);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(84, 20);
			this.label3.TabIndex = 11;
			this.label3.Text = "Sollmenge";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucMehrMenge
			// 
			this.ucMehrMenge.ComboboxProtected = true;
			this.ucMehrMenge.EinheitenListe = null;
			this.ucMehrMenge.Location = new System.Drawing.Point(546, 72);
			this.ucMehrMenge.Name = "ucMehrMenge";
			this.ucMehrMenge.Protected = true;
			this.ucMehrMenge.Size = new System.Drawing.Size(195, 24);
			this.ucMehrMenge.TabIndex = 10;
			this.ucMehrMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMehrMenge.TextboxProtected = true;
			this.ucMehrMenge.TextboxProtectedSperre = false;
			// 
			// ucZusatzMenge
			// 
			this.ucZusatzMenge.ComboboxProtected = true;
			this.ucZusatzMenge.EinheitenListe = null;
			this.ucZusatzMenge.Location = new System.Drawing.Point(546, 45);
			this.ucZusatzMenge.Name = "ucZusatzMenge";
			this.ucZusatzMenge.Protected = true;
			this.ucZusatzMenge.Size = new System.Drawing.Size(195, 24);
			this.ucZusatzMenge.TabIndex = 9;
			this.ucZusatzMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucZusatzMenge.TextboxProtected = true;
			this.ucZusatzMenge.TextboxProtectedSperre = false;
			// 
			// ucSollMenge
			// 
			this.ucSollMenge.ComboboxProtected = true;
			this.ucSollMenge.EinheitenListe = null;
			this.ucSollMenge.Location = new System.Drawing.Point(546, 18);
			this.ucSollMenge.Name = "ucSollMenge";
			this.ucSollMenge.Protected = true;
			this.ucSollMenge.Size = new System.Drawing.Size(195, 24);
			this.ucSollMenge.TabIndex = 8;
			this.ucSollMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucSollMenge.TextboxProtected = true;
			this.ucSollMenge.TextboxProtectedSperre = false;
			// 
			// ucGutmenge
			// 
			this.ucGutmenge.ComboboxProtected = true;
			this.ucGutmenge.EinheitenListe = null;
			this.ucGutmenge.Location = new System.Drawing.Point(141, 138);
			this.ucGutmenge.Name = "ucGutmenge";
			this.ucGutmenge.Protected = true;
			this.ucGutmenge.Size = new System.Drawing.Size(224, 24);
			this.ucGutmenge.TabIndex = 23;
			this.ucGutmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucGutmenge.TextboxProtected = true;
			this.ucGutmenge.TextboxProtectedSperre = false;
			// 
			// ucZurückgemeldet
			// 
			this.ucZurückgemeldet.ComboboxProtected = true;
			this.ucZurückgemeldet.EinheitenListe = null;
			this.ucZurückgemeldet.Location = new System.Drawing.Point(141, 108);
			this.ucZurückgemeldet.Name = "ucZurückgemeldet";
			this.ucZurückgemeldet.Protected = true;
			this.ucZurückgemeldet.Size = new System.Drawing.Size(224, 24);
			this.ucZurückgemeldet.TabIndex = 22;
			this.ucZurückgemeldet.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucZurückgemeldet.TextboxProtected = true;
			this.ucZurückgemeldet.TextboxProtectedSperre = false;
			// 
			// ucAusschuss
			// 
			this.ucAusschuss.ComboboxProtected = true;
			this.ucAusschuss.EinheitenListe = null;
			this.ucAusschuss.Location = new System.Drawing.Point(141, 167);
			this.ucAusschuss.Name = "ucAusschuss";
			this.ucAusschuss.Protected = true;
			this.ucAusschuss.Size = new System.Drawing.Size(224, 24);
			this.ucAusschuss.TabIndex = 20;
			this.ucAusschuss.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAusschuss.TextboxProtected = true;
			this.ucAusschuss.TextboxProtectedSperre = false;
			// 
			// laZurückgemeldet
			// 
			this.laZurückgemeldet.Location = new System.Drawing.Point(6, 105);
			this.laZurückgemeldet.Name = "laZurückgemeldet";
			this.laZurückgemeldet.Size = new System.Drawing.Size(125, 23);
			this.laZurückgemeldet.TabIndex = 24;
			this.laZurückgemeldet.Text = "Eingesteuert";
			this.laZurückgemeldet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laGutmenge
			// 
			this.laGutmenge.Location = new System.Drawing.Point(6, 138);
			this.laGutmenge.Name = "laGutmenge";
			this.laGutmenge.Size = new System.Drawing.Size(125, 23);
			this.laGutmenge.TabIndex = 25;
			this.laGutmenge.Text = "davon Gutmenge";
			this.laGutmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 20);
			this.label2.TabIndex = 7;
			this.label2.Text = "Lager";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 45);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(125, 20);
			this.label1.TabIndex = 6;
			this.label1.Text = "Produktionsartikel";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucLager
			// 
			this.ucLager.LagerAuswahlAusInventur = false;
			this.ucLager.Location = new System.Drawing.Point(141, 72);
			this.ucLager.Name = "ucLager";
			this.ucLager.Size = new System.Drawing.Size(271, 21);
			this.ucLager.TabIndex = 5;
			// 
			// ucTechnologie
			// 
			this.ucTechnologie.Location = new System.Drawing.Point(141, 45);
			this.ucTechnologie.Name = "ucTechnologie";
			this.ucTechnologie.Protected = true;
			this.ucTechnologie.Size = new System.Drawing.Size(271, 21);
			this.ucTechnologie.TabIndex = 4;
			this.ucTechnologie.TabStop = false;
			// 
			// ucEinlagerungsmenge
			// 
			this.ucEinlagerungsmenge.ComboboxProtected = false;
			this.ucEinlagerungsmenge.EinheitenListe = null;
			this.ucEinlagerungsmenge.Location = new System.Drawing.Point(141, 225);
			this.ucEinlagerungsmenge.Name = "ucEinlagerungsmenge";
			this.ucEinlagerungsmenge.Protected = false;
			this.ucEinlagerungsmenge.Size = new System.Drawing.Size(221, 24);
			this.ucEinlagerungsmenge.TabIndex = 2;
			this.ucEinlagerungsmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucEinlagerungsmenge.TextboxProtected = false;
			this.ucEinlagerungsmenge.TextboxProtectedSperre = false;
			// 
			// laEinlagerungsmenge
			// 
			this.laEinlagerungsmenge.Location = new System.Drawing.Point(6, 225);
			this.laEinlagerungsmenge.Name = "laEinlagerungsmenge";
			this.laEinlagerungsmenge.Size = new System.Drawing.Size(127, 20);
			this.laEinlagerungsmenge.TabIndex = 3;
			this.laEinlagerungsmenge.Text = "Einlagerungsmenge";
			this.laEinlagerungsmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucAuftrag
			// 
			this.ucAuftrag.Fertigungsauftrag = null;
			this.ucAuftrag.Location = new System.Drawing.Point(141, 18);
			this.ucAuftrag.Name = "ucAuftrag";
			this.ucAuftrag.Protected = true;
			this.ucAuftrag.Size = new System.Drawing.Size(271, 21);
			this.ucAuftrag.TabIndex = 1;
			this.ucAuftrag.TabStop = false;
			// 
			// laAuftrag
			// 
			this.laAuftrag.Location = new System.Drawing.Point(6, 17);
			this.laAuftrag.Name = "laAuftrag";
			this.laAuftrag.Size = new System.Drawing.Size(121, 20);
			this.laAuftrag.TabIndex = 0;
			this.laAuftrag.Text = "Fertigungsauftrag";
			this.laAuftrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EinlagerungsDialog
			// 
			this.AcceptButton = this.buOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buAbbruch;
			this.ClientSize = new System.Drawing.Size(752, 291);
			this.Controls.Add(this.gbAuftrag);
			this.Name = "EinlagerungsDialog";
			this.Text = "Einlagerung";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
			this.gbAuftrag.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
