/*
 * Shows the positions of one consignment list in a details list view, either the sales side or the
 * purchase side as chosen in the constructor, and lets the user set a transfer quantity per row
 * through a single hidden decimal text box laid over the quantity column, or through an object
 * dialog for positions with object handling. EinkauflisteFüllen or VerkaufslisteFüllen stores the
 * list and builds one row per position, with the position kept in the row's Tag. Every later
 * lookup goes from Tag back to position and from position back to row by a linear scan. The check
 * methods run per-row tests first and then list-wide tests. They mark failing rows in salmon and
 * collect messages in überführungsMeldungen. The two transfer methods run those checks and then,
 * inside one database transaction, create one document per customer or supplier ID. The matching
 * fill method must run first; without a loaded list the checks return false and the transfers
 * return at once.
 */
#region Imports

using WindowsControlLibrary;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WaWi.Geschäftspartner;
using WaWi.JALRONO;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.ZephirEinrichtung;

#endregion

namespace WaWi.Belege.Konsignation
{
    public class KonsignationsListview : ZephirListView
    {
        #region Konstruktor

        /// <summary>
        /// Without a current user the method returns before Init, so no columns, no quantity text
        /// box and no settings object are created for this instance.
        /// </summary>
        public KonsignationsListview(bool Isverkauf)
        {
            if (User.Current == null)
                return;

            // Must be assigned before Init, because SpaltenFestlegen reads it to choose the
            // customer or supplier header texts.
            this.Verkauf = Isverkauf;

            Init();
        }

        #endregion

        #region Deklarationen

        ColumnHeader chBelegTyp;
        ColumnHeader chArtikelNr;
        ColumnHeader chArtikelNr2;
        ColumnHeader chBezeichnung;
        ColumnHeader chFirma;
        ColumnHeader chDatum;
        ColumnHeader chBedarf;
        ColumnHeader chBelegNummer;
        ColumnHeader chBelegNr2;
        ColumnHeader chKundenNr;
        ColumnHeader chBereitsAbgerufen;
        ColumnHeader chRestbedarf;
        ColumnHeader chAbrufmenge;
        ColumnHeader chEinheit;
        ColumnHeader chEinzelpreis;

        /// <summary>
        /// Opaque light green used for rows whose position reports IsChecked; CheckItem switches a
        /// row back to the window color when the flag is cleared.
        /// </summary>
        Color ItemCheckColor = Color.FromArgb(255, 128, 255, 128);
        /// <summary>
        /// Applied by UnstimmigkeitAnzeigenItem to rows that fail a check; a later "continue
        /// anyway" answer restores the previous color or recolors all checked rows green.
        /// </summary>
        Color ItemErrorColor = Color.LightSalmon;
        /// <summary>
        /// One editor shared by all rows: it is moved onto the selected row's quantity cell by
        /// UpdateTextboxLocation and is hidden again after validation succeeds.
        /// </summary>
        DecimalTextBox dtbAbrufmenge;
        private bool enableTextBox = true;
        ZephirEinrichtung einrichtung;
        /// <summary>
        /// Set only by EinkauflisteFüllen; the purchase-side checks and transfer return early while
        /// it is null.
        /// </summary>
        Konsignationsliste aktEinkaufsliste;
        /// <summary>
        /// Set only by VerkaufslisteFüllen; the sales-side checks and transfer return early while
        /// it is null.
        /// </summary>
        Konsignationsliste aktVerkaufsliste;
        /// <summary>
        /// Index of the row whose quantity is being edited in the text box, or -1 before any edit;
        /// DtbAbrufmengeValidieren does nothing while it is -1 or past the end of Items.
        /// </summary>
        int lastSelectedIndex = -1;

        /// <summary>
        /// Reset to false at the start of each transfer and set to true only after the database
        /// commit succeeds.
        /// </summary>
        bool überführungErfolgreich = false;
        bool Verkauf;
        /// <summary>
        /// Emptied at the start of each position check, list check, transfer and quantity
        /// validation; each message appended afterwards ends with "\r\n".
        /// </summary>
        string überführungsMeldungen;

        #endregion

        #region Events

        /// <summary>
        /// Raised by CheckItem after a row has been recolored for its position's IsChecked state,
        /// with the affected row in the event arguments.
        /// </summary>
        public event ItemCheckedEventHandler ItemChecked;
        /// <summary>
        /// Raised with null event arguments after an error text has been appended to
        /// überführungsMeldungen, so a listener can show the collected messages.
        /// </summary>
        public event EventHandler MeldungAnzeigen;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Builds a new list on every call, in display order, of the rows whose Tag position has
        /// IsChecked set; rows with any other Tag are skipped, and the state of the list view's own
        /// check boxes is not consulted.
        /// </summary>
        public List<ListViewItem> CheckedItems
        {
            get
            {
                List<ListViewItem> coll = new List<ListViewItem>();
                foreach (ListViewItem li in Items)
                {
                    if (ItemIstKonsignationslistenPosition(li))
                    {
                        if (((KonsignationslistenPosition)li.Tag).IsChecked)
                            coll.Add(li);
                    }
                }
                return coll;
            }
        }

        public bool EnableTextBox
        {
            get { return enableTextBox; }
            set { enableTextBox = value; }
        }

        public bool ÜberführungErfolgreich
        {
            get { return überführungErfolgreich; }
        }

        public string ÜberführungsMeldungen
        {
            get
            {
                return überführungsMeldungen;
            }
        }
        #endregion





        #region Methoden

        #region Item-Methoden
        /// <summary>
        /// Does nothing when the position is null or has no row; otherwise the row color follows
        /// Pos.IsChecked and listeners of ItemChecked are notified.
        /// </summary>
        private void CheckItem(KonsignationslistenPosition Pos)
        {
            if (Pos == null)
                return;

            ListViewItem item = FindByTag(Pos);
            if (item == null)
                return;
            if (Pos.IsChecked)
                item.BackColor = ItemCheckColor;
            else
                item.BackColor = SystemColors.Window;
            if (ItemChecked != null)
            {
                ItemCheckedEventArgs itemArgs = new ItemCheckedEventArgs(item);
                ItemChecked(this, itemArgs);
            }

        }

        /// <summary>
        /// Maps the purchase list's checked positions for one article ID to their rows; positions
        /// with no row are skipped. Each lookup scans all rows, so the cost grows with positions
        /// times rows.
        /// </summary>
        private List<ListViewItem> GetItemsByArtikelIDEinkauf(int ArtikelID)
        {
            List<ListViewItem> lItems = new List<ListViewItem>();
            foreach (KonsignationslistenPosition item in aktEinkaufsliste.GetCheckedPositionsByArtikelID(ArtikelID))
            {
                ListViewItem li = GetItemAusPosition(item);
                if (li != null)
                    lItems.Add(li);
            }
            return lItems;
        }

        /// <summary>
        /// Sales-side counterpart of GetItemsByArtikelIDEinkauf, reading aktVerkaufsliste.
        /// </summary>
        private List<ListViewItem> GetItemsByArtikelIDVerkauf(int ArtikelID)
        {
            List<ListViewItem> lItems = new List<ListViewItem>();
            foreach (KonsignationslistenPosition item in aktVerkaufsliste.GetCheckedPositionsByArtikelID(ArtikelID))
            {
                ListViewItem li = GetItemAusPosition(item);
                if (li != null)
                    lItems.Add(li);
            }
            return lItems;
        }

