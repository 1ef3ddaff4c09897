/*
 * Windows Forms search panel for inventory records. The search text, search-field combo, process
 * and status filters and date ranges are turned into a SQL WHERE clause over the inventur table,
 * left-joined to the user table, and the matching rows fill InventurListView. DataBase must be set
 * first, because the search returns without doing anything while the connection is null. Text,
 * filter and checkbox changes go to the base class's OnBenutzereingabe, the delay timer's tick
 * runs the search, and changing the search field runs it at once. Each result row keeps its
 * InventurID in the item's Tag.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;


namespace WaWi.Artikel.Inventur {
    public class InventurSuchPanel : WindowsControlLibrary.SuchPanel {
        #region Konstanten

        /// <summary>
        /// Status texts are indexed by eStatus + 1, so index 0 is blank: eStatus 0 shows "Fertig",
        /// 1 shows "Laufend" and 2 shows "in Bearbeitung". These are the same numbers SucheBeginnen
        /// assigns to intStatus.
        /// </summary>
        private static readonly string[] sta = new string[] {"",
                                                              Sprachtools.Translate("Fertig"),
                                                              Sprachtools.Translate("Laufend"),
                                                              Sprachtools.Translate("in Bearbeitung"),};

        /// <summary>
        /// Translated search-field labels. They are the same strings SucheBeginnen compares
        /// SearchLocation with, so a text changed here must also change there.
        /// </summary>
        private static readonly string[] suchFelder = new string[] {Sprachtools.Translate("Alle Felder"),
                                                                      Sprachtools.Translate("Vorgang"),
                                                                      Sprachtools.Translate("Nummer"),
                                                                      Sprachtools.Translate("Bearbeiter"),
                                                                      Sprachtools.Translate("Bezeichnung"),
                                                                      Sprachtools.Translate("Status"),};

        /// <summary>
        /// Process-type texts are indexed by eArt + 1 and index 0 is blank, so eArt 0 shows
        /// "Normalinventur" and eArt 3 shows "Lagerbuchung".
        /// </summary>
        private static readonly string[] vga = new string[] {"",
                                                              Sprachtools.Translate("Normalinventur"),
                                                              Sprachtools.Translate("Nullinventur"),
                                                              Sprachtools.Translate("Bewertungsinventur"),
                                                              Sprachtools.Translate("Lagerbuchung"),};

        #endregion

        #region Variablen

        private IContainer components;
        private Panel panel1;
        public FocusableGroupBox groupBox1;
        public ZephirTextBox tbSuchText;
        private ZephirLabel label1;
        public ZephirComboBox cobSuchFelder;
        private SuchergebnisLabel tbSearchResult;
        public ZephirListView InventurListView;
        private ColumnHeader chNummer;
        private ColumnHeader chVorgang;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chBearbeiter;
        private ColumnHeader chStatus;
        private ColumnHeader chStart;
        private ColumnHeader chAbschluss;
        public FocusableGroupBox InventurGroupBox;
        /// <summary>
        /// Its Tick handler stops it and runs one search.
        /// </summary>
        private Timer suchVerzögerungsTimer;
        private ZephirLabel laVorgang;
        private ZephirCheckBox cbAbgeschlossen;
        private ZephirComboBox cobVorgang;
        private ZephirButton buErweitern;
        private ZephirLabel laStartVon;
        private ZephirDatePicker ucDateStartVon;
        private ZephirDatePicker ucDateStartBis;
        private ZephirDatePicker ucAbschlussBis;
        private ZephirDatePicker ucAbschlussVon;
        private ZephirLabel laAbschlussBis;
        private ZephirLabel laAbschlussVon;
        private ZephirLabel laStartBis;
        private ZephirButton buErwSuchEinst;

        #endregion

        /// <summary>
        /// The result list that the base class treats as the active list.
        /// </summary>
        public override ZephirListView ActiveListView => InventurListView;

        /// <summary>
        ///     Welche Datenbank soll benutzt werden
        /// </summary>
        public DB_Connection DataBase
        {
            // Write-only; it stores the connection that the private SucheBeginnen checks for null
            // before building any query.
            set => dbConn = value;
        }

        #region private

        private void DisplayResultStatus(int Count) {
            // Count comes from the reader's Rows before any row is read. Zero gets its own message
            // instead of "Datensätze: 0".
            tbSearchResult.Text = Count == 0 ? Sprachtools.Translate("Keine Datensätze gefunden.") : Sprachtools.Translate("Datensätze: {0}", Count);
        }

        #endregion

        /// <summary>
        ///     Wechsel den Fokus zwischen der Suchbox und den Suchergebnissen
        /// </summary>
        public override void Listenwechsel() {
            // If the list doesn't have focus it takes it; otherwise focus goes back to the search
            // text, so repeated calls toggle between the two.
            if (!InventurListView.Focused) {
                InventurListView.Focus();
            } else {
                tbSuchText.Focus();
            }
        }

        /// <summary>
        ///     Wählt das Erste Element in der Liste
        /// </summary>
        public void SelectFirst() {
            // Does nothing on an empty list.
            if (InventurListView.Items.Count > 0) {
                InventurListView.Items[0].Selected = true;
            }
        }

        /// <summary>
        ///     Startet die Suche nach den Werten in den Suchfeldern
        /// </summary>
        public override void SucheBeginnen() {
            // Passes the combo's displayed text, which the overload compares with translated
            // labels.
            SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
        }

        /// <summary>
        ///     Startet eine Suche mit synthetischen Feldern
        /// </summary>
        public void SucheBeginnen(string Search) {
            SucheBeginnen(Search, Sprachtools.Translate("Alle Felder"));
        }

        /// <summary>
        /// Builds the WHERE clause in steps: one AND-group for each '/'-separated part of Search,
        /// then the combo, checkbox and date filters. It then runs one query and refills the list.
        /// Example: Search "Fertig/A12" with "Alle Felder" gives two groups. The first group
        /// matches "Fertig" as status 0. The second part matches no keyword and passes "*" for eArt
        /// and eStatus. Because the groups are joined with AND, every part must match.
        /// </summary>
        private void SucheBeginnen(string Search, string SearchLocation) {
            if (dbConn == null) {
                return;
            }

            // The list is cleared before the query, so old results never stay mixed with new ones.
            InventurListView.Items.Clear();

            // WHERE 1=1 lets every later condition start with AND.
            var SQL = " FROM inventur i "
                      + " LEFT JOIN " + User.table + " u ON i.BearbeiterID=u.UserID "
                      + " WHERE 1=1 ";

            foreach (var sstr in Search.Split('/')) {
                // -1 means the part matched no keyword. Both values are reset for each part, so
                // one part's match doesn't carry over to the next.
                var intVorgang = -1;
                var intStatus = -1;
                if (SearchLocation == Sprachtools.Translate("Alle Felder") || SearchLocation == Sprachtools.Translate("Vorgang")) {
                    // The compare ignores case and uses the enum member name, not the translated
                    // text.
                    if (string.Compare(sstr, Art.Bewertungsinventur.ToString(), true) == 0) {
                        intVorgang = (int) Art.Bewertungsinventur;
                    }

                    if (string.Compare(sstr, Art.Lagerbuchung.ToString(), true) == 0) {
                        intVorgang = (int) Art.Lagerbuchung;
                    }

                    if (string.Compare(sstr, Art.Normalinventur.ToString(), true) == 0) {
                        intVorgang = (int) Art.Normalinventur;
                    }

                    if (string.Compare(sstr, Art.Nullinventur.ToString(), true) == 0) {
                        intVorgang = (int) Art.Nullinventur;
                    }
                }

                // Status numbers are written here as literals 2, 0 and 1, in the same order that
                // sta uses with its offset of one.
                if (SearchLocation == Sprachtools.Translate("Alle Felder") || SearchLocation == Sprachtools.Translate("Status")) {
                    if (string.Compare(sstr, StatusTyp.Bearbeitung.ToString(), true) == 0) {
                        intStatus = 2;
                    }

                    if (string.Compare(sstr, StatusTyp.Fertig.ToString(), true) == 0) {
                        intStatus = 0;
                    }

                    if (string.Compare(sstr, StatusTyp.Laufend.ToString(), true) == 0) {
                        intStatus = 1;
                    }
                }

                SQL += " AND ";


                // Three sub-conditions are ANDed: the text on number or name, plus eArt and
                // eStatus. Each of the last two gets "*" when the part is no keyword and the
                // matched number when it is.
                if (SearchLocation == Sprachtools.Translate("Alle Felder")) {
                    SQL += SucheToolkit.GetSuchString(new string[] {"i.eArt"}, intVorgang == -1 ? "*" : intVorgang.ToString());
                    SQL += " AND ";
                    SQL += SucheToolkit.GetSuchString(new[] {" i.aNummer", "i.aBezeichnung"}, sstr);
                    SQL += " AND ";
                    SQL += SucheToolkit.GetSuchString(new string[] {"i.eStatus"}, intStatus == -1 ? "*" : intStatus.ToString());
                } else if (SearchLocation == Sprachtools.Translate("Vorgang")) {
                    // In field-specific modes an unmatched part passes "0" instead of "*".
                    SQL += SucheToolkit.GetSuchString(new string[] {"i.eArt"}, intVorgang == -1 ? "0" : intVorgang.ToString());
                } else if (SearchLocation == Sprachtools.Translate("Nummer")) {
                    SQL += SucheToolkit.GetSuchString(new string[] {"i.aNummer"}, sstr);
                } else if (SearchLocation == Sprachtools.Translate("Bezeichnung")) {
                    SQL += SucheToolkit.GetSuchString(new string[] {"i.aBezeichnung"}, sstr);
                } else if (SearchLocation == Sprachtools.Translate("Bearbeiter")) {
                    SQL += SucheToolkit.GetSuchString(new string[] {"u.aVName", "u.aName"}, sstr);
                } else if (SearchLocation == Sprachtools.Translate("Status")) {
                    SQL += SucheToolkit.GetSuchString(new string[] {"i.eStatus"}, intStatus == -1 ? "0" : intStatus.ToString());
                } else {
                    // An unknown field label adds a group that always holds.
                    SQL += " 1=1 ";
                }
            }

            if (cobVorgang.SelectedIndex > 0) {
                // Index 0 of cobVorgang means no filter; index n filters on eArt n-1.
                SQL += " AND i.eArt=" + (cobVorgang.SelectedIndex - 1);
            }

            if (cbAbgeschlossen.Checked) {
                // When checked, only Bearbeitung and Laufend rows are kept, so rows with status
                // Fertig are hidden.
                SQL += " AND (i.eStatus=" + ((int) StatusTyp.Bearbeitung).ToString() +" OR i.eStatus="+((int) StatusTyp.Laufend).ToString() +")";
            }
            // Each date bound is inclusive and compares only the date part. A picker with no value
            // adds nothing.
            if (ucDateStartVon.ZephirValue != null) {
                SQL += " AND DATE(i.dateStart) >=" + DbTools.DateToDBValue(ucDateStartVon.ZephirValue.Date);
            }

            if (ucDateStartBis.ZephirValue != null) {
                SQL += " AND DATE(i.dateStart) <=" + DbTools.DateToDBValue(ucDateStartBis.ZephirValue.Date);
            }

            if (ucAbschlussVon.ZephirValue != null) {
                SQL += " AND DATE(i.dateAbschluss) >=" + DbTools.DateToDBValue(ucAbschlussVon.ZephirValue.Date);
            }

            if (ucAbschlussBis.ZephirValue != null) {
                SQL += " AND DATE(i.dateAbschluss) <=" + DbTools.DateToDBValue(ucAbschlussBis.ZephirValue.Date);
            }

            // Dates before the cutoff in the IF come back as NULL. A missing user gives an empty
            // name through IFNULL, so column 8 is never NULL.
            using (DataReaderEx reader = dbConn.getResultReaderEx("SELECT InventurID,i.aNummer,i.eArt,i.aBezeichnung,i.BearbeiterID,i.eStatus,IF(i.dateStart<'1900-01-01',NULL,i.dateStart) AS dateStart,IF(i.dateAbschluss<'1900-01-01',NULL,i.dateAbschluss) AS dateAbschluss,IFNULL(u.aName,'') AS Username "
                                                      + SQL)) {
                DisplayResultStatus(reader.Rows);

                while (reader.Read()) {
                    // Created with one blank subitem per column, so each value is written by its
                    // column's Index whatever the column order.
                    var lvi = new ListViewItem(new string[InventurListView.Columns.Count]);
                    lvi.SubItems[chNummer.Index].Text = reader.GetInt32(1).ToString();
                    // eArt and eStatus are shifted by one to index vga and sta.
                    lvi.SubItems[chVorgang.Index].Text = vga[reader.GetInt32(2) + 1];
                    lvi.SubItems[chBezeichnung.Index].Text = reader.GetString(3);
                    lvi.SubItems[chBearbeiter.Index].Text = reader.GetString(8);
                    lvi.SubItems[chStatus.Index].Text = sta[reader.GetInt32(5) + 1];
                    lvi.SubItems[chStart.Index].Text = ZephirDate.ToShortDateString(reader.GetZephirDate(6));
                    lvi.SubItems[chAbschluss.Index].Text = ZephirDate.ToShortDateString(reader.GetZephirDate(7));

                    // Tag carries InventurID from column 0.
                    lvi.Tag = reader.GetInt32(0);
                    InventurListView.Items.AddOptimiert(lvi);
                }

                // Called once after the loop, for all items added with AddOptimiert.
                InventurListView.Items.ShowAddedListViewItems();
            }
            // Sorting runs after the reader has been disposed.
            InventurListView.SortBy();
        }

        /// <summary>
        ///     Fokusiert das Sucheingabefeld
        /// </summary>
        public override void SuchfeldFokussieren() {
            tbSuchText.Focus();
        }

        private void buErweitern_Click(object sender, EventArgs e) {
            OnErweitern(buErweitern);
        }

        private void buErwSuchEinst_Click(object sender, EventArgs e) {
            // Copies both settings into the dialog and back after it closes. The values are copied
            // back whatever the dialog result is.
            using (var a = new FormErweiterteEinstellungenDialog()) {
                a.SucheBeimStart = SucheBeimStart;
                a.AutomatischeSuche = automatischeSuche;
                a.ShowDialog(Parent);
                SucheBeimStart = a.SucheBeimStart;
                automatischeSuche = a.AutomatischeSuche;
            }
        }

        private void cbAbgeschlossen_CheckedChanged(object sender, EventArgs e) {
            OnBenutzereingabe(sender, e);
        }

        private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e) {
            // Changing the search field searches at once instead of going through
            // OnBenutzereingabe.
            SucheBeginnen();
        }

        private void cobVorgang_SelectedIndexChanged(object sender, EventArgs e) {
            OnBenutzereingabe(sender, e);
        }

        private void suchVerzögerungsTimer_Tick(object sender, EventArgs e) {
            // Stopped first so that each start of the timer leads to a single search.
            suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }

        private void tbSuchText_TextChanged(object sender, EventArgs e) {
            OnBenutzereingabe(sender, e);
        }

        private void ucAbschlussBis_ContentChanged(object sender, EventArgs e) {
            OnBenutzereingabe(sender, e);
        }

        private void ucAbschlussVon_ContentChanged(object sender, EventArgs e) {
            OnBenutzereingabe(sender, e);
        }

        private void ucDateStartBis_ContentChanged(object sender, EventArgs e) {
            OnBenutzereingabe(sender, e);
        }

        private void ucDateStartVon_ContentChanged(object sender, EventArgs e) {
            OnBenutzereingabe(sender, e);
        }

        protected override void Dispose(bool disposing) {
            // components owns the delay timer.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the search group is docked to the top at 144 pixels and the result
        /// group fills the rest. The seven column headers match the seven entries of
        /// SpaltenGeschützt, and the date pickers' minimum date matches the query's cutoff for NULL
        /// dates.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InventurSuchPanel));
            this.panel1 = new Panel();
            this.InventurGroupBox = new FocusableGroupBox();
            this.InventurListView = new ZephirListView();
            this.chNummer = new ColumnHeader();
            this.chVorgang = new ColumnHeader();
            this.chBezeichnung = new ColumnHeader();
            this.chBearbeiter = new ColumnHeader();
            this.chStatus = new ColumnHeader();
            this.chStart = new ColumnHeader();
            this.chAbschluss = new ColumnHeader();
            this.groupBox1 = new FocusableGroupBox();
            this.buErwSuchEinst = new ZephirButton();
            this.ucAbschlussBis = new ZephirDatePicker();
            this.ucAbschlussVon = new ZephirDatePicker();
            this.laAbschlussBis = new ZephirLabel();
            this.laAbschlussVon = new ZephirLabel();
            this.laStartBis = new ZephirLabel();
            this.ucDateStartBis = new ZephirDatePicker();
            this.ucDateStartVon = new ZephirDatePicker();
            this.laStartVon = new ZephirLabel();
            this.buErweitern = new ZephirButton();
            this.laVorgang = new ZephirLabel();
            this.cbAbgeschlossen = new ZephirCheckBox();
            this.cobVorgang = new ZephirComboBox();
            this.tbSearchResult = new SuchergebnisLabel();
            this.tbSuchText = new ZephirTextBox();
            this.label1 = new ZephirLabel();
            this.cobSuchFelder = new ZephirComboBox();
            this.suchVerzögerungsTimer = new Timer(this.components);
            this.panel1.SuspendLayout();
            this.InventurGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.InventurGroupBox);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(941, 640);
            this.panel1.TabIndex = 18;
            // 
            // InventurGroupBox
            // 
            this.InventurGroupBox.Controls.Add(this.InventurListView);
            this.InventurGroupBox.Dock = DockStyle.Fill;
            this.InventurGroupBox.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte) (0)));
            this.InventurGroupBox.ForeColor = Color.Black;
            this.InventurGroupBox.Location = new Point(0, 144);
            this.InventurGroupBox.Name = "InventurGroupBox";
            this.InventurGroupBox.Size = new Size(941, 496);
            this.InventurGroupBox.TabIndex = 1;
            this.InventurGroupBox.TabStop = false;
            this.InventurGroupBox.Text = "Inventur";
            // 
            // InventurListView
            // 
            this.InventurListView.AllowColumnReorder = true;
            this.InventurListView.BackColor = SystemColors.Window;
            this.InventurListView.Columns.AddRange(new ColumnHeader[] {
                this.chNummer,
                this.chVorgang,
                this.chBezeichnung,
                this.chBearbeiter,
                this.chStatus,
                this.chStart,
                this.chAbschluss});
            this.InventurListView.Dock = DockStyle.Fill;
            this.InventurListView.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte) (0)));
            this.InventurListView.ForeColor = SystemColors.ControlText;
            this.InventurListView.FullRowSelect = true;
            this.InventurListView.GridLines = true;
            this.InventurListView.HideSelection = false;
            this.InventurListView.Location = new Point(3, 17);
            this.InventurListView.Name = "InventurListView";
            this.InventurListView.Protected = false;
            this.InventurListView.RecoverBackgroundColor = Color.Empty;
            this.InventurListView.RecoverConditions = new bool[5];
            this.InventurListView.RecoverIndexes = new int[] {-1, -1};
            this.InventurListView.RecoverText = "";
            this.InventurListView.Size = new Size(935, 476);
            this.InventurListView.SpalteAnpassen = true;
            this.InventurListView.SpaltenGeschützt = new int[7];
            this.InventurListView.TabIndex = 0;
            this.InventurListView.UseCompatibleStateImageBehavior = false;
            this.InventurListView.View = View.Details;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            // 
            // chVorgang
            // 
            this.chVorgang.Text = "Vorgang";
            this.chVorgang.Width = 85;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 85;
            // 
            // chBearbeiter
            // 
            this.chBearbeiter.Text = "Bearbeiter";
            this.chBearbeiter.Width = 85;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 85;
            // 
            // chStart
            // 
            this.chStart.Text = "Start";
            this.chStart.Width = 85;
            // 
            // chAbschluss
            // 
            this.chAbschluss.Text = "Abschluss";
            this.chAbschluss.Width = 85;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buErwSuchEinst);
            this.groupBox1.Controls.Add(this.ucAbschlussBis);
            this.groupBox1.Controls.Add(this.ucAbschlussVon);
            this.groupBox1.Controls.Add(this.laAbschlussBis);
            this.groupBox1.Controls.Add(this.laAbschlussVon);
            this.groupBox1.Controls.Add(this.laStartBis);
            this.groupBox1.Controls.Add(this.ucDateStartBis);
            this.groupBox1.Controls.Add(this.ucDateStartVon);
            this.groupBox1.Controls.Add(this.laStartVon);
            this.groupBox1.Controls.Add(this.buErweitern);
            this.groupBox1.Controls.Add(this.laVorgang);
            this.groupBox1.Controls.Add(this.cbAbgeschlossen);
            this.groupBox1.Controls.Add(this.cobVorgang);
            this.groupBox1.Controls.Add(this.tbSearchResult);
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Dock = DockStyle.Top;
            this.groupBox1.ForeColor = Color.Black;
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(941, 144);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // buErwSuchEinst
            // 
            this.buErwSuchEinst.Image = ((Image) (resources.GetObject("buErwSuchEinst.Image")));
            this.buErwSuchEinst.Location = new Point(547, 104);
            this.buErwSuchEinst.Name = "buErwSuchEinst";
            this.buErwSuchEinst.Size = new Size(32, 32);
            this.buErwSuchEinst.TabIndex = 31;
            this.buErwSuchEinst.UseVisualStyleBackColor = true;
            this.buErwSuchEinst.Click += new EventHandler(this.buErwSuchEinst_Click);
            // 
            // ucAbschlussBis
            // 
            this.ucAbschlussBis.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte) (0)));
            this.ucAbschlussBis.Location = new Point(709, 57);
            this.ucAbschlussBis.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucAbschlussBis.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucAbschlussBis.Name = "ucAbschlussBis";
            this.ucAbschlussBis.Size = new Size(88, 21);
            this.ucAbschlussBis.TabIndex = 30;
            this.ucAbschlussBis.Uhrzeit = TimeSpan.Parse("00:00:00");
            this.ucAbschlussBis.Uhrzeitmöglich = false;
            // 
            // ucAbschlussVon
            // 
            this.ucAbschlussVon.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte) (0)));
            this.ucAbschlussVon.Location = new Point(547, 57);
            this.ucAbschlussVon.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucAbschlussVon.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucAbschlussVon.Name = "ucAbschlussVon";
            this.ucAbschlussVon.Size = new Size(88, 21);
            this.ucAbschlussVon.TabIndex = 29;
            this.ucAbschlussVon.Uhrzeit = TimeSpan.Parse("00:00:00");
            this.ucAbschlussVon.Uhrzeitmöglich = false;
            // 
            // laAbschlussBis
            // 
            this.laAbschlussBis.Location = new Point(642, 57);
            this.laAbschlussBis.Name = "laAbschlussBis";
            this.laAbschlussBis.Size = new Size(64, 21);
            this.laAbschlussBis.TabIndex = 28;
            this.laAbschlussBis.Text = "bis";
            this.laAbschlussBis.TextAlign = ContentAlignment.MiddleRight;
            // 
            // laAbschlussVon
            // 
            this.laAbschlussVon.Location = new Point(409, 57);
            this.laAbschlussVon.Name = "laAbschlussVon";
            this.laAbschlussVon.Size = new Size(135, 21);
            this.laAbschlussVon.TabIndex = 27;
            this.laAbschlussVon.Text = "Abschluss von";
            this.laAbschlussVon.TextAlign = ContentAlignment.MiddleRight;
            // 
            // laStartBis
            // 
            this.laStartBis.Location = new Point(642, 23);
            this.laStartBis.Name = "laStartBis";
            this.laStartBis.Size = new Size(64, 21);
            this.laStartBis.TabIndex = 26;
            this.laStartBis.Text = "bis";
            this.laStartBis.TextAlign = ContentAlignment.MiddleRight;
            // 
            // ucDateStartBis
            // 
            this.ucDateStartBis.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte) (0)));
            this.ucDateStartBis.Location = new Point(709, 23);
            this.ucDateStartBis.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucDateStartBis.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucDateStartBis.Name = "ucDateStartBis";
            this.ucDateStartBis.Size = new Size(88, 21);
            this.ucDateStartBis.TabIndex = 25;
            this.ucDateStartBis.Uhrzeit = TimeSpan.Parse("00:00:00");
            this.ucDateStartBis.Uhrzeitmöglich = false;
            // 
            // ucDateStartVon
            // 
            this.ucDateStartVon.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte) (0)));
            this.ucDateStartVon.Location = new Point(547, 23);
            this.ucDateStartVon.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucDateStartVon.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucDateStartVon.Name = "ucDateStartVon";
            this.ucDateStartVon.Size = new Size(88, 21);
            this.ucDateStartVon.TabIndex = 24;
            this.ucDateStartVon.Uhrzeit = TimeSpan.Parse("00:00:00");
            this.ucDateStartVon.Uhrzeitmöglich = false;
            // 
            // laStartVon
            // 
            this.laStartVon.Location = new Point(409, 23);
            this.laStartVon.Name = "laStartVon";
            this.laStartVon.Size = new Size(135, 21);
            this.laStartVon.TabIndex = 23;
            this.laStartVon.Text = "Start von";
            this.laStartVon.TextAlign = ContentAlignment.MiddleRight;
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new Point(291, 114);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new Size(101, 23);
            this.buErweitern.TabIndex = 22;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.UseVisualStyleBackColor = true;
            this.buErweitern.Click += new EventHandler(this.buErweitern_Click);
            // 
            // laVorgang
            // 
            this.laVorgang.Location = new Point(8, 56);
            this.laVorgang.Name = "laVorgang";
            this.laVorgang.Size = new Size(81, 21);
            this.laVorgang.TabIndex = 21;
            this.laVorgang.Text = "Vorgang";
            this.laVorgang.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbAbgeschlossen
            // 
            this.cbAbgeschlossen.AutoSize = true;
            this.cbAbgeschlossen.Location = new Point(94, 91);
            this.cbAbgeschlossen.Name = "cbAbgeschlossen";
            this.cbAbgeschlossen.Size = new Size(188, 19);
            this.cbAbgeschlossen.TabIndex = 20;
            this.cbAbgeschlossen.Text = "Abgeschlossene ausblenden";
            this.cbAbgeschlossen.UseVisualStyleBackColor = true;
            this.cbAbgeschlossen.CheckedChanged += new EventHandler(this.cbAbgeschlossen_CheckedChanged);
            // 
            // cobVorgang
            // 
            this.cobVorgang.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobVorgang.FormattingEnabled = true;
            this.cobVorgang.Location = new Point(92, 55);
            this.cobVorgang.Name = "cobVorgang";
            this.cobVorgang.SelectedID = 0;
            this.cobVorgang.Size = new Size(192, 23);
            this.cobVorgang.TabIndex = 19;
            this.cobVorgang.SelectedIndexChanged += new EventHandler(this.cobVorgang_SelectedIndexChanged);
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new Point(11, 115);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new Size(271, 21);
            this.tbSearchResult.TabIndex = 18;
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = SystemColors.Window;
            this.tbSuchText.ForeColor = SystemColors.ControlText;
            this.tbSuchText.Location = new Point(92, 24);
            this.tbSuchText.MaxLength = 32767;
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new Size(192, 21);
            this.tbSuchText.TabIndex = 0;
            this.tbSuchText.TextChanged += new EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new Size(81, 21);
            this.label1.TabIndex = 17;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Location = new Point(288, 23);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.SelectedID = 0;
            this.cobSuchFelder.Size = new Size(104, 23);
            this.cobSuchFelder.TabIndex = 1;
            this.cobSuchFelder.SelectedIndexChanged += new EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // InventurSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "InventurSuchPanel";
            this.Size = new Size(941, 640);
            this.panel1.ResumeLayout(false);
            this.InventurGroupBox.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
