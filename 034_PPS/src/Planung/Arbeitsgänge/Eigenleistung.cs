/*
 * Holds the in-house work data of one work step (Arbeitsgang): its time values, scrap settings and
 * the resources, materials and subassemblies assigned to it, kept in the eigenleistung table and
 * three assignment tables. Each constructor stores the parent, resets defaults via baseInit and
 * then calls Load, which reads the single row found through the parent's ID; the two-argument
 * constructor also inserts a fresh row when none exists. The three assignment lists are filled
 * lazily by their getters and read again from the database while Modified is true. Save writes the
 * scalar values in a transaction, Reject deletes the assignment rows and then the record, and
 * GleicheGeänderteRessourcenAb brings the resources in line with a list of header IDs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using DatabaseLibrary;
using PPS.Ressourcen;
using PPS.Enumerations;
using WaWi.Artikel;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

using WaWi.Geschäftspartner;

namespace PPS.Planung.Arbeitsgänge
{
    #region Eigenleistung
    [Serializable()]
    public class Eigenleistung : ISerializable
    {
        /// <summary>
        /// Table name used by InsertNew and Save; Load, Reject and the assignment loaders write
        /// their table names directly into their SQL.
        /// </summary>
        public const string TABLENAME = "eigenleistung";

        /// <summary>
        /// EIGENLEISTUNGID is the key column that Load reads the record ID from and that Save and
        /// Reject put into their WHERE clauses.
        /// </summary>
        public const string EIGENLEISTUNGID = "EIGENLEISTUNGID";
        public const string RUESTZEITWERT = "RRUESTZEITWERTID";
        public const string DURCHLAUFZEITWERT = "DURCHLAUFZEITWERTID";
        public const string WARTEZEITWERT = "WARTEZEITWERTID";
        public const string TRANSPORTZEITWERT = "TRANSPORTZEITWERTID";
        public const string AUSSCHUSSFAKTORWERT = "AUSSCHUSSFAKTORWERTID";
        public const string AUSSCHUSSFIXWERT = "AUSSCHUSSFIXWERTID";
        public const string ZUORDNUNGID = "EigenLeistZUOID";

        public const string EigenleistZUOResTab = "EigenLeistungRessZuO";

        #region private-Member
        /// <summary>
        /// Set once in the constructor before baseInit runs, because baseInit, Load and the
        /// assignment loaders all read the parent's ID or its Bearbeitungsmenge.
        /// </summary>
        private Arbeitsgang parent;

        /// <summary>
        /// Stays 0 after baseInit until Load finds a row or InsertNew returns the new key; the
        /// assignment queries filter on this value.
        /// </summary>
        private int eigenleistungID;

        // Zeitobjekt
        private Zeitobjekt zeitobjekt;

        private AusschussObjekt ausschussObjekt;

        /// <summary>
        /// Null until a getter, Load or Copy fills it; the Add and Remove methods do nothing while
        /// the list is still null.
        /// </summary>
        private List<EigenleistungRessourcen> ressourcen;

        private List<EigenleistungMaterial> material;

        private List<EigenleistungBaugruppe> baugruppen;

        /// <summary>
        /// Set to true only by Load when no row exists for the parent; SetReady clears it.
        /// </summary>
        private bool isNew;

        /// <summary>
        /// Besides marking unsaved changes, this flag controls caching: while it is true, every
        /// read of Ressourcen, Materialien or Baugruppen discards the list and rebuilds it from the
        /// database.
        /// </summary>
        private bool isModified;
        #endregion

        #region public-Member
        /// <summary>
        /// Serializes the five time values and the three lists as they sit in the fields. No getter
        /// is called here, so a list that was never loaded is written as null. Scrap values,
        /// FaktorLohnTS, the netto ratios and the record ID are not written. The material list is
        /// stored under the key "betriebsmittel".
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("rüstzeit", this.zeitobjekt.TS);

            info.AddValue("tsLohn", this.zeitobjekt.TPLohn);

            info.AddValue("tsMasch", this.zeitobjekt.TPMasch);

            info.AddValue("wartezeit", this.zeitobjekt.Wartezeit);

            info.AddValue("transportzeit", this.zeitobjekt.Transportzeit);

            info.AddValue("ressourcen", ressourcen);
            info.AddValue("betriebsmittel", material);
            info.AddValue("baugruppen", baugruppen);
        }

        public bool IsNew
        {
            get { return this.isNew; }
        }

        /// <summary>
        /// Wurde Eigenleistung seit letztem load/save verändert?
        /// </summary>
        public bool Modified
        {
            get { return this.isModified; }
            set { this.isModified = value; }
        }

        /// <summary>
        /// EigenleistungsID. 0 wenn noch nicht gefüllt.
        /// </summary>
        public int EigenleistungID
        {
            get { return this.eigenleistungID; }
        }

        public Zeitobjekt Zeitobjekt
        {
            get { return this.zeitobjekt; }
            set { this.zeitobjekt = value; }
        }

        public AusschussObjekt AusschussObjekt
        {
            get { return this.ausschussObjekt; }
            set { this.ausschussObjekt = value; }
        }

        /// <summary>
        /// Reading this property can trigger a database query (see SetRessourcenZuordnung), so a
        /// caller that loops over it repeatedly while Modified is true gets a new list each time.
        /// </summary>
        public List<EigenleistungRessourcen> Ressourcen
        {
            get
            {
                this.SetRessourcenZuordnung();
                return this.ressourcen;
            }
        }

        public List<EigenleistungMaterial> Materialien
        {
            get
            {
                this.SetMaterialZuordnung();
                return this.material;
            }
        }

        public List<EigenleistungBaugruppe> Baugruppen
        {
            get
            {
                this.SetBaugruppenZuordnung();
                return this.baugruppen;
            }
        }

        /// <summary>
        /// Übergeordneter Arbeitsgang
        /// </summary>
        public Arbeitsgang Parent
        {
            get
            {
                return this.parent;
            }
        }

        /// <summary>
        /// Gibt die Summe aus <b>TS</b>, <b>TPMasch</b>, Transportzeit und Wartezeit zurück
        /// </summary>
        public WertEinheit GesamtDurchlaufzeit
        {
            get
            {

                // TPLohn is not part of the sum. After baseInit the four parts are null until Load
                // or a caller sets them.
                return this.Zeitobjekt.TS + this.Zeitobjekt.TPMasch + this.Zeitobjekt.Transportzeit + this.Zeitobjekt.Wartezeit;
            }
        }
        #endregion

        /// <summary>
        /// The bool argument is not read. The constructor differs from the one-argument form in two
        /// ways: it does not check parent for null, and when Load finds no row it inserts one right
        /// away, so EigenleistungID is a real key afterwards while IsNew remains true.
        /// </summary>
        public Eigenleistung(Arbeitsgang parent, bool neu)
        {
            this.parent = parent;

            this.baseInit();
            this.Load(); // Lade die vorhandene Eigenleistung

            if (this.isNew) // falls kein Eigenleistung vorhanden dann die neue speichern
                this.InsertNew();
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="parent">Der Arbeitsgang mit der zugehörigen Eigenleistung</param>
        public Eigenleistung(Arbeitsgang parent)
        {
            if (parent == null) // null übergeben
                throw new ApplicationException(Sprachtools.Translate("Es muss ein referenziertes Arbeitsgangsobjekt übergeben werden! Sonst kann keine Eigenleistung angelegt oder gefunden werden!"));

            this.parent = parent;

            this.baseInit();
            this.Load();
        }

        /// <summary>
        /// legt neuen eigenleistungsdatensatz an und schreibt datensatzid in objekt
        /// </summary>
        private void InsertNew()
        {
            // Only arbeitsgangID is inserted; all other columns keep their database defaults until
            // Save writes them.
            this.eigenleistungID = User.Current.Datenbankverbindung.InsertValues_ID(TABLENAME, new Parameter("arbeitsgangID", this.parent.ID));
        }

        /// <summary>
        /// Writes all scalar values into the existing row identified by eigenleistungID. The
        /// assignment lists are not written here. Any failure rolls back and is rethrown as an
        /// ApplicationException that carries only the original message.
        /// </summary>
        public void Save()
        {
            try
            {
                // Each time value fills two columns, the plain one and its WE-suffixed partner,
                // both built from the same WertEinheit. Load reads the same columns back: TPLohn
                // goes to fpdurchlaufzeit and Wartezeit goes to fpLiegezeit.
                System.Collections.ArrayList parameter = new System.Collections.ArrayList
                {
                    new WertParameter("fpruestzeit", this.Zeitobjekt.TS),
                    new EinheitParameter("fpruestzeitWE", this.Zeitobjekt.TS),
                    new WertParameter("fpdurchlaufzeit", this.Zeitobjekt.TPLohn),
                    new EinheitParameter("fpdurchlaufzeitWE", this.Zeitobjekt.TPLohn),
                    new WertParameter("fpDurchlaufzeitMasch", this.Zeitobjekt.TPMasch),
                    new EinheitParameter("fpDurchlaufzeitMaschWE", this.Zeitobjekt.TPMasch),
                    new WertParameter("fpLiegezeit", this.Zeitobjekt.Wartezeit),
                    new EinheitParameter("fpLiegezeitWE", this.Zeitobjekt.Wartezeit),
                    new WertParameter("fptransportzeit", this.Zeitobjekt.Transportzeit),
                    new EinheitParameter("fptransportzeitWE", this.Zeitobjekt.Transportzeit),
                    new Parameter("faktorLohnTS", this.Zeitobjekt.FaktorLohnTS),

                    new Parameter("bTsMaschNetto", this.Zeitobjekt.TSMaschNettoEnabled ? 1 : 0),
                    new Parameter("fpAusschussFaktor", this.AusschussObjekt.AusschussQuote),
                    new Parameter("fpAusschuss", this.AusschussObjekt.AusschussFix.Wert),
                    new Parameter("tsmaschNettoRatioWerktag", (int)decimal.Round((this.Zeitobjekt.TPmaschNettoRatioWerktag * 1000000))),
                    new Parameter("tsmaschNettoRatioSamstag", (int)decimal.Round((this.Zeitobjekt.TPmaschNettoRatioSamstag * 1000000))),
                    new Parameter("tsmaschNettoRatioSonntag", (int)decimal.Round((this.Zeitobjekt.TPmaschNettoRatioSonntag * 1000000))),
                    new Parameter("tsmaschNettoRatioFeiertag", (int)decimal.Round((this.Zeitobjekt.TPmaschNettoRatioFeiertag * 1000000)))
                };

                Parameter[] paramArray = new Parameter[parameter.Count];
                parameter.CopyTo(paramArray);

                // The transaction wraps a single UPDATE, so the rollback in the catch undoes only
                // this row change.
                User.Current.Datenbankverbindung.BeginTransaction();

                User.Current.Datenbankverbindung.UpdateValues(TABLENAME,
                    "EIGENLEISTUNGID = " + this.eigenleistungID.ToString(), paramArray);

                User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(ex.Message);
            }
        }


        /// <summary>
        /// Clears both flags. From then on the lists already loaded are reused and no longer read
        /// from the database.
        /// </summary>
        public void SetReady()
        {
            this.isNew = false;
            this.isModified = false;
        }

        /// <summary>
        /// Lädt Eigenleistung eines Arbeitsgangs
        /// </summary>
        private void Load()
        {
            // The filter is on a.ARBEITSGANGID, so a row without a matching Arbeitsgang is not
            // returned. When several eigenleistung rows point to the same Arbeitsgang, only the
            // first one read is used.
            String sql =
                "SELECT e.* " +
                "FROM eigenleistung e " +
                "LEFT JOIN arbeitsgang a ON e.arbeitsgangID = a.ArbeitsgangID " +
                "WHERE a.ARBEITSGANGID = " + this.Parent.ID;

            try
            {
                using (IDataReaderEx reader =
                    User.Current.Datenbankverbindung.getResultReaderEx(sql))
                {
                    // No row for this Arbeitsgang: reset to defaults and flag as new. The early
                    // return skips both the list loading and the assignment to isModified below,
                    // but baseInit has already cleared isModified.
                    if (!reader.Read())
                    {
                        this.baseInit();
                        this.isNew = true;
                        return;
                    }

                    // The ID must be set before the three assignment loaders at the end run,
                    // because each of them queries by eigenleistungID.
                    this.eigenleistungID = reader.GetInt32(EIGENLEISTUNGID); //EIGENLEISTUNGID

                    this.Zeitobjekt.TPMasch = WE.GetWertEinheit(reader, "fpDurchlaufzeitMasch"); // durchlaufzeit
                    this.Zeitobjekt.TPLohn = WE.GetWertEinheit(reader, "fpDurchlaufzeit"); // durchlaufzeit
                    this.Zeitobjekt.TS = WE.GetWertEinheit(reader, "fpRuestzeit");  //fprüstzeit
                    this.Zeitobjekt.Wartezeit = WE.GetWertEinheit(reader, "fpLiegezeit"); // fpliegezeit
                    this.Zeitobjekt.Transportzeit = WE.GetWertEinheit(reader, "fpTransportzeit"); // fpTransportzeit
                    this.Zeitobjekt.FaktorLohnTS = reader.GetInt32("faktorLohnTS");
                    this.Zeitobjekt.TSMaschNettoEnabled = reader.GetInt16("bTsMaschNetto") == 1;

                    Zeitobjekt.TPmaschNettoRatioWerktag = reader.GetInt32("tsmaschNettoRatioWerktag") / 1000000m;
                    Zeitobjekt.TPmaschNettoRatioSamstag = reader.GetInt32("tsmaschNettoRatioSamstag") / 1000000m;
                    Zeitobjekt.TPmaschNettoRatioSonntag = reader.GetInt32("tsmaschNettoRatioSonntag") / 1000000m;
                    Zeitobjekt.TPmaschNettoRatioFeiertag = reader.GetInt32("tsmaschNettoRatioFeiertag") / 1000000m;

                    // Needs Parent.Bearbeitungsmenge to be non-null, since the stored number gets
                    // its unit from there.
                    ausschussObjekt.AusschussFix = new WertEinheit(reader.GetDecimal("fpAusschuss"), this.Parent.Bearbeitungsmenge.AktEinheit);
                    ausschussObjekt.AusschussQuote = reader.GetDecimal("fpAusschussfaktor");

                    this.isNew = false;
                    // The lists are still null at this point, so each loader reads from the
                    // database regardless of the Modified flag.
                    this.SetRessourcenZuordnung();
                    this.SetMaterialZuordnung();
                    this.SetBaugruppenZuordnung();
                }

                this.isModified = false;
            }
            catch (Exception ex)
            {
                // Any read failure resets the object to defaults before rethrowing, so a
                // constructor that calls Load fails with an ApplicationException.
                this.baseInit();
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Resets ID, times and scrap to defaults. FaktorLohnTS becomes 100, AusschussFix becomes 0
        /// in the parent's unit and the quota becomes 0. The assignment lists are not touched.
        /// Parent must already be set, because its Bearbeitungsmenge is read here.
        /// </summary>
        private void baseInit()
        {
            this.eigenleistungID = 0;
            this.Zeitobjekt = new Zeitobjekt();
            this.Zeitobjekt.TPMasch = null;
            this.Zeitobjekt.TPLohn = null;
            this.Zeitobjekt.TS = null;
            this.Zeitobjekt.Wartezeit = null;
            this.Zeitobjekt.Transportzeit = null;
            this.Zeitobjekt.FaktorLohnTS = 100;

            this.AusschussObjekt = new AusschussObjekt();
            this.AusschussObjekt.AusschussFix = new WertEinheit(0, this.Parent.Bearbeitungsmenge.AktEinheit);
            this.AusschussObjekt.AusschussQuote = 0;

            this.isNew = false;

            this.isModified = false;
        }

        /// <summary>
        /// Gibt gleiches Objekt als Kopie zurück.
        /// </summary>
        /// <returns></returns>
        public Eigenleistung Copy(Arbeitsgang parent)
        {
            return this.Copy(parent, true);
        }

        /// <summary>
        /// The copy is created with the two-argument constructor, so when the target Arbeitsgang
        /// has no row yet, one is inserted and its ID is handed to the copied children. When the
        /// target already has a row, that row's ID is used and its loaded values are overwritten in
        /// memory only. Copy itself calls neither Save nor SetReady.
        /// </summary>
        public Eigenleistung Copy(Arbeitsgang parent, bool copyRessMatBm)
        {
            Eigenleistung copy = new Eigenleistung(parent, true);

            //KopiereZeitwerte
            copy.zeitobjekt.FaktorLohnTS = this.zeitobjekt.FaktorLohnTS;
            // Each WertEinheit that is not null is copied into a new instance, so edits on the
            // copy do not reach these objects. A null value leaves the copy with whatever Load or
            // baseInit set.
            if (this.zeitobjekt.TS != null) copy.zeitobjekt.TS = new WertEinheit(this.zeitobjekt.TS);
            if (this.zeitobjekt.TPLohn != null) copy.zeitobjekt.TPLohn = new WertEinheit(this.zeitobjekt.TPLohn);
            if (this.zeitobjekt.TPMasch != null) copy.zeitobjekt.TPMasch = new WertEinheit(this.zeitobjekt.TPMasch);
            if (this.zeitobjekt.Wartezeit != null) copy.zeitobjekt.Wartezeit = new WertEinheit(this.zeitobjekt.Wartezeit);
            if (this.zeitobjekt.Transportzeit != null) copy.zeitobjekt.Transportzeit = new WertEinheit(this.zeitobjekt.Transportzeit);
            if (this.AusschussObjekt.AusschussFix != null) copy.AusschussObjekt.AusschussFix = new WertEinheit(this.AusschussObjekt.AusschussFix);

            // Maschine netto
            copy.zeitobjekt.TSMaschNettoEnabled = this.zeitobjekt.TSMaschNettoEnabled;
            copy.zeitobjekt.TPmaschNettoRatioWerktag = this.zeitobjekt.TPmaschNettoRatioWerktag;
            copy.zeitobjekt.TPmaschNettoRatioSamstag = this.zeitobjekt.TPmaschNettoRatioSamstag;
            copy.zeitobjekt.TPmaschNettoRatioSonntag = this.zeitobjekt.TPmaschNettoRatioSonntag;
            copy.zeitobjekt.TPmaschNettoRatioFeiertag = this.zeitobjekt.TPmaschNettoRatioFeiertag;

            copy.AusschussObjekt.AusschussQuote = this.AusschussObjekt.AusschussQuote;


            // Read through the getters so that lists not yet loaded are fetched first; while this
            // object's Modified is true, this re-reads them from the database.
            List<EigenleistungRessourcen> ressList = this.Ressourcen;
            List<EigenleistungMaterial> betrList = this.Materialien;
            List<EigenleistungBaugruppe> baugruppenList = this.Baugruppen;

            // Assigned to the fields directly, so the copy starts with empty lists even when
            // copyRessMatBm is false, instead of loading the target's existing assignments.
            copy.ressourcen = new List<EigenleistungRessourcen>();
            copy.material = new List<EigenleistungMaterial>();
            copy.baugruppen = new List<EigenleistungBaugruppe>();

            if (copyRessMatBm)
            {
                foreach (EigenleistungRessourcen elr in ressList)
                {
                    copy.ressourcen.Add(elr.Copy(elr, copy.EigenleistungID));
                }

                foreach (EigenleistungMaterial ebm in betrList)
                {
                    copy.material.Add(ebm.Copy(ebm, copy.EigenleistungID));
                }

                foreach (EigenleistungBaugruppe ebg in baugruppenList)
                {
                    copy.baugruppen.Add(ebg.Copy(ebg, copy.EigenleistungID));
                }
            }
            // Marks the copy as changed. As a result, later reads of its list properties rebuild
            // the lists from the database rather than returning the copied entries.
            copy.Modified = true;

            return copy;
        }

        /// <summary>
        /// Löscht Eigenleistung
        /// </summary>
        public void Reject()
        {
            try
            {
                // The three assignment tables are cleared before the main row, all in one
                // transaction, so that no assignment rows remain pointing at the removed
                // eigenleistung ID.
                User.Current.Datenbankverbindung.BeginTransaction();

                String sql = "Delete from eigenleistungRessZUO where EigenleistungID = " + this.eigenleistungID;

                User.Current.Datenbankverbindung.nonquery(sql);

                sql = "Delete from EigenleistungBmZuO where EigenleistungID = " + this.eigenleistungID;

                User.Current.Datenbankverbindung.nonquery(sql);

                sql = "Delete from EigenleistungbgZuO where EigenleistungID = " + this.eigenleistungID;

                User.Current.Datenbankverbindung.nonquery(sql);


                sql = "Delete from eigenleistung where EigenleistungID =" + this.eigenleistungID.ToString();

                User.Current.Datenbankverbindung.nonquery(sql);
                User.Current.Datenbankverbindung.Commit();
            }
            catch (ApplicationException)
            {
                // The catch reacts to ApplicationException: it rolls back and replaces the message
                // with a translated one.
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Die Eigenleistung konnte nicht gelöscht werden!"));
            }
        }

        #region Ressouurcen Zuordnung
        /// <summary>
        /// Keeps the cached list only when it exists and Modified is false; otherwise it starts a
        /// new list and fills it from EigenleistungRessourcen.LadeNachArbeitsgang for the parent
        /// and this ID.
        /// </summary>
        private void SetRessourcenZuordnung()
        {
            if (this.ressourcen != null && this.Modified == false)
                return;

            this.ressourcen = new List<EigenleistungRessourcen>();

            foreach (EigenleistungRessourcen ressZuo in EigenleistungRessourcen.LadeNachArbeitsgang(this.parent, eigenleistungID))
            {
                this.AddEigenleistungRessource(ressZuo);
            }
        }

        /// <summary>
        /// With hinzufügen false the method returns true without checking. It returns false when
        /// elr or its Ressource is null. Otherwise it walks the ressourcen field, not the getter,
        /// so that list must already be loaded, and throws ArbeitsgangRessourceExistException when
        /// the new resource duplicates an existing one. Duplicates are checked by header ID,
        /// between the members of two Arbeitskraft groups, and between a single Arbeitskraft,
        /// Maschine or Werkzeug and a group's members. Example: an existing group has members 7 and
        /// 9, so adding a Maschine with header ID 9 throws and names that group.
        /// </summary>
        public bool ValidateRessourcen(EigenleistungRessourcen elr, bool hinzufügen)
        {
            if (!hinzufügen)
                return true;

            if (elr != null && elr.Ressource != null)
            {
                foreach (EigenleistungRessourcen neuElr in this.ressourcen)
                {
                    // The direct header-ID match applies to every resource type, before any
                    // type-specific member checks run.
                    if (neuElr.Ressource.RessourcenHeaderID == elr.Ressource.RessourcenHeaderID)
                        throw (new ArbeitsgangRessourceExistException("Die Ressource " + elr.Ressource.Bezeichnung + " existiert bereits in diesem Arbeitsgang."));

                    if (elr.Ressource is PPS.Ressourcen.Pool.PoolBase)
                    {
                        if (neuElr.Ressource is PPS.Ressourcen.Pool.PoolBase)
                        {
                            PPS.Ressourcen.Pool.PoolBase pb = neuElr.Ressource as PPS.Ressourcen.Pool.PoolBase;
                            foreach (object ress in pb.ReferenziertePositionen)
                            {
                                PPS.Ressourcen.IRessourcenInterface currRes = (PPS.Ressourcen.IRessourcenInterface)ress;
                            }
                        }
                    }
                    else if (elr.Ressource is PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe)
                    {
                        if (neuElr.Ressource is PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe)
                        {
                            PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe currARG = neuElr.Ressource as PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe;
                            PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe neuARG = elr.Ressource as PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe;
                            foreach (PPS.Ressourcen.IRessourcenInterface res in currARG.ReferenziertePositionen)
                            {
                                foreach (PPS.Ressourcen.IRessourcenInterface neuRes in neuARG.ReferenziertePositionen)
                                {
                                    if (neuRes.RessourcenHeaderID == res.RessourcenHeaderID)
                                        throw (new ArbeitsgangRessourceExistException("	Die Ressource " + neuRes.Bezeichnung + " existiert bereits in diesem Arbeitsgang (in Arbeitskraftgruppe: " + currARG.Bezeichnung + ")"));
                                }
                            }
                        }
                        else if (neuElr.Ressource is PPS.Ressourcen.Mitarbeiter.Arbeitskraft || neuElr.Ressource is PPS.Ressourcen.Maschinen.Maschine || neuElr.Ressource is PPS.Ressourcen.Werkzeug.Werkzeug)
                        {
                            foreach (PPS.Ressourcen.IRessourcenInterface neuRes in (elr.Ressource as PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe).ReferenziertePositionen)
                            {
                                if (neuElr.Ressource.RessourcenHeaderID == neuRes.RessourcenHeaderID)
                                    throw (new ArbeitsgangRessourceExistException("Die Ressource " + neuRes.Bezeichnung + " existiert bereits in diesem Arbeitsgang"));
                            }
                        }
                    }
                    else if (elr.Ressource is PPS.Ressourcen.Mitarbeiter.Arbeitskraft || elr.Ressource is PPS.Ressourcen.Maschinen.Maschine || elr.Ressource is PPS.Ressourcen.Werkzeug.Werkzeug)
                    {
                        if (neuElr.Ressource is PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe)
                        {
                            PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe currARG = neuElr.Ressource as PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe;
                            foreach (PPS.Ressourcen.IRessourcenInterface neuRes in currARG.ReferenziertePositionen)
                            {
                                if (neuRes.RessourcenHeaderID == elr.Ressource.RessourcenHeaderID)
                                    throw (new ArbeitsgangRessourceExistException("Die Ressource " + elr.Ressource.Bezeichnung + " existiert bereits in diesem Arbeitsgang (in Arbeitskraftgruppe: " + currARG.Bezeichnung + ")"));
                            }
                        }
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Adds the resource without calling ValidateRessourcen, so the caller must run that check
        /// when duplicates matter. A null argument, or a list that is not loaded yet, is ignored.
        /// </summary>
        public void AddEigenleistungRessource(EigenleistungRessourcen elr)
        {

            if (elr != null && this.ressourcen != null)
            {
                try
                {
                    this.ressourcen.Add(elr);
                }

                catch (ArbeitsgangRessourceExistException ex)
                {
                    throw new ApplicationException(ex.Message);
                }

                catch (ApplicationException ex)
                {
                    throw new ApplicationException(ex.Message);
                }
            }
        }

        public void RemoveEigenleistungRessource(EigenleistungRessourcen elr)
        {
            if (elr != null && this.ressourcen != null)
            {
                // The item's own Delete runs before it leaves the list, so its persisted
                // assignment goes along with the in-memory entry.
                elr.Delete();
                this.ressourcen.Remove(elr);
            }
        }

        /// <summary>
        /// Gleicht auswahlliste mit übergeben liste ab
        /// (Nur veränderung werden gespeichert)
        /// </summary>
        /// <param name="AbgleichressourcenIDs">Liste mit zugelässigen RessourcenHeaderIDs</param>
        public void GleicheGeänderteRessourcenAb(List<int> AbgleichressourcenIDs)
        {
            // Example: current header IDs {3, 5} and a list of {5, 8} lead to 3 being deleted, 8
            // being created and saved, and Save being called. An empty list removes every
            // resource. Any failure rolls back the whole transaction and is rethrown with a
            // translated message.
            User.Current.Datenbankverbindung.BeginTransaction();
            try
            {
                Boolean modified = false;
                // Removal works on a snapshot, because removing from the list while it is being
                // enumerated would throw InvalidOperationException.
                ArrayList ausgewaelteRessourcen = new ArrayList();
                foreach (EigenleistungRessourcen tempress in this.Ressourcen)
                {
                    ausgewaelteRessourcen.Add(tempress);
                }
                foreach (EigenleistungRessourcen tempress in ausgewaelteRessourcen)
                {
                    if (!(AbgleichressourcenIDs.Contains(tempress.Ressource.RessourcenHeaderID)))
                    {
                        this.RemoveEigenleistungRessource(tempress);
                        modified = true;
                    }
                }
                ausgewaelteRessourcen.Clear();
                // A second snapshot is taken after the removals. New entries are not added to it,
                // so an ID that appears twice in the list creates two entries.
                foreach (EigenleistungRessourcen tempres in this.Ressourcen)
                {
                    ausgewaelteRessourcen.Add(tempres);
                }
                foreach (int id in AbgleichressourcenIDs)
                {
                    bool gefunden = false;
                    foreach (EigenleistungRessourcen neu in ausgewaelteRessourcen)
                    {
                        if (id == neu.Ressource.RessourcenHeaderID)
                        {
                            gefunden = true;
                            break;
                        }
                    }
                    if (!gefunden)
                    {
                        // The new assignment gets its resource from RessourcenFactory, then
                        // updates its costs and saves itself before it is added to the list.
                        EigenleistungRessourcen elr = new EigenleistungRessourcen(this.Parent, this.eigenleistungID);
                        PPS.Ressourcen.IRessourcenInterface ir = PPS.Ressourcen.RessourcenFactory.CreateRessource(id);
                        elr.Ressource = ir;
                        elr.UpdateKosten();
                        elr.Save();
                        this.AddEigenleistungRessource(elr);
                        modified = true;
                    }
                }
                // The main row is rewritten only when something was removed or added.
                if (modified)
                {
                    this.Save();
                }
                User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw (new ApplicationException(Sprachtools.Translate("Fehler beim Abgleich der Eigenleistungsressourcen:\r\n\r\n{0}", ex.Message)));
            }
        }
        #endregion

        #region MaterialZuordnung
        /// <summary>
        /// Same caching rule as for resources. Here the rows are read directly from
        /// EigenLeistungBmZuO and each one is turned into an EigenleistungMaterial.
        /// </summary>
        private void SetMaterialZuordnung()
        {
            if (this.material != null && this.Modified == false)
                return;
            this.material = new List<EigenleistungMaterial>();
            // The static Lieferant caching flag is switched on for the loop, and the finally block
            // restores the previous value even when a read fails.
            Boolean currentCacheLieferantenState = Lieferant.CacheDataFromDB_Lieferanten;
            Lieferant.CacheDataFromDB_Lieferanten = true;
            try
            {
                using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM EigenLeistungBmZuO WHERE EIGENLEISTUNGID=" + this.eigenleistungID.ToString()))
                {

                    while (reader.Read())
                    {
                        EigenleistungMaterial ebm = new EigenleistungMaterial();
                        ebm.ZuordnungsID = reader.GetInt32("BetriebsmittelZuOID");
                        ebm.EigenleistungID = reader.GetInt32("EigenleistungID");
                        ebm.MengeFix = WE.GetWertEinheit(reader, "fpMengeFix");
                        ebm.MengeVar = WE.GetWertEinheit(reader, "fpMengeVar");
                        ebm.VariantenID = reader.GetInt32("VariantenID");
                        // Overwrites the EigenleistungID read two lines above with this object's
                        // ID.
                        ebm.EigenleistungID = this.eigenleistungID;
                        ebm.Bemerkung = reader.GetString("aBemerkung");
                        ebm.IsOptional = reader.GetBoolean("bIsOptional");
                        ebm.MaterialBaugruppenBezug = MatBgBezug.GetByID(reader.GetInt32("eBezug"));
                        ebm.DirektArtikelBezeichnung = reader.GetString("aArtikelBezeichnung");
                        // A LieferantID of 0 leaves Lieferant null; any other value is looked up.
                        ebm.Lieferant = reader.GetNullsafeInt("LieferantID") != 0 ? Lieferant.GetLieferant(reader.GetNullsafeInt("LieferantID")) : null;
                        ebm.Lieferzeit = WE.GetWertEinheit(reader, "fpLieferzeit");

                        ebm.IsDirektArtikel = reader.GetBoolean("bDirektArtikel");
                        ebm.LagerplatzID = reader.GetNullsafeInt("lagerplatzid");

                        // A NULL purchase price becomes 0.
                        if (!reader.IsDBNull("fpEKP"))
                            ebm.EKP = reader.GetDecimal("fpEKP");
                        else
                            ebm.EKP = 0m;

                        ebm.IsKundenbeistellung = reader.GetInt16("bKundenbeistellung") == 1;
                        ebm.MaterialFaktor = reader.GetDecimal("fpMaterialfaktor");

                        this.AddEigenleistungMaterial(ebm);
                    }
                }
            }
            catch (ApplicationException ex)
            {
                throw (ex);
            }
            finally { Lieferant.CacheDataFromDB_Lieferanten = currentCacheLieferantenState; }
        }

        public void AddEigenleistungMaterial(EigenleistungMaterial ebm)
        {

            if (ebm != null && this.material != null)
            {
                try
                {
                    this.material.Add(ebm);
                }

                catch (ApplicationException ex)
                {
                    throw new ApplicationException(ex.Message);
                }
            }
        }

        /// <summary>
        /// Removes the item from memory only; unlike RemoveEigenleistungRessource, nothing is
        /// deleted in the database.
        /// </summary>
        public void RemoveEigenleistungMaterial(EigenleistungMaterial ebm)
        {
            if (ebm != null && this.material != null)
            {
                this.material.Remove(ebm);
            }
        }

        /// <summary>
        /// Reads the material field without loading it first, so the list must already have been
        /// filled through Materialien or Load.
        /// </summary>
        public bool ExistMaterialZuordnug(int variantenID)
        {
            foreach (EigenleistungMaterial ebm in this.material)
            {
                if (ebm.VariantenID == variantenID)
                    return true;
            }
            return false;
        }
        #endregion

        #region BaugruppenZuordnung
        /// <summary>
        /// Same caching rule as the other lists. Only the assignment IDs are selected, and each
        /// EigenleistungBaugruppe is built from its ID.
        /// </summary>
        private void SetBaugruppenZuordnung()
        {
            if (this.baugruppen != null && this.Modified == false)
                return;

            this.baugruppen = new List<EigenleistungBaugruppe>();

            string sql =
                "SELECT baugruppenzuoid " +
                "FROM EigenLeistungBgZuO " +
                "WHERE eigenleistungID = " + this.eigenleistungID.ToString();

            try
            {
                using (IDataReaderEx reader =
                    User.Current.Datenbankverbindung.getResultReaderEx(sql))
                {
                    while (reader.Read())
                    {
                        EigenleistungBaugruppe ebg =
                            new EigenleistungBaugruppe(reader.GetInt32("baugruppenzuoid"));

                        this.AddEigenleistungBaugruppe(ebg);
                    }
                }
            }
            catch (ApplicationException ex)
            {
                throw (ex);
            }
        }

        public void AddEigenleistungBaugruppe(EigenleistungBaugruppe ebg)
        {
            if (ebg != null && this.baugruppen != null)
            {
                this.baugruppen.Add(ebg);
            }
        }

        public void RemoveEigenleistungBaugruppe(EigenleistungBaugruppe ebg)
        {
            if (ebg != null && this.baugruppen != null)
            {
                this.baugruppen.Remove(ebg);
            }
        }

        /// <summary>
        /// Matches on the Technologie ID of each assigned Baugruppe, not on the assignment ID. Like
        /// ExistMaterialZuordnug, it reads the field directly, so the list must already be loaded.
        /// </summary>
        public bool ExistBaugruppenZuordnug(int technologieID)
        {
            foreach (EigenleistungBaugruppe ebg in this.baugruppen)
            {
                if (ebg.Baugruppe.Technologie.ID == technologieID)
                    return true;
            }
            return false;
        }
        #endregion
    }
    #endregion

    #region ArbeitsgangRessourceExist exception

    /// <summary>
    /// Thrown by ValidateRessourcen when a resource is already assigned. ExceptionText starts as
    /// the same text as Message, but it can be changed afterwards without affecting Message.
    /// </summary>
    public class ArbeitsgangRessourceExistException : Exception
    {
        public string ExceptionText
        {
            get { return this.exText; }
            set { this.exText = value; }
        }
        private string exText = "";

        public ArbeitsgangRessourceExistException(string exText)
            : base(exText)
        {
            this.ExceptionText = exText;
        }
    }
    #endregion
}