        /// <summary>
        /// Collects the rows of the purchase list's checked positions that belong to one document
        /// ID, skipping positions without a row.
        /// </summary>
        private List<ListViewItem> GetItemsByBelegIDEinkauf(int Belegid)
        {
            List<ListViewItem> lItems = new List<ListViewItem>();
            foreach (KonsignationslistenPosition item in aktEinkaufsliste.GetCheckedPositionsByBelegID(Belegid))
            {
                ListViewItem li = GetItemAusPosition(item);
                if (li != null)
                    lItems.Add(li);
            }
            return lItems;
        }

        /// <summary>
        /// Sales-side counterpart of GetItemsByBelegIDEinkauf, reading aktVerkaufsliste.
        /// </summary>
        private List<ListViewItem> GetItemsByBelegIDVerkauf(int Belegid)
        {
            List<ListViewItem> lItems = new List<ListViewItem>();
            foreach (KonsignationslistenPosition item in aktVerkaufsliste.GetCheckedPositionsByBelegID(Belegid))
            {
                ListViewItem li = GetItemAusPosition(item);
                if (li != null)
                    lItems.Add(li);
            }
            return lItems;
        }

        /// <summary>
        /// Returns null for a null row or a row whose Tag is not a position, so callers can test
        /// the result instead of the type.
        /// </summary>
        private KonsignationslistenPosition GetPositionAusItem(ListViewItem Item)
        {
            if (!ItemIstKonsignationslistenPosition(Item))
                return null;

            return (KonsignationslistenPosition)Item.Tag;
        }

        private bool ItemAusgewählt()
        {
            return (this.SelectedItems.Count > 0) || (this.SelectedIndices.Count > 0);
        }

        /// <summary>
        /// The type test is also false when Tag is null.
        /// </summary>
        private bool ItemIstKonsignationslistenPosition(ListViewItem Item)
        {
            if (Item == null) return false;
            return (Item.Tag is KonsignationslistenPosition);
        }

        /// <summary>
        /// Marks every row of the article's checked purchase positions as faulty and scrolls to
        /// each. DoEvents at the end lets the pending repaint run, so the marking is visible when
        /// the following message box opens.
        /// </summary>
        private void UnstimmigkeitAnzeigenArtikelItemsEinkauf(int ArtikelID)
        {
            foreach (ListViewItem item in GetItemsByArtikelIDEinkauf(ArtikelID))
            {
                UnstimmigkeitAnzeigenItem(item);
                this.EnsureVisible(item.Index);
            }

            Application.DoEvents();
        }

        /// <summary>
        /// Sales-side counterpart of UnstimmigkeitAnzeigenArtikelItemsEinkauf.
        /// </summary>
        private void UnstimmigkeitAnzeigenArtikelItemsVerkauf(int ArtikelID)
        {
            foreach (ListViewItem item in GetItemsByArtikelIDVerkauf(ArtikelID))
            {
                UnstimmigkeitAnzeigenItem(item);
                this.EnsureVisible(item.Index);
            }

            Application.DoEvents();
        }

        /// <summary>
        /// Marks and scrolls to all rows of one purchase document's checked positions, then lets
        /// the repaint run before a message box is shown.
        /// </summary>
        private void UnstimmigkeitAnzeigenBelegItemsEinkauf(int BelegID)
        {
            foreach (ListViewItem item in GetItemsByBelegIDEinkauf(BelegID))
            {
                UnstimmigkeitAnzeigenItem(item);
                this.EnsureVisible(item.Index);
            }

            Application.DoEvents();
        }

        /// <summary>
        /// Sales-side counterpart of UnstimmigkeitAnzeigenBelegItemsEinkauf.
        /// </summary>
        private void UnstimmigkeitAnzeigenBelegItemsVerkauf(int BelegID)
        {
            foreach (ListViewItem item in GetItemsByBelegIDVerkauf(BelegID))
            {
                UnstimmigkeitAnzeigenItem(item);
                this.EnsureVisible(item.Index);
            }

            Application.DoEvents();
        }

        /// <summary>
        /// Ignores a null row, which can come from FindByTag when the aborting position has no row.
        /// </summary>
        private void UnstimmigkeitAnzeigenItem(ListViewItem Item)
        {
            if (Item == null) return;

            Item.BackColor = ItemErrorColor;
            this.EnsureVisible(Item.Index);

            Application.DoEvents();
        }
        #endregion

        #region Init
        /// <summary>
        /// The order matters: the settings object must exist before the text box format and the
        /// later row formatting read MengenangabenNKS, and the editor is created and wired before
        /// columns are added.
        /// </summary>
        private void Init()
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            einrichtung = ZephirEinrichtung.GetEinrichtung();
            dtbAbrufmenge = new DecimalTextBox();
            dtbAbrufmenge.Hide();
            dtbAbrufmenge.TextAlign = HorizontalAlignment.Right;
            // Builds a numeric format string such as "n2" when MengenangabenNKS is 2, so the
            // editor shows the same number of decimals as the quantity cells.
            dtbAbrufmenge.Format = "n" + einrichtung.MengenangabenNKS.ToString();
            this.Controls.Add(dtbAbrufmenge);
            FontHeight = 10;

            dtbAbrufmenge.Validating += new CancelEventHandler(dtbAbrufmenge_Validating);
            dtbAbrufmenge.Validated += new EventHandler(dtbAbrufmenge_Validated);
            dtbAbrufmenge.KeyDown += new KeyEventHandler(dtbAbrufmenge_KeyDown);
            // Scrolling moves rows under the overlaid editor, so it is repositioned on each scroll
            // event.
            IsScrolled += new ScrollEventHandler(KonsignationsListView_IsScrolled);


            this.AllowColumnReorder = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FullRowSelect = true;
            this.GridLines = true;
            this.HideSelection = false;
            this.Location = new System.Drawing.Point(3, 17);
            this.Name = "KonsignationsListView";
            // OnItemActivate refuses to open the quantity editor while Protected is true.
            this.Protected = false;
            this.Size = new System.Drawing.Size(953, 492);
            this.TabIndex = 0;
            this.UseCompatibleStateImageBehavior = false;
            this.View = System.Windows.Forms.View.Details;

            SpaltenFestlegen();
        }

