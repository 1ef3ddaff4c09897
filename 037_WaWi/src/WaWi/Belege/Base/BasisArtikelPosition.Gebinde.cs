/*
 * Keeps one article position of a document in step with its database row and with related
 * positions. It writes the stock-booked flag and the position numbering, links the position to a
 * predecessor, raw-material or container-carrier position, and looks up predecessor details, the
 * called-off quantity and the owning document. The largest part spreads the single objects of an
 * article position over the single objects of a container position by the capacity of a container
 * definition, using the stored container-object assignments.
 * PrüfeGebindeObjektVerteilungZusammenfassungMöglich is the shared merge step; it changes
 * quantities and saves objects and assignments itself, so its callers read both its return value
 * and the changed quantity of the object they passed in. StücklisteKopieren duplicates a bill of
 * materials with its positions and objects inside one transaction on dbConn, and
 * Sync_mit_BelegController reloads the position and drops its caches.
 */
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WaWi.Stückliste;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;
using Gebindeverwaltung = WaWi.Artikel.Gebindeverwaltung;

namespace WaWi.Belege.Base
{
    public partial class BasisArtikelPosition : IArtikelPosition, ILagerplanung
    {
        /// <summary>
        /// Sets the field first and then writes only the bLagerBebucht column of this position's
        /// row. The document is marked modified only when UpdateValues returns a positive count, so
        /// a call that reports nothing updated leaves the document's modified state alone.
        /// </summary>
        private void SetLagerBebucht_(bool Lagerbebucht)
        {
            lagerbebucht = Lagerbebucht;
            var paramList = new[] { new Parameter("bLagerBebucht", lagerbebucht) };

            if (dbConn.UpdateValues("bestellungartikelpositionen",
                $"BestellungartikelpositionenID={ID}", paramList) > 0)
                beleg.SetModifiedExt();
            
        }

        /// <summary>
        /// Convenience overload that always asks for the document modification mark, the same as
        /// calling SetPosition(true).
        /// </summary>
        public void SetPosition()
        {
            SetPosition(true);
        }

        /// <summary>
        /// Writes the sort position and the displayed position number of this row. With false the
        /// row is still written, but the document is not marked modified.
        /// </summary>
        public void SetPosition(bool BelegversionErhöhen)
        {
            var paramList = new[]
            {
                new Parameter("BelegPosition", belegPosition),
                new Parameter("aBelegPositionsNummer", belegPositionsNummer)
            };

            // The update always runs; SetModifiedExt needs both a positive result and
            // BelegversionErhöhen.
            if (dbConn.UpdateValues("bestellungartikelpositionen",
                $"BestellungartikelpositionenID={ID}", (paramList)) > 0 && BelegversionErhöhen)
                    beleg.SetModifiedExt();
        }

        /// <summary>
        /// Changes only the in-memory link and writes nothing. Null clears vorgängerPositionID but
        /// leaves vorgängerBelegID at its old value. Every path returns true.
        /// </summary>
        internal bool SetVorgängerPosition(BasisArtikelPosition APos)
        {
            if (APos == null)
            {
                vorgängerPositionID = 0;
            }
            else
            {
                vorgängerPositionID = APos.id;
                vorgängerBelegID = APos.Beleg.ID;
            }
            return true;
        }

        /// <summary>
        /// Turns this position into a raw-material surcharge row hanging off the given position.
        /// The same ID becomes both the predecessor and the follow-processing parent, the unit is
        /// cleared, and ekf is rebuilt from the current quantity.
        /// </summary>
        internal void SetzeParameterFürRohstoffPosition(int VorgängerPositionID)
        {
            vorgängerPositionID = VorgängerPositionID;
            folgeverarbeitungsParentID = VorgängerPositionID;
            folgeverarbeitungsTyp = FolgeverarbeitungsTyp.Rohstoffaufpreis;
            WaWiEinheit = WaWiEinheit.LeereEinheit;
            UpdateEkfFürRohstoffPosition();
        }

        /// <summary>
        /// Does nothing unless the carrier is a BasisArtikelPosition whose position type is
        /// Gebindeartikel and whose follow-processing type is Gebindeträger. Only then is the link
        /// set and a distribution proposal built.
        /// </summary>
        public void SetzeParameterFürGebindePosition(IArtikelPosition GebindeträgerPosition, Gebindeverwaltung.Gebindedefinition gebdef)
        {
            if (GebindeträgerPosition is not BasisArtikelPosition)
                return;
            var gebindetArtikelPosition = (BasisArtikelPosition)GebindeträgerPosition;
            if (gebindetArtikelPosition.Positionstyp != PositionsTyp.Gebindeartikel ||
                gebindetArtikelPosition.FolgeverarbeitungsTyp != FolgeverarbeitungsTyp.Gebindeträger)
                return;
            VerknuepfteBasisArtikelPosition = gebindetArtikelPosition;
            // This position is passed as the article side and the carrier as the container side,
            // which is the argument order the guard in SetzeGebindeObjektVerteilungVorschlag
            // checks.
            SetzeGebindeObjektVerteilungVorschlag(this, GebindeträgerPosition, gebdef); // Gebindeobjektverteilung aufbauen
        }

