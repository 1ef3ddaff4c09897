/*
 * Lists a module's saved user reports (rows of the BenutzerReport table) and filters them by
 * search text, search field and a visibility checkbox. Typing in the search box or toggling the
 * checkbox starts a 500 ms timer, and its tick runs the search; picking another field in the combo
 * box searches at once. The search builds one SQL statement from the module, the current user's
 * visibility rights and the search text, reads the rows into list items and replaces the whole
 * list. InsertItem and UpdateListViewItem add or refresh single items, and PublicAusblenden sets
 * the checkbox without starting a search.
 */
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using Fenvito.Base;
using WindowsControlLibrary.Berichtsgenerator;


namespace Fenvito.Berichtsgenerator
{
    public class SuchVoreinstellungenSuchPanel : SuchPanel
    {
        /// <summary>
        /// These combo box entries double as case labels in SucheBeginnen, so the displayed text
        /// decides which columns are searched.
        /// </summary>
        const string AlleFelder = "Alle Felder";
        const string Nummer = "Nummer";
        const string Bezeichnung = "Bezeichnung";
        Modul modul;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox3;
        public System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
        public FenvitoTextBox tbSuchText;
        private FenvitoLabel label1;
        private FenvitoComboBox cobSuchFelder;
        private System.Windows.Forms.Timer suchVerzögerungsTimer;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chBemerkungen;
        private FenvitoCheckBox cbPublicAusblenden;
        private FenvitoListView lvBenutzerlistenListView;
        /// <summary>
        /// Set to false only while the PublicAusblenden setter changes the checkbox.
        /// </summary>
        private bool sucheAktiviert = true;//wenn true, wird die Suche aktiv aktualisiert

        public SuchVoreinstellungenSuchPanel()
        {
            InitializeComponent();
            cobSuchFelder.Items.Add(AlleFelder);
            cobSuchFelder.Items.Add(Nummer);
            cobSuchFelder.Text = AlleFelder;

            // The types follow the designer's column order, Nummer then Bezeichnung.
            lvBenutzerlistenListView.SetColumnTypes(
                FenvitoColumnTypes.Int,
                FenvitoColumnTypes.String
                );
        }

        /// <summary>
        /// A non-empty number searches only the Nummer column; null or empty searches all fields
        /// for the translated "*". Setting the text fires TextChanged and so the delayed search,
        /// and setting the combo text searches at once if it changes the selection.
        /// </summary>
        public void VorauswahlSetzen(string nummer)
        {
            if (nummer != null && nummer != "")
            {
                tbSuchText.Text = nummer;
                cobSuchFelder.Text = Nummer;
            }
            else
            {
                tbSuchText.Text = "*".Translate();
                cobSuchFelder.Text = AlleFelder;
            }
        }

        public FenvitoListView BenutzerlistenListView
        {
            get { return lvBenutzerlistenListView; }
        }

        public TextBox SuchText
        {
            get { return tbSuchText; }
        }

        public override global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
        {
            get { return BenutzerlistenListView; }
        }

        public ComboBox SuchFelder
        {
            get { return cobSuchFelder; }
        }

