/*
 * Keeps hide flags for seven message kinds about one work step as bits of one integer, and writes
 * them to the FLSfehler table whenever a flag changes. A set bit means that message kind is
 * hidden. AddMeldung maps a message kind to its bit and sets or clears it through SetAusblenden,
 * which calls Save only on a real change. MeldungAnzeigen reads the same bits back. Save replaces
 * the stored row by deleting and re-inserting it, and does nothing when the work-step ID is 0.
 */
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen
{
    public class FSLFehlerAG
    {
        /// <summary>
        /// Each constant is a single bit of optionen; bits not listed here pass from the
        /// constructor into Save unchanged.
        /// </summary>
        private const int NOCH_NICHT_BEGONNEN = 2;
        private const int VERSPÄTET_BEGONNEN = 4;
        private const int VERSPÄTET_NOCH_NICHT_BEENDET = 8;
        private const int VERSPÄTET_BEENDET = 16;
        private const int RÜSTZEIT = 128;
        private const int REIHENFOLGE = 512;
        private const int KOLLISION = 1024;

        private int agFapID;
        private int belegPosID;
        private int optionen;

        public FSLFehlerAG(int fapID, int belegPosID, int optionen)
        {
            this.optionen = optionen;
            agFapID = fapID;
            this.belegPosID = belegPosID;
        }

        /// <summary>
        /// True when the bit is set, which means the message kind is hidden; with these single-bit
        /// constants this is the same as a nonzero test.
        /// </summary>
        private bool Ausgeblendet(int bit)
        {
            return (optionen & bit) == bit;
        }

        private void SetAusblenden(int bit, bool ausblenden)
        {
            // Returns early when the flag already has the wanted value, so repeated calls with the
            // same setting cause no database writes.
            if (Ausgeblendet(bit) == ausblenden)
            {
                return;
            }
            if (ausblenden)
            {
                optionen |= bit;
            }
            else
            {
                // Clears only this bit, e.g. optionen 132 (128 | 4) with bit 4 becomes 128.
                optionen &= ~bit;
            }
            Save();
        }

        /// <summary>
        /// anzeigen true clears the hide bit and false sets it; a message kind not listed here
        /// leaves the flags and the database untouched.
        /// </summary>
        public void AddMeldung(FLSagMeldungTyp typ, bool anzeigen)
        {
            if (typ == FLSagMeldungTyp.NOCH_NICHT_BEGONNEN)
            {
                SetAusblenden(NOCH_NICHT_BEGONNEN, !anzeigen);
                return;
            }
            if (typ == FLSagMeldungTyp.VERSPÄTET_BEGONNEN)
            {
                SetAusblenden(VERSPÄTET_BEGONNEN, !anzeigen);
                return;
            }
            if (typ == FLSagMeldungTyp.VERSPÄTET_NOCH_NICHT_BEENDET)
            {
                SetAusblenden(VERSPÄTET_NOCH_NICHT_BEENDET, !anzeigen);
                return;
            }
            if (typ == FLSagMeldungTyp.VERSPÄTET_BEENDET)
            {
                SetAusblenden(VERSPÄTET_BEENDET, !anzeigen);
                return;
            }
            if (typ == FLSagMeldungTyp.RÜSTZEIT)
            {
                SetAusblenden(RÜSTZEIT, !anzeigen);
                return;
            }
            if (typ == FLSagMeldungTyp.REIHENFOLGE)
            {
                SetAusblenden(REIHENFOLGE, !anzeigen);
                return;
            }
            if (typ == FLSagMeldungTyp.KOLLISION)
            {
                SetAusblenden(KOLLISION, !anzeigen);
            }
        }

        public bool MeldungAnzeigen(FLSagMeldungTyp typ)
        {
            if (typ == FLSagMeldungTyp.NOCH_NICHT_BEGONNEN)
            {
                return !Ausgeblendet(NOCH_NICHT_BEGONNEN);
            }
            if (typ == FLSagMeldungTyp.VERSPÄTET_BEGONNEN)
            {
                return !Ausgeblendet(VERSPÄTET_BEGONNEN);
            }
            if (typ == FLSagMeldungTyp.VERSPÄTET_NOCH_NICHT_BEENDET)
            {
                return !Ausgeblendet(VERSPÄTET_NOCH_NICHT_BEENDET);
            }
            if (typ == FLSagMeldungTyp.VERSPÄTET_BEENDET)
            {
                return !Ausgeblendet(VERSPÄTET_BEENDET);
            }
            if (typ == FLSagMeldungTyp.RÜSTZEIT)
            {
                return !Ausgeblendet(RÜSTZEIT);
            }
            if (typ == FLSagMeldungTyp.REIHENFOLGE)
            {
                return !Ausgeblendet(REIHENFOLGE);
            }
            // Any kind not matched above, other than KOLLISION, counts as shown.
            return typ != FLSagMeldungTyp.KOLLISION || !Ausgeblendet(KOLLISION);
        }

        private void Save()
        {
            // Without a work-step ID nothing is written, so changed flags exist only in memory.
            if (agFapID == 0)
            {
                return;
            }
            if (agFapID != 0)
            {
                // Deleting first means the insert below replaces the stored flags instead of
                // adding a second row for the same work step.
                User.Current.Datenbankverbindung.nonquery("DELETE FROM FLSfehler WHERE FAPagID=@id", new DatabaseLibrary.Parameter("id", agFapID));
            }
            // Only the insert is inside the try; its errors are caught and dropped, while errors
            // from the delete above reach the caller.
            try
            {
                // When every flag is cleared, no row is inserted, so the delete alone returns the
                // work step to showing all messages.
                if (optionen != 0)
                {
                    // A belegPosID of 0 is stored as NULL.
                    User.Current.Datenbankverbindung.nonquery("INSERT INTO FLSfehler (FAPagID,BestellungArtikelPositionID,optionen) VALUES ("
                        + (agFapID == 0 ? "NULL" : agFapID.ToString()) + ","
                        + (belegPosID == 0 ? "NULL" : belegPosID.ToString()) + ","
                        + optionen.ToString() + ")");
                }
            }
            catch
            {
            }
        }
    }
}
