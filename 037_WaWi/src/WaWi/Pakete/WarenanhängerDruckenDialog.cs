/*
 * Shows a dialog that lists the shipments of a loading as a tree of packaging rows and prints
 * goods tags for the rows the user checks. The constructor loads the already printed package
 * numbers, builds the tree through BaumErstellen, UnterpositionErstellen and UpdateTlvi, and sets
 * up a context menu for bulk checking. UpdateTlvi gives each packaging row its own package number,
 * using a per-position counter kept in counter. When the dialog closes with OK, GetWaFürDruck
 * walks the tree depth-first, stores each chosen package number and collects the tag objects,
 * which are then printed together.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using System.Collections.Generic;
using WaWi.Belege;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace WaWi.Pakete
{
    /// <summary>
    /// Zusammenfassung für WarenanhängerDrucken.
    /// </summary>
    public class WarenanhängerDruckenDialog : ZephirDialog
    {
        /// <summary>
        /// Sender company name and a one-line sender address, read once from the current client and
        /// passed into every goods tag created in UnterpositionErstellen.
        /// </summary>
        private string mandant = "";
        private string anschrift = "";
        private string jaString = "";
        private string neinString = "";
        /// <summary>
        /// Tags gathered by GetWaFürDruck for the single print call in OnClosing.
        /// </summary>
        private List<Druck_Warenanhänger> wa = new List<Druck_Warenanhänger>();
        /// <summary>
        /// Re-entry guard for tlvPositionen_ItemChecked, which changes Checked inside its own
        /// handler.
        /// </summary>
        private bool tlvPositionen_ItemChecked_Enabled = true;
        private MenuItem miAlle;
        private MenuItem miUmkehren;
        private MenuItem miNochNichtGedruckte;
        private MenuItem miMeldungen;
        private Verladung aktVerladung;
        /// <summary>
        /// Maps a position ID to how many tree rows have been numbered for that position so far;
        /// the count is added to PackstücknummerVon to give each row its package number.
        /// </summary>
        private SortedList<int, IntWrapper> counter;
        /// <summary>
        /// Package numbers already printed for this loading; only the keys are read, as a lookup.
        /// </summary>
        private SortedList<int, int> gedruckteNummern;
        /// <summary>
        /// When non-zero, only rows of the position with this ID start checked; when zero, every
        /// row that is not yet printed starts checked.
        /// </summary>
        private int verpackPosID;

        public WarenanhängerDruckenDialog(Verladung verladung, int verpackPosID)
        {
            InitializeComponent();

            // Without a current user the dialog stays empty, and counter and the context menu are
            // never created.
            if (User.Current == null)
                return;

            jaString = Sprachtools.Translate("ja");
            neinString = Sprachtools.Translate("nein");
            // The print date defaults to the date reported by the database connection.
            this.dtDate.ZephirValue = User.Current.Datenbankverbindung.GetDate();
            Text = Sprachtools.Translate("Warenanhänger drucken") + " - " + Sprachtools.Translate("Verladung") + " "
                + verladung.Nummer.ToString();
            aktVerladung = verladung;
            tlvPositionen.SmallImageList = imageList1;
            counter = new SortedList<int, IntWrapper>();
            gedruckteNummern = Packstücknummer.LadeGedruckteNummern(aktVerladung.ID);
            this.verpackPosID = verpackPosID;

            if (User.Current.Mandant.Anschrift != null)
            {
                var anschriftObj = User.Current.Mandant.Anschrift;
                // Format is "code-Plz Ort", with the country-code prefix added only when LandID >
                // 0.
                anschrift = (anschriftObj.LandID > 0 ? anschriftObj.Ländercode + "-" : "") + anschriftObj.Plz + " " + anschriftObj.Ort;
            }
            mandant = User.Current.Mandant.Firma1;

            BaumErstellen();

            miAlle = new MenuItem(Sprachtools.Translate("alle markieren"), new EventHandler(miAlle_Click));
            miUmkehren = new MenuItem(Sprachtools.Translate("Markierung umkehren"), new EventHandler(miUmkehren_Click));
            miNochNichtGedruckte = new MenuItem(
                Sprachtools.Translate("nicht gedruckte markieren"),
                new EventHandler(miNochNichtGedruckte_Click)
            );
            miMeldungen = new MenuItem(Sprachtools.Translate("Fehler anzeigen"), new EventHandler(miMeldungen_Click));
            var cmTlv = new ContextMenu();
            tlvPositionen.ContextMenu = cmTlv;
            cmTlv.MenuItems.Add(miAlle);
            cmTlv.MenuItems.Add(miUmkehren);
            cmTlv.MenuItems.Add(miNochNichtGedruckte);
            cmTlv.MenuItems.Add("-");
            cmTlv.MenuItems.Add(miMeldungen);

            // counter gains an entry only for Sendung3Position rows, so OK stays disabled when no
            // packaging row was built.
            OkButton.Enabled = counter.Count > 0;
        }

        private void tlvPositionen_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (tlvPositionen_ItemChecked_Enabled)
            {
                tlvPositionen_ItemChecked_Enabled = false;
                // Only rows showing the translated yes or no can stay checked; shipment rows and
                // "nicht möglich" rows are unchecked at once, even after "alle markieren".
                if (e.Item.SubItems[chGedruckt.Index].Text != jaString
                    && e.Item.SubItems[chGedruckt.Index].Text != neinString
                )
                {
                    e.Item.Checked = false;
                }
                tlvPositionen_ItemChecked_Enabled = true;
            }
        }

        private void tlvPositionen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tlvPositionen.SelectedItems.Count == 0 ||
                tlvPositionen.SelectedItems[0].SubItems[chGedruckt.Index].Tag == null)
            {
                miMeldungen.Visible = false;
                // Item 3 is the separator added before "Fehler anzeigen", so it is shown and
                // hidden together with that item.
                tlvPositionen.ContextMenu.MenuItems[3].Visible = false;
            }
            else
            {
                miMeldungen.Visible = true;
                tlvPositionen.ContextMenu.MenuItems[3].Visible = true;
            }
        }

        private void miMeldungen_Click(object sender, EventArgs e)
        {
            if (tlvPositionen.SelectedItems.Count != 0 &&
                tlvPositionen.SelectedItems[0].SubItems[chGedruckt.Index].Tag != null)
            {
                // The Gedruckt sub-item's Tag is set only by UpdateTlvi, and only when the tag
                // reported an error text.
                var msg = (string)tlvPositionen.SelectedItems[0].SubItems[chGedruckt.Index].Tag;
                if (msg != "")
                {
                    using (var elw = new EventLogWindow(msg))
                    {
                        elw.ShowDialog(this);
                    }
                }
            }
        }

        private void miAlle_Click(object sender, EventArgs e)
        {
            foreach (TreeListViewItem tlvi in tlvPositionen.Items)
            {
                Markieren(tlvi, 1);
            }
        }

        private void miUmkehren_Click(object sender, EventArgs e)
        {
            foreach (TreeListViewItem tlvi in tlvPositionen.Items)
            {
                Markieren(tlvi, 2);
            }
        }

        private void miNochNichtGedruckte_Click(object sender, EventArgs e)
        {
            foreach (TreeListViewItem tlvi in tlvPositionen.Items)
            {
                Markieren(tlvi, 3);
            }
        }

        /// <summary>
        /// Works on the row and then recursively on all of its descendants. Code 1 checks, code 2
        /// inverts, and code 3 checks the rows whose package number is not in gedruckteNummern and
        /// unchecks the others.
        /// </summary>
        private void Markieren(TreeListViewItem tlvi, int code)
        {
            //code: 1 => mache 2 => umkehr 3 => nicht gedruckte
            if (code == 3)
            {
                // Under code 3, shipment rows and rows without a numeric package number keep their
                // current state.
                if (!(tlvi.Tag is Sendung3))
                {
                    int psn;
                    if (int.TryParse(tlvi.SubItems[chPSN.Index].Text, out psn))
                        tlvi.Checked = !gedruckteNummern.ContainsKey(psn);
                }
            }
            else
                tlvi.Checked = code == 1 ? true : !tlvi.Checked;
            foreach (TreeListViewItem tlviChild in tlvi.Items)
            {
                Markieren(tlviChild, code);
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Printing runs only after the base handler has had the chance to cancel the close.
            base.OnClosing(e);

            if (DialogResult == DialogResult.OK && !e.Cancel)
            {
                GetWaFürDruck(tlvPositionen.Items);
                Druck_Warenanhänger.WarenanhängerDrucken(wa);
            }
        }

        /// <summary>
        /// Recurses into the children of every row, whether or not that row is checked, so a
        /// checked package inside an unchecked one is still printed. Each selected number is saved
        /// through Packstücknummer.Save before the batch is printed in OnClosing.
        /// </summary>
        private void GetWaFürDruck(TreeListViewItemCollection col)
        {
            foreach (TreeListViewItem tlvi in col)
            {
                if (tlvi.Checked && tlvi.SubItems[chPSN.Index].Tag != null &&
                    tlvi.SubItems[chPSN.Index].Tag is Druck_Warenanhänger)
                {
                    var w = tlvi.SubItems[chPSN.Index].Tag as Druck_Warenanhänger;
                    if (dtDate.ZephirValue != null)
                    {
                        // With no date picked, the tag keeps the date it was created with.
                        w.Datum = dtDate.ZephirValue.Date;
                    }
                    wa.Add(w);
                    Packstücknummer.Save((tlvi.Tag as Sendung3Position).ID, w.PSN);
                }
                GetWaFürDruck(tlvi.Items);
            }
        }

        private string Anschrift2String(WindowsControlLibrary.AnschriftControls.Anschrift a)
        {
            return (a.LandID > 0 ? a.Ländercode + "-" : "") + a.Plz + " " + a.Ort;
        }

        private void BaumErstellen()
        {
            tlvPositionen.SuspendLayout();
            foreach (Sendung3 lieferung in aktVerladung.Sendungen)
            {
                // One empty text cell per column, so UpdateTlvi can index sub-items by column
                // position.
                var lvi = new TreeListViewItem(new string[tlvPositionen.Columns.Count], false);
                lvi.Tag = lieferung;
                lvi.Checked = true;
                tlvPositionen.Items.Add(lvi);
                UpdateTlvi(lvi, null);
                if (lieferung.Positionen.Count > 0)
                    UnterpositionErstellen(lvi, lieferung);
            }
            tlvPositionen.ResumeLayout();
        }

        /// <summary>
        /// Only container positions become rows; if WarenanhängerErstellen returns null, that
        /// position and everything below it are left out.
        /// </summary>
        private void UnterpositionErstellen(TreeListViewItem tlviParent, IVersendungPosition pos)
        {
            foreach (Sendung3Position garnIT in pos.Positionen)
            {
                if (garnIT.IsContainer)
                {
                    Druck_Warenanhänger w = garnIT.WarenanhängerErstellen(mandant, anschrift);
                    if (w != null)
                    {
                        // A container with Einzelmenge 3 gives three sibling rows. The first row
                        // uses w and the other two use copies, so each row carries its own PSN and
                        // date. Each copy also gets its own full subtree, which moves the counters
                        // of the inner positions on again.
                        for (int anzahl = (int)garnIT.Einzelmenge, i = 0; i < anzahl; i++)
                        {
                            var tlviChild = new TreeListViewItem(new string[tlvPositionen.Columns.Count], false);
                            tlviChild.Tag = garnIT;
                            Druck_Warenanhänger warenanhänger = i == 0 || w == null ? w : new Druck_Warenanhänger(w);
                            AddNewChild(tlviChild, tlviParent, warenanhänger);
                            UnterpositionErstellen(tlviChild, garnIT);
                        }
                    }
                }
            }
        }

        private void AddNewChild(TreeListViewItem tlvi, TreeListViewItem tlviParent, Druck_Warenanhänger w)
        {
            // The row is added before UpdateTlvi runs, because UpdateTlvi reads it through the
            // row's Tag and sub-items.
            tlviParent.Items.Add(tlvi);
            UpdateTlvi(tlvi, w);
            if (!tlviParent.IsExpanded)
                tlviParent.Expand();
        }

        /// <summary>
        /// Image indices used: 0 is packaging with contents, 1 is empty packaging, 2 is a shipment
        /// row and 3 is a row with tag errors. Shipment rows come in with w null and get only the
        /// shared text columns.
        /// </summary>
        private void UpdateTlvi(TreeListViewItem tlvi, Druck_Warenanhänger w)
        {
            IVersendungPosition pos = (IVersendungPosition)tlvi.Tag;
            if (pos is Sendung3Position)
            {
                if (((Sendung3Position)pos).PositionTyp == Sendung3PositionTyp.Verpackung)
                    tlvi.ImageIndex = ((Sendung3Position)pos).Positionen.Count > 0 ? 0 : 1;
                tlvi.SubItems[chFormat.Index].Text = ((Sendung3Position)pos).Labelkennung.Bezeichnung;

                IntWrapper wrapper;
                if (!counter.TryGetValue(pos.ID, out wrapper))
                {
                    wrapper = new IntWrapper();
                    counter.Add(pos.ID, wrapper);
                }
                // With PackstücknummerVon 100, the first three rows of a position get 100, 101 and
                // 102.
                int psn = ((Sendung3Position)pos).PackstücknummerVon + wrapper.Value;
                bool nrUsed = gedruckteNummern.ContainsKey(psn);
                // Positions without a label code get no package number and stay unchecked, but the
                // counter still advances for them, so later rows keep their numbers.
                if (((Sendung3Position)pos).Labelkennung == VDAlabelkennung.keine)
                {
                    tlvi.SubItems[chGedruckt.Index].Text = Sprachtools.Translate("nicht möglich");
                    tlvi.Checked = false;
                }
                else
                {
                    tlvi.SubItems[chGedruckt.Index].Text = nrUsed ? jaString : neinString;
                    // With verpackPosID 0, only rows not yet printed start checked. Otherwise,
                    // only rows of that position start checked, whether printed or not.
                    tlvi.Checked = (verpackPosID == 0 && !nrUsed) || verpackPosID == pos.ID;
                    tlvi.SubItems[chPSN.Index].Text = psn.ToString();
                    w.PSN = psn;

                    string errorMeldung = w.Fehlermeldungen();
                    if (errorMeldung != "")
                    {
                        tlvi.SubItems[chGedruckt.Index].Tag = errorMeldung;
                        tlvi.ImageIndex = 3;
                        // Rows with errors start unchecked, and their message can be viewed
                        // through "Fehler anzeigen".
                        tlvi.Checked = false;
                    }
                }
                tlvi.SubItems[chPSN.Index].Tag = w;
                wrapper.Value++;
            }
            else
            {
                tlvi.ImageIndex = 2;
            }
            tlvi.SubItems[chPos.Index].Text = pos.VollePositionsnummer;
            tlvi.SubItems[chArtikelnr.Index].Text = pos.ColNummer;
            tlvi.SubItems[chBez1.Index].Text = pos.ColBezeichnung;
        }

        #region Vom Windows Form-Designer generierter Code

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

        /// <summary>
        /// Builds the controls, the seven columns and the image list. The column order defines the
        /// chPSN and chGedruckt indices that the code uses for the sub-items.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WarenanhängerDruckenDialog));
            this.treeListViewItemCollectionComparer1 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.gb = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dtDate = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.labelAuswahl = new System.Windows.Forms.Label();
            this.tlvPositionen = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListView();
            this.chTree = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chPos = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chArtikelnr = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chBez1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chPSN = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chFormat = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chGedruckt = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.buttonPanel.SuspendLayout();
            this.gb.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(643, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(555, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 376);
            this.buttonPanel.Size = new System.Drawing.Size(729, 40);
            // 
            // treeListViewItemCollectionComparer1
            // 
            this.treeListViewItemCollectionComparer1.Column = 0;
            this.treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // gb
            // 
            this.gb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gb.Controls.Add(this.label1);
            this.gb.Controls.Add(this.dtDate);
            this.gb.Controls.Add(this.labelAuswahl);
            this.gb.Controls.Add(this.tlvPositionen);
            this.gb.Location = new System.Drawing.Point(2, 0);
            this.gb.Name = "gb";
            this.gb.Size = new System.Drawing.Size(726, 373);
            this.gb.TabIndex = 1001;
            this.gb.TabStop = false;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(494, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(135, 15);
            this.label1.TabIndex = 4;
            this.label1.Text = "Druckdatum";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dtDate
            // 
            this.dtDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtDate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtDate.Location = new System.Drawing.Point(635, 12);
            this.dtDate.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtDate.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtDate.Name = "dtDate";
            this.dtDate.Size = new System.Drawing.Size(88, 21);
            this.dtDate.TabIndex = 3;
            // 
            // labelAuswahl
            // 
            this.labelAuswahl.AutoSize = true;
            this.labelAuswahl.Location = new System.Drawing.Point(8, 15);
            this.labelAuswahl.Name = "labelAuswahl";
            this.labelAuswahl.Size = new System.Drawing.Size(461, 15);
            this.labelAuswahl.TabIndex = 2;
            this.labelAuswahl.Text = "Wählen Sie die Verpackungen aus, für die Warenanhänger gedruckt werden sollen.";
            // 
            // tlvPositionen
            // 
            this.tlvPositionen.AllowColumnReorder = true;
            this.tlvPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlvPositionen.BackColor = System.Drawing.SystemColors.Window;
            this.tlvPositionen.CheckBoxes = WindowsControlLibrary.SpecialControls.TreeListView.CheckBoxesTypes.Listview;
            this.tlvPositionen.CollapseOnDblClick = true;
            this.tlvPositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTree,
            this.chPos,
            this.chArtikelnr,
            this.chBez1,
            this.chPSN,
            this.chFormat,
            this.chGedruckt});
            this.tlvPositionen.Comparer = this.treeListViewItemCollectionComparer1;
            this.tlvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvPositionen.GridLines = true;
            this.tlvPositionen.HideSelection = false;
            this.tlvPositionen.Location = new System.Drawing.Point(4, 36);
            this.tlvPositionen.MultiSelect = true;
            this.tlvPositionen.Name = "tlvPositionen";
            this.tlvPositionen.Protected = false;
            this.tlvPositionen.Size = new System.Drawing.Size(718, 333);
            this.tlvPositionen.SpalteAnpassen = true;
            this.tlvPositionen.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0,
        0,
        0};
            this.tlvPositionen.SucheErmöglichen = false;
            this.tlvPositionen.TabIndex = 1;
            this.tlvPositionen.UseCompatibleStateImageBehavior = false;
            this.tlvPositionen.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.tlvPositionen_ItemChecked);
            this.tlvPositionen.SelectedIndexChanged += new System.EventHandler(this.tlvPositionen_SelectedIndexChanged);
            // 
            // chTree
            // 
            this.chTree.Text = "";
            this.chTree.Width = 100;
            // 
            // chPos
            // 
            this.chPos.Text = "Position";
            this.chPos.Width = 80;
            // 
            // chArtikelnr
            // 
            this.chArtikelnr.Text = "Artikelnummer";
            this.chArtikelnr.Width = 110;
            // 
            // chBez1
            // 
            this.chBez1.Text = "Bezeichnung";
            this.chBez1.Width = 100;
            // 
            // chPSN
            // 
            this.chPSN.Text = "Packstücknummer";
            this.chPSN.Width = 120;
            // 
            // chFormat
            // 
            this.chFormat.Text = "Format";
            this.chFormat.Width = 109;
            // 
            // chGedruckt
            // 
            this.chGedruckt.Text = "gedruckt";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            // 
            // WarenanhängerDruckenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(729, 416);
            this.Controls.Add(this.gb);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(737, 443);
            this.Name = "WarenanhängerDruckenDialog";
            this.Text = "Warenanhänger drucken";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.gb, 0);
            this.buttonPanel.ResumeLayout(false);
            this.gb.ResumeLayout(false);
            this.gb.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private IContainer components;
        private GroupBox gb;
        private Label labelAuswahl;
        private WindowsControlLibrary.SpecialControls.TreeListView.TreeListView tlvPositionen;
        private ColumnHeader chTree;
        private ColumnHeader chPos;
        private ColumnHeader chArtikelnr;
        private ColumnHeader chBez1;
        private ColumnHeader chPSN;
        private ColumnHeader chFormat;
        private ImageList imageList1;
        private ColumnHeader chGedruckt;
        private Label label1;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dtDate;
        private TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1;
    }
}
