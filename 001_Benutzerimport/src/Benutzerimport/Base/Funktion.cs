/*
 * Represents one import rule written as a German sentence and converts between that sentence and
 * its six parts: record scope, column, comparison operator, first user value, action and
 * replacement value. FunktionssatzKonstruieren joins the fields into the sentence, and
 * FunktionssatzAuslesen splits a sentence back into the fields; the string constructor calls
 * FunktionssatzAuslesen. Parsing searches for the fixed phrases and relies on the separators that
 * building writes: the comma after the column number and the last comma before the action. The
 * property setters accept only the listed phrases, while parsing writes the fields directly.
 */
using System;

namespace Benutzerimport.Base
{
	/// <summary>
	/// Summary description for Funktion.
	/// </summary>
	public class Funktion
	{
		private string datenSätze;
		/// <summary>
		/// Datensätze (Alle, Alle außer oder Nur) gelten
		/// </summary>
		public string Datensätze
		{
			get{return datenSätze;}
			// Any other value is ignored without an error, so the field keeps its previous
			// content, which is null for a new object.
			set
			{
				if(value == "Alle" || value == "Alle außer" || value == "Nur")
				{
					datenSätze = value;
				}
			}
		}

		private string spalte;
		/// <summary>
		/// Spalte
		/// </summary>
		public string Spalte
		{
			get{return spalte;}
			set{spalte = value;}
		}

		/// <summary>
		/// liefert wenn möglich den Index der Spalte (bei Spalte 1 wird z.b: 1 zurückgegeben)
		/// </summary>
		public int SpaltenIndex
		{
			get
			{
				// Strips the "Spalte " prefix and parses the rest, so "Spalte 3" gives 3; a null
				// or non-numeric column makes this throw.
				return int.Parse(spalte.Replace("Spalte ",""));
			}
		}
		
		private string operaTor;
		/// <summary>
		/// Operator
		/// </summary>
		public string Operator
		{
			get{return operaTor;}
			set
			{
				// As with the other restricted setters, an unlisted phrase leaves the operator
				// unchanged.
				if(value == "mit der Bezeichnung" || value == "mit genau der Bezeichnung" ||
					value == "die kleiner als" || value == "die kleiner gleich" ||
					value == "die gleich" || value == "die größer gleich" ||
					value == "die größer als")
				{
					operaTor = value;
				}
			}
		}

		private string benutzerWert1;
		/// <summary>
		/// BenutzerWert
		/// </summary>
		public string BenutzerWert1
		{
			get{return benutzerWert1;}
			set{benutzerWert1 = value;}
		}

		private string aktion;
		/// <summary>
		/// Aktion
		/// </summary>
		public string Aktion
		{
			get{return aktion;}
			set
			{
				if(value == "importieren" || value == "nicht importieren" || value == "ersetzen durch")
				{
					aktion = value;
				}
			}
		}

		private string benutzerWert2;
		/// <summary>
		/// 2. BenutzerWert
		/// </summary>
		public string BenutzerWert2
		{
			get{return benutzerWert2;}
			set{benutzerWert2 = value;}
		}

		/// <summary>
		/// Default-Constructor
		/// </summary>
		public Funktion()
		{
		}

		/// <summary>
		/// Contrucktor, liest einen String in die Attribute der Klasse ein
		/// </summary>
		/// <param name="FunktionsCode"></param>
		public Funktion(string FunktionsCode)
		{
			FunktionssatzAuslesen(FunktionsCode);
		}

		/// <summary>
		/// Funktionssatz konstruieren. Methode konstruiert einen Funktionssatz aus allen Attributen und gibt diesen zurück.
		/// </summary>
		/// <returns></returns>
		public string FunktionssatzKonstruieren()
		{
			string funktionsSatz = null;

			// Example: "Nur", "Spalte 2", "die gleich", "5" and "importieren" give "Nur Datensätze
			// in der Spalte 2, die gleich 5 sind , importieren"; the parsing methods below expect
			// the doubled blanks and the " sind " placed before the last comma.
			if(datenSätze == "Alle außer")
			{
				if(operaTor == "mit der Bezeichnung" || operaTor == "mit genau der Bezeichnung")
				{
					funktionsSatz = "Alle Datensätze "+" in der "+spalte+",  außer "+operaTor+" "+benutzerWert1+", "+aktion;
				}
				else
				{
					funktionsSatz = "Alle Datensätze "+" in der "+spalte+",  außer "+operaTor+" "+benutzerWert1+" sind , "+ aktion;
				}
			}
			else
			{
				if(operaTor == "mit der Bezeichnung" || operaTor == "mit genau der Bezeichnung")
				{
					funktionsSatz = datenSätze +" Datensätze "+" in der "+spalte+", "+operaTor+" "+benutzerWert1+", "+aktion;
				}
				else
				{
					funktionsSatz = datenSätze +" Datensätze "+" in der "+spalte+", "+operaTor+" "+benutzerWert1+" sind , "+ aktion;
				}
			}
			
			// Only the replace action has a second value, and it is appended after the action
			// phrase with one blank.
			if(aktion == "ersetzen durch")
			{
				funktionsSatz = funktionsSatz+" "+benutzerWert2;
			}

			return funktionsSatz;
		}

