/*
 * Draws one row of an overview column for a ZeichenObjekt and lets that row be dragged vertically.
 * Row height comes from the ZeichenObjekt, and the row width comes from the static Width shared by
 * every row. A drag runs in order: BeginDrag records the start position and where the pointer
 * grabbed the row, Drag moves the row with the pointer, DrawDragDrop paints it at its dragged
 * position, and EndDrag ends the drag and reports whether the row moved.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Controls
{
    public class ÜbersichtObjekt
    {
        private string bezeichnung;
        private string kommentar;
        /// <summary>
        /// Shared by all instances, so setting it resizes every row, and rows are zero wide until
        /// it is set.
        /// </summary>
        public static int Width = 0;
        private System.Drawing.Font font1;
        private System.Drawing.Font font2;
        private System.Drawing.SolidBrush fontBrush;
        private ZeichenObjekt zeichenObjekt;
        protected bool disposed = false;
        private static System.Drawing.Pen penBlack = new System.Drawing.Pen(new System.Drawing.SolidBrush(System.Drawing.Color.Black), 1);
        private System.Drawing.Rectangle draggingRect = new System.Drawing.Rectangle(0, 0, 0, 0);
        private System.Drawing.Point dragPoint = new System.Drawing.Point(0, 0);
        private int oldY = 0;
        private bool isDragging = false;

        internal ÜbersichtObjekt(string bezeichnung, string kommentar, System.Drawing.Font font1, System.Drawing.Font font2, System.Drawing.SolidBrush fontBrush, ZeichenObjekt zeichenObjekt)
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

        public void Draw(System.Drawing.Graphics g, int offsetY, int locationY, int drawHeight)
        {
            // Converts the row's position to scrolled coordinates. For example, locationY 300 with
            // offsetY 250 draws at y 50, but with offsetY 350 and height 40 the row spans -50 to
            // -10 and is skipped.
            int locationYbyOffset = locationY - offsetY;

            int height = zeichenObjekt.GetCurrentHeight();

            if (height == 0 || locationYbyOffset > drawHeight || (locationYbyOffset + height) < 0) return;

            System.Drawing.Rectangle r = new System.Drawing.Rectangle(0, locationYbyOffset, Width, height);
            g.FillRectangle(zeichenObjekt.BGBrush, r);

            // Drawing the line at height - 1 keeps the separator inside the filled rectangle.
            g.DrawLine(penBlack, 0, locationYbyOffset + height - 1, Width, locationYbyOffset + height - 1);

            // Adds the comment as a second line only when it is non-empty, and uses font1 when
            // IstBreit is set.
            g.DrawString(kommentar == "" ? bezeichnung : (bezeichnung + "\r\n" + kommentar),
             zeichenObjekt.IstBreit ? font1 : font2, fontBrush, r.Left + 1, r.Top + 3);
        }

        public void DrawDragDrop(System.Drawing.Graphics g, int drawHeight)
        {
            if (isDragging == true)
            {
                // An offset of 0 means draggingRect.Y is used directly as the drawing Y.
                Draw(g, 0, draggingRect.Y, drawHeight);
                g.DrawLine(penBlack, 0, draggingRect.Y - 1, Width,
                    draggingRect.Y - 1);
            }
        }

        public void Drag(System.Drawing.Point pt)
        {
            if (isDragging == true)
            {
                // Subtracting the grab offset keeps the row from jumping. If the row starts at 100
                // and is grabbed at 112, the offset is 12, so a pointer at 150 puts the row at
                // 138.
                draggingRect.Y = pt.Y - dragPoint.Y;
            }
        }

        public void Drag(int y)
        {
            if (isDragging == true)
            {
                draggingRect.Y = y - dragPoint.Y;
            }
        }

        public void BeginDrag(System.Drawing.Point pt)
        {
            draggingRect = new System.Drawing.Rectangle(0, zeichenObjekt.LocationY, Width, Height);
            dragPoint = new System.Drawing.Point(pt.X, pt.Y);
            oldY = draggingRect.Y;
            // Turns dragPoint.Y from the pointer Y into the grab offset within the row.
            dragPoint.Y = pt.Y - draggingRect.Y;
            isDragging = true;
        }

        public bool EndDrag()
        {
            if (!isDragging) return false;
            // Compares only the start and end Y, so dropping a row back at its start position
            // returns false.
            bool changed = (oldY != draggingRect.Y);
            isDragging = false;
            return changed;
        }
    }
}