        /// <summary>
        /// Focus moves input to the box and Select then marks its current text.
        /// </summary>
        public override void SuchfeldFokussieren()
        {
            SuchText.Focus();
            SuchText.Select();
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Modul Modul
		{
			get { return modul; }
			set { modul = value; }
		}


        /// <summary>
        /// The timer tick ends here, so a delayed search uses the box contents at the moment the
        /// timer fires.
        /// </summary>
        public override void SucheBeginnen()
        {
            SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
        }

        private void SucheBeginnen(string search, string searchLocation)
        {
            // Without a connection the list keeps its current contents.
            if (dbConn == null)
                return;
            
            String selectClause = " select sv.* ";
            // whereClause also carries the from part, and each added condition ends in " and " so
            // the next one can follow.
            String whereClause = " from BenutzerReport sv where sv.modulID=" + (int)(EnumWrapper)modul + " and ";

          
            // When checked, only the current user's own private reports are listed; otherwise
            // non-admin users see unowned, own or non-private reports.
            if (cbPublicAusblenden.Checked)
            {
                whereClause += "sv.UserID = " + Benutzerverwaltung.User.Current.ID + 
                    " and ezugriffsflag = " + BenutzerReport.PRIVAT + " and ";
            }
            else if (Benutzerverwaltung.User.Current.Username != "admin" && Benutzerverwaltung.User.Current.Username != "boss")
            {
                //private Berichte anderer Benutzer ausblenden, ausnahme für admin und boss
                whereClause += "(sv.UserID is null or sv.UserID = " + Benutzerverwaltung.User.Current.ID +
                    " or ezugriffsflag != " + BenutzerReport.PRIVAT + ") and ";
            }
              
            // AlleFelder matches the text against both the id and the name, Nummer only against
            // the id.
            switch (searchLocation)
            {
                case SuchVoreinstellungenSuchPanel.AlleFelder:
                    whereClause += SucheToolkit.GetSuchString(new String[] { 
                        "sv.BenutzerReportID", "sv.aBezeichnung"
                        }, search);
                    break;
                case SuchVoreinstellungenSuchPanel.Nummer:
                    whereClause += SucheToolkit.GetSuchString(new String[] { 
                        "sv.BenutzerReportID" }, search);
                    break;
            }


            // Rows are gathered first so the list can be filled in a single AddRange between
            // BeginUpdate and EndUpdate.
            ArrayList searchResults = new ArrayList(100);
            using (IDataReaderEx dr = dbConn.getResultReaderEx(selectClause + whereClause + " order by sv.BenutzerReportID"))
            {
                while (dr.Read())
                {
                    // One empty string per column gives the item a sub item for every column, so
                    // indexing by the header's Index stays valid even after the user drags
                    // columns, since dragging changes only the display order.
                    ListViewItem row = new ListViewItem(new string[lvBenutzerlistenListView.Columns.Count]);

                    row.SubItems[chNummer.Index].Text = dr.GetString("BenutzerReportID");
                    row.SubItems[chBemerkungen.Index].Text = dr.GetString("aBezeichnung");
                    // The numeric id in Tag matches what UpdateListViewItem stores, so callers can
                    // read the report id from any item.
                    row.Tag = dr.GetInt32("BenutzerReportID");

                    searchResults.Add(row);
                }
                // Called inside the using block so the reader's row count is read while it is
                // still open.
                DisplayResultStatus(tbSearchResult, dr.Rows);
            }

            

            lvBenutzerlistenListView.Items.Clear();
            lvBenutzerlistenListView.BeginUpdate();
            lvBenutzerlistenListView.Items.AddRange((ListViewItem[])searchResults.ToArray(typeof(ListViewItem)));
            // Items are re-sorted after loading, so the list does not keep the query's id order.
            lvBenutzerlistenListView.SortBy();
            lvBenutzerlistenListView.EndUpdate();

            return;
        }


        private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
        }

        /// <summary>
        /// The timer is only started when idle, so later keystrokes do not restart it: with keys at
        /// 0, 200 and 400 ms a single search runs at about 500 ms with the text typed by then.
        /// </summary>
        private void tbSuchText_TextChanged(object sender, System.EventArgs e)
        {
            tbSearchResult.Text = "";
            if (!suchVerzögerungsTimer.Enabled)
            {
                suchVerzögerungsTimer.Interval = 500;
                suchVerzögerungsTimer.Start();
            }
        }

        private void cbPublicAusblenden_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same delay as typing, but skipped while the PublicAusblenden setter is changing the
            // box.
            if (sucheAktiviert && !suchVerzögerungsTimer.Enabled)
            {
                suchVerzögerungsTimer.Interval = 500;
                suchVerzögerungsTimer.Start();
            }
        }

        private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
        {
            // Stopping first makes each timer start yield exactly one search.
            suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }

