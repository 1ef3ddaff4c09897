/*
 * Draws a red arrow at a stored point. A dark red copy offset one pixel right and down is drawn
 * first as a shadow. Draw subtracts the scroll offsets and shifts the point 18 pixels down. From
 * there it strokes 25 pixels diagonally down-left, 20 pixels left, and about 20 pixels down.
 */
using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte
{
	/// <summary>
	/// Zeichnet den Pfeil für den aktuell Zeitpunkt.
	/// </summary>
	public class PfeilObjekt : IZeichenobjekt
	{
		Point point;
		static Pen redPen     = new Pen(Color.Red, 3);
		static Pen shadowPen  = new Pen(Color.DarkRed, 3);

		public PfeilObjekt(Point pt)
		{			
			point = pt;
		}

		public void Draw(Graphics g, int x, int y)
		{
			Point p = new Point(point.X - x, point.Y - y + 18);
			Point sh  = new Point(point.X - x + 1, point.Y - y + 19);

			g.DrawLine(shadowPen, sh, new Point(sh.X - 25, sh.Y + 25));
			g.DrawLine(shadowPen, sh, new Point(sh.X - 20, sh.Y));
			g.DrawLine(shadowPen, new Point(sh.X, sh.Y - 1), new Point(sh.X, sh.Y + 20));

			g.DrawLine(redPen, p, new Point(p.X - 25, p.Y + 25));
			g.DrawLine(redPen, p, new Point(p.X - 20, p.Y));
			g.DrawLine(redPen, new Point(p.X, p.Y - 1), new Point(p.X , p.Y + 20));						
		}
	}
}
