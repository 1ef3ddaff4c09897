/*
 * Draws a planning assignment as a bar on the control board, lets the user move or resize that bar
 * with the mouse, and provides static helpers that sort, group and insert assignments. Draw paints
 * the bar's DrawCoord rectangle, shifted by the scroll offset. StartDrag saves the coordinates and
 * the mouse position in a DragDropDaten record, Drag recomputes the coordinates from that record,
 * and EndDrag either restores or keeps them and then clears the record. The calls must come in
 * that order. While the record exists, Draw paints the bar only in the drag pass.
 * BerechneBruttozeitenNachTagesart splits the bar's time span into local calendar days and adds up
 * gross minutes per kind of day. The grouping helpers first sort with recursive three-way
 * quicksorts, which also filter out entries, and then cut the sorted list into buckets in a
 * SortedList.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
    using WindowsControlLibrary.Benutzerverwaltung;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public partial class LEFzuordnung : DatabaseLibrary.Base.IDatensatz, IFertigungsauftragGetter, DatabaseLibrary.IDatabaseRow
    {
        // Fields
        private static SolidBrush StaticBrush = new SolidBrush(Color.White);
        /// <summary>
        /// Shared by every instance. Draw disposes it and creates a new one each time it fills a
        /// marked or alarm bar, so it always holds the hatch that was used last.
        /// </summary>
        private static HatchBrush StaticHatchBrush = new HatchBrush(HatchStyle.DarkUpwardDiagonal, Color.Red, Color.White);
        private static SolidBrush BlackBrush = new SolidBrush(Color.Black);
        private static SolidBrush WhiteBrush = new SolidBrush(Color.White);
        private static Font StaticFont = new Font("Arial", 8f);
        private static Font StaticBoldFont = new Font("Arial", 8f, FontStyle.Bold);
        private static StringFormat StaticStringFormat = null;
        private static int ZweiJahreInMinuten = 1036800;
        private static string strAbgeschlossen = "";

        // Methods
        private void BerechneBruttozeitenNachTagesart(ref double nettoEinzeltage, ref double bruttoEinzeltage, ref double bruttoWerktag, ref double bruttoSamstag, ref double bruttoSonntag, ref double bruttoFeiertag)
        {
            // The cursor over einzeltage below only moves forward, so the list has to be ordered
            // by DatumLokal before the loop runs. The ref totals are only added to, never reset,
            // so callers must pass them in at zero.
            this.SortiereEinzeltageFallsNötig();
            // When the gross minutes cannot be determined, the method returns and leaves every ref
            // total unchanged.
            if (this.BruttoMinutenBestimmbar)
            {
                // The holiday cursor num below also moves only forward, so the lookup relies on
                // this list being ascending.
                ArrayList feiertage = GetFeiertage(this.startZeitUTC, this.endeZeitUTC);
                DateTime datumLokal = this.startZeitUTC.ToLocalTime().Date;
                DateTime time2 = this.endeZeitUTC.ToLocalTime().Date;
                // time3 is the left edge of the current day's slice. Because it starts at the
                // exact start time, the first day counts only from the start onward. For example,
                // a start at 14:00 local gives a first slice of 600 minutes, up to midnight.
                DateTime time3 = this.startZeitUTC;
                int num = 0;
                int num2 = 0;
                // This stays true until the day entries are cut off. After that, no later day is
                // matched against einzeltage.
                bool flag = true;
                for (DateTime datum = datumLokal; datum <= time2; datum = datum.AddDays(1.0))
                {
                    DateTime time5 = datum.AddDays(1.0);
                    // The next local midnight is converted to UTC, so a day with a daylight-saving
                    // change gives 1380 or 1500 gross minutes instead of 1440.
                    DateTime time6 = time5.ToUniversalTime();
                    // Clips the last day's slice to the bar's end.
                    if (time6 > this.endeZeitUTC)
                    {
                        time6 = this.endeZeitUTC;
                    }
                    double bruttoMin = (time6 - time3).TotalMinutes;
                    bool flag2 = false;
                    if ((this.einzeltage.Count > 0) && (flag != false))
                    {
                        // Moves the cursor to the first entry that is not before this day. It
                        // stops at the last index, so einzeltage[num2] is always a valid index.
                        while ((num2 < (this.einzeltage.Count - 1)) && (this.einzeltage[num2].DatumLokal < datum))
                        {
                            num2++;
                        }
                        flag2 = this.einzeltage[num2].DatumLokal == datum;
                    }
                    if (flag2)
                    {
                        // Net minutes are the gross slice scaled by the entry's net rate per 24
                        // hours. For example, 720 gross minutes at a rate of 480 give 240 net.
                        double num6 = this.einzeltage[num2].NettoMinuten(bruttoMin);
                        // If this day would push the running net total past the bar's net minutes,
                        // the current entry and every later one are deleted from the database and
                        // removed from the list.
                        if ((num6 + nettoEinzeltage) > this.NettoMinuten)
                        {
                            // Walks backwards so that RemoveAt does not shift the indexes still to
                            // be visited.
                            for (int i = this.einzeltage.Count - 1; i >= num2; i--)
                            {
                                this.einzeltage[i].Delete();
                                this.einzeltage.RemoveAt(i);
                            }
                            flag = false;
                            // Clearing flag2 makes the current day fall through to the day-type
                            // buckets below, as if it had no entry of its own.
                            flag2 = false;
                        }
                        else
                        {
                            bruttoEinzeltage += bruttoMin;
                            nettoEinzeltage += num6;
                        }
                    }
                    if (!flag2)
                    {
                        bool flag3;
                        if (feiertage.Count > 0)
                        {
                            // The same forward-only cursor as for einzeltage, here over the
                            // holiday dates.
                            while ((num < (feiertage.Count - 1)) && ((DateTime)feiertage[num] < datum))
                            {
                                num++;
                            }
                            flag3 = (DateTime)feiertage[num] == datum;
                        }
                        else
                        {
                            flag3 = false;
                        }
                        // A holiday takes precedence over Saturday and Sunday. Every other day
                        // counts as a working day.
                        if (flag3)
                        {
                            bruttoFeiertag += bruttoMin;
                        }
                        else if (datum.DayOfWeek == DayOfWeek.Saturday)
                        {
                            bruttoSamstag += bruttoMin;
                        }
                        else if (datum.DayOfWeek == DayOfWeek.Sunday)
                        {
                            bruttoSonntag += bruttoMin;
                        }
                        else
                        {
                            bruttoWerktag += bruttoMin;
                        }
                    }
                    // The next slice starts exactly where this one ended, so no minute is counted
                    // twice or skipped.
                    time3 = time6;
                }
            }
        }

        /// <summary>
        /// Two passes call this method. With dragMode false it paints only bars that are not being
        /// dragged, and with dragMode true only the bar that has a drag record.
        /// </summary>
        public void Draw(Graphics gDraw, int offsetX, int offsetY, bool dragMode)
        {
            // Returns early when the pass does not match the bar's drag state. Comparing the flag
            // to "no drag data" covers both mismatches in one test.
            if (dragMode == (this.dragDropDaten == null))
            {
                return;
            }
            int x = this.DrawCoordLeft - offsetX;
            int y = this.DrawCoordTop - offsetY;
            int right = this.DrawCoordRight - offsetX;
            int bottom = this.DrawCoordBottom - offsetY;
            int width = right - x;
            int height = bottom - y;
            // The bar counts as marked when the user settings point at this assignment's FA index.
            bool flag = this.nutzerEinstellungen.MarkierterFAindex == this.FAindex;
            // A zero-width bar is drawn as a vertical line. The colour is chosen in this order:
            // marked, then red for UrversionVonErsatzprodukt, then green when time recording is
            // closed, else black.
            if (right == x)
            {
                if (flag)
                {
                    gDraw.DrawLine(ZeichenObjekt.penMarkiert, x, y, right, bottom);
                }
                else if (this.fertigungsauftragTyp == PPS.Fertigungsaufträge.FertigungsauftragTyp.UrversionVonErsatzprodukt)
                {
                    gDraw.DrawLine(ZeichenObjekt.penRed, x, y, right, bottom);
                }
                else if (this.ZeiterfassungAbgeschlossen)
                {
                    gDraw.DrawLine(ZeichenObjekt.penGreen, x, y, right, bottom);
                }
                else
                {
                    gDraw.DrawLine(ZeichenObjekt.penBlack, x, y, right, bottom);
                }
            }
            else
            {
                // Fill order: a blue-on-cyan hatch when marked, an orange hatch on red (on white
                // for UrversionVonErsatzprodukt) when alarm colours are on, otherwise a solid fill
                // in bgColor using the recoloured shared brush.
                if (flag)
                {
                    // The old shared hatch brush is released before a new one with different
                    // colours replaces it.
                    StaticHatchBrush.Dispose();
                    StaticHatchBrush = new HatchBrush(HatchStyle.DarkDownwardDiagonal, Color.FromArgb(0x40, 0x80, 0xff), Color.FromArgb(0, 0xff, 0xff));
                    gDraw.FillRectangle(StaticHatchBrush, x, y, width, height);
                }
                else if (this.AlarmFarben)
                {
                    StaticHatchBrush.Dispose();
                    Color backColor = (this.fertigungsauftragTyp == PPS.Fertigungsaufträge.FertigungsauftragTyp.UrversionVonErsatzprodukt) ? Color.White : Color.Red;
                    StaticHatchBrush = new HatchBrush(HatchStyle.DarkDownwardDiagonal, Color.Orange, backColor);
                    gDraw.FillRectangle(StaticHatchBrush, x, y, width, height);
                }
                else
                {
                    StaticBrush.Color = this.bgColor;
                    gDraw.FillRectangle(StaticBrush, x, y, width, height);
                }
                // Text is drawn only on bars wider than 20 pixels.
                if (width > 20)
                {
                    string s = "";
                    // The label starts with the FA name when faID is set. Otherwise it uses the
                    // first document assignment's name and position, and if there is none it
                    // starts empty.
                    if (this.faID != 0)
                    {
                        s = this.bezFA + "; ";
                    }
                    else if (this.belegZuordnungen.Count > 0)
                    {
                        LEFbelegZuordnung zuordnung = this.belegZuordnungen[0];
                        s = zuordnung.BelegName + " Pos. " + zuordnung.BelegPositionsNummer + "; ";
                    }
                    if (this.nutzerEinstellungen.ArtikelBezeichnungAnzeigen)
                    {
                        s = s + this.artikelNummer + " " + this.artikelBezeichnung;
                    }
                    // Bars taller than 17 pixels get a second text line. Lower bars put everything
                    // on one line, joined by " - ".
                    s = s + ((height > 0x11) ? "\r\n" : " - ");
                    if (this.nutzerEinstellungen.PositionAnzeigen)
                    {
                        s = s + "Pos. " + this.PositionAGinFA + "; ";
                    }
                    s = s + this.bezeichnung + " ";
                    if (this.nutzerEinstellungen.BearbeitungstypAnzeigen)
                    {
                        s = s + "(" + this.BearbTypToString + ") ";
                    }
                    // On hatched fills the bold text is drawn twice, first white and shifted one
                    // pixel, then black, so that the white acts as a shadow for contrast.
                    if (this.AlarmFarben || flag)
                    {
                        gDraw.DrawString(s, StaticBoldFont, WhiteBrush, new Rectangle(x + 1, y + 1, width, height), StaticStringFormat);
                        gDraw.DrawString(s, StaticBoldFont, BlackBrush, new Rectangle(x, y, width, height), StaticStringFormat);
                    }
                    else
                    {
                        gDraw.DrawString(s, StaticFont, this.textBrush, new Rectangle(x, y, width, height), StaticStringFormat);
                    }
                }
                // The border colour follows the same order as the zero-width line. A closed time
                // recording gets a second green border inset by 2 pixels.
                if (flag)
                {
                    gDraw.DrawRectangle(ZeichenObjekt.penMarkiert, x, y, width, height);
                }
                else if (this.fertigungsauftragTyp == PPS.Fertigungsaufträge.FertigungsauftragTyp.UrversionVonErsatzprodukt)
                {
                    gDraw.DrawRectangle(ZeichenObjekt.penRed, x, y, width, height);
                }
                else if (this.ZeiterfassungAbgeschlossen)
                {
                    gDraw.DrawRectangle(ZeichenObjekt.penGreen, x, y, width, height);
                    gDraw.DrawRectangle(ZeichenObjekt.penGreen, x + 2, y + 2, width - 4, height - 4);
                }
                else
                {
                    gDraw.DrawRectangle(ZeichenObjekt.penBlack, x, y, width, height);
                }
            }
        }

        /// <summary>
        /// With reset true, which cancels the drag, the coordinates saved by StartDrag are put
        /// back. In every case the record is cleared, so the next Draw treats the bar as not
        /// dragged.
        /// </summary>
        public void EndDrag(bool reset)
        {
            if (reset && (this.dragDropDaten != null))
            {
                this.DrawCoordLeft = this.dragDropDaten.DrawCoordLeft;
                this.DrawCoordRight = this.dragDropDaten.DrawCoordRight;
                this.DrawCoordTop = this.dragDropDaten.DrawCoordTop;
                this.DrawCoordBottom = this.dragDropDaten.DrawCoordBottom;
            }
            this.dragDropDaten = null;
        }

        /// <summary>
        /// A zero-width bar always resizes at its end. A point more than 5 pixels inside both edges
        /// moves the bar. Otherwise the nearer half decides: Left + Right - 2x &gt;= 0 means x is
        /// at or left of the middle. For example, with Left 100, Right 108 and x 103, x is in the
        /// edge zone and 208 - 206 = 2, so the result is DRAGSTART. A bar narrower than 12 pixels
        /// never returns NORESIZE.
        /// </summary>
        public LEFdragMode GetDragMode(int x)
        {
            if (this.DrawCoordRight == this.DrawCoordLeft)
            {
                return LEFdragMode.DRAGEND;
            }
            if (((x + 5) < this.DrawCoordRight) && ((x - 5) > this.DrawCoordLeft))
            {
                return LEFdragMode.NORESIZE;
            }
            if (((this.DrawCoordRight + this.DrawCoordLeft) - (2 * x)) >= 0)
            {
                return LEFdragMode.DRAGSTART;
            }
            return LEFdragMode.DRAGEND;
        }

        /// <summary>
        /// Returns the cached order when its ID matches. Any other ID is looked up through
        /// faGetter.
        /// </summary>
        public PPS.Fertigungsaufträge.Fertigungsauftrag GetFertigungsauftrag(int faid)
        {
            if ((this.fertigungsauftrag != null) && (this.fertigungsauftrag.ID == faid))
            {
                return this.fertigungsauftrag;
            }
            return this.faGetter.GetFertigungsauftrag(faid);
        }

        /// <summary>
        /// Every position is computed from the values saved at StartDrag plus the total mouse
        /// offset, not step by step, so repeated calls with the same point give the same result.
        /// The method does nothing before StartDrag or after EndDrag.
        /// </summary>
        public void Drag(int x, int y)
        {
            if (this.dragDropDaten != null)
            {
                if (this.dragDropDaten.Mode == LEFdragMode.DRAGSTART)
                {
                    int num = this.dragDropDaten.DrawCoordLeft + (x - this.dragDropDaten.X);
                    // Min keeps the left edge from passing LimitX, so the remaining width still
                    // has room for the net minutes.
                    this.DrawCoordLeft = Math.Min(num, this.dragDropDaten.LimitX);
                }
                else if (this.dragDropDaten.Mode == LEFdragMode.DRAGEND)
                {
                    int num2 = this.dragDropDaten.DrawCoordRight + (x - this.dragDropDaten.X);
                    // Max keeps the right edge at or beyond LimitX.
                    this.DrawCoordRight = Math.Max(num2, this.dragDropDaten.LimitX);
                }
                else
                {
                    // Moving shifts all four edges by the mouse offset, with no limit.
                    this.DrawCoordLeft = this.dragDropDaten.DrawCoordLeft + (x - this.dragDropDaten.X);
                    this.DrawCoordRight = this.dragDropDaten.DrawCoordRight + (x - this.dragDropDaten.X);
                    this.DrawCoordTop = this.dragDropDaten.DrawCoordTop + (y - this.dragDropDaten.Y);
                    this.DrawCoordBottom = this.dragDropDaten.DrawCoordBottom + (y - this.dragDropDaten.Y);
                }
            }
        }

        /// <summary>
        /// Must be called before Drag. It saves the current rectangle and mouse point and works out
        /// the pixel limit for the edge being resized.
        /// </summary>
        public void StartDrag(int x, int y, LEFdragMode mode, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Anzeigemodus.Art anzeigeModus)
        {
            this.dragDropDaten = new DragDropDaten();
            this.dragDropDaten.DrawCoordLeft = this.DrawCoordLeft;
            this.dragDropDaten.DrawCoordRight = this.DrawCoordRight;
            this.dragDropDaten.DrawCoordTop = this.DrawCoordTop;
            this.dragDropDaten.DrawCoordBottom = this.DrawCoordBottom;
            this.dragDropDaten.X = x;
            this.dragDropDaten.Y = y;
            this.dragDropDaten.Mode = mode;
            double totalMinutes;
            if (mode == LEFdragMode.DRAGEND)
            {
                // The shortest span from the start to the earliest end that the net minutes allow
                // is converted to pixels for the display mode and added to the left edge.
                totalMinutes = (this.FrühestesEndeUTCausNettoMinuten() - this.startZeitUTC).TotalMinutes;
                this.dragDropDaten.LimitX = this.DrawCoordLeft + PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Anzeigemodus.MinutenZuPixel(totalMinutes, anzeigeModus);
            }
            else if (mode == LEFdragMode.DRAGSTART)
            {
                // The shortest span from the latest possible start to the end is subtracted from
                // the right edge.
                totalMinutes = (this.endeZeitUTC - this.SpätesterStartUTCausNettoMinuten()).TotalMinutes;
                this.dragDropDaten.LimitX = this.DrawCoordRight - PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Anzeigemodus.MinutenZuPixel(totalMinutes, anzeigeModus);
            }
            else
            {
                // Moving uses no limit, so the value is only a placeholder set to zero.
                this.dragDropDaten.LimitX = 0;
            }
        }

        /// <summary>
        /// The sort drops entries without an order and, because of the true flag, entries without a
        /// machine or storage. It also places equal order IDs next to each other. A new group
        /// starts whenever the ID changes. Since SortedList.Add throws on a duplicate key, the
        /// grouping depends on equal IDs being adjacent after the sort.
        /// </summary>
        public static SortedList<int, List<LEFzuordnung>> AufFertigungsaufträgeAufteilen(IList<LEFzuordnung> inputList)
        {
            List<LEFzuordnung> list = QuickSortNachZugehörigkeit(inputList, LEFzugehörigkeit.AUFTRAG, true, true);
            SortedList<int, List<LEFzuordnung>> list2 = new SortedList<int, List<LEFzuordnung>>();
            // -1 makes the first entry always open a group.
            int faID = -1;
            List<LEFzuordnung> tmpList = null;
            foreach (LEFzuordnung lefz in list)
            {
                if (faID != lefz.FertigungsauftragID)
                {
                    tmpList = new List<LEFzuordnung>();
                    list2.Add(lefz.FertigungsauftragID, tmpList);
                    faID = lefz.FertigungsauftragID;
                }
                tmpList.Add(lefz);
            }
            return list2;
        }

        /// <summary>
        /// Like the order grouping, but keyed by belegPosID. The ANGEBOT sort keeps only entries
        /// with a document position, no order, and a machine or storage.
        /// </summary>
        public static SortedList<int, List<LEFzuordnung>> AufWaWiAngeboteAufteilen(IList<LEFzuordnung> inputList)
        {
            List<LEFzuordnung> list = QuickSortNachZugehörigkeit(inputList, LEFzugehörigkeit.ANGEBOT, true, true);
            SortedList<int, List<LEFzuordnung>> list2 = new SortedList<int, List<LEFzuordnung>>();
            int belegPosID = -1;
            List<LEFzuordnung> tmpList = null;
            foreach (LEFzuordnung lefz in list)
            {
                if (belegPosID != lefz.belegPosID)
                {
                    tmpList = new List<LEFzuordnung>();
                    list2.Add(lefz.belegPosID, tmpList);
                    belegPosID = lefz.belegPosID;
                }
                tmpList.Add(lefz);
            }
            return list2;
        }

        /// <summary>
        /// Each entry goes into the machine bucket when it has a machine ID. Otherwise it goes into
        /// the storage bucket when it has a storage ID. Entries with neither are dropped. Each
        /// bucket keeps the input order unless sorting by start time is requested.
        /// </summary>
        public static void AufZeichenObjekteAufteilen(IList<LEFzuordnung> inputList, bool sortierenNachStartZeit, out SortedList<int, ListLEFzuordnung> lefzMaschinen, out SortedList<int, ListLEFzuordnung> lefzAblagen)
        {
            lefzMaschinen = new SortedList<int, ListLEFzuordnung>();
            lefzAblagen = new SortedList<int, ListLEFzuordnung>();
            foreach (LEFzuordnung lefz in inputList)
            {
                if (lefz.lefMaschineID != 0)
                {
                    ListLEFzuordnung list;
                    if (!lefzMaschinen.TryGetValue(lefz.lefMaschineID, out list))
                    {
                        list = new ListLEFzuordnung();
                        lefzMaschinen.Add(lefz.lefMaschineID, list);
                    }
                    list.Add(lefz);
                    continue;
                }
                if (lefz.lefAblageID != 0)
                {
                    ListLEFzuordnung list2;
                    if (!lefzAblagen.TryGetValue(lefz.lefAblageID, out list2))
                    {
                        list2 = new ListLEFzuordnung();
                        lefzAblagen.Add(lefz.lefAblageID, list2);
                    }
                    list2.Add(lefz);
                }
            }
            if (sortierenNachStartZeit)
            {
                foreach (List<LEFzuordnung> list3 in lefzMaschinen.Values)
                {
                    if (list3.Count > 1)
                    {
                        List<LEFzuordnung> list4 = QuickSort(list3, LEFsortierung.STARTZEIT);
                        // The sorted order is copied back into the existing list object, so the
                        // instance stored in the SortedList stays the same.
                        list3.Clear();
                        for (int i = 0; i < list4.Count; i++)
                        {
                            list3.Add(list4[i]);
                        }
                    }
                }
                foreach (List<LEFzuordnung> list5 in lefzAblagen.Values)
                {
                    if (list5.Count <= 1)
                    {
                        continue;
                    }
                    List<LEFzuordnung> list6 = QuickSort(list5, LEFsortierung.STARTZEIT);
                    list5.Clear();
                    for (int j = 0; j < list6.Count; j++)
                    {
                        list5.Add(list6[j]);
                    }
                }
            }
        }

        /// <summary>
        /// A three-way quicksort on a new list around the middle element's key: the start, the end,
        /// or the midpoint of the interval. Elements go into less, equal and greater lists, and
        /// only lists with more than one element are sorted again. Each part keeps the input order,
        /// so the sort is stable. The input is not changed, and an empty input gives an empty list.
        /// </summary>
        public static List<LEFzuordnung> QuickSort(IList<LEFzuordnung> list, LEFsortierung sortierung)
        {
            List<LEFzuordnung> tmpList = new List<LEFzuordnung>(list.Count);
            if (list.Count >= 2)
            {
                DateTime time;
                if (sortierung == LEFsortierung.STARTZEIT)
                {
                    time = list[list.Count >> 1].startZeitUTC;
                }
                else if (sortierung == LEFsortierung.ENDEZEIT)
                {
                    time = list[list.Count >> 1].endeZeitUTC;
                }
                else
                {
                    // Midpoint key, for example start 08:00 and end 10:00 give 09:00.
                    time = list[list.Count >> 1].startZeitUTC.AddMinutes((list[list.Count >> 1].endeZeitUTC - list[list.Count >> 1].startZeitUTC).TotalMinutes / 2.0);
                }
                List<LEFzuordnung> list3 = new List<LEFzuordnung>(list.Count);
                List<LEFzuordnung> list4 = new List<LEFzuordnung>(2);
                for (int i = 0; i < list.Count; i++)
                {
                    DateTime time2;
                    if (sortierung == LEFsortierung.STARTZEIT)
                    {
                        time2 = list[i].startZeitUTC;
                    }
                    else if (sortierung == LEFsortierung.ENDEZEIT)
                    {
                        time2 = list[i].endeZeitUTC;
                    }
                    else
                    {
                        time2 = list[i].startZeitUTC.AddMinutes((list[i].endeZeitUTC - list[i].startZeitUTC).TotalMinutes / 2.0);
                    }
                    if (time2 < time)
                    {
                        tmpList.Add(list[i]);
                    }
                    else if (time2 > time)
                    {
                        list3.Add(list[i]);
                    }
                    else
                    {
                        list4.Add(list[i]);
                    }
                }
                if (tmpList.Count > 1)
                {
                    tmpList = QuickSort(tmpList, sortierung);
                }
                tmpList.AddRange(list4);
                if (list3.Count > 1)
                {
                    list3 = QuickSort(list3, sortierung);
                }
                tmpList.AddRange(list3);
                return tmpList;
            }
            if (list.Count == 1)
            {
                tmpList.Add(list[0]);
            }
            return tmpList;
        }

        /// <summary>
        /// Filters and sorts in one pass. Entries failing the test below are dropped. The key is,
        /// in order: the group ID (faID for AUFTRAG, belegPosID for ANGEBOT, none for IGNORIEREN),
        /// the position parsed as an integer, the start time, and then the machining type. The
        /// pivot's values are used for comparison even if the pivot itself is filtered out. With
        /// vorwärts false the parts are joined greater-equal-less at every level, so the result is
        /// fully descending.
        /// </summary>
        public static List<LEFzuordnung> QuickSortNachZugehörigkeit(IList<LEFzuordnung> list, LEFzugehörigkeit zugehörigkeit, bool vorwärts, bool einträgeOhneMaschineOderAblageEntfernen)
        {
            List<LEFzuordnung> tmpList = new List<LEFzuordnung>(list.Count);
            if (list.Count >= 2)
            {
                int num = list.Count >> 1;
                int faID = list[num].faID;
                int belegPosID = list[num].belegPosID;
                int result = -1;
                // A position that does not parse counts as -1, so it sorts before any position of
                // 0 or higher. Parsing makes "9" come before "10", which a string comparison would
                // not.
                if (!int.TryParse(list[num].PositionAGinFA, out result))
                {
                    result = -1;
                }
                List<LEFzuordnung> list3 = new List<LEFzuordnung>(list.Count);
                List<LEFzuordnung> list4 = new List<LEFzuordnung>(2);
                for (int i = 0; i < list.Count; i++)
                {
                    // An entry is kept if it has an order, or if it has a document position but no
                    // order (each case only where the mode allows it), and if it has a machine or
                    // storage, unless einträgeOhneMaschineOderAblageEntfernen is false.
                    if ((((zugehörigkeit != LEFzugehörigkeit.ANGEBOT) && (list[i].faID != 0)) && ((list[i].lefAblageID > 0) || (list[i].LefMaschineID > 0) || !einträgeOhneMaschineOderAblageEntfernen)) || (((zugehörigkeit != LEFzugehörigkeit.AUFTRAG) && (list[i].belegPosID != 0)) && ((list[i].faID == 0) && ((list[i].lefAblageID > 0) || (list[i].LefMaschineID > 0) || !einträgeOhneMaschineOderAblageEntfernen))))
                    {
                        if (zugehörigkeit == LEFzugehörigkeit.AUFTRAG)
                        {
                            if (faID < list[i].faID)
                            {
                                list3.Add(list[i]);
                                continue;
                            }
                            if (faID > list[i].faID)
                            {
                                tmpList.Add(list[i]);
                                continue;
                            }
                        }
                        else if (zugehörigkeit == LEFzugehörigkeit.ANGEBOT)
                        {
                            if (belegPosID < list[i].belegPosID)
                            {
                                list3.Add(list[i]);
                                continue;
                            }
                            if (belegPosID > list[i].belegPosID)
                            {
                                tmpList.Add(list[i]);
                                continue;
                            }
                        }
                        int num5 = -1;
                        if (!int.TryParse(list[i].PositionAGinFA, out num5))
                        {
                            num5 = -1;
                        }
                        if (result > num5)
                        {
                            tmpList.Add(list[i]);
                        }
                        else if (result < num5)
                        {
                            list3.Add(list[i]);
                        }
                        else if (list[num].startZeitUTC < list[i].startZeitUTC)
                        {
                            list3.Add(list[i]);
                        }
                        else if (list[num].startZeitUTC > list[i].startZeitUTC)
                        {
                            tmpList.Add(list[i]);
                        }
                        else if (list[num].bearbTyp != list[i].bearbTyp)
                        {
                            if (list[num].bearbTyp == Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf)
                            {
                                tmpList.Add(list[i]);
                            }
                            else
                            {
                                list3.Add(list[i]);
                            }
                        }
                        else
                        {
                            list4.Add(list[i]);
                        }
                    }
                }
                if (tmpList.Count > 1)
                {
                    tmpList = QuickSortNachZugehörigkeit(tmpList, zugehörigkeit, vorwärts, einträgeOhneMaschineOderAblageEntfernen);
                }
                if (list3.Count > 1)
                {
                    list3 = QuickSortNachZugehörigkeit(list3, zugehörigkeit, vorwärts, einträgeOhneMaschineOderAblageEntfernen);
                }
                if (vorwärts)
                {
                    tmpList.AddRange(list4);
                    tmpList.AddRange(list3);
                    return tmpList;
                }
                list3.AddRange(list4);
                list3.AddRange(tmpList);
                return list3;
            }
            // A single entry is checked by its own rule. It needs a machine or storage unless the
            // flag is false. For AUFTRAG it also needs faID > 0 and a machine or storage, whatever
            // the flag. For ANGEBOT it needs faID 0, belegPosID >= 0 and a machine or storage. For
            // IGNORIEREN the first condition is enough.
            if ((list.Count == 1) && ((list[0].lefAblageID > 0) || (list[0].LefMaschineID > 0) || !einträgeOhneMaschineOderAblageEntfernen) && ((((zugehörigkeit == LEFzugehörigkeit.AUFTRAG) && (list[0].faID > 0)) && ((list[0].lefAblageID > 0) || (list[0].LefMaschineID > 0))) || (((zugehörigkeit == LEFzugehörigkeit.ANGEBOT) && (list[0].faID == 0)) && (list[0].belegPosID >= 0) && ((list[0].lefAblageID > 0) || (list[0].LefMaschineID > 0)) || (zugehörigkeit == LEFzugehörigkeit.IGNORIEREN))))
            {
                tmpList.Add(list[0]);
            }
            return tmpList;
        }

        /// <summary>
        /// Any entry with the same id is removed first, so inserting an entry again replaces it.
        /// The new entry goes before the first element whose position is at least as large. When
        /// the positions are equal, the new entry also needs an earlier start, or the same start
        /// together with the same type or the Aufspannung type. For example, inserting position 15
        /// into 10, 20 lands at index 1.
        /// </summary>
        public static void InsertSortiert(List<LEFzuordnung> list, LEFzuordnung lefz)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].id == lefz.id)
                {
                    list.RemoveAt(i);
                }
            }
            int result = -1;
            if (!int.TryParse(lefz.PositionAGinFA, out result))
            {
                result = -1;
            }
            int index = 0;
            while (index < list.Count)
            {
                int num4 = -1;
                if (!int.TryParse(list[index].PositionAGinFA, out num4))
                {
                    num4 = -1;
                }
                if ((result <= num4) && ((result < num4) || (lefz.startZeitUTC < list[index].startZeitUTC) || (!(lefz.startZeitUTC > list[index].startZeitUTC) && ((lefz.bearbTyp == list[index].bearbTyp) || (lefz.bearbTyp == Einplanung.Datenklassen.Bearbeitungstyp.Aufspannung)))))
                {
                    break;
                }
                index++;
            }
            list.Insert(index, lefz);
            // If the insertion leaves two neighbours out of start-time order, the whole list is
            // sorted again with IGNORIEREN. That sort also drops entries without a machine or
            // storage.
            for (int j = 1; j < list.Count; j++)
            {
                if (list[j - 1].startZeitUTC > list[j].startZeitUTC)
                {
                    List<LEFzuordnung> collection = QuickSortNachZugehörigkeit(list, LEFzugehörigkeit.IGNORIEREN, true, true);
                    list.Clear();
                    list.AddRange(collection);
                    return;
                }
            }
        }

        // Nested Types
        private class DragDropDaten
        {
            // Fields
            public int DrawCoordLeft;
            public int DrawCoordRight;
            public int DrawCoordTop;
            public int DrawCoordBottom;
            /// <summary>
            /// X and Y are the mouse position at drag start. Drag applies the offset from this
            /// point to the saved edges.
            /// </summary>
            public int X;
            public int Y;
            /// <summary>
            /// The pixel bound for the edge being resized. It is zero while the bar is moved.
            /// </summary>
            public int LimitX;
            public LEFdragMode Mode;
        }
    }
}