        /// <summary>
        /// Erstellt bzw. verteilt die Objektzuordnung zwischen 2 Belegpositionen für Gebindeverwaltung in Form eines Vorschlags.
        /// </summary>
        public static void SetzeGebindeObjektVerteilungVorschlag(IArtikelPosition artikelposition, IArtikelPosition gebindeposition, Gebindeverwaltung.Gebindedefinition gebdef)
        {
            // Goes on only when both arguments are BasisArtikelPosition, the first is not a
            // container position and the second is one. The work runs in phases: adjust existing
            // assignments, merge leftovers into containers with free capacity, split oversize
            // objects, fill waiting containers and add new ones, then create new article/container
            // pairs. posMenge is the article quantity still without a container, and the method
            // returns as soon as it reaches zero.
            if (artikelposition == null ||
                gebindeposition == null ||
                gebindeposition is not BasisArtikelPosition || artikelposition is not BasisArtikelPosition ||
                artikelposition.PositionsTyp == PositionsTyp.Gebindeartikel ||
                gebindeposition.PositionsTyp != PositionsTyp.Gebindeartikel)
                return;

            if (gebdef == null)
                return;
            // From here on, each early return taken because posMenge reached zero first sets the
            // container position's quantity to its number of container objects. New container
            // objects are always created with quantity 1.
            decimal gebindekapazität = gebdef.Kapazität;
            decimal posMenge = artikelposition.Menge;
            // With no positive article quantity there is nothing to distribute, and only the
            // container quantity is brought in line with the object count.
            if (posMenge <= 0)
            {
                gebindeposition.Menge = gebindeposition.EinzelObjekte.Count;
                return;
            }

            // wartendeGebindeObjekte holds container objects that still have free capacity,
            // durchgeführtZugeordnet holds article objects already covered by a stored assignment,
            // and verbliebeneArtikelObjekte holds article objects still to be distributed.
            var wartendeGebindeObjekte = new List<IPositionsEinzelObjekt>();
            var durchgeführtZugeordnet = new List<IPositionsEinzelObjekt>();
            var verbliebeneArtikelObjekte = new List<IPositionsEinzelObjekt>();
            // Bestehende Zuordnung zunächst prüfen:
            var artikelObjektAktuell = new List<IPositionsEinzelObjekt>();
            // The loops below walk this snapshot, which is taken before any splitting, rather than
            // the position's own collection.
            foreach (IPositionsEinzelObjekt artObjekt in artikelposition.EinzelObjekte)
            {
                artikelObjektAktuell.Add(artObjekt);
            }

            if (gebindeposition.EinzelObjekte.Count > 0)
            {
                // Gebindeobjekte in Position prüfen:
                foreach (IPositionsEinzelObjekt gebObj in gebindeposition.EinzelObjekte)
                {
                    // Free capacity of a container object is the definition's capacity minus the
                    // quantity already booked on it across its stored assignments.
                    decimal belegteMenge = Gebindeverwaltung.GebindeBestellungArtikelObjektZuordnung.GetGebindeObjektBelegteMenge(gebObj.BestellungArtikelObjektID);
                    decimal restkapazität = gebindekapazität - belegteMenge;
                    var zuordnungenGebObj = Gebindeverwaltung.GebindeBestellungArtikelObjektZuordnung
                            .GetZugeordneteArtikelZuordnungen(gebObj.BestellungArtikelObjektID);
                    foreach (var zuordnung in zuordnungenGebObj)
                    {
                        // Verfügbare Menge im Artikelobjekt prüfen und Restkapazität belegen, falls möglich:
                        foreach (IPositionsEinzelObjekt artObjZuPrüfen in artikelObjektAktuell)
                        {
                            bool gefunden = false;
                            // Each stored assignment is matched to an article object by
                            // BestellungArtikelObjektID. A difference between object and
                            // assignment is pushed into the assignment, and it can also be
                            // negative. Example: capacity 10 and booked 6 leave a rest of 4; an
                            // object of 9 assigned 6 gives +3, so the assignment becomes 9 and the
                            // rest 1. An object of 4 assigned 6 gives −2, so the assignment
                            // becomes 4 and the rest 6.
                            if (artObjZuPrüfen.BestellungArtikelObjektID == zuordnung.BestellungArtikelObjektID)
                            {
                                if (artObjZuPrüfen.Menge != zuordnung.Menge)
                                {
                                    decimal objMengeIstGrößerZuordnung = artObjZuPrüfen.Menge - zuordnung.Menge;
                                    if (objMengeIstGrößerZuordnung <= restkapazität)
                                    {
                                        zuordnung.Menge += objMengeIstGrößerZuordnung;
                                        restkapazität -= objMengeIstGrößerZuordnung;
                                        zuordnung.Save();
                                    }
                                    else
                                    {
                                        // The increase is larger than the free capacity, so the
                                        // assignment is filled to capacity and the rest drops to
                                        // zero. The excess moves into a new article object cloned
                                        // from this one, and the original shrinks by that excess.
                                        // Example: rest 1 and difference 3 give assignment 6→7, a
                                        // clone of 2 and the original 9→7, which matches the
                                        // assignment again.
                                        zuordnung.Menge += restkapazität;
                                        objMengeIstGrößerZuordnung -= restkapazität;
                                        restkapazität -= restkapazität;
                                        zuordnung.Save();
                                        PositionsEinzelObjekt objZuBearbeiten = (PositionsEinzelObjekt)artObjZuPrüfen;
                                        PositionsEinzelObjekt objMitRestmenge = new PositionsEinzelObjekt((BasisArtikelPosition)artikelposition,
                                            objZuBearbeiten);
                                        objMitRestmenge.Menge = objMengeIstGrößerZuordnung;
                                        artObjZuPrüfen.Menge -= objMengeIstGrößerZuordnung;
                                        artObjZuPrüfen.Save();
                                        objMitRestmenge.EtikettenProCharge = 0;
                                        artikelposition.EinzelObjekte.Save();
                                    }
                                }

                                // The object counts as handled whether or not its quantity
                                // changed, so the later phases do not distribute it again.
                                durchgeführtZugeordnet.Add(artObjZuPrüfen);
                                gefunden = true;
                            }

                            if (gefunden)
                            {
                                // The assignment's quantity, after any adjustment above, is
                                // deducted from the outstanding amount. The break ends the search
                                // because one assignment maps to one article object.
                                posMenge -= zuordnung.Menge;
                                break;
                            }
                        }
                    }
                    // A container that still has capacity after its existing assignments stays
                    // available for the merge and fill phases.
                    if (restkapazität > 0)
                        wartendeGebindeObjekte.Add(gebObj);
                }

                // Collects the position's article objects that no stored assignment matched,
                // compared by BestellungArtikelObjektID.
                foreach (IPositionsEinzelObjekt defObj in artikelposition.EinzelObjekte)
                {
                    bool doppeltVorhanden = false;
                    foreach (IPositionsEinzelObjekt verVor in durchgeführtZugeordnet) // doppelt vorhanden
                    {
                        if (verVor.BestellungArtikelObjektID == defObj.BestellungArtikelObjektID)
                        {
                            doppeltVorhanden = true;
                            break;
                        }
                    }
                    if (!doppeltVorhanden)
                    {
                        verbliebeneArtikelObjekte.Add(defObj);
                    }
                }
            }
            else
            {
                // Without any container objects, every article object is still to be distributed.
                foreach (IPositionsEinzelObjekt verbObj in artikelposition.EinzelObjekte)
                {
                    verbliebeneArtikelObjekte.Add(verbObj);
                }
            }

            if (posMenge <= 0)
            {
                gebindeposition.Menge = gebindeposition.EinzelObjekte.Count;
                return;
            }

            List<IPositionsEinzelObjekt> handledAbfOjekte;
            List<IPositionsEinzelObjekt> erledigteGebindeObjekte;

            // handledAbfOjekte gathers leftover objects that are finished. erledigteGebindeObjekte
            // gathers containers found full; they are removed only after the inner foreach,
            // because a List cannot change while it is being enumerated.
            handledAbfOjekte = new List<IPositionsEinzelObjekt>();
            erledigteGebindeObjekte = new List<IPositionsEinzelObjekt>();
            // Doppelte ArtikelObjekte prüfen und durch Zusammenfassung in unzugeordneten Gebindeobjekten managen:
            foreach (IPositionsEinzelObjekt verbObjekt in verbliebeneArtikelObjekte)
            {
                foreach (var wObj in wartendeGebindeObjekte)
                {
                    // An object already finished against an earlier container is skipped for the
                    // containers that follow.
                    if (!handledAbfOjekte.Contains(verbObjekt))
                    {
                        // The quantity is saved before the merge so that posMenge moves by what
                        // the merge used. A full merge deducts the whole saved amount, and a
                        // partial one deducts new minus old. Example: an object of 8 and free
                        // capacity 5 give false, the object keeps 3, and posMenge changes by 3−8 =
                        // −5.
                        decimal verbObjMenge = verbObjekt.Menge; // Rest Menge soll in Artikelobjekt bleiben
                        bool doppelteZusammengefasst = PrüfeGebindeObjektVerteilungZusammenfassungMöglich(artikelposition, verbObjekt, wObj);
                        decimal belegteMenge = Gebindeverwaltung.GebindeBestellungArtikelObjektZuordnung.GetGebindeObjektBelegteMenge(wObj.BestellungArtikelObjektID);

                        // Capacity is checked after the merge, so a container that this merge just
                        // filled leaves the waiting list.
                        if ((gebindekapazität - belegteMenge) <= 0) // ggf gebinde schind fertig mit füllung, keine restkapazität, aber noch in der Liste
                            erledigteGebindeObjekte.Add(wObj);
                        if (verbObjekt.Menge <= 0 || doppelteZusammengefasst)
                        {
                            handledAbfOjekte.Add(verbObjekt);
                        }
                        posMenge += (doppelteZusammengefasst) ? -verbObjMenge : verbObjekt.Menge - verbObjMenge;
                    }
                }

                // Erledigte ggf erkannte Gebinde raus nehmen:
                foreach (var erldObj in erledigteGebindeObjekte)
                {
                    wartendeGebindeObjekte.Remove(erldObj); // fertig gefüllt
                }

                erledigteGebindeObjekte.Clear();
            }

            // Finished objects are removed only after the loop over verbliebeneArtikelObjekte,
            // because that list is being enumerated.
            foreach (var artObj in handledAbfOjekte)
            {
                verbliebeneArtikelObjekte.Remove(artObj);
            }

            handledAbfOjekte.Clear();

            if (posMenge <= 0)
            {
                gebindeposition.Menge = gebindeposition.EinzelObjekte.Count;
                return;
            }
            // Den restlichen Mengenanteil (nach Verschiebung in Gebindeobjekte) umverteilen
            // Zuerst in die noch vorhandenen noch unausgebuchten Gebinde noch was unterbringen
            // (Die noch nicht bis zur Kapazität befüllt wurden und noch in der Liste sind):
            foreach (IPositionsEinzelObjekt verbObjekt in verbliebeneArtikelObjekte)
            {
                // An object larger than one capacity is split into capacity-sized article objects,
                // each with its own new container object of quantity 1 and an assignment, and the
                // original keeps the rest. Example: capacity 10 and an object of 27 give two pairs
                // of 10, the original is set to 7, and posMenge drops by 20.
                if (verbObjekt.Menge > gebindekapazität) // Objekt zur weiteren Beabeitung vormerken:
                {
                    // Es handelt sich offensichtlich um ein einzelnes ArtikelObjekt, welches größer als die Kapazität ist
                    // und somit auf mehrere Gebindeobjekte verteilt werden muss:
                    PositionsEinzelObjekt gebindeArtikelObjekt = (PositionsEinzelObjekt)verbObjekt;
                    BasisArtikelPosition artikelPos = (BasisArtikelPosition)artikelposition;
                    decimal gesamtArtObjMenge = verbObjekt.Menge;
                    decimal restmenge = gesamtArtObjMenge;
                    while (restmenge > gebindekapazität)
                    {
                        var artObj = new PositionsEinzelObjekt(artikelPos, gebindeArtikelObjekt);
                        artObj.Menge = gebindekapazität;
                        artObj.EtikettenProCharge = 0;

                        var gebiObj = new PositionsEinzelObjekt((BasisArtikelPosition)gebindeposition);
                        gebiObj.Menge = 1;
                        gebiObj.EtikettenProCharge = 0;

                        // The assignment is built only after both collections are saved, and it
                        // reads the BestellungArtikelObjektID of both new objects.
                        artikelposition.EinzelObjekte.Save();
                        gebindeposition.EinzelObjekte.Save();

                        Gebindeverwaltung.GebindeBestellungArtikelObjektZuordnung zuordnung = new ();
                        zuordnung.BestellungGebindeObjektID = gebiObj.BestellungArtikelObjektID;
                        zuordnung.BestellungArtikelObjektID = artObj.BestellungArtikelObjektID;
                        zuordnung.Menge = artObj.Menge;
                        zuordnung.Save();
                        restmenge -= gebindekapazität;
                        posMenge -= gebindekapazität;
                        if (restmenge <= gebindekapazität)
                            verbObjekt.Menge = restmenge;
                    }
                }
            }
            // Each pass tries only the first waiting container, because the inner foreach always
            // breaks after one item. When the object is not finished, a new empty container object
            // is appended and the pass repeats. A full first container is removed and gets no
            // merge, so that pass also ends with a new container being added.
            foreach (IPositionsEinzelObjekt verbObjekt in verbliebeneArtikelObjekte)
            {
                bool beendet = false;
                while (!beendet)
                {
                    foreach (var wObj in wartendeGebindeObjekte)
                    {
                        decimal verbObjMenge = verbObjekt.Menge; // Rest Menge soll als noch zuordenbare Menge erhalten bleiben
                        bool doppelteZusammengefasst = PrüfeGebindeObjektVerteilungZusammenfassungMöglich(artikelposition, verbObjekt, wObj);
                        decimal belegteMenge = Gebindeverwaltung.GebindeBestellungArtikelObjektZuordnung.GetGebindeObjektBelegteMenge(wObj.BestellungArtikelObjektID);
                        // The removal is followed by a break in the same iteration, so the
                        // enumerator never advances over the changed list.
                        if ((gebindekapazität - belegteMenge) <= 0) // ggf gebinde schind fertig mit füllung, keine restkapazität, aber in der Liste
                            wartendeGebindeObjekte.Remove(wObj);

                        if (verbObjekt.Menge <= 0 || doppelteZusammengefasst)
                        {
                            handledAbfOjekte.Add(verbObjekt);
                            beendet = true;
                        }

                        posMenge += (doppelteZusammengefasst) ? -verbObjMenge : verbObjekt.Menge - verbObjMenge;
                        break;
                    }

                    if (!beendet)
                    {
                        // The new container object has quantity 1 and no assignment yet; later
                        // passes can select it from the waiting list.
                        var godiObj = new PositionsEinzelObjekt((BasisArtikelPosition)gebindeposition);
                        godiObj.Menge = 1;
                        godiObj.EtikettenProCharge = 0;
                        gebindeposition.EinzelObjekte.Save();

                        wartendeGebindeObjekte.Add(godiObj);
                    }
                }
            }

            // Jetzt die an anderer Stelle verarbeiteten Einzelobjekte löschen:
            foreach (var artObj in handledAbfOjekte)
            {
                verbliebeneArtikelObjekte.Remove(artObj);
            }

            handledAbfOjekte.Clear();

            if (posMenge <= 0)
            {
                gebindeposition.Menge = gebindeposition.EinzelObjekte.Count;
                return;
            }
            // Den restlichen Mengenanteil (nach Verschiebung in Gebindeobjekte) umverteilen:
            // Zuerst in die noch vorhandenen nicht gelöschten Gebinde noch was unterbringen
            // (Die noch nicht bis zur Kapazität befüllt wurden und noch in der Liste sind):
            if (posMenge > 0 && artikelposition.Artikel.NummernverwaltungInLager == false)
            {
                // Fills the free capacity of each waiting container with a new article object of
                // min(free capacity, outstanding quantity) and merges it into that container.
                // Example: free 4 and outstanding 6 give an object of 4 and leave 2 outstanding.
                foreach (IPositionsEinzelObjekt wObj in wartendeGebindeObjekte)
                {
                    decimal belegteMenge = Gebindeverwaltung.GebindeBestellungArtikelObjektZuordnung.GetGebindeObjektBelegteMenge(wObj.BestellungArtikelObjektID);
                    decimal restmenge = gebindekapazität - belegteMenge;
                    if (restmenge <= 0)
                        continue;
                    if (posMenge <= 0)
                        break; // Schleife beenden
                    IPositionsEinzelObjekt newArtObj = null;
                    // Both branches cover free capacity equal to the outstanding quantity; the
                    // first one takes it.
                    if (posMenge > 0 && restmenge >= posMenge)
                    {
                        newArtObj = new PositionsEinzelObjekt((BasisArtikelPosition)artikelposition);
                        newArtObj.Menge = posMenge;
                        newArtObj.EtikettenProCharge = 0;
                    }
                    else if (posMenge > 0 && restmenge <= posMenge)
                    {
                        newArtObj = new PositionsEinzelObjekt((BasisArtikelPosition)artikelposition);
                        newArtObj.Menge = restmenge;
                        newArtObj.EtikettenProCharge = 0;
                    }

                    artikelposition.EinzelObjekte.Save();
                    // The same saved-quantity pattern as in the earlier phases lets posMenge fall
                    // by exactly what the merge took.
                    decimal restmenge02 = newArtObj.Menge;
                    bool doppelteZusammengefasst = PrüfeGebindeObjektVerteilungZusammenfassungMöglich(artikelposition, newArtObj, wObj);
                    posMenge += (doppelteZusammengefasst) ? -restmenge02 : newArtObj.Menge - restmenge02;
                    // An object whose whole quantity the merge absorbed is deleted, and the
                    // collection is saved again.
                    if (newArtObj.Menge <= 0)
                    { // vor Zusammenfassung nicht löschen, falls es wiederverwendet werden muss!
                        newArtObj.Delete();
                        artikelposition.EinzelObjekte.Save();
                    }
                }
            }

            // Auch wenn kein weiterer freier Platz mehr in noch vorhandener Gebindeobjketliste da sein sollte, 
            // müssen neue gesplittete ständig erzeugt werden.            
            if (posMenge <= 0)
            {
                gebindeposition.Menge = gebindeposition.EinzelObjekte.Count;
                return;
            }

            // ggf Gebindeobjekte neu anlegen bei rest menge und zuordnen:
            if (posMenge > 0 && artikelposition.Artikel.NummernverwaltungInLager == false)
            {
                // Creates new article/container pairs for whatever remains. Example: capacity 10
                // with 25 outstanding gives pairs of 10 and 10 from the for loop and then 5 from
                // the else branch, ending at zero.
                while (posMenge > 0)
                {
                    if (posMenge > gebindekapazität)
                    {
                        // Each pass deducts one capacity and stops when at most one capacity
                        // remains; the next while pass handles that rest in the else branch.
                        // Exactly 20 gives one pair in the loop and a second pair of 10 in the
                        // else branch.
                        for (; posMenge > gebindekapazität; posMenge -= gebindekapazität)
                        {
                            var artObj = new PositionsEinzelObjekt((BasisArtikelPosition)artikelposition);
                            artObj.Menge = gebindekapazität;
                            artObj.EtikettenProCharge = 0;

                            var gebiObj = new PositionsEinzelObjekt((BasisArtikelPosition)gebindeposition) { Menge = 1 };
                            gebiObj.EtikettenProCharge = 0;

                            artikelposition.EinzelObjekte.Save();
                            gebindeposition.EinzelObjekte.Save();

                            new Gebindeverwaltung.GebindeBestellungArtikelObjektZuordnung()
                            {
                                BestellungGebindeObjektID = gebiObj.BestellungArtikelObjektID,
                                BestellungArtikelObjektID = artObj.BestellungArtikelObjektID,
                                Menge = artObj.Menge
                            }.Save();
                        }
                    }
                    else
                    {
                        var artObj = new PositionsEinzelObjekt((BasisArtikelPosition)artikelposition);
                        artObj.Menge = posMenge;
                        artObj.EtikettenProCharge = 0;

                        var gebiObj = new PositionsEinzelObjekt((BasisArtikelPosition)gebindeposition) { Menge = 1 };
                        gebiObj.EtikettenProCharge = 0;

                        artikelposition.EinzelObjekte.Save();
                        gebindeposition.EinzelObjekte.Save();

                        new Gebindeverwaltung.GebindeBestellungArtikelObjektZuordnung()
                        {
                            BestellungGebindeObjektID = gebiObj.BestellungArtikelObjektID,
                            BestellungArtikelObjektID = artObj.BestellungArtikelObjektID,
                            Menge = artObj.Menge
                        }.Save();

                        // Sets the outstanding amount to zero, which ends the while loop.
                        posMenge -= posMenge;
                    }
                }
            }
        }

