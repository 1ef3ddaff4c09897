/*
 * Searches customer catalog articles: the user types search terms, picks a search field and can
 * pick a customer, and SucheBeginnen builds a SQL query over kundenartikelstamm joined to kunden,
 * varianten and basisartikel. The query goes to the virtual list view, which asks for each row's
 * contents through vlv_QueryItem. Changes to the text, the field or the customer all go through
 * the inherited SucheBeginnenBeiAutoSuche. No search runs until dbConn is set and IsLoading has
 * been cleared by a caller. UpdateListViewItem refreshes one row from a Kundenkatalog object,
 * using the same columns and Tag as the query rows.
 */
namespace KundenkatalogModul
{
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
    using DatabaseLibrary;
    using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
    using KundenModul;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using WindowsControlLibrary;
    using WindowsControlLibrary.SpecialControls;
    using WindowsControlLibrary.Base;

    public class KundenkatalogSuchPanel : SuchPanel
    {
        private IContainer components;
        private Button buErwSuchEinst;
        private Button buErweitern;
        private ColumnHeader chArtikelNr;
        private ColumnHeader chBezeichnung1;
        private ColumnHeader chBezeichnung2;
        private ColumnHeader chKundenBez;
        private ColumnHeader chKundenNr;
        private ColumnHeader chNummer;
        private ColumnHeader chStammartikelBezeichnung1;
        private ColumnHeader chStammartikelBezeichnung2;
        public ZephirComboBox cobSuchFelder;
        public GroupBox grpKatalogartikel;
        public GroupBox grpSuche;
        /// <summary>
        /// Starts true, so SucheBeginnen does nothing until a caller sets it to false; this class
        /// never changes it itself.
        /// </summary>
        public bool IsLoading = true;
        private ZephirLabel lbKunde;
        private ZephirLabel lbSuchbegriffe;
        protected SuchergebnisLabel tbSearchResult;
        private ZephirTextBox tbSuchText;
        public KundenPicker ucKunde;
        public ZephirVirtualListView vlv;

        public KundenkatalogSuchPanel()
        {
            this.InitializeComponent();
            // Search fields and row filling are only set up when a user is logged in. With no
            // current user the combo box stays empty and QueryItem has no handler, so the list
            // view gets no row contents.
            if (Benutzerverwaltung.User.Current != null)
            {
                this.cobSuchFelder.Items.AddRange(KundenkatalogSuchfeld.GetValues());
                this.vlv.QueryItem += new QueryItemHandler(this.vlv_QueryItem);
            }
        }

        /// <summary>
        /// Copies both flags into the dialog and back after it closes. The dialog result is not
        /// checked, so the values are copied back whichever way the dialog was closed.
        /// </summary>
        private void buErwSuchEinst_Click(object sender, EventArgs e)
        {
            using (FormErweiterteEinstellungenDialog dialog = new FormErweiterteEinstellungenDialog())
            {
                dialog.SucheBeimStart = this.sucheBeimStart;
                dialog.AutomatischeSuche = this.automatischeSuche;
                dialog.ShowDialog((base.Parent != null) ? base.Parent : null);
                this.sucheBeimStart = dialog.SucheBeimStart;
                this.automatischeSuche = dialog.AutomatischeSuche;
            }
        }

        private void buErweitern_Click(object sender, EventArgs e)
        {
            base.OnErweitern(this.buErweitern);
        }

        /// <summary>
        /// Text changes, field changes and customer changes (ucKunde_AuswahlGeändert) all take this
        /// same path to a search.
        /// </summary>
        private void tbSuchText_TextChanged(object sender, EventArgs e)
        {
            this.SucheBeginnenBeiAutoSuche();
        }

        private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SucheBeginnenBeiAutoSuche();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Has the same effect as clicking the Erweitern button, because the button is passed to
        /// the base handler in the same way.
        /// </summary>
        public override void Erweitern()
        {
            base.OnErweitern(this.buErweitern);
        }

