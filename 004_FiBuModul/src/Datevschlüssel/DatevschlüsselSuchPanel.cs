/*
 * Searches the tax key table and fills a list view with at most 100 matching rows. The search text
 * and the field chosen in the combo box become a WHERE condition, and the correction-key check box
 * adds a filter on bBerichtigung. A count query sets the result label before a reader loads the
 * rows. Typing starts a 500 ms timer whose tick runs the search, while changing the search field
 * searches at once. A connection must be set through DataBase, or every search returns without
 * touching the list.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace FiBuModul.Datevschlüssel
{
    public class DatevschlüsselSuchPanel : SuchPanel
    {
        int displayMax;
        /// <summary>
        /// These captions are compared with cobSuchFelder.Text to choose the searched columns, and
        /// any other text searches without a text condition.
        /// </summary>
        private string AlleFelder;
        private string Nummer;
        private string StSchlBez;
        private string Berichtigung;
        #region Designervariablen

        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.GroupBox groupBox3;
        public System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
        public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer suchVerzögerungsTimer;
        public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvDatevschlüsselListView;
        private System.Windows.Forms.ColumnHeader chStSchlID;
        private System.Windows.Forms.ColumnHeader chStSchlBez;
        private System.Windows.Forms.ColumnHeader chBerichtigung;
        public WindowsControlLibrary.BaseControls.ZephirCheckBox cbBerichtigungsschlüssel;
        private System.Windows.Forms.ColumnHeader chSteuersatz;
        #endregion

        /// <summary>
        /// A non-empty number limits the search to the number column, while null or empty text
        /// searches "*" over all fields. Setting the text box starts the delayed search through
        /// tbSuchText_TextChanged.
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
                tbSuchText.Text = Sprachtools.Translate("*");

                cobSuchFelder.Text = AlleFelder;
            }
        }

        #region Eigenschaften
        public int DisplayMax
        {
            get { return displayMax; }
            set { displayMax = value; }

        }

        public DB_Connection DataBase
        {
            // Assigns the connection inherited from SuchPanel.
            set { dbConn = value; }
        }


        public ZephirListView DatevschlüsselListView
        {
            get { return lvDatevschlüsselListView; }
        }

        public TextBox SuchText
        {
            get { return tbSuchText; }
        }

        public override ZephirListView ActiveListView
        {
            get { return lvDatevschlüsselListView; }
        }

        public ComboBox SuchFelder
        {
            get { return cobSuchFelder; }
        }

        public override void SuchfeldFokussieren()
        {
            SuchText.Focus();
            SuchText.Select();
        }
        #endregion
        #region Methoden

        public override void SucheBeginnen()
        {
            SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
        }
        void SucheBeginnen(string search, string searchLocation)
        {
            if (dbConn == null) return;

                // The query is split so that one FROM/WHERE text serves both the count query and
                // the row query.
                string selectSql = " select ds.* ";

                string fromSql = " from datevsteuerschluessel ds where ";

                // With all fields selected, the condition spans the number, description and
                // tax-rate columns, in the form built by SucheToolkit.GetSuchString.
                if (searchLocation == AlleFelder)
                {
                    fromSql +=
                        SucheToolkit.GetSuchString(
                            new string[] { "ds.Nummer", "ds.aBezeichnung", "ds.fpSteuersatz" },
                                        search);
                }
                else if (searchLocation == Nummer)
                {
                    fromSql +=
                        SucheToolkit.GetSuchString(
                            new string[] { "ds.Nummer" },
                                        search);

                }
                else if (searchLocation == StSchlBez)
                {
                    fromSql +=
                        SucheToolkit.GetSuchString(
                            new string[] { "ds.aBezeichnung" },
                                        search);
                }
                else
                {
                    // Keeps the WHERE clause valid so the AND filter below can be appended.
                    fromSql += " 1=1 ";
                }

                // The list shows either only correction keys or only other keys, never both
                // together.
                if (cbBerichtigungsschlüssel.Checked)
                {
                    fromSql += " AND bBerichtigung =1";
                }
                else
                {
                    fromSql += " AND bBerichtigung =0";
                }
                // The count uses the same filter, and Int32.Parse throws if the returned text is
                // not a number.
                int count = Int32.Parse(dbConn.gettext("select count(ds.DatevStSchlID) " + fromSql));
                // The limit here is the fixed number 100, not DisplayMax; the message states 100,
                // and the row loop below stops after 100 rows.
                if (count > 100)
                {
                    tbSearchResult.Text =
                        Sprachtools.Translate(
                            "Zu viele Datensätze gefunden({0}). Es werden nur 100 angezeigt.",
                            count);
                }
                else
                {
                    tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", count.ToString());
                }

                List<ListViewItem> itemes = new List<ListViewItem>();
                using (IDataReaderEx reader = dbConn.getResultReaderEx(selectSql+fromSql+" order by ds.Nummer"))
                {
                    // Stops after 100 rows even when the reader has more, which matches the label
                    // text.
                    while (itemes.Count < 100 && reader.Read())
                    {
                        // Sub-items are created for every column and then filled by each header's
                        // Index, so the column order set in the designer does not matter.
                        ListViewItem item = new ListViewItem(new string[lvDatevschlüsselListView.Columns.Count]);
                        
                        item.SubItems[chStSchlID.Index].Text = reader.GetInt32("Nummer").ToString();
                        item.SubItems[chStSchlBez.Index].Text = reader.GetString("aBezeichnung");
                        item.SubItems[chSteuersatz.Index].Text = reader.GetDecimal("fpSteuersatz").ToString("n2");
                        if (reader.GetInt16("bBerichtigung") == 1)
                        {
                            item.SubItems[chBerichtigung.Index].Text = Sprachtools.S_Ja;
                        }
                        else
                        {
                            item.SubItems[chBerichtigung.Index].Text = Sprachtools.S_Nein;
                        }
                        // The tag holds the row key, while the first column shows the key number.
                        item.Tag = reader.GetInt32("DatevStSchlID");

                        itemes.Add(item);
                    }

                }
                // Old rows are removed first, and the new ones are added in one batch between
                // BeginUpdate and EndUpdate to limit redrawing.
                lvDatevschlüsselListView.Items.Clear();
                lvDatevschlüsselListView.BeginUpdate();
                lvDatevschlüsselListView.Items.AddRange(itemes.ToArray());
                lvDatevschlüsselListView.EndUpdate();
        }

        /// <summary>
        /// Example with DisplayMax at 50: 120 rows give the too-many message naming 120 and 50, 0
        /// rows give the no-records message, and 30 rows give the plain count.
        /// </summary>
        private void DisplayResultStatus(int count)
        {
            if (count > DisplayMax)
                tbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.", count, DisplayMax);
            else if (count == 0)
                tbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
            else
                tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", count);
        }
        #endregion

        #region Eventhandler

        /// <summary>
        /// Changing the field searches at once, without the timer delay.
        /// </summary>
        private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e)
        {
            SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
        }

        #endregion

        #region tbSuchText_TextChanged
        private void tbSuchText_TextChanged(object sender, System.EventArgs e)
        {
            tbSearchResult.Text = "";
            // The timer is not restarted while it runs, so the search runs 500 ms after the first
            // keystroke of a burst, not the last. Example: three keys typed within 300 ms lead to
            // one search, 500 ms after the first key.
            if (!suchVerzögerungsTimer.Enabled)
            {
                suchVerzögerungsTimer.Interval = 500;
                suchVerzögerungsTimer.Start();
            }
        }
        #endregion

        private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
        {
            // Stopped before the search, so one tick gives one search and the next keystroke can
            // start the timer again.
            suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the search text box, the field combo box and the delay timer to the handlers that
        /// drive the search, and sets the list to a details view with full-row selection.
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
            ((WindowsControlLibrary.BaseControls.ListViewControl.ColorListView)(this.lvDatevschlüsselListView)).HideSelection = false;
            this.lvDatevschlüsselListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvDatevschlüsselListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chStSchlID,
			this.chStSchlBez,
			this.chSteuersatz,
			this.chBerichtigung});
            this.lvDatevschlüsselListView.Location = new System.Drawing.Point(3, 17);
            this.lvDatevschlüsselListView.Name = "lvDatevschlüsselListView";
            this.lvDatevschlüsselListView.Protected = false;
            this.lvDatevschlüsselListView.Size = new System.Drawing.Size(546, 404);
            this.lvDatevschlüsselListView.TabIndex = 0;
            this.lvDatevschlüsselListView.View = System.Windows.Forms.View.Details;
            this.lvDatevschlüsselListView.AllowColumnReorder = true;
            this.lvDatevschlüsselListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvDatevschlüsselListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvDatevschlüsselListView.FullRowSelect = true;
            this.lvDatevschlüsselListView.GridLines = true;
            this.lvDatevschlüsselListView.UseCompatibleStateImageBehavior = false;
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
    }
}
