/*
 * Carries the data of one stock movement: the target document type, number and IDs, the area it
 * belongs to, and flags that callers set after construction. The constructor fixes the identifying
 * values, which are then exposed read-only. Umlagerung, UrsprungsbelegTyp and the public fields
 * stay open for changes. ZielBelegTypOriginal turns the stored type string into a BelegTyp each
 * time it is read.
 */
using System.Diagnostics;
using DatabaseLibrary;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Lagerverwaltung.Lagerhistory
{
    public class Bewegungsobjekt
    {
        #region Private Felder
        /// <summary>
        /// Has no constructor parameter and keeps its default until the UrsprungsbelegTyp setter is
        /// called.
        /// </summary>
        private BelegTyp ursprungsbelegTyp;
        private Bewegungsbereich bereich;
        public IArtikelPosition ArtPos;
        /// <summary>
        /// Both warning flags start as true, so a caller has to clear them explicitly to turn
        /// either warning off.
        /// </summary>
        public bool Inventurwarnung = true;
        public bool Negativwarnung = true;
        /// <summary>
        /// Starts at 1 for every new instance; nothing in this class changes it.
        /// </summary>
        public int Stages = 1;
        private bool bUmlagerung;
        public bool WirdGelöscht;
        private int ds2ID;
        private int dsID;
        public static readonly string FEAUFTRAG;
        public bool Einkauf;
        private string nr;
        public static readonly string VERLADUNG;
        /// <summary>
        /// Kept as the raw type string from the constructor; ZielBelegTyp returns it unchanged and
        /// ZielBelegTypOriginal resolves it through BelegTypenEnum.
        /// </summary>
        private string zielbelegTyp;
        #endregion

        #region Konstruktor
        /// <summary>
        /// Sets the two shared name constants once, before the first use of the class; the results
        /// of the two Translate calls are not stored.
        /// </summary>
        static Bewegungsobjekt()
        {
            FEAUFTRAG = "FEAuftrag";
            VERLADUNG = "Verladung";
            Sprachtools.Translate("FEAuftrag");
            Sprachtools.Translate("Verladung");
        }

        /// <summary>
        /// BelegTyp is stored as a string rather than a BelegTyp value, and Datensatz2ID is kept as
        /// a second key next to BelegID.
        /// </summary>
        public Bewegungsobjekt(string BelegTyp, string BelegNr, int BelegID, int Datensatz2ID, Bewegungsbereich Bereich)
        {
            this.nr = BelegNr;
            this.dsID = BelegID;
            this.ds2ID = Datensatz2ID;
            this.bereich = Bereich;
            this.zielbelegTyp = BelegTyp;

            // A new object is never a transfer; callers mark transfers afterwards through the
            // Umlagerung setter.
            this.bUmlagerung = false;
        }
        #endregion

        #region Public Felder
        /// <summary>
        /// Belegtyp der Aktivierung der das Bewegungsobjekt erzeugt hat
        /// </summary>
        public BelegTyp UrsprungsbelegTyp
        {
            get
            {
                return this.ursprungsbelegTyp;
            }
            set
            {
                this.ursprungsbelegTyp = value;
            }
        }

        /// <summary>
        /// originalBelegtyp des Beleges, aus denen die Bewegung stammt.
        /// Bsp: RL E löscht ERechnung -> zielbelegtyp = RL E, originBelegtyp = E-Rechnung
        /// </summary>
        public BelegTyp ZielBelegTypOriginal
        {
            get
            {
                // The lookup runs on every read, so a type string that BelegTypenEnum cannot
                // resolve only shows up when this property is accessed.
                return BelegTypenEnum.GetByBelegtyp(this.zielbelegTyp).BelegTyp;
            }
        }

        /// <summary>
        /// Bewegungsbereich
        /// </summary>
        public Bewegungsbereich Bewegungsbereich
        {
            [DebuggerStepThrough]
            get
            {
                return this.bereich;
            }
        }

        /// <summary>
        /// Ist das Bewegungsobjekt eine Umagerung?
        /// </summary>
        public bool Umlagerung
        {
            [DebuggerStepThrough]
            get
            {
                return this.bUmlagerung;
            }
            set
            {
                this.bUmlagerung = value;
            }
        }

        /// <summary>
        /// Zweite ID (zusätzliche Identifizierung z.B. Stettingsoffset)
        /// </summary>
        public int LBDatensatz2ID
        {
            [DebuggerStepThrough]
            get
            {
                return this.ds2ID;
            }
        }

        /// <summary>
        /// Identifizierung des Bewgungspsosten (ID des Beleges/ Inventur)
        /// </summary>
        public int LBDatensatzID
        {
            [DebuggerStepThrough]
            get
            {
                return this.dsID;
            }
        }

        /// <summary>
        /// Beleg-Nr, zu der Bewegung
        /// </summary>
        public string ZielBelegNr
        {
            [DebuggerStepThrough]
            get
            {
                return this.nr;
            }
        }

        /// <summary>
        /// Belegtyp, zu dem die Bewegung gehört. 
        /// </summary>
        public string ZielBelegTyp
        {
            [DebuggerStepThrough]
            get
            {
                return this.zielbelegTyp;
            }
        }
        #endregion
    }
}
