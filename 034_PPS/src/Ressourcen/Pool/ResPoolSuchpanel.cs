/*
 * Provides a search panel that finds resource pools of one pool type by a search term and a search
 * mode, and shows the matches in an upper pool list above a lower details list. Typing in the
 * search box is passed to OnBenutzereingabe, while SucheBeginnen and a change of search mode call
 * AbfrageBeginnen directly, but only when a user is set. AbfrageBeginnen builds the SQL from a
 * fixed join, a condition from SucheToolkit and, in extended mode, the number range added by
 * ErweiterungAbfragen through the shared query field. Each found pool becomes a row tagged with
 * its PoolID, and lvActiv tracks which of the two lists last received focus.
 */
#pragma warning disable 1591

namespace PPS.Ressourcen.Pool
{
using WindowsControlLibrary;
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Data;
    using DatabaseLibrary;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.BaseControls.ListViewControl;
    using WindowsControlLibrary.Misc;
    using PPS.Ressourcen.Maschinen;
    
    /// <summary>
    /// Suchpanel für Ressourcen-Pools.
    /// </summary>
    public class ResPoolSuchpanel : SuchPanel
    {
        //diese Variablen dienen zum Scrollen im Listview
        const int ITEMHEIGHT = 19;
        /// <summary>
        /// These pixel sizes let lvDetails_MouseMove turn a mouse Y position into a row index, so
        /// they must match the list's real header and row heights or the tooltip goes to the wrong
        /// row.
        /// </summary>
        const int HEADERHEIGHT = 21;       

        /// <summary>
        /// Holds the WHERE tail of the current search; AbfrageBeginnen resets it on every run and
        /// ErweiterungAbfragen appends to it, so the range must be added after the search condition
        /// is built.
        /// </summary>
        public string query;

        /// <summary>
        /// Die Control-Variablen
        /// </summary>
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvActiv;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbSuche;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchArt;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
        private System.Windows.Forms.ImageList imageList1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummerBis;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummerVon;
        private ColumnHeader chNr;
        private WindowsControlLibrary.FocusableGroupBox gbArbeitskraftGruppe;
        /// <summary>
        /// Backing value for PoolTyp; its integer value filters pool.eTyp in the query.
        /// </summary>
        private PoolTyp pt;
        private ColumnHeader chTMatchCode;
        private ColumnHeader chTBezeichnung;
        /// <summary>
        /// These translated labels fill the search-mode combo and are also compared with
        /// cobSuchArt.Text in AbfrageBeginnen, so the combo entries and the comparisons must use
        /// the same strings.
        /// </summary>
        private static string AlleFelder     = WindowsControlLibrary.Globalization.Sprachtools.Translate("Alle Felder");
        private static string Bezeichnung    = WindowsControlLibrary.Globalization.Sprachtools.Translate("Bezeichnung");
        private static string MatchCode      = WindowsControlLibrary.Globalization.Sprachtools.Translate("MatchCode");
        private ZephirListView lvPoolstamm;
        private ZephirLabel label3;
        private ZephirSplitter zephirSplitter1;
        private FocusableGroupBox gbDetails;
        private ZephirListView lvDetails;
        private ColumnHeader chDNr;
        private ColumnHeader chDMatchCode;
        private ColumnHeader chDBezeichnung;
        private ColumnHeader chDKostenTS;
        private ColumnHeader chDKostenTA;
        private ColumnHeader chDStatus;
        private ColumnHeader chDAktSchicht;
        private static string Nummer = WindowsControlLibrary.Globalization.Sprachtools.Translate("Nummer");
        private ZephirLabel lbDSCount;

        /// <summary>
        /// parameterless constructor - needed for the designer.
        /// </summary>
        public ResPoolSuchpanel()
        {
            // Must run first, because every following line uses controls it creates.
            InitializeComponent();
            
            // Starts with the pool list so ActiveListView returns a list before either list has
            // received focus.
            lvActiv = lvPoolstamm;
            lvDetails.ShowItemToolTips = true;
            cobSuchArt.Items.Add(AlleFelder);
            cobSuchArt.Items.Add(MatchCode);
            cobSuchArt.Items.Add(Bezeichnung);
            cobSuchArt.Items.Add(Nummer);
            // Selecting "Alle Felder" raises SelectedIndexChanged, whose handler queries only if
            // user is already non-null; user is assigned only in the constructor's last line.
            cobSuchArt.SelectedIndex = 0;
            
            // One string type for each of the pool list's three columns: number, match code and
            // description.
            ZephirColumnTypes[] ct = {ZephirColumnTypes.LVT_String, ZephirColumnTypes.LVT_String, ZephirColumnTypes.LVT_String};
            lvPoolstamm.SetColumnTypes(ct);
            user                    = WindowsControlLibrary.Benutzerverwaltung.User.Current;
        }
        
