/*
 * Renders one scheduling entry as a rectangle, or as a vertical line when it has no width. The
 * fill, border and text colours depend on whether the entry is marked, in alarm, a prototype or
 * has closed time recording. StartDrag, Drag and EndDrag share the dragDropDaten snapshot:
 * StartDrag must run first, Drag moves or resizes the draw coordinates relative to it, and EndDrag
 * restores or keeps them and clears it. Whether the snapshot exists also decides which Draw pass
 * paints the entry. The static helpers sort entries with two three-way quicksorts and split them
 * into groups keyed by document position, production order, machine or storage place.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Controls;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Fertigungsaufträge;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
	/// <summary>
	/// Leitstand-Einzelfertigung Zuordnung
	/// </summary>
	public partial class LEFzuordnung : IFertigungsauftragGetter, IDatensatz, IDatabaseRow
	{
		#region Member

		/// <summary>
		/// All entries share these objects. Draw sets StaticBrush's colour and recreates
		/// StaticHatchBrush before each fill that uses them, so their state carries no meaning
		/// between calls.
		/// </summary>
		private static SolidBrush StaticBrush = new SolidBrush(Color.White);
		static private HatchBrush StaticHatchBrush = new HatchBrush(HatchStyle.DarkUpwardDiagonal, Color.Red, Color.White);
		static SolidBrush BlackBrush = new SolidBrush(Color.Black);
		static SolidBrush WhiteBrush = new SolidBrush(Color.White);

		static Font StaticFont = new System.Drawing.Font("Arial", 8);
		static Font StaticBoldFont = new System.Drawing.Font("Arial", 8, FontStyle.Bold);
		static StringFormat StaticStringFormat = null;

		static int ZweiJahreInMinuten = 1036800;
		static string strAbgeschlossen = "";

		/// <summary>
		/// StartDrag takes this snapshot: the box edges and pointer position at drag start, the
		/// mode, and LimitX, the pixel bound a resized edge may not cross. Drag computes each new
		/// position from this snapshot rather than step by step, and EndDrag uses it to restore the
		/// box.
		/// </summary>
		class DragDropDaten
		{
			public int DrawCoordLeft;
			public int DrawCoordRight;
			public int DrawCoordTop;
			public int DrawCoordBottom;
			public int X;
			public int Y;
			public int LimitX;
			public LEFdragMode Mode;
		}
		#endregion

		#region Member Funktionen
		/// <summary>
		/// Zeichnet den Eintrag
		/// </summary>
		/// <param name="gDraw">graphisches Objekt</param>
		/// <param name="offsetX">x-Verschiebung</param>
		/// <param name="offsetY">y-Verschiebung</param>
		/// <param name="dragMode">DragMode?</param>
		public void Draw(Graphics gDraw,int offsetX, int offsetY, bool dragMode)
		{
			// Paints only in the matching pass: with dragMode true only the entry being dragged
			// (snapshot present), with dragMode false only the others, so a dragged box is never
			// drawn twice.
			if (dragMode == (dragDropDaten==null)) return;

			int leftX, rightX, topY, bottomY, xLen, yLen;

			// Stored draw coordinates are in chart space; subtracting the scroll offsets gives
			// surface coordinates.
			leftX = DrawCoordLeft - offsetX;
			topY = DrawCoordTop - offsetY;

			bottomY = DrawCoordBottom - offsetY;
			rightX = DrawCoordRight - offsetX;

			xLen = rightX - leftX;
			yLen = bottomY - topY;

			// The entry is marked when the user settings' marked order index equals its FAindex;
			// marking takes priority over every other colouring below.
			bool isMarkiert = nutzerEinstellungen.MarkierterFAindex == FAindex;
			// A zero-width entry is drawn only as a vertical line. Its colour follows the same
			// priority as the border: marked, then prototype, then closed time recording,
			// otherwise black.
			if (rightX == leftX)
			{
				if (isMarkiert) gDraw.DrawLine(ZeichenObjekt.penMarkiert, leftX, topY, rightX, bottomY);
				else if (fertigungsauftragTyp == FertigungsauftragTyp.Prototyp) gDraw.DrawLine(ZeichenObjekt.penRed, leftX, topY, rightX, bottomY);
				else if (ZeiterfassungAbgeschlossen) gDraw.DrawLine(ZeichenObjekt.penGreen, leftX, topY, rightX, bottomY);
					else gDraw.DrawLine(ZeichenObjekt.penBlack, leftX, topY, rightX, bottomY);
				
				return;
			}
			
			if (isMarkiert)
			{
				// Disposes the shared hatch brush before replacing it, so only one live brush sits
				// in the static field.
				StaticHatchBrush.Dispose(); StaticHatchBrush = new HatchBrush(HatchStyle.DarkDownwardDiagonal, Color.FromArgb(64,128,255), Color.FromArgb(0,255,255));
				gDraw.FillRectangle(StaticHatchBrush, leftX, topY, xLen, yLen);
			}
			else if (AlarmFarben) 
			{ 
				// The alarm pattern is an orange hatch on red, or on white for prototypes.
				StaticHatchBrush.Dispose(); StaticHatchBrush = new HatchBrush(HatchStyle.DarkDownwardDiagonal, Color.Orange, fertigungsauftragTyp==FertigungsauftragTyp.Prototyp? Color.White: Color.Red);
				gDraw.FillRectangle(StaticHatchBrush, leftX, topY, xLen, yLen);
			}
			else
			{
				// Normal entries reuse the single shared solid brush, set to the entry's bgColor.
				StaticBrush.Color = bgColor;
				gDraw.FillRectangle(StaticBrush, leftX, topY, xLen, yLen);
			}

			if (xLen > 20) //Text zeichnen nur wenn Breite vorhanden
			{
				// The label is the order text when faID is set, otherwise the first document
				// assignment's name and position number (empty if there is none). Optional article
				// data, a separator, the optional position, the description and the optional
				// processing type follow.
				string strText = "";

				//Artikelnummer und Position3
				if (faID != 0) strText = bezFA + "; ";
				else if (belegZuordnungen.Count > 0) strText = belegZuordnungen[0].BelegName + " Pos. " + belegZuordnungen[0].BelegPositionsNummer + "; ";

				//Artikelbezeichnung
				if (nutzerEinstellungen.ArtikelBezeichnungAnzeigen)
					strText = strText + artikelNummer  + " " + artikelBezeichnung;
				// Boxes taller than 17 px get a second text line; lower boxes keep one line with "
				// - " between the parts.
				strText = strText + (yLen>17? "\r\n": " - "); //den Rest evtl. in die zweite Zeile setzen

				//Position3
				if (nutzerEinstellungen.PositionAnzeigen)
					strText = strText + "Pos. " + PositionAGinFA + "; ";

				//Position4
				strText = strText + bezeichnung + " ";
				if (nutzerEinstellungen.BearbeitungstypAnzeigen)
					strText = strText + "(" + BearbTypToString + ") ";

				// Alarm and marked boxes have hatched backgrounds, so the bold text is drawn white
				// one pixel down and right, then black on top, giving a shadow for contrast.
				if (AlarmFarben || isMarkiert)
				{
					gDraw.DrawString(strText, StaticBoldFont, WhiteBrush, new Rectangle(leftX+1, topY+1, xLen, yLen), StaticStringFormat);
					gDraw.DrawString(strText, StaticBoldFont, BlackBrush, new Rectangle(leftX, topY, xLen, yLen), StaticStringFormat);
				}
				else
				{
					gDraw.DrawString(strText, StaticFont, textBrush, new Rectangle(leftX, topY, xLen, yLen), StaticStringFormat);
				}
			}
			
			// Closed time recording gets a second green frame inset by 2 px; for example, a 40 by
			// 20 box gets an inner 36 by 16 frame.
			if (isMarkiert) gDraw.DrawRectangle(ZeichenObjekt.penMarkiert, leftX, topY, xLen, yLen);
			else if (fertigungsauftragTyp == FertigungsauftragTyp.Prototyp) gDraw.DrawRectangle(ZeichenObjekt.penRed, leftX, topY, xLen, yLen);
			else if (ZeiterfassungAbgeschlossen)
			{
				gDraw.DrawRectangle(ZeichenObjekt.penGreen, leftX, topY, xLen, yLen);
				gDraw.DrawRectangle(ZeichenObjekt.penGreen, leftX + 2, topY + 2, xLen - 4, yLen - 4);
			}
			else gDraw.DrawRectangle(ZeichenObjekt.penBlack, leftX, topY, xLen, yLen);
		}

		/// <summary>
		/// Must be called before Drag. It stores the current box and pointer position and derives
		/// LimitX from the entry's times, converted to pixels with the display mode's scale. For
		/// DRAGEND the right edge may not pass left of the earliest possible end; for DRAGSTART the
		/// left edge may not pass right of the latest possible start. A move keeps LimitX at 0,
		/// which Drag does not use.
		/// </summary>
		public void StartDrag(int x, int y, LEFdragMode mode, Anzeigemodus.Art anzeigeModus)
		{
			dragDropDaten = new DragDropDaten();
			dragDropDaten.DrawCoordLeft = DrawCoordLeft;
			dragDropDaten.DrawCoordRight = DrawCoordRight;
			dragDropDaten.DrawCoordTop = DrawCoordTop;
			dragDropDaten.DrawCoordBottom = DrawCoordBottom;
			dragDropDaten.X = x;
			dragDropDaten.Y = y;
			dragDropDaten.Mode = mode;
			if (mode == LEFdragMode.DRAGEND)
			{
				// Example: start 08:00 and earliest end 10:00 give 120 minutes; if that maps to 60
				// px and DrawCoordLeft is 200, LimitX is 260.
				double laenge = (this.FrühestesEndeUTCausNettoMinuten() - startZeitUTC).TotalMinutes;
				dragDropDaten.LimitX = DrawCoordLeft + Anzeigemodus.MinutenZuPixel(laenge, anzeigeModus);
			}
			else if (mode == LEFdragMode.DRAGSTART)
			{
				// Mirror case: the minutes from the latest possible start to the end are converted
				// to pixels and subtracted from the right edge.
				double laenge = (endeZeitUTC - SpätesterStartUTCausNettoMinuten()).TotalMinutes;
				dragDropDaten.LimitX = DrawCoordRight - Anzeigemodus.MinutenZuPixel(laenge, anzeigeModus);
			}
			else dragDropDaten.LimitX = 0;
		}

		/// <summary>
		/// Gibt den Drag-Modus aus
		/// </summary>
		/// <param name="x"></param>
		/// <returns></returns>
		public LEFdragMode GetDragMode(int x)
		{
			// A zero-width entry can only be stretched, so it always reports DRAGEND.
			if (DrawCoordRight == DrawCoordLeft) return LEFdragMode.DRAGEND;

			// Within 5 px of either edge the pointer grabs that edge, so boxes 10 px wide or less
			// have no move zone. Example: left 100, right 110 and x 104 give 99 <= 100, which is
			// in the edge zone.
			if (x + 5 >= DrawCoordRight || x-5 <= DrawCoordLeft)
			{
				// Picks the nearer edge: Right + Left - 2x >= 0 means x is at or left of the
				// middle. With 100, 110 and 104, 210 - 208 = 2, so the result is DRAGSTART.
				if (DrawCoordRight+DrawCoordLeft-2*x >= 0) return LEFdragMode.DRAGSTART;
				else return LEFdragMode.DRAGEND;
			}
			else return LEFdragMode.NORESIZE;
		}

		/// <summary>
		/// Start(End)dragging
		/// </summary>
		/// <param name="x">X Koordinate</param>
		/// <param name="y">Y Koordinate</param>
		public void Drag(int x, int y)
		{
			// Without a preceding StartDrag nothing happens. Offsets are measured from the pointer
			// position saved by StartDrag, so repeated calls do not add up.
			if (dragDropDaten != null)
			{
				if (dragDropDaten.Mode == LEFdragMode.DRAGSTART)
				{
					int newX = dragDropDaten.DrawCoordLeft + (x-dragDropDaten.X);
					// The left edge is capped at LimitX. Example: snapshot left 100, start x 200
					// and current x 230 give 130; with LimitX 120 the edge stops at 120.
					DrawCoordLeft = Math.Min(newX, dragDropDaten.LimitX);
				}
				else if (dragDropDaten.Mode == LEFdragMode.DRAGEND)
				{
					int newX = dragDropDaten.DrawCoordRight + (x-dragDropDaten.X);
					// The right edge is floored at LimitX, so the box cannot get shorter than the
					// minimum duration.
					DrawCoordRight = Math.Max(newX, dragDropDaten.LimitX);
				}
				else
				{
					// A move shifts all four edges by the pointer delta, which keeps the box size.
					DrawCoordLeft = dragDropDaten.DrawCoordLeft + (x-dragDropDaten.X);
					DrawCoordRight = dragDropDaten.DrawCoordRight + (x-dragDropDaten.X);
					DrawCoordTop = dragDropDaten.DrawCoordTop + (y-dragDropDaten.Y);
					DrawCoordBottom = dragDropDaten.DrawCoordBottom + (y-dragDropDaten.Y);
				}
			}
		}		

		public void EndDrag(bool reset)
		{
			// With reset, the coordinates saved at drag start come back; without it, the dragged
			// coordinates stay for the caller to evaluate. The snapshot is cleared either way, so
			// Draw paints the entry in the normal pass again.
			if (reset && dragDropDaten != null)
			{
				DrawCoordLeft = dragDropDaten.DrawCoordLeft;
				DrawCoordRight = dragDropDaten.DrawCoordRight;
				DrawCoordTop = dragDropDaten.DrawCoordTop;
				DrawCoordBottom = dragDropDaten.DrawCoordBottom;
			}
			dragDropDaten = null;
		}
        
        /// <summary>
        /// Erstellt eine SortedList auf Basis der Kategorie einer Belegposition und übergibt diese an outputLists
        /// </summary>
        /// <param name="inputList"></param>
        /// <returns></returns>
        public static SortedList<int, List<LEFzuordnung>> AufWaWiAngeboteAufteilen(IList<LEFzuordnung> inputList)
        {
            //nach belegPosID sortieren und nur Beleg-Zuordnungen (nicht Fertigungsauftrag) ausgeben

            List<LEFzuordnung> belegPosIDSortedList = LEFzuordnung.QuickSortNachZugehörigkeit(inputList, LEFzugehörigkeit.ANGEBOT, true, true);

            // The sort drops order entries, entries with belegPosID 0 and entries without a
            // machine or storage place, and places equal belegPosID values next to each other.
            // Each run becomes one list. A key that reappeared after a different key would make
            // Add throw, so the grouping depends on that ordering.
            SortedList<int, List<LEFzuordnung>> outputLists = new SortedList<int, List<LEFzuordnung>>();

            List<LEFzuordnung> tmpList = null;
            int lastPosID = -1;
            foreach (LEFzuordnung lef in belegPosIDSortedList)
            {
                //für jeden neuen Beleg-Positionseintrag eine neue Liste erzeugen
                if (lastPosID != lef.belegPosID)
                {
                    tmpList = new List<LEFzuordnung>();
                    outputLists.Add(lef.belegPosID, tmpList);
                    lastPosID = lef.belegPosID;
                }

                tmpList.Add(lef);
            }

            return outputLists;
        }

        /// <summary>
        /// Erstellt eine SortedList auf Basis der Fertigungsaufträge und übergibt diese an outputLists
        /// </summary>
        /// <param name="inputList"></param>
        /// <returns></returns>
        public static SortedList<int, List<LEFzuordnung>> AufFertigungsaufträgeAufteilen(IList<LEFzuordnung> inputList)
        {
            //nach faid sortieren und nur durchlauf-Zuordnungen (nicht Belegpos) ausgeben

            List<LEFzuordnung> faidSortedList = LEFzuordnung.QuickSortNachZugehörigkeit(inputList, LEFzugehörigkeit.AUFTRAG, true, true);

            // Same grouping, keyed by FertigungsauftragID, over the AUFTRAG sort. That sort keeps
            // only entries with a non-zero faID and a machine or storage place and orders them by
            // faID, then position, then start.
            SortedList<int, List<LEFzuordnung>> outputLists = new SortedList<int, List<LEFzuordnung>>();

            List<LEFzuordnung> tmpList = null;
            int lastfaID = -1;
            foreach (LEFzuordnung lef in faidSortedList)
            {
                //für jeden neuen Fertigungsauftrag-Eintrag eine neue Liste erzeugen
                if (lastfaID != lef.FertigungsauftragID)
                {
                    tmpList = new List<LEFzuordnung>();
                    outputLists.Add(lef.FertigungsauftragID, tmpList);
                    lastfaID = lef.FertigungsauftragID;
                }

                tmpList.Add(lef);
            }

            return outputLists;
        }

        /// <summary>
        /// Erstellt zwei SortedLists auf Basis der belegten Maschinen und Tische und übergeben diese an lefzMaschinen und lefzAblagen
        /// </summary>
        /// <param name="inputList"></param>
        /// <param name="sortierenNachStartZeit"></param>
        /// <param name="lefzMaschinen"></param>
        /// <param name="lefzAblagen"></param>
        public static void AufZeichenObjekteAufteilen(IList<LEFzuordnung> inputList, bool sortierenNachStartZeit,
                                                        out SortedList<int, ListLEFzuordnung> lefzMaschinen, out SortedList<int, ListLEFzuordnung> lefzAblagen)
        {
            // Each entry goes into at most one list: a non-zero machine ID wins over the storage
            // ID, and entries with both IDs zero are left out. The SortedList keys are the IDs, so
            // the groups come out in ID order.
            lefzMaschinen = new SortedList<int, ListLEFzuordnung>();
            lefzAblagen = new SortedList<int, ListLEFzuordnung>();

            //jeden lefz nach den Maschinen/Ablagen sortiert in die Listen übergeben
            ListLEFzuordnung tmpList;
            foreach (LEFzuordnung lefz in inputList)
            {
                if (lefz.lefMaschineID != 0)
                {
                    if (!lefzMaschinen.TryGetValue(lefz.lefMaschineID, out tmpList))
                    {
                        tmpList = new ListLEFzuordnung();
                        lefzMaschinen.Add(lefz.lefMaschineID, tmpList);
                    }
                    tmpList.Add(lefz);
                }
                else if (lefz.lefAblageID != 0)
                {
                    if (!lefzAblagen.TryGetValue(lefz.lefAblageID, out tmpList))
                    {
                        tmpList = new ListLEFzuordnung();
                        lefzAblagen.Add(lefz.lefAblageID, tmpList);
                    }
                    tmpList.Add(lefz);
                }
            }

            // Each list is rebuilt in place with Clear and Add, so the ListLEFzuordnung objects
            // stored as values stay the same instances. Lists with one entry are already in order
            // and are skipped.
            if (sortierenNachStartZeit)
            {
                //nach Startzeit sortieren

                foreach (ListLEFzuordnung tmp in lefzMaschinen.Values)
                {
                    if (tmp.Count > 1)
                    {
                        List<LEFzuordnung> sortedList;

                        sortedList = LEFzuordnung.QuickSort(tmp, LEFsortierung.STARTZEIT);
                        tmp.Clear();
                        for (int i = 0; i < sortedList.Count; i++) tmp.Add(sortedList[i]);
                    }
                }

                foreach (ListLEFzuordnung tmp in lefzAblagen.Values)
                {
                    if (tmp.Count > 1)
                    {
                        List<LEFzuordnung> sortedList;

                        sortedList = LEFzuordnung.QuickSort(tmp, LEFsortierung.STARTZEIT);
                        tmp.Clear();
                        for (int i = 0; i < sortedList.Count; i++) tmp.Add(sortedList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Schneller sortieren (nach Startzeit)
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<LEFzuordnung> QuickSort(IList<LEFzuordnung> list, LEFsortierung sortierung)
        {
            // Three-way quicksort that returns a new list and leaves the input unchanged. The
            // pivot is the middle element, and entries equal to its key stay in input order
            // between the sorted smaller and larger parts. Example with start keys 5, 3, 5, 1: the
            // pivot at index 2 (key 5) gives left 3, 1, equal 5, 5 and an empty right part; the
            // left part sorts to 1, 3, so the result is 1, 3, 5, 5.
            List<LEFzuordnung> returnList = new List<LEFzuordnung>(list.Count);

            //hier nur den einzig möglichen Eintrag zurückgeben
            if (list.Count < 2)
            {
                if (list.Count == 1)
                    returnList.Add(list[0]);
            }
            else
            {
                DateTime compareZeit;
                // Any sortierung other than STARTZEIT or ENDEZEIT uses the midpoint key, the start
                // plus half the duration.
                if (sortierung == LEFsortierung.STARTZEIT)
                    compareZeit = list[list.Count >> 1].startZeitUTC;
                else if (sortierung == LEFsortierung.ENDEZEIT)
                    compareZeit = list[list.Count >> 1].endeZeitUTC;
                else
                    compareZeit = list[list.Count >> 1].startZeitUTC.AddMinutes((list[list.Count >> 1].endeZeitUTC - list[list.Count >> 1].startZeitUTC).TotalMinutes / 2);

                DateTime currZeit;
                List<LEFzuordnung> returnRight = new List<LEFzuordnung>(list.Count);
                List<LEFzuordnung> currList = new List<LEFzuordnung>(2); //gleiche Startzeiten

                //nach Kleiner, größer dem Compare wert überordnen
                for (int i = 0; i < list.Count; i++)
                {
                    if (sortierung == LEFsortierung.STARTZEIT)
                        currZeit = list[i].startZeitUTC;
                    else if (sortierung == LEFsortierung.ENDEZEIT)
                        currZeit = list[i].endeZeitUTC;
                    else
                        currZeit = list[i].startZeitUTC.AddMinutes((list[i].endeZeitUTC - list[i].startZeitUTC).TotalMinutes / 2);

                    if (currZeit < compareZeit)
                        returnList.Add(list[i]);
                    else if (currZeit > compareZeit)
                        returnRight.Add(list[i]);
                    else
                        currList.Add(list[i]);
                }

                // Parts with one or no entry need no recursion, and the equal part needs none
                // because all its keys match.
                if (returnList.Count > 1)
                    returnList = QuickSort(returnList, sortierung);
                returnList.AddRange(currList);

                if (returnRight.Count > 1)
                    returnRight = QuickSort(returnRight, sortierung);
                returnList.AddRange(returnRight);
            }

            return returnList;
        }

        /// <summary>
        /// Sortiert den vorhandenen lefz in die bestehende Liste sieht PositionAGinFA und Startzeit, bearbTyp ein
        /// </summary>
        /// <param name="list"></param>
        /// <param name="lefz"></param>
        public static void InsertSortiert(List<LEFzuordnung> list, LEFzuordnung lefz)
        {
            // Any entry with the same id is removed first, so calling this for an entry already in
            // the list moves it instead of adding a copy.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].id == lefz.id)
                    list.RemoveAt(i);
            }

            int currentInsertIndex, compPos;

            // A position that is not an integer counts as -1, so it sorts before numeric
            // positions.
            if (!int.TryParse(lefz.PositionAGinFA, out compPos))
                compPos = -1;

            // Finds the first slot where the new entry belongs: after every entry with a smaller
            // position, and among equal positions after those that start earlier. At equal
            // position and start it goes before an entry of the same processing type, or before
            // any entry if it is a Prüfung; with a different type it goes after. Example: with
            // positions 10, 20, 20, a new entry at 20 that starts before the first 20 is inserted
            // at index 1.
            for (currentInsertIndex = 0; currentInsertIndex < list.Count; currentInsertIndex++)
            {
                int currPos;
                if (!int.TryParse(list[currentInsertIndex].PositionAGinFA, out currPos))
                    currPos = -1;

                if (compPos > currPos)
                    continue;

                if (compPos == currPos && lefz.startZeitUTC > list[currentInsertIndex].startZeitUTC)
                {
                    continue;
                }

                if (compPos == currPos && lefz.startZeitUTC <= list[currentInsertIndex].startZeitUTC &&
                    (lefz.bearbTyp == list[currentInsertIndex].bearbTyp || lefz.bearbTyp == Bearbeitungstyp.Prüfung))
                {
                    break;
                }

                if (compPos == currPos && lefz.startZeitUTC < list[currentInsertIndex].startZeitUTC)
                    break;

                if (compPos < currPos)
                    break;
            }

            list.Insert(currentInsertIndex, lefz);

            // If the insert leaves any pair out of start-time order, the whole list is re-sorted
            // with QuickSortNachZugehörigkeit (IGNORIEREN, forward). That sort orders by position,
            // start and processing type and drops the entries its filter rejects, such as those
            // without a machine or storage place. The caller's list object is refilled, not
            // replaced.
            for (int i = 1; i < list.Count; i++)
            {
                if (list[i - 1].startZeitUTC > list[i].startZeitUTC)
                {
                    List<LEFzuordnung> neueList = QuickSortNachZugehörigkeit(list, LEFzugehörigkeit.IGNORIEREN, true, true);
                    list.Clear();
                    list.AddRange(neueList);
                    return;
                }
            }
        }

        /// <summary>
        /// Schneller sortieren (nach Startzeit)
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<LEFzuordnung> QuickSortNachZugehörigkeit(IList<LEFzuordnung> list, LEFzugehörigkeit zugehörigkeit, bool vorwärts, bool einträgeOhneMaschineOderAblageEntfernen)
        {
            // Three-way quicksort with a filter, returning a new list. In the partition loop,
            // AUFTRAG keeps entries with a non-zero faID, ANGEBOT keeps entries with faID 0 and a
            // non-zero belegPosID, and IGNORIEREN keeps both. With
            // einträgeOhneMaschineOderAblageEntfernen set, entries must also have a machine or
            // storage place. Rejected entries are dropped from the result.
            List<LEFzuordnung> returnList = new List<LEFzuordnung>(list.Count);

            //hier nur, falls vorhanden den einzig möglichen Eintrag zurückgeben
            if (list.Count < 2)
            {
                // A single entry is kept only if it passes the machine or storage check (or the
                // flag is off) and matches zugehörigkeit. Here AUFTRAG requires a machine or
                // storage place regardless of the flag, and ANGEBOT accepts any belegPosID of 0 or
                // more.
                if (list.Count == 1 && ((list[0].lefAblageID > 0 || list[0].LefMaschineID > 0)
                    || !einträgeOhneMaschineOderAblageEntfernen)
                    && ((zugehörigkeit == LEFzugehörigkeit.AUFTRAG && list[0].faID > 0 && (list[0].lefAblageID > 0 || list[0].LefMaschineID > 0))
                        || (zugehörigkeit == LEFzugehörigkeit.ANGEBOT && list[0].faID == 0 && list[0].belegPosID >= 0 && (list[0].lefAblageID > 0 || list[0].LefMaschineID > 0))
                        || zugehörigkeit == LEFzugehörigkeit.IGNORIEREN))

                    returnList.Add(list[0]);
            }
            else
            {
                // The pivot is the middle entry, and its faID, belegPosID and position are read
                // once. Its keys are used even if the pivot itself fails the filter.
                int compareIndex = list.Count >> 1;

                int compFaid, compBelegPos;
                compFaid = list[compareIndex].faID;
                compBelegPos = list[compareIndex].belegPosID;

                int compPos;
                if (!int.TryParse(list[compareIndex].PositionAGinFA, out compPos))
                    compPos = -1;

                List<LEFzuordnung> returnRight = new List<LEFzuordnung>(list.Count);
                List<LEFzuordnung> currList = new List<LEFzuordnung>(2); //gleiche Startzeiten

                //nach Kleiner, größer dem Compare wert überordnen
                for (int i = 0; i < list.Count; i++)
                {
                    //packe nur die Objekte in das jeweilige Array, welches Zugehörig zum Faktor ist
                    if ((zugehörigkeit != LEFzugehörigkeit.ANGEBOT && list[i].faID != 0 && ((list[i].lefAblageID > 0 || list[i].LefMaschineID > 0) || !einträgeOhneMaschineOderAblageEntfernen))
                        || (zugehörigkeit != LEFzugehörigkeit.AUFTRAG && list[i].belegPosID != 0 && list[i].faID == 0 && ((list[i].lefAblageID > 0 || list[i].LefMaschineID > 0) || !einträgeOhneMaschineOderAblageEntfernen)))
                    {
                        // Key order: AUFTRAG compares faID first and ANGEBOT compares belegPosID
                        // first; IGNORIEREN skips both. Ties fall through to the numeric position
                        // (non-integers count as -1), then the start time, then the processing
                        // type.
                        if (zugehörigkeit == LEFzugehörigkeit.AUFTRAG)
                        {
                            if (compFaid < list[i].faID)
                            {
                                returnRight.Add(list[i]);
                                continue;
                            }

                            if (compFaid > list[i].faID)
                            {
                                returnList.Add(list[i]);
                                continue;
                            }
                        }
                        else if (zugehörigkeit == LEFzugehörigkeit.ANGEBOT)
                        {
                            if (compBelegPos < list[i].belegPosID)
                            {
                                returnRight.Add(list[i]);
                                continue;
                            }

                            if (compBelegPos > list[i].belegPosID)
                            {
                                returnList.Add(list[i]);
                                continue;
                            }
                        }

                        int currPos;
                        if (!int.TryParse(list[i].PositionAGinFA, out currPos))
                            currPos = -1;

                        if (compPos > currPos)
                            returnList.Add(list[i]);
                        else if (compPos < currPos)
                            returnRight.Add(list[i]);
                        else if (list[compareIndex].startZeitUTC < list[i].startZeitUTC)
                            returnRight.Add(list[i]);
                        else if (list[compareIndex].startZeitUTC > list[i].startZeitUTC)
                            returnList.Add(list[i]);
                        else if (list[compareIndex].bearbTyp != list[i].bearbTyp)
                        {
                            // At equal position and start, an entry of a different type goes
                            // before a Durchlauf pivot and after any other pivot, so with two
                            // types the Durchlauf entries come last.
                            if (list[compareIndex].bearbTyp == Bearbeitungstyp.Durchlauf)
                                returnList.Add(list[i]);
                            else
                                returnRight.Add(list[i]);
                        }
                        else
                        {
                            // Only entries that match the pivot on every key go into the equal
                            // part, in input order.
                            currList.Add(list[i]);
                            continue;
                        }
                    }
                }

                if (returnList.Count > 1)
                    returnList = QuickSortNachZugehörigkeit(returnList, zugehörigkeit, vorwärts, einträgeOhneMaschineOderAblageEntfernen);
                if (returnRight.Count > 1)
                    returnRight = QuickSortNachZugehörigkeit(returnRight, zugehörigkeit, vorwärts, einträgeOhneMaschineOderAblageEntfernen);

                // For backward order the parts are joined as right, equal, left. The recursive
                // calls already returned their parts reversed, so the whole result is descending.
                if (!vorwärts)
                {
                    returnRight.AddRange(currList);
                    returnRight.AddRange(returnList);
                    return returnRight;
                }

                returnList.AddRange(currList);
                returnList.AddRange(returnRight);
            }

            return returnList;
        }
        #endregion

        #region IFertigungsauftragGetter Members
        /// <summary>
        /// Gibt den Fertigungsauftrag per ID aus (-> erspart das holen des Fertigungaufträge beim Erzeugen)
        /// </summary>
        /// <param name="faid"></param>
        /// <returns></returns>
        public Fertigungsauftrag GetFertigungsauftrag(int faid)
        {
            // Returns the cached order when its ID matches faid, otherwise loads it through
            // faGetter.
            if (this.fertigungsauftrag != null
                && this.fertigungsauftrag.ID == faid)
                return fertigungsauftrag;
            return faGetter.GetFertigungsauftrag(faid);
        }
        #endregion
	}
}