		/// <summary>
		/// testet ob der parameter und die Attribute der Klasse den gleichen Inhalt zurückgeben
		/// </summary>
		/// <param name="funktionsSatz"></param>
		/// <returns></returns>
		public bool FunktionssatzVergleichenMit(string funktionsSatz)
		{
			// The comparison is exact and ordinal, so a difference in spacing alone gives false.
			if(this.FunktionssatzKonstruieren()==funktionsSatz)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// liest einen Funktionssatz ein und trägt diesen in die Attribute der Klasse ein.
		/// </summary>
		/// <param name="funktionsSatz"></param>
		/// <returns>bool</returns>
		public bool FunktionssatzAuslesen(string funktionsSatz)
		{
			try
			{
				// The fields are assigned directly and bypass the setter checks. Any exception
				// from the helpers, for example a missing comma or a non-numeric column, is
				// rethrown as an ApplicationException that carries only the original message.
				datenSätze = this.DatensätzeAuslesen(funktionsSatz);
				spalte =  "Spalte "+ this.SpalteAuslesen(funktionsSatz).ToString();
				operaTor = this.OperatorAuslesen(funktionsSatz);
				benutzerWert1 = this.BenutzerWert1Auslesen(funktionsSatz);
				benutzerWert2 = this.BenutzerWert2Auslesen(funktionsSatz);
				aktion = this.AktionAuslesen(funktionsSatz);
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message);
			}
			return true;
		}

		//Hilfsmethoden

		private string DatensätzeAuslesen( string funktionsCode)
		{
			//1. Datensätze
			
			if(funktionsCode.StartsWith("Alle"))
			{
				// The scope is "Alle außer" only when " außer " occurs between the first comma,
				// which ends the column number, and the operator phrase. In "Alle Datensätze  in
				// der Spalte 3,  außer mit der Bezeichnung X, importieren" the search starting at
				// that comma finds it.
				if(funktionsCode.IndexOf(" außer ", funktionsCode.IndexOf(','),funktionsCode.IndexOf(this.OperatorAuslesen(funktionsCode))-funktionsCode.IndexOf(','))>=0)
				{
					return "Alle außer";
				}
				else
				{
					return "Alle";
				}
			}
			else
			{
				return "Nur";
			}
		}

		/// <summary>
		/// Reads the text between "Spalte " and the first comma, so "in der Spalte 12, die gleich
		/// 5" gives 12.
		/// </summary>
		private int SpalteAuslesen(string funktionsCode)
		{
			//2. Spalte
			return int.Parse(funktionsCode.Substring(funktionsCode.IndexOf("Spalte ") + "Spalte ".Length , funktionsCode.IndexOf(',') - (funktionsCode.IndexOf("Spalte ") + "Spalte ".Length)));
		}

		/// <summary>
		/// A sentence that contains none of the first six phrases is read as "die größer als".
		/// </summary>
		private string OperatorAuslesen(string funktionsCode)
		{
			//3. Operator
			if(funktionsCode.IndexOf("mit der Bezeichnung")>=0)
			{
				return "mit der Bezeichnung";
			}
			else if(funktionsCode.IndexOf("mit genau der Bezeichnung")>=0)
			{
				return "mit genau der Bezeichnung";
			}
			else if(funktionsCode.IndexOf("die kleiner als")>=0)
			{
				return "die kleiner als";
			}
			else if(funktionsCode.IndexOf("die kleiner gleich")>=0)
			{
				return "die kleiner gleich";
			}
			else if(funktionsCode.IndexOf("die größer gleich")>=0)
			{
				return "die größer gleich";
			}
			else if (funktionsCode.IndexOf("die gleich")>=0)
			{
				return "die gleich";
			}
			else
			{
				return "die größer als";
			}
		}

		private string BenutzerWert1Auslesen(string funktionsCode)
		{
			//4. BenutzerWert1

			int indexOperator = funktionsCode.IndexOf(this.OperatorAuslesen(funktionsCode))+this.OperatorAuslesen(funktionsCode).Length;
			// Takes the text from one character after the operator up to the last comma in the
			// sentence. "die kleiner als 5 sind , importieren" yields "5 sind ", and the step
			// below removes " sind " to leave "5".
			string benutzerWert = funktionsCode.Substring(indexOperator+1, funktionsCode.LastIndexOf(',')-indexOperator-1);
			if(benutzerWert.LastIndexOf(" sind ")>=0)
			{
				benutzerWert = benutzerWert.Remove(benutzerWert.LastIndexOf(" sind "),(" sind ").Length);
			}
			return benutzerWert;		
		}

		private string BenutzerWert2Auslesen(string funktionsCode)
		{
			// The value is everything after the first occurrence of "ersetzen durch", minus the
			// single blank that follows it; other actions yield an empty string.
			if(this.AktionAuslesen(funktionsCode) == "ersetzen durch")
			{
				string teilString= funktionsCode.Remove(0,funktionsCode.IndexOf(this.AktionAuslesen(funktionsCode))+this.AktionAuslesen(funktionsCode).Length);
				return teilString.Remove(0,1);
			}
			else
			{
				return "";
			}
		}


		private string AktionAuslesen(string funktionsCode)
		{
			//5. Aktion
			if(funktionsCode.LastIndexOf("nicht importieren")>=0)
			{
				return "nicht importieren";
			}
			else if(funktionsCode.LastIndexOf("importieren")>=0)
			{
				return "importieren";
			}
			else
			{
				return"ersetzen durch";
			}
		}
	}
}