        /// <summary>
        /// The new item is appended without re-sorting, then selected and focused.
        /// </summary>
        public ListViewItem InsertItem(BenutzerReport voreinstellungen)
        {
            ListViewItem lvi = new ListViewItem(new string[lvBenutzerlistenListView.Columns.Count]);
            UpdateListViewItem(lvi, voreinstellungen);
            lvBenutzerlistenListView.Items.Add(lvi);
            lvi.Selected = true;
            lvi.Focused = true;
            return lvi;
        }

        /// <summary>
        /// Both columns and the Tag are overwritten, with the id shown as text.
        /// </summary>
        public void UpdateListViewItem(ListViewItem lvi, BenutzerReport voreinstellungen)
        {
            lvi.SubItems[chBemerkungen.Index].Text = voreinstellungen.Bezeichnung;
            lvi.SubItems[chNummer.Index].Text = voreinstellungen.ID.ToString();
            lvi.Tag = voreinstellungen.ID;
        }

        public bool PublicAusblenden
        {
            get
            {
                return cbPublicAusblenden.Checked;
            }
            set
            {
                // CheckedChanged fires during the assignment, so clearing the flag around it keeps
                // the setter from queuing a search.
                sucheAktiviert = false;
                cbPublicAusblenden.Checked = value;
                sucheAktiviert = true;
            }
        }


        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components holds the timer created in InitializeComponent, so disposing it stops
                // further ticks.
                if (components != null)
                {
                    components.Dispose();
                }
            }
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
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lvBenutzerlistenListView = new WindowsControlLibrary.FenvitoListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBemerkungen = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbPublicAusblenden = new WindowsControlLibrary.FenvitoCheckBox();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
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
            this.groupBox3.Controls.Add(this.lvBenutzerlistenListView);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 96);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(552, 408);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Benutzerlisten";
            // 
            // lvBenutzerlistenListView
            // 
            this.lvBenutzerlistenListView.AllowColumnReorder = true;
            this.lvBenutzerlistenListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvBenutzerlistenListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBemerkungen});
            this.lvBenutzerlistenListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBenutzerlistenListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBenutzerlistenListView.FullRowSelect = true;
            this.lvBenutzerlistenListView.GridLines = true;
            this.lvBenutzerlistenListView.HideSelection = false;
            this.lvBenutzerlistenListView.Location = new System.Drawing.Point(3, 17);
            this.lvBenutzerlistenListView.Name = "lvBenutzerlistenListView";
            this.lvBenutzerlistenListView.Protected = false;
            this.lvBenutzerlistenListView.Size = new System.Drawing.Size(546, 388);
            this.lvBenutzerlistenListView.TabIndex = 0;
            this.lvBenutzerlistenListView.UseCompatibleStateImageBehavior = false;
            this.lvBenutzerlistenListView.View = System.Windows.Forms.View.Details;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 78;
            // 
            // chBemerkungen
            // 
            this.chBemerkungen.Text = "Bezeichnung";
            this.chBemerkungen.Width = 377;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbPublicAusblenden);
            this.groupBox1.Controls.Add(this.tbSearchResult);
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(552, 96);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // cbPublicAusblenden
            // 
            this.cbPublicAusblenden.AutoSize = true;
            this.cbPublicAusblenden.Location = new System.Drawing.Point(88, 48);
            this.cbPublicAusblenden.Name = "cbPublicAusblenden";
            this.cbPublicAusblenden.Size = new System.Drawing.Size(199, 19);
            this.cbPublicAusblenden.TabIndex = 18;
            this.cbPublicAusblenden.Text = "öffentliche Berichte ausblenden";
            this.cbPublicAusblenden.UseVisualStyleBackColor = true;
            this.cbPublicAusblenden.CheckedChanged += new System.EventHandler(this.cbPublicAusblenden_CheckedChanged);
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.tbSearchResult.Location = new System.Drawing.Point(8, 72);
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
            // SuchVoreinstellungenSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "SuchVoreinstellungenSuchPanel";
            this.Size = new System.Drawing.Size(552, 504);
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
