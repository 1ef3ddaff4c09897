/*
 * Gives a form a GroupBox on which, in customizing mode, the user places, moves, resizes, restyles
 * and deletes controls: buttons, labels, checkboxes, text and number boxes, combo boxes, date and
 * time pickers, and user controls loaded from plugin DLLs. Each placed control keeps one row in
 * the DynSynapse table, written through dbConn, and carries a DynControlTag with that row's ID
 * plus the names of the column or synapse it is bound to. InitializeDynamicField has to run first:
 * it builds the box menu and the shared control menu, then loads the field. The relocate, resize
 * and dispose flags are switched by the box menu and read by the mouse handlers. MaskenLaden fills
 * the bound controls from one record of the form's table, SaveRecord writes their values back and
 * then asks each plugin control to save, and ColumnExists caches the table's column names for both
 * until the cache is marked stale.
 */
namespace CustomizingModul.Controls
{
	using System;
	using Fenvito.Interfaces;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using System.ComponentModel;
	using System.Text.RegularExpressions;

	using DatabaseLibrary;
	using DatabaseLibrary.Base;

	using WindowsControlLibrary;

	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Interfaces;
	using WindowsControlLibrary.BaseControls;
	using WindowsControlLibrary.Misc;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.SpecialControls;
	using WindowsControlLibrary.Customizing;
	using WindowsControlLibrary.Benutzerverwaltung;

	using Customizing = WindowsControlLibrary.Customizing;

	/// <summary>
	/// Summary description for DynamischesFeld.
	/// </summary>
	[DesignerCategory("Code")]
	public partial class DynamischesFeld : GroupBox, IDynamischesFeld, IProtectableControl, IDynamicField
	{
		/// <summary>
		/// Die Trennzeichen aller übergebenen Zeichenketten
		/// </summary>
		private static String separator = "@@@";

		/// <summary>
		/// Root folder that LoadDllStrings scans for plugin control DLLs; it ends with a backslash
		/// because paths are built by plain concatenation, e.g. pfad + "Kalender" + ".dll".
		/// </summary>
		private string pfad = Application.StartupPath + "\\Plugins\\Controls\\";

		/// <summary>
		/// Diese Klasse ist von <see cref="System.Windows.Forms.MenuItem">MenuItem</see> abgeleitet und speichert
		/// zusätzlich den Pfad der DLL, aus der beim ClickEvent des Menüs das individuelle Steuerelement geladen wird.
		/// </summary>
		private class MenuItemIc : MenuItem
		{
			/// <summary>
			/// Folder of the DLL, always ending in a backslash, so newDynControl_Click can append
			/// the menu text and ".dll" to get the file.
			/// </summary>
			public string Path;

			/// <summary>
			/// The text is the DLL file name without extension, and newDynControl_Click also uses
			/// it as namespace and class name.
			/// </summary>
			public MenuItemIc(string text, string path, EventHandler eventHandler) : base( text, eventHandler)
			{
				Path = path;
			}
		}

		/// <summary>
		/// Referenziert ein <see cref="ZephirTabControl">ZephirTabControl</see>-Element, welches dem dynamischem
		/// Feld als Container dient.
		/// </summary>
		private ZephirTabControl tabControl = null;
		/// <summary>
		/// Tabellenname des Formulars, in welchem sich das dynamische Feld befindet.
		/// </summary>
		private string _tableName = null;
		/// <summary>
		/// Gets the table name of the dynamic form.
		/// </summary>
		private string tableName
		{
			// Read once and cached; it needs the box to sit on a form implementing IBaseForm,
			// since FindForm returns null before the box is placed on a form and the cast fails on
			// other forms.
			get
			{
				if (_tableName == null)
				{
					_tableName = ((IBaseForm)FindForm()).Customizing.EntityParameter.Tabelle.TableName;
				}
				return _tableName;
			}
		}
		/// <summary>
		/// Tabellen-Primärschlüssel des Formulars, in welchem sich das dynamische Feld befindet.
		/// </summary>
		private string _tablePK = null;
		/// <summary>
		/// Gets the primary key of the binding propertie of the dynamic form.
		/// </summary>
		private string tablePK
		{
			// Cached like tableName and needs the same IBaseForm parent; MaskenLaden and
			// selectDynControlSource use it as the key column of the form's table.
			get
			{
				if (_tablePK == null)
				{
					_tablePK = ((IBaseForm)FindForm()).Customizing.EntityParameter.Tabelle.PrimaryKey.ColumnName;
				}
				return _tablePK;
			}
		}

		/// <summary>
		/// BoxCm is the menu of the box itself and is only attached in customizing mode; ControlCm
		/// is one menu shared by every placed control and rebuilt for the right-clicked control
		/// each time it pops up.
		/// </summary>
		private ContextMenu BoxCm = new ContextMenu();
		private ContextMenu ControlCm = new ContextMenu();

		/// <summary>
		/// Starts true so that the first ColumnExists call reads the table's columns; the column
		/// dialogs set it true again after they run.
		/// </summary>
		private bool availableColumsChanged = true;

		/// <summary>
		/// Enthält alle gefundenen Columns der einzulesenden Tabelle
		/// </summary>
		private ArrayList availableColums;

		/// <summary>
		/// Holds only the plugin controls loaded from DLLs; RecordChanged and SaveRecord cast every
		/// entry to IUserControl.
		/// </summary>
		private ArrayList userControls = new ArrayList();
		/// <summary>
		/// Lets OnVisibleChanged warn about a missing initialization only on the first time the box
		/// becomes visible.
		/// </summary>
		private bool firsttime = true;
		/// <summary>
		/// Delete mode flag, toggled by delete_Click and read in Mouse_Up; each of the three toggle
		/// handlers clears the other two modes first, so at most one of dispose, relocate and
		/// resize is true at a time.
		/// </summary>
		private bool dispose = false;
		private bool relocate = false;
		private bool resize = false;
		/// <summary>
		/// Set by the first InitializeDynamicField call; later calls check it and do nothing.
		/// </summary>
		public bool initialized = false;
		/// <summary>
		/// Running maximum of the right edge (links) and bottom edge (oben) of the controls passed
		/// to SetExtendedControlSettings.
		/// </summary>
		private int links = 0;
		private int oben = 0;
		/// <summary>
		/// True between a left button down and the next left button up; dragging in relocate or
		/// resize mode only acts while it is set.
		/// </summary>
		private bool mousepress = false;
		/// <summary>
		/// Point der Mausposition
		/// </summary>
		private Point helppoint = new Point();
		/// <summary>
		/// Verweis auf das DBConnection-Objekt, was bei der Erzeugung dieser Klasse automatisch
		/// gesetzt wird (falls ein User eingeloggt ist).
		/// </summary>
		private DatabaseLibrary.DB_Connection dbConn = null;
		/// <summary>
		/// Object handed in through AktuellesObjekt or setAktuellesObjekt.
		/// </summary>
		private object aktobj;
		private string typaktobj = "";
		/// <summary>
		/// Font given to every newly placed control and returned by getFont when a stored font
		/// string cannot be read; all of those controls share this one instance.
		/// </summary>
		private Font defaultfont = new System.Drawing.Font("Arial", 9);
		/// <summary>
		/// Fallback foreground and background colors for getColor when stored values cannot be
		/// read.
		/// </summary>
		private Color defaultcolor_front = SystemColors.ControlText;
		private Color defaultcolor_back = SystemColors.Control;
		/// <summary>
		/// Enthält den Enable-Status des DynamischenFeldes, da dieser nicht geändert
		/// werden darf.
		/// </summary>
		private bool isProtected;

		/// <summary>
		/// BoxMi3, BoxMi5 and BoxMi7 are replaced by new items each time a mode is toggled, always
		/// at indexes 2, 3 and 5 of BoxCm, so code that holds these fields must expect them to
		/// change.
		/// </summary>
		private System.Windows.Forms.MenuItem BoxMi1;
		private System.Windows.Forms.MenuItem BoxMi2;
		private System.Windows.Forms.MenuItem BoxMi3;
		private System.Windows.Forms.MenuItem BoxMi4;
		private System.Windows.Forms.MenuItem BoxMi5;
		private System.Windows.Forms.MenuItem BoxMi6;
		private System.Windows.Forms.MenuItem BoxMi7;
		private System.Windows.Forms.MenuItem BoxMi8;
		private System.Windows.Forms.MenuItem BoxMi9;
		private System.Windows.Forms.MenuItem BoxMi10;
		private System.Windows.Forms.MenuItem BoxMi11;
		private System.Windows.Forms.MenuItem BoxMi12;
		private System.Windows.Forms.MenuItem BoxMi13;
		private System.Windows.Forms.MenuItem BoxMi14;
		private System.Windows.Forms.MenuItem BoxMi15;
		private System.Windows.Forms.MenuItem BoxMi16;
		/// <summary>
		/// Items created once in InitializeDynamicField and added again to ControlCm each time it
		/// is rebuilt.
		/// </summary>
		private System.Windows.Forms.MenuItem ControlMi1;
		private System.Windows.Forms.MenuItem ControlMi2;
		private System.Windows.Forms.MenuItem ControlMi3;
		private System.Windows.Forms.MenuItem ControlMi4b;
		private System.Windows.Forms.MenuItem ControlMi5;
		private System.Windows.Forms.MenuItem ControlMi6;
		private System.Windows.Forms.MenuItem ControlMi7;
		private System.Windows.Forms.MenuItem ControlMi8;
		private System.Windows.Forms.MenuItem ControlMi9;
		private System.Windows.Forms.MenuItem ControlMi10;
		/// <summary>
		/// Set after the plugin submenu has been filled once, so the DLL folder is scanned at most
		/// once per instance.
		/// </summary>
		private bool dllStringsInitialized = false;

