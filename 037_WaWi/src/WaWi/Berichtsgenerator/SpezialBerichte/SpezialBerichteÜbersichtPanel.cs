/*
 * A user control that shows two list views in a group box, separated by a splitter: special report
 * types with their license data at the top, and a report archive below. The constructor first
 * builds the layout, then returns early if no user is logged in. Otherwise it gives the archive
 * list its column types and fills the type list from SpezialBerichtTyp.GetValues(). The archive
 * list is not filled here; other code reaches both lists through the public properties.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace WaWi.Berichtsgenerator.SpezialBerichte
{
    /// <summary>
    /// Visuelle Repräsentation der PPS-Client-Übersichtkomponente
    /// </summary>
    public partial class SpezialBerichteÜbersichtPanel : ZephirUserControl
    {
        #region Geerbt

        /// <summary>
        /// Räumt alle verwendeten Ressourcen auf.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check lets Dispose run even when no designer components were created.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private GroupBox gpLinkesPanel;
        private WindowsControlLibrary.BaseControls.ZephirSplitter spl1;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvBerichtstypen;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvBerichtearchiv;
        private ColumnHeader chTypen;
        private ColumnHeader chID;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chDatum;
        private ColumnHeader chBearbeiter;
        private ColumnHeader chLizenz;
        private ColumnHeader chLizenzGüligBis;

        public SpezialBerichteÜbersichtPanel()
        {
            // Must run first, because the steps below read the column headers' Index values and
            // the list views' column counts.
            InitializeComponent();

            // prüfen ob benutzer angemeldet ist
            if (Benutzerverwaltung.User.Current == null) return;

            // Reached only with a logged-in user. The array has one entry per archive column
            // (four) and is indexed by each header's collection Index. That Index follows the
            // designer's AddRange order (Nr. 0, Bezeichnung 1, Datum 2, Bearbeiter 3), not the
            // display order after the user reorders columns.
            ZephirColumnTypes[] zct_Testübersicht = new ZephirColumnTypes[lvBerichtearchiv.Columns.Count];
            zct_Testübersicht[chID.Index] = ZephirColumnTypes.Nummer;
            zct_Testübersicht[chBezeichnung.Index] = ZephirColumnTypes.Text;
            zct_Testübersicht[chDatum.Index] = ZephirColumnTypes.Datum;
            zct_Testübersicht[chBearbeiter.Index] = ZephirColumnTypes.Text;
            this.lvBerichtearchiv.SetColumnTypes(zct_Testübersicht);

            foreach (SpezialBerichtTyp spTyp in SpezialBerichtTyp.GetValues())
            {
                // The item starts with one empty string per type column (three), so subitems 0 to
                // 2 exist before they are assigned. Subitem 0, for chTypen, is the item's main
                // text.
                ListViewItem li = new ListViewItem(new string[this.LVBerichtstypen.Columns.Count]);
                li.SubItems[chTypen.Index].Text = spTyp.Bezeichnung;
                li.SubItems[chLizenz.Index].Text = spTyp.LizenzTag;
                // For license status UNDEFINIERT the date cell stays empty. Otherwise it shows the
                // validity date as a short date in the current culture.
                li.SubItems[chLizenzGüligBis.Index].Text = (spTyp.LizenzStatus == SpezialBerichtTyp.LizenzStatusKlasse.UNDEFINIERT) ? "" : spTyp.Lizenz_ValidTo.ToShortDateString();
                // The Tag keeps the SpezialBerichtTyp object itself, linking each row to its type.
                li.Tag = spTyp;
                this.LVBerichtstypen.Items.Add(li);
            }
        }

        #region Properties

        /// <summary>
        /// Gibt das Listview mit den zugewiesenen PPS-Berichtstypen zurück
        /// </summary>
        public ZephirListView LVBerichtstypen => lvBerichtstypen;

        /// <summary>
        /// Gibt das Listview mit den erzeugten PPS-Berichten zurück
        /// </summary>
        public ZephirListView LVBerichtearchiv => lvBerichtearchiv;

        #endregion

        #region Vom Windows.Forms-Designer generiert

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gpLinkesPanel = new System.Windows.Forms.GroupBox();
            this.lvBerichtearchiv = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chID = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
            this.spl1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.lvBerichtstypen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chTypen = new System.Windows.Forms.ColumnHeader();
            this.chLizenz = new System.Windows.Forms.ColumnHeader();
            this.chLizenzGüligBis = new System.Windows.Forms.ColumnHeader();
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
            this.chTypen,
            this.chLizenz,
            this.chLizenzGüligBis});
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
            this.chTypen.Width = 300;
            // 
            // chLizenz
            // 
            this.chLizenz.Text = "Lizenz";
            this.chLizenz.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chLizenz.Width = 46;
            // 
            // chLizenzGüligBis
            // 
            this.chLizenzGüligBis.Text = "Lz. gültig bis";
            this.chLizenzGüligBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chLizenzGüligBis.Width = 80;
            // 
            // SpezialBerichteÜbersichtPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            // Scaled only with the form, which places the report panel beside it at a fixed place (scaled by
            // its own font, a wider one than designed made it cover that panel).
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.gpLinkesPanel);
            this.Name = "SpezialBerichteÜbersichtPanel";
            this.Size = new System.Drawing.Size(380, 503);
            this.gpLinkesPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
