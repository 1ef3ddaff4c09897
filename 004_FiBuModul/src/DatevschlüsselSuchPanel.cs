/*
 * Shows a searchable list of DATEV tax keys from datevsteuerschluessel, filtered by the chosen
 * search columns and by the correction-key checkbox. Typing runs a search after a 500 ms timer,
 * while a change of the field combo searches at once. Each search first counts the matches to fill
 * the status label, then reads at most DisplayMax rows, ordered by number, into the list view. A
 * connection must be set through DataBase before any search does anything.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace FiBuModul
{
	public class DatevschlüsselSuchPanel : SuchPanel
	{
		/// <summary>
		/// Upper bound on the rows shown per search; with the default 100 and 250 matches, the
		/// status reports 250 but only the first 100 rows are listed.
		/// </summary>
		private int displayMax = 100;

		#region "private"-Sucheinstellungen
		/// <summary>
		/// These texts are both the combo entries and the case labels in SucheBeginnen, so a
		/// changed text must match in both places.
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string Nummer = "Datevschlüssel-Nr.";
		private const string StSchlBez = "Bezeichnung";
		private const string Berichtigung = "Berichtigung";
		#endregion

		#region Designer-generierter Code
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.GroupBox groupBox3;
		public System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvDatevschlüsselListView;
		private System.Windows.Forms.ColumnHeader chStSchlID;
		private System.Windows.Forms.ColumnHeader chStSchlBez;
		private System.Windows.Forms.ColumnHeader chBerichtigung;
		public WindowsControlLibrary.BaseControls.ZephirCheckBox cbBerichtigungsschlüssel;
		private System.Windows.Forms.ColumnHeader chSteuersatz;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lvDatevschlüsselListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chStSchlID = new System.Windows.Forms.ColumnHeader();
			this.chStSchlBez = new System.Windows.Forms.ColumnHeader();
			this.chSteuersatz = new System.Windows.Forms.ColumnHeader();
			this.chBerichtigung = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbBerichtigungsschlüssel = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox3);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(552, 504);
			this.panel1.TabIndex = 0;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.lvDatevschlüsselListView);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(0, 80);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(552, 424);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Datevsteuerschlüssel";
			// 
			// lvDatevschlüsselListView
			// 
			this.lvDatevschlüsselListView.AllowColumnReorder = true;
			this.lvDatevschlüsselListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvDatevschlüsselListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chStSchlID,
            this.chStSchlBez,
            this.chSteuersatz,
            this.chBerichtigung});
			this.lvDatevschlüsselListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvDatevschlüsselListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvDatevschlüsselListView.FullRowSelect = true;
			this.lvDatevschlüsselListView.GridLines = true;
			this.lvDatevschlüsselListView.HideSelection = false;
			this.lvDatevschlüsselListView.Location = new System.Drawing.Point(3, 17);
			this.lvDatevschlüsselListView.Name = "lvDatevschlüsselListView";
			this.lvDatevschlüsselListView.Protected = false;
			this.lvDatevschlüsselListView.Size = new System.Drawing.Size(546, 404);
			this.lvDatevschlüsselListView.TabIndex = 0;
			this.lvDatevschlüsselListView.UseCompatibleStateImageBehavior = false;
			this.lvDatevschlüsselListView.View = System.Windows.Forms.View.Details;
			// 
			// chStSchlID
			// 
			this.chStSchlID.Text = "Nr.";
			this.chStSchlID.Width = 37;
			// 
			// chStSchlBez
			// 
			this.chStSchlBez.Text = "Bezeichnung";
			this.chStSchlBez.Width = 150;
			// 
			// chSteuersatz
			// 
			this.chSteuersatz.Text = "Satz in %";
			this.chSteuersatz.Width = 266;
			// 
			// chBerichtigung
			// 
			this.chBerichtigung.Text = "Berichtigung";
			this.chBerichtigung.Width = 307;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cbBerichtigungsschlüssel);
			this.groupBox1.Controls.Add(this.tbSearchResult);
			this.groupBox1.Controls.Add(this.tbSuchText);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cobSuchFelder);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(552, 80);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// cbBerichtigungsschlüssel
			// 
			this.cbBerichtigungsschlüssel.AutoSize = true;
			this.cbBerichtigungsschlüssel.Location = new System.Drawing.Point(280, 56);
			this.cbBerichtigungsschlüssel.Name = "cbBerichtigungsschlüssel";
			this.cbBerichtigungsschlüssel.Size = new System.Drawing.Size(156, 19);
			this.cbBerichtigungsschlüssel.TabIndex = 18;
			this.cbBerichtigungsschlüssel.Text = "Berichtigungsschlüssel";
			this.cbBerichtigungsschlüssel.UseVisualStyleBackColor = true;
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(376, 16);
			this.tbSearchResult.TabIndex = 12;
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(88, 24);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(192, 21);
			this.tbSuchText.TabIndex = 0;
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 24);
			this.label1.TabIndex = 17;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
			this.cobSuchFelder.TabIndex = 1;
			this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			// 
			// suchVerzögerungsTimer
			// 
			this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
			// 
			// DatevschlüsselSuchPanel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "DatevschlüsselSuchPanel";
			this.Size = new System.Drawing.Size(552, 504);
			this.panel1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Konstruktor

		public DatevschlüsselSuchPanel()
		{
			InitializeComponent();

			SuchFelder.Items.Add(AlleFelder);
			SuchFelder.Items.Add(Nummer);
			SuchFelder.Items.Add(StSchlBez);
			// With the DropDownList style, setting Text selects the matching item and raises
			// SelectedIndexChanged; that search returns at once because no connection is set yet.
			SuchFelder.Text = AlleFelder;

			// Types follow the header order: the number column is an integer range, and the other
			// three columns accept anything.
			DatevschlüsselListView.SetColumnTypes(ZephirColumnTypes.IntRange, ZephirColumnTypes.Any, ZephirColumnTypes.Any, ZephirColumnTypes.Any);
		}
		#endregion

		/// <summary>
		/// A given number narrows the search to the number field; otherwise the translated "*" text
		/// is used over all fields. Each assignment can raise the change events that start a
		/// search.
		/// </summary>
		public void VorauswahlSetzen(string nummer)
		{
			if (nummer != null && nummer != "")
			{
				SuchText.Text = nummer;
				SuchFelder.Text = Nummer;
			}
			else
			{
				SuchText.Text = "*".Translate();
				SuchFelder.Text = AlleFelder;
			}
		}


		public int DisplayMax
		{
			get { return this.displayMax; }
			set { this.displayMax = value; }
		}


		public DB_Connection DataBase
		{
			set { this.dbConn = value; }
		}


		public ZephirListView DatevschlüsselListView
		{
			get { return this.lvDatevschlüsselListView; }
		}


		public TextBox SuchText
		{
			get { return this.tbSuchText; }
		}


		public override ZephirListView ActiveListView
		{
			get { return this.lvDatevschlüsselListView; }
		}


		public ComboBox SuchFelder
		{
			get { return this.cobSuchFelder; }
		}


		public override void SuchfeldFokussieren()
		{
			SuchText.Focus();
			SuchText.Select();
		}

		public override void SucheBeginnen()
		{
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
		}

		private void SucheBeginnen(string search, string searchLocation)
		{
			// Without a connection nothing is queried and the list keeps its old contents.
			if (dbConn == null) return;

			string select = " select ds.* ";
			// The where clause is built once and reused by both the count and the row query, so
			// the count shown and the rows listed come from the same filter.
			string from = " from datevsteuerschluessel ds where ";
			switch (searchLocation)
			{
				case AlleFelder:
					from += SucheToolkit.GetSuchString(new string[] { "ds.Nummer", "ds.aBezeichnung", "ds.fpSteuersatz" }, search);
					break;
				case Nummer:
					from += SucheToolkit.GetSuchString(new string[] { "ds.Nummer" }, search);
					break;
				case StSchlBez:
					from += SucheToolkit.GetSuchString(new string[] { "ds.aBezeichnung" }, search);
					break;
			}

			// The checkbox chooses between correction keys and ordinary keys; either way a
			// condition is appended.
			if (cbBerichtigungsschlüssel.Checked)
				from += " AND bBerichtigung =1";
			else
				from += " AND bBerichtigung =0";

			// Counts every match without a limit, so the status can say how many rows were cut
			// off.
			int count = int.Parse(dbConn.gettext("select count(ds.DatevStSchlID) " + from));
			// The limit here is DisplayMax.
			if (count > DisplayMax)
			{
				tbSearchResult.Text = "Zu viele Datensätze gefunden(" + count + "). Es werden nur " + DisplayMax + " angezeigt.";
			}
			else
			{
				tbSearchResult.Text = "Datensätze: {0}".Translate(count.ToString());
			}

			// 100 is only the starting capacity; at most DisplayMax matching rows are read.
			System.Collections.ArrayList items = new System.Collections.ArrayList(100);
			using (IDataReaderEx reader = dbConn.getResultReaderEx(select + from + " order by ds.Nummer"))
			{
				// Stops after DisplayMax items even when the reader has more rows, which keeps the
				// list consistent with the limit stated in the status text.
				while (items.Count < DisplayMax && reader.Read())
				{
					// One empty subitem per column lets each header index be written directly,
					// whatever order the columns are in.
					ListViewItem item = new ListViewItem(new string[lvDatevschlüsselListView.Columns.Count]);
					item.SubItems[chStSchlID.Index].Text = reader.GetInt32("Nummer").ToString();
					item.SubItems[chStSchlBez.Index].Text = reader.GetString("aBezeichnung");
					item.SubItems[chSteuersatz.Index].Text = reader.GetDecimal("fpSteuersatz").ToString("n2");
					if (reader.GetInt16("bBerichtigung") == 1)
						item.SubItems[chBerichtigung.Index].Text = "Ja";
					else
						item.SubItems[chBerichtigung.Index].Text = "Nein";
					// The row key goes into Tag, while the first visible column shows the key
					// number, which can differ from it.
					item.Tag = reader.GetInt32("DatevStSchlID");

					items.Add(item);
				}
			}

			// The old items are dropped only after the new ones have been read. The batch add sits
			// between BeginUpdate and EndUpdate so the view does not redraw once per item.
			lvDatevschlüsselListView.Items.Clear();
			lvDatevschlüsselListView.BeginUpdate();
			lvDatevschlüsselListView.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));
			lvDatevschlüsselListView.EndUpdate();
		}

		/// <summary>
		/// Alternate status text that also reports an empty result and passes the limit through
		/// Translate.
		/// </summary>
		private void DisplayResultStatus(int count)
		{
			if (count > DisplayMax)
				tbSearchResult.Text = ("Zu viele Datensätze gefunden(" + count + "). Es werden nur die ersten {0} angezeigt.").Translate(DisplayMax);
			else if (count == 0)
				tbSearchResult.Text = "Keine Datensätze gefunden.".Translate();
			else
				tbSearchResult.Text = "Datensätze: {0}".Translate(count);
		}

		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
		}

		/// <summary>
		/// Clears the status and starts a one-shot 500 ms delay. Keystrokes during the delay do not
		/// restart it, so a burst of typing leads to one search using the text present when the
		/// timer fires.
		/// </summary>
		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			this.tbSearchResult.Text = "";

			if (!suchVerzögerungsTimer.Enabled)
			{
				suchVerzögerungsTimer.Interval = 500;
				suchVerzögerungsTimer.Start();
			}

		}

		private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
		{
			// Stopping first makes the timer fire once per burst; the next text change starts it
			// again.
			suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}

		#region Dispose

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed disposal releases the component container, which owns the timer.
			if (disposing)
			{
				if (components != null) components.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion
	}
}
