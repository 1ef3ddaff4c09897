/*
 * Builds and shows a stock availability list for the material and assembly positions of a
 * production order. MaterialBerechnungLagerÜbersicht handles one position per call and appends one
 * row object to mattlv. Each row holds names, dates, the withdrawn and still needed quantities,
 * stock figures and two FIFO availability percentages. MaterialLagerÜbersichtinTreeListView then
 * goes through mattlv, merges rows that share article number and store, and writes one child item
 * per merged row under a single parent node in tlvLager. WertEinheitinStandardPPSEinheit brings
 * quantities into the article's PPS unit in both steps. mattlv must be filled by the first method
 * before the second one runs.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.FenvitoEinrichtung;
using WindowsControlLibrary.BaseControls;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;

using LagerModul;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Data.Common;
using System.Collections.Generic;
using System.Collections;


using PPS.Fertigungsaufträge;

using NPlot;
using System.Drawing.Text;
using Fenvito;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace PPS.Planung.Technologien
{
    public partial class MengenAuswertControl : FenvitoUserControl, IProtectableControl, IEmptyableControl
    {
        #region MaterialBerechnungLagerÜbersicht
        /// <summary>
        /// Only MaterialPosition and BaugruppenPosition inputs produce a row; any other
        /// MatZuordnungBase leaves mattlv unchanged. ht_LagerInfo and ht_DispoDaten are only passed
        /// on, to GetLagerInfo and GetDispoDate.
        /// </summary>
        private void MaterialBerechnungLagerÜbersicht(MatZuordnungBase matbase, PPS.Fertigungsaufträge.FertigungsauftragPosition fap, System.Collections.Hashtable ht_LagerInfo, System.Collections.Hashtable ht_DispoDaten)
        {
            DateTime dtDispoDatum;

            // This date becomes the row's DateDisponiert and the end of the planning window read
            // below; DateTime.MinValue switches that planning lookup off.
            dtDispoDatum = GetDispoDate(matbase.MatZuOrdnungID, fap, ht_DispoDaten);


            if (matbase is MaterialPosition)
            {
                MaterialPosition matpos = matbase as MaterialPosition;

                MaterialClassforTreeListView mclvtlv = new MaterialClassforTreeListView();

                // The second description stays empty when the position has no article or reading
                // its description throws.
                string strBezeichung2 = "";
                try
                {
                    if (matpos.Artikel != null)
                    {
                        strBezeichung2 = matpos.Artikel.Beschreibung;
                    }
                }
                catch
                {
                }

                mclvtlv.MatBez = matpos.PrintBezeichnung;
                mclvtlv.Bezeichnung2 = strBezeichung2;
                mclvtlv.ArtikelNummer = matpos.PrintNummer;
                mclvtlv.isKundenbeistellung = matpos.IsKundenbeistellung;
                mclvtlv.LagerTyp = PPS.Allgemein.PositionsTyp.Material.Bezeichnung;
                mclvtlv.Vorlaufbestellung = matpos.Artikel.VorlaufBestellung;
                mclvtlv.VariantenID = matpos.Artikel.ID;
                
                mclvtlv.Liefertermin = matpos.Artikel.GetNächstenBestätigtenLiefertermin();

                mclvtlv.VKEinheit = matpos.Artikel.BasisArtikel.VKEinheit;
                mclvtlv.DateDisponiert = dtDispoDatum;

                // The need starts at the order position's target quantity and is reduced by what
                // was already withdrawn for this order and position, but only if
                // ValidWertEinheiten accepts the pair; e.g. target 100 and withdrawn 30 give a
                // need of 70.
                matpos.MengeKummuliert = fap.SollMenge;

                WertEinheit weEntnommen = PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo.GetEntnommeneMenge(aktFertigungsauftrag, matpos);


                if (ValidWertEinheiten(weEntnommen, matpos.MengeKummuliert))
                {
                    matpos.MengeKummuliert -= weEntnommen;
                }

                mclvtlv.FaktorVkZuPPS = matpos.Artikel.BasisArtikel.FaktorVkZuPPS;
                mclvtlv.PPSEinheit = matpos.Artikel.BasisArtikel.PPSEinheit;

                mclvtlv.Zeichnungsnummer = matpos.Artikel.BasisArtikel.Zeichnungsnummer;



                // The withdrawn amount is kept in the PPS unit when a PPS unit and a positive
                // factor exist, otherwise as returned; with no withdrawal a zero in the need's
                // unit is stored, so the merge and unit checks later always find a value.
                if (weEntnommen != null)
                {
                    if (mclvtlv.FaktorVkZuPPS > 0 && mclvtlv.PPSEinheit != null)
                    {
                        weEntnommen = WertEinheitinStandardPPSEinheit(mclvtlv.PPSEinheit, mclvtlv.FaktorVkZuPPS,weEntnommen);

                        mclvtlv.LagerEntnommen = weEntnommen;
                    }
                    else
                    {

                        mclvtlv.LagerEntnommen = weEntnommen;
                    }
                }
                else
                {

                    mclvtlv.LagerEntnommen = new WertEinheit(0.0M, matpos.MengeKummuliert.AktEinheit);
                }


                // Withdrawing more than the target would leave a negative need; it is clamped,
                // e.g. target 10 and withdrawn 12 give 0 instead of -2.
                if (matpos.MengeKummuliert.Wert < 0)
                {
                    matpos.MengeKummuliert.Wert = 0.0M;
                }


                WertEinheit weBenötigt = matpos.MengeKummuliert;

                weBenötigt = WertEinheitinStandardPPSEinheit(mclvtlv.PPSEinheit, mclvtlv.FaktorVkZuPPS, weBenötigt);

                mclvtlv.LagerBenötigtPPSEinheit = weBenötigt;

                mclvtlv.isBestandführung = matpos.Artikel.BasisArtikel.Bestandführung;
                mclvtlv.isDirektArtikel = matpos.IsDirektArtikel;
                mclvtlv.TechPosID = matpos.TechPosID;

                // Stock figures and percentages are filled only for stock-managed articles that
                // are not direct articles; other rows keep their defaults and are shown with "-"
                // by the display method.
                if (matpos.IsDirektArtikel == false && matpos.Artikel.BasisArtikel.Bestandführung == true)
                {
                    LagerBereich lagerbereich = matpos.GetLagerBereich();

                    // Stock of the position's own store; for customer-supplied material the
                    // current order's ID is passed, otherwise 0.
                    LagerInfoMAC lagerinfoMAC = GetLagerInfo(matpos.Artikel.ID, lagerbereich.Lager, ht_LagerInfo, matpos.IsKundenbeistellung, aktFertigungsauftrag == null ? 0 : aktFertigungsauftrag.ID);

                    // Stock over all stores (null store); for customer-supplied material the store
                    // figure is reused, so Lagergesamt then equals Lagerstandard.
                    LagerInfoMAC lagerinfotemp = matpos.IsKundenbeistellung ? lagerinfoMAC : GetLagerInfo(matpos.Artikel.ID, null, ht_LagerInfo, false, 0);

                    mclvtlv.LagerBezeichnung = lagerbereich.Lager.Bezeichnung;
                    mclvtlv.LagerID = lagerbereich.Lager.ID;

                    // Displayed stock values are converted with VkEinheitZuPpsEinheit, while the
                    // unconverted Bestand goes into the FIFO calculation further down.
                    decimal lagerStandard = matpos.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(lagerinfoMAC.Bestand);
                    mclvtlv.Lagerstandard = lagerStandard;

                    decimal lagerGesamt = matpos.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(lagerinfotemp.Bestand);
                    mclvtlv.Lagergesamt = lagerGesamt;

                    decimal lagerReserviert = matpos.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(lagerinfoMAC.Reserviert);
                    mclvtlv.Lagerreserviert = lagerReserviert;

                    decimal lagerVerfügt = matpos.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(lagerinfoMAC.Verfügt);
                    mclvtlv.Lagerverfügt = lagerVerfügt;

                    decimal lagerBestellt = matpos.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(lagerinfoMAC.Bestellt);
                    mclvtlv.Lagerbestellt = lagerBestellt;

                    // The remaining need is taken into the PPS unit and then into the VK unit, so
                    // lagerSollMenge is on the same scale as the Bestand given to the FIFO
                    // calculation; LagerSollMenge gets the same value.
                    decimal menge = matpos.MengeKummuliert.Convert(matpos.Artikel.BasisArtikel.PPSEinheit).Wert;

                    mclvtlv.LagerSollMenge = matpos.Artikel.BasisArtikel.PpsEinheitZuVkEinheit(menge);

                    decimal lagerSollMenge = matpos.Artikel.BasisArtikel.PpsEinheitZuVkEinheit(menge);

                    // bestelltundVeraddalt collects orders minus allocations; abzPlanbestand
                    // receives the stock the FIFO calculation assigns to this position.
                    decimal bestelltundVeraddalt = 0, abzPlanbestand = 0;
                    // Planning entries are read only when a dispo date exists and something is
                    // still needed; the window runs from 14 days before the database date up to
                    // the dispo date. Example: entries Bestellt 50 and Verfügt 20 give +30; other
                    // entry types are ignored.
                    if (dtDispoDatum != DateTime.MinValue && lagerSollMenge > 0)
                    {
                        DateTime dtvon = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().AddDays(-14);
                        List<Lagerplanung> liste = Lagerplanung.LoadBestelltUndVerfügtNachLager(matpos.Artikel.ID, lagerbereich.Lager.ID, dtvon, dtDispoDatum, true);

                        foreach (Lagerplanung lpl in liste)
                        {
                            if (lpl.LagerplanungsTyp == LagerplanungsTyp.Verfügt)
                            {
                                bestelltundVeraddalt -= lpl.Menge;
                            }
                            else if (lpl.LagerplanungsTyp == LagerplanungsTyp.Bestellt)
                            {
                                bestelltundVeraddalt += lpl.Menge;
                            }
                        }

                        // The tooltip built from the planning entries is later attached to the
                        // percentage cell.
                        mclvtlv.ToolTip = CreateToolTip(liste, matpos.Artikel.BasisArtikel.VKEinheit);
                    }

                    // The first percentage uses only the current Bestand, counted from the FIFO
                    // start date of the PPS settings.
                    mclvtlv.LagerProzWert = BerechneMaterialverfügbarkeitFIFOprozent(matpos.MatZuOrdnungID, aktFertigungsauftrag, matpos.Artikel,
                        lagerSollMenge, lagerinfoMAC.Bestand, aktPPSEintrichtung.FifoStartDate, lagerbereich.Lager, out abzPlanbestand);

                    // Bestand of the returned object is reduced by what this position was
                    // assigned, so any later use of the same LagerInfoMAC object starts from the
                    // remaining stock.
                    lagerinfoMAC.Bestand -= abzPlanbestand;

                    // The second percentage adds expected orders and allocations to
                    // BestandHypothetisch. When the net is zero, including the cases without dispo
                    // date or without need, it simply copies the first percentage and
                    // BestandHypothetisch stays unchanged.
                    if (bestelltundVeraddalt != 0)
                    {
                        decimal abzPlanbestandBestVerf = 0;

                        mclvtlv.LagerProzWertBestelltVerfügt = BerechneMaterialverfügbarkeitFIFOprozent(matpos.MatZuOrdnungID, aktFertigungsauftrag, matpos.Artikel,
                             lagerSollMenge, lagerinfoMAC.BestandHypothetisch + bestelltundVeraddalt, aktPPSEintrichtung.FifoStartDate, lagerbereich.Lager, out abzPlanbestandBestVerf);

                        lagerinfoMAC.BestandHypothetisch -= abzPlanbestandBestVerf;
                    }
                    else
                    {
                        mclvtlv.LagerProzWertBestelltVerfügt = mclvtlv.LagerProzWert;
                    }
                }

                // The row is added in every case, also for direct or non-stock-managed articles.
                mattlv.Add(mclvtlv);
            }
            else if (matbase is BaugruppenPosition)
            {
                // Assemblies follow the material flow, but article data comes from the default
                // variant of the technology's base article. The row is never a direct article, and
                // the stock lookup is never order-specific.
                BaugruppenPosition bgpos = matbase as BaugruppenPosition;

                MaterialClassforTreeListView mclvtlv = new MaterialClassforTreeListView();
                
                mclvtlv.MatBez = bgpos.Bezeichnung;
                mclvtlv.Bezeichnung2 = bgpos.Bezeichnung2;
                mclvtlv.ArtikelNummer = bgpos.Nummer;
                mclvtlv.LagerTyp = PPS.Allgemein.PositionsTyp.Technologie.Bezeichnung;
                mclvtlv.Vorlaufbestellung = bgpos.Technologie.BasisArtikel.DefaultVariante.VorlaufBestellung;
                mclvtlv.VariantenID = bgpos.Technologie.BasisArtikel.DefaultVariante.ID;
                mclvtlv.Liefertermin = bgpos.Technologie.BasisArtikel.DefaultVariante.GetNächstenBestätigtenLiefertermin();
                mclvtlv.Zeichnungsnummer = bgpos.Technologie.BasisArtikel.Zeichnungsnummer;
                mclvtlv.VKEinheit = bgpos.Technologie.BasisArtikel.VKEinheit;
                mclvtlv.DateDisponiert = dtDispoDatum;

                // As for materials: the target quantity minus what was withdrawn, clamped at zero
                // further down.
                bgpos.MengeKummuliert = fap.SollMenge;

                WertEinheit weEntnommen = PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo.GetEntnommeneMenge(aktFertigungsauftrag, bgpos);

                if (ValidWertEinheiten(weEntnommen, bgpos.MengeKummuliert))
                {
                    bgpos.MengeKummuliert -= weEntnommen;
                }

                mclvtlv.FaktorVkZuPPS = bgpos.Technologie.BasisArtikel.FaktorVkZuPPS;
                mclvtlv.PPSEinheit = bgpos.Technologie.BasisArtikel.PPSEinheit;

                // The withdrawn amount is stored the same way as for materials, with a zero in the
                // need's unit when nothing was withdrawn.
                if (weEntnommen != null)
                {
                    if (mclvtlv.FaktorVkZuPPS > 0 && mclvtlv.PPSEinheit != null)
                    {
                        weEntnommen = WertEinheitinStandardPPSEinheit(mclvtlv.PPSEinheit, mclvtlv.FaktorVkZuPPS, weEntnommen);

                        mclvtlv.LagerEntnommen = weEntnommen;
                    }
                    else
                    {
                        mclvtlv.LagerEntnommen = weEntnommen;
                    }
                }
                else
                {
                    mclvtlv.LagerEntnommen = new WertEinheit(0.0M, bgpos.MengeKummuliert.AktEinheit);
                }


                if (bgpos.MengeKummuliert.Wert < 0)
                {
                    bgpos.MengeKummuliert.Wert = 0.0M;
                }

                WertEinheit weBenötigt = bgpos.MengeKummuliert;

                weBenötigt = WertEinheitinStandardPPSEinheit(mclvtlv.PPSEinheit, mclvtlv.FaktorVkZuPPS, weBenötigt);

                mclvtlv.LagerBenötigtPPSEinheit = weBenötigt;

                mclvtlv.isBestandführung = bgpos.Technologie.BasisArtikel.Bestandführung;
                mclvtlv.isDirektArtikel = false;
                mclvtlv.TechPosID = bgpos.TechPosID;

                // Here only the base article's Bestandführung decides whether stock is evaluated.
                if (bgpos.Technologie.BasisArtikel.Bestandführung == true)
                {
                    LagerBereich lagerbereich = bgpos.GetLagerBereich();

                    // The store lookup always passes customer supply false and order ID 0, and the
                    // total over all stores always comes from a separate lookup.
                    LagerInfoMAC lagerinfoMAC = GetLagerInfo(bgpos.Technologie.BasisArtikel.DefaultVariante.ID, lagerbereich.Lager, ht_LagerInfo, false, 0);

                    LagerInfoMAC lagerinfotemp = GetLagerInfo(bgpos.Technologie.BasisArtikel.DefaultVariante.ID, null, ht_LagerInfo, false, 0);

                    mclvtlv.LagerBezeichnung = lagerbereich.Lager.Bezeichnung;
                    mclvtlv.LagerID = lagerbereich.Lager.ID;

                    decimal lagerStandard = bgpos.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lagerinfoMAC.Bestand);
                    mclvtlv.Lagerstandard = lagerStandard;

                    decimal lagerGesamt = bgpos.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lagerinfotemp.Bestand);
                    mclvtlv.Lagergesamt = lagerGesamt;


                    decimal lagerReserviert = bgpos.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lagerinfoMAC.Reserviert);
                    mclvtlv.Lagerreserviert = lagerReserviert;

                    decimal lagerVerfügt = bgpos.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lagerinfoMAC.Verfügt);
                    mclvtlv.Lagerverfügt = lagerVerfügt;

                    decimal lagerBestellt = bgpos.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lagerinfoMAC.Bestellt);
                    mclvtlv.Lagerbestellt = lagerBestellt;

                    decimal menge = bgpos.MengeKummuliert.Convert(bgpos.Technologie.BasisArtikel.PPSEinheit).Wert;
                    mclvtlv.LagerSollMenge = bgpos.Technologie.BasisArtikel.PpsEinheitZuVkEinheit(menge);
                    decimal lagerSollMenge = bgpos.Technologie.BasisArtikel.PpsEinheitZuVkEinheit(menge);


                    decimal bestelltundVerAdd= 0, abzPlanbestand = 0;
                    // Same planning window and sum as for materials, keyed by the default
                    // variant's ID.
                    if (dtDispoDatum != DateTime.MinValue && lagerSollMenge > 0)
                    {
                        DateTime dtvon = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().AddDays(-14);
                        List<Lagerplanung> liste = Lagerplanung.LoadBestelltUndVerfügtNachLager(bgpos.Technologie.BasisArtikel.DefaultVariante.ID, lagerbereich.Lager.ID, dtvon, dtDispoDatum, true);

                        foreach (Lagerplanung lpl in liste)
                        {
                            if (lpl.LagerplanungsTyp == LagerplanungsTyp.Verfügt)
                            {
                                bestelltundVerAdd -= lpl.Menge;
                            }
                            else if (lpl.LagerplanungsTyp == LagerplanungsTyp.Bestellt)
                            {
                                bestelltundVerAdd += lpl.Menge;
                            }
                        }

                        mclvtlv.ToolTip = CreateToolTip(liste, bgpos.Technologie.BasisArtikel.VKEinheit);
                    }

                    // The FIFO calculation again runs on the unconverted Bestand, and the assigned
                    // amount is taken off that object's Bestand afterwards.
                    mclvtlv.LagerProzWert = BerechneMaterialverfügbarkeitFIFOprozent(bgpos.MatZuOrdnungID, aktFertigungsauftrag, bgpos.Technologie.BasisArtikel.DefaultVariante,
                                                        lagerSollMenge, lagerinfoMAC.Bestand, aktPPSEintrichtung.FifoStartDate, lagerbereich.Lager, out abzPlanbestand);

                    lagerinfoMAC.Bestand -= abzPlanbestand;

                    // With a nonzero net of orders and allocations, a second calculation runs on
                    // BestandHypothetisch; otherwise the first percentage is copied.
                    if (bestelltundVerAdd != 0)
                    {
                        decimal abzPlanbestandBestelltundVerAdd = 0;

                        mclvtlv.LagerProzWertBestelltVerfügt = BerechneMaterialverfügbarkeitFIFOprozent(bgpos.MatZuOrdnungID, aktFertigungsauftrag, bgpos.Technologie.BasisArtikel.DefaultVariante,
                                                                     lagerSollMenge, lagerinfoMAC.BestandHypothetisch + bestelltundVerAdd, aktPPSEintrichtung.FifoStartDate, lagerbereich.Lager, out abzPlanbestandBestelltundVerAdd);

                        lagerinfoMAC.BestandHypothetisch -= abzPlanbestandBestelltundVerAdd;
                    }
                    else
                    {
                        mclvtlv.LagerProzWertBestelltVerfügt = mclvtlv.LagerProzWert;
                    }
                }
                mattlv.Add(mclvtlv);
            }
        }
        #endregion

        #region MaterialLagerÜbersichtinTreeListView

        /// <summary>
        /// Merges the rows of mattlv and shows them; mattlv must be filled first.
        /// mclvtlvGleicheNummern collects the merged rows in the order they are first seen.
        /// </summary>
        private void MaterialLagerÜbersichtinTreeListView()
        {
            MaterialClassforTreeListView mclvtlvGleicheNummern = new MaterialClassforTreeListView();
            bool nummerGleich;
            int index;

            for (int i = 0; i < mattlv.Count; i++)
            {
                nummerGleich = false;
                index = 0;
                MaterialClassforTreeListView mclvtlv = mattlv[i] as MaterialClassforTreeListView;

                // Only non-direct merged entries with the same article number and store ID count
                // as matches. On a match both rows get the earlier dispo date, e.g. day 12 and day
                // 5 both become day 5. index keeps the last matching position.
                for (int j = 0; j < mclvtlvGleicheNummern.Count; j++)
                {
                    if (mclvtlvGleicheNummern[j] != null)
                    {
                        MaterialClassforTreeListView mclvtlvcheck = mclvtlvGleicheNummern[j] as MaterialClassforTreeListView;

                        if (mclvtlvcheck.isDirektArtikel == false && mclvtlvcheck.ArtikelNummer == mclvtlv.ArtikelNummer && mclvtlvcheck.LagerID == mclvtlv.LagerID)
                        {
                            if (mclvtlvcheck.DateDisponiert > mclvtlv.DateDisponiert)
                            {
                                mclvtlvcheck.DateDisponiert = mclvtlv.DateDisponiert;
                            }
                            if (mclvtlv.DateDisponiert > mclvtlvcheck.DateDisponiert)
                            {
                                mclvtlv.DateDisponiert = mclvtlvcheck.DateDisponiert;
                            }
                            nummerGleich = true;
                            index = j;
                        }
                    }
                }

                // A row without a match starts a new merged entry.
                if (nummerGleich == false)
                {
                    mclvtlvGleicheNummern.Add(mclvtlv);
                }
                else if (mclvtlv.isDirektArtikel == true)
                {
                    if (mclvtlv.TechPosID != 0)
                    {
                        bool gleich = false;
                        for (int j = 0; j < mclvtlvGleicheNummern.Count; j++)
                        {
                            MaterialClassforTreeListView mclvtlvcheck = mclvtlvGleicheNummern[j] as MaterialClassforTreeListView;

                            if (mclvtlvcheck.Nummer == mclvtlv.Nummer && mclvtlvcheck.Bezeichnung == mclvtlv.Bezeichnung && mclvtlvcheck.TechPosID == mclvtlv.TechPosID)
                            {
                                gleich = true;
                                break;
                            }
                        }
                        if (gleich == false)
                        {
                            mclvtlvGleicheNummern.Add(mclvtlv);
                        }
                    }
                }
                else if (index <= mclvtlvGleicheNummern.Count)
                {
                    MaterialClassforTreeListView mclvtlvcheck = mclvtlvGleicheNummern[index] as MaterialClassforTreeListView;

                    if (mclvtlvcheck.isDirektArtikel == true)
                    {
                        mclvtlvGleicheNummern.Add(mclvtlvcheck);
                    }
                    else
                    {
                        // Withdrawn amounts are added only when both units share a category;
                        // otherwise the entry keeps its own amount.
                        if (mclvtlvcheck.LagerEntnommen.AktEinheit.Kategorie == mclvtlv.LagerEntnommen.AktEinheit.Kategorie)
                        {
                            mclvtlvcheck.LagerEntnommen = mclvtlvcheck.LagerEntnommen + mclvtlv.LagerEntnommen;
                        }
                        WertEinheit weGesamt = mclvtlvcheck.LagerBenötigtPPSEinheit + mclvtlv.LagerBenötigtPPSEinheit ;

                        // Both percentages become averages weighted by need, using the needs
                        // before they are added together, so this step must come before the need
                        // sum. Example: 80 % of 10 and 50 % of 30 give (800 + 1500) / 40 = 57.5 %.
                        // If the combined need is zero, the entry keeps its percentages.
                        if (weGesamt.Wert > 0)
                        {
                            WertEinheit weProzWert = ((mclvtlvcheck.LagerProzWert * mclvtlvcheck.LagerBenötigtPPSEinheit) + (mclvtlv.LagerProzWert * mclvtlv.LagerBenötigtPPSEinheit)) / weGesamt;
                            mclvtlvcheck.LagerProzWert = weProzWert.Wert;

                            WertEinheit weProzWertbestelltVerfügt = ((mclvtlvcheck.LagerProzWertBestelltVerfügt * mclvtlvcheck.LagerBenötigtPPSEinheit) + (mclvtlv.LagerProzWertBestelltVerfügt * mclvtlv.LagerBenötigtPPSEinheit)) / weGesamt;
                            mclvtlvcheck.LagerProzWertBestelltVerfügt = weProzWertbestelltVerfügt.Wert;
                        }

                        // The needs are added afterwards, again only for matching unit categories.
                        // The stock figures stay those of the first row.
                        if (mclvtlvcheck.LagerBenötigtPPSEinheit.AktEinheit.Kategorie == mclvtlv.LagerBenötigtPPSEinheit.AktEinheit.Kategorie)
                        {
                            mclvtlvcheck.LagerBenötigtPPSEinheit = mclvtlvcheck.LagerBenötigtPPSEinheit + mclvtlv.LagerBenötigtPPSEinheit;
                        }
                        mclvtlvGleicheNummern[index] = mclvtlvcheck;
                    }
                }
            }

            // tlvAnsicht is cleared, while the new items go into tlvLager.
            tlvAnsicht.Empty();

            // The parent node gets one empty text per tlvLager column, so every column index used
            // below exists; image 1 and a fixed label mark it.
            TreeListViewItem tltviLager = new TreeListViewItem((new string[tlvLager.Columns.Count]));
            tltviLager.ImageIndex = 1;
            tltviLager.SubItems[chLagerBez.Index].Text = "Materialauflistung";

            tltviLager.SubItems[chLagerTyp.Index].Text = PPS.Allgemein.PositionsTyp.Material.Bezeichnung;

            for (int i = 0; i < mclvtlvGleicheNummern.Count; i++)
            {
                // Null entries are skipped.
                if (mclvtlvGleicheNummern[i] != null)
                {
                    MaterialClassforTreeListView mclvtlv = mclvtlvGleicheNummern[i] as MaterialClassforTreeListView;

                    TreeListViewItem tltvi = new TreeListViewItem(new string[tlvLager.Columns.Count]);

                    tltvi.SubItems[chLagerBez.Index].Text = mclvtlv.MatBez;
                    tltvi.SubItems[chLagerBez2.Index].Text = mclvtlv.Bezeichnung2;
                    tltvi.SubItems[chLagerNummer.Index].Text = mclvtlv.ArtikelNummer;
                    tltvi.SubItems[chLagerTyp.Index].Text = mclvtlv.LagerTyp;
                    tltvi.SubItems[chLagerZeichnNr.Index].Text = mclvtlv.Zeichnungsnummer;
                    tltvi.SubItems[chLagerLagerBez.Index].Text = mclvtlv.LagerBezeichnung;

                    // DateTime.MaxValue counts as "no dispo date" and leaves the cell empty.
                    if (mclvtlv.DateDisponiert < DateTime.MaxValue)
                    {
                        tltvi.SubItems[chLagerDatum.Index].Text = mclvtlv.DateDisponiert.ToShortDateString();
                    }

                    if (mclvtlv.Vorlaufbestellung != null)
                    {
                        // The number of decimals comes from the MengenAngabenNKS_PPS setting.
                        tltvi.SubItems[chLagerWBZ.Index].Text = mclvtlv.Vorlaufbestellung.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                    }

                    // DateTime.MinValue counts as "no confirmed delivery date".
                    if (mclvtlv.Liefertermin != DateTime.MinValue)
                    {
                        tltvi.SubItems[chLagerLieferdatum.Index].Text = mclvtlv.Liefertermin.ToShortDateString() ;
                    }
                   

                    // The unit conversion of WertEinheitinStandardPPSEinheit is repeated on the
                    // merged sums, whose unit may differ; it is skipped without a PPS unit or a
                    // positive factor.
                    if (mclvtlv.PPSEinheit != null && mclvtlv.FaktorVkZuPPS > 0)
                    {
                        if (mclvtlv.LagerEntnommen.AktEinheit.Kategorie.Bezeichnung != mclvtlv.PPSEinheit.Kategorie.Bezeichnung)
                        {
                            mclvtlv.LagerEntnommen = new WertEinheit(mclvtlv.LagerEntnommen.Wert * mclvtlv.FaktorVkZuPPS, mclvtlv.PPSEinheit);
                        }
                        else if (mclvtlv.LagerEntnommen.AktEinheit.Bezeichnung != mclvtlv.PPSEinheit.Bezeichnung)
                        {
                            mclvtlv.LagerEntnommen = mclvtlv.LagerEntnommen.GetConverted(mclvtlv.PPSEinheit);
                        }

                        if (mclvtlv.LagerBenötigtPPSEinheit.AktEinheit.Kategorie.Bezeichnung != mclvtlv.PPSEinheit.Kategorie.Bezeichnung)
                        {
                            mclvtlv.LagerBenötigtPPSEinheit = new WertEinheit(mclvtlv.LagerBenötigtPPSEinheit.Wert * mclvtlv.FaktorVkZuPPS, mclvtlv.PPSEinheit);
                        }
                        else if (mclvtlv.LagerBenötigtPPSEinheit.AktEinheit.Bezeichnung != mclvtlv.PPSEinheit.Bezeichnung)
                        {
                            mclvtlv.LagerBenötigtPPSEinheit = mclvtlv.LagerBenötigtPPSEinheit.GetConverted(mclvtlv.PPSEinheit);
                        }
                    }

                    tltvi.SubItems[chLagerEntnommen.Index].Text = Format.NKSMinAnzeigeWE(mclvtlv.LagerEntnommen);
                    tltvi.SubItems[chLagerBenötigt.Index].Text = Format.NKSMinAnzeigeWE(mclvtlv.LagerBenötigtPPSEinheit);

                    bool spezialBegrenzung = false;

                    // Stock columns are filled only for non-direct, stock-managed rows, each value
                    // followed by the PPS unit.
                    if (mclvtlv.isDirektArtikel == false && mclvtlv.isBestandführung == true)
                    {

                        tltvi.SubItems[chLagerStandard.Index].Text = Format.NKSMinAnzeige(mclvtlv.Lagerstandard) + " " + mclvtlv.PPSEinheit.ToString();
                        tltvi.SubItems[chLagerGesamt.Index].Text = Format.NKSMinAnzeige(mclvtlv.Lagergesamt) + " " + mclvtlv.PPSEinheit.ToString();

                        // For customer-supplied material, reserved, allocated and ordered show
                        // "-", and " (KBS)" is appended to the chTyp cell.
                        if (mclvtlv.isKundenbeistellung)
                        {
                            tltvi.SubItems[chLagerReserviert.Index].Text = Sprachtools.Translate("-");
                            tltvi.SubItems[chLagerVerfügt.Index].Text = Sprachtools.Translate("-");
                            tltvi.SubItems[chLagerBestellt.Index].Text = Sprachtools.Translate("-");
                            tltvi.SubItems[chTyp.Index].Text += " (" + Sprachtools.Translate("KBS") + ")";
                        }
                        else
                        {
                            tltvi.SubItems[chLagerReserviert.Index].Text = Format.NKSMinAnzeige(mclvtlv.Lagerreserviert) + " " + mclvtlv.PPSEinheit.ToString();
                            tltvi.SubItems[chLagerVerfügt.Index].Text = Format.NKSMinAnzeige(mclvtlv.Lagerverfügt) + " " + mclvtlv.PPSEinheit.ToString();
                            tltvi.SubItems[chLagerBestellt.Index].Text = Format.NKSMinAnzeige(mclvtlv.Lagerbestellt) + " " + mclvtlv.PPSEinheit.ToString();
                        }



                        // The tooltip travels in the Tag of the percentage cell.
                        tltvi.SubItems[chLagerVerfügbarProzent.Index].Tag = mclvtlv.ToolTip;

                        // When something is still needed, the image shows full (2) or partial (3)
                        // availability. The text is clamped to 0–100 % without decimals.
                        if (mclvtlv.LagerSollMenge > 0)
                        {
                            tltvi.ImageIndex = mclvtlv.LagerProzWert >= 100.0M ? 2 : 3;

                            tltvi.SubItems[chLagerVerfügbarProzent.Index].Tag = mclvtlv.ToolTip;

                            if (mclvtlv.LagerProzWert <= 100 && mclvtlv.LagerProzWert >= 0)
                            {
                                tltvi.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("{0} %", mclvtlv.LagerProzWert.ToString("n0"));
                            }
                            else if (mclvtlv.LagerProzWert > 100)
                            {
                                tltvi.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("100 %");
                            }
                            else if (mclvtlv.LagerProzWert < 0)
                            {
                                tltvi.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("0 %");
                            }

                            // spezialBegrenzung marks rows where counting orders and allocations
                            // changes full availability. Example: 60 % is shown but the value with
                            // orders is at least 99.99999, or 100 % is shown but the value with
                            // orders is lower. The test compares the cell text with the literal
                            // "100 %".
                            if ((tltvi.SubItems[chLagerVerfügbarProzent.Index].Text != "100 %" && mclvtlv.LagerProzWertBestelltVerfügt > 99.99999M) ||
                                (tltvi.SubItems[chLagerVerfügbarProzent.Index].Text == "100 %" && mclvtlv.LagerProzWertBestelltVerfügt < 99.99999M))
                            {
                                spezialBegrenzung = true;
                            }
                        }
                        else
                        {
                            // With nothing left to take, the whole row gets the color set up for
                            // withdrawn material.
                            PPSTreeListViewUtils.SetTreeListViewItemColor(tltvi, aktPPSEintrichtung.FarbeEntnommenesMaterial);
                        }
                    }
                    else
                    {
                        // For direct or non-stock-managed rows the stock columns show "-". The
                        // percentage shows "-" for direct articles and "100 %" for the others,
                        // with image 4.
                        tltvi.SubItems[chLagerStandard.Index].Text = Sprachtools.Translate("-");
                        tltvi.SubItems[chLagerGesamt.Index].Text = Sprachtools.Translate("-");

                        
                        if (mclvtlv.isDirektArtikel == true)
                        {
                            tltvi.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("-");
                        }
                        else
                        {
                            tltvi.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("100 %");
                        }

                        tltvi.SubItems[chLagerReserviert.Index].Text = Sprachtools.Translate("-");
                        tltvi.SubItems[chLagerVerfügt.Index].Text = Sprachtools.Translate("-");
                        tltvi.SubItems[chLagerBestellt.Index].Text = Sprachtools.Translate("-");

                        tltvi.SubItems[chLagerLagerBez.Index].Text = Sprachtools.Translate("-");

                        tltvi.ImageIndex = 4;
                    }

                    // Only non-direct rows with a need get a background color on the percentage
                    // cell: yellow for spezialBegrenzung, red when the text is not "100 %",
                    // otherwise light green.
                    if (mclvtlv.isDirektArtikel == false && mclvtlv.LagerSollMenge > 0)
                    {
                        if (spezialBegrenzung == true)
                        {
                            tltvi.SubItems[chLagerVerfügbarProzent.Index].BackColor = Color.Yellow;
                        }
                        else if (tltvi.SubItems[chLagerVerfügbarProzent.Index].Text != "100 %")
                        {
                            tltvi.SubItems[chLagerVerfügbarProzent.Index].BackColor = Color.Red;
                        }
                        else
                        {
                            tltvi.SubItems[chLagerVerfügbarProzent.Index].BackColor = Color.LightGreen;
                        }
                    }
                    tltviLager.Items.Add(tltvi);
                }
                
            }
            
            // The parent node is added even when it has no children.
            tlvLager.Items.Add(tltviLager);


        }

        #endregion

        #region WertEinheitinStandardPPSEinheit
        /// <summary>
        /// Brings a quantity into the article's PPS unit. A unit of another category is relabelled
        /// by multiplying with the VK-to-PPS factor; a unit of the same category is converted.
        /// </summary>
        private WertEinheit WertEinheitinStandardPPSEinheit(WindowsControlLibrary.SpecialControls.Einheiten.Einheit ePPSEinheit, decimal dFaktorVKZuPPS, WertEinheit wePrüfen)
        {
            // Null input gives a new empty WertEinheit. Without a PPS unit or a positive factor
            // the input is returned unchanged.
            if (wePrüfen == null)
            {
                return (wePrüfen = new WertEinheit());
            }

            if (ePPSEinheit == null)
            {
                return wePrüfen;
            }

            if (dFaktorVKZuPPS <= 0)
            {
                return wePrüfen;
            }

            // Example: 4 in a unit of another category with factor 2.5 becomes 10 in the PPS unit.
            // The same category under another name goes through GetConverted, and the identical
            // unit is returned as is.
            if (wePrüfen.AktEinheit.Kategorie != ePPSEinheit.Kategorie)
            {
                wePrüfen = new WertEinheit(wePrüfen.Wert * dFaktorVKZuPPS, ePPSEinheit);
            }
            else if (wePrüfen.AktEinheit.Bezeichnung != ePPSEinheit.Bezeichnung)
            {
                wePrüfen = wePrüfen.GetConverted(ePPSEinheit);
            }

            return wePrüfen;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are released only when called with disposing true; the base
            // class is disposed in every case.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

    }
}
