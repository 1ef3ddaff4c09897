/*
 * Lets the user map members of a document type to named interface entries and store them as table
 * rows. Choosing "EinkaufsBeleg" or "VerkaufsBeleg" in cbObjekt clears tvDatenstruktur, adds one
 * root node and calls ReadFieldInfos. ReadFieldInfos walks the type's properties and then its
 * fields by reflection, adding ExportTreeNode leaves for simple types and recursing into arrays
 * and structured types. Double-clicking a leaf opens SchnittstellenZuordnungDialog and adds a row
 * holding the entered identifier, the leaf's full tree path and the description to
 * lvSchnittstelle. The context menu removes the focused row, and Speichern inserts every row into
 * the Schnittstellendefinition table.
 */
namespace EDIFACT {
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Reflection;
	
	using WindowsControlLibrary.Benutzerverwaltung;
	using Fenvito;
	using WindowsControlLibrary.Globalization;
	using DatabaseLibrary;
	using DatabaseLibrary.Base;
    using DatabaseLibrary.Dal;
    using XMLExport.Komponenten;
	using XMLExport.Verarbeitung;    
    using Fenvito.Dal.Schema;

	public class SchnittstellenEditor : WindowsControlLibrary.ZephirBaseForm {
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirTreeView tvDatenstruktur;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cbObjekt;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvSchnittstelle;
		private System.Windows.Forms.ColumnHeader colBezeichner;
		private System.Windows.Forms.ColumnHeader colInterneBezeichnung;
		private System.Windows.Forms.ColumnHeader colSchnittstellenBeschreibung;
		private System.Windows.Forms.ContextMenu cmSchnittstelle;
		private System.Windows.Forms.MenuItem menuItem1;

        public SchnittstellenEditor(User user)
            : base(user, CallaTia.LizenzTyp.Datenschnittstellendefinition, "43") {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.Lohn3Funktionen;
			// Fills the combo box whose selection later builds the tree.
			initObjekte();
		}

		protected override DatabaseLibrary.Base.IDatensatz Datensatz {
			get {
				// Always null.
				return null;
			}
		}

		/// <summary>
		/// alle Objekte in der bisher realisierten Struktur Verkauf und Einkauf
		/// </summary>
		private void initObjekte() {
            // These strings must match the ones compared in cbObjekt_SelectedIndexChanged exactly,
            // or selecting them builds nothing.
            cbObjekt.Items.Add("VerkaufsBeleg");
            cbObjekt.Items.Add("EinkaufsBeleg");
		}

       
        /// <summary>
        /// Builds one root node named after t, with one child per field and then per property that
        /// lacks ZephirNonSerialisableAttribute. The root is added beside any existing roots
        /// without clearing the tree.
        /// </summary>
        protected void DatenstrukturEintragen(Type t) {
            TreeNode root = new TreeNode(t.Name);
            Metadaten infos = new Metadaten(t, null);
            foreach (FieldInfo f in infos.fields) {
                if (!checkSerializable(f)) {
                    TreeNode node = new TreeNode(f.Name);
                    TreeNode sub = SubTypen(f, infos.felder);
                    if (sub != null) {
                        // For a non-simple type, the expanded node from SubTypen replaces the
                        // plain one.
                        node = sub;
                    }
                    root.Nodes.Add(node);
                }
            }
            foreach (PropertyInfo p in infos.properties) {
                if (!checkSerializable(p)) {
                    TreeNode node = new TreeNode(p.Name);
                    TreeNode sub = SubTypen(p, infos.felder);
                    if (sub != null) {
                        node = sub;
                    }
                    root.Nodes.Add(node);
                }
            }
            tvDatenstruktur.Nodes.Add(root);
        }


