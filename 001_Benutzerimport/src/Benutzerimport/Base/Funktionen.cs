/*
 * Keeps a list of rule sentences and applies them to one record, which is given as a list of
 * FeldinhaltUndIndex entries. The constructors split the rule text on a separator. Each processing
 * call parses every non-empty sentence again into a Funktion and picks the rules for the action it
 * handles. BearbeiteErsetzeFunktionen rewrites field contents for "ersetzen durch" rules, and
 * BearbeiteImportFunktionen decides from "importieren" and "nicht importieren" rules whether the
 * record is imported. A rule applies to the first entry whose QuellIndex equals the rule's column
 * number, and a rule whose column is absent from the record is skipped.
 */
namespace Benutzerimport.Base
{
	using System;
	using WindowsControlLibrary.Globalization;
	using System.Collections;
	// ************************************************************************
	public class Funktionen
	{
		#region Variablen
		/// <summary>
		/// These phrases match the literals that Funktion builds and parses, so the switch cases
		/// and action checks below compare against exactly the strings that parsing returns.
		/// </summary>
		public const string sind = " sind ";
		public const string außer = " außer ";
		public const string in_der = " in der ";
		public const string datensätze = " Datensätze ";

		public const string spalte = "Spalte ";
		public const string Nur = "Nur";
		public const string Alle_außer = "Alle außer";
		public const string Alle = "Alle";

		public const string mit_der_Bezeichnung = "mit der Bezeichnung";
		public const string mit_genau_der_Bezeichnung = "mit genau der Bezeichnung";
		public const string kleiner_als = "die kleiner als";
		public const string kleiner_gleich = "die kleiner gleich";
		public const string gleich = "die gleich";
		public const string größer_gleich = "die größer gleich";
		public const string größer_als = "die größer als";

		public const string importieren = "importieren";
		public const string nicht_importieren = "nicht importieren";
		public const string ersetzen_durch = "ersetzen durch";

		/// <summary>
		/// Placeholder that a replacement value uses to insert the current field content.
		/// </summary>
		public const string Befehl_Fi = "[Fi]";

		private int benutzerIndex;
		public int BenutzerIndex
		{
			get{return benutzerIndex;}
		}

		/// <summary>
		/// Raw rule sentences in input order. Empty strings, for example from a trailing separator,
		/// stay in the list and are skipped during processing.
		/// </summary>
		private System.Collections.ArrayList funktionen = new ArrayList();
		public System.Collections.ArrayList Funktion
		{
			get{return funktionen;}
		}

		/// <summary>
		/// Starts at -1, and the setter ignores negative values.
		/// </summary>
		private int aktuelleSpalte = -1;
		public int AktuelleSpalte
		{
			get{return aktuelleSpalte;}
			set
			{
				if(value >= 0)
				{
					aktuelleSpalte = value;
				}
			}
		}
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Übergibt der Konstruktor einen Funktionen-String, konstruiert er sich daraus eine Funktionsliste
		/// </summary>
		/// <param name="Funktionscode"></param>
		public Funktionen(string Funktionscode)
		{
			string[] funktionenStrings=null;

			// A null rule text leaves the list empty, so both processing methods treat the record
			// as having no rules.
			if(Funktionscode!=null)
			{
				funktionenStrings = Funktionscode.Split('\n');
				foreach(string funk in funktionenStrings)
				{
					funktionen.Add(funk);
				}
			}
		}
		/// <summary>
		/// Übergibt der Konstruktor einen Funktionen-String und ein abweichendes Trennzeichen, konstruiert er sich daraus eine Funktionsliste
		/// </summary>
		/// <param name="Funktionscode"></param>
		/// <param name="trennzeichen"></param>
		public Funktionen(string Funktionscode, char trennzeichen)
		{
			string[] funktionenStrings=null;

			if(Funktionscode!=null)
			{
				funktionenStrings = Funktionscode.Split(trennzeichen);
				foreach(string funk in funktionenStrings)
				{
					funktionen.Add(funk);
				}
			}
		}
		#endregion

