/*
 * Represents one row of the lagereinzelobjekte table: a quantity of one article variant at one
 * storage place, with serial, charge, drawing number, version, dates, purchase price and partner
 * links. Instances are filled by Refresh and Laden for a single row, or by LoadMultipleDataSets
 * for lists. Save writes every field back in a transaction, inserting a bare row first when no ID
 * exists yet. A DataRowLocker seeded from the row's versionhash guards editing: QueryEditmode
 * locks and reloads, while LeaveEditmode and Reject release. The static part builds the search
 * queries and strategy orderings, loads in batches, removes zero rows, and nets negative objects
 * against positive ones in Negativmengen_Collector. Three static dictionaries, switched on through
 * the CacheDataFromDB properties, cache partner names and place texts for all instances.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.Linq;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using FiBuModul.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Inventur;
using WaWi.Artikel.Serials;
using WaWi.Belege.Serials;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Dal;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.ZephirEinrichtung;
using Fenvito.Dal.Schema;

namespace WaWi.Artikel.Lagerverwaltung
{
    /// <summary>
    ///     Summary description for LagerEinzelobjekt.
    /// </summary>
    public class LagerEinzelobjekt : ILockableDatensatz, ILagerObjekt
    {
        /// <summary>
        /// Cache of partner names by partner ID, shared by HerstellerBezeichnung and
        /// LieferantenBezeichnung. Null means caching is off; CacheDataFromDB_GetGPBezeichnung
        /// creates or drops it.
        /// </summary>
        private static Dictionary<int, string> dict_cacheGetGPBezeichnung = null;
        /// <summary>
        /// Cache of GetLager results keyed by storage place ID; it stays null while caching is off.
        /// </summary>
        private static Dictionary<int, string> dict_cacheGetLager = null;
        /// <summary>
        /// Cache of GetLagerNummer results keyed by storage place ID; it stays null while caching
        /// is off.
        /// </summary>
        private static Dictionary<int, string> dict_cacheGetLagerNummer = null;

        /// <summary>
        /// Base query for lists. It returns every object row plus the column KBS, which is true
        /// when the partner in LieferantID is a customer with eTyp 1. It keeps only rows with
        /// xNullMengeFlag=0 and ends with an open AND, so callers must append a condition that uses
        /// the leo alias. The left join on the packaging assignments makes gLeoZuo.GebindeID usable
        /// in filters.
        /// </summary>
        private static string leoSelect =
            "SELECT leo.*,(IFNULL(k.eTyp,0)=1) AS KBS FROM lagereinzelobjekte leo LEFT JOIN kunden k ON leo.LieferantID=k.KundenID LEFT JOIN gebindelagereinzelobjektzuordnungen gLeoZuo ON gLeoZuo.LagerEinzelObjektID = leo.LagerObjektID WHERE xNullMengeFlag=0 AND ";
        /// <summary>
        /// Same text as leoSelect. Refresh and the strategy-based list queries build on this one.
        /// </summary>
        private static string leoSelectGebindeLeftJoin =
            "SELECT leo.*,(IFNULL(k.eTyp,0)=1) AS KBS FROM lagereinzelobjekte leo LEFT JOIN kunden k ON leo.LieferantID=k.KundenID LEFT JOIN gebindelagereinzelobjektzuordnungen gLeoZuo ON gLeoZuo.LagerEinzelObjektID = leo.LagerObjektID WHERE xNullMengeFlag=0 AND ";
        /// <summary>
        /// Uses an inner join on Gebinde, so only objects that have a packaging row are returned,
        /// once per matching row.
        /// </summary>
        private static string leoSelectGebindeJoin =
            "SELECT leo.*,(IFNULL(k.eTyp,0)=1) AS KBS FROM lagereinzelobjekte leo LEFT JOIN kunden k ON leo.LieferantID=k.KundenID JOIN Gebinde g ON g.LagerEinzelObjektID = leo.LagerObjektID WHERE xNullMengeFlag=0 AND ";
        /// <summary>
        /// Taken from the current user in every constructor. All instance reads and writes go
        /// through it, and the DB property can replace it.
        /// </summary>
        private DB_Connection dbConn;
        /// <summary>
        /// Set by Laden when its query returned at least one row. Callers of the material-list
        /// constructor read it to learn whether a row was found.
        /// </summary>
        public bool gefunden;
        /// <summary>
        /// Lock and version holder for this row. It is created by the inserting constructors,
        /// Laden, Refresh and LoadMultipleDataSets. Editiermodus and QueryEditmode use it without a
        /// null check, so one of those paths must run first.
        /// </summary>
        public DataRowLocker rowLocker;
        private string bemerkungen = "";
        private string bezeichnung = "";
        private string chargennummer = "";
        private ZephirDate dateEinkauf;
        private ZephirDate dateHerstellung;
        private ZephirDate dateVerfall;
        private decimal ekp;
        /// <summary>
        /// True when the partner ID in lieferantID belongs to a customer (the KBS case) rather than
        /// a supplier. It decides whether Lieferant or BeistellKunde resolves that ID.
        /// </summary>
        private bool falscherGeschäftspartnerTyp;
        private WaWi.Geschäftspartner.Lieferant hersteller;

        /// <summary>
        /// menge_geändert is set only by the Menge setter when the value really changes.
        /// Negativmengen_Collector relies on it to save only objects whose quantity it touched.
        /// </summary>
        private bool gelöscht,
            ismodified,
            isnew,
            menge_geändert,
            towerausgelagert;

        private WaWi.Geschäftspartner.Lieferant lieferant;

        /// <summary>
        /// Save writes xNullMengeFlag as the inverse of this field. While it is true, or while a
        /// FapID is set, the row is written with xNullMengeFlag=0 and stays visible to the list
        /// queries.
        /// </summary>
        public bool nullMengeSperrFlag = true;
        private string seriennummer = "";
        private string version = "";
        private string zeichnungsnummer = "";

        private WaWi.Geschäftspartner.Geschäftspartner geschäftspartner;
        private WaWi.Geschäftspartner.Kunden bsKunde;

        /// <summary>
        /// Meaningful only on the default place of the customer consignment store. There the getter
        /// loads the customer lazily from verkaufskonsignationskundeID; on any other place the
        /// setter ignores the value.
        /// </summary>
        public WaWi.Geschäftspartner.Kunden Verkaufskonsignationskunde
        {
            get
            {
                // The lazy load also needs a positive ID; with 0 or below the getter stays null.
                if (verkaufskonsignationskunde == null)
                    if (_lagerplatzID == LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager).ID)
                        if (verkaufskonsignationskundeID > 0)
                            verkaufskonsignationskunde = new WaWi.Geschäftspartner.Kunden(verkaufskonsignationskundeID);

                return verkaufskonsignationskunde;
            }

            set
            {
                if (_lagerplatzID == LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager).ID)
                {
                    verkaufskonsignationskunde = value;
                    // The ID is taken from the assigned object through GetNullSafeID, so ID and
                    // object stay in step.
                    verkaufskonsignationskundeID = DatensatzToolkit.GetNullSafeID(value);
                }
            }
        }
        private WaWi.Geschäftspartner.Kunden verkaufskonsignationskunde;

        /// <summary>
        /// Resolves lieferantID through GeschäftspartnerLaden without looking at the KBS flag. The
        /// result is loaded once and then kept in the field.
        /// </summary>
        public WaWi.Geschäftspartner.Geschäftspartner Geschäftspartner
        {
            get
            {
                if (geschäftspartner == null)
                    if (lieferantID != 0)
                        geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(lieferantID);

                return geschäftspartner;
            }
        }



        private int _id;

        private int _lagerplatzID;
        private int _variantenID;

        /// <summary>
        /// Loaded lazily by the Einkaufsfaktor property from ekfaktorID. The loaders set it right
        /// after reading EKFaktorID.
        /// </summary>
        private WaWi.Artikel.Artikelstamm.EinkaufsFaktor einkaufsfaktor;
        private int einkaufpositionID;
        private int einkaufsBelegID;
        private int ekfaktorID;

        private int etikettenProCharge;

        private int fertigungsauftragpositionID;
        private int herstellerID;
        private int lieferantID;
        private decimal menge;
        /// <summary>
        /// Transfer quantity held in memory only; Save does not write it.
        /// </summary>
        private decimal überführungsmenge;
        private int verkaufskonsignationskundeID;
        /// <summary>
        /// Compared by Kompatibel; Save does not write it.
        /// </summary>
        private int gebindeID;

        /// <summary>
        /// Creates and inserts a new object for an article at a place with quantity and purchase
        /// price, and files the partner by type. A supplier goes to Lieferant. A customer on a
        /// customer provision place goes to BeistellKunde, and a customer on a customer consignment
        /// place becomes the consignment customer. Only variant, place, quantity, price and
        /// purchase date are inserted; partner and description stay in memory until Save.
        /// </summary>
        internal LagerEinzelobjekt(WaWi.Artikel.Artikelstamm.Artikel Artikel, LagerPlatz LagerPlatz,
                                   decimal Menge, decimal EKP, WaWi.Geschäftspartner.Geschäftspartner GP)
        {
            // von "Neuer Artikel"-Dialog für BS/BK

            dbConn = User.Current.Datenbankverbindung;

            // A non-default place bound to an article accepts only that article's variant. Any
            // other variant throws before any database work.
            if (LagerPlatz.Artikel != null && !LagerPlatz.IsDefault && LagerPlatz.Artikel.VariantenID != Artikel.VariantenID)
                throw new ZephirIllegalOperationException(
                    Sprachtools.Translate("In diesen Lagerplatz kann nur der Artikel {0} gelagert werden.", LagerPlatz.Artikel));

            bezeichnung = Artikel.Bezeichnung;
            _lagerplatzID = LagerPlatz.ID;
            _variantenID = Artikel.ID;
            // Goes through the Menge setter, so menge_geändert becomes true whenever the value
            // differs from 0.
            this.Menge = Menge;
            ekp = EKP;
            ekfaktorID = Artikel.BasisArtikel.EKFaktorID;

            // The else-if chain hangs under the GP.Typ checks. A customer on any other store type
            // is not stored at all, and the store type is read through LagerBereich.
            if (GP != null)
                if (GP.Typ == GeschäftspartnerTyp.Lieferant)
                    Lieferant = (WaWi.Geschäftspartner.Lieferant)GP;
                else if (GP.Typ == GeschäftspartnerTyp.Kunde && LagerPlatz != null &&
                         LagerPlatz.LagerBereich.LagerTyp == LagerTyp.Kundenbeistelllager)
                    BeistellKunde = GP as Kunden;
                else if (GP.Typ == GeschäftspartnerTyp.Kunde && LagerPlatz != null &&
                         LagerPlatz.LagerBereich.LagerTyp == LagerTyp.Kundenkonsignationslager)
                    verkaufskonsignationskunde = GP as Kunden;

            // Insert and lock creation share one transaction. On any failure the insert is rolled
            // back and the caught exception is rethrown unchanged.
            try
            {
                // DB
                dbConn.BeginTransaction();

                // Hier muss nichts geprüft werden, da von der Kalkulation angelegt
                _id = dbConn.InsertValues_ID("lagereinzelobjekte", new Parameter("VariantenID", Artikel.VariantenID),
                                             new Parameter("LagerPlatzID", LagerPlatz.ID),
                                             new Parameter("fpMenge", menge),
                                             new Parameter("fpEKP", ekp),
                                             new Parameter("dateEinkauf", EinkaufsDatum));
                // The lock needs the ID just returned by the insert.
                rowLocker = CreateDataRowLocker();

                dbConn.Commit();
            }
            catch
            {
                dbConn.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Inserts a new object for an article at a place. With Einkaufsdatumnichtfestlegen the
        /// purchase date stays empty and the article name is stored as description. Otherwise the
        /// date comes from the connection and the description stays empty. Lieferantfestlegen
        /// copies the base article's supplier when there is one.
        /// </summary>
        internal LagerEinzelobjekt(WaWi.Artikel.Artikelstamm.Artikel Artikel, LagerPlatz LagerPlatz,
                                   decimal Menge, decimal EKP, bool Einkaufsdatumnichtfestlegen,
                                   bool Lieferantfestlegen)
        {
            // von "Neuer Artikel"-Dialog & ArtikelLoeschen & ArticleCatalogEditor & Warnung
            dbConn = User.Current.Datenbankverbindung;

            if (!LagerPlatz.IsDefault && LagerPlatz.Artikel != null && LagerPlatz.Artikel.VariantenID != Artikel.VariantenID)
                throw new ZephirIllegalOperationException(
                    Sprachtools.Translate("In diesen Lagerplatz kann nur der Artikel {0} gelagert werden.", LagerPlatz.Artikel));

            _lagerplatzID = LagerPlatz.ID;
            _variantenID = Artikel.ID;
            this.Menge = Menge;
            ekp = EKP;
            ekfaktorID = Artikel.BasisArtikel.EKFaktorID;
            // Narrows the flag: it stays true only when the base article and its supplier exist,
            // so LieferantID is copied only in that case.
            Lieferantfestlegen = Lieferantfestlegen && Artikel.BasisArtikel != null && Artikel.BasisArtikel.Lieferant != null;
            if (Lieferantfestlegen)
                lieferantID = Artikel.BasisArtikel.LieferantID;

            if (Einkaufsdatumnichtfestlegen)
                bezeichnung = Artikel.Bezeichnung;
            else
                EinkaufsDatum = (ZephirDate)dbConn.GetDateTime();

            try
            {
                // DB
                dbConn.BeginTransaction();

                // Hier muss nichts geprüft werden, da von der Kalkulation angelegt
                if (Einkaufsdatumnichtfestlegen)
                {
                    if (Lieferantfestlegen)
                        _id =
                            dbConn.InsertValues_ID("LagerEinzelObjekte", new Parameter("VariantenID", Artikel.VariantenID),
                                                   new Parameter("LagerPlatzID", LagerPlatz.ID),
                                                   new Parameter("fpMenge", menge),
                                                   new Parameter("fpEKP", ekp),
                                                   new Parameter("aBezeichnung", bezeichnung),
                                                   new Parameter("dateEinkauf", EinkaufsDatum, OdbcType.Date),
                                                   new Parameter("LieferantID", lieferantID),
                                                   new Parameter("EKFaktorID", DB_Connection.NullsafeInt(EKFaktorID)),
                                                   new Parameter("KundenID", DB_Connection.NullsafeInt(verkaufskonsignationskundeID)));
                    else
                        _id =
                            dbConn.InsertValues_ID("LagerEinzelObjekte", new Parameter("VariantenID", Artikel.VariantenID),
                                                   new Parameter("LagerPlatzID", LagerPlatz.ID),
                                                   new Parameter("fpMenge", menge),
                                                   new Parameter("fpEKP", ekp),
                                                   new Parameter("aBezeichnung", bezeichnung),
                                                   new Parameter("dateEinkauf", EinkaufsDatum, OdbcType.Date),
                                                   new Parameter("EKFaktorID", DB_Connection.NullsafeInt(EKFaktorID)),
                                                   new Parameter("KundenID", DB_Connection.NullsafeInt(verkaufskonsignationskundeID)));
                }
                else if (Lieferantfestlegen)
                {
                    // With a purchase date set, the factor column is not part of the insert.
                    _id =
                        dbConn.InsertValues_ID("LagerEinzelObjekte", new Parameter("VariantenID", Artikel.VariantenID),
                                               new Parameter("LagerPlatzID", LagerPlatz.ID),
                                               new Parameter("fpMenge", menge),
                                               new Parameter("fpEKP", ekp),
                                               new Parameter("aBezeichnung", bezeichnung),
                                               new Parameter("LieferantID", lieferantID),
                                               new Parameter("dateEinkauf", EinkaufsDatum, OdbcType.Date),
                                               new Parameter("KundenID", DB_Connection.NullsafeInt(verkaufskonsignationskundeID)));
                }
                else
                {
                    _id =
                        dbConn.InsertValues_ID("LagerEinzelObjekte", new Parameter("VariantenID", Artikel.VariantenID),
                                               new Parameter("LagerPlatzID", LagerPlatz.ID),
                                               new Parameter("fpMenge", menge),
                                               new Parameter("fpEKP", ekp),
                                               new Parameter("aBezeichnung", bezeichnung),
                                               new Parameter("dateEinkauf", EinkaufsDatum, OdbcType.Date),
                                               new Parameter("KundenID", DB_Connection.NullsafeInt(verkaufskonsignationskundeID)));
                }
                rowLocker = CreateDataRowLocker();

                dbConn.Commit();
            }
            catch
            {
                dbConn.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Empty object without a row. Its ID stays 0, and no lock exists until Save or a load.
        /// </summary>
        public LagerEinzelobjekt()
        {
            dbConn = User.Current.Datenbankverbindung;
        }

        /// <summary>
        /// Loads an existing row. Refresh throws when the ID is not found or the row has
        /// xNullMengeFlag set.
        /// </summary>
        public LagerEinzelobjekt(int ID)
        {
            _id = ID;
            dbConn = User.Current.Datenbankverbindung;
            Refresh();
        }

        /// <summary>
        /// Copies every descriptive field from Quelle into a new row. The insert writes a minimal
        /// row to obtain the ID, and Save then writes all copied fields before the outer commit.
        /// The quantity is copied into the field directly, so menge_geändert stays false.
        /// </summary>
        public LagerEinzelobjekt(LagerEinzelobjekt Quelle)
        {
            dbConn = User.Current.Datenbankverbindung;

            _lagerplatzID = Quelle.LagerplatzID;
            _variantenID = Quelle.VariantenID;
            fertigungsauftragpositionID = Quelle.FertigungsauftragpositionID;
            seriennummer = Quelle.seriennummer;
            chargennummer = Quelle.chargennummer;
            zeichnungsnummer = Quelle.zeichnungsnummer;
            version = Quelle.version;
            menge = Quelle.menge;
            dateHerstellung = Quelle.dateHerstellung;
            dateVerfall = Quelle.dateVerfall;
            dateEinkauf = Quelle.dateEinkauf;
            ekp = Quelle.ekp;
            bezeichnung = Quelle.bezeichnung;
            bemerkungen = Quelle.bemerkungen;
            lieferantID = Quelle.lieferantID;
            verkaufskonsignationskundeID = Quelle.verkaufskonsignationskundeID;
            falscherGeschäftspartnerTyp = Quelle.falscherGeschäftspartnerTyp;
            herstellerID = Quelle.herstellerID;
            ekfaktorID = Quelle.ekfaktorID;
            einkaufsfaktor = Quelle.Einkaufsfaktor;
            einkaufpositionID = Quelle.einkaufpositionID;
            einkaufsBelegID = Quelle.einkaufsBelegID;
            towerausgelagert = Quelle.Towerausgelagert;
            gebindeID = Quelle.gebindeID;

            try
            {
                dbConn.BeginTransaction();
                _id = dbConn.InsertValues_ID("lagereinzelobjekte", new Parameter("LagerplatzID", Quelle.LagerplatzID),
                                             new Parameter("VariantenID", Quelle.VariantenID),
                                             new Parameter("fpMenge", Quelle.menge),
                                             new Parameter("fpEKP", Quelle.ekp),
                                             new Parameter("dateEinkauf", Quelle.dateEinkauf, OdbcType.Date));
                rowLocker = CreateDataRowLocker();
                // Save writes the remaining copied columns. Its exceptions reach the catch below,
                // which rolls back and rethrows.
                Save();
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Builds an in-memory object for a variant and place without touching the database.
        /// LoadMultipleDataSets and Kompatibel use it.
        /// </summary>
        public LagerEinzelobjekt(int VariantenID, int LagerplatzID)
        {
            dbConn = User.Current.Datenbankverbindung;
            _lagerplatzID = LagerplatzID;
            _variantenID = VariantenID;
        }

        /// <summary>
        /// Looks up the object created for a purchase position on the default place of the supplier
        /// consignment store, with no production position. When Obj is given, its serial, charge
        /// and drawing number must match as well; LIMIT 1 keeps the first hit. Nothing is inserted,
        /// and gefunden tells whether a row was read.
        /// </summary>
        public LagerEinzelobjekt(IPositionsEinzelObjekt Obj, int Vorgängerpositionsid)
        {
            // Anlage aus einer Materialbedarfsliste
            dbConn = User.Current.Datenbankverbindung;
            var Script =   "SELECT * FROM lagereinzelobjekte WHERE EinkaufArtikelPositionenID=" + Vorgängerpositionsid.ToString() +
                      (Obj != null ? " AND aSeriennummer='" + DbTools.Escape(Obj.Serial) + "' AND aChargennummer='" + DbTools.Escape(Obj.Charge) + "' AND aZeichnungsnummer='" + DbTools.Escape(Obj.Zeichnungsnummer) + "'" : "") + " AND FapID IS NULL AND LagerplatzID=" + LagerManager.GetLieferantenKonsignationsLagerDefaultPlatz().ID.ToString() + " LIMIT 1";
            Laden(Script);
        }

        /// <summary>
        /// Resolved through LagerManager from _lagerplatzID on every read.
        /// </summary>
        public LagerPlatz Lagerplatz
        {
            get { return LagerManager.GetLagerPlatz(_lagerplatzID); }
        }

        public DB_Connection DB
        {
            [DebuggerStepThrough]
            get { return dbConn; }
            set { dbConn = value; }
        }

        public ZephirDate EinkaufsDatum
        {
            [DebuggerStepThrough]
            get { return dateEinkauf; }
            set { dateEinkauf = value; }
        }

        public ZephirDate HerstellungsDatum
        {
            [DebuggerStepThrough]
            get { return dateHerstellung; }
            set { dateHerstellung = value; }
        }

        public ZephirDate VerfallsDatum
        {
            [DebuggerStepThrough]
            get { return dateVerfall; }
            set { dateVerfall = value; }
        }


        // from abstractlager just for ilagerobjekt
        public WaWi.Geschäftspartner.Lieferant Hersteller
        {
            // Loaded lazily when herstellerID is valid. The setter keeps object and ID together.
            get
            {
                if (hersteller == null && herstellerID.IsValidID())
                    hersteller = new WaWi.Geschäftspartner.Lieferant(herstellerID);
                return hersteller;
            }
            set
            {
                hersteller = value;
                herstellerID = DatensatzToolkit.GetNullSafeID(value);
            }
        }

        #region ILagerObjekt Members

        /// <summary>
        /// Explicit interface property. It reads the place, but writes through the interface are
        /// ignored; the place changes only via Set_LagerplatzID or a load.
        /// </summary>
        int ILagerObjekt.LagerplatzID
        {
            get { return _lagerplatzID; }
            set { }
        }

        #endregion

        /// <summary>
        /// lieferantID may name a supplier or a KBS customer. The getter tries to load it as a
        /// supplier. If that constructor throws, falscherGeschäftspartnerTyp is set, later reads
        /// return null without retrying, and BeistellKunde then loads the same ID as a customer.
        /// </summary>
        public WaWi.Geschäftspartner.Lieferant Lieferant
        {
            get
            {
                if (lieferant == null)
                    if (lieferantID.IsValidID())
                        if (!falscherGeschäftspartnerTyp)
                            try
                            {
                                lieferant = new WaWi.Geschäftspartner.Lieferant(lieferantID);
                                bsKunde = null;
                            }
                            catch
                            {
                                falscherGeschäftspartnerTyp = true;
                            }

                return lieferant;
            }
            // Assigning a supplier clears the KBS flag and the customer object, so the two
            // properties never hold objects at the same time.
            set
            {
                lieferant = value;
                lieferantID = DatensatzToolkit.GetNullSafeID(value);
                falscherGeschäftspartnerTyp = false;
                bsKunde = null;
            }
        }

        /// <summary>
        /// Loads only when the KBS flag is set, no supplier object is held and an ID exists. It
        /// goes through its own setter, which sets the flag and clears lieferant again.
        /// </summary>
        public WaWi.Geschäftspartner.Kunden BeistellKunde
        {
            get
            {
                if (bsKunde == null)
                    if (falscherGeschäftspartnerTyp)
                        if (lieferant == null)
                            if (lieferantID != 0)
                                BeistellKunde = new WaWi.Geschäftspartner.Kunden(lieferantID);

                return bsKunde;
            }
            set
            {
                bsKunde = value;
                lieferantID = DatensatzToolkit.GetNullSafeID(value);
                falscherGeschäftspartnerTyp = true;
                lieferant = null;
            }
        }

        /// <summary>
        /// Lazy. An ID of 0 is replaced by a default factor built from fixed arguments, and its ID
        /// is stored, so later saves write that factor.
        /// </summary>
        public WaWi.Artikel.Artikelstamm.EinkaufsFaktor Einkaufsfaktor
        {
            [DebuggerStepThrough]
            get
            {
                if (einkaufsfaktor == null)
                {
                    if (ekfaktorID == 0)
                    {
                        // soll nicht vorkommen, aber wer weiß, besser mit einem default
                        einkaufsfaktor = EinkaufsFaktor.GetEinkaufsFaktor(1, 1, 32, false);
                        ekfaktorID = einkaufsfaktor.ID;
                    }
                    else
                        einkaufsfaktor = EinkaufsFaktor.GetEinkaufsFaktor(ekfaktorID);
                }
                return einkaufsfaktor;
            }

            // Replaces only the object. ekfaktorID, which Save writes, is set separately through
            // EKFaktorID.
            set { einkaufsfaktor = value; }
        }

        #region Properties

        /// <summary>
        /// Turning caching on creates an empty dictionary once. Turning it off clears and drops it,
        /// so the next enable starts empty. The cache is static, so the switch affects all
        /// instances.
        /// </summary>
        public static bool CacheDataFromDB_GetGPBezeichnung
        {
            get { return dict_cacheGetGPBezeichnung != null; }
            set
            {
                if (value == true)
                {
                    if (dict_cacheGetGPBezeichnung == null)
                        dict_cacheGetGPBezeichnung = new Dictionary<int, string>();
                }
                else
                {
                    if (dict_cacheGetGPBezeichnung != null)
                    {
                        dict_cacheGetGPBezeichnung.Clear();
                        dict_cacheGetGPBezeichnung = null;
                    }
                }
            }
        }
        /// <summary>
        /// Same switch for the GetLager cache; disabling discards all cached place texts.
        /// </summary>
        public static bool CacheDataFromDB_GetLager
        {
            get { return dict_cacheGetLager != null; }
            set
            {
                if (value == true)
                {
                    if (dict_cacheGetLager == null)
                        dict_cacheGetLager = new Dictionary<int, string>();
                }
                else
                {
                    if (dict_cacheGetLager != null)
                    {
                        dict_cacheGetLager.Clear();
                        dict_cacheGetLager = null;
                    }
                }
            }
        }
        /// <summary>
        /// Same switch for the GetLagerNummer cache; disabling discards all cached place numbers.
        /// </summary>
        public static bool CacheDataFromDB_GetLagerNummer
        {
            get { return dict_cacheGetLagerNummer != null; }
            set
            {
                if (value == true)
                {
                    if (dict_cacheGetLagerNummer == null)
                        dict_cacheGetLagerNummer = new Dictionary<int, string>();
                }
                else
                {
                    if (dict_cacheGetLagerNummer != null)
                    {
                        dict_cacheGetLagerNummer.Clear();
                        dict_cacheGetLagerNummer = null;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the lock's state, so it needs a rowLocker from a load or an insert.
        /// </summary>
        public bool Editiermodus
        {
            get { return rowLocker.Editiermodus; }
        }

        public bool Gelöscht
        {
            get { return gelöscht; }
        }

        /// <summary>
        /// Fall die LEO einem KBS gehören.
        /// </summary>
        public bool IstKBS
        {
            // The same flag that Lieferant and BeistellKunde use. Setting it by hand changes which
            // of them resolves lieferantID.
            get { return falscherGeschäftspartnerTyp; }
            set { falscherGeschäftspartnerTyp = value; }
        }

        public bool IsNew
        {
            get { return isnew; }
        }

        public bool Modified
        {
            get { return ismodified; }
        }

        /// <summary>
        /// Write-only switches for callers. Reject reads isnew and Modified to choose between
        /// deleting and releasing.
        /// </summary>
        public bool SetIsNew
        {
            set { isnew = value; }
        }

        public bool SetModified
        {
            set { ismodified = value; }
        }

        public bool Towerausgelagert
        {
            get { return towerausgelagert; }
            set { towerausgelagert = value; }
        }

        public int EinkaufsBelegID
        {
            get { return einkaufsBelegID; }
            set { einkaufsBelegID = value; }
        }

        public int EinkaufpositionID
        {
            get { return einkaufpositionID; }
            set { einkaufpositionID = value; }
        }

        public decimal EKP
        {
            [DebuggerStepThrough]
            get { return ekp; }
            set { ekp = value; }
        }

        /// <summary>
        /// Only a real change sets menge_geändert; assigning the same value leaves it untouched.
        /// The loaders write the field directly, so a freshly loaded object starts unchanged.
        /// </summary>
        public decimal Menge
        {
            [DebuggerStepThrough]
            get { return menge; }
            set
            {
                if (menge != value)
                {
                    menge = value;
                    menge_geändert = true;
                }
            }
        }

        public decimal ÜberführungsMenge
        {
            get { return überführungsmenge; }
            set { überführungsmenge = value; }
        }

        /// <summary>
        /// A read returns and stores a default factor ID when none is set, so reading can change
        /// the object. Save, Kompatibel and the second insert constructor read it this way.
        /// </summary>
        public int EKFaktorID
        {
            [DebuggerStepThrough]
            get
            {
                if (ekfaktorID == 0)
                    ekfaktorID = EinkaufsFaktor.GetEinkaufsFaktor(1, 1, 32, false).ID;
                return ekfaktorID;
            }
            set { ekfaktorID = value; }
        }

        public int EtikettenProCharge
        {
            [DebuggerStepThrough]
            get { return etikettenProCharge; }
            set { etikettenProCharge = value; }
        }

        public int FertigungsauftragpositionID
        {
            [DebuggerStepThrough]
            get { return fertigungsauftragpositionID; }
            set { fertigungsauftragpositionID = value; }
        }

        public int HerstellerID
        {
            [DebuggerStepThrough]
            get { return herstellerID; }
            set { herstellerID = value; }
        }

        public int ID
        {
            [DebuggerStepThrough]
            get { return _id; }
        }

        /// <summary>
        /// Niemals direkt ändern, muss für alle änderungen über property laufen
        /// zwecks cache und synchronisation
        /// </summary>
        public int LagerplatzID
        {
            get { return _lagerplatzID; }

        }

        public int LieferantID
        {
            [DebuggerStepThrough]
            get { return lieferantID; }
            set { lieferantID = value; }
        }

        /// <summary>
        /// Hash of PrimaryObjectString. Negativmengen_Collector combines it with the place ID into
        /// a grouping key, so objects with equal numbers fall together.
        /// </summary>
        public int PrimaryObjectChecksum
        {
            get { return PrimaryObjectString.GetHashCode(); }
        }

        public int VariantenID
        {
            get { return _variantenID; }
        }

        /// <summary>
        /// Unlike Verkaufskonsignationskunde, this setter loads the customer for any positive ID
        /// regardless of place. It clears the customer for 0 or below.
        /// </summary>
        public int VerkaufskonsignationskundeID
        {
            get { return verkaufskonsignationskundeID; }
            set
            {
                verkaufskonsignationskundeID = value;
                if (verkaufskonsignationskundeID > 0)
                    verkaufskonsignationskunde = new WaWi.Geschäftspartner.Kunden(verkaufskonsignationskundeID);
                else
                    verkaufskonsignationskunde = null;
            }
        }

        public string Bemerkungen
        {
            [DebuggerStepThrough]
            get { return bemerkungen; }
            set { bemerkungen = value; }
        }

        public string Bezeichnung
        {
            [DebuggerStepThrough]
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }

        public string Charge
        {
            [DebuggerStepThrough]
            get { return chargennummer; }
            set { chargennummer = value; }
        }

        /// <summary>
        /// Returns an empty string without a manufacturer. With caching on, the name is taken from
        /// the shared dictionary, or fetched once via GetKundenBezeichnung and added.
        /// </summary>
        public string HerstellerBezeichnung
        {
            get
            {
                if (herstellerID == 0)
                    return "";

                string bez;
                if (dict_cacheGetGPBezeichnung != null)
                {
                    if (dict_cacheGetGPBezeichnung.TryGetValue(herstellerID, out bez))
                        return bez;
                }

                bez = GetKundenBezeichnung(herstellerID);

                if (dict_cacheGetGPBezeichnung != null)
                    dict_cacheGetGPBezeichnung.Add(herstellerID, bez);
                return bez;
            }
        }

        /// <summary>
        /// Same lookup as HerstellerBezeichnung, applied to lieferantID. Both share one cache, and
        /// both keys are read as KundenID in the kunden table.
        /// </summary>
        public string LieferantenBezeichnung
        {
            get
            {
                if (lieferantID == 0)
                    return "";

                string bez;
                if (dict_cacheGetGPBezeichnung != null)
                {
                    if (dict_cacheGetGPBezeichnung.TryGetValue(lieferantID, out bez))
                        return bez;
                }

                bez = GetKundenBezeichnung(lieferantID);

                if (dict_cacheGetGPBezeichnung != null)
                    dict_cacheGetGPBezeichnung.Add(lieferantID, bez);
                return bez;
            }
        }

        /// <summary>
        /// Joins serial, charge, drawing number and version with carriage returns, each trimmed and
        /// with null taken as empty. Example: serial ' A1 ', charge null, drawing 'Z' and version
        /// '' give 'A1\r\rZ\r'.
        /// </summary>
        public string PrimaryObjectString
        {
            get
            {
                return (seriennummer ?? "").Trim() + "\r" + (chargennummer ?? "").Trim() + "\r" + (zeichnungsnummer ?? "").Trim() +
                "\r" + (version ?? "").Trim();
            }
        }

        public string Serial
        {
            [DebuggerStepThrough]
            get { return seriennummer; }
            set { seriennummer = value; }
        }

        /// <summary>
        /// Goes through the property so the lazy load applies, then reads the loaded field
        /// directly.
        /// </summary>
        public string VerkaufskonsignationKundenBezeichnung
        {
            get
            {
                if (Verkaufskonsignationskunde != null)
                    return verkaufskonsignationskunde.FirmBez1;
                return "";
            }
        }

        public string Version
        {
            [DebuggerStepThrough]
            get { return version; }
            set { version = value; }
        }

        public string Zeichnungsnummer
        {
            [DebuggerStepThrough]
            get { return zeichnungsnummer; }
            set { zeichnungsnummer = value; }
        }

        public int GebindeID
        {
            [DebuggerStepThrough]
            get { return gebindeID; }
            set { gebindeID = value; }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Creates a lock without a known version; used after inserts.
        /// </summary>
        private DataRowLocker CreateDataRowLocker()
        {
            return new DataRowLocker(User.Current, "lagereinzelobjekte", "LagerObjektID", ID);
        }

        /// <summary>
        /// Creates a lock seeded with the row's versionhash as read by the loaders.
        /// </summary>
        public DataRowLocker CreateDataRowLocker(ulong P)
        {
            return new DataRowLocker(User.Current, "lagereinzelobjekte", "LagerObjektID", ID, P);
        }

        /// <summary>
        /// Same construction as the parameterless CreateDataRowLocker; Delete uses it when no lock
        /// exists yet.
        /// </summary>
        private DataRowLocker CreateRowVersionInfo()
        {
            return new DataRowLocker(User.Current, "lagereinzelobjekte", "LagerObjektID", ID);
        }

        /// <summary>
        /// Deletes the row by ID and marks the object deleted, not new and unmodified;
        /// Negativmengen_Collector reads gelöscht afterwards. A lock is created first when none
        /// exists. Any database error becomes an ApplicationException with a translated message.
        /// </summary>
        public void Delete()
        {
            if (rowLocker == null)
                rowLocker = CreateRowVersionInfo();
            try
            {
                dbConn.nonquery("DELETE FROM lagereinzelobjekte WHERE LagerObjektID=" + _id.ToString());
                gelöscht = true;
                isnew = false;
                ismodified = false;
            }
            catch
            {
                throw new ApplicationException(Sprachtools.Translate("Das Objekt kann nicht gelöscht werden."));
            }
        }

        /// <summary>
        /// Reads aFirm1 from kunden through the query builder. When no row is found,
        /// Convert.ToString of the null scalar gives an empty string.
        /// </summary>
        private string GetKundenBezeichnung(int KundenID)
        {
            KundenTable t = Tables.Kunden;
            var selQuery = new SelectQuery().Select(t.aFirm1).From(t).Where(t.KundenID == KundenID);
            return Convert.ToString(dbConn.getScalar(selQuery.QueryString));
        }

        /// <summary>
        /// Text of the place made of location, area and place names. It is cached by place ID when
        /// caching is on.
        /// </summary>
        public string GetLager()
        {
            string bez; 
            if (dict_cacheGetLager != null && dict_cacheGetLager.TryGetValue(_lagerplatzID, out bez))
                return bez;

            bez = GetLagerAbfrage("SELECT COALESCE(lo1.abez,lo2.abez) AS LO,lb.abez AS LB,lp.aBez AS LP,lb.bDefault AS B1,lp.bDefault AS B2 FROM lagerplatz lp JOIN lagerbereich lb ON lb.LagerBereichID=lp.LagerBereichID LEFT JOIN lagerort lo1 ON lo1.LagerOrtID=lp.LagerOrtID LEFT JOIN lagerort lo2 ON lo2.LagerOrtID=lb.LagerOrtID WHERE lp.LagerPlatzID=" + _lagerplatzID.ToString() + " LIMIT 1");

            if (dict_cacheGetLager != null)
                dict_cacheGetLager.Add(_lagerplatzID, bez);
            return bez;
        }

        /// <summary>
        /// Runs a one-row query whose columns are location, area, place and the two default flags.
        /// It starts with the location and appends area and place only when they are not defaults,
        /// joined by Lager.Separator. Example: location 'Halle', area 'A' with bDefault 0 and place
        /// 'P1' with bDefault 1 give 'Halle', separator, 'A'. Place ID 0 gives an empty string.
        /// </summary>
        private string GetLagerAbfrage(string Query)
        {
            string lagerinfo = "";
            if (_lagerplatzID == 0)
                return lagerinfo;

            // Exceptions are switched on so errors reach the catch. The catch swallows them and
            // returns whatever text was built up to that point.
            dbConn.EnableExceptions();
            try
            {
                IList zeile = dbConn.getSingleRow_Raw(Query);
                if (zeile != null && zeile.Count > 0 && zeile[0] != null)
                {
                    lagerinfo = zeile[0].ToString();
                    if (Convert.ToInt32(zeile[3]) == 0)
                        lagerinfo += Lager.Separator + zeile[1].ToString();
                    if (Convert.ToInt32(zeile[4]) == 0)
                        lagerinfo += Lager.Separator + zeile[2].ToString();
                }
            }
            catch
            {
            }
            return lagerinfo;
        }

        /// <summary>
        /// Same as GetLager, but builds the text from the number columns and uses its own cache.
        /// </summary>
        public string GetLagerNummer()
        {
            string nr; 
            if (dict_cacheGetLagerNummer != null && dict_cacheGetLagerNummer.TryGetValue(_lagerplatzID, out nr))
                return nr;

            nr = GetLagerAbfrage("SELECT COALESCE(lo1.aNummer,lo2.aNummer) AS LO,lb.aNummer AS LB,lp.Nummer AS LP,lb.bDefault AS B1,lp.bDefault AS B2 FROM lagerplatz lp JOIN lagerbereich lb ON lb.LagerBereichID=lp.LagerBereichID LEFT JOIN lagerort lo1 ON lo1.LagerOrtID=lp.LagerOrtID LEFT JOIN lagerort lo2 ON lo2.LagerOrtID=lb.LagerOrtID WHERE lp.LagerPlatzID=" + _lagerplatzID.ToString() + " LIMIT 1");

            if (dict_cacheGetLagerNummer != null)
                dict_cacheGetLagerNummer.Add(_lagerplatzID, nr);
            return nr;
        }

        /// <summary>
        /// Capacity left on this object's place for its variant.
        /// </summary>
        public decimal GetLagerplatz_RestKapazität()
        {
            return GetLagerplatz_RestKapazität(_lagerplatzID, _variantenID);
        }

        /// <summary>
        /// Capacity left on another place for this object's variant.
        /// </summary>
        public decimal GetLagerplatz_RestKapazität(int LagerplatzID)
        {
            return GetLagerplatz_RestKapazität(LagerplatzID, _variantenID);
        }

        /// <summary>
        /// Copies descriptive fields from another storage object and then sets the factor ID. The
        /// partner setters run their side effects: Lieferant clears the KBS state, and
        /// Verkaufskonsignationskunde is kept only on the customer consignment default place. With
        /// a null source only the factor ID is set.
        /// </summary>
        public void Init(ILagerObjekt LagerObjekt, int EKFaktorID)
        {
            if (LagerObjekt != null)
            {
                Serial = LagerObjekt.Serial;
                Charge = LagerObjekt.Charge;
                EtikettenProCharge = LagerObjekt.EtikettenProCharge;
                Version = LagerObjekt.Version;
                Zeichnungsnummer = LagerObjekt.Zeichnungsnummer;
                Bemerkungen = LagerObjekt.Bemerkungen;
                Bezeichnung = LagerObjekt.Bezeichnung;
                ekp = LagerObjekt.EKP;
                Lieferant = LagerObjekt.Lieferant;
                Hersteller = LagerObjekt.Hersteller;
                Verkaufskonsignationskunde = LagerObjekt.Verkaufskonsignationskunde;
                EinkaufsDatum = LagerObjekt.EinkaufsDatum;
                VerfallsDatum = LagerObjekt.VerfallsDatum;
                HerstellungsDatum = LagerObjekt.HerstellungsDatum;
            }
            ekfaktorID = EKFaktorID;
        }

        /// <summary>
        /// Decides whether Leo2 matches this object. passend needs the same variant, production
        /// position, packaging and charge in every mode. The place must match unless EinfacheSuche
        /// is set without LagerPlatzSuche. EinfacheSuche waives version, serial, description,
        /// remarks, drawing number, and price together with factor. Strings compare ignoring case,
        /// and null equals empty.
        /// </summary>
        public bool Kompatibel(LagerEinzelobjekt Leo2, bool EinfacheSuche, bool LagerPlatzSuche)
        {
            if (Leo2 == null)
                return false;

            bool passend = _variantenID == Leo2.VariantenID &&
                ((EinfacheSuche && !LagerPlatzSuche) || _lagerplatzID == Leo2.LagerplatzID) &&
                ((string.IsNullOrEmpty(version) && string.IsNullOrEmpty(Leo2.Version)) || string.Compare(version, Leo2.Version, true) == 0 || EinfacheSuche) &&
                ((string.IsNullOrEmpty(seriennummer) && string.IsNullOrEmpty(Leo2.Serial)) || string.Compare(seriennummer, Leo2.Serial, true) == 0 || EinfacheSuche) &&
                ((string.IsNullOrEmpty(chargennummer) && string.IsNullOrEmpty(Leo2.Charge)) || string.Compare(chargennummer, Leo2.Charge, true) == 0) &&
                ((string.IsNullOrEmpty(bezeichnung) && string.IsNullOrEmpty(Leo2.Bezeichnung)) || string.Compare(bezeichnung, Leo2.Bezeichnung, true) == 0 || EinfacheSuche) &&
                ((string.IsNullOrEmpty(bemerkungen) && string.IsNullOrEmpty(Leo2.Bemerkungen)) || string.Compare(bemerkungen, Leo2.Bemerkungen, true) == 0 || EinfacheSuche) &&
                ((string.IsNullOrEmpty(zeichnungsnummer) && string.IsNullOrEmpty(Leo2.Zeichnungsnummer)) || string.Compare(zeichnungsnummer, Leo2.Zeichnungsnummer, true) == 0 || EinfacheSuche) &&
                (((ekp == Leo2.EKP && ekfaktorID == Leo2.EKFaktorID) || EinfacheSuche) && FertigungsauftragpositionID == Leo2.FertigungsauftragpositionID) &&
                gebindeID == Leo2.gebindeID;

            // gleicheHerkunft needs the same supplier or consignment customer, plus the same
            // manufacturer and all three dates. It passes anyway when both objects carry a serial,
            // both a charge or both a drawing number. Example: two objects with charge 'C1' and
            // different suppliers pass this part.
            bool gleicheHerkunft = ((lieferantID == Leo2.LieferantID || verkaufskonsignationskundeID == Leo2.VerkaufskonsignationskundeID) && herstellerID == Leo2.HerstellerID
                 && dateEinkauf == Leo2.EinkaufsDatum && dateVerfall == Leo2.VerfallsDatum && dateHerstellung == Leo2.HerstellungsDatum)
                 || (!string.IsNullOrEmpty(seriennummer) && !string.IsNullOrEmpty(Leo2.Serial)) || (!string.IsNullOrEmpty(chargennummer) && !string.IsNullOrEmpty(Leo2.Charge)) || (!string.IsNullOrEmpty(zeichnungsnummer) && !string.IsNullOrEmpty(Leo2.Zeichnungsnummer));

            return passend && gleicheHerkunft;
        }

        /// <summary>
        /// Builds a temporary object without a row from the given values and compares it through
        /// the first overload. Nothing is written.
        /// </summary>
        public bool Kompatibel(ILagerObjekt LO, int VariantenID, int LagerPlatzID, int EKFaktorID, bool EinfacheSuche, bool LagerPlatzSuche)
        {
            LagerEinzelobjekt Leo2 = new LagerEinzelobjekt(VariantenID, LagerPlatzID);
            Leo2.Init(LO, EKFaktorID);
            return Kompatibel(Leo2, EinfacheSuche, LagerPlatzSuche);
        }

        /// <summary>
        /// Reads every row of Query into this object; with several rows the last one wins. Unlike
        /// Refresh, it sets nullMengeSperrFlag from xNullMengeFlag but leaves the KBS flag
        /// unchanged, so the query needs no KBS column.
        /// </summary>
        public void Laden(string Query)
        {
            using (DataReaderEx reader = dbConn.getResultReaderEx(Query))
            {
                while (reader.Read())
                {
                    _id = reader.GetInt32("LagerObjektID");
                    menge = reader.GetDecimal("fpMenge");
                    dateEinkauf = reader.GetZephirDate("dateEinkauf");
                    dateHerstellung = reader.GetZephirDate("dateHerstellung");
                    dateVerfall = reader.GetZephirDate("dateVerfall");
                    _variantenID = reader.GetInt32("VariantenID");
                    _lagerplatzID = reader.GetInt32("LagerplatzID");
                    seriennummer = reader.GetString("aSeriennummer");
                    chargennummer = reader.GetString("aChargennummer");
                    Zeichnungsnummer = reader.GetString("aZeichnungsnummer");
                    version = reader.GetString("aVersion");
                    ekp = reader.GetDecimal("fpEkp");
                    bezeichnung = reader.GetString("aBezeichnung");
                    bemerkungen = reader.GetNullsafeString("aBemerkungen");
                    lieferantID = reader.GetNullsafeInt("lieferantID");
                    verkaufskonsignationskundeID = reader.GetNullsafeInt("KundenID");
                    towerausgelagert = reader.GetBoolean("bTowerAusgelagert");
                    herstellerID = reader.GetNullsafeInt("herstellerID");
                    fertigungsauftragpositionID = reader.GetNullsafeInt("FapID");
                    nullMengeSperrFlag = !reader.GetBoolean("xNullMengeFlag");
                    einkaufpositionID = reader.GetNullsafeInt("EinkaufArtikelPositionenID");
                    einkaufsBelegID = reader.GetNullsafeInt("EinkaufsBelegID");
                    ekfaktorID = reader.GetNullsafeInt("EKFaktorID");
                    einkaufsfaktor = EinkaufsFaktor.GetEinkaufsFaktor(ekfaktorID);
                    // The query must return a versionhash column, as SELECT * on the table does.
                    rowLocker = CreateDataRowLocker((ulong)reader.GetInt64("versionhash"));
                    gefunden = true;
                }
            }
        }

        /// <summary>
        /// Releases the edit lock when one exists.
        /// </summary>
        public void LeaveEditmode()
        {
            if (rowLocker != null)
                rowLocker.LeaveEditmode();
        }

        /// <summary>
        /// Asks the lock for edit mode. A false answer returns false, and a lock held by another
        /// user raises an ApplicationException naming that user. After success the row is reloaded,
        /// so edits start from current data.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                if (!rowLocker.QueryEditmode())
                    return false;
            }
            catch (EditmodeFailedException ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Das Objekt kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", ex.User.VollName));
            }

            this.Refresh();
            return true;
        }

        /// <summary>
        /// Reloads the row by ID through leoSelectGebindeLeftJoin, so a row with xNullMengeFlag set
        /// counts as not found and throws. It also reads the KBS column and replaces the lock with
        /// one seeded from versionhash. nullMengeSperrFlag is not touched.
        /// </summary>
        public void Refresh()
        {
            using (
                DataReaderEx reader =
                    dbConn.getResultReaderEx(leoSelectGebindeLeftJoin + "leo.LagerobjektID=" + _id.ToString()))
            {
                if (!reader.Read())
                    throw new ZephirRecordNotFoundException(Sprachtools.Translate("Lagereinzelobjekt wurde nicht gefunden."));
                menge = reader.GetDecimal("fpMenge");
                dateEinkauf = reader.GetZephirDate("dateEinkauf");
                dateHerstellung = reader.GetZephirDate("dateHerstellung");
                dateVerfall = reader.GetZephirDate("dateVerfall");
                _variantenID = reader.GetInt32("VariantenID");
                _lagerplatzID = reader.GetInt32("LagerplatzID");
                seriennummer = reader.GetString("aSeriennummer");
                chargennummer = reader.GetString("aChargennummer");
                Zeichnungsnummer = reader.GetString("aZeichnungsnummer");
                version = reader.GetString("aVersion");
                ekp = reader.GetDecimal("fpEkp");
                bezeichnung = reader.GetString("aBezeichnung");
                bemerkungen = reader.GetNullsafeString("aBemerkungen");
                lieferantID = reader.GetNullsafeInt("lieferantID");
                verkaufskonsignationskundeID = reader.GetNullsafeInt("KundenID");
                falscherGeschäftspartnerTyp = reader.GetBoolean("KBS");
                herstellerID = reader.GetNullsafeInt("herstellerID");
                fertigungsauftragpositionID = reader.GetNullsafeInt("FapID");
                towerausgelagert = reader.GetBoolean("bTowerAusgelagert");
                einkaufpositionID = reader.GetNullsafeInt("EinkaufArtikelPositionenID");
                einkaufsBelegID = reader.GetNullsafeInt("EinkaufsBelegID");
                ekfaktorID = reader.GetNullsafeInt("EKFaktorID");
                // A zero factor ID goes through the Einkaufsfaktor property, which keeps an
                // already loaded factor or falls back to the default.
                einkaufsfaktor = (ekfaktorID == 0 ? Einkaufsfaktor : EinkaufsFaktor.GetEinkaufsFaktor(ekfaktorID));
                rowLocker = CreateDataRowLocker((ulong)reader.GetInt64("versionhash"));
            }
        }

        /// <summary>
        /// A new object never marked modified is deleted. Otherwise the lock is released and the
        /// modified mark cleared, and the in-memory values stay as they are.
        /// </summary>
        public void Reject()
        {
            if (isnew && Modified == false)
                this.Delete();
            else
            {
                LeaveEditmode();
                ismodified = false;
            }
        }

        /// <summary>
        /// Writes all fields in one transaction. Without an ID, a row holding only variant and
        /// place is inserted to get the auto-increment value. With an ID, those two columns are
        /// updated along with the rest. Errors roll back and rethrow. After the commit a lock is
        /// created when none exists and, in edit mode, told about the modification.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                ParameterArray parray = new ParameterArray();
                parray.AddRange(new Parameter("VariantenID", _variantenID),
                                           new Parameter("LagerplatzID", _lagerplatzID));
                if (_id <= 0)
                { //bei neuen LEO-Datensätzen muss in der DB zuerst ein Leerdatensatz erstellt werden, um den Wert von AI zu erhalten und die Datensatz-ID-Nr. zu zu weisen.
                    _id = dbConn.InsertValues_ID("lagereinzelobjekte", parray);
                    // The insert already wrote variant and place, so they are dropped from the
                    // update.
                    parray.Clear();
                }

                // xNullMengeFlag is written as 0 when NullsafeInt of the production position is
                // non-null or nullMengeSperrFlag is true, and as 1 otherwise. Rows with 1 are
                // hidden from the list queries, and LöscheUnbenutzteObjekte removes them at
                // quantity 0. EKFaktorID is read through the property, which fills in a default
                // factor.
                parray.AddRange(new Parameter("fpMenge", menge),
                                           new Parameter("aSeriennummer", seriennummer),
                                           new Parameter("aChargennummer", chargennummer),
                                           new Parameter("aZeichnungsnummer", zeichnungsnummer),
                                           new Parameter("aVersion", version),
                                           new Parameter("dateEinkauf", dateEinkauf, OdbcType.Date),
                                           new Parameter("dateHerstellung", dateHerstellung, OdbcType.Date),
                                           new Parameter("dateVerfall", dateVerfall, OdbcType.Date),
                                           new Parameter("fpEkp", ekp),
                                           new Parameter("aBezeichnung", bezeichnung),
                                           new Parameter("aBemerkungen", DB_Connection.NullsafeString(bemerkungen)),
                                           new Parameter("xNullMengeFlag",
                                                         DB_Connection.NullsafeInt(FertigungsauftragpositionID) != null || nullMengeSperrFlag ? 0 : 1),
                                           new Parameter("EinkaufArtikelPositionenID", DB_Connection.NullsafeInt(einkaufpositionID)),
                                           new Parameter("EinkaufsBelegID", DB_Connection.NullsafeInt(einkaufsBelegID)),
                                           new Parameter("KundenID", DB_Connection.NullsafeInt(verkaufskonsignationskundeID)),
                                           new Parameter("bTowerAusgelagert", towerausgelagert),
                                           new Parameter("LieferantID", DB_Connection.NullsafeInt(lieferantID)),
                                           new Parameter("HerstellerID", DB_Connection.NullsafeInt(herstellerID)),
                                           new Parameter("FapID", DB_Connection.NullsafeInt(FertigungsauftragpositionID)),
                                           new Parameter("EKFaktorID", DB_Connection.NullsafeInt(EKFaktorID)));
                dbConn.UpdateValues("lagereinzelobjekte", "LagerObjektID=" + ID.ToString(), parray);
                dbConn.Commit();
                if (rowLocker == null)
                    rowLocker = CreateDataRowLocker();
                if (rowLocker.Editiermodus)
                    rowLocker.Modify();
                isnew = false;
                ismodified = false;
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Changes the place in memory only; the row follows at the next Save. This is the way
        /// around the read-only LagerplatzID.
        /// </summary>
        public void Set_LagerplatzID(int LagerplatzID)
        {
            _lagerplatzID = LagerplatzID;
        }

        /// <summary>
        /// Sets the ID without loading, so a later Save updates that row instead of inserting one.
        /// </summary>
        internal void Set_LeoID(int ID)
        {
            _id = ID;
        }

        /// <summary>
        /// Explicit interface method that marks the object modified. Reject then releases instead
        /// of deleting a new object.
        /// </summary>
        void IDatensatz.SetModified()
        {
            ismodified = true;
        }

        /// <summary>
        /// Decides xNullMengeFlag at the next Save. false without a production position writes 1,
        /// which makes a zero-quantity row a cleanup candidate.
        /// </summary>
        public void SetNullMengeSperrFlag(bool Flag)
        {
            nullMengeSperrFlag = Flag;
        }

        #endregion

        #region Statische Methoden

        /// <summary>
        /// Deletes a row by ID directly, without lock or error wrapping.
        /// </summary>
        public static void Delete(User User, int LeoID)
        {
            User.Datenbankverbindung.nonquery("DELETE FROM lagereinzelobjekte WHERE LagerObjektID=" + LeoID.ToString());
        }

        /// <summary>
        /// Distinct serials of the variant over objects with positive quantity, sorted. Objects
        /// without a serial contribute their stored value, so a blank entry can appear.
        /// </summary>
        public static List<string> GetEingelagerteSeriennummern(int VariantenID)
        {
            List<string> serienNrs = new List<string>();
            using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT aSeriennummer FROM lagereinzelobjekte WHERE VariantenID=" + VariantenID.ToString() + " AND fpMenge>0 ORDER BY aSeriennummer"))
            {
                while (reader.Read())
                {
                    serienNrs.Add(reader.GetString("aSeriennummer"));
                }
            }
            return serienNrs;
        }

        /// <summary>
        /// All objects of a variant under the type condition, sorted by the given strategy. The
        /// strategy text starts with ORDER BY, so it has to come last.
        /// </summary>
        public static LEOList GetLagereinzelobjekte(int ArtikelID, LEOTyp Typ, Lagerhaltungsstrategien LHS)
        {
            string sqlLHS = Lagerhaltungsstrategie(LHS);
            return LoadMultipleDataSets(leoSelectGebindeLeftJoin + "leo.VariantenID=" + ArtikelID.ToString() + SQLTypBedingung(Typ) + sqlLHS);
        }

        /// <summary>
        /// Objects of a variant under the type condition, optionally limited to one place, in
        /// database order.
        /// </summary>
        public static LEOList GetLagereinzelobjekte(int Artikelid, LagerPlatz LP, LEOTyp Typ)
        {
            return LoadMultipleDataSets(leoSelect + "leo.VariantenID=" + Artikelid.ToString() + SQLTypBedingung(Typ) +
                                        (LP != null ? " AND leo.lagerplatzID=" + LP.ID.ToString() : ""));
        }

        /// <summary>
        /// Returns objects of the variant that have a row in Gebinde, optionally on one place.
        /// </summary>
        public static LEOList GetLagereinzelobjekteGebindeträger(int Artikelid, int GebindeArtikelID, LagerPlatz LP, LEOTyp Typ)
        {
            // Suche alle Lagereinzelobjekte die ein bestimmtes Gebinde haben
            return LoadMultipleDataSets(leoSelectGebindeJoin + "leo.VariantenID=" + Artikelid.ToString() + SQLTypBedingung(Typ) +
                                        (LP != null ? " AND leo.lagerplatzID=" + LP.ID.ToString() : ""));
        }

        /// <summary>
        /// Returns objects assigned to no packaging; the left join leaves GebindeID null for them.
        /// </summary>
        public static LEOList GetLagereinzelobjekteOhneGebindeObjekte(int Artikelid, LagerPlatz LP, LEOTyp Typ)
        {
            // Suche alle Lagereinzelobjekte die keine Verpackung haben (in irgendeinem Gebinde)
            return LoadMultipleDataSets(leoSelectGebindeLeftJoin + "leo.VariantenID=" + Artikelid.ToString() + SQLTypBedingung(Typ) +
                                        (LP != null ? " AND leo.lagerplatzID=" + LP.ID.ToString() : "") + " AND gLeoZuo.GebindeID IS NULL ");
        }

        /// <summary>
        /// With a positive packaging ID, only objects assigned to that packaging are returned.
        /// Otherwise only unassigned objects are returned.
        /// </summary>
        public static LEOList GetLagereinzelobjekteOptionalAufGebinde(int Artikelid, LagerPlatz LP, LEOTyp Typ,int gebindeID)
        {
            // gLeoZuo.LagerEinzelObjektID == NULL => es sollen alle Lagereinzelobjekte, die nicht zugeordnet sind
            return LoadMultipleDataSets(leoSelect + "leo.VariantenID=" + Artikelid.ToString() + SQLTypBedingung(Typ) +
                                        (LP != null ? " AND leo.lagerplatzID=" + LP.ID.ToString() : "")
                                        + (gebindeID > 0 ? " AND gLeoZuo.GebindeID =" + gebindeID.ToString() : " AND gLeoZuo.GebindeID IS NULL"));
        }

        /// <summary>
        /// Without a place, or with chaotic storage set up, searches the whole variant. Otherwise
        /// it limits to the places from GetAlleUntergeordneteLagerplätze, built into an IN list.
        /// Example: places 4 and 9 build ',4,9', Substring(1) cuts the leading comma, and the query
        /// gets IN (4,9).
        /// </summary>
        public static LEOList GetLagereinzelobjekte(int ArtikelID, LagerPlatz Lagerplatz, LEOTyp Typ, Lagerhaltungsstrategien LHS)
        {
            WaWiEinrichtung aktWaWiEinr = WaWiEinrichtung.GetEinrichtung();
            if (Lagerplatz == null || aktWaWiEinr.ChaotischeLagerführung)
                return GetLagereinzelobjekte(ArtikelID, Typ, LHS);

            List<LagerPlatz> untergeordnetePlätze = LagerManager.GetAlleUntergeordneteLagerplätze(Lagerplatz);
            string sqlLHS = Lagerhaltungsstrategie(LHS);
            string lPIDs = "";
            if (untergeordnetePlätze.Count > 0)
                foreach (LagerPlatz lP in untergeordnetePlätze)
                {
                    lPIDs += "," + lP.ID.ToString();
                }

            return LoadMultipleDataSets(leoSelectGebindeLeftJoin + "leo.VariantenID=" + ArtikelID.ToString() + SQLTypBedingung(Typ) +
                                        " AND leo.lagerplatzID IN (" + lPIDs.Substring(1) + ")" + sqlLHS);
        }

        /// <summary>
        /// Objects booked to one production position.
        /// </summary>
        public static LEOList GetLagereinzelobjekteByFAP(int Fapid)
        {
            return LoadMultipleDataSets(leoSelect + "leo.FapID=" + Fapid.ToString());
        }

        /// <summary>
        /// Capacity left on a place for a variant: place capacity minus the summed quantity of all
        /// objects on it. Only places with capacity above 0, for base articles with place
        /// management, are considered. Without such a row, decimal.MaxValue means no limit.
        /// Example: capacity 100 with objects of 30 and 20 gives 50.
        /// </summary>
        public static decimal GetLagerplatz_RestKapazität(int LagerplatzID, int VariantenID)
        {
            object restKapazität =
                User.Current.Datenbankverbindung.getScalar(
                    "SELECT p.Kapazitaet-SUM(IFNULL(l.fpMenge,0)) AS RestKapaz FROM varianten v JOIN lagerplatz p ON v.VariantenID=p.VariantenID JOIN basisartikel b ON v.BasisArtikelID=b.BasisArtikelID LEFT JOIN lagereinzelobjekte l ON l.LagerplatzID=p.LagerplatzID WHERE b.bLagerplatzfuehrung=1 AND p.Kapazitaet>0 AND v.VariantenID=" + VariantenID.ToString() + " AND p.LagerplatzID=" + LagerplatzID.ToString() + " GROUP BY l.LagerplatzID");
            if (restKapazität != null)
                return Convert.ToDecimal(restKapazität);
            else
                return decimal.MaxValue;
        }

        /// <summary>
        /// Objects with the same serial, charge, drawing number and version as Leo, Leo itself
        /// excluded. Lagerplatz limits the search to Leo's place.
        /// </summary>
        public static LEOList GetVerwandteLagereinzelobjekte(LagerEinzelobjekt Leo, LEOTyp Typ, bool Lagerplatz)
        {
            if (Lagerplatz)
                return LoadMultipleDataSets(leoSelect +
                                            "Leo.aSeriennummer='" + DbTools.Escape(Leo.seriennummer) + "' AND Leo.aChargennummer='" + DbTools.Escape(Leo.chargennummer) + "' AND Leo.aZeichnungsnummer='" + DbTools.Escape(Leo.zeichnungsnummer) + "' AND Leo.aVersion='" + DbTools.Escape(Leo.version) + "' AND Leo.LagerplatzID=" + Leo.LagerplatzID.ToString() + " AND Leo.LagerobjektID<>" + Leo.ID.ToString() +
                                            SQLTypBedingung(Typ));
            return LoadMultipleDataSets(leoSelect +
                                        "Leo.aSeriennummer='" + DbTools.Escape(Leo.seriennummer) + "' AND Leo.aChargennummer='" + DbTools.Escape(Leo.chargennummer) + "' AND Leo.aZeichnungsnummer='" + DbTools.Escape(Leo.zeichnungsnummer) + "' AND Leo.aVersion='" + DbTools.Escape(Leo.version) + "' AND Leo.LagerobjektID<>" + Leo.ID.ToString() +
                                        SQLTypBedingung(Typ));
        }

        /// <summary>
        /// Loads objects by ID in batches of 100 so each IN list stays bounded. Example: 250 IDs
        /// run queries after IDs 100, 200 and 250. Rows filtered by leoSelect are left out, and the
        /// order follows the database rather than IDS.
        /// </summary>
        public static LEOList LagerEinzelobjekteLaden(List<int> IDS)
        {
            var Leos = new LEOList();
            if (IDS.Count > 0)
            {
                var idListe = new StringBuilder();
                for (int i = 1; i <= IDS.Count; i++)
                {
                    idListe.Append("," + IDS[i - 1].ToString());
                    if (i % 100 == 0 || i == IDS.Count)
                    {
                        Leos.AddRange(LagerEinzelobjekt.LoadMultipleDataSets(leoSelect + "leo.LagerObjektID IN (" + idListe.ToString().Substring(1) + ")"));
                        idListe.Clear();
                    }
                }
            }
            return Leos;
        }

        /// <summary>
        /// Returns the ORDER BY clause for a strategy. Price strategies sort by cheapest or dearest
        /// purchase price, then smaller quantity and older ID. FIFO and LIFO sort by purchase date,
        /// with the charge as second key when charge suggestion is set up. Other strategies give an
        /// empty string and no ordering.
        /// </summary>
        public static string Lagerhaltungsstrategie(Lagerhaltungsstrategien LHS)
        {
            string result = "";
            WaWiEinrichtung aktWaWiEinr = WaWiEinrichtung.GetEinrichtung();
            // es muss nur der letzte sortiert werden, aber es kann nicht auf atom. ebene sortiert werden
            if (LHS == Lagerhaltungsstrategien.KleinsterEKP)
                result = " ORDER BY fpEKP ASC,fpMenge ASC,LagerObjektID ASC";
            else if (LHS == Lagerhaltungsstrategien.GrößterEKP)
                result = " ORDER BY fpEKP DESC,fpMenge ASC,LagerObjektID ASC";
            else if (LHS == Lagerhaltungsstrategien.FIFO)
            {
                if (aktWaWiEinr.ChargenNrVorschlag)
                    result = " ORDER BY dateEinkauf ASC, aChargenNummer ASC, LagerObjektID ASC";
                else
                    result = " ORDER BY dateEinkauf ASC, LagerObjektID ASC";
            }
            else if (LHS == Lagerhaltungsstrategien.LIFO)
            {
                if (aktWaWiEinr.ChargenNrVorschlag)
                    result = " ORDER BY dateEinkauf DESC, aChargenNummer DESC, LagerObjektID ASC";
                else
                    result = " ORDER BY dateEinkauf DESC,LagerObjektID DESC";
            }
            return result;
        }

        /// <summary>
        /// Runs Query and builds one object per row, writing column values straight into the
        /// fields. No setter side effects run, so menge_geändert stays false. The query must return
        /// the KBS and versionhash columns, as leoSelect does. nullMengeSperrFlag keeps its default
        /// of true.
        /// </summary>
        internal static LEOList LoadMultipleDataSets(string Query)
        {
            DB_Connection dbCon = User.Current.Datenbankverbindung;
            LEOList result = new LEOList();
            using (DataReaderEx reader = dbCon.getResultReaderEx(Query))
            {
                while (reader.Read())
                {
                    LagerEinzelobjekt leo = new LagerEinzelobjekt(reader.GetInt32("VariantenID"), reader.GetInt32("LagerplatzID"));
                    leo._id = reader.GetInt32("LagerObjektID");
                    leo.menge = reader.GetDecimal("fpMenge");
                    leo.dateEinkauf = reader.GetZephirDate("dateEinkauf");
                    leo.dateHerstellung = reader.GetZephirDate("dateHerstellung");
                    leo.dateVerfall = reader.GetZephirDate("dateVerfall");
                    leo.seriennummer = reader.GetString("aSeriennummer");
                    leo.chargennummer = reader.GetString("aChargennummer");
                    leo.zeichnungsnummer = reader.GetString("aZeichnungsnummer");
                    leo.version = reader.GetString("aVersion");
                    leo.ekp = reader.GetDecimal("fpEkp");
                    leo.bezeichnung = reader.GetString("aBezeichnung");
                    leo.bemerkungen = reader.GetNullsafeString("aBemerkungen");
                    leo.lieferantID = reader.GetNullsafeInt("lieferantID");
                    leo.falscherGeschäftspartnerTyp = reader.GetBoolean("KBS");
                    leo.verkaufskonsignationskundeID = reader.GetNullsafeInt("KundenID");
                    leo.herstellerID = reader.GetNullsafeInt("herstellerID");
                    leo.fertigungsauftragpositionID = reader.GetNullsafeInt("FapID");
                    leo.einkaufpositionID = reader.GetNullsafeInt("EinkaufArtikelPositionenID");
                    leo.einkaufsBelegID = reader.GetNullsafeInt("EinkaufsBelegID");
                    leo.towerausgelagert = reader.GetBoolean("bTowerAusgelagert");
                    leo.ekfaktorID = reader.GetNullsafeInt("EKFaktorID");
                    // A zero factor ID goes through the property, which assigns the default factor
                    // and its ID.
                    leo.einkaufsfaktor = (leo.ekfaktorID == 0 ? leo.Einkaufsfaktor : EinkaufsFaktor.GetEinkaufsFaktor(leo.ekfaktorID));
                    leo.rowLocker = leo.CreateDataRowLocker((ulong)reader.GetInt64("versionhash"));
                    result.Add(leo);
                }
            }
            return result;
        }

        /// <summary>
        /// Cleans up over all variants.
        /// </summary>
        public static void LöscheUnbenutzteObjekte()
        {
            LöscheUnbenutzteObjekte(0, null);
        }

        public static void LöscheUnbenutzteObjekte(int VariantenID, BasisArtikel BasisArtikel)
        {
            DB_Connection dbCon = User.Current.Datenbankverbindung;
            // The variant filter applies only to IDs above 1, so 0 and 1 clean every variant. The
            // first delete removes zero-quantity rows with xNullMengeFlag=1 that withdrawals
            // reference for production orders that are archived or not found; the left join leaves
            // bArchiv null in that case. It runs before exceptions are enabled.
            string variantenBedingung = VariantenID > 1 ? (" AND VariantenID=" + VariantenID.ToString()) : "";
            //---------------------------------------------------------------------
            dbCon.nonquery("DELETE FROM lagereinzelobjekte WHERE fpMenge=0 AND xNullMengeFlag=1" + variantenBedingung + " AND LagerobjektID IN\r\n(SELECT DISTINCT zuo.LagerEinzelobjektID FROM entnahmeeinlagerungzuo zuo\r\n LEFT JOIN fertigungsauftrag fa  ON fa.AuftragID=zuo.AuftragID WHERE (fa.bArchiv IS NULL OR fa.bArchiv=1) AND zuo.LagerEinzelobjektID IS NOT NULL)");
            //---------------------------------------------------------------------
            try
            {
                dbCon.EnableExceptions(); // Umgang mit Exceptions erzwingen, unabhängig von den DB-Einstellungen

                // Removes zero-quantity flagged rows that no withdrawal references and no
                // inventory outside status Bearbeitung lists. IFNULL turns null IDs into 0, so NOT
                // IN never compares against null. Errors here are only traced.
                dbCon.nonquery("DELETE FROM lagereinzelobjekte WHERE fpMenge=0 AND xNullMengeFlag=1" + variantenBedingung + " AND LagerobjektID NOT IN\r\n(SELECT IFNULL(LID,0) FROM\r\n(SELECT LagerEinzelobjektID AS LID FROM entnahmeeinlagerungzuo WHERE LagerEinzelobjektID IS NOT NULL\r\n UNION SELECT v.LagerObjektID AS LID FROM inventurvariante v JOIN inventur i ON i.InventurID=v.InventurID WHERE i.eStatus<>" + ((int)StatusTyp.Bearbeitung).ToString() + " AND v.LagerObjektID IS NOT NULL" + variantenBedingung + ") x)");
            }catch(Exception ex)
            {
                Trace.WriteLine(ex.Message,"LagerEinzelObjekt::LöscheUnbenutzteObjekte");
            }
            //---------------------------------------------------------------------
        }

        /// <summary>
        /// Two-stage cleanup for objects without production position and with all four numbers
        /// blank, optionally for one variant. Stage one merges the non-positive objects of each
        /// place and variant into one. Stage two nets positive objects against the non-positive
        /// ones of the same place and variant. It returns a translated summary, or the error text
        /// after a rollback.
        /// </summary>
        public static string Negativmengen_Collector(int ArtikelID)
        {
            string result = "0";
            int count_leos = 0;
            int count_ressources = 0;

            DB_Connection dbCon = User.Current.Datenbankverbindung;
            List<ulong> list_LP_Var = new List<ulong>();
            Savepoint sp = null;
            IDbTransaction eigeneTransaktion = null;
            // A savepoint nests in the caller's open transaction. Otherwise an own transaction is
            // started and committed in finally.
            if (dbCon.InTransaction)
                sp = dbCon.SetSavepoint();
            else
                eigeneTransaktion = dbCon.BeginTransaction();
            // Exceptions are switched on so database errors reach the catch and trigger the
            // rollback.
            dbCon.EnableExceptions();

            try
            {
                // LP-Basis für negativ LEOS erstellen
                ZephirDataTable dt_LPs_negativ = new ZephirDataTable(dbCon,
                    "SELECT LagerplatzID,VariantenID,COUNT(*) AS Cnt FROM lagereinzelobjekte WHERE FapID IS NULL" +
                (ArtikelID == 0 ? "" : " AND VariantenID=" + ArtikelID.ToString()) +
                    // Negativ aber alle 4 Nummern gleich -> Gelöscht, AI wird nicht erhöht!!!!
                    " AND fpMenge<=0 AND TRIM(aSeriennummer)='' AND TRIM(aChargennummer)='' AND TRIM(aZeichnungsnummer)='' AND TRIM(aVersion)=''" +
                    " GROUP BY LagerplatzID,VariantenID");
                // The grouping query yields each place and variant that has at least one
                // non-positive object with blank numbers.
                dt_LPs_negativ.First();
                while (!dt_LPs_negativ.EOF)
                {
                    // This query repeats the blank-number filter. It takes every non-production
                    // object with quantity ≤ 0 and all four numbers blank at this place and
                    // variant, newest ID first.
                    List<int> listIDs = dbCon.getSingleColumn_Int32("SELECT LagerobjektID FROM lagereinzelobjekte WHERE FapID IS NULL AND fpMenge<=0 AND VariantenID=" + dt_LPs_negativ.GetString("VariantenID") + " AND LagerplatzID=" + dt_LPs_negativ.GetString("LagerplatzID") + " AND TRIM(aSeriennummer)='' AND TRIM(aChargennummer)='' AND TRIM(aZeichnungsnummer)='' AND TRIM(aVersion)=''" + " ORDER BY 1 DESC");
                    // A pair with at most one such object needs no merge, but it is still kept for
                    // stage two.
                    if (listIDs.Count < 2)
                    {
                        // <2 weil 1 oder kein Objekt ist
                        list_LP_Var.Add(dt_LPs_negativ.GetInt32("LagerplatzID").JoinUInt64(dt_LPs_negativ.GetInt32("VariantenID")));
                        dt_LPs_negativ.Next();
                        continue;
                    }

                    // Everything is summed into the first object returned by
                    // LagerEinzelobjekteLaden, and the others are deleted. Example: -3, -2 and -5
                    // leave one object with -10 and delete two. count_ressources counts every
                    // object, count_leos one per merged pair.
                    int counted = 1;
                    LagerEinzelobjekt first = null;
                    foreach (LagerEinzelobjekt leo in LagerEinzelobjekteLaden(listIDs))
                    {
                        count_ressources++;

                        if (first == null)
                        {
                            first = leo;
                            count_leos++;
                            continue;
                        }
                        // Goes through the Menge setter, so first is marked as changed.
                        first.Menge += leo.Menge;
                        leo.Delete();
                        counted++;
                    }
                    // Saved and recorded for stage two only when something was merged into it.
                    if (counted > 1)
                    {
                        first.Save();
                        // speichert alles was im Objekt liegt
                        list_LP_Var.Add(dt_LPs_negativ.GetInt32("LagerplatzID").JoinUInt64(dt_LPs_negativ.GetInt32("VariantenID")));
                    }

                    dt_LPs_negativ.Next(); // dt_LPs_negativ Erhöhung
                }

                result = Sprachtools.Translate("Es wurde(n) {0} negative(s) Lagereinzelobjekt(e) verarbeitet und auf {1} Objekt(e) reduziert.", count_ressources, count_leos);

                // Without pairs stage two is skipped. The finally block still commits or releases.
                if (list_LP_Var.Count == 0)
                    return result;

                int count_ojects = 0;
                foreach (ulong platzUndVariante in list_LP_Var)
                {
                    // Lagereinzelobjekt problematik Ressourcen/Objekte:
                    // Objekt: 4 Nr gleich -> Fehlerhaft Data!
                    // ? Problematisch ist aber der Einlagerungsvorschlag nach vorhandenden LEOS (Meldung wird ausgelößt)
                    // ? Austragen verändert niemals allgemeine Datensätze!
                    int intVarId;
                    // Splits the combined key back into place and variant IDs.
                    int intLpId =
                        platzUndVariante.SplitUInt64(out intVarId);

                    string scr_select =
                    "SELECT LagerobjektID FROM lagereinzelobjekte WHERE FapID IS NULL AND VariantenID={0} " +
                    // 4 Nr gleich -> Nichts mehr zusammenfassen, negative sind besonder, positive normal behandeln
                    "AND fpMenge{1}0 AND LagerplatzID={2} AND TRIM(aSeriennummer)='' AND TRIM(aChargennummer)='' AND TRIM(aZeichnungsnummer)='' AND TRIM(aVersion)=''" +
                    " ORDER BY 1 ASC";
                    // Positive objects first, then non-positive ones, each in ascending ID order.
                    // A pair that lacks either side has nothing to net.
                    List<int> pLEOs = dbCon.getSingleColumn_Int32(string.Format(scr_select, intVarId, '>', intLpId));
                    if (pLEOs.Count == 0)
                        continue;
                    List<int> nLEOs = dbCon.getSingleColumn_Int32(string.Format(scr_select, intVarId, "<=", intLpId));
                    if (nLEOs.Count == 0)
                        continue;

                    // LEOS je nach Lagerplatz und variante
                    Dictionary<ulong, LEOList> leos_positiv = new Dictionary<ulong, LEOList>();
                    LEOList list_positiv;
                    foreach (LagerEinzelobjekt leo in LagerEinzelobjekteLaden(pLEOs))
                    {
                        // Groups by place and number checksum. With all numbers blank, every
                        // object of the pair shares one key.
                        ulong key = leo.LagerplatzID.JoinUInt64(leo.PrimaryObjectChecksum);
                        if (!leos_positiv.TryGetValue(key, out list_positiv))
                        {
                            list_positiv = new LEOList();
                            leos_positiv.Add(key, list_positiv);
                        }

                        // Reset so that at the end only objects whose quantity changes here are
                        // saved.
                        leo.menge_geändert = false;

                        list_positiv.Add(leo);
                    }
                    Dictionary<ulong, LEOList> leos_negativ = new Dictionary<ulong, LEOList>();
                    LEOList list_negativ;
                    foreach (LagerEinzelobjekt leo in LagerEinzelobjekteLaden(nLEOs))
                    {
                        ulong key = leo.LagerplatzID.JoinUInt64(leo.PrimaryObjectChecksum);
                        if (!leos_negativ.TryGetValue(key, out list_negativ))
                        {
                            list_negativ = new LEOList();
                            leos_negativ.Add(key, list_negativ);
                        }
                        leo.menge_geändert = false;

                        list_negativ.Add(leo);
                    }

                    // Alle eindeutigen LP/Var Paare werden verarbeitet
                    // Ziel: Verrechnen der Objektlisten
                    foreach (ulong key in leos_positiv.Keys)
                    {
                        // Only keys with objects on both sides are netted.
                        list_positiv = leos_positiv[key];
                        if (list_positiv.Count == 0)
                            continue;

                        if (!leos_negativ.TryGetValue(key, out list_negativ))
                            continue;
                        if (list_negativ.Count == 0)
                            continue;


                        // Alle LEOS sind mit einen Paar Verbunden und gehören somit zusammen
                        Queue<LagerEinzelobjekt> queue_positiv = new Queue<LagerEinzelobjekt>(list_positiv);
                        Queue<LagerEinzelobjekt> queue_negativ = new Queue<LagerEinzelobjekt>(list_negativ);

                        // SortedLists werden zur wiederherstellung der Reihenfolge verwendet
                        SortedList<int, LagerEinzelobjekt> sorted_p = new SortedList<int, LagerEinzelobjekt>();
                        // sorted_p collects positives that survive the first pass, and sorted_n
                        // negatives set aside. Both are keyed by ID, which restores ascending
                        // order for the second pass and skips duplicates.
                        SortedList<int, LagerEinzelobjekt> sorted_n = new SortedList<int, LagerEinzelobjekt>();

                        // First pass: only objects with the same purchase conditions are netted. A
                        // negative whose price, factor or purchase date differs, or whose supplier
                        // and consignment customer both differ, goes to sorted_n. The next
                        // negative is then tried against the same positive.
                        while (queue_positiv.Count > 0 && queue_negativ.Count > 0)
                        {
                            LagerEinzelobjekt leo = queue_positiv.Dequeue();
                            // Loop, weil wir uns nach LEOS richten und diese aufsplitten können
                            while (queue_negativ.Count > 0)
                            {
                                LagerEinzelobjekt leo_neg = queue_negativ.Dequeue();
                                // Einkaufsbedingungen müssen direkt bewertet werden wenn sie widersprechen!
                                // (Auch das EK-Datum ist wichtig, wenn das Fertigungsdatum überschritten wird)
                                if (leo.lieferantID != leo_neg.lieferantID && leo.verkaufskonsignationskundeID != leo_neg.verkaufskonsignationskundeID
                                    || leo.dateEinkauf != leo_neg.dateEinkauf || leo.ekfaktorID != leo_neg.ekfaktorID ||
                                    leo.ekp != leo_neg.ekp)
                                {
                                    // Es verhindert spätere Änderungen der gleichen Nebenbedingung
                                    sorted_n.Add(leo_neg.ID, leo_neg);
                                    // Vorgang überspringen, löst wieder die äußere WHILE Schleife aus
                                    // (dafür sind die SortedLists notwendig)
                                    continue;
                                }
                                else
                                {
                                    // Negativ Differenz Wert > Positiv
                                    decimal neg = Decimal.Negate(leo_neg.Menge);
                                    // Netting works with the negative's amount made positive.
                                    // Example: +5 against -3 leaves +2, which goes back into the
                                    // positive queue, and the negative is deleted. +2 against -5
                                    // leaves -3 on the requeued negative and deletes the positive.
                                    // +4 against -4 deletes both.
                                    if (leo.Menge > neg)
                                    {
                                        // Das Positive löscht das Negative
                                        leo.Menge -= neg;
                                        queue_positiv.Enqueue(leo); // Hinten an die Schlange, notwendig
                                        leo_neg.Delete();
                                        count_ojects++;
                                        // break!: Inner-Loop, äußere while-Loop wird neu durchlaufen
                                        // (hole das nächste Positivobjekt, negatives bleibt)
                                        break;
                                    }
                                    else if (leo.Menge < neg)
                                    {
                                        // Das Negative löscht das Positive
                                        leo_neg.Menge += leo.Menge; // Wert ist Negativ, rechnung erstmal nicht notwendig
                                        queue_negativ.Enqueue(leo_neg);
                                        leo.Delete();
                                        count_ojects++;
                                        break;
                                    }
                                    else // Gleichzeitige Löschung
                                    {
                                        leo.Delete();
                                        leo_neg.Delete();
                                        count_ojects++;
                                        break;
                                    }
                                }
                            }
                            // A positive that ran out of matching negatives, or was requeued, is
                            // recorded once; deleted ones are left out.
                            if (!leo.gelöscht && !sorted_p.ContainsKey(leo.ID))
                                sorted_p.Add(leo.ID, leo);
                        }

                        // wieder in die Schlange stecken
                        while (queue_positiv.Count > 0)
                        {
                            // Remaining positives join the recorded ones. ContainsKey drops
                            // duplicates, and the sorted list puts them back in ascending ID
                            // order.
                            LagerEinzelobjekt leo = queue_positiv.Dequeue();
                            if (!sorted_p.ContainsKey(leo.ID))
                                sorted_p.Add(leo.ID, leo);
                        }
                        foreach (KeyValuePair<int, LagerEinzelobjekt> kp in sorted_p)
                        {
                            queue_positiv.Enqueue(kp.Value);
                        }
                        sorted_p.Clear();

                        // Does the same for the negatives, including those set aside for differing
                        // conditions.
                        while (queue_negativ.Count > 0)
                        {
                            LagerEinzelobjekt leo_neg = queue_negativ.Dequeue();
                            if (!sorted_n.ContainsKey(leo_neg.ID))
                                sorted_n.Add(leo_neg.ID, leo_neg);
                        }
                        foreach (KeyValuePair<int, LagerEinzelobjekt> kp in sorted_n)
                        {
                            queue_negativ.Enqueue(kp.Value);
                        }
                        sorted_n.Clear();

                        // Second pass: conditions are no longer compared, so the rest nets
                        // regardless of supplier, price or date.
                        while (queue_positiv.Count > 0 && queue_negativ.Count > 0)
                        {
                            LagerEinzelobjekt leo = queue_positiv.Dequeue();
                            // Loop, weil wir uns nach LEOS richten und diese aufsplitten können
                            while (queue_negativ.Count > 0)
                            {
                                LagerEinzelobjekt leo_neg = queue_negativ.Dequeue();

                                // Negativ Differenz Wert > Positiv
                                decimal neg = Decimal.Negate(leo_neg.Menge);
                                if (leo.Menge > neg)
                                {
                                    // Das Positive löscht das Negative
                                    leo.Menge -= neg;
                                    queue_positiv.Enqueue(leo); // Hinten an die Schlange, notwendig
                                    leo_neg.Delete();
                                    count_ojects++;
                                    // break!: Inner-Loop, äußere while-Loop wird neu durchlaufen
                                    // (hole das nächste Positivobjekt, negatives bleibt)
                                    break;
                                }
                                else if (leo.Menge < neg)
                                {
                                    // Das Positive übernimmt die negative Restmenge
                                    leo.Menge -= neg;
                                    // When the negative is larger, the positive object takes over
                                    // the remainder and moves into the negative queue, and the
                                    // negative object is deleted. Example: +2 against -5 turns the
                                    // positive into -3.
                                    queue_negativ.Enqueue(leo);
                                    leo_neg.Delete();
                                    count_ojects++;
                                    break;
                                }
                                else // Gleichzeitige Löschung
                                {
                                    leo.Delete();
                                    leo_neg.Delete();
                                    count_ojects++;
                                    break;
                                }
                            }
                        }

                        // Only objects whose quantity changed are saved; deleted objects are no
                        // longer in the queues.
                        while (queue_positiv.Count > 0)
                        {
                            LagerEinzelobjekt leo = queue_positiv.Dequeue();
                            if (leo.menge_geändert)
                                leo.Save();
                        }

                        while (queue_negativ.Count > 0)
                        {
                            LagerEinzelobjekt leo_neg = queue_negativ.Dequeue();
                            if (leo_neg.menge_geändert)
                                leo_neg.Save();
                        }

                    }
                }

                // Anzahl Objekte werden angehängt
                result += Sprachtools.Translate("\r\nZusätzlich wurden {0} Lagerobjekte verarbeitet.", count_ojects);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + "\r\n" + ex.StackTrace);
                // sp and eigeneTransaktion are cleared after rolling back so the finally block neither
                // releases nor commits.
                if (sp != null)
                {
                    dbCon.RollbackToSavepoint(sp, false);
                    sp = null;
                }
                else if (eigeneTransaktion != null)
                {
                    eigeneTransaktion.Rollback();
                    eigeneTransaktion = null;
                }

                // The caller gets the error text and stack trace instead of the summary.
                result = ex.Message + "\r\n" + ex.StackTrace;
            }
            finally
            {
                // After success the savepoint is released or the own transaction committed. This
                // also runs after the early return above.
                if (sp != null)
                    dbCon.ReleaseSavepoint(sp);
                else if (eigeneTransaktion != null)
                    eigeneTransaktion.Commit();
            }

            return result;
        }

        /// <summary>
        /// Deletes charge objects of a place and variant whose quantities net to zero. It runs
        /// inside a savepoint or its own transaction, as Negativmengen_Collector does. Errors are
        /// traced and rolled back without reaching the caller.
        /// </summary>
        public static void MatcheUndLöschePositivNegativNummernobjektMengen()
        {
            DB_Connection dbCon = User.Current.Datenbankverbindung;
            Savepoint sp = null;
            IDbTransaction eigeneTransaktion = null;
            if (dbCon.InTransaction)
                sp = dbCon.SetSavepoint();
            else
                eigeneTransaktion = dbCon.BeginTransaction();
            dbCon.EnableExceptions();

            try
            {
                // Groups the non-production, unflagged objects with nonzero quantity by variant,
                // place and charge and keeps groups whose quantities sum to zero. Example: charge
                // objects with +5 and -5 qualify. Objects with a blank charge are not grouped.
                string strSelectSQL = "SELECT leo.* FROM lagereinzelobjekte leo WHERE leo.fpMenge<>0 AND fapID IS NULL AND xNullMengeFlag=0 AND TRIM(leo.aChargennummer)<>'' GROUP BY leo.VariantenID, leo.LagerplatzID, leo.aChargennummer HAVING SUM(leo.fpMenge) = 0 ORDER BY leo.aChargennummer ASC";
                // One row comes back per qualifying combination of variant, place and charge.
                ZephirDataTable ZephirDT = new ZephirDataTable(dbCon, strSelectSQL);
                bool selectErgebnis = ZephirDT.RowCount > 0;
                if (selectErgebnis)
                {
                    ZephirDT.First();
                    while (!ZephirDT.EOF)
                    {
                        string chargenNr = ZephirDT.GetString("aChargennummer");
                        // This deletes every unflagged non-production row of the charge for this
                        // variant and place, including rows with quantity 0 that the select did not count.
                        dbCon.nonquery("DELETE FROM lagereinzelobjekte WHERE aChargennummer='" + DbTools.Escape(chargenNr) + "' AND VariantenID=? AND LagerplatzID=? AND fapID IS NULL AND xNullMengeFlag=0", new Parameter("VariantenID", ZephirDT.GetInt32("VariantenID")), new Parameter("LagerplatzID", ZephirDT.GetValue("LagerplatzID")));
                        ZephirDT.Next();
                    }
                }
                // The return still passes through finally, which commits or releases.
                return;

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + "\r\n" + ex.StackTrace);
                if (sp != null)
                {
                    dbCon.RollbackToSavepoint(sp, false);
                    sp = null;
                }
                else if (eigeneTransaktion != null)
                {
                    eigeneTransaktion.Rollback();
                    eigeneTransaktion = null;
                }
            }
            finally
            {
                if (sp != null)
                    dbCon.ReleaseSavepoint(sp);
                else if (eigeneTransaktion != null)
                    eigeneTransaktion.Commit();
            }
        }

        public static void Negativmengen_Collector_ObjData(int VariantenID, BasisArtikel BasisArtikel)
        {
        }

        /// <summary>
        /// Bestand limits to objects without production position and EntnahmeFürFA to objects with
        /// one. Other types add nothing. The condition uses the leo alias.
        /// </summary>
        private static string SQLTypBedingung(LEOTyp Typ)
        {
            switch (Typ)
            {
                case LEOTyp.Bestand:
                    return " AND leo.FapID IS NULL";
                case LEOTyp.EntnahmeFürFA:
                    return " AND leo.FapID IS NOT NULL";
            }
            return "";
        }

        /// <summary>
        /// Searches without a place restriction.
        /// </summary>
        public static LagerEinzelobjekt Suchen(WaWi.Artikel.Artikelstamm.Artikel Artikel, string Serial, string Charge,
                                               string Zeichnungsnummer, string Version, LEOTyp LeoTyp)
        {
            return Suchen(Artikel, null, Serial, Charge, Zeichnungsnummer, Version, LeoTyp);
        }

        /// <summary>
        ///     Das Ergebnis wird absteigend nach Menge sortiert, das erste Objekt wird geliefert.
        /// </summary>
        /// <param name="Artikel"></param>
        /// <param name="Serial"></param>
        /// <param name="Charge"></param>
        /// <param name="Zeichnungsnummer"></param>
        /// <param name="Version"></param>
        /// <param name="Lagerplatz"></param>
        /// <param name="LeoTyp"></param>
        /// <returns></returns>
        public static LagerEinzelobjekt Suchen(WaWi.Artikel.Artikelstamm.Artikel Artikel, LagerPlatz LagerPlatz, string Serial, string Charge, string Zeichnungsnummer, string Version, LEOTyp LeoTyp)
        {
            Trace.WriteLine(">>>>>>>>>> SUCHE 1");
            // Only the ID is selected. The joins with place, area and location allow filtering at
            // the level chosen below, and empty number arguments add no filter.
            StringBuilder sb = new StringBuilder("SELECT LagerObjektID FROM lagereinzelobjekte leo" +
                " JOIN lagerplatz p ON leo.lagerplatzID=p.lagerplatzID" +
                " JOIN lagerbereich b ON p.LagerbereichID=b.LagerbereichID" +
                " JOIN lagerort o ON b.LagerortID=o.LagerortID WHERE leo.VariantenID=").Append(Artikel.ID);
            // QUERY ERSTELLUNG
            if (!string.IsNullOrEmpty(Version))
                sb.AppendFormat(" AND leo.aVersion='{0}'", DbTools.Escape(Version));
            if (!string.IsNullOrEmpty(Serial))
                sb.AppendFormat(" AND leo.aSeriennummer='{0}'", DbTools.Escape(Serial));
            if (!string.IsNullOrEmpty(Charge))
                sb.AppendFormat(" AND leo.aChargenNummer='{0}'", DbTools.Escape(Charge));
            if (!string.IsNullOrEmpty(Zeichnungsnummer))
                sb.AppendFormat(" AND leo.aZeichnungsnummer='{0}'", DbTools.Escape(Zeichnungsnummer));
            // A non-default place restricts to itself. A default place of a non-default area
            // restricts to that area, and otherwise the search covers the whole location through
            // Lager.ID.
            if (LagerPlatz != null)
                if (!LagerPlatz.IsDefault)
                    sb.AppendFormat(" AND p.LagerplatzID={0}", LagerPlatz.ID);
                else if (!LagerPlatz.LagerBereich.IsDefault)
                    sb.AppendFormat(" AND b.LagerbereichID={0}", LagerPlatz.LagerBereich.ID);
                else
                    sb.AppendFormat(" AND o.LagerortID={0}", LagerPlatz.LagerBereich.Lager.ID);

            if (Artikel.BasisArtikel.NegativbestandZulassen == false)
                sb.Append(" AND leo.fpMenge>0"); // Wenn neg Best zugelassen ist, immer neg mengen für den Bestand des artikels berechnet
            sb.Append(SQLTypBedingung(LeoTyp)).Append(" ORDER BY leo.fpMenge DESC");

            Debug.WriteLine("LEO 1: " + sb.ToString());

            // getScalar returns the first column of the first row, so the object with the largest
            // quantity is loaded through the ID constructor.
            object Ergebnis = User.Current.Datenbankverbindung.getScalar(sb.ToString());
            if (Ergebnis != null)
                return new LagerEinzelobjekt(Convert.ToInt32(Ergebnis));
            Trace.WriteLine("Kein LEO gefunden!");
            return null;
        }

        /// <summary>
        /// Passes EKP -1, which the private overload treats as no price filter.
        /// </summary>
        public static LEOList Suchen(WaWi.Artikel.Artikelstamm.Artikel Artikel, LagerPlatz Lagerplatz, decimal Menge,
                                     bool MengeBeachten, Geschäftspartner.Geschäftspartner GP, LEOTyp LeoTyp, Kunden k)
        {
            return Suchen(Artikel, null, null, null, null, Lagerplatz, null, null, null, -1, Menge, MengeBeachten, GP, LeoTyp, k);
        }

        /// <summary>
        /// Passes quantity 0 with the quantity check switched off.
        /// </summary>
        public static LEOList Suchen(WaWi.Artikel.Artikelstamm.Artikel Artikel, string Serial, string Charge,
                                     string Zeichnungsnummer, string Version, LagerPlatz Lagerplatz, ZephirDate EKdate,
                                     ZephirDate Herstellungdate, ZephirDate Verfalldate, decimal EKP, LEOTyp LeoTyp, Kunden K)
        {
            return Suchen(Artikel, Serial, Charge, Zeichnungsnummer, Version, Lagerplatz, EKdate, Herstellungdate, Verfalldate,
                          EKP, 0, false, null, LeoTyp, K);
        }

        /// <summary>
        /// A quantity of 0 switches the minimum-quantity filter off.
        /// </summary>
        public static LEOList Suchen(WaWi.Artikel.Artikelstamm.Artikel Artikel, string Serial, string Charge,
                                     string Zeichnungsnummer, string Version, LagerPlatz Lagerplatz, ZephirDate EKdate,
                                     ZephirDate Herstellungdate, ZephirDate Verfalldate, decimal EKP, decimal Menge,
                                     LEOTyp LeoTyp, Kunden K)
        {
            return Suchen(Artikel, Serial, Charge, Zeichnungsnummer, Version, Lagerplatz, EKdate, Herstellungdate,
                          Verfalldate,
                          EKP, Menge, Menge != 0, null, LeoTyp, K);
        }

        /// <summary>
        /// Forwards without a partner.
        /// </summary>
        private static LEOList Suchen(WaWi.Artikel.Artikelstamm.Artikel Artikel, string Serial, string Charge,
                                      string Zeichnungsnummer, string Version, LagerPlatz Lagerplatz, ZephirDate EKdate,
                                      ZephirDate Herstellungdate, ZephirDate Verfalldate, decimal EKP, decimal Menge,
                                      bool MengeBeachten,
                                      LEOTyp LeoTyp, Kunden K)
        {
            return Suchen(Artikel, Serial, Charge, Zeichnungsnummer, Version, Lagerplatz, EKdate, Herstellungdate, Verfalldate, EKP, Menge, MengeBeachten, null, LeoTyp, K);
        }

        /// <summary>
        /// Builds the query without WHERE and appends every condition with a leading AND. If
        /// anything was added, the first ' AND' becomes ' WHERE' and xNullMengeFlag=0 is appended.
        /// Example: with only Artikel set the query ends '... WHERE leo.VariantenID=7 AND
        /// leo.xNullMengeFlag=0'.
        /// </summary>
        private static LEOList Suchen(WaWi.Artikel.Artikelstamm.Artikel Artikel, string Serial, string Charge,
                                      string Zeichnungsnummer, string Version, LagerPlatz Lagerplatz, ZephirDate EKdate,
                                      ZephirDate Herstellungdate, ZephirDate Verfalldate, decimal EKP, decimal Menge,
                                      bool MengeBeachten,
                                      Geschäftspartner.Geschäftspartner GP, LEOTyp LeoTyp, Kunden K)
        {
            Trace.WriteLine(">>>>>>>>>> SUCHE 2");
            StringBuilder sb = new StringBuilder("SELECT leo.*,(IFNULL(k.eTyp,0)=1) AS KBS FROM lagereinzelobjekte leo LEFT JOIN kunden k ON leo.LieferantID=k.KundenID");
            int sbload = sb.Length;
            if (Artikel != null)
                sb.AppendFormat(" AND leo.VariantenID={0}", Artikel.VariantenID);
            if (!string.IsNullOrEmpty(Serial))
                sb.AppendFormat(" AND leo.aSeriennummer='{0}'", DbTools.Escape(Serial));
            if (!string.IsNullOrEmpty(Charge))
                sb.AppendFormat(" AND leo.aChargennummer='{0}'", DbTools.Escape(Charge));
            if (!string.IsNullOrEmpty(Zeichnungsnummer))
                sb.AppendFormat(" AND leo.aZeichnungsnummer='{0}'", DbTools.Escape(Zeichnungsnummer));
            if (!string.IsNullOrEmpty(Version))
                sb.AppendFormat(" AND leo.aVersion='{0}'", DbTools.Escape(Version));
            if (Lagerplatz != null)
                sb.AppendFormat(" AND leo.LagerplatzID={0}", Lagerplatz.ID);
            if (EKdate != null)
                sb.AppendFormat(" AND leo.dateEinkauf={0}", DbTools.DateToDBValue(EKdate));
            if (Herstellungdate != null)
                sb.AppendFormat(" AND leo.dateHerstellung={0}", DbTools.DateToDBValue(Herstellungdate));
            if (Verfalldate != null)
                sb.AppendFormat(" AND leo.dateVerfall={0}", DbTools.DateToDBValue(Verfalldate));
            // Only non-negative prices filter, so -1 and other negative values mean any price.
            if (EKP >= 0 && EKP != -1)
                sb.AppendFormat(" AND leo.fpEKP={0}", DbTools.ValueToDBValue(EKP));
            if (MengeBeachten)
                sb.AppendFormat(" AND leo.fpMenge>={0}", DbTools.ValueToDBValue(Menge));

            // With customer and partner together, an object matches when either its supplier or
            // its consignment customer fits.
            if (K != null && GP != null)
                sb.AppendFormat(" AND (leo.LieferantID={0} OR leo.KundenID={1}) ", GP.ID, K.ID);
            else if (K != null)
                sb.AppendFormat(" AND leo.KundenID={0}", K.ID);
            else if (GP != null)
                sb.AppendFormat(" AND leo.LieferantID={0}", GP.ID);

            // QUERY ERSTELLUNG
            sb.Append(SQLTypBedingung(LeoTyp));
            if (sb.Length > sbload)
                sb.Remove(sbload, 4).Insert(sbload, " WHERE").Append(" AND leo.xNullMengeFlag=0");
            LEOList result = LoadMultipleDataSets(sb.ToString());
            if (result.Count == 0)
                Trace.WriteLine("Kein LEO gefunden!");
            return result;
        }



        /// <summary>
        /// Extended search that sorts candidates into three groups. Objects matching fully go into
        /// the returned list and partial matches into Leos_wo_GpCheck, sorted by score. Rejected
        /// ones remain in Leos2. NurVerkaufIgnorieren limits number checks to numbers managed in
        /// storage and sale. EinfacheSuche drops several filters and lets mismatches score instead
        /// of fail.
        /// </summary>
        internal static LEOList Suchen2_Ext(WaWi.Artikel.Artikelstamm.Artikel Artikel, string Serial, string Charge,
                                            string Z_nummer, string Z_version, bool NurVerkaufIgnorieren, LagerPlatz Lagerplatz,
                                            ZephirDate EkdatE,
                                            ZephirDate HerstellungdatE, ZephirDate VerfalldatE, decimal EkP, decimal MengE,
                                            bool MengeBeachteN, bool NurPositiveMengen, bool Einkauf, Geschäftspartner.Geschäftspartner GP,
                                            LEOTyp LeoTyp, string IgnoreIDs, out LEOList Leos2, ref LEOList_Score Leos_wo_GpCheck, int KundenID,
                                            bool EinfacheSuche, bool Lagerplatzsuche)
        {
            Trace.WriteLine(">>>>>>>>>> SUCHE 2 EXT");

            // Defaults für freie/neutrale Suche
            Serial = Serial ?? "";
            // Nulls become empty strings, so the SQL filters and the blank checks below compare
            // against ''.
            Charge = Charge ?? "";
            Z_nummer = Z_nummer ?? "";
            Z_version = Z_version ?? "";

            BasisArtikel basisartikel = Artikel.BasisArtikel;

            bool SNr, CNr, ZNr;

            // Decides which numbers must match in SQL. With NurVerkaufIgnorieren only numbers
            // managed in storage and sale count; otherwise any managed number counts.
            if (NurVerkaufIgnorieren)
            {
                SNr = basisartikel.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf;
                CNr = basisartikel.ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf;
                ZNr = basisartikel.ZeichnungsNrVerw == ZeichnungsNrVerw.LagerPlusVerkauf;
            }
            else
            {
                SNr = basisartikel.SerienNrVerw != SerienNrVerw.Keine;
                CNr = basisartikel.ChargenNrVerw != ChargenNrVerw.Keine;
                ZNr = basisartikel.ZeichnungsNrVerw != ZeichnungsNrVerw.Keine;
            }

            //------------------------------------------------------------
            StringBuilder sb = new StringBuilder(leoSelect);
            int sbload = sb.Length;
            if (NurPositiveMengen)
                sb.AppendFormat(" AND fpMenge>0");
            if (Artikel != null)
                sb.AppendFormat(" AND VariantenID={0}", Artikel.VariantenID);
            // Nach Seriennummer suchen: Wenn NurVerkauf gilt, darf ein negatives Artikelobjekt nur im Verkauf gefunden werden
            if (SNr && !EinfacheSuche)
            {
                sb.AppendFormat(" AND aSeriennummer='{0}'", DbTools.Escape(Serial));
            }
            // The charge filter applies even in a simple search.
            if (CNr)
            {
                sb.AppendFormat(" AND aChargennummer='{0}'", DbTools.Escape(Charge));
            }
            if (ZNr && !EinfacheSuche)
            {
                sb.AppendFormat(" AND aZeichnungsnummer='{0}' AND aVersion='{1}'", DbTools.Escape(Z_nummer),
                                DbTools.Escape(Z_version));
            }

            //------------------------------------------------------------
            if (NurVerkaufIgnorieren)
            {
                // Suche nach fehlenden Werten im Verkauf
                if ((basisartikel.SerienNrVerw == SerienNrVerw.Verkauf) && (Einkauf == false) && !EinfacheSuche)
                {
                    // For numbers managed only in sale, a sale-side search also accepts objects
                    // still without a serial. A blank serial matches blank only, and a given
                    // serial matches blank or itself. Charge and drawing number then require blank
                    // values.
                    if (Serial == "")
                        sb.Append(" AND aSeriennummer=''");
                    else
                        sb.AppendFormat(" AND aSeriennummer IN ('','{0}')", DbTools.Escape(Serial));
                }
                if (basisartikel.ChargenNrVerw == ChargenNrVerw.Verkauf)
                    sb.Append(" AND aChargennummer=''");
                if ((basisartikel.ZeichnungsNrVerw == ZeichnungsNrVerw.Verkauf) && !EinfacheSuche)
                    sb.Append(" AND aZeichnungsnummer='' AND aVersion=''");
            }
            //------------------------------------------------------------
            if (Lagerplatzsuche && Lagerplatz != null && EinfacheSuche)
                sb.Append(" AND LagerPlatzID =" + Lagerplatz.ID.ToString());

            // Unless the given place is virtual, the place from GetLBSLagerDefaultPlatz is
            // excluded. Unless it is a customer provision place, the place from
            // GetKBSLagerDefaultPlatz is excluded. The trailing comma is overwritten with the
            // closing parenthesis.
            if (Lagerplatz != null && !EinfacheSuche)
            {
                List<int> nosearch_lp = new List<int>();
                // Suche auf KB-Plätze ausschließen
                if (!Lagerplatz.IstVirtuell)
                    nosearch_lp.Add(LagerManager.GetLBSLagerDefaultPlatz().ID);
                if (!Lagerplatz.IsKundenbeistellung)
                    nosearch_lp.Add(LagerManager.GetKBSLagerDefaultPlatz().ID);

                if (nosearch_lp.Count > 0)
                {
                    sb.Append(" AND LagerPlatzID NOT IN (");
                    foreach (int platzID in nosearch_lp)
                    {
                        sb.AppendFormat("{0},", platzID);
                    }
                    sb[sb.Length - 1] = ')';
                }
            }

            // IDs ignorieren
            if (IgnoreIDs != null && IgnoreIDs.Length > 2 && !EinfacheSuche)
                sb.Append(" AND LagerObjektID NOT IN ").Append(IgnoreIDs);

            // Query erstellen
            sb.Append(SQLTypBedingung(LeoTyp));
            // Removes the ' AND' of the first appended filter, because leoSelect already ends with
            // 'AND '.
            if (sb.Length > sbload)
            {
                sb.Remove(sbload, 4);
            }
            sb.Append(" ORDER BY aSeriennummer,aChargenNummer,aZeichnungsnummer");
            Leos2 = LoadMultipleDataSets(sb.ToString());
            //------------------------------------------------------------

            Leos_wo_GpCheck = new LEOList_Score();
            // Hierin sind Negativ-Mengen Objekte vorhanden wenn die Verkaufsrechte eine überziehung erlauben
            LEOList list_negativ_wg_ve = new LEOList(); // Das sind Ergebnisse, die bei Überziehung verwendet werden können.
            LEOList leolist = new LEOList(Leos2.Count);

            // Walks backwards so RemoveAt does not shift entries not yet visited. Each object is
            // either skipped with continue, which leaves it in Leos2, or classified and then
            // removed.
            for (int i = Leos2.Count - 1; i >= 0; i--)
            {
                LEO_Score Leo_Sco = null;
                int Score = 0;
                LagerEinzelobjekt Leo = Leos2[i];

                // LP müssen je nach Sucheinstellung übereinstimmen
                if (Lagerplatz != null && Lagerplatz.ID != Leo.LagerplatzID && (!EinfacheSuche || Lagerplatzsuche)) continue;

                // With MengeBeachteN, objects below the requested quantity are rejected.
                if (MengeBeachteN && Leo.menge < MengE)
                    continue;

                #region Serials

                // Seriennummer beachten
                if (Serial == "")
                {
                    // Partner, date and price scoring runs only when no serial was requested; with
                    // a serial, objects go straight to classification. Each matching criterion
                    // adds a point. A soft mismatch creates a LEO_Score, which moves the object to
                    // the partial list.
                    if (GP == null && KundenID == 0)
                    {
                        // Nichts von KOK, und GP ist nicht gesetzt, dann bei KG++, GP++ 
                        if ((Leo.lieferantID == 0 && Leo.verkaufskonsignationskundeID == 0) || Leo.verkaufskonsignationskundeID == 0)
                            Score++;
                        else if (Leo_Sco == null)
                            Leo_Sco = new LEO_Score(Leo);
                    }

                    else if (KundenID == 0)
                    {
                        // With a partner but no customer, objects without a consignment customer
                        // score.
                        if (Leo.verkaufskonsignationskundeID == 0)
                            Score++;
                        else if (Leo_Sco == null)
                            Leo_Sco = new LEO_Score(Leo);
                    }

                    else if (GP == null)
                    {
                        // weder von LE noch von KOK, sondern von LC
                        if (Leo.verkaufskonsignationskundeID != 0 && Leo.verkaufskonsignationskundeID != KundenID && !EinfacheSuche)
                            continue;
                        // With a customer only, a strict search rejects objects of another
                        // consignment customer. Objects without a supplier score.
                        if (Leo.lieferantID == 0)
                        {
                            Score++;
                        }
                        else if (Leo_Sco == null)
                            Leo_Sco = new LEO_Score(Leo);
                    }

                    else if (Leo.lieferantID == 0) // KOK/LE match nicht
                    {
                        // A partner is given but the object has no supplier, so it counts as a
                        // partial match.
                        if (Leo_Sco == null)
                            Leo_Sco = new LEO_Score(Leo);
                    }

                    // entweder LE oder KOK beginnt mit sum
                    else
                    {
                        // wenn der LC-Suchkunde statt des LEs angegeben worden ist, aber es sich um ein Lagerobjekt handelt,
                        // das nicht von diesem Kunden konsigniert wird, dann abbrechen
                        if (Leo.verkaufskonsignationskundeID != 0 && Leo.verkaufskonsignationskundeID != KundenID && !EinfacheSuche)
                            continue;

                        // The partner scores when it is the supplier or the manufacturer;
                        // otherwise a strict search rejects the object.
                        if (Leo.lieferantID == GP.ID || Leo.herstellerID == GP.ID)
                            Score++;
                        else if (EinfacheSuche == false) // suche mit lieferant muss immer scoren, und darf niemals komplett durchfallen
                            continue;
                    }

                    // EK-Datum beachten
                    if (EkdatE == null)
                    {
                        // The same rules hold for all three dates. Both empty scores, and only one
                        // empty makes a partial match. Equal days score, while differing days
                        // reject in a strict search and are ignored in a simple one.
                        if (Leo.EinkaufsDatum == null)
                            Score++;
                        else if (Leo_Sco == null)
                            Leo_Sco = new LEO_Score(Leo);
                    }
                    else if (Leo.EinkaufsDatum == null)
                    {
                        if (Leo_Sco == null)
                            Leo_Sco = new LEO_Score(Leo);
                    }
                    else if (Leo.EinkaufsDatum.Date.Date == EkdatE.Date.Date)
                        Score++;
                    else if (EinfacheSuche == false)
                        continue;

                    // Herstellungsdatum beachten
                    if (HerstellungdatE == null)
                    {
                        if (Leo.HerstellungsDatum == null)
                            Score++;
                        else if (Leo_Sco == null)
                            Leo_Sco = new LEO_Score(Leo);
                    }
                    else if (Leo.HerstellungsDatum == null)
                    {
                        if (Leo_Sco == null)
                            Leo_Sco = new LEO_Score(Leo);
                    }
                    else if (Leo.HerstellungsDatum.Date.Date == HerstellungdatE.Date.Date)
                        Score++;
                    else if (EinfacheSuche == false)
                        continue;

                    // Verfalldatum beachten
                    if (VerfalldatE == null)
                    {
                        if (Leo.VerfallsDatum == null)
                            Score++;
                        else if (Leo_Sco == null)
                            Leo_Sco = new LEO_Score(Leo);
                    }
                    else if (Leo.VerfallsDatum == null)
                    {
                        if (Leo_Sco == null)
                            Leo_Sco = new LEO_Score(Leo);
                    }
                    else if (Leo.VerfallsDatum.Date.Date == VerfalldatE.Date.Date)
                        Score++;
                    else if (EinfacheSuche == false)
                        continue;

                    // Punkte werden mit einer Toleranz bewertet, falsche Eingaben werden nicht bewertet
                    // (Der Nutzer systemisch zum korrigieren angeschoben)
                    if ((EkP == -1) || (FMath.Round(EkP, 2) == FMath.Round(Leo.EKP, 2)))
                        Score++;
                    else if ((Leo.EKP == 0) || (EkP == 0))
                    {
                        // Price -1, or equal prices after rounding to two decimals, score; for
                        // example 1.234 and 1.23 both round to 1.23. A zero price on either side
                        // makes a partial match. Other differences reject in a strict search.
                        if (Leo_Sco == null)
                            Leo_Sco = new LEO_Score(Leo);
                    }
                    else if (EinfacheSuche == false)
                        continue;
                }

                #endregion

                // Negative LEO in eine Sonderliste setzen (Falls später über die Nutzung beraten wird)
                if (Leo_Sco == null)
                {
                    // Full matches with non-negative quantity go to the result. Negative ones are
                    // kept, and appended last, only when the base article allows negative stock;
                    // otherwise they are dropped.
                    if (Leo.Menge >= 0)
                        leolist.Add(Leo);
                    else if (Artikel.BasisArtikel.NegativbestandZulassen)
                        list_negativ_wg_ve.Add(Leo);
                }
                else
                {
                    // Keeps Leos_wo_GpCheck sorted by descending score by inserting before the
                    // first entry with an equal or lower score. Example: scores 5 and 3 plus a new
                    // 4 give 5, 4, 3. Setting Score to -1 marks that an insertion happened.
                    Leo_Sco.Score = Score;
                    // Score Ergebnisse niedrigstem Ergebniss vorne anhängen um Sortierung zu beschleunigen
                    for (int j = 0; j < Leos_wo_GpCheck.Count; j++)
                    {
                        if (Leos_wo_GpCheck[j].Score <= Leo_Sco.Score)
                        {
                            Leos_wo_GpCheck.Insert(j, Leo_Sco);
                            Score = -1;
                            break;
                        }
                    }
                    // Score ist Top
                    if (Score != -1)
                        Leos_wo_GpCheck.Add(Leo_Sco);
                }

                // Den Leo von den Leos2 trennen
                Leos2.RemoveAt(i);
            }

            // Negative matches come after all non-negative ones.
            if (list_negativ_wg_ve.Count > 0)
                leolist.AddRange(list_negativ_wg_ve);

            Trace.WriteLine((leolist.Count == 0 ? "Kein" : leolist.Count.ToString()) + " eindeutige(s) LEO gefunden!");
            Trace.WriteLine(
                (Leos_wo_GpCheck.Count == 0 ? "Kein" : Leos_wo_GpCheck.Count.ToString()) + " ähnliche(s) LEO(SC) gefunden!");
            Trace.WriteLine((Leos2.Count == 0 ? "Kein" : Leos2.Count.ToString()) + " ähnliche(s) LEO(2) gefunden!");
            return leolist;
        }

        /// <summary>
        /// Writes one column by ID outside any transaction. Any error becomes a translated
        /// ApplicationException carrying the ID.
        /// </summary>
        public static void UpdateChargennummer(User User, int LeoID, string Chargennr)
        {
            try
            {
                User.Datenbankverbindung.UpdateValues("lagereinzelobjekte", "LagerObjektID=" + LeoID.ToString(),
                                                      new Parameter("aChargennummer", Chargennr));
            }
            catch
            {
                throw new ApplicationException(
                    Sprachtools.Translate("Fehler beim Schreiben in das Lagereinzelobjekt #{0} aufgetreten.", LeoID));
            }
        }

        /// <summary>
        /// Same single-column write for the serial.
        /// </summary>
        public static void UpdateSeriennummer(User User, int LeoID, string Seriennr)
        {
            try
            {
                User.Datenbankverbindung.UpdateValues("lagereinzelobjekte", "LagerObjektID=" + LeoID.ToString(),
                                                      new Parameter("aSeriennummer", Seriennr));
            }
            catch
            {
                throw new ApplicationException(
                    Sprachtools.Translate("Fehler beim Schreiben in das Lagereinzelobjekt #{0} aufgetreten.", LeoID));
            }
        }

        /// <summary>
        /// Same single-column write for the drawing number.
        /// </summary>
        public static void UpdateZeichnungsnummer(User User, int LeoID, string Zeichnungsnr)
        {
            DB_Connection dbCon = User.Datenbankverbindung;
            try
            {
                dbCon.UpdateValues("LagerEinzelObjekte", "LagerObjektID=" + LeoID.ToString(),
                                   new Parameter("aZeichnungsnummer", Zeichnungsnr));
            }
            catch
            {
                throw new ApplicationException(
                    Sprachtools.Translate("Fehler beim Schreiben in das Lagereinzelobjekt #{0} aufgetreten.", LeoID));
            }
        }

        #endregion

    }
}
