/*
 * Drives a form for defining export structures and exporting data with them. Choosing an area and
 * a kind in two combo boxes reflects the matching class into the checkable tree trvAuswahl, and
 * checked members are copied into trvGewählt under one root node per kind. SetSchema turns
 * trvGewählt into an XSDNeu schema; Speichern stores it, and the export menu writes it to an .xsd
 * file. Ids chosen per root node through the context menu are kept in exportdata, and
 * ExportToXMLFile loads each object by id and writes it into an XMLNeu document. Selecting a
 * stored schema in the search panel reloads it and rebuilds trvGewählt, while UpdateButtons
 * derives the toolbar state from schema, editiermodus and schemavorhanden.
 */
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.BaseControls;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Schema;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.BaseControls.ListViewControl;
using XMLExport.Komponenten;
using XMLExport.Verarbeitung;
using CallaTia;
using Module = XMLExport.Verarbeitung.Module;

namespace XMLExport.Dialoge
{
	/// <summary>
	/// The form holds one schema at a time in the schema field, and every toolbar override works on
	/// that field. A null schema means nothing is loaded, and each override returns early in that
	/// case.
	/// </summary>
	public class XMLExportFormular : FenvitoBaseForm
	{
		private System.ComponentModel.Container components;

		//Objekte auf XMLExportFormular-Forms
		private TabPage           tabXMLExport;
		private FenvitoTabControl    tcXMLExport;		
		private SaveFileDialog    saveFileDialog1;
		private GroupBox          grpKonfiguratorAllg;
		private GroupBox          grpZuordnung;
		private FenvitoTextBox       tbDatum;
		private FenvitoTextBox       tbName;
		private FenvitoTextBox       tbBearbeiter;
		private FenvitoRichTextBox   riBeschreibung;
		private ContextMenu       cntMenu1;
	
		private FenvitoComboBox         cobArt;
		private FenvitoComboBox         cobBereich;
		
		private FenvitoTreeView         trvGewählt;
		private FenvitoTreeView        trvAuswahl;
		
		private ContextMenu       trvGewähltCntMenue;
		private MenuItem          miDatenansicht		  = new MenuItem();
		private MenuItem          miDeleteNode		  = new MenuItem();
		
		private MenuItem          buXPortDaten;
		private MenuItem          buXPortSchema;
		/// <summary>
		/// Created anew by FillcobBereiche and read by FillcobArt, FindClassStructure and
		/// SearchIds. It stays null until Neu or Bearbeiten has filled the combo boxes, and
		/// FillcobArt and FindClassStructure skip their reflection step while it is null.
		/// </summary>
		private Module            mod;
		private XSDNeu            schema;
		/// <summary>
		/// Holds the text of the root node that was last right-clicked when it had children.
		/// miDatenansicht_Click uses it as the key into exportdata.
		/// </summary>
		private String            aktBereich;
		/// <summary>
		/// Holds alternating entries: a root node name (string) followed by an ArrayList of the
		/// Int32 ids chosen for it, e.g. ["A", [3, 7], "B", [1]]. It is reset to null by Neu and by
		/// every change of the list selection.
		/// </summary>
		private ArrayList         exportdata;
		
		/// <summary>
		/// Set by ShiftRight and Bearbeiten. For a new schema it is the only thing that enables
		/// Save and Export, so a fresh schema cannot be saved before something has been shifted
		/// across.
		/// </summary>
		private bool              schemavorhanden;
		
		private FenvitoButton        buShRight;
		private FenvitoButton       buShRightAll;
		private FenvitoLabel             laMerkmale;
		private FenvitoLabel             laGewMerkmale;
		private FenvitoLabel             laMenü;
		private FenvitoLabel             laUMenü;
		private FenvitoLabel             laBearbeiter;
		private FenvitoLabel             laBemerkung;
		private FenvitoLabel             laDatum;
		private FenvitoLabel             laExportName;
		
		private OpenFileDialog openFileDialog1;

		/// <summary>
		/// Set on each right-click in trvGewählt, either to the node under the cursor or to null.
		/// The delete menu item acts on it.
		/// </summary>
		private ExportTreeNode ClickedNode;
		private XMLSchemaSuchPanel ucSuchPanel;
		private ToolBarButton buExport;

		public XMLExportFormular(User user) 
			: base(LizenzTyp.XMLERweiterung,"00")
		{
			// The user is stored before InitializeComponent, because Neu, FillcobBereiche and
			// LoadSchema all pass it on.
			this.user = user;
			
			InitializeComponent();

			ucSuchPanel.IsExport = true;
			// Nach dem Anlegen aller Controls Initialisierung der Basisklasse vornehmen

			InitFenvitoBaseClass(ucSuchPanel, tcXMLExport, false);


			//Sprachdateibehandlung
			miDatenansicht.Text = Sprachtools.Translate("Datenwahl");            
			// This menu is built in code rather than by the designer. trvGewählt_MouseUp shows it
			// and toggles the visibility of its two items per node.
			trvGewähltCntMenue = new ContextMenu();
			trvGewähltCntMenue.MenuItems.Add(miDatenansicht);
			trvGewähltCntMenue.MenuItems.Add(miDeleteNode);
			miDatenansicht.Click      += new System.EventHandler(this.miDatenansicht_Click);
			miDeleteNode.Text         = Sprachtools.Translate("Entfernen");
			miDeleteNode.Click        += new System.EventHandler(this.miDeleteNode_Click);
			
			// The export button is created here and not in InitializeComponent, and it is inserted
			// at index 6, so the base toolbar must already hold at least six buttons. Its
			// drop-down offers data or structure export through cntMenu1, and a click on the
			// button itself is handled in OnToolbarButtonClick.
			this.buExport      = new System.Windows.Forms.ToolBarButton();
			buExport.Text = Sprachtools.Translate("Export");
			this.buExport.ToolTipText = Sprachtools.Translate("Export von Daten bzw. Schema in XML-Dateien");
			this.buExport.ImageIndex = 5;
			this.buExport.DropDownMenu = this.cntMenu1;
			this.buExport.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.toolBar.Buttons.Insert(6, buExport);
			
			// A selection change loads the schema read-only. Activating an item goes on to
			// Bearbeiten.
			ucSuchPanel.MusterListView.SelectedIndexChanged += new System.EventHandler(this.lvMuster_SelectedIndexChanged);
			ucSuchPanel.MusterListView.ItemActivate += new System.EventHandler(this.lvMuster_ItemActivate);
			
			// The form starts with no schema, so UpdateButtons enables only Neu. The search then
			// fills the schema list.
			UpdateButtons();
			this.SetEditable(this, false);
			ucSuchPanel.SucheBeginnen();


			//Tooltipanpassung
			#region Tooltips

			this.buSpeichern.ToolTipText = Sprachtools.Translate("Speichert die angelegte Struktur als XML-Schema ab - F2");

			#endregion


		}

		#region Buttonmethoden des XMLExportFormulars

			protected override void Neu()
			{
				//Erstellen eines leeren Schemas das als DOM an den XML-Objekten hängt
				if(!buNeu.Enabled)
					return;
				schema = new XSDNeu(user, true);
				
				this.LeereMaskeLaden(this);
				FillcobBereiche();
				this.tbName.Text = Sprachtools.Translate("unbenannt");
				this.tbName.Focus();
				// This format must match the ParseExact format in SetSchemaInfos, otherwise saving
				// and exporting throw a FormatException.
				this.tbDatum.Text = DateTime.Now.ToString("dd.MM.yyyy");
				this.tbBearbeiter.Text = user.Username;
				this.tbName.Focus();
				this.editiermodus = true;
				// Save and Export stay disabled for the new schema until ShiftRight sets this
				// flag.
				this.schemavorhanden = false;
				this.UpdateButtons();
				this.SetEditable(this.tcXMLExport, true);
				this.tbDatum.Protected = true;
				this.tbBearbeiter.Protected = true;
				
				// Id choices belong to the previous schema, so they are dropped here.
				this.exportdata = null;
			}

			protected override void Bearbeiten()
			{
				if (this.schema == null)
					return;
				//literal auf dirty setzen um eine Bearbeitung durchzuführen
				this.schema.IsModified = true;
				// Only the tab page becomes editable. The search panel stays as it is, and date
				// and editor remain protected because they come from the schema.
				this.SetEditable(this.tcXMLExport, true);
				this.tbDatum.Protected = true;
				this.tbBearbeiter.Protected = true;
				this.editiermodus = true;

				// Resets both combo boxes to their first entry. Through their SelectedIndexChanged
				// handlers this rebuilds trvAuswahl and drops empty root nodes from trvGewählt.
				this.FillcobBereiche();
				// Marks the loaded schema as having content, so UpdateButtons keeps Save and
				// Export enabled even when the schema reports IsNew.
				this.schemavorhanden = true;

				this.tbName.Focus();
				this.UpdateButtons();	
			}

