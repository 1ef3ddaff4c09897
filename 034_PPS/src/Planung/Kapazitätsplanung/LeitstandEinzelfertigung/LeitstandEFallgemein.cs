/*
 * Provides shared display helpers and settings: a plain record of order fields, zoom modes with
 * their minute-to-pixel scaling, a per-view list of dates whose too-few-workers messages are
 * hidden, and two settings classes stored in database tables. User settings are cached per user ID
 * in a static list, and global settings in one static instance. Each is loaded from the database
 * on its first request, written back with Save, and dropped with Reset so that the next request
 * reads it again. Both settings classes pack their booleans into integer bit fields. Both write by
 * deleting the stored rows and then inserting a fresh one.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms ;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Interfaces;


namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
      /// <summary>
      /// Carries only public fields with no behaviour. Zeichnungsnummer starts as an empty string,
      /// unlike VolleNummer, which starts as null.
      /// </summary>
      public class LEFlightWeightFertigungsauftrag
        {
            public int ID ;
            public string VolleNummer ;
            public WertEinheit SollmengePlusMehrarbeit ;
            public string Zeichnungsnummer = "";
            public FertigungsauftragStatus Status;
        }


	//Anzeigemodus
	public class Anzeigemodus
	{
		/// <summary>
		/// Returns 84 for Woche_klein and for any mode not tested here, including Woche_mittel and
		/// Woche_groß. Stunde_klein and Stunde_groß both return 120.
		/// </summary>
		public static int Schrittweite (Art art)
		{
			if (art == Art.Woche_klein)
				return 84;
			if (art == Art.Tag_klein)
				return 96;
			if (art == Art.Tag_groß)
				return 108;
			if (art == Art.Stunde_klein)
				return 120;
			if (art == Art.Stunde_groß)
				return 120;
			return 84;
		}

		/// <summary>
		/// Built lazily by GetAnzeigeModi, so every caller gets the same array instance, and a
		/// change to it by one caller is seen by all.
		/// </summary>
		static object[] array;

		public static object[] GetAnzeigeModi ()
		{
			if (array == null)
			{
				// Lists the modes from the finest scale (Stunde_groß) to the coarsest
				// (Woche_klein). All seven enum members appear, so a mode selector filled from
				// this array offers each one.
				array = new object[7];
				array[0] = Art.Stunde_groß ;
				array[1] = Art.Stunde_klein;
				array[2] = Art.Tag_groß;
				array[3] = Art.Tag_klein;
				array[4] = Art.Woche_groß;
				array[5] = Art.Woche_mittel;
				array[6] = Art.Woche_klein;
			}
			return array;
		}
		/// <summary>
		/// Each value is the pixel width of 120 minutes, because MinutenZuPixel multiplies by this
		/// value and divides by Schrittweite(Stunde_klein), which is 120. For example, Stunde_klein
		/// gives one pixel per minute and Tag_klein gives one pixel per 15 minutes.
		/// </summary>
		public enum Art
		{
			Woche_klein = 1,
			Woche_mittel = 2,
			Woche_groß = 4 ,
			Tag_klein = 8,
			Tag_groß = 36,
			Stunde_klein = 120,
			Stunde_groß = 240
		}
		public static int MinutenZuPixel(double minuten, Art art)
		{
			// Works in double arithmetic before rounding, and Math.Round rounds midpoints to even
			// by default. Example: 45 minutes at Tag_klein is 45*8/120 = 3 px. At Woche_klein it
			// is 45*1/120 = 0.375, which rounds to 0 px.
			return (int)Math.Round(minuten * (int)art / Schrittweite(Art.Stunde_klein));
		}
	}

     /// <summary>
     /// Die konfigurierbaren Meldungen
     /// </summary>
    public class LeitstandEF
        {
        
		private System.DateTime anzeigeStart;
		private System.DateTime anzeigeEnde;
        /// <summary>
        /// Holds dates whose too-few-workers messages are hidden. UnterdrückeMeldung inserts in
        /// ascending order, which keeps the list sorted as long as the list it started from was
        /// sorted.
        /// </summary>
        private List<System.DateTime> auszublendendeAKfehler = new List<DateTime>();

        public LeitstandEF(System.DateTime anzeigeStart, System.DateTime anzeigeEnde)
        {
            this.SetAnzeigeStartUndEnde(anzeigeStart, anzeigeEnde);
        }

        public void SetAnzeigeStartUndEnde(System.DateTime anzeigeStart, System.DateTime anzeigeEnde)
        {
            // Replacing the list below throws away every change made since by ZeigeMeldung and
            // UnterdrückeMeldung.
            this.anzeigeEnde = anzeigeEnde;
            this.anzeigeStart = anzeigeStart;

            // dieser aufruf muss gestartet werden, wenn geänderte arbeitskräftevorgaben vorliegen sonst kann heure problem verschwinden
            auszublendendeAKfehler = Datenklassen.LEFfehlerZuWenigAK.Auszublenden(anzeigeStart, anzeigeEnde);
        }

        /// <summary>
        /// Un-hides one date by removing its first matching entry. Any other message type, or a
        /// date that is not in the list, leaves the list unchanged.
        /// </summary>
        public void ZeigeMeldung(Datenklassen.LEFfehlermeldungen meldung)
        {
            if (meldung is Datenklassen.LEFfehlerZuWenigAK)
            {
                Datenklassen.LEFfehlerZuWenigAK akfehler = meldung as Datenklassen.LEFfehlerZuWenigAK;

                for (int i = 0; i < this.auszublendendeAKfehler.Count; i++)
                {
                    if (this.auszublendendeAKfehler[i] == akfehler.Datum)
                    {
                        this.auszublendendeAKfehler.RemoveAt(i);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Hides a date at its sorted position. Smaller dates are skipped, an equal date returns
        /// without adding a duplicate, and the first larger date marks where to insert. Example:
        /// with [3rd, 7th], hiding the 5th stops at i = 1 and gives [3rd, 5th, 7th]. With an empty
        /// list, the date is inserted at index 0.
        /// </summary>
        public void UnterdrückeMeldung(Datenklassen.LEFfehlermeldungen meldung)
        {
            if (meldung is Datenklassen.LEFfehlerZuWenigAK)
            {
                Datenklassen.LEFfehlerZuWenigAK akfehler = meldung as Datenklassen.LEFfehlerZuWenigAK;

                int i = 0;
                for (; i < this.auszublendendeAKfehler.Count; i++)
                {
                    if (this.auszublendendeAKfehler[i] < akfehler.Datum)
                    {
                        continue;
                    }
                    if (this.auszublendendeAKfehler[i] == akfehler.Datum)
                    {
                        return;
                    }
                    break;
                }
                this.auszublendendeAKfehler.Insert(i, akfehler.Datum);
            }
        }

        /// <summary>
        /// Returns the live list itself, so changes made by a caller affect what ZeigeMeldung and
        /// UnterdrückeMeldung see.
        /// </summary>
        public List<DateTime> AuszublendendeAKfehler
        {
            get
            {
                return auszublendendeAKfehler;
            }
        }

        public static LEFzuordnungTyp AblageTyp2ZuordnungTyp(LEFablageTyp ablageTyp)
        {
            switch (ablageTyp)
            {
                case LEFablageTyp.LAGER:
                    return LEFzuordnungTyp.LAGER;
                case LEFablageTyp.FREMDLEISTER:
                    return LEFzuordnungTyp.FREMDLEISTER;
                case LEFablageTyp.SPEDITION:
                    return LEFzuordnungTyp.SPEDITION;
                // Any ablage type other than LAGER or FREMDLEISTER maps to SPEDITION.
                default:
                    return LEFzuordnungTyp.SPEDITION;
            }
        }

        /// <summary>
        /// These colour fields are static and not readonly, so an assignment anywhere changes the
        /// colour for every user of this class.
        /// </summary>
        public static System.Drawing.Color Grün = Color.FromArgb(0, 204, 0);
        public static System.Drawing.Color Gelb = Color.FromArgb(224, 212, 0);
        public static System.Drawing.Color Orange = Color.FromArgb(224, 112, 0);
        public static System.Drawing.Color Rot = Color.FromArgb(255, 0, 0);

        public static readonly DateTime MINDATE = new DateTime(1900, 1, 1);
        public static readonly DateTime MAXDATE = new DateTime(2999, 12, 31);
        public static readonly int MAXYEARS = 2;
        public static readonly int DRAGPIXEL = 2;
        public static readonly int MAXZEILEN = 100;

        public static Random Rnd = new Random();
    }

    public class LeitstandEFNutzereinstellungen
    {
        /// <summary>
        /// Setting the property clamps the value to 0..4, so 7 becomes 4 and -1 becomes 0. The
        /// constructor assigns the stored value directly, bypassing this clamp.
        /// </summary>
        public int ScrollSpeed
		{
			get
			{
				return scrollSpeed;
			}
			set
			{
				if (value == this.scrollSpeed)
				{
					return;
				}
				this.scrollSpeed = Math.Max(0, Math.Min(4, value));
			}
		}

        public bool FarbeNachFA = true;
        public bool PositionAnzeigen = true;
        public bool BearbeitungstypAnzeigen = true;
        public bool ArtikelBezeichnungAnzeigen = true;
        public bool KommentarInRessourcenÜbersicht = true;
        public bool PfeileAnzeigen = true;
        public bool KollisionInArbeitsgang = true;
        public bool KollisionInFertigungsauftrag = true;

        public bool MeldungKritisch = true;
        public bool MeldungWarnung = true;
        public bool MeldungInformation = true;
        /// <summary>
        /// The only message flag that starts false. A user with no stored row therefore starts with
        /// this message type off.
        /// </summary>
        public bool MeldungPlanungAK;
        public bool MeldungPlanungMasch = true;
        public bool MeldungPlanungELFL = true;
        public bool MeldungPlanungReihenfolge = true;
        public bool MeldungTerminVerspätet = true;
        public bool MeldungTerminDeadline = true;
        public bool MeldungKostenZuTeuer = true;
        public bool MeldungKostenMaschinenauslastung = true;

        public bool AngeboteAnzeigen = true;

        public bool KostenAusRessourcen;
        public bool ZeitenAusRessourcen;
        public int MarkierterFAindex;

        public List<DateTime> Feiertage = new List<DateTime>();
        public DateTime FeiertageVonLokal = DateTime.MaxValue;
        public DateTime FeiertageBisLokal = DateTime.MinValue;

        private int scrollSpeed = 2;

        private int userID;

        /// <summary>
        /// Private, so instances come only from GetNutzereinstellungen, which caches them per user
        /// ID.
        /// </summary>
        private LeitstandEFNutzereinstellungen(int id)
        {
            //Datenbank auslesen

			using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM lefnutzereinstellungen WHERE UserID=" + id, new Parameter[] {}))
			{
				this.userID = id;
				if (dr.Read())
				{
					// Anzeigeoptionen

					int anzeigeoptionen = dr.GetInt32("anzeigeoptionen");

					// In this column a set bit means the option is off, so 0 turns every display
					// option on. The exceptions are 256 and 512, where a set bit turns the option
					// on. Example: 272 = 16 + 256 turns off KommentarInRessourcenÜbersicht and
					// turns on KostenAusRessourcen.
					this.FarbeNachFA = (anzeigeoptionen & 1) != 1;
                    this.PositionAnzeigen = (anzeigeoptionen & 2) != 2;
                    this.BearbeitungstypAnzeigen = (anzeigeoptionen & 4) != 4;
                    this.ArtikelBezeichnungAnzeigen = (anzeigeoptionen & 8) != 8;
                    this.KommentarInRessourcenÜbersicht = (anzeigeoptionen & 16) != 16;

                    this.AngeboteAnzeigen = (anzeigeoptionen & 32) != 32;
                    this.KollisionInArbeitsgang = (anzeigeoptionen & 64) != 64;
                    this.KollisionInFertigungsauftrag = (anzeigeoptionen & 128) != 128 ;

                    // Kostenermittlung
                    this.KostenAusRessourcen = (anzeigeoptionen & 256) == 256 ;
                    this.ZeitenAusRessourcen = (512 == (anzeigeoptionen & 512));

                    // Abhaengigkeiten
                    this.PfeileAnzeigen = (anzeigeoptionen & 1024) != 1024 ;

					//Warnmeldungen

					int warnmeldungen = dr.GetInt32("warnmeldungen");

					// Every warning bit is inverted: a set bit turns that message type off.
					this.MeldungKritisch = (warnmeldungen & 1) != 1;
					this.MeldungWarnung = (warnmeldungen & 2) != 2;
					this.MeldungInformation = (warnmeldungen & 4) != 4;
					this.MeldungPlanungAK = (warnmeldungen & 8) != 8;
                    this.MeldungPlanungMasch = (warnmeldungen & 16) != 16;
                    this.MeldungPlanungELFL = (warnmeldungen & 32) != 32;
					this.MeldungPlanungReihenfolge = (warnmeldungen & 64) != 64;
					this.MeldungTerminVerspätet = (warnmeldungen & 128) != 128;
                    this.MeldungTerminDeadline = (warnmeldungen & 256) != 256;
                    this.MeldungKostenZuTeuer = (warnmeldungen & 512) != 512;
					this.MeldungKostenMaschinenauslastung = (warnmeldungen & 1024) != 1024 ;

					//Scrolleinstellungen

					this.scrollSpeed = dr.GetInt32("scroll");
				}
				else
				{
					// With no stored row, the field defaults are kept, except that user ID 0 also
					// turns off KommentarInRessourcenÜbersicht. Save then writes these defaults,
					// so the next load finds a row.
					if (id == 0)
					{
						this.KommentarInRessourcenÜbersicht = false;
					}
					this.Save();
				}
			}
        }

        public bool IsReadOnlyUser
        {
            get
            {
                // Treats user ID 0 and negative IDs alike.
                return (this.userID <= 0);
            }
        }

        /// <summary>
        /// Encodes each flag with the same bit values and inversions that the constructor decodes,
        /// so a save followed by a load gives back the same settings. Any change to a bit here must
        /// be made in the constructor too.
        /// </summary>
        public void Save()
        {
            //Anzeigeoptionen

            int anzeigeoptionen = 0;

			if (!this.FarbeNachFA)
				anzeigeoptionen += 1;

			if (!this.PositionAnzeigen)
                anzeigeoptionen += 2;

            if (!this.BearbeitungstypAnzeigen)
                anzeigeoptionen += 4;

            if (!this.ArtikelBezeichnungAnzeigen)
                anzeigeoptionen += 8;

            if (!this.KommentarInRessourcenÜbersicht)
                anzeigeoptionen += 16;

            if (!this.AngeboteAnzeigen)
                anzeigeoptionen += 32;

            if (!this.KollisionInArbeitsgang)
                anzeigeoptionen += 64;

            if (!this.KollisionInFertigungsauftrag)
                anzeigeoptionen += 128;

            if (this.KostenAusRessourcen)
                anzeigeoptionen += 256;

            if (this.ZeitenAusRessourcen)
                anzeigeoptionen += 512;

            if (!this.PfeileAnzeigen)
                anzeigeoptionen += 1024;

			//Warnmeldungen

			int warnmeldungen = 0;

			if (!this.MeldungKritisch)
				warnmeldungen += 1;
			if (!this.MeldungWarnung)
				warnmeldungen += 2;
			if (!this.MeldungInformation)
				warnmeldungen += 4;
			if (!this.MeldungPlanungAK)
				warnmeldungen += 8;
			if (!this.MeldungPlanungMasch)
				warnmeldungen += 16; 
			if (!this.MeldungPlanungELFL)
				warnmeldungen += 32;
			if (!this.MeldungPlanungReihenfolge)
				warnmeldungen += 64;
			if (!this.MeldungTerminVerspätet)
				warnmeldungen += 128;
			if (!this.MeldungTerminDeadline)
				warnmeldungen += 256;
			if (!this.MeldungKostenZuTeuer)
				warnmeldungen += 512;
			if (!this.MeldungKostenMaschinenauslastung)
				warnmeldungen += 1024 ;

			//Sichern

            User.Current.Datenbankverbindung.nonquery("DELETE FROM lefnutzereinstellungen WHERE UserID=" + this.userID, new Parameter[] {});
			// Runs after the delete, so the user is left with a single row holding the current
			// values.
			User.Current.Datenbankverbindung.nonquery("INSERT INTO lefnutzereinstellungen (UserID,warnmeldungen,anzeigeoptionen,scroll) VALUES (" + this.userID + "," + warnmeldungen + "," + anzeigeoptionen + "," + this.scrollSpeed + ")", new Parameter[] {});
		}

		/// <summary>
		/// Holds one cached instance per user ID. Changes made to a returned instance are shared by
		/// every caller and reach the database only through Save.
		/// </summary>
		static List<LeitstandEFNutzereinstellungen> le = new List<LeitstandEFNutzereinstellungen>();
		/// <summary>
		/// Searches the cache linearly by user ID. On a miss, it builds the settings from the
		/// database, which may insert a default row, and caches the new instance.
		/// </summary>
		public static LeitstandEFNutzereinstellungen GetNutzereinstellungen(int userID)
		{
			foreach (LeitstandEFNutzereinstellungen l in le)
			{
				if (l.userID == userID)
				{
					return l;
				}
			}
			LeitstandEFNutzereinstellungen n = new LeitstandEFNutzereinstellungen(userID);
			le.Add(n);
			return n;
		}

		public static void Reset()
		{
			// Clears the cache, so the next request for each user reads the database again.
			// References that callers already hold stay as they are.
			le.Clear();
		}
	}

    public class LeitstandEFGlobaleEinstellungen
    {
        private static LeitstandEFGlobaleEinstellungen e;

        public bool SchichtmodelleLaden;

        public int TimerInterval
        {
            get
            {
                return timerInterval;
            }
            set
            {
                if (value == this.timerInterval)
                {
                    return;
                }
                // Setting the property clamps the value to 1..120. The value read from the
                // database bypasses this clamp.
                this.timerInterval = Math.Max(1, Math.Min(120, value));
            }
        }
        private int timerInterval;
        private LeitstandEFGlobaleEinstellungen()
        {
            // default

            this.SchichtmodelleLaden = false;

            this.timerInterval = 10;
        }

        public static LeitstandEFGlobaleEinstellungen GetGlobaleEinstellungen()
        {
            // Loads the settings on the first request only. Later calls return the same instance
            // until Reset sets it to null.
            if (LeitstandEFGlobaleEinstellungen.e == null)
            {
                // Assigned before the read, so the defaults set by the constructor remain if no
                // row exists.
                e = new LeitstandEFGlobaleEinstellungen();
			    using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM lefglobaleeinstellungen", new Parameter[] {}))
			    {
				    if (dr.Read())
				    {
					    int optionen = dr.GetInt32("optionen");

					    // Only bit 1 of the options column is read here, and a set bit means
					    // SchichtmodelleLaden is on. This is the opposite of the inverted bits in
					    // the user settings.
					    LeitstandEFGlobaleEinstellungen.e.SchichtmodelleLaden = (optionen & 1) == 1;
                        LeitstandEFGlobaleEinstellungen.e.timerInterval = dr.GetInt32("timer");
                    }
				    else
				    {

                        // Stores the same values the constructor uses as defaults, so the stored
                        // row matches the instance.
                        User.Current.Datenbankverbindung.nonquery("INSERT INTO lefglobaleeinstellungen (optionen, timer) VALUES (0,10)", new Parameter[] { });
                    }
			    }
            }
            return LeitstandEFGlobaleEinstellungen.e;
        }
        public static void Reset()
        {
            LeitstandEFGlobaleEinstellungen.e = null;
        }
        public void Save()
        {
            int optionen = 0;

            if (this.SchichtmodelleLaden)
                optionen += 1;


            // Deletes every row before inserting, so the table holds a single row after each save.
            User.Current.Datenbankverbindung.nonquery("DELETE FROM lefglobaleeinstellungen", new Parameter[] { });
            User.Current.Datenbankverbindung.nonquery("INSERT INTO lefglobaleeinstellungen (optionen, timer) VALUES (" + optionen + "," + this.timerInterval + ")", new Parameter[] { });
        }
    }
}
