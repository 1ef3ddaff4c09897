/*
 * Draws a red arrow with a dark red drop shadow at a fixed point on the board. The tip lies 18
 * pixels below the stored point, shifted by the view offset. From the tip run three 3-pixel lines:
 * a diagonal 25 down and 25 left, a horizontal stroke 20 to the left, and a vertical stroke 20
 * down. The shadow repeats these one pixel down and right and is drawn first, so the red arrow
 * covers it.
 */
using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte
{
	public class PfeilObjekt : IZeichenobjekt
	{
		private Point point;
		private static Pen redPen = new Pen(Color.Red, 3);
		private static Pen shadowPen = new Pen(Color.DarkRed, 3);

		public PfeilObjekt(Point point)
		{
			this.point = point;
		}

		public void Draw(Graphics g, int x, int y)
		{
			// For example, point (100,40) with offset (10,0) puts the tip at (90,58) and the
			// shadow tip at (91,59).
			Point newPoint = new Point(this.point.X - x, this.point.Y - y + 18);
			Point newPointShadow = new Point(this.point.X - x + 1, this.point.Y - y + 19);

			// Schatten
			g.DrawLine(PfeilObjekt.shadowPen, newPointShadow, new Point(newPointShadow.X - 25, newPointShadow.Y + 25));
			g.DrawLine(PfeilObjekt.shadowPen, newPointShadow, new Point(newPointShadow.X - 20, newPointShadow.Y));
			g.DrawLine(PfeilObjekt.shadowPen, new Point(newPointShadow.X, newPointShadow.Y - 1), new Point(newPointShadow.X, newPointShadow.Y + 20));
			// Pfeil
			g.DrawLine(PfeilObjekt.redPen, newPoint, new Point(newPoint.X - 25, newPoint.Y + 25));
			g.DrawLine(PfeilObjekt.redPen, newPoint, new Point(newPoint.X - 20, newPoint.Y));
			g.DrawLine(PfeilObjekt.redPen, new Point(newPoint.X, newPoint.Y - 1), new Point(newPoint.X, newPoint.Y + 20));
		}
	}
}
