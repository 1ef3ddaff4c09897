/*
 * Reads a profile file line by line and restores each line with a key that starts at 3 and rises
 * by one per line. From the recognised records it creates the profile and its scripts while a
 * progress window is shown. Each line is dispatched by the begin marker it contains.
 * SpaltenAuslesen splits the quoted fields, and ProfilAnlegen or SkriptAnlegen save them through
 * the shared profil field. The profile record must come before any script record because each
 * script takes the profile's ID. Reading stops at the first line containing the end marker, or at
 * the end of the file.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;

namespace Benutzerimport.Base
{
	/// <summary>
	/// Zusammenfassung für ProfildateiLoader.
	/// </summary>
	public class ProfildateiLoader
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
		private StreamReader profildatei;
		/// <summary>
		/// Created in the constructor and filled by ProfilAnlegen and SkriptAnlegen. It is what
		/// ProfildateiAuslesen returns.
		/// </summary>
		private Profil profil;
		/// <summary>
		/// Created anew for each read and advanced by SpaltenAuslesen once per character.
		/// </summary>
		private Benutzerimport.Dialoge.Ladebalken ladebalken;

		public ProfildateiLoader(string pfad)
		{
			// With a null path, neither the path nor the profile is set.
			if (pfad != null)
			{
				this.pfad = pfad;

				this.profil = new Profil();
			}
		}

		public Profil ProfildateiAuslesen()
		{
			profildatei		= new StreamReader(pfad, System.Text.Encoding.ASCII);

			ladebalken		= new Benutzerimport.Dialoge.Ladebalken();

			string Datensatz= null;
			string aktion	= null;

			int skriptindex	= 1;
			// Matches the key the generator uses for the first line.
			int umschlag	= 3;

			// Shown without blocking, so reading continues while the window is visible.
			ladebalken.Show();

			try
			{
			do
			{
				Datensatz = profildatei.ReadLine();

				if (Datensatz == null)
				{
					break;
				}

				// Decryption only gives readable text when umschlag matches the key the line was
				// written with, so no line may be skipped or inserted.
				Datensatz = Enigma.Dechiffrieren(Datensatz, umschlag);

				// The first line (BeginDatei) and any line without a known marker only advance the
				// key.
				if (Datensatz.IndexOf(BeginKundenSchlüssel) >= 0)
				{
					ArrayList lizenzschlüssel = new ArrayList();

					aktion = "Lizenzschlüssel ermitteln";

					// The begin marker is removed so the text starts with ;" as SpaltenAuslesen
					// expects.
					lizenzschlüssel = SpaltenAuslesen(Datensatz.Replace(BeginKundenSchlüssel, ""), aktion);
					LizenzSchlüsselÜberprüfen(lizenzschlüssel);
				}
				else if (Datensatz.IndexOf(BeginHändlerSchlüssel) >= 0)
				{
					ArrayList händlerschlüssel = new ArrayList();

					aktion = "Lizenzschlüssel ermitteln";

					händlerschlüssel = SpaltenAuslesen(Datensatz.Replace(BeginHändlerSchlüssel, ""), aktion);
					HändlerSchlüsselÜberprüfen(händlerschlüssel);
				}
				else if (Datensatz.IndexOf(BeginProfil) >= 0)
				{
					ArrayList profilDaten	= new ArrayList();

					aktion = "Profil anlegen";

					profilDaten = SpaltenAuslesen(Datensatz.Replace(BeginProfil, ""), aktion);
					// Saves the profile at once so its ID is available to the script records that
					// follow.
					this.ProfilAnlegen(profilDaten);
				}
				else if (Datensatz.IndexOf(BeginSkript) >= 0)
				{
					ArrayList skriptDaten	= new ArrayList();

					aktion = "Skripte anlegen (" + skriptindex + ")";

					skriptDaten = SpaltenAuslesen(Datensatz.Replace(BeginSkript, ""), aktion);
					this.SkriptAnlegen(skriptDaten);

					// Counts scripts only for the progress text.
					skriptindex++;
				}

				ladebalken.Refresh();

				// Rises for every line read, including lines without a marker.
				umschlag++;
			} while (Datensatz.IndexOf(EndDatei) < 0);
			}
			finally
			{
			// The file and the progress window are closed even when a record fails.
			profildatei.Close();

			ladebalken.Close();
			}

			return profil;
		}

		//********************************************************************************
		//* Die Übergabedatei (neues Profil) beinhaltet einen Lizenzschlüssel.
		//* Bevor das Profil angelegt wird, wird gecheckt ob der Kunde die Berechtigung zum
		//* anlegen des Profils besitzt.
		//* Wird hier noch nicht gecheckt, weil der Algorithmus noch nicht fest steht.
		//********************************************************************************
		private bool LizenzSchlüsselÜberprüfen(ArrayList lizenzschlüssel)
		{
			if (lizenzschlüssel[0] != null)
			{
				if (lizenzschlüssel[0].ToString() != "")
				{
					return true;
				}
			}

			return true;
		}
		//********************************************************************************
		//* Die Übergabedatei (neues Profil) beinhaltet einen Händlerschlüssel.
		//* Bevor das Profil angelegt wird, wird gecheckt ob der Händler die Berechtigung zum
		//* anlegen des Profils besitzt.
		//* Wird hier noch nicht gecheckt, weil der Algorithmus noch nicht fest steht.
		//********************************************************************************
		private bool HändlerSchlüsselÜberprüfen(ArrayList händlerschlüssel)
		{
			if (händlerschlüssel[0] != null)
			{
				if (händlerschlüssel[0].ToString() != "")
				{
					return true;
				}
			}
			return true;
		}
		//********************************************************************************
		//* Exportskript wird angelegt.
		//********************************************************************************
		private void SkriptAnlegen(ArrayList skriptDaten)
		{
			try
			{
				// The profile stays in edit mode for the whole script creation and leaves it in
				// finally, also on failure.
				profil.QueryEditmode();

				profil.NeuesSkript();

				profil.AktuellesSkript.QueryEditmode();

				profil.AktuellesSkript.ProfilID			= profil.ID;

				// Column indexes follow the order SkriptÜbergeben writes. Column 7, the field
				// assignments, is handled later, after the first save.
				profil.AktuellesSkript.Importtyp		= this.InImportTypUmwandeln(skriptDaten[0].ToString()); 
				profil.AktuellesSkript.Dateiformat		= this.InDateiTypUmwandeln(skriptDaten[1].ToString()); 
				profil.AktuellesSkript.TransferdateiPfad= skriptDaten[2].ToString();
				// Restores control characters raised by the scrambling round trip.
				profil.AktuellesSkript.Kommentar		= Enigma.SteuerzeichenUmwandeln(skriptDaten[3].ToString()); 
				// int.Parse throws on a non-numeric value, which ends up in the
				// ApplicationException below.
				profil.AktuellesSkript.Trennzeichen		= int.Parse(skriptDaten[4].ToString()); 
				profil.AktuellesSkript.Zusatztrennzeichen= int.Parse(skriptDaten[5].ToString()); 
				profil.AktuellesSkript.Codierung		= InCodierungUmwandeln(skriptDaten[6].ToString());
				profil.AktuellesSkript.LangTextVerzeichnis= skriptDaten[8].ToString();
				profil.AktuellesSkript.Startindex		= int.Parse(skriptDaten[11].ToString());
				profil.AktuellesSkript.SkriptImportieren= true;

				try
				{
					// Any value other than True or False, in any letter case, falls back to false.
					profil.AktuellesSkript.FunktionenAktiviert = bool.Parse(skriptDaten[9].ToString());
				}
				catch (Exception)
				{
					profil.AktuellesSkript.FunktionenAktiviert = false;
				}

				try
				{
					// Turns the || markers back into line breaks.
					profil.AktuellesSkript.FunktionsCode	= skriptDaten[10].ToString().Replace("||", "\n");
				}
				catch (NullReferenceException)
				{
					profil.AktuellesSkript.FunktionsCode	= "";
				}

				profil.AktuellesSkript.SetModified();
				// The script is saved and leaves edit mode before the field assignments are built,
				// because each assignment copies the script's SkriptID.
				profil.AktuellesSkript.Save();
				
				profil.AktuellesSkript.LeaveEditmode();

				profil.AktuellesSkript.QueryEditmode();

				// Edit mode is entered again to attach the assignments, then the script is saved a
				// second time.
				profil.AktuellesSkript.Feldzuordnung	= ZuordnungenFormatieren(skriptDaten[7].ToString());

				profil.AktuellesSkript.Save();
				
				profil.AktuellesSkript.LeaveEditmode();

				profil.SetModified();
				profil.Save();
			}
			catch (Exception ex)
			{
				// Wraps any failure in a translated message that carries the original error text.
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Skript konnte nicht angelegt werden --> {0}", ex.Message));
			}
			finally
			{
				profil.LeaveEditmode();
			}
		}
		//********************************************************************************
		//* Profil wird angelegt.
		//********************************************************************************
		private void ProfilAnlegen(ArrayList profilDaten)
		{
			try
			{
				profil.QueryEditmode();

				profil.Name				= profilDaten[0].ToString();
				// The date text is parsed with DateTime.Parse, so it must be in a form the current
				// culture accepts.
				profil.Erstellungsdatum = new DatabaseLibrary.ZephirDate(System.DateTime.Parse(profilDaten[1].ToString())); 
				// Restores control characters in the description.
				profil.Beschreibung		= Enigma.SteuerzeichenUmwandeln(profilDaten[2].ToString());
				profil.ProfilAusProfildatei = true;

				profil.SetModified();
				profil.Save();
				
				profil.LeaveEditmode();
			}
			catch (Exception e)
			{
				// Wraps any failure in a translated message that carries the original error text.
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Profil konnte nicht angelegt werden --> {0}", e.Message));
			}
		}
		//********************************************************************************
		//* Zuordnungen werden für das Skript angelegt.
		//********************************************************************************
		private ArrayList ZuordnungenFormatieren(string zuordnungen)
		{
			ArrayList feldZuordnungen			= new ArrayList();
			FeldZuordnung feldZuordnung = null;

			// For example, "3->5,4->6" yields two assignments, 3 to 5 and 4 to 6. An empty string
			// splits into one empty entry, which is skipped, so the result is an empty list.
			string[] zuordnungenArray = zuordnungen.Split(new char[]{','});

			string[] zuordnung = null;
			
			foreach (string zuordn in zuordnungenArray)
			{
				if (zuordn != "")
				{
					feldZuordnung		= new FeldZuordnung();
					
					// "->" is turned into a single | so Split can separate source and target.
					zuordnung			= zuordn.Replace("->", "|").Split(new char[]{'|'});
				
					feldZuordnung.Quellfeldindex	= int.Parse(zuordnung[0]);
					feldZuordnung.Zielfeldindex		= int.Parse(zuordnung[1]);
					feldZuordnung.SkriptID			= profil.AktuellesSkript.SkriptID;
					feldZuordnung.SetModified();
					// Each assignment is saved immediately, before it is added to the returned
					// list.
					feldZuordnung.Save();
					
					feldZuordnungen.Add(feldZuordnung);
					
					feldZuordnung = null;
				}
			}
			
			return feldZuordnungen;
		}
		//********************************************************************************
		//* Die bei einem bestimmten Trennzeichen (";") ausgelesene Zeile wird in einzelne
		//* Spalten gesplittet und in einer ArrayList zurückgegeben.
		//********************************************************************************
		private ArrayList SpaltenAuslesen(string zeile, string aktion)
		{
			ArrayList spaltenliste = new ArrayList();

			string inhalt		= "";

			// For ;"Name";"Date";EndProfil, the loop skips the leading ;" and collects Name. At
			// ";" followed by a quote it stores Name and jumps past that quote. At ";" followed by
			// E it stores Date and stops, giving [Name, Date], so the end marker and the filler
			// are never read.
			for (int zähler = 0; zähler<zeile.Length; zähler++)
			{
				// Reports every character with the line length as the total, so the bar runs once
				// across the line.
				ladebalken.Inkrementieren(zeile.Length, aktion);

				// Stops early if the collected field text itself contains an end marker.
				if (this.DateiEndeErreicht(inhalt) == true)
				{
					break;
				}
				else
				{
					// A ;" pair opens a field; zähler++ plus the loop step skips both characters.
					if (zeile[zähler] == ';' && zeile[(zähler + 1)] == '"')
					{
						inhalt = "";
						zähler++;
					}
					else if (zeile[zähler] == '"' && zeile[(zähler + 1)] == ';')
					{
						// ";" means another field follows, and zähler + 2 plus the loop step moves
						// past its opening quote. Otherwise this was the last field.
						if ((zeile[(zähler + 2)] == '"') == true)
						{
							spaltenliste.Add(inhalt);
							inhalt = "";
							zähler = zähler + 2;
						}
						else
						{
							spaltenliste.Add(inhalt);
							break;
						}
					}
					else
					{
						inhalt += zeile[zähler];
					}
				}
			}

			return spaltenliste;
		}
		//********************************************************************************
		//* Überprüft ob Dateiende im Arrayausdruck erreicht ist und meldet zurück.
		//********************************************************************************
		private bool DateiEndeErreicht(string datensatz)
		{
			if ((datensatz.IndexOf(EndHändlerSchlüssel) >= 0 || 
				datensatz.IndexOf(EndKundenSchlüssel) >= 0	 ||
				datensatz.IndexOf(EndProfil)			 >= 0	 ||
				datensatz.IndexOf(EndSkript)			 >= 0) == true)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		//********************************************************************************
		//* Rückgabe der jeweiligen Enumerationswerte aus den übergebenen Strings
		//********************************************************************************
		private Codierung InCodierungUmwandeln(string typ)
		{
			// Unknown text maps to Codierung.NULL.
			if (typ == Codierung.ANSI.ToString())
			{
				return Codierung.ANSI;
			}
			else if (typ == Codierung.ASCII.ToString())
			{
				return Codierung.ASCII;
			}
			else if (typ == Codierung.NULL.ToString())
			{
				return Codierung.NULL;
			}

			return Codierung.NULL;
		}
		//********************************************************************************
		//* Rückgabe der jeweiligen Enumerationswerte aus den übergebenen Strings
		//********************************************************************************
		private Dateityp InDateiTypUmwandeln(string typ)
		{
			// Unknown text maps to Dateityp.Unbekannt.
			if (typ == Dateityp.DBase.ToString())
			{
				return Dateityp.DBase;
			}
			else if (typ == Dateityp.Excel.ToString())
			{
				return Dateityp.Excel;
			}
			else if (typ == Dateityp.Textdatei.ToString())
			{
				return Dateityp.Textdatei;
			}
			else if (typ == Dateityp.Unbekannt.ToString())
			{
				return Dateityp.Unbekannt;
			}

			return Dateityp.Unbekannt;
		}
		//********************************************************************************
		//* Rückgabe der jeweiligen Enumerationswerte aus den übergebenen Strings
		//********************************************************************************
		private ImportTyp InImportTypUmwandeln(string typ)
		{
			// Compares the text with every enum name; no match gives ImportTyp.Null.
			foreach (ImportTyp iTyp in Enum.GetValues(typeof(ImportTyp)))
			{
				if (iTyp.ToString() == typ)
				{
					return iTyp;
				}
			}
			return ImportTyp.Null;
		}
	}
}
