/*
 * Builds a trip from journey-log entries by drag and drop. Init loads the journey-log table into
 * the left list, grouped by origin, destination, route and duration. Selected rows dragged into
 * the right list are copied there, and each copy keeps a mytag with the entry id and its duration.
 * Running totals are kept as you go: distance in tbEntfernung, and driving time as a TimeSpan in
 * tbzeit.Tag. Dropping rows adds to them, and dragging rows out of the right list subtracts from
 * them.
 */
using WindowsControlLibrary;
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.BaseControls.ListViewControl;

using DatabaseLibrary;
using DatabaseLibrary.Dal;

using Fenvito;
using Fenvito.Dal.Schema;

namespace Logistik.Reisen
{
	public class ReiseDlg : ZephirDialog
	{
		#region --- private Felder -------------------------------------------------------

		/// <summary>
		/// Row payload stored in ListViewItem.Tag: id is the journey-log row id, ts its duration
		/// (arrival minus departure), so totals never have to reparse the displayed time text.
		/// </summary>
		struct mytag
		{
			public int id;
			public TimeSpan ts;
		};

		/// <summary>
		/// Set from the current user in Init before Suchen runs its query.
		/// </summary>
		DB_Connection dbConn;

		/// <summary>
		/// Schema objects that supply the table and column names used to build SQL and to read
		/// columns by name.
		/// </summary>
		FahrtenbuchTable ftab = Tables.Fahrtenbuch;
		FahrtenbuchreiseTable reitab = Tables.Fahrtenbuchreise;
		FahrtenbuchreisezuordnungTable reizutab = Tables.Fahrtenbuchreisezuordnung;

		/// <summary>
		/// Treated as "not saved" while 0; ReiseDlg_Closing checks it before letting the dialog
		/// close.
		/// </summary>
		int reiseid;
		#endregion

		#region --- Windows Forms Designer -----------------------------------------------

		private global::System.ComponentModel.IContainer components;

		private System.Windows.Forms.ColumnHeader chVonOrt;
		private System.Windows.Forms.ColumnHeader chNachOrt;
		private System.Windows.Forms.ColumnHeader chRoute;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvfahrten;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAnzahl;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvReise;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirButton btnSpeichern;
		private System.Windows.Forms.ColumnHeader chzeit;
		private System.Windows.Forms.ColumnHeader chRVonOrt;
		private System.Windows.Forms.ColumnHeader chRFahrtzeit;
		private System.Windows.Forms.ColumnHeader chRNachOrt;
		private System.Windows.Forms.ColumnHeader chRRoute;
		private System.Windows.Forms.ColumnHeader chREntfernung;
		private DecimalTextBox tbEntfernung;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbName;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbzeit;
		private WindowsControlLibrary.BaseControls.ZephirTimePicker pickZeit;
		private ColumnHeader chEntfernung;
		#endregion

		#region --- Öffentliche Methoden -------------------------------------------------

		/// <summary>
		/// Default-Constructor.
		/// </summary>
		public ReiseDlg()
		{
			// This call is required by the Windows Form Designer.
			Init();
			reiseid = 0;
		}

		/// <summary>
		/// Parameter-Constructor.
		/// </summary>
		public ReiseDlg(int ReiseID)
		{
		}
		#endregion

		#region --- Methoden -------------------------------------------------------------

