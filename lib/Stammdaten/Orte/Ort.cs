using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace Stammdaten.Orte
{
	/// <summary>
	/// Ein Ort (eine Zeile der Tabelle ort): Ortsname, Postleitzahl, Vorwahl, Land und Bundesland.
	/// Ein neuer Ort wird erst beim Speichern eingefügt; einer aus einer ID lädt sich selbst.
	/// </summary>
	public class Ort : ILockableDatensatz
	{
		private readonly DB_Connection dbConn;
		private readonly User user;
		private DataRowLocker rowVersionInfo;

		private int ortID;
		private int landID;
		private int bundeslandID;
		private string ortsname = "";
		private string plz = "";
		private string vorwahl = "";
		private bool benutzerdefiniert;

		private bool isnew, modified, deleted;

		/// <summary>
		/// Ein neuer, noch nicht gespeicherter Ort (vom Benutzer angelegt).
		/// </summary>
		public Ort()
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			benutzerdefiniert = true;
			isnew = true;
			rowVersionInfo = new DataRowLocker();
		}

		/// <summary>
		/// Lädt den Ort mit der ID OrtID.
		/// </summary>
		public Ort(int OrtID)
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			ortID = OrtID;
			Load();
		}

		public void Load()
		{
			using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT OrtID, BundID, LandID, aPLZ, aOrt, aVorwahl, bBenutzerdefiniert, VersionHash FROM ort WHERE OrtID = @OrtID", new Parameter("OrtID", ortID)))
			{
				if (!dr.Read())
					throw new ApplicationException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", ortID));
				bundeslandID = dr.GetNullsafeInt("BundID");
				landID = dr.GetNullsafeInt("LandID");
				plz = dr.GetNullsafeString("aPLZ");
				ortsname = dr.GetNullsafeString("aOrt");
				vorwahl = dr.GetNullsafeString("aVorwahl");
				benutzerdefiniert = dr.GetNullsafeInt("bBenutzerdefiniert") != 0;
			}
			isnew = false;
			modified = false;
			if (rowVersionInfo == null)
				rowVersionInfo = new DataRowLocker(user, "ort", "OrtID", ortID);
		}

		#region Eigenschaften
		public int ID { get { return ortID; } }

		public string Ortsname
		{
			get { return ortsname; }
			set { ortsname = value ?? ""; modified = true; }
		}

		public string PLZ
		{
			get { return plz; }
			set { plz = value ?? ""; modified = true; }
		}

		/// <summary>
		/// Die Postleitzahl mit fünf Stellen: kürzere werden vorne mit Nullen aufgefüllt, längere
		/// auf die ersten fünf Zeichen gekürzt.
		/// </summary>
		public string PLZ5Stellig
		{
			get
			{
				string p = (plz ?? "").Trim();
				return p.Length >= 5 ? p.Substring(0, 5) : p.PadLeft(5, '0');
			}
		}

		public string Vorwahl
		{
			get { return vorwahl; }
			set { vorwahl = value ?? ""; modified = true; }
		}

		public int LandID
		{
			get { return landID; }
			set { landID = value; modified = true; }
		}

		public int BundeslandID
		{
			get { return bundeslandID; }
			set { bundeslandID = value; modified = true; }
		}

		public bool Benutzerdefiniert { get { return benutzerdefiniert; } }

		public bool IsNew { get { return isnew; } }
		public bool Modified { get { return modified; } }
		public bool Deleted { get { return deleted; } }
		public void SetModified() { modified = true; }
		#endregion

		#region Methoden
		/// <summary>
		/// Die ID des Orts mit dem Namen Ortsname, 0 wenn es keinen gibt.
		/// </summary>
		public static int IDAusgeben(string Ortsname)
		{
			object id = User.Current.Datenbankverbindung.getScalar("SELECT OrtID FROM ort WHERE aOrt = @Ortsname ORDER BY OrtID LIMIT 1", new Parameter("Ortsname", Ortsname ?? ""));
			return (id == null || id is DBNull) ? 0 : Convert.ToInt32(id);
		}

		public void Save()
		{
			if (string.IsNullOrEmpty(ortsname))
				throw new ApplicationException(Sprachtools.Translate("Sie müssen wenigstens ein Ortsnamen angeben"));
			Parameter[] werte = new Parameter[] {
				new Parameter("BundID", DB_Connection.NullsafeInt(bundeslandID)),
				new Parameter("LandID", DB_Connection.NullsafeInt(landID)),
				new Parameter("aPLZ", plz ?? ""),
				new Parameter("aOrt", ortsname),
				new Parameter("aVorwahl", vorwahl ?? ""),
				new Parameter("bBenutzerdefiniert", benutzerdefiniert ? 1 : 0) };
			if (isnew)
			{
				ortID = dbConn.InsertValues_ID("ort", werte);
				bool editiermodus = rowVersionInfo.Editiermodus;
				rowVersionInfo = new DataRowLocker(user, "ort", "OrtID", ortID);
				if (editiermodus)
					rowVersionInfo.QueryEditmode();
				isnew = false;
			}
			else
			{
				rowVersionInfo.Modify();
				dbConn.UpdateValues("ort", "OrtID = " + ortID.ToString(), werte);
			}
			modified = false;
		}

		public void Delete()
		{
			if (isnew) { deleted = true; return; }
			QueryEditmode();
			try
			{
				dbConn.nonquery("DELETE FROM ort WHERE OrtID = @OrtID", new Parameter("OrtID", ortID));
				deleted = true;
			}
			catch (Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Ort kann nicht gelöscht werden, er wird bereits verwendet!"));
			}
		}

		public void Reject()
		{
			if (!isnew) Load();
			modified = false;
		}

		public bool Editiermodus { get { return rowVersionInfo.Editiermodus; } }

		public bool QueryEditmode()
		{
			try
			{
				if (rowVersionInfo.QueryEditmode())
				{
					if (!isnew) Load();
					return true;
				}
				return false;
			}
			catch (EditmodeFailedException E)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Ort kann nicht bearbeitet werden, da er bereits von {0} bearbeitet wird", E.User.VollName));
			}
		}

		public void LeaveEditmode()
		{
			rowVersionInfo.LeaveEditmode();
		}

		public override string ToString()
		{
			return ortsname;
		}
		#endregion
	}
}
