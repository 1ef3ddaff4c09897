namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung {
	partial class FolgeverarbeitungsListView {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chArtikelnummer;
		private System.Windows.Forms.ColumnHeader chEinzelPreis;
		private System.Windows.Forms.ColumnHeader chGesamtPreis;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
			this.chEinzelPreis = new System.Windows.Forms.ColumnHeader();
			this.chGesamtPreis = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ";
			this.chTyp.Width = 100;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 200;
			// 
			// chArtikelnummer
			// 
			this.chArtikelnummer.Text = "Artikelnummer";
			// 
			// chEinzelPreis
			// 
			this.chEinzelPreis.Text = "EinzelPreis";
			// 
			// chGesamtPreis
			// 
			this.chGesamtPreis.Text = "GesamtPreis";
			// 
			// FolgeverarbeitungsListView
			// 
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chTyp,
			this.chArtikelnummer,
			this.chBezeichnung,
			this.chEinzelPreis,
			this.chGesamtPreis});
			this.EnableColorListView = true;
			this.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.FolgeverarbeitungsListView_ItemLöschen);
			this.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.FolgeverarbeitungsListView_ItemHinzufügen);
			this.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.FolgeverarbeitungsListView_ItemBearbeiten);
			this.ResumeLayout(false);

		}

		#endregion

	}
}
