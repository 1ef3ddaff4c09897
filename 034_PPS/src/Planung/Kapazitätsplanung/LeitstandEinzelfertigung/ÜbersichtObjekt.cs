/*
 * Paints one entry of a vertically scrolled list and lets the user drag it up or down. Its height
 * and background come from the linked ZeichenObjekt, while the shared static Width sets how wide
 * every entry is drawn. Draw subtracts the scroll offset and skips entries outside the visible
 * area. A drag runs BeginDrag, then any number of Drag and DrawDragDrop calls, and finally
 * EndDrag, which reports whether the entry ended at a different Y than where it started.
 */
using System.Drawing;
using System.Windows.Forms;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using WindowsControlLibrary;
using DatabaseLibrary.Base;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public class ÜbersichtObjekt
    {
        private string bezeichnung;
        private string kommentar;
        private Font font1;
        private Font font2;
        private SolidBrush fontBrush;
        private ZeichenObjekt zeichenObjekt;

        //**********Desing***************
        static Pen penBlack = new Pen(new SolidBrush(Color.Black),1);

        // Static field containing width, 
        // used by other classes to ensure consistentce.
        public static int Width = 0;

        private Rectangle draggingRect = new Rectangle(0,0,0,0);
        /// <summary>
        /// After BeginDrag, its Y holds the distance from the entry's top to the grab point rather
        /// than an absolute position.
        /// </summary>
        private Point dragPoint = new Point(0,0);
        protected bool disposed;

        //Zum Drag and Drop
        private int oldY;
        private bool isDragging;

        
        internal ÜbersichtObjekt(string bezeichnung, string kommentar, Font font1, Font font2, SolidBrush fontBrush, ZeichenObjekt zeichenObjekt)
        {
            this.bezeichnung = bezeichnung;
            this.kommentar = kommentar;

            this.font1 = font1;
            this.font2 = font2;
            this.fontBrush = fontBrush;

            this.zeichenObjekt = zeichenObjekt;
        }
        public int Height
        {
            get
            {
                return zeichenObjekt.GetHeight(zeichenObjekt.IstBreit);
            }
        }
        public ZeichenObjekt ZeichenObjekt
        {
            get
            {
                return zeichenObjekt;
            }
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
            int y = locationY - offsetY;	//abzüglich des Scroll-Offsets
            int myHeight = zeichenObjekt.GetCurrentHeight();
            // Skips entries with no height and entries wholly outside 0..drawHeight. With
            // locationY 500 and offsetY 450, y is 50 and a 30-pixel entry is drawn. With offsetY
            // 600, y is -100 and -100 + 30 = -70 < 0, so nothing is drawn.
            if (myHeight == 0 || y > drawHeight || y + myHeight<0) 
                return;

            Rectangle drawingRect = new Rectangle(0, y, Width, myHeight);

            g.FillRectangle(zeichenObjekt.BGBrush, drawingRect);
            g.DrawLine(penBlack, 0, y+myHeight - 1, Width, y + myHeight - 1);
            
            // The comment goes on a second line only when it is non-empty; font1 is used when
            // IstBreit is set, otherwise font2.
            g.DrawString(kommentar=="" ? bezeichnung : bezeichnung + "\r\n" + kommentar, 
                                (zeichenObjekt.IstBreit) ? font1 : font2,
                                fontBrush, 
                                drawingRect.Left + 1,drawingRect.Top+3
                                );
        }
        public void DrawDragDrop(Graphics g, int drawHeight)
        {			
            if (isDragging)	//Ist gerade aktuell am ziehen
            {
                // Passes offset 0, so draggingRect.Y is used directly as the drawing position; the
                // extra line gives the floating copy a top border.
                Draw(g, 0, draggingRect.Y, drawHeight);
                g.DrawLine(penBlack, 0, draggingRect.Y - 1,Width,draggingRect.Y-1);
            }
        }
        public void Drag(Point pt)
        {
            // Keeps the grab point under the cursor: if the entry was grabbed 20 pixels below its
            // top, a pointer at Y 150 puts the copy's top at 130.
            if (isDragging)
                draggingRect.Y=pt.Y-dragPoint.Y;	         // zum mitziehen
        }

        public void Drag(int y)
        {
            if (isDragging)
                draggingRect.Y=y-dragPoint.Y;	         // zum mitziehen
        }
        public void BeginDrag(Point pt)
        {				
                // There is no guard against an active drag, so calling this again restarts from
                // the stored LocationY and overwrites oldY.
                draggingRect = new Rectangle(0, zeichenObjekt.LocationY, Width, this.Height); 
                dragPoint = new Point(pt.X,pt.Y);
                oldY = draggingRect.Y;
                // Replaces the absolute Y with the grab offset; X stays absolute, and neither Drag
                // overload reads it.
                dragPoint.Y = pt.Y-draggingRect.Y;
                isDragging = true;
        }
        public bool EndDrag()
        {
            if (!isDragging) return false;
            // True only when the copy moved; a call without an active drag returns false and
            // changes nothing.
            bool ret = oldY != draggingRect.Y;
            isDragging = false;
            return ret;
        }
    }
}
