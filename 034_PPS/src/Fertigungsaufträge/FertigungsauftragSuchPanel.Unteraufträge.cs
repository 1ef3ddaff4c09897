/*
 * Drives the order-structure part of the production-order search panel: search filters, the tree
 * of sub-orders for the selected order, tooltips, layout on resize and the context-menu actions.
 * When a row in vlvSearchResults is selected, FindRoot climbs the fa.root links from that order to
 * the topmost order. UpdateUnteraufträgeListView then loads that order's row, and
 * AppendUnterAufträge recursively adds every order whose root points at an already added order.
 * Rows are built from one shared SELECT, so each tree node has the same columns, formatting and
 * colouring rules. Nodes store their AuftragID in Tag, and the node for the selected order gets
 * image index 0.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using FormularModul;
using PPS.PPSUtils;
using WaWi;
using WaWi.JALRONO;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.ZephirEinrichtung;
using ListViewItem = System.Windows.Forms.ListViewItem;

namespace PPS.Fertigungsaufträge
{
    public partial class FertigungsauftragSuchPanel : SuchPanel
    {
        /// <summary>
        /// Handles one of four filter radio buttons; all four use the same pattern. CheckedChanged
        /// fires for the button being cleared as well as the one being set, so testing Checked
        /// starts exactly one automatic search per switch.
        /// </summary>
        private void rbLEFalle_CheckedChanged(object sender, EventArgs e)
        {
            // isLoading suppresses searches while the panel is filling its controls, so setting
            // the radio buttons programmatically does not trigger queries.
            if (isLoading == false)
                if (rbLEFalle.Checked)
                    SucheBeginnenBeiAutoSuche();
        }

        private void rbLEFnichtVollständig_CheckedChanged(object sender, EventArgs e)
        {
            if (isLoading == false)
                if (rbLEFnichtVollständig.Checked)
                    SucheBeginnenBeiAutoSuche();
        }

        private void rbLEFschon_CheckedChanged(object sender, EventArgs e)
        {
            if (isLoading == false)
                if (rbLEFschon.Checked)
                    SucheBeginnenBeiAutoSuche();
        }

        private void rbLEFnochNicht_CheckedChanged(object sender, EventArgs e)
        {
            if (isLoading == false)
                if (rbLEFnochNicht.Checked)
                    SucheBeginnenBeiAutoSuche();
        }

        /// <summary>
        /// Follows the root column upward recursively until an order has no root row, and returns
        /// that topmost AuftragID. Example: order 42 has root 7 and order 7 has no matching row, so
        /// FindRoot(42) calls FindRoot(7), which returns 7.
        /// </summary>
        private int FindRoot(int auftragID)
        {
            String sql = @"SELECT fa.root 
						   FROM fertigungsauftrag fa
						   WHERE fa.AuftragID = " + auftragID + " AND fa.root!='NULL'";
            using (IDataReaderEx idr = dbConn.getResultReaderEx(sql))
            {
                // Only the first row is used, because the return leaves the loop at once; the
                // recursive call repeats the lookup one level higher.
                while (idr.Read())
                    return FindRoot(idr.GetInt32("root"));
            }

            // Reached when no row matched, meaning auftragID itself is the top of its chain.
            return auftragID;
        }

        #region Listview SelectedItemsChanged

        /// <summary>
        /// Tag of a search-result row holds its AuftragID as an int. Only the first selected row is
        /// used, and an empty selection just clears the structure tree.
        /// </summary>
        private void vlvSearchResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (vlvSearchResults.SelectedItems.Count != 0)
                UpdateUnteraufträgeListView((int) vlvSearchResults.SelectedItems[0].Tag);
            else
                lvUnterauftraege.Empty();
        }

        /// <summary>
        /// Rebuilds lvUnterauftraege for the structure containing auftragID, starting from its
        /// topmost order. If the selected order is itself the top (root == auftragID), that order's
        /// own row is not shown and its direct sub-orders become top-level nodes. Otherwise the top
        /// order is shown as the single top node with its descendants beneath it.
        /// </summary>
        private void UpdateUnteraufträgeListView(int auftragID)
        {
            String formatierung = "n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
            var root = this.FindRoot(auftragID); //Gibt die Root-AuftragsnummerID zurück, falls es eine gibt. Sonst wird die eingebene AuftragsnummerID zurück gegeben.

            // Clearing happens before the selection check, so an empty selection still leaves the
            // tree empty instead of showing stale nodes.
            lvUnterauftraege.Empty();

            if (vlvSearchResults.SelectedItems.Count == 0)
                return;

            // Paired with EndUpdate at the end, so the control is not redrawn for every node
            // during the recursive fill.
            lvUnterauftraege.BeginUpdate();

            // The inner joins list an order only if it has a technology, a variant matching the
            // technology number and a top-level position (OberPositionID is null). fpGutmenge is
            // Istmenge plus Mehrarbeit of that position. Each matching join combination yields its
            // own row and node.
            var sql = $@"SELECT fa.AuftragID, fa.eArt, fa.eStatus, fa.aAuftragnummer, fa.fpSollmenge, fa.fpSollmengeWE, fa.fpZusatzmenge, fa.fpZusatzmengeWE, fa.dateWunschfertig, fa.dateEingesteuert, fa.dateFertiggestellt, fa.bMaterialschein, fa.bLohnschein, fa.bKooperation, fa.bDurchlauf, t.aTechnologieNummer, t.aBezeichnung, (fap.fpIstmenge+fap.fpMehrarbeit) AS fpGutmenge, fap.fpIstmengeWE AS fpGutmengeWE, fap.fpNacharbeit, fap.fpNacharbeitWE, fap.fpAusschuss, fap.fpAusschussWE, v.aArtikelNummer2, v.aBeschr 
FROM fertigungsauftrag fa 
INNER JOIN Technologie t ON fa.TechnologieID = t.TechnologieID 
INNER JOIN varianten v ON v.aartikelnummer=t.atechnologienummer 
INNER JOIN FertigungsauftragsPosition fap ON fap.AuftragID = fa.AuftragID AND fap.OberPositionID is Null 
WHERE fa.AuftragID = {root}";
            using (var dataReader = this.dbConn.getResultReaderEx(sql))
            {
                while (dataReader.Read())
                {
                    var treeListViewItem = new TreeListViewItem(new string[this.lvUnterauftraege.Columns.Count],
                        false);
                    WertEinheit istMengeMEWert = null;
                    WertEinheit zusatzMengeMEWert = null;
                    WertEinheit gutMengeMEWert = null;

                    // The order-number column is built as the kind abbreviation followed by the
                    // order number; either part is left out when its column is null.
                    treeListViewItem.SubItems[this.chUAuftragsNr.Index].Text = String.Empty;
                    if (!dataReader.IsDBNull("eArt"))
                        treeListViewItem.SubItems[this.chUAuftragsNr.Index].Text +=
                            FertigungsauftragArt.GetAuftragArtKürzel(dataReader.GetInt32("eArt"));
                    if (!dataReader.IsDBNull("aAuftragNummer"))
                        treeListViewItem.SubItems[this.chUAuftragsNr.Index].Text +=
                            dataReader.GetString("aAuftragnummer");

                    if (!dataReader.IsDBNull("eStatus"))
                    {
                        FertigungsauftragStatus item2 =
                            FertigungsauftragStatus.GetByID(dataReader.GetNullsafeInt("eStatus"));
                        treeListViewItem.SubItems[this.chUStatus.Index].Text = item2.Bezeichnung;
                    }

                    if (!dataReader.IsDBNull("aTechnologieNummer"))
                        treeListViewItem.SubItems[this.chUTechNr.Index].Text = dataReader.GetString("aTechnologieNummer");
                    if (!dataReader.IsDBNull("aartikelnummer2"))
                        treeListViewItem.SubItems[this.chUArtikelnummer2.Index].Text =
                            dataReader.GetString("aartikelnummer2");
                    if (!dataReader.IsDBNull("aBeschr"))
                        treeListViewItem.SubItems[this.chUBez2.Index].Text = dataReader.GetString("aBeschr");
                    if (!dataReader.IsDBNull("aBezeichnung"))
                        treeListViewItem.SubItems[this.chUTechBezeichnung.Index].Text = dataReader.GetString("aBezeichnung");

                    if (!dataReader.IsDBNull("fpSollmenge"))
                    {
                        istMengeMEWert = dataReader.GetWertEinheit("fpSollmenge");
                        treeListViewItem.SubItems[this.chUSoll.Index].Text =
                            Format.NKSMinAnzeige(istMengeMEWert.Wert);
                    }

                    if (!dataReader.IsDBNull("fpZusatzmenge"))
                    {
                        zusatzMengeMEWert = dataReader.GetWertEinheit("fpZusatzmenge");
                        treeListViewItem.SubItems[this.chUZusatz.Index].Text =
                            Format.NKSMinAnzeige(zusatzMengeMEWert.Wert);
                    }

                    if (!dataReader.IsDBNull("fpGutmenge"))
                    {
                        gutMengeMEWert = dataReader.GetWertEinheit("fpGutmenge");
                        treeListViewItem.SubItems[this.chUGut.Index].Text =
                            Format.NKSMinAnzeige(gutMengeMEWert.Wert);
                    }

                    if (!dataReader.IsDBNull("fpNacharbeit"))
                        treeListViewItem.SubItems[this.chUNacharbeit.Index].Text =
                            Format.NKSMinAnzeige(dataReader.GetWertEinheit("fpNacharbeit").Wert);

                    if (!dataReader.IsDBNull("fpAusschuss"))
                        treeListViewItem.SubItems[this.chUAuschuss.Index].Text =
                            Format.NKSMinAnzeige(dataReader.GetWertEinheit("fpAusschuss").Wert);

                    if (!dataReader.IsDBNull("dateWunschfertig"))
                        treeListViewItem.SubItems[this.chUFertigZum.Index].Text =
                            dataReader.GetZephirDate("dateWunschfertig").Date.ToShortDateString();

                    if (!dataReader.IsDBNull("dateEingesteuert"))
                        treeListViewItem.SubItems[this.chUEingesteuertAm.Index].Text =
                            dataReader.GetZephirDate("dateEingesteuert").Date.ToShortDateString();

                    if (!dataReader.IsDBNull("dateFertiggestellt"))
                        treeListViewItem.SubItems[this.chUFertigAm.Index].Text =
                            dataReader.GetZephirDate("dateFertiggestellt").Date.ToShortDateString();

                    // A null flag is shown as "Nein", the same as false; the same rule applies to
                    // the next three flags.
                    if (!dataReader.IsDBNull("bMaterialschein"))
                        treeListViewItem.SubItems[this.chUMaterialliste.Index].Text = dataReader.GetBoolean("bMaterialschein")
                            ? Sprachtools.S_Ja
                            : Sprachtools.S_Nein;
                    else
                        treeListViewItem.SubItems[this.chUMaterialliste.Index].Text = Sprachtools.S_Nein;

                    if (!dataReader.IsDBNull("bLohnschein"))
                        treeListViewItem.SubItems[this.chULohnschein.Index].Text =
                            dataReader.GetBoolean("bLohnschein") ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                    else
                        treeListViewItem.SubItems[this.chULohnschein.Index].Text = Sprachtools.S_Nein;

                    if (!dataReader.IsDBNull("bKooperation"))
                        treeListViewItem.SubItems[this.chUKooperation.Index].Text =
                            dataReader.GetBoolean("bKooperation") ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                    else
                        treeListViewItem.SubItems[this.chUKooperation.Index].Text = Sprachtools.S_Nein;

                    if (!dataReader.IsDBNull("bDurchlauf"))
                        treeListViewItem.SubItems[this.chUDurchlaufschein.Index].Text =
                            dataReader.GetBoolean("bDurchlauf") ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                    else
                        treeListViewItem.SubItems[this.chUDurchlaufschein.Index].Text = Sprachtools.S_Nein;

                    // Soll plus Zusatz is compared with the good quantity, and a node that reached
                    // or exceeded it gets the configured colour. Example: Soll 100, Zusatz 10 and
                    // Gut 110 colours the node, while Gut 105 does not. A null Zusatz compares
                    // Soll alone, and a null Soll or Gut never colours.
                    if (istMengeMEWert != null && zusatzMengeMEWert != null)
                        istMengeMEWert += zusatzMengeMEWert;
                    if (istMengeMEWert != null && gutMengeMEWert != null &&
                        istMengeMEWert <= gutMengeMEWert)
                        treeListViewItem.SetListViewItemColor(this.ppsEinrichtung.FarbeEntnommenesMaterial);
                    // Marks the node of the order the user selected with image 0. This reads
                    // SelectedItems[0], which the earlier count check keeps valid.
                    if (dataReader.GetInt32("AuftragID") == (int) this.vlvSearchResults.SelectedItems[0].Tag)
                        treeListViewItem.ImageIndex = 0;
                    treeListViewItem.Tag = dataReader.GetInt32("AuftragID");

                    // The top order's node is added only when it differs from the selected order;
                    // otherwise it serves only as the source of the child query below.
                    if (root != auftragID)
                        this.lvUnterauftraege.Items.Add(treeListViewItem);

                    // Selects the orders whose root is this order, using the same columns and
                    // joins as the top-level query.
                    sql =
                        $@"SELECT fa.AuftragID, fa.eArt, fa.eStatus, fa.aAuftragnummer, fa.fpSollmenge, fa.fpSollmengeWE, fa.fpZusatzmenge, fa.fpZusatzmengeWE, fa.dateWunschfertig, fa.dateEingesteuert, fa.dateFertiggestellt, fa.bMaterialschein, fa.bLohnschein, fa.bKooperation, fa.bDurchlauf, t.aTechnologieNummer, t.aBezeichnung, (fap.fpIstmenge+fap.fpMehrarbeit) AS fpGutmenge, fap.fpIstmengeWE AS fpGutmengeWE, fap.fpNacharbeit, fap.fpNacharbeitWE, fap.fpAusschuss, fap.fpAusschussWE, v.aArtikelNummer2, v.aBeschr 
FROM fertigungsauftrag fa 
INNER JOIN Technologie t ON fa.TechnologieID = t.TechnologieID 
INNER JOIN varianten v ON v.aartikelnummer=t.atechnologienummer 
INNER JOIN FertigungsauftragsPosition fap ON fap.AuftragID = fa.AuftragID AND fap.OberPositionID is Null 
WHERE fa.root = {dataReader.GetInt32("AuftragID")}";

                    // The tree view itself becomes the parent when the top row was not added;
                    // otherwise the children go under the top node just built.
                    if (root == auftragID)
                        this.AppendUnterAufträge(sql, (object) this.lvUnterauftraege);
                    else
                        this.AppendUnterAufträge(sql, treeListViewItem);
                }
            }

            this.lvUnterauftraege.EndUpdate();
            // Expands every level so the selected order's node is visible without manual clicks.
            this.lvUnterauftraege.ExpandAll();
        }

        #endregion

        #region Fertigungsauftragsstruktur (Unteraufträge)

        /// <summary>
        /// Runs sql, adds one node per row under rootlvi, which is a TreeListViewItem or the
        /// PPSComponentTreeView, then recurses for each node's own children. Nodes are therefore
        /// added depth-first, and the recursion stops at orders whose child query returns no rows.
        /// </summary>
        private void AppendUnterAufträge(String sql, object rootlvi)
        {
            // Any other parent type returns without adding anything, so the casts further down
            // cannot fail.
            if (rootlvi is TreeListViewItem == false && rootlvi is PPSComponentTreeView == false)
                return;

            String formatierung = "n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;

            // This reader stays open while the recursive calls in the loop open their own readers
            // for deeper levels.
            using (IDataReaderEx rsUAufträgeAlt = dbConn.getResultReaderEx(sql))
            {
                while (rsUAufträgeAlt.Read())
                {
                    TreeListViewItem lviUAuftragAlt =
                        new TreeListViewItem(new String[lvUnterauftraege.Columns.Count], false);

                    WertEinheit istMengeMEWert = null;
                    WertEinheit zusatzMengeMEWert = null;
                    WertEinheit gutMengeMEWert = null;

                    lviUAuftragAlt.SubItems[chUAuftragsNr.Index].Text = String.Empty;
                    if (!rsUAufträgeAlt.IsDBNull("eArt"))
                        lviUAuftragAlt.SubItems[chUAuftragsNr.Index].Text +=
                            FertigungsauftragArt.GetAuftragArtKürzel(rsUAufträgeAlt.GetInt32("eArt"));
                    if (!rsUAufträgeAlt.IsDBNull("aAuftragNummer"))
                        lviUAuftragAlt.SubItems[chUAuftragsNr.Index].Text +=
                            rsUAufträgeAlt.GetString("aAuftragnummer");

                    if (!rsUAufträgeAlt.IsDBNull("eStatus"))
                    {
                        FertigungsauftragStatus fas =
                            FertigungsauftragStatus.GetByID(rsUAufträgeAlt.GetNullsafeInt("eStatus"));
                        lviUAuftragAlt.SubItems[chUStatus.Index].Text = fas.Bezeichnung;
                    }

                    if (!rsUAufträgeAlt.IsDBNull("aTechnologieNummer"))
                        lviUAuftragAlt.SubItems[chUTechNr.Index].Text = rsUAufträgeAlt.GetString("aTechnologieNummer");
                    if (!rsUAufträgeAlt.IsDBNull("aArtikelNummer2"))
                        lviUAuftragAlt.SubItems[chUArtikelnummer2.Index].Text =
                            rsUAufträgeAlt.GetString("aArtikelNummer2");
                    if (!rsUAufträgeAlt.IsDBNull("aBeschr"))
                        lviUAuftragAlt.SubItems[chUBez2.Index].Text = rsUAufträgeAlt.GetString("aBeschr");
                    if (!rsUAufträgeAlt.IsDBNull("aBezeichnung"))
                        lviUAuftragAlt.SubItems[chUTechBezeichnung.Index].Text = rsUAufträgeAlt.GetString("aBezeichnung");

                    if (!rsUAufträgeAlt.IsDBNull("fpSollmenge"))
                    {
                        istMengeMEWert = rsUAufträgeAlt.GetWertEinheit("fpSollmenge");
                        lviUAuftragAlt.SubItems[chUSoll.Index].Text =
                            Format.NKSMinAnzeige(istMengeMEWert.Wert);
                    }

                    if (!rsUAufträgeAlt.IsDBNull("fpZusatzmenge"))
                    {
                        zusatzMengeMEWert = rsUAufträgeAlt.GetWertEinheit("fpZusatzmenge");
                        lviUAuftragAlt.SubItems[chUZusatz.Index].Text =
                            Format.NKSMinAnzeige(zusatzMengeMEWert.Wert);
                    }

                    if (!rsUAufträgeAlt.IsDBNull("fpGutmenge"))
                    {
                        gutMengeMEWert = rsUAufträgeAlt.GetWertEinheit("fpGutmenge");
                        lviUAuftragAlt.SubItems[chUGut.Index].Text =
                            Format.NKSMinAnzeige(gutMengeMEWert.Wert);
                    }

                    if (!rsUAufträgeAlt.IsDBNull("fpNacharbeit"))
                        lviUAuftragAlt.SubItems[chUNacharbeit.Index].Text =
                            Format.NKSMinAnzeige(rsUAufträgeAlt.GetWertEinheit("fpNacharbeit").Wert);

                    if (!rsUAufträgeAlt.IsDBNull("fpAusschuss"))
                        lviUAuftragAlt.SubItems[chUAuschuss.Index].Text =
                            Format.NKSMinAnzeige(rsUAufträgeAlt.GetWertEinheit("fpAusschuss").Wert);

                    if (!rsUAufträgeAlt.IsDBNull("dateWunschfertig"))
                        lviUAuftragAlt.SubItems[chUFertigZum.Index].Text =
                            rsUAufträgeAlt.GetZephirDate("dateWunschfertig").Date.ToShortDateString();

                    if (!rsUAufträgeAlt.IsDBNull("dateEingesteuert"))
                        lviUAuftragAlt.SubItems[chUEingesteuertAm.Index].Text =
                            rsUAufträgeAlt.GetZephirDate("dateEingesteuert").Date.ToShortDateString();

                    if (!rsUAufträgeAlt.IsDBNull("dateFertiggestellt"))
                        lviUAuftragAlt.SubItems[chUFertigAm.Index].Text =
                            rsUAufträgeAlt.GetZephirDate("dateFertiggestellt").Date.ToShortDateString();

                    if (!rsUAufträgeAlt.IsDBNull("bMaterialschein"))
                        lviUAuftragAlt.SubItems[chUMaterialliste.Index].Text =
                            rsUAufträgeAlt.GetBoolean("bMaterialschein") ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                    else
                        lviUAuftragAlt.SubItems[chUMaterialliste.Index].Text = Sprachtools.S_Nein;

                    if (!rsUAufträgeAlt.IsDBNull("bLohnschein"))
                        lviUAuftragAlt.SubItems[chULohnschein.Index].Text =
                            rsUAufträgeAlt.GetBoolean("bLohnschein") ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                    else
                        lviUAuftragAlt.SubItems[chULohnschein.Index].Text = Sprachtools.S_Nein;

                    if (!rsUAufträgeAlt.IsDBNull("bKooperation"))
                        lviUAuftragAlt.SubItems[chUKooperation.Index].Text =
                            rsUAufträgeAlt.GetBoolean("bKooperation") ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                    else
                        lviUAuftragAlt.SubItems[chUKooperation.Index].Text = Sprachtools.S_Nein;

                    if (!rsUAufträgeAlt.IsDBNull("bDurchlauf"))
                        lviUAuftragAlt.SubItems[chUDurchlaufschein.Index].Text =
                            rsUAufträgeAlt.GetBoolean("bDurchlauf") ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                    else
                        lviUAuftragAlt.SubItems[chUDurchlaufschein.Index].Text = Sprachtools.S_Nein;

                    // Same completion rule as for the top node: Soll plus Zusatz at or below Gut
                    // colours the node.
                    if (istMengeMEWert != null && zusatzMengeMEWert != null)
                        istMengeMEWert += zusatzMengeMEWert;
                    if (istMengeMEWert != null && gutMengeMEWert != null && istMengeMEWert <= gutMengeMEWert)
                        lviUAuftragAlt.SetListViewItemColor(ppsEinrichtung.FarbeEntnommenesMaterial);
                    // Compares against the current selection, so the selected order is marked
                    // wherever it sits in the tree.
                    if (rsUAufträgeAlt.GetInt32("AuftragID") == (int) vlvSearchResults.SelectedItems[0].Tag)
                        lviUAuftragAlt.ImageIndex = 0;

                    lviUAuftragAlt.Tag = rsUAufträgeAlt.GetInt32("AuftragID");
                    // The node is attached before recursing, so grandchildren are added under a
                    // node that is already in the tree.
                    if (rootlvi is TreeListViewItem)
                        ((TreeListViewItem) rootlvi).Items.Add(lviUAuftragAlt);
                    else
                        ((PPSComponentTreeView) rootlvi).Items.Add(lviUAuftragAlt);

                    sql =
                        $@"SELECT fa.AuftragID, fa.eArt, fa.eStatus, fa.aAuftragnummer, fa.fpSollmenge, fa.fpSollmengeWE, fa.fpZusatzmenge, fa.fpZusatzmengeWE, fa.dateWunschfertig, fa.dateEingesteuert, fa.dateFertiggestellt, fa.bMaterialschein, fa.bLohnschein, fa.bKooperation, fa.bDurchlauf, t.aTechnologieNummer, t.aBezeichnung, (fap.fpIstmenge+fap.fpMehrarbeit) AS fpGutmenge, fap.fpIstmengeWE AS fpGutmengeWE, fap.fpNacharbeit, fap.fpNacharbeitWE, fap.fpAusschuss, fap.fpAusschussWE, v.aArtikelNummer2, v.aBeschr 
FROM fertigungsauftrag fa 
INNER JOIN Technologie t ON fa.TechnologieID = t.TechnologieID 
INNER JOIN varianten v ON v.aartikelnummer=t.atechnologienummer 
INNER JOIN FertigungsauftragsPosition fap ON fap.AuftragID = fa.AuftragID AND fap.OberPositionID is Null 
WHERE fa.root = {rsUAufträgeAlt.GetInt32("AuftragID")}";
                    // Recursion is the only way deeper levels are loaded; each level costs one
                    // query per parent node.
                    this.AppendUnterAufträge(sql, lviUAuftragAlt);
                }
            }
        }

        #endregion

        #region Listview ToolTipText

        /// <summary>
        /// Maps the image index of a search-result row to a translated tooltip: index 0 near
        /// deadline, 1 deadline passed, 2 waiting for release, 3 deadline not kept.
        /// </summary>
        private void vlvSearchResult_QueryToolTipText(ListViewItem lvi, out string text)
        {
            switch (lvi.ImageIndex)
            {
                case 0:
                    text = Sprachtools.Translate("Die Lieferfrist ist nahe!");
                    break;
                case 1:
                    text = Sprachtools.Translate("Die Lieferfrist ist abgelaufen!");
                    break;
                case 2:
                    text = Sprachtools.Translate("Der Fertigungsauftrag wartet auf die Freigabe!");
                    break;
                case 3:
                    text = Sprachtools.Translate("Die Lieferfrist wurde nicht gehalten!");
                    break;
                // Any other index yields null, so no tooltip text is supplied.
                default:
                    text = null;
                    break;
            }
        }
        #endregion Listview ToolTipText

        /// <summary>
        /// Once the results panel shrinks below 100 pixels, the layout is reset: the panel becomes
        /// 100 high at the top, the splitter sits at y=100 and the group box fills the rest.
        /// Example: tab height 500 and splitter height 5 give a group box 395 high at y=105.
        /// </summary>
        private void tabStruktur_Resize(object sender, EventArgs e)
        {
            if (this.panelErgebnisse.Height < 100)
            {
                this.gbAngeschlosseneAuftraege.Height = this.tabStruktur.Height - fenvitoSplitter1.Height - 100;
                this.fenvitoSplitter1.Location = new System.Drawing.Point(0, 100);
                this.gbAngeschlosseneAuftraege.Location = new System.Drawing.Point(0, 100 + fenvitoSplitter1.Height);
                this.panelErgebnisse.Height = 100;
                this.panelErgebnisse.Location = new System.Drawing.Point(0, 0);
            }
        }

        private void vlvSearchResults_RequestToolTip(object sender, RequestToolTipEventArgs e)
        {
            switch (e.Item.ImageIndex)
            {
                default:
                    break;
            }
        }

        private void miFADrucken_Click(object sender, EventArgs e)
        {
            FADrucken();
        }

        /// <summary>
        /// Runs AuftragsdatenExportExcel as the worker of a modal progress dialog shown through
        /// InvokeIfRequired. The using block disposes the dialog afterwards.
        /// </summary>
        private void miFADatenExportExcel_Click(object sender, EventArgs e)
        {
            using (ProgressDialogBGW pd = new ProgressDialogBGW())
            {
                pd.Workerthread = AuftragsdatenExportExcel;
                pd.InvokeIfRequired(
                    new MethodInvoker(() => { pd.ShowDialog(this); }));
            }
        }

        /// <summary>
        /// Unlike the radio-button handlers, reloading calls SucheBeginnen directly, with no
        /// auto-search or isLoading check.
        /// </summary>
        private void miNeuladen_Click(object sender, EventArgs e)
        {
            SucheBeginnen();
        }
    }
}
