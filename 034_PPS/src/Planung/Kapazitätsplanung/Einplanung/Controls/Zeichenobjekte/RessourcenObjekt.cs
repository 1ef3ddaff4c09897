/*
 * One row of the planning board. It is either a Werkbereich label or a resource row that is filled
 * with its pool colour and shows the resource name. Each new instance takes its vertical position
 * from a static counter shared by all instances, so rows stack in creation order. Resetting
 * Counter before building a new set starts again at the top. The resource is loaded lazily from
 * the AnzeigeObjekt header ID. Draw shifts the row by the scroll offset.
 */
using System;
using System.Drawing;

using PPS.Ressourcen;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Strukturen;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte
{
	public class RessourcenObjekt : IZeichenobjekt
	{
		#region Fields
		private Rectangle rect;

		private PlantafelAnzeigeObjekt ressourcenobjekt;
		private PlantafelWerkbereichLightweightObjekt werkbereichobjekt;

        private IRessourcenInterface ressource;

        private bool aufgeklappt = true;
		#endregion

        #region Constants
        /// <summary>
        /// Layout inside a 20-pixel row: a bar covers y+2 to y+16 and an absence marker covers y+13
        /// to y+19, so both fit within the row height.
        /// </summary>
        public const int BALKENOBJEKT_Y_OFFSET = 2;
        public const int BALKENOBJEKT_HEIGHT = 14;
        public const int ABWESENHEITSOBJEKT_Y_OFFSET = 13;
        public const int ABWESENHEITSOBJEKT_HEIGHT = 6;
        public const int RESSOURCENOBJEKT_HEIGHT = 20;
       #endregion

		#region Static fields
        private static Pen blackPen = new Pen(new SolidBrush(Color.Black), 1);
        private static Font font = new Font("Arial", 10);
        private static Font boldFont = new Font("Arial", 10, FontStyle.Bold);
        private static SolidBrush backgroundBrush = new SolidBrush(Color.White);

        private static SolidBrush redBrush = new SolidBrush(Color.Red);
        private static SolidBrush blueBrush = new SolidBrush(Color.Black);
        private static SolidBrush blackBrush = new SolidBrush(Color.DarkBlue);
		/// <summary>
		/// The row index of the next instance created. Every constructor reads it and then
		/// increments it.
		/// </summary>
		private static int counter = 0;
		#endregion
		#region Properties

        /// <summary>
        /// When a Werkbereich is set, Draw paints the label and ignores AnzeigeObjekt.
        /// </summary>
        public bool isWerkbereichLabel
        {
            get { return WerkbereichObjekt != null; }
        }
        public bool Aufgeklappt
        {
            get { return this.aufgeklappt; }
            set { aufgeklappt = value; }
        }
        public Rectangle BoundingRectangle 
		{
			get { return rect; }
		}

		public PlantafelAnzeigeObjekt AnzeigeObjekt 
		{
			get { return ressourcenobjekt; } 
			set { ressourcenobjekt = value; }
		}

		public PlantafelWerkbereichLightweightObjekt WerkbereichObjekt
		{
			get { return werkbereichobjekt; }
			set { werkbereichobjekt = value; }
		}

		/// <summary>
		/// Ressource
		/// </summary>
        public IRessourcenInterface Ressource
		{
			get 
			{ 
                // Without an AnzeigeObjekt there is nothing to load, so callers get null.
                if (AnzeigeObjekt == null)
                {
                    return null;
                }
                if (ressource == null)
                {
                    // Created on first access and cached in the field for later reads.
                    ressource = RessourcenFactory.CreateRessource(AnzeigeObjekt.RessourcenHeaderID);
                }
				return ressource; 
			}
		}

		public static int Counter 
		{
			// Assigning this resets the shared counter to 0, so the next row is placed at y 0.
			set { counter = 0; }
		}

        public string ToolTipText
        {
            get
            {
                string s = string.Empty;
                
                if (Ressource != null)
                {
                    if (s.Length > 0)
                    {
                        s += System.Environment.NewLine;
                    }
                    s += Sprachtools.Translate("Ressourcennummer: {0}\r\nRessourcenbezeichnung: {1}", Ressource.Nummer, Ressource.Bezeichnung);
                }

                // If an AnzeigeObjekt exists, its Werkbereich is used even when null, and this
                // object's own label Werkbereich is used only without an AnzeigeObjekt.
                PlantafelWerkbereichLightweightObjekt wo = (AnzeigeObjekt != null ? AnzeigeObjekt.WerkbereichObjekt : WerkbereichObjekt);

                if (wo != null)
                {
                    if (s.Length > 0)
                    {
                        // Sections are separated by a blank line, so the tooltip reads resource,
                        // then Werkbereich, then pool, with any missing section left out.
                        s += "\r\n\r\n";
                    }
                    s += Sprachtools.Translate("Werkbereichnummer: {0}\r\nWerkbereichbezeichnung: {1}", wo.Werkbereichnummer, wo.Werkbereichbezeichnung);
                }

                if (AnzeigeObjekt != null && AnzeigeObjekt.PoolObjekt != null)
                {
                    if (s.Length > 0)
                    {
                        s += "\r\n\r\n";
                    }
                    s += Sprachtools.Translate("Ressourcenpoolnummer: {0}\r\nRessourcenpoolbezeichnung: {1}", AnzeigeObjekt.PoolObjekt.Poolnummer, AnzeigeObjekt.PoolObjekt.Poolbezeichnung);
                }
                return s;
            }
        }
        #endregion

		#region Konstruktor(en)

        /// <param name="werkbereichobjekt">Werkbereich, dessen Bezeichnung als Label angezeigt wird</param>
        /// <param name="ressourcenobjekt">Das Anzeigeobjekt der Ressource</param>
        /// <param name="breite">Breite des Objekts</param>
        public RessourcenObjekt(PlantafelWerkbereichLightweightObjekt werkbereichobjekt, PlantafelAnzeigeObjekt ressourcenobjekt, int breite)
		{
			this.WerkbereichObjekt = werkbereichobjekt;
			this.AnzeigeObjekt = ressourcenobjekt;
            // For example, after a reset the third instance gets counter 2 and so rect (0, 40,
            // breite, 20).
            this.rect = new Rectangle(0, counter * RESSOURCENOBJEKT_HEIGHT, breite, RESSOURCENOBJEKT_HEIGHT);
			counter++;
		}
		#endregion

		#region Private Methoden

		/// <summary>
		/// Picks the concrete class from StrukturTyp and reads its Bezeichnung. Any other type
		/// throws ApplicationException.
		/// </summary>
		private static string BezeichnungExtrahieren(IRessourcenInterface iri)
		{
			if (iri.StrukturTyp ==  StrukturTyp.Arbeitskraft)
			{
                return (iri as PPS.Ressourcen.Mitarbeiter.Arbeitskraft).Bezeichnung;
			}
			if (iri.StrukturTyp == StrukturTyp.Arbeitskraftgruppe)
			{
                return (iri as PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe).Bezeichnung;
			}
            if (iri.StrukturTyp == StrukturTyp.Maschine)
			{
                return (iri as PPS.Ressourcen.Maschinen.Maschine).Bezeichnung;
			}
			if (iri.StrukturTyp == StrukturTyp.Maschinenpool)
			{
                return (iri as PPS.Ressourcen.Pool.Maschinenpool).Bezeichnung;
			}
			if (iri.StrukturTyp == StrukturTyp.Arbeitskraftpool)
			{
                return (iri as PPS.Ressourcen.Pool.Lohnpool).Bezeichnung;
			}
            if (iri.StrukturTyp == StrukturTyp.Werkzeuge)
            {
                return (iri as PPS.Ressourcen.Werkzeug.Werkzeug).Bezeichnung;
            }
			throw new System.ApplicationException(Sprachtools.Translate("Unbekannter StrukturTyp!"));
		}

		#endregion

		#region IZeichenobjekt Members

		public bool HitTest(Point pt)  
		{
			return this.rect.Contains(pt);
		}

		public void Draw(Graphics g, int offsetX, int offsetY)
		{
			// Draws without the resource number in front of the name.
			Draw(g, offsetX, offsetY, false);
		}

		public void Draw(Graphics g, int offsetX, int offsetY, bool nummerEinblenden)
		{
            // Rows with zero or negative width are not drawn.
            if (rect.Width < 1)
            {
                return;
            }

            Rectangle newRect = new Rectangle(rect.X - offsetX, rect.Y - offsetY, rect.Width, rect.Height);
            // The fill rectangle is inset by one pixel at the top left. For example, rect
            // (0,40,300,20) with offset (0,10) gives a border over x 0–300 and y 30–50, and a fill
            // over x 1–299 and y 31–49, so the fill leaves the border lines visible.
            Rectangle newRectNoBorder = new Rectangle(rect.X - offsetX + 1, rect.Y - offsetY + 1, rect.Width - 1, rect.Height - 1);

            g.DrawRectangle(blackPen, newRect);

            if (isWerkbereichLabel)
            {
                // Label rows get no fill, only the border and the bold red name.
                g.DrawString(WerkbereichObjekt.Werkbereichbezeichnung, boldFont, redBrush, newRect.Left + 1, newRect.Top + 3);
            }
			else if (AnzeigeObjekt != null)
            {
                // The brush is static and shared by all rows, so its colour is set anew before
                // each fill. Rows without a pool use ARGB 0.
                backgroundBrush.Color = Color.FromArgb(AnzeigeObjekt.PoolObjekt != null ? AnzeigeObjekt.PoolObjekt.Poolfarbe : 0);
                g.FillRectangle(backgroundBrush, newRectNoBorder);
				
				// With nummerEinblenden the text reads "Nummer-Bezeichnung". Arbeitskraft rows use
				// blackBrush, which is DarkBlue, and all other types use blueBrush, which is
				// Black.
				g.DrawString((nummerEinblenden ? (Ressource.Nummer + "-") : "") + Ressource.Bezeichnung, 
                    font, 
                    (Ressource.StrukturTyp == StrukturTyp.Arbeitskraft ? blackBrush : blueBrush), 
                    newRect.Left + 3, 
                    newRect.Top + 3);
			}
		}
		#endregion
	}
}