		/// <summary>
		/// Without a logged-in user, for example in the designer, dbConn stays null, and the
		/// methods below that read or write DynSynapse use it directly.
		/// </summary>
		public DynamischesFeld()
		{
			availableColums = new ArrayList();

			if ( User.Current == null )
				return;

			dbConn = User.Current.Datenbankverbindung;
		}

		/// <summary>
		/// Initialize the dynamic field with the ZephirTabControl.
		/// </summary>
		public void InitializeDynamicField( System.Windows.Forms.TabControl tabControl )
		{
			// The cast throws InvalidCastException unless the tab control is a ZephirTabControl;
			// its ControlGuid later goes into aTabControlGuid of each new row.
			this.tabControl = (ZephirTabControl) tabControl;
			InitializeDynamicField();
		}

		/// <summary>
		/// Performs initialisation: builds the context menus and loads the dynamic field.
		/// </summary>
		public void InitializeDynamicField( string typ )
		{
			// Stores the type string and then runs the same initialization as the other overloads.
			typaktobj = typ;
			InitializeDynamicField();
		}

		/// <summary>
		/// Performs initialisation: builds the context menus and loads the dynamic field.
		/// </summary>
		public void InitializeDynamicField()
		{
			// Only the first call builds the menus and loads the field; repeated calls return
			// without doing anything.
			if ( initialized == false )
			{
				// The box title is left empty here because the mode handlers use it to show which
				// mode is active.
				Text = "";

				// ControlMi6 and ControlMi8 have different captions but both open the destination
				// dialog; ControlCm_Popup picks which of them a control gets.
				ControlMi1 = new MenuItem(Sprachtools.Translate("Bezeichnung ändern"), new EventHandler(rename_Click));
				ControlMi2 = new MenuItem(Sprachtools.Translate("Schriftart ändern"), new EventHandler(refont_Click));
				ControlMi3 = new MenuItem(Sprachtools.Translate("Schriftfarbe ändern"), new EventHandler(repaint_Click));
				ControlMi4b = new MenuItem(Sprachtools.Translate("Farben zurücksetzen"), new EventHandler(restorecolor_Click));
				ControlMi5 = new MenuItem(Sprachtools.Translate("Elemente bearbeiten"), new EventHandler(editElementsInComboBox));
				ControlMi6 = new MenuItem(Sprachtools.Translate("Datenquelle/-ziel wählen"), new EventHandler(selectDynControlDestination));
				ControlMi7 = new MenuItem(Sprachtools.Translate("Datenquelle wählen"), new EventHandler(selectDynControlSource));
				ControlMi8 = new MenuItem(Sprachtools.Translate("Datenziel wählen"), new EventHandler(selectDynControlDestination));
				ControlMi9 = new MenuItem(Sprachtools.Translate("Konfigurieren"), new EventHandler(dynControlConfiguration));
				ControlMi10 = new MenuItem(Sprachtools.Translate("Synapse konfigurieren"), new EventHandler(selectSynapse));

				// BoxMi1 has no click handler of its own; its Popup event fills the plugin submenu
				// BoxMi8 the first time it opens.
				BoxMi1 = new MenuItem(Sprachtools.Translate("Hinzufügen"));
				BoxMi1.Popup+=new EventHandler(BoxMi1PopUp);
				BoxMi2 = new MenuItem(Sprachtools.Translate("Button"), new EventHandler(newButton_Click));
				BoxMi3 = new MenuItem(Sprachtools.Translate("Elemente verschieben"), new EventHandler(relocate_Click));
				BoxMi4 = new MenuItem(Sprachtools.Translate("TextBox"), new EventHandler(newTextBox_Click));
				BoxMi5 = new MenuItem(Sprachtools.Translate("Größe ändern"), new EventHandler(resize_Click));
				BoxMi6 = new MenuItem(Sprachtools.Translate("RichTextBox"), new EventHandler(newZephirRichTextBox_Click));
				BoxMi7 = new MenuItem(Sprachtools.Translate("Elemente löschen"), new EventHandler(delete_Click));
				BoxMi8 = new MenuItem(Sprachtools.Translate("Individuelle Steuerelemente"));
				BoxMi9 = new MenuItem(Sprachtools.Translate("Label"), new EventHandler(newLabel_Click));
				BoxMi10 = new MenuItem(Sprachtools.Translate("ComboBox"), new EventHandler(newEditableComboBox_Click));
				BoxMi11 = new MenuItem(Sprachtools.Translate("IntegerTextBox"), new EventHandler(newIntegerTextBox_Click));
				BoxMi12 = new MenuItem(Sprachtools.Translate("DecimalTextBox"), new EventHandler(newDecimalTextBox_Click));
				BoxMi13 = new MenuItem(Sprachtools.Translate("DatePicker"), new EventHandler(newZephirDatePicker_Click));
				BoxMi14 = new MenuItem(Sprachtools.Translate("Spalten konfigurieren"), new EventHandler(configColumns));
				BoxMi15 = new MenuItem(Sprachtools.Translate("TimePicker"), new EventHandler(newZephirTimePicker_Click));
				BoxMi16 = new MenuItem(Sprachtools.Translate("CheckBox"), new EventHandler(newCheckBox_Click));

				BoxMi1.MenuItems.AddRange(new MenuItem[] { BoxMi2, new MenuItem("-"), BoxMi9, new MenuItem("-"), BoxMi16, new MenuItem("-"), BoxMi10, new MenuItem("-"), BoxMi4, BoxMi11, BoxMi12, new MenuItem("-"), BoxMi13, BoxMi15, new MenuItem("-"), BoxMi8 });

				// Items are inserted at fixed indexes because the toggle handlers later remove and
				// re-add BoxMi3, BoxMi5 and BoxMi7 at indexes 2, 3 and 5.
				BoxCm.MenuItems.Clear();
				BoxCm.MenuItems.Add(0, BoxMi1);
				BoxCm.MenuItems.Add(1, new MenuItem("-"));
				BoxCm.MenuItems.Add(2, BoxMi3);
				BoxCm.MenuItems.Add(3, BoxMi5);
				BoxCm.MenuItems.Add(4, new MenuItem("-"));
				BoxCm.MenuItems.Add(5, BoxMi7);
				BoxCm.MenuItems.Add(6, new MenuItem("-"));
				BoxCm.MenuItems.Add(7, BoxMi14);

				// Outside customizing mode the box gets no context menu, so no controls can be
				// added, moved or deleted.
				if ( Customizing.Base.CustomizingMode )
				{
					ContextMenu = BoxCm;
				}

				// BoxCm_Popup records where the menu was opened so a new control can be placed
				// there; ControlCm_Popup rebuilds the control menu for the right-clicked control.
				BoxCm.Popup += new EventHandler(BoxCm_Popup);
				ControlCm.Popup += new EventHandler(ControlCm_Popup);

				initialized = true;

				LoadDynamicField();
			}
		}

		/// <summary>
		/// Runs each time the Add submenu opens, but LoadDllStrings returns at once after its first
		/// run.
		/// </summary>
		private void BoxMi1PopUp(object sender, EventArgs e)
		{
			LoadDllStrings(BoxMi8);
		}

		/// <summary>
		/// Plain accessor for aktobj; unlike setAktuellesObjekt, setting it starts no synapses.
		/// </summary>
		public object AktuellesObjekt
		{
			get
			{
				return aktobj;
			}
			set
			{
				aktobj = value;
			}
		}

		/// <summary>
		/// Loads a stored control. Location is set before the size is clamped, so the limits are
		/// measured against the stored position; minimum
		/// 20x20.
		/// </summary>
		private void SetControlSettings(System.Windows.Forms.Control b, ZephirDataTable zdt)
		{
			// Width and height are not read from the row here; only SetExtendedControlSettings
			// copies horizontal and vertikal, so it must run before this method for the stored
			// size to be clamped.
			b.Location = new Point(zdt.GetInt32("links"), zdt.GetInt32("oben"));
			if ( b.Width < 20 )
			{
				b.Width = 20;
			}

			// Example: box width 300, stored left 250, control width 96 gives a width of 50, so
			// the control ends at the right edge of the box.
			if (b.Width > this.Width - b.Left)
			{
				b.Width = this.Width - b.Left;
			}

			if ( b.Height < 20 )
			{
				b.Height = 20;
			}

			if (b.Height > this.Height - b.Top)
			{
				b.Height = this.Height - b.Top;
			}

			b.Name = zdt.GetString("aName");
			b.Text = zdt.GetString("aBeschriftung");
			// Buttons keep their synapse class, DLL path and enabled flag in the tag; every other
			// control keeps its destination and source column names.
			if ( b is ZephirButton )
			{
				b.Tag = new DynControlTag( zdt.GetInt32("DynSynapseID"), zdt.GetString("aKlasse"), zdt.GetString("aPfad"), zdt.GetBoolean("bSynapseEnabled"));
			}
			else
			{
				b.Tag = new DynControlTag( zdt.GetInt32("DynSynapseID"), zdt.GetString("aDynControlDestination"), zdt.GetString("aDynControlSource"));
			}
			b.Font = getFont(zdt.GetString("aSchriftart"));
			b.ForeColor = getColor(zdt.GetString("aARGBSchrift"), defaultcolor_front);
			b.BackColor = getColor(zdt.GetString("aARGBHintergrund"), defaultcolor_back);
			b.TabIndex = zdt.GetInt32("TabIndex");
			// The control is added to the box and then gets the same three mouse handlers as new
			// controls, so the mode flags also apply to loaded controls.
			this.Controls.Add(b);
			b.MouseDown += new MouseEventHandler(Mouse_Down);
			b.MouseMove += new MouseEventHandler(Mouse_Move);
			b.MouseUp += new MouseEventHandler(Mouse_Up);
		}