			protected override void Löschen()
			{
				if (this.schema == null)
					return;

				if(MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie die angelegte Exportstruktur löschen wollen?"),
					Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// After deletion the list is cleared and searched again so that the removed
					// schema disappears from it. The form then returns to empty read-only mode,
					// but the schema field keeps the deleted object.
					this.schema.Delete();
					ucSuchPanel.MusterListView.Items.Clear();
					ucSuchPanel.SucheBeginnen();
					this.LeereMaskeLaden(this);
					this.editiermodus = false;
					UpdateButtons();
					this.SetEditable(this, false);				
				}
			}

			protected override void UpdateButtons()
			{
				// There are three states. A new schema enables Save and Export only when
				// schemavorhanden is set. A stored schema in edit mode enables everything except
				// Bearbeiten. A stored schema in view mode enables Neu, Bearbeiten, Löschen and
				// Export. With no schema, only Neu is enabled.
				if (this.schema != null)
				{
					if (schema.IsNew )
					{
						buNeu.Enabled = true;
						buVerwerfen.Enabled = true;
						this.buBearbeiten.Enabled = false;
						this.buLöschen.Enabled = false;
						if (this.schemavorhanden)
						{
							this.buExport.Enabled = true;
							this.buSpeichern.Enabled = true;
						}
						else
						{
							this.buExport.Enabled = false;
							this.buSpeichern.Enabled = false;
						}
					}
					else
					{
						if (editiermodus )
						{
							buNeu.Enabled           = true;
							this.buBearbeiten.Enabled = false;
							this.buLöschen.Enabled = true;
							this.buSpeichern.Enabled = true;
							this.buVerwerfen.Enabled = true;
							this.buExport.Enabled = true;
						}
						else
						{
							buNeu.Enabled           = true;
							buBearbeiten.Enabled  = true;
							buLöschen.Enabled     = true;
							buSpeichern.Enabled    = false;
							buVerwerfen.Enabled  = false;
							buExport.Enabled = true;
						}
					}
				}
				else
				{
					buNeu.Enabled           = true;
					buSpeichern.Enabled    = false;
					buLöschen.Enabled     = false;
					buVerwerfen.Enabled    = false;
					buExport.Enabled = false;


					buBearbeiten.Enabled  = false;
					this.buExport.Enabled = false;
				}

				
			}

			/// <summary>
			/// Rebuilds the whole schema from trvGewählt. The result has a root element named after
			/// tbName, then one complex element per root node that has children, then nested
			/// sequences for complex nodes. The intern flag is passed through unchanged: Speichern
			/// uses true and both export paths use false.
			/// </summary>
			private void SetSchema(bool intern)
			{
				if (this.schema != null)
				{
					// The schema is cleared first, so repeated calls, such as saving after an
					// export, do not add the same elements twice.
					schema.ClearSchema();
					// Runs outside the try block, so a FormatException from the date text reaches
					// the caller unhandled.
					this.SetSchemaInfos();
					try
					{
						//Namen setzen
						schema.SetSchemaName(tbName.Text);
						//Doku setzen
						schema.SetSchemaDoku(riBeschreibung.Text);
					
						//Root Element auf das Schema
						XmlSchemaElement rootElement = this.schema.InsertRootNode(this.tbName.Text);
				
						// Each element gets an anonymous complex type holding a sequence, and
						// later children are appended to that sequence. FillTrvgewählt reads this
						// same nesting back.
						XmlSchemaComplexType rootComplexType = this.schema.AddComplexTypeToElem(rootElement);
						XmlSchemaSequence rootSequence =this.schema.AddSequenceToCType(rootComplexType);

												
						foreach(ExportTreeNode ptn in this.trvGewählt.Nodes)
						{
							// A root node without children produces no element.
							// cobArt_SelectedIndexChanged also removes such roots.
							if(ptn.Nodes.Count > 0)
							{
								//vom Schema als einzelnes xsd an den Vaterknoten anhängen
								XmlSchemaElement modulElement = this.schema.InsertSchemaElement(ptn.Text,(string) ptn.Tag,ptn.dataType,rootSequence,Datentypart.keine,intern,ptn.multiline);
							
								XmlSchemaComplexType modulComplexType = this.schema.AddComplexTypeToElem(modulElement);
								XmlSchemaSequence modulSequence =this.schema.AddSequenceToCType(modulComplexType);

								foreach(ExportTreeNode etn in ptn.Nodes)
								{
									if (etn.type == Datentypart.Complex)
									{
										//vom Schema als KOMPLEX xsd an den Vaterknoten anhängen
										XmlSchemaElement modulElementComplex = this.schema.InsertSchemaElement(etn.Text, (string)etn.Tag, null,modulSequence ,etn.type,intern,etn.multiline);
										
										XmlSchemaComplexType modulComplexTypeComplex = this.schema.AddComplexTypeToElem(modulElementComplex);
										XmlSchemaSequence modulSequenceComplex =this.schema.AddSequenceToCType(modulComplexTypeComplex);
										// Complex children recurse through SetSubhierarchie.
										// Unlike at this level, deeper complex elements are
										// inserted there with a null tag.
										SetSubhierarchie(etn, modulSequenceComplex, intern);
									}
									else
									{	//vom Schema als SIMPLE xsd an den Vaterknoten anhängen
										this.schema.InsertSchemaElement(etn.Text, (string)etn.Tag, etn.dataType,modulSequence ,etn.type,intern,etn.multiline);
									}
								}
								// These are written inside the loop from the current combo box
								// text, so the last non-empty root sets them. If no root has
								// children, they are never set.
								this.schema.Bereich = this.cobBereich.Text;
								this.schema.Art = this.cobArt.Text;
							}
						}
					}
					catch (Exception er)
					{
						// Exceptions are shown as a notification and not rethrown, so callers go
						// on with whatever part of the schema was built.
						FenvitoEvents.Notification(er, Sprachtools.Translate("Warnung"));
					}
				}
			}

			/// <summary>
			/// Handles levels below the first: complex nodes become elements with their own
			/// sequence and recurse, while simple nodes are appended through AddElementToSeq with
			/// their Tag and data type.
			/// </summary>
			private void SetSubhierarchie(ExportTreeNode node,XmlSchemaSequence seq, bool intern)
			{
				foreach (ExportTreeNode etn in node.Nodes)
				{
					if (etn.type == Datentypart.Complex)
					{		
						//vom Schema als XSD als komplex typ an den Vaterknoten anhängen
						XmlSchemaElement complexElement = this.schema.InsertSchemaElement(etn.Text,null,null,seq,etn.type,intern,etn.multiline);
										
						XmlSchemaComplexType complexTypeComplex = this.schema.AddComplexTypeToElem(complexElement);
						XmlSchemaSequence complexSequenceComplex =this.schema.AddSequenceToCType(complexTypeComplex);
						SetSubhierarchie(etn, complexSequenceComplex, intern);
					}
					else
					{	//vom Schema als XSD als SIMPLE an den Vaterknoten anhängen
						this.schema.AddElementToSeq(etn.Text, (string)etn.Tag, etn.dataType, seq,intern,etn.multiline);
					}
				}
			}

