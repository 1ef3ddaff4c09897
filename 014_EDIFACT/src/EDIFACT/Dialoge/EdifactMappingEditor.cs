/*
 * Edits an EDIFACT mapping profile in a form with two trees. tlvEdifactStruktur shows the
 * segments, segment groups, composites and fields of a message or an interchange frame, and
 * tvDatenstruktur shows data objects whose IDs can be mapped onto leaf elements. The constructors
 * fill the profile fields (profilID, profilTyp, msgTyp, msgVersion, msgRelease, bearbeitungsTyp)
 * and then call InitTVEdifactstruktur, which builds the tree from parser XML through the recursive
 * addTlvItem, or builds a fixed frame through EdifactRahmenErzeugen; InitTVDatenstruktur fills the
 * data tree. Editing actions write marker strings such as #PS#id#PE# and #FS#function#FE# into the
 * Zuordnung column and set bearbeitet, which UpdateButtons uses to enable saving. ProfilSpeichern
 * turns the tree back into XML through SaveNodes, in the layout addTlvItem reads, and inserts a
 * new BLOB row or overwrites the row of profilID.
 */
using System;
using WindowsControlLibrary.Benutzerverwaltung;

namespace EDIFACT.Dialoge
{
    /// <summary>
    /// Form that plugs into the base form's hooks: Speichern, UpdateButtons, Neu, Bearbeiten,
    /// Kopieren, Löschen and the Datensatz property, which returns null here because the editor's
    /// state lives in the tree and in the profile fields, not in a record object.
    /// </summary>
    public class EdifactMappingEditor
        : WindowsControlLibrary.Base.ZephirBaseForm2
    {
        /// <summary>
        /// Konstruktor für den Funktionsbaum der Schnittstellenobjekte, wird im
        /// Nachrichtenmanager aufgerufen
        /// </summary>
        /// <param name="user"></param>
        public EdifactMappingEditor(User user)
            : base(user, CallaTia.LizenzTyp.Edifactdevelopeditor, "43")
        {
            // The user is stored before anything else, since later steps read this.user for
            // dialogs and for the database connection in SegmentStrukturLesen.
            this.user = user;

            // Must run before InitTVEdifactstruktur, which writes into the text boxes, the combo
            // box and the tree controls created here.
            InitializeComponent();

            // This constructor is the only one that sets HandBuchTyp.
            this.HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.EdifactMappingEditor;

            this.beleg = null;

            // profilID, profilTyp and profilName are still null at this point, so the header text
            // boxes stay empty and the message-only controls are hidden. bearbeitungsTyp still
            // holds the enum's default value, so which tree-building branch runs depends on how
            // that enum is ordered.
            this.InitTVEdifactstruktur();

            // Für die Windows-Datei!
            if (System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Eintragen?"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Eintragen"), System.Windows.Forms.MessageBoxButtons.YesNo)
                == System.Windows.Forms.DialogResult.Yes)
            {
                // Shown only when the user answers Yes; the directory dialog gets the user and a
                // fixed directory path and is disposed by the using block once it closes.
                using (EDIFACT.Tools.VerzeichnisseEintragenDialog d = new EDIFACT.Tools.VerzeichnisseEintragenDialog(this.user, @"C:\Dokumente und Einstellungen\benutzer\Eigene Dateien\dipl\Arbeit\Directories"))
                {
                    // Modal with this form as owner, so the editor cannot be used until the dialog
                    // is closed.
                    d.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Konstruktor für geladenes Profil
        /// </summary>
        /// <param name="user"></param>
        /// <param name="profilID"></param>
        /// <param name="profilTyp"></param>
        public EdifactMappingEditor(WindowsControlLibrary.Benutzerverwaltung.User user, string profilID, string profilTyp)
            : base(user, CallaTia.LizenzTyp.Edifactdevelopeditor, "43")
        {
            // Set before InitializeComponent, as in the other constructors, because the later
            // lookups need the user.
            this.user = user;
            InitializeComponent();

            this.profilID = profilID;
            this.profilTyp = profilTyp;
            // this.dbConn is not assigned in this constructor, so the name lookup uses whatever
            // connection the form already holds at this point.
            this.profilName = EdifactParser.GetProfilName(this.dbConn, profilID);
            // With the profil value, InitTVEdifactstruktur calls populateTreeview("profil",
            // profilID), which loads the saved profile XML by its ID instead of a message
            // definition.
            this.bearbeitungsTyp = EdifactEnums.Bearbeitungstyp.profil;

            // Only message profiles carry type, version and release; a frame profile leaves
            // msgTyp, msgVersion and msgRelease null.
            if (profilTyp.Equals("message"))
            {
                // The returned array is read by position: index 0 is the message type, 1 the
                // version, 2 the release and 3 the agency.
                string[] nachrichtenProfil = EdifactParser.GetNachrichtenInfo(this.dbConn, profilID);
                this.msgTyp = nachrichtenProfil[0];
                this.msgVersion = nachrichtenProfil[1];
                this.msgRelease = nachrichtenProfil[2];
                this.msgContrAgency = nachrichtenProfil[3]; // wird nicht verwendet
            }

            // The structure tree is built first; it fills the header boxes and loads the profile
            // XML.
            this.InitTVEdifactstruktur();
            // Builds the data-object tree from profilTyp and, for messages, from msgTyp plus
            // msgVersion and msgRelease, so those fields must already be set here.
            this.InitTVDatenstruktur();

            // Set last, so ProfilSpeichern later offers to overwrite the existing row identified
            // by profilID instead of asking only for a new name.
            this.geladenesProfil = true;
        }

        /// <summary>
        /// Konstruktor für neues Profil
        /// </summary>
        /// <param name="user"></param>
        /// <param name="bearbeitungsTyp"></param>
        public EdifactMappingEditor(WindowsControlLibrary.Benutzerverwaltung.User user, EdifactEnums.Bearbeitungstyp bearbeitungsTyp)
            : base(user, CallaTia.LizenzTyp.Edifactdevelopeditor, "43")
        {
            // Stored before InitializeComponent because the message-type dialog below needs the
            // user.
            this.user = user;
            InitializeComponent();

            // Decides below whether a message or a frame is created; any other Bearbeitungstyp
            // value matches no case and leaves both trees and the profile fields unfilled.
            this.bearbeitungsTyp = bearbeitungsTyp;

            // Entscheidung: Neue Nachricht oder Neuer Rahmen ?
            switch (bearbeitungsTyp)
            {
                // New message: the user picks type and version first, and the trees are built only
                // after confirming.
                case EdifactEnums.Bearbeitungstyp.nachricht:
                    {
                        this.profilTyp = "message";
                        this.profilName = "Neue_Nachricht";
                        // The ID "0" marks a profile that has no database row yet; it appears in
                        // tbProfilID and is never used for an update, because geladenesProfil
                        // stays false.
                        this.profilID = "0";

                        // The dialog is disposed after its values have been copied into the
                        // fields.
                        using (NachrichtenTypDialog dlg = new NachrichtenTypDialog(this.user))
                        {
                            if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                            {
                                this.msgTyp = dlg.NachrichtenTyp;
                                // The version string is split after its first character, for
                                // example "D96A" gives msgVersion "D" and msgRelease "96A". An
                                // empty version string makes Substring throw
                                // ArgumentOutOfRangeException.
                                this.msgVersion = dlg.NachrichtenVersion.Substring(0, 1);
                                this.msgRelease = dlg.NachrichtenVersion.Substring(1);
                                // The agency is fixed to "UN" for new messages; the profile
                                // constructor reads it from the database instead.
                                this.msgContrAgency = "UN";

                                // Both trees are built only on OK; on cancel the form's
                                // DialogResult is set to Cancel and the trees stay empty.
                                this.InitTVEdifactstruktur();
                                this.InitTVDatenstruktur();
                            }
                            else
                                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                        }
                        break;
                    }

                // New frame: no dialog is needed, and msgTyp, msgVersion and msgRelease stay null.
                case EdifactEnums.Bearbeitungstyp.rahmen:
                    {
                        // profilTyp "rahmen" makes InitTVDatenstruktur, NeueFunktionEinfügen and
                        // ProfilSpeichern take their frame branches.
                        this.profilTyp = "rahmen";
                        this.profilName = "Neuer_Rahmen";
                        this.profilID = "0";

                        // In the rahmen branch InitTVEdifactstruktur also calls
                        // InitTVDatenstruktur; that method starts by clearing the data tree, so
                        // calling it again here rebuilds the tree instead of adding duplicate
                        // items.
                        this.InitTVEdifactstruktur();
                        this.InitTVDatenstruktur();

                        break;
                    }
            }
        }

        protected WaWi.Belege.Interfaces.IBeleg beleg;
        protected System.Type belegArt;

        /// <summary>
        /// Initialisierung der Edifact-Struktur in die TreeView
        /// </summary>
        protected void InitTVEdifactstruktur()
        {
            // Null fields show as empty text boxes, as happens in the parameterless-profile
            // constructor.
            this.tbProfilID.Text = this.profilID;
            this.tbProfilName.Text = this.profilName;
            this.tbProfilTyp.Text = this.profilTyp;

            // nur bei einer Nachricht
            if ("message".Equals(this.profilTyp))
            {
                // The message label, type and version boxes and the target-object combo box are
                // shown only for "message" profiles; the else branch hides them.
                this.labelNachricht.Visible = true;
                this.tbNachrichtenTyp.Visible = true;
                this.tbNachrichtenVersion.Visible = true;

                this.tbNachrichtenTyp.Text = this.msgTyp;
                // Shows the joined version, for example "D" plus "96A" gives "D96A".
                this.tbNachrichtenVersion.Text = this.msgVersion + this.msgRelease;

                this.cbZielobjekt.Visible = true;

                // Looks up a nested enum of EdifactEnums whose name equals msgTyp ("+" separates
                // nested type names in CLR type names), for example msgTyp "ORDERS" gives
                // "EDIFACT.EdifactEnums+ORDERS". If no such nested type exists, GetType returns
                // null and Enum.GetNames throws ArgumentNullException. The items are appended
                // without clearing, so a second call adds the names again.
                foreach (string zielobjekt in Enum.GetNames(System.Type.GetType("EDIFACT.EdifactEnums+" + this.msgTyp)))
                    this.cbZielobjekt.Items.Add(zielobjekt);
            }
            else
            {
                // Frames have no message type, so the message controls and the target-object combo
                // box are hidden.
                this.labelNachricht.Visible = false;
                this.tbNachrichtenTyp.Visible = false;
                this.tbNachrichtenVersion.Visible = false;

                this.cbZielobjekt.Visible = false;
            }

            // Datenstruktur füllen
            if (this.bearbeitungsTyp == EdifactEnums.Bearbeitungstyp.profil)
            {
                // For a saved profile the second argument is the profile ID, which
                // populateTreeview hands to ProfilLaden.
                this.populateTreeview("profil", this.profilID);
            }
            else if (this.bearbeitungsTyp == EdifactEnums.Bearbeitungstyp.insert)
            {
                // Insert mode loads the profile with ID profilID and merges a reference to it into
                // the focused item instead of replacing the tree.
                this.populateTreeview("insert", this.profilID);
            }
            else if (this.bearbeitungsTyp == EdifactEnums.Bearbeitungstyp.nachricht)
            {
                // A new message loads the message definition by type and joined version, for
                // example "ORDERS" and "D96A".
                this.populateTreeview(this.msgTyp, this.msgVersion + this.msgRelease);
            }
            else if (this.bearbeitungsTyp == EdifactEnums.Bearbeitungstyp.rahmen)
            {
                // A new frame gets the fixed UNA, UNB, UNG, message, UNE and UNZ skeleton.
                this.EdifactRahmenErzeugen();
                // Cleared so ProfilSpeichern asks for a name and inserts a new row.
                this.geladenesProfil = false;
                this.InitTVDatenstruktur();
            }
        }

        /// <summary>
        /// Initialisierung der Datenstruktur in die TreeView
        /// </summary>
        protected void InitTVDatenstruktur()
        {
            // Clearing first makes repeated calls rebuild the tree instead of adding items a
            // second time.
            this.tvDatenstruktur.Items.Clear();

            EdifactSchnittstelle eSchnittstelle;

            // profilTyp must be set; a null value throws NullReferenceException here.
            if (this.profilTyp.Equals("rahmen"))
            {
                // Frames use the fixed type "rahmen" with version "----".
                eSchnittstelle = new EdifactSchnittstelle("rahmen", "----");
            }
            else
            {
                // Messages use their type and the joined version, for example "ORDERS" and "D96A".
                eSchnittstelle = new EdifactSchnittstelle(this.msgTyp, this.msgVersion + this.msgRelease);
            }

            // Only the children of the Elemente item become top-level items; the Elemente item
            // itself is not shown.
            this.DatenstrukturEintragen(eSchnittstelle.Elemente);
        }

        /// <summary>
        /// Eintrag der Datenstruktur in die ListView
        /// </summary>
        /// <param name="item"></param>
        private void DatenstrukturEintragen(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem item)
        {
            // Clears again so the method can be called on its own without keeping older items.
            this.tvDatenstruktur.Items.Clear();

            // Each child is added with its whole subtree, so the nested levels under every child
            // stay intact.
            foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem unterItem in item.Items)
            {
                this.tvDatenstruktur.Items.Add(unterItem);
            }
        }

        /// <summary>
        /// Maskiert einen Wert für die Verwendung in einem SQL-Textliteral
        /// </summary>
        /// <param name="wert"></param>
        /// <returns></returns>
        private static string SqlWert(string wert)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, for
            // example "a'b" becomes "a''b". Null stays null, and concatenating null into the
            // statement yields an empty literal ''.
            return wert == null ? null : wert.Replace("'", "''");
        }

