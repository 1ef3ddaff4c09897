/*
 * Draws one labelled cell of a time bar: a white box with a black border and centred text, plus
 * grey 06:00, 12:00 and 18:00 labels near its right edge in the Tag_groß mode. Each cell keeps its
 * rectangle in unscrolled coordinates. Draw subtracts the caller's horizontal offset and skips
 * cells that lie outside the visible width, and Hilfslinien returns the X positions where guide
 * lines belong. ZeitleistenObjektCollection holds the cells in ascending X order, finds the index
 * range that overlaps a view with a binary search followed by two linear scans, and disposes its
 * cells when it is cleared.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public class ZeitleistenObjekt : IDisposable
    {
        /// <summary>
        /// The static pen, brush and StringFormat are shared by all instances. Dispose releases
        /// only textBrush and textBrush2.
        /// </summary>
        private static Pen penBlack = new Pen(new SolidBrush(Color.Black), 1.0f);
        private static SolidBrush brushWhite = new SolidBrush(Color.White);
        /// <summary>
        /// Created by the first constructor call and then reused by every instance: no wrapping,
        /// text centred both ways.
        /// </summary>
        private static StringFormat stringFormat = null;
        private String bezeichnung;
        private int fontSize;
        private Rectangle rect;
        private SolidBrush textBrush;
        private SolidBrush textBrush2 = new SolidBrush(Color.DarkGray);
        private Anzeigemodus.Art anzeigeModus;
        private DateTime startZeit;
        private bool disposed;


        public ZeitleistenObjekt(
            int x, int y, int width, int height,
            String bezeichnung,
            DateTime startZeit,
            int fontSize, Color fontColor, Anzeigemodus.Art anzeigeModus)
        {
            // The rectangle is in unscrolled coordinates; Draw and the collection's range search
            // apply the scroll offset themselves.
            this.rect = new Rectangle(x, y, width, height);
            this.bezeichnung = bezeichnung;
            this.fontSize = fontSize;
            this.textBrush = new SolidBrush(fontColor);
            this.anzeigeModus = anzeigeModus;
            this.startZeit = startZeit;
            if (stringFormat == null)
            {
                stringFormat = new StringFormat();
                stringFormat.FormatFlags = StringFormatFlags.NoWrap;
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.LineAlignment = StringAlignment.Center;
            }
        }

        public Rectangle BoundingRectangle
        {
            get
            {
                return rect;
            }
        }

        public DateTime StartZeit
        {
            get
            {
                return startZeit;
            }
        }

        public List<int> Hilfslinien
        {
            get
            {
                List<int> retval = new List<int>();
                // In Stunde_klein mode the leading line is drawn only for hours 0, 6, 12 and 18;
                // in every other mode each cell contributes its left edge.
                if (anzeigeModus != Anzeigemodus.Art.Stunde_klein || startZeit.Hour % 6 == 0)
                {
                    retval.Add(rect.X);
                }
                if (this.anzeigeModus == Anzeigemodus.Art.Woche_groß || this.anzeigeModus == Anzeigemodus.Art.Woche_mittel)
                {
                    for (int i = 1; i < 7; i++)
                    {
                        // Up to six inner lines spaced 12 times the mode's integer value. With
                        // rect.X = 100 and a value m, the lines fall at 100+12m, 100+24m and so
                        // on, each kept only while i*12m plus one more m still fits inside Width.
                        if (i * (int)this.anzeigeModus * 12 + (int)this.anzeigeModus < rect.Width)
                        {
                            retval.Add(rect.X + i * (int)this.anzeigeModus * 12);
                        }
                    }
                }
                else if (this.anzeigeModus == Anzeigemodus.Art.Tag_groß)
                {
                    for (int i = -3; i < 0; i++)
                    {
                        // i runs from -3 to -1, giving three lines at Width-3m, Width-2m and
                        // Width-m from the left edge, where m is the mode's integer value.
                        retval.Add(rect.X + rect.Width + i * (int)this.anzeigeModus * 3);
                    }
                }
                return retval;
            }
        }

        //.................................................................
        public void Draw(Graphics g, int offsetX, int imageDrawWidth)
        {
            // Skips cells with no width and cells entirely left or right of the window;
            // imageDrawWidth is taken relative to the already shifted X.
            if (rect.Width < 1 || rect.X - offsetX > imageDrawWidth || rect.X - offsetX + rect.Width < 0)
            {
                return;// nicht im sichtbaren Bereich
            }

            using (Font font = new Font("Arial", this.fontSize))
            {
                // Shifted up by one pixel so the borders of adjacent rows overlap instead of
                // doubling.
                Rectangle obj = new Rectangle(rect.X - offsetX, rect.Y - 1, rect.Width, rect.Height);
                // In Tag_groß mode the label uses only the top part, leaving the bottom 16 pixels
                // for the hour labels.
                Rectangle textRect = anzeigeModus == Anzeigemodus.Art.Tag_groß ?
                                            new Rectangle(rect.X - offsetX, rect.Y, rect.Width, rect.Height - 16) :
                                            obj;

                g.FillRectangle(brushWhite, obj);
                g.DrawRectangle(penBlack, obj);

                g.DrawString(bezeichnung, font, this.textBrush, textRect, stringFormat);

                if (anzeigeModus == Anzeigemodus.Art.Tag_groß)
                {
                    // Three 108-pixel boxes laid out from right to left: 18:00 starts at
                    // Width-162, 12:00 at Width-270 and 06:00 at Width-378, all relative to the
                    // shifted X.
                    textRect = new Rectangle(rect.X - offsetX + rect.Width - 162, rect.Y + 16, 108, rect.Height - 16);
                    g.DrawString("18:00", font, this.textBrush2, textRect, stringFormat);

                    textRect.X -= 108;
                    g.DrawString("12:00", font, this.textBrush2, textRect, stringFormat);

                    textRect.X -= 108;
                    g.DrawString("06:00", font, this.textBrush2, textRect, stringFormat);
                }
            }
        }

        //.................................................................
        public void Dispose()
        {
            // Repeated calls are harmless; the shared static objects stay alive for other
            // instances.
            if (!this.disposed)
            {
                this.textBrush.Dispose();
                this.textBrush2.Dispose();
            }
            this.disposed = true;
        }
    }

    //#####################################################################
    public class ZeitleistenObjektCollection : List<ZeitleistenObjekt>, IDisposable
    {
        public int Width;
        public int AnzeigeBereichStartIndex;
        public int AnzeigeBereichEndeIndex;

        /// <summary>
        /// Füllt AnzeigeBereichStartIndex und -EndeIndex.
        /// Geht hierbei davon aus, dass alle Elemente sortiert aufsteigend nach ihrer X-Koordinate sind.
        /// </summary>
        public bool ErmittleAnzeigeBereich(int offsetX, int width)
        {
            // Both indices stay -1 whenever the method returns false.
            AnzeigeBereichStartIndex = -1;
            AnzeigeBereichEndeIndex = -1;

            if (this.Count == 0 || width <= 0)
            {
                return false;
            }

            int imageDrawWidth = offsetX + width;

            {
                Rectangle last = this[this.Count - 1].BoundingRectangle;
                // Fast exit when the last cell ends before the view or the first cell starts after
                // it; this relies on the cells being sorted by X.
                if (last.X + last.Width < offsetX || this[0].BoundingRectangle.X > imageDrawWidth)
                {
                    return false;//keine Daten sichtbar
                }
            }

            //Binäre Suche
            int right = 0;
            // right is the low bound and left is the high bound of the search.
            int left = this.Count - 1;

            int mid = 0;
            // The loop stops when the midpoint no longer changes, or when the break below finds a
            // cell overlapping the view.
            while (mid != (right + left) >> 1)
            {
                mid = (right + left) >> 1;

                Rectangle r = this[mid].BoundingRectangle;

                // The cell ends before the view, so the search moves toward higher indices.
                if (r.X + r.Width < offsetX)
                {
                    right = mid;
                }
                else if (r.X <= imageDrawWidth)
                {
                    // Any overlapping cell will do as the starting point; the two scans below
                    // widen the range from it.
                    break;
                }
                else
                {
                    left = mid;
                }
            }

            // Defaults used when a scan reaches the end of the list without finding a cell outside
            // the view.
            AnzeigeBereichStartIndex = 0;
            AnzeigeBereichEndeIndex = this.Count - 1;


            // Example: cells at X = 0, 100, 200, 300, each 100 wide, with offsetX 150 and width
            // 100 (imageDrawWidth 250). mid is 1; scanning down, cell 0 ends at 100 < 150, so the
            // start index is 1.
            for (int i = mid; i >= 0; i--)
            {
                Rectangle r = this[i].BoundingRectangle;
                if (r.X + r.Width < offsetX)
                {
                    AnzeigeBereichStartIndex = i + 1;
                    break;
                }
            }

            // In the same example, cell 3 starts at 300 > 250, so the end index is 2.
            for (int i = mid; i < this.Count; i++)
            {
                Rectangle r = this[i].BoundingRectangle;
                if (r.X > imageDrawWidth)
                {
                    AnzeigeBereichEndeIndex = i - 1;
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// This hides List.Clear rather than overriding it, so the cells are disposed only when
        /// Clear is called through this type.
        /// </summary>
        public void Clear()
        {
            foreach (ZeitleistenObjekt zo in this)
            {
                zo.Dispose();
            }
            base.Clear();
        }

        //.................................................................
        public void Dispose()
        {
            // Disposing the collection disposes and removes all cells.
            this.Clear();
        }
    }
}
