/*
 * Represents one bar of the capacity chart: a bounding rectangle used for hit testing and for
 * placing arrows, plus two sub-rectangles that are filled red and blue when drawn. Every
 * construction takes the current value of the static counter laufID as its ID and then increments
 * the counter, so bars built in sequence get consecutive IDs. The sub-rectangles are not derived
 * here; the caller sets RZRect and DZRect after construction.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PPS.Planung.Kapazitätsplanung
{
	/// <summary>
	/// Zusammenfassung für DrawObject.
	/// </summary>
	public class DrawObject : IZeichenobjekt
	{
		private Rectangle boundingrect;
		/// <summary>
		/// Die eindeutige ID eines Arbeitsganges oder Sammelarbeitsganges
		/// </summary>
		public int ID; 
		private string bez;
		private Color color;
		private int fontsize;
		private StringFormat sf;
		/// <summary>
		/// Never null after construction, because the constructor substitutes empty lists for null
		/// arguments.
		/// </summary>
		private ArrayList unterbrechungen, tägl_unterbrechungen;
		private Rectangle rzrect;
		private Rectangle dzrect;
		/// <summary>
		/// Die laufende ID - ab 0.  
		/// </summary>
		public static int laufID = 0;

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="p">Position</param>
		/// <param name="s">Groesse</param>
		public DrawObject(Point p, Size s, string bez, Color color, int fontsize, ArrayList unterbrechungen, ArrayList tägl_unterbrechungen, StringFormat sf)
		{
			boundingRect=new Rectangle(p.X,p.Y,s.Width,s.Height);
			this.bez=bez;
			this.color=color;
			this.fontsize=fontsize;
			this.sf=sf;
			if (unterbrechungen != null)
			{
				this.unterbrechungen = unterbrechungen;
			}
			else
			{
				this.unterbrechungen = new ArrayList();
			}
			if (tägl_unterbrechungen != null)
			{
				this.tägl_unterbrechungen = tägl_unterbrechungen;
			}
			else
			{
				this.tägl_unterbrechungen = new ArrayList();
			}

			// With laufID at 0 the first bar gets ID 0 and the next one 1; the counter is shared
			// by all instances.
			ID=laufID;
			laufID++;
		}

		/// <summary>
		/// Begrenzung eines Grafik-Objektes
		/// </summary>
		public Rectangle boundingRect
		{
			get
			{
				return boundingrect;
			}
			set
			{
				boundingrect=value;
			}
		}

		public Rectangle RZRect
		{
			get
			{
				return rzrect;
			}
			set
			{
				rzrect=value;
			}
		}

		public Rectangle DZRect
		{
			get
			{
				return dzrect;
			}
			set
			{
				dzrect=value;
			}
		}
		
		/// <summary>
		/// Rectangle.Contains treats the right and bottom edges as outside, so a point at x = Right
		/// misses.
		/// </summary>
		public bool HitTest(Point pt)
		{
			return this.boundingRect.Contains(pt);
		}


		public void Draw(Graphics g, int x, int y)
		{
			// The filled areas are drawn first and the frame last, so the outline stays visible
			// over them.
			g.FillRectangle(Brushes.Red, rzrect);
			g.FillRectangle(Brushes.Blue, dzrect);
			g.DrawRectangle(SystemPens.Highlight, boundingrect);
		}

		private Rectangle[] Rechteck_Teilen(Rectangle rect)
		{
			// Splits the rectangle into a full-width top third and two rows of three cells;
			// because of integer division, a 100x30 rectangle yields a 100x10 band and 33x10 cells
			// at x 0, 33 and 66, which leaves the last pixel column uncovered.
			Rectangle[] rectarray=new Rectangle[7];
			int x=rect.Location.X;
			int y=rect.Location.Y;
			int width=rect.Size.Width;
			int height=rect.Size.Height;

			rectarray[0]=new Rectangle(rect.Location, new Size(width, height/3));

			rectarray[1]=new Rectangle(new Point(x, y+height/3), new Size(width/3, height/3));
			rectarray[2]=new Rectangle(new Point(x+width/3, y+height/3), new Size(width/3, height/3));
			rectarray[3]=new Rectangle(new Point(x+width/3*2, y+height/3), new Size(width/3, height/3));

			rectarray[4]=new Rectangle(new Point(x, y+height/3*2), new Size(width/3, height/3));
			rectarray[5]=new Rectangle(new Point(x+width/3, y+height/3*2), new Size(width/3, height/3));
			rectarray[6]=new Rectangle(new Point(x+width/3*2, y+height/3*2), new Size(width/3, height/3));

			return rectarray;
		}
	}
}
