/*
 * Provides a search panel that finds global options in the database and lists them with number,
 * description, manufacturer and product category. Typing in the search box schedules a delayed
 * search through a timer, while changing the search field or the manufacturer picker searches at
 * once. Every route ends in the private SucheBeginnen, which builds a SQL query from the
 * space-separated words and the chosen field, then refills the list view with one row per option.
 * Callers can also overwrite the selected row from a GlobaleOption or preset the search text.
 */
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;

using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;

using WindowsControlLibrary.Benutzerverwaltung;

namespace OptionswahlModul
{
    /// <summary>
    /// The constants are used both as column header texts and as the search-field combo items, and
    /// the switch in SucheBeginnen matches the combo text against them, so these values must stay
    /// identical in all three places.
    /// </summary>
    public class OptionenSuchPanel2 : SuchPanel
    {
        private const string AlleFelder = "AlleFelder";
        private const string Bezeichnung = "Bezeichnung";
        private const string Nummer = "Nummer";
        private const string Hersteller = "Hersteller";
        private const string Warengruppe = "Artikelkategorie";
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbSuche;
        private WindowsControlLibrary.FocusableGroupBox gbOptionen;
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoTextBox tbSuchText;
        private WindowsControlLibrary.FenvitoComboBox cobSuchfelder;
        private WindowsControlLibrary.FenvitoListView lvOptionen;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chHersteller;
        private System.Windows.Forms.ColumnHeader chWarengruppe;
        private System.Windows.Forms.Timer suchVerzögerungsTimer;
        private LieferantenModul.LieferantenPicker ucHersteller;
        private WindowsControlLibrary.FenvitoLabel label2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.ucHersteller = new LieferantenModul.LieferantenPicker();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
            this.cobSuchfelder = new WindowsControlLibrary.FenvitoComboBox();
            this.gbOptionen = new WindowsControlLibrary.FocusableGroupBox();
            this.lvOptionen = new WindowsControlLibrary.FenvitoListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chHersteller = new System.Windows.Forms.ColumnHeader();
            this.chWarengruppe = new System.Windows.Forms.ColumnHeader();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.gbSuche.SuspendLayout();
            this.gbOptionen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Controls.Add(this.ucHersteller);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.tbSuchText);
            this.gbSuche.Controls.Add(this.cobSuchfelder);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(376, 96);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 23);
            this.label2.TabIndex = 3;
            this.label2.Text = "Hersteller";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucHersteller
            // 
            this.ucHersteller.InStaffelpreiseRabatte = false;
            this.ucHersteller.Location = new System.Drawing.Point(88, 64);
            this.ucHersteller.Name = "ucHersteller";
            this.ucHersteller.Size = new System.Drawing.Size(280, 20);
            this.ucHersteller.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSuchText
            // 
            this.tbSuchText.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(88, 32);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(168, 21);
            this.tbSuchText.TabIndex = 0;
            // 
            // cobSuchfelder
            // 
            this.cobSuchfelder.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.cobSuchfelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchfelder.Location = new System.Drawing.Point(264, 32);
            this.cobSuchfelder.Name = "cobSuchfelder";
            this.cobSuchfelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchfelder.TabIndex = 1;
            // 
            // gbOptionen
            // 
            this.gbOptionen.Controls.Add(this.lvOptionen);
            this.gbOptionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbOptionen.ForeColor = System.Drawing.Color.Black;
            this.gbOptionen.Location = new System.Drawing.Point(0, 96);
            this.gbOptionen.Name = "gbOptionen";
            this.gbOptionen.Size = new System.Drawing.Size(376, 464);
            this.gbOptionen.TabIndex = 1;
            this.gbOptionen.TabStop = false;
            this.gbOptionen.Text = "Optionen";
            // 
            // lvOptionen
            // 
            this.lvOptionen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.lvOptionen.AllowColumnReorder = true;
            this.lvOptionen.BackColor = System.Drawing.SystemColors.Window;
            this.lvOptionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chHersteller,
            this.chWarengruppe});
            this.lvOptionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvOptionen.FullRowSelect = true;
            this.lvOptionen.GridLines = true;
            this.lvOptionen.HideSelection = false;
            this.lvOptionen.Location = new System.Drawing.Point(8, 29);
            this.lvOptionen.Name = "lvOptionen";
            this.lvOptionen.Protected = false;
            this.lvOptionen.Size = new System.Drawing.Size(360, 427);
            this.lvOptionen.TabIndex = 0;
            this.lvOptionen.UseCompatibleStateImageBehavior = false;
            this.lvOptionen.View = System.Windows.Forms.View.Details;
            // 
            // chNummer
            // 
            this.chNummer.Text = Nummer;
            this.chNummer.Width = 68;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = Bezeichnung;
            this.chBezeichnung.Width = 120;
            // 
            // chHersteller
            // 
            this.chHersteller.Text = Hersteller;
            this.chHersteller.Width = 74;
            // 
            // chWarengruppe
            // 
            this.chWarengruppe.Text = Warengruppe;
            this.chWarengruppe.Width = 108;
            // 
            // OptionenSuchPanel2
            // 
            this.Controls.Add(this.gbOptionen);
            this.Controls.Add(this.gbSuche);
            this.Name = "OptionenSuchPanel2";
            this.Size = new System.Drawing.Size(376, 560);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.gbOptionen.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public OptionenSuchPanel2()
        {
            InitializeComponent();

            // Without a current user, Init is skipped, so the combo stays empty, no event handlers
            // are attached and the panel never searches by itself.
            if (Benutzerverwaltung.User.Current == null)
            {
                return;
            }

            Init();
        }

        public override global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
        {
            get { return lvOptionen; }
        }

        public DB_Connection DataBase
        {
            set { dbConn = value; }
        }

        public FenvitoListView OptionenListView
        {
            get
            {
                return lvOptionen;
            }
        }

        private void Init()
        {
            cobSuchfelder.Items.Clear();
            cobSuchfelder.Items.Add(AlleFelder);
            cobSuchfelder.Items.Add(Bezeichnung);
            cobSuchfelder.Items.Add(Nummer);
            cobSuchfelder.Items.Add(Hersteller);
            cobSuchfelder.Items.Add(Warengruppe);
            // Index 0 is AlleFelder, so a fresh panel searches all four columns.
            cobSuchfelder.SelectedIndex = 0;

            ucHersteller.ContentChanged += new EventHandler(ucHersteller_ContentChanged);
            cobSuchfelder.SelectedIndexChanged += new EventHandler(cobSuchfelder_SelectedIndexChanged);
            tbSuchText.TextChanged += new EventHandler(tbSuchText_TextChanged);
            suchVerzögerungsTimer.Tick += new EventHandler(suchVerzögerungsTimer_Tick);
        }

        public void UpdateSelectedLVI(GlobaleOption gb)
        {
            // This does nothing when no row is selected; otherwise only the first selected row is
            // updated.
            if (lvOptionen.SelectedItems.Count < 1)
            {
                return;
            }

            ListViewItem lvi = lvOptionen.SelectedItems[0];
			
            lvi.SubItems[chNummer.Index].Text = gb.Nummer.Nummer;
            lvi.SubItems[chBezeichnung.Index].Text = gb.Bezeichnung;
            lvi.SubItems[chHersteller.Index].Text = (gb.Hersteller == null) ? string.Empty : gb.Hersteller.FirmBez1;

            // When the id is zero or equals the numeric value of KategorienTyp.WarenKategorien,
            // the column is cleared; any other id is loaded as a Kategorie to show its
            // description.
            if ((gb.WarengruppeID != 0) && (gb.WarengruppeID != (int)(EnumWrapper)WindowsControlLibrary.KategorienControls.KategorienTyp.WarenKategorien))
            {
                Kategorie kat = new WindowsControlLibrary.KategorienControls.Kategorie(user, gb.WarengruppeID);
                lvi.SubItems[chWarengruppe.Index].Text = kat.Bezeichnung;
            }
            else
            {
                lvi.SubItems[chWarengruppe.Index].Text = string.Empty;
            }
        }

        public void SelectItem(ListViewItem lvi)
        {
            // Clearing first leaves the given item as the only selection.
            lvOptionen.SelectedItems.Clear();
            lvOptionen.SelectedItems.Add(lvi);
        }

        public override void SuchfeldFokussieren()
        {
            tbSuchText.Focus();
        }

        public override void SucheBeginnen()
        {
            SucheBeginnen(tbSuchText.Text, cobSuchfelder.Text);
        }

        private void SucheBeginnen(string search, string searchLocation)
        {
            if (Benutzerverwaltung.User.Current == null)
            {
                return;
            }

            // The list is cleared before the query runs, so a search that returns no rows leaves
            // it empty.
            lvOptionen.Items.Clear();

            // The backslash is replaced first, so the backslashes added by the following
            // replacements are not doubled again.
            search = search.Replace(@"\", @"\\\\");
            search = search.Replace("_", @"\_");
            search = search.Replace("%", @"\%");
            search = search.Replace("'", "''");
            search = search.Replace("\"", @"\""");
            // Once the literal % and _ are escaped, the user wildcards * and ? are turned into
            // their SQL LIKE counterparts.
            search = search.Replace('*', '%');
            search = search.Replace('?', '_');

            string cmdText = "SELECT {0} FROM {1} WHERE {2}";
            string select = "go.OptionenID,go.aBez AS OptBez,go.aNummer,k.aFirm1,kat.aBez AS KatBez";
            string from = "GlobaleOptionen go LEFT JOIN Kunden k ON go.HerstellerID=k.KundenID LEFT JOIN Kategorien kat ON go.WarengruppeID=kat.KategorienID";
            string where = "";

            // Each space-separated word becomes one parenthesised condition, and the conditions
            // are joined with AND, so a row must match every word; for example, "ab cd" with
            // Nummer gives (go.aNummer LIKE '%ab%') AND (go.aNummer LIKE '%cd%').
            string[] wordArray = search.Split(' ');
            foreach (string sWord in wordArray)
            {
                where += "(";
                switch (searchLocation)
                {
                    case AlleFelder:
                        where += "go.aNummer LIKE '%" + sWord + "%'" +
                                 " OR go.aBez LIKE '%" + sWord + "%'" +
                                 " OR kat.aBez LIKE '%" + sWord + "%'" +
                                 " OR k.aFirm1 LIKE '%" + sWord + "%'";
                        break;

                    case Nummer:
                        where += "go.aNummer LIKE '%" + sWord + "%'";
                        break;

                    case Bezeichnung:
                        where += "go.aBez LIKE '%" + sWord + "%'";
                        break;

                    case Hersteller:
                        where += "k.aFirm1 LIKE '%" + sWord + "%'";
                        break;

                    case Warengruppe:
                        where += "kat.aBez LIKE '%" + sWord + "%'";
                        break;
                }
                where += ") AND ";
            }
            // This removes the trailing " AND " left after the last word.
            if (where != string.Empty)
            {
                where = where.Substring(0, where.Length - " AND ".Length);
            }

            // A manufacturer chosen in the picker further limits the results by its id.
            if (ucHersteller.Lieferant != null)
            {
                where += " AND go.HerstellerID=" + ucHersteller.LieferantID;
            }

            ArrayList matchingItems = new ArrayList();
            using (IDataReaderEx dr = dbConn.getResultReaderEx(string.Format(cmdText, select, from, where)))
            {
                while (dr.Read())
                {
                    // The row gets one empty string per column, so every SubItems index used below
                    // exists; indexing by the header's Index keeps values tied to their columns
                    // even when the user reorders the columns.
                    ListViewItem lvi = new ListViewItem(new string[lvOptionen.Columns.Count]);
                    lvi.SubItems[chNummer.Index].Text = dr.GetString("aNummer");
                    lvi.SubItems[chBezeichnung.Index].Text = dr.GetString("OptBez");
                    lvi.SubItems[chHersteller.Index].Text = dr.GetString("aFirm1");
                    lvi.SubItems[chWarengruppe.Index].Text = dr.GetString("KatBez");
                    // The option id is kept in Tag so callers can find the record behind a row.
                    lvi.Tag = dr.GetInt32("OptionenID");

                    matchingItems.Add(lvi);
                }//while
            }//using

            // The rows are collected first and added in one batch inside BeginUpdate/EndUpdate, so
            // the list redraws only once.
            lvOptionen.BeginUpdate();
            lvOptionen.Items.AddRange((ListViewItem[])matchingItems.ToArray(typeof(ListViewItem)));
            lvOptionen.EndUpdate();
        }

        public void VorauswahlSetzen(string search)
        {
            // Setting the text raises TextChanged, which schedules a search if Init has run; a
            // null or empty preset falls back to the translated "*".
            if (search == null || search == string.Empty)
            {
                tbSuchText.Text = Sprachtools.Translate("*");
            }
            else
            {
                tbSuchText.Text = search;
            }
        }

        private void cobSuchfelder_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A pending delayed search is cancelled, because this change triggers an immediate
            // search that already uses the current text.
            if (suchVerzögerungsTimer.Enabled)
            {
                suchVerzögerungsTimer.Stop();
            }
            SucheBeginnen();
        }

        private void tbSuchText_TextChanged(object sender, EventArgs e)
        {
            // The timer starts only if it is not already running, so further typing does not
            // restart it; the search runs 500 ms after the first change, using whatever text is
            // there at that moment.
            if (suchVerzögerungsTimer.Enabled == false)
            {
                suchVerzögerungsTimer.Interval = 500;
                suchVerzögerungsTimer.Start();
            }
        }

        private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so each Tick runs exactly one search and the next text
            // change can start a new delay.
            suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }

        private void ucHersteller_ContentChanged(object sender, EventArgs e)
        {
            // This cancels any delayed search, as the immediate search below already covers it.
            if (suchVerzögerungsTimer.Enabled)
            {
                suchVerzögerungsTimer.Stop();
            }
            SucheBeginnen();
        }
    }
}
