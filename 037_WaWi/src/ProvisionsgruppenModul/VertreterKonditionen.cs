/*
 * Holds one row of the vertreterkonditionen table for a sales representative, which can be loaded
 * by ID, edited in memory, written back or deleted. Constructors taking an ID read the row at once
 * through Load. The constructor taking only a Vertreter inserts a bare row first, so a database ID
 * exists before anything is saved. The IsNew and Modified flags are cleared together by Save, and
 * Reject uses IsNew to remove a row that was inserted but never saved. GesamtumsatzKondition and
 * RohgewinnKondition total the open receipts tied to this condition and write the result straight
 * to the row.
 */
using System;
using System.Data;
using DatabaseLibrary;
using ProvisionsgruppenModul;
using System.Data.Common;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using System.Linq;

namespace ProvisionsgruppenModul
{
	public class VertreterKonditionen : IDatabaseRow
	{
		/// <summary>
		/// Taken from the User or from the Vertreter passed to the constructor, and used for every
		/// query in this class.
		/// </summary>
		public readonly DB_Connection dbConn;

		/// <summary>
		/// Only the (User, int) constructor sets this, so it stays null for instances built from a
		/// Vertreter.
		/// </summary>
		User user;
		bool modified, deleted, isnew;

		int vertreterkonditionenID;
		/// <summary>
		/// The User object is a lazily filled cache, and betreuerID is the value that is stored. An
		/// ID of 0 means no Betreuer and is saved as DBNull.
		/// </summary>
		User betreuer;
		int betreuerID;
		User betreuer2;
		int betreuer2ID;
		int vertreterID;
		KonditionenTyp konditionenTyp;
		string objektVon;
		int objektVonID;
		string objektBis;
		int objektBisID;
		KonditionenVerknüpfungsTyp verknüpfungsTyp;
		int provisionsgruppenID;

		/// <summary>
		/// These are loaded from the row and written by Save. GesamtumsatzKondition and
		/// RohgewinnKondition overwrite them and persist them directly.
		/// </summary>
		public decimal Gesamtumsatz;
		public decimal Rohgewinn;

		public int ProvisionsgruppenID
		{
			get { return provisionsgruppenID; }
			set { provisionsgruppenID = value; }
		}
		public User Betreuer
		{
			get
			{
				// This loads with User.Current rather than the instance's user. Any failure is
				// swallowed and null is returned, so the next get tries again.
				if (betreuer == null && betreuerID > 0)
					try { betreuer = new User(User.Current, betreuerID); }
					catch { }

				return betreuer;
			}

			set
			{
				betreuer = value;
				// Keeps the stored ID in step with the object, and assigning null resets the ID to
				// 0.
				betreuerID = (betreuer == null) ? 0 : betreuer.ID;
			}
		}
		public User Betreuer2
		{
			get
			{
				if (betreuer2 == null && betreuer2ID > 0)
					try { betreuer2 = new User(User.Current, betreuer2ID); }
					catch { }

				return betreuer2;
			}

			set
			{
				betreuer2 = value;
				betreuer2ID = (betreuer2 == null) ? 0 : betreuer2.ID;
			}
		}
		public string ObjektVon
		{
			get { return objektVon; }
			set { objektVon = value; }
		}
		public int ObjektVonID
		{
			get { return objektVonID; }
			set { objektVonID = value; }
		}
		public string ObjektBis
		{
			get { return objektBis; }
			set { objektBis = value; }
		}
		public KonditionenVerknüpfungsTyp VerknüpfungsTyp
		{
			get { return verknüpfungsTyp; }
			set { verknüpfungsTyp = value; }
		}

		public int ID { get { return vertreterkonditionenID; } }
		public KonditionenTyp KonditionenTyp
		{
			get { return konditionenTyp; }
			set { konditionenTyp = value; }
		}
		public int VertreterID { get { return vertreterID; } }
		public User User { get { return user; } }
		public bool IsNew { get { return isnew; } }
		public bool Deleted { get { return deleted; } }
		public bool Modified
		{
			get { return modified; }
			set { modified = value; }
		}

