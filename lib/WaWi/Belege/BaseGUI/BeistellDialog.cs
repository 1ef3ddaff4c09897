using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Erfassung einer Beistellposition (Artikel, Bezeichnung, Menge). Nach OK stehen die Eingaben in
	/// der Position; speichern tut der Aufrufer. Der ArtikelPicker steht vier Ebenen unter dem Dialog
	/// (Panel, Reiter, Reiterleiste), dort sucht er bei leerer Eingabe den Text aus <see cref="tbBez1"/>.
	/// </summary>
	public class BeistellDialog : ZephirBaseDialog
	{
		private readonly IArtikelPosition pos;
		private readonly bool isnew;
		private readonly bool istVerkaufsbelegeAufrufer;
		private readonly bool einlagerung;
		private readonly BelegEditFormularBase.VorundZurückzuStände buttonzustand;
		private readonly BelegController belegController;
		private readonly Token token;
		private bool nächster;

		private TabControl tabControl;
		private TabPage tabPageAllgemein;
		private Panel artikelnummerPanel;
		private ArtikelPicker ucArtikel;
		public ZephirTextBox tbBez1;
		private DecimalTextBox tbMenge;
		private Button buOK;
		private Button buAbbrechen;

		public BeistellDialog(IArtikelPosition Pos, bool Isnew, BelegEditFormularBase.VorundZurückzuStände Zustand, bool IstVerkaufsbelegeAufrufer, bool Einlagerung, BelegController BelegController, Token Token)
		{
			pos = Pos;
			isnew = Isnew;
			buttonzustand = Zustand;
			istVerkaufsbelegeAufrufer = IstVerkaufsbelegeAufrufer;
			einlagerung = Einlagerung;
			belegController = BelegController;
			token = Token;
			InitializeComponent();

			ucArtikel.Artikel = pos.Artikel;
			tbBez1.Text = pos.Bezeichnung1;
			tbMenge.Value = pos.Menge;
			ucArtikel.AuswahlGeändert += ucArtikel_AuswahlGeändert;
		}

		/// <summary>Bei einem Direktartikel auch das Hauptlager bearbeiten (der Dialog zeigt kein Lager).</summary>
		public bool HauptlagerBearbeitenWennDirektartikel { get; set; }

		/// <summary>True nach OK: der Aufrufer legt gleich die nächste Position an.</summary>
		public bool Nächster { get { return nächster; } }

		private void ucArtikel_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if (ucArtikel.Artikel != null)
				tbBez1.Text = ucArtikel.Artikel.Bezeichnung;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			if (e.Cancel || this.DialogResult != DialogResult.OK)
				return;
			pos.Artikel = ucArtikel.Artikel;
			pos.Bezeichnung1 = tbBez1.Text;
			pos.Menge = tbMenge.Value;
			nächster = true;
		}

		private void InitializeComponent()
		{
			this.tabControl = new TabControl { Dock = DockStyle.Fill };
			this.tabPageAllgemein = new TabPage(Sprachtools.Translate("Allgemein"));
			this.artikelnummerPanel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
			this.ucArtikel = new ArtikelPicker { Location = new System.Drawing.Point(100, 8), Width = 300 };
			this.tbBez1 = new ZephirTextBox { Location = new System.Drawing.Point(100, 40), Width = 300 };
			this.tbMenge = new DecimalTextBox { Location = new System.Drawing.Point(100, 72), Width = 100 };
			this.artikelnummerPanel.Controls.Add(new Label { Text = Sprachtools.Translate("Artikel"), Location = new System.Drawing.Point(8, 11), AutoSize = true });
			this.artikelnummerPanel.Controls.Add(new Label { Text = Sprachtools.Translate("Bezeichnung"), Location = new System.Drawing.Point(8, 43), AutoSize = true });
			this.artikelnummerPanel.Controls.Add(new Label { Text = Sprachtools.Translate("Menge"), Location = new System.Drawing.Point(8, 75), AutoSize = true });
			this.artikelnummerPanel.Controls.Add(this.ucArtikel);
			this.artikelnummerPanel.Controls.Add(this.tbBez1);
			this.artikelnummerPanel.Controls.Add(this.tbMenge);
			this.tabPageAllgemein.Controls.Add(this.artikelnummerPanel);
			this.tabControl.TabPages.Add(this.tabPageAllgemein);

			this.buOK = new Button { Text = Sprachtools.Translate("OK"), DialogResult = DialogResult.OK };
			this.buAbbrechen = new Button { Text = Sprachtools.Translate("Abbrechen"), DialogResult = DialogResult.Cancel, CausesValidation = false };
			FlowLayoutPanel pnButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			pnButtons.Controls.Add(this.buAbbrechen);
			pnButtons.Controls.Add(this.buOK);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(pnButtons);
			this.AcceptButton = this.buOK;
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(440, 200);
			this.Text = Sprachtools.Translate("Beistellung");
		}
	}
}
