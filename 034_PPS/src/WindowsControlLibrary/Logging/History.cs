using System;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Logging
{
	/// <summary>
	/// Funktionen für Historie-Einträge
	/// </summary>
	public abstract class History
	{
		/// <summary>
		/// konstruktor
		/// </summary>
		public History()
		{
		}

		/// <summary>
		/// Speichert einen Historienobjekt in die History
		/// </summary>
		/// <param name="oldValue">der alte Wert</param>
		/// <param name="newValue">der neue Wert</param>
		/// <param name="logreason">der Grund der Einträge</param>
		/// <param name="datensatzNr">die Datensatz Nummer</param>
		/// <param name="datensatzBez">die Datensatz Bezeichnung</param>
		/// <param name="feldname">der Feldname</param>
		/// <param name="ds">der veränderte Datensatz</param>
		/// <param name="tabelle">die Tabelle, in der der Datensatz steht</param>
		public static void SaveLogInfo(string oldValue, string newValue, string logreason, string datensatzNr, string datensatzBez, string feldname, IDatensatz ds, HistoryTables tabelle)
		{
			SaveLogInfo(oldValue, newValue, logreason, datensatzNr, datensatzBez, feldname, ds, tabelle, "");
		}
		
		/// <summary>
		/// Speichert einen Historienobjekt in die History
		/// </summary>
		/// <param name="oldValue">der alte Wert</param>
		/// <param name="newValue">der neue Wert</param>
		/// <param name="logreason">der Grund der Einträge</param>
		/// <param name="datensatzNr">die Datensatz Nummer</param>
		/// <param name="datensatzBez">die Datensatz Bezeichnung</param>
		/// <param name="feldname">der Feldname</param>
		/// <param name="ds">der veränderte Datensatz</param>
		/// <param name="tabelle">die Tabelle, in der der Datensatz steht</param>
		/// <param name="copyFrom">von wo kopiert</param>
		public static void SaveLogInfo(string oldValue, string newValue, string logreason, string datensatzNr, string datensatzBez, string feldname, IDatensatz ds, HistoryTables tabelle, string copyFrom)
		{
			// Pieces are joined without separators, so logreason should carry its own leading
			// space, as HistoryObjekt supplies.
			string info = "Der Datensatz "+datensatzBez+" "+datensatzNr+" "+logreason;
			// An empty old or new value is left out of the note entirely.
			if(oldValue!="")info = info + "Alter Wert "+feldname+":"+oldValue;
			if(newValue!="")info = info + "Neuer Wert "+feldname+":"+newValue;
			if(copyFrom != "") info = info + " als Kopie von " + copyFrom;
			// Unlike the short overloads, this one does not check ds for null or a positive ID; a
			// null ds throws here.
			User.Current.Datenbankverbindung.InsertValues("LoggingTabelle", new Parameter("TabellenID", tabelle), new DatabaseLibrary.Parameter("DatensatzID", ((IDatabaseRow)ds).ID), new DatabaseLibrary.Parameter("aBemerkung", info), new DatabaseLibrary.Parameter("aUserName", User.Current.VollName));
		}

		/// <summary>
		/// Speichert eine einfache Historie-Eintragung, ohne dass ein Datensatz eingetragen werden muss.
		/// </summary>
		/// <param name="änderungsgrund">Grund der Änderung</param>
		/// <param name="ds">zugehöriger Datensatz</param>
		/// <param name="tabelle">der Tabellen-Typ</param>
		public static void SaveLogInfo(string änderungsgrund, IDatensatz ds, HistoryTables tabelle)
		{
			// Entries are written only for records already stored with a positive ID; unsaved or
			// null records are skipped silently.
			if(ds!=null && ((IDatabaseRow)ds).ID>0)
				User.Current.Datenbankverbindung.InsertValues("LoggingTabelle", new Parameter("TabellenID",tabelle), new DatabaseLibrary.Parameter("DatensatzID", ((IDatabaseRow)ds).ID), new DatabaseLibrary.Parameter("aBemerkung", änderungsgrund), new DatabaseLibrary.Parameter("aUserName", User.Current.VollName));
		}

		/// <summary>
		/// Speichert eine einfache Historie-Eintragung, ohne dass ein Datensatz eingetragen werden muss.
		/// </summary>
		/// <param name="änderungsgrund">Grund der Änderung</param>
		/// <param name="datensatzID">zugehörige Datensatz ID</param>
		/// <param name="tabelle">der Tabellen-Typ</param>
		public static void SaveLogInfo(string änderungsgrund, int datensatzID, HistoryTables tabelle)
		{
			if(datensatzID>0)
				User.Current.Datenbankverbindung.InsertValues("LoggingTabelle", new Parameter("TabellenID",tabelle), new DatabaseLibrary.Parameter("DatensatzID", datensatzID), new DatabaseLibrary.Parameter("aBemerkung", änderungsgrund), new DatabaseLibrary.Parameter("aUserName", User.Current.VollName));
		}

		/// <summary>
		/// gibt die Historie eines Datensatzes in einer ArrayList zurück
		/// </summary>
		/// <param name="tb">der Tabellen-Typ, von der die Historie-Einträge angezeigt werden sollen</param>
		/// <param name="id">die ID des anzuzeigenden Datensatzes dieser Tabelle (Fertigungsauftrag, Technologie, ...)</param>
		/// <param name="volleNummer">für den Fertigungsauftrag!</param>
		/// <returns>die Historie in einer ArrayList</returns>
		public static ArrayList GetHistoryObjekteByID(HistoryTables tb, int id, string volleNummer)
		{
			ArrayList hisObjekte = new ArrayList();

			// Returned objects carry only date, note and user; their table is always set to
			// Technologie whatever tb is.
			string sql = "select dateDatum,aBemerkung,aUserName from LoggingTabelle where DatensatzID ="+id+" and TabellenID="+(int)tb;
			// Production orders are further narrowed to notes that start or end with the full
			// order number.
			if(tb==HistoryTables.Fertigungsauftrag && volleNummer != null && volleNummer!="")
				sql += " and (aBemerkung like '%"+DbTools.EscapeFullText(volleNummer)+"' or aBemerkung like '"+DbTools.EscapeFullText(volleNummer)+"%')";
			using(IDataReaderEx rr = User.Current.Datenbankverbindung.getResultReaderEx(sql)) 
			{
				while (rr.Read()) 
				{
					HistoryObjekt o = new HistoryObjekt(null, HistoryTables.Technologie);
					o.DatumÄnderung = rr.GetDateTime("dateDatum");
					o.Bezeichnung = rr.GetString("aBemerkung");
					o.UserName = rr.GetString("aUserName");
					hisObjekte.Add(o);
				}
			}					
			return hisObjekte;
		}

		/// <summary>
		/// gibt die Historie eines Datensatzes in einer ArrayList zurück
		/// </summary>
		/// <param name="tb">der Tabellen-Typ, von der die Historie-Einträge angezeigt werden sollen</param>
		/// <param name="dtVon">Datum Von</param>
		/// <param name="dtBis">Datum Bis</param>
		/// <param name="user">der Benutzer</param>
		/// <param name="Änderung">die Änderung</param>
		/// <param name="start">die aktuelle Start Position</param>
		/// <returns>die Historie in einer ArrayList</returns>
		public static ArrayList GetHistoryObjekteByOptionen(HistoryTables tb, DateTime dtVon, DateTime dtBis, string user, string Änderung, string start)
		{
			// One row more than the limit is requested so the reader can tell whether more entries
			// follow.
			const int anzahl = 500;
			int Count = 0;
			DateTime vorgabe = new DateTime();

			ArrayList hisObjekte = new ArrayList();
			Parameter[] parameter = new Parameter[0];
			
			string sql = "select dateDatum,aBemerkung,aUserName from LoggingTabelle where TabellenID="+(int)tb+" ";
			if(vorgabe!=dtVon)
				sql = sql+"AND dateDatum >= '"+DB_Connection.DateTimeToDBString(dtVon)+"' ";
			if(vorgabe!=dtBis)
				sql = sql+"AND dateDatum <= '"+DB_Connection.DateTimeToDBString(dtBis)+"' ";
			if(user!=null && user!="")
			{
				sql = sql+"AND aUserName = ?";
				parameter = new Parameter[] { new Parameter("aUserName", user) };
			}
			
			int startPos = 0;
			if(!int.TryParse(start, out startPos))
			{
				MessageBox.Show(Sprachtools.Translate("Bitte geben Sie einen gültigen Wert in das Feld \"Start\" ein!"), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return hisObjekte;
			}
			// The start field counts from 1 for the user, while LIMIT counts from 0; 0 and 1 both
			// start at the first row.
			if(startPos>0)
				startPos--;
			else if(startPos<0)
			{
				MessageBox.Show(Sprachtools.Translate("Bitte geben Sie einen positiven Wert in das Feld \"Start\" ein!"), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return hisObjekte;
			}
			
			if(Änderung!=null && Änderung!="")
			{
				try
				{
					new System.Text.RegularExpressions.Regex(Änderung, System.Text.RegularExpressions.RegexOptions.None);
				}
				catch(ArgumentException)
				{
					MessageBox.Show(Sprachtools.Translate("Bitte geben Sie einen gültigen regulären Ausdruck als Änderung ein!"), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return hisObjekte;
				}
			}
			
			sql = sql + " LIMIT "+startPos+","+(anzahl+1).ToString();
			using (IDataReaderEx rr = User.Current.Datenbankverbindung.getResultReaderEx(sql, parameter))
			{
				while (rr.Read()&&Count<anzahl) 
				{
					Count++;
					// startPos ends on the last row read, so startPos + 1 is the 1-based position
					// shown for the next page.
					startPos++;
					HistoryObjekt o = new HistoryObjekt(null, HistoryTables.Technologie);
					o.DatumÄnderung = rr.GetDateTime("dateDatum");
					o.Bezeichnung = rr.GetString("aBemerkung");
					o.UserName = rr.GetString("aUserName");

					// The regex filter runs after paging, so a page can hold fewer than 500
					// matches although more exist further on. A null filter adds no rows at all.
					if(Änderung!=null)
						if(Änderung!="")
						{
							if(System.Text.RegularExpressions.Regex.IsMatch(o.Bezeichnung, Änderung,System.Text.RegularExpressions.RegexOptions.None)) 
								hisObjekte.Add(o);
						}
						else
							hisObjekte.Add(o);
				}
			
				
				if(rr.Rows>anzahl)
					MessageBox.Show(Sprachtools.Translate("Zusätzlich zu den folgenden "+anzahl+" Datensätzen sind ab Position "+(startPos+1)+" weitere Datensätze verfügbar!"), Sprachtools.Translate("Anzeigelimit erreicht"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			return hisObjekte;
		}

		/// <summary>
		/// Löscht alle Historie-Einträge, deren Änderungsdatum älter ist, als "upto".
		/// </summary>
		/// <param name="upto">bis wann gelöscht werden soll</param>
		public static void CleanHistory(DateTime upto)
		{
			// Strictly older than upto; entries exactly at upto are kept. Covers all tables.
			User.Current.Datenbankverbindung.nonquery("delete from LoggingTabelle where dateDatum<?",new Parameter("dateDatum", upto));
		}

		/// <summary>
		/// Löscht alle Historie-Einträge mit ein bestimmten Tabellen ID, deren Änderungsdatum älter ist, als "upto".
		/// </summary>
		/// <param name="upto">bis wann gelöscht werden soll</param>
		/// <param name="tabellenID">ID der Tabelle</param>
		public static void CleanHistory(DateTime upto, int tabellenID)
		{
			User.Current.Datenbankverbindung.nonquery("delete from LoggingTabelle where tabellenid="+tabellenID +" AND dateDatum<?",new Parameter("dateDatum", upto));
		}

		/// <summary>
		/// löscht die Historie zu einem Datensatz
		/// </summary>
		/// <param name="datensatzID">ID des Datensatzes</param>
		/// <param name="tabelle">die Tabelle zu dem Datensatz</param>
		public static void Delete(int datensatzID, HistoryTables tabelle)
		{
			try
			{
				// Errors while deleting are swallowed, so the caller never learns whether the
				// history was removed.
				User.Current.Datenbankverbindung.nonquery("delete from LoggingTabelle where DatensatzID = "+datensatzID+" AND TabellenID = "+tabelle.ID);
			}
			catch(Exception)
			{
			}
		}
	}
}