        /// <summary>
        /// Creates the fifteen columns, gives them translated headers and widths, adds them, and
        /// assigns a value type to each column. The customer number and the quantity columns get
        /// their header text afterwards, depending on the side.
        /// </summary>
        private void SpaltenFestlegen()
        {
            chBelegTyp = new ColumnHeader();
            chArtikelNr = new ColumnHeader();
            chArtikelNr2 = new ColumnHeader();
            chBezeichnung = new ColumnHeader();
            chKundenNr = new ColumnHeader();
            chFirma = new ColumnHeader();
            chDatum = new ColumnHeader();
            chBedarf = new ColumnHeader();
            chBereitsAbgerufen = new ColumnHeader();
            chRestbedarf = new ColumnHeader();
            chBelegNummer = new ColumnHeader();
            chBelegNr2 = new ColumnHeader();
            chAbrufmenge = new ColumnHeader();
            chEinheit = new ColumnHeader();
            chEinzelpreis = new ColumnHeader();

            chBelegTyp.Text = Sprachtools.Translate("Belegtyp");
            chBelegTyp.Width = 112;

            chArtikelNr.Text = Sprachtools.Translate("Art. Nr.");
            chArtikelNr.Width = 112;

            chArtikelNr2.Text = Sprachtools.Translate("Art. Nr.2");
            chArtikelNr2.Width = 117;

            chBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
            chBezeichnung.Width = 184;

            chKundenNr.Width = 98;

            chFirma.Text = Sprachtools.Translate("Firma");
            chFirma.Width = 83;

            chDatum.Text = Sprachtools.Translate("Datum");
            chDatum.Width = 89;

            chBedarf.Width = 76;
            chBedarf.TextAlign = HorizontalAlignment.Right;

            chBereitsAbgerufen.Width = 73;
            chBereitsAbgerufen.TextAlign = HorizontalAlignment.Right;

            chRestbedarf.Width = 74;
            chRestbedarf.TextAlign = HorizontalAlignment.Right;

            chAbrufmenge.Width = 88;
            chAbrufmenge.TextAlign = HorizontalAlignment.Right;

            chEinheit.Text = Sprachtools.Translate("Einheit");
            chEinheit.Width = 50;

            chEinzelpreis.Text = Sprachtools.Translate("Einzelpreis");
            chEinzelpreis.Width = 50;

            chBelegNummer.Text = Sprachtools.Translate("Belegnummer");
            chBelegNummer.Width = 90;

            chBelegNr2.Text = Sprachtools.Translate("Beleg Nr.2");
            chBelegNr2.Width = 90;

            // The same columns carry different meanings per side: on sales they hold customer
            // number, demand, already called off, remaining demand and call-off quantity; on
            // purchase they hold supplier number, stock, already consumed, remaining stock and
            // consumption quantity.
            if (Verkauf)
            {
                chKundenNr.Text = Sprachtools.Translate("Kunden-Nr");
                chBedarf.Text = Sprachtools.Translate("Bedarf");
                chBereitsAbgerufen.Text = Sprachtools.Translate("Bereits abgerufen");
                chRestbedarf.Text = Sprachtools.Translate("Restbedarf");
                chAbrufmenge.Text = Sprachtools.Translate("Abrufmenge");
            }
            else
            {
                chKundenNr.Text = Sprachtools.Translate("Lieferanten-Nr");
                chBedarf.Text = Sprachtools.Translate("Bestand");
                chBereitsAbgerufen.Text = Sprachtools.Translate("Bereits verbraucht");
                chRestbedarf.Text = Sprachtools.Translate("Restbestand");
                chAbrufmenge.Text = Sprachtools.Translate("Verbrauchsmenge");
            }

            // Column Index values come from this order, not from the declaration order:
            // Einzelpreis is added before Einheit, and chBelegTyp gets index 0 while chBelegNr2
            // gets index 14.
            this.Columns.AddRange(new ColumnHeader[] {
            chBelegTyp,
            chArtikelNr,
            chArtikelNr2,
            chBezeichnung,
            chKundenNr,
            chFirma,
            chDatum,
            chBedarf,
            chBereitsAbgerufen,
            chRestbedarf,
            chAbrufmenge,
            chEinzelpreis,
            chEinheit,
            
            
            chBelegNummer,
            chBelegNr2});

            // The array is sized to the column count and filled through each header's Index, so
            // every type lands on its column whatever order AddRange used.
            ZephirColumnTypes[] coltyp = new ZephirColumnTypes[Columns.Count];
            coltyp[chBelegTyp.Index] = ZephirColumnTypes.Text;
            coltyp[chArtikelNr.Index] = ZephirColumnTypes.Number;
            coltyp[chArtikelNr2.Index] = ZephirColumnTypes.Number;
            coltyp[chBezeichnung.Index] = ZephirColumnTypes.Text;
            coltyp[chKundenNr.Index] = ZephirColumnTypes.Number;
            coltyp[chFirma.Index] = ZephirColumnTypes.Text;
            coltyp[chDatum.Index] = ZephirColumnTypes.Date;
            coltyp[chBedarf.Index] = ZephirColumnTypes.OtherNumber;
            coltyp[chBereitsAbgerufen.Index] = ZephirColumnTypes.OtherNumber;
            coltyp[chRestbedarf.Index] = ZephirColumnTypes.OtherNumber;
            coltyp[chAbrufmenge.Index] = ZephirColumnTypes.OtherNumber;
            coltyp[chEinzelpreis.Index] = ZephirColumnTypes.OtherNumber;
            coltyp[chEinheit.Index] = ZephirColumnTypes.Text;

            coltyp[chBelegNummer.Index] = ZephirColumnTypes.Number;
            coltyp[chBelegNr2.Index] = ZephirColumnTypes.Number;

            this.SetColumnTypes(coltyp);
        }

        #endregion

        #region Laden
        /// <summary>
        /// Replaces the purchase list reference and rebuilds all rows. The items are built before
        /// the view is cleared, and they are added in one range between BeginUpdate and EndUpdate
        /// before sorting. The sales list reference is left as it was.
        /// </summary>
        public void EinkauflisteFüllen(Konsignationsliste Liste)
        {
            aktEinkaufsliste = Liste;
            List<ListViewItem> lliItems = new List<ListViewItem>();
            foreach (KonsignationslistenPosition Pos in Liste.Positionen.Values)
            {
                // One empty string per column creates every subitem up front, so FülleListviewItem
                // can address each cell through its column's Index.
                ListViewItem li = new ListViewItem(new string[this.Columns.Count]);
                FülleListviewItem(li, Pos, false);
                lliItems.Add(li);
            }
            this.Items.Clear();
            BeginUpdate();
            this.Items.AddRange(lliItems.ToArray());
            EndUpdate();
            SortBy();
        }

        /// <summary>
        /// Sales-side counterpart of EinkauflisteFüllen: stores aktVerkaufsliste and fills the rows
        /// with Verkauf set to true.
        /// </summary>
        public void VerkaufslisteFüllen(Konsignationsliste Liste)
        {
            aktVerkaufsliste = Liste;
            List<ListViewItem> lliItems = new List<ListViewItem>();
            foreach (KonsignationslistenPosition Pos in Liste.Positionen.Values)
            {
                ListViewItem li = new ListViewItem(new string[this.Columns.Count]);
                FülleListviewItem(li, Pos, true);
                lliItems.Add(li);
            }
            this.Items.Clear();
            BeginUpdate();
            this.Items.AddRange(lliItems.ToArray());
            EndUpdate();
            SortBy();
        }

