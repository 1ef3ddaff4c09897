/*
 * Shows a searchable list of storage locations (LagerOrt rows) and, for a single selected
 * location, the storage areas of that location in a second list. Searches start from the
 * constructors, from a change of the search-field combo box and from typing, where a timer delays
 * the search. SucheBeginnen builds the SQL from the search text and chosen field, fills lvLager
 * and reports the hit count through DisplayResultStatus. Selecting exactly one row loads that
 * Lager through LagerLaden and fills lvBereiche with its non-default areas; any other selection
 * empties that list.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Inventur
{
    public class LagerSelektionsDialog : ZephirDialog
    {
        /// <summary>
        /// Only compared with the hit count to choose the status message; defaults to 5000.
        /// </summary>
        private int displayMax = 5000;

        /// <summary>
        /// When set, the location list is reduced to locations that appear in this article's
        /// LagerVarianten.
        /// </summary>
        private Artikelstamm.Artikel artikel;
        /// <summary>
        /// The Lager of the single selected row; null when nothing or several rows are selected, or
        /// when loading failed.
        /// </summary>
        private Lager lager;

        private DB_Connection dbConn;
        private User user;

        /// <summary>
        /// These translated captions are both the combo box items and the keys SucheBeginnen
        /// compares against, so each pair must stay the same string.
        /// </summary>
        private string AlleFelder = Sprachtools.Translate("Alle Felder");
        private string Nummer = Sprachtools.Translate("Nummer");
        private string Bezeichnung = Sprachtools.Translate("Bezeichnung");
        private string Bearbeiter = Sprachtools.Translate("Bearbeiter");

        public LagerSelektionsDialog()
        {
            InitializeComponent();

            this.cobSuchFelder.Items.Add(this.AlleFelder);
            this.cobSuchFelder.Items.Add(this.Nummer);
            this.cobSuchFelder.Items.Add(this.Bezeichnung);
            this.cobSuchFelder.Items.Add(this.Bearbeiter);

            // Selecting the item through Text can raise SelectedIndexChanged; dbConn is still
            // unset here, so that search returns at once.
            this.cobSuchFelder.Text = this.AlleFelder;

            // Without a current user dbConn stays null, and every later search returns without
            // touching the lists.
            user = User.Current;
            if (user != null)
            {
                dbConn = user.Datenbankverbindung;

                lvLager.Load_CustomSortColumn(dbConn);
                lvBereiche.Load_CustomSortColumn(dbConn);
            }

            SuchfeldFokussieren();
            // This is the first search that actually reaches the database, using the empty search
            // text and "Alle Felder".
            SucheBeginnen();

        }

        public LagerSelektionsDialog(string suchtext)
        {
            InitializeComponent();

            this.cobSuchFelder.Items.Add(this.AlleFelder);
            this.cobSuchFelder.Items.Add(this.Nummer);
            this.cobSuchFelder.Items.Add(this.Bezeichnung);
            this.cobSuchFelder.Items.Add(this.Bearbeiter);

            this.cobSuchFelder.Text = this.AlleFelder;

            user = User.Current;
            if (user != null)
            {
                dbConn = user.Datenbankverbindung;

                lvLager.Load_CustomSortColumn(dbConn);
                lvBereiche.Load_CustomSortColumn(dbConn);
            }

            // Assigning the text raises TextChanged, so besides the search below the delay timer
            // also starts and runs one more search after the interval.
            this.tbSuchText.Text = suchtext;
            SuchfeldFokussieren();
            SucheBeginnen();

        }

        public void SuchfeldFokussieren()
        {
            this.tbSuchText.Focus();
        }

        /// <summary>
        /// Moves focus to the location list unless it already has focus, in which case it moves to
        /// the area list.
        /// </summary>
        public void Listenwechsel()
        {
            if (!this.LagerListView.Focused)
                this.LagerListView.Focus();
            else 
                this.BereicheListView.Focus();
        }

        /// <summary>
        /// Returns the location list while LagerGroupBox reports Activated, otherwise the area
        /// list.
        /// </summary>
        public ZephirListView ActiveListView
        {
            get
            {
                if (this.LagerGroupBox.Activated)
                    return this.LagerListView;
                else
                    return this.BereicheListView;
            }
        }

        public int DisplayMax
        {
            get => displayMax;
            set => displayMax = value;
        }

        public ZephirListView LagerListView => lvLager;

        public ZephirListView BereicheListView => lvBereiche;

        public Artikelstamm.Artikel Artikel
        {
            get => artikel;
            set => artikel = value;
        }

        /// <summary>
        /// Leaves both lists as they are when there is no connection; otherwise clears them,
        /// refills the location list and updates the status text.
        /// </summary>
        private void SucheBeginnen(string search, string location)
        {
            if (dbConn == null)
                return;

            // Starts with the FROM clause; the left joins keep locations that have no clerk or no
            // address.
            string sqlWHERE = " from LagerOrt l left join Personal p on l.PersIDSachbearbeiter=p.PersID left join Anschrift a on l.AnschriftID=a.AnschriftID where ";

            // The combo box text picks the columns passed to SucheToolkit; "Bearbeiter" searches
            // the clerk's first and last name. Text matching no caption, such as an empty one,
            // gets the condition 1=1 and so matches every row.
            if (location == this.AlleFelder)
                sqlWHERE += SucheToolkit.GetSuchString(new string[] { "l.aNummer", "l.aBez", "p.aVName", "p.aName" }, search);
            else if (location == this.Bezeichnung)
                sqlWHERE += SucheToolkit.GetSuchString(new string[] { "l.aBez" }, search);
            else if (location == this.Nummer)
                sqlWHERE += SucheToolkit.GetSuchString(new string[] { "l.aNummer" }, search);
            else if (location == this.Bearbeiter)
                sqlWHERE += SucheToolkit.GetSuchString(new string[] { "p.aVName", "p.aName" }, search);
            else
                sqlWHERE += " 1=1 ";



            lvLager.Items.Clear();
            BereicheListView.Items.Clear();

            int count = 0;
            // The selected column names are the ones read by name inside the loop below.
            using (IDataReaderEx rd = dbConn.getResultReaderEx("Select l.LagerOrtID,l.aNummer,l.aBez,a.aOrt,p.aVName,p.aName " + sqlWHERE))
            {
                while (rd.Read())
                {
                    ListViewItem item;
                    // For each row this scans every LagerVariante; for example with variants in
                    // locations 3 and 7, a row with LagerOrtID 5 is skipped and not counted.
                    if (this.Artikel != null)
                    {
                        // Soll nur Artikellagerplätze angezeigt werden?
                        bool gefunden = false;
                        foreach (LagerVariante lv in this.Artikel.LagerVarianten)
                            if (lv.LagerPlatz.Lager.ID == rd.GetInt32("LagerOrtID"))
                                gefunden = true;

                        // Artikel ist am Lager nicht vorhanden. Dieses also im Dialog nicht anzeigen.
                        if (!gefunden)
                            continue;
                    }

                    // An array sized to the column count creates a subitem for every column, so
                    // each column's Index can be written directly.
                    item = new ListViewItem(new string[LagerListView.Columns.Count]);

                    item.SubItems[this.chLagerNummer.Index].Text = rd.GetString("aNummer");
                    item.SubItems[this.chLagerBezeichnung.Index].Text = rd.GetString("aBez");
                    item.SubItems[this.chLagerOrt.Index].Text = rd.GetString("aOrt");
                    item.SubItems[this.chLagerBearbeiter.Index].Text = Sprachtools.Translate("{0} {1}", rd.GetString("aVName"), rd.GetString("aName"));
                    // The Tag holds the LagerOrtID, which lvLager_SelectedIndexChanged later reads
                    // back as an int.
                    item.Tag = rd.GetInt32("LagerOrtID");
                    // The location whose ID is 1 is drawn in blue.
                    if ((int)item.Tag == 1)
                        item.ForeColor = Color.Blue;
                    LagerListView.Items.Add(item);
                    count++;
                }
            }

            // Übersicht über gefundene Einträge darstellen
            DisplayResultStatus(count);
        }

        /// <summary>
        /// Checks the larger-than-DisplayMax case before zero; for example 6000 hits with
        /// DisplayMax 5000 show the "too many" text, 0 hits show "none found" and 12 hits show
        /// "Datensätze: 12".
        /// </summary>
        private void DisplayResultStatus(int count)
        {
            if (count > DisplayMax)
            {
                tbSearchResult.Text =
                    Sprachtools.Translate("Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.", count, DisplayMax);
                return;
            }

            if (count == 0)
            {
                tbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
                return;
            }

            tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", count);
        }

        private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SucheBeginnen();
        }

        private void tbSuchText_TextChanged(object sender, EventArgs e)
        {
            // Clears the old status while typing, until the delayed search writes a new one.
            tbSearchResult.Text = string.Empty;

            // The timer is only started when idle, so further typing does not restart it; the
            // search runs one interval after the first change, in the interval set by the user's
            // configuration.
            if (!suchVerzögerungsTimer.Enabled)
            {
                suchVerzögerungsTimer.Interval = user.Konfig.SuchIntervall;
                suchVerzögerungsTimer.Start();
            }
        }

        private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
        {

            // Stopping first makes each started timer produce exactly one search.
            suchVerzögerungsTimer.Stop();

            this.SucheBeginnen();
        }

        public void SucheBeginnen()
        {
            SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
        }

        /// <summary>
        /// On an ApplicationException the dialog leaves edit mode, reports the error and keeps
        /// lager unchanged, which is why the caller sets lager to null beforehand.
        /// </summary>
        public void LagerLaden(int lagerid)
        {
            try
            {
                lager = new Lager(lagerid);
            }
            catch (ApplicationException e)
            {
                this.Editiermodus(false);
                ZephirEvents.Notification(e);
                return;
            }
        }

        private void lvLager_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (LagerListView.SelectedItems.Count == 1)
            {
                // Reset so that a failed load is seen as null below instead of keeping the
                // previously selected Lager.
                lager = null;
                LagerLaden((int)LagerListView.SelectedItems[0].Tag);
                if (lager == null)
                {
                    BereicheListView.Items.Clear();
                    return;
                }

                foreach (LagerBereich lBereich in lager.LagerBereiche)
                {
                    // Default areas are never listed; each listed item carries its LagerBereich
                    // object as Tag.
                    if (!lBereich.IsDefault)
                    {
                        ListViewItem item = new ListViewItem(new string[BereicheListView.Columns.Count]);
                        item.Tag = lBereich;

                        item.SubItems[this.chLagerBereich.Index].Text = lBereich.Bezeichnung;
                        item.SubItems[this.chLagerBereichNummer.Index].Text = lBereich.Nummer;
                        item.SubItems[this.chBemerkung.Index].Text = lBereich.Bemerkung;


                        BereicheListView.Items.Add(item);
                    }
                }

                // Sorts once after all areas are added.
                BereicheListView.SortBy();
            }
            else
            {
                // No selection or several selected rows leave no current Lager and an empty area
                // list.
                lager = null;
                BereicheListView.Items.Clear();
            }

        }

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Disposes the designer container, which holds the delay timer, before the base dialog.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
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
        /// Debounces typing in tbSuchText; its Tick handler runs the search.
        /// </summary>
        private System.Windows.Forms.Timer suchVerzögerungsTimer;
        /// <summary>
        /// Public so that code outside the dialog can reach the group boxes; ActiveListView reads
        /// LagerGroupBox to decide which list is active.
        /// </summary>
        public WindowsControlLibrary.FocusableGroupBox BereicheGroupBox;
        public WindowsControlLibrary.FocusableGroupBox LagerGroupBox;
        private System.Windows.Forms.ColumnHeader chLagerBereich;
        private System.Windows.Forms.ColumnHeader chLagerBereichNummer;
        private System.Windows.Forms.ColumnHeader chLagerBearbeiter;
        private System.Windows.Forms.ColumnHeader chBemerkung;

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.BereicheGroupBox = new WindowsControlLibrary.FocusableGroupBox();
            this.lvBereiche = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chLagerBereich = new System.Windows.Forms.ColumnHeader();
            this.chLagerBereichNummer = new System.Windows.Forms.ColumnHeader();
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
            this.panel1.Size = new System.Drawing.Size(519, 562);
            this.panel1.TabIndex = 18;
            // 
            // BereicheGroupBox
            // 
            this.BereicheGroupBox.Controls.Add(this.lvBereiche);
            this.BereicheGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BereicheGroupBox.ForeColor = System.Drawing.Color.Black;
            this.BereicheGroupBox.Location = new System.Drawing.Point(0, 352);
            this.BereicheGroupBox.Name = "BereicheGroupBox";
            this.BereicheGroupBox.Size = new System.Drawing.Size(519, 210);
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
            this.chLagerBereichNummer,
            this.chBemerkung});
            this.lvBereiche.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBereiche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBereiche.FullRowSelect = true;
            this.lvBereiche.GridLines = true;
            this.lvBereiche.HideSelection = false;
            this.lvBereiche.Location = new System.Drawing.Point(3, 17);
            this.lvBereiche.MultiSelect = true;
            this.lvBereiche.Name = "lvBereiche";
            this.lvBereiche.Protected = false;
            this.lvBereiche.Size = new System.Drawing.Size(513, 190);
            this.lvBereiche.TabIndex = 0;
            this.lvBereiche.UseCompatibleStateImageBehavior = false;
            this.lvBereiche.View = System.Windows.Forms.View.Details;
            // 
            // chLagerBereich
            // 
            this.chLagerBereich.Text = "Bezeichnung";
            this.chLagerBereich.Width = 140;
            // 
            // chLagerBereichNummer
            // 
            this.chLagerBereichNummer.Text = "Nummer";
            this.chLagerBereichNummer.Width = 140;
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
            this.splitter1.Size = new System.Drawing.Size(519, 16);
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
            this.LagerGroupBox.Size = new System.Drawing.Size(519, 256);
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
            this.lvLager.MultiSelect = true;
            this.lvLager.Name = "lvLager";
            this.lvLager.Protected = false;
            this.lvLager.Size = new System.Drawing.Size(513, 236);
            this.lvLager.TabIndex = 0;
            this.lvLager.UseCompatibleStateImageBehavior = false;
            this.lvLager.View = System.Windows.Forms.View.Details;
            this.lvLager.SelectedIndexChanged += new System.EventHandler(this.lvLager_SelectedIndexChanged);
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
            this.groupBox1.Size = new System.Drawing.Size(519, 80);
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
            // LagerSelektionsDialog
            // 
            this.ClientSize = new System.Drawing.Size(519, 602);
            this.Controls.Add(this.panel1);
            this.Name = "LagerSelektionsDialog";
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.BereicheGroupBox.ResumeLayout(false);
            this.LagerGroupBox.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
