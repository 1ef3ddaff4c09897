/*
 * Shows stored carrier containers (gebinde rows whose variant has bGebinde = 1) in a list view and
 * hands back the one the user picked. Both constructors take the current user's connection and
 * then call LadeGebindeträger, which builds the SQL, fills the list and stores a Gebindeträger
 * object in each item's Tag. The archive check box reruns that load, adding or dropping the
 * bArchiv filter. When the dialog closes with OK, OnClosing copies the first selected item's Tag
 * into the Gebindeträger property, which the caller reads afterwards.
 */
using DatabaseLibrary;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Base;

namespace WaWi.Artikel.Gebindeverwaltung
{
    /// <summary>
    /// Stellt einen Dialog zur Auswahl eines Gebindeträger dar.
    /// </summary>
    public class GebindeträgerDialog : ZephirDialog
    {
        /// <summary>
        /// Holds the selection; stays null until OnClosing takes an item on OK or the property is
        /// set from outside.
        /// </summary>
        private Gebindeträger gebindeträger;
        private DB_Connection dbConn;
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView zlvGebindeträger;
        private System.Windows.Forms.ColumnHeader chTyp;
        private System.Windows.Forms.ColumnHeader chArtikelnummer;
        private System.Windows.Forms.ColumnHeader chGebindeBezeichnung;
        private System.Windows.Forms.ColumnHeader chEinzelpreis;
        private System.Windows.Forms.ColumnHeader chGesamtpreis;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbArchiv;
        private System.Windows.Forms.ColumnHeader chMenge;
        private System.Windows.Forms.ColumnHeader chArtikelBezeichnung;

