namespace WaWi.Artikel.Auswertung.Historie
{
	partial class HistorieFormular
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton tsRefresh;
		private System.Windows.Forms.ToolStripButton tsLagerbewegungen;
		private System.Windows.Forms.ToolStripButton tsDrucken;
		private System.Windows.Forms.ToolStripButton tsHilfe;
		private System.Windows.Forms.ToolStripButton tsEnde;
		protected WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
		protected System.Windows.Forms.TabPage tabEinkauf;
		protected WaWi.Artikel.Auswertung.Historie.HistorieMaske ucEinkauf;
		protected System.Windows.Forms.TabPage tabVerkauf;
		protected WaWi.Artikel.Auswertung.Historie.HistorieMaske ucVerkauf;
		private System.Windows.Forms.TabPage tabFremdleistung;
		protected System.Windows.Forms.ToolTip toolTip1;
		protected System.Windows.Forms.TabPage tabProduktion;
		private ProduktionsHistoryMuske ucFertigungUndTechnologie;

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistorieFormular));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tsRefresh = new System.Windows.Forms.ToolStripButton();
			this.tsLagerbewegungen = new System.Windows.Forms.ToolStripButton();
			this.tsDrucken = new System.Windows.Forms.ToolStripButton();
			this.tsHilfe = new System.Windows.Forms.ToolStripButton();
			this.tsEnde = new System.Windows.Forms.ToolStripButton();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabEinkauf = new System.Windows.Forms.TabPage();
			this.ucEinkauf = new WaWi.Artikel.Auswertung.Historie.HistorieMaske();
			this.tabVerkauf = new System.Windows.Forms.TabPage();
			this.ucVerkauf = new WaWi.Artikel.Auswertung.Historie.HistorieMaske();
			this.tabFremdleistung = new System.Windows.Forms.TabPage();
			this.tabProduktion = new System.Windows.Forms.TabPage();
			this.ucFertigungUndTechnologie = new WaWi.Artikel.Auswertung.Historie.ProduktionsHistoryMuske();
			this.toolStrip1.SuspendLayout();
			this.tcFormular.SuspendLayout();
			this.tabEinkauf.SuspendLayout();
			this.tabVerkauf.SuspendLayout();
			this.tabProduktion.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			// 
			// toolStrip1
			// 
			this.toolStrip1.AutoSize = false;
			this.toolStrip1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsRefresh,
            this.tsLagerbewegungen,
            this.tsDrucken,
            this.tsHilfe,
            this.tsEnde});
			this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(984, 45);
			this.toolStrip1.TabIndex = 2;
			this.toolStrip1.Text = "toolStrip1";
			this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
			// 
			// tsRefresh
			// 
			this.tsRefresh.AutoSize = false;
			this.tsRefresh.Image = global::WaWi.Properties.Resources.reload;
			this.tsRefresh.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsRefresh.Name = "tsRefresh";
			this.tsRefresh.Size = new System.Drawing.Size(70, 36);
			this.tsRefresh.Text = "Anzeigen";
			this.tsRefresh.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsRefresh.ToolTipText = "Aktualisiert die Anzeige der Daten";
			// 
			// tsLagerbewegungen
			// 
			this.tsLagerbewegungen.AutoSize = false;
			this.tsLagerbewegungen.Image = global::WaWi.Properties.Resources.Fernglas;
			this.tsLagerbewegungen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsLagerbewegungen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsLagerbewegungen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsLagerbewegungen.Name = "tsLagerbewegungen";
			this.tsLagerbewegungen.Size = new System.Drawing.Size(70, 36);
			this.tsLagerbewegungen.Text = "Auskunft";
			this.tsLagerbewegungen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsLagerbewegungen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsLagerbewegungen.ToolTipText = "F3 - Ruft das Menü Lagerauskunft auf";
			// 
			// tsDrucken
			// 
			this.tsDrucken.AutoSize = false;
			this.tsDrucken.Image = global::WaWi.Properties.Resources.drucker;
			this.tsDrucken.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsDrucken.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsDrucken.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsDrucken.Name = "tsDrucken";
			this.tsDrucken.Size = new System.Drawing.Size(70, 36);
			this.tsDrucken.Text = "Drucken";
			this.tsDrucken.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsDrucken.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			// 
			// tsHilfe
			// 
			this.tsHilfe.AutoSize = false;
			this.tsHilfe.Image = global::WaWi.Properties.Resources.help;
			this.tsHilfe.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsHilfe.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsHilfe.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsHilfe.Name = "tsHilfe";
			this.tsHilfe.Size = new System.Drawing.Size(70, 36);
			this.tsHilfe.Text = "Hilfe";
			this.tsHilfe.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsHilfe.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			// 
			// tsEnde
			// 
			this.tsEnde.AutoSize = false;
			this.tsEnde.Image = global::WaWi.Properties.Resources.exit;
			this.tsEnde.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsEnde.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsEnde.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsEnde.Name = "tsEnde";
			this.tsEnde.Size = new System.Drawing.Size(70, 36);
			this.tsEnde.Text = "Beenden";
			this.tsEnde.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsEnde.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.tcFormular.ControlGuid = new System.Guid("252c3b47-dbd1-4517-b495-bc0f885be18a");
			this.tcFormular.Controls.Add(this.tabEinkauf);
			this.tcFormular.Controls.Add(this.tabVerkauf);
			this.tcFormular.Controls.Add(this.tabProduktion);
			this.tcFormular.Controls.Add(this.tabFremdleistung);
			this.tcFormular.Location = new System.Drawing.Point(0, 45);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(984, 592);
			this.tcFormular.TabIndex = 1;
			this.tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged);
			// 
			// tabEinkauf
			// 
			this.tabEinkauf.Controls.Add(this.ucEinkauf);
			this.tabEinkauf.Location = new System.Drawing.Point(4, 24);
			this.tabEinkauf.Name = "tabEinkauf";
			this.tabEinkauf.Size = new System.Drawing.Size(976, 564);
			this.tabEinkauf.TabIndex = 0;
			this.tabEinkauf.Text = "Einkauf";
			// 
			// ucEinkauf
			// 
			this.ucEinkauf.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucEinkauf.IstInitialisiert = false;
			this.ucEinkauf.ListViewName = "lvBelegeEK";
			this.ucEinkauf.Location = new System.Drawing.Point(0, 0);
			this.ucEinkauf.Name = "ucEinkauf";
			this.ucEinkauf.NurOffene = false;
			this.ucEinkauf.Size = new System.Drawing.Size(976, 564);
			this.ucEinkauf.TabIndex = 0;
			// 
			// tabVerkauf
			// 
			this.tabVerkauf.Controls.Add(this.ucVerkauf);
			this.tabVerkauf.Location = new System.Drawing.Point(4, 24);
			this.tabVerkauf.Name = "tabVerkauf";
			this.tabVerkauf.Size = new System.Drawing.Size(976, 564);
			this.tabVerkauf.TabIndex = 1;
			this.tabVerkauf.Text = "Verkauf";
			// 
			// ucVerkauf
			// 
			this.ucVerkauf.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucVerkauf.IstInitialisiert = false;
			this.ucVerkauf.ListViewName = "lvBelegeVK";
			this.ucVerkauf.Location = new System.Drawing.Point(0, 0);
			this.ucVerkauf.Name = "ucVerkauf";
			this.ucVerkauf.NurOffene = false;
			this.ucVerkauf.Size = new System.Drawing.Size(976, 564);
			this.ucVerkauf.TabIndex = 0;
			// 
			// tabFremdleistung
			// 
			this.tabFremdleistung.Location = new System.Drawing.Point(4, 24);
			this.tabFremdleistung.Name = "tabFremdleistung";
			this.tabFremdleistung.Size = new System.Drawing.Size(976, 564);
			this.tabFremdleistung.TabIndex = 3;
			this.tabFremdleistung.Text = "Fremdleistungsartikel";
			// 
			// tabProduktion
			// 
			this.tabProduktion.Controls.Add(this.ucFertigungUndTechnologie);
			this.tabProduktion.Location = new System.Drawing.Point(4, 24);
			this.tabProduktion.Name = "tabProduktion";
			this.tabProduktion.Size = new System.Drawing.Size(976, 564);
			this.tabProduktion.TabIndex = 2;
			this.tabProduktion.Text = "Produktion";
			// 
			// ucFertigungUndTechnologie
			// 
			this.ucFertigungUndTechnologie.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucFertigungUndTechnologie.Location = new System.Drawing.Point(0, 0);
			this.ucFertigungUndTechnologie.Name = "ucFertigungUndTechnologie";
			this.ucFertigungUndTechnologie.Size = new System.Drawing.Size(976, 564);
			this.ucFertigungUndTechnologie.TabIndex = 0;
			// 
			// HistorieFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(984, 653);
			this.Controls.Add(this.tcFormular);
			this.Controls.Add(this.toolStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(900, 675);
			this.Name = "HistorieFormular";
			this.Text = "<Historie>";
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.tcFormular.ResumeLayout(false);
			this.tabEinkauf.ResumeLayout(false);
			this.tabVerkauf.ResumeLayout(false);
			this.tabProduktion.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
