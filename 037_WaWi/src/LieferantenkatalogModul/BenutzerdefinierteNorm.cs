using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace LieferantenkatalogModul
{
	/// <summary>
	/// Zusammenfassung für BenutzerdefinierteNorm.
	/// </summary>
	public class BenutzerdefinierteNorm : LieferantenkatalogModul.NormBasisklasse
	{
		private const char KürzelKennung = '&', VerweisKennung = '#', SatztypKennung = '$';
		private char trennzeichen = ';';
		private bool satztypenVerwenden = true;
		private bool Rabattformat;
		private bool Preisformat;
		private bool[] EinfachMehrfach;
		private ArrayList Kürzel = new ArrayList();
		private ArrayList Sätze = new ArrayList();
		private ArrayList HauptSätzeIndex = new ArrayList();
		private ArrayList SätzeVerwendet = new ArrayList();
		private string[] Satzdefinition;


		#region Construktor
		/// <summary>
		/// Konstruktor der Klasse BenutzerdefinierteNorm
		/// </summary>
		public BenutzerdefinierteNorm(){}
		#endregion

		#region SätzeLesen
		/// <summary>
		/// Zerlegt die für den Hauptsatz definierten Sätze in die einzelnen Informationen und
		/// überträgt die gewünschten Informationen in die Klasse Klasse_Daten zur weiteren Verarbeitung.
		/// </summary>
		/// <param name="TotalHauptsatzIndex">Index des Hauptsatzes</param>
		private void AnalysiereSätze(short TotalHauptsatzIndex)
		{
			if(TotalHauptsatzIndex == -1)
			{
				return; // wenn TotalHauptsatzIndex == -1 dann ist kein Hauptsatz vorhanden
			}

			// Sätze holds one list of raw lines per record type, and SätzeVerwendet holds the
			// matching SatzTyp at the same index. The two lists stay aligned because Laden always
			// adds to both together.
			progressbar = progress("Daten werden verarbeitet...", ((ArrayList)Sätze[TotalHauptsatzIndex]).Count);
			anzahlArtikel = 0;
			// falls die Satzdefinition auf eine Satztypkennung zeigt, die nicht vorhanden ist
			// wird die ursprüngliche Satzdefinition verwendet - falls überhaupt eine vorhanden ist
			Satzdefinition = null;
			EinfachMehrfach = null;
			// Only the record type chosen as the main record drives article creation. The other
			// record types are merged into each main line.
			for(int HauptsatzIndex = 0; HauptsatzIndex < ((ArrayList)Sätze[TotalHauptsatzIndex]).Count; HauptsatzIndex++)
			{
				progressbar.Increment(1);
				Klasse_Daten neu = new Klasse_Daten(); // erstellt eine neue Klasse
				// First fills the entry from the main line itself. This sets the article number or
				// EAN that the linked lists are then searched by.
				Hsätze(ref neu, ((ArrayList)Sätze[TotalHauptsatzIndex])[HauptsatzIndex].ToString(), ((SatzTyp)(SätzeVerwendet[TotalHauptsatzIndex])).SatzDefinition.Split(trennzeichen), TotalHauptsatzIndex);

				// Copies the main record indexes so that each one can be marked done (-1) while
				// the same article is being processed.
				int[] indexList = new int[HauptSätzeIndex.Count];
				int i = 0;
				foreach(int index in HauptSätzeIndex) // erstellt eine Liste von freien Index
				{
					if(index == TotalHauptsatzIndex) // läßt den aktuellen Hauptsatz aus der Liste aus
					{
						indexList[i++] = -1; // setzt auf -1, da selbiger ja schon verarbeitet wurde
					}
					else
					{
						indexList[i++] = index; // zuweisung des Index
					}
				}
				// Repeats until every slot is -1, or until a pass marks no further slot: a list that
				// cannot be searched by the known article number or EAN code is then left out. A
				// later pass can still match a list by a number that an earlier list filled in.
				int listIndexVorher = -1;
				for(int listIndex = 0; listIndex != indexList.Length && listIndex != listIndexVorher;)
				{
					listIndexVorher = listIndex;
					listIndex = 0; // Zählvariable setzen
					for(int IndexListIndex = 0; IndexListIndex < indexList.Length; IndexListIndex++) // bildet eine Liste mit den Verweisen auf die Sätze
					{
						if(indexList[IndexListIndex] == -1)
						{
							listIndex += 1;
						}
						else
						{
							// läßt die aktuelle Zeile über alle anderen Sätze laufen
							string[] Satzindex = ((SatzTyp)SätzeVerwendet[indexList[IndexListIndex]]).SatzDefinition.Split(trennzeichen);
							int K_ArtikelnummerIndex = -1, K_EanIndex = -1;
							for(int SatzdefinitionsIndex = 0; SatzdefinitionsIndex < Satzindex.Length; SatzdefinitionsIndex++)
							{
								// Compares against the alias of code index 0 or 1. This assumes
								// getKürzelList has already filled Kürzel; otherwise GetKürzel
								// returns null and the comparison is only against "&".
								if(Satzindex[SatzdefinitionsIndex] == KürzelKennung + GetKürzel(0, false))
								{
									// The article number column wins. Once it is found, the EAN
									// column is not looked for any further.
									K_ArtikelnummerIndex = SatzdefinitionsIndex; break;
								}
								else if(Satzindex[SatzdefinitionsIndex] == KürzelKennung + GetKürzel(1, false))
								{
									K_EanIndex = SatzdefinitionsIndex;
								}
								else if(K_ArtikelnummerIndex != -1 && K_EanIndex != -1)
								{
									break;
								}
							}
							if(neu.artikelnummer != null && K_ArtikelnummerIndex != -1)
							{
								// abIndex moves forward after each match, so repeated records
								// ("Vorkommen") add every matching line in file order. Single
								// records stop after the first match.
								int abIndex = 0;
								string suchZeile;
								do
								{
									suchZeile = SucheSatzInListe(indexList[IndexListIndex], K_ArtikelnummerIndex, neu.artikelnummer.Trim(), ref abIndex);
									if(suchZeile != null)
									{
										Hsätze(ref neu, suchZeile, Satzindex, indexList[IndexListIndex]);
									}
								}while(((SatzTyp)SätzeVerwendet[indexList[IndexListIndex]]).Vorkommen && suchZeile != null);
								indexList[IndexListIndex] = -1; // löscht aktuellen Index aus Liste
								listIndex += 1;
							}
							else if(neu.eanNummer != null && K_EanIndex != -1)
							{
								int abIndex = 0;
								string suchZeile;
								do
								{
									suchZeile = SucheSatzInListe(indexList[IndexListIndex], K_EanIndex, neu.eanNummer.Trim(), ref abIndex);
									if(suchZeile != null)
									{
										Hsätze(ref neu, suchZeile, Satzindex, indexList[IndexListIndex]);
									}
								}while(((SatzTyp)SätzeVerwendet[indexList[IndexListIndex]]).Vorkommen && suchZeile != null);
								indexList[IndexListIndex] = -1; // löscht aktuellen Index aus Liste
								listIndex += 1;
							}
						}
					}
				}
				// Entries without an article number, or with an empty one, are dropped silently.
				// Only entries with a number are counted in anzahlArtikel.
				if(neu.artikelnummer != null)
				{
					if(neu.artikelnummer != "")
					{
						if(neu.einheit == null)
						{
							neu.einheit = "";
						}

						if(neu.rabattfaktor == 0)
						{
							neu.preis_netto = neu.preis_brutto;
						}
						else
						{
							// SetWerte has already divided the discount by its divisor. Example with
							// percent format: discount 20 is stored as 0.2, so gross 12.50 gives
							// 12.50 - 12.50*0.2 = 10.00.
							neu.preis_netto = neu.preis_brutto - (neu.preis_brutto * neu.rabattfaktor);
						}
						this.Add(neu);
						anzahlArtikel++;
					}
				}
			}
			// The progress bar's parent form is hidden and disposed here. It is only reached when
			// a main record existed, because the early return skips this step.
			progressbar.Parent.Visible = false;
			progressbar.Parent.Dispose();
		}

		/// <summary>
		/// Divisor for discount values: 1 when the file gives factors, 100 when it gives percent.
		/// </summary>
		private byte GetRabattfaktor
		{
			get
			{
				if(Rabattformat)
				{
					return 1;
				}
				else
				{
					return 100;
				}
			}
		}
		/// <summary>
		/// Divisor for prices: 1 when the file gives decimal prices, 100 when it gives cents. For
		/// example "1250" becomes 12.50.
		/// </summary>
		private byte GetPreisfaktor
		{
			get
			{
				if(Preisformat)
				{
					return 1;
				}
				else
				{
					return 100;
				}
			}
		}
		/// <summary>
		/// sucht nach einem angegebenen String in einer Spalte (SDI) der unter angegeben Liste
		/// (HDI) und liefert die entsprechene Zeile der Hauptliste
		/// </summary>
		/// <param name="HauptsatzIndex"></param>
		/// <param name="SatzdefinitionsIndex"></param>
		/// <param name="Search"></param>
		/// <param name="AbIndex"></param>
		/// <returns></returns>
		private string SucheSatzInListe(int HauptsatzIndex, int SatzdefinitionsIndex, string Search, ref int AbIndex)
		{
			// Returns the first line from AbIndex onward whose column equals Search after
			// trimming. AbIndex -1 means "search all and do not advance".
			int ListIndex = -1;
			foreach(string zeile in ((ArrayList)Sätze[HauptsatzIndex]))
			{
				ListIndex++;
				if(AbIndex == -1 || AbIndex <= ListIndex)
				{
					// A line shorter than the definition does not match.
					string[] searchZeile = zeile.Split(trennzeichen);
					// exaktes Suchen
					if(SatzdefinitionsIndex < searchZeile.Length && searchZeile[SatzdefinitionsIndex].Trim() == Search)
					{
						// Removing the line shifts the later lines down by one. The loop still
						// returns at once, so the enumerator is not used again after the removal.
						if(((SatzTyp)SätzeVerwendet[HauptsatzIndex]).Vorkommen == false)
						{
							((ArrayList)Sätze[HauptsatzIndex]).RemoveAt(ListIndex); // löscht den Eintrag, falls er nur einfach verwendet werden darf.
						}
						if(AbIndex != -1)
						{
							// Continues after the match on the next call. For single records the
							// line has been removed, so the next call simply starts one line
							// further on.
							AbIndex = ListIndex+1; // soll mit der nächsten Zeile in der Preisliste anfangen
						}
						return zeile;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// übergibt die einzelnen Sätze zur Analyse an die einzelnen Funktionen, Verweise
		/// werden jeweils gesucht.
		/// </summary>
		/// <param name="neu"></param>
		/// <param name="zeile"></param>
		/// <param name="listeSatzDefinition"></param>
		private void Hsätze(ref Klasse_Daten neu, string zeile, string[] listeSatzDefinition, int HauptsatzIndex)
		{
			// Splits the line with the same separator as the definition, so column i of the line
			// matches definition token i.
			string[] listeZeile = zeile.Split(trennzeichen); // wandelt die Zeile in eine ArrayList um
			for(int SatzdefinitionsIndex = 0; SatzdefinitionsIndex < listeSatzDefinition.Length; SatzdefinitionsIndex ++)
			{
				if(listeSatzDefinition[SatzdefinitionsIndex] != null)
				{
					if(listeSatzDefinition[SatzdefinitionsIndex] != "")
					{
						// Dispatches on the first character of each definition token. Tokens with
						// any other first character are ignored here.
						switch(listeSatzDefinition[SatzdefinitionsIndex][0])
						{
							case VerweisKennung: // es soll ein Verweis auf einen anderen Satz gesucht werden
								if(SatzdefinitionsIndex < listeZeile.Length) // Zeilen können auch kürzer sein, als die Satzdefinition
								{
									// suche zuerst den passenden Satz
									bool gefunden = false;
									int Satzindex = -1;
									foreach(SatzTyp Satz in SätzeVerwendet)
									{
										string[] SatzdefinitionsListe = Satz.SatzDefinition.Split(trennzeichen);
										Satzindex++;
										for(int i = 0; i < SatzdefinitionsListe.Length; i++)
										{
											string s3;
											if(SatzdefinitionsListe[i] != null)
											{
												if(SatzdefinitionsListe[i] != "")
												{
													// The main record holds the uppercase link ("#ABC").
													// It is lowercased to find the lowercase counterpart
													// ("#abc") in a dependent record definition.
													if(SatzdefinitionsListe[i][0] == VerweisKennung &&
														listeSatzDefinition[SatzdefinitionsIndex].Remove(0, 1).ToLower() == SatzdefinitionsListe[i].Remove(0, 1)) // korrigiert auf auf in Kleinbuchstaben, da groß = Hauptsatz
													{ // der Verwies muß in Kleinbuchstaben definiert sein, um bestimmt zu sein
														s3 = listeZeile[SatzdefinitionsIndex];
														// An empty link value would match every line that is
														// empty in that column, so the search stops for this
														// link.
														if(s3 == null || s3 == "") // falls es keine Artikelnummer gibt, uninteressant!
														{
															gefunden = true;
															break;
														}
														// Every record type whose definition contains the
														// matching lowercase link is merged, not just the
														// first one.
														VerweisSätze(ref neu, listeZeile[SatzdefinitionsIndex], SatzdefinitionsListe, Satzindex, i, Satz.Vorkommen);
													}
												}
											}
										}
										if(gefunden)
										{
											break;
										}
									}
								}
							break;
							case KürzelKennung: // Kürzel - bei den jeweiligen Funktionen jeweils testen, ob der Kürzel ermittelt werden kann!
								// The index is passed by ref because SetWerte may reset it so that
								// column 0 is read next after switching to another main line.
								SetWerte(ref neu, ref SatzdefinitionsIndex, listeSatzDefinition[SatzdefinitionsIndex].Remove(0, 1), ref listeZeile, ref zeile, HauptsatzIndex);
							break;
						}
					}
				}
			}
		}

		private void SetWerte(ref Klasse_Daten neu, ref int ListeSatzdefinitionIndex, string kürzel, ref string[] listeZeile, ref string zeile, int HauptsatzIndex)
		{
			foreach(KürzelClass class1 in Kürzel)
			{
				// Only the first code with this alias is applied. The break at the end leaves the
				// loop.
				if(kürzel == class1.Alias)
				{
					string vorhandenerString = null;
					// Lines shorter than the definition leave the remaining fields unset instead
					// of failing.
					if(ListeSatzdefinitionIndex >= listeZeile.Length)
					{
						return;
					}

					if(listeZeile[ListeSatzdefinitionIndex] != null)
					{
						vorhandenerString = listeZeile[ListeSatzdefinitionIndex].Trim();
					}
					switch(class1.Index)
					{
						case 0: // Artikelnummer
							if(vorhandenerString != null && vorhandenerString != "")
							{
								// The first non-empty article number wins. A later different
								// number in the same article means the values come from a
								// different main line.
								if(neu.artikelnummer == null || neu.artikelnummer == "")
								{
									neu.artikelnummer = vorhandenerString;
									break;
								}
								else if(neu.artikelnummer != vorhandenerString) // wenn gleich muß nichts gesucht werden
								{
									// Switches zeile/listeZeile to the main line with the known
									// number and restarts at column 0, so fields are read from
									// that line instead. If no such line exists, the rest of this
									// line is skipped.
									if(SucheZeile(neu.artikelnummer, ref zeile, ref listeZeile, (ArrayList)Sätze[HauptsatzIndex], ref ListeSatzdefinitionIndex))
									{break;}
									return;
								}
							}
							break;
						case 1: // ean Nummer
							if(vorhandenerString != null && vorhandenerString != "")
							{
								if(neu.eanNummer == null || neu.eanNummer == "")
								{
									neu.eanNummer = vorhandenerString;
									break;
								}
								else if(neu.eanNummer != vorhandenerString) // wenn gleich muß nichts gesucht werden
								{
									if(SucheZeile(neu.eanNummer, ref zeile, ref listeZeile, (ArrayList)Sätze[HauptsatzIndex], ref ListeSatzdefinitionIndex))
									{break;}
									return;
								}
							}
							break;
						case 2: // Preis
							TestAufZahl(ref vorhandenerString, 1);
							// TestAufZahl turns empty or non-digit input into "0", so Convert does
							// not throw on those.
							neu.preis_brutto = Convert.ToDecimal(vorhandenerString) / GetPreisfaktor ;
							break;
						case 3: // Infotextdatei
							info = vorhandenerString;
							break;
						case 4: // Datum
							datum = vorhandenerString;
							break;
						case 5: // Einheit
							if(vorhandenerString == null)
							{
								neu.einheit = "";
							}
							else
							{
								neu.einheit = vorhandenerString;
							}
							break;
						case 6: // topBaum
							// An empty main group also clears the subgroup, so a subgroup never
							// stands without its main group.
							if(vorhandenerString == null || vorhandenerString.Length == 0)
							{
								neu.topBaum = null;
								neu.baum = null;
							}
							else
							{
								neu.topBaum = vorhandenerString;
							}
							break;
						case 8: // Kurztext 1
							neu.kurztext1 = vorhandenerString;
							break;
						case 9: // Kurztext 2
							neu.kurztext2 = vorhandenerString;
							break;
						case 10: // Langtext
							// Multiple long text columns are joined with line breaks. The
							// untrimmed column value is kept.
							if(neu.langtext == null || neu.langtext == "")
							{
								neu.langtext = listeZeile[ListeSatzdefinitionIndex];
							}
							else if(listeZeile[ListeSatzdefinitionIndex] != null)
							{
								if(listeZeile[ListeSatzdefinitionIndex] != "")
								{
									neu.langtext += "\n" + listeZeile[ListeSatzdefinitionIndex];
								}
							}
							break;
						case 11: // Matchcode
							neu.matchcode = vorhandenerString;
							break;
						case 12: // Preiseinheit kann so bleiben !!!
							TestAufZahl(ref vorhandenerString, 6);
							// The price unit is stored as a power of ten. Values 0–4 are taken as
							// the exponent itself. Values 10–99999 are taken as the quantity, so
							// 100 gives 3 digits - 1 = 2. Values 5–9 and 100000 or more are
							// reported and set to 0.
							int x = Convert.ToInt32(vorhandenerString);
							if(x >= 0 && x < 5)
							{
								neu.preiseinheit = (byte)x;
							}
							else if(x >= 10 && x < 100000)
							{
								// Any number of that digit length counts, so 250 also gives 2.
								neu.preiseinheit = (byte)(Convert.ToInt16(x.ToString().Length)-1);
							}
							else
							{
								Error.Add("Für Artikelnummer " + neu.artikelnummer + " wurde eine falsche Preiseinheit '" + x + "' angegeben!");
								Error.Add(" -Wurde auf '0' geändert.");
								neu.preiseinheit = 0;
								break;
							}
							break;
						case 13: // Rabattfaktor
							TestAufZahl(ref vorhandenerString, 3);
							// Never true after TestAufZahl, which always leaves at least "0". A
							// discount of 0 then yields net = gross.
							if(vorhandenerString == null)
							{
								break;
							}
							else
							{
								neu.rabattfaktor = Convert.ToDecimal(vorhandenerString) / GetRabattfaktor;
							}
						break;
						case 14: // untergeordneter Baum
							// Throws on a null value, unlike the main group case above.
							if(vorhandenerString.Length == 0)
							{
								neu.baum = null;
							}
							else
							{
								neu.baum = vorhandenerString;
							}
							break;
						case 15: // Verpackungseinheit
							TestAufZahl(ref vorhandenerString, 4);
							// Values that pass the digit check but exceed short range throw
							// OverflowException.
							neu.verpackungsmenge = Convert.ToInt16(vorhandenerString);
							break;
						case 17: // Katalogseite
							neu.katalogseite = vorhandenerString;
							break;
						case 18: // Preiskennzeichen
							neu.preiskennzeichen = vorhandenerString;
							break;
						case 19: // Rabatt Infotext
							neu.rabattInfotext = vorhandenerString;
							break;
						case 20: // Kostenart
							TestAufZahl(ref vorhandenerString, 5);
							neu.kostenart = Convert.ToInt16(vorhandenerString);
							break;
						case 21: // Referenznummer
							neu.referenznummer = vorhandenerString;
							break;
						case 22: // alternative Artikelnummer
							neu.aartikelnummer = vorhandenerString;
							break;
						default: break;
					}
					break;
				}
			}
		}
		private void VerweisSätze(ref Klasse_Daten neu, string Verweis, string[] SatzdefinitionsListe, int Satzindex, int SatzdefinitionsIndex, bool Vorkommen)
		{
			// Finds lines of the linked record type whose link column equals the value. Repeated
			// records merge every match; single records merge only the first and then remove it.
			for(int ListIndex = 0; ListIndex < ((ArrayList)Sätze[Satzindex]).Count; ListIndex++)
			{
				string[] searchZeile = ((ArrayList)Sätze[Satzindex])[ListIndex].ToString().Split(trennzeichen);
				if(SatzdefinitionsIndex < searchZeile.Length && searchZeile[SatzdefinitionsIndex] == Verweis)
				{
					// wenn der Index gleich, wird der Verweiss genau so benutzt:
					string zeile;
					for(int SatzIndex = 0; SatzIndex < SatzdefinitionsListe.Length; SatzIndex++)
					{
						if(SatzdefinitionsListe[SatzIndex] != null)
						{
							if(SatzdefinitionsListe[SatzIndex] != "")
							{ // Syntax überprüfen um alle Möglichkeiten abzufangen
								switch(SatzdefinitionsListe[SatzIndex][0])
								{
									case KürzelKennung:
										zeile = "";
										// The dependent line has no "main line" context. An empty
										// zeile and the column index passed as HauptsatzIndex are
										// only used if SetWerte has to look up a different article
										// number.
										SetWerte(ref neu, ref SatzIndex, SatzdefinitionsListe[SatzIndex].Remove(0, 1), ref searchZeile, ref zeile, SatzdefinitionsIndex);
										break;
								}
							}
						}
					}
					if(Vorkommen == false) // nur Einmalig vorkommende sollen gelöscht werden
					{
						((ArrayList)Sätze[Satzindex]).RemoveAt(ListIndex);
						return;
					}
				}
			}
		}
		/// <summary>
		/// Looks for the line whose value at the current column equals the known number. On success
		/// it sets the column to -1, so the caller's loop increment rereads that line from column 0.
		/// </summary>
		private bool SucheZeile(string vorhandenerString, ref string zeile, ref string[] listeZeile, ArrayList HauptsatzListe, ref int ListeSatzdefinitionIndex)
		{
			bool gefunden = false;
			// listeZeile is overwritten for every tested line. On failure it holds the last line
			// of the list, though the caller then returns without using it.
			foreach(string s1 in HauptsatzListe)
			{
				listeZeile = s1.Split(trennzeichen);
				if(listeZeile[ListeSatzdefinitionIndex] == vorhandenerString)
				{
					zeile = s1;
					ListeSatzdefinitionIndex = -1;
					gefunden = true;
					break;
				}
			}
			if(gefunden == false)
			{
				Error.Add("Satz nicht gefunden, der die Kennung: " + vorhandenerString + " aufweist!");
				return false;
			}
			return true;
		}
		/// <summary>
		/// liest alle Sätze in einen ArrayList
		/// </summary>
		/// <param name="fileName">Pfad</param>
		private bool Laden(string fileName)
		{
			if(fileName == null)
			{
				return false;
			}
			Error.Clear();
			// Code page 850 matches DOS-made catalogue files; characters beyond ASCII depend on
			// it.
			System.IO.StreamReader sr = new System.IO.StreamReader(fileName, System.Text.Encoding.GetEncoding(850)); //Progr.Cd-ROM 850 DOS
			string zeile;
			string Satztyp = "";
			byte Semicolon = 0;
// When FirstLoop is false, the position of the record type column has not yet been taken from the
// first definition.
bool FirstLoop = false, firstHauptsatzFound = false;
short LastIndex = -1;
        int idxZz = 0;
int idxZt = 0;
			try
			{
			while ((zeile = sr.ReadLine()) != null)
			{
// Quotes are removed, not parsed, so a separator inside a quoted field still splits the field.
zeile = zeile.Replace("\"", "");
zeile = zeile.Replace("'", "");
				if(satztypenVerwenden)
				{
					if(FirstLoop == false)
					{
						// Counts the separators before '$' in the first definition. That count is
						// the column index of the record type in every data line.
						for(short i = 0; i < Satzdefinition[idxZz].Length; i++)
						{
							if(Satzdefinition[idxZz][i] == SatztypKennung)
							{
								break;
							}
							else if(Satzdefinition[idxZz][i] == trennzeichen)
							{
								Semicolon++;
							}
						}
						FirstLoop = true;
					}
					int index = zeile.IndexOf(trennzeichen);
					if(index == -1)
					{
						Error.Add("Zeile ohne Trennzeichen gefunden ->" + zeile + "\n - Zeile wird nicht verwendet!");
						continue; // nächste Zeile holen
					}
					if(Semicolon == 0)
					{
						Satztyp = zeile.Substring(0, index);
					}
					else // es gibt doch Satztypen
					{
						// The record type is read from the column after the Semicolon-th
						// separator. An empty column yields null.
						Satztyp = LeseAb(Semicolon, zeile);
					}
					if(Satztyp == null)
					{
						Error.Add("Leeren Satztyp gefunden in Zeile ->" + zeile + "\n - Zeile wird nicht verwendet!");
						continue;
					}

					bool foundtype = false;
					for(idxZt = 0; idxZt < Satzdefinition.Length; idxZt++)
					{ // zwar doppelte Arbeit zur Suche in Hauptsätze, jedoch werden bei der Suche
						// weniger String-Operationen gebraucht (Übergabeparameter) als bei der
						// Suche im SätzeVerwendet-ArrayList.
						string s3;
						if(Semicolon == 0)
						{
							// The leading '$' is removed. A main record keeps its second '$',
							// which the branch below handles.
							s3 = Satzdefinition[idxZt].Substring(0, Satzdefinition[idxZt].IndexOf(trennzeichen)).Remove(0, 1);
						}
						else
						{
							s3 = LeseAb(Semicolon, Satzdefinition[idxZt]).Remove(0, 1);
						}
						if(s3 == Satztyp)
						{
							foundtype = true; // Satztyp gefunden!
							break;
						}
						else if(Satztyp == s3.Remove(0, 1) && s3[0] == '$') // falls es ein Ursprungssatz ist.
						{
							firstHauptsatzFound = true; // falls erster Satz ein Hauptsatz ist
							foundtype = true; // Satztyp gefunden!
							s3 = s3.Remove(0, 1);
							break;
						}
					}
					if(!foundtype)
					{
						Error.Add("Nicht definierten Satztyp gefunden in Zeile ->" + zeile + "\n - Zeile wird nicht verwendet!");
						continue;
					}
					int j = 0;
					bool found = false; // testet, ob der Satztyp schon vorhanden ist
					foreach(SatzTyp Satz in SätzeVerwendet)
					{
						if(Satz.Satztyp == Satztyp)
						{
							found = true;
							break;
						}
						j++;
					}
					if(!found)
					{
						// A new record type gets its own line list. This keeps Sätze and
						// SätzeVerwendet at the same index.
						SätzeVerwendet.Add(new SatzTyp(Satztyp, Satzdefinition[idxZt], EinfachMehrfach[idxZt]));
						ArrayList al = new ArrayList();
						al.Add(zeile);
						Sätze.Add(al);
						// Only the first record type created after a main record was recognised
						// becomes the driving record, so the main record should appear before the
						// others in the file.
						if(firstHauptsatzFound && LastIndex == -1)
						{
							LastIndex = (short)(Sätze.Count-1); // 0 at first
						}
					}
					else
					{ // es wurde kein Satz definiert
						((ArrayList)Sätze[j]).Add(zeile);
					}
				}
				else
				{ // ohne Satztyp $, ein Satz muss nicht gesucht werden
					int index = zeile.IndexOf(trennzeichen);
					if(index == -1)
					{
						Error.Add("Zeile ohne Trennzeichen gefunden ->" + zeile + "\n - Zeile wird nicht verwendet!");
						continue; // nächste Zeile holen
					}
					if(!firstHauptsatzFound)
					{
						// Without record types, every line belongs to one list using the first
						// definition, always as a single record.
						SätzeVerwendet.Add(new SatzTyp(null, Satzdefinition[0], false));
						ArrayList al = new ArrayList();
						al.Add(zeile);
						Sätze.Add(al);
						firstHauptsatzFound = true;
					}
					else
					{ // es wurde kein Satz definiert
						((ArrayList)Sätze[0]).Add(zeile);
					}
				}
			}
			}
			finally
			{
				sr.Close();
			}
			if(satztypenVerwenden)
			{
				int listenSatzIndex = 0;
				foreach(SatzTyp Satz in this.SätzeVerwendet)
				{
					// In typed mode every record type with an article number or EAN counts as a
					// main record. Each of these is skipped as a source of linked data.
					if(TestAufHauptsatz(Satz.SatzDefinition.Split(trennzeichen)))
					{
						HauptSätzeIndex.Add(listenSatzIndex); // speichert den Index des Hauptsatzes, damit selbiger über die CommandLineAllgemein-Leiste aufgerufen werden kann
					}
					listenSatzIndex++;
				}
			}
			else
			{
				if(Sätze.Count > 0)
				{
					LastIndex = 0;
				}
				HauptSätzeIndex.Add(0); // es gibt nur einen Satz
			}
			AnalysiereSätze(LastIndex);
			return true;
		}

		/// <summary>
		/// Returns the text between the Semicolon-th separator and the next one. It returns null
		/// when the field is empty or when there are too few separators. Example: LeseAb(2,
		/// "a;b;cd;e") gives "cd".
		/// </summary>
		private string LeseAb(int Semikolon, string text)
		{
			short semikolon = 0;
			short textlength = (short)text.Length;
			for(int i = 0; i < textlength; i++)
			{
				if(text[i] == trennzeichen)
				{
					if(++semikolon == Semikolon)
					{
						string s = null;
						for(int j = i+1; j < textlength; j++)
						{
							if(j >= textlength)
							{
								return s;
							}
							else if(text[j] == trennzeichen)
							{
								return s;
							}
							else
							{
								s += text[j];
							}
						}
						return s;
					}
				}
			}
			return null;
		}
		#endregion

		#region FeldNamen
		#region string[] getFieldNames()
		/// <summary>
		/// liefert alle unterstützen Kürzel, die für die Definition des Satzes herangezogen werden
		/// </summary>
		/// <returns></returns>
		public override ArrayList getKürzelList()
		{
			// The numeric index is what SetWerte switches on. Aliases can change, but the indexes
			// must stay put. Each call appends again, so a repeated call duplicates the entries.
			Kürzel.Add(new KürzelClass("A"	, "Artikelnummer"		, 0));
 			Kürzel.Add(new KürzelClass("BC"	, "Barcode"				, 1));
			Kürzel.Add(new KürzelClass("B"	, "Bruttopreis"			, 2));
			Kürzel.Add(new KürzelClass("DI"	, "Datei Infotext"		, 3));
			Kürzel.Add(new KürzelClass("D"	, "Datum" 				, 4));
			Kürzel.Add(new KürzelClass("E"	, "Einheit"				, 5));
			Kürzel.Add(new KürzelClass("HW"	, "Hauptwarengruppe"	, 6));
			Kürzel.Add(new KürzelClass("N"	, "Nettopreis"			, 7));
			Kürzel.Add(new KürzelClass("K1"	, "Kurztext1"			, 8));
			Kürzel.Add(new KürzelClass("K2"	, "Kurztext2"			, 9));
			Kürzel.Add(new KürzelClass("L"	, "Langtext"			, 10));
			Kürzel.Add(new KürzelClass("MC"	, "Matchcode"			, 11));
			Kürzel.Add(new KürzelClass("P"	, "Preis pro Stück"		, 12));
			Kürzel.Add(new KürzelClass("R"	, "Rabatt"				, 13)); // 13.05.03
			Kürzel.Add(new KürzelClass("UW"	, "Unterwarengruppe"	, 14));
			Kürzel.Add(new KürzelClass("V"	, "Verpackungsmenge"	, 15));
			Kürzel.Add(new KürzelClass("W"	, "Währung"				, 16)); // steht für die Datei und nicht in der Datenbank
			Kürzel.Add(new KürzelClass("K"	, "Katalog Seite"		, 17)); // 10.09.02
			Kürzel.Add(new KürzelClass("PZ"	, "Preiskennzeichen"	, 18)); // 10.09.02
			Kürzel.Add(new KürzelClass("RI"	, "Rabatt Infotext"		, 19)); // 10.09.02
			Kürzel.Add(new KürzelClass("KA"	, "Kostenart"			, 20)); // 31.10.02
			Kürzel.Add(new KürzelClass("RN"	, "Referenznummer"		, 21)); // 15.04.03
			Kürzel.Add(new KürzelClass("AA"	, "alternative Artikelnummer", 22)); // 13.05.03
			return Kürzel;
		}
		/// <summary>
		/// Returns the alias, or "&amp;"+alias when ausgabeKennung is true. It returns null for an
		/// unknown index.
		/// </summary>
		private string GetKürzel(short index, bool ausgabeKennung)
		{
			foreach(KürzelClass class1 in Kürzel)
			{
				if(class1.Index == index)
				{
					if(ausgabeKennung)
					{
					return KürzelKennung.ToString() + class1.Alias;
					}
					else
					{
						return class1.Alias;
					}
				}
			}
			return null;
		}
		private bool PrüfeKürzel(string kürzel)
		{
			foreach(KürzelClass class1 in Kürzel)
			{
				if(class1.Alias == kürzel)
				{
					return true;
				}
			}
			return false;
		}
#endregion
		#endregion

		#region public override void setAllListen(bool[] einfachMehrfach, string[] sätze) {...}
		/// <summary>
		/// The flags are stored by index in parallel with the definitions. Laden reads
		/// EinfachMehrfach[idxZt] for the definition matched at idxZt.
		/// </summary>
		public override void setAllListen(bool[] einfachMehrfach, string[] sätze, bool preisformat, bool rabattformat)
		{ 
			this.Satzdefinition = sätze;
			this.EinfachMehrfach = einfachMehrfach;
			this.Preisformat = preisformat;
			this.Rabattformat = rabattformat;
		}
		#endregion

		#region public override char Trennzeichen {...}
		public override char Trennzeichen
		{
			set
			{
				trennzeichen = value;
			}
			get
			{
				return trennzeichen;
			}
		}
		#endregion

		#region public override bool SatztypenVerwenden {...}
		public override bool SatztypenVerwenden
		{
			get
			{
				return satztypenVerwenden;
			}
			set
			{
				satztypenVerwenden = value;
			}
		}
		#endregion

		#region public override char KennungVerweis {...}
		public override char KennungVerweis
		{
			get
			{
				return VerweisKennung;
			}
		}
		#endregion

		#region public override char KennungKürzel {...}
		public override char KennungKürzel
		{
			get
			{
				return KürzelKennung; // wird hier noch nicht benötigt, aber bei RTF-Datei
			}
		}
		#endregion

		#region public override char KennungSatztyp {...}
		public override char KennungSatztyp
		{
			get
			{
				return SatztypKennung; // wird hier noch nicht benötigt, aber bei RTF-Datei
			}
		}
		#endregion

		#region protected override void delete_all()
		/// <summary>
		/// Clears all loaded lines and record types so a new file does not merge with the previous
		/// one.
		/// </summary>
		protected override void delete_all()
		{ // Methode setzt alles zurück zur Neuverwendung, einlesen der Sätze
			Sätze.Clear();
			SätzeVerwendet.Clear();
			HauptSätzeIndex.Clear();
			Satzdefinition = null;
		}
		#endregion

		#region protected override void TestAufZahl(ref string text, byte Meldung)
		protected override void TestAufZahl(ref string text, byte Meldung)
		{
			// falls sich kein Satz von der Verweisung dem String befindet, dann ist in string == ""
			// standardmäßig trozdem der Wert 0
			if((text == null) || (text == ""))
			{ 
				// An empty field counts as 0, so a missing price or quantity imports as zero
				// instead of failing.
				text = "0";
				return;
			}
			for(ushort i = 0; i < text.Length; i++)
			{ // testet, ob es sich nur um Zahlen handelt!
				// Only the digits 0–9 are accepted. A decimal point, comma or minus sign makes the
				// whole value 0, which is why the price and discount formats rely on the divisors.
				if(text[i] < 48 || text[i] > 57)
				{
					string s1 = "Fehler im File ";
					byte x = Meldung;
					switch(x)
					{
						case 1:
							s1 += "Bruttopreis"; // Brutto
						break;
						case 2:
							s1 += "Nettopreis";
						break;
						case 3:
							s1 += "Rabattfaktor";
						break;
						case 4:
							s1 += "Verpackungsmenge";
						break;
						case 5:
							s1 += "Kostenart";
							break;
						case 6:
							s1 += "Preiseinheit";
							break;
						default: s1 += "Unbekannter Wert"; // wenn nicht vorkommen sollte.
						break;
					}
					s1 += " erwartet,'" + text + "' erhalten.\n -Wert wurde auf '0' geändert!";
					Error.Add(s1);
					text = "0";
					break;
				}
			}
		}
		#endregion


		//#########################################################################
		//
		//
		//									Test für den Syntax
		//
		//
		//#########################################################################


		#region public override bool FileName(string FileName)
		public override bool FileName(string FileName)
		{
			bool success = Laden(FileName); // liest die entsprechende csv-Datei ein

return success;
		}
		#endregion

		#region public override bool TestSatzdefinition(ArrayList sätze, WindowsControlLibrary.RichTextBox rt)
		/// <summary>
		/// Checks the full layout. Exactly one "$$" main record, unique record types, an article
		/// number in a main record, and links that pair an uppercase "#X" with a lowercase "#x".
		/// </summary>
		public override bool TestSatzdefinition(ArrayList sätze, WindowsControlLibrary.BaseControls.ZephirRichTextBox rt, char trennzeichen, bool satztypenverwenden)
		{
			this.trennzeichen = trennzeichen;
			this.satztypenVerwenden = satztypenverwenden;
			string Meldung = @"

   Definition Hauptsätze:
  - Satz muss entweder eine Artikelnummer oder
     ein Barcode (EAN-Nummer) enthalten
  - Satz kann entweder keine, oder nur
     'Verweis auf' Verweise enthalten - also
     Verweise in Großbuchstaben
";
			bool foundUrSprungsSatz = false;
			byte Trennzeichen = 0;
			byte FoundUr = 0;
			string testErgebnis = "";
			ArrayList ListeVerweisungen = new ArrayList();
			if(satztypenVerwenden)
			{
				foreach(DatenSatz dSatz in sätze)
				{
					if(foundUrSprungsSatz == false)
					{
						// The '$' position in the first definition sets the column that every
						// other definition must also use.
						for(short i = 0; i < dSatz.Satzdefinition.Length; i++)
						{
							if(dSatz.Satzdefinition[i] == SatztypKennung)
							{
								foundUrSprungsSatz = true;
								break;
							}
							else if(dSatz.Satzdefinition[i] == trennzeichen)
							{
								Trennzeichen++;
							}
						}
						if(foundUrSprungsSatz == false)
						{ // es wurde keine Satztypkennung gefunden.
							testErgebnis = "- keine Satztypkennung gefunden";
							if(rt != null)
							{
								rt.Clear();
								rt.Text = testErgebnis;
							}
							return false;
						}
					}
					else if(dSatz.Satzdefinition.Split(trennzeichen).Length <= Trennzeichen)
					{
						testErgebnis += "\n- Satztypkennung an falscher Stelle oder keine vorhanden\n   " + dSatz.Satzdefinition;;
						continue; // suche nach weiteren Fehlern
					}
					else if(!dSatz.Satzdefinition.Split(trennzeichen)[Trennzeichen].StartsWith(SatztypKennung.ToString()))
					{
						testErgebnis += "\n- Satztypkennung an falscher Stelle oder keine vorhanden\n   " + dSatz.Satzdefinition;;
						continue; // suche nach weiteren Fehlern
					}
					int index = dSatz.Satzdefinition.IndexOf(trennzeichen);
					if(index == -1)
					{
						testErgebnis += "\n- Zeile ohne Trennzeichen gefunden\n  " + dSatz.Satzdefinition;
						continue;
					}
					string Satztyp;
					if(Trennzeichen == 0)
					{
						Satztyp = dSatz.Satzdefinition.Substring(0, index);
					}
					else // es gibt doch Satztypen
					{
						Satztyp = LeseAb(Trennzeichen, dSatz.Satzdefinition);
					}
					bool gleicheSatztypKennung = false;
					foreach(SatzTyp SatzDefinition in ListeVerweisungen)
					{
						// Also strips the leading '$' of a stored type, so a main record "$$A" and
						// a normal record "$A" count as duplicates.
						if(SatzDefinition.Satztyp == Satztyp || SatzDefinition.Satztyp.Remove(0, 1) == Satztyp) // $Satztyp wird abgefragt
						{
							gleicheSatztypKennung = true;
							testErgebnis += "\n- Satztyp " + Satztyp + " wurde doppelt definiert";
							break;
						}
					}
					if(gleicheSatztypKennung == false)
					{
						ListeVerweisungen.Add(new SatzTyp(Satztyp, dSatz.Satzdefinition, dSatz.Vorkommen));
						// The first character is always '$' at this point. A second '$' marks the
						// main record.
						if(Satztyp[1] == SatztypKennung) // ist der Ursprungssatz
						{
							if(++FoundUr > 1)
							{
								testErgebnis += "\n- es darf nur ein Ursprungssatz per " + SatztypKennung.ToString() + SatztypKennung.ToString() + " definiert werden";
							}
						}
					}
				}
				if(FoundUr == 0)
				{
					testErgebnis += "\n- es muss per " + SatztypKennung.ToString() + SatztypKennung.ToString() + " ein Ursprungssatz definiert werden";
					if(rt != null)
					{
						rt.Clear();
						rt.Text = testErgebnis.TrimStart('\n');
					}
					return false;
				}
			}
			else
			{
				foreach(DatenSatz dSatz in sätze)
				{
					// Without record types, only the first definition is checked; the method
					// returns after it.
					bool erg = TestSatzdefinition(dSatz.Satzdefinition, dSatz.Vorkommen, rt, trennzeichen, satztypenverwenden, false);
					if(sätze.Count > 1)
					{
						if(rt != null)
						{
							rt.Text += "\n- es ist nur eine Satzdefinition zulässig";
						}
						erg = false;
					}
					else if(sätze.Count == 0)
					{
						rt.Text += WindowsControlLibrary.Globalization.Sprachtools.Translate("\n- es muss eine Satzdefinition vorhanden sein");
					}
					return erg;
				}
			}
			ArrayList HauptSatzListe = new ArrayList(), zSätze = new ArrayList();
			foreach(SatzTyp st in ListeVerweisungen)
			{
				if(TestAufHauptsatz(st.SatzDefinition.Split(trennzeichen)))
				{
					HauptSatzListe.Add(st);
				}
				else
				{
					zSätze.Add(st);
				}
			}
			if(HauptSatzListe.Count == 0)
			{
				testErgebnis += "\n- es konnten keine Hauptsätze gefunden werden" + Meldung;
			}
			if(this.SatztypenVerwenden == false && sätze.Count > 1)
			{
				testErgebnis += "\n- es ist nur eine Satzdefinition zulässig";
			}
			bool TestArtikelnummer = false;
			foreach(SatzTyp HSatz in HauptSatzListe)
			{
				string[] q = HSatz.SatzDefinition.Split(trennzeichen);
				for(byte i = 0; i < q.Length; i++)
				{
					if(q[i] == "")
					{
						continue;
					}
					else if(q[i][0] == VerweisKennung)
					{
						// A main record's uppercase link needs the same link in lowercase in some
						// dependent record.
						if(SucheInSätzen(zSätze, q[i].ToLower()) == false)
						{
							testErgebnis += "\n- Verweis von: " + q[i].ToLower() + ", kann nicht gefunden werden\n   " + HSatz.SatzDefinition;
						}
					}
					else if(q[i][0] == KürzelKennung)
					{ // testet, ob die Artikelnummer auch definiert worden ist, denn sonst macht es keinen Sinn.
						if(GetKürzel(0, true) == q[i]) // "&A" == "&A"
						{
							TestArtikelnummer = true; // Artikelnummer definiert
						}
					}
				}
			}
			if(TestArtikelnummer == false)
			{
				testErgebnis += "\n- die Artikelnummer muss definiert werden";
			}
			foreach(SatzTyp zSatz in zSätze)
			{ // Testet auf Verweisung auf Hauptsatz
				string[] q = zSatz.SatzDefinition.Split(trennzeichen); // wandelt die Zeile in eine ArrayList um
				for(byte i = 0; i < q.Length; i++)
				{
					if(q[i] == "")
					{
						continue;
					}
					else if(q[i][0] == VerweisKennung)
					{
						// Each dependent record's link needs its uppercase form in some main
						// record.
						if(SucheInSätzen(HauptSatzListe, q[i].ToUpper()) == false)
						{
							testErgebnis += "\n- Verweis auf: " + q[i].ToUpper() + ", kann nicht gefunden werden\n   " + zSatz.SatzDefinition;
						}
					}
				}
			}
			if(rt != null)
			{
				rt.Clear();
				if(testErgebnis == "")
				{
					rt.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Satzdefinition scheint OK zu sein.");
					return true;
				}
				else
				{
					rt.Text = testErgebnis.TrimStart('\n');
				}
			}
			return testErgebnis == "";
		}
		#endregion

		#region public override bool TestSatzdefinition(string zeile, bool vorkommen, WindowsControlLibrary.RichTextBox richTextbox)
		/// <summary>
		/// Checks one definition line. Its errors are accumulated so that all of them can be shown
		/// at once.
		/// </summary>
		public override bool TestSatzdefinition(string zeile, bool vorkommen, WindowsControlLibrary.BaseControls.ZephirRichTextBox rt, char trennzeichen, bool satztypenverwenden, bool fehlermeldung)
		{
			this.trennzeichen = trennzeichen;
			this.satztypenVerwenden = satztypenverwenden;
			string Testergebnis = "";
			string[] listeZeile = zeile.Split(trennzeichen);
			if(listeZeile.Length == 1)
			{
				Testergebnis += "\n- falsches oder kein Trennzeichen verwendet";
			}
            System.Collections.ArrayList ListeVerweisungen = new System.Collections.ArrayList();
			byte szTest = 0, TestVe = 0, TestKu = 0;
			bool TestDoppelteKürzel = false, VerweisAufGemeldet = false, VerweisVonGemeldet = false, VerweisGefunden = false, verwendetSatztypen = false,
				isHauptsatz = false;

			isHauptsatz = TestAufHauptsatz(listeZeile);
			for(byte i = 0; i < listeZeile.Length; i++)
			{
				if(listeZeile[i] == "")
				{
					continue;
				}
				else
				{
					switch(listeZeile[i][0])
					{
						case SatztypKennung: // ist der Satztyp
							if(satztypenVerwenden == false)
							{
								if(verwendetSatztypen == false)
								{
									Testergebnis += "\n- es dürfen keine Satztypen '" + SatztypKennung.ToString() + "' verwendet werden";
								}
								verwendetSatztypen = true;
								continue;
							}
							szTest++;
							if(listeZeile[i].Length > 1)
							{
								if(listeZeile[i][1] == SatztypKennung)
								{
									if(vorkommen == true)
									{
										Testergebnis += "\n- Ursprungssatz darf nur 'einfach' vorkommen";
									}
									if(TestAufHauptsatz(listeZeile) == false)
									{
										Testergebnis += "\n- Ursprungssatz muss Artikelnummer oder Barcode enthalten";
										if(rt != null)
										{
											rt.Clear();
											rt.Text = Testergebnis.TrimStart('\n');
										}
										return false;
									}
									break;
								}
							}
							break;
						case VerweisKennung:
							VerweisGefunden = true;
							if(satztypenVerwenden)
							{
								if(isHauptsatz == false)
								{
									// Letters only count when the link has at least one character
									// after '#'. An uppercase link in a dependent record is
									// reported only once.
									if(VerweisAufGemeldet == false && listeZeile[i].Length > 1 && listeZeile[i][1] >= 'A' && listeZeile[i][1] <= 'Z')
									{
										Testergebnis += "\n- in Sätzen die keine Hauptsätze sind, dürfen keine\n  'Verweis auf' -Verweise verwendet werden";
										VerweisAufGemeldet = true;
									}
									// The message is given exactly at the second link. Further
									// links do not repeat it.
									if(++TestVe == 2)
									{
										Testergebnis += "\n- nur ein 'Verweis von' pro Zeile ist gültig";
									}
								}
								else
								{
									if(VerweisVonGemeldet == false && listeZeile[i].Length > 1 && listeZeile[i][1] >= 'a' && listeZeile[i][1] <= 'z')
									{
										Testergebnis += "\n- in Hauptsätzen dürfen keine 'Verweis von' -Verweise\n  verwendet werden";
										VerweisVonGemeldet = true;
									}
								}
								ListeVerweisungen.Add(listeZeile[i].Remove(0, 1));
							}
							else
							{
								Testergebnis += "\n- es sind keine Verweise zugelassen";
							}
							break;
						case KürzelKennung:
							if(PrüfeKürzel(listeZeile[i].ToString().Remove(0, 1)) == false)
							{
								Testergebnis += "\n- Kürzel: " + listeZeile[i] + " konnte nicht gefunden werden";
							}
							else
							{
								TestKu++;
								if(TestDoppelteKürzel == false)
								{
									// Text codes may repeat; their values are joined or
									// overwritten. Every other code may appear only once per line.
									if(	listeZeile[i] == GetKürzel(8, true) || // Kurztext1
										 listeZeile[i] == GetKürzel(9, true) || // Kurztext2
										 listeZeile[i] == GetKürzel(10, true) ||	// Langtext
										 listeZeile[i] == GetKürzel(19, true) ||	// Rabatt Infotext
										 listeZeile[i] == GetKürzel(3, true)) // DI Datei-Infotext
									{ // kann mehrmals vorkommen, da einfachen Text dargestellt
										break;
									}
									for(byte j = i; j < listeZeile.Length; j++)
									{
										if(j != i && listeZeile[j] == listeZeile[i])
										{
											TestDoppelteKürzel = true;
											Testergebnis += "\n- Kürzel: " + listeZeile[i] + ", mehrfach verwendet\n  - nur Textkürzel sind mehrfach verwendbar";
											break;
										}
									}
								}
							}
							break;
						default:
							Testergebnis += "\n- unbekannte Zeichenfolge: " + listeZeile[i];
							break;
					}
				}
			}
			if(satztypenVerwenden)
			{
				if(szTest > 1)
				{
					Testergebnis += "\n- mehr als eine Satztypkennung gefunden";
				}
				else if(szTest == 0)
				{
					Testergebnis += "\n- es konnte keine Satztypkennung gefunden werden";
				}

				if(ListeVerweisungen.Count == 0 && isHauptsatz == false)
				{
					Testergebnis += "\n- Verweisart oder Artikelnummer/Barcode muss\n   vorhanden sein";
				}
				// A main record with a single code and no link carries nothing but its key.
				if(isHauptsatz == true && VerweisGefunden == false && TestKu == 1)
				{
					Testergebnis += "\n- Satz macht keinen Sinn";
				}
				foreach(string verweis in ListeVerweisungen)
				{
					bool kleinBuchstabenGefunden = false;
					bool GroßBuchstabenGefunden = false;
					bool ungültigeZeichenGefunden = false;
					for(byte j = 0; j < verweis.Length; j++)
					{
						if(verweis[j] >= 97 && verweis[j] <= 122) // a - z
						{
							kleinBuchstabenGefunden = true;
						}
						else if(verweis[j] >= 65 && verweis[j] <= 90) // A - Z
						{
							GroßBuchstabenGefunden = true;
						}
						else
						{
							ungültigeZeichenGefunden = true;
						}
					}
					// A link must be all uppercase or all lowercase, because the letter case
					// decides its direction.
					if((GroßBuchstabenGefunden == true && kleinBuchstabenGefunden != false) || verweis.Length == 0)
					{ // es darf nur in Groß- oder Kleinbuchstaben verwiesen werden
						Testergebnis += "\n- Ungültiger Verweis: " + VerweisKennung.ToString() + verweis;
					}
					if(ungültigeZeichenGefunden == true)
					{
						Testergebnis += "\n- Ungültige Zeichen im Verweis: " + VerweisKennung.ToString() + verweis;
					}
				}
			}
			else
			{
				TestDoppelteKürzel = false;
				for(ushort i = 0; i < listeZeile.Length; i++)
				{
					if(listeZeile[i] == GetKürzel(0, true)) // Artikelnummer
					{
						TestDoppelteKürzel = true;
						break;
					}
				}
				if(TestDoppelteKürzel == false)
				{
					Testergebnis += "\n- die Artikelnummer muss vorhanden sein";
				}
				if(vorkommen == true)
				{
					Testergebnis += "\n- Satzdefinition darf nur einfach vorkommen";
				}
			}
			if(rt != null)
			{
				rt.Clear();
				if(Testergebnis == "")
				{
					rt.Text = "Satzdefinitionszeile scheint OK zu sein.";
				}
				else
				{
					rt.Text = Testergebnis.TrimStart('\n');
				}
			}
			if(Testergebnis == "")
			{
				return true;
			}
			else if(fehlermeldung == true)
			{
				System.Windows.Forms.MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Eintrag ist Fehlerhaft und kann nicht hinzugefügt werden!"), WindowsControlLibrary.Globalization.Sprachtools.Translate(" Fehler"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			return false;
		}
		#endregion
		private bool TestAufHauptsatz(string[] liste)
		{ // testet auf Artikelnummer oder Barcode, denn ohne diese wäre es auch unmöglich, die Bezeichnung zu erhalten
			for(byte i = 0; i < liste.Length; i++)
			{
				if(liste[i] == "")
				{
					continue;
				}
				else
				{
				// A line is a main record if it has an article number or EAN code. Without either,
				// no article can be formed from it.
				if(liste[i] == GetKürzel(0, true) ||	// Artikelnummer
					liste[i] == GetKürzel(1, true))	// Barcode (EAN-Nummer)
				{
					return true;
				}
				}
			}
			return false;
		}
		private bool SucheInSätzen(ArrayList sätze, string suche)
		{
			foreach(SatzTyp satz in sätze)
			{
				string[] list = satz.SatzDefinition.Split(trennzeichen);
				for(byte i = 0; i < list.Length; i++)
				{
					// Compares exactly. The caller changes the case to get the opposite direction,
					// so matching without regard to case would pair a link with itself.
					if(list[i] == suche)
					{ // hier dürfen keine Kürzel von Groß in Klein umgewandelt werden, da die Verweise von und auf sonst übereinstimmen, Falscherweise
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Pairs a record type with its definition line. Vorkommen true means its lines may attach
		/// to many articles, false means each line is used once and then removed.
		/// </summary>
		private class SatzTyp
		{
			public string Satztyp;
			public string SatzDefinition;
			public bool Vorkommen;
			public SatzTyp(string Satztyp, string SatzDefinition, bool Vorkommen)
			{
				this.Satztyp = Satztyp;
				this.SatzDefinition = SatzDefinition;
				this.Vorkommen = Vorkommen;
			}
		}
	}
}
