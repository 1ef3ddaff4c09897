/*
 * Stores the link between a Baugruppe, identified by its technology ID, and an Eigenleistung as
 * one row of the EigenLeistungBgZuO table. The row holds variable and fixed quantities, a
 * reference type, an optional flag, a remark, production and stock flags and a storage place. The
 * public (Baugruppe, int) constructor inserts a row at once and keeps its generated ID, but the
 * other columns are only written by a later call to Save. Loading by ID and loading by
 * Eigenleistung both go through one static Load, which fills either a given instance or a new
 * instance per row. Copy inserts and saves a new row from another instance, and Delete removes the
 * row by its ID.
 */
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using PPS.Betriebsmittel;
using PPS.Planung.Arbeitsgänge.Interface;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Misc;
using WaWi.Artikel.Artikelstamm;

namespace PPS.Planung.Arbeitsgänge
{
    [Serializable]
    public class EigenleistungBaugruppe : IFolgeartikelZuordnung
    {
        [NonSerialized]
        private const string tableName = "EigenLeistungBgZuO";

        //Klassenvariablen
        private int zuordnungID;
        private int eigenleistungID, lagerplatzID;

        /// <summary>
        /// Because these fields are NonSerialized, after deserialization only the IDs, technid,
        /// baugruppenBezug and isOptional keep their values; Baugruppe, quantities, remark and
        /// flags are lost.
        /// </summary>
        [NonSerialized]
        private Baugruppe baugruppe;
        [NonSerialized]
        private WertEinheit mengeVar, mengeFix;
        [NonSerialized]
        private string bemerkung;
        [NonSerialized]
        private bool canEigen, canLager;
        private Enumerations.MatBgBezug baugruppenBezug;
        private bool isOptional;
        /// <summary>
        /// Copy of the technology ID kept apart from baugruppe, so TechnologieID still answers
        /// after deserialization has cleared baugruppe.
        /// </summary>
        private int technid;
        #region Konstruktoren & Destruktoren

        /// <summary>
        /// Inserts a row with only eigenleistungID and technologieID and keeps the returned key as
        /// zuordnungID; quantities, flags and remark stay at their defaults until Save is called.
        /// baugruppe.Technologie must be non-null here.
        /// </summary>
        public EigenleistungBaugruppe(Baugruppe baugruppe, int eigenleistungID)
        {
            this.baugruppe = baugruppe;
            this.eigenleistungID = eigenleistungID;

            zuordnungID = User.Current.Datenbankverbindung.InsertValues_ID(tableName,
                new Parameter("eigenleistungID", this.eigenleistungID),
                new Parameter("technologieID", this.baugruppe.Technologie.ID));
            this.technid = this.baugruppe.Technologie.ID;
        }

        /// <summary>
        /// Fills this instance from the row with that key; Load throws an ApplicationException if
        /// no such row exists.
        /// </summary>
        public EigenleistungBaugruppe(int zuordnungID)
        {
            this.zuordnungID = zuordnungID;
            this.Load();
        }

        /// <summary>
        /// Used only by Load to build one instance per row when no target instance is passed.
        /// </summary>
        private EigenleistungBaugruppe()
        {
        }

        /// <summary>
        /// Returns every assignment of the given Eigenleistung, or an empty list when it has none.
        /// </summary>
        public static List<EigenleistungBaugruppe> LadeNachEigenleistungID(int eigenleistungID)
        {
            return Load("SELECT * FROM EigenLeistungBgZuO WHERE eigenleistungID = "
                + eigenleistungID, null);
        }

        #endregion Konstruktoren & Destruktoren

        #region Load & Save

        private void Load()
        {
            Load("SELECT * FROM " + tableName + " WHERE BaugruppenZuOID = " + zuordnungID, this);
        }

