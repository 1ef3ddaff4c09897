/*
 * Records imported file names in a database table and checks whether a name is already recorded,
 * through one shared instance created on first access. Both methods strip the directory first, so
 * C:\a\x.csv and D:\b\x.csv count as the same file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;


namespace WaWi.ImportExport
{
	internal class ImportHelper
	{
		# region Konstanten

		private const string TABELLEN_NAME ="importiertedateien";

		private const string			DBCN_ID							=		"ImportierteDateienID";
		private const string			DBCN_DATEINAME					=		"aDateiname";



		# endregion // Konstanten

		private static ImportHelper sInstance;
		private ImportHelper()
		{
		}


		public static ImportHelper Instance
		{
			get
			{
				if(sInstance == null)
				{
					sInstance = new ImportHelper();
				}
				return sInstance;
			}
		}


		/// <summary>
		/// Returns true as soon as the query yields any row; single quotes are doubled so a name
		/// like O'Brien.csv stays inside the SQL literal.
		/// </summary>
		public bool PrüfeObDateiSchonImportiert( string fileName )
		{
			string			sqlCommand				=	string.Empty;

			fileName = Path.GetFileName( fileName );

			sqlCommand = "SELECT * FROM " + TABELLEN_NAME + 
							" WHERE " + DBCN_DATEINAME + "='" + fileName.Replace( "'", "''" ) + "'";

			using( IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx( sqlCommand ) )
			{
				if( reader.Read() )
				{
					return true;
				}

			}

			return false;

		}

		public void DateinameSpeichern( string fileName )
		{

			List<Parameter>			paramList		=	new List<Parameter>();
			Parameter[]				parameter		=	null;

			// Stores only the file name part, the same form that the lookup above compares
			// against.
			fileName = Path.GetFileName( fileName );

			paramList.Add( new Parameter( DBCN_DATEINAME,		fileName ) );

			parameter = new Parameter[ paramList.Count ];
			paramList.CopyTo( parameter );
			User.Current.Datenbankverbindung.InsertValues_ID( TABELLEN_NAME, parameter );
		}
	}
}
