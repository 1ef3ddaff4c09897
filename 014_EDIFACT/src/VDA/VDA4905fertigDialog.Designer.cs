namespace VDA
{
	partial class VDA4905fertigDialog
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VDA4905fertigDialog));
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.panel = new System.Windows.Forms.Panel();
			this.panelTop = new System.Windows.Forms.Panel();
			this.rbNeu = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbÄndungen = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbAlle = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.buGanzZurück = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.imageList123 = new System.Windows.Forms.ImageList(this.components);
			this.buGanzVor = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.lvDaten = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chMatNr = new System.Windows.Forms.ColumnHeader();
			this.chAuftrNr = new System.Windows.Forms.ColumnHeader();
			this.chArtNr = new System.Windows.Forms.ColumnHeader();
			this.chArtBez = new System.Windows.Forms.ColumnHeader();
			this.chCode = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.chTermin = new System.Windows.Forms.ColumnHeader();
			this.chBeleg = new System.Windows.Forms.ColumnHeader();
			this.chPosition = new System.Windows.Forms.ColumnHeader();
			this.chMeldung = new System.Windows.Forms.ColumnHeader();
			this.labelSeitenzahl = new System.Windows.Forms.Label();
			this.labelPositionen = new System.Windows.Forms.Label();
			this.buZurück = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buVor = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.zephirSplitter = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.tbMeldungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.groupBox.SuspendLayout();
			this.panel.SuspendLayout();
			this.panelTop.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox
			// 
			this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox.Controls.Add(this.panel);
			this.groupBox.Location = new System.Drawing.Point(2, 0);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(958, 398);
			this.groupBox.TabIndex = 1001;
			this.groupBox.TabStop = false;
			// 
			// panel
			// 
			this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.panel.Controls.Add(this.panelTop);
			this.panel.Controls.Add(this.zephirSplitter);
			this.panel.Controls.Add(this.panelBottom);
			this.panel.Location = new System.Drawing.Point(5, 12);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(949, 380);
			this.panel.TabIndex = 16;
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.rbNeu);
			this.panelTop.Controls.Add(this.rbÄndungen);
			this.panelTop.Controls.Add(this.rbAlle);
			this.panelTop.Controls.Add(this.buGanzZurück);
			this.panelTop.Controls.Add(this.buGanzVor);
			this.panelTop.Controls.Add(this.lvDaten);
			this.panelTop.Controls.Add(this.labelSeitenzahl);
			this.panelTop.Controls.Add(this.labelPositionen);
			this.panelTop.Controls.Add(this.buZurück);
			this.panelTop.Controls.Add(this.buVor);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(949, 264);
			this.panelTop.TabIndex = 14;
			this.panelTop.Resize += new System.EventHandler(this.panelTop_Resize);
			// 
			// rbNeu
			// 
			this.rbNeu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.rbNeu.AutoSize = true;
			this.rbNeu.Location = new System.Drawing.Point(480, 241);
			this.rbNeu.Name = "rbNeu";
			this.rbNeu.Size = new System.Drawing.Size(123, 19);
			this.rbNeu.TabIndex = 15;
			this.rbNeu.Text = "nur neue Einträge";
			this.rbNeu.UseVisualStyleBackColor = true;
			this.rbNeu.CheckedChanged += new System.EventHandler(this.rbNeu_CheckedChanged);
			// 
			// rbÄndungen
			// 
			this.rbÄndungen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.rbÄndungen.AutoSize = true;
			this.rbÄndungen.Location = new System.Drawing.Point(356, 241);
			this.rbÄndungen.Name = "rbÄndungen";
			this.rbÄndungen.Size = new System.Drawing.Size(113, 19);
			this.rbÄndungen.TabIndex = 14;
			this.rbÄndungen.Text = "nur Änderungen";
			this.rbÄndungen.UseVisualStyleBackColor = true;
			this.rbÄndungen.CheckedChanged += new System.EventHandler(this.rbÄndungen_CheckedChanged);
			// 
			// rbAlle
			// 
			this.rbAlle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.rbAlle.AutoSize = true;
			this.rbAlle.Checked = true;
			this.rbAlle.Location = new System.Drawing.Point(300, 241);
			this.rbAlle.Name = "rbAlle";
			this.rbAlle.Size = new System.Drawing.Size(45, 19);
			this.rbAlle.TabIndex = 13;
			this.rbAlle.TabStop = true;
			this.rbAlle.Text = "alle";
			this.rbAlle.UseVisualStyleBackColor = true;
			this.rbAlle.CheckedChanged += new System.EventHandler(this.rbAlle_CheckedChanged);
			// 
			// buGanzZurück
			// 
			this.buGanzZurück.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buGanzZurück.Enabled = false;
			this.buGanzZurück.ImageIndex = 2;
			this.buGanzZurück.ImageList = this.imageList123;
			this.buGanzZurück.Location = new System.Drawing.Point(0, 240);
			this.buGanzZurück.Name = "buGanzZurück";
			this.buGanzZurück.Size = new System.Drawing.Size(32, 22);
			this.buGanzZurück.TabIndex = 9;
			this.toolTip.SetToolTip(this.buGanzZurück, "zur ersten Seite wechseln");
			this.buGanzZurück.UseVisualStyleBackColor = true;
			this.buGanzZurück.Click += new System.EventHandler(this.buGanzZurück_Click);
			// 
			// imageList123
			// 
			this.imageList123.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList123.ImageStream")));
			this.imageList123.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList123.Images.SetKeyName(0, "");
			this.imageList123.Images.SetKeyName(1, "");
			this.imageList123.Images.SetKeyName(2, "");
			this.imageList123.Images.SetKeyName(3, "");
			// 
			// buGanzVor
			// 
			this.buGanzVor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buGanzVor.Enabled = false;
			this.buGanzVor.ImageIndex = 3;
			this.buGanzVor.ImageList = this.imageList123;
			this.buGanzVor.Location = new System.Drawing.Point(244, 240);
			this.buGanzVor.Name = "buGanzVor";
			this.buGanzVor.Size = new System.Drawing.Size(32, 22);
			this.buGanzVor.TabIndex = 12;
			this.toolTip.SetToolTip(this.buGanzVor, "zur letzten Seite wechseln");
			this.buGanzVor.UseVisualStyleBackColor = true;
			this.buGanzVor.Click += new System.EventHandler(this.buGanzVor_Click);
			// 
			// lvDaten
			// 
			this.lvDaten.AllowColumnReorder = true;
			this.lvDaten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lvDaten.BackColor = System.Drawing.SystemColors.Window;
			this.lvDaten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chMatNr,
			this.chAuftrNr,
			this.chArtNr,
			this.chArtBez,
			this.chCode,
			this.chMenge,
			this.chTermin,
			this.chBeleg,
			this.chPosition,
			this.chMeldung});
			this.lvDaten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvDaten.FullRowSelect = true;
			this.lvDaten.GridLines = true;
			this.lvDaten.HideSelection = false;
			this.lvDaten.Location = new System.Drawing.Point(0, 0);
			this.lvDaten.Name = "lvDaten";
			this.lvDaten.Protected = false;
			this.lvDaten.Size = new System.Drawing.Size(948, 236);
			this.lvDaten.TabIndex = 8;
			this.lvDaten.UseCompatibleStateImageBehavior = false;
			this.lvDaten.View = System.Windows.Forms.View.Details;
			this.lvDaten.ItemActivate += new System.EventHandler(this.lvDaten_ItemActivate);
			this.lvDaten.HeaderClicked += new System.EventHandler(this.lvDaten_HeaderClicked);
			// 
			// chMatNr
			// 
			this.chMatNr.Text = "Mat. Nr.";
			this.chMatNr.Width = 100;
			// 
			// chAuftrNr
			// 
			this.chAuftrNr.Text = "Auftr. Nr.";
			this.chAuftrNr.Width = 100;
			// 
			// chArtNr
			// 
			this.chArtNr.Text = "Artikelnummer";
			this.chArtNr.Width = 150;
			// 
			// chArtBez
			// 
			this.chArtBez.Text = "Artikel-Bezeichnung";
			this.chArtBez.Width = 150;
			// 
			// chCode
			// 
			this.chCode.Text = "Werk / Abl.";
			this.chCode.Width = 100;
			// 
			// chMenge
			// 
			this.chMenge.Text = "Menge";
			this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMenge.Width = 100;
			// 
			// chTermin
			// 
			this.chTermin.Text = "Liefertermin";
			this.chTermin.Width = 100;
			// 
			// chBeleg
			// 
			this.chBeleg.Text = "Auftrag";
			this.chBeleg.Width = 100;
			// 
			// chPosition
			// 
			this.chPosition.Text = "Pos.-Nr.";
			this.chPosition.Width = 100;
			// 
			// chMeldung
			// 
			this.chMeldung.Text = "Änderungen";
			this.chMeldung.Width = 200;
			// 
			// labelSeitenzahl
			// 
			this.labelSeitenzahl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelSeitenzahl.Location = new System.Drawing.Point(68, 243);
			this.labelSeitenzahl.Name = "labelSeitenzahl";
			this.labelSeitenzahl.Size = new System.Drawing.Size(140, 15);
			this.labelSeitenzahl.TabIndex = 11;
			this.labelSeitenzahl.Text = "Seite 1 von 1";
			this.labelSeitenzahl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelPositionen
			// 
			this.labelPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelPositionen.Location = new System.Drawing.Point(805, 243);
			this.labelPositionen.Name = "labelPositionen";
			this.labelPositionen.Size = new System.Drawing.Size(140, 15);
			this.labelPositionen.TabIndex = 12;
			this.labelPositionen.Text = "0 Position(en)";
			this.labelPositionen.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// buZurück
			// 
			this.buZurück.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buZurück.Enabled = false;
			this.buZurück.ImageIndex = 0;
			this.buZurück.ImageList = this.imageList123;
			this.buZurück.Location = new System.Drawing.Point(32, 240);
			this.buZurück.Name = "buZurück";
			this.buZurück.Size = new System.Drawing.Size(32, 22);
			this.buZurück.TabIndex = 10;
			this.toolTip.SetToolTip(this.buZurück, "eine Seite zurück");
			this.buZurück.UseVisualStyleBackColor = true;
			this.buZurück.Click += new System.EventHandler(this.buZurück_Click);
			// 
			// buVor
			// 
			this.buVor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buVor.Enabled = false;
			this.buVor.ImageIndex = 1;
			this.buVor.ImageList = this.imageList123;
			this.buVor.Location = new System.Drawing.Point(212, 240);
			this.buVor.Name = "buVor";
			this.buVor.Size = new System.Drawing.Size(32, 22);
			this.buVor.TabIndex = 11;
			this.toolTip.SetToolTip(this.buVor, "eine Seite vor");
			this.buVor.UseVisualStyleBackColor = true;
			this.buVor.Click += new System.EventHandler(this.buVor_Click);
			// 
			// zephirSplitter
			// 
			this.zephirSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.zephirSplitter.Location = new System.Drawing.Point(0, 264);
			this.zephirSplitter.MinExtra = 80;
			this.zephirSplitter.MinSize = 80;
			this.zephirSplitter.Name = "zephirSplitter";
			this.zephirSplitter.Size = new System.Drawing.Size(949, 12);
			this.zephirSplitter.TabIndex = 15;
			this.zephirSplitter.TabStop = false;
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.label1);
			this.panelBottom.Controls.Add(this.tbMeldungen);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 276);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(949, 104);
			this.panelBottom.TabIndex = 15;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(140, 15);
			this.label1.TabIndex = 14;
			this.label1.Text = "Meldungen";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMeldungen
			// 
			this.tbMeldungen.AcceptsReturn = true;
			this.tbMeldungen.AcceptsTab = true;
			this.tbMeldungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tbMeldungen.BackColor = System.Drawing.Color.Beige;
			this.tbMeldungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMeldungen.Location = new System.Drawing.Point(-1, 16);
			this.tbMeldungen.MaxLength = 65000;
			this.tbMeldungen.Multiline = true;
			this.tbMeldungen.Name = "tbMeldungen";
			this.tbMeldungen.Protected = true;
			this.tbMeldungen.ReadOnly = true;
			this.tbMeldungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbMeldungen.Size = new System.Drawing.Size(949, 88);
			this.tbMeldungen.TabForwardHandling = false;
			this.tbMeldungen.TabIndex = 13;
			this.tbMeldungen.TabStop = false;
			// 
			// VDA4905fertigDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(961, 438);
			this.Controls.Add(this.groupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MinimumSize = new System.Drawing.Size(600, 300);
			this.Name = "VDA4905fertigDialog";
			this.Text = "Import Lieferabrufe";
			this.Controls.SetChildIndex(this.groupBox, 0);
			this.groupBox.ResumeLayout(false);
			this.panel.ResumeLayout(false);
			this.panelTop.ResumeLayout(false);
			this.panelTop.PerformLayout();
			this.panelBottom.ResumeLayout(false);
			this.panelBottom.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.GroupBox groupBox;
		private System.Windows.Forms.Label labelPositionen;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvDaten;
		private System.Windows.Forms.ColumnHeader chMatNr;
		private System.Windows.Forms.ColumnHeader chAuftrNr;
		private System.Windows.Forms.ColumnHeader chArtNr;
		private System.Windows.Forms.ColumnHeader chArtBez;
		private System.Windows.Forms.ColumnHeader chCode;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chTermin;
		private WindowsControlLibrary.BaseControls.ZephirButton buVor;
		private WindowsControlLibrary.BaseControls.ZephirButton buZurück;
		private System.Windows.Forms.Label labelSeitenzahl;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbMeldungen;
		private System.Windows.Forms.ImageList imageList123;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.ColumnHeader chBeleg;
		private System.Windows.Forms.ColumnHeader chPosition;
		private System.Windows.Forms.ColumnHeader chMeldung;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Label label1;
		private WindowsControlLibrary.BaseControls.ZephirButton buGanzZurück;
		private WindowsControlLibrary.BaseControls.ZephirButton buGanzVor;
		private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbNeu;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbÄndungen;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbAlle;
	}
}
