/*
 * Represents one transport method of a carrier (Transportdienst), with description, match code,
 * time, weight and a goods-return flag, persisted through the ZephirDatenklasse overrides. Every
 * instance adds itself to its carrier's Transportarten list when constructed and removes itself
 * after deletion, so that list is how callers reach a carrier's methods. GetByID finds a method by
 * loading its carrier and searching that list, while ConfirmInDB only checks that the row exists.
 */
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Base;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using Fenvito.Dal;
using WindowsControlLibrary.SpecialControls.Einheiten;


namespace Transportdienste {
    public class Transportart : ZephirDatenklasse {
        private string bezeichnung = "";
        private string matchcode = "";
        private Transportdienst transportdienst;
        private int zeit;
        private WertEinheit gewicht;
        private bool warenrückgabe;


        public string Bezeichnung {
            set { bezeichnung = value; }
            get { return bezeichnung; }
        }
        public string MatchCode {
            set { matchcode = value; }
            get { return matchcode; }
        }



        public int Zeit {
            set { zeit= value; }
            get { return zeit; }
        }

        public WertEinheit Gewicht {
            get {
                return gewicht;
            }
            set {
                gewicht = value;
            }
        }

        public bool Warenrückgabe
        {
            get { return warenrückgabe; }
            set { warenrückgabe = value; }
        }

        #region Constructors

        /// <summary>
        /// Constructor for a new method. It fills in a default description and match code, a weight
        /// value and no goods return, then registers in the carrier's list, so transportdienst must
        /// not be null.
        /// </summary>
        public Transportart(Transportdienst transportdienst)
            : base(transportdienst) {
            this.transportdienst = transportdienst;
            Bezeichnung = "Standard";
            MatchCode = "Std";
            this.Gewicht = WertEinheit.GetWertEinheit(0, 19);
            warenrückgabe = false;
            this.Transportdienst.Transportarten.Add(this);
        }

        public Transportart(Transportdienst transportdienst, int transportartID)
            : base(transportdienst, transportartID) {
            this.transportdienst = transportdienst;
            this.Transportdienst.Transportarten.Add(this);
        }
        #endregion

        protected override void CreateEntityParameter(EntityParams parms) {
            parms.EntityBezeichnung = "Transportart";
            parms.EntityGeschlecht = Geschlecht.feminin;
            parms.Tabelle = Fenvito.Dal.Schema.Tables.Transportarten;
        }

        #region Fields
        protected override void LoadFields(IDataReaderEx rd) {
            
            // The carrier is not read here; it comes from the constructor, while GetSaveFields
            // writes its ID into glTransportdienstID.
            Bezeichnung = rd.GetString("aBezeichnung");
            Zeit = rd.GetInt32("zeit");
            MatchCode = rd.GetString("aMatchCode");
            // Weight is stored as text and parsed back with WertEinheit.Parse.
            Gewicht = WertEinheit.Parse(rd.GetString("aGewicht"));
            warenrückgabe = rd.GetBoolean("bWarenrueckgabe");
        }

        /// <summary>
        /// Combo boxes show methods by this text, and the logistics form matches return methods by
        /// the same Bezeichnung.
        /// </summary>
        public override string ToString() {
            return Bezeichnung;
        }
        #endregion

        protected override Parameter[] GetSaveFields() {
            Parameter[] p = {
                                new Parameter("aBezeichnung", Bezeichnung),
                                new Parameter("Zeit", Zeit),
                                new Parameter("aMatchCode", MatchCode),
                                new Parameter("glTransportdienstID", Transportdienst.ID),
                                new Parameter("aGewicht", Gewicht),
                                new Parameter("bWarenrueckgabe", Warenrückgabe)
                            };
            return p;
        }

        #region Delete
        protected override void DeleteImpl() {
            base.DeleteImpl();
            // The base deletion runs first, so the method leaves the carrier's list only if that
            // call returns without throwing.
            Transportdienst.Transportarten.Remove(this);
        }
        #endregion

        public int TransportArtID {
            get { return ID; }
        }

        public Transportdienst Transportdienst {
            get {
                return transportdienst;
            }
        }

        public static Transportart GetByID(int transportArtID) {
            // A null query result ends the lookup with null. Otherwise the carrier is loaded anew,
            // so the returned method belongs to a fresh Transportdienst instance, not one a caller
            // may already hold, and an ID missing from its list also yields null.
            string tdID = User.Current.Datenbankverbindung.gettext("select glTransportdienstID from Transportarten where glTransportartenID=" + transportArtID);
            if (tdID == null) return null;
            Transportdienst td = new Transportdienst(int.Parse(tdID));
            foreach (Transportart art in td.Transportarten) {
                if (art.ID == transportArtID) {
                    return art;
                }
            }
            return null;
        }

        public static bool ConfirmInDB(int id) {
            using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT glTransportartenID FROM transportarten WHERE glTransportartenID=" + id)) {
                // True when at least one row with that ID exists.
                return rd.Read();
            }
        }

    }
}