        /// <summary>
        /// laden der Segmentstruktur aus der DB
        /// </summary>
        /// <param name="segType"></param>
        /// <param name="msgVersion"></param>
        /// <returns></returns>
        private System.Xml.XmlNode SegmentStrukturLesen(string segType, string msgVersion)
        {
            // Declared outside the try so the finally block can close whatever was opened before
            // an exception.
            DatabaseLibrary.DataReaderEx drdr = null;
            System.IO.StreamReader sr = null;
            // Captured here so the finally block can put back the cursor that was set before the
            // load.
            System.Windows.Forms.Cursor vorherigerCursor = this.Cursor;
            try
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                
                string sStatement = "";
                // The four service segments UNS, UNH, UNT and UNA are looked up by tag alone;
                // every other tag also filters on the message version, so the same tag can have
                // one structure per version.
                if (segType.Equals("UNS") || segType.Equals("UNH") || segType.Equals("UNT") || segType.Equals("UNA"))
                    sStatement = "SELECT " + Fenvito.Dal.Schema.Tables.Edifactsegment.bLobsegment.ColumnName + " FROM " + Fenvito.Dal.Schema.Tables.Edifactsegment.TableName + " WHERE " + Fenvito.Dal.Schema.Tables.Edifactsegment.aTag.ColumnName + " = '" + SqlWert(segType) + "'";
                else
                    sStatement = "SELECT " + Fenvito.Dal.Schema.Tables.Edifactsegment.bLobsegment.ColumnName + " FROM " + Fenvito.Dal.Schema.Tables.Edifactsegment.TableName + " WHERE " + Fenvito.Dal.Schema.Tables.Edifactsegment.aTag.ColumnName + " = '" + SqlWert(segType) + "' AND " + Fenvito.Dal.Schema.Tables.Edifactmessage.aVersion + " = '" + SqlWert(msgVersion) + "'";

                // The connection is taken from the user on every call and stored in this.dbConn,
                // which other methods also use.
                this.dbConn = this.user.Datenbankverbindung;

                // The reader is closed in the finally block.
                drdr = dbConn.getResultReaderEx(sStatement, null);

                //READ
                drdr.Read();

                //CONVERT
                sr = new System.IO.StreamReader(drdr.GetStream("blobSegment"));

                //LOAD
                xmlDoc.Load(sr.BaseStream);

                // Returns the fifth child of the segment document's root element; addTlvItem walks
                // the children of that node as the segment's composites and fields. A missing row
                // or a shorter document throws into the catch blocks, so the caller gets null
                // after the error has been reported.
                return xmlDoc.DocumentElement.ChildNodes[4];
            }
            catch (System.Xml.XmlException xmlFehler)
            {
                // XML parse errors are caught before the general handler; both handlers report the
                // error and return null.
                WindowsControlLibrary.Misc.ZephirEvents.Notification(xmlFehler);
                return null;
            }
            catch (System.Exception fehler)
            {
                // Any other failure, such as a missing row or a DB error, is reported the same way
                // and also returns null.
                WindowsControlLibrary.Misc.ZephirEvents.Notification(fehler);
                return null;
            }
            finally
            {
                // The stream is closed before the reader it was read from.
                if (sr != null)
                    sr.Close();
                if (drdr != null)
                    drdr.Close();
                // The cursor set by the caller is restored, so the wait cursor stays for the whole load.
                this.Cursor = vorherigerCursor;
            }
        }

        /// <summary>
        /// Anzeigen der Edifactstruktur im Treeview
        /// </summary>
        /// <param name="msgType"></param>
        /// <param name="msgVersion"></param>
        private void populateTreeview(string msgType, string msgVersion)
        {
            try
            {
                // The wait cursor stays up through every segment lookup that addTlvItem triggers;
                // the finally block sets the default cursor rather than restoring an earlier one.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                System.Xml.XmlDocument Profil = new System.Xml.XmlDocument();

                // For "profil" and "insert", msgVersion carries a profile ID and loads a saved
                // profile; otherwise it is the joined version of a message definition.
                if (msgType.Equals("profil") || msgType.Equals("insert"))
                    Profil = EdifactParser.ProfilLaden(this.dbConn, msgVersion);
                else
                    Profil = EdifactParser.NachrichtLaden(this.dbConn, msgType, msgVersion);

                // Creating the item with one empty string per column makes each SubItems index
                // that is used below valid.
                WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem item = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count], false);

                // INSERT wird einkopiert
                if (msgType.Equals("insert"))
                {
                    // Einkopieren der gesamten Struktur in einen Teilbaum wenn der oberste Knoten belegt ist
                    if (this.tlvEdifactStruktur.FocusedItem.SubItems[this.colBeschreibung.Index].Text.Equals(""))
                    {
                        // The focused slot has no description yet, as with the empty message item
                        // of a new frame, so the focused item itself becomes the reference instead
                        // of a new sibling being added.
                        this.tlvEdifactStruktur.FocusedItem.SubItems[this.colStruktur.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Nachricht");
                        this.tlvEdifactStruktur.FocusedItem.SubItems[this.colMK.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("M");
                        // Built from the first two children of the loaded root, the name and the
                        // version, for example "ORDERS: D96A".
                        this.tlvEdifactStruktur.FocusedItem.SubItems[this.colBeschreibung.Index].Text = Profil.DocumentElement.ChildNodes[0].ChildNodes[0].Value + ": " + Profil.DocumentElement.ChildNodes[1].ChildNodes[0].Value;
                        this.tlvEdifactStruktur.FocusedItem.SubItems[this.colZuordnung.Index].Text = msgVersion;
                        // Takes the number of the last item in the run of same-named items that
                        // starts at the focused item.
                        this.tlvEdifactStruktur.FocusedItem.SubItems[this.colNummer.Index].Text = this.LetzteNummerElement(this.tlvEdifactStruktur.FocusedItem).ToString();
                    }
                    else
                    {
                        // The focused slot is already used, so a new message item marked C is
                        // added as a further occurrence behind it.
                        WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem itemNachricht = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count], false);

                        itemNachricht.ImageIndex = 4;
                        itemNachricht.SubItems[this.colStruktur.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Nachricht");
                        itemNachricht.SubItems[this.colMK.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("C");
                        itemNachricht.SubItems[this.colBeschreibung.Index].Text = Profil.DocumentElement.ChildNodes[0].ChildNodes[0].Value + ": " + Profil.DocumentElement.ChildNodes[1].ChildNodes[0].Value;
                        itemNachricht.SubItems[this.colZuordnung.Index].Text = msgVersion;
                        // One past the highest number in the run, for example focused 0 followed
                        // by 1 gives 2.
                        itemNachricht.SubItems[this.colNummer.Index].Text = (this.LetzteNummerElement(this.tlvEdifactStruktur.FocusedItem) + 1).ToString();
                        // Inserted directly behind the focused item, then the selection moves to
                        // the new item. Only the profile ID and the description are kept; the
                        // loaded structure itself is not added to the tree.
                        this.tlvEdifactStruktur.FocusedItem.Parent.Items.InsertBehind(this.tlvEdifactStruktur.FocusedItem, itemNachricht);
                        this.tlvEdifactStruktur.SelectNextItem();
                    }
                }
                else
                {
                    // Non-insert loads replace the whole tree.
                    this.tlvEdifactStruktur.Items.Clear();
                    WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem wurzelItem;

                    // rahmen ?
                    if (msgType.Equals("profil") && this.profilTyp.Equals("rahmen"))
                    {
                        // A saved frame profile shows its type as the translated "rahmen", and the
                        // root is labelled "Rahmen:".
                        this.tbProfilTyp.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("rahmen");
                        item.SubItems[this.colStruktur.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Rahmen:");
                    }
                    else
                    {
                        // For messages the root shows "type: version" from the first two children
                        // of the loaded root.
                        string sMsgVersion = Profil.DocumentElement.ChildNodes[1].ChildNodes[0].Value;
                        item.SubItems[this.colStruktur.Index].Text = Profil.DocumentElement.ChildNodes[0].ChildNodes[0].Value + ": " + sMsgVersion;
                    }

                    this.tlvEdifactStruktur.Items.Add(item);
                    this.tlvEdifactStruktur.ExpandAll();

                    // Removes the first four children of the root (name, version, description and
                    // text in the layout ProfilSpeichern writes), highest index first so the
                    // earlier removals don't shift the indices still to be removed. What remains
                    // is the structure content.
                    Profil.DocumentElement.RemoveChild(Profil.DocumentElement.ChildNodes[3]);
                    Profil.DocumentElement.RemoveChild(Profil.DocumentElement.ChildNodes[2]);
                    Profil.DocumentElement.RemoveChild(Profil.DocumentElement.ChildNodes[1]);
                    Profil.DocumentElement.RemoveChild(Profil.DocumentElement.ChildNodes[0]);

                    wurzelItem = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem();
                    // The header item added above, which is now the first item of the cleared
                    // tree, becomes the parent for the whole structure.
                    wurzelItem = this.tlvEdifactStruktur.Items[0];

                    // true makes addTlvItem read the mapping and occurrence children a saved
                    // profile has and strip them before recursing; false makes it load each
                    // segment's structure from the database.
                    if (msgType.Equals("profil"))
                        this.addTlvItem(Profil.DocumentElement, wurzelItem, true);
                    else
                        this.addTlvItem(Profil.DocumentElement, wurzelItem, false);
                }
            }
            catch (System.Xml.XmlException xmlFehler)
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(xmlFehler);
            }
            catch (System.Exception fehler)
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(fehler);
            }
            finally
            {
                // Runs even after a reported error, so the wait cursor never stays up.
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Service-Segmente für Rahmenaufbau in TLV einbinden
        /// </summary>
        /// <param name="item">TreeListViewItem</param>
        /// <param name="pos">Position des Items im Rahmen</param>
        private void ServiceSegmentEintragen(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem item, int pos)
        {
            // colStruktur is the first column, so its Index is 0 and the item is appended under
            // the first root item, the "Rahmen:" header built just before.
            this.tlvEdifactStruktur.Items[this.colStruktur.Index].Items.Add(item);

            // Real service segments get their structure from the database; the message slot stays
            // empty and UNA is built by hand below.
            if (!item.SubItems[colStruktur.Index].Text.Equals("Nachricht") && !item.SubItems[colStruktur.Index].Text.Equals("UNA"))
            {
                System.Xml.XmlDocument serviceSegment = new System.Xml.XmlDocument();
                serviceSegment = EdifactParser.ServiceSegmentLaden(dbConn, item.SubItems[colStruktur.Index].Text);
                System.Xml.XmlNode segStructur = serviceSegment.DocumentElement;
                // As in SegmentStrukturLesen, the fifth child of the root holds the segment's
                // composites and fields.
                segStructur = segStructur.ChildNodes[4];

                WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem itemService = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count], false);
                // pos must equal the item's position under the root; EdifactRahmenErzeugen keeps
                // this by adding on a cleared tree in the order 0 to 5.
                itemService = this.tlvEdifactStruktur.Items[0].Items[pos];
                itemService.ImageIndex = 0;
                this.addTlvItem(segStructur, itemService, false);
            }
            else if (item.SubItems[colStruktur.Index].Text.Equals("UNA"))
            {
                // UNA gets no database lookup; its six children are created here.
                item.ImageIndex = 0;
                // One child per UNA character (component separator, data element separator,
                // decimal mark, release character, repetition character, segment terminator), in
                // that order.
                for (int i = 0; i < 6; i++)
                {
                    WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem itemElement = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count], false);
                    switch (i)
                    {
                        // sendetechnische Elemente werden mit 0 als Nummer angezeigt
                        case 0: itemElement.SubItems[this.colStruktur.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Component Data Element Separator"); break;
                        case 1: itemElement.SubItems[this.colStruktur.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Data Element Separator"); break;
                        case 2: itemElement.SubItems[this.colStruktur.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Decimal Mark"); break;
                        case 3: itemElement.SubItems[this.colStruktur.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Release Character"); break;
                        case 4: itemElement.SubItems[this.colStruktur.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Repetition Character (ab Syntax Version 4)"); break;
                        case 5: itemElement.SubItems[this.colStruktur.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Segment Terminator"); break;
                    }
                    // Each UNA child is a mandatory alphanumeric value with min, max and
                    // repetition of 1. Because it has no children, SaveNodes stores it as a field.
                    itemElement.SubItems[this.colMK.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("M");
                    itemElement.SubItems[this.colTyp.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("a");
                    itemElement.SubItems[this.colMin.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("1");
                    itemElement.SubItems[this.colMax.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("1");
                    itemElement.SubItems[this.colWiederholung.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("1");
                    itemElement.SubItems[this.colNummer.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0");
                    item.Items.Add(itemElement);
                }
            }
        }

        /// <summary>
        /// Der Baum wird aufgebaut sobald ein neuer Rahmen erstellt wird.
        /// </summary>
        private void EdifactRahmenErzeugen()
        {
            // The tree is rebuilt from scratch, so ServiceSegmentEintragen's positions 0 to 5
            // match the order of insertion.
            this.tlvEdifactStruktur.Items.Clear();
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem item = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count], false);

            item.SubItems[this.colStruktur.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Rahmen:");
            this.tlvEdifactStruktur.Items.Add(item);
            this.tlvEdifactStruktur.ExpandAll();

            // UNA is conditional (C); its number 0 is its first occurrence.
            item = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count], false);
            item.SubItems[this.colStruktur.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("UNA");
            item.SubItems[this.colMK.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("C");
            item.SubItems[this.colBeschreibung.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("SERVICE STRING ADVICE");
            item.SubItems[this.colNummer.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0");
            this.ServiceSegmentEintragen(item, 0);

            // UNB is mandatory (M) and gets its composites from the database through
            // ServiceSegmentEintragen.
            item = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count], false);
            item.SubItems[this.colStruktur.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("UNB");
            item.SubItems[this.colMK.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("M");
            item.SubItems[this.colBeschreibung.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("INTERCHANGE HEADER");
            item.SubItems[this.colNummer.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0");
            this.ServiceSegmentEintragen(item, 1);

            // UNG is conditional.
            item = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count], false);
            item.SubItems[this.colStruktur.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("UNG");
            item.SubItems[this.colMK.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("C");
            item.SubItems[this.colBeschreibung.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("GROUP HEADER");
            item.SubItems[this.colNummer.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0");
            this.ServiceSegmentEintragen(item, 2);

            // The message slot has an empty description, which populateTreeview's insert mode uses
            // to fill this item in place instead of adding a new one.
            item = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count], false);
            item.SubItems[this.colStruktur.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Nachricht");
            item.SubItems[this.colMK.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("M");
            item.SubItems[this.colBeschreibung.Index].Text = "";
            item.SubItems[this.colNummer.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0");
            // Message items use image 4 here and in addTlvItem; segments use 0, segment groups 1,
            // composites 2 and fields 3.
            item.ImageIndex = 4;
            this.ServiceSegmentEintragen(item, 3);

            // UNE closes the group opened by UNG and is conditional like it.
            item = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count], false);
            item.SubItems[this.colStruktur.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("UNE");
            item.SubItems[this.colMK.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("C");
            item.SubItems[this.colBeschreibung.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("GROUP TRAILER");
            item.SubItems[this.colNummer.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0");
            this.ServiceSegmentEintragen(item, 4);

            // UNZ is added last at position 5 and is mandatory like UNB.
            item = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count], false);
            item.SubItems[this.colStruktur.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("UNZ");
            item.SubItems[this.colMK.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("M");
            item.SubItems[this.colBeschreibung.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("INTERCHANGE TRAILER");
            item.SubItems[this.colNummer.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0");
            this.ServiceSegmentEintragen(item, 5);
        }

        /// <summary>
        /// Anzeigen von Informationen für das gewählte Element
        /// (Registerkarte: Speziell)
        /// </summary>
        /// <param name="val"></param>
        private void ZuordnungEdifact(string val)
        {
            // With no focused item or a null value nothing is written, but the buttons are still
            // refreshed.
            if (this.tlvEdifactStruktur.FocusedItem != null)
            {
                if (val != null)
                {
                    // Protected is lifted only around the write and set again right after it.
                    this.tlvEdifactStruktur.Protected = false;
                    this.tlvEdifactStruktur.FocusedItem.SubItems[this.colZuordnung.Index].Text = val;
                    this.tlvEdifactStruktur.Protected = true;
                }
            }

            // Called in every case so the toolbar reflects the new mapping state.
            this.UpdateButtons();
        }

        /// <summary>
        /// Prüft auf das Vorhandensein von Security Attributen
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private bool checkSerializable(System.Reflection.MemberInfo info)
        {
            // true when the attribute is defined on the member itself or inherited, since the
            // second argument asks for inherited attributes too.
            return info.IsDefined(typeof(DatabaseLibrary.Misc.ZephirNonSerialisableAttribute), true);
        }

        /// <summary>
        /// Prüft auf File type und Property type für die Datenstrukturanzeige in ListView
        /// </summary>
        /// <param name="info"></param>
        /// <param name="felder"></param>
        /// <returns></returns>
        private bool CheckInfo(System.Reflection.MemberInfo info, System.Collections.ArrayList felder)
        {
            // Stays false for members that are neither properties nor fields.
            bool gefunden = false;

            // Compares the member's type by full name with every entry of felder, for example a
            // string property matches the entry "System.String". A non-string entry throws
            // InvalidCastException.
            if (info is System.Reflection.PropertyInfo)
            {
                foreach (object typName in felder)
                    if (((string)typName).Equals(((System.Reflection.PropertyInfo)info).PropertyType.FullName))
                        gefunden = true;
            }
            else if (info is System.Reflection.FieldInfo)
            {
                foreach (object typName in felder)
                    if (((string)typName).Equals(((System.Reflection.FieldInfo)info).FieldType.FullName))
                        gefunden = true;
            }

            return gefunden;
        }


        /// <summary>
        /// Die Elemente des Profils bzw. der Nachricht werden in die ListView eingebunden
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="tlvItem"></param>
        /// <param name="profil"></param>
        private void addTlvItem(System.Xml.XmlNode xmlNode, WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvItem, bool profil)
        {
            System.Xml.XmlNode curr;
            System.Xml.XmlNodeList nodeList;

            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem Edifactstruktur = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count], false);

            // A node without children is accepted only when the target item is a message slot,
            // whose profile node may be empty; any other empty node ends up at the exception
            // below.
            if (xmlNode.HasChildNodes || tlvItem.Text.Equals("Nachricht"))
            {
                nodeList = xmlNode.ChildNodes;

                // ChildNodes is live, but only children of curr are removed inside the loop, never
                // children of xmlNode, so the count stays stable.
                for (int i = 0; i <= nodeList.Count - 1; i++)
                {
                    curr = xmlNode.ChildNodes[i];
                    // nur für Profil
                    if (curr.Name.Equals("structure"))
                    {
                        // "structure" wrappers add no item; their children go straight under the
                        // same tree item.
                        this.addTlvItem(curr, tlvItem, profil);
                    }
                    else if (curr.Name.Equals("segment"))
                    {
                        // Segment items are filled from the first attribute (the tag) and the
                        // children in order: description, condition, repetition, then mapping and
                        // occurrence in saved profiles.
                        WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem neuesItem = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count], false);

                        // The tag goes into the Struktur column, which later tells SaveNodes this
                        // is a segment, because it has three characters or is "Nachricht".
                        neuesItem.SubItems[this.colStruktur.Index].Text = curr.Attributes[0].Value;
                        neuesItem.SubItems[this.colBeschreibung.Index].Text = curr.ChildNodes[0].InnerText;
                        neuesItem.SubItems[this.colMK.Index].Text = curr.ChildNodes[1].InnerText;

                        if (curr.Attributes[0].Value.Equals("Nachricht"))
                        {
                            // In a saved profile the fourth child of a message slot is its
                            // mapping, which holds the referenced profile ID.
                            neuesItem.SubItems[this.colZuordnung.Index].Text = curr.ChildNodes[3].InnerText;
                        }

                        // Occurrence numbers are rebuilt from sibling order instead of read back.
                        // Consecutive segments with the same tag count up from the last item
                        // added, for example three NAD segments in a row get 0, 1 and 2, and a
                        // different tag starts again at 0.
                        if (curr.PreviousSibling != null)
                        {
                            if (curr.Attributes[0].Value.Equals(curr.PreviousSibling.Attributes[0].Value))
                            {
                                // The last item under tlvItem is the previous segment of the same
                                // run, so its number plus one continues the count.
                                int numMax = int.Parse(tlvItem.Items[(tlvItem.Items.Count) - 1].SubItems[this.colNummer.Index].Text);
                                numMax++;
                                neuesItem.SubItems[this.colNummer.Index].Text = numMax.ToString();
                            }
                            else
                            {
                                neuesItem.SubItems[this.colNummer.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0");
                            }
                        }
                        else
                        {
                            // The first child has no predecessor and always starts at 0.
                            neuesItem.SubItems[this.colNummer.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0");
                        }

                        // Wiederholung des Segments
                        // ExpandOnDblClick nur für Profile benötigt, für Nachrichten sind die Segmenttyp und die Segementstruktur gleich
                        if (curr.ChildNodes[2].HasChildNodes)
                        {
                            // An empty repetition element leaves the W column empty, which
                            // WiederholungenElement treats as "no repetitions allowed".
                            neuesItem.SubItems[this.colWiederholung.Index].Text = curr.ChildNodes[2].InnerText;
                        }
                        tlvItem.Items.Add(neuesItem);

                        // Items[i] is the item just added only while every earlier child in this
                        // loop added exactly one item to a tlvItem that started empty; structure
                        // wrappers and unknown node names break that count.
                        Edifactstruktur = tlvItem.Items[i];

                        // Message slots get image 4; every other segment gets image 0.
                        if (curr.Attributes[0].Value.Equals("Nachricht"))
                        {
                            Edifactstruktur.ImageIndex = 4;
                        }
                        else
                        {
                            Edifactstruktur.ImageIndex = 0;
                        }

                        // In a saved profile the segment keeps its five metadata children
                        // (description, condition, repeatition, mapping, occurrence, as SaveNodes
                        // writes them); they are removed highest index first so the recursion sees
                        // only the nested composites and fields.
                        if (profil)
                        {
                            // Removing from index 4 downwards keeps the lower indices valid for
                            // the following calls.
                            curr.RemoveChild(curr.ChildNodes[4]);
                            curr.RemoveChild(curr.ChildNodes[3]);
                            curr.RemoveChild(curr.ChildNodes[2]);
                            curr.RemoveChild(curr.ChildNodes[1]);
                            curr.RemoveChild(curr.ChildNodes[0]);
                            this.addTlvItem(curr, Edifactstruktur, true);
                        }
                        else
                        {
                            // Message definitions hold only segment references, so each segment's
                            // structure is queried by tag and joined version; this runs one
                            // database query per segment.
                            this.addTlvItem(SegmentStrukturLesen(curr.Attributes[0].Value, msgVersion + msgRelease), Edifactstruktur, false);
                        }
                    }
                    else if (curr.Name.Equals("segmentgroup"))
                    {
                        // Segment groups show "SEG GROUP n" with the trimmed second attribute,
                        // which is the number attribute in the order SaveNodes writes.
                        WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem neuesItem = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count], false);

                        // SaveNodes later takes the number back with Substring(9), for example
                        // "SEG GROUP 12" gives " 12"; the Trim here removes that leading space
                        // when it is loaded again.
                        neuesItem.SubItems[this.colStruktur.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("SEG GROUP {0}", curr.Attributes[1].Value.Trim());
                        neuesItem.SubItems[this.colMK.Index].Text = curr.ChildNodes[0].InnerText;
                        neuesItem.SubItems[this.colWiederholung.Index].Text = curr.ChildNodes[1].InnerText;
                        neuesItem.SubItems[this.colNummer.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0");

                        // Only an earlier segment group with the same number continues the count;
                        // otherwise the group keeps number 0.
                        if (curr.PreviousSibling != null && curr.PreviousSibling.Name.Equals("segmentgroup"))
                        {
                            if (curr.Attributes["number"].Value.Equals(curr.PreviousSibling.Attributes["number"].Value))
                            {
                                int numMax = int.Parse(tlvItem.Items[(tlvItem.Items.Count) - 1].SubItems[this.colNummer.Index].Text);
                                numMax++;
                                neuesItem.SubItems[this.colNummer.Index].Text = numMax.ToString();
                            }
                        }
                        // The group is added before its metadata is stripped, so it keeps its
                        // index i under tlvItem.
                        tlvItem.Items.Add(neuesItem);

                        // nur für Profile benötigt
                        if (profil)
                        {
                            // Saved profiles have five metadata children on a group (condition,
                            // repeatition, title, description, occurrence); message definitions
                            // have four, so only profiles remove the fifth.
                            curr.RemoveChild(curr.ChildNodes[4]);
                        }
                        curr.RemoveChild(curr.ChildNodes[3]);
                        curr.RemoveChild(curr.ChildNodes[2]);
                        curr.RemoveChild(curr.ChildNodes[1]);
                        curr.RemoveChild(curr.ChildNodes[0]);
                        // Image 1 marks segment groups; the recursion then adds the group's member
                        // segments under it.
                        Edifactstruktur = tlvItem.Items[i];
                        Edifactstruktur.ImageIndex = 1;
                        this.addTlvItem(curr, Edifactstruktur, profil);
                    }
                    else if (curr.Name.Equals("composite"))
                    {
                        // Simple und Composite Datenelemente können beide Platzhalter (für Funktionszuordnung) sein
                        if (curr.Attributes[0].Value.Substring(0, 1).Equals("S"))
                        {
                            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem neuesItem = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count], false);

                            // For S composites, message definitions carry two metadata children
                            // and saved profiles four (description, condition, repeatition,
                            // occurrence), so profiles remove two more.
                            neuesItem.SubItems[this.colStruktur.Index].Text = curr.Attributes[0].Value;
                            neuesItem.SubItems[this.colBeschreibung.Index].Text = curr.ChildNodes[0].InnerText;
                            neuesItem.SubItems[this.colMK.Index].Text = curr.ChildNodes[1].InnerText;
                            neuesItem.SubItems[this.colNummer.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0");

                            if (curr.PreviousSibling != null && curr.PreviousSibling.Name.Equals("composite"))
                            {
                                if (curr.Attributes["id"].Value.Equals(curr.PreviousSibling.Attributes["id"].Value))
                                {
                                    int numMax = int.Parse(tlvItem.Items[(tlvItem.Items.Count) - 1].SubItems[this.colNummer.Index].Text);
                                    numMax++;
                                    neuesItem.SubItems[this.colNummer.Index].Text = numMax.ToString();
                                }
                            }

                            tlvItem.Items.Add(neuesItem);
                            // nur für Profile benötigt
                            if (profil)
                            {
                                // The two extra profile children are removed first, at the higher
                                // indices.
                                curr.RemoveChild(curr.ChildNodes[3]);
                                curr.RemoveChild(curr.ChildNodes[2]);
                            }

                            // After these removals only the composite's component fields remain
                            // for the recursion.
                            curr.RemoveChild(curr.ChildNodes[1]);
                            curr.RemoveChild(curr.ChildNodes[0]);
                        }
                        else
                        {
                            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem neuesItem = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count], false);

                            // Other composites carry three metadata children in message
                            // definitions and four in profiles, the repetition being the third.
                            neuesItem.SubItems[this.colStruktur.Index].Text = curr.Attributes[0].Value;
                            neuesItem.SubItems[this.colBeschreibung.Index].Text = curr.ChildNodes[0].InnerText;
                            neuesItem.SubItems[this.colMK.Index].Text = curr.ChildNodes[1].InnerText;
                            // The repetition value sets the W column, which limits how often the
                            // composite can be repeated.
                            neuesItem.SubItems[this.colWiederholung.Index].Text = curr.ChildNodes[2].InnerText;
                            neuesItem.SubItems[this.colNummer.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0");

                            if (curr.PreviousSibling != null && curr.PreviousSibling.Name.Equals("composite"))
                            {
                                if (curr.Attributes["id"].Value.Equals(curr.PreviousSibling.Attributes["id"].Value))
                                {
                                    int numMax = int.Parse(tlvItem.Items[(tlvItem.Items.Count) - 1].SubItems[this.colNummer.Index].Text);
                                    numMax++;
                                    neuesItem.SubItems[this.colNummer.Index].Text = numMax.ToString();
                                }
                            }

                            // As for segments, the composite is added before its index is used
                            // below.
                            tlvItem.Items.Add(neuesItem);
                            // nur für Profile benötigt
                            if (profil)
                            {
                                curr.RemoveChild(curr.ChildNodes[3]);
                            }

                            // Removed highest index first, leaving only the component fields.
                            curr.RemoveChild(curr.ChildNodes[2]);
                            curr.RemoveChild(curr.ChildNodes[1]);
                            curr.RemoveChild(curr.ChildNodes[0]);
                        }
                        // Image 2 marks composites; the recursion adds their fields as children.
                        Edifactstruktur = tlvItem.Items[i];
                        Edifactstruktur.ImageIndex = 2;
                        this.addTlvItem(curr, Edifactstruktur, profil);
                    }
                    else if (curr.Name.Equals("qualifier") || curr.Name.Equals("field"))
                    {
                        // Fields and qualifiers are leaves: nothing is removed from the XML and
                        // the method does not recurse into them.
                        WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem neuesItem = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count], false);

                        neuesItem.SubItems[this.colStruktur.Index].Text = curr.Attributes[0].Value;
                        neuesItem.SubItems[this.colBeschreibung.Index].Text = curr.ChildNodes[0].InnerText;
                        neuesItem.SubItems[this.colMK.Index].Text = curr.ChildNodes[1].InnerText;
                        neuesItem.ImageIndex = 3;

                        // A field with ID "Nachricht" has only description and condition; every
                        // other field also has repetition, type, min and max length as its third
                        // to sixth children.
                        if (!curr.Attributes[0].Value.Equals("Nachricht"))
                        {
                            neuesItem.SubItems[this.colWiederholung.Index].Text = curr.ChildNodes[2].InnerText;
                            neuesItem.SubItems[this.colTyp.Index].Text = curr.ChildNodes[3].InnerText;
                            neuesItem.SubItems[this.colMin.Index].Text = curr.ChildNodes[4].InnerText;
                            neuesItem.SubItems[this.colMax.Index].Text = curr.ChildNodes[5].InnerText;
                        }
                        // Only saved profiles have the seventh child, the mapping; a non-empty
                        // mapping expands the item so it is visible.
                        if (profil)
                        {
                            // In the layout SaveNodes writes, child 6 is mapping and child 7 the
                            // occurrence, which is not read back.
                            string sMapping = curr.ChildNodes[6].InnerText;
                            neuesItem.SubItems[this.colZuordnung.Index].Text = sMapping;
                            if (!sMapping.Equals(""))
                                neuesItem.Expand();
                        }
                        neuesItem.SubItems[this.colNummer.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0");

                        // A field following a field or qualifier with the same ID continues that
                        // item's number; otherwise it stays 0.
                        if (curr.PreviousSibling != null)
                            if (curr.PreviousSibling.Name.Equals("qualifier") || curr.PreviousSibling.Name.Equals("field"))
                                if (curr.Attributes["id"].Value.Equals(curr.PreviousSibling.Attributes["id"].Value))
                                {
                                    int numMax = int.Parse(tlvItem.Items[(tlvItem.Items.Count) - 1].SubItems[this.colNummer.Index].Text);
                                    numMax++;
                                    neuesItem.SubItems[this.colNummer.Index].Text = numMax.ToString();
                                }
                        // Each field adds exactly one item, which keeps the Items[i] lookups of
                        // its sibling composites aligned.
                        tlvItem.Items.Add(neuesItem);
                    }
                }
            }
            else
            {
                // Raised for a node without children that is not a message slot; populateTreeview
                // catches it and reports it, leaving the tree only partly built.
                throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler in der Nachrichtenstruktur!"));
            }
        }

        /// <summary>
        /// Zuordnung vom Element wird aufgehoben
        /// </summary>
        private void ZuordnungAufheben()
        {
            // Requires a focused item; with none, FocusedItem access throws
            // NullReferenceException.
            this.tlvEdifactStruktur.Protected = false;
            // Every column's background is reset to notSelectColor, the same Beige the tree uses
            // as its BackColor.
            for (int i = 0; i < this.tlvEdifactStruktur.FocusedItem.SubItems.Count; i++)
            {
                this.tlvEdifactStruktur.FocusedItem.SubItems[i].BackColor = this.notSelectColor;
            }

            // Clearing the mapping is what ZuordnungEdifact then overwrites when a new mapping is
            // built from the davor and dahinter parts.
            this.tlvEdifactStruktur.FocusedItem.SubItems[this.colZuordnung.Index].Text = "";
            this.tlvEdifactStruktur.Protected = true;
        }

        /// <summary>
        /// Element des gewählten Baumknoten werden wiederholt.
        /// (ohne die Zuordnung und Verschachtelung)
        /// </summary>
        /// <param name="item"></param>
        private void ElementWiederholen(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem focusedItem, WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem item)
        {
            // Copies every visible column except Zuordnung, so the copy has no mapping or message
            // reference.
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem kopie = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count], false);
            // Unsorted children keep the order in which the recursion adds them.
            kopie.Items.Sortable = false;

            kopie.ImageIndex = focusedItem.ImageIndex;
            // Struktur is copied so LetztesElement and LetzteNummerElement treat the copy as part
            // of the same run.
            kopie.SubItems[this.colStruktur.Index].Text = focusedItem.SubItems[this.colStruktur.Index].Text;
            kopie.SubItems[this.colMK.Index].Text = focusedItem.SubItems[this.colMK.Index].Text;
            kopie.SubItems[this.colWiederholung.Index].Text = focusedItem.SubItems[this.colWiederholung.Index].Text;
            kopie.SubItems[this.colTyp.Index].Text = focusedItem.SubItems[this.colTyp.Index].Text;
            kopie.SubItems[this.colMin.Index].Text = focusedItem.SubItems[this.colMin.Index].Text;
            kopie.SubItems[this.colMax.Index].Text = focusedItem.SubItems[this.colMax.Index].Text;
            kopie.SubItems[this.colBeschreibung.Index].Text = focusedItem.SubItems[this.colBeschreibung.Index].Text;
            kopie.SubItems[this.colNummer.Index].Text = focusedItem.SubItems[this.colNummer.Index].Text;

            // A null item means this is the top-level call for the focused item; non-null means a
            // child copy is being built inside a parent copy.
            if (item == null)
            {
                // An item without a number is treated as occurrence 0, and the copy becomes 1.
                if (focusedItem.SubItems[this.colNummer.Index].Text.Equals(""))
                {
                    focusedItem.SubItems[this.colNummer.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0");
                    kopie.SubItems[this.colNummer.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("1");
                }
                else
                {
                    // Otherwise the copy gets the next number, for example focused NAD 2 gives a
                    // copy numbered 3; a non-numeric value throws FormatException.
                    int nummer = int.Parse(focusedItem.SubItems[this.colNummer.Index].Text);
                    nummer++;
                    kopie.SubItems[this.colNummer.Index].Text = nummer.ToString();
                }

                // Kopieren der Verschachtelung
                if (focusedItem.Items.Count > 0)
                {
                    // Child copies keep the numbers of their originals and are added to kopie, not
                    // to the tree.
                    foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem kindItem in focusedItem.Items)
                        this.ElementWiederholen(kindItem, kopie);
                }

                // The finished copy with its whole subtree goes directly behind the original.
                focusedItem.Parent.Items.InsertBehind(focusedItem, kopie);
            }
            else
            {
                if (focusedItem.Items.Count > 0)
                {
                    foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem kindItem in focusedItem.Items)
                        this.ElementWiederholen(kindItem, kopie);
                }

                // Inside the recursion the copy is added as the last child of the parent copy,
                // which keeps the original order.
                item.Items.Add(kopie);
            }
        }

        /// <summary>
        /// Prüft, ob das Element das letzte im Baum ist
        /// </summary>
        /// <param name="focusedItem"></param> 
        /// <returns></returns>
        private bool LetztesElement(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem focusedItem)
        {
            // Collapsing first makes NextVisibleItem the next item at the same level instead of
            // the item's own first child; this also collapses the item on screen.
            focusedItem.Collapse();
            // An item with nothing visible after it is the last of its run.
            if (focusedItem.NextVisibleItem != null)
            {
                // A following item with the same text means a further occurrence follows, for
                // example NAD 0 before NAD 1 gives false and NAD 1 before DTM gives true.
                if (focusedItem.Text.Equals(focusedItem.NextVisibleItem.Text))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Segment bzw. Segmentgruppe wird gelöscht
        /// </summary>
        /// <param name="focusedItem"></param>
        private void ElementLöschen(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem focusedItem)
        {
            // The remaining occurrences are not renumbered; callers allow this only for the last
            // item of a run, so the numbers stay continuous.
            focusedItem.Parent.Items.Remove(focusedItem);
        }

        /// <summary>
        /// Hängt ein Kindelement mit optionalem Text an den Knoten an
        /// </summary>
        /// <param name="knoten"></param>
        /// <param name="name"></param>
        /// <param name="text"></param>
        private void KindElementAnhängen(System.Xml.XmlNode knoten, string name, string text)
        {
            // The element is created in the node's own document, so it can be appended.
            knoten.AppendChild(knoten.OwnerDocument.CreateElement(name));
            // A null text leaves an empty element, as used for "title" in segment groups.
            if (text != null)
                knoten.LastChild.InnerText = text;
        }

        /// <summary>
        /// Die Knoten des Baumes werden rekursiv als XML-Elemente in das Profil geschrieben
        /// </summary>
        /// <param name="xNode"></param>
        /// <param name="CurrentNodes"></param>
        private void SaveNodes(System.Xml.XmlNode xNode, WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection CurrentNodes)
        {
            // Every new element is created in the document that owns the target node.
            System.Xml.XmlDocument doc = xNode.OwnerDocument;

            // Walks one level of items and recurses into the children of each container item.
            foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem item in CurrentNodes)
            {
                System.Xml.XmlElement element;

                // Items with children, and message slots even without children, become containers;
                // every other item is stored as a field.
                if (item.ChildrenCount > 0 || item.Text.Equals("Nachricht"))
                {
                    // Three-character text is checked first, so three-letter tags starting with S
                    // or C such as "CTA" become segments rather than composites.
                    if (item.Text.Length == 3 || item.Text.Equals("Nachricht"))
                    {
                        element = doc.CreateElement("segment");
                        element.SetAttribute("tag", item.Text);
                        this.KindElementAnhängen(element, "description", item.SubItems[this.colBeschreibung.Index].Text);
                        this.KindElementAnhängen(element, "condition", item.SubItems[this.colMK.Index].Text);
                        this.KindElementAnhängen(element, "repeatition", item.SubItems[this.colWiederholung.Index].Text);
                        this.KindElementAnhängen(element, "mapping", item.SubItems[this.colZuordnung.Index].Text);
                        this.KindElementAnhängen(element, "occurrence", item.SubItems[this.colNummer.Index].Text);
                    }
                    else if (item.Text.IndexOf("SEG") >= 0)
                    {
                        // The key segment attribute takes the text of the group's first child
                        // item; the number is read from the "SEG GROUP n" label.
                        element = doc.CreateElement("segmentgroup");
                        element.SetAttribute("keysegment", item.Items[0].Text);
                        // Position 9 of "SEG GROUP 12" is the space before the number, so " 12" is
                        // stored and addTlvItem trims it when loading.
                        element.SetAttribute("number", item.Text.Substring(9));
                        this.KindElementAnhängen(element, "condition", item.SubItems[this.colMK.Index].Text);
                        this.KindElementAnhängen(element, "repeatition", item.SubItems[this.colWiederholung.Index].Text);
                        this.KindElementAnhängen(element, "title", null);
                        this.KindElementAnhängen(element, "description", item.SubItems[this.colBeschreibung.Index].Text);
                        this.KindElementAnhängen(element, "occurrence", item.SubItems[this.colNummer.Index].Text);
                    }
                    else if (item.Text[0] == 'S' || item.Text[0] == 'C')
                    {
                        // Composite IDs such as "C082" or "S001" are longer than three characters
                        // and start with S or C.
                        element = doc.CreateElement("composite");
                        element.SetAttribute("id", item.Text);
                        this.KindElementAnhängen(element, "description", item.SubItems[this.colBeschreibung.Index].Text);
                        this.KindElementAnhängen(element, "condition", item.SubItems[this.colMK.Index].Text);
                        this.KindElementAnhängen(element, "repeatition", item.SubItems[this.colWiederholung.Index].Text);
                        this.KindElementAnhängen(element, "occurrence", item.SubItems[this.colNummer.Index].Text);
                    }
                    else
                    {
                        // Container items matching none of the rules are skipped together with
                        // their whole subtree.
                        continue;
                    }

                    // AppendChild returns the appended element, which becomes the target for the
                    // item's children.
                    this.SaveNodes(xNode.AppendChild(element), item.Items);
                }
                else
                {
                    // Field children are written in the order addTlvItem reads them: description,
                    // condition, repeatition, type, minlength, maxlength, mapping, occurrence.
                    element = doc.CreateElement("field");
                    element.SetAttribute("id", item.Text);
                    this.KindElementAnhängen(element, "description", item.SubItems[this.colBeschreibung.Index].Text);
                    this.KindElementAnhängen(element, "condition", item.SubItems[this.colMK.Index].Text);
                    this.KindElementAnhängen(element, "repeatition", item.SubItems[this.colWiederholung.Index].Text);
                    this.KindElementAnhängen(element, "type", item.SubItems[this.colTyp.Index].Text);
                    this.KindElementAnhängen(element, "minlength", item.SubItems[this.colMin.Index].Text);
                    this.KindElementAnhängen(element, "maxlength", item.SubItems[this.colMax.Index].Text);
                    this.KindElementAnhängen(element, "mapping", item.SubItems[this.colZuordnung.Index].Text);
                    this.KindElementAnhängen(element, "occurrence", item.SubItems[this.colNummer.Index].Text);
                    // Fields are appended directly and have no children.
                    xNode.AppendChild(element);
                }
            }
        }

        /// <summary>
        /// Nachricht bzw. Rahmen wird als xml-String in der Datenbank als BLOB gespeichert
        /// </summary>
        /// <returns></returns>
        private bool ProfilSpeichern()
        {
            bool überschreiben = false; // wenn true ist es egal was der Benutzer im richtigen Dialog gibt. Das ist nur für das Speichern
            bool speichern = false;     // um zu wissen ob gespeichert wird oder nicht

            // Only a profile that was loaded from the database can be overwritten; new messages
            // and frames skip this question.
            if (this.geladenesProfil)
            {
                using (WarningDialog dialogueWarning = new WarningDialog())
                {
                    dialogueWarning.Warnung = WindowsControlLibrary.Globalization.Sprachtools.Translate("Vorhandenes Profil überschreiben?");
                    if (dialogueWarning.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        überschreiben = true;
                        speichern = true;
                    }
                }
            }

            // Wenn ein neues Profil erstellt wird oder falsche Überschreibung wird das geladene durch das neue ersetzt.
            if (!überschreiben)
            {
                // Shown for new profiles and when overwriting was declined, with the current name
                // as the suggestion; the save then creates a new row.
                using (SpeichernDialog dialogSave = new SpeichernDialog(this.tbProfilName.Text))
                {
                    if (dialogSave.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        // The name from this dialog is stored only in the new row; the overwrite
                        // path keeps the old name.
                        this.profilName = dialogSave.ProfilName;
                        speichern = true;
                    }
                }
            }

            if (speichern)
            {
                // If neither dialog was confirmed, nothing is built and the method returns false.
                System.Xml.XmlDocument Profil = new System.Xml.XmlDocument();
                System.Xml.XmlNode wurzelKnoten;

                // Frames get a "rahmen" root with empty name and version; anything else is saved
                // as a "message" with type and joined version.
                if (this.profilTyp.Equals("rahmen"))
                {
                    // These two children plus the three added below give the five root children
                    // populateTreeview expects, the first four of which it removes when loading.
                    wurzelKnoten = Profil.CreateElement("rahmen");
                    wurzelKnoten.AppendChild(Profil.CreateElement("name"));
                    wurzelKnoten.AppendChild(Profil.CreateElement("version"));
                    this.profilTyp = "rahmen";
                }
                else
                {
                    // For messages, name holds msgTyp and version the joined version, which
                    // populateTreeview later reads back as "type: version" for the root label.
                    wurzelKnoten = Profil.CreateElement("message");
                    wurzelKnoten.AppendChild(Profil.CreateElement("name"));
                    wurzelKnoten.LastChild.InnerText = this.msgTyp;
                    wurzelKnoten.AppendChild(Profil.CreateElement("version"));
                    wurzelKnoten.LastChild.InnerText = this.msgVersion + this.msgRelease;
                    this.profilTyp = "message";
                }
                
                // description and text stay empty.
                wurzelKnoten.AppendChild(Profil.CreateElement("description"));
                wurzelKnoten.AppendChild(Profil.CreateElement("text"));
                // The structure element is appended last, so Profil.DocumentElement.LastChild
                // addresses it below.
                wurzelKnoten.AppendChild(Profil.CreateElement("structure"));
                Profil.AppendChild(wurzelKnoten);

                // The header root item itself is not saved; only its children and their subtrees
                // are.
                this.SaveNodes(Profil.DocumentElement.LastChild, this.tlvEdifactStruktur.Items[0].Items);

                // The document is written as UTF-8 into a memory stream, which is later converted
                // into the BLOB bytes.
                System.Xml.XmlTextWriter xw = new System.Xml.XmlTextWriter(new System.IO.MemoryStream(), System.Text.Encoding.UTF8);
                // WriteStartDocument writes the XML declaration at the start of the stream.
                xw.WriteStartDocument();
                Profil.CreateXmlDeclaration("1.0", "UTF8", "");
                Profil.WriteTo(xw);
                xw.Flush();

                // The writer was flushed above, so the stream holds the complete document.
                System.IO.MemoryStream ms = (System.IO.MemoryStream)xw.BaseStream;

                // Das Profil wird in einen Byte-Array umgewandelt und in die DB gespeichert
                byte[] profilDaten = new byte[ms.Length - 1];
                // ToArray returns a new array with the whole stream content.
                profilDaten = ms.ToArray();

                // Neuen Eintrag erstellen
                if (!überschreiben)
                {
                    // A new row stores name, type and XML bytes.
                    DatabaseLibrary.Parameter[] paramaters ={
                        new DatabaseLibrary.Parameter(Fenvito.Dal.Schema.Tables.Edifactprofil.aName.ColumnName, this.profilName),
                        new DatabaseLibrary.Parameter(Fenvito.Dal.Schema.Tables.Edifactprofil.aTyp.ColumnName, this.profilTyp),
                        new DatabaseLibrary.Parameter(Fenvito.Dal.Schema.Tables.Edifactprofil.bLobprofil.ColumnName, profilDaten)};

                    dbConn.InsertValues(Fenvito.Dal.Schema.Tables.Edifactprofil.TableName, paramaters);
                }
                else
                {   // Vorhandenen Eintrag überspeichern!
                    DatabaseLibrary.Parameter[] paramaters ={
                        new DatabaseLibrary.Parameter(Fenvito.Dal.Schema.Tables.Edifactprofil.bLobprofil.ColumnName, profilDaten)};

                    // The overwrite updates only the BLOB column of the row whose ID equals
                    // profilID.
                    this.dbConn.UpdateValues(Fenvito.Dal.Schema.Tables.Edifactprofil.TableName, Fenvito.Dal.Schema.Tables.Edifactprofil.EdifactprofilID.ColumnName +  " = " + this.profilID, paramaters);
                }

                // The writer and its memory stream are closed only after the database call.
                xw.Close();

                // true tells the base form that the profile was saved.
                return true;
            }

            // Returned when the user cancelled every dialog.
            return false;
        }

        /// <summary>
        /// Doppelklick auf Datenstrukturdoku, dabei soll die Funktion einsetzen
        /// oder nur die Zuordnung erscheinen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvDatenstruktur_DoubleClick(object sender, System.EventArgs e)
        {
            // A mapping needs focused leaf items in both trees; otherwise the user only gets a
            // notification.
            if (this.ZuordnungMöglich())
            {
                this.ElementZuordnen();
            }
            else
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Zuordnung nicht möglich!"));
            }
            // bearbeitet is set whether or not a mapping was made, so saving becomes available
            // after any double-click here.
            this.bearbeitet = true;
            this.UpdateButtons();
        }

        /// <summary>
        /// Konstante mit auswählbarem Typ einfügen.
        /// (Registerkarte: Allgemein)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miKonstante_Click(object sender, System.EventArgs e)
        {
            // Unlike miFunktion_Click, this neither sets bearbeitet nor refreshes the buttons.
            this.FunktionEinfügen();
        }

        /// <summary>
        /// Zuordnung aufheben
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miAufheben_Click(object sender, System.EventArgs e)
        {
            // Needs a focused structure item, since ZuordnungAufheben reads FocusedItem without a
            // check.
            this.ZuordnungAufheben();
            this.bearbeitet = true;
            this.UpdateButtons();
        }

        private void toolStripBase_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Wiederhole Element im Rahmen oder in der Nachricht.
        /// (Registerkarte: Speziell)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miWiederholen_Click(object sender, System.EventArgs e)
        {
            // && binds tighter than ||, so a message slot can always be repeated, while other
            // items must be the last of their run with a number below the allowed maximum. With W
            // = 3, WiederholungenElement returns 2: number 1 may be copied as 2, number 2 may not.
            if (this.LetztesElement(this.tlvEdifactStruktur.FocusedItem) && this.NummerElement(this.tlvEdifactStruktur.FocusedItem) < this.WiederholungenElement(this.tlvEdifactStruktur.FocusedItem) || this.tlvEdifactStruktur.FocusedItem.SubItems[this.colStruktur.Index].Text.Equals("Nachricht"))
            {
                // Null as the second argument inserts the copy behind the original and gives it
                // the next number.
                this.ElementWiederholen(this.tlvEdifactStruktur.FocusedItem, null);
                this.bearbeitet = true;
            }
            else
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler! Maximale Anzahl der Wiederholungen erreicht oder nicht das letzte Element für die Wiederholung gewählt!"));
            }

            this.UpdateButtons();
        }

        /// <summary>
        /// Element im Rahmen oder in der Nachricht wird gelöscht.
        /// (Registerkarte: Speziell)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miElementLöschen_Click(object sender, System.EventArgs e)
        {
            // Only the last occurrence with a number above 0 can be deleted, for example in NAD 0,
            // 1, 2 only NAD 2, so the first occurrence always stays.
            if (this.LetztesElement(this.tlvEdifactStruktur.FocusedItem) && this.NummerElement(this.tlvEdifactStruktur.FocusedItem) > 0)
            {
                this.ElementLöschen(this.tlvEdifactStruktur.FocusedItem);
                this.bearbeitet = true;
            }
            else
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler! Minimale Anzahl der Wiederholungen erreicht oder nicht das letzte Element zum Löschen gewählt!"));
            }
            this.UpdateButtons();
        }

        /// <summary>
        /// Doppelklick im Editorfenster, Funktion oder Nachrichtenprofil einfügen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tlvEdifactStruktur_DoubleClick(object sender, System.EventArgs e)
        {
            // Unlike the menu entry, the double-click neither sets bearbeitet nor refreshes the
            // buttons.
            FunktionEinfügen();
        }

        /// <summary>
        /// Selecte im Edifactbaum geändert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tlvEdifactStruktur_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Each selection change recomputes which toolbar items apply to the new focused item.
            this.UpdateButtons();
        }

        /// <summary>
        /// Kontextmenü: Funktion einfügen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miFunktion_Click(object sender, System.EventArgs e)
        {
            // Marked as edited even if the function dialog is cancelled.
            this.FunktionEinfügen();
            this.bearbeitet = true;
            this.UpdateButtons();
        }

        /// <summary>
        /// Kontextmenü: Zuordnung kopieren
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miZuordnungKopieren_Click(object sender, System.EventArgs e)
        {
            this.ZuordnungKopieren();
            this.bearbeitet = true;
            this.UpdateButtons();
        }

        /// <summary>
        /// Kontextmenü: Zuordnung einfügen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miZuordnungEinfügen_Click(object sender, System.EventArgs e)
        {
            this.ZuordnungEinfügen();
            this.bearbeitet = true;
            this.UpdateButtons();
        }

        /// <summary>
        /// Kontextmenü: Alle Unterknoten erweitern
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miUnterknotenErweitern_Click(object sender, System.EventArgs e)
        {
            // The expanded state is read before UpdateButtons, because UpdateButtons calls
            // LetztesElement, which collapses the focused item when it is not at index 0.
            bool erweitern = !this.tlvEdifactStruktur.FocusedItem.IsExpanded;
            // After this call the item may be collapsed, which is why the saved state decides
            // between CollapseAll and ExpandAll.
            this.UpdateButtons();
            if (!erweitern)
                this.tlvEdifactStruktur.FocusedItem.CollapseAll();
            else
                this.tlvEdifactStruktur.FocusedItem.ExpandAll();
        }

        /// <summary>
        /// Kontextmenü: Nachrichtenprofil einfügen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miNachrichtEinfügen_Click(object sender, System.EventArgs e)
        {
            // A message reference can be inserted only on the last item of a run.
            if (this.LetztesElement(this.tlvEdifactStruktur.FocusedItem))
            {
                this.NachrichtEinfügen();
                this.bearbeitet = true;
            }
            else
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler! Nicht das letzte Element gewählt!"));
            }
            this.UpdateButtons();
        }

        /// <summary>
        /// Kontextmenü: Nachrichtenprofil löschen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miNachrichtLöschen_Click(object sender, System.EventArgs e)
        {
            // NachrichtLöschen reports its own errors and refreshes the buttons; the handler
            // refreshes them again.
            this.NachrichtLöschen();
            this.bearbeitet = true;
            this.UpdateButtons();
        }

        // Zeigt einen ToolTiptext für den Anwender an
        private void tvDatenstruktur_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The tooltip follows the item under the mouse position.
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem clItem = this.tvDatenstruktur.GetItemAt(e.X, e.Y);
            if (clItem == null)
            {
                this.toolTip.SetToolTip(this.tvDatenstruktur, "");
                return;
            }
            // The item's Tag must be a string or null; any other type throws InvalidCastException.
            this.toolTip.SetToolTip(this.tvDatenstruktur, (string)clItem.Tag);
        }

        /// <summary>
        /// Button: Zuordnung
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buÜbertragen_Click(object sender, System.EventArgs e)
        {
            // Same check and action as the double-click on the data tree, but bearbeitet is set
            // only on success.
            if (this.ZuordnungMöglich())
            {
                this.ElementZuordnen();
                this.bearbeitet = true;
            }
            else
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Zuordnung nicht möglich!"));
            }

            this.UpdateButtons();
        }

        /// <summary>
        /// Button: Zuordnung aufheben
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buÜbertragenAufheben_Click(object sender, System.EventArgs e)
        {
            // Without a mapping on the focused item there is nothing to clear, and the user is
            // notified.
            if (this.ZuordnungExistiert())
            {
                this.ZuordnungAufheben();
                this.bearbeitet = true;
            }
            else
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Aufheben nicht möglich!"));
            }

            this.UpdateButtons();
        }

        /// <summary>
        /// Button: Suchen/Weiter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buSuchen_Click(object sender, System.EventArgs e)
        {
            // An empty data tree makes the button do nothing.
            if (this.tvDatenstruktur.Items.Count > 0)
            {
                // The label is compared with the translated text, so "Suchen" starts at the top
                // and then switches the button to "Weiter"; editing the search text switches it
                // back.
                if (this.buSuchen.Text.Equals(WindowsControlLibrary.Globalization.Sprachtools.Translate("Suchen")))
                {
                    this.ObjektSuche(this.tbObjektSuche.Text.Trim(), true);
                    // Button ändert sich
                    this.buSuchen.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Weiter");
                }
                else
                {
                    // "Weiter" continues from the current selection of the data tree.
                    this.ObjektSuche(this.tbObjektSuche.Text.Trim(), false);
                }
            }
        }

        /// <summary>
        /// Suchtext wird geändert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbObjektSuche_TextChanged(object sender, System.EventArgs e)
        {
            // Suchbutton ist aktiv
            this.buSuchen.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Suchen");
        }

        /// <summary>
        /// Zielobjekt der Nachricht wird ausgewählt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbZielobjekt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The chosen target-object name becomes the mapping of the first child under the root,
            // the first segment of the message tree; the tree must have that item or the index
            // access throws.
            this.tlvEdifactStruktur.Items[0].Items[0].SubItems[this.colZuordnung.Index].Text = this.cbZielobjekt.Text;
        }

        /// <summary>
        /// The base form's save hook; it returns false when the user cancels the save dialogs.
        /// </summary>
        protected override bool Speichern()
        {
            return this.ProfilSpeichern();
        }

        protected override void UpdateButtons()
        {
            // Everything starts disabled and only the checks below enable items, so an unfocused
            // tree leaves all five disabled.
            this.tsNeu.Enabled = false;
            this.tsBearbeiten.Enabled = false;
            this.tsLöschen.Enabled = false;
            this.tsSpeichern.Enabled = false;
            this.tsKopieren.Enabled = false;

            // Without a focused item, or for an item at index 0, the method returns with all five
            // buttons disabled.
            if (this.tlvEdifactStruktur.FocusedItem != null)
            {
                if (this.tlvEdifactStruktur.FocusedItem.Index == 0)
                {
                    // oberster Baumknoten
                    return;
                }

                // Delete is offered for every other focused item; Löschen decides between clearing
                // a mapping and removing the element.
                this.tsLöschen.Enabled = true;

                // Same condition as in Kopieren, except that a message slot must also be the last
                // of its run here; LetztesElement collapses the focused item as a side effect.
                if (((LetztesElement(this.tlvEdifactStruktur.FocusedItem) && NummerElement(this.tlvEdifactStruktur.FocusedItem) < WiederholungenElement(this.tlvEdifactStruktur.FocusedItem))) || this.tlvEdifactStruktur.FocusedItem.SubItems[this.colStruktur.Index].Text.Equals("Nachricht") && LetztesElement(this.tlvEdifactStruktur.FocusedItem))
                {
                    this.tsKopieren.Enabled = true;
                }

                // für Funktion einfügen muss der letzte Knoten auf
                if (this.tlvEdifactStruktur.FocusedItem.Items.Count == 0)
                {
                    // A leaf without a mapping offers New, a leaf with a mapping offers Edit;
                    // items with children offer neither.
                    if (this.tlvEdifactStruktur.FocusedItem.SubItems[this.colZuordnung.Index].Text.Equals(""))
                    {
                        this.tsNeu.Enabled = true;
                    }
                    else
                    {
                        this.tsBearbeiten.Enabled = true;
                    }
                }

                // geändert?
                if (this.bearbeitet)
                {
                    // Save is enabled once bearbeitet has been set by any edit.
                    this.tsSpeichern.Enabled = true;
                }
            }
        }

        protected override void Neu()
        {
            // New and Edit share one path, which chooses between a message reference and a
            // function.
            this.Bearbeiten();
        }

        protected override void Bearbeiten()
        {
            // Message slots get a profile reference; every other item gets a function mapping.
            if (this.tlvEdifactStruktur.FocusedItem.SubItems[this.colStruktur.Index].Text.Equals("Nachricht"))
                this.NachrichtEinfügen();
            else
                FunktionEinfügen();

            // Marked as edited even if the dialog that follows is cancelled.
            this.bearbeitet = true;
            this.UpdateButtons();
        }

        protected override void Kopieren()
        {
            // Evaluating LetztesElement collapses the focused item, so after the copy is inserted
            // its NextVisibleItem is the copy itself.
            if (((LetztesElement(this.tlvEdifactStruktur.FocusedItem) && NummerElement(this.tlvEdifactStruktur.FocusedItem) < WiederholungenElement(this.tlvEdifactStruktur.FocusedItem))) || this.tlvEdifactStruktur.FocusedItem.SubItems[this.colStruktur.Index].Text.Equals("Nachricht") && LetztesElement(this.tlvEdifactStruktur.FocusedItem))
            {
                // The copy is numbered one above the original and has no mapping.
                this.ElementWiederholen(this.tlvEdifactStruktur.FocusedItem, null);

                // Kommentar auf leer stellen, wenn es sich um eine neue Nachricht handelt
                if (this.tlvEdifactStruktur.FocusedItem.SubItems[this.colStruktur.Index].Text.Equals("Nachricht"))
                {
                    // The copied message slot also loses its description, leaving it empty for a
                    // new message reference.
                    this.tlvEdifactStruktur.FocusedItem.NextVisibleItem.SubItems[this.colBeschreibung.Index].Text = "";
                }
                this.bearbeitet = true;
            }
            else
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler! Maximale Anzahl der Wiederholungen erreicht oder nicht das letzte Element für die Wiederholung gewählt!"));
            }
            this.UpdateButtons();
        }

        protected override void Löschen()
        {
            // A mapped item first loses its mapping or message reference; the element itself is
            // removed only when nothing is mapped.
            if (!this.tlvEdifactStruktur.FocusedItem.SubItems[this.colZuordnung.Index].Text.Equals(""))
            {
                if (this.tlvEdifactStruktur.FocusedItem.SubItems[this.colStruktur.Index].Text.Equals("Nachricht"))
                    this.NachrichtLöschen();
                else
                    this.ZuordnungAufheben();
                this.bearbeitet = true;
            }
            else
            {
                // Same rule as the Delete menu entry: only the last occurrence with a number above
                // 0 can be removed.
                if (this.LetztesElement(this.tlvEdifactStruktur.FocusedItem) && this.NummerElement(this.tlvEdifactStruktur.FocusedItem) > 0)
                {
                    this.ElementLöschen(this.tlvEdifactStruktur.FocusedItem);
                    this.bearbeitet = true;
                }
                else
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler! Minimale Anzahl der Wiederholungen erreicht oder nicht das letzte Element zum Löschen gewählt!"));
                }
            }
            this.UpdateButtons();
        }

        /// <summary>
        /// gibt wahr zurück wenn eine Mußfeld ist
        /// </summary>
        /// <param name="focusedItem"></param>
        /// <returns></returns>
        private bool MussElement(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem focusedItem)
        {
            // Only the exact text "M" counts as mandatory.
            if (focusedItem.SubItems[this.colMK.Index].Text.Equals("M"))
                return true;

            return false;
        }

        /// <summary>
        /// Liest die Nummer des letzten Knotens vom Segement aus
        /// </summary>
        /// <param name="focusedItem"></param>
        /// <returns></returns>
        private int LetzteNummerElement(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem focusedItem)
        {
            // Collapses each item it visits so NextVisibleItem stays at the same level.
            focusedItem.Collapse();
            // Recurses along the run of equally named items and returns the number of the last,
            // for example NAD 0, 1, 2 called on NAD 0 gives 2.
            if (focusedItem.NextVisibleItem != null)
            {
                // Texts are compared case-sensitively, and a different text ends the run.
                if (focusedItem.NextVisibleItem.Text.Equals(focusedItem.Text))
                {
                    return LetzteNummerElement(focusedItem.NextVisibleItem);
                }
                else
                {
                    return NummerElement(focusedItem);
                }
            }
            else
            {
                // Without a following item the current one is the last.
                return NummerElement(focusedItem);
            }
        }

        /// <summary>
        /// Liest die Nummer des Knotens vom Segement aus
        /// </summary>
        /// <param name="focusedItem"></param>
        /// <returns></returns>
        private int NummerElement(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem focusedItem)
        {
            // An empty number counts as 0; a non-numeric value throws FormatException.
            if (!focusedItem.SubItems[this.colNummer.Index].Text.Equals(""))
            {
                // Numbers are stored as text in the Nr column.
                return int.Parse(focusedItem.SubItems[this.colNummer.Index].Text);
            }

            return 0;
        }

        /// <summary>
        /// Liefert die Anzahl der erlaubten Wiederholungen für den gewählten Knoten
        /// </summary>
        /// <param name="focusedItem"></param>
        /// <returns></returns>
        private int WiederholungenElement(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem focusedItem)
        {
            // Returns the highest allowed occurrence number, that is W minus 1, for example "5"
            // gives 4, so numbers 0 to 4 are allowed.
            if (!focusedItem.SubItems[this.colWiederholung.Index].Text.Equals(""))
            {
                // An empty W column yields 0, so only occurrence 0 exists and repeating is
                // refused, because 0 < 0 is false.
                return (int.Parse(focusedItem.SubItems[this.colWiederholung.Index].Text)) - 1;
            }

            return 0;
        }

        /// <summary>
        /// gibt die Zuordnung für die Funktion an die in den 
        /// DomainEditor übernommen werden soll
        /// </summary>
        /// <param name="funktion"></param>
        /// <param name="qualifierCode"></param>
        /// <param name="qualifier"></param>
        /// <returns></returns>
        private string FunktionsAuswahl(EdifactEnums.Funktionen funktion, string qualifierCode, string qualifier)
        {
            // The enum name is used only by the default case, as the function name with empty
            // brackets.
            string funktionsName = System.Enum.GetName(typeof(EDIFACT.EdifactEnums.Funktionen), funktion);
            switch (funktion)
            {
                // Edifact-spezifische Funktionen
                case EdifactEnums.Funktionen.Datum: return "AktuellesDatum(" + qualifierCode + ", " + qualifier + ", " + this.msgVersion + this.msgRelease + ")";
                // Date functions get qualifier code, qualifier and joined version as arguments,
                // for example "DatumFormatieren(X, Y, D96A)"; with null version fields the last
                // argument becomes empty.
                case EdifactEnums.Funktionen.DatumFormatieren: return "DatumFormatieren(" + qualifierCode + ", " + qualifier + ", " + this.msgVersion + this.msgRelease + ")";
                // separat behandelt
                case EdifactEnums.Funktionen.NachrichtenAnzahl: return "AnzahlNachrichtenOderGruppen()";
                // Counters and reference numbers are produced without arguments.
                case EdifactEnums.Funktionen.InterchangeReferenzNummer: return "InterchangeReferenzNummer()";
                case EdifactEnums.Funktionen.NachrichtenReferenzNummer: return "NachrichtenReferenzNummer()";
                // alle anderen Fälle
                default: return funktionsName + "()";
            }
        }

        /// <summary>
        /// gibt die Zuordnung für die Funktion an die in den 
        /// DomainEditor übernommen werden soll
        /// </summary>
        /// <param name="funktion"></param>
        /// <param name="argument"></param>
        /// <param name="qualifierCode"></param>
        /// <returns></returns>
        private string FunktionsAuswahl(EdifactEnums.Funktionen funktion, string argument, string qualifierCode, string qualifier)
        {
            // Overload for functions that receive a mapped data item as argument; the
            // FunktionEinfügen path uses the three-argument overload instead.
            switch (funktion)
            {
                // The argument goes first, in front of qualifier code, qualifier and version.
                case EdifactEnums.Funktionen.DatumFormatieren: return "DatumFormatieren(" + argument + ", " + qualifierCode + ", " + qualifier + ", " + this.msgVersion + this.msgRelease + ")";
                // A position list wraps the argument in #LS# and #LE# instead of writing a call;
                // ElementZuordnen does not add #FS# and #FE# around it.
                case EdifactEnums.Funktionen.Positionsliste: return "#LS#" + argument + "#LE#";
                // Only the qualifier code is passed; the argument is not used.
                case EdifactEnums.Funktionen.VorgängerBelegNummer: return "VorgängerBelegNummer(" + qualifierCode + ")";
                // For any other function the result is null, which the string concatenation in
                // ElementZuordnen turns into an empty text between #FS# and #FE#.
                default: return null;
            }
        }

        /// <summary>
        /// Neue Funktion wird eingefügt bzw. ausgewählt
        /// </summary>
        /// <param name="davor"></param>
        /// <param name="dahinter"></param>
        private void NeueFunktionEinfügen(string davor, string dahinter)
        {
            // Frames use the fixed version "RAHM" for the function list; messages use the joined
            // version, for example "D96A".
            string funktionsVersion = "RAHM"; // für Rahmen
            if (!profilTyp.Equals("rahmen"))
                funktionsVersion = msgVersion + msgRelease; // für Nachricht

            // The dialog is disposed when the block ends, after its selection has been read.
            using (FunktionDialog dlgFunction = new FunktionDialog(funktionsVersion))
            {
                dlgFunction.ShowDialog(this);
                // The result is read from the dialog after it closes.
                if (dlgFunction.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    // An empty selection leaves the current mapping unchanged and only notifies
                    // the user.
                    if (dlgFunction.GewählteFunktion.Equals(""))
                    {
                        WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es wurde keine Funktion gewählt!"));
                        return;
                    }
                    else
                    {
                        // The old mapping is cleared first; it survives only as far as the caller
                        // passed it in through davor or dahinter.
                        this.ZuordnungAufheben();

                        if (dlgFunction.Berechnet == true)
                            this.ZuordnungEdifact(davor + dlgFunction.GewählteFunktion + dahinter);
                        else
                        {
                            // Enum.Parse throws ArgumentException if the chosen name is not a
                            // member of Funktionen.
                            string funktionsText = FunktionsAuswahl((EdifactEnums.Funktionen)Enum.Parse(typeof(EdifactEnums.Funktionen), dlgFunction.GewählteFunktion), dlgFunction.GewählterQualifierCode, dlgFunction.GewählterQualifier);
                            // For example davor "#PS#42#PE#" with NachrichtenAnzahl gives
                            // "#PS#42#PE##FS#AnzahlNachrichtenOderGruppen()#FE#".
                            this.ZuordnungEdifact(davor + "#FS#" + funktionsText + "#FE#" + dahinter);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// einfügen einer Funktion oder eines Nachrichtenprofils
        /// </summary>
        private void FunktionEinfügen()
        {
            // Kombinationsdialog anzeigen wenn ein Element des Baumes für die
            // Zuordnung vorhanden ist
            string hinter = "";
            // Both parts stay empty when no mapping exists, so the new function replaces nothing.
            string davor = "";
            bool cancel = false;

            // The combination dialog appears only when the focused item already has a mapping;
            // requires a focused item.
            if (!this.tlvEdifactStruktur.FocusedItem.SubItems[this.colZuordnung.Index].Text.Equals(""))
            {
                // Disposed after its choice has been read.
                using (KombinationDialog kombiDlg = new KombinationDialog())
                {
                    kombiDlg.ShowDialog(this);
                    // Dahinter places the new function after the old mapping, so the old mapping
                    // goes into davor; Davor does the reverse. With neither set, the old mapping
                    // is discarded once NeueFunktionEinfügen clears it.
                    if (kombiDlg.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        if (kombiDlg.Dahinter)
                            davor = this.tlvEdifactStruktur.FocusedItem.SubItems[this.colZuordnung.Index].Text;
                        else if (kombiDlg.Davor)
                            hinter = this.tlvEdifactStruktur.FocusedItem.SubItems[this.colZuordnung.Index].Text;
                    }
                    else
                        cancel = true;
                }
            }

            // Cancelling the combination dialog leaves the mapping untouched.
            if (!cancel)
            {
                // Neue Funktion einfügen!
                this.NeueFunktionEinfügen(davor, hinter);
            }
        }

        /// <summary>
        /// einfügen eines anderen Nachrichtentyps in die bestehende Nachricht 
        /// </summary>
        private void NachrichtEinfügen()
        {
            // Only profiles of type "message" are offered.
            using (EdifactProfilDialog dialog = new EdifactProfilDialog(this.user, "message"))
            {
                // The dialog gets the same MDI parent as this form.
                dialog.MdiParent = MdiParent;
                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    // The selected profile's type, version and release are read from the database.
                    string[] nachrichtenInfo = EdifactParser.GetNachrichtenInfo(this.dbConn, dialog.ProfilID.ToString());
                    // The description joins them without a space, for example "ORDERS:D96A",
                    // unlike the "type: version" label populateTreeview writes.
                    this.tlvEdifactStruktur.FocusedItem.SubItems[this.colBeschreibung.Index].Text = nachrichtenInfo[0] + ":" + nachrichtenInfo[1] + nachrichtenInfo[2];
                    // The profile ID is stored as the mapping; SaveNodes writes it to the mapping
                    // child and addTlvItem reads it back for message slots.
                    this.tlvEdifactStruktur.FocusedItem.SubItems[this.colZuordnung.Index].Text = dialog.ProfilID.ToString();
                }
            }
        }

        /// <summary>
        /// Zuordnung soll kopiert werden.
        /// </summary>
        private void ZuordnungKopieren()
        {
            if (!this.tlvEdifactStruktur.FocusedItem.SubItems[this.colZuordnung.Index].Text.Equals(""))
            {
                // An empty mapping leaves the clipboard unchanged; true keeps the text on the
                // clipboard after the application exits.
                System.Windows.Forms.Clipboard.SetDataObject(this.tlvEdifactStruktur.FocusedItem.SubItems[this.colZuordnung.Index].Text, true);
            }
        }

        /// <summary>
        /// Einfügen der Zuordnung in den DomainEditor.
        /// </summary>
        private void ZuordnungEinfügen()
        {
            // The clipboard is read when the command runs, so it can hold text from any
            // application.
            System.Windows.Forms.IDataObject dataObject = System.Windows.Forms.Clipboard.GetDataObject();
            // Without text on the clipboard GetData returns null, and the mapping text becomes
            // empty.
            this.tlvEdifactStruktur.FocusedItem.SubItems[this.colZuordnung.Index].Text = (string)dataObject.GetData(typeof(string));
        }

        /// <summary>
        /// Nachrichteneinschub (über das aktuelle Element) oder Nachricht löschen.
        /// </summary>
        private void NachrichtLöschen()
        {
            // falls der Einschub gelöscht wird
            if (NummerElement(this.tlvEdifactStruktur.FocusedItem) > 0)
            {
                // A repeated message slot (number above 0) is removed entirely.
                this.ElementLöschen(this.tlvEdifactStruktur.FocusedItem);
            }
            // letzte Nachricht soll gelöscht werden, damit Zuordnung und kommentar aufgehoben wird
            else if (LetztesElement(this.tlvEdifactStruktur.FocusedItem))
            {
                // The first slot stays in the tree; only its reference and description are
                // cleared, under a temporary lift of Protected.
                this.tlvEdifactStruktur.Protected = false;
                this.tlvEdifactStruktur.FocusedItem.SubItems[this.colZuordnung.Index].Text = "";
                this.tlvEdifactStruktur.FocusedItem.SubItems[this.colBeschreibung.Index].Text = "";
                this.tlvEdifactStruktur.Protected = true;
            }
            else
            {
                // The first slot can be cleared only when no further slot follows it.
                WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es kann muss immer das letzte Element eines Typs gelöscht werden!"));
            }
            this.UpdateButtons();
        }

        /// <summary>
        /// Eine Datenstruktur wird dem aktuellen Element (Profil, Nachricht) zugeordnet.
        /// </summary>
        private void ElementZuordnen()
        {
            // Kombinationsdialog anzeigen wenn ein Element des Baumes für die
            // Zuordnung vorhanden ist
            string hinter = "";
            // Both parts stay empty when no mapping exists yet.
            string davor = "";
            bool cancel = false;

            // As in FunktionEinfügen, an existing mapping raises the question where the new part
            // goes.
            if (!this.tlvEdifactStruktur.FocusedItem.SubItems[this.colZuordnung.Index].Text.Equals(""))
            {
                using (KombinationDialog kombiDlg = new KombinationDialog())
                {
                    // Dahinter keeps the old mapping in front of the new part and Davor keeps it
                    // behind; cancel stops the whole mapping.
                    if (kombiDlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        if (kombiDlg.Dahinter)
                            davor = this.tlvEdifactStruktur.FocusedItem.SubItems[this.colZuordnung.Index].Text;
                        else if (kombiDlg.Davor)
                            hinter = this.tlvEdifactStruktur.FocusedItem.SubItems[this.colZuordnung.Index].Text;
                    }
                    else
                        cancel = true;
                }
            }

            // zuordnung stays empty if the function dialog is cancelled, so the mapping is then
            // rewritten as just davor plus hinter.
            if (!cancel)
            {
                // Filled by one of the three forms: a raw computed function, a function around the
                // data ID, or the bare data ID.
                string zuordnung = "";

                // ist es als Funktionsargument?
                if (System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Soll die Zuordnung Argument einer Funktion sein?"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Funktionsargument?"), System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    // The dialog receives the joined version and the focused data item's ID; for a
                    // frame both version fields are null and the joined text is empty.
                    using (FunktionDialog dlgFunction = new FunktionDialog(msgVersion + msgRelease, this.tvDatenstruktur.FocusedItem.SubItems[this.colStrukturID.Index].Text))
                    {
                        if (dlgFunction.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                        {
                            // A computed function is used as returned, without markers and without
                            // the data ID.
                            if (dlgFunction.Berechnet == true)
                            {
                                zuordnung = dlgFunction.GewählteFunktion;
                            }
                            else
                            {
                                // A position list becomes "#LS##PS#id#PE##LE#" with no #FS# and
                                // #FE# around it.
                                if (dlgFunction.GewählteFunktion.Equals("Positionsliste"))
                                {
                                    // Uses the four-argument overload, which puts the data ID
                                    // wrapped in #PS# and #PE# in the argument position.
                                    zuordnung = this.FunktionsAuswahl((EdifactEnums.Funktionen)(Enum.Parse(typeof(EdifactEnums.Funktionen), dlgFunction.GewählteFunktion)), "#PS#" + this.tvDatenstruktur.FocusedItem.SubItems[this.colStrukturID.Index].Text + "#PE#", dlgFunction.GewählterQualifierCode, dlgFunction.GewählterQualifier);
                                }
                                else
                                {
                                    // Every other function is wrapped in #FS# and #FE#, for
                                    // example "#FS#DatumFormatieren(#PS#42#PE#, X, Y, D96A)#FE#".
                                    zuordnung = "#FS#" + this.FunktionsAuswahl((EdifactEnums.Funktionen)(Enum.Parse(typeof(EdifactEnums.Funktionen), dlgFunction.GewählteFunktion)), "#PS#" + this.tvDatenstruktur.FocusedItem.SubItems[this.colStrukturID.Index].Text + "#PE#", dlgFunction.GewählterQualifierCode, dlgFunction.GewählterQualifier) + "#FE#";
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Zuordnung alleine oder im Kontext
                    zuordnung = "#PS#" + this.tvDatenstruktur.FocusedItem.SubItems[this.colStrukturID.Index].Text + "#PE#";
                }

                // Clears the old mapping and its colours before the combined text is written.
                this.ZuordnungAufheben();
                this.ZuordnungEdifact(davor + zuordnung + hinter);
            }
            // Marked as edited even when the user cancelled.
            this.bearbeitet = true;
            this.UpdateButtons();
        }

        /// <summary>
        /// Wenn kein Element im Baum der Datenstrukturdoku angeklickt ist, kann auch keine Zuordnung erfolgen
        /// (Doppelklick ignorieren).
        /// </summary>
        /// <returns></returns>
        private bool ZuordnungMöglich()
        {
            // Requires a focused data item that is a leaf, since only leaves carry an ID to map.
            if (this.tvDatenstruktur.FocusedItem == null)
            {
                return false;
            }

            // Data items with children are groups and cannot be mapped.
            if (this.tvDatenstruktur.FocusedItem.Items.Count > 0)
            {
                return false;
            }

            // The structure side also needs a focused leaf; containers never receive mappings.
            if (this.tlvEdifactStruktur.FocusedItem == null)
            {
                return false;
            }

            if (this.tlvEdifactStruktur.FocusedItem.Items.Count > 0)
            {
                return false;
            }

            // Reached only with focused leaf items in both trees.
            return true;
        }

        /// <summary>
        /// Prüft ob die Zuordnung bereits exisitiert.
        /// </summary>
        /// <returns></returns>
        private bool ZuordnungExistiert()
        {
            // Any non-empty mapping text counts, whether data reference, function or profile ID.
            if (this.tlvEdifactStruktur.FocusedItem != null)
            {
                if (!this.tlvEdifactStruktur.FocusedItem.SubItems[this.colZuordnung.Index].Text.Equals(""))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Rekursive Suche nach Objekt- Feldnamen bzw. Objektnamen im
        /// Baum der Datenstrukturdoku. Eine Mehrfachsuche ist möglich (Weiter)
        /// </summary>
        /// <param name="objekt"></param>
        /// <param name="top"></param>
        private void ObjektSuche(string objekt, bool top)
        {
            // Starting at the top scrolls to the first item and selects the top item; the search
            // then continues from there.
            if (top)
            {
                // Makes the first item visible so that TopItem refers to it.
                this.tvDatenstruktur.Items[0].EnsureVisible();

                this.tvDatenstruktur.TopItem.Selected = true;
                this.tvDatenstruktur.TopItem.Focused = true;
            }

            // "*" means no search: the call only repositions at the top, which is how the No
            // answer below ends a search.
            if (!objekt.Equals("*"))
            {
                // Gives the tree focus so that the selection stepping applies to it.
                this.tvDatenstruktur.Select();

                // Expanding everything lets SelectNextItem visit nested items too.
                this.tvDatenstruktur.ExpandAll();
                // Steps forward from the current selection until the end of the tree.
                while (this.tvDatenstruktur.SelectNextItem())
                {
                    // Case-insensitive substring match on the item text, for example "name"
                    // matches "Kundenname"; the first match stays selected for the next "Weiter".
                    if (this.tvDatenstruktur.FocusedItem.Text.ToLower().IndexOf(objekt.ToLower()) != -1)
                    {
                        this.tvDatenstruktur.FocusedItem.Selected = true;
                        return;
                    }
                }

                // falls eine weitersuche stattfinden soll
                if (System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Ende der Liste wurde erreicht.\nDie Suche am Listenanfang fortsetzen?"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Listenende"), System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    // Yes restarts the search from the top through a recursive call.
                    this.ObjektSuche(objekt, true);
                }
                else
                {
                    // No ends the search with the top item selected.
                    this.ObjektSuche("*", true);
                }
            }
        }

        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components only when called from Dispose rather than from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        protected override DatabaseLibrary.Base.IDatensatz Datensatz
        {
            // The editor has no single record; its content is the tree and the profile fields.
            get { return null; }
        }
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EdifactMappingEditor));
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer2 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.cmEdifactStruktur = new System.Windows.Forms.ContextMenu();
            this.miFunktion = new System.Windows.Forms.MenuItem();
            this.miWiederholen = new System.Windows.Forms.MenuItem();
            this.miElementLöschen = new System.Windows.Forms.MenuItem();
            this.miAufheben = new System.Windows.Forms.MenuItem();
            this.miZuordnungKopieren = new System.Windows.Forms.MenuItem();
            this.miZuordnungEinfügen = new System.Windows.Forms.MenuItem();
            this.miUnterknotenErweitern = new System.Windows.Forms.MenuItem();
            this.miNachrichtEinfügen = new System.Windows.Forms.MenuItem();
            this.miNachrichtLöschen = new System.Windows.Forms.MenuItem();
            this.tlvEdifactStruktur = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListView();
            this.colStruktur = new System.Windows.Forms.ColumnHeader();
            this.colMK = new System.Windows.Forms.ColumnHeader();
            this.colWiederholung = new System.Windows.Forms.ColumnHeader();
            this.colTyp = new System.Windows.Forms.ColumnHeader();
            this.colMin = new System.Windows.Forms.ColumnHeader();
            this.colMax = new System.Windows.Forms.ColumnHeader();
            this.colBeschreibung = new System.Windows.Forms.ColumnHeader();
            this.colZuordnung = new System.Windows.Forms.ColumnHeader();
            this.colNummer = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tvDatenstruktur = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListView();
            this.colStrukturName = new System.Windows.Forms.ColumnHeader();
            this.colStrukturID = new System.Windows.Forms.ColumnHeader();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbZielobjekt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbNachrichtenVersion = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.labelNachricht = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbNachrichtenTyp = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbProfilTyp = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbProfilName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbProfilID = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buSuchen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbObjektSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.buÜbertragen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buÜbertragenAufheben = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            //
            // buAbbrechen
            //
            this.buAbbrechen.Location = new System.Drawing.Point(221, 379);
            this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
            //
            // toolStripBase
            //
            this.toolStripBase.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripBase_ItemClicked);
            //
            // tsBearbeiten
            //
            this.tsBearbeiten.ToolTipText = "Bearbeitet eine Funktion oder Zuordnung.";
            //
            // tsKopieren
            //
            this.tsKopieren.Text = "Wiederholen";
            this.tsKopieren.ToolTipText = "Wiederholt das ausgewählte Element.";
            this.tsKopieren.Visible = true;
            //
            // tsLöschen
            //
            this.tsLöschen.ToolTipText = "Löscht eine Zuordnung bzw. ein Element.";
            //
            // tsNeu
            //
            this.tsNeu.ToolTipText = "Fügt eine neue Funktion ein";
            //
            // tsSpeichern
            //
            this.tsSpeichern.ToolTipText = "Speichert das Profil";
            //
            // tsVerwerfen
            //
            this.tsVerwerfen.Visible = false;
            //
            // buErweitern
            //
            this.buErweitern.Location = new System.Drawing.Point(280, 376);
            this.buErweitern.Size = new System.Drawing.Size(38, 25);
            //
            // buOK
            //
            this.buOK.Location = new System.Drawing.Point(125, 379);
            this.buOK.Size = new System.Drawing.Size(86, 25);
            //
            // cmEdifactStruktur
            //
            this.cmEdifactStruktur.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miFunktion,
            this.miWiederholen,
            this.miElementLöschen,
            this.miAufheben,
            this.miZuordnungKopieren,
            this.miZuordnungEinfügen,
            this.miUnterknotenErweitern,
            this.miNachrichtEinfügen,
            this.miNachrichtLöschen});
            //
            // miFunktion
            //
            this.miFunktion.Index = 0;
            this.miFunktion.Text = "Funktion";
            this.miFunktion.Click += new System.EventHandler(this.miFunktion_Click);
            //
            // miWiederholen
            //
            this.miWiederholen.Index = 1;
            this.miWiederholen.Text = "Element Wiederholen";
            this.miWiederholen.Click += new System.EventHandler(this.miWiederholen_Click);
            //
            // miElementLöschen
            //
            this.miElementLöschen.Index = 2;
            this.miElementLöschen.Text = "Element Löschen";
            this.miElementLöschen.Click += new System.EventHandler(this.miElementLöschen_Click);
            //
            // miAufheben
            //
            this.miAufheben.Index = 3;
            this.miAufheben.Text = "Zuordnung aufheben";
            this.miAufheben.Click += new System.EventHandler(this.miAufheben_Click);
            //
            // miZuordnungKopieren
            //
            this.miZuordnungKopieren.Index = 4;
            this.miZuordnungKopieren.Text = "Zuordnung kopieren";
            this.miZuordnungKopieren.Click += new System.EventHandler(this.miZuordnungKopieren_Click);
            //
            // miZuordnungEinfügen
            //
            this.miZuordnungEinfügen.Index = 5;
            this.miZuordnungEinfügen.Text = "Zuordnung einfügen";
            this.miZuordnungEinfügen.Click += new System.EventHandler(this.miZuordnungEinfügen_Click);
            //
            // miUnterknotenErweitern
            //
            this.miUnterknotenErweitern.Index = 6;
            this.miUnterknotenErweitern.Text = "Alle Unterknoten erweitern";
            this.miUnterknotenErweitern.Click += new System.EventHandler(this.miUnterknotenErweitern_Click);
            //
            // miNachrichtEinfügen
            //
            this.miNachrichtEinfügen.Index = 7;
            this.miNachrichtEinfügen.Text = "Nachrichtenprofil einfügen";
            this.miNachrichtEinfügen.Click += new System.EventHandler(this.miNachrichtEinfügen_Click);
            //
            // miNachrichtLöschen
            //
            this.miNachrichtLöschen.Index = 8;
            this.miNachrichtLöschen.Text = "Nachrichtenprofil löschen";
            this.miNachrichtLöschen.Click += new System.EventHandler(this.miNachrichtLöschen_Click);
            //
            // tlvEdifactStruktur
            //
            this.tlvEdifactStruktur.AllowColumnReorder = true;
            this.tlvEdifactStruktur.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tlvEdifactStruktur.BackColor = System.Drawing.Color.Beige;
            this.tlvEdifactStruktur.CollapseOnDblClick = true;
            this.tlvEdifactStruktur.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colStruktur,
            this.colMK,
            this.colWiederholung,
            this.colTyp,
            this.colMin,
            this.colMax,
            this.colBeschreibung,
            this.colZuordnung,
            this.colNummer});
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tlvEdifactStruktur.Comparer = treeListViewItemCollectionComparer1;
            this.tlvEdifactStruktur.ContextMenu = this.cmEdifactStruktur;
            this.tlvEdifactStruktur.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvEdifactStruktur.GridLines = true;
            this.tlvEdifactStruktur.HideSelection = false;
            this.tlvEdifactStruktur.Location = new System.Drawing.Point(0, 19);
            this.tlvEdifactStruktur.Name = "tlvEdifactStruktur";
            this.tlvEdifactStruktur.Protected = true;
            this.tlvEdifactStruktur.Size = new System.Drawing.Size(544, 389);
            this.tlvEdifactStruktur.SmallImageList = this.imageList1;
            this.tlvEdifactStruktur.SucheErmöglichen = false;
            this.tlvEdifactStruktur.TabIndex = 57;
            this.tlvEdifactStruktur.UseCompatibleStateImageBehavior = false;
            this.tlvEdifactStruktur.DoubleClick += new System.EventHandler(this.tlvEdifactStruktur_DoubleClick);
            this.tlvEdifactStruktur.SelectedIndexChanged += new System.EventHandler(this.tlvEdifactStruktur_SelectedIndexChanged);
            //
            // colStruktur
            //
            this.colStruktur.Text = "Struktur";
            this.colStruktur.Width = 141;
            //
            // colMK
            //
            this.colMK.Text = "M/K";
            this.colMK.Width = 33;
            //
            // colWiederholung
            //
            this.colWiederholung.Text = "W";
            this.colWiederholung.Width = 27;
            //
            // colTyp
            //
            this.colTyp.Text = "Typ";
            this.colTyp.Width = 32;
            //
            // colMin
            //
            this.colMin.Text = "Min";
            this.colMin.Width = 34;
            //
            // colMax
            //
            this.colMax.Text = "Max";
            this.colMax.Width = 34;
            //
            // colBeschreibung
            //
            this.colBeschreibung.Text = "Beschreibung";
            this.colBeschreibung.Width = 134;
            //
            // colZuordnung
            //
            this.colZuordnung.Text = "Zuordnung";
            this.colZuordnung.Width = 74;
            //
            // colNummer
            //
            this.colNummer.Text = "Nr";
            this.colNummer.Width = 31;
            //
            // imageList1
            //
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            //
            // tvDatenstruktur
            //
            this.tvDatenstruktur.AllowColumnReorder = true;
            this.tvDatenstruktur.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.tvDatenstruktur.BackColor = System.Drawing.Color.Beige;
            this.tvDatenstruktur.CollapseOnDblClick = true;
            this.tvDatenstruktur.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colStrukturName,
            this.colStrukturID});
            treeListViewItemCollectionComparer2.Column = 0;
            treeListViewItemCollectionComparer2.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tvDatenstruktur.Comparer = treeListViewItemCollectionComparer2;
            this.tvDatenstruktur.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tvDatenstruktur.GridLines = true;
            this.tvDatenstruktur.HideSelection = false;
            this.tvDatenstruktur.Location = new System.Drawing.Point(0, 60);
            this.tvDatenstruktur.Name = "tvDatenstruktur";
            this.tvDatenstruktur.Protected = true;
            this.tvDatenstruktur.Size = new System.Drawing.Size(344, 436);
            this.tvDatenstruktur.SmallImageList = this.imageList2;
            this.tvDatenstruktur.SucheErmöglichen = false;
            this.tvDatenstruktur.TabIndex = 60;
            this.tvDatenstruktur.UseCompatibleStateImageBehavior = false;
            this.tvDatenstruktur.DoubleClick += new System.EventHandler(this.tvDatenstruktur_DoubleClick);
            this.tvDatenstruktur.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tvDatenstruktur_MouseMove);
            //
            // colStrukturName
            //
            this.colStrukturName.Text = "Name";
            this.colStrukturName.Width = 247;
            //
            // colStrukturID
            //
            this.colStrukturID.Text = "ZuordnungsID";
            this.colStrukturID.Width = 92;
            //
            // imageList2
            //
            this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.cbZielobjekt);
            this.groupBox1.Controls.Add(this.tbNachrichtenVersion);
            this.groupBox1.Controls.Add(this.labelNachricht);
            this.groupBox1.Controls.Add(this.tbNachrichtenTyp);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.tbProfilTyp);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbProfilName);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbProfilID);
            this.groupBox1.Location = new System.Drawing.Point(408, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(544, 88);
            this.groupBox1.TabIndex = 63;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Profil";
            //
            // cbZielobjekt
            //
            this.cbZielobjekt.Location = new System.Drawing.Point(320, 56);
            this.cbZielobjekt.Name = "cbZielobjekt";
            this.cbZielobjekt.Size = new System.Drawing.Size(136, 23);
            this.cbZielobjekt.TabIndex = 9;
            this.cbZielobjekt.Text = "Zielobjekt";
            this.cbZielobjekt.SelectedIndexChanged += new System.EventHandler(this.cbZielobjekt_SelectedIndexChanged);
            //
            // tbNachrichtenVersion
            //
            this.tbNachrichtenVersion.BackColor = System.Drawing.SystemColors.Info;
            this.tbNachrichtenVersion.Enabled = false;
            this.tbNachrichtenVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNachrichtenVersion.Location = new System.Drawing.Point(272, 56);
            this.tbNachrichtenVersion.Name = "tbNachrichtenVersion";
            this.tbNachrichtenVersion.Size = new System.Drawing.Size(40, 21);
            this.tbNachrichtenVersion.TabIndex = 8;
            //
            // labelNachricht
            //
            this.labelNachricht.Location = new System.Drawing.Point(136, 56);
            this.labelNachricht.Name = "labelNachricht";
            this.labelNachricht.Size = new System.Drawing.Size(64, 23);
            this.labelNachricht.TabIndex = 7;
            this.labelNachricht.Text = "Nachricht";
            this.labelNachricht.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbNachrichtenTyp
            //
            this.tbNachrichtenTyp.BackColor = System.Drawing.SystemColors.Info;
            this.tbNachrichtenTyp.Enabled = false;
            this.tbNachrichtenTyp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNachrichtenTyp.Location = new System.Drawing.Point(200, 56);
            this.tbNachrichtenTyp.Name = "tbNachrichtenTyp";
            this.tbNachrichtenTyp.Size = new System.Drawing.Size(72, 21);
            this.tbNachrichtenTyp.TabIndex = 6;
            //
            // label5
            //
            this.label5.Location = new System.Drawing.Point(16, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 23);
            this.label5.TabIndex = 5;
            this.label5.Text = "Typ";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbProfilTyp
            //
            this.tbProfilTyp.BackColor = System.Drawing.SystemColors.Info;
            this.tbProfilTyp.Enabled = false;
            this.tbProfilTyp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbProfilTyp.Location = new System.Drawing.Point(56, 56);
            this.tbProfilTyp.Name = "tbProfilTyp";
            this.tbProfilTyp.Size = new System.Drawing.Size(64, 21);
            this.tbProfilTyp.TabIndex = 4;
            //
            // label3
            //
            this.label3.Location = new System.Drawing.Point(136, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 23);
            this.label3.TabIndex = 3;
            this.label3.Text = "Name";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbProfilName
            //
            this.tbProfilName.Location = new System.Drawing.Point(200, 24);
            this.tbProfilName.Name = "tbProfilName";
            this.tbProfilName.Size = new System.Drawing.Size(256, 21);
            this.tbProfilName.TabIndex = 2;
            //
            // label2
            //
            this.label2.Location = new System.Drawing.Point(16, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 23);
            this.label2.TabIndex = 1;
            this.label2.Text = "Nr";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbProfilID
            //
            this.tbProfilID.BackColor = System.Drawing.SystemColors.Info;
            this.tbProfilID.Enabled = false;
            this.tbProfilID.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbProfilID.Location = new System.Drawing.Point(56, 24);
            this.tbProfilID.Name = "tbProfilID";
            this.tbProfilID.Size = new System.Drawing.Size(64, 21);
            this.tbProfilID.TabIndex = 0;
            //
            // groupBox2
            //
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox2.Controls.Add(this.buSuchen);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.tbObjektSuche);
            this.groupBox2.Controls.Add(this.tvDatenstruktur);
            this.groupBox2.Location = new System.Drawing.Point(0, 48);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(344, 496);
            this.groupBox2.TabIndex = 64;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Schnittstellenobjekte";
            //
            // buSuchen
            //
            this.buSuchen.Location = new System.Drawing.Point(256, 24);
            this.buSuchen.Name = "buSuchen";
            this.buSuchen.Size = new System.Drawing.Size(80, 23);
            this.buSuchen.TabIndex = 63;
            this.buSuchen.Text = "Suchen";
            this.toolTip.SetToolTip(this.buSuchen, "Leertaste drücken, um den Button zu aktivieren");
            this.buSuchen.Click += new System.EventHandler(this.buSuchen_Click);
            //
            // label1
            //
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 23);
            this.label1.TabIndex = 62;
            this.label1.Text = "Suchbegriff";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbObjektSuche
            //
            this.tbObjektSuche.AcceptsReturn = true;
            this.tbObjektSuche.AcceptsTab = true;
            this.tbObjektSuche.Location = new System.Drawing.Point(88, 24);
            this.tbObjektSuche.Name = "tbObjektSuche";
            this.tbObjektSuche.Size = new System.Drawing.Size(160, 21);
            this.tbObjektSuche.TabIndex = 61;
            this.tbObjektSuche.Text = "*";
            this.tbObjektSuche.TextChanged += new System.EventHandler(this.tbObjektSuche_TextChanged);
            //
            // groupBox4
            //
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.tlvEdifactStruktur);
            this.groupBox4.Location = new System.Drawing.Point(408, 136);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(544, 408);
            this.groupBox4.TabIndex = 66;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Struktur";
            //
            // buÜbertragen
            //
            this.buÜbertragen.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buÜbertragen.Location = new System.Drawing.Point(352, 200);
            this.buÜbertragen.Name = "buÜbertragen";
            this.buÜbertragen.Size = new System.Drawing.Size(48, 23);
            this.buÜbertragen.TabIndex = 67;
            this.buÜbertragen.Text = ">";
            this.toolTip.SetToolTip(this.buÜbertragen, "Leertaste drücken, um den Button zu aktivieren");
            this.buÜbertragen.Click += new System.EventHandler(this.buÜbertragen_Click);
            //
            // buÜbertragenAufheben
            //
            this.buÜbertragenAufheben.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buÜbertragenAufheben.Location = new System.Drawing.Point(352, 232);
            this.buÜbertragenAufheben.Name = "buÜbertragenAufheben";
            this.buÜbertragenAufheben.Size = new System.Drawing.Size(48, 23);
            this.buÜbertragenAufheben.TabIndex = 68;
            this.buÜbertragenAufheben.Text = "<";
            this.toolTip.SetToolTip(this.buÜbertragenAufheben, "Leertaste drücken, um den Button zu aktivieren");
            this.buÜbertragenAufheben.Click += new System.EventHandler(this.buÜbertragenAufheben_Click);
            //
            // EdifactMappingEditor
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(952, 547);
            this.Controls.Add(this.buÜbertragenAufheben);
            this.Controls.Add(this.buÜbertragen);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EdifactMappingEditor";
            this.Text = "Mapping Editor";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolStripBase, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.groupBox4, 0);
            this.Controls.SetChildIndex(this.buÜbertragen, 0);
            this.Controls.SetChildIndex(this.buÜbertragenAufheben, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Chooses the tree-building branch in InitTVEdifactstruktur: profil, insert, nachricht or
        /// rahmen.
        /// </summary>
        private EDIFACT.EdifactEnums.Bearbeitungstyp bearbeitungsTyp;
        /// <summary>
        /// Profile ID as text: "0" for a profile without a row yet, otherwise used for loading and
        /// in the WHERE clause of the overwrite.
        /// </summary>
        private string profilID;
        /// <summary>
        /// "message" or "rahmen"; it decides which header controls are shown, which root element is
        /// saved and which function version is used.
        /// </summary>
        private string profilTyp;
        /// <summary>
        /// Display name; replaced by the name from the save dialog when a new row is written.
        /// </summary>
        private string profilName;
        /// <summary>
        /// Message type, also used to find the nested enum of target objects and in message loads.
        /// </summary>
        private string msgTyp;
        /// <summary>
        /// First character of the directory version, for example "D" from "D96A".
        /// </summary>
        private string msgVersion;
        /// <summary>
        /// Rest of the directory version after the first character, for example "96A"; always used
        /// joined to msgVersion.
        /// </summary>
        private string msgRelease;
        private string msgContrAgency;
        /// <summary>
        /// The same Beige as the designer sets as the structure tree's BackColor, so
        /// ZuordnungAufheben restores the normal look.
        /// </summary>
        private System.Drawing.Color notSelectColor = System.Drawing.Color.Beige;
        /// <summary>
        /// true only after the profile constructor; makes ProfilSpeichern offer to overwrite the
        /// row of profilID.
        /// </summary>
        private bool geladenesProfil;
        /// <summary>
        /// Set by editing actions and read by UpdateButtons to enable Save.
        /// </summary>
        private bool bearbeitet;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenu cmEdifactStruktur;
        private System.Windows.Forms.MenuItem miAufheben;
        /// <summary>
        /// Added first to the structure tree's columns, so its Index is 0, which
        /// ServiceSegmentEintragen relies on when it uses that index to address the first root
        /// item.
        /// </summary>
        private System.Windows.Forms.ColumnHeader colStruktur;
        /// <summary>
        /// Structure tree on the right; its items hold all profile data, which SaveNodes turns into
        /// XML.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.TreeListView.TreeListView tlvEdifactStruktur;
        private System.Windows.Forms.ColumnHeader colMK;
        private System.Windows.Forms.ColumnHeader colTyp;
        private System.Windows.Forms.ColumnHeader colMin;
        private System.Windows.Forms.ColumnHeader colMax;
        private System.Windows.Forms.ColumnHeader colWiederholung;
        private System.Windows.Forms.ColumnHeader colBeschreibung;
        private System.Windows.Forms.ColumnHeader colZuordnung;
        private System.Windows.Forms.MenuItem miFunktion;
        /// <summary>
        /// The Nr column holds occurrence numbers as text, counted from 0 within a run of equally
        /// named items.
        /// </summary>
        private System.Windows.Forms.ColumnHeader colNummer;
        private System.Windows.Forms.MenuItem miWiederholen;
        private System.Windows.Forms.MenuItem miElementLöschen;
        private System.Windows.Forms.MenuItem miZuordnungKopieren;
        private System.Windows.Forms.MenuItem miZuordnungEinfügen;
        private System.Windows.Forms.MenuItem miUnterknotenErweitern;
        private System.Windows.Forms.MenuItem miNachrichtEinfügen;
        private System.Windows.Forms.MenuItem miNachrichtLöschen;
        private System.Windows.Forms.ColumnHeader colStrukturName;
        /// <summary>
        /// Holds the data object ID that mappings embed between #PS# and #PE#.
        /// </summary>
        private System.Windows.Forms.ColumnHeader colStrukturID;
        /// <summary>
        /// Data-object tree on the left; only its leaf items can be mapped.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.TreeListView.TreeListView tvDatenstruktur;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbProfilName;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbProfilTyp;
        private System.Windows.Forms.GroupBox groupBox4;
        private WindowsControlLibrary.BaseControls.ZephirLabel labelNachricht;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbNachrichtenTyp;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbNachrichtenVersion;
        /// <summary>
        /// Filled from the nested enum named after msgTyp; its selection becomes the mapping of the
        /// first segment.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirComboBox cbZielobjekt;
        /// <summary>
        /// Its label switches between "Suchen" and "Weiter" and decides whether the search starts
        /// at the top.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirButton buSuchen;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbObjektSuche;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbProfilID;
        private WindowsControlLibrary.BaseControls.ZephirButton buÜbertragen;
        private WindowsControlLibrary.BaseControls.ZephirButton buÜbertragenAufheben;
    }
}
