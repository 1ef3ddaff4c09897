/*
 * Builds a user control whose group box holds two detail list views separated by a splitter, with
 * report types on top and a report archive below. The constructor lays out the controls first.
 * Only when a user is logged in does it set the archive column types and fill the upper list with
 * one item per SpezialBerichtTyp. The two properties expose both lists to other code, and the
 * archive list receives no items here.
 */
namespace Fenvito.SpezialBerichte
{
using WindowsControlLibrary.BaseControls;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Globalization;

    public class SpezialBerichteÜbersichtPanel : FenvitoUserControl
    {
        #region Designer Vars
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gpLinkesPanel;
        private FenvitoSplitter spl1;
        private WindowsControlLibrary.FenvitoListView lvBerichtstypen;
        private WindowsControlLibrary.FenvitoListView lvBerichtearchiv;
        private ColumnHeader chTypen;
        private ColumnHeader chID;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chDatum;
        private ColumnHeader chBearbeiter;
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is disposed only when disposing is true, before the base control cleans
            // up.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gpLinkesPanel = new System.Windows.Forms.GroupBox();
            this.lvBerichtearchiv = new WindowsControlLibrary.FenvitoListView();
            this.chID = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
            this.spl1 = new WindowsControlLibrary.BaseControls.FenvitoSplitter();
            this.lvBerichtstypen = new WindowsControlLibrary.FenvitoListView();
            this.chTypen = new System.Windows.Forms.ColumnHeader();
            this.gpLinkesPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpLinkesPanel
            // 
            this.gpLinkesPanel.Controls.Add(this.lvBerichtearchiv);
            this.gpLinkesPanel.Controls.Add(this.spl1);
            this.gpLinkesPanel.Controls.Add(this.lvBerichtstypen);
            this.gpLinkesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpLinkesPanel.Location = new System.Drawing.Point(0, 0);
            this.gpLinkesPanel.Name = "gpLinkesPanel";
            this.gpLinkesPanel.Size = new System.Drawing.Size(380, 503);
            this.gpLinkesPanel.TabIndex = 0;
            this.gpLinkesPanel.TabStop = false;
            this.gpLinkesPanel.Text = "PPS-Berichte";
            // 
            // lvBerichtearchiv
            // 
            this.lvBerichtearchiv.AllowColumnReorder = true;
            this.lvBerichtearchiv.BackColor = System.Drawing.SystemColors.Window;
            this.lvBerichtearchiv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.chID,
									this.chBezeichnung,
									this.chDatum,
									this.chBearbeiter});
            this.lvBerichtearchiv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBerichtearchiv.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBerichtearchiv.FullRowSelect = true;
            this.lvBerichtearchiv.GridLines = true;
            this.lvBerichtearchiv.HideSelection = false;
            this.lvBerichtearchiv.Location = new System.Drawing.Point(3, 243);
            this.lvBerichtearchiv.Name = "lvBerichtearchiv";
            this.lvBerichtearchiv.Protected = false;
            this.lvBerichtearchiv.Size = new System.Drawing.Size(374, 257);
            this.lvBerichtearchiv.TabIndex = 2;
            this.lvBerichtearchiv.UseCompatibleStateImageBehavior = false;
            this.lvBerichtearchiv.View = System.Windows.Forms.View.Details;
            // 
            // chID
            // 
            this.chID.Text = "Nr.";
            this.chID.Width = 50;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 235;
            // 
            // chDatum
            // 
            this.chDatum.Text = "Datum";
            this.chDatum.Width = 90;
            // 
            // chBearbeiter
            // 
            this.chBearbeiter.Text = "Bearbeiter";
            this.chBearbeiter.Width = 120;
            // 
            // spl1
            // 
            this.spl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.spl1.Location = new System.Drawing.Point(3, 224);
            this.spl1.MinExtra = 100;
            this.spl1.MinSize = 100;
            this.spl1.Name = "spl1";
            this.spl1.Size = new System.Drawing.Size(374, 19);
            this.spl1.TabIndex = 1;
            this.spl1.TabStop = false;
            // 
            // lvBerichtstypen
            // 
            this.lvBerichtstypen.AllowColumnReorder = true;
            this.lvBerichtstypen.BackColor = System.Drawing.SystemColors.Window;
            this.lvBerichtstypen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.chTypen});
            this.lvBerichtstypen.Dock = System.Windows.Forms.DockStyle.Top;
            this.lvBerichtstypen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBerichtstypen.FullRowSelect = true;
            this.lvBerichtstypen.GridLines = true;
            this.lvBerichtstypen.HideSelection = false;
            this.lvBerichtstypen.Location = new System.Drawing.Point(3, 17);
            this.lvBerichtstypen.Name = "lvBerichtstypen";
            this.lvBerichtstypen.Protected = false;
            this.lvBerichtstypen.Size = new System.Drawing.Size(374, 207);
            this.lvBerichtstypen.TabIndex = 0;
            this.lvBerichtstypen.UseCompatibleStateImageBehavior = false;
            this.lvBerichtstypen.View = System.Windows.Forms.View.Details;
            // 
            // chTypen
            // 
            this.chTypen.Text = "Berichtstypen";
            this.chTypen.Width = 370;
            // 
            // SpezialBerichteÜbersichtPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpLinkesPanel);
            this.Name = "SpezialBerichteÜbersichtPanel";
            this.Size = new System.Drawing.Size(380, 503);
            this.gpLinkesPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Fenvito Page mit Berichtstypen, -Liste
        /// </summary>
        public SpezialBerichteÜbersichtPanel()
        {
            InitializeComponent();
            // Without a current user the type list stays empty and the archive columns get no type
            // settings.
            if (User.Current == null) { return; }

            // Indexed by each header's Index, so each type stays matched to its column wherever
            // that column sits.
            FenvitoColumnTypes[] c = new FenvitoColumnTypes[lvBerichtearchiv.Columns.Count];
            c[chID.Index] = FenvitoColumnTypes.Int;
            c[chBezeichnung.Index] = FenvitoColumnTypes.String;
            c[chDatum.Index] = FenvitoColumnTypes.Date;
            c[chBearbeiter.Index] = FenvitoColumnTypes.String;
            lvBerichtearchiv.SetColumnTypes(c);

            SpezialBerichtTyp[] typen = SpezialBerichtTyp.GetValues();
            foreach (SpezialBerichtTyp typ in typen)
            {
                // One empty string per column gives a subitem for each, so chTypen.Index can be
                // addressed on the next line.
                ListViewItem lvi = new ListViewItem(new string[lvBerichtstypen.Columns.Count]);
                lvi.SubItems[chTypen.Index].Text = typ.Bezeichnung;
                // The Tag keeps the SpezialBerichtTyp itself, not only its label, for code that
                // reads an item later.
                lvi.Tag = typ;
                lvBerichtstypen.Items.Add(lvi);
            }
        }


        public FenvitoListView LVBerichtstypen { get { return lvBerichtstypen; } }
        public FenvitoListView LVBerichtearchiv { get { return lvBerichtearchiv; } }
    }
}
