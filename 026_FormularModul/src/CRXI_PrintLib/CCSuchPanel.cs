/*
 * A search panel that lists control codes from the Steuerbefehle table whose aName matches the
 * text in tbSuche. Typing in tbSuche only forwards the change to the inherited OnBenutzereingabe.
 * SucheBeginnen runs the actual query by passing the box text to Laden, which needs the inherited
 * dbConn to be set first. Each hit goes into lvCC as name plus aBaseCC, with the record's CCID
 * kept in the item's Tag. The shared status label receives the row count through
 * DisplayResultStatus.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary;
using System.Diagnostics;

namespace CRXI_PrintLib
{
    public class CCSuchPanel : WindowsControlLibrary.SuchPanel
    {
        internal WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvCC;
        internal System.Windows.Forms.TextBox tbSuche;

        #region IContainer Override
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.tbSuche = new System.Windows.Forms.TextBox();
            this.lvCC = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbSuche
            // 
            this.tbSuche.Location = new System.Drawing.Point(96, 24);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(199, 21);
            this.tbSuche.TabIndex = 0;
            // 
            // lvCC
            // 
            this.lvCC.AllowColumnReorder = true;
            this.lvCC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvCC.BackColor = System.Drawing.SystemColors.Window;
            this.lvCC.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvCC.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvCC.FullRowSelect = true;
            this.lvCC.GridLines = true;
            this.lvCC.HideSelection = false;
            this.lvCC.Location = new System.Drawing.Point(8, 21);
            this.lvCC.Name = "lvCC";
            this.lvCC.Protected = false;
            this.lvCC.Size = new System.Drawing.Size(288, 262);
            this.lvCC.TabIndex = 0;
            this.lvCC.UseCompatibleStateImageBehavior = false;
            this.lvCC.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Befehlssprache";
            this.columnHeader2.Width = 110;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(287, 23);
            this.label1.TabIndex = 2;
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 21);
            this.label2.TabIndex = 4;
            this.label2.Text = "Suchebegriffe";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lvCC);
            this.groupBox1.Location = new System.Drawing.Point(0, 80);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(304, 288);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Steuercodes";

            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbSuche);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(304, 80);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Suche";

            // 
            // CCSuchPanel
            // 
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "CCSuchPanel";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;

        public CCSuchPanel()
        {
            InitializeComponent();

            // Single selection, so a chosen item always stands for exactly one CCID.
            this.lvCC.MultiSelect = false;

            // The handler is attached only outside the designer, so editing the panel in the
            // designer never starts a search.
            if (!DesignMode)
            {
                this.tbSuche.TextChanged += new System.EventHandler(tbSuche_TextChanged);
            }
        }

        public override ZephirListView ActiveListView
        {
            get
            {
                return this.lvCC;
            }
        }

        public override void SuchfeldFokussieren()
        {
            this.tbSuche.Focus();
        }

        public override void SucheBeginnen()
        {
            this.Laden(this.tbSuche.Text);
        }

        public void Laden(String Eingabe)
        {
            Trace.WriteLine("CC1 A");
            // Without a connection Laden returns before clearing, so the list keeps the results of
            // the last search.
            if (this.dbConn == null)
            {
                return;
            }

            Trace.WriteLine("CC1 B");

            this.lvCC.Items.Clear();

            // The wildcards * and ? become SQL's % and _, and a trailing % is added unless one is
            // already there. For example, "Mü*er?" becomes "Mü%er_%", and empty input becomes "%",
            // which matches every name.
            Eingabe = Eingabe.Replace("*", "%");
            Eingabe = Eingabe.Replace("?", "_");
            if (!Eingabe.EndsWith("%")) { Eingabe += '%'; }
            // Doubling single quotes keeps a typed apostrophe inside the LIKE literal instead of
            // ending it.
            String sql = "SELECT * FROM Steuerbefehle WHERE aName LIKE '" + Eingabe.Replace("'", "''") + "'";

            using (DatabaseLibrary.DataReaderEx rs = dbConn.getResultReaderEx(sql))
            {
                while (rs.Read())
                {
                    ListViewItem item = new ListViewItem(rs.GetString("aName"));
                    item.SubItems.Add(rs.GetString("aBaseCC"));
                    // The CCID in Tag is what maps a selected row back to its database record.
                    item.Tag = rs.GetInt32("CCID");

                    this.lvCC.Items.Add(item);
                }

                // Diese Funktion übernimmt die Anzeige (Prozent) auf dem Status-Label:
                this.DisplayResultStatus(this.label1, rs.Rows); // wird jetzt von der Basisklasse gesteuert.
            }
        }

        private void tbSuche_TextChanged(object sender, EventArgs e)
        {
            this.OnBenutzereingabe(sender, e);
        }
    }
}