        /// <summary>
        /// Returns null when the member's type is primitive, string, bool or decimal; otherwise
        /// returns a node named after the member, filled from the members of its type. Members
        /// whose type full name is in baseTypen are skipped. For example, a property Kunde whose
        /// class has string Name and int Nr gives a node "Kunde" with children "Name" and "Nr".
        /// </summary>
        protected TreeNode SubTypen(MemberInfo field, ArrayList baseTypen) {
            if (field is PropertyInfo) {
                PropertyInfo f = (PropertyInfo)field;
                if (!f.PropertyType.IsPrimitive
                    && !f.PropertyType.Equals(typeof(string))
                    && !f.PropertyType.Equals(typeof(bool))
                    && !f.PropertyType.Equals(typeof(decimal))) {
                    TreeNode subNode = new TreeNode(field.Name);
                    Metadaten subInfos = null;
                    // The members "Lieferanschriften" and "ArtikelPositionen" are read from fixed
                    // types instead of their declared type; the property branch uses
                    // ArtikelPositionsCollection for "ArtikelPositionen".
                    if (field.Name.Equals("Lieferanschriften")) {
                        subInfos = new Metadaten(typeof(WaWi.Belege.Allgemein.Lieferanschrift), baseTypen);
                    } else if (field.Name.Equals("ArtikelPositionen")) {
                        subInfos =new Metadaten(typeof(WaWi.Belege.Base.ArtikelPositionsCollection), baseTypen);
                    } else {
                        subInfos = new Metadaten(f.PropertyType, baseTypen);
                    }
                        // In the property branch, nested properties are listed only when simple;
                        // structured nested properties are left out, while nested structured
                        // fields below are expanded.
                        foreach (PropertyInfo p in subInfos.properties) {
                            if (!CheckInfo(p, subInfos.felder)) {
                                if (!checkSerializable(p)) {
                                    // Parsing der normalen Felder des strukturierten Typen
                                    if (p.PropertyType.IsPrimitive
                                        || p.PropertyType.Equals(typeof(string))
                                        || p.PropertyType.Equals(typeof(bool))
                                        || p.PropertyType.Equals(typeof(decimal))
                                        ) {
                                        subNode.Nodes.Add(new TreeNode(p.Name));
                                    }
                                }
                            }
                        }
                        foreach (FieldInfo f2 in subInfos.fields) {
                            if (!CheckInfo(f2, subInfos.felder)) {
                                if (!checkSerializable(f2)) {
                                    if (!f2.FieldType.IsPrimitive
                                        && !f2.FieldType.Equals(typeof(string))
                                        && !f2.FieldType.Equals(typeof(bool))
                                        && !f2.FieldType.Equals(typeof(decimal))
                                        ) {
                                        // Non-null here, because SubTypen only returns null for
                                        // simple types and this branch handles non-simple ones.
                                        subNode.Nodes.Add(
                                            SubTypen(f2, subInfos.felder));
                                    } else {
                                       subNode.Nodes.Add(new TreeNode(f2.Name));
                                    }
                                } 
                            } 
                        }
                        return subNode;
                }
            } else if (field is FieldInfo) {
                FieldInfo f = (FieldInfo)field;
                if (!f.FieldType.IsPrimitive
                    && !f.FieldType.Equals(typeof(string))
                    && !f.FieldType.Equals(typeof(bool))
                    && !f.FieldType.Equals(typeof(decimal))) {
                    TreeNode subNode = new TreeNode(field.Name);
                    Metadaten subInfos = null;
                    if (field.Name.Equals("Lieferanschriften")) {
                        subInfos = new Metadaten(typeof(WaWi.Belege.Allgemein.Lieferanschrift), baseTypen);
                    } else if (field.Name.Equals("ArtikelPositionen")) {
                        // The field branch uses the IArtikelPosition interface for
                        // "ArtikelPositionen", unlike the property branch.
                        subInfos = new Metadaten(typeof(WaWi.Belege.Interfaces.IArtikelPosition), baseTypen);
                    } else {
                        subInfos = new Metadaten(f.FieldType, baseTypen);
                    }
                        // In the field branch, both nested properties and nested fields are
                        // expanded recursively when structured.
                        foreach (PropertyInfo p in subInfos.properties) {
                            if (!CheckInfo(p, subInfos.felder)) {
                                if (!checkSerializable(p)) {
                                    // Parsing der normalen Felder des strukturierten Typen
                                    if (!p.PropertyType.IsPrimitive
                                        && !p.PropertyType.Equals(typeof(string))
                                        && !p.PropertyType.Equals(typeof(bool))
                                        && !p.PropertyType.Equals(typeof(decimal))
                                        ) {
                                        subNode.Nodes.Add(
                                            SubTypen(p, subInfos.felder));
                                    } else {
                                        subNode.Nodes.Add(new TreeNode(p.Name));
                                    }
                                }
                            }
                        }
                        foreach (FieldInfo f2 in subInfos.fields) {
                            if (!CheckInfo(f2, subInfos.felder)) {
                                if (!checkSerializable(f2)) {
                                    if (!f2.FieldType.IsPrimitive
                                        && !f2.FieldType.Equals(typeof(string))
                                        && !f2.FieldType.Equals(typeof(bool))
                                        && !f2.FieldType.Equals(typeof(decimal))
                                        ) {
                                        subNode.Nodes.Add(
                                            SubTypen(f2, subInfos.felder));
                                    } else {
                                        subNode.Nodes.Add(new TreeNode(f2.Name));
                                    }
                                } 
                            } 
                        }
                        return subNode;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true when the member, or an inherited declaration, carries
        /// ZephirNonSerialisableAttribute; every caller negates it, so marked members are left out
        /// of the tree.
        /// </summary>
        private bool checkSerializable(MemberInfo info) {
            return info.IsDefined(typeof(DatabaseLibrary.Misc.ZephirNonSerialisableAttribute), true);
        }
        
        /// <summary>
        /// True when the member's property or field type full name equals any string in felder. The
        /// loop keeps running after a match without changing the result, and member kinds other
        /// than property or field give false.
        /// </summary>
        private bool CheckInfo(MemberInfo info, ArrayList felder) {
            bool ret = false;
            if (info is PropertyInfo) {
                foreach (string feld in felder) {
                    if (feld.Equals((((PropertyInfo)info).PropertyType.FullName))) {
                        ret = true;
                    }
                }
            } else if (info is FieldInfo) {
                foreach (string feld in felder) {
                    if (feld.Equals((((FieldInfo)info).FieldType.FullName))) {
                        ret = true;
                    }
                }
            }
            return ret;
        }


        private void Zuordnung() {
            SchnittstellenZuordnungDialog schnittstellenZuordnung =
                new SchnittstellenZuordnungDialog();
            if (schnittstellenZuordnung.ShowDialog() == DialogResult.OK) {
                // Created with one empty slot per column, so SubItems can be indexed by each
                // column's Index.
                ListViewItem eintrag = new ListViewItem(
                    new string[lvSchnittstelle.Columns.Count]);
                eintrag.SubItems[colBezeichner.Index].Text =
                    schnittstellenZuordnung.Bezeichner;
                eintrag.SubItems[colInterneBezeichnung.Index].Text =
                    tvDatenstruktur.SelectedNode.FullPath;
                eintrag.SubItems[colSchnittstellenBeschreibung.Index].Text =
                    schnittstellenZuordnung.Beschreibung;
                // A row is added only on OK, and identical rows are not filtered out.
                lvSchnittstelle.Items.Add(eintrag);
            }
        }
        private bool ZuordnungSpeichern() {
            // Inserts each row now in the list as a new record with its identifier, internal name
            // and description.
            foreach (ListViewItem item in lvSchnittstelle.Items) {

                Parameter[] para = new Parameter[3];
                para[0] = new Parameter(Tables.Schnittstellendefinition.aBezeichner,
                    item.SubItems[colBezeichner.Index].Text);
                para[1] = new Parameter(Tables.Schnittstellendefinition.aInternebezeichnung,
                    item.SubItems[colInterneBezeichnung.Index].Text);                
                para[2] = new Parameter(Tables.Schnittstellendefinition.aBeschreibung,
                    item.SubItems[colSchnittstellenBeschreibung.Index].Text);
                dbConn.InsertValues(
                    Tables.Schnittstellendefinition.TableName, para);

            }

            // Returns true once every insert call has returned.
            return true;
        }

        private void cbObjekt_SelectedIndexChanged(object sender, EventArgs e) {
            // Selecting "EinkaufsBeleg" clears the tree, adds a root named "EinkaufsBeleg", and
            // ReadFieldInfos hangs every top-level member under that root.
            if (cbObjekt.SelectedItem.Equals("EinkaufsBeleg")) {
                Metadaten infos = new Metadaten(typeof(WaWi.Belege.Einkauf.EinkaufsBeleg),null);
                tvDatenstruktur.Nodes.Clear();
                // The root must exist before ReadFieldInfos runs, because with a null parent it
                // adds into Nodes[0].
                tvDatenstruktur.Nodes.Add(typeof(WaWi.Belege.Einkauf.EinkaufsBeleg).Name);
                this.ReadFieldInfos(infos, null, 'A');
            } else if (cbObjekt.SelectedItem.Equals("VerkaufsBeleg")) {
                // Reads the members of BelegBase, while the root node shows the VerkaufsBeleg
                // name.
                Metadaten infos = new Metadaten(typeof(WaWi.Belege.Base.BelegBase),null);
                tvDatenstruktur.Nodes.Clear();
                tvDatenstruktur.Nodes.Add(typeof(WaWi.Belege.Verkauf.VerkaufsBeleg).Name);
                this.ReadFieldInfos(infos, null, 'A');
            }
        }

        private void tvDatenstruktur_DoubleClick(object sender, EventArgs e) {
            // Only leaf nodes can be mapped; double-clicking a node that has children does
            // nothing.
            if (tvDatenstruktur.SelectedNode != null
                && tvDatenstruktur.SelectedNode.Nodes.Count == 0) {
                Zuordnung();
            }

        }

        private void menuItem1_Click(object sender, EventArgs e) {
            // Removes the focused row, which need not be a selected one; nothing happens when no
            // row has focus.
            if (lvSchnittstelle.FocusedItem != null) {
                lvSchnittstelle.FocusedItem.Remove();
            }
        }

        protected override bool Speichern() {
            return ZuordnungSpeichern();
        }

        private bool checkZugriffsMethoden(MemberInfo info) {
            // GetAccessors(true) includes non-public accessors, so the result is true only for a
            // property with a single get or set accessor. A member that is not a PropertyInfo
            // makes the cast throw InvalidCastException.
            MethodInfo[] infos = ((PropertyInfo)info).GetAccessors(true);
            if (infos.Length < 2) {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Adds one node per property and then per field of infos, skipping members marked
        /// non-serialisable, named "ImageData" or typed SortedList. Simple types become Feld
        /// leaves; arrays and other types become Struct nodes filled recursively. A member whose
        /// type full name is already in infos.felder is skipped. Each node's Tag is the declaring
        /// type's full name plus "." plus the member name, e.g. "A.B.Datum" for Datum declared in
        /// A.B.
        /// </summary>
        private void ReadFieldInfos(Metadaten infos, ExportTreeNode parent, char id){
            foreach (PropertyInfo info in infos.properties) {
                if (!checkSerializable(info)
                    && !info.Name.Equals("ImageData")
                    && info.PropertyType != typeof(SortedList)) {
                    // The ShowOnly type passed here is replaced by node.type = type before the
                    // node is added.
                    ExportTreeNode node = new ExportTreeNode(info.Name, null, Datentypart.ShowOnly, false);

                    Datentypart type;
                    if (MappingNetToXMLDatatype.TypeIsPrimitive(info.PropertyType)) {
                        type = Datentypart.Feld;
                        // A simple member gets the type mapped by GetTypeFromZephir, whereas an
                        // array element below gets its raw element type.
                        node.dataType = MappingNetToXMLDatatype.GetTypeFromZephir(info.PropertyType);
                        node.Text = info.Name;
                        node.Tag = info.DeclaringType.FullName + "." + info.Name;
                    } else if (info.PropertyType.IsArray) {
                        node.Text = info.Name;
                        node.Tag = info.DeclaringType.FullName + "." + info.Name;
                        type = Datentypart.Struct;
                        Type elementType = info.PropertyType.GetElementType();
                        // An array is shown as a Struct with a single child for its element type;
                        // Tag is the member name plus "Element", and Text comes from
                        // Sprachtools.Translate.
                        ExportTreeNode element = new ExportTreeNode();

                        element.Tag = info.Name + "Element";
                        element.Text = Sprachtools.Translate("{0}Element", info.Name);
                        if (MappingNetToXMLDatatype.TypeIsPrimitive(elementType)) {
                            element.type = Datentypart.Feld;
                            element.dataType = elementType;
                            node.Nodes.Add(element);
                        } else {
                            element.type = Datentypart.Struct;
                            node.Nodes.Add(element);
                            Metadaten subinfo = new Metadaten(elementType, infos.felder);
                            this.ReadFieldInfos(subinfo, element, id);
                        }
                    } else if (CheckInfo(info, infos.felder)) {
                        // Skips the member entirely: the node built above is dropped and nothing
                        // is added to the tree.
                        continue;
                    } else {
                        Metadaten subinfo = new Metadaten(info.PropertyType, infos.felder);
                        type = Datentypart.Struct;
                        node.dataType = info.PropertyType;
                        node.Text = info.Name;
                        node.Tag = info.DeclaringType.FullName + "." + info.Name;
                        this.ReadFieldInfos(subinfo, node, id);
                        // das aktuelle Objekt muss gleich ein Verschibenes
                        // entfernt werden damit es bei Struct Properties nur dieses objekt gibt
                        // es konnten Fehler auftauschen bei 
                        // struct 1 -> object 2 -> object 2a
                        // struct 1a

                        subinfo.felder.RemoveAt(subinfo.felder.Count - 1);
                        
                        
                    }
                    node.type = type;
                    if (parent == null) {
                        // With no parent, the node goes under the first root, so the tree must
                        // already hold a root, or Nodes[0] throws ArgumentOutOfRangeException.
                        tvDatenstruktur.Nodes[0].Nodes.Add(node);
                    } else {
                        parent.Nodes.Add(node);
                    }
                }
            }
            // Fields go through the same three cases and the same filters as the properties above.
            foreach (FieldInfo info in infos.fields) {
                if (!checkSerializable(info)
                    && !info.Name.Equals("ImageData")
                    && info.FieldType != typeof(SortedList)) {
                    ExportTreeNode node = new ExportTreeNode();
                    // Set before the branches, so array-typed fields carry this Tag too.
                    node.Tag = info.DeclaringType.FullName + "." + info.Name;

                    Datentypart type;
                    if (MappingNetToXMLDatatype.TypeIsPrimitive(info.FieldType)) {
                        type = Datentypart.Feld; 
                        node.dataType = MappingNetToXMLDatatype.GetTypeFromZephir(info.FieldType);
                        node.Tag = info.DeclaringType.FullName + "." + info.Name;
                        node.Text = info.Name;
                    } else if (info.FieldType.IsArray) {
                        node.Text = info.Name;
                        type = Datentypart.Struct;
                        Type elementType = info.FieldType.GetElementType();
                        ExportTreeNode element = new ExportTreeNode();

                        element.Text = Sprachtools.Translate("{0}Element", info.Name);
                        element.Tag = info.Name + "Element"; 
                        if (MappingNetToXMLDatatype.TypeIsPrimitive(elementType)) {
                            element.type = Datentypart.Feld; 
                            element.dataType = elementType;
                            node.Nodes.Add(element);
                        } else {
                            element.type = Datentypart.Struct;
                            node.Nodes.Add(element);
                            Metadaten subinfo = new Metadaten(elementType, infos.felder);
                            this.ReadFieldInfos(subinfo, element, id);
                        }
                    } else if (CheckInfo(info, infos.felder)) {
                        continue;
                    } else {
                        Metadaten subinfo = new Metadaten(info.FieldType, infos.felder);
                        type = Datentypart.Struct; 
                        node.dataType = info.FieldType;
                        node.Tag = info.DeclaringType.FullName + "." + info.Name;
                        node.Text = info.Name;
                        this.ReadFieldInfos(subinfo, node, id);
                        // das aktuelle Objekt muss gleich ein Verschibenes
                        // entfernt werden damit es bei Struct Properties nur dieses objekt gibt
                        // es konnten Fehler auftauschen bei 
                        // struct 1 -> object 2 -> object 2a
                        // struct 1a
                        subinfo.felder.RemoveAt(subinfo.felder.Count - 1);                        
                    }
                    node.type = type;
                    if (parent == null) {
                        tvDatenstruktur.Nodes[0].Nodes.Add(node);
                    } else {
                        parent.Nodes.Add(node);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a Struct node named after the collection property under parent, which must be
        /// non-null, and fills it with the members of the type of the collection's "Item" property.
        /// Here Tag holds only the declaring type's full name, without the member name.
        /// </summary>
        private void ReadCollection(PropertyInfo info, ExportTreeNode parent, ArrayList felder) {
            ExportTreeNode node = new ExportTreeNode();
            node.Text = info.Name;
            node.Tag = info.DeclaringType.FullName;
            node.type = Datentypart.Struct;
            parent.Nodes.Add(node);

            Metadaten infos = new Metadaten(info.PropertyType, null);
            MemberInfo item = infos.SearchForProperty("Item");
            // The member found for "Item" is cast to PropertyInfo, so it must be a property.
            Metadaten subinfos = new Metadaten(((PropertyInfo)item).PropertyType, felder);
            ReadFieldInfos(subinfos, node, 'A');
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Releases the designer's components container when disposing is true, then lets the
			// base form release the rest.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EDIFACT.SchnittstellenEditor));
            this.tvDatenstruktur = new WindowsControlLibrary.BaseControls.ZephirTreeView();
            this.cbObjekt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.lvSchnittstelle = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.colBezeichner = new System.Windows.Forms.ColumnHeader();
            this.colInterneBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.colSchnittstellenBeschreibung = new System.Windows.Forms.ColumnHeader();
            this.cmSchnittstelle = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(88, 624);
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
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(1104, 50);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(168, 624);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(8, 624);
            // 
            // tvDatenstruktur
            // 
            this.tvDatenstruktur.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)));
            this.tvDatenstruktur.BackColor = System.Drawing.Color.Beige;
            this.tvDatenstruktur.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tvDatenstruktur.HideSelection = false;
            this.tvDatenstruktur.Location = new System.Drawing.Point(0, 80);
            this.tvDatenstruktur.Name = "tvDatenstruktur";
            this.tvDatenstruktur.Protected = true;
            this.tvDatenstruktur.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.tvDatenstruktur.Size = new System.Drawing.Size(344, 568);
            this.tvDatenstruktur.Sorted = true;
            this.tvDatenstruktur.TabIndex = 48;
            this.tvDatenstruktur.TabStop = false;
            this.tvDatenstruktur.DoubleClick += new System.EventHandler(this.tvDatenstruktur_DoubleClick);
            // 
            // cbObjekt
            // 
            this.cbObjekt.Location = new System.Drawing.Point(0, 56);
            this.cbObjekt.Name = "cbObjekt";
            this.cbObjekt.Size = new System.Drawing.Size(144, 23);
            this.cbObjekt.TabIndex = 49;
            this.cbObjekt.Text = "Objekt auswählen";
            this.cbObjekt.SelectedIndexChanged += new System.EventHandler(this.cbObjekt_SelectedIndexChanged);
            // 
            // lvSchnittstelle
            // 
            this.lvSchnittstelle.AllowColumnReorder = true;
            this.lvSchnittstelle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSchnittstelle.BackColor = System.Drawing.SystemColors.Window;
            this.lvSchnittstelle.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colBezeichner,
            this.colInterneBezeichnung,
            this.colSchnittstellenBeschreibung});
            this.lvSchnittstelle.ContextMenu = this.cmSchnittstelle;
            this.lvSchnittstelle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSchnittstelle.FullRowSelect = true;
            this.lvSchnittstelle.GridLines = true;
            this.lvSchnittstelle.HideSelection = false;
            this.lvSchnittstelle.Location = new System.Drawing.Point(352, 80);
            this.lvSchnittstelle.Name = "lvSchnittstelle";
            this.lvSchnittstelle.Protected = false;
            this.lvSchnittstelle.Size = new System.Drawing.Size(752, 568);
            this.lvSchnittstelle.TabIndex = 60;
            this.lvSchnittstelle.UseCompatibleStateImageBehavior = false;
            this.lvSchnittstelle.View = System.Windows.Forms.View.Details;
            // 
            // colBezeichner
            // 
            this.colBezeichner.Text = "Bezeichner";
            this.colBezeichner.Width = 192;
            // 
            // colInterneBezeichnung
            // 
            this.colInterneBezeichnung.Text = "Interne Bezeichnung";
            this.colInterneBezeichnung.Width = 269;
            // 
            // colSchnittstellenBeschreibung
            // 
            this.colSchnittstellenBeschreibung.Text = "Beschreibung";
            this.colSchnittstellenBeschreibung.Width = 322;
            // 
            // cmSchnittstelle
            // 
            this.cmSchnittstelle.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "Eintrag löschen";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // SchnittstellenEditor
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1104, 653);
            this.Controls.Add(this.lvSchnittstelle);
            this.Controls.Add(this.cbObjekt);
            this.Controls.Add(this.tvDatenstruktur);
            this.Name = "SchnittstellenEditor";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.tvDatenstruktur, 0);
            this.Controls.SetChildIndex(this.cbObjekt, 0);
            this.Controls.SetChildIndex(this.lvSchnittstelle, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}


        #endregion

        


	}
}
