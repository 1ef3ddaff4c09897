/*
 * Time-axis header cells for the scheduling board. Each ZeitleistenObjekt is one labelled cell
 * with a fixed pixel rectangle and start time; it draws itself and reports where vertical guide
 * lines go for its display mode. ZeitleistenObjektCollection holds the cells and finds, by binary
 * search, the index range of cells visible in a horizontal scroll window. Clearing or disposing
 * the collection disposes every cell.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Controls
{
    public class ZeitleistenObjekt : IDisposable
    {
        #region Initialisierung
        private static Pen penBlack = new Pen(new SolidBrush(Color.Black), 1);
        private static SolidBrush brushWhite = new SolidBrush(Color.White);
        /// <summary>
        /// Created by the first constructor and then shared by all instances for centered,
        /// non-wrapping text.
        /// </summary>
        private static StringFormat stringFormat = null;

        private string bezeichnung;
        private int fontSize;
        private SolidBrush textBrush;
        private SolidBrush textBrush2 = new SolidBrush(Color.DarkGray);
        /// <summary>
        /// Cell area in content pixels; Draw subtracts the scroll offset from X.
        /// </summary>
        private Rectangle rect;
        private Anzeigemodus.Art anzeigeModus;
        private System.DateTime startZeit;
        private bool disposed = false;

        public ZeitleistenObjekt(int x, int y, int width, int height, string bezeichnung,
            System.DateTime startZeit, int fontSize, Color fontColor, Anzeigemodus.Art anzeigeModus)
        {
            rect = new Rectangle(x, y, width, height);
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
        #endregion

        #region public und glocale Properties

        public Rectangle BoundingRectangle
        {
            get { return rect; }
        }

        public System.DateTime StartZeit
        {
            get { return startZeit; }
        }
	

        /// <summary>
        /// Guide line X positions in content pixels. The left edge is always included, except in
        /// Stunde_klein, where only cells starting at an hour divisible by 6 get one. Week modes
        /// add up to six inner lines spaced 12 times the mode's numeric value, each kept only if it
        /// plus that value fits in the width. Tag_groß adds three lines spaced 3 times that value
        /// back from the right edge.
        /// </summary>
        public List<int> Hilfslinien
        {
            get {
                List<int> z = new List<int>();
                if (anzeigeModus != Anzeigemodus.Art.Stunde_klein || startZeit.Hour % 6 == 0)
                    z.Add(rect.X);
                if (anzeigeModus == Anzeigemodus.Art.Woche_groß || anzeigeModus == Anzeigemodus.Art.Woche_mittel)
                {
                    for (int i = 1; i < 7; i++)
                        if (i * (int)anzeigeModus * 12 + (int)anzeigeModus < rect.Width)
                            z.Add(rect.X + i * (int)anzeigeModus * 12);
                }
                else if (anzeigeModus == Anzeigemodus.Art.Tag_groß)
                {
                    for (int i = -3; i < 0; i++)
                        z.Add(rect.X + rect.Width + i * (int)anzeigeModus * 3);
                }
                return z;
            }
        }
	

        #endregion

        #region public und lokale Methoden

        public void Draw(Graphics g, int offsetX, int imageDrawWidth)
        {
            // Skips empty cells and cells wholly left or right of the visible strip of width
            // imageDrawWidth.
            if (rect.Width < 1 || rect.X - offsetX > imageDrawWidth || rect.X - offsetX + rect.Width < 0)
                return;
            // The font is created per call at fontSize and disposed afterwards.
            using (Font font = new Font("Arial", fontSize))
            {
                // Shifted up one pixel relative to rect.
                Rectangle rect2 = new Rectangle(rect.X - offsetX, rect.Y - 1, rect.Width, rect.Height);
                // In Tag_groß the main label leaves out the bottom 16 px of the cell.
                Rectangle textRect = anzeigeModus == Anzeigemodus.Art.Tag_groß ? new Rectangle(rect.X - offsetX, rect.Y, rect.Width, rect.Height - 16) : rect2;
                g.FillRectangle(brushWhite, rect2);
                g.DrawRectangle(penBlack, rect2);
                g.DrawString(bezeichnung, font, textBrush, textRect, stringFormat);
                if (anzeigeModus == Anzeigemodus.Art.Tag_groß)
                {
                    // Hour labels in 108 px boxes, in dark gray: the 18:00 box ends 54 px before
                    // the right edge, and 12:00 and 06:00 each sit 108 px further left.
                    textRect = new Rectangle(rect.X - offsetX + rect.Width - 108 - 54, rect.Y + 16, 108, rect.Height - 16);
                    g.DrawString("18:00", font, textBrush2, textRect, stringFormat);
                    textRect.X -= 108;
                    g.DrawString("12:00", font, textBrush2, textRect, stringFormat);
                    textRect.X -= 108;
                    g.DrawString("06:00", font, textBrush2, textRect, stringFormat);
                }
            }
        }

        #endregion

        #region Interfacemethoden von IDisposable

        public void Dispose()
        {
            // Only textBrush and textBrush2 are per instance. The static pen, brush and format are shared and stay
            // alive.
            if (!disposed)
            {
                textBrush.Dispose();
                textBrush2.Dispose();
            }
            // The flag stops a second call from disposing the brushes again.
            disposed = true;
        }

        #endregion
    }

    /// <summary>
    /// Cells are expected in ascending X order; the index fields hold the result of the last
    /// ErmittleAnzeigeBereich call.
    /// </summary>
    public class ZeitleistenObjektCollection : List<ZeitleistenObjekt>, IDisposable
    {
        public int Width;
        public int AnzeigeBereichStartIndex;
        public int AnzeigeBereichEndeIndex;

        /// <summary>
        /// Finds the index range of cells overlapping offsetX to offsetX + width, with touching
        /// edges counted. Returns false with both indices -1 when the list is empty, width is not
        /// positive or all cells lie outside. Otherwise a binary search finds a visible cell and
        /// two walks extend to the range ends. With ten 100 px cells from X 0, offsetX 250 and
        /// width 300, middle cell 4 is visible and the walks give indices 2 to 5.
        /// </summary>
        public bool ErmittleAnzeigeBereich(int offsetX, int width)
        {
            AnzeigeBereichStartIndex = -1;
            AnzeigeBereichEndeIndex = -1;

            if (this.Count == 0 || width <= 0)
                return false;

            int anzeigeEndePixels = offsetX + width;

            Rectangle rect;
            
            rect = (this[this.Count - 1]).BoundingRectangle;
            if (rect.X + rect.Width < offsetX || this[0].BoundingRectangle.X > anzeigeEndePixels)
                return false;

            // Binärsuche
            int anzeigeBereichUntergrenzeIndex = 0, anzeigeBereichObergrenzeIndex = this.Count - 1;
            int indexBereichAktuelleMitte = 0;
            // Stops when a middle cell overlaps the window or the midpoint no longer moves.
            while(indexBereichAktuelleMitte != ((anzeigeBereichUntergrenzeIndex + anzeigeBereichObergrenzeIndex) >> 1))
            {
                indexBereichAktuelleMitte = (anzeigeBereichUntergrenzeIndex + anzeigeBereichObergrenzeIndex) >> 1;
                rect = (this[indexBereichAktuelleMitte]).BoundingRectangle;
                if (rect.X + rect.Width < offsetX)
                    anzeigeBereichUntergrenzeIndex = indexBereichAktuelleMitte;
                else if (rect.X > anzeigeEndePixels)
                    anzeigeBereichObergrenzeIndex = indexBereichAktuelleMitte;
                else
                    break;
            }

            // These defaults stay when a walk reaches the list end without leaving the window.
            AnzeigeBereichStartIndex = 0;
            AnzeigeBereichEndeIndex = this.Count - 1;

            // suche Anzeigebereichstartgrenze
            for (int i = indexBereichAktuelleMitte; i >= 0; i--)
            {
                rect = (this[i]).BoundingRectangle;
                if (rect.X + rect.Width < offsetX)
                {
                    AnzeigeBereichStartIndex = i + 1;
                    break;
                }
            }
            // suche Anzeigebereichendegrenze
            for (int i = indexBereichAktuelleMitte; i < this.Count; i++)
            {
                rect = (this[i]).BoundingRectangle;
                if (rect.X > anzeigeEndePixels)
                {
                    AnzeigeBereichEndeIndex = i - 1;
                    break;
                }
            }

            return true;
        }


        #region Interfacemethoden von IDisposable

        /// <summary>
        /// Hides List.Clear so every cell is disposed before removal; calls through a List
        /// reference bypass that.
        /// </summary>
        public new void Clear()
        {
            foreach (ZeitleistenObjekt zo in this)
                zo.Dispose();
            base.Clear();
        }



        /// <summary>
        /// Leaves the collection empty and still usable.
        /// </summary>
        public void Dispose()
        {
            this.Clear();
        }


        #endregion
    }
}
