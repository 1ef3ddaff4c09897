/*
 * Provides a list view whose items act as toggles shown by image: image index 1 means marked, and
 * any other index means unmarked. A click flips the first selected item unless the view is
 * Protected. Optional context menu entries mark or unmark every item. GetCheckedItems decides by
 * image index, not by the Checked property, so only the image state counts.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;


namespace PPS.Planung.Technologien
{
	[System.ComponentModel.DesignerCategory("Form")]
	public class CheckedListView : WindowsControlLibrary.FenvitoListView
	{
		/// <summary>
		/// These items are created in the constructor but only appear in the menu once
		/// EnableAlleMarkieren or EnableAlleDemarkieren is set to true.
		/// </summary>
		private System.Windows.Forms.MenuItem miAlleMarkieren;
		private System.Windows.Forms.MenuItem miAlleDemarkieren;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private ImageList ilRadioButtons;

		public CheckedListView()
		{
			InitializeComponent();

			miAlleMarkieren = new MenuItem(Sprachtools.Translate("alle auswählen"), new EventHandler(miAlleMarkieren_Click));
			miAlleDemarkieren = new MenuItem(Sprachtools.Translate("alle abwählen"), new EventHandler(miAlleDemarkieren_Click));
            // ilRadioButtons exists only after InitializeComponent, so it must be assigned after
            // that call.
            SmallImageList = ilRadioButtons;
		}

		/// <summary>
		/// The getter reports whether the item is in the context menu, and the setter adds it at
		/// most once or removes it. Both dereference ContextMenu, so a menu must be assigned first.
		/// </summary>
		public bool EnableAlleMarkieren
		{
			get
			{
				return ContextMenu.MenuItems.Contains(miAlleMarkieren);
			}
			set
			{
				if (value)
				{
					if (!EnableAlleMarkieren)
						ContextMenu.MenuItems.Add(miAlleMarkieren);
				}
				else if (EnableAlleMarkieren)
					ContextMenu.MenuItems.Remove(miAlleMarkieren);
			}
		}

		public bool EnableAlleDemarkieren
		{
			get
			{
				return ContextMenu.MenuItems.Contains(miAlleDemarkieren);
			}
			set
			{
				if (value)
				{
					if (!EnableAlleDemarkieren)
						ContextMenu.MenuItems.Add(miAlleDemarkieren);
				}
				else if (EnableAlleDemarkieren)
					ContextMenu.MenuItems.Remove(miAlleDemarkieren);
			}
		}

		#region Event-Handler

		private void CheckedListView_Click(object sender, EventArgs e)
		{
			// Nothing happens with no selection or when Protected is set.
			if (this.SelectedItems.Count == 0 || Protected) return;

			// Any index other than 1, including an unset one, becomes 1. A second click turns it
			// back to 0.
			if (this.SelectedItems[0].ImageIndex == 1)
				this.SelectedItems[0].ImageIndex = 0;
			else
				this.SelectedItems[0].ImageIndex = 1;
		}

		private void miAlleMarkieren_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem lvi in Items)
			{
				// Sets both Checked and ImageIndex, whereas a single click changes only the image.
				lvi.Checked = true;
				lvi.ImageIndex = 1;
			}
		}

		private void miAlleDemarkieren_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem lvi in Items)
			{
				lvi.Checked = false;
				lvi.ImageIndex = 0;
			}
		}

		#endregion

		/// <summary>
		/// Returns the items whose image index is 1, or an empty list if there are none.
		/// </summary>
		public ArrayList GetCheckedItems()
		{
			ArrayList result = new ArrayList();
			foreach (ListViewItem item in Items)
				if (item.ImageIndex == 1)
					result.Add(item);
			return result;
		}

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion
		#region Vom Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckedListView));
			this.ilRadioButtons = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// ilRadioButtons
			// 
			this.ilRadioButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilRadioButtons.ImageStream")));
			this.ilRadioButtons.TransparentColor = System.Drawing.Color.Transparent;
			this.ilRadioButtons.Images.SetKeyName(0, "");
			this.ilRadioButtons.Images.SetKeyName(1, "");
			// 
			// CheckedListView
			// 
			this.Click += new System.EventHandler(this.CheckedListView_Click);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