			private void SetSchemaInfos()
			{
				this.schema.Name = this.tbName.Text;
				// The date text was written as dd.MM.yyyy and is parsed with that exact format.
				this.schema.Datum = DateTime.ParseExact(this.tbDatum.Text, "dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture);
				this.schema.Beschreibung =this.riBeschreibung.Text;
			}

			protected override bool Speichern() 
			{
				// Runs before the try block. Only ArgumentException from Save is turned into a
				// false result, and anything else propagates to the caller.
				SetSchema(true);

				try 
				{
					schema.Save();
					// The list is refilled so that a new or renamed schema shows up. The selection
					// is lost in the process.
					ucSuchPanel.MusterListView.Items.Clear();
					ucSuchPanel.SucheBeginnen();
					this.editiermodus = false;
					schema.IsModified = true;
					return true;
				}
				catch (ArgumentException er)
				{
					FenvitoEvents.Notification(er, Sprachtools.Translate("Fehler"));
					return false;
				}
				
			}

			/// <summary>
			/// When the schema was not new, this reloads its saved version and tree by its ID; the
			/// list may hold no selection (saving refills it).
			/// </summary>
			protected override void Verwerfen()
			{
				if (this.schema == null)
					return;

				this.editiermodus = false;
				if(this.schema.IsNew) 
				{
					this.schema = null;
					this.LeereMaskeLaden(this);
				}
				else
				{
					// The id is read before the field is nulled, because LoadSchema replaces the
					// field with a freshly loaded object.
					int id = this.schema.ID;
					this.schema = null;
					LoadSchema(id);
					this.FillTrvgewählt(this.schema.exportschema);
				}
				
				UpdateButtons();
				this.SetEditable(this, false);
				this.ucSuchPanel.MusterListView.Focus();
			}

			private void FillcobBereiche()
			{
				this.cobBereich.Items.Clear();
				// A new Module is built on every call. Art is set before Modul is read, and the
				// combo box lists Modul in array order.
				this.mod = new Module(this.user);
				this.mod.Art = true;
				for(int i = 0; i < this.mod.Modul.Length;i++)
				{
					this.cobBereich.Items.Add(this.mod.Modul[i]);
				}
				// Throws ArgumentOutOfRangeException if Modul is empty. Setting the index from -1
				// to 0 also raises cobBereich_SelectedIndexChanged_1, so FillcobArt runs from that
				// handler as well as on the next line.
				this.cobBereich.SelectedIndex = 0;
				this.FillcobArt((string)this.cobBereich.SelectedItem);
			}

		#endregion

		#region Methoden zum Befüllen der ComboBoxen

			/// <summary>
			/// Walks only top-level elements that have a complex type. Each element of their
			/// sequence becomes a root node of trvGewählt, which mirrors the
			/// root-element-then-module layout written by SetSchema.
			/// </summary>
			private void FillTrvgewählt(XmlSchema inhalt)
			{
				//Alle im XMLSchema befindlichen Root-Elemente als TreeNode visualisieren
				this.trvGewählt.Nodes.Clear();
				foreach( XmlSchemaObject ob in inhalt.Items )
				{
					if( ob is XmlSchemaElement )
					{
						XmlSchemaElement e = new XmlSchemaElement();
						e = (XmlSchemaElement)ob;
						
						if( e.SchemaType is XmlSchemaComplexType )
						{
							XmlSchemaComplexType ct = new XmlSchemaComplexType();
							ct = (XmlSchemaComplexType)e.SchemaType;
							this.BuildXmlSchemaElements( ct, null );
						}
					}
				}
			}

			/// <summary>
			/// Only sequence particles are read, and other particle kinds produce no nodes. When
			/// parent is null, nodes go to the top level of trvGewählt, otherwise below parent, and
			/// complex elements recurse with their new node as parent.
			/// </summary>
			private void BuildXmlSchemaElements( XmlSchemaComplexType t, ExportTreeNode parent   )
			{
				if( t.Particle is XmlSchemaSequence )
				{
					XmlSchemaSequence seq = new XmlSchemaSequence();					
					seq = (XmlSchemaSequence)t.Particle;
					
					foreach( XmlSchemaObject ob in seq.Items )
					{
						// The cast throws InvalidCastException if a sequence holds anything other
						// than an element.
						XmlSchemaElement elem = (XmlSchemaElement)ob;
						ExportTreeNode tn = new ExportTreeNode();

						if( elem.SchemaType is XmlSchemaComplexType)
						{
							tn.type = Datentypart.Complex;
							tn.multiline = true;
							
							XmlSchemaComplexType complexElement = new XmlSchemaComplexType();
							complexElement = (XmlSchemaComplexType)elem.SchemaType;
							this.BuildXmlSchemaElements( (XmlSchemaComplexType)elem.SchemaType,tn );
						}
						else
						{
							tn.type = Datentypart.Simple;
							tn.multiline = true;
						}

						tn.Text = elem.Name;
						// The element Id becomes the node Tag, which FindExportTreeNodeByTag later
						// compares against the tags copied from trvAuswahl.
						tn.Tag = elem.Id;
						// Anonymous complex types have an empty SchemaTypeName, so for complex
						// nodes the data type comes from whatever getNetTypefromXML returns for an
						// empty name.
						tn.dataType = MappingNetToXMLDatatype.getNetTypefromXML(elem.SchemaTypeName.Name);

						if( parent != null )
							parent.Nodes.Add( tn );
						else
							this.trvGewählt.Nodes.Add( tn );
					}
				}
			}
			
			private void FillcobArt(string bereich)
			{
				if (this.mod != null)
				{
					this.cobArt.Items.Clear();
					// SetBereiche must run before Bereiche is read, because Bereiche depends on
					// the given area.
					mod.SetBereiche(bereich);
					for(int i = 0; i < this.mod.Bereiche.Length;i++)
					{
						this.cobArt.Items.Add(this.mod.Bereiche[i]);
					}
					// Throws if Bereiche is empty. The index change raises
					// cobArt_SelectedIndexChanged, which calls FindClassStructure.
					this.cobArt.SelectedIndex = 0;
				}
			}
		
			private void FindClassStructure()
			{
				if(this.mod != null)
				{
					// Elements 1 and 0 of the metadata array for the selected kind are passed to
					// LoadClass, and the returned type is reflected into trvAuswahl from scratch.
					String[] meta = this.mod.GetMetadata((string)this.cobArt.SelectedItem);
					Type t = ObjectSupport.LoadClass(meta[1], meta[0]);
					Metadaten m = new Metadaten(t, null);
					this.trvAuswahl.Nodes.Clear();
					// The character 'A' is appended to the tags of all property nodes of this
					// tree, so they must match tags stored by earlier runs that used the same
					// suffix.
					ReadFieldInfos(m, null, 'A');
				}
				
					// Runs even when mod is null. It adds a root such as "Y" with the tag "X/Y"
					// for area "X" and kind "Y", unless trvGewählt already has a root with that
					// text.
					InsertRootTreeNode(this.cobArt.Text,cobBereich.Text+"/"+cobArt.Text);
			}

			private void InsertRootTreeNode(String text, String tag)
			{
				bool vorhanden = false;
				if(this.trvGewählt.Nodes.Count > 0)
				{
					foreach(TreeNode t in this.trvGewählt.Nodes)
					{
						// The comparison is ordinal and case-sensitive. A root whose text equals
						// the kind is reused, so each kind has at most one root node when added
						// this way.
						if(t.Text.Equals(text))
						{
							vorhanden = true;
						}
					}
				}
				if(!vorhanden)
				{
					ExportTreeNode ptn = new ExportTreeNode(text, null, Datentypart.keine,true);
					ptn.Tag = tag;
					this.trvGewählt.Nodes.Add(ptn);
					// New roots carry no data type and the type keine. SetSchema passes that type
					// on for the module element.
					ptn.multiline = true;
				}
			}

			/// <summary>
			/// Rekursive Methode zum Auslesen der Parameter eines Objektes
			/// </summary>
			/// <param name="infos">Metadaten des Typs</param>
			/// <param name="parent">Parent Treenode zum anhängen des neuen Nodes</param>
			private void ReadFieldInfos(Metadaten infos, ExportTreeNode parent, char id)
			{
				// Assigned in every branch that reaches the node insertion below. The branches
				// that end in continue skip the insertion.
				Datentypart type; //Einteilung in Simple oder Complex
				foreach (PropertyInfo info in infos.properties)
				{
					// A member is skipped when it carries the non-serialisable attribute, is named
					// ImageData or is a SortedList. The same filter applies to fields further
					// down.
					if (!CheckSerializable(info) && !info.Name.Equals("ImageData") && info.PropertyType != typeof(SortedList))
					{
						//Neues Node auf dem Jede Eigenschaft sein eigenes Node benötigt
						ExportTreeNode tn = new ExportTreeNode(info.Name, null, Datentypart.keine, false);
						if (MappingNetToXMLDatatype.TypeIsPrimitive(info.PropertyType))
						{
							// Properties without a getter are skipped, because export reads values
							// from them.
							if(this.CheckZugriffsMethoden(info))
								continue;
							type                = Datentypart.Simple;
							tn.dataType         = MappingNetToXMLDatatype.GetTypeFromFenvito(info.PropertyType);
							tn.Text             = info.Name;
							// The tag is the declaring type's full name, the member name and the
							// suffix character, so "N.C" with property "Preis" and 'A' gives
							// "N.C.PreisA".
							tn.Tag              = info.DeclaringType.FullName + @"." + info.Name + id;
						}
						else if (info.PropertyType.IsArray) 
						{
							tn.Text             = info.Name;
							tn.Tag              = info.DeclaringType.FullName + @"." + info.Name + id;
							tn.dataType         = info.PropertyType;
							tn.multiline        = false;
							type                = Datentypart.Complex; 
							Type arrayType      = info.PropertyType.GetElementType();

							//SubNode übergeben
							ExportTreeNode ptn = new ExportTreeNode();
							ptn.Tag           = info.Name+"Element"+id;
							ptn.Text          = Sprachtools.Translate("{0}Element", info.Name);
							ptn.multiline     = true;

							if (MappingNetToXMLDatatype.TypeIsPrimitive(arrayType))
							{
								ptn.type       = Datentypart.Simple;
								ptn.dataType   = arrayType;
								tn.Nodes.Add(ptn);
							}
							else
							{
								ptn.type       = Datentypart.Complex;
								tn.Nodes.Add(ptn);
								Metadaten am = new Metadaten(arrayType, infos.felder);
								ReadFieldInfos(am, ptn, id);
								// felder is passed down to the nested Metadaten, and its last
								// entry is dropped once the recursion returns, so the list holds
								// the same entries again as before this member.
								am.felder.RemoveAt(am.felder.Count-1);
							}
						}
						else
						{
							//Systemtyp Methoden Ausschluss
							if(CheckInfo(info, infos.felder))
								continue;

							// Only a property named Item is marked multiline at this level. Other
							// complex properties are not.
							if(info.Name.Equals("Item"))
								tn.multiline = true;
							else 
								tn.multiline = false;

							Metadaten im = new Metadaten(info.PropertyType, infos.felder);
							type           = Datentypart.Complex;
							tn.dataType    = info.PropertyType;
							tn.Text        = info.Name;
							tn.Tag         = info.DeclaringType.FullName + @"." + info.Name + id;
							ReadFieldInfos(im, tn, id);
							im.felder.RemoveAt(im.felder.Count-1);
						}
						tn.type = type;

						if(parent == null)
							this.trvAuswahl.Nodes.Add(tn);
						else
							parent.Nodes.Add(tn);
					}
				}
				// Fields follow the properties with the same filter and branches. Their simple and
				// complex tags carry no suffix, and only array tags do.
				foreach (FieldInfo info in infos.fields)
				{
					if (!CheckSerializable(info) && !info.Name.Equals("ImageData") && info.FieldType != typeof(SortedList))
					{
						ExportTreeNode tn = new ExportTreeNode();
						tn.Tag = info.DeclaringType.FullName + @"." + info.Name;
						if (MappingNetToXMLDatatype.TypeIsPrimitive(info.FieldType))
						{
							type           = Datentypart.Simple;
							tn.dataType    = MappingNetToXMLDatatype.GetTypeFromFenvito(info.FieldType);
							tn.Tag         = info.DeclaringType.FullName + @"." + info.Name;
							tn.Text        = info.Name;
							tn.multiline   = false;
						}
						else if (info.FieldType.IsArray) 
						{
							tn.Text         = info.Name;
							tn.Tag          = info.DeclaringType.FullName + @"." + info.Name + id;
							tn.dataType     = info.FieldType;
							tn.multiline    = false;
							type            = Datentypart.Complex;
							Type arrayType  = info.FieldType.GetElementType();

							//SubNode übergeben
							ExportTreeNode ptn = new ExportTreeNode();
							ptn.Text      = Sprachtools.Translate("{0}Element", info.Name);
							ptn.Tag       = info.Name+"Element";
							ptn.multiline = true;
							if (MappingNetToXMLDatatype.TypeIsPrimitive(arrayType))
							{
								ptn.type=Datentypart.Simple;
								ptn.dataType   = arrayType;
								tn.Nodes.Add(ptn);
							}
							else
							{
								ptn.type=Datentypart.Complex;
								tn.Nodes.Add(ptn);

								Metadaten am = new Metadaten(arrayType, infos.felder);
								ReadFieldInfos(am, ptn, id);
								am.felder.RemoveAt(am.felder.Count-1);
							}
						}
						else
						{
							//Systemtyp Methoden Ausschluss
							if(CheckInfo(info, infos.felder))
								continue;

							Metadaten im = new Metadaten(info.FieldType, infos.felder);
							type           = Datentypart.Complex;
							tn.dataType    = info.FieldType;
							tn.Tag         = info.DeclaringType.FullName + @"." + info.Name;
							tn.Text        = info.Name;
							tn.multiline   = false;
							ReadFieldInfos(im, tn, id);
							im.felder.RemoveAt(im.felder.Count-1);
						}
						tn.type = type;

						if(parent == null)
							this.trvAuswahl.Nodes.Add(tn);
						else
							parent.Nodes.Add(tn);
					}

				}
			}

			/// <summary>
			/// Only checked top-level nodes of trvAuswahl are considered, and they are copied below
			/// the trvGewählt root whose text equals modul. If no root matches, nothing is copied,
			/// but schemavorhanden is still set.
			/// </summary>
			private void ShiftRight(string modul)
			{
				foreach(ExportTreeNode st in trvAuswahl.Nodes)
				{
					if (st.Checked == true)
					{
		
						//Für das anhängen an die Nodes im Ziel ist der Root-Node zu finden und davon aus an die 2. Ebene einhängen
						foreach(ExportTreeNode rootNode in this.trvGewählt.Nodes)
						{
							if(rootNode.Text.Equals(modul))
							{
								// Example: the source node path "Preis" matches the target
								// "Y\Preis" because FindExportTreeNodeByTag drops the root
								// segment. A node that already exists is not added twice, but its
								// checked children are still merged into it.
								ExportTreeNode existNode = FindExportTreeNodeByTag(st.Tag, rootNode.Nodes, st.FullPath);
								ExportTreeNode newNode = new ExportTreeNode((ExportTreeNode)st);

								if(existNode == null)
								{
									newNode.dataType = st.dataType;
									newNode.type     = st.type;
									newNode.multiline = st.multiline;
									rootNode.Nodes.Add(newNode);
								}

								// Complex nodes bring their checked descendants along. Merging
								// starts at the existing copy if there is one, otherwise at the
								// new node.
								if (st.type == Datentypart.Complex)
								{
									ExportTreeNode subNodes = st;
									subNodes.dataType       = st.dataType;
									subNodes.multiline      = st.multiline;
									subNodes.type           = st.type;
									if (existNode != null)
										buildNodeStructure(existNode, subNodes, rootNode.Nodes);
									else
										buildNodeStructure(newNode, subNodes, rootNode.Nodes);
								}
							}
						}
					}
				}
				// Set even when nothing was checked, so Save and Export become available after any
				// shift.
				this.schemavorhanden = true;
				UpdateButtons();
			}

			/// <summary>
			/// Each checked child is looked up below the Art root art only. It is added under the
			/// existing copy of its source parent when that copy is found, otherwise under ziel.
			/// Recursion continues from the fresh copy even if the child already existed.
			/// </summary>
			private ExportTreeNode buildNodeStructure(ExportTreeNode ziel, ExportTreeNode quelle, TreeNodeCollection art)
			{
				foreach(ExportTreeNode st in quelle.Nodes)
				{
					if (st.Checked == true)
					{
						ExportTreeNode newNode = new ExportTreeNode((ExportTreeNode)st);
						// Both lookups search the whole Art root subtree by tag and path without
						// the root segment. The source parent's copy is looked up so that children
						// land beside earlier copies rather than under a fresh duplicate.
						ExportTreeNode quelleNode = FindExportTreeNodeByTag(quelle.Tag, art, quelle.FullPath);
						
						ExportTreeNode existNode = FindExportTreeNodeByTag(st.Tag, art, st.FullPath);
						if (existNode == null)
						{
							if (quelleNode != null)
							{
								quelleNode.Nodes.Add(newNode);
							}
							else
							{
								ziel.Nodes.Add(newNode);
							}
						}
						if (st.Nodes.Count > 0)
						{
							buildNodeStructure(newNode, st, art);
						}
					}
				}
				return ziel;
			}

			/// <summary>
			/// Methode zum Überspringen von nicht useful Einträgen z.B. IsAbstract IsLocked etc.
			/// </summary>
			/// <param name="info"> Locale info</param>
			private bool CheckInfo(MemberInfo info, ArrayList felder)
			{
				// Every entry of felder is compared. The result is true when the member's type
				// full name occurs there at least once, and false for member kinds that are
				// neither properties nor fields.
				bool exclude = false;
				if(info is PropertyInfo)
				{
					foreach(string ex in felder)
					{
						if(ex.Equals(((PropertyInfo)info).PropertyType.FullName))
							exclude = true;
					}
				}
				else if (info is FieldInfo)
				{
					foreach(string ex in felder)
					{
						if(ex.Equals(((FieldInfo)info).FieldType.FullName))
							exclude = true;
					}
				}
				return exclude;
			}

			private bool CheckSerializable(MemberInfo info)
			{
				// Returns true when the attribute is present, including through inheritance.
				// Callers use the negation to keep a member.
				return info.IsDefined(typeof(FenvitoNonSerialisableAttribute),true);
			}

			private bool CheckZugriffsMethoden(PropertyInfo info)
			{
				// Returns true, meaning skip, only for properties without a getter.
				if(info.CanRead)
					return false;
				else
					return true;
			}

			/// <summary>
			/// With tnc null, the search starts at the top of trvGewählt. Each level is compared
			/// first and then searched depth-first, and the first node whose Tag and path both
			/// match is returned. Both Tag values are cast to string, so a non-string Tag throws
			/// InvalidCastException.
			/// </summary>
			private ExportTreeNode FindExportTreeNodeByTag(object tag, TreeNodeCollection tnc, string originPath)
			{
				TreeNodeCollection sChildTn = null;
				if(tnc == null)
					sChildTn = this.trvGewählt.Nodes;
				else
					sChildTn = tnc;

				foreach(ExportTreeNode st in sChildTn)
				{
					// The path minus its first segment is compared. For "Y\Preis\Wert", IndexOf
					// gives 1, so startIndex is 2 and ownPath is "Preis\Wert". A root path without
					// a backslash gives -1 + 1 = 0, so the whole text is used.
					int startIndex = st.FullPath.IndexOf(@"\",0)+1;
					string ownPath = st.FullPath.Substring(startIndex,st.FullPath.Length-startIndex);
					if((string)st.Tag == (string)tag && ownPath.Equals(originPath))
						return st;
				}
				ExportTreeNode stn = null;
				foreach(ExportTreeNode st in sChildTn)
				{
					stn = FindExportTreeNodeByTag(tag, st.Nodes, originPath);
					if(stn != null)
						return stn;
				}
				return null;
			}

		#endregion

		/// <summary>
		/// Setting Checked raises AfterCheck with Action Unknown, and both handlers ignore that
		/// action, so this recursion does not re-enter them.
		/// </summary>
		private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked) 
		{
			foreach(TreeNode tn in treeNode.Nodes) 
			{
				tn.Checked = nodeChecked;
				if(tn.Nodes.Count > 0) 
				{
					this.CheckAllChildNodes(tn, nodeChecked);
				}
			}
		}

		/// <summary>
		/// Unchecking leaves the parent checked when any sibling is still checked, and stops there.
		/// Checking marks every ancestor. For example, checking "Wert" in "Preis\Wert" checks
		/// "Preis" and its own parent in turn.
		/// </summary>
		private void CheckParent(TreeNode node, bool nodeChecked) 
		{
			bool checkedParent = false;
			if(node.Parent != null) 
			{
				if(nodeChecked == false) 
				{
					foreach(TreeNode sisNode in node.Parent.Nodes) 
					{
						if(sisNode != node && sisNode.Checked == true) 
						{
							checkedParent = true;
						}
					}
				}
				if(!checkedParent)
				{
					node.Parent.Checked = nodeChecked;
					this.CheckParent(node.Parent, node.Checked);
				}
			}
		}	
		

		private void LoadSchema(object tag)
		{
			// The tag is converted to Int32.
			this.schema = new XSDNeu(this.user,(Int32)Convert.ToInt32(tag),true);
			this.tbName.Text = schema.Name;
			this.tbDatum.Text = schema.Datum.ToString("dd.MM.yyyy");
			this.riBeschreibung.Text = schema.Beschreibung;
			this.tbBearbeiter.Text = schema.Ersteller;
		}

		#region Exportieren in XML-Dateien

		//Methode zum XML-File aus aktueller Schemastruktur erstellen
		private void ExportToXMLFile()
		{
			string noch = null;
			foreach(ExportTreeNode tn in trvGewählt.Nodes)
			{
				if(tn.Nodes.Count >= 1 && !FindElemInList(tn.Text))
				{
					if (noch == null)
					{
						noch = tn.Text;
					}
					else
					{
						noch = noch + ", " + tn.Text;
					}
				}
			}
			//wenn schon daten für das Modul vorhanden sind dann kommt das nicht
			if(noch != null)
			{
				MessageBox.Show(Sprachtools.Translate("Keine Daten in Modul(en) {0} gewählt.\nDie Datenwahl erfolgt über das Kontextmenü des jeweiligen Root-Elements der Baumstruktur \"Gewählte Merkmale\"", noch),
					Sprachtools.Translate("Fehler"));
				return;
			}
			saveFileDialog1.FileName = "";
			saveFileDialog1.Filter = "*.xml|*.xml";
			saveFileDialog1.Title = "Speichert eine XML-Datei am gewünschten Ort.";
			// A second dialog asks for the XSD to reference. If it is cancelled, schemaPath is
			// null and XMLNeu gets no schema file.
			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				string xmlFile = saveFileDialog1.FileName;
				openFileDialog1.FileName = "";
				openFileDialog1.Filter = "*.xsd|*.xsd";
				openFileDialog1.Title = "Auswahl der zugehörigen XSD-Datei zum XML Dokument";
					
				string schemaPath;
				if (openFileDialog1.ShowDialog() == DialogResult.OK)
					schemaPath = this.openFileDialog1.FileName;
				else
					schemaPath = null;

				// Refreshes name, date and description on the schema object. This throws if the
				// date text no longer matches dd.MM.yyyy.
				this.SetSchemaInfos();
				XMLNeu file = new XMLNeu(this.riBeschreibung.Text,this.tbName.Text,xmlFile, schemaPath);
				
				//TreeNode für TreeNode in gewählt speichern .Node ist ein Modul 
				try 
				{
					foreach(ExportTreeNode tn in trvGewählt.Nodes)
					{
						if(tn.Nodes.Count >= 1)
						{
							//Übergabe der obersten Knoten im Modul an das XML-File
							ExportTreeNode[] subNodes = new ExportTreeNode[tn.Nodes.Count];
							int i = 0;
							foreach(ExportTreeNode ptn in tn.Nodes)
							{
								subNodes[i] = ptn;
								i++;
							}
							this.SearchIds(tn.Text, subNodes, file);
						}
					}
					file.BeendeDokument();
					MessageBox.Show(Sprachtools.Translate("XML-Dokument erfolgreich geschrieben nach {0}", xmlFile), 
						Sprachtools.Translate("Info"));
				}	
				catch(Exception e1)
				{
					FenvitoEvents.Notification(e1);
					// On any exception the notification is shown first, and then the partly
					// written file is handed to BeendeDokumentWithException with its path.
					file.BeendeDokumentWithException(xmlFile);
				}
			}
		}

