/*
 * Lets the user add a custom column to a database table, or change one, and keeps a matching row
 * in the Datenbankfelder table. The long constructor turns an existing column's SQL type string
 * into a combo selection plus precision or length fields. The short constructor prepares a new
 * column as Boolean with NULL allowed. The OK handler checks the name and type settings and builds
 * a SQL type. It then alters the table and inserts or updates the metadata row, and after that it
 * may reset values and add or drop a unique key. The fields insertNew, columnName and uniqueKey
 * hold the starting state that OK compares against.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Text.RegularExpressions;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using Fenvito.Berichtsgenerator;
using WindowsControlLibrary.Globalization;

namespace Fenvito.Customizing.Controls
{
	using WindowsControlLibrary.Customizing;
	/// <summary>
	/// Modal dialog whose DialogResult is OK only after every database step in the OK handler has
	/// run.
	/// </summary>
	public class DynControlContentEditDialog : FenvitoBaseDialog
	{
		private IBaseForm baseForm;
		private DynamischesFeld dynamicField;
		/// <summary>
		/// Set only by the three-argument constructor. It chooses ADD COLUMN with a metadata
		/// insert, or CHANGE COLUMN with a metadata update.
		/// </summary>
		private bool insertNew;
		/// <summary>
		/// True when the column's key info matched UNI or MUL at load. OK compares it with the
		/// Unique checkbox to decide whether to add or drop an index.
		/// </summary>
		private bool uniqueKey;
		private Container components = null;
		private WindowsControlLibrary.FenvitoButton fenvitoButtonOK;
		private WindowsControlLibrary.FenvitoButton fenvitoButtonCancel;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabelName;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabelType;
		private WindowsControlLibrary.FenvitoTextBox fenvitoTextBoxName;
		private WindowsControlLibrary.FenvitoComboBox fenvitoComboBoxType;
		private System.Windows.Forms.Panel panelDec;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox fenvitoTextBoxDec1;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox fenvitoTextBoxDec2;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabelDec1;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabelDec2;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabelDec3;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabelChar1;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabelChar2;
		private System.Windows.Forms.Panel panelChar;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox fenvitoTextBoxChar;
		private WindowsControlLibrary.FenvitoCheckBox fenvitoCheckBoxAllowNull;
		/// <summary>
		/// The order must match the items in fenvitoComboBoxType, because SelectedIndex is cast to
		/// and from these values.
		/// </summary>
		private enum ColumnType
		{
			Boolean,
			Date,
			Decimal,
			Integer,
			Text,
			String,
			Time
		}

		/// <summary>
		/// Enabled only while editing an existing column with NULL allowed; see the AllowNull
		/// handler.
		/// </summary>
		private WindowsControlLibrary.FenvitoCheckBox fenvitoCheckBoxSetDefaultValueOnSave;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabelProperties;
		private WindowsControlLibrary.FenvitoCheckBox fenvitoCheckBoxUnique;
		/// <summary>
		/// Shows the allowed-characters hint that the name box's KeyPress handler sets or clears.
		/// </summary>
		private System.Windows.Forms.ErrorProvider errorProvider;

		/// <summary>
		/// Maps a combo index to the report generator's field type for the metadata row. Text and
		/// String both give String, and Date and Time both give Datum. Index -1 or any other value
		/// gives null; for example, index 6 (Time) gives Datum.
		/// </summary>
		private WindowsControlLibrary.Berichtsgenerator.FeldTyp index2FeldTyp( int index )
		{
			WindowsControlLibrary.Berichtsgenerator.FeldTyp feldTyp = null;
			switch( index )
			{
				case (int)ColumnType.Boolean:
					feldTyp = WindowsControlLibrary.Berichtsgenerator.FeldTyp.Boolean;
					break;
				case (int)ColumnType.Decimal:
					feldTyp = WindowsControlLibrary.Berichtsgenerator.FeldTyp.Decimal;
					break;
				case (int)ColumnType.Integer:
					feldTyp = WindowsControlLibrary.Berichtsgenerator.FeldTyp.Integer;
					break;
				case (int)ColumnType.Text:
					feldTyp = WindowsControlLibrary.Berichtsgenerator.FeldTyp.String;
					break;
				case (int)ColumnType.String:
					feldTyp = WindowsControlLibrary.Berichtsgenerator.FeldTyp.String;
					break;
				case (int)ColumnType.Date:
					feldTyp = WindowsControlLibrary.Berichtsgenerator.FeldTyp.Datum;
					break;
				case (int)ColumnType.Time:
					feldTyp = WindowsControlLibrary.Berichtsgenerator.FeldTyp.Datum;
					break;
			}
			return feldTyp;
		}
		private string tableName = "";
		/// <summary>
		/// Unprefixed name of the column being edited, or empty for a new column. CHANGE COLUMN,
		/// DROP INDEX and the metadata update find the old column through it.
		/// </summary>
		private string columnName = "";

		/// <summary>
		/// Edit constructor. columnName is assigned before AllowNull is checked, so the
		/// CheckedChanged handler sees a non-empty name and enables the reset checkbox.
		/// </summary>
		public DynControlContentEditDialog( IBaseForm baseForm, DynamischesFeld dynamicField, string tableName, string columnName, string columnType, string allowNull, string uniqueKey )
		{
			InitializeComponent();
			// Preset so that closing by any path other than a successful OK reports Cancel.
			DialogResult = DialogResult.Cancel;
			// Replaces the designer's limit of 20 so that prefix plus name fit in 60 characters.
			fenvitoTextBoxName.MaxLength = ( 60 - Base.CustomColumnPrefix.Length );
			this.baseForm = baseForm;
			this.dynamicField = dynamicField;
			this.tableName = tableName;
			this.columnName = columnName;
			fenvitoTextBoxName.Text = this.columnName;

			if( allowNull == "YES" )
				fenvitoCheckBoxAllowNull.Checked = true;

			// Lowercasing lets the patterns below also match upper-case type strings such as
			// "DECIMAL(10,2)".
			columnType = columnType.ToLower();
			// The pattern is not anchored, so a key string containing UNI or MUL anywhere counts
			// as unique.
			if( Regex.IsMatch( uniqueKey, "(UNI|MUL)" ) )
			{
				fenvitoCheckBoxUnique.Checked = true;
				this.uniqueKey = true;
			}

			// The order of these tests matters. bool and tinyint(1) are tested before "^int".
			// "^date$" and "^time" with an optional precision match only date and time, not
			// datetime or timestamp.
			if( Regex.IsMatch( columnType, "^(bool|tinyint\\(1\\))" ) )
				fenvitoComboBoxType.SelectedIndex = (int)ColumnType.Boolean;
			else if( Regex.IsMatch( columnType, "^date$" ) )
				fenvitoComboBoxType.SelectedIndex = (int)ColumnType.Date;
			else if( Regex.IsMatch( columnType, "^decimal" ) )
			{
				// For "decimal(10,2)" the match is "(10,2)". This gives 10 total digits and takes
				// the digits after the last comma, here 2.
				Match m = Regex.Match( columnType, @"\(.+,.+\)$" );
				if( m.Success && m.Value.Length > 3 )
				{
					try
					{
						fenvitoComboBoxType.SelectedIndex = (int)ColumnType.Decimal;
						// For "(10,2)" the first comma is at index 3, so Substring(1, 2) gives
						// "10".
						fenvitoTextBoxDec1.Text = m.Value.Substring( 1, m.Value.IndexOf( "," ) - 1 );
						// For "(10,2)" the last comma is at index 3, so the start is 4 and the
						// length is 6 - 3 - 2 = 1, which gives "2".
						fenvitoTextBoxDec2.Text = m.Value.Substring( m.Value.LastIndexOf( "," ) + 1, m.Value.Length - m.Value.LastIndexOf( "," ) - 2 );
					}
					catch( Exception ex )
					{
						// If parsing throws, only a notification is raised; Decimal may already be
						// selected with the designer's default digits.
						WindowsControlLibrary.FenvitoEvents.Notification( ex );
					}
				}
			}
			else if( Regex.IsMatch( columnType, "^int" ) )
				fenvitoComboBoxType.SelectedIndex = (int)ColumnType.Integer;
			else if( Regex.IsMatch( columnType, "^varchar" ) )
			{
				// For "varchar(50)" the match is "(50)", and Substring(1, 4 - 2) gives "50".
				Match m = Regex.Match( columnType, @"\(.+\)$" );
				if( m.Success && m.Value.Length > 2 )
				{
					try
					{
						fenvitoComboBoxType.SelectedIndex = (int)ColumnType.String;
						fenvitoTextBoxChar.Text = m.Value.Substring( 1, m.Value.Length - 2 );
					}
					catch( Exception ex )
					{
						WindowsControlLibrary.FenvitoEvents.Notification( ex );
					}
				}
			}
			else if( Regex.IsMatch( columnType, "^time(\\(\\d\\))?$" ) )
				fenvitoComboBoxType.SelectedIndex = (int)ColumnType.Time;
			else if( Regex.IsMatch( columnType, "^text" ) )
				fenvitoComboBoxType.SelectedIndex = (int)ColumnType.Text;
			else
			{
				MessageBox.Show( Sprachtools.Translate( "Das Datenformat \"{0}\" ist nicht implementiert.", columnType ), Sprachtools.Translate( "Tabellenspalte bearbeiten" ), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1 );
				// For an unknown type the message is shown and no type is preselected, so OK asks
				// for one.
				fenvitoComboBoxType.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// New-column constructor. columnName stays empty, so checking AllowNull here fires its
		/// handler, which returns early and leaves the reset checkbox disabled.
		/// </summary>
		public DynControlContentEditDialog( IBaseForm baseForm, DynamischesFeld dynamicField, string tableName )
		{
			InitializeComponent();

			DialogResult = DialogResult.Cancel;
			fenvitoTextBoxName.MaxLength = ( 60 - Base.CustomColumnPrefix.Length );

			this.baseForm = baseForm;
			fenvitoCheckBoxSetDefaultValueOnSave.Enabled = false;
			insertNew = true;
			fenvitoCheckBoxAllowNull.Checked = true;
			this.dynamicField = dynamicField;
			this.tableName = tableName;
			// Choosing Boolean also fires SelectedIndexChanged, which hides both option panels.
			fenvitoComboBoxType.SelectedIndex = (int)ColumnType.Boolean;
		}

		private void fenvitoButtonOK_Click( object sender, System.EventArgs e )
		{
			try
			{
				// The name is normalised before any check: trimmed, lowercased, then stripped of
				// everything except letters, digits, whitespace and underscore. For example, "
				// Mein Feld! " becomes "mein feld".
				fenvitoTextBoxName.Text = fenvitoTextBoxName.Text.Trim().ToLower();
				fenvitoTextBoxChar.Text = fenvitoTextBoxChar.Text.Trim();
				fenvitoTextBoxDec1.Text = fenvitoTextBoxDec1.Text.Trim();
				fenvitoTextBoxDec2.Text = fenvitoTextBoxDec2.Text.Trim();
				fenvitoTextBoxName.Text = Regex.Replace( fenvitoTextBoxName.Text, @"[^a-zA-Z0-9\s_]", "" );
				Benutzerverwaltung.User.Current.Datenbankverbindung.EnableExceptions();

				// Collects the table's current column names in lowercase for the duplicate test.
				using( DatabaseLibrary.DataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx( "SHOW COLUMNS FROM " + tableName, new DatabaseLibrary.Parameter[] { } ) )
				{
					ArrayList columns = new ArrayList();
					while( dr.Read() )
						columns.Add( dr.GetString( "Field" ).ToLower() );

					// Whitespace turns into underscores before comparing with the prefixed
					// existing names. A match is allowed when it equals the column being edited,
					// so saving without renaming passes.
					if( columns.Contains( (Base.CustomColumnPrefix + Regex.Replace( fenvitoTextBoxName.Text, @"\s+", "_" )).ToLower() ) && Regex.Replace( fenvitoTextBoxName.Text, @"\s+", "_" ).ToLower() != columnName.ToLower() )
					{
						MessageBox.Show( Sprachtools.Translate( "Die Spalte \"{0}\" existiert bereits.", fenvitoTextBoxName.Text ), Sprachtools.Translate( "Spalte bereits vorhanden" ), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
						return;
					}
				}

				// An empty name is caught here; this includes a name whose characters were all
				// stripped above.
				if( fenvitoTextBoxName.Text.Length == 0 )
				{
					MessageBox.Show( Sprachtools.Translate( "Sie müssen eine Bezeichnung eingeben." ), Sprachtools.Translate( "Bezeichnung fehlt" ), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
					return;
				}

				bool resetData = false;
				string query = "";
				string feldTyp = "";

				// Builds the SQL type from the selection; each invalid input shows a message and
				// returns before anything is changed.
				switch( fenvitoComboBoxType.SelectedIndex )
				{
					case (int)ColumnType.Boolean:
						feldTyp = "bool";
						break;
					case (int)ColumnType.Date:
						feldTyp = "date";
						break;
					case (int)ColumnType.Decimal:
						if( fenvitoTextBoxDec1.Text.Length == 0 || fenvitoTextBoxDec2.Text.Length == 0 )
						{
							MessageBox.Show( Sprachtools.Translate( "Gesamt- und Nachkommastellen dürfen nicht leer sein." ), Sprachtools.Translate( "Falsche Eingabe" ), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
							return;
						}
						// dec1 is the total number of digits and dec2 the digits after the point.
						// The designer defaults of 16 and 2 give "numeric(16,2)"; the checks below
						// reject dec1 <= dec2 and dec1 above 17.
						int dec1 = fenvitoTextBoxDec1.Value;
						int dec2 = fenvitoTextBoxDec2.Value;
						if( dec1 <= 0 || dec2 <= 0 )
						{
							MessageBox.Show( Sprachtools.Translate( "Gesamt- und Nachkommastellen müssen größer als 0 sein." ), Sprachtools.Translate( "Falsche Eingabe" ), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
							return;
						}
						if( dec1 <= dec2 )
						{
							MessageBox.Show( Sprachtools.Translate( "Es müssen mehr Gesamtstellen als Nachkommastellen sein." ), Sprachtools.Translate( "Falsche Eingabe" ), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
							return;
						}
						else if( dec1 > 17 )
						{
							MessageBox.Show( Sprachtools.Translate( "Es müssen mehr Nachkommastellen als 17 sein." ), Sprachtools.Translate( "Falsche Eingabe" ), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
							return;
						}
						feldTyp = "numeric(" + dec1.ToString() + "," + dec2.ToString() + ")";
						break;
					case (int)ColumnType.Integer:
						feldTyp = "int";
						break;
					case (int)ColumnType.Text:
						feldTyp = "text";
						break;
					case (int)ColumnType.String:
						if( fenvitoTextBoxChar.Text.Length == 0 )
						{
							MessageBox.Show( Sprachtools.Translate( "Die Zeichenanzahl darf nicht leer sein." ), Sprachtools.Translate( "Falsche Eingabe" ), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
							return;
						}
						// The text is converted directly and must be 1 to 255; the designer
						// default of 50 gives "varchar(50)".
						int length = Convert.ToInt32( fenvitoTextBoxChar.Text );
						if( length <= 0 )
						{
							MessageBox.Show( Sprachtools.Translate( "Es müssen mehr als 0 Zeichen sein." ), Sprachtools.Translate( "Falsche Eingabe" ), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
							return;
						}
						if( length > 255 )
						{
							MessageBox.Show( Sprachtools.Translate( "Es dürfen nicht mehr als 255 Zeichen sein." ), Sprachtools.Translate( "Falsche Eingabe" ), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
							return;
						}
						feldTyp = "varchar(" + length.ToString() + ")";
						break;
					case (int)ColumnType.Time:
						feldTyp = "time";
						break;
					// Reached with index -1, which is the state left when the loaded type was not
					// recognised.
					default:
						MessageBox.Show( Sprachtools.Translate( "Bitte wählen Sie ein Datenformat." ), Sprachtools.Translate( "Datenformat auswählen" ), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1 );
						return;
				}

				// Yes marks the data for reset, No continues without a reset, and Cancel or
				// closing the box returns before any change.
				if( fenvitoCheckBoxSetDefaultValueOnSave.Visible && fenvitoCheckBoxSetDefaultValueOnSave.Checked )
				{
					DialogResult result = MessageBox.Show( Sprachtools.Translate( "Möchten Sie den Inhalt dieser Spalte auf NULL zurücksetzen?" ), Sprachtools.Translate( "Spaltenwerte zurücksetzen" ), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3 );
					if( result == DialogResult.Yes )
						resetData = true;
					else if( result == DialogResult.No )
					{
						// do nothing
					}
					else
						return;
				}
				// From here on the name box holds the final unprefixed name, which ColumnName also
				// returns.
				fenvitoTextBoxName.Text = Regex.Replace( fenvitoTextBoxName.Text, @"\s+", "_" );

				int tabelleID = -1;
				Parameter[] parameter = new Parameter[ 4 ];
				DB_Connection connection = Benutzerverwaltung.User.Current.Datenbankverbindung;

				try
				{
					// Reads the table's ID from the first column of a single row. A missing row or
					// a non-numeric value ends up in the catch below, before any ALTER runs.
					string statement = "SELECT tabelleID from tabelle where aTabellenName = '" + tableName.Replace( "'", "''" ) + "'";
					string val = connection.getSingleRow( statement, null )[ 0 ].ToString();
					tabelleID = Int32.Parse( val );
					parameter[ 0 ] = new Parameter( "TabelleID", tabelleID );
					parameter[ 1 ] = new Parameter( "eTyp", index2FeldTyp( fenvitoComboBoxType.SelectedIndex ) );
					parameter[ 2 ] = new Parameter( "aFeld", Base.CustomColumnPrefix + fenvitoTextBoxName.Text );
					parameter[ 3 ] = new Parameter( "aBezeichnung", fenvitoTextBoxName.Text );
				}
				catch( Exception e3 )
				{
					MessageBox.Show( this.ParentForm, Sprachtools.Translate( "Fehler in SQL - Anweisung oder ungültiger Datensatz.Tabellen-ID konnte nicht ermittelt werden.\n\n{0}", e3.StackTrace.ToString() ), Sprachtools.Translate( "Fehler" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
					return;
				}

				if( insertNew )
				{
					// Without NULL a string column gets an empty-string default, so existing rows
					// receive '' when the column is added; other types use their implicit default.
					query = "ALTER TABLE " + tableName + " ADD COLUMN " + Base.CustomColumnPrefix + fenvitoTextBoxName.Text + " " + feldTyp + " " + ( fenvitoCheckBoxAllowNull.Checked ? "DEFAULT NULL" : ( fenvitoComboBoxType.SelectedIndex == (int)ColumnType.String ? "DEFAULT '' NOT NULL" : "NOT NULL" ) );
				}
				else
				{
					// CHANGE COLUMN renames from the old prefixed name to the new one and sets the
					// type in one statement; the default follows the type as when adding.
					query = "ALTER TABLE " + tableName + " CHANGE COLUMN " + Base.CustomColumnPrefix + columnName + " " + Base.CustomColumnPrefix + fenvitoTextBoxName.Text + " " + feldTyp + " " + ( fenvitoCheckBoxAllowNull.Checked ? "DEFAULT NULL" : ( fenvitoComboBoxType.SelectedIndex == (int)ColumnType.String ? "DEFAULT '' NOT NULL" : "NOT NULL" ) );
				}

				Benutzerverwaltung.User.Current.Datenbankverbindung.EnableExceptions();
				// The metadata row is written only after the table has been altered.
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery( query, new DatabaseLibrary.Parameter[] { } );
				// The update finds the metadata row by the old prefixed name, so it still matches
				// after a rename.
				if( insertNew )
					connection.InsertValues_ID( "Datenbankfelder", parameter );
				else
				{
					string where = "aFeld = '" + ( Base.CustomColumnPrefix + columnName ).Replace( "'", "''" ) + "'";
					connection.UpdateValues( "Datenbankfelder", where, parameter );
				}

				// Runs after the ALTER, against the possibly renamed column. Every row is set to
				// NULL when nulls are allowed, otherwise to ''.
				if( resetData && fenvitoCheckBoxSetDefaultValueOnSave.Enabled && fenvitoCheckBoxSetDefaultValueOnSave.Checked )
				{
					string sql = "UPDATE " + tableName + " SET " + Base.CustomColumnPrefix + fenvitoTextBoxName.Text + "=" + ( fenvitoCheckBoxAllowNull.Checked ? "NULL" : "''" );
					Benutzerverwaltung.User.Current.Datenbankverbindung.EnableExceptions();
					Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery( sql, new DatabaseLibrary.Parameter[] { } );
				}

				// Only a change against the loaded key state touches the index; if the checkbox is
				// unchanged, nothing is sent.
				if( !uniqueKey && fenvitoCheckBoxUnique.Checked )
				{
					string sql = "ALTER TABLE " + tableName + " ADD UNIQUE KEY (" + Base.CustomColumnPrefix + fenvitoTextBoxName.Text + ")";
					Benutzerverwaltung.User.Current.Datenbankverbindung.EnableExceptions();
					Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery( sql, new DatabaseLibrary.Parameter[] { } );
				}
				else if( uniqueKey && !fenvitoCheckBoxUnique.Checked )
				{
					// The index is dropped by the column's original name, because renaming the
					// column keeps the index name.
					string sql = "ALTER TABLE " + tableName + " DROP INDEX " + Base.CustomColumnPrefix + columnName;
					Benutzerverwaltung.User.Current.Datenbankverbindung.EnableExceptions();
					Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery( sql, new DatabaseLibrary.Parameter[] { } );
				}
			}
			catch( DatabaseLibrary.Base.FenvitoDuplicateEntryException )
			{
				// Raised when adding the unique key meets repeated values. The box is unchecked
				// and execution falls through to DialogResult OK, because the column and metadata
				// steps have already run.
				MessageBox.Show( Sprachtools.Translate( "UNIQUE kann nicht gesetzt werden da Werte in dieser Spalte mehrmals vorkommen." ), Sprachtools.Translate( "UNIQUE nicht möglich" ), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1 );
				fenvitoCheckBoxUnique.Checked = false;
			}
			catch( Exception ex )
			{
				// Any other failure leaves the dialog open; statements that ran before the failure
				// are not undone here.
				MessageBox.Show( ex.Message, Sprachtools.Translate( "Fehler" ), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1 );
				return;
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		private void fenvitoButtonCancel_Click( object sender, EventArgs e )
		{
			// DialogResult is still Cancel from the constructor.
			Close();
		}

		/// <summary>
		/// Both panels sit at the same place, so at most one is visible: digits for Decimal, length
		/// for String.
		/// </summary>
		private void fenvitoComboBoxType_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			switch( fenvitoComboBoxType.SelectedIndex )
			{
				case (int)ColumnType.Decimal:
					panelDec.Visible = true;
					panelChar.Visible = false;
					break;
				case (int)ColumnType.String:
					panelDec.Visible = false;
					panelChar.Visible = true;
					break;
				default:
					panelChar.Visible = false;
					panelDec.Visible = false;
					break;
			}
		}

		/// <summary>
		/// Returns early for new columns. While editing, the reset checkbox is usable only with
		/// NULL allowed, and disallowing NULL also unchecks it.
		/// </summary>
		private void fenvitoCheckBoxAllowNull_CheckedChanged( object sender, System.EventArgs e )
		{
			if( columnName.Length == 0 )
				return;

			if( fenvitoCheckBoxAllowNull.Checked )
				fenvitoCheckBoxSetDefaultValueOnSave.Enabled = true;
			else
			{
				fenvitoCheckBoxSetDefaultValueOnSave.Enabled = false;
				fenvitoCheckBoxSetDefaultValueOnSave.Checked = false;
			}
		}

		/// <summary>
		/// Umlauts, ß and space are swallowed and their replacements are typed through SendKeys.
		/// For example, 'ü' becomes "ue" and ' ' becomes "_". The sent characters come back through
		/// this handler as plain ASCII and pass.
		/// </summary>
		private void fenvitoTextBoxName_KeyPress( object sender, System.Windows.Forms.KeyPressEventArgs e )
		{
			char[] chars = new char[] { 'ä', 'ö', 'ü', 'Ä', 'Ö', 'Ü', 'ß', ' ' };
			string[] replacement = new string[] { "ae", "oe", "ue", "Ae", "Oe", "Ue", "ss", "_" };
			for( int i = 0; i < replacement.Length; i++ )
			{
				if( e.KeyChar == chars[ i ] )
				{
					SendKeys.Send( replacement[ i ] );
					e.Handled = true;
					errorProvider.SetError( fenvitoTextBoxName, "" );
					return;
				}
			}

			// Rejects anything other than letters, digits, whitespace, underscore, backspace and
			// the Ctrl+X, Ctrl+C and Ctrl+V control characters.
			if( Regex.IsMatch( e.KeyChar.ToString(), @"[^a-zA-Z0-9\s_\b\cX\cC\cV]" ) )
			{
				errorProvider.SetError( fenvitoTextBoxName, Sprachtools.Translate( "Gültige Zeichen sind: A-Z 0-9 _" ) );
				e.Handled = true;
				return;
			}
			else
				errorProvider.SetError( fenvitoTextBoxName, "" );
		}

		private void DynControlContentEditDialog_KeyPress( object sender, System.Windows.Forms.KeyPressEventArgs e )
		{
			// KeyPreview is on, so Escape reaches the form even while a child control has focus.
			if( e.KeyChar == (char)Keys.Escape )
				fenvitoButtonCancel.PerformClick();
		}

		/// <summary>
		/// After a successful OK this is the normalised name with underscores and without the
		/// prefix.
		/// </summary>
		public string ColumnName
		{
			get { return fenvitoTextBoxName.Text; }
		}

		protected override void Dispose( bool disposing )
		{
			// Disposes the designer's component container, which owns the error provider.
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the layout. The combo items are added in the same order as ColumnType, and the
		/// name box's MaxLength of 20 is replaced by both constructors.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynControlContentEditDialog));
			this.fenvitoLabelName = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabelType = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoTextBoxName = new WindowsControlLibrary.FenvitoTextBox();
			this.fenvitoButtonOK = new WindowsControlLibrary.FenvitoButton();
			this.fenvitoButtonCancel = new WindowsControlLibrary.FenvitoButton();
			this.fenvitoComboBoxType = new WindowsControlLibrary.FenvitoComboBox();
			this.panelDec = new System.Windows.Forms.Panel();
			this.fenvitoLabelDec3 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabelDec2 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabelDec1 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoTextBoxDec2 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.fenvitoTextBoxDec1 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.panelChar = new System.Windows.Forms.Panel();
			this.fenvitoLabelChar2 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabelChar1 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoTextBoxChar = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.fenvitoCheckBoxAllowNull = new WindowsControlLibrary.FenvitoCheckBox();
			this.fenvitoCheckBoxSetDefaultValueOnSave = new WindowsControlLibrary.FenvitoCheckBox();
			this.fenvitoLabelProperties = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoCheckBoxUnique = new WindowsControlLibrary.FenvitoCheckBox();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.panelDec.SuspendLayout();
			this.panelChar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// fenvitoLabelName
			// 
			this.fenvitoLabelName.Location = new System.Drawing.Point(10, 9);
			this.fenvitoLabelName.Name = "fenvitoLabelName";
			this.fenvitoLabelName.Size = new System.Drawing.Size(94, 24);
			this.fenvitoLabelName.TabIndex = 0;
			this.fenvitoLabelName.Text = "Bezeichnung";
			this.fenvitoLabelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabelType
			// 
			this.fenvitoLabelType.Location = new System.Drawing.Point(10, 43);
			this.fenvitoLabelType.Name = "fenvitoLabelType";
			this.fenvitoLabelType.Size = new System.Drawing.Size(94, 25);
			this.fenvitoLabelType.TabIndex = 1;
			this.fenvitoLabelType.Text = "Typ";
			this.fenvitoLabelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoTextBoxName
			// 
			this.fenvitoTextBoxName.Location = new System.Drawing.Point(112, 9);
			this.fenvitoTextBoxName.MaxLength = 20;
			this.fenvitoTextBoxName.Name = "fenvitoTextBoxName";
			this.fenvitoTextBoxName.Size = new System.Drawing.Size(168, 21);
			this.fenvitoTextBoxName.TabIndex = 0;
			this.fenvitoTextBoxName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.fenvitoTextBoxName_KeyPress);
			// 
			// fenvitoButtonOK
			// 
			this.fenvitoButtonOK.Image = ((System.Drawing.Image)(resources.GetObject("fenvitoButtonOK.Image")));
			this.fenvitoButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.fenvitoButtonOK.Location = new System.Drawing.Point(104, 272);
			this.fenvitoButtonOK.Name = "fenvitoButtonOK";
			this.fenvitoButtonOK.Size = new System.Drawing.Size(80, 23);
			this.fenvitoButtonOK.TabIndex = 7;
			this.fenvitoButtonOK.Text = "OK";
			this.fenvitoButtonOK.Click += new System.EventHandler(this.fenvitoButtonOK_Click);
			// 
			// fenvitoButtonCancel
			// 
			this.fenvitoButtonCancel.Location = new System.Drawing.Point(200, 272);
			this.fenvitoButtonCancel.Name = "fenvitoButtonCancel";
			this.fenvitoButtonCancel.Size = new System.Drawing.Size(80, 23);
			this.fenvitoButtonCancel.TabIndex = 8;
			this.fenvitoButtonCancel.Text = "Abbrechen";
			this.fenvitoButtonCancel.Click += new System.EventHandler(this.fenvitoButtonCancel_Click);
			// 
			// fenvitoComboBoxType
			// 
			this.fenvitoComboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.fenvitoComboBoxType.Items.AddRange(new object[] {
            "Boolean",
            "Datum",
            "Dezimal",
            "Integer",
            "Text",
            "Zeichen",
            "Zeit"});
			this.fenvitoComboBoxType.Location = new System.Drawing.Point(112, 40);
			this.fenvitoComboBoxType.Name = "fenvitoComboBoxType";
			this.fenvitoComboBoxType.Size = new System.Drawing.Size(168, 23);
			this.fenvitoComboBoxType.TabIndex = 1;
			this.fenvitoComboBoxType.SelectedIndexChanged += new System.EventHandler(this.fenvitoComboBoxType_SelectedIndexChanged);
			// 
			// panelDec
			// 
			this.panelDec.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelDec.Controls.Add(this.fenvitoLabelDec3);
			this.panelDec.Controls.Add(this.fenvitoLabelDec2);
			this.panelDec.Controls.Add(this.fenvitoLabelDec1);
			this.panelDec.Controls.Add(this.fenvitoTextBoxDec2);
			this.panelDec.Controls.Add(this.fenvitoTextBoxDec1);
			this.panelDec.Location = new System.Drawing.Point(80, 72);
			this.panelDec.Name = "panelDec";
			this.panelDec.Size = new System.Drawing.Size(200, 80);
			this.panelDec.TabIndex = 3;
			this.panelDec.Visible = false;
			// 
			// fenvitoLabelDec3
			// 
			this.fenvitoLabelDec3.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.fenvitoLabelDec3.Location = new System.Drawing.Point(8, 56);
			this.fenvitoLabelDec3.Name = "fenvitoLabelDec3";
			this.fenvitoLabelDec3.Size = new System.Drawing.Size(176, 23);
			this.fenvitoLabelDec3.TabIndex = 4;
			this.fenvitoLabelDec3.Text = "(max. 18 Gesamtstellen)";
			this.fenvitoLabelDec3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabelDec2
			// 
			this.fenvitoLabelDec2.Location = new System.Drawing.Point(8, 32);
			this.fenvitoLabelDec2.Name = "fenvitoLabelDec2";
			this.fenvitoLabelDec2.Size = new System.Drawing.Size(128, 23);
			this.fenvitoLabelDec2.TabIndex = 3;
			this.fenvitoLabelDec2.Text = "Nachkommastellen";
			this.fenvitoLabelDec2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabelDec1
			// 
			this.fenvitoLabelDec1.Location = new System.Drawing.Point(8, 8);
			this.fenvitoLabelDec1.Name = "fenvitoLabelDec1";
			this.fenvitoLabelDec1.Size = new System.Drawing.Size(128, 23);
			this.fenvitoLabelDec1.TabIndex = 2;
			this.fenvitoLabelDec1.Text = "Gesamtstellen";
			this.fenvitoLabelDec1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoTextBoxDec2
			// 
			this.fenvitoTextBoxDec2.Location = new System.Drawing.Point(144, 32);
			this.fenvitoTextBoxDec2.MaxLength = 2;
			this.fenvitoTextBoxDec2.MaxValue = 17;
			this.fenvitoTextBoxDec2.MinValue = 1;
			this.fenvitoTextBoxDec2.Name = "fenvitoTextBoxDec2";
			this.fenvitoTextBoxDec2.Size = new System.Drawing.Size(32, 21);
			this.fenvitoTextBoxDec2.TabIndex = 1;
			this.fenvitoTextBoxDec2.Value = 2;
			// 
			// fenvitoTextBoxDec1
			// 
			this.fenvitoTextBoxDec1.Location = new System.Drawing.Point(144, 8);
			this.fenvitoTextBoxDec1.MaxLength = 2;
			this.fenvitoTextBoxDec1.MaxValue = 18;
			this.fenvitoTextBoxDec1.MinValue = 1;
			this.fenvitoTextBoxDec1.Name = "fenvitoTextBoxDec1";
			this.fenvitoTextBoxDec1.Size = new System.Drawing.Size(32, 21);
			this.fenvitoTextBoxDec1.TabIndex = 0;
			this.fenvitoTextBoxDec1.Value = 16;
			// 
			// panelChar
			// 
			this.panelChar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelChar.Controls.Add(this.fenvitoLabelChar2);
			this.panelChar.Controls.Add(this.fenvitoLabelChar1);
			this.panelChar.Controls.Add(this.fenvitoTextBoxChar);
			this.panelChar.Location = new System.Drawing.Point(80, 72);
			this.panelChar.Name = "panelChar";
			this.panelChar.Size = new System.Drawing.Size(200, 80);
			this.panelChar.TabIndex = 2;
			this.panelChar.Visible = false;
			// 
			// fenvitoLabelChar2
			// 
			this.fenvitoLabelChar2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.fenvitoLabelChar2.Location = new System.Drawing.Point(8, 32);
			this.fenvitoLabelChar2.Name = "fenvitoLabelChar2";
			this.fenvitoLabelChar2.Size = new System.Drawing.Size(128, 23);
			this.fenvitoLabelChar2.TabIndex = 2;
			this.fenvitoLabelChar2.Text = "(max. 255)";
			this.fenvitoLabelChar2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabelChar1
			// 
			this.fenvitoLabelChar1.Location = new System.Drawing.Point(8, 8);
			this.fenvitoLabelChar1.Name = "fenvitoLabelChar1";
			this.fenvitoLabelChar1.Size = new System.Drawing.Size(128, 23);
			this.fenvitoLabelChar1.TabIndex = 1;
			this.fenvitoLabelChar1.Text = "Anzahl Zeichen";
			this.fenvitoLabelChar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoTextBoxChar
			// 
			this.fenvitoTextBoxChar.Location = new System.Drawing.Point(144, 8);
			this.fenvitoTextBoxChar.MaxLength = 3;
			this.fenvitoTextBoxChar.MaxValue = 255;
			this.fenvitoTextBoxChar.MinValue = 1;
			this.fenvitoTextBoxChar.Name = "fenvitoTextBoxChar";
			this.fenvitoTextBoxChar.Size = new System.Drawing.Size(32, 21);
			this.fenvitoTextBoxChar.TabIndex = 0;
			this.fenvitoTextBoxChar.Value = 50;
			// 
			// fenvitoCheckBoxAllowNull
			// 
			this.fenvitoCheckBoxAllowNull.Location = new System.Drawing.Point(112, 168);
			this.fenvitoCheckBoxAllowNull.Name = "fenvitoCheckBoxAllowNull";
			this.fenvitoCheckBoxAllowNull.Size = new System.Drawing.Size(168, 24);
			this.fenvitoCheckBoxAllowNull.TabIndex = 4;
			this.fenvitoCheckBoxAllowNull.Text = "Null erlauben";
			this.fenvitoCheckBoxAllowNull.CheckedChanged += new System.EventHandler(this.fenvitoCheckBoxAllowNull_CheckedChanged);
			// 
			// fenvitoCheckBoxSetDefaultValueOnSave
			// 
			this.fenvitoCheckBoxSetDefaultValueOnSave.Enabled = false;
			this.fenvitoCheckBoxSetDefaultValueOnSave.Location = new System.Drawing.Point(112, 232);
			this.fenvitoCheckBoxSetDefaultValueOnSave.Name = "fenvitoCheckBoxSetDefaultValueOnSave";
			this.fenvitoCheckBoxSetDefaultValueOnSave.Size = new System.Drawing.Size(176, 24);
			this.fenvitoCheckBoxSetDefaultValueOnSave.TabIndex = 6;
			this.fenvitoCheckBoxSetDefaultValueOnSave.Text = "Spaltenwerte zurücksetzen";
			// 
			// fenvitoLabelProperties
			// 
			this.fenvitoLabelProperties.Location = new System.Drawing.Point(16, 168);
			this.fenvitoLabelProperties.Name = "fenvitoLabelProperties";
			this.fenvitoLabelProperties.Size = new System.Drawing.Size(88, 23);
			this.fenvitoLabelProperties.TabIndex = 15;
			this.fenvitoLabelProperties.Text = "Properties";
			this.fenvitoLabelProperties.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoCheckBoxUnique
			// 
			this.fenvitoCheckBoxUnique.Location = new System.Drawing.Point(112, 192);
			this.fenvitoCheckBoxUnique.Name = "fenvitoCheckBoxUnique";
			this.fenvitoCheckBoxUnique.Size = new System.Drawing.Size(168, 24);
			this.fenvitoCheckBoxUnique.TabIndex = 5;
			this.fenvitoCheckBoxUnique.Text = "Unique";
			// 
			// errorProvider
			// 
			this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProvider.ContainerControl = this;
			this.errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider.Icon")));
			// 
			// DynControlContentEditDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(298, 303);
			this.Controls.Add(this.fenvitoCheckBoxUnique);
			this.Controls.Add(this.fenvitoLabelProperties);
			this.Controls.Add(this.fenvitoCheckBoxSetDefaultValueOnSave);
			this.Controls.Add(this.fenvitoCheckBoxAllowNull);
			this.Controls.Add(this.panelChar);
			this.Controls.Add(this.panelDec);
			this.Controls.Add(this.fenvitoComboBoxType);
			this.Controls.Add(this.fenvitoButtonCancel);
			this.Controls.Add(this.fenvitoButtonOK);
			this.Controls.Add(this.fenvitoTextBoxName);
			this.Controls.Add(this.fenvitoLabelType);
			this.Controls.Add(this.fenvitoLabelName);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "DynControlContentEditDialog";
			this.Text = "Tabellenspalte bearbeiten";
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DynControlContentEditDialog_KeyPress);
			this.panelDec.ResumeLayout(false);
			this.panelDec.PerformLayout();
			this.panelChar.ResumeLayout(false);
			this.panelChar.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
