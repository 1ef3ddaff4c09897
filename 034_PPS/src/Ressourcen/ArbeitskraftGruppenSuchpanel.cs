/*
 * Searches worker groups in the database and shows them in the upper list, and shows the workers
 * whose TeamID matches a caller-supplied id in the lower list. Typing in the search box, changing
 * the search mode, or editing the number-from or number-to box re-runs AbfrageBeginnen.
 * AbfrageBeginnen builds a filter from the mode and text, lets ErweiterungAbfragen append the
 * number range, and refills the group list. The two methods share the filter through the public
 * query field. Entering either list makes it the one that ActiveListView returns.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary;
using Fenvito;
using System.ComponentModel;


namespace PPS.Ressourcen
{
    public class ArbeitskraftGruppenSuchpanel : SuchPanel
    {
        /// <summary>
        /// Search mode texts. AbfrageBeginnen switches on the combo box text, so these must match
        /// the items added in the constructor exactly.
        /// </summary>
        private const String AlleFelder = "Alle Felder";
        private const String Bezeichnung = "Bezeichnung";
        private const String MatchCode = "Matchcode";
        private const String Nummer = "Nummer";

        /// <summary>
        /// Filter part of the group statement. AbfrageBeginnen resets and rebuilds it, then
        /// ErweiterungAbfragen extends it, so it has to be a field rather than a local.
        /// </summary>
        public String query;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbSuche;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchArt;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
        private System.Windows.Forms.Button buErweitern;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private WindowsControlLibrary.BaseControls.ZephirLabel labelTyp;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobGruppeBis;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummerBis;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummerVon;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobGruppeVon;
        private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter1;
        private ColumnHeader chNr;
        private ColumnHeader chAMatchCode;
        private ColumnHeader chABezeichnung;
        public WindowsControlLibrary.FocusableGroupBox gbArbeitskraftGruppe;
        private ColumnHeader chTMatchCode;
        private ColumnHeader chTBezeichnung;
        private ColumnHeader chTStatus;
        private ColumnHeader chKostenTS;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbDatensätze;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private ColumnHeader chANr;
        private ZephirListView lvArbeitskraft;
        private ZephirListView lvArbeitskraftGruppe;
        public FocusableGroupBox gbArbeitskraft;
        /// <summary>
        /// List the user entered last. It starts as the group list and is switched by the two Enter
        /// handlers.
        /// </summary>
        private ZephirListView lvActive;

        /// <summary>
        /// While true, ErweiterungAbfragen adds the number range boxes to the filter.
        /// </summary>
        private bool extended = true;

        public ArbeitskraftGruppenSuchpanel()
        {
            InitializeComponent();
            cobSuchArt.Items.Add(AlleFelder);
            cobSuchArt.Items.Add( MatchCode);
            cobSuchArt.Items.Add( Bezeichnung);
            cobSuchArt.Items.Add( Nummer);

            // Setting the index raises SelectedIndexChanged. Its handler queries only if user is
            // already non-null, and this constructor assigns user afterwards.
            cobSuchArt.SelectedIndex = 0;

            // activeListView
            lvActive = lvArbeitskraftGruppe;
            // One text type for each of the four group columns: number, matchcode, description and
            // status.
            lvArbeitskraftGruppe.SetColumnTypes(
                ZephirColumnTypes.Text,
                ZephirColumnTypes.Text,
                ZephirColumnTypes.Text,
                ZephirColumnTypes.Text);

            // From here on, the search box and mode handlers run queries.
            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
        }

        /// <summary>
        /// Prefills the search box, and null clears it. If the text actually changes,
        /// tbSuche_TextChanged starts a new search.
        /// </summary>
        public void VorauswahlSetzen(String nummer)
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

        public ZephirListView ArbeitskraftGruppenListView
        {
            get
            {
                return this.lvArbeitskraftGruppe;
            }
        }


        public ZephirListView ArbeitskraftListView
        {
            get
            {
                return this.lvArbeitskraft;
            }
        }


        public FocusableGroupBox ArbeitskraftGruppeGroupBox
        {
            get
            {
                return this.gbArbeitskraftGruppe;
            }
        }

        public FocusableGroupBox ArbeitskraftGroupBox
        {
            get
            {
                return this.gbArbeitskraft;
            }
        }



        /// <summary>
        /// Queries are skipped while user is null, which covers events raised during construction.
        /// </summary>
        private void tbSuche_TextChanged(object sender, System.EventArgs e)
        {
            if (user != null)
            {
                this.AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text);
            }
        }

        private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (user != null)
            {
                this.AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text);
            }
        }

        public override void SuchfeldFokussieren()
        {
            tbSuche.Focus();
            tbSuche.Select();
        }

        public override ZephirListView ActiveListView
        {
            get
            {
                return this.lvActive;
            }
        }

        /// <summary>
        /// Lists the workers whose TeamID equals id and shows their wage cost per minute through
        /// Format.NKSMinAnzeige. Each item's Tag holds the arbeitskraftid, so a selected row leads
        /// back to its record.
        /// </summary>
        public void Fill_ListView_Personal(int id)
        {
            string sqlstring = "SELECT a.fpLohnkosten,a.arbeitskraftid,h.amatchcode,h.abezeichnung,h.aNummer FROM Arbeitskraft a LEFT JOIN RessourcenHeader h ON h.RessourcenHeaderID = a.RessourcenHeaderID  WHERE a.TeamID = " + id;

            lvArbeitskraft.Items.Clear();
            // The using block disposes the reader even if reading throws.
            using (IDataReaderEx reader = dbConn.getResultReaderEx(sqlstring))
            {
                while (reader.Read())
                {
                    // One empty subitem per column lets values be written by header Index, which
                    // stays in Columns order even when the user drags columns into a new display
                    // order.
                    ListViewItem item = new ListViewItem(new String[lvArbeitskraft.Columns.Count]);
                    item.SubItems[chAMatchCode.Index].Text = reader.GetString("aMatchCode");
                    item.SubItems[chANr.Index].Text = reader.GetString("aNummer");
                    item.SubItems[chABezeichnung.Index].Text = reader.GetString("aBezeichnung");
                    item.SubItems[chKostenTS.Index].Text = Format.NKSMinAnzeige(reader.GetDecimal("fplohnkosten"));
                    item.Tag = reader.GetInt32("arbeitskraftid");
                    lvArbeitskraft.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Rebuilds the group list for a search text and mode, and does nothing without a database
        /// connection. The base statement ends in AND, and the condition from
        /// SucheToolkit.GetSuchString completes it.
        /// </summary>
        public void AbfrageBeginnen(String search, String Art)
        {
            if (dbConn == null)
            {
                return;
            }

            String sqlstring = "SELECT a.ArbeitskraftGruppenID,h.aNummer,h.aBezeichnung,h.aMatchCode,h.eStatus FROM ArbeitskraftGruppe a LEFT JOIN RessourcenHeader h ON h.RessourcenHeaderID = a.RessourcenHeaderID  WHERE 1=1 AND h.TypID = " + 5 + " AND ";


            // An empty text is replaced by "*" before it reaches GetSuchString, so the helper
            // receives a wildcard rather than an empty string.
            if (search == "")
            {
                search = "*";
            }
            query = "";
            // For example, mode Bezeichnung with text Abc filters only h.aBezeichnung, while Alle
            // Felder passes number, description and matchcode together.
            switch (Art)
            {
                case AlleFelder:
                    query = query + SucheToolkit.GetSuchString(new String[] { "h.aNummer", "h.aBezeichnung", "h.aMatchCode" }, search);
                    lvArbeitskraftGruppe.SortBy(chANr.Index, true);
                    break;

                case Bezeichnung:
                    query = query + SucheToolkit.GetSuchString(new String[] { "h.aBezeichnung" }, search);
                    lvArbeitskraftGruppe.SortBy(chNr.Index, true);
                    break;
                case MatchCode:
                    query = query + SucheToolkit.GetSuchString(new String[] { "h.aMatchCode" }, search);
                    lvArbeitskraftGruppe.SortBy(chNr.Index, true);
                    break;

                case Nummer:
                    query = query + SucheToolkit.GetSuchString(new String[] { "h.aNummer" }, search);
                    lvArbeitskraftGruppe.SortBy(chNr.Index, true);
                    break;
            }
            // The range conditions are appended after the mode condition because each one begins
            // with and.
            if (extended)
            {
                this.ErweiterungAbfragen();
            }
            // The old rows are cleared before reading, so a new search replaces the previous
            // result instead of adding to it.
            this.lvArbeitskraftGruppe.Items.Clear();

            using (IDataReaderEx reader = dbConn.getResultReaderEx(sqlstring + query))
            {
                

                while (reader.Read())
                {
                    ListViewItem item = new ListViewItem(new String[lvArbeitskraftGruppe.Columns.Count]);
                    item.SubItems[chNr.Index].Text = reader.GetString("aNummer");
                    item.SubItems[chTMatchCode.Index].Text = reader.GetString("aMatchCode");
                    item.SubItems[chTBezeichnung.Index].Text = reader.GetString("aBezeichnung");
                    item.SubItems[chTStatus.Index].Text = reader.GetString("eStatus");
                    item.Tag = reader.GetInt32("ArbeitskraftgruppenID");
                    // Items are collected through AddOptimiert and displayed together by
                    // ShowAddedListViewItems. The count label is updated only after that, so it
                    // shows the final total.
                    this.lvArbeitskraftGruppe.Items.AddOptimiert(item);
                }
                this.lvArbeitskraftGruppe.Items.ShowAddedListViewItems();
                lbDatensätze.Text = lvArbeitskraftGruppe.Items.Count.ToString();
            }
        }

        /// <summary>
        /// Appends from/to conditions on h.aNummer for whichever range box is filled. Single quotes
        /// are doubled to keep the text inside the SQL literal: typing O'K gives and h.aNummer
        /// &gt;= 'O''K'.
        /// </summary>
        public void ErweiterungAbfragen()
        {
            if (extended)
            {
                if (tbNummerVon.Text != "")
                {
                    query = query + " and h.aNummer >= '" + tbNummerVon.Text.Replace("'", "''") + "'";
                }
                if (tbNummerBis.Text != "")
                {
                    query = query + " and h.aNummer <= '" + tbNummerBis.Text.Replace("'", "''") + "'";
                }
            }
        }


        /// <summary>
        /// Searches with the current box text and mode. The range box handlers also call this.
        /// </summary>
        public override void SucheBeginnen()
        {
            this.AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text);
        }

        private void buErweitern_Click(object sender, System.EventArgs e)
        {
            this.Erweitern();
        }

        /// <summary>
        /// Hands the button to the base class OnErweitern.
        /// </summary>
        public override void Erweitern()
        {
            this.OnErweitern(buErweitern);
        }


        /// <summary>
        /// Range edits re-run the whole search and, unlike the search box handlers, do not check
        /// user first.
        /// </summary>
        private void tbNummerVon_TextChanged(object sender, EventArgs e)
        {
            this.SucheBeginnen();
        }

        private void tbNummerBis_TextChanged(object sender, EventArgs e)
        {
            this.SucheBeginnen();
        }

        /// <summary>
        /// Marks the worker list as active, so ActiveListView returns it after the user enters it.
        /// </summary>
        private void lvArbeitskraft_Enter(object sender, EventArgs e)
        {
            lvActive = lvArbeitskraft;
        }

        private void lvArbeitskraftGruppe_Enter(object sender, EventArgs e)
        {
            lvActive = lvArbeitskraftGruppe;
        }

        /// <summary>
        /// Disposes the designer container, which owns imageList1, and then lets the base class
        /// release the control.
        /// </summary>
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
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArbeitskraftGruppenSuchpanel));
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.lbDatensätze = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobGruppeVon = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.cobGruppeBis = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbNummerBis = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbNummerVon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.labelTyp = new WindowsControlLibrary.BaseControls.ZephirLabel();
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
            this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gbArbeitskraft = new WindowsControlLibrary.FocusableGroupBox();
            this.lvArbeitskraft = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chANr = new System.Windows.Forms.ColumnHeader();
            this.chAMatchCode = new System.Windows.Forms.ColumnHeader();
            this.chABezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chKostenTS = new System.Windows.Forms.ColumnHeader();
            this.gbArbeitskraftGruppe = new WindowsControlLibrary.FocusableGroupBox();
            this.lvArbeitskraftGruppe = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNr = new System.Windows.Forms.ColumnHeader();
            this.chTMatchCode = new System.Windows.Forms.ColumnHeader();
            this.chTBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chTStatus = new System.Windows.Forms.ColumnHeader();
            this.gbSuche.SuspendLayout();
            this.gbArbeitskraft.SuspendLayout();
            this.gbArbeitskraftGruppe.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.lbDatensätze);
            this.gbSuche.Controls.Add(this.zephirLabel1);
            this.gbSuche.Controls.Add(this.cobGruppeVon);
            this.gbSuche.Controls.Add(this.cobGruppeBis);
            this.gbSuche.Controls.Add(this.label3);
            this.gbSuche.Controls.Add(this.tbNummerBis);
            this.gbSuche.Controls.Add(this.tbNummerVon);
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.labelTyp);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.cobSuchArt);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(792, 88);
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
            this.lbDatensätze.TabIndex = 12;
            this.lbDatensätze.Text = "0";
            this.lbDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.AutoSize = true;
            this.zephirLabel1.Location = new System.Drawing.Point(8, 60);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(136, 15);
            this.zephirLabel1.TabIndex = 11;
            this.zephirLabel1.Text = "Gefundene Datensätze:";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobGruppeVon
            // 
            this.cobGruppeVon.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.cobGruppeVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobGruppeVon.Location = new System.Drawing.Point(488, 56);
            this.cobGruppeVon.Name = "cobGruppeVon";
            this.cobGruppeVon.Size = new System.Drawing.Size(112, 23);
            this.cobGruppeVon.TabIndex = 3;
            this.cobGruppeVon.Visible = false;
            // 
            // cobGruppeBis
            // 
            this.cobGruppeBis.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.cobGruppeBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobGruppeBis.Location = new System.Drawing.Point(664, 56);
            this.cobGruppeBis.Name = "cobGruppeBis";
            this.cobGruppeBis.Size = new System.Drawing.Size(112, 23);
            this.cobGruppeBis.TabIndex = 10;
            this.cobGruppeBis.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.label3.Location = new System.Drawing.Point(616, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(24, 15);
            this.label3.TabIndex = 9;
            this.label3.Text = "bis";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label3.Visible = false;
            // 
            // tbNummerBis
            // 
            this.tbNummerBis.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.tbNummerBis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummerBis.Location = new System.Drawing.Point(664, 24);
            this.tbNummerBis.Name = "tbNummerBis";
            this.tbNummerBis.Size = new System.Drawing.Size(112, 21);
            this.tbNummerBis.TabIndex = 8;
            this.tbNummerBis.Visible = false;
            this.tbNummerBis.TextChanged += new System.EventHandler(this.tbNummerBis_TextChanged);
            // 
            // tbNummerVon
            // 
            this.tbNummerVon.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.tbNummerVon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummerVon.Location = new System.Drawing.Point(488, 24);
            this.tbNummerVon.Name = "tbNummerVon";
            this.tbNummerVon.Size = new System.Drawing.Size(112, 21);
            this.tbNummerVon.TabIndex = 7;
            this.tbNummerVon.Visible = false;
            this.tbNummerVon.TextChanged += new System.EventHandler(this.tbNummerVon_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.label2.Location = new System.Drawing.Point(616, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 15);
            this.label2.TabIndex = 6;
            this.label2.Text = "Nr. bis:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label2.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.label1.Location = new System.Drawing.Point(408, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 15);
            this.label1.TabIndex = 5;
            this.label1.Text = "Nr. von:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Visible = false;
            // 
            // labelTyp
            // 
            this.labelTyp.AutoSize = true;
            this.labelTyp.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.labelTyp.Location = new System.Drawing.Point(408, 60);
            this.labelTyp.Name = "labelTyp";
            this.labelTyp.Size = new System.Drawing.Size(73, 15);
            this.labelTyp.TabIndex = 4;
            this.labelTyp.Text = "Gruppe von ";
            this.labelTyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTyp.Visible = false;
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
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // cobSuchArt
            // 
            this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchArt.Location = new System.Drawing.Point(280, 24);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
            this.cobSuchArt.TabIndex = 1;
            this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
            // 
            // tbSuche
            // 
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(88, 24);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(184, 21);
            this.tbSuche.TabIndex = 0;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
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
            // zephirSplitter1
            // 
            this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.zephirSplitter1.Location = new System.Drawing.Point(0, 361);
            this.zephirSplitter1.MinExtra = 50;
            this.zephirSplitter1.MinSize = 50;
            this.zephirSplitter1.Name = "zephirSplitter1";
            this.zephirSplitter1.Size = new System.Drawing.Size(792, 23);
            this.zephirSplitter1.TabIndex = 12;
            this.zephirSplitter1.TabStop = false;
            // 
            // gbArbeitskraft
            // 
            this.gbArbeitskraft.Controls.Add(this.lvArbeitskraft);
            this.gbArbeitskraft.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbArbeitskraft.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbArbeitskraft.ForeColor = System.Drawing.Color.Black;
            this.gbArbeitskraft.Location = new System.Drawing.Point(0, 384);
            this.gbArbeitskraft.Name = "gbArbeitskraft";
            this.gbArbeitskraft.Size = new System.Drawing.Size(792, 224);
            this.gbArbeitskraft.TabIndex = 11;
            this.gbArbeitskraft.TabStop = false;
            this.gbArbeitskraft.Text = "Arbeitskraft";
            // 
            // lvArbeitskraft
            // 
            this.lvArbeitskraft.AllowColumnReorder = true;
            this.lvArbeitskraft.BackColor = System.Drawing.SystemColors.Window;
            this.lvArbeitskraft.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chANr,
            this.chAMatchCode,
            this.chABezeichnung,
            this.chKostenTS});
            this.lvArbeitskraft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvArbeitskraft.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lvArbeitskraft.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvArbeitskraft.FullRowSelect = true;
            this.lvArbeitskraft.GridLines = true;
            this.lvArbeitskraft.HideSelection = false;
            this.lvArbeitskraft.Location = new System.Drawing.Point(3, 17);
            this.lvArbeitskraft.Name = "lvArbeitskraft";
            this.lvArbeitskraft.Protected = false;
            this.lvArbeitskraft.Size = new System.Drawing.Size(786, 204);
            this.lvArbeitskraft.TabIndex = 3;
            this.lvArbeitskraft.UseCompatibleStateImageBehavior = false;
            this.lvArbeitskraft.View = System.Windows.Forms.View.Details;
            this.lvArbeitskraft.Enter += new System.EventHandler(this.lvArbeitskraft_Enter);
            // 
            // chANr
            // 
            this.chANr.Text = "Nr.";
            this.chANr.Width = 40;
            // 
            // chAMatchCode
            // 
            this.chAMatchCode.Text = "Kürzel";
            this.chAMatchCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chAMatchCode.Width = 100;
            // 
            // chABezeichnung
            // 
            this.chABezeichnung.Text = "Name";
            this.chABezeichnung.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chABezeichnung.Width = 130;
            // 
            // chKostenTS
            // 
            this.chKostenTS.Text = "Lohnkosten /min";
            this.chKostenTS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenTS.Width = 120;
            // 
            // gbArbeitskraftGruppe
            // 
            this.gbArbeitskraftGruppe.Controls.Add(this.lvArbeitskraftGruppe);
            this.gbArbeitskraftGruppe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbArbeitskraftGruppe.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbArbeitskraftGruppe.ForeColor = System.Drawing.Color.Black;
            this.gbArbeitskraftGruppe.Location = new System.Drawing.Point(0, 88);
            this.gbArbeitskraftGruppe.Name = "gbArbeitskraftGruppe";
            this.gbArbeitskraftGruppe.Size = new System.Drawing.Size(792, 520);
            this.gbArbeitskraftGruppe.TabIndex = 10;
            this.gbArbeitskraftGruppe.TabStop = false;
            this.gbArbeitskraftGruppe.Text = "Gruppen";
            // 
            // lvArbeitskraftGruppe
            // 
            this.lvArbeitskraftGruppe.AllowColumnReorder = true;
            this.lvArbeitskraftGruppe.BackColor = System.Drawing.SystemColors.Window;
            this.lvArbeitskraftGruppe.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chTMatchCode,
            this.chTBezeichnung,
            this.chTStatus});
            this.lvArbeitskraftGruppe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvArbeitskraftGruppe.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvArbeitskraftGruppe.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvArbeitskraftGruppe.FullRowSelect = true;
            this.lvArbeitskraftGruppe.GridLines = true;
            this.lvArbeitskraftGruppe.HideSelection = false;
            this.lvArbeitskraftGruppe.Location = new System.Drawing.Point(3, 17);
            this.lvArbeitskraftGruppe.Name = "lvArbeitskraftGruppe";
            this.lvArbeitskraftGruppe.Protected = false;
            this.lvArbeitskraftGruppe.Size = new System.Drawing.Size(786, 500);
            this.lvArbeitskraftGruppe.TabIndex = 2;
            this.lvArbeitskraftGruppe.UseCompatibleStateImageBehavior = false;
            this.lvArbeitskraftGruppe.View = System.Windows.Forms.View.Details;
            this.lvArbeitskraftGruppe.Enter += new System.EventHandler(this.lvArbeitskraftGruppe_Enter);
            // 
            // chNr
            // 
            this.chNr.Text = "Nr.";
            this.chNr.Width = 40;
            // 
            // chTMatchCode
            // 
            this.chTMatchCode.Text = "Matchcode";
            this.chTMatchCode.Width = 80;
            // 
            // chTBezeichnung
            // 
            this.chTBezeichnung.Text = "Bezeichnung";
            this.chTBezeichnung.Width = 150;
            // 
            // chTStatus
            // 
            this.chTStatus.Text = "Status";
            this.chTStatus.Width = 108;
            // 
            // ArbeitskraftGruppenSuchpanel
            // 
            this.Controls.Add(this.zephirSplitter1);
            this.Controls.Add(this.gbArbeitskraft);
            this.Controls.Add(this.gbArbeitskraftGruppe);
            this.Controls.Add(this.gbSuche);
            this.Name = "ArbeitskraftGruppenSuchpanel";
            this.Size = new System.Drawing.Size(792, 608);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.gbArbeitskraft.ResumeLayout(false);
            this.gbArbeitskraftGruppe.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