        /// <summary>
        /// Initialisiert eine neue Instanz der GebindeträgerDialog-Klasse.
        /// </summary>
        public GebindeträgerDialog()
        {
            // InitializeComponent must run first, because LadeGebindeträger reads zcbArchiv and
            // the column headers, which exist only after it.
            this.InitializeComponent();

            dbConn = User.Current.Datenbankverbindung;

            LadeGebindeträger();
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der GebindeträgerDialog-Klasse.
        /// </summary>
        public GebindeträgerDialog(int GebindeträgerID, string suchtext)
        {
            this.InitializeComponent();

            dbConn = User.Current.Datenbankverbindung;

            LadeGebindeträger();
        }

        /// <summary>
        /// Setzt oder liefert den ausgewählten Gebindeträger
        /// </summary>
        public Gebindeträger Gebindeträger
        {
            get { return this.gebindeträger; }
            set { this.gebindeträger = value; }
        }

        /// <summary>
        /// Läd die verfügbaren Gebindeträger.
        /// </summary>
        void LadeGebindeträger()
        {
            //die Artikelbeziehung muss per INNER JOIN aufgebaut werden, ansonsten können eigenständige Gebinde auftreten --> werden nicht gefunden beim Einlesen

            string gebindeträgersql =
                "SELECT "+
                "g.GebindeID, " +
                "g.VariantenID," +
                "g.LagerPlatzID," +
                "g.aGebindenummer," +
                "g.aBezeichnung AS GebindeBezeichnung, " +
                "g.bArchiv, "+
                "leo.aBezeichnung AS Artikelbezeichnung,"+
                "leo.fpMenge, " +
                "v.fpGesamtpreis, " +
                "v.fpGesamtmenge, "+
                "g.GebindedefinitionID, " +
                "gd.FolgeArtikel " +
                "FROM gebinde g "+
                "LEFT JOIN varianten v ON g.VariantenID = v.VariantenID " +
                "LEFT JOIN gebindedefinition gd ON g.GebindedefinitionID = gd.GebindedefinitionID " +
                "JOIN gebindelagereinzelobjektzuordnungen gLeoZuo ON g.GebindeID = gLeoZuo.GebindeID " +
                "JOIN lagereinzelobjekte leo ON leo.LagerObjektID = gLeoZuo.LagerEinzelObjektID "+
                "WHERE v.bGebinde = 1 ";
                // The box is unchecked after InitializeComponent, so the first load hides archived
                // carriers; once checked, no bArchiv condition is added and archived and active
                // ones both appear.
                if (!zcbArchiv.Checked)
                {
                    gebindeträgersql += "AND g.bArchiv = 0 ";
                }
            // Appended last so the optional AND clause stays inside the WHERE part, before ORDER
            // BY.
            gebindeträgersql += "ORDER BY g.aGebindenummer DESC";

            ZephirDataTable gebindeträgertabelle = new ZephirDataTable(dbConn, gebindeträgersql);

            //Prepare arrays for new items
            ListViewItem[] NewItems = new ListViewItem[gebindeträgertabelle.RowCount];

            // Clearing first keeps a reload from the archive check box from doubling the rows.
            this.zlvGebindeträger.Items.Clear();

            int i = 0;

            // Walks the table cursor from First until EOF; i counts the filled slots of NewItems,
            // which was sized to RowCount.
            for (gebindeträgertabelle.First(); !gebindeträgertabelle.EOF; gebindeträgertabelle.Next())
            {
                // Each row gets its own Gebindeträger built only from the definition's
                // FolgeArtikel column; the other selected columns serve the display alone.
                Gebindeträger gebindeträger = new Gebindeträger(
                    gebindeträgertabelle.GetInt32("FolgeArtikel"), null);
            
                // Neues ListViewItem erzeugen
                ListViewItem lvi = new ListViewItem(new String[this.zlvGebindeträger.Columns.Count]);

                // Subitems are addressed through each header's Index rather than fixed positions;
                // the designer order puts Artikelbezeichnung and Menge before the two price
                // columns.
                lvi.SubItems[this.chTyp.Index].Text = "-";
                lvi.SubItems[this.chArtikelnummer.Index].Text = gebindeträgertabelle.GetString("aGebindenummer");
                lvi.SubItems[this.chGebindeBezeichnung.Index].Text = gebindeträgertabelle.GetString("GebindeBezeichnung");
                lvi.SubItems[this.chEinzelpreis.Index].Text = "";
                // Convert.ToString formats the decimal in the current culture, e.g. 12.5 shows as
                // "12,5" under a German culture.
                lvi.SubItems[this.chGesamtpreis.Index].Text = System.Convert.ToString(gebindeträgertabelle.GetDecimal("fpGesamtpreis"));
                lvi.SubItems[this.chArtikelBezeichnung.Index].Text = gebindeträgertabelle.GetString("ArtikelBezeichnung");
                lvi.SubItems[this.chMenge.Index].Text = System.Convert.ToString(gebindeträgertabelle.GetDecimal("fpMenge"));
                                
                NewItems[i++] = lvi;

                // This Tag is what OnClosing hands back to the caller.
                lvi.Tag = gebindeträger;
            }

            // Die neuen ListView-Items am Ende der ListView einfügen
            this.zlvGebindeträger.Items.AddRange(NewItems);
        }

        /// <summary>
        /// Übernimmt beim Schließen mit OK den ausgewählten Gebindeträger.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The base runs first so that a handler cancelling the close is already reflected in
            // e.Cancel before anything is taken.
            base.OnClosing(e);

            // With several items selected only the first counts; with none the property keeps its
            // earlier value.
            if (this.DialogResult == DialogResult.OK && !e.Cancel && this.zlvGebindeträger.SelectedItems.Count > 0)
            {
                this.Gebindeträger = (Gebindeträger)(this.zlvGebindeträger.SelectedItems[0].Tag);
            }
        }

