/*
 * Shows supplier catalog entries for either one article or one supplier in an editable list view,
 * and opens the edit, add and delete flows for them. Each Laden overload fetches the entries,
 * turns each one into a row through InsertLieferantenPreis and keeps the entry object in the row's
 * Tag, which the selection, edit and delete code read back. The artikel, lieferant and
 * AuftragssperreBeachten fields are set by the Laden overloads and read later: by the add flow, by
 * the reload after a form closes, and by the tooltip logic. Mouse movement over the list is routed
 * into OnMouseMove, which works out the row under the cursor and asks for that row's tooltip.
 */
using WindowsControlLibrary.BaseControls;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using WaWi.Artikel.Artikelstamm;

using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using Misc = WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Lieferantenkatalog
{
    public partial class LieferantenKatListView : WindowsControlLibrary.Base.ZephirUserControl, WindowsControlLibrary.BaseControls.IEmptyableControl, WindowsControlLibrary.IProtectableControl
    {

        /// <summary>
        /// Set by both article overloads of Laden and cleared by the supplier overload; form_Closed
        /// reloads the list only while this is set.
        /// </summary>
        private WaWi.Artikel.Artikelstamm.Artikel artikel = null;
        /// <summary>
        /// Set by the supplier overload of Laden and overwritten by the supplier picked in the add
        /// flow.
        /// </summary>
        private WaWi.Geschäftspartner.Lieferant lieferant = null;
        /// <summary>
        /// Passed unchanged to the supplier catalog query in Laden(Lieferant); a caller must set it
        /// before that call for a different value to take effect.
        /// </summary>
        public int Archivstatus = 2;
        /// <summary>
        /// True after an article load and false after a supplier load; only while it is true are
        /// rows of blocked suppliers coloured red and given a tooltip.
        /// </summary>
        private bool AuftragssperreBeachten = false;


        /// <summary>
        /// Raised again with the inner list view as sender whenever the list's selection changes.
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Holds the sender of the last MouseMove from the list view, so OnMouseMove can pass it on
        /// to the tooltip handler.
        /// </summary>
        object helpsender = new object();

        public LieferantenKatListView()
        {

            InitializeComponent();

            // Without a current user the control keeps only its designer layout: no edit, delete
            // or add handlers are attached and no column types are set.
            if (User.Current == null)
                return;

            lvKatalogartikel.ItemBearbeiten +=new ListViewEditEventHandler(LieferantenKatListView_ItemBearbeiten);
            lvKatalogartikel.ItemLöschen +=new ListViewEditEventHandler(LieferantenKatListView_ItemLöschen);
            lvKatalogartikel.ItemHinzufügen +=new ListViewEditEventHandler(LieferantenKatListView_ItemHinzufügen);
            lvKatalogartikel.SelectedIndexChanged +=new EventHandler(lvKatalogartikel_SelectedIndexChanged);

            // Runs after the handlers are attached and before the column types are set.
            lvKatalogartikel.SetListViewColumns();

            //Festlegen des ColumnTypes:
            ZephirColumnTypes[] ct = new ZephirColumnTypes[lvKatalogartikel.Columns.Count];

            // The array is indexed by each header's Index, so every column gets its type wherever
            // it sits in the column order.
            ct[chBezeichnung.Index] = ZephirColumnTypes.StringType;
            ct[chEinheit.Index] = ZephirColumnTypes.StringType;
            ct[chEinzelpreis.Index] = ZephirColumnTypes.DoubleType;
            ct[chEKP.Index] = ZephirColumnTypes.DoubleType;
            ct[chGebinde.Index] = ZephirColumnTypes.DoubleType;
            ct[chAbMenge.Index] = ZephirColumnTypes.DoubleType;
            ct[chLieferant.Index] = ZephirColumnTypes.StringType;
            ct[chLieferantenartikelnummer.Index] = ZephirColumnTypes.StringType;
            ct[chLieferfrist.Index] = ZephirColumnTypes.StringType;
            ct[chPreisGültigBis.Index] = ZephirColumnTypes.DateType;
            ct[chPreisPro.Index] = ZephirColumnTypes.DoubleType;
            ct[chPreisVom.Index] = ZephirColumnTypes.DateType;
            ct[chRabatt.Index] = ZephirColumnTypes.DoubleType;
            ct[chVorschlagspreis.Index] = ZephirColumnTypes.StringType;
            ct[chWährung.Index] = ZephirColumnTypes.StringType;

            lvKatalogartikel.SetColumnTypes(ct);
        }


        public Lieferantenkatalog Katalogartikel
        {
            get
            {
                // Returns null when nothing is selected or when the first selected row's Tag is
                // not a catalog entry; with several rows selected only the first counts.
                if (lvKatalogartikel.SelectedItems.Count == 0)
                    return null;

                return lvKatalogartikel.SelectedItems[0].Tag as Lieferantenkatalog;
            }
        }

        public bool LvKatalogartikel_MultiSelect
        {
            get
            {
                return lvKatalogartikel.MultiSelect;
            }
            set
            {
                lvKatalogartikel.MultiSelect = value;
            }
        }


        /// <summary>
        /// Forwards to the inner list view so that protecting this control protects the list.
        /// </summary>
        public bool Protected
        {
            get
            {
                return lvKatalogartikel.Protected;
            }
            set
            {
                lvKatalogartikel.Protected = value;
            }
        }

        public int SelectedItemsCount
        {
            get { return lvKatalogartikel.SelectedItems.Count; }
        }

        /// <summary>
        /// Starts at a value no row index can have, so the first hover over any row always requests
        /// a tooltip.
        /// </summary>
        private int indexalt = -200;

        #region IEmptyableControl Members

        public void Empty()
        {
            // Clears only the rows; the stored article and supplier stay as they were.
            lvKatalogartikel.Empty();
        }

        #endregion



        public void InsertLieferantenPreis(Lieferantenkatalog LA)
        {

            ListViewItem lvi;

            // Creating the item with one empty string per column makes sure a sub-item exists for
            // every column index used below.
            lvi = new ListViewItem(new string[lvKatalogartikel.Columns.Count]);

            // Sonderfarbe für gesperrte Lieferanten
            if (LA.Lieferant != null && LA.Lieferant.Auftragssperre && AuftragssperreBeachten)
            {
                lvi.ForeColor = Color.Red;
                lvi.ToolTipText = Sprachtools.Translate("Dieser Lieferant unterliegt einer Bestellsperre");
            }

            try
            {
                // Entries without a supplier show a translated placeholder instead of a company
                // name.
                lvi.SubItems[chLieferant.Index].Text = LA.Lieferant != null ? LA.Lieferant.Firmenname : Sprachtools.Translate("<nicht zugeordnet>");
                lvi.SubItems[chLieferantenartikelnummer.Index].Text = LA.Bestellnummer;
                lvi.SubItems[chBezeichnung.Index].Text = LA.Bezeichnung1;
                lvi.SubItems[chEinzelpreis.Index].Text = Misc.Format.NKSMinAnzeige(LA.Listenpreis);
                lvi.SubItems[chPreisPro.Index].Text = Misc.Format.NKSMinAnzeige(LA.MengeProPreis);
                lvi.SubItems[chAbMenge.Index].Text = Misc.Format.NKSMinAnzeige(LA.MinBestellmenge);
                lvi.SubItems[chGebinde.Index].Text = Misc.Format.NKSMinAnzeige(LA.Gebinde);
                lvi.SubItems[chRabatt.Index].Text = Misc.Format.NKSMinAnzeige(LA.Rabattgruppe);
                // The purchase price is Listenpreis divided by MengeProPreis, times (1 −
                // Rabattgruppe/100); for example 50 / 10 with Rabattgruppe 0 gives 5.
                lvi.SubItems[chEKP.Index].Text = Misc.Format.NKSMinAnzeige((LA.Listenpreis / LA.MengeProPreis) * (1 - (LA.Rabattgruppe / 100)));

                lvi.SubItems[chWährung.Index].Text = LA.Währung.Bezeichnung;

                lvi.SubItems[chPreisGültigBis.Index].Text = LA.PreisGültigBis == null ? "" : LA.PreisGültigBis.Date.ToShortDateString();
                lvi.SubItems[chPreisVom.Index].Text = LA.PreisVom == null ? "" : LA.PreisVom.Date.ToShortDateString();

                lvi.SubItems[chLieferfrist.Index].Text = LA.Lieferzeit.ToString();

                lvi.SubItems[chEinheit.Index].Text = LA.WaWiEinheit.Bezeichnung;
                lvi.SubItems[chVorschlagspreis.Index].Text = LA.Preisvorschlagen ? "x" : "";

                // The entry object is stored on the row so that selection, editing and deletion
                // can work on it without a lookup.
                lvi.Tag = LA;

                // The row is added only after every cell is filled; if any assignment throws
                // ArgumentOutOfRangeException, no row is added and the message is shown instead.
                lvKatalogartikel.Items.Add(lvi);
            }
            //Dieser Fehler kann auftreten, wenn man versucht, den letzten Artikel mitten in der Übersicht zu ändern.
            catch (ArgumentOutOfRangeException)
            {
                MessageBox.Show(this, Sprachtools.Translate("Der Katalogartikel kann nicht angezeigt werden.\nAuswahl bitte wiederholen."));
            }
        }

        private void ItemsLöschen()
        {
            Lieferantenkatalog katartikel;

            if (lvKatalogartikel.SelectedItems.Count > 0)
            {
                // One selected row and several selected rows get different confirmation texts;
                // nothing happens unless the user answers Yes.
                if (lvKatalogartikel.SelectedItems.Count == 1)
                {
                    if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher, dass Sie diesen Katalogartikel löschen wollen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            katartikel = (Lieferantenkatalog)lvKatalogartikel.SelectedItems[0].Tag;
                            if (katartikel != null)
                            {
                                // The database delete runs first, so if it throws
                                // ApplicationException the row stays in the list and the
                                // notification is shown.
                                katartikel.Delete();
                                lvKatalogartikel.Items.Remove(lvKatalogartikel.SelectedItems[0]);
                            }
                        }
                        catch (ApplicationException exc)
                        {
                            Misc.ZephirEvents.Notification(exc);
                        }
                    }
                }
                else
                {
                    if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher, dass Sie alle ausgewählten Katalogartikel löschen wollen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            // Entries are deleted one after another; an ApplicationException stops
                            // the loop, so rows deleted before it are gone and the rest remain.
                            foreach (ListViewItem lvi in lvKatalogartikel.SelectedItems)
                            {
                                ((Lieferantenkatalog)lvi.Tag).Delete();
                                lvKatalogartikel.Items.Remove(lvi);
                            }
                        }
                        catch (ApplicationException exc)
                        {
                            Misc.ZephirEvents.Notification(exc);
                        }
                    }
                }
            }
        }



        public void Laden(WaWi.Artikel.Artikelstamm.Artikel ArtikelParam)
        {
            // Article view: rows of suppliers under an order block are highlighted.
            AuftragssperreBeachten = true;

            lvKatalogartikel.Empty();
            artikel = ArtikelParam;
            // BeginUpdate and EndUpdate bracket the whole fill and the sort, so the list redraws
            // once instead of once per row.
            lvKatalogartikel.BeginUpdate();

            foreach (Lieferantenkatalog lkat in Lieferantenkatalog.KatalogartikelFürArtikelLaden(ArtikelParam.ID))
                InsertLieferantenPreis(lkat);

            // The saved sort column is applied after all rows are in place.
            lvKatalogartikel.Load_CustomSortColumn(User.Current.Datenbankverbindung, true);

            lvKatalogartikel.EndUpdate();
        }

        public void Laden(WaWi.Geschäftspartner.Lieferant LieferantParam)
        {
            // Supplier view: no blocking highlight, and artikel is cleared, so closing an edit
            // form does not reload this list.
            AuftragssperreBeachten = false;

            lvKatalogartikel.Empty();
            lieferant = LieferantParam;
            artikel = null;
            lvKatalogartikel.BeginUpdate();

            foreach (Lieferantenkatalog lkat in Lieferantenkatalog.KatalogartikelFürLieferantLaden(LieferantParam.ID, true, Archivstatus))
                InsertLieferantenPreis(lkat);

            lvKatalogartikel.Load_CustomSortColumn(User.Current.Datenbankverbindung, true);

            lvKatalogartikel.EndUpdate();
        }

        /// <summary>
        /// Same as the other article overload, but the CheckState is passed on to the catalog
        /// query; form_Closed uses this overload with CheckState.Unchecked.
        /// </summary>
        public void Laden(WaWi.Artikel.Artikelstamm.Artikel ArtikelParam, CheckState Chechstate)
        {
            AuftragssperreBeachten = true;

            lvKatalogartikel.Empty();
            artikel = ArtikelParam;
            lvKatalogartikel.BeginUpdate();

            foreach (Lieferantenkatalog lkat in Lieferantenkatalog.KatalogartikelFürArtikelLaden(ArtikelParam.ID, Chechstate))
                InsertLieferantenPreis(lkat);

            lvKatalogartikel.Load_CustomSortColumn(User.Current.Datenbankverbindung, true);

            lvKatalogartikel.EndUpdate();
        }

        public void SelectAllItems()
        {
            if (lvKatalogartikel.Items.Count > 0)
            {
                // Every row is selected one by one, which raises the list's selection events per
                // row.
                foreach (ListViewItem lvi in lvKatalogartikel.Items)
                    lvi.Selected = true;
                // Every row is selected, and the first row stays selected whenever the
                // list is enabled.
                if (lvKatalogartikel.Enabled)
                    lvKatalogartikel.Items[0].Selected = true;
            }
        }



        private void form_Closed(object sender, EventArgs e)
        {
            // Reloads the article's entries so that changes made in the closed form show up; in
            // supplier view nothing is reloaded.
            if (artikel != null)
                Laden(artikel, CheckState.Unchecked);
        }

        private void LieferantenKatListView_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (lvKatalogartikel.SelectedItems.Count != 0)
            {
                Lieferantenkatalog LA;

                // Only the first selected row is edited, even when several are selected.
                LA = (Lieferantenkatalog)lvKatalogartikel.SelectedItems[0].Tag;

                using (LieferantenkatalogFormular form = new LieferantenkatalogFormular(User.Current, LA))
                {
                    form.Owner = this.ParentForm;
                    // The handler is attached only while the modal dialog is shown and removed
                    // straight after, so a later close cannot trigger a reload.
                    form.Closed += new EventHandler(form_Closed);
                    form.ShowDialog(this);
                    form.Closed -= new EventHandler(form_Closed);
                }
            }
        }



        private void LieferantenKatListView_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            // A supplier must be chosen first; if the picker is not closed with OK, nothing is
            // added.
            using (WaWi.Geschäftspartner.LieferantenFormular lf = new WaWi.Geschäftspartner.LieferantenFormular(FiBuModul.Base.LieferantenTyp.Lieferant, true, ""))
            {
                lf.ShowDialog(this);

                if (lf.DialogResult == DialogResult.OK)
                    lieferant = lf.AusgewählterLieferant;
                else
                    return;
            }

            LieferantenkatalogFormular form = null;

            // The form constructor depends on what is known: supplier and article, supplier only,
            // or article only; with neither the method returns without opening a form.
            if (lieferant != null)
            {
                if (artikel != null)
                    form = new LieferantenkatalogFormular(User.Current, lieferant, artikel);
                else
                    form = new LieferantenkatalogFormular(User.Current, lieferant);
            }
            else
            {
                if (artikel != null)
                    form = new LieferantenkatalogFormular(User.Current, artikel);
                else
                    return;
            }

            using (form)
            {
                form.Owner = this.ParentForm;
                // As in editing, closing the form reloads the list when an article is loaded.
                form.Closed += new EventHandler(form_Closed);
                form.ShowDialog(this);
                form.Closed -= new EventHandler(form_Closed);
            }


        }



        private void LieferantenKatListView_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            ItemsLöschen();
        }

        private void lvKatalogartikel_MouseMove(object sender, MouseEventArgs e)
        {
            // The sender is stored before the call, because OnMouseMove passes it to the tooltip
            // handler.
            helpsender = sender;
            OnMouseMove(e);
        }

        private void lvKatalogartikel_RequestToolTip(object sender, RequestToolTipEventArgs e)
        {
            // Only rows coloured red by InsertLieferantenPreis get their stored tooltip text, and
            // only in article view; every other row gets no tooltip.
            if (e.Item.ForeColor == Color.Red && AuftragssperreBeachten)
            {
                e.Oldtext = "";
                e.SetToolTip(e.Item.ToolTipText);
            }
            else
            {
                e.Oldtext = "";
                e.SetToolTip(null);
            }
        }

        private void lvKatalogartikel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(sender, e);
        }


        private void lvLieferantenpreise_UpdateItem(ListViewItem lvi)
        {
        }



        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                if (this.lvKatalogartikel.Items.Count != 0)
                {
                    // The vertical scroll position is read from the list view's window handle and
                    // used as the index of the top visible row.
                    int Topindex = WindowsControlLibrary.Interop.Win32.GetScrollPos(this.lvKatalogartikel.Handle, WindowsControlLibrary.Interop.Win32.SB_VERT);
                    // With integer division, a top index of 5 and e.Y of 59 gives 5 + 38 / 19 = 7.
                    int Index = Topindex + (e.Y - 21) / 19;

                    // A tooltip is requested only for an index inside the item range that differs
                    // from the last hovered one, so moving within one row does not ask again.
                    if (Index > -1 && Index < lvKatalogartikel.Items.Count && Index != indexalt)
                    {
                        WindowsControlLibrary.RequestToolTipEventArgs ev = new RequestToolTipEventArgs(lvKatalogartikel.Items[Index]);
                        lvKatalogartikel_RequestToolTip(helpsender, ev);
                    }
                    // Stored even when out of range, so returning to the last valid row after
                    // leaving the list asks for its tooltip again.
                    indexalt = Index;
                }
            }
            catch
            {

            }
        }

    }

    /// <summary>
    /// A value type with an alias, a name and a short index.
    /// </summary>
    public struct KürzelClass
    {
        public string Alias;
        public short Index;
        public string Name;

        /// <summary>
        /// The parameters come in the order Alias, Name, Index, which differs from the field order.
        /// </summary>
        public KürzelClass(string Alias, string Name, short Index)
        {
            this.Alias = Alias;
            this.Name = Name;
            this.Index = Index;
        }
    }
}
