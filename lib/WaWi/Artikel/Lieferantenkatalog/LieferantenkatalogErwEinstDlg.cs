using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Lieferantenkatalog
{
	/// <summary>
	/// Erweiterte Sucheinstellungen des Lieferantenkatalogs (im ersten Stand gerufen, nirgends geschrieben): zu
	/// Suche beim Start und automatischer Suche, ob alle Spalten sortierbar sind (Suche mit JOINs), nach dem
	/// Muster von FertigungsauftragErwEinstDlg.
	/// </summary>
	public class LieferantenkatalogErwEinstDlg : WindowsControlLibrary.Base.FormErweiterteEinstellungenDialog
	{
		private CheckBox cbAllesSortierbar;

		public LieferantenkatalogErwEinstDlg()
		{
			InitializeComponent();
		}

		/// <summary>true: alle Spalten der Liste sind sortierbar (die Suche liest mit JOINs).</summary>
		public bool AllesSortierbar
		{
			get { return cbAllesSortierbar.Checked; }
			set { cbAllesSortierbar.Checked = value; }
		}

		private void InitializeComponent()
		{
			this.cbAllesSortierbar = new CheckBox();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			this.groupBox.Controls.Add(this.cbAllesSortierbar);
			this.groupBox.Size = new Size(218, 100);
			this.cbAllesSortierbar.AutoSize = true;
			this.cbAllesSortierbar.Location = new Point(12, 68);
			this.cbAllesSortierbar.Name = "cbAllesSortierbar";
			this.cbAllesSortierbar.Size = new Size(135, 19);
			this.cbAllesSortierbar.Text = Sprachtools.Translate("alles sortierbar");
			this.cbAllesSortierbar.UseVisualStyleBackColor = true;
			this.ClientSize = new Size(224, 140);
			this.Name = "LieferantenkatalogErwEinstDlg";
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
