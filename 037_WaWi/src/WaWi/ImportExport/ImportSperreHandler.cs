using System;
using System.Collections.Generic;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using CallaTia;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;

namespace WaWi.ImportExport
{
	public class ImportSperreHandler
	{
		#region Constanten

		public const string			TABELLEN_NAME					=			"ImportSperre";

		public const string			DBCN_ID							=			"ImportSperreID";
		public const string			DBCN_DATEIPFAD					=			"aDateiPfad";
		public const string			DBCN_MAND_CONN_ID				=			"MandConnID";

		#endregion // Constanten

		private static ImportSperreHandler		sInstance;


		# region Methode BereinigeVerwaisteSperren
		/// <summary>
		/// löscht verwaiste Datenbanksperreinträge
		/// </summary>
		private void BereinigeVerwaisteSperren()
		{
			string			queryString			=			string.Empty;

			// wenn kein anderer MM-Anwender aktiv
			if( Lizenzen.GetUserList( User.Current.Mandant.Datenbank ).Count < 1 )
			{
				// dann muss mit Sicherheit ein zur eizenen Datenbank gehöriger Sperreintrag entfernt werden
				int		currUserID			=	User.Current.ID;
				queryString = "SELECT ConnID FROM dbverbindungen" + 
								" WHERE UserID = " + currUserID.ToString() + " AND dateLogout IS NULL";
				int					connID;
				using( DataReaderEx		reader		=	User.Current.Datenbankverbindung.getResultReaderEx( queryString ) )
				{
					// This expects one open connection for the current user; the first row found
					// is the one used.
					reader.Read();
					connID = reader.GetInt32( "ConnID" );
				}
				
				queryString = "DELETE ImportSperre FROM ImportSperre" +
								" WHERE ImportSperre.MandConnID = " + connID.ToString();

				User.Current.Datenbankverbindung.nonquery( queryString );
			}

			// Locks whose connection has logged out are always removed, whatever the user count.
			queryString = "DELETE ImportSperre FROM ImportSperre" +
							" INNER JOIN dbVerbindungen ON ImportSperre.MandConnID=dbVerbindungen.ConnID" +
							" WHERE dbVerbindungen.dateLogout IS NOT NULL";

			User.Current.Datenbankverbindung.nonquery( queryString );
		}
		#endregion // Methode BereinigeVerwaisteSperren

		#region Methode ErmittelUserName
		/// <summary>
		/// ermittelt den WaWi-Benutzernamen anhand der ConnID
		/// </summary>
		/// <param name="connID"></param>
		/// <returns></returns>
		private string ErmittelUserName( int connID )
		{
			string			userName			=	string.Empty;
			string			queryString			=	"SELECT user.aUserName" +
														" FROM user" + 
														" INNER JOIN dbVerbindungen" + 
															" ON dbVerbindungen.UserID" +
																"=user.UserID" +
														" WHERE dbVerbindungen.ConnID=" + connID.ToString();

			using( IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx( queryString ) )
			{
				if( reader.Read() )
				{
					userName = reader.GetString( "aUserName" );
				}
			}
			return userName;
		}
		#endregion // Methode ErmittelUserName

