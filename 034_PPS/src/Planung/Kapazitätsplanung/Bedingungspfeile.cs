/*
 * Builds and draws an orthogonal dependency arrow from the right side of one chart bar to the left
 * side of another. The constructor only records the two DrawObjects; CreatePfeil then computes
 * seven line segments from their bounding rectangles, and Draw paints them. Each of the five path
 * segments starts where the previous one ends, so the builder methods must run in the order
 * CreatePfeil calls them, and CreatePfeil has to run again whenever either bar moves.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PPS.Planung.Kapazitätsplanung
{
    /// <summary>
    /// Zusammenfassung für Bedingungspfeile.
    /// </summary>
    public class Bedingungspfeile
    {
        /// <summary>
        /// Path segments in drawing order, followed by the two strokes of the head; all stay null
        /// until CreatePfeil runs.
        /// </summary>
        private Linie pfeilSource;
        private Linie pfeilDown1;
        private Linie pfeilHorizontal;
        private Linie pfeilDown2;
        private Linie pfeilDestination;
		private Linie pfeilKopfOben;
		private Linie pfeilKopfUnten;

		private DrawObject von, nach;
		private Spaltenobjekt so;

		/// <summary>
		/// Only stores the endpoints, so the ID properties work at once, but Draw does not work
		/// until CreatePfeil has built the segments.
		/// </summary>
		public Bedingungspfeile(DrawObject von, DrawObject nach)
		{
			this.von = von;
			this.nach = nach;
		}

		public int SourceDrawObjectID
		{
			get
			{
				return this.von.ID;
			}
		}
		public int DestinationDrawObjectID
		{
			get
			{
				return this.nach.ID;
			}
		}

		public void CreatePfeil(DrawObject von, DrawObject nach, Spaltenobjekt so)
		{
			this.von = von;
			this.nach = nach;
			this.so = so;

			pfeilSource = PfeilSourceErzeugen();
			pfeilDown1 = PfeilDown1Erzeugen();
			pfeilHorizontal = PfeilHorizontalErzeugen();
			pfeilDown2 = PfeilDown2Erzeugen();
			pfeilDestination = PfeilDestinationErzeugen();
			pfeilKopfOben = PfeilKopfObenErzeugen();
			pfeilKopfUnten = PfeilKopfUntenErzeugen();
		}

		private Linie PfeilSourceErzeugen()
		{
			// Starts 2 px right of the source bar's right edge at its vertical middle and runs 10
			// px further right; a bar at (100,20) sized 50x10 gives (152,25) to (162,25).
			int x=von.boundingRect.Location.X + von.boundingRect.Width + 2;
			int y=von.boundingRect.Location.Y + (von.boundingRect.Height / 2);
			Point p1 = new Point(x, y);

			x=x + 10;
			Point p2 = new Point(x, y);

			return new Linie(p1, p2);
		}

		private Linie PfeilDown1Erzeugen()
		{
			int x = pfeilSource.Punkt2.X;
			// Runs vertically to 5 px above the destination's top, so the horizontal leg passes
			// just over the destination bar; with its top at 40 this leg ends at (162,35).
			int y = nach.boundingRect.Top-5;
			Point p2 = new Point(x, y);

			return new Linie(pfeilSource.Punkt2, p2);
		}

		private Linie PfeilHorizontalErzeugen()
		{
			// Stops 10 px left of the destination's left edge, leaving room for the final descent
			// and the head.
			int x = nach.boundingRect.Location.X-10;
			int y = pfeilDown1.Punkt2.Y;
			Point p2 = new Point(x, y);

			return new Linie(pfeilDown1.Punkt2, p2);
		}

		private Linie PfeilDown2Erzeugen()
		{
			int x = pfeilHorizontal.Punkt2.X;
			int y = nach.boundingRect.Location.Y + (nach.boundingRect.Height / 2);
			Point p2 = new Point(x, y);

			return new Linie(pfeilHorizontal.Punkt2, p2);
		}

		private Linie PfeilDestinationErzeugen()
		{
			// Ends 2 px short of the destination's left edge; this end point is the arrow tip.
			int x = nach.boundingRect.Location.X - 2;
			int y = pfeilDown2.Punkt2.Y;
			Point p2 = new Point(x, y);

			return new Linie(pfeilDown2.Punkt2, p2);
		}

		private Linie PfeilKopfObenErzeugen()
		{
			// Both head strokes go 6 px left and 6 px up or down from the tip, forming an open V
			// that points right.
			int a = 6;
			int x = pfeilDestination.Punkt2.X - a;
			int y = pfeilDestination.Punkt2.Y - a;
			Point p2 = new Point(x, y);

			return new Linie(pfeilDestination.Punkt2, p2);
		}

		private Linie PfeilKopfUntenErzeugen()
		{
			int a = 6;
			int x = pfeilDestination.Punkt2.X - a;
			int y = pfeilDestination.Punkt2.Y + a;
			Point p2 = new Point(x, y);

			return new Linie(pfeilDestination.Punkt2, p2);
		}

		/// <summary>
		/// Requires CreatePfeil to have run first; otherwise the segments are null. One 2 px
		/// green pen is created per call and shared by all segments.
		/// </summary>
		public void Draw(Graphics g)
		{
			using (Pen pen = new Pen(Color.Green, 2))
			{
				g.DrawLine(pen, pfeilSource.Punkt1, pfeilSource.Punkt2);
				g.DrawLine(pen, pfeilDown1.Punkt1, pfeilDown1.Punkt2);
				g.DrawLine(pen, pfeilHorizontal.Punkt1, pfeilHorizontal.Punkt2);
				g.DrawLine(pen, pfeilDown2.Punkt1, pfeilDown2.Punkt2);
				g.DrawLine(pen, pfeilDestination.Punkt1, pfeilDestination.Punkt2);
				g.DrawLine(pen, pfeilKopfOben.Punkt1, pfeilKopfOben.Punkt2);
				g.DrawLine(pen, pfeilKopfUnten.Punkt1, pfeilKopfUnten.Punkt2);
			}
			
		}


		#region Klasse Linie
		/// <summary>
		/// Klasse Linie: 
		/// </summary>
		private class Linie
		{
			Point punkt1 ;
			Point punkt2 ;

			/// <summary>
			/// Konstruktor
			/// </summary>
			/// <param name="p1">Point</param>
			/// <param name="p2">Point</param>
			public Linie(Point p1, Point p2)
			{
				punkt1=p1;
				punkt2=p2;
			}

			/// <summary>
			/// Koordinaten des ersten Punktes
			/// </summary>
			public Point Punkt1
			{
				get
				{
					return punkt1;
				}
			}
			/// <summary>
			/// Koordinaten des zweiten Punktes
			/// </summary>
			public Point Punkt2
			{
				get
				{
					return punkt2;
				}
			}
		}
		#endregion
	}
}
