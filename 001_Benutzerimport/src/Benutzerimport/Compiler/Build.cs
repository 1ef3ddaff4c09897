using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.Windows.Forms;
using Benutzerimport.Base;
using WindowsControlLibrary;

namespace Benutzerimport.Compiler
{	
	/// <summary>
	/// Der Compiler übersetzt das Import-Kommando Skript.
	/// </summary>
	public class Build
	{
		/// <summary>
		/// Die Funktion die gerade übersetzt wird.
		/// </summary>
		private Funktion funktion;
		/// <summary>
		/// Das Import-Kommando Skript.
		/// </summary>
		private ImportSkript skript;
		/// <summary>
		/// Das zusammengesetzte Bitfeld der aktuellen Zeile.
		/// </summary>
		private int Bitfeld;
		/// <summary>
		/// Die aktuell übersetzte Zeile.
		/// </summary>
		private int aktline;
		/// <summary>
		/// Die aktuelle Position in der Zeile.
		/// </summary>
		private int coursor;
		/// <summary>
		/// Die Zeichen der aktuellen Zeile.
		/// </summary>
		private char[] buffer;
		/// <summary>
		/// Die einzelnen Code Zeilen des gesamten Importskriptes.
		/// </summary>
		private string[] lines;
	
		/// <summary>
		/// Compilerfehler angetroffen?
		/// </summary>
		private bool compilerfehler = false;
		/// <summary>
		/// Die aktuelle else bzw. elseif Schleife.
		/// </summary>
		private Schleife elseschleife;
		/// <summary>
		/// Die aktuelle if Schleife.
		/// </summary>
		private Schleife schleife;
		/// <summary>
		/// Der aktuelle Schleifenkopf.
		/// </summary>
		private Schleifenkopf schleifenkopf;
		private bool neueelseschleife;
		private bool neueschleife;
		private bool neuerschleifenkopf;
		private bool neuerelseschleifenkopf;
		/// <summary>
		/// Die aktuelle Anweisung.
		/// </summary>
		private Anweisung anweisung;
		/// <summary>
		/// Speichert den Feldnamen für die Feldzuordnung wenn der Feldname
		/// im ImportSkript nicht angegeben ist.
		/// </summary>
		private string feldname = "";

		/// <summary>
		/// Die letzte fehlende BitNummer.
		/// </summary>
		private int fehlendeBitNummer = -1;
		/// <summary>
		/// Gibt die letzte fehlende BitNummer wieder.
		/// </summary>
		/// <value>
		/// Letzte fehlende BitNummer.
		/// </value>
		public int FehlendeBitNummer
		{
			get { return fehlendeBitNummer; }
		}
		/// <summary>
		/// Gibt den aufgetretenen Fehler an.
		/// </summary>
		public CoTypen Fehler
		{
			get 
			{
				switch(FehlendeBitNummer)
				{
					case 0:
						return CoTypen.KLAMMER_AUF;
					case 1:
						return CoTypen.INDEX;
					case 2:
						return CoTypen.OPERATOR;
					case 3:
						return CoTypen.ANFÜHRUNGSZEICHEN;
					case 4:
						return CoTypen.KLAMMER_ZU;
					case 5:
						return CoTypen.FELD;
					case 6:
						return CoTypen.ART;
					case 7:
						return CoTypen.VERKNÜPFUNG;
					default:
						return CoTypen.INDEX;
				}
			}
		}
		/// <summary>
		/// Die Bitverarbeitung des Parsers.
		/// </summary>
		private int[] bits = new int[32];
		private string[] gesetzte_bits = new string[5];
		/// <summary>
		/// Die aktuelle Verschachtelungsebene.
		/// </summary>
		private int ebene = -1;
		/// <summary>
		/// [0] = Klammer auf nach if, else, while, for
		/// [1] = Neue Index Zuordnung ein = Index ist Fehler
		/// [2] = Neuer Operator zB: ==, !=, <=, >=, <, >
		/// [3] = Neues Anführungszeichen bzw Eingabe von Werten
		/// [4] = Klammer zu für if, while, for schleife.
		/// [5] = .AllocationFromDatabase(Benutzername,Passwort);
		/// [6] = Fehler: Kein gültige Ausführungsart für funktion.
		/// [7] = Fehler: Keine Verknüpfung 
		/// [8] = Fehler: Anweisungen müssen geklammert sein.
		/// [9] = Fehler: Kein gültiger Index.
		/// [10] = Fehler: Kein gültiger Operator Zugriff.
		/// [11] = Fehler: Eingabe wurde nicht angenommen.
		/// [12] = Fehler: Keine gültige Verknüpfung.
		/// [13] = Fehler: Keine gültige Ausführungsart für die Felder.
		/// [14] = Fehler: Keine gültige Zuordnung.
		/// Nun bedeutet das dass wenn ich ein if setze 
		/// dass nur eine klammer auf folgen darf.
		/// Sonst eine Fehlermeldung with Index=1 Fehler.
		/// 
		/// Wenn ich mit + einen neuen index setze
		///	dann darf nur ein Operator folgen
		///	Sonst eine Fehlermeldung with Index=1 Fehler
		/// </summary>