		#region Methode CheckSperreAktiv
		/// <summary>
		/// Prüft, ob der angegebene dateinamen bereits von einem anderen Anwender bearbeitet wird
		/// </summary>
		/// <param name="filePath">in dieser Datei wird nach Sperreintrag gesucht</param>
		/// <returns>gibt true zurück falls Sperre aktiv</returns>
		private bool CheckSperreAktiv( string filePath, out string userName )
		{
			// This keeps the leading backslash, so with C:\in\a.csv the pattern becomes '%\a.csv'
			// and matches the name in any folder.
			string			fileName				=	filePath.Substring( filePath.LastIndexOf( "\\" ) );
			string			queryString				=	"SELECT * FROM " + TABELLEN_NAME +
															" WHERE " + DBCN_DATEIPFAD + " LIKE '%" + fileName.Replace( "'", "''" ) + "'";
			// The second query doubles backslashes, for stored paths whose backslashes were
			// escaped when saved; SetzteSperre saves the path through DbTools.Escape.
			string			queryStringLíke			=	"SELECT * FROM " + TABELLEN_NAME +
															" WHERE " + DBCN_DATEIPFAD + " LIKE '%" + fileName.Replace( "\\", "\\\\" ).Replace( "'", "''" ) + "'";
		
			userName = string.Empty;

			//erst mal löschen alle veraltete Sperren löschen, die sich offenbar seit letztem WaWi-Absturz am SQL-Server satt fressen
			BereinigeVerwaisteSperren();

			using( IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx( queryString ) )
			{
				if( reader.Read() )
				{
					// The first matching lock gives the user name shown in the error; an empty
					// name means no user was found for that connection.
					userName = ErmittelUserName( reader.GetInt32( DBCN_MAND_CONN_ID ) );
					return true;
				}
			}

			using( IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx( queryStringLíke ) )
			{
				if( reader.Read() )
				{
					userName = ErmittelUserName( reader.GetInt32( DBCN_MAND_CONN_ID ) );
					return true;
				}
			}
			return false;
		}
		#endregion // Methode CheckSperreAktiv

		private ImportSperreHandler()
		{
		}

		#region Property Instance
		/// <summary>
		/// Gibt Instance von ImportSperreHandler zurück
		/// </summary>
		public static ImportSperreHandler Instance
		{
			get
			{
				if( sInstance == null )
				{
					sInstance = new ImportSperreHandler();
				}
				return sInstance;
			}
		}
		#endregion // Property Instance

		#region Methode IstSperreAktiv
		/// <summary>
		/// prüft, ob Datei durch anderen Benutzer geöffnet ist
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public bool IstSperreAktiv( string filePath, out string userName )
		{
			return CheckSperreAktiv( filePath, out userName );
		}
		#endregion // Methode IstSperreAktiv
		/// <summary>
		/// setzt DatenbankSperre
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns>gibt den SperreDatenbank Eintrag ID zurück</returns>
		public int SetzteSperre( string filePath )
		{
			List<Parameter>			paramList			=	new List<Parameter>();
			Parameter[]				parameter			=	null;
			string					userName			=	string.Empty;
			// Unlike in CheckSperreAktiv, this takes the file name without the leading backslash,
			// for the message only.
			string					fileName			=	filePath.Substring( filePath.LastIndexOf( "\\" ) + 1 );

			//falls Sperre nicht zustande kommt, wird bis zum Ende nichts gemacht
			if( CheckSperreAktiv( filePath, out userName ) )
			{
				throw new ApplicationException( Sprachtools.Translate( "Die Datei {0} wird bereits von '{1}' bearbeitet!", fileName, userName ) );
			}

			paramList.Add( new Parameter( DBCN_DATEIPFAD,	DbTools.Escape( filePath) ) );
			paramList.Add( new Parameter( DBCN_MAND_CONN_ID,	User.Current.VerbindungsID ) );

			parameter = new Parameter[ paramList.Count ];
			paramList.CopyTo( parameter );
			// The returned ID is the value to pass to LöscheSperre when the import is done.
			return User.Current.Datenbankverbindung.InsertValues_ID( TABELLEN_NAME, parameter );
		}

		#region Methode LöscheSperre
		/// <summary>
		/// Entfernt Datenbanksperrefür übergüebene Tabellenzeile
		/// </summary>
		/// <param name="id"></param>
		public void LöscheSperre( int id )
		{
			string		filterString		=	DBCN_ID + "=" + id.ToString();

			// An ID of 0 means no lock was set, so nothing is deleted.
			if( id != 0 )
			{
				User.Current.Datenbankverbindung.DeleteRow( TABELLEN_NAME, filterString );
			}
		}
		#endregion // Methode LöscheSperre
	}
}
