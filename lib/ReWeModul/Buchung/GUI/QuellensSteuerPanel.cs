using System.Windows.Forms;
using FiBuModul.Base;
using FiBuModul.Steuerschlüssel;
using ReWeModul.Buchung.Data;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

namespace ReWeModul.Buchung.GUI
{
	/// <summary>
	/// Zeigt die Quellensteuer (Gewinn, MwSt, GwSt) einer Standardbuchung oder eines Belegs:
	/// Art, Schlüssel, Konto und Betrag.
	/// </summary>
	public class QuellensSteuerPanel : UserControl
	{
		private GroupBox gbQuellensteuer;
		private ZephirListView lvQuellensteuer;
		private ColumnHeader chArt;
		private ColumnHeader chSchlüssel;
		private ColumnHeader chKonto;
		private ColumnHeader chBetrag;

		public QuellensSteuerPanel()
		{
			this.InitializeComponent();
		}

		/// <summary>Die angezeigte Liste.</summary>
		public ZephirListView QuellensteuerListView => this.lvQuellensteuer;

		/// <summary>Lädt die Quellensteuer der Buchung; Gegenkonto ist das Personenkonto der Buchung
		/// (Soll, sonst Haben). gebucht = false: Werte der Eingabe, noch nicht gespeichert.</summary>
		public void QuellenSteuerMaskenladen(Standardbuchung Buchung, IKontoInterface KontoSoll, IKontoInterface KontoHaben, bool gebucht = true)
		{
			this.lvQuellensteuer.Items.Clear();
			this.gbQuellensteuer.Text = Sprachtools.Translate(gebucht ? "Quellensteuer (gebucht)" : "Quellensteuer");
			if (Buchung == null)
				return;
			var konto = KontoSoll ?? KontoHaben;
			this.Zeile("Gewinn", Buchung.QStSchlüsselGewinn, konto, Buchung.QStGewinnBetrag);
			this.Zeile("MwSt", Buchung.QStSchlüsselMwSt, konto, Buchung.QStMwStBetrag);
			this.Zeile("GwSt", Buchung.QStSchlüsselGwSt, konto, Buchung.QStGwStBetrag);
		}

		/// <summary>Lädt die Quellensteuerbeträge des Belegs (null: leer).</summary>
		public void QuellenSteuerMaskenladen(IBeleg Beleg)
		{
			this.lvQuellensteuer.Items.Clear();
			this.gbQuellensteuer.Text = Sprachtools.Translate("Quellensteuer");
			if (Beleg == null)
				return;
			this.Zeile("Gewinn", null, null, Beleg.QStGewinnBetrag);
			this.Zeile("MwSt", null, null, Beleg.QStMwStBetrag);
			this.Zeile("GwSt", null, null, Beleg.QStGwStBetrag);
		}

		private void Zeile(string Art, Steuerschlüssel Schlüssel, IKontoInterface Konto, decimal Betrag)
		{
			if (Schlüssel == null && Betrag == 0)
				return;
			var item = new ListViewItem(Sprachtools.Translate(Art));
			item.SubItems.Add(Schlüssel != null ? Schlüssel.Bezeichnung : "");
			item.SubItems.Add(Konto != null ? Konto.KontoNr.ToString() : "");
			item.SubItems.Add(Betrag.ToString("N2"));
			this.lvQuellensteuer.Items.Add(item);
		}

		private void InitializeComponent()
		{
			this.gbQuellensteuer = new GroupBox();
			this.lvQuellensteuer = new ZephirListView();
			this.chArt = new ColumnHeader();
			this.chSchlüssel = new ColumnHeader();
			this.chKonto = new ColumnHeader();
			this.chBetrag = new ColumnHeader();
			this.gbQuellensteuer.SuspendLayout();
			this.SuspendLayout();
			this.chArt.Text = "Art";
			this.chArt.Width = 80;
			this.chSchlüssel.Text = "Schlüssel";
			this.chSchlüssel.Width = 180;
			this.chKonto.Text = "Konto";
			this.chKonto.Width = 90;
			this.chBetrag.Text = "Betrag";
			this.chBetrag.TextAlign = HorizontalAlignment.Right;
			this.chBetrag.Width = 100;
			this.lvQuellensteuer.Columns.AddRange(new ColumnHeader[] { this.chArt, this.chSchlüssel, this.chKonto, this.chBetrag });
			this.lvQuellensteuer.Dock = DockStyle.Fill;
			this.lvQuellensteuer.FullRowSelect = true;
			this.lvQuellensteuer.Name = "lvQuellensteuer";
			this.lvQuellensteuer.View = View.Details;
			this.gbQuellensteuer.Controls.Add(this.lvQuellensteuer);
			this.gbQuellensteuer.Dock = DockStyle.Fill;
			this.gbQuellensteuer.Name = "gbQuellensteuer";
			this.gbQuellensteuer.Text = "Quellensteuer";
			this.Controls.Add(this.gbQuellensteuer);
			this.Name = "QuellensSteuerPanel";
			this.Size = new System.Drawing.Size(535, 300);
			this.gbQuellensteuer.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