		#region Ersetze-Funktionen

		/// <summary>
		/// Bearbeitet die Funktionsliste auf Ersetze-Funktionen und ersetzt die Feldinhalte entsprechend
		/// </summary>
		/// <param name="datensatz">Liste von FeldinhaltUndIndex</param>
		/// <param name="trimmen">Feldinhalte vorher trimmen</param>
		public System.Collections.ArrayList BearbeiteErsetzeFunktionen(System.Collections.ArrayList datensatz, bool trimmen)
		{
			Funktion funktion = null;
			FeldinhaltUndIndex ersetzeEntry = null;
			// This is the same list object as the input. The entries are changed in place, and the
			// list is returned for convenience.
			System.Collections.ArrayList ergebnis =  datensatz;

			// Trimming changes the entries themselves, so the caller's record is trimmed even when
			// no replace rule exists.
			if(trimmen)
			{
				foreach(FeldinhaltUndIndex feldInhalt in datensatz)
				{
					feldInhalt.FeldInhalt = feldInhalt.FeldInhalt.Trim();
				}
			}

			// This pre-check parses every sentence once before the main loop parses them again. A
			// malformed sentence throws an ApplicationException from either pass.
			if(this.ErsetzeFunktionenVorhanden())
			{					
				foreach(string funktionsString in funktionen)
				{									
					if(funktionsString != "")
					{
						funktion = new Funktion(funktionsString);
						if(funktion.Aktion == Funktionen.ersetzen_durch)
						{							
							ersetzeEntry = null;
							// Rules run in list order, and each rule sees the contents left by the
							// earlier rules. The loop stops at the first entry for the column
							// before any entry is removed or re-added, so the list is not changed
							// during this enumeration.
							foreach(FeldinhaltUndIndex feldInhalt in datensatz)
							{
								if(funktion.SpaltenIndex == feldInhalt.QuellIndex)
								{									
									ersetzeEntry = feldInhalt;
									break;
								}
							}
							
							if(ersetzeEntry != null)
							{
								// The scope decides whether the match test is applied directly or
								// through ErsetzeNegiert.
								if(funktion.Datensätze == Funktionen.Alle_außer)
								{
									ergebnis = this.ErsetzeNegiert(ergebnis,ersetzeEntry,funktion);
								}
								else if(funktion.Datensätze == Funktionen.Alle  || funktion.Datensätze == Funktionen.Nur )
								{
									ergebnis = this.Ersetze(ergebnis, ersetzeEntry, funktion);									
								}
							}						
						}
					}
				}
			}
			return ergebnis;
		}
	
		#region Hilfsmethoden
		private System.Collections.ArrayList ErsetzeNegiert(System.Collections.ArrayList ersetze, FeldinhaltUndIndex inhaltUndIndex, Funktion funktion)
		{
			switch(funktion.Operator)
			{
				// For the two text operators, the value is replaced when the field does not
				// contain the first user value, or does not equal it exactly.
				case mit_der_Bezeichnung:
					if(inhaltUndIndex.FeldInhalt.IndexOf(funktion.BenutzerWert1)<0)
					{
						return this.ErsetzeFeldinhalt(ersetze, inhaltUndIndex, funktion);							
					}
				break;

				case mit_genau_der_Bezeichnung:
					if(!(inhaltUndIndex.FeldInhalt == funktion.BenutzerWert1))
					{
						return this.ErsetzeFeldinhalt(ersetze, inhaltUndIndex, funktion);							
					}
				break;
						
				case kleiner_als:
					if(!(double.Parse(inhaltUndIndex.FeldInhalt.Replace(".",",")) >= double.Parse(funktion.BenutzerWert1.Replace(".",","))))
					{
						return this.ErsetzeFeldinhalt(ersetze, inhaltUndIndex, funktion);							
					}
				break;

				case kleiner_gleich:
					if(!(double.Parse(inhaltUndIndex.FeldInhalt.Replace(".",",")) > double.Parse(funktion.BenutzerWert1.Replace(".",","))))
					{
						return this.ErsetzeFeldinhalt(ersetze, inhaltUndIndex, funktion);							
					}
				break;

				case gleich:
					if(!(double.Parse(inhaltUndIndex.FeldInhalt.Replace(".",",")) == double.Parse(funktion.BenutzerWert1.Replace(".",","))))
					{
						return this.ErsetzeFeldinhalt(ersetze, inhaltUndIndex, funktion);							
					}
				break;

				case größer_gleich:
					if(!(double.Parse(inhaltUndIndex.FeldInhalt.Replace(".",",")) < double.Parse(funktion.BenutzerWert1.Replace(".",","))))
					{
						return this.ErsetzeFeldinhalt(ersetze, inhaltUndIndex, funktion);							
					}
				break;

				case größer_als:
					if(!(double.Parse(inhaltUndIndex.FeldInhalt.Replace(".",",")) <= double.Parse(funktion.BenutzerWert1.Replace(".",","))))
					{
						return this.ErsetzeFeldinhalt(ersetze, inhaltUndIndex, funktion);							
					}
				break;
			}
			return ersetze;
		}

