/*
 * Hosts a group box on a form where users place buttons, labels, input controls and plugin
 * UserControls. Each control is stored as one row of the DynSynapse table, keyed by module, form
 * type name and the text of the enclosing tab page. InitializeDynamicField builds the two context
 * menus once and calls LoadDynamicField, which recreates every stored control from its row and
 * enlarges the form's minimum size to fit. In customizing mode the field's menu adds new controls
 * at the right-click point and toggles exclusive move, resize and delete modes; the mouse handlers
 * write changes back through insertDynSyn, updateDynSyn and delDynSyn. MaskenLaden and SaveRecord
 * copy values between the controls and the record columns named in each control's DynControlTag,
 * and plugin controls also receive RecordChanged and SaveRecord calls.
 */
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.BaseControls;
using System;
using Fenvito.Interfaces;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace Fenvito.Customizing.Controls
{
    using WindowsControlLibrary.Customizing;
    /// <summary>
    /// Dynamisches Feld, auf das ein Benutzer Verflechtungselemente platzieren kann.
    /// </summary>
    [DesignerCategory("Code")]
    public class DynamischesFeld : GroupBox
        , IDynamischesFeld
        , IProtectableControl
        , IDynamicField
    {
        //--Member Variables-------------------
        /// <summary>
        /// Pfad zu den dynamischen Steuerelementen
        /// </summary>
        private string pfad = Application.StartupPath + "\\Plugins\\Controls\\";
        /// <summary>
        /// Zeigt an, ob die Spalten des Dynamischen-Steuerelementes bekannt sind.
        /// </summary>
        private bool availableColumsChanged = true;
        /// <summary>
        /// ContextMenu des DynamischenFeldes
        /// </summary>
        private ContextMenu BoxCm = new ContextMenu();
        /// <summary>
        /// ContextMenu der verflechtungselemente
        /// </summary>
        private ContextMenu ControlCm = new ContextMenu();
        /// <summary>
        /// TabControl der Maske
        /// </summary>
        private ZephirTabControl tabControl;
        /// <summary>
        /// UserControl-Steuerelement-Steuerelemente
        /// </summary>
        private ArrayList userControls = new ArrayList();
        /// <summary>
        /// bekannte Tabellenspalten
        /// </summary>
        private ArrayList availableColums;
        /// <summary>
        /// Zeigt an, ob Steuerelemente aus dem DynamicField entfernt werden.
        /// </summary>
        private bool dispose;
        /// <summary>
        /// Zeigt an, ob Steuerelemente im DynamischenFeld verschoben werden können
        /// </summary>
        private bool relocate;
        /// <summary>
        /// Zeigt an, ob die Größe von Steuerelementen im DynamischenFeld verändert werden kann
        /// </summary>
        private bool resize;
        /// <summary>
        /// Zeigt an, ob das DynamischeFeld Steuerelemente enthält.
        /// </summary>
        public bool initialized;
        /// <summary>
        /// Typ des aktuellen Objektes.
        /// </summary>
        private string typaktobj = "";
        /// <summary>
        /// Maximaler Linker Punkt der auf dem DynamischenFeld platzierten Steuerelemente
        /// </summary>
        private int links;
        /// <summary>
        /// Maximaler oberer Punkt der auf dem DynamischenFeld platzierten Steuerelemente
        /// </summary>
        private int oben;
        /// <summary>
        /// Zeigt an, ob die Maustaste gedrückt wurde.
        /// </summary>
        private bool mousepress;
        /// <summary>
        /// Punkt, an dem sich die Maus zuletzt befand
        /// </summary>
        private Point helppoint;
        /// <summary>
        /// Aktuelles Objekt des DynamischenFeldes
        /// </summary>
        private object aktobj;

        /// <summary>
        /// Protection state given to each newly added control and pushed to existing child controls
        /// by the Protected setter. It starts false, so controls are editable until a caller sets
        /// Protected.
        /// </summary>
        private bool isProtected = false;
        /// <summary>
        /// Defaultschriftart
        /// </summary>
        private Font defaultfont = new Font("Arial", 9.0f);
        /// <summary>
        /// Defaultschriftfarbe
        /// </summary>
        private Color defaultcolor_front = SystemColors.ControlText;
        /// <summary>
        /// Defaulthintergrundfarbe
        /// </summary>
        private Color defaultcolor_back = SystemColors.Control;
        /// <summary>
        /// Items of the field's own context menu. BoxMi1 is the Hinzufügen submenu that holds the
        /// add items, and BoxMi8 is the plugin submenu that LoadDllStrings fills lazily. BoxMi3,
        /// BoxMi5 and BoxMi7 are replaced by new items with a different caption each time their
        /// mode toggles.
        /// </summary>
        private MenuItem BoxMi1;
        private MenuItem BoxMi2;
        private MenuItem BoxMi3;
        private MenuItem BoxMi4;
        private MenuItem BoxMi5;
        private MenuItem BoxMi6;
        private MenuItem BoxMi7;
        private MenuItem BoxMi8;
        private MenuItem BoxMi9;
        private MenuItem BoxMi10;
        private MenuItem BoxMi11;
        private MenuItem BoxMi12;
        private MenuItem BoxMi13;
        private MenuItem BoxMi14;
        private MenuItem BoxMi15;
        private MenuItem BoxMi16;

        /// <summary>
        /// Items of ControlCm, the menu shared by every placed control. ControlCm_Popup reinserts a
        /// subset of them on each opening, depending on the clicked control's type, so they are
        /// created once and reused. ControlMi6 and ControlMi8 both run selectDynControlDestination.
        /// </summary>
        private MenuItem ControlMi1;
        private MenuItem ControlMi2;
        private MenuItem ControlMi3;
        private MenuItem ControlMi4b;
        private MenuItem ControlMi5;
        private MenuItem ControlMi6;
        private MenuItem ControlMi7;
        private MenuItem ControlMi8;
        private MenuItem ControlMi9;
        private MenuItem ControlMi10;

        /// <summary>
        /// Datenbankverbindung
        /// </summary>
        private DB_Connection dbConn;
        /// <summary>
        /// Cache for the customizing table name; null until tableName is first read.
        /// </summary>
        private string _tableName;
        /// <summary>
        /// Reads the table name from the hosting form's Customizing entity parameters on first
        /// access and caches it. The field must be on a form that implements IBaseForm by then,
        /// otherwise the cast throws, and later changes to that entity are not seen.
        /// </summary>
        private string tableName
        {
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
        /// Cache for the primary key column name, filled lazily by tablePK in the same way as
        /// _tableName.
        /// </summary>
        private string _tablePK;
        /// <summary>
        /// Name des Primärschlüssels der Tabelle
        /// </summary>
        private string tablePK
        {
            // Same lazy pattern as tableName; MaskenLaden uses the cached key name to select the
            // record row.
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
        /// Set by LoadDllStrings after the plugin submenu has been filled once, so reopening the
        /// Hinzufügen menu neither rescans the plugin folder nor duplicates its entries.
        /// </summary>
        private bool dllStringsInitialized;


        /// <summary>
        /// Konstruktor
        /// </summary>
        public DynamischesFeld()
        {
            // The column cache is created even without a logged-in user, so ColumnExists can
            // always clear it. The early return leaves dbConn null, and insertDynSyn, updateDynSyn
            // and delDynSyn all go through dbConn.
            availableColums = new ArrayList();
            if (User.Current == null)
            {
                return;
            }
            dbConn = User.Current.Datenbankverbindung;
        }

        #region IDynamischesFeld Member

        /// <summary>
        /// initialisiert das DynamischeFeld-Steuerelement
        /// </summary>
        /// <param name="tabControl">TabControl, an das das DynamischeFeld initialisiert werden soll</param>
        public void InitializeDynamicField(TabControl tabControl)
        {
            // The cast requires a ZephirTabControl; any other TabControl throws
            // InvalidCastException. The stored control supplies the aTabControlGuid value when
            // insertDynSyn writes a new row.
            this.tabControl = (ZephirTabControl)tabControl;
            this.InitializeDynamicField();
        }
        /// <summary>
        /// initialisiert das DynamischeFeld-Steuerelement
        /// </summary>
        /// <param name="typ">Tpy des Steuerelementes</param>
        public void InitializeDynamicField(string typ)
        {
            this.typaktobj = typ;
            this.InitializeDynamicField();
        }
        /// <summary>
        /// initialisiert das DynamischeFeld-Steuerelement
        /// </summary>
        public void InitializeDynamicField()
        {
            // Runs only once per instance: the menus are built, initialized is set and the stored
            // controls are loaded a single time. Later calls to any overload do nothing beyond
            // storing their argument.
            if (!this.initialized)
            {
                this.Text = Sprachtools.Translate("");
                // The control menu items are built first. ControlCm itself stays empty until
                // ControlCm_Popup fills it for the clicked control.
                this.ControlMi1 = new MenuItem(Sprachtools.Translate("Bezeichnung ändern"), new System.EventHandler(this.rename_Click));
                this.ControlMi2 = new MenuItem(Sprachtools.Translate("Schriftart ändern"), new System.EventHandler(this.refont_Click));
                this.ControlMi3 = new MenuItem(Sprachtools.Translate("Schriftfarbe ändern"), new System.EventHandler(repaint_Click));
                this.ControlMi4b = new MenuItem("Farben zurücksetzen", new System.EventHandler(restorecolor_Click));
                this.ControlMi5 = new MenuItem(Sprachtools.Translate("Elemente bearbeiten"), new System.EventHandler(this.editElementsInComboBox));
                this.ControlMi6 = new MenuItem(Sprachtools.Translate("Datenquelle/-ziel wählen"), new System.EventHandler(this.selectDynControlDestination));
                this.ControlMi7 = new MenuItem(Sprachtools.Translate("Datenquelle wählen"), new System.EventHandler(this.selectDynControlSource));
                this.ControlMi8 = new MenuItem(Sprachtools.Translate("Datenziel wählen"), new System.EventHandler(this.selectDynControlDestination));
                this.ControlMi9 = new MenuItem(Sprachtools.Translate("Konfigurieren"), new System.EventHandler(this.dynControlConfiguration));
                this.ControlMi10 = new MenuItem(Sprachtools.Translate("Synapse konfigurieren"), new System.EventHandler(this.selectSynapse));

                // BoxMi1 has no click handler of its own. Its Popup event fills the plugin submenu
                // BoxMi8 the first time the Hinzufügen submenu opens.
                this.BoxMi1 = new MenuItem(Sprachtools.Translate("Hinzufügen"));
                this.BoxMi1.Popup += new EventHandler(BoxMi1PopUp);
                this.BoxMi2 = new MenuItem(Sprachtools.Translate("Button"), new System.EventHandler(this.newButton_Click));
                this.BoxMi3 = new MenuItem(Sprachtools.Translate("Elemente verschieben"), new System.EventHandler(this.relocate_Click));
                this.BoxMi4 = new MenuItem(Sprachtools.Translate("TextBox"), new System.EventHandler(this.newTextBox_Click));
                this.BoxMi5 = new MenuItem(Sprachtools.Translate("Größe ändern"), new System.EventHandler(this.resize_Click));
                this.BoxMi6 = new         MenuItem(Sprachtools.Translate("RichTextBox"), new System.EventHandler(this.newZephirRichTextBox_Click));
                this.BoxMi7 = new MenuItem(Sprachtools.Translate("Elemente löschen"), new System.EventHandler(this.delete_Click));
                this.BoxMi8 = new MenuItem(Sprachtools.Translate("Individuelle Steuerelemente"));
                this.BoxMi9 = new MenuItem(Sprachtools.Translate("Label"), new System.EventHandler(this.newLabel_Click));
                this.BoxMi10 = new MenuItem(Sprachtools.Translate("ComboBox"), new System.EventHandler(this.newEditableComboBox_Click));
                this.BoxMi11 = new MenuItem(Sprachtools.Translate("IntegerTextBox"), new System.EventHandler(this.newIntegerTextBox_Click));
                this.BoxMi12 = new MenuItem(Sprachtools.Translate("DecimalTextBox"), new System.EventHandler(this.newDecimalTextBox_Click));
                this.BoxMi13 = new MenuItem(Sprachtools.Translate("DatePicker"), new System.EventHandler(this.newZephirDatePicker_Click));
                this.BoxMi14 = new MenuItem(Sprachtools.Translate("Spalten konfigurieren"), new System.EventHandler(this.configColumns));
                this.BoxMi15 = new MenuItem(Sprachtools.Translate("TimePicker"), new System.EventHandler(this.newZephirTimePicker_Click));
                this.BoxMi16 = new MenuItem(Sprachtools.Translate("CheckBox"), new System.EventHandler(this.newCheckBox_Click));

                // BoxMi8 is the last entry of the Hinzufügen submenu; its own items are added
                // later by LoadDllStrings.
                this.BoxMi1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                    this.BoxMi2,new MenuItem("-"),
                    this.BoxMi9,
                    new MenuItem("-"),this.BoxMi16,
                    new MenuItem("-"),this.BoxMi10,
                    new MenuItem("-"),
                    this.BoxMi4,
                    this.BoxMi11,
                    this.BoxMi12,
                    new MenuItem("-"),
                    this.BoxMi13,
                    this.BoxMi15,
                    new MenuItem("-"),
                    this.BoxMi8});
                // Items are inserted at the fixed indices 0 to 7. relocate_Click, resize_Click and
                // delete_Click rely on BoxMi3 sitting at index 2, BoxMi5 at 3 and BoxMi7 at 5 when
                // they swap those items.
                this.BoxCm.MenuItems.Clear();
                this.BoxCm.MenuItems.Add(0, BoxMi1);
                this.BoxCm.MenuItems.Add(1, new System.Windows.Forms.MenuItem(Sprachtools.Translate("-")));
                this.BoxCm.MenuItems.Add(2, BoxMi3);
                this.BoxCm.MenuItems.Add(3, BoxMi5);
                this.BoxCm.MenuItems.Add(4, new System.Windows.Forms.MenuItem(Sprachtools.Translate("-")));
                this.BoxCm.MenuItems.Add(5, BoxMi7);
                this.BoxCm.MenuItems.Add(6, new System.Windows.Forms.MenuItem(Sprachtools.Translate("-")));
                this.BoxCm.MenuItems.Add(7, BoxMi14);
                // Outside customizing mode the field gets no context menu, so users cannot add,
                // move, resize or delete controls. LoadDynamicField likewise gives loaded controls
                // ControlCm only in this mode.
                if (Base.CustomizingMode)
                {
                    this.ContextMenu = this.BoxCm;
                }
                // Both popups are hooked once here. BoxCm_Popup records the click point used to
                // place new controls, and ControlCm_Popup rebuilds the shared control menu for
                // whichever control was clicked.
                this.BoxCm.Popup += new System.EventHandler(BoxCm_Popup);
                this.ControlCm.Popup += new System.EventHandler(ControlCm_Popup);
                // initialized is set before loading. An exception inside LoadDynamicField
                // therefore still leaves the field marked as initialized, and a later call will
                // not reload it.
                this.initialized = true;

                LoadDynamicField();
            }
        }

        /// <summary>
        /// Handler for the Popup of the Hinzufügen submenu; after its first run LoadDllStrings
        /// returns at once.
        /// </summary>
        void BoxMi1PopUp(object sender, EventArgs e)
        {
            LoadDllStrings(BoxMi8);
        }
        #endregion

        #region Customizing / IDynamischesFeld Anpassungen
        /// <summary>
        /// aktuelles Objekt des dynamischen Elementes
        /// </summary>
        public object AktuellesObjekt
        {
            get { return aktobj; }
            set { aktobj = value; }
        }
        /// <summary> 
        /// lädt das Dynamische Feld mit Steuerelementen
        /// </summary>
        private void LoadDynamicField()
        {
            // Walks up from the parent towards the first Form and takes the text of the nearest
            // enclosing TabPage; a field that is not on a tab page keeps an empty key. The field
            // must sit inside a Form, because the loop only stops at one.
            Control myCon = this.Parent;
            string strTmp = "";
            while (!(myCon is Form))
            {
                if (myCon is TabPage)
                {
                    strTmp = myCon.Text;
                    break;
                }
                myCon = myCon.Parent;
            }

            var myForm = this.FindForm();

            // Selects this field's rows by module, form type name and tab page text, the same
            // three keys insertDynSyn writes. The module key is the module's string form up to its
            // last dot, so "Orders.dll" gives "Orders". All three values pass through
            // EscapeSqlValue before being embedded in quotes.
            string strSQL = "SELECT * FROM DynSynapse where aModul = '" +
                EscapeSqlValue(myForm.GetType().Module.ToString().Substring(0, myForm.GetType().Module.ToString().LastIndexOf(".")))
                + "' and aFormular = '" + EscapeSqlValue(myForm.GetType().Name) + "' and aKartei = '" + EscapeSqlValue(strTmp) + "'";
            var zdt = new ZephirDataTable(User.Current.Datenbankverbindung, strSQL);

            // Reads the rows with EOF and Next. Each row creates one control of the type named in
            // aTyp, and any name not listed below is treated as a plugin DLL.
            while (!zdt.EOF)
            {
                switch (zdt.GetString("aTyp"))
                {
                    // Both names map to ZephirButton, so rows written under either type name load
                    // the same way.
                    case "Button":
                    case "ZephirButton":
                        var zb = new ZephirButton();
                        // Loaded controls get the shared menu only in customizing mode, matching
                        // the field's own menu.
                        if (Base.CustomizingMode)
                            zb.ContextMenu = ControlCm;
                        // SetControlSettings sets position, name, text, Tag, font, colours and
                        // TabIndex and adds the control to the field. SetExtendedControlSettings
                        // then applies the stored size and widens links and oben. Every case keeps
                        // this order.
                        SetControlSettings(zb, zdt);
                        SetExtendedControlSettings(zb, zdt);
                        break;
                    case "ZephirLabel":
                        var zl = new ZephirLabel();
                        if (Base.CustomizingMode)
                            zl.ContextMenu = ControlCm;
                        SetControlSettings(zl, zdt);
                        SetExtendedControlSettings(zl, zdt);
                        break;
                    case "DynEditableComboBox":
                        var mycbox = new DynEditableComboBox();
                        // aDynControlConfig holds the drop-down style. "1" gives a DropDownList;
                        // anything else, including the "0" written by newEditableComboBox_Click,
                        // gives an editable DropDown.
                        if (zdt.GetString("aDynControlConfig") == "1")
                            mycbox.DropDownStyle = ComboBoxStyle.DropDownList;
                        else
                            mycbox.DropDownStyle = ComboBoxStyle.DropDown;

                        if (Base.CustomizingMode)
                            mycbox.ContextMenu = ControlCm;

                        SetControlSettings(mycbox, zdt);
                        // With a source, the items come from that source through aDynControlModul
                        // and aDynControlPK, and the box does not offer to add new items. Without
                        // one, the items live in DynSynapseComboBox rows whose ComboBoxID equals
                        // this control's DynSynapseID. That branch reads the Tag, so it relies on
                        // SetControlSettings having run first.
                        if (zdt.GetString("aDynControlSource").Length > 0)
                        {
                            mycbox.FragenObHinzufügen = false;
                            mycbox.SetContent(this, "Elemente", User.Current.Datenbankverbindung, zdt.GetString("aDynControlModul"), zdt.GetString("aDynControlPK"), zdt.GetString("aDynControlSource"));
                        }
                        else
                            mycbox.SetContent("Elemente", User.Current.Datenbankverbindung, "DynSynapseComboBox", "ComboBoxID", zdt.GetString("DynSynapseID"), "ID", "aContent", "WHERE ComboBoxID=" + ((DynControlTag)mycbox.Tag).DynSynapseID.ToString());

                        // Errors while filling are swallowed, so a broken item source does not
                        // stop the remaining rows from loading.
                        try
                        {
                            mycbox.FillComboBox();
                        }
                        catch
                        {
                        }

                        SetExtendedControlSettings(mycbox, zdt);

                        // Hooking ContentChanged to the form's DatensatzWurdeVerändert lets edits
                        // in the field mark the record as changed. This only happens when the form
                        // is a ZephirBaseForm.
                        if (FindForm() is ZephirBaseForm)
                            mycbox.ContentChanged += ((ZephirBaseForm)FindForm()).DatensatzWurdeVerändert;

                        break;
                    case "ZephirCheckBox":
                        var mycb = new ZephirCheckBox();
                        if (Base.CustomizingMode)
                            mycb.ContextMenu = ControlCm;

                        SetControlSettings(mycb, zdt);
                        SetExtendedControlSettings(mycb, zdt);

                        if (FindForm() is ZephirBaseForm)
                            mycb.ContentChanged += ((ZephirBaseForm)FindForm()).DatensatzWurdeVerändert;
                        break;
                    case "ZephirTextBox":
                        var zt = new ZephirTextBox();
                        if (Base.CustomizingMode)
                            zt.ContextMenu = ControlCm;
                        // For text boxes aDynControlConfig holds the maximum length as an integer.
                        // newTextBox_Click stores it from MaxLength when the box is created.
                        zt.MaxLength = zdt.GetInt32("aDynControlConfig");

                        SetControlSettings(zt, zdt);
                        SetExtendedControlSettings(zt, zdt);

                        if (FindForm() is ZephirBaseForm)
                            zt.ContentChanged += ((ZephirBaseForm)FindForm()).DatensatzWurdeVerändert;
                        break;
                    case "IntegerTextBox":
                        var zit = new IntegerTextBox();
                        if (Base.CustomizingMode)
                            zit.ContextMenu = ControlCm;
                        zit.MaxLength = zdt.GetInt32("aDynControlConfig");

                        SetControlSettings(zit, zdt);
                        SetExtendedControlSettings(zit, zdt);

                        if (FindForm() is ZephirBaseForm)
                            zit.ContentChanged += ((ZephirBaseForm)FindForm()).DatensatzWurdeVerändert;
                        break;
                    case "DecimalTextBox":
                        var zdect = new DecimalTextBox();
                        if (Base.CustomizingMode)
                            zdect.ContextMenu = ControlCm;
                        // aDynControlConfig holds the maximum value, and the minimum mirrors it.
                        // The number of decimals is the count of characters after the last comma:
                        // "9999999999999999,99" leaves "99" and gives format "n2". Without a comma
                        // LastIndexOf returns -1 and the whole string counts, so "100" gives "n3".
                        zdect.MaxValue = zdt.GetDecimal("aDynControlConfig");
                        zdect.MinValue = zdect.MaxValue * -1;
                        zdect.Format = "n" + zdt.GetString("aDynControlConfig").Substring(zdt.GetString("aDynControlConfig").LastIndexOf(",") + 1).Length.ToString();

                        SetControlSettings(zdect, zdt);
                        SetExtendedControlSettings(zdect, zdt);

                        if (FindForm() is ZephirBaseForm)
                            zdect.ContentChanged += ((ZephirBaseForm)FindForm()).DatensatzWurdeVerändert;
                        break;
                    case "DynDatePicker":
                        var zdp = new DynDatePicker();
                        if (Base.CustomizingMode)
                            zdp.ContextMenu = ControlCm;

                        SetControlSettings(zdp, zdt);
                        SetExtendedControlSettings(zdp, zdt);

                        if (FindForm() is ZephirBaseForm)
                            zdp.ContentChanged += ((ZephirBaseForm)FindForm()).DatensatzWurdeVerändert;
                        break;
                    case "ZephirTimePicker":
                        var ztp = new ZephirTimePicker();
                        if (Base.CustomizingMode)
                            ztp.ContextMenu = ControlCm;
                        SetControlSettings(ztp, zdt);
                        SetExtendedControlSettings(ztp, zdt);

                        if (FindForm() is ZephirBaseForm)
                            ztp.ContentChanged += ((ZephirBaseForm)FindForm()).DatensatzWurdeVerändert;
                        break;
                    case "ZephirRichTextBox":
                        var zrt = new ZephirRichTextBox();
                        if (Base.CustomizingMode)
                            zrt.ContextMenu = ControlCm;

                        SetControlSettings(zrt, zdt);
                        SetExtendedControlSettings(zrt, zdt);

                        // Rich text boxes are left unprotected after loading, whatever the field's
                        // Protected state.
                        zrt.Protected = false;

                        if (FindForm() is ZephirBaseForm)
                            zrt.ContentChanged += ((ZephirBaseForm)FindForm()).DatensatzWurdeVerändert;
                        break;
                    // Any other type name is taken as a plugin. The DLL file is aPfad followed by
                    // the name and ".dll", and the type is name.name, so aTyp "Chart" loads type
                    // Chart.Chart from aPfad plus "Chart.dll". Load errors are reported and the
                    // row is skipped.
                    default:
                        object myObj = null;
                        string name = zdt.GetString("aTyp");
                        String filename = zdt.GetString("aPfad") + name + ".dll";
                        try
                        {
                            myObj = ObjectSupport.LoadDLLFromPathWithoutAppDomain(filename, name + "." + name);
                        }
                        catch (Exception ex)
                        {
                            ZephirEvents.Notification(ex);
                        }
                        if (myObj != null)
                        {
                            Control myControl;
                            try
                            {
                                // The three checks run in order, and each throws
                                // InvalidCastException with its own message, which the catch below
                                // shows as a warning box. Only objects that pass all three are
                                // added.
                                if (!(myObj is Control))
                                {
                                    throw new InvalidCastException(Sprachtools.Translate("Das Objekt \"{0}\" konnte nicht geladen werden\r\nda es kein Steuerelement ist.", name));
                                }
                                if (!(myObj is UserControl))
                                {
                                    throw new InvalidCastException(Sprachtools.Translate("Das Objekt \"{0}\" konnte nicht geladen werden\r\nda es ist nicht vom Typ \"UserControl\" ist.", name));
                                }

                                if (!(myObj is IUserControl))
                                {
                                    throw new InvalidCastException(Sprachtools.Translate("Das Steuerelement \"{0}\" konnte nicht geladen werden\r\nda es das Interface \"IUserControl\" nicht implementiert.", name));
                                }

                                myControl = (Control)myObj;
                                // Only plugin controls enter userControls, the list that
                                // RecordChanged and SaveRecord iterate. Plugins get the form's
                                // change tracking through ChangedHandlerInstallieren rather than a
                                // ContentChanged hook.
                                userControls.Add(myObj);
                                if (FindForm() is ZephirBaseForm)
                                    ((ZephirBaseForm)FindForm()).ChangedHandlerInstallieren(myControl);
                                SetControlSettings(myControl, zdt);
                                SetExtendedControlSettings(myControl, zdt);
                            }
                            catch (InvalidCastException InvExp)
                            {
                                MessageBox.Show(InvExp.Message, Sprachtools.Translate("Laden der DLL fehlgeschlagen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            catch
                            {
                                // Any other exception during plugin setup is reported as a
                                // notification instead of a message box.
                                ZephirEvents.Notification(Sprachtools.Translate("Eine entsprechende Datei wurde gefunden es handelte sich jedoch nicht um ein gültiges Control"));
                            }
                        }
                        break;
                }
                zdt.Next();
            }
            //Maske an die Größe der eingefügten Steuerelemente anpassen.
            Form myForm1 = myForm;
            // links and oben now hold the largest right and bottom edges of the loaded controls,
            // measured inside the field. Adding the Left and Top of each ancestor, from the parent
            // up to the form, shifts them towards form coordinates. The fields are never reset, so
            // this sum is only meaningful once, which the initialized guard ensures.
            myCon = this.Parent;
            while (!(myCon is Form))
            {
                links = links + myCon.Left;
                oben = oben + myCon.Top;
                myCon = myCon.Parent;
            }
            // The form's minimum size grows to fit, with 15 extra pixels of width and 50 of
            // height, and never shrinks. For example, a right edge of 300 plus 10 from the
            // ancestors gives links 310, so a minimum width below 325 becomes 325.
            if (myForm1.MinimumSize.Width < links + 15)
            {
                myForm1.MinimumSize = new Size(links + 15, myForm1.MinimumSize.Height);
            }
            if (myForm1.MinimumSize.Height < oben + 50)
            {
                myForm1.MinimumSize = new Size(myForm1.MinimumSize.Width, oben + 50);
            }
        }
        #region Einstellungen für die dynamischen Steuerelemente
        /// <summary>
        /// Stell die benötigten Steuerelement-Einstellungen der eingefügten Steuerelemente ein
        /// </summary>
        /// <param name="mySteuerelement">Steuerelement, das initialisiert werden soll</param>
        private void SetControlSettings(Control mySteuerelement, ZephirDataTable zdt)
        {
            // These clamps run before Location and the stored size are set, so they act on the
            // control's size and position at this moment. SetExtendedControlSettings later assigns
            // the stored width and height without limits.
            if (mySteuerelement.Width < 20)
            {
                mySteuerelement.Width = 20;
            }
            if (mySteuerelement.Width > this.Width - mySteuerelement.Left)
            {
                mySteuerelement.Width = this.Width - mySteuerelement.Left;
            }
            if (mySteuerelement.Height < 20)
            {
                mySteuerelement.Height = 20;
            }
            if (mySteuerelement.Height > this.Height - mySteuerelement.Top)
            {
                mySteuerelement.Height = this.Height - mySteuerelement.Top;
            }

            mySteuerelement.Location = new Point(zdt.GetInt32("links"), zdt.GetInt32("oben"));
            mySteuerelement.Name = zdt.GetString("aName");
            mySteuerelement.Text = zdt.GetString("aBeschriftung");

            // Buttons get the four-argument DynControlTag built from aKlasse, aPfad and
            // bSynapseEnabled, which fills the tag fields StartDLL reads. All other controls get
            // the destination and source columns used by MaskenLaden, SaveRecord and the context
            // menu.
            if (mySteuerelement is ZephirButton)
                mySteuerelement.Tag = new DynControlTag(zdt.GetInt32("DynSynapseID"), zdt.GetString("aKlasse"), zdt.GetString("aPfad"), zdt.GetBoolean("bSynapseEnabled"));
            else
                mySteuerelement.Tag = new DynControlTag(zdt.GetInt32("DynSynapseID"), zdt.GetString("aDynControlDestination"), zdt.GetString("aDynControlSource"));


            // Font and colours are parsed from their stored strings; unreadable values fall back
            // to the defaults instead of failing the row.
            mySteuerelement.Font = getFont(zdt.GetString("aSchriftart"));
            mySteuerelement.ForeColor = getColor(zdt.GetString("aARGBSchrift"), defaultcolor_front);
            mySteuerelement.BackColor = getColor(zdt.GetString("aARGBHintergrund"), defaultcolor_back);
            mySteuerelement.TabIndex = zdt.GetInt32("TabIndex");
            // The control is added before the mouse handlers are hooked. All placed controls share
            // the same three handlers, which act according to the current mode.
            this.Controls.Add(mySteuerelement);

            mySteuerelement.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            mySteuerelement.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Mouse_Move);
            mySteuerelement.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
        }
        /// <summary>
        /// Stellt die zusätzlichen benötigten Steuerelement-Einstellungen der Eingefügten Steuerelemente ein.
        /// </summary>
        /// <param name="mySteuerelement">Steuerelement, das initialisiert werden soll</param>

        private void SetExtendedControlSettings(Control mySteuerelement, ZephirDataTable zdt)
        {

            // Applies the stored size, then raises links and oben to the control's right and
            // bottom edges when those are larger. For example, links 0, a stored left of 40 and a
            // width of 150 give links 190.
            mySteuerelement.Width = zdt.GetInt32("horizontal");
            mySteuerelement.Height = zdt.GetInt32("vertikal");

            if (zdt.GetInt32("links") + mySteuerelement.Width > links)
            {
                links = zdt.GetInt32("links") + mySteuerelement.Width;
            }
            if (zdt.GetInt32("oben") + mySteuerelement.Height > oben)
            {
                oben = zdt.GetInt32("oben") + mySteuerelement.Height;
            }
        }

        /// <summary>
        /// Delimiter between the parts of stored font strings and legacy colour strings. It is used
        /// both as a Regex pattern and as literal text; the two agree because "@@@" contains no
        /// regex metacharacters.
        /// </summary>
        private static string separator = "@@@";

        /// <summary>
        /// Ermittelt eine Schriftart aus der Datenbank
        /// </summary>
        /// <param name="strtemp">formatierter String</param>
        /// <returns>Schriftart</returns>
        private Font getFont(String strtemp)
        {
            // Expects six parts: the name, the size, then "True" or "False" for bold, italic,
            // underline and strikeout, as written by insertDynSyn and updateDynSyn.
            // "Arial@@@9@@@True@@@False@@@False@@@True" gives a bold, struck-out Arial 9. Missing
            // parts or an unparsable size fall into the catch, which returns the shared
            // defaultfont.
            try
            {
                Regex rg = new Regex(separator);
                string[] myFont = rg.Split(strtemp);
                FontStyle fstl = FontStyle.Regular;
                if (myFont[2] == "True")
                {
                    fstl = fstl | FontStyle.Bold;
                }
                if (myFont[3] == "True")
                {
                    fstl = fstl | FontStyle.Italic;
                }
                if (myFont[4] == "True")
                {
                    fstl = fstl | FontStyle.Underline;
                }
                if (myFont[5] == "True")
                {
                    fstl = fstl | FontStyle.Strikeout;
                }

                // float.Parse uses the current culture, as Font.Size.ToString did when the string
                // was written.
                Font newFont = new Font(myFont[0], float.Parse(myFont[1]), fstl);

                return newFont;
            }
            catch (Exception)
            {
                return defaultfont;
            }
        }
        /// <summary>
        /// Ermittelt eine Farbe anhand aus der Datenbank
        /// </summary>
        /// <param name="StrTemp">formatierter String</param>
        /// <param name="DefaultColor">Defaultfarbe der Steuerelemente</param>
        /// <returns>Farbe</returns>
        private Color getColor(String StrTemp, Color DefaultColor)
        {
            // Understands three formats: "SC:" followed by a system colour name, "0x" followed by
            // eight hex ARGB digits, and the older four-part "A@@@R@@@G@@@B" form. Anything
            // unreadable returns DefaultColor.
            try
            {
                Regex myReg = new Regex(separator);
                string[] myColor = myReg.Split(StrTemp);
                if (myColor[0].StartsWith("SC:"))
                {
                    // A name that is not a system colour, such as "SC:Foo", yields DefaultColor
                    // rather than an unknown colour.
                    if (!Color.FromName(myColor[0].Substring(3)).IsSystemColor)
                        return DefaultColor;
                    return Color.FromName(myColor[0].Substring(3));
                }
                else if (myColor[0].StartsWith("0x"))
                {
                    try
                    {
                        // Convert.ToInt32 with base 16 accepts the "0x" prefix, so "0xFF0000FF"
                        // gives opaque blue. Values with a high alpha byte become negative ints,
                        // which FromArgb accepts as they are. A parse failure falls through to the
                        // legacy form below.
                        return Color.FromArgb(Convert.ToInt32(myColor[0], 16));
                    }
                    catch
                    {
                        //Kein Fehler, vermutlich altes Format was in diesem Fall nachfolgend behandelt wird
                    }
                }

                // Legacy form: "255@@@0@@@128@@@0" gives opaque green at half intensity. A hex
                // string that failed above also ends up here; it has no separators, so it reaches
                // the outer catch.
                return Color.FromArgb(int.Parse(myColor[0]), int.Parse(myColor[1]), int.Parse(myColor[2]), int.Parse(myColor[3]));
            }
            catch (Exception)
            {
                return DefaultColor;
            }
        }
        #endregion
        #region ContextMenu-Control.Box
        /// <summary>
        /// ContextMenu-Steuerelement-Popup
        /// </summary>
        private void BoxCm_Popup(object sender, EventArgs e)
        {
            // Stores the right-click point in field coordinates. The handlers that add new
            // controls centre them on this point through SetControlSettings(Control).
            helppoint = this.PointToClient(Cursor.Position);
        }
        /// <summary>
        /// ContextMenu-Steuerelement-Control-Popup
        /// </summary>
        private void ControlCm_Popup(object sender, EventArgs e)
        {
            // ControlCm is one menu shared by all placed controls, so it is rebuilt on every
            // opening for the control it was opened on. The type checks are separate ifs, not
            // else-ifs, so a later match adds to or clears what an earlier one built. Every branch
            // casts Tag to DynControlTag.
            ContextMenu cm = (ContextMenu)sender;
            Control mySourceControl = cm.SourceControl;

            if (mySourceControl is ZephirButton)
            {
                int i = 0;

                //DynSynapseID
                ControlCm.MenuItems.Clear();
                string strTmp;
                // Status shows "---" when the button has neither destination nor source set;
                // otherwise it shows whether the synapse is enabled.
                if (((DynControlTag)mySourceControl.Tag).DynContentDestination == "" && ((DynControlTag)mySourceControl.Tag).DynContentSource == "")
                    strTmp = "---";
                else
                    strTmp = ((DynControlTag)mySourceControl.Tag).SynapseEnabled ? "Aktiviert" : "DEAKTIVIERT";

                // The info items are disabled, so they only display the ID, the status and the
                // synapse. The synapse shows the destination only when both destination and source
                // are set.
                var gb3 = new MenuItem(Sprachtools.Translate("ID: {0}", ((DynControlTag)mySourceControl.Tag).DynSynapseID.ToString()));
                var gb4 = new MenuItem(Sprachtools.Translate("Status: {0}", strTmp));
                var gb5 = new MenuItem("Synapse: " + (((DynControlTag)mySourceControl.Tag).DynContentDestination.Length > 0 && ((DynControlTag)mySourceControl.Tag).DynContentSource.Length > 0 ? ((DynControlTag)mySourceControl.Tag).DynContentDestination : "Keine"));

                gb3.Enabled = false;
                gb4.Enabled = false;
                gb5.Enabled = false;


                ControlCm.MenuItems.Add(i++, gb3);
                ControlCm.MenuItems.Add(i++, gb4);
                ControlCm.MenuItems.Add(i++, gb5);
                ControlCm.MenuItems.Add(i++, new System.Windows.Forms.MenuItem(Sprachtools.Translate("-")));
                ControlCm.MenuItems.Add(i++, ControlMi9);
                ControlCm.MenuItems.Add(i++, ControlMi10);
                ControlCm.MenuItems.Add(i++, new System.Windows.Forms.MenuItem(Sprachtools.Translate("-")));
                ControlCm.MenuItems.Add(i++, ControlMi1);
            }
            else
            {
                // Controls other than buttons start from an empty menu before the type-specific
                // blocks below.
                ControlCm.MenuItems.Clear();
            }
            // Labels get only the rename item, which replaces anything added above.
            if (mySourceControl is Label)
            {
                ControlCm.MenuItems.Clear();
                ControlCm.MenuItems.Add(0, ControlMi1);
            }
            //Content options here
            if (mySourceControl is ZephirCheckBox)
            {
                int i = 0;

                var mi1 = new MenuItem(Sprachtools.Translate("ID: {0}", ((DynControlTag)mySourceControl.Tag).DynSynapseID.ToString()));
                // The destination column is shown without Base.CustomColumnPrefix, so it is
                // expected to start with that prefix; an empty destination shows "Keins".
                var mi2 = new MenuItem("Quelle/Ziel: " + (((DynControlTag)mySourceControl.Tag).DynContentDestination.Length > 0 ? ((DynControlTag)mySourceControl.Tag).DynContentDestination.Substring(Base.CustomColumnPrefix.Length) : "Keins"));

                mi1.Enabled = false;
                mi2.Enabled = false;

                ControlCm.MenuItems.Add(i++, mi1);
                ControlCm.MenuItems.Add(i++, mi2);
                ControlCm.MenuItems.Add(i++, new System.Windows.Forms.MenuItem(Sprachtools.Translate("-")));
                ControlCm.MenuItems.Add(i++, ControlMi9);
                ControlCm.MenuItems.Add(i++, ControlMi6);
                ControlCm.MenuItems.Add(i++, new System.Windows.Forms.MenuItem(Sprachtools.Translate("-")));
                ControlCm.MenuItems.Add(i++, ControlMi1);
            }
            if (mySourceControl is ZephirRichTextBox)
            {
                int i = 0;

                var mi1 = new MenuItem(Sprachtools.Translate("ID: {0}", ((DynControlTag)mySourceControl.Tag).DynSynapseID.ToString()));
                var mi2 = new MenuItem(Sprachtools.Translate("Typ: RichTextBox"));
                var mi3 = new MenuItem("Quelle/Ziel: " + (((DynControlTag)mySourceControl.Tag).DynContentDestination.Length > 0 ? ((DynControlTag)mySourceControl.Tag).DynContentDestination.Substring(Base.CustomColumnPrefix.Length) : "Keins"));


                mi1.Enabled = false;
                mi2.Enabled = false;
                mi3.Enabled = false;

                ControlCm.MenuItems.Add(i++, mi1);
                ControlCm.MenuItems.Add(i++, mi2);
                ControlCm.MenuItems.Add(i++, mi3);
                ControlCm.MenuItems.Add(i++, new System.Windows.Forms.MenuItem(Sprachtools.Translate("-")));
                ControlCm.MenuItems.Add(i++, ControlMi9);
                ControlCm.MenuItems.Add(i++, ControlMi6);
                ControlCm.MenuItems.Add(i++, new System.Windows.Forms.MenuItem(Sprachtools.Translate("-")));
            }

            // Type label for the info line. The first matching test wins, and a TextBox of none of
            // the three types shows an empty type.
            if (mySourceControl is TextBox)
            {
                int i = 0;

                string Typ = "";
                if (mySourceControl is IntegerTextBox)
                    Typ = "IntegerTextBox";
                else if (mySourceControl is DecimalTextBox)
                    Typ = "DecimalTextBox";
                else if (mySourceControl is ZephirTextBox)
                    Typ = "TextBox";

                var mi1 = new MenuItem(Sprachtools.Translate("ID: {0}", ((DynControlTag)mySourceControl.Tag).DynSynapseID.ToString()));
                var mi2 = new MenuItem(Sprachtools.Translate("Typ: {0}", Typ));
                var mi3 = new MenuItem("Quelle/Ziel: " + (((DynControlTag)mySourceControl.Tag).DynContentDestination.Length > 0 ? ((DynControlTag)mySourceControl.Tag).DynContentDestination.Substring(Base.CustomColumnPrefix.Length) : "Keins"));

                mi1.Enabled = false;
                mi2.Enabled = false;
                mi3.Enabled = false;

                ControlCm.MenuItems.Add(i++, mi1);
                ControlCm.MenuItems.Add(i++, mi2);
                ControlCm.MenuItems.Add(i++, mi3);
                ControlCm.MenuItems.Add(i++, new System.Windows.Forms.MenuItem(Sprachtools.Translate("-")));
                ControlCm.MenuItems.Add(i++, ControlMi9);
                ControlCm.MenuItems.Add(i++, ControlMi6);
                ControlCm.MenuItems.Add(i++, new System.Windows.Forms.MenuItem(Sprachtools.Translate("-")));
            }

            if (mySourceControl is ZephirDatePicker || mySourceControl is ZephirTimePicker)
            {
                int i = 0;

                var mi1 = new MenuItem(Sprachtools.Translate("ID: {0}", ((DynControlTag)mySourceControl.Tag).DynSynapseID.ToString()));
                var mi2 = new MenuItem("Quelle/Ziel: " + (((DynControlTag)mySourceControl.Tag).DynContentDestination.Length > 0 ? ((DynControlTag)mySourceControl.Tag).DynContentDestination.Substring(Base.CustomColumnPrefix.Length) : "Keins"));

                mi1.Enabled = false;
                mi2.Enabled = false;

                ControlCm.MenuItems.Add(i++, mi1);
                ControlCm.MenuItems.Add(i++, mi2);
                ControlCm.MenuItems.Add(i++, new System.Windows.Forms.MenuItem(Sprachtools.Translate("-")));
                ControlCm.MenuItems.Add(i++, ControlMi9);
                ControlCm.MenuItems.Add(i++, ControlMi6);
                ControlCm.MenuItems.Add(i++, new System.Windows.Forms.MenuItem(Sprachtools.Translate("-")));
            }

            // ComboBoxes rebuild the menu from scratch. The source is shown without the custom
            // column prefix only when it starts with that prefix, and in full otherwise. An empty
            // source means the items live in the control's own DynSynapseComboBox rows.
            if (mySourceControl is ComboBox)
            {
                ControlCm.MenuItems.Clear();

                int i = 0;

                var gb3 = new MenuItem(Sprachtools.Translate("ID: {0}", ((DynControlTag)mySourceControl.Tag).DynSynapseID.ToString()));
                var gb4 = new MenuItem("Quelle: " + (((DynControlTag)mySourceControl.Tag).DynContentSource.Length > 0 ? (Regex.IsMatch(((DynControlTag)mySourceControl.Tag).DynContentSource, "^" + Base.CustomColumnPrefix) ? ((DynControlTag)mySourceControl.Tag).DynContentSource.Substring(Base.CustomColumnPrefix.Length) : ((DynControlTag)mySourceControl.Tag).DynContentSource) : "Eigene Tabelle"));
                var gb5 = new MenuItem("Ziel: " + (((DynControlTag)mySourceControl.Tag).DynContentDestination.Length > 0 ? ((DynControlTag)mySourceControl.Tag).DynContentDestination.Substring(Base.CustomColumnPrefix.Length) : "Keins"));

                gb3.Enabled = false;
                gb4.Enabled = false;
                gb5.Enabled = false;

                ControlCm.MenuItems.Add(i++, gb3);
                ControlCm.MenuItems.Add(i++, gb4);
                ControlCm.MenuItems.Add(i++, gb5);
                ControlCm.MenuItems.Add(i++, new System.Windows.Forms.MenuItem(Sprachtools.Translate("-")));

                // Editing items is offered only for combos that keep their own items;
                // editElementsInComboBox then expects a DynEditableComboBox.
                if (((DynControlTag)mySourceControl.Tag).DynContentSource.Length == 0)
                {
                    ControlCm.MenuItems.Add(i++, ControlMi5);
                    ControlCm.MenuItems.Add(i++, new System.Windows.Forms.MenuItem(Sprachtools.Translate("-")));
                }

                ControlCm.MenuItems.Add(i++, ControlMi9);
                ControlCm.MenuItems.Add(i++, ControlMi7);
                ControlCm.MenuItems.Add(i++, ControlMi8);
                ControlCm.MenuItems.Add(i++, new System.Windows.Forms.MenuItem(Sprachtools.Translate("-")));
            }
            // Font, colour and colour reset items are appended for any source control, after
            // whatever the type blocks added.
            if (mySourceControl != null)
            {
                ControlCm.MenuItems.Add(ControlMi2);
                ControlCm.MenuItems.Add(ControlMi3);
                ControlCm.MenuItems.Add(ControlMi4b);
            }
        }
        #endregion
        #region DynammicField.ControlElements einfügen
        /// <summary>
        /// Fügt das Steuerelement im DynamischenFeld ein
        /// </summary>
        /// <param name="myControl">Sterueelement, das eingefügt werden soll</param>
        private void SetControlSettings(Control myControl)
        {
            // Centres the new control on the point saved by BoxCm_Popup, then keeps it inside the
            // field: at least 20 pixels from the top, 5 from the left and 5 from the right and
            // bottom edges. For example, a 96 by 23 button clicked at (10, 10) gets Left -38 and
            // Top -1, which are clamped to 5 and 20.
            myControl.Left = helppoint.X - myControl.Width / 2;
            myControl.Top = helppoint.Y - myControl.Height / 2;

            if (myControl.Top > this.Height - myControl.Height)
                myControl.Top = this.Height - myControl.Height - 5;
            if (myControl.Top < 20)
                myControl.Top = 20;
            if (myControl.Left > this.Width - myControl.Width - 5)
                myControl.Left = this.Width - myControl.Width - 5;
            if (myControl.Left < 5)
                myControl.Left = 5;

            // New controls start with the default font and type-based colours, which insertDynSyn
            // then stores.
            myControl.Font = defaultfont;
            setDefaultControlColor(myControl);

            this.Controls.Add(myControl);
            myControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            myControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Mouse_Move);
            myControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);

            // The empty tag must exist before insertDynSyn runs, because that method writes the
            // new row ID into it and names the control after its type and that ID.
            myControl.Tag = new DynControlTag();
            // insertDynSyn returns -1 on failure. A control disposed here is removed from the
            // field again; callers still read its Tag afterwards.
            if (insertDynSyn(myControl) == -1)
                myControl.Dispose();
        }
        /// <summary>
        /// neuer ZephirButton im Dynamischen Feld
        /// </summary>
        /// <param name="sender">Es soll ein neuer Button eingefügt werden</param>
        private void newButton_Click(object sender, System.EventArgs e)
        {
            // New buttons open the rename dialog right after insertion; renameControl then fits
            // the button to its text and saves it.
            var newZephirButton = new ZephirButton();
            newZephirButton.ContextMenu = ControlCm;
            newZephirButton.Text = Sprachtools.Translate("Neuer Button");
            newZephirButton.Width = 96;
            newZephirButton.Height = 23;
            SetControlSettings(newZephirButton);
            renameControl(newZephirButton);
        }
        /// <summary>
        /// neues ZephirLabel im Dynamischen Feld
        /// </summary>
        /// <param name="sender">Es soll ein neues ZephirLabel eingefügt werden</param>
        private void newLabel_Click(object sender, EventArgs e)
        {
            var newZephirLabel = new ZephirLabel();
            newZephirLabel.ContextMenu = ControlCm;
            newZephirLabel.Text = Sprachtools.Translate("Neues Label");
            newZephirLabel.Width = 75;
            newZephirLabel.Height = 16;
            SetControlSettings(newZephirLabel);
            renameControl(newZephirLabel);
        }

        /// <summary>
        /// After insertion the combo is bound to its own DynSynapseComboBox rows by the new ID.
        /// aDynControlConfig is set to '0', so LoadDynamicField later recreates it as an editable
        /// DropDown.
        /// </summary>
        private void newEditableComboBox_Click(object sender, EventArgs e)
        {
            var newEditableComboBox = new DynEditableComboBox();
            newEditableComboBox.ContextMenu = ControlCm;
            newEditableComboBox.Protected = isProtected;
            newEditableComboBox.Width = 150;
            newEditableComboBox.Height = 23;

            SetControlSettings(newEditableComboBox);

            if (FindForm() is ZephirBaseForm)
                newEditableComboBox.ContentChanged += ((ZephirBaseForm)FindForm()).DatensatzWurdeVerändert;

            newEditableComboBox.SetContent("Elemente", User.Current.Datenbankverbindung, "DynSynapseComboBox", "ComboBoxID", ((DynControlTag)newEditableComboBox.Tag).DynSynapseID.ToString(), "ID", "aContent", "WHERE ComboBoxID=" + ((DynControlTag)newEditableComboBox.Tag).DynSynapseID.ToString());
            User.Current.Datenbankverbindung.nonquery("UPDATE DynSynapse SET aDynControlConfig='0' WHERE DynSynapseID=" + ((DynControlTag)newEditableComboBox.Tag).DynSynapseID.ToString());
        }

        private void newCheckBox_Click(object sender, EventArgs e)
        {
            var newCheckBox = new ZephirCheckBox();
            newCheckBox.ContextMenu = ControlCm;
            newCheckBox.Protected = isProtected;
            newCheckBox.Text = Sprachtools.Translate("Neue CheckBox");
            newCheckBox.Width = 150;
            newCheckBox.Height = 23;

            SetControlSettings(newCheckBox);

            if (FindForm() is ZephirBaseForm)
                newCheckBox.ContentChanged += ((ZephirBaseForm)FindForm()).DatensatzWurdeVerändert;
            renameControl(newCheckBox);
        }

        /// <summary>
        /// neue ZephirTextBox im Dynamischen Feld
        /// </summary>
        /// <param name="sender">Es soll eine neue ZephirTextBox eingefügt werden</param>
        private void newTextBox_Click(object sender, System.EventArgs e)
        {
            var newZephirTextBox = new ZephirTextBox();
            newZephirTextBox.ContextMenu = ControlCm;
            newZephirTextBox.Protected = this.isProtected;
            newZephirTextBox.Width = 150;
            newZephirTextBox.Height = 23;

            SetControlSettings(newZephirTextBox);

            if (FindForm() is ZephirBaseForm)
                newZephirTextBox.ContentChanged += ((ZephirBaseForm)FindForm()).DatensatzWurdeVerändert;

            // Stores the box's current MaxLength in aDynControlConfig, which LoadDynamicField
            // reads back with GetInt32.
            User.Current.Datenbankverbindung.nonquery("UPDATE DynSynapse SET aDynControlConfig='" + newZephirTextBox.MaxLength.ToString() + "' WHERE DynSynapseID=" + ((DynControlTag)newZephirTextBox.Tag).DynSynapseID.ToString());
        }

        private void newIntegerTextBox_Click(object sender, System.EventArgs e)
        {
            var newIntegerTextBox = new IntegerTextBox();
            newIntegerTextBox.ContextMenu = ControlCm;
            newIntegerTextBox.Protected = this.isProtected;
            newIntegerTextBox.Width = 150;
            newIntegerTextBox.Height = 23;

            SetControlSettings(newIntegerTextBox);

            if (FindForm() is ZephirBaseForm)
                newIntegerTextBox.ContentChanged += ((ZephirBaseForm)FindForm()).DatensatzWurdeVerändert;

            User.Current.Datenbankverbindung.nonquery("UPDATE DynSynapse SET aDynControlConfig='" + newIntegerTextBox.MaxLength.ToString() + "' WHERE DynSynapseID=" + ((DynControlTag)newIntegerTextBox.Tag).DynSynapseID.ToString());
        }

        private void newDecimalTextBox_Click(object sender, System.EventArgs e)
        {
            var newDecimalTextBox = new DecimalTextBox();
            newDecimalTextBox.ContextMenu = ControlCm;
            newDecimalTextBox.Protected = isProtected;
            newDecimalTextBox.Width = 150;
            newDecimalTextBox.Height = 23;

            // The bounds are parsed with the current culture's number format. MaxValue is then
            // stored in aDynControlConfig, and LoadDynamicField derives the display format from
            // its digits after the last comma.
            newDecimalTextBox.MaxValue = Convert.ToDecimal("9999999999999999,99");
            newDecimalTextBox.MinValue = Convert.ToDecimal("-9999999999999999,99");

            SetControlSettings(newDecimalTextBox);

            if (FindForm() is ZephirBaseForm)
                newDecimalTextBox.ContentChanged += ((ZephirBaseForm)FindForm()).DatensatzWurdeVerändert;

            User.Current.Datenbankverbindung.nonquery("UPDATE DynSynapse SET aDynControlConfig='" + newDecimalTextBox.MaxValue + "' WHERE DynSynapseID=" + ((DynControlTag)newDecimalTextBox.Tag).DynSynapseID.ToString());
        }
        /// <summary>
        /// Date and time pickers store no configuration, and LoadDynamicField reads none for them.
        /// </summary>
        private void newZephirDatePicker_Click(object sender, EventArgs e)
        {
            var newZephirDatePicker = new DynDatePicker();
            newZephirDatePicker.ContextMenu = ControlCm;
            newZephirDatePicker.Protected = this.isProtected;
            newZephirDatePicker.Width = 90;
            newZephirDatePicker.Height = 22;

            SetControlSettings(newZephirDatePicker);

            if (FindForm() is ZephirBaseForm)
                newZephirDatePicker.ContentChanged += ((ZephirBaseForm)FindForm()).DatensatzWurdeVerändert;
        }
        private void newZephirTimePicker_Click(object sender, EventArgs e)
        {
            var newZephirTimePicker = new ZephirTimePicker();
            newZephirTimePicker.ContextMenu = ControlCm;
            newZephirTimePicker.Protected = this.isProtected;
            newZephirTimePicker.Width = 60;
            newZephirTimePicker.Height = 21;

            SetControlSettings(newZephirTimePicker);

            if (FindForm() is ZephirBaseForm)
                newZephirTimePicker.ContentChanged += ((ZephirBaseForm)FindForm()).DatensatzWurdeVerändert;
        }
        private void newZephirRichTextBox_Click(object sender, EventArgs e)
        {
            var newZephirRichTextBox = new ZephirRichTextBox();
            // Unlike the other types, the rich text box keeps its own context menu and gets
            // ControlCm's items merged into it through MergeMenu. It is also not hooked to
            // ContentChanged.
            newZephirRichTextBox.ContextMenu.MergeMenu(ControlCm);
            newZephirRichTextBox.Protected = this.isProtected;
            newZephirRichTextBox.Text = Sprachtools.Translate("");
            newZephirRichTextBox.Width = 100;
            newZephirRichTextBox.Height = 100;

            SetControlSettings(newZephirRichTextBox);
        }
        /// <summary>
        /// neuer, dynamischer Steuerelement wird im Dynamischen Feld eingefügt
        /// </summary>
        /// <param name="sender">MenuItem des dynamischen Steuerelements</param>
        private void newDynControl_Click(object sender, EventArgs e)
        {
            // The clicked item carries the DLL base name in Text and its folder, ending in a
            // backslash, in Path. The type loaded is Text.Text, so "Chart" in folder F loads type
            // Chart.Chart from F plus "Chart.dll".
            var myIc = (MenuItemIc)sender;


            object mySteuerelement = null;

            try
            {
                mySteuerelement = WindowsControlLibrary.Interfaces.ObjectSupport.LoadDLLFromPathWithoutAppDomain(myIc.Path + myIc.Text + ".dll", myIc.Text + "." + myIc.Text);
            }
            catch (Exception Exp)
            {
                ZephirEvents.Notification(Exp);
            }
            if (mySteuerelement != null)
            {
                try
                {
                    if (!(mySteuerelement is Control))
                    {
                        throw new InvalidCastException(Sprachtools.Translate("Das Objekt \"{0}\" konnte nicht geladen werden\r\nda es kein Steuerelement ist.", myIc.Text));
                    }

                    if (!(mySteuerelement is UserControl))
                    {
                        throw new InvalidCastException(Sprachtools.Translate("Das Objekt \"{0}\" konnte nicht geladen werden\r\nda es ist nicht vom Typ \"UserControl\" ist.", myIc.Text));
                    }

                    if (!(mySteuerelement is IUserControl))
                    {
                        throw new InvalidCastException(Sprachtools.Translate("Das Steuerelement \"{0}\" konnte nicht geladen werden\r\nda es das Interface \"IUserControl\" nicht implementiert.", myIc.Text));
                    }

                    var myNewControl = (Control)mySteuerelement;
                    // Plugins that support protection take on the field's current state.
                    if (mySteuerelement is IProtectableControl)
                    {
                        ((IProtectableControl)mySteuerelement).Protected = this.isProtected;
                    }
                    // Added before insertion, because this list is what RecordChanged and
                    // SaveRecord iterate.
                    userControls.Add(mySteuerelement);

                    SetControlSettings(myNewControl);
                    // A control whose insert failed is disposed there and leaves the list again.
                    if (myNewControl.IsDisposed)
                    {
                        userControls.Remove(mySteuerelement);
                        return;
                    }
                    // Stores the folder so that LoadDynamicField can rebuild the file name from
                    // aPfad and aTyp. aTyp holds the control's type Name, so reloading finds the
                    // DLL only when that Name matches the DLL base name.
                    User.Current.Datenbankverbindung.nonquery("UPDATE DynSynapse SET aPfad='" + EscapeSqlValue(myIc.Path) + "' WHERE DynSynapseID=" + ((DynControlTag)myNewControl.Tag).DynSynapseID);
                }
                catch (InvalidCastException InvExp)
                {
                    MessageBox.Show(InvExp.Message, Sprachtools.Translate("Laden der DLL fehlgeschlagen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Eine entsprechende Datei wurde gefunden es handelte sich jedoch nicht um ein gültiges Control"));
                }
            }
        }
        #endregion

        #region Änderungsmodus
        /// <summary>
        /// versetzt das DynamischeFeld in den Change-Mode, damit die Steuerelemente verschoben werden können.
        /// </summary>
        private void relocate_Click(object sender, System.EventArgs e)
        {
            // Move, resize and delete modes are mutually exclusive. Each handler first switches
            // the other two modes off and restores their items at indices 3 and 5, then toggles
            // its own mode and swaps BoxMi3 at index 2 for an item with the matching caption.
            resize = false;
            BoxCm.MenuItems.Remove(BoxMi5);
            BoxMi5 = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Größe ändern"), new System.EventHandler(this.resize_Click));
            BoxCm.MenuItems.Add(3, BoxMi5);

            dispose = false;
            BoxCm.MenuItems.Remove(BoxMi7);
            BoxMi7 = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Elemente löschen"), new System.EventHandler(this.delete_Click));
            BoxCm.MenuItems.Add(5, BoxMi7);

            if (!relocate)
            {
                relocate = true;
                BoxCm.MenuItems.Remove(BoxMi3);
                BoxMi3 = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Elemente verschieben beenden"), new System.EventHandler(this.relocate_Click));
                BoxCm.MenuItems.Add(2, BoxMi3);
                // The blue colour and the mode caption show that dragging is active; leaving the
                // mode resets the caption.
                this.ForeColor = Color.Blue;
                this.Text = Sprachtools.Translate("Elemente verschieben");
            }
            else
            {
                relocate = false;
                BoxCm.MenuItems.Remove(BoxMi3);
                BoxMi3 = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Elemente verschieben"), new System.EventHandler(this.relocate_Click));
                BoxCm.MenuItems.Add(2, BoxMi3);
                this.Text = Sprachtools.Translate("");
            }
        }
        /// <summary>
        /// versetzt das DynamischeFeld in den Change-Mode, damit die Größe der Steuerelemente verändert werden kann.
        /// </summary>
        private void resize_Click(object sender, System.EventArgs e)
        {
            // Same pattern as relocate_Click, with BoxMi5 at index 3. While resize is on,
            // Mouse_Move sizes ordinary controls, and Mouse_Down moves the cursor to a
            // UserControl's lower right corner.
            relocate = false;
            BoxCm.MenuItems.Remove(BoxMi3);
            BoxMi3 = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Elemente verschieben"), new System.EventHandler(this.relocate_Click));
            BoxCm.MenuItems.Add(2, BoxMi3);

            dispose = false;
            BoxCm.MenuItems.Remove(BoxMi7);
            BoxMi7 = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Elemente löschen"), new System.EventHandler(this.delete_Click));
            BoxCm.MenuItems.Add(5, BoxMi7);

            if (!resize)
            {
                resize = true;
                BoxCm.MenuItems.Remove(BoxMi5);
                BoxMi5 = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Größe ändern beenden"), new System.EventHandler(this.resize_Click));
                BoxCm.MenuItems.Add(3, BoxMi5);

                this.ForeColor = Color.Blue;
                this.Text = Sprachtools.Translate("Größe ändern");
            }
            else
            {
                resize = false;
                BoxCm.MenuItems.Remove(BoxMi5);
                BoxMi5 = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Größe ändern"), new System.EventHandler(this.resize_Click));
                BoxCm.MenuItems.Add(3, BoxMi5);
                this.Text = Sprachtools.Translate("");
            }
        }
        /// <summary>
        /// ändert den Text eines Steuerelements im DynamischenFeld
        /// </summary>
        private void rename_Click(object sender, EventArgs e)
        {
            // The clicked item's context menu gives SourceControl, the control on which the shared
            // menu was opened.
            MenuItem mi = (MenuItem)sender;
            ContextMenu cm = mi.GetContextMenu();
            Control mySourceControl = cm.SourceControl;

            renameControl(mySourceControl);
        }
        private void renameControl(Control mySourceControl)
        {
            // The dialog starts with the control's text and is owned by the form. An empty result
            // leaves the text, the size and the stored row untouched.
            using (var dialog = new ControlDialog(mySourceControl.Text))
            {
                var f = this.FindForm();
                f.AddOwnedForm(dialog);
                dialog.ShowDialog();
                if (dialog.getTextBox() == "")
                    return;
                mySourceControl.Text = dialog.getTextBox();
            }

            using (Graphics gr = this.CreateGraphics())
            using (StringFormat myStringFormat = StringFormat.GenericDefault)
            {
                // The width follows the measured text: labels get 2 extra pixels and a height of
                // 16, other controls 20 extra pixels and a height of 23. Text measuring 60.4
                // pixels gives a label width of 62 or a button width of 80. The position is then
                // clamped like a new control's, and the row is updated.
                SizeF mySizeF = gr.MeasureString(mySourceControl.Text, mySourceControl.Font, -1, myStringFormat);
                if (mySourceControl is System.Windows.Forms.Label)
                {
                    mySourceControl.Width = (int)mySizeF.Width + 2;
                    mySourceControl.Height = 16;
                }
                else
                {
                    mySourceControl.Width = (int)mySizeF.Width + 20;
                    mySourceControl.Height = 23;
                }

                if (mySourceControl.Top > this.Height - mySourceControl.Height)
                    mySourceControl.Top = this.Height - mySourceControl.Height - 5;
                if (mySourceControl.Top < 20)
                    mySourceControl.Top = 20;
                if (mySourceControl.Left > this.Width - mySourceControl.Width - 5)
                    mySourceControl.Left = this.Width - mySourceControl.Width - 5;
                if (mySourceControl.Left < 5)
                    mySourceControl.Left = 5;

                updateDynSyn(mySourceControl);
            }
        }
        /// <summary>
        /// Element aus dem DynamischenFeld löschen.
        /// </summary>
        private void delete_Click(object sender, System.EventArgs e)
        {
            // Switches move and resize off like the other mode handlers, then toggles delete mode
            // with BoxMi7 at index 5. While delete mode is on, releasing the left button inside a
            // control deletes it in Mouse_Up.
            relocate = false;
            BoxCm.MenuItems.Remove(BoxMi3);
            BoxMi3 = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Elemente verschieben"), new System.EventHandler(this.relocate_Click));
            BoxCm.MenuItems.Add(2, BoxMi3);

            resize = false;
            BoxCm.MenuItems.Remove(BoxMi5);
            BoxMi5 = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Größe ändern"), new System.EventHandler(this.resize_Click));
            BoxCm.MenuItems.Add(3, BoxMi5);

            if (!dispose)
            {
                dispose = true;
                BoxCm.MenuItems.Remove(BoxMi7);
                BoxMi7 = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Elemente löschen beenden"), new System.EventHandler(this.delete_Click));
                BoxCm.MenuItems.Add(5, BoxMi7);
                this.Text = Sprachtools.Translate("Elemente löschen");
                this.ForeColor = Color.Red;
            }
            else
            {
                dispose = false;
                BoxCm.MenuItems.Remove(BoxMi7);
                BoxMi7 = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Elemente löschen"), new System.EventHandler(this.delete_Click));
                BoxCm.MenuItems.Add(5, BoxMi7);
                this.Text = Sprachtools.Translate("");
                this.ForeColor = Color.Blue;
            }
        }
        #endregion
        #region Mouse-Events auf Steuerelement im DynamischenFeld
        /// <summary>
        /// Mausknopf auf einem Steuerelement im DynamischenFeld gedrückt
        /// </summary>
        private void Mouse_Down(object sender, MouseEventArgs e)
        {
            // Only the left button sets mousepress, and Mouse_Up clears it, so Mouse_Move drags or
            // sizes only during a left-button press.
            if (e.Button == MouseButtons.Left)
            {
                mousepress = true;
            }
            Control myControl = (Control)sender;
            // UserControls are not sized by dragging. In resize mode the cursor is only moved to
            // their lower right corner, converted to screen coordinates.
            if (resize && myControl != null && myControl is UserControl)
            {
                Cursor.Position = this.PointToScreen(new Point(myControl.Left + myControl.Width, myControl.Top + myControl.Height));
            }
        }
        /// <summary>
        /// Maus wurde auf einem Steuerelement im DynamischenFeld verschoben
        /// </summary>
        private void Mouse_Move(object sender, MouseEventArgs e)
        {
            Control myControl = (Control)sender;

            // Move mode takes precedence. In resize mode UserControls are skipped, matching
            // Mouse_Down.
            if (relocate && mousepress)
            {
                relocate_Control(myControl);
            }
            else if (resize && mousepress)
            {
                if (myControl != null && !(myControl is UserControl))
                    resize_Control(myControl);
            }
        }
        /// <summary>
        /// Mausknopf wurde auf einem Steuerelement im DynamischenFeld losgelassen
        /// </summary>
        private void Mouse_Up(object sender, MouseEventArgs e)
        {
            // save is true only when the release point, in the control's own coordinates, lies
            // within its bounds, so dragging off a control cancels a delete or a button click.
            // Releasing at (-3, 5), for example, gives false.
            Control myControl = (Control)sender;
            if (e.Button == MouseButtons.Left)
            {
                mousepress = false;
                bool save = false;
                if (e.X >= 0 && e.X <= myControl.Width && e.Y >= 0 && e.Y <= myControl.Height)
                {
                    save = true;
                }
                try
                {
                    // Deleting first unhooks change tracking and drops the control from
                    // userControls if it is a plugin; delDynSyn then removes its row and disposes
                    // it. Any failure is reported with a hint to use the customizing menu instead.
                    if (dispose)
                    {
                        if (save)
                        {
                            if (FindForm() is ZephirBaseForm)
                                ((ZephirBaseForm)FindForm()).ChangedHandlerDeinstallieren(myControl);

                            userControls.Remove(myControl);
                            delDynSyn(myControl);
                        }
                    }
                }
                catch (Exception)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Das Element konnte nicht gelöscht werden. Bitte versuchen Sie es über das Customizing-Menü."));
                }

                // Outside all modes, a click released on a button runs its synapse, and the early
                // return skips the code below.
                if (!relocate && !resize && !dispose)
                {
                    if (save && myControl is ZephirButton)
                    {
                        StartDLL(myControl);
                        return;
                    }
                }

                // After a drag the control is clamped into the field with the same margins as new
                // controls, and its new position is saved.
                if (relocate)
                {
                    if (myControl.Left < 5)
                        myControl.Left = 5;
                    if (myControl.Left > this.Width - myControl.Width - 5)
                        myControl.Left = this.Width - myControl.Width - 5;
                    if (myControl.Top > this.Height - myControl.Height - 5)
                        myControl.Top = this.Height - myControl.Height - 5;
                    if (myControl.Top < 20)
                        myControl.Top = 20;
                    updateDynSyn(myControl);
                }
                else if (resize && !(myControl is UserControl))
                {
                    // Minimum sizes are a width of 30 for ComboBoxes and 20 for other controls,
                    // and a height of 20. The size may reach up to 5 pixels short of the field's
                    // right and bottom edges, and the result is saved.
                    if (myControl is ComboBox && myControl.Width < 30)
                        myControl.Width = 30;
                    else if (myControl.Width < 20)
                        myControl.Width = 20;
                    if (myControl.Width > this.Width - myControl.Left - 5)
                        myControl.Width = this.Width - myControl.Left - 5;
                    if (myControl.Height < 20)
                        myControl.Height = 20;
                    if (myControl.Height > this.Height - myControl.Top - 5)
                        myControl.Height = this.Height - myControl.Top - 5;
                    updateDynSyn(myControl);
                }
            }
        }
        /// <summary>
        /// positioniert das Steuerelement um.
        /// </summary>
        /// <param name="mySteuerelement">Steuerelement, das umpositioniert werden soll</param>
        private void relocate_Control(Control mySteuerelement)
        {
            // The control's centre follows the cursor; clamping waits until Mouse_Up.
            helppoint = this.PointToClient(Cursor.Position);
            mySteuerelement.Left = helppoint.X - mySteuerelement.Width / 2;
            mySteuerelement.Top = helppoint.Y - mySteuerelement.Height / 2;
        }

        /// <summary>
        /// ändert die Größe des Steuerelements.
        /// </summary>
        /// <param name="mySteuerelement">Steuerelement, dessen Größe geändert werden soll</param>
        private void resize_Control(Control mySteuerelement)
        {
            // Width and height become the distance from the control's top left corner to the
            // cursor, so its lower right corner follows the cursor. Limits are applied later in
            // Mouse_Up.
            helppoint = this.PointToClient(Cursor.Position);
            int temp = mySteuerelement.Width;
            mySteuerelement.Width = helppoint.X - mySteuerelement.Left;
            mySteuerelement.Height = helppoint.Y - mySteuerelement.Top;
            // Narrowing a ComboBox triggers a full redraw of the field.
            if (mySteuerelement is ComboBox && mySteuerelement.Width < temp)
                this.Refresh();
        }
        #endregion
        /// <summary>
        /// Method für die individuelle Schriftartanpassung eines Steuerelements im dynamischen Feld.
        /// </summary>
        /// <param name="sender">Event des MenuItems das geklickt wurde.</param>
        /// <param name="e">Eventargument.</param>
        private void refont_Click(object sender, EventArgs e)
        {
            // The font dialog starts with the control's font, and its Font is applied once the
            // dialog closes.
            MenuItem mi = (MenuItem)sender;
            ContextMenu cm = mi.GetContextMenu();
            Control mySourceControl = cm.SourceControl;

            using (var dialog = new FontDialog
            {
                Font = mySourceControl.Font
            })
            {
                dialog.ShowDialog();
                mySourceControl.Font = dialog.Font;
            }

            // Buttons and labels are resized to fit their text in the new font. Exact ZephirLabel
            // instances get 2 extra pixels of width, the others 20, and the height is the measured
            // text height but at least 23.
            if (mySourceControl is ZephirButton
                || mySourceControl is ZephirLabel)
            {
                using (var gr = this.CreateGraphics())
                using (StringFormat myStringFormat = StringFormat.GenericDefault)
                {
                    SizeF mySizeF = gr.MeasureString(mySourceControl.Text,
                        mySourceControl.Font, -1, myStringFormat);
                    if (mySourceControl.GetType() == typeof(ZephirLabel))
                    {
                        mySourceControl.Width = (int)mySizeF.Width + 2;
                    }
                    else
                    {
                        mySourceControl.Width = (int)mySizeF.Width + 20;
                    }
                    mySourceControl.Height = (int)mySizeF.Height;
                    if (mySourceControl.Height < 23)
                        mySourceControl.Height = 23;
                }
            }

            // All controls are then clamped into the field and saved, since the resize above can
            // push them past its edges.
            if (mySourceControl.Top > this.Height - mySourceControl.Height)
                mySourceControl.Top = this.Height - mySourceControl.Height - 5;
            if (mySourceControl.Top < 20)
                mySourceControl.Top = 20;
            if (mySourceControl.Left > this.Width - mySourceControl.Width - 5)
                mySourceControl.Left = this.Width - mySourceControl.Width - 5;
            if (mySourceControl.Left < 5)
                mySourceControl.Left = 5;

            updateDynSyn(mySourceControl);
        }

        /// <summary>
        /// Editiert ComboBox-Inhalte im DynamischenFeld
        /// </summary>
        /// <param name="sender">Event des aufrufenden MenuItems</param>
        /// <param name="e">Eventargument</param>
        private void editElementsInComboBox(object sender, EventArgs e)
        {
            // Only offered for combos without a data source; the cast expects the
            // DynEditableComboBox type this field creates.
            MenuItem mi = (MenuItem)sender;
            ContextMenu cm = mi.GetContextMenu();
            Control mySourceControl = cm.SourceControl;

            var TempCom = (DynEditableComboBox)mySourceControl;
            TempCom.ShowEditDialog();
        }

        /// <summary>
        /// Methode für individuelle Farbanpassung der Steuerelemente im DynamischenFeld.
        /// </summary>
        /// <param name="sender">Event des MenuItems das geklickt wurde</param>
        /// <param name="e">Eventargument</param>
        private void repaint_Click(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            ContextMenu cm = mi.GetContextMenu();
            Control mySourceControl = cm.SourceControl;

            using (var colordlg = new ColorDialog())
            {

                // Only ControlMi3, the font colour item, opens the colour dialog; the row is
                // updated in any case.
                if (mi == ControlMi3)
                {
                    colordlg.Color = mySourceControl.ForeColor;
                    colordlg.ShowDialog();
                    mySourceControl.ForeColor = colordlg.Color;
                }
            }
            updateDynSyn(mySourceControl);
        }
        /// <summary>
        /// Setzt die Farbe wieder auf die Standardeinstellung.
        /// </summary>
        /// <param name="sender">Event des MenuItems das geklickt wurde</param>
        /// <param name="e">Eventargument</param>
        private void restorecolor_Click(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            ContextMenu cm = mi.GetContextMenu();
            Control mySourceControl = cm.SourceControl;
            // The defaults are SystemColors, which ConvertColor stores as "SC:" names, so after
            // reloading the colours follow the system scheme.
            setDefaultControlColor(mySourceControl);
            updateDynSyn(mySourceControl);
        }

        private void setDefaultControlColor(Control myControl)
        {
            // Input controls use the window colours and everything else the control colours, both
            // for new controls and for colour resets.
            if (myControl is ZephirTextBox
            || myControl is IntegerTextBox
            || myControl is DecimalTextBox
            || myControl is ZephirRichTextBox
            || myControl is DynEditableComboBox
)
            {
                myControl.ForeColor = SystemColors.WindowText;
                myControl.BackColor = SystemColors.Window;
            }
            else
            {
                myControl.ForeColor = SystemColors.ControlText;
                myControl.BackColor = SystemColors.Control;
            }
        }
        /// <summary>
        /// Startet ein dynamisches Control im dynamischen Feld
        /// </summary>
        /// <param name="sender">Zu startendes Steurelement</param>
        private void StartDLL(object sender)
        {
            // Overload for callers that hold an object; the cast throws for anything that is not a
            // Control.
            var TempCon = (Control)sender;
            StartDLL(TempCon);
        }
        private void StartDLL(Control TempCon)
        {
            // A control without a tag, or with a negative ID, is rejected with a notification.
            if (TempCon.Tag == null || ((DynControlTag)TempCon.Tag).DynSynapseID < 0)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Das Element ist ungültig"));
                return;
            }
            // A synapse runs only when both DLL and class are set and the synapse is enabled.
            // DynContentSource is the DLL path and DynContentDestination the class name. The
            // loaded object must implement ISynapse and receives the form's current record. Load,
            // cast and execution errors become notifications.
            if (((DynControlTag)TempCon.Tag).DynContentDestination.Length > 0
                && ((DynControlTag)TempCon.Tag).DynContentSource.Length > 0
                && ((DynControlTag)TempCon.Tag).SynapseEnabled)
            {
                string DLL = ((DynControlTag)TempCon.Tag).DynContentSource;
                string Class = ((DynControlTag)TempCon.Tag).DynContentDestination;
                ISynapse mySynapse = null;
                try
                {
                    mySynapse = (ISynapse)ObjectSupport.LoadDLLFromPathWithoutAppDomain(DLL, Class);
                    mySynapse.Execute(((IBaseForm)FindForm()).Record);
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(ex);
                }
            }
        }
        #endregion
        #region Datenbankzugriffe
        /// <summary>
        /// maskiert einen Wert für die Verwendung in einem SQL-Zeichenkettenliteral
        /// </summary>
        /// <param name="value">Wert, der maskiert werden soll</param>
        /// <returns>maskierter Wert</returns>
        private static string EscapeSqlValue(string value)
        {
            // Null is returned unchanged. Backslashes are doubled, then single quotes, so a\b
            // becomes a\\b and O'Neil becomes O''Neil inside a quoted SQL literal.
            if (value == null)
                return value;
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// konvertiert einen Farbe in einen String
        /// </summary>
        /// <param name="color">Farbe, die zugewiesen werden soll</param>
        /// <returns>Zeichenkette mit den den Farbeinstellungen</returns>
        private string ConvertColor(Color color)
        {
            // Inverse of getColor: system colours become "SC:" followed by their name, and all
            // others "0x" followed by eight hex ARGB digits, so Color.Red becomes "0xFFFF0000".
            if (color.IsSystemColor)
                return "SC:" + color.Name;

            return ("0x" + color.ToArgb().ToString("X8"));
        }

        /// <summary>
        /// fügt DynamischesSteuerelement-Elemente in die Datenbanktabelle
        /// </summary>
        /// <param name="myControl">Steuerelement, das eingefügt werden soll</param>
        private int insertDynSyn(Control myControl)
        {
            // Writes the new row and its first update in one transaction. The keys are the same
            // tab page text, form type name and module name that LoadDynamicField queries. The
            // type name, position, size, font and colours are stored, while source, destination
            // and config start empty.
            try
            {
                dbConn.BeginTransaction();

                Control myControl2 = this.Parent;
                string strTmp = "";
                while (!(myControl2 is Form))
                {
                    if (myControl2 is TabPage)
                    {
                        strTmp = myControl2.Text;
                        break;
                    }
                    myControl2 = myControl2.Parent;
                }
                string myForm = "";
                string myModul = "";
                Form aForm = this.FindForm();
                myForm = aForm.GetType().Name;
                myModul = aForm.GetType().Module.ToString().Substring(0, aForm.GetType().Module.ToString().LastIndexOf("."));

                // Font string of six "@@@"-separated parts that getFont splits back apart, such as
                // "Arial@@@9@@@False@@@False@@@False@@@False".
                string strTemp = myControl.Font.Name + separator + myControl.Font.Size.ToString() + separator + myControl.Font.Bold.ToString()
                            + separator + myControl.Font.Italic.ToString() + separator + myControl.Font.Underline.ToString()
                            + separator + myControl.Font.Strikeout.ToString();



                // The returned value is used as the new row's DynSynapseID. The caption is stored
                // only for controls whose exact type is Button, ZephirButton, ZephirLabel or
                // ZephirCheckBox; other controls get an empty one. Without a tabControl the GUID
                // column is empty.
                int i = dbConn.InsertValues_ID("DynSynapse",
                    new Parameter("aTabControlGuid", tabControl != null ? tabControl.ControlGuid.ToString() : ""),
                    new Parameter("aBeschriftung",
                        (myControl.GetType() == typeof(Button) || myControl.GetType() == typeof(ZephirButton) || myControl.GetType() == typeof(ZephirLabel) || myControl.GetType() == typeof(ZephirCheckBox)) ? myControl.Text : ""),
                    new Parameter("links", myControl.Left),
                    new Parameter("oben", myControl.Top),
                    new Parameter("aTyp", myControl.GetType().Name),
                    new Parameter("aName", myControl.Name),
                    new Parameter("aModul", myModul),
                    new Parameter("aFormular", myForm),
                    new Parameter("aKartei", strTmp),
                    new Parameter("aDynControlModul", ""),
                    new Parameter("aDynControlPK", ""),
                    new Parameter("aDynControlDestination", ""),
                    new Parameter("aDynControlSource", ""),
                    new Parameter("aDynControlConfig", ""),
                    new Parameter("aBeschreibung", ""),
                    new Parameter("horizontal", myControl.Width),
                    new Parameter("vertikal", myControl.Height),
                    new Parameter("aSchriftart", strTemp),
                    new Parameter("aARGBSchrift", ConvertColor(myControl.ForeColor)),
                    new Parameter("aARGBHintergrund", ConvertColor(myControl.BackColor)));

                // The name combines type and ID, such as "ZephirTextBox42", and the update writes
                // it back to the row before the commit.
                myControl.Name = myControl.GetType().Name + i;
                ((DynControlTag)myControl.Tag).DynSynapseID = i;

                updateDynSyn(myControl);


                dbConn.Commit();
                return i;
            }
            catch (Exception)
            {
                // Any failure rolls back the insert, reports it and returns -1, which makes
                // SetControlSettings(Control) dispose the control.
                dbConn.Rollback();
                ZephirEvents.Notification(Sprachtools.Translate("Das Element konnte nicht gespeichert werden"));
                return -1;
            }
        }
        /// <summary>
        /// aktualisiert DynamischesSteuerelement-Elemente in der Datenbanktabelle
        /// </summary>
        /// <param name="myControl">Sterueelement, das aktualisiert werden soll</param>
        private void updateDynSyn(Control myControl)
        {
            // Rewrites caption, position, name, size, font and colours for the row whose ID the
            // Tag holds; type, source, destination and config stay unchanged. As in insertDynSyn,
            // the caption is kept only for the four exact types listed there.
            string strTemp = myControl.Font.Name + separator + myControl.Font.Size.ToString() + separator + myControl.Font.Bold.ToString()
                             + separator + myControl.Font.Italic.ToString() + separator + myControl.Font.Underline.ToString()
                            + separator + myControl.Font.Strikeout.ToString();

            dbConn.UpdateValues("DynSynapse", "DynSynapseID = " + ((DynControlTag)myControl.Tag).DynSynapseID.ToString(),
                new Parameter("aBeschriftung", (myControl.GetType() == typeof(Button) || myControl.GetType() == typeof(ZephirButton) || myControl.GetType() == typeof(ZephirLabel) || myControl.GetType() == typeof(ZephirCheckBox)) ? myControl.Text : ""),
                new Parameter("links", myControl.Left),
                new Parameter("oben", myControl.Top),
                new Parameter("aName", myControl.Name),
                new Parameter("horizontal", myControl.Width),
                new Parameter("vertikal", myControl.Height),
                new Parameter("aSchriftart", strTemp),
                new Parameter("aARGBSchrift", ConvertColor(myControl.ForeColor)),
                new Parameter("aARGBHintergrund", ConvertColor(myControl.BackColor)));
        }
        /// <summary>
        /// löscht DynamischesSteuerelement-Elemente in der Datenbanktabelle
        /// </summary>
        /// <param name="myControl">Sterueelement, das gelöscht werden soll</param>
        private void delDynSyn(Control myControl)
        {
            // Deletes the control's row and, for ComboBoxes, also its item rows in
            // DynSynapseComboBox. Disposing then removes the control from the field.
            dbConn.DeleteRow("DynSynapse", "DynSynapseID = " + ((DynControlTag)myControl.Tag).DynSynapseID.ToString());
            if (myControl is ComboBox)
                User.Current.Datenbankverbindung.nonquery("DELETE FROM DynSynapseComboBox WHERE ComboBoxID=" + ((DynControlTag)myControl.Tag).DynSynapseID.ToString());
            myControl.Dispose();
        }
        #endregion
        #region IDynamicField Member
        /// <summary>
        /// Setzt das aktuelle Objekt und startet die automatisch zu aktivierenden Steuerelemente
        /// </summary>
        /// <param name="obj"></param>
        public void setAktuellesObjekt(Object obj)
        {
            // Stores the object, then runs every control whose row for this form and tab page has
            // aAktivierung 'Automatisch'. For each such row, all child controls are scanned and
            // those with the row's ID go to StartDLL. StartDLL runs a synapse only if the tag has
            // DLL, class and the enabled flag set. Each child's Tag is cast to DynControlTag.
            this.aktobj = obj;
            var myForm = this.FindForm();
            Control myCon = this.Parent;
            string strTmp = "";
            while (!(myCon is Form))
            {
                if (myCon is TabPage)
                {
                    strTmp = myCon.Text;
                    break;
                }
                myCon = myCon.Parent;
            }

            string strSQL = "SELECT * FROM DynSynapse where aModul = '" +
                EscapeSqlValue(myForm.GetType().Module.ToString().Substring(0, myForm.GetType().Module.ToString().LastIndexOf(".")))
                + "' and aFormular = '" + EscapeSqlValue(myForm.GetType().Name) + "' and aKartei = '" + EscapeSqlValue(strTmp) +
                "' and aAktivierung = 'Automatisch'";
            var zdt = new ZephirDataTable(User.Current.Datenbankverbindung, strSQL);

            while (!zdt.EOF)
            {
                foreach (Control myControl in Controls)
                {
                    if (((DynControlTag)myControl.Tag).DynSynapseID == zdt.GetInt32("dynSynapseID"))
                        StartDLL(myControl);
                }
                zdt.Next();
            }
        }
        #endregion
        #region MenuItemIc
        /// <summary>
        /// Rekursives Laden aller vom Benutzer anpassbaren Steuerelemente aus dem DynamischenFeld heraus
        /// </summary>
        /// <param name="path">Pfad</param>
        /// <param name="mi">MenuItem</param>
        private void SucheUnterordner(string path, System.Windows.Forms.MenuItem mi)
        {
            // Builds one submenu per subfolder, named after it. The recursion first fills it with
            // the submenus of its own subfolders, then one MenuItemIc is added per DLL in the
            // folder. A submenu is attached only if it has items, so folders with no DLLs anywhere
            // below them stay hidden.
            foreach (String item in System.IO.Directory.GetDirectories(path, "*"))
            {
                System.Windows.Forms.MenuItem mi1 = new System.Windows.Forms.MenuItem(item.Substring(item.LastIndexOf("\\") + 1));
                SucheUnterordner(item, mi1);
                foreach (String file in System.IO.Directory.GetFiles(item, "*.dll"))
                {
                    string filename = file;
                    // Cuts out the base name between the last backslash and the last dot:
                    // "...\Sub\Chart.dll" gives "Chart". That name is the item text and is later
                    // used as both the DLL name and the type name.
                    filename = filename.Substring(filename.LastIndexOf("\\") + 1, filename.LastIndexOf(".") - filename.LastIndexOf("\\") - 1);
                    MenuItemIc myIc = new MenuItemIc(filename, item + "\\", new System.EventHandler(newDynControl_Click));
                    mi1.MenuItems.Add(myIc);
                }
                if (mi1.MenuItems.Count > 0)
                {
                    mi.MenuItems.Add(mi1);
                }
            }
        }
        /// <summary>
        /// Menu item that carries the folder, with a trailing backslash, of the DLL named by its
        /// Text; newDynControl_Click reads both.
        /// </summary>
        private class MenuItemIc : System.Windows.Forms.MenuItem
        {
            public string Path;

            public MenuItemIc(string text, string path, System.EventHandler eventHandler)
                : base(text, eventHandler)
            {
                this.Path = path;
            }
        }
        #endregion
        /// <summary>
        /// Aktuelle Control-DLLs laden
        /// </summary>
        /// <param name="mi">MenuItem</param>
        private void LoadDllStrings(System.Windows.Forms.MenuItem mi)
        {
            // Fills the plugin submenu once: first the subfolder submenus, then the DLLs directly
            // in the plugin folder under the application start path. An empty result or a missing
            // folder adds a disabled hint item. The flag is set either way, so the folder is never
            // rechecked.
            if (dllStringsInitialized)
                return;

            if (System.IO.Directory.Exists(pfad))
            {
                this.SucheUnterordner(pfad, mi);

                foreach (string file in System.IO.Directory.GetFiles(pfad, "*.dll"))
                {
                    string filename = file;
                    filename = filename.Substring(filename.LastIndexOf("\\") + 1, filename.LastIndexOf(".") - filename.LastIndexOf("\\") - 1);
                    MenuItemIc myIc = new MenuItemIc(filename, pfad, new System.EventHandler(this.newDynControl_Click));
                    mi.MenuItems.Add(myIc);
                }
                if (mi.MenuItems.Count == 0)
                {
                    var item = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Keine Steuerelemente gefunden"));
                    item.Enabled = false;
                    mi.MenuItems.Add(item);
                }
            }
            else
            {
                var item = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Pfad nicht gefunden"));
                item.Enabled = false;
                mi.MenuItems.Add(item);
            }
            dllStringsInitialized = true;
        }
        /// <summary>
        /// True until the field first becomes visible.
        /// </summary>
        bool firsttime = true;
        /// <summary>
        /// Fehler schreiben
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // The first time the field becomes visible, a logged-in session is warned if
            // InitializeDynamicField was never called; the message names the field by its Text.
            // Later visibility changes never warn.
            base.OnVisibleChanged(e);

            if (this.Visible)
            {
                if (!initialized && firsttime && User.Current != null)
                {
                    MessageBox.Show(Sprachtools.Translate("Das Element {0} wurde nicht initialisiert. Bitte wenden sie sich an EXAMPLESOFT.", this.Text));
                }
                firsttime = false;
            }
        }

        /// <summary>
        /// Read-only view of initialized.
        /// </summary>
        public bool isInitialized
        {
            get { return initialized; }
        }


        #region IProtectableControl Member

        public bool Protected
        {
            get
            {
                return this.isProtected;
            }
            set
            {
                // The value is kept for controls added later and is pushed to every direct child
                // that implements IProtectableControl; other children are left as they are.
                this.isProtected = value;
                foreach (Control myCon in Controls)
                {
                    if (myCon is IProtectableControl)
                    {
                        ((IProtectableControl)myCon).Protected = value;
                    }
                }
            }
        }

        #endregion

        #region Control Linking
        /// <summary>
        /// Forwards the new record to each plugin control in userControls. The first exception ends
        /// the loop, so later plugins are not notified, and it is shown as a warning naming its
        /// source.
        /// </summary>
        public void RecordChanged(object record)
        {
            try
            {
                foreach (IUserControl uc in this.userControls)
                {
                    uc.RecordChanged(record);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Sprachtools.Translate("Das individuelle Steuerelement \"{0}\" hat einen Fehler veruhrsacht:\r\n\r\n{1}", ex.Source, ex.Message), ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens the configuration dialog for the control on which the shared menu was opened.
        /// </summary>
        public void dynControlConfiguration(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            ContextMenu cm = mi.GetContextMenu();
            Control mySourceControl = cm.SourceControl;
            using (var dcDlg = new DynControlConfigDialog(mySourceControl))
            {
                dcDlg.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the synapse dialog on the button's tag, whose fields StartDLL reads.
        /// </summary>
        private void selectSynapse(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            ContextMenu cm = mi.GetContextMenu();
            Control mySourceControl = cm.SourceControl;
            using (var dcDlg = new DynControlContentSynapseDialog((DynControlTag)mySourceControl.Tag))
            {
                dcDlg.ShowDialog();
            }
        }

        /// <summary>
        /// Refused while the record has unsaved changes. The dialog picks the destination column;
        /// afterwards the column cache is marked stale, so ColumnExists rereads the table's
        /// columns.
        /// </summary>
        private void selectDynControlDestination(object sender, EventArgs e)
        {
            if (saveModifiedRecordBeforeColumnConfigMessage()) return;

            MenuItem mi = (MenuItem)sender;
            ContextMenu cm = mi.GetContextMenu();
            Control mySourceControl = cm.SourceControl;
            using (var dcDlg = new DynControlContentSelectDialog(false, (IBaseForm)this.FindForm(), this, mySourceControl, tableName))
            {
                dcDlg.ShowDialog();
                availableColumsChanged = true;
            }
        }

        /// <summary>
        /// Works like selectDynControlDestination but picks the source. Items of a
        /// DynEditableComboBox are then rebound. With a source, they are bound to it through
        /// aDynControlModul and aDynControlPK, read fresh from the row, without the add prompt.
        /// Otherwise they are bound to the control's own DynSynapseComboBox rows with the prompt.
        /// Fill errors become notifications.
        /// </summary>
        private void selectDynControlSource(object sender, EventArgs e)
        {
            if (saveModifiedRecordBeforeColumnConfigMessage()) return;

            MenuItem mi = (MenuItem)sender;
            ContextMenu cm = mi.GetContextMenu();
            Control mySourceControl = cm.SourceControl;
            using (var dcDlg = new DynControlContentSelectDialog(true, (IBaseForm)this.FindForm(), this, mySourceControl, tableName))
            {
                dcDlg.ShowDialog();
                availableColumsChanged = true;
                if (mySourceControl.GetType() == typeof(DynEditableComboBox))
                {
                    var myCom = (DynEditableComboBox)mySourceControl;
                    if (((DynControlTag)myCom.Tag).DynContentSource.Length > 0)
                    {
                        myCom.FragenObHinzufügen = false;
                        var zdtSrc = new ZephirDataTable(User.Current.Datenbankverbindung, "SELECT aDynControlModul, aDynControlPK FROM DynSynapse WHERE DynSynapseID=" + ((DynControlTag)myCom.Tag).DynSynapseID.ToString());
                        myCom.SetContent(this, "Elemente", User.Current.Datenbankverbindung, zdtSrc.GetString("aDynControlModul"), zdtSrc.GetString("aDynControlPK"), ((DynControlTag)myCom.Tag).DynContentSource);
                    }
                    else
                    {
                        myCom.FragenObHinzufügen = true;
                        myCom.SetContent("Elemente", User.Current.Datenbankverbindung, "DynSynapseComboBox", "ComboBoxID", ((DynControlTag)myCom.Tag).DynSynapseID.ToString(), "ID", "aContent", "WHERE ComboBoxID=" + ((DynControlTag)myCom.Tag).DynSynapseID.ToString());
                    }
                    try
                    {
                        myCom.FillComboBox();
                    }
                    catch (Exception ex)
                    {
                        ZephirEvents.Notification(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the column dialog for the whole table, is refused while the record has unsaved
        /// changes, and marks the column cache stale.
        /// </summary>
        public void configColumns(object sender, System.EventArgs e)
        {
            if (saveModifiedRecordBeforeColumnConfigMessage()) return;

            using (var dcDlg = new DynControlContentSelectDialog((IBaseForm)this.FindForm(), tableName, this))
            {
                dcDlg.ShowDialog();
            }
            availableColumsChanged = true;
        }

        /// <summary>
        /// Returns true, after an information box, when the form's record is an IDatensatz with
        /// Modified set, and callers then abort. Records of any other type never block.
        /// </summary>
        private bool saveModifiedRecordBeforeColumnConfigMessage()
        {
            if (((IBaseForm)FindForm()).Record is IDatensatz && ((IDatensatz)((IBaseForm)FindForm()).Record).Modified)
            {
                MessageBox.Show(Sprachtools.Translate("Vor dem Konfigurieren der Spalten muss der aktuelle Datensatz gespeichert werden."), Sprachtools.Translate("Modifizierter Datensatz"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Loads the record whose primary key equals id and copies each bound column into its
        /// control, skipping buttons. Date pickers and check boxes are set only for non-null
        /// values, and a null time clears the time picker's text. Other controls receive the column
        /// as text. Any failure outside the missing-column case ends loading with an error box.
        /// </summary>
        public void MaskenLaden(int id)
        {
            try
            {
                dbConn.EnableExceptions();
                using (var zimm = dbConn.getResultReaderEx("SELECT * FROM " + tableName + " WHERE " + tablePK + "=" + id.ToString()))
                {
                    while (zimm.Read())
                    {
                        foreach (Control myCon in this.Controls)
                        {
                            if (myCon.Tag.GetType() == typeof(DynControlTag) && !(myCon is ZephirButton))
                            {
                                string nameID = ((DynControlTag)myCon.Tag).DynContentDestination;

                                if (nameID.Length > 0)
                                {
                                    try
                                    {
                                        // ColumnExists uses the cached column list, which it loads
                                        // on first use or after a dialog has marked it stale.
                                        if (ColumnExists(((DynControlTag)myCon.Tag).DynContentDestination))
                                        {
                                            string myNamePk = ((DynControlTag)myCon.Tag).DynContentDestination;

                                            if (myCon is ZephirDatePicker)
                                            {
                                                if (myNamePk != null && zimm.GetString(myNamePk) != null)
                                                {
                                                    ((ZephirDatePicker)myCon).Value = zimm.GetDateTime(myNamePk);
                                                }
                                            }
                                            else if (myCon is ZephirTimePicker)
                                            {
                                                if (myNamePk != null)
                                                {
                                                    if (zimm.GetString(myNamePk) != null)
                                                    {
                                                        ((ZephirTimePicker)myCon).DateTime = zimm.GetDateTime(myNamePk);
                                                    }
                                                    else
                                                    {
                                                        ((ZephirTimePicker)myCon).Text = null;
                                                    }
                                                }
                                            }
                                            else if (myCon is ZephirCheckBox)
                                            {
                                                if (myNamePk != null && zimm.GetString(myNamePk) != null)
                                                {
                                                    ((ZephirCheckBox)myCon).Checked = zimm.GetBoolean(myNamePk);
                                                }
                                            }
                                            else if (myNamePk != null)
                                            {
                                                myCon.Text = zimm.GetString(myNamePk);
                                            }
                                            else
                                            {
                                                myCon.Text = Sprachtools.Translate("");
                                            }
                                        }
                                        else
                                        {
                                            // A missing column is signalled with this exception so
                                            // that the catch just below shows a message naming the
                                            // column without the custom prefix, then continues
                                            // with the next control.
                                            throw new MissingFieldException();
                                        }
                                    }
                                    catch (MissingFieldException)
                                    {
                                        MessageBox.Show(Sprachtools.Translate("Die Spalte \"{0}\" ist in dieser Tabelle nicht vorhanden!", ((DynControlTag)myCon.Tag).DynContentDestination.Substring(Base.CustomColumnPrefix.Length)), Sprachtools.Translate("Steuerelement {0}", ((DynControlTag)myCon.Tag).DynSynapseID.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Exp)
            {
                MessageBox.Show(Exp.Message, Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public bool SaveRecord()
        {
            // Copies each bound control's value into the form's Customizing object by destination
            // column, skipping columns the table lacks. Date pickers give ZephirValue, decimal
            // boxes Value, check boxes Checked, and all others Text.
            Base myBase = ((IBaseForm)FindForm()).Customizing;
            object myValue;
            foreach (Control myCon in this.Controls)
            {
                if (myCon.Tag.GetType() == typeof(DynControlTag))
                {
                    string nameID = ((DynControlTag)myCon.Tag).DynContentDestination;
                    if (nameID.Length > 0 && ColumnExists(((DynControlTag)myCon.Tag).DynContentDestination))
                    {
                        if (myCon is ZephirDatePicker) myValue = ((ZephirDatePicker)myCon).ZephirValue;
                        else if (myCon is DecimalTextBox) myValue = ((DecimalTextBox)myCon).Value;
                        else if (myCon is ZephirCheckBox) myValue = ((ZephirCheckBox)myCon).Checked;
                        else myValue = myCon.Text;

                        myBase.SetItemValue(nameID, myValue);
                    }
                }
            }

            // Each plugin then saves in turn, and the first one returning false makes the method
            // return false. An exception is shown and rethrown as a new Exception carrying its
            // source and message. The method returns true only when all plugins succeed.
            try
            {
                foreach (IUserControl uc in this.userControls)
                {
                    if (!uc.SaveRecord())
                        return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Sprachtools.Translate("Das individuelle Steuerelement \"{0}\" hat einen Fehler veruhrsacht:\r\n\r\n{1}", ex.Source, ex.Message), ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                throw new Exception(Sprachtools.Translate("{0}: {1}", ex.Source, ex.Message));
            }
            return true;
        }

        public bool ColumnExists(string columnName)
        {
            // The column names come from SHOW COLUMNS, one Field value per column, and stay cached
            // until availableColumsChanged is set again by a dialog or the public property.
            // ArrayList.Contains compares strings exactly, so a column "xName" does not match
            // "xname".
            if (availableColumsChanged)
            {
                availableColums.Clear();
                using (var rdrCol = User.Current.Datenbankverbindung.getResultReaderEx("SHOW COLUMNS FROM " + tableName))
                {
                    while (rdrCol.Read())
                    {
                        availableColums.Add(rdrCol.GetString("Field"));
                    }
                }
                this.availableColumsChanged = false;
            }
            return availableColums.Contains(columnName);
        }

        /// <summary>
        /// Zeigt an, ob die Spalten des Dynamischen-Steuerelementes bekannt sind.
        /// </summary>
        public bool AvailableColumsChanged
        {
            // Setting it to true makes ColumnExists reload the column list on its next call.
            get
            {
                return this.availableColumsChanged;
            }
            set
            {
                this.availableColumsChanged = value;
            }
        }
        #endregion
    }
}
