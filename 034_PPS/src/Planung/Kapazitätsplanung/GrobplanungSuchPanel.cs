/*
 * Lists the coarse plans stored for one production order, picked in the order picker. A picker
 * selection change or a call to SucheBeginnen queries Grobplanung by AuftragID and rebuilds the
 * list view. Each row shows the created, changed, start and end dates and the plan type, and
 * carries its GrPlID in Tag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Fertigungsaufträge;

namespace PPS.Planung.Kapazitätsplanung
{
	/// <summary>
	/// Suchpanel für die Grobplanungen eines Fertigungsauftrags.
	/// </summary>
	public class GrobplanungSuchPanel : WindowsControlLibrary.SuchPanel
	{
		#region Wizard Generated Code
		public System.Windows.Forms.ColumnHeader chErstelltAn;
		public System.Windows.Forms.ColumnHeader chVon;
		public System.Windows.Forms.ColumnHeader chBis;
		public System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.GroupBox gbSuche;
		private System.Windows.Forms.GroupBox gbGrobplanung;
		public PPS.Fertigungsaufträge.FertigungsauftragPicker ucAufträge;
		public System.Windows.Forms.ColumnHeader chGeändertAn;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView zlvGrobplanung;
		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView GrobplanungListView
		{ get { return this.zlvGrobplanung; } }

		public override ZephirListView ActiveListView
		{
			get{ return zlvGrobplanung; }
		}

		public GrobplanungSuchPanel()
		{
			InitializeComponent();
		}

		public Fertigungsauftrag Auftrag
		{
			get { return this.ucAufträge.Fertigungsauftrag; }
		}

		/// <summary>
		/// With no order selected nothing happens, so the list keeps whatever rows it showed
		/// before.
		/// </summary>
		public override void SucheBeginnen()
		{
			if(this.ucAufträge.Fertigungsauftrag != null)
			{
				SucheBeginnen(this.ucAufträge.Fertigungsauftrag.ID);
			}
		}

		private void SucheBeginnen(int auftragID)
		{
			this.zlvGrobplanung.Items.Clear();

			// The order ID is an int, so its string form is the whole filter value.
			string strSQL = "SELECT GrPlID, dateErstelltAn, dateGeandertAn, dateVon, dateBis, eTYp "+
				"FROM Grobplanung WHERE AuftragID = "+auftragID;

			ZephirDataTable dtbl;
			dtbl = new ZephirDataTable(this.dbConn, strSQL);

			while(!dtbl.EOF)
			{
				// Each item starts with one empty subitem per column, so cells can be set by each
				// column header's Index instead of by insertion order.
				ListViewItem lvi = new ListViewItem(new string[zlvGrobplanung.Columns.Count]);
				lvi.SubItems[chErstelltAn.Index].Text = dtbl.GetDateTime("dateErstelltAn").ToString();
				lvi.SubItems[chGeändertAn.Index].Text = dtbl.GetDateTime("dateGeandertAn").ToString();

				// Year < 2 catches DateTime.MinValue (year 1), which the GrobplanungDK creating
				// constructor stores for dateVon and dateBis; such unset dates show as an empty
				// cell.
				if(dtbl.GetDateTime("dateVon").Year < 2)
					lvi.SubItems[chVon.Index].Text = "";
				else
					lvi.SubItems[chVon.Index].Text = dtbl.GetDateTime("dateVon").ToString();

				if(dtbl.GetDateTime("dateBis").Year < 2)
					lvi.SubItems[chBis.Index].Text = "";
				else
					lvi.SubItems[chBis.Index].Text = dtbl.GetDateTime("dateBis").ToString();

				// The stored int is cast to Planungstyp and shown by its enum name; a value with
				// no defined member shows as its number.
				lvi.SubItems[chTyp.Index].Text = ((Planungstyp)dtbl.GetInt32("eTyp")).ToString();					

				// The row keeps the plan's primary key, which fits the GrobplanungDK(int)
				// constructor that loads an existing plan.
				lvi.Tag = dtbl.GetInt32("GrPlID");
						
				dtbl.Next();
				this.zlvGrobplanung.Items.Add(lvi);
			}
		}

		public override void SuchfeldFokussieren()
		{
			this.ucAufträge.Focus();
		}

		#endregion

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The list is cleared before the null check, so clearing the picker also empties the list,
		/// unlike the public SucheBeginnen.
		/// </summary>
		private void ucAufträge_AuswahlGeändert(object sender, System.EventArgs e)
		{
			this.zlvGrobplanung.Items.Clear();
			if(this.ucAufträge.Fertigungsauftrag != null)
			{
				SucheBeginnen(this.ucAufträge.Fertigungsauftrag.ID);
			}
		}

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


		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.zlvGrobplanung = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chErstelltAn = new System.Windows.Forms.ColumnHeader();
			this.chGeändertAn = new System.Windows.Forms.ColumnHeader();
			this.chVon = new System.Windows.Forms.ColumnHeader();
			this.chBis = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.ucAufträge = new PPS.Fertigungsaufträge.FertigungsauftragPicker();
			this.gbGrobplanung = new System.Windows.Forms.GroupBox();
			this.gbSuche.SuspendLayout();
			this.gbGrobplanung.SuspendLayout();
			this.SuspendLayout();
			// 
			// zlvGrobplanung
			// 
			this.zlvGrobplanung.AllowColumnReorder = true;
			this.zlvGrobplanung.BackColor = System.Drawing.SystemColors.Window;
			this.zlvGrobplanung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.chErstelltAn,
																							  this.chGeändertAn,
																							  this.chVon,
																							  this.chBis,
																							  this.chTyp});
			this.zlvGrobplanung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.zlvGrobplanung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.zlvGrobplanung.FullRowSelect = true;
			this.zlvGrobplanung.GridLines = true;
			this.zlvGrobplanung.HideSelection = false;
			this.zlvGrobplanung.Location = new System.Drawing.Point(3, 17);
			this.zlvGrobplanung.Name = "zlvGrobplanung";
			this.zlvGrobplanung.Protected = false;
			this.zlvGrobplanung.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.zlvGrobplanung.RecoverConditions = new bool[5];
			this.zlvGrobplanung.RecoverIndexes = new int[] {
															   -1,
															   -1};
			this.zlvGrobplanung.RecoverText = "";
			this.zlvGrobplanung.Size = new System.Drawing.Size(314, 348);
			this.zlvGrobplanung.SpalteAnpassen = true;
			this.zlvGrobplanung.SpaltenGeschützt = new int[5];
			this.zlvGrobplanung.TabIndex = 0;
			this.zlvGrobplanung.UseCompatibleStateImageBehavior = false;
			this.zlvGrobplanung.View = System.Windows.Forms.View.Details;
			// 
			// chErstelltAn
			// 
			this.chErstelltAn.Text = "Erstellt";
			// 
			// chGeändertAn
			// 
			this.chGeändertAn.Text = "Geändert";
			this.chGeändertAn.Width = 81;
			// 
			// chVon
			// 
			this.chVon.Text = "Beginn";
			// 
			// chBis
			// 
			this.chBis.Text = "Ende";
			// 
			// chTyp
			// 
			this.chTyp.Text = "Art";
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.ucAufträge);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(320, 48);
			this.gbSuche.TabIndex = 1;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// ucAufträge
			// 
			this.ucAufträge.Fertigungsauftrag = null;
			this.ucAufträge.Location = new System.Drawing.Point(8, 16);
			this.ucAufträge.Name = "ucAufträge";
			this.ucAufträge.Size = new System.Drawing.Size(304, 21);
			this.ucAufträge.TabIndex = 0;
			this.ucAufträge.AuswahlGeändert += new System.EventHandler(this.ucAufträge_AuswahlGeändert);
			// 
			// gbGrobplanung
			// 
			this.gbGrobplanung.Controls.Add(this.zlvGrobplanung);
			this.gbGrobplanung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbGrobplanung.Location = new System.Drawing.Point(0, 48);
			this.gbGrobplanung.Name = "gbGrobplanung";
			this.gbGrobplanung.Size = new System.Drawing.Size(320, 368);
			this.gbGrobplanung.TabIndex = 2;
			this.gbGrobplanung.TabStop = false;
			this.gbGrobplanung.Text = "Grobplanungen";
			// 
			// GrobplanungSuchPanel
			// 
			this.Controls.Add(this.gbGrobplanung);
			this.Controls.Add(this.gbSuche);
			this.Name = "GrobplanungSuchPanel";
			this.Size = new System.Drawing.Size(320, 416);
			this.gbSuche.ResumeLayout(false);
			this.gbGrobplanung.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
