/*
 * Draws a row header for a drawing object and lets it be dragged vertically. Height, position,
 * background brush and IstBreit come from the wrapped object. The static Width, shared by all
 * instances, sets how wide every header is drawn. A drag runs BeginDrag, then Drag calls, then
 * DrawDragDrop to paint the header at the dragged position. EndDrag ends it and reports whether
 * the vertical position changed.
 */
using System;
using System.Drawing;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte
{
	public class ÜbersichtObjekt
	{
		private static Pen penBlack = new Pen(new SolidBrush(Color.Black), 1);
		private static Pen penRed   = new Pen(new SolidBrush(Color.Red), 5);

        /// <summary>
        /// While this stays 0, headers are filled with zero width.
        /// </summary>
        public static int Width  = 0; 


		string bezeichnung, kommentar;
		Font font1, font2;
		SolidBrush fontBrush;

		FLSZeichenObjekte zeichenObjekt;

        protected bool disposed = false;
		
		// DragDrop-Eigenschaften
        Rectangle draggingRect = new Rectangle(0, 0, 0, 0);
        Point dragPoint = new Point(0, 0);
        /// <summary>
        /// The drag's starting Y, which EndDrag compares against.
        /// </summary>
        int oldY = 0;
        bool isDragging = false;
        
		internal ÜbersichtObjekt(string bezeichnung, string kommentar, Font font1, Font font2,
			SolidBrush fontBrush, FLSZeichenObjekte zeichenObjekt)
		{	
			this.bezeichnung = bezeichnung;
			this.kommentar = kommentar;
			this.font1 = font1;
			this.font2 = font2;
			this.fontBrush = fontBrush;

			this.zeichenObjekt = zeichenObjekt;					
		}

		/// <summary>
		/// Recomputes through GetHeight with the current IstBreit. For ÜberschriftenObjekt this
		/// also stores its height as 32 or 0, depending on Visible.
		/// </summary>
		public int Height
		{
			get
			{
				return zeichenObjekt.GetHeight(zeichenObjekt.IstBreit);
			}
		}


		public FLSZeichenObjekte ZeichenObjekt
		{
			get{ return zeichenObjekt; }
		}

		

		public string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
		}


		public void Draw(Graphics g, int offsetY, int locationY, int drawHeight)
		{
			// Ermitteln des Anzeigewertes
			int y = locationY - offsetY;

			// Visibility uses GetCurrentHeight rather than Height. A zero height hides the header
			// completely.
			int height = zeichenObjekt.GetCurrentHeight();
            if (zeichenObjekt is FLSRessourcenObjekt)
            {
                PPS.Ressourcen.IRessourcenInterface r = (zeichenObjekt as FLSRessourcenObjekt).Ressource;
            }

            if (height == 0)
				return;

			
			// Vertical culling: skips headers entirely below or above the visible area.
			if(y > drawHeight || y + height  < 0)
				return;

			// Objekt zeichnen			
			Rectangle rec = new Rectangle(0, y, Width, height);
			g.FillRectangle(zeichenObjekt.BGBrush, rec);

			g.DrawLine(penBlack, 0, y + height - 1, Width, y + height - 1);

            // The comment goes on a second line only when it is non-empty. font1 is used for wide
            // objects, font2 otherwise.
            g.DrawString(kommentar == "" ? bezeichnung : bezeichnung + "\r\n" + kommentar, 
				zeichenObjekt.IstBreit ? font1 : font2, fontBrush,
				rec.Left + 1, rec.Top + 3);
		}
        /// <summary>
        /// zeichnen des als drag&Drop verschobenem Objektes, kann erst nach aufruf von
        /// Draw gemacht werden, da ansonsten die Farben des Objektes nicht stimmen
        /// </summary>
        /// <param name="g">zeichnen Object</param>
        /// <param name="drawHeight">sichtbare für Balken</param>
        public void DrawDragDrop(Graphics g, int drawHeight)
        {
            if (isDragging == true)
            {
                // Passing offset 0 makes draggingRect.Y the screen y directly. The extra line
                // marks the header's top edge.
                Draw(g, 0, draggingRect.Y, drawHeight);
                g.DrawLine(penBlack, 0, draggingRect.Y - 1, Width, draggingRect.Y - 1);
            }
        }

        #region DragNDrop-Funktionen
        /// <summary>
        /// Subtracting the grab offset keeps the header under the cursor at the same relative
        /// point. X is ignored.
        /// </summary>
        public void Drag(Point pt)
        {
            if (isDragging == true)
                draggingRect.Y = pt.Y - dragPoint.Y;
        }
        public void Drag(int y)
        {
            if (isDragging == true)
                draggingRect.Y = y - dragPoint.Y;
        }

        /// <summary>
        /// Startet das persönlich erstellen des DragAndDrop mit einer übermittelten Position
        /// </summary>
        /// <param name="pt">die Mausposition</param>
        public void BeginDrag(Point pt)
        {
            // The grab offset is the mouse Y minus the object's LocationY. For LocationY 96 and
            // mouse Y 110 it is 14, so Drag to 150 puts the header at 136.
            draggingRect = new Rectangle(0, zeichenObjekt.LocationY, Width, Height);
            dragPoint = new Point(pt.X, pt.Y);
            oldY = draggingRect.Y;
            dragPoint.Y = pt.Y - draggingRect.Y;

            isDragging = true;
        }
        /// <summary>
        /// beendet die manuelle Erstellung des DragAndDrop
        /// </summary>
        /// <returns>gibt wieder ob ein DragAndDrop vollzogen ist</returns>
        public bool EndDrag()
        {
            if (isDragging == false)
                return false;

            // Reports only whether Y changed. Moving the object itself is left to the caller.
            bool changed = (oldY != draggingRect.Y);
            
            isDragging = false;

            return changed;
        }
        #endregion
    }
}
