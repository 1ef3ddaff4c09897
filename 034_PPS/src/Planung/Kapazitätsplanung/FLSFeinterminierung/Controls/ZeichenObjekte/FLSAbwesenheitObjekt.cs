/*
 * Turns resource absences into drawable bars for the scheduling chart. LadeAbwesenheiten collects
 * the resource header IDs of the listed resource objects, split into workers and machines. It
 * queries the absences of both groups for a local time window and wraps each result in an
 * FLSAbwesenheitObjekt. AufRessourcenAufteilen groups those objects per resource. Draw relies on
 * the DrawCoord values, which the constructor sets to zero, so they must be filled in by layout
 * code before drawing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;

using WindowsControlLibrary;
using Strukturen = WindowsControlLibrary.Strukturen;
using Betriebskalender.EinsatzPlanung;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte
{
    /// <summary>
    /// Zeichenobjekt für Abwesenheiten
    /// </summary>
    public class FLSAbwesenheitObjekt : IZeichnenObjekt
    {
        /// <summary>
        /// gemeinsamer Pen für die Abwesenheitsobjekte
        /// </summary>
        private static SolidBrush grayBrush = new SolidBrush(Color.LightGray);
        /// <summary>
        /// Static, so one pen is shared by every absence object; Draw resets its colour to
        /// FSLeitstand.Black on each call, and any change here affects all instances.
        /// </summary>
        protected static Pen drawPen = new Pen(grayBrush);

        public int DrawCoordLeft
        {
            get { return drawCoordLeft; }
            set { drawCoordLeft = value; }
        }
        private int drawCoordLeft;
        public int DrawCoordRight
        {
            get { return drawCoordRight; }
            set { drawCoordRight = value; }
        }
        private int drawCoordRight;
        public int DrawCoordTop
        {
            get { return drawCoordTop; }
            set { drawCoordTop = value; }
        }
        private int drawCoordTop;
        public int DrawCoordBottom
        {
            get { return drawCoordBottom; }
            set { drawCoordBottom = value; }
        }
        private int drawCoordBottom;
        public int DrawLevel
        {
            get { return drawLevel; }
            set { drawLevel = value; }
        }
        private int drawLevel;

        /// <summary>
        /// The coordinates start at zero; until they are assigned, Draw paints a zero-width line at
        /// the offset origin.
        /// </summary>
        public FLSAbwesenheitObjekt(int rhid, DateTime start, DateTime ende, AbwesenheitsTyp typ)
        {
            ressourceheaderid = rhid;
            this.typ = typ;

            DrawCoordLeft = DrawCoordRight = DrawCoordTop = DrawCoordBottom = 0;
            startZeit = start;
            endeZeit = ende;
        }

        private int ressourceheaderid;
        /// <summary>
        /// Returns the resource header ID, so all absences of the same resource report the same
        /// ObjektID.
        /// </summary>
        public int ObjektID
        {
            get { return ressourceheaderid; }
        }
        private DateTime startZeit = FSLeitstand.MINDATE;
        public DateTime StartZeit
        {
            get { return startZeit; }
            set { startZeit = value; }
        }
        private DateTime endeZeit = FSLeitstand.MINDATE;
        public DateTime EndeZeit
        {
            get { return endeZeit; }
            set { endeZeit = value; }
        }

        private AbwesenheitsTyp typ;
        public AbwesenheitsTyp Typ
        {
            get { return typ; }
        }


        public void Draw(Graphics gDraw, int offsetX, int offsetY, string fanr, string posnr, bool breitebalken)
        {
            Font drawFont;
            if (breitebalken)
                drawFont = new Font("Arial", 8);
            else
                drawFont = new Font("Arial", 6);

            SolidBrush drawBrush = new SolidBrush(Color.Black);
            StringFormat drawFormat = new StringFormat();
            drawFormat.FormatFlags = StringFormatFlags.NoWrap;
            drawFormat.Alignment = StringAlignment.Center;
            drawFormat.LineAlignment = StringAlignment.Center;
            drawFont.Dispose();
            drawBrush.Dispose();
            drawFormat.Dispose();

            // Converts the stored chart coordinates into the visible area by subtracting the
            // scroll offsets, e.g. Left 120, Right 180 and offsetX 100 give dw 20, di 80 and a
            // width of 60.
            int bisSpaltenDarstellng = DrawCoordRight,
              dw = DrawCoordLeft - offsetX,
              dh = DrawCoordTop - offsetY,
              di = bisSpaltenDarstellng - offsetX,
              dj = DrawCoordBottom - offsetY;

            drawPen.Color = FSLeitstand.Black;

            int w = di - dw;
            int h = dj - dh;

            // An absence with no width would give an empty rectangle, so it is drawn as a vertical
            // line ending one pixel above the bottom edge.
            if (DrawCoordRight == DrawCoordLeft)
            {
                gDraw.DrawLine(drawPen, dw, dh, di, dj - 1);
            }
            else
            {
                // Fills with the pen's brush first and then draws the outline on top with the same
                // pen.
                using (Brush fillBrush = drawPen.Brush) gDraw.FillRectangle(fillBrush, dw, dh, w, h);
                gDraw.DrawRectangle(drawPen, dw, dh, w, h);
            }
        }

        /// <summary>
        /// Only resource objects whose Ressource is set contribute IDs; every other entry in the
        /// collection is skipped, and an empty collection gives two empty ID lists.
        /// </summary>
        public static IList<FLSAbwesenheitObjekt> LadeAbwesenheiten(DateTime vonLokal, DateTime bisLokal,
            FLSZeichenObjekteCollection listeZeichenObjekte)
        {
            IList<FLSAbwesenheitObjekt> ergebnis = new List<FLSAbwesenheitObjekt>();

            ArrayList akArray = new ArrayList();
            ArrayList maschArray = new ArrayList();

            foreach (FLSZeichenObjekte p in listeZeichenObjekte)
            {
                //nur Ressourcenobjekte; die Elemente werden auf Maschinen und Arbeitskräfte aufgeteilt
                  //hier rein sollte NIE eine Maschinengruppe landen!
                  if (p is FLSRessourcenObjekt && ((FLSRessourcenObjekt)p).Ressource != null)
                  {
                      // Structure types other than Arbeitskraft and Maschine match neither branch,
                      // so their resources are never queried.
                      if (((FLSRessourcenObjekt)p).Ressource.StrukturTyp == Strukturen.StrukturTyp.Arbeitskraft)
                          akArray.Add(((FLSRessourcenObjekt)p).Ressource.RessourcenHeaderID);
                      else if (((FLSRessourcenObjekt)p).Ressource.StrukturTyp == Strukturen.StrukturTyp.Maschine)
                          maschArray.Add(((FLSRessourcenObjekt)p).Ressource.RessourcenHeaderID);
                  }
            }

            // Worker absences come first and machine absences are appended, so the result keeps
            // that order before it is wrapped.
            ArrayList abwesenheiten = Abwesenheit.GetAbwesenheit_AK(akArray, vonLokal, bisLokal);

            abwesenheiten.AddRange(Abwesenheit.GetAbwesenheit_Masch(maschArray, vonLokal, bisLokal));

            //da die Abwesenheiten immer auf ALLE Ressourcen angezeigt werden (z.B. auch mit rausgefilterten Spalten, wo man sie nicht mehr sieht!),
            //darf man hier auf keinen Fall auf die sichtbaren Ressourcen filtern
            foreach (Abwesenheit abw in abwesenheiten)
            {
                //erstelle Abwesenheitsobjekt
                FLSAbwesenheitObjekt abwt = new FLSAbwesenheitObjekt(abw.RessourcenHeaderID, abw.AbwZeitVon, abw.AbwZeitBis, abw.AbwesenheitArt);
                ergebnis.Add(abwt);
            }

            return ergebnis;
        }

        /// <summary>
        /// teilt die Abwesenheiten in eine neue Sortierung auf. Jeder Ressource wird eine Liste von Abwesenheiten zugeordnet
        /// Sort je RessourcenHeaderID
        /// </summary>
        /// <param name="abwesenheiten"></param>
        /// <returns></returns>
        internal static SortedList<int, List<FLSAbwesenheitObjekt>> AufRessourcenAufteilen(IList<FLSAbwesenheitObjekt> abwesenheiten)
        {
            // SortedList keeps the keys in ascending resource header ID order, while each inner
            // list keeps the order of the input list.
            SortedList<int, List<FLSAbwesenheitObjekt>> ergebnis = new SortedList<int, List<FLSAbwesenheitObjekt>>();

            List<FLSAbwesenheitObjekt> temp;
            foreach (FLSAbwesenheitObjekt abw in abwesenheiten)
            {
                // The first absence of a resource creates and registers its list; later ones with
                // the same ID are added to that same list, so duplicates are kept rather than
                // rejected.
                if (!ergebnis.TryGetValue(abw.ressourceheaderid, out temp))
                {
                    temp = new List<FLSAbwesenheitObjekt>();
                    ergebnis.Add(abw.ressourceheaderid, temp);
                }
                temp.Add(abw);
            }

            return ergebnis;
        }
    }
}
