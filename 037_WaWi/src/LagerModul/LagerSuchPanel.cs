/*
 * Searches storage locations and lists them in a WinForms panel. Typing in the search box starts a
 * delay timer, and its tick runs the search; changing the field selector searches at once. Both
 * paths go through the public SucheBeginnen, which passes the current text and field to the
 * private overload. That overload builds a SQL condition over LagerOrt joined with Personal and
 * Anschrift, fills lvLager and then updates the result label. If Artikel is set, only locations
 * holding one of that article's variants are listed.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using ArtikelModul;

using DatabaseLibrary;

using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace LagerModul
{
    public class LagerSuchPanel : SuchPanel
    {
        #region Windows Form-Designer generierter Code

        /// <summary>
        /// These strings are both the field selector entries and the case labels in SucheBeginnen,
        /// so the selected text picks the search columns.
        /// </summary>
        private const string AlleFelder = "Alle Felder";
        private const string Nummer = "Nummer";
        private const string Bezeichnung = "Bezeichnung";
        private const string Bearbeiter = "Bearbeiter";
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private WindowsControlLibrary.BaseControls.ZephirSplitter splitter1;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvLager;
        private WindowsControlLibrary.FocusableGroupBox groupBox1;
        private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private System.Windows.Forms.ColumnHeader chLagerNummer;
        private System.Windows.Forms.ColumnHeader chLagerBezeichnung;
        private System.Windows.Forms.ColumnHeader chLagerOrt;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvBereiche;
        /// <summary>
        /// Delays the search after typing so a burst of keystrokes triggers one query instead of
        /// one per character.
        /// </summary>
        private System.Windows.Forms.Timer suchVerzögerungsTimer;

        public WindowsControlLibrary.FocusableGroupBox BereicheGroupBox;
        public WindowsControlLibrary.FocusableGroupBox LagerGroupBox;
        private System.Windows.Forms.ColumnHeader chLagerBereich;
        private System.Windows.Forms.ColumnHeader chLagerBearbeiter;
        private System.Windows.Forms.ColumnHeader chBemerkung;


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose (disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.BereicheGroupBox = new WindowsControlLibrary.FocusableGroupBox();
            this.lvBereiche = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chLagerBereich = new System.Windows.Forms.ColumnHeader();
            this.chBemerkung = new System.Windows.Forms.ColumnHeader();
            this.splitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.LagerGroupBox = new WindowsControlLibrary.FocusableGroupBox();
            this.lvLager = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chLagerNummer = new System.Windows.Forms.ColumnHeader();
            this.chLagerBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chLagerOrt = new System.Windows.Forms.ColumnHeader();
            this.chLagerBearbeiter = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new WindowsControlLibrary.FocusableGroupBox();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.BereicheGroupBox.SuspendLayout();
            this.LagerGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.BereicheGroupBox);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.LagerGroupBox);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(400, 504);
            this.panel1.TabIndex = 18;
            // 
            // BereicheGroupBox
            // 
            this.BereicheGroupBox.Controls.Add(this.lvBereiche);
            this.BereicheGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BereicheGroupBox.ForeColor = System.Drawing.Color.Black;
            this.BereicheGroupBox.Location = new System.Drawing.Point(0, 352);
            this.BereicheGroupBox.Name = "BereicheGroupBox";
            this.BereicheGroupBox.Size = new System.Drawing.Size(400, 152);
            this.BereicheGroupBox.TabIndex = 3;
            this.BereicheGroupBox.TabStop = false;
            this.BereicheGroupBox.Text = "Bereiche";
            // 
            // lvBereiche
            // 
            this.lvBereiche.AllowColumnReorder = true;
            this.lvBereiche.BackColor = System.Drawing.SystemColors.Window;
            this.lvBereiche.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.chLagerBereich,
																						  this.chBemerkung});
            this.lvBereiche.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBereiche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBereiche.FullRowSelect = true;
            this.lvBereiche.GridLines = true;
            this.lvBereiche.HideSelection = false;
            this.lvBereiche.Location = new System.Drawing.Point(3, 17);
            this.lvBereiche.Name = "lvBereiche";
            this.lvBereiche.Protected = false;
            this.lvBereiche.Size = new System.Drawing.Size(394, 132);
            this.lvBereiche.TabIndex = 0;
            this.lvBereiche.UseCompatibleStateImageBehavior = false;
            this.lvBereiche.View = System.Windows.Forms.View.Details;
            // 
            // chLagerBereich
            // 
            this.chLagerBereich.Text = "Bezeichnung";
            this.chLagerBereich.Width = 140;
            // 
            // chBemerkung
            // 
            this.chBemerkung.Text = "Beschreibung";
            this.chBemerkung.Width = 200;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 336);
            this.splitter1.MinExtra = 50;
            this.splitter1.MinSize = 50;
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(400, 16);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // LagerGroupBox
            // 
            this.LagerGroupBox.Controls.Add(this.lvLager);
            this.LagerGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.LagerGroupBox.ForeColor = System.Drawing.Color.Black;
            this.LagerGroupBox.Location = new System.Drawing.Point(0, 80);
            this.LagerGroupBox.Name = "LagerGroupBox";
            this.LagerGroupBox.Size = new System.Drawing.Size(400, 256);
            this.LagerGroupBox.TabIndex = 1;
            this.LagerGroupBox.TabStop = false;
            this.LagerGroupBox.Text = "Lager";
            // 
            // lvLager
            // 
            this.lvLager.AllowColumnReorder = true;
            this.lvLager.BackColor = System.Drawing.SystemColors.Window;
            this.lvLager.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.chLagerNummer,
																					  this.chLagerBezeichnung,
																					  this.chLagerOrt,
																					  this.chLagerBearbeiter});
            this.lvLager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLager.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLager.FullRowSelect = true;
            this.lvLager.GridLines = true;
            this.lvLager.HideSelection = false;
            this.lvLager.Location = new System.Drawing.Point(3, 17);
            this.lvLager.Name = "lvLager";
            this.lvLager.Protected = false;
            this.lvLager.Size = new System.Drawing.Size(394, 236);
            this.lvLager.TabIndex = 0;
            this.lvLager.UseCompatibleStateImageBehavior = false;
            this.lvLager.View = System.Windows.Forms.View.Details;
            // 
            // chLagerNummer
            // 
            this.chLagerNummer.Text = "Nr";
            // 
            // chLagerBezeichnung
            // 
            this.chLagerBezeichnung.Text = "Bezeichnung";
            this.chLagerBezeichnung.Width = 140;
            // 
            // chLagerOrt
            // 
            this.chLagerOrt.Text = "Ort";
            // 
            // chLagerBearbeiter
            // 
            this.chLagerBearbeiter.Text = "Kontakt";
            this.chLagerBearbeiter.Width = 140;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbSearchResult);
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(400, 80);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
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
            // LagerSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "LagerSuchPanel";
            this.Size = new System.Drawing.Size(400, 504);
            this.panel1.ResumeLayout(false);
            this.BereicheGroupBox.ResumeLayout(false);
            this.LagerGroupBox.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
        #endregion

        #region SuchPanel-Implementierung

        public override void SuchfeldFokussieren()
        {
            tbSuchText.Focus();
        }

        /// <summary>
        /// Toggles focus: if the storage list lacks focus it gets it, otherwise focus moves to the
        /// areas list.
        /// </summary>
        public override void Listenwechsel()
        {
            if (!LagerListView.Focused)
                LagerListView.Focus();
            else
                BereicheListView.Focus();
        }

        public override ZephirListView ActiveListView
        {
            get
            {
                // The list is chosen by which group box is Activated, not by which list currently
                // has keyboard focus.
                if (this.LagerGroupBox.Activated)
                    return LagerListView;
                else
                    return BereicheListView;
            }
        }
        #endregion
        /// <summary>
        /// Caps how many rows are added to lvLager; matches beyond it are still counted for the
        /// status text.
        /// </summary>
        private int displayMax = 5000;

		public LagerSuchPanel()
		{
			InitializeComponent();
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Nummer);
			cobSuchFelder.Items.Add(Bezeichnung);
			cobSuchFelder.Items.Add(Bearbeiter);
			cobSuchFelder.Text = AlleFelder;
			// Saved sort columns are loaded only when a current user exists, using that user's
			// database connection.
			var user = Benutzerverwaltung.User.Current;
			if (user != null)
			{
				lvLager.Load_CustomSortColumn(user.Datenbankverbindung);
				lvBereiche.Load_CustomSortColumn(user.Datenbankverbindung);
			}
		}

        public int DisplayMax
        {
            get { return displayMax; }
            set { displayMax = value; }
        }

        public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView LagerListView
        {
            get { return lvLager; }
        }

        public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView BereicheListView
        {
            get { return lvBereiche; }
        }

        private Artikel artikel;

        public Artikel Artikel
        {
            set { this.artikel = value; }
            get { return this.artikel; }
        }

        private void SucheBeginnen(string search, string location)
        {
            // Without a connection the lists and status label keep their previous contents.
            if (dbConn == null)
                return;

            string fromStmt = " from LagerOrt l left join Personal p on l.PersIDSachbearbeiter=p.PersID left join Anschrift a on l.AnschriftID=a.AnschriftID where ";
            // An empty search text is replaced by "*" before the condition is built.
            if (search == "")
                search = "*";

            switch (location)
            {
                case AlleFelder:
                    fromStmt += "" + WindowsControlLibrary.SucheToolkit.GetSuchString(new string[]
                        {
                            "l.aNummer",
                            "l.aBez",
                            "p.aVName",
                            "p.aName"
                        }, search) +"";
                    break;
                case Bezeichnung:
                    fromStmt += "" + WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "l.aBez" }, search) +"";
                    break;
                case Nummer:
                    fromStmt += "" + WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "l.aNummer" }, search) +"";
                    break;
                case Bearbeiter:
                    fromStmt += "" + WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "p.aVName", "p.aName" }, search) +"";
                    break;
            }

            // Both lists are emptied before reading, so earlier results never mix with the new
            // ones.
            lvLager.Items.Clear();
            lvBereiche.Items.Clear();

            int count = 0;
            using (IDataReaderEx reader = dbConn.getResultReaderEx("Select l.LagerOrtID,l.aNummer,l.aBez,a.aOrt,p.aVName,p.aName " + fromStmt + ""))
            {
                while (reader.Read())
                {
                    // When an Artikel is set, a row is kept only if some LagerVariante's
                    // LagerPlatz belongs to a Lager whose ID equals the row's LagerOrtID; skipped
                    // rows are not counted.
                    if (this.Artikel != null)
                    {
                        bool found = false;
                        foreach (LagerVariante lVariante in this.Artikel.LagerVarianten)
                        {
                            if (lVariante.LagerPlatz.Lager.ID == reader.GetInt32("LagerOrtID"))
                            {
                                found = true;
                            }
                        }
                        if (!found)
                        {
                            continue;
                        }
                    }
                    // The item gets one empty subitem per column, and each value is written at its
                    // header's Index, so values land in the right column.
                    ListViewItem li = new ListViewItem(new string[lvLager.Columns.Count]);
                    li.SubItems[this.chLagerNummer.Index].Text = reader.GetString("aNummer");
                    li.SubItems[this.chLagerBezeichnung.Index].Text = reader.GetString("aBez");
                    li.SubItems[this.chLagerOrt.Index].Text = reader.GetString("aOrt");
                    // Joins first and last name with a space into the contact column.
                    li.SubItems[this.chLagerBearbeiter.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", reader.GetString("aVName"), reader.GetString("aName"));
                    // The LagerOrtID stays in Tag so callers can identify the selected location;
                    // ID 1 is also shown in blue.
                    li.Tag = reader.GetInt32("LagerOrtID");
                    if ((int)(li.Tag) == 1)
                        li.ForeColor = Color.Blue;

                    // The count grows for every kept row even past the cap; with DisplayMax 5000
                    // and 6200 matches, 5000 rows appear and 6200 is reported.
                    if (count < DisplayMax)
                        lvLager.Items.Add(li);
                    count++;
                }
            }
            DisplayResultStatus(count);
        }

        private void DisplayResultStatus(int count)
        {
            // Example: count 6200 shows the too-many message with 6200 and 5000; count 0 shows no
            // records; exactly 5000 shows "Datensätze: 5000".
            if (count > DisplayMax)
                tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Zu viele Datensätze gefunden(" + count + "). Es werden nur die ersten {0} angezeigt.", DisplayMax);
            else if (count == 0)
                tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Keine Datensätze gefunden.");
            else
                tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Datensätze: {0}", count);
        }


        private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SucheBeginnen();
        }

        private void tbSuchText_TextChanged(object sender, System.EventArgs e)
        {
            // Clears the previous result status as soon as the text changes, before the delayed
            // search runs.
            tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("");

            // The timer is started only if it is idle, so the delay runs from the first keystroke
            // of a burst and later keystrokes do not restart it.
            if (!suchVerzögerungsTimer.Enabled)
            {
                suchVerzögerungsTimer.Interval = user.Konfig.SuchIntervall;
                suchVerzögerungsTimer.Start();
            }
        }

        private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
        {
            // Stopping first makes each tick run exactly one search; the next text change starts a
            // new delay.
            suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }

        public override void SucheBeginnen()
        {
            // Reads the current text and the selected field entry, which must match one of the
            // constants for a condition to be added.
            SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
        }
	}
}
