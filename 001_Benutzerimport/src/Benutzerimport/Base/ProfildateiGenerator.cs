/*
 * Writes a profile file as one scrambled record per line, each followed by random filler on the
 * same line. ProfildateiErzeugen must be called first: it opens the file and writes the start,
 * license key, dealer key and profile records with keys 3 to 6. SkriptÜbergeben then appends one
 * script record per call with key index + 7. Ende writes the end record and 200 lines of filler,
 * then closes the file. The keys must rise by one per line because the loader decrypts line n with
 * key n + 2.
 */
using System;
using System.IO;
using System.Text;

using System.Collections;
using System.Windows.Forms;

namespace Benutzerimport.Base
{
	/// <summary>
	/// Zusammenfassung für ProfildateiGenerator.
	/// </summary>
	public class ProfildateiGenerator
	{
		private const string BeginDatei				= "BeginDatei";
		private const string EndDatei				= "EndDatei";

		private const string BeginKundenSchlüssel	= "BeginSchlüssel";
		private const string EndKundenSchlüssel		= "EndSchlüssel";
		private const string BeginHändlerSchlüssel	= "BeginHändlerSchlüssel";
		private const string EndHändlerSchlüssel	= "EndHändlerSchlüssel";

		private const string BeginProfil			= "BeginProfil";
		private const string EndProfil				= "EndProfil";
		
		private const string BeginSkript			= "BeginSkript";
		private const string EndSkript				= "EndSkript";

		private string pfad;
		/// <summary>
		/// Kept open between ProfildateiErzeugen, SkriptÜbergeben and Ende, and set to null after a
		/// failed write.
		/// </summary>
		private StreamWriter profildatei;


		public ProfildateiGenerator(string pfad)
		{
			if (pfad != null)
			{
				this.pfad = pfad;
			}
		}

		//Datei wird erzeugt
		public bool ProfildateiErzeugen(Profil profil, string Lizenzschlüssel)
		{
			// Overwrites any existing file, since append is false.
			profildatei = new StreamWriter(pfad, false, System.Text.Encoding.UTF8);

			// Each record has the form Begin;"value";"value";End so the loader can split the
			// fields at the ";" boundaries. For that reason no value may contain ";" itself.
			try
			{
			//Beginn der Datei
			profildatei.WriteLine(Enigma.Chiffrieren(BeginDatei, 3) + Enigma.DatenmüllErzeugen(400));

			//Kundenlizenzschlüssel
			profildatei.WriteLine(Enigma.Chiffrieren(BeginKundenSchlüssel + ";\"" + Lizenzschlüssel + "\";" + EndKundenSchlüssel, 4) + Enigma.DatenmüllErzeugen(350));

			//Händlerlizenzschlüssel
			profildatei.WriteLine(Enigma.Chiffrieren(BeginHändlerSchlüssel + ";\"" + this.Händlerschlüssel() + "\";" + EndHändlerSchlüssel, 5) + Enigma.DatenmüllErzeugen(350));

			//Profil
			profildatei.WriteLine(Enigma.Chiffrieren(BeginProfil + ";\"" + 
				profil.Name							+ "\";\"" + 
				profil.Erstellungsdatum.ToString()	+ "\";\"" + 
				profil.Beschreibung					+ "\";" +
				EndProfil, 6) + Enigma.DatenmüllErzeugen(300));
			}
			catch
			{
				// On any write error the file is closed and the writer dropped, so a later
				// SkriptÜbergeben returns false. The exception is then passed on.
				profildatei.Close();
				profildatei = null;
				throw;
			}

			return true;
		}

		private string  Händlerschlüssel()
		{
			return "";
		}