        /// <summary>
        /// Der Pool-Typ (Lohn- oder Maschinen-Pool)
        /// </summary>
        public PoolTyp PoolTyp
        {
            get { return pt; }
            set
            {
                pt = value;
                // Any value other than LohnPool gives the details group the caption "Maschinen".
                gbDetails.Text = pt == PoolTyp.LohnPool ? Sprachtools.Translate("Mitarbeiter") : Sprachtools.Translate("Maschinen");;
            }
        }

        /// <summary>
        /// Gibt die gewählte Ressource zurück
        /// </summary>
        public IRessourcenInterface GewählteRessource
        {
            get
            {
                // Returns the Tag of the first selected details row, so rows put into lvDetails
                // must carry an IRessourcenInterface as their Tag; with no selection the result is
                // null.
                if (lvDetails.SelectedItems.Count > 0)
                {
                    return (IRessourcenInterface)lvDetails.SelectedItems[0].Tag;
                }
                else return null;
            }
        }
        
        public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView PoolStammListView
        {
            get
            {
                return lvPoolstamm;
            }
        }

        public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView DetailListview
        {
            get
            {
                return lvDetails;
            }
        }

        public WindowsControlLibrary.FocusableGroupBox DetailGroupbox
        {
            get
            {
                return gbDetails;
            }
        }

        public WindowsControlLibrary.FocusableGroupBox PoolGroupbox
        {
            get
            {
                return gbArbeitskraftGruppe;
            }
        }

        /// <summary>
        /// Set by the Enter handlers of the two lists, so it names the list that last got focus.
        /// </summary>
        public override ZephirListView ActiveListView
        {
            get
            {
                return lvActiv;
            }
        }

        public void VorauswahlSetzen(string nummer)
        {
            // Null is shown as an empty search box; setting Text raises TextChanged, which
            // forwards the change to OnBenutzereingabe.
            if (nummer != null)
                tbSuche.Text = nummer;
            else 
                tbSuche.Text = "";
        }

        private void tbSuche_TextChanged(object sender, System.EventArgs e)
        {
            OnBenutzereingabe(sender, e);
        }

        public override void SucheBeginnen()
        {
            //wenn der Benutzer nicht angemeldet ist keine Suche ausführen
            if (user != null)
                AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text, pt);
        }

