/*
 * Shows a technology as an editable tree of work steps. Below each step it can show materials,
 * subassemblies, resources, resource-pool members and outside services, and the domain object
 * behind each row sits in the row's Tag. Rows start with one empty child row so they can be
 * expanded; each BeforeExpand clears the children and UnterpositionAnfügen rebuilds them from the
 * Tag, so expanding always shows current data. Root positions are numbered in steps of ten (10,
 * 20, 30) and child rows get dash paths such as "20-10". NewPosNumber and NeuNummerieren rewrite
 * these numbers after every insert, move or delete, and TechnologieListViewComparer sorts by them.
 * Context menus and configurable keys do no editing themselves: they raise the ListViewEdit events
 * for the hosting form. Moving a root position by drag and drop or by keys first asks for
 * confirmation if it would cross a condition between positions.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using WindowsControlLibrary.SpecialControls.Einheiten;
using DatabaseLibrary.Misc;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BugReporterDialoge;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;

using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.SpecialControls;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Pool;
using PPS.Ressourcen.Werkzeug;
using PPS.Enumerations;
using PPS.Einrichtung;
using WaWi.Artikel.Artikelstamm;

namespace PPS.Planung.Technologien.Controls 
{
	/// <summary>
	/// The type of object stored in each row's Tag decides that row's icon, colour, context-menu
	/// entries and which children appear when it is expanded.
	/// </summary>
	[DesignerCategory("Form")]
	public class TechnologieTreeView : EditablePPSComponentTreeView 
	{
        /// <summary>
        /// Indexes into TechImageList, so each value must match the image order in the resource
        /// stream; IconZuornung picks one of them for every row.
        /// </summary>
        public const int ICON_ARBEITSGANG_EIGEN = 0; 
        public const int ICON_ARBEITSGANG_FREMD = 1; 
        public const int ICON_ARBEITSGANG_EIGEN_FREMD = 2; 
        public const int ICON_TECHNOLOGIE_BEZUG_AUF_AG = 3; 
        public const int ICON_TECHNOLOGIE_BEZUG_AUF_TECH = 4; 
        public const int ICON_MATERIAL_BEZUG_AUF_AG = 5; 
        public const int ICON_MATERIAL_BEZUG_AUF_TECH = 6; 
        public const int ICON_RESSOURCEN = 7; 
		public const int ICON_TEXTZEILE = 8;
		public const int ICON_MEILENSTEIN = 9;
        public const int ICON_RESSOURCENGESPERRT = 10;
        public const int ICON_FREMD_LEISTUNG = 11;
        
        /// <summary>
        /// Set as SmallImageList in the constructor, so the ImageIndex values chosen by
        /// IconZuornung refer to this list.
        /// </summary>
        private System.Windows.Forms.ImageList TechImageList;
        private IContainer components;
		/// <summary>
		/// First column; MarkItemAsOptional writes the "optional" marker into it, so it carries no
		/// data of its own.
		/// </summary>
		public ColumnHeader chEmpty;
		/// <summary>
		/// Holds the position text ("20" or "20-10") that the comparer, GetMaxPosNumber,
		/// GetMaxSubPosNumber and both renumbering methods read back.
		/// </summary>
		public ColumnHeader chPosition;
		public ColumnHeader chTyp;
		public ColumnHeader chKalkSperre;
		public ColumnHeader chBezeichnung;
		public ColumnHeader chFixeKosten;
		public ColumnHeader chMengeFix;
		public ColumnHeader chMengeVar;
		public ColumnHeader chUebergangszeit;
		public ColumnHeader chWartezeit;
		public ColumnHeader chTA;
		public ColumnHeader chTSLohn;
		public ColumnHeader chTSMaschine;
		public ColumnHeader chNummer;
		private ColumnHeader chBauform;
		private ColumnHeader chZeichNr;
		private ColumnHeader chBaugruppe;
		private ColumnHeader chBezeichnung2;
		private ColumnHeader chVersion;
		private ColumnHeader chWerkbereich;
		/// <summary>
		/// A single font object shared by every optional row; Dispose releases it together with the
		/// designer components.
		/// </summary>
		private readonly System.Drawing.Font optionalFont = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);

        #region Events

		/// <summary>
		/// ReihenfolgeGeändert is raised by NewPosNumber and NeuNummerieren with a null position,
		/// so subscribers only learn that the order changed, not which row moved.
		/// </summary>
		public delegate void PosReihenfolgeGeändertEventHandler(object sender, PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition pos);
        /// <summary>
        /// These are raised only when a handler is attached, and the menus add an entry only for
        /// events that have a subscriber. The edit-style events receive the first selected row;
        /// ItemHinzufügen receives empty arguments.
        /// </summary>
        public event ListViewEditEventHandler ItemLöschen;
        public event ListViewEditEventHandler ItemHinzufügen;
        public event ListViewEditEventHandler ItemBearbeiten;
        public event ListViewEditEventHandler ItemPosBearbeiten;
        public event ListViewEditEventHandler ItemPosBearbeitenStamm;
        public event ListViewEditEventHandler ItemPosBaugruppeSynchronisieren;
        public event ListViewEditEventHandler ItemPosKopieren;
		public event PosReihenfolgeGeändertEventHandler ReihenfolgeGeändert;
        #endregion Events

		#region MenuItems

		/// <summary>
		/// menuNeu, menuLöschen and the numbering and collapse entries are built once in Initialize
		/// and reused on every menu opening.
		/// </summary>
		MenuItem menuNeu, menuLöschen;
		/// <summary>
		/// menuBearbeiten, menuPosbearbeiten, menuPoskopieren and the master-technology entries are
		/// created again each time a menu opens, but the fields keep the last instance between
		/// openings.
		/// </summary>
		MenuItem menuBearbeiten, menuPosbearbeiten, menuPosbearbeitenStamm, menuPoskopieren;
		MenuItem menuPosBaugruppeSynchronisieren;
		MenuItem menuNeuNum, menuZuklappen, menuAufklappen2, menuAufklappen3;

		#endregion MenuItems

		#region Member-Variables + Properties

		/// <summary>
		/// Loaded on first access and cached; SetColor reads the row colours for each kind of item
		/// from it.
		/// </summary>
		public PPSEinrichtung AktEinrichtung
		{
			get
			{
				if (aktEinrichtung == null)
				{
					aktEinrichtung = PPSEinrichtung.GetEinrichtung();
				}
				return aktEinrichtung;
			}
		}

		/// <summary>
		/// Cached the same way as AktEinrichtung; the constructor and SubItemsFüllen call
		/// ZephirEinrichtung.GetEinrichtung directly instead.
		/// </summary>
		public ZephirEinrichtung ZEinrichtung
		{
			get
			{
				if (zEinrichtung == null)
				{
					zEinrichtung = ZephirEinrichtung.GetEinrichtung();
				}
				return zEinrichtung;
			}
		}

		private PPSEinrichtung aktEinrichtung;
		private ZephirEinrichtung zEinrichtung;

		/// <summary>
		/// One menu instance is cleared and refilled on every right click or Apps key, so its
		/// entries always reflect the row that was clicked.
		/// </summary>
		private ContextMenu contextMenuWork; 

		/// <summary>
		/// Created empty in Initialize; both menu builders return without showing a menu for rows
		/// that IsInNotEditableNodes reports.
		/// </summary>
		private ArrayList notEditableNodes;

		/// <summary>
		/// Set true in Initialize and changed through AllowNeuItem.
		/// </summary>
		bool neuItemActivated;

		/// <summary>
		/// Set by the first PositionAnfügen overload. NewPosNumber looks up root positions in its
		/// Positioncollection; while it is null, NewPosNumber changes no numbers.
		/// </summary>
		private Technologie aktTechnologie;
		/// <summary>
		/// Blue "Neu" row whose Tag is NeuItemTag; handlers compare a row's Tag with NeuItemTag to
		/// treat it as "create new" rather than as a position.
		/// </summary>
		public readonly TreeListViewItem NeuItem = new TreeListViewItem(Sprachtools.Translate("Neu"));

		// anzahl zeitstellen verteilen
		private int zeitNKS = 4;

        /// <summary>
        /// ReadOnly disables, but does not hide, the entries of the context menu; AllowMoveItem
        /// gates drag and drop and MoveItem.
        /// </summary>
        public bool ReadOnly;
		public bool AllowMoveItem;

		/// <summary>
		/// Recorded on every item drag, even when AllowMoveItem is false.
		/// </summary>
		private TreeListViewItem lastDraggedItem;
		#endregion Member-Variables + Properties

		/// <summary>
		/// The number of decimals for times is read before Initialize, so every row built
		/// afterwards formats its times with it.
		/// </summary>
		public TechnologieTreeView() 
		{
			// Replaces the default of 4. With 4, the format "n4" shows a time of 1.5 with four
			// decimals.
			zeitNKS = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().ZeitangabenNKS;
			Initialize();
			this.SmallImageList = TechImageList;
			this.FullRowSelect = true;
            
            // Without a logged-in user, the control returns before BeforeExpand is wired, so rows
            // are not filled when expanded and CollapseOnDblClick keeps its default.
            if(User.Current == null) return;
                
			// This handler rebuilds a row's children on every expand; without it, rows would only
			// ever show their empty child row.
			this.BeforeExpand += new TreeListViewCancelEventHandler(TechnologieTreeView_BeforeExpand);

            // A double click must not collapse the row, because OnDoubleClick routes it to
            // OnItemActivate, which starts new or edit.
            this.CollapseOnDblClick = false;
		}

		/// <summary>
		/// Must run after InitializeComponent, because the column Index values used below exist
		/// only once the columns have been added.
		/// </summary>
		private void Initialize()
		{
			this.InitializeComponent();
			
			//Für das Anlegen eiens Kontextmenüs auf einer Basistreeview muss zunächst einmal
			// an der aufrufenden Treeview der Kontextmenü auf null gesetzt werden.
			this.ContextMenu = null;
			this.notEditableNodes = new System.Collections.ArrayList();
			contextMenuWork = new System.Windows.Forms.ContextMenu();
			// The text after the tab is shown right-aligned in the menu as the shortcut hint.
			menuNeu = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Neu\tF7"), new System.EventHandler(OnNeu));
			menuLöschen = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Löschen\tEntf"), new System.EventHandler(OnLöschen));

			menuNeuNum = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Neu nummerieren"), new System.EventHandler(OnPosNum));
			menuZuklappen = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Alle zuklappen"), new System.EventHandler(OnCollapseAll));
			menuAufklappen2 = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Alle aufklappen"), new System.EventHandler(OnExpandAll2));
			menuAufklappen3 = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Ebene aufklappen"), new System.EventHandler(OnExpandAll3));

			// Built-in sorting is switched off; order comes only from ItemsSortieren and the
			// overridden SortBy, which sort by position number.
			this.IsSortable = false;
			
			//Neues TreeView Item
			neuItemActivated = true;
            NeuItem.ForeColor = System.Drawing.Color.Blue;
			// Handlers recognise the "Neu" row through this Tag, not through the row reference.
			NeuItem.Tag = NeuItemTag;

			// Sized for the 20 columns added in InitializeComponent. Each slot is addressed by
			// ColumnHeader.Index, which follows the AddRange order rather than the field order;
			// for example chPosition.Index is 2 because chTyp was added second.
			WindowsControlLibrary.ZephirColumnTypes[] columns = new WindowsControlLibrary.ZephirColumnTypes[20];
			columns[this.chEmpty.Index] = WindowsControlLibrary.ZephirColumnTypes.Empty;
		    columns[this.chTyp.Index] = WindowsControlLibrary.ZephirColumnTypes.Empty;
		    columns[this.chPosition.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
			columns[this.chKalkSperre.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            columns[this.chNummer.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
			columns[this.chBezeichnung.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
			columns[this.chBezeichnung2.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
			columns[this.chBauform.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
			// The quantity, cost and time columns are typed as numbers; the text columns and the
			// marker columns stay as strings or empty.
			columns[this.chMengeVar.Index] = WindowsControlLibrary.ZephirColumnTypes.DoubleEinzelpreis;
			columns[this.chMengeFix.Index] = WindowsControlLibrary.ZephirColumnTypes.DoubleEinzelpreis;
			columns[this.chFixeKosten.Index] = WindowsControlLibrary.ZephirColumnTypes.DoubleEinzelpreis;
			columns[this.chTA.Index] = WindowsControlLibrary.ZephirColumnTypes.DoubleEinzelpreis;
			columns[this.chTSLohn.Index] = WindowsControlLibrary.ZephirColumnTypes.DoubleEinzelpreis;
			columns[this.chTSMaschine.Index] = WindowsControlLibrary.ZephirColumnTypes.DoubleEinzelpreis;
			columns[this.chWartezeit.Index] = WindowsControlLibrary.ZephirColumnTypes.DoubleEinzelpreis;
			columns[this.chUebergangszeit.Index] = WindowsControlLibrary.ZephirColumnTypes.DoubleEinzelpreis;
			columns[this.chZeichNr.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
			columns[this.chVersion.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
			columns[this.chBaugruppe.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
			columns[this.chWerkbereich.Index] = WindowsControlLibrary.ZephirColumnTypes.String;

			this.SetColumnTypes(columns);
		}

		/// <summary>
		/// Disabling removes the "Neu" row at once; enabling does not add it back, which only Empty
		/// does.
		/// </summary>
		private void AllowNeuItem(bool allow)
		{
			neuItemActivated = allow;
			if (!allow) this.Items.Remove(NeuItem);
		}

		/// <summary>
		/// Filled by AufgeklappteItemsMerken and read by GemerkteItemsWiederAufklappen through
		/// List.Contains, which relies on the overridden Equals.
		/// </summary>
		private System.Collections.Generic.List<TechnologieTreeViewItemAufgeklapptMerker> AufklappMerker = new List<TechnologieTreeViewItemAufgeklapptMerker>();

		/// <summary>
		/// Call this before the tree is rebuilt and GemerkteItemsWiederAufklappen after it is
		/// refilled; Clear drops the keys from any earlier call.
		/// </summary>
		public void AufgeklappteItemsMerken()
		{
			AufklappMerker.Clear();

			foreach (TreeListViewItem tlvi in this.Items)
			{
				AufgeklappteItemsMerken(tlvi, null);
			}
		}

		/// <summary>
		/// Descends only into expanded rows whose Tag is a known type, so each stored key describes
		/// a chain of expanded ancestors.
		/// </summary>
		private void AufgeklappteItemsMerken(TreeListViewItem tlvi, TechnologieTreeViewItemAufgeklapptMerker parentmerker)
		{
			if (tlvi == null) return;

			TechnologieTreeViewItemAufgeklapptMerker merker = null;
			if (tlvi.IsExpanded)
			{
				if (tlvi.Tag is PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition)
				{
					PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition techpos = (PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition)tlvi.Tag;
					// Key made of the position ID, the parent's key and the runtime type. For
					// example, position 5 inside technology 3 is stored as (5, key of 3,
					// TechnologiePosition).
					merker = new TechnologieTreeViewItemAufgeklapptMerker(techpos.ID, parentmerker, techpos.GetType());						
				}
				else
					if (tlvi.Tag is PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition)
					{
						PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition bgpos = (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition)tlvi.Tag;
						// Subassembly rows are keyed by their material assignment ID instead of a
						// position ID.
						merker = new TechnologieTreeViewItemAufgeklapptMerker(bgpos.MatZuOrdnungID, parentmerker, bgpos.GetType());
					}
					else
						if (tlvi.Tag is PPS.Planung.Technologien.Technologie)
						{
							PPS.Planung.Technologien.Technologie tech = (PPS.Planung.Technologien.Technologie)tlvi.Tag;
							merker = new TechnologieTreeViewItemAufgeklapptMerker(tech.ID, parentmerker, tech.GetType());
						}
			}
			// Collapsed rows and rows of other types end the branch, so their children are never
			// recorded.
			if (merker == null) return;
			AufklappMerker.Add(merker);
			foreach (TreeListViewItem subtlvi in tlvi.Items)
			{
				AufgeklappteItemsMerken(subtlvi, merker);
			}
		}

		/// <summary>
		/// Walks the new root rows and expands those whose key chain was recorded earlier.
		/// </summary>
		public void GemerkteItemsWiederAufklappen()
		{
			foreach (TreeListViewItem tlvi in this.Items)
			{
				GemerkteItemsWiederAufklappen(tlvi, null);
			}
		}

		/// <summary>
		/// Builds the same key for every row whether or not it is expanded, so it can be compared
		/// with the stored keys.
		/// </summary>
		private void GemerkteItemsWiederAufklappen(TreeListViewItem tlvi, TechnologieTreeViewItemAufgeklapptMerker parentmerker)
		{
			if (tlvi == null) return;

			TechnologieTreeViewItemAufgeklapptMerker merker = null;
			if (tlvi.Tag is PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition)
			{
				PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition techpos = (PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition)tlvi.Tag;
				merker = new TechnologieTreeViewItemAufgeklapptMerker(techpos.ID, parentmerker, techpos.GetType());						
				// Contains compares ID, type and the whole parent chain, so position 5 reopens
				// only when it again sits under the same ancestors. Expand fires BeforeExpand,
				// which loads the children that the loop below then visits.
				if (AufklappMerker.Contains(merker))
				{
					// diese Position war aufgeklappt -> klappen wir wieder auf
					tlvi.Expand();
				}
			}
			else
				if (tlvi.Tag is PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition)
			{
				PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition bgpos = (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition)tlvi.Tag;
				merker = new TechnologieTreeViewItemAufgeklapptMerker(bgpos.MatZuOrdnungID, parentmerker, bgpos.GetType());
				if (AufklappMerker.Contains(merker))
				{
					// diese Position war aufgeklappt -> klappen wir wieder auf
					tlvi.Expand();
				}
			}
			else
				if (tlvi.Tag is PPS.Planung.Technologien.Technologie)
			{
				PPS.Planung.Technologien.Technologie tech = (PPS.Planung.Technologien.Technologie)tlvi.Tag;
				merker = new TechnologieTreeViewItemAufgeklapptMerker(tech.ID, parentmerker, tech.GetType());
				if (AufklappMerker.Contains(merker))
				{
					// diese Position war aufgeklappt -> klappen wir wieder auf
					tlvi.Expand();
				}
			}
			// Rows of unknown type, including empty child rows with a null Tag, stop the
			// recursion.
			if (merker == null) return;

			// For a row that stays collapsed, only its empty child row is visited, and that child
			// returns at once.
			foreach (TreeListViewItem subtlvi in tlvi.Items)
			{
				GemerkteItemsWiederAufklappen(subtlvi, merker);
			}
		}

		/// <summary>
		/// Value key for one expanded row: the Tag's ID, its runtime type and the key of its parent
		/// row, so equal keys mean the same path through the tree.
		/// </summary>
		internal class TechnologieTreeViewItemAufgeklapptMerker
		{

			private int tagid;
			private TechnologieTreeViewItemAufgeklapptMerker parentmerker;
			private Type tagTyp;

			internal TechnologieTreeViewItemAufgeklapptMerker(int id, TechnologieTreeViewItemAufgeklapptMerker parentMerker, Type typ)
			{
				this.tagid = id;
				this.parentmerker = parentMerker;
				this.tagTyp = typ;
			}

			/// <summary>
			/// Equality is structural; the parent comparison uses the overloaded != operator and so
			/// recurses up the whole chain.
			/// </summary>
			public override bool Equals(object obj)
			{
				if (obj == null) return false;
				if (!(obj is TechnologieTreeViewItemAufgeklapptMerker)) return false;

				TechnologieTreeViewItemAufgeklapptMerker op2 = (TechnologieTreeViewItemAufgeklapptMerker)obj;
				if (this.TagID != op2.TagID) return false;
				// Two top-level keys both have a null parent, which compares as equal here.
				if (this.ParentTagMerker != op2.ParentTagMerker) return false;
				if (this.TagTyp != op2.TagTyp) return false;

				return true;
			}

			public override int GetHashCode() // <== override is required because we defined operator==
			{
				return base.GetHashCode();
			}

			/// <summary>
			/// ReferenceEquals covers the case where both sides are null; the casts to object keep
			/// the null test from calling this operator again.
			/// </summary>
			public static bool operator ==(TechnologieTreeViewItemAufgeklapptMerker op1, TechnologieTreeViewItemAufgeklapptMerker op2)
			{
				if (System.Object.ReferenceEquals(op1, op2)) return true;
				if ((System.Object)op1 == null || (System.Object)op2 == null) return false;
				if (op1.TagID != op2.TagID) return false;
				if (op1.ParentTagMerker != op2.ParentTagMerker) return false;
				if (op1.TagTyp != op2.TagTyp) return false;
				return true;
			}

			/// <summary>
			/// Defined through == so that both operators always agree.
			/// </summary>
			public static bool operator !=(TechnologieTreeViewItemAufgeklapptMerker op1, TechnologieTreeViewItemAufgeklapptMerker op2)
			{
				return !(op1 == op2);
			}


			private int TagID
			{
				get
				{
					return tagid;
				}
			}

			private TechnologieTreeViewItemAufgeklapptMerker ParentTagMerker
			{
				get
				{
					return parentmerker;
				}
			}

			private Type TagTyp
			{
				get
				{
					return tagTyp;
				}
			}

		}

		/// <summary>
		/// NeuItem is added again only when it is enabled and the tree is not protected.
		/// </summary>
		public override void Empty()
		{
			// Clears every row, including any expanded children, before the "Neu" row may be added
			// back.
			this.Items.Clear();
			if (NeuItemActivated && !this.Protected)
				this.Items.Add(NeuItem);
		}

		/// <summary>
		/// Protecting removes NeuItem at once; unprotecting adds it only on the next Empty.
		/// </summary>
		public override bool Protected
		{
			get { return base.Protected; }
			set
			{
				// The base state is set first; protecting then also takes away the "Neu" row so
				// nothing can be created.
				base.Protected = value;
				if (value) this.Items.Remove(NeuItem);
			}
		}

		#region Events

		/// <summary>
		/// Any selected row leads to OnItemActivate, which decides between creating and editing.
		/// </summary>
		protected override void OnDoubleClick(EventArgs e)
		{
			if (this.SelectedItems.Count > 0)
			{
				if (this.SelectedItems[0] == this.NeuItem || this.SelectedItems[0] != null)
					this.OnItemActivate(new EventArgs());
			}
		}

		/// <summary>
		/// Ignores the column and direction it is given and always sorts the root rows by position
		/// number ascending.
		/// </summary>
		public override void SortBy(int column, bool ascend)
		{
			ItemsSortieren(null);
		}

		/// <summary>
		/// Scans only the root rows and removes the first whose Tag equals the object; it returns
		/// right after removal, so the enumeration does not continue, and no match changes nothing.
		/// </summary>
		public void RemoveItemByTag(object o)
		{
			foreach (TreeListViewItem lvi in this.Items)
			{
				if (lvi.Tag != null)
				{
					if (lvi.Tag.Equals(o))
					{
						this.Items.Remove(lvi);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Removes the first root row whose LastChildIndexInListView equals the given index; rows
		/// without a Tag are skipped.
		/// </summary>
		public void RemoveItemByIndex(int index)
		{
			foreach (TreeListViewItem tlvi in this.Items)
			{
				if (tlvi.Tag != null)
				{
					if (tlvi.LastChildIndexInListView == index)
					{
						this.Items.Remove(tlvi);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Passes no row, so the subscriber decides where the new position goes.
		/// </summary>
		private void OnNeu(object sender, EventArgs e)
		{
			if (ItemHinzufügen != null)
			{
				ListViewEditEventArgs args = new ListViewEditEventArgs();
				ItemHinzufügen(this, args);
			}
		}

		private void OnCollapseAll(object sender, EventArgs e)
		{
			base.CollapseAll();
		}

		private void OnExpandAll(object sender, EventArgs e)
		{
			this.Visible = false;
			for (int i = 0; i < this.Items.Count; i++)
			{
				this.Items[i].Expand();
			}
			this.Visible = true;
		}

		/// <summary>
		/// The control is hidden while each root row expands fully; each expand goes through
		/// BeforeExpand and rebuilds that level's children.
		/// </summary>
		private void OnExpandAll2(object sender, EventArgs e)
		{
			this.Visible = false;
			for (int i = 0; i < this.Items.Count; i++)
			{
				this.Items[i].ExpandAll();
			}
			this.Visible = true;
		}

		/// <summary>
		/// The level of the selected row sets the depth: every root row is expanded down to that
		/// level. Nothing happens without a selection.
		/// </summary>
		private void OnExpandAll3(object sender, EventArgs e)
		{
			if (this.SelectedItems.Count == 0) return;
			TreeListViewItem tlvi = this.SelectedItems[0];

			this.Visible = false;
			for (int i = 0; i < this.Items.Count; i++)
			{
				this.Items[i].ExpandAllTillLevel(tlvi.Level);
			}
			this.Visible = true;
		}

		/// <summary>
		/// After the subscriber deletes, the root rows are renumbered and the tree collapsed, so
		/// children get fresh dash numbers on their next expand.
		/// </summary>
		private void OnLöschen(object sender, EventArgs e)
		{
			if (ItemLöschen != null)
			{
				ListViewEditEventArgs args = new ListViewEditEventArgs(this.SelectedItems[0]);
				ItemLöschen(this, args);
				this.NeuNummerieren();
				this.CollapseAll();
			}
		}

		/// <summary>
		/// Does nothing without a selection and acts on the first selected row.
		/// </summary>
		private void OnBearbeiten(object sender, EventArgs e)
		{
			if (ItemBearbeiten != null)
			{
				if (this.SelectedItems.Count == 0) return;
				ListViewEditEventArgs args = new ListViewEditEventArgs(this.SelectedItems[0]);
				ItemBearbeiten(this, args);
			}
		}

		/// <summary>
		/// Raises the master-technology edit for the selected row; the menu offers this only for
		/// technology rows.
		/// </summary>
		private void OnPosBearbeitenStamm(object sender, EventArgs e)
		{
			if (ItemPosBearbeitenStamm != null)
			{
				if (this.SelectedItems.Count == 0) return;
				ListViewEditEventArgs args = new ListViewEditEventArgs(this.SelectedItems[0]);
				// Stammtechnologie bearbeiten aufrufen
				ItemPosBearbeitenStamm(this, args);
			}
		}

		/// <summary>
		/// Offered only for technology rows; the subscriber aligns the copied subassembly with its
		/// master technology.
		/// </summary>
		private void OnPosBaugruppeSynchronisieren(object sender, EventArgs e)
		{
			if (ItemPosBaugruppeSynchronisieren != null)
			{
				if (this.SelectedItems.Count == 0) return;
				ListViewEditEventArgs args = new ListViewEditEventArgs(this.SelectedItems[0]);
				// Baugruppe mit Stammtechnologie synchronisieren aufrufen
				ItemPosBaugruppeSynchronisieren(this, args);
			}
		}

		/// <summary>
		/// Also reached through OnItemActivate on a double click or Enter on any row other than
		/// "Neu".
		/// </summary>
		private void OnPosBearbeiten(object sender, EventArgs e)
		{
			if (ItemPosBearbeiten != null)
			{
				if (this.SelectedItems.Count == 0) return;
				ListViewEditEventArgs args = new ListViewEditEventArgs(this.SelectedItems[0]);
				ItemPosBearbeiten(this, args);
			}
		}

		/// <summary>
		/// Reached from the menu or from the copy key in ProcessCmdKey; the menu enables it only
		/// when exactly one work step is selected.
		/// </summary>
		private void OnPosKopieren(object sender, EventArgs e)
		{
			if (ItemPosKopieren != null)
			{
				if (this.SelectedItems.Count == 0) return;
				ListViewEditEventArgs args = new ListViewEditEventArgs(this.SelectedItems[0]);
				ItemPosKopieren(this, args);
			}
		}

		/// <summary>
		/// Menu entry "Neu nummerieren"; renumbers the root positions and stores the new numbers.
		/// </summary>
		private void OnPosNum(object sender, EventArgs e)
		{
			NeuNummerieren();
		}

		/// <summary>
		/// Moves the selection up by one visible page, counted in rows from the client height and
		/// the height of the first row.
		/// </summary>
		public override void PageUp()
		{
			// nie etwas machen wenn kein einziger Eintrag vorhanden ist
			if (this.Items.Count < 1) return;

			// nicht unterstützt oder keiner ausgewählt -> erster Eintrag selektieren
			if (this.SelectedItems.Count == 0)
			{
				this.Items[0].Selected = true;
				this.Items[0].Focused = true;
				return;
			}
			
			// The index before moving; it is used below to scroll the new row into view.
			int oldSelected = this.SelectedIndices[0]; // index des alten gewählten items			
			TreeListViewItem startTreeListViewItem = this.SelectedItems[0]; // Item des gerade gewählten items
			int evi; // Anzahl sichtbarer EinträgeTLI
			int vi; // Wie viele Plätzer nach oben?

			// alle Items Un-Selektieren		
			for (int i = this.SelectedItems.Count - 1; i >= 0; i--)
			{
				this.SelectedItems[i].Selected = false;
			}

			// alle nicht versteckte Listeneinträge ausmachen
			evi = (this.ClientSize.Height / (this.Items[0].Bounds.Height == 0 ? 1 : this.Items[0].Bounds.Height));

			// Um ein höher wandern, weil ja ein Feld weitergeklappt wurde
			if (evi > 1) evi--;

			// nach oben gehen wir um diese Anzahl...
			vi = 0;
			// Steps up through visible rows, expanded children included, and stops early at the
			// top. For example, 300 pixels of height and 20-pixel rows give 15 rows, one less is
			// 14 steps.
			while (vi < evi)
			{
				if (startTreeListViewItem.PrevVisibleItem != null)
				{
					startTreeListViewItem = startTreeListViewItem.PrevVisibleItem;
					vi++;
				}
				else break;
			}

			// das neue Element Selektieren			
			startTreeListViewItem.Selected = true;
			startTreeListViewItem.Focused = true;

			// neu Angezeigtes Element springt um den Platz nach oben
			if (oldSelected < vi)
			{
				// With oldSelected 3 and vi 5 this scrolls to the top; otherwise to the old index
				// minus the steps taken.
				this.EnsureVisible(0);
			}
			else 
			{
				this.EnsureVisible(oldSelected - vi);	
			}

			// Repaints at once so the moved selection shows without waiting for the message loop.
			this.Update();
		}

		/// <summary>
		/// Mirror of PageUp: it walks NextVisibleItem up to one page minus one row and then scrolls
		/// to the old index plus the steps taken.
		/// </summary>
		public override void PageDown()
		{
			// nie etwas machen wenn kein einziger Eintrag vorhanden ist
			if (this.Items.Count < 1) return;

			// nicht unterstützt oder keiner ausgewählt -> erster Eintrag selektieren
			if (this.SelectedItems.Count == 0)
			{
				this.Items[0].Selected = true;
				this.Items[0].Focused = true;
				return;
			}


			int oldSelected = this.SelectedIndices[0]; // index des alten gewählten items
			TreeListViewItem startTreeListViewItem = this.SelectedItems[0]; // Item des gerade gewählten items
			int evi; // Anzahl sichtbarer EinträgeTLI
			int vi; // Wie viele Plätze nach unten?

			// alle Items Un-Selektieren
			for (int i = this.SelectedItems.Count - 1; i >= 0; i--)
			{
				this.SelectedItems[i].Selected = false;
			}

			// alle nicht versteckte Listeneinträge ausmachen
			evi = (this.ClientSize.Height / (this.Items[0].Bounds.Height == 0 ? 1 : this.Items[0].Bounds.Height));


			// Um ein höher wandern, weil ja ein Feld weitergeklappt wurde
			if (evi > 1) evi--;

			// nach unten gehen wir um diese Anzahl...
			vi = 0;
			while (vi < evi)
			{
				if (startTreeListViewItem.NextVisibleItem != null)
				{
					startTreeListViewItem = startTreeListViewItem.NextVisibleItem;
					vi++;
				}
				else break;
			}

			// das neue Element Selektieren			
			startTreeListViewItem.Selected = true;
			startTreeListViewItem.Focused = true;

			// For example, old index 10 and 14 steps scroll row 24 into view.
			this.EnsureVisible(vi + oldSelected);			

			this.Update();
		}

		/// <summary>
		/// Builds the context menu on a right click in an unprotected tree. Subassembly rows get a
		/// short menu, other rows get a title line with the object's name plus edit entries, and
		/// empty space or the "Neu" row gets only "Neu". A shared tail of numbering and collapse
		/// entries follows.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
            // Labels chosen by the clicked row's Tag type; they fill the "{0} bearbeiten" entry
            // below.
            string kbhinzufügen = "", kbbearbeiten = "", kbbearbeitenstamm = "";

			// Recreated on every click, so the field always holds a fresh instance with the edit
			// handler attached.
			menuBearbeiten = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Bearbeiten\tF4"), new System.EventHandler(OnBearbeiten));

			TreeListViewItem tlvi = GetItemAt(e.X, e.Y);
			// The edit, copy, master-technology and delete entries appear only when the control
			// sits on a TechnologieEditForm; elsewhere they stay hidden.
			bool rightMousMenuAllowed = (this.FindForm() is PPS.Planung.Technologien.TechnologieEditForm) ? true : false;

			if (e.Button == System.Windows.Forms.MouseButtons.Right && this.Protected == false)
			{
				this.contextMenuWork.MenuItems.Clear();

				// In read-only mode these entries remain visible but disabled.
				if (menuLöschen != null) menuLöschen.Enabled = !ReadOnly;
				if (menuNeu != null) menuNeu.Enabled = !ReadOnly;
				if (menuNeuNum != null) menuNeuNum.Enabled = !ReadOnly;

				//Wir suchen einen TreeNode, wenn keiner angeklickt wird -> nix tun...
				if (IsInNotEditableNodes(tlvi))
				{
					// Returns before base.OnMouseUp, so protected rows get neither a menu nor base
					// mouse handling.
					return;
				}

				if (tlvi != null)
				{
					// Subassembly rows get a reduced menu and leave early, after calling the base
					// handler themselves.
					if (tlvi.Tag is PPS.Planung.Arbeitsgänge.EigenleistungBaugruppe || tlvi.Tag is BaugruppenPosition)
					{
						if (ItemHinzufügen != null) contextMenuWork.MenuItems.Add(menuNeu);
						// Editing is offered only when exactly one row is selected.
						if (ItemBearbeiten != null && this.SelectedIndices.Count == 1) contextMenuWork.MenuItems.Add(menuBearbeiten);
						if (ItemLöschen != null) contextMenuWork.MenuItems.Add(menuLöschen);
						contextMenuWork.MenuItems.Add("-");
						contextMenuWork.MenuItems.Add(menuNeuNum);
						contextMenuWork.MenuItems.Add(menuAufklappen2);
						contextMenuWork.MenuItems.Add(menuZuklappen);
						contextMenuWork.Show(this, new Point(e.X, e.Y));
						base.OnMouseUp(e);
						return;
					}
				}

				// The first menu line names the clicked object and has no handler, so clicking it
				// does nothing.
				if (tlvi != null && tlvi.Tag != NeuItemTag)
				{
					// kontextmenü
					if (tlvi.Tag is TechnologiePosition)
					{
                        contextMenuWork.MenuItems.Add(new MenuItem(((TechnologiePosition)tlvi.Tag).Arbeitsgang.Bezeichnung));
                        kbhinzufügen = Sprachtools.Translate("Arbeitsgang");
						kbbearbeiten = Sprachtools.Translate("Arbeitsgang");
						kbbearbeitenstamm = Sprachtools.Translate("Arbeitsgang in Stammtechnologie");
					}
					else if (tlvi.Tag is Technologie)
					{
                        contextMenuWork.MenuItems.Add(new MenuItem(((Technologie)tlvi.Tag).Bezeichnung));
						kbhinzufügen = Sprachtools.Translate("Baugruppe");
						kbbearbeiten = Sprachtools.Translate("Baugruppe (Kopie)");
						kbbearbeitenstamm = Sprachtools.Translate("Technologie");
					}
					else if (tlvi.Tag is Artikel)
					{
                        contextMenuWork.MenuItems.Add(new MenuItem(((Artikel)tlvi.Tag).Bezeichnung));
						kbhinzufügen = Sprachtools.Translate("Material");
						kbbearbeiten = Sprachtools.Translate("Material");
						kbbearbeitenstamm = Sprachtools.Translate("Material in Stammtechnologie");
					}
					else if (tlvi.Tag is EigenleistungRessourcen)
					{
                        contextMenuWork.MenuItems.Add(new MenuItem(((EigenleistungRessourcen)tlvi.Tag).Ressource.Bezeichnung));
						kbhinzufügen = Sprachtools.Translate("Ressource");
						kbbearbeiten = Sprachtools.Translate("Ressource");
						kbbearbeitenstamm = Sprachtools.Translate("Ressource in Stammtechnologie");
					}
					else if (tlvi.Tag is Maschine)
					{
                        contextMenuWork.MenuItems.Add(new MenuItem(((Maschine)tlvi.Tag).Bezeichnung));
						kbhinzufügen = Sprachtools.Translate("Maschine");
						kbbearbeiten = Sprachtools.Translate("Maschine");
						kbbearbeitenstamm = Sprachtools.Translate("Maschine in Stammtechnologie");
					}
					else if (tlvi.Tag is Arbeitskraft)
					{
                        contextMenuWork.MenuItems.Add(new MenuItem(((Arbeitskraft)tlvi.Tag).Bezeichnung));
						kbhinzufügen = Sprachtools.Translate("Arbeitskraft");
						kbbearbeiten = Sprachtools.Translate("Arbeitskraft");
						kbbearbeitenstamm = Sprachtools.Translate("Arbeitskraft in Stammtechnologie");
					}
					else if(tlvi.Tag is PPS.Planung.Technologien.PositionenUndCollections.FremdleistungTechPos)
					{
                        contextMenuWork.MenuItems.Add(new MenuItem(((PPS.Planung.Technologien.PositionenUndCollections.FremdleistungTechPos)tlvi.Tag).ArtikelBezeichnung));
						kbhinzufügen = Sprachtools.Translate("Fremdleistung");
						kbbearbeiten = Sprachtools.Translate("Fremdleistung");
						kbbearbeitenstamm = Sprachtools.Translate("Fremdleistung in Stammtechnologie");
					}
					// A separator follows only if a title line was added; Tag types not listed
					// above get neither.
					if (contextMenuWork.MenuItems.Count > 0) contextMenuWork.MenuItems.Add(new MenuItem("-"));
				}

				// A click on empty space (no row) or on the "Neu" row offers only creation.
				if (tlvi == null || tlvi.Tag == NeuItemTag)
				{
					if (ItemHinzufügen != null) contextMenuWork.MenuItems.Add(menuNeu);
				}
				else
				{					
					// Technology rows and rows deeper than level 1 use the "edit" label; the
					// others use the "add" label. For a technology this gives "Baugruppe (Kopie)
					// bearbeiten"; for the other types both labels are the same.
					menuPosbearbeiten = new System.Windows.Forms.MenuItem(Sprachtools.Translate("{0} bearbeiten\tF4", ((tlvi.Tag is Technologie || tlvi.Level > 1) ?kbbearbeiten:kbhinzufügen)), new System.EventHandler(OnPosBearbeiten));
					menuPoskopieren = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Arbeitsgang kopieren\tUmschalttaste+F5"), new System.EventHandler(OnPosKopieren));

					// The clicked row is selected because every handler acts on SelectedItems[0].
					tlvi.Selected = true;
					if (ItemHinzufügen != null) contextMenuWork.MenuItems.Add(menuNeu);
					if (ItemBearbeiten != null)
					{
						if (tlvi.Tag is BaugruppenPosition)
							contextMenuWork.MenuItems.Add(menuBearbeiten);
						
						contextMenuWork.MenuItems.Add(menuPosbearbeiten);
						contextMenuWork.MenuItems.Add(menuPoskopieren);

						// Only technology rows get the master-technology edit and sync entries.
						if (tlvi.Tag is Technologie)
						{
							menuPosbearbeitenStamm = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Stammtechnologie bearbeiten", kbbearbeitenstamm), new System.EventHandler(OnPosBearbeitenStamm));
							contextMenuWork.MenuItems.Add(menuPosbearbeitenStamm);

							menuPosBaugruppeSynchronisieren = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Baugruppe mit Stammtechnologie synchronisieren", kbbearbeitenstamm), new System.EventHandler(OnPosBaugruppeSynchronisieren));
							contextMenuWork.MenuItems.Add(menuPosBaugruppeSynchronisieren);
						}
					}

					// Deleting from the menu is limited to work-step rows, and only inside
					// TechnologieEditForm.
					if (ItemLöschen != null && tlvi.Tag is TechnologiePosition && rightMousMenuAllowed)
						contextMenuWork.MenuItems.Add(menuLöschen);
				}

				// Numbering, collapse and expand entries are appended for every non-subassembly
				// row and for empty space.
				contextMenuWork.MenuItems.Add("-");
				contextMenuWork.MenuItems.Add(menuNeuNum);
				contextMenuWork.MenuItems.Add(menuZuklappen);
				contextMenuWork.MenuItems.Add(menuAufklappen2);
				contextMenuWork.MenuItems.Add(menuAufklappen3);

				// The fields keep the last created entries, so these settings may also apply to an
				// instance that is not in the current menu; they stay null until first created.
				if (menuPoskopieren != null)
                {
					menuPoskopieren.Visible = rightMousMenuAllowed;
                    // Copying needs a single selected work step and a writable tree.
                    menuPoskopieren.Enabled = !this.ReadOnly && this.SelectedItems.Count == 1 && this.SelectedItems[0].Tag is PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition;
                }

				if(menuPosBaugruppeSynchronisieren != null)
				{
					menuPosBaugruppeSynchronisieren.Visible = rightMousMenuAllowed;
					menuPosBaugruppeSynchronisieren.Enabled = !this.ReadOnly && this.SelectedItems.Count == 1; //Schaltfläche generell aktivieren (bis auf beim Protection-Modus)
                }

				if (menuPosbearbeiten != null)
				{
					menuPosbearbeiten.Visible = rightMousMenuAllowed;
                    menuPosbearbeiten.Enabled = !this.ReadOnly && this.SelectedItems.Count == 1; //Schaltfläche generell aktivieren (bis auf beim Protection-Modus)
                }

				if (menuPosbearbeitenStamm != null)
				{
					menuPosbearbeitenStamm.Visible = rightMousMenuAllowed;
					menuPosbearbeitenStamm.Enabled = !this.ReadOnly && this.SelectedItems.Count == 1;
				}
				// Shown at the mouse position, which is already in client coordinates.
				contextMenuWork.Show(this, new Point(e.X, e.Y));
			}
			// Runs for every button and every protection state, except for the early returns
			// above.
			base.OnMouseUp(e);
		}

		/// <summary>
		/// A protected tree neither creates nor edits, but the base activation still runs.
		/// </summary>
		protected override void OnItemActivate(EventArgs e)
		{
			if (!this.Protected)
			{
				if (this.SelectedItems.Count != 0)
				{
					// The "Neu" row starts creation; any other row opens the position editor
					// through ItemPosBearbeiten.
					if (this.SelectedItems[0].Tag == NeuItemTag)
						this.OnNeu(this, new EventArgs());
					else
						this.OnPosBearbeiten(this, new EventArgs());
				}
			}
			base.OnItemActivate(e);
		}

		/// <summary>
		/// Enter on an expanded row returns without base handling. The Apps key opens the same kind
		/// of menu as a right click, placed at the focused row.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				TreeListViewItem tlvi = this.FocusedItem;
				if (tlvi != null)
				{
					// Skipping base.OnKeyDown here keeps Enter from reaching the base handling for
					// an open row.
					if (tlvi.IsExpanded) return;
				}
			}
			else if (e.KeyCode == Keys.Apps)
			{
				// Holds an untranslated type word that is inserted into the translated "{0}
				// bearbeiten" text.
				string kontext = "";

				menuBearbeiten = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Bearbeitent\tF4"), new System.EventHandler(OnBearbeiten));

				TreeListViewItem tlvi = this.FocusedItem;

				if (tlvi != null && this.Protected == false)
				{
					// The row's position is the anchor point of the keyboard menu.
					int posX = tlvi.Position.X;
					int posY = tlvi.Position.Y;
					this.contextMenuWork.MenuItems.Clear();

					// As on a right click: in read-only mode the menu items stay visible but are disabled.
					if (menuLöschen != null) menuLöschen.Enabled = !ReadOnly;
					if (menuNeu != null) menuNeu.Enabled = !ReadOnly;
					if (menuNeuNum != null) menuNeuNum.Enabled = !ReadOnly;

					//Wir suchen einen TreeNode, wenn keiner angeklickt wird -> nix tun...
					if (IsInNotEditableNodes(tlvi))
					{
						return;
					}

					// Unlike the mouse menu, this one offers Bearbeiten without checking the
					// selection count and also lists "Ebene aufklappen".
					if (tlvi != null)
					{
						if (tlvi.Tag is PPS.Planung.Arbeitsgänge.EigenleistungBaugruppe || tlvi.Tag is BaugruppenPosition)
						{
							if (ItemHinzufügen != null) contextMenuWork.MenuItems.Add(menuNeu);
							if (ItemBearbeiten != null)contextMenuWork.MenuItems.Add(menuBearbeiten);
							if (ItemLöschen != null) contextMenuWork.MenuItems.Add(menuLöschen);
							contextMenuWork.MenuItems.Add("-");
							contextMenuWork.MenuItems.Add(menuNeuNum);
							contextMenuWork.MenuItems.Add(menuZuklappen);
							contextMenuWork.MenuItems.Add(menuAufklappen2);
							contextMenuWork.MenuItems.Add(menuAufklappen3);
							contextMenuWork.Show(this, new Point(posX, posY));
							return;
						}
					}

					if (tlvi != null && tlvi.Tag != NeuItemTag)
					{
						// kontextmenü
						if (tlvi.Tag is TechnologiePosition)
						{
							contextMenuWork.MenuItems.Add(new MenuItem(((TechnologiePosition)tlvi.Tag).Arbeitsgang.Bezeichnung));
							kontext = "Arbeitsgang";
						}
						else if (tlvi.Tag is Technologie)
						{
							contextMenuWork.MenuItems.Add(new MenuItem(((Technologie)tlvi.Tag).Bezeichnung));
							kontext = "Baugruppe";
						}
						else if (tlvi.Tag is Artikel)
						{
							contextMenuWork.MenuItems.Add(new MenuItem(((Artikel)tlvi.Tag).Bezeichnung));
							kontext = "Material";
						}
						else if (tlvi.Tag is EigenleistungRessourcen)
						{
							contextMenuWork.MenuItems.Add(new MenuItem(((EigenleistungRessourcen)tlvi.Tag).Ressource.Bezeichnung));
							kontext = "Ressource";
						}
						else if (tlvi.Tag is Maschine)
						{
							contextMenuWork.MenuItems.Add(new MenuItem(((Maschine)tlvi.Tag).Bezeichnung));
							kontext = "Maschine";
						}
						else if (tlvi.Tag is Arbeitskraft)
						{
							contextMenuWork.MenuItems.Add(new MenuItem(((Arbeitskraft)tlvi.Tag).Bezeichnung));
							kontext = "Arbeitskraft";
						}
						else if(tlvi.Tag is PPS.Planung.Technologien.PositionenUndCollections.FremdleistungTechPos)
						{
							contextMenuWork.MenuItems.Add(new MenuItem(((PPS.Planung.Technologien.PositionenUndCollections.FremdleistungTechPos)tlvi.Tag).ArtikelBezeichnung));
							kontext = "Fremdleistung";
						}
						if (contextMenuWork.MenuItems.Count > 0) contextMenuWork.MenuItems.Add(new MenuItem("-"));
					}

					if (tlvi == null || tlvi.Tag == NeuItemTag)
					{
						if (ItemHinzufügen != null) contextMenuWork.MenuItems.Add(menuNeu);
					}
					else
					{
						// The keyboard menu has no copy or master-technology entries, and deleting
						// is not limited to TechnologieEditForm.
						menuPosbearbeiten = new System.Windows.Forms.MenuItem(Sprachtools.Translate("{0}  bearbeiten\tF4", kontext), new System.EventHandler(OnPosBearbeiten));

						tlvi.Selected = true;
						// The enabled state is computed after the row has been selected, so the
						// count includes it.
						menuPosbearbeiten.Enabled = !this.ReadOnly && this.SelectedItems.Count == 1;
						if (ItemHinzufügen != null) contextMenuWork.MenuItems.Add(menuNeu);
						if (ItemBearbeiten != null)
						{
							if (tlvi.Tag is BaugruppenPosition)
								contextMenuWork.MenuItems.Add(menuBearbeiten);

							contextMenuWork.MenuItems.Add(menuPosbearbeiten);
						}

						if (ItemLöschen != null && tlvi.Tag is TechnologiePosition)
							contextMenuWork.MenuItems.Add(menuLöschen);
					}

					contextMenuWork.MenuItems.Add("-");
					contextMenuWork.MenuItems.Add(menuNeuNum);
					contextMenuWork.MenuItems.Add(menuZuklappen);
					contextMenuWork.MenuItems.Add(menuAufklappen2);
					contextMenuWork.MenuItems.Add(menuAufklappen3);
					contextMenuWork.Show(this, new Point(posX, posY));
				}
			}
			// Runs after the keyboard menu too, so the Apps key also reaches the base control.
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Key assignments come from ZephirTastenBelegung. PageUp and PageDown are handled in both
		/// modes but not reported as consumed. A protected tree passes only the
		/// ArbeitsgangBearbeiten3 key on to the base and swallows all others by returning false.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// PageDown
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.PageDown))
			{
				PageDown();
			}

			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.PageUp))
			{
				PageUp();
			}

			if (!this.Protected)
			{
				// Entf
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Löschen) && this.SelectedItems.Count != 0 && this.SelectedItems[0].Tag != NeuItemTag)
				{
					this.OnLöschen(this, new EventArgs());
					return true;
				}

				// Neu
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Neu) || keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.NeuAlternative))
				{
					this.OnNeu(this, new EventArgs());
					return true;
				}

				// Arbeitsgang kopieren
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.ArbeitsgangNeuHinzufügenKopie))
				{
					this.OnPosKopieren(this, new EventArgs());
					return true;
				}

				// Bearbeiten
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Neu) || keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.BearbeitenAlternative))
				{
					TreeListViewItem tlvi = this.FocusedItem;
					if (tlvi != null)
						if (!tlvi.IsExpanded) tlvi.Expand();
					this.OnBearbeiten(this, new EventArgs());
					return true;
				}
				
				if(keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.PositionNachUntenVerschieben) || keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.ArbeitsgangNachUntenVerschieben2))
				{
					// Passing true takes MoveItem's upward path, which uses the previous root row
					// as the target. Neither move branch returns true, so base.ProcessCmdKey also
					// sees the key.
					this.MoveItem(true);
				}
				else if(keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.PositionNachObenVerschieben) || keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.ArbeitsgangNachObenVerschieben2))
				{
					this.MoveItem(false);
				}
				return base.ProcessCmdKey(ref msg, keyData);
			}
			else
			{
				// Position bearbeiten auch im geschützten Modus erlauben
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.ArbeitsgangBearbeiten3))
				{
					// The only key that a protected tree hands to the base handling.
					return base.ProcessCmdKey(ref msg, keyData);
				}
				else
				{
					return false;
				}
			}
			
		}

		#endregion Events

		#region Positionen eintragen

		/// <summary>
		/// Widens the structure column by the measured width of the child row's first-column text.
		/// For example, a width of 100 plus 30 pixels of text gives 130; each call widens again.
		/// </summary>
		private void SpaltengrößenAnpassen(TreeListViewItem tlviOber, TreeListViewItem tlviUnter)
		{
			//Abfrage ob neue Breite größer als bestehende ist, wenn ja Breite zuweisen	
			System.Windows.Forms.Control c = this;
			System.Drawing.Graphics g = c.CreateGraphics();
			System.Drawing.Size s = new System.Drawing.Size(chEmpty.Width, this.Height);
			Size labelSize = g.MeasureString(tlviUnter.SubItems[this.chEmpty.Index].Text, tlviUnter.SubItems[this.chEmpty.Index].Font).ToSize();
			System.Drawing.Size s1 = new System.Drawing.Size(s.Width + labelSize.Width, this.Height);
			if (s1.Width > s.Width)
				s = s1;
			chEmpty.Width = s.Width;
		}

		/// <summary>
		/// Rows of other kinds stay white. Subitems have their own background, so each one is
		/// coloured as well.
		/// </summary>
		private void SetColor(TreeListViewItem tlvi, PPSItemKennzeichen kennz)
		{
			System.Drawing.Color color = Color.White;
			if (kennz == PPSItemKennzeichen.RessourcenItem) color = this.AktEinrichtung.FarbeRessourcen;
			else if (kennz == PPSItemKennzeichen.BaugruppenItem) color = this.AktEinrichtung.FarbeBaugruppen;
			else if (kennz == PPSItemKennzeichen.MaterialItem) color = this.AktEinrichtung.FarbeMaterial;
			else if (kennz == PPSItemKennzeichen.TechnologieItem) color = this.AktEinrichtung.FarbeTechnologie;
			else if (kennz == PPSItemKennzeichen.ArbeitsgangItem) color = this.AktEinrichtung.FarbeArbeitsgang;
			tlvi.BackColor = color;
			for (int i = 0; i < tlvi.SubItems.Count; i++)
			{
				tlvi.SubItems[i].BackColor = color;
			}
		}

		/// <summary>
		/// Chooses an icon constant. A work step that can only be done in-house gets 0, only
		/// outside gets 1, both or neither gets 2. A resource with gesperrt gets 10, other
		/// resources 7, and any unmatched case gets the text-line icon 8.
		/// </summary>
		private int IconZuornung(FAPositionsTyp posTyp, PPS.Enumerations.MatBgBezug materialBaugruppenBezug, TechnologiePosition techPos, bool gesperrt)
		{
			if (posTyp == FAPositionsTyp.Arbeitsgang && techPos != null)
			{
                if (techPos.CanEigenleistung && !techPos.CanFremdleistung) return TechnologieTreeView.ICON_ARBEITSGANG_EIGEN;

                if (!techPos.CanEigenleistung && techPos.CanFremdleistung) return TechnologieTreeView.ICON_ARBEITSGANG_FREMD;

                return TechnologieTreeView.ICON_ARBEITSGANG_EIGEN_FREMD;
			}
			else if (posTyp == FAPositionsTyp.Technologie && materialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße) return TechnologieTreeView.ICON_TECHNOLOGIE_BEZUG_AUF_AG;
			else if (posTyp == FAPositionsTyp.Technologie && materialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufDurchführungen) return TechnologieTreeView.ICON_TECHNOLOGIE_BEZUG_AUF_TECH;
			else if (posTyp == FAPositionsTyp.Material && materialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße) return TechnologieTreeView.ICON_MATERIAL_BEZUG_AUF_AG;
			else if (posTyp == FAPositionsTyp.Material && materialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufDurchführungen) return TechnologieTreeView.ICON_MATERIAL_BEZUG_AUF_TECH;
			else if (posTyp == FAPositionsTyp.Maschine || posTyp == FAPositionsTyp.Mitarbeiter || posTyp == FAPositionsTyp.Werkzeuge || posTyp == FAPositionsTyp.LohnPool || posTyp == FAPositionsTyp.MaschPool || posTyp == FAPositionsTyp.Arbeitskraftgruppe)
			{
				if(gesperrt)
					return TechnologieTreeView.ICON_RESSOURCENGESPERRT;
				else
					return TechnologieTreeView.ICON_RESSOURCEN;
			}
			else if (posTyp == FAPositionsTyp.Textzeile) return TechnologieTreeView.ICON_TEXTZEILE;
			else if (posTyp == FAPositionsTyp.Meilenstein) return TechnologieTreeView.ICON_MEILENSTEIN;
			else return TechnologieTreeView.ICON_TEXTZEILE;
		}

		/// <summary>
		/// Höchste Positionsnummer aller Root-Elemente zurückgeben
		/// </summary>
		/// <returns></returns>
		public int GetMaxPosNumber()
		{
			// Returns the next free root number: roots 10, 20 and 30 give 40, and no numbered
			// roots gives 10. The position text is parsed with int.Parse, so text that is not a
			// number throws FormatException.
			int MaxNumber = 0;
			foreach (TreeListViewItem tlvi in this.Items)
				if ((tlvi.Level == 0 && tlvi.SubItems != null && tlvi.SubItems.Count >= this.chPosition.Index) && (int.Parse(tlvi.SubItems[this.chPosition.Index].Text) > MaxNumber)) MaxNumber = int.Parse(tlvi.SubItems[this.chPosition.Index].Text);
			return MaxNumber + 10;
		}

		/// <summary>
		/// Höchste Positionsnummer für die Unterpositionen des übergebenen ParentItems zurückgeben
		/// </summary>
		/// <returns></returns>
		public int GetMaxSubPosNumber(TreeListViewItem tlviParent)
		{
			// Uses only the last dash segment: children "20-10" and "20-30" give 30 + 10 = 40.
			int MaxNumber = 0;
			foreach (TreeListViewItem tlvi in tlviParent.Items)
			{
				if (tlvi.Level == tlviParent.Level + 1 && tlvi.SubItems != null && tlvi.SubItems.Count >= this.chPosition.Index)
				{
					string[] nums = tlvi.SubItems[this.chPosition.Index].Text.Split("-".ToCharArray(0, 1));
					if (MaxNumber < int.Parse(nums[nums.Length - 1])) MaxNumber = int.Parse(nums[nums.Length - 1]);
				}
			}
			return MaxNumber + 10;
		}

		/// <summary>
		/// Kennzeichen Position optional darstellen
		/// </summary>
		/// <param name="tlvi">TreeListviewItem</param>
		private void MarkItemAsOptional(TechnologieTreeListViewItem tlvi)
		{
			// Marks the row in the structure column with a red bold italic "optional".
			tlvi.SubItems[this.chEmpty.Index].Text = Sprachtools.Translate("optional");
			tlvi.SubItems[this.chEmpty.Index].ForeColor = Color.Red;
			tlvi.SubItems[this.chEmpty.Index].Font = optionalFont;
		}

		/// <summary>
		/// Position nicht als optional darstellen
		/// </summary>
		/// <param name="tlvi">TreeListviewItem</param>
		private void MarkItemAsNonOptional(TechnologieTreeListViewItem tlvi)
		{
			// Only clears the text; colour and font stay as they were and show again once the row
			// is next marked optional.
			tlvi.SubItems[this.chEmpty.Index].Text = "";
		}

		/// <summary>
		/// Builds a top-level work-step row. If anything throws, a message box shows the error and
		/// the partly filled row is still returned.
		/// </summary>
		private TechnologieTreeListViewItem SubItemsFüllen(TechnologiePosition techPos)
		{
			// One empty string per column, so each chX.Index has a subitem that can be written.
			TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem(new String[this.Columns.Count]);

			try
			{
				tlvi.AktuelleTechPosition = techPos;
				tlvi.PositionsNummer = techPos.PositionsNummer.ToString();
				tlvi.PosTyp = FAPositionsTyp.Arbeitsgang;

				tlvi.PositionsString = techPos.PositionsNummer.ToString();
				if (techPos.IsOptional)
					MarkItemAsOptional(tlvi);
				else MarkItemAsNonOptional(tlvi);
				tlvi.Items.Sortable = false;

				tlvi.SubItems[this.chPosition.Index].Text = techPos.PositionsNummer.ToString();
				tlvi.SubItems[this.chNummer.Index].Text = techPos.Arbeitsgang.Nummer;
				tlvi.SubItems[this.chTyp.Index].Text = FAPositionsTyp.Arbeitsgang.ToString();
				// Shows the calculation lock as the translated yes or no.
				tlvi.SubItems[this.chKalkSperre.Index].Text = techPos.Kalkulationssperre ? Sprachtools.S_Ja : Sprachtools.S_Nein;
				tlvi.SubItems[this.chBezeichnung.Index].Text = techPos.Arbeitsgang.Bezeichnung;
				tlvi.SubItems[this.chBezeichnung2.Index].Text = "";
				tlvi.SubItems[this.chMengeFix.Index].Text = Format.NKSMinAnzeige(techPos.MengeFix);
				tlvi.SubItems[this.chMengeVar.Index].Text = Format.NKSMinAnzeige(techPos.MengeVar);


				// "enthält Baugruppen" says yes when the step has at least one subassembly
				// assignment.
				tlvi.SubItems[this.chBaugruppe.Index].Text = (techPos.BaugruppenCollection.Count == 0) ? Sprachtools.S_Nein : Sprachtools.S_Ja;

                if (techPos.Arbeitsgang.Werkbereich == null || techPos.Arbeitsgang.Werkbereich.Bereich == null)
                {
                    tlvi.SubItems[this.chWerkbereich.Index].Text = "";
                }
                else
                {
                    tlvi.SubItems[this.chWerkbereich.Index].Text = techPos.Arbeitsgang.Werkbereich.Bereich.Bezeichnung;
                }

				// Fixed costs appear only when not zero, with the number of price decimals from
				// the Zephir setup.
				if (techPos.Arbeitsgang.FixeKosten != 0.00m)
					tlvi.SubItems[this.chFixeKosten.Index].Text = techPos.Arbeitsgang.FixeKosten.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS);
				
				// The setup time TS goes into the column field named chTA, whose header reads
				// "TS".
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null)
					tlvi.SubItems[this.chTA.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.ToString("n" + zeitNKS);
				
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
					tlvi.SubItems[this.chWartezeit.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.ToString("n" + zeitNKS);
				
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn != null)
					tlvi.SubItems[this.chTSLohn.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn.ToString("n" + zeitNKS);
				
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch != null)
					tlvi.SubItems[this.chTSMaschine.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch.ToString("n" + zeitNKS);
				
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
					tlvi.SubItems[this.chUebergangszeit.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ToString("n" + zeitNKS);
				
				if (tlvi.Tag is EigenleistungBaugruppe)
				{
					tlvi.SubItems[this.chZeichNr.Index].Text = ((Technologie)tlvi.Tag).BasisArtikel.Zeichnungsnummer;
					tlvi.SubItems[this.chVersion.Index].Text = ((Technologie)tlvi.Tag).BasisArtikel.Version;
				}

				// An empty child row makes the row expandable; BeforeExpand clears it and loads
				// the real children.
				tlvi.Items.Add("");
				tlvi.ImageIndex = IconZuornung(FAPositionsTyp.Arbeitsgang, null, techPos, false);
				SetColor(tlvi, PPSItemKennzeichen.ArbeitsgangItem);
				// The Tag is set last; until then the row has no Tag.
				tlvi.Tag = techPos;
			}
			catch (Exception e)
			{
				MessageBox.Show(this, BugReporter.GetExceptionInfo(e), Sprachtools.Translate("Fehler gefunden"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			return tlvi;
		}

		/// <summary>
		/// Remembers the technology for NewPosNumber, appends the row at root level, sorts the
		/// roots, then sorts the new row's own children.
		/// </summary>
		public void PositionAnfügen(TechnologiePosition techPos, Technologie technologie)
		{
			aktTechnologie = technologie;
			TechnologieTreeListViewItem tlvi = SubItemsFüllen(techPos);
			this.Items.Add(tlvi);
			this.SortBy(1, true);
			ItemsSortieren(tlvi);
		}

		/// <summary>
		/// Inserts before the given row and renumbers all roots in display order, so the new row
		/// gets the number of its slot.
		/// </summary>
		public void PositionAnfügen(TechnologiePosition techPos, TreeListViewItem insertBefore)
		{
			this.Items.InsertBefore(insertBefore, SubItemsFüllen(techPos));
			NewPosNumber();
		}

		/// <summary>
		/// Adds the step under rootItem, then sorts the roots and that row's children.
		/// </summary>
		public void PositionAnfügen(TreeListViewItem rootItem, TechnologiePosition techPos)
		{
			TechnologieTreeListViewItem tlvi = SubItemsFüllen(techPos);
			rootItem.Items.Add(tlvi);
			this.SortBy(1, true);
			ItemsSortieren(rootItem);
		}

		/// <summary>
		/// Refreshes an existing row in place. The expanded state is captured first and restored
		/// through ItemAufklappen after the children are replaced by a fresh empty child row; a
		/// null row is ignored.
		/// </summary>
		public void PositionUpdate(TechnologiePosition techPos, TechnologieTreeListViewItem tlvi)
		{
			if (tlvi != null)
			{
				TechnologieTreeListViewItemAufgeklapptMerker merker; 
				if (tlvi.IsExpanded)
				{
					merker = tlvi.AufgeklapptStatusMerkenSoGutEsEbenGeht();
					// Collapsing before clearing keeps stale children from staying visible while
					// the row is rebuilt.
					tlvi.Collapse();
				}
				else
				{
					merker = null;
				}

				tlvi.Items.Clear();
				tlvi.AktuelleTechPosition = techPos;
				tlvi.PosTyp = FAPositionsTyp.Arbeitsgang;
				if (techPos.IsOptional)
					MarkItemAsOptional(tlvi);
				else MarkItemAsNonOptional(tlvi);
				tlvi.Items.Sortable = false;

				// Uses the stored position string, so a child keeps a dash path such as "20-10"
				// instead of the bare number.
				tlvi.SubItems[this.chPosition.Index].Text = techPos.PositionsString;
				tlvi.SubItems[this.chNummer.Index].Text = techPos.Arbeitsgang.Nummer;
				tlvi.SubItems[this.chTyp.Index].Text = FAPositionsTyp.Arbeitsgang.ToString();
				tlvi.SubItems[this.chKalkSperre.Index].Text = techPos.Kalkulationssperre ? Sprachtools.S_Ja : Sprachtools.S_Nein;
				tlvi.SubItems[this.chBezeichnung.Index].Text = techPos.Arbeitsgang.Bezeichnung;
				tlvi.SubItems[this.chMengeFix.Index].Text = Format.NKSMinAnzeige(techPos.MengeFix);
				tlvi.SubItems[this.chMengeVar.Index].Text = Format.NKSMinAnzeige(techPos.MengeVar);
				tlvi.SubItems[this.chBaugruppe.Index].Text = (techPos.BaugruppenCollection.Count == 0) ? Sprachtools.S_Nein : Sprachtools.S_Ja;


				// Unlike SubItemsFüllen, this leaves the background colour and the "Bezeichnung 2"
				// column unchanged.
				if (techPos.Arbeitsgang.Werkbereich == null || techPos.Arbeitsgang.Werkbereich.Bereich == null)
				{
					tlvi.SubItems[this.chWerkbereich.Index].Text = "";
				}
				else
				{
					tlvi.SubItems[this.chWerkbereich.Index].Text = techPos.Arbeitsgang.Werkbereich.Bereich.Bezeichnung;
				}

				if (techPos.Arbeitsgang.FixeKosten != 0.00m)
					tlvi.SubItems[this.chFixeKosten.Index].Text = techPos.Arbeitsgang.FixeKosten.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS);
				
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null)
					tlvi.SubItems[this.chTA.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.ToString("n" + zeitNKS);
				
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
					tlvi.SubItems[this.chWartezeit.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.ToString("n" + zeitNKS);
				
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn != null)
					tlvi.SubItems[this.chTSLohn.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn.ToString("n" + zeitNKS);
				
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch != null)
					tlvi.SubItems[this.chTSMaschine.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch.ToString("n" + zeitNKS);
				
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
					tlvi.SubItems[this.chUebergangszeit.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ToString("n" + zeitNKS);
				tlvi.Items.Add("");
				tlvi.ImageIndex = IconZuornung(FAPositionsTyp.Arbeitsgang, null, techPos, false);
				tlvi.Tag = techPos;

				ItemsSortieren(tlvi);
				tlvi.ItemAufklappen(merker);
			}
		}

		/// <summary>
		/// Builds but does not insert a subassembly row; the caller adds it. Without a technology
		/// the row stays empty and has no Tag.
		/// </summary>
		public TechnologieTreeListViewItem PositionAnfügen(BaugruppenPosition bgPos)
		{
			TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem(new String[this.Columns.Count]);

			Technologie tech = bgPos.Technologie;
			
			if (tech != null)
			{
				tlvi.PositionsNummer = tech.Nummer.ToString();
				// Both optional states, selected and not selected, get the optional marker.
				if (bgPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected || bgPos.OptionalSelected == OptionalSelected.OptionalAndSelected)
					MarkItemAsOptional(tlvi);
				else MarkItemAsNonOptional(tlvi);
				tlvi.Items.Sortable = false;
				
				tlvi.SubItems[this.chPosition.Index].Text = tlvi.PositionsString;
				tlvi.SubItems[this.chNummer.Index].Text = tech.Nummer.ToString();
				tlvi.SubItems[this.chTyp.Index].Text = FAPositionsTyp.Technologie.Bezeichnung;
				tlvi.SubItems[this.chKalkSperre.Index].Text = "";
				tlvi.SubItems[this.chBezeichnung.Index].Text = tech.Bezeichnung;

				if (bgPos.Technologie != null
					&& bgPos.Technologie.BasisArtikel != null
					&& bgPos.Technologie.BasisArtikel.DefaultVariante != null)
				{
					tlvi.SubItems[this.chBezeichnung2.Index].Text = bgPos.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
				}

				if (tech.BasisArtikel != null)
				{
					tlvi.SubItems[this.chZeichNr.Index].Text = tech.BasisArtikel.Zeichnungsnummer;
					tlvi.SubItems[this.chVersion.Index].Text = tech.BasisArtikel.Version;
				}
				// Subassembly rows are expandable; expanding lists the technology's work steps.
				tlvi.Items.Add("");
				if (bgPos.MengeFix != null)
					tlvi.SubItems[this.chMengeFix.Index].Text = Format.NKSMinAnzeige(bgPos.MengeFix.Wert);
				if (bgPos.GetMengeVar() != null)
					tlvi.SubItems[this.chMengeVar.Index].Text = Format.NKSMinAnzeige(bgPos.GetMengeVar().Wert);
				tlvi.SubItems[this.chFixeKosten.Index].Text = "";
				tlvi.ImageIndex = IconZuornung(FAPositionsTyp.Technologie, bgPos.MaterialBaugruppenBezug, null, false);
				// A locked base article turns the row red; SetColor is not called here.
				if (tech.BasisArtikel.ArtikelSperre) tlvi.BackColor = Color.Red;
				tlvi.Tag = bgPos;
			}

			return tlvi;
		}

		/// <summary>
		/// Builds but does not insert a row for an in-house subassembly; it is expandable and shows
		/// that technology's work steps.
		/// </summary>
		public TechnologieTreeListViewItem PositionAnfügen(EigenleistungBaugruppe ebg)
		{
			TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem(new String[this.Columns.Count]);

			tlvi.PositionsNummer = ebg.Baugruppe.Technologie.Nummer.ToString();
			if (ebg.IsOptional)
				MarkItemAsOptional(tlvi);
			else MarkItemAsNonOptional(tlvi);
			tlvi.Items.Sortable = false;

			tlvi.SubItems[this.chNummer.Index].Text = ebg.Baugruppe.Technologie.Nummer.ToString();
			tlvi.SubItems[this.chMengeVar.Index].Text = Format.NKSMinAnzeige(ebg.MengeVar.Wert);
			tlvi.SubItems[this.chMengeFix.Index].Text = Format.NKSMinAnzeige(ebg.MengeFix.Wert);
			tlvi.SubItems[this.chTyp.Index].Text = FAPositionsTyp.Technologie.Bezeichnung;
			tlvi.SubItems[this.chKalkSperre.Index].Text = "";
			tlvi.SubItems[this.chBezeichnung.Index].Text = ebg.Baugruppe.Technologie.Bezeichnung;
			if (ebg.Baugruppe.Technologie != null && ebg.Baugruppe.Technologie.BasisArtikel != null && ebg.Baugruppe.Technologie.BasisArtikel.DefaultVariante != null)
			{
				tlvi.SubItems[this.chBezeichnung2.Index].Text = ebg.Baugruppe.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
				tlvi.SubItems[this.chZeichNr.Index].Text = ebg.Baugruppe.Technologie.BasisArtikel.Zeichnungsnummer;
			}
			else if (ebg.Baugruppe.Technologie != null && ebg.Baugruppe.Technologie.BasisArtikel == null)
			{
				// A subassembly without an article produces a notification, but the row is still
				// built and returned.
				WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Inkonsistenz gefunden:\r\nDer Baugruppe '{0} - {1}' ist kein Artikel zugeordnet.", ebg.Baugruppe.Technologie.TechnologieNummer, ebg.Baugruppe.Technologie.Bezeichnung));
			}
			tlvi.SubItems[this.chFixeKosten.Index].Text = "";
			tlvi.ImageIndex = IconZuornung(FAPositionsTyp.Technologie, ebg.MaterialBaugruppenBezug, null, false);
			tlvi.Items.Add("");
			tlvi.Tag = ebg;
			SetColor(tlvi, PPSItemKennzeichen.TechnologieItem);
			return tlvi;
		}

		/// <summary>
		/// Fills a row's children according to its Tag type, then numbers them with dash paths.
		/// Errors are reported through a notification, and whatever children were added before the
		/// error stay.
		/// </summary>
		public void UnterpositionAnfügen(TechnologieTreeListViewItem tlvi, object tag)
		{
			try
			{
				if (tlvi.Tag != null)
				{
					//Position Arbeitsgang bzw. Fertigungsauftrag
					if (tlvi.Tag is TechnologiePosition)
					{
						TechnologiePosition pos = tlvi.Tag as TechnologiePosition;

						// In-house steps list materials, then resources, then subassemblies; both
						// collections are re-sorted before they are read.
						if (pos.CanEigenleistung)
						{
							//Material
							((TechnologiePosition)tag).MaterialCollection.TableNeuSortieren();							
							foreach (MaterialPosition mp in ((TechnologiePosition)tag).MaterialCollection)
								AddMatBgCollection(tlvi, mp, (TechnologiePosition)tag, mp.Artikel);
							//Ressourcen
							foreach (EigenleistungRessourcen er in ((TechnologiePosition)tag).Arbeitsgang.Eigenleistung.Ressourcen)
								AddRessourcen(tlvi, (TechnologiePosition)tag, er);
							//Bgs
							((TechnologiePosition)tag).BaugruppenCollection.TableNeuSortieren();							
							foreach (BaugruppenPosition bgp in ((TechnologiePosition)tag).BaugruppenCollection)
								AddMatBgCollection(tlvi, bgp, (TechnologiePosition)tag, bgp.Technologie);
						}

						// A step that can also be done outside gets one outside-service row; a
						// step allowing both gets both groups.
						if(pos.CanFremdleistung)
						{
							// beistellmaterial
							AddFremdleistung(tlvi, pos);
						}
					}

					else if (tlvi.Tag is Technologie) //Technologie/Bg
					{
						// Operations of a technology are added in collection order.
						for (int i = 0; i < ((Technologie)tlvi.Tag).Positioncollection.Count; i++)
							AddArbeitsgang(tlvi, ((Technologie)tlvi.Tag).Positioncollection[i]);
					}

					//Bg
					else if (tlvi.Tag is EigenleistungBaugruppe)
					{
						foreach (TechnologiePosition bgPos in ((EigenleistungBaugruppe)tlvi.Tag).Baugruppe.Technologie.Positioncollection)
							AddArbeitsgang(tlvi, bgPos);
					}
					//Bg
					else if (tlvi.Tag is BaugruppenPosition)
					{
						foreach (TechnologiePosition bgPos in ((BaugruppenPosition)tlvi.Tag).Technologie.Positioncollection)
							AddArbeitsgang(tlvi, bgPos);
					}

					// dynamische Pools
					else if (tlvi.Tag is EigenleistungRessourcen)
					{
						// Expanding a resource row that holds a pool lists its members.
						AddSubRessourcen(tlvi, tlvi.AktuelleTechPosition, (EigenleistungRessourcen) tlvi.Tag);
					}
				}

				// With more than one child and a technology first, all children are removed and
				// added again in the same order.
				if (tlvi.Items.Count > 1 && tlvi.Items[0].Tag is Technologie)
				{
					List<TreeListViewItem> tlvis = new List<TreeListViewItem>();
					foreach (TreeListViewItem child_tlvi in tlvi.Items)
					{
						tlvis.Add(child_tlvi);
					}

					tlvi.Items.Clear();

					for(int i = 0; i < tlvis.Count; i++)
					{
						tlvi.Items.Add(tlvis[i]);
					}
				}

				// Gives each child a dash path under the parent: parent "30" gets "30-10",
				// "30-20", and so on through all levels.
				ItemNummerieren(tlvi);
			}
			catch (Exception ex)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Adds one work-step row under a technology or subassembly row. A null step adds nothing;
		/// the empty child row lets it be expanded later.
		/// </summary>
		private void AddArbeitsgang(TechnologieTreeListViewItem tlv, TechnologiePosition techPos)
		{
			if (techPos != null)
			{
				TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem(new String[this.Columns.Count]);
				tlvi.AktuelleTechPosition = techPos;
				tlvi.KomponentNr = techPos.Arbeitsgang.Nummer;
				if (techPos.IsOptional)
					MarkItemAsOptional(tlvi);
				else MarkItemAsNonOptional(tlvi);
				tlvi.SubItems[this.chPosition.Index].Text = tlvi.PositionsString;
				tlvi.SubItems[this.chNummer.Index].Text = techPos.Arbeitsgang.Nummer;
				tlvi.SubItems[this.chTyp.Index].Text = FAPositionsTyp.Arbeitsgang.ToString();
				tlvi.SubItems[this.chKalkSperre.Index].Text = techPos.Kalkulationssperre ? Sprachtools.S_Ja : Sprachtools.S_Nein;
				tlvi.SubItems[this.chBezeichnung.Index].Text = techPos.Arbeitsgang.Bezeichnung;
				tlvi.SubItems[this.chMengeVar.Index].Text = Format.NKSMinAnzeige(techPos.MengeVar);
				tlvi.SubItems[this.chMengeFix.Index].Text = Format.NKSMinAnzeige(techPos.MengeFix);

				tlvi.SubItems[this.chBaugruppe.Index].Text = (techPos.BaugruppenCollection.Count == 0) ? Sprachtools.S_Nein : Sprachtools.S_Ja;

                if (techPos.Arbeitsgang.Werkbereich == null || techPos.Arbeitsgang.Werkbereich.Bereich == null)
                {
                    tlvi.SubItems[this.chWerkbereich.Index].Text = "";
                }
                else
                {
                    tlvi.SubItems[this.chWerkbereich.Index].Text = techPos.Arbeitsgang.Werkbereich.Bereich.Bezeichnung;
                }

				if (techPos.Arbeitsgang.FixeKosten != 0.00m)
					tlvi.SubItems[this.chFixeKosten.Index].Text = Format.NKSMinAnzeige(techPos.Arbeitsgang.FixeKosten);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null)
					tlvi.SubItems[this.chTA.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.ToString("n" + zeitNKS);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn != null)
					tlvi.SubItems[this.chTSLohn.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn.ToString("n" + zeitNKS);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch != null)
					tlvi.SubItems[this.chTSMaschine.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch.ToString("n" + zeitNKS);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
					tlvi.SubItems[this.chWartezeit.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.ToString("n" + zeitNKS);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
					tlvi.SubItems[this.chUebergangszeit.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ToString("n" + zeitNKS);
				tlvi.ImageIndex = IconZuornung(FAPositionsTyp.Arbeitsgang, null, techPos, false);
				tlvi.Tag = techPos;
				tlvi.Items.Add("");
				SetColor(tlvi, PPSItemKennzeichen.ArbeitsgangItem);
				tlv.Items.Add(tlvi);
			}
		}

		/// <summary>
		/// Adds a material or subassembly row. The Tag is the separate object passed in (an Artikel
		/// or a Technologie), not the assignment, so menu and expand logic treat the row by that
		/// type.
		/// </summary>
		private void AddMatBgCollection(TechnologieTreeListViewItem parent, MatZuordnungBase bgPos, TechnologiePosition techPos, object tag)
		{
			TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem(new String[this.Columns.Count]);
			tlvi.AktuelleTechPosition = techPos;
			tlvi.KomponentNr = bgPos.Nummer;
			if (bgPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected || bgPos.OptionalSelected == OptionalSelected.OptionalAndSelected)
				MarkItemAsOptional(tlvi);
			else MarkItemAsNonOptional(tlvi);
			if (bgPos.MengeFix != null)
				tlvi.SubItems[this.chMengeFix.Index].Text = Format.NKSMinAnzeige(bgPos.MengeFix.Wert);
			if (bgPos.GetMengeVar() != null)
				tlvi.SubItems[this.chMengeVar.Index].Text = Format.NKSMinAnzeige(bgPos.GetMengeVar().Wert);
			MaterialPosition ma = bgPos as MaterialPosition;
			if (ma != null)
			{
				tlvi.SubItems[this.chNummer.Index].Text = ma.PrintNummer;
				tlvi.SubItems[this.chBezeichnung.Index].Text = ma.PrintBezeichnung;
				if (!ma.IsDirektArtikel)
				{
					tlvi.SubItems[this.chBezeichnung2.Index].Text = ma.Artikel.Beschreibung;
					if (ma.Artikel.BasisArtikel != null)
					{
						tlvi.SubItems[this.chZeichNr.Index].Text = ma.Artikel.BasisArtikel.Zeichnungsnummer;
						tlvi.SubItems[this.chVersion.Index].Text = ma.Artikel.BasisArtikel.Version;
					}
				}
			}
			tlvi.SubItems[this.chPosition.Index].Text = tlvi.PositionsString;
			if (bgPos is MaterialPosition)
			{
				tlvi.SubItems[this.chTyp.Index].Text = FAPositionsTyp.Material.Bezeichnung;
				// Material supplied by the customer gets the suffix "(KB)" in the type column.
				if (bgPos.IsKundenbeistellung)
					tlvi.SubItems[this.chTyp.Index].Text += " (" + Sprachtools.Translate("KB") + ")";
				
				if (!ma.IsDirektArtikel && ma.Artikel.BasisArtikel != null)
					tlvi.SubItems[this.chBauform.Index].Text	= (bgPos as MaterialPosition).Artikel.BasisArtikel.Bauform;
				tlvi.ImageIndex = IconZuornung(FAPositionsTyp.Material, bgPos.MaterialBaugruppenBezug, null, false);
				SetColor(tlvi, PPSItemKennzeichen.MaterialItem);
			}
			else if (bgPos is BaugruppenPosition)
			{
				BaugruppenPosition btmp = bgPos as BaugruppenPosition;
				tlvi.SubItems[this.chTyp.Index].Text = FAPositionsTyp.Technologie.Bezeichnung;
				tlvi.SubItems[this.chBezeichnung.Index].Text = bgPos.Bezeichnung;
				// Loads the variant article from the database for every subassembly row, only to
				// show its description.
				Artikel art = WaWi.Artikel.Artikelstamm.Artikel.Load(btmp.VariantenID);
				if(art != null){
					tlvi.SubItems[this.chBezeichnung2.Index].Text = art.Beschreibung;
				}
				tlvi.SubItems[this.chNummer.Index].Text = bgPos.Nummer;

				tlvi.SubItems[this.chBauform.Index].Text = (bgPos as BaugruppenPosition).Technologie.BasisArtikel.Bauform;

				tlvi.SubItems[this.chZeichNr.Index].Text = (bgPos as BaugruppenPosition).Technologie.BasisArtikel.Zeichnungsnummer;
				tlvi.SubItems[this.chVersion.Index].Text = (bgPos as BaugruppenPosition).Technologie.BasisArtikel.Version;
				// Only subassemblies get an empty child row; material rows cannot be expanded.
				tlvi.Items.Add("");
				tlvi.ImageIndex = IconZuornung(FAPositionsTyp.Technologie, bgPos.MaterialBaugruppenBezug, null, false);		
				SetColor(tlvi, PPSItemKennzeichen.TechnologieItem);
			}
			tlvi.Tag = tag;
			parent.Items.Add(tlvi);
		}

		/// <summary>
		/// Adds a resource row. Staff and wage pools show the setup time only when marked as setter
		/// and the piece time only when marked as operator; machines and machine pools always show
		/// setup time and machine time.
		/// </summary>
		private void AddRessourcen(TechnologieTreeListViewItem parent, TechnologiePosition techPos, EigenleistungRessourcen elr)
		{
			TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem(new String[this.Columns.Count]);
			tlvi.AktuelleTechPosition = techPos;
			
			if (elr.Ressource is Arbeitskraft || elr.Ressource is Lohnpool)
			{
				if (elr.Einrichter)
					if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null)
						tlvi.SubItems[this.chTA.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.ToString("n" + zeitNKS);
				if (elr.Bearbeiter)
					if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn != null)
						tlvi.SubItems[this.chTSLohn.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn.ToString("n" + zeitNKS);
			}

			tlvi.SubItems[this.chNummer.Index].Text = elr.Ressource.Nummer;
			tlvi.SubItems[this.chBezeichnung.Index].Text = elr.Ressource.Bezeichnung;
			tlvi.SubItems[this.chPosition.Index].Text = tlvi.PositionsString;
            // The work area is shown only for these structure types; other resources leave the
            // column empty.
            if (elr.Ressource.StrukturTyp == StrukturTyp.Arbeitsgang
                || elr.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft
                || elr.Ressource.StrukturTyp == StrukturTyp.Maschine
                || elr.Ressource.StrukturTyp == StrukturTyp.Werkbereich
                || elr.Ressource.StrukturTyp == StrukturTyp.Werkzeuge)
            {
                if (elr.Ressource.Werkbereich == null || elr.Ressource.Werkbereich.Bereich == null)
                {
                    tlvi.SubItems[this.chWerkbereich.Index].Text = "";
                }
                else
                {
                    tlvi.SubItems[this.chWerkbereich.Index].Text = elr.Ressource.Werkbereich.Bereich.Bezeichnung;
                }
            }
            else
            {
                tlvi.SubItems[this.chWerkbereich.Index].Text = "";
            }

			if (elr.Ressource is Maschine)
			{
				tlvi.SubItems[this.chTyp.Index].Text = FAPositionsTyp.Maschine.ToString();
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch != null)
					tlvi.SubItems[this.chTSMaschine.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch.ToString("n" + zeitNKS);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null)
					tlvi.SubItems[this.chTA.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.ToString("n" + zeitNKS);
				// A decommissioned machine gets the blocked-resource icon.
				tlvi.ImageIndex = IconZuornung(FAPositionsTyp.Maschine, null, null, (elr.Ressource as Maschine).MaschineStillgelegt);
			}

			else if (elr.Ressource is Maschinenpool)
			{
				tlvi.SubItems[this.chTyp.Index].Text = FAPositionsTyp.MaschPool.ToString();
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch != null)
					tlvi.SubItems[this.chTSMaschine.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch.ToString("n" + zeitNKS);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null)
					tlvi.SubItems[this.chTA.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.ToString("n" + zeitNKS);
				tlvi.ImageIndex = IconZuornung(FAPositionsTyp.MaschPool, null, null, (elr.Ressource as Maschinenpool).EnthaeltStillglMaschinen().Count != 0);
				// Pool members are added right away, without an empty child row; expanding the
				// pool row later rebuilds them through the same method.
				AddSubRessourcen(tlvi, techPos, elr);
			}
			else if (elr.Ressource is Arbeitskraft)
			{
				tlvi.SubItems[this.chTyp.Index].Text = FAPositionsTyp.Mitarbeiter.ToString();
				// A worker no longer active on the database server's current date gets the blocked
				// icon.
				tlvi.ImageIndex = IconZuornung(FAPositionsTyp.Mitarbeiter, null, null, !(elr.Ressource as Arbeitskraft).NochAktivNach(User.Current.Datenbankverbindung.GetDate().Date));
			}
			else if (elr.Ressource is Lohnpool)
			{
				tlvi.SubItems[this.chTyp.Index].Text = FAPositionsTyp.LohnPool.ToString();
				tlvi.ImageIndex = IconZuornung(FAPositionsTyp.LohnPool, null, null, (elr.Ressource as Lohnpool).EnthaeltInaktiveArbeitskräfte().Count != 0);
				AddSubRessourcen(tlvi, techPos, elr);
			}
			else if (elr.Ressource is ArbeitskraftGruppe)
			{
				tlvi.SubItems[this.chTyp.Index].Text = FAPositionsTyp.Arbeitskraftgruppe.ToString();
				tlvi.ImageIndex = IconZuornung(FAPositionsTyp.Arbeitskraftgruppe, null, null, (elr.Ressource as ArbeitskraftGruppe).EnthaeltInaktiveArbeitskräfte().Count != 0);
				AddSubRessourcen(tlvi, techPos, elr);
			}
			else if (elr.Ressource is Werkzeug)
			{
				tlvi.SubItems[this.chTyp.Index].Text = FAPositionsTyp.Werkzeuge.ToString();
				tlvi.ImageIndex = IconZuornung(FAPositionsTyp.Werkzeuge, null, null, (elr.Ressource as Werkzeug).Stillgelegt);
			}

			SetColor(tlvi, PPSItemKennzeichen.RessourcenItem);
			// Keeping the resource as the Tag lets BeforeExpand take the pool branch of
			// UnterpositionAnfügen.
			tlvi.Tag = elr;
			parent.Items.Add(tlvi);
		}

		/// <summary>
		/// Adds one child per pool or group member. The blocked flag is computed for the whole
		/// pool, so if any member is inactive, every member row gets the blocked icon.
		/// </summary>
		private void AddSubRessourcen(TechnologieTreeListViewItem parent, TechnologiePosition techPos, EigenleistungRessourcen elr)
		{
			TechnologieTreeListViewItem tlvi;

			if (elr.Ressource is ArbeitskraftGruppe)
			{
				foreach (Arbeitskraft ark in (elr.Ressource as ArbeitskraftGruppe).ArbeitskraftListe)
				{
					tlvi = new TechnologieTreeListViewItem(new String[this.Columns.Count]);
					tlvi.AktuelleTechPosition = techPos;
					tlvi.SubItems[this.chTyp.Index].Text = FAPositionsTyp.Mitarbeiter.ToString();
					tlvi.SubItems[this.chNummer.Index].Text = ark.Nummer;
					tlvi.SubItems[this.chBezeichnung.Index].Text = ark.Bezeichnung;
					tlvi.ImageIndex = IconZuornung(FAPositionsTyp.Mitarbeiter, null, null, (elr.Ressource as ArbeitskraftGruppe).EnthaeltInaktiveArbeitskräfte().Count != 0);
					SetColor(tlvi, PPSItemKennzeichen.RessourcenItem);
					tlvi.Tag = ark;
					parent.Items.Add(tlvi);
				}
			}
			else if (elr.Ressource is Lohnpool)
			{
				foreach (Arbeitskraft ark in (elr.Ressource as Lohnpool).MemberList)
				{
					tlvi = new TechnologieTreeListViewItem(new String[this.Columns.Count]);
					tlvi.AktuelleTechPosition = techPos;
					tlvi.SubItems[this.chTyp.Index].Text = FAPositionsTyp.Mitarbeiter.ToString();
					tlvi.SubItems[this.chNummer.Index].Text = ark.Nummer;
					tlvi.SubItems[this.chBezeichnung.Index].Text = ark.Bezeichnung;
					tlvi.ImageIndex = IconZuornung(FAPositionsTyp.Mitarbeiter, null, null, (elr.Ressource as Lohnpool).EnthaeltInaktiveArbeitskräfte().Count != 0);
					SetColor(tlvi, PPSItemKennzeichen.RessourcenItem);
					tlvi.Tag = ark;
					parent.Items.Add(tlvi);
				}
			}
			else if (elr.Ressource is Maschinenpool)
			{
				foreach (Maschine ark in (elr.Ressource as Maschinenpool).MemberList)
				{
					tlvi = new TechnologieTreeListViewItem(new String[this.Columns.Count]);
					tlvi.AktuelleTechPosition = techPos;
					tlvi.SubItems[this.chTyp.Index].Text = FAPositionsTyp.Maschine.ToString();
					tlvi.SubItems[this.chNummer.Index].Text = ark.Nummer;
					tlvi.SubItems[this.chBezeichnung.Index].Text = ark.Bezeichnung;
					tlvi.ImageIndex = IconZuornung(FAPositionsTyp.Maschine, null, null, (elr.Ressource as Maschinenpool).EnthaeltStillglMaschinen().Count != 0);
					SetColor(tlvi, PPSItemKennzeichen.RessourcenItem);
					tlvi.Tag = ark;
					parent.Items.Add(tlvi);
				}
			}
			else
			{
				// Single machines, workers and tools have no members and add nothing.
				return;
			}
		}

		/// <summary>
		/// Adds the outside-service row. The Tag is the step's FremdleistungTechPos, which the
		/// menus recognise; no colour is set.
		/// </summary>
		private void AddFremdleistung(TechnologieTreeListViewItem parent, TechnologiePosition techPos)
		{
			TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem(new String[this.Columns.Count]);
			tlvi.AktuelleTechPosition = techPos;
			// Piecework with customer-supplied parts adds a translated "with supplied parts"
			// suffix to the type text.
			tlvi.SubItems[this.chTyp.Index].Text = FAPositionsTyp.Fremdleistung.ToString() + (techPos.Arbeitsgang.IsLohnbearbeitung ? Sprachtools.Translate(" mit Beistellungen") : "");
            tlvi.SubItems[this.chNummer.Index].Text = techPos.FLTechPos.ArtikelNummer;
            tlvi.SubItems[this.chBezeichnung.Index].Text = techPos.FLTechPos.ArtikelBezeichnung;
			tlvi.SubItems[this.chBezeichnung2.Index].Text = techPos.FLTechPos.ArtikelBezeichnung2;
			tlvi.SubItems[this.chZeichNr.Index].Text = techPos.FLTechPos.ArtikelZeichnungsnummer;
            tlvi.Tag = techPos.FLTechPos;
			tlvi.ImageIndex = (int)TechnologieTreeView.ICON_FREMD_LEISTUNG;
			parent.Items.Add(tlvi);
		}

		/// <summary>
		/// Renumbers the root rows in display order as 10, 20, 30, matching each row to the current
		/// technology's position by PosID. Changed numbers are logged, and the conditions are
		/// dropped so they are loaded again. Every root row other than "Neu" is cast to
		/// TechnologiePosition.
		/// </summary>
		public void NewPosNumber()
		{
			int number = 10;
			foreach (TreeListViewItem tlvi in this.Items)
			{				
				if (tlvi.Tag != NeuItemTag)
				{
					TechnologiePosition neuePos = (TechnologiePosition)tlvi.Tag;
					TechnologiePosition altePos = null;
					if (aktTechnologie != null)
					{
						foreach (TechnologiePosition pos in aktTechnologie.Positioncollection)
						{
							if (pos.PosID == neuePos.PosID)
							{
								altePos = pos;
								break;
							}
						}
						if (altePos != null)
						{
							// For example, a step that was 30 and now sits second is logged as
							// "Pos. 30 -> Pos. 20".
							if (altePos.PositionsNummer != number)
								PPS.Planung.Technologien.Logging.History.SaveLogInfo(
									Sprachtools.Translate("Arbeitsgang verschoben: Pos. {0} -> Pos. {1}", altePos.PositionsNummer.ToString(), number.ToString()),
									aktTechnologie, PPS.Planung.Technologien.Logging.HistoryTables.Technologie);
							altePos.PositionsNummer = number;
							altePos.PositionsString = number.ToString();
							altePos.BedingungCollection = null; //nur falls eingeladen, nullen und neu einladen...						
							tlvi.SubItems[this.chPosition.Index].Text = number.ToString();
						}
						// The counter advances for every root row even without a matching
						// position, so numbers follow the display slots.
						number += 10;
					}
				}
			}
			if (ReihenfolgeGeändert != null)
				ReihenfolgeGeändert(this, null);
		}

		/// <summary>
		/// Sorts the roots, numbers them 10, 20, … and writes each work step's number to its table
		/// row inside one database transaction; children are renumbered recursively. Errors roll
		/// back and are rethrown. With the "Neu" row alone (one item) nothing happens.
		/// </summary>
		public void NeuNummerieren()
		{
			this.BeginUpdate();
			if (this.Items.Count > 1)
			{
				using (DatabaseLibrary.TransactionWrapper transaction = DatabaseLibrary.TransactionWrapper.Wrap(User.Current.Datenbankverbindung))
				{
					try
					{
						// Sorting first makes the new numbers follow the current display order.
						this.Items.Sort(true);
						this.Sorting = SortOrder.None;
						int number = 0;
						foreach (TreeListViewItem tlvi in this.Items)
						{
							if (tlvi.Tag != NeuItemTag)
							{							
								number += 10;
								tlvi.PositionsString = number.ToString();
								tlvi.SubItems[this.chPosition.Index].Text = number.ToString();
								if (tlvi.Tag is PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition)
								{
									((PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition)tlvi.Tag).PositionsNummer = number;
									((PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition)tlvi.Tag).Row.Table.Update();
								}
								// Child dash paths are rebuilt from the new root number.
								ItemNummerieren(tlvi);
							}
						}
						// Sorting auf ascending setzten, damit jeder Nachfolger von NeuNummerieren auch den Vorteil
						// einer sortierten Liste bekommt. (weitere sorts entfallen, dann auch vorteilhaft wenn SortierMethode an- und ausgeschaltet wird)
						this.Sorting = SortOrder.Ascending;
						SortBy(this.chPosition.Index, true);
						if (ReihenfolgeGeändert != null)
							ReihenfolgeGeändert(this, null);

					}
					catch
					{
						transaction.Rollback();
						throw;
					}
				}
			}
			this.EndUpdate();
		}

		/// <summary>
		/// Walks all levels: under "20" the children become "20-10", "20-20" and grandchildren
		/// "20-10-10". Work steps also store the number and path and write their table row.
		/// </summary>
		private void ItemNummerieren(TreeListViewItem tlviParent)
		{
			int number = 0;
			foreach (TreeListViewItem tlvi in tlviParent.Items)
			{
				// Empty child rows have a single subitem, so they get no number and do not advance
				// the counter.
				if (tlvi.SubItems.Count > 1) // Neue Position nicht mit 0 versehen
				{
					number += 10;
					tlvi.PositionsString = tlviParent.PositionsString + "-" + number.ToString();
					tlvi.SubItems[this.chPosition.Index].Text = tlvi.PositionsString;
				}
				if (tlvi.Tag is PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition)
				{
					((PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition)tlvi.Tag).PositionsString = tlviParent.PositionsString + "-" + number.ToString();
					((PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition)tlvi.Tag).PositionsNummer = number;
					((PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition)tlvi.Tag).Row.Table.Update();
				}
				ItemNummerieren(tlvi);
			}
		}

		#endregion

		#region DragDrop

		/// <summary>
		/// Moves a dropped root row in front of or behind the target row, or to the end on empty
		/// space. It then renumbers and sorts. If moving is not allowed, only the base handling
		/// runs.
		/// </summary>
		protected override void OnDragDrop(DragEventArgs e)
		{
			if (!this.AllowMoveItem)
			{
				base.OnDragDrop(e);
				return;
			}
			// Collapsing first leaves only root rows in the list, so the scan below compares root
			// positions only.
			base.CollapseAll();
			base.OnDragDrop(e);
			Point p = this.PointToClient(new Point(e.X, e.Y));
			TreeListViewItem tlviRein = this.GetItemAt(p.X, p.Y);
			TechnologieTreeListViewItem tlviRaus = (TechnologieTreeListViewItem)e.Data.GetData(typeof(TechnologieTreeListViewItem));
			if (tlviRein != tlviRaus)
			{
				// Moving across a condition between positions needs confirmation; answering No
				// cancels the drop.
				if (CheckDelBedingungOnDragDrop(tlviRein, tlviRaus))
					if (MessageBox.Show(this, Sprachtools.Translate("Wenn Sie diese Position verschieben, gehen die Bedingungen zwischen den Positionen verloren.{0}Prüfen Sie nach dem Verschieben die Bedingungen.{1}Verschiebung der Position durchführen?", System.Environment.NewLine, System.Environment.NewLine), Sprachtools.Translate("Verschieben"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
						return;

				// If the dragged row comes first in the scan it moved down and goes behind the
				// target; otherwise it goes in front. For example, dragging row 1 onto row 3
				// inserts it behind row 3.
				bool tlviReinIstEigenTlviRaus = true;
				for (int i = 0; i < this.Items.Count; i++)
				{
					if (this.Items[i] == tlviRaus)
					{
						tlviReinIstEigenTlviRaus = false;
						break;
					}
					if (this.Items[i] == tlviRein)
					{
						break;
					}
				}
				this.Items.Remove(tlviRaus);
				if (tlviRein != null)
				{
					try
					{
						if (tlviReinIstEigenTlviRaus)
						{
							this.Items.InsertBefore(tlviRein, tlviRaus);
						}
						else
						{
							this.Items.InsertBehind(tlviRein, tlviRaus);
						}
					}
					catch (Exception)
					{
						// A failed insert is reported as "sub-items may not be moved" and ends the
						// drop.
						WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Unterelemente dürfen nicht verschoben werden."));
						return;
					}
				}
				else
				{
					// A drop below the last row appends the dragged row at the end.
					this.Items.InsertBehind(this.Items[this.Items.Count - 1], tlviRaus);
				}
				// New numbers come from the new order; sorting then aligns the display with them.
				NewPosNumber();
				this.SortBy(this.chPosition.Index, true);
				this.Update();
			}
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			// Without AllowMoveItem the effect stays unchanged, so the drop is not accepted as a
			// move.
			if (this.AllowMoveItem) e.Effect = DragDropEffects.Move;
			base.OnDragOver(e);
		}

        public TreeListViewItem LastDraggedItem
        {
            get { return lastDraggedItem; }
        }

		/// <summary>
		/// Starts a move drag only for a root row that has at least one sibling; dragging a child
		/// row only shows a notification.
		/// </summary>
		protected override void OnItemDrag(ItemDragEventArgs e)
		{
            lastDraggedItem = e.Item as TreeListViewItem;

			if (!this.AllowMoveItem)
			{
				base.OnItemDrag(e);
				return;
			}
			TreeListViewItem tlvi = lastDraggedItem;
			// A row without siblings has nowhere to move, so nothing happens, not even the base
			// handling.
			if (this.GetPrevSibling(tlvi) == null && this.GetNextSibling(tlvi) == null) return;
			if (tlvi.Level == 0)
			{
				base.OnItemDrag(e);
				this.DoDragDrop(e.Item, DragDropEffects.Move);
			}
			else
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Unterelemente dürfen nicht verschoben werden!"));
				return;
			}
		}

		private void l_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.None)
			{
				this.DoDragDrop((TreeListViewItem)((Label)sender).Tag, DragDropEffects.Move);
			}
		}

		#endregion
		
		/// <summary>
		/// Sorts the root rows (null) or one row's children by position number ascending, using a
		/// new comparer each time.
		/// </summary>
		private void ItemsSortieren(TreeListViewItem tlvi)
		{
			TreeListViewItemCollection tlvic = tlvi == null ? this.Items : tlvi.Items;

			tlvic.Comparer = new TechnologieListViewComparer();
			tlvic.Comparer.Column = this.chPosition.Index;
			tlvic.Comparer.SortOrder = SortOrder.Ascending;
			tlvic.Sort(false);
		}

		/// <summary>
		/// Every expand throws away the old children and builds them again from the Tag, so edits
		/// show up the next time a row is opened.
		/// </summary>
		private void TechnologieTreeView_BeforeExpand(object sender, TreeListViewCancelEventArgs e)
		{
			if (e.Item.Tag != null && e.Item.Tag != NeuItemTag)
			{
				// die vorhandenen Unteritems löschen
				TreeListViewItem tlvi = e.Item;
				e.Item.Items.Clear();
				UnterpositionAnfügen((TechnologieTreeListViewItem)tlvi, tlvi.Tag);
			}
		}

		#region Comparer der zum Sortieren der Tiefenstruktur benutzt wird
		/// <summary>
		/// Orders sibling rows by the last dash segment of the position column, as numbers. Rows at
		/// different depths, or with an empty last segment, compare as equal.
		/// </summary>
		class TechnologieListViewComparer : ITreeListViewItemComparer
		{
			private int column;
			public int Column
			{
				get
				{
					return column;
				}
				set
				{
					column = value;
				}
			}
			private SortOrder sortOrder;
			public SortOrder SortOrder
			{
				get
				{
					return sortOrder;
				}
				set
				{
					sortOrder = value;
				}
			}

			#region IComparer Members

			public int Compare(object x, object y)
			{
				TreeListViewItem tlviX = x as TreeListViewItem;
				TreeListViewItem tlviY = y as TreeListViewItem;

				// A null Tag, such as an empty child row, sorts before rows that have a Tag.
				if (tlviX == null || tlviY == null) return 0;
				if (tlviX.Tag == null) return -1;
				if (tlviY.Tag == null) return 1;

				string[] s1 = tlviX.SubItems[column].Text.Split('-');
				string[] s2 = tlviY.SubItems[column].Text.Split('-');
				if (s1.Length == s2.Length)
				{
					if (s1[s1.Length - 1].ToString() != "" && s2[s2.Length - 1].ToString() != "")
					{
						// For example, "20-10" against "20-30" compares 10 with 30 and returns -1
						// when ascending; descending flips the sign.
						if (int.Parse(s1[s1.Length - 1]) < int.Parse(s2[s2.Length - 1]))
						{
							if (SortOrder != SortOrder.Ascending)
							{
								return 1;
							}
							else
							{
								return -1;
							}
						}
						else if (int.Parse(s1[s1.Length - 1]) > int.Parse(s2[s2.Length - 1]))
						{
							if (SortOrder != SortOrder.Ascending)
							{
								return -1;
							}
							else
							{
								return 1;
							}
						}
						else
						{
							return 0;
						}
					}
					else
					{
						return 0;
					}
				}
				else
				{
					return 0;
				}
			}
			#endregion
		}
		#endregion

		/// <summary>
		/// Reports whether moving the item next to pos would break a condition between positions.
		/// Moving up from 40 to 20, it looks for a condition of 40 on a number from 20 to below 40.
		/// Moving down from 20 to 40, it checks 40 and then earlier rows down to 30 for a condition
		/// on 20.
		/// </summary>
		private bool CheckDelBedingungOnDragDrop(TreeListViewItem pos, TechnologieTreeListViewItem item)
		{
			if (pos != null && pos != item && pos.PositionsNummer != null && item.PositionsNummer != null)
			{
				if (int.Parse(pos.PositionsNummer) < int.Parse(item.PositionsNummer))
				{
					PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition otherpos = (PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition)item.Tag;
					// A step without conditions can move up freely.
					if (otherpos.BedingungCollection == null || otherpos.BedingungCollection.Count < 1) return false;
					foreach (PPS.Planung.Technologien.PositionenUndCollections.BedingungPosition bp in otherpos.BedingungCollection)
					{
						if ((bp.PosNummer >= int.Parse(pos.PositionsNummer)) && (bp.PosNummer < int.Parse(item.PositionsNummer)))
							return true;
					}
				}
				else
				{
					TreeListViewItem tlvi = pos;
					while (int.Parse(tlvi.PositionsNummer) > int.Parse(item.PositionsNummer))
					{
						PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition altepos = (PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition)tlvi.Tag;
						if (altepos.BedingungCollection != null && altepos.BedingungCollection.Count > 0)
						{
							foreach (PPS.Planung.Technologien.PositionenUndCollections.BedingungPosition bp1 in altepos.BedingungCollection)
								if (bp1.PosNummer == int.Parse(item.PositionsNummer))
									return true;
						}
						// The backward walk stops at the top of the list or at the "Neu" row.
						if (tlvi.PrevVisibleItem == null) break;
						tlvi = tlvi.PrevVisibleItem;
						if (tlvi == this.NeuItem)
							break;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Scans the flat list of visible rows backwards for the nearest row at the same level.
		/// With children expanded, this can be a row under a different parent.
		/// </summary>
		public TreeListViewItem GetPrevSibling(TreeListViewItem item)
		{
			if (item == null) return null;

			int level = item.Level;
			ListView treeView = this;

			if (treeView != null)
				for (int i = item.Index - 1; i >= 0; i--)
				{
					TreeListViewItem tlvi = treeView.Items[i] as TreeListViewItem;
					if (tlvi != null && tlvi.Level == level) return tlvi;
				}
			return null;
		}

		/// <summary>
		/// Forward counterpart of GetPrevSibling; CanMoveDown and OnItemDrag use it to see whether
		/// a root row has a neighbour.
		/// </summary>
		public TreeListViewItem GetNextSibling(TreeListViewItem item)
		{			
			if (item == null) return null;
			
			int level = item.Level;
			ListView treeView = this;

			if (treeView != null)
				for (int i = item.Index + 1; i < treeView.Items.Count; i++)
				{
					TreeListViewItem tlvi = treeView.Items[i] as TreeListViewItem;
					if (tlvi != null && tlvi.Level == level)
						return tlvi;
				}
			return null;
		}

		/// <summary>
		/// Moving needs AllowMoveItem, exactly one selected root row and a root row somewhere below
		/// it.
		/// </summary>
		public bool CanMoveDown()
		{
			return
				AllowMoveItem &&
				this.SelectedItems.Count == 1 &&
				this.SelectedItems[0].Level == 0 &&
				GetNextSibling(this.SelectedItems[0]) != null;
		}

		/// <summary>
		/// Moving up needs AllowMoveItem, exactly one selected root row and at least one row above
		/// it.
		/// </summary>
		public bool CanMoveUp()
		{
			return
				AllowMoveItem &&
				this.SelectedItems.Count == 1 &&
				this.SelectedItems[0].Level == 0 &&
				this.SelectedIndices[0] > 0;
		}

		/// <summary>
		/// Swaps the selected root row with its neighbouring root row: true moves up, false moves
		/// down. It asks before crossing conditions, renumbers, restores both rows' expanded states
		/// and reselects the moved row.
		/// </summary>
		public void MoveItem(bool bMoveUp)
		{
			if (bMoveUp && !CanMoveUp()) return;
			if (!bMoveUp && !CanMoveDown()) return;

			this.BeginUpdate();

            TechnologieTreeListViewItem movedItem = this.SelectedItems[0] as TechnologieTreeListViewItem;
			bool bExpanded = movedItem.IsExpanded;
			// Collapsing the moved row first makes the next visible row its root sibling.
			movedItem.CollapseAll(); // besser als gar nichts...
			bool bExpandedTarget = false;

			TreeListViewItem target;

			if (bMoveUp)
			{
				// Walks up through visible rows until it reaches a root row, which becomes the
				// target.
				target = movedItem.PrevVisibleItem;
				try
				{
                    // mit "while (target is TechnologieTreeListViewItem) {" nicht umsetzten,
                    // da Technologie dann nicht auf NeuItem upcastet werden kann
                    while (target.Level != 0)
                    {
                        target = target.PrevVisibleItem;
                    }
					bExpandedTarget = target.IsExpanded;
				}
				catch
				{
					// If the walk fails, the whole tree is collapsed.
					this.CollapseAll();
				}
				target.CollapseAll();
			}
			else
			{
				// For a downward move, the row right after the collapsed row is the next root, and
				// it becomes the target.
				bExpandedTarget = movedItem.NextVisibleItem.IsExpanded;
				movedItem.NextVisibleItem.CollapseAll();
				target = movedItem.NextVisibleItem;
			}
			// The "Neu" row never takes part in a swap.
			if (target != null && movedItem != null && target != NeuItem && movedItem != NeuItem)
			{
				if (CheckDelBedingungOnDragDrop(target, movedItem))
					if (MessageBox.Show(this, Sprachtools.Translate("Achtung! Wenn Sie die diese Position verschieben gehen die Bedingungen zwischen den Positionen verloren!{0}Sie sollten nach dem Verschieben die Bedingungen prüfen!{1}Verschiebung der Position durchführen?", System.Environment.NewLine, System.Environment.NewLine), Sprachtools.Translate("Verschieben"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						if (bExpanded) movedItem.Expand();
						if (bExpandedTarget) target.Expand();
						this.EndUpdate();
						return;
					}

				this.Items.Remove(movedItem);
				if (bMoveUp)
					this.Items.InsertBefore(target, movedItem);
				else
					this.Items.InsertBehind(target, movedItem);
				// Numbers follow the new order in the list; sorting then moves the rows to match.
				NewPosNumber();
				SortBy(this.chPosition.Index, true);
				if (bExpanded) movedItem.Expand();
				if (bExpandedTarget) target.Expand();
				// Swaps the two rows' number strings and rebuilds their children's paths. For
				// example, moving "30" above "20" gives the moved row "20" and its children
				// "20-10".
				string hString;
				hString = movedItem.PositionsNummer;
				movedItem.PositionsNummer = target.PositionsNummer;
				target.PositionsNummer = hString;
				target.PositionsString = target.PositionsNummer;
				movedItem.PositionsString = movedItem.PositionsNummer;
				ItemNummerieren(target);
				ItemNummerieren(movedItem);
			}
			this.EndUpdate();
			this.Focus();
			// The moved row is found again by reference and gets selection and focus back.
			for (int i = 0; i < this.Items.Count; i++)
			{
				if (this.Items[i] == movedItem)
				{
					this.Items[i].Selected = true;
					this.Items[i].Focused = true;
					break;
				}
			}
		}

		/// <summary>
		/// Also releases the shared optional font; the image list belongs to components and is
		/// disposed with it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				optionalFont.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Komponentendesigner generierter Code
		/// <summary>
		/// The AddRange order fixes each column's Index, which Initialize and every chX.Index
		/// lookup rely on. SpaltenGeschützt needs one entry per column, 20 in all.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PPS.Planung.Technologien.Controls.TechnologieTreeView));
			this.TechImageList = new System.Windows.Forms.ImageList(this.components);
			this.chEmpty = new System.Windows.Forms.ColumnHeader();
			this.chPosition = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chKalkSperre = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chFixeKosten = new System.Windows.Forms.ColumnHeader();
			this.chMengeFix = new System.Windows.Forms.ColumnHeader();
			this.chMengeVar = new System.Windows.Forms.ColumnHeader();
			this.chTA = new System.Windows.Forms.ColumnHeader();
			this.chWartezeit = new System.Windows.Forms.ColumnHeader();
			this.chTSLohn = new System.Windows.Forms.ColumnHeader();
			this.chTSMaschine = new System.Windows.Forms.ColumnHeader();
			this.chUebergangszeit = new System.Windows.Forms.ColumnHeader();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBauform = new System.Windows.Forms.ColumnHeader();
			this.chZeichNr = new System.Windows.Forms.ColumnHeader();
			this.chVersion = new System.Windows.Forms.ColumnHeader();
			this.chBaugruppe = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung2 = new System.Windows.Forms.ColumnHeader();
			this.chWerkbereich = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			
			// TechImageList
			// 
			this.TechImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TechImageList.ImageStream")));
			this.TechImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.TechImageList.Images.SetKeyName(0, "");
			this.TechImageList.Images.SetKeyName(1, "");
			this.TechImageList.Images.SetKeyName(2, "");
			this.TechImageList.Images.SetKeyName(3, "");
			this.TechImageList.Images.SetKeyName(4, "");
			this.TechImageList.Images.SetKeyName(5, "");
			this.TechImageList.Images.SetKeyName(6, "");
			this.TechImageList.Images.SetKeyName(7, "");
			this.TechImageList.Images.SetKeyName(8, "");
			this.TechImageList.Images.SetKeyName(9, "");
			this.TechImageList.Images.SetKeyName(TechnologieTreeView.ICON_RESSOURCENGESPERRT, "RessourcenGesperrt.ico");
            this.TechImageList.Images.SetKeyName(TechnologieTreeView.ICON_FREMD_LEISTUNG, "fremdleistung.ico");
			// 
			// chEmpty
			// 
			this.chEmpty.Text = "Struktur";
			// 
			// chPosition
			// 
			this.chPosition.Text = "Position";
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ";
			// 
			// chKalkSperre
			// 
			this.chKalkSperre.Text = "Kalk.-Sperre";
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			// 
			// chFixeKosten
			// 
			this.chFixeKosten.Text = "fixe Kosten";
			this.chFixeKosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chMengeFix
			// 
			this.chMengeFix.Text = "fixe Menge";
			this.chMengeFix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chMengeVar
			// 
			this.chMengeVar.Text = "variable Menge";
			this.chMengeVar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chTA
			// 
			this.chTA.Text = "TS";
			this.chTA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chWartezeit
			// 
			this.chWartezeit.Text = "Wartezeit";
			this.chWartezeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chTSLohn
			// 
			this.chTSLohn.Text = "TWP Lohn";
			this.chTSLohn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chTSMaschine
			// 
			this.chTSMaschine.Text = "TMP Maschine";
			this.chTSMaschine.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chUebergangszeit
			// 
			this.chUebergangszeit.Text = "Übergangszeit";
			this.chUebergangszeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nummer";
			// 
			// chBauform
			// 
			this.chBauform.Text = "Bauform";
			// 
			// chZeichNr
			// 
			this.chZeichNr.Text = "Zeichnungsnummer";
			this.chZeichNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chVersion
			// 
			this.chVersion.Text = "Version";
			this.chVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chBaugruppe
			// 
			this.chBaugruppe.Text = "enthält Baugruppen";
			// 
			// chBezeichnung2
			// 
			this.chBezeichnung2.Text = "Bezeichnung 2";
			// 
			// chWerkbereich
			// 
			this.chWerkbereich.Text = "Werkbereich";
			// 
			// Columns
			// 
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																			   this.chEmpty,
																			   this.chTyp,
																			   this.chPosition,
																			   this.chKalkSperre,
																			   this.chNummer,
																			   this.chBezeichnung,
																			   this.chBezeichnung2,
																			   this.chBauform,
																			   this.chFixeKosten,
																			   this.chMengeVar,
																			   this.chMengeFix,
																			   this.chTA,
																			   this.chTSLohn,
																			   this.chTSMaschine,
																			   this.chWartezeit,
																			   this.chUebergangszeit,
																			   this.chZeichNr,
																			   this.chVersion,
																			   this.chBaugruppe,
																			   this.chWerkbereich});
			base.SpaltenGeschützt = new int[]
												{
													0,   // this.chEmpty,
													0,   // this.chTyp,
													0,   // this.chPosition,
													0,   // this.chKalkSperre,
													0,   // this.chNummer,
													0,   // this.chBezeichnung,
													0,   // this.chBezeichnung2,
													0,   // this.chBauform,
													0,   // this.chFixeKosten,
													0,   // this.chMengeVar,
													0,   // this.chMengeFix,
													0,   // this.chTA,
													0,   // this.chTSLohn,
													0,   // this.chTSMaschine,
													0,   // this.chWartezeit,
													0,   // this.chUebergangszeit,
													0,   // this.chZeichNr,
													0,   // this.chVersion,
													0,   // this.chBaugruppe,
													0    // this.chWerkbereich
												};
			//
			// TechnologieTreeView
			//
		    this.ResumeLayout(false);
		}
		#endregion

	}
}
