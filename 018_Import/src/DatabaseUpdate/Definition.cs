/*
 * Parses the text of a MySQL CREATE TABLE statement into field, key and foreign-key definitions,
 * and turns those definitions back into DDL text. TableDef.Build splits the statement into lines
 * and words. It passes each line to FieldDef, KeyDef or ConstraintDef according to the line's
 * first word, and ConstraintDef in turn uses KeyDef to parse its two column lists. Each definition
 * class builds its clauses in its own static StringBuilder, which every script method clears
 * first. Every clause ends in ",\r\n", so whoever joins clauses into one statement must remove the
 * last comma. Tag, stat and Old_Name are set from outside these classes and cleared by
 * TableDef.Reset.
 */
using System;
using System.Text;
using System.Collections;
using DatabaseLibrary;

namespace DatabaseUpdate
{
	public class Toolz
	{
		/// <summary>
		/// Opening and closing marks that Cleaner accepts, in any pairing: a single quote or a
		/// backtick.
		/// </summary>
		private static char[] cc = new char[2]{'\'','`'};
		/// <summary>
		/// Strips the first and last character only when both are marks from cc, so "`id`" becomes
		/// "id". Any other input, including "id" or "", yields "" rather than s, so an unquoted
		/// identifier ends up as an empty name.
		/// </summary>
		public static string Cleaner( string s )
		{
			string result = "";
			if( s.IndexOfAny( cc ) == 0 && s.LastIndexOfAny( cc ) == s.Length - 1 )
				result = s.Substring( 1, s.Length - 2 );
			return result;
		}
	}

	public class FieldDef
	{
		/// <summary>
		/// One buffer shared by all FieldDef instances; each public script method resets its Length
		/// before writing.
		/// </summary>
		private static StringBuilder sb = new StringBuilder( 128 );
		public readonly string Name;
		public readonly string Name_UC;
		/// <summary>
		/// Source column name for Rename_Script's CHANGE COLUMN; Reset sets it back to "".
		/// </summary>
		public string Old_Name = "";
		public string Type;
		
		public bool Not_Null;
		public bool Auto_Inc;
		public bool Unsigned;
		public bool Binary;
		public bool Zerofill;
		public string Default = "";
		
		public StatusTag Tag;

		public char stat = 'u';

		/// <summary>
		/// def holds one column line split on single spaces. For example, "`id` int(11) NOT NULL
		/// AUTO_INCREMENT," gives Name "id", Type "int(11)", Not_Null and Auto_Inc.
		/// </summary>
		public FieldDef( string[] def )
		{
			int last = def.Length-1;
			// Removes the line's trailing comma in place, which also changes the caller's array.
			def[last] = def[last].TrimEnd(',');
			Name = Toolz.Cleaner( def[0] );
			Name_UC = Name.ToUpper();

			int pos;
			// Skips empty words left by repeated spaces. The next word is taken as the whole type,
			// so the type must contain no spaces.
			for( pos = 1; def[pos] == ""; pos++ ) ;
			Type = def[pos];
			pos++;

			// Stays true after any earlier NOT, and NULL sets Not_Null only then; a bare NULL
			// leaves the column nullable.
			bool not = false;
			for( ; pos <= last; pos++ )
			{
				string attrib = def[pos].ToUpper();
				switch(attrib)
				{
				// Ignored; here continue has the same effect as break, since both go on to pos++.
				case "NATIONAL": continue;
				case "":	break;
				case "UNSIGNED":	Unsigned = true; break;
				case "BINARY":		Binary = true; break;
				case "ZEROFILL":	Zerofill = true; break;
				// Takes every remaining word, joined by single spaces, as the default, so "DEFAULT
				// '0' AUTO_INCREMENT" stores "'0' AUTO_INCREMENT" and never sets Auto_Inc.
				case "DEFAULT":
					pos++;
					Default = def[pos];
					while( pos < last )
					{
						pos++;
						Default += ' ' + def[pos];
					}
					break;
				case "NOT":		not = true; break;
				case "NULL":
					if( not ) Not_Null = true;
					break;
				case "AUTO_INCREMENT":	Auto_Inc = true; break;
				// Any word not listed above aborts parsing of the column, and with it the whole
				// table.
				default: throw new Exception( WindowsControlLibrary.Globalization.Sprachtools.Translate("FIELD error #1.") );
				}
			}

			// After a normal parse the loop leaves pos at last+1.
			if( pos != last+1 ) throw new Exception( WindowsControlLibrary.Globalization.Sprachtools.Translate("FIELD error #2.") );
		}

