/*
 * Generates batch numbers of the form yyyyMMdd plus a four-digit running number and splits a
 * quantity into booking objects, one per batch. ChargengeneratorVerwendbar decides whether the
 * generator applies. CN_Generator_AlveRio builds the numbers, using CheckDate_DE to accept only
 * dates equal to the database server's current date. CN_Generator_AlveRio reads and may advance
 * the shared counter row 'aChargenNr' in laufendenummern.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;
using System;
using System.Collections.Generic;
using System.Diagnostics;

using DatabaseLibrary;
using WaWi.Artikel;
using Artikelstamm = WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Interfaces;
using WaWi.Belege.WaWiEinrichtung;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.Serials
{
    /// <summary>
    /// Stateless helper; all members are static and work through User.Current's database
    /// connection.
    /// </summary>
    public class ObjektnummernGenerator
    {
        /// <summary>
        /// Ist der Chargengenerator für den übergenenen Beleg verwendbar.
        /// </summary>
        public static bool ChargengeneratorVerwendbar(IPositionsEinzelObjekt Obj2, WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung Einrichtung, bool IstEinkauf, bool PPS, bool ChargenPflicht)
        {
            bool retval = false;
            // In PPS mode batch obligation comes from the caller, so only licence and setup flags
            // are checked. Otherwise the article must have no serial number management, and the
            // document must be a purchase (or IstEinkauf set) and not a stock movement booking.
            if (PPS == true)
            {
                retval = (CallaTia.Lizenzen.CheckExtendedFeature(1) && ChargenPflicht && Einrichtung.ChargenNrVorschlag && Einrichtung.ChaotischeLagerführung); //Chargenpflicht ist von aussen bekannt.
            }
            else
            {
                retval = (CallaTia.Lizenzen.CheckExtendedFeature(1)
                   && Obj2.Position.BasisArtikel.SerienNrVerw == Artikelstamm.SerienNrVerw.Keine
                   && Einrichtung.ChargenNrVorschlag
                   && Einrichtung.ChaotischeLagerführung
                   && (IstEinkauf || WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(Obj2.Position.Beleg.BelegTyp))
                   && Obj2.Position.Beleg.BelegTyp != WindowsControlLibrary.Belege.BelegTyp.Lagerbewegung_Buchung); //Einkaufsbeleg oder das Chargen-BuchungsFenster
            }

            return retval;
        }

        /// <summary>
        /// Expects yyyyMMdd. It returns the server's current date only when the string names that
        /// same day, so any other day yields null. Short, non-numeric or impossible dates throw
        /// inside the try and also yield null.
        /// </summary>
        public static FenvitoDate CheckDate_DE(string Date)
        {
            try
            {
                var day = Convert.ToInt32(Date.Substring(6, 2));
                var month = Convert.ToInt32(Date.Substring(4, 2));
                var year = Convert.ToInt32(Date.Substring(0, 4));

                var tempDate = new FenvitoDate(new DateTime(year, month, day));

                var today = new FenvitoDate(User.Current.Datenbankverbindung.GetDate());

                return today.Date.Date == tempDate.Date.Date ? today : null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Vollständiger Generator
        /// Zusammengesetzt aus Datum und laufender Nummer
        /// </summary>
        public static List<IPositionsEinzelObjekt> CN_Generator_AlveRio(IPositionsEinzelObjekt Obj2, string Startnummer, decimal Menge, int Schrittweite, bool ErsteChargeausgeben, out string ErsteCharge)
        {
            List<IPositionsEinzelObjekt> ausgabe = new List<IPositionsEinzelObjekt>();

            ErsteCharge = "";
            // Values of 1 and above are accepted; only negative values throw.
            if (Schrittweite != 0 && Schrittweite < 1)
            {
                throw new ArgumentException("Die Schrittweite muss 0 oder größer als 1 sein.");
            }
            if (Menge == 0)
            {
                return ausgabe;
            }

            int Anzahl;
            // With step 0 everything goes into one batch. Example: Menge 25 and step 0 give Anzahl
            // 1, and the step is set to 25.
            if (Schrittweite == 0)
            {
                Anzahl = 1; //Nur ein Durchlauf
                Schrittweite = Convert.ToInt32(Math.Abs(Menge));
            }
            else
            {
                // Number of batches is the quantity divided by the step, rounded up. Example:
                // Menge 25 and step 10 give floor(2.5) = 2, plus 1 for the remainder 5, so Anzahl
                // is 3.
                Anzahl = Convert.ToInt32(Math.Floor(Math.Abs(Menge) / Schrittweite));
                if (Math.Abs(Menge) % Schrittweite != 0)
                {
                    Anzahl++;
                } //Addiert eins auf Anzahl -> abgerundet
            }

            DatabaseLibrary.DB_Connection myConnection = User.Current.Datenbankverbindung;
            try
            {
                // Preview mode only computes the first number and returns before anything is
                // saved, so no transaction is opened.
                if (!ErsteChargeausgeben)
                {
                    myConnection.BeginTransaction();
                }

                int LaufendeNummer = 0;
                string Nummer = "";
                string Datum = "";

                FenvitoDate today = null;
                bool datumGueltig = false;

                //Wenn Startnummer auf Datum+lfdNr pruefen
                if (Startnummer.Length == 12)
                {

                    // A 12-character start number is read as 8 date characters plus running
                    // number; the date part is kept only if it is today.
                    if (Int32.TryParse(Startnummer.Substring(8), out LaufendeNummer))
                    {
                        Datum = Startnummer.Substring(0, 8);
                        today = CheckDate_DE(Datum);
                        datumGueltig = today != null;
                    }
                }

                //Wenn Startnummer falsches Format hat -> vom Generator lfd-Nummer holen
                if (!datumGueltig)
                {
                    // Fallback to the stored counter, accepted only if it already carries today's
                    // date.
                    Nummer = myConnection.gettext("SELECT aWert FROM laufendenummern WHERE aBez='aChargenNr'");
                    Datum = myConnection.GetDate().ToString("yyyyMMdd");
                    if (Nummer.Length == 12 && Nummer.StartsWith(Datum) && Int32.TryParse(Nummer.Substring(8), out LaufendeNummer))
                    {
                        Datum = Nummer.Substring(0, 8);
                        today = CheckDate_DE(Datum);
                        datumGueltig = today != null;
                    }
                }

                // Neither source gave today's date, so numbering restarts on the server's current
                // day.
                if (!datumGueltig)
                {
                    today = new FenvitoDate(myConnection.GetDate());
                    Datum = today.Date.ToString("yyyyMMdd");
                    LaufendeNummer = 1;
                }

                decimal LösAnzahl;
                decimal LösSatzMengeUndAnzahl;
                decimal LösDifferenz;

                LösAnzahl = Menge;
                // Per-batch quantity is the step capped at the total, with the sign of Menge.
                // Example: Menge -25 and step 10 give -10.
                LösSatzMengeUndAnzahl = Menge > 0 ? FMath.Clamp<decimal>(Schrittweite, 0, Menge) : -FMath.Clamp<decimal>(Schrittweite, 0, -Menge);


                LösDifferenz = -LösSatzMengeUndAnzahl;

                do
                {
                    // Each pass takes the highest suffix already used for this date in stock
                    // objects or order article objects and adds one. The value parsed from the
                    // start number or the counter therefore only fixes the date. Suffixes are
                    // compared as text, which matches numeric order only while they keep the same
                    // length.
                    var sqlStatement = "SELECT DISTINCT Nummer " +
                                       "FROM " +
                                       "(SELECT SUBSTRING(aChargenNummer,9,10) AS Nummer FROM lagereinzelobjekte " +
                                        "WHERE aChargenNummer LIKE '" + Datum + "%' " +
                                        " UNION " +
                                        "SELECT SUBSTRING(aCharge, 9, 10) AS Nummer FROM bestellungartikelobjekt " +
                                        "WHERE aCharge LIKE '" + Datum + "%') X " +
                                       "ORDER BY 1 DESC LIMIT 1";
                    LaufendeNummer = Convert.ToInt32(myConnection.getScalar(sqlStatement));
                    LaufendeNummer++;

                    // D4 pads to four digits, keeping the total at 12 characters as the parsing
                    // above expects.
                    Nummer = Datum + LaufendeNummer.ToString("D4");

                    if (ErsteChargeausgeben)
                    {
                        ErsteCharge = Nummer;
                        return null;
                    }

                    IPositionsEinzelObjekt Buchung;
                    // The first batch reuses the caller's object. Later batches are new objects
                    // copying its descriptive fields.
                    if (ausgabe.Count == 0)
                    {
                        Buchung = Obj2;
                    }
                    else
                    {
                        Buchung = new PositionsEinzelObjekt(Obj2.Position.BestellungsPosition)
                        {
                            Bemerkungen = Obj2.Bemerkungen,
                            Bezeichnung = Obj2.Bezeichnung,
                            EtikettenProCharge = Obj2.EtikettenProCharge,
                            EinkaufsDatum = Obj2.EinkaufsDatum,
                            EKP = Obj2.EKP,
                            Hersteller = Obj2.Hersteller,
                            HerstellerID = Obj2.HerstellerID,
                            HerstellungsDatum = Obj2.HerstellungsDatum,
                            Lagerplatz = Obj2.Lagerplatz,
                            Lieferant = Obj2.Lieferant,
                            LieferantID = Obj2.LieferantID,
                            VerfallsDatum = Obj2.VerfallsDatum,
                            Version = Obj2.Version,
                            Zeichnungsnummer = Obj2.Zeichnungsnummer
                        };
                    }

                    // The last pass takes whatever remains. Tracing Menge 25 and step 10 gives 10,
                    // 10, then 5.
                    Buchung.Menge = (Anzahl == 1) ? (LösAnzahl) : (LösSatzMengeUndAnzahl);
                    Buchung.ÜberführungsMenge = Buchung.Menge;

                    Buchung.Charge = Nummer;
                    Buchung.Save();
                    ausgabe.Add(Buchung);

                    // LösDifferenz is the negated batch size, so LösAnzahl always holds the
                    // quantity not yet booked.
                    LösAnzahl = LösAnzahl + LösDifferenz;
                    Anzahl--;
                    LaufendeNummer++;
                } while (Anzahl > 0);

                //Nuemrierung des Generators für den nächsten Artikel nach generierungsende festlegen.
                var aktNummer = myConnection.gettext("SELECT aWert FROM laufendenummern WHERE aBez='aChargenNr'");
                // The counter is only advanced, never moved back. Here the flag means "write the
                // counter" and starts true only if the stored value has a numeric 4-character
                // tail.
                datumGueltig = false;

                if (aktNummer.Length == 12)
                {
                    int aktNr;
                    datumGueltig = Int32.TryParse(aktNummer.Substring(8), out aktNr);
                    // The counter is not written if it holds the same date with a number at or
                    // beyond the next free one, or a later date. yyyyMMdd strings compare
                    // chronologically with ordinal comparison.
                    if (aktNummer.Substring(0, 8) == Datum ? aktNr >= LaufendeNummer : string.CompareOrdinal(aktNummer.Substring(0, 8), Datum) > 0)
                    {
                        datumGueltig = false;
                    }
                }

                if (datumGueltig)
                {
                    // Stores the last generated batch number.
                    myConnection.nonquery("UPDATE laufendenummern SET aWert=" + DbTools.ValueToDBValue(Nummer) + " WHERE aBez='aChargenNr'");
                }

                if (!ErsteChargeausgeben)
                {
                    myConnection.Commit();
                }

            }
            catch (Exception wtf)
            {
                Trace.WriteLine(wtf.Message);
                Trace.WriteLine(wtf.StackTrace);
                if (myConnection != null)
                {
                    // Only a non-preview call rolls back and rethrows. In preview mode the
                    // exception is only traced and the method returns the empty list instead of
                    // null.
                    if (!ErsteChargeausgeben)
                    {
                        myConnection.Rollback();
                        throw;
                    }
                }
            }
            return ausgabe;
        }
    }
}
