/*
 * Stores the planning details of one assignment for one local calendar day: the date, the net
 * minutes per 24 gross hours and a warning flag. It converts between gross and net minutes with
 * that rate, measures how much of a UTC window falls on its day within the bar, and stores itself
 * in the lefzuordnungtag table through the current user's database connection. Save and
 * Überschneidet keep a day only while its date lies within the bar's local date span.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
    using WindowsControlLibrary.Benutzerverwaltung;
    using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
    using DatabaseLibrary;
    using System;
    using System.Runtime.CompilerServices;

    public class LEFzuordnungTag
    {
        // Fields
        public int ID;
        public LEFzuordnung LefZuordnung;
        /// <summary>
        /// 0x5a0 is 1440, the minutes in a day, so by default net minutes equal gross minutes.
        /// </summary>
        public int NettoMinutenPro24hBrutto = 0x5a0;
        public DateTime DatumLokal = LeitstandEF.MINDATE;
        public bool Warnen = true;

        // Methods
        internal LEFzuordnungTag(int id, LEFzuordnung lefZuordnung, DateTime datumLokal, int nettoMinutenPro24hBrutto, bool warnen)
        {
            this.ID = id;
            this.LefZuordnung = lefZuordnung;
            this.DatumLokal = datumLokal;
            this.Warnen = warnen;
            this.NettoMinutenPro24hBrutto = nettoMinutenPro24hBrutto;
        }

        /// <summary>
        /// Copies a day's settings for another assignment. ID is 0, so the next Save inserts a new
        /// row.
        /// </summary>
        internal LEFzuordnungTag(LEFzuordnungTag tag, LEFzuordnung lefZuordnung)
        {
            this.ID = 0;
            this.LefZuordnung = lefZuordnung;
            this.DatumLokal = tag.DatumLokal;
            this.Warnen = tag.Warnen;
            this.NettoMinutenPro24hBrutto = tag.NettoMinutenPro24hBrutto;
        }

        /// <summary>
        /// The inverse of NettoMinuten. For example, 240 net minutes at a rate of 480 give 720
        /// gross.
        /// </summary>
        public double BruttoMinuten(double nettoÜberschneidung)
        {
            return ((nettoÜberschneidung * 1440.0) / ((double) this.NettoMinutenPro24hBrutto));
        }

        /// <summary>
        /// Returns 0 when there is no owner, when the day lies outside the bar's local date span,
        /// or when the window does not overlap the bar.
        /// </summary>
        public double BruttoÜberschneidung(DateTime vonUTC, DateTime bisUTC)
        {
            if (((this.LefZuordnung == null) || (this.LefZuordnung.StartZeitUTC.ToLocalTime().Date > this.DatumLokal)) || ((this.LefZuordnung.EndeZeitUTC.ToLocalTime() < this.DatumLokal) || ((bisUTC <= this.LefZuordnung.StartZeitUTC) || (vonUTC >= this.LefZuordnung.EndeZeitUTC))))
            {
                return 0.0;
            }
            // The overlap is clipped to the bar start and the requested window on the left. On the
            // right it is clipped to the day end, the bar end and bisUTC.
            DateTime time = this.DatumLokal.ToUniversalTime();
            if (time < this.LefZuordnung.StartZeitUTC)
            {
                time = this.LefZuordnung.StartZeitUTC;
            }
            if (time < vonUTC)
            {
                time = vonUTC;
            }
            DateTime time2 = this.DatumLokal.AddDays(1.0).ToUniversalTime();
            if (time2 > this.LefZuordnung.EndeZeitUTC)
            {
                time2 = this.LefZuordnung.EndeZeitUTC;
            }
            if (time2 > bisUTC)
            {
                time2 = bisUTC;
            }
            TimeSpan span = time2 - time;
            // Math.Max returns 0 when the clipped end lies before the clipped start.
            return Math.Max(0.0, span.TotalMinutes);
        }

        /// <summary>
        /// Removes every day row of the given assignment. Nothing happens for null.
        /// </summary>
        public static void Delete(LEFzuordnung lefz)
        {
            if (lefz != null)
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM lefzuordnungtag WHERE lefzuordnungid=" + lefz.ID, new Parameter[0]);
            }
        }

        /// <summary>
        /// Without a stored row, only the ID is reset. Afterwards ID is 0, so a later Save inserts
        /// a new row.
        /// </summary>
        public void Delete()
        {
            if (this.ID != 0)
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM lefzuordnungtag WHERE LEFzuordnungtagID=" + this.ID, new Parameter[0]);
            }
            this.ID = 0;
        }

        public double NettoMinuten(double bruttoÜberschneidung)
        {
            return ((this.NettoMinutenPro24hBrutto * bruttoÜberschneidung) / 1440.0);
        }

        /// <summary>
        /// Returns false when there is no owner or the owner has no database ID yet. A day outside
        /// the bar's span is deleted instead of saved. Otherwise the row is inserted when ID is 0
        /// or the row no longer exists, and the new ID is kept. An existing row is updated.
        /// </summary>
        public bool Save()
        {
            if ((this.LefZuordnung == null) || this.LefZuordnung.IsNew)
            {
                return false;
            }
            // The end is compared as a local time, not as a date, so a bar ending exactly at
            // midnight still keeps that day.
            if ((this.LefZuordnung.StartZeitUTC.ToLocalTime().Date > this.DatumLokal) || (this.LefZuordnung.EndeZeitUTC.ToLocalTime() < this.DatumLokal))
            {
                this.Delete();
                return false;
            }
            bool flag = this.ID == 0;
            if (!flag)
            {
                // Checks that the row still exists, so a row deleted elsewhere is inserted again
                // rather than updated.
                DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT lefzuordnungtagID FROM lefzuordnungtag WHERE lefzuordnungtagID=" + this.ID, new Parameter[0]);
                try
                {
                    flag = !reader.Read();
                }
                finally
                {
                    ((IDisposable)reader).Dispose();
                }
            }
            Parameter[] parameters = new Parameter[] { new Parameter("LEFzuordnungID", this.LefZuordnung.ID), new Parameter("nettoMinutenProTag", this.NettoMinutenPro24hBrutto), new Parameter("dateDatum", this.DatumLokal), new Parameter("bWarnungAnzeigen", (short) (this.Warnen ? 1 : 0)) };
            if (flag)
            {
                this.ID = User.Current.Datenbankverbindung.InsertValues_ID("lefzuordnungtag", parameters);
            }
            else
            {
                User.Current.Datenbankverbindung.UpdateValues("lefzuordnungtag", "lefzuordnungtagID=" + this.ID, parameters);
            }
            return true;
        }

        /// <summary>
        /// Uses the same date test as Save: the day must lie between the bar's local start date and
        /// its local end time.
        /// </summary>
        public bool Überschneidet(LEFzuordnung lefz)
        {
            return ((lefz != null) && ((lefz.StartZeitUTC.ToLocalTime().Date <= this.DatumLokal) && (lefz.EndeZeitUTC.ToLocalTime() >= this.DatumLokal)));
        }
    }
}