        /// <summary>
        /// The order in which the column headers are added to vlv sets each header's Index.
        /// vlv_QueryItem and UpdateListViewItem use those indexes to address subitems, so
        /// reordering the AddRange array changes which subitem each value lands in.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(KundenkatalogSuchPanel));
            this.grpKatalogartikel = new GroupBox();
            this.vlv = new ZephirVirtualListView();
            this.chNummer = new ColumnHeader();
            this.chBezeichnung1 = new ColumnHeader();
            this.chBezeichnung2 = new ColumnHeader();
            this.chKundenNr = new ColumnHeader();
            this.chKundenBez = new ColumnHeader();
            this.chArtikelNr = new ColumnHeader();
            this.chStammartikelBezeichnung1 = new ColumnHeader();
            this.chStammartikelBezeichnung2 = new ColumnHeader();
            this.grpSuche = new GroupBox();
            this.buErweitern = new Button();
            this.buErwSuchEinst = new Button();
            this.tbSearchResult = new SuchergebnisLabel();
            this.lbKunde = new ZephirLabel();
            this.ucKunde = new KundenPicker();
            this.cobSuchFelder = new ZephirComboBox();
            this.tbSuchText = new ZephirTextBox();
            this.lbSuchbegriffe = new ZephirLabel();
            this.grpKatalogartikel.SuspendLayout();
            this.grpSuche.SuspendLayout();
            base.SuspendLayout();

            this.grpKatalogartikel.Controls.Add(this.vlv);
            this.grpKatalogartikel.Dock = DockStyle.Fill;
            this.grpKatalogartikel.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.grpKatalogartikel.ForeColor = Color.Black;
            this.grpKatalogartikel.Location = new Point(0, 0x70);
            this.grpKatalogartikel.Name = "grpKatalogartikel";
            this.grpKatalogartikel.Size = new Size(800, 0x23d);
            this.grpKatalogartikel.TabIndex = 5;
            this.grpKatalogartikel.TabStop = false;
            this.grpKatalogartikel.Text = "Katalogartikel";
            this.vlv.AllowColumnReorder = true;
            this.vlv.BackColor = SystemColors.Window;
            this.vlv.Columns.AddRange(new ColumnHeader[] { this.chNummer, this.chBezeichnung1, this.chBezeichnung2, this.chKundenNr, this.chKundenBez, this.chArtikelNr, this.chStammartikelBezeichnung1, this.chStammartikelBezeichnung2 });
            this.vlv.Dock = DockStyle.Fill;
            this.vlv.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.vlv.ForeColor = SystemColors.ControlText;
            this.vlv.FullRowSelect = true;
            this.vlv.GridLines = true;
            this.vlv.HideSelection = false;
            this.vlv.Location = new Point(3, 0x11);
            this.vlv.Name = "vlv";
            this.vlv.Protected = false;
            this.vlv.SekundärSortierung = null;
            this.vlv.Size = new Size(0x31a, 0x229);
            this.vlv.Sorting = SortOrder.Ascending;
            this.vlv.TabIndex = 0;
            this.vlv.UseCompatibleStateImageBehavior = false;
            this.vlv.View = View.Details;

            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 100;
            this.chBezeichnung1.Text = "Bezeichnung 1";
            this.chBezeichnung1.Width = 120;
            this.chBezeichnung2.Text = "Bezeichnung 2";
            this.chBezeichnung2.Width = 100;
            this.chKundenNr.Text = "Kunden-Nr.";
            this.chKundenNr.Width = 70;
            this.chKundenBez.Text = "Kunde";
            this.chKundenBez.Width = 100;
            this.chArtikelNr.Text = "Stammart.-Nr.";
            this.chArtikelNr.Width = 0x5c;
            this.chStammartikelBezeichnung1.Text = "Art.-Bez. 1";
            this.chStammartikelBezeichnung1.Width = 120;
            this.chStammartikelBezeichnung2.Text = "Art.-Bez. 2";
            this.chStammartikelBezeichnung2.Width = 100;

            this.grpSuche.Controls.Add(this.buErweitern);
            this.grpSuche.Controls.Add(this.buErwSuchEinst);
            this.grpSuche.Controls.Add(this.tbSearchResult);
            this.grpSuche.Controls.Add(this.lbKunde);
            this.grpSuche.Controls.Add(this.ucKunde);
            this.grpSuche.Controls.Add(this.cobSuchFelder);
            this.grpSuche.Controls.Add(this.tbSuchText);
            this.grpSuche.Controls.Add(this.lbSuchbegriffe);
            this.grpSuche.Dock = DockStyle.Top;
            this.grpSuche.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.grpSuche.ForeColor = Color.Black;
            this.grpSuche.Location = new Point(0, 0);
            this.grpSuche.Name = "grpSuche";
            this.grpSuche.Size = new Size(800, 0x70);
            this.grpSuche.TabIndex = 4;
            this.grpSuche.TabStop = false;
            this.grpSuche.Text = "Suche";

