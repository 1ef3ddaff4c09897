/*
 * Reads and writes rows of the flsmaschzeiterfassung table, each an interval in which a worker
 * handled a production-order position on a machine, and turns them into FLSZeitErfassung objects
 * for evaluation and drawing. Most loaders pass their SQL to Load, which needs the aliases
 * StartDate and ressourcenheaderid. Load marks rows without an end as running and ends them at the
 * database's current time. Beginnen opens a row and Beenden closes it for the same machine,
 * worker, position and processing type, and each then sets the linked flsfeinterminiert row to
 * in-process or finished. The other static methods group entries, clamp them to a month, or
 * collect the production orders the entries touch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using DatabaseLibrary;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Ressourcen;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Strukturen;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen
{
    #region Zeitaufnahme
    /// <summary>
    /// One recorded interval; as an IZeichnenObjekt its pixel box is set from outside through the
    /// DrawCoord properties and read back by Draw.
    /// </summary>
    public class FLSZeitErfassung: IDatabaseRow, IZeichnenObjekt
    {
        #region Iterface Implementierung

        #region Properties

        public DateTime StartZeit
        {
            get { return startZeit; }
            set
            {
                // The flag is only ORed, so once a change is seen it stays set even if the old
                // value is assigned back; loaders write the fields directly, so freshly loaded
                // objects start with modified false.
                modified |= (startZeit != value);
                startZeit = value;
            }
        }
        /// <summary>
        /// Ist auch gültig wenn Zeit > now, außer es läuft
        /// </summary>
        public DateTime EndeZeit
        {
            get { return endeZeit; }
            set
            {
                modified |= (endeZeit != value);
                endeZeit = value;
            }
        }
        /// <summary>
        /// <see cref="AuftragPosition"/>
        /// </summary>
        public long TechPosIndex => fapAgID;

        /// <summary>
        /// True for rows loaded without dateEnde; EndeZeit then holds the database clock at load
        /// time rather than a real end, and the time calculations treat such entries as open-ended.
        /// </summary>
        public bool Läuft => läuft;
        public int FapAgID
        {
            get { return fapAgID; }
            // Changing the position through this setter marks the object modified, like the two
            // time setters.
            internal set
            {
                modified |= fapAgID != value;
                fapAgID = value;
            }
        }
        /// <summary>
        /// Stays Durchlauf unless a loader sets it from the stored bbearbeityp value.
        /// </summary>
        public Bearbeitungstyp BarbTyp => bearbTyp;

        #endregion

        #region ID

        public int ID => id;

        #endregion

        #region IZeichnenObjekt

        /// <summary>
        /// Returns the position ID, not the row key, so all entries of one position report the same
        /// ObjektID; ID holds the row key.
        /// </summary>
        public int ObjektID
        {
            get { return fapAgID; }
        }

         #region Properties

        /// <summary>
        /// The DrawCoord values are absolute coordinates; Draw subtracts the scroll offsets it is
        /// given before painting.
        /// </summary>
        public int DrawCoordLeft
        {
            get { return drawCoordLeft; }
            set { drawCoordLeft = value; }
        }

        public int DrawCoordRight
        {
            get { return drawCoordRight; }
            set { drawCoordRight = value; }
        }

        public int DrawCoordTop
        {
            get { return drawCoordTop; }
            set { drawCoordTop = value; }
        }

        public int DrawCoordBottom
        {
            get { return drawCoordBottom; }
            set { drawCoordBottom = value; }
        }

        public int DrawLevel
        {
            get { return drawLevel; }
            set { drawLevel = value; }
        }
        #endregion

        #endregion

        #endregion
        #region Member
        /// <summary>
        /// Row key of flsmaschzeiterfassung, set only by the loaders.
        /// </summary>
        protected int id;
        protected int maschID;
        protected int arbeitskraftID;
        /// <summary>
        /// Grouping key used by AufMaschinenObjekteAufteilen; NachFertigungsaaufträgenSortiertLaden
        /// does not fill it, so those entries keep 0.
        /// </summary>
        protected int ressourcenheaderID;
        protected int fapAgID;
        protected bool läuft;
        protected bool modified;
        protected Bearbeitungstyp bearbTyp = Bearbeitungstyp.Durchlauf;

        /// <summary>
        /// MINDATE marks a time that has not been loaded yet.
        /// </summary>
        protected DateTime startZeit = FSLeitstand.MINDATE;
        /// <summary>
        /// iff läuft = true buchhaltungszeit sonst Endzeit
        /// </summary>
        protected DateTime endeZeit = FSLeitstand.MINDATE;

        #region Zeichnen Member
        /// <summary>
        /// One pen is shared by every instance, and Draw recolours it on each call.
        /// </summary>
        static protected Pen drawPen = new Pen(new SolidBrush(System.Drawing.Color.Green));
        protected int drawCoordLeft;
        protected int drawCoordRight;
        protected int drawCoordTop;
        protected int drawCoordBottom;
        protected int drawLevel;
        #endregion

        #endregion
        #region Methoden

        /// <summary>
        /// Instances are created by the loaders in this class, which fill the protected fields
        /// directly.
        /// </summary>
        internal FLSZeitErfassung()
        {
        }
        /// <summary>
        /// Two intervals overlap when either one starts at or before the other's start and ends
        /// after it; intervals that only touch do not overlap. Example: this 8–10 and mz 9–11 gives
        /// 8 &lt;= 9 and 10 &gt; 9, so true; this 8–10 and mz 10–12 fails both tests, so false.
        /// </summary>
        public bool KollidiertMit(FLSZeitErfassung mz)
        {
            return mz.endeZeit > startZeit && mz.startZeit <= startZeit ||
@startZeit <= mz.startZeit && endeZeit > mz.startZeit;
        }

        /// <summary>
        /// Counts seconds from StartZeit up to utcBis; a finished entry is cut at EndeZeit, and a
        /// running one counts up to utcBis. Example: start 8:00, end 9:00, utcBis 10:00 gives 3600;
        /// running entries give 0 unless inclLaufend is set.
        /// </summary>
        public uint SekundenVor(DateTime utcBis, bool inclLaufend)
        {
            if (läuft && !inclLaufend)
                return 0;
            var bisZeit = läuft || utcBis <= EndeZeit ? utcBis : EndeZeit;
            if (bisZeit <= StartZeit)
                return 0;
            return (uint)(bisZeit - StartZeit).TotalSeconds;
        }

        /// <summary>
        /// Clips the entry to the window utcVon..utcBis. Example: entry 8:00–12:00 with window
        /// 9:00–10:00 gives 3600. A running entry is cut at its load-time EndeZeit only when
        /// laufendeBegrenzen is true; otherwise it reaches utcBis.
        /// </summary>
        public uint SekundenVonBis(DateTime utcVon, DateTime utcBis, bool laufendeBegrenzen)
        {
            // Fractional seconds are dropped by the uint cast, and an empty or inverted overlap
            // returns 0 rather than a negative value.
            var bisZeit = läuft && !laufendeBegrenzen || utcBis <= EndeZeit ? utcBis : EndeZeit;
            var vonZeit = utcVon >= StartZeit ? utcVon : StartZeit;
            if (bisZeit <= vonZeit)
                return 0;
            return (uint)(bisZeit - vonZeit).TotalSeconds;
        }
        /// <summary>
        /// Wird verwendet um für die Sortierung der Anzeige schnell an die Informationen zu kommen.
        /// </summary>
        public static void LadeFAbezeichnung(int agfapid, out string faVolleNummer, out string fapPosNum, out string artNum, out string artBez)
        {
            // All outputs start empty, so a position with no matching order or variant returns
            // four empty strings.
            faVolleNummer = "";
            fapPosNum = "";
            artNum = "";
            artBez = "";
            // The position filter sits in the JOIN condition, so only the order owning that
            // position matches; only the first row is read.
            using (var dr = User.Current.Datenbankverbindung.getResultReaderEx(
                    "SELECT fa.aauftragnummer, fa.eart, fap.apositionsnummer, v.aartikelnummer, v.abez FROM fertigungsauftrag fa " +
                    "JOIN fertigungsauftragsposition fap ON fap.auftragid=fa.auftragid AND fap.positionid=" + agfapid.ToString() + " " +
                    "JOIN varianten v ON v.technologieid=fa.originaltechnologieid"))
            {
                if (!dr.Read())
                    return;
                // The full order number is the order type's Kürzel followed by the stored order
                // number.
                faVolleNummer = FertigungsauftragArt.GetByID(dr.GetInt32("eArt")).Kürzel + dr.GetString("aauftragnummer");
                fapPosNum = dr.GetString("apositionsnummer");
                artNum = dr.GetString("aartikelnummer");
                artBez = dr.GetString("abez");
            }
        }
        #endregion

        #region Statisch

        /// <summary>
        /// Groups entries by resource header. Keys come out in ascending order, and each list keeps
        /// the input order, so sorted input stays sorted within each group.
        /// </summary>
        public static SortedList<int, List<FLSZeitErfassung>> AufMaschinenObjekteAufteilen(IList<FLSZeitErfassung> inputList)
        {
            var res = new SortedList<int, List<FLSZeitErfassung>>();

            List<FLSZeitErfassung> idList;
            foreach (var it in inputList)
            {
                if (!res.TryGetValue(it.ressourcenheaderID, out idList))
                {
                    idList = new List<FLSZeitErfassung>();
                    res.Add(it.ressourcenheaderID, idList);
                }
                idList.Add(it);
            }
            return res;
        }

        /// <summary>
        /// Lädt alle Einträge im angegebenen Zeitraum an allen Maschinen
        /// </summary>
        public static List<FLSZeitErfassung> LadeEinträgeSortiert(DateTime vonLokal, DateTime bisLokal)
        {
            // The first half finds entries through their machine and the second through their
            // worker. An entry whose machine and worker both have a resource header therefore
            // appears twice, once under each header ID. The window test keeps entries that start
            // before bisLokal and end after vonLokal or are still open. The final ORDER BY sorts
            // the whole union.
            var inputList = Load(
                "SELECT e.flsmaschzeiterfassungID, e.faposid, e.maschineID, e.mitarbeiterid, e.dateStart AS StartDate, e.dateEnde, e.bbearbeityp, rh.RessourcenheaderID " +
                "FROM flsmaschzeiterfassung e " +
                "JOIN maschine m ON m.MASCHINENID = e.MaschineID " +
                "JOIN ressourcenheader rh ON rh.ressourcenid=m.maschinenid AND rh.typid=" + ((int)StrukturTyp.Maschine).ToString() + " " +
                "WHERE e.datestart < " + DbTools.DateToDBValue(bisLokal) + " AND (e.dateende > " + DbTools.DateToDBValue(vonLokal) + " OR e.dateende IS NULL) " +
                " UNION ALL " +
                "SELECT e.flsmaschzeiterfassungID, e.faposid, e.maschineID, e.mitarbeiterid, e.dateStart AS StartDate, e.dateEnde, e.bbearbeityp, rh.RessourcenheaderID " +
                "FROM flsmaschzeiterfassung e " +
                "JOIN arbeitskraft a ON a.arbeitskraftid = e.MitarbeiterID " +
                "JOIN ressourcenheader rh ON rh.ressourcenid=a.arbeitskraftid AND rh.typid=" + ((int)StrukturTyp.Arbeitskraft).ToString() + " " +
                "WHERE e.datestart < " + DbTools.DateToDBValue(bisLokal) + " AND (e.dateende > " + DbTools.DateToDBValue(vonLokal) + " OR e.dateende IS NULL) " +
                "ORDER BY StartDate");

            return inputList;
        }

        /// <summary>
        /// Lädt alle Einträge für einen angegebenen Fertigungsauftrag
        /// </summary>
        public static List<FLSZeitErfassung> LadeEinträgeSortiert(int agFapID, int lefMaschID)
        {
            // Only machine rows of the given machine with bBearbeiTyp below 2 for the given
            // position are returned, each tagged with the machine's resource header.
            var inputList = Load(
                "SELECT  e.flsmaschzeiterfassungID, e.faposid, e.maschineID, e.mitarbeiterid, e.dateStart AS StartDate, e.dateEnde, e.bbearbeityp, rh.RessourcenheaderID " +
                "FROM flsmaschzeiterfassung e " +
                "JOIN maschine m ON m.maschinenid = e.maschineid AND e.bBearbeiTyp < 2 AND m.maschinenid=" + lefMaschID.ToString() + " " +
                "JOIN ressourcenheader rh ON rh.ressourcenid=m.maschinenid AND rh.typid=" + ((int)StrukturTyp.Maschine).ToString() + " " +
                "WHERE e.FAPosID=" + agFapID.ToString() + " ORDER BY StartDate");


            return inputList;
        }

        /// <summary>
        /// Lädt alle Einträge für einen angegebenen Fertigungsauftrag
        /// </summary>
        public static List<FLSZeitErfassung> LadeEinträgeFA(IList<int> faids)
        {
            // Builds a comma list with a leading comma, for example ",4,7" for ids 4 and 7.
            string inq = "";
            foreach (var faid in faids)
                inq += "," + faid.ToString();
            // An empty faids leaves inq empty and gives an empty list.
            if (inq.Length == 0)
                return new List<FLSZeitErfassung>();
            // Drops the leading comma so the IN list reads "4,7".
            inq = inq.Substring(1);
            // Only the machine resource header is joined here, so entries are grouped by machine
            // and not by worker.
            var inputList = Load(
                "SELECT e.*, e.dateStart AS StartDate, rh.RessourcenheaderID FROM flsmaschzeiterfassung e " +
                "JOIN fertigungsauftragsposition fap ON fap.PositionID=e.FAPosID AND e.bBearbeiTyp<2 " +
                "JOIN ressourcenheader rh ON rh.ressourcenid=e.maschineid AND rh.typid=" + ((int)StrukturTyp.Maschine).ToString() + " " +
                "WHERE fap.AuftragID IN(" + inq + ") ORDER BY e.DateStart");
            return inputList;
        }

        /// <summary>
        /// Every query passed in must supply the columns read below under these names, which is why
        /// the callers alias dateStart as StartDate.
        /// </summary>
        protected static List<FLSZeitErfassung> Load(string query)
        {
            var retVal = new List<FLSZeitErfassung>();
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                // The clock is read once before the loop, so all running entries of one load share
                // the same end time.
                var cur = User.Current.Datenbankverbindung.GetDateTime();
                while (dr.Read())
                {
                    var obj = new FLSZeitErfassung();
                    obj.id = dr.GetInt32("flsmaschzeiterfassungID");
                    obj.fapAgID = dr.GetInt32("faposid");
                    obj.maschID = dr.GetInt32("maschineID");
                    obj.arbeitskraftID = dr.GetInt32("mitarbeiterid");
                    obj.ressourcenheaderID = dr.GetInt32("ressourcenheaderid");
                    obj.startZeit = dr.GetDateTime("StartDate");
                    obj.bearbTyp = (Bearbeitungstyp)(dr.GetInt16("bbearbeityp"));
                    // An open row becomes a running entry whose end is the load time, so durations
                    // up to now can be computed.
                    if (dr.IsDBNull("dateEnde"))
                    {
                        obj.läuft = true;
                        obj.endeZeit = cur;
                    }
                    else
                        obj.endeZeit = dr.GetDateTime("dateEnde");
                    retVal.Add(obj);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Opens a new open-ended entry unless one already exists for the same machine, position,
        /// processing type and worker, so repeated calls do not stack duplicates. A zero machine or
        /// worker ID does nothing.
        /// </summary>
        public static void Beginnen(DateTime startUTC, int maschid, int akid, int agFapID, Bearbeitungstyp bearbTyp)
        {
            if (maschid == 0 || akid == 0)
                return;
            // Any exception from the queries or the insert ends the method without notice to the
            // caller.
            try
            {
                // The stored type is 1 for Durchlauf and 0 for any other Bearbeitungstyp; Beenden
                // uses the same mapping, so both methods find the same rows.
                int eBearbTyp = bearbTyp == Bearbeitungstyp.Durchlauf ? 1 : 0;
                using (var dr = User.Current.Datenbankverbindung.getResultReaderEx(
                    "SELECT FLSmaschZeitErfassungID FROM flsmaschzeiterfassung WHERE DateEnde IS NULL AND MaschineID=" + maschid.ToString()
                    + " AND FAPosID = " + agFapID.ToString() + " AND bBearbeiTyp=" + eBearbTyp + " AND MitarbeiterID=" + akid.ToString()))
                {
                    if (!dr.Read())
                    {
                        // DateEnde is written as NULL, which is what marks the row as running for
                        // Load and Beenden.
                        Parameter[] p =
                        {
                            new Parameter("FAPosID", agFapID),
                            new Parameter("MaschineID", maschid),
                            new Parameter("MitarbeiterID", akid),
                            new Parameter("bBearbeiTyp", eBearbTyp),
                            new Parameter("DateStart", startUTC),
                            new Parameter("DateEnde", System.DBNull.Value),
                        };
                        User.Current.Datenbankverbindung.InsertValues_ID("flsmaschzeiterfassung", p);

                        // Looks up the fine-scheduling row through its resource booking and tech
                        // position for this position and type; only the first match is updated.
                        using (var dr2 = User.Current.Datenbankverbindung.getResultReaderEx(
                                "SELECT ff.flsfeinid FROM flsfeinterminiert ff " +
                                "LEFT JOIN flsressourcenbelegung rb ON ff.RessBelegungID = rb.FlsRessbelegungID " +
                                "LEFT JOIN techposition tpos ON rb.TechPosID = tpos.PositionID " +
                                "LEFT JOIN fertigungsauftragsposition fap  ON fap.TechPosID  = tpos.PositionID AND fap.etyp = 1 " +
                                "WHERE fap.positionid = " + agFapID.ToString() + " AND rb.ebearbeitungstyp = " + eBearbTyp.ToString()))
                        {
                            if (dr2.Read())
                                User.Current.Datenbankverbindung.nonquery("UPDATE flsfeinterminiert SET estatus = " +
                                                    ((int)ZuordnungStatus.INBEARBEITUNG).ToString() +
                                                    " WHERE flsfeinid = " + dr2.GetInt32("flsfeinid").ToString());
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Closes the newest open entry matching machine, worker, position and type, using the
        /// database clock converted to UTC. It then marks the linked fine-scheduling row finished
        /// and deletes any older open duplicates. Zero IDs or no open entry do nothing.
        /// </summary>
        public static void Beenden(int maschid, int akid, int agFapID, Bearbeitungstyp bearbTyp)
        {
            if (maschid == 0 || akid == 0)
                return;
            int eBearbTyp = bearbTyp == Bearbeitungstyp.Durchlauf ? 1 : 0;
            // The descending ID order makes the first row read the most recently opened entry.
            using (var dr = User.Current.Datenbankverbindung.getResultReaderEx(
                    "SELECT FLSmaschZeitErfassungID FROM flsmaschzeiterfassung WHERE DateEnde IS NULL AND MaschineID=" + maschid.ToString()
                    + " AND FAPosID = " + agFapID.ToString() + " AND bBearbeiTyp=" + eBearbTyp + " AND MitarbeiterID=" + akid.ToString()
                    + " ORDER BY FLSmaschZeitErfassungID DESC"))
            {
                if (dr.Read())
                {
                    // The end time comes from the database clock rather than a caller value.
                    User.Current.Datenbankverbindung.nonquery("UPDATE flsmaschzeiterfassung SET DateEnde='" +
                                        DbTools.DateTimeToDBValue(User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime()) + "' WHERE FLSmaschZeitErfassungID=" +
                                        dr.GetInt32("FLSmaschZeitErfassungID").ToString());
                    using (var dr2 = User.Current.Datenbankverbindung.getResultReaderEx(
                        "SELECT ff.flsfeinid FROM flsfeinterminiert ff " +
                        "LEFT JOIN flsressourcenbelegung rb ON ff.RessBelegungID = rb.FlsRessbelegungID " +
                        "LEFT JOIN techposition tpos ON rb.TechPosID = tpos.PositionID " +
                        "LEFT JOIN fertigungsauftragsposition fap  ON fap.TechPosID  = tpos.PositionID AND fap.etyp = 1 " +
                        "WHERE  fap.positionid = " + agFapID.ToString() + " AND rb.ebearbeitungstyp = " + eBearbTyp.ToString()))
                    {
                        if (dr2.Read())
                            User.Current.Datenbankverbindung.nonquery("UPDATE flsfeinterminiert SET estatus = " + ((int)ZuordnungStatus.ABGESCHLOßEN).ToString() + " WHERE flsfeinid = " + dr2.GetInt32("flsfeinid").ToString());
                    }
                    // The reader continues after the first row, so every older open entry with the
                    // same key is deleted.
                    while (dr.Read())
                    {
                        User.Current.Datenbankverbindung.nonquery("DELETE FROM flsmaschzeiterfassung WHERE FLSmaschZeitErfassungID=" + dr.GetInt32("FLSmaschZeitErfassungID").ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Der monat wird als Lokal interprtiert
        /// </summary>
        public static List<FLSZeitErfassung> LadeEinträgeRessourcenMonat(DateTime monatLokal, IRessourcenInterface ressource)
        {
            // A null resource gives null, not an empty list.
            if (ressource == null)
                return null;
            // Month start is the 1st of the given month. The next month comes from AddMonths, so
            // December rolls over into January of the next year.
            DateTime monatLokalAkt = new DateTime(monatLokal.Year, monatLokal.Month, 1);
            DateTime monatLokalNxt = new DateTime(monatLokal.AddMonths(1).Year, monatLokal.AddMonths(1).Month, 1);

            //alle Zeiteinträge laden, die in diesem Monat gültig sind
            List<FLSZeitErfassung> cachedList = Load(
                "SELECT z.flsmaschzeiterfassungID, z.faposid, z.maschineID, z. mitarbeiterid, " + ressource.RessourcenHeaderID.ToString() + " AS ressourcenheaderid, z.dateStart AS StartDate, z.dateEnde, z.bbearbeityp " +
                "FROM flsmaschzeiterfassung z " +
                (ressource.StrukturTyp == StrukturTyp.Maschine ? "JOIN maschine m ON m.maschinenid = z.maschineid AND m.maschinenid=" : "JOIN arbeitskraft ak on ak.ARBEITSKRAFTID=z.MitarbeiterID AND z.MitarbeiterID=") + ressource.ID.ToString() + " AND z.bBearbeiTyp<=2 " +
                "WHERE z.DateStart< " + DbTools.DateToDBValue(monatLokalNxt) +
                " AND (z.DateEnde> " + DbTools.DateToDBValue(monatLokalAkt) + " OR (z.DateEnde IS NULL AND " + DbTools.DateToDBValue(monatLokalAkt) + " <= " + DbTools.DateToDBValue(User.Current.Datenbankverbindung.GetDateTime()) + "))");

            foreach (var x in cachedList)
            {
                x.läuft = false; // Wir lassen die Ende Zeit im Monat
                // Times are clamped to the month. An entry from the 28th of the previous month to
                // the 3rd of this month keeps only the part from the 1st onward, and the load-time
                // end of a running entry is clamped the same way.
                if (x.startZeit < monatLokalAkt)
                    x.startZeit = monatLokalAkt;
                if (x.endeZeit > monatLokalNxt)
                    x.endeZeit = monatLokalNxt;
            }
            return cachedList;
        }

        /// <summary>
        /// Paints the entry's box shifted by the offsets: a zero-width box becomes a single
        /// vertical line, anything wider is filled and outlined in the shared pen's colour.
        /// </summary>
        public void Draw(System.Drawing.Graphics gDraw, int offsetX, int offsetY, string FaNr, string PosNr, bool breitebalken)
        {
            var f = breitebalken ? new System.Drawing.Font("Arial", 8, FontStyle.Regular) : new System.Drawing.Font("Arial", 6, FontStyle.Regular);
            var drawBrush = new SolidBrush(System.Drawing.Color.Black);
            StringFormat formt = new StringFormat();
            formt.FormatFlags = StringFormatFlags.NoWrap;
            formt.Alignment = System.Drawing.StringAlignment.Center;
            formt.LineAlignment = StringAlignment.Center;

            int left = drawCoordLeft - offsetX;
            int top = drawCoordTop - offsetY;
            int right = drawCoordRight - offsetX;
            int bottom = drawCoordBottom - offsetY;

            drawPen.Color = FSLeitstand.Grün;
            int w = right - left;
            int h = bottom - top;
            if (right == left)
            {
                // The line stops one pixel short of bottom.
                gDraw.DrawLine(drawPen, left, top, right, bottom - 1);
            }
            else
            {
                using (Brush fillBrush = drawPen.Brush) gDraw.FillRectangle(fillBrush, left, top, w, h);
                gDraw.DrawRectangle(drawPen, left, top, w, h);
            }
            f.Dispose(); drawBrush.Dispose(); formt.Dispose();
        }
        #endregion

        #region NachFertigungsaaufträgenSortiertLaden
        /// <summary>
        /// Loads the entries of the given production orders with variant, operation name, position
        /// number and master operation ID, grouped by order ID in a sorted list. The IDs are sent
        /// in batches, and each batch runs one query.
        /// </summary>
        public static SortedList<int, List<ExtendedFLSZeitErfassung>> NachFertigungsaaufträgenSortiertLaden( IList<int> faIDs)
        {
            var res = new SortedList<int, List<ExtendedFLSZeitErfassung>>();
            List<ExtendedFLSZeitErfassung> idList;

            // The IN list is left open here; each batch appends its IDs, the closing bracket and
            // the remaining joins.
            string q = "SELECT z.*, sag.arbeitsgangid, fap.auftragID, m.maschinenid, ak.arbeitskraftid, v.variantenid, ag.abezeichnung, fap.apositionsnummer FROM flsmaschzeiterfassung z " +
                    "LEFT JOIN maschine m ON m.maschinenid=z.maschineid AND z.bBearbeiTyp<2 " +
                    "LEFT JOIN arbeitskraft ak ON ak.ARBEITSKRAFTID=z.MitarbeiterID " +
                    "JOIN fertigungsauftragsposition fap ON fap.positionid=z.FAPosID AND fap.auftragID IN(";
            // One clock value serves as the end of every running entry across all batches.
            var cur = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();

            string faVals = "";
            for (int i = 0; i < faIDs.Count; ++i)
            {
                faVals += "," + faIDs[i].ToString();
                // The first query runs at i = 1 with IDs 0 and 1. Later queries run at i = 501,
                // 1001 and so on with 500 IDs each, plus one at the last index for the remainder.
                // A single-ID list runs at i = 0.
                if ((i - 1) % 500 == 0 || faIDs.Count - 1 == i)
                {
                    using (var dr = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
                        q + faVals.Substring(1) + ") "+
                        "JOIN fertigungsauftrag fa ON fap.auftragid=fa.auftragid " +
                        "JOIN varianten v ON v.technologieid=fa.originaltechnologieid " +
                        "JOIN arbeitsgang ag ON ag.arbeitsgangid=fap.komponentenid " +
                        "JOIN arbeitsgang sag ON ag.aarbeitsgangnummer=sag.aarbeitsgangnummer AND sag.kopienummer=0 ORDER BY auftragID"
                        ))
                    {
                        while (dr.Read())
                        {
                            // Every entry of one order falls into the single batch that holds its
                            // ID, so a list is created once per order and then extended.
                            if (!res.TryGetValue(dr.GetInt32("auftragid"), out idList))
                            {
                                idList = new List<ExtendedFLSZeitErfassung>();
                                res.Add(dr.GetInt32("auftragid"), idList);
                            }
                            var obj = new ExtendedFLSZeitErfassung();
                            obj.id = dr.GetInt32("FLSmaschZeitErfassungID");
                            obj.fapAgID = dr.GetInt32("FAPosID");
                            obj.maschID = dr.GetInt32("maschineID");
                            obj.arbeitskraftID = dr.GetInt32("MitarbeiterID");
                            obj.startZeit = dr.GetDateTime("DateStart");
                            obj.bearbTyp = (Bearbeitungstyp)(dr.GetInt16("bBearbeiTyp"));
                            obj.VariantenID = dr.GetInt32("variantenid");
                            obj.BezeichnungArbeitsgang = dr.GetString("abezeichnung");
                            obj.PositionAGinFA = dr.GetString("apositionsnummer");
                            obj.StammArbeitsgangID = dr.GetInt32("arbeitsgangid");
                            if (dr.IsDBNull("DateEnde"))
                            {
                                obj.läuft = true;
                                obj.endeZeit = cur;
                            }
                            else
                                obj.endeZeit = dr.GetDateTime("DateEnde");
                            idList.Add(obj);
                        }
                        // Resetting the list after each query keeps IDs from being sent twice.
                        faVals = "";
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// ressource kann auch null sein
        /// </summary>
        internal static void LadeFaIDs(SortedList<int, FLSlightWeightFertigungsauftrag> faIDs, DateTime vonLokal, DateTime bisLokal, int kundeID, int arbeitsgangID, int variantenID, int fertigungsauftragID, int ressourcenid)
        {
            // Adds each production order that has a time entry matching the filters to faIDs. Only
            // orders of type Normal count. A filter value of 0 switches that filter off.
            string q = "SELECT DISTINCT fa.auftragid,fa.eArt,fa.aAuftragNummer,fa.fpSollmenge,fa.fpSollmengeWE,fa.fpZusatzmenge,fa.fpZusatzmengeWE,fa.eStatus AS fastat,fa.azeichnungsnummer FROM FLSmaschZeitErfassung z " +
                "JOIN fertigungsauftragsposition fap ON fap.positionid=z.FAPosID AND z.bBearbeiTyp<2 " +
                "JOIN fertigungsauftrag fa ON fap.auftragid=fa.auftragid AND fa.bFertigungsauftragTyp=" + ((int)FertigungsauftragTyp.Normal).ToString() + " ";
            // Appended straight after the order join so it becomes part of that join's condition.
            if (fertigungsauftragID != 0)
                q += "AND fa.auftragid=" + fertigungsauftragID.ToString() + " ";
            if (arbeitsgangID != 0 )
                q += "JOIN arbeitsgang ag ON ag.arbeitsgangid=fap.komponentenid " +
                    "JOIN arbeitsgang agStamm ON ag.aarbeitsgangnummer=agStamm.aarbeitsgangnummer AND agStamm.arbeitsgangid=" + arbeitsgangID.ToString() + " ";
            // The variant join is added for a customer filter too, because the customer join below
            // refers to v.variantenid.
            if (variantenID != 0 || kundeID != 0)
                q += "JOIN varianten v ON v.technologieid=fa.originaltechnologieid ";
            if (variantenID != 0)
                q += "AND v.variantenID=" + variantenID.ToString() + " ";
            if (kundeID != 0)
                q += "JOIN feauftragbelegzuordnung fz ON fz.feauftragid=fa.auftragid JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid AND p.artikelid=v.variantenid JOIN einkaufbeleg b ON p.bestellungid=b.belegid AND b.geschaeftspartnerid=" + kundeID.ToString() + " ";
            // The resource filter compares against the machine ID only, so it does not select
            // worker entries.
            if (ressourcenid != 0)
                q += " JOIN Maschine m ON m.maschinenid=z.MaschineID AND m.maschinenid=" + ressourcenid.ToString();

            // Local bounds are converted to UTC. Entries qualify when they start within the range,
            // or when they are still open, start before the end bound and the start bound is not
            // in the future.
            q += " WHERE z.DateStart<= " + DbTools.DateToDBValue(bisLokal.ToUniversalTime()) + " AND (z.DateStart>= " + DbTools.DateToDBValue(vonLokal.ToUniversalTime()) + " OR (z.DateEnde IS NULL AND "
                + DbTools.DateToDBValue(vonLokal.ToUniversalTime()) + " <= " + DbTools.DateToDBValue(User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime()) + "))";

            using (var dr = User.Current.Datenbankverbindung.getResultReaderEx(q))
            {
                while (dr.Read())
                {
                    // Orders already in faIDs are kept as they are, so the caller can collect
                    // orders over several calls without duplicate keys.
                    if (!faIDs.Keys.Contains(dr.GetInt32("auftragid")))
                    {
                        // A row that fails to convert, for example through an unknown type or
                        // status ID, is skipped and the rest continue.
                        try
                        {
                            var fa = new FLSlightWeightFertigungsauftrag();
                            fa.ID = dr.GetInt32("auftragid");
                            fa.SollmengePlusMehrarbeit = dr.GetWertEinheit("fpSollmenge") + dr.GetWertEinheit("fpZusatzmenge");
                            fa.VolleNummer = FertigungsauftragArt.GetByID(dr.GetInt32("eArt")).Kürzel + dr.GetInt32("aAuftragNummer").ToString();
                            fa.Status = FertigungsauftragStatus.GetByID(dr.GetInt32("fastat"));
                            fa.Zeichnungsnummer = dr.GetString("azeichnungsnummer");
                            faIDs.Add(fa.ID, fa);
                        }
                        catch { }
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Entry with order details, filled only by NachFertigungsaaufträgenSortiertLaden.
    /// </summary>
    public class ExtendedFLSZeitErfassung : FLSZeitErfassung
    {
        #region Member
        /// <summary>
        /// The public fields are written directly by the loader with no change tracking, unlike the
        /// time properties of the base class.
        /// </summary>
        public int VariantenID;
        public string BezeichnungArbeitsgang;
        public string PositionAGinFA;
        public int StammArbeitsgangID;
        #endregion
        #region Konstruktion
        public ExtendedFLSZeitErfassung() { }
        #endregion
    }
    #endregion
}
