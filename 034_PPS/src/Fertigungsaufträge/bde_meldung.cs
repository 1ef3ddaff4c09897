/*
 * Holds one production feedback record for a production order position, made up of times,
 * quantities and resource references, and persists it through the ZephirDatenklasse base.
 * CreateEntityParameter names the table and display label, GetSaveFields turns the fields into
 * named parameters for writing, and LoadFields fills the same fields back from a data reader. Each
 * saved quantity is a WertEinheit written as two columns, the number and its unit, so a value and
 * its unit are stored together.
 */
using System;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using Fenvito.Dal;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Misc;

namespace PPS.Fertigungsaufträge
{
	public class BDE_Meldung : ZephirDatenklasse
	{
        /// <summary>
        /// Key of the owning production order position; it is written to the PositionID column.
        /// </summary>
        private int fapID;
        #region Mit Einheit
        /// <summary>
        /// Each of these pairs a number with its unit; where LoadFields reads one back, it rebuilds
        /// it with WE.GetWertEinheit from the column base name.
        /// </summary>
        private WertEinheit istZeit;
        private WertEinheit istZeitMaschine;
        private WertEinheit istZeitAKPool;
        private WertEinheit istZeitMaschinenPool;
        private WertEinheit ruestZeit;
        private WertEinheit menge;
        private WertEinheit ausschuss;
        private WertEinheit nacharbeit;
        private WertEinheit mehrarbeit;
        public WertEinheit IstZeit
        {
            get { return istZeit; }
            set { istZeit = value; }
        }
        public WertEinheit IstZeitMaschine
        {
            get { return istZeitMaschine; }
            set { istZeitMaschine = value; }
        }
        public WertEinheit IstZeitAKPool
        {
            get { return istZeitAKPool; }
            set { istZeitAKPool = value; }
        }
        public WertEinheit IstZeitMaschinenPool
        {
            get { return istZeitMaschinenPool; }
            set { istZeitMaschinenPool = value; }
        }
        public WertEinheit Ruestzeit
        {
            get { return ruestZeit; }
            set { ruestZeit = value; }
        }
        public WertEinheit Menge
        {
            get { return menge; }
            set { menge = value; }
        }
        public WertEinheit Ausschuss
        {
            get { return ausschuss; }
            set { ausschuss = value; }
        }
        public WertEinheit Mehrarbeit
        {
            get { return mehrarbeit; }
            set { mehrarbeit = value; }
        }
        public WertEinheit Nacharbeit
        {
            get { return nacharbeit; }
            set { nacharbeit = value; }
        }
        #endregion
        private DateTime rueckmeldezeit;
        public DateTime Rueckmeldezeit
        {
            get { return rueckmeldezeit; }
            set { rueckmeldezeit = value; }
        }
        /// <summary>
        /// Kept beside ressourcenheaderID; each of the two goes to its own column as a plain
        /// integer.
        /// </summary>
        private int ressourcenheaderIDsoll;
        private int ressourcenheaderID;
        public int RessourcenHeaderID
        {
            get { return ressourcenheaderID; }
            set { ressourcenheaderID = value; }
        }
        public int FAPID
        {
            get { return fapID; }
            set { fapID = value; }
        }
        public int RessourcenHeaderIDSoll
        {
            get { return ressourcenheaderIDsoll; }
            set { ressourcenheaderIDsoll = value; }
        }
        private int ausschusgrundID;
        public int AusschussgrundID
        {
            get { return ausschusgrundID; }
            set { ausschusgrundID = value; }
        }
        /// <summary>
        /// Used for a new record: the position key comes from parent.ID, so a later save writes it
        /// to PositionID.
        /// </summary>
        public BDE_Meldung(FertigungsauftragPosition parent)
            : base(parent)
        {
            fapID = parent.ID;
        }

        /// <summary>
        /// Used for an existing record with the given ID; this constructor leaves fapID at 0, so
        /// only LoadFields or the FAPID setter gives it a value.
        /// </summary>
        public BDE_Meldung(FertigungsauftragPosition parent, int ID)
            : base(parent, ID)
        {
        }

        protected override void CreateEntityParameter(EntityParams parms)
        {
            // Ties this class to its table; the column names in GetSaveFields and LoadFields must
            // exist there.
            parms.Tabelle = Fenvito.Dal.Schema.Tables.Fertigungsauftragspositionsrueckmeldung;
            parms.EntityBezeichnung = "BDE - Meldung";
            parms.EntityGeschlecht = Geschlecht.Männlich;
        }

        protected override Parameter[] GetSaveFields()
        {
            // Each WertEinheit yields two parameters: WertParameter for the number under the base
            // name, and EinheitParameter for the unit under that name plus WE. For example, menge
            // goes to Menge and MengeWE.
            return new Parameter[] { 
                new Parameter("RessourcenHeaderID", RessourcenHeaderID),                
                new Parameter("RessourcenHeaderIDSoll", RessourcenHeaderIDSoll),              
                new Parameter("PositionID", FAPID),
                new Parameter("RuckmeldungsDatum", rueckmeldezeit),
                new WertParameter("Menge", menge),
                new EinheitParameter("MengeWE", menge),
                new WertParameter("Nacharbeit", nacharbeit),
                new EinheitParameter("NacharbeitWE", nacharbeit),
                new WertParameter("Ausschuss", ausschuss),
                new EinheitParameter("AusschussWE", ausschuss),
                new WertParameter("Mehrarbeit", mehrarbeit),
                new EinheitParameter("MehrarbeitWE", mehrarbeit),
                new WertParameter("IstZeit", istZeit),
                new EinheitParameter("IstZeitWE", istZeit),
                new WertParameter("IstZeitMaschine", istZeitMaschine),
                new EinheitParameter("IstZeitMaschineWE", istZeitMaschine),
                new WertParameter("Ruestzeit", ruestZeit),
                new EinheitParameter("RuestzeitWE", ruestZeit)};
        }


		[Obsolete("Die Funktion der Tabelle 'fertigungsauftragspositionsrueckmeldung' wird bereits durch 'arbeitsgangstatus' wahrgenommen.")]
		protected override void LoadFields(IDataReaderEx rd)
        {
            // The names read here must match the columns written in GetSaveFields, or a saved
            // record cannot be read back into the same fields.
            RessourcenHeaderID = rd.GetInt32("RessourcenHeaderID");
            RessourcenHeaderIDSoll = rd.GetInt32("RessourcenHeaderIDSoll");
            FAPID = rd.GetInt32("PositionID");
            Rueckmeldezeit = rd.GetDateTime("RuckmeldungsDatum");
            // The base name alone is passed, not the WE column, and WE.GetWertEinheit rebuilds the
            // value and its unit from it.
            Menge = WE.GetWertEinheit(rd, "menge");
            Ausschuss = WE.GetWertEinheit(rd, "ausschuss");
            Mehrarbeit = WE.GetWertEinheit(rd, "mehrarbeit");
            Nacharbeit = WE.GetWertEinheit(rd, "nacharbeit");
            IstZeit = WE.GetWertEinheit(rd, "IstZeit");
            IstZeitMaschine = WE.GetWertEinheit(rd, "IstZeitMaschine");
            Ruestzeit = WE.GetWertEinheit(rd, "ruestzeit");
        }
	}
}