		/// <summary>
		/// Finds the name in exportdata and takes the next element as its id list. Each match
		/// chooses one of three class names by comparing the name with "Artikel" and
		/// "Lieferantenkatalog", with any other name falling to the third.
		/// </summary>
		private void SearchIds(string exportbereich, ExportTreeNode[] subNodes, XMLNeu xmlfile)
		{
			Dlls dll = null;
			string classname = null;

			foreach(object s in exportdata)
			{
				if(s.GetType() == typeof(string) && ((string)s).Equals(exportbereich))
				{
					// IndexOf returns the first occurrence of the name, and exportdata keeps each
					// name once because miDatenansicht_Click replaces existing lists in place.
					int i = exportdata.IndexOf(s);
					ArrayList indexList = (ArrayList)this.exportdata[i+1];
					String[] Metadatan = mod.GetMetadata((string)s);
					if(((string)s).Equals("Artikel"))
					{
						dll = Dlls.WaWi;
						classname ="WaWi.Artikel.Artikelstamm.BasisArtikel";

					}else if(((string)s).Equals("Lieferantenkatalog"))
					{
						dll = Dlls.WaWi;
						classname ="LieferantenkatalogModul.Lieferantenkatalog";
					
					}else{
						dll = Dlls.WaWi;
						classname = "EinkaufsModul.EinkaufsBeleg";
					}

					ExportObject(dll, classname, indexList, subNodes, exportbereich, xmlfile);
				}
			}

		}
		private void ExportObject(Dlls modul, string instanz, ArrayList indexList, ExportTreeNode[] subNodes, string exportbereich, XMLNeu file)
		{
			object [] fluxPara = new object [2];
			
			// Each id loads one object with the arguments (user, id). The array is reused, because
			// both slots are overwritten on every pass.
			foreach(Int32 i in indexList)
			{
				fluxPara[0] = this.user;
				fluxPara[1] = i;
				object t = ObjectSupport.ObjectLoader(modul, instanz, fluxPara);
				Type tip = t.GetType();
				
				// The runtime type of the loaded object is passed on, so BuildXMLElement reflects
				// the actual object type and not the declared class name.
				file.BuildXMLElement(t, tip, subNodes, exportbereich);
			}

		}

