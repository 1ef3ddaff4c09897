/*
 * Removes the material disposition of a production order inside one database transaction. It
 * gathers the material-assignment IDs of every material and assembly position in the order's
 * technology. It then deletes the matching withdrawal proposals that carry a reservation, and
 * drops the order's reserved and produced stock planning. Finally it may reset the order's status
 * and writes counter-entries for executed withdrawals, committing only if no step throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DatabaseLibrary;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert;

public class DispoLöschen
{
	/// <summary>
	/// When auftragLöschen is true the order's status is left as it is. Otherwise the status is
	/// reset unless the order is Ausgesteuert or Erstellt.
	/// </summary>
	public static void Löschen(Fertigungsauftrag auftrag, bool auftragLöschen, bool supressQuestions)
	{
		DB_Connection db = User.Current.Datenbankverbindung;
		try
		{
			// Any exception below lands in the catch, which rolls this transaction back and only
			// shows a message. Nothing is rethrown, so the caller learns of a failure only through
			// that message.
			db.BeginTransaction();
			List<int> list = new List<int>();
			if (auftrag.Technologie != null)
			{
				foreach (TechnologiePosition item in auftrag.Technologie.Positioncollection)
				{
					foreach (MaterialPosition material in item.MaterialCollection)
					{
						list.Add(material.MatZuOrdnungID);
					}
					foreach (BaugruppenPosition baugruppe in item.BaugruppenCollection)
					{
						list.Add(baugruppe.MatZuOrdnungID);
					}
				}
			}
			// With no positions the IN list would be empty. In that case proposal and
			// reserved-planning cleanup is skipped, while produced planning below is still
			// removed.
			if (list.Count != 0)
			{
				// The IN list is concatenated from integer IDs. For example, IDs 5 and 8 give
				// "MatPosID IN (5,8)".
				string text = "SELECT ev.EntnahmevorschlagID FROM entnahmevorschlag ev LEFT JOIN EntnahmeEinlagerungZuo eezuo ON ev.EntnahmevorschlagID = eezuo.EntnahmevorschlagID WHERE MatPosID IN (" + list[0];
				for (int i = 1; i < list.Count; i++)
				{
					text = text + "," + list[i];
				}
				text += ") ";
				// Keeps proposals that have no matching EntnahmeEinlagerungZuo row, or only one
				// with a null ZuoID.
				text += "AND (eezuo.ZuoID IS NULL OR eezuo.EntnahmevorschlagID IS NULL) ";
				// Grouping makes each proposal ID appear once, even if several positions point to
				// it.
				text += "GROUP BY ev.EntnahmevorschlagID";
				List<Entnahmevorschlag> list2 = new List<Entnahmevorschlag>();
				for (ZephirDataTable table = new ZephirDataTable(db, text); !table.EOF; table.Next())
				{
					list2.Add(new Entnahmevorschlag(table.GetInt32("EntnahmevorschlagID")));
				}
				foreach (Entnahmevorschlag item2 in list2)
				{
					// Proposals whose ReservID is 0 are left in place. The others are deleted
					// together with the reserved planning of that reservation.
					if (item2.ReservID != 0)
					{
						item2.Delete();
						new Lagerplanung(item2.ReservID).Delete(LagerplanungsTyp.Reserviert);
					}
				}
				foreach (Lagerplanung lagerPlanung in Lagerplanung.GetLagerPlanung(auftrag.ID, null, -1))
				{
					lagerPlanung.Delete(LagerplanungsTyp.Reserviert);
				}
			}
			foreach (Lagerplanung lagerPlanung2 in Lagerplanung.GetLagerPlanung(auftrag.ID, null, -1))
			{
				lagerPlanung2.Delete(LagerplanungsTyp.Produziert);
			}
			if (!auftragLöschen && auftrag.Status != FertigungsauftragStatus.Ausgesteuert && auftrag.Status != FertigungsauftragStatus.Erstellt)
			{
				FAStatiChanger.Disponiert2Terminiert(auftrag);
			}
			// Per position and storage place, sums the executed withdrawals (bDurchgefuehrt 1 or
			// 3, bEntnahme 1) and negates the total. For example, withdrawals of 2 and 3 give
			// fpMenge -5. Groups summing to zero are dropped by HAVING.
			ZephirDataTable nachkomissionierungen = new ZephirDataTable(db, "SELECT PositionID,AuftragID,LagerplatzID,ROUND(-SUM(fpMenge),4) AS fpMenge,fpMengeWE FROM entnahmeeinlagerungzuo WHERE AuftragID=" + auftrag.ID + " AND bDurchgefuehrt IN (1,3) AND bEntnahme=1 GROUP BY PositionID,LagerplatzID HAVING fpMenge<>0");
			for (; !nachkomissionierungen.EOF; nachkomissionierungen.Next())
			{
				// Each negated sum is inserted as a new executed withdrawal, so that group then
				// nets to zero. A second run therefore finds nothing to offset.
				db.InsertValues("entnahmeeinlagerungzuo", new Parameter("PositionID", nachkomissionierungen.GetInt32("PositionID")), new Parameter("AuftragID", nachkomissionierungen.GetInt32("AuftragID")), new Parameter("LagerplatzID", nachkomissionierungen.GetInt32("LagerplatzID")), new Parameter("fpMenge", nachkomissionierungen.GetDecimal("fpMenge")), new Parameter("fpMengeWE", nachkomissionierungen.GetInt32("fpMengeWE")), new Parameter("aBearbeiter", User.Current.VollName), new Parameter("bDurchgefuehrt", 3), new Parameter("bEntnahme", 1), new Parameter("dateEintrag", db.Functions.DateAndTime.ExpressionString));
			}
			db.Commit();
		}
		catch (Exception ex)
		{
			db.Rollback();
			System.Windows.Forms.MessageBox.Show((System.Windows.Forms.IWin32Window)ZephirBaseForm4.MainWindow, Sprachtools.Translate("Es ist ein Fehler beim Löschen der Disposition des Auftrages {0} aufgetreten! {1}", auftrag.ToString(), ex.Message));
		}
	}
}