        /// <summary>
        /// Moves as much of artikelobjekt into gebindeobjekt as the container's free capacity
        /// allows and returns true only when the whole object was taken. The capacity comes from
        /// the first definition found for the position's article and the container object's
        /// article. It returns false without changes on null input, when no definition exists or
        /// when no capacity is free.
        /// </summary>
        public static bool PrüfeGebindeObjektVerteilungZusammenfassungMöglich(IArtikelPosition artikelposition, IPositionsEinzelObjekt artikelobjekt, IPositionsEinzelObjekt gebindeobjekt)
        {
            if (artikelposition == null || artikelobjekt == null || gebindeobjekt == null)
                return false;
            var gebdefs = Gebindeverwaltung.Gebindedefinition.GetGebindeDefinitionenArtikelGebindeArtikel(
                artikelposition.ArtikelID, gebindeobjekt.Artikel.ID);
            if (gebdefs.Count == 0)
                return false;
            var gebdef = gebdefs[0];

            decimal belegteMenge = Gebindeverwaltung.GebindeBestellungArtikelObjektZuordnung.GetGebindeObjektBelegteMenge(gebindeobjekt.BestellungArtikelObjektID);
            decimal restkapazität = gebdef.Kapazität - belegteMenge;
            if (restkapazität <= 0)
                return false;

            bool artObjErledigt = true;
            // For each existing assignment of the container, looks for the assigned article object
            // that also matches artikelobjekt's identification data. The first match decides the
            // result.
            foreach (Gebindeverwaltung.GebindeBestellungArtikelObjektZuordnung zuordnung in Gebindeverwaltung.GebindeBestellungArtikelObjektZuordnung
                     .GetZugeordneteArtikelZuordnungen(gebindeobjekt.BestellungArtikelObjektID))
            {
                foreach (IPositionsEinzelObjekt artObj in artikelposition.EinzelObjekte)
                {
                    if (artObj.BestellungArtikelObjektID == zuordnung.BestellungArtikelObjektID && artObj.EntsprichtIdentifikationsdaten(artikelobjekt))
                    {
                        // A full merge adds the object's quantity to the matched object and its
                        // assignment and then deletes artikelobjekt. Example: matched 5, object 3
                        // and free 4 give matched 8, assignment +3 and true.
                        if (artikelobjekt.Menge <= restkapazität) // ggf alles
                        {
                            artObj.Menge += artikelobjekt.Menge;
                            zuordnung.Menge += artikelobjekt.Menge;
                            zuordnung.Save();
                            artikelobjekt.Menge = 0;
                            artikelobjekt.Delete();
                            artikelposition.EinzelObjekte.Save();
                            artObjErledigt = true;
                        }
                        else // vorerst nur einen Teil:
                        {
                            // A partial merge moves only the free capacity. Example: free 4 and
                            // object 7 give matched +4, assignment +4 and object 3, and false
                            // tells the caller to keep working with the object.
                            artikelobjekt.Menge -= restkapazität;
                            zuordnung.Menge += restkapazität;
                            zuordnung.Save();
                            artObj.Menge += restkapazität;
                            artikelposition.EinzelObjekte.Save();
                            artObjErledigt = false;
                        }

                        return artObjErledigt; // sonst resourcen fehler..!
                    }
                }
            }

            // Rest in eine noch nicht in die Zuordnungsliste befindliche Zuordnung schreiben:
            if (artikelobjekt.Menge <= restkapazität)
            {
                // gebindeobjektzuordnung schreiben:
                Gebindeverwaltung.GebindeBestellungArtikelObjektZuordnung gobj = new ();
                // With no matching object and a quantity that fits, artikelobjekt itself is
                // assigned to the container with its full quantity and stays in the position.
                gobj.BestellungGebindeObjektID = gebindeobjekt.BestellungArtikelObjektID;
                gobj.BestellungArtikelObjektID = artikelobjekt.BestellungArtikelObjektID;
                gobj.Menge = artikelobjekt.Menge;
                gobj.Save();
                return true;
            }
            else
            {
                // Otherwise a clone that carries exactly the free capacity is saved and assigned,
                // and the original keeps the rest. Example: free 4 and object 7 give a clone of 4
                // in the container and an original of 3, and false is returned.
                var artpos = (BasisArtikelPosition)artikelposition;
                var outgoingObj = (PositionsEinzelObjekt)artikelobjekt;
                var artobj = new PositionsEinzelObjekt(artpos, outgoingObj);
                artobj.Menge = restkapazität;
                artobj.EtikettenProCharge = 0;
                artobj.Save();

                // gebindeobjektzuordnung schreiben:
                Gebindeverwaltung.GebindeBestellungArtikelObjektZuordnung gobj = new ();
                gobj.BestellungGebindeObjektID = gebindeobjekt.BestellungArtikelObjektID;
                gobj.BestellungArtikelObjektID  = artobj.BestellungArtikelObjektID;

                artikelobjekt.Menge -= restkapazität;

                gobj.Menge += restkapazität;
                gobj.Save();

                artikelposition.EinzelObjekte.Save();
                return false;
            }
        }

