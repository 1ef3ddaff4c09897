/*
 * Shows every row of the wawiAuswertungsPeriode table in a details list view and marks closed
 * periods and the current one. SucheBeginnen clears the list, then turns each database row into an
 * item tagged with its ID. Afterwards it looks up the current period from the WaWi setup and
 * highlights that row by its tag. ActiveListView and PeriodenListView both return the same list
 * view.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using WindowsControlLibrary.Benutzerverwaltung;
using BelegeModul;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WaWi.Rechnungsbücher;
using WaWi.Belege.WaWiEinrichtung;

namespace WaWiVerbuchen
{
	/// <summary>
	/// Summary description for AuswertungsPeriodeSuchPanel.
	/// </summary>
	public class AuswertungsPeriodeSuchPanel : SuchPanel
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.FenvitoListView lvPerioden;
		private System.Windows.Forms.GroupBox gbPerioden;
		private System.Windows.Forms.ColumnHeader chBeginn;
		private System.Windows.Forms.ColumnHeader chEnde;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chBezeichnung;

		public AuswertungsPeriodeSuchPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public override ZephirListView ActiveListView
		{
			get { return lvPerioden; }
		}

		public FenvitoListView PeriodenListView
		{
			get { return lvPerioden; }
		}
	
		public override void SucheBeginnen()
		{
			// Only this null check uses dbConn; the query itself runs on the current user's
			// database connection.
			if (dbConn == null)
				return;

			string SQL =	"SELECT wawiAuswertungsPeriodeID AS ID, aBezeichnung, monatAnfang, monatEnde, jahrAnfang, jahrEnde, bAbgeschlossen " +
							"FROM wawiAuswertungsPeriode";

			lvPerioden.Empty();
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(SQL))
			{
				while (reader.Read())
				{
					// One empty string per column lets each subitem be set through its header's
					// Index, so the code does not depend on column order.
					ListViewItem item = new ListViewItem(new string[lvPerioden.Columns.Count]);

					
					// Shows the month, then a slash, then the year.
					item.SubItems[chBeginn.Index].Text = Sprachtools.Translate("{0}/{1}", reader.GetInt32("monatAnfang"), reader.GetInt32("jahrAnfang"));
					item.SubItems[chEnde.Index].Text = Sprachtools.Translate("{0}/{1}", reader.GetInt32("monatEnde"), reader.GetInt32("jahrEnde"));
					item.SubItems[chBezeichnung.Index].Text = reader.GetString("aBezeichnung");
					
					// Open periods keep an empty Status cell and the default back color.
					if (reader.GetBoolean("bAbgeschlossen"))
					{
						item.SubItems[chStatus.Index].Text = Sprachtools.Translate("Abgeschlossen");
						item.BackColor = WindowsControlLibrary.ZephirColors.ProtectedBackColor;
					}
					
					// The ID in Tag is what FindByTag matches below to find the current period's
					// row.
					item.Tag = reader.GetInt32("ID");
					lvPerioden.Items.Add(item);
				}
			}

			// This runs after all rows are loaded, so "Aktuell" and PaleGreen replace any
			// "Abgeschlossen" text and protected color on that row.
			WaWiAuswertungsPeriode aperiode = WaWiEinrichtung.GetEinrichtung().AktAuswertungsPeriode;
			if (aperiode != null)
			{
				System.Windows.Forms.ListViewItem item =  lvPerioden.FindByTag(aperiode.ID);
				item.SubItems[chStatus.Index].Text = Sprachtools.Translate("Aktuell");
				item.BackColor = Color.PaleGreen;
			}
		}
	
		/// <summary>
		/// The panel has no search field, so there is nothing to focus.
		/// </summary>
		public override void SuchfeldFokussieren()
		{}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are disposed only on an explicit Dispose, not from the finalizer path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbPerioden = new System.Windows.Forms.GroupBox();
			this.lvPerioden = new WindowsControlLibrary.FenvitoListView();
			this.chBeginn = new System.Windows.Forms.ColumnHeader();
			this.chEnde = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.gbPerioden.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbPerioden
			// 
			this.gbPerioden.Controls.Add(this.lvPerioden);
			this.gbPerioden.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbPerioden.Location = new System.Drawing.Point(0, 0);
			this.gbPerioden.Name = "gbPerioden";
			this.gbPerioden.Size = new System.Drawing.Size(240, 312);
			this.gbPerioden.TabIndex = 2;
			this.gbPerioden.TabStop = false;
			this.gbPerioden.Text = "Auswertungsperioden";
			// 
			// lvPerioden
			// 
			this.lvPerioden.AllowColumnReorder = true;
			this.lvPerioden.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvPerioden.BackColor = System.Drawing.SystemColors.Window;
			this.lvPerioden.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.chBeginn,
																						 this.chEnde,
																						 this.chStatus,
																						 this.chBezeichnung});
			this.lvPerioden.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPerioden.FullRowSelect = true;
			this.lvPerioden.GridLines = true;
			this.lvPerioden.HideSelection = false;
			this.lvPerioden.Location = new System.Drawing.Point(8, 25);
			this.lvPerioden.Name = "lvPerioden";
			this.lvPerioden.Protected = false;
			this.lvPerioden.Size = new System.Drawing.Size(224, 279);
			this.lvPerioden.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvPerioden.TabIndex = 0;
			this.lvPerioden.UseCompatibleStateImageBehavior = false;
			this.lvPerioden.View = System.Windows.Forms.View.Details;
			// 
			// chBeginn
			// 
			this.chBeginn.Text = "Beginn";
			// 
			// chEnde
			// 
			this.chEnde.Text = "Ende";
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			// 
			// AuswertungsPeriodeSuchPanel
			// 
			this.Controls.Add(this.gbPerioden);
			this.Name = "AuswertungsPeriodeSuchPanel";
			this.Size = new System.Drawing.Size(240, 312);
			this.gbPerioden.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