		/// <summary>
		/// Init-Methode des ReiseDlgs. Von allen übergebenen Hauptkonstruktoren aufgerufen.
		/// </summary>
		private void Init()
		{
			// Must come first: Suchen fills lvfahrten and reads column header indexes, which exist
			// only after the designer code has run.
			InitializeComponent();
			dbConn = User.Current.Datenbankverbindung;
			Suchen();
			tbEntfernung.Value=0.0M;
			// Seeds the running time total; the drag handlers unbox tbzeit.Tag to TimeSpan, which
			// would throw on a null Tag.
			tbzeit.Tag=new TimeSpan(0);
			pickZeit.Tag=new TimeSpan(0);
			// One entry per column in display order: origin, time, destination, route, distance.
			lvfahrten.SetColumnTypes(new ZephirColumnTypes[]{
					   ZephirColumnTypes.NoSorting,
					   ZephirColumnTypes.Time,
					   ZephirColumnTypes.NoSorting,
					   ZephirColumnTypes.NoSorting,
					   ZephirColumnTypes.NumericCompareFormatedText,});
			lvReise.SetColumnTypes(new ZephirColumnTypes[]{
					   ZephirColumnTypes.NoSorting,
					   ZephirColumnTypes.Time,
					   ZephirColumnTypes.NoSorting,
					   ZephirColumnTypes.NoSorting,
					   ZephirColumnTypes.NumericCompareFormatedText,});
		}
		public void Suchen()
		{
			string sql;	//SQL Statement
			int suchResult;			//Suchergebniss
			ListViewItem lvi;		//Suchergebniss für Liste

			// GROUP BY merges rows that share origin, destination, route and duration into one
			// entry, so repeated identical trips appear once.
			sql = "Select * from " +ftab.TableName+" group by " +ftab.aVonOrt.ColumnName+", "+ftab.aNachOrt.ColumnName+", "+ftab.aRoute.ColumnName+", ("+ftab.DatetimeAnkunft.ColumnName+" - "+ftab.DatetimeAbfahrt.ColumnName+")";
			suchResult=0;
			using (IDataReaderEx dr = dbConn.getResultReaderEx(sql))
			{

				while(dr.Read())
				{
					lvi= new ListViewItem(new string[lvfahrten.Columns.Count]);
					lvi.SubItems[chVonOrt.Index].Text	= dr.GetString(ftab.aVonOrt.ColumnName);
					// A TimeSpan converts to text as hh:mm:ss, e.g. arrival 10:30 minus departure
					// 08:15 gives "02:15:00".
					lvi.SubItems[chzeit.Index].Text	= Convert.ToString(dr.GetDateTime(ftab.DatetimeAnkunft.ColumnName)-dr.GetDateTime(ftab.DatetimeAbfahrt.ColumnName));
					lvi.SubItems[chNachOrt.Index].Text	= dr.GetString(ftab.aNachOrt.ColumnName);
					lvi.SubItems[chRoute.Index].Text	= dr.GetString(ftab.aRoute.ColumnName);
					lvi.SubItems[chEntfernung.Index].Text	= dr.GetString(ftab.fpEntfernung.ColumnName);
					lvi.Tag=new mytag(){ id=dr.GetInt32(ftab.FahrtenbuchID.ColumnName),ts= dr.GetDateTime(ftab.DatetimeAnkunft.ColumnName)-dr.GetDateTime(ftab.DatetimeAbfahrt.ColumnName)};

					lvfahrten.Items.Add(lvi);
					suchResult++;
				}
			}
			lvfahrten.SortBy(chVonOrt, true);
			DisplayResultStatus(suchResult);
		}

		/// <param name="count">Anzahl gefundener Ergebnisse</param>
		private void DisplayResultStatus(int count)
		{
			// Zero gets a dedicated message; any other count is formatted into the translated
			// template.
			if(count == 0)
				this.laAnzahl.Text=Sprachtools.Translate("Keine Fahrten gefunden.");
			else
				this.laAnzahl.Text=Sprachtools.Translate("Fahrten: {0}", count);
		}

		private void lvfahrten_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// Collects every selected row, not just the one under the mouse, and passes the list
			// as the drag data; lvReise_DragDrop reads it back by the ArrayList type.
			ArrayList selected = new ArrayList();
			for (int i=0; i<lvfahrten.Items.Count; i++) 
				if( this.lvfahrten.Items[i].Selected )
					selected.Add(lvfahrten.Items[i]);
			lvfahrten.DoDragDrop(selected, DragDropEffects.All);
		}

