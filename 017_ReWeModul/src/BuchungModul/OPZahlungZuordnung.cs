/*
 * Links one payment line to one open item in table OPZahlungZuordnung, recording the amount paid
 * and the cash discount. The first constructor inserts the row at once, using the open item's
 * amounts. The second loads an existing row by ID. Save and Delete act on that row by ID.
 * ZahlungsArt, DatumBeleg, MandantenName, BLZ and KtoNr are neither read nor written by this
 * class.
 */
using System;
using System.Data;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul;

namespace BuchungModul
{
	public class OPZahlungZuordnung : DatabaseLibrary.Base.IDatensatz
	{
		public User user;
		private DB_Connection dbConn;
		private int opZahlungID;
		private int opID;
		private bool modified;
		public FiBuModul.Base.ZahlungsArt ZahlungsArt;
		public DateTime DatumBeleg;
		public decimal ZahlungsBetrag;
		public decimal SkontoAbzug;
		public string MandantenName;
		public int BLZ;
		public int KtoNr;

		public OPZahlungZuordnung(User user, Zahlungsposition aktZahlungsposition, OffenePosten op)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			ZahlungsBetrag = op.ZahlungsBetrag;
			SkontoAbzug = op.SkontoAbzug;
			opID = op.ID;
			// The row exists as soon as the object is built, so IsNew always returns false.
			opZahlungID = dbConn.InsertValues_ID("OPZahlungZuordnung",
				new Parameter("ZahlungspositionID", aktZahlungsposition.ID),
				new Parameter("OPID", op.ID),
				new Parameter("fpZahlungsBetrag", ZahlungsBetrag),
				new Parameter("fpSkontoabzug", SkontoAbzug));
		}
		public OPZahlungZuordnung(User user, int id)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			opZahlungID = id;
			using (IDataReaderEx reader = dbConn.getResultReaderEx(" SELECT * FROM opzahlungzuordnung WHERE OPZahlungID=" + opZahlungID))
			{
				// A missing row throws ApplicationException.
				if (!reader.Read())
				{
					throw new ApplicationException(Sprachtools.Translate("Der Datensatz konnte nicht gefunden werden"));
				}
				opID = reader.GetInt32("opID");
				SkontoAbzug = reader.GetDecimal("fpSkontoabzug");
				ZahlungsBetrag = reader.GetDecimal("fpZahlungsBetrag");
				reader.Close();
			}
		}
		public int ID
		{
			get{return opZahlungID;}
		}
		public int OPID
		{
			get{return opID;}
		}
		public void Save()
		{
			// Only the two amounts are written back. The payment line and the open item cannot be
			// changed after the insert.
			dbConn.UpdateValues("OPZahlungZuordnung", "OPZahlungID =" + ID,
				new Parameter("fpZahlungsBetrag", ZahlungsBetrag),
				new Parameter("fpSkontoabzug", SkontoAbzug));
				modified = false;
		}
		public bool Modified
		{
			get{return modified;}
			set{modified = value;}
		}
		public void Reject()
		{
			modified = false;
		}
		public void SetModified() 
		{
			modified = true;
		}
		public bool IsNew
		{
			get{ return false;}
		}
		public void Delete()
		{
			// Removes the row immediately, with no check and no modified flag involved.
			dbConn.nonquery("DELETE FROM opzahlungzuordnung WHERE opZahlungID=" + ID);
		}
	}
}