		public VertreterKonditionen(User user, int vertreterkonditionenID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.vertreterkonditionenID = vertreterkonditionenID;
			Load();
		}

		/// <summary>
		/// The defaults Artikel and Und exist only in memory until Save. The inserted row carries
		/// nothing but vertreterID.
		/// </summary>
		public VertreterKonditionen(Vertreter vertreter)
		{
			vertreterID = vertreter.ID;
			dbConn = vertreter.dbConn;
			konditionenTyp = KonditionenTyp.Artikel;
			verknüpfungsTyp = KonditionenVerknüpfungsTyp.Und;

			vertreterkonditionenID = dbConn.InsertValues_ID("vertreterkonditionen",
					new Parameter("vertreterID", vertreterID));

			// Both flags mark the row as unsaved, so Reject will delete it.
			isnew = true;
			modified = true;
		}

		public VertreterKonditionen(Vertreter vertreter, int vertreterkonditionenID)
		{
			vertreterID = vertreter.ID;
			dbConn = vertreter.dbConn;
			this.vertreterkonditionenID = vertreterkonditionenID;
			Load();
		}

		/// <summary>
		/// Overwrites every editable field with database values but does not change the modified,
		/// isnew or deleted flags.
		/// </summary>
		void Load()
		{
			using (IDataReaderEx reader = dbConn.getResultReaderEx("select * from vertreterkonditionen " +
					"where vertreterkonditionID =" + vertreterkonditionenID))
			{
				// A missing row throws, so a constructor that loads by ID never yields a
				// half-filled object.
				if (!reader.Read())
					throw new ApplicationException(Sprachtools.Translate("Die Vertreterkondition Nr. \"{0}\" konnte nicht gefunden werden", vertreterkonditionenID));

				konditionenTyp = KonditionenTyp.GetByID(reader.GetInt32("eArt"));
				objektVonID = reader.GetNullsafeInt("objektVonID");
				objektBisID = reader.GetNullsafeInt("objektBisID");
				objektVon = reader.GetString("aobjektVon");
				objektBis = reader.GetString("aobjektBis");
				verknüpfungsTyp = KonditionenVerknüpfungsTyp.GetByID(reader.GetInt32("eVerknuepfung"));
				ProvisionsgruppenID = reader.GetNullsafeInt("provisionsgruppenID");
				vertreterID = reader.GetNullsafeInt("vertreterID");
				Gesamtumsatz = reader.GetDecimal("fpGesamtumsatz");
				Rohgewinn = reader.GetDecimal("fpRohgewinn");
				betreuerID = reader.GetNullsafeInt("betreuerID");
				betreuer2ID = reader.GetNullsafeInt("betreuer2ID");
			}
		}

		/// <summary>
		/// The property setters do not touch modified, so callers must invoke this after editing.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}

		/// <summary>
		/// Writes every editable column in a single update. The flags are cleared only if the
		/// update succeeds.
		/// </summary>
		public void Save()
		{
			try
			{
				Parameter betreuerIDParameter;
				// A Betreuer ID of 0 is sent as DBNull instead of 0.
				if (betreuerID == 0)
				{
					betreuerIDParameter = new Parameter("betreuerID", System.DBNull.Value);
				}
				else
				{
					betreuerIDParameter = new Parameter("betreuerID", betreuerID);
				}
				Parameter betreuer2IDParameter;
				if (betreuer2ID == 0)
				{
					betreuer2IDParameter = new Parameter("betreuer2ID", System.DBNull.Value);
				}
				else
				{
					betreuer2IDParameter = new Parameter("betreuer2ID", betreuer2ID);
				}
				dbConn.UpdateValues("vertreterkonditionen", "vertreterkonditionID = " + vertreterkonditionenID,
						new Parameter("eArt", konditionenTyp),
						new Parameter("objektVonID", DB_Connection.NullsafeInt(objektVonID)),
						new Parameter("objektBisID", DB_Connection.NullsafeInt(objektBisID)),
						new Parameter("aobjektVon", objektVon),
						new Parameter("aobjektBis", objektBis),
						new Parameter("eVerknuepfung", verknüpfungsTyp),
						new Parameter("provisionsgruppenID", DB_Connection.NullsafeInt(ProvisionsgruppenID)),
						new Parameter("fpGesamtumsatz", Gesamtumsatz),
						new Parameter("fpRohgewinn", Rohgewinn),
						betreuerIDParameter,
						betreuer2IDParameter
					);
				modified = false;
				isnew = false;
			}
			catch (ApplicationException)
			{
				// Any ApplicationException from the update is replaced by a generic translated
				// message, and the original exception is not attached.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern aufgetreten"));
			}
		}