        /// <summary>
        /// Reloads the list so the bArchiv filter in LadeGebindeträger follows the new box state.
        /// </summary>
        private void zcbArchiv_CheckedChanged(object sender, System.EventArgs e)
        {
            LadeGebindeträger();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Vom Windows Form-Designer generierter Code
        private void InitializeComponent()
        {
            this.zlvGebindeträger = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
            this.chGebindeBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chEinzelpreis = new System.Windows.Forms.ColumnHeader();
            this.chGesamtpreis = new System.Windows.Forms.ColumnHeader();
            this.zcbArchiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chArtikelBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(954, 8);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(866, 8);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.zcbArchiv);
            this.buttonPanel.Location = new System.Drawing.Point(0, 545);
            this.buttonPanel.Size = new System.Drawing.Size(1040, 40);
            this.buttonPanel.Controls.SetChildIndex(this.buOK, 0);
            this.buttonPanel.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.buttonPanel.Controls.SetChildIndex(this.zcbArchiv, 0);
            // 
            // zlvGebindeträger
            // 
            this.zlvGebindeträger.AllowColumnReorder = true;
            this.zlvGebindeträger.BackColor = System.Drawing.SystemColors.Window;
            this.zlvGebindeträger.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTyp,
            this.chArtikelnummer,
            this.chGebindeBezeichnung,
            this.chArtikelBezeichnung,
            this.chMenge,
            this.chEinzelpreis,
            this.chGesamtpreis});
            this.zlvGebindeträger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zlvGebindeträger.ForeColor = System.Drawing.SystemColors.ControlText;
            this.zlvGebindeträger.GridLines = true;
            this.zlvGebindeträger.HideSelection = false;
            this.zlvGebindeträger.Location = new System.Drawing.Point(0, 0);
            this.zlvGebindeträger.Name = "zlvGebindeträger";
            this.zlvGebindeträger.Protected = false;
            this.zlvGebindeträger.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.zlvGebindeträger.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.zlvGebindeträger.RecoverIndexes = new int[] {
        -1,
        -1};
            this.zlvGebindeträger.RecoverText = "";
            this.zlvGebindeträger.Size = new System.Drawing.Size(1040, 545);
            this.zlvGebindeträger.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.zlvGebindeträger.SpalteAnpassen = true;
            this.zlvGebindeträger.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0,
        0,
        0};
            this.zlvGebindeträger.TabIndex = 1002;
            this.zlvGebindeträger.UseCompatibleStateImageBehavior = false;
            this.zlvGebindeträger.View = System.Windows.Forms.View.Details;
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 80;
            // 
            // chArtikelnummer
            // 
            this.chArtikelnummer.Text = "Artikelnummer";
            this.chArtikelnummer.Width = 125;
            // 
            // chGebindeBezeichnung
            // 
            this.chGebindeBezeichnung.Text = "Gebindebezeichnung";
            this.chGebindeBezeichnung.Width = 130;
            // 
            // chEinzelpreis
            // 
            this.chEinzelpreis.Text = "Einzelpreis";
            this.chEinzelpreis.Width = 110;
            // 
            // chGesamtpreis
            // 
            this.chGesamtpreis.Text = "Gesamtpreis";
            this.chGesamtpreis.Width = 110;
            // 
            // zcbArchiv
            // 
            this.zcbArchiv.AutoSize = true;
            this.zcbArchiv.Location = new System.Drawing.Point(681, 12);
            this.zcbArchiv.Name = "zcbArchiv";
            this.zcbArchiv.Size = new System.Drawing.Size(164, 19);
            this.zcbArchiv.TabIndex = 503;
            this.zcbArchiv.Text = "Archivierte Gebindeträger";
            this.zcbArchiv.UseVisualStyleBackColor = true;
            this.zcbArchiv.CheckedChanged += new System.EventHandler(this.zcbArchiv_CheckedChanged);
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            // 
            // chArtikelBezeichnung
            // 
            this.chArtikelBezeichnung.Text = "Artikelbezeichnung";
            this.chArtikelBezeichnung.Width = 125;
            // 
            // GebindeträgerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1040, 585);
            this.Controls.Add(this.zlvGebindeträger);
            this.Name = "GebindeträgerDialog";
            this.Text = "Gebindeträger";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.zlvGebindeträger, 0);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