		//Methode um Duplikate in der Ausgabe zu vermeiden
		private bool FindElemInList(String name)
		{
			// Only string entries count, and the id lists in between are skipped by the type
			// check. Returns false when no choices exist at all.
			if(this.exportdata == null)
				return false;
			foreach(object o in this.exportdata)
			{
				if(o.GetType() == typeof(String) && ((String)o).Equals(name))
				{
					return true;
				}
			}
			return false;
		}
		
		#endregion
		
		#region Eventmethoden
		
			#region cobEinzelEvents
				private void cobBereich_SelectedIndexChanged_1(object sender, EventArgs e)
				{
					// Clearing the kinds also resets cobArt's selection. A null selection leaves
					// cobArt empty.
					this.cobArt.Items.Clear();
					if (this.cobBereich.SelectedItem != null)
					{
						this.FillcobArt((string)this.cobBereich.SelectedItem);
					}
				}
			#endregion

			private void lvMuster_SelectedIndexChanged(object sender, EventArgs e)
			{
				// The selected item's Tag is the schema id for LoadSchema. An empty selection
				// clears the form and the schema field.
				if(ucSuchPanel.MusterListView.SelectedItems.Count > 0)
				{
					LoadSchema(ucSuchPanel.MusterListView.SelectedItems[0].Tag);
					this.FillTrvgewählt(this.schema.exportschema);
					this.editiermodus = false;
					UpdateButtons();
					this.SetEditable(this, false);
					
				}
				else 
				{
					this.schema = null;
					this.LeereMaskeLaden(this);
				}
				// Always reset, so id choices never carry over from one selected schema to
				// another.
				this.exportdata = null;
				this.UpdateButtons();
			}

