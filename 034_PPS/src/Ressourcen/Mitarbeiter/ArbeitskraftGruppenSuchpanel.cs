/*
 * Provides a search panel that lists worker groups (arbeitskraftgruppe rows joined with their
 * resource header) in the upper list and, for a given team id, that team's workers in the lower
 * list. Typing in the search box or changing the search-field combo calls AbfrageBeginnen. It
 * resets the shared query field and fills it with the conditions for the chosen columns, then lets
 * ErweiterungAbfragen append number-range limits. It then runs the SQL on the inherited dbConn and
 * refills the group list. Fill_ListView_Personal fills the worker list on its own. Whichever list
 * last received focus is reported as the active list view.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using WindowsControlLibrary.Globalization;

namespace PPS.Ressourcen.Mitarbeiter
{
	/// <summary>
	/// Zusammenfassung für ArbeitskraftGruppenSuchpanel.
	/// </summary>
	public class ArbeitskraftGruppenSuchpanel : SuchPanel
	{
        #region "Instanzvariablen"

        /// <summary>
        /// These translated captions are both the combo entries and the values AbfrageBeginnen
        /// compares cobSuchArt.Text against, so one string serves as display text and search key.
        /// </summary>
        private static string AlleFelder = Sprachtools.Translate("Alle Felder");
        private static string Bezeichnung = Sprachtools.Translate("Bezeichnung");
        private static string MatchCode = Sprachtools.Translate("MatchCode");
        private static string Nummer = Sprachtools.Translate("Nummer");

        /// <summary>
        /// Holds the WHERE fragment of the current search. AbfrageBeginnen resets and fills it, and
        /// ErweiterungAbfragen appends to it before it is joined to the base SQL.
        /// </summary>
        public string query;
       private System.ComponentModel.IContainer components;

		
		#endregion
		private GroupBox gbSuche;
		private ZephirComboBox cobSuchArt;
        private ZephirTextBox tbSuche;
		private ZephirLabel laSuche;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private ZephirLabel labelTyp;
        private ZephirLabel label1;
		private ZephirLabel label2;
		private ZephirLabel label3;
		private ZephirComboBox cobGruppeBis;
        private ZephirTextBox tbNummerBis;
        private ZephirTextBox tbNummerVon;
        private ZephirComboBox cobGruppeVon;
		private ZephirSplitter zephirSplitter1;
        private ColumnHeader chNr;
        private ZephirListView lvArbeitskraft;
        private ZephirListView lvArbeitskraftGruppe;
        /// <summary>
        /// When true, AbfrageBeginnen adds the number-range conditions taken from tbNummerVon and
        /// tbNummerBis.
        /// </summary>
        private bool extended = true;
        public FocusableGroupBox gbArbeitskraft;
        private ColumnHeader chAMatchCode;
        private ColumnHeader chABezeichnung;
        public FocusableGroupBox gbArbeitskraftGruppe;
        private ColumnHeader chTMatchCode;
        private ColumnHeader chTBezeichnung;
        private ColumnHeader chKostenTS;
        private ZephirLabel lbDatensätze;
        private ZephirLabel zephirLabel1;
        private ColumnHeader chANr;
        /// <summary>
        /// The list that last received focus. It starts as the group list and is what
        /// ActiveListView returns.
        /// </summary>
        ZephirListView lvActive;
		
		/// <summary>
		/// Initialisert einen neuen Suchpanelbereich
		/// </summary>
		public ArbeitskraftGruppenSuchpanel()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
            cobSuchArt.Items.Add(AlleFelder);
            cobSuchArt.Items.Add(MatchCode);
            cobSuchArt.Items.Add(Bezeichnung);
            cobSuchArt.Items.Add(Nummer);
            // Selecting the first entry raises SelectedIndexChanged, whose handler only queries
            // when user is non-null; user is assigned further down.
            cobSuchArt.SelectedIndex = 0;
            
            lvActive = lvArbeitskraftGruppe;
            // Declares the three group columns as alphanumeric for the list view.
            this.lvArbeitskraftGruppe.SetColumnTypes(new ZephirColumnTypes[]{
			ZephirColumnTypes.Alphanumerisch,
			ZephirColumnTypes.Alphanumerisch,
			ZephirColumnTypes.Alphanumerisch});
            // Assigned after the combo setup. Once user is non-null, text and selection changes
            // start searches.
            user = User.Current;
		}

        /// <summary>
        /// Presets the search text, with null treated as empty. The resulting TextChanged reruns
        /// the search when the text actually changes and user is set.
        /// </summary>
        public void VorauswahlSetzen(string nummer)
        {
            if(nummer != null)
                this.tbSuche.Text = nummer;
            else
                this.tbSuche.Text = "";
        }

        /// <summary>
        /// Die Listview der Suchergebnisse
        /// </summary>
        public ZephirListView ArbeitskraftGruppenListView
        {
            get { return lvArbeitskraftGruppe; }
        }

        /// <summary>
        /// Die Listview der Suchergebnisse
        /// </summary>
        public ZephirListView ArbeitskraftListView
        {
            get { return lvArbeitskraft; }
        }

        public FocusableGroupBox ArbeitskraftGruppeGroupBox
        {
            get { return gbArbeitskraftGruppe; }
        }
        /// <summary>
        /// gbox
        /// </summary>
        public FocusableGroupBox ArbeitskraftGroupBox
        {
            get { return gbArbeitskraft; }
        }

		/// <summary>
		/// Every keystroke starts a new database query with the current text and search field.
		/// </summary>
		private void tbSuche_TextChanged(object sender, EventArgs e)
		{
            if (user != null)
            {
                AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
            }
		}

        private void cobSuchArt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (user != null)
            {
                AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
            }
        }
        

        /// <summary>
        /// Puts the keyboard focus into the search box and selects it.
        /// </summary>
        public override void SuchfeldFokussieren()
        {
            this.tbSuche.Focus();
            this.tbSuche.Select();
        }
        
        public override ZephirListView ActiveListView
        {
            get
            {
                return lvActive;
            }
        }
        
        

        /// <summary>
        /// Replaces the worker list with the workers whose TeamID equals id. Each row's Tag holds
        /// the ArbeitskraftID, and the last column shows fpLohnkosten formatted by
        /// Format.NKSMinAnzeige.
        /// </summary>
        public void Fill_ListView_Personal(int id)
        {
            // The LEFT JOIN keeps workers without a matching resource header in the result.
            string sqlString = @"SELECT a.fpLohnkosten,a.ArbeitskraftID,h.aMatchcode,h.aBezeichnung,h.aNummer FROM arbeitskraft a LEFT JOIN ressourcenheader h ON h.RessourcenHeaderID=a.RessourcenHeaderID " +
                                   " WHERE a.TeamID=" + id;

            //Listview Personal
            this.lvArbeitskraft.Items.Clear();
            using (IDataReaderEx drAbfrage2 = dbConn.getResultReaderEx(sqlString))
            {
                while (drAbfrage2.Read())
                {
                    // An array sized to the column count creates one subitem per column, so values
                    // are written by each header's Index, which stays fixed when the user reorders
                    // columns.
                    ListViewItem lvItem = new ListViewItem(new string[lvArbeitskraft.Columns.Count]);
                    lvItem.SubItems[chAMatchCode.Index].Text = drAbfrage2.GetString("aMatchCode");
                    lvItem.SubItems[chANr.Index].Text = drAbfrage2.GetString("aNummer");
                    lvItem.SubItems[chABezeichnung.Index].Text = drAbfrage2.GetString("aBezeichnung");
                    lvItem.SubItems[chKostenTS.Index].Text = Format.NKSMinAnzeige(drAbfrage2.GetDecimal("fpLohnkosten"));
                    lvItem.Tag = drAbfrage2.GetInt32("ArbeitskraftID");
                    this.lvArbeitskraft.Items.Add(lvItem);
                }
            }
            
        }

        
                
                
        /// <summary>
        /// Builds and runs the group search: a base SELECT, then the field conditions in query,
        /// then optional range limits. Afterwards the list is refilled, sorted and the hit count
        /// updated. It does nothing when there is no database connection.
        /// </summary>
        public void AbfrageBeginnen(string search,string Art)
        {
            if (dbConn == null)
                return;
            
            // Restricts the rows to resource headers of the worker-group type. The trailing AND
            // expects the conditions collected in query to follow directly.
            string sqlString =
                @"SELECT a.ArbeitskraftGruppenID,h.aNummer,h.aBezeichnung,h.aMatchCode,h.eStatus FROM arbeitskraftgruppe a LEFT JOIN ressourcenheader h ON h.RessourcenHeaderID=a.RessourcenHeaderID " +
                                            " WHERE h.TypID=" + (int)StrukturTyp.Arbeitskraftgruppe+" AND ";
                                            
                                            // Reset here so that conditions from the previous
                                            // search do not carry over into this one.
                                            query = "";

            // For example, "Alle Felder" passes all three header columns to
            // SucheToolkit.GetSuchString, while the other three options pass only their own
            // column.
            if (Art == AlleFelder)
            {
                query += SucheToolkit.GetSuchString(new string[] { 
                "h.aNummer",
                "h.aBezeichnung",
                "h.aMatchCode" },
                search);
            }
            else if (Art == Bezeichnung)
            {
                query += SucheToolkit.GetSuchString(new string[] { 
                "h.aBezeichnung" },
                search);
            }
            else if (Art == MatchCode)
            {
                query += SucheToolkit.GetSuchString(new string[] { 
                "h.aMatchCode" },
                search);
            }
            else if (Art == Nummer)
            {
                query += SucheToolkit.GetSuchString(new string[] { 
                "h.aNummer" },
                search);
            }

            
            // Must run after query has been built above, because it appends to it.
            if (extended)
                ErweiterungAbfragen();

            
            this.lvArbeitskraftGruppe.Items.Clear();
            
            using (IDataReaderEx drAbfrage1 = dbConn.getResultReaderEx(sqlString + query))
            {
                while (drAbfrage1.Read())
                {
                    ListViewItem lvItem = new ListViewItem(new string[lvArbeitskraftGruppe.Columns.Count]);
                    lvItem.SubItems[chNr.Index].Text = drAbfrage1.GetString("aNummer");
                    lvItem.SubItems[chTMatchCode.Index].Text = drAbfrage1.GetString("aMatchCode");
                    lvItem.SubItems[chTBezeichnung.Index].Text = drAbfrage1.GetString("aBezeichnung");
                    lvItem.Tag = drAbfrage1.GetInt32("ArbeitskraftgruppenID");
                    // Items are added with AddOptimiert and only made visible by
                    // ShowAddedListViewItems after the loop.
                    this.lvArbeitskraftGruppe.Items.AddOptimiert(lvItem);
                }
                this.lvArbeitskraftGruppe.Items.ShowAddedListViewItems();
                this.lvArbeitskraftGruppe.SortBy();
                // Shows how many groups the query returned.
                this.lbDatensätze.Text = lvArbeitskraftGruppe.Items.Count.ToString();
            }

        }

        /// <summary>
        /// Appends range limits on aNummer to query, doubling any single quote in the typed text.
        /// Example: von "A'1" and bis "B" add " and h.aNummer &gt;= 'A''1' and h.aNummer &lt;=
        /// 'B'"; an empty box adds nothing. Calling it twice without AbfrageBeginnen's reset would
        /// append the same limits again.
        /// </summary>
        public void ErweiterungAbfragen()
        {

            if (extended)
            {
                
                if (this.tbNummerVon.Text != "")
                    query = query + " and h.aNummer >= '" + this.tbNummerVon.Text.Replace("'", "''") + "'";

                if (this.tbNummerBis.Text != "")
                    query = query + " and h.aNummer <= '" + this.tbNummerBis.Text.Replace("'", "''") + "'";

            }
        }

        /// <summary>
        /// Runs the search with the panel's current search text and field choice.
        /// </summary>
        public override void SucheBeginnen()
        {
            this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
        }
        
        private void buErweitern_Click(object sender, EventArgs e)
        {
            Erweitern();
        }

        public override void Erweitern()
        {
            
        }

        /// <summary>
        /// A change to either range bound reruns the complete search through SucheBeginnen.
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
        /// Entering either list makes it the one ActiveListView returns.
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
		/// Die verwendeten Ressourven bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only on explicit disposal are the designer components, including imageList1,
			// released; the base class is disposed in either case.
			if (disposing)
			{
                if (components != null)
                {
                    components.Dispose();
                }
            }
			base.Dispose(disposing);
		}

        #region "Vom Designer erzeugt"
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
            this.gbSuche.Controls.Add(this.cobSuchArt);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(782, 88);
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
            this.cobGruppeVon.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.cobGruppeVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobGruppeVon.Location = new System.Drawing.Point(488, 56);
            this.cobGruppeVon.Name = "cobGruppeVon";
            this.cobGruppeVon.SelectedID = 0;
            this.cobGruppeVon.Size = new System.Drawing.Size(112, 23);
            this.cobGruppeVon.TabIndex = 3;
            this.cobGruppeVon.Visible = false;
            // 
            // cobGruppeBis
            // 
            this.cobGruppeBis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.cobGruppeBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobGruppeBis.Location = new System.Drawing.Point(664, 56);
            this.cobGruppeBis.Name = "cobGruppeBis";
            this.cobGruppeBis.SelectedID = 0;
            this.cobGruppeBis.Size = new System.Drawing.Size(112, 23);
            this.cobGruppeBis.TabIndex = 10;
            this.cobGruppeBis.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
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
            this.tbNummerBis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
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
            this.tbNummerVon.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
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
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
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
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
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
            this.labelTyp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.labelTyp.Location = new System.Drawing.Point(408, 60);
            this.labelTyp.Name = "labelTyp";
            this.labelTyp.Size = new System.Drawing.Size(73, 15);
            this.labelTyp.TabIndex = 4;
            this.labelTyp.Text = "Gruppe von ";
            this.labelTyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTyp.Visible = false;
            // 
            // cobSuchArt
            // 
            this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchArt.Location = new System.Drawing.Point(274, 24);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.SelectedID = 0;
            this.cobSuchArt.Size = new System.Drawing.Size(105, 23);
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
            this.zephirSplitter1.Location = new System.Drawing.Point(0, 369);
            this.zephirSplitter1.MinExtra = 50;
            this.zephirSplitter1.MinSize = 50;
            this.zephirSplitter1.Name = "zephirSplitter1";
            this.zephirSplitter1.Size = new System.Drawing.Size(782, 15);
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
            this.gbArbeitskraft.Size = new System.Drawing.Size(782, 224);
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
            this.lvArbeitskraft.Size = new System.Drawing.Size(776, 204);
            this.lvArbeitskraft.SpalteAnpassen = true;
            this.lvArbeitskraft.SpaltenGeschützt = new int[4];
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
            this.chAMatchCode.Width = 100;
            // 
            // chABezeichnung
            // 
            this.chABezeichnung.Text = "Name";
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
            this.gbArbeitskraftGruppe.Size = new System.Drawing.Size(782, 520);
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
            this.chTBezeichnung});
            this.lvArbeitskraftGruppe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvArbeitskraftGruppe.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvArbeitskraftGruppe.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvArbeitskraftGruppe.FullRowSelect = true;
            this.lvArbeitskraftGruppe.GridLines = true;
            this.lvArbeitskraftGruppe.HideSelection = false;
            this.lvArbeitskraftGruppe.Location = new System.Drawing.Point(3, 17);
            this.lvArbeitskraftGruppe.Name = "lvArbeitskraftGruppe";
            this.lvArbeitskraftGruppe.Protected = false;
            this.lvArbeitskraftGruppe.Size = new System.Drawing.Size(776, 500);
            this.lvArbeitskraftGruppe.SpalteAnpassen = true;
            this.lvArbeitskraftGruppe.SpaltenGeschützt = new int[4];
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
            // ArbeitskraftGruppenSuchpanel
            // 
            this.Controls.Add(this.zephirSplitter1);
            this.Controls.Add(this.gbArbeitskraft);
            this.Controls.Add(this.gbArbeitskraftGruppe);
            this.Controls.Add(this.gbSuche);
            this.MinimumSize = new System.Drawing.Size(383, 608);
            this.Name = "ArbeitskraftGruppenSuchpanel";
            this.Size = new System.Drawing.Size(782, 608);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.gbArbeitskraft.ResumeLayout(false);
            this.gbArbeitskraftGruppe.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

    }
}
