using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Artikelstamm
{
	/// <summary>
	/// Erweiterte Sucheinstellungen der Artikelsuche: zu Suche beim Start und automatischer Suche die Suche in den
	/// Kundenartikelnummern, nach dem Muster von FertigungsauftragErwEinstDlg.
	/// </summary>
	public class ArtikelErwEinstDlg : WindowsControlLibrary.Base.FormErweiterteEinstellungenDialog
	{
		private CheckBox cbKundenartikel;

		public ArtikelErwEinstDlg()
		{
			InitializeComponent();
		}

		/// <summary>true: die Suche sucht auch in den Kundenartikelnummern.</summary>
		public bool KundenartikelSuchModus
		{
			get { return cbKundenartikel.Checked; }
			set { cbKundenartikel.Checked = value; }
		}

		private void InitializeComponent()
		{
			this.cbKundenartikel = new CheckBox();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			this.groupBox.Controls.Add(this.cbKundenartikel);
			this.groupBox.Size = new Size(218, 100);
			this.cbKundenartikel.AutoSize = true;
			this.cbKundenartikel.Location = new Point(12, 68);
			this.cbKundenartikel.Name = "cbKundenartikel";
			this.cbKundenartikel.Text = Sprachtools.Translate("In Kundenartikelnummern suchen");
			this.cbKundenartikel.UseVisualStyleBackColor = true;
			this.ClientSize = new Size(224, 140);
			this.Name = "ArtikelErwEinstDlg";
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