			private void lvMuster_ItemActivate(object sender, EventArgs e)
			{
				Bearbeiten();
			}

			#region buEvents
			
				private void buXPortDaten_Click(object sender, System.EventArgs e)
				{
					// The schema is rebuilt from the current tree with intern false before the
					// data export, but it is not saved.
					this.SetSchema(false);
					ExportToXMLFile();
				}
				
				private void buXPortSchema_Click(object sender, System.EventArgs e)
				{
					saveFileDialog1.Filter = "*.xsd|*.xsd";
					saveFileDialog1.Title = "Speichert die Struktur des Exports als XML-Schema (*.XSD).";
					if(saveFileDialog1.ShowDialog() == DialogResult.OK)
					{
						// The schema is rebuilt only after a path has been chosen, and then
						// written to the chosen file.
						SetSchema(false);						
						string schemaPath = saveFileDialog1.FileName;
						schema.SaveSchemaExt(schemaPath);
						MessageBox.Show(Sprachtools.Translate("Exportstruktur erfolgreich in XSD geschrieben unter " +
							"{0}", schemaPath), Sprachtools.Translate("Info"));
					}
				}

				private void buÜbernehmen_Click(object sender, System.EventArgs e)
				{
					// Copies the checked nodes below the trvGewählt root named after the current
					// cobArt item.
					ShiftRight(this.cobArt.SelectedItem.ToString());
				}

				private void miDatenansicht_Click(object sender, System.EventArgs e)
				{
					// When ids already exist for this root, their list is passed to the dialog,
					// otherwise null. In both branches a non-null result replaces the stored list
					// or appends a new name/list pair.
					if(exportdata != null && exportdata.Contains(this.aktBereich))
					{
						int i = this.exportdata.IndexOf(this.aktBereich, 0, this.exportdata.Count)+1;
						ArrayList idList = (ArrayList)this.exportdata[i];
						Datenansicht new_datenansicht= new Datenansicht(this.aktBereich, idList);
						new_datenansicht.ShowDialog();

						if(new_datenansicht.ids != null)
						{
							ArrayList chooseIds = new ArrayList(new_datenansicht.ids);
							if(exportdata == null)
								exportdata = new ArrayList();
							
							if(exportdata.Contains(this.aktBereich))
							{
								i = this.exportdata.IndexOf(this.aktBereich, 0, this.exportdata.Count)+1;
								exportdata[i] = chooseIds;
							}
							else
							{	
								exportdata.Add(this.aktBereich);
								exportdata.Add(chooseIds);
							}
						}
						// Forms shown with ShowDialog are not disposed on close, so the dialog is
						// disposed here after its ids have been read.
						new_datenansicht.Dispose();
					}
					else
					{
						Datenansicht new_datenansicht= new Datenansicht(this.aktBereich, null);
						new_datenansicht.ShowDialog();
						if(new_datenansicht.ids != null)
						{
							ArrayList chooseIds = new ArrayList(new_datenansicht.ids);
							if(exportdata == null)
								exportdata = new ArrayList();
							
							if(exportdata.Contains(this.aktBereich))
							{
								int i = this.exportdata.IndexOf(this.aktBereich, 0, this.exportdata.Count)+1;
								exportdata[i] = chooseIds;
							}
							else
							{	
								exportdata.Add(this.aktBereich);
								exportdata.Add(chooseIds);
							}
						}
						new_datenansicht.Dispose();
					}	
				
				}

				private void miDeleteNode_Click(object sender, System.EventArgs e)
				{
					MenuItem tmp = (MenuItem)sender;
					if(this.ClickedNode != null)
					{
						// When the node is its parent's only child, empty ancestors are removed
						// first. For Root→A→B with single children, deleting B removes A together
						// with B, and Root stays as an empty root node.
						if(this.ClickedNode.Parent.Nodes.Count < 2)
						{
							RemoveParentNode((ExportTreeNode)this.ClickedNode.Parent);
						}
						this.ClickedNode.Remove();
					}
				}

				/// <summary>
				/// Walks up while each parent would be left empty, removing child from its parent
				/// each time. A root passed in has no parent, so root nodes are never removed here.
				/// </summary>
				private void RemoveParentNode(ExportTreeNode child)
				{
					ExportTreeNode parent = (ExportTreeNode)child.Parent;
					if(parent != null)
					{
						if(parent.Nodes.Count < 2)
						{
							RemoveParentNode(parent);
						}
						child.Remove();
					}
				}
			#endregion

			private void trvAuswahl_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
			{
				// Changes made in code arrive with Action Unknown and are ignored, so
				// CheckAllChildNodes and CheckParent do not trigger each other again.
				if (e.Action != TreeViewAction.Unknown) 
				{
					if(e.Node.Nodes.Count > 0) 
					{
						
						this.CheckAllChildNodes(e.Node, e.Node.Checked);
					}
					if(e.Node.Parent != null)
					{
					this.CheckParent(e.Node, e.Node.Checked);
					}

				}
			}

		private void cobArt_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Empty roots are removed from trvGewählt on every change of kind. Iterating from the
			// end keeps the indices still to be visited valid while nodes are removed.
			this.trvAuswahl.Nodes.Clear();
			if(this.trvGewählt.Nodes.Count > 0)
			{
				for(int n = this.trvGewählt.Nodes.Count - 1; n >= 0; n--)
				{
					ExportTreeNode tn = (ExportTreeNode)this.trvGewählt.Nodes[n];
					if(tn.Nodes.Count < 1)
					{
						this.trvGewählt.Nodes.Remove(tn);
					}
				}
			}
			// Index -1 occurs right after the combo box is cleared, and no class is reflected in
			// that case.
			if(this.cobArt.SelectedIndex != -1)
			{
				this.FindClassStructure();
			}
		}
		
		
		#region ContextMenü

