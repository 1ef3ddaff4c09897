/*
 * Interprets parsed formula functions against one row of a two-dimensional string table and turns
 * them into a text result, a result count and a loop status for the caller. Start walks the
 * function list: for each function it tests its conditional blocks through Bedingung_Auswerten and
 * their else branches, then runs its plain statements. Every statement goes through the
 * FunktionAuswertung dispatcher into table lookups, text building, arithmetic, file reads,
 * mapping-file reads and writes, or a database query written to a text file. All handlers share
 * the fields result and result_ergebnisse, so a later statement overwrites or extends what an
 * earlier one left there. The caller sets the table, row index, row id and connection before
 * Start, and calls Close after a section so the mapping-file writers opened by Write statements
 * are closed.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Collections.Generic;

using DatabaseLibrary;

using Benutzerimport.Base;

namespace Benutzerimport.Compiler
{
    /// <summary>
    /// Zusammenfassung für Auswerten.
    /// </summary>
    public class Auswerten
    {
        /// <summary>
        /// Shared text result. Every statement handler reads or replaces it, and Start trims it and
        /// maps it to the status. Dateioperation and Zuordnung put the value "NULL" here to signal
        /// that nothing was found.
        /// </summary>
        string result = "";
        /// <summary>
        /// Result count. Most handlers set it to 1, a mapping lookup with several hits sets the hit
        /// count, a failed file read sets 0 and an unknown NameSplit part sets -1. Start also uses
        /// it to decide whether an else branch produced anything.
        /// </summary>
        int result_ergebnisse = 0;
		
		//Array List, der alle Ergebnisse hält
		System.Collections.ArrayList Funktions_Results = new ArrayList();

		/// <summary>
		/// Cache of mapping files already read, keyed by file name, holding each file's key table
		/// so later lookups in the same section skip the file; Close sets it back to null.
		/// </summary>
		SortedList gelesene_zuordnungen;		
		SortedList geschriebene_zuordnungen;	//wird nur einmal innerhalb einer XML-Section angelegt
		/// <summary>
		/// Most recently used mapping-file writer; Close treats a non-null value as the sign that
		/// at least one file was written since the last Close.
		/// </summary>
		Base.Zuordnung writer;
		/// <summary>
		/// Most recently opened mapping-file reader; it is only set when a file is loaded for the
		/// first time, and Close calls LesenSchließen on it once more.
		/// </summary>
		Base.Zuordnung reader;
		
		//enthält alle Zuordnungsdateien die in einer XML-Section bearbeitet wurden.
		//wird benötigt um die Section korrekt zu schließen.
		System.Collections.ArrayList Cache;

		/// <summary>
		/// Statement list used by ForSchleife, which runs its entries from index 1 onward as the
		/// loop body and leaves entry 0 out.
		/// </summary>
		System.Collections.ArrayList anweisung;

		/// <summary>
		/// Property, welches vom Aufrufer mit den Daten aus Excel o.ä. gefüllt wird.
		/// </summary>
		public string[,] Liste
		{
			// The table is indexed as [row, column]; every column index in a formula selects a
			// column of the row chosen through Satznummer.
			set
			{
				list = value;
			}
		}
		private string[,] list;

		/// <summary>
		/// Row of list that every index lookup reads; NameSplit also compares it with
		/// altDatensatzid to notice that a new row has started.
		/// </summary>
		int Datensatzidx;
		public int Satznummer
		{
			set
			{
				Datensatzidx = value;
			}
		}

		/// <summary>
		/// Id stored as the value when a Write statement adds the current cell to a mapping file.
		/// </summary>
		int Datensatzid;
		public int Satzid
		{
			set
			{
				Datensatzid = value;
			}
		}

		/// <summary>
		/// Also read by the catch block in Start to report which function's Startflag was active
		/// when an exception ended the run.
		/// </summary>
		private Funktion funktion;
		//Funktion, die gerade bearbeitet wird

		private int counter;
		//Zähler für die Anzahl der bearbeitenden EA-Datensätze

		public int Counter
		{
			get
			{
				return counter;
			}
			set
			{
				counter = value;
			}
		}

		/// <summary>
		/// After Start this holds only the last function's result; non-empty results of earlier
		/// functions have been moved into Ergebnisse.
		/// </summary>
		public string Ergebnis
		{
			get
			{
				return result;
			}
		}

		public int Ergebnisanzahl
		{
			get
			{
				return result_ergebnisse;
			}
		}

		/// <summary>
		/// Returns the list object itself, which Start clears at its beginning, so a caller that
		/// keeps the reference sees it emptied on the next run.
		/// </summary>
		public ArrayList Ergebnisse
		{
			get
			{
				return Funktions_Results;
			}
		}

		public Funktion Funktion
		{
			set
			{
				funktion = value;
			}

			get
			{
				return funktion;
			}
		}

		/// <summary>
		/// Type of the last statement dispatched, including statements run inside conditions and
		/// loop bodies, so after Start it reflects whatever ran last rather than the last top-level
		/// statement.
		/// </summary>
		private AnweisungsTypen anweisungstyp = AnweisungsTypen.None;
		public AnweisungsTypen AnweisungsTyp
		{
			get
			{
				return anweisungstyp;
			}
		}

		//wird zur Schleifensteuerung der XML-Sections verwendet
		private int StatusFlag = 1;
		/// <summary>
		/// Besides -1, 0 and 1 set by Start, a value of -2 means an exception ended Start;
		/// ExeptionMessage and Funktionsaufruf then describe it.
		/// </summary>
		public int Status
		{
			get
			{
				return StatusFlag;
			}
			set
			{
				StatusFlag = value;
			}
		}

		private int spalte = -1;
		public int Spalte
		{
			get
			{
				return spalte;
			}
		}

		private Base.ImportTyp importtyp;

		public Base.ImportTyp Importtyp
		{
			set
			{
				importtyp = value;
			}
		}
		/// <summary>
		/// Used only by the AllocationFromDatabase statement to run its query.
		/// </summary>
		private DB_Connection dbConn;
		public DB_Connection Connection
		{
			set
			{
				dbConn = value;
			}
		}

		private String exeption_message="";
		public String ExeptionMessage
		{
			get
			{
				return exeption_message;
			}
		}
		/// <summary>
		/// Holds, as text, the Startflag of the function that was being processed when Start caught
		/// an exception.
		/// </summary>
		private String funktionsaufruf="";
		public String Funktionsaufruf
		{
			get
			{
				return funktionsaufruf;
			}
		}
		/// <summary>
		/// Starts at -1 so that the first NameSplit call always splits the name, as long as the row
		/// index is not -1 as well.
		/// </summary>
		private int altDatensatzid=-1;

		/// <summary>
		///	Beginnt die Auswertung der Formelbausteine, die vom Parser
		///	erstellt wurden.
		///		Value-Flag-Forumulierung für den StatusFlag
		///		-1 break
		///		 0 continue
		///		 1 ok
		/// </summary>
		public void Start(System.Collections.ArrayList Funktionsliste)
		{
			try
			{
                // All outputs are reset first, so nothing from the previous record survives into
                // this run.
                result = "";
				// With an empty function list the loop body never runs and the status stays -1,
				// the same value as for Break.
				StatusFlag = -1;
				result_ergebnisse = 0;  //Anzahl der Ergebnisse auf 0 setzen.
				Funktions_Results.Clear();
				for(int i = 0;i<Funktionsliste.Count;i++)
				{
					//Vorbereitung
					funktion = (Funktion)Funktionsliste[i];

					//1. Schleifen auswerten
					if(funktion.Schleifen.Count>0)
					{
						// Each conditional block is tested on its own: a true head runs its body,
						// and a false head falls through to its else branches.
						for(int j = 0;j<funktion.Schleifen.Count;j++)
						{
                            Schleife s = (Schleife)funktion.Schleifen[j];
							if(Bedingung_Auswerten(s.schleifenkopf))
							{
								FunktionAuswertung(s.Anweisungen);
							}
							else
							{
								if(s.Sonderschleifen.Count > 0)
								{
									//Sonderschleife ist vorhanden
									int ergebnisse_vorher = result_ergebnisse;
									// The count is cleared so that the check after each else
									// branch sees only what that branch produced.
									result_ergebnisse = 0;
									for(int w = 0;w<s.Sonderschleifen.Count;w++)
									{
                                        Schleife Sonderschleife = (Schleife)s.Sonderschleifen[w];
										if(Sonderschleife.schleifenkopf != null)
										{
											//z.B else-Fall mit Bedingung wird verwendet
											if(Bedingung_Auswerten(Sonderschleife.schleifenkopf))
											{
												FunktionAuswertung(Sonderschleife.Anweisungen);
											}
										}
										else
										{
											//Standard else-Fall
											FunktionAuswertung(Sonderschleife.Anweisungen);
										}
										// Once a branch has produced a result, the other else
										// branches are skipped. The count is cleared before the
										// search and restored if no branch produced a result.
										if(result_ergebnisse>0)
										{
											break;
										}
									}
									if(result_ergebnisse == 0)
									{
										result_ergebnisse = ergebnisse_vorher;
									}
								}
							}
						}
					}

					//2. einfache Befehle auswerten
					if(funktion.Anweisungen.Count > 0)
					{
						// Plain statements run after all conditional blocks, so they can overwrite
						// or extend what a block left in result.
						FunktionAuswertung(funktion.Anweisungen);
					}

					// A null result stays null; any other result loses leading and trailing white
					// space, including a line break appended by a "1" flag on the last statement.
					result = ((result!=null)?result.Trim():null);
					// For every function but the last, a non-empty result is moved into Ergebnisse
					// and cleared, while the last function's result stays in result and is
					// reported by Ergebnis. Example: three functions yielding "A", "B" and "C"
					// leave Ergebnisse as A, B and Ergebnis as C. The counter is raised here, but
					// the next handler may set it back to 1.
					if(i+1<Funktionsliste.Count && result!=null && result!="")
					{
						result_ergebnisse++;
						Ergebnisse.Add(result);
						result = "";
					}
					// A null result with more than one counted result is turned into "1", which
					// the mapping below reports as status 1.
					if(result==null && result_ergebnisse>1)
					{
						result = "1";
					}

					// Null, "NULL" and "Continue" give status 0, "Break" gives -1 and any other
					// text gives 1, so a failed file read or mapping lookup means continue. The
					// status is recomputed for each function, so only the last one counts unless
					// the loop stops early.
					if(result==null || result=="NULL" || result == "Continue")
					{
						StatusFlag = 0;
					}
					else if(result=="Break")
					{
						StatusFlag = -1;
					}
					else
					{
						StatusFlag = 1;
					}
					// Only a function whose Startflag is Vor_Transfer stops the remaining
					// functions on Break; for other start flags the loop goes on and the next
					// function recomputes the status.
					if(funktion.Startflag == Base.Art.Vor_Transfer && StatusFlag == -1)
					{
						break;	
					}
				}//Funktionsschleife
			}
			catch(Exception e)
			{
                // The exception ends the whole run: the remaining functions are not evaluated and
                // the status becomes -2.
                exeption_message = e.Message;
                funktionsaufruf = funktion.Startflag.ToString();
                StatusFlag = -2;
			}
		}
        /// <summary>
        /// Wird aufgerufen, wenn keine Funktion vorhanden ist.
        /// </summary>
        public void KeineFunktion(int index)
        {
            // The cell of the current row at the given column is passed through unchanged, with
            // status 1 and count 1 even when the cell is empty.
            StatusFlag = 1;
            result = list[Datensatzidx, index];
            result_ergebnisse = 1;
		}

		bool forschleife = false;//Falls diese auf true gesetzt wird, wird die FOR-Schleife unterbrochen.

        /// <summary>
        /// Liste an Anweisungen abarbeiten.
        /// </summary>
		private void FunktionAuswertung(System.Collections.ArrayList anweisungen)
		{	
			// Reset at the start of every list. Once a For statement has run, the remaining
			// statements of the same list are skipped, because the loop ran its body from the
			// anweisung field.
			forschleife = false;
			for(int i =0;i<anweisungen.Count;i++)
			{
                if (!forschleife)
                {
                    FunktionAuswertung((Anweisung)anweisungen[i]);
                }
			}
		}
        /// <summary>
        /// Interpretierung einer Funktion.
        /// </summary>
		private void FunktionAuswertung(Anweisung anweisung)
		{
            // Recorded before the switch, so AnweisungsTyp reflects this statement even if its
            // handler throws.
            anweisungstyp = anweisung.AnweisungsTyp;
			
			switch(anweisung.AnweisungsTyp)
			{
				case AnweisungsTypen.Break:
					//Schleifen, Funktion etc. sollen abgebrochen werden.
					result = "Break";
					result_ergebnisse = 1;
					break;
				case AnweisungsTypen.Continue:
					result = "Continue";
					result_ergebnisse = 1;
					break;
				case AnweisungsTypen.Counter:
					// The value is whatever was last set through the Counter property; the
					// statement reports it as text.
					result = counter.ToString();
					result_ergebnisse = 1;
					break;
                case AnweisungsTypen.Write:
                    // Parameter 0 is a column index stored as an int and parameter 1 the
                    // mapping-file name. The current cell becomes the key and the row id the
                    // value, and the cell text becomes the result.
                    Zuordnung(Datensatzid, Zuordnungsoperation.Schreiben, list[Datensatzidx, (int)anweisung.Anweisungsparameter[0]], anweisung.Anweisungsparameter[1].ToString());
                    break;
				case AnweisungsTypen.SetIndex:
					// Here the column index arrives as text and is parsed. A second parameter of
					// "1" appends a line break: column 2 holding "Kunde" with flag "1" yields
					// "Kunde\r\n", which Start trims off again if it ends the last function's
					// result.
					result = list[Datensatzidx, int.Parse(anweisung.Anweisungsparameter[0].ToString())];
					if(anweisung.Anweisungsparameter[1].ToString() == "1")
					{
						result+="\r\n";
					}
					result_ergebnisse = 1;
					break;
				case AnweisungsTypen.AppendIndex:
					// Unlike SetIndex, this appends to whatever earlier statements left in result,
					// so SetIndex 1, Append " ", AppendIndex 2 builds two cells separated by a
					// space.
					result+=list[Datensatzidx, int.Parse(anweisung.Anweisungsparameter[0].ToString())];
					if(anweisung.Anweisungsparameter[1].ToString() == "1")
					{
						result+="\r\n";
					}
					result_ergebnisse = 1;
					break;
				case AnweisungsTypen.Set:
					result = anweisung.Anweisungsparameter[0].ToString();
					if(anweisung.Anweisungsparameter[1].ToString() == "1")
					{
						result+="\r\n";
					}
					result_ergebnisse = 1;
					break;
				case AnweisungsTypen.Wahr_Falsch_setzten:
					// Same as Set but without the line-break flag; the literal replaces the
					// result.
					result = anweisung.Anweisungsparameter[0].ToString();
					result_ergebnisse = 1;
					break;
				case AnweisungsTypen.Append:
					result+=anweisung.Anweisungsparameter[0].ToString();
					if(anweisung.Anweisungsparameter[1].ToString() == "1")
					{
						result+="\r\n";
					}
					result_ergebnisse = 1;
					break;
				// Two parameters mean a mapping-file lookup with a key and a file name; four mean
				// a file read with name, directory, extension and line number. Any other count
				// leaves result untouched.
				case AnweisungsTypen.Read:
					//Erst einmal prüfen, ob es ein Eingabe-Symbol oder ein Index-Symbol ist.
					if(anweisung.Anweisungsparameter.Count == 2)
					{
						string zwei;
						zwei = null;
						// With a symbol other than Eingabe or Index the key stays null and no
						// lookup happens.
						if((Symbole)anweisung.Symbole[0] == Symbole.Eingabe)
						{
							zwei = anweisung.Anweisungsparameter[0].ToString();
						}
						else if((Symbole)anweisung.Symbole[0] == Symbole.Index) //Eingabe-Symbol wird mittels Index aufgelöst
						{
							zwei = list[Datensatzidx, (int)anweisung.Anweisungsparameter[0]];
						}

						if(zwei != null)
						{
							// Reading needs no row id, so 0 is passed; the lookup sets result and
							// count itself.
							Zuordnung(0, Zuordnungsoperation.Lesen, zwei, anweisung.Anweisungsparameter[1].ToString());
						}
					}
					else if(anweisung.Anweisungsparameter.Count == 4)
					{
							// The fourth parameter is the line number used to find the file by its
							// content, or -1 to build the path from directory, name and extension.
							Dateioperation(	anweisung.Anweisungsparameter[0].ToString(),anweisung.Anweisungsparameter[1].ToString(),
								anweisung.Anweisungsparameter[2].ToString(),int.Parse(anweisung.Anweisungsparameter[3].ToString()));
					}
					break;
				case AnweisungsTypen.Math:
					// The single parameter is the whole expression, with its tokens separated by
					// '#'.
					Mathe(anweisung.Anweisungsparameter[0].ToString());
					break;
				case AnweisungsTypen.NameSplit:
					NameSplit(anweisung.Anweisungsparameter);
					break;
				case AnweisungsTypen.Telefonnummer:
					Telefonnummer(anweisung.Anweisungsparameter);
					break;
				case AnweisungsTypen.Length:
					// The parameter is first resolved into text from literals and cells, and the
					// result is its length as text; for example "$[3]" with cell 3 holding
					// "Berlin" yields "6".
					result = LaengenPruefung(ZusammengesetzteZeichenkette(
						anweisung.Anweisungsparameter[0].ToString()));
					result_ergebnisse = 1;
					break;
				case AnweisungsTypen.For:
					// Parameters are start value, comparison, end value and step direction. The
					// body comes from the anweisung field, and forschleife then stops the rest of
					// the current list.
					ForSchleife((int)anweisung.Anweisungsparameter[0], 
						(Operatoren)anweisung.Anweisungsparameter[1],
						(int)anweisung.Anweisungsparameter[2],
						(Operatoren)anweisung.Anweisungsparameter[3]);
					forschleife = true;
					break;
				case AnweisungsTypen.AllocationFromDatabase:
					// The output goes into this fixed directory, into a file named after parameter
					// 0 with its double quotes removed, plus ".txt".
					String tempOrderFile = @"C:\Importtemp\";

					// Opened with append set to false, so an existing file of that name is
					// overwritten, and written in code page 1252. It is created outside the try
					// block, so a failure to open it leaves nothing to close.
					StreamWriter writer = new StreamWriter(
						tempOrderFile + anweisung.Anweisungsparameter[0].ToString().Trim('"')+".txt",false,Encoding.GetEncoding(1252));
					try {

					// Parameter 1 is the table, put in brackets by QuoteIdentifier. Each row
					// becomes one line: the value read under the name in parameter 2, an equals
					// sign, the first column as an integer, and a closing equals sign. A row with
					// 7 in the first column and "Vertrieb" under that name gives "Vertrieb=7=".
					using (DataReaderEx reader = dbConn.getResultReaderEx(
						"SELECT * FROM "+QuoteIdentifier(anweisung.Anweisungsparameter[1].ToString().Trim('"')))) {
						while (reader.Read()) {
							writer.WriteLine(
								reader.GetString(anweisung.Anweisungsparameter[2].ToString().Trim('"')) + "="
								+ reader.GetInt32(0) + "=");
                        }
					}

					} finally {
						// The writer is closed even when the query or a read throws.
						writer.Close();
					}

					// The query produces no text of its own, so result is cleared with a count of
					// 1; an empty result maps to status 1 in Start.
					result = "";
					result_ergebnisse = 1;
					break;
				case AnweisungsTypen.Var:
					// Parameters alternate a marker and a value: SetVar replaces the result,
					// AppendVar appends to it, and i++ skips past the value just used. Example:
					// SetVar "A", AppendVar "B" yields "AB".
					for(int i = 0;i<anweisung.Anweisungsparameter.Count;i++)
					{
						switch((AnweisungsTypen)anweisung.Anweisungsparameter[i])
						{
							case AnweisungsTypen.SetVar:
								result = anweisung.Anweisungsparameter[i+1].ToString();
								result_ergebnisse = 1;
								i++;
								break;
							case AnweisungsTypen.AppendVar:
								result += anweisung.Anweisungsparameter[i+1].ToString();
								result_ergebnisse = 1;
								i++;
								break;
						}
					}
					break;
				default:
					// Any statement type without its own case clears the result and counts one
					// result, so it ends as status 1 unless a later statement changes it.
					result="";
					result_ergebnisse = 1;
					break;
			}
		}

        /// <summary>
        /// Setzt jeden Teil eines Tabellennamens in eckige Klammern.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            // The name is split at every dot. Each part has surrounding brackets removed, inner
            // closing brackets doubled and new brackets added, so "dbo.Kunden" becomes
            // "[dbo].[Kunden]" and an already bracketed "[Kunden]" stays "[Kunden]".
            string[] teile = name.Split('.');
            for (int i = 0; i < teile.Length; i++)
            {
                teile[i] = "[" + teile[i].Trim('[', ']').Replace("]", "]]") + "]";
            }
            return String.Join(".", teile);
        }

        /// <summary>
        /// For-Schleife.
        /// </summary>
		private void ForSchleife(int start, Operatoren vergleich, int bis, Operatoren aktion)
		{
			// Collects the result after every body statement of every pass. This concatenation
			// replaces result at the end, so a loop that runs zero times leaves an empty result.
			string testresult = "";
			// The comparison and step direction select one of twelve plain for loops, and the
			// counter only decides how often the body runs, since body statements cannot see it.
			// For example, start 0, LessThen, end 3 and Incremten run the body three times; Equal
			// runs it once when start equals the end value and not at all otherwise. Any other
			// pairing runs nothing.
			switch(vergleich)
			{
				case Operatoren.GreaterThen:
					if(aktion == Operatoren.Decrement)
					{
						for(int i = start;i>bis;i--)
						{
							// Entry 0 of anweisung is skipped; the body starts at index 1.
							for(int cstart=1;cstart<anweisung.Count;cstart++)
							{
								FunktionAuswertung((Anweisung)anweisung[cstart]);
								// Because result is added after each statement, an Append in the
								// body contributes its growing text again on every pass. Two
								// passes of Append "a" on an empty result give "a" and then "aa",
								// so the loop yields "aaa".
								testresult+=result;
							}
						}
					}
					else if(aktion == Operatoren.Incremten)
					{
						for(int i = start;i>bis;i++)
						{
							for(int cstart=1;cstart<anweisung.Count;cstart++)
							{
								FunktionAuswertung((Anweisung)anweisung[cstart]);
								testresult+=result;
							}
						}
					}
					break;
				case Operatoren.LessThen:
					if(aktion == Operatoren.Decrement)
					{
						for(int i = start;i<bis;i--)
						{
							for(int cstart=1;cstart<anweisung.Count;cstart++)
							{
								FunktionAuswertung((Anweisung)anweisung[cstart]);
								testresult+=result;
							}
						}
					}
					else if(aktion == Operatoren.Incremten)
					{
						for(int i = start;i<bis;i++)
						{
							for(int cstart=1;cstart<anweisung.Count;cstart++)
							{
								FunktionAuswertung((Anweisung)anweisung[cstart]);
								testresult+=result;
							}
						}
					}
					break;
				case Operatoren.GraterOrEqualTo:
					if(aktion == Operatoren.Decrement)
					{
						for(int i = start;i>=bis;i--)
						{
							for(int cstart=1;cstart<anweisung.Count;cstart++)
							{
								FunktionAuswertung((Anweisung)anweisung[cstart]);
								testresult+=result;
							}
						}
					}
					else if(aktion == Operatoren.Incremten)
					{
						for(int i = start;i>=bis;i++)
						{
							for(int cstart=1;cstart<anweisung.Count;cstart++)
							{
								FunktionAuswertung((Anweisung)anweisung[cstart]);
								testresult+=result;
							}
						}
					}
					break;
				case Operatoren.LessOrEqualTo:
					if(aktion == Operatoren.Decrement)
					{
						for(int i = start;i<=bis;i--)
						{
							for(int cstart=1;cstart<anweisung.Count;cstart++)
							{
								FunktionAuswertung((Anweisung)anweisung[cstart]);
								testresult+=result;
							}
						}
					}
					else if(aktion == Operatoren.Incremten)
					{
						for(int i = start;i<=bis;i++)
						{
							for(int cstart=1;cstart<anweisung.Count;cstart++)
							{
								FunktionAuswertung((Anweisung)anweisung[cstart]);
								testresult+=result;
							}
						}
					}
					break;
				case Operatoren.Equal:
					if(aktion == Operatoren.Decrement)
					{
						for(int i = start;i==bis;i--)
						{
							for(int cstart=1;cstart<anweisung.Count;cstart++)
							{
								FunktionAuswertung((Anweisung)anweisung[cstart]);
								testresult+=result;
							}
						}
					}
					else if(aktion == Operatoren.Incremten)
					{
						for(int i = start;i==bis;i++)
						{
							for(int cstart=1;cstart<anweisung.Count;cstart++)
							{
								FunktionAuswertung((Anweisung)anweisung[cstart]);
								testresult+=result;
							}
						}
					}
					break;
				case Operatoren.NotEqual:
					if(aktion == Operatoren.Decrement)
					{
						for(int i = start;i!=bis;i--)
						{
							for(int cstart=1;cstart<anweisung.Count;cstart++)
							{
								FunktionAuswertung((Anweisung)anweisung[cstart]);
								testresult+=result;
							}
						}
					}
					else if(aktion == Operatoren.Incremten)
					{
						for(int i = start;i!=bis;i++)
						{
							for(int cstart=1;cstart<anweisung.Count;cstart++)
							{
								FunktionAuswertung((Anweisung)anweisung[cstart]);
								testresult+=result;
							}
						}
					}
					break;
			}
			result = testresult;
		}

		/// <summary>
		/// Maps the text of a chosen line to the path of the file containing it. It is filled once
		/// and kept for the lifetime of the object, since Close does not reset it.
		/// </summary>
		SortedList dateienliste = new SortedList();
        /// <summary>
        /// Erstellt die Liste, die zu dem Inhalt der angegebenen Zeile die zugehörige Datei liefert.
        /// </summary>
        private void DatenListFüllen(int Zeilennummer)
        {
            StreamReader reader = null;
            String s = "";

            //Suchalgorythmus:
            int counter = 0;
            // The index is only built while it is empty, so later calls with another line number
            // reuse the first index.
            if (dateienliste.Count == 0)
            {
                for (int i = 0; i < files.Length; i++)
                {
                    // Each file is read only up to the wanted line, using code page 850. The local
                    // counter shadows the field of the same name, so the Counter property is not
                    // affected.
                    if (File.Exists(files[i].ToString()))
                    {
                        counter = 0;
                        s = "";
                        reader = new StreamReader(files[i].ToString(), System.Text.Encoding.GetEncoding(850));

                        while (s != null)
                        {
                            s = reader.ReadLine();
                            if (s == null)
                            {
                                break; //Dateiende
                            }
                            // The line at the zero-based position Zeilennummer becomes the key.
                            // Empty lines and files with fewer lines are skipped, and when two
                            // files share a key the first one listed wins. With 0, a file whose
                            // first line is "Kunde" is stored under "Kunde".
                            if (counter == Zeilennummer)
                            {
                                if (s != "")
                                {
                                    if (!dateienliste.ContainsKey(s)) //Auf Duplikate prüfen.
                                    {
                                        dateienliste.Add(s, files[i].ToString());
                                    }
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            counter++;
                        }
                        reader.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Filled from the directory given in the first indexed read and then kept; while it is
        /// set, the directory passed to later indexed reads is not used.
        /// </summary>
        String[] files = null;
        /// <summary>
        /// Eine Datei auslesen.
        /// </summary>
        private void Dateioperation(string Dateiname, string Dateipfad, string Dateiendung, int Zeilennummer)
        {
            // This local builder shadows the result field, which is reached as this.result at the
            // end.
            StringBuilder result = new StringBuilder(10000);

            //Dateiname
            if (Dateiname != null)
            {
                // The name is resolved from literals and cells: "$[2]+_alt" with cell 2 holding
                // "Kunde" gives "Kunde_alt". A name without '+' must contain a bracketed column
                // index.
                Dateiname = ZusammengesetzteZeichenkette(Dateiname);
            }
            //Dateiendung
            if (Dateiendung.Substring(1, 1) == ".")
            {
                // The extension needs at least two characters. If its second character is a dot,
                // the first one is dropped, so "*.csv" becomes ".csv"; ".csv" itself stays as it
                // is.
                Dateiendung = Dateiendung.Remove(0, 1);
            }
            else if (Dateiendung.Substring(0, 1) != ".")
            {
                // Without a leading dot one is added, so "csv" becomes ".csv".
                Dateiendung = "." + Dateiendung;
            }

            // With a line number, the file is found through the line index by the resolved name
            // and the extension is not used; with -1, the path is built from directory, name and
            // extension.
            if (Zeilennummer != -1)
            {
                if (files == null)
                {
                    files = Directory.GetFiles(Dateipfad); //Alle Dateien lesen
                    DatenListFüllen(Zeilennummer); //Suchalgorythmus
                }
                // A name missing from the index yields a null path, which leads to the "NULL"
                // result below.
                Dateipfad = (string)dateienliste[Dateiname];
            }
            else
            {
                Dateipfad = Dateipfad + @"\" + Dateiname + Dateiendung;
            }

            if (((Dateipfad != "") && (Dateipfad != null)) && File.Exists(Dateipfad))
            {

                StreamReader reader = new StreamReader(Dateipfad, System.Text.Encoding.GetEncoding(850)); //850 = Deutsch

                result = new StringBuilder(1000);
                String s = "";
                // b counts lines from 0. Empty lines and the key line at Zeilennummer are left
                // out, and every other line is kept with a CRLF after it; the lines "Kunde", "A",
                // "", "B" read with line number 0 give "A\r\nB\r\n".
                int b = -1;
                while (s != null)
                {
                    s = reader.ReadLine();
                    b++;
                    if (s == null)
                    {
                        break; //Dateiende
                    }
                    if (s != "")
                    {
                        if (Zeilennummer != -1)
                        {
                            if (b == Zeilennummer)
                            {
                                continue;
                            }
                        }
                        result.Append(s);
                        result.Append("\r\n");
                    }
                }
                reader.Close();
            }
            // The builder is never null here, so only empty text, from a missing file or one with
            // no kept lines, takes the else branch.
            if ((result != null) && result.ToString() != "")
            {
                this.result = result.ToString();
                result_ergebnisse = 1;
            }
            else
            {
                // "NULL" with a count of 0 makes Start report status 0, that is, continue.
                this.result = "NULL";
                result_ergebnisse = 0;
            }
        }

        /// <summary>
        /// Führt das Auswerten auf Zuordnungsdateien durch.
        /// </summary>
        /// <param name="id">Satzid. Ist für das schreiben erforderlich.</param>
        /// <param name="op">Operation, die auf die Zuordungsdatei ausgeführt nwerden soll.</param>
        /// <param name="key">Schlüsel mit der zugehörigen ID wird gefunden, bei übergebenem Lesen.</param>
        /// <param name="Dateiname">Name der zu bearbeitenden Zuordungsdatei.</param>
        private void Zuordnung(int id, Zuordnungsoperation op, string key, string Dateiname)
        {
            //zum schreiben einer Zuordnungsdatei
            if (op == Zuordnungsoperation.Schreiben)
            {
                // Each file name gets one writer per section, reused on later writes. New names
                // are also recorded in Cache in creation order, so Close can find and close every
                // writer.
                writer = null;
                if (Cache == null)
                {
                    Cache = new System.Collections.ArrayList();
                }

                if (geschriebene_zuordnungen == null)
                {
                    geschriebene_zuordnungen = new SortedList();
                }

                //Zwischenspeicher für geschriebene Zuordnungsdateien (wird benötigt, um die Zuordnungsdatei korrekt an den SC zu geben)
                if (geschriebene_zuordnungen.ContainsKey(Dateiname))
                {
                    writer = (Zuordnung)geschriebene_zuordnungen[Dateiname];
                }
                else
                {
                    writer = new Zuordnung(Dateiname, true, false);
                    geschriebene_zuordnungen.Add(Dateiname, writer);
                    Cache.Add(Dateiname);
                }
                // The current cell is the key and the row id the value; the key also becomes the
                // result.
                writer.Schreiben(key, id.ToString());
                result_ergebnisse = 1;
                result = key;
            }
            //zum lesen einer Zuordnungsdatei
            else if (op == Zuordnungsoperation.Lesen)
            {
                // Reset so that reader only refers to a file loaded by this call.
                reader = null;
                Info inf;
                SortedList Liste = null;
                if (gelesene_zuordnungen == null)
                {
                    gelesene_zuordnungen = new SortedList();
                }

                //Zwischenspeicher für gelesene Zuordnungsdateien(wird verwendet um schnelleres Auslesen zu ermöglichen)
                if (gelesene_zuordnungen.ContainsKey(Dateiname))
                {
                    Liste = (SortedList)gelesene_zuordnungen[Dateiname];
                }
                else
                {
                    // A file is loaded completely once and closed right away. Its key table is
                    // then cached, so later lookups in the same section read from memory.
                    reader = new Zuordnung(Dateiname, false, false);
                    reader.Lesen();
                    reader.LesenSchließen();

                    gelesene_zuordnungen.Add(Dateiname, reader.id);
                    Liste = reader.id;
                }
                // The lookup uses the upper-cased key. Several hits append every new id to
                // Ergebnisse and set the count to the hit count without touching result; a single
                // hit sets result to its new id.
                if ((Liste != null) && Liste.ContainsKey((key.ToUpper())))
                {
                    ArrayList List = (System.Collections.ArrayList)Liste[key.ToUpper()];
                    if (List.Count > 1) //Mehrere Treffer
                    {
                        for (int i = 0; i < List.Count; i++)
                        {
                            inf = (Info)List[i];
                            Funktions_Results.Add(inf.neuID);
                        }
                        result_ergebnisse = List.Count;
                    }
                    else
                    {
                        result_ergebnisse = 1;
                        inf = (Info)List[0];
                        result = inf.neuID;
                    }
                }
                else //Fehlschlag
                {
                    // A missing key or a missing table gives "NULL" with a count of 1, which Start
                    // maps to status 0.
                    result_ergebnisse = 1;
                    result = "NULL";
                }
            }
        }

        /// <summary>
        /// Führt die Mathematischen Operationen aus.
        /// </summary>
        private void Mathe(string s)
        {
            // Tokens are separated by '#'. Operators and brackets stay as they are, tokens
            // containing an apostrophe are literals with the apostrophes trimmed, and every other
            // token is a column index replaced by the cell of the current row. Example:
            // "'2'#+#3#*#'4'" with cell 3 holding "5" gives "2+5*4".
            string[] z = s.Split(new char[] { '#' });
            string calculation = null;

            for (int i = 0; i < z.Length; i++)
            {
                if (z[i] != "+" &&
                    z[i] != "-" &&
                    z[i] != "*" &&
                    z[i] != "/" &&
                    z[i] != "(" &&
                    z[i] != ")"
                    )
                {
                    if (z[i].IndexOf("'") != -1)
                    {
                        z[i] = z[i].Trim(new char[] { '\'' });
                    }
                    else
                    {
                        z[i] = list[Datensatzidx, int.Parse(z[i])];
                    }
                }
                // calculation starts as null, and appending to null yields just the token, so
                // nothing precedes the first token.
                calculation += z[i];
            }

            int pos_auf = 0;
            int pos_zu = 0;
            bool gefunden_klammer_zu = false;	//Mit dieser Variablen wird getestet, ob in der Schleife eine Schließende Klammer gefunden wurde.
            decimal gelößte_klammer = (decimal)0.0;
            string[] zwischenspeicher_array = null;
            string[] array = null;
            int j = 0;
            do
            {
                array = Array_erstellen(calculation);

                gefunden_klammer_zu = false;
                // Each pass finds the first ')' and the last '(' before it, which together enclose
                // an innermost pair. That span is evaluated by Klammeraufloesen and replaced by
                // its value.
                for (int i = 0; i < array.Length; i++)
                {

                    if (array[i] == "(")
                    {
                        if (gefunden_klammer_zu == false)
                        {
                            pos_auf = i;
                        }
                        // j grows by the number of '(' tokens in each pass and drops by one per
                        // pass, and the loop runs while it is not negative. With "(1+2)*3", pass
                        // one sees one '(', turns the text into "3*3" and leaves j at 0; pass two
                        // finds no bracket and drops j to -1, ending the loop.
                        j++;
                    }
                    else if ((array[i] == ")") && (gefunden_klammer_zu == false))
                    {
                        pos_zu = i;
                        gefunden_klammer_zu = true;
                    }
                }
                if (gefunden_klammer_zu)
                {
                    gelößte_klammer = Klammeraufloesen(pos_auf, pos_zu, array);
                    zwischenspeicher_array = array;
                    int zzz = 0;

                    calculation = null;
                    for (int l = 0; l < zwischenspeicher_array.Length; l++)
                    {
                        if ((l < pos_auf) || (l > pos_zu)) //Alles was vor der Klammer und nach der Klammer steht.
                        {
                            calculation += zwischenspeicher_array[l];
                            zzz++;
                        }
                        else if (l == pos_auf)
                        {
                            calculation += gelößte_klammer;
                            zzz++;
                        }
                    }
                }
                j--;
            }
            while (j >= 0);
            if (j <= 0)
            {
                // The loop only ends with j below zero, so this always runs and evaluates the
                // bracket-free text; the decimal is turned into text with the current culture.
                this.result = (Aufgabeloesen(Array_erstellen(calculation))).ToString();
                result_ergebnisse = 1;
            }
        }

        /// <summary>
        /// Prüft Bedingung anhand des Schleifenkopf, der in der Funktion besteht.
        /// </summary>
        private Boolean Bedingung_Auswerten(Schleifenkopf schleifenkopf)
        {
            // Collects one 0 or 1 per comparison, with the connectors between them, for
            // Kopf_Auswerten.
            System.Collections.ArrayList sol = new System.Collections.ArrayList();
            int result = 0;
            int i = 0;
            // Parameter and Symbole are parallel lists. Each comparison takes three entries
            // starting at k; a connector right after them is added to sol, and k is raised by one
            // so the next comparison starts behind it. Index, Operator, Eingabe, "&&", Index,
            // Operator, Eingabe gives comparisons at 0 and 4.
            for (int k = 0; k < schleifenkopf.Parameter.Count; k = k + 3)
            {
                result = 0;
                string links = null;
                string rechts = null;
                Operatoren vergleich = Operatoren.None;

                for (i = k; i < schleifenkopf.Symbole.Count; i++)
                {

                    if (i == k + 3)
                    {
                        break;
                    }
                    // The first value found becomes the left side and the second the right side,
                    // whatever their kind; the operator entry may stand anywhere among the three.
                    if ((Symbole)schleifenkopf.Symbole[i] == Symbole.Anweisung)
                    {
                        // A statement operand is run through the dispatcher and its text taken as
                        // the value. Result and count are then cleared, so anything the function
                        // had built before the condition is lost as well.
                        FunktionAuswertung((Anweisung)schleifenkopf.Parameter[i]);
                        if (links == null)
                        {
                            links = this.result;
                        }
                        else
                        {
                            rechts = this.result;
                        }
                        this.result = "";
                        result_ergebnisse = 0;
                    }
                    else if ((Symbole)schleifenkopf.Symbole[i] == Symbole.Index)
                    {
                        if (links == null)
                        {
                            links = list[Datensatzidx, int.Parse(schleifenkopf.Parameter[i].ToString())];
                        }
                        else
                        {
                            rechts = list[Datensatzidx, int.Parse(schleifenkopf.Parameter[i].ToString())];
                        }
                    }
                    else if ((Symbole)schleifenkopf.Symbole[i] == Symbole.Eingabe)
                    {
                        if (links == null)
                        {
                            links = (string)schleifenkopf.Parameter[i];
                        }
                        else
                        {
                            rechts = (string)schleifenkopf.Parameter[i];
                        }
                    }
                    else if ((Symbole)schleifenkopf.Symbole[i] == Symbole.Operator)
                    {
                        vergleich = (Operatoren)schleifenkopf.Parameter[i];
                    }
                }
                // For Equal and NotEqual, and for dates and times, the numeric check is skipped.
                // A side of a numeric comparison that does not parse as a number (a sign such as
                // "-5" does) leaves result at 0.
                if (vergleich != Operatoren.Equal &&
                    vergleich != Operatoren.NotEqual &&
                    (Datentyp(rechts) == "de" || Datentyp(rechts) == "i"))
                {
                    decimal zahl;
                    if (!Decimal.TryParse(rechts.Replace('.', ','), out zahl))
                    {
                        result = 0;
                        vergleich = Operatoren.None;
                    }
                    if (!Decimal.TryParse(links.Replace('.', ','), out zahl))
                    {
                        result = 0;
                        vergleich = Operatoren.None;
                    }
                }

                //Vergleich bei Integer und Decimal
                string datatyp = Datentyp(rechts);
                // The type is judged from the right side only, so the left side must have the same
                // form for the parse in each case to succeed.
                switch (vergleich)
                {
                    case Operatoren.LessThen:
                        if (datatyp == "de" || datatyp == "i")
                        {
                            if (Decimal.Parse(links.Replace('.', ',')) < Decimal.Parse(rechts.Replace('.', ',')))
                            {
                                result = 1;
                            }
                        }
                        else if (datatyp == "d")
                        {
                            // Dates are parsed with the current culture; type "d" means the right
                            // side contains two dots.
                            if (DateTime.Parse(links) < DateTime.Parse(rechts))
                            {
                                result = 1;
                            }
                        }
                        else if (datatyp == "u")
                        {
                            // Only the time of day is compared, so any date part is ignored.
                            DateTime dt = DateTime.Parse(links);
                            if (dt.TimeOfDay < DateTime.Parse(rechts).TimeOfDay)
                            {
                                result = 1;
                            }
                        }
                        break;
                    case Operatoren.GreaterThen:
                        if (datatyp == "de" || datatyp == "i")
                        {
                            if (Decimal.Parse(links.Replace('.', ',')) > Decimal.Parse(rechts.Replace('.', ',')))
                            {
                                result = 1;
                            }
                        }
                        else if (datatyp == "d")
                        {
                            if (DateTime.Parse(links) > DateTime.Parse(rechts))
                            {
                                result = 1;
                            }
                        }
                        else if (datatyp == "u")
                        {
                            DateTime dt = DateTime.Parse(links);
                            if (dt.TimeOfDay > DateTime.Parse(rechts).TimeOfDay)
                            {
                                result = 1;
                            }
                        }
                        break;
                    case Operatoren.Equal:
                        // Double quotes are trimmed from the right side only, then both sides are
                        // compared as exact strings; a left side of Ja against a right side of
                        // "Ja" in quotes counts as equal.
                        rechts = rechts.Trim(new char[] { '"' });
                        if (links == rechts)
                        {
                            result = 1;
                        }
                        break;
                    case Operatoren.NotEqual:
                        rechts = rechts.Trim(new char[] { '"' });
                        if (links != rechts)
                        {
                            result = 1;
                        }
                        break;
                    case Operatoren.LessOrEqualTo:
                        if (datatyp == "de" || datatyp == "i")
                        {
                            if (Decimal.Parse(links.Replace('.', ',')) <= Decimal.Parse(rechts.Replace('.', ',')))
                            {
                                result = 1;
                            }
                        }
                        else if (datatyp == "d")
                        {
                            if (DateTime.Parse(links) <= DateTime.Parse(rechts))
                            {
                                result = 1;
                            }
                        }
                        else if (datatyp == "u")
                        {
                            DateTime dt = DateTime.Parse(links);
                            if (dt.TimeOfDay <= DateTime.Parse(rechts).TimeOfDay)
                            {
                                result = 1;
                            }
                        }
                        break;
                    case Operatoren.GraterOrEqualTo:
                        if (datatyp == "de" || datatyp == "i")
                        {
                            if (Decimal.Parse(links.Replace('.', ',')) >= Decimal.Parse(rechts.Replace('.', ',')))
                            {
                                result = 1;
                            }
                        }
                        else if (datatyp == "d")
                        {
                            if (DateTime.Parse(links) >= DateTime.Parse(rechts))
                            {
                                result = 1;
                            }
                        }
                        else if (datatyp == "u")
                        {
                            DateTime dt = DateTime.Parse(links);
                            if (dt.TimeOfDay >= DateTime.Parse(rechts).TimeOfDay)
                            {
                                result = 1;
                            }
                        }
                        break;
                }

                // Prüfen ob einfache oder komplexe Bedingung
                sol.Add(result);
                // i now points at the entry after the three just read, or at the end of the lists.
                if (i < schleifenkopf.Symbole.Count && (Symbole)schleifenkopf.Symbole[i] == Symbole.Verknüpfung)
                {
                    sol.Add(schleifenkopf.Parameter[i].ToString());
                    k++;
                }
            }
            // The 0s, 1s and connectors are combined by Kopf_Auswerten; a comparison that matched
            // no case above counted as 0.
            result = ((Kopf_Auswerten(sol)) ? 1 : 0);
            return ((result != 0) ? true : false);
        }
        /// <summary>
        /// Prüft, ob es eine gültige Nummerische-Eingabe ist.
        /// </summary>
        private Boolean CheckOfRightSyntax(String bedingung)
        {
            // True only for a non-empty string of digits, dots and commas, so "12,5" passes while
            // "-1", "1e3" and "" do not; several separators, as in "1.2.3", also pass.
            if (bedingung == null)
            {
                return false;
            }
            char[] z = bedingung.ToCharArray();
            if (z.Length != 0)
            {
                for (int l = 0; l < z.Length; l++)
                {
                    if (z[l] < '0' || z[l] > '9') //Zeichen muss 0 bis 9 sein
                    {
                        if (z[l] != '.' && z[l] != ',') //Darf , oder . sein.
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Bestimmt den Datentyp eines Strings.
        /// </summary>
        private string Datentyp(string list_inhalt)
        {
            // Classifies by counting separators. Two dots give "d", otherwise one dot or one comma
            // gives "de", otherwise one or two colons give "u", and anything else, plain words
            // included, gives "i". Examples: "12,5" is "de", "12:30" is "u", "abc" is "i". Null
            // yields null, which matches none of the typed comparisons.
            if (list_inhalt != null)
            {
                char[] datum_z = list_inhalt.ToCharArray();
                int counter_punkt = 0;
                int counter_doppelpunkt = 0;
                int counter_komma = 0;
                for (int l = 0; l < datum_z.Length; l++)
                {
                    if (datum_z[l] == '.')
                    {
                        counter_punkt++;
                    }
                    else if (datum_z[l] == ':')
                    {
                        counter_doppelpunkt++;
                    }
                    else if (datum_z[l] == ',')
                    {
                        counter_komma++;
                    }
                }
                if (counter_punkt == 2)
                {
                    return "d";
                }
                else if (counter_punkt == 1 || counter_komma == 1)
                {
                    return "de";
                }
                else if (counter_doppelpunkt == 2 || counter_doppelpunkt == 1)
                {
                    return "u"; //Uhrzeit
                }
                else
                {
                    return "i";
                }
            }
            return null;
        }

        /// <summary>
        /// Wertet die mit && und || verknüpften Teilergebnisse einer Bedingung aus.
        /// </summary>
        private Boolean Kopf_Auswerten(System.Collections.ArrayList arg)
        {
            // The input alternates values and connectors. All "&&" are folded first and then all
            // "||", so "&&" binds tighter: 1, "||", 0, "&&", 1 becomes 1, "||", 0 and then 1,
            // giving true.
            Boolean result = false;

            ArrayList erg_and = new ArrayList();
            ArrayList erg_or = null;

            bool Flag = false;
            do
            {
                Flag = false;
                // Within one pass a folded pair is not combined with a further "&&" to its right;
                // that connector is copied and another pass follows, so 1, "&&", 1, "&&", 0 needs
                // two passes.
                for (int i = 0; i < arg.Count; i++)
                {
                    if (i + 2 <= arg.Count)
                    {
                        // Values arrive as ints from Bedingung_Auswerten and as strings after
                        // folding; comparing through ToString treats both alike.
                        switch (arg[i + 1].ToString())
                        {
                            case "&&":
                                if (arg[i].ToString() == "1" && arg[i + 2].ToString() == "1")
                                {
                                    erg_and.Add("1");
                                }
                                else
                                {
                                    erg_and.Add("0");
                                }
                                i += 2;
                                break;
                            default:
                                erg_and.Add(arg[i]);
                                erg_and.Add(arg[i + 1]);
                                i++;
                                break;
                        }
                    }
                    else
                    {
                        erg_and.Add(arg[i]);
                    }
                }

                for (int i = 0; i < erg_and.Count; i++)
                {
                    if (erg_and[i].ToString() == "&&")
                    {
                        Flag = true;
                        // The folded list becomes the input of the next pass, and a fresh list
                        // collects its output.
                        arg = new ArrayList();
                        arg = erg_and;
                        erg_and = new ArrayList();
                        break;
                    }
                }
            }
            while (Flag);

            erg_or = null;
            do
            {
                erg_or = new ArrayList();
                Flag = false;
                for (int i = 0; i < erg_and.Count; i++)
                {
                    if (i + 2 <= erg_and.Count)
                    {
                        switch (erg_and[i + 1].ToString())
                        {
                            case "||":
                                if (erg_and[i].ToString() == "0" && erg_and[i + 2].ToString() == "0")
                                {
                                    erg_or.Add("0");
                                }
                                else
                                {
                                    erg_or.Add("1");
                                }
                                i += 2;
                                break;
                            default:
                                erg_or.Add(erg_and[i]);
                                erg_or.Add(erg_and[i + 1]);
                                i++;
                                break;
                        }
                    }
                    else
                    {
                        erg_or.Add(erg_and[i].ToString());
                    }
                }

                for (int i = 0; i < erg_or.Count; i++)
                {
                    if (erg_or[i].ToString() == "||")
                    {
                        Flag = true;
                        // Same swap for "||": the folded list becomes the input of the next pass.
                        erg_and.Clear();
                        erg_and = erg_or;
                        break;
                    }
                }
            }
            while (Flag);

            // Only a single remaining value gives an answer; anything else leaves the result
            // false.
            if (erg_or.Count == 1)
            {
                switch (erg_or[0].ToString())
                {
                    case "1":
                        result = true;
                        break;
                    case "0":
                        result = false;
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Zusammengesetzte Zeichenketten auflösen.
        /// </summary>
        private string ZusammengesetzteZeichenkette(string parameter)
        {
            // Parts are separated by '+'. A part starting with '$' stands for the cell whose index
            // is written between square brackets; every other part is taken literally, and both
            // are trimmed. "$[1]+-+$[2]" with cells "A" and "B" gives "A-B". Parts must not be
            // empty.
            string result = "";
            bool gefunden = false;
            if (parameter.IndexOf('+') != -1)
            {
                string[] arg = parameter.Split(new char[] { '+' });
                if (arg != null)
                {
                    for (int k = 0; k < arg.Length; k++)
                    {
                        if (arg[k].Substring(0, 1) != "$")
                        {
                            result += arg[k].Trim();
                        }
                        else
                        {
                            string s = arg[k];
                            string zwiärray = "";

                            for (int l = 0; l < s.Length; l++)
                            {
                                // Only the characters between '[' and ']' are collected, so
                                // "$[12]" yields "12" and the text around the brackets is dropped.
                                if (s[l] == '[')
                                {
                                    gefunden = true;
                                }
                                else
                                {
                                    if (s[l] == ']')
                                    {
                                        gefunden = false;
                                    }
                                    if (gefunden)
                                    {
                                        zwiärray += s[l];
                                    }
                                }
                            }
                            result += list[Datensatzidx, int.Parse(zwiärray)].Trim();
                        }
                    }
                }
            }
            else
            {
                // Without a '+', the whole parameter must contain a bracketed column index, since
                // a literal alone would leave an empty index that int.Parse rejects.
                string zwi_arr = "";
                string s = parameter;

                for (int l = 0; l < s.Length; l++)
                {
                    if (s[l] == '[')
                    {
                        gefunden = true;
                    }
                    else
                    {
                        if (s[l] == ']')
                        {
                            gefunden = false;
                        }
                        if (gefunden)
                        {
                            zwi_arr += s[l];
                        }
                    }
                }
                result += list[Datensatzidx, int.Parse(zwi_arr)].Trim();
            }
            return result;
        }


        /// <summary>
        /// Prüfen der Länge.
        /// </summary>
        private string LaengenPruefung(string z)
        {
            // The length counts the UTF-16 characters of the resolved text.
            return z.Length.ToString();
        }

		/// <summary>
		/// Split of the name cell for the row in altDatensatzid, kept between calls.
		/// </summary>
		NVAT na;

		/// <summary>
		/// NameSplit
		/// </summary>
		private void NameSplit(System.Collections.ArrayList para)
		{
			// The name is split only when the row changes, so later calls for the same row reuse
			// the first split even if they name another column.
			if(Datensatzidx != altDatensatzid)
			{
				na = NVAT.Anrede_Splitter(list[Datensatzidx, (int)para[0]]);
				altDatensatzid = Datensatzidx;
			}

			// "N" returns nname and "V" returns vname. "T" and "A" only set the count and leave
			// result as it was; any other code clears the result and sets the count to -1.
			switch(para[1].ToString())
			{
				case "N":
					result = na.nname;
					result_ergebnisse = 1;
					break;
				case "V":
					result = na.vname;
					result_ergebnisse = 1;
					break;
				case "T":
					result_ergebnisse = 1;
					break;
				case "A":
					result_ergebnisse = 1;
					break;
				default:
					result = "";
					result_ergebnisse = -1;
					break;
			}
		}

		/// <summary>
		/// Telefonnummer
		/// </summary>
		private void Telefonnummer(System.Collections.ArrayList para)
		{
		}

        /// <summary>
        /// Objekt schließen.
        /// </summary>
        public void Close()
        {
            // Calls LesenSchließen on the last reader again; a file loaded by Zuordnung was
            // already closed right after reading.
            if (reader != null)
            {
                reader.LesenSchließen();
                reader = null;
            }

            if (writer != null)
            {
                // Close does not clear Cache, so it keeps names from earlier sections; the
                // ContainsKey check skips those, since only the current section's writers are in
                // the dictionary.
                for (int i = 0; i < Cache.Count; i++)
                {
                    if (geschriebene_zuordnungen.ContainsKey(Cache[i].ToString()))
                    {
                        writer = (Base.Zuordnung)geschriebene_zuordnungen[Cache[i].ToString()];
                        writer.SchreibenSchließen();
                    }
                }
                writer = null;
            }

            // Dropping both caches makes the next section reopen its mapping files; the line index
            // and file list used by Dateioperation are kept.
            gelesene_zuordnungen = null;
            geschriebene_zuordnungen = null;
        }

        /// <summary>
        /// Klammerauflösung.
        /// </summary>
        private decimal Klammeraufloesen(int pos_auf, int pos_zu, string[] z)
        {
            ArrayList erg_keine_Punkt_Vor = new ArrayList();
            decimal kl_erg_var = (decimal)0.0;
            // Walks the tokens between the brackets. A number followed by '*' or '/' is combined
            // with the number after the operator into one value, and every other token is copied.
            // "(2+3*4)" yields the list 2, "+", 12 and the result 14.
            for (int i = pos_auf + 1; i < pos_zu; i++)
            {
                if (z[i + 1] == "*" || z[i + 1] == "/")
                {
                    kl_erg_var = decimal.Parse(z[i].ToString().Replace('.', ','));
                }
                if (z[i + 1] == "*")
                {
                    kl_erg_var *= decimal.Parse(z[i + 2].ToString().Replace('.', ','));
                    i += 2;
                    erg_keine_Punkt_Vor.Add(kl_erg_var);
                    kl_erg_var = (decimal)0.0;
                }
                else if (z[i + 1] == "/")
                {
                    // A divisor written exactly as "0" is skipped, so the left operand is kept
                    // unchanged.
                    if (z[i + 2] != "0")
                    {
                        kl_erg_var /= decimal.Parse(z[i + 2].ToString().Replace('.', ','));
                    }
                    i += 2;
                    erg_keine_Punkt_Vor.Add(kl_erg_var);
                    kl_erg_var = (decimal)0.0;
                }
                else
                {
                    erg_keine_Punkt_Vor.Add(z[i]);
                }
            }
            // Each product is added where it stands, and a 0 is always appended at the end. That
            // trailing 0 does not change the sum, because only values after a '+' or '-' are
            // added.
            erg_keine_Punkt_Vor.Add(kl_erg_var);

            // The first entry starts the sum, and each '+' or '-' applies the entry right after
            // it. Replacing '.' with ',' before parsing suits a culture whose decimal separator is
            // a comma.
            for (int i = 0; i < erg_keine_Punkt_Vor.Count; i++)
            {
                if (i == 0)
                {
                    kl_erg_var = decimal.Parse(erg_keine_Punkt_Vor[i].ToString().Replace('.', ','));
                }
                if (erg_keine_Punkt_Vor[i].ToString() == "+")
                {
                    kl_erg_var += decimal.Parse(erg_keine_Punkt_Vor[i + 1].ToString().Replace('.', ','));
                }
                else if (erg_keine_Punkt_Vor[i].ToString() == "-")
                {
                    kl_erg_var -= decimal.Parse(erg_keine_Punkt_Vor[i + 1].ToString().Replace('.', ','));
                }
            }
            return kl_erg_var;
        }

        /// <summary>
        /// Aufgabe lösen.
        /// </summary>
        private decimal Aufgabeloesen(string[] z)
        {
            // quantity_punkt counts the remaining passes. At 2 a pass folds '*' and '/' into
            // products in a new string, at 1 a pass adds and subtracts from left to right, and the
            // loop stops at 0.
            decimal erg_var = (decimal)0.0;
            int quantity_punkt = 2;
            string Zw_erg_string = null;

            do
            {
                if (quantity_punkt == 2)
                {
                    Zw_erg_string = null;


                    // The folding pass copies numbers and '+' or '-' unchanged and writes each
                    // product or quotient in place of its three tokens; "2+5*4" becomes "2+20",
                    // and the sum pass then gives 22.
                    for (int i = 0; i < z.Length; i++)
                    {
                        if ((i + 1) == z.Length)
                        {
                            Zw_erg_string += z[i].ToString();
                            break;
                        }
                        if (z[i + 1] == "*" || z[i + 1] == "/")
                        {
                            erg_var = decimal.Parse(z[i].ToString().Replace('.', ','));
                        }
                        if (z[i + 1] == "*")
                        {
                            erg_var *= decimal.Parse(z[i + 2].ToString().Replace('.', ','));
                            Zw_erg_string += erg_var.ToString();
                            i += 2;
                        }
                        else if (z[i + 1] == "/")
                        {
                            if (z[i + 2] != "0")
                            {
                                erg_var /= decimal.Parse(z[i + 2].ToString().Replace('.', ','));
                                Zw_erg_string += erg_var.ToString();
                                i += 2;
                            }
                        }
                        else
                        {
                            // An operator that could not be folded, as in a chain, raises the pass
                            // count so another folding pass follows: "2*3*4" becomes "6*4", then
                            // "24", and the sum pass returns 24.
                            if (z[i] == "*" || z[i] == "/") //Quantity
                            {
                                quantity_punkt++;
                            }
                            Zw_erg_string += z[i].ToString();
                        }
                    }
                }
                else
                {
                    // The sum pass starts from the first number and applies each '+' or '-' to the
                    // number after it, then skips that number.
                    for (int i = 0; i < z.Length; i++)
                    {
                        if (i == 0)
                        {
                            erg_var = decimal.Parse(z[i].ToString().Replace('.', ','));
                        }
                        if (i > 0)
                        {
                            if (z[i] == "+")
                            {
                                erg_var += decimal.Parse(z[i + 1].ToString().Replace('.', ','));
                                i++;
                            }
                            else if (z[i] == "-")
                            {
                                erg_var -= decimal.Parse(z[i + 1].ToString().Replace('.', ','));
                                i++;
                            }
                        }
                    }
                }
                quantity_punkt--;
                if (quantity_punkt != 0)
                {
                    // The folded text is split into tokens again before the next pass.
                    z = Array_erstellen(Zw_erg_string);
                }
            }
            while (quantity_punkt != 0);

            return erg_var;
        }

        /// <summary>
        /// ArrayErstellen.
        /// </summary>
        private string[] Array_erstellen(string zeichenkette)
        {
            // The array size is two slots for each character followed by an operator or bracket,
            // plus one; "2+20" gives 3 slots and "(1+2)" gives 5.
            int proper_length = 0;
            bool exp_punkt = false;
            for (int i = 0; i < zeichenkette.Length - 1; i++)
            {
                if (zeichenkette[i + 1] == '+' ||
                    zeichenkette[i + 1] == '-' ||
                    zeichenkette[i + 1] == '*' ||
                    zeichenkette[i + 1] == '/' ||
                    zeichenkette[i + 1] == '(' ||
                    zeichenkette[i + 1] == ')'
                    )
                {
                    exp_punkt = true;
                    proper_length++;
                }
                if (exp_punkt == true)
                {
                    proper_length++;
                    exp_punkt = false;
                }
            }
            string[] arr_new = new string[proper_length + 1];
            string einfache_zahl = null;
            int j = 0;
            // Runs of other characters become one token, and each operator or bracket is a token
            // of its own, so "2+20" becomes "2", "+", "20".
            for (int i = 0; i < zeichenkette.Length; i++)
            {
                if (zeichenkette[i] != '+' &&
                    zeichenkette[i] != '-' &&
                    zeichenkette[i] != '*' &&
                    zeichenkette[i] != '/' &&
                    zeichenkette[i] != '(' &&
                    zeichenkette[i] != ')'
                    )
                {
                    einfache_zahl += zeichenkette[i];
                }
                else
                {
                    if (einfache_zahl != null)
                    {
                        arr_new[j] = einfache_zahl;
                        j++;
                    }
                    arr_new[j] = zeichenkette[i].ToString();
                    j++;
                    einfache_zahl = null;
                }
            }
            if (einfache_zahl != null)
            {
                arr_new[j] = einfache_zahl;
            }
            return arr_new;
        }
    }
}
