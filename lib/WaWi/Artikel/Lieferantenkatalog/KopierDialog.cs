using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Lieferantenkatalog
{
	/// <summary>
	/// Fragt beim Kopieren eines Katalogartikels die neue Bestellnummer, den Lieferanten und ob die Staffelpreise
	/// mitkopiert werden (im ersten Stand gerufen, nirgends geschrieben). Vorbelegt mit den Angaben des Originals;
	/// die Prüfungen (leer, eindeutig) macht die Maske.
	/// </summary>
	public class KopierDialog : ZephirDialog
	{
		private ZephirLabel lbBestellnummer;
		private ZephirTextBox tbBestellnummer;
		private ZephirLabel lbLieferant;
		private WaWi.Geschäftspartner.LieferantenPicker ucLieferant;
		private CheckBox cbStaffelpreise;

		public KopierDialog(Lieferantenkatalog Original)
		{
			InitializeComponent();
			if (Original == null)
				return;
			tbBestellnummer.Text = Original.Bestellnummer;
			ucLieferant.Lieferant = Original.Lieferant;
		}

		/// <summary>Die neue Bestellnummer.</summary>
		public string InputResponse
		{
			get { return tbBestellnummer.Text.Trim(); }
		}

		/// <summary>true: die Staffelpreise werden mitkopiert.</summary>
		public bool CheckboxValue
		{
			get { return cbStaffelpreise.Checked; }
		}

		/// <summary>Der Lieferant der Kopie; null ohne Auswahl.</summary>
		public WaWi.Geschäftspartner.Lieferant Lieferant
		{
			get { return ucLieferant.Lieferant; }
		}

		/// <summary>ID des Lieferanten der Kopie; 0 ohne Auswahl.</summary>
		public int LieferantenID
		{
			get { return Lieferant == null ? 0 : Lieferant.ID; }
		}

		private void InitializeComponent()
		{
			this.lbBestellnummer = new ZephirLabel();
			this.tbBestellnummer = new ZephirTextBox();
			this.lbLieferant = new ZephirLabel();
			this.ucLieferant = new WaWi.Geschäftspartner.LieferantenPicker();
			this.cbStaffelpreise = new CheckBox();
			this.SuspendLayout();
			this.lbBestellnummer.Location = new Point(6, 9);
			this.lbBestellnummer.Size = new Size(100, 17);
			this.lbBestellnummer.Text = Sprachtools.Translate("Bestellnummer");
			this.tbBestellnummer.Location = new Point(112, 6);
			this.tbBestellnummer.Size = new Size(344, 21);
			this.lbLieferant.Location = new Point(6, 36);
			this.lbLieferant.Size = new Size(100, 17);
			this.lbLieferant.Text = Sprachtools.Translate("Lieferant");
			this.ucLieferant.InStaffelpreiseRabatte = false;
			this.ucLieferant.Location = new Point(112, 33);
			this.ucLieferant.Size = new Size(344, 21);
			this.cbStaffelpreise.Location = new Point(112, 60);
			this.cbStaffelpreise.Size = new Size(344, 21);
			this.cbStaffelpreise.Checked = true;
			this.cbStaffelpreise.Text = Sprachtools.Translate("Staffelpreise kopieren");
			this.ClientSize = new Size(462, 130);
			this.Controls.Add(this.lbBestellnummer);
			this.Controls.Add(this.tbBestellnummer);
			this.Controls.Add(this.lbLieferant);
			this.Controls.Add(this.ucLieferant);
			this.Controls.Add(this.cbStaffelpreise);
			this.Name = "KopierDialog";
			this.Text = Sprachtools.Translate("Katalogartikel kopieren");
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
