/*
 * Tree list item that carries a KalkulationStatus and derives its Selected and Optional flags from
 * it. Each status counted as Selected is also counted as Optional, so Selected implies Optional.
 * ID reads a position identifier from whatever object sits in Tag.
 */
using System.Windows.Forms;

using WindowsControlLibrary.SpecialControls.TreeListView;

using KalkulationStatus = PPS.Enumerations.KalkulationStatus;

namespace PPS.Planung.Technologien.Kalkulation.Controls
{
	public class KalkulationTreeViewItem : WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem
	{
		#region Eigenschaften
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
			}
		}

		public bool SelectedToNonSelected;


		public bool Selected
		{
			get
			{				
				// True only for the eleven optional_selected statuses across AG, BG and MAT.
				// Non-optional and optional_nonSelected statuses return false.
				return
					this.kalkulationStatus == KalkulationStatus.AG_optional_selected_el_elSelected ||
					this.kalkulationStatus == KalkulationStatus.AG_optional_selected_el_fl ||
					this.kalkulationStatus == KalkulationStatus.AG_optional_selected_el_fl_elSelected ||
					this.kalkulationStatus == KalkulationStatus.AG_optional_selected_el_fl_flSelected ||
					this.kalkulationStatus == KalkulationStatus.AG_optional_selected_fl_flSelected ||
					this.kalkulationStatus == KalkulationStatus.BG_optional_selected_ek_ekSelected ||
					this.kalkulationStatus == KalkulationStatus.BG_optional_selected_el_ek ||
					this.kalkulationStatus == KalkulationStatus.BG_optional_selected_el_ek_ekSelected ||
					this.kalkulationStatus == KalkulationStatus.BG_optional_selected_el_ek_elSelected ||
					this.kalkulationStatus == KalkulationStatus.BG_optional_selected_el_elSelected ||
					this.kalkulationStatus == KalkulationStatus.MAT_optional_selected;
				}
		}

		public int ID
		{
			get
			{
				// The identifier depends on the Tag's type. A TechnologiePosition returns its ID,
				// and a MaterialPosition or BaugruppenPosition returns its MatZuOrdnungID. Any
				// other Tag, including null (since `is` fails on null), returns 0.
				if (this.Tag is PositionenUndCollections.TechnologiePosition)
				{
					return (this.Tag as PositionenUndCollections.TechnologiePosition).ID;
				}
				else if (this.Tag is PositionenUndCollections.MaterialZuordnung.MaterialPosition)
				{
					return (this.Tag as PositionenUndCollections.MaterialZuordnung.MaterialPosition).MatZuOrdnungID;
				}
				else if (this.Tag is PositionenUndCollections.MaterialZuordnung.BaugruppenPosition)
				{
					return (this.Tag as PositionenUndCollections.MaterialZuordnung.BaugruppenPosition).MatZuOrdnungID;
				}
				else
				{
					return 0;
				}
			}			
		}
		public bool Optional
		{
			get
			{
				// Covers the same eleven selected statuses plus the seven optional_nonSelected
				// ones (three AG, three BG, one MAT), eighteen in all.
				return
					this.kalkulationStatus == KalkulationStatus.AG_optional_nonSelected_el ||
					this.kalkulationStatus == KalkulationStatus.AG_optional_nonSelected_el_fl ||
					this.kalkulationStatus == KalkulationStatus.AG_optional_nonSelected_fl ||
					this.kalkulationStatus == KalkulationStatus.AG_optional_selected_el_elSelected ||
					this.kalkulationStatus == KalkulationStatus.AG_optional_selected_el_fl ||
					this.kalkulationStatus == KalkulationStatus.AG_optional_selected_el_fl_elSelected ||
					this.kalkulationStatus == KalkulationStatus.AG_optional_selected_el_fl_flSelected ||
					this.kalkulationStatus == KalkulationStatus.AG_optional_selected_fl_flSelected ||
					this.kalkulationStatus == KalkulationStatus.BG_optional_nonSelected_ek ||
					this.kalkulationStatus == KalkulationStatus.BG_optional_nonSelected_el ||
					this.kalkulationStatus == KalkulationStatus.BG_optional_nonSelected_el_ek ||
					this.kalkulationStatus == KalkulationStatus.BG_optional_selected_ek_ekSelected ||
					this.kalkulationStatus == KalkulationStatus.BG_optional_selected_el_ek ||
					this.kalkulationStatus == KalkulationStatus.BG_optional_selected_el_ek_ekSelected ||
					this.kalkulationStatus == KalkulationStatus.BG_optional_selected_el_ek_elSelected ||
					this.kalkulationStatus == KalkulationStatus.BG_optional_selected_el_elSelected ||
					this.kalkulationStatus == KalkulationStatus.MAT_optional_nonSelected ||
					this.kalkulationStatus == KalkulationStatus.MAT_optional_selected;
			}
		}
		#endregion

		#region Konstruktoren

		public KalkulationTreeViewItem()
			: base()
		{
		}

		public KalkulationTreeViewItem(string[] columns)
			: base(columns, false)
		{
		}

		#endregion
	}
}
