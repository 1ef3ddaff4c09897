/*
 * Declares a calculation tree view that adds nothing to PPSComponentTreeView. It also declares a
 * tree-list item whose KalkulationStatus property also sets the item's image, so the item's icon
 * always follows its status.
 */
namespace PPS.Planung.Technologien.Kalkulation.Controls
{
	using System.Windows.Forms;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.SpecialControls;
	using PPS.Enumerations;
	/// <summary>
	/// Zusammenfassung für KalkulationmaskeTreeView.
	/// </summary>
	public class KalkulationmaskeTreeView : WindowsControlLibrary.SpecialControls.PPSComponentTreeView
	{
		public KalkulationmaskeTreeView() : base()
		{
		}

	}

	#region Treeeintrag
	/// <summary>
	/// Klasse für einen Eintrag einer Kalkulationstreeview
	/// </summary>
	public class KalkulationMaskeTreeViewItem: WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem
	{
		PPS.Enumerations.KalkulationStatus kalkulationStatus;

		#region Properties
		public KalkulationStatus KalkulationStatus
		{
			get{  return kalkulationStatus;	}	
			set
			{	
				kalkulationStatus = value; 
				// The enum's numeric value is used directly as the image index, so the image list
				// must follow the enum order; for example, a status with value 2 shows image 2.
				this.ImageIndex = (int)value;
			}
		}
		#endregion
		
		#region Constructors
		public KalkulationMaskeTreeViewItem() : base()
		{}
		#endregion
		public KalkulationMaskeTreeViewItem(string[] columns) : base( columns, false)
		{}

	}


	#endregion
}
