/*
 * Builds read-only summaries of operation positions of a production order, and a set of display
 * strings for an order header. GetZusammenfassungByFA and GetZusammenfassungByTP both call one
 * shared query method that differs only in the filter column. Each result row becomes one instance
 * whose fields are filled straight from the reader. The instance is then placed in the list by its
 * numeric position number. GetFABasisInformationen runs its own query and flattens the first row,
 * plus every customer row, into six strings.
 */
using System;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen {
    internal class FertigungsauftragPositionZusammenfassung {
        /// <summary>
        /// TA and TS are 0 and 1, and NONE is 2; NONE is stored in bearbeitungstyp when a row has
        /// no resource booking and so carries no processing type.
        /// </summary>
        public static int TA = 0;
        public static int TS = 1;
        public static int NONE = 2;

        /// <summary>
        /// von and bis come from the resource booking, while vonTermAG and bisTermAG come from the
        /// scheduled operation; either pair keeps DateTime.MinValue when its left join found no
        /// row.
        /// </summary>
        private DateTime von;
        private DateTime bis;
        private DateTime vonTermAG;
        private DateTime bisTermAG;

        private int fapID;
        private int auftragID;
        private int techPosID;
        private FertigungsauftragStatus status;
        private string positionsnummer;
        /// <summary>
        /// Numeric copy of positionsnummer, used only to sort the result list; it is 0 when the
        /// number is not a plain integer.
        /// </summary>
        private int positionsnummerInt;
        private int bearbeitungstyp;
        private string agBezeichnung;
        private string agNummer;
        private WertEinheit sollmenge;
        private WertEinheit istmenge;
        private int ressourcenbelegungID;
        private bool canEigen;
        private FertigungsauftragTyp faTyp;

        public DateTime Von {
            get { return von; }
        }
        public DateTime Bis {
            get { return bis; }
        }
        public DateTime VonTermAG {
            get { return vonTermAG; }
        }
        public DateTime BisTermAG {
            get { return bisTermAG; }
        }

        public int FapID {
            get { return fapID; }
        }
        public int AuftragID {
            get { return auftragID; }
        }
        public int TechPosID {
            get { return techPosID; }
        }
        public FertigungsauftragStatus Status {
            get { return status; }
        }
        public string Positionsnummer {
            get { return positionsnummer; }
        }
        public int Bearbeitungstyp {
            get { return bearbeitungstyp; }
        }
        public string AGBezeichnung {
            get { return agBezeichnung; }
        }
        public string AGNummer {
            get { return agNummer; }
        }
        public WertEinheit Sollmenge {
            get { return sollmenge; }
        }
        public WertEinheit Istmenge {
            get { return istmenge; }
        }
        public int RessourcenbelegungID {
            get { return ressourcenbelegungID; }
        }
        public bool CanEigen {
            get { return canEigen; }
        }
        public FertigungsauftragTyp FaTyp {
            get { return faTyp; }
        }

        /// <summary>
        /// Private, so instances exist only as rows produced by GetZusammenfassung.
        /// </summary>
        private FertigungsauftragPositionZusammenfassung() {
        }

        public static ArrayList GetZusammenfassungByFA(int faid) {
            return GetZusammenfassung(faid, false);
        }

        public static ArrayList GetZusammenfassungByTP(int techposid) {
            return GetZusammenfassung(techposid, true);
        }

        /// <summary>
        /// byTechpos selects whether id is matched against the child position's techposid or
        /// against the parent position's auftragid; the rest of the query is identical.
        /// </summary>
        private static ArrayList GetZusammenfassung(int id, bool byTechpos) {
            ArrayList list = new ArrayList();

            string idString = byTechpos ? "AND fap.techposid = " : "AND hpos.auftragid = ";

            // hpos must be an unarchived top-level position (oberpositionid IS NULL), so only its
            // direct, unarchived, undeleted children with etyp 1 qualify. The WHERE clause drops
            // children that have neither a booking nor a scheduled operation. A position with
            // several bookings yields several rows, ordered by position ID and then processing
            // type.
            string sqlstr = "SELECT fap.positionid AS fapid, fap.apositionsnummer as fapposnum, fap.auftragid, " +
                "f.estatus, ag.abezeichnung, ag.aarbeitsgangnummer, fap.fpsollmenge, fap.fpsollmengewe, fap.fpistmenge, " +
                "fap.fpistmengewe, " +
                "f.bFertigungsauftragTyp, " +
                "terag.dateStart AS dateStartAG, terag.dateEnde AS dateEndeAG, " +
                "rb.dateVon AS dateStartRB, rb.dateBis AS dateEndeRB, " +
                "rb.ebearbeitungstyp, " +
                "rb.ressourcenbelegungsid, " +
                "tp.bcaneigen AS tpcaneigen, " +
                "tp.positionid AS techposid " +
                "FROM " +
                "fertigungsauftragsposition fap " +
                "JOIN fertigungsauftragsposition hpos ON hpos.barchiv=0 AND fap.barchiv=0 AND hpos.positionid = fap.oberpositionid " + idString + id.ToString() +
                    " AND hpos.oberpositionid IS NULL " +
                    "AND fap.etyp = 1 AND fap.fapgeloeschtid IS NULL " +                     
                "JOIN arbeitsgang ag ON ag.arbeitsgangid = fap.komponentenid " +
                "JOIN fertigungsauftrag f ON f.barchiv=0 AND f.auftragid = fap.auftragid " +
                "JOIN techposition tp ON fap.techposid = tp.positionid " +
                "LEFT JOIN terminierterag terag ON terag.fapid = fap.positionid " +
                "LEFT JOIN ressourcenbelegung rb ON rb.posid = fap.techposid " +
                "WHERE rb.ressourcenbelegungsid IS NOT NULL OR terag.terminierteragid IS NOT NULL ORDER by fap.positionid, rb.ebearbeitungstyp";
            using(var reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlstr))
            {
                while (reader.Read()) {
                    FertigungsauftragPositionZusammenfassung fapZ = new FertigungsauftragPositionZusammenfassung();
                    // Each date is set only when present, because both the scheduled-operation and
                    // the booking joins are optional.
                    if (!reader.IsDBNull("dateStartAG"))
                        fapZ.vonTermAG = reader.GetDateTime("dateStartAG");
                    if (!reader.IsDBNull("dateEndeAG"))
                        fapZ.bisTermAG = reader.GetDateTime("dateEndeAG");
                    if (!reader.IsDBNull("dateStartRB"))
                        fapZ.von = reader.GetDateTime("dateStartRB");
                    if (!reader.IsDBNull("dateEndeRB"))
                        fapZ.bis = reader.GetDateTime("dateEndeRB");

                    fapZ.auftragID = reader.GetInt32("auftragID");
                    fapZ.fapID = reader.GetInt32("fapID");
                    fapZ.techPosID = reader.GetInt32("techposid");
                    fapZ.status = FertigungsauftragStatus.GetByID(reader.GetInt32 ("eStatus"));
                    fapZ.positionsnummer = reader.GetNullsafeString("fapposnum");
                    // A null processing type means the booking join produced nothing for this row,
                    // so NONE marks it.
                    if (reader.IsDBNull("ebearbeitungstyp")) {
                        fapZ.bearbeitungstyp = NONE;
                    } else {
                        fapZ.bearbeitungstyp = reader.GetInt32("ebearbeitungstyp");
                    }
                    fapZ.agBezeichnung = reader.GetNullsafeString("abezeichnung");
                    fapZ.agNummer = reader.GetNullsafeString("aarbeitsgangnummer");
                    fapZ.sollmenge = WE.GetWertEinheit(reader, "fpsollmenge");
                    fapZ.istmenge = WE.GetWertEinheit(reader, "fpistmenge");
                    fapZ.ressourcenbelegungID = reader.GetNullsafeInt("ressourcenbelegungsid");
                    // Only the value 1 counts as true; 0 or any other number gives false.
                    fapZ.canEigen = reader.GetInt16("tpcaneigen") == 1;
                    fapZ.faTyp = (FertigungsauftragTyp)reader.GetInt32("bFertigungsauftragTyp");


                    // TryParse sets 0 on failure, so a number such as "10a" becomes 0 and sorts
                    // before every positive position number.
                    Int32.TryParse(fapZ.positionsnummer, out fapZ.positionsnummerInt);
                    bool inserted = false;
                    // Walks backward and inserts after the last entry whose number is less than or
                    // equal to the new one, which keeps the query order among equal numbers.
                    // Example: numbers [10, 20, 30] and a new 20: at i = 1 the test 20 <= 20
                    // holds, so the new entry goes to index 2, giving [10, 20, 20, 30].
                    for (int i = list.Count - 1; i >= 0 && !inserted; i--) {
                        if (((FertigungsauftragPositionZusammenfassung)list[i]).positionsnummerInt <= fapZ.positionsnummerInt) {
                            inserted = true;
                            list.Insert(i + 1, fapZ);
                        }
                    }
                    // Reached when the list is empty or every entry has a larger number, so the
                    // row goes to the front.
                    if (!inserted) list.Insert(0, fapZ);
                }
            }
            return list;
        }
        
        /// <summary>
        /// Returns six strings. Index 0 is the order-type abbreviation plus the order number, 1 is
        /// the technology number and name, 2 and 3 are formatted dates, 4 is the comma-joined
        /// customer names, and 5 is a status text. Entries stay null when no row is found.
        /// </summary>
        public static string [] GetFABasisInformationen(int faid) {
            string[] ret = new string[6];
            // An ID of 0 skips the query and returns the six-slot array with every entry null.
            if (faid == 0)
                return ret;
            // The left joins over the customer assignment give one row per assigned customer, with
            // all order columns repeated on each row.
            string sqlstr = "SELECT f.eart, f.aauftragnummer, t.atechnologienummer, t.abezeichnung, f.datefruehester, " +
                "f.datespaetester, f.datewunschstart, f.datewunschfertig, f.bFertigungsauftragTyp, f.estatus, k.afirm1 " +
                "FROM fertigungsauftrag f JOIN technologie t ON t.technologieid = f.technologieid AND f.auftragid = " + faid.ToString() + " " +
                "LEFT JOIN feauftragbelegzuordnung fbz ON fbz.feauftragid = f.auftragid " +
                "LEFT JOIN kunden k ON k.kundenid = fbz.kundenid ";
                        
            using (var reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlstr))
            { 

                if (reader.Read())
                {
                    ret[0] = WindowsControlLibrary.Interfaces.FertigungsauftragArt.GetByID(reader.GetInt32("eArt")).Kürzel +
                        reader.GetInt32("aauftragnummer").ToString();
                    // Type 0 shows the translated word "Angebot" in place of the status name.
                    if (reader.GetInt32("bFertigungsauftragTyp") == 0)
                        ret[5] = Sprachtools.Translate("Angebot");
                    else
                        ret[5] = FertigungsauftragStatus.GetByID(reader.GetInt32("eStatus")).Bezeichnung;

                    ret[1] = reader.GetString("atechnologienummer") + " - " + reader.GetString("abezeichnung");
                    // ret[2] uses datespaetester and falls back to datewunschstart, while ret[3]
                    // below uses datefruehester and falls back to datewunschfertig. Each is the
                    // short date followed by a 24-hour time such as "14:05".
                    if (!reader.IsDBNull("datespaetester")) {
                        ret[2] = reader.GetDateTime("datespaetester").ToShortDateString() + " " +
                            reader.GetDateTime("datespaetester").ToString("HH:mm");
                    }
                    else if (!reader.IsDBNull("datewunschstart")) {
                        ret[2] = reader.GetDateTime("datewunschstart").ToShortDateString() + " " +
                            reader.GetDateTime("datewunschstart").ToString("HH:mm");
                    }

                    if (!reader.IsDBNull("datefruehester")) {
                        ret[3] = reader.GetDateTime("datefruehester").ToShortDateString() + " " +
                            reader.GetDateTime("datefruehester").ToString("HH:mm");
                    }
                    else if (!reader.IsDBNull("datewunschfertig")) {
                        ret[3] = reader.GetDateTime("datewunschfertig").ToShortDateString() + " " +
                            reader.GetDateTime("datewunschfertig").ToString("HH:mm");
                    }
                    ret[4] = reader.GetNullsafeString("afirm1");
                    // The reader is already past the first row, so each remaining row appends its
                    // customer; two customers A and B give "A, B".
                    while(reader.Read())
                    {
                        ret[4] += ", " + reader.GetNullsafeString("afirm1");
                    }
                }
            }

            return ret;
        }
    }
}
