/*
 * Records and reads machine work-time entries in the LEFmaschZeiterfassung table: each entry ties
 * a machine, a worker and a production-order operation to a start and an optional end in UTC, and
 * a missing end marks the entry as still running. The static Beginnen and Beenden methods open and
 * close entries directly in the database. The instance members let callers edit, save or delete
 * one loaded entry. The static loaders build lists for a time range, a month, an operation or a
 * set of production orders, and then group them, measure seconds in a window, test overlaps or
 * draw them as bars. Every database access goes through User.Current.Datenbankverbindung, and
 * "now" is always the database server's clock converted to UTC.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Controls;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung;

using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Benutzerverwaltung;

using DatabaseLibrary;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
	public class LEFmaschZeiterfassung: DatabaseLibrary.IDatabaseRow
	{
		/// <summary>
		/// Primary key of the row; 0 means the entry is not stored yet, so Save inserts instead of
		/// updating.
		/// </summary>
		protected int id;
		protected int maschID;
		protected int arbeitskraftID;
		protected int fapAgID;
		protected Bearbeitungstyp bearbTyp = Bearbeitungstyp.Durchlauf;
		/// <summary>
		/// Start and end default to the leitstand's MINDATE until they are loaded or set.
		/// </summary>
		protected DateTime startZeitUTC = FLSFeinterminierung.FSLeitstand.MINDATE;
		protected DateTime endeZeitUTC = FLSFeinterminierung.FSLeitstand.MINDATE;
		protected bool läuft;
		/// <summary>
		/// Comes from the joined lefmaschine row, so every query passed to Load must return a
		/// lefmaschineid column.
		/// </summary>
		protected int lefMaschineID;
		/// <summary>
		/// Absolute pixel bounds and level of the entry's bar, set from outside; Draw subtracts the
		/// caller's offset from them.
		/// </summary>
		public int DrawCoordLeft;
		public int DrawCoordRight;
		public int DrawCoordTop;
		public int DrawCoordBottom;
		public int DrawLevel;

		/// <summary>
		/// Set by any setter that changes a value and by Delete; only a successful Save clears it.
		/// </summary>
		protected bool modified;

		internal LEFmaschZeiterfassung() { }

		public int ID { get { return id; } }

		public int ArbeitskraftID {
			get { return arbeitskraftID; }
			internal set {
				// Uses |= so that a later setter passing an unchanged value cannot reset a flag an
				// earlier change raised.
				modified |= (arbeitskraftID != value);
				arbeitskraftID = value;
			}
		}

		public Bearbeitungstyp Bearbeitungstyp { 
			get { return bearbTyp; } 
			internal set {
				modified |=(bearbTyp != value);
				bearbTyp = value;
			}
		}

		public DateTime StartZeitUTC {
			get { return startZeitUTC; }
			internal set {
				modified |= (startZeitUTC != value);
				startZeitUTC = value;
			}
		}
		
		public DateTime EndeZeitUTC {
			get { return endeZeitUTC; }
			internal set {
				modified |= (endeZeitUTC != value);
				endeZeitUTC = value;
			}
		}

		/// <summary>
		/// The operation ID widened to long.
		/// </summary>
		public long TechPosIndex { get { return fapAgID; } }

		public int MaschID
		{
			get { return maschID; }
			internal set {
				modified |= (maschID != value);
				maschID = value;
			}
		}

		public int FapAgID
		{
			get { return fapAgID; }
			internal set {
				modified |= (fapAgID != value);
				fapAgID = value;
			}
		}

		public int LefMaschineID { get { return lefMaschineID; } }

		public bool Läuft
		{
			get { return läuft; }
			// A state change stamps the end with the server's current UTC time, so stopping a
			// running entry records when it stopped. This setter does not raise the modified flag.
			set
			{
				if (läuft != value)
				{
					endeZeitUTC = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();
				}

				läuft = value;
			}
		}

		internal void Delete()
		{
			// Only a stored row (id > 0) is deleted in the database; the object stays usable.
			if (id > 0)
			{
				User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFmaschZeiterfassung WHERE LEFmaschZeiterfassungID=" + id.ToString());
			}

			// Resetting id to 0 with modified set means a later Save inserts the entry as a new
			// row.
			id = 0;
			modified = true;
		}

		internal bool Save()
		{
            try
            {
                // A running entry is saved with a NULL end, which Load and the Beginnen/Beenden
                // queries read as "still open".
                Parameter pEndeZeit = läuft ? 
					new Parameter("dateEndeUTC", System.DBNull.Value ) : 
					new Parameter("dateEndeUTC", endeZeitUTC );
                Parameter[] p = { new Parameter("FAPagID", fapAgID), new Parameter("MaschineID", maschID), new Parameter("ArbeitskraftID", arbeitskraftID), new Parameter("bBearbTyp", bearbTyp), new Parameter("dateStartUTC", startZeitUTC), pEndeZeit };

                // InsertValues_ID returns the new key, which the object keeps so the next Save
                // updates that row.
                if (id == 0)  //neuer Eintrag
                {
                    id = User.Current.Datenbankverbindung.InsertValues_ID("LEFmaschZeiterfassung", p);
                }
                else
                {
                    User.Current.Datenbankverbindung.UpdateValues("LEFmaschZeiterfassung", "LEFmaschZeiterfassungID=" + id.ToString(), p);
                }

                modified = false;
            }
            catch
            {
                // Any database error is reported only as false; id and modified keep the values
                // they had before the failure.
                return false;
            }

            return true;
		}

		public bool KollidiertMit(LEFmaschZeiterfassung mz)
		{
			// Half-open overlap test: true if the other entry starts at or before this start and
			// ends after it, or this entry starts at or before the other's start and ends after
			// it. Example: 8:00–10:00 against 9:00–11:00 collides; 8:00–9:00 against 9:00–10:00
			// does not, because an end equal to a start is not an overlap.
			return (((mz.endeZeitUTC > startZeitUTC) && (mz.startZeitUTC <= startZeitUTC)) ||
								((startZeitUTC <= mz.startZeitUTC) && (endeZeitUTC > mz.startZeitUTC)));
		}

		public uint SekundenVor(DateTime utcBis, bool inclLaufend)
		{
			// Running entries count only when the caller asks for them.
			if (läuft && !inclLaufend)
			{
				return 0u;
			}

			// A finished entry is cut at the earlier of utcBis and its end; a running entry always
			// runs to utcBis. Example: 8:00–10:00 with utcBis 9:00 gives 3600 seconds, and with
			// utcBis 12:00 gives 7200.
			DateTime utcTo = läuft || (utcBis <= EndeZeitUTC) ? utcBis : EndeZeitUTC;
			if (utcTo <= StartZeitUTC)
			{
				return 0u;
			}

			// The cast to uint drops any fraction of a second.
			return (uint)((utcTo - StartZeitUTC).TotalSeconds);
		}

		public uint SekundenVonBis(DateTime utcVon, DateTime utcBis, bool laufendeBegrenzen)
		{
			// The window end is utcBis, except that it is cut at the entry's end when utcBis lies
			// past it. A running entry is not cut when laufendeBegrenzen is false. Entries loaded
			// while running carry the load time as their end, so cutting them stops at that
			// moment.
			DateTime utcTo = ((läuft && !laufendeBegrenzen) || (utcBis <= EndeZeitUTC)) ? utcBis : EndeZeitUTC;
			// The window start is the later of utcVon and the entry's start. Example: entry
			// 8:00–10:00 with window 9:00–12:00 gives 9:00–10:00, which is 3600 seconds.
			DateTime utcFrom = (utcVon >= StartZeitUTC) ? utcVon : StartZeitUTC;

			if (utcTo <= utcFrom)
			{
				return 0u;
			}

			return (uint)((utcTo - utcFrom).TotalSeconds);
		}

		public static void Beginnen(DateTime startUTC, int maschid, int akid, int agFapID, Bearbeitungstyp bearbTyp)
		{
			// Without a machine or a worker nothing is recorded.
			if (maschid == 0 || akid == 0)
			{
				return;
			}
			try
			{
				// The stored bBearbTyp is 1 for Durchlauf and 0 for every other Bearbeitungstyp.
				int bTyp = (bearbTyp == Bearbeitungstyp.Durchlauf ? 1 : 0);

				//aktuellen Zeiterfassungseintrag dieses Typs auf dieser Maschine von dieser Arbeitskraft holen, falls keiner da ist neuen Eintrag schreiben
				using (IDataReaderEx rdr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT LEFmaschZeiterfassungID FROM LEFmaschZeiterfassung WHERE dateEndeUTC IS NULL" +
                    " AND MaschineID=" + maschid.ToString() + " AND FAPagID = " + agFapID.ToString() + " AND bBearbTyp=" + bTyp.ToString() + " AND ArbeitskraftID=" + akid.ToString()))
				{
					// A new open entry is written only if this machine, operation, type and worker
					// have no open entry yet, so calling Beginnen again does not duplicate it. Any
					// exception is swallowed, so the caller gets no feedback either way.
					if (!rdr.Read())
					{
						Parameter[] p = { new Parameter("FAPagID", agFapID), new Parameter("MaschineID", maschid), new Parameter("ArbeitskraftID", akid), new Parameter("bBearbTyp", bTyp), new Parameter("dateStartUTC", startUTC), new Parameter("dateEndeUTC", System.DBNull.Value) };
						User.Current.Datenbankverbindung.InsertValues_ID("LEFmaschZeiterfassung", p);
					}
				}
			}
			catch { }
		}

		public static void Beenden(int maschid, int akid, int agFapID, Bearbeitungstyp bearbTyp)
		{
			if (maschid == 0 || akid == 0)
			{
				return;
			}
			int bTyp = (bearbTyp == Bearbeitungstyp.Durchlauf ? 1 : 0);

			//Zeiterfassungseintrag dieses Typs auf dieser Maschine von dieser Arbeitskraft holen
			using (IDataReaderEx rdr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT LEFmaschZeiterfassungID FROM LEFmaschZeiterfassung WHERE dateEndeUTC IS NULL" +
					" AND MaschineID=" + maschid.ToString() + " AND FAPagID= " + agFapID.ToString() + " AND bBearbTyp=" + bTyp.ToString() + " AND ArbeitskraftID=" + akid.ToString() + " ORDER BY LEFmaschZeiterfassungID DESC"))
			{
					// The query sorts by ID descending, so the first row read is the newest open
					// entry. It gets the server's current UTC time as its end.
					if (!rdr.Read())
					{
						return;
					}

					//aktuellen auf Ende setzen
					User.Current.Datenbankverbindung.nonquery("UPDATE LEFmaschZeiterfassung SET dateEndeUTC='" + DbTools.DateTimeToDBValue(User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime()) + "' WHERE LEFmaschZeiterfassungID=" + rdr.GetInt32("LEFmaschZeiterfassungID").ToString());

					//alle weiteren offenen Einträge löschen
					while (rdr.Read())
					{
						// Older open entries for the same key are deleted, so after Beenden at
						// most the closed newest entry remains.
						User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFmaschZeiterfassung WHERE LEFmaschZeiterfassungID=" + rdr.GetInt32("LEFmaschZeiterfassungID").ToString());
					}
			}
		}

		public static void Beenden(int agFapID)
		{
			// Closes every open entry of this operation on any machine and for any worker, limited
			// to stored types below 2.
			User.Current.Datenbankverbindung.nonquery("UPDATE LEFmaschZeiterfassung SET dateEndeUTC='" + DbTools.DateTimeToDBValue(User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime()) + "' WHERE dateEndeUTC IS NULL AND bbearbtyp<2 AND FAPagID=" + agFapID.ToString());
		}

		public static List<LEFmaschZeiterfassung> LadeEinträgeLefMaschinenMonat(DateTime monatLokal, int lefMaschid)
		{
			// Month bounds are local midnight on the first day of the month and of the following
			// month, converted to UTC.
			DateTime utcVon = new DateTime(monatLokal.Year, monatLokal.Month, 1).ToUniversalTime();
			// The year is taken from AddMonths(1) as well, so a December month ends on the first
			// of January of the next year.
			DateTime utcBis = new DateTime(monatLokal.AddMonths(1).Year, monatLokal.AddMonths(1).Month, 1).ToUniversalTime();
			// An open entry is included only if the month starts no later than now, so open
			// entries do not show up in future months.
			List<LEFmaschZeiterfassung> ret =  Load("SELECT z.*, m.lefmaschineid FROM lefmaschzeiterfassung z "
				+ " JOIN lefmaschine m ON m.maschineid = z.maschineid AND m.lefmaschineid=" + lefMaschid + " AND z.bbearbtyp<2"
				+ " WHERE z.dateStartUTC< " + DbTools.DateToDBValue( utcBis )
				+ " AND (z.dateEndeUTC> " + DbTools.DateToDBValue( utcVon ) 
				+ " OR (z.dateEndeUTC IS NULL AND " + DbTools.DateToDBValue(utcVon) + " <= " + DbTools.DateToDBValue(User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime()) + "))");
			
			// Each entry is cut to the month, and läuft is cleared so the seconds methods treat
			// the cut end (or the load time) as a fixed end.
			foreach (LEFmaschZeiterfassung mz in ret)
			{
				mz.läuft = false;
				if (mz.startZeitUTC < utcVon)
				{
					mz.startZeitUTC = utcVon;
				}
				if (mz.endeZeitUTC > utcBis)
				{
					mz.endeZeitUTC = utcBis;
				}
			}

			return ret;
		}

		public static List<LEFmaschZeiterfassung> LadeEinträgeSortiert(DateTime vonLokal, DateTime bisLokal)
		{
			// Range overlap with strict bounds; an open entry is always included, whatever its
			// start.
			return Load("SELECT z.*, m.lefmaschineid FROM lefmaschzeiterfassung z " 
																	+ " JOIN lefmaschine m ON m.maschineid = z.maschineid AND z.bbearbtyp<2"
																	+ " WHERE z.dateStartUTC< " + DbTools.DateToDBValue(bisLokal.ToUniversalTime()) 
																	+ " AND (z.dateEndeUTC> " + DbTools.DateToDBValue(vonLokal.ToUniversalTime()) + " OR z.dateEndeUTC IS NULL) ORDER BY z.dateStartUTC");
		}

		public static List<LEFmaschZeiterfassung> LadeEinträgeSortiert(int agFapID, int lefMaschID)
		{
			// All entries of one operation on one leitstand machine, oldest start first.
			return Load("SELECT z.*, m.lefmaschineid FROM lefmaschzeiterfassung z "
																	+ " JOIN lefmaschine m ON m.maschineid = z.maschineid AND z.bbearbtyp<2"
																	+ " AND m.lefmaschineid=" + lefMaschID + " WHERE z.fapAgID=" + agFapID.ToString() + " ORDER BY z.dateStartUTC");
		}

		protected static List<LEFmaschZeiterfassung> Load(string query)
		{
			List<LEFmaschZeiterfassung> ret = new List<LEFmaschZeiterfassung>();
			using (DataReaderEx rdr = User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				// The time is read once before the loop, so all open entries in one result share
				// the same end.
				DateTime now = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();
				while (rdr.Read())
				{
					LEFmaschZeiterfassung mz = new LEFmaschZeiterfassung();
					mz.id = rdr.GetInt32("LEFmaschZeiterfassungID");
					mz.fapAgID = rdr.GetInt32("fapAgID");
					mz.maschID = rdr.GetInt32("maschineID");
					mz.arbeitskraftID = rdr.GetInt32("arbeitskraftID");
					mz.startZeitUTC = rdr.GetDateTime("dateStartUTC");
					mz.lefMaschineID = rdr.GetInt32("lefmaschineid");
					// bbearbtyp is read as a 16-bit value and cast straight to the enum.
					mz.bearbTyp = (Einplanung.Datenklassen.Bearbeitungstyp)rdr.GetInt16("bbearbtyp");
					
					// A NULL end marks a running entry, and its end is set to the load time so
					// durations and drawing have a finite bar.
					if (rdr.IsDBNull("dateEndeUTC"))
					{
						mz.läuft = true;
						mz.endeZeitUTC = now;
					}
					else

					{
						mz.endeZeitUTC = rdr.GetDateTime("dateEndeUTC");
					}

					ret.Add(mz);
				}
			}

			return ret;
		}

		public static SortedList<int, List<LEFmaschZeiterfassung>> AufMaschinenObjekteAufteilen(IList<LEFmaschZeiterfassung> inputList)
		{
			// Groups entries by leitstand machine; the keys come out in ascending order, and each
			// list keeps the input order.
			SortedList<int, List<LEFmaschZeiterfassung>> mapObj = new SortedList<int, List<LEFmaschZeiterfassung>>();
			List<LEFmaschZeiterfassung> lst;
			foreach (LEFmaschZeiterfassung mz in inputList)
			{
				if (!mapObj.TryGetValue(mz.lefMaschineID, out lst))
				{
					lst = new List<LEFmaschZeiterfassung>();
					mapObj.Add(mz.lefMaschineID, lst);
				}

				lst.Add(mz);
			}

			return mapObj;
		}
		
        /// <summary>
        /// A single pen is shared by all instances; every Draw call overwrites its colour before
        /// use.
        /// </summary>
        protected static Pen drawPen = new Pen(new SolidBrush(Color.Green));

		public void Draw(Graphics gDraw, int offsetX, int offsetY, Color color, string FaNr, string PosNr, bool breitebalken)
		{
			Font fnt;
			if (breitebalken == true)
				fnt = new Font("Arial", 8);
			else
				fnt = new Font("Arial", 6);
			
			
			SolidBrush brushBlack = new SolidBrush(Color.Black);
			StringFormat textfmt = new StringFormat();
			textfmt.FormatFlags = StringFormatFlags.NoWrap;
			textfmt.Alignment = StringAlignment.Center;
			textfmt.LineAlignment = StringAlignment.Center;
			// Converts the stored absolute bounds into the coordinates of the visible area by
			// subtracting the caller's offset.
			int leftadjust = DrawCoordLeft - offsetX;
			int topadjust = DrawCoordTop - offsetY;
			int rightadjust = DrawCoordRight - offsetX;
			int botadjust = DrawCoordBottom - offsetY;

			drawPen.Color = color;
			int wws = rightadjust - leftadjust;
			int hws = botadjust - topadjust;
			// A zero-width bar is drawn as a vertical line one pixel short of the bottom. The GDI
			// objects are disposed before the early return because that return skips the disposal
			// at the end.
			if (rightadjust == leftadjust)
			{
                gDraw.DrawLine(drawPen, leftadjust, topadjust, rightadjust, botadjust-1);
				fnt.Dispose();
				brushBlack.Dispose();
				textfmt.Dispose();
				return;
			}
			using (Brush fillBrush = drawPen.Brush)
				gDraw.FillRectangle(fillBrush, leftadjust, topadjust, wws, hws);
            gDraw.DrawRectangle(Pens.Black, leftadjust, topadjust, wws, hws);
			// A label such as "<FaNr> - Pos. <PosNr>" is drawn only on bars wider than 20 pixels
			// and only when FaNr is set. It is centred and not wrapped.
			if(wws > 20)
			{
				if (!string.IsNullOrEmpty(FaNr))
				{
					string FaPosText = FaNr + " - Pos. " + PosNr;
					gDraw.DrawString(FaPosText, fnt, brushBlack, new Rectangle(leftadjust, topadjust, wws, hws), textfmt);
				}
			}
			fnt.Dispose();
			brushBlack.Dispose();
			textfmt.Dispose();
		}

		public static void LadeFAbezeichnung(int agfapid, out string faVolleNummer, out string fapPosNum, out string artNum, out string artBez)
		{
			// All outputs start as empty strings, so callers get "" when the operation has no
			// matching order.
			faVolleNummer = "";
			fapPosNum = "";
			artNum = "";
			artBez = "";

			using (DataReaderEx rdr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT fa.aauftragnummer, fa.eart, fap.apositionsnummer, v.aartikelnummer, v.abez" +
				" FROM fertigungsauftrag fa JOIN fertigungsauftragsposition fap ON fap.auftragid=fa.auftragid AND fap.positionid=" + agfapid.ToString() +
				" JOIN varianten v ON v.technologieid=fa.originaltechnologieid"))
			{
				if (!rdr.Read())
				{
					return;
				}

				// The full order number is the order-type abbreviation followed by the order
				// number.
				faVolleNummer = FertigungsauftragArt.GetByID(rdr.GetInt32("eArt")).Kürzel + rdr.GetString("aauftragnummer");
				fapPosNum = rdr.GetString("apositionsnummer");
				artNum = rdr.GetString("aartikelnummer");
				artBez = rdr.GetString("abez"); ;
			}
		}

		public static void LadeFAbezeichnung(int agfapid, out string faVolleNummer, out string fapPosNum, out string agBez)
		{
			faVolleNummer = "";
			fapPosNum = "";
			agBez = "";

			// Same as the overload above, but it returns the operation's description from
			// arbeitsgang instead of article data.
			using (DataReaderEx rdr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT fa.aauftragnummer, fa.eart, fap.apositionsnummer, a.abezeichnung" +
				" FROM fertigungsauftrag fa JOIN fertigungsauftragsposition fap ON fap.auftragid=fa.auftragid AND fap.positionid=" + agfapid.ToString() +
				" JOIN arbeitsgang a ON a.arbeitsgangid=fap.komponentenid"))
			{
				if (!rdr.Read())
				{
					return;
				}

				faVolleNummer = FertigungsauftragArt.GetByID(rdr.GetInt32("eArt")).Kürzel + rdr.GetString("aauftragnummer");
				fapPosNum = rdr.GetString("apositionsnummer");
				agBez = rdr.GetString("abezeichnung");
			}
		}

		public static SortedList<int, List<ExtendedLEFmaschZeiterfassung>> NachFertigungsaaufträgenSortiertLaden(IList<int> faIDs)
		{
			SortedList<int, List<ExtendedLEFmaschZeiterfassung>> ret = new SortedList<int, List<ExtendedLEFmaschZeiterfassung>>();
			List<ExtendedLEFmaschZeiterfassung> resList;

			// The IN list is appended between this prefix and the rest of the joins. The second
			// arbeitsgang join finds the operation with the same number and kopienummer 0, which
			// supplies StammArbeitsgangID.
			string queryBegin = "SELECT z.*, sag.arbeitsgangid, fap.auftragID, m.lefmaschineid, v.variantenid, ag.abezeichnung, fap.apositionsnummer FROM lefmaschzeiterfassung z "
																	+ " JOIN lefmaschine m ON m.maschineid=z.maschineid AND z.bbearbtyp<2"
																	+ " JOIN fertigungsauftragsposition fap ON fap.positionid=z.fapagid AND fap.auftragID IN(";

			// The time is read once, so running entries in every batch get the same end.
			DateTime now = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();

			string faids = "";
			for (int i = 0; i < faIDs.Count; ++i)
			{
				faids += "," + faIDs[i].ToString();

				// A query runs when (i-1) is a multiple of 500 or at the last index, that is at i
				// = 1, 501, 1001, … and at Count-1. After each query faids is emptied, and
				// Substring(1) drops the leading comma.
				if (((i-1) % 500 == 0) || faIDs.Count-1 == i)
				{
					using (DataReaderEx rdr = User.Current.Datenbankverbindung.getResultReaderEx(queryBegin + faids.Substring(1) + ") JOIN fertigungsauftrag fa ON fap.auftragid=fa.auftragid JOIN varianten v ON v.technologieid=fa.originaltechnologieid JOIN arbeitsgang ag ON ag.arbeitsgangid=fap.komponentenid JOIN arbeitsgang sag ON ag.aarbeitsgangnummer=sag.aarbeitsgangnummer AND sag.kopienummer=0 ORDER BY auftragID"))
					{
						while (rdr.Read())
						{
							// Results are grouped by production order ID; TryGetValue lets a later
							// batch add to an order's list that already exists.
							if (!ret.TryGetValue(rdr.GetInt32("auftragid"), out resList))
							{
								resList = new List<ExtendedLEFmaschZeiterfassung>();
								ret.Add(rdr.GetInt32("auftragid"), resList);
							}

							ExtendedLEFmaschZeiterfassung mz = new ExtendedLEFmaschZeiterfassung();
							mz.id = rdr.GetInt32("LEFmaschZeiterfassungID");
							mz.fapAgID = rdr.GetInt32("fapAgID");
							mz.maschID = rdr.GetInt32("maschineID");
							mz.arbeitskraftID = rdr.GetInt32("arbeitskraftID");
							mz.startZeitUTC = rdr.GetDateTime("dateStartUTC");
							mz.lefMaschineID = rdr.GetInt32("lefmaschineid");
							mz.bearbTyp = (Einplanung.Datenklassen.Bearbeitungstyp)rdr.GetInt16("bbearbtyp");
							mz.VariantenID = rdr.GetInt32("variantenid");
							mz.BezeichnungArbeitsgang = rdr.GetString("abezeichnung");
							mz.PositionAGinFA = rdr.GetString("apositionsnummer");
							mz.StammArbeitsgangID = rdr.GetInt32("arbeitsgangid");

							if (rdr.IsDBNull("dateEndeUTC"))
							{
								mz.läuft = true;
								mz.endeZeitUTC = now;
							}
							else
							{
								mz.endeZeitUTC = rdr.GetDateTime("dateEndeUTC");
							}

							resList.Add(mz);
						}
					}

					faids = "";
				}
			}

			return ret;
		}

		public static void LadeFaIDs(SortedList<int, LEFlightWeightFertigungsauftrag> ids, DateTime vonLokal, DateTime bisLokal, int kundeID, int arbeitsgangID, int variantenID, int fertigungsauftragID, int lefMaschineID)
		{
			// Only orders with bFertigungsauftragTyp = 1 that have time entries of stored types
			// below 2 are selected. DISTINCT gives one row per order.
			string query = "SELECT DISTINCT fa.auftragid,fa.eArt,fa.aAuftragNummer,fa.fpSollmenge,fa.fpSollmengeWE,fa.fpZusatzmenge,fa.fpZusatzmengeWE,fa.eStatus AS fastat,fa.azeichnungsnummer"
																	+ " FROM lefmaschzeiterfassung z JOIN fertigungsauftragsposition fap ON fap.positionid=z.fapagid AND z.bbearbtyp<2"
																	+ " JOIN fertigungsauftrag fa ON fap.auftragid=fa.auftragid AND fa.bFertigungsauftragTyp=1 ";

			// A filter value of 0 means that filter is not applied. This condition extends the ON
			// clause of the fertigungsauftrag join, so it must be appended directly after it.
			if (fertigungsauftragID != 0)
			{
				query += "AND fa.auftragid=" + fertigungsauftragID.ToString() + " ";
			}

			if (arbeitsgangID != 0)
			{
				query += "JOIN arbeitsgang ag ON ag.arbeitsgangid=fap.komponentenid JOIN arbeitsgang agStamm ON ag.aarbeitsgangnummer=agStamm.aarbeitsgangnummer AND agStamm.arbeitsgangid=" + arbeitsgangID.ToString() + " ";
			}

			// The varianten join is added for the customer filter as well, because the customer
			// join matches p.artikelid against v.variantenid.
			if (variantenID != 0 || kundeID != 0)
			{
				query += "JOIN varianten v ON v.technologieid=fa.originaltechnologieid ";
			}

			if (variantenID != 0)
			{
				query += "AND v.variantenID=" + variantenID.ToString() + " ";
			}

			if (kundeID != 0)
			{
				query += "JOIN feauftragbelegzuordnung fz ON fz.feauftragid=fa.auftragid JOIN bestellungartikelpositionen p ON " +
					"fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid AND p.artikelid=v.variantenid JOIN einkaufbeleg b ON p.bestellungid=b.belegid AND " + 
					"b.geschaeftspartnerid=" + kundeID.ToString() + " ";
			}

			if (lefMaschineID != 0)
			{
				query += " JOIN lefmaschine lm ON lm.maschineID=z.maschineID AND lm.lefmaschineID=" + lefMaschineID.ToString();
			}
			
			// Unlike the other loaders, both range bounds are inclusive here. An open entry counts
			// only if the range starts no later than now.
			query += " WHERE z.dateStartUTC<= " + DbTools.DateToDBValue(bisLokal.ToUniversalTime()) + " AND (z.dateEndeUTC>= " + DbTools.DateToDBValue(vonLokal.ToUniversalTime()) +
							" OR (z.dateEndeUTC IS NULL AND " + DbTools.DateToDBValue(vonLokal.ToUniversalTime()) + " <= " + DbTools.DateToDBValue(User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime()) + "))";
			using (IDataReaderEx rdr = User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				while (rdr.Read())
				{
					// Orders already in the caller's list are kept as they are. A row whose fields
					// fail to convert is skipped without notice.
					if (!ids.Keys.Contains(rdr.GetInt32("auftragid")))
					{
						try
						{
                            LEFlightWeightFertigungsauftrag fa = new LEFlightWeightFertigungsauftrag();
                            fa.ID = rdr.GetInt32("auftragid");
                            fa.SollmengePlusMehrarbeit = WE.GetWertEinheit(rdr, "fpSollmenge") + WE.GetWertEinheit(rdr, "fpZusatzmenge");
                            fa.VolleNummer = FertigungsauftragArt.GetByID(rdr.GetInt32("eArt")).Kürzel + rdr.GetInt32("aAuftragNummer").ToString();
                            fa.Status = FertigungsauftragStatus.GetByID(rdr.GetInt32("fastat"));
                            fa.Zeichnungsnummer = rdr.GetString("azeichnungsnummer");
							ids.Add(fa.ID, fa);
						}
						catch { }
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds variant, operation text, position and base operation ID; only
	/// NachFertigungsaaufträgenSortiertLaden fills these fields.
	/// </summary>
	public class ExtendedLEFmaschZeiterfassung : LEFmaschZeiterfassung
	{
		public int VariantenID;
		public string BezeichnungArbeitsgang;
		public string PositionAGinFA;
		public int StammArbeitsgangID;
	} //end of class ExtendedLEFmaschZeiterfassung

	/// <summary>
	/// A list of time entries that belong together, with its own span and running flag for a quick
	/// collision test.
	/// </summary>
	public class LEFmaschZeiterfassungAGzuordnung : List<LEFmaschZeiterfassung>
	{
		private DateTime startZeitUTC = FLSFeinterminierung.FSLeitstand.MINDATE;
		private DateTime endeZeitUTC = FLSFeinterminierung.FSLeitstand.MINDATE;
		private bool läuft;

		public bool KollidiertMit(LEFmaschZeiterfassungAGzuordnung mzeagz)
		{
			// Two running groups always count as colliding.
			if (this.läuft && mzeagz.läuft)
			{
				return true;
			}
			else if (((mzeagz.endeZeitUTC > startZeitUTC) && (mzeagz.startZeitUTC <= startZeitUTC)) ||
								((startZeitUTC <= mzeagz.startZeitUTC) && (endeZeitUTC > mzeagz.startZeitUTC)))
			{
				// Only if the two group spans overlap are the entries compared pair by pair; the
				// first pair that overlaps decides.
				foreach (LEFmaschZeiterfassung mz1 in this)
				{
					foreach (LEFmaschZeiterfassung mz2 in mzeagz)
					{
						if (mz1.KollidiertMit(mz2))
						{
							return true;
						}
					}
				}
			}

			return false;
		}
	} //end of class LEFmaschZeiterfassungAGzuordnung
} //end of namespace Datenklassen
