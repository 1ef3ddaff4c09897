/*
 * Presents a technology as an assembly: number and description are read straight from the wrapped
 * Technologie, which is either handed in or built from its ID.
 */
using DatabaseLibrary;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using PPS.Planung.Technologien;

namespace PPS.Betriebsmittel
{
    public class Baugruppe : IBaugruppenInterface
    {
        /// <summary>
        /// Set once by a constructor and never reassigned; every getter reads through it, so it
        /// must not be null.
        /// </summary>
        private PPS.Planung.Technologien.Technologie technologie;
        // ========== Interface ==========
        public string Nummer
        {
            get
            {
                return this.technologie.Nummer;
            }
        }

        public string Bezeichnung
        {
            get
            {
                return this.technologie.Bezeichnung;
            }
        }

        public PPS.Planung.Technologien.Technologie Technologie
        {
            get
            {
                return this.technologie;
            }
        }


        public Baugruppe(PPS.Planung.Technologien.Technologie technologie)
        {
            this.technologie = technologie;
        }

        public Baugruppe(int technologieID)
        {
            this.technologie = new PPS.Planung.Technologien.Technologie(technologieID);
        }

        
    }
}
