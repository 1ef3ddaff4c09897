/*
 * Searches work-area (Werkbereich) records in the database and lists them, with a second list for
 * the resources assigned to one work area. Typing in tbSuche or changing the search kind runs
 * AbfrageBeginnen. It resets the shared query text, appends a condition that SucheToolkit builds
 * for the chosen fields, and lets ErweiterungAbfragen append an optional number range. It then
 * reads the matching rows into lvWerkbereich. Fill_lvRessourcen separately loads the resources of
 * a given Werkbereich ID into lvRessourcen, and focus events on the two lists set a flag that
 * ActiveListView reads.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Strukturen;

namespace PPS.Stammdaten
{
	/// <summary>
	/// Zusammenfassung für WerkbereichSuchPanel.
	/// </summary>
    public class WerkbereichSuchPanel : SuchPanel
	{
        /// <summary>
        /// These texts are both the combo box entries and the switch labels in AbfrageBeginnen,
        /// which matches on cobSuchArt.Text, so changing one string here changes both sides
        /// together.
        /// </summary>
        private const string AlleFelder = "Alle Felder";
        private const string Bezeichnung = "Bezeichnung";
        private const string MatchCode = "Matchcode";
        private const string Nummer = "Nummer";

		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbSuche;
        private ZephirComboBox cobSuchArt;
        private ZephirTextBox tbSuche;
        private ZephirLabel laSuche;
        private System.Windows.Forms.Button buErweitern;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private ZephirLabel label1;
        private ZephirLabel label2;
        private ZephirTextBox tbNummerVon;
        private ZephirTextBox tbNummerBis;
        private FocusableGroupBox gbWerkbereich;
        private ZephirListView lvWerkbereich;
        private System.Windows.Forms.ColumnHeader chWNr;
        private System.Windows.Forms.ColumnHeader chWBezeichnung;
        private System.Windows.Forms.ColumnHeader chWMatchCode;
        private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter2;
        private FocusableGroupBox gbRessourcen;
        private ZephirListView lvRessourcen;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chTyp;
        private ZephirLabel lbDatensätze;
        private ZephirLabel zephirLabel1;


        /// <summary>
        /// Holds the WHERE fragments for the current search; AbfrageBeginnen clears it and fills
        /// it, then ErweiterungAbfragen appends to it, so it is only valid during one
        /// AbfrageBeginnen run.
        /// </summary>
        private string query = "";


        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only a disposing call frees the designer container, which owns imageList1.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WerkbereichSuchPanel));
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.lbDatensätze = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbNummerBis = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbNummerVon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buErweitern = new System.Windows.Forms.Button();
            this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.gbWerkbereich = new WindowsControlLibrary.FocusableGroupBox();
            this.lvWerkbereich = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chWNr = new System.Windows.Forms.ColumnHeader();
            this.chWBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chWMatchCode = new System.Windows.Forms.ColumnHeader();
            this.zephirSplitter2 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gbRessourcen = new WindowsControlLibrary.FocusableGroupBox();
            this.lvRessourcen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.gbSuche.SuspendLayout();
            this.gbWerkbereich.SuspendLayout();
            this.gbRessourcen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.lbDatensätze);
            this.gbSuche.Controls.Add(this.zephirLabel1);
            this.gbSuche.Controls.Add(this.tbNummerBis);
            this.gbSuche.Controls.Add(this.tbNummerVon);
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.cobSuchArt);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(856, 88);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // lbDatensätze
            // 
            this.lbDatensätze.AutoSize = true;
            this.lbDatensätze.Location = new System.Drawing.Point(152, 60);
            this.lbDatensätze.Name = "lbDatensätze";
            this.lbDatensätze.Size = new System.Drawing.Size(14, 15);
            this.lbDatensätze.TabIndex = 10;
            this.lbDatensätze.Text = "0";
            this.lbDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.AutoSize = true;
            this.zephirLabel1.Location = new System.Drawing.Point(8, 60);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(136, 15);
            this.zephirLabel1.TabIndex = 9;
            this.zephirLabel1.Text = "Gefundene Datensätze:";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNummerBis
            // 
            this.tbNummerBis.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummerBis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummerBis.Location = new System.Drawing.Point(656, 24);
            this.tbNummerBis.Name = "tbNummerBis";
            this.tbNummerBis.Size = new System.Drawing.Size(112, 21);
            this.tbNummerBis.TabIndex = 8;
            // 
            // tbNummerVon
            // 
            this.tbNummerVon.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummerVon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummerVon.Location = new System.Drawing.Point(472, 24);
            this.tbNummerVon.Name = "tbNummerVon";
            this.tbNummerVon.Size = new System.Drawing.Size(112, 21);
            this.tbNummerVon.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(600, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 15);
            this.label2.TabIndex = 6;
            this.label2.Text = "Nr. bis:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(416, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 15);
            this.label1.TabIndex = 5;
            this.label1.Text = "Nr. von:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buErweitern
            // 
            this.buErweitern.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buErweitern.ImageIndex = 0;
            this.buErweitern.Location = new System.Drawing.Point(280, 56);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(96, 21);
            this.buErweitern.TabIndex = 2;
            this.buErweitern.Text = "Erweitert  ";
            this.buErweitern.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // cobSuchArt
            // 
            this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchArt.Location = new System.Drawing.Point(280, 24);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
            this.cobSuchArt.TabIndex = 1;
            this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged_1);
            // 
            // tbSuche
            // 
            this.tbSuche.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(88, 24);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(184, 21);
            this.tbSuche.TabForwardHandling = false;
            this.tbSuche.TabIndex = 0;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged_1);
            // 
            // laSuche
            // 
            this.laSuche.AutoSize = true;
            this.laSuche.Location = new System.Drawing.Point(8, 28);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(76, 15);
            this.laSuche.TabIndex = 0;
            this.laSuche.Text = "Suchbegriffe";
            this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Typ";
            this.columnHeader1.Width = 85;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Nummer";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Lief./Kunde";
            this.columnHeader3.Width = 70;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Name";
            this.columnHeader4.Width = 100;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Wert";
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader5.Width = 80;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Datum";
            this.columnHeader6.Width = 75;
            // 
            // gbWerkbereich
            // 
            this.gbWerkbereich.Controls.Add(this.lvWerkbereich);
            this.gbWerkbereich.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbWerkbereich.ForeColor = System.Drawing.Color.Black;
            this.gbWerkbereich.Location = new System.Drawing.Point(0, 88);
            this.gbWerkbereich.Name = "gbWerkbereich";
            this.gbWerkbereich.Size = new System.Drawing.Size(856, 304);
            this.gbWerkbereich.TabIndex = 38;
            this.gbWerkbereich.TabStop = false;
            this.gbWerkbereich.Text = "Werkbereich";
            // 
            // lvWerkbereich
            // 
            this.lvWerkbereich.AllowColumnReorder = true;
            this.lvWerkbereich.BackColor = System.Drawing.SystemColors.Window;
            this.lvWerkbereich.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chWNr,
            this.chWBezeichnung,
            this.chWMatchCode});
            this.lvWerkbereich.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvWerkbereich.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.lvWerkbereich.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvWerkbereich.FullRowSelect = true;
            this.lvWerkbereich.GridLines = true;
            this.lvWerkbereich.HideSelection = false;
            this.lvWerkbereich.Location = new System.Drawing.Point(3, 17);
            this.lvWerkbereich.MultiSelect = true;
            this.lvWerkbereich.Name = "lvWerkbereich";
            this.lvWerkbereich.Protected = false;
            this.lvWerkbereich.Size = new System.Drawing.Size(850, 284);
            this.lvWerkbereich.TabIndex = 1;
            this.lvWerkbereich.UseCompatibleStateImageBehavior = false;
            this.lvWerkbereich.View = System.Windows.Forms.View.Details;
            this.lvWerkbereich.GotFocus += new System.EventHandler(this.lvWerkbereich_GotFocus);
            // 
            // chWNr
            // 
            this.chWNr.Text = "Nummer";
            this.chWNr.Width = 35;
            // 
            // chWBezeichnung
            // 
            this.chWBezeichnung.Text = "Bezeichnung";
            this.chWBezeichnung.Width = 109;
            // 
            // chWMatchCode
            // 
            this.chWMatchCode.Text = "Matchcode";
            this.chWMatchCode.Width = 128;
            // 
            // zephirSplitter2
            // 
            this.zephirSplitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.zephirSplitter2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.zephirSplitter2.Location = new System.Drawing.Point(0, 392);
            this.zephirSplitter2.MinExtra = 50;
            this.zephirSplitter2.MinSize = 50;
            this.zephirSplitter2.Name = "zephirSplitter2";
            this.zephirSplitter2.Size = new System.Drawing.Size(856, 16);
            this.zephirSplitter2.TabIndex = 37;
            this.zephirSplitter2.TabStop = false;
            // 
            // gbRessourcen
            // 
            this.gbRessourcen.Controls.Add(this.lvRessourcen);
            this.gbRessourcen.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbRessourcen.ForeColor = System.Drawing.Color.Black;
            this.gbRessourcen.Location = new System.Drawing.Point(0, 408);
            this.gbRessourcen.Name = "gbRessourcen";
            this.gbRessourcen.Size = new System.Drawing.Size(856, 208);
            this.gbRessourcen.TabIndex = 36;
            this.gbRessourcen.TabStop = false;
            this.gbRessourcen.Text = "zugeordnete Ressourcen";
            // 
            // lvRessourcen
            // 
            this.lvRessourcen.AllowColumnReorder = true;
            this.lvRessourcen.BackColor = System.Drawing.SystemColors.Window;
            this.lvRessourcen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chTyp});
            this.lvRessourcen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRessourcen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lvRessourcen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvRessourcen.FullRowSelect = true;
            this.lvRessourcen.GridLines = true;
            this.lvRessourcen.HideSelection = false;
            this.lvRessourcen.Location = new System.Drawing.Point(3, 17);
            this.lvRessourcen.MultiSelect = true;
            this.lvRessourcen.Name = "lvRessourcen";
            this.lvRessourcen.Protected = false;
            this.lvRessourcen.Size = new System.Drawing.Size(850, 188);
            this.lvRessourcen.TabIndex = 2;
            this.lvRessourcen.UseCompatibleStateImageBehavior = false;
            this.lvRessourcen.View = System.Windows.Forms.View.Details;
            this.lvRessourcen.GotFocus += new System.EventHandler(this.lvRessourcen_GotFocus);
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 40;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 105;
            // 
            // chTyp
            // 
            this.chTyp.Text = "Ressourcentyp";
            this.chTyp.Width = 130;
            // 
            // WerkbereichSuchPanel
            // 
            this.Controls.Add(this.gbWerkbereich);
            this.Controls.Add(this.zephirSplitter2);
            this.Controls.Add(this.gbRessourcen);
            this.Controls.Add(this.gbSuche);
            this.Name = "WerkbereichSuchPanel";
            this.Size = new System.Drawing.Size(856, 616);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.gbWerkbereich.ResumeLayout(false);
            this.gbRessourcen.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// ErweiterungAbfragen adds the number range only while this is true; it starts true and
        /// nothing shown changes it.
        /// </summary>
        bool extended = true;
        /// <summary>
        /// True when lvWerkbereich last got focus, false when lvRessourcen did; ActiveListView
        /// returns the list it names.
        /// </summary>
        bool wblvActive = true;

		public WerkbereichSuchPanel()
		{
			InitializeComponent();
            //alle_felder sind Bestandteil des oertlichen SuchToolkits
            cobSuchArt.Items.Add(AlleFelder);
            cobSuchArt.Items.Add(MatchCode);
            cobSuchArt.Items.Add(Bezeichnung);
            cobSuchArt.Items.Add(Nummer);
                // der Suchart wird im gesamten Formular auf den ersten Eintrag gesetzt
            cobSuchArt.SelectedIndex = 0;
            
            // One type per column of lvWerkbereich: number, designation and matchcode are all
            // handled as text.
            ZephirColumnTypes[] zct = 
                { 
                ZephirColumnTypes.Text, ZephirColumnTypes.Text, ZephirColumnTypes.Text
                };
            this.lvWerkbereich.SetColumnTypes(zct);

            User = Benutzerverwaltung.User.Current;
            tbNummerBis.Text = "";
            tbNummerVon.Text = "";

            lvRessourcen.MultiSelect = true;
            // Overrides the designer value false for this list.
            this.lvRessourcen.Protected = true;
        }


        public ZephirListView WerkbereichListView
        {
            get { return lvWerkbereich; }
        }

        public ZephirListView LvRessourcen
        {
            get { return lvRessourcen; }
        }

            /// <summary>
            ///  Diese Methode ermöglicht das Vorauswählen einer DatensatzID, um direkt die 
            /// entsprechenden Operationen laden zu können. Setzt in der TextBox tbSuche den String nummer,
            /// falls dieser nicht null ist, sonst "" (Leerstring).
            /// </summary>
            /// <param name="nummer"></param>
        public void VorauswahlSetzen(string nummer)
        {
            // Setting Text raises TextChanged whenever the text actually changes, which runs
            // SucheBeginnen, so a preselection also starts a search.
            if (nummer != null)
            {
                this.tbSuche.Text = nummer;
                return;
            }
            this.tbSuche.Text = "";
        }

        public override void SuchfeldFokussieren()
        {   
            tbSuche.Focus();
            tbSuche.Select();
        }

        public override void Listenwechsel()
        {
            // Alternates between the lists: from anywhere but lvWerkbereich it goes to that list
            // and selects its first row if there is one; from lvWerkbereich it goes to
            // lvRessourcen.
            if (!lvWerkbereich.Focused)
            {
                lvWerkbereich.Focus();
                if (lvWerkbereich.Items.Count > 0)
                    lvWerkbereich.Items[0].Selected = true;
            }
            else
            {
                lvRessourcen.Focus();
            }
            
        }
        #region ListView-GotFocus-Methoden
        private void lvRessourcen_GotFocus(object sender, EventArgs e)
        {
            wblvActive = false;
        }

        private void lvWerkbereich_GotFocus(object sender, EventArgs e)
        {
            wblvActive = true;
        }

        public override ZephirListView ActiveListView
        {
            get
            {
                if (wblvActive)
                {
                    return WerkbereichListView;
                }
                return LvRessourcen;
            }
        }
        #endregion
        public void Fill_lvRessourcen(int id)
        {
            // BeginUpdate and EndUpdate bracket the refill so the list redraws once instead of
            // once per row.
            lvRessourcen.BeginUpdate();
            lvRessourcen.Items.Clear();
            // Keeps only resources of the three structure types Teilbereich, SonstigeRessource and
            // Arbeitsplatz that belong to the given work area.
            string suche = "SELECT ressourcenheaderID, aNummer, aBezeichnung, typid FROM ressourcenheader WHERE (typid = " + (int)StrukturTyp.Teilbereich + " OR typid = " + (int)StrukturTyp.SonstigeRessource + " OR typid = " + (int)StrukturTyp.Arbeitsplatz + ") AND werkbereichID = " + id;
            
            using (IDataReaderEx dataReader = dbConn.getResultReaderEx(suche,new Parameter[0]))
            {
                while (dataReader.Read())
                {
                    // The item starts with one empty subitem per column, so each column's Index is
                    // a valid slot; with three columns, chNummer.Index 0 through chTyp.Index 2 all
                    // exist.
                    ListViewItem newItem = new ListViewItem(new string[lvRessourcen.Columns.Count]);
                    newItem.SubItems[chNummer.Index].Text = dataReader.GetString("aNummer");
                    newItem.SubItems[chBezeichnung.Index].Text = dataReader.GetString("aBezeichnung");
                    // The stored type ID is cast to StrukturTyp, and the enum name is shown
                    // instead of the number.
                    newItem.SubItems[chTyp.Index].Text = ((StrukturTyp)dataReader.GetInt32("typid")).ToString();
                    // Tag keeps the ressourcenheaderID so a selected row can be mapped back to its
                    // record.
                    newItem.Tag = dataReader.GetInt32("ressourcenheaderID");
                    this.lvRessourcen.Items.Add(newItem);
                }
            }
            lvRessourcen.EndUpdate();
        }

		private void AbfrageBeginnen(string search, string Art)
		{
            query = "";
            // The base text ends with "and ", so the first fragment appended to query has to be a
            // condition.
            string suche = "select wb.WerkBereichID,wb.aWerkBereichNummer,wb.aBezeichnung,wb.aMatchCode " +
                "FROM Werkbereich wb WHERE 1=1 and ";
            if (search == "") 
            {
                // An empty search box is passed to SucheToolkit as "*" instead of an empty string.
                search = "*";
            }
            const string alle_felder = AlleFelder;
            const string matchcode = MatchCode;
            const string bezeichnung = Bezeichnung;
            const string nummer = Nummer;

            // Selects the columns the term is searched in: all four text columns, including
            // aBeschreibung, for Alle Felder, otherwise only the single column named by the entry;
            // each case sorts the list by the number column.
            switch (Art)
            {
                case  alle_felder: query += SucheToolkit.GetSuchString(new string[]
                                                    {"wb.aMatchCode",
                                                        "wb.aBezeichnung",
                                                        "wb.aWerkBereichNummer",
                                                        "wb.aBeschreibung"
                                                    }, search);
                                        lvWerkbereich.SortBy(chWNr.Index, true);
                                        break;
                case bezeichnung: query += SucheToolkit.GetSuchString(new string[] { "wb.aBezeichnung" }, search);
                                        lvWerkbereich.SortBy(chWNr.Index, true);
                                        break;
                case matchcode: query += SucheToolkit.GetSuchString(new string[] { "wb.aMatchCode" }, search);
                                        lvWerkbereich.SortBy(chWNr.Index, true);
                                        break;
                case nummer: query += SucheToolkit.GetSuchString(new string[] { "wb.aWerkBereichNummer" }, search);
                                         lvWerkbereich.SortBy(chWNr.Index, true);
                                       break;
            }
            // Must run after the switch, because it appends further " and" conditions to the same
            // query text.
            ErweiterungAbfragen();

            
            lvWerkbereich.Items.Clear();
            using (IDataReaderEx dataReader = dbConn.getResultReaderEx(suche + query,new Parameter[0]))
            {
                while (dataReader.Read())
                {
                    ListViewItem newItem = new ListViewItem(new string[lvWerkbereich.Columns.Count]);
                    newItem.SubItems[chWNr.Index].Text = dataReader.GetString("aWerkBereichNummer");
                    newItem.SubItems[chWMatchCode.Index].Text = dataReader.GetString("aMatchCode");
                    newItem.SubItems[chWBezeichnung.Index].Text = dataReader.GetString("aBezeichnung");
                    // Tag keeps the WerkBereichID; the check below reads it back as an int.
                    newItem.Tag = dataReader.GetInt32("WerkBereichID");
                    if ((int)newItem.Tag == 1) // die 1 ist die Main, ich weiß das ist hässlich ;-(
                    {
                        newItem.ForeColor = Color.Blue;
                    }
                
                        this.lvWerkbereich.Items.AddOptimiert(newItem);
                    }
                this.lvWerkbereich.Items.ShowAddedListViewItems();
                // The count shown is the number of items in the list after all rows were added.
                lbDatensätze.Text = lvWerkbereich.Items.Count.ToString();
                }
            }

 


                 public void ErweiterungAbfragen()
               {
		            if (extended)
		            {
			            if(tbNummerVon.Text != "")
			            {
				             // Single quotes are doubled before the text is put between quotes,
				             // e.g. an entry of 1'A becomes '1''A'.
				             query += " and wb.aWerkBereichNummer >= '" + tbNummerVon.Text.Replace("'", "''") + "'";
			            }
			
			            // Either bound can be set alone; with both, e.g. 10 and 20, the query gets
			            // ">= '10'" and then "<= '20'".
			            if(tbNummerBis.Text != "")
			            {
				            query += " and wb.aWerkBereichNummer <= '" + tbNummerBis.Text.Replace("'", "''") + "'";
			            }
                        
                    }
                    return;

             }

		

		private void tbSuche_TextChanged_1(object sender, System.EventArgs e)
		{
			SucheBeginnen();

		}

		public override void SucheBeginnen()
		{
		
			// No query runs until a user is set, so events raised while the panel is still being
			// built leave the list empty.
			if (user != null)
                this.AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text);
			
		}

		

		private void cobSuchArt_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
            // Switching the search kind reruns the search with the current term, under the same
            // user check as SucheBeginnen.
            if (user != null)
			{
			    AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text);
			}
		}

		
		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}

		public override void Erweitern()
		{
			// Passes the button to the base class, which handles the extended-search toggle.
			base.OnErweitern(this.buErweitern);

		}
	}
        
    }
