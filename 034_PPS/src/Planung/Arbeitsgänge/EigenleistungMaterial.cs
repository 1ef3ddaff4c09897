/*
 * Holds one material position assigned to an Eigenleistung and persists it as a row in the
 * EigenLeistungBmZuO table. Save inserts the row and keeps the returned key in zuordnungsID.
 * Update and Delete use that key to address the row, so Save or an assigned ZuordnungsID must come
 * first. InitArtikel seeds a position from a bill-of-materials quantity, and AddiereArtikelMenge
 * then folds further quantities into it, scaled between the two reference bases. The static
 * FolgeArtikel and CreateFolgeartikelEigenleistungMaterial pick the follow-up articles whose
 * quantity thresholds a position meets and build new, unsaved positions for them.
 */
using System;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.SpecialControls.Einheiten;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using PPS.Planung.Arbeitsgänge.Interface;
using WaWi.Artikel.Artikelstamm;
using WaWi.Geschäftspartner;
using PPS.Enumerations;
using WaWi.Stückliste;
using System.Collections.Generic;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Artikel.Rabatte;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Arbeitsgänge
{
    /// <summary>
    /// The class is serializable, but the connection, user, remark, article and supplier objects
    /// are excluded, so a deserialized instance has them null. Save and Update fetch the connection
    /// again from User.Current; Delete does not.
    /// </summary>
    [Serializable()]
    public class EigenleistungMaterial : IFolgeartikelZuordnung
    {
        #region Datenbank

        /// <summary>
        /// Update and Delete select rows of this table by comparing the betriebsmittelZuOID column
        /// with zuordnungsID.
        /// </summary>
        public const string TableName = "EigenLeistungBmZuO";

        #endregion

        #region Felder
        [NonSerialized()]
        private DB_Connection dbConn;
        [NonSerialized()]
        private User user;

        private int eigenleistungID;
        [NonSerialized()]
        private string bemerkung;
        [NonSerialized()]
        private Artikel artikel;
        /// <summary>
        /// typ and position are copied by Copy but are not among the parameters that Save and
        /// Update write.
        /// </summary>
        private StrukturTyp typ;
        /// <summary>
        /// Key of the stored row. It is zero until Save sets it from the insert result, and Update
        /// and Delete use it as their row filter.
        /// </summary>
        private int zuordnungsID;

        private WertEinheit mengeFix, mengeVar;
        private int position;
        private bool isOptional, isDirektArtikel;
        private string artikelBezeichnung;
        /// <summary>
        /// Starts at 1, which Save refuses unless a direct-article designation is set; the Artikel
        /// getter also loads article 1 when this is 0.
        /// </summary>
        private int variantenID = 1;
        private MatBgBezug materialBezug = MatBgBezug.BezugAufAusbringgröße;
        
        /// <summary>
        /// Kept in step with Lieferant by its setter and by Copy. Save and Update read the ID from
        /// the Lieferant object instead.
        /// </summary>
        private int lieferantID;
        [NonSerialized()]
        private Lieferant lieferant;
        private WertEinheit lieferzeit;
        private decimal eKP;
        private decimal materialfaktor;
        private int lagerplatzID;
        private bool isKundenbeistellung;

        #endregion

        #region Properties

        public Artikel Artikel
        {
            get
            {
                // Loads the article on first access and caches it. Setting VariantenID clears the
                // cache, so the next read loads the new article; a VariantenID of 0 falls back to
                // article 1.
                if (artikel == null)
                    if (variantenID != 0)
                        return artikel = Artikel.Load(this.VariantenID);
                    else
                        return artikel = Artikel.Load(1);	//Sonderartikel
                return artikel;
            }
        }

        public string Bemerkung
        {
            get
            {
                return this.bemerkung;
            }
            set
            {
                this.bemerkung = value;
            }
        }

        public string DirektArtikelBezeichnung
        {

            get
            {
                // Null reads as the empty string, so Bezeichnung and Save can test the length
                // without a null check.
                if (artikelBezeichnung == null)
                    return "";
                return artikelBezeichnung;
            }
            set
            {
                artikelBezeichnung = value;
            }
        }

        public bool IsDirektArtikel
        {
            get
            {
                return isDirektArtikel;
            }
            set
            {
                isDirektArtikel = value;
            }
        }

        public bool IsKundenbeistellung
        {
            get
            {
                return isKundenbeistellung;
            }
            set
            {
                isKundenbeistellung = value;
            }
        }

        /// <summary>
        /// Abfrage ob die Position Optional ist (default => false)
        /// </summary>
        public bool IsOptional
        {
            get { return this.isOptional; }
            set { this.isOptional = value; }
        }

        /// <summary>
        /// Gibt den Bezug der Material-Position bezüglich der Ausbringoperation an.
        /// </summary>
        public MatBgBezug MaterialBaugruppenBezug
        {
            get
            {
                return materialBezug;
            }
            set
            {
                materialBezug = value;
            }
        }

        /// <summary>
        /// Getter/Setter für die fixe Menge der Materialposition bezogen auf die Operation.
        /// </summary>
        public WertEinheit MengeFix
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

        /// <summary>
        /// Getter/Setter für die variable Menge der Materialposition bezogen auf die Operation (diese ist Bezugsmenge j.e. bei ArtikelMenge.
        /// </summary>
        public WertEinheit MengeVar
        {
            get
            {
                return mengeVar;
            }
            set
            {
                mengeVar = value;
            }
        }

        public int EigenleistungID
        {
            get { return eigenleistungID; }
            set { eigenleistungID = value; }
        }

        public int VariantenID
        {
            get
            {
                return variantenID;
            }
            set
            {
                artikel = null;	//Getter erzwingen
                variantenID = value;
            }
        }

        public int ZuordnungsID
        {
            get
            {
                return zuordnungsID;
            }
            set
            {
                zuordnungsID = value;
            }
        }

        /// <summary>
        /// Artikelnummer
        /// </summary>
        public string Nummer
        {
            get
            {
                // Direct articles show "*"; any other position loads Artikel to get its number.
                if (!IsDirektArtikel)
                {
                    return Artikel.Artikelnummer;
                }
                return "*";
            }
        }

        /// <summary>
        /// Artikelbezeichnung
        /// </summary>
        public string Bezeichnung
        {
            get
            {
                // A non-empty direct designation wins even when IsDirektArtikel is false.
                // InitArtikel always fills it with the article name, so such positions show that
                // stored name rather than the current one from Artikel.
                if (DirektArtikelBezeichnung.Length > 0)
                    return DirektArtikelBezeichnung;
                else
                    return Artikel.Bezeichnung;
            }
        }

        public Lieferant Lieferant
        {
            get
            {
                return lieferant;
            }
            set
            {
                lieferant = value;
                // The ID field follows the object, and a null supplier gives ID 0.
                if (value != null)
                {
                    lieferantID = value.ID;
                }
                else
                {
                    lieferantID = 0;
                }
            }
        }

        public decimal EKP
        {
            get
            {
                return eKP;
            }
            set
            {
                eKP = value;
            }
        }

        /// <summary>
        /// Lieferzeit, nicht default..
        /// </summary>
        public WertEinheit Lieferzeit
        {
            get
            {
                // An unset value, or one without a unit, yields a new default of 0.1 in the
                // standard time unit. The default is not stored back, so the field stays null and
                // Save writes the default.
                if (lieferzeit != null && lieferzeit.AktEinheit != null)
                {
                    return lieferzeit;
                }

                return new WertEinheit(0.1m, EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Zeit));
            }
            set
            {
                lieferzeit = value;
            }
        }

        public decimal MaterialFaktor
        {
            get
            {
                return materialfaktor;
            }
            set
            {
                materialfaktor = value;
            }
        }

        public int LagerplatzID
        {
            get
            {
                return lagerplatzID;
            }
            set
            {
                lagerplatzID = value;
            }
        }
        #endregion

        #region Konstruktoren

        public EigenleistungMaterial()
        {
            // User.Current must be set, because the connection is read from it here.
            typ = StrukturTyp.Material;
            user = User.Current;
            dbConn = user.Datenbankverbindung;
        }

        #endregion

        #region Methoden

        public void Save()
        {
            // Without a direct designation, variant 1 or a missing article is rejected; a
            // non-empty designation lets variant 1 pass.
            if (artikelBezeichnung == null || artikelBezeichnung == "")
            {
                if (this.variantenID == 1 || Artikel == null)
                {
                    throw new ApplicationException(Sprachtools.Translate("Kein Artikel gewählt!"));
                }
            }
        

            // The connection is fetched again so that an instance whose connection was dropped by
            // serialization can still save.
            this.dbConn = User.Current.Datenbankverbindung;
            // Lieferzeit is read through its getter, so an unset delivery time is written as the
            // default. A lagerplatzID of 0 is written as a database null, and the customer-supply
            // flag as 1 or 0.
            Parameter[] par = { 
                                  new Parameter("EigenleistungID", eigenleistungID),
                                  new WertParameter("fpMengeVar", MengeVar),
                                  new EinheitParameter("fpMengeVarWE", MengeVar),
                                  new WertParameter("fpMengeFix", MengeFix),
                                  new EinheitParameter("fpMengeFixWE", MengeFix),
                                  new Parameter("VariantenID", VariantenID),
                                  new Parameter("aBemerkung", Bemerkung),
                                  new Parameter("bIsOptional", IsOptional),
                                  new Parameter("eBezug", MaterialBaugruppenBezug),
                                  new Parameter("bDirektArtikel", IsDirektArtikel),
                                  new Parameter("aArtikelbezeichnung", DirektArtikelBezeichnung),
                                  new Parameter("LieferantID", Lieferant != null ? Lieferant.ID : 0),
                                  new WertParameter("fpLieferzeit", Lieferzeit),
                                  new EinheitParameter("fpLieferzeitWE", Lieferzeit),
                                  new Parameter("fpEKP", EKP),
                                  new Parameter("bKundenbeistellung", isKundenbeistellung?1:0),
                                  (this.lagerplatzID == 0) ? new Parameter("lagerplatzid", null) : new Parameter("lagerplatzid", this.lagerplatzID),
                                  new Parameter("fpMaterialfaktor", MaterialFaktor)
                              };

            try
            {
                // Each call goes through InsertValues_ID and overwrites zuordnungsID with its
                // result; Update writes to the existing row instead.
                dbConn.BeginTransaction();
                this.zuordnungsID = this.dbConn.InsertValues_ID(TableName, par);
                dbConn.Commit();
            }
            catch (Exception e)
            {
                // After rollback the error is rethrown as an ApplicationException carrying only
                // the original message.
                this.dbConn.Rollback();
                throw new ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// Reads only from elbm; the instance it is called on is neither read nor changed. The copy
        /// is attached to the given eigenleistungID and gets its own row, and so its own
        /// zuordnungsID, through Save.
        /// </summary>
        public EigenleistungMaterial Copy(EigenleistungMaterial elbm, int eigenleistungID)
        {
            EigenleistungMaterial copy = new EigenleistungMaterial();
            copy.user = User.Current;
            copy.eigenleistungID = eigenleistungID;
            copy.bemerkung = elbm.bemerkung;
            copy.artikel = elbm.artikel;
            copy.variantenID = elbm.VariantenID;
            copy.dbConn = elbm.dbConn;
            copy.mengeFix = elbm.mengeFix;
            copy.mengeVar = elbm.mengeVar;
            copy.position = elbm.position;
            copy.typ = elbm.typ;
            copy.isOptional = elbm.isOptional;
            copy.materialBezug = elbm.materialBezug;
            copy.artikelBezeichnung = elbm.artikelBezeichnung;
            copy.lieferant = elbm.Lieferant;
            copy.lieferantID = elbm.Lieferant != null ? elbm.Lieferant.ID : 0;
            // Read through the getter, so an unset delivery time becomes the stored default in the
            // copy.
            copy.lieferzeit = elbm.Lieferzeit;
            copy.eKP = elbm.eKP;
            copy.isDirektArtikel = elbm.isDirektArtikel;
            copy.materialfaktor = elbm.materialfaktor;
            copy.isKundenbeistellung = elbm.isKundenbeistellung;
            copy.lagerplatzID = elbm.lagerplatzID;

            copy.Save();

            return copy;
        }

        /// <summary>
        /// Holt aus dem eigeübergebenen Artikelmengenzuordnung Teile der Info um diese
        /// den bestehenden Artikelmengen hinzuzufügen. Das Artikelobjekt darf KEINE
        /// Einheitenkonvertierungen enthalten.
        /// </summary>
        /// <param name="am">Ein Artikelmengenobjekt</param>
        public bool AddiereArtikelMenge(ArtikelMenge am, MatBgBezug bezug, decimal ausbringAG, bool optional, out string meldung)
        {
            // Returns false with a message when the customer-supply flags of this position and of
            // am differ in either direction, and the quantities stay unchanged. Messages start
            // with am.Meldungspräfix and end with a line break, so a caller can append them for
            // several positions.
            meldung = "";

            // wenn eine Position Kundenbeistellung ist (oder umgekehrt), können die Werte nicht eingerechnet werden.
            if (!this.isKundenbeistellung && am.IstKundenbeistellung)
            {
                meldung = am.Meldungspräfix + Sprachtools.Translate("Fehler beim Ändern einer Position: Artikel ist in Stückliste Kundenbeistellung") + "\r\n";
                return false;
            }
            else
            {
                if (isKundenbeistellung && !am.IstKundenbeistellung)
                {
                    meldung = am.Meldungspräfix + Sprachtools.Translate("Fehler beim Ändern einer Position: Artikel ist in Stückliste keine Kundenbeistellung") + "\r\n";
                    return false;
                }
            }

            try
            {
                // Factor that converts the quantities of am to this position's reference basis. It
                // stays 1 when both bases match or ausbringAG is not positive. Example with
                // ausbringAG 4 and an incoming 8: if this position refers to the output size, 8 *
                // 1/4 = 2 is added; otherwise 8 * 4 = 32 is added.
                decimal einheitsBezug = 1;
                if (bezug != materialBezug & ausbringAG > 0)
                {
                    if (materialBezug == MatBgBezug.BezugAufAusbringgröße)
                    {
                        einheitsBezug = einheitsBezug / ausbringAG;
                    }
                    else
                    {
                        einheitsBezug = ausbringAG;
                    }
                }
                // The values are added onto the existing quantities, so InitArtikel, which starts
                // both at 0 in am.EinheitPPS, normally runs first.
                MengeVar = MengeVar + am.MengeVarPPS * einheitsBezug;
                MengeFix = MengeFix + am.MengeFixPPS * einheitsBezug;
            }
            catch
            {
                // Any exception during the addition, such as one from incompatible units, ends in
                // a false result instead of propagating.
                meldung = am.Meldungspräfix + Sprachtools.Translate("Fehler beim Ändern einer Position: falsche Einheit") + "\r\n";
                // Falsche Einheit! nicht doppelt Einrechnen.
                return false;
            }

            // An optional mismatch produces only an informational message. The result stays true
            // and IsOptional is not changed.
            if (!isOptional & optional)
            {
                meldung = am.Meldungspräfix + Sprachtools.Translate("Geänderte Materialposition ist nicht optional") + "\r\n";
            }
            else if (isOptional)
            {
                meldung = am.Meldungspräfix + Sprachtools.Translate("Optionale Materialposition geändert") + "\r\n";
            }

            return true;
        }

        /// <summary>
        /// Resets the position to the article of am, with zero quantities in the PPS unit of am,
        /// ready for AddiereArtikelMenge. IsKundenbeistellung, Bemerkung, EigenleistungID and
        /// zuordnungsID are left untouched.
        /// </summary>
        public void InitArtikel(ArtikelMenge am, MatBgBezug bezug, bool optional)
        {
            Artikel art = am.Artikel;
            // Set through the property, so the cached article is cleared.
            VariantenID = art.ID;
            DirektArtikelBezeichnung = art.Bezeichnung;
            // The flag ends as true exactly when the variant is 1, and false otherwise.
            IsDirektArtikel = (VariantenID == 1) ? IsDirektArtikel = true : IsDirektArtikel = false;
            Lieferzeit = art.VorlaufBestellung;
            Lieferant = art.BasisArtikel.Lieferant;
            EKP = art.EKP;
            MaterialFaktor = 0;
            isOptional = optional;
            MaterialBaugruppenBezug = bezug;
            MengeVar = new WertEinheit(0, am.EinheitPPS);
            MengeFix = new WertEinheit(0, am.EinheitPPS);
            // Save and Update write 0 as a database null.
            LagerplatzID = 0;
        }

        public void Update()
        {
            // Returns without writing when a non-direct position has no article.
            if (IsDirektArtikel == false && Artikel == null)
            {
                return;
            }
            this.dbConn = User.Current.Datenbankverbindung;
            // The transaction is opened before the parameters are built. The row is chosen by
            // zuordnungsID, so it must already hold the key from Save.
            this.dbConn.BeginTransaction();
            Parameter[] par = { 
                                  new Parameter("EigenleistungID", eigenleistungID),
                                  new WertParameter("fpMengeVar", MengeVar),
                                  new EinheitParameter("fpMengeVarWE", MengeVar),
                                  new WertParameter("fpMengeFix", MengeFix),
                                  new EinheitParameter("fpMengeFixWE", MengeFix),
                                  new Parameter("VariantenID", VariantenID),
                                  new Parameter("aBemerkung", Bemerkung),
                                  new Parameter("bIsOptional", IsOptional),
                                  new Parameter("eBezug", MaterialBaugruppenBezug),
                                  new Parameter("bDirektArtikel", IsDirektArtikel),
                                  new Parameter("aArtikelbezeichnung", DirektArtikelBezeichnung),
                                  new Parameter("LieferantID", Lieferant != null ? Lieferant.ID : 0),
                                  new WertParameter("fpLieferzeit", Lieferzeit),
                                  new EinheitParameter("fpLieferzeitWE", Lieferzeit),
                                  new Parameter("fpEKP", EKP),
                                  new Parameter("bKundenbeistellung", isKundenbeistellung?1:0),
                                  (this.lagerplatzID == 0) ? new Parameter("lagerplatzid", null) : new Parameter("lagerplatzid", this.lagerplatzID),
                                  new Parameter("fpMaterialfaktor", MaterialFaktor)
                              };

            try
            {
                this.dbConn.UpdateValues(TableName, "betriebsmittelZuOID = " + zuordnungsID.ToString(), par);
                dbConn.Commit();
            }
            catch (Exception e)
            {
                this.dbConn.Rollback();
                throw new ApplicationException(e.Message);
            }
        }

        public void Delete()
        {
            // dbConn is set only by the constructor and Copy and is not refreshed from
            // User.Current here, so a deserialized instance fails this check.
            if (dbConn == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Keine DB_Verbindung!"));
            }
            try
            {
                // Row removal and discount removal share one BeginTransaction/Commit bracket. An
                // ApplicationException from either step rolls back and is rethrown with a
                // translated prefix.
                dbConn.BeginTransaction();
                // Action Artikel löschen:
                dbConn.nonquery("DELETE FROM EigenLeistungBmZuO "
                                + "WHERE betriebsmittelZuOID = " + zuordnungsID.ToString());

                // Zuo wird nicht in Folgeartikelübersicht gelistet -> Rabatt löschen.
                RabattCollection.MatPositionRabatteLöschen(EigenleistungID, this.variantenID, this.artikelBezeichnung);

                dbConn.Commit();
            }
            catch (ApplicationException e)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Die Zuordnung konnte nicht gelöscht werden! {0}", e.Message));
            }
        }

        /// <summary>
        /// Returns the follow-up articles valid for sales whose thresholds a position's quantity
        /// meets. Fix and variable quantities are converted to the base article's PPS unit, then to
        /// its sales unit, and summed before the thresholds are checked. Example: fix 2 and
        /// variable 3 give 5, so a lower threshold of 10 excludes the entry.
        /// </summary>
        public static List<Folgeartikel> FolgeArtikel(IFolgeartikelZuordnung zuo)
        {
            if (zuo == null)
            {
                throw new ArgumentNullException(Sprachtools.Translate("FolgeArtikel wurde aufgerufen, ohne ein gültiges Zuordnungsobjekt zu übergeben."));
            }
            List<Folgeartikel> fa = new List<Folgeartikel>();
            Artikel art = zuo.Artikel;

            // Sonderartikel.
            if (art.ID == 1)
            {
                // For article 1 an empty list is returned, not null.
                return fa;
            }

            BasisArtikel b = art.BasisArtikel;

            
            WertEinheit mfix = zuo.MengeFix.Convert(b.PPSEinheit);
            WertEinheit mvar = zuo.MengeVar.Convert(b.PPSEinheit);

            decimal mengeFix = b.PpsEinheitZuVkEinheit(mfix.Wert);
            decimal mengeVar = b.PpsEinheitZuVkEinheit(mvar.Wert);

            decimal menge = mengeFix + mengeVar;

            foreach (var item in art.FolgeverarbeitungsObjekte)
            {
                if (item.FolgeverarbeitungsTyp == FolgeverarbeitungsTyp.FolgeArtikel)
                {
                    Folgeartikel f = (Folgeartikel)item;

                    if (f.GültigkeitsBereich == FiBuModul.Base.WaWiBereich.Verkauf ||
                        f.GültigkeitsBereich == FiBuModul.Base.WaWiBereich.EinkaufUndVerkauf)
                    {
                        // A threshold of 0 disables only the check on its own side. Example:
                        // lower 10, upper 0 lists it for quantity 10 or more.
                        if ((f.UnterSchwellenwert == 0 || menge >= f.UnterSchwellenwert) &&
                            (f.OberSchwellenwert == 0 || menge <= f.OberSchwellenwert))
                        {
                            fa.Add(f);
                        }
                    }
                }
            }

            return fa;
        }

        /// <summary>
        /// Builds an unsaved material position for one follow-up article of zuo, with the same
        /// EigenleistungID, reference basis and optional flag. It throws for a null argument or
        /// when the article of zuo has ID 1; the caller must call Save to store the result.
        /// </summary>
        public static EigenleistungMaterial CreateFolgeartikelEigenleistungMaterial(IFolgeartikelZuordnung zuo,
            Folgeartikel fa)
        {
            if (zuo == null)
            {
                throw new ArgumentNullException(Sprachtools.Translate("Fehler beim Erstellen einer Folgeartikelmaterialposition: Kein Zuordnungsobjekt übergeben."));
            }

            if (fa == null)
            {
                throw new ArgumentNullException(Sprachtools.Translate("Fehler beim Erstellen einer Folgeartikelmaterialposition: Kein Folgeartikel übergeben."));
            }

            Artikel art = zuo.Artikel;
            if (art.ID == 1)
            {
                throw new ArgumentNullException(Sprachtools.Translate("Fehler beim Erstellen einer Folgeartikelmaterialposition: Für Direktartikel können keine Folgeartikel existieren."));
            }

            Artikel f = fa.FolgeArtikel;

            EigenleistungMaterial m = new EigenleistungMaterial();
            m.EigenleistungID = zuo.EigenleistungID;

            // Das Folgeartikelobjekt wurde gemäß des Bereichfilters geholt!

            decimal mVar = 0;
            decimal mFix = 0;

            WertEinheit mfix = zuo.MengeFix.Convert(art.BasisArtikel.PPSEinheit);
            WertEinheit mvar = zuo.MengeVar.Convert(art.BasisArtikel.PPSEinheit);

            decimal mengeFix = art.BasisArtikel.PpsEinheitZuVkEinheit(mfix.Wert);
            decimal mengeVar = art.BasisArtikel.PpsEinheitZuVkEinheit(mvar.Wert);

            // Thresholds are tested on the fix and the variable quantity each on its own, not on
            // their sum. Example with a lower threshold of 10: a fix quantity of 4 leaves mFix at
            // 0, while a variable quantity of 12 is converted.
            if (fa.UnterSchwellenwert == 0 || mengeFix >= fa.UnterSchwellenwert)
            {
                if (fa.OberSchwellenwert == 0 || mengeFix <= fa.OberSchwellenwert)
                {
                    // With a fixed follow-up amount, fa.Menge is added once whenever the source
                    // quantity is positive; otherwise fa.Menge is a factor per sales unit. Example
                    // with fa.Menge 2 and mengeFix 3: fixed gives 2 and proportional gives 6, each
                    // then converted from the follow article's sales unit to its PPS unit.
                    if (fa.MengeFixiert)
                    {
                        mFix = fa.FolgeArtikel.BasisArtikel.VkEinheitZuPpsEinheit(mengeFix > 0 ? fa.Menge : 0);
                    }
                    else
                    {
                        mFix = fa.FolgeArtikel.BasisArtikel.VkEinheitZuPpsEinheit(mengeFix * fa.Menge);
                    }
                }
            }

            if (fa.UnterSchwellenwert == 0 || mengeVar >= fa.UnterSchwellenwert)
            {
                if (fa.OberSchwellenwert == 0 ||mengeVar <= fa.OberSchwellenwert)
                {
                    if (fa.MengeFixiert)
                    {
                        mVar = fa.FolgeArtikel.BasisArtikel.VkEinheitZuPpsEinheit(mengeVar > 0 ? fa.Menge : 0);
                    }
                    else
                    {
                        mVar = fa.FolgeArtikel.BasisArtikel.VkEinheitZuPpsEinheit(mengeVar * fa.Menge);
                    }
                }
            }

            m.MengeFix = new WertEinheit(mFix, f.BasisArtikel.PPSEinheit);
            m.MengeVar = new WertEinheit(mVar, f.BasisArtikel.PPSEinheit);
            m.EKP = fa.Einzelpreis;
            m.MaterialBaugruppenBezug = zuo.MaterialBaugruppenBezug;
            m.IsOptional = zuo.IsOptional;

            m.VariantenID = f.VariantenID;
            m.IsDirektArtikel = false;

            // Uses the same 0.1 standard-time-unit default as the Lieferzeit getter when the
            // default variant has no lead time; otherwise a new WertEinheit is built from that
            // lead time.
            if (fa.FolgeArtikel.BasisArtikel.DefaultVariante.VorlaufBestellung != null)
            {
                m.Lieferzeit = new WertEinheit(f.BasisArtikel.DefaultVariante.VorlaufBestellung);
            }
            else
            {
                m.Lieferzeit = new WertEinheit(0.1m, EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Zeit));
            }

            m.Lieferant = f.BasisArtikel.Lieferant;

            m.IsKundenbeistellung = fa.KBS;
            // Customer-supplied positions get storage place 0, which is written as null; all
            // others take the follow article's TempDefaultLager.
            m.LagerplatzID = m.IsKundenbeistellung ? 0 : f.TempDefaultLager.ID;

            return m;
        }

        /// <summary>
        /// True only for a supplier object with an ID above 2; null and IDs of 2 or below are
        /// invalid.
        /// </summary>
        public static bool ValidLieferant(Lieferant lieferant)
        {
            if (lieferant != null)
            {
                if (lieferant.ID > 2)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Articles follow the same rule, so a position that falls back to article 1 fails this
        /// check.
        /// </summary>
        public static bool ValidArtikel(Artikel artikel)
        {
            if (artikel != null)
            {
                if (artikel.ID > 2)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
