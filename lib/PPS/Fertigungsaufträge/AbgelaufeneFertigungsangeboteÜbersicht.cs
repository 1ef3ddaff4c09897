using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// The production quotes whose deadline has passed (the earliest delivery date of the documents they are assigned
	/// to lies before today) and that are not completed: number, routing, deadline; the order list shows it on request
	/// (FertigungsauftragFormular.AbgelaufeneAngeboteAnzeigen).
	/// </summary>
	public class AbgelaufeneFertigungsangeboteÜbersicht : Form
	{
		private readonly ListView lvAngebote = new ListView();
		private readonly Button buSchließen = new Button();

		public AbgelaufeneFertigungsangeboteÜbersicht()
		{
			Text = Sprachtools.Translate("Abgelaufene Fertigungsangebote");
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(560, 340);
			lvAngebote.View = View.Details;
			lvAngebote.FullRowSelect = true;
			lvAngebote.SetBounds(10, 10, 540, 280);
			lvAngebote.Columns.Add(Sprachtools.Translate("Nummer"), 120);
			lvAngebote.Columns.Add(Sprachtools.Translate("Technologie"), 120);
			lvAngebote.Columns.Add(Sprachtools.Translate("Bezeichnung"), 180);
			lvAngebote.Columns.Add(Sprachtools.Translate("Frist"), 100);
			buSchließen.Text = Sprachtools.Translate("Schließen");
			buSchließen.SetBounds(475, 300, 75, 28);
			buSchließen.DialogResult = DialogResult.OK;
			Controls.AddRange(new Control[] { lvAngebote, buSchließen });
			AcceptButton = buSchließen;
			CancelButton = buSchließen;
			if (User.Current != null)
				Laden(User.Current.Datenbankverbindung);
		}

		/// <summary>The number of expired quotes listed.</summary>
		public int Anzahl
		{
			get { return lvAngebote.Items.Count; }
		}

		private void Laden(DB_Connection db)
		{
			string sql = "SELECT f.AuftragID, f.aAuftragnummer, t.aTechnologienummer, t.aBezeichnung, MIN(bap.dateLieferfrist) AS frist"
				+ " FROM fertigungsauftrag f JOIN technologie t ON t.TechnologieID = f.TechnologieID"
				+ " JOIN feauftragbelegzuordnung fabz ON fabz.FeAuftragID = f.AuftragID"
				+ " JOIN bestellungartikelpositionen bap ON bap.BestellungArtikelPositionenID = fabz.BestellungArtikelPositionenID"
				+ " WHERE f.bFertigungsauftragTyp = @typ AND f.eStatus <> @abgeschlossen AND f.bArchiv = 0"
				+ " GROUP BY f.AuftragID, f.aAuftragnummer, t.aTechnologienummer, t.aBezeichnung"
				+ " HAVING MIN(bap.dateLieferfrist) < @heute ORDER BY frist";
			using (DataReaderEx dr = db.getResultReaderEx(sql, new Parameter("typ", (int)FertigungsauftragTyp.Angebot),
				new Parameter("abgeschlossen", FertigungsauftragStatus.Abgeschlossen.ID), new Parameter("heute", DateTime.Today)))
			{
				while (dr.Read())
				{
					ListViewItem item = new ListViewItem(new string[]
					{
						dr.GetNullsafeString("aAuftragnummer"), dr.GetNullsafeString("aTechnologienummer"), dr.GetNullsafeString("aBezeichnung"),
						dr["frist"] is DateTime ? ((DateTime)dr["frist"]).ToShortDateString() : ""
					});
					item.Tag = dr.GetInt32("AuftragID");
					lvAngebote.Items.Add(item);
				}
			}
		}
	}
}