            this.buErweitern.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.buErweitern.Location = new Point(0x133, 0x4c);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new Size(0x54, 0x19);
            this.buErweitern.TabIndex = 6;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.Click += new EventHandler(this.buErweitern_Click);
            this.buErwSuchEinst.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.buErwSuchEinst.Image = (Image)resources.GetObject("buErwSuchEinst.Image");
            this.buErwSuchEinst.Location = new Point(0x19b, 20);
            this.buErwSuchEinst.Name = "buErwSuchEinst";
            this.buErwSuchEinst.Size = new Size(0x21, 0x20);
            this.buErwSuchEinst.TabIndex = 20;
            this.buErwSuchEinst.Click += new EventHandler(this.buErwSuchEinst_Click);
            this.tbSearchResult.Location = new Point(7, 0x4c);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new Size(300, 0x19);
            this.tbSearchResult.TabIndex = 5;
            this.lbKunde.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lbKunde.ImageAlign = ContentAlignment.MiddleLeft;
            this.lbKunde.Location = new Point(6, 0x2f);
            this.lbKunde.Name = "lbKunde";
            this.lbKunde.Size = new Size(0x53, 0x18);
            this.lbKunde.TabIndex = 4;
            this.lbKunde.Text = "Kunde";
            this.lbKunde.TextAlign = ContentAlignment.MiddleLeft;
            this.ucKunde.AnsprechpartnerPflicht = false;
            this.ucKunde.KundenNummer = "";
            this.ucKunde.KundeValidieren = true;
            this.ucKunde.Location = new Point(0x60, 0x2f);
            this.ucKunde.Name = "ucKunde";
            this.ucKunde.Size = new Size(0x127, 0x18);
            this.ucKunde.TabIndex = 3;
            this.ucKunde.AuswahlGeändert += new EventHandler(this.ucKunde_AuswahlGeändert);
            this.cobSuchFelder.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Location = new Point(0x10f, 20);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new Size(0x79, 0x17);
            this.cobSuchFelder.TabIndex = 2;
            this.cobSuchFelder.SelectedIndexChanged += new EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            this.tbSuchText.BackColor = SystemColors.Window;
            this.tbSuchText.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.tbSuchText.ForeColor = SystemColors.ControlText;
            this.tbSuchText.Location = new Point(0x60, 20);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new Size(0xaf, 0x15);
            this.tbSuchText.TabIndex = 1;
            this.tbSuchText.TextChanged += new EventHandler(this.tbSuchText_TextChanged);
            this.lbSuchbegriffe.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lbSuchbegriffe.Location = new Point(6, 20);
            this.lbSuchbegriffe.Name = "lbSuchbegriffe";
            this.lbSuchbegriffe.Size = new Size(0x5b, 0x18);
            this.lbSuchbegriffe.TabIndex = 0;
            this.lbSuchbegriffe.Text = "Suchbegriffe";
            this.lbSuchbegriffe.TextAlign = ContentAlignment.MiddleLeft;

            base.AutoScaleDimensions = new SizeF(7f, 15f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.grpKatalogartikel);
            base.Controls.Add(this.grpSuche);
            base.Name = "KundenkatalogSuchPanel";
            base.Size = new Size(800, 0x2ad);
            this.grpKatalogartikel.ResumeLayout(false);
            this.grpSuche.ResumeLayout(false);
            this.grpSuche.PerformLayout();
            base.ResumeLayout(false);
        }