        /// <summary>
        /// With ctor null, every row becomes a new instance in the returned list; with ctor set,
        /// the first row fills that instance and the method returns at once. The Baugruppe is
        /// always rebuilt from technologieID rather than reused.
        /// </summary>
        private static List<EigenleistungBaugruppe> Load(string query, EigenleistungBaugruppe ctor)
        {
            List<EigenleistungBaugruppe> baugruppen = new List<EigenleistungBaugruppe>();


            try
            {
                using (IDataReaderEx dre = User.Current.Datenbankverbindung.getResultReaderEx(query))
                {
                    while (dre.Read())
                    {
                        EigenleistungBaugruppe bgbaugruppe;
                        if (ctor == null)
                            bgbaugruppe =
                                new EigenleistungBaugruppe();
                        else
                            bgbaugruppe = ctor;

                        baugruppen.Add(bgbaugruppe);

                        bgbaugruppe.zuordnungID = dre.GetInt32("BaugruppenZuOID");
                        bgbaugruppe.baugruppe = new Baugruppe(dre.GetInt32("technologieID"));
                        bgbaugruppe.technid = dre.GetInt32("technologieID");
                        bgbaugruppe.mengeVar = WE.GetWertEinheit(dre, "fpMengeVar");
                        bgbaugruppe.mengeFix = WE.GetWertEinheit(dre, "fpMengeFix");
                        bgbaugruppe.eigenleistungID = dre.GetInt32("eigenleistungID");
                        bgbaugruppe.baugruppenBezug = Enumerations.MatBgBezug.GetByID(dre.GetInt32("eBezug"));
                        bgbaugruppe.isOptional = dre.GetBoolean("bIsOptional");
                        bgbaugruppe.bemerkung = dre.GetString("aBemerkung");
                        bgbaugruppe.canEigen = dre.GetBoolean("bEigenfertigung");
                        bgbaugruppe.canLager = dre.GetBoolean("bLagerentnahme");
                        bgbaugruppe.lagerplatzID = dre.GetNullsafeInt("lagerplatzID");

                        // Only the first matching row is read when a single instance is being
                        // loaded.
                        if (ctor != null)
                            return baugruppen;
                    }
                    // Reached only with a target instance and an empty result. This exception is
                    // thrown inside the try, so the catch below wraps it again and the caller sees
                    // the loading message with the not-found text appended as {0}.
                    if (ctor != null)
                        throw new ApplicationException(Sprachtools.Translate("Die Eigenleistung 'Baugruppe' konnte nicht gefunden werden!"));
                }
            }
            catch (Exception e)
            {
                // Every failure, from the query, a column read or the not-found case, surfaces as
                // one ApplicationException carrying the inner message.
                throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler beim Laden der Eigenleistung 'Baugruppe' aufgetreten!\n{0}", e.Message));
            }

            return baugruppen;
        }

        #endregion Load & Save

        #region Eigenschaften

        public string Bemerkung
        {
            get {return bemerkung;}
            set {bemerkung = value;}
        }

        public Enumerations.MatBgBezug MaterialBaugruppenBezug
        {
            get { return baugruppenBezug; }
            set { baugruppenBezug = value; }
        }

        public bool IsOptional
        {
            get { return isOptional; }
            set { isOptional = value; }
        }

        public string Nummer
        {
            get { return baugruppe.Nummer; }
        }

        public string Bezeichnung
        {
            get { return baugruppe.Bezeichnung; }
        }

        public Baugruppe Baugruppe
        {
            get {return baugruppe;}
            set {baugruppe = value;}
        }

        public WertEinheit MengeVar
        {
            get {return mengeVar;}
            set {mengeVar = value;}
        }

        public WertEinheit MengeFix
        {
            get {return mengeFix;}
            set {mengeFix = value;}
        }

        public int EigenleistungID
        {
            get {return eigenleistungID;}
            set {eigenleistungID = value;}
        }

        public int LagerplatzID
        {
            get { return lagerplatzID; }
            set { lagerplatzID = value; }
        }

        public bool CanEigen
        {
            get { return canEigen; }
            set { canEigen = value; }
        }

        public bool CanLager
        {
            get { return canLager; }
            set { canLager = value; }
        }