		private void lvReise_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect= DragDropEffects.All;
		}

		private void lvReise_DragDrop(object sender, DragEventArgs e)
		{
			// Data of any other type yields null and the drop is ignored.
			ArrayList selected = (ArrayList)e.Data.GetData(typeof(ArrayList));
			if(selected == null)
				return;
			Point cp = lvReise.PointToClient(new Point(e.X, e.Y));
			// The row under the drop point, or null when dropping below the last row.
			ListViewItem lvi = lvReise.GetItemAt(cp.X, cp.Y);
			ListViewItem newlvi ;
			foreach(ListViewItem oldlvi in selected)
			{
				// Rows are copied, not moved, so the left list keeps its entries and the same trip
				// can be added more than once.
				newlvi = new ListViewItem(new string[lvReise.Columns.Count]);
				newlvi.SubItems[chRVonOrt.Index].Text=oldlvi.SubItems[chVonOrt.Index].Text;
				newlvi.SubItems[chRFahrtzeit.Index].Text=oldlvi.SubItems[chzeit.Index].Text;
				newlvi.SubItems[chRNachOrt.Index].Text=oldlvi.SubItems[chNachOrt.Index].Text;
				newlvi.SubItems[chRRoute.Index].Text=oldlvi.SubItems[chRRoute.Index].Text;
				newlvi.SubItems[chREntfernung.Index].Text=oldlvi.SubItems[chEntfernung.Index].Text;
				mytag tl;
				tl.id=((mytag)oldlvi.Tag).id; tl.ts=((mytag)oldlvi.Tag).ts;
				newlvi.Tag=tl;
				// The distance text is parsed with Convert.ToDecimal; text that is not a number
				// throws.
				tbEntfernung.Value+=Convert.ToDecimal(oldlvi.SubItems[chEntfernung.Index].Text);
				TimeSpan t;
				t = (TimeSpan)tbzeit.Tag;
				t += ((mytag)oldlvi.Tag).ts;
				tbzeit.Tag = t;
				// Shows the total as hh:mm:ss; above 24 hours the TimeSpan format adds days, e.g.
				// 26 hours shows as "1.02:00:00".
				tbzeit.Text=tbzeit.Tag.ToString();
				// lvi.Index is read again each pass, so dropping A and B onto row X at index 2
				// yields A, B, X in that order.
				if(lvi != null)
					lvReise.Items.Insert(lvi.Index, newlvi);
				else
					lvReise.Items.Add(newlvi);
			}
		}

		private void lvReise_ItemDrag(object sender, ItemDragEventArgs e)
		{
			ArrayList selected = new ArrayList();
			for (int i=0; i<lvReise.Items.Count; i++) 
				if( this.lvReise.Items[i].Selected )
				{
					// Totals are reduced for each selected row before it leaves the list,
					// mirroring the additions made on drop.
					tbEntfernung.Value-=Convert.ToDecimal(lvReise.Items[i].SubItems[chREntfernung.Index].Text);
					TimeSpan t;
					t = (TimeSpan)tbzeit.Tag;
					t -= ((mytag)lvReise.Items[i].Tag).ts;
					tbzeit.Tag = t;
					tbzeit.Text=tbzeit.Tag.ToString();
					selected.Add(lvReise.Items[i]);
				}
			// Removal happens in a second loop so the index-based scan above is not disturbed by a
			// shrinking collection.
			foreach(ListViewItem lvi in selected)
				lvReise.Items.Remove(lvi);
			// If the rows are dropped back onto lvReise, lvReise_DragDrop inserts them again and
			// re-adds their distance and time.
			lvfahrten.DoDragDrop(selected, DragDropEffects.All);
		}

		private void lvReise_DragOver(object sender, DragEventArgs e)
		{
			// Selecting only the row under the cursor marks where a drop will insert.
			Point cp = lvReise.PointToClient(new Point(e.X, e.Y));
			ListViewItem lvi = lvReise.GetItemAt(cp.X, cp.Y);
			for (int i=0; i<lvReise.Items.Count; i++) 
				lvReise.Items[i].Selected = false;
			if(lvi != null)
				lvi.Selected=true;
		}

		#endregion

		#region --- Eventhandler ---------------------------------------------------------

		private void pickZeit_ContentChanged(object sender, EventArgs e)
		{
		}
		private void btnSpeichern_Click(object sender, EventArgs e)
		{
		}
		private void ReiseDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Any answer other than Yes, including Cancel, keeps the dialog open.
			if(lvReise.Items.Count > 0 && reiseid == 0)
				if(MessageBox.Show(Sprachtools.Translate("Die Reise wurde noch nicht gespeichert.\nWollen Sie trotzdem Beenden?"),
					Sprachtools.S_Achtung,
					MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Warning) != DialogResult.Yes)
					e.Cancel=true;
		}
		#region --- Vom Designer erzeugter Code ------------------------------------------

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

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReiseDlg));
			this.lvfahrten = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chVonOrt = new System.Windows.Forms.ColumnHeader();
			this.chzeit = new System.Windows.Forms.ColumnHeader();
			this.chNachOrt = new System.Windows.Forms.ColumnHeader();
			this.chRoute = new System.Windows.Forms.ColumnHeader();
			this.chEntfernung = new System.Windows.Forms.ColumnHeader();
			this.laAnzahl = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lvReise = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chRVonOrt = new System.Windows.Forms.ColumnHeader();
			this.chRFahrtzeit = new System.Windows.Forms.ColumnHeader();
			this.chRNachOrt = new System.Windows.Forms.ColumnHeader();
			this.chRRoute = new System.Windows.Forms.ColumnHeader();
			this.chREntfernung = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.pickZeit = new WindowsControlLibrary.BaseControls.ZephirTimePicker();
			this.tbzeit = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbEntfernung = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.btnSpeichern = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvfahrten
			// 
			this.lvfahrten.AllowColumnReorder = true;
			this.lvfahrten.BackColor = System.Drawing.SystemColors.Window;
			this.lvfahrten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chVonOrt,
            this.chzeit,
            this.chNachOrt,
            this.chRoute,
            this.chEntfernung});
			this.lvfahrten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvfahrten.FullRowSelect = true;
			this.lvfahrten.GridLines = true;
			this.lvfahrten.HideSelection = false;
			this.lvfahrten.Location = new System.Drawing.Point(0, 0);
			this.lvfahrten.MultiSelect = true;
			this.lvfahrten.Name = "lvfahrten";
			this.lvfahrten.Protected = false;
			this.lvfahrten.Size = new System.Drawing.Size(448, 480);
			this.lvfahrten.TabIndex = 1001;
			this.lvfahrten.UseCompatibleStateImageBehavior = false;
			this.lvfahrten.View = System.Windows.Forms.View.Details;
			this.lvfahrten.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvfahrten_ItemDrag);
			// 
			// chVonOrt
			// 
			this.chVonOrt.Text = "Ausgangsort";
			this.chVonOrt.Width = 83;
			// 
			// chzeit
			// 
			this.chzeit.Text = "Fahrtzeit";
			this.chzeit.Width = 124;
			// 
			// chNachOrt
			// 
			this.chNachOrt.Text = "Zielort";
			this.chNachOrt.Width = 79;
			// 
			// chRoute
			// 
			this.chRoute.Text = "Route";
			this.chRoute.Width = 181;
			// 
			// chEntfernung
			// 
			this.chEntfernung.Text = "Entfernung";
			this.chEntfernung.Width = 73;
			// 
			// laAnzahl
			// 
			this.laAnzahl.Location = new System.Drawing.Point(8, 488);
			this.laAnzahl.Name = "laAnzahl";
			this.laAnzahl.Size = new System.Drawing.Size(224, 23);
			this.laAnzahl.TabIndex = 1002;
			this.laAnzahl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lvReise
			// 
			this.lvReise.AllowColumnReorder = true;
			this.lvReise.BackColor = System.Drawing.SystemColors.Window;
			this.lvReise.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chRVonOrt,
            this.chRFahrtzeit,
            this.chRNachOrt,
            this.chRRoute,
            this.chREntfernung});
			this.lvReise.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvReise.FullRowSelect = true;
			this.lvReise.GridLines = true;
			this.lvReise.HideSelection = false;
			this.lvReise.Location = new System.Drawing.Point(472, 0);
			this.lvReise.MultiSelect = true;
			this.lvReise.Name = "lvReise";
			this.lvReise.Protected = false;
			this.lvReise.Size = new System.Drawing.Size(376, 312);
			this.lvReise.TabIndex = 1003;
			this.lvReise.UseCompatibleStateImageBehavior = false;
			this.lvReise.View = System.Windows.Forms.View.Details;
			this.lvReise.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvReise_DragDrop);
			this.lvReise.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvReise_ItemDrag);
			this.lvReise.DragOver += new System.Windows.Forms.DragEventHandler(this.lvReise_DragOver);
			this.lvReise.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvReise_DragEnter);
			// 
			// chRVonOrt
			// 
			this.chRVonOrt.Text = "Ausgangsort";
			this.chRVonOrt.Width = 84;
			// 
			// chRFahrtzeit
			// 
			this.chRFahrtzeit.Text = "Fahrtzeit";
			this.chRFahrtzeit.Width = 86;
			// 
			// chRNachOrt
			// 
			this.chRNachOrt.Text = "Zielort";
			this.chRNachOrt.Width = 80;
			// 
			// chRRoute
			// 
			this.chRRoute.Text = "Route";
			this.chRRoute.Width = 73;
			// 
			// chREntfernung
			// 
			this.chREntfernung.Text = "Entfernung";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.pickZeit);
			this.groupBox1.Controls.Add(this.tbzeit);
			this.groupBox1.Controls.Add(this.tbEntfernung);
			this.groupBox1.Controls.Add(this.btnSpeichern);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.tbName);
			this.groupBox1.Location = new System.Drawing.Point(472, 312);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(376, 168);
			this.groupBox1.TabIndex = 1004;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Reise";
			// 
			// pickZeit
			// 
			this.pickZeit.Location = new System.Drawing.Point(136, 112);
			this.pickZeit.Name = "pickZeit";
			this.pickZeit.Size = new System.Drawing.Size(58, 21);
			this.pickZeit.TabIndex = 12;
			this.pickZeit.Text = "00:00";
			this.toolTip.SetToolTip(this.pickZeit, "Die Zeit wird gleichmäßig zwischen allen Fahrten aufgeteilt");
			this.pickZeit.ContentChanged += new System.EventHandler(this.pickZeit_ContentChanged);
			// 
			// tbzeit
			// 
			this.tbzeit.BackColor = System.Drawing.Color.Beige;
			this.tbzeit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbzeit.Location = new System.Drawing.Point(136, 48);
			this.tbzeit.Name = "tbzeit";
			this.tbzeit.Protected = true;
			this.tbzeit.ReadOnly = true;
			this.tbzeit.Size = new System.Drawing.Size(176, 21);
			this.tbzeit.TabIndex = 11;
			this.tbzeit.TabStop = false;
			this.tbzeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// tbEntfernung
			// 
			this.tbEntfernung.BackColor = System.Drawing.Color.Beige;
			this.tbEntfernung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEntfernung.Location = new System.Drawing.Point(136, 80);
			this.tbEntfernung.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbEntfernung.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbEntfernung.Name = "tbEntfernung";
			this.tbEntfernung.Protected = true;
			this.tbEntfernung.ReadOnly = true;
			this.tbEntfernung.Size = new System.Drawing.Size(176, 21);
			this.tbEntfernung.TabIndex = 9;
			this.tbEntfernung.TabStop = false;
			this.tbEntfernung.Value = 0M;
			// 
			// btnSpeichern
			// 
			this.btnSpeichern.Location = new System.Drawing.Point(296, 136);
			this.btnSpeichern.Name = "btnSpeichern";
			this.btnSpeichern.Size = new System.Drawing.Size(75, 23);
			this.btnSpeichern.TabIndex = 8;
			this.btnSpeichern.Text = "Speichern";
			this.btnSpeichern.Click += new System.EventHandler(this.btnSpeichern_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 112);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 16);
			this.label4.TabIndex = 7;
			this.label4.Text = "Aufenthalte (alle)";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTip(this.label4, "Die Zeit wird gleichmäßig zwischen allen Fahrten aufgeteilt");
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 16);
			this.label3.TabIndex = 5;
			this.label3.Text = "Entfernung";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Fahrtzeit";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name der Reise";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(136, 16);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(176, 21);
			this.tbName.TabIndex = 0;
			// 
			// ReiseDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(850, 551);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lvReise);
			this.Controls.Add(this.laAnzahl);
			this.Controls.Add(this.lvfahrten);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ReiseDlg";
			this.Text = "Reisen";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ReiseDlg_Closing);
			this.Controls.SetChildIndex(this.lvfahrten, 0);
			this.Controls.SetChildIndex(this.laAnzahl, 0);
			this.Controls.SetChildIndex(this.lvReise, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
