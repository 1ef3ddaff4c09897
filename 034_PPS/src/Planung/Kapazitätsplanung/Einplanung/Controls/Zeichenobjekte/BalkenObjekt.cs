using System;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Interfaces;


namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte
{
    /// <summary>
    /// Zur Verdeutlichung der Balken für Reihenfolgearbeitsgänge
    /// </summary>
    public class BalkenObjekt : IZeichenobjekt, IDisposable 
    {
		#region Fields
		private Rectangle rect;
		private Pen blackPen;
		private Color color;
		private string bezeichnung;
        private string toolTipText;
        private bool isDragging;
        private Point dragPoint;
        private int ressourcenBelegungsID;
        private FertigungsauftragTyp fat;
        private int auftragID;

        private int oldX;

		private int yRessourcenObjekt;
        private int ressourcenHeaderID;

        private static Pen redPen = new Pen(new SolidBrush(Color.Red), 1);
        private static Font font = new Font("Arial", 8);
        private static SolidBrush sb = new SolidBrush(Color.Black);
        private static StringFormat sf = null;
		#endregion
		#region Properties

        public FertigungsauftragTyp Fertigungsauftragtyp
        {
            get { return fat; }
        }

		public int RessourcenBelegungsID 
		{
			get { return ressourcenBelegungsID; }
		}

		public Rectangle BoundingRectangle  
		{
			get { return rect; }
		}
        public string Bezeichnung
        {
            get { return bezeichnung; }
        }
		public string ToolTipText
		{
			get { return toolTipText; }
		}
		public int AuftragID
		{
			get { return auftragID; }
		}
		public int RessourcenHeaderID 
		{
			get { return ressourcenHeaderID; }
		}

		public Color Color 
		{
			get { return color; }
		}
		#endregion
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="x">X-Koordinate</param>
        /// <param name="yRessourcenObjekt">Oberkante des Ressourcenobjekts, auf das der Balken gezeichnet wird</param>
        /// <param name="width">Breite des Balkens</param>
        /// <param name="height">Höhe des Balkens</param>
        /// <param name="color">Farbe des Balkens</param>
        /// <param name="bezeichnung">Text, der im Balken angezeigt wird</param>
        /// <param name="ressourcenBelegungsID">DB-PK</param>
		public BalkenObjekt(int x, int yRessourcenObjekt, int yOffset, int width, int height, Color color, string bezeichnung, string toolTipText, int ressourcenBelegungsID, int ressourcenHeaderID, FertigungsauftragTyp fat, int auftragID, Color rahmen)
		{
			this.yRessourcenObjekt = yRessourcenObjekt;
			this.ressourcenHeaderID = ressourcenHeaderID;
			// The bar sits yOffset below the top of its row: a row at 40 with offset 2 gives a bar
			// top of 42.
			this.rect = new Rectangle(x, yRessourcenObjekt + yOffset, width, height);

			// Only a black frame makes the bar draggable. Color equality also compares the named
			// state, so a black built from ARGB values does not count.
			if (rahmen == Color.Black)
			{
				this.blackPen = new Pen(Color.Black, 1);
				draggable = true;
			}
			else
			{
				this.blackPen = new Pen(rahmen, 1);
				draggable = false;
			}
			this.color = color;
			this.bezeichnung = bezeichnung;
			this.toolTipText = toolTipText;
			// Shared by all bars and created on the first construction: text centred in both
			// directions and never wrapped.
			if (BalkenObjekt.sf == null)
			{
				BalkenObjekt.sf = new StringFormat();
				BalkenObjekt.sf.FormatFlags = StringFormatFlags.NoWrap;
				BalkenObjekt.sf.Alignment = StringAlignment.Center;
				BalkenObjekt.sf.LineAlignment = StringAlignment.Center;
			}
            this.ressourcenBelegungsID = ressourcenBelegungsID;
			this.fat = fat;
			this.auftragID = auftragID;
			dragPoint = new Point(0, 0);
		}


		/// <summary>
        /// Balken-Objekt auf den Bildschirm zeichnen 
        /// </summary>
        /// <param name="g">Graphics-Context, auf den gezeichnet werden soll</param>
        /// <param name="offsetX">Versatz x-Koordinate des Plantafelwerkbereichs</param>
        /// <param name="offsetY">Versatz y-Koordinate des Plantafelwerkbereichs</param>
        public void Draw(Graphics g, int offsetX, int offsetY)
        {
            // Bars of zero or negative width are not drawn.
            if (rect.Width < 1)
            {
                return;
            }

            // Stored coordinates are board coordinates, so the scroll offset is subtracted to get
            // the on-screen position.
            Rectangle newRect = new Rectangle(rect.X - offsetX, rect.Y - offsetY, rect.Width, rect.Height);

            using (SolidBrush fill = new SolidBrush(color))
            {
                g.FillRectangle(fill, newRect);
            }
            g.DrawString(bezeichnung, font, sb, newRect, sf);

            // Binding orders get a red frame plus 2-px bands at top and bottom. At Y 42 with
            // height 14, the bands cover rows 42–43 and 55–56.
            if (fat == FertigungsauftragTyp.VerbindlicherFertigungsauftrag)
            {
                // => roter Pen
                g.DrawRectangle(redPen, newRect);
                using (SolidBrush redBrush = new SolidBrush(redPen.Color))
                {
                    g.FillRectangle(redBrush, new Rectangle(newRect.Location, new Size(newRect.Width, 2)));
                    g.FillRectangle(redBrush, new Rectangle(newRect.Location.X, newRect.Bottom - 1, newRect.Width, 2));
                }
            }
            else
                g.DrawRectangle(blackPen, newRect);
        }
        /// <summary>
        /// Drag status
        /// </summary>
        /// <returns>Gibts den Dragstatus</returns>
        public bool IsDragging()
        {
            return isDragging;
        }

        /// <summary>
        /// Hittest für mouse coordinates
        /// </summary>
        /// <param name="pt">Point</param>
        /// <returns>true, wenn Point in Rectangle.  false wenns net is</returns>
		public bool HitTest(Point pt)  
		{
			// Tests against board coordinates, so pt must already include the scroll offset. The
			// right and bottom edges are excluded.
			return rect.Contains(pt);
		}




        #region Dragging
        /// <summary>
        /// Objekt etwas ziehen
        /// </summary>
        /// <param name="pt">x-Koordinate wo wir sind</param>
        public void Drag(Point pt)  
		{
			if (!draggable)
			{
				return;
			}
			// dragPoint keeps the grab distance so the bar does not jump: X 100 grabbed at 130
			// gives 30, and a mouse at 200 moves the bar to 170.
			rect.X = pt.X - dragPoint.X; // nur x-Position ändern, da die y-Position durch Objekt vorgegeben ist
		}

        public void Drag(int x) 
		{
			if (!draggable)
			{
				return;
			}
			rect.X = x - dragPoint.X; // nur x-Position ändern, da die y-Position durch Objekt vorgegeben ist
		}

		public void BeginDrag(Point pt)  
		{
			if (!draggable)
			{
				return;
			}
			// oldX is kept for EndDrag and UndoDragging. Before any BeginDrag it is 0.
			oldX = rect.X;
			dragPoint.X = pt.X - rect.X;
			isDragging = true;
		}

		/// <summary>
		/// Returns true only if the X position changed. A bar that cannot be dragged always returns
		/// false.
		/// </summary>
		public bool EndDrag()  
		{
			if (!draggable)
			{
				return false;
			}
			isDragging = false;
			if (oldX == rect.X)
				return false;
			return true;
		}

		public void UndoDragging()
		{
			if (!draggable)
			{
				return;
			}
			rect.X = oldX;
		}

		/// <summary>
		/// The constructor always overrides this default.
		/// </summary>
		private bool draggable = true;
        #endregion



		#region IZeichenobjekt Members

		/// <summary>
		/// Das Objekt "auf dem es liegt"
		/// </summary>
		public int YRessourcenObjekt
		{
			get
			{
				return yRessourcenObjekt;
			}
		}

		#endregion

		#region IDisposable Members

		private bool disposed = false;
		
		/// <summary>
		/// Objekt Freigabe
		/// </summary>
        public void Dispose()
        {
            // Releases only the per-instance pen and its brush, because the static pen, font and
            // brush are shared by all bars. Repeated calls do nothing.
            if (!disposed)
            {
                blackPen.Brush.Dispose();
                blackPen.Dispose();
                disposed = true;
            }
        }

		#endregion

	}
}