        // bezüglich der Stückliste wird zuerst einmal eine neue Stückliste auf Basis der alten eröffnet. Danach werden
        // Positionen und Objekte kopiert.
        private WaWi.Stückliste.Stückliste StücklisteKopieren(WaWi.Stückliste.Stückliste Stklst)
        {
            // saved becomes true only after Commit. Any exception before that leads to Rollback in
            // finally, while the return inside try passes through finally without a rollback.
            var saved = false;
            try
            {
                dbConn.BeginTransaction();

                // Duplizieren returns the ID of the copy. The copy is loaded and put into edit
                // mode before its number-management flags are copied.
                var newId = WaWi.Stückliste.Stückliste.Duplizieren(user, Stklst.ID, 0, Stklst.SL_Nummer, true, true);
                var newStklst = new WaWi.Stückliste.Stückliste(user.Datenbankverbindung, newId);
                newStklst.QueryEditmode();
                newStklst.HatSeriennummernführung = Stklst.HatSeriennummernführung;
                newStklst.HatChargennummernführung = Stklst.HatChargennummernführung;

                // Old and new positions are paired by order. The enumerator is advanced before the
                // null check, so skipping a position without objects keeps both sides aligned.
                var enumerator = newStklst.GetEnumerator();
                var standardlager = LagerEinrichtung.GetEinrichtung().Standardlager;

                foreach (StücklistenPosition oldPos in Stklst)
                {
                    enumerator.MoveNext();

                    if (oldPos.Objekte == null)
                        continue;

                    // Da das SetSourceTable()-Prozedere beim Laden der Stückliste bezüglich der HatSeriennummern... ignoriert wird,... 
                    // ...wird hier Objektmenge gesetzt.,...
                    var newPos = (StücklistenPosition)enumerator.Current;
                    // The article is loaded only for a valid ArtikelID and is null otherwise.
                    var artikel = newPos != null && newPos.ArtikelID.IsValidID() ? WaWi.Artikel.Artikelstamm.Artikel.Load(newPos.ArtikelID) : null;
                    // The new position gets a fresh object collection. Each old object is
                    // recreated in it under the standard stock, and its fields are copied, which
                    // includes overwriting LagerplatzID with the old value.
                    newPos!.Objekte = new SingleObjects(newStklst.ID, newPos.ID, artikel, newPos.Menge);

                    foreach (SingleObject oldObj in oldPos.Objekte)
                    {
                        var newObj = newPos.Objekte.New(standardlager.ID);
                        newObj.Charge = oldObj.Charge;
                        newObj.EtikettenProCharge = oldObj.EtikettenProCharge;
                        newObj.Serial = oldObj.Serial;
                        newObj.Version = oldObj.Version;
                        newObj.Zeichnungsnummer = oldObj.Zeichnungsnummer;
                        newObj.LagerplatzID = oldObj.LagerplatzID;
                        newObj.Bemerkungen = oldObj.Bemerkungen;
                        newObj.Bezeichnung = oldObj.Bezeichnung;
                        newObj.Menge = oldObj.Menge;
                        newObj.EKP = oldObj.EKP;
                        newObj.Lieferant = oldObj.Lieferant;
                        newObj.Hersteller = oldObj.Hersteller;
                        newObj.EinkaufsDatum = oldObj.EinkaufsDatum;
                        newObj.VerfallsDatum = oldObj.VerfallsDatum;
                        newObj.HerstellungsDatum = oldObj.HerstellungsDatum;
                    }
                }

                // Save and LeaveEditmode run before Commit, inside the transaction opened above.
                newStklst.Save();
                newStklst.LeaveEditmode();

                dbConn.Commit();

                saved = true;

                return newStklst;
            }
            finally
            {
                if (!saved)
                    dbConn.Rollback();
            }
        }

