/*
 * A search panel that lists actions in a list view, filtered by a search text and, in extended
 * mode, by an action type. A text change starts a timer, and its tick runs the search once, so a
 * burst of keystrokes yields one query. A change of the type selection searches at once. Each
 * search first counts the matching rows, shows a status line, then loads at most displayMax rows,
 * storing each action's ID in the item's Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;


namespace AktionenModul
{
	/// <summary>
	/// SuchPanel für Aktionen.
	/// </summary>
	public class AktionenSuchPanel : SuchPanel
	{
		private const string AlleFelder = "Alle Felder";
		private const string Bezeichnung = "Bezeichnung";
		private const string Typ = "Aktionsart";

		#region Designervariablen

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.GroupBox gbAktionen;
		private WindowsControlLibrary.FenvitoComboBox cobSuchFelder;
		protected internal WindowsControlLibrary.FenvitoTextBox tbSuchText;
		private WindowsControlLibrary.FenvitoLabel laSuche;
		private System.Windows.Forms.GroupBox gbSuche;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chTyp;
		private WindowsControlLibrary.FenvitoListView lvAktionen;
		private WindowsControlLibrary.FenvitoLabel laText;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		private WindowsControlLibrary.FenvitoButton buErweitern;
		private WindowsControlLibrary.FenvitoComboBox cobAktionstyp;
		private WindowsControlLibrary.FenvitoLabel laAktionstyp;

		#endregion

		/// <summary>
		/// Upper bound of rows loaded into the list; a larger match count adds a LIMIT and a
		/// warning.
		/// </summary>
		int displayMax = 500;

		public AktionenSuchPanel()
		{
			InitializeComponent();

			this.chBezeichnung.Text = Bezeichnung;
			this.chTyp.Text = Typ;
			// Replaces the designer's placeholder items with the two entries that SucheBeginnen
			// actually branches on.
			this.cobSuchFelder.Items.Clear();
			this.cobSuchFelder.Items.Add(AlleFelder);
			this.cobSuchFelder.Items.Add(Bezeichnung);
			this.cobSuchFelder.Text = AlleFelder;

			this.cobAktionstyp.Items.Clear();
			// The empty first entry means "no type filter"; SucheBeginnen skips the eTyp condition
			// for it.
			this.cobAktionstyp.Items.Add(string.Empty);
			this.cobAktionstyp.Items.AddRange(AktionsTyp.GetValues());
			this.cobAktionstyp.DropDownStyle = ComboBoxStyle.DropDownList;

			//Event-Handler
			this.suchVerzögerungsTimer.Tick += new EventHandler(suchVerzögerungsTimer_Tick);

			cobAktionstyp.SelectedIndexChanged += new EventHandler(cobAktionstyp_SelectedIndexChanged);
			tbSuchText.TextChanged += new EventHandler(tbSuchText_TextChanged);
		}

		#region Component Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.gbAktionen = new System.Windows.Forms.GroupBox();
			this.lvAktionen = new WindowsControlLibrary.FenvitoListView();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
			this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
			this.laSuche = new WindowsControlLibrary.FenvitoLabel();
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.laAktionstyp = new WindowsControlLibrary.FenvitoLabel();
			this.cobAktionstyp = new WindowsControlLibrary.FenvitoComboBox();
			this.buErweitern = new WindowsControlLibrary.FenvitoButton();
			this.laText = new WindowsControlLibrary.FenvitoLabel();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.gbAktionen.SuspendLayout();
			this.gbSuche.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbAktionen
			// 
			this.gbAktionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gbAktionen.Controls.Add(this.lvAktionen);
			this.gbAktionen.Location = new System.Drawing.Point(0, 88);
			this.gbAktionen.Name = "gbAktionen";
			this.gbAktionen.Size = new System.Drawing.Size(552, 272);
			this.gbAktionen.TabIndex = 3;
			this.gbAktionen.TabStop = false;
			this.gbAktionen.Text = "Aktionen";
			// 
			// lvAktionen
			// 
			this.lvAktionen.AllowColumnReorder = true;
			this.lvAktionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lvAktionen.BackColor = System.Drawing.SystemColors.Window;
			this.lvAktionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.chBezeichnung,
																						 this.chTyp});
			this.lvAktionen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvAktionen.FullRowSelect = true;
			this.lvAktionen.GridLines = true;
			this.lvAktionen.HideSelection = false;
			this.lvAktionen.Location = new System.Drawing.Point(8, 25);
			this.lvAktionen.Name = "lvAktionen";
			this.lvAktionen.Protected = false;
			this.lvAktionen.Size = new System.Drawing.Size(536, 239);
			this.lvAktionen.TabIndex = 0;
			this.lvAktionen.UseCompatibleStateImageBehavior = false;
			this.lvAktionen.View = System.Windows.Forms.View.Details;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = Bezeichnung;
			// 
			// chTyp
			// 
			this.chTyp.Text = Typ;
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.ItemHeight = 15;
			this.cobSuchFelder.Items.AddRange(new object[] {
															   "Datum",
															   "Bearbeiter",
															   "Betreff",
															   "Adressat",
															   "Projekt"});
			this.cobSuchFelder.Location = new System.Drawing.Point(248, 24);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
			this.cobSuchFelder.TabIndex = 4;
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(56, 24);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(192, 21);
			this.tbSuchText.TabIndex = 2;
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 24);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(48, 23);
			this.laSuche.TabIndex = 1;
			this.laSuche.Text = "Suche";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbSuche
			// 
			this.gbSuche.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gbSuche.Controls.Add(this.laAktionstyp);
			this.gbSuche.Controls.Add(this.cobAktionstyp);
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.laText);
			this.gbSuche.Controls.Add(this.cobSuchFelder);
			this.gbSuche.Controls.Add(this.tbSuchText);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(552, 88);
			this.gbSuche.TabIndex = 2;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// laAktionstyp
			// 
			this.laAktionstyp.Location = new System.Drawing.Point(376, 24);
			this.laAktionstyp.Name = "laAktionstyp";
			this.laAktionstyp.Size = new System.Drawing.Size(64, 23);
			this.laAktionstyp.TabIndex = 12;
			this.laAktionstyp.Text = Typ;
			this.laAktionstyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobAktionstyp
			// 
			this.cobAktionstyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAktionstyp.ItemHeight = 15;
			this.cobAktionstyp.Items.AddRange(new object[] {
															   "Datum",
															   "Bearbeiter",
															   "Betreff",
															   "Adressat",
															   "Projekt"});
			this.cobAktionstyp.Location = new System.Drawing.Point(440, 24);
			this.cobAktionstyp.Name = "cobAktionstyp";
			this.cobAktionstyp.Size = new System.Drawing.Size(104, 23);
			this.cobAktionstyp.TabIndex = 11;
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(248, 56);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(104, 23);
			this.buErweitern.TabIndex = 10;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// laText
			// 
			this.laText.Location = new System.Drawing.Point(56, 56);
			this.laText.Name = "laText";
			this.laText.Size = new System.Drawing.Size(184, 16);
			this.laText.TabIndex = 9;
			this.laText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// AktionenSuchPanel
			// 
			this.Controls.Add(this.gbAktionen);
			this.Controls.Add(this.gbSuche);
			this.Name = "AktionenSuchPanel";
			this.Size = new System.Drawing.Size(560, 368);
			this.gbAktionen.ResumeLayout(false);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Properties

		public override global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView => lvAktionen;

	    public FenvitoListView AktionenListView => lvAktionen;

        #endregion

		#region Suche

		public override void SucheBeginnen()
		{
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}

		/// <summary>
		/// Sucht nach Aktionen in der DB.
		/// </summary>
		/// <param name="suchstring"></param>
		private void SucheBeginnen(string suchstring, string spalte)
		{
			if (this.dbConn == null)
				return;

			string query = "SELECT a.aBezeichnung, a.aktionsID, a.eTyp FROM aktionen a WHERE ";

			if (suchstring == string.Empty)
				suchstring = "*";

			if (spalte == string.Empty)
				spalte = AlleFelder;

			// Both branches search only aBezeichnung, so "Alle Felder" currently behaves like
			// "Bezeichnung".
			if (spalte == Bezeichnung)
				query += SucheToolkit.GetSuchString(new [] {"a.aBezeichnung"}, suchstring);
			else if (spalte == AlleFelder)
				query += SucheToolkit.GetSuchString(new [] {"a.aBezeichnung" }, suchstring);

            // The type filter counts only in extended mode and with a non-empty selection, in
            // which case the selected item is an AktionsTyp whose ID is compared with eTyp.
            if (Extended && cobAktionstyp.SelectedItem != null && !cobAktionstyp.SelectedItem.ToString().Equals(string.Empty))
				query += " AND eTyp=" + ((AktionsTyp)cobAktionstyp.SelectedItem).ID;

			// Query für die Zählung
			int count = int.Parse(dbConn.gettext("SELECT COUNT(DISTINCT c.aktionsID) FROM (" + query + ") AS c"));
			// The count comes from the full filtered query wrapped as a subquery. Example: 730
			// matches with displayMax 500 appends LIMIT 500, and the status reports both numbers.
			if (count > displayMax)
				query += " LIMIT " + displayMax;

			DisplayResultStatus(count);
			// The list is cleared only after the count query has succeeded.
			lvAktionen.Items.Clear();
			using (var reader = dbConn.getResultReaderEx(query))
			{
				while (reader.Read())
				{
					// Each item starts with one empty sub-item per column, so the sub-items can be
					// set by the column headers' indexes.
					var item = new ListViewItem(new string[lvAktionen.Columns.Count]);
					item.SubItems[this.chBezeichnung.Index].Text = reader.GetString("aBezeichnung");
					item.SubItems[this.chTyp.Index].Text = AktionsTyp.GetByID(reader.GetInt32("eTyp")).Bezeichnung;
					// Callers read the selected action's ID from the Tag.
					item.Tag = reader.GetInt32("aktionsID");

					lvAktionen.Items.Add(item);
				}
			}

			lvAktionen.SortBy();
		}

		private void DisplayResultStatus(int count)
		{
			if (count > displayMax)
				laText.Text = Sprachtools.Translate("Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.",
													count, displayMax);
			else
				DisplayResultStatus(laText, count);
		}

		#endregion

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			OnErweitern(buErweitern);
		}

		private void cobAktionstyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			SucheBeginnen();
		}

		private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
		{
            // Stopping first makes each timer run fire once; the next text change starts it again.
            suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}

		private void tbSuchText_TextChanged(object sender, EventArgs e)
		{
			laText.Text = Sprachtools.Translate("");
			// A running timer is not restarted, so the search fires 500 ms after the first change
			// of a burst and uses the text as it is at that moment.
			if (!suchVerzögerungsTimer.Enabled)
			{
				suchVerzögerungsTimer.Interval = 500;
				suchVerzögerungsTimer.Start();
			}
		}
	}
}