		public decimal GesamtumsatzKondition()
		{
			// Each receipt counts as its fpUmsatz scaled by its Anteil percentage. Only receipts
			// that are neither booked nor closed are included.
			string fpUmsatz = dbConn.gettext(
					"select SUM(fpUmsatz * Anteil / 100) " +
					"from vertreterbelege " +
					"where " +
					"vertreterID =" + vertreterID + " and " +
					"bVerbucht = 0 and " +
					"bAbgeschlossen = 0 and " +
					"vertreterkonditionID =" + vertreterkonditionenID);

			// When no receipt matches, the result is treated as 0. For example, receipts of 200 at
			// Anteil 50 and 100 at Anteil 100 give 100 + 100 = 200.00.
			Gesamtumsatz = fpUmsatz != null ? Math.Round(decimal.Parse(fpUmsatz), 2) : 0.00m;
			// Persisted at once and independently of Save, so unsaved edits to other fields are
			// not written here.
			dbConn.UpdateValues("vertreterkonditionen", "vertreterkonditionID =" + vertreterkonditionenID,
					new Parameter("fpGesamtumsatz", Gesamtumsatz));
			return Gesamtumsatz;
		}

		public decimal RohgewinnKondition()
		{
			string fpRohgewinn = dbConn.gettext(
					"select SUM(fpRohgewinn * Anteil / 100) " +
					"from vertreterbelege " +
					"where " +
					"vertreterID =" + vertreterID + " and " +
					"bVerbucht = 0 and " +
					"bAbgeschlossen = 0 and " +
					"vertreterkonditionID =" + vertreterkonditionenID);

			// Same weighting and rounding as for Gesamtumsatz, applied to fpRohgewinn.
			Rohgewinn = fpRohgewinn != null ? Math.Round(decimal.Parse(fpRohgewinn), 2) : 0.00m;
			dbConn.UpdateValues("vertreterkonditionen", "vertreterkonditionID =" + vertreterkonditionenID,
					new Parameter("fpRohgewinn", Rohgewinn));
			return Rohgewinn;
		}

		public ZephirDataTable BelegeZurKondition(ZephirDate dateBerechnenAb, ZephirDate dateBerechnenBis)
		{
			// The tab after "where" is the only separator before the first condition. Receipts
			// with origin Direkt are excluded.
			string select = "select * from vertreterbelege where" +
					"\tvertreterID =" + vertreterID +
					" and bVerbucht = 0 and bAbgeschlossen = 0" +
					" and vertreterkonditionID =" + vertreterkonditionenID +
					" and eHerkunft <> " + ZuweisungsHerkunft.Direkt.ID;

			return new ZephirDataTable(dbConn, select);
		}

		/// <summary>
		/// deleted becomes true only after the delete statement succeeds.
		/// </summary>
		public void Delete()
		{
			try
			{
				dbConn.nonquery("delete from vertreterkonditionen where vertreterkonditionID =" + vertreterkonditionenID);
				deleted = true;
			}
			catch (ApplicationException)
			{
				deleted = false;
				throw new ApplicationException(Sprachtools.Translate("Die Vertreterkondition kann nicht gelöscht werden."));
			}
		}

		public void Reject()
		{
			// Only rows inserted by the Vertreter constructor and never saved are removed. For
			// saved rows, in-memory edits are left in place and only the modified flag is cleared.
			if (isnew)
			{
				Delete();
			}

			modified = false;
		}
	}
}