        public override void SucheBeginnen()
        {
            if ((this.dbConn != null) && !this.IsLoading)
            {
                // The query ends with a space so that a WHERE clause can be appended directly. The
                // aliases kaNummer and kundenNr are the names vlv_QueryItem reads, and
                // KundenartikelStammID is the key column passed to vlv.Init.
                string sqlStr = "SELECT k.aNummer AS kaNummer,k.aBez1,k.aBez2,l.Nummer AS kundenNr,l.aFirm1,v.aArtikelnummer,v.aBez,v.aBeschr,k.KundenartikelStammID FROM kundenartikelstamm k JOIN kunden l ON l.KundenID=k.KundenID JOIN varianten v ON v.VariantenID=k.VariantenID JOIN basisartikel b ON b.BasisartikelID=v.BasisartikelID ";
                string suchstr = string.Empty;
                // A blank entry or a lone "*" means no text filter. suchstr then stays empty, and
                // only the customer filter can apply.
                if ((this.tbSuchText.Text.Trim() != "*") && (this.tbSuchText.Text.Trim() != ""))
                {
                    suchstr = this.tbSuchText.Text.Trim();
                    // With no selection or with Alle, all eleven columns below are searched. Every
                    // other branch passes only the columns that belong to the chosen field to
                    // SucheToolkit.GetSuchString.
                    if ((this.cobSuchFelder.SelectedItem == null) || (this.cobSuchFelder.SelectedItem == KundenkatalogSuchfeld.Alle))
                    {
                        suchstr = SucheToolkit.GetSuchString(new string[] {
                        "v.aBez",
                        "v.aBeschr",
                        "b.aMatchcode",
                        "v.aArtikelnummer",
                        "v.aArtikelnummer2",
                        "b.aZeichnungsnummer",
                        "k.aBez1",
                        "k.aBez2",
                        "k.aNummer",
                        "l.aFirm1",
                        "l.Nummer"}, suchstr);
                    }
                    else if (this.cobSuchFelder.SelectedItem == KundenkatalogSuchfeld.ArtikelBezeichnung)
                    {
                        suchstr = SucheToolkit.GetSuchString(new string[] { "v.aBez", "v.aBeschr" }, suchstr);
                    }
                    else if (this.cobSuchFelder.SelectedItem == KundenkatalogSuchfeld.ArtikelMatchcode)
                    {
                        suchstr = SucheToolkit.GetSuchString(new string[] { "b.aMatchcode" }, suchstr);
                    }
                    else if (this.cobSuchFelder.SelectedItem == KundenkatalogSuchfeld.ArtikelNr)
                    {
                        suchstr = SucheToolkit.GetSuchString(new string[] { "v.aArtikelnummer", "v.aArtikelnummer2" }, suchstr);
                    }
                    else if (this.cobSuchFelder.SelectedItem == KundenkatalogSuchfeld.ArtikelZN)
                    {
                        suchstr = SucheToolkit.GetSuchString(new string[] { "b.aZeichnungsnummer" }, suchstr);
                    }
                    else if (this.cobSuchFelder.SelectedItem == KundenkatalogSuchfeld.Bezeichnung1und2)
                    {
                        suchstr = SucheToolkit.GetSuchString(new string[] { "k.aBez1", "k.aBez2" }, suchstr);
                    }
                    else if (this.cobSuchFelder.SelectedItem == KundenkatalogSuchfeld.KundenartikelNr)
                    {
                        suchstr = SucheToolkit.GetSuchString(new string[] { "k.aNummer" }, suchstr);
                    }
                    else if (this.cobSuchFelder.SelectedItem == KundenkatalogSuchfeld.KundenBezeichnung)
                    {
                        suchstr = SucheToolkit.GetSuchString(new string[] { "l.aFirm1" }, suchstr);
                    }
                    else if (this.cobSuchFelder.SelectedItem == KundenkatalogSuchfeld.KundenNr)
                    {
                        suchstr = SucheToolkit.GetSuchString(new string[] { "l.Nummer" }, suchstr);
                    }
                    suchstr = suchstr.Trim();
                }
                // A result of just "(1=1)" is a condition that is always true, so it is dropped
                // rather than emitted as a WHERE clause on its own.
                if (suchstr.Trim() == "(1=1)")
                    suchstr = "";

                if (this.ucKunde.Kunde != null)
                {
                    // The customer filter is ANDed onto any text condition. For example, a text
                    // condition C and customer ID 42 give "C AND k.KundenID=42". With no text
                    // condition the result is only "k.KundenID=42".
                    suchstr += (suchstr != string.Empty ? " AND " : string.Empty) + "k.KundenID=" + this.ucKunde.Kunde.ID;
                }

                // WHERE is added only when there is a text condition or a customer, so an empty
                // search lists every catalog article.
                if (suchstr != "")
                    sqlStr += "WHERE " + suchstr;

                // The list view receives the connection, the query and the key column name. The
                // ItemCount it reports afterwards is shown in the result label.
                this.vlv.Init(this.dbConn, sqlStr, "KundenartikelStammID", 500);
                this.DisplayResultStatus(this.tbSearchResult, this.vlv.ItemCount);
            }
        }

        public override void SuchfeldFokussieren()
        {
            // Focus is only set when a user is logged in, matching the condition the constructor
            // uses to fill the search fields.
            if (Benutzerverwaltung.User.Current != null)
            {
                this.tbSuchText.Focus();
            }
        }

