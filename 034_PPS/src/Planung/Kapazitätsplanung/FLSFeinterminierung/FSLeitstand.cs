/*
 * Holds the shared colors and limits of the planning board, plus per-user board settings stored in
 * the flsnutzereinstellungen table. Settings objects come only from GetNutzereinstellungen, which
 * keeps one instance per user ID in a static list. The first request for an ID reads that user's
 * row, or writes a default row when none exists. Boolean options are packed into two integer bit
 * masks in which a set bit means the option is off, so the load and Save must use identical bit
 * values. Reset empties the cache so the next request reads the database again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung
{
	/// <summary>
	/// Static colors and limits shared by the board, plus a holiday list with its local date range
	/// and the displayed time window.
	/// </summary>
	public class FSLeitstand
	{
		public static Color Grün = Color.FromArgb(0, 204, 0);
		public static Color Gelb = Color.FromArgb(224, 212, 0);
		public static Color Orange = Color.FromArgb(224, 112, 0);
		public static Color Rot = Color.FromArgb(255, 0, 0);
		public static Color Black = Color.FromArgb(0, 0, 0);

		public static readonly DateTime MINDATE = new DateTime(1900, 1, 1);
		public static readonly DateTime MAXDATE = new DateTime(2999, 12, 31);
		public static readonly int MAXYEARS = 1;
		public static readonly int DRAGPIXEL = 2;
		public static readonly int MAXZEILEN = 100;

		public static Random Rnd = new Random();

		public ArrayList Feiertage = new ArrayList();
		/// <summary>
		/// The range starts inverted, with "von" after "bis", so it covers no date until it is
		/// assigned.
		/// </summary>
		public DateTime FeiertageVonLokal = DateTime.MaxValue;
		public DateTime FeiertageBisLokal = DateTime.MinValue;

		DateTime anzeigeStart;
		DateTime anzeigeEnde;

		public FSLeitstand(DateTime anzeigeStart, DateTime anzeigeEnde)
		{

			// Goes through SetAnzeigeStartUndEnde so the display window is set in one place.
			SetAnzeigeStartUndEnde(anzeigeStart, anzeigeEnde);
		}

		public void SetAnzeigeStartUndEnde(DateTime anzeigeStart, DateTime anzeigeEnde)
		{
			this.anzeigeEnde = anzeigeEnde;
			this.anzeigeStart = anzeigeStart;
		}
	}
	public class LeitstandNutzereinstellungen
	{
		public List<DateTime> Feiertage = new List<DateTime>();
		public DateTime FeiertageVonLokal = DateTime.MaxValue;
		public DateTime FeiertageBisLokal = DateTime.MinValue;

		public bool FarbeNachFA = true;
		public bool PositionAnzeigen = true;
		public bool BearbeitungstypAnzeigen = true;
		public bool ArtikelBezeichnungAnzeigen = true;
		public bool KommentarInRessourcenÜbersicht = true;
		public bool FertigungsauftragsnummerAnzeigen = true;
		public bool FertigungsauftragsbezeichnungAnzeigen = true;
		public bool ArtikelnummerAnzeigen = true;
		public bool PfeileAnzeigen = true;
		public bool SchichtmodellAnzeigen;
        public bool ZeiterfassungAnzeigen;
		public bool AbwesenheitAnzeigen;
		public bool MeldungKritisch = true;
		public bool MeldungWarnung = true;
		public bool MeldungInformation = true;
		public bool MeldungPlanungReihenfolge = true;
		public bool MeldungTerminVerspätet = true;
		public bool MeldungTerminDeadline = true;
		public bool KollisionInArbeitsgang = true;
		public bool KollisionInFertigungsauftrag = true;
		public bool SortierungWerkbereich;
		public bool SortierungBezeichnung;
		public bool SortierungNummer;
		public bool AnzeigeMaschinen;
		public bool AnzeigeArbeitskraft;
		public int MarkierterFAindex;
		public int Jahr = 0;
		public int Monat = 0;
		public int WerkbereichID = 0;

		public DateTime VonDatum = DateTime.MinValue;
		public DateTime BisDatum = DateTime.MinValue;

        /// <summary>
        /// User ID 0, the defaults row, and any negative ID count as read-only.
        /// </summary>
        public bool IsReadOnlyUser { get { return userID <= 0; } }

        int userID;
		int scrollSpeed = 2;
        int timerInterval = 10;
		public int ScrollSpeed
		{
			get
			{
				return scrollSpeed;
			}
			set
			{
				// An unchanged value returns before the clamp; any other value is forced into
				// 0..4, so 7 becomes 4 and -1 becomes 0.
				if (value == scrollSpeed) return;
				scrollSpeed = Math.Max(0, Math.Min(4, value));
			}

		}
		public int TimerInterval
		{
			get
			{
				return timerInterval;
			}
			set
			{
				if (value == timerInterval) return;
				// Clamped to 1..120, so 0 becomes 1 and 500 becomes 120.
				timerInterval = Math.Max(1, Math.Min(120, value));
			}
		}
        public bool TimerAN;
		public bool MonatJahr;
		public int ZeitanzeigeModus;
		public bool RessourceGrossAnsicht;
		public bool AutomatischeSuche;
		public bool SucheBeimStart;
		/// <summary>
		/// Cache shared by all callers, holding one settings object per user ID and searched
		/// linearly.
		/// </summary>
		static List<LeitstandNutzereinstellungen> le = new List<LeitstandNutzereinstellungen>();
		/// <summary>
		/// Private, so instances are created only through GetNutzereinstellungen; the integer ID is
		/// concatenated into the SQL text.
		/// </summary>
		private LeitstandNutzereinstellungen(int id)
		{
			using (var dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM flsnutzereinstellungen WHERE UserID=" + id.ToString()))
			{
				this.userID = id;
				if (dr.Read())
				{
					// Each bit marks an option that is off. For example, ao = 5 sets bits 1 and 4,
					// so FarbeNachFA and BearbeitungstypAnzeigen become false and every other
					// option read here becomes true.
					int ao = dr.GetInt32("anzeigeoptionen");
					this.FarbeNachFA = ((ao & 1) == 1) ? false : true;
					this.PositionAnzeigen = ((ao & 2) == 2) ? false : true;
					this.BearbeitungstypAnzeigen = ((ao & 4) == 4) ? false : true;
					this.ArtikelBezeichnungAnzeigen = ((ao & 8) == 8) ? false : true;
					this.KommentarInRessourcenÜbersicht = ((ao & 16) == 16) ? false : true;
					this.KollisionInArbeitsgang = ((ao & 32) == 32) ? false : true;
					this.KollisionInFertigungsauftrag = ((ao & 64) == 64) ? false : true;
					this.SchichtmodellAnzeigen = ((ao & 128) == 128) ? false : true;
					this.AbwesenheitAnzeigen = ((ao & 256) == 256) ? false : true;
					this.ZeiterfassungAnzeigen = ((ao & 512) == 512) ? false : true;
					this.PfeileAnzeigen = ((ao & 1024) == 1024) ? false : true;
					this.SortierungBezeichnung = ((ao & 2048) == 2048) ? false : true;
					this.SortierungWerkbereich = ((ao & 4096) == 4096) ? false : true;
					this.SortierungNummer = ((ao & 8192) == 8192) ? false : true;
					this.AnzeigeArbeitskraft = ((ao & 16384) == 16384) ? false : true;
					this.AnzeigeMaschinen = ((ao & 32768) == 32768) ? false : true;

					//Im Zuge Zusatz-Anzeige FAh, FAb, FAn
					this.FertigungsauftragsnummerAnzeigen = (ao & 65536) != 65536;
					this.FertigungsauftragsbezeichnungAnzeigen = (ao & 131072) != 131072;
					this.ArtikelnummerAnzeigen = (ao & 262144) != 262144;

					// Only bits 1, 2, 4, 64, 128 and 256 map to flags; bits 8, 16 and 32 are not
					// read.
					int wm = dr.GetInt32("warnmeldungen");
					this.MeldungKritisch = ((wm & 1) == 1) ? false : true;
					this.MeldungWarnung = ((wm & 2) == 2) ? false : true;
					this.MeldungInformation = ((wm & 4) == 4) ? false : true;
					this.MeldungPlanungReihenfolge = ((wm & 64) == 64) ? false : true;
					this.MeldungTerminVerspätet = ((wm & 128) == 128) ? false : true;
					this.MeldungTerminDeadline = ((wm & 256) == 256) ? false : true;

					// The stored values are assigned to the backing fields directly, so the
					// property clamps do not apply to them.
					this.scrollSpeed = dr.GetInt32("scroll");
                    timerInterval = dr.GetInt32("Timer");
					// A null date column gives MinValue, the same value used for "no date set".
					this.VonDatum = !dr.IsDBNull("dateVon") ? dr.GetDateTime("dateVon") : DateTime.MinValue;
					this.BisDatum = !dr.IsDBNull("dateBis") ? dr.GetDateTime("dateBis") : DateTime.MinValue;

					this.Jahr = dr.GetNullsafeInt("Jahr");
					this.Monat = dr.GetNullsafeInt("Monat");
					this.WerkbereichID = dr.GetNullsafeInt("WerkbereichID");
					this.TimerAN = dr.GetBoolean("TimerAn");
					this.MonatJahr = dr.GetBoolean("MonatJahr");
					this.ZeitanzeigeModus = dr.GetInt16("ZeitanzeigeModus");
					this.RessourceGrossAnsicht = dr.GetBoolean("RessourceGrossAnsicht");
					this.SucheBeimStart = dr.GetBoolean("bSucheBeimStart");
					this.AutomatischeSuche = dr.GetBoolean("bAutomatischeSuche");
				}
				else
				{
					// When no row exists, ID 0 has the comment option switched off, and every ID
					// gets a row saved from the field defaults. Options without an initializer,
					// such as SchichtmodellAnzeigen, start false and are therefore saved as set
					// bits.
					if (id == 0) //defaults
						this.KommentarInRessourcenÜbersicht = false;
					this.Save();
				}
			}
		}
		public void Save()
		{

			// Mirrors the load: each false option adds its bit. With only FarbeNachFA and
			// PositionAnzeigen false, ao is 1 + 2 = 3.
			int ao = 0;
			if (!this.FarbeNachFA) ao += 1;
			if (!this.PositionAnzeigen) ao += 2;
			if (!this.BearbeitungstypAnzeigen) ao += 4;
			if (!this.ArtikelBezeichnungAnzeigen) ao += 8;
			if (!this.KommentarInRessourcenÜbersicht) ao += 16;
			if (!this.KollisionInArbeitsgang) ao += 32;
			if (!this.KollisionInFertigungsauftrag) ao += 64;
			if (!this.SchichtmodellAnzeigen) ao += 128;
			if (!this.AbwesenheitAnzeigen) ao += 256;
			if (!this.ZeiterfassungAnzeigen) ao += 512;
			if (!this.PfeileAnzeigen) ao += 1024;
			if (!this.SortierungBezeichnung) ao += 2048;
			if (!this.SortierungWerkbereich) ao += 4096;
			if (!this.SortierungNummer) ao += 8192;
			// AnzeigeMaschinen maps to 32768 and AnzeigeArbeitskraft to 16384, matching the load
			// even though the order is swapped here.
			if (!this.AnzeigeMaschinen) ao += 32768;
			if (!this.AnzeigeArbeitskraft) ao += 16384;

			//Im Zuge Zusatz-Anzeige FAh, FAb, FAn
			if (!this.FertigungsauftragsnummerAnzeigen) ao += 65536;
			if (!this.FertigungsauftragsbezeichnungAnzeigen) ao += 131072;
			if (!this.ArtikelnummerAnzeigen) ao += 262144;


			int wm = 0;
			if (!this.MeldungKritisch) wm += 1;
			if (!this.MeldungWarnung) wm += 2;
			if (!this.MeldungInformation) wm += 4;
			if (!this.MeldungPlanungReihenfolge) wm += 64;
			if (!this.MeldungTerminVerspätet) wm += 128;
			if (!this.MeldungTerminDeadline) wm += 256;

			// The row is replaced by a separate delete and then an insert; if the insert fails,
			// the user is left with no row.
			User.Current.Datenbankverbindung.nonquery("DELETE FROM flsnutzereinstellungen WHERE UserID=" + userID.ToString());
			// Booleans are written as bool.ToString() text, and dates go through
			// DbTools.DateToDBValue.
			User.Current.Datenbankverbindung.nonquery("INSERT INTO flsnutzereinstellungen (UserID,warnmeldungen,anzeigeoptionen,scroll,Timer,dateVon,dateBis,Jahr,Monat,WerkbereichID,TimerAn,MonatJahr,ZeitanzeigeModus,RessourceGrossAnsicht,bSucheBeimStart,bAutomatischeSuche) VALUES (" +
				this.userID.ToString() + "," + wm.ToString() + "," + ao.ToString() + "," + this.scrollSpeed.ToString() + "," + this.timerInterval.ToString() + "," +
                DbTools.DateToDBValue(VonDatum) + "," + DbTools.DateToDBValue(BisDatum) + "," + Jahr.ToString() + "," + Monat.ToString() + "," + WerkbereichID.ToString() + "," + this.TimerAN.ToString() + ","
				+ this.MonatJahr.ToString() + ","  + this.ZeitanzeigeModus.ToString() + "," + this.RessourceGrossAnsicht.ToString() + "," + this.SucheBeimStart.ToString() + "," + this.AutomatischeSuche.ToString() + ")");
		}
		public static LeitstandNutzereinstellungen GetNutzereinstellungen(int userID)
		{
			// On a miss, a new object is constructed, which loads or creates the user's row, and
			// is then cached so later calls for that ID share it.
			foreach (LeitstandNutzereinstellungen le in LeitstandNutzereinstellungen.le)
			{
				if (le.userID == userID) return le;
			}
			var lne = new LeitstandNutzereinstellungen(userID);
			LeitstandNutzereinstellungen.le.Add(lne);
			return lne;
		}
		public static void Reset()
		{
			// Only the cache is emptied; objects already handed out keep working, but later
			// lookups build fresh ones from the database.
			le.Clear();
		}
	}

}
