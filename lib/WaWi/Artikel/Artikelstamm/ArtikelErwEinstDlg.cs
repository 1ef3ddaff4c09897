using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Artikelstamm
{
	/// <summary>
	/// Erweiterte Sucheinstellungen der Artikelsuche: Suche beim Start, automatische Suche bei der Eingabe und
	/// die Suche in den Kundenartikelnummern. Der Aufrufer setzt die Werte vor dem Öffnen und liest sie danach.
	/// </summary>
	public class ArtikelErwEinstDlg : ZephirDialog
	{
		private ZephirCheckBox cbSucheBeimStart;
		private ZephirCheckBox cbAutomatischeSuche;
		private ZephirCheckBox cbKundenartikel;
		private bool sucheBeimStart;
		private bool automatischeSuche;
		private bool kundenartikelSuchModus;

		public ArtikelErwEinstDlg()
		{
			InitializeComponent();
		}

		public bool SucheBeimStart
		{
			get { return sucheBeimStart; }
			set { sucheBeimStart = value; cbSucheBeimStart.Checked = value; }
		}

		public bool AutomatischeSuche
		{
			get { return automatischeSuche; }
			set { automatischeSuche = value; cbAutomatischeSuche.Checked = value; }
		}

		public bool KundenartikelSuchModus
		{
			get { return kundenartikelSuchModus; }
			set { kundenartikelSuchModus = value; cbKundenartikel.Checked = value; }
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			sucheBeimStart = cbSucheBeimStart.Checked;
			automatischeSuche = cbAutomatischeSuche.Checked;
			kundenartikelSuchModus = cbKundenartikel.Checked;
		}

		private void InitializeComponent()
		{
			cbSucheBeimStart = new ZephirCheckBox();
			cbAutomatischeSuche = new ZephirCheckBox();
			cbKundenartikel = new ZephirCheckBox();
			SuspendLayout();
			cbSucheBeimStart.Location = new Point(12, 12);
			cbSucheBeimStart.Size = new Size(300, 22);
			cbSucheBeimStart.Text = Sprachtools.Translate("Suche beim Start");
			cbAutomatischeSuche.Location = new Point(12, 40);
			cbAutomatischeSuche.Size = new Size(300, 22);
			cbAutomatischeSuche.Text = Sprachtools.Translate("Automatische Suche bei der Eingabe");
			cbKundenartikel.Location = new Point(12, 68);
			cbKundenartikel.Size = new Size(300, 22);
			cbKundenartikel.Text = Sprachtools.Translate("In Kundenartikelnummern suchen");
			OkButton.Click += new System.EventHandler(OkButton_Click);
			ClientSize = new Size(330, 140);
			Controls.Add(cbSucheBeimStart);
			Controls.Add(cbAutomatischeSuche);
			Controls.Add(cbKundenartikel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Name = "ArtikelErwEinstDlg";
			Text = Sprachtools.Translate("Erweiterte Sucheinstellungen");
			ResumeLayout(false);
		}
	}
}
