/*
 * Turns withdrawal proposals into saved stock reservations for a production order. For each
 * proposal with a quantity, it loads the article and converts the quantity for variants. It then
 * reads the order's dates from the database to choose a due date and fills partner and document
 * numbers from the order's document assignments. Finally it saves the reservation and writes the
 * new reservation ID back into the proposal, which it also saves. With noDuplicates set, proposals
 * that already carry a reservation ID are skipped, so a repeat run adds no second reservation.
 */
using System.Collections.Generic;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;

using WaWi.Artikel;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;

using PPS.Fertigungsaufträge.ProduktionbedarfListen;

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert {
    public class LagerplanungGenerator {
        // to be compatible with fertigungsAuftragsDetail.
        public static void GenerateLagerplanungen(EntnahmevorschlagCollection evc, Fertigungsauftrag auftrag, bool noDuplicates) {
            // Keine Entnahmevorschläge, keine Reservierungserstellen.
            if (evc == null) return;

            foreach (Entnahmevorschlag ev in evc) {
                // Proposals with no quantity or a zero quantity create no reservation.
                if (ev.Menge == null || ev.Menge.Wert == decimal.Zero)
                    continue;

                // bei noDuplicates nur erzeugen, wenn wir keine reservierung haben
                if (noDuplicates && ev.ReservID > decimal.Zero)
                    continue;

                Lagerplanung lp = new Lagerplanung(LagerplanungsTyp.Reserviert);

                lp.MatPosID = ev.MatPosID;
                lp.Artikel = Artikel.Load(ev.VarID);
                // A storage location is set only for stock-managed base articles. Otherwise it
                // stays null.
                lp.LagerPlatz = lp.Artikel.BasisArtikel.Bestandführung ? LagerManager.GetLagerPlatz(ev.LagerPlatzID) : null;

                decimal reservierungMenge;

                // In the other branch the raw value is taken in whatever unit the proposal
                // carries, without conversion.
                if (ev.VarID > 1)
                    // falls wir eine variante benutzen, muss der wert umgerechnet werden, sonst wird die
                    // werteinheit die denormalisierung nicht überstehen.
                    reservierungMenge = lp.Artikel.BasisArtikel.PpsEinheitZuVkEinheit(ev.Menge.Convert(lp.Artikel.BasisArtikel.PPSEinheit).Wert);
                else
                    reservierungMenge = ev.Menge.Wert;

                lp.Menge = reservierungMenge;
                lp.Priorität = 100;
                lp.Erstellt = User.Current.Datenbankverbindung.GetDateTime();

                // wir holen uns den Auftrag aus der Datenbank, damit wir die Wunschtermine auch davon haben.
                ZephirDate leistDatum, wuenschStart, gestartet;
                string query = "SELECT dateSpaetester,dateWunschStart,dateEingesteuert FROM fertigungsauftrag WHERE aAuftragNummer=" + auftrag.AuftragNummer;

                // The order row is re-read for every proposal. If it is missing, the exception
                // stops the loop, and reservations already saved for earlier proposals remain.
                using (var reader = User.Current.Datenbankverbindung.getResultReaderEx(query)) {
                    if (!reader.Read())
                        throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Fertigungsauftrag konnte nicht gefunden werden."));

                    leistDatum = reader.GetZephirDate("dateSpaetester");
                    wuenschStart = reader.GetZephirDate("dateWunschStart");
                    gestartet = reader.GetZephirDate("dateEingesteuert");
                }

                // Precedence: a needed-by date on the proposal wins. Otherwise the earlier of wish
                // start and latest date is used, or whichever of the two exists. Then the entry
                // date, and finally the current time. Example: wish start on the 5th and latest
                // date on the 3rd give the 3rd, unless the proposal carries its own date.
                ZephirDate fruehester = null;

                // fruehester termin bekommen, einmal gestartet ist es dann so
                if (leistDatum == null)
                    fruehester = wuenschStart;
                else if (wuenschStart == null)
                    fruehester = leistDatum;
                else
                    fruehester = ZephirDate.Min(wuenschStart, leistDatum);

                if (ev.BenötigtBis_NONDB != System.DateTime.MinValue)
                    fruehester = (ZephirDate)ev.BenötigtBis_NONDB;

                // ansonsten früheste endt nehmen, wenn vorhanden.
                if (fruehester == null)
                    fruehester = gestartet;

                if (fruehester == null)
                    fruehester = new ZephirDate(System.DateTime.Now);

                // Only the date part is stored as the reservation date.
                lp.Termin = fruehester.Date;

                // spezielle reservierungsfelder.
                lp.LagerplanungsTyp = LagerplanungsTyp.Reserviert;
                lp.FertigungsauftragID = auftrag.ID;

                // Each assignment adds its customer name and a number of the form order type code,
                // order number, "/", document type code, document number. The lists are then
                // joined with commas.
                if (auftrag.BelegZuordnungCollection.Count > 0) {
                    ZList<string> geschaeftspartner = new ZList<string>();
                    ZList<string> belegnummer = new ZList<string>();

                    // Wir füllen unsere Lagerplanung mit den Belegzuordnungen des Fertigungsauftrags auf.
                    for (var i = 0; i < auftrag.BelegZuordnungCollection.Count; i++) {
                        BelegZuordnung beleg = auftrag.BelegZuordnungCollection[i];
                        
                        geschaeftspartner.TryAdd(beleg.KundenBez);
                        belegnummer.TryAdd(auftrag.Art.Kürzel + auftrag.AuftragNummer + "/" + BelegeToolkit.BelegTypKurzzeichen(beleg.BelegTyp) + beleg.BelegNummer);
                    }

                    lp.Geschäftspartner = Util.Tuple2String(geschaeftspartner, ",");
                    lp.Belegnummer = Util.Tuple2String(belegnummer, ",");
                }
                else {
                    lp.Geschäftspartner = "";
                    // Without assignments the document number is just the order type code followed
                    // by the order number.
                    lp.Belegnummer = auftrag.Art.Kürzel + auftrag.AuftragNummer;
                }

                lp.Save();

                // A nonzero ID after saving is taken as success. Storing it on the proposal is
                // what lets a later noDuplicates run skip this proposal.
                if (lp.ID != 0) {
                    ev.ReservID = lp.ID;
                    ev.Save();
                } // if ( lp.ID != 0 )

            }
        }
    }
}
