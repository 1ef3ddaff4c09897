/*
 * Loads the open responsibility areas for an overview list, each row joined with its assignee,
 * company area, technology and the technology's own editor. The static loader builds one SQL
 * query, optionally narrowed to a given user, and reads every result row into a new read-only
 * instance. Each instance's fields are filled only by that loader. All results are gathered in an
 * ArrayList. Any failure while querying or reading is replaced by one translated
 * ApplicationException.
 */
namespace PPS.Planung.Technologien.Verantwortungsbereich
{
	using System;
	using System.Data;
	using System.Collections;
	using DatabaseLibrary;

	/// <summary>
	/// Read-only row of the overview; the public constructor leaves every field at zero or null, so
	/// useful instances come only from getVerantwortungsbereichÜbersicht.
	/// </summary>
	public class VerantwortBereicheÜbersicht
	{
		private int technologieID;
		private string technologieNummer;
		private string technologieBezeichnung;
		private DatabaseLibrary.ZephirDate techAngelegtDatum;
		/// <summary>
		/// The three LetzterBearbeiter fields come from the join alias u2, the user referenced by
		/// Technologie.bearbeiter, not from the responsibility area's own assignee.
		/// </summary>
		private string userNameLetzterBearbeiter;
		private string nameLetzterBearbeiter;
		private string vNameLetzterBearbeiter;
		private int verantwortungsbereichID;
		private string verantwortbereichTätigkeit;
		private StatusVerantwortungsBereich verantwortbereichStatus;
		/// <summary>
		/// The three Bearbeiter fields come from alias u, the user referenced by
		/// verantwortungsbereich.bearbeiterID.
		/// </summary>
		private string berarbeiterUserName;
		private string bearbeiterName;
		private string bearbeiterVName;
		private string bereichBezeichnung;

		#region Properties

		public int TechnologieID
		{
			get
			{
				return this.technologieID;
			}
		}

		public string TechnologieNummer
		{
			get
			{
				return this.technologieNummer;
			}
		}

		public string TechnologieBezeichnung
		{
			get
			{
				return this.technologieBezeichnung;
			}
		}

		public DatabaseLibrary.ZephirDate TechAngelegtDatum
		{
			get
			{
				return this.techAngelegtDatum;
			}
		}

		public string UserNameLetzterBearbeiter
		{
			get
			{
				return this.userNameLetzterBearbeiter;
			}
		}

		public string NameLetzterBearbeiter
		{
			get
			{
				return this.nameLetzterBearbeiter;
			}
		}

		public string VNameLetzterBearbeiter
		{
			get
			{
				return this.vNameLetzterBearbeiter;
			}
		}

		public int VerantwortungsbereichID
		{
			get
			{
				return verantwortungsbereichID;
			}
		}

		public string VerantwortbereichTätigkeit
		{
			get
			{
				return this.verantwortbereichTätigkeit;
			}
		}

		public StatusVerantwortungsBereich VerantwortbereichStatus
		{
			get
			{
				return this.verantwortbereichStatus;
			}
		}

		public string BerarbeiterUserName
		{
			get
			{
				return this.berarbeiterUserName;
			}
		}

		public string BearbeiterName
		{
			get
			{
				return this.bearbeiterName;
			}
		}

		public string BearbeiterVName
		{
			get
			{
				return this.bearbeiterVName;
			}
		}

		/// <summary>
		/// Joins first and last name with one space only when both are non-empty, otherwise returns
		/// whichever one is present; for example VName "X" and Name "Y" give "X Y", VName null and
		/// Name "Y" give "Y", and both empty give "".
		/// </summary>
		public string BearbeiterVollname
		{
			get
			{
				if((this.bearbeiterVName != null) && (this.bearbeiterVName != "") && (this.bearbeiterName != null) && (this.bearbeiterName != ""))
				{
					return this.bearbeiterVName + " " + this.bearbeiterName;
				}
				else if((this.bearbeiterVName != null) && (this.bearbeiterVName != ""))
				{
					return this.bearbeiterVName;
				}
				else if((this.bearbeiterName != null) && (this.bearbeiterName != ""))
				{
					return this.bearbeiterName;
				}
				else
				{
					return "";
				}
			}
		}

		public string BereichBezeichnung
		{
			get
			{
				return this.bereichBezeichnung;
			}
		}
		#endregion


		#region ctor
		public VerantwortBereicheÜbersicht()
		{
		}
		#endregion

