/// <summary>
/// Klasse zur Darstellung von Überschriften auf der FeingantterPane
/// </summary>
using System.Drawing;
using System.Collections.Generic;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte
{
	/// <summary>
	/// Zeichenobjekt zur Darstellung von Überschriften
	/// </summary>
	public class ÜberschriftenObjekt : FLSZeichenObjekte
	{
		static Font fontRot = new Font("Arial", 10, FontStyle.Bold);
		static SolidBrush brushRed = new SolidBrush(Color.Red);
		
		/// <summary>
		/// Header bars start at 0; the caller sets the vertical position through LocationY.
		/// </summary>
		int locationY;

		public FLSzuordnungTyp ObjektTyp;
		private bool visible = true;
		
		/// <summary>
		/// initialisiert die Daten
		/// </summary>
		/// <param name="bezeichnung">Text der auf der Übrschrift erscheint</param>
		/// <param name="bgColor">Farbe der Übersrift</param>
		public ÜberschriftenObjekt(string bezeichnung, Color bgColor, FLSzuordnungTyp objektTyp)
		{			
			locationY = 0; 
			height = 0;

			BGBrush = new SolidBrush(bgColor);
            ObjektTyp = objektTyp;

			// The entry in the row-label column uses the header text in bold red with an empty
			// comment.
			übersichtObjekt = new ÜbersichtObjekt(bezeichnung, "", fontRot, fontRot, brushRed, this);
		}

        public bool Visible
        {
            get { return visible; }

            // Changing visibility recomputes height right away, so a hidden header takes 0 pixels
            // and the rows below it move up on the next layout.
            set 
            { 
                if(value != visible)
                {
                    visible = value;
                    this.GetHeight(istBreit); 
                } 
            }
        }


        /// <summary>
        /// Headers carry no assignments or messages; each call returns a new empty list.
        /// </summary>
        public override List<feinzuordnung> Zuordnungen
        {
            get
            {return new List<feinzuordnung>();}
        }
        public override List<FLSagMeldung> Meldungen
        {
            get
            {return new List<FLSagMeldung>();}
        }

		/// <summary>
		/// die zeichnerische Obergrenze der einer Ressource
		/// </summary>
		public override int LocationY
		{
			get{ return locationY; } 
			set{ locationY = value; }		
		}

		public override bool IstBreit
		{
			get{ return istBreit; }
		}
		/// <summary>
		/// gibt die Höhe der einer Ressource wieder
		/// </summary>
		/// <param name="istBreit">Angabe ob es sich um einen unterer oder oberer Balken handel</param>
		/// <returns>gibt die Höhe zurück</returns>
		public override int GetHeight(bool istBreit)
		{
			this.istBreit = istBreit;
            if (visible)
                return height = 32;
            else
                return height = 0;
		}
		/// <summary>
		/// wird eigentlich nicht benötigt, aber da diese Methode in der Abstrakten Objekte
		/// enthalten ist, muss sie implementiert werden...
		/// </summary>
		public override void Remove(LeitstanddargDropItem item, feinzuordnung fz)
		{
		}
		
		/// <summary>
		/// zeichnet den Überschriften Balken
		/// </summary>
		/// <param name="gDraw">Zeichenobjekt</param>
		/// <param name="heightDrawPane">Höhe der der Grafikaffäche, dient zur Ermittlung ob überhaupt gezeichnet werden soll</param>
		public override void Draw(Graphics gDraw, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane,
		  int maxOffsetX, FLSAnzeigeObjekte anzeigen)
		{
			int x = 0;
			int y = locationY - offsetY;

			// Prüfen ob das Objekt überhaupt gezeichnet werden soll
			if( y > heightDrawPane || y + height < 0)
				return;

			// Feld zeichnen
			Rectangle rec = new Rectangle(x, y, widthDrawPane, height);
			gDraw.FillRectangle(BGBrush, rec);
			// Separator on the bar's last pixel row.
			gDraw.DrawLine(FLSZeichenObjekte.penBlack, x, y + height - 1, x + widthDrawPane, y + height - 1);							
		}
	}
}
