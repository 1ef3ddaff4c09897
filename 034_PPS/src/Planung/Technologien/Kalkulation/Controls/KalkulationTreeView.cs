/*
 * Tree view whose nodes the user cannot expand or collapse. Both events are cancelled unless
 * IsLoading is true. Code that needs to open or close nodes sets IsLoading to true first and back
 * to false afterwards, which locks the shown structure again.
 */
using System.Windows.Forms;
using System.ComponentModel;

using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls.TreeListView;

using PPS.Einrichtung;
using PPS.Enumerations;


using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Technologien.Controls;

namespace PPS.Planung.Technologien.Kalkulation.Controls
{
	[System.ComponentModel.DesignerCategory("Form")]
	public class KalkulationTreeView : WindowsControlLibrary.SpecialControls.PPSComponentTreeView
	{
		#region Elemente

		#region Variablen

		/// <summary>
		/// Starts false, so a new tree rejects every expand and collapse until a caller sets
		/// IsLoading.
		/// </summary>
		private bool isLoading = false;

		#endregion

		#region Controls

		private System.ComponentModel.IContainer components;

		#endregion

		#endregion

		#region Eigenschaften

		public bool IsLoading
		{
			get
			{
				return isLoading;
			}
			set
			{
				isLoading = value;
			}
		}

		#endregion

		public KalkulationTreeView()
		{
			InitializeComponent();
		}

		#region EventHandling

		private void KalkulationTreeView_BeforeExpand(object sender, WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewCancelEventArgs e)
		{
			// Cancels whenever no load is running, so clicks on the expander have no effect.
			e.Cancel = !isLoading;
		}

		private void KalkulationTreeView_BeforeCollapse(object sender, WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewCancelEventArgs e)
		{
			e.Cancel = !isLoading;
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// KalkulationTreeView
			// 
			this.BeforeExpand += new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewCancelEventHandler(this.KalkulationTreeView_BeforeExpand);
			this.BeforeCollapse += new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewCancelEventHandler(this.KalkulationTreeView_BeforeCollapse);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
