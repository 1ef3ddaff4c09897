/*
 * Represents one local day of a scheduling entry, with the net working minutes that count per 24
 * gross hours and a warning flag. BruttoÜberschneidung measures how many gross minutes of a UTC
 * window fall on this day within the entry. NettoMinuten and BruttoMinuten convert between gross
 * and net minutes with the day's ratio. Save and Delete keep the matching row in the
 * lefzuordnungtag table in step, using ID 0 to mean no row exists yet.
 */
using DatabaseLibrary;
using System;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    public class LEFzuordnungTag
    {
        public int ID;
        public LEFzuordnung LefZuordnung;
        /// <summary>
        /// 1440 net minutes per 24 hours means the whole day counts, so gross and net minutes are
        /// equal.
        /// </summary>
        public int NettoMinutenPro24hBrutto = 1440;
        public DateTime DatumLokal = LeitstandEF.MINDATE;
        public bool Warnen = true;

        internal LEFzuordnungTag(int id, LEFzuordnung lefZuordnung, DateTime datumLokal, int nettoMinutenPro24hBrutto, bool warnen )
        {
            this.ID = id;
            this.LefZuordnung = lefZuordnung;
            this.DatumLokal = datumLokal;
            this.Warnen = warnen;
            this.NettoMinutenPro24hBrutto = nettoMinutenPro24hBrutto;
        }

        /// <summary>
        /// Copies the day settings onto another entry with ID 0, so the next Save inserts a new row
        /// instead of overwriting the source row.
        /// </summary>
        internal LEFzuordnungTag(LEFzuordnungTag tag, LEFzuordnung lefZuordnung )
        {
            this.ID = 0;
            this.LefZuordnung = lefZuordnung;
            this.DatumLokal = tag.DatumLokal;
            this.Warnen = tag.Warnen;
            this.NettoMinutenPro24hBrutto = tag.NettoMinutenPro24hBrutto;
        }

        public bool Überschneidet(LEFzuordnung lefz)
        {
            if (lefz != null)
            {
                // True when the entry starts on or before this day's date and has not ended before
                // DatumLokal.
                if (lefz.StartZeitUTC.ToLocalTime().Date <= this.DatumLokal &&
                    lefz.EndeZeitUTC.ToLocalTime() >= this.DatumLokal )
                    return true;
            }

            return false;
        }

        public double NettoMinuten(double bruttoÜberschneidung)
        {
            // Example: 720 net minutes per day and 120 gross minutes of overlap give 60 net
            // minutes.
            return (NettoMinutenPro24hBrutto * bruttoÜberschneidung) / (24.0 * 60.0);
        }

        public double BruttoMinuten(double nettoÜberschneidung)
        {
            // Inverse of NettoMinuten: 60 net minutes at 720 per day give 120 gross minutes. If
            // NettoMinutenPro24hBrutto is 0, the double division yields Infinity or NaN instead of
            // throwing.
            return (nettoÜberschneidung * (24.0 * 60.0)) / NettoMinutenPro24hBrutto ;
        }

        public double BruttoÜberschneidung( DateTime vonUTC, DateTime bisUTC)
        {
            // Returns zero when the entry is missing, does not reach this day, or lies outside the
            // window.
            if ( LefZuordnung == null || 
                LefZuordnung.StartZeitUTC.ToLocalTime().Date > this.DatumLokal ||
                LefZuordnung.EndeZeitUTC.ToLocalTime() < this.DatumLokal ||
               bisUTC <= LefZuordnung.StartZeitUTC ||
               vonUTC >= LefZuordnung.EndeZeitUTC)
                return 0;

            // Intersects three ranges: DatumLokal to one day later, converted to UTC; the entry's
            // start to end; and vonUTC to bisUTC. Example with local time equal to UTC: an entry
            // from 22:00 to 06:00 across this day and a window from 05:00 to 12:00 give 05:00 to
            // 06:00, which is 60 minutes.
            DateTime vonTag = DatumLokal.ToUniversalTime();
            if (vonTag < LefZuordnung.StartZeitUTC)
                vonTag = LefZuordnung.StartZeitUTC;
            if (vonTag < vonUTC)
                vonTag = vonUTC;
            DateTime bisTag = DatumLokal.AddDays(1).ToUniversalTime();
            if (bisTag > LefZuordnung.EndeZeitUTC)
                bisTag = LefZuordnung.EndeZeitUTC;
            if (bisTag > bisUTC)
                bisTag = bisUTC;
            var diff = bisTag - vonTag; 
            return Math.Max(0.0, diff.TotalMinutes);
        }
 
        /// <summary>
        /// speichert die Zuordnung in die Datenbank unter der lefzuordnungtag-Tabelle
        /// </summary>
        /// <returns>function true wenn nicht rückgangig gemacht wurde ansonste false</returns>
        public bool Save()
        {

            // An unsaved entry has no ID for the row to reference, so nothing is written.
            if (this.LefZuordnung == null ||
                this.LefZuordnung.IsNew) 
                return false;
            
            // If the entry no longer covers this day, the row is deleted and false is returned.
            if ((LefZuordnung.StartZeitUTC.ToLocalTime().Date > this.DatumLokal ||
                LefZuordnung.EndeZeitUTC.ToLocalTime() < this.DatumLokal))
            {
                this.Delete();
                return false;
            }

            // A non-zero ID whose row no longer exists is inserted again and receives a new ID.
            Boolean bInsert = (ID == 0);

            if (!bInsert)
            {
                using (var reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT lefzuordnungtagID FROM lefzuordnungtag WHERE lefzuordnungtagID=" + ID.ToString()))
                {
                    bInsert = !reader.Read();
                }
            }

            var valuesDict = new[]{
                                       new Parameter("LEFzuordnungID",LefZuordnung.ID),
                                       new Parameter("nettoMinutenProTag",this.NettoMinutenPro24hBrutto),
                                       new Parameter("dateDatum",this.DatumLokal),
                                       new Parameter("bWarnungAnzeigen",(Warnen?(short)1:(short)0))
                                    };

            // The ID returned by the insert is kept, so later saves update the same row.
            if (bInsert)
                ID = User.Current.Datenbankverbindung.InsertValues_ID("lefzuordnungtag", valuesDict);
            else
                User.Current.Datenbankverbindung.UpdateValues("lefzuordnungtag", "lefzuordnungtagID=" + ID.ToString(), valuesDict);

            return true;
        }
                
		  public void Delete( )
		  {			
            // ID is reset to 0 even when no row existed, so a following Save inserts.
            if (ID != 0)
                User.Current.Datenbankverbindung.nonquery("DELETE FROM lefzuordnungtag WHERE LEFzuordnungtagID=" + ID.ToString());
            ID = 0;
        }

        /// <summary>
        /// Removes every day row of the given entry by its ID; existing LEFzuordnungTag objects
        /// keep their IDs.
        /// </summary>
        public static void Delete(LEFzuordnung lefz)
        {
            if (lefz != null)
            {
                var sql = "DELETE FROM lefzuordnungtag WHERE lefzuordnungid=" + lefz.ID.ToString();
                User.Current.Datenbankverbindung.nonquery(sql);
            }
        }
    }
}