		/// <summary>
		/// Appends the attribute keywords after whatever prefix the caller wrote, in the same fixed
		/// order that TableDef.Create_Script uses, and ends the clause with ",\r\n".
		/// </summary>
		private string Gen_Script()
		{
			if( Unsigned )	sb.Append(" UNSIGNED");
			if( Binary )	sb.Append(" BINARY");
			if( Zerofill )	sb.Append(" ZEROFILL");
			if( Not_Null )	sb.Append(" NOT NULL");
			if( Default !="") sb.Append(" DEFAULT " + Default );
			if( Auto_Inc )	sb.Append(" AUTO_INCREMENT");
			sb.Append(",\r\n");
			return sb.ToString();
		}

		public string Add_Script()
		{
			sb.Length = 0;
			sb.Append( "  ADD COLUMN `" + Name + "` " + Type );
			return Gen_Script();
		}

		public string Modify_Script()
		{
			sb.Length = 0;
			sb.Append( "  MODIFY COLUMN `" + Name + "` " + Type );
			return Gen_Script();
		}

		public string Rename_Script()
		{
			sb.Length = 0;
			// Renames Old_Name to Name and restates the full column definition, as CHANGE COLUMN
			// requires.
			sb.Append( "  CHANGE COLUMN `" + Old_Name + "` `" + Name +"` "+ Type );
			return Gen_Script();
		}

		public string Drop_Script()
		{
			return "  DROP COLUMN `" + Name + "`,\r\n"; 
		}
	} //class FieldDef

	public class IndexDef
	{
		public StatusTag Tag;
	}
	
	public class KeyDef
	{
		/// <summary>
		/// Shared by all KeyDef instances; cleared at the start of each script method.
		/// </summary>
		private static StringBuilder sb = new StringBuilder(128);
		public readonly string Name;
		public readonly string Name_UC;
		public readonly string[] Columns;
		/// <summary>
		/// Upper-cased column names, each followed by '.'. Columns ["id","Name"] give "ID.NAME.", a
		/// single case-insensitive string for the whole list.
		/// </summary>
		public readonly string Columns_Str;
		public StatusTag Tag;
		public KeyType KeyType;

		/// <summary>
		/// Takes the name and columns as given. Name_UC stays null and KeyType keeps its default
		/// value.
		/// </summary>
		public KeyDef( string Name, string[] Columns )
		{
			this.Name = Name;
			this.Columns = Columns;
			this.Columns_Str = "";
			foreach( string s in Columns ) this.Columns_Str += s.ToUpper() + '.';
		}
		