        /// <summary>
        /// Reloads the position from the reader and clears the stock plans and the position cache,
        /// so data cached before the reload is not reused.
        /// </summary>
        public void Sync_mit_BelegController(IDataReaderEx RD)
        {
            Load(RD);
            lagerPlanungen.Clear();
            positionsCache = false;
            list_PositionsCache.Clear();
        }

        /// <summary>
        /// Rebuilds ekf from the current quantity with factor 1 and the empty unit;
        /// SetzeParameterFürRohstoffPosition calls it after setting up a raw-material row.
        /// </summary>
        internal void UpdateEkfFürRohstoffPosition()
        {
            ekf = EinkaufsFaktor.GetEinkaufsFaktor(menge, 1, EinheitenTabelle.LeereEinheit.ID, false);
        }

        /// <summary>
        /// Returns five strings, all empty when there is no predecessor or no matching row: [0]
        /// document type, number and creation date, [1] position number, [2] quantity with unit,
        /// [3] first description, [4] document ID.
        /// </summary>
        public string[] VorgängerBelegPosInfo()
        {
            var returnString = new string[5];
            returnString[0] = returnString[1] = returnString[2] = returnString[3] = returnString[4] = string.Empty;

            if (vorgängerPositionID > 0)
            {
                // ELT picks the unit symbol, the name or the plural name by eEinheitModus, and
                // IFNULL falls back to the symbol when ELT gives NULL, for example for a mode
                // outside 1 to 3.
                var query = "SELECT p.fpMenge,IFNULL(ELT(p.eEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS aEinheit,b.Belegnummer,b.Belegtyp,b.dateErstellung,aBelegpositionsNummer,p.aBez1,p.BestellungID AS BelegID FROM einkaufbeleg b "
                     + "JOIN bestellungartikelpositionen p ON b.BelegID=p.BestellungID AND p.BestellungartikelpositionenID=" + vorgängerPositionID
                     + " JOIN einkauffaktor ekf ON ekf.EkFaktorID=p.EkFaktorID JOIN ppseinheit eh ON eh.EinheitID=ekf.EkEinheitID";

                using DataReaderEx RD = dbConn.getResultReaderEx(query);
                if (RD.Read())
                {
                    returnString[0] = Sprachtools.TranslateVar(BelegTypenEnum.GetByID(RD.GetInt32("Belegtyp")).Bezeichnung) + " " + RD.GetInt64("belegnummer")
                              + " " + Sprachtools.Translate("vom") + " " + RD.GetDateTime("dateErstellung").ToShortDateString();
                    returnString[1] = RD.GetNullsafeString("aBelegpositionsnummer");
                    // The quantity uses the configured number of decimal places for quantities.
                    // The unit text goes through ZJson with the current user's ISO 639-2/B
                    // language code.
                    returnString[2] = RD.GetNullsafeDecimal("fpMenge").ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS) + " "
                                      + new ZJson(User.Current.ISO639_2B, RD.GetNullsafeString("aEinheit")).GetString();
                    returnString[3] = RD.GetNullsafeString("aBez1");

                    returnString[4] = RD.GetNullsafeString("BelegID");
                }
            }