		#region static-region
		/// <summary>
		/// Passing null lists every area with status Unfertig. Passing a user lists only those
		/// areas that are assigned to that user or to that user's company area.
		/// </summary>
		public static ArrayList getVerantwortungsbereichÜbersicht(WindowsControlLibrary.Benutzerverwaltung.User bearbeiter)
		{
			try
			{	
				// Left joins keep a row even when it has no assignee, company area or technology,
				// or when the technology has no editor; the matching columns then come back as
				// database nulls.
				string sql = "SELECT v.technologieid as vTechnologieID, v.aTaetigkeit as vTaetigkeit, v.verantwortbereichid as vID, v.eStatus as vStatus, u.aName as uName, u.avName as uVName, u.aUserName as uUserName, b.aBez as bBezeichnung, t.aTechnologieNummer as TechnologieNummer, t.aBezeichnung as tBez, t.dateAngelegtAm as tAngelegt, u2.aName as u2Name, u2.avName as u2VName, u2.aUserName as u2UserName " + 
					"FROM verantwortungsbereich v left join User u on v.bearbeiterID = u.UserID left join bereiche b on b.BereicheID = v.BereicheID left join Technologie t on v.TechnologieID = t.TechnologieID left join User u2 on u2.UserID = t.bearbeiter";
				string sqlWhereclause;
				if(bearbeiter != null)
				{
					// The subquery resolves the user's company area through the User and Personal
					// tables. Both user-dependent branches and the status condition are combined
					// with AND, so only unfinished areas are returned.
					sqlWhereclause = " where (v.bearbeiterID = " + bearbeiter.UserID + " or v.BereicheID = (SELECT pe.BereichID from User us left join Personal pe on us.PersID = pe.PersID where us.UserID= " + bearbeiter.UserID + ")) and v.eStatus = " + StatusVerantwortungsBereich.Unfertig.ID;
				}
				else
				{
					sqlWhereclause = " where v.eStatus = " + StatusVerantwortungsBereich.Unfertig.ID;
				}
				sql += sqlWhereclause;
				ArrayList verantwortbereicheÜbersicht = new ArrayList();
				VerantwortBereicheÜbersicht tempVerantwortBereichÜbersicht;
				// The reader comes from the current user's database connection and is disposed by
				// the using block, even when reading a row fails.
				using(IDataReaderEx reader = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
				{
					// The language code is read once before the loop and reused for every row's
					// area name.
					WindowsControlLibrary.Globalization.ISOcode iso = WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B;
					while(reader.Read())
					{
						tempVerantwortBereichÜbersicht = new VerantwortBereicheÜbersicht();
						tempVerantwortBereichÜbersicht.technologieID = reader.GetNullsafeInt("vTechnologieID");
						tempVerantwortBereichÜbersicht.technologieNummer = reader.GetString("TechnologieNummer");
						tempVerantwortBereichÜbersicht.technologieBezeichnung = reader.GetString("tBez");
						tempVerantwortBereichÜbersicht.techAngelegtDatum = reader.GetZephirDate("tAngelegt");
						tempVerantwortBereichÜbersicht.userNameLetzterBearbeiter = reader.GetString("u2UserName");
						tempVerantwortBereichÜbersicht.nameLetzterBearbeiter = reader.GetString("u2Name");
						tempVerantwortBereichÜbersicht.vNameLetzterBearbeiter = reader.GetString("u2VName");
						tempVerantwortBereichÜbersicht.verantwortungsbereichID = reader.GetInt32("vID");
						tempVerantwortBereichÜbersicht.verantwortbereichTätigkeit = reader.GetString("vTaetigkeit");
						// The stored status number is mapped back to a StatusVerantwortungsBereich
						// object by its ID.
						tempVerantwortBereichÜbersicht.verantwortbereichStatus = StatusVerantwortungsBereich.GetByID(reader.GetInt32("vStatus"));
						tempVerantwortBereichÜbersicht.berarbeiterUserName = reader.GetString("uUserName");
						tempVerantwortBereichÜbersicht.bearbeiterName = reader.GetString("uName");
						tempVerantwortBereichÜbersicht.bearbeiterVName = reader.GetString("uVName");
						// The raw area name column is parsed as a ZJson value with the current
						// user's ISO 639-2B code, then reduced to a single string by GetString.
						tempVerantwortBereichÜbersicht.bereichBezeichnung = new DatabaseLibrary.JSON.ZJson(iso, reader.GetString("bBezeichnung")).GetString();																
						verantwortbereicheÜbersicht.Add(tempVerantwortBereichÜbersicht);
					}	
				}
				return verantwortbereicheÜbersicht;
			}
			catch
			{
				// Whatever went wrong, the caller gets only this translated message; the original
				// exception is not attached.
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Laden der Verantwortungsbereiche."));
			}
		}
		#endregion
	}
}