		/// <summary>
		/// Parses a key line such as "PRIMARY KEY (`id`,`name`(10))" into KeyType Primary, Name ""
		/// and Columns ["id","name"].
		/// </summary>
		public KeyDef( string definition )
		{
			definition = definition.Trim();
			// Looks only at the first three letters, case-insensitively, so definition must have
			// at least three characters. It then removes the full keyword's length, assuming the
			// keyword is spelled out.
			string temp = definition.Substring(0,3).ToUpper();
			switch( temp )
			{
			case "PRI":
				KeyType = KeyType.Primary;
				definition = definition.Remove( 0, "PRIMARY".Length ).TrimStart();
				break;
			case "UNI":
				KeyType = KeyType.Unique;
				definition = definition.Remove( 0, "UNIQUE".Length ).TrimStart();
				break;
			case "FUL":
				KeyType = KeyType.Fulltext;
				definition = definition.Remove( 0, "FULLTEXT".Length ).TrimStart();
				break;
			}

			// Matches only at the very start and only in upper case. A type set by a PRIMARY,
			// UNIQUE or FULLTEXT prefix is kept; otherwise KEY gives Alternate and INDEX gives
			// Index.
			if( definition.IndexOf("KEY") == 0 )
			{
				if( KeyType == KeyType.Unknown )
					KeyType = KeyType.Alternate;
				definition = definition.Remove( 0, "KEY".Length ).TrimStart();
			}
			else if( definition.IndexOf("INDEX") == 0 )
			{
				if( KeyType == KeyType.Unknown )
					KeyType = KeyType.Index;
				definition = definition.Remove( 0, "INDEX".Length ).TrimStart();
			}

			int rb = definition.IndexOf('(');
			if( rb == -1 ) throw new Exception( WindowsControlLibrary.Globalization.Sprachtools.Translate("KEY error #1.") );
			if( rb > 0 ) /* if rb == 0 then name = "" */
			{
				// The text before '(' passes through Cleaner, so an unquoted key name becomes "".
				Name = Toolz.Cleaner( definition.Substring(0,rb).Trim() );
				Name_UC = Name.ToUpper();
				definition = definition.Remove(0,rb);
			}
			else { Name = ""; Name_UC = "";	}
 
			rb = definition.IndexOf(')');
			if( rb == -1 ) throw new Exception( WindowsControlLibrary.Globalization.Sprachtools.Translate("KEY error #2.") );

			// Removes every leading and trailing parenthesis: "(`id`,`name`(10))" becomes
			// "`id`,`name`(10".
			definition = definition.Trim('(',')');
			// Holds at most 64 columns; a longer list indexes past the array.
			string[] tempcol = new string[64];
			int z = 0;
			do
			{
				rb = definition.IndexOf(',');
				if( rb > -1 )
				{
					temp = definition.Substring(0, rb);
					definition = definition.Remove(0, rb + 1);
				}
				else
				{
					temp = definition;
				}
				int pl = temp.IndexOf('(');
				// Drops a prefix length, turning "`name`(10" into "`name`" before Cleaner removes
				// the backticks.
				if( pl > 0 ) temp = temp.Substring(0, pl);
				tempcol[z] = Toolz.Cleaner(temp);
				z++;
			} while( rb > -1 );
			Columns = new string[z];
			Array.Copy( tempcol, Columns, z );
			this.Columns_Str = "";
			foreach( string s in Columns ) this.Columns_Str += s.ToUpper() + '.';
		}

		/// <summary>
		/// Alternate, Index, Foreign and Reference keys all come out as a plain "KEY"; only
		/// Primary, Unique and Fulltext get a prefix word.
		/// </summary>
		private string Gen_Script()
		{
			if( KeyType == KeyType.Primary )
				sb.Append( "PRIMARY " );
			else if( KeyType == KeyType.Unique )
				sb.Append( "UNIQUE " );
			else if( KeyType == KeyType.Fulltext )
				sb.Append( "FULLTEXT " );
			sb.Append( "KEY " );
			if( Name != "" )
			{
				sb.Append( '`' );
				sb.Append( Name );
				sb.Append( "` " );
			}
			sb.Append( '(' );
			foreach( string s in Columns ) { sb.Append( '`' ); sb.Append( s ); sb.Append( "`," ); }
			// Overwrites the comma after the last column with the closing parenthesis.
			sb[sb.Length-1] = ')';
			sb.Append( ",\r\n" );
			return sb.ToString();
		}

		public string Create_Script()
		{
			sb.Length = 0;
			sb.Append( "  " );
			return Gen_Script();
		}

		public string Add_Script()
		{
			sb.Length = 0;
			sb.Append( "  ADD " );
			return Gen_Script();
		}

