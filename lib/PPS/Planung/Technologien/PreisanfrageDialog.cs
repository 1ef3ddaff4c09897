using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Auswahl einer Preisanfrage (Einkaufsbeleg des Typs, mit dem der FremdleistungController die
	/// Preisanfragen einer Fremdleistung anlegt) zu einer Artikelvariante, um sie einer Technologieposition
	/// zuzuordnen. Jede Zeile ist eine Position der Preisanfrage; ihr Tag ist die
	/// BestellungArtikelPositionenID, die nach OK in AusgewähltePreisanfrage steht.
	/// </summary>
	public class PreisanfrageDialog : ZephirDialog
	{
		private ListView lvPreisanfragen;
		private ListViewItem ausgewählt;

		public PreisanfrageDialog(int ArtikelVariantenID, string Titel)
		{
			InitializeComponent();
			Text = Sprachtools.Translate("Preisanfrage zuordnen") + (string.IsNullOrEmpty(Titel) ? "" : ": " + Titel);
			if (User.Current != null)
				Laden(ArtikelVariantenID);
		}

		/// <summary>
		/// Die gewählte Zeile (Tag: BestellungArtikelPositionenID) oder null.
		/// </summary>
		public ListViewItem AusgewähltePreisanfrage
		{
			get { return ausgewählt; }
		}

		private void Laden(int ArtikelVariantenID)
		{
			lvPreisanfragen.BeginUpdate();
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT p.bestellungartikelpositionenid, b.belegnummer, l.afirm1, p.abez1, p.fpmenge, p.fpeinzelpreis, p.datelieferfrist"
				+ " FROM bestellungartikelpositionen p"
				+ " JOIN einkaufbeleg b ON b.belegid = p.bestellungid"
				+ " LEFT JOIN kunden l ON l.kundenid = b.geschaeftspartnerid"
				+ " WHERE p.artikelid = ? AND b.belegtyp = ?"
				+ " ORDER BY b.belegnummer DESC",
				new Parameter("artikelid", ArtikelVariantenID), new Parameter("belegtyp", (int)BelegTyp.AnfrageOK)))
			{
				while (rd.Read())
				{
					ListViewItem zeile = new ListViewItem(rd.GetNullsafeInt("belegnummer").ToString());
					zeile.SubItems.Add(rd.GetNullsafeString("afirm1"));
					zeile.SubItems.Add(rd.GetNullsafeString("abez1"));
					zeile.SubItems.Add(rd.GetNullsafeDecimal("fpmenge").ToString("n2"));
					zeile.SubItems.Add(rd.GetNullsafeDecimal("fpeinzelpreis").ToString("n2"));
					DateTime termin = rd.GetNullsafeDateTime("datelieferfrist");
					zeile.SubItems.Add(termin.Year > 1900 ? termin.ToShortDateString() : "");
					zeile.Tag = rd.GetInt32("bestellungartikelpositionenid");
					lvPreisanfragen.Items.Add(zeile);
				}
			}
			lvPreisanfragen.EndUpdate();
		}

		private void Übernehmen()
		{
			ausgewählt = lvPreisanfragen.SelectedItems.Count > 0 ? lvPreisanfragen.SelectedItems[0] : null;
		}

		private void InitializeComponent()
		{
			lvPreisanfragen = new ListView();
			SuspendLayout();
			lvPreisanfragen.Dock = DockStyle.Fill;
			lvPreisanfragen.FullRowSelect = true;
			lvPreisanfragen.HideSelection = false;
			lvPreisanfragen.MultiSelect = false;
			lvPreisanfragen.View = View.Details;
			foreach (string spalte in new[] { "Beleg", "Lieferant", "Bezeichnung", "Menge", "Einzelpreis", "Liefertermin" })
				lvPreisanfragen.Columns.Add(Sprachtools.Translate(spalte), 100);
			lvPreisanfragen.ItemActivate += delegate { Übernehmen(); if (ausgewählt != null) DialogResult = DialogResult.OK; };
			Controls.Add(lvPreisanfragen);
			lvPreisanfragen.BringToFront();
			ClientSize = new System.Drawing.Size(640, 360);
			Name = "PreisanfrageDialog";
			FormClosing += delegate { if (DialogResult == DialogResult.OK) Übernehmen(); };
			ResumeLayout(false);
		}
	}
}