		/// <summary>
		/// Replaces the field content when the field meets the rule's condition; an operator
		/// outside the switch leaves the list unchanged.
		/// </summary>
		private System.Collections.ArrayList Ersetze(System.Collections.ArrayList ersetze, FeldinhaltUndIndex inhaltUndIndex, Funktion funktion)
		{
			switch(funktion.Operator)
			{
				case mit_der_Bezeichnung:
					if(inhaltUndIndex.FeldInhalt.IndexOf(funktion.BenutzerWert1)>=0)
					{
						return this.ErsetzeFeldinhalt(ersetze, inhaltUndIndex, funktion);							
					}
					break;

				case mit_genau_der_Bezeichnung:
					if(inhaltUndIndex.FeldInhalt == funktion.BenutzerWert1)
					{
						return this.ErsetzeFeldinhalt(ersetze, inhaltUndIndex, funktion);							
					}
					break;
						
				case kleiner_als:
					// Dots are turned into commas before parsing. double.Parse uses the current
					// culture, so "3.5" becomes "3,5" and is read as 3.5 only where the culture
					// uses a decimal comma. A non-numeric field throws here.
					if(double.Parse(inhaltUndIndex.FeldInhalt.Replace(".",",")) < double.Parse(funktion.BenutzerWert1.Replace(".",",")))
					{
						return this.ErsetzeFeldinhalt(ersetze, inhaltUndIndex, funktion);							
					}
					break;

				case kleiner_gleich:
					if(double.Parse(inhaltUndIndex.FeldInhalt.Replace(".",",")) <= double.Parse(funktion.BenutzerWert1.Replace(".",",")))
					{
						return this.ErsetzeFeldinhalt(ersetze, inhaltUndIndex, funktion);							
					}
					break;

				case gleich:
					if(double.Parse(inhaltUndIndex.FeldInhalt.Replace(".",",")) == double.Parse(funktion.BenutzerWert1.Replace(".",",")))
					{
						return this.ErsetzeFeldinhalt(ersetze, inhaltUndIndex, funktion);							
					}
					break;

				case größer_gleich:
					if(double.Parse(inhaltUndIndex.FeldInhalt.Replace(".",",")) >= double.Parse(funktion.BenutzerWert1.Replace(".",",")))
					{
						return this.ErsetzeFeldinhalt(ersetze, inhaltUndIndex, funktion);							
					}
					break;

				case größer_als:
					if(double.Parse(inhaltUndIndex.FeldInhalt.Replace(".",",")) > double.Parse(funktion.BenutzerWert1.Replace(".",",")))
					{
						return this.ErsetzeFeldinhalt(ersetze, inhaltUndIndex, funktion);							
					}
					break;
			}
			return ersetze;
		}