        /// <summary>
        /// The Verkauf parameter, not the field, decides here between customer and supplier number,
        /// the sales or purchase price format, and whether the quantity cell is prefilled. Setting
        /// Tag to the position is required, because every lookup in this class works through Tag.
        /// </summary>
        private void FülleListviewItem(ListViewItem Lvi, KonsignationslistenPosition Pos, bool Verkauf)
        {
            if (Lvi == null) return;
            if (Pos == null) return;

            int NKS = einrichtung.MengenangabenNKS;

            if (Verkauf)
            {
                Lvi.SubItems[chBelegTyp.Index].Text = BelegeToolkit.BelegTypKurzzeichen(Pos.BelegTyp);
            }
            else
            {
                Lvi.SubItems[chBelegTyp.Index].Text = BelegeToolkit.BelegTypKurzzeichen(Pos.BelegTyp);
            }

            Lvi.SubItems[chArtikelNr.Index].Text = Pos.ArtikelNr;
            Lvi.SubItems[chArtikelNr2.Index].Text = Pos.ArtikelNr2;
            Lvi.SubItems[chBezeichnung.Index].Text = Pos.ArtikelBezeichnung;
            if (Verkauf)
            {
                // A number of 0 is shown as an empty cell instead of "0"; the supplier branch
                // below does the same.
                Lvi.SubItems[chKundenNr.Index].Text = Pos.KundenNr != 0 ? Pos.KundenNr.ToString() : "";
            }
            else
            {
                Lvi.SubItems[chKundenNr.Index].Text = Pos.LieferantNr != 0 ? Pos.LieferantNr.ToString() : "";
            }

            Lvi.SubItems[chFirma.Index].Text = Pos.Firma;
            Lvi.SubItems[chDatum.Index].Text = Pos.Datum != null ? Pos.Datum.Date.ToShortDateString() : "";
            // Demand, already called off and remaining demand all use the configured quantity
            // decimals; for example with NKS 3, 12.5 is shown as "12.500" in the current culture.
            Lvi.SubItems[chBedarf.Index].Text = Pos.Bedarf.ToString("n" + NKS.ToString());
            Lvi.SubItems[chBereitsAbgerufen.Index].Text = Pos.BereitsAbgerufen.ToString("n" + NKS.ToString());
            Lvi.SubItems[chRestbedarf.Index].Text = Pos.Restbedarf.ToString("n" + NKS.ToString());
            // Only purchase rows start with a value in the quantity column, taken from the
            // consumption object list's quantity; sales rows keep that cell empty until a quantity
            // is entered.
            if (!Verkauf)
                Lvi.SubItems[chAbrufmenge.Index].Text = Pos.verbrauchsobjektliste.menge.ToString("n" + NKS.ToString());
            // The unit text is read through ZJson from the position's unit value, using the
            // current user's ISO 639-2/B language code.
            Lvi.SubItems[chEinheit.Index].Text = new ZJson(User.Current.ISO639_2B, Pos.Einheit).GetString();
            Lvi.SubItems[chEinzelpreis.Index].Text = !Verkauf ? Format.Einzelpreis(Pos.Einzelpreis, ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS) : Format.EinzelpreisVK(Pos.Einzelpreis, ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK);
            Lvi.SubItems[chBelegNummer.Index].Text = Pos.BelegNummer;
            Lvi.SubItems[chBelegNr2.Index].Text = Pos.BelegNr2;
            Lvi.Tag = Pos;

            // Only checked positions are colored; other rows keep the default background of a new
            // item.
            if (Pos.IsChecked)
            {
                Lvi.BackColor = ItemCheckColor;
            }
        }

        #endregion


        #region Item-/Positsion-Returns

        /// <summary>
        /// Returns 0 when nothing is selected; otherwise it returns the stored Abrufmenge of the
        /// first selected row's position, not the cell text.
        /// </summary>
        private decimal GetAusgewählteAbrufmengeDecimal()
        {
            if (!ItemAusgewählt()) return 0;
            return GetItemAbrufmenge(this.SelectedItems[0]);
        }

        private decimal GetItemAbrufmenge(ListViewItem Item)
        {
            if (!ItemIstKonsignationslistenPosition(Item)) return 0;
            return ((KonsignationslistenPosition)Item.Tag).Abrufmenge;
        }

        /// <summary>
        /// Scans all rows and returns the first one whose Tag position is Equal to Pos, or null.
        /// Pos must not be null, because Equals is called on it.
        /// </summary>
        private ListViewItem GetItemAusPosition(KonsignationslistenPosition Pos)
        {
            foreach (ListViewItem li in this.Items)
            {
                if (ItemIstKonsignationslistenPosition(li))
                {
                    KonsignationslistenPosition temppos = (KonsignationslistenPosition)li.Tag;
                    if (Pos.Equals(temppos))
                    {
                        return li;
                    }
                }
            }
            return null;
        }
        #endregion


        #region Prüfung
        /// <summary>
        /// Checks the checked rows in display order and stops at the first failing one, then runs
        /// the document-level checks. Because each check empties überführungsMeldungen before it
        /// starts, after a failure the text holds only that failure's message.
        /// </summary>
        public bool EinkaufslisteÜberprüfen()
        {
            if (aktEinkaufsliste == null) return false;

            foreach (var Item in this.CheckedItems)
            {
                KonsignationslistenPosition Pos = GetPositionAusItem(Item);
                if (Pos != null)
                {
                    if (!PositionÜberprüfen(Pos, Item))
                        return false;
                }
            }

            if (!KompletteListeEinkaufÜberprüfen())
                return false;

            return true;
        }

        /// <summary>
        /// Sales-side counterpart of EinkaufslisteÜberprüfen, ending with the sales list checks.
        /// </summary>
        public bool LieferscheinlisteÜberprüfen()
        {
            if (aktVerkaufsliste == null) return false;

            foreach (var Item in this.CheckedItems)
            {
                KonsignationslistenPosition Pos = GetPositionAusItem(Item);
                if (Pos != null)
                {
                    if (!PositionÜberprüfen(Pos, Item))
                        return false;
                }
            }

            if (!KompletteListeVerkaufÜberprüfen())
                return false;

            return true;
        }