		/// <summary>
		/// Example: a stored control at links 40 with width 100 raises the field links to 140 if it
		/// was smaller; oben is raised the same way from oben plus height.
		/// </summary>
		private void SetExtendedControlSettings(System.Windows.Forms.Control b, ZephirDataTable zdt)
		{
			b.Width = zdt.GetInt32("horizontal");
			b.Height = zdt.GetInt32("vertikal");
			if (zdt.GetInt32("links") + b.Width > links)
			{
				links = zdt.GetInt32("links") + b.Width;
			}
			if (zdt.GetInt32("oben") + b.Height > oben)
			{
				oben = zdt.GetInt32("oben") + b.Height;
			}
		}

		private Font getFont(String strtemp)
		{
			try
			{
				// "@@@" has no regex metacharacters, so the split is literal; a string with fewer
				// than six parts throws IndexOutOfRangeException and ends in the default font.
				Regex r = new Regex(separator);
				String[] s = r.Split(strtemp);
				FontStyle Gesamt = FontStyle.Regular;
				if (s[2] == "True")
				{
					Gesamt = Gesamt | FontStyle.Bold;
				}
				if (s[3] == "True")
				{
					Gesamt = Gesamt | FontStyle.Italic;
				}
				if (s[4] == "True")
				{
					Gesamt = Gesamt | FontStyle.Underline;
				}
				if (s[5] == "True")
				{
					Gesamt = Gesamt | FontStyle.Strikeout;
				}
				// The size is parsed in the current culture, the same culture Font.Size.ToString
				// used when it was written.
				return new Font(s[0], float.Parse(s[1]), Gesamt);
			}
			catch (Exception)
			{
				return defaultfont;
			}
		}


		/// <summary>
		/// Reads the colour formats. "SC:" followed by a system colour name returns that colour, any
		/// other name the default; the "0x" form is read as hexadecimal. Anything else,
		/// or a failed conversion, falls through to reading four decimal A, R, G, B parts split by
		/// "@@@".
		/// </summary>
		private Color getColor(String StrTemp, Color DefaultColor)
		{
			try
			{
				Regex r = new Regex(separator);
				String[] s = r.Split(StrTemp);

				// Example: "SC:ControlText" gives SystemColors.ControlText, while "SC:Red" gives
				// the default because Red is a known color but not a system color.
				if( s[0].StartsWith("SC:") )
				{
					if( !System.Drawing.Color.FromName(s[0].Substring(3)).IsSystemColor )
					{
						return DefaultColor;
					}
					return System.Drawing.Color.FromName(s[0].Substring(3));
				}

				else if( s[0].StartsWith("0x") )
				{
					try
					{
						// Convert.ToInt32 with base 16 accepts the "0x" prefix, and eight digits
						// above 7FFFFFFF come out as a negative int, so "0xFFFF0000" yields opaque
						// red.
						return System.Drawing.Color.FromArgb(System.Convert.ToInt32(s[0], 16));
					}
					catch( Exception )
					{
					}
				}

				// Legacy form "255@@@255@@@0@@@0" is read as alpha, red, green, blue; a part
				// outside 0 to 255 makes FromArgb throw and the default is used.
				return System.Drawing.Color.FromArgb(int.Parse(s[0]), int.Parse(s[1]), int.Parse(s[2]), int.Parse(s[3]));
			}
			catch (Exception)
			{
				return DefaultColor;
			}
		}

		/// <summary>
		/// Stores the cursor in box client coordinates; SetControlSettings(Control) centers the
		/// next new control on this point.
		/// </summary>
		private void BoxCm_Popup( object sender, EventArgs e )
		{
			helppoint = this.PointToClient(Cursor.Position);
		}

		/// <summary>
		/// Builds ControlCm anew for the right-clicked control: disabled items show its synapse ID
		/// and binding, followed by the actions that fit its type, with font and color items last
		/// for any control.
		/// </summary>
		private void ControlCm_Popup( object sender, EventArgs e )
		{
			Control ctr_source = ( ( ContextMenu ) sender ).SourceControl;

			if( ctr_source is ZephirButton )
			{
				int index = 0;

				// Only the button branch and the else branch clear the menu, so the type branches
				// below rely on the else branch having cleared it for every non-button.
				ControlCm.MenuItems.Clear();

				string enabled;

				// "---" means no synapse is configured at all; otherwise the enabled flag decides
				// between active and inactive.
				if( ((DynControlTag) ctr_source.Tag).DynContentDestination == "" && ((DynControlTag) ctr_source.Tag).DynContentSource == "" )
				{
					enabled = "---";
				}
				else
				{
					enabled = ((DynControlTag) ctr_source.Tag).SynapseEnabled ? "Aktiviert" : "DEAKTIVIERT";
				}

				MenuItem mi1 = new MenuItem( Sprachtools.Translate( "ID: {0}", ( ( DynControlTag ) ctr_source.Tag ).DynSynapseID.ToString() ) );
				MenuItem mi2 = new MenuItem( Sprachtools.Translate( "Status: {0}", enabled ) );
				// A synapse is only shown when both destination and source are set; otherwise the
				// item reads "Keine".
				MenuItem mi3 = new MenuItem( "Synapse: " + ( ( ( DynControlTag ) ctr_source.Tag ).DynContentDestination.Length > 0 && ( ( DynControlTag ) ctr_source.Tag ).DynContentSource.Length > 0 ? ( ( DynControlTag ) ctr_source.Tag ).DynContentDestination : "Keine" ) );

				mi1.Enabled = false;
				mi2.Enabled = false;
				mi3.Enabled = false;

				ControlCm.MenuItems.Add( index++, mi1 );
				ControlCm.MenuItems.Add( index++, mi2 );
				ControlCm.MenuItems.Add( index++, mi3 );

				ControlCm.MenuItems.Add( index++, new MenuItem( "-" ) );
				ControlCm.MenuItems.Add( index++, ControlMi9 );
				ControlCm.MenuItems.Add( index++, ControlMi10 );
				ControlCm.MenuItems.Add( index++, new MenuItem( "-" ) );
				ControlCm.MenuItems.Add( index++, ControlMi1 );
			}
			else
			{
				ControlCm.MenuItems.Clear();
			}

			if( ctr_source is Label )
			{
				ControlCm.MenuItems.Clear();
				ControlCm.MenuItems.Add(0, ControlMi1);
			}

			if( ctr_source is ZephirCheckBox )
			{
				int index = 0;

				MenuItem mi1 = new MenuItem( Sprachtools.Translate( "ID: {0}", ( ( DynControlTag ) ctr_source.Tag ).DynSynapseID.ToString() ) );
				// The destination is expected to start with CustomColumnPrefix, and only the part
				// after the prefix is shown; a value shorter than the prefix makes Substring
				// throw.
				MenuItem mi2 = new MenuItem( "Quelle/Ziel: " + ( ( ( DynControlTag ) ctr_source.Tag ).DynContentDestination.Length > 0 ? ( ( DynControlTag ) ctr_source.Tag ).DynContentDestination.Substring( Customizing.Base.CustomColumnPrefix.Length ) : "Keins" ) );

				mi1.Enabled = false;
				mi2.Enabled = false;

				ControlCm.MenuItems.Add( index++, mi1 );
				ControlCm.MenuItems.Add( index++, mi2 );

				ControlCm.MenuItems.Add( index++, new MenuItem( "-" ) );
				ControlCm.MenuItems.Add( index++, ControlMi9 );
				ControlCm.MenuItems.Add( index++, ControlMi6 );
				ControlCm.MenuItems.Add( index++, new MenuItem( "-" ) );
				ControlCm.MenuItems.Add( index++, ControlMi1 );
			}

			if( ctr_source is ZephirRichTextBox )
			{
				int index = 0;

				MenuItem mi1 = new MenuItem( Sprachtools.Translate( "ID: {0}", ( ( DynControlTag ) ctr_source.Tag ).DynSynapseID.ToString() ) );
				MenuItem mi2 = new MenuItem( Sprachtools.Translate( "Typ: RichTextBox" ) );
				MenuItem mi3 = new MenuItem( "Quelle/Ziel: " + ( ( ( DynControlTag ) ctr_source.Tag ).DynContentDestination.Length > 0 ? ( ( DynControlTag ) ctr_source.Tag ).DynContentDestination.Substring( Customizing.Base.CustomColumnPrefix.Length ) : "Keins" ) );

				mi1.Enabled = false;
				mi2.Enabled = false;
				mi3.Enabled = false;

				ControlCm.MenuItems.Add( index++, mi1 );
				ControlCm.MenuItems.Add( index++, mi2 );
				ControlCm.MenuItems.Add( index++, mi3 );

				ControlCm.MenuItems.Add( index++, new MenuItem( "-" ) );
				ControlCm.MenuItems.Add( index++, ControlMi9 );
				ControlCm.MenuItems.Add( index++, ControlMi6 );
				ControlCm.MenuItems.Add( index++, new MenuItem( "-" ) );
			}

			// RichTextBox does not derive from TextBox, so this branch only covers the plain,
			// integer and decimal text boxes and never adds to the RichTextBox items above.
			if( ctr_source is TextBox )
			{
				int index = 0;
				string source = "";

				if( ctr_source is IntegerTextBox )
				{
					source = "IntegerTextBox";
				}
				else if( ctr_source is DecimalTextBox )
				{
					source = "DecimalTextBox";
				}
				else if( ctr_source is ZephirTextBox )
				{
					source = "TextBox";
				}

				MenuItem mi1 = new MenuItem( Sprachtools.Translate( "ID: {0}", ( ( DynControlTag ) ctr_source.Tag ).DynSynapseID.ToString() ) );
				MenuItem mi2 = new MenuItem( Sprachtools.Translate( "Typ: {0}", source ) );
				MenuItem mi3 = new MenuItem( "Quelle/Ziel: " + ( ( ( DynControlTag ) ctr_source.Tag ).DynContentDestination.Length > 0 ? ( ( DynControlTag ) ctr_source.Tag ).DynContentDestination.Substring( Customizing.Base.CustomColumnPrefix.Length ) : "Keins" ) );

				mi1.Enabled = false;
				mi2.Enabled = false;
				mi3.Enabled = false;

				ControlCm.MenuItems.Add( index++, mi1 );
				ControlCm.MenuItems.Add( index++, mi2 );
				ControlCm.MenuItems.Add( index++, mi3 );

				ControlCm.MenuItems.Add( index++, new MenuItem( "-" ) );
				ControlCm.MenuItems.Add( index++, ControlMi9 );
				ControlCm.MenuItems.Add( index++, ControlMi6 );
				ControlCm.MenuItems.Add( index++, new MenuItem( "-" ) );
			}

			if( ctr_source is ZephirDatePicker || ctr_source is ZephirTimePicker )
			{
				int index = 0;

				MenuItem mi1 = new MenuItem( Sprachtools.Translate( "ID: {0}", ( ( DynControlTag ) ctr_source.Tag ).DynSynapseID.ToString() ) );
				MenuItem mi2 = new MenuItem( "Quelle/Ziel: " + ( ( ( DynControlTag ) ctr_source.Tag ).DynContentDestination.Length > 0 ? ( ( DynControlTag ) ctr_source.Tag ).DynContentDestination.Substring( Customizing.Base.CustomColumnPrefix.Length ) : "Keins" ) );

				mi1.Enabled = false;
				mi2.Enabled = false;

				ControlCm.MenuItems.Add( index++, mi1 );
				ControlCm.MenuItems.Add( index++, mi2 );

				ControlCm.MenuItems.Add( index++, new MenuItem( "-" ) );
				ControlCm.MenuItems.Add( index++, ControlMi9 );
				ControlCm.MenuItems.Add( index++, ControlMi6 );
				ControlCm.MenuItems.Add( index++, new MenuItem( "-" ) );
			}

			if( ctr_source is ComboBox )
			{
				ControlCm.MenuItems.Clear();

				int index = 0;

				MenuItem mi1 = new MenuItem( Sprachtools.Translate( "ID: {0}", ( ( DynControlTag ) ctr_source.Tag ).DynSynapseID.ToString() ) );
				// A source starting with CustomColumnPrefix is shown without the prefix, any other
				// source is shown as stored, and an empty source means the items come from
				// DynSynapseComboBox, shown as "Eigene Tabelle".
				MenuItem mi2 = new MenuItem( "Quelle: " + ( ( ( DynControlTag ) ctr_source.Tag ).DynContentSource.Length > 0 ? ( Regex.IsMatch( ( ( DynControlTag ) ctr_source.Tag ).DynContentSource, "^" + Customizing.Base.CustomColumnPrefix ) ? ( ( DynControlTag ) ctr_source.Tag ).DynContentSource.Substring( Customizing.Base.CustomColumnPrefix.Length ) : ( ( DynControlTag ) ctr_source.Tag ).DynContentSource ) : "Eigene Tabelle" ) );
				MenuItem mi3 = new MenuItem( "Ziel: " + ( ( ( DynControlTag ) ctr_source.Tag ).DynContentDestination.Length > 0 ? ( ( DynControlTag ) ctr_source.Tag ).DynContentDestination.Substring( Customizing.Base.CustomColumnPrefix.Length ) : "Keins" ) );

				mi1.Enabled = false;
				mi2.Enabled = false;
				mi3.Enabled = false;

				ControlCm.MenuItems.Add( index++, mi1 );
				ControlCm.MenuItems.Add( index++, mi2 );
				ControlCm.MenuItems.Add( index++, mi3 );

				ControlCm.MenuItems.Add( index++, new MenuItem( "-" ) );

				// Editing items is only offered for combo boxes with an empty source, because only
				// those keep their items in DynSynapseComboBox.
				if( ( ( DynControlTag ) ctr_source.Tag ).DynContentSource.Length == 0 )
				{
					ControlCm.MenuItems.Add( index++, ControlMi5 );
					ControlCm.MenuItems.Add( index++, new MenuItem( "-" ) );
				}

				ControlCm.MenuItems.Add( index++, ControlMi9 );
				ControlCm.MenuItems.Add( index++, ControlMi7 );
				ControlCm.MenuItems.Add( index++, ControlMi8 );
				ControlCm.MenuItems.Add( index++, new MenuItem( "-" ) );
			}

			// Font, font color and color reset are appended for every source control, including
			// types no branch above matched.
			if (ctr_source != null)
			{
				ControlCm.MenuItems.Add(ControlMi2);
				ControlCm.MenuItems.Add(ControlMi3);
				ControlCm.MenuItems.Add(ControlMi4b);
			}
		}