		/// <summary>
		/// Removing and re-adding the entry moves it to the end of the list. Callers should
		/// therefore find fields by their indexes and not by their position.
		/// </summary>
		private System.Collections.ArrayList ErsetzeFeldinhalt(System.Collections.ArrayList ersetze, FeldinhaltUndIndex inhaltUndIndex, Funktion funktion)
		{
			ersetze.Remove(inhaltUndIndex);
			inhaltUndIndex.FeldInhalt = this.WährungsBefehl(funktion, inhaltUndIndex);
			ersetze.Add(inhaltUndIndex);
			return ersetze;
		}

		/// <summary>
		/// Computes the new field text from the rule's second value, with three forms: a currency
		/// division, the [Fi] placeholder, or a fixed text.
		/// </summary>
		private string WährungsBefehl(Funktion funktion, FeldinhaltUndIndex inhaltUndIndex)
		{
			decimal euroWert = 0;
			decimal euroDiv=0;
			string euro_Wert_string= null;

			if(inhaltUndIndex.FeldInhalt == "")// bei leeren Inhalt, keine Wandlung fürs umwandeln in Euro
			{
				return "";
			}

			// The currency form must be tested before the plain [Fi] form, because "[[Fi]Währung="
			// also contains "[Fi]". The divisor is the text between "=" and the next "]". For
			// example, "[[Fi]Währung=2]" with field "10" returns "5".
			if(funktion.BenutzerWert2.IndexOf("[[Fi]Währung=") >= 0)
			{
				try
				{
					euro_Wert_string = funktion.BenutzerWert2.Remove(0, funktion.BenutzerWert2.IndexOf("[[Fi]Währung=")+("[[Fi]Währung=").Length);
					euro_Wert_string = euro_Wert_string.Remove(euro_Wert_string.IndexOf("]"), euro_Wert_string.Length - euro_Wert_string.IndexOf("]"));

					euroDiv = decimal.Parse(euro_Wert_string.Replace(".",","));
					euroWert = decimal.Parse(inhaltUndIndex.FeldInhalt.Replace(".",","));					
					euroWert = euroWert/euroDiv;
					return  euroWert.ToString();				
				}
				catch(Exception e)
				{
					// A missing "]", an unparsable number or a zero divisor all end here as one
					// translated ApplicationException.
					throw new ApplicationException(Sprachtools.Translate("Wert konnte nicht in Euro umgewandelt werden. Fehler: {0}", e.Message));
				}
			}
			else if(funktion.BenutzerWert2.IndexOf(Befehl_Fi) >= 0)
			{	
				// Every occurrence of the placeholder is replaced, so "Kd-[Fi]" with field "42"
				// gives "Kd-42".
				return funktion.BenutzerWert2.Replace(Befehl_Fi, inhaltUndIndex.FeldInhalt);
			}
			else
			{
				// Without a placeholder, the field is overwritten with the fixed text.
				return funktion.BenutzerWert2;
			}			
		}

		/// <summary>
		/// Returns true at the first non-empty sentence whose action is "ersetzen durch".
		/// </summary>
		private bool ErsetzeFunktionenVorhanden()			
		{
			Funktion funktion =  null;
			foreach(string funktionsString in funktionen)
			{
				if(funktionsString != "")
				{
					funktion = new Funktion(funktionsString);
					if(funktion.Aktion == Funktionen.ersetzen_durch)
					{
						return true;
					}
				}
			}
			return false;			
		}
		#endregion

		#endregion

		#region Import-Funktionen