        private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //wenn der Benutzer nicht angemeldet ist keine Suche ausführen
            if (user != null)
                AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text, pt);
        }

        public override void SuchfeldFokussieren()
        {
            tbSuche.Focus();
            tbSuche.Select();
        }

        /// <summary>
        /// Startet die Abfrage und füllt die Liste
        /// </summary>
        /// <param name="search">Elemente </param>
        /// <param name="Art">Art der Suche</param>
        /// <param name="pt">Art des Pools (Maschine, Person (Lohn-Pool))</param>
        public void AbfrageBeginnen(string search, string Art, PoolTyp pt)
        {
            // Counts the rows read so the count label matches the rows added.
            int i = 0;
            // Both lists are emptied before the connection check, so they are also empty when no
            // database is available.
            lvDetails.Items.Clear();
            lvPoolstamm.Items.Clear();
            if(dbConn == null)
                return; // Im Designer ist noch keine Datenbank verfügbar

            string derSelect;
            // Joins pools to their resource headers and keeps only pools of type pt; for a type
            // whose integer value is 1 the text ends "AND pool.eTyp = 1 AND ", so a condition must
            // follow.
            derSelect =
                "SELECT res.*,pool.* FROM PoolRessourcen pool join REssourcenHeader res " + 
                    "WHERE pool.RessourcenHeaderID = res.RessourcenHeaderID " +
                    "AND pool.eTyp = " + ((int)pt).ToString() + " AND ";
            query = "";

            // The mode is chosen by comparing the combo text with the translated labels; "Alle
            // Felder" searches match code, description and number together.
            if (Art == AlleFelder)
            {
                query += SucheToolkit.GetSuchString(new string[] { "res.aMatchCode", "res.aBezeichnung", "res.aNummer" }, search);
            }
            else 
                if (Art == Bezeichnung)
            {
                query += SucheToolkit.GetSuchString(new string[] { "res.aBezeichnung" }, search);
            }
            else 
                if( Art == MatchCode )
            {
                query += SucheToolkit.GetSuchString(new string[] { "res.aMatchCode" }, search);
            }
            else
                if (Art == Nummer)
            {
                query += SucheToolkit.GetSuchString(new string[] { "res.aNummer" }, search);
            }
            // In extended mode the number range conditions are appended after the search
            // condition.
            if (Extended)
                ErweiterungAbfragen();
                
            using (IDataReaderEx odrAE = dbConn.getResultReaderEx(derSelect + query))
            {
                while (odrAE.Read())
                {
                    i++;
                    // One empty string per column creates every subitem up front, so each field
                    // can be written by its header's Index instead of a fixed position.
                    var Item = new ListViewItem(new string[lvPoolstamm.Columns.Count]);
                    Item.SubItems[chNr.Index].Text = odrAE.GetString("aNummer");
                    Item.SubItems[chTMatchCode.Index].Text = odrAE.GetString("aMatchCode");
                    Item.SubItems[chTBezeichnung.Index].Text = odrAE.GetString("aBezeichnung");
                    // The PoolID tag is what UpdateListView later uses to find this row.
                    Item.Tag = odrAE.GetInt32("PoolID");

                    lvPoolstamm.Items.Add(Item);
                    
                }
            }
            // Sorting runs once after all rows are added.
            lvPoolstamm.SortBy();
            // Shows how many rows the reader returned.
            lbDSCount.Text = i.ToString();
        }

        /// <summary>
        /// Fügt an die Suchabfage die aus den Komponenten der erweiterten Suche gewonnenen Bedingungen 
        /// </summary>
        public void ErweiterungAbfragen()
        {
            if (Extended)
            {
                if (tbNummerVon.Text != "")
                    query += " and res.aNummer >= '" + tbNummerVon.Text.Replace("'", "''") + "'";

                if (tbNummerBis.Text != "")
                    query += " and res.aNummer <= '" + tbNummerBis.Text.Replace("'", "''") + "'";
            }
        }

        private void buErweitern_Click(object sender, System.EventArgs e)
        {
            Erweitern();
        }

        public override void Erweitern()
        {

        }

        /// <summary>
        /// Rewrites the pool-list row whose Tag matches pb.ID with the pool's current number,
        /// description and match code; a null pool or a missing row changes nothing, and the
        /// details list is not touched.
        /// </summary>
        public void UpdateListView(PoolBase pb)
        {
            if (pb != null)
            {
                ListViewItem lvi = lvPoolstamm.FindByTag(pb.ID);
                if (lvi != null)
                {
                    lvi.SubItems[chNr.Index].Text = pb.Nummer.ToString();
                    lvi.SubItems[chTBezeichnung.Index].Text = pb.Bezeichnung.ToString();
                    lvi.SubItems[chTMatchCode.Index].Text = pb.MatchCode.ToString();
                    lvi.Tag = pb.ID;
                }
            }
        }

        private void tbNummerVon_TextChanged(object sender, EventArgs e)
        {
            // Each change to a range box starts a new search at once, unlike the main search box,
            // which goes through OnBenutzereingabe.
            SucheBeginnen();
        }

        private void tbNummerBis_TextChanged(object sender, EventArgs e)
        {
            SucheBeginnen();
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResPoolSuchpanel));
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.lbDSCount = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbNummerBis = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbNummerVon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.gbArbeitskraftGruppe = new WindowsControlLibrary.FocusableGroupBox();
            this.lvPoolstamm = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNr = new System.Windows.Forms.ColumnHeader();
            this.chTMatchCode = new System.Windows.Forms.ColumnHeader();
            this.chTBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gbDetails = new WindowsControlLibrary.FocusableGroupBox();
            this.lvDetails = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chDNr = new System.Windows.Forms.ColumnHeader();
            this.chDMatchCode = new System.Windows.Forms.ColumnHeader();
            this.chDBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chDKostenTS = new System.Windows.Forms.ColumnHeader();
            this.chDKostenTA = new System.Windows.Forms.ColumnHeader();
            this.chDStatus = new System.Windows.Forms.ColumnHeader();
            this.chDAktSchicht = new System.Windows.Forms.ColumnHeader();
            this.gbSuche.SuspendLayout();
            this.gbArbeitskraftGruppe.SuspendLayout();
            this.gbDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.lbDSCount);
            this.gbSuche.Controls.Add(this.label3);
            this.gbSuche.Controls.Add(this.tbNummerBis);
            this.gbSuche.Controls.Add(this.tbNummerVon);
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.cobSuchArt);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(791, 88);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // lbDSCount
            // 
            this.lbDSCount.Location = new System.Drawing.Point(160, 56);
            this.lbDSCount.Name = "lbDSCount";
            this.lbDSCount.Size = new System.Drawing.Size(100, 23);
            this.lbDSCount.TabIndex = 10;
            this.lbDSCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(136, 21);
            this.label3.TabIndex = 9;
            this.label3.Text = "Gefundene Datensätze:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNummerBis
            // 
            this.tbNummerBis.BackColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(192)), ((byte)(192)));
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
            this.tbNummerVon.BackColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(192)), ((byte)(192)));
            this.tbNummerVon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummerVon.Location = new System.Drawing.Point(472, 24);
            this.tbNummerVon.Name = "tbNummerVon";
            this.tbNummerVon.Size = new System.Drawing.Size(112, 21);
            this.tbNummerVon.TabIndex = 7;
            this.tbNummerVon.Visible = false;
            this.tbNummerVon.TextChanged += new System.EventHandler(this.tbNummerVon_TextChanged);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(192)), ((byte)(192)));
            this.label2.Location = new System.Drawing.Point(608, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 21);
            this.label2.TabIndex = 6;
            this.label2.Text = "Nr. bis:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label2.Visible = false;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(192)), ((byte)(192)));
            this.label1.Location = new System.Drawing.Point(408, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 24);
            this.label1.TabIndex = 5;
            this.label1.Text = "Nr. von:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Visible = false;
            // 
            // cobSuchArt
            // 
            this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchArt.Location = new System.Drawing.Point(280, 24);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.SelectedID = 0;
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
            this.laSuche.Location = new System.Drawing.Point(8, 24);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(80, 24);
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
            this.imageList1.Images.SetKeyName(2, "Green.bmp");
            this.imageList1.Images.SetKeyName(3, "Red.bmp");
            this.imageList1.Images.SetKeyName(4, "Yellow.bmp");
            // 
            // gbArbeitskraftGruppe
            // 
            this.gbArbeitskraftGruppe.Controls.Add(this.lvPoolstamm);
            this.gbArbeitskraftGruppe.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbArbeitskraftGruppe.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbArbeitskraftGruppe.ForeColor = System.Drawing.Color.Black;
            this.gbArbeitskraftGruppe.Location = new System.Drawing.Point(0, 88);
            this.gbArbeitskraftGruppe.Name = "gbArbeitskraftGruppe";
            this.gbArbeitskraftGruppe.Size = new System.Drawing.Size(791, 272);
            this.gbArbeitskraftGruppe.TabIndex = 10;
            this.gbArbeitskraftGruppe.TabStop = false;
            this.gbArbeitskraftGruppe.Text = "Pool";
            // 
            // lvPoolstamm
            // 
            this.lvPoolstamm.AllowColumnReorder = true;
            this.lvPoolstamm.BackColor = System.Drawing.SystemColors.Window;
            this.lvPoolstamm.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chTMatchCode,
            this.chTBezeichnung});
            this.lvPoolstamm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPoolstamm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvPoolstamm.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPoolstamm.FullRowSelect = true;
            this.lvPoolstamm.GridLines = true;
            this.lvPoolstamm.HideSelection = false;
            this.lvPoolstamm.Location = new System.Drawing.Point(3, 17);
            this.lvPoolstamm.Name = "lvPoolstamm";
            this.lvPoolstamm.Protected = false;
            this.lvPoolstamm.Size = new System.Drawing.Size(785, 252);
            this.lvPoolstamm.SpalteAnpassen = true;
            this.lvPoolstamm.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0};
            this.lvPoolstamm.TabIndex = 2;
            this.lvPoolstamm.UseCompatibleStateImageBehavior = false;
            this.lvPoolstamm.View = System.Windows.Forms.View.Details;
            this.lvPoolstamm.Enter += new System.EventHandler(this.lvPoolstamm_Enter);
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
            // zephirSplitter1
            // 
            this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.zephirSplitter1.Location = new System.Drawing.Point(0, 360);
            this.zephirSplitter1.MinExtra = 50;
            this.zephirSplitter1.MinSize = 50;
            this.zephirSplitter1.Name = "zephirSplitter1";
            this.zephirSplitter1.Size = new System.Drawing.Size(791, 15);
            this.zephirSplitter1.TabIndex = 11;
            this.zephirSplitter1.TabStop = false;
            // 
            // gbDetails
            // 
            this.gbDetails.Controls.Add(this.lvDetails);
            this.gbDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbDetails.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbDetails.ForeColor = System.Drawing.Color.Black;
            this.gbDetails.Location = new System.Drawing.Point(0, 375);
            this.gbDetails.Name = "gbDetails";
            this.gbDetails.Size = new System.Drawing.Size(791, 233);
            this.gbDetails.TabIndex = 12;
            this.gbDetails.TabStop = false;
            this.gbDetails.Text = "Arbeitskraft";
            // 
            // lvDetails
            // 
            this.lvDetails.AllowColumnReorder = true;
            this.lvDetails.BackColor = System.Drawing.Color.Beige;
            this.lvDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDNr,
            this.chDMatchCode,
            this.chDBezeichnung,
            this.chDKostenTS,
            this.chDKostenTA,
            this.chDStatus,
            this.chDAktSchicht});
            this.lvDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvDetails.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lvDetails.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvDetails.FullRowSelect = true;
            this.lvDetails.GridLines = true;
            this.lvDetails.HideSelection = false;
            this.lvDetails.Location = new System.Drawing.Point(3, 17);
            this.lvDetails.Name = "lvDetails";
            this.lvDetails.Protected = true;
            this.lvDetails.Size = new System.Drawing.Size(785, 213);
            this.lvDetails.SmallImageList = this.imageList1;
            this.lvDetails.SpalteAnpassen = true;
            this.lvDetails.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0,
        0,
        0};
            this.lvDetails.TabIndex = 3;
            this.lvDetails.UseCompatibleStateImageBehavior = false;
            this.lvDetails.View = System.Windows.Forms.View.Details;
            this.lvDetails.Enter += new System.EventHandler(this.lvDetails_Enter);
            this.lvDetails.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvDetails_MouseMove);
            // 
            // chDNr
            // 
            this.chDNr.Text = "Nr.";
            this.chDNr.Width = 40;
            // 
            // chDMatchCode
            // 
            this.chDMatchCode.Text = "Matchcode";
            this.chDMatchCode.Width = 100;
            // 
            // chDBezeichnung
            // 
            this.chDBezeichnung.Text = "Bezeichnung";
            this.chDBezeichnung.Width = 130;
            // 
            // chDKostenTS
            // 
            this.chDKostenTS.Text = "Kosten TP /min";
            this.chDKostenTS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chDKostenTS.Width = 98;
            // 
            // chDKostenTA
            // 
            this.chDKostenTA.Text = "Kosten TS";
            this.chDKostenTA.Width = 78;
            // 
            // chDStatus
            // 
            this.chDStatus.Text = "Status";
            // 
            // chDAktSchicht
            // 
            this.chDAktSchicht.Text = "Schicht";
            this.chDAktSchicht.Width = 100;
            // 
            // ResPoolSuchpanel
            // 
            this.Controls.Add(this.gbDetails);
            this.Controls.Add(this.zephirSplitter1);
            this.Controls.Add(this.gbArbeitskraftGruppe);
            this.Controls.Add(this.gbSuche);
            this.MinimumSize = new System.Drawing.Size(380, 595);
            this.Name = "ResPoolSuchpanel";
            this.Size = new System.Drawing.Size(791, 608);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.gbArbeitskraftGruppe.ResumeLayout(false);
            this.gbDetails.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion

        private void lvDetails_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Adds the scroll offset to the visible row under the cursor; for example, with offset
            // 0 and e.Y = 60, (60 - 21) / 19 = 2 in integer division, so the third row is chosen.
            int rowIndex            = lvDetails.ScrollBarOffsetY() + 
                ((e.Y - HEADERHEIGHT) / ITEMHEIGHT);

            ListViewItem lvi;

            // Both bounds are checked here; rows outside the list are skipped.
            if (rowIndex >= 0 && rowIndex < lvDetails.Items.Count)
            {
                lvi = lvDetails.Items[rowIndex];

                //sind Daten vorhanden?
                if (lvi.Tag != null) 
                {
                    // A tooltip is set only for machine rows that are shut down; other rows keep
                    // their tooltip text unchanged.
                    if (lvi.Tag is Maschine)
                    {
                        if (((Maschine)lvi.Tag).MaschineStillgelegt)
                            lvi.ToolTipText = Sprachtools.Translate("Maschine wurde stillgelegt");
                    }
                }
            	
            }
        }

        private void lvPoolstamm_Enter(object sender, EventArgs e)
        {
            // Makes ActiveListView report the pool list after it gains focus.
            lvActiv = lvPoolstamm;
        }

        private void lvDetails_Enter(object sender, EventArgs e)
        {
            // Makes ActiveListView report the details list after it gains focus.
            lvActiv = lvDetails;
        }
    }
}
