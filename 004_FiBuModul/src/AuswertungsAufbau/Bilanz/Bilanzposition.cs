/*
 * Each instance stands for one row of the bilanzaufbau table: a node in a balance-sheet tree,
 * addressed by four group numbers within the current chart of accounts and one side. Constructors
 * either load a row by ID or insert a new one, then attach a DataRowLocker. QueryEditmode takes
 * the lock and reloads the row, LeaveEditmode releases it, and Delete clears sachkonto references
 * before it removes rows. The static BilanzLaden methods zero fpWert1/fpWert2 for the chart, empty
 * kontenauswertung and add each account's turnover onto its mapped position, while the shared
 * Bilanzsumme and Jahresergebnis are summed. WertErmitteln and VollBezeichnung later read these
 * stored values and parent labels back from the table.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base.Helper;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using AuswertungsBereich = AuswertungModul.AuswertungsBereich;
using System.Windows.Forms;

namespace FiBuModul.AuswertungsAufbau.Bilanz
{
	/// <summary>
	/// Summary description for Bilanzposition.
	/// </summary>
	public class Bilanzposition : IDatensatz, IDatabaseRow
	{
		/// <summary>
		/// Taken from the user at construction. Every instance query and transaction runs on this
		/// connection.
		/// </summary>
		public readonly DB_Connection dbConn;
		private User user;

		/// <summary>
		/// Created only once the row has an ID, after Load or after the insert. It stays null if
		/// Load throws before reaching that step.
		/// </summary>
		private DataRowLocker rowLocker;
		
		/// <summary>
		/// Summe der Werte pro Seite
		/// </summary>
		public static decimal Bilanzsumme = 0;

		/// <summary>
		/// Jahresergebnis
		/// </summary>
		public static decimal Jahresergebnis = 0;
		
		/// <summary>
		/// Chooses the eSeite filter of every instance query and which sachkonto column (Bilanz1 to
		/// Bilanz4) Delete clears.
		/// </summary>
		private BilanzSeite seite;

		// Anderes Attribut der Klasse
		public readonly ZephirDataTable Sachkonto;

		/// <summary>
		/// Umsatz im berichteten Geschäftsjahr
		/// </summary>
		public readonly decimal Umsatz;

		/// <summary>
		/// Umsatz im Vorjahr
		/// </summary>
		public readonly decimal UmsatzVergleich;

		/// <summary>
		/// Loaded from fpWert1. WertErmitteln returns it directly for level-3 rows. Save does not
		/// write it back.
		/// </summary>
		private decimal wert1;

		/// <summary>
		/// Loaded from fpWert2, which only the comparison-period BilanzLaden overload fills.
		/// </summary>
		private decimal wert2;

		/// <summary>
		/// Trennzeichen zwischen den einzelnen Positionsteilen
		/// </summary>
		readonly public static char[] Separators = new char[]{'\\', '/'};

		/// <summary>
		/// Its SKR.ID scopes the instance queries. These use the current chart, not the row's own
		/// skrNummer.
		/// </summary>
		private FiBuParameter fibuParam;

		/// <summary>
		/// Set only after Delete has committed.
		/// </summary>
		private bool deleted;

		/// <summary>
		/// Set by the transactional constructor and cleared by Save. While true, Reject deletes the
		/// row, because it already exists in the table.
		/// </summary>
		private bool isnew;

		private bool modified;

		

		private int bilanzpositionID;

		/// <summary>
		/// The four group fields form a hierarchical key in which a 0 marks the unused lower
		/// levels. For example (g1=2,g2=0,g3=0) is a level-1 node, (2,5,0) its child and (2,5,1) a
		/// grandchild. VollBezeichnung, Delete and WertErmitteln branch on which levels are 0.
		/// </summary>
		private int gruppeID0;

		private int gruppeID1;

		private int gruppeID2;

		private int gruppeID3;

		/// <summary>
		/// Sort key. Only the Colombian branch of the transactional constructor derives it from the
		/// group numbers. The other branches leave it at 0.
		/// </summary>
		private int nummer;

		/// <summary>
		/// Chart number stored with the row. The transactional constructor copies it from the
		/// parent.
		/// </summary>
		private int skrNummer;

		private string bezeichnung;
		#region "Konstruktoren"

		/// <summary>
		/// Loads the row with the given ID. If no such row exists, or any read fails, Load throws
		/// an ApplicationException.
		/// </summary>
		public Bilanzposition(User User, int BilanzpositionID)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
			bilanzpositionID = BilanzpositionID;
			fibuParam = FiBuParameter.GetFibuParameter();
			Load();
		}

		/// <summary>
		/// Inserts a new child of the row RootID and derives the group numbers from that parent.
		/// Bez becomes the stored label and Seite the stored side. The Max lookups, the insert and
		/// the lock creation share one transaction, so a failure at any step rolls the insert back
		/// and rethrows.
		/// </summary>
		public Bilanzposition(int RootID, string Bez, BilanzSeite Seite)
		{
			try
			{
				this.dbConn = User.Current.Datenbankverbindung;
				this.user = User.Current;
				dbConn.BeginTransaction();
				fibuParam = FiBuParameter.GetFibuParameter();
				// Set before any Max lookup, because those properties filter on seite.
				seite = Seite;
				Bezeichnung = Sprachtools.Translate("Neue Position");

				if (DatensatzToolkit.IsValidID(RootID))
				{
					// The parent is loaded to read its group numbers. Its Max properties query
					// with the parent's own side and group numbers.
					Bilanzposition Root = new Bilanzposition(User.Current,RootID);

					// The Colombian scheme uses GruppeID0 as the top level. Children are created
					// only one or two levels below it, with numbers capped at 9 (level 1) and 99
					// (level 2).
					if(SachKontoRahmen.IstKolumbien(Root.skrNummer))
					{
						if (Root.gruppeID1 != 0 && Root.gruppeID2 == 0) // neue Kontoart
						{
							
							this.gruppeID0 = Root.gruppeID0;
							this.gruppeID1 = Root.gruppeID1;
							// freie Nummer finden
							int m = Root.MaxGruppeID2+1;
							if(m > 99) // freie Nummer finden
							{
							
								// This query has no eSeite condition, so a number used on any side
								// of the chart counts as taken.
								m = FindeFreieNummer(String.Format("SELECT GruppeID2 FROM bilanzaufbau WHERE SKRNummer="+fibuParam.SKR.ID.ToString()+" AND GruppeID0={0} AND GruppeID1={1}",gruppeID0,gruppeID1),1,99);
							}
							this.gruppeID2 = m;
							// The {0:D2} format pads to two digits: GruppeID2 = 7 appends " (07)".
							this.bezeichnung += String.Format(" ({0:D2})",gruppeID2);
							
						
						} 
						else if (Root.gruppeID0 != 0 && Root.gruppeID1 == 0) // neue Kontoart
						{
							this.gruppeID0 = Root.gruppeID0;
							int m = Root.MaxGruppeID1 + 1;
							// One-digit cap: a highest value of 9 gives m = 10, so 1 to 9 are
							// scanned for a gap instead.
							if(m > 9) // freie Nummer finden
							{
							
								m = FindeFreieNummer(String.Format
									("SELECT GruppeID1 FROM bilanzaufbau WHERE SKRNummer="+fibuParam.SKR.ID.ToString()+" AND GruppeID0={0}",gruppeID0),1,9);
							}
							this.gruppeID1 = m;
							this.gruppeID2 = 0;
							this.bezeichnung += String.Format(" ({0:D1})",gruppeID1);
						}
						else
						{
							// Only level-0 and level-1 parents can receive children in the
							// Colombian scheme. Any other parent aborts the creation, and the
							// catch rolls it back.
							throw new ArgumentOutOfRangeException();
						}

						// Colombian rows never use level 3.
						gruppeID3 = 0;
						if (this.gruppeID2 != 0) // Konto
						{
							// Example: g0=1, g1=2, g2=5 gives 1000+200+5 = 1205. A level-1 row
							// with g0=1, g1=2 gets 1*10+2 = 12 instead.
							this.nummer = (int) this.gruppeID0*1000 + (int)this.gruppeID1*100 + (int)this.gruppeID2;
						}
						else if (gruppeID1 != 0) // Konto
						{
							this.nummer = this.gruppeID0*10 + this.gruppeID1;
						}

					}
					else
					{
					
						// In the other charts GruppeID0 stays 0 and the child is placed one level
						// below the parent, numbered after the highest existing sibling.
						gruppeID0 = 0;
						// Example: for parent (g1=2,g2=5) whose highest GruppeID3 is 3, the new
						// sub-account becomes (2,5,4).
						if (Root.gruppeID2 != 0) //Neues Subkonto
						{
							this.gruppeID1 = Root.gruppeID1;
							this.gruppeID2 = Root.gruppeID2;
							this.gruppeID3 = Root.MaxGruppeID3+1;
						} 
						else if (Root.gruppeID1 != 0) // neue Kontoart
						{
							this.gruppeID1 = Root.gruppeID1;
							this.gruppeID2 = Root.MaxGruppeID2+1;
							gruppeID3 = 0;
						}
						else
						{
							// This is evaluated on the new instance, so MaxGruppeID1 scans the
							// whole side of the current chart. The new row becomes a level-1 node
							// after the highest existing one.
							this.gruppeID1 = MaxGruppeID1+1;
							this.gruppeID2 = 0;
							this.gruppeID3 = 0;
						}
					}

					// The parent's chart number is kept, not fibuParam.SKR.ID.
					skrNummer = Root.SKRNummer;
				}
				else // neue Hauptkontoart
				{
					gruppeID0 = 0;
					this.gruppeID1 = MaxGruppeID1+1;
					this.gruppeID2 = 0;
					this.gruppeID3 = 0;
					// Without a valid RootID the constructor ends here. The catch rolls back and
					// rethrows.
					throw new ArgumentOutOfRangeException();
				}
				bilanzpositionID = dbConn.InsertValues_ID("bilanzaufbau",
					new Parameter("aBezeichnung",Bez),
					new Parameter("GruppeID0",this.gruppeID0),
					new Parameter("GruppeID1",this.gruppeID1),
					new Parameter("GruppeID2",this.gruppeID2),
					new Parameter("GruppeID3",this.gruppeID3),
					new Parameter("SKRNummer",this.skrNummer),
					new Parameter("Nummer",this.nummer),
					new Parameter("eSeite",(int)Seite));
				
				this.seite = Seite;
				this.bezeichnung = Bez;
				// The locker needs the generated ID, so it can only be created after the insert.
				rowLocker = CreateDataRowLocker();
				dbConn.Commit();
				isnew = true;
				modified = true;
			}
			catch(Exception ex)
			{
				// Undoes the insert and any partial work before rethrowing.
				dbConn.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// Inserts a row with caller-supplied group numbers, chart number, sort number and side,
		/// and the translated default label. This runs outside a transaction and leaves isnew and
		/// modified false, so Reject will not delete this row.
		/// </summary>
		public Bilanzposition(User user,string bez,int g0,int g1, int g2, int g3,int skrnummer,int nummer,BilanzSeite seite)
		{
			this.user = user;
			this.dbConn = this.user.Datenbankverbindung;
			fibuParam = FiBuParameter.GetFibuParameter();
			Bezeichnung = Sprachtools.Translate("Neue Position");
			gruppeID0 = g0;
			gruppeID1 = g1;
			gruppeID2 = g2;
			gruppeID3 = g3;
			skrNummer = skrnummer;
			this.nummer = nummer;
			this.seite = seite;
			// Stores the default label rather than a caller label. Rename or Save can change it
			// afterwards.
			bilanzpositionID = dbConn.InsertValues_ID("bilanzaufbau",
				new Parameter("aBezeichnung",this.Bezeichnung),
				new Parameter("GruppeID0",this.gruppeID0),
				new Parameter("GruppeID1",this.gruppeID1),
				new Parameter("GruppeID2",this.gruppeID2),
				new Parameter("GruppeID3",this.gruppeID3),
				new Parameter("SKRNummer",this.skrNummer),
				new Parameter("Nummer",this.nummer),
				new Parameter("eSeite",(int)seite));
			rowLocker = CreateDataRowLocker();
		}

		#endregion


		/// <summary>
		/// Die Bilanzseite
		/// </summary>
		public BilanzSeite Seite
		{
			get 
			{
				return seite;
			}
			set
			{
				seite = value;
			}
		}
		

		

		/// <summary>
		/// Der Benutzer der diese Bilanzposition bearbeitet.
		/// </summary>
		public User User
		{
			get
			{
				return user;
			}
		}
		
		/// <summary>
		/// Ist der Datensatz gelöscht?
		/// </summary>
		public bool Deleted
		{
			get
			{
				return deleted;
			}
		}

		/// <summary>
		/// Ist der Datensatz neu (nicht in der Datenbank)?
		/// </summary>
		public bool IsNew
		{
			get
			{
				return isnew;
			}
			set
			{
				isnew = value;
			}
		}



		/// <summary>
		/// Ist der Datensatz modifiziert?
		/// </summary>
		public bool Modified
		{
			get
			{
				return modified;
			}
		}

		/// <summary>
		/// Gibt den Wert in der Periode zurück
		/// </summary>
		public decimal Wert1
		{
			get
			{
				return wert1;
			}
			set
			{
				wert1 = value;
		
			}
		}

		/// <summary>
		/// Gibt den Wert in der Vergleichsperiode zurück
		/// </summary>
		public decimal Wert2
		{
			get 
			{
				return wert2;
			}
			set
			{
				wert2 = value;
			}
		}
		
		

		/// <summary>
		/// Gruppennummer 0 (On as Wahl oder Apertura)
		/// </summary>
		public int GruppeID0 
		{
			get
			{
				return gruppeID0;
			}
			set
			{
				gruppeID0 = value;
			}
		}
		
		/// <summary>
		/// Gruppennummer 1
		/// </summary>
		public int GruppeID1 
		{
			get
			{
				return gruppeID1;
			}
			set
			{
				gruppeID1 = value;
			}
		}

		/// <summary>
		/// Gruppennummer 2
		/// </summary>
		public int GruppeID2 
		{
			get
			{
				return gruppeID2;
			}
			set
			{
				gruppeID2 = value;
			}
		}

		/// <summary>
		/// Gruppennummer 3
		/// </summary>
		public int GruppeID3 
		{
			get
			{
				return gruppeID3;
			}
			set
			{
				gruppeID3 = value;
			}
		}

		

		/// <summary>
		/// Die ID der Bilanzposition
		/// </summary>
		public int ID 
		{
			get
			{
				return bilanzpositionID;
			}
			// Changing the ID retargets Save, Delete, Rename and later Loads. An already created
			// locker keeps the ID it was created with.
			set
			{
				bilanzpositionID = value;
			}
		}

		/// <summary>
		/// Highest level-1 number on this side of the current chart, taken across every GruppeID0.
		/// </summary>
		private int MaxGruppeID1
		{
			get
			{
				return Convert.ToInt32(dbConn.getScalar(String.Format
					("SELECT MAX(GruppeID1) FROM bilanzaufbau WHERE SKRNummer={0} AND eSeite={1}"
					,fibuParam.SKR.ID,(int)seite)));
			}
		}

		/// <summary>
		/// Scoped to this instance's GruppeID0 and GruppeID1. This is why the constructor calls it
		/// on the parent.
		/// </summary>
		private int MaxGruppeID2
		{
			get
			{
				return Convert.ToInt32(dbConn.getScalar
					(String.Format("SELECT MAX(GruppeID2) FROM bilanzaufbau WHERE SKRNummer={0} AND eSeite={1} AND GruppeID0={2} AND GruppeID1={3}",
												fibuParam.SKR.ID,(int)seite,gruppeID0,gruppeID1)));
										  
			}
		}

		/// <summary>
		/// Scoped to the instance's first three group numbers, i.e. the siblings below one level-2
		/// node.
		/// </summary>
		private int MaxGruppeID3
		{
			get
			{
				return Convert.ToInt32(dbConn.getScalar
						(String.Format("SELECT MAX(GruppeID3) FROM bilanzaufbau WHERE SKRNummer={0} AND eSeite={1} AND GruppeID0={2} AND GruppeID1={3} AND GruppeID2={4}",
					fibuParam.SKR.ID,(int)seite,gruppeID0,gruppeID1,gruppeID2)));
			}
		}

		/// <summary>
		/// Sortierung der Seite
		/// </summary>
		public int Nummer 
		{
			get
			{
				return nummer;
			}
			set
			{
				nummer = value;
			}
		}

		/// <summary>
		/// Auf welche Sachkontorahmen bezieht sich die Bilanzposition
		/// </summary>
		public int SKRNummer 
		{
			get
			{
				return skrNummer;
			}
			set
			{
				skrNummer = value;
			}
		}
		
		/// <summary>
		/// Bezeichnung
		/// </summary>
		public string Bezeichnung 
		{
			get
			{
				return bezeichnung;
			}
			set
			{
				bezeichnung = value;
			}
		}

		/// <summary>
		/// Bezeichnung mit Kontostruktur
		/// </summary>
		public string VollBezeichnung 
		{
			// Builds "ancestor \ ... \ label" from the parent rows, joined with Separators[0].
			// Example: level-2 "Kasse" under level-1 "Umlaufvermögen" gives "Umlaufvermögen \
			// Kasse". Level-1 rows return the plain label.
			get
			{
				string res = bezeichnung;
				if (GruppeID2 == 0 && GruppeID3 == 0)
					return res;

				// 2. Ebene
				string G1;

				if (GruppeID3 == 0) // Konto
				{
					// For a level-2 row, the parent is the level-1 row with the same
					// GruppeID0/GruppeID1 and zero lower levels.
					G1 = dbConn.gettext
						(String.Format("SELECT aBezeichnung FROM bilanzaufbau WHERE "
						+"SKRNummer={0} AND eSeite={1} AND GruppeID0={2} AND GruppeID3=0 AND GruppeID1={3} AND GruppeID2=0",
						fibuParam.SKR.ID,(int)seite,GruppeID0,GruppeID1));
				}
				else // Subkonto
				{
					// For a level-3 row, the level-2 parent is prepended first. Then the level-1
					// grandparent is fetched into G1 for the final prepend.
					G1 = dbConn.gettext
						(String.Format("SELECT aBezeichnung FROM bilanzaufbau WHERE "
						+"SKRNummer={0} AND eSeite={1} AND GruppeID0={2} AND GruppeID3=0 AND GruppeID1={3} AND GruppeID2={4}",
						fibuParam.SKR.ID,(int)seite,GruppeID0,GruppeID1,GruppeID2));
				
					res = String.Format("{0} {1} {2}",G1,Separators[0],res);

					// 2. Ebene
					G1 = dbConn.gettext
							(String.Format("SELECT aBezeichnung FROM bilanzaufbau WHERE "
							+"SKRNummer={0} AND eSeite={1} AND GruppeID0={2} AND GruppeID3=0 AND GruppeID1={3} AND GruppeID2=0",
							fibuParam.SKR.ID,(int)seite,GruppeID0,GruppeID1));

				}


				if (seite == BilanzSeite.Gruppe49) // G0 ist Zugehörigkeit zu Ebenen (OT ,A ,E,..)
				{
                    res = $"{G1} {Separators[0]} {res}";
					// 3. Ebene
					G1 = dbConn.gettext
						(String.Format("SELECT aBezeichnung FROM bilanzaufbau WHERE SKRNummer={0} AND eSeite={1} AND GruppeID0={2} AND GruppeID1=0",
						fibuParam.SKR.ID,(int)seite,GruppeID0));
				}

				// Every branch ends by prepending the last fetched ancestor. When a lookup yields
				// no text, the trim below removes the dangling separator, e.g. " \ Kasse" becomes
				// "Kasse".
				res = $"{G1} {Separators[0]} {res}";

				// Endzeichen abschneiden (falls vorhanden)
				return res.Trim().Trim(Separators).Trim();
			}
		}
		#region "Sonstige Methoden"

		/// <summary>
		/// Erstellt den für die Bilanzposition zuständigen DatabaseRowLocker.
		/// </summary>
		/// <returns>Der erstellte DatabaseRowLocker.</returns>
		private DataRowLocker CreateDataRowLocker()
		{
			// The lock is keyed on the table, its key column and the current ID, and it is taken
			// for User.Current rather than the instance user.
			return new DataRowLocker(User.Current, "bilanzaufbau", "BilanzpositionID", ID);
		}
		

		/// <summary>
		/// Runs in one transaction. For each affected position it sets the sachkonto column of this
		/// side to 0 where that column points at the position: Bilanz1 for Aktiva, Bilanz2 for
		/// Passiva, Bilanz3 for Patrimonio, Bilanz4 otherwise. It then deletes the position row. A
		/// level-3 row removes only itself, while level-2 and level-1 rows remove their whole
		/// subtree. The lock is always released in the finally block.
		/// </summary>
		public void Delete()
		{
			try
			{
				int skr = fibuParam.SKR.ID;
				this.dbConn.BeginTransaction();
				if (gruppeID2 != 0 && gruppeID3 == 0 ) // Warnung wenn Positionen zugeordnet sind
				{
					// Deleting a level-2 position also deletes every position with the same
					// GruppeID0/GruppeID1/GruppeID2 on this side, including itself, after unmapping their
					// accounts.
					foreach (int pid in dbConn.getSingleColumn_Int32
						("SELECT BilanzpositionID FROM bilanzaufbau WHERE SKRNummer="+skr
						+" AND eSeite="+((int)seite)+" AND GruppeID2="+gruppeID2+" AND GruppeID1="+gruppeID1+" AND GruppeID0="+gruppeID0))
					{
						// Unmapping comes before the delete, so no account keeps a reference to a
						// removed position.
						switch (seite)
						{
							case(BilanzSeite.Aktiva):
								dbConn.UpdateValues("sachkonto","SKRNummer=" + skr + " AND Bilanz1=" + pid,new Parameter("Bilanz1",DB_Connection.NullsafeInt(0)));
								break;
							case(BilanzSeite.Passiva):
								dbConn.UpdateValues("sachkonto","SKRNummer=" + skr + " AND Bilanz2=" + pid,new Parameter("Bilanz2",DB_Connection.NullsafeInt(0)));
								break;
							case(BilanzSeite.Patrimonio):
								dbConn.UpdateValues("sachkonto","SKRNummer=" + skr + " AND Bilanz3=" + pid,new Parameter("Bilanz3",DB_Connection.NullsafeInt(0)));
								break;
							default:
								dbConn.UpdateValues("sachkonto","SKRNummer=" + skr + " AND Bilanz4=" + pid,new Parameter("Bilanz4",DB_Connection.NullsafeInt(0)));
								break;
						}
						// Löschen der Position
						
						dbConn.nonquery("DELETE FROM bilanzaufbau WHERE BilanzpositionID=" + pid);
					}
				}
				else if (gruppeID1 != 0 && gruppeID2 == 0) // Warnung wenn Funktionen zugeordnet sind
				{
					// A level-1 row cascades to every row sharing its GruppeID0/GruppeID1 on this
					// side: its level-2 and level-3 descendants and itself.
					foreach (int pid in dbConn.getSingleColumn_Int32
						("SELECT BilanzpositionID FROM bilanzaufbau WHERE SKRNummer="+skr
						+" AND eSeite="+((int)seite)+" AND GruppeID1="+gruppeID1+" AND GruppeID0="+gruppeID0))
					{
						switch (seite)
						{
							case(BilanzSeite.Aktiva):
								dbConn.UpdateValues("sachkonto","SKRNummer=" + skr + " AND Bilanz1=" + pid,new Parameter("Bilanz1",DB_Connection.NullsafeInt(0)));
								break;
							case(BilanzSeite.Passiva):
								dbConn.UpdateValues("sachkonto","SKRNummer=" + skr + " AND Bilanz2=" + pid,new Parameter("Bilanz2",DB_Connection.NullsafeInt(0)));
								break;
							case(BilanzSeite.Patrimonio):
								dbConn.UpdateValues("sachkonto","SKRNummer=" + skr + " AND Bilanz3=" + pid,new Parameter("Bilanz3",DB_Connection.NullsafeInt(0)));
								break;
							default:
								dbConn.UpdateValues("sachkonto","SKRNummer=" + skr + " AND Bilanz4=" + pid,new Parameter("Bilanz4",DB_Connection.NullsafeInt(0)));
								break;
						}
						// Löschen der Position
						dbConn.nonquery("DELETE FROM bilanzaufbau WHERE BilanzpositionID=" + pid);
					}
				}
				// Löschen der Position
				switch (seite)
				{
					case(BilanzSeite.Aktiva):
						dbConn.UpdateValues("sachkonto","Bilanz1=" + bilanzpositionID + " AND SKRNummer=" + skr,new Parameter("Bilanz1",DB_Connection.NullsafeInt(0)));
						break;
					case(BilanzSeite.Passiva):
						dbConn.UpdateValues("sachkonto","Bilanz2=" + bilanzpositionID + " AND SKRNummer=" + skr,new Parameter("Bilanz2",DB_Connection.NullsafeInt(0)));
						break;
					case(BilanzSeite.Patrimonio):
						dbConn.UpdateValues("sachkonto","Bilanz3=" + bilanzpositionID + " AND SKRNummer=" + skr,new Parameter("Bilanz3",DB_Connection.NullsafeInt(0)));
						break;
					default:
						dbConn.UpdateValues("sachkonto","Bilanz4=" + bilanzpositionID + " AND SKRNummer=" + skr,new Parameter("Bilanz4",DB_Connection.NullsafeInt(0)));
						break;
				}
				// Löschen der Position
				dbConn.nonquery("DELETE FROM bilanzaufbau WHERE BilanzpositionID=" + bilanzpositionID);
				this.dbConn.Commit();
				// These flags change only after a successful commit. On failure they keep their
				// old values.
				deleted = true;
				modified = false;
			}
			catch(Exception ex)
			{
				this.dbConn.Rollback();
				throw ex;
			}
			finally
			{
				// The lock is released even when the delete fails and is rethrown.
				LeaveEditmode();
			}
		}

		/// <summary>
		/// Returns the lowest integer from StartWert to MaxWert that the query did not return.
		/// Example: existing {1,2,4} with range 1..9 gives 3. If every number is taken, it throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private int FindeFreieNummer(string SQL,int StartWert, int MaxWert)
		{
			List<int> vorhandeneNr =  dbConn.getSingleColumn_Int32(SQL);
			for (int i = StartWert;i <= MaxWert; i++)
			{
				if (!vorhandeneNr.Contains(i))
					return i;
			}
			throw new ArgumentOutOfRangeException();
		}
		
		/// <summary>
		/// Bearbeitung der Position beenden.
		/// </summary>
		public void LeaveEditmode()
		{
			// Does nothing when no locker was ever created.
			if (rowLocker != null)
				rowLocker.LeaveEditmode();
		}
		
		/// <summary>
		/// Datensatz Laden
		/// </summary>
		private void Load()
		{
			// Overwrites every field, including wert1 and wert2, from the stored row. Any failure,
			// including a missing row, surfaces as one generic ApplicationException that names
			// only the ID.
			try
			{
				using (IDataReaderEx Reader = dbConn.getResultReaderEx("SELECT * FROM bilanzaufbau WHERE BilanzpositionID=" + bilanzpositionID))
				{
					if (!Reader.Read())
						throw new ApplicationException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", ID));
					
					bezeichnung = Reader.GetString("aBezeichnung");
					nummer = Reader.GetInt32("Nummer");
					seite = (BilanzSeite) Reader.GetInt32("eSeite");
					gruppeID0 = Reader.GetNullsafeInt("GruppeID0");
					gruppeID1 = Reader.GetNullsafeInt("GruppeID1");
					gruppeID2 = Reader.GetNullsafeInt("GruppeID2");
					gruppeID3 = Reader.GetNullsafeInt("GruppeID3");
					skrNummer = Reader.GetNullsafeInt("SKRNummer");
					wert1 = Reader.GetDecimal("fpWert1");
					wert2 = Reader.GetDecimal("fpWert2");
				}
				// Each Load, including the reload in QueryEditmode, replaces the locker with a new
				// instance.
				rowLocker = CreateDataRowLocker();
			}
			catch (Exception) 
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Bilanzpositions #{0}\" aufgetreten", ID));
			}
		}
		
		/// <summary>
		/// Prüft, ob das Bilanz Position geöffnet werden kann.
		/// </summary>
		/// <returns>Geöffnet werden kann = true.</returns>
		public bool QueryEditmode()
		{
			try
			{
				// Reloads only after the lock is granted, so editing starts from the current
				// stored values. A lock held by another user arrives as EditmodeFailedException
				// and is rethrown with that user's full name.
				if (rowLocker.QueryEditmode())
				{
					Load();
					return true;
				}

				return false;
			}
			catch (EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Position kann nicht bearbeitet werden, da sie bereits von {0} bearbeitet wird.", ex.User.VollName));
			}
		}
		
		/// <summary>
		/// Verwirft alle nicht gespeicherten Änderung an diese Position.
		/// </summary>
		public void Reject()
		{
			// A new row was already inserted by its constructor, so rejecting it deletes it. For
			// existing rows only the flag is cleared; in-memory field changes are not undone.
			if (isnew)
				Delete();
			
			modified = false;
		}
		
		/// <summary>
		/// Writes the label immediately, outside any transaction, and does not change modified or
		/// isnew.
		/// </summary>
		public void Rename(string Newlabel)
		{
			dbConn.UpdateValues("bilanzaufbau","BilanzpositionID="+bilanzpositionID,
				new Parameter("aBezeichnung",Newlabel));
			this.Bezeichnung = Newlabel;
		}

		/// <summary>
		/// Sums credit minus debit per account over periods VonID to BisID for the accounts mapped
		/// to this position. It uses column Bilanz1 when the side value is 0 and Bilanz2 otherwise.
		/// Example: Haben 500, Soll 200 gives Umsatz1 = 300.
		/// </summary>
		private ZephirDataTable SachkontoUmsatzLaden(int VonID,int BisID)
		{
			string sql = "SELECT s.Nummer,s.SachkontoID,s.Bilanz1,s.Bilanz2,s.aBezeichnung"
				+",SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll) AS Umsatz1 FROM buchungsvorgang bv LEFT JOIN buchung b"
				+" ON b.buchungID=bv.buchungID LEFT JOIN "+User.Current.table
				+" us ON b.BearbeiterID=us.UserID LEFT JOIN buchungsperiode bp"
				+" ON b.PeriodeID=bp.PeriodeID LEFT JOIN sachkonto s"
				+" ON bv.KontoID=s.SachkontoID AND bv.eKontoArtKonto="+KontoArt.Sachkonto.ID 
				+" WHERE s.SKRNummer="+fibuParam.SKR.ID
				+" AND bp.PeriodeID>="+VonID
				+" AND bp.PeriodeID<="+BisID
				+" AND s.Bilanz"+((int)seite==0?'1':'2')+"="+this.ID
				+" GROUP BY s.Nummer";
			
			return new ZephirDataTable(dbConn,sql);
		}

		/// <summary>
		/// The first query selects every mapped account with postings in either range, so Umsatz1
		/// and Umsatz2 both start as the combined sum. The loop then replaces them per row with
		/// separate sums. Example: 300 in the current range and 120 in the comparison range give
		/// 420 at first, then 300 and 120.
		/// </summary>
		private ZephirDataTable SachkontoUmsatzLaden(int VonID,int BisID,int VvonID, int VbisID )
		{
			string Sachkonto = "s.SKRNummer="+fibuParam.SKR.ID;
			string ZephirSQLUmsatz = "SELECT SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll)"
				+ " FROM Buchungsvorgang bv "
				+ " LEFT JOIN buchung b ON b.buchungID = bv.buchungID LEFT JOIN buchungsperiode bp ON b.PeriodeID = bp.PeriodeID "
				+ " LEFT JOIN Sachkonto s ON bv.KontoID= s.SachkontoID AND bv.eKontoArtKonto="
				+ KontoArt.Sachkonto.ID;

			string sql = "SELECT s.Nummer,s.SachkontoID,s.Bilanz1,s.Bilanz2,s.aBezeichnung"
				+",SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll) AS Umsatz1"
				+",SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as Umsatz2"
				+" FROM Buchungsvorgang bv"
				+" LEFT JOIN buchung b ON b.buchungID=bv.buchungID"
				+" LEFT JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID"
				+" LEFT JOIN Sachkonto s"
				+" ON bv.KontoID=s.SachkontoID AND bv.eKontoArtKonto="+KontoArt.Sachkonto.ID 
				+" WHERE "+Sachkonto
				+" AND (bp.PeriodeID>="+VonID
				+" AND bp.PeriodeID<="+BisID
				+" OR bp.PeriodeID>="+VvonID
				+" AND bp.PeriodeID<="+VbisID
				+") AND s.Bilanz"+((int)seite==0?'1':'2')+"="+this.ID
				+" GROUP BY s.Nummer";
		
			
			ZephirDataTable dt = new ZephirDataTable(dbConn,sql);
			dt.First();

			while (!dt.EOF)
			{
				sql = ZephirSQLUmsatz
					+ " WHERE s.SachkontoID="+dt.GetInt32("SachkontoID")
					+" AND "+Sachkonto
					+" AND bp.PeriodeID>="+VonID
					+" AND bp.PeriodeID<="+BisID;
					// Each account costs two extra scalar queries, one per period range.
					dt["Umsatz1"]=Convert.ToDecimal(dbConn.getScalar(sql));

					sql = ZephirSQLUmsatz
					+ " WHERE s.SachkontoID="+dt.GetInt32("SachkontoID")
					+" AND "+Sachkonto
					+" AND bp.PeriodeID>="+VvonID
					+" AND bp.PeriodeID<="+VbisID;
					dt["Umsatz2"]=Convert.ToDecimal(dbConn.getScalar(sql));
					dt.Next();
			}

			return dt;
			
		}
		
		/// <summary>
		/// Writes all structural fields in a transaction; fpWert1 and fpWert2 are not written. A
		/// duplicate key turns into a translated ApplicationException. The flags are cleared only
		/// after commit.
		/// </summary>
		public void Save()
		{
			try 
			{
				this.dbConn.BeginTransaction();
				dbConn.UpdateValues("bilanzaufbau","BilanzpositionID=" + bilanzpositionID,
					new Parameter("aBezeichnung",bezeichnung),
					new Parameter("GruppeID0",gruppeID0),
					new Parameter("GruppeID1",gruppeID1),
					new Parameter("GruppeID2",gruppeID2),
					new Parameter("GruppeID3",gruppeID3),
					new Parameter("SKRNummer",skrNummer),
					new Parameter("eSeite",(int)seite),
					new Parameter("Nummer",nummer));
				dbConn.Commit();
				modified = false;
				isnew = false;
			}
			catch(ZephirDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Bilanzpositionnummer schon vergeben!"));
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
		}

		

		/// <summary>
		/// The property setters do not touch modified, so callers call this after changing fields.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}

		public decimal WertErmitteln()
		{
						
			// A level-1 position sums all rows with the same GruppeID0/GruppeID1 in this chart, on
			// its own side; its own fpWert1 is part of that sum.
			if (GruppeID2 == 0)
			{
				return Convert.ToDecimal(dbConn.getScalar
					("SELECT SUM(fpWert1) FROM bilanzaufbau WHERE SKRNummer="+ fibuParam.SKR.ID
					+" AND eSeite="+((int)seite)+" AND GruppeID0="+GruppeID0+" AND GruppeID1="+GruppeID1));
			}

			// A level-2 position sums all rows of its side sharing its GruppeID0 to GruppeID2; only level-3
			// rows return their own loaded value.
			if (GruppeID3 == 0)
			{
				return Convert.ToDecimal(dbConn.getScalar
					("SELECT SUM(fpWert1) FROM bilanzaufbau WHERE SKRNummer="+ fibuParam.SKR.ID
					+" AND eSeite="+((int)seite)+" AND GruppeID0="+GruppeID0+" AND GruppeID1="+GruppeID1
					+" AND GruppeID2="+GruppeID2));
			}
			// Level-3 rows return the value from the last Load, not a fresh sum. All returned
			// values depend on the last BilanzLaden run having filled fpWert1.
			return wert1;
			
		}
		#endregion

		#region "Static Methods"
		/// <summary>
		/// Erstellt aus dem SKR ein ZephirDataTable mit der Bilanzstrucktur
		/// </summary>
		public static ZephirDataTable Bilanz(BilanzSeite Seite)
		{
			// Side values below 3 filter on eSeite. Values from 3 upward instead select rows with
			// GruppeID0 > 3 on any side. Ordering by the four group numbers puts a parent before
			// its children, because zeros sort first: (1,2,0,0) comes before (1,2,5,0).
			int seite = (int)Seite;

			return new ZephirDataTable(
				User.Current.Datenbankverbindung,
				"bilanzaufbau",
				"SELECT * FROM bilanzaufbau WHERE SKRNummer="+ FiBuParameter.GetFibuParameter().SKR.ID
				+ (seite<3?" AND eSeite="+seite :" AND GruppeID0>3")
				+" ORDER BY GruppeID0,GruppeID1,GruppeID2,GruppeID3",
				null,
				"BilanzpositionID");
		}

		/// <summary>
		/// Belasten der Planungswerte im Buchungsstapel
		/// </summary>
		public static void BilanzLaden(int VonID,int BisID, AuswertungsBereich Bereich)
		{
			// Aggregates each account's turnover over periods VonID to BisID, excluding postings
			// with a SubSachKontoID. Each qualifying account gets a detail row in
			// kontenauswertung, and its amount is added to the fpWert1 of its mapped position.
			// Everything runs in one transaction that is rolled back on any error.
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			try
			{
				Bilanzposition.Jahresergebnis = 0;
				Bilanzposition.Bilanzsumme = 0;
				dbConn.BeginTransaction();
				
				// Required because the updates below add onto fpWert1. Without the reset, values
				// from earlier runs would accumulate.
				dbConn.nonquery("UPDATE bilanzaufbau SET fpwert1=0,fpWert2=0"
					+" WHERE SKRNummer ="+ FiBuParameter.GetFibuParameter().SKR.ID);
				// Empties the whole detail table, not just the rows of the current chart.
				dbConn.nonquery("DELETE FROM kontenauswertung");

				
				ZephirDataTable Konten;

				string sql = "SELECT s.Bilanz1,s.Bilanz2,s.SachkontoID,s.Nummer,s.aBezeichnung"
					+",SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll) AS Umsatz1"
					+" FROM buchungsvorgang bv"					
					+" LEFT JOIN buchung b ON b.BuchungID=bv.BuchungID"
					+" LEFT JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID"
					+" LEFT JOIN Sachkonto s ON bv.KontoID=s.SachkontoID AND bv.eKontoArtKonto="
					+KontoArt.Sachkonto.ID 
					+" WHERE s.SKRNummer="+ FiBuParameter.GetFibuParameter().SKR.ID
					+" AND bp.PeriodeID>="+VonID
					+" AND bp.PeriodeID<="+BisID
					+" AND SubSachKontoID IS NULL";

				// Journal keeps only postings with eStapelKennzeichen 1 and Stapel only those with
				// 0. Any other range applies no such filter.
				if (Bereich == AuswertungsBereich.Journal)
					sql +=" AND b.eStapelKennzeichen=1";
                else if (Bereich == AuswertungsBereich.Stapel)
                    sql += " AND b.eStapelKennzeichen=0";

				// Aktivista
				string sqla = sql	+ " AND s.Bilanz1>0 GROUP BY s.Nummer";
				
				Konten = new ZephirDataTable(dbConn,sqla);
				Konten.First();

				while (!Konten.EOF)
				{
					// An account mapped only to Aktiva always lands here. An account mapped to
					// both sides lands here only when its balance is negative. Example: Haben 100,
					// Soll 400 gives Umsatz1 = -300, and 300 is added to the Aktiva position.
					if ((Konten.GetDecimal("Umsatz1") < 0 && Konten.GetNullsafeInt("Bilanz2") > 0)
						||  Konten.GetNullsafeInt("Bilanz2") == 0) // drehen Aktiva
					{
						// Werte auf Sachkonto und zugeordneten Subkonten eintragen
						decimal Wert = -Konten.GetDecimal("Umsatz1");
						
						dbConn.InsertValues_ID("kontenauswertung",
							new Parameter("Nummer",Konten.GetInt32("Nummer")),
							new Parameter("SachkontoID",Konten.GetInt32("SachkontoID")),
							new Parameter("PositionID",Konten.GetNullsafeInt("Bilanz1")),
							new Parameter("aBezeichnung",Konten.GetString("aBezeichnung")),
							new Parameter("fpWert1",Wert));
						
						// The increment is evaluated in SQL, so several accounts mapped to the
						// same position add up.
						dbConn.UpdateValues("bilanzaufbau"
							,"BilanzPositionID="+Konten.GetNullsafeInt("Bilanz1")
							,new Parameter("fpWert1",new DBValue("fpWert1+"+DbTools.ValueToDBValue(Wert))));
						
					}
					Konten.Next();
				}
				
				// Passiva
				sqla = sql+ " AND s.Bilanz2>0 GROUP BY s.Nummer";
				Konten = new ZephirDataTable(dbConn,sqla);
				Konten.First();

				while (!Konten.EOF)
				{
					// Mirror of the Aktiva rule: either the account is mapped only to Passiva, or
					// its balance is positive. An account mapped to both sides with a balance of
					// exactly 0 is posted on neither side.
					if ((Konten.GetDecimal("Umsatz1") > 0 && Konten.GetNullsafeInt("Bilanz1") > 0) 
						||  Konten.GetNullsafeInt("Bilanz1") == 0)// drehen Passiva
					{
						// Werte auf Sachkonto und zugeordneten Subkonten eintragen
						decimal Wert = Konten.GetDecimal("Umsatz1");
						
						dbConn.InsertValues_ID("kontenauswertung",
							new Parameter("Nummer",Konten.GetInt32("Nummer")),
							new Parameter("SachkontoID",Konten.GetInt32("SachkontoID")),
							new Parameter("PositionID",Konten.GetNullsafeInt("Bilanz2")),
							new Parameter("aBezeichnung",Konten.GetString("aBezeichnung")),
							new Parameter("fpWert1",Wert));
						
						dbConn.UpdateValues("bilanzaufbau"
							,"BilanzPositionID="+Konten.GetString("Bilanz2")
							,new Parameter("fpWert1",new DBValue("fpWert1+"+DbTools.ValueToDBValue(Wert))));

						// Only accounts mapped to position ID 2151 feed Jahresergebnis.
						if (Konten.GetNullsafeInt("Bilanz2")==2151) // Sachkonto Jahresergebnis
							Bilanzposition.Jahresergebnis += Konten.GetDecimal("Umsatz1");
						
						// Only passive-side amounts go into this total.
						Bilanzposition.Bilanzsumme = Bilanzposition.Bilanzsumme + Konten.GetDecimal("Umsatz1");

					}
					
					Konten.Next();
				}

				dbConn.Commit();
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// Same flow as the single-period overload, with a second range whose amounts go into
		/// fpWert2. An account qualifies when either period meets the side rule. Each period's
		/// amount is added only if that period meets it, otherwise it stays 0.
		/// </summary>
		public static void BilanzLaden(int VonID,int BisID,int VvonID, int VbisID, AuswertungsBereich Bereich)
		{
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			try
			{
				Bilanzposition.Jahresergebnis = 0;
				Bilanzposition.Bilanzsumme = 0;
				dbConn.BeginTransaction();
				// Initialisierung

				dbConn.nonquery("UPDATE bilanzaufbau SET fpWert1=0,fpWert2=0"
					+" WHERE SKRNummer ="+FiBuParameter.GetFibuParameter().SKR.ID);
				
				dbConn.nonquery("DELETE FROM kontenauswertung");

				ZephirDataTable Konten;

				int skr = FiBuParameter.GetFibuParameter().SKR.ID;
				string sql = "SELECT s.Bilanz1,s.Bilanz2,s.SachkontoID,s.Nummer,s.aBezeichnung"
					+", SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll) AS Umsatz1"
					+",SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll) AS Umsatz2"
					+" FROM buchungsvorgang bv"					
					+" LEFT JOIN buchung b ON b.BuchungID=bv.BuchungID"
					+" LEFT JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID"
					+" LEFT JOIN sachkonto s ON bv.KontoID=s.SachkontoID"
					+" AND bv.eKontoArtKonto="+KontoArt.Sachkonto.ID 
					+" WHERE s.SKRNummer="+skr
					+" AND SubSachKontoID IS NULL" ;
				
				string sumUmsatz = "SELECT SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll) "
					+" FROM buchungsvorgang bv "					
					+" LEFT JOIN buchung b ON b.BuchungID=bv.BuchungID"
					+" LEFT JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID "
					+" LEFT JOIN Sachkonto s ON bv.KontoID=s.SachkontoID"
					+ " AND bv.eKontoArtKonto="+KontoArt.Sachkonto.ID 
					+" WHERE s.SKRNummer="+skr
					+" AND SubSachKontoID IS NULL" ;
				// Weitere Selektion
				if (Bereich==AuswertungsBereich.Journal)
				{
					sql +=" AND b.eStapelKennzeichen=1";
					sumUmsatz  +=" AND b.eStapelKennzeichen=1";
				}
				else if (Bereich==AuswertungsBereich.Stapel)
				{
					sql +=" AND b.eStapelKennzeichen=0";
					sumUmsatz  +=" AND b.eStapelKennzeichen=0";
				}
				
				

				// Selects the accounts with postings in either range. The combined sums from this
				// query are replaced per account below.
				string sqlGroup = " AND (bp.PeriodeID>="+VonID
					+" AND bp.PeriodeID<="+BisID
					+" OR bp.PeriodeID>="+VvonID
					+" AND bp.PeriodeID<="+VbisID
					+") AND (s.Bilanz1>0 ) GROUP BY s.Nummer";
				
				// Aktivkonten
				Konten = new ZephirDataTable(dbConn,sql+sqlGroup);
				Konten.First();
				while (!Konten.EOF)
				{
					sqlGroup = " AND s.SachkontoID="+Konten.GetInt32("SachkontoID")
						+" AND bp.PeriodeID>="+VonID+" AND bp.PeriodeID<="+BisID + " AND s.Bilanz1>0 GROUP BY s.Nummer";

					// The appended GROUP BY yields one group for the single account, so the scalar
					// is that account's sum for the first range.
					Konten["Umsatz1"] =
						Convert.ToDecimal(dbConn.getScalar(sumUmsatz+sqlGroup));
					
					sqlGroup = " AND s.SachkontoID = "+Konten.GetInt32("SachkontoID")
						+" AND bp.PeriodeID>="+VvonID
						+" AND bp.PeriodeID<="+VbisID+" AND s.Bilanz1>0 GROUP BY s.Nummer";
				
					Konten["Umsatz2"] =
						Convert.ToDecimal(dbConn.getScalar(sumUmsatz+sqlGroup));
						
					// Example: an account mapped to both sides with Umsatz1 = -50 and Umsatz2 = 80
					// qualifies here. WertVJ becomes 50 and WertakJ stays 0; the 80 qualifies in
					// the Passiva loop instead.
					if (Konten.GetDecimal("Umsatz1") < 0 && Konten.GetNullsafeInt("Bilanz2") >0
						|| Konten.GetDecimal("Umsatz2") < 0 && Konten.GetNullsafeInt("Bilanz2")>0
						||  Konten.GetNullsafeInt("Bilanz2") == 0)
					{
						// Werte auf Sachkonto und zugeordneten Subkonten eintragen
						decimal WertVJ=0,WertakJ=0;
						
						// Aktuelle Periode
						if (Konten.GetDecimal("Umsatz1") < 0 && Konten.GetNullsafeInt("Bilanz2") >0
							||  Konten.GetNullsafeInt("Bilanz2") == 0)
						{
							WertVJ = -Konten.GetDecimal("Umsatz1");
						}

						// Vorjahr
						if (Konten.GetDecimal("Umsatz2") < 0 && Konten.GetNullsafeInt("Bilanz2") >0
							|| Konten.GetNullsafeInt("Bilanz2") == 0)
						{
							WertakJ = -Konten.GetDecimal("Umsatz2");
						}


						dbConn.InsertValues_ID("kontenauswertung",
							new Parameter("Nummer",Konten.GetInt32("Nummer")),
							new Parameter("SachkontoID",Konten.GetInt32("SachkontoID")),
							new Parameter("PositionID",Konten.GetNullsafeInt("Bilanz1")),
							new Parameter("aBezeichnung",Konten.GetString("aBezeichnung")),
							new Parameter("fpWert1",WertVJ),
							new Parameter("fpWert2",WertakJ));
						
						// WertVJ goes into fpWert1 and WertakJ into fpWert2, both as SQL-side
						// increments.
						dbConn.UpdateValues("bilanzaufbau"
							,"BilanzPositionID="+Konten.GetString("Bilanz1")
							,new Parameter("fpWert1",new DBValue("fpWert1+"+DbTools.ValueToDBValue(WertVJ)))
							,new Parameter("fpWert2",new DBValue("fpWert2+"+DbTools.ValueToDBValue(WertakJ))));
                    }
					
					Konten.Next();
				}
				

				// Passivkonten
				sqlGroup = " AND (bp.PeriodeID>="+VonID
					+" AND bp.PeriodeID<="+BisID
					+" OR bp.PeriodeID>="+VvonID
					+" AND bp.PeriodeID<="+VbisID
					+") AND (s.Bilanz2>0) GROUP BY s.Nummer";
				Konten = new ZephirDataTable(dbConn,sql+sqlGroup);
				Konten.First();
				while (!Konten.EOF)
				{
					sqlGroup = " AND s.SachkontoID="+Konten.GetInt32("SachkontoID")
						+" AND bp.PeriodeID>="+VonID
						+" AND bp.PeriodeID<="+BisID+" AND s.Bilanz2 >0 GROUP BY s.Nummer";
					
					Konten["Umsatz1"] =
						Convert.ToDecimal(dbConn.getScalar(sumUmsatz+sqlGroup));
					
					sqlGroup = " AND s.SachkontoID="+Konten.GetInt32("SachkontoID")
						+ " AND bp.PeriodeID>="+VvonID+" AND bp.PeriodeID<="+VbisID+" AND s.Bilanz2>0 GROUP BY s.Nummer";
					
					Konten["Umsatz2"] =
						Convert.ToDecimal(dbConn.getScalar(sumUmsatz+sqlGroup));

					// Passive counterpart: a period's amount counts when it is positive or when
					// the account has no Aktiva mapping.
					if (Konten.GetDecimal("Umsatz1") > 0 && Konten.GetNullsafeInt("Bilanz1") >0
						|| Konten.GetDecimal("Umsatz2") > 0 && Konten.GetNullsafeInt("Bilanz1")>0
						||  Konten.GetNullsafeInt("Bilanz1") == 0)
					{
						// Werte auf Sachkonto und zugeordneten Subkonten eintragen
						decimal WertVJ=0,WertakJ=0;
						
						if (Konten.GetDecimal("Umsatz1") > 0 && Konten.GetNullsafeInt("Bilanz1")>0
							|| Konten.GetNullsafeInt("Bilanz1") == 0)
						{
							WertVJ = Konten.GetDecimal("Umsatz1");
						}

						if (Konten.GetDecimal("Umsatz2") > 0 && Konten.GetNullsafeInt("Bilanz1")>0
							|| Konten.GetNullsafeInt("Bilanz1") == 0)
						{
							WertakJ = Konten.GetDecimal("Umsatz2");
						}

						dbConn.InsertValues_ID("kontenauswertung",
							new Parameter("Nummer",Konten.GetInt32("Nummer")),
							new Parameter("SachkontoID",Konten.GetInt32("SachkontoID")),
							new Parameter("PositionID",Konten.GetNullsafeInt("Bilanz2")),
							new Parameter("aBezeichnung",Konten.GetString("aBezeichnung")),
							new Parameter("fpWert1",WertVJ),
							new Parameter("fpWert2",WertakJ));
						
						dbConn.UpdateValues("bilanzaufbau"
							,"BilanzPositionID="+Konten.GetNullsafeInt("Bilanz2")
							,new Parameter("fpWert1",new DBValue("fpWert1+"+DbTools.ValueToDBValue(WertVJ)))
							,new Parameter("fpWert2",new DBValue("fpWert2+"+DbTools.ValueToDBValue(WertakJ))));

						if (Konten.GetNullsafeInt("Bilanz2")==2151) // Sachkonto Jahresergebnis
							Jahresergebnis += Konten.GetDecimal("Umsatz1");
						
						// As in the single-period overload, only the first range's passive amounts
						// build the totals. Comparison amounts do not.
						Bilanzposition.Bilanzsumme = Bilanzposition.Bilanzsumme + Konten.GetDecimal("Umsatz1");
					}
					
					Konten.Next();
				}
				dbConn.Commit();
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// Looks up a position by exact label on one side of the current chart. If nothing matches,
		/// it passes -1 to the loading constructor, whose Load throws unless a row with that ID
		/// exists.
		/// </summary>
		public static Bilanzposition BilanzPositionLaden(User User,string Bezeichnung,BilanzSeite Seite)
		{
			object ID = User.Datenbankverbindung.getScalar(
				"SELECT BilanzpositionID FROM bilanzaufbau WHERE SKRNummer="+ FiBuParameter.GetFibuParameter().SKR.ID 
				+" AND eSeite="+((int)Seite) 
				+" AND aBezeichnung="+DbTools.ValueToDBValue(Bezeichnung));

			if (ID == null)
			{
				return new Bilanzposition(User,-1);
			}
			return new Bilanzposition(User,Convert.ToInt32(ID));
		}

		/// <summary>
		/// An invalid ID gives an empty string. Otherwise the row is loaded and its ancestor path
		/// is returned, which costs one load plus up to three label queries.
		/// </summary>
		public static string FullPath(User User, int PK)
		{
			if (!DatensatzToolkit.IsValidID(PK))
				return "";
			else
				return new Bilanzposition(User,PK).VollBezeichnung;
		}

		public static bool Verschieben(User User,Bilanzposition Old,Bilanzposition Ziel)
		{
			return true;
		}

		#endregion
	}
}
