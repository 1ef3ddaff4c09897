/*
 * Links one open item to a dunning letter as a row in opmahnungzuordnung. The row keeps a copy of
 * the item's due date, document number, last-dunning date, stage and converted amounts, taken when
 * the letter is created. One constructor reads such a row by its ID; the other inserts a new row
 * from a letter and an open item. Delete refuses to remove a row unless it carries the item's
 * highest recorded stage, so letters can only be undone latest first.
 */
using WindowsControlLibrary;
using System;
using DatabaseLibrary;
using FiBuModul.Base;
using ReWeModul.Buchung.Data;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace ReWeModul.Mahnwesen
{
	public class OPMahnung
	{
		public FiBuModul.Base.GeschäftspartnerTyp typ;
		public readonly int opID;
		private int opMahnungID;

		public string BuchBelegNr;
		public string eStatus;

		public DateTime BelegDatum;
		public DateTime DatumFaelligohneSK;

		public decimal BetragOP;
		public decimal ZinsenOP;

		public ZephirDate DatumLtzMahnOP;
		public FiBuModul.Base.OPTyp OPtyp;
		public int MahnstufeOP;

		public int MahnungID;
		public bool isnew;

		private DB_Connection dbConn;
		private WindowsControlLibrary.Benutzerverwaltung.User user;

		/// <summary>
		/// Loads a link row by ID and throws ApplicationException when it is missing; MahnungID
		/// reads as the null-safe value when the column is empty.
		/// </summary>
		public OPMahnung(WindowsControlLibrary.Benutzerverwaltung.User User, int OPMahnID)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
			
			opMahnungID = OPMahnID;

			using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM opmahnungzuordnung WHERE opMahnungID=" + opMahnungID, 
				new Parameter[] {}))
			{
				if (!reader.Read())
					throw new ApplicationException(Sprachtools.Translate("Die OP-Mahnung konnte nicht gefunden werden."));
			
				opID = reader.GetInt32("OPID");
				OPtyp = FiBuModul.Base.OPTyp.GetByID(reader.GetInt32("eOPTyp"));
				MahnungID = reader.GetNullsafeInt("MahnungID");
				BelegDatum = reader.GetDateTime("dateBelegDatum");
				BuchBelegNr = reader.GetString("aBuchBelegNr");
				DatumFaelligohneSK = reader.GetDateTime("dateFaelligohneSK");
				DatumLtzMahnOP = reader.GetZephirDate("dateLtzMahnOP");
				MahnstufeOP = reader.GetInt32("MahnstufeOP");
				BetragOP = reader.GetDecimal("fpBetragOP");
				ZinsenOP = reader.GetDecimal("fpZinsenOP");
			}		
		}

		/// <summary>
		/// Inserts a new link row from the item's current state. Only opID and MahnstufeOP are set
		/// on this object; the other public fields stay at their defaults.
		/// </summary>
		public OPMahnung(WindowsControlLibrary.Benutzerverwaltung.User User, Mahnung Mahnung, OffenePosten OP)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
			opID = OP.ID;
			MahnstufeOP = OP.MahnStufe;

			// The ID is computed by NextAvailableID before the insert instead of being generated
			// by the database on insert.
			opMahnungID = dbConn.NextAvailableID("OPMahnungZuordnung", "OPMahnungID");
			// Interest and remaining amount are multiplied by the item's Kurs and rounded, and the
			// remaining amount is negated: a Restbetrag of -100 at Kurs 1.1 is stored as 110.
			dbConn.InsertValues("OPMahnungZuordnung", 
				new Parameter("OPMahnungID", opMahnungID),
				new Parameter("MahnungID", Mahnung.MahnungID),
				new Parameter("OPID", OP.ID),
				new Parameter("eOPTyp", OP.OffenerPostenTyp),
				new Parameter("eZahlungsart", OP.ZahlungsArt),
				new Parameter("dateFaelligohneSK", OP.DatumOhneSkonto),
				new Parameter("aBuchBelegNr", OP.BelegNr1),
				new Parameter("dateBelegdatum", OP.DatumBeleg),
				new Parameter("dateLtzMahnOP", OP.DatumLtzMahn),
				new Parameter("MahnStufeOP", OP.MahnStufe),
				new Parameter("fpZinsenOP", FMath.Round(OP.Zinsen * OP.Kurs)),
				new Parameter("fpBetragOP", FMath.Round(-OP.Restbetrag * OP.Kurs))
				);

		}

		public int ID
		{
			get { return opMahnungID; }
		}

		/// <summary>
		/// Deletes only when this row's stage equals the highest stage linked to the same item;
		/// otherwise it throws.
		/// </summary>
		public void Delete()
		{
			// IFNULL gives 0 when the item has no link rows. Example: with rows at stages 1 and 2,
			// deleting the stage-1 row throws.
			int maxMahnstufe = Convert.ToInt32(dbConn.getScalar("SELECT IFNULL(MAX(MahnStufeOP),0) FROM opmahnungzuordnung WHERE OPID=" + opID, new Parameter[] {}));
			if (MahnstufeOP == maxMahnstufe)
			{
				dbConn.nonquery("DELETE FROM opmahnungzuordnung WHERE OPMahnungID=" + opMahnungID, new Parameter[]{});
			}
			else
				throw new ApplicationException(Sprachtools.Translate("Die Mahnung darf nicht gelöscht werden.\nEs gibt eine spätere Mahnung."));
		}
	}
}
