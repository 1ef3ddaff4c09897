/*
 * Holds one rectangular segment of a diagram and draws it, hit-tests it and builds its tooltip
 * text. The constructor stores the rectangle, fill colour, label, the tooltip's operation name,
 * minute count and date, and the object does not change them afterwards. Draw fills the rectangle,
 * outlines it and writes the label centred inside it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using AnlagenBuchhaltung;
using Betriebskalender.Kalender;
using Betriebskalender.SchichtModell;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;

namespace PPS.Ressourcen.Kapazitätsübersicht
{
    public class DiagrammKomponenten
    {
        private Rectangle rect;
        private Pen blackPen;
        private Color color;
        private string fabezeichung;
        private string abezeichnung;
        private int teilKapa;
        private DateTime aktdate;

        public DiagrammKomponenten(Rectangle rechteck, Color farbe, string bezeichnung, string abezeich, int tKapa, DateTime tmpaktDate)
        {
            this.rect = rechteck;
            this.color = farbe;
            this.fabezeichung = bezeichnung;
            // The border uses the shared stock pen. Draw releases the brush, font and format it
            // creates on every call.
            blackPen = Pens.Black;
            this.teilKapa = tKapa;
            this.abezeichnung = abezeich;
            this.aktdate = tmpaktDate;
        }

        public void Draw(Graphics graphics)
        {
            using (SolidBrush fillBrush = new SolidBrush(color))
            {
                graphics.FillRectangle(fillBrush, rect);
            }

            // The label is compared with the translation current at draw time, so only a label
            // equal to the translated "Frei" text gets the red outline.
            if (fabezeichung != Sprachtools.Translate("Frei"))
            {
                graphics.DrawRectangle(blackPen, rect);
            }
            else
            {
                graphics.DrawRectangle(Pens.Red, rect);
            }
            using (StringFormat sf = new StringFormat())
            using (Font font = new Font("arial", 8))
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                // With a layout rectangle, text that is too wide wraps inside rect and anything
                // beyond its edges is cut off.
                graphics.DrawString(fabezeichung, font, Brushes.Black, rect, sf);
            }
        }

        public bool HitTest(Point pt)
        {
            // Rectangle.Contains counts the left and top edges but not the right and bottom ones:
            // for a rectangle at x 10 with width 20, x 10 to 29 hit and x 30 does not.
            return rect.Contains(pt);
        }

        public string GetTooltip
        {
            get
            {
                // Each of the three lines ends with CRLF, the last one too, and the date uses the
                // current culture's short date format.
                return Sprachtools.Translate("Arbeitsgang: ") + abezeichnung + "\r\n"
                        + Sprachtools.Translate("Teilminuten:  ") + teilKapa.ToString() + "\r\n"
                        + Sprachtools.Translate("Datum:          ") + aktdate.ToShortDateString() + "\r\n";
            }
        }

    }
}
