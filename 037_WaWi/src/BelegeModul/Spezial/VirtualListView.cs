/*
 * Runs the native list view in owner-data (virtual) mode. The control knows only a row count, and
 * rows are fetched on demand through the QueryItem event and kept in cachedItems. WndProc
 * intercepts the reflected notifications. A display-info request copies a cell's text or image
 * index into the native structure, a cache hint fills the cache ahead of time, and a drag start
 * becomes an ItemDrag event. Selection, focus and scrolling are done by sending list-view messages
 * with marshalled LVITEM structures rather than through managed items. ItemCount must be set to
 * size the cache, and Refresh empties the cache so that rows are queried again.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace BelegeModul.Spezial
{
    /// <summary>
    /// Zusammenfassung für VirtualListView.
    /// </summary>
    [System.ComponentModel.DesignerCategory( "Form" )]
    public class VirtualListView : WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView
    {
        /// <summary>
        /// Notification code of the wide-character display-info request, matched against NMHDR.code
        /// in WndProc.
        /// </summary>
        private const int LVN_GETDISPINFOW = -177;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Row count given to the native control, either in the ItemCount setter or in
        /// OnHandleCreated.
        /// </summary>
        private int itemCount = 0;

        public VirtualListView()
        {
            InitializeComponent();
            View = View.Details;
            Sorting = SortOrder.None;
        }

        /// <summary>
        /// The handler supplies the row for an index. Without a handler, every row is null and
        /// cells show no text.
        /// </summary>
        [System.ComponentModel.Category( "Data" )]
        public event QueryItemHandler QueryItem;

        [System.ComponentModel.Category( "Behavior" )]
        public virtual int ItemCount
        {
            get { return itemCount; }
            set
            {
                if ( value != itemCount )
                {
                    cachedItems = new ListViewItem[value];
                    itemCount = value;
                    if ( IsHandleCreated )
                    {
                        SetVirtualItemCount();
                    }
                }
            }
        }

        public new System.Windows.Forms.View View
        {
            get { return base.View; }
            set
            {
                // Only Details and List are accepted, because the icon views are rejected here.
                if ( value == System.Windows.Forms.View.LargeIcon ||
                  value == System.Windows.Forms.View.SmallIcon )
                {
                    throw new ArgumentException( Sprachtools.Translate( "Icon views are invalid for virtual ListViews" ), Sprachtools.Translate( "View" ) );
                }
                base.View = value;
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams style = base.CreateParams;
                // LVS_OWNERDATA makes the native control ask for row data through notifications
                // instead of storing items itself.
                style.Style |= Interop.Environment.LVS_OWNERDATA;
                return style;
            }
        }

        /// <summary>
        /// Fetches the row lazily and caches it. A null result is stored as null, so that index is
        /// queried again on the next call. An index outside the cache throws.
        /// </summary>
        public ListViewItem GetItem( int index )
        {
            ListViewItem lvi = cachedItems[index];
            if ( lvi == null )
            {
                OnQueryItem( index, out lvi );
                cachedItems[index] = lvi;
            }
            return lvi;
        }

        protected void OnDispInfoNotice( ref Message m, bool useAnsi )
        {
            Interop.LVDISPINFO info = ( Interop.LVDISPINFO ) m.GetLParam( typeof ( Interop.LVDISPINFO ) );
            string itemText = null;
            // Text is copied only when the control asks for it through the LVIF_TEXT bit.
            if ( ( info.item.mask & Interop.Environment.LVIF_TEXT ) > 0 )
            {
                ListViewItem lvi = GetItem( info.item.iItem );
                try
                {
                    itemText = lvi.SubItems[info.item.iSubItem].Text;

                    // cchTextMax counts the terminator. For example, with a buffer of 5 and the
                    // text "Seriennr", "Seri" and '\0' are written.
                    int remainingSpace = info.item.cchTextMax - 1;
                    int length = Math.Min( remainingSpace, itemText.Length );
                    string s = itemText;
                    char[] strArray = new char[length + 1];
                    s.CopyTo( 0, strArray, 0, length );
                    strArray[length] = '\0';
                    // Writes the characters as UTF-16 straight into the control's buffer, which
                    // suits the wide-character notification.
                    Marshal.Copy( strArray, 0, info.item.pszText, strArray.Length );
                }
                catch ( Exception e )
                {
                    // A null row or a subitem index beyond the row's cells ends up here; the error
                    // is traced and the buffer is not written.
                    Trace.WriteLine( "Failed to copy text name from client: " + e.ToString(), "VirtualListView.OnDispInfoNotice" );
                }
            }

            if ( ( info.item.mask & Interop.Environment.LVIF_IMAGE ) > 0 )
            {
                ListViewItem lvi = GetItem( info.item.iItem );
                try
                {
                    info.item.iImage = lvi.ImageIndex;
                    // The structure is copied back into LParam because the control reads iImage
                    // from that memory.
                    Marshal.StructureToPtr( info, m.LParam, false );
                }
                catch ( Exception e )
                {
                    Trace.WriteLine( "Failed to set image from client: " + e.ToString(), "VirtualListView.OnDispInfoNotice" );
                }
            }
            m.Result = new IntPtr( 0 );
        }

        /// <summary>
        /// Notifications handled here are not passed to the base class. All other messages go to
        /// base.WndProc, and any exception from it is traced and not rethrown.
        /// </summary>
        protected override void WndProc( ref Message m )
        {
            bool lvn;
            switch ( m.Msg )
            {
                // OCM_NOTIFY is the WM_NOTIFY the parent reflects back to this control, so the
                // list-view notifications arrive here.
                case Interop.Environment.OCM_NOTIFY:
                    Interop.NMHDR nm = ( Interop.NMHDR ) m.GetLParam( typeof( Interop.NMHDR ) );
                    switch ( nm.code )
                    {
                        case LVN_GETDISPINFOW:
                            OnDispInfoNotice( ref m, false );
                            lvn = true;
                            break;

                        case Interop.Environment.LVN_BEGINDRAG:
                            OnBeginItemDrag( MouseButtons.Left, ref m );
                            lvn = true;
                            break;

                        case Interop.Environment.LVN_BEGINRDRAG:
                            OnBeginItemDrag( MouseButtons.Right, ref m );
                            lvn = true;
                            break;

                        case Interop.Environment.LVN_ODCACHEHINT:
                            Interop.NMLVCACHEHINT cacheHint = ( Interop.NMLVCACHEHINT ) m.GetLParam( typeof( Interop.NMLVCACHEHINT ) );
                            // The hinted range tells which rows the control is about to show.
                            this.OnCacheHint( cacheHint.iFrom, cacheHint.iTo );
                            lvn = true;
                            break;
                        default:
                            lvn = false;
                            break;
                    }
                    break;
                default:
                    lvn = false;
                    break;
            }

            if ( !lvn )
            {
                try
                {
                    base.WndProc( ref m );
                }
                catch ( Exception e )
                {
                    Trace.WriteLine( string.Format( "Message {0} caused an exception: {1}", m, e.Message ) );
                }
            }
        }

        /// <summary>
        /// Fills every empty cache slot from 'from' to the end of the cache, then passes a copy of
        /// the cache array to Sort, so the cached rows keep their indices.
        /// </summary>
        private void OnCacheHint( int from, int to )
        {
            // The loop bound i is the length of the cache, not the 'to' value of the hint.
            for ( int i = cachedItems.Length, j = from; j < i; j++ )
            {
                if ( cachedItems[j] == null )
                {
                    OnQueryItem( j, out cachedItems[j] );
                }
            }
            Sort( ( ListViewItem[] ) cachedItems.Clone() );
        }

        /// <summary>
        /// Scans the array for rows without a Tag. At the first such row, firstItem is set to the
        /// next index (it stays there only while it is still 0), and the current slot is swapped
        /// with firstItem while it holds a Tag-less row. Example: [A, B(no Tag), C] gives firstItem
        /// 2, then a swap to [A, C, B]. The array passed in is changed in place and returned.
        /// </summary>
        private ListViewItem[] Sort( ListViewItem[] cachedItemsSorter )
        {
            int firstItem = 0;
            int i = 0;

            while ( i < cachedItemsSorter.Length && firstItem < cachedItemsSorter.Length )
            {
                if ( cachedItemsSorter[i] != null )
                {
                    if ( cachedItemsSorter[i].Tag == null )
                    {
                        ListViewItem temp = new ListViewItem( new string[Columns.Count] );

                        if ( firstItem == 0 ) firstItem = i + 1;

                        while ( cachedItemsSorter[i] != null && cachedItemsSorter[i].Tag == null && firstItem < cachedItemsSorter.Length )
                        {
                            temp = cachedItemsSorter[i];
                            cachedItemsSorter[i] = cachedItemsSorter[firstItem];
                            cachedItemsSorter[firstItem] = temp;
                            firstItem++;
                        }
                    }
                }
                i++;
            }
            return cachedItemsSorter;
        }

        public override void Refresh()
        {
            // Keeps the size but drops every cached row, so GetItem queries each row again when it
            // is redrawn.
            cachedItems = new ListViewItem[ cachedItems.Length ];
            base.Refresh();
        }

        private void OnQueryItem( int index, out ListViewItem lvi )
        {
            if ( QueryItem != null )
            {
                QueryItem( index, out lvi );
            }
            else
            {
                lvi = null;
            }
        }

        /// <summary>
        /// Clamps the index to the last row, clears the selection, then selects and focuses that
        /// one row. SelectedIndices is copied first so that the clearing does not change the
        /// collection being looped over.
        /// </summary>
        public new void SelectSingleItem( int index )
        {
            if ( index >= ItemCount )
            {
                index = ItemCount - 1;
            }

            int[] selected = new int[SelectedIndices.Count];
            SelectedIndices.CopyTo( selected, 0 );
            foreach ( int i in selected )
            {
                SelectItem( i, false );
            }
            SelectItem( index, true );
            FocusItem( index, true );
        }

        /// <summary>
        /// stateMask limits the change to the selection bit, so focus and other states stay as they
        /// are. The unmanaged LVITEM copy is freed in finally, and errors are traced and rethrown.
        /// </summary>
        public void SelectItem( int index, bool selected )
        {
            IntPtr p = IntPtr.Zero;
            try
            {
                try
                {
                    int state = selected ? Interop.Environment.LVIS_SELECTED : 0;

                    Interop.LVITEM item = new Interop.LVITEM();
                    item.mask = Interop.Environment.LVIF_STATE;
                    item.iItem = index;
                    item.iSubItem = 0;
                    item.state = state;
                    item.stateMask = Interop.Environment.LVIS_SELECTED;

                    p = Marshal.AllocHGlobal( Marshal.SizeOf( item.GetType() ) );
                    Marshal.StructureToPtr( item, p, true );

                    // LVM_SETITEMSTATE reads the LVITEM from unmanaged memory, which is why the
                    // structure is marshalled to p first.
                    WindowsControlLibrary.Interop.WindowsFunction.SendMessage( Handle, Interop.Environment.LVM_SETITEMSTATE, index, p.ToInt32() );
                }
                catch ( System.Exception e )
                {
                    Trace.WriteLine( "VirtualListView.SetItemState error=" + e.Message );
                    throw;
                }

            }
            finally
            {
                if ( p != IntPtr.Zero ) { Marshal.FreeHGlobal( p ); p = IntPtr.Zero; }
            }
        }

        /// <summary>
        /// Same pattern as SelectItem, but only the focus bit changes. Errors are traced and
        /// rethrown, and the memory is freed in finally.
        /// </summary>
        public void FocusItem( int index, bool focused )
        {
            IntPtr p = IntPtr.Zero;

            try
            {
                int state = focused ? Interop.Environment.LVIS_FOCUSED : 0;

                Interop.LVITEM item = new Interop.LVITEM();
                item.mask = Interop.Environment.LVIF_STATE;
                item.iItem = index;
                item.iSubItem = 0;
                item.state = state;
                item.stateMask = Interop.Environment.LVIS_FOCUSED;

                p = Marshal.AllocHGlobal( Marshal.SizeOf( item.GetType() ) );
                Marshal.StructureToPtr( item, p, true );

                WindowsControlLibrary.Interop.WindowsFunction.SendMessage( Handle, Interop.Environment.LVM_SETITEMSTATE, index, p.ToInt32() );
            }
            catch ( System.Exception e )
            {
                Trace.Write( "VLV: VirtualListView.SetItemState error=" + e.Message );
                throw;
            }
            finally
            {
                if ( p != IntPtr.Zero ) { Marshal.FreeHGlobal( p ); p = IntPtr.Zero; }
            }
        }

        /// <summary>
        /// With nothing selected, it moves to the first row; otherwise it moves one row down from
        /// the first selected row. Example: with ItemCount 5 and row 4 selected, it returns false
        /// and changes nothing.
        /// </summary>
        public override bool SelectNextItem()
        {
            int index = -1;

            if ( SelectedIndices.Count == 0 )
            {
                index = 0;
            }
            else if ( SelectedIndices[0] < ItemCount - 1 )
            {
                index = SelectedIndices[0] + 1;
            }

            if ( index != -1 )
            {
                UnselectAll();
                SelectItem( index, true );
                FocusItem( index, true );
                EnsureVisible( index );

                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears only the selection bit of each selected row through SelectItem; focus is left
        /// unchanged.
        /// </summary>
        protected override void UnselectAll()
        {
            foreach ( int index in SelectedIndices )
            {
                SelectItem( index, false );
            }
        }

        /// <summary>
        /// With nothing selected, it moves to the last row; at row 0 nothing changes.
        /// </summary>
        public override void SelectPrevItem()
        {
            int index = -1;

            if ( SelectedIndices.Count == 0 )
            {
                index = ItemCount - 1;
            }
            else if ( SelectedIndices[0] > 0 )
            {
                index = SelectedIndices[0] - 1;
            }

            if ( index != -1 )
            {
                UnselectAll();
                SelectItem( index, true );
                FocusItem( index, true );
                EnsureVisible( index );
            }
        }

        /// <summary>
        /// An index past the end is clamped to the last row before LVM_ENSUREVISIBLE scrolls to it.
        /// </summary>
        public override void EnsureVisible( int index )
        {
            // if index is past valid range, adjust it
            if ( index >= ItemCount )
            {
                index = ItemCount - 1;
            }
            WindowsControlLibrary.Interop.WindowsFunction.SendMessage( Handle, (int) (uint) Interop.Environment.LVM_ENSUREVISIBLE, index, 0 );
        }

        private void SetVirtualItemCount()
        {
            WindowsControlLibrary.Interop.WindowsFunction.SendMessage( Handle, (int) (uint) Interop.Environment.LVM_SETITEMCOUNT, itemCount, 0 );
        }

        /// <summary>
        /// Sends the count once the handle exists, so an ItemCount set earlier reaches the native
        /// control.
        /// </summary>
        protected override void OnHandleCreated( EventArgs e )
        {
            base.OnHandleCreated( e );
            SetVirtualItemCount();
        }

        protected override void OnHandleDestroyed( EventArgs e )
        {
            // Resets the count and empties the cache, so ItemCount has to be set again if the
            // control is recreated.
            ItemCount = 0;
            base.OnHandleDestroyed( e );
        }

        /// <summary>
        /// Takes the focus and, when rows exist and none is selected, selects and focuses row 0.
        /// </summary>
        public override void EnsureSelected()
        {
            Focus();
            if ( ItemCount != 0 && SelectedIndices.Count == 0 )
            {
                SelectItem( 0, true );
                FocusItem( 0, true );
            }
        }

        protected void OnBeginItemDrag( MouseButtons mouseButton, ref Message m )
        {
            Interop.NMLISTVIEW nm = ( Interop.NMLISTVIEW ) m.GetLParam( typeof( Interop.NMLISTVIEW ) );
            // Turns the native drag-start notification into the standard ItemDrag event for the
            // dragged row.
            OnItemDrag( new ItemDragEventArgs( mouseButton, nm.iItem ) );
        }

        /// <summary>
        /// Bereinigen der verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Starts empty, so GetItem throws for any index until ItemCount has been set.
        /// </summary>
        protected ListViewItem[] cachedItems = new ListViewItem[0];


        #region Vom Komponenten-Designer generierter Code


        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WindowsControlLibrary.ListView
            // 
            this.DruckenErmöglichen = false;
            this.SucheErmöglichen = false;
            this.ResumeLayout( false );
        }


        #endregion

    }

}