		/// <summary>
		/// Places a newly created control: centered on helppoint, then kept at least 20 px from the
		/// top and 5 px from the left and right. Example: helppoint (10,10) and a 96x23 button give
		/// left -38 raised to 5 and top -1 raised to 20.
		/// </summary>
		private void SetControlSettings(System.Windows.Forms.Control b)
		{
			b.Left = helppoint.X - (b.Width / 2);
			b.Top = helppoint.Y - (b.Height / 2);
			if (b.Top > this.Height - b.Height)
			{
				b.Top = this.Height - b.Height - 5;
			}
			if (b.Top < 20)
			{
				b.Top = 20;
			}
			if (b.Left > this.Width - b.Width - 5)
			{
				b.Left = this.Width - b.Width - 5;
			}
			if (b.Left < 5)
			{
				b.Left = 5;
			}
			b.Font = defaultfont;
			setDefaultControlColor(b);
			this.Controls.Add(b);
			b.MouseDown += new MouseEventHandler(Mouse_Down);
			b.MouseMove += new MouseEventHandler(Mouse_Move);
			b.MouseUp += new MouseEventHandler(Mouse_Up);
			// The tag must exist before insertDynSyn, which writes the new row ID into it.
			b.Tag = new DynControlTag();

			// -1 means the insert was rolled back; the control is then disposed, which also
			// removes it from the box's Controls.
			int newId = insertDynSyn(b);

			if( newId == -1 )
			{
				( ( DynControlTag ) b.Tag ).DynSynapseID = -1;
				b.Dispose();
			}
		}

		/// <summary>
		/// After placing a button with a default 96x23 size, renameControl asks for a caption and
		/// resizes the button to fit it.
		/// </summary>
		private void newButton_Click( object sender, EventArgs e )
		{
			ZephirButton b = new ZephirButton();
			b.ContextMenu = ControlCm;
			b.Text = Sprachtools.Translate("Neuer Button");
			b.Width = 96;
			b.Height = 23;
			SetControlSettings(b);
			renameControl(b);
		}

		private void newLabel_Click( object sender, EventArgs e )
		{
			ZephirLabel b = new ZephirLabel();
			b.ContextMenu = ControlCm;
			b.Text = Sprachtools.Translate("Neues Label");
			b.Width = 75;
			b.Height = 16;
			SetControlSettings(b);
			renameControl(b);
		}

		/// <summary>
		/// The RichTextBox keeps its own context menu and gets the ControlCm items merged into it;
		/// it takes the box's current protection and is not renamed.
		/// </summary>
		private void newZephirRichTextBox_Click( object sender, EventArgs e )
		{
			ZephirRichTextBox b = new ZephirRichTextBox();
			b.ContextMenu.MergeMenu(ControlCm);
			b.Protected = isProtected;
			b.Text = "";
			b.Width = 100;
			b.Height = 100;
			SetControlSettings(b);
		}

