/*
 * Provides a search panel that lists tools (Werkzeuge) from the database and narrows the list as
 * the user types or changes filters. Every filter control calls SucheBeginnen, which runs
 * AbfrageBeginnen. AbfrageBeginnen builds the SQL in AbfrageErstellen, reads the rows through
 * dbConn and hands the reader to FillListView. AbfrageErstellen and ErweiterungAbfragen both write
 * to the shared query field, so the search condition must be in place before the extended filters
 * are appended. WerkzeugGezieltSuchen skips the filters and loads one tool by its ID, and
 * UpdateListView rewrites a row from a Werkzeug object without going back to the database.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using DatabaseLibrary.Base;

namespace PPS.Ressourcen.Werkzeug
{
    public class WerkzeugeSuchPanel : SuchPanel
    {
        #region Variablen

        /// <summary>
        /// Holds the last built SQL statement. While a statement is being built, it also serves as
        /// the buffer that collects the search condition and the extended filters.
        /// </summary>
        public string query;

        /// <summary>
        /// These translated labels serve both as the combo box entries and as the values
        /// AbfrageErstellen compares against. They are static, so they are translated once when the
        /// type is initialised.
        /// </summary>
        private static string AlleFelder = Sprachtools.Translate("Alle Felder");
        private static string Bezeichnung = Sprachtools.Translate("Bezeichnung");
        private static string MatchCode = Sprachtools.Translate("MatchCode");
        private static string Nummer = Sprachtools.Translate("Nummer");
        private static string Typ = Sprachtools.Translate("Typ");
        private static string Werkbereich = Sprachtools.Translate("Werkbereich");

        #endregion

        #region Steuerelemente

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbSuche;
        private ZephirComboBox cobSuchArt;
        private ZephirTextBox tbSuche;
        private ZephirLabel laSuche;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ImageList imageList1;
        private ZephirLabel labelTyp;
        private ZephirLabel label1;
        private ZephirLabel label2;
        private ZephirTextBox tbNummerBis;
        private ZephirTextBox tbNummerVon;
        private StrukturenPicker ucUnterTypVon;
        private ZephirListView lvWerkzeuge;
        private System.Windows.Forms.ColumnHeader chNr;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chMatchCode;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ColumnHeader chUntertyp;
        private ZephirLabel lbDatensätze;
        private ZephirLabel zephirLabel1;
        private ZephirCheckBox cbStillgelegteAnzeigen;
        private System.Windows.Forms.ColumnHeader chWerkbereich;

        #endregion

        #region Konstrutor und Felder

        /// <summary>
        /// Konstruktor
        /// </summary>
        public WerkzeugeSuchPanel()
            : base()
        {
            InitializeComponent();

            cobSuchArt.Items.Add(AlleFelder);
            cobSuchArt.Items.Add(Bezeichnung);
            cobSuchArt.Items.Add(MatchCode);
            cobSuchArt.Items.Add(Nummer);
            cobSuchArt.Items.Add(Typ);
            cobSuchArt.Items.Add(Werkbereich);
            // Setting the index raises SelectedIndexChanged, which calls SucheBeginnen. That call
            // only queries if user is already non-null.
            cobSuchArt.SelectedIndex = 0;

            // Declares all six columns as text, one entry per column header added in
            // InitializeComponent.
            lvWerkzeuge.SetColumnTypes(
                ZephirColumnTypes.text,
                ZephirColumnTypes.text,
                ZephirColumnTypes.text,
                ZephirColumnTypes.text,
                ZephirColumnTypes.text,
                ZephirColumnTypes.text);

            // The User setter ignores the assigned value and reads User.Current. It stores the
            // result in base.User and user, and takes dbConn from it.
            User = User.Current;

            user = User.Current;

            // Untertyp belegen
            this.ucUnterTypVon.StrukturTyp = StrukturTyp.Werkzeuge;
            this.ucUnterTypVon.User = User.Current;

            tbNummerBis.Text = "";
            tbNummerVon.Text = "";
        }

        /// <summary>
        /// A null number clears the search box. Changing the text raises TextChanged, which starts
        /// a new search with that text.
        /// </summary>
        public void VorauswahlSetzen(string nummer)
        {
            if (nummer != null)
            {
                tbSuche.Text = nummer;
            }
            else
            {
                tbSuche.Text = "";
            }
        }

        /// <summary>
        /// Invalid IDs are ignored. Matching rows are added to whatever the list already holds: the
        /// list is not cleared or re-sorted here, and the record counter counts all items.
        /// </summary>
        public void WerkzeugGezieltSuchen(int id)
        {
            if (!DatabaseLibrary.Base.DatensatzToolkit.IsValidID(id))
                return;
            query = AbfrageErstellen("", "", id);

            using (IDataReaderEx rd = dbConn.getResultReaderEx(query))
            {
                this.FillListView(rd);
            }
        }

        #region User

        /// <summary>
        /// Every read refreshes user and dbConn from User.Current as a side effect. The getter also
        /// dereferences Current without a null check, unlike the setter.
        /// </summary>
        public override WindowsControlLibrary.Benutzerverwaltung.User User
        {
            get
            {
                user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
                dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
                return WindowsControlLibrary.Benutzerverwaltung.User.Current;
            }
            set
            {
                base.User = WindowsControlLibrary.Benutzerverwaltung.User.Current;

                user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
                // dbConn is only replaced when a current user exists; otherwise the previous
                // connection stays.
                if (WindowsControlLibrary.Benutzerverwaltung.User.Current != null)
                {
                    dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
                }
            }
        }

        #endregion

        #region SuchfeldFokussieren

        /// <summary>
        /// setz den Fokus auf das Suchfeld
        /// </summary>
        public override void SuchfeldFokussieren()
        {
            this.tbSuche.Focus();
            this.tbSuche.Select();
        }

        #endregion

        /// <summary>
        /// Moves keyboard focus from the search box to the list and selects the first row, but only
        /// if the list has any rows.
        /// </summary>
        public override void Listenwechsel()
        {
            if (ActiveListView.Items.Count > 0)
            {
                this.lvWerkzeuge.Focus();
                this.ActiveListView.Items[0].Selected = true;
            }
        }

        #region ActiveListView

        /// <summary>
        /// gibt die gerade aktiv eListView zurück
        /// </summary>
        public override ZephirListView ActiveListView
        {
            get { return this.lvWerkzeuge; }
        }

        #endregion

        #endregion

        #region Abfrage beginnen

        /// <summary>
        /// Clears the list, runs the query, then re-sorts by the list's current sort setting. The
        /// reader is disposed by the using block even if filling throws.
        /// </summary>
        private void AbfrageBeginnen(string search, string Art)
        {
            query = AbfrageErstellen(search, Art);
            lvWerkzeuge.Items.Clear();
            using (IDataReaderEx rd = dbConn.getResultReaderEx(query))
            {
                this.FillListView(rd);
            }

            lvWerkzeuge.SortBy();
        }

        /// <summary>
        /// Only runs when Extended is set. It appends to the query field, so it must be called
        /// after AbfrageErstellen has written the search condition there.
        /// </summary>
        public void ErweiterungAbfragen()
        {
            if (Extended)
            {
                Struktur UnterTyp = ucUnterTypVon.Struktur;

                if (ucUnterTypVon.StrukturIstAusgewählt)
                {
                    // Nested-set containment test: a type matches when its lft/rgt bounds lie
                    // inside the chosen structure's bounds within the same root. For example, with
                    // Left=4, Right=9 and Root=1, a node with lft 5 and rgt 6 matches. The test is
                    // applied to both the header type (rt) and the subtype (rt2).
                    query += " and ((rt.lft>=" + UnterTyp.Left.ToString() + " and rt.rgt<=" + UnterTyp.Right.ToString() + " and rt.root=" + UnterTyp.Root.ToString() +
                        ") or (rt2.lft>=" + UnterTyp.Left.ToString() + " and rt2.rgt<=" + UnterTyp.Right.ToString() + " and rt2.root=" + UnterTyp.Root.ToString() + "))";
                }

                // Empty boxes add no bound, so a single box gives an open-ended range.
                if (tbNummerVon.Text != "")
                {
                    query += " and h.aNummer >= " + DbTools.ValueToDBValue(tbNummerVon.Text);
                }
                if (tbNummerBis.Text != "")
                {
                    query += " and h.aNummer <= " + DbTools.ValueToDBValue(tbNummerBis.Text);
                }
            }
        }

        /// <summary>
        /// Returns the base select plus WHERE conditions. The query field is reset first because
        /// the search condition and extended filters are collected in it and then concatenated
        /// after query1.
        /// </summary>
        private string AbfrageErstellen(string search, string Art, int id = 0)
        {
            query = "";

            string query1 = "select wz.WerkzeugID,h.aNummer,h.aBezeichnung as WerkzeugeBezeichnung,h.aMatchCode,rt.StrukturTypID,rt2.aBezeichnung as UnterTypBezeichnung,rs.RessourcenDetailID,h.eStatus as WerkzeugeStatus," +
                " b.aBez AS Werkbereich " +
                "FROM Werkzeug wz " +
                "LEFT JOIN RessourcenHeader h ON h.RessourcenHeaderID = wz.RessourcenHeaderID " +
                "LEFT JOIN RessourcenDetailDatensatz rs ON wz.DetailID = rs.RessourcenDetailID " +
                "LEFT JOIN StrukturTyp rt ON h.TypID = rt.StrukturTypID " +
                "LEFT JOIN StrukturTyp rt2 ON wz.UnterTypID = rt2.StrukturTypID " +
                " LEFT JOIN werkbereich wb ON h.WerkbereichID = wb.WerkbereichID " +
                " LEFT JOIN bereiche b on b.WerkbereichID = wb.WERKBEREICHID " +
                "WHERE ";

            #region wenn id nur 1 Datensatz suchen

            // A valid non-zero id returns immediately with only the ID condition. The stillgelegt,
            // type, search and extended filters are all skipped.
            if (id != 0 && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(id))
            {
                query1 += "wz.WerkzeugID = " + id.ToString();
                return query1;
            }

            #endregion

            // The checkbox switches between decommissioned and active tools rather than adding
            // decommissioned ones; each search shows only one of the two groups.
            if (cbStillgelegteAnzeigen.Checked)
                query1 += "wz.bStillgelegt = 1";
            else
                query1 += "wz.bStillgelegt = 0";

            query1 += " AND h.TypID = " + ((int)StrukturTyp.Werkzeuge).ToString() + " AND ";

            // Art is compared by value with the translated labels, so it must be exactly one of
            // the combo box entries. "Alle Felder" searches number, match code, description,
            // subtype and work area together.
            if (Art == AlleFelder)
            {
                query += SucheToolkit.GetSuchString(new string[] { "h.aMatchCode", "h.aBezeichnung", "h.aNummer", "rt2.aBezeichnung", "b.aBez" }, search);
            }
            else if (Art == Bezeichnung)
            {
                query += SucheToolkit.GetSuchString(new string[] { "h.aBezeichnung" }, search);
            }
            else if (Art == MatchCode)
            {
                query += SucheToolkit.GetSuchString(new string[] { "h.aMatchCode" }, search);
            }
            else if (Art == Nummer)
            {
                query += SucheToolkit.GetSuchString(new string[] { "h.aNummer" }, search);
            }
            else if (Art == Typ)
            {
                query += SucheToolkit.GetSuchString(new string[] { "rt2.aBezeichnung" }, search);
            }
            else if (Art == Werkbereich)
            {
                query += SucheToolkit.GetSuchString(new string[] { "b.aBez" }, search);
            }

            ErweiterungAbfragen();

            return query1 + query;
        }

        #endregion

        #region FillListView

        /// <summary>
        /// Füllt den ListView mit den übergebenen Daten
        /// </summary>
        /// <param name="rd"></param>
        private void FillListView(IDataReaderEx rd)
        {
            // A null reader leaves the list and the record counter untouched.
            if (rd == null)
                return;

            // The current user's language code is read once and used to pick the localized text
            // out of the JSON-stored subtype and work area names.
            ISOcode code = WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B;
            while (rd.Read())
            {
                // Pre-sizing the item with one empty string per column makes every SubItems index
                // valid before cells are addressed by their column header index.
                ListViewItem lvI = new ListViewItem(new string[lvWerkzeuge.Columns.Count]);

                lvI.SubItems[chNr.Index].Text = rd.GetString("aNummer");
                lvI.SubItems[chMatchCode.Index].Text = rd.GetString("aMatchCode");
                lvI.SubItems[chBezeichnung.Index].Text = rd.GetString("WerkzeugeBezeichnung");
                lvI.SubItems[chUntertyp.Index].Text = new ZJson(code, rd.GetString("UnterTypBezeichnung")).GetString();
                // The status cell stays empty if the status ID has no matching RessourcenStatus
                // entry.
                if (PPS.Enumerations.RessourcenStatus.GetByID(rd.GetInt32("WerkzeugeStatus")) != null)
                {
                    lvI.SubItems[chStatus.Index].Text = PPS.Enumerations.RessourcenStatus.GetByID(rd.GetInt32("WerkzeugeStatus")).Bezeichnung;
                }
                lvI.SubItems[chWerkbereich.Index].Text = new ZJson(code, rd.GetString("Werkbereich")).GetString();

                // The tool ID is kept in Tag so callers can find the record behind a selected row.
                lvI.Tag = rd.GetInt32("WerkzeugID");
                lvWerkzeuge.Items.AddOptimiert(lvI);
            }

            // Called once after the loop for the whole batch of rows added with AddOptimiert. The
            // counter then shows the list's total item count.
            lvWerkzeuge.Items.ShowAddedListViewItems();
            this.lbDatensätze.Text = lvWerkzeuge.Items.Count.ToString();
        }

        /// <summary>
        /// Click-Methode für Erweitern-Button
        /// Wird die ausgelöst, wenn der Button gedrückt wird.
        /// </summary>
        /// <param name="sender">sender (In dem Fall Button)</param>
        /// <param name="e">EventArgumes</param>
        private void buErweitern_Click(object sender, EventArgs e)
        {
            Erweitern();
        }

        #endregion

        #region Erweitern, Einklappen, FilterLöschen

        /// <summary>
        /// Does nothing here. ErweiterungAbfragen decides by the Extended flag whether the subtype
        /// and number filters apply.
        /// </summary>
        public override void Erweitern()
        {
        }

        #endregion

        #region Suche beginnen

        /// <summary>
        /// Runs a full database query on every text change, so each keystroke triggers a new
        /// search.
        /// </summary>
        private void tbSuche_TextChanged_1(object sender, EventArgs e)
        {
            if (user != null)
                this.AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text);
        }

        private void cobSuchArt_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            SucheBeginnen();
        }

        public override void SucheBeginnen()
        {
            if (user != null)
                this.AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text);
        }

        private void ucUnterTypVon_AuswahlGeändert(object sender, EventArgs e)
        {
            SucheBeginnen();
        }

        private void tbNummerVon_TextChanged(object sender, EventArgs e)
        {
            SucheBeginnen();
        }

        private void tbNummerBis_TextChanged(object sender, EventArgs e)
        {
            SucheBeginnen();
        }

        /// <summary>
        /// Like the other filter handlers, it re-runs the current search so the list reflects the
        /// new setting at once.
        /// </summary>
        private void cbStillgelegteAnzeigen_CheckedChanged(object sender, EventArgs e)
        {
            SucheBeginnen();
        }
        #endregion

        #region UpdateListViewItem

        /// <summary>
        /// Null arguments are ignored. Missing subitems are padded first so all column indexes
        /// exist, for example on a row created with fewer cells than columns. A missing subtype
        /// gives an empty cell, and the list is re-sorted afterwards.
        /// </summary>
        public void UpdateListView(ListViewItem lvi, Werkzeug werkzeug)
        {
            if (lvi != null && werkzeug != null)
            {
                while (lvi.SubItems.Count < ActiveListView.Columns.Count)
                    lvi.SubItems.Add("");

                lvi.SubItems[chNr.Index].Text = werkzeug.Nummer;
                lvi.SubItems[chMatchCode.Index].Text = werkzeug.MatchCode;
                lvi.SubItems[chBezeichnung.Index].Text = werkzeug.Bezeichnung;
                lvi.SubItems[chWerkbereich.Index].Text = werkzeug.Werkbereich.Bezeichnung;
                lvi.SubItems[chUntertyp.Index].Text = werkzeug.UnterTyp == null ? "" : werkzeug.UnterTyp.Bezeichnung;
                lvi.SubItems[chStatus.Index].Text = werkzeug.StatusRessource.Bezeichnung;

                this.lvWerkzeuge.SortBy();
            }
        }

        #endregion

        #region Komponenten

        /// <summary>
        /// Disposes the designer container, which owns the image list, then lets the base class
        /// release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a 112-pixel search group docked at the top and a tools group filling
        /// the rest. The six list columns are Nr, Bezeichnung, Matchcode, Status, Untertyp and
        /// Werkbereich, matching the six column types set in the constructor. Each filter control's
        /// change event is wired to its search handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WerkzeugeSuchPanel));
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.lbDatensätze = new ZephirLabel();
            this.zephirLabel1 = new ZephirLabel();
            this.cbStillgelegteAnzeigen = new ZephirCheckBox();
            this.ucUnterTypVon = new StrukturenPicker();
            this.tbNummerBis = new ZephirTextBox();
            this.tbNummerVon = new ZephirTextBox();
            this.label2 = new ZephirLabel();
            this.label1 = new ZephirLabel();
            this.labelTyp = new ZephirLabel();
            this.cobSuchArt = new ZephirComboBox();
            this.tbSuche = new ZephirTextBox();
            this.laSuche = new ZephirLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvWerkzeuge = new ZephirListView();
            this.chNr = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chMatchCode = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chUntertyp = new System.Windows.Forms.ColumnHeader();
            this.chWerkbereich = new System.Windows.Forms.ColumnHeader();
            this.gbSuche.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.lbDatensätze);
            this.gbSuche.Controls.Add(this.zephirLabel1);
            this.gbSuche.Controls.Add(this.cbStillgelegteAnzeigen);
            this.gbSuche.Controls.Add(this.ucUnterTypVon);
            this.gbSuche.Controls.Add(this.tbNummerBis);
            this.gbSuche.Controls.Add(this.tbNummerVon);
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.labelTyp);
            this.gbSuche.Controls.Add(this.cobSuchArt);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(768, 112);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // lbDatensätze
            // 
            this.lbDatensätze.Location = new System.Drawing.Point(179, 82);
            this.lbDatensätze.Name = "lbDatensätze";
            this.lbDatensätze.Size = new System.Drawing.Size(14, 21);
            this.lbDatensätze.TabIndex = 14;
            this.lbDatensätze.Text = "0";
            this.lbDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(8, 82);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(165, 21);
            this.zephirLabel1.TabIndex = 13;
            this.zephirLabel1.Text = "Gefundene Datensätze";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbStillgelegteAnzeigen
            // 
            this.cbStillgelegteAnzeigen.Location = new System.Drawing.Point(88, 58);
            this.cbStillgelegteAnzeigen.Name = "cbStillgelegteAnzeigen";
            this.cbStillgelegteAnzeigen.Size = new System.Drawing.Size(288, 19);
            this.cbStillgelegteAnzeigen.TabIndex = 12;
            this.cbStillgelegteAnzeigen.Text = "nur stillgelegte Werkzeuge";
            this.cbStillgelegteAnzeigen.UseVisualStyleBackColor = true;
            this.cbStillgelegteAnzeigen.CheckedChanged += new System.EventHandler(this.cbStillgelegteAnzeigen_CheckedChanged);
            // 
            // ucUnterTypVon
            // 
            this.ucUnterTypVon.Location = new System.Drawing.Point(467, 24);
            this.ucUnterTypVon.Name = "ucUnterTypVon";
            this.ucUnterTypVon.Protected = false;
            this.ucUnterTypVon.Size = new System.Drawing.Size(295, 21);
            this.ucUnterTypVon.TabIndex = 9;
            this.ucUnterTypVon.AuswahlGeändert += new System.EventHandler(this.ucUnterTypVon_AuswahlGeändert);
            // 
            // tbNummerBis
            // 
            this.tbNummerBis.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummerBis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummerBis.Location = new System.Drawing.Point(648, 56);
            this.tbNummerBis.MaxLength = 32767;
            this.tbNummerBis.Name = "tbNummerBis";
            this.tbNummerBis.Size = new System.Drawing.Size(112, 21);
            this.tbNummerBis.TabIndex = 8;
            this.tbNummerBis.TextChanged += new System.EventHandler(this.tbNummerBis_TextChanged);
            // 
            // tbNummerVon
            // 
            this.tbNummerVon.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummerVon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummerVon.Location = new System.Drawing.Point(467, 56);
            this.tbNummerVon.MaxLength = 32767;
            this.tbNummerVon.Name = "tbNummerVon";
            this.tbNummerVon.Size = new System.Drawing.Size(112, 21);
            this.tbNummerVon.TabIndex = 7;
            this.tbNummerVon.TextChanged += new System.EventHandler(this.tbNummerVon_TextChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(590, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 19);
            this.label2.TabIndex = 6;
            this.label2.Text = "Nr. bis:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(406, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 21);
            this.label1.TabIndex = 5;
            this.label1.Text = "Nr. von:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTyp
            // 
            this.labelTyp.Location = new System.Drawing.Point(396, 24);
            this.labelTyp.Name = "labelTyp";
            this.labelTyp.Size = new System.Drawing.Size(68, 21);
            this.labelTyp.TabIndex = 4;
            this.labelTyp.Text = "Untertyp";
            this.labelTyp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cobSuchArt
            // 
            this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchArt.Location = new System.Drawing.Point(280, 24);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.SelectedID = 0;
            this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
            this.cobSuchArt.TabIndex = 1;
            this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged_1);
            // 
            // tbSuche
            // 
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(88, 24);
            this.tbSuche.MaxLength = 32767;
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(184, 21);
            this.tbSuche.TabIndex = 0;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged_1);
            // 
            // laSuche
            // 
            this.laSuche.Location = new System.Drawing.Point(8, 24);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(76, 23);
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
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvWerkzeuge);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 112);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(768, 504);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Werkzeuge";
            // 
            // lvWerkzeuge
            // 
            this.lvWerkzeuge.AllowColumnReorder = true;
            this.lvWerkzeuge.BackColor = System.Drawing.SystemColors.Window;
            this.lvWerkzeuge.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chBezeichnung,
            this.chMatchCode,
            this.chStatus,
            this.chUntertyp,
            this.chWerkbereich});
            this.lvWerkzeuge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvWerkzeuge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvWerkzeuge.FullRowSelect = true;
            this.lvWerkzeuge.GridLines = true;
            this.lvWerkzeuge.HideSelection = false;
            this.lvWerkzeuge.Location = new System.Drawing.Point(3, 17);
            this.lvWerkzeuge.Name = "lvWerkzeuge";
            this.lvWerkzeuge.Protected = false;
            this.lvWerkzeuge.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvWerkzeuge.RecoverConditions = new bool[5];
            this.lvWerkzeuge.RecoverIndexes = new int[] { -1, -1 };
            this.lvWerkzeuge.RecoverText = "";
            this.lvWerkzeuge.Size = new System.Drawing.Size(762, 484);
            this.lvWerkzeuge.SpalteAnpassen = true;
            this.lvWerkzeuge.SpaltenGeschützt = new int[6];
            this.lvWerkzeuge.TabIndex = 1;
            this.lvWerkzeuge.UseCompatibleStateImageBehavior = false;
            this.lvWerkzeuge.View = System.Windows.Forms.View.Details;
            // 
            // chNr
            // 
            this.chNr.Text = "Nr.";
            this.chNr.Width = 80;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 190;
            // 
            // chMatchCode
            // 
            this.chMatchCode.Text = "Matchcode";
            this.chMatchCode.Width = 75;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 50;
            // 
            // chUntertyp
            // 
            this.chUntertyp.Text = "Untertyp";
            // 
            // chWerkbereich
            // 
            this.chWerkbereich.Text = "Werkbereich";
            // 
            // WerkzeugeSuchPanel
            // 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbSuche);
            this.MinimumSize = new System.Drawing.Size(380, 616);
            this.Name = "WerkzeugeSuchPanel";
            this.Size = new System.Drawing.Size(768, 616);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
