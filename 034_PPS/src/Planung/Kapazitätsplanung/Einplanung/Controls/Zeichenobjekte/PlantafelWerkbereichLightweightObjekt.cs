/*
 * An immutable summary of a Werkbereich, set once in the constructor. RessourcenObjekt draws its
 * Bezeichnung as a bold red label row and shows the number and name in tooltips.
 */
namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte
{
    public class PlantafelWerkbereichLightweightObjekt
    {
        public PlantafelWerkbereichLightweightObjekt(int werkbereichID, string werkbereichnummer, string werkbereichbezeichnung)
        {
            this.werkbereichID = werkbereichID;
            this.werkbereichnummer = werkbereichnummer;
            this.werkbereichbezeichnung = werkbereichbezeichnung;
        }

        private int werkbereichID;
        public int WerkbereichID
        {
            get { return this.werkbereichID; }
        }

        private string werkbereichnummer;
        public string Werkbereichnummer
        {
            get { return this.werkbereichnummer; }
        }

        private string werkbereichbezeichnung;
        public string Werkbereichbezeichnung
        {
            get { return this.werkbereichbezeichnung; }
        }
    }
}
