namespace WaWi.Artikel.Lagerverwaltung
{
	partial class LagerverwaltungControl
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tcLagerZuordnung = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPageLagerliste = new System.Windows.Forms.TabPage();
            this.ucLagerVarianten = new ArtikelModul.LagerVariantenControl();
            this.tabPageSerienChargen = new System.Windows.Forms.TabPage();
            this.ucArtikelSeriennummern = new WaWi.Artikel.Artikelstamm.ArtikelSeriennummernControl();
            this.tabPagePlanung = new System.Windows.Forms.TabPage();
            this.ucLagerplanung = new WaWi.Artikel.Lagerverwaltung.Lagerplanung.LagerplanungControl();
            this.tabGebinde = new System.Windows.Forms.TabPage();
            this.ucGebindeAnzeige = new WaWi.Artikel.Gebindeverwaltung.GebindeAnzeigeControl();
            this.tcLagerZuordnung.SuspendLayout();
            this.tabPageLagerliste.SuspendLayout();
            this.tabPageSerienChargen.SuspendLayout();
            this.tabPagePlanung.SuspendLayout();
            this.tabGebinde.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcLagerZuordnung
            // 
            this.tcLagerZuordnung.ControlGuid = new System.Guid("e7378cc4-76f3-445a-aba1-0ef657c33c99");
            this.tcLagerZuordnung.Controls.Add(this.tabPageLagerliste);
            this.tcLagerZuordnung.Controls.Add(this.tabPageSerienChargen);
            this.tcLagerZuordnung.Controls.Add(this.tabPagePlanung);
            this.tcLagerZuordnung.Controls.Add(this.tabGebinde);
            this.tcLagerZuordnung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcLagerZuordnung.Location = new System.Drawing.Point(0, 0);
            this.tcLagerZuordnung.Name = "tcLagerZuordnung";
            this.tcLagerZuordnung.SelectedIndex = 0;
            this.tcLagerZuordnung.Size = new System.Drawing.Size(606, 152);
            this.tcLagerZuordnung.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tcLagerZuordnung.TabIndex = 1;
            // 
            // tabPageLagerliste
            // 
            this.tabPageLagerliste.Controls.Add(this.ucLagerVarianten);
            this.tabPageLagerliste.Location = new System.Drawing.Point(4, 24);
            this.tabPageLagerliste.Name = "tabPageLagerliste";
            this.tabPageLagerliste.Size = new System.Drawing.Size(598, 124);
            this.tabPageLagerliste.TabIndex = 0;
            this.tabPageLagerliste.Text = "Lager";
            // 
            // ucLagerVarianten
            // 
            this.ucLagerVarianten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucLagerVarianten.Location = new System.Drawing.Point(0, 0);
            this.ucLagerVarianten.Name = "ucLagerVarianten";
            this.ucLagerVarianten.Protected = false;
            this.ucLagerVarianten.ShowProduktionsInfo = false;
            this.ucLagerVarianten.Size = new System.Drawing.Size(598, 124);
            this.ucLagerVarianten.TabIndex = 0;
            this.ucLagerVarianten.VKPEinheit = "";
            // 
            // tabPageSerienChargen
            // 
            this.tabPageSerienChargen.Controls.Add(this.ucArtikelSeriennummern);
            this.tabPageSerienChargen.Location = new System.Drawing.Point(4, 24);
            this.tabPageSerienChargen.Name = "tabPageSerienChargen";
            this.tabPageSerienChargen.Size = new System.Drawing.Size(598, 124);
            this.tabPageSerienChargen.TabIndex = 1;
            this.tabPageSerienChargen.Text = "Objekte";
            // 
            // ucArtikelSeriennummern
            // 
            this.ucArtikelSeriennummern.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucArtikelSeriennummern.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucArtikelSeriennummern.Location = new System.Drawing.Point(0, 0);
            this.ucArtikelSeriennummern.Name = "ucArtikelSeriennummern";
            this.ucArtikelSeriennummern.Size = new System.Drawing.Size(598, 124);
            this.ucArtikelSeriennummern.TabIndex = 0;
            // 
            // tabPagePlanung
            // 
            this.tabPagePlanung.Controls.Add(this.ucLagerplanung);
            this.tabPagePlanung.Location = new System.Drawing.Point(4, 24);
            this.tabPagePlanung.Name = "tabPagePlanung";
            this.tabPagePlanung.Size = new System.Drawing.Size(598, 124);
            this.tabPagePlanung.TabIndex = 2;
            this.tabPagePlanung.Text = "Planung";
            // 
            // ucLagerplanung
            // 
            this.ucLagerplanung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucLagerplanung.Location = new System.Drawing.Point(0, 0);
            this.ucLagerplanung.Name = "ucLagerplanung";
            this.ucLagerplanung.Size = new System.Drawing.Size(598, 124);
            this.ucLagerplanung.TabIndex = 0;
            // 
            // tabGebinde
            // 
            this.tabGebinde.Controls.Add(this.ucGebindeAnzeige);
            this.tabGebinde.Location = new System.Drawing.Point(4, 24);
            this.tabGebinde.Name = "tabGebinde";
            this.tabGebinde.Size = new System.Drawing.Size(598, 124);
            this.tabGebinde.TabIndex = 3;
            this.tabGebinde.Text = "Gebinde";
            // 
            // ucGebindeAnzeige
            // 
            this.ucGebindeAnzeige.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGebindeAnzeige.Location = new System.Drawing.Point(0, 0);
            this.ucGebindeAnzeige.Name = "ucGebindeAnzeige";
            this.ucGebindeAnzeige.Size = new System.Drawing.Size(598, 124);
            this.ucGebindeAnzeige.TabIndex = 0;
            // 
            // LagerverwaltungControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tcLagerZuordnung);
            this.Name = "LagerverwaltungControl";
            this.Size = new System.Drawing.Size(606, 152);
            this.tcLagerZuordnung.ResumeLayout(false);
            this.tabPageLagerliste.ResumeLayout(false);
            this.tabPageSerienChargen.ResumeLayout(false);
            this.tabPagePlanung.ResumeLayout(false);
            this.tabGebinde.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

        private WindowsControlLibrary.BaseControls.ZephirTabControl tcLagerZuordnung;
        private System.Windows.Forms.TabPage tabPageLagerliste;
        private ArtikelModul.LagerVariantenControl ucLagerVarianten;
        private System.Windows.Forms.TabPage tabPageSerienChargen;
        private Artikelstamm.ArtikelSeriennummernControl ucArtikelSeriennummern;
        private System.Windows.Forms.TabPage tabPagePlanung;
        private Lagerplanung.LagerplanungControl ucLagerplanung;
        private System.Windows.Forms.TabPage tabGebinde;
        private Gebindeverwaltung.GebindeAnzeigeControl ucGebindeAnzeige;
    }
}
