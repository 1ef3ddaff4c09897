/*
 * Represents one storage band in the scheduling chart and manages the work steps stored on it. It
 * assigns each step a row so that steps overlapping in time sit on separate rows, derives the band
 * height from the row count, draws the visible steps, finds the step under the mouse and takes
 * over steps dropped onto the band. Every step carries absolute pixel coordinates
 * (DrawCoordTop/Bottom/Left/Right) that are kept current by offsets: the LocationY setter,
 * GetHeight and SetDrawLevel each shift them by a difference. These shifts therefore only stay
 * correct if each step first passes through SetInitialDrawLevel (row 0 at the current band
 * position) and then ZeilenzahlFestlegen. A nested collection keeps the steps both by ID and in
 * start-time order, and that order drives the row assignment.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;

using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// Zeichen-Objekt welches repräsentativ für EINE Ablage steht
    /// </summary>
    internal class AblageObjekt : ZeichenObjekt
    {
        /// <summary>
        /// Cache flag for height: GetHeight recomputes only while this is false or the wide mode
        /// changes; ZeilenzahlFestlegen clears it whenever the row count changes.
        /// </summary>
        private bool höheErmittelt = false;

        private int locationY = 0;

        private string bezeichnung;

        private Font font;

        private SolidBrush textBrush;

        private StringFormat stringFormat;

        /// <summary>
        /// Display mode that the current left/right pixel coordinates of the steps were computed
        /// for; Draw compares it with the panel's mode to detect a change of time scale.
        /// </summary>
        private Anzeigemodus.Art anzeigemodus;

        private LEFablage lefAblage;

        private AblageLEFzuordnungCollection lefZuordnungen;

        /// <summary>
        /// Forces Draw to compute the x coordinates once even if the display mode has not changed.
        /// </summary>
        private bool firstDraw = true;

        private List<LEFagMeldung> meldungen = new List<LEFagMeldung>();

        /// <summary>
        /// Konstruktor zeichnet eine horizontale Balken fuer jede Ablage
        /// </summary>
        /// <param name="lefAblage">Ablage</param>
        /// <param name="lefzList">Liste von LFeld-Zuordnungen</param>
        /// <param name="bgColor">Ablagen bekommen fuer eine bessere Zuordnung unterschiedliche Hintergrundfarben</param>
        public AblageObjekt(LEFablage lefAblage, List<LEFzuordnung> lefzList, Color bgColor, ZeichenPanel panel, bool kommentar)
        {
            this.locationY = 0;
            this.höheErmittelt = false;
            this.height = 0;

            this.bezeichnung = lefAblage.Bezeichnung;
            this.font = new Font("Arial", 8);
            this.textBrush = new SolidBrush(Color.Black);
            this.stringFormat = new StringFormat();
            this.stringFormat.FormatFlags = StringFormatFlags.NoWrap;
            this.stringFormat.Alignment = StringAlignment.Center;
            this.stringFormat.LineAlignment = StringAlignment.Center;

            this.BGBrush = new SolidBrush(bgColor);

            // ZuordnungObjekte erzeugen
            this.übersichtObjekt = new ÜbersichtObjekt(bezeichnung,
                                                       kommentar ? lefAblage.Kommentar : "",
                                                       new Font("Arial", 10), new Font("Arial", 8), this.textBrush,
                                                       this);
            this.panel = panel;
            this.anzeigemodus = panel.AnzeigeModus;
            this.lefAblage = lefAblage;
            // Places each step on row 0 at the band's current position; this must happen before
            // ZeilenzahlFestlegen, which only shifts steps relative to their current DrawLevel.
            foreach (LEFzuordnung lefz in lefzList)
                this.SetInitialDrawLevel(lefz);
            this.lefZuordnungen = new AblageLEFzuordnungCollection(lefzList);
            // Assigns rows to all steps and sets the row count and height; with no steps the band
            // still gets one row.
            this.ZeilenzahlFestlegen(null);
        }

        public override bool IstBreit { get { return istBreit; } }

        public override int LocationY
        {
            get { return locationY; }
            // Moves every step by the same distance as the band so the absolute coordinates stay
            // aligned, e.g. moving the band from 100 to 140 adds 40 to each step's top and bottom.
            set { int verschiebung = value - this.locationY; this.locationY = value; foreach (LEFzuordnung lefz in this.lefZuordnungen.Values) { lefz.DrawCoordTop += verschiebung; lefz.DrawCoordBottom += verschiebung; } }
        }

        /// <summary>
        /// Returns a fresh copy in ID order (the key order of the sorted list), so callers can
        /// change it without touching this band's collection.
        /// </summary>
        public override List<LEFzuordnung> Zuordnungen { get { List<LEFzuordnung> lefzList = new List<LEFzuordnung>(); lefzList.AddRange(this.lefZuordnungen.Values); return lefzList; } }

        public override List<LEFzuordnung> GetVerwandteZuordnungen(LEFzuordnung lefz)
        {
            List<LEFzuordnung> lefzResult = new List<LEFzuordnung>();
            // Related steps are looked up only among the steps of this band, and the step itself
            // is excluded by ID.
            long iTechPosIndex = lefz.TechPosIndex;
            int FA_AG_ID = lefz.FapAgID;
            int WaWiAngebotPosID = lefz.WaWiAngebotPositionID;
            string posAGinFA = lefz.PositionAGinFA;
            // A positive index groups by the same production work step ID, a negative one by the
            // same offer position plus the same work step position; an index of 0 yields an empty
            // list.
            if (iTechPosIndex > 0)
            {
                foreach (LEFzuordnung lst in this.lefZuordnungen.Values)
                {
                    if (lst.FapAgID == FA_AG_ID && lefz.ID != lst.ID) lefzResult.Add(lst);
                }
            }
            else if (iTechPosIndex < 0)
            {
                foreach (LEFzuordnung lst in this.lefZuordnungen.Values)
                {
                    if (lst.WaWiAngebotPositionID == WaWiAngebotPosID && lst.PositionAGinFA == posAGinFA && lefz.ID != lst.ID) lefzResult.Add(lst);
                }
            }
            return lefzResult;
        }

        /// <summary>
        /// Returns a new empty list on every call.
        /// </summary>
        public override List<LEFagMeldung> Meldungen { get { return new List<LEFagMeldung>(); } }

        public LEFablage LEFablage
        {
            get { return this.lefAblage; }
        }

        /// <summary>
        /// Gibt den Typen der Ablage wieder.
        /// </summary>
        public LEFablageTyp LEFablageTyp
        {
            get { return this.lefAblage.LEFablageTyp; }
        }
        
        /// <summary>
        /// Gibt die Höhe des Objektes zurück
        /// </summary>
        public override int GetHeight(bool istBreit)
        {
            // Recomputes only when the height is not yet known or the caller asks for the other
            // width mode; otherwise the cached height is returned.
            if (!this.höheErmittelt || istBreit != this.istBreit)
            {
                if (this.istBreit != istBreit)
                {
                    // Switching to wide grows the row pitch from 32 to 48 and the bar height from
                    // 16 to 32, so each step moves down 16 px per row above it and its bottom
                    // gains another 16; e.g. row 1 goes from top 41/bottom 57 to top 57/bottom 89
                    // relative to the band.
                    if (istBreit)
                    {
                        foreach (LEFzuordnung lefz in this.lefZuordnungen.Values) { lefz.DrawCoordTop += (lefz.DrawLevel * 16); lefz.DrawCoordBottom += (16 + lefz.DrawLevel * 16); }
                    }
                    else
                    {
                        foreach (LEFzuordnung lefz in this.lefZuordnungen.Values) { lefz.DrawCoordTop -= (lefz.DrawLevel * 16); lefz.DrawCoordBottom -= (16 + lefz.DrawLevel * 16); }
                    }
                }
                this.istBreit = istBreit;

                // Each row is 48 px in wide mode and 32 px otherwise, so 3 rows give 144 or 96 px.
                if (this.istBreit)
                    this.height = this.zeilen * 48;               // Breite (2 Ebenen mit 24px)
                else
                    this.height = this.zeilen * 32;               // Normal (2 Ebenen mit 16px) 

                this.höheErmittelt = true;
            }
            return this.height;
        }

        public override void Draw(Graphics gDraw, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX)
        {
            // The x coordinates depend on the panel's time scale, so they are recomputed from the
            // start and end times only when the display mode changes or on the first draw.
            if (this.anzeigemodus != this.panel.AnzeigeModus || this.firstDraw)
            {
                this.firstDraw = false;
                this.anzeigemodus = this.panel.AnzeigeModus;
                // Draw-Koordinaten jeder einzelnen Zuordnung für die neue Anzeige berechnen
                foreach (LEFzuordnung lefz in this.lefZuordnungen.Values)
                {
                    lefz.DrawCoordLeft = this.panel.UTC2Offset(lefz.StartZeitUTC);
                    lefz.DrawCoordRight = this.panel.UTC2Offset(lefz.EndeZeitUTC);
                }
            }

            int left = 0;
            int top = this.locationY - offsetY;
            // Skips drawing when the height is still unknown or zero, or when the band lies
            // completely above or below the visible pane.
            if (!this.höheErmittelt || this.height == 0 || top > heightDrawPane || top + this.height < 0) return;

            Rectangle rect = new Rectangle(left, top, widthDrawPane, this.height);
            gDraw.DrawLine(ZeichenObjekt.penBlack, left, top + this.height - 1, left + widthDrawPane, top + this.height - 1);
            // Only steps whose horizontal span overlaps the visible window from offsetX to offsetX
            // + widthDrawPane are drawn.
            foreach (LEFzuordnung lefz in this.lefZuordnungen.Values)
                if (lefz.DrawCoordRight >= offsetX && lefz.DrawCoordLeft <= offsetX + widthDrawPane)
                    lefz.Draw(gDraw, offsetX, offsetY, false);
        }

        /// <summary>
        /// Tooltip-fähigkeit im LE
        /// </summary>
        public override LEFzuordnung GetLEFzuordnung(int x, int y)
        {
            bool hori = true;
            // First checks whether y falls inside the bar area of some row; the gaps between rows
            // (the 9 px above and 7 px below each bar) return null without searching the steps.
            for (int zeile = 1; zeile <= this.zeilen; zeile++)
            {
                if (y >= this.LEFzuordnungCoordTop(zeile) && y <= this.LEFzuordnungCoordBottom(zeile))
                {
                    hori = false;
                    break;
                }
            }
            if (hori == false)
            {
                // The first step whose rectangle contains the point wins; x and y are compared
                // with the absolute coordinates unchanged.
                foreach (LEFzuordnung lefz in this.lefZuordnungen.Values)
                    if (x >= lefz.DrawCoordLeft && x <= lefz.DrawCoordRight && y >= lefz.DrawCoordTop && y <= lefz.DrawCoordBottom)
                        return lefz;
            }
            return null;
        }

        /// <summary>
        /// Top of the bar area in row zeile (counted from 1): 9 px below the row's upper edge, e.g.
        /// row 2 in normal mode gives locationY + 41, matching SetInitialDrawLevel plus one 32 px
        /// shift.
        /// </summary>
        public int LEFzuordnungCoordTop(int zeile)
        {
            if (istBreit)
                return this.locationY + ((48 * zeile) - 39);
            else
                return this.locationY + ((32 * zeile) - 23);
        }

        /// <summary>
        /// Bottom of the bar area in row zeile: 7 px above the row's lower edge, e.g. row 1 gives
        /// locationY + 25 normally and locationY + 41 in wide mode.
        /// </summary>
        public int LEFzuordnungCoordBottom(int zeile)
        {
            if (istBreit)
                return this.locationY + ((48 * zeile) - 7);
            else
                return this.locationY + ((32 * zeile) - 7);
        }

        public override List<LEFzuordnung> ItemDrop(LeitstandEFdragDropItem item,
                                                          int x, int y,
                                                          int offsetX, int offsetY,
                                                          int widthDrawPane, int heightDrawPane, 
                                                          int maxOffsetX,
                                                          bool vorwärts,
                                                          out bool exception)
        {
            exception = false;

            List<LEFzuordnung> returnList = new List<LEFzuordnung>();
            // Null tells the caller that the drop is not meant for this band, either because y
            // lies outside the band in view coordinates or because the item has no list; an empty
            // list means the band accepted the drop but moved nothing.
            if (y < this.locationY - offsetY ||
                y > this.locationY - offsetY + this.height ||
                item.LEFzuordnungen == null) return null;

            if (item.LEFzuordnungen.Count == 0) return returnList;   // wird vom neu terminieren benutzt

            if (item.Source != null && item.LEFzuordnungen != null)
            {

                // Steps are processed in the order given by the sort, which depends on the
                // direction, because each step's time is chained from the previous one.
                List<LEFzuordnung> sortierteLEFzuordnungen = LEFzuordnung.QuickSortNachZugehörigkeit(item.LEFzuordnungen, LEFzugehörigkeit.IGNORIEREN, vorwärts, false);

                // Start value for the first step is the time under the drop position, converted
                // from view to content coordinates by adding offsetX.
                DateTime utc = this.panel.Offset2UTC(offsetX + x);
                foreach (LEFzuordnung lefz in sortierteLEFzuordnungen)
                {
                    // When the drop position lies inside a step's current span, the time snaps to
                    // that step's own start (forward) or end (backward), so dropping a step onto
                    // itself keeps its time.
                    if (item.Source is ZeichenObjekt &&
                        lefz.DrawCoordLeft <= offsetX + x && lefz.DrawCoordRight >= offsetX + x)
                    {
                        utc = vorwärts ? this.panel.Offset2UTC(lefz.DrawCoordLeft) : this.panel.Offset2UTC(lefz.DrawCoordRight);
                    }
                    // Steps coming from another band or machine are taken out of their source
                    // first; a drop on the same band keeps the entry and only re-inserts it.
                    if (item.Source != this)
                    {
                        item.Source.Remove(item, lefz);
                    }
                    lefz.SetZeichenObjekt(this);
                    // Forward planning fixes the start and lets the end follow; backward planning
                    // fixes the end and lets the start follow.
                    if (vorwärts)
                        lefz.SetStartZeitUTC(utc, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
                    else
                        lefz.SetEndeZeitUTC(utc, LEFzeitberechnung.ÄNDERE_STARTZEIT);

                    // Resets the step to row 0, adds it here and recomputes the rows before
                    // saving, so the band already shows the new position.
                    this.AktualisiereLefZuordnungIntern(lefz);

                    try
                    {
                        // On success the next step is chained to this one: forward it starts at
                        // this step's computed end, backward it ends at this step's start, e.g.
                        // two steps dropped forward at 08:00 run back to back.
                        lefz.Save();
                        returnList.Add(lefz);

                        // Neighbour steps collected on the step are passed to this band's update
                        // and then cleared, so they are not applied twice.
                        if (lefz.NachbarObjekte.Count > 0)
                        {
                            this.AktualisiereNachbarObjekte(lefz.NachbarObjekte);
                            lefz.NachbarObjekte.Clear();
                        }
                        // Die nachfolgende AG muss dann in der ersten Arbeitsschicht beginnen 
                        utc = vorwärts ? lefz.EndeZeitUTC : lefz.StartZeitUTC;
                    }
                    catch
                    {
                        // A failed save only sets the flag: the step stays on this band but is
                        // missing from the result list, and the time is not advanced, so the next
                        // step uses the same time.
                        exception = true;
                    }
                }
            }
            return returnList;
        }

        public override void InsertZuordnung(LEFzuordnung lefz)
        {
            this.AktualisiereLefZuordnungIntern(lefz);
        }

        /// <summary>
        /// Order matters: SetInitialDrawLevel resets the step to row 0 at the current band position
        /// so that the relative shifts in ZeilenzahlFestlegen start from consistent coordinates.
        /// </summary>
        private void AktualisiereLefZuordnungIntern(LEFzuordnung lefz)
        {
            // Diese Objekt muss neu gezeichnet werden.
            this.SetInitialDrawLevel(lefz);

            // Einfügen an entsprechender Position im Dictionary
            
             this.InsertLefZuordnung(lefz);

             // repariere die Startzeit-Sortierung
             this.lefZuordnungen.AktualisiereStartZeitSortierung();

             // ermittle anhand der START- und ENDE-Zeiten alle Zuordnungen,
             // sodass keine Überlagerung stattfindet.
             // Vertikale Sortierung wird Neu berechnet und neuer DrawLevel berechnet.

            this.ZeilenzahlFestlegen(lefz);
        }

        public override void AktualisiereLefZuordnung(LEFzuordnung lefz)
        {
            // Steps that are not on this band are ignored.
            if (!this.lefZuordnungen.ContainsKey(lefz.ID))
                return;

            this.AktualisiereLefZuordnungIntern(lefz);
        }

        public override void AktualisiereNachbarObjekte(List<LEFzuordnung> nachbarObjekte)
        {
            // den Anfang der Nachfolger ändern
            LEFzuordnung value = null;

            // Neighbours are matched by ID, and only this band's own instance receives the new
            // start time, with its end recomputed and its x coordinates refreshed.
            foreach (LEFzuordnung lefz in nachbarObjekte)
            {
                if (this.lefZuordnungen.TryGetValue(lefz.ID, out value))
                {
                    value.SetStartZeitUTC(lefz.StartZeitUTC, LEFzeitberechnung.ÄNDERE_ENDEZEIT);

                    value.DrawCoordLeft = this.panel.UTC2Offset(value.StartZeitUTC);
                    value.DrawCoordRight = this.panel.UTC2Offset(value.EndeZeitUTC);
                }
            }

            // The last TryGetValue result is passed on, so it is the instance from the final
            // lookup, or null if that lookup found nothing.
            if (nachbarObjekte.Count > 0)
            {
                // repariere die Startzeit-Sortierung
                this.lefZuordnungen.AktualisiereStartZeitSortierung();

                // ermittle anhand der START- und ENDE-Zeiten alle Zuordnungen,
                // sodass keine Überlagerung stattfindet.
                // Vertikale Sortierung wird Neu berechnet und neuer DrawLevel berechnet.
                this.ZeilenzahlFestlegen(value);
            }
        }

        /// <summary>
        /// Sets the step to row 0 of this band: left and right come from its times, top is 9 px
        /// below the band top and DrawLevel becomes 0, no matter which row it had before.
        /// </summary>
        internal void SetInitialDrawLevel(LEFzuordnung lefz)
        {
            lefz.DrawCoordLeft = panel.UTC2Offset(lefz.StartZeitUTC);         // x-Koordinate f. Linken Rand
            // Every step starts at the top row, 9 pixels below the band top; ZeilenzahlFestlegen
            // then shifts it to its row.
            lefz.DrawCoordTop = 8 + locationY + 1;                            // y-Koordinate von oben
            lefz.DrawCoordRight = panel.UTC2Offset(lefz.EndeZeitUTC);         // x-Koordinate f. Rechten Rand
            // Bar height is 16 px normally and 32 px in wide mode (16 shifted left by one).
            lefz.DrawCoordBottom = (16 << (istBreit ? 1 : 0)) + lefz.DrawCoordTop;
            // A step placed here belongs to this storage and no longer to a machine, so the
            // machine ID is cleared and the storage ID set.
            lefz.LefMaschineID = 0;
            lefz.LefAblageID = lefAblage.ID;
            lefz.DrawLevel = 0;
        }

        public override void Remove(LeitstandEFdragDropItem item, LEFzuordnung lefz)
        {
            if (item == null || item.LEFzuordnungen == null)
                return;

            LEFzuordnung lefzFromItem;
            // With lefz null every step of the item is removed from this band; otherwise only the
            // entry with lefz's ID.
            for (int i = item.LEFzuordnungen.Count - 1; i >= 0; i--)
            {
                lefzFromItem = item.LEFzuordnungen[i];
                // IDs that are not on this band are skipped; afterwards the rows are recomputed so
                // the remaining steps close up.
                if (lefz == null || lefz.ID == lefzFromItem.ID)
                {
                    if (this.lefZuordnungen.ContainsKey(lefzFromItem.ID))
                        this.lefZuordnungen.Remove(lefzFromItem.ID);
                }
            }

            // Draw-Level neu bestimmen
            this.ZeilenzahlFestlegen(null);
        }

        /// <summary>
        /// Fügt in die Listen ein
        /// </summary>
        private void InsertLefZuordnung(LEFzuordnung lefz)
        {
            // A duplicate ID is not added again, but the storage ID is set in either case.
            if (!this.lefZuordnungen.ContainsKey(lefz.ID))
                this.lefZuordnungen.Add(lefz.ID, lefz);
            lefz.LefAblageID = this.lefAblage.ID;
        }

        /// <summary>
        /// Prüfung der Zuordnungen für Anzeige auf 2 Zeilen oder breites Durcheinander
        /// </summary>
        private void ZeilenzahlFestlegen(LEFzuordnung aktLefz)
        {
            // Works on a copy in start-time order; the greedy row assignment below depends on that
            // order.
            LEFzuordnung[] lst = this.lefZuordnungen.GetStartZeitSortiertesArray();
            List<DateTime> listOfEndzeiten = new List<DateTime>();
            bool added;
            int j;
            foreach (LEFzuordnung lefz in lst) 
            {
                added = false;
                // Each list entry holds the latest end time drawn on that row; the step goes into
                // the first row whose end is no later than its start, so touching steps may share
                // a row. Example: A 8–10, B 9–11, C 10–12 put A in row 0, B in row 1 and C back in
                // row 0.
                for (j = 0; j < listOfEndzeiten.Count; j++)
                {
                    if (listOfEndzeiten[j] <= lefz.StartZeitUTC)
                    {
                        if (lefz.DrawLevel != j || lefz == aktLefz)
                            this.SetDrawLevel(lefz, j, istBreit);
                        // Keeps the row's end at the later of the two times.
                        if (listOfEndzeiten[j] < lefz.EndeZeitUTC)
                            listOfEndzeiten[j] = lefz.EndeZeitUTC;  // gezeichnete Zeitspanne erhöhen
                        added = true;
                        break;
                    }
                }
                // No row is free at the step's start, so a new row is opened and the step placed
                // on it.
                if (!added)
                {
                    listOfEndzeiten.Add(lefz.EndeZeitUTC);
                    if (lefz.DrawLevel != listOfEndzeiten.Count - 1 || lefz == aktLefz)
                        this.SetDrawLevel(lefz, listOfEndzeiten.Count - 1, istBreit);
                }
            }

            // Zeilenanzahl ändern, falls notwendig
            if (listOfEndzeiten.Count != this.zeilen)
            {
                // Changes the row count and recomputes the height only when the count differs;
                // with no steps the band keeps at least one row.
                this.zeilen = Math.Max(1, listOfEndzeiten.Count);
                this.höheErmittelt = false;
                this.GetHeight(this.istBreit);
            }
        }

        /// <summary>
        /// Legt die Zeile fest, indem der DrawLevel neu gestezt wird
        /// </summary>
        private void SetDrawLevel(LEFzuordnung lefz, int newDrawLevel, bool istBreit)
        {
            // Shifts by the level difference times the row pitch, e.g. from row 0 to row 2 moves
            // the step down 64 px normally or 96 px in wide mode.
            lefz.DrawCoordTop += (newDrawLevel - lefz.DrawLevel) * (istBreit ? 48 : 32);
            lefz.DrawCoordBottom += (newDrawLevel - lefz.DrawLevel) * (istBreit ? 48 : 32);
            lefz.DrawLevel = newDrawLevel;
        }

        public override void Dispose()
        {
            // Releases this object's own drawing resources only if disposal has not happened yet;
            // the base class handles the rest.
            if (!disposed)
            {
                this.font.Dispose();
                this.textBrush.Dispose();
                this.stringFormat.Dispose();
            }
            base.Dispose();
        }

        /// <summary>
        /// Klasse, welche LFeld-Zuordnungen verwaltet
        /// </summary>
        private class AblageLEFzuordnungCollection : SortedList<int, LEFzuordnung>
        {
            /// <summary>
            /// Second view on the same steps, kept in start-time order; every add, remove and clear
            /// below updates both lists together.
            /// </summary>
            private List<LEFzuordnung> datumSortierteListe = new List<LEFzuordnung>();

            /// <summary>
            /// Skips duplicate IDs so the first one wins, and keeps the input order for the
            /// start-time list without sorting it.
            /// </summary>
            public AblageLEFzuordnungCollection(List<LEFzuordnung> initSortiert)
            {
                if (initSortiert == null || initSortiert.Count == 0) return;
                foreach (LEFzuordnung lefz in initSortiert)
                {
                    if (!this.ContainsKey(lefz.ID))
                    {
                        base.Add(lefz.ID, lefz);
                        this.datumSortierteListe.Add(lefz);
                    }
                }
            }

            public new void Add(int key, LEFzuordnung value)
            {
                base.Add(key, value);
                // Scans from the end to find the insert position, so a step with the same start
                // time as existing ones goes after them.
                int i = this.datumSortierteListe.Count;
                while (i > 0 && this.datumSortierteListe[i - 1].StartZeitUTC > value.StartZeitUTC) i--;
                this.datumSortierteListe.Insert(i, value);
            }
            
            public new void Clear()
            {
                base.Clear();
                this.datumSortierteListe.Clear();
            }

            /// <summary>
            /// Removes the stored instance from the start-time list by reference before removing
            /// the key.
            /// </summary>
            public new bool Remove(int key)
            {
                LEFzuordnung lefz;
                if (this.TryGetValue(key, out lefz))
                {
                    this.datumSortierteListe.Remove(lefz);
                }
                return base.Remove(key);
            }

            public new void RemoveAt(int index)
            {
                // OBSOLETE: Funktion nicht benutzen!
                // GRUND: Diese Klasse muss redundant 2 Listen pflegen/verwalten. 
                // index ist für diese Datenklasse nicht zu gebrauchen!
            }

            /// <summary>
            /// Returns a snapshot so callers can iterate over it while the lists are changed.
            /// </summary>
            public LEFzuordnung[] GetStartZeitSortiertesArray()
            {
                LEFzuordnung[] result = new LEFzuordnung[this.datumSortierteListe.Count];

                for (int i = 0; i < this.datumSortierteListe.Count; i++)
                    result[i] = this.datumSortierteListe[i];
                return result;
            }

            /// <summary>
            /// Repairs the start-time order after start times have changed, without sorting the
            /// whole list.
            /// </summary>
            public void AktualisiereStartZeitSortierung()
            {
                // Nachkorrektur - Sortierung

                int von = -1;   // von einschliesslich
                int bis = this.datumSortierteListe.Count;    // bis ausschliesslich

                // Forward pass: at the first step that starts later than its successor, the step
                // moves back until just before the first later-starting step, or to the end.
                // Example: starts 8, 12, 9, 10, 13 become 8, 9, 10, 12, 13. Only one step is moved
                // in this pass.
                for (int i = 0; i < this.datumSortierteListe.Count - 1; i++)
                {
                    if (this.datumSortierteListe[i].StartZeitUTC > this.datumSortierteListe[i + 1].StartZeitUTC)
                    {
                        von = i;
                        for (int j = von + 1; j < this.datumSortierteListe.Count; j++)
                        {
                            if (this.datumSortierteListe[von].StartZeitUTC < this.datumSortierteListe[j].StartZeitUTC)
                            {
                                bis = j;
                                break;
                            }
                        }
                        LEFzuordnung lefSwap = this.datumSortierteListe[von];
                        this.datumSortierteListe.RemoveAt(von);
                        // bis - 1 because removing the step at von first shifts every later index
                        // down by one.
                        this.datumSortierteListe.Insert(bis - 1, lefSwap);
                        break;
                    }
                }

                // Und noch mal von hinten
                von = 0;
                bis = this.datumSortierteListe.Count;
                // Backward pass: each step that starts earlier than its predecessor is moved to a
                // lower index, namely the first position found scanning back whose step starts
                // earlier, or index 0.
                for (int i = this.datumSortierteListe.Count - 1; i > 0; i--)
                {
                    if (this.datumSortierteListe[i].StartZeitUTC < this.datumSortierteListe[i - 1].StartZeitUTC)
                    {
                        bis = i;
                        for (int j = bis - 1; j >= 0; j--)
                        {
                            if (this.datumSortierteListe[bis].StartZeitUTC > this.datumSortierteListe[j].StartZeitUTC)
                            {
                                von = j;
                                break;
                            }
                        }
                        LEFzuordnung lefSwap = this.datumSortierteListe[bis];
                        this.datumSortierteListe.RemoveAt(bis);
                        this.datumSortierteListe.Insert(von, lefSwap);
                    }
                }


            }

        }
    }
}
