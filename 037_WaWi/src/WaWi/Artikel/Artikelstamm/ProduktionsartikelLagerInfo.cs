/*
 * Collects stock figures for one variant and works out how much is still needed to reach zero,
 * minimum or norm stock. The internal constructor copies the base figures from
 * Lagerverwaltung.GetLagerInfo and adds up the planned quantities of call-off purchase documents
 * by document type. It also sums the open quantity of unfinished type-1 production orders built
 * from the variant's technology, converted by the base article's factor. The Bedarf properties
 * recompute from the fields on every read, so later field changes show at once. The parameterless
 * constructor leaves all values at their defaults.
 */
namespace WaWi.Artikel.Artikelstamm
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using DatabaseLibrary;
    using WaWi.Artikel.Lagerverwaltung;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Interfaces;
    using WindowsControlLibrary.Misc;
    using WindowsControlLibrary.SpecialControls.Einheiten;

    public class ProduktionsartikelLagerInfo
    {
        public DateTime DateErstellt;
        public decimal Bestand;
        public decimal Bestellt;
        public decimal BestelltAbruf;
        public decimal FaktorLagerZuPPS;
        public decimal InProduktionGesamt;
        public decimal Max;
        public decimal Min;
        public decimal Norm;
        public decimal Reserviert;
        public decimal Verfügt;
        public decimal VerfügtAbruf;
        private int zuordnung;
        public string Begründung;
        public string Nutzer;
        public string PPSEinheitString;
        public string VKEinheitString;

        public ProduktionsartikelLagerInfo()
        { }

        internal ProduktionsartikelLagerInfo(int ArtikelID)
        {
            var LagerInfo = Lagerverwaltung.GetLagerInfo(ArtikelID);

            this.Verfügt = LagerInfo.Verfügt;
            this.Bestand = LagerInfo.Bestand;
            this.Bestellt = LagerInfo.Bestellt;
            this.Reserviert = LagerInfo.Reserviert;
            this.Norm = LagerInfo.Norm;
            this.Min = LagerInfo.Min;
            this.Max = LagerInfo.Max;

            var query = "SELECT SUM(lp.fpMenge) AS menge, beleg.BelegTyp " +
                        "FROM lagerplanung lp JOIN einkaufbeleg beleg ON lp.WaWiBelegID = beleg.BelegID " +
                        "WHERE lp.VariantenID = " + ArtikelID.ToString() + " AND (beleg.BelegTyp = " + ((int)EinkaufBelegTyp.Abrufbestellung).ToString() +
                                                                               " OR beleg.BelegTyp = " + ((int)EinkaufBelegTyp.Abrufreservierung).ToString() + ") " +
                        "GROUP BY beleg.BelegTyp";

            // Each grouped row is routed by its type: the call-off order sum goes to VerfügtAbruf
            // and the call-off reservation sum to BestelltAbruf. With no rows, both stay 0.
            using (var rdr = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                while (rdr.Read())
                {
                    if (rdr.GetInt32("BelegTyp") == (int)EinkaufBelegTyp.Abrufbestellung) this.VerfügtAbruf = rdr.GetDecimal("menge");
                    else if (rdr.GetInt32("BelegTyp") == (int)EinkaufBelegTyp.Abrufreservierung) this.BestelltAbruf = rdr.GetDecimal("menge");
                }
            }
            WertEinheit wert = null;
            // Each row is one top-level, non-archived position of an order that is not completed.
            // The base-article columns repeat on every row.
            query = "SELECT ba.fpFaktorVKzuPPS, ba.ppsEinheitID, fe.fpSollMenge AS FASollMenge, fe.fpSollMengeWE AS FASollMengeWE, fe.fpZusatzMenge AS FAZusatzMenge, fe.fpZusatzMengeWE AS FAZusatzMengeWE, fap.fpEingelagert, fap.fpEingelagertWE " +
                    "FROM fertigungsauftrag fe JOIN varianten v ON v.TechnologieID = fe.OriginalTechnologieID JOIN Basisartikel ba ON v.BasisartikelID = ba.BasisartikelID JOIN fertigungsauftragsposition fap ON fap.barchiv=0 AND (fap.oberpositionID IS NULL) AND fe.AuftragID = fap.AuftragID " +
                    "WHERE v.VariantenID = " + ArtikelID.ToString() +
                    " AND (NOT (fe.eStatus =" + ((int)FertigungsauftragStatus.Abgeschlossen).ToString() + ")) " +
                    "AND fe.bFertigungsauftragTyp = 1";

            using (var rdr = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                try
                {
                    decimal faktor = 0;

                    while (rdr.Read())
                    {
                        // Factor and PPS unit are taken from the first rows that supply them. All
                        // rows join the same base article, so they agree.
                        if (faktor == 0) faktor = rdr.GetDecimal("fpFaktorVKzuPPS");
                        if (wert == null)
                            wert = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(rdr.GetInt32("ppsEinheitID")));

                        // A position with no target quantity is skipped. Open quantity is target
                        // plus extra minus stored, and only positive results are added. Example:
                        // target 100, extra 5, stored 110 gives -5, which is ignored, so
                        // overproduction on one order does not lower another's open quantity.
                        var menge = rdr.GetWertEinheit("FASollMenge");

                        if (menge != null)
                        {
                            menge += rdr.GetWertEinheit("FAZusatzMenge");
                            menge -= rdr.GetWertEinheit("fpEingelagert");

                            if (menge.Wert > 0)
                            {
                                wert += menge;
                            }
                        }
                    }

                    // A missing or zero factor becomes 1 so the division cannot fail. Example: 300
                    // PPS units with factor 3 give InProduktionGesamt 100, while factor 0 leaves
                    // 300.
                    if (faktor == 0)
                    {
                        faktor = 1;
                    }

                    // With no matching orders, wert stays null and InProduktionGesamt stays 0.
                    if (wert != null)
                    {
                        this.InProduktionGesamt = wert.Wert / faktor;
                    }
                }
                catch (Exception ex)
                {
                    // The error is reported and swallowed. Fields set earlier keep their values
                    // and InProduktionGesamt may remain 0.
                    ZephirEvents.Notification(ex);
                }
            }
        }

        public decimal BedarfMindestbestand
        {
            get
            {
                return this.Min + this.BedarfNullbestand;
            }
        }

        public decimal BedarfNormbestand
        {
            get
            {
                // The larger of Min and Norm is used, so the norm target never falls below the
                // minimum. Example: Min 20, Norm 15, zero-stock need 10 gives 30.
                return Math.Max(this.Min, this.Norm) + this.BedarfNullbestand;
            }
        }

        public decimal BedarfNullbestand
        {
            get
            {
                // Commitments minus all cover. Example: Verfügt 50 + Reserviert 10 - Bestand 30 -
                // Bestellt 5 - InProduktion 15 = 10; a negative result means cover exceeds
                // commitments.
                return this.Verfügt + this.Reserviert - this.Bestand - this.Bestellt - this.InProduktionGesamt;
            }
        }

        public int Zuordnung
        {
            [DebuggerStepThrough]
            get
            {
                return this.zuordnung;
            }
            set
            {
                // 0 and 1 are stored as given; every other value, negatives included, is stored as
                // 2.
                this.zuordnung = value == 0 || value == 1 ? value : 2;
            }
        }
    }

    public class ProduktionsartikelLagerInfos : List<ProduktionsartikelLagerInfo>
    { }
}
