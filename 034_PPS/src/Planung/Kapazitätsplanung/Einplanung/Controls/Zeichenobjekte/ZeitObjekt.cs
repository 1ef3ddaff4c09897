/*
 * Draws a labeled time block as a black-outlined rectangle of fixed height 50, shifted by a scroll
 * offset. The constructors fix its position, width, label, tooltip text and text color. Draw
 * renders the outline and centered text, using a smaller font when the tooltip adds a second line.
 */
using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte
{
    public class ZeitObjekt : IZeichenobjekt
    {
        public string toolTip;
        private Rectangle rect;
        public Rectangle BoundingRectangle { get { return rect; } }
        private string bezeichnung;

        private Pen pen;
        /// <summary>
        /// Only the text uses this color; the outline pen is always black.
        /// </summary>
        private Color color;

        /// <summary>
        /// Shared by all instances; each constructor sets it to center text both ways, so every
        /// object sees the same settings.
        /// </summary>
        static StringFormat sf = new StringFormat();        

        public ZeitObjekt(int x, int y, int width, string bezeichnung, string toolTip)
        {
            rect = new Rectangle(x, y, width, 50);
            pen = new Pen(new SolidBrush(Color.Black), 1);
            color = Color.Black;
            this.bezeichnung = bezeichnung;
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            
            this.toolTip = toolTip; 
        }

        public ZeitObjekt(int x, int y, int width, string bezeichnung, string toolTip, Color color)
        {
            rect = new Rectangle(x, y, width, 50);
            pen = new Pen(new SolidBrush(Color.Black), 1);
            this.color = color;
            this.bezeichnung = bezeichnung;
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            
            this.toolTip = toolTip;
        }

        public void Draw(Graphics g, int offsetX, int offsetY)
        {
            // Objects with zero or negative width draw nothing.
            if (rect.Width < 1)
                return;
            Rectangle rectOffset = new Rectangle(rect.X - offsetX, rect.Y - offsetY, rect.Width, rect.Height);
            // Same as rectOffset but one pixel lower, which moves the centered text down slightly.
            Rectangle rectoffsetBezeichnung = new Rectangle(rect.X - offsetX, (rect.Y - offsetY) + 1, rect.Width, rect.Height);

            g.DrawRectangle(pen, rectOffset);
            // An empty toolTip gives one label line at size 10; otherwise the label and toolTip
            // share two lines at size 9.
            if (toolTip == "")
                using (Font font = new Font("Arial", 10))
                using (SolidBrush brush = new SolidBrush(color))
                    g.DrawString(bezeichnung, font, brush, rectoffsetBezeichnung, sf);
            else 
                using (Font font = new Font("Arial", 9))
                using (SolidBrush brush = new SolidBrush(color))
                    g.DrawString(bezeichnung + "\n" + toolTip, font, brush, rectoffsetBezeichnung, sf);
                
        }
    }
}
