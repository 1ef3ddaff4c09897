/*
 * Shows a manufacturing technology as an editable tree list, where each top-level row is a
 * TechnologiePosition and expanding a row rebuilds its children on demand: materials, resources
 * with their pool members, assemblies with their own positions, and a Fremdleistung row.
 * Right-click, the Apps key and the keys configured in ZephirTastenBelegung build a context menu
 * or call private handlers. These handlers edit nothing themselves but raise ItemHinzufügen,
 * ItemLöschen, ItemBearbeiten and related events for the hosting form, and most menu entries
 * appear only when that event has a subscriber. Drag and drop or MoveItem reinserts a top-level
 * row. NewPosNumber then renumbers all top-level rows in steps of ten, writes the numbers into the
 * Technologie's positions and raises ReihenfolgeGeändert. ItemNummerieren derives child numbers
 * such as "20-10" from the parent, and the nested comparer sorts rows by the last number in the
 * position column.
 */
using PPS.Ressourcen.Werkzeug;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary.Misc;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fenvito;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Logging;

using PPS.Planung;
using PPS.Ressourcen;
using PPS.Ressourcen.Pool;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using PPS.Enumerations;
using PPS.Einrichtung;


namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Zusammenfassung für TechnologieTreeView.
	/// </summary>
	[DesignerCategory("Form")]
	public class TechnologieTreeView: WindowsControlLibrary.SpecialControls.EditablePPSComponentTreeView
	{
        /// <summary>
        /// Image indices into TechImageList, whose ten images (keys 0 to 9) are loaded in
        /// InitializeComponent; IconZuornung returns one of these values for every row that gets an
        /// icon, so the order of images in the resource must match these numbers.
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

        /// <summary>
        /// Created by InitializeComponent and assigned as SmallImageList in the constructor; it
        /// belongs to the components container and is disposed with it.
        /// </summary>
        private System.Windows.Forms.ImageList TechImageList;
        /// <summary>
        /// Cache behind AktEinrichtung; stays null until the first color lookup in SetColor.
        /// </summary>
        PPSEinrichtung aktEinrichtung = null;

        private System.Windows.Forms.MenuItem menuNeu;
        private System.Windows.Forms.MenuItem menuLöschen;
        private System.Windows.Forms.MenuItem menuBearbeiten;
        private System.Windows.Forms.MenuItem menuPosbearbeiten;
        private System.Windows.Forms.MenuItem menuPosbearbeitenStamm;
        private System.Windows.Forms.MenuItem menuPoskopieren;
        private System.Windows.Forms.MenuItem menuPosBaugruppeSynchronisieren;
        private System.Windows.Forms.MenuItem menuNeuNum;
        private System.Windows.Forms.MenuItem menuZuklappen;
        private System.Windows.Forms.MenuItem menuAufklappen2;
        private System.Windows.Forms.MenuItem menuAufklappen3;
        /// <summary>
        /// A single context menu reused for every right-click and Apps key; its items are cleared
        /// and rebuilt each time, so entries from the previous row never carry over.
        /// </summary>
        private System.Windows.Forms.ContextMenu contextMenuWork;
        /// <summary>
        /// Created empty in Initialize; rows checked with IsInNotEditableNodes get no context menu
        /// at all.
        /// </summary>
        private ArrayList notEditableNodes;
        /// <summary>
        /// Shared by every row marked optional and owned by this control; Dispose releases it, so
        /// rows must not keep using it after the control is gone.
        /// </summary>
        private readonly Font optionalFont = new Font( "Arial", 8, FontStyle.Bold | FontStyle.Italic );
        /// <summary>
        /// Set to true in Initialize and cleared by AllowNeuItem(false), which also takes NeuItem
        /// out of the list.
        /// </summary>
        private bool neuItemActivated;

        /// <summary>
        /// The blue "Neu" placeholder row; its Tag is NeuItemTag, and every handler compares a
        /// row's Tag against NeuItemTag to tell the placeholder from real positions.
        /// </summary>
        public readonly WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem NeuItem;
        /// <summary>
        /// Only affects the Enabled state of the new, delete, renumber, copy and synchronise
        /// entries that OnMouseUp builds; it blocks no other path.
        /// </summary>
        public bool ReadOnly;
        /// <summary>
        /// Gates drag and drop (OnItemDrag, OnDragOver, OnDragDrop) and keyboard moves through
        /// CanMoveUp and CanMoveDown.
        /// </summary>
        public bool AllowMoveItem;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Column headers; code reaches a cell through their Index, which the order of
        /// Columns.AddRange in InitializeComponent decides, not the order of these declarations.
        /// </summary>
        public System.Windows.Forms.ColumnHeader chEmpty;
        public System.Windows.Forms.ColumnHeader chPosition;
        public System.Windows.Forms.ColumnHeader chTyp;
        public System.Windows.Forms.ColumnHeader chKalkSperre;
        public System.Windows.Forms.ColumnHeader chBezeichnung;
        public System.Windows.Forms.ColumnHeader chFixeKosten;
        public System.Windows.Forms.ColumnHeader chMengeFix;
        public System.Windows.Forms.ColumnHeader chMengeVar;
        public System.Windows.Forms.ColumnHeader chUebergangszeit;
        public System.Windows.Forms.ColumnHeader chWartezeit;
        public System.Windows.Forms.ColumnHeader chTA;
        public System.Windows.Forms.ColumnHeader chTSLohn;
        public System.Windows.Forms.ColumnHeader chTSMaschine;
        public System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chBauform;
        private System.Windows.Forms.ColumnHeader chZeichNr;
        private System.Windows.Forms.ColumnHeader chBaugruppe;
        private System.Windows.Forms.ColumnHeader chBezeichnung2;

        #region events

        /// <summary>
        /// Backing delegate, null while nobody subscribes; OnMouseUp and OnKeyDown test it to
        /// decide whether to offer the delete entry, and OnLöschen raises it directly.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.ListViewEditEventHandler itemLöschenHandler;

		public event WindowsControlLibrary.SpecialControls.ListViewEditEventHandler ItemLöschen
		{
			add
			{
				itemLöschenHandler += value;
			}
			remove
			{
			    itemLöschenHandler -= value;
			}
		}

		/// <summary>
		/// Raised by OnNeu with empty event args; a null value hides the "Neu" entry in every
		/// context menu.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.ListViewEditEventHandler itemHinzufügenHandler;

		public event WindowsControlLibrary.SpecialControls.ListViewEditEventHandler ItemHinzufügen
		{
			add
			{
				itemHinzufügenHandler += value;
			}
			remove
			{
			    itemHinzufügenHandler -= value;
			}
		}

		/// <summary>
		/// Raised by OnBearbeiten; when it is null the menus also leave out the position edit, copy
		/// and master-technology entries, because those are added under the same check.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.ListViewEditEventHandler itemBearbeitenHandler;

		public event WindowsControlLibrary.SpecialControls.ListViewEditEventHandler ItemBearbeiten
		{
			add
			{
				itemBearbeitenHandler += value;
			}
			remove
			{
			    itemBearbeitenHandler -= value;
			}
		}

        /// <summary>
        /// Raised by OnPosBearbeiten, which is reached from the "{0} bearbeiten" entry, from
        /// double-click and from item activation.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.ListViewEditEventHandler itemPosBearbeitenHandler;

        public event WindowsControlLibrary.SpecialControls.ListViewEditEventHandler ItemPosBearbeiten
        {
            add
            {
                itemPosBearbeitenHandler += value;
            }
            remove
            {
                itemPosBearbeitenHandler -= value;
            }
        }

        /// <summary>
        /// Raised by OnPosBearbeitenStamm from the master-technology entry that OnMouseUp offers
        /// only for rows tagged with a Technologie.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.ListViewEditEventHandler itemPosBearbeitenStammHandler;

        public event WindowsControlLibrary.SpecialControls.ListViewEditEventHandler ItemPosBearbeitenStamm
        {
            add
            {
                itemPosBearbeitenStammHandler += value;
            }
            remove
            {
                itemPosBearbeitenStammHandler -= value;
            }
        }

        /// <summary>
        /// Raised by OnPosBaugruppeSynchronisieren; the entry appears only for Technologie rows and
        /// is disabled while ReadOnly is set.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.ListViewEditEventHandler itemPosBaugruppeSynchronisierenHandler;

        public event WindowsControlLibrary.SpecialControls.ListViewEditEventHandler ItemPosBaugruppeSynchronisieren
        {
            add
            {
                itemPosBaugruppeSynchronisierenHandler += value;
            }
            remove
            {
                itemPosBaugruppeSynchronisierenHandler -= value;
            }
        }

        /// <summary>
        /// Raised by OnPosKopieren with the first selected row.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.ListViewEditEventHandler itemPosKopierenHandler;

		public event WindowsControlLibrary.SpecialControls.ListViewEditEventHandler ItemPosKopieren
		{
			add
			{
				itemPosKopierenHandler += value;
			}
			remove
			{
			    itemPosKopierenHandler -= value;
			}
		}

        /// <summary>
        /// Signature for ReihenfolgeGeändert; NewPosNumber and NeuNummerieren both raise it with a
        /// null position after renumbering, so subscribers must not rely on the argument.
        /// </summary>
        public delegate void PosReihenfolgeGeändertEventHandler( object sender, TechnologiePosition pos );
        private PosReihenfolgeGeändertEventHandler reihenfolgeGeändertHandler;

        public event PosReihenfolgeGeändertEventHandler ReihenfolgeGeändert
        {
            add
            {
                reihenfolgeGeändertHandler += value;
            }
            remove
            {
                reihenfolgeGeändertHandler -= value;
            }
        }
        #endregion

        /// <summary>
        /// Lazily loads the settings on first use and caches them; if GetEinrichtung returns null,
        /// the next access tries again.
        /// </summary>
        public PPSEinrichtung AktEinrichtung
        {
            get
            {
                if (aktEinrichtung != null)
                {
                    return aktEinrichtung;
                }
                else
                {
                    return aktEinrichtung = PPSEinrichtung.GetEinrichtung();
                }
            }
        }

        WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung zEinrichtung = null;
        /// <summary>
        /// Same lazy caching as AktEinrichtung, for the Zephir settings object.
        /// </summary>
        public WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung ZEinrichtung
        {
            get
            {
                if (zEinrichtung != null)
                {
                    return zEinrichtung;
                }
                else
                {
                    return zEinrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
                }
            }
        }
        private string formatNKS
        {
            get
            {
                return "N" + this.ZEinrichtung.MengenAngabenNKS_PPS;
            }
        }
        /// <summary>
        /// Decimal places for time columns, read from the settings in the constructor; with 4 the
        /// format becomes "n4", so a time of 1.5 is shown as 1.5000 in the current culture's
        /// notation.
        /// </summary>
        private int zeitNKS = 4;

        /// <summary>
        /// NeuItem must exist before Initialize, because Initialize sets its color and Tag;
        /// Initialize must also run before SmallImageList is assigned, because TechImageList is
        /// created inside InitializeComponent.
        /// </summary>
        public TechnologieTreeView()
		{
            NeuItem = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem("Neu");
            // Overwrites the default of 4 with the configured number of time decimals before any
            // row is formatted.
            this.zeitNKS = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().ZeitangabenNKS;
            Initialize();
			// The image list indices match the ICON_ constants used by IconZuornung.
			this.SmallImageList = TechImageList;
            this.FullRowSelect = true;

            // Without a logged-in user the control stops here, so BeforeExpand is never hooked and
            // expanding a row does not load its children.
            if (Benutzerverwaltung.User.Current == null)
            {
                return;
            }



            // The BeforeExpand hook drives all lazy loading: each expand discards a row's children
            // and rebuilds them through UnterpositionAnfügen.
            this.BeforeExpand += new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewCancelEventHandler(TechnologieTreeView_BeforeExpand);
            this.CollapseOnDblClick = false;

        }

        #region private-Methoden

        /// <summary>
        /// Initialisiert die Komponenten des Controls
        /// </summary>
		private void Initialize()
		{
			// Creates the column headers first, so their Index values exist when the column types
			// are assigned below.
			InitializeComponent();

			//Context Menus für TreeListView
			this.ContextMenu = null;

			notEditableNodes = new ArrayList();
			contextMenuWork = new ContextMenu();

			// These entries are created once and reused in every menu, while menuBearbeiten,
			// menuPosbearbeiten and the copy and master entries are recreated per click because
			// their text or existence depends on the row.
			menuNeu = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Neu"),new System.EventHandler(this.OnNeu));
			menuLöschen = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Löschen"),new System.EventHandler(this.OnLöschen));
			menuNeuNum = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Neu nummerieren"),new System.EventHandler(this.OnPosNum));
			menuZuklappen = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Alle zuklappen"), new System.EventHandler(this.OnCollapseAll));
            menuAufklappen2 = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Alle aufklappen"), new System.EventHandler(this.OnExpandAll2));
            menuAufklappen3 = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Ebene aufklappen"), new System.EventHandler(this.OnExpandAll3));
			
            // The base sorting is switched off; SortBy below replaces any column sort with a sort
            // by position.
            this.IsSortable = false;


            neuItemActivated = true;

			NeuItem.ForeColor = System.Drawing.Color.Blue;
			NeuItem.Tag = NeuItemTag;

            // The array has 18 slots, one per column added in InitializeComponent; each slot is
            // addressed through the header's Index, so reordering AddRange changes only the
            // display order.
            WindowsControlLibrary.ZephirColumnTypes[] columnTypes = new WindowsControlLibrary.ZephirColumnTypes[18];
            columnTypes[chEmpty.Index] = WindowsControlLibrary.ZephirColumnTypes.Text;
            columnTypes[chTyp.Index] = WindowsControlLibrary.ZephirColumnTypes.Text;
            columnTypes[chPosition.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            columnTypes[chKalkSperre.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            columnTypes[chNummer.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            columnTypes[chBezeichnung.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            columnTypes[chBezeichnung2.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            columnTypes[chBauform.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            columnTypes[chMengeVar.Index] = WindowsControlLibrary.ZephirColumnTypes.Int;
            columnTypes[chMengeFix.Index] = WindowsControlLibrary.ZephirColumnTypes.Int;
            columnTypes[chFixeKosten.Index] = WindowsControlLibrary.ZephirColumnTypes.Int;
            columnTypes[chTA.Index] = WindowsControlLibrary.ZephirColumnTypes.Int;
            columnTypes[chTSLohn.Index] = WindowsControlLibrary.ZephirColumnTypes.Int;
            columnTypes[chTSMaschine.Index] = WindowsControlLibrary.ZephirColumnTypes.Int;
            columnTypes[chWartezeit.Index] = WindowsControlLibrary.ZephirColumnTypes.Int;
            columnTypes[chUebergangszeit.Index] = WindowsControlLibrary.ZephirColumnTypes.Int;
            columnTypes[chZeichNr.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            columnTypes[chBaugruppe.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            this.SetColumnTypes(columnTypes);
        }


        /// <summary>
        /// Allows creation of a new item.
        /// </summary>
        /// <param name="allow"></param>
        private void AllowNeuItem(bool allow)
		{
			neuItemActivated = allow;

			if(!allow)
			{
				this.Items.Remove(NeuItem);
			}
		}

		/// <summary>
		/// Entfernt alle Items und zeigt das New-Item wieder an.
		/// </summary>

        public override void Empty()
        {
            // Clears every row and re-adds the placeholder at the end, so after Empty the list
            // holds NeuItem alone when it is active.
            this.Items.Clear();

            if( NeuItemActivated ) this.Items.Add( NeuItem );
        }

        /// <summary>
        /// Any selected row, the placeholder or a real position, is routed to OnItemActivate, which
        /// starts OnNeu or OnPosBearbeiten; base.OnDoubleClick is not called here.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
		{
			if(this.SelectedItems.Count > 0)
			{
				if(this.SelectedItems[0] == NeuItem)
				{
					this.OnItemActivate(new EventArgs());
				}
				else if(this.SelectedItems[0] != null)
				{
					this.OnItemActivate(new EventArgs());
				}
			}
		}

        /// <summary>
        /// Ignores both arguments: every call, including the many SortBy(chPosition.Index, true)
        /// calls in this class, sorts the top-level rows ascending by position through
        /// ItemsSortieren(null).
        /// </summary>
        public override void SortBy(int column, bool ascend)
        {
            this.ItemsSortieren(null);
        }

        /// <summary>
        /// Searches only this.Items, the level that ItemsSortieren treats as the main level, and
        /// removes the first row whose Tag equals o; returning right after Remove keeps the foreach
        /// from continuing over a changed collection.
        /// </summary>
        public void RemoveItemByTag(object o)
		{
			foreach(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem item in this.Items)
			{
				if(item.Tag != null && item.Tag.Equals(o))
				{
					this.Items.Remove(item);
					return;
				}
			}
		}

		/// <summary>
		/// Removes the first row with a Tag whose LastChildIndexInListView equals index, and
		/// returns right away for the same reason as RemoveItemByTag.
		/// </summary>
		public void RemoveItemByIndex(int index)
		{
			foreach(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem item in this.Items)
			{
				if(item.Tag != null && item.LastChildIndexInListView == index)
				{
					this.Items.Remove(item);
					return;
				}
			}
		}

		#endregion

		#region Click-Events

		/// <summary>
		/// No row is passed in the event args, so the subscriber decides where the new position
		/// goes.
		/// </summary>
		private void OnNeu(object sender, EventArgs e)
		{
			if(itemHinzufügenHandler != null)
			{
				WindowsControlLibrary.SpecialControls.ListViewEditEventArgs lvea = new WindowsControlLibrary.SpecialControls.ListViewEditEventArgs();
				itemHinzufügenHandler(this,lvea);
			}
		}

		/// <summary>
		/// Collapses every row; the menus offer it next to the expand entries.
		/// </summary>
		private void OnCollapseAll(object sender, System.EventArgs e)
		{
			this.CollapseAll();
		}

		private void OnExpandAll(object sender, System.EventArgs e)
		{
            this.Visible = false;


            for (int i = 0; i < this.Items.Count; i++)
            {
                this.Items[i].Expand();
            }


            this.Visible = true;
		}

        /// <summary>
        /// The control is hidden while every top-level row is expanded to full depth, so it is not
        /// redrawn after each expansion and children loaded through BeforeExpand appear at once.
        /// </summary>
        private void OnExpandAll2(object sender, System.EventArgs e)
        {
            this.Visible = false;


            for (int i = 0; i < this.Items.Count; i++)
            {
                this.Items[i].ExpandAll();
            }


            this.Visible = true;
        }

        /// <summary>
        /// Expands every top-level row down to the Level of the selected row, for example down to
        /// level 1 when a child of a position is selected; with no selection nothing happens.
        /// </summary>
        private void OnExpandAll3(object sender, System.EventArgs e)
        {
            if (this.SelectedItems.Count == 0)
            {
                return;
            }

            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi = this.SelectedItems[0];
            this.Visible = false;


            for (int i = 0; i < this.Items.Count; i++)
            {
                this.Items[i].ExpandAllTillLevel(tlvi.Level);
            }


            this.Visible = true;
        }

		/// <summary>
		/// Passes the first selected row to the subscriber, then renumbers and collapses the tree;
		/// if the subscriber removed the row, positions 10, 30 become 10, 20.
		/// </summary>
		private void OnLöschen(object sender, System.EventArgs e)
		{
			if(itemLöschenHandler != null)
			{
				WindowsControlLibrary.SpecialControls.ListViewEditEventArgs lvea = new WindowsControlLibrary.SpecialControls.ListViewEditEventArgs(this.SelectedItems[0]);
				itemLöschenHandler(this,lvea);

				NeuNummerieren();
                CollapseAll();
            }
		}

		/// <summary>
		/// The handler check comes before the selection check; with no selection nothing is raised,
		/// otherwise only the first selected row is passed on.
		/// </summary>
		private void OnBearbeiten(object sender, System.EventArgs e)
		{
            if (itemBearbeitenHandler != null)
            {
                if (this.SelectedItems.Count == 0)
                {
                    return;
                }
                WindowsControlLibrary.SpecialControls.ListViewEditEventArgs lvea = new WindowsControlLibrary.SpecialControls.ListViewEditEventArgs(this.SelectedItems[0]);
                itemBearbeitenHandler(this, lvea);
            }
		}

        /// <summary>
        /// Same pattern as OnBearbeiten, raising ItemPosBearbeitenStamm for the first selected row.
        /// </summary>
        private void OnPosBearbeitenStamm(object sender, System.EventArgs e)
        {
            if (itemPosBearbeitenStammHandler != null)
            {
                if (this.SelectedItems.Count == 0)
                {
                    return;
                }
                WindowsControlLibrary.SpecialControls.ListViewEditEventArgs lvea = new WindowsControlLibrary.SpecialControls.ListViewEditEventArgs(this.SelectedItems[0]);
                itemPosBearbeitenStammHandler(this, lvea);
            }
        }

        /// <summary>
        /// Same pattern as OnBearbeiten, raising ItemPosBaugruppeSynchronisieren for the first
        /// selected row.
        /// </summary>
        private void OnPosBaugruppeSynchronisieren(object sender, System.EventArgs e)
        {
            if (itemPosBaugruppeSynchronisierenHandler != null)
            {
                if (this.SelectedItems.Count == 0)
                {
                    return;
                }
                WindowsControlLibrary.SpecialControls.ListViewEditEventArgs lvea = new WindowsControlLibrary.SpecialControls.ListViewEditEventArgs(this.SelectedItems[0]);
                itemPosBaugruppeSynchronisierenHandler(this, lvea);
            }
        }

		/// <summary>
		/// Reached from the "{0} bearbeiten" menu entry and from OnItemActivate for every row that
		/// is not the placeholder.
		/// </summary>
		private void OnPosBearbeiten(object sender, System.EventArgs e)
		{
			if(itemPosBearbeitenHandler != null)
            {
                if (this.SelectedItems.Count == 0)
                {
                    return;
                }
                WindowsControlLibrary.SpecialControls.ListViewEditEventArgs lvea = new WindowsControlLibrary.SpecialControls.ListViewEditEventArgs(this.SelectedItems[0]);
                itemPosBearbeitenHandler(this, lvea);
			}
		}

		/// <summary>
		/// Same pattern as OnBearbeiten, raising ItemPosKopieren for the first selected row.
		/// </summary>
		private void OnPosKopieren(object sender, System.EventArgs e)
		{
            if (itemPosKopierenHandler != null)
            {
                if (this.SelectedItems.Count == 0)
                {
                    return;
                }
                WindowsControlLibrary.SpecialControls.ListViewEditEventArgs lvea = new WindowsControlLibrary.SpecialControls.ListViewEditEventArgs(this.SelectedItems[0]);
                itemPosKopierenHandler(this, lvea);
            }
		}

		/// <summary>
		/// Menu entry "Neu nummerieren"; it renumbers without any subscriber being involved.
		/// </summary>
		private void OnPosNum(object sender, System.EventArgs e)
		{
			NeuNummerieren();
        }

        #endregion

        #region Public-Methoden

        #region PageUp-/PageDown-Methoden

        /// <summary>
        /// Moves the selection one page up through visible rows and is called from ProcessCmdKey
        /// for the configured page-up key; with no selection the first row is selected, and with no
        /// rows nothing happens.
        /// </summary>
        public override void PageUp()
        {
            if (this.Items.Count < 1)
                return;

            if (this.SelectedItems.Count == 0)
            {
                this.Items[0].Selected = true;
                this.Items[0].Focused = true;
                return;
            }

            int selIndex = this.SelectedIndices[0];
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi = this.SelectedItems[0];
            
            // Deselects from the last entry backwards, because clearing Selected takes the row out
            // of SelectedItems and would shift a forward index.
            for (int i = this.SelectedItems.Count - 1; i >= 0; i--)
            {
                this.SelectedItems[i].Selected = false;
            }

            // Rows per page equals client height divided by the height of the first row (0 counts
            // as 1), minus one so the old row stays visible; with height 300 and rows of 17 that
            // is 17, then 16 steps.
            int PageRows = this.ClientSize.Height / (this.Items[0].Bounds.Height == 0 ? 1 : this.Items[0].Bounds.Height);
            if (PageRows > 1)
                PageRows--;
            int j = 0;
            // Walks up at most PageRows visible rows and stops early at the first row; j counts
            // the steps actually taken.
            while (j < PageRows && tlvi.PrevVisibleItem != null)
            {
                j++;
                tlvi = tlvi.PrevVisibleItem;
            }

            tlvi.Selected = true;
            tlvi.Focused = true;

            // Scrolls to the index j rows above the old one, or to row 0 when that would be
            // negative.
            if (selIndex < j)
                this.EnsureVisible(0);
            else
                this.EnsureVisible(selIndex - j);

            this.Update();
        }

        /// <summary>
        /// Mirror of PageUp: walks down at most PageRows visible rows and scrolls to the old index
        /// plus the steps taken, so from index 5 with 16 steps it shows index 21.
        /// </summary>
        public override void PageDown()
        {
            if (this.Items.Count < 1)
                return;

            if (this.SelectedItems.Count == 0)
            {
                this.Items[0].Selected = true;
                this.Items[0].Focused = true;
                return;
            }

            int selIndex = this.SelectedIndices[0];
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi = this.SelectedItems[0];

            for (int i = this.SelectedItems.Count - 1; i >= 0; i--)
            {
                this.SelectedItems[i].Selected = false;
            }

            int PageRows = this.ClientSize.Height / (this.Items[0].Bounds.Height == 0 ? 1 : this.Items[0].Bounds.Height);
            if (PageRows > 1)
                PageRows--;
            int j = 0;
            while (j < PageRows && tlvi.NextVisibleItem != null)
            {
                j++;
                tlvi = tlvi.NextVisibleItem;
            }

            tlvi.Selected = true;
            tlvi.Focused = true;

            this.EnsureVisible( j + selIndex );

            this.Update();
        }

        #endregion

        /// <summary>
        /// Builds and shows the context menu for the row under the cursor on right-click, when the
        /// control is not Protected; other buttons only reach base.OnMouseUp.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
		{
			// posType first holds the row's own name for the header entry, then the translated
			// kind word used in "{0} bearbeiten"; posType2 is the label for Technologie or deeper
			// rows, and stamm is passed with the master-technology entries.
			string posType = "";
            string posType2 = "";
            string stamm = "";

            // Recreated on every mouse up, so its handler is always OnBearbeiten regardless of the
            // row type.
            menuBearbeiten = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Bearbeiten"), new System.EventHandler(this.OnBearbeiten));         

            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi = this.GetItemAt(e.X,e.Y);
			if(e.Button == MouseButtons.Right && !Protected)
			{
				contextMenuWork.MenuItems.Clear();
				// Rows registered as not editable get no menu, and the method returns before
				// base.OnMouseUp.
				if(IsInNotEditableNodes(tlvi))
				{
					return;
				}
				else if(tlvi != null &&
                    (tlvi.Tag is PPS.Planung.Arbeitsgänge.EigenleistungBaugruppe ||
                     tlvi.Tag is PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition))
				{
                    // Assembly rows get a short menu (new, edit, delete when subscribed, renumber,
                    // expand, collapse) and return before the shared tail, so the ReadOnly
                    // switches below are not applied to this menu.
                    if (itemHinzufügenHandler != null)
                    {
                        contextMenuWork.MenuItems.Add(menuNeu);
                    }

                    if (itemBearbeitenHandler != null)
                    {
                        contextMenuWork.MenuItems.Add(menuBearbeiten);
                    }
					if (itemLöschenHandler != null)
					{
						contextMenuWork.MenuItems.Add(menuLöschen);
					}
                    contextMenuWork.MenuItems.Add("-");

					contextMenuWork.MenuItems.Add(menuNeuNum);

                    contextMenuWork.MenuItems.Add(menuAufklappen2);
					contextMenuWork.MenuItems.Add(menuZuklappen);
                    

					contextMenuWork.Show(this,new System.Drawing.Point(e.X,e.Y));

                    base.OnMouseUp(e);
					return;
				}
				// For real rows the first entry is the row's own name, added without a click
				// handler as a header, followed by a separator.
				if(tlvi != null && tlvi.Tag != this.NeuItemTag)
				{
					if(tlvi.Tag is TechnologiePosition)
					{
                        // Dereferences Arbeitsgang without a null check, so every
                        // TechnologiePosition shown here is expected to have one.
                        posType = ((PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition)(tlvi.Tag)).Arbeitsgang.Bezeichnung;
						contextMenuWork.MenuItems.Add(new MenuItem(posType));

						posType = Sprachtools.Translate("Arbeitsgang");
						posType2 = Sprachtools.Translate("Arbeitsgang");
						stamm = Sprachtools.Translate("Arbeitsgang in Stammtechnologie");
					}
					else if(tlvi.Tag is Technologie)
					{
                        posType = ((PPS.Planung.Technologien.Technologie)(tlvi.Tag)).Bezeichnung;
						contextMenuWork.MenuItems.Add(new MenuItem(posType));

						posType = Sprachtools.Translate("Baugruppe");
						posType2 = Sprachtools.Translate("Baugruppe (Kopie)");
						stamm = Sprachtools.Translate("Technologie");
					}
					else if(tlvi.Tag is WaWi.Artikel.Artikelstamm.Artikel)
					{
						posType = ((WaWi.Artikel.Artikelstamm.Artikel)(tlvi.Tag)).Bezeichnung;
						contextMenuWork.MenuItems.Add(new MenuItem(posType));

						posType = Sprachtools.Translate("Material");
						posType2 = Sprachtools.Translate("Material");
						stamm = Sprachtools.Translate("Material in Stammtechnologie");
					}
					else if(tlvi.Tag is EigenleistungRessourcen)
					{
						posType = ((EigenleistungRessourcen)(tlvi.Tag)).Ressource.Bezeichnung;
						contextMenuWork.MenuItems.Add(new MenuItem(posType));

						posType = Sprachtools.Translate("Ressource");
						posType2 = Sprachtools.Translate("Ressource");
						stamm = Sprachtools.Translate("Ressource in Stammtechnologie");
					}
					else if(tlvi.Tag is Maschine)
					{
						posType = ((Maschine)(tlvi.Tag)).Bezeichnung;
						contextMenuWork.MenuItems.Add(new MenuItem(posType));

						posType = Sprachtools.Translate("Maschine");
						posType2 = Sprachtools.Translate("Maschine");
						stamm = Sprachtools.Translate("Maschine in Stammtechnologie");
					}
					else if(tlvi.Tag is Arbeitskraft)
					{
						posType = ((Arbeitskraft)(tlvi.Tag)).Bezeichnung;
						contextMenuWork.MenuItems.Add(new MenuItem(posType));

						posType = Sprachtools.Translate("Arbeitskraft");
						posType2 = Sprachtools.Translate("Arbeitskraft");
						stamm = Sprachtools.Translate("Arbeitskraft in Stammtechnologie");
					}
					else if(tlvi.Tag is FremdleistungTechPos)
					{
						posType = ((FremdleistungTechPos)(tlvi.Tag)).ArtikelBezeichnung;
						contextMenuWork.MenuItems.Add(new MenuItem(posType));

						posType = Sprachtools.Translate("Fremdleistung");
						posType2 = Sprachtools.Translate("Fremdleistung");
						stamm = Sprachtools.Translate("Fremdleistung in Stammtechnologie");
					}

					// The separator is added only when one of the type branches above added a
					// header, that is, when the Tag matched one of the listed types.
					if (contextMenuWork.MenuItems.Count > 0)
					{
						contextMenuWork.MenuItems.Add(new MenuItem(Sprachtools.Translate("-")));
					}
				}

				// The placeholder row or empty space below the rows offers only "Neu" before the
				// shared tail.
				if(tlvi == null || tlvi.Tag == this.NeuItemTag)
				{
                    if (itemHinzufügenHandler != null)
                    {
                        contextMenuWork.MenuItems.Add(menuNeu);
                    }
				}
				else
				{
					// Technologie rows and rows deeper than level 1 use posType2; only Technologie
					// differs from posType, so a sub-assembly reads "Baugruppe (Kopie) bearbeiten"
					// and a material "Material bearbeiten".
					menuPosbearbeiten = new MenuItem(Sprachtools.Translate("{0} bearbeiten", (tlvi.Tag is Technologie || tlvi.Level > 1) ? posType2 : posType), new System.EventHandler(this.OnPosBearbeiten));
                    menuPoskopieren = new MenuItem(Sprachtools.Translate("Arbeitsgang kopieren"), new System.EventHandler(this.OnPosKopieren));

					// Selects the clicked row, because every handler reached from the menu acts on
					// SelectedItems[0].
					tlvi.Selected = true;

                    if (itemHinzufügenHandler != null)
                    {
                        contextMenuWork.MenuItems.Add(menuNeu);
                    }
                    // The edit, copy and master entries all depend on the edit subscriber; the
                    // copy entry is offered even without an ItemPosKopieren subscriber, and
                    // OnPosKopieren then raises nothing.
                    if (itemBearbeitenHandler != null)
                    {
                        if (tlvi.Tag is BaugruppenPosition)
                        {
                            contextMenuWork.MenuItems.Add(menuBearbeiten);
                        }
                        contextMenuWork.MenuItems.Add(menuPosbearbeiten);
                        contextMenuWork.MenuItems.Add(menuPoskopieren);

                        // Only rows tagged with a Technologie, that is assemblies shown under a
                        // position, get the master-technology edit and synchronise entries.
                        if (tlvi.Tag is Technologie)
                        {
                            menuPosbearbeitenStamm = new MenuItem(Sprachtools.Translate("Stammtechnologie bearbeiten", stamm), new System.EventHandler(this.OnPosBearbeitenStamm));
                            contextMenuWork.MenuItems.Add(menuPosbearbeitenStamm);

                            menuPosBaugruppeSynchronisieren = new MenuItem(Sprachtools.Translate("Baugruppe mit Stammtechnologie synchronisieren", stamm), new System.EventHandler(this.OnPosBaugruppeSynchronisieren));
                            contextMenuWork.MenuItems.Add(menuPosBaugruppeSynchronisieren);
                        }
                    }
					// Delete is offered only for TechnologiePosition rows, never for materials,
					// resources or assemblies inside a position.
					if(itemLöschenHandler != null && tlvi.Tag is TechnologiePosition)
					{
						contextMenuWork.MenuItems.Add(menuLöschen);
					}
				}

                // The shared tail: renumber, collapse, expand all and expand to this level.
                contextMenuWork.MenuItems.Add("-");
				contextMenuWork.MenuItems.Add(menuNeuNum);
				contextMenuWork.MenuItems.Add(menuZuklappen);
                contextMenuWork.MenuItems.Add(menuAufklappen2);
                contextMenuWork.MenuItems.Add(menuAufklappen3);

                // The null checks are needed because menuPoskopieren and
                // menuPosBaugruppeSynchronisieren stay null until a row first creates them; the
                // edit entries are not switched by ReadOnly.
                if (menuLöschen != null)
                {
                    menuLöschen.Enabled = !ReadOnly;
                }
                if (menuNeu != null)
                {
                    menuNeu.Enabled = !ReadOnly;
                }
                if (menuNeuNum != null)
                {
                    menuNeuNum.Enabled = !ReadOnly;
                }
                if (menuPoskopieren != null)
                {
                    menuPoskopieren.Enabled = !ReadOnly;
                }
                if (menuPosBaugruppeSynchronisieren != null)
                {
                    menuPosBaugruppeSynchronisieren.Enabled = !ReadOnly;
                }

				contextMenuWork.Show(this,new System.Drawing.Point(e.X,e.Y));
			}

            // Reached after the menu is shown and for every non-right click.
            base.OnMouseUp(e);
		}

		/// <summary>
		/// Activation on the placeholder starts the add path, and on any other row the position
		/// edit path; when Protected or with no selection only the base handling runs.
		/// </summary>
		protected override void OnItemActivate(EventArgs e)
		{
			if(!Protected && this.SelectedItems.Count != 0)
			{
				if(this.SelectedItems[0].Tag == this.NeuItemTag)
				{
					this.OnNeu(this,new EventArgs());
				}
				else
				{
					OnPosBearbeiten(this,new EventArgs());
				}
			}
			base.OnItemActivate(e);
		}

		/// <summary>
		/// Return on an expanded focused row is consumed without base handling; the Apps key builds
		/// the same kind of menu as a right-click, placed at the focused row.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if(e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				if(FocusedItem != null && FocusedItem.IsExpanded)
				{
					return;
				}
			}

            else if (e.KeyCode == System.Windows.Forms.Keys.Apps)
            {
                // Here posType ends as the literal German kind word, and no copy or master entries
                // are offered, unlike the right-click menu.
                string posType = "";
                menuBearbeiten = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Bearbeiten"), new System.EventHandler(this.OnBearbeiten));
                WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi = this.FocusedItem;

                if (tlvi != null && !Protected)
				{
					// The menu is anchored at the focused row's position instead of the mouse.
					System.Drawing.Point p = tlvi.Position;
					int x, y;
					x = p.X;
					y = tlvi.Position.Y;

					contextMenuWork.MenuItems.Clear();
					// Not editable rows get no menu, and base.OnKeyDown is skipped for this key.
					if(IsInNotEditableNodes(tlvi))
					{
						return;
					}
					else if(tlvi != null &&
						(tlvi.Tag is PPS.Planung.Arbeitsgänge.EigenleistungBaugruppe ||
                         tlvi.Tag is PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition))
					{
                        // Unlike the right-click version, the assembly menu here also contains
                        // "Ebene aufklappen".
                        if (itemHinzufügenHandler != null)
                        {
                            contextMenuWork.MenuItems.Add(menuNeu);
                        }

                        if (itemBearbeitenHandler != null)
                        {
                            contextMenuWork.MenuItems.Add(menuBearbeiten);
                        }

						if(itemLöschenHandler != null)
						{
							contextMenuWork.MenuItems.Add(menuLöschen);
						}
                        contextMenuWork.MenuItems.Add("-");

						contextMenuWork.MenuItems.Add(menuNeuNum);
						contextMenuWork.MenuItems.Add(menuZuklappen);
                        contextMenuWork.MenuItems.Add(menuAufklappen2);
                        contextMenuWork.MenuItems.Add(menuAufklappen3);

                        contextMenuWork.Show(this, new System.Drawing.Point(x, y));
						return;
					}
					if(tlvi != null && tlvi.Tag != this.NeuItemTag)
					{
						if(tlvi.Tag is TechnologiePosition)
						{
                            posType = ((PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition)(tlvi.Tag)).Arbeitsgang.Bezeichnung;
                            contextMenuWork.MenuItems.Add(new MenuItem(posType));

                            posType = "Arbeitsgang";
						}
						else if(tlvi.Tag is Technologie)
						{
							posType = ((PPS.Planung.Technologien.Technologie)(tlvi.Tag)).Bezeichnung;
							contextMenuWork.MenuItems.Add(new MenuItem(posType));

							posType = "Baugruppe";
						}
						else if(tlvi.Tag is WaWi.Artikel.Artikelstamm.Artikel)
						{
							posType = ((WaWi.Artikel.Artikelstamm.Artikel)(tlvi.Tag)).Bezeichnung;
							contextMenuWork.MenuItems.Add(new MenuItem(posType));

							posType = "Material";
						}
						else if(tlvi.Tag is EigenleistungRessourcen)
						{
							posType = ((EigenleistungRessourcen)(tlvi.Tag)).Ressource.Bezeichnung;
							contextMenuWork.MenuItems.Add(new MenuItem(posType));

							posType = "Ressource";
						}
						else if(tlvi.Tag is Maschine)
						{
							posType = ((Maschine)(tlvi.Tag)).Bezeichnung;
							contextMenuWork.MenuItems.Add(new MenuItem(posType));

							posType = "Maschine";
						}
						else if(tlvi.Tag is Arbeitskraft)
						{
							posType = ((Arbeitskraft)(tlvi.Tag)).Bezeichnung;
							contextMenuWork.MenuItems.Add(new MenuItem(posType));

							posType = "Arbeitskraft";
						}
						else if(tlvi.Tag is FremdleistungTechPos)
						{
							posType = ((FremdleistungTechPos)(tlvi.Tag)).ArtikelBezeichnung;
							contextMenuWork.MenuItems.Add(new MenuItem(posType));

							posType = "Fremdleistung";
						}

						if (contextMenuWork.MenuItems.Count > 0)
						{
							contextMenuWork.MenuItems.Add(new MenuItem(Sprachtools.Translate("-")));
						}
					}

					if(tlvi == null || tlvi.Tag == this.NeuItemTag)
					{
                        if (itemHinzufügenHandler != null)
                        {
                            contextMenuWork.MenuItems.Add(menuNeu);
                        }
					}
					else
					{
						// The format text contains two spaces before "bearbeiten", so this label
						// differs from the right-click one.
						menuPosbearbeiten = new MenuItem(Sprachtools.Translate("{0}  bearbeiten", posType), new System.EventHandler(this.OnPosBearbeiten));
						tlvi.Selected = true;

                        if (itemHinzufügenHandler != null)
                        {
                            contextMenuWork.MenuItems.Add(menuNeu);
                        }

						if(itemBearbeitenHandler != null)
						{
                            if (tlvi.Tag is BaugruppenPosition)
                            {
                                contextMenuWork.MenuItems.Add(menuBearbeiten);
                            }
							contextMenuWork.MenuItems.Add(menuPosbearbeiten);
						}
                        if (itemLöschenHandler != null && tlvi.Tag is TechnologiePosition)
						{
							contextMenuWork.MenuItems.Add(menuLöschen);
						}
					}

                    contextMenuWork.MenuItems.Add("-");
					contextMenuWork.MenuItems.Add(menuNeuNum);
					contextMenuWork.MenuItems.Add(menuZuklappen);
                    contextMenuWork.MenuItems.Add(menuAufklappen2);
                    contextMenuWork.MenuItems.Add(menuAufklappen3);

                    contextMenuWork.Show(this, new System.Drawing.Point(x, y));
				}
			}


			// Reached for every key except the early returns above.
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Matches keyData against the configured keys; page up and down are handled and still
		/// passed on, while delete, new and edit return true and are consumed. When Protected, only
		/// the close key reaches the base class and all other keys return false.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
            if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.ListViewPageDown))
            {
                this.PageDown();
            }
            else if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.ListViewPageUp))
            {
                this.PageUp();
            }

			if(!Protected)
			{
				// Delete needs a selected row that is not the placeholder; OnLöschen then works on
				// the first selected row.
				if(keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Loeschen) &&
                    this.SelectedItems.Count != 0 && 
                    this.SelectedItems[0].Tag != this.NeuItemTag)
				{
					OnLöschen(this,new EventArgs());
					return true;
				}
				else if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.DatensatzNeu) ||
                    keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.DatensatzEinfuegen))
				{
                    OnNeu(this, new EventArgs());
                    return true;
                }
                else if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Bearbeiten) ||
                    keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.DatensatzNeu))
				{
					// Expands the focused row before raising the edit event, which loads its
					// children through BeforeExpand.
					WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi = this.FocusedItem;
					if(tlvi != null && !tlvi.IsExpanded)
					{
						tlvi.Expand();
					}
					OnBearbeiten(this,new EventArgs());
					return true;
				}
				else if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.TreeListViewMoveItemDown) ||
                    keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.ListViewMoveDown2))
				{
					MoveItem(true);
                }
                else if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.TreeListViewMoveItemUp) ||
                    keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.ListViewMoveUp2))
                {
                    MoveItem(false);
                }

                return base.ProcessCmdKey(ref msg, keyData);
            }
            else
            {
                // In Protected mode every key except the close key is swallowed, including the
                // move and page keys handled further up.
                if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.DatensatzSchliessen))
                {
                    return base.ProcessCmdKey(ref msg, keyData);
                }
            }
            return false;
		}

		private void SpaltengrößenAnpassen(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlviOber, WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlviUnter)
		{
			System.Drawing.Graphics g = this.CreateGraphics();
			System.Drawing.Size s = new Size(chEmpty.Width,this.Height);
			System.Drawing.Size buffer = g.MeasureString(tlviUnter.SubItems[chEmpty.Index].Text,tlviUnter.SubItems[chEmpty.Index].Font).ToSize();
			System.Drawing.Size n = new Size(s.Width + buffer.Width , this.Height);
			if( n.Width > s.Width)
			{
				s = n;
			}
			//WICHTIG
			//neu Breite setzen
			chEmpty.Width = s.Width;
		}

        /// <summary>
        /// Picks the configured color for the row kind, with white for any other kind, and applies
        /// it to the row and to every subitem, since subitems carry their own back color;
        /// RessourcenItem, for example, uses FarbeRessourcen.
        /// </summary>
        private void SetColor(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi, PPSItemKennzeichen kennz)
        {


            System.Drawing.Color c = Color.White;
            if (kennz == PPSItemKennzeichen.RessourcenItem)
            {
                c = this.AktEinrichtung.FarbeRessourcen;
            }
            else if (kennz == PPSItemKennzeichen.BaugruppenItem)
            {
                c = this.AktEinrichtung.FarbeBaugruppen;
            }
            else if (kennz == PPSItemKennzeichen.MaterialItem)
            {
                c = this.AktEinrichtung.FarbeMaterial;
            }
            else if (kennz == PPSItemKennzeichen.TechnologieItem)
            {
                c = this.AktEinrichtung.FarbeTechnologie;
            }
            else if (kennz == PPSItemKennzeichen.ArbeitsgangItem)
            {
                c = this.AktEinrichtung.FarbeArbeitsgang;
            }
            tlvi.BackColor = c;
            for (int n = 0; n < tlvi.SubItems.Count; n++)
            {
                tlvi.SubItems[n].BackColor = c;
            }
        }
        /// <summary>
        /// Symbol entsprechend Positionstyp bestimmen.
        /// </summary>
        /// <param name="posTyp">Positionstyp</param>
        /// <param name="techPos">Technologische Position</param>
        /// <returns>Index des Icons in der ImageList</returns>
        private int IconZuornung(PositionsTyp posTyp, MatBgBezug materialBaugruppenBezug, TechnologiePosition techPos)
        {
            // A work step with only Eigenleistung gets 0, with only Fremdleistung 1, and with both
            // or neither 2; a null techPos skips this block.
            if (posTyp == PositionsTyp.Arbeitsgang && techPos != null)
            {
                if (techPos.CanEigenleistung && !techPos.CanFremdleistung)
                {
                    return ICON_ARBEITSGANG_EIGEN;
                }
                else if (!techPos.CanEigenleistung && techPos.CanFremdleistung)
                {
                    return ICON_ARBEITSGANG_FREMD;
                }

                return ICON_ARBEITSGANG_EIGEN_FREMD;
            }

            // Technologie and Material rows choose by their reference: BezugAufAusbringgröße gives
            // 3 or 5, and BezugAufDurchführungen gives 4 or 6.
            if (posTyp == PositionsTyp.Technologie && materialBaugruppenBezug == MatBgBezug.BezugAufAusbringgröße)
            {
                return ICON_TECHNOLOGIE_BEZUG_AUF_AG;
            }

            if (posTyp == PositionsTyp.Technologie && materialBaugruppenBezug == MatBgBezug.BezugAufDurchführungen)
            {
                return ICON_TECHNOLOGIE_BEZUG_AUF_TECH;
            }

            if (posTyp == PositionsTyp.Material && materialBaugruppenBezug == MatBgBezug.BezugAufAusbringgröße)
            {
                return ICON_MATERIAL_BEZUG_AUF_AG;
            }
            if (posTyp == PositionsTyp.Material && materialBaugruppenBezug == MatBgBezug.BezugAufDurchführungen)
            {
                return ICON_MATERIAL_BEZUG_AUF_TECH;
            }

            // All six resource kinds share icon 7.
            if (posTyp == PositionsTyp.Maschine || posTyp == PositionsTyp.Mitarbeiter || posTyp == PositionsTyp.Werkzeuge ||
                posTyp == PositionsTyp.LohnPool || posTyp == PositionsTyp.MaschPool || posTyp == PositionsTyp.Arbeitskraftgruppe)
            {
                return ICON_RESSOURCEN;
            }

            if (posTyp == PositionsTyp.Textzeile)
            {
                return ICON_TEXTZEILE;
            }

            if (posTyp == PositionsTyp.Meilenstein)
            {
                return ICON_MEILENSTEIN;
            }

            // Any combination not matched above, such as a Material with a null reference, falls
            // back to the text-line icon 8.
            return ICON_TEXTZEILE;
        }

        /// <summary>
        /// Returns the highest level-0 position number plus 10, so with 10, 20 and 30 it returns 40
        /// and with no rows 10; a position cell that is not a whole number makes int.Parse throw
        /// FormatException.
        /// </summary>
        public int GetMaxPosNumber()
        {
            int i = 0;

            foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi in this.Items)
            {
                if ((tlvi.Level == 0) &&
                    (tlvi.SubItems != null && tlvi.SubItems.Count >= chPosition.Index) &&
                    (int.Parse(tlvi.SubItems[chPosition.Index].Text) > i))
                {
                    i = int.Parse(tlvi.SubItems[chPosition.Index].Text);
                }
            }
            return i += 10;
        }

        /// <summary>
        /// Splits each direct child's position text at '-' and takes the last part, so "20-30"
        /// counts as 30, then returns the maximum plus 10; a parent without numbered children gives
        /// 10.
        /// </summary>
        public int GetMaxSubPosNumber(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlviParent)
        {
            int i = 0;
            string[] buffer;
            foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi in tlviParent.Items)
            {

                if ((tlvi.Level == (tlviParent.Level + 1)) &&
                    (tlvi.SubItems != null && tlvi.SubItems.Count >= chPosition.Index))
                {
                    buffer = tlvi.SubItems[chPosition.Index].Text.Split("-".ToCharArray(0, 1));
                    if (i < int.Parse(buffer[buffer.Length - 1]))
                    {
                        i = int.Parse(buffer[buffer.Length - 1]);
                    }
                }
            }
            return i += 10;
        }

		/// <summary>
		/// Writes a red, bold italic "optional" into the structure column, using the shared
		/// optionalFont.
		/// </summary>
		private void MarkItemAsOptional( 
				TechnologieTreeListViewItem tlvi	)
		{
            tlvi.SubItems[chEmpty.Index].Text = Sprachtools.Translate( "optional" );
			tlvi.SubItems[chEmpty.Index].ForeColor = Color.Red;

			tlvi.SubItems[chEmpty.Index].Font = optionalFont;
		}

		/// <summary>
		/// Only clears the text; ForeColor and Font from an earlier optional marking stay but show
		/// nothing on an empty cell.
		/// </summary>
		private void MarkItemAsNonOptional( 
				TechnologieTreeListViewItem tlvi	)
		{
			tlvi.SubItems[chEmpty.Index].Text = Sprachtools.Translate( "" );
		}

		/// <summary>
		/// Builds a top-level row for a position; the string array sized to the column count makes
		/// every SubItems index below exist.
		/// </summary>
		private TechnologieTreeListViewItem SubItemsFüllen(TechnologiePosition techPos)
		{
			TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem(new string[this.Columns.Count]);
			tlvi.AktuelleTechPosition = techPos;
			// PosNumber holds the plain number that CheckDelBedingungOnDragDrop later parses with
			// int.Parse.
			tlvi.PosNumber = techPos.PositionsNummer.ToString();
            tlvi.PosTyp = PositionsTyp.Arbeitsgang;
			tlvi.PositionsString = techPos.PositionsNummer.ToString();

			if(techPos.IsOptional)
			{
				MarkItemAsOptional( tlvi );
			}
			else
			{
				MarkItemAsNonOptional( tlvi );
			}


			// Child order is managed by ItemNummerieren and ItemsSortieren, not by automatic
			// sorting.
			tlvi.Items.Sortable = false;

			tlvi.SubItems[chPosition.Index].Text = techPos.PositionsNummer.ToString();
			tlvi.SubItems[chNummer.Index].Text = techPos.Arbeitsgang.Nummer;
			
				tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Arbeitsgang.ToString();
			
			tlvi.SubItems[chKalkSperre.Index].Text = (techPos.Kalkulationssperre ? "ja" : "nein");
				tlvi.SubItems[chBezeichnung.Index].Text = techPos.Arbeitsgang.Bezeichnung;
            tlvi.SubItems[chBezeichnung2.Index].Text = "";
                tlvi.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeige(techPos.MengeFix);
                tlvi.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeige(techPos.MengeVar);
            tlvi.SubItems[chBaugruppe.Index].Text = (techPos.BaugruppenCollection.Count == 0 ? "nein" : "ja");

            // Fixed costs appear only when they are not zero, with the configured unit-price
            // decimals; empty cells stay for zero.
            if (techPos.Arbeitsgang.FixeKosten != 0)
            {
                tlvi.SubItems[chFixeKosten.Index].Text = techPos.Arbeitsgang.FixeKosten.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS);
            }
            // Each time value is written only when present, with zeitNKS decimals; missing values
            // leave the cell empty.
            if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
            {
                tlvi.SubItems[chTA.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ToString("n" + zeitNKS);
            }
            if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
            {
                tlvi.SubItems[chWartezeit.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.ToString("n" + zeitNKS);
            }
            if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn != null)
            {
                tlvi.SubItems[chTSLohn.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.ToString("n" + zeitNKS);
            }
            if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
            {
                tlvi.SubItems[chTSMaschine.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ToString("n" + zeitNKS);
            }
            if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
            {
                tlvi.SubItems[chUebergangszeit.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ToString("n" + zeitNKS);
            }
            if (tlvi.Tag is EigenleistungBaugruppe)
            {
                tlvi.SubItems[chZeichNr.Index].Text = ((Technologie)tlvi.Tag).BasisArtikel.Zeichnungsnummer;
            }

			// An empty placeholder child gives the row an expand glyph; BeforeExpand clears it and
			// loads the real children.
			tlvi.Items.Add("");

            tlvi.ImageIndex = IconZuornung(PositionsTyp.Arbeitsgang, null, techPos);

            // Arbeitsgang color from the settings, applied to the row and every subitem.
            SetColor(tlvi, PPSItemKennzeichen.ArbeitsgangItem);

			
			// The Tag links the row to its position; handlers, the comparer and both renumbering
			// methods read it.
			tlvi.Tag = techPos;
			return tlvi;
		}

		/// <summary>
		/// Set only by the first PositionAnfügen overload; NewPosNumber finds positions in its
		/// Positioncollection by PosID, and while it is null NewPosNumber renumbers nothing and
		/// only raises the event.
		/// </summary>
		private Technologie technologie;
		/// <summary>
		/// Remembers the technology for later renumbering, adds the row at the top level, sorts its
		/// own children and then the top level by position.
		/// </summary>
		public void PositionAnfügen(TechnologiePosition techPos, Technologie technologie)
		{
			this.technologie = technologie;
			TechnologieTreeListViewItem tlvi = SubItemsFüllen(techPos);
			this.Items.Add(tlvi);

			this.ItemsSortieren(tlvi);
			this.SortBy(chPosition.Index,true);
		}

		/// <summary>
		/// The insertion point decides the order: NewPosNumber then renumbers all top-level rows,
		/// so a row inserted before the second row becomes 20.
		/// </summary>
		public void PositionAnfügen(TechnologiePosition techPos, WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem insertBefore)
		{
			this.Items.InsertBefore(insertBefore,SubItemsFüllen(techPos));
			this.NewPosNumber();
		}

		/// <summary>
		/// Adds the row as a child of rootItem, then sorts rootItem's children and the top level.
		/// </summary>
		public void PositionAnfügen(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem rootItem, TechnologiePosition techPos)
		{
			TechnologieTreeListViewItem tlvi = SubItemsFüllen(techPos);
			rootItem.Items.Add(tlvi);

			this.ItemsSortieren(rootItem);
			this.SortBy(chPosition.Index,true);
		}

		/// <summary>
		/// Refreshes a row in place while keeping its expansion: remember the state, collapse, drop
		/// the children, rewrite the cells, add the placeholder back, sort and reopen; a null row
		/// is ignored.
		/// </summary>
		public void PositionUpdate(TechnologiePosition techPos, TechnologieTreeListViewItem tlvi)
		{
            if (tlvi != null)
            {
                TechnologieTreeListViewItemAufgeklapptMerker aufgeklapptMerker;

                if (tlvi.IsExpanded)
                {
                    // The state has to be taken before Collapse; it is handed to ItemAufklappen at
                    // the end and stays null when the row was closed.
                    aufgeklapptMerker = tlvi.AufgeklapptStatusMerkenSoGutEsEbenGeht();
                    tlvi.Collapse();
                }
                else
                {
                    aufgeklapptMerker = null;
                }

                // Old children are dropped here; the placeholder added below makes the next expand
                // load them again.
                tlvi.Items.Clear();
                tlvi.AktuelleTechPosition = techPos;
                tlvi.PosTyp = PositionsTyp.Arbeitsgang;
                if (techPos.IsOptional)
                {
                    MarkItemAsOptional(tlvi);
                }
                else
                {
                    MarkItemAsNonOptional(tlvi);
                }

                tlvi.Items.Sortable = false;

                // Uses PositionsString rather than PositionsNummer, so a row showing "20-10" keeps
                // that form.
                tlvi.SubItems[chPosition.Index].Text = techPos.PositionsString;
                tlvi.SubItems[chNummer.Index].Text = techPos.Arbeitsgang.Nummer;

                tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Arbeitsgang.ToString();
                tlvi.SubItems[chKalkSperre.Index].Text = (techPos.Kalkulationssperre ? "ja" : "nein");
                tlvi.SubItems[chBezeichnung.Index].Text = techPos.Arbeitsgang.Bezeichnung;
                tlvi.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeige(techPos.MengeFix);
                tlvi.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeige(techPos.MengeVar);
                tlvi.SubItems[chBaugruppe.Index].Text = (techPos.BaugruppenCollection.Count == 0 ? "nein" : "ja");
                
                if (techPos.Arbeitsgang.FixeKosten != 0)
                {
                    tlvi.SubItems[chFixeKosten.Index].Text = techPos.Arbeitsgang.FixeKosten.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS);
                }
                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
                {
                    tlvi.SubItems[chTA.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ToString("n" + zeitNKS);
                }
                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
                {
                    tlvi.SubItems[chWartezeit.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.ToString("n" + zeitNKS);
                }
                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn != null)
                {
                    tlvi.SubItems[chTSLohn.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.ToString("n" + zeitNKS);
                }
                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
                {
                    tlvi.SubItems[chTSMaschine.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ToString("n" + zeitNKS);
                }
                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
                {
                    tlvi.SubItems[chUebergangszeit.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ToString("n" + zeitNKS);
                }

                tlvi.Items.Add("");

                tlvi.ImageIndex = IconZuornung(PositionsTyp.Arbeitsgang, null, techPos);

                tlvi.Tag = techPos;

                // Re-sorts before reopening, so the row is at its sorted place when its children
                // are shown again.
                this.SortBy(chPosition.Index, true);

                tlvi.ItemAufklappen(aufgeklapptMerker);
            }
		}

		/// <summary>
		/// Füllt das übergebene TreeListViewItem mit den Werten der Baugruppe.
		/// </summary>
		/// <param name="bgPos"></param>
		/// <returns></returns>
		public TechnologieTreeListViewItem PositionAnfügen(BaugruppenPosition bgPos)
		{
            // Returns a detached row that the caller must add itself; when the position has no
            // Technologie, an empty row without a Tag comes back.
            TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem(new string[this.Columns.Count]);

			PPS.Planung.Technologien.Technologie Tech = bgPos.Technologie; 
			if(Tech != null)
			{
				tlvi.PosNumber = Tech.Nummer.ToString();
				// Both optional states, selected and not selected, mark the row as optional.
				if ( bgPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected || 
					bgPos.OptionalSelected == OptionalSelected.OptionalAndSelected	)
				{
					this.MarkItemAsOptional( tlvi );
				}
				else
				{
					this.MarkItemAsNonOptional( tlvi );
				}

				tlvi.Items.Sortable = false;

				tlvi.SubItems[chPosition.Index].Text = tlvi.PositionsString;
				tlvi.SubItems[chNummer.Index].Text = Tech.Nummer.ToString();

				tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
				
				tlvi.SubItems[chKalkSperre.Index].Text = Sprachtools.Translate("");
				tlvi.SubItems[chBezeichnung.Index].Text = Tech.Bezeichnung;
                if (bgPos.Technologie != null && bgPos.Technologie.BasisArtikel != null && bgPos.Technologie.BasisArtikel.DefaultVariante != null)
                {
                    tlvi.SubItems[chBezeichnung2.Index].Text = bgPos.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
                }
				if (Tech.BasisArtikel != null)
				{
					tlvi.SubItems[chZeichNr.Index].Text = Tech.BasisArtikel.Zeichnungsnummer;
				}
				// The placeholder child lets the assembly expand into its technology's positions.
				tlvi.Items.Add("");

				if (bgPos.MengeFix != null)
				{
					tlvi.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeige(bgPos.MengeFix.Wert);
				}
				if (bgPos.GetMengeVar() != null )
				{
					tlvi.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeige(bgPos.GetMengeVar().Wert);
				}
				tlvi.SubItems[chFixeKosten.Index].Text = "";

                // The icon depends on the position's material and assembly reference, 3 or 4 for a
                // Technologie.
                tlvi.ImageIndex = IconZuornung(PositionsTyp.Technologie, bgPos.MaterialBaugruppenBezug, null);
				tlvi.Tag = bgPos;
			}
			return tlvi;
		}

		public TechnologieTreeListViewItem PositionAnfügen(EigenleistungBaugruppe ebg)
		{
			// Returns a detached assembly row that the caller must add; its position cell is left
			// for ItemNummerieren to fill.
			TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem( new string[this.Columns.Count] );
			tlvi.PosNumber = ebg.Baugruppe.Technologie.Nummer.ToString();

			if ( ebg.IsOptional )
			{
				MarkItemAsOptional( tlvi );
			}
			else
			{
				MarkItemAsNonOptional( tlvi );
			}

			tlvi.Items.Sortable = false;

			tlvi.SubItems[chNummer.Index].Text = ebg.Baugruppe.Technologie.Nummer.ToString();
			tlvi.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeige( ebg.MengeVar.Wert );
			tlvi.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeige( ebg.MengeFix.Wert );

			tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;

			tlvi.SubItems[chKalkSperre.Index].Text = Sprachtools.Translate("");
			tlvi.SubItems[chBezeichnung.Index].Text = ebg.Baugruppe.Technologie.Bezeichnung;
            if (ebg.Baugruppe.Technologie != null && ebg.Baugruppe.Technologie.BasisArtikel != null && ebg.Baugruppe.Technologie.BasisArtikel.DefaultVariante != null)
            {
                tlvi.SubItems[chBezeichnung2.Index].Text = ebg.Baugruppe.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
                tlvi.SubItems[chZeichNr.Index].Text = ebg.Baugruppe.Technologie.BasisArtikel.Zeichnungsnummer;
            }
            else if (ebg.Baugruppe.Technologie != null && ebg.Baugruppe.Technologie.BasisArtikel == null)
            {
                // A technology without a base article is reported to the user, but the row is
                // still returned with empty description and drawing number.
                WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Inkonsistenz gefunden:\r\nDer Baugruppe '{0} - {1}' ist kein Artikel zugeordnet.", ebg.Baugruppe.Technologie.TechnologieNummer, ebg.Baugruppe.Technologie.Bezeichnung));
            }
			tlvi.SubItems[chFixeKosten.Index].Text = "";
            tlvi.ImageIndex = IconZuornung(PositionsTyp.Technologie, ebg.BaugruppenBezug, null);
			tlvi.Items.Add("");
			tlvi.Tag = ebg;
            SetColor(tlvi, PPSItemKennzeichen.TechnologieItem);
            return tlvi;
		}

		/// <summary>
		/// Unterpositionen eines einzelnen Items anfügen.
		/// </summary>
		public void UnterpositionAnfügen(TechnologieTreeListViewItem tlvi, object tag)
		{
            // Fills a row's children according to its Tag; for a position the order is materials,
            // resources, assemblies and then the Fremdleistung row, and the later numbering 10, 20
            // follows this order. Exceptions are reported as a notification, which can leave the
            // children partly filled.
            try
            {
                ArrayList arr;
                int i, j, k;

                if (tlvi.Tag != null)
                {
                    if (tlvi.Tag is TechnologiePosition)
                    {
                        TechnologiePosition techPos = tlvi.Tag as TechnologiePosition;

                        // tag is the same object as tlvi.Tag when called from BeforeExpand;
                        // materials and assemblies are sorted in their tables before they are
                        // listed.
                        if (techPos.CanEigenleistung)
                        {
                            ((TechnologiePosition)tag).MaterialCollection.TableNeuSortieren();

                            foreach (MaterialPosition mp in ((TechnologiePosition)tag).MaterialCollection)
                            {
                                this.AddMatBgCollection(tlvi, mp, (TechnologiePosition)tag, mp.Artikel);
                            }
                            foreach (EigenleistungRessourcen elr in ((TechnologiePosition)tag).Arbeitsgang.Eigenleistung.Ressourcen)
                            {
                                this.AddRessourcen(tlvi, (TechnologiePosition)tag, elr);
                            }
                            ((TechnologiePosition)tag).BaugruppenCollection.TableNeuSortieren();
                            foreach (BaugruppenPosition bgp in ((TechnologiePosition)tag).BaugruppenCollection)
                            {
                                this.AddMatBgCollection(tlvi, bgp, (TechnologiePosition)tag, bgp.Technologie);
                            }
                        }

                        // A position that allows both kinds gets the Eigenleistung children first
                        // and the Fremdleistung row last.
                        if (techPos.CanFremdleistung)
                        {
                            this.AddFremdleistung(tlvi, techPos);
                        }
                    }
                    else if (tlvi.Tag is Technologie)
                    {
                        // Walks Positioncollection from index 0 up to the last.
                        for (i = 0; i < ((Technologie)tlvi.Tag).Positioncollection.Count; i++)
                        {
                            // Rows tagged with a Technologie (assemblies inside a position) expand
                            // into that technology's positions.
                            this.AddArbeitsgang(tlvi, ((Technologie)tlvi.Tag).Positioncollection[i]);
                        }
                    }
                    else if (tlvi.Tag is PPS.Planung.Arbeitsgänge.EigenleistungBaugruppe)
                    {
                        foreach (TechnologiePosition tp in ((EigenleistungBaugruppe)(tlvi.Tag)).Baugruppe.Technologie.Positioncollection)
                        {
                            this.AddArbeitsgang(tlvi, tp);
                        }
                    }
                    else if (tlvi.Tag is BaugruppenPosition)
                    {
                        foreach (TechnologiePosition tp in ((BaugruppenPosition)(tlvi.Tag)).Technologie.Positioncollection)
                        {
                            this.AddArbeitsgang(tlvi, tp);
                        }
                    }
					else if(tlvi.Tag is EigenleistungRessourcen)
					{
						// Pools and groups list their members; other resource types add nothing.
						this.AddSubRessourcen(tlvi, tlvi.AktuelleTechPosition, (EigenleistungRessourcen)(tlvi.Tag));
					}
				}


                // Sortieren des Subitems
                if (tlvi.Items.Count > 1 && tlvi.Items[0].Tag is Technologie)
                {
                    // When the first child is a Technologie, all children are taken out and added
                    // again in the same order, so the collection's Add runs once more for each of
                    // them.
                    arr = new ArrayList();
                    for (j = 0; j < tlvi.Items.Count; j++)
                    {
                        arr.Add(tlvi.Items[j]);
                    }
                    tlvi.Items.Clear();
                    for (k = 0; k < arr.Count; k++)
                    {
                        tlvi.Items.Add((WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem)arr[k]);
                    }
                }

                // Numbers the new children from the parent, for example "20-10" and "20-20".
                this.ItemNummerieren(tlvi);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Adds a child row for a position of an assembly's technology, with its own placeholder so
        /// it can expand in turn; a null position is skipped.
        /// </summary>
        private void AddArbeitsgang(TechnologieTreeListViewItem tlv, TechnologiePosition techPos)
        {
            if (techPos != null)
            {
                TechnologieTreeListViewItem item = new TechnologieTreeListViewItem( new string[this.Columns.Count] );
                item.AktuelleTechPosition = (TechnologiePosition)techPos;
                item.KomponentNr = techPos.Arbeitsgang.Nummer;
                if ( techPos.IsOptional )
                {
                    MarkItemAsOptional( item  );
                }
                else
                {
                    MarkItemAsNonOptional( item  );
                }


                // ab hier Subitems
                item.SubItems[chPosition.Index].Text = item.PositionsString;
                item.SubItems[chNummer.Index].Text = techPos.Arbeitsgang.Nummer;
                item.SubItems[chTyp.Index].Text = PositionsTyp.Arbeitsgang.ToString();
                item.SubItems[chKalkSperre.Index].Text = techPos.Kalkulationssperre ? "ja" : "nein";
                item.SubItems[chBezeichnung.Index].Text = techPos.Arbeitsgang.Bezeichnung;
                item.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeige(techPos.MengeVar);
                item.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeige(techPos.MengeFix);
                item.SubItems[chBaugruppe.Index].Text = (techPos.BaugruppenCollection.Count == 0 ? "nein" : "ja");
                if (techPos.Arbeitsgang.FixeKosten != 0)
                {
                    // Fixed costs here use NKSMinAnzeige, not the unit-price decimals used for
                    // top-level rows.
                    item.SubItems[chFixeKosten.Index].Text = Format.NKSMinAnzeige(techPos.Arbeitsgang.FixeKosten);
                }

                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
                {
                    item.SubItems[chTA.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ToString("n" + zeitNKS);
                }
                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn != null)
                {
                    item.SubItems[chTSLohn.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.ToString("n" + zeitNKS);
                }
                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
                {
                    item.SubItems[chTSMaschine.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ToString("n" + zeitNKS);
                }
                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
                {
                    item.SubItems[chWartezeit.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.ToString("n" + zeitNKS);
                }
                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
                {
                    item.SubItems[chUebergangszeit.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ToString("n" + zeitNKS);
                }

                item.ImageIndex = IconZuornung(PositionsTyp.Arbeitsgang, null, techPos);
                item.Tag = techPos;
                
                item.Items.Add("");

                SetColor(item, PPSItemKennzeichen.ArbeitsgangItem);

                tlv.Items.Add(item);
            }
        }

		/// <summary>
		/// The Tag becomes the tag argument, not bgPos: materials carry their Artikel and
		/// assemblies their Technologie. The menus and the Technologie branch of
		/// UnterpositionAnfügen act on that Tag.
		/// </summary>
		private void AddMatBgCollection(TechnologieTreeListViewItem parent, MatZuordnungBase bgPos, TechnologiePosition techPos, object tag)
		{
            TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem( new string[this.Columns.Count] );

			tlvi.AktuelleTechPosition = techPos;
			tlvi.KomponentNr = bgPos.Nummer;
			// Optional selected and optional not selected both count as optional.
			if(bgPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected ||
				bgPos.OptionalSelected == OptionalSelected.OptionalAndSelected)
			{
				this.MarkItemAsOptional( tlvi );
			}
			else
			{
				this.MarkItemAsNonOptional( tlvi );
			}

			if(bgPos.MengeFix != null)
			{
				tlvi.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeige(bgPos.MengeFix.Wert);
			}
			if(bgPos.GetMengeVar() != null)
			{
				tlvi.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeige(bgPos.GetMengeVar().Wert);
			}

			// mp is null for assemblies, so the material-only cells stay empty for them.
			MaterialPosition mp = bgPos as MaterialPosition;
			if(mp != null)
			{
				tlvi.SubItems[chNummer.Index].Text = mp.PrintNummer;
				tlvi.SubItems[chBezeichnung.Index].Text = mp.PrintBezeichnung;
				// Direct articles have no stored article, so description and drawing number are
				// filled only for the others.
				if(!mp.IsDirektArtikel)
				{
					tlvi.SubItems[chBezeichnung2.Index].Text = mp.Artikel.Beschreibung;
					if(mp.Artikel.BasisArtikel != null)
					{
						tlvi.SubItems[chZeichNr.Index].Text = mp.Artikel.BasisArtikel.Zeichnungsnummer;
					}
				}
			}

			
			tlvi.SubItems[chPosition.Index].Text = tlvi.PositionsString;

			if ( bgPos is MaterialPosition)
			{
				// Wenn kBS dann kenntlich machen
				if(bgPos.IsKundenbeistellung)
				{
					// Materials supplied by the customer get " (KBS)" added to the Material label.
					tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Material.Bezeichnung + " (" + Sprachtools.Translate("KBS") +")";
				}
				else
				{
					tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Material.Bezeichnung;
				}
				if(!mp.IsDirektArtikel && mp.Artikel.BasisArtikel != null)
				{
					tlvi.SubItems[chBauform.Index].Text = (bgPos as MaterialPosition).Artikel.BasisArtikel.Bauform;
				}
                tlvi.ImageIndex = IconZuornung(PositionsTyp.Material, bgPos.MaterialBaugruppenBezug, null);

                SetColor(tlvi, PPSItemKennzeichen.MaterialItem);
            }
			else if ( bgPos is BaugruppenPosition)
			{
                BaugruppenPosition bg = bgPos as BaugruppenPosition;
				tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
				tlvi.SubItems[chBezeichnung.Index].Text = bgPos.Bezeichnung;
				// The variant article is loaded with Artikel.Load for every assembly row built,
				// and only fills the second description when found.
				WaWi.Artikel.Artikelstamm.Artikel item = WaWi.Artikel.Artikelstamm.Artikel.Load(bg.VariantenID) ;
				if(item != null)
				{
					tlvi.SubItems[chBezeichnung2.Index].Text = item.Beschreibung;
				}
				tlvi.SubItems[chNummer.Index].Text = bgPos.Nummer;
				tlvi.SubItems[chBauform.Index].Text = (bgPos as BaugruppenPosition).Technologie.BasisArtikel.Bauform;
				tlvi.SubItems[chZeichNr.Index].Text = (bgPos as BaugruppenPosition).Technologie.BasisArtikel.Zeichnungsnummer;

				// Only assemblies get a placeholder child; material rows cannot expand.
				tlvi.Items.Add("");

                tlvi.ImageIndex = IconZuornung(PositionsTyp.Technologie, bgPos.MaterialBaugruppenBezug, null);

                SetColor(tlvi, PPSItemKennzeichen.TechnologieItem);
            }
            
            
            tlvi.Tag = tag;
			parent.Items.Add(tlvi);
        }

        /// <summary>
        /// Adds one resource row, whose time cells depend on the kind. Workers and wage pools show
        /// TA only as Einrichter and TSLohn only as Bearbeiter, while machines and machine pools
        /// show TSMasch and TA. Pools and groups get their members added at once.
        /// </summary>
        private void AddRessourcen(
            TechnologieTreeListViewItem parent,
            TechnologiePosition techPos,
            EigenleistungRessourcen elr)
        {
			TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem( new string[this.Columns.Count] );
			tlvi.AktuelleTechPosition = techPos;
            // This check covers workers and wage pools together, before the type-specific branches
            // below.
            if (elr.Ressource is Arbeitskraft || elr.Ressource is PPS.Ressourcen.Pool.Lohnpool)
            {
                if (elr.Einrichter && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
                {
                    tlvi.SubItems[chTA.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ToString("n" + zeitNKS);
                }
                if (elr.Bearbeiter && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn != null)
                {
                    tlvi.SubItems[chTSLohn.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.ToString("n" + zeitNKS);
                }
            }
			tlvi.SubItems[chNummer.Index].Text = elr.Ressource.Nummer;//Nummer
			tlvi.SubItems[chBezeichnung.Index].Text = elr.Ressource.Bezeichnung;//Bezeichnung
			tlvi.SubItems[chPosition.Index].Text = tlvi.PositionsString;//pos

			if(elr.Ressource is Maschine)
			{
				tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Maschine.ToString();
                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
                {
                    tlvi.SubItems[chTSMaschine.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ToString("n" + zeitNKS);
                }
                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
                {
                    tlvi.SubItems[chTA.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ToString("n" + zeitNKS);
                }
                tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Maschine, null, null);
            }
			else if(elr.Ressource is Maschinenpool)
			{
				tlvi.SubItems[chTyp.Index].Text = PositionsTyp.MaschPool.ToString();
                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
                {
                    tlvi.SubItems[chTSMaschine.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ToString("n" + zeitNKS);
                }
                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
                {
                    tlvi.SubItems[chTA.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ToString("n" + zeitNKS);
                }
                tlvi.ImageIndex = this.IconZuornung(PositionsTyp.MaschPool, null, null);
                // The pool row is filled with its machines right away; expanding it later rebuilds
                // them through the EigenleistungRessourcen branch.
                this.AddSubRessourcen(tlvi, techPos, elr);
			}
			else if(elr.Ressource is Arbeitskraft)
			{
				tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Mitarbeiter.ToString();
                tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Mitarbeiter, null, null);
            }
			else if(elr.Ressource is Lohnpool)
			{
				tlvi.SubItems[chTyp.Index].Text = PositionsTyp.LohnPool.ToString();
                tlvi.ImageIndex = this.IconZuornung(PositionsTyp.LohnPool, null, null);
                this.AddSubRessourcen(tlvi, techPos, elr);
			}
			else if(elr.Ressource is ArbeitskraftGruppe)
			{
				tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Arbeitskraftgruppe.ToString();
                tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Arbeitskraftgruppe, null, null);
                this.AddSubRessourcen(tlvi, techPos, elr);
			}
			else if(elr.Ressource is Werkzeug)
			{
				tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Werkzeuge.ToString();
                tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Werkzeuge, null, null);
			}

                    
            // Every resource row uses the resource color, whatever its kind.
            SetColor(tlvi, PPSItemKennzeichen.RessourcenItem);

            // The EigenleistungRessourcen Tag is what UnterpositionAnfügen checks to list pool and
            // group members again.
            tlvi.Tag = elr;
			parent.Items.Add(tlvi);
        }

        /// <summary>
        /// Adds one row per member of a worker group, wage pool or machine pool, tagged with the
        /// member itself; member rows have no position text, no placeholder and cannot expand.
        /// </summary>
        private void AddSubRessourcen(
            TechnologieTreeListViewItem parent,
            TechnologiePosition techPos,
            EigenleistungRessourcen elr)
        {
			TechnologieTreeListViewItem tlvi;
			if(elr.Ressource is ArbeitskraftGruppe)
			{
				foreach(Arbeitskraft ark in ((ArbeitskraftGruppe)(elr.Ressource)).ArbeitskraftListe)
				{
                    tlvi = new TechnologieTreeListViewItem( new string[this.Columns.Count] );
					tlvi.AktuelleTechPosition = techPos;
					tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Mitarbeiter.ToString();
					tlvi.SubItems[chNummer.Index].Text = ark.Nummer;//Nummer
					tlvi.SubItems[chBezeichnung.Index].Text = ark.Bezeichnung;//Bezeichnung
                    tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Mitarbeiter, null, null);
                    SetColor(tlvi, PPSItemKennzeichen.RessourcenItem);


                    tlvi.Tag = ark;
					parent.Items.Add(tlvi);
				}
			}
			else if(elr.Ressource is Lohnpool)
			{
				foreach(Arbeitskraft ark in ((Lohnpool)(elr.Ressource)).MemberList)
				{
					tlvi = new TechnologieTreeListViewItem( new string[this.Columns.Count] );
					tlvi.AktuelleTechPosition = techPos;
					tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Mitarbeiter.ToString();
					tlvi.SubItems[chNummer.Index].Text = ark.Nummer;//Nummer
					tlvi.SubItems[chBezeichnung.Index].Text = ark.Bezeichnung;//Bezeichnung
                    tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Mitarbeiter, null, null);
                    SetColor(tlvi, PPSItemKennzeichen.RessourcenItem);
				
					tlvi.Tag = ark;
					parent.Items.Add(tlvi);
				}
			}
			else if(elr.Ressource is Maschinenpool)
			{
				foreach(Maschine masch in ((Maschinenpool)(elr.Ressource)).MemberList)
				{
					tlvi = new TechnologieTreeListViewItem( new string[this.Columns.Count] );
					tlvi.AktuelleTechPosition = techPos;
					tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Maschine.ToString();
					tlvi.SubItems[chNummer.Index].Text = masch.Nummer;//Nummer
					tlvi.SubItems[chBezeichnung.Index].Text = masch.Bezeichnung;//Bezeichnung
                    tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Maschine, null, null);
                    SetColor(tlvi, PPSItemKennzeichen.RessourcenItem);

                    tlvi.Tag = masch;
					parent.Items.Add(tlvi);
				}
			}
		}

        /// <summary>
        /// Adds the single Fremdleistung row of a position, with no icon and no color; " mit
        /// Beistellungen" is added to the type when the work step is Lohnbearbeitung.
        /// </summary>
        private void AddFremdleistung(TechnologieTreeListViewItem parent, TechnologiePosition techPos)
        {
			TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem( new string[this.Columns.Count] );
			tlvi.AktuelleTechPosition = techPos;
			tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Fremdleistung.ToString();
			tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Fremdleistung.ToString() + (techPos.Arbeitsgang.IsLohnbearbeitung ? Sprachtools.Translate(" mit Beistellungen") : "");
            tlvi.SubItems[chNummer.Index].Text = techPos.FLTechPos.ArtikelNummer;//Nummer
            tlvi.SubItems[chBezeichnung.Index].Text = techPos.FLTechPos.ArtikelBezeichnung;//Bezeichnung
            tlvi.SubItems[chBezeichnung2.Index].Text = techPos.FLTechPos.ArtikelBezeichnung2;//Bezeichnung
            tlvi.SubItems[chZeichNr.Index].Text = techPos.FLTechPos.ArtikelZeichnungsnummer;//Zeichnungsnummer

               
			// The Tag is the position's FLTechPos object, which the menus check as
			// FremdleistungTechPos.
			tlvi.Tag = techPos.FLTechPos;
			parent.Items.Add(tlvi);
		}

        #endregion

		#region Sortierung,Nummern,etc.
		/// <summary>
		/// Numbers the top-level rows 10, 20, 30 in their current order and stores the numbers in
		/// the Technologie's matching position; every top-level Tag other than the placeholder is
		/// cast to TechnologiePosition, so other Tags throw here.
		/// </summary>
		public void NewPosNumber()
		{
            int posCounter = 10;
            foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem item in this.Items)
            {
                if (item.Tag != this.NeuItemTag)
                {
                    TechnologiePosition techPos = (TechnologiePosition)item.Tag;
                    TechnologiePosition tempTechPos = null;
                    if (this.technologie != null)
                    {
                        foreach (TechnologiePosition tp in this.technologie.Positioncollection)
                        {
                            // The row's position is looked up by PosID in the stored technology,
                            // so the number is written to the collection's instance and not only
                            // to the row's Tag.
                            if (tp.PosID == techPos.PosID)
                            {
                                tempTechPos = tp;
                                break;
                            }
                        }
                        if (tempTechPos != null)
                        {
                            // Writes a history entry only when the number really changes, for
                            // example "Pos. 30 -> Pos. 20" when a row moves up.
                            if (tempTechPos.PositionsNummer != posCounter)
                            {
                                History.SaveLogInfo(Sprachtools.Translate("Arbeitsgang verschoben: Pos. {0} -> Pos. {1}", tempTechPos.PositionsNummer.ToString(), posCounter.ToString()), this.technologie, HistoryTables.Technologie);
                            }
                            tempTechPos.PositionsNummer = posCounter;
                            tempTechPos.PositionsString = posCounter.ToString();
                            // Every renumbered position loses its conditions; this is why moving
                            // asks for confirmation when CheckDelBedingungOnDragDrop finds an
                            // affected condition.
                            tempTechPos.BedingungCollection = null;
                            item.SubItems[chPosition.Index].Text = posCounter.ToString();
                        }
                            // The counter grows for every real row while a technology is set, even
                            // when no matching position was found, so such a row still uses up its
                            // number.
                            posCounter += 10;
                    }
                }
            }
            if (reihenfolgeGeändertHandler != null)
            {
                reihenfolgeGeändertHandler(this, null);
            }
        }

		/// <summary>
		/// Nummeriert die Positionen neu.
		/// </summary>
		public void NeuNummerieren()
		{
			// Sorts the top level, numbers the rows 10, 20, 30, writes each TechnologiePosition's
			// number and updates its table, then numbers all children. A list with one row or none
			// is not renumbered.
			this.BeginUpdate();
			if(this.Items.Count > 1)
			{
				this.Items.Sort(true);
				this.Sorting = SortOrder.None;
				int i = 0;
				foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi in this.Items)
				{
					if(tlvi.Tag != this.NeuItemTag) 
					{
						i = i + 10;
						// The parent's PositionsString must be set before ItemNummerieren, which
						// builds the child numbers from it.
						tlvi.PositionsString = i.ToString();
						tlvi.SubItems[chPosition.Index].Text = i.ToString();

						if(tlvi.Tag is TechnologiePosition)
						{
						    ((TechnologiePosition)(tlvi.Tag)).PositionsNummer = i;
                            ((TechnologiePosition)(tlvi.Tag)).Row.Table.Update();
                        }
                        this.ItemNummerieren(tlvi);
					}
				}
				this.Sorting = SortOrder.Ascending;
				// Sorting is reset to ascending and the top level is sorted again by position
				// after the numbers change.
				this.SortBy(chPosition.Index,true); // ist beim asc. nötig
                if (reihenfolgeGeändertHandler != null)
                {
                    reihenfolgeGeändertHandler(this, null);
                }
			}
			this.EndUpdate();
		}

        /// <summary>
        /// Numbers a row's children recursively: each child with more than one subitem gets the
        /// parent string plus "-10", "-20", so the children of "20" read "20-10", "20-20" and
        /// theirs "20-10-10". Empty placeholder rows are skipped by that count.
        /// </summary>
        private void ItemNummerieren(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlviParent)
		{
            int i = 0;
			foreach ( WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi in tlviParent.Items )
			{
                if(tlvi.SubItems.Count > 1) {
                    i = i + 10;
                    tlvi.PositionsString = tlviParent.PositionsString + "-" + i.ToString();
                    tlvi.SubItems[chPosition.Index].Text = tlvi.PositionsString;
                }

                // Nested positions get the same string, the last step as number, and their table
                // updated.
                if (tlvi.Tag is TechnologiePosition) {
                    ((TechnologiePosition)(tlvi.Tag)).PositionsString = tlviParent.PositionsString + "-" + i.ToString();
                    ((TechnologiePosition)(tlvi.Tag)).PositionsNummer = i;
                    ((TechnologiePosition)(tlvi.Tag)).Row.Table.Update();
                }

				ItemNummerieren(tlvi);
			}
		}

		#region Drag & Drop

        /// <summary>
        /// Moves a dragged top-level row to the drop point: collapse all, find the row under the
        /// cursor, ask when conditions would be lost, reinsert, renumber and sort. Without
        /// AllowMoveItem only the base handling runs.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            if (!this.AllowMoveItem)
            {
                base.OnDragDrop(e);
                return;
            }
            // Collapsing first makes the visible rows line up with the top-level rows, so
            // GetItemAt finds a top-level target.
            this.CollapseAll();
            base.OnDragDrop(e);
            Point me = this.PointToClient(new Point(e.X, e.Y));
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem item = this.GetItemAt(me.X, me.Y);
            TechnologieTreeListViewItem tlviDrag = (TechnologieTreeListViewItem)e.Data.GetData(typeof(TechnologieTreeListViewItem));
            // Dropping a row onto itself does nothing.
            if (item != tlviDrag)
            {

                if (CheckDelBedingungOnDragDrop(item, tlviDrag))
                {
                    DialogResult res = MessageBox.Show(
                        Sprachtools.Translate("Achtung! Wenn Sie die diese Position verschieben gehen die Bedingungen zwischen den Positionen verloren!{0}Sie sollten nach dem Verschieben die Bedingungen prüfen!{1}Verschiebung der Position durchführen?",
                            System.Environment.NewLine, 
                            System.Environment.NewLine), 
                     Sprachtools.Translate("Verschieben?"), 
                     MessageBoxButtons.YesNo, 
                     MessageBoxIcon.Question);
                    if (res == DialogResult.No) 
                    {
                        return;
                    }
                }

                // Neuen InsertBeforeItem und Drag&Drop-Item ermitteln
                bool bmoveUp = true;
                // Whichever of target and dragged row comes first in Items decides the direction.
                // Dragging C onto A in A, B, C finds A first, inserts before A and gives C, A, B.
                // Dragging A onto C inserts behind C and gives B, C, A.
                for (int z = 0; z < this.Items.Count; z++)
                {
                    if (this.Items[z] == tlviDrag)
                    {
                        bmoveUp = false;
                        break;
                    }
                    else if (this.Items[z] == item)
                    {
                        break;
                    }
                }

                this.Items.Remove(tlviDrag);
                if (item != null)
                {
                    //Move It
                    try
                    {
                        if (bmoveUp)
                        {
                            this.Items.InsertBefore(item, tlviDrag);
                        }
                        else
                        {
                            this.Items.InsertBehind(item, tlviDrag);
                        }
                    } 
                    catch (Exception) 
                    {
                        // A failed insert is reported as a sub-item move; at this point the
                        // dragged row has already been removed from the list.
                        WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Unterelemente dürfen nicht verschoben werden!"));
                        return;
                    }
                }
                else
                {
                    // Insert Last
                    this.Items.InsertBehind(this.Items[ this.Items.Count - 1 ], tlviDrag);
                }

                this.NewPosNumber();
                this.SortBy(chPosition.Index,true);
                this.Update();
            }
        }	

		/// <summary>
		/// Offers the move effect only when moving is allowed; otherwise the effect is left to the
		/// base class.
		/// </summary>
		protected override void OnDragOver(DragEventArgs e)
		{
            if (this.AllowMoveItem)
            {
                e.Effect = DragDropEffects.Move;
            }
            base.OnDragOver(e);
		}

		/// <summary>
		/// Recorded on every drag start, even when moving is switched off.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem _lastDraggedItem;

		/// <summary>
		/// Gets the this.LastDraggedItem property
		/// </summary>
		public WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem LastDraggedItem
		{
			get { return _lastDraggedItem; }
		}

		/// <summary>
		/// Starts a drag only for level-0 rows that have another row of the same level; a row with
		/// no sibling is ignored, and deeper rows only get a notification.
		/// </summary>
		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi = (e.Item) as WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem;
			_lastDraggedItem = tlvi;
            if (!this.AllowMoveItem)
            {
                base.OnItemDrag(e);
                return;
            }
            if (this.GetPrevSibling(tlvi) == null && this.GetNextSibling(tlvi) == null)
            {
                return;
            }

            if (tlvi.Level == 0)
            {
                base.OnItemDrag(e);
                DoDragDrop(e.Item, DragDropEffects.Move);
            }
            else
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Unterelemente dürfen nicht verschoben werden!"));
            }
		}

		private void l_MouseMove(object sender, MouseEventArgs e)
		{
			if(e.Button != 0)
			{
				this.DoDragDrop((WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem)((Label)(sender)).Tag , DragDropEffects.Move);
			}
        }
        #endregion

        // Sortieren der Hauptebene oder der Unterebene
		private void ItemsSortieren(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi)
		{
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection zitems;
            if(tlvi == null) {
                zitems = this.Items;
            } else {
                zitems = tlvi.Items;			
            }

            zitems.Comparer = new TechnologieListViewComparer();
            zitems.Comparer.Column = chPosition.Index;
            zitems.Comparer.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            zitems.Sort(false);
        }

		/// <summary>
		/// Every row with a Tag loses its children on expand and gets them rebuilt, so the view
		/// shows current data and the placeholder is replaced.
		/// </summary>
		private void TechnologieTreeView_BeforeExpand(object sender, WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewCancelEventArgs e)
		{
			if(((WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem)(e.Item)).Tag != null)
			{
				WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi = e.Item;
				e.Item.Items.Clear();
				this.UnterpositionAnfügen((TechnologieTreeListViewItem)(tlvi), tlvi.Tag);
			}
        }

        /// <summary>
        /// Returns true when a move between pos and item would break a condition. Moving up, it
        /// checks the dragged position's conditions against the numbers it passes: dragging 40 onto
        /// 20 with a condition on 30 finds 30 in [20, 40).
        /// </summary>
        private bool CheckDelBedingungOnDragDrop(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem pos, TechnologieTreeListViewItem item)
        {
            if (pos != null && pos != item && pos.PosNumber != null && item.PosNumber != null)
            {
                if (int.Parse(pos.PosNumber) < int.Parse(item.PosNumber))
                {
                    TechnologiePosition tp = (TechnologiePosition)item.Tag;
                    if (tp.BedingungCollection == null || tp.BedingungCollection.Count < 1) return false;
                    foreach (BedingungPosition b in tp.BedingungCollection)
                    {
                        if (b.PosNummer >= int.Parse(pos.PosNumber) && b.PosNummer < int.Parse(item.PosNumber))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // Moving down, it walks upwards from the target while the numbers stay above
                    // the dragged one and looks for conditions that point at it. Dragging 20 onto
                    // 40 checks 40 and 30 for a condition on 20, stopping at the first row or at
                    // the placeholder.
                    WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlv = pos;
                    while (int.Parse(tlv.PosNumber) > int.Parse(item.PosNumber))
                    {
                        TechnologiePosition tp = (TechnologiePosition)tlv.Tag;
                        if (tp.BedingungCollection != null && tp.BedingungCollection.Count > 0)
                        {
                            foreach (BedingungPosition b in tp.BedingungCollection)
                            {
                                if (int.Parse(item.PosNumber) == b.PosNummer)
                                {
                                    return true;
                                }
                            }
                        }
                        if (tlv.PrevVisibleItem == null) break;
                        tlv = tlv.PrevVisibleItem;
                        if (tlv == this.NeuItem) break;
                    }

                }
            }
            return false;
        }

        /// <summary>
        /// Returns the nearest row above in the visible list with the same Level, or null at the
        /// top or for a null item.
        /// </summary>
        public WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem GetPrevSibling(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem item)
        {
            if (item == null) return null;
            int level = item.Level;
            System.Windows.Forms.ListView tlv = this;
            if (tlv != null)
            {
                for (int i = item.Index - 1; i >= 0; i--)
                {
                    WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi = (tlv.Items[i] as WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem);
                    if (tlvi != null && tlvi.Level == level)
                    {
                        return tlvi;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the nearest row below in the visible list with the same Level, or null at the
        /// bottom or for a null item.
        /// </summary>
        public WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem GetNextSibling(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem item)
        {
            if (item == null) return null;
            int level = item.Level;
            System.Windows.Forms.ListView itemsControl = this;
            if (itemsControl != null)
            {
                for (int i = item.Index + 1; i < itemsControl.Items.Count; i++)
                {
                    WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi = (itemsControl.Items[i] as WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem);
                    if (tlvi != null && tlvi.Level == level) return tlvi;
                }
            }

            return null;
        }

        /// <summary>
        /// Moving down needs moving allowed, exactly one selected top-level row and another row of
        /// that level below it.
        /// </summary>
        public bool CanMoveDown()
        {
            return (this.AllowMoveItem &&
                this.SelectedItems.Count == 1 &&
                this.SelectedItems[0].Level == 0 &&
                this.GetNextSibling(this.SelectedItems[0]) != null);
        }

        /// <summary>
        /// Moving up needs moving allowed, exactly one selected top-level row and a row index above
        /// 0.
        /// </summary>
        public bool CanMoveUp()
        {
            return (this.AllowMoveItem &&
                this.SelectedItems.Count == 1 &&
                this.SelectedItems[0].Level == 0 &&
                this.SelectedIndices[0] > 0);
        }

        /// <summary>
        /// Swaps the selected top-level row with its neighbour above or below: collapse both, ask
        /// about lost conditions, reinsert, renumber, restore expansion and select the row again.
        /// Returns at once when the move is not allowed.
        /// </summary>
        public void MoveItem(bool bMoveUp)
        {
            if (bMoveUp && !CanMoveUp())
                return;
            if (!bMoveUp && !CanMoveDown())
                return;

            this.BeginUpdate();
            TechnologieTreeListViewItem baseItem = this.SelectedItems[0] as TechnologieTreeListViewItem;
            bool baseIsExpanded = baseItem.IsExpanded;

            // collapse in case, so we would not encounter a really deep tree traverse down
            baseItem.CollapseAll();

            // Neuen InsertBeforeItem finden
            bool inserterIsExpanded = false;
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem inserter;
            if( bMoveUp ) {
                inserter = baseItem.PrevVisibleItem;
                // Moving up walks to the previous level-0 row; if the walk passes the first row,
                // the exception is caught and the whole tree collapsed.
                try {
                    while(inserter.Level!=0) 
                    {
                        inserter = inserter.PrevVisibleItem;
                    }
                    inserterIsExpanded = inserter.IsExpanded;
                } catch {
                    this.CollapseAll();
                }
                inserter.CollapseAll();

            } else {
                // The selected row is collapsed, and CanMoveDown guaranteed a sibling, so the next
                // visible row is the next top-level row.
                inserterIsExpanded = baseItem.NextVisibleItem.IsExpanded;
                baseItem.NextVisibleItem.CollapseAll();
                inserter = baseItem.NextVisibleItem;
            }

            // The placeholder is never moved and never used as the anchor of a move.
            if (inserter != null && baseItem != null && 
                inserter != this.NeuItem && baseItem != this.NeuItem)

            {
                if (CheckDelBedingungOnDragDrop(inserter, baseItem))
                {
                    if (
                        MessageBox.Show(
                            Sprachtools.Translate("Achtung! Wenn Sie die diese Position verschieben gehen die Bedingungen zwischen den Positionen verloren!{0}Sie sollten nach dem Verschieben die Bedingungen prüfen!{1}Verschiebung der Position durchführen?",
                                System.Environment.NewLine, System.Environment.NewLine), Sprachtools.Translate("Verschieben?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question
                            ) == DialogResult.No
                        )
                    {
                        // Declining restores the expansion of both rows and ends the update
                        // without changing anything.
                        if (baseIsExpanded)
                        {
                            baseItem.Expand();
                        }
                        if (inserterIsExpanded)
                        {
                            inserter.Expand();
                        }
                        this.EndUpdate();
                        return;
                    }
                }

                // Drag&Drop-Item entfernen
                this.Items.Remove(baseItem);

                // einfügen vor bzw. hinter InsertBeforeItem
                if (bMoveUp)
                {
                    this.Items.InsertBefore(inserter, baseItem);
                }
                else
                {
                    this.Items.InsertBehind(inserter, baseItem);
                }

                this.NewPosNumber();
                this.SortBy(chPosition.Index, true);
                if (baseIsExpanded)
                {
                    baseItem.Expand();
                }
                if (inserterIsExpanded)
                {
                    inserter.Expand();
                }
                // Tauschen der Items (für Nummerierung)
                string tmpPosNumber = baseItem.PosNumber;
                baseItem.PosNumber = inserter.PosNumber;
                inserter.PosNumber = tmpPosNumber;
                inserter.PositionsString = inserter.PosNumber;
                baseItem.PositionsString = baseItem.PosNumber;

                // Alle Elemente nummerieren
                this.ItemNummerieren( inserter );
                this.ItemNummerieren( baseItem );
            }

            this.EndUpdate();
            this.Focus();
            // Selects the moved row again, so a repeated key press keeps moving the same row.
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (this.Items[i] == baseItem)
                {
                    this.Items[i].Selected = true;
                    this.Items[i].Focused = true;
                    break;
                }
            }
        }			
		#endregion

		#region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// The shared optional font is owned by this control and released together with the
        /// designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                optionalFont.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order in Columns.AddRange sets each header's Index: chEmpty 0, chTyp 1, chPosition 2
        /// and so on up to chBaugruppe 17, which gives 18 columns and matches the 18 slots in
        /// Initialize; the ten image keys match the ICON_ constants.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TechnologieTreeView));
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
            this.chBaugruppe = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung2 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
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
            // 
            // Spalten
            // 
            this.chEmpty.Text = "Struktur";
            this.chPosition.Text = "Position";
            this.chTyp.Text = "Typ";
            this.chKalkSperre.Text = "Kalk.-Sperre";
            this.chBezeichnung.Text = "Bezeichnung";
            this.chFixeKosten.Text = "fixe Kosten";
            this.chFixeKosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMengeFix.Text = "fixe Menge";
            this.chMengeFix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMengeVar.Text = "variable Menge";
            this.chMengeVar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chTA.Text = "TA";
            this.chTA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chWartezeit.Text = "Wartezeit";
            this.chWartezeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chTSLohn.Text = "TS Lohn";
            this.chTSLohn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chTSMaschine.Text = "TS Maschine";
            this.chTSMaschine.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUebergangszeit.Text = "Übergangszeit";
            this.chUebergangszeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chNummer.Text = "Nummer";
            this.chBauform.Text = "Bauform";
            this.chZeichNr.Text = "Zeichnungsnummer";
            this.chZeichNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBaugruppe.Text = "enthält Baugruppen";
            this.chBezeichnung2.Text = "Bezeichnung 2";
            // 
            // TechnologieTreeView
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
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
                this.chBaugruppe});
            this.ResumeLayout(false);
        }

		#endregion

		#region Nested Types

		/// <summary>
		/// Orders rows by the number after the last '-' in one column, and only when both texts
		/// have the same number of parts.
		/// </summary>
		private class TechnologieListViewComparer : WindowsControlLibrary.SpecialControls.TreeListView.ITreeListViewItemComparer
		{
		    private int column;

		    public int Column
		    {
		        get { return this.column; }
		        set { this.column = value; }
		    }

		    private System.Windows.Forms.SortOrder sortOrder;

		    public System.Windows.Forms.SortOrder SortOrder
		    {
		        get { return this.sortOrder; }
		        set { this.sortOrder = value; }
		    }

			#region IComparer Member

			/// <summary>
			/// Rows without a Tag, such as empty placeholders, come first. "20-10" sorts before
			/// "20-30" in ascending order, while "10" against "10-20" counts as equal because the
			/// depths differ, and empty last parts also count as equal. A part that is not a number
			/// makes int.Parse throw.
			/// </summary>
			public int Compare(object x, object y)
			{
				WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem o1 = x as WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem;
				WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem o2 = y as WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem;
				if (o1 == null || o2 == null) return 0;

				if(o1.Tag == null) return -1;
				if(o2.Tag == null) return 1;

				string[] a,b;
				a = o1.SubItems[this.column].Text.Split('-');
				b = o2.SubItems[this.column].Text.Split('-');

				if(a.Length == b.Length)
				{
					if(a[a.Length-1].ToString() != "" && b[b.Length-1].ToString() != "")
					{
						if( int.Parse(a[a.Length-1]) < int.Parse(b[b.Length-1]) )
						{
							// Any order other than Ascending reverses the result, so descending
							// puts 30 before 10.
							if(SortOrder != SortOrder.Ascending) return 1; else return -1;
						}
						else if(int.Parse(a[a.Length-1]) > int.Parse(b[b.Length-1]))
						{
							if(SortOrder != SortOrder.Ascending) return -1; else return 1;
						}
						return 0;
					}
					else
					{
						return 0;
					}
				}
				return 0;
			}

			#endregion
		}

		#endregion
	}
}
