/*
 * Represents one supplied item of a work step: an article, the work step ID, target and source
 * storage places, quantity, surcharge, unit, label, type and a fixed-quantity flag, stored as a
 * row of the table fremdleistungsbeistellungen. GetBeistellartikelZuArbeitsgang loads all rows of
 * a work step through the private constructor. Save either inserts or updates a row, and Delete
 * removes one. The id field decides insert versus update: zero means not yet stored, and both
 * SetNew and Clone reset it to zero. The article and storage-place references are excluded from
 * serialization, so after a serialize round trip only the scalar fields survive.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using LagerModul;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul
{
    /// <summary>
    /// After deserialization the article and both storage places are null, so ArtikelID then
    /// returns 1, Kosten returns 0 and Save writes 0 for both storage place IDs.
    /// </summary>
    [Serializable]
    public class BeistellartikelObjekt
    {
        #region Kapselung

        #region private Artikel artikel
        [NonSerialized()]
        private Artikel artikel;
        /// <summary>
        /// Artikel dieser Beistellposition
        /// </summary>
        public Artikel Artikel
        {
            get
            {
                return artikel;
            }
            set
            {
                artikel = value;
            }
        }
        #endregion private Artikel artikel

        #region private LagerPlatz ziellagerplatz
        [NonSerialized()]
        private LagerPlatz ziellagerplatz;
        #endregion private LagerPlatz ziellagerplatz

        #region private LagerPlatz ausgangslagerplatz
        [NonSerialized()]
        private LagerPlatz ausgangslagerplatz;
        #endregion private LagerPlatz ausgangslagerplatz

        #region private int arbeitsgangID
        /// <summary>
        /// Save overwrites this field with the work step ID it is called with.
        /// </summary>
        private int arbeitsgangID;
        /// <summary>
        /// Arbeitsgang zu dieser Beistellposition
        /// </summary>
        public int ArbeitsgangID
        {
            get
            {
                return arbeitsgangID;
            }
            set
            {
                arbeitsgangID = value;
            }
        }
        #endregion private int arbeitsgangID

        #region private int id
        /// <summary>
        /// Only the private constructor, Save after an insert and SetNew change this value; it has
        /// no public setter.
        /// </summary>
        private int id;
        /// <summary>
        /// ID dieser Verweisposition
        /// </summary>
        public int ID
        {
            get
            {
                return this.id;
            }
        }
        #endregion private int id

        #region public int ArtikelID
        /// <summary>
        /// Artikel zu dieser Beistellposition
        /// </summary>
        public int ArtikelID
        {
            get
            {
                // Without an article the ID falls back to 1, which is the same value Save writes
                // as variantenID in that case.
                if (this.artikel != null)
                {
                    return this.artikel.ID;
                }
                else
                {
                    return 1;
                }
            }
        }
        #endregion public int ArtikelID

        #region private string artikelnummer2
        private string artikelnummer2;
        /// <summary>
        /// Sekundäre Artikelnummer für die Berechnung der Herstellkosten sonderlocke
        /// </summary>
        public string Artikelnummer2
        {
            get
            {
                return artikelnummer2;
            }
            set
            {
                this.artikelnummer2 = value;
            }
        }
        #endregion

        #region private string bezeichnung
        private string bezeichnung;
        /// <summary>
        /// Titel dieses Beistellartikel
        /// </summary>
        public string Bezeichnung
        {
            get
            {
                return bezeichnung;
            }
            set
            {
                bezeichnung = value;
            }
        }
        #endregion private string bezeichnung

        #region private decimal menge
        private decimal menge;
        /// <summary>
        /// Menge des Beistellartikels
        /// </summary>
        public decimal Menge
        {
            get
            {
                return menge;
            }
            set
            {
                menge = value;
            }
        }
        #endregion private decimal menge

        #region private decimal zuschlag
        private decimal zuschlag;
        /// <summary>
        /// Zuschlag in % auf den Beistellartikel
        /// </summary>
        public decimal Zuschlag
        {
            get
            {
                return zuschlag;
            }
            set
            {
                zuschlag = value;
            }
        }
        #endregion private decimal zuschlag

        #region private string einheit
        private string einheit;
        /// <summary>
        /// Einheit der Beistellung
        /// </summary>
        public string Einheit
        {
            get
            {
                return einheit;
            }
            set
            {
                einheit = value;
            }
        }
        #endregion private string einheit

        #region private int zuschlageinheit
        private int zuschlageinheit;
        /// <summary>
        /// Information über Einberechnung der Materialgemeinkosten, PPSParameter.MaterialGkZuschlagTyp_xx
        /// </summary>
        public int ZuschlagEinheit
        {
            get
            {
                return zuschlageinheit;
            }
            set
            {
                zuschlageinheit = value;
            }
        }
        #endregion private int zuschlageinheit

        #region private decimal kosten
        /// <summary>
        /// Kosten der Beistellung
        /// </summary>
        public decimal Kosten
        {
            // The cost is the article's EP times the quantity, rounded to two decimals with
            // Math.Round's default midpoint-to-even rule. For example, EP 1.3333 times 3 gives
            // 3.9999, which becomes 4.00. Without an article the cost is 0.
            get
            {
                if (this.artikel != null)
                {
                    return Math.Round((this.artikel.EP * this.menge),2);
                }
                else
                {
                    return 0;
                }

            }
        }
        #endregion private decimal kosten



        /// <summary>
        /// Persisted in the column etyp; on load every stored value other than
        /// BeistellartikelFremdarbeitsgang is read back as BeistellartikelLagerplatz.
        /// </summary>
        private BeistellartikelObjektTyp typ;

        /// <summary>
        /// BeistellartikelObjektTyp OK
        /// </summary>
        public BeistellartikelObjektTyp Typ
        {
            get
            {
                return typ;
            }
            set
            {
                typ = value;
            }
        }


        #region private bool mengeFix
        private bool mengeFix;
        /// <summary>
        /// Indikator ob die Beistellmenge Fix ist.
        /// </summary>
        public bool MengeFix
        {
            get
            {
                return mengeFix;
            }
            set
            {
                mengeFix = value;
            }
        }
        #endregion

        #region public bool IsNew
        /// <summary>
        /// Gibt an ob dieser beistellartikel neu und somit nocht nicht gespeichert ist.
        /// </summary>
        public bool IsNew
        {
            get
            {
                // A position counts as new exactly when its id is zero, which makes the next Save
                // insert a row.
                return id == 0;
            }
        }
        #endregion public bool IsNew


        public LagerPlatz Ziellagerplatz
        {
            get { return ziellagerplatz; }
            set { ziellagerplatz = value; }
        }

       
        public LagerPlatz Ausgangslagerplatz
        {
            get { return ausgangslagerplatz; }
            set { ausgangslagerplatz = value; }
        }
        #endregion Kapselung

        #region public void SetNew()
        /// <summary>
        /// Markiert diesen Beistellartikel als neu.
        /// </summary>
        public void SetNew()
        {
            // Only resets the id; the row that may already exist in the database is left
            // untouched, and the next Save inserts a second row.
            this.id = 0;
        }
        #endregion public void SetNew()

        #region Konstruktoren

        #region public BeistellartikelObjekt()
        /// <summary>
        /// Konstruktor für einen neuen Datensatz
        /// </summary>
        public BeistellartikelObjekt() 
        {
        }
        #endregion public BeistellartikelObjekt()

        #region private BeistellartikelObjekt(int id, Artikel Artikel, int ArbeitsgangID, LagerPlatz Ziellagerplatz, LagerPlatz Ausgangslagerplatz, decimal Menge, decimal Zuschlag, string Einheit, string Bezeichnung, string Artikelnummer2, int Zuschlageinheit, BeistellartikelObjektTyp typ)
        /// <summary>
        /// Kontruktor-Zugriff-auf_Datensatz für einen bestehenden Datensatz
        /// </summary>
        private BeistellartikelObjekt(int id, Artikel Artikel, int ArbeitsgangID, LagerPlatz Ziellagerplatz, 
            LagerPlatz Ausgangslagerplatz, decimal Menge, decimal Zuschlag, string Einheit, string Bezeichnung, string Artikelnummer2, int Zuschlageinheit, BeistellartikelObjektTyp typ, bool mengeFix)
        {
            // Datenbanksichere Initialisierung
            this.id = id;

            // Kapsel-Initialisierung
            this.artikel = Artikel;
            // Takes every value as given, without checks; it is used by Clone and by the loader.
            this.arbeitsgangID = ArbeitsgangID;
            this.ziellagerplatz = Ziellagerplatz;
            this.ausgangslagerplatz = Ausgangslagerplatz;
            this.menge = Menge;
            this.zuschlag = Zuschlag;
            this.einheit = Einheit;
            this.bezeichnung = Bezeichnung;
            this.artikelnummer2 = Artikelnummer2;
            this.zuschlageinheit = Zuschlageinheit;
            this.typ = typ;
            this.mengeFix = mengeFix;
        }
        #endregion private BeistellartikelObjekt(int id, Artikel Artikel, int ArbeitsgangID, LagerPlatz Ziellagerplatz, LagerPlatz Ausgangslagerplatz, decimal Menge, decimal Zuschlag, string Einheit, string Bezeichnung, string Artikelnummer2, int Zuschlageinheit, BeistellartikelObjektTyp typ)

        #region public static BeistellartikelObjekt Clone(BeistellartikelObjekt source)
        /// <summary>
        /// Erstellt eine unverknüpfte Kopie dieses Beistellartikels.
        /// </summary>
        public static BeistellartikelObjekt Clone(BeistellartikelObjekt source)
        {
            // The copy gets id 0, so saving it inserts a new row. It shares the same Artikel and
            // LagerPlatz objects with the source, and only the references are copied.
            return new BeistellartikelObjekt(0, source.artikel, source.arbeitsgangID,
                source.ziellagerplatz, source.ausgangslagerplatz, source.menge, source.zuschlag,
                source.einheit, source.bezeichnung, source.artikelnummer2, source.zuschlageinheit, source.typ, source.mengeFix);
        }
        #endregion public static BeistellartikelObjekt Clone()
        #endregion Konstruktoren

        #region Datenbankzugriffe

        /// <summary>
        /// The work step ID is passed in instead of being taken from the object. When NeuerAG is
        /// true a row is inserted even if the position already has an id, and id then holds the key
        /// of the new row.
        /// </summary>
        public void Save(int ArbeitsGangID, bool NeuerAG)
        {
            try
            {
                // Falls back to 1 when no article is set, matching ArtikelID.
                int artikelID = 0;
                if (this.artikel != null)
                {
                    artikelID = this.artikel.ID;
                }
                else
                {
                    artikelID = 1;
                }
                // Erstellen des Parameterarrays
                Parameter[] p = new Parameter[] {
                    new Parameter("arbeitsgangID", ArbeitsGangID),
                    new Parameter("variantenID", artikelID),
                    new Parameter("ziellagerplatzID", this.ziellagerplatz == null ? 0 : this.ziellagerplatz.ID),
                    new Parameter("ausgangslagerplatzID", this.ausgangslagerplatz == null ? 0 : this.ausgangslagerplatz.ID),
                    new Parameter("artikelnummer2", this.artikelnummer2),
                    new Parameter("menge", this.menge),
                    new Parameter("zuschlag", this.zuschlag),
                    new Parameter("einheit", this.einheit),
                    new Parameter("bezeichnung", this.bezeichnung),
                    new Parameter("zuschlageinheit", this.zuschlageinheit),
                 new Parameter("etyp", this.typ),
                 new Parameter("emengefix", this.mengeFix ? 1 : 0)
                };
                
                // The field is assigned before the database call, so it holds the new work step ID
                // even when the insert or update fails.
                arbeitsgangID = ArbeitsGangID;
                if (this.IsNew || NeuerAG)
                {
                    // The key returned by the insert becomes the id, so later Save calls update
                    // this row.
                    this.id = User.Current.Datenbankverbindung.InsertValues_ID("fremdleistungsbeistellungen",p);
                }
                else
                {
                    // The update targets the row by positionid, which is the id read at load time
                    // or returned by the insert.
                    User.Current.Datenbankverbindung.UpdateValues("fremdleistungsbeistellungen","positionid=" + this.id, p);
                }

            }
            catch (ApplicationException ae)
            {
                // Only ApplicationException is wrapped, with a translated message containing the
                // original text; other exception types pass through unchanged.
                throw new ApplicationException(Sprachtools.Translate("Datensatz konnte nicht gespeichert werden! ({0})", ae.Message));
            }

        }

        

        /// <summary>
        /// Datenbankzugriff um diesen Beistellartikel zu löschen.
        /// </summary>
        public void Delete()
        {
            try
            {
              // For a position that was never saved, ID is 0 and the delete condition is
              // positionid=0.
              User.Current.Datenbankverbindung.DeleteRow("fremdleistungsbeistellungen","positionid=" + this.ID) ;
            }
            catch (ApplicationException ae)
            {
                throw new ApplicationException(Sprachtools.Translate("Datensatz konnte nicht gelöscht werden!\r\n({0})", ae.Message));
            }
        }

        /// <summary>
        /// Returns an empty list when the work step has no rows; ORDER BY etyp keeps positions of
        /// the same type together.
        /// </summary>
        public static List<BeistellartikelObjekt> GetBeistellartikelZuArbeitsgang(int arbeitsgangid)
        {
            List<BeistellartikelObjekt> liste = new List<BeistellartikelObjekt>();
            string sql = "SELECT * FROM fremdleistungsbeistellungen WHERE arbeitsgangid=" + arbeitsgangid + " ORDER BY etyp";
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (rd.Read())
                {
                    // Each row loads its article and both storage places with separate calls, so
                    // one work step with n positions causes n article loads and 2n storage place
                    // lookups.
                    liste.Add(new BeistellartikelObjekt(rd.GetInt32("positionid"),
                                                        Artikel.Load(rd.GetInt32("variantenid")),
                                                        rd.GetInt32("arbeitsgangid"),
                                                        LagerManager.GetLagerPlatz(rd.GetInt32("ziellagerplatzid")),
                                                        LagerManager.GetLagerPlatz(rd.GetInt32("ausgangslagerplatzid")),
                                                        rd.GetDecimal("menge"),
                                                        rd.GetDecimal("zuschlag"),
                                                        rd.GetNullsafeString("einheit"),
                                                        rd.GetNullsafeString("bezeichnung"),
                                                        rd.GetNullsafeString("artikelnummer2"),
                                                        rd.GetInt16("zuschlageinheit"),
                                                        (BeistellartikelObjektTyp)(rd.GetInt16("etyp") == (int)BeistellartikelObjektTyp.BeistellartikelFremdarbeitsgang ? BeistellartikelObjektTyp.BeistellartikelFremdarbeitsgang : BeistellartikelObjektTyp.BeistellartikelLagerplatz),
                                                        rd.GetInt16("emengefix") == 1  )
                               );
                }
            }

            // The returned objects carry their database ids, so saving them without NeuerAG
            // updates the existing rows.
            return liste;
        }

        #endregion Datenbankzugriffe
    }

}
