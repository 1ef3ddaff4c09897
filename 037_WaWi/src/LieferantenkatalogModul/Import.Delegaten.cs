/*
 * Declares, for the Import form, delegate types for reading list view items, advancing a progress
 * bar and showing or hiding its parent. It also declares two structs that each pair a stem string
 * with a tree node.
 */
using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using CrystalDecisions.CrystalReports.Engine;

namespace LieferantenkatalogModul
{
	public partial class Import : System.Windows.Forms.Form
	{
		delegate void GetItemsDelegate(WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lv);
		delegate void IncrementProgressbarDelegate(int stepsize);
		delegate void SetProgressbarParentVisibleDelegate(bool visible);

		private struct merker_top
		{
			public System.String Topstamm;
			public System.Windows.Forms.TreeNode Node;
		}

		private struct merker_unter
		{
			public System.String Unterstamm;
			public System.Windows.Forms.TreeNode Node;
		}
	}
}
