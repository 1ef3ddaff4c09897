/*
 * Search panel for salutations. Typing into the search box starts a 500 ms timer, and when it
 * ticks it runs a search over all four Anrede columns. The search builds one shared where clause,
 * shows a status from a count query, and then fills the list view from a second query that uses
 * the same clause. Nothing is searched until a connection has been assigned through DataBase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using Fenvito.Interfaces;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace AnredeModul
{
	public class AnredeSuchPanel : SuchPanel
	{
		const string AlleFelder = "Alle Felder";
		/// <summary>
		/// Used only to choose the status message; it does not limit how many rows the select
		/// returns.
		/// </summary>
		int displayMax = 5000;
		private System.ComponentModel.IContainer components;

		public AnredeSuchPanel()
		{
			InitializeComponent();
			// Without a current user the custom columns are not set up.
			if(User.Current == null) return;
			this.InitializeCustomColumns(this.AnredeListView);
		}

		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

		public DatabaseLibrary.DB_Connection DataBase
		{
			set
			{
				this.dbConn = value;
			}
		}

		#region SuchPanel Members

		public override void SuchfeldFokussieren()
		{
			this.tbSuchText.Focus();
		}

		public override void SucheBeginnen()
		{
			SucheBeginnen(this.tbSuchText.Text, AlleFelder);
		}

		private void SucheBeginnen(string search, string searchLocation)
		{
			// Without a connection, set through DataBase, the search does nothing.
			if(this.dbConn == null) return;

			// Quotes are doubled, and the wildcards * and ? become SQL % and _, so "Her*" becomes
			// "Her%".
			search = search.Replace("'", "''");
			search = search.Replace('*','%');
			search = search.Replace('?','_');

			AnredeListView.Items.Clear();
			System.Collections.IList rows = null;
			string sPart = " from Anrede a where 0=0 ";
			// Each slash-separated word adds its own AND group, and each group prefix-matches any
			// of the four columns. For "Herr/Sehr" a row must match both "Herr%" and "Sehr%".
			// Empty text gives one empty word, which becomes like '%'.
			string[] words = search.Split('/');
			foreach(string word in words)
			{
				sPart += "and(";
				switch(searchLocation)
				{
					case AlleFelder:
						// eGeschlecht holds the enum number, so in that column only digits such as
						// "1" can match.
						sPart += "a.aAnrede like '" + word + "%' or a.eGeschlecht like '" + word + "%' or a.aBriefAnrede like '" + word + "%' or a.aTextAnrede like '" + word + "%'";
						break;
				}
				sPart += ")";
			}
		
			int count = int.Parse(this.dbConn.gettext(" select count(distinct a.AnredeID) " + sPart));
			DisplayResultStatus(count);
			// CustomColumns is inserted after the five fixed columns, which is why custom values
			// are read from index 5.
			rows = this.dbConn.getmore(" select AnredeID, aAnrede, eGeschlecht, aBriefAnrede, aTextAnrede " + CustomColumns + sPart + " group by AnredeID");
			foreach(System.Collections.IList row in rows)
			{
				System.Windows.Forms.ListViewItem lvItem = new System.Windows.Forms.ListViewItem();
				lvItem.Tag = int.Parse(row[0].ToString());
				lvItem.Text = row[1].ToString();
				// The stored gender number is shown by its enum name, e.g. 2 as Unbekannt.
				lvItem.SubItems.Add(((Anrede.Geschlechter)int.Parse(row[2].ToString())).ToString());
				lvItem.SubItems.Add(row[3].ToString());
				lvItem.SubItems.Add(row[4].ToString());
				FillCustomColumns(lvItem, row, 5);
				this.AnredeListView.Items.Add(lvItem);
			}
		}

		private void DisplayResultStatus(int count)
		{
			// For example, 6000 hits with DisplayMax 5000 shows the too-many message, 0 shows none
			// found, and anything else shows the count.
			if(count > DisplayMax) tbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden (" + count + "). Es werden nur die ersten {0} angezeigt.", DisplayMax);
			else if(count == 0) tbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
			else tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", count);
		}
		#endregion 

		private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e)
		{
			SucheBeginnen(this.tbSuchText.Text, AlleFelder);
		}

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
            tbSearchResult.Text = Sprachtools.Translate("");
			// The timer is started only when it is not already running, so further keystrokes do
			// not push the search back; it fires 500 ms after the first keystroke of a burst.
			if(!this.suchVerzögerungsTimer.Enabled)
			{
				this.suchVerzögerungsTimer.Interval = 500;
				this.suchVerzögerungsTimer.Start();
			}
		}

		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			// Stopping first makes each burst of typing produce a single search.
			this.suchVerzögerungsTimer.Stop();
			this.SucheBeginnen();
		}

		#region from Control BoilderPlate
		public override global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get{ 
				return this.AnredeListView;
			}
		}

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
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

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// The timer Tick and text-box TextChanged handlers are wired here, and the list view gets
		/// its four fixed columns.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.AnredeGroupBox = new System.Windows.Forms.GroupBox();
			this.AnredeListView = new WindowsControlLibrary.FenvitoListView();
			this.chAnrede = new System.Windows.Forms.ColumnHeader();
			this.chGeschlecht = new System.Windows.Forms.ColumnHeader();
			this.chBriefAnrede = new System.Windows.Forms.ColumnHeader();
			this.chTextAnrede = new System.Windows.Forms.ColumnHeader();
			this.groupBox1.SuspendLayout();
			this.AnredeGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// suchVerzögerungsTimer
			// 
			this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 100;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbSearchResult);
			this.groupBox1.Controls.Add(this.tbSuchText);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(336, 80);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(320, 22);
			this.tbSearchResult.TabIndex = 18;
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(96, 24);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(192, 21);
			this.tbSuchText.TabIndex = 0;
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 24);
			this.label1.TabIndex = 17;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// AnredeGroupBox
			// 
			this.AnredeGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.AnredeGroupBox.Controls.Add(this.AnredeListView);
			this.AnredeGroupBox.Location = new System.Drawing.Point(0, 80);
			this.AnredeGroupBox.Name = "AnredeGroupBox";
			this.AnredeGroupBox.Size = new System.Drawing.Size(336, 320);
			this.AnredeGroupBox.TabIndex = 2;
			this.AnredeGroupBox.TabStop = false;
			this.AnredeGroupBox.Text = "Anrede";
			// 
			// AnredeListView
			// 
			this.AnredeListView.AllowColumnReorder = true;
			this.AnredeListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.AnredeListView.BackColor = System.Drawing.SystemColors.Window;
			this.AnredeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.chAnrede,
																							  this.chGeschlecht,
																							  this.chBriefAnrede,
																							  this.chTextAnrede});
			this.AnredeListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.AnredeListView.FullRowSelect = true;
			this.AnredeListView.GridLines = true;
			this.AnredeListView.HideSelection = false;
			this.AnredeListView.Location = new System.Drawing.Point(3, 18);
			this.AnredeListView.Name = "AnredeListView";
			this.AnredeListView.Protected = false;
			this.AnredeListView.Size = new System.Drawing.Size(330, 299);
			this.AnredeListView.TabIndex = 1;
			this.AnredeListView.UseCompatibleStateImageBehavior = false;
			this.AnredeListView.View = System.Windows.Forms.View.Details;
			// 
			// chAnrede
			// 
			this.chAnrede.Text = "Anrede";
			this.chAnrede.Width = 80;
			// 
			// chGeschlecht
			// 
			this.chGeschlecht.Text = "Geschlecht";
			this.chGeschlecht.Width = 100;
			// 
			// chBriefAnrede
			// 
			this.chBriefAnrede.Text = "Briefanrede";
			this.chBriefAnrede.Width = 100;
			// 
			// chTextAnrede
			// 
			this.chTextAnrede.Text = "Textanrede";
			this.chTextAnrede.Width = 100;
			// 
			// AnredeSuchPanel
			// 
			this.Controls.Add(this.AnredeGroupBox);
			this.Controls.Add(this.groupBox1);
			this.Name = "AnredeSuchPanel";
			this.Size = new System.Drawing.Size(336, 400);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.AnredeGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		public System.Windows.Forms.GroupBox groupBox1;
		public WindowsControlLibrary.FenvitoTextBox tbSuchText;
		private WindowsControlLibrary.FenvitoLabel label1;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chAnrede;
		private System.Windows.Forms.ColumnHeader chGeschlecht;
		private System.Windows.Forms.ColumnHeader chBriefAnrede;
		private System.Windows.Forms.ColumnHeader chTextAnrede;
		private System.Windows.Forms.GroupBox AnredeGroupBox;
		public WindowsControlLibrary.FenvitoListView AnredeListView;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;

		SuchergebnisLabel tbSearchResult;
	}
}
