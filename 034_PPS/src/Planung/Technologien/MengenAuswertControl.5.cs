/*
 * Builds the material and stock views of a production order in a tree list. MaterialStückliste and
 * MaterialLagerÜbersicht walk a position's sorted sub positions and use GetMatZuordnungsBase to
 * find the material or assembly entry of the position's technology. MaterialStückliste totals
 * quantities into a hashtable keyed by variant. MaterialLagerÜbersicht descends through positions
 * that are neither material nor technology and hands each row to the per-row stock calculation.
 * FillBaugruppenLagerÜbersicht fills one assembly row with quantities, stock figures, a FIFO
 * availability percentage and a status colour, and CreateToolTip supplies the text of planned
 * orders kept in that row. MaterialinTreeListView merges the entries of mattlv by number and
 * rebuilds tlvAnsicht under one root item.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

using Fenvito;
using WindowsControlLibrary.Globalization;


using WindowsControlLibrary;
using WindowsControlLibrary.Belege;

using BelegeModul;

using PPS.Fertigungsaufträge;

using LagerModul;


using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace PPS.Planung.Technologien
{
	using WindowsControlLibrary;

	public partial class MengenAuswertControl : ZephirUserControl, IProtectableControl, IEmptyableControl
	{
        /// <summary>
        /// Fills one assembly row of the stock overview from bgPos and the order position fap, and
        /// writes the resulting need into bgPos.MengeKummuliert. For stock-managed articles it
        /// compares the need with stock, alone and together with ordered and committed quantities,
        /// to choose the icon, the percentage text and the cell colour. The method returns true on
        /// every path.
        /// </summary>
        private bool FillBaugruppenLagerÜbersicht(TreeListViewItem tlvi, FertigungsauftragPosition fap, BaugruppenPosition bgPos, Hashtable ht_LagerInfo, Hashtable ht_DispoDaten)
        {
            // Set when the percentage from stock alone and the percentage that includes orders and
            // commitments disagree about full coverage. It turns the availability cell yellow at
            // the end.
            bool infoNoMaterial = false;

            tlvi.SubItems[chLagerBez.Index].Text = bgPos.Bezeichnung;
            tlvi.SubItems[chLagerBez2.Index].Text = bgPos.Bezeichnung2;
            tlvi.SubItems[chLagerNummer.Index].Text = bgPos.Nummer;
            tlvi.SubItems[chLagerTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
            
            // The DateTime is kept in Tag as well as shown as text. Later it is the upper end of
            // the planning query, which only runs when the date is not DateTime.MinValue.
            DateTime bestelltTerminMax = GetDispoDate(bgPos.MatZuOrdnungID, fap, ht_DispoDaten);
            tlvi.SubItems[chLagerDatum.Index].Text = bestelltTerminMax.ToShortDateString();
            tlvi.SubItems[chLagerDatum.Index].Tag = bestelltTerminMax;

            tlvi.ImageIndex = 5;

            // Lead time and delivery date come from the default variant of the technology's base
            // article, so both are skipped when either reference is null.
            if (bgPos.Technologie != null && bgPos.Technologie.BasisArtikel != null)
            {
            //Vorschaltzeit
            var wbzVorlauf = bgPos.Technologie.BasisArtikel.DefaultVariante.VorlaufBestellung;
            if (wbzVorlauf != null)
            {
                // The format is "n" plus the configured number of decimals, so a setting of 2
                // gives "n2" and a value of 3 shows as 3.00.
                tlvi.SubItems[chLagerWBZ.Index].Text = wbzVorlauf.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
            }

            //nötiges Lieferdatum
            DateTime lieferterminMin = bgPos.Technologie.BasisArtikel.DefaultVariante.GetNächstenBestätigtenLiefertermin();
            // A default DateTime equals DateTime.MinValue and is taken to mean that no confirmed
            // date exists, so the cell stays empty.
            if (lieferterminMin != new DateTime())
            {
                tlvi.SubItems[chLagerLieferdatum.Index].Text = lieferterminMin.ToShortDateString();
            }
            }

            // The need always starts again from the order position's target quantity, so a value
            // left in MengeKummuliert by an earlier call is overwritten.
            bgPos.MengeKummuliert = fap.SollMenge;

            //evtl bereits entnommene Mengen abziehen
            WertEinheit entnommeneMenge = PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo.GetEntnommeneMenge(aktFertigungsauftrag, bgPos);
                
            // The subtraction is done only when ValidWertEinheiten accepts both values, so a null
            // or incompatible withdrawn quantity leaves the full target quantity.
            if (ValidWertEinheiten(entnommeneMenge, bgPos.MengeKummuliert))
            {
                bgPos.MengeKummuliert -= entnommeneMenge;
            }

            if (bgPos.Technologie != null && bgPos.Technologie.BasisArtikel != null)
            {
                Einheit ppsEinheit = bgPos.Technologie.BasisArtikel.PPSEinheit;
                decimal faktorVKZuPps = bgPos.Technologie.BasisArtikel.FaktorVkZuPPS;
                tlvi.SubItems[chLagerZeichnNr.Index].Text = bgPos.Technologie.BasisArtikel.Zeichnungsnummer;

                if (entnommeneMenge != null)
                {
                    // The withdrawn quantity is converted into the article's PPS unit only for
                    // display. The subtraction above has already used the unconverted value.
                    entnommeneMenge = WertEinheitinStandardPPSEinheit(ppsEinheit, faktorVKZuPps, entnommeneMenge);
                    tlvi.SubItems[chLagerEntnommen.Index].Text = Format.NKSMinAnzeigeWE(entnommeneMenge);
                }
                else
                {
                    tlvi.SubItems[chLagerEntnommen.Index].Text = Format.NKSMinAnzeigeWE(new WertEinheit(0.0M, ppsEinheit));
                }
            }
            else
            {
                tlvi.SubItems[chLagerEntnommen.Index].Text =  (entnommeneMenge != null) ? Format.NKSMinAnzeigeWE(entnommeneMenge) 
                                                                                        : Format.NKSMinAnzeigeWE(new WertEinheit(0.0M, bgPos.MengeKummuliert.AktEinheit));
            }

            // Withdrawing more than the target gives a negative need, which is clamped: a target
            // of 10 with 12 withdrawn leaves -2 and becomes 0. A need of 0 later takes the
            // "material withdrawn" colour branch instead of an availability check.
            if (bgPos.MengeKummuliert.Wert < 0)
            {
                bgPos.MengeKummuliert.Wert = 0.0M;
            }

            if (bgPos.Technologie != null && bgPos.Technologie.BasisArtikel != null)
            {
                Einheit ppsEinheit = bgPos.Technologie.BasisArtikel.PPSEinheit;
                decimal faktorVKZuPps = bgPos.Technologie.BasisArtikel.FaktorVkZuPPS;
                WertEinheit benoetigt = bgPos.MengeKummuliert;
                benoetigt = WertEinheitinStandardPPSEinheit(ppsEinheit, faktorVKZuPps, benoetigt);

                tlvi.SubItems[chLagerBenötigt.Index].Text = Format.NKSMinAnzeigeWE(benoetigt);
            }
            else
            {
                tlvi.SubItems[chLagerBenötigt.Index].Text = Format.NKSMinAnzeigeWE(bgPos.MengeKummuliert);
            }

            // Stock figures, planning and the FIFO percentage are computed only for stock-managed
            // articles. Other rows get dashes and a fixed 100 % in the else branch.
            if (bgPos.Technologie != null && bgPos.Technologie.BasisArtikel != null && bgPos.Technologie.BasisArtikel.Bestandführung)
            {
                LagerBereich lag = bgPos.GetLagerBereich();

                // The first lookup is limited to the position's own warehouse. The second passes
                // null for the warehouse and yields the total over all warehouses.
                LagerInfoMAC lagInfo = GetLagerInfo(bgPos.Technologie.BasisArtikel.DefaultVariante.ID, lag.Lager, ht_LagerInfo, false);
                LagerInfoMAC lagInfoGesamt = GetLagerInfo(bgPos.Technologie.BasisArtikel.DefaultVariante.ID, null, ht_LagerInfo, false);

                // Stock values arrive in the sales unit and are converted to the PPS unit before
                // display. This is why they are labelled with PPSEinheit.
                decimal bestand = bgPos.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lagInfo.Bestand);
                tlvi.SubItems[chLagerStandard.Index].Text = Format.NKSMinAnzeige(bestand) + " " + bgPos.Technologie.BasisArtikel.PPSEinheit.ToString();

                decimal bestandGesamt = bgPos.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lagInfoGesamt.Bestand);
                tlvi.SubItems[chLagerGesamt.Index].Text = Format.NKSMinAnzeige(bestandGesamt) + " " + bgPos.Technologie.BasisArtikel.PPSEinheit.ToString();

                decimal reserviert = bgPos.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lagInfo.Reserviert);
                tlvi.SubItems[chLagerReserviert.Index].Text = Format.NKSMinAnzeige(reserviert) + " " + bgPos.Technologie.BasisArtikel.PPSEinheit.ToString();

                decimal verfuegt = bgPos.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lagInfo.Verfügt);
                tlvi.SubItems[chLagerVerfügt.Index].Text = Format.NKSMinAnzeige(verfuegt) + " " + bgPos.Technologie.BasisArtikel.PPSEinheit.ToString();

                decimal bestellt = bgPos.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lagInfo.Bestellt);
                tlvi.SubItems[chLagerBestellt.Index].Text = Format.NKSMinAnzeige(bestellt) + " " + bgPos.Technologie.BasisArtikel.PPSEinheit.ToString();

                tlvi.SubItems[chLagerLagerBez.Index].Text = lag.FullName;
                
                // The need is converted into the PPS unit and then back to the sales unit, so that
                // it matches lagInfo.Bestand, which is held in sales units.
                decimal real = bgPos.Technologie.BasisArtikel.PpsEinheitZuVkEinheit(bgPos.MengeKummuliert.Convert(bgPos.Technologie.BasisArtikel.PPSEinheit).Wert);

                decimal pBestelltOderVerfuegt = 0;

                // Planning data is loaded only when something is still needed, a disposition date
                // exists to bound the query, and the converted need is positive.
                if (bgPos.MengeKummuliert.Wert > 0 && bestelltTerminMax != DateTime.MinValue && real > 0)
                {
                    // The query window runs from 14 days before the database server's current date
                    // up to the latest disposition date.
                    List<LagerModul.Lagerplanung> pList = LagerModul.Lagerplanung.LoadBestelltUndVerfügtNachLagerbereich(bgPos.Technologie.BasisArtikel.DefaultVariante.ID, lag.ID, Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().AddDays(-14), bestelltTerminMax, true);

                    // Committed quantities reduce and ordered quantities raise the net amount. For
                    // example, 30 ordered and 10 committed give +20, and other planning types are
                    // ignored.
                    foreach (LagerModul.Lagerplanung lp in pList)
                    {
                        if (lp.LagerplanungsTyp == LagerModul.LagerplanungsTyp.Verfügt)
                        {
                            pBestelltOderVerfuegt -= lp.Menge;
                        }
                        else if (lp.LagerplanungsTyp == LagerModul.LagerplanungsTyp.Bestellt)
                        {
                            pBestelltOderVerfuegt += lp.Menge;
                        }
                    }

                    // The tooltip text, or null when no entry qualified, is stored in the Tag of
                    // the percentage cell rather than shown.
                    tlvi.SubItems[chLagerVerfügbarProzent.Index].Tag = CreateToolTip(pList, bgPos.Technologie.BasisArtikel.VKEinheit);
                }

                decimal pBestand;
                // The FIFO calculation returns the share of the need covered by the warehouse
                // stock and, via pBestand, the amount of stock it used.
                decimal pProzent = BerechneMaterialverfügbarkeitFIFOprozent(bgPos.MatZuOrdnungID, aktFertigungsauftrag, bgPos.Technologie.BasisArtikel.DefaultVariante, real, lagInfo.Bestand, aktPPSEintrichtung.FifoStartDate, lag.Lager, out pBestand);
                // The used stock is deducted from lagInfo, so a later call that reads the same
                // LagerInfoMAC does not count that stock a second time.
                lagInfo.Bestand -= pBestand;

                decimal pGesamtProzent = pProzent;

                decimal pGesBestand;

                // Without a positive need or a non-zero net of orders and commitments, the total
                // percentage stays equal to the stock-only percentage.
                if (bgPos.MengeKummuliert.Wert > 0 && pBestelltOderVerfuegt != 0)
                {
                    pGesBestand = 0;
                    // The second calculation uses the hypothetical stock plus the net planned
                    // amount. Its consumption is deducted only from BestandHypothetisch, and the
                    // real stock is left unchanged.
                    pGesamtProzent = BerechneMaterialverfügbarkeitFIFOprozent(bgPos.MatZuOrdnungID, aktFertigungsauftrag, bgPos.Technologie.BasisArtikel.DefaultVariante, real, lagInfo.BestandHypothetisch + pBestelltOderVerfuegt, aktPPSEintrichtung.FifoStartDate, lag.Lager, out pGesBestand);
                    lagInfo.BestandHypothetisch -= pGesBestand;
                }

                if (bgPos.MengeKummuliert.Wert > 0)
                {
                    // A percentage of 100 or more gets image 2, anything below gets image 3.
                    tlvi.ImageIndex = (pProzent >= 100) ? 2 : 3;

                    // The shown percentage is clamped to 0 to 100: 130 shows as "100 %", -5 as "0
                    // %", and 42.6 shows rounded by "n0".
                    if (pProzent <= 100 && pProzent >= 0)
                    {
                        tlvi.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("{0} %", pProzent.ToString("n0"));
                    }
                    else if (pProzent > 100)
                    {
                        tlvi.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("100 %");
                    }
                    else if (pProzent < 0)
                    {
                        tlvi.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("0 %");
                    }


                    // Example: stock alone covers 60 % ("60 %") while the total with orders
                    // reaches 100, so the row is flagged. The reverse also flags it: the text
                    // shows "100 %" but the total falls below 99.99999.
                    if ((tlvi.SubItems[chLagerVerfügbarProzent.Index].Text != "100 %" && pGesamtProzent > 99.99999M)
                        || (tlvi.SubItems[chLagerVerfügbarProzent.Index].Text == "100 %" && pGesamtProzent < 99.99999M))
                    {
                        infoNoMaterial = true;
                    }
                }
                else
                {
                    // A need of 0 means everything has been withdrawn, so the row is coloured with
                    // the configured colour for withdrawn material and no availability is shown.
                    PPSTreeListViewUtils.SetTreeListViewItemColor(tlvi, aktPPSEintrichtung.FarbeEntnommenesMaterial);
                }
            }
            else
            {
                // Articles without stock management, or without technology or base article, count
                // as always available, with the full-availability icon and 100 %.
                tlvi.ImageIndex = 2;
                tlvi.SubItems[chLagerStandard.Index].Text = Sprachtools.Translate("-");
                tlvi.SubItems[chLagerGesamt.Index].Text = Sprachtools.Translate("-");
                tlvi.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("100 %");
            }

            //abschließende Einfärbungen
            if (bgPos.MengeKummuliert.Wert > 0)
            {
                // The final colour is applied only when something is still needed. Yellow for a
                // disagreement takes precedence over red for less than 100 %, and green covers the
                // rest.
                if (infoNoMaterial)
                {
                    tlvi.SubItems[chLagerVerfügbarProzent.Index].BackColor = System.Drawing.Color.Yellow;
                }
                else if (tlvi.SubItems[chLagerVerfügbarProzent.Index].Text != "100 %")
                {
                    tlvi.SubItems[chLagerVerfügbarProzent.Index].BackColor = System.Drawing.Color.Red;
                }
                else
                {
                    tlvi.SubItems[chLagerVerfügbarProzent.Index].BackColor = System.Drawing.Color.LightGreen;
                }
            }

            return true;
        }

        /// <summary>
        /// Erstellt einen String, der verfügte, bestellte Menge und Zeitpunkt enthält, um diesen als ToolTip zu benutzen
        /// </summary>
        private string CreateToolTip(List<LagerModul.Lagerplanung> lagerplanungen, string vkEinheit)
        {
            // Bestellt and Verfügt entries are collected in separate strings, so that all orders
            // are listed before all commitments whatever the order of the list.
            string ausgabeBestellung = "";
            string ausgabeVerfügung = "";
            string wortBestellung = Sprachtools.Translate(BelegeToolkit.BelegTypKurzzeichen(BelegTyp.Bestellung));
            string wortVerfügung = Sprachtools.Translate(BelegeToolkit.BelegTypKurzzeichen(BelegTyp.Auftrag));
            // Quantities use the configured minimum number of displayed decimals, for example
            // "n2".
            string formatString = "n" + ZephirEinrichtung.GetEinrichtung().MengenAnzeigeMinNKS;

            foreach (LagerModul.Lagerplanung lagerplanung in lagerplanungen)
            {
                if (lagerplanung.LagerplanungsTyp == LagerModul.LagerplanungsTyp.Bestellt)
                {
                    // Each line has date, quantity, unit and the document type's short code
                    // followed by the document number, and ends with CRLF.
                    ausgabeBestellung +=  lagerplanung.Termin.ToShortDateString() + ", " +
                                        lagerplanung.Menge.ToString(formatString) + " " +
                                        vkEinheit + ", " +
                                        wortBestellung + lagerplanung.Belegnummer + "\r\n";
                }
                else if (lagerplanung.LagerplanungsTyp == LagerModul.LagerplanungsTyp.Verfügt)
                {
                    ausgabeVerfügung += lagerplanung.Termin.ToShortDateString() + ", " +
                                        lagerplanung.Menge.ToString(formatString) + " " +
                                        vkEinheit + ", " +
                                        wortVerfügung + lagerplanung.Belegnummer + "\r\n";
                }
            }

            // When no entry is of either type, the result is null instead of an empty string, and
            // the row's Tag then holds null.
            if (ausgabeBestellung == "" && ausgabeVerfügung == "")
            {
                return null;
            }

            if (ausgabeBestellung != "")
            {
                ausgabeBestellung = Sprachtools.Translate("Bestellungen:\n") + ausgabeBestellung;
            }
            if (ausgabeVerfügung != "")
            {
                ausgabeVerfügung = Sprachtools.Translate("Aufträge:\n") + ausgabeVerfügung;
            }
            ausgabeBestellung += ausgabeVerfügung;
            // The last two characters are the trailing CRLF of the final line. Removing them keeps
            // the tooltip from ending with a blank line.
            if (ausgabeBestellung.Length > 2)
            {
                return ausgabeBestellung.Substring(0, ausgabeBestellung.Length - 2);
            }
            return ausgabeBestellung;
        }

        /// <summary>
        /// Finds the technology entry that an order position was created from. Material positions
        /// match a MaterialPosition by MatZuOrdnungID and TechPosID, and technology positions match
        /// a BaugruppenPosition by the variant ID of the position's article.
        /// </summary>
        public static MatZuordnungBase GetMatZuordnungsBase(FertigungsauftragPosition fap)
        {
            if (fap.TechPosition != null)
            {
                if (fap.Typ == PositionsTyp.Material && fap.TechPosition.MaterialCollection.Count > 0)
                {
                    foreach (MaterialPosition matPos in fap.TechPosition.MaterialCollection)
                    {
                        // Both IDs must match, because one material assignment ID alone could
                        // occur in several technology positions.
                        if (matPos.MatZuOrdnungID == fap.TechPosMatZuordnungID && matPos.TechPosID == fap.TechPosID)
                        {
                            return matPos;
                        }
                    }
                }
                else if (fap.Typ == PositionsTyp.Technologie && fap.TechPosition.BaugruppenCollection.Count > 0)
                {
                    foreach (BaugruppenPosition bgPos in fap.TechPosition.BaugruppenCollection)
                    {
                        // The first assembly with the article's variant ID is returned, so a
                        // second assembly with the same variant is never found.
                        if (bgPos.VariantenID == fap.WaWiArtikel.VariantenID)
                        {
                            return bgPos;
                        }
                    }
                }
            }
            // Reached when there is no technology position, when the type is neither material nor
            // technology, or when no entry matched. Callers must check for null.
            return null;
        }


        /// <summary>
        /// Sorts only the direct children of tlvi in ascending order with the order comparer. A
        /// null item is ignored.
        /// </summary>
        private void SortTreeListViewItems(TreeListViewItem tlvi)
		{
			if (tlvi == null)
			{
				return;
			}

			TreeListViewItemCollection tlvic = tlvi.Items;

			tlvic.Comparer = new FertigungsauftragListViewComparer();
			tlvic.Comparer.SortOrder = SortOrder.Ascending;
			tlvic.Sort(false);
		}

		/// <summary>
		/// Totals the quantities of the direct sub positions of fap. Direct articles each get their
		/// own entry in DirektArtikel. Other materials and assemblies are merged in hTable under
		/// their VariantenID.
		/// </summary>
		private void MaterialStückliste(Hashtable hTable, ArrayList DirektArtikel, FertigungsauftragPosition fap)
		{
			// The sub positions are sorted first, so new entries are created in comparer order.
			fap.UnterPositionen.Sort(new FertigungsauftragPositionComparer());

			foreach (FertigungsauftragPosition pos in fap.UnterPositionen)
			{
				if (pos.Typ == PositionsTyp.Material)
				{
					MatZuordnungBase matzzBase = GetMatZuordnungsBase(pos);

					if (matzzBase != null)
					{
						MaterialPosition matPos = matzzBase as MaterialPosition;

						WertEinheit varMenge, geplantFix, erwAusschuss, weFapSollMenge;

						// BerechneMaterialMengen returns the variable, fixed, expected scrap and
						// target quantities as four out values, which are then either stored or
						// added up.
						BerechneMaterialMengen(matzzBase, pos, out varMenge, out geplantFix, out erwAusschuss, out weFapSollMenge);

						string bez2 = "", zeichnNr = "";
						// Any exception while reading the description or drawing number is
						// swallowed, and both then stay empty strings.
						try
                        {
                            if (matPos.Artikel != null)
                            {
                                bez2 = matPos.Artikel.Beschreibung;
                                if (matPos.Artikel.BasisArtikel != null)
                                {
                                    zeichnNr = matPos.Artikel.BasisArtikel.Zeichnungsnummer;
                                }
                            }
                        }
                        catch
                        { }

						// Direct articles are never merged, so two positions with the same variant
						// give two entries.
						if (matPos != null && matPos.IsDirektArtikel)
						{
							//Direktartikel ist immer neue Zeile
							DirektArtikel.Add(new MengenStruct(pos.Typ, matPos.PrintNummer, matPos.PrintBezeichnung, bez2, varMenge, geplantFix, erwAusschuss, weFapSollMenge, zeichnNr));
						}
						else
						{
							// A repeated VariantenID takes the merge branch instead of adding a
							// second key, which Hashtable.Add would reject with an exception. The
							// description and drawing number are taken from the latest position.
							if (hTable.ContainsKey(matzzBase.VariantenID))
							{
								MengenStruct ms = (MengenStruct)hTable[matzzBase.VariantenID];
								ms.varMenge += varMenge;
								ms.geplantFix += geplantFix;
								ms.erwAusschuss += erwAusschuss;
								ms.weFapSollMenge += weFapSollMenge;
								ms.Bezeichnung2 = bez2;
								ms.ZeichnungsNr = zeichnNr;
							}
							else
							{
								MengenStruct ms = new MengenStruct(pos.Typ, matPos.PrintNummer, matPos.PrintBezeichnung, bez2, varMenge, geplantFix, erwAusschuss, weFapSollMenge, zeichnNr);
								hTable.Add(matzzBase.VariantenID, ms);
							}
						}
					}
				}
				else if (pos.Typ == PositionsTyp.Technologie)
				{
					// Assembly positions follow the same merge by VariantenID as materials but
					// take number and name from the assembly. There is no direct-article case.
					MatZuordnungBase matzzBase = GetMatZuordnungsBase(pos);
					
					if (matzzBase != null)
					{
						BaugruppenPosition bg = matzzBase as BaugruppenPosition;
						string bez2 = "", zeichnNr = "";
						// Any exception while reading through technology, base article or default
						// variant leaves both texts empty.
						try
						{
							zeichnNr = bg.Technologie.BasisArtikel.Zeichnungsnummer;
							bez2 = bg.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
						}
						catch
						{}
						
						WertEinheit varMenge, geplantFix, erwAusschuss, weFapSollMenge;

						BerechneMaterialMengen(matzzBase, pos, out varMenge, out geplantFix, out erwAusschuss, out weFapSollMenge);

						if (hTable.ContainsKey(matzzBase.VariantenID))
						{
							MengenStruct ms = (MengenStruct) hTable[matzzBase.VariantenID];
							ms.varMenge += varMenge;
							ms.geplantFix += geplantFix;
							ms.erwAusschuss += erwAusschuss;
							ms.weFapSollMenge += weFapSollMenge;
							ms.Bezeichnung2 = bez2;
							ms.ZeichnungsNr = zeichnNr;
						}
						else
						{
							MengenStruct ms = new MengenStruct(pos.Typ, bg.Nummer, bg.Bezeichnung, bez2, varMenge, geplantFix, erwAusschuss, weFapSollMenge, zeichnNr);
							hTable.Add(matzzBase.VariantenID, ms);
						}
					}	
				}
			}
			
		}
		
		/// <summary>
		/// Füllt das MaterialTreeListView
		/// </summary>
		private void MaterialinTreeListView(FertigungsauftragPosition Hauptfapos)
		{
			// mat holds the merged entries. Each entry of mattlv is searched for by Nummer, and
			// the index of the last match is kept in vorhanden.
			MaterialClassforTreeListView mat = new MaterialClassforTreeListView();
			for (int i = 0; i < mattlv.Count; i++)
			{
				bool istnichtenthalten = false;
				int vorhanden = 0;
				MaterialClassforTreeListView matorig = mattlv[i] as MaterialClassforTreeListView;
				if (matorig != null)
				{
					for (int j = 0; j < mat.Count; j++)
					{
						if (mat[j] != null)
						{
							MaterialClassforTreeListView matun = mat[j] as MaterialClassforTreeListView;
							if (matun.Nummer == matorig.Nummer)
							{
								istnichtenthalten = true;
								vorhanden = j;
							}
						}
					}
					// An entry whose number is not yet present is always added unchanged.
					if (istnichtenthalten == false)
					{
						mat.Add(matorig);
					}
					else
					{
						// A direct article with a known number is added only when its TechPosID is
						// not 0 and no entry with the same number, name and TechPosID exists. With
						// a TechPosID of 0 it is dropped.
						if (matorig.isDirektArtikel == true)
						{
							if (matorig.TechPosID != 0)
							{
								istnichtenthalten = false;
								for (int j = 0; j < mat.Count; j++)
								{
									MaterialClassforTreeListView matun = mat[j] as MaterialClassforTreeListView;
									if (matun.Nummer == matorig.Nummer && matun.Bezeichnung == matorig.Bezeichnung && matun.TechPosID == matorig.TechPosID)
									{
										istnichtenthalten = true;
										break;
									}
								}
								if (!istnichtenthalten)
								{
									mat.Add(matorig);
								}
							}
						}
						else
						{
							if (vorhanden <= mat.Count)
							{
								MaterialClassforTreeListView matun = mat[vorhanden] as MaterialClassforTreeListView;
								// A matching direct article that belongs to the same technology
								// position as mattlv keeps its own row. The new entry is added
								// beside it instead of being merged.
								if (matun.isDirektArtikel == true && matun.TechPosID == mattlv.TechPosID)
								{
									mat.Add(matorig);
								}
								else
								{
									// Each quantity is added only when both units have the same
									// category, after conversion to the existing entry's PPS unit.
									// A quantity in another category is not added.
									if (matun.MengeVar.AktEinheit.Kategorie == matorig.MengeVar.AktEinheit.Kategorie)
									{
										matun.MengeVar += matorig.MengeVar.GetConverted(matun.PPSEinheit);
									}
									if (matun.MengeFix.AktEinheit.Kategorie == matorig.MengeFix.AktEinheit.Kategorie)
									{
										matun.MengeFix += matorig.MengeFix.GetConverted(matun.PPSEinheit);
									}
									if (matun.Ausschuss.AktEinheit.Kategorie == matorig.Ausschuss.AktEinheit.Kategorie)
									{
										matun.Ausschuss += matorig.Ausschuss.GetConverted(matun.PPSEinheit);
									}
									if (matun.SollMenge.AktEinheit.Kategorie == matorig.SollMenge.AktEinheit.Kategorie)
									{
										matun.SollMenge += matorig.SollMenge.GetConverted(matun.PPSEinheit);
									}
									mat[vorhanden] = matun;
								}
							}
						}
					}
				}
			}
			// The view is emptied before it is rebuilt. A single root item is created, and every
			// merged entry becomes a child of it.
			tlvAnsicht.Empty();
			TreeListViewItem tlvi = new TreeListViewItem(new string[tlvAnsicht.Columns.Count]);
			for (int i = 0; i < mat.Count; i++)
			{
				if (mat[i] != null)
				{
					MaterialClassforTreeListView red = mat[i] as MaterialClassforTreeListView;
					TreeListViewItem tlvir = new TreeListViewItem(new string[tlvAnsicht.Columns.Count]);
					tlvir.SubItems[chBezeichnung.Index].Text = red.Bezeichnung;
					tlvir.SubItems[chNummer.Index].Text = red.Nummer;
					// Merged entries are shown in their PPS unit, while direct articles keep the
					// unit they were stored with.
					if (!red.isDirektArtikel)
					{
						tlvir.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(red.MengeVar.GetConverted(red.PPSEinheit));
						tlvir.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(red.MengeFix.GetConverted(red.PPSEinheit));
					}
					else
					{
						tlvir.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(red.MengeVar);
						tlvir.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(red.MengeFix);
					}
					tlvir.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeigeWE(red.Ausschuss);
					tlvir.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(red.SollMenge);
					tlvir.SubItems[chTyp.Index].Text = red.Typ;
					// Material rows get image 5. Every other type gets the technology image 4.
					if (red.Typ == PositionsTyp.Material.Bezeichnung)
					{
						tlvir.ImageIndex = 5;
					}
					else //Technologie
					{
						tlvir.ImageIndex = 4;
					}
					tlvi.Items.Add(tlvir);
				}
			}
			// The root row describes the main order position, and it is added to the view only
			// after all children are attached.
			tlvi.SubItems[chBezeichnung.Index].Text = Hauptfapos.Bezeichnung;
			tlvi.SubItems[chBezeichnung2.Index].Text = Hauptfapos.Bezeichnung2;
			tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
			tlvi.ImageIndex = 0;

			tlvAnsicht.Items.Add(tlvi);
		}

		/// <summary>
		/// Walks the sorted sub positions of fap and passes each material or assembly to the
		/// per-row stock calculation. Other positions recurse, with the same stock and disposition
		/// tables passed down through every level.
		/// </summary>
		private void MaterialLagerÜbersicht(FertigungsauftragPosition fap, Hashtable ht_LagerInfo, Hashtable ht_DispoDaten)
		{
			fap.UnterPositionen.Sort(new FertigungsauftragPositionComparer());

			foreach (FertigungsauftragPosition pos in fap.UnterPositionen)
			{
				if (pos.Typ == PositionsTyp.Material)
				{
					MatZuordnungBase matzzBase = GetMatZuordnungsBase(pos);
					
					// The cast gives null when no MaterialPosition was found, and null is passed
					// on unchecked.
					MaterialPosition matZuordnungsElement = matzzBase as MaterialPosition;

					MaterialBerechnungLagerÜbersicht(matZuordnungsElement, pos, ht_LagerInfo, ht_DispoDaten);
				}
				else if (pos.Typ == PositionsTyp.Technologie)
				{
					MatZuordnungBase matzzBase = GetMatZuordnungsBase(pos);

					// Technology positions are passed on only when their entry is an assembly.
					// Otherwise they are skipped and not recursed into.
					if (matzzBase is BaugruppenPosition)
					{
						BaugruppenPosition matZuordnungsElement = matzzBase as BaugruppenPosition;

						MaterialBerechnungLagerÜbersicht(matZuordnungsElement, pos, ht_LagerInfo, ht_DispoDaten);
					}
				}
				else
				{
					// Positions that are neither material nor technology are treated as groups,
					// and their own sub positions are processed recursively.
					MaterialLagerÜbersicht(pos, ht_LagerInfo, ht_DispoDaten);
				}
			}

		}
	}
}
