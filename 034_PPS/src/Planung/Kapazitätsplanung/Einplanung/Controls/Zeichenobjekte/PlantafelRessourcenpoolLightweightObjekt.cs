/*
 * An immutable summary of a resource pool: its ID, number, name and colour. Set once in the
 * constructor, it is read by RessourcenObjekt for the tooltip text and the row background.
 */
namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte
{
    public class PlantafelRessourcenpoolLightweightObjekt
    {
        public PlantafelRessourcenpoolLightweightObjekt(int poolID, string poolnummer, string poolbezeichnung, int poolfarbe)
        {
            this.poolID = poolID;
            this.poolnummer = poolnummer;
            this.poolbezeichnung = poolbezeichnung;
            this.poolfarbe = poolfarbe;
        }

        private int poolID;
        public int PoolID
        {
            get { return this.poolID; }
        }

        private string poolnummer;
        public string Poolnummer
        {
            get { return this.poolnummer; }
        }

        private string poolbezeichnung;
        public string Poolbezeichnung
        {
            get { return this.poolbezeichnung; }
        }

        /// <summary>
        /// An ARGB integer. RessourcenObjekt turns it into the row fill colour through
        /// Color.FromArgb.
        /// </summary>
        private int poolfarbe;
        public int Poolfarbe
        {
            get { return this.poolfarbe; }
        }
    }
}
