/*
 * Provides a list view item that remembers a KalkulationStatus and, for the statuses of optional
 * operations, materials and assemblies, shows that status as its image. Setting the property
 * stores the value and, for those statuses only, sets ImageIndex to the status's numeric value, so
 * the list view's image list must hold matching images at those positions.
 */
using System.Windows.Forms;
using WindowsControlLibrary.Base;

namespace PPS.Planung.Technologien.Controls
{
	using PPS.Enumerations;
	
    public class OptionenListViewItem : ListViewItem
    {

        /// <summary>
        /// Backing field, stored for every value, even those that set no image.
        /// </summary>
        private KalkulationStatus kalkulationStatus;

        public KalkulationStatus KalkulationStatus
        {
            get { return kalkulationStatus; }
            set
            {
                this.kalkulationStatus = value;
                // Only these 18 optional statuses set the image; for any other value ImageIndex
                // keeps whatever it had before and is not reset. For example, a status whose
                // numeric value is 5 selects image 5 of the image list.
                if (kalkulationStatus == KalkulationStatus.AG_optional_nonSelected_el ||
                    kalkulationStatus == KalkulationStatus.AG_optional_nonSelected_fl ||
                    kalkulationStatus == KalkulationStatus.AG_optional_selected_el_elSelected ||
                    kalkulationStatus == KalkulationStatus.AG_optional_selected_fl_flSelected ||
                    kalkulationStatus == KalkulationStatus.AG_optional_nonSelected_el_fl ||
                    kalkulationStatus == KalkulationStatus.AG_optional_selected_el_fl ||
                    kalkulationStatus == KalkulationStatus.AG_optional_selected_el_fl_elSelected ||
                    kalkulationStatus == KalkulationStatus.AG_optional_selected_el_fl_flSelected ||
                    kalkulationStatus == KalkulationStatus.MAT_optional_nonSelected ||
                    kalkulationStatus == KalkulationStatus.MAT_optional_selected ||
                    kalkulationStatus == KalkulationStatus.BG_optional_nonSelected_el ||
                    kalkulationStatus == KalkulationStatus.BG_optional_nonSelected_ek ||
                    kalkulationStatus == KalkulationStatus.BG_optional_nonSelected_el_ek ||
                    kalkulationStatus == KalkulationStatus.BG_optional_selected_el_elSelected ||
                    kalkulationStatus == KalkulationStatus.BG_optional_selected_ek_ekSelected ||
                    kalkulationStatus == KalkulationStatus.BG_optional_selected_el_ek ||
                    kalkulationStatus == KalkulationStatus.BG_optional_selected_el_ek_elSelected ||
                    kalkulationStatus == KalkulationStatus.BG_optional_selected_el_ek_ekSelected)
                    ImageIndex = (int)value;
            }
        }

        /// <summary>
        /// Both constructors only forward to ListViewItem; the status starts at the enum's default
        /// value and no image is set.
        /// </summary>
        public OptionenListViewItem() : base() { }
        public OptionenListViewItem(string[] columns) : base(columns) { }
    }
}
