/*
 * Static helpers for article positions in business documents. They compute how much of a position
 * the stock planning allows to deliver, walk predecessor links to the governing position, and zero
 * or remove stock-planning entries. They also read an order quantity converted by a
 * purchase-to-sales factor, and split a customer position text into VDA fields. GetMaxLieferMenge
 * expands a position into its base articles, asks Lagerplanung for each one's available stock, and
 * reduces those figures to one deliverable amount. Lagerplanung_Nullen sets matching planning
 * entries to zero, including those of follow-up positions, and Null_Lagerplanungen_Löschen deletes
 * entries whose quantity is zero.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WaWi.Belege.Base;

public partial class BasisArtikelPosition : IArtikelPosition, IPosition, IDatabaseRow, ILagerplanung, IDisposable
{
    /// <summary>
    /// Without a stock record or with stock keeping off, no check is made: Indirekt yields 0 and
    /// the other types yield the full position quantity. Otherwise every base article that keeps
    /// stock gets an available amount, and these amounts are reduced to one result. Stücklisten
    /// take the tightest component, serial or batch positions handled at sale take a capped sum,
    /// and any other position takes the first article's amount.
    /// </summary>
    public static decimal GetMaxLieferMenge(LieferbarkeitsTyp Typ, bool WarnungenAnzeigen, bool NegativZulässigeAlsLieferbarAnzeigen, IArtikelPosition? ArtikelPosition, bool Bestandsführung, IDatensatz? LagerführungsDatensatz)
    {
        // Start value for the result; for a Stückliste each component can only lower it.
        decimal mindestmenge = ArtikelPosition.Menge;
        IDatensatz? lager = LagerführungsDatensatz;
        if (lager == null || !Bestandsführung)
        {
            if (Typ == LieferbarkeitsTyp.Indirekt)
            {
                return 0m;
            }
            return ArtikelPosition.Menge;
        }
        decimal maxMenge2 = 0m;
        Dictionary<ArtikelObjekt, decimal> MaxMengenDictionary = new Dictionary<ArtikelObjekt, decimal>();
        bool SerienChargenPositionsMenge = false;
        decimal serialsVerfügbareMenge = 0m;
        // The position quantity is passed along, and each returned object's Menge is the component
        // quantity the whole position needs, which the Stückliste scaling below relies on.
        var BasisArtikelIDs = Belege.BasisPositionsArtikelIDListe(ArtikelPosition, lager, ArtikelPosition.Menge, true);
        foreach (ArtikelObjekt artikelObjekt in BasisArtikelIDs)
        {
            if (!artikelObjekt.BasisArtikel.Bestandführung)
            {
                continue;
            }
            // Only the first object per article and storage place enters the dictionary; later
            // objects with the same pair still add to the serial and batch sum.
            bool keyExist = false;
            foreach (ArtikelObjekt key in MaxMengenDictionary.Keys)
            {
                if (key.ArtikelID == artikelObjekt.ArtikelID && key.LagerPlatz == artikelObjekt.LagerPlatz)
                {
                    keyExist = true;
                }
            }
            if (artikelObjekt.BasisArtikel.NegativbestandZulassen && NegativZulässigeAlsLieferbarAnzeigen)
            {
                // Negative stock allowed and shown as deliverable: the needed quantity itself is
                // used, so this article never limits the result.
                maxMenge2 = ((ArtikelPosition.PositionsTyp != PositionsTyp.Stückliste) ? ArtikelPosition.Menge : artikelObjekt.Menge);
            }
            else
            {
                bool zugängeEinbeziehen = true;
                if (Typ == LieferbarkeitsTyp.Indirekt)
                {
                    // Indirect deliverability counts only what planning adds on top of today's
                    // stock, e.g. stock 10 and 14 available on the due date give 4.
                    maxMenge2 = Lagerplanung.VerfügbarerLagerbestandAnDatum(artikelObjekt.ArtikelID, artikelObjekt.LagerPlatz, (ArtikelPosition.FälligkeitsDatum != null) ? ArtikelPosition.FälligkeitsDatum.Date : DateTime.Now, 0, zugängeEinbeziehen, ArtikelPosition.Lagerplanungen) - Lagerplanung.Bestand(artikelObjekt.ArtikelID, artikelObjekt.LagerPlatz);
                }
                else
                {
                    if (Typ == LieferbarkeitsTyp.Direkt)
                    {
                        maxMenge2 = Lagerplanung.VerfügbarerLagerbestandAnDatum(artikelObjekt.ArtikelID, artikelObjekt.LagerPlatz, (ArtikelPosition.FälligkeitsDatum != null) ? ArtikelPosition.FälligkeitsDatum.Date : DateTime.Now, 0, zugängeEinbeziehen, ArtikelPosition.Lagerplanungen);
                    }
                    else
                    {
                        maxMenge2 = Lagerplanung.VerfügbarerLagerbestandAnDatum(artikelObjekt.ArtikelID, artikelObjekt.LagerPlatz, (ArtikelPosition.FälligkeitsDatum != null) ? ArtikelPosition.FälligkeitsDatum.Date : DateTime.Now, 0, zugängeEinbeziehen, ArtikelPosition.Lagerplanungen);
                    }
                }
                // Planning works in base units; without the sales unit selected, the amount is
                // converted into the position's unit and rounded to the configured decimals, e.g.
                // 24 base units with factor 12 give 2.
                if (!ArtikelPosition.bVerkaufseinheitAusgewählt)
                {
                    ZephirEinrichtung einrichtung = ZephirEinrichtung.GetEinrichtung();
                    maxMenge2 = Math.Round(maxMenge2 / ArtikelPosition.EinheitUmrechnungsFaktorZurBerechnung, einrichtung.MengenAngabenMaxNKS);
                }
            }
            if ((ArtikelPosition.ChargenBehandlung == ChargenBehandlung.Ja && (ArtikelPosition.ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf || ArtikelPosition.ChargenNrVerw == ChargenNrVerw.Verkauf)) || (ArtikelPosition.SerialBehandlung == SerialBehandlung.Ja && (ArtikelPosition.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf || ArtikelPosition.SerienNrVerw == SerienNrVerw.Verkauf)))
            {
                SerienChargenPositionsMenge = true;
                // Serial and batch positions with number handling at sale add each component's
                // quantity, capped by the absolute availability. The total starts at zero, and the
                // final result is capped at the position quantity.
                serialsVerfügbareMenge += Math.Min(artikelObjekt.Menge, Math.Abs(maxMenge2));
            }
            if (!keyExist && !keyExist)
            {
                MaxMengenDictionary.Add(artikelObjekt, maxMenge2);
            }
        }
        foreach (ArtikelObjekt artikelObjekt2 in MaxMengenDictionary.Keys)
        {
            maxMenge2 = MaxMengenDictionary[artikelObjekt2];
            // Warns when the amount is below the still open quantity (Menge minus
            // AbgerufeneMenge); for a Stückliste a negative amount raises no warning.
            if (WarnungenAnzeigen && (ArtikelPosition.PositionsTyp != PositionsTyp.Stückliste || !(maxMenge2 < 0m)) && maxMenge2 < ArtikelPosition.Menge - ArtikelPosition.AbgerufeneMenge)
            {
                var artikel = artikelObjekt2.Artikel;
                // The wording depends on whether the article warns about negative stock.
                if (artikel.BasisArtikel.Negativbestandwarnung)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Achtung: Der Lagerbestand des Artikels '{0}' ({1}) wird negativ", artikel.Bezeichnung, artikel.Artikelnummer));
                }
                else
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Der Artikel '{0}' ({1}) hat ungenügenden Lagerbestand", artikel.Bezeichnung, artikel.Artikelnummer));
                }
            }
            if (ArtikelPosition.PositionsTyp == PositionsTyp.Stückliste)
            {
                // Components with zero quantity are skipped, which also avoids dividing by zero.
                if (artikelObjekt2.Menge > 0m)
                {
                    // Scales the component's availability to whole position units, e.g. 7
                    // available, 4 needed for 2 units: 7 / 4 * 2 = 3.5, truncated to 3.
                    decimal maxMenge = Math.Truncate(maxMenge2 / artikelObjekt2.Menge * ArtikelPosition.Menge);
                    if (maxMenge < mindestmenge)
                    {
                        mindestmenge = maxMenge;
                    }
                }
            }
            else if (ArtikelPosition.ChargenBehandlung != ChargenBehandlung.Ja || (ArtikelPosition.ChargenNrVerw != ChargenNrVerw.LagerPlusVerkauf && ArtikelPosition.ChargenNrVerw != ChargenNrVerw.Verkauf))
            {
                // Non-Stückliste positions without batch handling at sale are decided by the first
                // dictionary entry alone: the method returns at once with the smaller of quantity
                // and availability, clamped at zero.
                if (ArtikelPosition.SerialBehandlung != SerialBehandlung.Ja && ArtikelPosition.ChargenBehandlung != ChargenBehandlung.Ja && ArtikelPosition.ZeichnungsnummerBehandlung != ZeichnungsnummerBehandlung.Ja)
                {
                    mindestmenge = Math.Min(ArtikelPosition.Menge, maxMenge2);
                }
                else
                {
                    // With serial, batch or drawing number handling, the available amount also
                    // replaces the start value, capped at the position quantity.
                    mindestmenge = Math.Min(ArtikelPosition.Menge, maxMenge2);
                }
                return (mindestmenge < 0m) ? 0m : mindestmenge;
            }
        }
        // Reached for a Stückliste, for serial or batch positions handled at sale, or when no
        // article kept stock; the first two cases clamp the start value at zero.
        if (!SerienChargenPositionsMenge)
        {
            if (!(mindestmenge < 0m))
            {
                return mindestmenge;
            }
            return 0m;
        }
        return Math.Min(ArtikelPosition.Menge, serialsVerfügbareMenge);
    }

    /// <summary>
    /// Checks the given position first, then follows VorgängerPosition until one belongs to a main
    /// document or a return order. Positions without a document are passed over, and null is
    /// returned when the chain ends or the input is null.
    /// </summary>
    public static IArtikelPosition? GetReferenzArtikelPosition(IArtikelPosition? ArtikelPosition)
    {
        IArtikelPosition artikelPosition = ArtikelPosition;
        while (artikelPosition != null)
        {
            if (artikelPosition.Beleg != null)
            {
                BelegTyp belegTyp = artikelPosition.Beleg.BelegTyp;
                if (BelegTypen.IsHauptbeleg(belegTyp) || BelegTypen.IstRetoureauftrag(belegTyp))
                {
                    return artikelPosition;
                }
            }
            artikelPosition = artikelPosition.VorgängerPosition;
        }
        return null;
    }

    /// <summary>
    /// Acts only for reserving order confirmations, return orders, Renteneffektivbeleg, Gutschrift,
    /// Kreditkauf and Retourebeleg; for other document types nothing changes. A missing LPTyp is
    /// derived from document type, position type, quantity and reservation flag.
    /// </summary>
    public static void Lagerplanung_Nullen(IArtikelPosition? Pos, LagerplanungsTyp? LPTyp = null, int AlteStklstID = 0, decimal AlteMenge = 0m)
    {
        BelegTyp belegTyp = Pos.Beleg.BelegTyp;
        if (LPTyp == null)
        {
            LPTyp = LagerplanungsTyp.GetPlanungstyp(belegTyp, Pos.Positionstyp, Pos.Menge, Pos.PositionReservieren);
        }
        if (Pos.Stückliste != null)
        {
            // Zero means the caller gave no previous values, so the current bill's ID and quantity
            // stand in for them; a caller that changed the bill passes the old ones.
            if (AlteStklstID == 0)
            {
                AlteStklstID = Pos.Stückliste.ID;
            }
            if (AlteMenge == 0m)
            {
                AlteMenge = Pos.Menge;
            }
        }
        if (belegTyp == BelegTyp.AbBestätigung && Pos.PositionReservieren || (BelegTypen.IstRetoureauftrag(belegTyp) || belegTyp == BelegTyp.Renteneffektivbeleg || belegTyp == BelegTyp.Gutschrift || belegTyp == BelegTyp.Kreditkauf || belegTyp == BelegTyp.Retourebeleg))
        {
            foreach (Lagerplanung lagerplanung in Pos.Lagerplanungen)
            {
                // Entries of other positions in the same list are left alone.
                if (lagerplanung.WaWiBelegPosID != Pos.ID)
                {
                    continue;
                }
                // Return and take-back entries are only touched in return documents.
                if (lagerplanung.LagerplanungsTyp == LagerplanungsTyp.Rückgabe || lagerplanung.LagerplanungsTyp == LagerplanungsTyp.Rücknahme)
                {
                    if (!BelegTypen.IsRetourebeleg(belegTyp))
                    {
                        continue;
                    }
                }
                if (Pos.Stückliste == null)
                {
                    // The same article keeps its entry at zero with the new type; an entry for
                    // another article is deleted under its old type and then reassigned to the
                    // current article.
                    if (Pos.ArtikelID == lagerplanung.ArtikelID)
                    {
                        lagerplanung.Menge = 0m;
                        lagerplanung.LagerplanungsTyp = LPTyp;
                    }
                    else
                    {
                        lagerplanung.Delete(lagerplanung.LagerplanungsTyp);
                        lagerplanung.ArtikelID = Pos.ArtikelID;
                        lagerplanung.LagerplanungsTyp = LPTyp;
                    }
                }
                else if (Pos.Stückliste.ID == AlteStklstID)
                {
                    ((BasisArtikelPosition)Pos).LagerplanungLöschen2(AlteMenge);
                }
            }
            // Follow-up positions hang off the base position, so a follow-up position is replaced
            // by its BestellungsPosition.
            if (!(Pos is BasisArtikelPosition basisArtikelPosition))
            {
                basisArtikelPosition = ((FolgeArtikelPosition)Pos).BestellungsPosition;
            }
            LagerplanungsTyp targetedLPTyp = LPTyp;
            {
                foreach (FolgeartikelBelegzuordnung folgeArtikelPosition in FolgeartikelBelegzuordnung.GetFolgeartikelPositionen(basisArtikelPosition, true))
                {
                    BasisArtikelPosition belegposition = folgeArtikelPosition.Belegposition;
                    // Follow-up positions without their own reservation hold allocated entries
                    // rather than reserved ones. The target is chosen anew for each follow-up
                    // position.
                    if (LPTyp == LagerplanungsTyp.Reserviert && !folgeArtikelPosition.Belegposition.PositionReservieren)
                    {
                        targetedLPTyp = LagerplanungsTyp.Verfügt;
                    }
                    else
                    {
                        targetedLPTyp = LPTyp;
                    }
                    foreach (Lagerplanung lagerplanung2 in belegposition.Lagerplanungen)
                    {
                        // Zeroes the follow-up entries of the target type and of the negated
                        // original type.
                        if (lagerplanung2.WaWiBelegPosID == belegposition.ID && (lagerplanung2.LagerplanungsTyp == targetedLPTyp || lagerplanung2.LagerplanungsTyp == LPTyp.Negate()))
                        {
                            lagerplanung2.Menge = 0m;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads the order position's quantity and converts it with the supplier article's purchase
    /// factor; IFNULL makes a missing factor flag read as false.
    /// </summary>
    public static decimal LoadStammartikelMenge(int BasisArtikelPositionID)
    {
        using IDataReaderEx tmp = User.Current.Datenbankverbindung.getResultReaderEx("SELECT p.fpMenge,ekf.fpFaktorEkZuVk,IFNULL(ekf.bFaktorVkZuEk,0) AS bFaktorVkZuEk FROM bestellungartikelpositionen p LEFT JOIN lieferantenartikelstamm las ON las.LieferantenartikelstammID=p.LieferantenartikelstammID LEFT JOIN einkauffaktor ekf ON ekf.EkFaktorID=las.EkFaktorID WHERE p.BestellungartikelpositionenID=" + BasisArtikelPositionID);
        if (tmp.Read())
        {
            decimal faktorEkZuVk = tmp.GetNullsafeDecimal("fpfaktorekzuvk");
            // A missing or non-positive factor counts as 1; a set bFaktorVkZuEk inverts it, e.g.
            // factor 4 and quantity 3 give 12, inverted give 0.75.
            if (faktorEkZuVk <= 0m)
            {
                faktorEkZuVk = 1m;
            }
            else if (tmp.GetBoolean("bFaktorVkZuEk"))
            {
                faktorEkZuVk = 1m / faktorEkZuVk;
            }
            return faktorEkZuVk * tmp.GetDecimal("fpMenge");
        }
        // No matching order position yields 0.
        return 0m;
    }

    public static void Null_Lagerplanungen_Löschen(IArtikelPosition? Pos, LagerplanungsTyp LPTyp)
    {
        // The default argument is not available here, so a null type is derived from the position
        // like in Lagerplanung_Nullen.
        if (LPTyp == null)
        {
            LPTyp = LagerplanungsTyp.GetPlanungstyp(Pos.Beleg.BelegTyp, Pos.Positionstyp, Pos.Menge, Pos.PositionReservieren);
        }
        // Runs from the last index down, which keeps the remaining indexes valid if an entry
        // leaves the list.
        for (int num = Pos.Lagerplanungen.Count - 1; num >= 0; num--)
        {
            Lagerplanung lagerplanung = Pos.Lagerplanungen[num];
            if (lagerplanung != null && lagerplanung.Menge == 0m)
            {
                lagerplanung.Delete(LPTyp);
            }
        }
    }

    public static void VDAdatenAusKundenposition(string Kpn, out string ZeichenKunde, out string LagerKunde, out VDAverwendungsschlüssel Verwschl)
    {
        string[] VDAtexte = Kpn.Split('\n');
        ZeichenKunde = ((VDAtexte.Length > 1) ? VDAtexte[1] : "");
        LagerKunde = ((VDAtexte.Length > 2) ? VDAtexte[2] : "");
        // Only a leading digit 1 to 8 on the fourth line selects a usage key by ID; anything else,
        // or a failing lookup, falls back to Serie.
        if (VDAtexte.Length > 3 && VDAtexte[3].Length > 0 && VDAtexte[3][0] > '0' && VDAtexte[3][0] <= '8')
        {
            try
            {
                Verwschl = VDAverwendungsschlüssel.GetByID(int.Parse(VDAtexte[3].Substring(0, 1)));
            }
            catch
            {
                Verwschl = VDAverwendungsschlüssel.Serie;
            }
        }
        else
        {
            Verwschl = VDAverwendungsschlüssel.Serie;
        }
    }
}
