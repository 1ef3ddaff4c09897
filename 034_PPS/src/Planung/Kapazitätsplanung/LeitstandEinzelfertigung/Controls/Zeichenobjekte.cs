/*
 * Row objects for the scheduling board's drawing panel: AblageObjekt shows one storage area's
 * assignments as bars stacked in as many rows as their overlaps need, and ÜberschriftenObjekt
 * draws a plain heading bar. AblageObjekt keeps its assignments in a nested collection keyed by ID
 * that also holds a list in start-time order. Inserts and updates reset an item to level 0, repair
 * that order and then rerun the row packing in ZeilenzahlFestlegen. That packing sets each item's
 * DrawLevel and, when the row count changes, the height through GetHeight. Pixel coordinates are
 * stored on each assignment, so LocationY, level and wide/narrow changes shift them in place, and
 * Draw and the hit test only read them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Controls
{
    #region Ablagenobjekte

    class AblageObjekt : ZeichenObjekt, IDisposable
    {
        #region Initialisierung
        /// <summary>
        /// Top edge in panel content coordinates; the LocationY setter keeps every assignment's
        /// vertical coordinates relative to it.
        /// </summary>
        private int locationY;
        /// <summary>
        /// Cache flag for the height; ZeilenzahlFestlegen clears it when the row count changes so
        /// that GetHeight recomputes.
        /// </summary>
        private bool höheErmittelt;
        private string bezeichnung;
        private Font font;
        private SolidBrush textBrush;
        private StringFormat stringFormat;
        private Anzeigemodus.Art anzeigemodus;
        /// <summary>
        /// Makes the first Draw compute horizontal coordinates even if the display mode has not
        /// changed since construction.
        /// </summary>
        private bool firstDraw = true;
        private List<LEFagMeldung> meldungen = new List<LEFagMeldung>();
        LEFablage lefAblage;
        AblageLEFzuordnungCollection lefZuordnungen;

        public AblageObjekt(LEFablage lefAblage, List<LEFzuordnung> lefzList, Color bgColor, ZeichenPanel panel, bool kommentar)
        {
            locationY = 0;
            höheErmittelt = false;
            this.height = 0;
            bezeichnung = lefAblage.Bezeichnung;
            this.font = new System.Drawing.Font("Arial", 8F);
            this.textBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            this.stringFormat = new System.Drawing.StringFormat();
            this.stringFormat.FormatFlags = StringFormatFlags.NoWrap;
            this.stringFormat.Alignment = StringAlignment.Center;
            this.stringFormat.LineAlignment = StringAlignment.Center;
            this.BGBrush = new SolidBrush(bgColor);
            // The overview entry shows the area's comment only when kommentar is true, otherwise
            // an empty string.
            this.übersichtObjekt = new ÜbersichtObjekt(bezeichnung, kommentar ? lefAblage.Kommentar : "", new Font("Arial", 10f), new Font("Arial", 8f), textBrush, this);
            this.panel = panel;
            anzeigemodus = panel.AnzeigeModus;
            this.lefAblage = lefAblage;
            // panel and lefAblage must already be set here, because SetInitialDrawLevel converts
            // times through panel.UTC2Offset and writes lefAblage.ID into each item.
            foreach (var lefz in lefzList)
                this.SetInitialDrawLevel(lefz);
            // The collection takes lefzList in its given order as the start-time list; duplicate
            // IDs after the first are dropped.
            lefZuordnungen = new AblageLEFzuordnungCollection(lefzList);
            // Initial row packing; null means no item is forced through SetDrawLevel.
            ZeilenzahlFestlegen(null);
        }
        #endregion

        #region public und glocale Properties
        public override bool IstBreit { get { return istBreit; } }
        public override int LocationY
        {
            get { return locationY; }
            set
            {
                // Shifts every bar by the same amount so bars stay relative to the top; moving
                // from 100 to 148 adds 48 to each top and bottom.
                int delta = value - locationY;
                locationY = value;
                foreach (var lefz in lefZuordnungen.Values)
                {
                    lefz.DrawCoordTop = lefz.DrawCoordTop + delta;
                    lefz.DrawCoordBottom = lefz.DrawCoordBottom + delta;
                }
            }
        }

        public override List<LEFzuordnung> Zuordnungen
        {
            get
            {
                // Returns a new list in ascending ID order, so callers can change it without
                // touching the collection.
                List<LEFzuordnung> lefzList = new List<LEFzuordnung>();
                lefzList.AddRange(lefZuordnungen.Values);
                return lefzList;
            }
        }

		/// <summary>
		/// Finds other assignments in this area linked to lefz. With a positive TechPosIndex these
		/// are the ones sharing its FapAgID, with a negative one those sharing both
		/// WaWiAngebotPositionID and PositionAGinFA, and with zero there are none. lefz itself is
		/// excluded by ID.
		/// </summary>
		public override List<LEFzuordnung> GetVerwandteZuordnungen(LEFzuordnung lefz)
		{
			List<LEFzuordnung> rlefz = new List<LEFzuordnung>();
			long techPosIndex = lefz.TechPosIndex;
			int fapAgId = lefz.FapAgID;
			int angPosId = lefz.WaWiAngebotPositionID;
			string positionAGinFA = lefz.PositionAGinFA;
            if (techPosIndex > 0)
            {
                foreach (var x in lefZuordnungen.Values)
                    if (x.FapAgID == fapAgId && lefz.ID != x.ID)
                        rlefz.Add(x);
            }
            else if (techPosIndex < 0)
            {
                foreach (var x in lefZuordnungen.Values)
                    if (x.WaWiAngebotPositionID == angPosId && x.PositionAGinFA == positionAGinFA && lefz.ID != x.ID)
                        rlefz.Add(x);
            }
			return rlefz;
		}

		/// <summary>
		/// Always a new empty list.
		/// </summary>
		public override List<LEFagMeldung> Meldungen { get { return new List<LEFagMeldung>(); } }
        public LEFablage LEFablage { get { return lefAblage; } }
		public LEFablageTyp LEFablageTyp { get { return lefAblage.LEFablageTyp; } }

		#endregion

		#region public und lokale Methoden
		public override int GetHeight(bool istBreit)
        {
            // Recomputes only when the cache is invalid or the wide/narrow mode changes.
            if (!höheErmittelt || istBreit != this.istBreit)
            {
                // On a mode change each top moves 16 px per level, since the row pitch goes from
                // 32 to 48, and each bottom 16 px more, since the bar grows from 16 to 32 px; a
                // narrow level-2 bar from L+73 to L+89 becomes L+105 to L+137 wide.
                if (this.istBreit != istBreit)
                {
                    if (istBreit)
                    {
                        foreach (LEFzuordnung lefz in lefZuordnungen.Values)
                        {
                            lefz.DrawCoordTop += lefz.DrawLevel * 16;
                            lefz.DrawCoordBottom += (16 + lefz.DrawLevel * 16);
                        }
                    }
                    else
                    {
                        foreach (LEFzuordnung lefz in lefZuordnungen.Values)
                        {
                            lefz.DrawCoordTop -= lefz.DrawLevel * 16;
                            lefz.DrawCoordBottom -= (16 + lefz.DrawLevel * 16);
                        }
                    }
                }
                this.istBreit = istBreit;
                // Height is rows times the row pitch: 48 px wide, 32 px narrow.
                if (istBreit)
                    height = zeilen * 48;
                else
                    height = zeilen * 32;
                höheErmittelt = true;
            }
            return height;
        }

        public override void Draw(System.Drawing.Graphics gDraw, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX)
        {
            // Horizontal coordinates are rebuilt from the UTC times when the display mode has
            // changed or on the first draw; otherwise the stored ones are reused.
            if (anzeigemodus != panel.AnzeigeModus || firstDraw)
            {
                firstDraw = false;
                anzeigemodus = panel.AnzeigeModus;
                foreach (LEFzuordnung lefz in lefZuordnungen.Values)
                {
                    lefz.DrawCoordLeft = panel.UTC2Offset(lefz.StartZeitUTC);
                    lefz.DrawCoordRight = panel.UTC2Offset(lefz.EndeZeitUTC);
                }
            }
            int left = 0;
            int top = locationY - offsetY;
            // Nothing is drawn until a height has been computed, or when the object lies wholly
            // above or below the visible pane.
            if (!höheErmittelt || height == 0 || top > heightDrawPane || top + height < 0)
                return;
            gDraw.DrawLine(ZeichenObjekt.penBlack, left, top + height - 1, left + widthDrawPane, top + height - 1);
            // Only bars overlapping the visible span offsetX to offsetX + widthDrawPane are drawn;
            // their stored coordinates are absolute, so the offsets are passed on.
            foreach (LEFzuordnung lefz in lefZuordnungen.Values)
                if (lefz.DrawCoordRight >= offsetX && lefz.DrawCoordLeft <= offsetX + widthDrawPane)
                    lefz.Draw(gDraw, offsetX, offsetY, false);
        }

        /// <summary>
        /// x and y are in content coordinates. The first loop rejects points in the gaps between
        /// row bands, so only a point on a bar band triggers the search; the first bar in ID order
        /// that contains the point is returned, else null.
        /// </summary>
        public override LEFzuordnung GetLEFzuordnung(int x, int y)
        {
            bool outsideYRange = true;
            for (int i = 1; i <= zeilen; i++)
            {
                if (y >= LEFzuordnungCoordTop(i) && y <= LEFzuordnungCoordBottom(i))
                {
                    outsideYRange = false;
                    break;
                }
            }
            if (!outsideYRange)
            {
                foreach (LEFzuordnung lefz in lefZuordnungen.Values)
                    if (x >= lefz.DrawCoordLeft && x <= lefz.DrawCoordRight && y >= lefz.DrawCoordTop && y <= lefz.DrawCoordBottom)
                        return lefz;
            }
            return null;
        }

        /// <summary>
        /// Top of the bar band for a 1-based row, matching a level-0 bar at row 1: narrow row 1
        /// gives L+9, row 2 gives L+41.
        /// </summary>
        public int LEFzuordnungCoordTop(int zeile)
        {
            if (istBreit)
                return locationY + (48 * zeile - 39);
            return locationY + (32 * zeile - 23);
        }

        /// <summary>
        /// Bottom of the band: narrow row 1 gives L+25, 16 px below its top; wide row 1 gives L+41,
        /// 32 px below.
        /// </summary>
        public int LEFzuordnungCoordBottom(int zeile)
        {
            if (istBreit)
                return locationY + (48 * zeile - 7);
            return locationY + (32 * zeile - 7);
        }

        #region Botoperationen

        #region Operation Zuziehen

        /// <summary>
        /// x and y are relative to the visible pane. Returns null when y is outside this object or
        /// the item has no list, and an empty list when it has no entries or no source. The items
        /// are placed back to back from the time under the cursor, forward or, when vorwärts is
        /// false, backward.
        /// </summary>
        public override List<LEFzuordnung> ItemDrop(LeitstandEFdragDropItem item, int x, int y, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX,
            bool vorwärts, out bool exception)
        {
            exception = false;
            List<LEFzuordnung> lefzList = new List<LEFzuordnung>();
            if (y < locationY - offsetY || y > locationY - offsetY + this.height || item.LEFzuordnungen == null)
                return null;
            if (item.LEFzuordnungen.Count == 0)
                return lefzList;

            if (item.Source != null && item.LEFzuordnungen != null)
            {
                List<LEFzuordnung> lefzs = LEFzuordnung.QuickSortNachZugehörigkeit(item.LEFzuordnungen, LEFzugehörigkeit.IGNORIEREN, vorwärts, false);
                // The reference time starts at the drop point converted to UTC.
                DateTime dtRef = panel.Offset2UTC(offsetX + x);
                foreach (var lefz in lefzs)
                {
                    // If a dragged bar from a drawing object lies under the cursor, the reference
                    // becomes the time at that bar's own left edge (forward) or right edge
                    // (backward) instead of the cursor time; the check uses the bar's coordinates
                    // from its old object.
                    if (item.Source is ZeichenObjekt && lefz.DrawCoordLeft <= offsetX + x && lefz.DrawCoordRight >= offsetX + x)
                        dtRef = vorwärts ? panel.Offset2UTC(lefz.DrawCoordLeft) : panel.Offset2UTC(lefz.DrawCoordRight);
                    // Removal from the old owner happens before attaching, and is skipped when
                    // dropping within this same area.
                    if (item.Source != this)
                        item.Source.Remove(item, lefz);
                    lefz.SetZeichenObjekt(this);
                    if (vorwärts)
                        lefz.SetStartZeitUTC(dtRef, LEFzeitberechnung.ÄNDERE_ENDEZEIT); // Nicht SetEndeZeitUTC, weil dieser die Dauer verändern würde
                    else
                        lefz.SetEndeZeitUTC(dtRef, LEFzeitberechnung.ÄNDERE_STARTZEIT); // Nicht SetStartZeitUTC, weil dieser die Dauer verändern würde
                    // Inserting and repacking happen before Save, so a bar whose Save throws stays
                    // in this area but is left out of the result, exception is set and the
                    // reference time is not advanced.
                    AktualisiereLefZuordnungIntern(lefz);
                    try
                    {
                        lefz.Save();
                        lefzList.Add(lefz);
                        // Neighbours changed by this move are applied here and the list is emptied
                        // so they are not applied again.
                        if (lefz.NachbarObjekte.Count > 0)
                        {
                            AktualisiereNachbarObjekte(lefz.NachbarObjekte);
                            lefz.NachbarObjekte.Clear();
                        }
                        // Chains the next bar to this one's end (forward) or start (backward).
                        dtRef = vorwärts ? lefz.EndeZeitUTC : lefz.StartZeitUTC;
                    }
                    catch { exception = true; }
                }
            }
            return lefzList;
        }

        #endregion

        public override void InsertZuordnung(LEFzuordnung lefz)
        {
            AktualisiereLefZuordnungIntern(lefz);
        }

        /// <summary>
        /// Order matters: reset to level 0 and this area, add if new, repair the start-time order,
        /// then repack rows, since packing walks that order and SetDrawLevel shifts relative to the
        /// current level.
        /// </summary>
        private void AktualisiereLefZuordnungIntern(LEFzuordnung lefz)
        {
            SetInitialDrawLevel(lefz);
            InsertLefZuordnung(lefz);
            lefZuordnungen.AktualisiereStartZeitSortierung();
            ZeilenzahlFestlegen(lefz);
        }

        public override void AktualisiereLefZuordnung(LEFzuordnung lefz)
        {
            // Assignments not held by this area are ignored.
            if (!lefZuordnungen.ContainsKey(lefz.ID))
                return;
            AktualisiereLefZuordnungIntern(lefz);
        }

        public override void AktualisiereNachbarObjekte(List<LEFzuordnung> nachbarObjekte)
        {
            // lefz holds the result of the last lookup, so the repack gets null when the last
            // neighbour is not in this area.
            LEFzuordnung lefz = null;
            foreach (LEFzuordnung nachbar in nachbarObjekte)
            {
                if (lefZuordnungen.TryGetValue(nachbar.ID, out lefz))
                {
                    // Each neighbour held here takes the neighbour's start time, with the end
                    // recomputed per ÄNDERE_ENDEZEIT, and gets new horizontal coordinates.
                    lefz.SetStartZeitUTC(nachbar.StartZeitUTC, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
                    lefz.DrawCoordLeft = panel.UTC2Offset(lefz.StartZeitUTC);
                    lefz.DrawCoordRight = panel.UTC2Offset(lefz.EndeZeitUTC);
                }
            }
            // Re-sorting and repacking run whenever the list is non-empty, even if no neighbour
            // matched.
            if (nachbarObjekte.Count > 0)
            {
                lefZuordnungen.AktualisiereStartZeitSortierung();
                ZeilenzahlFestlegen(lefz);
            }
        }

        internal void SetInitialDrawLevel(LEFzuordnung lefz)
        {
            lefz.DrawCoordLeft = panel.UTC2Offset(lefz.StartZeitUTC);
            // Level 0 begins 9 pixels below the area top. The height is 16 pixels narrow or 32
            // pixels wide.
            lefz.DrawCoordTop = 8 + locationY + 1;
            lefz.DrawCoordRight = panel.UTC2Offset(lefz.EndeZeitUTC);
            // 16 shifted left by one gives 32 px for wide mode, 16 px otherwise.
            lefz.DrawCoordBottom = ((16 << (istBreit ? 1 : 0)) + lefz.DrawCoordTop);
            // Also detaches the bar from any machine and assigns it to this area.
            lefz.LefMaschineID = 0;
            lefz.LefAblageID = this.lefAblage.ID;
            lefz.DrawLevel = 0;
        }
        /// <summary>
        /// With lefz null every entry of the drag item is removed from this area, otherwise just
        /// the one with lefz's ID; IDs not held here are skipped. Rows are then repacked, which may
        /// lower the height.
        /// </summary>
        public override void Remove(LeitstandEFdragDropItem item, LEFzuordnung lefz)
        {
            if (item == null || item.LEFzuordnungen == null)
                return;
            LEFzuordnung lz;
            for (int i = item.LEFzuordnungen.Count - 1; i >= 0; i--)
            {
                lz = item.LEFzuordnungen[i];
                if (lefz == null || lefz.ID == lz.ID)
                {
                    if (lefZuordnungen.ContainsKey(lz.ID))
                        lefZuordnungen.Remove(lz.ID);
                }
            }
            ZeilenzahlFestlegen(null);
        }
        #endregion

        private void InsertLefZuordnung(LEFzuordnung lefz)
        {
            // A duplicate ID is not added again, but the area ID is still written.
            if (!lefZuordnungen.ContainsKey(lefz.ID))
                lefZuordnungen.Add(lefz.ID, lefz);
            lefz.LefAblageID = this.lefAblage.ID;
        }

        /// <summary>
        /// Greedy row packing over bars in start order: each bar goes into the first row whose
        /// latest end is at or before its start, touching allowed, else into a new row. With A
        /// 8–10, B 9–11 and C 10–12, A takes row 0, B opens row 1 and C fits row 0 since 10 &lt;=
        /// 10, giving two rows.
        /// </summary>
        private void ZeilenzahlFestlegen(LEFzuordnung aktLefz)
        {
            LEFzuordnung[] lefZuordnungenArray = lefZuordnungen.GetStartZeitSortiertesArray();
            List<DateTime> endeZeitenUTCinZeilen = new List<DateTime>(); // pro Element die Endzeit der jeweiligen Zeile
            bool passendeZeileGefunden;
            foreach (LEFzuordnung lefz in lefZuordnungenArray)
            {
                passendeZeileGefunden = false;
                for (int iZeile = 0; iZeile < endeZeitenUTCinZeilen.Count; iZeile++)
                {
                    if (endeZeitenUTCinZeilen[iZeile] <= lefz.StartZeitUTC)
                    {
                        // SetDrawLevel runs only for a changed row or for aktLefz, and it moves
                        // coordinates by the level difference.
                        if (lefz.DrawLevel != iZeile || lefz == aktLefz)
                            SetDrawLevel(lefz, iZeile, istBreit);
                        if (endeZeitenUTCinZeilen[iZeile] < lefz.EndeZeitUTC)
                            endeZeitenUTCinZeilen[iZeile] = lefz.EndeZeitUTC;
                        passendeZeileGefunden = true;
                        break;
                    }
                }
                if (!passendeZeileGefunden)
                {
                    endeZeitenUTCinZeilen.Add(lefz.EndeZeitUTC);
                    if (lefz.DrawLevel != endeZeitenUTCinZeilen.Count - 1 || lefz == aktLefz)
                        SetDrawLevel(lefz, endeZeitenUTCinZeilen.Count - 1, istBreit);
                }
            }
            // An empty area still keeps one row. The height is recomputed only when the row count
            // changed, with the current wide/narrow mode, so no bar shift occurs.
            if (endeZeitenUTCinZeilen.Count != zeilen)
            {
                zeilen = Math.Max(1, endeZeitenUTCinZeilen.Count);
                höheErmittelt = false;
                this.GetHeight(istBreit);
            }
        }

        /// <summary>
        /// Moves a bar by the level difference times the row pitch; narrow, going from level 0 to 2
        /// adds 64 px to top and bottom.
        /// </summary>
        private void SetDrawLevel(LEFzuordnung lefz, int newDrawLevel, bool istBreit)
        {
            lefz.DrawCoordTop += (newDrawLevel - lefz.DrawLevel) * (istBreit ? 48 : 32);
            lefz.DrawCoordBottom += (newDrawLevel - lefz.DrawLevel) * (istBreit ? 48 : 32);
            lefz.DrawLevel = newDrawLevel;
        }

        public override void Dispose()
        {
            if (!disposed)
            {
                font.Dispose();
                textBrush.Dispose();
                stringFormat.Dispose();
            }
            base.Dispose();
        }

        /// <summary>
        /// SortedList by ID plus a parallel list in start-time order. Add, Clear and Remove hide
        /// the base methods instead of overriding them, so the parallel list stays in step only
        /// when they are called through this type.
        /// </summary>
        private class AblageLEFzuordnungCollection : SortedList<int, LEFzuordnung>
        {
            private List<LEFzuordnung> datumSortierteListe = new List<LEFzuordnung>();
            public AblageLEFzuordnungCollection(List<LEFzuordnung> initSortiert)
            {
                if (initSortiert == null || initSortiert.Count == 0)
                    return;
                foreach (var x in initSortiert)
                {
                    if (!base.ContainsKey(x.ID))
                    {
                        base.Add(x.ID, x);
                        datumSortierteListe.Add(x);
                    }
                }
            }
            /// <summary>
            /// Hinzufügen eines Elements
            /// KEY: LEFZuordnung.ID
            /// </summary>
            /// <param name="key"></param>
            /// <param name="value"></param>
            public new void Add(int key, LEFzuordnung value)
            {
                base.Add(key, value);
                int i = datumSortierteListe.Count;
                // Scans back past entries that start later, so equal starts keep arrival order;
                // starts 8, 10, 12 with 9 added stop at index 1.
                for (; i > 0 && datumSortierteListe[i - 1].StartZeitUTC > value.StartZeitUTC; i--) ;
                datumSortierteListe.Insert(i, value);
            }
            public new void Clear()
            {
                base.Clear();
                datumSortierteListe.Clear();
            }
            /// <summary>
            /// Löschen eines Elements nach LEFZuordnung.ID
            /// </summary>
            /// <param name="key"></param>
            /// <returns></returns>
            public new bool Remove(int key)
            {
                LEFzuordnung lefz;
                if (base.TryGetValue(key, out lefz))
                    datumSortierteListe.Remove(lefz);
                return base.Remove(key);
            }

            public new void RemoveAt(int index)
            {
                ;
            }

            public LEFzuordnung[] GetStartZeitSortiertesArray()
            {
                // A copy, so callers can iterate while the collection changes.
                LEFzuordnung[] result = new LEFzuordnung[datumSortierteListe.Count];
                for (int i = 0; i < datumSortierteListe.Count; i++)
                    result[i] = datumSortierteListe[i];
                return result;
            }

            /// <summary>
            /// Repairs the start-time order after start times changed. The first pass finds the
            /// first bar starting later than its successor and moves it before the first
            /// later-starting entry, or to the end if there is none. It moves only that one bar:
            /// starts 8, 13, 10, 12, 14 become 8, 10, 12, 13, 14.
            /// </summary>
            public void AktualisiereStartZeitSortierung()
            {
                int spaltenIndex = -1, maxIndex = datumSortierteListe.Count;
                for (int i = 0; i < datumSortierteListe.Count - 1; i++)
                {
                    if (datumSortierteListe[i].StartZeitUTC > datumSortierteListe[i + 1].StartZeitUTC)
                    {
                        spaltenIndex = i;
                        for (int j = spaltenIndex + 1; j < datumSortierteListe.Count; j++)
                        {
                            if (datumSortierteListe[spaltenIndex].StartZeitUTC < datumSortierteListe[j].StartZeitUTC)
                            {
                                maxIndex = j;
                                break;
                            }
                        }
                        LEFzuordnung lefz = datumSortierteListe[spaltenIndex];
                        datumSortierteListe.RemoveAt(spaltenIndex);
                        datumSortierteListe.Insert(maxIndex - 1, lefz);
                        break;
                    }
                }

                // The second pass walks from the end and, for each bar starting before its
                // predecessor, reinserts it further forward at an index found by scanning back for
                // an entry with a smaller start.
                spaltenIndex = 0; maxIndex = datumSortierteListe.Count;
                for (int i = datumSortierteListe.Count - 1; i > 0; i--)
                {
                    if (datumSortierteListe[i].StartZeitUTC < datumSortierteListe[i - 1].StartZeitUTC)
                    {
                        maxIndex = i;
                        for (int j = maxIndex - 1; j >= 0; j--)
                        {
                            if (datumSortierteListe[maxIndex].StartZeitUTC > datumSortierteListe[j].StartZeitUTC)
                            {
                                spaltenIndex = j;
                                break;
                            }
                        }
                        LEFzuordnung lefz = datumSortierteListe[maxIndex];
                        datumSortierteListe.RemoveAt(maxIndex);
                        datumSortierteListe.Insert(spaltenIndex, lefz);
                    }
                }
            }
        }
        #endregion
    }



    #endregion

    #region Überschriftenobjekt

    /// <summary>
    /// Heading bar between groups of rows: 32 px high when visible, 0 when hidden. It holds no
    /// assignments, so its lists are always empty and Remove does nothing.
    /// </summary>
    class ÜberschriftenObjekt : ZeichenObjekt
    {
        #region Initialisierung
        /// <summary>
        /// Static, shared by all headings and never disposed here.
        /// </summary>
        private static Font fontRot = new Font("Arial", 10, System.Drawing.FontStyle.Bold);
        private static SolidBrush brushRed = new SolidBrush(Color.Red);
        private int locationY;
        public LEFzuordnungTyp ObjektTyp;
        private bool visible = true;

        public ÜberschriftenObjekt(string bezeichnung, Color bgColor, LEFzuordnungTyp objektTyp)
        {
            locationY = 0;
            this.height = 0;
            this.BGBrush = new SolidBrush(bgColor);
            ObjektTyp = objektTyp;
            übersichtObjekt = new ÜbersichtObjekt(bezeichnung, "", fontRot, fontRot, brushRed, this);
        }
        #endregion

        #region public und lokale Properties

        /// <summary>
        /// Changing visibility recomputes the height at once.
        /// </summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (value != visible)
                {
                    visible = value;
                    this.GetHeight(istBreit);
                }
            }
        }

        public override List<LEFzuordnung> Zuordnungen { get { return new List<LEFzuordnung>(); } }
        public override List<LEFagMeldung> Meldungen { get { return new List<LEFagMeldung>(); } }
        public override int LocationY
        {
            get { return locationY; }
            set { locationY = value; }
        }
        public override bool IstBreit { get { return istBreit; } }
        #endregion

        #region public und lokale Methoden
        /// <summary>
        /// The mode is stored for later calls but does not affect the height.
        /// </summary>
        public override int GetHeight(bool istBreit)
        {
            this.istBreit = istBreit;
            if (!visible)
                return (height = 0);
            return (height = 32);
        }

        public override void Remove(LeitstandEFdragDropItem item, LEFzuordnung lefz)
        {
        }

        public override void Draw(System.Drawing.Graphics gDraw, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX)
        {
            int left = 0;
            int top = locationY - offsetY;
            // Skipped when wholly outside the visible pane; otherwise fills the background and
            // draws the bottom separator.
            if (top > heightDrawPane || top + height < 0)
                return;
            System.Drawing.Rectangle rect = new Rectangle(left, top, widthDrawPane, height);
            gDraw.FillRectangle(BGBrush, rect);
            gDraw.DrawLine(ZeichenObjekt.penBlack, left, top + height - 1, left + widthDrawPane, top + height - 1);
        }
        #endregion
    }
    #endregion
}