		public bool BearbeiteImportFunktionen(System.Collections.ArrayList datensatz)
		{
			Funktion funktion = null;			
			FeldinhaltUndIndex importEntry = null;
			// Each applicable rule overwrites this flag, so the last rule whose column exists in
			// the record decides. If no rule finds its column, the record is imported.
			bool sollImportiert = true;

			if(this.ImportFunktionenVorhanden())
			{
				foreach(string funktionsString in funktionen)
				{
					if(funktionsString != "")
					{
						funktion = new Funktion(funktionsString);
						if(funktion.Aktion == Funktionen.importieren || funktion.Aktion == Funktionen.nicht_importieren)
						{
							importEntry = null;
							foreach(FeldinhaltUndIndex feldInhalt in datensatz)
							{
								if(funktion.SpaltenIndex == feldInhalt.QuellIndex)
								{									
									importEntry = feldInhalt;
									break;
								}
							}
							
							if(importEntry != null)
							{
								// Under "Alle außer", the import rule imports the record when the
								// condition fails, and the no-import rule imports it when the
								// condition holds. The "Alle" and "Nur" branch below does the
								// reverse.
								if(funktion.Datensätze == Funktionen.Alle_außer)
								{
									if(funktion.Aktion == Funktionen.importieren)
									{
										sollImportiert = !Importieren(funktion, importEntry);
									}
									else if(funktion.Aktion == Funktionen.nicht_importieren)
									{
										sollImportiert = Importieren(funktion, importEntry);
									}
								}
								else if(funktion.Datensätze == Funktionen.Alle || funktion.Datensätze == Funktionen.Nur)
								{
									if(funktion.Aktion == Funktionen.importieren)
									{
										sollImportiert = Importieren(funktion, importEntry);
									}
									else if(funktion.Aktion == Funktionen.nicht_importieren)
									{
										sollImportiert = !Importieren(funktion, importEntry);
									}
								}
							}
						}
					}
				}
				// The loop never exits early, so a later rule can undo the decision of an earlier
				// one.
				return sollImportiert;
			}
			else
			{
				// Without any import or no-import rule, every record is imported.
				return true;
			}
		}

		#region Hilfsmethoden
		/// <summary>
		/// Reports whether the field meets the rule's condition, using the same tests and number
		/// parsing as Ersetze.
		/// </summary>
		private bool Importieren(Funktion funktion, FeldinhaltUndIndex inhaltUndIndex)
		{
			switch(funktion.Operator)
			{
				case mit_der_Bezeichnung:
					if(inhaltUndIndex.FeldInhalt.IndexOf(funktion.BenutzerWert1)>=0)
					{
						return true;
					}
					break;

				case mit_genau_der_Bezeichnung:
					if(inhaltUndIndex.FeldInhalt == funktion.BenutzerWert1)
					{
						return true;
					}
					break;
						
				case kleiner_als:
					if(double.Parse(inhaltUndIndex.FeldInhalt.Replace(".",",")) < double.Parse(funktion.BenutzerWert1.Replace(".",",")))
					{
						return true;
					}
					break;

				case kleiner_gleich:
					if(double.Parse(inhaltUndIndex.FeldInhalt.Replace(".",",")) <= double.Parse(funktion.BenutzerWert1.Replace(".",",")))
					{
						return true;
					}
					break;

				case gleich:
					if(double.Parse(inhaltUndIndex.FeldInhalt.Replace(".",",")) == double.Parse(funktion.BenutzerWert1.Replace(".",",")))
					{
						return true;
					}
					break;

				case größer_gleich:
					if(double.Parse(inhaltUndIndex.FeldInhalt.Replace(".",",")) >= double.Parse(funktion.BenutzerWert1.Replace(".",",")))
					{
						return true;
					}
					break;

				case größer_als:
					if(double.Parse(inhaltUndIndex.FeldInhalt.Replace(".",",")) > double.Parse(funktion.BenutzerWert1.Replace(".",",")))
					{
						return true;
					}
					break;

				// An unmatched operator counts as a met condition.
				default:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true at the first non-empty sentence whose action is "importieren" or "nicht
		/// importieren".
		/// </summary>
		private bool ImportFunktionenVorhanden()
		{
			Funktion funktion =  null;
			foreach(string funktionsString in funktionen)
			{
				if(funktionsString != "")
				{
					funktion = new Funktion(funktionsString);
					if(funktion.Aktion == Funktionen.importieren || funktion.Aktion == Funktionen.nicht_importieren)
					{
						return true;
					}
				}
			}
			return false;
		}
		#endregion
		#endregion

	}
}
