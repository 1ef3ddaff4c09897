using System;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Die Steuerelemente des Artikelpositionsdialogs, die seine ältere Fassung (BelegeModul) noch nicht kennt,
	/// der Direktartikeldialog und die Staffelübernahme aber ansprechen: Konsignation EK/VK, Lagerbestand,
	/// die Bestellnummer-Beschriftung und die FA-Bemerkung.
	/// </summary>
	public partial class ArtikelAuswahlDialog
	{
		protected internal ZephirCheckBox cbVerkaufKonsignation;
		protected internal ZephirCheckBox cbEinkaufKonsignation;
		protected ZephirButton buLagerbestand;
		protected ZephirLabel lBestellNummer;
		protected ZephirLabel laFABemerkung;
		protected ZephirTextBox ztbFA_Bemerkung;
		protected ZephirButton zbInfoFA_Bemerkung;

		/// <summary>Konsignation ist nur mit einer Konsignationslizenz möglich.</summary>
		private bool konsignationErlaubt;

		/// <summary>
		/// Standard Konstruktor für den Windows Designer
		/// </summary>
		public ArtikelAuswahlDialog() : base()
		{
			this.InitializeComponent();
			this.SteuerelementeErgänzen(false);
		}

		/// <summary>
		/// Legt die zusätzlichen Steuerelemente an (nach InitializeComponent, vor den Designern der abgeleiteten
		/// Dialoge). Konsignation: Vorgabe für neue Positionen eines Konsignationsbelegs.
		/// </summary>
		private void SteuerelementeErgänzen(bool Konsignation)
		{
			this.cbVerkaufKonsignation = new ZephirCheckBox();
			this.cbEinkaufKonsignation = new ZephirCheckBox();
			this.buLagerbestand = new ZephirButton();
			this.lBestellNummer = new ZephirLabel();
			this.laFABemerkung = new ZephirLabel();
			this.ztbFA_Bemerkung = new ZephirTextBox();
			this.zbInfoFA_Bemerkung = new ZephirButton();

			this.cbVerkaufKonsignation.AutoSize = true;
			this.cbVerkaufKonsignation.Location = new System.Drawing.Point(404, 135);
			this.cbVerkaufKonsignation.Name = "cbVerkaufKonsignation";
			this.cbVerkaufKonsignation.Text = "Konsignation VK";
			this.cbVerkaufKonsignation.CheckedChanged += new EventHandler(this.cbVerkaufKonsignation_CheckedChanged);
			this.cbEinkaufKonsignation.AutoSize = true;
			this.cbEinkaufKonsignation.Location = new System.Drawing.Point(520, 135);
			this.cbEinkaufKonsignation.Name = "cbEinkaufKonsignation";
			this.cbEinkaufKonsignation.Text = "Konsignation EK";
			this.cbEinkaufKonsignation.CheckedChanged += new EventHandler(this.cbEinkaufKonsignation_CheckedChanged);
			this.panelExtension.Controls.Add(this.cbVerkaufKonsignation);
			this.panelExtension.Controls.Add(this.cbEinkaufKonsignation);

			this.buLagerbestand.Location = new System.Drawing.Point(600, 80);
			this.buLagerbestand.Name = "buLagerbestand";
			this.buLagerbestand.Size = new System.Drawing.Size(19, 21);
			this.buLagerbestand.Text = "L";
			this.toolTip.SetToolTip(this.buLagerbestand, "Zeigt den aktuellen Lagerbestand, Bestellungen und Fertigungsaufträge des Artikels an");
			this.buLagerbestand.Click += new EventHandler(this.buLagerbestand_Click);
			this.tabPageAllgemein.Controls.Add(this.buLagerbestand);

			this.lBestellNummer.Location = new System.Drawing.Point(312, 171);
			this.lBestellNummer.Name = "lBestellNummer";
			this.lBestellNummer.Size = new System.Drawing.Size(88, 23);
			this.lBestellNummer.Text = "Bestell-Nr.";
			this.lBestellNummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lBestellNummer.Visible = false;
			this.tabPageAllgemein.Controls.Add(this.lBestellNummer);

			// Keine Positionseigenschaft hält eine eigene FA-Bemerkung: die Felder bleiben verborgen.
			this.laFABemerkung.Name = "laFABemerkung";
			this.laFABemerkung.Size = new System.Drawing.Size(100, 23);
			this.laFABemerkung.Text = "FA-Bemerkung";
			this.laFABemerkung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.laFABemerkung.Visible = false;
			this.ztbFA_Bemerkung.Name = "ztbFA_Bemerkung";
			this.ztbFA_Bemerkung.Size = new System.Drawing.Size(300, 21);
			this.ztbFA_Bemerkung.Visible = false;
			this.zbInfoFA_Bemerkung.Name = "zbInfoFA_Bemerkung";
			this.zbInfoFA_Bemerkung.Size = new System.Drawing.Size(19, 21);
			this.zbInfoFA_Bemerkung.Text = "i";
			this.zbInfoFA_Bemerkung.Visible = false;
			this.panelExtension.Controls.Add(this.laFABemerkung);
			this.panelExtension.Controls.Add(this.ztbFA_Bemerkung);
			this.panelExtension.Controls.Add(this.zbInfoFA_Bemerkung);

			if (User.Current == null || pos == null)
				return;
			konsignationErlaubt = CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.Konsignation) > 0;
			cbVerkaufKonsignation.Visible = cbEinkaufKonsignation.Visible = konsignationErlaubt;
			cbVerkaufKonsignation.Checked = pos.VerkaufKonsignation || (isnew && Konsignation && IstVerkaufsbelegeAufrufer);
			cbEinkaufKonsignation.Checked = pos.EinkaufKonsignation || (isnew && Konsignation && !IstVerkaufsbelegeAufrufer);
			cbVerkaufKonsignation.Protected = cbEinkaufKonsignation.Protected = pos.Beleg.FakturawerteGeschützt || pos is WaWi.Belege.Base.FolgeArtikelPosition;
		}

		private void cbVerkaufKonsignation_CheckedChanged(object sender, EventArgs e)
		{
			if (pos != null)
				pos.VerkaufKonsignation = konsignationErlaubt && cbVerkaufKonsignation.Checked;
		}

		private void cbEinkaufKonsignation_CheckedChanged(object sender, EventArgs e)
		{
			if (pos != null)
				pos.EinkaufKonsignation = konsignationErlaubt && cbEinkaufKonsignation.Checked;
		}

		/// <summary>
		/// Bestand, Bestellungen, Reservierungen und Verfügungen des gewählten Artikels.
		/// </summary>
		private void buLagerbestand_Click(object sender, EventArgs e)
		{
			WaWi.Artikel.Artikelstamm.Artikel artikel = this.ucArtikel.Artikel;
			if (artikel == null)
				return;
			string inhalt = Sprachtools.Translate("Lagerbestand") + "\t: " + artikel.Bestand.ToString("#,##0.####") + "\r\n"
				+ Sprachtools.Translate("Bestellt") + "\t: " + artikel.Bestellt.ToString("#,##0.####") + "\r\n"
				+ Sprachtools.Translate("Reserviert") + "\t: " + artikel.Reserviert.ToString("#,##0.####") + "\r\n"
				+ Sprachtools.Translate("Verfügt") + "\t: " + artikel.Verfügt.ToString("#,##0.####");
			using (EventLogWindow evl = new EventLogWindow(inhalt, Sprachtools.Translate("Lagerbestand") + " " + artikel.Artikelnummer))
				evl.ShowDialog(this);
		}
	}
}
