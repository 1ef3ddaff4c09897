using BuchungModul;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using System;
using System.Data;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace ReWeModul.Buchung.Data
{
	/// <summary>
	/// Zuordnung einer Zahlungsposition zu einem offenen Posten
	/// </summary>
	public class OPZahlungZuordnung : IDatensatz
	{
		#region Properties

		public User user;
		private DB_Connection dbConn;

		public ZahlungsArt ZahlungsArt;
		public DateTime DatumBeleg;
		private bool modified;
		public decimal SkontoAbzug;
		public decimal ZahlungsBetrag;
		public int BLZ;
		public int KtoNr;

		private int opID;
		private int opZahlungID;

		public string MandantenName;
		#endregion Properties

		/// <summary>
		/// Loads an existing assignment; throws ApplicationException when no row has this
		/// OPZahlungID.
		/// </summary>
		public OPZahlungZuordnung(User User, int ID)
		{
			user = User;
			dbConn = user.Datenbankverbindung;

			opZahlungID = ID;
			// The ID is an int, so building the query by concatenation can only insert digits.
			using (IDataReaderEx dr = dbConn.getResultReaderEx(" SELECT * FROM opzahlungzuordnung WHERE OPZahlungID=" + opZahlungID.ToString()))
			{
				if (!dr.Read())
					throw new ApplicationException(Sprachtools.Translate("Der Datensatz konnte nicht gefunden werden."));

				opID = dr.GetInt32("opID");
				SkontoAbzug = dr.GetDecimal("fpSkontoabzug");
				ZahlungsBetrag = dr.GetDecimal("fpZahlungsBetrag");
				dr.Close();
			}
		}

		/// <summary>
		/// Creates the database row at once; the object gets its ID from the insert, which is why
		/// IsNew is always false.
		/// </summary>
		public OPZahlungZuordnung(User User, Zahlungsposition AktZahlungsposition, OffenePosten OP)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
			// Amount and discount come from the open item, not from the payment line.
			ZahlungsBetrag = OP.ZahlungsBetrag;
			SkontoAbzug = OP.SkontoAbzug;
			// opID is taken from the open item, so OPID matches the stored OPID.
			opID = OP.ID;
			opZahlungID = dbConn.InsertValues_ID("OPZahlungZuordnung", [new("ZahlungspositionID", AktZahlungsposition.ID)
					,new("OPID",OP.ID)
					,new("fpZahlungsBetrag",ZahlungsBetrag)
					,new("fpSkontoabzug",SkontoAbzug)]);
		}

		/// <summary>
		/// Ob der Datensatz in der Datenbank fehlt.
		/// </summary>
		public bool IsNew { get { return false; } }
		/// <summary>
		/// Ob der Datensatz verändert worden ist und somit gespeichert werden muss.
		/// </summary>
		public bool Modified { get { return modified; } set { modified = value; } }

		/// <summary>
		/// ID
		/// </summary>
		public int ID { get { return opZahlungID; } }
		public int OPID { get { return opID; } }

		/// <summary>
		/// Löscht den Datensatz
		/// </summary>
		public void Delete()
		{
			// Only the database row is removed; the object's fields and Modified flag stay as they
			// are.
			dbConn.nonquery("DELETE FROM opzahlungzuordnung WHERE opZahlungID=" + ID.ToString());
		}

		/// <summary>
		/// Setzt Modified auf False.
		/// </summary>
		public void Reject()
		{
			modified = false;
		}

		/// <summary>
		/// Speichert den Zuordnungs-Datensatz ab.
		/// </summary>
		public void Save()
		{
			// Only amount and cash discount are written; the payment line and open item links
			// never change after insert.
			dbConn.UpdateValues("OPZahlungZuordnung", "OPZahlungID =" + ID.ToString(), [new("fpZahlungsBetrag",ZahlungsBetrag)
					,new("fpSkontoabzug",SkontoAbzug)
					]);
			modified = false;
		}

		/// <summary>
		/// Setzt Modified auf true.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}
	} // end of class OPZahlungZuordnung
}
