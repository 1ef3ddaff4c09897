/*
 * Shows business partners for dunning, one row per partner with number, name, dunning level, count
 * of open items, amount, interest, fee and last dunning date. FillListView builds each row from a
 * MahnVorschlag computed per partner, FillListViewMahnung reads rows straight from a query on
 * stored dunnings, and UpdateKundenListView rewrites one row found by its Tag. All three address
 * cells by the column headers' Index and pick the row icon by comparing the dunning level with the
 * configured maximum. Both fill methods collect items in a list first and replace the contents in
 * one batch.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul;
using GeschäftspartnerModul;
using DatabaseLibrary;
using FiBuModul.FiBuEinrichtung;
using WaWi.Geschäftspartner;

namespace MahnwesenModul
{
    [DesignerCategory("Form")]
    public class KundenListView : WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView
    {
        #region Komponenten-Designer
        private IContainer components;

        #region Dispose
        /// <summary>
        /// Releases the unmanaged resources used by the control and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KundenListView));
            this.chKuNr = new System.Windows.Forms.ColumnHeader();
            this.chFiName = new System.Windows.Forms.ColumnHeader();
            this.chAnzahlOP = new System.Windows.Forms.ColumnHeader();
            this.chBetrag = new System.Windows.Forms.ColumnHeader();
            this.chLM = new System.Windows.Forms.ColumnHeader();
            this.chZinsenM = new System.Windows.Forms.ColumnHeader();
            this.chGebührM = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.chMahnStM = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            // 
            // chKuNr
            // 
            this.chKuNr.Text = "Ku/LiNr.";
            this.chKuNr.Width = 80;
            // 
            // chFiName
            // 
            this.chFiName.Text = "Firma";
            this.chFiName.Width = 150;
            // 
            // chMahnStM
            // 
            this.chMahnStM.Text = "MahnSt";
            // 
            // chAnzahlOP
            // 
            this.chAnzahlOP.Text = "Anzahl OPs";
            this.chAnzahlOP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAnzahlOP.Width = 70;
            // 
            // chBetrag
            // 
            this.chBetrag.Text = "Mahnbetrag";
            this.chBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBetrag.Width = 80;
            // 
            // chZinsenM
            // 
            this.chZinsenM.Text = "Zinsen";
            this.chZinsenM.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chGebührM
            // 
            this.chGebührM.Text = "Gebühr";
            this.chGebührM.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chLM
            // 
            this.chLM.Text = "LtzMahn";
            this.chLM.Width = 90;
            // 
            // KundenListView
            // 
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKuNr,
            this.chFiName,
            this.chMahnStM,
            this.chAnzahlOP,
            this.chBetrag,
            this.chZinsenM,
            this.chGebührM,
            this.chLM});
            this.SmallImageList = this.imageList;
            this.ResumeLayout(false);

        }

        public ColumnHeader chKuNr;
        public ColumnHeader chFiName;
        public ColumnHeader chAnzahlOP;
        public ColumnHeader chBetrag;
        public ColumnHeader chLM;
        public ColumnHeader chZinsenM;
        public ColumnHeader chGebührM;
        public ColumnHeader chMahnStM;
        private ImageList imageList;
        #endregion Component Designer
        private bool isVerkauf;
        #region Constructor

        public KundenListView()
        {
            InitializeComponent();
            
            // Column indexes follow the order in Columns.AddRange, not the field order: KuNr 0,
            // FiName 1, MahnSt 2, AnzahlOP 3, Betrag 4, Zinsen 5, Gebühr 6, LM 7; filling the type
            // array by each header's Index keeps it aligned with that order.
            var coltypes = new WindowsControlLibrary.ZephirColumnTypes[Columns.Count];
            coltypes[chKuNr.Index] = WindowsControlLibrary.ZephirColumnTypes.Integer;
            coltypes[chFiName.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            coltypes[chMahnStM.Index] = WindowsControlLibrary.ZephirColumnTypes.Integer;
            coltypes[chAnzahlOP.Index] = WindowsControlLibrary.ZephirColumnTypes.Integer;
            coltypes[chBetrag.Index] = WindowsControlLibrary.ZephirColumnTypes.Decimal;
            coltypes[chZinsenM.Index] = WindowsControlLibrary.ZephirColumnTypes.Decimal;
            coltypes[chGebührM.Index] = WindowsControlLibrary.ZephirColumnTypes.Decimal;
            coltypes[chLM.Index] = WindowsControlLibrary.ZephirColumnTypes.Date;
            SetColumnTypes(coltypes);
        }
        #endregion Constructor
        #region Eigenschaften

        public bool IsVerkauf
        {
            get { return isVerkauf; }
            set
            {
                isVerkauf = value;
                // Only the header texts change; rows already in the list keep their values.
                chFiName.Text = isVerkauf ? "Kunde" : "Lieferant";
                chKuNr.Text = isVerkauf ? "KundenNr" : "Lief.Nr";
            }
        }
        #endregion Eigenschaften
        /// <summary>
        /// Positions in imageList used as row icons: 0 below the maximum dunning level, 1 at it, 2
        /// above it.
        /// </summary>
        private int ImageIndexG = 0;
        private int ImageIndexY = 1;
        private int ImageIndexR = 2;

        public void FillListView(Benutzerverwaltung.User user, string query)
        {
            // Both parameters are read once per fill, not per row.
            int zahlungsfrist = FiBuParameter.GetFibuParameter().Zahlungsfrist;
            int maxMahnstufe = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().MaxMahnStufe;
            List<ListViewItem> items = new List<ListViewItem>(1000);
            // query must be a fragment starting with the FROM part, using aliases op and ku and
            // containing a WHERE clause, because it is appended after this select list and again
            // before " AND op.KundenID=..." for each partner. One result row per partner, ordered
            // by number.
            using (IDataReaderEx rs = user.Datenbankverbindung.getResultReaderEx("SELECT op.KundenID,ku.Nummer" + query + " GROUP BY op.KundenID ORDER BY ku.Nummer "))
            {
                while (rs.Read())
                {
                    // Each result row creates a partner object and a MahnVorschlag from its own
                    // query, so a fill runs one extra query per listed partner.
                    Geschäftspartner firma = Geschäftspartner.CreateGeschäftspartner(rs.GetInt32("KundenID"));
                    // Per partner: each item's interest and remaining balance are multiplied by
                    // its rate and rounded to 2 places before summing, counting only items with
                    // bMahnstatus=1.
                    string q = "SELECT MAX(op.MahnStufe) AS Stufe,SUM(ROUND(fpZinsen*op.fpKurs,2)) AS Zinsen,SUM(ROUND((fpRestbetragSoll-fpRestbetragHaben)*op.fpKurs,2)) AS Restbetrag,COUNT(*) AS Anzahl,op.WaehrungID "
                    + query + " AND op.KundenID=" + firma.ID + " AND bMahnstatus=1 GROUP BY op.KundenID";
                    MahnVorschlag vorschlag = new MahnVorschlag(user, firma, q, zahlungsfrist);
                    
                    // One empty string per column gives a subitem at every index, so
                    // SubItems[x.Index] can be set directly.
                    ListViewItem item = new ListViewItem(new string[Columns.Count]);
                    item.SubItems[chKuNr.Index].Text = rs.GetInt32("Nummer").ToString();
                    item.SubItems[chFiName.Index].Text = firma.Firmenname;
                    item.SubItems[chMahnStM.Index].Text = vorschlag.MahnStufe.ToString();
                    item.SubItems[chAnzahlOP.Index].Text = vorschlag.AnzahlOPs.ToString();
                    item.SubItems[chBetrag.Index].Text = vorschlag.BetragOPs.ToString("n2");
                    item.SubItems[chZinsenM.Index].Text = vorschlag.ZinsenOPs.ToString("n2");
                    item.SubItems[chGebührM.Index].Text = vorschlag.Gebühr.ToString("n2");
                    // A default date of 1/1/0001 shows as an empty cell instead of a date.
                    item.SubItems[chLM.Index].Text = firma.MahnungDate != null && firma.MahnungDate != null && firma.MahnungDate.Date != new DateTime(1, 1, 1) ? firma.MahnungDate.Date.ToShortDateString() : "";
                    // Holds the proposal ID, which UpdateKundenListView looks up through
                    // FindByTag.
                    item.Tag = vorschlag.ID;
                    items.Add(item);
                    // Rows with an amount of 0 or less are drawn blue.
                    if (vorschlag.BetragOPs <= 0)
                        item.ForeColor = Color.Blue;

                    // Example with maximum level 3: level 4 gets icon 2, level 3 icon 1, level 2
                    // icon 0.
                    if (vorschlag.MahnStufe > maxMahnstufe)
                        item.ImageIndex = ImageIndexR;
                    else if (vorschlag.MahnStufe == maxMahnstufe)
                        item.ImageIndex = ImageIndexY;
                    else
                        item.ImageIndex = ImageIndexG;

                }
            }

            // BeginUpdate and EndUpdate around AddRange let the control redraw once for the whole
            // batch.
            Items.Clear();
            BeginUpdate();
            Items.AddRange(items.ToArray());
            EndUpdate();
        }

        /// <summary>
        /// Unlike FillListView, query is complete and must return Nummer, aFirma, MahnStufe,
        /// AnzahlOP, fpBetragM, fpZinsenM, fpGebuehrM, dateMahnung and MahnungID; no per-row
        /// lookups run.
        /// </summary>
        public void FillListViewMahnung(User user, String query)
        {
            int maxMahnstufe = FiBuParameter.GetFibuParameter().MaxMahnStufe;
            List<ListViewItem> items = new List<ListViewItem>(1000);
            using (IDataReaderEx rs = user.Datenbankverbindung.getResultReaderEx(query))
            {
                while (rs.Read())
                {
                    ListViewItem item = new ListViewItem(new string[Columns.Count]);
                    item.SubItems[chKuNr.Index].Text = rs.GetInt32("Nummer").ToString();
                    item.SubItems[chFiName.Index].Text = rs.GetString("aFirma");
                    item.SubItems[chMahnStM.Index].Text = rs.GetInt32("MahnStufe").ToString();
                    item.SubItems[chAnzahlOP.Index].Text = rs.GetInt32("AnzahlOP").ToString();
                    item.SubItems[chBetrag.Index].Text = rs.GetDecimal("fpBetragM").ToString("n2");
                    item.SubItems[chZinsenM.Index].Text = rs.GetDecimal("fpZinsenM").ToString("n2");
                    item.SubItems[chGebührM.Index].Text = rs.GetDecimal("fpGebuehrM").ToString("n2");
                    // The date is shown as read, without the default-date check FillListView
                    // applies.
                    item.SubItems[chLM.Index].Text = rs.GetDateTime("dateMahnung").ToShortDateString();
                    // Here the Tag holds the dunning ID rather than a proposal ID.
                    item.Tag = rs.GetInt32("MahnungID");
                    items.Add(item);
                    if (rs.GetDecimal("fpBetragM") <= 0)
                        item.ForeColor = Color.Blue;

                    if (rs.GetInt32("MahnStufe") > maxMahnstufe)
                        item.ImageIndex = ImageIndexR;
                    else if (rs.GetInt32("MahnStufe") == maxMahnstufe)
                        item.ImageIndex = ImageIndexY;
                    else
                        item.ImageIndex = ImageIndexG;

                }
            }

            Items.Clear();
            BeginUpdate();
            Items.AddRange(items.ToArray());
            EndUpdate();
        }

        /// <summary>
        /// Looks up the row whose Tag equals mvorschlag.ID and overwrites its cells. If no row
        /// matches, nothing happens.
        /// </summary>
        public void UpdateKundenListView(Geschäftspartner aktFirma, MahnVorschlag mvorschlag)
        {
            int maxMahnstufe = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().MaxMahnStufe;
            ListViewItem item = FindByTag(mvorschlag.ID);
            if (item != null)
            {
                // Pads the row so that indexing by column Index cannot go out of range for an item
                // with fewer subitems than columns.
                while (item.SubItems.Count < Columns.Count)
                    item.SubItems.Add("");

                // The number cell gets the partner's KontoNr here, whereas the fill methods write
                // the Nummer column.
                item.SubItems[chKuNr.Index].Text = aktFirma.KontoNr.ToString();
                item.SubItems[chFiName.Index].Text = mvorschlag.Firmenname;
                item.SubItems[chMahnStM.Index].Text = mvorschlag.MahnStufe.ToString();
                item.SubItems[chAnzahlOP.Index].Text = mvorschlag.AnzahlOPs.ToString();
                item.SubItems[chBetrag.Index].Text = mvorschlag.BetragOPs.ToString("n2");
                item.SubItems[chZinsenM.Index].Text = mvorschlag.ZinsenOPs.ToString("n2");
                item.SubItems[chGebührM.Index].Text = mvorschlag.Gebühr.ToString("n2");
                item.SubItems[chLM.Index].Text = aktFirma.MahnungDate != null && aktFirma.MahnungDate.Date != new DateTime(1, 1, 1) ? aktFirma.MahnungDate.Date.ToShortDateString() : "";

                // Only the icon is recomputed; the blue colour for amounts of 0 or less is neither
                // set nor cleared, so the row keeps its earlier colour.
                if (mvorschlag.MahnStufe > maxMahnstufe)
                    item.ImageIndex = ImageIndexR;
                else if (mvorschlag.MahnStufe == maxMahnstufe)
                    item.ImageIndex = ImageIndexY;
                else
                    item.ImageIndex = ImageIndexG;


            }
        }

    }
}
