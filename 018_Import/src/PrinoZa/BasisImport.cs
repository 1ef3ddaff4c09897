namespace PrinoZa
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using System.Text;
	using System.Windows.Forms;
    using WindowsControlLibrary.Benutzerverwaltung;
    using DatabaseLibrary;
    using WindowsControlLibrary.Misc;
	using WindowsControlLibrary.Globalization;
	using FiBuModul.Base;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Belege;

	public class BasisImport
	{
		// Basisklasse für den Import

		public string MDNr;                                    // akt. Mandantennummer
		public string[,] name;                                  // Spaltenname FenvitoFelder
		public int[,] nummer;                                 // Numm von list[,] ///voreins aber auch -1
		public string[,] list;
		public string[,] feldnamen;
		public string[] tabellennamen;                          // alle Tabellennamen der Verbindung
		public string[,] datentyp;                              // alle Feldtypen
		public string[,] defaul;                                // Defaultwerte
		public User user;
		public DB_Connection dbConn;                           // Verbindung
		public bool laufnummer;                                // für bestimmte Tabellen, in denen die Nummer vergeben wird
		public bool bvorein;
		public bool ueberschreiben;
		public ErrorLog error;
		public string Artikelnummer;
		public Statusdialog stat;
		public string[,] vorein;                                // voreingestellte Überschreibung
		public int[] zaehler;
		public int anzdatensaetze;
		public string nu;                                       // Mandantennummer für die Zusatztexte
		public int ArNrZ;                                      // Artikelnummerzähler
		public string ID;
		public int id;
		public string Struk;
		public string Transferdatei;
		string[,] kennzeichen;                                  // Kennzeichen für die Verknüpfung
		string[,] bedingungen;
		Dictionary<int, string> HashFenvito;
		string Zuordnungsdatei;
		int feldanzahl;                                         // max Feldanzahl der Importtabellen
		IdZuordnung kostenstelleid, kostenkonto, zahlungsbedingungid, lieferantid;
		IdZuordnung personalid, artikel_id, steuerschlüsselid, hilfssteuerschlüssel_id;
		IdZuordnung stuecklisten, Kunden_id, warenhauptid, lieferanschrift_id, zusatztexte;
		IdZuordnung kostentraegereid, kundengruppen, user_id;
		StreamReader Tread;
		bool StSchl, K, S, Z, L, P, SUE, KU;
		bool WA, A, LA, HS, PO, KT, KG, U;
		static SortedList sl1;
		static SortedList sl2;
		public class anrede_struct
		{
			public string anrede = "", titel = "", vname = "", nname = "";
			public int anrede_id, titel_id;

			public anrede_struct()
			{
			}
		}

		public BasisImport()
		{

		}

		public BasisImport(User user, string mandantennummer)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			StSchl = true; A = true; U = true; K = true; S = true; Z = true; L = true;
			P = true; SUE = true; KU = true; WA = true; LA = true; HS = true; PO = true; KT = true; KG = true;

			MDNr = mandantennummer;
		}

		public BasisImport(User user, string mandantennummer, string trans, string struk)
		{
			this.user = user;
			this.Transferdatei = trans;
			this.Struk = struk;
			this.dbConn = user.Datenbankverbindung;
			StSchl = true; A = true; K = true; U = true; S = true; Z = true; L = true;
			P = true; SUE = true; KG = true; KU = true; WA = true; LA = true; HS = true; PO = true; KT = true;
			MDNr = mandantennummer;
		}

		public BasisImport(User user, string Transferdatei, string Zuordnungsdatei,
						   string Struk, string mandantennummer, string[] Tabellennamen)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.Transferdatei = Transferdatei;
			this.Zuordnungsdatei = Zuordnungsdatei;
			this.Struk = Struk;
			MDNr = mandantennummer;
			tabellennamen = Tabellennamen;
			StSchl = true; A = true; K = true; S = true; U = true; KT = true; Z = true; KG = true; L = true;
			P = true; SUE = true; KU = true; WA = true; LA = true; HS = true; PO = true;
		}

		/// <summary>Liest die Fenvito Datenbankstruktur</summary>
		public void Hashtabelleanlegen()
		{
			string struktur = "", trenner = "\f\f";
			int key = 1;
			HashFenvito = new Dictionary<int, string>();

			StreamReader sr3 = new StreamReader(Struk, Encoding.GetEncoding(1252));

			while (struktur != null)
			{
				struktur = sr3.ReadLine();
				if (struktur != null)
				{
					struktur = struktur.Trim(trenner.ToCharArray());
					// Only lines exactly 75 characters long after trimming are taken as field
					// definitions; the name is the 24 characters from position 41, with trailing
					// whitespace removed.
					if (struktur.Length == 75 && struktur.Length > 65)
					{
						//holt sich von FenvitoStruktur alle Spalten(Feldern) und liest
						//diese zeilenweise in ein Hash ein, das als Key einfach hochgezählt wird (s.o.)
						struktur = struktur.Substring(41, 24);
						struktur = struktur.TrimEnd(new Char[] { });
						// Keys count up from 1 in file order and are later used directly as column
						// indexes into list.
						HashFenvito.Add(key, struktur);
						key++;
					}
				}
			}
			sr3.Close();
			// Reading the structure starts a fixed chain: Datenbankdefinition, Transfer,
			// Datentyp_Defaultwerte, ImportVorbereiten and finally Transferdateilesen, so calling
			// this method runs the whole import.
			Datenbankdefinition();
		}
		/// <summary>
		/// Liest die Datenbankdefinition
		/// </summary>
		private void Datenbankdefinition()
		{
			int i, j = 0, h;

			if (tabellennamen != null)
			{
				DatabaseDef mydbDef = new DatabaseDef(user, tabellennamen);
				mydbDef.Load_NewDB_Ex();
				//choose the larger amount of arrayfields
				foreach (TableDef tblDef in mydbDef.tblDefN)
				{
					// This relies on tblDefN being in the same order as tabellennamen; a table
					// whose name differs at its index is skipped, and feldanzahl keeps the largest
					// field count found.
					if (tblDef.Name == tabellennamen[j])
					{
						i = tblDef.Fields.Length;
						if (feldanzahl < i)
						{
							feldanzahl = i;
						}
					}
					j++;
				}
				feldnamen = new string[tabellennamen.Length, feldanzahl];
				j = 0;
				foreach (TableDef tblDef in mydbDef.tblDefN)
				{
					if (tblDef.Name == tabellennamen[j])
					{
						//reads all fieldnames in an array
						h = 0;
						foreach (FieldDef fldDef in tblDef.Fields)
						{
							feldnamen[j, h] = fldDef.Name.ToString();
							h++;
						}
						// Unlike the first loop, j only advances on a match, so one mismatch
						// shifts all later comparisons.
						j++;
					}
				}
			}
			Transfer();
		}

		/// <summary>Lädt die Zuordnungsdatei in ein Array</summary>
		private void Transfer()
		{
			string struk;
			int i;

			if (Zuordnungsdatei != null)
			{
				StreamReader sr = new StreamReader(Zuordnungsdatei, Encoding.GetEncoding(1252));
				struk = "";
				nummer = new int[tabellennamen.Length, feldanzahl];
				name = new string[tabellennamen.Length, feldanzahl];
				zaehler = new int[tabellennamen.Length];
				while (struk != null)
				{
					struk = sr.ReadLine();
					if (struk != null)
					{
						//Entfernen der Zeilenumbruch, Entfernung von Whitespaces und Leerzeilen
						struk = struk.Trim();
						if (struk != "")
						{
							//seperierung des FenvitoFeldnamens vom HashFenvito und Spaltennamen in der Tabelle
							string[] nam = struk.Split(new char[] { '=' });
							nam[0] = nam[0].Trim();
							nam[1] = nam[1].Trim();
							nam[2] = nam[2].Trim();

							// Only the first structure entry whose name matches is used, and a
							// line whose old field or table is unknown is silently ignored.
							foreach (int k in HashFenvito.Keys)
							{
								if (HashFenvito[k] == nam[1])
								{
									//key-nummer aus HashFenvito suchen und diesem dann wiederum auslesen
									//weil der Key in der HashFenvito-Tabelle nicht in der richtigen Reihenfolge ist
									//Schleife um die passende Tabelle zu finden
									for (i = 0; i < tabellennamen.Length; i++)
									{
										int zae = 0;
										if (nam[0] == tabellennamen[i])
										{
											//die Spaltenposiion der Nummer aus HashFenvito wird gesetzt
											//auf welchen Spaltenposition kommt der FeldName
											zae = zaehler[i];
											nummer[i, zae] = k;
											//holt den Spaltenname und somit die Kennung aus der zweiten Spalte in der NEUEN DB
											name[i, zae] = nam[2].ToUpper();
											zae++;
											// zaehler[i] ends up as the number of mapped columns
											// of table i; every builder loops over exactly that
											// many entries, so name and nummer are valid only
											// below it.
											zaehler[i] = zae;
											break;
										}
									}
									break;
								}
							}
						}
					}
				}
				sr.Close();
			}
			Datentyp_Defaultwerte();
		}
		///<summary>Liest Transferdatei in ein zweidim. Array</summary>
		private void Transfer_()
		{
			string struk;
			int i;

			if (Zuordnungsdatei != null)
			{
				StreamReader sr = new StreamReader(Zuordnungsdatei, Encoding.GetEncoding(1252));
				struk = "";
				nummer = new int[tabellennamen.Length, feldanzahl];
				name = new string[tabellennamen.Length, feldanzahl];
				kennzeichen = new string[tabellennamen.Length, feldanzahl];
				bedingungen = new string[tabellennamen.Length, feldanzahl];

				zaehler = new int[tabellennamen.Length];
				while (struk != null)
				{
					struk = sr.ReadLine();
					if (struk != null && struk != "")// Entfernung der Leerzeilen
					{
						struk = struk.Trim();
						//Zerlegung der Struktur in einer Reihenfolge 
						//die Nummer wird in dem String[]name geschrieben
						//der Text im String[]info
						string[] nam = struk.Split(new char[] { '=' });
						int zae;
						// With a single part nam[1] does not exist, so this branch and the Trim
						// calls after it would throw.
						if (nam.Length == 1)
						{
							for (int g = 0; g < tabellennamen.Length; g++)
							{
								zae = 0;
								if (nam[1] == tabellennamen[g])
								{
									bedingungen[g, zae] = nam[0].ToUpper();
									zae++;
									zaehler[g] = zae;
									break;
								}
							}
						}
						nam[0] = nam[0].Trim();
						nam[1] = nam[1].Trim();
						nam[2] = nam[2].Trim();
						nam[3] = nam[3].Trim();
						foreach (int k in HashFenvito.Keys)
						{
							// In this format the placeholder NULL as old field matches the first
							// structure key, because the loop breaks on the first hit.
							if (HashFenvito[k] == nam[1] || nam[1] == "NULL")
							{
								//key-nummer aus HashFenvito suchen und diesem dann wiederum auslesen
								//weil der Key in der HashFenvito-Tabelle nicht in der richtigen Reihenfolge ist
								//Schleife um die passende Tabelle zu finden
								for (i = 0; i < tabellennamen.Length; i++)
								{
									zae = 0;
									if (nam[0] == tabellennamen[i])
									{
										//die Spaltenposiion der Nummer aus HashFenvito wird gesetzt
										//auf welchen Spaltenposition kommt der FeldName
										zae = zaehler[i];
										nummer[i, zae] = k;
										//holt den Spaltenname und somit die Kennung aus der zweiten Spalte in der NEUEN DB
										name[i, zae] = nam[2].ToUpper();
										kennzeichen[i, zae] = nam[3].ToUpper();
										zae++;
										zaehler[i] = zae;
										break;
									}
								}
								break;
							}
						}
					}
				}
				sr.Close();
			}

			Datentyp_Defaultwerte();
		}
		/// <summary>Liest die Transferdatei in ein zweidim. Array</summary>
		private void Transfer_Kennzeichen()
		{
			string struk;
			int i;

			if (Zuordnungsdatei != null)
			{
				StreamReader sr = new StreamReader(Zuordnungsdatei, Encoding.GetEncoding(1252));
				struk = "";
				nummer = new int[tabellennamen.Length, feldanzahl];
				name = new string[tabellennamen.Length, feldanzahl];
				kennzeichen = new string[tabellennamen.Length, feldanzahl];
				zaehler = new int[tabellennamen.Length];

				while (struk != null)
				{
					struk = sr.ReadLine();
					if (struk != null)
					{
						struk = struk.Trim();
						if (struk != "")
						{
							//Zerlegung der Struktur in einer Reihenfolge 
							//die Nummer wird in dem String[]name geschrieben
							//der Text im String[]info
							string[] nam = struk.Split(new char[] { '=' });
							nam[0] = nam[0].Trim();
							nam[1] = nam[1].Trim();
							nam[2] = nam[2].Trim();
							nam[3] = nam[3].Trim();
							foreach (int k in HashFenvito.Keys)
							{
								// The placeholder "leer" as old field makes the mapping match the
								// first structure key, so the column still receives a position.
								if (HashFenvito[k] == nam[1] || nam[1] == "leer")
								{
									//key-nummer aus HashFenvito suchen und diesem dann wiederum auslesen
									//weil der Key in der HashFenvito-Tabelle nicht in der richtigen Reihenfolge ist
									//Schleife um die passende Tabelle zu finden
									for (i = 0; i < tabellennamen.Length; i++)
									{
										int zae = 0;
										if (nam[0] == tabellennamen[i])
										{
											//die Spaltenposiion der Nummer aus HashFenvito wird gesetzt
											//auf welchen Spaltenposition kommt der FeldName
											zae = zaehler[i];
											nummer[i, zae] = k;
											//holt den Spaltenname und somit die Kennung aus der zweiten Spalte in der NEUEN DB
											name[i, zae] = nam[2].ToUpper();
											kennzeichen[i, zae] = nam[3].ToUpper();
											zae++;
											zaehler[i] = zae;
											break;
										}
									}
									break;
								}
							}
						}
					}
				}
				sr.Close();
			}
			Datentyp_Defaultwerte();
		}
		/// <summary>Holt sich aus der neuen Datenbank die Defaultwerte </summary>
		private void Datentyp_Defaultwerte()
		{
			if (tabellennamen != null)
			{
				datentyp = new string[tabellennamen.Length, feldanzahl];
				defaul = new string[tabellennamen.Length, feldanzahl];
				DatabaseDef mydbDef = new DatabaseDef(user, tabellennamen);
				mydbDef.Load_NewDB_Ex();
				string num;
				foreach (TableDef tblDef in mydbDef.tblDefN)
				{
					for (int g = 0; g < tabellennamen.Length; g++)
					{
						if (tblDef.Name == tabellennamen[g])
						{
							for (int hp = 0; hp < feldanzahl; hp++)
							{
								num = name[g, hp];

								if (num != null)
								{
									foreach (FieldDef fldDef in tblDef.Fields)
									{
										if (num == fldDef.Name_UC)
										{
											defaul[g, hp] = fldDef.Default;
											// Every type is reduced to "s" for text, "d" for date
											// or timestamp, and "n" for everything else; the
											// builders quote and convert by this code only.
											if (fldDef.Type.IndexOf("char") != -1 || fldDef.Type.IndexOf("text") != -1)
											{
												datentyp[g, hp] = "s";
											}
											else if (fldDef.Type.IndexOf("date") != -1)
											{
												datentyp[g, hp] = "d";
											}
											else if (fldDef.Type.IndexOf("timestamp") != -1)
											{
												datentyp[g, hp] = "d";
											}
											else
											{
												datentyp[g, hp] = "n";
											}
										}
									}
								}
							}
						}
					}
				}
			}
			ImportVorbereiten();
		}
		///<summary>  Liest die Import-Textdatei in ein zweidimensionales Array </summary>
		public void Transferdateilesen()
		{
			try
			{
				Tread = new StreamReader(Transferdatei, Encoding.GetEncoding(850));
				string txtdatei = "";
				int buffergröße = 200;
				int spalte;
				bool datensatz_gelesen, char7E;
				char7E = false;
				char separator = (char)127;
				StringBuilder sb = new StringBuilder();
				while (txtdatei != null)
				{
					// Each pass fills at most 200 records, then hands the whole buffer to
					// Datenbanktransaktion; anzdatensaetze tells the override how many rows of the
					// buffer are valid. Column 0 is never filled, because Hashtabelleanlegen
					// numbers its keys from 1 and those keys index the columns directly.
					list = new string[buffergröße, HashFenvito.Count + 1]; // Wenn Import gelaufen, Puffer neu anlegen
					anzdatensaetze = 0;
					// The size variable is reused as the row index, so the next pass always
					// allocates 200 rows; the buffer is reallocated because stale values from a
					// longer earlier batch would otherwise remain in rows beyond anzdatensaetze.
					for (buffergröße = 0; buffergröße < 200; buffergröße++)
					{
						spalte = 1;
						txtdatei = Tread.ReadLine();
						if (txtdatei == null)
						{
							break;
						}
						anzdatensaetze++;
						sb.Length = 0;
						for (int j = 0; j < txtdatei.Length; j++)
						{
							// Characters beyond the last known column are dropped, so a line with
							// more fields than the structure file never overruns the buffer width.
							if (spalte <= HashFenvito.Count)
							{
								char test = txtdatei[j];
								if (test == separator)
								{
									// Character 127 acts as a quote: it toggles a state in which
									// commas are kept as text instead of splitting fields. The
									// toggle is not reset per line, so an unbalanced 127 carries
									// over into the next record.
									char7E = !char7E;
								}
								else
								{
									if (!char7E && test == ',')
									{
										if (sb.Length > 0)
										{
											list[buffergröße, spalte] = sb.ToString();
										}
										else
										{
											list[buffergröße, spalte] = "";
										}

										sb.Length = 0;
										if (spalte == HashFenvito.Count)
										{
											break;
										}
										spalte++;
									}
									else
									{
										sb.Append(test);
									}
								}
							}
						}
						if (sb.Length > 0)
						{
							list[buffergröße, spalte] = sb.ToString();
						}
						// The last field of a line never sees a trailing comma, so it is stored
						// here; an empty final field becomes "" rather than null.
						if (list[buffergröße, spalte] == null)
						{
							list[buffergröße, spalte] = "";
						}
					}
					// Called once per batch, including a last batch that may be empty
					// (anzdatensaetze 0) when the file length is an exact multiple of 200.
					Datenbanktransaktion();        // virtuelle function
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.Message, "Import::BasisImport::Transferdateilesen");
				Trace.WriteLine(this.Transferdatei, "Import::BasisImport::Transferdateilesen");
				// Rethrowing with "throw e" resets the stack trace; the finally block still closes
				// the reader and calls AllesSchließen.
				throw e;
			}
			finally
			{
				if (Tread != null)
					Tread.Close();
				AllesSchließen();            // virtuelle function
			}
		}

		/// <summary>
		/// Insert Fieldnames for SQL-Statement
		/// </summary>
		/// <param name="query">Query</param>
		/// <param name="idx">Tabellenindex</param>
		/// <returns></returns>
		public StringBuilder FieldNamesBuild(StringBuilder query, int idx)
		{
			// The caller supplies the query up to the opening parenthesis and its first column,
			// since each name is prefixed by a comma.
			int zae = zaehler[idx];
			StringBuilder sb = new StringBuilder();//new
			// The new builder is discarded; the caller's query is extended in place and also
			// returned.
			sb = query;
			for (int j = 0; j < zae; j++)
			{
				sb.Append(",");
				sb.Append(name[idx, j].ToString());
			}
			sb.Append(") values (");
			return sb;
		}
		/// <summary>
		/// Anfügen der Feldinhalte für den SQL-Pfad
		/// </summary>
		/// <param name="Query"></param>
		/// <param name="index"></param>
		/// <param name="pos"></param>
		/// <returns></returns>
		public StringBuilder FieldContentsAppend(StringBuilder Query, int index, int pos)
		{
			string wert = "";
			int zae = zaehler[index];
			StringBuilder sbt = Query;
			for (int j = 0; j < zae; j++)
			{
				sbt.Append(",");
				// A position of -1 means the column has no source field and takes its value from
				// the presets in vorein instead.
				if (nummer[index, j] != -1)
				{
					wert = list[pos, nummer[index, j]];
				}
				else
				{
					wert = vorein[index, j];
				}

				if (wert == null)
				{
					wert = "NULL";
				}
				// The two-character literal '' stands for "use the database default" and is
				// replaced by the column default.
				if (wert == "''")
				{
					wert = defaul[index, j];
				}
				if (datentyp[index, j] == "s")
				{
					if (wert == "NULL")
					{
						wert = "";
					}
					if (wert != "")
					{
						wert = DbTools.Escape(wert);
					}
				}
				// A value that does not parse throws in DateTime.Parse.
				if (datentyp[index, j] == "d" && !String.IsNullOrEmpty(wert) && char.IsNumber(wert[0]))
				{
					wert = DB_Connection.DateToDBString(System.DateTime.Parse(wert));
				}
				else if (datentyp[index, j] == "d" && (wert == "" || wert == "          "))
				{
					wert = "NULL";
				}
				{
					if (wert != "NULL")
					{
						// Text was escaped above, so only non-text values are escaped here,
						// avoiding double escaping.
						sbt.Append("'" + (datentyp[index, j] == "s" ? wert : DbTools.Escape(wert)) + "'");
					}
					else
					{
						sbt.Append("NULL");
					}
				}
			}
			sbt.Append(")");
			return sbt;
		}
		/// <summary>
		/// Inhalte werden einzeln geholt weil einige Feldwerten korrigiert werden
		/// Hier wird KonvZaehl, Kunden und Lieferantenid behandelt
		/// </summary>
		/// <param name="Query"></param>
		/// <param name="index"></param>
		/// <param name="pos"></param>
		/// <returns></returns>
		public StringBuilder FielContentsAppendwK(StringBuilder Query, int index, int pos)
		{
			string wert = "";
			int zae = zaehler[index];
			StringBuilder sbt = Query;

			for (int j = 0; j < zae; j++)
			{
				sbt.Append(",");
				// The flag compared here is upper-cased when read, so it is compared in upper case.
				if (kennzeichen[index, j] == "ZA")
				{
					wert = Zuordnung("Z", list[pos, nummer[index, j]]).neuID;
				}
				else if (kennzeichen[index, j] == "Z")
				{
					// Enum returns a value already wrapped in quotes; these are removed because the
					// value is quoted when appended below.
					wert = Enum("ZA", list[pos, nummer[index, j]]);
					if (wert != "''")
					{
						wert = wert.Trim('\'');
					}
				}
				else if (kennzeichen[index, j] == "P")
				{
					wert = Zuordnung("P", list[pos, nummer[index, j]]).neuID;
				}
				else if (nummer[index, j] != -1)
				{
					wert = list[pos, nummer[index, j]];
				}
				else
				{
					wert = vorein[index, j];
				}

				if (wert == null)
				{
					wert = "NULL";
				}
				if (wert == "''")
				{
					wert = defaul[index, j];
				}
				if (datentyp[index, j] == "s")
				{
					if (wert == "NULL")
					{
						wert = "";
					}
					if (wert != "")
					{
						wert = DbTools.Escape(wert);
					}
				}
				//beachten das bei manchen Datenbanken -1 als Kennzeichen angegeben wird
				////////////////////////////////////////////////////////////////////////
				if (datentyp[index, j] == "n")
				{
					// Only these two numeric columns drop a leading minus sign; Remove(0, 1)
					// always cuts the first character, assuming the sign comes first.
					if ((name[index, j] == "FPGESAMTPREIS" || name[index, j] == "FPMENGE"))
					{
						if (wert.IndexOf('-') != -1)
						{
							wert = wert.Remove(0, 1);
						}
					}
				}
				// Here a non-blank date is parsed without a digit check, so any other text in a
				// date field throws.
				if (datentyp[index, j] == "d" && wert != "          " && wert != "" && wert != "NULL")
				{
					wert = DB_Connection.DateToDBString(System.DateTime.Parse(wert));
				}
				else if (wert == "          " || datentyp[index, j] == "d")
				{
					wert = "NULL";
				}
				if (wert != "NULL")
				{
					sbt.Append("'" + (datentyp[index, j] == "s" ? wert : DbTools.Escape(wert)) + "'");
				}
				else
				{
					sbt.Append("NULL");
				}
			}
			sbt.Append(")");
			return sbt;
		}

		/// <summary>
		/// Gibt die maximale Nummer einer Spalte zurück
		/// </summary>
		/// <param name="tablename">Tabellenname</param>
		/// <param name="row">Spaltenname</param>
		/// <returns>int</returns>
		public int GetMaxID(string tablename, string row) //gib max(wert) zurück
		{
			try
			{
				// Table and column names are concatenated into the SQL unescaped; a null result
				// (empty table) or any failure yields 0.
				ID = this.dbConn.gettext("select max(" + row + ") from " + tablename);
				if (ID != null)
				{
					id = int.Parse(ID);
				}
				else
				{
					id = 0;
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.Message, "Import::BasisImport::GetMaxID");
				id = 0;
			}
			return id;
		}

		/// <summary>
		/// Holt sich die jeweilige ID Spalte direkt von den Datenbanken
		/// </summary>
		/// <param name="Name">Feld Kosztenstelle,Kostenkonto,....</param>
		/// <param name="einmal">Boolean der verhindert, daß Zuordnung mehr als einmal gelesen wird</param>
		public void IDZuordnungLesen(string Name, bool einmal)
		{
			// The flag einmal stops a table's mapping being read again; Zuordnung clears the
			// matching flag after its first call.
			if (Name == "Steuerschlüssel" & einmal)
			{
				steuerschlüsselid = new IdZuordnung(MDNr, "Steuerschlüssel", false);
				steuerschlüsselid.Lesen_();
				steuerschlüsselid.LesenSchließen();
				return;
			}
			if (Name == "Kostenstelle" & einmal)
			{
				kostenstelleid = new IdZuordnung(MDNr, "Kostenstelle", false);
				kostenstelleid.Lesen_();
				kostenstelleid.LesenSchließen();
				return;
			}
			if (Name == "Kostenträger" & einmal)
			{
				kostentraegereid = new IdZuordnung(MDNr, "Kostentraeger", false);
				kostentraegereid.Lesen_();
				kostentraegereid.LesenSchließen();
				return;
			}
			if (Name == "Sachkontenstamm" & einmal)
			{
				kostenkonto = new IdZuordnung(MDNr, "Sachkontenstamm", false);
				kostenkonto.Lesen_();
				kostenkonto.LesenSchließen();
				return;
			}
			if (Name == "Zahlungsbedingung" & einmal)
			{
				zahlungsbedingungid = new IdZuordnung(MDNr, "Zahlungsbedingung", false);
				zahlungsbedingungid.Lesen_();
				zahlungsbedingungid.LesenSchließen();
				return;
			}
			if (Name == "Lieferant" & einmal)
			{
				lieferantid = new IdZuordnung(MDNr, "Lieferanten", false);
				lieferantid.Lesen_();
				lieferantid.LesenSchließen();
				return;
			}
			if (Name == "Personal" & einmal)
			{
				personalid = new IdZuordnung(MDNr, "Personal", false);
				personalid.Lesen_();
				personalid.LesenSchließen();
				return;
			}
			if (Name == "Stuecklisten" & einmal)
			{
				stuecklisten = new IdZuordnung(MDNr, "Stücklisten", false);
				stuecklisten.Lesen_();
				stuecklisten.LesenSchließen();
				return;
			}
			if (Name == "Kunden" & einmal)
			{
				Kunden_id = new IdZuordnung(MDNr, "Kunden", false);
				Kunden_id.Lesen_();
				Kunden_id.LesenSchließen();
				return;
			}
			if (Name == "Warengruppe" & einmal)
			{
				warenhauptid = new IdZuordnung(MDNr, "Warenhauptgruppen", false);
				warenhauptid.Lesen_();
				warenhauptid.LesenSchließen();
				return;
			}
			if (Name == "Lieferanschrift" & einmal)
			{
				lieferanschrift_id = new IdZuordnung(MDNr, "Lieferanschrift", false);
				lieferanschrift_id.Lesen_();
				lieferanschrift_id.LesenSchließen();
				return;
			}
			if (Name == "Artikel" & einmal)
			{
				artikel_id = new IdZuordnung(MDNr, "Artikel", false);
				artikel_id.Lesen_();
				artikel_id.LesenSchließen();
				return;
			}
			if (Name == "HilfsSteuerschlüssel" & einmal)
			{
				hilfssteuerschlüssel_id = new IdZuordnung(MDNr, "HilfsSteuerschlüssel", false);
				hilfssteuerschlüssel_id.Lesen_();
				hilfssteuerschlüssel_id.LesenSchließen();
				return;
			}
			if (Name == "Zusatztexte" & einmal)
			{
				// Additional texts always use client "1" rather than MDNr.
				zusatztexte = new IdZuordnung("1", "Positionstexte", false);
				zusatztexte.Lesen_();
				zusatztexte.LesenSchließen();
				return;
			}
			if (Name == "Kundengruppen" & einmal)
			{
				kundengruppen = new IdZuordnung(MDNr, "Kundengruppen", false);
				kundengruppen.Lesen_();
				kundengruppen.LesenSchließen();
				return;
			}
			if (Name == "User" & einmal)
			{
				user_id = new IdZuordnung(MDNr, "User", false);
				user_id.Lesen_();
				user_id.LesenSchließen();
			}
		}
		/// <summary>
		///  Konvertiert alle Aufzählungen von Fenvito
		/// </summary>
		/// <param name="n">Art der Konvertierung</param>
		/// <param name="values">zu konvertierender Wert</param>
		/// <returns></returns>
		public string Enum(string n, string values)
		{
			string num = "";
			if (n == "BN")
			{
				if (values == "N")
				{
					num = ((EnumWrapper)BruttoNetto.Netto).ID.ToString();
				}
				else if (values == "B")
				{
					num = ((EnumWrapper)BruttoNetto.Brutto).ID.ToString();
				}
				else
				{
					num = "''";
				}
			}
			else if ((n == "ZA"))
			{
				if (values == "0")
				{
					// Old payment codes 1 and 4 both map to direct debit, 3 and 5 to bank
					// transfer; unknown codes give '' so the column default is used.
					num = "'" + ((EnumWrapper)FiBuModul.Base.ZahlungsArt.Kein).ID.ToString() + "'";
				}
				else if (values == "1" || values == "4")
				{
					num = "'" + ((EnumWrapper)FiBuModul.Base.ZahlungsArt.Lastschrift).ID.ToString() + "'";
				}
				else if (values == "2")
				{
					num = "'" + ((EnumWrapper)FiBuModul.Base.ZahlungsArt.Scheck).ID.ToString() + "'";
				}
				else if (values == "3" || values == "5")
				{
					num = "'" + ((EnumWrapper)FiBuModul.Base.ZahlungsArt.Überweisung).ID.ToString() + "'";
				}
				else
				{
					num = "''";
				}
			}
			else if ((n == "BPT"))
			{
				// Codes 1, 2 and any unknown value give 10, 3 gives 30 and 4 gives 20.
				int i = 0;
				if (values == "1" || values == "2")
				{
					i = 10;
				}
				else if (values == "3")
				{
					i = 30;
				}
				else if (values == "4")
				{
					i = 20;
				}
				else
				{
					i = 10;
				}
				num = i.ToString();
			}
			return num;
		}

		///<summary>//Abfrage der wert von Tabellen
		///</summary>
		///<param name="tablename">Tabellenname</param>
		///<param name="nummer">kunde, lieferant</param>
		///<returns></returns>
		public int CheckOfEmtyTable(string tablename, string nummer)
		{
			string res = null;
			if (nummer == "kunden")
			{
				res = this.dbConn.gettext("SELECT COUNT(*) FROM " + tablename + " WHERE eTyp='" + ((EnumWrapper)FiBuModul.Base.GeschäftspartnerTyp.Kunde).ID.ToString() + "'");
			}
			else if (nummer == "lieferanten")
			{
				res = this.dbConn.gettext("SELECT COUNT(*) FROM " + tablename + " WHERE eTyp='" + ((EnumWrapper)FiBuModul.Base.GeschäftspartnerTyp.Lieferant).ID.ToString() + "'");
			}
			else
			{
				res = this.dbConn.gettext("SELECT COUNT(*) FROM " + tablename);
			}
			// For these three tables one existing row still counts as empty (count 0 or 1 returns
			// 1); for all others only a count of 0 does. A null count throws in int.Parse.
			if (tablename == "basisartikel")
			{
				if (int.Parse(res) > 1)
				{
					return 0;
				}
				else
				{
					return 1;
				}
			}
			if (tablename == "personal")
			{
				if (int.Parse(res) > 1)
				{
					return 0;
				}
				else
				{
					return 1;
				}
			}
			if (tablename == "kunden")
			{
				if (int.Parse(res) > 1)
				{
					return 0;
				}
				else
				{
					return 1;
				}
			}
			if (int.Parse(res) < 1)
				return 1;
			else
				return 0;
		}

		///<summary>Lädt die Voreinstellungen aus der neuen Datenbank in ein Array</summary>
		///<param name="table">Tabellenname</param>
		///<param name="idx">Index aus dem Array</param>
		///<param name="id">Item id</param>
		///<param name="where">Spaltenname</param>
		public void GetVoreinstellung(string table, int idx, int id, string where)
		{
			string res = "";
			int zae = zaehler[idx];
			for (int y = 0; y < zae; y++)
			{
				res = this.dbConn.gettext("SELECT " + name[idx, y] + " FROM " + table + " WHERE " + where + "=" + id);
				// One query per mapped column; each result is stored at the same index the
				// builders use for vorein.
				vorein[idx, y] = res;
			}
		}
		/// <summary>
		/// Holt die Mandanten von der Datenbank.ini
		/// </summary>
		/// <param name="n">Mandantenname</param>
		/// <param name="dateipfad">Pfad der Datei</param>
		/// <returns></returns>
		public string MandantInfo(string n, string dateipfad)
		{
			string struk = "";
			string strk = "";
			StreamReader sr2 = new StreamReader(dateipfad, Encoding.GetEncoding(1252));
			// The constructor throws on a missing file, so this check never reaches the else
			// branch.
			if (sr2 != null)
			{
				while (struk != null)
				{
					struk = sr2.ReadLine();
					if (struk == null)
					{
						break;
					}
					string[] nam = struk.Split(new char[] { ',' });
					// A line is name,?,number with the number in the third part; a later matching
					// line overrides an earlier one.
					if (nam[0] == n)
					{
						struk = nam[2];
						struk = struk.TrimStart(new Char[] { (char)127 });
						struk = struk.TrimEnd(new Char[] { (char)127 });
						strk = struk;
					}
				}
				sr2.Close();
				if (strk == "")
				{
					strk = "Mandant wurde nicht gefunden!";
				}

			}
			else
			{
				strk = "Datei wurde nicht gefunden. Prüfen sie bitte die Pfadangabe!";
			}
			return strk;
		}
		/// <summary>
		/// Die MandantenNummer wird für das Einlesen der Zusatztexte benötigt 
		/// </summary>
		public void NummerFuerZusatztexte()
		{
			// Pads the client number to three digits, e.g. "7" becomes "007"; longer numbers leave
			// nu unchanged.
			if (MDNr.Length == 1)
			{
				nu = "00" + MDNr;
			}
			else if (MDNr.Length == 2)
			{
				nu = "0" + MDNr;
			}
			else if (MDNr.Length == 3)
			{
				nu = MDNr;
			}
		}
		/// <summary>
		/// Bestimmt den Zusatztext und liest/übergibt diese in die Zieldatenbank 
		/// </summary>
		/// <param name="pfad"></param>
		/// <param name="rtf">Mit Richtext einlesen?</param>
		/// <param name="sonstigertext">Sonstigertext Anfang des Zusatztextes?</param>
		/// <returns></returns>
		public string GetZusatztext(string pfad, bool rtf, string sonstigertext)
		{
			StringBuilder str = new StringBuilder(10000);
			string value = "";
			bool line1 = true;

			StreamReader sr3 = new StreamReader(pfad.ToString(), Encoding.GetEncoding(850));
			//die erste Zeile wird übersprungen
			while (value != null)
			{
				value = sr3.ReadLine();
				if (value == null)
				{
					break;
				}
				if (line1)
				{
					line1 = false;
				}
				else if (value != "")
				{
					// Empty lines are dropped, and every kept line ends with CRLF.
					str.Append(value).Append("\r\n");
				}
			}
			sr3.Close();
			// When no prefix text is given, value still holds null from the end of the loop, which
			// concatenates as empty.
			if (!String.IsNullOrEmpty(sonstigertext))
			{
				value = sonstigertext + "\r\n";
			}

			value = value + str.ToString();
			if (value != "")
			{
				if (rtf)
				{
					value = DbTools.Escape(Converter.ConvertTextToRtf(value));
				}
				else
				{
					value = DbTools.Escape(value);
				}
			}
			str.Length = 0;

			return value;
		}
		/// <summary>
		/// Holt sich den referenzierten Wert aus einer Tabelle 
		/// </summary>
		/// <param name="tabelle">Tabellenname</param>
		/// <param name="spalte">welche Spalte sucht</param>
		/// <param name="wherespalte">Where->welche Spalte wird gesucht</param>
		/// <param name="where">Wert der gesucht wird</param>
		/// <returns></returns>
		public string GetValueFromTabelleWithWhereClausel(string tabelle, string spalte, string wherespalte, string where)
		{
			string value = dbConn.gettext("SELECT " + spalte + " FROM " + tabelle + " WHERE " + wherespalte + "='" + DbTools.Escape(where) + "'");
			return value;
		}
		/// <summary>
		/// Zuordung der Felder im Hash
		/// </summary>
		/// <param name="n"></param>
		/// <param name="values"></param>
		/// <returns></returns>
		public Info Zuordnung(string n, string values)
		{
			Info inf;
			// Lookup keys are upper-cased, so the mapping tables must hold upper-case keys.
			values = values.ToUpper();
			inf = new Info();
			if (n == "P")
			{
				this.IDZuordnungLesen("Personal", this.P);
				try
				{
					// A missing key gives null; casting null does not throw, so the catch only
					// fires on a wrong type and a null Info may be returned.
					inf = (Info)this.personalid.id[values];
				}
				catch
				{
					inf.neuID = "NULL";
					inf.Text = "NULL";
				}
				this.P = false;
			}
			else if (n == "KU")
			{
				this.IDZuordnungLesen("Kunden", KU);
				try
				{
					inf = (Info)this.Kunden_id.id[values];
				}
				catch
				{
					inf.neuID = "NULL";
					inf.Text = "NULL";
				}
				this.KU = false;
			}
			else if (n == "L")
			{
				this.IDZuordnungLesen("Lieferant", this.L);
				try
				{
					inf = (Info)this.lieferantid.id[values];
				}
				catch
				{
					inf.neuID = "NULL";
					inf.Text = "NULL";
				}
				this.L = false;
			}
			else if (n == "WA")
			{
				this.IDZuordnungLesen("Warengruppe", this.WA);
				try
				{
					inf = (Info)this.warenhauptid.id[values];
				}
				catch
				{
					inf.neuID = "NULL";
					inf.Text = "NULL";
				}
				this.WA = false;
			}
			else if (n == "SUE")
			{
				this.IDZuordnungLesen("Stuecklisten", this.SUE);
				try
				{
					inf = (Info)this.stuecklisten.id[values];
				}
				catch
				{
					inf.neuID = "NULL";
					inf.Text = "NULL";
				}
				this.SUE = false;
			}
			else if (n == "Z")
			{
				this.IDZuordnungLesen("Zahlungsbedingung", this.Z);
				try
				{
					inf = (Info)this.zahlungsbedingungid.id[values];
				}
				catch
				{
					inf.neuID = "NULL";
					inf.Text = "NULL";
				}
				this.Z = false;
			}
			else if (n == "K")
			{
				this.IDZuordnungLesen("Kostenstelle", this.K);
				try
				{
					inf = (Info)this.kostenstelleid.id[values];
				}
				catch
				{
					inf.neuID = "NULL";
					inf.Text = "NULL";
				}
				this.K = false;
			}
			else if (n == "KT")
			{
				this.IDZuordnungLesen("Kostenträger", this.KT);
				try
				{
					inf = (Info)this.kostentraegereid.id[values];
				}
				catch
				{
					inf.neuID = "NULL";
					inf.Text = "NULL";
				}
				this.KT = false;
			}
			else if (n == "S")
			{
				this.IDZuordnungLesen("Sachkontenstamm", this.S);
				try
				{
					inf = (Info)this.kostenkonto.id[values];
				}
				catch
				{
					inf.neuID = "NULL";
					inf.Text = "NULL";
				}
				this.S = false;
			}
			// This if does not continue the else-if chain, so after any earlier code the chain is
			// evaluated again from here; only branch names differ, so results are unaffected.
			if (n == "SM")
			{
				this.IDZuordnungLesen("Steuerschlüssel", this.StSchl);
				try
				{
					inf = (Info)this.steuerschlüsselid.id[values];
				}
				catch
				{
					inf.neuID = "NULL";
					inf.Text = "NULL";
				}
				this.StSchl = false;
			}
			else if (n == "A")
			{
				this.IDZuordnungLesen("Artikel", this.A);
				// Empty and "*" article numbers never consult the mapping and give NULL.
				if (values != "" && values != "*")
				{
					try
					{
						inf = (Info)this.artikel_id.id[values];
					}
					catch
					{
						inf.neuID = "NULL";
						inf.Text = "NULL";
					}
				}
				else
				{
					inf.neuID = "NULL";
					inf.Text = "NULL";
				}
				this.A = false;
			}
			else if (n == "LA")
			{
				this.IDZuordnungLesen("Lieferanschrift", this.LA);
				try
				{
					inf = (Info)this.lieferanschrift_id.id[values];
				}
				catch
				{
					inf.neuID = "NULL";
					inf.Text = "NULL";
				}
				this.LA = false;
			}
			else if (n == "HS")
			{
				this.IDZuordnungLesen("HilfsSteuerschlüssel", this.HS);
				try
				{
					inf = (Info)this.hilfssteuerschlüssel_id.id[values];
				}
				catch
				{
					inf.neuID = "NULL";
					inf.Text = "NULL";
				}
				this.HS = false;
			}
			else if (n == "PO")
			{
				this.IDZuordnungLesen("Zusatztexte", this.PO);
				try
				{
					inf = (Info)this.zusatztexte.id[values];
				}
				catch
				{
					inf.neuID = "NULL";
					inf.Text = "NULL";
				}
				this.PO = false;
			}
			else if (n == "KG")
			{
				this.IDZuordnungLesen("Kundengruppen", this.KG);
				try
				{
					inf = (Info)this.kundengruppen.id[values];
				}
				catch
				{
					inf.neuID = "NULL";
					inf.Text = "NULL";
				}
				this.KG = false;
			}
			else if (n == "U")
			{
				this.IDZuordnungLesen("User", this.U);
				try
				{
					inf = (Info)this.user_id.id[values];
				}
				catch
				{
					inf.neuID = "NULL";
					inf.Text = "NULL";
				}
				this.U = false;
			}
			return inf;
		}
		/// <summary>
		/// Initialisiert alle Sortierten Liste
		/// </summary>
		public static void Init_SL()
		{
			sl1 = new SortedList();
			sl2 = new SortedList();
			try
			{
				// The lists are static and filled once per process, so changes to Anrede or Titel
				// tables need a restart to take effect.
				DB_Connection conn = User.Current.Datenbankverbindung;

				using (var reader = conn.getResultReaderEx("SELECT AnredeID,aAnrede FROM Anrede"))
				{
					while (reader.Read())
						sl1.Add(reader.GetString(1), reader.GetInt32(0));
				}

				using (var reader = conn.getResultReaderEx("SELECT TitelID,aTitel FROM Titel"))
				{
					while (reader.Read())
						sl2.Add(reader.GetString(1), reader.GetInt32(0));
				}

				// weitere abweichende Schreibweisen der Anrede
				int herr = (int)sl1["Herr"];
				if (!sl1.ContainsKey("Herrn")) sl1.Add("Herrn", herr);
				if (!sl1.ContainsKey("Hr.")) sl1.Add("Hr.", herr);
				if (!sl1.ContainsKey("Mr.")) sl1.Add("Mr.", herr);

				int frau = (int)sl1["Frau"];
				if (!sl1.ContainsKey("Fr.")) sl1.Add("Fr.", frau);
				if (!sl1.ContainsKey("Mrs.")) sl1.Add("Mrs.", frau);
				if (!sl1.ContainsKey("Nrs.")) sl1.Add("Nrs.", frau);
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Anrede_Splitter"));
			}
		}
		/// <summary>
		/// Zerlegung des Anredefeldes in Anrede, Titel,Vor- und Nachname 
		/// </summary>
		/// <param name="raw"></param>
		/// <returns></returns>
		public anrede_struct Anrede_Splitter(string raw)
		{
			//Init Sorted Lists if not		
			if (sl1 == null)
				Init_SL();

			anrede_struct res = new anrede_struct();

			// trim, remove double spaces, split
			String[] parts = raw.Trim().Replace("   ", " ").Replace("  ", " ").Split(' ');

			// start
			int i;
			i = 0;
			if (parts.Length <= i)
				return res;

			// anrede?
			if (sl1.ContainsKey(parts[i]))
			{
				res.anrede = parts[i];
				res.anrede_id = (int)sl1[res.anrede];
				i++;
			}

			// titel?
			if (parts.Length <= i)
				return res;

			if (sl2.ContainsKey(parts[i]))
			{
				int t;
				// Titles are joined word by word while the growing phrase is still a known title;
				// the last word is never taken, so it is kept for the surname.
				for (t = i; t + 1 < parts.Length; t++)
				{
					String tmp = res.titel + " " + parts[t];
					tmp = tmp.Trim();

					if (!sl2.ContainsKey(tmp))
					{
						break;
					}
					else
					{
						res.titel = tmp;
						res.titel_id = (int)sl2[tmp];
					}
				}
				// If no joined phrase matches, i stays put and the title word becomes part of the
				// first name.
				i = t;
			}

			// vorname(n)
			if (parts.Length <= i)
				return res;

			// All remaining words except the last go into the first name.
			while (i + 1 < parts.Length)
			{
				res.vname = res.vname + " " + parts[i];
				i++;
			}

			res.vname = res.vname.TrimStart();

			// nachname kann nur der letzte sein
			if (parts.Length <= i)
				return res;

			// With a comma the order is "surname, first name": e.g. "Herr Meier, Hans" gives nname
			// "Meier" and vname "Hans".
			if (res.vname.IndexOf(',') == -1)
			{
				res.nname = parts[i];
			}
			else
			{
				res.nname = res.vname.TrimEnd(',');
				res.vname = parts[i];
			}

			return res;
		}
		/// <summary>
		/// Überschrieben in Personenimport,FIBUImport,Artikelimport
		/// </summary>
		protected virtual void Datenbanktransaktion()
		{
			//Überschrieben in Personenimport,FIBUImport,Artikelimport
		}
		/// <summary>
		/// Überschrieben in Personenimport,FIBUImport,Artikelimport
		/// </summary>
		public virtual void AllesSchließen()
		{
			//Überschrieben in Personenimport,FIBUImport,Artikelimport
		}
		/// <summary>
		/// Überschrieben in Personenimport,FIBUImport,Artikelimport
		/// </summary>
		protected virtual void ImportVorbereiten()
		{
			//do the job!
			Transferdateilesen();
		}
		/// <summary>
		/// Insert Values for the Update-Statement
		/// </summary>
		/// <param name="query">Query</param>
		/// <param name="idx">Tabellenindex</param>
		/// <param name="z">Datensatz</param>
		/// <param name="list">Feldinhalte</param>
		/// <param name="id">Inhalt</param>
		/// <param name="row">Datenbankfeld</param>
		/// <returns></returns>
		public StringBuilder UpdateBuild(StringBuilder query, int idx, int z, string[,] list, string id, string row)
		{
			int zae = zaehler[idx];
			Boolean koma = false;
			StringBuilder sgb = query;
			string wert = "";
			// With no mapped columns or a null id no WHERE clause is added, leaving the caller's
			// query unchanged.
			if (zae != 0 && id != null)
			{
				for (int j = 0; j < zae; j++)
				{
					if (koma)
					{
						sgb.Append(",");
					}
					koma = true;
					sgb.Append(name[idx, j].ToString());
					sgb.Append("=");

					wert = list[z, nummer[idx, j]];
					// Empty fields take the preset only when bvorein is set.
					if (wert == "" && bvorein)
					{
						wert = vorein[idx, j];
					}
					if (wert == "''")
					{
						wert = defaul[idx, j];
					}
					if (datentyp[idx, j] == "s")
					{
						// A null text value becomes an empty string and is stored as empty text.
						if (wert != null)
						{
							wert = DbTools.Escape(wert);
						}
						else
						{
							wert = "";
						}
					}
					if (datentyp[idx, j] == "d" && wert != "          " && !String.IsNullOrEmpty(wert) && wert != "NULL")
					{
						wert = DB_Connection.DateToDBString(System.DateTime.Parse(wert));
					}
					else if (wert == "          " || datentyp[idx, j] == "d")
					{
						wert = "NULL";
					}
					if (wert != "NULL")
					{
						sgb.Append("'" + (datentyp[idx, j] == "s" ? wert : DbTools.Escape(wert)) + "'");
					}
					else
					{
						sgb.Append("NULL");
					}
				}
			}

			if (koma)
			{
				sgb.Append(" WHERE " + row + "='" + DbTools.Escape(id) + "'");
			}
			return sgb;
		}
		/// <summary>
		/// Inhalte holen
		/// </summary>
		/// <param name="tablename">Tabellenname</param>
		/// <param name="row">Feldnamen als Query</param>
		/// <param name="spalte">Feld in Datenbank</param>
		/// <param name="where">Inhalt in Datenbank</param>
		/// <returns>Inhalt all Query-Format</returns>
		public string GetID(string tablename, string row, string spalte, string where)
		{
			ID = this.dbConn.gettext("SELECT " + row + " FROM " + tablename + " WHERE " + spalte + "='" + DbTools.Escape(where) + "'");
			if (ID != null)
			{
				return ID.ToString();
			}
			else
			{
				return null;
			}
		}
	}
}
