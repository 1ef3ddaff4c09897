/*
 * Lists Staffeldefinition records whose aNummer or aBezeichnung match the text typed into a search
 * box. Typing starts a 500 ms timer unless it is already running, and each tick stops the timer
 * and searches with the current text and the selected field. The search runs one SQL query through
 * the connection set via DataBase. It lists at most DisplayMax rows, each item's Tag holding its
 * StaffeldefinitionID, and reports the total in the status label. Without a connection nothing is
 * searched.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using DatabaseLibrary;


namespace ArtikelModul.Staffeldefinitionen
{
	public class StaffeldefinitionenSuchPanel : SuchPanel
	{
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		private System.ComponentModel.IContainer components;
		private const string AlleFelder = "Alle Felder";
		private const string Nummer = "Code";
		private const string Bezeichnung = "Bezeichnung";
		private const string Funktion = "Funktion";
		/// <summary>
		/// Upper bound on listed rows; rows beyond it are still counted for the status text.
		/// </summary>
		private int displayMax = 5000;
		
		public System.Windows.Forms.GroupBox groupBox1;
		private ZephirLabel label1;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		public System.Windows.Forms.GroupBox ZahlungsbedingungGroupBox;
		public FocusableGroupBox LieferbedingungGroupBox;
		public ZephirComboBox cobSuchFelder;
		public ZephirListView lvStaffeldefinitionen;
		private System.Windows.Forms.ColumnHeader chCode;
		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		public ZephirTextBox tbSuchText;
		private string lieferbedingung;

		public StaffeldefinitionenSuchPanel() : base()
		{
			InitializeComponent();

			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Nummer);
			cobSuchFelder.Items.Add(Bezeichnung);
			cobSuchFelder.Text = AlleFelder;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public int DisplayMax
		{
			get
			{
				return displayMax;
			}
			set
			{
				displayMax = value;
			}
		}

		public DB_Connection DataBase
		{ 
			set{ dbConn = value; }
		}

		public ZephirListView StaffeldefinitionListView
		{
			get
			{
				return lvStaffeldefinitionen;
			}
		}
		public override ZephirListView ActiveListView
		{
			get
			{
				return StaffeldefinitionListView;
			}
		}

		public void VorauswahlSetzen(string lieferbedingung)
		{
			this.lieferbedingung = lieferbedingung;
		}
		
		public override void SucheBeginnen()
		{
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
		}

		private void SucheBeginnen(string search, string searchLocation)
		{
			if (dbConn == null)
			{
				return;
			}
			StaffeldefinitionListView.Items.Clear();
			// The fixed "0=0 and " prefix lets each case append only its own clause.
			string sql = "select * from staffeldefinition where 0=0 and ";
			// An empty search text is replaced by "*" before it is handed to GetSuchString.
			if(search=="")
				search="*";
			switch(searchLocation)
			{
				case AlleFelder:
					sql+=SucheToolkit.GetSuchString(new string[] {"aNummer","aBezeichnung"}, search);
					break;
				case Nummer:
					sql+=SucheToolkit.GetSuchString(new string[] {"aNummer"}, search);
					break;
				case Bezeichnung:
					sql+=SucheToolkit.GetSuchString(new string[] {"aBezeichnung"}, search);
					break;
			}
			IDataReaderEx reader = dbConn.getResultReaderEx(sql);
			// Reading continues after DisplayMax is reached, so count ends as the full total. With
			// 6000 matches and DisplayMax 5000, 5000 items are listed and 6000 is reported.
			int count = 0;
			try
			{
				while(reader.Read())
				{
					count++;
					if (count > DisplayMax)
						continue;
					ListViewItem item = new ListViewItem( new String[lvStaffeldefinitionen.Columns.Count]);
					item.SubItems[chCode.Index].Text = reader.GetString("aNummer");
					item.SubItems[chBezeichnung.Index].Text = reader.GetString("aBezeichnung");
					StaffeldefinitionListView.Items.Add(item);
					item.Tag = reader.GetInt32("StaffeldefinitionID");
				}
				DisplayResultStatus(count);
			}
			finally
			{
				// The reader is disposed even when reading or the status update throws.
				if (reader != null) reader.Dispose();
			}
		}

		/// <summary>
		/// Chooses one of three texts: above DisplayMax it names the total and the shown limit, at
		/// zero it reports no records, and otherwise it shows the count.
		/// </summary>
		private void DisplayResultStatus(int count)
		{
			if(count > DisplayMax)
			{
				tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Zu viele Datensätze gefunden(" + count + "). Es werden nur die ersten {0} angezeigt.", DisplayMax);
			}
			else
			{
				if(count == 0)
				{
					tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Keine Datensätze gefunden.");
				}
				else
				{
					tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Datensätze: {0}", count);
				}
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.LieferbedingungGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.lvStaffeldefinitionen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chCode = new System.Windows.Forms.ColumnHeader();
			this.groupBox1.SuspendLayout();
			this.LieferbedingungGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// suchVerzögerungsTimer
			// 
			this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 135;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tbSearchResult,
            this.cobSuchFelder,
            this.tbSuchText,
            this.label1});
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(392, 80);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Location = new System.Drawing.Point(8, 48);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(368, 16);
			this.tbSearchResult.TabIndex = 4;
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.BackColor = System.Drawing.SystemColors.Window;
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
			this.cobSuchFelder.TabIndex = 2;
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(96, 24);
			this.tbSuchText.MaxLength = 100;
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(184, 21);
			this.tbSuchText.TabIndex = 1;
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LieferbedingungGroupBox
			// 
			this.LieferbedingungGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lvStaffeldefinitionen});
			this.LieferbedingungGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LieferbedingungGroupBox.ForeColor = System.Drawing.Color.Black;
			this.LieferbedingungGroupBox.Location = new System.Drawing.Point(0, 80);
			this.LieferbedingungGroupBox.Name = "LieferbedingungGroupBox";
			this.LieferbedingungGroupBox.Size = new System.Drawing.Size(392, 320);
			this.LieferbedingungGroupBox.TabIndex = 1;
			this.LieferbedingungGroupBox.TabStop = false;
			this.LieferbedingungGroupBox.Text = "Staffeldefinitionen";
			// 
			// lvStaffeldefinitionen
			// 
			this.lvStaffeldefinitionen.AllowColumnReorder = true;
			this.lvStaffeldefinitionen.BackColor = System.Drawing.SystemColors.Window;
			this.lvStaffeldefinitionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chCode,
            this.chBezeichnung});
			this.lvStaffeldefinitionen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvStaffeldefinitionen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvStaffeldefinitionen.FullRowSelect = true;
			this.lvStaffeldefinitionen.GridLines = true;
			this.lvStaffeldefinitionen.HideSelection = false;
			this.lvStaffeldefinitionen.Location = new System.Drawing.Point(3, 17);
			this.lvStaffeldefinitionen.Name = "lvStaffeldefinitionen";
			this.lvStaffeldefinitionen.Protected = false;
			this.lvStaffeldefinitionen.Size = new System.Drawing.Size(386, 300);
			this.lvStaffeldefinitionen.TabIndex = 0;
			this.lvStaffeldefinitionen.UseCompatibleStateImageBehavior = false;
			this.lvStaffeldefinitionen.View = System.Windows.Forms.View.Details;
			// 
			// chCode
			// 
			this.chCode.Text = "Code";
			this.chCode.Width = 85;
			// 
			// StaffeldefinitionenSuchPanel
			// 
			this.Controls.Add(this.LieferbedingungGroupBox);
			this.Controls.Add(this.groupBox1);
			this.Name = "StaffeldefinitionenSuchPanel";
			this.Size = new System.Drawing.Size(392, 400);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.LieferbedingungGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen(tbSuchText.Text, AlleFelder);
		}

		/// <summary>
		/// Clears the status label on each keystroke. Because the timer is only started when idle,
		/// the search runs 500 ms after the first keystroke of a burst, and later keystrokes in
		/// that window do not postpone it.
		/// </summary>
		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("");

			if(!suchVerzögerungsTimer.Enabled)
			{
				suchVerzögerungsTimer.Interval = 500;
				suchVerzögerungsTimer.Start();
			}
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}

		/// <summary>
		/// Stopping the timer first makes this a one-shot delay, so the next keystroke can start a
		/// fresh interval.
		/// </summary>
		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}
	}
}
