/*
 * Holds the data describing one stock movement and its source document: type, number, record ID,
 * second record ID, the movement area and whether it is a relocation. Apart from the Umlagerung
 * flag, all of these are fixed by the constructor and exposed read-only. Callers can change the
 * public fields freely, and those fields carry the deletion and purchasing flags, an optional
 * article position and warning switches.
 */
using System.Diagnostics;

using BelegeModul;
using Stammdaten;
using DatabaseLibrary;
using ArtikelModul;

using Lagerdaten = Fenvito.Dal.Schema.Lagerdata;

namespace LagerModul
{
    public class Bewegungsobjekt
    {
        /// <summary>
        /// Being static readonly rather than const, these values are read from this assembly at run
        /// time instead of being copied into callers at compile time.
        /// </summary>
        public static readonly string FEAUFTRAG = "FEAuftrag";
        public static readonly string VERLADUNG = "Verladung";
        private string nr;
        private int dsID;
        private int ds2ID;
        private Bewegungsbereich bereich;
        private string belegTyp;
        private bool bUmlagerung;

        public bool WirdGelöscht;
        public bool Einkauf;

        public IArtikelPosition ArtPos = null;
        /// <summary>
        /// The defaults are Stages 1 and both warning switches on, unless the caller changes them
        /// after construction.
        /// </summary>
        public int Stages = 1;
        public bool Inventurwarnung = true;
		public bool Negativwarung = true;

        /// <summary>
        /// This overload is the same as the next one with Umlagerung set to false.
        /// </summary>
        public Bewegungsobjekt(string belegTyp, string belegNr, int belegID, int datensatz2ID, Bewegungsbereich bereich)
        {
            this.nr = belegNr;
            this.dsID = belegID;
            this.ds2ID = datensatz2ID;
            this.bereich = bereich;
            this.belegTyp = belegTyp;
            this.bUmlagerung = false;
        }

        public Bewegungsobjekt(string belegTyp, string belegNr, int belegID, int datensatz2ID, Bewegungsbereich bereich, bool Umlagerung)
        {
            this.nr = belegNr;
            this.dsID = belegID;
            this.ds2ID = datensatz2ID;
            this.bereich = bereich;
            this.belegTyp = belegTyp;
            this.bUmlagerung = Umlagerung;
        }

        public string LBBelegNr
        {
            // The debugger steps over this getter and the others marked this way instead of
            // entering them.
            [DebuggerStepThrough]
            get
            {
                return this.nr;
            }
        }

        public string LBBelegTyp
        {
            [DebuggerStepThrough]
            get
            {
                return this.belegTyp;
            }
        }

        public int LBDatensatzID
        {
            [DebuggerStepThrough]
            get
            {
                return this.dsID;
            }
        }

        public int LBDatensatz2ID
        {
            [DebuggerStepThrough]
            get
            {
                return this.ds2ID;
            }
        }

        public Bewegungsbereich Bewegungsbereich
        {
            [DebuggerStepThrough]
            get
            {
                return this.bereich;
            }
        }
        public bool Umlagerung
        {
            [DebuggerStepThrough]
            get
            {
                return bUmlagerung;
            }
            // Umlagerung is the only constructor value that can be changed later.
            set
            {
                bUmlagerung = value;
            }
        }
    }
}