		public string Drop_Script()
		{
			sb.Length = 0;
			sb.Append( "  DROP " );
			// A primary key is dropped as PRIMARY KEY with no name; any other key is dropped as
			// KEY followed by its name.
			if( KeyType == KeyType.Primary ) sb.Append( "PRIMARY " );
			sb.Append( "KEY" );
			if( this.Name != "" ) { sb.Append( " `" ); sb.Append( this.Name ); sb.Append( '`' ); }
			sb.Append( ",\r\n" );
			return sb.ToString();
		}
	} //class KeyDef

	public class ConstraintDef
	{
		private static StringBuilder sb = new StringBuilder(128);
		public string Name = "";
		internal KeyDef foreignKey;
		internal KeyDef referenceKey;
		public Integrity Delete;
		public Integrity Update;
		public StatusTag Tag;

		public string ForKeyName{ get { return foreignKey.Name; } }
		public string[] ForKeyColumns{ get { return foreignKey.Columns; } }
		/// <summary>
		/// referenceKey.Name holds the referenced table's name, because "REFERENCES `t` (`id`)" is
		/// parsed as a key named "t".
		/// </summary>
		public string RefTable{ get { return referenceKey.Name; } }
		public string RefTable_UC{ get { return referenceKey.Name_UC; } }
		public string[] RefColumns{ get { return referenceKey.Columns; } }
		public string RefColumns_Str{ get { return referenceKey.Columns_Str; } }

		public ConstraintDef( string Name, string ForKeyName, string[] ForKeyColumns, string RefTable, string[] RefColumns, Integrity Update, Integrity Delete )
		{
			this.Name = Name;
			this.foreignKey = new KeyDef( ForKeyName, ForKeyColumns );
			this.referenceKey = new KeyDef( RefTable, RefColumns );
			this.Update = Update;
			this.Delete = Delete;
		}

		/// <summary>
		/// Reads the action at sl[i] and leaves i on the last token it consumed. SET NULL and SET
		/// DEFAULT consume two tokens. NO ACTION skips ACTION and leaves Upd_Del unchanged.
		/// </summary>
		private void Restriction_Extractor( string[] sl, ref int i, ref Integrity Upd_Del )
		{
			switch( sl[i].ToUpper() )
			{
			case "CASCADE":	Upd_Del = Integrity.Cascade;	break;
			case "RESTRICT":	Upd_Del = Integrity.Restrict;	break;
			case "SET":
				i++;
				switch( sl[i].ToUpper() )
				{
				case "NULL":	Upd_Del = Integrity.SetNull;	break;
				case "DEFAULT":	Upd_Del = Integrity.SetDefault;	break;
				default: throw new Exception( WindowsControlLibrary.Globalization.Sprachtools.Translate("Unbekanntes Token (#1): {0}", sl[i]) );
				}
				break;
			case "NO": i++; break;
			default: throw new Exception( WindowsControlLibrary.Globalization.Sprachtools.Translate("Unbekanntes Token (#2): {0}", sl[i]) );
			}
		}

