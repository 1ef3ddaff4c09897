/*
 * Searches the Synapse table and lists the matching rows. Typing in the search box starts a 500 ms
 * timer. A timer tick or a change of the search field runs SucheBeginnen, which builds one WHERE
 * clause through SucheToolkit for the chosen column or columns. That clause is used twice: first
 * to count matches for the status label, then to read the rows into list items that carry their
 * SynapseID in Tag. Until DataBase has set a connection, searches return without changing
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using WindowsControlLibrary;

namespace Fenvito.Customizing
{
	/// <summary>
	/// Suchpanel für Synapsen
	/// </summary>
	public class SynapseSuchPanel : SuchPanel
	{
		private System.ComponentModel.IContainer components = null;
		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		
		#region Achtung! Konstanten niemals ändern (sind mit Datenbank gekoppelt)
		/// <summary>
		/// The same strings serve as column headers, combo box entries and case labels in
		/// SucheBeginnen, so the text selected in cobSuchFelder picks the case. Aktiviert has the
		/// display text "Status".
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string Modul = "Modul";
		private const string Formular = "Formular";
		private const string Methode = "Methode";
		private const string Pfad = "Pfad";
		private const string Klasse = "Klasse";
		private const string Beschreibung = "Beschreibung";
		private const string Aktiviert = "Status";
		#endregion

		private System.Windows.Forms.ColumnHeader chModul;
		private System.Windows.Forms.ColumnHeader chFormular;
		private System.Windows.Forms.ColumnHeader chMethode;
		private System.Windows.Forms.ColumnHeader chPfad;
		private System.Windows.Forms.ColumnHeader chKlasse;
		private System.Windows.Forms.ColumnHeader chBeschreibung;
		private System.Windows.Forms.ColumnHeader chAktiviert;

		public FenvitoListView SynapseListView;
		public System.Windows.Forms.GroupBox SynapseGroupBox;
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.GroupBox groupBox1;
		public FenvitoTextBox tbSuchText;
		private FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoComboBox cobSuchFelder;
		private System.Windows.Forms.Button buErweitern;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) { components.Dispose(); }
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.SynapseGroupBox = new System.Windows.Forms.GroupBox();
			this.SynapseListView = new WindowsControlLibrary.FenvitoListView();
			this.chModul = new System.Windows.Forms.ColumnHeader();
			this.chFormular = new System.Windows.Forms.ColumnHeader();
			this.chMethode = new System.Windows.Forms.ColumnHeader();
			this.chAktiviert = new System.Windows.Forms.ColumnHeader();
			this.chPfad = new System.Windows.Forms.ColumnHeader();
			this.chKlasse = new System.Windows.Forms.ColumnHeader();
			this.chBeschreibung = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buErweitern = new System.Windows.Forms.Button();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			this.SynapseGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.SynapseGroupBox);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(392, 504);
			this.panel1.TabIndex = 18;
			// 
			// SynapseGroupBox
			// 
			this.SynapseGroupBox.Controls.Add(this.SynapseListView);
			this.SynapseGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SynapseGroupBox.ForeColor = System.Drawing.Color.Black;
			this.SynapseGroupBox.Location = new System.Drawing.Point(0, 88);
			this.SynapseGroupBox.Name = "SynapseGroupBox";
			this.SynapseGroupBox.Size = new System.Drawing.Size(392, 416);
			this.SynapseGroupBox.TabIndex = 1;
			this.SynapseGroupBox.TabStop = false;
			this.SynapseGroupBox.Text = "Synapse";
			// 
			// SynapseListView
			// 
			this.SynapseListView.AllowColumnReorder = true;
			this.SynapseListView.BackColor = System.Drawing.SystemColors.Window;
			this.SynapseListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chModul,
            this.chFormular,
            this.chMethode,
            this.chAktiviert,
            this.chPfad,
            this.chKlasse,
            this.chBeschreibung});
			this.SynapseListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SynapseListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SynapseListView.FullRowSelect = true;
			this.SynapseListView.GridLines = true;
			this.SynapseListView.HideSelection = false;
			this.SynapseListView.Location = new System.Drawing.Point(3, 17);
			this.SynapseListView.Name = "SynapseListView";
			this.SynapseListView.Protected = false;
			this.SynapseListView.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SynapseListView.Size = new System.Drawing.Size(386, 396);
			this.SynapseListView.TabIndex = 0;
			this.SynapseListView.UseCompatibleStateImageBehavior = false;
			this.SynapseListView.View = System.Windows.Forms.View.Details;
			// 
			// chModul
			// 
			this.chModul.Text = SynapseSuchPanel.Modul;
			this.chModul.Width = 80;
			// 
			// chFormular
			// 
			this.chFormular.Text = SynapseSuchPanel.Formular;
			this.chFormular.Width = 80;
			// 
			// chMethode
			// 
			this.chMethode.Text = SynapseSuchPanel.Methode;
			this.chMethode.Width = 80;
			// 
			// chAktiviert
			// 
			this.chAktiviert.Text = SynapseSuchPanel.Aktiviert;
			this.chAktiviert.Width = 100;
			// 
			// chPfad
			// 
			this.chPfad.Text = SynapseSuchPanel.Pfad;
			this.chPfad.Width = 100;
			// 
			// chKlasse
			// 
			this.chKlasse.Text = SynapseSuchPanel.Klasse;
			this.chKlasse.Width = 80;
			// 
			// chBeschreibung
			// 
			this.chBeschreibung.Text = SynapseSuchPanel.Beschreibung;
			this.chBeschreibung.Width = 100;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buErweitern);
			this.groupBox1.Controls.Add(this.tbSearchResult);
			this.groupBox1.Controls.Add(this.tbSuchText);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cobSuchFelder);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(392, 88);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(280, 56);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(104, 24);
			this.buErweitern.TabIndex = 20;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(248, 16);
			this.tbSearchResult.TabIndex = 19;
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(96, 24);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(176, 21);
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
			this.cobSuchFelder.Items.AddRange(new object[] {
            ""});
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
			// SynapseSuchPanel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "SynapseSuchPanel";
			this.Size = new System.Drawing.Size(392, 504);
			this.panel1.ResumeLayout(false);
			this.SynapseGroupBox.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// DisplayMax is read only by DisplayResultStatus in this class.
		/// </summary>
		private int displayMax = 5000;
		public SynapseSuchPanel()
		{
			InitializeComponent();

			// Replaces the designer's single empty entry with the field names and preselects "Alle
			// Felder".
			cobSuchFelder.Items.Clear();
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Modul);
			cobSuchFelder.Items.Add(Formular);
			cobSuchFelder.Items.Add(Methode);
			cobSuchFelder.Items.Add(Aktiviert);
			cobSuchFelder.Items.Add(Pfad);
			cobSuchFelder.Items.Add(Klasse);
			cobSuchFelder.Items.Add(Beschreibung);
			cobSuchFelder.Text = AlleFelder;

			// The array is indexed by each header's Index. This follows the AddRange order: Modul
			// 0, Formular 1, Methode 2, Aktiviert 3, Pfad 4, Klasse 5, Beschreibung 6.
			FenvitoColumnTypes[] columnTypes = new FenvitoColumnTypes[SynapseListView.Columns.Count];
			columnTypes[chAktiviert.Index] = FenvitoColumnTypes.String;
			columnTypes[chModul.Index] = FenvitoColumnTypes.String;
			columnTypes[chFormular.Index] = FenvitoColumnTypes.String;
			columnTypes[chMethode.Index] = FenvitoColumnTypes.String;
			columnTypes[chPfad.Index] = FenvitoColumnTypes.String;
			columnTypes[chKlasse.Index] = FenvitoColumnTypes.String;
			columnTypes[chBeschreibung.Index] = FenvitoColumnTypes.String;
			PersonalListView.SetColumnTypes(columnTypes);
		}

		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

		/// <summary>
		/// Write-only property that sets the connection SucheBeginnen checks and uses.
		/// </summary>
		public DB_Connection DataBase
		{
			set { dbConn = value; }
		}

		public FenvitoListView PersonalListView
		{
			get
			{
				return SynapseListView;
			}
		}

		public override global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get
			{
				return SynapseListView;
			}
		}

		/// <summary>
		/// Gefundene Datensätze in Statusanzeige zeigen
		/// </summary>
		/// <param name="count">Anzahl der Datensätze</param>
		void DisplayResultStatus(int count)
		{
			// With DisplayMax 5000, a count of 6200 gives the too-many text, 0 gives "none found",
			// and 1 to 5000 shows the count.
			if (count > DisplayMax) { tbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.", count, DisplayMax); }
			else if (count == 0) { tbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden."); }
			else { tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", count); }
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}

		public override void SucheBeginnen()
		{
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
		}

		void SucheBeginnen(string search, string searchLocation)
		{
			// Without a connection the list and the status label stay as they are.
			if (dbConn == null) { return; }

			string select = " select SynapseID, aModul, aFormular,aMethode, aPfad,  aKlasse, aBeschreibung, bEnabled ";
			string from = " from Synapse where ";

			int count;
			// Each case passes only its own column to SucheToolkit; "Alle Felder" passes all seven
			// columns.
			switch (searchLocation)
			{
				case AlleFelder:
					from += SucheToolkit.GetSuchString(new string[] { "aModul", "aFormular", "aMethode", "bEnabled", "aPfad", "aKlasse", "aBeschreibung" }, search);
					break;
				case Modul:
					from += SucheToolkit.GetSuchString(new string[] { "aModul" }, search);
					break;
				case Formular:
					from += SucheToolkit.GetSuchString(new string[] { "aFormular" }, search);
					break;
				case Methode:
					from += SucheToolkit.GetSuchString(new string[] { "aMethode" }, search);
					break;
				case Aktiviert:
					from += SucheToolkit.GetSuchString(new string[] { "bEnabled" }, search);
					break;
				case Pfad:
					from += SucheToolkit.GetSuchString(new string[] { "aPfad" }, search);
					break;
				case Klasse:
					from += SucheToolkit.GetSuchString(new string[] { "aKlasse" }, search);
					break;
				case Beschreibung:
					from += SucheToolkit.GetSuchString(new string[] { "aBeschreibung" }, search);
					break;
			}

			// Counts distinct SynapseIDs under the same WHERE clause as the row query; the text
			// returned is parsed as an int.
			count = int.Parse(dbConn.gettext("select count(distinct SynapseID) " + from));
			DisplayResultStatus(count);
			
			System.Collections.ArrayList items = new System.Collections.ArrayList(100);

			using (IDataReaderEx dr = dbConn.getResultReaderEx(select + from + " order by SynapseID"))
			{
				while (dr.Read())
				{
					// The array is sized to the column count so that every SubItems index used
					// below exists.
					ListViewItem item = new ListViewItem(new string[PersonalListView.Columns.Count]);
					item.SubItems[chModul.Index].Text = dr.GetString("aModul");
					item.SubItems[chFormular.Index].Text = dr.GetString("aFormular");
					item.SubItems[chMethode.Index].Text = dr.GetString("aMethode");
					// Only a stored "1" shows as "Aktiviert". A search on Status still matches
					// against the stored bEnabled value, not this text.
					item.SubItems[chAktiviert.Index].Text = dr.GetString("bEnabled") == "1" ? "Aktiviert" : "";
					item.SubItems[chPfad.Index].Text = dr.GetString("aPfad");
					item.SubItems[chKlasse.Index].Text = dr.GetString("aKlasse");
					item.SubItems[chBeschreibung.Index].Text = dr.GetString("aBeschreibung");
					// Callers read the selected record's SynapseID from Tag.
					item.Tag = dr.GetInt32("SynapseID");
					items.Add(item);
				}
			}

			// All rows are collected first and then added in one AddRange inside BeginUpdate and
			// EndUpdate, so the list is not redrawn for each row.
			SynapseListView.Items.Clear();
			SynapseListView.BeginUpdate();
			SynapseListView.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));
			SynapseListView.EndUpdate();
		}

		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Stops a pending timer so that a field change does not also trigger a second search
			// moments later.
			if (suchVerzögerungsTimer.Enabled)
			{
				suchVerzögerungsTimer.Stop();
			}
			SucheBeginnen();
		}

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			// The timer starts only if it is not already running, so the search runs 500 ms after
			// the first keystroke of a burst. For example, keys at 0, 200 and 400 ms search once
			// at 500 ms, and a key at 600 ms starts a new wait.
			if (!suchVerzögerungsTimer.Enabled)
			{
				suchVerzögerungsTimer.Interval = 500;
				suchVerzögerungsTimer.Start();
			}
		}

		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			// Stopping first makes each start of the timer produce one search.
			suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}

		private void buErweitern_Click(object sender, EventArgs e)
		{
			Erweitern();
		}

		public override void Erweitern()
		{
			OnErweitern(buErweitern);
		}
	}
}
