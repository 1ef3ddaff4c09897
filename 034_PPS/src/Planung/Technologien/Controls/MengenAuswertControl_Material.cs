/*
 * Builds a stock-availability overview for the material of a production order position.
 * MaterialLagerÜbersicht sorts the sub-positions and walks them recursively. It resolves each
 * material or assembly position and hands it to MaterialBerechnungLagerÜbersicht, which turns it
 * into one MaterialClassforTreeListView row and appends that row to the shared list mattlv. A row
 * holds article data, the quantity still needed after withdrawals, stock figures converted to the
 * PPS unit and FIFO availability percentages. MaterialinTreeListView then reads mattlv, merges
 * rows with the same number and rebuilds tlvAnsicht as one root item for the main position with
 * one child per merged row, so it must run after mattlv has been filled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.BaseControls.ListViewControl;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Einrichtung;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary.Interfaces;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using WaWi.Belege;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Artikel;

namespace PPS.Planung.Technologien.Controls
{
    public partial class MengenAuswertControl : ZephirUserControl, IProtectableControl, IEmptyableControl
    {
        /// <summary>
        /// Fills one row for a MaterialPosition or a BaugruppenPosition and appends it to mattlv.
        /// Any other type, or null, adds no row. Both branches follow the same steps: copy article
        /// data, reset and reduce the needed quantity by withdrawals, convert it to the PPS unit
        /// and, for stock-managed articles only, read stock and compute the two FIFO percentages.
        /// </summary>
        private void MaterialBerechnungLagerÜbersicht(MatZuordnungBase Matbase, FertigungsauftragPosition FAP, Hashtable HT_LagerInfo, Hashtable HT_DispoDaten)
        {
            // Disponiert ab
            DateTime dispodate = GetDispoDate(Matbase?.MatZuOrdnungID ?? -1, FAP, HT_DispoDaten); // Dispodate
            // Direktartikel bzw ganz normale Materialpositionen
            if (Matbase is MaterialPosition)
            {
                MaterialPosition mp = (Matbase) as MaterialPosition;
                MaterialClassforTreeListView mattvli = new MaterialClassforTreeListView();
                string artikelbez = "";
                string artikelnummer2 = "";
                // Any exception while reading the article description or second number is
                // swallowed, and both strings stay empty.
                try
                {
                    if (mp.Artikel != null)
                    {
                        artikelbez = mp.Artikel.Beschreibung;
                        artikelnummer2 = mp.Artikel.Artikelnummer2;
                    }
                }
                catch
                {
                }
                mattvli.MatBez = mp.PrintBezeichnung;
                mattvli.Bezeichnung2 = artikelbez;
                mattvli.ArtikelNummer = mp.PrintNummer;
                mattvli.ArtikelNummer2 = artikelnummer2;
                mattvli.isKundenbeistellung = mp.IsKundenbeistellung;
                mattvli.LagerTyp = FAPositionsTyp.Material.Bezeichnung;
                // Lead ordering, variant ID, next confirmed delivery date and the VK unit all come
                // from the article variant of the position.
                mattvli.Vorlaufbestellung = mp.Artikel.VorlaufBestellung;
                mattvli.VariantenID = mp.Artikel.ID;
                mattvli.Liefertermin = mp.Artikel.GetNächstenBestätigtenLiefertermin();
                mattvli.VKEinheit = mp.Artikel.BasisArtikel.VKEinheit;
                mattvli.DateDisponiert = dispodate; // Dispodate

                // mit Entnahme, kann auch negativ sein, da es einlagerung auch gibt
                mp.MengeKummuliert = FAP.SollMenge;
                // The result can be null, which is handled below. A negative value comes from a
                // stock entry and raises the need: with a target of 10, a withdrawal of 4 leaves
                // 6, while -2 gives 12.
                WertEinheit entn = EntnahmeEinlagerungZuo.GetEntnommeneMenge(aktFertigungsauftrag, mp);
                // The withdrawal is subtracted only when ValidWertEinheiten accepts the pair.
                // Otherwise the full target quantity stays as the need.
                if (ValidWertEinheiten(entn, mp.MengeKummuliert))
                {
                    mp.MengeKummuliert -= entn;
                }
                mattvli.FaktorLagerZuPPS = mp.Artikel.BasisArtikel.FaktorLagerZuPPS;
                mattvli.PPSEinheit = mp.Artikel.BasisArtikel.PPSEinheit;
                mattvli.Zeichnungsnummer = mp.Artikel.BasisArtikel.Zeichnungsnummer;
                mattvli.Version = mp.Artikel.BasisArtikel.Version;

                // The withdrawal is shown in the PPS unit only when a positive factor and a PPS
                // unit exist. Otherwise it is shown in its own unit.
                if (entn != null)
                {
                    if (mattvli.FaktorLagerZuPPS > 0 && mattvli.PPSEinheit != null)
                    {
                        entn = WertEinheitinStandardPPSEinheit(mattvli.PPSEinheit, mattvli.FaktorLagerZuPPS, entn);
                        mattvli.LagerEntnommen = entn;
                    }
                    else
                    {
                        mattvli.LagerEntnommen = entn;
                    }
                }
                else
                {
                    // With no withdrawal known, zero is shown in the unit of the remaining
                    // quantity, so the column always has a unit.
                    mattvli.LagerEntnommen = new WertEinheit(0.0M, mp.MengeKummuliert.AktEinheit);
                }
                // Clamped to zero: a target of 10 with 12 withdrawn would give -2, and the row
                // then needs nothing.
                if (mp.MengeKummuliert.Wert < 0) mp.MengeKummuliert.Wert = 0.0M;  // einlagerung auf der FA STückliste
                WertEinheit lspe = mp.MengeKummuliert;
                // Unlike the withdrawal above, the need is always passed through the conversion,
                // without checking the factor or the PPS unit.
                lspe = WertEinheitinStandardPPSEinheit(mattvli.PPSEinheit, mattvli.FaktorLagerZuPPS, lspe);
                mattvli.LagerBenötigtPPSEinheit = lspe;

                mattvli.isBestandführung = mp.Artikel.BasisArtikel.Bestandführung;
                mattvli.isDirektArtikel = mp.IsDirektArtikel;
                mattvli.TechPosID = mp.TechPosID;

                // Lagerbestand der Materialposition holen
                if (!mp.IsDirektArtikel && mp.Artikel.BasisArtikel.Bestandführung)
                {
                    LagerBereich lb = mp.GetLagerBereich();
                    // Stock in the warehouse of the position's storage area. For customer-supplied
                    // parts the current order ID, or 0 when there is none, is also passed.
                    LagerInfoMAC befm = GetLagerInfo(mp.Artikel.ID, lb.Lager, HT_LagerInfo, mp.IsKundenbeistellung, aktFertigungsauftrag == null ? 0 : aktFertigungsauftrag.ID);
                    // Overall stock is read with no warehouse. For customer-supplied parts the
                    // warehouse figures are reused, so overall and warehouse stock are equal.
                    LagerInfoMAC bges = mp.IsKundenbeistellung ? befm : GetLagerInfo(mp.Artikel.ID, null, HT_LagerInfo, false, 0);
                    mattvli.LagerNummer = lb.Lager.Nummer;
                    mattvli.LagerBezeichnung = lb.Lager.Bezeichnung;
                    mattvli.LagerID = lb.Lager.ID;
                    // Stock values arrive in the VK unit and are converted to the PPS unit for
                    // display.
                    decimal bm = mp.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(befm.Bestand);
                    mattvli.Lagerstandard = bm;
                    decimal bs = mp.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(bges.Bestand);
                    mattvli.Lagergesamt = bs;
                    decimal rev = mp.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(befm.Reserviert);
                    mattvli.Lagerreserviert = rev;
                    decimal ver = mp.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(befm.Verfügt);
                    mattvli.Lagerverfügt = ver;
                    decimal best = mp.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(befm.Bestellt);
                    mattvli.Lagerbestellt = best;

                    // With chaotic storage, stock and ordered amounts of the manual-choice
                    // warehouses are added to the standard stock and ordered figures. Overall,
                    // reserved and disposed figures stay as read.
                    if (WaWiEinrichtung.GetEinrichtung().ChaotischeLagerführung)
                    {
                        LagerInfoMAC bmel = Lagerverwaltung.GetLageInfoImManuLagerwahlLager(mp.Artikel.ID);
                        mattvli.Lagerstandard += mp.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(bmel.Bestand);
                        mattvli.Lagerbestellt += mp.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(bmel.Bestellt);
                    }

                    // The need is converted to the PPS unit and then back to the VK unit, so it
                    // matches the VK-based stock values used by the FIFO calculation.
                    decimal plsspps = (mp.MengeKummuliert.Convert(mp.Artikel.BasisArtikel.PPSEinheit)).Wert;
                    mattvli.LagerSollMenge = mp.Artikel.BasisArtikel.PpsEinheitZuVkEinheit(plsspps);

                    decimal soll = mp.Artikel.BasisArtikel.PpsEinheitZuVkEinheit(plsspps);

                    decimal verfebvk = 0;
                    decimal verfverplsvk = 0;
                    // Lagerplanung zum Abzug
                    if (dispodate != DateTime.MinValue && soll > 0)
                    {
                        int ArtikelID = mp.Artikel.ID;
                        int LagerID = lb.Lager.ID;
                        // The planning window runs from 14 days before the database date up to the
                        // dispo date.
                        DateTime von = User.Current.Datenbankverbindung.GetDate().AddDays(-14);
                        DateTime bis = dispodate;
                        List<Lagerplanung> liste = Lagerplanung.LoadBestelltUndVerfügtNachLager(ArtikelID, LagerID, von, bis, true);
                        // Net planned change: ordered amounts add and disposed amounts subtract.
                        // For example, 50 ordered and 20 disposed give +30.
                        foreach (Lagerplanung lp in liste)
                        {
                            if (lp.LagerplanungsTyp == LagerplanungsTyp.Verfügt)
                            {
                                verfverplsvk -= lp.Menge;
                            }
                            else if (lp.LagerplanungsTyp == LagerplanungsTyp.Bestellt)
                            {
                                verfverplsvk += lp.Menge;
                            }
                        }
                        mattvli.ToolTip = CreateToolTip(liste, mp.Artikel.BasisArtikel.VKEinheit);
                    }

                    // Percentage of the need covered by actual warehouse stock in FIFO order from
                    // the configured start date. The out value is the amount allotted to this
                    // position.
                    mattvli.LagerProzWert = BerechneMaterialverfügbarkeitFIFOprozent(mp.MatZuOrdnungID,
                        aktFertigungsauftrag, mp.Artikel, soll, befm.Bestand, aktPPSEintrichtung.FifoStartDate, lb.Lager, out verfebvk);
                    // Removes the allotted amount from the stock held in befm, so any later reader
                    // of this same object sees only what remains.
                    befm.Bestand -= verfebvk;
                    // The second percentage works on the hypothetical stock plus the net planned
                    // change. When the net change is zero, also when ordered equals disposed, it
                    // just copies the first percentage.
                    if (verfverplsvk != 0)
                    {
                        decimal davon = 0; // zum abzug
                        mattvli.LagerProzWertBestelltVerfügt = BerechneMaterialverfügbarkeitFIFOprozent(mp.MatZuOrdnungID,
                            aktFertigungsauftrag, mp.Artikel, soll, befm.BestandHypothetisch + verfverplsvk, aktPPSEintrichtung.FifoStartDate, lb.Lager, out davon);
                        befm.BestandHypothetisch -= davon;
                    }
                    else
                    {
                        mattvli.LagerProzWertBestelltVerfügt = mattvli.LagerProzWert;
                    }
                }
                // Added whether or not the stock section ran.
                mattlv.Add(mattvli);
            }
            // Baugruppenpositionen
            else if (Matbase is BaugruppenPosition)
            {
                // Assembly branch: descriptive data comes from the position, and article data from
                // the default variant of the technology's base article.
                BaugruppenPosition bp = (Matbase) as BaugruppenPosition;
                MaterialClassforTreeListView mattvli = new MaterialClassforTreeListView();
                mattvli.MatBez = bp.Bezeichnung;
                mattvli.Bezeichnung2 = bp.Bezeichnung2;
                mattvli.ArtikelNummer = bp.Nummer;
                // Unlike the material branch, a missing article only empties the second number.
                mattvli.ArtikelNummer2 = bp.Artikel == null ? "" : bp.Artikel.Artikelnummer2;
                mattvli.LagerTyp = FAPositionsTyp.Technologie.Bezeichnung;
                mattvli.Vorlaufbestellung = bp.Technologie.BasisArtikel.DefaultVariante.VorlaufBestellung;
                mattvli.VariantenID = bp.Technologie.BasisArtikel.DefaultVariante.ID;
                mattvli.Liefertermin = bp.Technologie.BasisArtikel.DefaultVariante.GetNächstenBestätigtenLiefertermin();
                mattvli.VKEinheit = bp.Technologie.BasisArtikel.VKEinheit;
                mattvli.DateDisponiert = dispodate; // Dispodate
                // Drawing number and version come from the sub-order of this position when one
                // exists. Otherwise they come from the technology's base article.
                Fertigungsauftrag fa = FAP.FEAuftrag.GetUnterAuftrag(FAP);
                if (fa != null)
                {
                    mattvli.Zeichnungsnummer = fa.ZeichnungsNummer;
                    mattvli.Version = fa.Version;
                }
                else
                {
                    mattvli.Zeichnungsnummer = bp.Technologie.BasisArtikel.Zeichnungsnummer;
                    mattvli.Version = bp.Technologie.BasisArtikel.Version;
                }
                
                // mit entnahme
                bp.MengeKummuliert = FAP.SollMenge;
                
                WertEinheit entn = EntnahmeEinlagerungZuo.GetEntnommeneMenge(aktFertigungsauftrag, bp);
                if (ValidWertEinheiten(entn, bp.MengeKummuliert))
                {
                    bp.MengeKummuliert -= entn;
                }
                mattvli.FaktorLagerZuPPS = bp.Technologie.BasisArtikel.FaktorLagerZuPPS;
                mattvli.PPSEinheit = bp.Technologie.BasisArtikel.PPSEinheit;
                if (entn != null)
                {
                    if (mattvli.FaktorLagerZuPPS > 0 && mattvli.PPSEinheit != null)
                    {
                        entn = WertEinheitinStandardPPSEinheit(mattvli.PPSEinheit, mattvli.FaktorLagerZuPPS, entn);
                        mattvli.LagerEntnommen = entn;
                    }
                    else
                    {
                        mattvli.LagerEntnommen = entn;
                    }
                }
                else
                {
                    mattvli.LagerEntnommen = new WertEinheit(0.0M, bp.MengeKummuliert.AktEinheit);
                }
                // Clamped to zero when more was withdrawn than the target, for example target 5
                // with 7 withdrawn.
                if (bp.MengeKummuliert.Wert < 0) bp.MengeKummuliert.Wert = 0.0M;  // Einlagerung auf der FA STückliste
                WertEinheit lspe = bp.MengeKummuliert;

                lspe = WertEinheitinStandardPPSEinheit(mattvli.PPSEinheit, mattvli.FaktorLagerZuPPS, lspe);
                mattvli.LagerBenötigtPPSEinheit = lspe;

                mattvli.isBestandführung = bp.Technologie.BasisArtikel.Bestandführung;
                // Assemblies are always treated as non-direct. Only stock keeping decides whether
                // stock figures are read.
                mattvli.isDirektArtikel = false;
                mattvli.TechPosID = bp.TechPosID;

                // Lagerbestand der Materialposition holen
                if (bp.Technologie.BasisArtikel.Bestandführung)
                {
                    LagerBereich lb = bp.GetLagerBereich();
                    // No customer-supply handling here: warehouse stock is always read with false
                    // and order ID 0.
                    LagerInfoMAC befm = GetLagerInfo(bp.Technologie.BasisArtikel.DefaultVariante.ID, lb.Lager, HT_LagerInfo, false, 0);
                    LagerInfoMAC bges = GetLagerInfo(bp.Technologie.BasisArtikel.DefaultVariante.ID, null, HT_LagerInfo, false, 0);
                    mattvli.LagerNummer = lb.Lager.Nummer;
                    mattvli.LagerBezeichnung = lb.Lager.Bezeichnung;
                    mattvli.LagerID = lb.Lager.ID;
                    decimal bm = bp.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(befm.Bestand);
                    mattvli.Lagerstandard = bm;
                    decimal bs = bp.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(bges.Bestand);
                    mattvli.Lagergesamt = bs;
                    decimal rev = bp.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(befm.Reserviert);
                    mattvli.Lagerreserviert = rev;
                    decimal ver = bp.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(befm.Verfügt);
                    mattvli.Lagerverfügt = ver;
                    decimal best = bp.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(befm.Bestellt);
                    mattvli.Lagerbestellt = best;

                    // Adds the manual-choice warehouse stock and ordered amounts of the default
                    // variant, as in the material branch.
                    if (WaWiEinrichtung.GetEinrichtung().ChaotischeLagerführung)
                    {
                        LagerInfoMAC bmel = Lagerverwaltung.GetLageInfoImManuLagerwahlLager(bp.Technologie.BasisArtikel.DefaultVariante.ID);
                        mattvli.Lagerstandard += bp.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(bmel.Bestand);
                        mattvli.Lagerbestellt += bp.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(bmel.Bestellt);
                    }

                    decimal plsspps = (bp.MengeKummuliert.Convert(bp.Technologie.BasisArtikel.PPSEinheit)).Wert;
                    mattvli.LagerSollMenge = bp.Technologie.BasisArtikel.PpsEinheitZuVkEinheit(plsspps);

                    // Need in the VK unit, compared with VK-based stock by the FIFO calculation.
                    decimal soll = bp.Technologie.BasisArtikel.PpsEinheitZuVkEinheit(plsspps);
                    decimal verfebvk = 0;
                    decimal verfverplsvk = 0;
                    // Lagerplanung zum Abzug
                    if (dispodate != DateTime.MinValue && soll > 0)
                    {
                        int ArtikelID = bp.Technologie.BasisArtikel.DefaultVariante.ID;
                        int LagerID = lb.Lager.ID;
                        DateTime von = User.Current.Datenbankverbindung.GetDate().AddDays(-14);
                        DateTime bis = dispodate;
                        List<Lagerplanung> liste = Lagerplanung.LoadBestelltUndVerfügtNachLager(ArtikelID, LagerID, von, bis, true);
                        foreach (Lagerplanung lp in liste)
                        {
                            if (lp.LagerplanungsTyp == LagerplanungsTyp.Verfügt)
                            {
                                verfverplsvk -= lp.Menge;
                            }
                            else if (lp.LagerplanungsTyp == LagerplanungsTyp.Bestellt)
                            {
                                verfverplsvk += lp.Menge;
                            }
                        }
                        mattvli.ToolTip = CreateToolTip(liste, bp.Technologie.BasisArtikel.VKEinheit);
                    }

                    // The FIFO calculation runs against the default variant. The allotted amount
                    // is then taken out of befm, so later readers of that object see the rest.
                    mattvli.LagerProzWert = BerechneMaterialverfügbarkeitFIFOprozent(bp.MatZuOrdnungID,
                        aktFertigungsauftrag, bp.Technologie.BasisArtikel.DefaultVariante, soll, befm.Bestand, aktPPSEintrichtung.FifoStartDate, lb.Lager, out verfebvk);
                    befm.Bestand -= verfebvk;
                    // The hypothetical percentage is computed only when planning changed the
                    // stock. Otherwise it equals the actual one.
                    if (verfverplsvk != 0)
                    {
                        decimal davon = 0; // zum abzug
                        mattvli.LagerProzWertBestelltVerfügt = BerechneMaterialverfügbarkeitFIFOprozent(bp.MatZuOrdnungID,
                            aktFertigungsauftrag, bp.Technologie.BasisArtikel.DefaultVariante, soll, befm.BestandHypothetisch + verfverplsvk, aktPPSEintrichtung.FifoStartDate, lb.Lager, out davon);
                        befm.BestandHypothetisch -= davon;
                    }
                    else
                    {
                        mattvli.LagerProzWertBestelltVerfügt = mattvli.LagerProzWert;
                    }
                }
                mattlv.Add(mattvli);
            }
        }
        /// <summary>
        /// Merges the collected rows by Nummer and shows them under one root item for Hauptfapos.
        /// The first row with a number is kept. Later non-direct rows with that number have their
        /// quantities added to it. Direct articles with that number get their own row only under
        /// the TechPosID rules below, or are dropped.
        /// </summary>
        private void MaterialinTreeListView(FertigungsauftragPosition Hauptfapos)
        {
            // The temporary list collects the merged rows. It is used through its Count, indexer
            // and Add.
            MaterialClassforTreeListView mattlvtmp = new MaterialClassforTreeListView();
            for (int i = 0; i < mattlv.Count; i++)
            {
                bool found = false;
                int founditem = 0;
                MaterialClassforTreeListView mattvli = mattlv[i] as MaterialClassforTreeListView;
                if (mattvli != null)
                {
                    // The scan has no break, so founditem ends as the last index whose number
                    // matches.
                    for (int j = 0; j < mattlvtmp.Count; j++)
                    {
                        var item = mattlvtmp[j] as MaterialClassforTreeListView;
                        if (mattlvtmp[j] != null && item.Nummer == mattvli.Nummer)
                        {
                            found = true;
                            founditem = j;
                        }
                    }
                    if (!found) // noch nicht drin
                    {
                        mattlvtmp.Add(mattvli);
                    }
                    else // gleichen Artikel aufaddieren
                    {
                        // A direct article whose number is already present is never summed. It
                        // gets its own row only when its TechPosID is nonzero and no row has the
                        // same number, description and TechPosID. Otherwise it is dropped.
                        if (mattvli.isDirektArtikel)
                        {
                            if (mattvli.TechPosID != 0)// TheoretischeVariante?
                            {
                                found = false;
                                for (int j = 0; j < mattlvtmp.Count; j++)
                                {
                                    MaterialClassforTreeListView mattlvtmpvli = mattlvtmp[j] as MaterialClassforTreeListView;
                                    if (mattlvtmpvli.Nummer == mattvli.Nummer && mattlvtmpvli.Bezeichnung == mattvli.Bezeichnung && mattlvtmpvli.TechPosID == mattvli.TechPosID)
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                                if (!found) // noch nicht drin
                                {
                                    mattlvtmp.Add(mattvli);
                                }
                            }
                        }
                        else if (founditem <= mattlvtmp.Count)
                        {
                            var item = mattlvtmp[founditem] as MaterialClassforTreeListView;
                            // A direct row with the same TechPosID causes the new row to be added
                            // separately instead of summed.
                            if (item.isDirektArtikel && item.TechPosID == mattvli.TechPosID)
                            {
                                mattlvtmp.Add(mattvli);
                            }
                            else
                            {
                                // Each amount is added only when both units share a category,
                                // after conversion to the existing row's PPS unit. For example, 4
                                // plus 3 gives 7. An amount in another category is dropped, not
                                // added.
                                if (item.MengeVar.AktEinheit.Kategorie == mattvli.MengeVar.AktEinheit.Kategorie)// gleiche Einheiten nur aufaddieren
                                {
                                    item.MengeVar += mattvli.MengeVar.GetConverted(item.PPSEinheit);
                                }
                                if (item.MengeFix.AktEinheit.Kategorie == mattvli.MengeFix.AktEinheit.Kategorie)// gleiche Einheiten nur aufaddieren
                                {
                                    item.MengeFix += mattvli.MengeFix.GetConverted(item.PPSEinheit);
                                }
                                if (item.Ausschuss.AktEinheit.Kategorie == mattvli.Ausschuss.AktEinheit.Kategorie)// gleiche Einheiten nur aufaddieren
                                {
                                    item.Ausschuss += mattvli.Ausschuss.GetConverted(item.PPSEinheit);
                                }
                                if (item.SollMenge.AktEinheit.Kategorie == mattvli.SollMenge.AktEinheit.Kategorie)// gleiche Einheiten nur aufaddieren
                                {
                                    item.SollMenge += mattvli.SollMenge.GetConverted(item.PPSEinheit);
                                }
                                mattlvtmp[founditem] = item;
                            }
                        }
                    }
                }
            }
            // The view is cleared and rebuilt, so only the merged rows of this call remain.
            tlvAnsicht.Empty();
            // The root item starts with one empty text per column. Its texts are set after the
            // children are added.
            TreeListViewItem tlv = new TreeListViewItem(new string[tlvAnsicht.Columns.Count], false);

            for (int j = 0; j < mattlvtmp.Count; j++)
            {
                if (mattlvtmp[j] != null)
                {
                    MaterialClassforTreeListView mattvli = mattlvtmp[j] as MaterialClassforTreeListView;

                    TreeListViewItem tlvpos = new TreeListViewItem(new string[tlvAnsicht.Columns.Count], false);
                    tlvpos.SubItems[chBezeichnung.Index].Text = mattvli.Bezeichnung;
                    tlvpos.SubItems[chNummer.Index].Text = mattvli.Nummer;
                    tlvpos.SubItems[chNummer2.Index].Text = mattvli.ArtikelNummer2;
                    // Non-direct rows show the variable and fixed quantities converted to their
                    // PPS unit. Direct articles show them in their own units.
                    if (mattvli.isDirektArtikel == false)
                    {
                        tlvpos.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(mattvli.MengeVar.GetConverted(mattvli.PPSEinheit));
                        tlvpos.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(mattvli.MengeFix.GetConverted(mattvli.PPSEinheit));
                    }
                    else
                    {
                        tlvpos.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(mattvli.MengeVar);
                        tlvpos.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(mattvli.MengeFix);
                    }
                    // Scrap and the target quantity are shown in the units they have, without
                    // conversion.
                    tlvpos.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeigeWE(mattvli.Ausschuss);
                    tlvpos.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(mattvli.SollMenge);
                    tlvpos.SubItems[chTyp.Index].Text = mattvli.Typ;
                    // Material rows get image 5 and all other rows image 4. The root item gets
                    // image 0.
                    if (mattvli.Typ == FAPositionsTyp.Material.Bezeichnung)
                    {
                        tlvpos.ImageIndex = 5;
                    }
                    else
                    {
                        tlvpos.ImageIndex = 4;
                    }
                    tlv.Items.Add(tlvpos);
                }
            }
            // The root item is labelled with the main position and typed as a technology.
            tlv.SubItems[chBezeichnung.Index].Text = Hauptfapos.Bezeichnung;
            tlv.SubItems[chBezeichnung2.Index].Text = Hauptfapos.Bezeichnung2;
            tlv.SubItems[chTyp.Index].Text = FAPositionsTyp.Technologie.Bezeichnung;
            tlv.ImageIndex = 0;

            // Only the root item is added to the view. The merged rows sit under it as children.
            tlvAnsicht.Items.Add(tlv);
        }
        // Hauptmethode, über die Lagerverfügbarkeit etc
        private void MaterialLagerÜbersicht(FertigungsauftragPosition FAP, Hashtable HT_LagerInfo, Hashtable HT_DispoDaten)
        {
            // Sorts the sub-positions in place, which changes their order on FAP for any other
            // code that reads them.
            FAP.UnterPositionen.Sort(new FertigungsauftragPositionComparer());
            foreach (FertigungsauftragPosition fapitm in FAP.UnterPositionen)
            {
                if (fapitm.Typ == FAPositionsTyp.Material)
                {
                    // The cast yields null when the assignment is not a MaterialPosition. The
                    // called method then adds no row.
                    MaterialPosition Matpos = (GetMatZuordnungsBase(fapitm)) as MaterialPosition; // ist ggf KNB odee DIREKTArtikel
                    MaterialBerechnungLagerÜbersicht(Matpos, fapitm, HT_LagerInfo, HT_DispoDaten);
                }
                else if (fapitm.Typ == FAPositionsTyp.Technologie)
                {
                    MatZuordnungBase tchpos = GetMatZuordnungsBase(fapitm);
                    // Technology positions are processed only when their assignment is a
                    // BaugruppenPosition. Their own sub-positions are not descended into.
                    if (tchpos is BaugruppenPosition)
                    {
                        BaugruppenPosition bgpos = tchpos as BaugruppenPosition;
                        MaterialBerechnungLagerÜbersicht(bgpos, fapitm, HT_LagerInfo, HT_DispoDaten);
                    }
                }
                else
                {
                    // Any other position type is recursed into, so rows from deeper levels land in
                    // the same flat list mattlv.
                    MaterialLagerÜbersicht(fapitm, HT_LagerInfo, HT_DispoDaten);
                }

            }
        }
    }
}
