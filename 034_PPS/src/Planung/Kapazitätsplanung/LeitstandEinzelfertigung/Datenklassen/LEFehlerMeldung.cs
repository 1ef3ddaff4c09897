/*
 * Tracks which warnings a user has chosen to hide and stores that choice in the database.
 * LEFfehlerZuWenigAK keeps the hidden days with too few workers in table LEFfehlerZuWenigAK, one
 * row per hidden date, and offers a merge filter that drops those dates from a sorted list of
 * days. LEFfehlerArbeitsgang keeps a bit mask of hidden warning types for one pair of FAPagID and
 * BestellungArtikelPositionID, and it rewrites its LEFfehler row on every change. LEFagMeldung is
 * a plain data holder for one warning, filled from an LEFzuordnung.
 */
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;


namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    /// <summary>
    /// Basisklasse für Fehlerliste.
    /// Überlegung: es gibt keine allgemeine Fehlertabelle, da Fehler im Regelfall
    /// auf den Anzeigeobjekten des AGs oder der Arbeitskraft geprüft werden und es 
    /// daher sinnvoller ist den globalen Zustand ebenfalls auf diesen Objekten zu halten
    /// </summary>
    public abstract class LEFfehlermeldungen
    {
        /// <summary>
        /// True means the warning is shown; subclasses change the value through SetAnzeigen.
        /// </summary>
        protected bool anzeigen = true;

        protected LEFfehlermeldungen() { }
        public abstract void SetAnzeigen(bool value);
        public bool GetAnzeigen()
        {
            return anzeigen;
        }
    }

    /// <summary>
    /// klasse beziehen sich auf Tage an denen zuwenig Arbeitskräfte vorhanden waren
    /// </summary>
    public class LEFfehlerZuWenigAK : LEFfehlermeldungen
    {
        private DateTime datum;

        /// <summary>
        /// A new instance starts with anzeigen set to true without reading the table, whatever is
        /// stored for this date.
        /// </summary>
        public LEFfehlerZuWenigAK(DateTime datum)
		{
			 this.datum= datum;
        }

        /// <summary>
        /// gibt das Tagesdatum zurück
        /// </summary>
        public DateTime Datum
        {
            get { return datum; }
        }

        public override void SetAnzeigen(bool value)
        {
            // No database work is done when the state does not change.
            if (value == anzeigen)
            {
                return;
            }

            User.Current.Datenbankverbindung.BeginTransaction();
            try
            {
                // The row for this date is always removed first and added back only when hiding,
                // so the table holds one row per hidden date, and showing simply deletes that row.
                User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFfehlerZuWenigAK WHERE dateValue= " + DbTools.DateToDBValue(datum));
                if (!value)
                {
					User.Current.Datenbankverbindung.nonquery("INSERT INTO LEFfehlerZuWenigAK VALUES(" + DbTools.DateToDBValue(datum) + ")");
                }
                User.Current.Datenbankverbindung.Commit();
                // The flag is updated only after the commit. On any error the transaction is
                // rolled back and the exception is swallowed, so the flag keeps its old value.
                anzeigen = value;
            }
            catch
            {
				User.Current.Datenbankverbindung.Rollback();
            }
        }

        /// <summary>
        /// gibt ergibt nde Teilmenge der Tage zurück für die keine/zu wenige
        /// Arbeitskräfte gemeldet werden soll
        /// </summary>
        /// <param name="tage">einsortierte Daten</param>
        /// <param name="leitstand"></param>
        /// <returns></returns>
        public static IList<DateTime> Anzuzeigen(IList<DateTime> tage, LeitstandEF leitstand)
        {
            List<DateTime> erg = new List<DateTime>();

            // Both lists must be sorted ascending, because the filter walks through them once,
            // side by side.
            List<DateTime> auszublenden = leitstand.AuszublendendeAKfehler;
            if (auszublenden.Count == 0 || tage.Count == 0)
            {
                // When there is nothing to hide or nothing to filter, the method returns the list
                // it was given, not a copy.
                return tage;
            }

            int auszublInd = 0;
            foreach (DateTime datum in tage)
            {
                // Moves the hidden-date index past every date earlier than the current day. The
                // index never moves back, which is why both lists must be sorted; the comparisons
                // use full DateTime values, so any time part must match as well.
                for (; auszublInd < auszublenden.Count && auszublenden[auszublInd] < datum; auszublInd++) ;
                //Prüfen ob das aktuelle Datum auszublenden ist, falls es existiert
                if (auszublInd == auszublenden.Count || auszublenden[auszublInd] > datum)
                {
					// A day is kept when no hidden date is left or the next hidden date is later,
					// and an exact match is skipped. For example, with days 1, 2 and 3 and hidden
					// day 2, day 1 is kept, day 2 matches and is dropped, and for day 3 the index
					// runs past the end, so day 3 is kept.
					erg.Add(datum);
                }
                //sonst:
                //das aktuelle Objekt ist auszublenden ansonsten überspringen  
            }
            return erg;
        }

        /// <summary>
        /// gibt die Datumswerte zurück die ausgeblendet werden sollen
        /// </summary>
        /// <param name="start">Beginn aller einzusortierenden Datumswerte</param>
        /// <param name="ende">Ende aller einzusortierenden Datumswerte</param>
        /// <returns></returns>
        public static List<DateTime> Auszublenden(DateTime start, DateTime ende)
        {
            List<DateTime> erg = new List<DateTime>();
            // The range is widened by one day on each side; for example, start 10 and ende 20
            // query the dates 9 through 21. ORDER BY gives the sorted order that Anzuzeigen relies
            // on.
            String sql = "SELECT DISTINCT * FROM LEFfehlerZuWenigAK WHERE dateValue >= " + DbTools.DateToDBValue(start.AddDays(-1));
            sql += " AND dateValue <= " + DbTools.DateToDBValue(ende.AddDays(1)) + " ORDER BY dateValue";
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
                while (reader.Read())
                {
                    erg.Add(reader.GetDateTime("dateValue"));
                }
            return erg;
        }
    }

    /// <summary>
    /// Klasse bezieht sich auf einem Arbeitsgang
    /// </summary>
    public class LEFfehlerArbeitsgang
    {
        /// <summary>
        /// achte auf fortlaufenden Zweierpotenzen wegen int-Vergleichs!!
        /// Hinweis: anzuzeigende Meldungen haben das bit auf 0 gesetzt
        /// </summary>
        const int EL_FREMDLEISTER = 1 << 0;
        /// <summary>
        /// FL_MASCHINE has the same value as EL_FREMDLEISTER, so both warning types share bit 0,
        /// and hiding one hides the other.
        /// </summary>
        const int FL_MASCHINE = 1 << 0;
        const int NOCH_NICHT_BEGONNEN = 1 << 1;
        const int VERSPÄTET_BEGONNEN = 1 << 2;
        const int VERSPÄTET_NOCH_NICHT_BEENDET = 1 << 3;
        const int VERSPÄTET_BEENDET = 1 << 4;
        const int NETTOZEIT_MIT_RATE = 1 << 5;
        const int NETTOZEIT = 1 << 6;
        const int RÜSTZEIT = 1 << 7;
        const int SPEDITION = 1 << 8;
        const int REIHENFOLGE = 1 << 9;
        const int KOLLISION = 1 << 10;
        const int SPEDITION2 = 1 << 11;


        private int agFapID;
        private int belegPosID;
        /// <summary>
        /// A set bit means that warning type is hidden, and 0 means every type is shown.
        /// </summary>
        private int optionen; //temporär um zu wissen wass alles ausgeblendet ist


        /// <summary>
        /// Checkt eine Option ab
        /// </summary>
        /// <param name="bit"></param>
        /// <returns></returns>
        private bool Ausgeblendet(int bit)
        {
            // Each constant holds a single bit, so this is true exactly when that bit is set.
            return ((optionen & bit) == bit);
        }

        /// <summary>
        /// setzt eine Option
        /// </summary>
        /// <param name="bit"></param>
        /// <param name="ausblenden"></param>
        private void SetAusblenden(int bit, bool ausblenden)
        {
            // Nothing is saved when the bit already has the wanted state.
            if (Ausgeblendet(bit) == ausblenden)
                return;

            int alt = optionen;
            if (ausblenden)
            {
                optionen |= bit;
            }
            else
            {
                optionen &= ~bit;
            }
            // Each change writes at once; on failure the old state stays.
            try
            {
                Save();
            }
            catch
            {
                // The exception from Save is not rethrown here, so the caller is not told that the
                // write failed.
                optionen = alt;
            }
        }

        public void AddMeldungTyp(LEFagMeldungTyp typ, bool anzeigen)
        {
            // anzeigen true clears the bit and false sets it; a type that is not listed below
            // changes nothing.
            if (typ == LEFagMeldungTyp.EL_FREMDLEISTER || typ == LEFagMeldungTyp.FL_MASCHINE)
            {
                SetAusblenden(EL_FREMDLEISTER, !anzeigen);
            }
            else if (typ == LEFagMeldungTyp.NOCH_NICHT_BEGONNEN)
            {
                SetAusblenden(NOCH_NICHT_BEGONNEN, !anzeigen);
            }
            else if (typ == LEFagMeldungTyp.VERSPÄTET_BEGONNEN)
            {
                SetAusblenden(VERSPÄTET_BEGONNEN, !anzeigen);
            }
            else if (typ == LEFagMeldungTyp.VERSPÄTET_NOCH_NICHT_BEENDET)
            {
                SetAusblenden(VERSPÄTET_NOCH_NICHT_BEENDET, !anzeigen);
            }
            else if (typ == LEFagMeldungTyp.VERSPÄTET_BEENDET)
            {
                SetAusblenden(VERSPÄTET_BEENDET, !anzeigen);
            }
            else if (typ == LEFagMeldungTyp.NETTOZEIT_MIT_RATE)
            {
                SetAusblenden(NETTOZEIT_MIT_RATE, !anzeigen);
            }
            else if (typ == LEFagMeldungTyp.NETTOZEIT)
            {
                SetAusblenden(NETTOZEIT, !anzeigen);
            }
            else if (typ == LEFagMeldungTyp.RÜSTZEIT)
            {
                SetAusblenden(RÜSTZEIT, !anzeigen);
            }
            else if (typ == LEFagMeldungTyp.SPEDITION)
            {
                SetAusblenden(SPEDITION, !anzeigen);
            }
            else if (typ == LEFagMeldungTyp.REIHENFOLGE)
            {
                SetAusblenden(REIHENFOLGE, !anzeigen);
            }
            else if (typ == LEFagMeldungTyp.KOLLISION)
            {
                SetAusblenden(KOLLISION, !anzeigen);
            }
            else if (typ == LEFagMeldungTyp.SPEDITION2)
            {
                SetAusblenden(SPEDITION2, !anzeigen);
            }
        }

        public bool MeldungAnzeigen(LEFagMeldungTyp typ)
        {
            // Uses the same mapping as AddMeldungTyp, and any type that is not listed counts as
            // shown.
            if (typ == LEFagMeldungTyp.EL_FREMDLEISTER || typ == LEFagMeldungTyp.FL_MASCHINE)
            {
                return !Ausgeblendet(EL_FREMDLEISTER);
            }
            else if (typ == LEFagMeldungTyp.NOCH_NICHT_BEGONNEN)
            {
                return !Ausgeblendet(NOCH_NICHT_BEGONNEN);
            }
            else if (typ == LEFagMeldungTyp.VERSPÄTET_BEGONNEN)
            {
                return !Ausgeblendet(VERSPÄTET_BEGONNEN);
            }
            else if (typ == LEFagMeldungTyp.VERSPÄTET_NOCH_NICHT_BEENDET)
            {
                return !Ausgeblendet(VERSPÄTET_NOCH_NICHT_BEENDET);
            }
            else if (typ == LEFagMeldungTyp.VERSPÄTET_BEENDET)
            {
                return !Ausgeblendet(VERSPÄTET_BEENDET);
            }
            else if (typ == LEFagMeldungTyp.NETTOZEIT_MIT_RATE)
            {
                return !Ausgeblendet(NETTOZEIT_MIT_RATE);
            }
            else if (typ == LEFagMeldungTyp.NETTOZEIT)
            {
                return !Ausgeblendet(NETTOZEIT);
            }
            else if (typ == LEFagMeldungTyp.RÜSTZEIT)
            {
                return !Ausgeblendet(RÜSTZEIT);
            }
            else if (typ == LEFagMeldungTyp.SPEDITION)
            {
                return !Ausgeblendet(SPEDITION);
            }
            else if (typ == LEFagMeldungTyp.REIHENFOLGE)
            {
                return !Ausgeblendet(REIHENFOLGE);
            }
            else if (typ == LEFagMeldungTyp.KOLLISION)
            {
                return !Ausgeblendet(KOLLISION);
            }
            else if (typ == LEFagMeldungTyp.SPEDITION2)
            {
                return !Ausgeblendet(SPEDITION2);
            }
            return true;
        }

		private void Save()
		{
			// With neither key set there is no row to write, so the mask stays in memory only.
			if (belegPosID == 0 && agFapID == 0)
			{
				return;
			}
			User.Current.Datenbankverbindung.BeginTransaction();
			try
			{
				// Rows under each nonzero key are removed before the new row is written, so this
				// object leaves at most one row for its keys.
				if (agFapID != 0)
				{
					User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFfehler WHERE FAPagID=" + agFapID.ToString());
				}
				if (belegPosID != 0)
				{
					User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFfehler WHERE BestellungArtikelPositionID=" + belegPosID.ToString());
				}
				// A mask with every type shown is stored as no row at all. For example, agFapID
				// 17, belegPosID 0 and mask 6 delete the rows with FAPagID 17 and insert (17,
				// NULL, 6).
				if (optionen != 0)
				{
				    // A key of 0 is written as NULL; deletes and insert run in one transaction.
				    User.Current.Datenbankverbindung.nonquery("INSERT INTO LEFfehler (FAPagID,BestellungArtikelPositionID,optionen) VALUES (" + (agFapID == 0 ? "NULL" : agFapID.ToString())
									 + "," + (belegPosID == 0 ? "NULL" : belegPosID.ToString()) + "," + optionen.ToString() + ")");
				}
				User.Current.Datenbankverbindung.Commit();
			}
			catch
			{
				User.Current.Datenbankverbindung.Rollback();
				// Rethrows after the rollback so that SetAusblenden can restore the previous mask.
				throw;
			}
        }

        /// <summary>
        /// liefert Meldungenmöglichkeiten
        /// </summary>
        /// <param name="fapID"></param>
        /// <param name="optionen"></param>
        public LEFfehlerArbeitsgang(int fapID, int belegPosID, int optionen)
        {
            // Stores the mask as given without saving; only a later change through SetAusblenden
            // writes to the database.
            this.optionen = optionen;
            this.agFapID = fapID;
            this.belegPosID = belegPosID;
        }
    }

    /// <summary>
    /// eine diskrete Warnung
    /// </summary>
    public class LEFagMeldung
    {
        public LEFagMeldungTyp Typ;
        public LEFfehlermeldungenTyp Fehlertyp;
        public LEFfehlermeldungenPriorität Priorität;
        /// <summary>
        /// LefMaschineID, LefAblageID, FapAgID and BelegPosID start at 0, and the constructor
        /// overwrites them from the LEFzuordnung.
        /// </summary>
        public int LefMaschineID = 0;
        public int LefAblageID = 0;

        public int FapAgID = 0;
        public int BelegPosID = 0;

		public string Text = "";
		public string Betroffen = "";
		
        public LEFagMeldung(LEFagMeldungTyp typ, LEFfehlermeldungenTyp fehlertyp, LEFfehlermeldungenPriorität priorität, LEFzuordnung lefz, string text, string betroffen)
        {
			this.Text = text;
            this.Typ = typ;
            this.Fehlertyp = fehlertyp;
            this.LefMaschineID = lefz.LefMaschineID;
            this.LefAblageID = lefz.LefAblageID;
            this.FapAgID = lefz.FapAgID;
            // BelegPosID is taken from the WaWiAngebotPositionID of the LEFzuordnung.
            this.BelegPosID = lefz.WaWiAngebotPositionID;
			this.Betroffen = betroffen;
			this.Priorität = priorität;
        }
    }
}
