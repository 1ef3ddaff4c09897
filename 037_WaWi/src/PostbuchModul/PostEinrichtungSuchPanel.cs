/*
 * Lists Postbuch records that match a search text, a chosen field and an optional Bereich. The
 * constructor fills the field combo box and hooks the events. Text and field changes are passed to
 * the base class's OnBenutzereingabe, while a Bereich change reruns the search directly. The
 * search builds its WHERE part with GetSuchString and counts the matches first. It caps the loaded
 * rows at DisplayMax with LIMIT, shows the count in laText and refills lvPostbuch from a data
 * reader.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using WindowsControlLibrary;
using static WindowsControlLibrary.SucheToolkit;
using DatabaseLibrary;

namespace PostbuchModul
    {
    /// <summary>
    /// Suchpanel für Postbücher
    /// </summary>
    public class PostEinrichtungSuchPanel : SuchPanel
        {
        #region GUI Felder
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbSuche;
        private WindowsControlLibrary.BaseControls.ZephirLabel laText;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
        private WindowsControlLibrary.BaseControls.ZephirLabel laBereich;
        protected internal WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
        protected internal PersonalModul.Unternehmensstruktur.BereichePicker ucBereichePicker;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
        private System.Windows.Forms.GroupBox gbPostbücher;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvPostbuch;
        protected internal System.Windows.Forms.ColumnHeader chBezeichnung;
        protected internal System.Windows.Forms.ColumnHeader chNummer;
        protected internal System.Windows.Forms.ColumnHeader chBereich;
        #endregion

        #region Konstanten
        /// <summary>
        /// These texts are used both as column headers and as combo box entries, and SucheBeginnen
        /// compares the combo text against them. Changing one text therefore also changes which
        /// search branch matches.
        /// </summary>
        const string AlleFelder = "Alle Felder";
        const string Nummer = "Nummer";
        const string Bezeichnung = "Bezeichnung";
        const string Bereich = "Bereich";
        #endregion

        #region Private Felder
        /// <summary>
        /// Largest number of rows loaded into the list, 500 by default. When more rows match, only
        /// the query is limited and the status still reports the full count.
        /// </summary>
        int displayMax = 500;
        #endregion

        #region Steuerelementhandling
        
        protected override void Dispose( bool disposing )
            {
            // The designer components are released only on explicit disposal, not from the
            // finalizer path.
            if (disposing && (components != null))
                {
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
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.laText = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.laBereich = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.ucBereichePicker = new PersonalModul.Unternehmensstruktur.BereichePicker();
            this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbPostbücher = new System.Windows.Forms.GroupBox();
            this.lvPostbuch = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBereich = new System.Windows.Forms.ColumnHeader();
            this.gbSuche.SuspendLayout();
            this.gbPostbücher.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.laText);
            this.gbSuche.Controls.Add(this.cobSuchFelder);
            this.gbSuche.Controls.Add(this.laBereich);
            this.gbSuche.Controls.Add(this.tbSuchText);
            this.gbSuche.Controls.Add(this.ucBereichePicker);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(376, 104);
            this.gbSuche.TabIndex = 1;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // laText
            // 
            this.laText.Location = new System.Drawing.Point(64, 80);
            this.laText.Name = "laText";
            this.laText.Size = new System.Drawing.Size(296, 21);
            this.laText.TabIndex = 6;
            this.laText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Items.AddRange(new object[] {
            ""});
            this.cobSuchFelder.Location = new System.Drawing.Point(256, 20);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchFelder.TabIndex = 4;
            // 
            // laBereich
            // 
            this.laBereich.Location = new System.Drawing.Point(8, 52);
            this.laBereich.Name = "laBereich";
            this.laBereich.Size = new System.Drawing.Size(54, 21);
            this.laBereich.TabIndex = 3;
            this.laBereich.Text = "Bereich";
            this.laBereich.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(64, 20);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(192, 21);
            this.tbSuchText.TabIndex = 2;
            // 
            // ucBereichePicker
            // 
            this.ucBereichePicker.Location = new System.Drawing.Point(64, 52);
            this.ucBereichePicker.Name = "ucBereichePicker";
            this.ucBereichePicker.Size = new System.Drawing.Size(296, 21);
            this.ucBereichePicker.TabIndex = 5;
            // 
            // laSuche
            // 
            this.laSuche.AccessibleDescription = "l";
            this.laSuche.Location = new System.Drawing.Point(8, 20);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(51, 21);
            this.laSuche.TabIndex = 1;
            this.laSuche.Text = "Suche";
            this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbPostbücher
            // 
            this.gbPostbücher.Controls.Add(this.lvPostbuch);
            this.gbPostbücher.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbPostbücher.Location = new System.Drawing.Point(0, 104);
            this.gbPostbücher.Name = "gbPostbücher";
            this.gbPostbücher.Size = new System.Drawing.Size(376, 272);
            this.gbPostbücher.TabIndex = 2;
            this.gbPostbücher.TabStop = false;
            this.gbPostbücher.Text = "Postbücher";
            // 
            // lvPostbuch
            // 
            this.lvPostbuch.AllowColumnReorder = true;
            this.lvPostbuch.BackColor = System.Drawing.SystemColors.Window;
            this.lvPostbuch.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBezeichnung,
            this.chNummer,
            this.chBereich});
            this.lvPostbuch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPostbuch.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPostbuch.FullRowSelect = true;
            this.lvPostbuch.GridLines = true;
            this.lvPostbuch.HideSelection = false;
            this.lvPostbuch.Location = new System.Drawing.Point(3, 17);
            this.lvPostbuch.Name = "lvPostbuch";
            this.lvPostbuch.Protected = false;
            this.lvPostbuch.Size = new System.Drawing.Size(370, 252);
            this.lvPostbuch.TabIndex = 0;
            this.lvPostbuch.UseCompatibleStateImageBehavior = false;
            this.lvPostbuch.View = System.Windows.Forms.View.Details;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            // 
            // chBereich
            // 
            this.chBereich.Text = "Bereich";
            // 
            // PostEinrichtungSuchPanel
            // 
            this.Controls.Add(this.gbPostbücher);
            this.Controls.Add(this.gbSuche);
            this.Name = "PostEinrichtungSuchPanel";
            this.Size = new System.Drawing.Size(376, 376);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.gbPostbücher.ResumeLayout(false);
            this.ResumeLayout(false);

            }
        #endregion
        #endregion

        #region Konstruktion
        /// <summary>
        /// Erstellt ein Postbuch-Suchpanel.
        /// </summary>
        public PostEinrichtungSuchPanel () : base()
            {
            // This call must come first, because the following lines overwrite the designer's
            // header texts and its empty placeholder combo item.
            InitializeComponent();
            chBereich.Text = Bereich;
            chNummer.Text = Nummer;
            chBezeichnung.Text = Bezeichnung;
            // Removes the designer's empty placeholder item, so the combo holds exactly the three
            // search modes.
            cobSuchFelder.Items.Clear();
            cobSuchFelder.Items.Add(AlleFelder);
            cobSuchFelder.Items.Add(Nummer);
            cobSuchFelder.Items.Add(Bezeichnung);
            // The selection is made before the handler is attached, so this initial selection does
            // not reach OnBenutzereingabe.
            cobSuchFelder.SelectedItem = AlleFelder;
            cobSuchFelder.SelectedIndexChanged += new System.EventHandler(cobSuchFelder_SelectedIndexChanged);
            tbSuchText.TextChanged += new System.EventHandler(tbSuchText_TextChanged);
            ucBereichePicker.AuswahlGeändert += new System.EventHandler(ucBereichePicker_AuswahlGeändert);
            }
        #endregion
        #region Öffentliche Eigenschaften

        /// <summary>
        /// Not validated and read anew on each search, so a change takes effect at the next search.
        /// </summary>
        public int DisplayMax { get { return displayMax; } set { displayMax = value; } }

        /// <summary>
        /// Liefert das aktuell angezeigte Listview.
        /// </summary>
        public override ZephirListView ActiveListView { get { return lvPostbuch; } }

        /// <summary>
        /// Gibt das Postbuch-Listview zurück.
        /// </summary>
        public ZephirListView PostbücherListView { get { return lvPostbuch; } }
        #endregion
        #region Öffentliche Methoden

        /// <summary>
        /// Startet die Suche mit der letzten Suchkonstellation neu.
        /// </summary>
        public override void SucheBeginnen ()
            {
            // For a DropDownList the combo Text is the selected item's text, which equals one of
            // the constants.
            SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
            }

        /// <summary>
        /// Verschiebt den Fokus in das Suchfeld.
        /// </summary>
        public override void SuchfeldFokussieren () {
                tbSuchText.Focus();
            }
        #endregion
        #region Interne Methoden
        /// <summary>
        /// Startet die Suche und macht Ergebnisse im passenden Panel sichtbar.
        /// </summary>
        /// <param name="suchstring">Gesuchter Text</param>
        /// <param name="spalte">In welcher Spalte gesucht werden soll</param>
        private void SucheBeginnen(string suchstring, string spalte)
            {
            // Without a connection the search does nothing and the list keeps its previous
            // contents.
            if(dbConn==null)
                return;
            string sqlCore1 = "SELECT p.postbuchID, p.Nummer, p.aBezeichnung, b.aBez ";
            // The tables are joined in the WHERE clause, and the trailing "AND " requires a search
            // condition to be appended next.
            string sqlCore2 = "FROM postbuecher p, bereiche b WHERE p.bereichID=b.bereicheID AND ";

            // An empty text is replaced by "*", so GetSuchString never receives an empty pattern.
            if(suchstring==string.Empty)
                suchstring = "*";
            // Any value other than Nummer or Bezeichnung, including this fallback, takes the
            // all-fields branch below.
            if (spalte == string.Empty)
                spalte = AlleFelder;

            //Suchmaske zusammenstellen
            //Nach einem bestimmten Feld suchen
                 if (spalte==Nummer)
                sqlCore2 += GetSuchString(new string[] { "p.Nummer" }, suchstring);
            else if(spalte==Bezeichnung)
                sqlCore2 += GetSuchString(new string[] { "p.aBezeichnung" }, suchstring);
            else //nach allen Feldern suchen
                sqlCore2 += GetSuchString( new string[] { "p.Nummer", "p.aBezeichnung", "p.postbuchID" }, suchstring);
                    
            //Bereich filtern
            if (ucBereichePicker.Bereich!=null)
                sqlCore2 += " AND p.bereichID=" + ucBereichePicker.Bereich.ID;

            // The count reuses the same FROM/WHERE part before LIMIT is added, so rowCount is the
            // total number of matches.
            string sqlCount = "SELECT COUNT(DISTINCT PostbuchID) " + sqlCore2;
            // int.Parse throws if the returned text is not a number.
            int rowCount = int.Parse(dbConn.gettext(sqlCount));
            // Example: with 1200 matches and displayMax 500, the query gets LIMIT 500, so 500 rows
            // are loaded while the status shows 1200.
            if (rowCount > displayMax)
                sqlCore2 += " LIMIT " + displayMax;

            // The status is set before any rows are read.
            DisplayResultStatus(laText, rowCount);
            IDataReaderEx reader = dbConn.getResultReaderEx(sqlCore1 + sqlCore2);
            try
                {
                // Clearing happens inside the try block, so the reader is still disposed if
                // clearing fails.
                lvPostbuch.Empty();
                while (reader.Read())
                    {
                    // One empty subitem is created per column, so the SubItems can be addressed by
                    // each header's Index as set in InitializeComponent.
                    ListViewItem lvItem = new ListViewItem(new string[lvPostbuch.Columns.Count]);
                    // The Nummer constant also serves as the reader's column name.
                    lvItem.SubItems[chNummer.Index].Text = reader.GetString(Nummer);
                    lvItem.SubItems[chBezeichnung.Index].Text = reader.GetString("aBezeichnung");
                    lvItem.SubItems[chBereich.Index].Text = reader.GetString("aBez");
                    // The record ID is stored as a boxed int in Tag.
                    lvItem.Tag = reader.GetInt32("postbuchID");
                    // Only the item with ID 1 is drawn in blue.
                    if ((int)lvItem.Tag == 1)
                        lvItem.ForeColor = Color.Blue;
                    lvPostbuch.Items.Add(lvItem);
                    }
                }
            finally
                {
                // The reader is released in finally, even when reading or adding items throws.
                if (reader != null)
                    reader.Dispose();
                }
            }
        #endregion

        #region Ereignisbehandlung: Zustand geändert
        private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
            {
            // A field change is not searched here; it is handed to the base class handler.
            OnBenutzereingabe(sender, e);
            }

        private void tbSuchText_TextChanged(object sender, System.EventArgs e)
            {
            OnBenutzereingabe(sender, e);
            }

        private void ucBereichePicker_AuswahlGeändert(object sender, System.EventArgs e)
            {
            // Reruns the search at once with the current text and field.
            SucheBeginnen();
            }
        #endregion
        }
    }