            return returnString;
        }

        /// <summary>
        /// Passes the document type and three conditions: storage is required or the position is
        /// fully called off; the quantity equals the invoiced quantity; and, only when storage is
        /// required, the position is fully called off.
        /// </summary>
        public bool Vorgangabgeschlossen()
        {
            return Belege.VorgangIsAbgeschlossen(beleg.BelegTyp, EinlagerungErzeugen || Menge - AbgerufeneMenge == 0, Menge == InRechnung, EinlagerungErzeugen ? Menge - AbgerufeneMenge == 0 : true);
        }

        /// <summary>
        /// BelegPosition von dem die Menge abgezogen wird
        /// </summary>
        internal static decimal AbrufmengeErmitteln(DB_Connection DBConn, IArtikelPosition Pos, IArtikelPosition VorgängerPos, BelegTyp VorgängerBelegTyp)
        {
            // For a predecessor that is not an invoice or cash sale, sums the quantity of the
            // predecessor's other successor positions, leaving out this position and rows whose
            // follow-processing parent is the predecessor. Example: other successors of 30 and 20
            // give 50. It returns 0 without a predecessor, for invoice or cash-sale predecessors,
            // or when the query returns no value.
            if (VorgängerPos != null)
                if (VorgängerBelegTyp != BelegTyp.Rechnung && VorgängerBelegTyp != BelegTyp.Barverkauf)
                {
                    var mengeSQL = DBConn.getScalar(
                        $"SELECT SUM(fpMenge) FROM bestellungartikelpositionen WHERE VorgaengerartikelpositionenID={VorgängerPos.ID}" +
                        $" AND BestellungartikelpositionenID<>{Pos.ID} AND IFNULL(FolgeVerarbeitungsParentID,0)<>{VorgängerPos.ID} GROUP BY VorgaengerartikelpositionenID");
                    if (mengeSQL != null)
                        return Convert.ToDecimal(mengeSQL);
                }

            return 0;
        }

        /// <summary>
        /// Looks up the owning document ID over the current user's connection and returns 0 when
        /// the query returns no value.
        /// </summary>
        public static int GetBelegID(int BasisArtikelPositionID)
        {
            object sqlresult = User.Current.Datenbankverbindung.getScalar($"SELECT BestellungID FROM bestellungartikelpositionen WHERE BestellungartikelpositionenID={BasisArtikelPositionID}");
            if (sqlresult != null)
            {
                return Convert.ToInt32(sqlresult);
            }
            return 0;
        }
    }
}
