/*
 * Shows quantity evaluations of a technology in one of two tree-list views: tlvAnsicht for the
 * structure and quantity bills of material, and tlvLager for the stock overviews. InitAuswahl is
 * the entry point. It stores the technology, the parent quantity and the optional production
 * order, then empties both trees. If an order is given it hands over to FertigungsauftragAnzeigen;
 * otherwise it adds a root item for the technology and fills it for the chosen mode.
 * CreateLagerStrukturÜbersicht walks the material and assembly positions of each technology
 * position, works out the quantity still needed after withdrawals, and fills the stock columns
 * from stock data cached per article and warehouse for that call.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using System.Drawing;
using WindowsControlLibrary;
using PPSEnumerations = PPS.Enumerations;

namespace PPS.Planung.Technologien
{
	public partial class MengenAuswertControl : WindowsControlLibrary.Base.ZephirUserControl, WindowsControlLibrary.IProtectableControl, WindowsControlLibrary.BaseControls.IEmptyableControl
	{
        #region private Membervariablen
        /// <summary>
        /// Production order set by InitAuswahl; may be null. It is passed to the withdrawal lookup
        /// and the FIFO calculation, and its ID (or 0 without an order) is used for
        /// customer-provision stock.
        /// </summary>
        private PPS.Fertigungsaufträge.Fertigungsauftrag aktFertigungsauftrag;
        /// <summary>
        /// Technology being evaluated; InitAuswahl throws if it is null.
        /// </summary>
        private Technologie aktTechnologie;
        /// <summary>
        /// Parent quantity; its Wert is passed to GetMengeVar to scale the variable part of each
        /// position's quantity.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit oberoberMenge;
        /// <summary>
        /// Lazily filled by AktEinrichtungen and reused on later reads.
        /// </summary>
        private ZephirEinrichtung aktEinrichtung;
        /// <summary>
        /// PPS settings, fetched again on every InitAuswahl call; CreateLagerStrukturÜbersicht
        /// reads FifoStartDate from it, so InitAuswahl must run first.
        /// </summary>
        private PPSEinrichtung aktPPSEintrichtung;
        private WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem toolTipListViewItem;
        private int toolTipMouseX;
        private int toolTipMouseY;
        /// <summary>
        /// Emptied before the quantity bill of material and the stock overview are built, so each
        /// of those builds starts with empty lists.
        /// </summary>
        System.Collections.ArrayList baugruppen = new System.Collections.ArrayList();
        System.Collections.ArrayList materialien = new System.Collections.ArrayList();
        static int counter;
        private MaterialClassforTreeListView mattlv;
        private bool isCleared = true;

        /// <summary>
        /// Fetches the settings only on first access and returns the stored instance afterwards.
        /// </summary>
        private ZephirEinrichtung AktEinrichtungen
        {
            get
            {
                if (aktEinrichtung != null)
                {
                    return aktEinrichtung;
                }
                return aktEinrichtung = ZephirEinrichtung.GetEinrichtung();
            }
        }
        /// <summary>
        /// Numeric format with the configured number of decimal places, e.g. MengenAngabenNKS_PPS =
        /// 3 gives "N3", which formats 1234.5 as "1,234.500" in an English culture.
        /// </summary>
        private string formatstring
        {
            get
            {
                return "N" + AktEinrichtungen.MengenAngabenNKS_PPS;
            }
        }
        #endregion

        #region Windows Form-Designer-generierter Code


        /// <summary>
        /// Without a current user the constructor stops after InitializeComponent, so the tool-tip
        /// settings and the RequestToolTip handler are then not set up.
        /// </summary>
        public MengenAuswertControl()
        {
            InitializeComponent();
            if (Benutzerverwaltung.User.Current == null)
                return;

            toolTip.ShowAlways = true;
            // The tool tip stays visible for 20000 ms, i.e. 20 seconds.
            toolTip.AutoPopDelay = 20000;
            tlvLager.RequestToolTip += tlvLager_RequestToolTip;
        }

        /// <summary>
        /// Builds the view for the given mode. auswahl picks one of four modes, and any other value
        /// leaves both trees empty. When fa is not null, the order display is used regardless of
        /// the mode.
        /// </summary>
        public void InitAuswahl(Technologie technologie, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit oberoberMenge, PPS.Fertigungsaufträge.Fertigungsauftrag fa, PPSEnumerations.MengenAuswertArt auswahl)
        {
            // Read here because the stock overview needs FifoStartDate from these settings.
            this.aktPPSEintrichtung = PPSEinrichtung.GetEinrichtung();
            this.aktFertigungsauftrag = fa;
            this.aktTechnologie = technologie;
            this.oberoberMenge = oberoberMenge;
            // The null check runs after the fields are assigned, so a failing call has already
            // replaced the previous technology, quantity and order.
            if (this.aktTechnologie == null)
            {
                throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Technologie sollte über die Property Technologie zugewiesen werden!"));
            }
            // Both trees are emptied before either is filled, so switching modes never leaves an
            // old root behind.
            tlvAnsicht.Empty();
            tlvLager.Empty();
            // The order path returns early and so skips the Refresh calls at the end of this
            // method.
            if (fa != null)
            {
                this.FertigungsauftragAnzeigen(fa, auswahl);
                return;
            }
            if (auswahl == PPSEnumerations.MengenAuswertArt.StrukturStückliste)
            {
                WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlviAnsicht = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[tlvAnsicht.Columns.Count]);
                string text = "";
                // Any exception along the base article, variant and description chain is
                // swallowed, so the second description column simply stays empty.
                try
                {
                    text = this.aktTechnologie.BasisArtikel.DefaultVariante.Beschreibung;
                }
                catch
                {
                }
                tlviAnsicht.SubItems[this.chBezeichnung.Index].Text = this.aktTechnologie.Bezeichnung;
                tlviAnsicht.SubItems[this.chBezeichnung2.Index].Text = text;
                tlviAnsicht.SubItems[this.chNummer.Index].Text = this.aktTechnologie.Nummer;
                tlviAnsicht.SubItems[this.chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
                tlviAnsicht.ImageIndex = 0;
                tlviAnsicht.Tag = this.aktTechnologie;
                this.tlvAnsicht.Items.Add(tlviAnsicht);
                // Only one of the two trees is visible at a time; the structure and quantity modes
                // use tlvAnsicht.
                this.tlvAnsicht.Visible = true;
                this.tlvLager.Visible = false;
                // Painting is suspended while the subtree is built and expanded, then resumed by
                // EndUpdate.
                this.tlvAnsicht.BeginUpdate();
                this.CreateStrukturStücklistenAnsicht(tlviAnsicht, this.aktTechnologie, this.oberoberMenge);
                // Sorts each direct child of the root and whatever SortTreeListViewItems reaches
                // below it; the root's own child order is not passed to it.
                foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi in tlviAnsicht.Items)
                {
                    this.SortTreeListViewItems(tlvi);
                }
                this.tlvAnsicht.ExpandAll();
                this.tlvAnsicht.EndUpdate();
            }
            else if (auswahl == PPSEnumerations.MengenAuswertArt.MengenStückliste)
            {
                WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlviAnsicht = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[tlvAnsicht.Columns.Count]);
                string text = "";
                try
                {
                    text = this.aktTechnologie.BasisArtikel.DefaultVariante.Beschreibung;
                }
                catch
                {
                }
                tlviAnsicht.SubItems[this.chBezeichnung.Index].Text = this.aktTechnologie.Bezeichnung;
                tlviAnsicht.SubItems[this.chBezeichnung2.Index].Text = text;
                tlviAnsicht.SubItems[this.chNummer.Index].Text = this.aktTechnologie.Nummer;
                tlviAnsicht.SubItems[this.chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
                tlviAnsicht.ImageIndex = 0;
                tlviAnsicht.Tag = this.aktTechnologie;
                this.tlvAnsicht.Items.Add(tlviAnsicht);
                this.tlvAnsicht.Visible = true;
                this.tlvLager.Visible = false;
                // Both lists are emptied so entries from an earlier call are not mixed into this
                // bill of material.
                this.materialien.Clear();
                this.baugruppen.Clear();
                this.tlvAnsicht.BeginUpdate();
                // The quantities are computed first and only then shown under the root item, so
                // this order must be kept.
                this.CreateMengenStückliste(this.oberoberMenge, this.aktTechnologie);
                ShowMengenStückliste(tlviAnsicht);
                this.tlvAnsicht.ExpandAll();
                this.tlvAnsicht.EndUpdate();

            }
            else if (auswahl == PPSEnumerations.MengenAuswertArt.LagerÜbersicht)
            {
                // The stock modes build their root in tlvLager, with tlvLager's column count for
                // the sub-item array.
                WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlviLager = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[tlvLager.Columns.Count]);
                tlviLager.SubItems[this.chLagerBez.Index].Text = this.aktTechnologie.Bezeichnung;
                try
                {
                    tlviLager.SubItems[this.chLagerBez2.Index].Text = this.aktTechnologie.BasisArtikel.DefaultVariante.Beschreibung;
                }
                catch { }
                tlviLager.SubItems[this.chLagerNummer.Index].Text = this.aktTechnologie.Nummer;
                tlviLager.SubItems[this.chLagerTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
                tlviLager.ImageIndex = 0;
                tlviLager.Tag = this.aktTechnologie;
                this.tlvLager.Items.Add(tlviLager);
                this.tlvAnsicht.Visible = false;
                this.tlvLager.Visible = true;
                this.materialien.Clear();
                this.baugruppen.Clear();
                this.tlvLager.BeginUpdate();
                // Same create-then-show order as the quantity bill of material, using the freshly
                // cleared lists.
                this.CreateLagerÜbersicht(this.oberoberMenge, this.aktTechnologie);
                ShowLagerÜbersicht(tlviLager);
                this.tlvLager.ExpandAll();
                this.tlvLager.EndUpdate();
            }
            else if (auswahl == PPSEnumerations.MengenAuswertArt.LagerStrukturÜbersicht)
            {
                // Unlike the plain stock overview, this mode does not clear baugruppen and
                // materialien, because CreateLagerStrukturÜbersicht keeps its own local cache.
                WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlviLager = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[tlvLager.Columns.Count]);
                string text = "";
                try
                {
                    text = this.aktTechnologie.BasisArtikel.DefaultVariante.Beschreibung;
                }
                catch
                {
                }
                tlviLager.SubItems[this.chBezeichnung.Index].Text = this.aktTechnologie.Bezeichnung;
                tlviLager.SubItems[this.chBezeichnung2.Index].Text = text;
                tlviLager.SubItems[this.chNummer.Index].Text = this.aktTechnologie.Nummer;
                tlviLager.SubItems[this.chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
                tlviLager.ImageIndex = 0;
                tlviLager.Tag = this.aktTechnologie;
                this.tlvLager.Items.Add(tlviLager);
                this.tlvAnsicht.Visible = false;
                this.tlvLager.Visible = true;
                this.tlvLager.BeginUpdate();
                this.CreateLagerStrukturÜbersicht(tlviLager, this.aktTechnologie, this.oberoberMenge);
                this.tlvLager.ExpandAll();
                this.tlvLager.EndUpdate();
            }
            // Both trees are refreshed whichever mode ran, including a mode that matched no
            // branch.
            this.tlvLager.Refresh();
            this.tlvAnsicht.Refresh();
        }

        /// <summary>
        /// Two-level cache: article ID maps to a table of warehouse key to stock data. The key is
        /// the warehouse ID, 0 when lager is null (all warehouses), and -1 for customer provision
        /// whatever lager is. Example: article 42 in warehouse 7 is stored under [42][7], and a
        /// second request returns the cached entry without a new query. The order ID is not part of
        /// the key, so one table must only be used with a single order.
        /// </summary>
        private static LagerModul.LagerInfoMAC GetLagerInfo(int artikelID, LagerModul.Lager lager, System.Collections.Hashtable ht_Lagerinfo, bool kundenbeistellung, int faid)
        {
            int lagerid = lager == null ? 0 : lager.ID;
            if (kundenbeistellung)
            {
                // Customer provision uses the fixed key -1, so lager plays no part in that lookup.
                lagerid = -1;
            }
            System.Collections.Hashtable ht_lagerIDs;
            if (ht_Lagerinfo.Contains(artikelID))
            {
                ht_lagerIDs = (System.Collections.Hashtable)ht_Lagerinfo[artikelID];
            }
            else
            {
                // First request for this article: an empty inner table is created and registered
                // before the warehouse lookup.
                ht_lagerIDs = new System.Collections.Hashtable();
                ht_Lagerinfo.Add(artikelID, ht_lagerIDs);
            }

            if (ht_lagerIDs.Contains(lagerid))
            {
                return (LagerModul.LagerInfoMAC)ht_lagerIDs[lagerid];
            }
            else
            {
                // Customer provision is read per order through GetLagerBestandKundenbeistellungen
                // with 0 as the second argument; other stock is read for the given warehouse, or
                // for all warehouses when lager is null.
                LagerModul.LagerInfoMAC data = kundenbeistellung ? LagerModul.Lagerverwaltung.GetLagerBestandKundenbeistellungen(artikelID, 0, faid) : LagerModul.Lagerverwaltung.GetLagerInfo(artikelID, lager);
                ht_lagerIDs.Add(lagerid, data);
                return data;
            }
        }

        /// <summary>
        /// Adds one flat row per material position and then per assembly position of every
        /// technology position directly under tlviParent. Each row shows the quantity still needed,
        /// withdrawals, stock figures and an availability percentage. The stock cache is new for
        /// each call, so figures are read fresh every time the view is built.
        /// </summary>
        private void CreateLagerStrukturÜbersicht(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlviParent, Technologie technologie, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit oberMenge)
        {
            // Holds the current row's remaining quantity; it refers to the same object as that
            // position's MengeKummuliert.
            WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit resteKum = null;
            System.Collections.Hashtable ht_Lagerinfo = new System.Collections.Hashtable();
            foreach (TechnologiePosition aktPosition in technologie.Positioncollection)
            {
                foreach (MaterialPosition matPos in aktPosition.MaterialCollection)
                {
                    WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlviItem = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvLager.Columns.Count]);
                    tlviItem.Tag = matPos; ;
                    string bez2 = "";
                    try
                    {
                        if (matPos.Artikel != null)
                        {
                            bez2 = matPos.Artikel.Beschreibung;
                        }
                    }
                    catch
                    {
                    }

                    tlviItem.SubItems[this.chLagerBez.Index].Text = matPos.PrintBezeichnung;
                    tlviItem.SubItems[this.chLagerBez2.Index].Text = bez2;
                    tlviItem.SubItems[this.chLagerNummer.Index].Text = matPos.PrintNummer;
                    tlviItem.SubItems[this.chLagerTyp.Index].Text = PositionsTyp.Material.Bezeichnung;
                    // Lead time of the article, formatted with the configured decimal places.
                    WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit arVorlaufBest = matPos.Artikel.VorlaufBestellung;
                    if (arVorlaufBest != null)
                    {
                        tlviItem.SubItems[this.chLagerWBZ.Index].Text = arVorlaufBest.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                    }
                    DateTime liefertermin = matPos.Artikel.GetNächstenBestätigtenLiefertermin();
                    // default(DateTime) means there is no confirmed delivery date, and the
                    // delivery date column then stays empty.
                    if (liefertermin != new DateTime())
                    { tlviItem.SubItems[this.chLagerLieferdatum.Index].Text = liefertermin.ToShortDateString(); }

                    if (matPos.Artikel.BasisArtikel != null)
                    {
                        tlviItem.SubItems[this.chLagerZeichnNr.Index].Text = matPos.Artikel.BasisArtikel.Zeichnungsnummer;
                    }

                    // Combines the variable part, scaled by the parent quantity, with the fixed
                    // part. The result is stored on the position object itself, so it outlives
                    // this view.
                    matPos.MengeKummuliert = this.AddMengen(matPos.GetMengeVar(aktPosition, oberMenge.Wert), matPos.MengeFix, matPos.PrintBezeichnung);

                    // Withdrawn quantity for the current order. It is subtracted only when
                    // ValidWertEinheiten accepts the pair; e.g. 10 needed minus 4 withdrawn leaves
                    // 6.
                    WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit entnommen = PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo.GetEntnommeneMenge(this.aktFertigungsauftrag, matPos);
                    if (ValidWertEinheiten(entnommen, matPos.MengeKummuliert))
                    {
                        matPos.MengeKummuliert = matPos.MengeKummuliert - entnommen;
                    }
                    // With no withdrawal record, zero is shown in the unit of the required
                    // quantity.
                    tlviItem.SubItems[this.chLagerEntnommen.Index].Text = entnommen != null ? Fenvito.Format.NKSMinAnzeigeWE(entnommen)
                                                                            : Fenvito.Format.NKSMinAnzeigeWE(new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0.0m, matPos.MengeKummuliert.AktEinheit));

                    // Over-withdrawal is clamped; e.g. 10 needed and 12 withdrawn gives -2, which
                    // becomes 0.
                    if (matPos.MengeKummuliert.Wert < 0)
                    {
                        matPos.MengeKummuliert.Wert = 0.0m;
                    }
                    resteKum = matPos.MengeKummuliert;
                    // Stock figures apply only to articles that are not direct articles and whose
                    // base article has stock keeping; all others get "-" placeholders.
                    if (!matPos.IsDirektArtikel && matPos.Artikel.BasisArtikel.Bestandführung)
                    {
                        LagerModul.LagerBereich lagerbereich = matPos.GetLagerBereich();
                        // Stock in the position's own warehouse, or the customer-provision stock
                        // for the current order.
                        LagerModul.LagerInfo lagInfo = GetLagerInfo(matPos.Artikel.ID, lagerbereich.Lager, ht_Lagerinfo, matPos.IsKundenbeistellung, aktFertigungsauftrag == null ? 0 : aktFertigungsauftrag.ID);
                        // Total over all warehouses (key 0). For customer provision the same data
                        // is reused, so the standard and total columns show the same value.
                        LagerModul.LagerInfo gesamtLagerInfo = matPos.IsKundenbeistellung ? lagInfo : GetLagerInfo(matPos.Artikel.ID, null, ht_Lagerinfo, false, 0);

                        // Stock data comes in the sales unit and is converted to the PPS unit for
                        // display, followed by the PPS unit name.
                        decimal bestand = matPos.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(lagInfo.Bestand);
                        tlviItem.SubItems[this.chLagerStandard.Index].Text = Fenvito.Format.NKSMinAnzeige(bestand) + " " + matPos.Artikel.BasisArtikel.PPSEinheit.ToString();

                        decimal gesamt = matPos.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(gesamtLagerInfo.Bestand);
                        tlviItem.SubItems[this.chLagerGesamt.Index].Text = Fenvito.Format.NKSMinAnzeige(gesamt) + " " + matPos.Artikel.BasisArtikel.PPSEinheit.ToString();

                        decimal reserviert = matPos.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(lagInfo.Reserviert);
                        tlviItem.SubItems[this.chLagerReserviert.Index].Text = Fenvito.Format.NKSMinAnzeige(reserviert) + " " + matPos.Artikel.BasisArtikel.PPSEinheit.ToString();

                        decimal verfügt = matPos.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(lagInfo.Verfügt);
                        tlviItem.SubItems[this.chLagerVerfügt.Index].Text = Fenvito.Format.NKSMinAnzeige(verfügt) + " " + matPos.Artikel.BasisArtikel.PPSEinheit.ToString();

                        decimal bestellt = matPos.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(lagInfo.Bestellt);
                        tlviItem.SubItems[this.chLagerBestellt.Index].Text = Fenvito.Format.NKSMinAnzeige(bestellt) + " " + matPos.Artikel.BasisArtikel.PPSEinheit.ToString();

                        tlviItem.SubItems[this.chLagerLagerBez.Index].Text = lagerbereich.FullName;

                        // The remaining quantity is first converted to the PPS unit and then to
                        // the sales unit, so it matches the unit of lagInfo.Bestand passed to the
                        // FIFO calculation.
                        decimal matKumInBasisArtikelGesamtw = matPos.Artikel.BasisArtikel.PpsEinheitZuVkEinheit(resteKum.Convert(matPos.Artikel.BasisArtikel.PPSEinheit).Wert);
                        decimal für1Nachfolger;
                        // Returns the availability percentage and, through the out parameter, a
                        // quantity that the next line subtracts from the stock value.
                        decimal prozent = BerechneMaterialverfügbarkeitFIFOprozent(matPos.MatZuOrdnungID, aktFertigungsauftrag, matPos.Artikel, matKumInBasisArtikelGesamtw,
                                                                    lagInfo.Bestand, this.aktPPSEintrichtung.FifoStartDate, lagerbereich.Lager, out für1Nachfolger);
                        // The subtraction is in the sales unit, the same unit as Bestand.
                        lagInfo.Bestand = lagInfo.Bestand - für1Nachfolger;

                        // Image and percentage are set only while something is still needed; a
                        // fully withdrawn position leaves the percentage column empty. Image 2 is
                        // used above 100 %, otherwise image 3.
                        if (resteKum.Wert > 0)
                        {
                            tlviItem.ImageIndex = prozent > 100.0m ? 2 : 3;

                            // The displayed percentage is limited to 0–100; values inside that
                            // range are rounded to whole numbers by "n0".
                            if (prozent <= 100 && prozent >= 0)
                            {
                                tlviItem.SubItems[this.chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} %", prozent.ToString("n0"));
                            }
                            else if (prozent > 100)
                            {
                                tlviItem.SubItems[this.chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("100 %");
                            }
                            else if (prozent < 0)
                            {
                                tlviItem.SubItems[this.chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0 %");
                            }
                        }
                    }
                    else
                    {
                        // Rows without stock keeping get image 2 while a quantity remains,
                        // otherwise no image (-1). Direct articles show "-" as the percentage and
                        // all other such rows show "100 %".
                        tlviItem.ImageIndex = resteKum.Wert > 0 ? 2 : -1;
                        tlviItem.SubItems[this.chLagerStandard.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
                        tlviItem.SubItems[this.chLagerGesamt.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
                        if (matPos.IsDirektArtikel)
                        {
                            tlviItem.SubItems[this.chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
                        }
                        else
                        {
                            tlviItem.SubItems[this.chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("100 %");
                        }
                        tlviItem.SubItems[this.chLagerReserviert.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
                        tlviItem.SubItems[this.chLagerVerfügt.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
                        tlviItem.SubItems[this.chLagerBestellt.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
                        tlviItem.SubItems[this.chLagerLagerBez.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
                    }
                    // Colours the percentage cell only for rows that are not direct articles and
                    // still need a quantity: green when the text equals "100 %", red otherwise.
                    if (!matPos.IsDirektArtikel && resteKum.Wert > 0)
                    {
                        if (tlviItem.SubItems[this.chLagerVerfügbarProzent.Index].Text != "100 %")
                        {
                            tlviItem.SubItems[this.chLagerVerfügbarProzent.Index].BackColor = Color.Red;
                        }
                        else
                        {
                            tlviItem.SubItems[this.chLagerVerfügbarProzent.Index].BackColor = Color.LightGreen;
                        }
                    }
                    // Shows the required quantity after withdrawals and after clamping at zero.
                    tlviItem.SubItems[this.chLagerBenötigt.Index].Text = Fenvito.Format.NKSMinAnzeigeWE(matPos.MengeKummuliert);
                    tlviParent.Items.Add(tlviItem);
                }
                // Assemblies follow the same steps as materials, but their stock is keyed by the
                // default variant of the technology's base article and never counts as customer
                // provision.
                foreach (BaugruppenPosition bgP in aktPosition.BaugruppenCollection)
                {
                    WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlviItem = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[this.tlvLager.Columns.Count]);
                    tlviItem.Tag = bgP;
                    bgP.MengeKummuliert = this.AddMengen(bgP.GetMengeVar(aktPosition, oberMenge.Wert), bgP.MengeFix, bgP.Bezeichnung);

                    tlviItem.SubItems[this.chLagerBez.Index].Text = bgP.Bezeichnung;
                    tlviItem.SubItems[this.chLagerBez2.Index].Text = bgP.Bezeichnung2;
                    tlviItem.SubItems[this.chLagerNummer.Index].Text = bgP.Nummer;
                    // Assembly rows carry the technology position type.
                    tlviItem.SubItems[this.chLagerTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
                    WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit arVorlaufBest = bgP.Technologie.BasisArtikel.DefaultVariante.VorlaufBestellung;
                    if (arVorlaufBest != null)
                    {
                        tlviItem.SubItems[this.chLagerWBZ.Index].Text = arVorlaufBest.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                    }
                    DateTime liefertermin = bgP.Technologie.BasisArtikel.DefaultVariante.GetNächstenBestätigtenLiefertermin();
                    if(liefertermin != new DateTime())
                    {tlviItem.SubItems[this.chLagerLieferdatum.Index].Text = liefertermin.ToShortDateString(); }
                    tlviItem.SubItems[this.chLagerZeichnNr.Index].Text = bgP.Technologie.BasisArtikel.Zeichnungsnummer;
                    tlviItem.ImageIndex = 0;

                    WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit entnommen = PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo.GetEntnommeneMenge(this.aktFertigungsauftrag, bgP);

                    if (ValidWertEinheiten(entnommen, bgP.MengeKummuliert))
                    {
                        bgP.MengeKummuliert = bgP.MengeKummuliert - entnommen;
                    }
                    tlviItem.SubItems[this.chLagerEntnommen.Index].Text = entnommen != null ? Fenvito.Format.NKSMinAnzeigeWE(entnommen)
                                                                            : Fenvito.Format.NKSMinAnzeigeWE(new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0.0m, bgP.MengeKummuliert.AktEinheit));

                    if (bgP.MengeKummuliert.Wert < 0)
                    {
                        bgP.MengeKummuliert.Wert = 0.0m;
                    }
                    resteKum = bgP.MengeKummuliert;
                    if (bgP.Technologie != null && bgP.Technologie.BasisArtikel != null && bgP.Technologie.BasisArtikel.Bestandführung)
                    {
                        LagerModul.LagerBereich lagerbereich = bgP.GetLagerBereich();
                        // Assembly stock uses order ID 0 and no customer provision, so only the
                        // warehouse key differs between this lookup and the total.
                        LagerModul.LagerInfo lagInfo = GetLagerInfo(bgP.Technologie.BasisArtikel.DefaultVariante.ID, lagerbereich.Lager, ht_Lagerinfo, false, 0);
                        LagerModul.LagerInfo gesamtLagerInfo = GetLagerInfo(bgP.Technologie.BasisArtikel.DefaultVariante.ID, null, ht_Lagerinfo, false, 0);

                        decimal bestand = bgP.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lagInfo.Bestand);
                        tlviItem.SubItems[this.chLagerStandard.Index].Text = Fenvito.Format.NKSMinAnzeige(bestand) + " " + bgP.Technologie.BasisArtikel.PPSEinheit.ToString();

                        decimal gesamt = bgP.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(gesamtLagerInfo.Bestand);
                        tlviItem.SubItems[this.chLagerGesamt.Index].Text = Fenvito.Format.NKSMinAnzeige(gesamt) + " " + bgP.Technologie.BasisArtikel.PPSEinheit.ToString();

                        decimal reserviert = bgP.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lagInfo.Reserviert);
                        tlviItem.SubItems[this.chLagerReserviert.Index].Text = Fenvito.Format.NKSMinAnzeige(reserviert) + " " + bgP.Technologie.BasisArtikel.PPSEinheit.ToString();

                        decimal verfügt = bgP.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lagInfo.Verfügt);
                        tlviItem.SubItems[this.chLagerVerfügt.Index].Text = Fenvito.Format.NKSMinAnzeige(verfügt) + " " + bgP.Technologie.BasisArtikel.PPSEinheit.ToString();

                        decimal bestellt = bgP.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lagInfo.Bestellt);
                        tlviItem.SubItems[this.chLagerBestellt.Index].Text = Fenvito.Format.NKSMinAnzeige(bestellt) + " " + bgP.Technologie.BasisArtikel.PPSEinheit.ToString();

                        tlviItem.SubItems[this.chLagerLagerBez.Index].Text = lagerbereich.FullName;

                        // Receives the FIFO calculation's out quantity, which is then taken off
                        // the stock value.
                        decimal matKumInBasisArtikelGesamtw = 0;
                        // Remaining quantity converted from the PPS unit to the sales unit, as for
                        // materials.
                        decimal matKumInBasisArtikelEinheit = bgP.Technologie.BasisArtikel.PpsEinheitZuVkEinheit(resteKum.Convert(bgP.Technologie.BasisArtikel.PPSEinheit).Wert);

                        decimal prozent = BerechneMaterialverfügbarkeitFIFOprozent(bgP.MatZuOrdnungID, aktFertigungsauftrag, bgP.Technologie.BasisArtikel.DefaultVariante, matKumInBasisArtikelEinheit,
                                                                    lagInfo.Bestand, this.aktPPSEintrichtung.FifoStartDate, lagerbereich.Lager, out matKumInBasisArtikelGesamtw);
                        lagInfo.Bestand = lagInfo.Bestand - matKumInBasisArtikelGesamtw;

                        if (resteKum.Wert > 0)
                        {
                            tlviItem.ImageIndex = prozent > 100.0m ? 2 : 3;

                            if (prozent <= 100 && prozent >= 0)
                            {
                                tlviItem.SubItems[this.chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} %", prozent.ToString("n0"));
                            }
                            else if (prozent > 100)
                            {
                                tlviItem.SubItems[this.chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("100 %");
                            }
                            else if (prozent < 0)
                            {
                                tlviItem.SubItems[this.chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0 %");
                            }
                        }
                    }
                    else
                    {
                        // Assemblies without stock keeping always get image 2 and "100 %"; the
                        // reserved, allocated, ordered and warehouse columns stay empty instead of
                        // showing "-".
                        tlviItem.ImageIndex = 2;
                        tlviItem.SubItems[this.chLagerStandard.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
                        tlviItem.SubItems[this.chLagerGesamt.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
                        tlviItem.SubItems[this.chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("100 %");
                    }
                    // For assemblies the cell colour depends only on whether a quantity remains,
                    // not on the article kind.
                    if (resteKum.Wert > 0)
                    {
                        if (tlviItem.SubItems[this.chLagerVerfügbarProzent.Index].Text != "100 %")
                        {
                            tlviItem.SubItems[this.chLagerVerfügbarProzent.Index].BackColor = Color.Red;
                        }
                        else
                        {
                            tlviItem.SubItems[this.chLagerVerfügbarProzent.Index].BackColor = Color.LightGreen;
                        }
                    }
                    tlviItem.SubItems[this.chLagerBenötigt.Index].Text = Fenvito.Format.NKSMinAnzeigeWE(bgP.MengeKummuliert);
                    tlviParent.Items.Add(tlviItem);
                }
            }
        }
        /// <summary>
        /// Tree for the structure and quantity bills of material; InitAuswahl shows it and hides
        /// tlvLager.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.TreeListView.TreeListView tlvAnsicht;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader chBezeichnung2;
        private System.Windows.Forms.ColumnHeader chMengeVar;
        private System.Windows.Forms.ColumnHeader chMengeFix;
        private System.Windows.Forms.ColumnHeader chTyp;
        private System.Windows.Forms.ColumnHeader chEmpty;
        private System.Windows.Forms.ColumnHeader chMengeKumuliert;
        /// <summary>
        /// Tree for the two stock overviews; its RequestToolTip event is handled once a user is
        /// logged in.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.TreeListView.TreeListView tlvLager;
        private System.Windows.Forms.ColumnHeader chLagerRoot;
        private System.Windows.Forms.ColumnHeader chLagerTyp;
        private System.Windows.Forms.ColumnHeader chLagerNummer;
        private System.Windows.Forms.ColumnHeader chLagerBez;
        private System.Windows.Forms.ColumnHeader chLagerBenötigt;
        /// <summary>
        /// Percentage column that CreateLagerStrukturÜbersicht colours red or light green.
        /// </summary>
        private System.Windows.Forms.ColumnHeader chLagerVerfügbarProzent;
        private System.Windows.Forms.ColumnHeader chLagerGesamt;
        private System.Windows.Forms.ColumnHeader chLagerStandard;
        private System.Windows.Forms.ColumnHeader chLagerReserviert;
        private System.Windows.Forms.ColumnHeader chLagerVerfügt;
        private System.Windows.Forms.ColumnHeader chLagerBestellt;
        private System.Windows.Forms.ColumnHeader chLagerLagerBez;
        private System.Windows.Forms.ColumnHeader chLagerEntnommen;
        private System.Windows.Forms.ColumnHeader chAusschuss;
        private System.Windows.Forms.ColumnHeader chLagerWBZ;
        private System.Windows.Forms.ColumnHeader chLagerLieferdatum;
        private System.Windows.Forms.ColumnHeader chLagerBez2;
        private System.Windows.Forms.ColumnHeader chZeichnNr;
        private System.Windows.Forms.ColumnHeader chLagerZeichnNr;
        private System.Windows.Forms.ColumnHeader chLagerDatum;
        private System.Windows.Forms.Timer toolTipTimer;
        private System.ComponentModel.IContainer components;

        #endregion

    }
}
