/*
 * Lets the user build an XML export structure, store it as a schema and write XSD and XML files
 * from it. Choosing a Bereich and an Art loads a class by reflection into trvAuswahl, and checked
 * members are copied under a per-Art root in trvGewählt. SetSchema turns that tree into an
 * XmlSchema held by the XSDNeu in schema, which Speichern persists and the export handlers write
 * out. For a data export, each Art root also needs an ID list in exportdata, chosen through its
 * context menu; ExportToXMLFile loads every listed object and appends it to an XMLNeu document.
 * FillcobBereiche must run before the combos and trvAuswahl fill, and editiermodus,
 * schemavorhanden and schema together drive UpdateButtons.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Reflection;
using System.Resources;
using XMLExport.Komponenten;
using XMLExport.Verarbeitung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Misc;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Interfaces;

namespace XMLExport.Dialoge
{
    public partial class XmlExportdialog : ZephirBaseForm2
    {
        /// <summary>
        /// Created anew by each FillcobBereiche call; FillcobArt returns at once while it is null,
        /// and FindClassStructure then only adds the Art root without reading any class.
        /// </summary>
        private Verarbeitung.Module mod;
        /// <summary>
        /// Null while nothing is loaded. Neu assigns a fresh instance, LoadSchema a stored one, and
        /// Verwerfen or an empty list selection set it back to null; UpdateButtons, Bearbeiten,
        /// Löschen and Verwerfen all branch on this.
        /// </summary>
        private XSDNeu schema;

        /// <summary>
        /// Shown by trvGewählt_MouseUp on a right-click; its two items are shown or hidden per
        /// clicked node, so only one of them is visible at a time.
        /// </summary>
        private ContextMenu trvGewähltCntMenue;
        private MenuItem miDatenansicht = new MenuItem();
        private MenuItem miDeleteNode = new MenuItem();

        /// <summary>
        /// Text of the Art root last right-clicked in trvGewählt; miDatenansicht_Click uses it as
        /// the key of its ID list in exportdata.
        /// </summary>
        private string aktBereich;

        /// <summary>
        /// Structure: 1. String Indicating Object  2. ArrayList with IDs of Objects
        /// </summary>
        private ArrayList exportdata;

        /// <summary>
        /// Set by ShiftRight and Bearbeiten and cleared by Neu; UpdateButtons reads it only for a
        /// new schema, to decide whether Speichern and Export are enabled.
        /// </summary>
        private bool schemavorhanden;

        /// <summary>
        /// Node under the cursor at the last right-click in trvGewählt; miDeleteNode_Click removes
        /// it.
        /// </summary>
        private ExportTreeNode ClickedNode;
        /// <summary>
        /// Split button added to the base toolstrip. Its main part is handled in
        /// OnToolstripItemClick and writes both schema and data, while its drop-down holds the two
        /// designer menu items that do one each.
        /// </summary>
        private ToolStripSplitButton tsExport;

        #region Initialisierung
        /// <summary>
        /// InitializeComponent runs first so all controls exist before they are wired. When
        /// User.Current is null the constructor returns after storing the user, so the list events,
        /// context menu and export button are never set up and no search starts.
        /// </summary>
        public XmlExportdialog(User user) : base(LizenzTyp.Test, "00")
        {
            InitializeComponent();
            this.user = user;
            if (User.Current == null)
                return;

            ucSuchPanel.IsExport = true;

            InitZephirBaseClass(ucSuchPanel, tcXMLExport, false);

            // The context menu holds both items at once; trvGewählt_MouseUp decides which one is
            // visible.
            miDatenansicht.Text = Sprachtools.Translate("Datenwahl");
            trvGewähltCntMenue = new ContextMenu();
            trvGewähltCntMenue.MenuItems.Add(miDatenansicht);
            trvGewähltCntMenue.MenuItems.Add(miDeleteNode);
            miDatenansicht.Click += new EventHandler(miDatenansicht_Click);
            miDeleteNode.Text = Sprachtools.Translate("Entfernen");
            miDeleteNode.Click += new EventHandler(miDeleteNode_Click);

            tsExport = new ToolStripSplitButton();
            tsExport.AutoSize = false;
            tsExport.Image = WindowsControlLibrary.Properties.Resources.Haken;
            tsExport.ImageAlign = ContentAlignment.TopCenter;
            tsExport.ImageScaling = ToolStripItemImageScaling.None;
            tsExport.ImageTransparentColor = Color.Magenta;
            tsExport.Size = new Size(70, 36);
            tsExport.Text = Sprachtools.Translate("Export");
            tsExport.TextAlign = ContentAlignment.BottomCenter;
            tsExport.TextImageRelation = TextImageRelation.Overlay;
            tsExport.ToolTipText = Sprachtools.Translate("Export von Daten bzw. Schema in XML-Dateien");
            tsExport.Visible = true;
            // Moves the designer-created "Daten" and "Struktur" items into the split button's
            // drop-down.
            tsExport.DropDownItems.AddRange(new[] {
                 buXPortDaten, buXPortSchema
            });
            // Places the button at position 6 of the base toolstrip;
            // ToolStripItemCollection.Insert throws ArgumentOutOfRangeException if fewer than six
            // items are already there.
            toolStripBase.Items.Insert(6, tsExport);
            // Selecting a list entry loads that schema in view mode, and activating it calls
            // Bearbeiten to open it for editing.
            ucSuchPanel.MusterListView.SelectedIndexChanged += new System.EventHandler(lvMuster_SelectedIndexChanged);
            ucSuchPanel.MusterListView.ItemActivate += new System.EventHandler(lvMuster_ItemActivate);
            // With schema still null, UpdateButtons leaves only Neu enabled, and the whole form
            // stays read-only until Neu or Bearbeiten.
            UpdateButtons();
            SetEditable(this,false);
            ucSuchPanel.SucheBeginnen();
            this.tsSpeichern.ToolTipText = Sprachtools.Translate("Speichert die angelegte Struktur als XML-Schema ab - F2");
        }
        #endregion

        #region ToolstripMethoden
        /// <summary>
        /// Returns unless the Neu toolstrip button is enabled. Otherwise it starts an unsaved
        /// XSDNeu, clears the mask and fills the combos. Setting their SelectedIndex raises the
        /// change events, so trvAuswahl is read for the first Bereich and Art, and an empty Art
        /// root is added to trvGewählt.
        /// </summary>
        protected override void Neu()
        {
            if (!tsNeu.Enabled)
                return;
            schema = new XSDNeu(user, true);
            LeereMaskeLaden(this);
            FillcobBereiche();
            tbName.Text = Sprachtools.Translate ("unbenannt");
            tbName.Focus();
            // Written in the current culture's short date format; SetSchemaInfos parses it back
            // with Convert.ToDateTime, so both steps rely on the same culture.
            tbDatum.Text = DateTime.Now.ToShortDateString();
            tbBearbeiter.Text = user.Username;
            tbName.Focus();
            editiermodus = true;
            // Keeps Speichern and Export disabled for the new schema until ShiftRight has moved
            // members into trvGewählt.
            schemavorhanden = false;
            UpdateButtons();
            SetEditable(tcXMLExport,true);
            // SetEditable unlocked every control of the tab; the date and editor fields are locked
            // again because they are set by code only.
            tbDatum.Protected = true;
            tbBearbeiter.Protected = true;
            
            // Drops the ID selections of the previous schema so they cannot be exported with the
            // new structure.
            this.exportdata = null;
        }

        /// <summary>
        /// Needs a loaded schema. Refilling the combos resets Bereich and Art to their first
        /// entries, which rebuilds trvAuswahl and, through cobArt_SelectedIndexChanged, removes Art
        /// roots without children from the loaded tree.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (schema == null)
                return;

            schema.IsModified = true;
            SetEditable(tcXMLExport, true);
            tbDatum.Protected = true;
            tbBearbeiter.Protected = true;
            editiermodus = true;
            this.FillcobBereiche();
            // A loaded structure already has content, so it counts as exportable and savable at
            // once.
            this.schemavorhanden = true;
            tbName.Focus();
            UpdateButtons();
        }

        /// <summary>
        /// Deletes only after a Yes in the confirmation box; on No nothing changes. Afterwards the
        /// search list is refilled and the mask cleared.
        /// </summary>
        protected override void  Löschen()
        {
            if (schema == null)
                return;

            if (MessageBox.Show(this, Sprachtools.Translate ("Sind Sie sicher dass Sie die angelegte Exportstruktur löschen wollen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                schema.Delete();
                ucSuchPanel.MusterListView.Items.Clear();
                ucSuchPanel.SucheBeginnen();
                LeereMaskeLaden(this);
                editiermodus = false;
                UpdateButtons();
                SetEditable(this, false);
            }
        }

        /// <summary>
        /// Derives the toolstrip state from three values: no schema enables only Neu; a new schema
        /// enables Neu and Verwerfen, plus Speichern and Export once schemavorhanden is set; a
        /// saved schema enables everything except Bearbeiten while editiermodus is set.
        /// </summary>
        protected override void UpdateButtons()
        {
            if (schema != null)
            {
                // Bearbeiten and Löschen stay off for a schema that has never been saved.
                if (schema.IsNew)
                {
                    tsNeu.Enabled = true;
                    tsVerwerfen.Enabled = true;
                    tsBearbeiten.Enabled = false;
                    tsLöschen.Enabled = false;

                    if (schemavorhanden)
                    {
                          tsExport.Enabled = true;
                          tsSpeichern.Enabled = true;
                    }
                    else
                    {
                        tsExport.Enabled = false;
                        tsSpeichern.Enabled = false;
                    }
                }
                else
                {
                    // Editing a saved schema: everything except Bearbeiten is available.
                    if (editiermodus)
                    {
                        tsNeu.Enabled = true;
                        tsBearbeiten.Enabled = false;
                        tsLöschen.Enabled = true;
                        tsSpeichern.Enabled = true;
                        tsVerwerfen.Enabled = true;
                        tsExport.Enabled = true;
                    }
                    else
                    {
                        tsNeu.Enabled = true;
                        tsBearbeiten.Enabled = true;
                        tsLöschen.Enabled = true;
                        // A saved schema that is only being viewed can be exported but not saved.
                        tsSpeichern.Enabled = false;
                        tsVerwerfen.Enabled = false;
                        tsExport.Enabled = true;
                    }
                }
            }
            else
            {
                tsNeu.Enabled = true;
                tsSpeichern.Enabled = false;
                tsLöschen.Enabled = false;
                tsVerwerfen.Enabled = false;
                tsExport.Enabled = false;
                tsBearbeiten.Enabled = false;
                tsExport.Enabled = false;
            }
        }
        #endregion

        /// <summary>
        /// setzt Schema aus Struktur heraus
        /// </summary>
        private void SetSchema(bool intern)
        {
            // Does nothing without a schema. The intern flag is passed on to every
            // InsertSchemaElement and AddElementToSeq call; Speichern passes true and both file
            // exports pass false.
            if (schema == null)
                return;

            // The schema is cleared and rebuilt completely from trvGewählt on every call, so
            // repeated saves or exports do not stack elements.
            schema.ClearSchema();
            // This runs outside the try block, so a date text that Convert.ToDateTime cannot parse
            // raises FormatException to the caller instead of the warning below.
            SetSchemaInfos();

            try
            {
                schema.SetSchemaName(tbName.Text);
                schema.SetSchemaDoku(riBeschreibung.Text);
                XmlSchemaSequence seq;
                // Builds root element, complex type and sequence named after tbName. Each Art root
                // of trvGewählt that has children becomes one element of this sequence, and roots
                // without children are left out.
                XmlSchemaElement elem = schema.InsertRootNode(tbName.Text);
                XmlSchemaComplexType cplxtype = schema.AddComplexTypeToElem(elem);
                seq = schema.AddSequenceToCType(cplxtype);
                foreach (ExportTreeNode node in trvGewählt.Nodes)
                {
                    if (node.Nodes.Count > 0)
                    {
                        // An Art root carries its "Bereich/Art" string as Tag and is inserted with
                        // Datentypart.keine, followed by its own complex type and sequence for the
                        // members below it.
                        XmlSchemaElement eleme = schema.InsertSchemaElement(node.Text, (string)node.Tag, node.dataType, seq, Datentypart.keine,intern,node.multiline);
                        XmlSchemaComplexType collxtype = schema.AddComplexTypeToElem(eleme);
                        XmlSchemaSequence mauseq = schema.AddSequenceToCType(collxtype);

                        foreach (ExportTreeNode tn in node.Nodes)
                        {
                            // Complex members get a nested complex type whose content
                            // SetSubhierarchie fills recursively; simple members become plain
                            // elements with their data type.
                            if (tn.type == Datentypart.Complex)
                            {
                                XmlSchemaElement eleme1 = schema.InsertSchemaElement(tn.Text, (string)tn.Tag, null, mauseq, tn.type,intern,tn.multiline);
                                XmlSchemaComplexType coltype = schema.AddComplexTypeToElem(eleme1);
                                XmlSchemaSequence seq2 = schema.AddSequenceToCType(coltype);
                                SetSubhierarchie(tn, seq2, intern);
                            }
                            else
                            {
                                schema.InsertSchemaElement(tn.Text, (string)tn.Tag, tn.dataType, mauseq, tn.type,intern,tn.multiline);
                            }
                        }
                        // Bereich and Art come from the current combo texts, not from the node,
                        // and are only set when at least one root has children.
                        schema.Bereich = cobBereich.Text;
                        schema.Art = cobArt.Text;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The failure is reported as a warning and the method returns normally, so callers
                // such as Speichern or the exports carry on with whatever was built.
                ZephirEvents.Notification(ex, Sprachtools.S_Warnung);
            }
        }

        /// <summary>
        /// Depth-first walk below a complex member: complex children get their own complex type and
        /// sequence and are recursed into, and simple children are appended to the sequence with
        /// tag and data type. At this depth complex elements are inserted with a null tag and a
        /// null data type.
        /// </summary>
        private void SetSubhierarchie(ExportTreeNode node, XmlSchemaSequence seq,bool intern)
        {
            foreach (ExportTreeNode tn in node.Nodes)
            {
                if (tn.type == Datentypart.Complex)
                {
                    XmlSchemaElement eleme1 = schema.InsertSchemaElement(tn.Text, null, null, seq, tn.type,intern,tn.multiline);
                    XmlSchemaComplexType coltype = schema.AddComplexTypeToElem(eleme1);
                    XmlSchemaSequence seq2 = schema.AddSequenceToCType(coltype);
                    SetSubhierarchie(tn, seq2,intern);
                }
                else
                    schema.AddElementToSeq(tn.Text, (string)tn.Tag, tn.dataType, seq,intern,tn.multiline);
            }
        }

        /// <summary>
        /// Copies the header fields into the schema; an empty date field makes Convert.ToDateTime
        /// throw FormatException.
        /// </summary>
        private void SetSchemaInfos()
        {
            schema.Name = tbName.Text;
            schema.Datum = Convert.ToDateTime(tbDatum.Text);
            schema.Beschreibung = riBeschreibung.Text;
        }

        /// <summary>
        /// speichert das angelegte Schema
        /// </summary>
        protected override bool Speichern()
        {
            // Builds the internal variant of the schema and saves it. Only an ArgumentException
            // from Save is caught and reported, returning false; on success the list is searched
            // again and edit mode ends.
            SetSchema(true);
            try
            {
                schema.Save();
                ucSuchPanel.MusterListView.Items.Clear();
                ucSuchPanel.SucheBeginnen();
                editiermodus = false;
                schema.IsModified = true;
                return true;
            }
            catch (ArgumentException ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.S_Fehler);
                return false;
            }
        }

        /// <summary>
        /// Änderungen verwerfen
        /// </summary>
        protected override void  Verwerfen()
        {
            // Without a schema nothing happens. A new schema is dropped entirely, while a saved
            // one is reloaded from storage together with its tree.
            if (this.schema == null)
                return;

            editiermodus = false;
            if (schema.IsNew)
            {
                schema = null;
                LeereMaskeLaden(this);
            }
            else
            {
                // Reloads the saved version of the schema and its tree to discard edits; the list
                // may hold no selection (saving refills it).
                int id = schema.ID;
                schema = null;
                LoadSchema(id);
                this.FillTrvgewählt(schema.exportschema);
            }
            UpdateButtons();
            SetEditable(this, false);
            ucSuchPanel.MusterListView.Focus();
        }
       
        /// <summary>
        /// Füllen des Modulauswahlcombobox
        /// </summary>
        private void FillcobBereiche()
        {
            // Bereich entries come from a new Module instance whose Art flag is set before Modul
            // is read.
            cobBereich.Items.Clear();
            mod = new Verarbeitung.Module (user);
            mod.Art = true;
            for (int i = 0; i < mod.Modul.Length; i++)
                cobBereich.Items.Add(mod.Modul[i]);
            // Raises cobBereich_SelectedIndexChanged_1, which already fills cobArt; the direct
            // FillcobArt call then fills it a second time. SelectedIndex 0 throws
            // ArgumentOutOfRangeException if Modul is empty.
            cobBereich.SelectedIndex = 0;
            FillcobArt((string)cobBereich.SelectedItem);
        }

         /// <summary>
        /// Füllt trvGewählt aus einer Schemadatei
        /// </summary>
        /// <param name="inhalt">XmlSchemaObject?m [XmlSchema]</param>
        private void FillTrvgewählt(XmlSchema inhalt)
        {
            // Only top-level elements with a complex type are read. Their direct children, the Art
            // roots, become the roots of trvGewählt, so the outer element named after the schema
            // has no node of its own.
            trvGewählt.Nodes.Clear();
            foreach (XmlSchemaObject xso in inhalt.Items)
            {
                if (xso is XmlSchemaElement)
                {
                    // The new instances are replaced by the cast right away; only the cast value
                    // is used.
                    XmlSchemaElement xse = new XmlSchemaElement();
                    xse = (XmlSchemaElement)xso;
                    if (xse.SchemaType is XmlSchemaComplexType)
                    {
                        XmlSchemaComplexType xsct = new XmlSchemaComplexType ();
                        xsct = (XmlSchemaComplexType)xse.SchemaType;
                        BuildXmlSchemaElements(xsct, null);
                    }
                }
            }
        }

        /// <summary>
        /// erstellt list mit XSElementen
        /// </summary>
        /// <param name="t">1st XmlSchemaComplexType</param>
        private void BuildXmlSchemaElements(XmlSchemaComplexType t, ExportTreeNode parent)
        {
            // Only sequence particles are read; a complex type with another particle adds no
            // nodes. Every sequence item is cast to XmlSchemaElement, so any other item kind
            // throws InvalidCastException.
            if (t.Particle is XmlSchemaSequence)
            {
                XmlSchemaSequence seq = new XmlSchemaSequence();
                foreach (XmlSchemaObject xso in ((XmlSchemaSequence)t.Particle).Items)
                {
                    XmlSchemaElement elem = (XmlSchemaElement)xso;
                    ExportTreeNode subnode = new ExportTreeNode();
                   
                    if (elem.SchemaType is XmlSchemaComplexType)
                    {
                        subnode.type = Datentypart.Complex;
                        // All nodes rebuilt from a schema are marked multiline, whatever value
                        // they had when the structure was created.
                        subnode.multiline = true;
                        XmlSchemaComplexType cType = new XmlSchemaComplexType();
                        cType = (XmlSchemaComplexType)elem.SchemaType;
                        // Recursion attaches the nested elements to subnode before subnode itself
                        // is added below parent or as a root.
                        BuildXmlSchemaElements((XmlSchemaComplexType)elem.SchemaType, subnode);
                    }
                    else
                    {
                        subnode.type = Datentypart.Simple;
                        subnode.multiline = true;
                    }
                    subnode.Text = elem.Name;
                    // The Tag is read back from the element's Id, and the .NET type is looked up
                    // from the element's schema type name.
                    subnode.Tag = elem.Id;
                    subnode.dataType = MappingNetToXMLDatatype.getNetTypefromXML (elem.SchemaTypeName.Name);
                    if (parent != null)
                        parent.Nodes.Add(subnode);
                    else
                        trvGewählt.Nodes.Add(subnode);
                }
            }
        }

        /// <summary>
        /// Füllen des Artauswahlcombobox
        /// </summary>
        private void FillcobArt(string bereich)
        {
            // Does nothing before FillcobBereiche has created mod. Setting SelectedIndex 0 raises
            // cobArt_SelectedIndexChanged, which rebuilds trvAuswahl; an empty Bereiche list makes
            // it throw ArgumentOutOfRangeException.
            if (mod == null)
                return;
            cobArt.Items.Clear();
            mod.SetBereiche(bereich);
            for (int i = 0; i < mod.Bereiche.Length; i++)
                cobArt.Items.Add(mod.Bereiche[i]);
            cobArt.SelectedIndex = 0;
        }

        /// <summary>
        /// The two metadata entries for the chosen Art are given to ObjectSupport.LoadClass, and
        /// the resulting type is read into trvAuswahl with suffix 'A'. The Art root in trvGewählt
        /// is ensured afterwards, also when mod is null.
        /// </summary>
        private void FindClassStructure()
        {
            if (mod != null)
            {
                string[] md = mod.GetMetadata((string)cobArt.SelectedItem);
                Metadaten infos = new Metadaten(ObjectSupport.LoadClass(md[1], md[0]), null);
                trvAuswahl.Nodes.Clear();
                ReadFieldInfos(infos, null,  'A');
            }
            this.InsertRootTreeNode(cobArt.Text, cobBereich.Text + "/" + cobArt.Text);
        }

        /// <summary>
        /// Adds an Art root only if no root with the same text exists. Duplicates are checked by
        /// text alone, so two Bereiche with an equally named Art share one root, whose tag is taken
        /// from the first.
        /// </summary>
        private void InsertRootTreeNode(string text, string tag)
        {
            bool hasRootNodeAlready = false;
            if (trvGewählt.Nodes.Count > 0)
            {
                foreach (object t in trvGewählt.Nodes)
                {
                    if (((TreeNode)t).Text.Equals(text))
                        hasRootNodeAlready = true;
                }
            }

            if (!hasRootNodeAlready)
            {
                ExportTreeNode rootnode = new ExportTreeNode(text, null, Datentypart.keine, true);
                rootnode.Tag = tag;
                this.trvGewählt.Nodes.Add(rootnode);
                rootnode.multiline = true;
            }
        }

        /// <summary>
        /// Recursively turns a type's properties, then its fields, into nodes below parent, or into
        /// roots of trvAuswahl when parent is null. Members carrying
        /// ZephirNonSerialisableAttribute, named "ImageData" or typed SortedList are skipped.
        /// </summary>
        private void ReadFieldInfos(Metadaten infos, ExportTreeNode parent, char id)
        {
            Datentypart datentyp;
            foreach (PropertyInfo pinfo in infos.properties)
            {
                if (!CheckSerializable(pinfo) && !pinfo.Name.Equals("ImageData") && pinfo.PropertyType != typeof(SortedList))
                {
                    ExportTreeNode docnode = new ExportTreeNode(pinfo.Name, null, Datentypart.keine, false);
                   
                    // Primitive members become simple leaves; write-only properties are left out
                    // because CheckZugriffsMethoden is true for them.
                    if (MappingNetToXMLDatatype.TypeIsPrimitive(pinfo.PropertyType))
                    {
                        if (CheckZugriffsMethoden(pinfo))
                            continue;

                        datentyp = Datentypart.Simple;
                        docnode.dataType = MappingNetToXMLDatatype.GetTypeFromZephir(pinfo.PropertyType);
                        docnode.Text = pinfo.Name;
                        // Tag is declaring type, member name and suffix; a property Preis declared
                        // on N.K read with 'A' gets "N.K.PreisA". FindExportTreeNodeByTag compares
                        // these tags when moving nodes.
                        docnode.Tag = pinfo.DeclaringType.FullName + "." + pinfo.Name + id.ToString();
                    }
                    else if (pinfo.PropertyType.IsArray)
                    {
                        // An array becomes a complex node with exactly one child named
                        // "{0}Element", which stands for the element type; a non-primitive element
                        // type is read recursively below that child.
                        docnode.Text = pinfo.Name;
                        docnode.Tag = pinfo.DeclaringType.FullName + "." + pinfo.Name + id.ToString();
                        docnode.dataType = pinfo.PropertyType;
                        docnode.multiline = false;

                        datentyp = Datentypart.Complex;
                        Type elemType = pinfo.PropertyType.GetElementType();
                        ExportTreeNode Elem = new ExportTreeNode();
                        Elem.Tag = pinfo.Name + "Element" + id.ToString();
                        Elem.Text = Sprachtools.Translate("{0}Element", pinfo.Name);
                        Elem.multiline = true;
                        if (MappingNetToXMLDatatype.TypeIsPrimitive(elemType))
                        {
                            Elem.type = Datentypart.Simple;
                            Elem.dataType = elemType;
                            docnode.Nodes.Add(Elem);
                        }
                        else
                        {
                            Elem.type = Datentypart.Complex;
                            docnode.Nodes.Add(Elem);
                            Metadaten info = new Metadaten(elemType, infos.felder);
                            ReadFieldInfos(info,Elem,id);
                            info.felder.RemoveAt(info.felder.Count - 1);
                        }
                    }
                    else
                    {
                        // CheckInfo is true when the member's type already stands in felder, that
                        // is on the path of types being read, so self-referencing types do not
                        // recurse without end.
                        if (CheckInfo(pinfo, infos.felder))
                            continue;

                        // A member named "Item" is marked multiline; all other complex properties
                        // are single-line.
                        if (pinfo.Name.Equals("Item"))
                            docnode.multiline = true;
                        else
                            docnode.multiline = false;

                        Metadaten info = new Metadaten(pinfo.PropertyType, infos.felder);
                        datentyp = Datentypart.Complex;
                        docnode.dataType = pinfo.PropertyType;
                        docnode.Text = pinfo.Name;
                        docnode.Tag = pinfo.DeclaringType.FullName + "." + pinfo.Name + id.ToString();
                        ReadFieldInfos(info, docnode,id);
                        // The Metadaten constructor evidently appends the type name to the shared
                        // felder list. Removing the last entry after the recursion lets sibling
                        // branches use the same type again; array elements are removed the same way.
                        info.felder.RemoveAt(info.felder.Count - 1);
                    }
                    // Every branch that does not continue assigns datentyp, so it is always set
                    // here.
                    docnode.type = datentyp;

                    if (parent == null)
                        trvAuswahl.Nodes.Add(docnode);
                    else
                        parent.Nodes.Add(docnode);
                }
            }

            // Fields follow the same three cases as properties, but without the write-only check
            // or the "Item" rule, and every field node is single-line.
            foreach (FieldInfo finfo in infos.fields)
            {
                if (!CheckSerializable(finfo) && !finfo.Name.Equals("ImageData") && finfo.FieldType != typeof(SortedList))
                {
                    ExportTreeNode docnode1 = new ExportTreeNode();
                    // Primitive and plain complex fields get a tag without the suffix, and only
                    // array fields get it appended; the element child of an array field has no
                    // suffix either.
                    docnode1.Tag = finfo.DeclaringType.FullName + "." + finfo.Name;
                    
                    if (MappingNetToXMLDatatype.TypeIsPrimitive(finfo.FieldType))
                    {
                        datentyp = Datentypart.Simple;
                        docnode1.dataType = MappingNetToXMLDatatype.GetTypeFromZephir(finfo.FieldType);
                        docnode1.Tag = finfo.DeclaringType.FullName + "." + finfo.Name;
                        docnode1.Text = finfo.Name;
                        docnode1.multiline = false;
                    }
                    else if (finfo.FieldType.IsArray)
                    {
                        docnode1.Text = finfo.Name;
                        docnode1.Tag = finfo.DeclaringType.FullName + "." + finfo.Name + id.ToString();
                        docnode1.dataType = finfo.FieldType;
                        docnode1.multiline = false;

                        datentyp = Datentypart.Complex;
                        Type elemType = finfo.FieldType.GetElementType();
                        ExportTreeNode Elem = new ExportTreeNode();
                        Elem.Text = Sprachtools.Translate("{0}Element", finfo.Name);
                        Elem.Tag = finfo.Name + "Element";
                        Elem.multiline = true;
                        if (MappingNetToXMLDatatype.TypeIsPrimitive(elemType))
                        {
                            Elem.type = Datentypart.Simple;
                            Elem.dataType = elemType;
                            docnode1.Nodes.Add(Elem);
                        }
                        else
                        {
                            Elem.type = Datentypart.Complex;
                            docnode1.Nodes.Add(Elem);
                            Metadaten info = new Metadaten(elemType, infos.felder);
                            ReadFieldInfos(info, Elem,id);
                            info.felder.RemoveAt(info.felder.Count - 1);
                        }
                    }
                    else
                    {
                        if (CheckInfo(finfo, infos.felder))
                            continue;

                        Metadaten info = new Metadaten(finfo.FieldType, infos.felder);
                        datentyp = Datentypart.Complex;
                        docnode1.dataType = finfo.FieldType;
                        docnode1.Tag = finfo.DeclaringType.FullName + "." + finfo.Name;
                        docnode1.Text = finfo.Name;
                        docnode1.multiline = false;
                        ReadFieldInfos(info, docnode1,id);
                        info.felder.RemoveAt(info.felder.Count - 1);
                    }
                    docnode1.type = datentyp;
                    if (parent == null)
                        trvAuswahl.Nodes.Add(docnode1);
                    else
                        parent.Nodes.Add(docnode1);
                }
            }
        }

        /// <summary>
        /// Copies every checked top-level node of trvAuswahl under the Art root in trvGewählt whose
        /// text equals modul. A node already present with the same tag and path is not added twice,
        /// and checked descendants of complex nodes are merged by buildNodeStructure. Checked
        /// children are reached only through checked roots, which CheckParent keeps in step.
        /// </summary>
        private void ShiftRight(string modul)
        {
            foreach (ExportTreeNode st in trvAuswahl.Nodes)
            {
                if (st.Checked)
                {
                    foreach (ExportTreeNode rt in trvGewählt.Nodes)
                    {
                        if (rt.Text.Equals(modul))
                        {
                            var portedNode = FindExportTreeNodeByTag(st.Tag, rt.Nodes, st.FullPath); // Sucht den Namen im Zielbaum
                            ExportTreeNode TreeNode = new ExportTreeNode(st);
                            // The copy is added only when no node with this tag and relative path
                            // exists; otherwise the existing node is extended below.
                            if (portedNode == null)
                            {
                                TreeNode.dataType = st.dataType;
                                TreeNode.type = st.type;
                                TreeNode.multiline = st.multiline;
                                rt.Nodes.Add(TreeNode);
                                
                            }
                            if (st.type == Datentypart.Complex)
                            {
                                ExportTreeNode tn1 = st;
                                tn1.dataType = st.dataType;
                                tn1.multiline = st.multiline;
                                tn1.type = st.type;
                                
                                if (portedNode != null)
                                    buildNodeStructure(portedNode, tn1, rt.Nodes);
                                else
                                    buildNodeStructure(TreeNode, tn1, rt.Nodes);
                            }
                        }
                    }
                }
            }
            // Set even when nothing was checked, so Speichern and Export become available after
            // any click on the transfer button.
            schemavorhanden = true;
            UpdateButtons();
        }

        /// <summary>
        /// Walks the checked children of quelle; each one absent from the Art root subtree is
        /// copied, and the walk continues into its children with the copy as the new target.
        /// Unchecked children and their whole subtrees are skipped. The returned node is not used
        /// by the callers shown.
        /// </summary>
        private ExportTreeNode buildNodeStructure(ExportTreeNode ziel, ExportTreeNode quelle, TreeNodeCollection art)
        {
            foreach (ExportTreeNode tn in quelle.Nodes)
            {
                if (tn.Checked)
                {
                    ExportTreeNode eine = new ExportTreeNode(tn);
                    // ct is the node below the Art root art that already stands for the source
                    // parent. New children go below it, so a second transfer extends the existing
                    // branch; other Art roots are not searched.
                    var ct = FindExportTreeNodeByTag(quelle.Tag, art, quelle.FullPath);  // hat der gewählte Baum das Tag
                    // A child already in the tree is not added again, but its subtree is still
                    // walked, and ct then places new grandchildren below the existing node.
                    if (FindExportTreeNodeByTag(tn.Tag, art, tn.FullPath) == null)
                    {
                        if (ct != null)
                            ct.Nodes.Add(eine);
                        else
                            ziel.Nodes.Add(eine);
                    }
                    
                    if (tn.Nodes.Count > 0)
                        buildNodeStructure(eine, tn, art);
                }
            }
            return ziel;
        }

        /// <summary>
        /// Linear scan of felder; true when any entry equals the full name of the member's type.
        /// Members other than properties and fields always give false.
        /// </summary>
        private bool CheckInfo(MemberInfo info, ArrayList felder)
        {
            bool fieldExists = false;
            if (info is PropertyInfo)
            {
                foreach (string s in felder)
                {
                    if (s.Equals(((PropertyInfo)info).PropertyType.FullName))
                        fieldExists = true;
                }
            }
            else if (info is FieldInfo)
            {
                foreach (string s in felder)
                {
                    if (s.Equals(((FieldInfo)info).FieldType.FullName))
                        fieldExists = true;
                }
            }
            return fieldExists;
        }

        /// <summary>
        /// True when the member carries ZephirNonSerialisableAttribute; ReadFieldInfos skips those
        /// members.
        /// </summary>
        private bool CheckSerializable(MemberInfo info)
        {
            return info.IsDefined(typeof(ZephirNonSerialisableAttribute), true);
        }

        /// <summary>
        /// True only for properties without a getter.
        /// </summary>
        private bool CheckZugriffsMethoden(PropertyInfo info)
        {
            if (info.CanRead)
                return false;

            return true;
        }

        /// <summary>
        /// Searches the given collection, or all of trvGewählt when it is null, for a node whose
        /// tag equals tag and whose path minus its first segment equals originPath. One level is
        /// checked completely before the search goes down into each node's children.
        /// </summary>
        private ExportTreeNode FindExportTreeNodeByTag(object tag, TreeNodeCollection tnc, string originPath)
        {
            TreeNodeCollection Root = null;
            if (tnc == null)
            {
                Root = trvGewählt.Nodes;
            }
            else
            {
                Root = tnc;
            }


            // Stripping up to the first backslash removes the Art root from the path. A node
            // "R\A\B" in trvGewählt gives "A\B", which equals the FullPath of the node "A\B" in
            // trvAuswahl; a root without a backslash keeps its whole text because IndexOf returns
            // -1.
            foreach (ExportTreeNode tn in Root)
            {
                // Wenn Nodes gleich und die Knoten nicht im gleichen Pfad liegen, weil ein Node verschiebbar ist
                int nodePathIndex = tn.FullPath.IndexOf("\\", 0) + 1;
                string nodePath = tn.FullPath.Substring(nodePathIndex, tn.FullPath.Length - nodePathIndex);

                // Both tags are cast to string, so a non-string tag throws InvalidCastException;
                // the comparison is by value.
                if ((string)tn.Tag == (string)tag && nodePath.Equals(originPath))
                    return tn;
            }
            ExportTreeNode ct = null;
            foreach (ExportTreeNode tn1 in Root)
            {
                ct = FindExportTreeNodeByTag(tag, tn1.Nodes, originPath);
                if (ct != null)
                    return ct;
            }
            return null;
        }

        /// <summary>
        /// Sets every descendant to the given state. Setting Checked in code raises AfterCheck with
        /// TreeViewAction.Unknown, which both AfterCheck handlers ignore, so this does not start
        /// further propagation.
        /// </summary>
        private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = nodeChecked;
                if (node.Nodes.Count > 0)
                {
                    this.CheckAllChildNodes(node, nodeChecked);
                }
            }
        }

        /// <summary>
        /// Checking a node checks all its ancestors. Unchecking a node unchecks its parent only
        /// when no sibling is still checked, and this goes on upward; with parent P over C1 and C2
        /// both checked, unchecking C1 leaves P checked.
        /// </summary>
        private void CheckParent(TreeNode node, bool nodeChecked)
        {
            bool otherChildsChecked = false;
            if (node.Parent != null)
            {
                if (!nodeChecked)
                {
                    foreach (TreeNode item in node.Parent.Nodes)
                    {
                        if (item != node && item.Checked)
                            otherChildsChecked = true;
                    }
                }
                if (!otherChildsChecked)
                {
                    node.Parent.Checked = nodeChecked;
                    CheckParent(node.Parent, node.Checked);
                }
            }
        }

        /// <summary>
        /// lädt ein Schema
        /// </summary>
        /// <param name="tag">Kennung des Schemas</param>
        private void LoadSchema(object tag)
        {
            // The list item's Tag is converted to the Int32 schema key.
            schema = new XSDNeu(user, Convert.ToInt32(tag), true);
            // Only the header fields are filled here; callers fill trvGewählt from
            // schema.exportschema themselves.
            tbName.Text = schema.Name;
            tbDatum.Text = schema.Datum.ToShortDateString();
            riBeschreibung.Text = schema.Beschreibung;
            tbBearbeiter.Text = schema.Ersteller;
        }

        /// <summary>
        ///Exportiert Daten in eine XML-Datei
        /// </summary>
        private void ExportToXMLFile()
        {
            // Collects the names of Art roots that have members but no ID list in exportdata;
            // roots "A" and "B" without a list give "A, B". Any such root stops the export with a
            // message before a file dialog opens.
            string modNoDataChosen = null;
            foreach (ExportTreeNode tn in trvGewählt.Nodes)
            {
                if (tn.Nodes.Count >= 1 && !FindElemInList(tn.Text))
                {
                    if (modNoDataChosen == null)
                        modNoDataChosen = tn.Text;
                    else
                        modNoDataChosen = modNoDataChosen + ", " + tn.Text;
                }
            }

            if (modNoDataChosen != null)
            {
                MessageBox.Show(this, Sprachtools.Translate("Keine Daten in Modul(en) {0} gewählt.\nDie Datenwahl erfolgt über das Kontextmenü des jeweiligen Root-Elements der Baumstruktur \"Gewählte Merkmale\"", modNoDataChosen), Sprachtools.S_Fehler);
                return;
            }
            // First the XML target is asked for, then an optional XSD file; cancelling the second
            // dialog leaves elementarv null and the export still runs.
            using (SaveFileDialog sd = new SaveFileDialog())
            {
                sd.FileName = "";
                sd.Filter = "*.xml|*.xml";
                sd.Title = ("Speichert eine XML-Datei am gewünschten Ort.");
                if (sd.ShowDialog(this) == DialogResult.OK)
                {
                    string speicherort = sd.FileName;
                    string elementarv = null;

                    using (OpenFileDialog od = new OpenFileDialog())
                    {
                        od.FileName = "";
                        od.Filter = "*.xsd|*.xsd";
                        od.Title = "Auswahl der zugehörigen XSD-Datei zum XML Dokument";
                        if (od.ShowDialog(this) == DialogResult.OK)
                        {
                            elementarv = od.FileName;
                        }
                    }

                    // Updates the schema header from the mask; the XMLNeu document gets the
                    // description and name directly from the controls.
                    SetSchemaInfos();
                    XMLNeu xmlfile = new XMLNeu(riBeschreibung.Text,tbName.Text,speicherort,elementarv);
                    
                    try
                    {
                        foreach (ExportTreeNode tn in trvGewählt.Nodes)
                        {
                            if (tn.Nodes.Count >= 1)
                            {
                                // The members below each Art root are copied in tree order into an
                                // array for SearchIds.
                                ExportTreeNode[] ExportNodes = new ExportTreeNode[tn.Nodes.Count];
                                int index = 0;
                                foreach (ExportTreeNode tn1 in tn.Nodes)
                                {
                                    ExportNodes[index] = tn1;
                                    index++;
                                }
                                SearchIds(tn.Text, ExportNodes, xmlfile);
                            }
                        }
                        // The document is finished only after all roots are written; any exception
                        // instead reports and goes through BeendeDokumentWithException with the
                        // target path.
                        xmlfile.BeendeDokument();
                        MessageBox.Show(this, Sprachtools.Translate("XML-Dokument erfolgreich geschrieben nach {0}",speicherort), Sprachtools.Translate("Info"));
                    }
                    catch (System.Exception ex)
                    {
                        ZephirEvents.Notification(ex);
                        // Also reached for failures after some objects have already been appended.
                        xmlfile.BeendeDokumentWithException(speicherort);
                    }
                }
            }
        }

        /// <summary>
        /// exportdata alternates name and ID list, as in ["A", ids1, "B", ids2]; for the entry
        /// matching exportbereich the next slot is read as the ID list. ExportToXMLFile calls this
        /// only for roots that FindElemInList has found, so exportdata is not null here.
        /// </summary>
        private void SearchIds(string exportbereich, ExportTreeNode[] subNodes, XMLNeu xmlfile)
        {
            Dlls db1 = Dlls.WaWi;
            string inst = null;
            
            foreach (object o in exportdata)
            {
                if (o.GetType() == typeof(string) && ((string)o).Equals(exportbereich))
                {
                    int ind = exportdata.IndexOf(o);
                    ArrayList ids = (ArrayList)exportdata[ind + 1];
                    string[] md = mod.GetMetadata((string)o);
                    // The class to load depends on the root name: "Artikel" and
                    // "Lieferantenkatalog" have their own class, and every other name loads
                    // EinkaufsBeleg, all from the WaWi module.
                    if (((string)o).Equals("Artikel"))
                    {
                        db1 = Dlls.WaWi;
                        inst = "WaWi.Artikel.Artikelstamm.BasisArtikel";
                    }
                    else if (((string)o).Equals ("Lieferantenkatalog"))
                    {
                        db1 = Dlls.WaWi;
                        inst =  "WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog";
                    }
                    else
                    {
                        db1 = Dlls.WaWi;
                        inst = "WaWi.Belege.Einkauf.EinkaufsBeleg";
                    }
                    ExportObject(db1, inst, ids, subNodes, exportbereich, xmlfile);
                }
            }
        }

        /// <summary>
        /// Loads one object per ID through ObjectSupport.ObjectLoader, with user and ID as
        /// constructor arguments, and appends it to the document with the selected member nodes.
        /// The args array is reused for every ID.
        /// </summary>
        private void ExportObject(Dlls modul, string instanz, ArrayList indexList, ExportTreeNode[] subNodes, string exportbereich, XMLNeu file)
        {
            object[] args = new object[2];
            foreach (object o in indexList)
            {
                args[0] = user;
                // The unboxing cast requires the IDs in the list to be boxed Int32 values; any
                // other type throws InvalidCastException.
                args[1] = (int)o;
                object obj = ObjectSupport.ObjectLoader(modul, instanz, args);
                Type objType = obj.GetType();

                file.BuildXMLElement(obj, objType, subNodes, exportbereich);
            }
        }


        /// <summary>
        /// Überprüft ob der Bereich (zb. Artikel) schon gewählt wurde
        /// </summary>
        private bool FindElemInList(string name)
        {
            // False when no ID list was chosen yet; only the name entries are compared, the ID
            // lists in between never match.
            if (exportdata == null)
                return false;

            foreach (object o in exportdata)
            {
                if (o.GetType() == typeof(string) && ((string)o).Equals(name))
                    return true;
            }

            return false;
        }

        #region Events
        /// <summary>
        /// Setting SelectedIndex inside FillcobArt raises cobArt_SelectedIndexChanged, so a Bereich
        /// change also rebuilds trvAuswahl for its first Art.
        /// </summary>
        private void cobBereich_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {
            cobArt.Items.Clear();
            if (cobBereich.SelectedItem != null)
                this.FillcobArt((string)cobBereich.SelectedItem);
        }

        /// <summary>
        /// A selected entry is loaded read-only together with its tree; an empty selection clears
        /// schema and mask. In both cases the ID choices are discarded and must be made again
        /// before a data export.
        /// </summary>
        private void lvMuster_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ucSuchPanel.MusterListView.SelectedItems.Count > 0)
            {
                LoadSchema(ucSuchPanel.MusterListView.SelectedItems[0].Tag);
                this.FillTrvgewählt(schema.exportschema);
                editiermodus = false;
                UpdateButtons();
                SetEditable(this, false);
            }
            else
            {
                schema = null;
                LeereMaskeLaden(this);
            }
            this.exportdata = null;
            UpdateButtons();
        }

        private void lvMuster_ItemActivate(object sender, System.EventArgs e)
        {
            Bearbeiten();
        }

        private void buXPortDaten_Click(object sender, System.EventArgs e)
        {
            // The schema is rebuilt in its external variant first, so the header fields are
            // current before the XML file is written.
            this.SetSchema(false);
            this.ExportToXMLFile();
        }

        private void buXPortSchema_Click(object sender, System.EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "*.xsd|*.xsd";
                dialog.Title = ("Speichert die Struktur des Exports als XML-Schema (*.XSD).");
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The schema is rebuilt only after a target was chosen, so cancelling leaves
                    // it untouched.
                    this.SetSchema(false);
                    string speicherort = dialog.FileName;
                    this.schema.SaveSchemaExt(speicherort);
                    MessageBox.Show(this,Sprachtools.Translate("Exportstruktur erfolgreich in XSD geschrieben unter {0}",speicherort), Sprachtools.Translate ("Info"));
                }
            }
        }

        private void buÜbernehmen_Click(object sender, System.EventArgs e)
        {
            // cobArt's entry matches the root text added by InsertRootTreeNode from cobArt.Text,
            // so the nodes land under the root of the current Art.
            ShiftRight(cobArt.SelectedItem.ToString());
        }

        private void miDatenansicht_Click(object sender, EventArgs e)
        {
           // With an ID list for aktBereich already present, it is handed to Datenansicht as the
           // starting selection; otherwise the dialog starts with null. In both branches a
           // non-null result replaces the list after the name or appends a new name and list pair,
           // and a null result keeps the old state.
           if (exportdata != null && exportdata.Contains(aktBereich))
            {
                // IndexOf finds the name entry; the ID list sits in the next slot.
                int pos = exportdata.IndexOf(aktBereich, 0, exportdata.Count) + 1;//gibt Pos. der Datenliste
                ArrayList al = (ArrayList)exportdata[pos];
                using (Datenansicht diag1 = new Datenansicht(aktBereich, al))
                {
                    diag1.ShowDialog(this);
                    if (diag1.ids != null)
                    {
                        ArrayList aliste = new ArrayList(diag1.ids);
                        if (exportdata == null)
                            exportdata = new ArrayList();
                        if (exportdata.Contains(aktBereich))
                        {
                            int index = exportdata.IndexOf (aktBereich, 0, exportdata.Count) +1;
                            exportdata[index] = aliste ;
                        }
                        else
                        {
                            exportdata.Add(aktBereich);
                            exportdata.Add(aliste);
                        }
                    }
                }
            }
            else
            {
                using (Datenansicht diag1 = new Datenansicht(aktBereich, null))
                {
                    diag1.ShowDialog(this);
                    if (diag1.ids != null)
                    {
                        ArrayList aliste = new ArrayList(diag1.ids);
                        if (exportdata == null)
                            exportdata = new ArrayList();

                        if (exportdata.Contains(aktBereich))
                        {
                            int index = exportdata.IndexOf(aktBereich, 0, exportdata.Count) +1;
                            exportdata[index] = aliste;
                        }
                        else
                        {
                            exportdata.Add(aktBereich);
                            exportdata.Add(aliste);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The delete item is hidden for roots, so ClickedNode has a parent here. When it is the
        /// only child, RemoveParentNode detaches the ancestors that would be left empty first; with
        /// R over P over C as only child, deleting C removes P together with C and leaves R.
        /// </summary>
        private void miDeleteNode_Click(object sender, EventArgs e)
        {
            MenuItem ms = (MenuItem)sender;
            if (ClickedNode != null)
            {
                if (ClickedNode.Parent.Nodes.Count < 2)
                    RemoveParentNode((ExportTreeNode)ClickedNode.Parent);
                ClickedNode.Remove();
            }
        }

        /// <summary>
        /// Methode um im gewählten Baum die leeren Nodes zu entfernen... in der Shiftright werden node Objekte gewählt!
        /// </summary>
        /// <param name="child"></param>
        private void RemoveParentNode(ExportTreeNode child)
        {
            // Climbs while the next ancestor would become empty. A root has no parent, so it is
            // never removed here; empty Art roots disappear at the next Art change.
            ExportTreeNode parent = (ExportTreeNode)child.Parent;
            if (parent != null)
            { 
                if (parent.Nodes.Count < 2)
                    RemoveParentNode(parent);
                child.Remove();
            }
        }
        #endregion

        #region TreeviewEvents

        /// <summary>
        /// Reacts only to checks made by the user, spreading the new state to all descendants and,
        /// through CheckParent, to the ancestors.
        /// </summary>
        private void trvAuswahl_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action != TreeViewAction.Unknown)
            {
                if (e.Node.Nodes.Count > 0)
                {
                    this.CheckAllChildNodes(e.Node, e.Node.Checked);
                }
                if (e.Node.Parent != null)
                {
                    this.CheckParent(e.Node, e.Node.Checked);
                }
            }
        }

        private void cobArt_SelectedIndexChanged(object sender, EventArgs e)
        {
            trvAuswahl.Nodes.Clear();
            if (trvGewählt.Nodes.Count > 0)
            {
                // Removes the Art roots that have no children before the new Art is read. The
                // collection is walked backwards so removals do not shift unvisited roots.
                for (int i = trvGewählt.Nodes.Count - 1; i >= 0; i--)
                {
                    if (trvGewählt.Nodes[i].Nodes.Count < 1)
                        trvGewählt.Nodes.RemoveAt(i);
                }
            }
            // Rebuilds trvAuswahl only while an Art is selected; after Items.Clear the index is -1
            // and the tree stays empty.
            if (cobArt.SelectedIndex != -1)
                this.FindClassStructure();
        }

        private void trvGewählt_MouseUp(object sender, MouseEventArgs e)
        {
            // The MouseButtons name is compared as text; only the right button opens the context
            // menu.
            if (e.Button.ToString().Equals("Right"))
            {
                // In view mode trvGewählt is protected, so no menu opens.
                if (trvGewählt.Protected) 
                    return;

                ClickedNode = (ExportTreeNode)trvGewählt.GetNodeAt(e.X, e.Y);
                if (ClickedNode == null) 
                    return;

                // An Art root with members offers only data selection and remembers its name in
                // aktBereich; any other node offers only deletion.
                if (ClickedNode != null && ClickedNode.Nodes.Count > 0 && ClickedNode.Parent == null)
                {
                    this.aktBereich = ClickedNode.Text;
                    miDatenansicht.Visible = true;
                    miDeleteNode.Visible = false;
                }
                else
                {
                    miDatenansicht.Visible = false;
                    miDeleteNode.Visible = true;
                }
                // Roots never offer deletion, so a root without members gets a menu with both
                // items hidden.
                if (ClickedNode.Parent == null)
                    miDeleteNode.Visible = false;
                trvGewähltCntMenue.Show(trvGewählt, new Point(e.X, e.Y));
            }
        }
        #endregion

        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            // The main part of the split button writes the external XSD to the chosen path and
            // then runs the data export, which asks for its own files. The XSD is written even
            // when the data export stops for a missing ID list.
            if (e.ClickedItem == tsExport)
            {
                using (SaveFileDialog sd = new SaveFileDialog())
                {
                    sd.FileName = "";
                    sd.Filter = sd.Filter = "*.xsd|*.xsd";
                    sd.Title = ("Speichert die Struktur des Exports als XML-Schema (*.XSD).");
                    if (sd.ShowDialog(this) == DialogResult.OK)
                    {
                        var schemaPath = sd.FileName;
                        this.SetSchema(false);
                        this.schema.SaveSchemaExt(schemaPath);
                        this.ExportToXMLFile();
                    }
                }
            }
            else
                base.OnToolstripItemClick(e);
            return;
        }

        private void trvGewählt_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Only user checks are handled, and they go downward only; ancestors of a node in
            // trvGewählt keep their state.
            if (e.Action != TreeViewAction.Unknown)
            {
                if (e.Node.Nodes.Count > 0)
                    this.CheckAllChildNodes(e.Node, e.Node.Checked);
            }
        }

        private void ucSuchPanel_Load(object sender, EventArgs e)
        {

        }

        protected override IDatensatz Datensatz => null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container before the base form releases its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
