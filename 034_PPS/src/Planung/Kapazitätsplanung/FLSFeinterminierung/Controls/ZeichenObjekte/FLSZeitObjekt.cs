/// <summary>
/// Klasse zur Darstellung von Zeitwerten auf der FeingantterPane
/// </summary>

using System;
using System.Drawing;
using System.Collections.Generic;


namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte
{
	/// <summary>
	/// Zeichenobjekt was nur Zeit anzeigt
	/// </summary>
	public class FLSZeitObjekt : IDisposable, IZeichenobjekt
    {

        /// <summary>
        /// Position in content coordinates, before horizontal scrolling. Draw subtracts offSetX,
        /// while boundingRec and Hilfslinien return it unshifted.
        /// </summary>
        Rectangle rectangle;
		string beziechnung;
		/// <summary>
		/// A new Arial font of this size is created and disposed on every Draw call.
		/// </summary>
		int fontSize;
		SolidBrush textBrush;
        /// <summary>
        /// Grey brush for the 06:00, 12:00 and 18:00 labels in Tag_groß mode; Dispose
        /// releases it.
        /// </summary>
        SolidBrush textBrush2  = new SolidBrush(Color.DarkGray);	

        /// <summary>
        /// These static pens, brushes and the string format are shared by all instances, so Dispose
        /// never releases them.
        /// </summary>
        static Pen  penBlack      = new Pen(new SolidBrush(Color.Black), 1);
        static SolidBrush brushWhite  = new SolidBrush(Color.White);
        static  StringFormat stringFormat = null;

        /// <summary>
        /// Besides choosing the layout, the enum's integer value is used as a pixel scale in
        /// Hilfslinien.
        /// </summary>
        Anzeigemodus.Art zeitanzeigemodus;
		DateTime startZeit;

		bool disposed;

        #region Konstruktoren 
		/// <summary>
		/// übergibt die Daten des zu zeichnenden Zeitbalkens
		/// </summary>
		/// <param name="x">linke position des Zeitbalkens</param>
		/// <param name="y">oberste position des Zeitbalkens</param>
		/// <param name="width">Breite des Zeitbalkens</param>
		/// <param name="height">Höhe des Ziebalkens</param>
		/// <param name="bez">anzuzeigender Text des Zeiobjekts</param>
		/// <param name="fontSize">schriftgröße des anzuzeigenden Textes</param>
		/// <param name="fontColor">Farbe der Schrift des anzuzeigenden Textes</param>
		public FLSZeitObjekt(int x, int y, int width, int height, string bez, DateTime startZeit, int fontSize, Color fontColor,
			Anzeigemodus.Art anzeigemodus)
		{
			rectangle = new Rectangle(x, y, width, height);
			this.beziechnung = bez;
			this.fontSize = fontSize;
			textBrush = new SolidBrush(fontColor);			
			zeitanzeigemodus = anzeigemodus;
			this.startZeit = startZeit;

            // The first constructor call creates the shared single-line, centred format, and all
            // later instances reuse it.
            if (stringFormat == null)
            {
                stringFormat = new StringFormat();
                stringFormat.FormatFlags = StringFormatFlags.NoWrap;
                stringFormat.Alignment = StringAlignment.Center; // horizontal
                stringFormat.LineAlignment = StringAlignment.Center;  // vertical
            }
		}
		#endregion

        #region Methoden
		/// <summary>
		/// zeichnet den Kasten und die innenliegede Schrift
		/// </summary>
		/// <param name="g">Zeichenobjekt</param>
		public void Draw(Graphics g, int offSetX, int drawWidth)
		{
			// Zero or negative widths draw nothing.
			if(rectangle.Width < 1)
				return;

			// Horizontal culling in screen coordinates. For example, X 500, offSetX 100 and
			// drawWidth 300 give 400 > 300, so nothing is drawn.
			if(rectangle.X - offSetX > drawWidth || rectangle.X - offSetX + rectangle.Width < 0)
				return;
			
            using(Font fontArial = new Font("Arial", fontSize))
            {
			    // Kasten zeichnen


                Rectangle r1 = new Rectangle(rectangle.X - offSetX,
				    rectangle.Y - 1,
				    rectangle.Width,
				    rectangle.Height);

                // In Tag_groß the main label is centred in the area above the bottom 16 pixels.
                // Otherwise it uses the full box, which is shifted up one pixel.
                Rectangle tarea = zeitanzeigemodus == Anzeigemodus.Art.Tag_groß ? 
                    new Rectangle(rectangle.X - offSetX, rectangle.Y,
                    rectangle.Width,
                    rectangle.Height - 16) : r1;

			    g.FillRectangle(brushWhite, r1);
			    g.DrawRectangle(penBlack, r1);
									
			    g.DrawString(beziechnung, fontArial, textBrush , tarea, stringFormat);

                if (zeitanzeigemodus == Anzeigemodus.Art.Tag_groß)
                {
                    // Three 108-pixel cells are stepped left from the right edge. Their centres
                    // sit 108, 216 and 324 pixels left of it, for 18:00, 12:00 and 06:00.
                    Rectangle r = new Rectangle(
                            rectangle.X - offSetX +rectangle.Width - 162,
                            rectangle.Y + 16,
                            108,
                            rectangle.Height - 16);

                    g.DrawString("18:00", fontArial, textBrush2, r, stringFormat);

                    r.X -= 108;
                    g.DrawString("12:00", fontArial, textBrush2, r, stringFormat);
                    r.X -= 108;
                    g.DrawString("06:00", fontArial, textBrush2, r, stringFormat);
                }
            }
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Only the two instance brushes are released. The disposed flag turns repeated calls into
		/// no-ops.
		/// </summary>
		public void Dispose()
		{
			if(disposed == false)
			{
                textBrush.Dispose();
                textBrush2.Dispose();
			}

			disposed = true;
		}

		#endregion

		
		public Rectangle boundingRec
		{
			get
			{
				return rectangle;
			}
		}

		public DateTime startTime
		{
			get{ return startZeit; }
		}

        /// <summary>
        /// Returns x positions for vertical helper lines in content coordinates, without any scroll
        /// offset.
        /// </summary>
        public List<int> Hilfslinien
        {
            get
            {
                List<int> list = new List<int>();

                // In Stunde_klein only hours divisible by 6 get a line at the left edge, so 06:00
                // does and 07:00 does not. All other modes always get it.
                if (zeitanzeigemodus != Anzeigemodus.Art.Stunde_klein
                    || startZeit.Hour % 6 == 0)
                    list.Add(rectangle.X);

                if (zeitanzeigemodus == Anzeigemodus.Art.Woche_groß ||
                    zeitanzeigemodus == Anzeigemodus.Art.Woche_mittel)
                {
                    // Lines are spaced at 12 times the mode value m. Line i is added only while
                    // i·12m + m is below the width. If m were 4 with width 300, i = 6 gives 292 <
                    // 300 and is kept.
                    for (int i = 1; i < 7; i++)
                    {
                        if (i * ((int)zeitanzeigemodus) * 12 + ((int)zeitanzeigemodus) < rectangle.Width)
                            list.Add(rectangle.X + i * ((int)zeitanzeigemodus) * 12);
                    }
                }
                else if (zeitanzeigemodus == Anzeigemodus.Art.Tag_groß)
                {
                    for(int i = -3; i < 0; i++)
                        list.Add(rectangle.X + rectangle.Width + i * ((int)zeitanzeigemodus)*3);
                }
                return list;
            }
        }
	}
}
