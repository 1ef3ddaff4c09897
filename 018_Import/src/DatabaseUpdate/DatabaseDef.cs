/*
 * Compares the tables of an old and a new database and writes SQL update scripts that turn the old
 * schema into the new one, using table and field rename mappings kept in the db_updates database.
 * Load_FieldMapping must run first: it fills Table_Mapping and Tables, which Load_OldDB attaches
 * to the old tables and CompareTables reads. tabula_rasa loads both schemas on a first run, pairs
 * tables, fields, keys and foreign keys, tags each definition (Add, Drop, Modify, Rename, Checked)
 * and builds the script in a fixed drop-then-create order, split into numbered temporary files.
 * The Add_ and Drop_ pair methods let a caller change pairings, and SaveZ writes the resulting
 * mappings back. Progress events are throttled using line_count and max_lines.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Collections;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace DatabaseUpdate
{
	/// <summary>
	/// Datenbankdefinition zum Update der DB.
	/// </summary>
	public class DatabaseDef
	{
		/// <summary>
		/// Connection of the update user. Load_FieldMapping and SaveZ switch it to db_updates and
		/// then back to the database it was on before.
		/// </summary>
		private DB_Connection dbc = null;
		/// <summary>
		/// User of the new database. It supplies the new schema and is logged out after loading
		/// unless it is the same object as user_upd.
		/// </summary>
		private User user_neu = null;
		/// <summary>
		/// User of the old database. It is logged out after Load_OldDB unless it is the same object
		/// as user_upd.
		/// </summary>
		private User user_alt = null;
		/// <summary>
		/// User whose connection (dbc) holds the mapping tables; it is never logged out here.
		/// </summary>
		private User user_upd = null;
		private string db_alt;
		private string db_neu;
		/// <summary>
		/// Definitions of the new database's tables, filled by Load_NewDB or Load_NewDB_Ex.
		/// </summary>
		public TableDef[] tblDefN;
		/// <summary>
		/// Definitions of the old database's tables, filled by Load_OldDB.
		/// </summary>
		public TableDef[] tblDefA;
		/// <summary>
		/// Matched old/new table pairs built by CompareTables. Add_TablePair and Drop_TablePair
		/// replace the array with a copy one element longer or shorter.
		/// </summary>
		public Table_Pair[] tab_pairs;
		public readonly string Version = "";
		/// <summary>
		/// Base path of the script files. The files are named this path plus "-0.sql" up to
		/// "-(max_scripts-1).sql".
		/// </summary>
		public readonly string UpdateFileName = "";
		/// <summary>
		/// Optional list of new tables. When it is set, Load_NewDB_Ex reads only these tables
		/// instead of all of them.
		/// </summary>
		public readonly string[] tableNames;
		/// <summary>
		/// Number of script files to write: one, plus one for each active Support.Aktiv entry from
		/// index 1 to 5. This equals the number of $DLL_ markers that Append_Script can add, plus
		/// one.
		/// </summary>
		public readonly int max_scripts = 0;
		/// <summary>
		/// Update row for Version, its stored script snippets and its table mappings. These are
		/// loaded by Load_FieldMapping and saved by SaveZ.
		/// </summary>
		internal FenvitoDataTable zdtUpd;
		internal FenvitoDataTable zdtTab;
		internal FenvitoDataTable zdtScripts;
		/// <summary>
		/// Script chunks in output order. Each entry is written with one WriteLine, and entries
		/// starting with "\r\n$DLL_" switch output to the next file.
		/// </summary>
		private ArrayList script = new ArrayList();
		/// <summary>SortedList Tabellenmapping.</summary>
		public SortedList Table_Mapping;
		/// <summary>SortedList alt -> SortedList alt, neu.</summary>
		public SortedList Tables;
		/// <summary>
		/// Quote characters that Cleaner strips from both ends of a string.
		/// </summary>
		private char[] cc = new char[] { '\'', '`' };
		/// <summary>
		/// Progress throttling: line_count counts processed units, max_lines is the expected total,
		/// and last_percent is the threshold the next percentage must exceed. After the files are
		/// written, max_lines holds the number of lines written.
		/// </summary>
		internal int max_lines = 0;
		internal int last_percent = 0;
		internal int line_count = 0;
		/// <summary>
		/// Statement whose single result column lists the tables of the connected database.
		/// </summary>
		private string _SQL = "SHOW TABLES";

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public DatabaseDef()
		{
			user_neu = user_alt = user_upd = null;
			dbc = null;
		}

		/// <summary>
		/// Sets up a comparison limited to TableNames. The same user serves as new user and update
		/// user, no old user is set, Version stays empty and max_scripts is 0.
		/// </summary>
		public DatabaseDef(User user, string[] TableNames)
		{
			user_neu = user;
			user_alt = null;
			user_upd = user;
			dbc = user.Datenbankverbindung;
			max_scripts = 0;
			tableNames = TableNames;
		}
		
		/// <summary>
		/// Sets up a full old-to-new comparison. For example, Version "1.2.3" gives UpdateFileName
		/// "&lt;temp&gt;DBUpdate-1_2_3", and with Support.Aktiv[2] and Support.Aktiv[4] true,
		/// max_scripts becomes 3.
		/// </summary>
		public DatabaseDef(User User1, User User2, User User_Upd, string Version)
		{
			user_neu = User1;
			user_alt = User2;
			user_upd = User_Upd;
			dbc = user_upd.Datenbankverbindung;
			this.Version = Version;
			this.UpdateFileName = Path.GetTempPath() + @"DBUpdate-" + Version.Replace('.','_');
			max_scripts = 1;
			for (int i=1;i<6;i++)
			{
				if (Support.Aktiv[i]==true)
				{
					max_scripts++;
				}
			}
		}

		public void Load_FieldMapping()
		{
			// Remembered so the connection can be switched back after reading db_updates.
			string projdb = dbc.Database;
			dbc.nonquery ("use db_updates");
			// Backslashes and single quotes in Version are doubled before Version is placed inside
			// the quoted SQL literal.
			zdtUpd = new FenvitoDataTable(dbc,"updates","SELECT * FROM Updates WHERE aVersion='"+Version.Replace("\\","\\\\").Replace("'","''")+"'",null, new string[] {"UpdateID"});
			ColumnDescriptor[] coldef;
			SortedList fieldslist;
			FenvitoDataTable zdtFld;
			string a;
			string b;
			int c;

			// Without an update row nothing else can be loaded, so the connection is switched back
			// before the exception leaves the method.
			if (zdtUpd.RowCount==0)
			{
				dbc.nonquery ("use "+projdb);
				throw new Exception(Sprachtools.Translate("Keine Updateversion gefunden."));
			}

			zdtScripts = new FenvitoDataTable(dbc,"Scripts","SELECT * FROM Scripts WHERE UpdateID="+zdtUpd.GetString("UpdateID"),null, new string[] {"ScriptID"});
			coldef = new ColumnDescriptor[1];
			// Exists is an extra in-memory column. SaveZ sets it on the rows it keeps and deletes
			// the rows where it is not set.
			coldef[0] = new ColumnDescriptor("Exists","Byte");
			zdtTab = new FenvitoDataTable(dbc,"Tabellen","SELECT * FROM Tabellen WHERE UpdateID="+zdtUpd.GetString("UpdateID"),coldef, new string[] {"TabelleID"});
			Tables = new SortedList(zdtTab.RowCount);
			Table_Mapping = new SortedList();
			zdtTab.First();
			while(!zdtTab.EOF)
			{
				// aName is the old table name and aName_Neu the new one. An empty aName_Neu adds
				// no entry to Table_Mapping, so the table contributes only field mappings.
				a = zdtTab.GetString("aName"); 
				b = zdtTab.GetString("aName_Neu");
				if (b!="")
					Table_Mapping.Add(a,b);
				// The value of the first column selects this table's rows in Felder.
				c = zdtTab.GetInt32(0);
				zdtFld = new FenvitoDataTable(dbc,"Felder","SELECT * FROM Felder WHERE TabelleID="+c.ToString(),null, new string[] {"FeldID"});
				// Tables gets an entry only for tables with at least one field row. SortedList.Add
				// throws on a duplicate old table name or field name.
				if (zdtFld.RowCount>0)
				{
					fieldslist = new SortedList(zdtFld.RowCount);
					Tables.Add(a,fieldslist);
					zdtFld.First();
					while(!zdtFld.EOF)
					{
						fieldslist.Add(zdtFld.GetString("aName"),zdtFld.GetString("aName_Neu"));
						zdtFld.Next();
					}
				}
				zdtTab.Next();
			}
			dbc.nonquery ("use "+projdb);
		}

		/// <summary>
		/// Writes the current table and field mappings back to db_updates for this update. Tabellen
		/// and Felder rows are inserted or updated from tab_pairs and marked Exists; unmarked rows
		/// are then deleted, so only rows for pairs that still carry a mapping remain. Errors are
		/// reported through a notification and not rethrown, and the connection is switched back in
		/// finally if it is still open.
		/// </summary>
		public void SaveZ()
		{
			string tn;
			int tindex;
			int tID;
			int ordin_uid;
			int ordin_name;
			int ordin_nameNeu;
			ColumnDescriptor[] coldef;
			FenvitoDataTable zftab;
			string oldf;

			string projdb = dbc.Database;
		
			try
			{
				dbc.nonquery ("use db_updates");

				// Saves any pending changes to the stored script snippets.
				zdtScripts.Update();

				ordin_uid = zdtTab.GetOrdinal("UpdateID");
				ordin_name = zdtTab.GetOrdinal("aName");
				ordin_nameNeu = zdtTab.GetOrdinal("aName_Neu");
			
				foreach (Table_Pair tp_iterator in tab_pairs)
				{
					tn = tp_iterator.A.Name;
					tindex = Table_Mapping.IndexOfKey(tn);
					// A pair with neither a table rename nor field mappings needs no stored data.
					// Its field rows are deleted, and its table row too when that row has no new
					// name. The row is not marked Exists, so the final sweep also removes a row
					// that is left.
					if (tindex == -1 && tp_iterator.A.Field_Mapping.Count==0)
					{
						if (zdtTab.LocateEx("aName",tn))
						{
							dbc.nonquery ("DELETE FROM Felder WHERE TabelleID="+zdtTab.GetString("TabelleID"));
							if (zdtTab.GetString("aName_Neu") == "")
								zdtTab.DeleteRow();
						}
						continue;
					}

					if (!zdtTab.LocateEx("aName",tn))
					{
						// New row for a pair not stored yet. Its new name comes from
						// Table_Mapping, or is empty when there is none.
						zdtTab.AddRow();
						zdtTab[ordin_uid] = zdtUpd.GetInt32("UpdateID");
						zdtTab[ordin_name] = tn;
						if (tindex != -1)
							zdtTab[ordin_nameNeu] = Table_Mapping[tn];
						else 
							zdtTab[ordin_nameNeu] = "";
					}
					else
					{
						// bestehende gibt es: vergleichen und ggf. anpassen
						if (zdtTab.GetString(ordin_name) != tn)
						{
							zdtTab[ordin_name] = tn;
						}
						if (tindex != -1 && zdtTab.GetString(ordin_nameNeu) != Table_Mapping[tn].ToString())
						{
							zdtTab[ordin_nameNeu] = Table_Mapping[tn];
						}
					}
				
					// Marks the row as still in use for the sweep below.
					zdtTab["Exists"] = 1;
					if (tp_iterator.A.Field_Mapping.Count!=0)
					{
						// A newly added row is saved first so that it has the id read next, which
						// the Felder rows need as TabelleID.
						if (zdtTab.IsNew())
							zdtTab.Update();

						tID = zdtTab.GetInt32(0);
						coldef = new ColumnDescriptor[1];
						coldef[0] = new ColumnDescriptor("Exists","Byte");
						zftab = new FenvitoDataTable(dbc,"Felder","SELECT * FROM Felder WHERE TabelleID="+ tID.ToString() ,coldef, new string[] {"FeldID"});
						// Inserts or updates one Felder row per old field name in the mapping,
						// with the new name as aName_Neu.
						foreach (string alt in tp_iterator.A.Field_Mapping.Keys)
						{
							if (!zftab.LocateEx("aName",alt))
							{
								zftab.AddRow();
								zftab["TabelleID"] = tID;
								zftab["aName"] = alt;
								zftab["aName_Neu"] = tp_iterator.A.Field_Mapping[alt];
							}
							else
							{
								if (zftab.GetString("aName") != alt)
									zftab["aName"] = alt;
								oldf = tp_iterator.A.Field_Mapping[alt].ToString();
								if (zftab.GetString("aName_Neu") != oldf)
									zftab["aName_Neu"] = oldf;
							}
							zftab["Exists"] = 1;
						}
						// Walks backwards and deletes field rows not marked in this run. Prior is
						// called only for kept rows, so after a delete the loop tests again
						// without moving.
						zftab.Last();
						while(!zftab.BOF)
						{
							if (zftab.GetValue("Exists") == null)
								zftab.DeleteRow();
							else
								zftab.Prior();
						}
						if (zftab.IsTableModified())
							zftab.Update();
					}
				}
			
				// Same sweep for Tabellen: rows for tables that are no longer in a pair, or that
				// were skipped above, are deleted.
				zdtTab.Last();
				while(!zdtTab.BOF)
				{
					if (zdtTab.GetValue("Exists") == null)
						zdtTab.DeleteRow();
					else
						zdtTab.Prior();
				}
				if (zdtTab.IsTableModified())
					zdtTab.Update();
			}
			catch (Exception e)
			{
				FenvitoEvents.Notification(e,Sprachtools.Translate("Fehler"));
			}
			finally
			{
				if (dbc.State == ConnectionState.Open)
				dbc.nonquery ("use "+projdb);
			}


		}

		/// <summary>
		/// Returns the text between a leading and a trailing quote or backtick; for example,
		/// "`kunde`" gives "kunde". A string not enclosed this way gives an empty string.
		/// </summary>
		private string Cleaner(string s)
		{
			string tmp = "";
			if (s.IndexOfAny(cc)==0 && s.LastIndexOfAny(cc)==s.Length-1)
			{
				tmp = s.Substring(1, s.Length - 2);
			}
			return tmp;
		}

		// Progress-Event
		public event EventHandler Progress;

		/// <summary>
		/// With a non-null e the event is raised at once. With null it is raised, with null
		/// arguments, only when line_count*100/max_lines passes last_percent, which is then set 4
		/// above that value. For max_lines 330 and line_count 33 this raises at 10%, and the next
		/// event comes at 15% or later. A max_lines of 0 raises nothing.
		/// </summary>
		internal void OnProgress(System.EventArgs e)
		{
			if (Progress == null)
			{
				return;
			}
			else if (e != null)
			{
				Progress(null, e);
				return;
			}

			if (max_lines != 0)
			{
				int t = (line_count * 100) / max_lines;

				if (t > last_percent && t <= 100)
				{
					last_percent = t + 4;
					Progress(null, e);
				}
			}

		} // OnProgress


		/// <summary>
		/// Erstelle Updateskript.
		/// </summary>
		/// <returns>bool <i>true</i> wenn keine Änderungen vorliegen, sonst <i>false</i>.</returns>
		public bool tabula_rasa(bool bFirstRun)
		{
			// Any exception from comparing or writing ends the run with false, the same result as
			// a written script. On a first run, a progress event with an empty EventArgs is still
			// raised.
			try
			{
				return _tabula_rasa(bFirstRun);
			}
			catch(Exception)
			{
				if (bFirstRun)
					this.OnProgress(new EventArgs());
				return false;
			}
		}
		/// <summary>
		/// Reads all tables of the old database and attaches to each one the field mapping list
		/// from Tables, so Load_FieldMapping must run first. The attached list is the same object
		/// stored in Tables, so renames added later by CompareFields or Add_FieldPair appear there
		/// too.
		/// </summary>
		public void Load_OldDB()
		{
			int i;
			DB_Connection dbconn = user_alt.Datenbankverbindung;
			this.db_alt = dbconn.Database;

			IList tableAR = dbconn.getSingleColumn_Raw(_SQL);
			this.tblDefA = new TableDef[tableAR.Count];
		
			i = 0;
			int idx;
			foreach (string tname in tableAR)
			{
				this.tblDefA[i] = new TableDef(dbconn, tname);
				idx = Tables.IndexOfKey(tname);
				if (idx != -1)
					this.tblDefA[i].Field_Mapping =  Tables.GetByIndex(idx) as SortedList;
				i++;
				this.line_count++;
				OnProgress(null);	// progress-event..
			}
			// The old user is logged out only when it is not also the update user, whose
			// connection is still used as dbc.
			if (!object.ReferenceEquals(this.user_alt,this.user_upd))
				this.user_alt.LogoutEx();
		}

		/// <summary>
		/// Re-attaches the mapping lists from Tables. Tables without an entry get their current
		/// list cleared. i runs in step with the foreach so the matching array element is updated.
		/// </summary>
		public void Refresh_FieldMapping()
		{
			int i = 0;
			int idx;
			foreach (TableDef item in tblDefA)
			{
				idx = Tables.IndexOfKey(item.Name);
				if (idx != -1)
					this.tblDefA[i].Field_Mapping =  Tables.GetByIndex(idx) as SortedList;
				else
					this.tblDefA[i].Field_Mapping.Clear();
				i++;
			}
		}

		/// <summary>
		/// Reads all tables of the new database. max_lines is set to 3.3 times the table count as
		/// the progress estimate; for example, 10 tables give 33. One is added to line_count for
		/// each table loaded here, each old table loaded, each new table compared and each old
		/// table scanned in the script step.
		/// </summary>
		public void Load_NewDB()
		{
			int i;
			DB_Connection dbconn = user_neu.Datenbankverbindung;
			this.db_neu = dbconn.Database;
			

			IList tableAR = dbconn.getSingleColumn_Raw(_SQL);
			this.max_lines = Convert.ToInt32(tableAR.Count * 3.3);
			this.tblDefN = new TableDef[tableAR.Count];

			i = 0;
			foreach (string tname in tableAR)
			{
				this.tblDefN[i] = new TableDef(dbconn, tname);
				i++;
				this.line_count++;
				OnProgress(null);	// progress-event..
			}
			if (!object.ReferenceEquals(this.user_neu,this.user_upd))
				this.user_neu.LogoutEx();
		}

		/// <summary>
		/// Like Load_NewDB, but reads only the tables named in tableNames.
		/// </summary>
		public void Load_NewDB_Ex()
		{
			int i;
			DB_Connection dbconn = user_neu.Datenbankverbindung;
			this.db_neu = dbconn.Database;

			this.max_lines = Convert.ToInt32(this.tableNames.Length * 3.3);
			this.tblDefN = new TableDef[this.tableNames.Length];

			i = 0;
			foreach (string tname in this.tableNames)
			{
				this.tblDefN[i] = new TableDef(dbconn, tname);
				i++;
				this.line_count++;
				OnProgress(null);	// progress-event..
			}
			if (!object.ReferenceEquals(this.user_neu,this.user_upd))
				this.user_neu.LogoutEx();
		}

		/// <summary>
		/// Adds the stored statements for position pos (0 to 6) to the script. For positions 1 to
		/// 5, an active Support.Aktiv entry first adds a $DLL_ marker, which makes the writer
		/// continue in the next file; positions 0 and 6 never add a marker. The cursor of
		/// zdtScripts is restored after a successful Locate.
		/// </summary>
		private void Append_Script(int pos)
		{
			switch (pos)
			{
				case 0:	// start
					break;
				case 6:	// end
					break;
				default:
					if (Support.Aktiv[pos])
						script.Add("\r\n$DLL_"+pos.ToString()+"$;");
					break;
			}
			int oldidx = zdtScripts.Cursor;
			if (zdtScripts.Locate("Position",pos.ToString()))
			{
				script.Add("--");
				script.Add(zdtScripts.GetString("Statements"));
				zdtScripts.MoveTo(oldidx);
			}
		}
		/// <summary>
		/// Builds and writes the update script. It returns true when every table pairs up
		/// unchanged, after deleting old script files; otherwise it writes the files and returns
		/// false.
		/// </summary>
		private bool _tabula_rasa(bool bFirstRun)
		{
			int i;
			max_lines = 0;
		
			// Only the first run reads the schemas. A recompare resets the tags of the definitions
			// already loaded and compares them again.
			if (bFirstRun)		// wir müssen die Metadaten lesen.
			{
				if (this.tableNames == null)
					this.Load_NewDB();
				else
					this.Load_NewDB_Ex();

				this.Load_OldDB();

				i=0;
			}
			else	// reset on recompare
			{
				foreach (TableDef t in tblDefA)
				{
					t.Reset();
				}
				foreach (TableDef t in tblDefN)
				{
					t.Reset();
				}
			}
			if (tblDefN!=null && tblDefA != null)
				tab_pairs = CompareTables(tblDefN, tblDefA, this);

			// Quick test: equal counts on both sides and at least one pair, after which every pair
			// must still be Full. Two empty databases therefore never count as unchanged.
			bool bAllEqual = (tab_pairs.Length>0 && tab_pairs.Length == tblDefA.Length && tblDefA.Length == tblDefN.Length);	// für schnellere Entscheidung
																						// nicht zwingend nötig.
			if (bAllEqual)
			{
				foreach (Table_Pair tp in tab_pairs)
				{
					if (tp.PStat !=PairStatus.Full)
					{
						bAllEqual = false;
						break;
					}
				}
			}
			if (bAllEqual)			// es gibt keine Änderung - Skript löschen wenn vorhanden und fertig.
			{
				// Deletes any earlier script files, first clearing the read-only, hidden and
				// system attributes set when they were written.
				for (int k=0;k<max_scripts;k++)
				{
					string fnDel = UpdateFileName + @"-" + k.ToString() + ".sql";
					if (File.Exists(fnDel))
					{
						try
						{
							File.SetAttributes(fnDel, FileAttributes.Normal);
							File.Delete(fnDel);
						}
						catch
						{}
					}
				}
				return true;
			}


			// Constraints
			int pair_idx = -1;
			// Foreign keys that point at a changed key must be recreated. For each such key, every
			// pair's constraint that references the new table name with the same column string is
			// tagged to be dropped and added again. That pair also loses its Constr flag, so it is
			// no longer Full. The flag is cleared through tab_pairs[pair_idx] so the change is
			// stored in the array.
			foreach (Table_Pair tp in this.tab_pairs)
			{
				if (tp.PStat != PairStatus.Full)
				{
					foreach (Key_Pair kp in tp.KP)
					{
						if (kp.Tag != StatusTag.Equal)
						{
							pair_idx = -1;
							string tableN_Name = tp.N.Name;
							foreach (Table_Pair tp_ref in tab_pairs)
							{
								pair_idx++;
								int cpIdx = FindConstrKey_Str(tp_ref.CP, tableN_Name, kp.N.Columns_Str);
								if (cpIdx != -1)
								{
									tp_ref.CP[cpIdx].N.Tag = StatusTag.Modify;
									tp_ref.CP[cpIdx].Tag = StatusTag.Not_Equal;
									tab_pairs[pair_idx].PStat &= ~PairStatus.Constr;
								}
							}
						}
					}
					// For old keys tagged Drop, the referencing constraints get their old side
					// dropped and their new side added.
					foreach (KeyDef kd in tp.A.Keys)
					{
						if (kd.Tag == StatusTag.Drop)
						{
							pair_idx = -1;
							string tableN_Name = tp.N.Name;
							foreach (Table_Pair tp_ref in tab_pairs)
							{
								pair_idx++;
								int cpIdx = FindConstrKey_Str(tp_ref.CP, tableN_Name, kd.Columns_Str);
								if (cpIdx != -1)
								{
									tp_ref.CP[cpIdx].A.Tag = StatusTag.Drop;
									tp_ref.CP[cpIdx].N.Tag = StatusTag.Add;
									tp_ref.CP[cpIdx].Tag = StatusTag.Not_Equal;
									tab_pairs[pair_idx].PStat &= ~PairStatus.Constr;
								}
							}
						}
					}
				}
			}


			// Unthrottled progress events with null arguments mark the end of comparing and,
			// further down, the end of building the script.
			if (bFirstRun && this.Progress != null)
				this.Progress(null,null);

// Each run rebuilds the script from scratch.
this.script.Clear();
{
  System.Text.StringBuilder zsb = new System.Text.StringBuilder(512);
  {
    string DatabaseVersion = "0.0.11";
    zsb.Append("-- Updatescript: ");
    zsb.Append(this.user_alt.Datenbankverbindung.Database);
    zsb.Append(" (V");
    zsb.Append(DatabaseVersion);
    zsb.Append(")  ->  ");
    zsb.Append(this.user_neu.Datenbankverbindung.Database);
    zsb.Append(" (V");
    zsb.Append(this.Version);
    zsb.Append(')');
    this.script.Add(zsb.ToString());
    zsb.Length=0;

    Append_Script(0);

    // Foreign keys are dropped first and created last, so no key, field or table is removed or
    // changed while a constraint still depends on it. For a dropped old table, all of its
    // constraints are dropped.
    this.script.Add("\r\n-- delete foreign keys");
	foreach (TableDef tdA in tblDefA)
	{
		line_count++;
		OnProgress(null);	// progress-event..
		if (tdA.Tag == StatusTag.Drop)
		{
			foreach (ConstraintDef cd in tdA.Constraints)
			{
				cd.Tag = StatusTag.Drop;
			}
		}
		zsb.Length=0;
		foreach (ConstraintDef cd in tdA.Constraints)
		{
			if (cd.Tag == StatusTag.Drop || cd.Tag == StatusTag.Modify)
			{
				zsb.Append(cd.Drop_Script());
			}
		}
		if (zsb.Length>0)
		{
			this.script.Add(@"ALTER TABLE `" + tdA.Name + '`');
			// Two characters are removed and the new last character becomes ';', which ends the
			// combined ALTER TABLE statement. For example, a buffer ending in "X,\r\n" ends in
			// "X;".
			zsb.Length -=2;
			zsb[zsb.Length-1] = ';';
			this.script.Add(zsb.ToString());
		}
	}
	this.script.Add("\r\n-- delete (modified) foreign keys");
	// Drops constraints tagged Drop or Modify on the new side, such as those retagged in the
	// constraint step above, under the new table name.
	foreach (TableDef tdN in this.tblDefN)
	{
		zsb.Length=0;
		foreach (ConstraintDef cd in tdN.Constraints)
		{
		  if (cd.Tag == StatusTag.Drop || cd.Tag == StatusTag.Modify)
		  {
		    zsb.Append(cd.Drop_Script());
		  }
		}
		if (zsb.Length>0)
		{
		  zsb.Length -=2;
		  zsb[zsb.Length-1] = ';';
		  zsb.Insert(0,"ALTER TABLE `" + tdN.Name + "`\r\n");
		  this.script.Add(zsb.ToString());
		}
	}

    //---------------------

    Append_Script(1);
    // Drops dropped or changed keys of the old tables.
    this.script.Add("\r\n-- delete keys");
    foreach (TableDef tdA in tblDefA)
	{
	  zsb.Length=0;
	  foreach (KeyDef kd in tdA.Keys)
	  {
	    if (kd.Tag == StatusTag.Drop || kd.Tag == StatusTag.Modify)
	    {
	      zsb.Append(kd.Drop_Script());
	    }
	  }
	  if (zsb.Length>0)
	  {
	    this.script.Add(@"ALTER TABLE `" + tdA.Name + '`');
	    zsb.Length -=2;
	    zsb[zsb.Length-1] = ';';
	    this.script.Add(zsb.ToString());
	  }
    }
    this.script.Add("\r\n-- delete (modified) keys");

    Append_Script(2);

    //------------------------------

    this.script.Add("\r\n-- delete tables/fields");
	// Tables tagged Drop are removed with one statement each; for the other tables, only their
	// dropped fields are removed.
	foreach (TableDef tdA in tblDefA)
	{
		if (tdA.Tag == StatusTag.Drop)
		{
			this.script.Add(tdA.Drop_Script());
		}
		else
		{
			zsb.Length=0;
			foreach (FieldDef fd in tdA.Fields)
			{
				if (fd.Tag == StatusTag.Drop)
				{
					zsb.Append(fd.Drop_Script());
				}
			}
			if (zsb.Length>0)
			{
				this.script.Add(@"ALTER TABLE `" + tdA.Name + '`');
				zsb.Length -=2;
				zsb[zsb.Length-1] = ';';
				this.script.Add(zsb.ToString());
			}
		}
	}
	
	Append_Script(3);

	this.script.Add("\r\n-- create/rename tables/fields");
	// New tables get their create script and skip the rest of the loop; their keys and constraints
	// were tagged Add in CompareTables and are emitted in the later sections. Renamed or modified
	// tables get their rename or alter script, followed by one ALTER TABLE that collects key
	// drops, field changes and key additions.
	foreach (TableDef tdN in tblDefN)
	{
		switch (tdN.Tag)
		{
			case StatusTag.Add:
				this.script.Add(tdN.Create_Script());
				continue;
			case StatusTag.Rename:
				this.script.Add(tdN.Rename_Script());
				break;
			case StatusTag.Modify:
				this.script.Add(tdN.Alter_Script());
				break;
		}
		zsb.Length=0;
		foreach (KeyDef kd in tdN.Keys)
		{
			if (kd.Tag == StatusTag.Drop || kd.Tag == StatusTag.Modify)
			{
				zsb.Append(kd.Drop_Script());
			}
		}
		if (tdN.Fields.Length > 0)
		{
			foreach (FieldDef fd in tdN.Fields)
			{
				switch (fd.Tag)
				{
					case StatusTag.Add:
						zsb.Append(fd.Add_Script());
						break;
					case StatusTag.Modify:
						zsb.Append(fd.Modify_Script());
						break;
					case StatusTag.Rename:
						zsb.Append(fd.Rename_Script());
						break;
					default:
						continue;
				}
			}
			// Keys added here are tagged Checked, so the later create-keys pass, which only takes
			// Add and Modify, does not add them twice.
			if (zsb.Length>0)
			{
				foreach (KeyDef kd in tdN.Keys)
				{
					if (kd.Tag == StatusTag.Add || kd.Tag == StatusTag.Modify)
					{
						zsb.Append(kd.Add_Script());
						kd.Tag = StatusTag.Checked;
					}
				}
				this.script.Add(@"ALTER TABLE `" + tdN.Name + '`');
				zsb.Length -=2;
				zsb[zsb.Length-1] = ';';
				this.script.Add(zsb.ToString());
			}
		}
	}

	Append_Script(4);

	this.script.Add("\r\n-- create keys");
	// Adds the remaining added or changed keys, including those of new tables.
	foreach (TableDef tdN in tblDefN)
	{
	    zsb.Length=0;
	    foreach (KeyDef kd in tdN.Keys)
	    {
		    if (kd.Tag == StatusTag.Add || kd.Tag == StatusTag.Modify)
		    {
				zsb.Append(kd.Add_Script());
		    }
	    }
	    if (zsb.Length>0)
	    {
		    this.script.Add(@"ALTER TABLE `" + tdN.Name + '`');
		    zsb.Length -=2;
		    zsb[zsb.Length-1] = ';';
		    this.script.Add(zsb.ToString());
	    }
	}

	Append_Script(5);

  	this.script.Add("\r\n-- create foreign keys");
	// Foreign keys come last, once the referenced tables and keys exist.
	foreach (TableDef tdN in tblDefN)
	{
		zsb.Length=0;
		foreach (ConstraintDef cd in tdN.Constraints)
		{
			if (cd.Tag == StatusTag.Add || cd.Tag == StatusTag.Modify)
			{
				zsb.Append(cd.Add_Script());
			}
		}
		if (zsb.Length>0)
		{
			this.script.Add(@"ALTER TABLE `" + tdN.Name + '`');
			zsb.Length -=2;
			zsb[zsb.Length-1] = ';';
			this.script.Add(zsb.ToString());
		}
	}

	Append_Script(6);

	
	if (bFirstRun && this.Progress != null)
		this.Progress(null,null);

	{
		#region Write to File
		StreamWriter[] sws;
		try
		{
			// Clears the attributes of existing files so they can be overwritten; a failure is
			// only reported.
			for (i=0;i<max_scripts;i++)
			{
				string fn = this.UpdateFileName + @"-" + i.ToString() + ".sql";
				if (File.Exists(fn))
					File.SetAttributes(fn,FileAttributes.Normal);
			}
		}
		catch (Exception e)
		{
			FenvitoEvents.Notification(e,Sprachtools.Translate("tabula_rasa"));
		}
		max_lines = 0;
		sws = new StreamWriter[max_scripts];
		// One writer per file; false overwrites any existing content.
		for (i=0;i<max_scripts;i++)
		{
			string fn = this.UpdateFileName + @"-" + i.ToString() + ".sql";
			sws[i] = new StreamWriter(fn, false, System.Text.Encoding.GetEncoding(1252), 1024);
		}
		// Output starts in file 0. Each marker line is written to the current file, and output
		// then switches to the next file. A marker is added only for an active position, and
		// max_scripts counts exactly those positions plus one, so id stays below max_scripts for
		// an instance built with a version.
		int id = 0;
		StreamWriter sw = sws[0];

		foreach (string s in script)
		{
			if (s.StartsWith("\r\n$DLL_"))
			{
				sw.WriteLine(s);
				max_lines++;
				id++;
				sw = sws[id];
				continue;
			}
			// max_lines is recounted as the number of lines written: one per '\n' inside the chunk
			// plus one for WriteLine, so "A\r\nB" counts 2.
			foreach (char c in s.ToCharArray())
			{
				if (c == '\n')
					max_lines++;
			}
			sw.WriteLine(s);
			// sql lines
			max_lines++;
		}
		try
		{
			// Closed files are marked read-only, hidden and system.
			for (i=0;i<max_scripts;i++)
			{
				sws[i].Close();
				File.SetAttributes(this.UpdateFileName + @"-" + i.ToString() + ".sql",FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System);
			}
		}
		catch (Exception e)
		{
			FenvitoEvents.Notification(e,Sprachtools.Translate("tabula_rasa"));
		}
		#endregion
		// false means that changes exist and the script was written.
		return false;
	}
  }
}
		}

		/// <summary>
		/// Sucht das Constraint, das auf die angegebene Spalte der Tabelle verweist.
		/// </summary>
		/// <param name="c_pairs">Constraintpaare.</param>
		/// <param name="TableName">Tabellenname.</param>
		/// <param name="KeyName">Spaltenname.</param>
		/// <returns>Index des Constraintpaares oder -1.</returns>
		private int FindConstrKey(Constraint_Pair[] c_pairs, string TableName, string KeyName)
		{
			// Scans only the new side of each pair and returns the index of the first constraint
			// that references TableName and lists KeyName among its referenced columns. Both
			// comparisons are exact and case-sensitive.
			int cpIdx = 0;
			ConstraintDef cd;
			foreach (Constraint_Pair cp in c_pairs)
			{
				cd = cp.N;
				if (cd.RefTable == TableName)
				{
					foreach (string col in cd.RefColumns)
					{
						if (col == KeyName)
							return cpIdx;
					}
				}
				cpIdx++;
			}
			return -1;
		} // FindConstrKey

		/// <summary>
		/// Sucht das Constraint, das auf die angegebenen Spalten der Tabelle verweist.
		/// </summary>
		/// <param name="c_pairs">Constraintpaare.</param>
		/// <param name="TableName">Tabellenname.</param>
		/// <param name="KeyNames_Str">Spaltennamen als Zeichenkette.</param>
		/// <returns>Index des Constraintpaares oder -1.</returns>
		private int FindConstrKey_Str(Constraint_Pair[] c_pairs, string TableName, string KeyNames_Str)
		{
			// Unlike FindConstrKey, the whole referenced column string must equal KeyNames_Str
			// exactly; only the new side of each pair is checked.
			int cpIdx = 0;
			ConstraintDef cd;
			foreach (Constraint_Pair cp in c_pairs)
			{
				cd = cp.N;
				if (cd.RefTable == TableName && KeyNames_Str == cd.RefColumns_Str)
					return cpIdx;
				cpIdx++;
			}
			return -1;
		} // FindConstrKey_Str

		/// <summary>
		/// Tabellenpaare verwalten (hinzufügen).
		/// </summary>
		/// <param name="tdN">TabellenDef. der neuen DB.</param>
		/// <param name="tdA">TabellenDef. der alten DB.</param>
		public void Add_TablePair(TableDef tdN, TableDef tdA)
		{
			// Stores the pairing in Table_Mapping, which a later CompareTables run reads;
			// SortedList.Add throws if the old table already has a mapping. Only the fields are
			// compared for the new pair, and KP and CP are not filled here. Each call copies the
			// array into a new one that is one element longer.
			Table_Mapping.Add(tdA.Name, tdN.Name);
			if (tdN.Name != tdA.Name)
				tdN.Old_Name = tdA.Name;
			tdN.Tag = StatusTag.Modify;
			tdA.Tag = StatusTag.Modify;

			int j = this.tab_pairs.Length;
			Table_Pair[] t_pairs = new Table_Pair[j+1];
			Array.Copy(this.tab_pairs,t_pairs,j);
			t_pairs[j].N = tdN;
			t_pairs[j].A = tdA;
			t_pairs[j].FP = this.CompareFields(tdA,tdN.Fields,tdA.Fields, out t_pairs[j].PStat);
			this.tab_pairs = t_pairs;
		} // Add_TablePair

		/// <summary>
		/// Tabellenpaare verwalten (löschen).
		/// </summary>
		/// <param name="td">TabellenDef. der neuen DB.</param>
		public void Drop_TablePair(TableDef td)
		{
			// Finds the pair by old table name and does nothing if none matches.
			for (int i = 0; i < this.tab_pairs.Length; i++)
			{
				if (this.tab_pairs[i].A.Name == td.Name)
				{
					this.Drop_TablePair(i);
					return;
				}
			}
		} // Drop_TablePair
		
		/// <summary>
		/// Tabellenpaare verwalten (löschen).
		/// </summary>
		/// <param name="tp_idx">TabellenPaar-Schlüssel.</param>
		public void Drop_TablePair(int tp_idx)
		{
			// Removes the mapping and turns the pair back into a new table to add and an old table
			// to drop. The gap is then filled with the last pair and the array shrinks, so order
			// is not kept: dropping index 0 of [P0,P1,P2] leaves [P2,P1].
			this.Table_Mapping.Remove(this.tab_pairs[tp_idx].A.Name);
			this.tab_pairs[tp_idx].N.Old_Name = "";
			this.tab_pairs[tp_idx].N.Tag = StatusTag.Add;
			this.tab_pairs[tp_idx].A.Tag = StatusTag.Drop;
			int j = this.tab_pairs.Length-1;
			if (tp_idx != j)
				this.tab_pairs[tp_idx] = this.tab_pairs[j];
			Table_Pair[] t_pairs = new Table_Pair[j];
			if (j > 0)
				Array.Copy(this.tab_pairs,t_pairs,j);
			this.tab_pairs = t_pairs;
		} // Drop_TablePair
		
		/// <summary>
		/// Feldpaare verwalten (hinzufügen).
		/// </summary>
		/// <param name="tp_idx">Tabellenpaar-Schlüssel.</param>
		/// <param name="fdN">FeldDef. der neuen DB.</param>
		/// <param name="fdA">FeldDef. der alten DB.</param>
		public void Add_FieldPair(int tp_idx, FieldDef fdN, FieldDef fdA)		
		{
			// Records the field pairing in the old table's field mapping, the list shared with
			// Tables that SaveZ stores, and appends a Not_Equal pair. tp is written back so the
			// longer FP array is kept in tab_pairs.
			Table_Pair tp = this.tab_pairs[tp_idx];
			tp.A.Field_Mapping.Add(fdA.Name, fdN.Name);
			if (fdN.Name != fdA.Name)
				fdN.Old_Name = fdA.Name;
			fdN.Tag = StatusTag.Modify;
			fdA.Tag = StatusTag.Modify;
			
			int j = tp.FP.Length;
			Field_Pair[] f_pairs = new Field_Pair[j+1];
			Array.Copy(tp.FP,f_pairs,j);
			f_pairs[j].N = fdN;
			f_pairs[j].A = fdA;
			f_pairs[j].Tag = StatusTag.Not_Equal;
			tp.FP = f_pairs;
			this.tab_pairs[tp_idx] = tp;
		} // Add_FieldPair
		
		/// <summary>
		/// Feldpaare verwalten (löschen).
		/// </summary>
		/// <param name="tp_idx">Tabellenpaar-Schlüssel.</param>
		/// <param name="fd">FeldDef. der neuen DB.</param>
		public void Drop_FieldPair(int tp_idx, FieldDef fd)
		{
			// Finds the pair by old field name and does nothing if none matches.
			Table_Pair tp = this.tab_pairs[tp_idx];
			for (int i = 0; i < tp.FP.Length; i++)
			{
				if (tp.FP[i].A.Name == fd.Name)
				{
					this.Drop_FieldPair(tp_idx,i);
					return;
				}
			}
		} // Drop_FieldPair
		
		/// <summary>
		/// Feldpaare verwalten (löschen).
		/// </summary>
		/// <param name="tp_idx">Tabellenpaar-Schlüssel.</param>
		/// <param name="fp_idx">FeldPaar-Schlüssel.</param>
		public void Drop_FieldPair(int tp_idx, int fp_idx)
		{
			// Same swap-with-last removal as Drop_TablePair(int), applied to the field pairs of
			// one table.
			Table_Pair tp = this.tab_pairs[tp_idx];
			tp.A.Field_Mapping.Remove(tp.FP[fp_idx].A.Name);
			tp.FP[fp_idx].N.Old_Name = "";
			tp.FP[fp_idx].N.Tag = StatusTag.Add;
			tp.FP[fp_idx].A.Tag = StatusTag.Drop;
			int j = tp.FP.Length-1;
			if (fp_idx != j)
				tp.FP[fp_idx] = tp.FP[j];
			Field_Pair[] f_pairs = new Field_Pair[j];
			if (j > 0) 
				Array.Copy(tp.FP,f_pairs,j);
			tp.FP = f_pairs;
			this.tab_pairs[tp_idx] = tp;
		} // Drop_FieldPair
		
		/// <summary>
		/// Tabellenpaare erstellen.
		/// </summary>
		/// <param name="tablesN">Tabellendefinitionen der neuen DB.</param>
		/// <param name="tablesA">Tabellendefinitionen der alten DB.</param>
		/// <param name="dbdef">DatabaseDef-Instanz.</param>
		/// <returns>Tabellenpaare mit Vergleichsergebnissen.</returns>
		private Table_Pair[] CompareTables(TableDef[] tablesN, TableDef[] tablesA, DatabaseDef dbdef)
		{
			// Pairs each new table with the old table of the same name, or with the old name that
			// Table_Mapping maps to it. The result holds at most max(new, old) pairs and is
			// trimmed to the number matched.
			string TBNm;
			bool found, oldname_found;
			int t_indexA = 0;
			int hashIdx;
			int max_tindex = tablesN.Length;
			int alength = tablesA.Length;

			if (max_tindex < alength)
				max_tindex = alength;
			Table_Pair[] t_pairs = new Table_Pair[max_tindex];
			Table_Pair tpair;
			PairStatus ps = PairStatus.None;
		
			foreach (TableDef tN in tablesN)
			{
				oldname_found = false;
				TBNm = tN.Name;
				dbdef.line_count++;
				dbdef.OnProgress(null);	// progress-event

				// IndexOfValue finds the first old name, in key order, mapped to this new name.
				// That old name is then used for matching and for the key and constraint
				// comparisons.
				hashIdx = this.Table_Mapping.IndexOfValue(TBNm);
				if (hashIdx != -1)
				{
					TBNm = this.Table_Mapping.GetKey(hashIdx) as string;
					oldname_found = true;
				}

				found = false;
				foreach (TableDef tA in tablesA)
				{
					// Names are compared exactly and case-sensitively.
					if (TBNm == tA.Name)
					{
						found = true;
						if (oldname_found)
						{
							tN.Old_Name = tA.Name;
							tN.Tag = StatusTag.Rename;
						}
						else
						{
							tN.Tag = StatusTag.Checked;
						}
						tA.Tag = StatusTag.Checked;	// vergleichen oder nicht

						// Tabellenpaar erstellen
						tpair = t_pairs[t_indexA];
						tpair.N = tN;	// neu
						tpair.A = tA;	// alt
						tpair.Tag = StatusTag.None;	// to be decided
						// PStat collects one flag from each comparison, plus Table for an equal
						// engine. _tabula_rasa treats the pair as unchanged only when PStat equals
						// PairStatus.Full.
						tpair.FP = this.CompareFields(tA, tN.Fields, tA.Fields, out ps);
						tpair.PStat |= ps;
						tpair.KP = this.CompareKeys(TBNm, tN.Keys, tA.Keys, out ps);
						tpair.PStat |= ps;
						tpair.CP = this.CompareConstraints(TBNm, tN.Constraints, tA.Constraints, out ps);
						tpair.PStat |= ps;
						// A different engine tags the new table Modify, replacing a Rename or
						// Checked tag.
						if (tA.engine == tN.engine)	
							tpair.PStat |= PairStatus.Table;
						else
							tN.Tag = StatusTag.Modify;
						t_pairs[t_indexA] = tpair;
						t_indexA++;
						break;
					}
				}
				if (!found)
				{
					// Unmatched new tables are created together with all their keys and
					// constraints.
					tN.Tag = StatusTag.Add;
					foreach (KeyDef kd in tN.Keys)
					{
						kd.Tag = StatusTag.Add;
					}
					foreach (ConstraintDef cd in tN.Constraints)
					{
						cd.Tag = StatusTag.Add;
					}

				}
			}

			foreach (TableDef tA in tablesA)
			{
				// Old tables still at the zero tag were not matched and are dropped; this relies
				// on the tags being zero before comparing.
				if (tA.Tag == 0)
					tA.Tag = StatusTag.Drop;
			}
			
			if (t_pairs.Length == t_indexA)
				return t_pairs;
			else
			{
				Table_Pair[] tp = new Table_Pair[t_indexA];
				Array.Copy(t_pairs,tp,t_indexA);
				return tp;
			}
		} // CompareTables

		/// <summary>
		/// Constraints vergleichen.
		/// </summary>
		/// <param name="TableName">Tabellenname.</param>
		/// <param name="ConstraintsA">Constraints der neuen DB.</param>
		/// <param name="ConstraintsB">Constraints der alten DB.</param>
		/// <returns>Constraintsvergleiche.</returns>
		private Constraint_Pair[] CompareConstraints(string TableName, ConstraintDef[] ConstraintsA, ConstraintDef[] ConstraintsB, out PairStatus ps)
		{
			// Constr is kept only if both sides have the same count and every new constraint finds
			// a match. A match needs an equal referenced table (compared in upper case), equal
			// foreign and referenced keys, and equal delete and update rules. A changed constraint
			// becomes an Add on the new side and a Drop on the old side. For example, 2 new, 2 old
			// and 1 match set ps to None.
			ps = (ConstraintsA.Length == ConstraintsB.Length)?PairStatus.Constr:PairStatus.None;
			int maxindex = ConstraintsA.Length;
			if (maxindex < ConstraintsB.Length)
				maxindex = ConstraintsB.Length;
			Constraint_Pair[] cps = new Constraint_Pair[maxindex];
			int cpIdx = 0;

			foreach (ConstraintDef cA in ConstraintsA)
			{
				foreach (ConstraintDef cB in ConstraintsB)
				{
					// An old constraint tagged Checked is already taken, so each old constraint
					// pairs at most once.
					if (cB.Tag != StatusTag.Checked &&
						cA.RefTable_UC == cB.RefTable_UC &&
						CompareKeysEx(cA.foreignKey, cB.foreignKey) &&
						CompareKeysEx(cA.referenceKey, cB.referenceKey) &&
						cA.Delete == cB.Delete &&
						cA.Update == cB.Update)
					{
						// found
						cA.Tag = StatusTag.Checked;
						cB.Tag = StatusTag.Checked;
						cps[cpIdx].N = cA;
						cps[cpIdx].A = cB;
						cps[cpIdx].Tag = StatusTag.Equal;
						cpIdx++;
						break;
					}
				}
				if (cA.Tag != StatusTag.Checked)
				{
					cA.Tag = StatusTag.Add;
				}
			}
			foreach (ConstraintDef cB in ConstraintsB)
			{
				if (cB.Tag != StatusTag.Checked)
				{
					cB.Tag = StatusTag.Drop;
				}
			}

			if (ps == PairStatus.Constr && cpIdx != ConstraintsA.Length)
				ps=PairStatus.None;

			if (cps.Length == cpIdx)
				return cps;
			else
			{
				Constraint_Pair[] cp = new Constraint_Pair[cpIdx];
				Array.Copy(cps,cp,cpIdx);
				return cp;
			}
		} // CompareConstraints

		/// <summary>
		/// Schlüsselfelder vergleichen.
		/// </summary>
		/// <param name="TableName">Tabellenname.</param>
		/// <param name="KeysA">Schlüssel der neuen DB.</param>
		/// <param name="KeysB">Schlüssel der alten DB.</param>
		/// <returns>Schlüsselvergleiche.</returns>
		private Key_Pair[] CompareKeys(string TableName, KeyDef[] KeysA, KeyDef[] KeysB, out PairStatus ps)
		{
			// Keys pair by upper-case name. Equal type and columns give Equal; otherwise the new
			// key becomes Modify. ps stays KeyIdx only when no key is modified, added or dropped.
			ps = PairStatus.KeyIdx;
			int maxindex = KeysA.Length;
			if (maxindex < KeysB.Length)
				maxindex = KeysB.Length;
			Key_Pair[] kps = new Key_Pair[maxindex];
						
			bool found;
			string key_name;
			int kpIdx = 0;

			foreach (KeyDef kA in KeysA)
			{
				key_name = kA.Name_UC;
				found = false;
				foreach (KeyDef kB in KeysB)
				{
					if (key_name == kB.Name_UC)
					{
						found = true;
						kB.Tag = StatusTag.Checked;
						kps[kpIdx].N = kA;
						kps[kpIdx].A = kB;
						if (CompareKeysEx(kA,kB))
						{
							kA.Tag = StatusTag.Checked;
							kps[kpIdx].Tag = StatusTag.Equal;
						}
						else
						{
							kA.Tag = StatusTag.Modify;
							kps[kpIdx].Tag = StatusTag.Not_Equal;
							ps = PairStatus.None;
						}
						kpIdx++;
						break;
					}
				}
				if (!found)
				{
					kA.Tag = StatusTag.Add;
					ps = PairStatus.None;
				}
			}
			foreach (KeyDef kB in KeysB)
			{
				// Old keys still at the zero tag had no name match.
				if (kB.Tag == 0)
				{
					kB.Tag = StatusTag.Drop;
					ps = PairStatus.None;
				}
			}
			
			if (kps.Length == kpIdx)
				return kps;
			else
			{
				Key_Pair[] kp = new Key_Pair[kpIdx];
				Array.Copy(kps,kp,kpIdx);
				return kp;
			}
		} // CompareKeys

		/// <summary>
		/// Vergleicht Schlüsseldefinitionen.
		/// </summary>
		/// <param name="keyA">Schlüsseldefinition der neuen DB.</param>
		/// <param name="keyB">Schlüsseldefinition der alten DB.</param>
		private bool CompareKeysEx(KeyDef keyA, KeyDef keyB)
		{
			// Only the type and the column string are compared, not the key name. The same test is
			// used for the key parts of foreign keys.
			if (keyA.KeyType != keyB.KeyType)
				return false;
			if (keyA.Columns_Str != keyB.Columns_Str)
				return false;
			return true;
		} // CompareKeysEx

		/// <summary>
		/// Feldpaare erstellen.
		/// </summary>
		/// <param name="Table">Tabellendefinition der alten DB.</param>
		/// <param name="FieldsA">Felddefinitionen der neuen DB.</param>
		/// <param name="FieldsB">Felddefinitionen der alten DB.</param>
		/// <param name="ps">PairStatus-Flag.</param>
		/// <returns>Feldvergleiche.</returns>
		private Field_Pair[] CompareFields(TableDef Table, FieldDef[] FieldsA, FieldDef[] FieldsB, out PairStatus ps)
		{
			// Fields pair by name, taking the table's field mapping and differences in case into
			// account, and the first old field that fits wins. A rename found only by case is
			// added to the mapping, so it is stored with the other mappings. ps stays Fields only
			// if every field pairs as equal without a rename and nothing is added or dropped.
			ps = PairStatus.Fields;
			int maxindex = FieldsA.Length;
			if (maxindex < FieldsB.Length)
				maxindex = FieldsB.Length;
			Field_Pair[] fps = new Field_Pair[maxindex];
						
			bool found, renamed;
			string f_nameA;
			string f_name_UC;
			string f_nameB;
			string f_nameB_UC;
			int hashIdx;
			int fpIdx =0 ;

			foreach (FieldDef fA in FieldsA)
			{
				renamed = false;
				f_nameA = fA.Name;
				f_name_UC = fA.Name_UC;
				// If an old name is mapped to this new field name, that old field is expected and
				// the pair starts out as renamed.
				hashIdx = Table.Field_Mapping.IndexOfValue(f_nameA);
				if (hashIdx != -1)
				{
					f_nameB = Table.Field_Mapping.GetKey(hashIdx) as string;
					f_nameB_UC = f_nameB.ToUpper();
					renamed = true;
				}
				else
				{
					f_nameB = "";
					f_nameB_UC = "";
				}
				found = false;
				foreach (FieldDef fB in FieldsB)
				{
					// Exact name match: treated as the same field, even if a mapping exists.
					if (f_nameA == fB.Name)	// names equal: no rename
					{
						renamed = false;
					}
					else if (f_nameB != fB.Name)	// not the mapped old name
					{
						// Case-only difference, for example old "kundenNr" and new "KundenNr": the
						// mapping gains old -> new and the field counts as renamed. SortedList.Add
						// throws if the old name is already a key.
						if (f_name_UC == fB.Name_UC)	// automatically renamed
						{
							Table.Field_Mapping.Add(fB.Name,fA.Name); 
							renamed = true;
						}
						else if (f_nameB_UC == fB.Name_UC)	// automatically renamed back
						{
							// The old field matches the mapped old name only by case, so it is
							// mapped to that mapped name.
							Table.Field_Mapping.Add(fB.Name,f_nameB);
							renamed = true;
						}
						else
						{
							// Unrelated old field; the loop tries the next one.
							continue;
						}
					}
					found = true;
					fB.Tag = StatusTag.Checked;
					fps[fpIdx].N = fA;
					fps[fpIdx].A = fB;
					// Equal only when the field is not renamed and all compared attributes match.
					// Otherwise it becomes Rename (with Old_Name) or Modify, and stat is set to
					// 'm'.
					if (!renamed && CompareFieldsEx(fA,fB))
					{
						fA.Tag = StatusTag.Checked;
						fps[fpIdx].Tag = StatusTag.Equal;
					}
					else
					{
						if (renamed)
						{
							fA.Tag = StatusTag.Rename;
							fA.Old_Name = fB.Name;
						}
						else
						{
							fA.Tag = StatusTag.Modify;
						}
						fps[fpIdx].Tag = StatusTag.Not_Equal;
						fA.stat = 'm';
						ps = PairStatus.None;
					}
					fpIdx++;
					break;
				}
				if (!found)
				{
					fA.Tag = StatusTag.Add;
					ps = PairStatus.None;
				}
			}
			foreach (FieldDef fB in FieldsB)
			{
				if (fB.Tag == 0)
				{
					fB.Tag = StatusTag.Drop;
					ps = PairStatus.None;
				}
			}

			if (fps.Length == fpIdx)
				return fps;
			else
			{
				Field_Pair[] fp = new Field_Pair[fpIdx];
				Array.Copy(fps,fp,fpIdx);
				return fp;
			}
		} // CompareFields

		/// <summary>
		/// Vergleicht Felddefinitionen.
		/// </summary>
		/// <param name="fdA">Felddefinition der neuen DB.</param>
		/// <param name="fdB">Felddefinition der alten DB.</param>
		private bool CompareFieldsEx(FieldDef fdA, FieldDef fdB)
		{
			// Compares type, binary, default, zerofill, auto-increment, not-null and unsigned; the
			// name and any other attributes do not count.
			if (fdA.Type != fdB.Type)
				return false;
			if (fdA.Binary != fdB.Binary)
				return false;
			if (fdA.Default != fdB.Default)
				return false;
			if (fdA.Zerofill != fdB.Zerofill)
				return false;
			if (fdA.Auto_Inc != fdB.Auto_Inc)
				return false;
			if (fdA.Not_Null != fdB.Not_Null)
				return false;
			if (fdA.Unsigned != fdB.Unsigned)
				return false;
			return true;
		} // CompareFieldsEx
	}
}
