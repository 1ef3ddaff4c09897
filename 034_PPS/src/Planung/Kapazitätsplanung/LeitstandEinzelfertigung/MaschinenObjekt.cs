/*
 * Models one machine row of the scheduling chart: it holds the planned bars and the machine time
 * records booked on that machine, lays them out in rows, draws them and answers hit tests,
 * tooltips and drops. The bars are grouped into BalkenObjektContainer objects keyed by
 * TechPosIndex. Each container has a single row level and a start/end span, and the
 * BalkenObjektContainerCollection also keeps the containers in start-time order.
 * ZeilenzahlFestlegen packs the containers into the fewest rows that do not overlap in time, which
 * sets zeilen and so the row height returned by GetHeight. WerteAus turns each container's planned
 * and booked times into messages, a bar colour and a tooltip.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Drawing;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// A chart row object that owns the bar layout of one machine. Vertical bar coordinates are
    /// stored as absolute panel values on each bar, so every change of locationY, width mode or row
    /// level has to move them explicitly.
    /// </summary>
    internal class MaschinenObjekt : ZeichenObjekt, IDisposable
    {
        /// <summary>
        /// Cleared whenever zeilen changes, so that the next GetHeight call recomputes height. Draw
        /// paints nothing while it is false.
        /// </summary>
        private bool höheErmittelt = false;
        /// <summary>
        /// Top edge of the row in panel coordinates. Every band helper such as CoordTop is measured
        /// from this value.
        /// </summary>
        private int locationY = 0;
        private Font textFont = new Font("Arial", 8);
        private SolidBrush textBrush = new SolidBrush(Color.Black);
        private StringFormat stringFormat = new StringFormat();
        private LEFmaschine lefMaschine;
        /// <summary>
        /// Forces Draw to map all bar times to x offsets on its first call, even when the display
        /// mode has not changed.
        /// </summary>
        private bool firstDraw = true;
        /// <summary>
        /// Display mode in effect when the bar x coordinates were last computed. A different
        /// panel.AnzeigeModus means the time scale has changed.
        /// </summary>
        private Anzeigemodus.Art anzeigemodus;
        /// <summary>
        /// Every container of this machine, keyed by TechPosIndex. This is the single store behind
        /// Zuordnungen, Meldungen and all hit tests.
        /// </summary>
        private BalkenObjektContainerCollection balkenObjekte;

        /// <summary>
        /// Builds the row in a fixed order. panel and lefMaschine must be set before
        /// SetInitialDrawLevel, because it calls panel.UTC2Offset and stamps lefMaschine.ID on each
        /// bar. The bars then get row-1 coordinates, are grouped into containers and evaluated
        /// against the database time. Finally ZeilenzahlFestlegen(null) assigns the real row
        /// levels. When exactly one row results, GetHeight is not called from here, so height stays
        /// 0 until the owner calls GetHeight.
        /// </summary>
        public MaschinenObjekt(LEFmaschine lefMaschine, List<LEFzuordnung> lefzList, List<LEFmaschZeiterfassung> lefmzList, Color bgColor, ZeichenPanel panel, bool kommentar)
        {
            zeilen = 1;
            height = 0;

            stringFormat.FormatFlags = StringFormatFlags.NoWrap;
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;

            BGBrush = new SolidBrush(bgColor);
            // The overview label is "MaschNr - MaschBez". Archived machines get the translated
            // word "stillgelegt" in brackets on a second line. The description text is passed only
            // when kommentar is true, otherwise an empty string is passed.
            übersichtObjekt = new ÜbersichtObjekt(lefMaschine.MaschNr + " - " + lefMaschine.MaschBez + (lefMaschine.Archiv ? "\r\n(" + Sprachtools.Translate("stillgelegt") + ")" : ""),
                kommentar ? lefMaschine.Beschreibung : "", new Font("Arial", 10F), new Font("Arial", 8F), textBrush, this);

            this.panel = panel;
            this.lefMaschine = lefMaschine;
            anzeigemodus = panel.AnzeigeModus;

            // Each bar is reset to level 0, with the top and bottom of the row-1 bands and x
            // values from its start and end times, before it is grouped. ZeilenzahlFestlegen later
            // moves it down relative to that level.
            foreach (LEFzuordnung lefz in lefzList)
                SetInitialDrawLevel(lefz);
            foreach (LEFmaschZeiterfassung lefmz in lefmzList)
                SetInitialDrawLevel(lefmz);

            balkenObjekte = new BalkenObjektContainerCollection(lefzList, lefmzList);

            // One UTC timestamp from the database connection is shared by every container's
            // evaluation, so all of them are judged against the same "now". The tooltip text is
            // not built yet (setToolTip is false).
            DateTime now = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();
            foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                boc.WerteAus(now, lefMaschine.ID, false);

            ZeilenzahlFestlegen(null);
        }

        #region Properties
        public override bool IstBreit
        {
            get { return istBreit; }
        }

        /// <summary>
        /// Setting a new top edge moves every bar vertically by the same difference, so the bars
        /// keep their place inside the row. For example, moving from 100 to 132 adds 32 to each
        /// DrawCoordTop and DrawCoordBottom. Nothing happens when the value is unchanged.
        /// </summary>
        public override int LocationY
        {
            get { return locationY; }
            set
            {
                int diffy = value - locationY;
                locationY = value;

                if (diffy != 0)
                {
                    foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                    {
                        foreach (LEFzuordnung lefz in boc.zuordnungen)
                        {
                            lefz.DrawCoordTop += diffy;
                            lefz.DrawCoordBottom += diffy;
                        }
                        foreach (LEFmaschZeiterfassung lefmz in boc.maschZeiterfassungen)
                        {
                            lefmz.DrawCoordTop += diffy;
                            lefmz.DrawCoordBottom += diffy;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new list on each call, filled in TechPosIndex key order. Adding to or removing
        /// from it does not change the containers.
        /// </summary>
        public override List<LEFzuordnung> Zuordnungen
        {
            get
            {
                List<LEFzuordnung> result = new List<LEFzuordnung>();
                foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                    result.AddRange(boc.zuordnungen);
                return result;
            }
        }

        /// <summary>
        /// Returns the other bars in the same container as lefz, compared by ID. The list is empty
        /// when no container exists for lefz.TechPosIndex.
        /// </summary>
        public override List<LEFzuordnung> GetVerwandteZuordnungen(LEFzuordnung lefz)
        {
            List<LEFzuordnung> result = new List<LEFzuordnung>();
            BalkenObjektContainer boc;
            if (balkenObjekte.TryGetValue(lefz.TechPosIndex, out boc))
                foreach (LEFzuordnung lefzite in boc.zuordnungen)
                    if (lefz.ID != lefzite.ID)
                        result.Add(lefzite);
            return result;
        }

        /// <summary>
        /// Messages as produced by the most recent WerteAus call of each container. Reading this
        /// property does not evaluate anything again.
        /// </summary>
        public override List<LEFagMeldung> Meldungen
        {
            get
            {
                List<LEFagMeldung> result = new List<LEFagMeldung>();
                foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                    result.AddRange(boc.meldungen);
                return result;
            }
        }
        #endregion

        #region protected / Public Methods
        /// <summary>
        /// Returns the row height: zeilen times 64 in wide mode or times 32 in narrow mode. The
        /// value is recomputed only when höheErmittelt is false or the mode changes. A mode switch
        /// also rescales every bar's vertical position, so this must run before any band helper is
        /// used with the new istBreit.
        /// </summary>
        public override int GetHeight(bool istBreit)
        {
            if (!höheErmittelt || istBreit != this.istBreit)
            {
                // Wide bands sit at twice the narrow distance from locationY - 1. Narrow row 1 has
                // its bar band at +4..+20 and its time-record band at +24..+31. Wide row 1 has
                // +9..+41 and +49..+63.
                if (this.istBreit != istBreit)
                {
                    // To widen, the distance from locationY - 1 is doubled. Top +4 becomes 4 + (4
                    // + 1) = +9, and bottom +20 becomes 20 + 21 = +41. This matches the wide
                    // helpers for every row number.
                    if (istBreit)
                    {
                        foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                        {
                            foreach (LEFzuordnung lefz in boc.zuordnungen)
                            {
                                lefz.DrawCoordTop += lefz.DrawCoordTop - locationY + 1;
                                lefz.DrawCoordBottom += lefz.DrawCoordBottom - locationY + 1;
                            }
                            foreach (LEFmaschZeiterfassung lefmz in boc.maschZeiterfassungen)
                            {
                                lefmz.DrawCoordTop += lefmz.DrawCoordTop - locationY + 1;
                                lefmz.DrawCoordBottom += lefmz.DrawCoordBottom - locationY + 1;
                            }
                        }
                    }
                    else
                    {
                        // To narrow, half of the distance from locationY - 1 is subtracted, with a
                        // right shift. Top +9 becomes 9 - (10 >> 1) = +4, and bottom +63 becomes
                        // 63 - (64 >> 1) = +31. This reverses the widening step exactly.
                        foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                        {
                            foreach (LEFzuordnung lefz in boc.zuordnungen)
                            {
                                lefz.DrawCoordTop -= (lefz.DrawCoordTop - locationY + 1) >> 1;
                                lefz.DrawCoordBottom -= (lefz.DrawCoordBottom - locationY + 1) >> 1;
                            }
                            foreach (LEFmaschZeiterfassung lefmz in boc.maschZeiterfassungen)
                            {
                                lefmz.DrawCoordTop -= (lefmz.DrawCoordTop - locationY + 1) >> 1;
                                lefmz.DrawCoordBottom -= (lefmz.DrawCoordBottom - locationY + 1) >> 1;
                            }
                        }
                    }
                }

                // istBreit from the base class is changed only here. All coordinate helpers read
                // it, so they follow the mode of the last GetHeight call.
                this.istBreit = istBreit;
                if (istBreit)
                    height = zeilen * 64;
                else
                    height = zeilen * 32;

                höheErmittelt = true;
            }
            return height;
        }

        public LEFmaschine LEFMaschine
        {
            get { return lefMaschine; }
        }

        /// <summary>
        /// Draws the bottom separator line of the row and every bar that overlaps the visible
        /// horizontal range. Bar coordinates are absolute, so offsetX and offsetY are passed on to
        /// each bar's own Draw.
        /// </summary>
        public override void Draw(Graphics gDraw, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX)
        {
            // A new display mode changes the time-to-pixel mapping. Every bar's left and right x
            // are therefore recomputed from its UTC times.
            if (anzeigemodus != panel.AnzeigeModus || firstDraw)
            {
                firstDraw = false;
                anzeigemodus = panel.AnzeigeModus;

                #region Koordinaten / Höhe / Breite und Balkeninhalte neu festlegen
                foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                {
                    foreach (LEFzuordnung lefz in boc.zuordnungen)
                    {
                        lefz.DrawCoordLeft = panel.UTC2Offset(lefz.StartZeitUTC);
                        lefz.DrawCoordRight = panel.UTC2Offset(lefz.EndeZeitUTC);
                    }

                    foreach (LEFmaschZeiterfassung lefmz in boc.maschZeiterfassungen)
                    {
                        lefmz.DrawCoordLeft = panel.UTC2Offset(lefmz.StartZeitUTC);
                        lefmz.DrawCoordRight = panel.UTC2Offset(lefmz.EndeZeitUTC);
                    }
                    // Null is passed because the start times themselves have not changed, so no
                    // re-sort is needed. The call only refreshes the container's DrawCoordLeft and
                    // DrawCoordRight from the remapped bars.
                    boc.AktualisiereStartUndEndeZeit(null);
                }
                
                #endregion
            }

            int x = 0;
            // y converts the absolute row top into the visible pane. The row is skipped while its
            // height is unknown or zero, or when it lies fully above or below the pane.
            int y = locationY - offsetY;
            if (!höheErmittelt || height == 0 || y > heightDrawPane || y + height < 0)
                return;
            Rectangle rect = new Rectangle(x, y, widthDrawPane, height);
            gDraw.DrawLine(penBlack, x, y + height - 1, x + widthDrawPane, y + height - 1);
            // A bar is drawn when its x span touches the window from offsetX to offsetX +
            // widthDrawPane. Time records are drawn in the container's evaluated colour and are
            // labelled with the order number and position of the first planned bar in the
            // container, or with empty strings when there is none.
            foreach (BalkenObjektContainer boc in balkenObjekte.Values)
            {
                foreach (LEFzuordnung lefz in boc.zuordnungen)
                    if (lefz.DrawCoordRight >= offsetX && lefz.DrawCoordLeft <= offsetX + widthDrawPane)
                        lefz.Draw(gDraw, offsetX, offsetY, false);
                foreach (LEFmaschZeiterfassung lefmz in boc.maschZeiterfassungen)
                    if (lefmz.DrawCoordRight >= offsetX && lefmz.DrawCoordLeft <= offsetX + widthDrawPane)
                        lefmz.Draw(gDraw, offsetX, offsetY, boc.farbeZeiterfassung,
                            boc.zuordnungen.Count > 0 ? boc.zuordnungen[0].FertigungsauftragVolleNummer : "",
                            boc.zuordnungen.Count > 0 ? boc.zuordnungen[0].PositionAGinFA : "", panel.BreiteBalken);
            }
        }

        /// <summary>
        /// Finds a planned bar in two steps. First, y must fall inside the planned-bar band of one
        /// of the rows, because hasBalken is cleared when it does. Then the first bar whose stored
        /// rectangle contains (x, y) is returned. Null is returned when y is outside every band or
        /// no rectangle matches.
        /// </summary>
        public override LEFzuordnung GetLEFzuordnung(int x, int y)
        {
            bool hasBalken = true;
            for (int zeile = 1; zeile <= zeilen; zeile++)
            {
                if (y >= LEFzuordnungCoordTop(zeile) && y <= LEFzuordnungCoordBottom(zeile))
                {
                    hasBalken = false;
                    break;
                }
            }

            if (!hasBalken)
                foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                    foreach (LEFzuordnung lefzite in boc.zuordnungen)
                        if (x >= lefzite.DrawCoordLeft && x <= lefzite.DrawCoordRight
                            && y >= lefzite.DrawCoordTop && y <= lefzite.DrawCoordBottom)
                            return lefzite;
            return null;
        }

        /// <summary>
        /// Returns the TechPosIndex of the container under (x, y), or 0 when there is none. The
        /// vertical test covers the whole row, from CoordTop to the bottom of the time-record band,
        /// at the container's own level. agBez and the von/bis times are filled only when the
        /// container's first bar has FertigungsauftragID &gt; 0. Otherwise they keep their
        /// defaults: an empty string and LeitstandEF.MINDATE.
        /// </summary>
        public long GetTechPosIndex(int x, int y, out string agBez, out DateTime vonUTC, out DateTime bisUTC)
        {
            agBez = "";
            vonUTC = LeitstandEF.MINDATE;
            bisUTC = LeitstandEF.MINDATE;
            // hasBalken becomes false as soon as y lies inside any row from 1 to zeilen. Only then
            // are the containers searched.
            bool hasBalken = true;
            for (int zeile = 1; zeile <= zeilen; zeile++)
            {
                if (y >= CoordTop(zeile) && y <= LEFmaschZeiterfassungCoordBottom(zeile))
                {
                    hasBalken = false;
                    break;
                }
            }
            BalkenObjektContainer boc;

            if (!hasBalken)
                foreach (KeyValuePair<long, BalkenObjektContainer> kvp in balkenObjekte)
                {
                    boc = kvp.Value;
                    // Level L is drawn in row L + 1, so the bands are taken for DrawLevel + 1.
                    if (x >= boc.DrawCoordLeft && x <= boc.DrawCoordRight
                        && y >= CoordTop(boc.DrawLevel + 1) && y <= LEFmaschZeiterfassungCoordBottom(boc.DrawLevel + 1))
                    {
                        if (boc.zuordnungen.Count > 0 && boc.zuordnungen[0].FertigungsauftragID > 0)
                        {
                            agBez = boc.zuordnungen[0].FertigungsauftragVolleNummer + ", Pos. " + boc.zuordnungen[0].PositionAGinFA + " - "
                                + boc.zuordnungen[0].Bezeichnung;
                            vonUTC = boc.startZeitUTC;
                            bisUTC = boc.endeZeitUTC;
                            // Both times are clamped into the range LeitstandEF.MINDATE to
                            // MAXDATE. A container with no time records keeps the span of its
                            // planned bars. An out-of-range span such as DateTime.MinValue becomes
                            // MINDATE.
                            if (vonUTC < LeitstandEF.MINDATE)
                                vonUTC = LeitstandEF.MINDATE;
                            if (vonUTC > LeitstandEF.MAXDATE)
                                vonUTC = LeitstandEF.MAXDATE;
                            if (bisUTC < LeitstandEF.MINDATE)
                                bisUTC = LeitstandEF.MINDATE;
                            if (bisUTC > LeitstandEF.MAXDATE)
                                bisUTC = LeitstandEF.MAXDATE;
                        }
                        return kvp.Key;
                    }
                }
            return 0;
        }

        /// <summary>
        /// Returns the tooltip only when (x, y) lies in the time-record band of the container's own
        /// row and inside the container's x span. The container is evaluated again with setToolTip
        /// true and a fresh database time, which also replaces its messages and colour. Outside any
        /// such band an empty string is returned.
        /// </summary>
        public string GetToolTip(int x, int y)
        {
            bool hasBalken = true;
            for (int zeile = 1; zeile <= zeilen; zeile++)
            {
                if (y >= LEFmaschZeiterfassungCoordTop(zeile) && y <= LEFmaschZeiterfassungCoordBottom(zeile))
                {
                    hasBalken = false;
                    break;
                }
            }
            if (!hasBalken)
                foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                    if (x >=  boc.DrawCoordLeft && x <= boc.DrawCoordRight
                        && y >= LEFmaschZeiterfassungCoordTop(boc.DrawLevel + 1) && y <= LEFmaschZeiterfassungCoordBottom(boc.DrawLevel + 1))
                    {
                        boc.WerteAus(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime(), lefMaschine.ID, true);
                        return boc.ToolTip;
                    }
            return "";
        }

        /// <summary>
        /// Top of row zeile in panel coordinates: locationY + 1 for row 1, and then one row height
        /// (64 or 32) per later row.
        /// </summary>
        private int CoordTop(int zeile)
        {
            if (istBreit)
                return locationY + 64 * zeile - 63;
            return locationY + 32 * zeile - 31;
        }

        /// <summary>
        /// Top of the planned-bar band of row zeile. It is +9 (wide) or +4 (narrow) below the row's
        /// locationY-based origin for row 1, and moves by one row height per row.
        /// </summary>
        public int LEFzuordnungCoordTop(int zeile)
        {
            if (istBreit)
                return locationY + 64 * zeile - 55;
            return locationY + 32 * zeile - 28;
        }

        /// <summary>
        /// Bottom of the planned-bar band: +41 (wide) or +20 (narrow) for row 1.
        /// </summary>
        public int LEFzuordnungCoordBottom(int zeile)
        {
            if (istBreit)
                return locationY + 64 * zeile - 23;
            return locationY + 32 * zeile - 12;
        }

        /// <summary>
        /// Top of the time-record band: +49 (wide) or +24 (narrow) for row 1. It sits below the
        /// planned-bar band.
        /// </summary>
        private int LEFmaschZeiterfassungCoordTop(int zeile)
        {
            if (istBreit)
                return locationY + 64 * zeile - 15;
            return locationY + 32 * zeile - 8;
        }

        /// <summary>
        /// Bottom of the time-record band, which is also the last pixel of the row: +63 or +31 for
        /// row 1.
        /// </summary>
        private int LEFmaschZeiterfassungCoordBottom(int zeile)
        {
            if (istBreit)
                return locationY + 64 * zeile - 1;
            return locationY + 32 * zeile - 1;
        }

        /// <summary>
        /// Moves the dragged bars onto this machine in sequence, starting at the time under the
        /// mouse. vorwärts decides whether each bar is anchored by its start or by its end. The
        /// result is null when y is outside this row or the item carries no list, and empty for an
        /// empty list. Otherwise it contains the bars that were saved. A bar whose Save throws is
        /// still moved in memory but is left out of the result, and exception is set to true.
        /// </summary>
        public override List<LEFzuordnung> ItemDrop(LeitstandEFdragDropItem item
            , int x, int y, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX, bool vorwärts, out bool exception)
        {
            exception = false;
            List<LEFzuordnung> result = new List<LEFzuordnung>();
            // y is in pane coordinates, so it is compared with the row top minus offsetY, and the
            // full row height is accepted.
            if (y < locationY - offsetY || y > locationY - offsetY + height || item.LEFzuordnungen == null)
                return null;
            if (item.LEFzuordnungen.Count == 0)
                return result;

            if (item.Source != null && item.LEFzuordnungen != null)
            {
                // Item besitzt Quelle
                List<LEFzuordnung> lefzQuick = LEFzuordnung.QuickSortNachZugehörigkeit(item.LEFzuordnungen, LEFzugehörigkeit.IGNORIEREN
                    , vorwärts, false);
                // Starting time taken from the mouse position. offsetX + x turns the pane x into
                // an absolute panel offset.
                DateTime utcdt = panel.Offset2UTC(offsetX + x);
                foreach (LEFzuordnung lefz in lefzQuick)
                {
                    // When the dragged bar came from a chart row and spans the drop point, the bar
                    // keeps its own left or right edge instead of snapping to the mouse time.
                    if (item.Source is ZeichenObjekt && lefz.DrawCoordLeft <= offsetX + x && lefz.DrawCoordRight >= offsetX + x)
                        utcdt = vorwärts ? panel.Offset2UTC(lefz.DrawCoordLeft) : panel.Offset2UTC(lefz.DrawCoordRight);

                    // The source object gives up the bar first, so that the bar never belongs to
                    // two rows. A drop onto the same row skips this step, and the bar is simply
                    // re-laid out here.
                    if (item.Source != this)
                        item.Source.Remove(item, lefz);

                    lefz.SetZeichenObjekt(this);
                    if (vorwärts)
                        lefz.SetStartZeitUTC(utcdt, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
                    else
                        lefz.SetEndeZeitUTC(utcdt, LEFzeitberechnung.ÄNDERE_STARTZEIT);
                    // Re-grouping and row assignment happen before Save, so the new layout already
                    // holds while the bar is stored.
                    AktualisiereLefZuordnungIntern(lefz);

                    try
                    {
                        lefz.Save();
                        result.Add(lefz);
                        if (lefz.NachbarObjekte.Count > 0)
                        {
                            AktualisiereNachbarObjekte(lefz.NachbarObjekte);
                            lefz.NachbarObjekte.Clear();
                        }
                        // The next bar in the sorted list starts where this one ends (or, going
                        // backwards, ends where this one starts). This chains the dropped bars
                        // without gaps. The anchor moves on only after a successful Save.
                        utcdt = vorwärts ? lefz.EndeZeitUTC : lefz.StartZeitUTC;
                    }
                    catch
                    {
                        // The failure is only reported through the out flag. The loop goes on with
                        // the next bar, using the anchor time as it was.
                        exception = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Adds a bar to this row unless its container already holds a bar with the same ID. Both
        /// remaining branches lay it out the same way, because GetInsertBalkenObjektContainer
        /// creates a missing container.
        /// </summary>
        public override void InsertZuordnung(LEFzuordnung lefz)
        {
            BalkenObjektContainer boc;
            long key = lefz.TechPosIndex;
            if (balkenObjekte.TryGetValue(key, out boc))
            {
                foreach (LEFzuordnung lefzite in boc.zuordnungen)
                    if (lefzite.ID == lefz.ID)
                        return; // Ist schon eingetragen
                AktualisiereLefZuordnungIntern(lefz);
            }
            else
            {
                AktualisiereLefZuordnungIntern(lefz);
            }
        }

        /// <summary>
        /// Shared layout step for a bar that is new or has been moved. The bar is reset to level 0
        /// and put into its container, the container span is recomputed (re-sorting the collection
        /// if its start changed), and the rows are assigned again. The container is passed as
        /// aktBoc so that its bars are moved even if its level stays the same.
        /// </summary>
        private void AktualisiereLefZuordnungIntern(LEFzuordnung lefz)
        {
            SetInitialDrawLevel(lefz);
            BalkenObjektContainer boc = GetInsertBalkenObjektContainer(lefz);

            boc.AktualisiereStartUndEndeZeit(balkenObjekte);
            ZeilenzahlFestlegen(boc);
        }

        /// <summary>
        /// Acts only on a bar that already sits in this row's container for its TechPosIndex. Other
        /// bars only get lefMaschine.ID stamped on them and are otherwise ignored.
        /// </summary>
        public override void AktualisiereLefZuordnung(LEFzuordnung lefz)
        {
            lefz.LefMaschineID = lefMaschine.ID;

            long key = lefz.TechPosIndex;
            BalkenObjektContainer boc;
            if (!balkenObjekte.TryGetValue(key, out boc))
                return;
            if (!boc.zuordnungen.Contains(lefz))
                return;
            
            AktualisiereLefZuordnungIntern(lefz);
        }

        /// <summary>
        /// Copies shifted start times from the neighbour list into the matching bars, by ID. Only
        /// the container of the first neighbour's TechPosIndex is searched. Setting the start with
        /// ÄNDERE_ENDEZEIT lets the bar work out its end, and then both x coordinates are remapped.
        /// </summary>
        public override void AktualisiereNachbarObjekte(List<LEFzuordnung> nachbarObjekte)
        {
            if (nachbarObjekte.Count > 0) // Aktualisieren, falls Nachbarn verschoben werden mussten
            {
                BalkenObjektContainer boc;
                if (balkenObjekte.TryGetValue(nachbarObjekte[0].TechPosIndex, out boc))
                {
                    for (int i = boc.zuordnungen.Count - 1; i >= 0; i--)
                    {
                        LEFzuordnung lefz = boc.zuordnungen[i];
                        foreach (LEFzuordnung lefzite in nachbarObjekte)
                            if (lefz.ID == lefzite.ID)
                            {
                                lefz.SetStartZeitUTC(lefzite.StartZeitUTC, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
                                lefz.DrawCoordLeft = panel.UTC2Offset(lefz.StartZeitUTC);
                                lefz.DrawCoordRight = panel.UTC2Offset(lefz.EndeZeitUTC);
                                break;
                            }
                    }
                    // The span and row layout are refreshed once, after all neighbours have been
                    // applied.
                    boc.AktualisiereStartUndEndeZeit(balkenObjekte);
                    ZeilenzahlFestlegen(boc);
                }
            }
        }

        /// <summary>
        /// Puts a planned bar on level 0 with the top and bottom of the row-1 planned-bar band and
        /// x values from its times. It also ties the bar to this machine and sets LefAblageID to 0.
        /// Callers rely on level 0 so that SetDrawLevel can move the bar by whole rows later.
        /// </summary>
        internal void SetInitialDrawLevel(LEFzuordnung lefz)
        {
            lefz.DrawCoordLeft = panel.UTC2Offset(lefz.StartZeitUTC);
            lefz.DrawCoordTop = LEFzuordnungCoordTop(1);
            lefz.DrawCoordRight = panel.UTC2Offset(lefz.EndeZeitUTC);
            lefz.DrawCoordBottom = LEFzuordnungCoordBottom(1);
            lefz.DrawLevel = 0;
            lefz.LefMaschineID = lefMaschine.ID;
            lefz.LefAblageID = 0;
        }

        /// <summary>
        /// The same reset for a time record, using the row-1 time-record band. Time records carry
        /// no machine or storage ID here.
        /// </summary>
        internal void SetInitialDrawLevel(LEFmaschZeiterfassung lefmz)
        {
            lefmz.DrawCoordLeft = panel.UTC2Offset(lefmz.StartZeitUTC);
            lefmz.DrawCoordTop = LEFmaschZeiterfassungCoordTop(1);
            lefmz.DrawCoordRight = panel.UTC2Offset(lefmz.EndeZeitUTC);
            lefmz.DrawCoordBottom = LEFmaschZeiterfassungCoordBottom(1);
            lefmz.DrawLevel = 0;
        }

        /// <summary>
        /// Removes the item's bars from this row, matched by reference. A null lefz removes all of
        /// them, and otherwise only those with lefz's ID are removed. A container that becomes
        /// empty is dropped from the collection. Otherwise its span is recomputed. The rows are
        /// assigned again after each removal.
        /// </summary>
        public override void Remove(LeitstandEFdragDropItem item, LEFzuordnung lefz)
        {
            //Remove from source Table
            if (item == null || item.LEFzuordnungen == null) return; // kein Item bzw. kein Datentabellendrop
            LEFzuordnung lefzite;
            // The item's list is read back to front. Nothing is removed from it here.
            for (int j = item.LEFzuordnungen.Count - 1; j >= 0; j--)
            {
                lefzite = item.LEFzuordnungen[j];
                if (lefz == null || lefz.ID == lefzite.ID)
                {
                    for (int i = 0; i < balkenObjekte.Values.Count; i++)
                    {
                        for (int k = 0; k < balkenObjekte.Values[i].zuordnungen.Count; k++)
                        {                
                            BalkenObjektContainer boc = balkenObjekte.Values[i];
                            if (boc.zuordnungen[k] == lefzite)
                            {
                                boc.zuordnungen.RemoveAt(k);
                                // An empty container is removed under the removed bar's
                                // TechPosIndex, which is the key it was stored under.
                                if (boc.IsEmpty)
                                    balkenObjekte.Remove(lefzite.TechPosIndex);
                                else
                                    boc.AktualisiereStartUndEndeZeit(balkenObjekte);
                                ZeilenzahlFestlegen(boc);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the container for the bar's TechPosIndex, creating it when needed, and makes
        /// sure the bar is in it exactly once as far as List.Contains can tell. A new container
        /// still has startZeitUTC = MinValue at this point. The collection's Add therefore files it
        /// at the front, and the caller's AktualisiereStartUndEndeZeit(balkenObjekte) then moves it
        /// to its place.
        /// </summary>
        private BalkenObjektContainer GetInsertBalkenObjektContainer(LEFzuordnung lefz)
        {
            lefz.LefMaschineID = lefMaschine.ID;

            long key = lefz.TechPosIndex;
            BalkenObjektContainer boc;
            if (!balkenObjekte.TryGetValue(key, out boc))
            {
                boc = new BalkenObjektContainer();
                boc.zuordnungen.Add(lefz);
                balkenObjekte.Add(key, boc);
            }
            if (!boc.zuordnungen.Contains(lefz))
                boc.zuordnungen.Add(lefz);

            return boc;
        }

        /// <summary>
        /// Packs the containers greedily into rows, in start order. zeileKollision[i] holds the
        /// latest end time in row i, and a container goes into the first row that ends no later
        /// than its start. Example: A 8–10, B 9–11, C 10–12 gives A row 0, B row 1 (10 &gt; 9) and
        /// C row 0 (10 &lt;= 10), so there are 2 rows. Containers whose level changes are evaluated
        /// again: all of them when aktBoc is null, otherwise only aktBoc.
        /// </summary>
        private void ZeilenzahlFestlegen(BalkenObjektContainer aktBoc)
        {
            // A copied array, so the iteration does not depend on the collection's internal list.
            BalkenObjektContainer[] bocs = balkenObjekte.GetStartZeitSortiertesArray();
            List<DateTime> zeileKollision = new List<DateTime>();
            DateTime nowUTC = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();

            foreach (BalkenObjektContainer boc in bocs)
            {
                bool einsortiert = false;
                for (int i = 0; i < zeileKollision.Count; i++)
                {
                    if (zeileKollision[i] <= boc.startZeitUTC)
                    {
                        // aktBoc is always moved again, because its bars were reset to level 0
                        // while the container's stored level may still show the old value.
                        if (boc.DrawLevel != i || boc == aktBoc)
                        {
                            boc.SetDrawLevel(i, istBreit);
                            if (aktBoc == null || aktBoc == boc)
                                boc.WerteAus(nowUTC, lefMaschine.ID, false);
                        }
                        if (zeileKollision[i] < boc.endeZeitUTC)
                            zeileKollision[i] = boc.endeZeitUTC;
                        einsortiert = true;
                        break;
                    }
                }
                // No existing row is free at this start time, so a new row is opened, and its
                // index is the current count minus one.
                if (!einsortiert)
                {
                    zeileKollision.Add(boc.endeZeitUTC);
                    if (boc.DrawLevel != zeileKollision.Count - 1 || boc == aktBoc)
                    {
                        boc.SetDrawLevel(zeileKollision.Count - 1, istBreit);
                        if (aktBoc == null || aktBoc == boc)
                            boc.WerteAus(nowUTC, lefMaschine.ID, false);
                    }
                }
            }
            // An empty machine still counts as one row. A change in the row count invalidates the
            // height and recomputes it at once with the current mode.
            if (zeileKollision.Count != zeilen)
            {
                zeilen = Math.Max(1, zeileKollision.Count);
                höheErmittelt = false;
                GetHeight(istBreit);
            }
        }
        #endregion

        /// <summary>
        /// Releases the font, brush and string format created in this class only once, guarded by
        /// the base's disposed flag, then lets the base class release its own resources.
        /// </summary>
        public override void Dispose()
        {
            if (!disposed)
            {
                textFont.Dispose();
                textBrush.Dispose();
                stringFormat.Dispose();
            }
            base.Dispose();
        }
    
    
        /// <summary>
        /// A SortedList keyed by TechPosIndex that also keeps the same containers in a second list
        /// ordered by startZeitUTC. The hiding Add, Clear and Remove keep both lists in step.
        /// Because they hide and do not override, calls made through a plain SortedList reference
        /// bypass the second list.
        /// </summary>
        private class BalkenObjektContainerCollection : SortedList<long, BalkenObjektContainer>
        {
            /// <summary>
            /// The start-ordered view of the containers, used by ZeilenzahlFestlegen.
            /// </summary>
            private List<BalkenObjektContainer> datumSortierteListe = new List<BalkenObjektContainer>();

            /// <summary>
            /// Merges the two input lists by start time, taking the planned bar first when both
            /// start at the same moment. A bar joins the container of its TechPosIndex, and a
            /// container is created on the first bar seen for that key. When each input is in start
            /// order, containers are created in start order and can be appended directly to
            /// datumSortierteListe.
            /// </summary>
            public BalkenObjektContainerCollection(List<LEFzuordnung> zuordnungenSortiert, List<LEFmaschZeiterfassung> zeiterfassungenSortiert)
            {
                // Empty input leaves both lists empty.
                if (zuordnungenSortiert.Count == 0 && zeiterfassungenSortiert.Count == 0)
                    return;
                int iZ = 0;
                int iM = 0;
                while (iZ < zuordnungenSortiert.Count || iM < zeiterfassungenSortiert.Count)
                {
                    bool zu;
                    // wahr bei Z, falsch bei M
                    if (zuordnungenSortiert.Count == iZ)
                        zu = false;
                    else if (zeiterfassungenSortiert.Count == iM)
                        zu = true;
                    else
                        zu = zuordnungenSortiert[iZ].StartZeitUTC <= zeiterfassungenSortiert[iM].StartZeitUTC;
                    BalkenObjektContainer boc;
                    if (zu)
                    {
                        // Zuordnung
                        LEFzuordnung lefz = zuordnungenSortiert[iZ];
                        if (!TryGetValue(lefz.TechPosIndex, out boc))
                        {
                            boc = new BalkenObjektContainer();
                            boc.zuordnungen.Add(lefz);
                            base.Add(lefz.TechPosIndex, boc);
                            datumSortierteListe.Add(boc);
                            // The span is set right away so that later comparisons see a real
                            // start time.
                            boc.AktualisiereStartUndEndeZeit(null);
                        }
                        else if (!boc.zuordnungen.Contains(lefz))
                            boc.zuordnungen.Add(lefz);
                        iZ++;
                    }
                    else
                    {
                        // Zeiterfassung
                        LEFmaschZeiterfassung lefmz = zeiterfassungenSortiert[iM];
                        if (!TryGetValue(lefmz.TechPosIndex, out boc))
                        {
                            boc = new BalkenObjektContainer();
                            boc.maschZeiterfassungen.Add(lefmz);
                            base.Add(lefmz.TechPosIndex, boc);
                            datumSortierteListe.Add(boc);
                            boc.AktualisiereStartUndEndeZeit(null);
                        }
                        else if (!boc.maschZeiterfassungen.Contains(lefmz))
                            boc.maschZeiterfassungen.Add(lefmz);
                        iM++;
                    }
                }
                // Bars that joined existing containers later only extend the end, when inputs are
                // start-ordered, so recomputing every span here does not disturb the start order.
                foreach (BalkenObjektContainer boc in Values)
                    boc.AktualisiereStartUndEndeZeit(null);
            }
            
            /// <summary>
            /// Inserts the container into the start list after the last entry whose start is not
            /// later than its own, so equal starts keep their arrival order. A container whose
            /// start is still MinValue lands in front of all real starts.
            /// </summary>
            public new void Add(long key, BalkenObjektContainer value)
            {
                base.Add(key, value);
                int i = datumSortierteListe.Count;
                while (i > 0 && datumSortierteListe[i - 1].startZeitUTC > value.startZeitUTC)
                    i--;
                datumSortierteListe.Insert(i, value);
            }

            /// <summary>
            /// Empties both views together.
            /// </summary>
            public new void Clear()
            {
                base.Clear();
                datumSortierteListe.Clear();
            }

            /// <summary>
            /// Drops the container from the start list before the keyed removal. The result is that
            /// of the keyed removal.
            /// </summary>
            public new bool Remove(long key)
            {
                BalkenObjektContainer boc;
                if (TryGetValue(key, out boc))
                    datumSortierteListe.Remove(boc);
                return base.Remove(key);
            }

            public new void RemoveAt(int index)
            {
            }

            /// <summary>
            /// Returns a snapshot copy of the start-ordered list.
            /// </summary>
            public BalkenObjektContainer[] GetStartZeitSortiertesArray()
            {
                BalkenObjektContainer[] result = new BalkenObjektContainer[datumSortierteListe.Count];
                for (int i = 0; i < datumSortierteListe.Count; i++)
                    result[i] = datumSortierteListe[i];
                return result;
            }

            /// <summary>
            /// Repairs the order after one container's start time has changed, using two passes.
            /// The ascending pass finds the first adjacent pair out of order and moves the earlier
            /// element forward, once only. Example: 5,3,4,9 moves 5 before 9, giving 3,4,5,9. The
            /// descending pass walks from the end and moves each element that is smaller than its
            /// predecessor back behind the last smaller start. Example: 3,5,9,4 moves 4 to index 1.
            /// </summary>
            public void AktualisiereStartZeitSortierung()
            {
                #region aufsteigend
                int i;
                int k;
                // tauschK starts at Count, so an element with no later larger start goes to the
                // end (index Count - 1 after its removal).
                int tauschI = -1;
                int tauschK = datumSortierteListe.Count;
                for (i = 0; i < datumSortierteListe.Count - 1; i++)
                {
                    if (datumSortierteListe[i].startZeitUTC > datumSortierteListe[i + 1].startZeitUTC)
                    {
                        tauschI = i;
                        for (k = tauschI + 1; k < datumSortierteListe.Count; k++)
                            if (datumSortierteListe[tauschI].startZeitUTC < (datumSortierteListe[k]).startZeitUTC)
                            {
                                tauschK = k;
                                break;
                            }
                        BalkenObjektContainer boc = datumSortierteListe[tauschI];
                        datumSortierteListe.RemoveAt(tauschI);
                        datumSortierteListe.Insert(tauschK - 1, boc);

                        break;
                    }
                }
                #endregion

                // tauschI starts at 0 for the backward pass, so an element with no smaller
                // predecessor moves to the front.
                tauschI = 0;
                tauschK = datumSortierteListe.Count;

                #region absteigend
                for (i = datumSortierteListe.Count - 1; i > 0; i--)
                {
                    if (datumSortierteListe[i].startZeitUTC < datumSortierteListe[i - 1].startZeitUTC)
                    {
                        tauschK = i;
                        for (k = tauschK - 1; k >= 0; k--)
                        {
                            if (datumSortierteListe[tauschK].startZeitUTC > datumSortierteListe[k].startZeitUTC)
                            {
                                tauschI = k + 1;
                                break;
                            }
                        }
                        BalkenObjektContainer boc = datumSortierteListe[tauschK];
                        datumSortierteListe.RemoveAt(tauschK);
                        datumSortierteListe.Insert(tauschI, boc);
                    }
                }
                #endregion
            }
        }
    
        /// <summary>
        /// One bar group: all planned bars and time records that share a TechPosIndex. They are
        /// drawn on one row level, span startZeitUTC to endeZeitUTC, and are evaluated together
        /// into a colour, messages and a tooltip.
        /// </summary>
        private class BalkenObjektContainer
        {
            /// <summary>
            /// Row level shared by every bar in the group. Only SetDrawLevel changes it.
            /// </summary>
            private int drawLevel = 0;
            public int DrawCoordLeft;
            public int DrawCoordRight;
            public List<LEFzuordnung> zuordnungen = new List<LEFzuordnung>(2);
            public List<LEFmaschZeiterfassung> maschZeiterfassungen = new List<LEFmaschZeiterfassung>(10);
            public List<LEFagMeldung> meldungen = new List<LEFagMeldung>();
            /// <summary>
            /// Both stay MinValue until AktualisiereStartUndEndeZeit runs. An empty group keeps
            /// them at MinValue.
            /// </summary>
            public DateTime startZeitUTC = DateTime.MinValue;
            public DateTime endeZeitUTC = DateTime.MinValue;
            /// <summary>
            /// Stored by WerteAus. DauerInSekundenIst feeds the forecast in later calls.
            /// </summary>
            private UInt32 DauerInSekundenIst = 0;
            private UInt32 DauerInSekundenSoll = 0;
            public int DrawLevel { get { return drawLevel; } }
            /// <summary>
            /// Bar colour for the time records. WerteAus resets it to green and then raises it to
            /// yellow, orange or red.
            /// </summary>
            public Color farbeZeiterfassung = LeitstandEF.Grün;
            public string ToolTip = "";
            /// <summary>
            /// Cached order details for groups that hold only time records. They are loaded once
            /// while faVolleNummer is empty.
            /// </summary>
            private string faVolleNummer = "";
            private string fapPosNum = "";
            private string artNum = "";
            private string artBez = "";

            /// <summary>
            /// Moves every bar by whole rows, from its own current level to the new one. Going from
            /// level 0 to 2 in narrow mode adds 64 to top and bottom. Bars already on the new level
            /// are left alone.
            /// </summary>
            public void SetDrawLevel(int newDrawLevel, bool istBreit)
            {
                foreach (LEFzuordnung lefz in zuordnungen)
                    if (lefz.DrawLevel != newDrawLevel)
                    {
                        lefz.DrawCoordTop += (newDrawLevel - lefz.DrawLevel) * (istBreit ? 64 : 32);
                        lefz.DrawCoordBottom += (newDrawLevel - lefz.DrawLevel) * (istBreit ? 64 : 32);
                        lefz.DrawLevel = newDrawLevel;
                    }
                foreach (LEFmaschZeiterfassung lefmz in maschZeiterfassungen)
                    if (lefmz.DrawLevel != newDrawLevel)
                    {
                        lefmz.DrawCoordTop += (newDrawLevel - lefmz.DrawLevel) * (istBreit ? 64 : 32);
                        lefmz.DrawCoordBottom += (newDrawLevel - lefmz.DrawLevel) * (istBreit ? 64 : 32);
                        lefmz.DrawLevel = newDrawLevel;
                    }
                drawLevel = newDrawLevel;
            }
            
            /// <summary>
            /// Evaluates the group against nowUTC. It clears and rebuilds the messages, sets the
            /// colour and, when setToolTip is true, builds the tooltip. The first planned bar
            /// decides the order type, the in-house flag and the closed flag for the whole group.
            /// </summary>
            public void WerteAus(DateTime nowUTC, int lefMaschineID, bool setToolTip)
            {
                farbeZeiterfassung = LeitstandEF.Grün;
                ToolTip = "";
                meldungen.Clear();

                #region BalkenObjektContainer auswerten
                UInt32 DauerInSekundenIstGesamt = 0;
                bool läuft = false;
                DateTime zeiterfEndeZeitUTC = DateTime.MinValue;
                DateTime zeiterfStartZeitUTC = DateTime.MaxValue;
                #region Wenn nur Zeiterfassung, dann diese.
                // A group with only time records gets no messages. Without setToolTip nothing is
                // computed at all. With it, the tooltip shows the order details, the earliest
                // start to the latest end, and the summed actual time.
                if (zuordnungen.Count == 0 && maschZeiterfassungen.Count > 0)
                {
                    if (!setToolTip)
                        return;
                    foreach (LEFmaschZeiterfassung lefmz in maschZeiterfassungen)
                    {
                        DauerInSekundenIstGesamt += lefmz.SekundenVor(nowUTC, true);
                        if (lefmz.Läuft)
                            läuft = true;
                        if (zeiterfEndeZeitUTC < lefmz.EndeZeitUTC)
                            zeiterfEndeZeitUTC = lefmz.EndeZeitUTC;
                        if (zeiterfStartZeitUTC > lefmz.StartZeitUTC)
                            zeiterfStartZeitUTC = lefmz.StartZeitUTC;
                    }
                    // Loaded through the first record's FapAgID. The lookup runs again on each
                    // tooltip request while the loaded number is empty.
                    if (faVolleNummer == "")
                        LEFmaschZeiterfassung.LadeFAbezeichnung(maschZeiterfassungen[0].FapAgID, out faVolleNummer, out fapPosNum, out artNum, out artBez);
                    ToolTip = faVolleNummer + " (" + Sprachtools.Translate("Fertigungsauftrag") + ") "
                        + artNum + " - " + artBez + " , " + "Pos. " + fapPosNum + "\r\n\r\n";
                    ToolTip += Sprachtools.Translate("Istzeit") + ": " + zeiterfStartZeitUTC.ToLocalTime() + " - " + zeiterfEndeZeitUTC.ToLocalTime()
                        + " (" + WertEinheit.Time2String(DauerInSekundenIstGesamt) + ")";
                    return;
                }
                #endregion
                if (zuordnungen.Count > 0)
                {
                    LEFzuordnung lefz = zuordnungen[0];

                    #region Prüfungen, ob es sich um Fremdleistung handelt usw.
                    // Bought-in work on a machine is reported: as critical for a
                    // Fertigungsauftrag, otherwise as a warning. The evaluation then stops, so
                    // such a group gets no timing messages, no tooltip, and stays green.
                    if (!lefz.IsEigenleistung)
                        meldungen.Add(new LEFagMeldung(LEFagMeldungTyp.FL_MASCHINE, LEFfehlermeldungenTyp.PLANUNG_ELFL, 
                            lefz.FertigungsauftragTyp == WindowsControlLibrary.Interfaces.FertigungsauftragTyp.Fertigungsauftrag ? LEFfehlermeldungenPriorität.KRITISCH : LEFfehlermeldungenPriorität.WARNUNG,
                            lefz, Sprachtools.Translate("Arbeitsgang in Fremdleistung ist Maschine zugeordnet."), lefz.RefBez + " - " + lefz.BezeichnungArbeitsgang));

                    if (!lefz.IsEigenleistung)
                        return;


                    UInt32 gesamtEinrichtenMinuten = 0;
                    UInt32 gesamtEinrichtenMinutenVor = 0;
                    UInt32 bruttoMinutenGesamt = 0;
                    UInt32 bruttoMinutenVor = 0;
                    UInt32 nettoMinutenLautAG = 0;
                    DateTime agStartZeitUTC = DateTime.MaxValue;
                    DateTime agEndeZeitUTC = DateTime.MinValue;
                    DateTime rüstStartZeitUTC = DateTime.MaxValue;
                    DateTime bearbStartZeitUTC = DateTime.MinValue;

                    // Gathers the planned span of the whole group. rüstStartZeitUTC ends up as the
                    // earliest start of a Durchlauf bar and stays MaxValue when there is none.
                    foreach (LEFzuordnung lefzite in zuordnungen)
                    {
                        if (agEndeZeitUTC < lefzite.EndeZeitUTC)
                            agEndeZeitUTC = lefzite.EndeZeitUTC;
                        // bearbStartZeitUTC ends up as the latest end of the setup bars, and
                        // it stays MinValue when there are none.
                        if (lefzite.BearbTyp == Bearbeitungstyp.Rüst && bearbStartZeitUTC < lefzite.EndeZeitUTC)
                            bearbStartZeitUTC = lefzite.EndeZeitUTC;
                        if (agStartZeitUTC > lefzite.StartZeitUTC)
                            agStartZeitUTC = lefzite.StartZeitUTC;
                        if (lefzite.BearbTyp == Bearbeitungstyp.Durchlauf && rüstStartZeitUTC > lefzite.StartZeitUTC)
                            rüstStartZeitUTC = lefzite.StartZeitUTC;
                    }

                    // The setup/processing order is checked only when setup is planned.
                    if (bearbStartZeitUTC != DateTime.MinValue)
                    {
                        // Es ist eine Rüstzeit geplant
                        if (rüstStartZeitUTC == DateTime.MaxValue)
                        {
                            // und es ist keine Bearbeitung geplant
                            meldungen.Add(new LEFagMeldung(LEFagMeldungTyp.RÜSTZEIT, LEFfehlermeldungenTyp.PLANUNG_REIHENFOLGE, LEFfehlermeldungenPriorität.WARNUNG,
                                zuordnungen[0], Sprachtools.Translate("Rüstzeit ohne Bearbeitungszeit."), zuordnungen[0].RefBez + " - " + zuordnungen[0].BezeichnungArbeitsgang));
                        }
                        else if (rüstStartZeitUTC < bearbStartZeitUTC)
                        {
                            // Reported when the earliest Durchlauf start lies before the latest
                            // Rüst end.
                            meldungen.Add(new LEFagMeldung(LEFagMeldungTyp.RÜSTZEIT, LEFfehlermeldungenTyp.PLANUNG_REIHENFOLGE, LEFfehlermeldungenPriorität.WARNUNG,
                                zuordnungen[0], Sprachtools.Translate("Rüstzeit vor Bearbeitungszeit."), zuordnungen[0].RefBez + " - " + zuordnungen[0].BezeichnungArbeitsgang));
                        }
                    }

                    // For a Fertigungsangebot the evaluation stops after the order checks, without
                    // time figures, colour changes or tooltip.
                    if (lefz.FertigungsauftragTyp == WindowsControlLibrary.Interfaces.FertigungsauftragTyp.Fertigungsangebot)
                        return;
                    #endregion


                    // Each planned figure is clamped at zero, multiplied by 60 and truncated to
                    // UInt32. The sums are later compared directly with DauerInSekundenIst and
                    // formatted by the same Time2String as the actual seconds. The Vor values
                    // count only what lies before nowUTC.
                    foreach (LEFzuordnung lefzite in zuordnungen)
                    {
                        bruttoMinutenVor += (UInt32)(60 * Math.Max(0, lefzite.BruttoMinutenVor(nowUTC)));
                        gesamtEinrichtenMinutenVor += (UInt32)(60 * Math.Max(0, lefzite.NettoMinutenVor(nowUTC)));
                        bruttoMinutenGesamt += (UInt32)(60 * Math.Max(0, lefzite.BruttoMinuten));
                        gesamtEinrichtenMinuten += (UInt32)(60 * Math.Max(0, lefzite.NettoMinuten));
                        nettoMinutenLautAG += (UInt32)(60 * Math.Max(0, lefzite.NettoMinutenLautAG));
                    }

                    // Sums the actual seconds of all time records up to nowUTC. It also notes
                    // whether any record is still running and finds the earliest record start and
                    // the latest record end.
                    foreach (LEFmaschZeiterfassung lefmz in maschZeiterfassungen)
                    {
                        DauerInSekundenIstGesamt += lefmz.SekundenVor(nowUTC, true);
                        if (lefmz.Läuft)
                            läuft = true;
                        if (zeiterfEndeZeitUTC < lefmz.EndeZeitUTC)
                            zeiterfEndeZeitUTC = lefmz.EndeZeitUTC;
                        if (zeiterfStartZeitUTC > lefmz.StartZeitUTC)
                            zeiterfStartZeitUTC = lefmz.StartZeitUTC;
                    }
                    DauerInSekundenIst = DauerInSekundenIstGesamt;
                    DauerInSekundenSoll = bruttoMinutenGesamt;

                    #region Meldungen bezüglich Stunden
                    // With no time records, a planned start already in the past raises "not yet
                    // started", unless time recording is closed. The colour becomes red even when
                    // it is closed.
                    if (maschZeiterfassungen.Count == 0)
                    {
                        if (agStartZeitUTC < nowUTC)
                            if (!lefz.ZeiterfassungAbgeschlossen)
                                meldungen.Add(new LEFagMeldung(LEFagMeldungTyp.NOCH_NICHT_BEGONNEN, LEFfehlermeldungenTyp.TERMINE_VERSPÄTET, LEFfehlermeldungenPriorität.WARNUNG,
                                    zuordnungen[0], Sprachtools.Translate("Arbeitsgang noch nicht begonnen."), zuordnungen[0].RefBez + " - " + zuordnungen[0].BezeichnungArbeitsgang));
                        farbeZeiterfassung = LeitstandEF.Rot;
                    }
                    else
                    {
                        // A first record start later than the planned start is reported. The
                        // colour turns yellow only while recording is open.
                        if (zeiterfStartZeitUTC > agStartZeitUTC)
                        {
                            meldungen.Add(new LEFagMeldung(LEFagMeldungTyp.VERSPÄTET_BEGONNEN, LEFfehlermeldungenTyp.TERMINE_VERSPÄTET, LEFfehlermeldungenPriorität.WARNUNG,
                                zuordnungen[0], Sprachtools.Translate("Arbeitsgang verspätet begonnen."), zuordnungen[0].RefBez + " - " + zuordnungen[0].BezeichnungArbeitsgang));
                            if (!lefz.ZeiterfassungAbgeschlossen)
                                farbeZeiterfassung = LeitstandEF.Gelb;
                        }

                        // A last record end later than the planned end is reported as late and
                        // still running, or as late and finished, depending on whether any record
                        // is running. Either case turns the colour red, which overrides yellow.
                        if (zeiterfEndeZeitUTC > agEndeZeitUTC)
                        {
                            if (läuft)
                                meldungen.Add(new LEFagMeldung(LEFagMeldungTyp.VERSPÄTET_NOCH_NICHT_BEENDET, LEFfehlermeldungenTyp.TERMINE_VERSPÄTET, LEFfehlermeldungenPriorität.WARNUNG,
                                    zuordnungen[0], Sprachtools.Translate("Arbeitsgang verspätet, noch nicht beendet."), zuordnungen[0].RefBez + " - " + zuordnungen[0].BezeichnungArbeitsgang));
                            else
                                meldungen.Add(new LEFagMeldung(LEFagMeldungTyp.VERSPÄTET_BEENDET, LEFfehlermeldungenTyp.TERMINE_VERSPÄTET, LEFfehlermeldungenPriorität.WARNUNG,
                                    zuordnungen[0], Sprachtools.Translate("Arbeitsgang verspätet beendet."), zuordnungen[0].RefBez + " - " + zuordnungen[0].BezeichnungArbeitsgang));
                            farbeZeiterfassung = LeitstandEF.Rot;
                        }
                    }
                    
                    // agZeit is the gross planned time still ahead of now, and agEinr is the net
                    // planned time still ahead.
                    UInt32 agZeit = Math.Max(0, bruttoMinutenGesamt - bruttoMinutenVor);
                    UInt32 agEinr = Math.Max(0, gesamtEinrichtenMinuten - gesamtEinrichtenMinutenVor);
                    double prognoseDifferenz = 0;

                    // Forecast when some gross time has already passed. The net share of the
                    // elapsed plan is applied to the actual time, and the result is subtracted
                    // from the total net time. Example: 300 net of 600 gross gives a share of 0.5,
                    // and 400 actual gives 200, so 1000 − 200 = 800 is still open. With agZeit 500
                    // (800 > 500) and 1000 > 400 + 500, the result is critical and red. With
                    // agZeit 900 and agEinr 700 the result is the yellow warning.
                    if (bruttoMinutenVor > 0)
                    {
                        double quote = gesamtEinrichtenMinutenVor / (double)bruttoMinutenVor;
                        double progEinr = DauerInSekundenIst * quote;
                        prognoseDifferenz = gesamtEinrichtenMinuten - progEinr;

                        if (!lefz.ZeiterfassungAbgeschlossen)
                        {
                            if (prognoseDifferenz > agZeit && !lefz.ZeiterfassungAbgeschlossen)
                            {
                                if (gesamtEinrichtenMinuten > (double)DauerInSekundenIst + agZeit)
                                {
                                    meldungen.Add(new LEFagMeldung(LEFagMeldungTyp.NETTOZEIT, LEFfehlermeldungenTyp.TERMINE_LIEFERDATUM, LEFfehlermeldungenPriorität.KRITISCH,
                                        zuordnungen[0], Sprachtools.Translate("Endetermin von Arbeitsgang nicht haltbar"), zuordnungen[0].RefBez + " - " + zuordnungen[0].BezeichnungArbeitsgang));
                                    farbeZeiterfassung = LeitstandEF.Rot;
                                }
                                else
                                {
                                    meldungen.Add(new LEFagMeldung(LEFagMeldungTyp.NETTOZEIT, LEFfehlermeldungenTyp.TERMINE_LIEFERDATUM, LEFfehlermeldungenPriorität.KRITISCH,
                                        zuordnungen[0], Sprachtools.Translate("Endetermin von Arbeitsgang wahrscheinlich nicht haltbar"), zuordnungen[0].RefBez + " - " + zuordnungen[0].BezeichnungArbeitsgang));
                                    farbeZeiterfassung = LeitstandEF.Orange;
                                }
                            }
                            else if (prognoseDifferenz > agEinr && !lefz.ZeiterfassungAbgeschlossen)
                            {
                                meldungen.Add(new LEFagMeldung(LEFagMeldungTyp.NETTOZEIT_MIT_RATE, LEFfehlermeldungenTyp.TERMINE_LIEFERDATUM, LEFfehlermeldungenPriorität.WARNUNG,
                                    zuordnungen[0], Sprachtools.Translate("Endetermin von Arbeitsgang mit geplanter Auslastung nicht haltbar"), zuordnungen[0].RefBez + " - " + zuordnungen[0].BezeichnungArbeitsgang));
                                farbeZeiterfassung = LeitstandEF.Gelb;
                            }
                        }
                    }
                    else if (bruttoMinutenGesamt > 0)
                    {
                        // Before any planned time has passed, the difference is taken from
                        // nettoMinutenLautAG. It feeds only the tooltip percentage and raises no
                        // message.
                        double quote = gesamtEinrichtenMinuten / (double)bruttoMinutenGesamt;
                        double progEinr = DauerInSekundenIst * quote;
                        prognoseDifferenz = nettoMinutenLautAG - progEinr;
                    }
                    #endregion

                    // Header line: RefBez, the order kind (FapAgID 0 shows as an offer), and the
                    // item, followed by the position, the operation and its processing type.
                    if (setToolTip)
                    {
                        ToolTip = lefz.RefBez + " (";
                        if (lefz.FapAgID == 0)
                            ToolTip += Sprachtools.Translate("Angebot");
                        else if (lefz.FertigungsauftragTyp == WindowsControlLibrary.Interfaces.FertigungsauftragTyp.Fertigungsangebot)
                            ToolTip += Sprachtools.Translate("Fertigungsangebot");
                        else
                            ToolTip += Sprachtools.Translate("Fertigungsauftrag");
                        ToolTip += ") " + lefz.ArtikelNummer + " - " + lefz.ArtikelBezeichnung + "\r\n";
                        ToolTip += Sprachtools.Translate("Pos.") + " " + lefz.PositionAGinFA + " " + lefz.BezeichnungArbeitsgang + " (" + lefz.BearbTypToString + ")";

                        // The planned and actual block appears only when some gross time is
                        // planned. The percentages are integer shares of the time already passed,
                        // for example 600 of 1200 gives 50%.
                        if (bruttoMinutenGesamt > 0)
                        {
                            int prozent = (int)(100 * bruttoMinutenVor) / (int)(bruttoMinutenGesamt);
                            ToolTip += "\r\n\r\n" + Sprachtools.Translate("Planzeit") + "\r\n" + agStartZeitUTC.ToLocalTime() + " - " + agEndeZeitUTC.ToLocalTime() + "\r\n"
                                + Sprachtools.Translate("Zeit Brutto") + ": " + WertEinheit.Time2String(bruttoMinutenGesamt) + " (" + prozent + "%)\r\n" + Sprachtools.Translate("Zeit Netto") + ": "
                                + WertEinheit.Time2String(gesamtEinrichtenMinuten);

                            if (gesamtEinrichtenMinuten > 0)
                            {
                                prozent = (int)(100 * gesamtEinrichtenMinutenVor) / (int)(gesamtEinrichtenMinuten);
                                ToolTip += " (" + prozent + "%)";
                            }

                            // The actual time span line is shown only when some actual time
                            // exists. The sum line is always shown inside this block.
                            ToolTip += "\r\n\r\n" + Sprachtools.Translate("Istzeiten") + "\r\n";
                            if (DauerInSekundenIstGesamt > 0)
                            {
                                ToolTip += zeiterfStartZeitUTC.ToLocalTime() + " - " + zeiterfEndeZeitUTC.ToLocalTime();
                                if (läuft)
                                    ToolTip += " (" + Sprachtools.Translate("läuft") + ")";
                                ToolTip += "\r\n";
                            }
                            ToolTip += Sprachtools.Translate("Summe") + ": " + WertEinheit.Time2String(DauerInSekundenIstGesamt);

                            // Completion figure: 100% for closed recording. With actual and net
                            // time present it is a forecast, otherwise 0%.
                            if (lefz.ZeiterfassungAbgeschlossen)
                                ToolTip += " (100%)\r\n" + Sprachtools.Translate("Arbeitsgang ist abgeschlossen.");
                            else if (DauerInSekundenIstGesamt > 0 && gesamtEinrichtenMinuten > 0)
                            {
                                if (prognoseDifferenz > 0 && nettoMinutenLautAG > 0)
                                {
                                    // Share of the AG net time already covered by the forecast. A
                                    // difference of 300 against 1200 gives 75%.
                                    prozent = (int)(100 - 100 * prognoseDifferenz / (nettoMinutenLautAG));
                                    ToolTip += " (" + prozent + "% " + Sprachtools.Translate("progn.") + ")";
                                }
                                else
                                {
                                    // A zero or negative difference shows 100%, marked as a
                                    // forecast while a record is running.
                                    ToolTip += " (100%";
                                    if (läuft)
                                        ToolTip += " " + Sprachtools.Translate("progn.") + ")";
                                    else
                                        ToolTip += ")";
                                }
                            }
                            else
                                ToolTip += " (0%)";
                        }
                    }
                }
                #endregion
            }

            /// <summary>
            /// Recomputes the span from every bar. The x coordinates are taken from the bar that
            /// gives the earliest start and from the one that gives the latest end, and on a tie
            /// the first bar found is kept. An empty group returns false with start and end at
            /// MinValue and x at 0. When a collection is passed and the start moved, its start
            /// order is repaired.
            /// </summary>
            public bool AktualisiereStartUndEndeZeit(BalkenObjektContainerCollection itsCollection)
            {
                DateTime backupStartZeitUTC = startZeitUTC;
                endeZeitUTC = DateTime.MinValue;
                DrawCoordLeft = 0;
                DrawCoordRight = 0;
                // The empty case still re-sorts, since its start falls back to MinValue.
                if (zuordnungen.Count == 0 && maschZeiterfassungen.Count == 0)
                {
                    startZeitUTC = DateTime.MinValue;
                    if (itsCollection != null)
                        if (backupStartZeitUTC != startZeitUTC)
                            itsCollection.AktualisiereStartZeitSortierung();
                    return false;
                }
                // Starting from MaxValue and MinValue, the first bar always replaces the initial
                // values.
                startZeitUTC = DateTime.MaxValue;
                foreach (LEFzuordnung lefz in zuordnungen)
                {
                    if (startZeitUTC > lefz.StartZeitUTC)
                    {
                        startZeitUTC = lefz.StartZeitUTC;
                        DrawCoordLeft = lefz.DrawCoordLeft;
                    }
                    if (endeZeitUTC < lefz.EndeZeitUTC)
                    {
                        endeZeitUTC = lefz.EndeZeitUTC;
                        DrawCoordRight = lefz.DrawCoordRight;
                    }
                }
                foreach (LEFmaschZeiterfassung lefmz in maschZeiterfassungen)
                {
                    if (startZeitUTC > lefmz.StartZeitUTC)
                    {
                        startZeitUTC = lefmz.StartZeitUTC;
                        DrawCoordLeft = lefmz.DrawCoordLeft;
                    }
                    if (endeZeitUTC < lefmz.EndeZeitUTC)
                    {
                        endeZeitUTC = lefmz.EndeZeitUTC;
                        DrawCoordRight = lefmz.DrawCoordRight;
                    }
                }

                // Null is passed during building and drawing, where the start order is either
                // being built or cannot have changed.
                if (itsCollection != null)
                    if (backupStartZeitUTC != startZeitUTC)
                        itsCollection.AktualisiereStartZeitSortierung();
                return true;
            }

            /// <summary>
            /// True when the group holds neither planned bars nor time records. Remove then drops
            /// it from the collection.
            /// </summary>
            public bool IsEmpty
            {
                get
                {
                    return zuordnungen.Count == 0 && maschZeiterfassungen.Count == 0;
                }
            }

            /// <summary>
            /// Overlap test with exclusive ends: 8–10 and 10–12 do not collide, but 8–10 and 9–11
            /// do.
            /// </summary>
            public bool KollidiertMit(BalkenObjektContainer boc)
            {
                return (boc.endeZeitUTC > startZeitUTC && boc.startZeitUTC <= startZeitUTC) || (startZeitUTC <= boc.startZeitUTC && endeZeitUTC > boc.startZeitUTC);
            }
        }
    }
}
