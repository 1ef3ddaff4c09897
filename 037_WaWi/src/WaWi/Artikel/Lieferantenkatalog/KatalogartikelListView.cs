/*
 * Shows a supplier's catalogue entries in an editable virtual list view, either for one article or
 * for one supplier. The article overload of Laden reads all entries for the article and adds
 * finished rows through InsertLieferantenPreis, marking suppliers with an order block in red. The
 * supplier overload gives the list a SQL query instead, and the list then builds each row on
 * demand through vlvKatalogartikel_QueryItem. Edit, add and delete requests from the list open
 * LieferantenkatalogFormular or delete the entry, and closing the dialog reloads the supplier
 * view. Mouse movement over the list computes the row under the cursor and asks for its tooltip.
 */
using DatabaseLibrary;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Geschäftspartner;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interop;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Artikel.Lieferantenkatalog
{
    /// <summary>
    /// The two Laden overloads switch the control between article mode and supplier mode through
    /// the artikel, lieferant and AuftragssperreBeachten fields, and every later edit, add and
    /// reload action reads those fields.
    /// </summary>
    public class KatalogartikelListView : ZephirUserControl, IEmptyableControl, WindowsControlLibrary.IProtectableControl
    {
        /// <summary>
        /// True only in article mode. Red colouring in InsertLieferantenPreis and the order block
        /// tooltip both depend on it.
        /// </summary>
        private bool AuftragssperreBeachten;
        private WaWi.Geschäftspartner.Lieferant lieferant;
        private WaWi.Artikel.Artikelstamm.Artikel artikel;
        private IContainer components;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chEinzelpreis;
        private ColumnHeader chGebinde;
        private ColumnHeader chPreisVom;
        private ColumnHeader chEinheit;
        private ColumnHeader chPreisPro;
        private ColumnHeader chRabatt;
        private ColumnHeader chEKP;
        private ColumnHeader chLieferfrist;
        private ColumnHeader chWährung;
        private ColumnHeader chVorschlagspreis;
        private ColumnHeader chPreisGültigBis;
        private ColumnHeader chLieferantenartikelnummer;
        private ColumnHeader chAbMenge;
        private EditableVirtualListView vlvKatalogartikel;
        private ColumnHeader chArtikel;
        public event EventHandler SelectedIndexChanged;
        /// <summary>
        /// Starts at -200 so that the first row index computed in OnMouseMove always differs from
        /// it and triggers a tooltip request.
        /// </summary>
        private int indexalt = -200;
        /// <summary>
        /// Holds the sender of the last MouseMove from the inner list, so OnMouseMove can pass it
        /// on to the tooltip handler.
        /// </summary>
        private object helpsender = new object();

        public KatalogartikelListView()
        {
            InitializeComponent();
            // Without a current user no edit, delete, add or selection handlers are attached and
            // no column types are set, so the list shows its columns but does not react to edit
            // requests.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;
            vlvKatalogartikel.ItemBearbeiten += new VirtualListViewEditEventHandler(LieferantenKatListView_ItemBearbeiten);
            vlvKatalogartikel.ItemLöschen += new VirtualListViewEditEventHandler(LieferantenKatListView_ItemLöschen);
            vlvKatalogartikel.ItemHinzufügen += new VirtualListViewEditEventHandler(LieferantenKatListView_ItemHinzufügen);
            vlvKatalogartikel.SelectedIndexChanged += new EventHandler(lvKatalogartikel_SelectedIndexChanged);

            // The array is indexed by each header's Index, so the order of these assignments does
            // not matter. All 15 columns created in InitializeComponent get a type here.
            ZephirColumnTypes[] columnTypes = new ZephirColumnTypes[vlvKatalogartikel.Columns.Count];
            columnTypes[chArtikel.Index] = ZephirColumnTypes.String;
            columnTypes[chBezeichnung.Index] = ZephirColumnTypes.String;
            columnTypes[chEinheit.Index] = ZephirColumnTypes.String;
            columnTypes[chEinzelpreis.Index] = ZephirColumnTypes.Number;
            columnTypes[chEKP.Index] = ZephirColumnTypes.Number;
            columnTypes[chGebinde.Index] = ZephirColumnTypes.Number;
            columnTypes[chAbMenge.Index] = ZephirColumnTypes.Number;
            columnTypes[chLieferantenartikelnummer.Index] = ZephirColumnTypes.String;
            columnTypes[chLieferfrist.Index] = ZephirColumnTypes.String;
            columnTypes[chPreisGültigBis.Index] = ZephirColumnTypes.Date;
            columnTypes[chPreisPro.Index] = ZephirColumnTypes.Number;
            columnTypes[chPreisVom.Index] = ZephirColumnTypes.Date;
            columnTypes[chRabatt.Index] = ZephirColumnTypes.Number;
            columnTypes[chVorschlagspreis.Index] = ZephirColumnTypes.String;
            columnTypes[chWährung.Index] = ZephirColumnTypes.String;
            vlvKatalogartikel.SetColumnTypes(columnTypes);
        }

        public Lieferantenkatalog Katalogartikel
        {
            get
            {
                // Returns the Tag of the first selected row, or null if nothing is selected or the
                // Tag is not a Lieferantenkatalog.
                if (this.vlvKatalogartikel.SelectedItems.Count != 0)
                    return this.vlvKatalogartikel.SelectedItems[0].Tag as Lieferantenkatalog;
                return null;
            }
        }

        public bool Protected
        {
            get
            {
                return this.vlvKatalogartikel.Protected;
            }
            set
            {
                // ProtectedSperre is ORed in, so Protected = false still leaves the list protected
                // while ProtectedSperre is true. Changing ProtectedSperre alone has no effect
                // until Protected is set again.
                this.vlvKatalogartikel.Protected = value || ProtectedSperre;
            }
        }

        /// <summary>
        /// Hält die Liste geschützt, was Protected auch verlangt (z.B. die Anzeige des aktuellen Katalogartikels).
        /// </summary>
        public bool ProtectedSperre { get; set; }

        public void Empty()
        {
            this.vlvKatalogartikel.Empty();
        }

        public void InsertLieferantenPreis(Lieferantenkatalog LA)
        {
            try
            {
                // Creates one empty string per column so that every SubItems index used below
                // already exists.
                ListViewItem listViewItem = new ListViewItem(new string[this.vlvKatalogartikel.Columns.Count]);
                // Colours the row only in article mode. In supplier mode every row belongs to the
                // same supplier, so the block is not marked.
                if (LA.Lieferant.Auftragssperre && this.AuftragssperreBeachten)
                {
                    listViewItem.ForeColor = Color.Red;
                    listViewItem.ToolTipText = Sprachtools.Translate("Dieser Lieferant unterliegt einer Bestellsperre");
                }
                listViewItem.SubItems[this.chArtikel.Index].Text = LA.ArtikelBezeichnung;
                listViewItem.SubItems[this.chLieferantenartikelnummer.Index].Text = LA.Bestellnummer;
                listViewItem.SubItems[this.chBezeichnung.Index].Text = LA.Bezeichnung1;
                listViewItem.SubItems[this.chEinzelpreis.Index].Text = Format.NKSMinAnzeige(LA.Listenpreis);
                listViewItem.SubItems[this.chPreisPro.Index].Text = Format.NKSMinAnzeige(LA.MengeProPreis);
                listViewItem.SubItems[this.chAbMenge.Index].Text = Format.NKSMinAnzeige(LA.MinBestellmenge);
                listViewItem.SubItems[this.chGebinde.Index].Text = Format.NKSMinAnzeige(LA.Gebinde);
                listViewItem.SubItems[this.chRabatt.Index].Text = Format.NKSMinAnzeige(LA.Rabattgruppe);
                // Computes the purchase price per unit after discount. For example, Listenpreis
                // 50, MengeProPreis 10 and Rabattgruppe 20 give 50 / 10 * (1 - 0.2) = 4. If
                // MengeProPreis is 0 the division throws, the catch below reports the message and
                // the row is not added.
                listViewItem.SubItems[this.chEKP.Index].Text = Format.NKSMinAnzeige(LA.Listenpreis / LA.MengeProPreis * (1M - LA.Rabattgruppe / 100M));
                listViewItem.SubItems[this.chWährung.Index].Text = LA.Währung.Bezeichnung;
                listViewItem.SubItems[this.chPreisGültigBis.Index].Text = !(LA.PreisGültigBis == null) ? LA.PreisGültigBis.Date.ToShortDateString() : "";
                listViewItem.SubItems[this.chPreisVom.Index].Text = !(LA.PreisVom == null) ? LA.PreisVom.Date.ToShortDateString() : "";
                listViewItem.SubItems[this.chLieferfrist.Index].Text = LA.Lieferzeit.ToString();
                listViewItem.SubItems[this.chEinheit.Index].Text = LA.WaWiEinheit.Bezeichnung;
                listViewItem.SubItems[this.chVorschlagspreis.Index].Text = LA.Preisvorschlagen ? "x" : "";
                // The entry object is stored in Tag so that Katalogartikel, editing and deleting
                // can get it back from the selected row.
                listViewItem.Tag = LA;
                this.vlvKatalogartikel.Items.Add(listViewItem);
            }
            catch (Exception ex)
            {
                // Any failure while building the row is only reported. Laden continues with the
                // next entry.
                ZephirEvents.Notification(ex.Message);
            }
        }

        public void Laden(WaWi.Artikel.Artikelstamm.Artikel Artikel)
        {
            // Article mode fills the list directly with complete rows instead of using the virtual
            // query of the supplier overload. A null Artikel fails when its ID is read.
            this.AuftragssperreBeachten = true;
            this.vlvKatalogartikel.Empty();
            this.artikel = Artikel;
            this.lieferant = null;
            // BeginUpdate and EndUpdate bracket the whole fill and the restoring of the saved sort
            // column, so the list redraws once.
            this.vlvKatalogartikel.BeginUpdate();
            IList list = Lieferantenkatalog.KatalogartikelFürArtikelLaden(this.artikel.ID);
            foreach (Lieferantenkatalog LA in (IEnumerable)list)
                this.InsertLieferantenPreis(LA);
            this.vlvKatalogartikel.Load_CustomSortColumn(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung, true);
            this.vlvKatalogartikel.EndUpdate();
        }

        public void Laden(WaWi.Geschäftspartner.Lieferant Lieferant, int ArchivStatus)
        {
            // Supplier mode does not mark order blocks. With a null supplier the list is only
            // emptied.
            this.AuftragssperreBeachten = false;
            this.vlvKatalogartikel.Empty();
            this.lieferant = Lieferant;
            this.artikel = null;
            if (this.lieferant != null)
            {
                this.vlvKatalogartikel.BeginUpdate();
                // An ArchivStatus of 2 applies no archive filter. Any other value is clamped to 0
                // or 1, so 5 filters on bArchiv=1 and -3 filters on bArchiv=0.
                string str = ArchivStatus == 2 ? "" : " AND bArchiv=" + FMath.Clamp<int>(ArchivStatus, 0, 1).ToString();
                // The first query only collects the matching IDs. They then form the IN list of
                // the full query.
                IList idListe = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE LieferantID=" + Lieferant.ID.ToString() + str);
                // With no matching IDs, Init is skipped and the list stays empty from the earlier
                // Empty call.
                if (idListe.Count > 0)
                {
                    // The columns of this SELECT are read by name and in the same order in
                    // vlvKatalogartikel_QueryItem, so a column added here needs a matching read
                    // there.
                    string sqlStatement = "SELECT LieferantenArtikelstammID,LieferantID,VariantenID,WarengruppenID,dateGueltig," + "dateVon,bSpezifischerPreis,aBezeichnung1,aBezeichnung2,aLiefMatchcode,WaehrungID,aBestellnummer," + "aZeichnungsnummer,aBarcode,aHerstellernummer,aHersteller,fpPreis,fpEVP,fpGebinde,fpRabatt," + "fpGewicht,fpKupferpreis,fpKupferzahl,GarantieEK,aBemerkung,fpMinBestellmenge,aURL,VersionHash," + "eKupfermerker,fpLieferzeit,fpLieferzeitWE,RohstoffID,deziLohnminuten,EkFaktorID,aVersion," + "bVerkaufKonsignation,bEinkaufKonsignation,bArchiv,dateGeaendert,dateLtzEinkauf,dateLtzVerkauf,eEkEinheitModus" + " FROM lieferantenartikelstamm WHERE LieferantenArtikelstammID IN (" + string.Join(",", ((ArrayList)idListe).ToArray()) + ")";
                    // From here on the list fetches rows itself through this statement, keyed by
                    // LieferantenArtikelstammID, and builds each displayed item in
                    // vlvKatalogartikel_QueryItem. The 500 is passed through to Init unchanged.
                    this.vlvKatalogartikel.Init(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung, sqlStatement, "LieferantenArtikelstammID", 500);
                }
                this.vlvKatalogartikel.Load_CustomSortColumn(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung, true);
                this.vlvKatalogartikel.EndUpdate();
            }
        }

        /// <summary>
        /// Runs when an edit or add dialog closes. It reloads only in supplier mode, and always
        /// with ArchivStatus 0 whatever status was used before, so article mode is not refreshed.
        /// </summary>
        private void form_Closed(object sender, EventArgs e)
        {
            if (this.lieferant == null)
                return;
            this.Laden(this.lieferant, 0);
        }

        private void LieferantenKatListView_ItemBearbeiten(
          object sender,
          VirtualListViewEditEventArgs e)
        {
            // Does nothing when no row is selected. Otherwise it opens the dialog modally for the
            // entry stored in the row's Tag.
            if (this.vlvKatalogartikel.SelectedItems.Count == 0)
                return;
            Lieferantenkatalog tag = (Lieferantenkatalog)this.vlvKatalogartikel.SelectedItems[0].Tag;
            using (LieferantenkatalogFormular lieferantenkatalogFormular = new LieferantenkatalogFormular(WindowsControlLibrary.Benutzerverwaltung.User.Current, tag))
            {
                // The handler is attached only for the time of the modal dialog and removed
                // afterwards, so a later Closed event of the same form cannot trigger another
                // reload.
                lieferantenkatalogFormular.Closed += new EventHandler(this.form_Closed);
                lieferantenkatalogFormular.ShowDialog(this);
                lieferantenkatalogFormular.Closed -= new EventHandler(this.form_Closed);
            }
        }

        private void LieferantenKatListView_ItemHinzufügen(
          object sender,
          VirtualListViewEditEventArgs e)
        {
            LieferantenkatalogFormular lieferantenkatalogFormular;
            // The article takes precedence: when both fields are set, the new entry is created for
            // the article. When neither is set, no dialog opens.
            if (this.artikel != null)
                lieferantenkatalogFormular = new LieferantenkatalogFormular(WindowsControlLibrary.Benutzerverwaltung.User.Current, this.artikel);
            else if (this.lieferant != null)
            {
                lieferantenkatalogFormular = new LieferantenkatalogFormular(WindowsControlLibrary.Benutzerverwaltung.User.Current, this.lieferant);
            }
            else
            {
                return;
            }
            using (lieferantenkatalogFormular)
            {
                lieferantenkatalogFormular.Closed += new EventHandler(this.form_Closed);
                lieferantenkatalogFormular.ShowDialog(this);
                lieferantenkatalogFormular.Closed -= new EventHandler(this.form_Closed);
            }
        }

        private void LieferantenKatListView_ItemLöschen(
          object sender,
          VirtualListViewEditEventArgs e)
        {
            // Deletes only after the user answers Yes. Only the first selected row is handled.
            if (this.vlvKatalogartikel.SelectedItems.Count > 0 && MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass Sie diesen Katalogartikel löschen wollen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                try
                {
                    Lieferantenkatalog tag = (Lieferantenkatalog)this.vlvKatalogartikel.SelectedItems[0].Tag;
                    if (tag != null)
                    {
                        // The database delete comes first, so when it throws, the row stays in the
                        // list. Only ApplicationException is caught and reported; any other
                        // exception reaches the caller.
                        tag.Delete();
                        this.vlvKatalogartikel.Items.Remove(this.vlvKatalogartikel.SelectedItems[0]);
                    }
                }
                catch (ApplicationException ex)
                {
                    ZephirEvents.Notification(ex);
                }
            }
        }

        private void lvKatalogartikel_MouseMove(object sender, MouseEventArgs e)
        {
            this.helpsender = sender;
            // Forwards the inner list's mouse events to this control's OnMouseMove. The
            // coordinates stay relative to the inner list.
            this.OnMouseMove(e);
        }

        private void lvKatalogartikel_RequestToolTip(object sender, RequestToolTipEventArgs e)
        {
            // Shows the stored order block text only for red rows in article mode. Every other row
            // gets a null tooltip.
            if (e.Item.ForeColor == Color.Red && this.AuftragssperreBeachten)
                e.SetToolTip(e.Item.ToolTipText);
            else
                e.SetToolTip(null);
            e.Oldtext = "";
        }

        private void lvKatalogartikel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Passes the inner list's selection change to subscribers of this control's event,
            // keeping the inner list as sender.
            if (this.SelectedIndexChanged == null)
                return;
            this.SelectedIndexChanged(sender, e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                if (this.vlvKatalogartikel.Items.Count == 0)
                    return;
                // Derives the row under the cursor from the scroll position that the Win32 wrapper
                // reports for bar 1, plus the offset of e.Y. For example, a scroll position of 10
                // and e.Y = 59 give 10 + (59 - 21) / 19 = 12 with integer division.
                int index = Win32.GetScrollPos(this.vlvKatalogartikel.Handle, 1) + (e.Y - 21) / 19;
                // A tooltip is requested only when the cursor reaches a different row inside the
                // item range. indexalt is updated even for out-of-range values, so leaving the
                // list and coming back to the same row asks again.
                if (index > -1 && index < this.vlvKatalogartikel.Items.Count && index != this.indexalt)
                {
                    RequestToolTipEventArgs e1 = new RequestToolTipEventArgs(this.vlvKatalogartikel.Items[index]);
                    this.lvKatalogartikel_RequestToolTip(this.helpsender, e1);
                }
                this.indexalt = index;
            }
            catch
            {
            }
        }

        private void vlvKatalogartikel_QueryItem(ListViewItem LVI, DataRecordEx RD)
        {
            // A record without fields aborts the build of this row with an ArgumentException.
            if (RD.FieldCount <= 0)
                throw new ArgumentException(Sprachtools.Translate("Der Lieferantenkatalogartikel konnte nicht aufgebaut werden."));
            // Collects the field values in the same order as the SELECT in the supplier overload
            // of Laden and hands them to Lieferantenkatalog.Load as one positional list.
            ArrayList objList = new ArrayList();
            objList.Add(RD.GetValue("LieferantenArtikelstammID"));
            objList.Add(RD.GetValue("LieferantID"));
            objList.Add(RD.GetValue("VariantenID"));
            objList.Add(RD.GetValue("WarengruppenID"));
            objList.Add(RD.GetValue("dateGueltig"));
            objList.Add(RD.GetValue("dateVon"));
            objList.Add(RD.GetValue("bSpezifischerPreis"));
            objList.Add(RD.GetValue("aBezeichnung1"));
            objList.Add(RD.GetValue("aBezeichnung2"));
            objList.Add(RD.GetValue("aLiefMatchcode"));
            objList.Add(RD.GetValue("WaehrungID"));
            objList.Add(RD.GetValue("aBestellnummer"));
            objList.Add(RD.GetValue("aZeichnungsnummer"));
            objList.Add(RD.GetValue("aBarcode"));
            objList.Add(RD.GetValue("aHerstellernummer"));
            objList.Add(RD.GetValue("aHersteller"));
            objList.Add(RD.GetValue("fpPreis"));
            objList.Add(RD.GetValue("fpEVP"));
            objList.Add(RD.GetValue("fpGebinde"));
            objList.Add(RD.GetValue("fpRabatt"));
            objList.Add(RD.GetValue("fpGewicht"));
            objList.Add(RD.GetValue("fpKupferpreis"));
            objList.Add(RD.GetValue("fpKupferzahl"));
            objList.Add(RD.GetValue("GarantieEK"));
            objList.Add(RD.GetValue("aBemerkung"));
            objList.Add(RD.GetValue("fpMinBestellmenge"));
            objList.Add(RD.GetValue("aURL"));
            objList.Add(RD.GetValue("versionhash"));
            objList.Add(RD.GetValue("eKupfermerker"));
            objList.Add(RD.GetValue("fpLieferzeit"));
            objList.Add(RD.GetValue("fpLieferzeitWE"));
            objList.Add(RD.GetValue("RohstoffID"));
            objList.Add(RD.GetValue("deziLohnminuten"));
            objList.Add(RD.GetValue("EKFaktorID"));
            objList.Add(RD.GetValue("aVersion"));
            objList.Add(RD.GetValue("bVerkaufKonsignation"));
            objList.Add(RD.GetValue("bEinkaufKonsignation"));
            objList.Add(RD.GetValue("bArchiv"));
            objList.Add(RD.GetValue("dateGeaendert"));
            objList.Add(RD.GetValue("dateLtzEinkauf"));
            objList.Add(RD.GetValue("dateLtzVerkauf"));
            objList.Add(RD.GetValue("eEkEinheitModus"));
            WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog lieferantenkatalog = new WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog();
            lieferantenkatalog.Load(objList);
            // Fills the same columns with the same formatting as InsertLieferantenPreis, so rows
            // look the same in both modes. A zero MengeProPreis throws here too, but without a
            // local catch.
            LVI.SubItems[this.chArtikel.Index].Text = lieferantenkatalog.ArtikelBezeichnung;
            LVI.SubItems[this.chLieferantenartikelnummer.Index].Text = lieferantenkatalog.Bestellnummer;
            LVI.SubItems[this.chBezeichnung.Index].Text = lieferantenkatalog.Bezeichnung1;
            LVI.SubItems[this.chEinzelpreis.Index].Text = Format.NKSMinAnzeige(lieferantenkatalog.Listenpreis);
            LVI.SubItems[this.chPreisPro.Index].Text = Format.NKSMinAnzeige(lieferantenkatalog.MengeProPreis);
            LVI.SubItems[this.chAbMenge.Index].Text = Format.NKSMinAnzeige(lieferantenkatalog.MinBestellmenge);
            LVI.SubItems[this.chGebinde.Index].Text = Format.NKSMinAnzeige(lieferantenkatalog.Gebinde);
            LVI.SubItems[this.chRabatt.Index].Text = Format.NKSMinAnzeige(lieferantenkatalog.Rabattgruppe);
            LVI.SubItems[this.chEKP.Index].Text = Format.NKSMinAnzeige(lieferantenkatalog.Listenpreis / lieferantenkatalog.MengeProPreis * (1M - lieferantenkatalog.Rabattgruppe / 100M));
            LVI.SubItems[this.chWährung.Index].Text = lieferantenkatalog.Währung.Bezeichnung;
            LVI.SubItems[this.chPreisGültigBis.Index].Text = !(lieferantenkatalog.PreisGültigBis == null) ? lieferantenkatalog.PreisGültigBis.Date.ToShortDateString() : "";
            LVI.SubItems[this.chPreisVom.Index].Text = !(lieferantenkatalog.PreisVom == null) ? lieferantenkatalog.PreisVom.Date.ToShortDateString() : "";
            LVI.SubItems[this.chLieferfrist.Index].Text = lieferantenkatalog.Lieferzeit.ToString();
            LVI.SubItems[this.chEinheit.Index].Text = lieferantenkatalog.WaWiEinheit.Bezeichnung;
            LVI.SubItems[this.chVorschlagspreis.Index].Text = lieferantenkatalog.Preisvorschlagen ? "x" : "";
            // The entry built from the record is stored in Tag, as in article mode, so editing and
            // deleting work the same on virtual rows.
            LVI.Tag = lieferantenkatalog;
        }

        protected override void Dispose(bool disposing)
        {
            // components is only disposed when disposing is true and it exists. The child controls
            // are released by the base class.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of AddRange below fixes each header's Index, which the constructor,
        /// InsertLieferantenPreis and vlvKatalogartikel_QueryItem use. SpaltenGeschützt is sized
        /// for the same 15 columns.
        /// </summary>
        private void InitializeComponent()
        {
            this.vlvKatalogartikel = new WindowsControlLibrary.SpecialControls.EditableVirtualListView();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chArtikel = new System.Windows.Forms.ColumnHeader();
            this.chLieferantenartikelnummer = new System.Windows.Forms.ColumnHeader();
            this.chEinzelpreis = new System.Windows.Forms.ColumnHeader();
            this.chPreisPro = new System.Windows.Forms.ColumnHeader();
            this.chAbMenge = new System.Windows.Forms.ColumnHeader();
            this.chRabatt = new System.Windows.Forms.ColumnHeader();
            this.chGebinde = new System.Windows.Forms.ColumnHeader();
            this.chPreisVom = new System.Windows.Forms.ColumnHeader();
            this.chPreisGültigBis = new System.Windows.Forms.ColumnHeader();
            this.chEinheit = new System.Windows.Forms.ColumnHeader();
            this.chEKP = new System.Windows.Forms.ColumnHeader();
            this.chLieferfrist = new System.Windows.Forms.ColumnHeader();
            this.chWährung = new System.Windows.Forms.ColumnHeader();
            this.chVorschlagspreis = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // vlvKatalogartikel
            // 
            this.vlvKatalogartikel.AllowColumnReorder = true;
            this.vlvKatalogartikel.BackColor = System.Drawing.SystemColors.Window;
            this.vlvKatalogartikel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBezeichnung,
            this.chArtikel,
            this.chLieferantenartikelnummer,
            this.chEinzelpreis,
            this.chPreisPro,
            this.chAbMenge,
            this.chRabatt,
            this.chGebinde,
            this.chPreisVom,
            this.chPreisGültigBis,
            this.chEinheit,
            this.chEKP,
            this.chLieferfrist,
            this.chWährung,
            this.chVorschlagspreis});
            this.vlvKatalogartikel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vlvKatalogartikel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.vlvKatalogartikel.FullRowSelect = true;
            this.vlvKatalogartikel.GridLines = true;
            this.vlvKatalogartikel.HideSelection = false;
            this.vlvKatalogartikel.Location = new System.Drawing.Point(0, 0);
            this.vlvKatalogartikel.Name = "vlvKatalogartikel";
            this.vlvKatalogartikel.Protected = false;
            this.vlvKatalogartikel.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.vlvKatalogartikel.RecoverConditions = new bool[5];
            this.vlvKatalogartikel.RecoverIndexes = new int[] { -1, -1 };
            this.vlvKatalogartikel.RecoverText = "";
            this.vlvKatalogartikel.SekundärSortierung = null;
            this.vlvKatalogartikel.Size = new System.Drawing.Size(1000, 312);
            this.vlvKatalogartikel.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.vlvKatalogartikel.SpalteAnpassen = true;
            this.vlvKatalogartikel.SpaltenGeschützt = new int[15];
            this.vlvKatalogartikel.TabIndex = 0;
            this.vlvKatalogartikel.UseCompatibleStateImageBehavior = false;
            this.vlvKatalogartikel.View = System.Windows.Forms.View.Details;
            this.vlvKatalogartikel.VirtualItemActivateAktion = WindowsControlLibrary.SpecialControls.VirtualItemActivateAktion.Bearbeiten;
            this.vlvKatalogartikel.ZweiteSortierungZulassen = true;
            this.vlvKatalogartikel.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.vlvKatalogartikel_QueryItem);
            this.vlvKatalogartikel.RequestToolTip += new WindowsControlLibrary.RequestToolTipEventHandler(this.lvKatalogartikel_RequestToolTip);
            this.vlvKatalogartikel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvKatalogartikel_MouseMove);
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 100;
            // 
            // chArtikel
            // 
            this.chArtikel.Text = "Artikel";
            this.chArtikel.Width = 88;
            // 
            // chLieferantenartikelnummer
            // 
            this.chLieferantenartikelnummer.Text = "Bestellnummer";
            this.chLieferantenartikelnummer.Width = 100;
            // 
            // chEinzelpreis
            // 
            this.chEinzelpreis.Text = "Einzelpreis";
            this.chEinzelpreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEinzelpreis.Width = 77;
            // 
            // chPreisPro
            // 
            this.chPreisPro.Text = "Preis Pro";
            this.chPreisPro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chPreisPro.Width = 66;
            // 
            // chAbMenge
            // 
            this.chAbMenge.Text = "Ab Menge";
            this.chAbMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAbMenge.Width = 70;
            // 
            // chRabatt
            // 
            this.chRabatt.Text = "Rabatt";
            this.chRabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chRabatt.Width = 55;
            // 
            // chGebinde
            // 
            this.chGebinde.Text = "Gebinde";
            this.chGebinde.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chGebinde.Width = 65;
            // 
            // chPreisVom
            // 
            this.chPreisVom.Text = "vom";
            // 
            // chPreisGültigBis
            // 
            this.chPreisGültigBis.Text = "Gültig bis";
            this.chPreisGültigBis.Width = 68;
            // 
            // chEinheit
            // 
            this.chEinheit.Text = "Einheit";
            // 
            // chEKP
            // 
            this.chEKP.Text = "EK-Preis";
            this.chEKP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEKP.Width = 67;
            // 
            // chLieferfrist
            // 
            this.chLieferfrist.Text = "Lieferzeit";
            this.chLieferfrist.Width = 66;
            // 
            // chWährung
            // 
            this.chWährung.Text = "Währung";
            this.chWährung.Width = 65;
            // 
            // chVorschlagspreis
            // 
            this.chVorschlagspreis.Text = "Vorschlagspreis";
            this.chVorschlagspreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chVorschlagspreis.Width = 126;
            // 
            // KatalogartikelListView
            // 
            this.Controls.Add(this.vlvKatalogartikel);
            this.Name = "KatalogartikelListView";
            this.Size = new System.Drawing.Size(1000, 312);
            this.ResumeLayout(false);

        }
    }
}
