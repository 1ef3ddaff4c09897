using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Artikel.Auswertung.Historie
{
	/// <summary>
	/// Reiter "Produktion" der Artikelauskunft: die Fertigungsaufträge der Technologie des gewählten Artikels
	/// (Datum, Technologie, Status, Version, Werkbereich, Auftragsnummer, Ausschuss).
	/// </summary>
	public class ProduktionsHistoryMuske : ZephirUserControl
	{
		private ArtikelPicker ucArtikel;
		private Button btSuchen;
		public ZephirVirtualListView vlvProduktion;
		private Form form;

		public ProduktionsHistoryMuske()
		{
			ucArtikel = new ArtikelPicker();
			ucArtikel.Location = new Point(8, 8);
			ucArtikel.Width = 400;
			btSuchen = new Button();
			btSuchen.Text = Sprachtools.Translate("Suchen");
			btSuchen.Location = new Point(420, 8);
			btSuchen.Click += delegate { StarteSuchen(); };
			vlvProduktion = new ZephirVirtualListView();
			vlvProduktion.View = View.Details;
			vlvProduktion.FullRowSelect = true;
			vlvProduktion.Location = new Point(8, 40);
			vlvProduktion.Size = new Size(960, 500);
			vlvProduktion.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			foreach (string spalte in new string[] { "Datum", "Technologie", "Status", "Version", "Werkbereich", "Auftrag", "Ausschuss" })
				vlvProduktion.Columns.Add(Sprachtools.Translate(spalte), 120);
			vlvProduktion.QueryItem += new QueryItemHandler(vlvProduktion_QueryItem);
			Controls.Add(ucArtikel);
			Controls.Add(btSuchen);
			Controls.Add(vlvProduktion);
			Size = new Size(976, 560);
		}

		public Form Form
		{
			get { return form; }
			set { form = value; }
		}

		public ArtikelPicker UcArtikel
		{
			get { return ucArtikel; }
		}

		/// <summary>
		/// Sucht die Fertigungsaufträge zur Technologie des gewählten Artikels.
		/// </summary>
		public void StarteSuchen()
		{
			if (ucArtikel.Artikel == null)
			{
				vlvProduktion.Empty();
				return;
			}
			vlvProduktion.Init(User.Current.Datenbankverbindung,
				"SELECT fa.AuftragID, fa.dateAngelegt AS dateAngelegtAm, t.ABEZEICHNUNG, fa.eStatus, fa.aVersion AS aBelegPositionsNummer, " +
				"w.aBeschreibung, t.Version, fa.aAuftragNummer AS aAuftragnummer, fa.fpAusschuss, '' AS fpEingelagert " +
				"FROM fertigungsauftrag fa JOIN varianten v ON v.technologieID=fa.OriginalTechnologieID " +
				"LEFT JOIN technologie t ON t.TECHNOLOGIEID=fa.TechnologieID LEFT JOIN werkbereich w ON w.WerkBereichID=fa.WerkbereichID " +
				"WHERE v.VariantenID=" + ucArtikel.Artikel.ID + " ORDER BY fa.dateAngelegt DESC", "AuftragID");
		}

		private void vlvProduktion_QueryItem(ListViewItem lvi, DataRecordEx dr)
		{
			lvi.Text = dr.IsDBNull("dateAngelegtAm") ? "" : dr.GetDateTime("dateAngelegtAm").ToShortDateString();
			lvi.SubItems.Add(dr.GetNullsafeString("ABEZEICHNUNG"));
			WindowsControlLibrary.Interfaces.FertigungsauftragStatus status = WindowsControlLibrary.Interfaces.FertigungsauftragStatus.GetByID(dr.GetNullsafeInt("eStatus"));
			lvi.SubItems.Add(status == null ? "" : status.Bezeichnung);
			lvi.SubItems.Add(dr.GetNullsafeString("aBelegPositionsNummer"));
			lvi.SubItems.Add(dr.GetNullsafeString("aBeschreibung"));
			lvi.SubItems.Add(dr.GetNullsafeString("aAuftragnummer"));
			lvi.SubItems.Add(dr.IsDBNull("fpAusschuss") ? "" : dr.GetDecimal("fpAusschuss").ToString("N2"));
		}
	}
}