        /// <summary>
        /// The Kundenkatalog passed in fills the same columns as a query row; any exception, e.g.
        /// from a missing Kunde or Artikel, is passed on to the caller.
        /// </summary>
        public void UpdateListViewItem(ListViewItem lvi, Kundenkatalog kk)
        {
            // A null item is silently ignored, but kk and its Kunde and Artikel are used without a
            // null check.
            if (lvi != null)
            {
                try
                {
                    lvi.Tag = kk.ID;
                    lvi.SubItems[this.chNummer.Index].Text = kk.Nummer;
                    lvi.SubItems[this.chBezeichnung1.Index].Text = kk.Bezeichnung1;
                    lvi.SubItems[this.chBezeichnung2.Index].Text = kk.Bezeichnung2;
                    // The customer number is converted with ToString here, while the query path
                    // reads kundenNr from the record as a string.
                    lvi.SubItems[this.chKundenNr.Index].Text = kk.Kunde.Nummer.ToString();
                    lvi.SubItems[this.chKundenBez.Index].Text = kk.Kunde.FirmBez1;
                    lvi.SubItems[this.chArtikelNr.Index].Text = kk.Artikel.Nummer;
                    lvi.SubItems[this.chStammartikelBezeichnung1.Index].Text = kk.Artikel.Bezeichnung;
                    lvi.SubItems[this.chStammartikelBezeichnung2.Index].Text = kk.Artikel.Beschreibung;
                }
                catch (Exception exception)
                {
                    exception.ToString();
                    throw;
                }
            }
        }

        private void ucKunde_AuswahlGeändert(object sender, EventArgs e)
        {
            this.SucheBeginnenBeiAutoSuche();
        }

        /// <summary>
        /// The list view calls this for each row it needs to display. Tag gets the
        /// KundenartikelStammID, the same kind of ID that UpdateListViewItem stores from kk.ID, so
        /// rows filled either way are identified alike. The names read here must match the column
        /// aliases in the SucheBeginnen query.
        /// </summary>
        private void vlv_QueryItem(ListViewItem lvi, DataRecordEx dr)
        {
            lvi.Tag = dr.GetInt32("KundenartikelStammID");

            lvi.SubItems[this.chNummer.Index].Text = dr.GetString("kaNummer");
            lvi.SubItems[this.chBezeichnung1.Index].Text = dr.GetString("aBez1");
            lvi.SubItems[this.chBezeichnung2.Index].Text = dr.GetString("aBez2");
            lvi.SubItems[this.chKundenNr.Index].Text = dr.GetString("kundenNr");
            lvi.SubItems[this.chKundenBez.Index].Text = dr.GetString("aFirm1");
            lvi.SubItems[this.chArtikelNr.Index].Text = dr.GetString("aArtikelnummer");
            lvi.SubItems[this.chStammartikelBezeichnung1.Index].Text = dr.GetString("aBez");
            lvi.SubItems[this.chStammartikelBezeichnung2.Index].Text = dr.GetString("aBeschr");
        }

        /// <summary>
        /// Reads and writes the picker directly. SucheBeginnen reads the same picker for its
        /// customer filter.
        /// </summary>
        public KundenModul.Kunden Kunde
        {
            get
            {
                return this.ucKunde.Kunde;
            }
            set
            {
                this.ucKunde.Kunde = value;
            }
        }
        /// <summary>
        /// Hidden from designer serialization, so the selected field is not written into designer
        /// code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SuchfeldIndex
        {
            get
            {
                // SelectedIndex is -1 when nothing is selected, and the getter reports that as 0.
                return Math.Max(0, this.cobSuchFelder.SelectedIndex);
            }
            set
            {
                // The setter clamps the value into the item range. With ten items, 15 becomes 9
                // and -3 becomes 0.
                this.cobSuchFelder.SelectedIndex = Math.Max(0, Math.Min(value, this.cobSuchFelder.Items.Count - 1));
            }
        }

        /// <summary>
        /// Both the getter and the setter trim, so leading and trailing spaces are neither stored
        /// through this property nor reported back.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Suchbegriff
        {
            get
            {
                return this.tbSuchText.Text.Trim();
            }
            set
            {
                this.tbSuchText.Text = value.Trim();
            }
        }

        /// <summary>
        /// The virtual list view is the list that the base panel uses as this panel's result list.
        /// </summary>
        public override ZephirListView ActiveListView
        {
            get
            {
                return this.vlv;
            }
        }
    }
}