		public Build(string[] lines)
		{
			this.lines = lines;
		}

		public Build(ImportSkript skript,string funktionscode)
		{
			this.lines = funktionscode.Split('\n');

			this.skript = skript;
		}

		/// <summary>
		/// Prüft ob evtl. ein Compilerfehler aufgetretten ist.
		/// </summary>
		/// <returns>Gibt true oder false zurück.</returns>
		public bool CompilerFehler
		{
			get 
			{
				return compilerfehler;
			}
			set
			{
				compilerfehler = value;
			}
		}

		/// <summary>
		/// Gibt an in welcher Zeile des Skriptes ein Compilerfehler auftrat.
		/// </summary>
		public int Fehlerzeile
		{
			get {return aktline; }
		}

		/// <summary>
		/// Ein Objekt wird erstellt.
		/// </summary>
		/// <param name="symbol">Ausführungsart.</param>
		private void CreateObject(char symbol)
		{
			// The previous function is filed first, so every new section header closes the one
			// before it; the last one is filed at the end of TranslateStarten.
			UpdateObject();
			funktion = new Funktion();
			switch(symbol)
			{
				case 'N':
					funktion.Startflag = Art.Nach_Speicherung;
					break;
				case 'S':
					funktion.Startflag = Art.Vor_Speicherung;
					break;
				case 'V':
					funktion.Startflag = Art.Vor_Transfer;
					break;
				default:
					// Any other symbol yields Art.Null; UpdateObject treats Startflag 0 as the
					// per-field case.
					funktion.Startflag = Art.Null;
					break;
			}
		}
		/// <summary>
		/// Erstellt eine Indexindizierung. Index[259]
		/// </summary>
		/// <returns></returns>
		private int CreateParameterIndex()
		{
			string b = null;
			coursor++;
			do
			{
				coursor++;
				if(buffer[coursor] == ']') break;				
				b = b+ buffer[coursor];	
			}
			while(buffer[coursor]!=']');
			return int.Parse(b);
		}
		/// <summary>
		/// Erstelt einen konstanten Eingabe Wert. "Halli Hallo"
		/// </summary>
		/// <returns>String mit der Benutzereingabe</returns>
		private string CreateParameterString()
		{
			string b = "";
			do
			{
				coursor++;
				if(buffer[coursor] == '"') break;
				b = b+ buffer[coursor];	
			}
			while(buffer[coursor] != '"');
			return b;
		}
		/// <summary>
		/// Liest einen Spezialtyp bis zur Klammer zu oder zum Komma ein.
		/// </summary>
		/// <returns>Gibt den eingelesenen Spezialtyp zurück.</returns>
		private string CreateSpezialTyp()
		{
			string newTyp = "";
			do
			{
				coursor++;
				if((this.coursor + 1)> this.buffer.Length)
				{
					break;
				}
				if(buffer[coursor]==')' || buffer[coursor]==',') break;
				newTyp = newTyp +buffer[coursor];
			}
			while(buffer[coursor+1] != ')');
			return newTyp;
		}

