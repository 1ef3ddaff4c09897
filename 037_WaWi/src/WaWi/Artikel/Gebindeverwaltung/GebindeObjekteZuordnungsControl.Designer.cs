namespace WaWi.Artikel.Gebindeverwaltung
{
    partial class GebindeObjekteZuordnungsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GebindeObjekteZuordnungsControl));
            this.gbGebindeObjekte = new WindowsControlLibrary.FocusableGroupBox();
            this.itbMenge = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.ctrlGebindeObjekte = new GebindeauswahlControl();
            this.buRemoveGebindeObjekt = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buAddGebindeObjekt = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gbZugeordnetePositionsObjekte = new WindowsControlLibrary.FocusableGroupBox();
            this.buAutomatischZuweisen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.ctrlZugeordnetePositionsObjekte = new GebindeauswahlControl();
            this.buRemovePositionsObjekt = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buPositionsObjektZuordnen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gbGebindeObjekte.SuspendLayout();
            this.gbZugeordnetePositionsObjekte.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbGebindeObjekte
            // 
            this.gbGebindeObjekte.Controls.Add(this.itbMenge);
            this.gbGebindeObjekte.Controls.Add(this.ctrlGebindeObjekte);
            this.gbGebindeObjekte.Controls.Add(this.buRemoveGebindeObjekt);
            this.gbGebindeObjekte.Controls.Add(this.buAddGebindeObjekt);
            this.gbGebindeObjekte.Dock = System.Windows.Forms.DockStyle.Left;
            this.gbGebindeObjekte.Location = new System.Drawing.Point(0, 0);
            this.gbGebindeObjekte.Name = "gbGebindeObjekte";
            this.gbGebindeObjekte.Size = new System.Drawing.Size(390, 400);
            this.gbGebindeObjekte.TabIndex = 0;
            this.gbGebindeObjekte.TabStop = false;
            this.gbGebindeObjekte.Text = "Gebindeträger";
            // 
            // itbMenge
            // 
            this.itbMenge.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.itbMenge.BackColor = System.Drawing.Color.Beige;
            this.itbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.itbMenge.Location = new System.Drawing.Point(79, 26);
            this.itbMenge.MaxLength = 10;
            this.itbMenge.MinValue = 0;
            this.itbMenge.Name = "itbMenge";
            this.itbMenge.Protected = true;
            this.itbMenge.ReadOnly = true;
            this.itbMenge.Size = new System.Drawing.Size(305, 20);
            this.itbMenge.TabIndex = 4;
            this.itbMenge.TabStop = false;
            // 
            // ctrlGebindeObjekte
            // 
            this.ctrlGebindeObjekte.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctrlGebindeObjekte.Location = new System.Drawing.Point(0, 57);
            this.ctrlGebindeObjekte.Name = "ctrlGebindeObjekte";
            this.ctrlGebindeObjekte.Size = new System.Drawing.Size(390, 343);
            this.ctrlGebindeObjekte.TabIndex = 2;
            // 
            // buRemoveGebindeObjekt
            // 
            this.buRemoveGebindeObjekt.Enabled = false;
            this.buRemoveGebindeObjekt.Image = ((System.Drawing.Image)(resources.GetObject("buRemoveGebindeObjekt.Image")));
            this.buRemoveGebindeObjekt.Location = new System.Drawing.Point(43, 20);
            this.buRemoveGebindeObjekt.Name = "buRemoveGebindeObjekt";
            this.buRemoveGebindeObjekt.Size = new System.Drawing.Size(30, 30);
            this.buRemoveGebindeObjekt.TabIndex = 1;
            this.toolTip1.SetToolTip(this.buRemoveGebindeObjekt, "Entferne einen ausgewählten Gebindeträger.");
            this.buRemoveGebindeObjekt.UseVisualStyleBackColor = true;
            this.buRemoveGebindeObjekt.Click += new System.EventHandler(this.buRemoveGebindeObjekt_Click);
            // 
            // buAddGebindeObjekt
            // 
            this.buAddGebindeObjekt.Image = ((System.Drawing.Image)(resources.GetObject("buAddGebindeObjekt.Image")));
            this.buAddGebindeObjekt.Location = new System.Drawing.Point(7, 20);
            this.buAddGebindeObjekt.Name = "buAddGebindeObjekt";
            this.buAddGebindeObjekt.Size = new System.Drawing.Size(30, 30);
            this.buAddGebindeObjekt.TabIndex = 0;
            this.toolTip1.SetToolTip(this.buAddGebindeObjekt, "Füge einen leeren Gebindeträger hinzu.");
            this.buAddGebindeObjekt.UseVisualStyleBackColor = true;
            this.buAddGebindeObjekt.Click += new System.EventHandler(this.buAddGebindeObjekt_Click);
            // 
            // zephirSplitter1
            // 
            this.zephirSplitter1.Location = new System.Drawing.Point(390, 0);
            this.zephirSplitter1.MinExtra = 50;
            this.zephirSplitter1.MinSize = 50;
            this.zephirSplitter1.Name = "zephirSplitter1";
            this.zephirSplitter1.Size = new System.Drawing.Size(15, 400);
            this.zephirSplitter1.TabIndex = 1;
            this.zephirSplitter1.TabStop = false;
            // 
            // gbZugeordnetePositionsObjekte
            // 
            this.gbZugeordnetePositionsObjekte.Controls.Add(this.buAutomatischZuweisen);
            this.gbZugeordnetePositionsObjekte.Controls.Add(this.ctrlZugeordnetePositionsObjekte);
            this.gbZugeordnetePositionsObjekte.Controls.Add(this.buRemovePositionsObjekt);
            this.gbZugeordnetePositionsObjekte.Controls.Add(this.buPositionsObjektZuordnen);
            this.gbZugeordnetePositionsObjekte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbZugeordnetePositionsObjekte.Location = new System.Drawing.Point(405, 0);
            this.gbZugeordnetePositionsObjekte.Name = "gbZugeordnetePositionsObjekte";
            this.gbZugeordnetePositionsObjekte.Size = new System.Drawing.Size(395, 400);
            this.gbZugeordnetePositionsObjekte.TabIndex = 2;
            this.gbZugeordnetePositionsObjekte.TabStop = false;
            this.gbZugeordnetePositionsObjekte.Text = "Zugeordnete Positionsobjekte";
            // 
            // buAutomatischZuweisen
            // 
            this.buAutomatischZuweisen.Enabled = false;
            this.buAutomatischZuweisen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buAutomatischZuweisen.Location = new System.Drawing.Point(118, 20);
            this.buAutomatischZuweisen.Name = "buAutomatischZuweisen";
            this.buAutomatischZuweisen.Size = new System.Drawing.Size(50, 30);
            this.buAutomatischZuweisen.TabIndex = 7;
            this.buAutomatischZuweisen.Text = "auto";
            this.toolTip1.SetToolTip(this.buAutomatischZuweisen, "Ordnet unverteilte Warenartikel automatisch freien Gebindeträgern zu.");
            this.buAutomatischZuweisen.UseVisualStyleBackColor = true;
            this.buAutomatischZuweisen.Click += new System.EventHandler(this.buAutomatischZuweisen_Click);
            // 
            // ctrlZugeordnetePositionsObjekte
            // 
            this.ctrlZugeordnetePositionsObjekte.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctrlZugeordnetePositionsObjekte.Location = new System.Drawing.Point(0, 57);
            this.ctrlZugeordnetePositionsObjekte.Name = "ctrlZugeordnetePositionsObjekte";
            this.ctrlZugeordnetePositionsObjekte.Size = new System.Drawing.Size(395, 343);
            this.ctrlZugeordnetePositionsObjekte.TabIndex = 5;
            // 
            // buRemovePositionsObjekt
            // 
            this.buRemovePositionsObjekt.Enabled = false;
            this.buRemovePositionsObjekt.Location = new System.Drawing.Point(62, 20);
            this.buRemovePositionsObjekt.Name = "buRemovePositionsObjekt";
            this.buRemovePositionsObjekt.Size = new System.Drawing.Size(50, 30);
            this.buRemovePositionsObjekt.TabIndex = 6;
            this.buRemovePositionsObjekt.Text = "▲";
            this.toolTip1.SetToolTip(this.buRemovePositionsObjekt, "Entnimmt die festgelegten Mengen (rechte Seite) von den Gebindeträgern zur Umverteilung.");
            this.buRemovePositionsObjekt.UseVisualStyleBackColor = true;
            this.buRemovePositionsObjekt.Click += new System.EventHandler(this.buRemovePositionsObjekt_Click);
            // 
            // buPositionsObjektZuordnen
            // 
            this.buPositionsObjektZuordnen.Enabled = false;
            this.buPositionsObjektZuordnen.Location = new System.Drawing.Point(6, 20);
            this.buPositionsObjektZuordnen.Name = "buPositionsObjektZuordnen";
            this.buPositionsObjektZuordnen.Size = new System.Drawing.Size(50, 30);
            this.buPositionsObjektZuordnen.TabIndex = 5;
            this.buPositionsObjektZuordnen.Text = "▼";
            this.toolTip1.SetToolTip(this.buPositionsObjektZuordnen, "Fügt unverteilte Warenartikel (oben) einem ausgewählten Gebindeträger hinzu.");
            this.buPositionsObjektZuordnen.UseVisualStyleBackColor = true;
            this.buPositionsObjektZuordnen.Click += new System.EventHandler(this.buPositionsObjektZuordnen_Click);
            // 
            // GebindeObjekteZuordnungsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbZugeordnetePositionsObjekte);
            this.Controls.Add(this.zephirSplitter1);
            this.Controls.Add(this.gbGebindeObjekte);
            this.Name = "GebindeObjekteZuordnungsControl";
            this.Size = new System.Drawing.Size(800, 400);
            this.gbGebindeObjekte.ResumeLayout(false);
            this.gbGebindeObjekte.PerformLayout();
            this.gbZugeordnetePositionsObjekte.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private WindowsControlLibrary.FocusableGroupBox gbGebindeObjekte;
        private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter1;
        private WindowsControlLibrary.FocusableGroupBox gbZugeordnetePositionsObjekte;
        private WindowsControlLibrary.BaseControls.ZephirButton buRemoveGebindeObjekt;
        private WindowsControlLibrary.BaseControls.ZephirButton buAddGebindeObjekt;
        private GebindeauswahlControl ctrlGebindeObjekte;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox itbMenge;
        private WindowsControlLibrary.BaseControls.ZephirButton buRemovePositionsObjekt;
        private WindowsControlLibrary.BaseControls.ZephirButton buPositionsObjektZuordnen;
        private GebindeauswahlControl ctrlZugeordnetePositionsObjekte;
        private WindowsControlLibrary.BaseControls.ZephirButton buAutomatischZuweisen;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
