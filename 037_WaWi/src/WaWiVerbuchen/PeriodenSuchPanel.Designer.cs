#region Using Directives

using System.Collections.Generic;
using System.Windows.Forms;
#endregion

namespace WaWiVerbuchen
{
	public partial class PeriodenSuchPanel
	{
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView	lvPerioden;
		private System.Windows.Forms.GroupBox			gbPerioden;
		private System.Windows.Forms.ColumnHeader		chBeginn;
		private System.Windows.Forms.ColumnHeader		chEnde;
		private System.Windows.Forms.ColumnHeader		chStatus;
		private System.Windows.Forms.ColumnHeader		chBezeichnung;
		private System.ComponentModel.Container			components	= null;

	    #region InitializeComponent
	    /// <summary>
	    /// Diese Methode darf nicht mit einem Code-Editor geändert werden.
	    /// </summary>
	    private void InitializeComponent()
	    {
		    this.gbPerioden = new System.Windows.Forms.GroupBox();
		    this.lvPerioden = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
		    this.chBeginn = new System.Windows.Forms.ColumnHeader();
		    this.chEnde = new System.Windows.Forms.ColumnHeader();
		    this.chStatus = new System.Windows.Forms.ColumnHeader();
		    this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
		    this.gbPerioden.SuspendLayout();
		    this.SuspendLayout();
		    
		    this.gbPerioden.Controls.Add(this.lvPerioden);
		    this.gbPerioden.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.gbPerioden.Location = new System.Drawing.Point(0, 0);
		    this.gbPerioden.Name = "gbPerioden";
		    this.gbPerioden.Size = new System.Drawing.Size(240, 312);
		    this.gbPerioden.TabIndex = 2;
		    this.gbPerioden.TabStop = false;
		    this.gbPerioden.Text = "Auswertungsperioden";
		    this.lvPerioden.AllowColumnReorder = true;
		    this.lvPerioden.AllowSorting = true;
		    this.lvPerioden.Anchor =
			    (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				    | System.Windows.Forms.AnchorStyles.Left)
				    | System.Windows.Forms.AnchorStyles.Right);
		    this.lvPerioden.BackColor = System.Drawing.SystemColors.Window;
		    this.lvPerioden.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]
														 	{
																this.chBeginn,
																this.chEnde,
																this.chStatus,
																this.chBezeichnung
															});
		    this.lvPerioden.ForeColor = System.Drawing.SystemColors.ControlText;
		    this.lvPerioden.FullRowSelect = true;
		    this.lvPerioden.GridLines = true;
		    this.lvPerioden.HideSelection = false;
		    this.lvPerioden.Location = new System.Drawing.Point(8, 25);
		    this.lvPerioden.MultiSelect = false;
		    this.lvPerioden.Name = "lvPerioden";
		    this.lvPerioden.Protected = false;
		    this.lvPerioden.Scrolled = false;
		    this.lvPerioden.Size = new System.Drawing.Size(224, 279);
		    this.lvPerioden.Sorting = System.Windows.Forms.SortOrder.Ascending;
		    this.lvPerioden.TabIndex = 0;
		    this.lvPerioden.View = System.Windows.Forms.View.Details;
		    this.chBeginn.Text = "Beginn";
		    this.chEnde.Text = "Ende";
		    this.chStatus.Text = "Status";
		    this.chBezeichnung.Text = "Bezeichnung";
		    
		    this.Controls.Add(this.gbPerioden);
		    this.Name = "PeriodenSuchPanel";
		    this.Size = new System.Drawing.Size(240, 312);
		    this.gbPerioden.ResumeLayout(false);
		    this.ResumeLayout(false);
	    }
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
