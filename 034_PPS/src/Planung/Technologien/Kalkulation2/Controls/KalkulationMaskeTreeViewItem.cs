/*
 * A tree list item that stores a calculation status and shows it as its icon.
 */
using WindowsControlLibrary.SpecialControls.TreeListView;
namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
    using WindowsControlLibrary;
    using TreeListViewItem = WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem;
    using PPS.Enumerations;
    using PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkEinkaufspreisGrundlagen;
    using System.Windows.Forms;

    public class KalkulationMaskeTreeViewItem : TreeListViewItem
    {
        private KalkulationStatus kalkulationStatus;

        public KalkulationStatus KalkulationStatus
        {
            get
            {
                return this.kalkulationStatus; 
            }
            set
            {
                this.kalkulationStatus = value;
                // The enum's numeric value is used directly as the image index, so the tree's
                // image list must follow the KalkulationStatus numbering; a status with value 2
                // shows image 2.
                this.ImageIndex = (int)value;
            }
        }


        public KalkulationMaskeTreeViewItem()
        {
        }

        public KalkulationMaskeTreeViewItem(string[] columns) : base(columns)
        {
        }
    }
}