		/// <summary>
		/// def holds the words of one line. For example, "CONSTRAINT `fk1` FOREIGN KEY (`a`)
		/// REFERENCES `t` (`id`) ON DELETE CASCADE" gives Name "fk1", columns ["a"], RefTable "t",
		/// RefColumns ["id"] and Delete Cascade.
		/// </summary>
		public ConstraintDef( string [] def )
		{
			int pos = 0;
			int last = def.Length;
			if( def[pos].ToUpper() == "CONSTRAINT" )
			{
				pos++;
				Name = Toolz.Cleaner( def[pos] );
				pos++;
			}

			if( def[pos].ToUpper() != "FOREIGN" || def[pos+1].ToUpper() != "KEY" )
				throw new Exception( WindowsControlLibrary.Globalization.Sprachtools.Translate("FK error #1.") );

			pos++;
			string s = "";
			// Joins the words without spaces until one contains ')', so "`fk` (`a`,`b`)" becomes
			// "`fk`(`a`,`b`)": an optional index name, then the column list for KeyDef.
			do
			{
				pos++;
				s += def[pos];
			} while( def[pos].IndexOf(')') == -1 );
			foreignKey = new KeyDef( s );
			// Replaces the type KeyDef derived, since the text after FOREIGN KEY carries no type
			// keyword.
			foreignKey.KeyType = KeyType.Foreign;

			pos++;
			if( def[pos].ToUpper() != "REFERENCES" )
				throw new Exception( WindowsControlLibrary.Globalization.Sprachtools.Translate("FK error #3.") );
			
			s = "";
			do
			{
				pos++;
				s += def[pos];
			} while( def[pos].IndexOf(')') == -1 );
			referenceKey = new KeyDef( s );
			referenceKey.KeyType = KeyType.Reference;

			pos++;
			// Each ON clause needs at least three more tokens. An ON that is followed by neither
			// DELETE nor UPDATE consumes nothing, and the loop moves on.
			for( ; pos+3 <= last; pos++ ) //den Rest in 3er-Pakete zerlegen
			{
				if( def[pos].ToUpper() == "ON" )
				{
					pos++;
					if( def[pos].ToUpper() == "DELETE" )
					{
						pos++;
						Restriction_Extractor( def, ref pos, ref this.Delete );
					}
					else if( def[pos].ToUpper() == "UPDATE" )
					{
						pos++;
						Restriction_Extractor( def, ref pos, ref this.Update );
					}
				}
				else
				{
					throw new Exception( WindowsControlLibrary.Globalization.Sprachtools.Translate("Unbekanntes Token (#3): {0}", def[pos]) );
				}
			}
			// Every token must be consumed; in the example above pos ends at 11, equal to last.
			if( pos != last ) throw new Exception( WindowsControlLibrary.Globalization.Sprachtools.Translate("Unbekanntes Token (#4): {0}", def[pos]) );
		}

		private string Restriction_Assembler( Integrity Upd_Del )
		{
			switch( Upd_Del )
			{
			case Integrity.Cascade: return "CASCADE";
			case Integrity.Restrict: return "RESTRICT";
			case Integrity.SetDefault: return "SET DEFAULT";
			case Integrity.SetNull: return "SET NULL";
			// Used for Integrity.None and any other unlisted value, though Add_Script omits None.
			default: return "NO ACTION";
			}
		}
		
		public string Add_Script()
		{
			sb.Length = 0;
			sb.Append( "  ADD" );
			if( Name != "" ) { sb.Append( " CONSTRAINT `" ); sb.Append( Name ); sb.Append( '`' ); }
			sb.Append( " FOREIGN KEY" );
			// The foreign key's own index name is optional and written only when one was parsed.
			if( ForKeyName != "" ) { sb.Append( " `" ); sb.Append( ForKeyName ); sb.Append( '`' ); }
			sb.Append( " (" );
			foreach( string s in foreignKey.Columns ) { sb.Append( '`' ); sb.Append( s ); sb.Append( "`," ); }
			sb[sb.Length-1] = ')';

			sb.Append( " REFERENCES `" + RefTable + "` (" );     
			foreach( string s in referenceKey.Columns ) { sb.Append( '`' ); sb.Append( s ); sb.Append( "`," ); }
			sb[sb.Length-1] = ')';
			if( this.Delete != Integrity.None ) 
				sb.Append( " ON DELETE "+ Restriction_Assembler(this.Delete) );
			if( this.Update != Integrity.None )
				sb.Append( " ON UPDATE "+ Restriction_Assembler(this.Update) );
			sb.Append( ",\r\n" );
			return sb.ToString();
		}

		public string Drop_Script()
		{
			// Always uses the constraint name, so a constraint parsed without CONSTRAINT produces
			// an empty name here.
			return "  DROP FOREIGN KEY `" + Name + "`,\r\n";
		}
	} //class ConstraintDef

	#region class TableDef

	public class TableDef
	{
		public string Charset = "";
		private FieldDef[] fields;
		private FieldDef autoinc;
		
