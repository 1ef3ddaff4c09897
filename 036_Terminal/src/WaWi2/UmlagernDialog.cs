/*
 * Lets a terminal user move stock of one batch number from storage places to other places.
 * Scanning a batch loads two tables: the single stock objects and a per-variant, per-place
 * summary, and the list view shows the summary rows. The user picks a row, scans or chooses a
 * destination and a quantity; these are written back into the summary row's fpUbfMenge and
 * DstLagerplatzID columns, which Uml() sums to enable the transfer button. buUmlagern_Click then
 * spreads each summary quantity over the single objects and books them in one database transaction
 * under a new Inventur record.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;

using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Inventur;

namespace Terminal.WaWi2
{
    public partial class UmlagernDialog : Form
    {
        /// <summary>
        /// Not set by the constructors, so the caller must assign it before the first scan;
        /// LoadItems and buUmlagern_Click both use it.
        /// </summary>
        public DB_Connection dbConn;
        /// <summary>
        /// Zero means "any variant of the batch"; a scan resets it to zero, and buKomplett_Click or
        /// buUmlagern_Click fill it from the first matching summary row.
        /// </summary>
        public int ArtikelID;
        public bool chargen;
        /// <summary>
        /// Holds the scanned batch number with a leading "R" removed when the scan is 7 or 13
        /// characters long, e.g. "R123456" becomes "123456".
        /// </summary>
        private string chargennummer;
        /// <summary>
        /// Single stock objects with positive quantity for the batch, ordered by variant and place;
        /// buUmlagern_Click walks these to split a place's transfer quantity.
        /// </summary>
        private ZephirDataTable zdtLEO2;
        /// <summary>
        /// One row per variant and place, with placeholder columns fpUbfMenge and DstLagerplatzID
        /// that the dialog overwrites as the user assigns transfers; list items store a cursor
        /// position into this table in their Tag.
        /// </summary>
        private ZephirDataTable zdtLEOSum;
        private int screenWidth;
        private float fontSize;
        private Font fettFont;
        private System.ComponentModel.IContainer components;

        public DecimalTextBox dtbMenge;
        public ZephirComboBox cbxDstLagerplatz;
        public LagerPicker ucDstLagerPicker;
        private Button buClose;
        public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView listView1;
        private ColumnHeader chLager;
        private ColumnHeader chMenge;
        private ColumnHeader chUmlMenge;
        private Label label1;
        private Button buUmlagern;
        private Label lbCN;
        public ZephirComboBox cbxSrcLagerplatz;
        public LagerPicker ucSrcLagerPicker;
        public ScannerTextbox scannertbCN;
        private Button buÜMenge;
        private Button buKomplett;
        private ColumnHeader chDstLager;
        private Label lbLager;
        private Label label4;
        private ToolTip toolTip1;
        public ScannerTextbox scannertbLager;

        /// <summary>
        /// Uses a width of 1024, which is outside the 460–500 range, so the default designer font
        /// stays.
        /// </summary>
        public UmlagernDialog() : this(1024)
        {
        }

        public UmlagernDialog(int ScreenWidth)
        {
            this.InitializeComponent();
            // nur für den VS-Designer beschützen gegen "Object reference not set ..."
            if (User.Current != null)
            {
                this.screenWidth = ScreenWidth;
                // Screens 460 to 500 pixels wide get 24 px fonts, as in the EinlagernDialog.
                if (this.screenWidth <= 500 && this.screenWidth >= 460)
                {
                    this.fontSize = 24.0F;
                    this.Font = new Font("Arial", fontSize, GraphicsUnit.Pixel);
                    fettFont = new Font("Arial", fontSize, FontStyle.Bold, GraphicsUnit.Pixel);
                }
                Sprachtools.ControlÜbersetzen(this);
                this.lbLager.Text = Sprachtools.TranslateDom(Domain.handheld, "Lager");
                // Each picker fills its combo box of storage places.
                this.ucSrcLagerPicker.LagerplatzCombo = this.cbxSrcLagerplatz;
                this.ucDstLagerPicker.LagerplatzCombo = this.cbxDstLagerplatz;
                // Column types follow the list's column order: source place, quantity, transfer
                // quantity, destination place.
                this.listView1.SetColumnTypes(ZephirColumnTypes.Text, ZephirColumnTypes.FloatValue, ZephirColumnTypes.FloatValue, ZephirColumnTypes.Text);
            }
        }

        private void buClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Loads the selected summary row into the pickers and the quantity box; with no selection
        /// it locks the quantity at zero, and both paths end with Uml() to refresh the transfer
        /// button.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            decimal srcMenge;
            srcMenge = 0;
            if (listView1.SelectedItems == null || listView1.SelectedItems.Count == 0)
            {
                dtbMenge.Value = 0.0M;
                dtbMenge.Protected = true;
                buÜMenge.Enabled = false;
                this.Uml();
                return;
            }
            ListViewItem item;
            item = listView1.SelectedItems[0];
            // Tag holds the cursor position set in LoadItems, so MoveTo lands on the row this item
            // was built from.
            zdtLEOSum.MoveTo((int)item.Tag);
            srcMenge = zdtLEOSum.GetDecimal("fpMenge");
            this.ucSrcLagerPicker.Lagerplatz = LagerManager.GetLagerPlatz(zdtLEOSum.GetInt32("LagerplatzID"));
            LagerPlatz lp;
            lp = LagerManager.GetLagerPlatz(zdtLEOSum.GetInt32("DstLagerplatzID"));
            // The destination picker is overwritten only when the row's stored destination
            // resolves to a place, so an earlier choice survives for rows without one.
            if (lp != null)
            {
                this.ucDstLagerPicker.Lagerplatz = lp;
            }

            buÜMenge.Enabled = (srcMenge > 0);

            bool f;
            f = (srcMenge != 0.0M);
            dtbMenge.Protected = !f;
            // Limits input to the range between zero and the row quantity; for a quantity of 5 the
            // box allows 0 to 5, for -3 it allows -3 to 0.
            if (f)
            {
                dtbMenge.MaxValue = Math.Max(0.0M, srcMenge);
                dtbMenge.MinValue = Math.Min(0.0M, srcMenge);
            }
            dtbMenge.Value = srcMenge;
            this.Uml();
        }

        /// <summary>
        /// A new scan resets the article filter so every variant of the batch is loaded, then focus
        /// goes to a rescan when nothing was found, straight to the destination scan when exactly
        /// one row exists, and to the list otherwise.
        /// </summary>
        private void scannertbCN_ScanComplete(object sender, EventArgs e)
        {
            this.ArtikelID = 0;
            this.LoadItems();
            if (zdtLEOSum.RowCount == 0)
            {
                this.Set_SelectFocus(scannertbCN);
                return;
            }
            if (zdtLEOSum.RowCount == 1)
            {
                this.Set_SelectFocus(this.scannertbLager);
                return;
            }
            this.Set_SelectFocus(listView1);
        }

        /// <summary>
        /// Rebuilds both tables and the list for the current scan text and ArtikelID; selecting the
        /// first item raises SelectedIndexChanged, which fills the pickers and quantity box.
        /// </summary>
        public void LoadItems()
        {
            listView1.Items.Clear();
            string cn;
            cn = scannertbCN.Scantext;
            chargennummer = ((cn.Length == 7 || cn.Length == 13) && cn.StartsWith("R")) ? cn.Substring(1) : cn;
            string sfilter;
            // With ArtikelID zero no variant condition is added, so rows of all variants carrying
            // the batch number are returned.
            sfilter = ArtikelID == 0 ? "" : " AND VariantenID=" + ArtikelID.ToString();
            sfilter += " AND aChargenNummer=" + DbTools.ValueToDBValue(chargennummer);
            // Only objects without a FapID and with positive quantity are included, matching the
            // HAVING clause of the summary query.
            zdtLEO2 = new ZephirDataTable(dbConn, "SELECT LagerObjektID,fpMenge,LagerplatzID,0 AS fpUbfMenge,VariantenID FROM lagereinzelobjekte WHERE FapID IS NULL AND fpMenge>0" + sfilter + " ORDER BY VariantenID,LagerplatzID");
            zdtLEOSum = new ZephirDataTable(dbConn, "SELECT SUM(fpMenge) AS fpMenge,LagerplatzID,0 AS fpUbfMenge,0 AS DstLagerplatzID,VariantenID FROM lagereinzelobjekte WHERE FapID IS NULL" + sfilter + " GROUP BY VariantenID,LagerplatzID HAVING fpMenge>0 ORDER BY VariantenID,LagerplatzID");
            zdtLEOSum.First();
            while (!zdtLEOSum.EOF)
            {
                ListViewItem item;
                item = new ListViewItem(new string[4]);
                item.Text = LagerManager.GetLagerPlatz(zdtLEOSum.GetInt32("LagerplatzID")).FullNumber;
                item.SubItems[1].Text = Format.NKSMinAnzeige(zdtLEOSum.GetDecimal("fpMenge"));
                item.SubItems[2].Text = "0";
                item.SubItems[3].Text = "-";
                // The cursor position links this item to its summary row for later MoveTo calls.
                item.Tag = zdtLEOSum.Cursor;
                listView1.Items.Add(item);
                zdtLEOSum.Next();
            }
            if (zdtLEOSum.RowCount > 0)
            {
                listView1.Items[0].Selected = true;
            }
            // A fresh load has no transfer assigned yet, so the transfer button starts disabled.
            buUmlagern.Enabled = false;
        }

        /// <summary>
        /// Books all assigned transfers inside one transaction: a caught exception rolls back and
        /// sets aborted, otherwise the finally block commits after the dialog has already been
        /// reloaded.
        /// </summary>
        private void buUmlagern_Click(object sender, EventArgs e)
        {
            WarteWin wartewin;
            wartewin = null;
            bool aborted;
            aborted = false;
            try
            {
                dbConn.BeginTransaction();
                // When no article is fixed yet, the variant of the first summary row that has a
                // destination (column 3 is DstLagerplatzID) is used, so only that variant is
                // booked in this run.
                if (ArtikelID == 0)
                {
                    zdtLEOSum.First();
                    while (!zdtLEOSum.EOF)
                    {
                        if (zdtLEOSum.GetInt32(3) == 0)
                        {
                            zdtLEOSum.Next();
                            continue;
                        }
                        ArtikelID = zdtLEOSum.GetInt32("VariantenID");
                        break;
                    }
                }

                Inventur i;
                i = new Inventur(User.Current);
                i.Art = Art.Lagerbuchung;
                i.Status = StatusTyp.Offen;
                i.ArtikelID = this.ArtikelID;
                i.BearbeiterID = User.Current.UserID;
                i.Bezeichnung = Sprachtools.Translate("Umbuchung per Terminal");
                // The next running number becomes the Inventur number and is written back into the
                // laufendenummern row named "Inventur".
                i.InventurNr = int.Parse(Laufnummer.GetLaufendeNummer("Inventur", Fenvito.Dal.Schema.Tables.Inventur, Fenvito.Dal.Schema.Tables.Inventur.aNummer));
                User.Current.Datenbankverbindung.UpdateValues("laufendenummern", "aBez='Inventur'", new Parameter("aWert", i.InventurNr));
                i.start = dbConn.GetDateTime();
                // The record is saved as open before any booking so the bookings below can refer
                // to it; it is closed or deleted at the end depending on the booked total.
                i.Save();

                // Maps each stock object ID to its destination place ID and the loaded object, so
                // an object met again through another summary row reuses the same instance and its
                // already assigned transfer quantity.
                Dictionary<int, KeyValuePair<int, LagerEinzelobjekt>> lo;
                lo = new Dictionary<int, KeyValuePair<int, LagerEinzelobjekt>>();
                decimal sum;
                sum = 0m;
                decimal srcMenge;
                srcMenge = 0m;
                decimal dstMenge;
                dstMenge = 0m;
                bool done;
                done = false;

                zdtLEOSum.First();

                while (!zdtLEOSum.EOF)
                {
                    // Skips summary rows without a destination or of another variant than the one
                    // chosen above.
                    if (zdtLEOSum.GetInt32(3) == 0 || zdtLEOSum.GetInt32("VariantenID") != this.ArtikelID)
                    {
                        zdtLEOSum.Next();
                        continue;
                    }
                    decimal ubf;
                    ubf = zdtLEOSum.GetDecimal("fpUbfMenge");
                    string ch;
                    ch = zdtLEOSum.GetString(0);
                    dstMenge = zdtLEOSum.GetDecimal("fpMenge");
                    zdtLEO2.First();
                    // Walks every single object at this row's source place and fills them in file
                    // order until the row's transfer quantity is covered.
                    if (zdtLEO2.Locate("LagerplatzID", zdtLEOSum.GetString("LagerplatzID")))
                    {
                        do
                        {
                            KeyValuePair<int, LagerEinzelobjekt> kv;
                            LagerEinzelobjekt leo;
                            if (!lo.TryGetValue(zdtLEO2.GetInt32("LagerObjektID"), out kv))
                            {
                                leo = new LagerEinzelobjekt(zdtLEO2.GetInt32(0));
                                kv = new KeyValuePair<int, LagerEinzelobjekt>(zdtLEOSum.GetInt32("DstLagerplatzID"), leo);
                                lo.Add(leo.ID, kv);
                            }
                            else
                            {
                                leo = kv.Value;
                            }
                            // Once an object can take the rest, done stops the loop over objects,
                            // and the following summary rows are processed as well.
                            if (leo.Menge - leo.ÜberführungsMenge >= ubf)
                            {
                                leo.ÜberführungsMenge = ubf;
                                done = true;
                                break;
                            }
                            // For a row needing 10 with objects of 4 and 8: the first cannot take
                            // 10, so it is filled to 4 and 6 remain; the second has 8 free and
                            // gets 6.
                            if (leo.Menge > leo.ÜberführungsMenge)
                            {
                                ubf -= (leo.Menge - leo.ÜberführungsMenge);
                                leo.ÜberführungsMenge = leo.Menge;
                            }
                        }
                        while (zdtLEO2.LocateNext("LagerplatzID", zdtLEOSum.GetString("LagerplatzID")));
                        if (done)
                        {
                            done = false;
                        }
                    }
                    zdtLEOSum.Next();
                }

                // The batch number is recomputed from the scan box so the check below compares
                // against the current scan.
                string cn;
                cn = scannertbCN.Scantext;
                chargennummer = ((cn.Length == 7 || cn.Length == 13) && cn.StartsWith("R")) ? cn.Substring(1) : cn;

                foreach (KeyValuePair<int, LagerEinzelobjekt> kv in lo.Values)
                {
                    LagerEinzelobjekt l = kv.Value;
                    // Objects of another batch or variant are left unbooked even though they were
                    // collected above.
                    if (l.Charge != this.chargennummer || l.VariantenID != this.ArtikelID)
                    {
                        continue;
                    }
                    zdtLEOSum.First();

                    // Takes the summed quantity of the summary row whose place equals this
                    // object's destination; if none matches, srcMenge keeps its previous value.
                    while (!zdtLEOSum.EOF)
                    {
                        if (zdtLEOSum.GetInt32("LagerplatzID") == kv.Key)
                        {
                            srcMenge = zdtLEOSum.GetDecimal("fpMenge");
                            break;
                        }
                        zdtLEOSum.Next();
                    }

                    ArrayList al;
                    al = new ArrayList(8);
                    LagerPlatz srcLp;
                    srcLp = l.Lagerplatz;
                    LagerPlatz dstLp;
                    dstLp = LagerManager.GetLagerPlatz(kv.Key);
                    // Nine IDs in fixed order: three zeros, then warehouse, area and place of the
                    // source, then the same three for the destination.
                    al.AddRange(new int[]{0,0,0,
                            srcLp.Lager.ID,srcLp.LagerBereich.ID,srcLp.ID,
                            dstLp.Lager.ID,dstLp.LagerBereich.ID,dstLp.ID});
                    // Only objects that actually received a transfer quantity are booked and
                    // counted in the total.
                    if (l.ÜberführungsMenge > 0m)
                    {
                        sum += l.ÜberführungsMenge;
                        InventurLagerbuchung b = new InventurLagerbuchung(i, l, al, l.ÜberführungsMenge, dstMenge, srcMenge);
                        b.Umbuchen(i);
                    }
                }

                if (wartewin != null)
                {
                    wartewin.Hide();
                }
                // With a positive total the record is closed and its flag cleared; with nothing
                // booked the open record is removed again.
                if (sum > 0)
                {
                    i.abschluss = dbConn.GetDateTime();
                    i.Status = StatusTyp.Abgeschlossen;
                    i.Save();
                    LagerbuchungAuswahl.LöschenFlag(i.InventurID);
                    ZephirEvents.Notification(Sprachtools.Translate("Es wurden\n{0} Artikel umgelagert.", Format.NKSMinAnzeige(sum)));
                }
                else
                {
                    i.Delete();
                    ZephirEvents.Notification(Sprachtools.Translate("Es wurden\nKEINE Artikel umgelagert."));
                }
                LoadItems();
                this.Set_SelectFocus(scannertbCN);
            }
            catch (Exception ex)
            {
                if (wartewin != null)
                {
                    wartewin.Hide();
                }
                dbConn.Rollback();
                aborted = true;
                ZephirEvents.Notification(ex);
            }
            finally
            {
                if (!aborted)
                {
                    dbConn.Commit();
                }
                if (wartewin != null)
                {
                    wartewin.Hide();
                }
            }
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys first; Escape clears the focused input step by
        /// step and closes the dialog only when there is nothing to clear.
        /// </summary>
        private void UmlagernDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Escape)
            {
                if (ActiveControl is ScannerTextbox)
                {
                    ScannerTextbox tb;
                    tb = ActiveControl as ScannerTextbox;
                    // A filled, editable scan box keeps Escape for itself, so the dialog stays
                    // open.
                    if (!tb.Protected && tb.Scantext != "")
                    {
                        return;
                    }
                }
                else if (ActiveControl is DecimalTextBox)
                {
                    if (!(ActiveControl as DecimalTextBox).Protected && dtbMenge.Text != "")
                    {
                        this.dtbMenge.Value = 0.0M;
                        this.dtbMenge.Text = "";
                        e.SuppressKeyPress = true;
                        e.Handled = true;
                        return;
                    }
                }
                else if (ActiveControl is LagerPicker)
                {
                    LagerPicker lp;
                    lp = ActiveControl as LagerPicker;
                    if (lp.Lagerplatz != null)
                    {
                        lp.Lagerplatz = null;
                        e.SuppressKeyPress = true;
                        e.Handled = true;
                        return;
                    }
                }
                this.Close();
                return;
            }
            // Return on a selected list item acts like activating it; on an empty editable scan
            // box it moves to the next control.
            if (e.KeyData == Keys.Return)
            {
                if (ActiveControl == listView1 && listView1.SelectedItems != null && listView1.SelectedItems.Count > 0)
                {
                    this.listView1_ItemActivate(listView1, null);
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                    return;
                }
                if (ActiveControl is ScannerTextbox)
                {
                    ScannerTextbox textBox;
                    textBox = ActiveControl as ScannerTextbox;
                    if (!textBox.Protected && textBox.Scantext == "")
                    {
                        Toolkit.Next(ActiveControl);
                    }
                }
            }
            else if (e.KeyData == Keys.F4)
            {
                buUmlagern.PerformClick();
            }
        }

        private void UmlagernDialog_Load(object sender, EventArgs e)
        {
            if (!scannertbCN.Protected)
            {
                this.Set_SelectFocus(scannertbCN);
            }
        }

        /// <summary>
        /// Stores the entered quantity and the chosen destination in the selected summary row and
        /// its list item; nothing happens when source and destination are the same place or the
        /// quantity is not positive.
        /// </summary>
        private void buÜMenge_Click(object sender, EventArgs e)
        {
            if (ucSrcLagerPicker.Lagerplatz == ucDstLagerPicker.Lagerplatz || dtbMenge.Value<=0)
            {
                return;
            }
            if (listView1.SelectedItems != null && listView1.SelectedItems.Count == 1)
            {
                ListViewItem item = listView1.SelectedItems[0];
                zdtLEOSum.MoveTo((int)item.Tag);
                decimal menge = dtbMenge.Value;
                zdtLEOSum["fpUbfMenge"] = menge;
                item.SubItems[2].Text = Format.NKSMinAnzeige(menge);
                // Without a destination the row keeps DstLagerplatzID 0, so Uml() and the booking
                // loop both ignore it.
                if (ucDstLagerPicker.Lagerplatz == null)
                {
                    zdtLEOSum["DstLagerplatzID"] = 0;
                    item.SubItems[3].Text = "-";
                }
                else
                {
                    zdtLEOSum["DstLagerplatzID"] = ucDstLagerPicker.Lagerplatz.ID;
                    item.SubItems[3].Text = ucDstLagerPicker.Lagerplatz.FullNumber;
                }
            }
            this.Uml();
            // Focus goes to the transfer button when something can be booked, otherwise to the
            // destination picker if none is chosen yet.
            if (buUmlagern.Enabled && listView1.Items.Count > 0)
            {
                this.Set_SelectFocus(buUmlagern);
            }
            else if (ucDstLagerPicker.Lagerplatz == null)
            {
                this.Set_SelectFocus(ucDstLagerPicker);
            }
        }

        /// <summary>
        /// Sets every row of the article to its full quantity; only rows already showing a
        /// destination count toward enabling the button, e.g. rows of 5 with a destination and 3
        /// without give a total of 5.
        /// </summary>
        private void buKomplett_Click(object sender, EventArgs e)
        {
            decimal menge;
            menge = 0;
            decimal sum;
            sum = 0.0M;
            foreach (ListViewItem item in listView1.Items)
            {
                zdtLEOSum.MoveTo((int)item.Tag);
                // The first row's variant fixes ArtikelID when none is set, so rows of other
                // variants are left unchanged.
                if (this.ArtikelID == 0)
                {
                    this.ArtikelID = zdtLEOSum.GetInt32("VariantenID");
                }
                if (this.ArtikelID != zdtLEOSum.GetInt32("VariantenID"))
                {
                    continue;
                }
                menge = zdtLEOSum.GetDecimal("fpMenge");
                if (item.SubItems[3].Text != "-")
                {
                    sum += Math.Abs(menge);
                    if (item.Selected)
                    {
                        this.dtbMenge.Value = menge;
                    }
                }
                zdtLEOSum["fpUbfMenge"] = menge;
                item.SubItems[2].Text = Format.NKSMinAnzeige(menge);
            }
            buUmlagern.Enabled = sum > 0;
            if (buUmlagern.Enabled && listView1.Items.Count > 0)
            {
                this.Set_SelectFocus(buUmlagern);
            }
        }

        /// <summary>
        /// After a destination is picked, focus moves to the place combo if it is editable, else to
        /// the quantity box when a place is set and the box is editable.
        /// </summary>
        private void ucDstLagerPicker_AuswahlGeändert(object sender, EventArgs e)
        {
            if (!cbxDstLagerplatz.Protected)
            {
                this.Set_SelectFocus(cbxDstLagerplatz);
            }
            else if (ucDstLagerPicker.Lagerplatz != null && !dtbMenge.Protected)
            {
                this.Set_SelectFocus(dtbMenge);
            }
        }

        /// <summary>
        /// Enables the transfer button when any row with a destination holds a nonzero transfer
        /// quantity; absolute values are summed, so rows of 4 and -3 with destinations give 7.
        /// </summary>
        private void Uml()
        {
            decimal sm;
            sm = 0;
            zdtLEOSum.First();
            while (!zdtLEOSum.EOF)
            {
                if (zdtLEOSum.GetInt32("DstLagerplatzID") != 0)
                {
                    sm += Math.Abs(zdtLEOSum.GetDecimal("fpUbfMenge"));
                }
                zdtLEOSum.Next();
            }
            buUmlagern.Enabled = sm > 0;
        }

        /// <summary>
        /// Select and Focus are both called so the control becomes active and receives keyboard
        /// input.
        /// </summary>
        private void Set_SelectFocus(Control c)
        {
            c.Select();
            c.Focus();
        }

        /// <summary>
        /// Parses a scanned place code after dropping a "99:" or "R" prefix, e.g. "99:42" becomes
        /// ID 42, and sets it as destination.
        /// </summary>
        private void scannertbLager_ScanComplete(object sender, EventArgs e)
        {
            int id;
            string t;
            t = scannertbLager.Scantext;
            if (t.StartsWith("99:"))
            {
                t = t.Substring(3);
            }
            else if (t.StartsWith("R"))
            {
                t = t.Substring(1);
            }
            if (int.TryParse(t, out id))
            {
                try
                {
                    LagerPlatz lp;
                    lp = LagerManager.GetLagerPlatz(id);
                    ucDstLagerPicker.Lagerplatz = lp;
                    // Focus moves on to the quantity only for a found place that differs from the
                    // source; any exception in this block is swallowed and focus stays on the scan
                    // box for another try.
                    if (lp != null && lp.ID != ucSrcLagerPicker.Lagerplatz.ID)
                    {
                        this.Set_SelectFocus(dtbMenge);
                        return;
                    }
                }
                catch { }

            }
            this.Set_SelectFocus(scannertbLager);
        }

        /// <summary>
        /// Keeps the transfer-quantity button in step with typing, enabled only for positive
        /// values.
        /// </summary>
        private void dtbMenge_TextChanged(object sender, EventArgs e)
        {
            buÜMenge.Enabled = (dtbMenge.Value > 0);
        }

        /// <summary>
        /// Activation reruns the selection logic so the fields match the item, then waits for a
        /// destination scan.
        /// </summary>
        private void listView1_ItemActivate(object sender, EventArgs e)
        {
            this.listView1_SelectedIndexChanged(sender, e);
            this.Set_SelectFocus(scannertbLager);
        }

        /// <summary>
        /// Ctrl+Q and the configured help key open help pages; other keys return false, so they
        /// continue to KeyDown and the controls.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Q | Keys.Control))
            {
                HilfeToolkit.SprungMarkenTest(HandBuchTyp.Terminal, "ScannerUmlagernDialog", "ScannerUmlagernDialogForm");
                return true;
            }
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Help))
            {
                HilfeToolkit.HilfeForm(this, HandBuchTyp.Terminal, "ScannerUmlagernDialogForm");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Disposes the designer component container, which owns the tooltip, before the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls at a fixed 234 by 296 client size and wires the event
        /// handlers, including the form's Load and KeyDown handlers and the two scan boxes'
        /// ScanComplete events.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UmlagernDialog));
            this.buClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.buUmlagern = new System.Windows.Forms.Button();
            this.lbCN = new System.Windows.Forms.Label();
            this.buÜMenge = new System.Windows.Forms.Button();
            this.buKomplett = new System.Windows.Forms.Button();
            this.lbLager = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.scannertbCN = new WindowsControlLibrary.BaseControls.ScannerTextbox();
            this.cbxSrcLagerplatz = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.dtbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.listView1 = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chLager = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chUmlMenge = new System.Windows.Forms.ColumnHeader();
            this.chDstLager = new System.Windows.Forms.ColumnHeader();
            this.cbxDstLagerplatz = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.ucSrcLagerPicker = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
            this.ucDstLagerPicker = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
            this.scannertbLager = new WindowsControlLibrary.BaseControls.ScannerTextbox();
            this.SuspendLayout();
            // 
            // buClose
            // 
            this.buClose.Location = new System.Drawing.Point(1, 272);
            this.buClose.Name = "buClose";
            this.buClose.Size = new System.Drawing.Size(75, 23);
            this.buClose.TabIndex = 11;
            this.buClose.Text = "Beenden";
            this.toolTip1.SetToolTip(this.buClose, "Esc - Beenden");
            this.buClose.Click += new System.EventHandler(this.buClose_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1, 249);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 15);
            this.label1.TabIndex = 11;
            this.label1.Text = "Menge";
            // 
            // buUmlagern
            // 
            this.buUmlagern.Enabled = false;
            this.buUmlagern.Location = new System.Drawing.Point(159, 272);
            this.buUmlagern.Name = "buUmlagern";
            this.buUmlagern.Size = new System.Drawing.Size(74, 23);
            this.buUmlagern.TabIndex = 10;
            this.buUmlagern.Text = "Umlagern";
            this.toolTip1.SetToolTip(this.buUmlagern, "F4 - Umlagerung starten");
            this.buUmlagern.Click += new System.EventHandler(this.buUmlagern_Click);
            // 
            // lbCN
            // 
            this.lbCN.AutoSize = true;
            this.lbCN.Location = new System.Drawing.Point(1, 5);
            this.lbCN.Name = "lbCN";
            this.lbCN.Size = new System.Drawing.Size(28, 15);
            this.lbCN.TabIndex = 12;
            this.lbCN.Text = "C/N";
            // 
            // buÜMenge
            // 
            this.buÜMenge.Enabled = false;
            this.buÜMenge.Image = ((System.Drawing.Image)(resources.GetObject("buÜMenge.Image")));
            this.buÜMenge.Location = new System.Drawing.Point(159, 245);
            this.buÜMenge.Name = "buÜMenge";
            this.buÜMenge.Size = new System.Drawing.Size(74, 23);
            this.buÜMenge.TabIndex = 8;
            this.buÜMenge.Click += new System.EventHandler(this.buÜMenge_Click);
            // 
            // buKomplett
            // 
            this.buKomplett.Location = new System.Drawing.Point(91, 272);
            this.buKomplett.Name = "buKomplett";
            this.buKomplett.Size = new System.Drawing.Size(66, 23);
            this.buKomplett.TabIndex = 9;
            this.buKomplett.Text = "Komplett";
            this.buKomplett.Click += new System.EventHandler(this.buKomplett_Click);
            // 
            // lbLager
            // 
            this.lbLager.AutoSize = true;
            this.lbLager.Location = new System.Drawing.Point(1, 222);
            this.lbLager.Name = "lbLager";
            this.lbLager.Size = new System.Drawing.Size(53, 15);
            this.lbLager.TabIndex = 13;
            this.lbLager.Text = "<Lager>";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1, 52);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(39, 15);
            this.label4.TabIndex = 14;
            this.label4.Text = "Lager";
            // 
            // scannertbCN
            // 
            this.scannertbCN.DescriptionLabel = this.lbCN;
            this.scannertbCN.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.scannertbCN.Location = new System.Drawing.Point(31, 2);
            this.scannertbCN.Name = "scannertbCN";
            this.scannertbCN.Size = new System.Drawing.Size(202, 21);
            this.scannertbCN.TabIndex = 0;
            this.scannertbCN.ScanComplete += new System.EventHandler(this.scannertbCN_ScanComplete);
            // 
            // cbxSrcLagerplatz
            // 
            this.cbxSrcLagerplatz.BackColor = System.Drawing.Color.Beige;
            this.cbxSrcLagerplatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbxSrcLagerplatz.Location = new System.Drawing.Point(40, 49);
            this.cbxSrcLagerplatz.Name = "cbxSrcLagerplatz";
            this.cbxSrcLagerplatz.Protected = true;
            this.cbxSrcLagerplatz.ProtectedSperre = true;
            this.cbxSrcLagerplatz.SelectedID = 0;
            this.cbxSrcLagerplatz.Size = new System.Drawing.Size(193, 23);
            this.cbxSrcLagerplatz.TabIndex = 2;
            this.cbxSrcLagerplatz.TabStop = false;
            // 
            // dtbMenge
            // 
            this.dtbMenge.Location = new System.Drawing.Point(57, 246);
            this.dtbMenge.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbMenge.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtbMenge.Name = "dtbMenge";
            this.dtbMenge.Size = new System.Drawing.Size(100, 21);
            this.dtbMenge.TabIndex = 7;
            this.dtbMenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtbMenge.TextChanged += new System.EventHandler(this.dtbMenge_TextChanged);
            // 
            // listView1
            // 
            this.listView1.AllowColumnReorder = true;
            this.listView1.BackColor = System.Drawing.SystemColors.Window;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLager,
            this.chMenge,
            this.chUmlMenge,
            this.chDstLager});
            this.listView1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(1, 75);
            this.listView1.MultiSelect = true;
            this.listView1.Name = "listView1";
            this.listView1.Protected = false;
            this.listView1.Size = new System.Drawing.Size(232, 117);
            this.listView1.SpalteAnpassen = true;
            this.listView1.SpaltenGeschützt = new int[4];
            this.listView1.TabIndex = 3;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // chLager
            // 
            this.chLager.Text = "A.Lager";
            this.chLager.Width = 54;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            // 
            // chUmlMenge
            // 
            this.chUmlMenge.Text = "Uml.mg.";
            // 
            // chDstLager
            // 
            this.chDstLager.Text = "Z.Lager";
            this.chDstLager.Width = 54;
            // 
            // cbxDstLagerplatz
            // 
            this.cbxDstLagerplatz.BackColor = System.Drawing.Color.Beige;
            this.cbxDstLagerplatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbxDstLagerplatz.FormattingEnabled = true;
            this.cbxDstLagerplatz.Location = new System.Drawing.Point(46, 219);
            this.cbxDstLagerplatz.Name = "cbxDstLagerplatz";
            this.cbxDstLagerplatz.Protected = true;
            this.cbxDstLagerplatz.SelectedID = 0;
            this.cbxDstLagerplatz.Size = new System.Drawing.Size(111, 23);
            this.cbxDstLagerplatz.TabIndex = 5;
            this.cbxDstLagerplatz.TabStop = false;
            // 
            // ucSrcLagerPicker
            // 
            this.ucSrcLagerPicker.LagerAuswahlAusInventur = false;
            this.ucSrcLagerPicker.Location = new System.Drawing.Point(1, 25);
            this.ucSrcLagerPicker.Name = "ucSrcLagerPicker";
            this.ucSrcLagerPicker.Protected = true;
            this.ucSrcLagerPicker.ProtectedSperre = true;
            this.ucSrcLagerPicker.Size = new System.Drawing.Size(232, 21);
            this.ucSrcLagerPicker.TabIndex = 1;
            this.ucSrcLagerPicker.TabStop = false;
            // 
            // ucDstLagerPicker
            // 
            this.ucDstLagerPicker.LagerAuswahlAusInventur = false;
            this.ucDstLagerPicker.Location = new System.Drawing.Point(1, 195);
            this.ucDstLagerPicker.Name = "ucDstLagerPicker";
            this.ucDstLagerPicker.Size = new System.Drawing.Size(232, 21);
            this.ucDstLagerPicker.TabIndex = 4;
            this.ucDstLagerPicker.AuswahlGeändert += new System.EventHandler(this.ucDstLagerPicker_AuswahlGeändert);
            // 
            // scannertbLager
            // 
            this.scannertbLager.DescriptionLabel = this.lbLager;
            this.scannertbLager.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.scannertbLager.Location = new System.Drawing.Point(158, 220);
            this.scannertbLager.Name = "scannertbLager";
            this.scannertbLager.Size = new System.Drawing.Size(74, 21);
            this.scannertbLager.TabIndex = 6;
            this.scannertbLager.ScanComplete += new System.EventHandler(this.scannertbLager_ScanComplete);
            // 
            // UmlagernDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(234, 296);
            this.Controls.Add(this.scannertbLager);
            this.Controls.Add(this.scannertbCN);
            this.Controls.Add(this.cbxSrcLagerplatz);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lbLager);
            this.Controls.Add(this.buKomplett);
            this.Controls.Add(this.buÜMenge);
            this.Controls.Add(this.ucSrcLagerPicker);
            this.Controls.Add(this.lbCN);
            this.Controls.Add(this.dtbMenge);
            this.Controls.Add(this.buUmlagern);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.buClose);
            this.Controls.Add(this.cbxDstLagerplatz);
            this.Controls.Add(this.ucDstLagerPicker);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "UmlagernDialog";
            this.Text = "Umlagern";
            this.Load += new System.EventHandler(this.UmlagernDialog_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UmlagernDialog_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