        /// <summary>
        /// The negative-stock check returns a text in the form "message#caption". A failing check
        /// with text shows an error and fails. A failing check with empty text passes. A passing
        /// check with text asks the user: Yes restores the row color and passes, and No keeps the
        /// row marked and fails.
        /// </summary>
        private bool PositionÜberprüfen(KonsignationslistenPosition Klpos, ListViewItem Item)
        {
            IArtikelPosition Pos = Klpos.Artikelposition;
            IBeleg Beleg = Pos.Beleg;
            string strText = string.Empty;

            überführungsMeldungen = string.Empty;

            if (!Klpos.ÜberprüfeNegativbestand(Pos, ref strText))
            {
                if (!string.IsNullOrEmpty(strText))
                {
                    UnstimmigkeitAnzeigenItem(Item);
                    // The text must contain a '#', because meldungen[1] is used as the message box
                    // caption.
                    string[] meldungen = strText.Split('#');
                    MessageBox.Show(this, meldungen[0], meldungen[1], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    meldungen[0] += "\r\n";
                    überführungsMeldungen += meldungen[0];
                    return false;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(strText))
                {
                    Color SavedItemColor = Item.BackColor;
                    UnstimmigkeitAnzeigenItem(Item);
                    string[] meldungen = strText.Split('#');
                    // The translated question suffix is appended to the warning, so the Yes/No
                    // answer decides whether this position blocks the transfer.
                    if (MessageBox.Show(this, meldungen[0] + VorgangDennochFortsetzenString(), meldungen[1], MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                    {
                        meldungen[0] += "\r\n";
                        überführungsMeldungen += meldungen[0];
                        return false;
                    }
                    else
                        Item.BackColor = SavedItemColor;
                }
            }

            return true;
        }

        /// <summary>
        /// For each document ID the checks run in this order: the document must be closed, the
        /// customer must have no delivery block, the contract document must be due, and a
        /// complete-delivery marking asks for confirmation. Each article ID is then checked for
        /// negative stock. The first refusal ends the check with false.
        /// </summary>
        private bool KompletteListeVerkaufÜberprüfen()
        {
            string strText = string.Empty;
            überführungsMeldungen = string.Empty;

            Belegüberführung bü = new Belegüberführung();

            foreach (int BelegID in aktVerkaufsliste.BelegIdList)
            {
                IBeleg Beleg = BelegController.BelegLaden(BelegID);

                if (!aktVerkaufsliste.ÜberprüfeNurAbgeschlosseneÜberführbar(Beleg))
                {
                    UnstimmigkeitAnzeigenBelegItemsVerkauf(Beleg.ID);
                    strText = Sprachtools.Translate("Überführung von nicht abgeschlossenen Belegen ist nicht zulässig.");
                    MessageBox.Show(this, strText, Sprachtools.Translate("Beleg noch nicht abgeschlossen"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    strText += "\r\n";
                    überführungsMeldungen += strText;
                    return false;
                }

                if (!aktVerkaufsliste.ÜberprüfeLiefersperre(Beleg))
                {
                    UnstimmigkeitAnzeigenBelegItemsVerkauf(Beleg.ID);
                    strText = Sprachtools.Translate("Der zugeordnete Kunde {0} besitzt eine Liefersperre. Es kann kein Abruf erstellt werden.", Beleg.Geschäftspartner.FirmBez1);
                    MessageBox.Show(this, strText, Sprachtools.Translate("Kunde besitzt Liefersperre"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    strText += "\r\n";
                    überführungsMeldungen += strText;
                    return false;
                }

                // This test fails without adding a message or marking rows here.
                if (!bü.VertragsBelegFälligTest(Beleg))
                {
                    return false;
                }

                if (!aktVerkaufsliste.ÜberprüfeKomplettlieferung(Beleg))
                {
                    UnstimmigkeitAnzeigenBelegItemsVerkauf(Beleg.ID);
                    strText = Sprachtools.Translate("Dieser Beleg ({0}) ist mit \"Komplettüberführung\" markiert. Möchten Sie trotzdem eine mögliche Teillieferung erstellen?", Beleg.BelegNummer);
                    if (MessageBox.Show(this, strText + VorgangDennochFortsetzenString(), Sprachtools.Translate("Beleg als Komplettlieferung markiert."), MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                    {
                        strText += "\r\n";
                        überführungsMeldungen += strText;
                        return false;
                    }
                    else
                        ItemsEinfärbenVerkauf(ItemCheckColor);
                }
            }

            foreach (int ArtikelID in aktVerkaufsliste.ArtikelIdList)
            {
                Artikel.Artikelstamm.Artikel Art = Artikel.Artikelstamm.Artikel.Load(ArtikelID);

                if (!aktVerkaufsliste.PrüfeArtikelAufNegativenLagerbestand(Art, ref strText))
                {
                    // A failed stock check without text does not block: the article is skipped and
                    // the loop goes on with the next one.
                    if (string.IsNullOrEmpty(strText))
                        continue;

                    UnstimmigkeitAnzeigenArtikelItemsVerkauf(ArtikelID);
                    string[] meldungen = strText.Split('#');

                    MessageBox.Show(this, meldungen[0], meldungen[1], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    meldungen[0] += "\r\n";
                    überführungsMeldungen += meldungen[0];
                    return false;
                }

                if (!string.IsNullOrEmpty(strText))
                {
                    UnstimmigkeitAnzeigenArtikelItemsVerkauf(ArtikelID);
                    // The text is split into message and caption pairs; for example
                    // "A#Warning#B#Note" asks two questions. An odd number of parts would leave
                    // the last message without a caption.
                    string[] meldungen = strText.Split('#');

                    // The loop steps through the split text in pairs: meldungen[i] is shown as the
                    // message and meldungen[i + 1] as the caption.
                    for (int i = 0; i < meldungen.Length; i += 2)
                    {
                        if (MessageBox.Show(this, meldungen[i] + VorgangDennochFortsetzenString(), meldungen[i + 1], MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        {
                            meldungen[i] += "\r\n";
                            überführungsMeldungen += meldungen[i];
                            return false;
                        }
                    }

                    // Reached only after every warning for the article was answered Yes, so the
                    // article's salmon marking is replaced by the normal checked color.
                    ItemsEinfärbenVerkauf(ItemCheckColor);
                }
            }

            return true;
        }

        /// <summary>
        /// The purchase side checks only that each document of the list is closed; it has no
        /// delivery block, due date or stock checks.
        /// </summary>
        private bool KompletteListeEinkaufÜberprüfen()
        {
            string strText = string.Empty;
            überführungsMeldungen = string.Empty;
            Belegüberführung bü = new Belegüberführung();

            foreach (int BelegID in aktEinkaufsliste.BelegIdList)
            {
                IBeleg Beleg = BelegController.BelegLaden(BelegID);

                if (!aktEinkaufsliste.ÜberprüfeNurAbgeschlosseneÜberführbar(Beleg))
                {
                    UnstimmigkeitAnzeigenBelegItemsEinkauf(Beleg.ID);
                    strText = Sprachtools.Translate("Überführung von nicht abgeschlossenen Belegen ist nicht zulässig.");
                    MessageBox.Show(this, strText, Sprachtools.Translate("Beleg noch nicht abgeschlossen"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    strText += "\r\n";
                    überführungsMeldungen += strText;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The translated question starts with line breaks so it stands as its own paragraph below
        /// the message it is appended to.
        /// </summary>
        private string VorgangDennochFortsetzenString()
        {
            return Sprachtools.Translate("\r\n\nSoll der Vorgang dennoch fortgesetzt werden?");
        }

        private string VorgangFortsetzenString()
        {
            return Sprachtools.Translate("\r\n\nSoll der Vorgang fortgesetzt werden?");
        }

        #endregion

        #endregion

        #region Überführung


        /// <summary>
        /// Has the signature of a background worker handler, but the whole body is marshalled to
        /// the control's thread. This keeps the message boxes, list access and database calls on
        /// the UI thread, while DoEvents keeps the progress display repainting. The refresh timer
        /// is off during the run, and the finally block turns it back on, also after each early
        /// return. Checks, confirmation, one call-off per customer ID and the commit run in this
        /// order; any refusal or abort leaves überführungErfolgreich false.
        /// </summary>
        public void PositionenInNeuenAbrufÜberführen(ZephirBackgroundWorker worker, DoWorkEventArgs e)
        {
            if (aktVerkaufsliste == null) return;

            überführungsMeldungen = string.Empty;

            Multithreading.InvokeIfRequired(this, () =>
            {
                TimerThreadManager.DisableTimer();
                worker.SetText(Sprachtools.Translate("Abrufe werden generiert..."));
                überführungErfolgreich = false;
                // Cancellation is switched off so the transfer cannot be stopped between customers
                // once the transaction is open.
                worker.WorkerSupportsCancellation = false;
                Application.DoEvents();

                try
                {
                    // Failed checks return before any transaction is started, so nothing needs to
                    // be rolled back.
                    if (!LieferscheinlisteÜberprüfen())
                        return;

                    try
                    {
                        string strText = string.Empty;
                        int MaxValue = aktVerkaufsliste.KundenIDList.Count;
                        // With no customer IDs the method returns silently, without confirmation
                        // or transaction.
                        if (MaxValue > 0)
                        {
                            if (aktVerkaufsliste.KundenIDList.Count == 1)
                                strText = Sprachtools.Translate("Es wird ein Abruf erstellt.") + VorgangFortsetzenString();
                            else
                                strText = Sprachtools.Translate("Es werden {0} Abrufe erstellt.",
                                                                aktVerkaufsliste.KundenIDList.Count) + VorgangFortsetzenString();
                        }
                        else
                            return;

                        if (MessageBox.Show(this, strText, Sprachtools.Translate("Abrufe generieren"), MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                            return;

                        int i = 1;
                        worker.SetValue(i);
                        worker.SetMaximum(MaxValue);

                        dbConn.BeginTransaction();
                        // Initialisiere runs inside the transaction, right before the first
                        // call-off is created.
                        aktVerkaufsliste.Initialisiere();

                        foreach (int KundenID in aktVerkaufsliste.KundenIDList)
                        {
                            // i counts the customers for the progress text; with three customers
                            // it reads "Abruf 1 von 3" up to "Abruf 3 von 3".
                            worker.SetText(Sprachtools.Translate("Abrufe werden generiert...") + "\r\n\r\n\r" + Sprachtools.Translate("Abruf ") + i.ToString() + Sprachtools.Translate(" von ") + MaxValue.ToString());

                            Kunden Kunde = new Kunden(KundenID);
                            // On failure the list reports the position it stopped at and an abort
                            // text in "message#caption" form. That row is marked, the text is
                            // shown, and the whole transaction is rolled back, including call-offs
                            // already created for earlier customers.
                            if (!aktVerkaufsliste.AbrufErzeugen(KundenID, Kunde))
                            {
                                ListViewItem item = this.FindByTag(aktVerkaufsliste.AktPosition);
                                UnstimmigkeitAnzeigenItem(item);
                                string[] Meldungen = aktVerkaufsliste.AbortMessage.Split('#');
                                MessageBox.Show(this, Meldungen[0], Meldungen[1], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                dbConn.Rollback();
                                return;
                            }

                            worker.Increment(1);
                            i++;
                            Application.DoEvents();
                        }

                        // The flag is set after Commit; if Commit throws, the inner catch rolls
                        // back and rethrows, and the flag stays false.
                        dbConn.Commit();
                        überführungErfolgreich = true;

                        if (überführungErfolgreich)
                        {
                            if (MaxValue == 1)
                                MessageBox.Show(this, Sprachtools.Translate("Alle ausgewählten Positionen wurden erfolgreich in einen Abruf überführt. Sie können anschließend den Abruf unter Verkaufsbelege in eine Ausgangsrechnungen übergeben."),
                                    Sprachtools.Translate("Lieferscheinpositionen erfolgreich überführt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            else if (MaxValue > 1)
                                MessageBox.Show(this, Sprachtools.Translate("Alle ausgewählten Positionen wurden erfolgreich in entsprechende Abrufe überführt. Sie können anschließend die Abrufe unter Verkaufsbelege in Ausgangsrechnungen übergeben."),
                                    Sprachtools.Translate("Lieferscheinpositionen erfolgreich überführt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Rolls back and passes only the message text on as an
                        // ApplicationException, which the outer handler turns into a notification.
                        dbConn.Rollback();
                        throw new ApplicationException(ex.Message);
                    }
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Fehler beim Überführen der Lieferscheinpositionen in einen neuen Abruf:\n\n\r") + ex.Message);
                }
                finally
                {
                    TimerThreadManager.EnableTimer();
                }
            });
        }




        /// <summary>
        /// Purchase-side counterpart of PositionenInNeuenAbrufÜberführen. After
        /// EinkaufslisteÜberprüfen it creates one consumption report per supplier ID through
        /// VerbrauchsmeldungErzeugen, inside one transaction, all on the control's thread with the
        /// timer off. A refused check, a zero count or a No answer returns before the transaction
        /// starts.
        /// </summary>
        public void PositionenInNeueVerbauchsmeldungÜberführen(ZephirBackgroundWorker worker, DoWorkEventArgs e)
        {
            if (aktEinkaufsliste == null) return;

            überführungsMeldungen = string.Empty;

            Multithreading.InvokeIfRequired(this, () =>
            {
                TimerThreadManager.DisableTimer();
                worker.SetText(Sprachtools.Translate("Verbrauchsmeldungen werden generiert..."));
                überführungErfolgreich = false;
                worker.WorkerSupportsCancellation = false;
                Application.DoEvents();

                try
                {
                    if (!EinkaufslisteÜberprüfen())
                        return;

                    try
                    {
                        string strText = string.Empty;
                        int MaxValue = aktEinkaufsliste.LieferantIDList.Count;
						if (MaxValue > 0)
                        {
                            if (aktEinkaufsliste.LieferantIDList.Count == 1)
                                strText = Sprachtools.Translate("Es wird ein Konsignationsverbrauch erstellt.") + VorgangFortsetzenString();
                            else
                                strText = Sprachtools.Translate("Es werden {0} Verbrauchsmeldungen erstellt.",
                                                                aktEinkaufsliste.LieferantIDList.Count) + VorgangFortsetzenString();
                        }
                        else
                            return;

                        if (MessageBox.Show(this, strText, Sprachtools.Translate("Verbrauchsmeldungen generieren"), MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                            return;

                        int i = 1;
                        worker.SetValue(i);
                        worker.SetMaximum(MaxValue);

                        dbConn.BeginTransaction();
                        aktEinkaufsliste.Initialisiere();

                        foreach (int LieferantenID in aktEinkaufsliste.LieferantIDList)
                        {
                            worker.SetText(Sprachtools.Translate("Verbrauchsmeldungen werden generiert...") + "\r\n\r\n\r" + Sprachtools.Translate("Verbrauchsmeldung ") + i.ToString() + Sprachtools.Translate(" von ") + MaxValue.ToString());

                            Lieferant Lfrt = new Lieferant(LieferantenID);
                            // A failing supplier marks the aborting position's row, shows the
                            // "message#caption" abort text and rolls back all reports created so
                            // far.
                            if (!aktEinkaufsliste.VerbrauchsmeldungErzeugen(LieferantenID, Lfrt))
                            {
                                ListViewItem item = this.FindByTag(aktEinkaufsliste.AktPosition);
                                UnstimmigkeitAnzeigenItem(item);
                                string[] Meldungen = aktEinkaufsliste.AbortMessage.Split('#');
                                MessageBox.Show(this, Meldungen[0], Meldungen[1], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                dbConn.Rollback();
                                return;
                            }
                            
                            worker.Increment(1);
                            i++;
                            Application.DoEvents();
                        }

                        // überführungErfolgreich becomes true only when Commit returns; an
                        // exception from Commit goes to the inner catch, which rolls back.
                        dbConn.Commit();
                        überführungErfolgreich = true;

                        if (überführungErfolgreich)
                        {
                            if (MaxValue == 1)
                                MessageBox.Show(this, Sprachtools.Translate("Alle ausgewählten Positionen wurden erfolgreich in einen Konsignationsverbrauch überführt. Sie können anschließend den Konsignationsverbrauch unter Einkaufsbelege in eine Eingangsrechnung übergeben."),
                                    Sprachtools.Translate("Einkaufspositionen erfolgreich überführt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            else if (MaxValue > 1)
                                MessageBox.Show(this, Sprachtools.Translate("Alle ausgewählten Positionen wurden erfolgreich in entsprechende Konsignationsverbrauche überführt. Sie können anschließend die Konsignationsverbrauche unter Einkaufsbelege in Eingangsrechnungen übergeben."),
                                    Sprachtools.Translate("Einkaufspositionen erfolgreich überführt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    catch (Exception ex)
                    {
                        dbConn.Rollback();
                        throw new ApplicationException(ex.Message);
                    }
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Fehler beim Überführen der Einkaufspositionen in einen neuen Konsignationsverbrauch:\n\n\r") + ex.Message);
                }
                finally
                {
                    TimerThreadManager.EnableTimer();
                }
            });
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Public entry for the form to re-place the quantity editor, for example after a layout
        /// change.
        /// </summary>
        public void UpdateControls()
        {
            UpdateTextboxLocation();
        }

        /// <summary>
        /// Places the editor over the first selected row's quantity cell. X is the sum of the
        /// widths of all columns displayed before the quantity column, taken in display order from
        /// GetColumnOrder, minus the horizontal scroll offset. With the initial widths and order
        /// that is 112+112+117+184+98+83+89+76+73+74 = 1018 pixels. Nothing happens when no row is
        /// selected.
        /// </summary>
        private void UpdateTextboxLocation()
        {
            if (this.SelectedItems.Count == 0)
                return;

            int X = 0;
            int Y = 0;

            int[] ColOrder = GetColumnOrder();
            // The loop also ends after the last column if the quantity column is not found, and X
            // is then the total width.
            for (int i = 0; i < Columns.Count && Columns[ColOrder[i]] != chAbrufmenge; i++)
            {
                X += Columns[ColOrder[i]].Width;
            }
            X -= ScrollBarOffsetX();

            Y = this.SelectedItems[0].Bounds.Y;

            dtbAbrufmenge.Location = new Point(X, Y);
            dtbAbrufmenge.Width = chAbrufmenge.Width;
            dtbAbrufmenge.Height = base.ItemHeight;
        }

        #endregion

        #region Servicemethoden

        private void ItemsEinfärbenEinkauf(Color Color)
        {
            foreach (KonsignationslistenPosition item in aktEinkaufsliste.CheckedPositions.Values)
            {
                ListViewItem lvi = GetItemAusPosition(item);
                lvi.BackColor = Color;
            }
        }

        /// <summary>
        /// Recolors the rows of all checked sales positions. Every checked position is expected to
        /// have a row, because the lookup result is used without a null test.
        /// </summary>
        private void ItemsEinfärbenVerkauf(Color Color)
        {
            foreach (KonsignationslistenPosition item in aktVerkaufsliste.CheckedPositions.Values)
            {
                ListViewItem lvi = GetItemAusPosition(item);
                lvi.BackColor = Color;
            }
        }

        #endregion

        #region Eventhandler

        private void dtbAbrufmenge_KeyDown(object sender, KeyEventArgs args)
        {
            // The configured save key validates the typed quantity without leaving the box; the
            // result of the validation is not used here.
            if (args.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Save))
            {
                DtbAbrufmengeValidieren();
            }
        }


        /// <summary>
        /// Runs only when Validating was not cancelled, so the editor disappears only after an
        /// accepted or error-handled value.
        /// </summary>
        private void dtbAbrufmenge_Validated(object sender, EventArgs e)
        {
            dtbAbrufmenge.Visible = false;
        }

        private void dtbAbrufmenge_Validating(object sender, CancelEventArgs e)
        {
            // DtbAbrufmengeValidieren returns true for a rejected value, and setting Cancel keeps
            // the focus in the editor.
            e.Cancel = DtbAbrufmengeValidieren();
        }

        /// <summary>
        /// Returns true only when the value is out of range, which keeps the editor open. The lower
        /// bound is the box's MinValue, and the upper bound is the remaining demand. Purchase
        /// positions are also limited by the consumption quantity: with Restbedarf 10 and menge 6,
        /// an entry of 8 is refused and reset to 6, while a sales position would accept 8.
        /// </summary>
        private bool DtbAbrufmengeValidieren()
        {
            if (lastSelectedIndex == -1 || lastSelectedIndex >= Items.Count || !ItemAusgewählt())
                return false;

            überführungsMeldungen = string.Empty;
            ListViewItem Item = Items[lastSelectedIndex];
            if (!ItemIstKonsignationslistenPosition(Item)) return false;
            KonsignationslistenPosition Pos = (KonsignationslistenPosition)Item.Tag;

            bool isLessThanMinValue = (dtbAbrufmenge.Value < dtbAbrufmenge.MinValue);
            bool isGreaterThanMaxValue;
            // The document type of the position decides the bound, not the side chosen in the
            // constructor.
            if (BelegTypen.IsEinkaufbeleg(Pos.BelegTyp))
                isGreaterThanMaxValue = (dtbAbrufmenge.Value > Pos.Restbedarf) || (dtbAbrufmenge.Value > Pos.verbrauchsobjektliste.menge);
            else
                isGreaterThanMaxValue = (dtbAbrufmenge.Value > Pos.Restbedarf);

            try
            {


                if (!isLessThanMinValue && !isGreaterThanMaxValue)
                {
                    // Storing the quantity can raise the exceptions caught below; the cell text,
                    // hiding and recoloring happen only after it was stored.
                    Pos.Abrufmenge = dtbAbrufmenge.Value;
                    Items[lastSelectedIndex].SubItems[chAbrufmenge.Index].Text = dtbAbrufmenge.Value.ToString("n" + einrichtung.MengenangabenNKS.ToString());
                    dtbAbrufmenge.Hide();
                    this.Refresh();
                    Items[lastSelectedIndex].Selected = true;
                    CheckItem(Pos);
                    this.Focus();
                    // False means the value was accepted, so Validating lets the focus move on and
                    // Validated hides the box.
                    return false;
                }
                else
                {
                    if (isLessThanMinValue)
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Die zu überführende Menge darf nicht kleiner sein als {0}.", dtbAbrufmenge.MinValue),
                            Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        dtbAbrufmenge.Value = dtbAbrufmenge.MinValue;
                    }
                    else if (isGreaterThanMaxValue)
                    {

                        MessageBox.Show(this, Sprachtools.Translate("Die zu überführende Menge darf für diese Position nicht größer sein als ihre {0}.", BelegTypen.IsEinkaufbeleg(Pos.BelegTyp) ? Sprachtools.Translate("Verbrauchsmenge") : Sprachtools.Translate("Restmenge") ),
                           Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        // The box is reset to the highest allowed value for the position's side,
                        // so the user can confirm it right away.
                        dtbAbrufmenge.Value = BelegTypen.IsEinkaufbeleg(Pos.BelegTyp) ? Pos.verbrauchsobjektliste.menge : Pos.Restbedarf;
                    }
                    dtbAbrufmenge.SelectAll();
                    dtbAbrufmenge.Focus();
                    Items[lastSelectedIndex].Selected = true;
                    return true;
                }
            }
            catch (ZephirIllegalOperationException ex)
            {
                decimal d = 0;
                // Restores the last value shown in the cell, parsed with the current culture; text
                // that does not parse gives 0.
                dtbAbrufmenge.Value = decimal.TryParse(Items[lastSelectedIndex].SubItems[chAbrufmenge.Index].Text, out d) ? d : 0;
                dtbAbrufmenge.SelectAll();
                dtbAbrufmenge.Focus();

                // Ursprüngliche Fehlermeldung der ZephirIllegalOperationException
                string originalMessage = Sprachtools.Translate("Unerlaubter Vorgang :\n\n") + $"{ex}";

                // Eine neue Ausnahme mit einer benutzerdefinierten Nachricht auslösen
                throw new ZephirIllegalOperationException(originalMessage);
            }
            catch (ApplicationException ex)
            {
                string strMessage = string.Empty;
                strMessage = ex.Message;
                MessageBox.Show(this, strMessage, Sprachtools.Translate("Fehler beim Bearbeiten des Belegs"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                strMessage += "\r\n";
                überführungsMeldungen += strMessage;
                if (MeldungAnzeigen != null)
                    MeldungAnzeigen(this, null);
                // The error is shown and recorded, but false lets validation finish, so the editor
                // is hidden and the position keeps its previous quantity.
                return false;
            }
        }

        /// <summary>
        /// Keeps the editor over its cell while rows move under it.
        /// </summary>
        void KonsignationsListView_IsScrolled(object sender, ScrollEventArgs e)
        {
            UpdateTextboxLocation();
        }

        #endregion

        #region Events

        /// <summary>
        /// Reordering can move the quantity column, so the editor's X position is recomputed.
        /// </summary>
        protected override void OnColumnOrderChanged()
        {
            base.OnColumnOrderChanged();
            UpdateTextboxLocation();
        }

        /// <summary>
        /// While a column is being resized the editor follows the new widths, and the text box is
        /// asked to validate and accept its current input.
        /// </summary>
        protected override void OnHeaderTracking()
        {
            base.OnHeaderTracking();
            UpdateTextboxLocation();
            dtbAbrufmenge.ValidateAndAcceptChanges();
        }

        /// <summary>
        /// Activating a row opens quantity editing. A missing selection, a protected view or a row
        /// without a position only runs the base handler. The maximum transfer quantity is computed
        /// with the consumption report as target on the purchase side and the sales offer on the
        /// sales side. When that maximum is 0, only a notification that the position was fully
        /// transferred is shown.
        /// </summary>
        protected override void OnItemActivate(EventArgs e)
        {
            if (!ItemAusgewählt() || Protected || !ItemIstKonsignationslistenPosition(SelectedItems[0]))
            {
                base.OnItemActivate(e);
                return;
            }

            KonsignationslistenPosition pos = (KonsignationslistenPosition)Items[SelectedIndices[0]].Tag;
            IArtikelPosition apos = pos.Artikelposition;
            ListViewItem li = Items[SelectedIndices[0]];

            decimal MaxÜberführungsmenge = BelegBase.MaxÜberführungsMenge(pos.BelegTyp,
                                                     BelegTypen.IsEinkaufbeleg(pos.BelegTyp) ? BelegTyp.ExterneVerbrauchsmeldung : BelegTyp.Verkaufsangebot,
                                                     TypSchlüssel.Konditionstracker, apos, false);
            if (MaxÜberführungsmenge != 0M)
            {
                try
                {
                    // Positions with object handling get their quantity from the selected serial
                    // numbers in a dialog instead of from the text box.
                    if (PositionsToolkit.HatObjektbehandlung(apos))
                    {
                        using (ObjektÜberführungsDialog dlg = new ObjektÜberführungsDialog(pos))
                        {
                            if (dlg.ShowDialog(FindForm()) == DialogResult.OK)
                            {
                                pos.QueryEditMode();

                                // When purchase and sales units differ and the sales unit is not
                                // selected, the serial number count is converted by the
                                // purchase-to-stock factor and rounded to MengenAngabenMaxNKS; for
                                // example 12 serial numbers with factor 4 give 3. Otherwise the
                                // count itself is used.
                                apos.TempÜberführungsMenge = (apos.bEkVkEinheitenUnterschiedlich && !apos.bVerkaufseinheitAusgewählt) ?
                                                FMath.Round(apos.ZuÜberführendeSeriennummern / apos.FaktorEkZuLagerZurBerechnung, einrichtung.MengenAngabenMaxNKS)
                                                : apos.TempÜberführungsMenge = apos.ZuÜberführendeSeriennummern;
                                // The article position is saved before its quantity is copied into
                                // the list position and the cell, so the stored and shown values
                                // match.
                                apos.Save();

                                pos.Abrufmenge = apos.TempÜberführungsMenge;
                                Items[SelectedIndices[0]].SubItems[chAbrufmenge.Index].Text = apos.TempÜberführungsMenge.ToString("n" + einrichtung.MengenangabenNKS.ToString());
                                CheckItem(pos);

                                this.Refresh();
                            }
                        }
                    }
                    else
                    {
                        // The editor is placed before it is shown, and lastSelectedIndex records
                        // which row DtbAbrufmengeValidieren will update.
                        Controls.Add(dtbAbrufmenge);
                        UpdateTextboxLocation();

                        lastSelectedIndex = SelectedIndices[0];
                        dtbAbrufmenge.Show();
                        decimal AkMenge = GetAusgewählteAbrufmengeDecimal();
                        // Purchase rows start from the current quantity. Sales rows start from the
                        // current quantity, or from the maximum when none is set; for example with
                        // Abrufmenge 0 and a maximum of 5, the box shows 5.
                        if (BelegTypen.IsEinkaufbeleg(pos.BelegTyp))
                            dtbAbrufmenge.Value = AkMenge;
                        else
                            dtbAbrufmenge.Value = (AkMenge == 0) ? MaxÜberführungsmenge : AkMenge;
                        dtbAbrufmenge.SelectAll();
                        dtbAbrufmenge.Focus();
                    }
                }
                catch (Exception ex)
                {
                    string strMessage = string.Empty;
                    strMessage = ex.Message;
                    MessageBox.Show(this, strMessage, Sprachtools.Translate("Fehler beim Bearbeiten des Belegs"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    strMessage += "\r\n";
                    überführungsMeldungen += strMessage;
                    if (MeldungAnzeigen != null)
                        MeldungAnzeigen(this, null);
                    // After an error the method returns without calling the base activation
                    // handler.
                    return;
                }
            }
            else
                ZephirEvents.Notification(Sprachtools.Translate("Die Position wurde bereits komplett überführt."));
            // Runs after both successful editing and the fully transferred notification.
            base.OnItemActivate(e);
        }
        #endregion

        #region Seriennummern-Events

        protected override void OnPaint(PaintEventArgs e)
        {
            // Repositioning on every paint keeps the editor aligned after selection changes,
            // resizing and scrolling that raise no other event here.
            UpdateTextboxLocation();
            base.OnPaint(e);
        }
        #endregion
    }
}