		private void SetBit(int Wert,int BitNummer)
		{ 
			// Records the last bit number set; Fehler maps only numbers 0 to 7 to error types and
			// any other number, including the initial -1, maps to INDEX.
			this.fehlendeBitNummer = BitNummer;
			bits[BitNummer] = Wert;
		}
		/// <summary>
		/// Baut das Bitfeld am Ende für den Aufruf der aktuellen 
		/// Zeile.
		/// D.h. jede ImportKommandozeile wird anhand der 
		/// gesetzten Bits geprüft.
		/// </summary>
		private void Bit_Feld_Bauen()
		{
			this.Bitfeld = 0;
			int i =0;
			int Bitwert = 1;
			for (i = 0;i<this.bits.Length;i++) 
			{
				Bitwert = bits[i];	
				Bitwert = Bitwert<<i;
				this.Bitfeld = this.Bitfeld | Bitwert;
			}
			bits = new int[32];
		}
		/// <summary>
		/// BitTest gibt one zurück wenn Nummer zutrifft. Das heißt man kann
		/// die Überprüfung im Parser vollziehen und kann im Fehlerfall
		/// angepasste Fehlermeldungen machen.
		/// </summary>
		/// <param name="Nummer"></param>
		/// <returns>Gibt 1 oder 0 zurück.</returns>
		private int BitTest(int Nummer)
		{
			if(this.Bitfeld == Nummer)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Der Inhalt des gesamten Import-Kommando Skriptes.
		/// </summary>
		public ImportSkript Skript
		{
			get {return skript;}
			set {skript = value;}
		}

		/// <summary>
		/// Startet die Übersetzung des Import-Kommando Skriptes und
		/// überprüft auf vorhandene Compilerfehler.
		/// </summary>
		public void TranslateStarten()
		{
            // All result collections are cleared first so a repeated translation does not append
            // to the output of an earlier run.
            this.skript.Funktion.Clear();
			this.skript.FunktionNachTransfer.Clear();
			this.skript.FunktionVorTransfer.Clear();

			this.funktion = null;
			this.aktline			= 0;
			this.coursor			= 0;
			feldname		= "";

			string symbol = "";
			int anzahl_opertoren_pro_line = 0;
			string zwischenspeicher= null;
			aktline = 0;
			while(aktline < this.lines.Length)
			{
				// Trimming makes position 0 the first visible character, which the comment check
				// and cursor arithmetic depend on.
				this.buffer = lines[aktline].Trim().ToCharArray();

				zwischenspeicher = "";
					
				anzahl_opertoren_pro_line = 0;

				string debug_code_zwischen = "";
				this.coursor = 0;
				for(; this.coursor < this.buffer.Length; this.coursor++)
				{
					// A line whose first character is '#' is a comment line and is skipped
					// entirely; this is checked on the trimmed line, so leading whitespace before
					// '#' still marks a comment.
					if(this.coursor == 0 && this.buffer[coursor].Equals('#'))
					{
						break;
					}
					
					zwischenspeicher = zwischenspeicher +this.buffer[coursor];
					debug_code_zwischen =  debug_code_zwischen+this.buffer[coursor];
					//Leerzeichen und \t werden hier gelöscht.
					zwischenspeicher = zwischenspeicher.Trim();
				
					try
					{
						// Tokens are recognised by accumulating characters into zwischenspeicher
						// and matching the whole buffer after each character, so a keyword matches
						// as soon as its last letter is read; longer keywords sharing a prefix
						// rely on the look-ahead "continue" checks below.
						switch(zwischenspeicher)
						{
							case "VorSpeicherung":
							this.CreateObject('S');
							this.coursor++;
							feldname = "";
							// An optional "=Feldname" directly after VorSpeicherung takes the rest
							// of the line as the target field name used later in UpdateObject.
							if(this.coursor < this.buffer.Length)
							{
								zwischenspeicher = "";
								zwischenspeicher = zwischenspeicher + this.buffer[coursor];
								if(zwischenspeicher == "=")
								{
									this.coursor++;
									do
									{
										feldname = feldname + this.buffer[coursor];
										this.coursor++;
									}
									while(this.coursor < this.buffer.Length);
								}
							}
							zwischenspeicher = "";
							break;
							case "NachSpeicherung":
							#region case "NachSpeicherung":
							this.CreateObject('N');
							zwischenspeicher = "";
							break;
							#endregion
							case "VorTransfer":
							#region case "VorTransfer":
							this.CreateObject('V');
							zwischenspeicher = "";
							break;
							#endregion
							case "if":
							this.schleife = new Schleife();
							this.schleife.schleifentyp = SchleifenTyp.IF;
							this.neueschleife = true;
							this.neuerschleifenkopf = false;
							if((buffer.Length > (coursor + 1)) && buffer[coursor + 1].Equals('('))
							{
								this.neuerschleifenkopf = true;
							}
							zwischenspeicher = "";
							break;
							case "break":
							this.anweisung = new Anweisung();
							this.anweisung.AnweisungsTyp = AnweisungsTypen.Break;
							zwischenspeicher = "";
							break;
							case "continue":
							this.anweisung = new Anweisung();
							this.anweisung.AnweisungsTyp = AnweisungsTypen.Continue;
							zwischenspeicher = "";
							break;
							case "Read":
							this.anweisung = new Anweisung();
							this.anweisung.AnweisungsTyp = AnweisungsTypen.Read;
							zwischenspeicher = "";
							break;
							case "else":
							try
							{
								// "else" is also the prefix of "elseif"; when the next character
								// is 'i' the loop continues and keeps accumulating so the "elseif"
								// case can match instead. An index past the end throws and is
								// swallowed, which treats "else" at line end as plain else.
								if((buffer[coursor+1].Equals('i')))
								{
									// Inside the switch this continue advances the for loop
									// without clearing zwischenspeicher, which is what lets the
									// longer token keep growing.
									continue;
								}
							}
							catch{}
							this.elseschleife = new Schleife();
							this.elseschleife.schleifentyp = SchleifenTyp.ELSE;
							this.neueelseschleife = true;
							this.neuerelseschleifenkopf = false;
							zwischenspeicher = "";
							break;
							case "elseif":
							this.elseschleife = new Schleife();
							this.elseschleife.schleifentyp = SchleifenTyp.ELSEIF;
							this.neueelseschleife = true;
							this.neuerelseschleifenkopf = false;
							if((buffer.Length > (coursor + 1)) && buffer[coursor + 1].Equals('('))
							{
								this.neuerelseschleifenkopf = true;
							}
							zwischenspeicher = "";
							break;
							#region case "var":
						case "$VAR":
							this.anweisung = new Anweisung();
                            this.anweisung.AnweisungsTyp = AnweisungsTypen.Var;
							zwischenspeicher = "";
							break;
							#endregion
                            #region Variable =+
                        case "=":
                            try
                            {
                                // Defers "=" when the next character is also '=', so "==" can be
                                // matched as a comparison on the next iteration.
                                if (this.buffer[coursor + 1] == '=')
                                {
                                    continue;
                                }
                            }
                            catch{}
                            // Assumes a $VAR (or other) statement is already open; with no current
                            // anweisung this throws and is reported through the catch below, which
                            // also ends the translation.
                            this.anweisung.Anweisungsparameter.Add(AnweisungsTypen.SetVar);
                            zwischenspeicher = "";
                            break;
                        case "+=":
                            this.anweisung.Anweisungsparameter.Add(AnweisungsTypen.AppendVar);
                            zwischenspeicher = "";
                            break;
                            #endregion
                            case "Set":
							try
							{
								// Defers "Set" when followed by 'i' so that "Setindex" can match;
								// the same applies to "Append" and "Appendindex".
								if((buffer[coursor+1].Equals('i')))
								{
									continue;
								}
							}
							catch{}
							this.anweisung = new Anweisung();
							this.anweisung.AnweisungsTyp = AnweisungsTypen.Set;
							zwischenspeicher = "";
							break;
							case "Setindex":
							this.anweisung = new Anweisung();
							this.anweisung.AnweisungsTyp = AnweisungsTypen.SetIndex;
							zwischenspeicher = "";
							break;
							case "TrueFalse":
							this.anweisung = new Anweisung();
							this.anweisung.AnweisungsTyp = AnweisungsTypen.Wahr_Falsch_setzten;
							this.coursor++;
							zwischenspeicher = "";
							break;
							case "Appendindex":
							this.anweisung = new Anweisung();
							this.anweisung.AnweisungsTyp = AnweisungsTypen.AppendIndex;
							zwischenspeicher = "";
							break;
							case "Append":
							try
							{
								if((buffer[coursor+1].Equals('i')))
								{
									continue;
								}
							}
							catch{}
							this.anweisung = new Anweisung();
							this.anweisung.AnweisungsTyp = AnweisungsTypen.Append;
							zwischenspeicher = "";
							break;
							case "Write":
							this.anweisung = new Anweisung();
							this.anweisung.AnweisungsTyp = AnweisungsTypen.Write;
							zwischenspeicher = "";
							break;
							case "Math":
							this.anweisung = new Anweisung();
							this.anweisung.AnweisungsTyp = AnweisungsTypen.Math;
							this.coursor++;
							string mathausdruck = "";
							zwischenspeicher = "";
							do
							{
								this.coursor++;
								zwischenspeicher = zwischenspeicher + buffer[coursor];
								if(zwischenspeicher == "Index")
								{
									zwischenspeicher = "";
									symbol = this.CreateParameterIndex().ToString();
									symbol += "#";
									mathausdruck += symbol;
									zwischenspeicher = "";
								}
								else if (zwischenspeicher == "\"")
								{
									mathausdruck = mathausdruck +"'"+this.CreateParameterString()+"'";
									zwischenspeicher = "";
								}
								else if(zwischenspeicher == "+")
								{
									mathausdruck += zwischenspeicher;
									mathausdruck += "#";
									zwischenspeicher = "";
								}
								else if(zwischenspeicher == "-")
								{
									mathausdruck += zwischenspeicher;
									mathausdruck += "#";
									zwischenspeicher = "";
								}
								else if(zwischenspeicher == "*")
								{
									mathausdruck += zwischenspeicher;
									mathausdruck += "#";
									zwischenspeicher = "";
								}
								else if(zwischenspeicher == "/")
								{
									mathausdruck += zwischenspeicher;
									mathausdruck += "#";
									zwischenspeicher = "";
								}
							}
							while(!zwischenspeicher.Equals(")"));
							this.anweisung.Anweisungsparameter.Add(mathausdruck);
							// A Math statement is filed immediately, so it needs no trailing ';'.
							this.AddAnweisung();
							break;
							case "Namesplit":
							this.anweisung = new Anweisung();
							this.anweisung.AnweisungsTyp = AnweisungsTypen.NameSplit;
							zwischenspeicher = "";
							break;
							case "Telefonnummer":
							this.anweisung = new Anweisung();
							this.anweisung.AnweisungsTyp = AnweisungsTypen.Telefonnummer;
							zwischenspeicher = "";
							break;
							case "for":
							this.anweisung = new Anweisung();
							this.anweisung.AnweisungsTyp = AnweisungsTypen.For;
							zwischenspeicher = "";
							int z1 = 0;
							do
							{
								this.coursor++;
								zwischenspeicher = zwischenspeicher + buffer[coursor];
								//Der ( muss JEDE FALL raus wegen int.Parse()
								if(zwischenspeicher == "(" || zwischenspeicher == ";")
								{
									zwischenspeicher = "";
								}
								if(buffer.Length > (coursor + 1))
								{
									if((buffer[coursor + 1] == ';')|| (buffer[coursor + 1] == ')'))
									{
										//Index muss immer vorhanden sein
										if(z1==0)
										{
											// Both index parts must be plain integers, otherwise
											// int.Parse throws.
											this.anweisung.Anweisungsparameter.Add(int.Parse(zwischenspeicher));
											this.anweisung.Symbole.Add(Symbole.Index);
											zwischenspeicher = "";
										}
										else if(z1==1)
										{
											if(zwischenspeicher=="==")
											{
												this.anweisung.Anweisungsparameter.Add(Operatoren.Equal);
												this.anweisung.Symbole.Add(Symbole.Operator);
												zwischenspeicher = "";
											}
											else if(zwischenspeicher=="!=")
											{
												this.anweisung.Anweisungsparameter.Add(Operatoren.NotEqual);
												this.anweisung.Symbole.Add(Symbole.Operator);
												zwischenspeicher = "";
											}
											else if(zwischenspeicher=="<=")
											{
												this.anweisung.Anweisungsparameter.Add(Operatoren.LessOrEqualTo);
												this.anweisung.Symbole.Add(Symbole.Operator);
												zwischenspeicher = "";
											}
											else if(zwischenspeicher==">=")
											{
												this.anweisung.Anweisungsparameter.Add(Operatoren.GraterOrEqualTo);
												this.anweisung.Symbole.Add(Symbole.Operator);
												zwischenspeicher = "";
											}
											else if(zwischenspeicher==">")
											{
												this.anweisung.Anweisungsparameter.Add(Operatoren.GreaterThen);
												this.anweisung.Symbole.Add(Symbole.Operator);
												zwischenspeicher = "";
											}
											else if(zwischenspeicher=="<")
											{
												this.anweisung.Anweisungsparameter.Add(Operatoren.LessThen);
												this.anweisung.Symbole.Add(Symbole.Operator);
												zwischenspeicher = "";
											}
										
										}
										else if(z1==2)
										{
											this.anweisung.Anweisungsparameter.Add(int.Parse(zwischenspeicher));
											this.anweisung.Symbole.Add(Symbole.Index);
											zwischenspeicher = "";
										}
										else if(z1==3)
										{
											if(zwischenspeicher == "++")
											{
												this.anweisung.Anweisungsparameter.Add(Operatoren.Incremten);
											}
											else if(zwischenspeicher == "--")
											{
												this.anweisung.Anweisungsparameter.Add(Operatoren.Decrement);
											}
											
											// The operator symbol is added even when the step is
											// neither "++" nor "--", so Symbole can hold one more
											// entry than Anweisungsparameter.
											this.anweisung.Symbole.Add(Symbole.Operator);
											zwischenspeicher = "";
										}
										
										z1++;
									}
								}
							}
							while(!zwischenspeicher.Equals(")"));
							this.AddAnweisung();
							break;
							case "Allocationfromdatabase":
							this.anweisung = new Anweisung();
							this.anweisung.AnweisungsTyp = AnweisungsTypen.AllocationFromDatabase;
							this.coursor++;
							zwischenspeicher = "";
							do
							{
								this.coursor++;
								if((this.coursor + 1)> this.buffer.Length)
								{
									this.anweisung.Anweisungsparameter.Add(zwischenspeicher);
									break;
								}
								if(buffer[coursor] == ')')
								{
									this.anweisung.Anweisungsparameter.Add(zwischenspeicher);
									break;
								}
								zwischenspeicher = zwischenspeicher +buffer[coursor];
								if(buffer[coursor+1] == ',')
								{
									this.anweisung.Anweisungsparameter.Add(zwischenspeicher);
									zwischenspeicher = "";
									this.coursor++;
								}
							}
							while(!zwischenspeicher.Equals(")"));
							zwischenspeicher = "";
							break;
							case ";":
							this.AddAnweisung();
							zwischenspeicher = "";
							break;
							case "(":
							// A loop head is only created when an if or elseif was directly
							// followed by '('; other parentheses only set bit 0.
							if((this.neueschleife && this.neuerschleifenkopf) ||
								(this.neueelseschleife && this.neuerelseschleifenkopf))
							{
								this.schleifenkopf = new Schleifenkopf();
							}
							zwischenspeicher = "";
							this.SetBit(1,0);
							break;
							case ")":
							// Closing ')' of a loop head attaches the head to its if or elseif;
							// any other ')' ends the current statement.
							if(this.neuerschleifenkopf)
							{
								//Der Schleifenkopf muss noch der Schleife zugewiesen werden. 
								this.schleife.schleifenkopf = this.schleifenkopf;
								this.neuerschleifenkopf = false;
							}
							else if(this.neuerelseschleifenkopf)
							{
								this.elseschleife.schleifenkopf = this.schleifenkopf;
								this.neuerelseschleifenkopf = false;
							}
							else
							{
								this.AddAnweisung();
							}
							zwischenspeicher = "";
							this.SetBit(1,4);
							break;
							case "Index":
							//Indexnummer in der Tabelle die im Transferskript genutzt wird.
							//<Index> z.b. Index[17] 
							if(this.neuerschleifenkopf || this.neuerelseschleifenkopf)
							{
								this.schleifenkopf.Parameter.Add(this.CreateParameterIndex());
								this.schleifenkopf.Symbole.Add(Symbole.Index);
							}
							else
							{
								this.anweisung.Anweisungsparameter.Add(this.CreateParameterIndex());
								this.anweisung.Symbole.Add(Symbole.Index);
								this.SetBit(1,1);
							}
							zwischenspeicher = "";
							break;
							case "{":
							// An else or elseif block belongs to the level of its if, so its
							// braces do not change the nesting level.
							if(!(this.neueelseschleife))
							{
								this.ebene++;
							}
							zwischenspeicher = "";
							break;
							case "}":
							this.AddSchleife();
							if(!(this.neueelseschleife))
							{
								this.ebene--;
							}
							zwischenspeicher = "";
							break;
							case "==":
							// "==" goes to the loop head only while an if or elseif condition is
							// open; this relies on schleifenkopf having been
							// created.
							if(this.neuerschleifenkopf || this.neuerelseschleifenkopf)
							{
								this.schleifenkopf.Parameter.Add(Operatoren.Equal);
								this.schleifenkopf.Symbole.Add(Symbole.Operator);
							}
							else
							{
								this.anweisung.Anweisungsparameter.Add(Operatoren.Equal);
								this.anweisung.Symbole.Add(Symbole.Operator);
								this.SetBit(1,2);
							}
							zwischenspeicher = "";
							break;
							case "!=":
							if(this.neuerschleifenkopf || this.neuerelseschleifenkopf)
							{
								this.schleifenkopf.Parameter.Add(Operatoren.NotEqual);
								this.schleifenkopf.Symbole.Add(Symbole.Operator);
							}
							else
							{
								this.anweisung.Anweisungsparameter.Add(Operatoren.NotEqual);
								this.anweisung.Symbole.Add(Symbole.Operator);
								this.SetBit(1,2);
							}
							zwischenspeicher = "";
							break;
							case "<=":
							if(this.neuerschleifenkopf || this.neuerelseschleifenkopf)
							{
								this.schleifenkopf.Parameter.Add(Operatoren.LessOrEqualTo);
								this.schleifenkopf.Symbole.Add(Symbole.Operator);
							}
							else
							{
								this.anweisung.Anweisungsparameter.Add(Operatoren.LessOrEqualTo);
								this.anweisung.Symbole.Add(Symbole.Operator);
								this.SetBit(1,2);
							}
							zwischenspeicher = "";
							break;
							case ">=":
							if(this.neuerschleifenkopf || this.neuerelseschleifenkopf)
							{
								this.schleifenkopf.Parameter.Add(Operatoren.GraterOrEqualTo);
								this.schleifenkopf.Symbole.Add(Symbole.Operator);
							}
							else
							{
								this.anweisung.Anweisungsparameter.Add(Operatoren.GraterOrEqualTo);
								this.anweisung.Symbole.Add(Symbole.Operator);
								this.SetBit(1,2);
							}
							zwischenspeicher = "";
							break;
							case ">":
							// Defers '>' and '<' when followed by '=' so that ">=" and "<=" match.
							// A '>' or '<' at the very end of the line throws here.
							if(this.buffer[coursor+1].Equals('='))
							{
								continue;
							}
							if(this.neuerschleifenkopf || this.neuerelseschleifenkopf)
							{
								this.schleifenkopf.Parameter.Add(Operatoren.GreaterThen);
								this.schleifenkopf.Symbole.Add(Symbole.Operator);
							}
							else
							{
								this.anweisung.Anweisungsparameter.Add(Operatoren.GreaterThen);
								this.anweisung.Symbole.Add(Symbole.Operator);
								this.SetBit(1,2);
							}
							zwischenspeicher = "";
							break;
							case "<":
							if(this.buffer[coursor+1].Equals('='))
							{
								continue;
							}
							if(this.neuerschleifenkopf || this.neuerelseschleifenkopf)
							{
								this.schleifenkopf.Parameter.Add(Operatoren.LessThen);
								this.schleifenkopf.Symbole.Add(Symbole.Operator);
							}
							else
							{
								this.anweisung.Anweisungsparameter.Add(Operatoren.LessThen);
								this.anweisung.Symbole.Add(Symbole.Operator);
								this.SetBit(1,2);
							}
							zwischenspeicher = "";
							break;
							case "\"":
							if((this.neuerschleifenkopf)|| (this.neuerelseschleifenkopf))
							{
								this.schleifenkopf.Parameter.Add(CreateParameterString());
								this.schleifenkopf.Symbole.Add(Symbole.Eingabe);
							}
							else
							{
								this.anweisung.Anweisungsparameter.Add(this.CreateParameterString());
								this.SetBit(1,3);//Entspricht "
								this.anweisung.Symbole.Add(Symbole.Eingabe);
							}
							zwischenspeicher = "";
							break;
							case "&&":
							this.CreateVerknüpfung(zwischenspeicher);
							zwischenspeicher = "";
							break;
							case "||":
							this.CreateVerknüpfung(zwischenspeicher);			
							zwischenspeicher = "";
							break;
							case "Length":
							this.anweisung = new Anweisung();
							this.anweisung.AnweisungsTyp = AnweisungsTypen.Length;
							zwischenspeicher = "";
							do
							{
								this.coursor++;
								if(coursor >= this.buffer.Length)
								{
									break;
								}
								zwischenspeicher = zwischenspeicher +this.buffer[coursor];
								if(zwischenspeicher == "(")
								{
									zwischenspeicher = "";
									debug_code_zwischen = "";
								}
								else if(zwischenspeicher == "Index")
								{
									zwischenspeicher = "";
									debug_code_zwischen = "";
									this.anweisung.Anweisungsparameter.Add(this.CreateParameterIndex());
									this.anweisung.Symbole.Add(Symbole.Index);
								}
								else if(zwischenspeicher == "\"")
								{
									this.anweisung.Anweisungsparameter.Add(this.CreateParameterString());
									zwischenspeicher = "";
									debug_code_zwischen = "";
									this.anweisung.Symbole.Add(Symbole.Eingabe);
								}
							}
							while(!zwischenspeicher.Equals(")"));
							zwischenspeicher = "";
							debug_code_zwischen = "";
							// Length is always added to the current loop head, so it is only valid
							// inside an if or elseif condition; otherwise schleifenkopf is null
							// and the exception handler reports it.
							this.schleifenkopf.Parameter.Add(this.anweisung);
							this.schleifenkopf.Symbole.Add(Symbole.Anweisung);
							break;
							case "Counter":
							if(this.neueschleife || this.neueelseschleife)
							{
								this.anweisung = new Anweisung();
								this.anweisung.AnweisungsTyp = AnweisungsTypen.Counter;
								this.schleifenkopf.Parameter.Add(this.anweisung);
								this.schleifenkopf.Symbole.Add(Symbole.Anweisung);
							}
							//Fortfahren auf einen Zeichen hinter dem ")"
							this.coursor+=2;
							zwischenspeicher="";
							break;
							case ",":
							anzahl_opertoren_pro_line++;
							// Up to three commas per line set bits 18 to 20 in order; further
							// commas set nothing.
							if(anzahl_opertoren_pro_line == 1)
							{
								this.SetBit(1,18);
							}
							else if(anzahl_opertoren_pro_line == 2)
							{
								this.SetBit(1,19);
							}
							else if(anzahl_opertoren_pro_line == 3)
							{
								this.SetBit(1,20);
							}
							zwischenspeicher = "";
							break;
							default:
							#region .Name, .Len für Parameter
							// A '.' starts a special type such as .Name, read up to ')' or ',';
							// inside a loop head it is stored as input, otherwise as an operator
							// parameter and bit 3 is set.
							if(this.buffer[coursor]=='.')
							{
								if((this.neueschleife && this.neuerschleifenkopf) ||
									(this.neueelseschleife && this.neuerelseschleifenkopf))
								{
									this.schleifenkopf.Parameter.Add(this.CreateSpezialTyp());
									this.schleifenkopf.Symbole.Add(Symbole.Eingabe);
								}
								else
								{
									this.anweisung.Anweisungsparameter.Add(this.CreateSpezialTyp());
									this.anweisung.Symbole.Add(Symbole.Operator);
									this.SetBit(1,3);
								}
								zwischenspeicher = "";				
							}
							#endregion
							break;
						}
						
					}
					catch(System.Exception ex)
					{
						// Any exception is reported, compilerfehler is set and translation ends
						// at the current line, which Fehlerzeile then reports.
						ZephirEvents.Notification(ex);
						this.compilerfehler = true;
						return;
					}
				}
				aktline++;
			}
			// Files a statement left open without ';' and the last function of the script.
			this.AddAnweisung();
			this.UpdateObject();
		}
		/// <summary>
		/// Setzt alle Objekte wieder zurück.
		/// </summary>
		private void Reset()
		{
			this.elseschleife = null;
			this.schleife = null;
			this.schleifenkopf = null;
			this.neueelseschleife = false;
			this.neueschleife = false;
			this.neuerschleifenkopf = false;
			this.neuerelseschleifenkopf = false;
			this.ebene = -1;
			this.anweisung = null;
		}
		private void UpdateObject()
		{
			//Mit dem CreateObject muss auch eine FeldZuordnung erstellt werden, diese muss im ImportSkript
			//im Array Feldzuordnung gespeichert werden.
	
			FeldZuordnung fz=null;
			if(this.funktion!=null)
			{
				// Loop state is reset whenever a function is filed, so ifs never span section
				// headers.
				this.Reset();			
				if(this.funktion.Startflag == 0)
				{
					bool changed = true;
					/* test, ob dieses ziel-Feld schon drin steht */
					for(int i=0;i<this.skript.Feldzuordnung.Count;i++)
					{
						fz = (FeldZuordnung)this.skript.Feldzuordnung[i];
						// Target names compare case-insensitively, so each target field gets only
						// one field mapping.
						if(feldname.ToUpper() == fz.Zielfeldnamen.ToUpper())
							changed = false;
					}
					/* FeldZuordnung erstellen, wenn das Zielfeld noch nicht vorhanden ist. */
					if(changed)
					{
						fz = new FeldZuordnung();
						fz.Zielfeldnamen = Basis.FieldFormatter(feldname);
						fz.Quellfeldindex = -1;
						this.skript.Feldzuordnung.Add(fz);
					}

					/* Funktionsauflistung hinzufügen */
							
					ArrayList Auflistung = null;
					// The key is checked and looked up in formatted form.
					if(skript.Funktion.ContainsKey(Basis.FieldFormatter(feldname))) 
					{
						Auflistung = (ArrayList)skript.Funktion[Basis.FieldFormatter(feldname)];
						Auflistung.Add(funktion);
					}
					else 
					{
						Auflistung = new ArrayList();
						Auflistung.Add(funktion);
						skript.Funktion.Add(Basis.FieldFormatter(feldname),Auflistung);
					}

				}
				else if(funktion.Startflag == Art.Nach_Speicherung)
				{
					// Functions that run after saving are collected in FunktionNachTransfer;
					// Vor_Speicherung functions are not added to any collection here.
					skript.FunktionNachTransfer.Add(funktion);
				}
				else if(funktion.Startflag == Art.Vor_Transfer)
				{
					skript.FunktionVorTransfer.Add(funktion);
				}
			}
		}
		private void AddSchleife()
		{
			if((this.schleife != null)|| (this.elseschleife != null))
			{   //Diese Prüfung ist nötig sonst kommt es bei der internen Datenverarbeitung im Programm
				//zu Null Referenzfehlern.
				//Wenn eine Schleife leer ist wird eine NullReferenz Exception auschgelößt.
				if(this.neueschleife)
				{
					// An if is added to the function when its block closes; an else or elseif is
					// attached to the current if, which must still be set.
					this.funktion.Schleifen.Add(this.schleife);
					this.neueschleife = false;
				}
				else if(this.neueelseschleife)
				{
					this.schleife.Sonderschleifen.Add(this.elseschleife);
					this.neueelseschleife = false;
					this.elseschleife = null;
				}
			}	
		}
		private void AddAnweisung()
		{
			//auf die letzte Anweisung folgt ein ";"
			if(this.anweisung != null)
			{
				// The statement goes to the innermost open branch, the if before the else, and
				// otherwise to the function itself; only one branch level is tracked.
				if(this.neueschleife)
				{
					this.schleife.Anweisungen.Add(this.anweisung);
				}
				else if(this.neueelseschleife)
				{
					this.elseschleife.Anweisungen.Add(this.anweisung);
				}
				else
				{
					this.funktion.Anweisungen.Add(this.anweisung);
				}
				this.anweisung = null;
			}

		}
		/// <summary>
		/// And(&&) und Or(||) Operator wird dem Schleifenkopf hinzugefügt wenn
		/// eine Schleife und ein Schleifenkopf vorhanden sind.
		/// </summary>
		/// <param name="symbol"></param>
		private void CreateVerknüpfung(string symbol)
		{
			// && and || are only recorded while an if and its loop head exist; elsewhere they are
			// silently dropped.
			if(this.schleife != null && this.schleifenkopf != null)
			{
				this.schleifenkopf.Parameter.Add(symbol);
				this.schleifenkopf.Symbole.Add(Symbole.Verknüpfung);
			}
		}
	}
}
