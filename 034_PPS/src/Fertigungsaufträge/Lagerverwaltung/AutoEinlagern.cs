/*
 * Books the still-missing quantity of a production order's main positions into stock, with
 * technology positions excluded. Einlagern computes each position's remaining quantity. Items
 * needing serial, batch or drawing numbers go through a number-assignment dialog, and one entry is
 * booked per returned number. All other items are booked in full at the position's storage place.
 * EinlagerungNotwendig uses the same remaining-quantity rule to tell whether any booking is still
 * pending.
 */
using System;
using WindowsControlLibrary.LaufendeNummern;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using DatabaseLibrary.Base;

using WaWi.Artikel.Artikelstamm;

using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
    public class AutoEinlagern
    {        
        /// <summary>
        /// The form owns the modal dialog. Booked articles are collected without duplicates before
        /// availability is refreshed.
        /// </summary>
        public static void Einlagern(Fertigungsauftrag aktAuftrag, Form form)
        {
            ArrayList excFEPTypfilter = new ArrayList();
            excFEPTypfilter.Add(WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie);

            List<WaWi.Artikel.Artikelstamm.Artikel> ArtikelList = new List<WaWi.Artikel.Artikelstamm.Artikel>();
            ArrayList allePositionen = aktAuftrag.GetAllePositionen(excFEPTypfilter);
            foreach (FertigungsauftragPosition fap in allePositionen)
            {
                // Sets the order ID on each position before any booking call uses it.
                fap.AuftragID = aktAuftrag.ID;
                WertEinheit einlagerMenge = fap.SollMenge;

                if (aktAuftrag.Mehrmenge.Wert > 0)
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Auftrag besitzt eine produzierte Mehrmenge. Diese wird mit eingelagert!"));
                    einlagerMenge += aktAuftrag.Mehrmenge;
                }

                // The remaining quantity is target plus surplus minus what is already stored, e.g.
                // 10 + 2 - 5 = 7. Zero or less means nothing is left, so the position is skipped.
                einlagerMenge -= fap.Eingelagert;
                if (einlagerMenge.Wert <= 0)
                    continue;

                if (fap.IstHauptPosition)
                {                    
                    bool hauptPosition = true;
                    if ((fap.IstSeriennummerpflichtig && fap.SeriennrMenge != null && (fap.SeriennrMenge.Wert > 0)) || fap.IstChargennummerpflichtig || fap.IstZeichnungsnummerpflichtig)
                    {
                        // Pre-fills the dialog with the remaining quantity.
                        fap.EinlagerVorschlag = einlagerMenge;
                        using (NummernvergabeDialog dialog = new NummernvergabeDialog(fap))
                        {
                            // Cancelling the dialog books nothing for this position.
                            if (dialog.ShowDialog(form) == DialogResult.OK)
                            {
                                foreach (NummernvergabeMenge nr in dialog.Nummernliste)
                                {
                                    // Each returned entry is booked in the position's target unit.
                                    // Only the first booking is flagged as the main position.
                                    WertEinheit einlagerMengeNr = new WertEinheit(nr.Menge, fap.SollMenge.AktEinheit);

                                    fap.ProduktEinlagern(einlagerMengeNr, nr.Serial, nr.Charge, nr.Zeichnungsnummer, nr.Version, hauptPosition, false);
                                    hauptPosition = false;

                                    if (!ArtikelList.Contains(fap.WaWiArtikel))
                                    {
                                        ArtikelList.Add(fap.WaWiArtikel);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            fap.Einlagern(einlagerMenge, fap.Lagerplatz, false);
                            if (!ArtikelList.Contains(fap.WaWiArtikel))
                            {
                                ArtikelList.Add(fap.WaWiArtikel);
                            }
                        }
                        catch (ZephirIllegalOperationException ex)
                        {
                            // A refused booking is only reported, so the loop goes on with the
                            // next position.
                            ZephirEvents.Notification(ex.Message);
                        }
                    }                    
                }
            }

            foreach (WaWi.Artikel.Artikelstamm.Artikel art in ArtikelList)
            {
                WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.UpdateBelegeLieferbarkeit();
            } 
        }

        public static bool EinlagerungNotwendig(Fertigungsauftrag aktAuftrag)
        {
            ArrayList excFEPTypfilter = new ArrayList();
            excFEPTypfilter.Add(WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie);

            ArrayList allePositionen = aktAuftrag.GetAllePositionen(excFEPTypfilter);
            foreach (FertigungsauftragPosition fap in allePositionen)
            {
                // Returns true as soon as one main position has a positive remainder. Non-main
                // positions never count.
                if (fap.IstHauptPosition && (fap.SollMenge + aktAuftrag.Mehrmenge - fap.Eingelagert).Wert > 0)                
                {
                    return true;
                }
            }

            return false;
        }
    }
}
