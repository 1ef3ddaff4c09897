using System;
using System.IO;

namespace Benutzerimport.Base
{
	/// <summary>
	/// Looks up long texts by number in files whose names contain a given abbreviation.
	/// </summary>
	public class LangTextReader
	{
		#region ...Variablen...
		private string langtextVerzeichnis;
		#endregion
		
		#region ...Constructorn...
		/// <summary>
		/// If the path is empty or missing, langtextVerzeichnis stays null, and every lookup then
		/// returns the number unchanged.
		/// </summary>
		public LangTextReader(string langtextVerzeichnisPfad)
		{
			if(langtextVerzeichnisPfad != null && langtextVerzeichnisPfad != "")
			{
				if(Directory.Exists(langtextVerzeichnisPfad))
				{
					langtextVerzeichnis = langtextVerzeichnisPfad;
				}
			}
		}

		#endregion

		#region ...DateiAuslesen...

		#region ...LangTextAuslesen...
		/// <summary>
		/// Sucht den Langtext zur Langtextnummer in den Dateien des Langtextverzeichnisses
		/// </summary>
		/// <param name="langtextnummer"></param>
		/// <param name="dateikürzel"></param>
		/// <remarks>Stand 26.07.2004 -> R2: Die Langtextdateien haben nun Dateinamen.
		/// Die Namenssyntax und der Aufbau der Dateien ist gleich geblieben. Die alten
		/// Dateien mussten in der Art umbenannt werden, dass die Endung (alter Artikelname)
		/// im neuen Dateinamen (neuer Artikelname) ersetzt wird. --> Generierung
		/// </remarks>
		/// <returns>string</returns>
		public string LangTextAuslesen(string langtextnummer,string dateikürzel)
		{
			if(langtextVerzeichnis != null)
			{
				StreamReader streamReader = null;
				string datensaetze = null,langtext = null;
			
				//Dateien im Verzeichnis alle durchsuchen
				foreach(string datei in Directory.GetFiles(langtextVerzeichnis))
				{
					// Matching is by substring on the full path, so the abbreviation may match
					// directory parts as well as file names.
					if(dateikürzel != null && dateikürzel !="" && datei.IndexOf(dateikürzel) >= 0)
					{
						
						//Einlesen der gesamten Datei (Langtexte)
						using(streamReader = new StreamReader(datei))
							datensaetze = streamReader.ReadToEnd();
						// A plain substring match. The first file containing the number wins, and
						// every occurrence of the number is removed from the whole file content,
						// which is returned as the text.
						if(datensaetze.IndexOf(langtextnummer) >= 0)
						{
							streamReader.Close();
							langtext =  datensaetze.Replace(langtextnummer,"");
							return langtext;
						}
					}
				}
			}
			//Wenn der Langtext nicht gefunden wurde in die nummer selber zurückschreiben
			//dann ist zumindest etwas in der datei
			return langtextnummer;
		}
		#endregion
		#endregion
	}
}
