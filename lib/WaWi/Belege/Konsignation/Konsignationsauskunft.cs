using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.Konsignation
{
	/// <summary>Ein Bestand in einem Konsignationslager: Lagerplatz, Artikel und Menge (Tabelle lagervariante).</summary>
	public class Konsignationsbestand
	{
		public int LagerVarianteID;
		public string Lager;
		public string Lagerort;
		public string Lagerplatz;
		public string Artikelnummer;
		public string Bezeichnung;
		public decimal Bestand;
	}

	/// <summary>
	/// Logistik > Konsignationsauskunft: die Bestände der Kunden- und Lieferantenkonsignationslager (Lagerbereiche vom
	/// Typ <see cref="LagerTyp.Kundenkonsignationslager"/> und <see cref="LagerTyp.Lieferantenkonsignationslager"/>)
	/// je Lagerplatz und Artikel; die Maske zeigt nur an.
	/// </summary>
	public class Konsignationsauskunft : Form
	{
		private readonly User user;
		private readonly ListView lvBestände = new ListView();
		private readonly Panel pnKnöpfe = new Panel { Dock = DockStyle.Bottom, Height = 34 };
		private readonly Button buAktualisieren = new Button();

		public Konsignationsauskunft(User User)
		{
			user = User;
			Text = Sprachtools.Translate("Konsignationsauskunft");
			Size = new Size(800, 480);
			lvBestände.Dock = DockStyle.Fill;
			lvBestände.View = View.Details;
			lvBestände.FullRowSelect = true;
			lvBestände.HideSelection = false;
			foreach (string spalte in new string[] { "Lager", "Lagerort", "Lagerplatz", "Artikel-Nr.", "Bezeichnung", "Bestand" })
				lvBestände.Columns.Add(Sprachtools.Translate(spalte), 125);
			lvBestände.Columns[5].TextAlign = HorizontalAlignment.Right;
			buAktualisieren.Text = Sprachtools.Translate("Aktualisieren");
			buAktualisieren.Location = new Point(8, 5);
			buAktualisieren.Width = 110;
			buAktualisieren.Click += delegate { Laden(); };
			pnKnöpfe.Controls.Add(buAktualisieren);
			Controls.Add(lvBestände);
			Controls.Add(pnKnöpfe);
			Laden();
		}

		public ListView Liste => lvBestände;

		/// <summary>Die Bestände (ungleich 0) der Konsignationslager, nach Lager, Lagerort, Lagerplatz und Artikel.</summary>
		public static List<Konsignationsbestand> Lesen(User User)
		{
			List<Konsignationsbestand> liste = new List<Konsignationsbestand>();
			using (DataReaderEx rd = User.Datenbankverbindung.getResultReaderEx(
				"SELECT lv.LagerVarianteID, b.eTyp, o.aBez AS Lagerort, p.aBez AS Lagerplatz, v.aArtikelNummer, v.aBez, lv.fpBestand"
				+ " FROM lagervariante lv JOIN lagerplatz p ON p.LagerplatzID = lv.LagerplatzID"
				+ " JOIN lagerbereich b ON b.LagerbereichID = p.LagerbereichID LEFT JOIN lagerort o ON o.LagerOrtID = b.LagerOrtID"
				+ " LEFT JOIN varianten v ON v.VariantenID = lv.VariantenID"
				+ " WHERE b.eTyp IN (@kunde, @lieferant) AND lv.fpBestand <> 0 ORDER BY b.eTyp, o.aBez, p.aBez, v.aArtikelNummer",
				new Parameter("kunde", LagerTyp.Kundenkonsignationslager.ID), new Parameter("lieferant", LagerTyp.Lieferantenkonsignationslager.ID)))
			{
				while (rd.Read())
				{
					liste.Add(new Konsignationsbestand
					{
						LagerVarianteID = rd.GetInt32("LagerVarianteID"),
						Lager = rd.GetInt32("eTyp") == LagerTyp.Kundenkonsignationslager.ID ? LagerTyp.Kundenkonsignationslager.ToString() : LagerTyp.Lieferantenkonsignationslager.ToString(),
						Lagerort = rd.GetNullsafeString("Lagerort") ?? "",
						Lagerplatz = rd.GetNullsafeString("Lagerplatz") ?? "",
						Artikelnummer = rd.GetNullsafeString("aArtikelNummer") ?? "",
						Bezeichnung = rd.GetNullsafeString("aBez") ?? "",
						Bestand = Convert.ToDecimal(rd["fpBestand"]),
					});
				}
			}
			return liste;
		}

		/// <summary>Füllt die Liste neu.</summary>
		public void Laden()
		{
			lvBestände.BeginUpdate();
			lvBestände.Items.Clear();
			foreach (Konsignationsbestand b in Lesen(user))
			{
				ListViewItem item = new ListViewItem(new string[] { b.Lager, b.Lagerort, b.Lagerplatz, b.Artikelnummer, b.Bezeichnung, b.Bestand.ToString("0.###") });
				item.Tag = b.LagerVarianteID;
				lvBestände.Items.Add(item);
			}
			lvBestände.EndUpdate();
		}
	}
}
