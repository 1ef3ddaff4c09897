/*
 * A light gray strip, three pixels high, that marks an interruption at a given position and width.
 * Draw shifts it by the view offset, widens it by one pixel and skips zero or negative widths.
 */
using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte
{
	public class UnterbrechungObjekt : IZeichenobjekt
	{
		#region Fields
		private Rectangle rect;
		private static SolidBrush grayBrush = new SolidBrush(Color.LightGray);
		private static int zähler = 0;
		#endregion

		#region Konstruktor
		public UnterbrechungObjekt(int x, int y, int width)
		{
            if (zähler > 0)
            {
                zähler++;
            }
			this.rect = new Rectangle(x, y, width, 3);
		}
		#endregion

		#region IZeichenobjekt Members

		public Rectangle BoundingRectangle
		{
			get
			{
				return rect;
			}
		}

		public void Draw(Graphics g, int offsetX, int offsetY)
		{
            if (rect.Width < 1)
            {
                return;
            }

            // For example, rect (50,20,10,3) with offset (5,0) is filled at (45,20) with width 11.
            Rectangle newRect = new Rectangle(rect.X - offsetX, rect.Y - offsetY, rect.Width + 1, rect.Height);

            g.FillRectangle(grayBrush, newRect);
        }

        #endregion
    }
}