		private IndexDef[] indices;
		private KeyDef[] keys;
		private KeyDef primary;
		private ConstraintDef[] constraints;

		public readonly string Name = "";
		public string Old_Name = "";
		public Engine engine;
		
		public StatusTag Tag;

		public char stat;

		public System.Collections.SortedList Field_Mapping = new System.Collections.SortedList();
		/// <summary>
		/// A separate buffer from the per-class buffers in FieldDef and KeyDef, so calling
		/// k.Create_Script while building does not disturb it.
		/// </summary>
		private static StringBuilder sb = new StringBuilder( 512 );

		public TableDef( DB_Connection dbc, string Name )
		{
			// Doubles backticks so that the quoted identifier survives; a null name becomes "".
			string quoted = Name == null ? "" : Name.Replace( "`", "``" );
			IList tabelle = dbc.getSingleRow_Raw( @"SHOW CREATE TABLE `" + quoted + "`" );
			// Column 1 of a SHOW CREATE TABLE row is the CREATE TABLE statement. Build returns the
			// table name because Name is readonly and can only be assigned in a constructor.
			this.Name = this.Build( tabelle[1].ToString() );
		}

		public TableDef( string CreateDef )
		{
			Name = this.Build( CreateDef );
		}

		private string Build( string sql )
		{
			// Fixed capacities of 64 keys, 256 fields and 64 constraints; the arrays are cut to
			// size after the loop.
			KeyDef[] templkeys = new KeyDef[64];
			FieldDef[] templfields = new FieldDef[256];
			ConstraintDef[] templconst = new ConstraintDef[64];
			int keycount = 0, fieldcount = 0, constcount = 0;
			string name="";

			string[] lines = sql.Split('\n'); //CR wird vor LF entfernt!
			char [] trimchars = new char[2]{',','\r'};
			for( int xy = 0; xy< lines.Length; xy++)
			{
				// Each line loses its surrounding spaces, then its trailing commas and CR, so
				// later parsers see no line endings.
				lines[xy] = lines[xy].Trim().TrimEnd(trimchars);
				if( lines[xy] == "" ) continue;
				string [] words = lines[xy].Split(' ');
				string sql_command = words[0].ToUpper();
				switch( sql_command )
				{
				case "":		continue;
				// From "CREATE TABLE `t` (" takes words[2], so Build reads the name as "t".
				case "CREATE": 	name = Toolz.Cleaner( words[2].TrimEnd('(') ); continue;
				case "CHECK":	continue;
				case ")":
					// Handles the closing line, for example ") ENGINE=InnoDB DEFAULT
					// CHARSET=latin1", where words[1] yields "INNODB", parsed case-insensitively
					// into Engine. An unknown engine throws; charset is not read.
					string temp = words[1].ToUpper();
					if( temp.StartsWith("ENGINE") || temp.StartsWith("TYPE") )
					{
						temp = temp.Remove(0, temp.IndexOf('=') + 1).Trim();
						try{ this.engine = (Engine)Enum.Parse(typeof(Engine), temp,true); }
						catch{ throw new Exception( WindowsControlLibrary.Globalization.Sprachtools.Translate("TABLE error #2.({0})",temp) ); }
					}
					break;
				case "INDEX":	throw new Exception( WindowsControlLibrary.Globalization.Sprachtools.Translate("TABLE error #3.") );
				case "PRIMARY":
				case "KEY":
				case "UNIQUE":
				case "FULLTEXT":
					templkeys[keycount] = new KeyDef( lines[xy] );
					if( templkeys[keycount].KeyType == KeyType.Primary )
					{
						// A second PRIMARY KEY line aborts the build.
						if( this.primary == null ) this.primary = templkeys[keycount];
						else throw new Exception( WindowsControlLibrary.Globalization.Sprachtools.Translate("TABLE error #1.") );
					}
					keycount++;
					break;
				case "FOREIGN":
				case "CONSTRAINT":  
					templconst[constcount] = new ConstraintDef( words );
					constcount++;
					break;

				default: //normal field.
					templfields[fieldcount] = new FieldDef( words );
					// When several columns are AUTO_INCREMENT, the last one is kept.
					if( templfields[fieldcount].Auto_Inc ) this.autoinc = templfields[fieldcount];
					fieldcount++;
					break;
				}
			} //end for each line

			this.fields = new FieldDef[fieldcount];
			Array.Copy( templfields, this.fields, fieldcount );
			this.keys = new KeyDef[keycount];
			Array.Copy( templkeys, this.keys, keycount );
			this.constraints = new ConstraintDef[constcount];
			Array.Copy( templconst, this.constraints, constcount );
			return name;
		}

