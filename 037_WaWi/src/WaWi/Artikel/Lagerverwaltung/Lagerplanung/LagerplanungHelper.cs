/*
 * Creates or updates the stock planning that belongs to one document position inside a list the
 * caller owns. Lagerplanen derives the planning type from the document type when none is given,
 * looks for an existing planning that matches the storage place and type, and otherwise creates a
 * new one or, when undoing, picks a fallback. It then changes the quantity for planning or
 * undoing, fills in the document data while the quantity is not zero, and saves. A planning that
 * never received a database ID is taken out of the list again, so the list holds only stored
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Lagerverwaltung.Lagerplanung
{
    /// <summary>
    /// Ermöglicht es für eine Bewegung / Positionsmenge eine Lagerplanung anzulegen
    /// </summary>
    public static class LagerplanungHelper
    {
        /// <summary>
        /// The new planning goes into the caller's list before it is saved; Lagerplanen removes it
        /// again if saving leaves its ID at 0.
        /// </summary>
        public static Lagerplanung CreateLagerplanung(LagerplanungsTyp Typ, List<Lagerplanung> Lagerplanungen)
        {
            Lagerplanung lp = new Lagerplanung(Typ);
            Lagerplanungen.Add(lp);
            return lp;
        }

        /// <summary>
        /// Option.Planen adds quantity or creates a planning, and every other option is treated as
        /// undoing. Reservieren chooses between Reserviert and Verfügt for sales documents.
        /// </summary>
        public static void Lagerplanen(List<Lagerplanung> Lagerplanungen, LagerplanungsTyp Planungstyp, decimal Menge, DateTime Datum, IBeleg Beleg, int PosID, ArtikelObjekt ArtikelObjekt, LagerPlatz Lagerplatz, Option Option, bool Reservieren)
        {
            if (Planungstyp == LagerplanungsTyp.None)
            {
                // The first matching test decides, so the two return checks come before the
                // general purchase and sales checks; a document matching none of them stays None.
                if (BelegTypen.IsRetourebelegEK(Beleg.BelegTyp))
                {
                    Planungstyp = LagerplanungsTyp.Rückgabe;
                }
                else if (BelegTypen.IsRetourebelegVK(Beleg.BelegTyp))
                {
                    Planungstyp = LagerplanungsTyp.Rücknahme;
                }
                else if (BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp))
                {
                    Planungstyp = LagerplanungsTyp.Bestellt;
                }
                else if (BelegTypen.IsVerkaufbeleg(Beleg.BelegTyp))
                {
                    Planungstyp = Reservieren ? LagerplanungsTyp.Reserviert : LagerplanungsTyp.Verfügt;
                }
                else
                {
                    Planungstyp = LagerplanungsTyp.None;
                }
            }

            #region Bestehende Planung holen

            Lagerplanung lp = null;
            LagerPlatz lagerplatzVl = default(LagerPlatz);
            bool lagerplatzIgnorieren;
            bool geprueft = false;

            // For stock-managed articles only plannings on the given storage place are considered;
            // otherwise the place is ignored and any planning in the list can match.
            if (ArtikelObjekt.Artikel.BasisArtikel.Bestandführung)
            {
                lagerplatzVl = Lagerplatz;
                lagerplatzIgnorieren = false;
                geprueft = true;
            }
            else
            {
                lagerplatzVl = null;
                lagerplatzIgnorieren = true;
            }

            // Verfügt or Reserviert reuses the first planning of type Verfügt, Reserviert or
            // Bestellt, and other types reuse one of the same type or its Negate counterpart. For
            // example, Bestellt matches an existing Verfügt entry.
            foreach (Lagerplanung tmplp in Lagerplanungen)
            {
                if (tmplp.LagerPlatz == lagerplatzVl || lagerplatzIgnorieren == true)
                {
                    if (Planungstyp == LagerplanungsTyp.Verfügt || Planungstyp == LagerplanungsTyp.Reserviert)
                    {
                        if (tmplp.LagerplanungsTyp != LagerplanungsTyp.Verfügt)
                        {
                            if (tmplp.LagerplanungsTyp != LagerplanungsTyp.Reserviert)
                            {
                                if (tmplp.LagerplanungsTyp != LagerplanungsTyp.Bestellt)
                                {
                                    continue;
                                }
                            }
                        }
                        lp = tmplp;
                        break;
                    }
                    else
                    {
                        if (tmplp.LagerplanungsTyp == Planungstyp || tmplp.LagerplanungsTyp == Planungstyp.Negate())
                        {
                            // der eigene Typ ist einmalig, Mehrfacheintrag nur für den invers Typ zugelassen
                            lp = tmplp;
                            break;
                        }
                    }
                }
            }
            #endregion
            if (lp == null)
            {
                if (Option == Option.Planen)
                {
                    // Verfügt with Reservieren set creates a Reserviert planning; a Reserviert
                    // request passes the type unchanged.
                    if (Planungstyp == LagerplanungsTyp.Verfügt)
                    {
                        lp = CreateLagerplanung(Reservieren ? LagerplanungsTyp.Reserviert : LagerplanungsTyp.Verfügt, Lagerplanungen);
                    }
                    else
                    {
                        lp = CreateLagerplanung(Planungstyp, Lagerplanungen);
                    }
                }
                else
                {
                    // Ist wohl eine Rückgängig-Selektion!
                    List<Lagerplanung> myLagerplanungen = Lagerplanungen;
                    // When undoing without a match, an article without stock management and
                    // without a place falls back to the first planning. Otherwise only a planning
                    // whose quantity equals Menge exactly is used, for example 5 against 5.
                    if (myLagerplanungen.Count > 0)
                    {
                        if (Lagerplatz == null && geprueft == false)
                        {
                            // Kein Lagerplatz -> Artikel im Projekt (Nur eine Planung für alle!)
                            lp = myLagerplanungen[0];
                        }
                        else
                        {
                            // Lagerplatz
                            // nach der identischen Menge Ausschau halten
                            foreach (Lagerplanung tmplp in myLagerplanungen)
                            {
                                if (Menge == tmplp.Menge)
                                {
                                    lp = tmplp;
                                    break;
                                }
                            }
                        }
                    }

                    // beim Rückgängig machen wird keine Planung mehr gefunden, weil diese vorher bereits entfernt worden sind
                    if (lp == null)
                    {
                        // Leaves without saving or touching the list when an undo finds nothing to
                        // reduce.
                        return;
                    }
                }
            }
            else
            {
                if (lagerplatzIgnorieren == true && lp.LagerPlatz != null)
                {
                    // wenn Artikel im Projekt, dann bleibt Lagerstelle leer
                    lagerplatzVl = null;
                }

                // A reused planning takes the requested type, so a matched opposite entry, for
                // example Bestellt found for Verfügt, switches to the new type.
                lp.LagerplanungsTyp = Planungstyp;
            }

            // For these two document types planning sets the quantity absolutely while undo
            // subtracts: from 10, planning 4 gives 4 and undoing 4 gives 6.
            if (Beleg.BelegTyp == BelegTyp.Produktion || Beleg.BelegTyp == BelegTyp.Bestellung_Storno)
            {
                // bei Produktion schaut man immer nach Planungen für den Artkikel (Plus)
                if (Option == Option.Rückgängig)
                {
                    lp.Menge -= Menge;
                }
                else
                {
                    lp.Menge = Menge;
                }
            }
            else
            {
                // Both signs change the quantity by its magnitude: from 10, planning -3 gives 13
                // and undoing -3 gives 7, the same as with +3.
                if (Menge < decimal.Zero)
                {
                    if (Option == Option.Rückgängig)
                    {
                        lp.Menge = lp.Menge + Menge;
                    }
                    else
                    {
                        lp.Menge = lp.Menge - Menge;
                    }
                }
                else
                {
                    if (Option == Option.Rückgängig)
                    {
                        lp.Menge -= Menge;
                    }
                    else
                    {
                        lp.Menge += Menge;
                    }
                }
            }

            // Document data, place and date are filled in only while the quantity is not zero; a
            // planning with quantity zero is saved without them.
            if (lp.Menge != decimal.Zero)
            {
                lp.Geschäftspartner = Beleg.Geschäftspartner == null ? "" : Beleg.Geschäftspartner.Firmenname;
                lp.Belegnummer = Beleg.VolleNummer;
                lp.Erstellt = Beleg.Erstellt.Date;
                // Without a place, the target storage of the position whose ID equals PosID is
                // used; if no position matches, the place stays null.
                if (lagerplatzVl == null)
                {
                    foreach (Belege.Interfaces.IArtikelPosition iap in Beleg.ArtikelPositionen)
                    {
                        if (iap.ID == PosID)
                        {
                            lagerplatzVl = iap.ZielLager;
                            break;
                        }
                    }
                }
                lp.LagerPlatz = lagerplatzVl;

                // When undoing, the planning keeps its existing document and position IDs.
                if (Option != Option.Rückgängig)
                {
                    lp.WaWiBelegID = Beleg.ID;
                    lp.WaWiBelegPosID = PosID;
                }
                lp.Artikel = ArtikelObjekt.Artikel;
                // bei einer Variablen-Stücklistenposition gibt es eine Planungsreferenz
                lp.StklstPosID = ArtikelObjekt.LagerplanungsObjekt is WaWi.Stückliste.StücklistenPosition ? (ArtikelObjekt.LagerplanungsObjekt as WaWi.Stückliste.StücklistenPosition).ID : 0;
                if (Option == Option.Planen)
                {
                    // A date equal to DateTime's default value is replaced by the database
                    // server's current date.
                    lp.Termin = Datum == null || Datum == default(DateTime) ? User.Current.Datenbankverbindung.GetDate() : Datum;
                }
            }

            // Save errors are not passed on. If an ID was assigned anyway, the planning is
            // reloaded by that ID, and the reloaded object replaces the local variable but not the
            // instance already held in the list.
            try
            {
                lp.Save();
            }
            catch
            {
                if (lp.ID != 0)
                {
                    // Nach der Fehlermeldung ist die Speicherung doch erfolgt - daten nochmal laden
                    lp = new Lagerplanung(lp.ID);
                }
            }
            // This also covers a save that failed before an ID was assigned.
            if (lp.ID == 0)
            {
                // stand nie in der DB
                Lagerplanungen.Remove(lp);
            }
        }
    }
}