		//Skript wird passend formatiert in die Datei geschrieben
		public bool SkriptÜbergeben(ImportSkript skript, int index)
		{
			// Returns false when ProfildateiErzeugen was not called or a write has failed.
			if (profildatei != null)
			{
				try
				{
				// The field order here fixes the column indexes the loader reads, from 0
				// (Importtyp) to 11 (Startindex). The first script must use index 0 so that its
				// key 7 follows the profile record's key 6.
				profildatei.WriteLine(Enigma.Chiffrieren(BeginSkript + ";\"" + 
					skript.Importtyp				+ "\";\"" + 
					skript.Dateiformat				+ "\";\"" + 
					skript.TransferdateiPfad		+ "\";\"" + 
					skript.Kommentar				+ "\";\"" + 
					skript.Trennzeichen				+ "\";\"" + 
					skript.Zusatztrennzeichen		+ "\";\"" + 
					skript.Codierung				+ "\";\"" + 
					this.FeldzuordnungFormatieren(skript.Feldzuordnung)			+ "\";\"" +  
					skript.LangTextVerzeichnis		+ "\";\"" + 
					skript.FunktionenAktiviert		+ "\";\"" + 
					this.FunktionsCodeFormatieren(skript.FunktionsCode)			+ "\";\"" + 
					skript.Startindex				+ "\";" +
					EndSkript, (index + 7)) + 
					Enigma.DatenmüllErzeugen(60));
				}
				catch
				{
					profildatei.Close();
					profildatei = null;
					throw;
				}
				return true;
			}

			return false;
		}
		//nach jedem Profil wird ein kleiner Datenpuffer und am Schluss ein großer Datenpuffer
		//eingefügt
		public void Ende(int index)
		{
			// index must equal the number of scripts written so the end record's key continues the
			// sequence. For example, after scripts 0 and 1 the call is Ende(2), with key 9.
			profildatei.WriteLine(Enigma.Chiffrieren(EndDatei, (index + 7)) + Enigma.DatenmüllErzeugen(390));

			// Filler lengths follow the first matching divisor: index2 0 gives 400, 7 gives 530,
			// 14 gives 530 (14 % 8 is 6), 15 gives 450, 9 gives 380 and 1 gives 300. Seeding with
			// index2 makes these lines identical in every file.
			for (int index2 = 0; index2 < 200; index2++)
			{
				if (index2 % 8 == 0)
				{
					profildatei.WriteLine(Enigma.DatenmüllErzeugen(400, index2));
				}
				else if (index2 % 7 == 0)
				{
					profildatei.WriteLine(Enigma.DatenmüllErzeugen(530, index2));
				}
				else if (index2 % 5 == 0)
				{
					profildatei.WriteLine(Enigma.DatenmüllErzeugen(450, index2));
				}
				else if (index2 % 3 == 0)
				{
					profildatei.WriteLine(Enigma.DatenmüllErzeugen(380, index2));
				}
				else
				{
					profildatei.WriteLine(Enigma.DatenmüllErzeugen(300, index2));
				}


			}

			profildatei.Close();
		}
		//für das Übergabeskript werden nach diesem Muster die zugeordneten Felder gespeicherte
		private string FeldzuordnungFormatieren(ArrayList feldZuordnung)
		{
			string zuordnung = "";
			int zähler		 = 0;

			// Builds source->target pairs joined by commas, for example 3->5,4->6. An empty list
			// gives an empty string.
			if (feldZuordnung.Count > 0)
			{
				foreach (FeldZuordnung feldZuord in feldZuordnung)
				{
					zuordnung += feldZuord.Quellfeldindex + "->" + feldZuord.Zielfeldindex;

					// The counter only tracks how many commas have been added, so no comma follows
					// the last pair.
					if (zähler < feldZuordnung.Count - 1)
					{
						zuordnung += ",";
						zähler++;
					}
				}
			}

			return zuordnung;
		}

		private string FunktionsCodeFormatieren(string funktionsCode)
		{
            if (funktionsCode != null)
            {
                // Line breaks become || so the code stays on one line. SkriptAnlegen turns them
                // back.
                return funktionsCode.Replace("\n", "||");
            }
			
			return "";
		}
	}
}
