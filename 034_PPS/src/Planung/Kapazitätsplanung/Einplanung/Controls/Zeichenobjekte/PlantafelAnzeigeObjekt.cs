/*
 * A mutable holder that ties one resource header ID to its Werkbereich ID and its optional pool
 * and Werkbereich summaries. The constructor starts with zero IDs and null objects.
 * RessourcenObjekt checks each part for null before it uses it for drawing or tooltips.
 */
namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte
{
    public class PlantafelAnzeigeObjekt
    {
        public PlantafelAnzeigeObjekt()
        {
            this.ressourcenheaderID = 0;
            this.werkbereichID = 0;
            this.poolobjekt = null;
            this.werkbereichobjekt = null;
        }

        private int ressourcenheaderID;
        /// <summary>
        /// RessourcenObjekt.Ressource passes this ID to RessourcenFactory to load the resource the
        /// first time it is read.
        /// </summary>
        public int RessourcenHeaderID
        {
            get { return this.ressourcenheaderID; }
            set { this.ressourcenheaderID = value; }
        }

        private int werkbereichID;
        public int WerkbereichID
        {
            get { return this.werkbereichID; }
            set { this.werkbereichID = value; }
        }

        /// <summary>
        /// Null means no pool. RessourcenObjekt then fills the row with ARGB value 0 and leaves the
        /// pool lines out of the tooltip.
        /// </summary>
        private PlantafelRessourcenpoolLightweightObjekt poolobjekt;
        public PlantafelRessourcenpoolLightweightObjekt PoolObjekt
        {
            get { return this.poolobjekt; }
            set { this.poolobjekt = value; }
        }

        private PlantafelWerkbereichLightweightObjekt werkbereichobjekt;
        public PlantafelWerkbereichLightweightObjekt WerkbereichObjekt
        {
            get { return this.werkbereichobjekt; }
            set { this.werkbereichobjekt = value; }
        }
    }
}