        public int TechnologieID
        {
            get { return technid; }
        }
        /// <summary>
        /// Walks Baugruppe, Technologie, BasisArtikel and DefaultVariante, and returns null as soon
        /// as any link in that chain is missing.
        /// </summary>
        public Artikel Artikel
        {
            get
            {
                if (Baugruppe == null || Baugruppe.Technologie == null || Baugruppe.Technologie.BasisArtikel == null || Baugruppe.Technologie.BasisArtikel.DefaultVariante == null)
                {
                    return null;
                }
              
                else
                    return Baugruppe.Technologie.BasisArtikel.DefaultVariante;
            }
        }
        #endregion Eigenschaften

        #region Save/Delete

        /// <summary>
        /// Overwrites every mutable column of the row keyed by zuordnungID. Each quantity goes into
        /// two columns, its value through WertParameter and its unit through EinheitParameter.
        /// </summary>
        public void Save()
        {
            Parameter lagerplatzid;
            // A lagerplatzID of 0 means no storage place and is written as database null.
            if (lagerplatzID == 0)
                lagerplatzid = new Parameter("lagerplatzid", null);
            else
                lagerplatzid = new Parameter("lagerplatzid", lagerplatzID);

            // The parameters are built inside the try, so a null baugruppe or Technologie is also
            // reported through the saving message.
            try
            {
                User.Current.Datenbankverbindung.UpdateValues(tableName,
                    "baugruppenZuOID = " + zuordnungID,
                    new Parameter("technologieID", baugruppe.Technologie.ID),
                    new WertParameter("fpMengeVar", mengeVar),
                    new EinheitParameter("fpMengeVarWE", mengeVar),
                    new WertParameter("fpMengeFix", mengeFix),
                    new EinheitParameter("fpMengeFixWE", mengeFix),
                    new Parameter("bIsOptional", isOptional),
                    new Parameter("aBemerkung", bemerkung),
                    new Parameter("eBezug", baugruppenBezug),
                    new Parameter("bEigenfertigung", canEigen),
                    lagerplatzid,
                    new Parameter("bLagerentnahme", canLager)
                    );
            }
            catch (Exception e)
            {
                throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler beim Speichern der Eigenleistung 'Baugruppe' aufgetreten! \n{0}", e.Message));
            }
        }

        /// <summary>
        /// Reads only from elb and not from this instance. It creates a fresh Baugruppe on elb's
        /// technology and inserts a new row through the public constructor, then copies the values
        /// and saves them. For example, copying to Eigenleistung 7 gives a row with eigenleistungID
        /// 7 and a new zuordnungID.
        /// </summary>
        public EigenleistungBaugruppe Copy(EigenleistungBaugruppe elb, int eigenleistungID)
        {
            EigenleistungBaugruppe newbgart = new EigenleistungBaugruppe(new Baugruppe(elb.Baugruppe.Technologie), eigenleistungID);
            newbgart.MengeVar = elb.MengeVar;
            newbgart.MengeFix = elb.MengeFix;
            newbgart.MaterialBaugruppenBezug = elb.MaterialBaugruppenBezug;
            newbgart.IsOptional = elb.IsOptional;
            newbgart.Bemerkung = elb.Bemerkung;
            newbgart.CanEigen = elb.CanEigen;
            newbgart.CanLager = elb.CanLager;
            newbgart.lagerplatzID = elb.lagerplatzID;
            // The constructor inserted only the key columns, so this Save is what writes the
            // copied quantities, flags and storage place.
            newbgart.Save();
            return newbgart;
        }

        /// <summary>
        /// Removes only this row; the object keeps its old zuordnungID, and a later Save would
        /// update a row that no longer exists.
        /// </summary>
        public void Delete()
        {
            try
            {
                User.Current.Datenbankverbindung.nonquery("DELETE FROM EigenLeistungBgZuO WHERE baugruppenZuOID = "
                    + zuordnungID);
            }
            catch (Exception e)
            {
                throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler beim Löschen der Eigenleistung 'Baugruppe' aufgetreten! \n{0}", e.Message));
            }
        }
        #endregion Save/Delete
    }
}
