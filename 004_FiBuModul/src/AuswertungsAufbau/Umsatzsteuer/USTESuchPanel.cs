/*
 * Shows tax positions for one PositionsTyp, chart of accounts and year as a two-level list: bold
 * group rows, each followed by its indented detail rows. init loads the years found for the type
 * into the year combo after an "Alle" entry and selects the last one. Each search clears the list,
 * queries the position groups, then queries the detail rows of every group, and adds all items at
 * once. Changing the year runs the search again. The owning dialog reads selections through
 * UStDetailliertListView.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Base;

namespace FiBuModul.AuswertungsAufbau.Umsatzsteuer
{

    public class USTESuchPanel : SuchPanel
    {

        private PositionsTyp typ;

        private FiBuParameter fibuparameter;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Timer suchVerzögerungsTimer;

        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvUSTDetailliertListView;

        private System.Windows.Forms.ColumnHeader chUSTID;

        private System.Windows.Forms.ColumnHeader chBereich;

        private System.Windows.Forms.ColumnHeader chUSTZeile;

        private System.Windows.Forms.ColumnHeader chUSTSpalte;

        private System.Windows.Forms.ColumnHeader chKZ;

        private WindowsControlLibrary.BaseControls.ZephirComboBox zcbYear;

        private WindowsControlLibrary.BaseControls.ZephirLabel zlYear;

        private int displayMax = 5000;

        /// <summary>
        /// Bold font shared by all group header rows. It is created on the first search, reused
        /// afterwards and disposed in Dispose.
        /// </summary>
        private Font oberpunktFont;

        public USTESuchPanel()
        {

            this.InitializeComponent();

            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
            {
                return;
            }

            // "Alle" is always index 0, which the searches treat as "no year filter". The years
            // from init follow it.
            this.zcbYear.Items.AddRange(
                new object[] {
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Alle")});

            fibuparameter = FiBuParameter.GetFibuParameter();
        }

        public DatabaseLibrary.DB_Connection DataBase
        {
            set
            {
                this.dbConn = value;
            }
        }

        public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView UStDetailliertListView
        {
            get
            {
                return this.lvUSTDetailliertListView;
            }
        }

        public PositionsTyp Typ
        {                        
            get
            {
                return this.typ;
            }
            set
            {                
                this.typ = value;
            }
        }

        public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
        {
            get
            {
                return this.lvUSTDetailliertListView;
            }
        }

        /// <summary>
        /// A null user is stored, but the existing connection is then kept rather than cleared.
        /// </summary>
        public override WindowsControlLibrary.Benutzerverwaltung.User User
        {
            set
            {
                this.user = value;
                if (value != null)
                {
                    this.dbConn = this.user.Datenbankverbindung;
                }
            }
        }

        public int DisplayMax
        {
            get
            {
                return displayMax;
            }
            set
            {
                displayMax = value;
            }
        }

        /// <summary>
        /// Must run after the constructor has loaded fibuparameter, because the queries use its SKR
        /// ID. It reads the connection of User.Current, not the panel's own connection.
        /// </summary>
        public void init(PositionsTyp Typ)
        {
            typ = Typ;
            string strSKRTyp = "";
            // Voranmeldung and Quellensteuer filter on their own enum value. Every other type
            // takes all rows with eTyp 1 to 3.
            if (typ == PositionsTyp.Voranmeldung || typ == PositionsTyp.Quellensteuer)
            {
                strSKRTyp = "eTyp =" + ((int)typ).ToString();
            }
            else
            {
                strSKRTyp = "eTyp  BETWEEN 1 AND 3 ";
            }

            string strqueryY = "SELECT DISTINCT ustpositionen.Jahr FROM ustpositionen WHERE " + strSKRTyp + " AND ustpositionen.Jahr>0 AND ustpositionen.eSKR =" + this.fibuparameter.SKR.ID.ToString() + " ORDER BY ustpositionen.Jahr ASC";

            using (DataReaderEx ReaderY = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(strqueryY))
            {
                while (ReaderY.Read())
                {

                    this.zcbYear.Items.Add(ReaderY.GetString(0));
                }
            }
            // Years come back in ascending order, so the last entry is the newest year. If none
            // were found, index 0 ("Alle") is chosen. Setting the index raises
            // SelectedIndexChanged, which starts a search.
            this.zcbYear.SelectedIndex = this.zcbYear.Items.Count - 1;
        }

        /// <summary>
        /// Moves focus into the list and preselects the first row when there is one.
        /// </summary>
        public override void Listenwechsel()
        {

            this.lvUSTDetailliertListView.Focus();
            this.lvUSTDetailliertListView.Select();
            if (this.lvUSTDetailliertListView.Items.Count > 0)
            {
                this.lvUSTDetailliertListView.Items[0].Selected = true;
            }

        }

        public override void SucheBeginnen()
        {

            this.SucheBeginnen_USt();

        }

        private void SucheBeginnen_USt()
        {

            // With no connection assigned yet, the search does nothing and the list keeps its
            // current items.
            if (this.dbConn == null)
            {
                return;
            }
            this.lvUSTDetailliertListView.Items.Clear();
            if (this.oberpunktFont == null)
            {
                this.oberpunktFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
            }
            Font OberpunktFont = this.oberpunktFont;
            string strSKRTyp = "";
            if (typ == PositionsTyp.Voranmeldung || typ == PositionsTyp.Quellensteuer)
            {
                strSKRTyp = "eTyp =" + ((int)typ).ToString();
            }
            else
            {
                strSKRTyp = "eTyp  BETWEEN 1 AND 3 ";
            }
            // Group query: GROUP BY yields one row per UstPosition. Index 0 ("Alle") drops the
            // year condition; otherwise the combo text is used as the year. Rows are kept only
            // when they have a column (UStSpalte>0) and Options is -1 or 0.
            System.Collections.IList listUstPosition = this.dbConn.getmore("SELECT UstPosition,aBezeichnung FROM ustpositionen WHERE " + strSKRTyp +" AND UStSpalte>0 AND Options BETWEEN -1 AND 0" + (this.zcbYear.SelectedIndex == 0 ? "" : " AND Jahr="+this.zcbYear.Text) + " AND eSKR = " + this.fibuparameter.SKR.ID.ToString() + " GROUP BY UstPosition");
            // ListViewitems werden erstellt un dder Liste VBMItems hinzugefügt
            List<ListViewItem> VBMItems = new List<ListViewItem>();
            foreach (System.Collections.IList record in listUstPosition)
            {
                // A group row shows the position number in the first column and the name in the
                // second. It has no Tag, so the dialog cannot accept it.
                System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(record[0].ToString());
                lvi.SubItems.Add(record[1].ToString());
                lvi.Font = OberpunktFont;
                VBMItems.Add(lvi);                

                // The year condition repeats the group query's: "Alle" becomes Jahr>=0, otherwise
                // Jahr=<selected year>.
                string strarchiv = string.Format(" WHERE " + strSKRTyp + " AND UstPosition={0} AND Jahr{1}", record[0], (this.zcbYear.SelectedIndex == 0 ? ">=0" : "=" + this.zcbYear.Text));                
                // One detail query runs per group, ordered by row then column, so the details
                // appear directly under their group header.
                foreach (System.Collections.IList record2 in this.dbConn.getmore("SELECT UStID,aDetailliert,UStZeile,UStSpalte,Kennzahl FROM ustpositionen" + strarchiv + " AND UStSpalte>0 AND Options BETWEEN -1 AND 0 AND eSKR =" + this.fibuparameter.SKR.ID.ToString() + " ORDER BY UStZeile,UStSpalte"))
                {
                    System.Windows.Forms.ListViewItem lvi2 = new System.Windows.Forms.ListViewItem();
                    // The detail description is stored as JSON text. ZJson picks the entry for the
                    // current user's ISO 639-2/B language code, and five leading spaces indent it
                    // under the header.
                    lvi2.SubItems.Add("     " + new DatabaseLibrary.JSON.ZJson(WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B, record2[1].ToString()).GetString());
                    lvi2.SubItems.Add(record2[2].ToString());
                    lvi2.SubItems.Add(record2[3].ToString());
                    lvi2.SubItems.Add(record2[4].ToString());
                    // The UStID goes into Tag as an int, and the dialog casts it back when a row
                    // is selected.
                    lvi2.Tag = Int32.Parse(record2[0].ToString());
                    VBMItems.Add(lvi2);
                }
            }
            // All items are added in one AddRange call once every query has finished, so the list
            // stays empty from the Clear call until then.
            this.lvUSTDetailliertListView.Items.AddRange(VBMItems.ToArray());
        }

        public override void SuchfeldFokussieren()
        {
        }

        /// <summary>
        /// The timer is stopped first, so each start leads to exactly one search.
        /// </summary>
        private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
        {
            this.suchVerzögerungsTimer.Stop();
            this.SucheBeginnen();
        }

        private void zcbYear_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.SucheBeginnen();
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }                
            }
            base.Dispose(disposing);
            // The font is released only on an explicit Dispose, after the base cleanup, and the
            // field is nulled so a later search would create a new one.
            if (disposing && this.oberpunktFont != null)
            {
                this.oberpunktFont.Dispose();
                this.oberpunktFont = null;
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.zlYear = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zcbYear = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.lvUSTDetailliertListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chUSTID = new System.Windows.Forms.ColumnHeader();
            this.chBereich = new System.Windows.Forms.ColumnHeader();
            this.chUSTZeile = new System.Windows.Forms.ColumnHeader();
            this.chUSTSpalte = new System.Windows.Forms.ColumnHeader();
            this.chKZ = new System.Windows.Forms.ColumnHeader();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // zlYear
            // 
            this.zlYear.Location = new System.Drawing.Point(3, 0);
            this.zlYear.Name = "zlYear";
            this.zlYear.Size = new System.Drawing.Size(64, 23);
            this.zlYear.TabIndex = 5;
            this.zlYear.Text = "Jahr";
            this.zlYear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zcbYear
            // 
            this.zcbYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zcbYear.Location = new System.Drawing.Point(88, 0);
            this.zcbYear.Name = "zcbYear";
            this.zcbYear.Size = new System.Drawing.Size(96, 23);
            this.zcbYear.TabIndex = 4;
            this.zcbYear.SelectedIndexChanged += new System.EventHandler(this.zcbYear_SelectedIndexChanged);
            // 
            // lvUSTDetailliertListView
            // 
            this.lvUSTDetailliertListView.AllowColumnReorder = true;
            this.lvUSTDetailliertListView.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvUSTDetailliertListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvUSTDetailliertListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chUSTID,
            this.chBereich,
            this.chUSTZeile,
            this.chUSTSpalte,
            this.chKZ});
            this.lvUSTDetailliertListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvUSTDetailliertListView.FullRowSelect = true;
            this.lvUSTDetailliertListView.GridLines = true;
            this.lvUSTDetailliertListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvUSTDetailliertListView.HideSelection = false;
            this.lvUSTDetailliertListView.Location = new System.Drawing.Point(0, 40);
            this.lvUSTDetailliertListView.Name = "lvUSTDetailliertListView";
            this.lvUSTDetailliertListView.Protected = false;
            this.lvUSTDetailliertListView.Size = new System.Drawing.Size(640, 176);
            this.lvUSTDetailliertListView.TabIndex = 3;
            this.lvUSTDetailliertListView.UseCompatibleStateImageBehavior = false;
            this.lvUSTDetailliertListView.View = System.Windows.Forms.View.Details;
            // 
            // chUSTID
            // 
            this.chUSTID.Text = "USt-ID";
            this.chUSTID.Width = 55;
            // 
            // chBereich
            // 
            this.chBereich.Text = "USt-Posten";
            this.chBereich.Width = 374;
            // 
            // chUSTZeile
            // 
            this.chUSTZeile.Text = "USt-Zeile";
            this.chUSTZeile.Width = 71;
            // 
            // chUSTSpalte
            // 
            this.chUSTSpalte.Text = "USt-Spalte";
            this.chUSTSpalte.Width = 73;
            // 
            // chKZ
            // 
            this.chKZ.Text = "Kennzahl";
            this.chKZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKZ.Width = 63;
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // USTESuchPanel
            // 
            this.Controls.Add(this.lvUSTDetailliertListView);
            this.Controls.Add(this.zcbYear);
            this.Controls.Add(this.zlYear);
            this.Name = "USTESuchPanel";
            this.Size = new System.Drawing.Size(640, 216);
            this.ResumeLayout(false);

        }

    }
}