		private void trvGewählt_MouseUp(object sender, MouseEventArgs e)
		{
			MouseButtons b = e.Button;
			if(b.ToString().Equals("Right"))
			{
				// No menu is shown while trvGewählt is read-only, so id choices and deletions are
				// possible only in edit mode.
				if(this.trvGewählt.Protected)
					return;
				this.ClickedNode = (ExportTreeNode) this.trvGewählt.GetNodeAt(e.X, e.Y);
				if(ClickedNode == null)
					return;
				// A root with children offers only the id choice and records its name in
				// aktBereich. Any non-root node offers only deletion. A childless root ends with
				// both items hidden, and the menu is still shown.
				if(ClickedNode != null && ClickedNode.Nodes.Count >0 && this.ClickedNode.Parent == null)
				{
					this.aktBereich = this.ClickedNode.Text;
					this.miDatenansicht.Visible = true;
					this.miDeleteNode.Visible = false;
				}
				else
				{
					this.miDatenansicht.Visible = false;
					this.miDeleteNode.Visible = true;
				}
				if(this.ClickedNode.Parent == null)
				{
					this.miDeleteNode.Visible = false;
				}
				this.trvGewähltCntMenue.Show(trvGewählt, new System.Drawing.Point(e.X, e.Y));
			}
		}
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			// A click on the button itself asks for the XSD path, rebuilds the schema with intern
			// false and writes it there. ExportToXMLFile then opens its own XML and XSD dialogs.
			if (e.Button == buExport)
			{	/*Baue alle ausgewählten Merkmale in einem XML Dokument zusammen - benötigt eine wohldefinierte Schemastruktur  
				 * dazu sollten erst einmal die Merkmale z.B. Exportbereich - WaWi.Artikel.Artikelstamm.Artikel :: ansSuchworte ausgewählt werden.*/
				saveFileDialog1.FileName = "";
				saveFileDialog1.Filter = saveFileDialog1.Filter         = "*.xsd|*.xsd";
				saveFileDialog1.Title = "Speichert die Struktur des Exports als XML-Schema (*.XSD).";

				if(saveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					string schemaPath = saveFileDialog1.FileName;

					/*Schema Erstellen*/
					SetSchema(false);

					schema.SaveSchemaExt(schemaPath);

					/*exportieren*/
					ExportToXMLFile();
				}
			}
			else
				base.OnToolbarButtonClick(e);
		}


		#endregion

		#endregion
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Komponentendesigner-generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(XMLExportFormular));
			this.tcXMLExport = new WindowsControlLibrary.FenvitoTabControl();
			this.tabXMLExport = new System.Windows.Forms.TabPage();
			this.grpZuordnung = new System.Windows.Forms.GroupBox();
			this.buShRightAll = new WindowsControlLibrary.FenvitoButton();
			this.laMerkmale = new WindowsControlLibrary.FenvitoLabel();
			this.laGewMerkmale = new WindowsControlLibrary.FenvitoLabel();
			this.laMenü = new WindowsControlLibrary.FenvitoLabel();
			this.laUMenü = new WindowsControlLibrary.FenvitoLabel();
			this.cobArt = new WindowsControlLibrary.FenvitoComboBox();
			this.cobBereich = new WindowsControlLibrary.FenvitoComboBox();
			this.buShRight = new WindowsControlLibrary.FenvitoButton();
			this.trvGewählt = new WindowsControlLibrary.FenvitoTreeView();
			this.trvAuswahl = new WindowsControlLibrary.FenvitoTreeView();
			this.grpKonfiguratorAllg = new System.Windows.Forms.GroupBox();
			this.laBearbeiter = new WindowsControlLibrary.FenvitoLabel();
			this.tbBearbeiter = new WindowsControlLibrary.FenvitoTextBox();
			this.laBemerkung = new WindowsControlLibrary.FenvitoLabel();
			this.laDatum = new WindowsControlLibrary.FenvitoLabel();
			this.laExportName = new WindowsControlLibrary.FenvitoLabel();
			this.tbDatum = new WindowsControlLibrary.FenvitoTextBox();
			this.tbName = new WindowsControlLibrary.FenvitoTextBox();
			this.riBeschreibung = new WindowsControlLibrary.BaseControls.FenvitoRichTextBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.cntMenu1 = new System.Windows.Forms.ContextMenu();
			this.buXPortDaten = new System.Windows.Forms.MenuItem();
			this.buXPortSchema = new System.Windows.Forms.MenuItem();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.ucSuchPanel = new XMLExport.Dialoge.XMLSchemaSuchPanel();
			this.tcXMLExport.SuspendLayout();
			this.tabXMLExport.SuspendLayout();
			this.grpZuordnung.SuspendLayout();
			this.grpKonfiguratorAllg.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(1004, 44);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(320, 672);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Visible = false;
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(240, 672);
			this.buOK.Name = "buOK";
			this.buOK.Visible = false;
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(400, 672);
			this.buErweitern.Name = "buErweitern";
			// 
			// tcXMLExport
			// 
			this.tcXMLExport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tcXMLExport.Controls.Add(this.tabXMLExport);
			this.tcXMLExport.Location = new System.Drawing.Point(440, 56);
			this.tcXMLExport.Name = "tcXMLExport";
			this.tcXMLExport.SelectedIndex = 0;
			this.tcXMLExport.Size = new System.Drawing.Size(564, 619);
			this.tcXMLExport.TabIndex = 0;
			// 
			// tabXMLExport
			// 
			this.tabXMLExport.Controls.Add(this.grpZuordnung);
			this.tabXMLExport.Controls.Add(this.grpKonfiguratorAllg);
			this.tabXMLExport.Location = new System.Drawing.Point(4, 24);
			this.tabXMLExport.Name = "tabXMLExport";
			this.tabXMLExport.Size = new System.Drawing.Size(556, 591);
			this.tabXMLExport.TabIndex = 0;
			this.tabXMLExport.Text = "XML-Export";
			// 
			// grpZuordnung
			// 
			this.grpZuordnung.Controls.Add(this.buShRightAll);
			this.grpZuordnung.Controls.Add(this.laMerkmale);
			this.grpZuordnung.Controls.Add(this.laGewMerkmale);
			this.grpZuordnung.Controls.Add(this.laMenü);
			this.grpZuordnung.Controls.Add(this.laUMenü);
			this.grpZuordnung.Controls.Add(this.cobArt);
			this.grpZuordnung.Controls.Add(this.cobBereich);
			this.grpZuordnung.Controls.Add(this.buShRight);
			this.grpZuordnung.Controls.Add(this.trvGewählt);
			this.grpZuordnung.Controls.Add(this.trvAuswahl);
			this.grpZuordnung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpZuordnung.Location = new System.Drawing.Point(0, 184);
			this.grpZuordnung.Name = "grpZuordnung";
			this.grpZuordnung.Size = new System.Drawing.Size(556, 407);
			this.grpZuordnung.TabIndex = 50;
			this.grpZuordnung.TabStop = false;
			this.grpZuordnung.Text = "Zuordnung";
			// 
			// buShRightAll
			// 
			this.buShRightAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.buShRightAll.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buShRightAll.Image = ((System.Drawing.Image)(resources.GetObject("buShRightAll.Image")));
			this.buShRightAll.Location = new System.Drawing.Point(256, 224);
			this.buShRightAll.Name = "buShRightAll";
			this.buShRightAll.Size = new System.Drawing.Size(56, 47);
			this.buShRightAll.TabIndex = 33;
			this.toolTip.SetToolTip(this.buShRightAll, "Leertaste drücken, um den Button zu aktivieren");
			this.buShRightAll.Visible = false;
			// 
			// laMerkmale
			// 
			this.laMerkmale.Location = new System.Drawing.Point(8, 112);
			this.laMerkmale.Name = "laMerkmale";
			this.laMerkmale.Size = new System.Drawing.Size(136, 16);
			this.laMerkmale.TabIndex = 32;
			this.laMerkmale.Text = "Verfügbare Merkmale:";
			this.laMerkmale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laGewMerkmale
			// 
			this.laGewMerkmale.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.laGewMerkmale.Location = new System.Drawing.Point(320, 112);
			this.laGewMerkmale.Name = "laGewMerkmale";
			this.laGewMerkmale.Size = new System.Drawing.Size(120, 16);
			this.laGewMerkmale.TabIndex = 31;
			this.laGewMerkmale.Text = "Gewählte Merkmale:";
			this.laGewMerkmale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laMenü
			// 
			this.laMenü.Location = new System.Drawing.Point(8, 32);
			this.laMenü.Name = "laMenü";
			this.laMenü.Size = new System.Drawing.Size(48, 24);
			this.laMenü.TabIndex = 30;
			this.laMenü.Text = "Menü";
			this.laMenü.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laUMenü
			// 
			this.laUMenü.Location = new System.Drawing.Point(8, 64);
			this.laUMenü.Name = "laUMenü";
			this.laUMenü.Size = new System.Drawing.Size(72, 24);
			this.laUMenü.TabIndex = 29;
			this.laUMenü.Text = "Untermenü";
			this.laUMenü.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobArt
			// 
			this.cobArt.BackColor = System.Drawing.Color.Beige;
			this.cobArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobArt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cobArt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobArt.ItemHeight = 13;
			this.cobArt.Location = new System.Drawing.Point(80, 64);
			this.cobArt.Name = "cobArt";
			this.cobArt.Protected = true;
			this.cobArt.Size = new System.Drawing.Size(128, 21);
			this.cobArt.TabIndex = 18;
			this.cobArt.TabStop = false;
			this.cobArt.SelectedIndexChanged += new System.EventHandler(this.cobArt_SelectedIndexChanged);
			// 
			// cobBereich
			// 
			this.cobBereich.BackColor = System.Drawing.Color.Beige;
			this.cobBereich.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobBereich.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cobBereich.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobBereich.ItemHeight = 13;
			this.cobBereich.Location = new System.Drawing.Point(80, 32);
			this.cobBereich.MaxDropDownItems = 20;
			this.cobBereich.Name = "cobBereich";
			this.cobBereich.Protected = true;
			this.cobBereich.Size = new System.Drawing.Size(128, 21);
			this.cobBereich.TabIndex = 17;
			this.cobBereich.TabStop = false;
			this.toolTip.SetToolTip(this.cobBereich, "Das Modul, für die die exportierten Daten gewählt werden sollen");
			this.cobBereich.SelectedIndexChanged += new System.EventHandler(this.cobBereich_SelectedIndexChanged_1);
			// 
			// buShRight
			// 
			this.buShRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.buShRight.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buShRight.Image = ((System.Drawing.Image)(resources.GetObject("buShRight.Image")));
			this.buShRight.Location = new System.Drawing.Point(288, 232);
			this.buShRight.Name = "buShRight";
			this.buShRight.Size = new System.Drawing.Size(0, 48);
			this.buShRight.TabIndex = 20;
			this.toolTip.SetToolTip(this.buShRight, "Leertaste drücken, um den Button zu aktivieren");
			this.buShRight.Click += new System.EventHandler(this.buÜbernehmen_Click);
			// 
			// trvGewählt
			// 
			this.trvGewählt.AllowDrop = true;
			this.trvGewählt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.trvGewählt.BackColor = System.Drawing.Color.Beige;
			this.trvGewählt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.trvGewählt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.trvGewählt.ImageIndex = -1;
			this.trvGewählt.ItemHeight = 18;
			this.trvGewählt.Location = new System.Drawing.Point(320, 136);
			this.trvGewählt.Name = "trvGewählt";
			this.trvGewählt.Protected = true;
			this.trvGewählt.SelectedImageIndex = -1;
			this.trvGewählt.Size = new System.Drawing.Size(232, 259);
			this.trvGewählt.TabIndex = 21;
			this.trvGewählt.TabStop = false;
			this.trvGewählt.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trvGewählt_AfterCheck);
			this.trvGewählt.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trvGewählt_MouseUp);
			// 
			// trvAuswahl
			// 
			this.trvAuswahl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.trvAuswahl.BackColor = System.Drawing.Color.Beige;
			this.trvAuswahl.CheckBoxes = true;
			this.trvAuswahl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.trvAuswahl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.trvAuswahl.ImageIndex = -1;
			this.trvAuswahl.ItemHeight = 18;
			this.trvAuswahl.Location = new System.Drawing.Point(8, 136);
			this.trvAuswahl.Name = "trvAuswahl";
			this.trvAuswahl.Protected = true;
			this.trvAuswahl.SelectedImageIndex = -1;
			this.trvAuswahl.Size = new System.Drawing.Size(240, 256);
			this.trvAuswahl.Sorted = true;
			this.trvAuswahl.TabIndex = 19;
			this.trvAuswahl.TabStop = false;
			this.trvAuswahl.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trvAuswahl_AfterCheck);
			// 
			// grpKonfiguratorAllg
			// 
			this.grpKonfiguratorAllg.Controls.Add(this.laBearbeiter);
			this.grpKonfiguratorAllg.Controls.Add(this.tbBearbeiter);
			this.grpKonfiguratorAllg.Controls.Add(this.laBemerkung);
			this.grpKonfiguratorAllg.Controls.Add(this.laDatum);
			this.grpKonfiguratorAllg.Controls.Add(this.laExportName);
			this.grpKonfiguratorAllg.Controls.Add(this.tbDatum);
			this.grpKonfiguratorAllg.Controls.Add(this.tbName);
			this.grpKonfiguratorAllg.Controls.Add(this.riBeschreibung);
			this.grpKonfiguratorAllg.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpKonfiguratorAllg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.grpKonfiguratorAllg.Location = new System.Drawing.Point(0, 0);
			this.grpKonfiguratorAllg.Name = "grpKonfiguratorAllg";
			this.grpKonfiguratorAllg.Size = new System.Drawing.Size(556, 184);
			this.grpKonfiguratorAllg.TabIndex = 48;
			this.grpKonfiguratorAllg.TabStop = false;
			this.grpKonfiguratorAllg.Text = "Allgemein";
			// 
			// laBearbeiter
			// 
			this.laBearbeiter.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.laBearbeiter.Location = new System.Drawing.Point(412, 64);
			this.laBearbeiter.Name = "laBearbeiter";
			this.laBearbeiter.Size = new System.Drawing.Size(64, 24);
			this.laBearbeiter.TabIndex = 23;
			this.laBearbeiter.Text = "Bearbeiter";
			this.laBearbeiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBearbeiter
			// 
			this.tbBearbeiter.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.tbBearbeiter.BackColor = System.Drawing.Color.Beige;
			this.tbBearbeiter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbBearbeiter.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeiter.Location = new System.Drawing.Point(484, 64);
			this.tbBearbeiter.Name = "tbBearbeiter";
			this.tbBearbeiter.Protected = true;
			this.tbBearbeiter.ReadOnly = true;
			this.tbBearbeiter.Size = new System.Drawing.Size(64, 20);
			this.tbBearbeiter.TabIndex = 22;
			this.tbBearbeiter.TabStop = false;
			this.tbBearbeiter.Text = "";
			// 
			// laBemerkung
			// 
			this.laBemerkung.Location = new System.Drawing.Point(8, 72);
			this.laBemerkung.Name = "laBemerkung";
			this.laBemerkung.Size = new System.Drawing.Size(88, 24);
			this.laBemerkung.TabIndex = 21;
			this.laBemerkung.Text = "Bemerkungen";
			this.laBemerkung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laDatum
			// 
			this.laDatum.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.laDatum.Location = new System.Drawing.Point(412, 32);
			this.laDatum.Name = "laDatum";
			this.laDatum.Size = new System.Drawing.Size(48, 24);
			this.laDatum.TabIndex = 19;
			this.laDatum.Text = "Datum";
			this.laDatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laExportName
			// 
			this.laExportName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laExportName.Location = new System.Drawing.Point(8, 32);
			this.laExportName.Name = "laExportName";
			this.laExportName.Size = new System.Drawing.Size(48, 24);
			this.laExportName.TabIndex = 18;
			this.laExportName.Text = "Name";
			this.laExportName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbDatum
			// 
			this.tbDatum.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.tbDatum.BackColor = System.Drawing.Color.Beige;
			this.tbDatum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbDatum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDatum.Location = new System.Drawing.Point(484, 32);
			this.tbDatum.Name = "tbDatum";
			this.tbDatum.Protected = true;
			this.tbDatum.ReadOnly = true;
			this.tbDatum.Size = new System.Drawing.Size(64, 20);
			this.tbDatum.TabIndex = 14;
			this.tbDatum.TabStop = false;
			this.tbDatum.Text = "";
			// 
			// tbName
			// 
			this.tbName.BackColor = System.Drawing.Color.Beige;
			this.tbName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbName.Location = new System.Drawing.Point(56, 32);
			this.tbName.Name = "tbName";
			this.tbName.Protected = true;
			this.tbName.ReadOnly = true;
			this.tbName.Size = new System.Drawing.Size(264, 20);
			this.tbName.TabIndex = 15;
			this.tbName.TabStop = false;
			this.tbName.Text = "";
			// 
			// riBeschreibung
			// 
			this.riBeschreibung.AcceptsTab = true;
			this.riBeschreibung.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.riBeschreibung.BackColor = System.Drawing.Color.Beige;
			this.riBeschreibung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.riBeschreibung.HideSelection = false;
			this.riBeschreibung.Location = new System.Drawing.Point(8, 96);
			this.riBeschreibung.Name = "riBeschreibung";
			this.riBeschreibung.Protected = true;
			this.riBeschreibung.ReadOnly = true;
			this.riBeschreibung.Size = new System.Drawing.Size(544, 80);
			this.riBeschreibung.TabIndex = 16;
			this.riBeschreibung.Text = "";
			// 
			// cntMenu1
			// 
			this.cntMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.buXPortDaten,
																					  this.buXPortSchema});
			// 
			// buXPortDaten
			// 
			this.buXPortDaten.Index = 0;
			this.buXPortDaten.Text = "Daten";
			this.buXPortDaten.Click += new System.EventHandler(this.buXPortDaten_Click);
			// 
			// buXPortSchema
			// 
			this.buXPortSchema.Index = 1;
			this.buXPortSchema.Text = "Struktur";
			this.buXPortSchema.Click += new System.EventHandler(this.buXPortSchema_Click);
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.ucSuchPanel.Extended = true;
			this.ucSuchPanel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucSuchPanel.IsExport = true;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 56);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.Size = new System.Drawing.Size(432, 587);
			this.ucSuchPanel.TabIndex = 46;
			// 
			// XMLExportFormular
			// 
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.PageTabList;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1004, 688);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.tcXMLExport);
			this.Name = "XMLExportFormular";
			this.Text = "XML - Export";
			this.Controls.SetChildIndex(this.tcXMLExport, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tcXMLExport.ResumeLayout(false);
			this.tabXMLExport.ResumeLayout(false);
			this.grpZuordnung.ResumeLayout(false);
			this.grpKonfiguratorAllg.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// The form has no record of its own for the base class, so it returns null.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get
			{
				return null;
			}
		}
		private void trvGewählt_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Only propagates downward. Unlike trvAuswahl_AfterCheck, it never changes a parent's
			// state.
			if (e.Action != TreeViewAction.Unknown) 
			{
				if(e.Node.Nodes.Count > 0) 
				{
					
					this.CheckAllChildNodes(e.Node, e.Node.Checked);
				}
			}
		}

		private void ucSuchPanel_Load(object sender, System.EventArgs e)
		{

		}
	}
}