		/// <summary>
		/// Clears all status marks and rename names on the table and its parts. Arrays that are
		/// still null are skipped.
		/// </summary>
		public void Reset()
		{
			this.Old_Name = "";
			this.Tag = StatusTag.None;
			this.stat = 'u';
			if( this.primary != null ) this.primary.Tag = StatusTag.None;
			if( this.autoinc != null ) this.autoinc.Tag = StatusTag.None;

			if( this.fields != null ) foreach( FieldDef f in this.fields ) { f.Tag = StatusTag.None; f.Old_Name = ""; f.stat = 'u'; }
			if( this.keys != null ) foreach( KeyDef k in this.keys ) k.Tag = StatusTag.None;
			if( this.indices != null ) foreach( IndexDef i in this.indices ) i.Tag = StatusTag.None;
			if( this.constraints != null ) foreach( ConstraintDef c in this.constraints ) c.Tag = StatusTag.None;
		}

		/// <summary>
		/// Writes fields and keys only; foreign-key constraints are not included in this statement.
		/// </summary>
		public string Create_Script()
		{
			sb.Length = 0;
			sb.Append( "CREATE TABLE `" + Name + "` (\r\n" );
			foreach( FieldDef f in this.Fields )
			{
				sb.Append("  `" + f.Name + "` " + f.Type );
				if( f.Unsigned )	sb.Append(" UNSIGNED");
				if( f.Binary )		sb.Append(" BINARY");
				if( f.Zerofill )	sb.Append(" ZEROFILL");
				if( f.Not_Null )	sb.Append(" NOT NULL");
				if( f.Default !="") sb.Append(" DEFAULT " + f.Default );
				if( f.Auto_Inc )	sb.Append(" AUTO_INCREMENT");
				sb.Append(",\r\n");
			}
			foreach( KeyDef k in this.Keys )
			{
				sb.Append( k.Create_Script() );
				// As a side effect, marks each key it writes as Checked.
				k.Tag = StatusTag.Checked;
			}
			// Every clause ends ",\r\n", so Length-3 is the last comma; removing it leaves a valid
			// list before ")".
			sb.Remove( sb.Length-3, 1 );
			sb.Append( ") TYPE=" + this.engine.ToString() + ';' );
			return sb.ToString();
		}

		public string Rename_Script()
		{
			return "RENAME TABLE `" + Old_Name +"` TO `" + Name + "`;";
		}

		public string Drop_Script()
		{
			return "DROP TABLE `" + Name + "`;";
		}

		public string Alter_Script()
		{
			return "ALTER TABLE `" + Name +"` Type=" + this.engine.ToString() + ';' ;
		}

		/// <summary>
		/// Treats StatusTag as bit flags and clears only the bits in st.
		/// </summary>
		public void DelStatus( StatusTag st ) { this.Tag &= ~st; }

		public KeyDef Primary{ get{ return primary; } }
		public FieldDef AutoInc{ get{ return autoinc; } }
		public KeyDef[] Keys{ get{ return keys; } }
		public IndexDef[] Indices{ get{ return indices; } }
		public ConstraintDef[] Constraints{ get{ return constraints; } }
		public FieldDef[] Fields{ get{ return fields; } }
	} // end class TableDef

	#endregion
}