		/// <summary>
		/// Loads a plugin control from the clicked item: folder Path plus file Text + ".dll", with
		/// type name Text.Text. Example: item "Kalender" in folder X\ loads X\Kalender.dll and type
		/// Kalender.Kalender.
		/// </summary>
		private void newDynControl_Click( object sender, System.EventArgs e )
		{
			MenuItemIc mi  = ( MenuItemIc ) sender;

			object obj = null;

			try
			{
				// A load failure is only reported; obj stays null and nothing is added to the box.
				obj = ObjectSupport.LoadDLLFromPathWithoutAppDomain( mi.Path + mi.Text + ".dll", mi.Text + "." + mi.Text );
			}
			catch( Exception ex )
			{
				ZephirEvents.Notification( ex );
			}

			if( obj != null )
			{
				try
				{
					// The three checks go from general to specific, so the message names the first
					// requirement the object misses: Control, then UserControl, then IUserControl.
					if( ! ( obj is Control ) )
					{
						throw new InvalidCastException( Sprachtools.Translate( "Das Objekt \"{0}\" konnte nicht geladen werden\r\nda es kein Steuerelement ist.", mi.Text ) );
					}
					if( ! ( obj is UserControl ) )
					{
						throw new InvalidCastException( Sprachtools.Translate( "Das Objekt \"{0}\" konnte nicht geladen werden\r\nda es ist nicht vom Typ \"UserControl\" ist.", mi.Text ) );
					}
					if( !( obj is IUserControl ) )
					{
						throw new InvalidCastException( Sprachtools.Translate( "Das Steuerelement \"{0}\" konnte nicht geladen werden\r\nda es das Interface \"IUserControl\" nicht implementiert.", mi.Text ) );
					}

					Control ctr = ( Control )obj;

					if( obj is IProtectableControl )
					{
						( ( IProtectableControl ) obj ).Protected = isProtected;
					}
					// The control is added to userControls before SetControlSettings, which
					// disposes it when the database insert fails; a control that failed to insert
					// is then taken out of the list again.
					userControls.Add(obj);
					SetControlSettings(ctr);
					if( ctr.IsDisposed )
					{
						userControls.Remove( obj );
						return;
					}

					// Stores the plugin's folder in aPfad of the row that SetControlSettings just
					// created.
					dbConn.UpdateValues( "DynSynapse", "DynSynapseID = " + ( ( DynControlTag ) ctr.Tag ).DynSynapseID.ToString(), new Parameter( "aPfad", mi.Path ) );
				}
				catch( InvalidCastException ex )
				{
					// Type mismatches from the checks above get a warning box; any other exception
					// gets the generic notification below.
					MessageBox.Show( this, ex.Message, Sprachtools.Translate( "Laden der DLL fehlgeschlagen" ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}
				catch( Exception )
				{
					ZephirEvents.Notification( Sprachtools.Translate( "Eine entsprechende Datei wurde gefunden es handelte sich jedoch nicht um ein gültiges Control" ) );
				}
			}
		}

		/// <summary>
		/// Toggles move mode. Resize and delete modes are switched off first by putting fresh
		/// default items at indexes 3 and 5, then BoxMi3 is replaced at index 2 with either the end
		/// caption or the start caption, and the box title shows the active mode.
		/// </summary>
		private void relocate_Click( object sender, EventArgs e )
		{
			resize = false;
			BoxCm.MenuItems.Remove(BoxMi5);
			BoxMi5 = new MenuItem(Sprachtools.Translate("Größe ändern"), new EventHandler(resize_Click));
			BoxCm.MenuItems.Add(3, BoxMi5);

			dispose = false;
			BoxCm.MenuItems.Remove(BoxMi7);
			BoxMi7 = new MenuItem(Sprachtools.Translate("Elemente löschen"), new EventHandler(delete_Click));
			BoxCm.MenuItems.Add(5, BoxMi7);

			if (relocate == false)
			{
				relocate = true;
				BoxCm.MenuItems.Remove(BoxMi3);
				BoxMi3 = new MenuItem(Sprachtools.Translate("Beenden 'Elemente verschieben'"), new EventHandler(relocate_Click));
				BoxCm.MenuItems.Add(2, BoxMi3);
				this.ForeColor = Color.Blue;
				this.Text = Sprachtools.Translate("Elemente verschieben");
			}
			else
			{
				relocate = false;
				BoxCm.MenuItems.Remove(BoxMi3);
				BoxMi3 = new MenuItem(Sprachtools.Translate("Elemente verschieben"), new EventHandler(relocate_Click));
				BoxCm.MenuItems.Add(2, BoxMi3);
				this.Text = "";
			}
		}

		/// <summary>
		/// Same pattern as relocate_Click for resize mode: move and delete modes are reset at
		/// indexes 2 and 5, and BoxMi5 at index 3 flips between its start and end captions.
		/// </summary>
		private void resize_Click( object sender, EventArgs e )
		{
			relocate = false;
			BoxCm.MenuItems.Remove(BoxMi3);
			BoxMi3 = new MenuItem(Sprachtools.Translate("Elemente verschieben"), new EventHandler(relocate_Click));
			BoxCm.MenuItems.Add(2, BoxMi3);

			dispose = false;
			BoxCm.MenuItems.Remove(BoxMi7);
			BoxMi7 = new MenuItem(Sprachtools.Translate("Elemente löschen"), new EventHandler(delete_Click));
			BoxCm.MenuItems.Add(5, BoxMi7);

			if (resize == false)
			{
				resize = true;
				BoxCm.MenuItems.Remove(BoxMi5);
				BoxMi5 = new MenuItem(Sprachtools.Translate("Beenden 'Größe ändern'"), new EventHandler(resize_Click));
				BoxCm.MenuItems.Add(3, BoxMi5);
				this.ForeColor = Color.Blue;
				this.Text = Sprachtools.Translate("Größe ändern");
			}
			else
			{
				resize = false;
				BoxCm.MenuItems.Remove(BoxMi5);
				BoxMi5 = new MenuItem(Sprachtools.Translate("Größe ändern"), new EventHandler(resize_Click));
				BoxCm.MenuItems.Add(3, BoxMi5);
				this.Text = "";
			}
		}

		private void rename_Click( object sender, EventArgs e )
		{
			// The menu that owns the clicked item reports the control it was opened on, which is
			// the control to rename.
			Control b = ( ( MenuItem )sender ).GetContextMenu().SourceControl;
			renameControl( b );
		}

		/// <summary>
		/// An empty result from the dialog keeps the old text and size. Otherwise the control is
		/// sized to the measured text: labels get width plus 2 and height 16, other controls width
		/// plus 20 and height 23. Example: text 60.4 px wide gives a label 62 px or a button 80 px
		/// wide. It is then clamped into the box and saved.
		/// </summary>
		private void renameControl( Control b )
		{
			using (ControlDialog dialog = new ControlDialog(b.Text))
			{
				FindForm().AddOwnedForm( dialog );
				dialog.ShowDialog(this);
				if (dialog.getTextBox() == "")
				{
					return;
				}
				b.Text = dialog.getTextBox();
			}

			// The text is measured with the box's Graphics and the control's own font, so it
			// matches what the control will draw.
			Graphics g1 = CreateGraphics();
			StringFormat format = StringFormat.GenericDefault;
			SizeF sizeF = g1.MeasureString( b.Text, b.Font, -1, format );
			g1.Dispose();
			if ( b is Label )
			{
				b.Width = (int) sizeF.Width + 2;
				b.Height = 16;
			}
			else
			{
				b.Width = (int) sizeF.Width + 20;
				b.Height = 23;
			}
			if (b.Top > this.Height - b.Height)
			{
				b.Top = this.Height - b.Height - 5;
			}
			if (b.Top < 20)
			{
				b.Top = 20;
			}
			if (b.Left > this.Width - b.Width - 5)
			{
				b.Left = this.Width - b.Width - 5;
			}
			if (b.Left < 5)
			{
				b.Left = 5;
			}

			updateDynSyn(b);
		}

		/// <summary>
		/// Toggles delete mode like the other mode handlers; move and resize are reset at indexes 2
		/// and 3, BoxMi7 flips at index 5, and the title turns red while deleting and blue
		/// afterwards.
		/// </summary>
		private void delete_Click( object sender, EventArgs e )
		{
			relocate = false;
			BoxCm.MenuItems.Remove(BoxMi3);
			BoxMi3 = new MenuItem(Sprachtools.Translate("Elemente verschieben"), new EventHandler(relocate_Click));
			BoxCm.MenuItems.Add(2, BoxMi3);

			resize = false;
			BoxCm.MenuItems.Remove(BoxMi5);
			BoxMi5 = new MenuItem(Sprachtools.Translate("Größe ändern"), new EventHandler(resize_Click));
			BoxCm.MenuItems.Add(3, BoxMi5);

			if (dispose == false)
			{
				dispose = true;
				BoxCm.MenuItems.Remove(BoxMi7);
				BoxMi7 = new MenuItem(Sprachtools.Translate("Beenden 'Elemente löschen'"), new EventHandler(delete_Click));
				BoxCm.MenuItems.Add(5, BoxMi7);
				this.Text = Sprachtools.Translate("Elemente löschen");
				this.ForeColor = Color.Red;
			}
			else
			{
				dispose = false;
				BoxCm.MenuItems.Remove(BoxMi7);
				BoxMi7 = new MenuItem( Sprachtools.Translate( "Elemente löschen" ), new EventHandler( delete_Click ) );
				BoxCm.MenuItems.Add(5, BoxMi7);
				this.Text = "";
				this.ForeColor = Color.Blue;
			}
		}

		/// <summary>
		/// Only the left button arms dragging. In resize mode the cursor is moved onto the
		/// bottom-right corner of a plugin UserControl.
		/// </summary>
		private void Mouse_Down( object sender, MouseEventArgs e )
		{
			if( e.Button == MouseButtons.Left )
			{
				mousepress = true;
			}

			Control b = ( Control ) sender;

			if( resize && b != null && b is UserControl )
			{
				System.Windows.Forms.Cursor.Position = this.PointToScreen( new Point( b.Left + b.Width, b.Top + b.Height ) );
			}
		}

		/// <summary>
		/// Moving takes precedence over resizing, and plugin UserControls are never resized by
		/// dragging.
		/// </summary>
		private void Mouse_Move( object sender, MouseEventArgs e )
		{
			Control b = ( Control ) sender;

			if( relocate && mousepress )
			{
				relocate_Control( b );
				return;
			}

			if( resize && mousepress && b != null && !( b is UserControl ) )
			{
				resize_Control( b );
			}
		}

		/// <summary>
		/// Handles every left button release on a placed control. A release inside the control's
		/// bounds, in control coordinates, counts as a click: in delete mode the control is
		/// unhooked from the form's change handling, taken from userControls and deleted with its
		/// row, and with no mode on a button runs its synapse. Otherwise a moved control is clamped
		/// and saved, or a control other than a plugin UserControl gets its size clamped and saved.
		/// </summary>
		private void Mouse_Up( object sender, MouseEventArgs e )
		{
			Control b = ( Control ) sender;

			if (e.Button == MouseButtons.Left)
			{
				mousepress = false;
				bool letzterklick = false;

				if (e.X >= 0 && e.X <= b.Width && e.Y >= 0 && e.Y <= b.Height)
				{
					letzterklick = true;
				}

				try
				{
					// Non-short-circuit & is used, but both sides are plain bools, so it gives the
					// same result as &&.
					if (dispose & letzterklick)
					{
						if (FindForm() is ZephirBaseForm4)
						{
							( ( ZephirBaseForm4 ) FindForm() ).ChangedHandlerDeinstallieren( b );
						}
						userControls.Remove( b );
						delDynSyn( b );
					}
				}
				catch( Exception )
				{
					ZephirEvents.Notification( Sprachtools.Translate( "Das Element konnte nicht gelöscht werden. Bitte versuchen Sie es über das Customizing-Menü." ) );
				}

				if( !relocate && !resize && !dispose && letzterklick && b is ZephirButton )
				{
					StartDLL(b);
				}
				else
				{
					if (relocate)
					{
						if (b.Left < 5)
						{
							b.Left = 5;
						}
						if (b.Left > this.Width - b.Width - 5)
						{
							b.Left = this.Width - b.Width - 5;
						}
						if (b.Top > this.Height - b.Height - 5)
						{
							b.Top = this.Height - b.Height - 5;
						}
						if (b.Top < 20)
						{
							b.Top = 20;
						}
						updateDynSyn(b);
					}
					else
					{
						if (!(b is UserControl))
						{
							// Combo boxes keep at least 30 px width and other controls at least 20
							// px; Width + 1 < 21 is the same test as Width < 20, so a width of 12
							// becomes 20.
							if ((b is ComboBox) && b.Width < 30)
							{
								b.Width = 30;
							}
							else if (b.Width + 1 < 21)
							{
								b.Width = 20;
							}
							if (b.Width > this.Width - b.Left - 5)
							{
								b.Width = this.Width - b.Left - 5;
							}
							if (b.Height < 20)
							{
								b.Height = 20;
							}
							if (b.Height > this.Height - b.Top - 5)
							{
								b.Height = this.Height - b.Top - 5;
							}
							updateDynSyn(b);
						}
					}
				}
			}
		}

		/// <summary>
		/// Centers the control on the cursor on every mouse move; no limits apply until Mouse_Up
		/// clamps the position.
		/// </summary>
		private void relocate_Control(Control b)
		{
			helppoint = this.PointToClient(Cursor.Position);
			b.Left = helppoint.X - (b.Width / 2);
			b.Top = helppoint.Y - (b.Height / 2);
		}

		/// <summary>
		/// The bottom-right corner follows the cursor, so the size can go to zero or below while
		/// dragging, until Mouse_Up clamps it; the whole box is repainted when a ComboBox gets
		/// narrower.
		/// </summary>
		private void resize_Control(Control b)
		{
			helppoint = this.PointToClient(Cursor.Position);
			int compareValue = b.Width;
			b.Width = helppoint.X - b.Left;
			b.Height = helppoint.Y - b.Top;

			if( b is ComboBox && b.Width < compareValue )
			{
				this.Refresh();
			}
		}

		/// <summary>
		/// The dialog result is not checked, but a cancelled FontDialog keeps the font that was set
		/// on it, so the control's font stays the same. Buttons and labels are then resized to the
		/// text with a minimum height of 23 px, unlike the 16 px labels get in renameControl; other
		/// controls keep their size.
		/// </summary>
		private void refont_Click( object sender, EventArgs e )
		{
			Control b = ( ( MenuItem )sender ).GetContextMenu().SourceControl;
			using (FontDialog g = new FontDialog())
			{
				g.Font = b.Font;
				g.ShowDialog(this);
				b.Font = g.Font;
			}
			if ( b is ZephirButton || b is ZephirLabel )
			{
				Graphics g1 = CreateGraphics();
				StringFormat format = StringFormat.GenericDefault;
				SizeF sizeF = g1.MeasureString(b.Text, b.Font, -1, format);
				g1.Dispose();
				if (b.GetType() == typeof(ZephirLabel))
				{
					b.Width = (int) sizeF.Width + 2;
				}
				else
				{
					b.Width = (int) sizeF.Width + 20;
				}
				b.Height = (int) sizeF.Height;
				if( b.Height < 23 )
				{
					b.Height = 23;
				}
			}

			if (b.Top > this.Height - b.Height)
			{
				b.Top = this.Height - b.Height - 5;
			}
			if (b.Top < 20)
			{
				b.Top = 20;
			}
			if (b.Left > this.Width - b.Width - 5)
			{
				b.Left = this.Width - b.Width - 5;
			}
			if (b.Left < 5)
			{
				b.Left = 5;
			}

			updateDynSyn(b);
		}

		private void editElementsInComboBox( object sender, System.EventArgs e )
		{
			// Assumes the source is a DynEditableComboBox; ControlCm_Popup only offers this item
			// on combo boxes.
			DynEditableComboBox c_source = ( DynEditableComboBox ) ( ( MenuItem ) sender ).GetContextMenu().SourceControl;

			c_source.ShowEditDialog();
		}

		private void repaint_Click(object sender, EventArgs e)
		{
			// Only ControlMi3 opens the color dialog, but the row is saved in either case; a
			// cancelled dialog leaves the color unchanged.
			MenuItem mi = ( MenuItem ) sender;
			Control b = mi.GetContextMenu().SourceControl;

			using (ColorDialog g = new ColorDialog())
			{
				if (mi == ControlMi3)
				{
					g.Color = b.ForeColor;
					g.ShowDialog(this);
					b.ForeColor = g.Color;
				}
			}
			updateDynSyn(b);
		}

		private void restorecolor_Click( object sender, EventArgs e )
		{
			Control b = ( ( MenuItem )sender ).GetContextMenu().SourceControl;
			setDefaultControlColor( b );
			updateDynSyn( b );
		}

		/// <summary>
		/// Text, number, rich text and combo boxes get window colors; every other control gets
		/// control colors.
		/// </summary>
		private void setDefaultControlColor( Control b )
		{
			if ( b is ZephirTextBox || b is IntegerTextBox || b is DecimalTextBox || b is ZephirRichTextBox || b is DynEditableComboBox )
			{
				b.ForeColor = SystemColors.WindowText;
				b.BackColor = SystemColors.Window;
			}
			else
			{
				b.ForeColor = SystemColors.ControlText;
				b.BackColor = SystemColors.Control;
			}
		}

		/// <summary>
		/// Forwards to the Control overload; overload resolution picks that one because the
		/// argument is typed as Control.
		/// </summary>
		private void StartDLL(object sender)
		{
			Control b = ( Control ) sender;

			StartDLL( b );
		}

		private void StartDLL( Control b )
		{
			// A missing tag or a negative ID, as set when an insert failed, is reported and
			// nothing runs.
			if( b.Tag == null || ( ( DynControlTag ) b.Tag ).DynSynapseID < 0 )
			{
				ZephirEvents.Notification( Sprachtools.Translate( "Das Element ist ungültig" ) );
				return;
			}

			// Runs only when the tag has both strings and is enabled; the loader gets
			// DynContentSource as the DLL path and DynContentDestination as the type name, and the
			// form's Record is handed to Execute.
			if( ( ( DynControlTag ) b.Tag ).DynContentDestination.Length > 0 && ( ( DynControlTag ) b.Tag ).DynContentSource.Length > 0 && ( ( DynControlTag ) b.Tag ).SynapseEnabled )
			{
				String zielsynapse = ( ( DynControlTag ) b.Tag ).DynContentSource;
				String quellsynapse = ( ( DynControlTag ) b.Tag ).DynContentDestination;
				ISynapse s = null;

				try
				{
					s = ( ISynapse ) ObjectSupport.LoadDLLFromPathWithoutAppDomain( zielsynapse, quellsynapse );
					s.Execute( ( ( IBaseForm ) this.FindForm() ).Record );
				}
				catch(Exception ex)
				{
					ZephirEvents.Notification( ex );
				}

				if( s != null )
				{
					try
					{
						string name = ( b.GetType() ).Name;

						switch(name)
						{
							case "Button":
							case "ZephirButton":
								break;
							case "TextBox":
								break;
							case "ZephirRichTextBox":
								break;
						}
					}
					catch(Exception e1)
					{
						MessageBox.Show( ZephirBaseForm4.MainWindow, Sprachtools.Translate("Die angegebene Datei entspricht nicht den Spezifikationen des Controls. \r\nEs konnten keine Daten an das Control übertragen werden. \r\n\r\n{0}", e1) );
					}
				}
			}
		}

		/// <summary>
		/// System colors are written as "SC:" plus their name, all others as "0x" plus eight hex
		/// ARGB digits; for example Color.Red is not a system color and becomes "0xFFFF0000".
		/// getColor reads both forms back.
		/// </summary>
		private string ConvertColor( System.Drawing.Color color )
		{
			if( color.IsSystemColor )
			{
				return "SC:" + color.Name;
			}

			return "0x" + color.ToArgb().ToString( "X8" );
		}

		/// <summary>
		/// Creates the DynSynapse row for a new control within a transaction. It stores the tab
		/// page caption as aKartei (the first TabPage found walking up the parents, or empty), the
		/// form's type name, and the module name without its extension, e.g. "Kunden.dll" gives
		/// "Kunden". Any exception rolls back, is reported, and returns -1.
		/// </summary>
		private int insertDynSyn(Control b)
		{
			try
			{
				dbConn.BeginTransaction();
				Control cont = this.Parent;
				string s = "";
				// The walk stops at the first Form ancestor, so this needs a Form somewhere above
				// the box; a null Parent throws and ends in the rollback.
				while (!(cont is Form))
				{
					if (cont is TabPage)
					{
						s = cont.Text;
						break;
					}
					cont = cont.Parent;
				}
				string frm = "";
				string mod = "";
				Form myform = this.FindForm();
				frm = myform.GetType().Name;
				mod = ((myform.GetType().Module.ToString())).Substring(0, myform.GetType().Module.ToString().LastIndexOf("."));

				String ss = b.Font.Name + separator + b.Font.Size.ToString() + separator + b.Font.Bold.ToString() + separator + b.Font.Italic.ToString() + separator + b.Font.Underline.ToString() + separator + b.Font.Strikeout.ToString();

				int id = dbConn.InsertValues_ID("DynSynapse",
					new Parameter( "aTabControlGuid", tabControl != null ? tabControl.ControlGuid.ToString() : "" ),
					new Parameter( "aBeschriftung", ( b.GetType() == typeof( Button ) || b.GetType() == typeof( ZephirLabel ) || b.GetType() == typeof( ZephirCheckBox ) )? b.Text : "" ),
					new Parameter( "links", b.Left ),
					new Parameter( "oben", b.Top ),
					new Parameter( "aTyp", b.GetType().Name ),
					new Parameter( "aName", b.Name ),
					new Parameter( "aModul", mod ),
					new Parameter( "aFormular", frm ),
					new Parameter( "aKartei", s ),
					new Parameter( "aDynControlModul", "" ),
					new Parameter( "aDynControlPK", "" ),
					new Parameter( "aDynControlDestination", "" ),
					new Parameter( "aDynControlSource", "" ),
					new Parameter( "aDynControlConfig", "" ),
					new Parameter( "aBeschreibung", "" ),
					new Parameter( "horizontal", b.Width ),
					new Parameter( "vertikal", b.Height ),
					new Parameter( "aSchriftart", ss ),
					new Parameter( "aARGBSchrift", ConvertColor( b.ForeColor ) ),
					new Parameter( "aARGBHintergrund", ConvertColor( b.BackColor ) ) );

				// The name is only known after the insert, e.g. ZephirButton17; updateDynSyn
				// writes it into the row before the commit.
				b.Name = b.GetType().Name + id.ToString();
				( ( DynControlTag ) b.Tag ).DynSynapseID = id;

				updateDynSyn( b );
				dbConn.Commit();

				return id;
			}
			catch (Exception)
			{
				dbConn.Rollback();
				ZephirEvents.Notification( Sprachtools.Translate( "Das Element konnte nicht gespeichert werden" ) );
				return -1;
			}
		}

		/// <summary>
		/// Writes the control's position, size, name, font string and colors to its row, found by
		/// the ID in its DynControlTag; the caption is only kept for buttons, ZephirLabel and
		/// ZephirCheckBox and stored empty for all other types.
		/// </summary>
		private void updateDynSyn( Control b )
		{
			String ss = b.Font.Name + separator + b.Font.Size.ToString() + separator + b.Font.Bold.ToString() + separator + b.Font.Italic.ToString() + separator + b.Font.Underline.ToString() + separator + b.Font.Strikeout.ToString();
			dbConn.UpdateValues( "DynSynapse", "DynSynapseID = " + ( ( DynControlTag ) b.Tag ).DynSynapseID.ToString(),
				new Parameter( "aBeschriftung", ( b is Button || b.GetType() == typeof( ZephirLabel ) || b.GetType() == typeof( ZephirCheckBox ) ) ? b.Text : "" ),
				new Parameter( "links", b.Left ),
				new Parameter( "oben", b.Top ),
				new Parameter( "aName", b.Name ),
				new Parameter( "horizontal", b.Width ),
				new Parameter( "vertikal", b.Height ),
				new Parameter( "aSchriftart", ss ),
				new Parameter( "aARGBSchrift", ConvertColor( b.ForeColor ) ),
				new Parameter( "aARGBHintergrund", ConvertColor( b.BackColor ) ) );
		}

		/// <summary>
		/// Combo boxes also lose their item rows, keyed by ComboBoxID equal to the synapse ID;
		/// disposing the control then removes it from the box.
		/// </summary>
		private void delDynSyn( Control b )
		{
			dbConn.DeleteRow( "DynSynapse", "DynSynapseID = " + ( ( DynControlTag ) b.Tag ).DynSynapseID.ToString() );
			if( b is ComboBox )
			{
				dbConn.nonquery( "DELETE FROM DynSynapseComboBox WHERE ComboBoxID=" + ( ( DynControlTag ) b.Tag ).DynSynapseID.ToString() );
			}
			b.Dispose();
		}

		/// <summary>
		/// Stores the object, then runs StartDLL for every control whose row belongs to this
		/// module, form and tab page and has aAktivierung set to 'Automatisch'.
		/// </summary>
		public void setAktuellesObjekt(Object obj)
		{
			aktobj = obj;

			Form b = this.FindForm();

			Control cont = this.Parent;

			string s = "";

			while (!(cont is Form))
			{
				if (cont is TabPage)
				{
					s = cont.Text;
					break;
				}
				cont = cont.Parent;
			}

			// Apostrophes in the tab caption are doubled for the SQL literal; the module and form
			// names are inserted as they are.
			string qry = "SELECT * FROM DynSynapse where aModul = '" + ((b.GetType().Module.ToString())).Substring(0, b.GetType().Module.ToString().LastIndexOf(".")) + "' and aFormular = '" + b.GetType().Name + "' and aKartei = '" + s.Replace( "'", "''" ) + "' and aAktivierung = 'Automatisch'";

			ZephirDataTable zdt = new ZephirDataTable( dbConn, qry );

			while( zdt.EOF == false )
			{
				foreach( Control cont1 in this.Controls )
				{
					// Every child of the box must carry a DynControlTag here, because the tag is
					// cast without a check.
					if( ( ( DynControlTag ) cont1.Tag ).DynSynapseID == zdt.GetInt32( "dynSynapseID" ) )
					{
						StartDLL( cont1 );
					}
				}
				zdt.Next();
			}
		}

		/// <summary>
		/// Adds a submenu for each subfolder, named after its last path segment, with its own
		/// subfolders first and then one item per DLL; a folder with neither is left out. Example:
		/// file X\Sub\Kal.dll becomes item "Kal" with Path X\Sub\.
		/// </summary>
		private void SucheUnterordner ( String path, MenuItem mi )
		{
			foreach (String dr in System.IO.Directory.GetDirectories( path, "*" ) )
			{
				MenuItem cbm = new MenuItem( dr.Substring( dr.LastIndexOf( "\\" ) + 1 ) );
				SucheUnterordner( dr, cbm );

				foreach (String file in System.IO.Directory.GetFiles( dr, "*.dll" ) )
				{
					String newfile = file;
					// Takes the text between the last backslash and the last dot, so "Kal.v2.dll"
					// gives "Kal.v2".
					newfile = newfile.Substring( newfile.LastIndexOf( "\\" ) + 1, newfile.LastIndexOf( "." ) - newfile.LastIndexOf( "\\" ) - 1 );

					MenuItemIc cbmic = new MenuItemIc( newfile, dr + "\\", new EventHandler( newDynControl_Click ) );

					cbm.MenuItems.Add(cbmic);
				}

				if( cbm.MenuItems.Count > 0 )
				{
					mi.MenuItems.Add(cbm);
				}
			}
		}

		/// <summary>
		/// Fills the plugin submenu from pfad: subfolders first, then the DLLs at the top level. A
		/// disabled item reports a missing folder or an empty result. The flag is set in every
		/// case, so a folder created later is not picked up by this instance.
		/// </summary>
		private void LoadDllStrings( MenuItem mi )
		{
			if( dllStringsInitialized )
			{
				return;
			}

			if(System.IO.Directory.Exists(pfad))
			{
				SucheUnterordner( pfad, mi );

				foreach (String file in System.IO.Directory.GetFiles(pfad, "*.dll") )
				{
					String newfile = file;
					newfile = newfile.Substring( newfile.LastIndexOf( "\\" ) + 1, newfile.LastIndexOf( "." ) - newfile.LastIndexOf( "\\" ) - 1 );

					MenuItemIc cbmic = new MenuItemIc(newfile, pfad, new EventHandler(newDynControl_Click));

					mi.MenuItems.Add(cbmic);
				}

				if(mi.MenuItems.Count == 0)
				{
					MenuItem mintemp = new MenuItem(Sprachtools.Translate("Keine Steuerelemente gefunden"));
					mintemp.Enabled = false;
					mi.MenuItems.Add(mintemp);
				}
			}
			else
			{
				MenuItem mintemp = new MenuItem(Sprachtools.Translate("Pfad nicht gefunden"));
				mintemp.Enabled = false;
				mi.MenuItems.Add(mintemp);
			}
			
			dllStringsInitialized = true;
		}

		/// <summary>
		/// On the first time the box becomes visible, a user who is logged in is warned if
		/// InitializeDynamicField never ran; firsttime is cleared on that first show whether or not
		/// a warning appeared.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);

			if( this.Visible )
			{
				if( !initialized && firsttime )
				{
					if( User.Current != null )
					{
						MessageBox.Show( ZephirBaseForm4.MainWindow, Sprachtools.Translate( "Das Element {0} wurde nicht initialisiert. Bitte wenden sie sich an VALNEFEN.", this.Text ) );
					}
				}

				firsttime = false;
			}
		}

		/// <summary>
		/// Read-only view of initialized.
		/// </summary>
		public bool isInitialized
		{
			get
			{
				return initialized;
			}
		}

		/// <summary>
		/// Gets or sets the Enabled Status of the Controls within this.dynamicfield.
		/// </summary>
		public bool Protected
		{
			get
			{
				return isProtected;
			}
			set
			{
				// Only controls already in the box are updated; new RichTextBoxes and plugin
				// controls take isProtected when they are created.
				isProtected = value;

				foreach( Control c in this.Controls )
				{
					if( c is IProtectableControl )
					{
						( ( IProtectableControl ) c ).Protected = value;
					}
				}
			}
		}

		/// <summary>
		/// Erhält ein Datensatzobjekt, wertet es an die eingefügten individuellen Steuerlemente anschließend aus.
		/// </summary>
		/// <param name="record">Das zu übermittelne Datensatzobjekt.</param>
		public void RecordChanged( object record )
		{
			try
			{
				foreach( object obj in userControls )
				{
					( ( IUserControl ) obj ).RecordChanged( record );
				}
			}
			catch( Exception ex )
			{
				MessageBox.Show( ZephirBaseForm4.MainWindow, Sprachtools.Translate( "Das individuelle Steuerelement \"{0}\" hat einen Fehler verursacht:\r\n\r\n{1}", ex.Source, ex.Message ), ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
		}

		#region CallBack-Methoden
		/// <summary>
		/// Opens the configuration dialog for the control the shared menu was opened on.
		/// </summary>
		public void dynControlConfiguration( object sender, EventArgs e )
		{
			Control ccn = ( ( MenuItem ) sender ).GetContextMenu().SourceControl;

			using (DynControlConfigDialog dialog = new DynControlConfigDialog( ccn ))
			{
				dialog.ShowDialog( this );
			}
		}

		private void selectSynapse( object sender, System.EventArgs e )
		{
			Control ctr_Source = ( ( MenuItem ) sender ).GetContextMenu().SourceControl;
			// The dialog receives the button's DynControlTag itself, not the control.
			using ( DynControlContentSynapseDialog dialog = new DynControlContentSynapseDialog( ( DynControlTag ) ctr_Source.Tag ) )
				dialog.ShowDialog( this );
		}

		/// <summary>
		/// Refuses while the form's record has unsaved changes, and marks the column cache stale
		/// after the dialog because it may change columns.
		/// </summary>
		private void selectDynControlDestination( object sender, System.EventArgs e )
		{
			if( saveModifiedRecordBeforeColumnConfigMessage() == true )
			{
				return;
			}

			Control ctr_Source = ( ( MenuItem ) sender ).GetContextMenu().SourceControl;

			using (DynControlContentSelectDialog dialog = new DynControlContentSelectDialog(false, ((IBaseForm) this.FindForm()), this, ctr_Source, tableName))
			{
				dialog.ShowDialog( this );
				availableColumsChanged = true;
			}
		}

		/// <summary>
		/// After choosing a source, a DynEditableComboBox (exact type only) is refilled: with a
		/// source it reads that column of the form's table and does not ask about adding entries,
		/// and without one it reads its own rows in DynSynapseComboBox and does ask. A fill error
		/// is reported and ends the method.
		/// </summary>
		private void selectDynControlSource( object sender, System.EventArgs e )
		{
			if( saveModifiedRecordBeforeColumnConfigMessage() == true )
			{
				return;
			}

			Control ctr_Source = ( ( MenuItem ) sender ).GetContextMenu().SourceControl;

			using (DynControlContentSelectDialog dialog = new DynControlContentSelectDialog(true, ( ( IBaseForm ) FindForm() ), this, ctr_Source, tableName ))
			{
				dialog.ShowDialog( this );
				availableColumsChanged = true;

				if( ctr_Source.GetType() == typeof( DynEditableComboBox ) )
				{
					DynEditableComboBox dynComboBox = ( DynEditableComboBox ) ctr_Source;

					if( ((DynControlTag) dynComboBox.Tag).DynContentSource.Length > 0 )
					{
						dynComboBox.FragenObHinzufügen = false;
						dynComboBox.SetContent( this, "Elemente", dbConn, tableName, tablePK, ( ( DynControlTag ) dynComboBox.Tag ).DynContentSource );
					}
					else
					{
						dynComboBox.FragenObHinzufügen = true;
						dynComboBox.SetContent( "Elemente", dbConn, "DynSynapseComboBox", "ComboBoxID", ( ( DynControlTag ) dynComboBox.Tag ).DynSynapseID.ToString(), "ID", "aContent", "WHERE ComboBoxID="  + ( ( DynControlTag ) dynComboBox.Tag ).DynSynapseID.ToString() );
					}

					try
					{
						dynComboBox.FillComboBox();
					}
					catch( Exception ex )
					{
						ZephirEvents.Notification( ex );
						return;
					}
				}
			}
		}

		/// <summary>
		/// Opens the column dialog for the whole table instead of one control, under the same
		/// unsaved-record check, and marks the column cache stale afterwards.
		/// </summary>
		public void configColumns( object sender, System.EventArgs e )
		{
			if( saveModifiedRecordBeforeColumnConfigMessage() == true )
			{
				return;
			}

			using (DynControlContentSelectDialog dialog = new DynControlContentSelectDialog((IBaseForm) FindForm(), tableName, this ))
			{
				dialog.ShowDialog( this );
			}
			availableColumsChanged = true;
		}
		#endregion

		/// <summary>
		/// Returns true, after telling the user, only when the form's record is an IDatensatz with
		/// unsaved changes; callers then abort.
		/// </summary>
		private bool saveModifiedRecordBeforeColumnConfigMessage()
		{
			if( ( ( IBaseForm ) FindForm() ).Record is IDatensatz && ( ( IDatensatz ) ( ( IBaseForm ) FindForm() ).Record ).Modified == true )
			{
				MessageBox.Show( this, Sprachtools.Translate( "Vor dem Konfigurieren der Spalten muss der aktuelle Datensatz gespeichert werden." ), Sprachtools.Translate( "Modifizierter Datensatz" ), MessageBoxButtons.OK, MessageBoxIcon.Information );
				return true;
			}
			return false;
		}

		/// <summary>
		/// Loads the record whose key equals id into every control except buttons that has a
		/// destination column. A missing column gets one warning per control and the loop goes on;
		/// any other exception shows one error box and stops the load. If no row matches, no
		/// control changes.
		/// </summary>
		public void MaskenLaden( int id )
		{
			try
			{
				dbConn.EnableExceptions();

				using (DataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM " + tableName + " WHERE " + tablePK + "=" + id.ToString()))
				{
					while (dr.Read())
					{
						foreach( Control control in Controls )
						{
							if( 
								control.Tag.GetType() == typeof( DynControlTag ) &&
								!( control is ZephirButton ) )
							{
								if( ( ( DynControlTag ) control.Tag ).DynContentDestination.Length > 0 )
								{
									try
									{
										if( ColumnExists( ( ( DynControlTag ) control.Tag ).DynContentDestination ) )
										{
											string name = ( ( DynControlTag ) control.Tag ).DynContentDestination;

											if( control is ZephirDatePicker )
											{
												// GetString returning null is used as the test for a
												// database NULL; on NULL the date picker and the
												// checkbox keep their value, while the time picker
												// gets its text cleared.
												if( name != null && dr.GetString( name ) != null )
												{
													( ( ZephirDatePicker ) control ).ZephirValue = dr.GetDateTime( name );
												}
											}
											else if( control is ZephirTimePicker )
											{
												if( name != null )
												{
													if( dr.GetString( name ) != null )
													{
														( ( ZephirTimePicker ) control ).DateTime = dr.GetDateTime( name );
													}
													else
													{
														( ( ZephirTimePicker ) control ).Text = null;
													}
												}											
											}
											else if( control is ZephirCheckBox )
											{
												if( name != null && dr.GetString(name) != null )
												{
													( ( CheckBox ) control ).Checked = dr.GetBoolean( name );
												}
											}
											else
											{
												if( name != null )
												{
													// All other controls, including combo and number
													// boxes, get the column as text.
													control.Text = dr.GetString( name );
												}
												else
												{
													control.Text = "";
												}
											}
										}
										else
										{
											throw new System.MissingFieldException();
										}
									}
									catch( System.MissingFieldException )
									{
										MessageBox.Show( ZephirBaseForm4.MainWindow, Sprachtools.Translate( "Die Spalte \"{0}\" ist in dieser Tabelle nicht vorhanden!", ( ( DynControlTag ) control.Tag ).DynContentDestination.Substring( Customizing.Base.CustomColumnPrefix.Length ) ), Sprachtools.Translate( "Steuerelement {0}", ( ( DynControlTag ) control.Tag ).DynSynapseID.ToString() ), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
									}
								}
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, WindowsControlLibrary.Globalization.Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
		}


		/// <summary>
		/// Copies each bound control's value into the form's Customizing via SetItemValue: the date
		/// picker's ZephirValue, the decimal box's Value, the checkbox's Checked state, and
		/// otherwise Text. Then each plugin control saves; the first that returns false makes this
		/// return false, with the values already set left in place. A plugin exception is shown and
		/// thrown again as a new Exception.
		/// </summary>
		public bool SaveRecord()
		{
			object value;
			Base m = ( (IBaseForm) this.FindForm() ).Customizing;			

			foreach( Control control in Controls )
			{
				if( control.Tag.GetType() == typeof( DynControlTag ) )
				{
					string name = ( ( DynControlTag ) control.Tag ).DynContentDestination;

					// Only controls whose destination column currently exists in the table are
					// written; others are skipped without a message.
					if( name.Length > 0 && ColumnExists( ( ( DynControlTag ) control.Tag ).DynContentDestination ) )
					{
						if( control is ZephirDatePicker )
						{
							value = ( ( ZephirDatePicker ) control ).ZephirValue;
						}
						else if( control is DecimalTextBox )
						{
							value = ( ( DecimalTextBox ) control ).Value;
						}
						else if( control is ZephirCheckBox )
						{
							value = ( ( CheckBox ) control ).Checked;
						}
						else
						{
							value = control.Text;
						}
						
						m.SetItemValue( name, value );
					}
				}
			}

			try
			{
				foreach( object obj in userControls )
				{
					if( !( ( IUserControl ) obj ).SaveRecord() )
					{
						return false;
					}
				}
			}
			catch( Exception ex )
			{
				MessageBox.Show( this, Sprachtools.Translate( "Das individuelle Steuerelement \"{0}\" hat einen Fehler verursacht:\r\n\r\n{1}", ex.Source, ex.Message ), ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning );

				throw new Exception( Sprachtools.Translate( "{0}: {1}", ex.Source, ex.Message ) );
			}

			return true;
		}

		/// <summary>
		/// When the cache is stale, the column names are read again with a SHOW COLUMNS query on
		/// the form's table; the lookup then uses ArrayList.Contains, which compares strings
		/// exactly and case-sensitively.
		/// </summary>
		public bool ColumnExists(string columnName)
		{
			if (availableColumsChanged)
			{
				availableColums.Clear();
				using (DataReaderEx drex1 = dbConn.getResultReaderEx("SHOW COLUMNS FROM " + tableName))
				{
					while (drex1.Read())
					{
						availableColums.Add(drex1.GetString("Field"));
					}
				}
				availableColumsChanged = false;
			}
			return availableColums.Contains(columnName);
		}

		/// <summary>
		/// Setting this to true from outside makes the next ColumnExists call read the column list
		/// again.
		/// </summary>
		public bool AvailableColumsChanged
		{
			get
			{
				return availableColumsChanged;
			}
			set
			{
				availableColumsChanged = value;
			}
		}
    }
}
