/*
 * Provides a tree-list item that stores a calculation status next to its column texts, and a tree
 * view that derives from PPSComponentTreeView without adding behaviour of its own. The status is
 * only stored and returned here, never interpreted.
 */
using System;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
    /// <summary>
    /// Summary description for KalkulationTreeViewItem.
    /// </summary>
    public class KalkulationTreeViewItem : WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem
    {
        /// <summary>
        /// Neither constructor sets this, so a new item starts with the enum's default value until
        /// a caller assigns one.
        /// </summary>
        private PPS.Enumerations.KalkulationStatus kalkulationStatus;

        public PPS.Enumerations.KalkulationStatus KalkulationStatus
        {
            get { return kalkulationStatus; }
            set { kalkulationStatus = value; }
        }

        public KalkulationTreeViewItem()
            : base()
        {
        }

        public KalkulationTreeViewItem(String[] columns)
            : base(columns)
        {
        }
    }
    /// <summary>
    /// Summary description for KalkulationTreeView.
    /// </summary>
    public class KalkulationmaskeTreeView : PPSComponentTreeView
    {
        public KalkulationmaskeTreeView()
        {
        }
    }
    
}
