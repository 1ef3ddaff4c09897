/*
 * Provides a Windows Forms editor that maps an EDIFACT message or interchange frame structure,
 * shown as a tree in tlvEdifactStruktur, onto elements of an interface data structure shown in
 * tvDatenstruktur. The constructors set the profile fields (ID, name, type, message type, version,
 * release and agency), and they must do so before InitTVEdifactstruktur and InitTVDatenstruktur
 * run, because both read them to fill the two trees. Loading turns XML from EdifactParser or from
 * the segment table into tree items through addTlvItem. Saving goes the other way: SaveNodes
 * writes the tree into an XML document, and ProfilSpeichern stores that document as a blob row.
 * Mapping texts are built from marker-wrapped pieces, #PS#…#PE# for an interface element ID and
 * #FS#…#FE# for a function call, and are kept in the Zuordnung column. The menu handlers and the
 * base-form actions work on the focused structure item, set the shared bearbeitet flag and call
 * UpdateButtons to decide which actions are enabled.
 */
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using System.IO;
using System.Text;

using WindowsControlLibrary.Globalization;

using WindowsControlLibrary;
using WindowsControlLibrary.Strukturen;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Misc;
using Fenvito.Dal.Schema;
using static Fenvito.Dal.Schema.Tables;
using EDIFACT.Dialoge;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace EDIFACT
{
	/// <summary>
	/// Zusammenfassung für EdifactMappingEditor.
	/// </summary>
	public class EdifactMappingEditor : WindowsControlLibrary.ZephirBaseForm
	{
        protected WaWi.Belege.Interfaces.IBeleg beleg;
        protected System.Type belegArt;

        /// <summary>
        /// True when the form was opened on an existing stored profile. ProfilSpeichern then offers
        /// to overwrite that row instead of inserting a new one. Building a new frame resets it to
        /// false.
        /// </summary>
        private bool geladenesProfil;
        /// <summary>
        /// Chooses how InitTVEdifactstruktur fills the structure tree: from a stored profile
        /// (profil), by inserting a profile into or behind the focused item (insert), from the
        /// message definition (nachricht), or as a new frame built in code (rahmen).
        /// </summary>
        private EdifactEnums.Bearbeitungstyp bearbeitungsTyp;
        /// <summary>
        /// Key of the stored profile as text; new messages and frames use "0". It is concatenated
        /// into the UPDATE condition when an existing profile is overwritten, and passed as the ID
        /// to ProfilLaden.
        /// </summary>
        private string profilID;
        /// <summary>
        /// Either "message" or "rahmen". It decides which header fields are visible, which
        /// interface structure is loaded and which root element ProfilSpeichern writes.
        /// </summary>
        private string profilTyp;
        private string profilName;
        /// <summary>
        /// Message type, version, release and controlling agency. Version plus release, for example
        /// "D" + "96A" = "D96A", is the key used for segment lookups, function arguments and the
        /// interface structure.
        /// </summary>
        private string msgTyp;
        private string msgVersion;
        private string msgRelease;
        private string msgContrAgency;

        /// <summary>
        /// Set by the editing actions. UpdateButtons enables the save button only while it is true,
        /// and nothing in this class sets it back to false.
        /// </summary>
        private bool bearbeitet;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenu cmEdifactStruktur;
        private System.Windows.Forms.MenuItem miAufheben;
        /// <summary>
        /// The designer adds the columns in the order Struktur, M/K, W, Typ, Min, Max,
        /// Beschreibung, Zuordnung, Nr, so colStruktur.Index is 0. The code reads and writes cells
        /// through these column indexes rather than through fixed numbers.
        /// </summary>
        private System.Windows.Forms.ColumnHeader colStruktur;
        private WindowsControlLibrary.SpecialControls.TreeListView.TreeListView tlvEdifactStruktur;
        private System.Windows.Forms.ColumnHeader colMK;
        private System.Windows.Forms.ColumnHeader colTyp;
        private System.Windows.Forms.ColumnHeader colMin;
        private System.Windows.Forms.ColumnHeader colMax;
        private System.Windows.Forms.ColumnHeader colWiederholung;
        private System.Windows.Forms.ColumnHeader colBeschreibung;
        private System.Windows.Forms.ColumnHeader colZuordnung;
        private System.Windows.Forms.MenuItem miFunktion;
        private System.Windows.Forms.ColumnHeader colNummer;
        private System.Windows.Forms.MenuItem miWiederholen;
        private System.Windows.Forms.MenuItem miElementLöschen;
        private System.Windows.Forms.MenuItem miZuordnungKopieren;
        private System.Windows.Forms.MenuItem miZuordnungEinfügen;
        private System.Windows.Forms.MenuItem miUnterknotenErweitern;
        private System.Windows.Forms.MenuItem miNachrichtEinfügen;
        private System.Windows.Forms.MenuItem miNachrichtLöschen;
        private System.Windows.Forms.ColumnHeader colStrukturName;
        private System.Windows.Forms.ColumnHeader colStrukturID;

        /// <summary>
        /// Background colour written back to every cell of an item when its mapping is removed. It
        /// matches the Beige BackColor that the designer gives both trees.
        /// </summary>
        private System.Drawing.Color notSelectColor = Color.Beige;
        private WindowsControlLibrary.SpecialControls.TreeListView.TreeListView tvDatenstruktur;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox4;
        private WindowsControlLibrary.BaseControls.ZephirButton buSuchen;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbProfilID;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbProfilName;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbProfilTyp;
        private WindowsControlLibrary.BaseControls.ZephirLabel labelNachricht;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbNachrichtenTyp;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbNachrichtenVersion;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cbZielobjekt;
        private WindowsControlLibrary.BaseControls.ZephirButton buÜbertragen;
        private WindowsControlLibrary.BaseControls.ZephirButton buÜbertragenAufheben;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbObjektSuche;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;

        /// <summary>
        /// Opens the editor without a profile. Only the header and structure setup run, and
        /// bearbeitungsTyp keeps its default value. The user is then asked whether to run
        /// VerzeichnisseEintragenDialog for a fixed folder path before the form is shown.
        /// </summary>
        public EdifactMappingEditor(Benutzerverwaltung.User user) : base(user, CallaTia.LizenzTyp.Edifact, "43")
		{
            this.user = user;
            //
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
            HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.ProfilEditor;
            this.beleg = null;
            this.InitTVEdifactstruktur();

            // Only a Yes answer opens the dialog, and the using block disposes it once ShowDialog
            // returns.
            if (MessageBox.Show(Sprachtools.Translate("Eintragen?"), Sprachtools.Translate("Eintragen"),MessageBoxButtons.YesNo)  ==  DialogResult.Yes)
            {
                using (EDIFACT.Tools.VerzeichnisseEintragenDialog dlgVnE = new EDIFACT.Tools.VerzeichnisseEintragenDialog(this.user,@"C:\Dokumente und Einstellungen\benutzer\Eigene Dateien\dipl\Arbeit\Directories"))
                {
                    dlgVnE.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Opens an existing stored profile by its ID; profilTyp decides whether message
        /// information is read as well. geladenesProfil is set only after both trees are filled, so
        /// a later save offers to overwrite this row.
        /// </summary>
        public EdifactMappingEditor(Benutzerverwaltung.User user, string profilID, string profilTyp) : base(user, CallaTia.LizenzTyp.Edifact, "43")
        {
            this.user = user;
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();

            // The profile name is read through EdifactParser right after this, before
            // InitTVEdifactstruktur copies it into the header field.
            this.profilID = profilID;

            //Profilname holen
            this.profilName = EdifactParser.GetProfilName(dbConn, profilID);

            // Typ des Modes festlegen
            this.bearbeitungsTyp = EdifactEnums.Bearbeitungstyp.profil;
            this.profilTyp = profilTyp;

            // Only message profiles carry a type and version. For a frame profile, msgTyp and the
            // other message fields stay null.
            if (profilTyp.Equals("message"))
            {
                //Nachrichtentyp und Version holen
                string[] messageInfo = EdifactParser.GetNachrichtenInfo(dbConn, profilID);
                // GetNachrichtenInfo returns type, version, release and controlling agency in that
                // order. All four must be set before the trees are filled, because
                // populateTreeview, SegmentStrukturLesen and InitTVDatenstruktur read them.
                this.msgTyp = messageInfo[0];
                this.msgVersion = messageInfo[1];
                this.msgRelease = messageInfo[2];
                this.msgContrAgency = messageInfo[3];
            }

            // Order matters here. First the structure tree is filled from the stored profile with
            // bearbeitungsTyp profil, then the interface tree is filled from msgTyp and version
            // plus release.
            this.InitTVEdifactstruktur();
            this.InitTVDatenstruktur();

            geladenesProfil = true;
        }

        /// <summary>
        /// Creates a new, unsaved message (nachricht) or frame (rahmen) with ID "0". Any other
        /// bearbeitungsTyp leaves both trees and the header fields untouched.
        /// </summary>
        public EdifactMappingEditor(Benutzerverwaltung.User user, EdifactEnums.Bearbeitungstyp bearbeitungsTyp) : base(user, CallaTia.LizenzTyp.Edifact, "43")
        {
            this.user = user;
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();
            this.bearbeitungsTyp = bearbeitungsTyp;

            if (bearbeitungsTyp == EdifactEnums.Bearbeitungstyp.nachricht)
            {
                this.profilTyp = "message";
                this.profilName = "Neue_Nachricht";
                this.profilID = "0";

                //Nachrichtentyp und Version holen
                using (EDIFACT.Dialoge.NachrichtenTypDialog nDlg = new EDIFACT.Dialoge.NachrichtenTypDialog(user))
                {
                    // Cancelling the type dialog sets the form's DialogResult to Cancel and leaves
                    // both trees empty, so the caller can tell that no message was chosen.
                    if (nDlg.ShowDialog() == DialogResult.OK)
                    {
                        this.msgTyp = nDlg.NachrichtenTyp;
                        // The chosen version string is split after its first character, so "D96A"
                        // gives version "D" and release "96A". An empty version string makes
                        // Substring(0,1) throw.
                        this.msgVersion = nDlg.NachrichtenVersion.Substring(0,1);
                        this.msgRelease = nDlg.NachrichtenVersion.Substring(1);
                        // The controlling agency is fixed to "UN" for every new message.
                        this.msgContrAgency = "UN";
                        
                        // Both trees are filled only after the type was chosen, since both need
                        // msgTyp and version plus release.
                        InitTVEdifactstruktur();
                        InitTVDatenstruktur();
                    }
                    else
                        DialogResult = DialogResult.Cancel;
                }
            }
            else if (bearbeitungsTyp == EdifactEnums.Bearbeitungstyp.rahmen)
            {
                // A frame has no message type. InitTVEdifactstruktur builds its service segments
                // in code, and InitTVDatenstruktur loads the "rahmen" interface structure.
                this.profilTyp = "rahmen";
                this.profilName = "Neuer_Rahmen";
                this.profilID = "0";

                //Rahmen initial erstellen
                this.InitTVEdifactstruktur();
                this.InitTVDatenstruktur();
            }
        }

        /// <summary>
        /// Die Edifactstruktur des Mapping-Editors anzeigen
        /// </summary>
        protected void InitTVEdifactstruktur()
        {
            //Profildaten zur Ansicht wparieren
            this.tbProfilID.Text = profilID;
            // The header fields mirror the profile fields, so the constructors must set those
            // fields before calling this method.
            this.tbProfilName.Text = profilName;
            this.tbProfilTyp.Text = profilTyp;

            // The literal comes first, so a null profilTyp, as in the parameterless constructor,
            // takes the else branch instead of throwing.
            if ("message".Equals(this.profilTyp))
            {
                this.labelNachricht.Visible = true;
                this.tbNachrichtenTyp.Visible = true;
                this.tbNachrichtenVersion.Visible = true;
                this.tbNachrichtenTyp.Text = msgTyp;
                this.tbNachrichtenVersion.Text = msgVersion + msgRelease;
                this.cbZielobjekt.Visible = true;

                //Auswahlelemente mit den möglichen
                //Nachrichtenobjekten füllen
                string nTyp = "EDIFACT.EdifactEnums+" + msgTyp;
                // Looks up the nested enum of EdifactEnums named after the message type; for
                // msgTyp "X" the type name is "EDIFACT.EdifactEnums+X". Its member names become
                // the target-object choices. If no such nested enum exists, Type.GetType returns
                // null and Enum.GetNames throws ArgumentNullException.
                Type enumNachricht = Type.GetType(nTyp);
                foreach (string fehlerTyp in Enum.GetNames(enumNachricht))
                    this.cbZielobjekt.Items.Add(fehlerTyp);
            }
            else
            {
                // Frames hide the message fields and the target-object box.
                this.labelNachricht.Visible = false;
                this.tbNachrichtenTyp.Visible = false;
                this.tbNachrichtenVersion.Visible = false;
                this.cbZielobjekt.Visible = false;
            }
            //Edifactstruktur laden
            if (this.bearbeitungsTyp == EdifactEnums.Bearbeitungstyp.profil)
                this.populateTreeview("profil", profilID);
            else if (this.bearbeitungsTyp == EdifactEnums.Bearbeitungstyp.insert)
                this.populateTreeview("insert", profilID);
            else if (this.bearbeitungsTyp == EdifactEnums.Bearbeitungstyp.nachricht)
                this.populateTreeview(msgTyp, msgVersion + msgRelease);
            else if (this.bearbeitungsTyp == EdifactEnums.Bearbeitungstyp.rahmen)
            {
                // For a frame the tree is built in code rather than loaded. geladenesProfil is
                // cleared so that a later save asks for a new name instead of overwriting a row.
                this.EdifactRahmenErzeugen();
                geladenesProfil = false;
                this.InitTVDatenstruktur();
            }
        }

        /// <summary>
        /// Die Datenstruktur des Schnittstellenobjektes anzeigen
        /// </summary>
        protected void InitTVDatenstruktur()
        {
            // The tree is cleared here and again in DatenstrukturEintragen, so the interface tree
            // only holds the structure just loaded.
            this.tvDatenstruktur.Items.Clear();
            
            // This uses Equals on profilTyp, so profilTyp must not be null. The constructors that
            // call this method set it first.
            if (profilTyp.Equals("rahmen"))
            {
                // Frames use the fixed key pair "rahmen"/"----". Messages use their type plus
                // version and release, for example "X"/"D96A".
                EdifactSchnittstelle rs = new EdifactSchnittstelle("rahmen", "----");
                this.DatenstrukturEintragen(rs.Elemente);
                return;
            }

            //Datenstrukturen laden und in der TreeView eintragen
            EdifactSchnittstelle s = new EdifactSchnittstelle(msgTyp, msgVersion + msgRelease);
            this.DatenstrukturEintragen(s.Elemente);
        }

        /// <summary>
        /// Die verschiedenen Elemente der Datenstruktur in die ListView eintragen
        /// </summary>
        /// <param name="item">Der zu durchsuchende Knoten der Datenstruktur</param>
        private void DatenstrukturEintragen(TreeListViewItem item)
        {
            // Only the children of the given root are added, so the root item itself never
            // appears; each child brings its own subtree along.
            this.tvDatenstruktur.Items.Clear();

            foreach (TreeListViewItem nItem in item.Items)
                this.tvDatenstruktur.Items.Add(nItem);
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal: a'b becomes
        /// a''b. Null stays null, and string concatenation then adds nothing.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Reads the XML blob of one segment definition from the segment table and returns the
        /// fifth child of its root element, which addTlvItem then expands under the segment's tree
        /// item. Any exception is reported through ZephirEvents.Notification and yields null. The
        /// finally block closes the stream and the reader and puts back the saved cursor.
        /// </summary>
        private XmlNode SegmentStrukturLesen(string segType, string msgVersion)
        {
            string cmdText = "";
            IDataReaderEx rdr = null;
            StreamReader sr = null;
            Cursor vorherigerCursor = this.Cursor;
            
            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                // The service segments UNS, UNH, UNT and UNA are looked up by tag alone. Every
                // other tag also needs the version column to equal msgVersion, which callers pass
                // as version plus release.
                if (segType.Equals("UNS") || segType.Equals("UNH") || segType.Equals("UNT") || segType.Equals("UNA"))
                    cmdText = "SELECT " + Edifactsegment.bLobsegment.ColumnName + " FROM " + Edifactsegment.TableName + " WHERE " + Edifactsegment.aTag.ColumnName + " = '" + SqlText(segType) + "'";
                else
                {
                    cmdText = "SELECT " + Edifactsegment.bLobsegment.ColumnName + " FROM " + Edifactsegment.TableName + " WHERE " + Edifactsegment.aTag.ColumnName + " = '" + SqlText(segType) + "' AND " + Edifactmessage.aVersion + " = '" + SqlText(msgVersion) + "'";
                }

                // The connection is taken from the user object on each call, before the query
                // runs.
                dbConn = user.Datenbankverbindung;
                rdr = dbConn.getResultReaderEx(cmdText, null);

                // Only the first row of the result is read.
                rdr.Read();

                sr = new StreamReader(rdr.GetStream("blobSegment"));

                xmlDoc.Load(sr.BaseStream);
                // ChildNodes[4] is the fifth child of the root element, so the stored segment XML
                // must keep the segment's structure at that position.
                XmlNode xnSegment = xmlDoc.DocumentElement.ChildNodes[4];

                return xnSegment;
            }
            catch (System.Xml.XmlException exc)
            {
                ZephirEvents.Notification(exc);
                return null;
            }
            catch (Exception exc)
            {
                ZephirEvents.Notification(exc);
                return null;
            }
            finally
            {
                if (sr != null)
                    sr.Close();
                if (rdr != null)
                    rdr.Close();
                //Cursor zurücksetzen
                this.Cursor = vorherigerCursor;
            }
        }

        /// <summary>
        /// Fills the structure tree from XML. With msgType "profil" or "insert", msgVersion carries
        /// the profile ID and EdifactParser.ProfilLaden is used; otherwise the pair is a message
        /// type and version for NachrichtLaden. "insert" writes into or behind the focused
        /// Nachricht item, while every other value rebuilds the whole tree.
        /// </summary>
        private void populateTreeview(string msgType, string msgVersion)
        {
            // convert xml into a DOM object       	 	  	  
            // setup the treeview control
            try
            {
                // The wait cursor covers the database load and the recursive tree build; the
                // finally block always sets the default cursor afterwards.
                this.Cursor = Cursors.WaitCursor;
                XmlDocument dom = new XmlDocument();

                if (msgType.Equals("profil") || msgType.Equals("insert"))
                    dom =  EdifactParser.ProfilLaden(dbConn, msgVersion);
                else
                    dom = EdifactParser.NachrichtLaden(dbConn, msgType, msgVersion);

                // Root row with one empty cell per column; its first cell becomes the header text.
                TreeListViewItem first = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
                
                if (msgType.Equals("insert"))
                {
                    // An empty description marks a free Nachricht slot, which is filled in place.
                    // Otherwise a new optional (C) Nachricht item is inserted directly behind the
                    // focused one. Either way FocusedItem must not be null.
                    if (tlvEdifactStruktur.FocusedItem.SubItems[colBeschreibung.Index].Text.Equals(""))
                    { 
                        tlvEdifactStruktur.FocusedItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Nachricht");
                        tlvEdifactStruktur.FocusedItem.SubItems[colMK.Index].Text = Sprachtools.Translate("M");
                        // The description is "name: version", taken from the first two children of
                        // the loaded root. These are the name and version elements that
                        // ProfilSpeichern writes. The Zuordnung cell receives the profile ID.
                        tlvEdifactStruktur.FocusedItem.SubItems[colBeschreibung.Index].Text = dom.DocumentElement.ChildNodes[0].ChildNodes[0].Value + ": " + dom.DocumentElement.ChildNodes[1].ChildNodes[0].Value;
                        tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text = msgVersion;
                        // The slot filled in place takes the number of the last consecutive item
                        // that has the same text.
                        tlvEdifactStruktur.FocusedItem.SubItems[colNummer.Index].Text = this.LetzteNummerElement(tlvEdifactStruktur.FocusedItem).ToString();
                    }
                    else 
                    { 
                        TreeListViewItem nachricht = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
                        nachricht.ImageIndex = 4;
                        nachricht.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Nachricht");
                        nachricht.SubItems[colMK.Index].Text = Sprachtools.Translate("C");
                        nachricht.SubItems[colBeschreibung.Index].Text = dom.DocumentElement.ChildNodes[0].ChildNodes[0].Value + ": " + dom.DocumentElement.ChildNodes[1].ChildNodes[0].Value;
                        nachricht.SubItems[colZuordnung.Index].Text = msgVersion;
                        // Numbering continues from that run: if the last Nachricht item in it is
                        // numbered 2, the new one gets 3.
                        nachricht.SubItems[colNummer.Index].Text = (this.LetzteNummerElement(tlvEdifactStruktur.FocusedItem) + 1).ToString();
                        
                        // InsertBehind places the new item right after the focused item, and
                        // SelectNextItem then moves the selection onto it.
                        tlvEdifactStruktur.FocusedItem.Parent.Items.InsertBehind(tlvEdifactStruktur.FocusedItem, nachricht);
                        tlvEdifactStruktur.SelectNextItem();
                    }
                }
                else
                {
                    tlvEdifactStruktur.Items.Clear();

                    // A frame profile has no name or version text, so the header shows only
                    // "Rahmen:" instead of "name: version".
                    if (msgType.Equals("profil") && this.profilTyp.Equals("rahmen"))
                    {
                        this.tbProfilTyp.Text = Sprachtools.Translate("rahmen");
                        first.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Rahmen:");
                    }
                    else
                    {
                        string normVersion = dom.DocumentElement.ChildNodes[1].ChildNodes[0].Value;
                        first.SubItems[colStruktur.Index].Text = dom.DocumentElement.ChildNodes[0].ChildNodes[0].Value + ": " + normVersion;
                    }
                    tlvEdifactStruktur.Items.Add(first);
                    tlvEdifactStruktur.ExpandAll();

                    // Removes the first four children (name, version, description and text in the
                    // layout that ProfilSpeichern writes). They are removed from the highest index
                    // down so the lower indexes do not shift, which leaves only the structure
                    // element for addTlvItem.
                    dom.DocumentElement.RemoveChild(dom.DocumentElement.ChildNodes[3]);
                    dom.DocumentElement.RemoveChild(dom.DocumentElement.ChildNodes[2]);
                    dom.DocumentElement.RemoveChild(dom.DocumentElement.ChildNodes[1]);
                    dom.DocumentElement.RemoveChild(dom.DocumentElement.ChildNodes[0]);

                    TreeListViewItem tlvItem = new TreeListViewItem();
                    tlvItem = tlvEdifactStruktur.Items[0];

                    // Stored profiles carry nested elements and mappings, so they use profil=true.
                    // A message definition has neither, and the contents of its segments are read
                    // from the segment table instead.
                    if (msgType.Equals("profil"))
                        this.addTlvItem(dom.DocumentElement, tlvItem, true);
                    else
                        this.addTlvItem(dom.DocumentElement, tlvItem, false);

                    return;
                }
            }
            catch (System.Xml.XmlException exc)
            {
                // Errors are reported through ZephirEvents.Notification and not rethrown, so a
                // failed load leaves whatever part of the tree was already built.
                ZephirEvents.Notification(exc);
            }
            catch (Exception exc)
            {
                ZephirEvents.Notification(exc);
            }
            finally
            {
                //Cursor auf Standard zurücksetzen
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Service-Segmente einfügen
        /// </summary>
        /// <param name="item">Der zu aktuelle Knoten der Serviceliste</param>
        /// <param name="pos">Die aktuelle Position in der Listview</param>
        private void ServiceSegmentEintragen(TreeListViewItem item, int pos)
        {
            // colStruktur.Index is 0, so this appends the item to the children of the root row.
            // pos must be the position where the item lands, because the segment contents are
            // attached through Items[0].Items[pos] below.
            this.tlvEdifactStruktur.Items[colStruktur.Index].Items.Add(item);

            // The Nachricht placeholder gets no children; it is filled later by inserting a
            // message profile.
            if (!(item.SubItems[colStruktur.Index].Text.Equals("Nachricht")))
            {
                if (!(item.SubItems[colStruktur.Index].Text.Equals("UNA")))
                {
                    XmlDocument dom = new XmlDocument();
                    // Service segment definitions come from EdifactParser. The fifth child of
                    // their root is the structure handed to addTlvItem.
                    dom = EdifactParser.ServiceSegmentLaden(dbConn, item.SubItems[colStruktur.Index].Text);
                    
                    XmlNode segContainer = dom.DocumentElement;
                    segContainer = segContainer.ChildNodes[4];

                    TreeListViewItem segItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
                    segItem = tlvEdifactStruktur.Items[0].Items[pos];
                    segItem.ImageIndex = 0;
                    // Because profil is false, each segment found below reads its own structure
                    // through SegmentStrukturLesen.
                    this.addTlvItem(segContainer, segItem, false);
                }
                else
                {
                    item.ImageIndex = 0;
                    // UNA has no stored definition, so its six one-character items are built here
                    // in the order of the switch. Each is mandatory, of type a, with length 1 to
                    // 1, repetition 1 and number 0.
                    for (int i = 0; i<6; i++)
                    {
                        TreeListViewItem tlvItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
                        switch (i)
                        {
                            case 0:
                                tlvItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Component Data Element Separator");
                                break;
                            case 1:
                                tlvItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Data Element Separator");
                                break;
                            case 2:
                                tlvItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Decimal Mark");
                                break;
                            case 3:
                                tlvItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Release Character");
                                break;
                            case 4:
                                tlvItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Repetition Character (ab Syntax Version 4)");
                                break;
                            case 5:
                                tlvItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Segment Terminator");
                                break;
                        }
                        tlvItem.SubItems[colMK.Index].Text = Sprachtools.Translate("M");
                        tlvItem.SubItems[colTyp.Index].Text = Sprachtools.Translate("a");
                        tlvItem.SubItems[colMin.Index].Text = Sprachtools.Translate("1");
                        tlvItem.SubItems[colMax.Index].Text = Sprachtools.Translate("1");
                        tlvItem.SubItems[colWiederholung.Index].Text = Sprachtools.Translate("1");
                        tlvItem.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
                        item.Items.Add(tlvItem);
                    }
                }
            }
        }

        /// <summary>
        /// Die Service-Segmente für einen neuen Rahmen erstellen
        /// </summary>
        private void EdifactRahmenErzeugen()
        {
            // The frame tree is rebuilt from scratch: a root "Rahmen:" row, then six service
            // entries at positions 0 to 5 in the order UNA, UNB, UNG, Nachricht, UNE, UNZ.
            this.tlvEdifactStruktur.Items.Clear();

            TreeListViewItem first = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
            first.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Rahmen:");
            this.tlvEdifactStruktur.Items.Add(first);
            tlvEdifactStruktur.ExpandAll();

            //First Level
            TreeListViewItem una = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
            una.SubItems[colStruktur.Index].Text = Sprachtools.Translate("UNA");
            una.SubItems[colMK.Index].Text = Sprachtools.Translate("C");
            una.SubItems[colBeschreibung.Index].Text = Sprachtools.Translate("SERVICE STRING ADVICE");
            una.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
            // The second argument must equal the item's position under the root, because
            // ServiceSegmentEintragen attaches the segment contents by that index.
            ServiceSegmentEintragen(una, 0);

            TreeListViewItem unb = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
            unb.SubItems[colStruktur.Index].Text = Sprachtools.Translate("UNB");
            // UNB, UNZ and the Nachricht slot are marked M, while UNA, UNG and UNE are C.
            unb.SubItems[colMK.Index].Text = Sprachtools.Translate("M");
            unb.SubItems[colBeschreibung.Index].Text = Sprachtools.Translate("INTERCHANGE HEADER");
            unb.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
            ServiceSegmentEintragen(unb, 1);

            TreeListViewItem ung = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
            ung.SubItems[colStruktur.Index].Text = Sprachtools.Translate("UNG");
            ung.SubItems[colMK.Index].Text = Sprachtools.Translate("C");
            ung.SubItems[colBeschreibung.Index].Text = Sprachtools.Translate("GROUP HEADER");
            ung.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
            ServiceSegmentEintragen(ung, 2);

            TreeListViewItem nachricht = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
            nachricht.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Nachricht");
            nachricht.SubItems[colMK.Index].Text = Sprachtools.Translate("M");
            // An empty description marks the Nachricht slot as free, which populateTreeview checks
            // when a profile is inserted.
            nachricht.SubItems[colBeschreibung.Index].Text = Sprachtools.Translate("");
            nachricht.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
            // Image index 4 is used for Nachricht items. In addTlvItem, segments use 0, segment
            // groups 1, composites 2 and qualifiers or fields 3.
            nachricht.ImageIndex = 4;
            ServiceSegmentEintragen(nachricht, 3);

            TreeListViewItem une = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
            une.SubItems[colStruktur.Index].Text = Sprachtools.Translate("UNE");
            une.SubItems[colMK.Index].Text = Sprachtools.Translate("C");
            une.SubItems[colBeschreibung.Index].Text = Sprachtools.Translate("GROUP TRAILER");
            une.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
            ServiceSegmentEintragen(une, 4);

            TreeListViewItem unz = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
            unz.SubItems[colStruktur.Index].Text = Sprachtools.Translate("UNZ");
            unz.SubItems[colMK.Index].Text = Sprachtools.Translate("M");
            unz.SubItems[colBeschreibung.Index].Text = Sprachtools.Translate("INTERCHANGE TRAILER");
            unz.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
            ServiceSegmentEintragen(unz, 5);
        }

        /// <summary>
        /// Writes a mapping text into the focused structure item, lifting Protected only around the
        /// write. A null text or a missing focus leaves the tree unchanged, but UpdateButtons runs
        /// in every case.
        /// </summary>
        private void ZuordnungEdifact(string val)
        {
            if (tlvEdifactStruktur.FocusedItem != null)
            {
                if (val != null)
                {
                    this.tlvEdifactStruktur.Protected = false;
                    this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text = val;
                    this.tlvEdifactStruktur.Protected = true;
                }
            }
            UpdateButtons();
        }

        /// <summary>
        /// Returns true when the member carries ZephirNonSerialisableAttribute. Because inherit is
        /// true, the inheritance chain is searched as well.
        /// </summary>
        private bool checkSerializable(System.Reflection.MemberInfo info)
        {
            return info.IsDefined(typeof(ZephirNonSerialisableAttribute), true);
        }

        /// <summary>
        /// Returns true when the declared type of a property or field has a full name listed in
        /// felder. Any other kind of member, or an empty list, gives false. The loop does not stop
        /// at the first match, which leaves the result unchanged.
        /// </summary>
        private bool CheckInfo(System.Reflection.MemberInfo info, ArrayList felder)
        {
            bool check = false; 

            if (info is System.Reflection.PropertyInfo)
            {
                foreach(string feldErlaubt in felder)
                {
                    if (feldErlaubt.Equals(((System.Reflection.PropertyInfo)info).PropertyType.FullName))
                        check = true;
                }
            }
            else if (info is System.Reflection.FieldInfo)
            {
                foreach (string feldErlaubt in felder)
                {
                    if (feldErlaubt.Equals(((System.Reflection.FieldInfo)info).FieldType.FullName))
                        check = true;
                }
            }

            return check;
        }

        /// <summary>
        /// Turns the children of an XML node into tree items under tlvItem, recursing into nested
        /// nodes. The element name decides the kind of item: structure adds no row, segment,
        /// segmentgroup and composite get their own items and recurse, and qualifier and field
        /// become leaves. With profil=true the node comes from a stored profile and its metadata
        /// children are removed before recursing; with false, a segment's contents are read from
        /// the segment table.
        /// </summary>
        private void addTlvItem(XmlNode xmlNode, TreeListViewItem tlvItem, bool profil)
        {
            TreeListViewItem tlvCurrentItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
            XmlNodeList cNodes;
            XmlNode innerXmlNode;

            // An empty Nachricht segment is allowed, as in a frame whose message slot is still
            // free. Any other node without children is treated as a broken structure and ends in
            // the ApplicationException below.
            if (xmlNode.HasChildNodes || tlvItem.Text.Equals("Nachricht"))
            {
                cNodes = xmlNode.ChildNodes;

                for (int i = 0; i <= cNodes.Count-1; i++)
                {
                    // Children are processed in document order, which is also the order in which
                    // the items appear.
                    innerXmlNode = xmlNode.ChildNodes[i];

                    // A structure element adds no row; its children are attached straight to
                    // tlvItem.
                    if (innerXmlNode.Name.Equals("structure"))
                        this.addTlvItem(innerXmlNode, tlvItem, profil);
                    else
                    {
                        if (innerXmlNode.Name.Equals("segment"))
                        {
                            TreeListViewItem nachricht = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
                            // Attribute 0 is the segment tag, and children 0 to 2 are description,
                            // condition and repetition, in the same order that SaveNodes writes
                            // them.
                            nachricht.SubItems[colStruktur.Index].Text = innerXmlNode.Attributes[0].Value;
                            nachricht.SubItems[colBeschreibung.Index].Text = innerXmlNode.ChildNodes[0].InnerText;
                            nachricht.SubItems[colMK.Index].Text = innerXmlNode.ChildNodes[1].InnerText;

                            // For a Nachricht segment the fourth child, mapping, holds the ID of
                            // the inserted profile.
                            if (innerXmlNode.Attributes[0].Value.Equals("Nachricht"))
                                nachricht.SubItems[colZuordnung.Index].Text = innerXmlNode.ChildNodes[3].InnerText;

                            if (innerXmlNode.PreviousSibling != null)
                            {
                                // Consecutive segments with the same tag are numbered 0, 1, 2 and
                                // so on. Each takes the number of the last item added under
                                // tlvItem plus one, and a different tag restarts at 0.
                                if (innerXmlNode.Attributes[0].Value.Equals(innerXmlNode.PreviousSibling.Attributes[0].Value))
                                {
                                    int nummer = Int32.Parse(tlvItem.Items[tlvItem.Items.Count - 1].SubItems[colNummer.Index].Text);
                                    nummer++;
                                    nachricht.SubItems[colNummer.Index].Text = nummer.ToString();
                                }
                                else
                                    nachricht.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
                            }
                            else
                                nachricht.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");

                            if (innerXmlNode.ChildNodes[2].HasChildNodes)
                                nachricht.SubItems[colWiederholung.Index].Text = innerXmlNode.ChildNodes[2].InnerText;

                            tlvItem.Items.Add(nachricht);
                            // The item just added is fetched by the XML index i. This holds only
                            // while each earlier sibling added exactly one item to tlvItem.
                            tlvCurrentItem = tlvItem.Items[i];

                            if (innerXmlNode.Attributes[0].Value.Equals("Nachricht"))
                                tlvCurrentItem.ImageIndex = 4;                            
                            else
                                tlvCurrentItem.ImageIndex = 0;

                            if (profil)
                            {
                                // In a profile, the five metadata children (description,
                                // condition, repetition, mapping, occurrence) are removed highest
                                // first, so only the nested content remains for the recursive
                                // call.
                                innerXmlNode.RemoveChild(innerXmlNode.ChildNodes[4]);
                                innerXmlNode.RemoveChild(innerXmlNode.ChildNodes[3]);
                                innerXmlNode.RemoveChild(innerXmlNode.ChildNodes[2]);
                                innerXmlNode.RemoveChild(innerXmlNode.ChildNodes[1]);
                                innerXmlNode.RemoveChild(innerXmlNode.ChildNodes[0]);
                                this.addTlvItem(innerXmlNode, tlvCurrentItem, true);
                            }
                            else
                                this.addTlvItem(SegmentStrukturLesen(innerXmlNode.Attributes[0].Value, msgVersion + msgRelease), tlvCurrentItem, false);
                        }
                        else if (innerXmlNode.Name.Equals("segmentgroup"))
                        {
                            TreeListViewItem nachricht = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
                            // The row text is built from attribute 1, trimmed. In files written by
                            // SaveNodes, attribute 1 is the number attribute.
                            nachricht.SubItems[colStruktur.Index].Text = Sprachtools.Translate("SEG GROUP {0}", innerXmlNode.Attributes[1].Value.Trim());
                            nachricht.SubItems[colMK.Index].Text = innerXmlNode.ChildNodes[0].InnerText;
                            nachricht.SubItems[colWiederholung.Index].Text = innerXmlNode.ChildNodes[1].InnerText;
                            nachricht.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");

                            // A group continues the numbering of the previous group only when the
                            // previous sibling is also a segment group with the same number
                            // attribute; otherwise it stays at 0.
                            if (innerXmlNode.PreviousSibling != null)
                                if(innerXmlNode.PreviousSibling.Name.Equals("segmentgroup"))
                                    if (innerXmlNode.Attributes["number"].Value.Equals(innerXmlNode.PreviousSibling.Attributes["number"].Value))
                                    {
                                        int nummer = Int32.Parse(tlvItem.Items[tlvItem.Items.Count-1].SubItems[colNummer.Index].Text);
                                        nummer++;
                                        nachricht.SubItems[colNummer.Index].Text = nummer.ToString();
                                    }

                            tlvItem.Items.Add(nachricht);

                            // Profile groups carry a fifth child, occurrence, so five children are
                            // removed for a profile and four for a message definition, always from
                            // the highest index down.
                            if (profil)
                                innerXmlNode.RemoveChild(innerXmlNode.ChildNodes[4]);

                            innerXmlNode.RemoveChild(innerXmlNode.ChildNodes[3]);
                            innerXmlNode.RemoveChild(innerXmlNode.ChildNodes[2]);
                            innerXmlNode.RemoveChild(innerXmlNode.ChildNodes[1]);
                            innerXmlNode.RemoveChild(innerXmlNode.ChildNodes[0]);

                            tlvCurrentItem = tlvItem.Items[i];
                            tlvCurrentItem.ImageIndex = 1;
                            this.addTlvItem(innerXmlNode, tlvCurrentItem, profil);
                        }
                        else if (innerXmlNode.Name.Equals("composite"))
                        {
                            // The code expects a composite whose ID starts with S to have two
                            // metadata children in a message definition, and any other composite
                            // to have three. In a profile both have four (description, condition,
                            // repetition, occurrence), which is why the two branches fill
                            // different columns and remove different counts.
                            if (innerXmlNode.Attributes[0].Value.Substring(0,1).Equals("S"))
                            {
                                TreeListViewItem nachricht = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
                                nachricht.SubItems[colStruktur.Index].Text = innerXmlNode.Attributes[0].Value;
                                nachricht.SubItems[colBeschreibung.Index].Text = innerXmlNode.ChildNodes[0].InnerText;
                                nachricht.SubItems[colMK.Index].Text = innerXmlNode.ChildNodes[1].InnerText;
                                nachricht.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");

                                if (innerXmlNode.PreviousSibling != null)
                                    if(innerXmlNode.PreviousSibling.Name.Equals("composite"))
                                        if (innerXmlNode.Attributes["id"].Value.Equals(innerXmlNode.PreviousSibling.Attributes["id"].Value))
                                        {
                                            int nummer = Int32.Parse(tlvItem.Items[tlvItem.Items.Count-1].SubItems[colNummer.Index].Text);
                                            nummer++;
                                            nachricht.SubItems[colNummer.Index].Text = nummer.ToString();
                                        }

                                tlvItem.Items.Add(nachricht);

                                if (profil)
                                {
                                    innerXmlNode.RemoveChild(innerXmlNode.ChildNodes[3]);
                                    innerXmlNode.RemoveChild(innerXmlNode.ChildNodes[2]);
                                }

                                innerXmlNode.RemoveChild(innerXmlNode.ChildNodes[1]);
                                innerXmlNode.RemoveChild(innerXmlNode.ChildNodes[0]);
                            }
                            else
                            {
                                TreeListViewItem nachricht = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
                                nachricht.SubItems[colStruktur.Index].Text = innerXmlNode.Attributes[0].Value;
                                nachricht.SubItems[colBeschreibung.Index].Text = innerXmlNode.ChildNodes[0].InnerText;
                                nachricht.SubItems[colMK.Index].Text = innerXmlNode.ChildNodes[1].InnerText;
                                nachricht.SubItems[colWiederholung.Index].Text = innerXmlNode.ChildNodes[2].InnerText;
                                nachricht.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");

                                if (innerXmlNode.PreviousSibling != null)
                                    if(innerXmlNode.PreviousSibling.Name.Equals("composite"))
                                        if (innerXmlNode.Attributes["id"].Value.Equals(innerXmlNode.PreviousSibling.Attributes["id"].Value))
                                        {
                                            int nummer = Int32.Parse(tlvItem.Items[tlvItem.Items.Count-1].SubItems[colNummer.Index].Text);
                                            nummer++;
                                            nachricht.SubItems[colNummer.Index].Text = nummer.ToString();
                                        }

                                tlvItem.Items.Add(nachricht);

                                if (profil)
                                    innerXmlNode.RemoveChild(innerXmlNode.ChildNodes[3]);

                                innerXmlNode.RemoveChild(innerXmlNode.ChildNodes[2]);
                                innerXmlNode.RemoveChild(innerXmlNode.ChildNodes[1]);
                                innerXmlNode.RemoveChild(innerXmlNode.ChildNodes[0]);
                            }
                            // Composites recurse with the same profil flag, so their nested fields
                            // are read from the same document.
                            tlvCurrentItem = tlvItem.Items[i];
                            tlvCurrentItem.ImageIndex = 2;
                            this.addTlvItem(innerXmlNode, tlvCurrentItem, profil);
                        }
                        else if (innerXmlNode.Name.Equals("qualifier") || innerXmlNode.Name.Equals("field"))
                        {
                            TreeListViewItem nachricht = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
                            nachricht.SubItems[colStruktur.Index].Text = innerXmlNode.Attributes[0].Value;
                            nachricht.SubItems[colBeschreibung.Index].Text = innerXmlNode.ChildNodes[0].InnerText;
                            nachricht.SubItems[colMK.Index].Text = innerXmlNode.ChildNodes[1].InnerText;
                            // Qualifiers and fields are leaves: no recursion follows, and they
                            // always use image index 3.
                            nachricht.ImageIndex = 3;
                            
                            // A field whose id is Nachricht skips the repetition, type and length
                            // children.
                            if (!innerXmlNode.Attributes[0].Value.Equals("Nachricht"))
                            {
                                nachricht.SubItems[colWiederholung.Index].Text = innerXmlNode.ChildNodes[2].InnerText;
                                nachricht.SubItems[colTyp.Index].Text = innerXmlNode.ChildNodes[3].InnerText;
                                nachricht.SubItems[colMin.Index].Text = innerXmlNode.ChildNodes[4].InnerText;
                                nachricht.SubItems[colMax.Index].Text = innerXmlNode.ChildNodes[5].InnerText;
                            }

                            if (profil)
                            {
                                // In a profile the seventh child holds the mapping; when it is not
                                // empty, Expand is called on the item.
                                string val = innerXmlNode.ChildNodes[6].InnerText;
                                nachricht.SubItems[colZuordnung.Index].Text = val;
                                if (!val.Equals(""))
                                    nachricht.Expand();
                            }
                            nachricht.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");

                            // This uses the same run numbering as segments, but counts only a
                            // previous qualifier or field with the same id attribute.
                            if (innerXmlNode.PreviousSibling != null)
                                if (innerXmlNode.PreviousSibling.Name.Equals("qualifier") || innerXmlNode.PreviousSibling.Name.Equals("field"))
                                    if (innerXmlNode.Attributes["id"].Value.Equals(innerXmlNode.PreviousSibling.Attributes["id"].Value))
                                    {
                                        int nummer = Int32.Parse(tlvItem.Items[tlvItem.Items.Count-1].SubItems[colNummer.Index].Text);
                                        nummer++;
                                        nachricht.SubItems[colNummer.Index].Text = nummer.ToString();
                                    }

                            tlvItem.Items.Add(nachricht);
                        }
                    }
                }
                return;
            }
            throw new ApplicationException(Sprachtools.Translate("Fehler in der Nachrichtenstruktur!"));
        }

        /// <summary>
        /// Clears the mapping of the focused item and repaints all of its cells in notSelectColor,
        /// lifting Protected only for the change. FocusedItem must be set.
        /// </summary>
        private void ZuordnungAufheben()
        {
            this.tlvEdifactStruktur.Protected = false;

            for (int i = 0; i < this.tlvEdifactStruktur.FocusedItem.SubItems.Count; i++)
                this.tlvEdifactStruktur.FocusedItem.SubItems[i].BackColor = notSelectColor;

            this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text = Sprachtools.Translate("");

            this.tlvEdifactStruktur.Protected = true;
        }

        /// <summary>
        /// Copies focusedItem with every column except the mapping, then copies its children
        /// recursively. With item null, the copy is a new repetition inserted right behind the
        /// original; with item set, the copy is added as the last child of that parent copy.
        /// </summary>
        private void ElementWiederholen(TreeListViewItem focusedItem, TreeListViewItem item)
        {
            TreeListViewItem tlvItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
            // Sorting is switched off for the copy's child collection, so children keep the order
            // in which they are added.
            tlvItem.Items.Sortable = false;
            tlvItem.ImageIndex = focusedItem.ImageIndex;
            tlvItem.SubItems[colStruktur.Index].Text = focusedItem.SubItems[colStruktur.Index].Text;
            tlvItem.SubItems[colMK.Index].Text = focusedItem.SubItems[colMK.Index].Text;
            tlvItem.SubItems[colWiederholung.Index].Text = focusedItem.SubItems[colWiederholung.Index].Text;
            tlvItem.SubItems[colTyp.Index].Text = focusedItem.SubItems[colTyp.Index].Text;
            tlvItem.SubItems[colMin.Index].Text = focusedItem.SubItems[colMin.Index].Text;
            tlvItem.SubItems[colMax.Index].Text = focusedItem.SubItems[colMax.Index].Text;
            tlvItem.SubItems[colBeschreibung.Index].Text = focusedItem.SubItems[colBeschreibung.Index].Text;
            tlvItem.SubItems[colNummer.Index].Text = focusedItem.SubItems[colNummer.Index].Text;

            if (item == null)
            {
                //Globale Wiederholung - Steht an 'n-ter' Stelle in der Hierarchie
                if (focusedItem.SubItems[colNummer.Index].Text.Equals(""))
                {
                    // An item with an empty number is treated as the first of its run: it becomes
                    // 0 and the copy becomes 1.
                    focusedItem.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
                    tlvItem.SubItems[colNummer.Index].Text = Sprachtools.Translate("1");
                }
                else
                {
                    // Otherwise the copy is one higher than the original, so 2 becomes 3. Nested
                    // copies keep the numbers of the children they copy.
                    int nummer = Int32.Parse(focusedItem.SubItems[colNummer.Index].Text);
                    nummer++;
                    tlvItem.SubItems[colNummer.Index].Text = nummer.ToString();
                }

                if (focusedItem.Items.Count > 0)
                {
                    foreach (TreeListViewItem nItem in focusedItem.Items)
                    {
                        this.ElementWiederholen(nItem, tlvItem);
                    }
                }

                // The copy is inserted only after all children were copied, so the new subtree is
                // complete when it appears. Parent must exist, which excludes the root row.
                focusedItem.Parent.Items.InsertBehind(focusedItem, tlvItem);
            }
            else
            {
                if (focusedItem.Items.Count > 0)
                {
                    foreach (TreeListViewItem nItem in focusedItem.Items)
                    {
                        this.ElementWiederholen(nItem, tlvItem);
                    }
                }
                item.Items.Add(tlvItem);
            }
        }

        /// <summary>
        /// Prüft, ob das gewählte Element das letzte seines typs ist.
        /// Der erste Nachfolger muss vom gleichen Typ und der gleichen
        /// Nummer sein, wie der aktuelle Knoten
        /// </summary>
        /// <param name="focusedItem">Das zu prüfende Element</param>
        /// <returns>Ja, wenn es das letzte Element ist - anderenfalls false</returns>
        private bool LetztesElement(TreeListViewItem focusedItem)
        {
            // Collapsing first makes NextVisibleItem the item after this subtree rather than its
            // first child. The item stays collapsed afterwards. It counts as last when the
            // following item has a different text or when there is none.
            focusedItem.Collapse();
            if (focusedItem.NextVisibleItem != null)
            {
                if (focusedItem.Text.Equals(focusedItem.NextVisibleItem.Text))
                    return false;

                return true;
            }
            return true;
        }

        private void ElementLöschen(TreeListViewItem focusedItem)
        {
            // Removes the item together with its whole subtree from its parent.
            focusedItem.Parent.Items.Remove(focusedItem);
        }

        /// <summary>
        /// Die Nachrichtenstruktur in ein XmlDocument überführen
        /// </summary>
        /// <param name="xNode">
        /// Das XmlNode-Element, unter welchem die neuen
        /// Elemente gespeichert werde sollen
        /// </param>
        /// <param name="CurrentNodes">Der aktuelle Knoten</param>
        private void SaveNodes(XmlNode xNode, TreeListViewItemCollection CurrentNodes)
        {
            XmlNode tempXNode;

            // Writes each tree item as an XML element under xNode, recursing through children. For
            // each kind, the child order written here is the order in which addTlvItem reads
            // values back by index, so the two methods must change together.
            foreach (TreeListViewItem tlvItem in CurrentNodes)
            {
                // Items with children, and a Nachricht slot even when it is empty, become
                // containers; all other items become field elements.
                if ((tlvItem.ChildrenCount > 0) || (tlvItem.Text.Equals("Nachricht")))
                {
                    // A three-character text, such as the segment tag UNB, or the text Nachricht
                    // is written as a segment. Its children are description, condition,
                    // repeatition, mapping and occurrence.
                    if((tlvItem.Text.Length == 3) || (tlvItem.Text.Equals("Nachricht")))
                    {
                        tempXNode = xNode.OwnerDocument.CreateElement("segment");
                        tempXNode.Attributes.Append(xNode.OwnerDocument.CreateAttribute("tag"));
                        tempXNode.Attributes["tag"].Value = tlvItem.Text;

                        tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("description"));
                        tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colBeschreibung.Index].Text;

                        tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("condition"));
                        tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colMK.Index].Text;

                        tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("repeatition"));
                        tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colWiederholung.Index].Text;

                        tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("mapping"));
                        tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colZuordnung.Index].Text;
                        
                        tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("occurrence"));
                        tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colNummer.Index].Text;

                        this.SaveNodes(xNode.AppendChild(tempXNode), tlvItem.Items);
                    }
                    else if(tlvItem.Text.IndexOf("SEG") >= 0)
                    {
                        // Segment groups store the first child's text as keysegment and the text
                        // from index 9 on as number, so "SEG GROUP 12" gives " 12", which the
                        // loader trims. Items[0] exists because only items with children reach
                        // this branch.
                        tempXNode = xNode.OwnerDocument.CreateElement("segmentgroup");
                        tempXNode.Attributes.Append(xNode.OwnerDocument.CreateAttribute("keysegment"));
                        tempXNode.Attributes["keysegment"].Value = tlvItem.Items[0].Text;
                        tempXNode.Attributes.Append(xNode.OwnerDocument.CreateAttribute("number"));
                        tempXNode.Attributes["number"].Value = tlvItem.Text.Substring(9);

                        tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("condition"));
                        tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colMK.Index].Text;

                        tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("repeatition"));
                        tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colWiederholung.Index].Text;

                        tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("title"));

                        tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("description"));
                        tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colBeschreibung.Index].Text;

                        tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("occurrence"));
                        tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colNummer.Index].Text;

                        this.SaveNodes(xNode.AppendChild(tempXNode), tlvItem.Items);
                    }
                    else if((tlvItem.Text[0] == 'S') || (tlvItem.Text[0] == 'C'))
                    {
                        // Other containers starting with S or C become composites. A container
                        // whose text matches none of the three forms is not written, and neither
                        // is its subtree.
                        tempXNode = xNode.OwnerDocument.CreateElement("composite");
                        tempXNode.Attributes.Append(xNode.OwnerDocument.CreateAttribute("id"));
                        tempXNode.Attributes["id"].Value = tlvItem.Text;

                        tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("description"));
                        tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colBeschreibung.Index].Text;

                        tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("condition"));
                        tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colMK.Index].Text;

                        tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("repeatition"));
                        tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colWiederholung.Index].Text;

                        tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("occurrence"));
                        tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colNummer.Index].Text;

                        this.SaveNodes(xNode.AppendChild(tempXNode), tlvItem.Items);
                    }
                }
                else
                {
                    // Leaves are written as fields with eight children; addTlvItem reads the
                    // mapping back from index 6.
                    tempXNode = xNode.OwnerDocument.CreateElement("field");
                    tempXNode.Attributes.Append(xNode.OwnerDocument.CreateAttribute("id"));
                    tempXNode.Attributes["id"].Value = tlvItem.Text;

                    tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("description"));
                    tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colBeschreibung.Index].Text;

                    tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("condition"));
                    tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colMK.Index].Text;

                    tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("repeatition"));
                    tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colWiederholung.Index].Text;

                    tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("type"));
                    tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colTyp.Index].Text;

                    tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("minlength"));
                    tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colMin.Index].Text;

                    tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("maxlength"));
                    tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colMax.Index].Text;

                    tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("mapping"));
                    tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colZuordnung.Index].Text;

                    tempXNode.AppendChild(xNode.OwnerDocument.CreateElement("occurrence"));
                    tempXNode.LastChild.InnerText = tlvItem.SubItems[this.colNummer.Index].Text;

                    xNode.AppendChild(tempXNode);
                }
            }
        }

        /// <summary>
        /// Saves the structure tree as an XML blob in the profile table. It returns true once the
        /// document is written to the table and false when the user cancels. An opened profile can
        /// be overwritten by its ID; a new profile, or a declined overwrite, goes through the name
        /// dialog and an insert.
        /// </summary>
        private bool ProfilSpeichern()
        {
            bool ueberschreiben = false;
            bool speichern = false;
            if (this.geladenesProfil)
            {
                using (WarningDialog fDlg = new WarningDialog())
                {
                    fDlg.Warnung = "Vorhandenes Profil überschreiben?";
                    if (fDlg.ShowDialog() == DialogResult.OK)
                    {
                        ueberschreiben = true;
                        speichern = true;
                    }
                }
            }
            // This is reached for new profiles and also when overwriting was declined, so an
            // opened profile can be saved under another name.
            if (!ueberschreiben)
            {
                using (SpeichernDialog speichernDlg = new SpeichernDialog(tbProfilName.Text))
                {
                    if (speichernDlg.ShowDialog() == DialogResult.OK)
                    {
                        // The name from the dialog replaces profilName and is the name the insert
                        // below stores.
                        this.profilName = speichernDlg.ProfilName;
                        speichern = true;
                    }
                }
            }
            if (speichern)
            {
                XmlDocument xmlDoc = new XmlDocument();

                XmlNode startNode;

                // Writes a root element with the children name, version, description, text and
                // structure. populateTreeview later removes the first four by position and expects
                // structure to come last.
                if (this.profilTyp.Equals("rahmen"))
                {
                    startNode = xmlDoc.CreateElement("rahmen");
                    startNode.AppendChild(xmlDoc.CreateElement("name"));
                    startNode.AppendChild(xmlDoc.CreateElement("version"));
                    this.profilTyp = "rahmen";
                }
                else
                {
                    startNode = xmlDoc.CreateElement("message");
                    startNode.AppendChild(xmlDoc.CreateElement("name"));
                    startNode.LastChild.InnerText = msgTyp;
                    startNode.AppendChild(xmlDoc.CreateElement("version"));
                    startNode.LastChild.InnerText = msgVersion + msgRelease;
                    this.profilTyp = "message";
                }
                startNode.AppendChild(xmlDoc.CreateElement("description"));
                startNode.AppendChild(xmlDoc.CreateElement("text"));
                startNode.AppendChild(xmlDoc.CreateElement("structure"));

                xmlDoc.AppendChild(startNode);

                // Only the children of the root row are saved. On loading, the root's header text
                // is rebuilt from the name and version elements.
                SaveNodes(xmlDoc.DocumentElement.LastChild,
                    this.tlvEdifactStruktur.Items[0].Items);

                MemoryStream ms = new MemoryStream();
                // The XmlTextWriter writes UTF-8 into the MemoryStream; Flush has to run before
                // ToArray so that all bytes are in the stream.
                XmlTextWriter xmlw = new XmlTextWriter(ms, System.Text.Encoding.UTF8);
                xmlw.WriteStartDocument();

                xmlDoc.CreateXmlDeclaration("1.0", "UTF8", "");
                xmlDoc.WriteTo(xmlw);

                xmlw.Flush();
                ms = (MemoryStream)xmlw.BaseStream;
                byte[] str = new byte[ms.Length - 1];
                str = ms.ToArray();

                if (!ueberschreiben)
                {
                    // A new row stores name, type and blob. profilID and geladenesProfil are not
                    // changed here, so the next save shows the name dialog again.
                    Parameter[] createParameter = new Parameter[3];
                    createParameter[0] = new Parameter(Edifactprofil.aName.ColumnName, profilName);
                    createParameter[1] = new Parameter(Edifactprofil.aTyp.ColumnName, profilTyp);
                    createParameter[2] = new Parameter(Edifactprofil.bLobprofil.ColumnName, str);
                    dbConn.InsertValues(Edifactprofil.TableName, createParameter);
                }
                else
                {
                    Parameter[] updateParameter = new Parameter[1];
                    updateParameter[0] = new Parameter(Edifactprofil.bLobprofil.ColumnName, str);
                    // Overwriting replaces only the blob; the row is chosen by concatenating
                    // profilID into the condition.
                    dbConn.UpdateValues(Edifactprofil.TableName, Edifactprofil.EdifactprofilID.ColumnName + " = " + this.profilID, updateParameter);
                }

                // Closing the writer after the database call also closes the MemoryStream
                // underneath it.
                xmlw.Close();
                return true;
            }
            return false;
        }
        #region Eventhandler

        private void EdifactMappingEditor_Load(object sender, System.EventArgs e)
        {

        }

        private void bNachrichtWählenOK_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Double-clicking an interface element maps it onto the focused structure item when both
        /// are leaves. bearbeitet is set in both outcomes.
        /// </summary>
        private void tvDatenstruktur_DoubleClick(object sender, System.EventArgs e)
        {
            if (ZuordnungMöglich())
                ElementZuordnen();
            else
                ZephirEvents.Notification(Sprachtools.Translate("Zuordnung nicht möglich!"));

            bearbeitet = true;
            UpdateButtons();
        }

        private void miNeu_Click(object sender, System.EventArgs e)
        {
        }

        private void menuItem1_Click(object sender, System.EventArgs e)
        {
        }

        private void miKonstante_Click(object sender, System.EventArgs e)
        {
            this.FunktionEinfügen();
        }

        /// <summary>
        /// Clears the focused mapping without checking that one exists, unlike the "&lt;" button.
        /// </summary>
        private void miAufheben_Click(object sender, System.EventArgs e)
        {
            this.ZuordnungAufheben();
            bearbeitet = true;
            UpdateButtons();
        }

        private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
        }

        /// <summary>
        /// Repetition is allowed on the last item of a run whose number is below its repetition
        /// limit minus one, or on any Nachricht item. Example: W = 3 gives a limit of 2, so from
        /// numbers 0 and 1 copies 1 and 2 are made, and then the test fails. Unlike Kopieren, a
        /// Nachricht item does not have to be the last of its run here.
        /// </summary>
        private void miWiederholen_Click(object sender, System.EventArgs e)
        {
            //Nur wiederholen, wenn es das letzte Element ist und die Wiederholungen der Schnittstelle nicht erreicht sind
            //oder es sich um eine Nachricht handelt
            if (((this.LetztesElement(this.tlvEdifactStruktur.FocusedItem)) && 
                (this.NummerElement(this.tlvEdifactStruktur.FocusedItem) < this.WiederholungenElement(this.tlvEdifactStruktur.FocusedItem))) ||
                (this.tlvEdifactStruktur.FocusedItem.SubItems[colStruktur.Index].Text.Equals("Nachricht")))
            {
                this.ElementWiederholen(this.tlvEdifactStruktur.FocusedItem, null);
                bearbeitet = true;
            }
            else
                ZephirEvents.Notification(Sprachtools.Translate("Fehler! Maximale Anzahl der Wiederholungen erreicht oder nicht das letzte Element für die Wiederholung gewählt!"));

            UpdateButtons();
        }

        /// <summary>
        /// Deletion needs the last item of its run and a number above 0, so the first occurrence,
        /// numbered 0 or empty, always stays.
        /// </summary>
        private void miElementLöschen_Click(object sender, System.EventArgs e)
        {
            if (this.LetztesElement(this.tlvEdifactStruktur.FocusedItem) &&
                (this.NummerElement(this.tlvEdifactStruktur.FocusedItem) > 0))
            {

                this.ElementLöschen(this.tlvEdifactStruktur.FocusedItem);
                bearbeitet = true;
            }
            else
                ZephirEvents.Notification(Sprachtools.Translate("Fehler! Minimale Anzahl der Wiederholungen erreicht oder nicht das letzte Element zum Löschen gewählt!"));

            UpdateButtons();
        }

        /// <summary>
        /// Double-clicking a structure item opens the function dialog directly; this path does not
        /// set bearbeitet.
        /// </summary>
        private void tlvEdifactStruktur_DoubleClick(object sender, System.EventArgs e)
        {
            this.FunktionEinfügen();
        }

        private void tlvEdifactStruktur_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.UpdateButtons();
        }

        private void miFunktion_Click(object sender, System.EventArgs e)
        {
            this.FunktionEinfügen();
            bearbeitet = true;
            UpdateButtons();
        }

        private void miZuordnungKopieren_Click(object sender, System.EventArgs e)
        {
            this.ZuordnungKopieren();
            bearbeitet = true;
            UpdateButtons();
        }

        private void miZuordnungEinfügen_Click(object sender, System.EventArgs e)
        {
            this.ZuordnungEinfügen();
            bearbeitet = true;
            UpdateButtons();
        }

        private void miUnterknotenErweitern_Click(object sender, System.EventArgs e)
        {
            // The state is captured before UpdateButtons runs, because UpdateButtons calls
            // LetztesElement, which collapses the focused item.
            bool erweitern = !this.tlvEdifactStruktur.FocusedItem.IsExpanded;
            UpdateButtons();
            if (!erweitern)
                this.tlvEdifactStruktur.FocusedItem.CollapseAll();
            else
                this.tlvEdifactStruktur.FocusedItem.ExpandAll();
        }

        private void miNachrichtEinfügen_Click(object sender, System.EventArgs e)
        {
            // A message profile can only be inserted on the last item of a run of items with equal
            // text.
            if (this.LetztesElement(this.tlvEdifactStruktur.FocusedItem))
            { 
                this.NachrichtEinfügen();
                bearbeitet = true;
            }
            else
                ZephirEvents.Notification(Sprachtools.Translate("Fehler! Nicht das letzte Element gewählt!"));

            UpdateButtons();
        }

        private void miNachrichtLöschen_Click(object sender, System.EventArgs e)
        {
            this.NachrichtLöschen();
            bearbeitet = true;
            UpdateButtons();
        }

        private void tvDatenstruktur_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The tooltip is the hovered item's Tag cast to string. When the pointer is over no
            // item, an empty text is shown.
            TreeListViewItem d = tvDatenstruktur.GetItemAt(e.X, e.Y);
            if (d == null)
            {
                this.toolTip.SetToolTip(tvDatenstruktur, Sprachtools.Translate(""));
                return;
            }

            this.toolTip.SetToolTip(tvDatenstruktur, (string)d.Tag);
        }

        /// <summary>
        /// Same mapping path as the double-click, but bearbeitet is set only when the mapping was
        /// possible.
        /// </summary>
        private void buÜbertragen_Click(object sender, System.EventArgs e)
        {
            if (ZuordnungMöglich())
            {
                this.ElementZuordnen();
                bearbeitet = true;
            }
            else
                ZephirEvents.Notification(Sprachtools.Translate("Zuordnung nicht möglich!"));

            UpdateButtons();
        }

        /// <summary>
        /// Only an item that has a mapping can be cleared here; otherwise a notification is shown.
        /// </summary>
        private void buÜbertragenAufheben_Click(object sender, System.EventArgs e)
        {
            if (ZuordnungExistiert())
            {
                this.ZuordnungAufheben();
                bearbeitet = true;
            }
            else
                ZephirEvents.Notification(Sprachtools.Translate("Aufheben nicht möglich!"));

            UpdateButtons();        
        }

		/// <summary>
		/// The first click searches from the top and relabels the button; later clicks continue
		/// from the current item until the search text changes, which resets the label. Nothing
		/// happens while the interface tree is empty.
		/// </summary>
		private void buSuchen_Click(object sender, System.EventArgs e)
		{
			if (this.tvDatenstruktur.Items.Count > 0)
			{
				if (this.buSuchen.Text.Equals("Suchen"))
				{
					this.ObjektSuche(this.tbObjektSuche.Text.Trim(), true);
					this.buSuchen.Text = Sprachtools.Translate("Weiter");
				}
				else
					this.ObjektSuche(this.tbObjektSuche.Text.Trim(), false);
			}
		}

        private void tbObjektSuche_TextChanged(object sender, System.EventArgs e)
        {
            this.buSuchen.Text = Sprachtools.Translate("Suchen");        
        }

        private void cbZielobjekt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The chosen target object is written as the mapping of the root row's first child, so
            // the tree must already have that item.
            this.tlvEdifactStruktur.Items[0].Items[0].SubItems[colZuordnung.Index].Text = this.cbZielobjekt.Text;
        }

        #endregion
        /// <summary>
        /// Speichert das aktuelle Profil.
        /// </summary>
        protected override bool Speichern()
        {
            return this.ProfilSpeichern();
        }
        /// <summary>
        /// Starts with every toolbar action disabled and enables them from the focused structure
        /// item. No action is enabled when no item is focused or its Index is 0. Otherwise Löschen
        /// is enabled, Kopieren under the same test that Kopieren uses, Neu for a leaf without a
        /// mapping, Bearbeiten for a leaf with one, and Speichern once bearbeitet is set. The
        /// LetztesElement calls collapse the focused item.
        /// </summary>
        protected override void UpdateButtons()
        {
            this.buNeu.Enabled = false;
            this.buBearbeiten.Enabled = false;
            this.buLöschen.Enabled = false;
            this.buSpeichern.Enabled = false;
            this.buKopieren.Enabled = false;
            if (tlvEdifactStruktur.FocusedItem != null)
            {
                if (this.tlvEdifactStruktur.FocusedItem.Index == 0)
                    return; 
                    
                this.buLöschen.Enabled = true;

                if (((this.LetztesElement(this.tlvEdifactStruktur.FocusedItem)) && 
                    (this.NummerElement(this.tlvEdifactStruktur.FocusedItem) < this.WiederholungenElement(this.tlvEdifactStruktur.FocusedItem))) ||
                    (this.tlvEdifactStruktur.FocusedItem.SubItems[colStruktur.Index].Text.Equals("Nachricht") &&
                    (this.LetztesElement(this.tlvEdifactStruktur.FocusedItem))))
                    this.buKopieren.Enabled = true;
                if (tlvEdifactStruktur.FocusedItem.Items.Count == 0)
                {
                    if (this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text.Equals(""))
                        this.buNeu.Enabled = true;
                    else
                        this.buBearbeiten.Enabled = true;
                }

                if (this.bearbeitet)
                    this.buSpeichern.Enabled = true;
            }
        }

        /// <summary>
        /// New and edit share one path: a Nachricht item gets a message profile, and any other item
        /// gets a function.
        /// </summary>
        protected override void Neu()
        {
            this.Bearbeiten();
        }

        /// <summary>
        /// FocusedItem must be set, since its Struktur cell is read without a null check.
        /// </summary>
        protected override void Bearbeiten()
        {
            if(this.tlvEdifactStruktur.FocusedItem.SubItems[colStruktur.Index].Text.Equals("Nachricht"))
                this.NachrichtEinfügen();
            else
                this.FunktionEinfügen();

            bearbeitet = true;
            UpdateButtons();
        }

        /// <summary>
        /// Uses the same test as miWiederholen_Click, except that a Nachricht item must also be the
        /// last of its run.
        /// </summary>
        protected override void Kopieren()
        {
            //Nur wiederholen, wenn es das letzte Element ist und die Wiederholungen der Schnittstelle noch nicht erreicht sind
            //Oder es sich um eine Nachricht handelt
            if (((this.LetztesElement(this.tlvEdifactStruktur.FocusedItem)) && 
                (this.NummerElement(this.tlvEdifactStruktur.FocusedItem) < this.WiederholungenElement(this.tlvEdifactStruktur.FocusedItem))) ||
                (this.tlvEdifactStruktur.FocusedItem.SubItems[colStruktur.Index].Text.Equals("Nachricht") && 
                (this.LetztesElement(this.tlvEdifactStruktur.FocusedItem))))
            {
                // After the copy, NextVisibleItem is the new item, because LetztesElement left the
                // original collapsed and InsertBehind placed the copy right after it. Its
                // description is cleared, and the mapping was never copied, so a copied Nachricht
                // slot counts as free.
                this.ElementWiederholen(this.tlvEdifactStruktur.FocusedItem, null);
                // Entferne die Beschreibung einer wiederholten Nachricht
                if (this.tlvEdifactStruktur.FocusedItem.SubItems[colStruktur.Index].Text.Equals("Nachricht"))
                    this.tlvEdifactStruktur.FocusedItem.NextVisibleItem.SubItems[colBeschreibung.Index].Text = Sprachtools.Translate("");

                bearbeitet = true;
            }
            else
                ZephirEvents.Notification(Sprachtools.Translate("Fehler! Maximale Anzahl der Wiederholungen erreicht oder nicht das letzte Element für die Wiederholung gewählt!"));

            UpdateButtons();
        }

        /// <summary>
        /// A mapped item loses its mapping, and a Nachricht item goes through NachrichtLöschen
        /// instead. An unmapped item is removed under the same rule as in miElementLöschen_Click.
        /// </summary>
        protected override void Löschen()
        {
            //Wenn es eine Zuordnung ist -> Zuordnung löschen
            //ansonsten Element entfernen
            if (!this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text.Equals(""))
            {
                if (this.tlvEdifactStruktur.FocusedItem.SubItems[colStruktur.Index].Text.Equals("Nachricht"))
                    this.NachrichtLöschen();
                else
                    this.ZuordnungAufheben();

                bearbeitet = true;
            }
            else
            {
                if (this.LetztesElement(this.tlvEdifactStruktur.FocusedItem) &&
                    (this.NummerElement(this.tlvEdifactStruktur.FocusedItem) > 0))
                {

                    this.ElementLöschen(this.tlvEdifactStruktur.FocusedItem);
                    bearbeitet = true;
                }
                else
                    ZephirEvents.Notification(Sprachtools.Translate("Fehler! Minimale Anzahl der Wiederholungen erreicht oder nicht das letzte Element zum Löschen gewählt!"));
            }

            UpdateButtons();
        }
        protected override IDatensatz Datensatz
        {
            get
            {
                // This form exposes no IDatensatz; the getter always returns null.
                return null;
            }
        }
        /// <summary>
        ///  Testet, ob das Element vorhanden sein muss...
        ///  Also M ist!
        /// </summary>
        /// <param name="focusedItem">Das Element, für welches getestet werden soll</param>
        /// <returns>Ja, wenn M für das ausgewählte Element - anderenfalls false</returns>
        private bool MussElement(TreeListViewItem focusedItem)
        {
            // Compares the M/K cell with "M" exactly, so "C" or an empty cell gives false.
            if(focusedItem.SubItems[colMK.Index].Text.Equals("M"))
                return true;

            return false;
        }

        /// <summary>
        /// Erhalten der Nummer des letzten Elements mit der gleichen Nummer wie focusedItem
        /// </summary>
        /// <param name="focusedItem">Der Element, von dem alle mit der gleichen Nummer erhalten werden sollen</param>
        /// <returns>Die Nummer des letzten Elements des gewünschtne Typs</returns>
        private int LetzteNummerElement(TreeListViewItem focusedItem)
        {
            // Walks forward over consecutive items with the same text and returns the number of
            // the last one. For a run numbered 0, 1, 2, starting at the first item gives 2. Each
            // visited item is left collapsed.
            bool isExpanded = focusedItem.IsExpanded;
            focusedItem.Collapse();
            if (focusedItem.NextVisibleItem != null)
            {
                if (focusedItem.NextVisibleItem.Text.Equals(focusedItem.Text))
                    return LetzteNummerElement(focusedItem.NextVisibleItem);

                return this.NummerElement(focusedItem);
            }
            return this.NummerElement(focusedItem);
        }

        /// <summary>
        /// Gibt die Nummer eines TreeListItems zurück
        /// </summary>
        /// <param name="focusedItem">Das entsprechende TreeListItem</param>
        /// <returns>Die Nummer des Elements</returns> 
        private int NummerElement(TreeListViewItem focusedItem)
        {
            // An empty Nr cell counts as 0; any other text must parse as an integer, or
            // Int32.Parse throws.
            if (!focusedItem.SubItems[colNummer.Index].Text.Equals(""))
                return Int32.Parse(focusedItem.SubItems[colNummer.Index].Text);
            else
                return 0;
        }

        /// <summary>
        /// Gibt die Wiederholungen eines TreeListItems zurück
        /// </summary>
        /// <param name="focusedItem">Das entsprechende TreeListItem</param>
        /// <returns>Die Nummer des Elements</returns> 
        private int WiederholungenElement(TreeListViewItem focusedItem)
        {
            // Returns the W value minus one, which is the highest number an occurrence may get. W
            // = 1 gives 0, so no repetition is allowed; an empty cell also gives 0.
            if (!focusedItem.SubItems[colWiederholung.Index].Text.Equals(""))
                return Int32.Parse(focusedItem.SubItems[colWiederholung.Index].Text)-1;
            else
                return 0;
        }

        /// <summary>
        /// Builds the function-call text stored in a mapping. The two date functions take the
        /// qualifier code, the qualifier and version plus release: Datum with code "C1", qualifier
        /// "Q1", version "D" and release "96A" yields "AktuellesDatum(C1, Q1, D96A)". The counter
        /// and reference functions map to fixed names, and every other member becomes its enum name
        /// followed by "()".
        /// </summary>
        private string FunktionsAuswahl(EdifactEnums.Funktionen funktion, string qualifierCode, string qualifier)
        {
            string funktUndKon = Enum.GetName(typeof(EdifactEnums.Funktionen), funktion);

            switch (funktion)
            {
                case EdifactEnums.Funktionen.Datum:
                    return "AktuellesDatum(" + qualifierCode + ", " + qualifier + ", " + msgVersion + msgRelease + ")";
                case EdifactEnums.Funktionen.DatumFormatieren:
                    return "DatumFormatieren(" + qualifierCode + ", " + qualifier + ", " + msgVersion + msgRelease + ")";
                case EdifactEnums.Funktionen.NachrichtenAnzahl:
                    return "AnzahlNachrichtenOderGruppen()";
                case EdifactEnums.Funktionen.InterchangeReferenzNummer:
                    return "InterchangeReferenzNummer()";
                case EdifactEnums.Funktionen.NachrichtenReferenzNummer:
                    return "NachrichtenReferenzNummer()";
                default:
                    return funktUndKon + "()";
            }

        }

        /// <summary>
        /// Overload for functions that take an argument; ElementZuordnen passes a #PS#…#PE# element
        /// reference. Positionsliste wraps the argument in #LS#…#LE# without a function name,
        /// VorgängerBelegNummer uses only the qualifier code, and any function not listed yields
        /// null.
        /// </summary>
        private string FunktionsAuswahl(EdifactEnums.Funktionen funktion, string argument, string qualifierCode, string qualifier)
        {
            string funktUndKon = Enum.GetName(typeof(EdifactEnums.Funktionen), funktion);

            switch (funktion)
            {
                case EdifactEnums.Funktionen.DatumFormatieren:
                    return "DatumFormatieren(" + argument + ", " + qualifierCode + ", " + qualifier + ", " + msgVersion + msgRelease + ")";
                case EdifactEnums.Funktionen.Positionsliste:
                    return "#LS#" + argument + "#LE#";
                case EdifactEnums.Funktionen.VorgängerBelegNummer:
                    return "VorgängerBelegNummer(" + qualifierCode + ")";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Lets the user pick a function and stores it as the mapping, with davor in front and
        /// dahinter behind. Frames pass "RAHM" to the dialog, and messages pass their version plus
        /// release. A computed constant (Berechnet) is stored as chosen. Otherwise the chosen name
        /// is parsed into EdifactEnums.Funktionen and wrapped as #FS#…#FE#, so Enum.Parse throws
        /// for a name that is not a member.
        /// </summary>
        private void NeueFunktionEinfügen(string davor, string dahinter)
        {
            string nachrTyp = "RAHM";

            if (!profilTyp.Equals("rahmen"))
                nachrTyp = msgVersion + msgRelease;

            using (EDIFACT.Dialoge.FunktionDialog fDlg = new EDIFACT.Dialoge.FunktionDialog(nachrTyp))
            {
                fDlg.ShowDialog();

                if (fDlg.DialogResult == DialogResult.OK)
                {
                    //Abfrage, ob eine Funktion ausgewählt ist
                    if(fDlg.GewählteFunktion.Equals(""))
                        ZephirEvents.Notification(Sprachtools.Translate("Es wurde keine Funktion gewählt!"));
                    else
                    {
                        // The old mapping is cleared first; davor and dahinter already hold any
                        // part of it that should be kept.
                        this.ZuordnungAufheben();
                        // Funktion beinhaltet eine festgelegte Konstante
                        if(fDlg.Berechnet)
                            this.ZuordnungEdifact(davor + fDlg.GewählteFunktion + dahinter);
                        else
                        {
                            string function;
                            
                            function = this.FunktionsAuswahl((EdifactEnums.Funktionen)Enum.Parse(typeof(EdifactEnums.Funktionen), fDlg.GewählteFunktion),
                                                              fDlg.GewählterQualifierCode, fDlg.GewählterQualifier);
                                                 
                            this.ZuordnungEdifact(davor + "#FS#" + function + "#FE#" + dahinter);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the focused item already has a mapping, KombinationDialog decides where it is kept.
        /// Dahinter keeps it in front so the new function follows it; Davor keeps it behind.
        /// Cancelling stops without any change, and with neither option set the old mapping is
        /// replaced. Example: existing "#PS#A#PE#" with Dahinter and function X gives
        /// "#PS#A#PE##FS#X()#FE#".
        /// </summary>
        private void FunktionEinfügen()
        {
            string davor = "";
            string dahinter = "";
            bool abbrechen = false;

            if (!(tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text.Equals("")))
            {
                using (KombinationDialog kDlg = new KombinationDialog())
                {
                    kDlg.ShowDialog();

                    if (kDlg.DialogResult == DialogResult.OK)
                    {
                        if (kDlg.Dahinter)
                            davor = tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text;
                        else if (kDlg.Davor)
                            dahinter = tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text;
                    }
                    else
                        abbrechen = true;
                }
            }
            if (!abbrechen)
                NeueFunktionEinfügen(davor, dahinter);
        } 

        /// <summary>
        /// Picks a stored message profile and puts it into the focused Nachricht item. The
        /// description becomes type, ":" and version plus release, for example "X:D96A", and the
        /// mapping becomes the profile ID. Cancelling leaves the item unchanged.
        /// </summary>
        private void NachrichtEinfügen()
        {
            using (EDIFACT.Dialoge.EdifactProfilDialog imDlg = new EDIFACT.Dialoge.EdifactProfilDialog(user, "message"))
            {
                imDlg.MdiParent = MdiParent;
                
                if (imDlg.ShowDialog() == DialogResult.OK)
                {
                    string[] messageInfo = EdifactParser.GetNachrichtenInfo(dbConn, imDlg.ProfilID.ToString());
                    this.tlvEdifactStruktur.FocusedItem.SubItems[colBeschreibung.Index].Text = messageInfo[0] + ":" + messageInfo[1] + messageInfo[2];
                    this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text = imDlg.ProfilID.ToString();
                }
            }
        }

        /// <summary>
        /// Only a non-empty mapping is copied to the clipboard; passing true keeps the data there
        /// after the application exits.
        /// </summary>
        private void ZuordnungKopieren()
        {
            if (!this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text.Equals(""))
                Clipboard.SetDataObject(this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text, true);
        }

        /// <summary>
        /// Replaces the focused item's mapping with the clipboard's string data. If the clipboard
        /// holds no string, GetData returns null and the cell receives null.
        /// </summary>
        private void ZuordnungEinfügen()
        {
            IDataObject data = Clipboard.GetDataObject();
            this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text = (string)data.GetData(typeof(string));
        }

        /// <summary>
        /// A repeated Nachricht item, one numbered above 0, is removed. An item numbered 0 that is
        /// also the last of its run, so the only one, is kept as a free slot by clearing its
        /// mapping and description. Any other item only gets a notification, and UpdateButtons runs
        /// in every case.
        /// </summary>
        private void NachrichtLöschen()
        {
            if (NummerElement(this.tlvEdifactStruktur.FocusedItem) > 0)
                ElementLöschen(this.tlvEdifactStruktur.FocusedItem);
            else if (this.LetztesElement(this.tlvEdifactStruktur.FocusedItem))
            {
                this.tlvEdifactStruktur.Protected = false;
                this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text = Sprachtools.Translate("");
                this.tlvEdifactStruktur.FocusedItem.SubItems[colBeschreibung.Index].Text = Sprachtools.Translate("");
                this.tlvEdifactStruktur.Protected = true;
            }
            else
                ZephirEvents.Notification(Sprachtools.Translate("Es kann muss immer das letzte Element eines Typs gelöscht werden!"));

            this.UpdateButtons();
        }

        /// <summary>
        /// Maps the focused interface element, by the ID in its ZuordnungsID column, onto the
        /// focused structure item. Existing text is kept in front or behind, as in
        /// FunktionEinfügen. The user then chooses either a plain reference "#PS#id#PE#" or a
        /// function that takes the reference as its argument.
        /// </summary>
        private void ElementZuordnen()
        {
            string davor = "";
            string dahinter = "";
            bool abbrechen = false;

            if (!(tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text.Equals("")))
            {
                using (KombinationDialog kDlg = new KombinationDialog())
                {
                    if (kDlg.ShowDialog() == DialogResult.OK)
                    {
                        if (kDlg.Dahinter)
                            davor = tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text;
                        else if (kDlg.Davor)
                            dahinter = tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text;
                    }
                    else
                        abbrechen = true;
                }
            }
            if (!abbrechen)
            {
                //Zuordnung prüfen ob es übernommen wird als Funktionsargument
                string result = "";
                if (MessageBox.Show(Sprachtools.Translate("Soll die Zuordnung Argument einer Funktion sein?"), Sprachtools.Translate("Funktionsargument?"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    using (FunktionDialog fDlg = new FunktionDialog(msgVersion + msgRelease, this.tvDatenstruktur.FocusedItem.SubItems[colStrukturID.Index].Text))
                    {
                        if (fDlg.ShowDialog() == DialogResult.OK)
                        {

                            // A computed function is stored alone, without the element reference.
                            if (fDlg.Berechnet)
                                result = fDlg.GewählteFunktion;
                            else
                            {
                                // Positionsliste becomes "#LS##PS#id#PE##LE#" without #FS#
                                // markers; other functions are wrapped as "#FS#…#FE#" around the
                                // text of the four-argument call.
                                if (fDlg.GewählteFunktion.Equals("Positionsliste"))
                                    result = this.FunktionsAuswahl((EdifactEnums.Funktionen)Enum.Parse(typeof(EdifactEnums.Funktionen), fDlg.GewählteFunktion),
                                                      "#PS#" + this.tvDatenstruktur.FocusedItem.SubItems[colStrukturID.Index].Text + "#PE#", fDlg.GewählterQualifierCode, fDlg.GewählterQualifier);
                                else
                                    result = "#FS#" + this.FunktionsAuswahl((EdifactEnums.Funktionen)Enum.Parse(typeof(EdifactEnums.Funktionen), fDlg.GewählteFunktion),
                                                      "#PS#" + this.tvDatenstruktur.FocusedItem.SubItems[colStrukturID.Index].Text + "#PE#", fDlg.GewählterQualifierCode, fDlg.GewählterQualifier) + "#FE#";
                            }
                        }
                    }
                }
                else
                    result = "#PS#" + this.tvDatenstruktur.FocusedItem.SubItems[colStrukturID.Index].Text + "#PE#";
                // If the function dialog was cancelled, result stays empty and only the kept davor
                // and dahinter parts remain. bearbeitet is set below even when the combination
                // dialog was cancelled.
                this.ZuordnungAufheben();
                this.ZuordnungEdifact(davor + result + dahinter);
            }
            bearbeitet = true;
            UpdateButtons();
        }

        /// <summary>
        /// Mapping needs a focused leaf on both sides: an interface element without children and a
        /// structure item without children.
        /// </summary>
        private bool ZuordnungMöglich()
        {
            if (this.tvDatenstruktur.FocusedItem == null)
                return false;
            if (this.tvDatenstruktur.FocusedItem.Items.Count > 0)
                return false;
            if (this.tlvEdifactStruktur.FocusedItem == null)
                return false;
            if (this.tlvEdifactStruktur.FocusedItem.Items.Count > 0)
                return false;

            return true;
        }

        private bool ZuordnungExistiert()
        {
            // True only when a structure item is focused and its mapping cell is not empty.
            if ((this.tlvEdifactStruktur.FocusedItem != null) && !(this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text.Equals("")))
                return true;

            return false;
        }

        /// <summary>
        /// Searches the interface tree, ignoring case, for the first item after the current one
        /// whose text contains objekt. With top set, it first scrolls to and selects the top item;
        /// the value "*" does only that. SelectNextItem moves before each test, so the starting
        /// item itself is never matched. At the end the user may wrap to the top; otherwise the
        /// view is reset to the top with "*".
        /// </summary>
        private void ObjektSuche(string objekt, bool top)
        {
            if (top)
            {
                this.tvDatenstruktur.Items[0].EnsureVisible();
                this.tvDatenstruktur.TopItem.Selected = true;
                this.tvDatenstruktur.TopItem.Focused = true;
            }

            if (!objekt.Equals("*"))
            {
                this.tvDatenstruktur.Select();
                // All nodes are expanded so that SelectNextItem also visits nested items.
                this.tvDatenstruktur.ExpandAll();

                while (this.tvDatenstruktur.SelectNextItem())
                {
                    if (this.tvDatenstruktur.FocusedItem.Text.ToLower().IndexOf(objekt.ToLower()) != -1)
                    {
                        this.tvDatenstruktur.FocusedItem.Selected = true;
                        return;
                    }
                }
                if ((MessageBox.Show(Sprachtools.Translate("Das Ende der Liste wurde erreicht.\nDie Suche am Listenanfang fortsetzen?"), Sprachtools.Translate("Listenende"), MessageBoxButtons.YesNo)) == DialogResult.Yes)
                    this.ObjektSuche(objekt, true);
                else
                    this.ObjektSuche("*", true);
            }
        }

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container, which owns imageList1 and imageList2, before the
			// base form disposes the rest.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EDIFACT.EdifactMappingEditor));
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer comparer1 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer comparer2 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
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
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // miNeu
            // 
            this.miNeu.Click += new System.EventHandler(this.miNeu_Click);
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(952, 50);
            this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            // 
            // buBearbeiten
            // 
            this.buBearbeiten.ToolTipText = "Bearbeitet eine Funktion oder Zuordnung.";
            // 
            // buKopieren
            // 
            this.buKopieren.Text = "Wiederholen";
            this.buKopieren.ToolTipText = "Wiederholt das ausgewählte Element.";
            this.buKopieren.Visible = true;
            // 
            // buLöschen
            // 
            this.buLöschen.ToolTipText = "Löscht eine Zuordnung bzw. ein Element.";
            // 
            // buNeu
            // 
            this.buNeu.ToolTipText = "Fügt eine neue Funktion ein.";
            // 
            // buSpeichern
            // 
            this.buSpeichern.ToolTipText = "Speichert das Profil";
            // 
            // buVerwerfen
            // 
            this.buVerwerfen.Visible = false;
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
            this.tlvEdifactStruktur.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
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
            comparer1.Column = 0;
            comparer1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tlvEdifactStruktur.Comparer = comparer1;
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
            comparer2.Column = 0;
            comparer2.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tvDatenstruktur.Comparer = comparer2;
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
            this.toolTip.SetToolTip(this.tvDatenstruktur, "fgdsf");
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
            this.buÜbertragen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.buÜbertragenAufheben.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.Load += new System.EventHandler(this.EdifactMappingEditor_Load);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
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
	}
}
