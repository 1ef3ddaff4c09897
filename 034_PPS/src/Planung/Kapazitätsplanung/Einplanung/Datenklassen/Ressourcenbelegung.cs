/*
 * Models one scheduled block of a production order in the capacity planning. The block ties an
 * order, a technology position and a processing type to a time span, a bar color, display texts
 * and a list of resource header IDs. The public constructors that create a block insert its
 * database row at once, so later Save calls update that row. Save can also rebuild the resource
 * assignments and the fine-scheduling rows in one transaction. Static loaders assemble whole lists
 * from a main query joined with a second query that adds the resource IDs. Further static helpers
 * test time clashes on resources and delete blocks by order, position or type.
 */
using PPS.Ressourcen.Werkzeug;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung;
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen
{
	/// <summary>
	/// Assoziiert einen Auftrag mit einer Menge an Ressourcen
	/// kapselt dabei zumindest einen Technologie und die Farbe
	/// des belegten Zeitbalkens im Zeitplan
	/// </summary>
	public class Ressourcenbelegung: RessourcenBelegungBase, DatabaseLibrary.Base.IDatensatz, IDatabaseRow
	{
		/// <summary>
		/// Net duration in minutes, written by Save into the fine-scheduling tables; only the
		/// constructor taking a net time sets it, so copies and loaded objects keep 0.
		/// </summary>
		private int nettoDauer = 0;
		protected Ressourcenbelegung()
		{
			//nur für Serialisierung!!!
		}

		/// <summary>
		/// Erstellt eine neue Ressourcenbelegung aufgrund einer Kopie des 
		/// übergegebenen Datensatzes. Wobei nur, der Assoziationslink, die
		/// Farbe, der Faktor, die Region sowie die zugeordneten Ressourcen
		/// kopiert werden. Das sonstige Objekt verhält sich wie ein neues
		/// Objekt (isnew=true und ismodified=true).
		/// </summary>
		/// <param name="From"></param>
		public Ressourcenbelegung(Ressourcenbelegung From)
		{
			// The copy gets a fresh database row (inserted at the end of this constructor) and its
			// own ID, so it never shares its identity with the source object.
			dbConn = User.Current.Datenbankverbindung;
			isnew = true;
			ismodified = true;
			auftragID = From.AuftragID;
			posID = From.TechPosID;
			color = From.Farbe;
			fertigungsauftragtyp = From.Fertigungsauftragtyp;
			bearbeitungstyp = From.BearbeitungsTyp;
			faStatus = From.FAStatus;
			// A new list is filled element by element, so adding or removing resources on the copy
			// leaves the source's list untouched.
			involvedRessourcen = new ArrayList();
			DateVon = From.DateVon;
			DateBis = From.DateBis;
			labelbezeichnung = From.Labelbezeichnung;
			balkenbezeichnung = From.Balkenbezeichnung;

			foreach (int IDs in From.InvolvedRessourcen)
			{
				involvedRessourcen.Add(IDs);
			}
			// The row is inserted right away with only the order, position and type keys; dates,
			// color and texts reach the database only when Save runs its update.
			ressourcenbelegungID = dbConn.InsertValues_ID("ressourcenbelegung", new Parameter("FeAuID", auftragID), new Parameter("PosID", posID), new Parameter("eBearbeitungstyp", bearbeitungstyp), new Parameter("efertigungsauftragtyp", fertigungsauftragtyp));
		}

		public Ressourcenbelegung(int RessourcenbelegungID)
		{
			// The factory color is only a default; Load overwrites it with the stored color, and
			// Load throws if the ID has no row.
			color = FarbFactory.CreateFarbe();
			dbConn = User.Current.Datenbankverbindung;
			ressourcenbelegungID = RessourcenbelegungID;
			Load();
		}

		/// <summary>
		/// Used by the list loaders, which fill every other field straight from their reader row,
		/// so no Load and no insert happen here.
		/// </summary>
		protected Ressourcenbelegung(int RessourcenbelegungID, Color Color)
		{
			color = Color;
			dbConn = User.Current.Datenbankverbindung;
			ressourcenbelegungID = RessourcenbelegungID;
		}

		/// <summary>
		/// Creates a new block and inserts its key row at once; NettoZeit is kept in nettoDauer for
		/// the fine-scheduling rows that Save writes.
		/// </summary>
		public Ressourcenbelegung(int AuftragID, int PosID, Color Color, Bearbeitungstyp Bearbeitungstyp, FertigungsauftragTyp Fat, FertigungsauftragStatus FaStatus, int NettoZeit)
		{
			dbConn = User.Current.Datenbankverbindung;
			isnew = true;
			ismodified = true;
			auftragID = AuftragID;
			posID = PosID;
			color = Color;
			fertigungsauftragtyp = Fat;
			bearbeitungstyp = Bearbeitungstyp;
			faStatus = FaStatus;
			nettoDauer = NettoZeit;
			ressourcenbelegungID = dbConn.InsertValues_ID("ressourcenbelegung", new Parameter("FeAuID", auftragID), new Parameter("PosID", posID), new Parameter("eBearbeitungstyp", bearbeitungstyp), new Parameter("efertigungsauftragtyp", fertigungsauftragtyp));
		}

		#region Properties

		public FertigungsauftragTyp Fertigungsauftragtyp
		{
			get { return fertigungsauftragtyp; }
			set { fertigungsauftragtyp = value; }
		}

		/// <summary>
		/// Read-only here; only the constructors and the loaders set it.
		/// </summary>
		public FertigungsauftragStatus FAStatus
		{
			get { return faStatus; }
		}

		public Bearbeitungstyp BearbeitungsTyp
		{
			get { return bearbeitungstyp; }
			set { bearbeitungstyp = value; }
		}

		/// <summary>
		/// For order type flag 0 this holds the earliest dateLieferfrist of the linked order
		/// positions; for other order types it is always DateTime.MinValue, as it is when no date
		/// exists.
		/// </summary>
		public DateTime AngebotBis
		{
			get { return fa_angebotBis; }
			set { fa_angebotBis = value; }
		}

		public DateTime DateBis
		{
			get { return dateBis; }
			set { dateBis = value; }
		}

		public DateTime DateVon
		{
			get { return dateVon; }
			set { dateVon = value; }
		}

		/// <summary>
		/// Latest end over all blocks of the same order, computed by the loaders, not the end of
		/// this block.
		/// </summary>
		public DateTime Fa_dateBis
		{
			get { return fa_dateBis; }
			set { fa_dateBis = value; }
		}

		/// <summary>
		/// Earliest start over all blocks of the same order, computed by the loaders.
		/// </summary>
		public DateTime Fa_dateVon
		{
			get { return fa_dateVon; }
			set { fa_dateVon = value; }
		}

		/// <summary>
		/// For order type flag 0 this is the earliest dateFaellig2, otherwise the earliest
		/// dateLieferfrist; DateTime.MinValue when the query finds no date.
		/// </summary>
		public DateTime Liefertermin
		{
			get { return fa_liefertermin; }
			set { fa_liefertermin = value; }
		}

		/// <summary>
		/// The list holds boxed int resource header IDs; callers that cast items to int depend on
		/// that, and the setter swaps the whole list reference.
		/// </summary>
		public ArrayList InvolvedRessourcen
		{
			get { return involvedRessourcen; }
			set { involvedRessourcen = value; }
		}

		public Color Farbe
		{
			get { return color; }
			set { color = value; }
		}

		public bool IsNew
		{
			get { return isnew; }
		}

		public bool Modified
		{
			get { return ismodified; }
		}

		internal int AuftragID
		{
			get { return auftragID; }
		}

		/// <summary>
		/// Same value as AuftragID, but public.
		/// </summary>
		public int FeAuID
		{
			get { return auftragID; }
		}

		public int ID
		{
			get { return ressourcenbelegungID; }
		}

		public int TechPosID
		{
			get { return posID; }
		}

		public string Balkenbezeichnung
		{
			set { balkenbezeichnung = value; }
			get { return balkenbezeichnung; }
		}

		public string Labelbezeichnung
		{
			set { labelbezeichnung = value; }
			get { return labelbezeichnung; }
		}

		#endregion Properties

		/// <summary>
		/// Only fills the two text fields in memory; Save writes them to the database. The label
		/// holds several lines for the tooltip, while the bar text is a single short line.
		/// </summary>
		public void BezeichnungBauen(Fertigungsauftrag Auftrag, TechnologiePosition TechPos)
		{
			string LabelBezeichnung = "";
			LabelBezeichnung += Sprachtools.Translate("Auftrag: {0}", Auftrag.ToString()) + "\n";
			LabelBezeichnung += Sprachtools.Translate("Auftragsposition: {0}", FertigungsauftragPosition.GetAGFAPNummer(TechPos.ID, auftragID)) + "\n";
			LabelBezeichnung += Sprachtools.Translate("Arbeitsgang: ");
			// Setup blocks get a setup prefix before the operation name, both in the label and in
			// the bar text.
			if (bearbeitungstyp == Bearbeitungstyp.Rüst)
			{
				LabelBezeichnung += Sprachtools.Translate("Rüsten für ");
			}
			LabelBezeichnung += TechPos.Arbeitsgang.Bezeichnung + "\n";
			LabelBezeichnung += Sprachtools.Translate("Auftragsmenge: {0} {1}", Auftrag.MengeGesamt.ToString(), Auftrag.Technologie.Bezeichnung) + "\n";
			// Only customer orders get a blank line and then one line per document assignment with
			// customer, document, quantity and delivery date.
			if (Auftrag.Art == FertigungsauftragArt.Kundenauftrag)
			{
				LabelBezeichnung += "\n";
				if (Auftrag.BelegZuordnungCollection != null)
				{
					foreach (BelegZuordnung BelZu in Auftrag.BelegZuordnungCollection)
					{
						string Menge = ", " + Sprachtools.Translate("Menge: ");
						// A missing quantity is printed as 0 rather than left empty.
						if (BelZu.Menge != null)
						{
							Menge += BelZu.Menge.ToString();
						}
						else
						{
							Menge += "0";
						}
						// An extra quantity appears only when it is set and its value is not zero.
						if (BelZu.ZusatzMenge != null && BelZu.ZusatzMenge.Wert != 0)
						{
							Menge += ", " + Sprachtools.Translate("Zusatzmenge: ") + BelZu.ZusatzMenge.ToString();
						}
						LabelBezeichnung += (
							Sprachtools.Translate(
							"Kunde: {0}, Beleg: {1} {2}, Liefertermin: {3}",
							BelZu.KundenBez,
							BelZu.BelegNummer,
							Menge,
							BelZu.AngebotLieferFrist.Date.ToShortDateString())) + "\n";
					}
				}
			}
			LabelBezeichnung += "\n";
			// The quantity for this operation is worked out by Einplaner.MengeBestimmen, not taken
			// from the order total shown above.
			LabelBezeichnung += Sprachtools.Translate("Menge AG:") + " " + Einplaner.MengeBestimmen(TechPos.PosID, Auftrag).ToString();
			labelbezeichnung = LabelBezeichnung;


			// Bar text example: order text, then for a setup block the setup prefix, then the
			// operation name.
			balkenbezeichnung = Auftrag.ToString() + " ";
			if (bearbeitungstyp == Bearbeitungstyp.Rüst)
			{
				balkenbezeichnung += Sprachtools.Translate("Rüst:") + " ";
			}
			balkenbezeichnung += TechPos.Arbeitsgang.Bezeichnung;
		}

		/// <summary>
		/// Löscht eine Ressourcenbelegung. ersetzt Deleterow
		/// </summary>
		public void Delete()
		{
			// Deletes by order, position and processing type, not by ID, so every row sharing
			// those three keys goes too.
			DeleteRB(auftragID, posID, bearbeitungstyp);
		}

		/// <summary>
		/// Checks the stored bookings for a time clash on any of this block's resources; the
		/// in-memory dates are used, so a block can be tested before it is saved.
		/// </summary>
		public bool Kollidiert()
		{
			// Without resources there is nothing to clash on, and the IN list below would have no
			// entry.
			if (involvedRessourcen.Count == 0)
			{
				return false;
			}

			// Excluding the own ID keeps an already saved block from clashing with itself.
			string whereclause = "WHERE rb.ressourcenbelegungsid != " + ID.ToString() + " AND rz.ressourcenheaderID IN (";
			whereclause += ((int)involvedRessourcen[0]).ToString();
			for (int i = 1; i < involvedRessourcen.Count; i++)
			{
				whereclause += "," + ((int)involvedRessourcen[i]).ToString();
			}
			// Finds other bookings on the same resources whose time range crosses this one. The
			// cases are: the other booking covers this one completely, its end falls inside this
			// range, or its start falls inside this range. The first case also accepts equal
			// bounds, so an exact copy or a shared start or end counts as a clash, while touching
			// ends do not count as a clash.
			whereclause += ") AND ((rb.dateBis >= " + DbTools.DateTimeToDBValueApostr(DateBis) + " AND rb.dateVon <= " + DbTools.DateTimeToDBValueApostr(DateVon) + ") OR (rb.dateBis < " + DbTools.DateTimeToDBValueApostr(DateBis) + " AND rb.dateBis > " + DbTools.DateTimeToDBValueApostr(DateVon) + ") OR (rb.dateVon < " + DbTools.DateTimeToDBValueApostr(DateBis) + " AND rb.dateVon > " + DbTools.DateTimeToDBValueApostr(DateVon) + "))";

			ArrayList al = LoadRessourcenbelegung(whereclause, "");
			return (al.Count != 0);
		}

		/// <summary>
		/// Reloads every field from the database, replacing unsaved changes, and then rebuilds the
		/// resource list from the assignment table.
		/// </summary>
		protected void Load()
		{
			#region Ressourcenbelegung

			string selectstring = "SELECT rb.FeAuID, rb.PosID, rb.dateVon, rb.dateBis, rb.color, rb.aBezeichnung, rb.eBearbeitungstyp, fa.bFertigungsauftragTyp, rb.efertigungsauftragtyp, rb.aLabelBezeichnung, fa.eStatus, MAX(rbmax.dateBis) AS mdateBis, MIN(rbmin.dateVon) AS mdateVon, MIN(bap.dateLieferfrist) AS dateLieferfrist1, MIN(bap.dateFaellig2) AS dateLieferfrist2 ";
			selectstring += "FROM ressourcenbelegung rb JOIN fertigungsauftrag fa ON rb.feauid = fa.auftragID ";
			selectstring += "LEFT JOIN FeAuftragBelegzuordnung fabz ON fabz.FeAuftragID = fa.AuftragID ";
			selectstring += "LEFT JOIN BestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID = fabz.BestellungArtikelPositionenID ";
			// The two extra self-joins cover all blocks of the same order, so MAX and MIN give the
			// order's overall end and start rather than this block's.
			selectstring += "JOIN ressourcenbelegung rbmax ON rb.feauid = rbmax.feauid ";
			selectstring += "JOIN ressourcenbelegung rbmin ON rb.feauid = rbmin.feauid ";
			selectstring += "WHERE rb.ressourcenbelegungsID = " + ressourcenbelegungID.ToString() + " ";
			selectstring += "GROUP BY rb.ressourcenbelegungsID";

			using (DataReaderEx reader = dbConn.getResultReaderEx(selectstring))
			{


				// A missing ID ends in an exception, so the constructor that loads by ID never
				// yields an empty object.
				if (!reader.Read())
				{
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Ressourcenbelegung konnte nicht gefunden werden!"));
				}

				auftragID = reader.GetInt32("FeAuID");
				posID = reader.GetInt32("PosID");
				dateVon = reader.GetDateTime("dateVon");
				dateBis = reader.GetDateTime("dateBis");
				// The color is stored as an ARGB integer and is read back the same way Save writes
				// it.
				color = Color.FromArgb(reader.GetInt32("color"));
				balkenbezeichnung = reader.GetString("aBezeichnung");
				labelbezeichnung = reader.GetString("aLabelBezeichnung");
				bearbeitungstyp = (Bearbeitungstyp)reader.GetInt32("eBearbeitungstyp");
				fertigungsauftragtyp = (FertigungsauftragTyp)reader.GetInt32("efertigungsauftragtyp");
				faStatus = FertigungsauftragStatus.GetByID(reader.GetInt32("eStatus"));
				fa_dateVon = reader.GetDateTime("mdateVon");
				fa_dateBis = reader.GetDateTime("mdateBis");
				// Flag 0 takes the offer date from dateLieferfrist and the delivery date from
				// dateFaellig2; other types have no offer date and take the delivery date from
				// dateLieferfrist.
				if (reader.GetInt32("bFertigungsauftragTyp") == 0)
				{
					if (reader.IsDBNull("dateLieferfrist1"))
					{
						fa_angebotBis = DateTime.MinValue;
					}
					else
					{
						fa_angebotBis = reader.GetDateTime("dateLieferfrist1");
					}

					if (reader.IsDBNull("dateLieferfrist2"))
					{
						fa_liefertermin = DateTime.MinValue;
					}
					else
					{
						fa_liefertermin = reader.GetDateTime("dateLieferfrist2");
					}
				}

				else
				{
					fa_angebotBis = DateTime.MinValue;
					if (reader.IsDBNull("dateLieferfrist1"))
					{
						fa_liefertermin = DateTime.MinValue;
					}
					else
					{
						fa_liefertermin = reader.GetDateTime("dateLieferfrist1");
					}

				}
			}
			#endregion Ressourcenbelegung

			#region InvolvedRessourcen
			selectstring = "SELECT ressourcenheaderID FROM ressourcenzuordnung WHERE ressourcenbelegungsID = " + ressourcenbelegungID.ToString();

			// The old list is dropped first, so resources removed in the database also vanish from
			// the object.
			involvedRessourcen = new ArrayList();
			ZephirDataTable tab = new ZephirDataTable(dbConn, selectstring);
			while (!tab.EOF)
			{
				involvedRessourcen.Add(tab.GetInt32("ressourcenheaderID"));
				tab.Next();
			}
			#endregion InvolvedRessourcen
		}

		/// <summary>
		/// Throws away unsaved changes: a stored block is reloaded, while a new block is removed
		/// from the database by key.
		/// </summary>
		public void Reject()
		{
			ismodified = false;
			if (!isnew)
			{
				Load();
			}
			else
			{
				Delete();
			}
		}

		/// <summary>
		/// Compares both ID sets with order and duplicates ignored; for example [4, 2, 2] against a
		/// stored [2, 4] gives true, while a null array always gives false.
		/// </summary>
		public bool RessourcenHeaderIDsIdentisch(int[] IDS)
		{
			if (IDS == null)
			{
				return false;
			}

			// Duplicates are removed first, so equal counts below mean equal set sizes.
			ArrayList NeueListe = new ArrayList();
			ArrayList AlteListe = new ArrayList();

			foreach (int i in IDS)
			{
				if (!NeueListe.Contains(i))
				{
					NeueListe.Add(i);
				}
			}
			foreach (int i in involvedRessourcen)
			{
				if (!AlteListe.Contains(i))
				{
					AlteListe.Add(i);
				}
			}

			if (NeueListe.Count != AlteListe.Count)
			{
				return false;
			}

			// After sorting, a position-by-position comparison is enough to prove both sets equal.
			NeueListe.Sort();
			AlteListe.Sort();

			for (int i = 0; i < NeueListe.Count; i++)
			{
				if ((int)NeueListe[i] != (int)AlteListe[i])
				{
					return false;
				}
			}

			return true;
		}

		public void Save()
		{
			Save(false);
		}

		/// <summary>
		/// Everything runs in one transaction; on any error it is rolled back and rethrown as an
		/// ApplicationException whose translated text carries the original message.
		/// </summary>
		public void Save(bool NeueRessourcenBelegung)
		{
			try
			{
				dbConn.BeginTransaction();
				// The update matches on order, position and processing type, not on the block ID,
				// so it writes these values into every row with the same three keys.
				dbConn.UpdateValues("ressourcenBelegung", "FeAUID = " + auftragID + " AND PosID = " + posID + " AND eBearbeitungstyp = " + (int)bearbeitungstyp, new Parameter("dateVon", dateVon), new Parameter("dateBis", dateBis), new Parameter("aBezeichnung", balkenbezeichnung), new Parameter("color", color.ToArgb()), new Parameter("aLabelbezeichnung", labelbezeichnung));
				// The resource assignments and fine-scheduling rows are rebuilt only for a new
				// block or when the caller passes true; a plain Save of a stored block changes
				// only the main row.
				if ((isnew) || (NeueRessourcenBelegung))
				{
					// A stored block first loses its old assignments and fine-scheduling row, so
					// the rebuild below does not add duplicates.
					if (!isnew)
					{
						dbConn.nonquery("DELETE FROM ressourcenzuordnung WHERE ressourcenbelegungsID = " + ID.ToString());
						dbConn.nonquery("DELETE FROM flsressourcenbelegung WHERE RessourcenbelegungID=" + ID.ToString());
					}
					// The fine-scheduling row takes its net minutes from nettoDauer. Only the
					// constructor with a net time sets that field; otherwise it stays 0.
					int FlsID = dbConn.InsertValues_ID("flsressourcenbelegung", new Parameter("FaID", auftragID), new Parameter("TechPosID", posID), new Parameter("NettoMinuten", nettoDauer), new Parameter("aKommentar", ""), new Parameter("RessourcenbelegungID", ID), new Parameter("eBearbeitungstyp", bearbeitungstyp), new Parameter("aBezeichnung", balkenbezeichnung), new Parameter("eZuordnungtyp", ZuordnungStatus.FEINTERMINIERT));
					// INSERT IGNORE lets the save go on instead of failing when the color table
					// already holds a row for the same key.
					dbConn.nonquery("INSERT IGNORE INTO flsfarbtabelle VALUES (" + auftragID + ", " + color.ToArgb() + ")");
					// Each resource gets one assignment row and one fine-scheduled row that points
					// at the new fine-scheduling row through FlsID.
					foreach (int RessID in involvedRessourcen)
					{
						dbConn.InsertValues("ressourcenzuordnung", new Parameter("ressourcenbelegungsID", ressourcenbelegungID), new Parameter("ressourcenheaderID", RessID));
						dbConn.InsertValues("flsfeinterminiert", new Parameter("RessBelegungID", FlsID), new Parameter("FLSDateVon", dateVon), new Parameter("FLSDateBis", dateBis), new Parameter("eStatus", ZuordnungStatus.FEINTERMINIERT), new Parameter("aKommentar", ""), new Parameter("dauerNettoAG", nettoDauer), new Parameter("eBearbeitungstyp", bearbeitungstyp), new Parameter("RessourcenheaderID", RessID));
					}
				}
				dbConn.Commit();
				// The flags are cleared only after a successful commit, so a failed save leaves
				// the object marked as new or modified.
				ismodified = false;
				isnew = false;
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern einer Ressourcenbelegung: {0}", ex.Message));
			}
		}

		public void SetModified()
		{
			ismodified = true;

		}

		/// <summary>
		/// Deletes the main rows and the fine-scheduling rows for one order, position and type
		/// together, in one transaction.
		/// </summary>
		internal static void DeleteRB(int AuftragID, int PosID, Bearbeitungstyp Bearbeitungstyp)
		{
			try
			{
				User.Current.Datenbankverbindung.BeginTransaction();

				User.Current.Datenbankverbindung.DeleteRow("ressourcenBelegung", "FeAUID = " + AuftragID + " AND PosID = " + PosID + " AND eBearbeitungstyp = " + (int)Bearbeitungstyp);
				User.Current.Datenbankverbindung.DeleteRow("flsressourcenbelegung", "faid=" + AuftragID + " AND TechPosID=" + PosID + " AND eBearbeitungstyp=" + (int)Bearbeitungstyp);

				User.Current.Datenbankverbindung.Commit();
			}
			catch (Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen einer Ressourcenbelegung: {0}", ex.Message));
			}
		}

		/// <summary>
		/// Removes all blocks and fine-scheduling rows of the given orders; a null or empty array
		/// does nothing.
		/// </summary>
		public static void DeleteTerminierung(int[] FaIDs)
		{
			if (FaIDs == null || FaIDs.Length == 0)
			{
				return;
			}

			// Builds a comma list for the IN clause; for example IDs {7, 9} give "7,9".
			string WhereClause = FaIDs[0].ToString();
			for(int i=1;i<FaIDs.Length;i++)
			{
				WhereClause+=","+FaIDs[i].ToString();
			}

			// Unlike DeleteRB, these two statements run without a transaction of their own.
			User.Current.Datenbankverbindung.nonquery("DELETE FROM ressourcenbelegung WHERE feauid IN(" + WhereClause + ")");
			User.Current.Datenbankverbindung.nonquery("DELETE FROM flsressourcenbelegung WHERE faid IN(" + WhereClause + ")");
		}
		public static void DeleteTerminierung(int FaID)
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM ressourcenbelegung WHERE feauid = " + FaID);
			User.Current.Datenbankverbindung.nonquery("DELETE FROM flsressourcenbelegung WHERE faid = " + FaID);
		}

		/// <summary>
		/// Returns the color of one block of the order, or white when the order has none.
		/// </summary>
		public static Color GetFarbe(int Faid)
		{
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT color FROM ressourcenbelegung WHERE FeAuID = " + Faid + " LIMIT 1"))
			{
				if (reader.Read())
				{
					return Color.FromArgb(reader.GetInt32("color"));
				}
			}
			return Color.White;
		}

		public static Ressourcenbelegung GetRessourcenbelegung(Bearbeitungstyp Bearbeitungstyp, int TechPosID)
		{
			// Gives null when no block exists, because the ID lookup returns 0 in that case.
			int RessourcenBelegungsID = RessourcenBelegungsID = GetRessourcenbelegungsID(Bearbeitungstyp, TechPosID);
			if (RessourcenBelegungsID == 0) { return null; }
			return new Ressourcenbelegung(RessourcenBelegungsID);
		}

		/// <summary>
		/// Matches on processing type and position only and returns the first row found, or 0 when
		/// there is none.
		/// </summary>
		public static int GetRessourcenbelegungsID(Bearbeitungstyp Bearbeitungstyp, int TechPosID)
		{
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT ressourcenbelegungsid FROM ressourcenbelegung WHERE eBearbeitungstyp = " + (int)Bearbeitungstyp + " AND posid = " + TechPosID))
			{
				if (reader.Read())
				{
					int RessBelegungsID = reader.GetInt32("ressourcenbelegungsid");
					return RessBelegungsID;
				}
			}
			return 0;
		}


		/// <summary>
		/// Bestimmt, ob die Angegebenen Ressourcenbelegung mit einer anderen
		/// kollidiert.
		/// </summary>
		/// <returns>true, bei tatsächlicher kollision</returns>
		public static bool Kollidiert(DateTime DateVon, DateTime DateBis, ArrayList InvolvedRessourcen)
		{
			// An empty list gives no clash and also avoids an empty IN list.
			if (InvolvedRessourcen.Count == 0)
			{
				return false;
			}

			string whereclause = "WHERE rz.ressourcenheaderID IN (";
			whereclause += ((int)InvolvedRessourcen[0]).ToString();
			for (int i = 1; i < InvolvedRessourcen.Count; i++)
			{
				whereclause += "," + ((int)InvolvedRessourcen[i]).ToString();
			}
			// Uses the same overlap cases as the instance method, but excludes no booking, so any
			// stored booking on these resources that overlaps counts, even an exact match.
			whereclause += ") AND ((rb.dateBis >= " + DbTools.DateTimeToDBValueApostr(DateBis) + " AND rb.dateVon <= " + DbTools.DateTimeToDBValueApostr(DateVon) + ") OR (rb.dateBis < " + DbTools.DateTimeToDBValueApostr(DateBis) + " AND rb.dateBis > " + DbTools.DateTimeToDBValueApostr(DateVon) + ") OR (rb.dateVon < " + DbTools.DateTimeToDBValueApostr(DateBis) + " AND rb.dateVon > " + DbTools.DateTimeToDBValueApostr(DateVon) + "))";

			ArrayList al = LoadRessourcenbelegung(whereclause, "");
			return (al.Count != 0);
		}

		public static bool Kollidiert(DateTime DateVon, DateTime DateBis, int RessourcenheaderID)
		{

			// Wraps the single ID in a list so the list overload can do the test.
			ArrayList InvolvedRessourcen = new ArrayList();
			InvolvedRessourcen.Add(RessourcenheaderID);

			return Kollidiert(DateVon, DateBis, InvolvedRessourcen);
		}

		public static ArrayList LoadRessourcenbelegung()
		{
			return LoadRessourcenbelegung("", "");
		}

		/// <summary>
		/// lädt alle Ressourcenbelegungen, die zu einem Auftrag gehören
		/// </summary>
		/// <param name="AuftragID"></param>
		/// <returns></returns>
		public static ArrayList LoadRessourcenbelegungen(int AuftragID)
		{
			return LoadRessourcenbelegung("WHERE rb.feauid = " + AuftragID, "");
		}

		/// <summary>
		/// WhereClause is placed after all joins of both queries, so it may carry extra JOINs, but
		/// it must use only the rb and rz aliases, which both queries share; InCondition narrows
		/// only the resource join of the first query.
		/// </summary>
		protected static ArrayList LoadRessourcenbelegung(string WhereClause, string InCondition)
		{
			ArrayList retList = new ArrayList();

			string selectstring = "SELECT rb.ressourcenbelegungsID, rb.FeAuID, rb.PosID, rb.dateVon, rb.dateBis, rb.color, rb.aBezeichnung, rb.eBearbeitungstyp, MIN(bap.dateLieferfrist) AS dateLieferfrist1, MIN(bap.dateFaellig2) AS dateLieferfrist2, fa.bFertigungsauftragTyp, rb.efertigungsauftragtyp, rb.aLabelBezeichnung, fa.eStatus, MAX(rbmax.dateBis) AS mdateBis, MIN(rbmin.dateVon) AS mdateVon ";
			// The resource join only narrows which blocks match; GROUP BY on the block ID folds
			// the extra rows from that join and from the order-wide joins back into one row per
			// block.
			selectstring += "FROM ressourcenbelegung rb LEFT JOIN ressourcenzuordnung rz ON rz.ressourcenbelegungsID = rb.ressourcenbelegungsID " + InCondition + " JOIN fertigungsauftrag fa ON rb.feauid = fa.auftragID ";
			selectstring += "LEFT JOIN FeAuftragBelegzuordnung fabz ON fabz.FeAuftragID = fa.AuftragID ";
			selectstring += "LEFT JOIN BestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID = fabz.BestellungArtikelPositionenID ";
			selectstring += "JOIN ressourcenbelegung rbmax ON rb.feauid = rbmax.feauid ";
			selectstring += "JOIN ressourcenbelegung rbmin ON rb.feauid = rbmin.feauid ";
			selectstring += WhereClause + " ";
			selectstring += "GROUP BY rb.ressourcenbelegungsID ORDER BY rb.ressourcenbelegungsID";

			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(selectstring))
			{


				while (reader.Read())
				{
					// The protected constructor skips Load, because this row already holds every
					// field.
					Ressourcenbelegung rb = new Ressourcenbelegung(reader.GetInt32("ressourcenbelegungsID"), Color.FromArgb(reader.GetInt32("color")));
					rb.auftragID = reader.GetInt32("FeAuID");
					rb.posID = reader.GetInt32("PosID");
					rb.dateVon = reader.GetDateTime("dateVon");
					rb.dateBis = reader.GetDateTime("dateBis");
					rb.balkenbezeichnung = reader.GetString("aBezeichnung");
					rb.labelbezeichnung = reader.GetString("aLabelBezeichnung");
					rb.bearbeitungstyp = (Bearbeitungstyp)reader.GetInt32("eBearbeitungstyp");
					rb.fertigungsauftragtyp = (FertigungsauftragTyp)reader.GetInt32("efertigungsauftragtyp");
					rb.faStatus = FertigungsauftragStatus.GetByID(reader.GetInt32("eStatus"));
					rb.fa_dateVon = reader.GetDateTime("mdateVon");
					rb.fa_dateBis = reader.GetDateTime("mdateBis");
					// Same split by order type as in Load: flag 0 uses both supplier dates, other
					// types get only a delivery date.
					if (reader.GetInt32("bFertigungsauftragTyp") == 0)
					{
						if (reader.IsDBNull("dateLieferfrist1"))
						{
							rb.fa_angebotBis = DateTime.MinValue;
						}
						else
						{
							rb.fa_angebotBis = reader.GetDateTime("dateLieferfrist1");
						}

						if (reader.IsDBNull("dateLieferfrist2"))
						{
							rb.fa_liefertermin = DateTime.MinValue;
						}
						else
						{
							rb.fa_liefertermin = reader.GetDateTime("dateLieferfrist2");
						}
					}

					else
					{
						rb.fa_angebotBis = DateTime.MinValue;
						if (reader.IsDBNull("dateLieferfrist1"))
						{
							rb.fa_liefertermin = DateTime.MinValue;
						}
						else
						{
							rb.fa_liefertermin = reader.GetDateTime("dateLieferfrist1");
						}
					}

					retList.Add(rb);
				}
			}

			//References
			if (retList.Count > 0)
			{
				// The second query reuses the same WhereClause but not InCondition, so a block
				// found through one resource still gets all of its resources listed.
				using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT rz.ressourcenheaderID, rz.ressourcenbelegungsID FROM ressourcenzuordnung rz JOIN ressourcenbelegung rb ON rz.ressourcenbelegungsID = rb.ressourcenbelegungsID " + WhereClause + " ORDER BY rz.ressourcenbelegungsID"))
				{

					// Both result sets are sorted by block ID, so a single forward pass matches
					// rows to blocks, much like a merge join.
					int rbIdx = 0;
					Ressourcenbelegung rb = (Ressourcenbelegung)retList[rbIdx];
					while (reader.Read())
					{
						int id = reader.GetInt32("ressourcenbelegungsID");
						// Skips blocks with no assignment rows; for example blocks [3, 5] and rows
						// 3a, 5b, 5c give 3 the resource a, then move on and give 5 the resources
						// b and c.
						while (rb.ID < id)
						{
							// Once a row's ID is higher than the last block, no later row can
							// match, so the list is returned early.
							if (++rbIdx >= retList.Count)
								return retList;
							rb = (Ressourcenbelegung)retList[rbIdx];
						}
						// Rows whose ID belongs to no listed block are skipped, because the block
						// index has already passed them.
						if (rb.ID == id)
						{
							rb.involvedRessourcen.Add(reader.GetInt32("ressourcenheaderID"));
						}
					}
				}
			}
			return retList;
		}

		/// <summary>
		/// When several rows share type and position, the one with the lowest block ID is returned,
		/// since the loader sorts by ID.
		/// </summary>
		public static Ressourcenbelegung LoadRessourcenbelegung(Bearbeitungstyp Bearbeitungstyp, int TechPosID)
		{
			ArrayList al = LoadRessourcenbelegung("WHERE rb.eBearbeitungstyp = " + (int)Bearbeitungstyp + " AND rb.posid = " + TechPosID, "");
			if (al.Count == 0)
			{
				return null;
			}
			return (Ressourcenbelegung)al[0];
		}

		/// <summary>
		/// Gibt alle Ressourcenbelegungen (inklusive rüstzPrefixUsuffix) zurück, deren Endzeit größer
		/// gleich der angegeben Start/Ende-Zeit ist, sowie Zur-Arbeitskraft/Werkzeug-, Maschinen-Bedingung
		/// sowie eine bestimmte WerkbereichID besitzen.
		/// </summary>
		public static ArrayList LoadRessourcenbelegung(DateTime Von, bool Arbeitskraft, bool Maschine, bool Werkzeug, int WerkbereichID)
		{
			// Returns blocks that end at or after Von; with all three flags off it returns an
			// empty list without a query.
			string whereclause = "WHERE rb.dateBis >=" + DbTools.DateTimeToDBValueApostr(Von);
			string whereclause2 = "";
			if (!Arbeitskraft && !Maschine && !Werkzeug)
			{
				return new ArrayList();
			}
			else
			{
				// The resource header join is needed only when a type or work area filter applies;
				// with all flags on and no work area, no join is added.
				if (!(Arbeitskraft && Maschine && Werkzeug) || (WerkbereichID > 0))
				{
					whereclause2 = "JOIN ressourcenheader rh ON rh.ressourcenheaderid = rz.ressourcenheaderid ";
					if (WerkbereichID > 0)
					{
						whereclause2 += "AND rh.werkbereichid = " + WerkbereichID + " ";
					}
					// One flag set picks a single typid; two flags set exclude the typid of the
					// missing one, for example worker and machine but no tool gives "typid != 2".
					if (!Arbeitskraft && !Maschine & Werkzeug)
					{
						whereclause2 += "AND rh.typid = 2 ";
					}
					else if (!Arbeitskraft & Maschine && !Werkzeug)
					{
						whereclause2 += "AND rh.typid = 3 ";
					}
					else if (Arbeitskraft && !Maschine && !Werkzeug)
					{
						whereclause2 += "AND rh.typid = 4 ";
					}
					else if (Arbeitskraft && Maschine && !Werkzeug)
					{
						whereclause2 += "AND rh.typid != 2 ";
					}
					else if (Arbeitskraft && !Maschine && Werkzeug)
					{
						whereclause2 += "AND rh.typid != 3 ";
					}
					else if (!Arbeitskraft && Maschine && Werkzeug)
					{
						whereclause2 += "AND rh.typid != 4 ";
					}
				}
			}
			// The JOIN text goes before WHERE, so it also narrows the resource lists of the
			// reference query to the headers that pass the filter.
			return LoadRessourcenbelegung(whereclause2 + whereclause, "");
		}

		/// <summary>
		/// Returns blocks on the given resources that start at or before Bis, sorted by start,
		/// latest first; unless AuchVergangenheit is set, only blocks starting at or after the
		/// database's current time count.
		/// </summary>
		public static ArrayList LoadRessourcenBelegungFürZeitraumRWT(ArrayList InvolvedRessourcen, DateTime Bis, bool AuchVergangenheit)
		{
			// The database's own clock sets the cut-off, not the local machine time.
			string beginCondition = AuchVergangenheit ? "" : "AND rb.dateVon >=" + DbTools.DateTimeToDBValueApostr(User.Current.Datenbankverbindung.GetDateTime()) + " ";

			string loadRessBelString = "";
			for (int i = 0; i < InvolvedRessourcen.Count; i++)
			{
				int ressID = (int)InvolvedRessourcen[i];
				loadRessBelString += ressID.ToString();
				if (InvolvedRessourcen.Count - i != 1)
				{
					loadRessBelString += ",";
				}
			}

			// Both reads run inside one transaction; any error rolls it back and is rethrown
			// unchanged.
			User.Current.Datenbankverbindung.BeginTransaction();
			try
			{
			// The WHERE text makes the left resource join act as an inner join, so only blocks
			// assigned to one of the listed resources are loaded.
			ArrayList fuellbareSet = LoadRessourcenbelegung("WHERE rb.dateVon <=" + DbTools.DateTimeToDBValueApostr(Bis) + " "
				+ beginCondition
				+ "AND rb.ressourcenbelegungsid = rz.ressourcenbelegungsid ", "AND rz.RessourcenHeaderID IN (" + loadRessBelString + ")");

			ArrayList al = new ArrayList();
			// The loader returns blocks sorted by ID; the map lets the second query reorder them
			// by date without loading them again.
			Dictionary<int, Ressourcenbelegung> dic = new Dictionary<int, Ressourcenbelegung>();
			foreach (Ressourcenbelegung R in fuellbareSet)
			{
				dic.Add(R.ID, R);
			}

			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT rb.ressourcenbelegungsid "
				+ "FROM ressourcenbelegung rb, ressourcenzuordnung rz "
				+ "WHERE rb.dateVon <=" + DbTools.DateTimeToDBValueApostr(Bis) + " "
				+ beginCondition
				+ "AND rb.ressourcenbelegungsid = rz.ressourcenbelegungsid AND rz.RessourcenHeaderID "
				+ "IN (" + loadRessBelString + ") "
				+ "ORDER BY rb.datevon DESC"))
			{
				while (reader.Read())
				{
					// IDs the loader did not return are skipped rather than added as null.
					Ressourcenbelegung RB = dic.ContainsKey(reader.GetInt32("ressourcenbelegungsid")) ? dic[reader.GetInt32("ressourcenbelegungsid")] : null;
					if (RB != null)
					{
						al.Add(RB);
					}
				}
			}
			User.Current.Datenbankverbindung.Commit();
			return al;
			}
			catch
			{
				User.Current.Datenbankverbindung.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Same as the backward variant, but it takes blocks ending at or after Von, sorted by end,
		/// earliest first, with no current-time cut-off.
		/// </summary>
		public static ArrayList LoadRessourcenBelegungFürZeitraumVWT(ArrayList InvolvedRessourcen, DateTime Von)
		{
			string loadRessBelString = "";
			for (int i = 0; i < InvolvedRessourcen.Count; i++)
			{
				int ressID = (int)InvolvedRessourcen[i];
				loadRessBelString += ressID.ToString();
				if (InvolvedRessourcen.Count - i != 1)
				{
					loadRessBelString += ",";
				}
			}

			User.Current.Datenbankverbindung.BeginTransaction();
			try
			{
			// As in the backward variant, the WHERE text turns the left resource join into a
			// filter on the listed resources.
			ArrayList fuellbareSet = LoadRessourcenbelegung("WHERE rb.dateBis >=" + DbTools.DateTimeToDBValueApostr(Von) + " "
				+ "AND rb.ressourcenbelegungsid = rz.ressourcenbelegungsid ", "AND rz.RessourcenHeaderID IN (" + loadRessBelString + ")");

			ArrayList al = new ArrayList();
			Dictionary<int, Ressourcenbelegung> dic = new Dictionary<int, Ressourcenbelegung>();
			foreach (Ressourcenbelegung R in fuellbareSet)
			{
				dic.Add(R.ID, R);
			}

			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT rb.ressourcenbelegungsid "
				+ "FROM ressourcenbelegung rb, ressourcenzuordnung rz "
				+ "WHERE rb.dateBis >=" + DbTools.DateTimeToDBValueApostr(Von) + " "
				+ "AND rb.ressourcenbelegungsid = rz.ressourcenbelegungsid AND rz.RessourcenHeaderID "
				+ "IN (" + loadRessBelString + ") "
				+ "ORDER BY rb.dateBis ASC"))
			{
				while (reader.Read())
				{
					Ressourcenbelegung RB = dic.ContainsKey(reader.GetInt32("ressourcenbelegungsid")) ? dic[reader.GetInt32("ressourcenbelegungsid")] : null;
					if (RB != null)
					{
						al.Add(RB);
					}
				}
			}
			User.Current.Datenbankverbindung.Commit();
			return al;
			}
			catch
			{
				User.Current.Datenbankverbindung.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Removes only the assignment of one resource to one block; the block row and the
		/// fine-scheduling rows stay.
		/// </summary>
		public static void RessourcenzuordnungLöschen(int HeaderID, int BelegungsID)
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM ressourcenzuordnung WHERE ressourcenheaderid="
				+ HeaderID
				+ " AND ressourcenbelegungsid="
				+ BelegungsID);
		}
	}
}
