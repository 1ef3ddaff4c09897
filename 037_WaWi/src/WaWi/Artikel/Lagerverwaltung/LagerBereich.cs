/*
 * Represents one storage area inside a storage location and keeps it in step with the lagerbereich
 * table. An area is created in one of three ways: the constructors that take only a Lager insert a
 * new row together with a default storage place; the ID constructor reads an existing row and
 * registers the area with LagerManager; and static helpers look areas up by number or by display
 * name, copy them, or load or create them by designation. Save and Delete wrap the storage-place
 * work and the area row in one transaction and roll back on any exception. A default area gets
 * number "0" and an empty designation, so its full name and full number reduce to those of its
 * location.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ART = WaWi.Artikel;
using System.Diagnostics;
using Rechteverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Misc;

using DbCon = DatabaseLibrary.DB_Connection;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Lagerverwaltung
{
    public class LagerBereich : IDatabaseRow
    {
        User user;
        DbCon dbConn;

        // Lagerbereich StammdatenPanel
        string bezeichnung = Sprachtools.Translate("Neuer Lagerbereich");
        public WertEinheit Breite, Höhe, Länge;
        public bool BereichSperre;
        public bool Archiviert;
        Lager lager;
        List<LagerPlatz> lagerPlätze;
        /// <summary>
        /// Set to the new default storage place by Insert, and reassigned by LagerplätzeFürArtikel
        /// whenever it meets a default place among the matching ones.
        /// </summary>
        LagerPlatz defaultLagerPlatz;
        bool isDefault;
        LagerTyp lagerTyp;
        /// <summary>
        /// True from Insert or kopieren until Save commits; Reject deletes the area only while this
        /// is true.
        /// </summary>
        bool isnew;

        // Lagerbereich AdminPanel
        public decimal Tragkraft;
        public int BereichsleiterID;
        int lagerBereichID;
        public string Bemerkung;
        string nummer;

       

        /// <summary>
        /// Used only by kopieren and LadeOderErstelleLagerbereich, which fill the fields
        /// themselves; no database work happens here.
        /// </summary>
        private LagerBereich()
        {
        }

        internal LagerBereich(Lager Lager)
            : this(Lager, false)
        {
        }

        /// <summary>
        /// The type is set to Normal before Insert runs, so a newly inserted area always starts as
        /// a normal, non-auxiliary area.
        /// </summary>
        internal LagerBereich(Lager Lager, bool IsDefault)
        {
            user = Lager.User;
            lager = Lager;
            isDefault = IsDefault;
            dbConn = lager.dbConn;

            LagerTyp = LagerTyp.Normal;

            Insert();
        }

        /// <summary>
        /// With a null Lager the current user's connection is used, and Load builds the Lager from
        /// the row's LagerOrtID. Registration with LagerManager comes after Load, so only rows that
        /// loaded without error are registered.
        /// </summary>
        internal LagerBereich(Lager Lager, int LagerBereichID)
        {
            dbConn = (Lager == null ? Rechteverwaltung.User.Current.Datenbankverbindung : Lager.dbConn);
            lager = Lager;
            lagerBereichID = LagerBereichID;
            Load();
            AddToManager(lagerBereichID);
        }

        public LagerTyp LagerTyp
        {
            get { return lagerTyp; }
            set { lagerTyp = value; }
        }

        public LagerPlatz DefaultLagerPlatz
        {
            get { return defaultLagerPlatz; }
            set { defaultLagerPlatz = value; }
        }

        public Lager Lager
        {
            get { return lager; }
        }

        /// <summary>
        /// Loaded on first access and then cached; later changes in the database are not picked up
        /// until a new object is built.
        /// </summary>
        public List<LagerPlatz> Lagerplätze
        {
            get
            {
                if (lagerPlätze == null)
                {
                    lagerPlätze = LagerPlatz.Laden(this);
                }

                return lagerPlätze;
            }
        }

        public bool IsDefault
        {
            get { return isDefault; }
        }

        [ZephirNonSerialisable]
        public bool IsNew
        {
            get { return isnew; }
        }

        /// <summary>
        /// Only the Lieferantenbeistelllager type counts as virtual.
        /// </summary>
        public bool IstVirtuell
        {
            get { return lagerTyp == LagerTyp.Lieferantenbeistelllager; }
        }

        #region IDatabaseRow Members

        public int ID
        {
            get { return lagerBereichID; }
        }

        #endregion

        /// <summary>
        /// A default area always reports an empty designation. For a location flagged
        /// IstHilfslagerOrt, the stored text is passed through TranslateVar; otherwise it is
        /// returned unchanged.
        /// </summary>
        public string Bezeichnung
        {
            get
            {
                if (isDefault)
                {
                    return "";
                }
                else
                {
                    if (this.Lager.IstHilfslagerOrt)
                    {
                        return Sprachtools.TranslateVar(bezeichnung);
                    }
                    else
                    {
                        return bezeichnung;
                    }
                }
            }

            set
            {
                // On a default area the assigned value is discarded and the field stays empty.
                bezeichnung = (isDefault ? "" : value);
            }
        }

        /// <summary>
        /// For location "Halle" and area "Regal A" this yields "Halle", then Lager.Separator, then
        /// "Regal A"; a default area yields just "Halle".
        /// </summary>
        public string FullName
        {
            get
            {
                if (isDefault)
                {
                    return Lager.Bezeichnung;
                }
                else
                {
                    return this.Lager.Bezeichnung + Lager.Separator + Bezeichnung;
                }
            }
        }

        /// <summary>
        /// Location number "3" with area number "2" gives "3", Lager.Separator and "2"; a default
        /// area gives "3" alone, hiding its "0".
        /// </summary>
        public string FullNumber
        {
            get
            {
                string fullNumber = Lager.Nummer;

                if (!isDefault)
                {
                    fullNumber += Lager.Separator + Nummer;
                }
                return fullNumber;
            }
        }

        public string Nummer
        {
            get { return nummer; }
            set { nummer = value; }
        }

        /// <summary>
        /// Stores the ID before registering, so LagerManager sees the final ID. Insert calls this
        /// only after its commit, and the ID constructor only after Load.
        /// </summary>
        void AddToManager(int ID)
        {
            lagerBereichID = ID;
            LagerManager.AddLagerBereich(this);
        }

        /// <summary>
        /// Returns true when another area of the same location, meaning one with a different ID,
        /// already has this number. A true result therefore means the number is taken.
        /// </summary>
        public bool CheckNummer(string Nummer)
        {
            return dbConn.getScalar(String.Format(@"SELECT LagerbereichID FROM lagerbereich WHERE LagerbereichID<>{0} AND LagerOrtID={1} AND aNummer={2}",
                lagerBereichID,
                lager.ID,
                DatabaseLibrary.DbTools.ValueToDBValue(Nummer)
                )) != null;
        }

        /// <summary>
        /// Auxiliary areas, meaning any type other than Normal, are refused before a transaction is
        /// opened.
        /// </summary>
        public void Delete()
        {
            try
            {
                while (LagerBereich.IstHilfslager(this))
                    throw new ZephirIllegalOperationException(Sprachtools.Translate("Die Hilfslagerbereiche/-orte dürfen nicht gelöscht werden."));

                dbConn.BeginTransaction();
                // Each pass deletes the first entry until the list is empty, so the loop ends only
                // if each LagerPlatz.Delete removes its place from Lagerplätze.
                while (this.Lagerplätze.Count != 0)
                {
                    Lagerplätze[0].Delete();
                }
                lager.LagerBereiche.Remove(this);
                dbConn.nonquery("DELETE FROM lagerbereich WHERE LagerBereichID=" + lagerBereichID.ToString());
                dbConn.Commit();
            }
            catch (ZephirConstraintException e)
            {
                dbConn.Rollback();
                Trace.WriteLine(e.Message);
                Trace.WriteLine(e.StackTrace);
                throw new ApplicationException(Sprachtools.Translate("Der Lagerbereich kann nicht gelöscht werden, da er noch Objekte beinhaltet!"));
            }
            catch (Exception)
            {
                dbConn.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Sets isnew first, so Reject can undo this insert until the next successful Save.
        /// </summary>
        private void Insert()
        {
            isnew = true;
            // The area joins the location's list before the database work and is taken out again
            // if the insert fails and is rolled back.
            lager.LagerBereiche.Add(this);
            try
            {
                dbConn.BeginTransaction();
                // A default area always gets "0". Otherwise the number is the highest numeric
                // aNummer in the location plus one: with "1", "2" and "5" present it becomes "6",
                // and with none it becomes "1".
                if (isDefault)
                {
                    nummer = "0";
                }
                else
                {
                    nummer = dbConn.gettext("SELECT IFNULL(MAX(CAST(aNummer AS SIGNED)),0)+1 FROM lagerbereich WHERE LagerOrtID=" + lager.LagerID.ToString());
                }
                lagerBereichID = dbConn.InsertValues_ID("lagerbereich",
                    new DatabaseLibrary.Parameter("LagerOrtID", lager.LagerID),
                    new DatabaseLibrary.Parameter("bDefault", isDefault),
                    new DatabaseLibrary.Parameter("aNummer", nummer));

                // The default storage place is created and saved inside the same transaction, so
                // the area row and its default place are committed together or not at all.
                defaultLagerPlatz = new LagerPlatz(this, true);
                defaultLagerPlatz.Save();
                dbConn.Commit();
                AddToManager(lagerBereichID);

            }
            catch (Exception)
            {
                dbConn.Rollback();
                lager.LagerBereiche.Remove(this);
                throw;
            }
        }

        /// <summary>
        /// Returns the places that either hold no article or hold one with the same VariantenID.
        /// For example, a place holding variant 7 is included for an article of variant 7 but not
        /// for variant 8. As a side effect, the default place among the matches becomes
        /// DefaultLagerPlatz.
        /// </summary>
        public List<LagerPlatz> LagerplätzeFürArtikel(ART.Artikelstamm.Artikel Artikel)
        {
            List<LagerPlatz> lgpl = new List<LagerPlatz>();

            foreach (LagerPlatz l in lagerPlätze)
            {
                if (l.Artikel == null || l.Artikel.VariantenID == Artikel.VariantenID)
                {
                    lgpl.Add(l);       // Auf Artikel verweisen Lagerplätze ausgeben

                    if (l.IsDefault) // Standardlagerplatz Zuweisen
                        defaultLagerPlatz = l;
                }
            }

            return lgpl;
        }

        /// <summary>
        /// Any failure, including the not-found case, ends in the generic loading error thrown
        /// below, so callers cannot tell a missing row from other errors by the exception type.
        /// </summary>
        void Load()
        {
            // Lagerbereich laden
            try
            {
                int ortid;
                using (IDataReaderEx r = dbConn.getResultReaderEx("SELECT * FROM lagerbereich WHERE LagerBereichID=" + lagerBereichID.ToString()))
                {
                    if (r.Read() == false)
                        throw new ApplicationException(Sprachtools.Translate("Der angegebene Lagerbereich wurde nicht gefunden"));

                    bezeichnung = r.GetString("aBez");
                    Bemerkung = r.GetString("aBemerkung");
                    nummer = r.GetString("aNummer");
                    ortid = r.GetInt32("LagerOrtID");
                    BereichsleiterID = r.GetNullsafeInt("BereichsleiterID");

                    // Each dimension is built from the integer value column plus the unit that
                    // EinheitenTabelle returns for the unit ID column.
                    Höhe = new WertEinheit(r.GetInt32("fphoehe"), EinheitenTabelle.GetEinheitByID(r.GetNullsafeInt("hoeheWE")));
                    Länge = new WertEinheit(r.GetInt32("fplaenge"), EinheitenTabelle.GetEinheitByID(r.GetNullsafeInt("laengeWE")));
                    Breite = new WertEinheit(r.GetInt32("fpbreite"), EinheitenTabelle.GetEinheitByID(r.GetNullsafeInt("breiteWE")));

                    Tragkraft = r.GetInt32("tragkraft");

                    isDefault = r.GetBoolean("bDefault");

                    lagerTyp = LagerTyp.GetByID(r.GetInt32("eTyp"));

                    BereichSperre = r.GetBoolean("bBereichSperre");
                    Archiviert = r.GetBoolean("bArchiv");
                }

                // Passing this to the new Lager links the location to the area being loaded. In
                // both cases the area is then added to the location's list and its places are
                // loaded eagerly.
                if (this.Lager == null)
                {
                    this.lager = new Lager(ortid, this);

                }
                this.lager.LagerBereiche.Add(this);

                // Lagerplätze laden
                lagerPlätze = LagerPlatz.Laden(this);
                
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Lagerbereichs"));
            }
        }

        /// <summary>
        /// After a successful Save this does nothing, because isnew is then false.
        /// </summary>
        public void Reject()
        {
            if (isnew)
            {
                Delete();
            }
        }

        /// <summary>
        /// The storage places are saved before the area row, all in one transaction. A duplicate
        /// place number anywhere rolls back the whole save.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                try
                {
                    foreach (LagerPlatz l in this.Lagerplätze)
                    {
                        l.Save();
                    }
                }
                catch (ZephirDuplicateEntryException duex)
                {
                    // The original exception is kept as the inner exception, and its message is
                    // appended in parentheses after a carriage return.
                    throw new ZephirDuplicateEntryException("Die Lagerplatznummer ist schon vergeben" + "\r(" + duex.Message + ")",duex);
                }
                              
                // The designation is written from the bezeichnung field, not from the Bezeichnung
                // property, so the text stored is the untranslated one.
                dbConn.UpdateValues("lagerBereich", "LagerbereichID=" + lagerBereichID.ToString(),
                    new DatabaseLibrary.Parameter("aNummer", Nummer),
                    new DatabaseLibrary.Parameter("aBez", bezeichnung),
                    new DatabaseLibrary.Parameter("aBemerkung", Bemerkung),
                    new DatabaseLibrary.Parameter("BereichsleiterID", DbCon.NullsafeInt(BereichsleiterID)),
                    new WertParameter("fpLaenge", Länge),
                    new WertParameter("fpBreite", Breite),
                    new WertParameter("fpHoehe", Höhe),
                    new EinheitParameter("LaengeWE", Länge),
                    new EinheitParameter("BreiteWE", Breite),
                    new EinheitParameter("HoeheWE", Höhe),
                    new DatabaseLibrary.Parameter("tragkraft", Tragkraft),
                    new DatabaseLibrary.Parameter("eTyp", lagerTyp),
                    new DatabaseLibrary.Parameter("bBereichsperre", BereichSperre),
                    new DatabaseLibrary.Parameter("bArchiv", Archiviert)
                );

                // IsNew is cleared only after the commit; if the commit throws, the area still
                // counts as unsaved.
                dbConn.Commit();
                isnew = false;

            }
            catch (Exception)
            {
                dbConn.Rollback();
                throw;
            }
        }

        public override string ToString()
        {
            return FullName;
        }

        /// <summary>
        /// An empty area number selects the location's default area (bDefault=1); otherwise the
        /// area number must match within the location number. When no row is found, int.Parse
        /// fails, and that failure, like any other, is reported as the location not being found.
        /// </summary>
        public static LagerBereich GetLagerBereich(User User, string Lagernummer, string Bereichsnummer)
        {
            try
            {
                int lgbid;
                if (Bereichsnummer == "")
                {
                    /// Standardlagerbereich
                    lgbid = int.Parse(User.Datenbankverbindung.gettext(@"SELECT lb.LagerBereichID FROM lagerort lo,lagerbereich lb WHERE lo.aNummer='" + DbTools.Escape(Lagernummer) + "' AND lo.LagerOrtID=lb.LagerOrtID AND lb.bDefault=1"));
                }
                else
                {
                    lgbid = int.Parse(User.Datenbankverbindung.gettext(@"SELECT lb.LagerBereichID FROM lagerort lo,lagerbereich lb WHERE lo.aNummer='" + DbTools.Escape(Lagernummer) + "' AND lo.LagerOrtID=lb.LagerOrtID AND lb.aNummer='" + DbTools.Escape(Bereichsnummer) + "'"));
                }

                // The area is taken through LagerManager by its ID rather than built here.
                return LagerManager.GetLagerBereich(lgbid);
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Das Lager konnte nicht gefunden werden"));
            }
        }

        /// <summary>
        /// The name is split on '•' with empty parts dropped and each part trimmed. "Halle • Regal
        /// A" looks up area "Regal A" in location "Halle", while "Halle" or "Halle • " selects the
        /// default area of "Halle". Unlike GetLagerBereich, any failure returns null instead of
        /// throwing.
        /// </summary>
        public static LagerBereich GetLagerBereichFN(User User, string Fullname)
        {
            try
            {
                string[] tmp = Fullname.Split(new char[] { '•' }, StringSplitOptions.RemoveEmptyEntries);
                object lgbid;
                if (tmp.Length < 2 || tmp[1].Trim() == "")
                {
                    /// Standardlagerbereich
                    lgbid = User.Datenbankverbindung.getScalar(@"SELECT lb.LagerBereichID FROM lagerort lo JOIN lagerbereich lb ON lo.LagerOrtID=lb.LagerOrtID AND lb.bDefault=1 WHERE lo.aBez='" + DbTools.Escape(tmp[0].Trim()) + "'");
                }
                else
                {
                    lgbid = User.Datenbankverbindung.getScalar(@"SELECT lb.LagerBereichID FROM lagerort lo JOIN lagerbereich lb ON lo.LagerOrtID=lb.LagerOrtID WHERE lo.aBez='" + DbTools.Escape(tmp[0].Trim()) + "' AND lb.aBez='" + DbTools.Escape(tmp[1].Trim()) + "'");
                }

                return LagerManager.GetLagerBereich(Convert.ToInt32(lgbid));

            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Gibt nur zurück, ob Bereichstyp ein Hilfslager ist. Keine Anhängigkeit von Nummern/Bezeichnungen im Testlager.
        /// </summary>
        /// <param name="Lagerbereich"></param>
        /// <returns></returns>
        public static bool IstHilfslager(LagerBereich Lagerbereich)
        {
            // Null gives false; every non-Normal type counts as auxiliary.
            return (Lagerbereich != null && Lagerbereich.LagerTyp != LagerTyp.Normal);
        }

        /// <summary>
        /// Check ob LagerbereichTyp verwendbare Hilfslagertypen
        /// </summary>
        /// <param name="Lagerbereich"></param>
        /// <returns></returns>
        public static bool IstVerwendbaresHilfslager(LagerBereich Lagerbereich)
        {
            // Narrower than IstHilfslager: only the customer and supplier consignment types
            // qualify.
            return Lagerbereich != null && (Lagerbereich.LagerTyp == LagerTyp.Kundenbeistelllager || Lagerbereich.LagerTyp == LagerTyp.Lieferantenbeistelllager);
        }

        //Lagerbereich kopieren
        public static LagerBereich kopieren(LagerBereich Alterbereich, Lager Lagerneu, bool Lagerkopieren)
        {
            LagerBereich Lagerbereichneu = new LagerBereich();
            Lagerbereichneu.dbConn = User.Current.Datenbankverbindung;

            try
            {
                Lagerbereichneu.dbConn.BeginTransaction();

                //Identische Werte
                Lagerbereichneu.lager = Lagerneu;
                Lagerbereichneu.isDefault = Alterbereich.isDefault;

                //Überprüfung ob Lager kopiert werden soll
                if (Lagerkopieren)
                {
                    Lagerbereichneu.nummer = Alterbereich.nummer;
                }
                else
                {
                    Lagerbereichneu.Nummer = Lagerbereichneu.dbConn.gettext("SELECT IFNULL(MAX(CAST(aNummer AS SIGNED)),0)+1 FROM lagerbereich WHERE LagerOrtID=" + Lagerneu.LagerID.ToString());
                }
                Lagerbereichneu.bezeichnung = Alterbereich.bezeichnung;
                Lagerbereichneu.Bemerkung = Alterbereich.Bemerkung;
                Lagerbereichneu.BereichsleiterID = Alterbereich.BereichsleiterID;
                Lagerbereichneu.Länge = Alterbereich.Länge;
                Lagerbereichneu.Breite = Alterbereich.Breite;
                Lagerbereichneu.Höhe = Alterbereich.Höhe;
                Lagerbereichneu.Tragkraft = Alterbereich.Tragkraft;
                Lagerbereichneu.lagerTyp = Alterbereich.lagerTyp;
                Lagerbereichneu.BereichSperre = Alterbereich.BereichSperre;
                Lagerbereichneu.Archiviert = Alterbereich.Archiviert;

                //Lagerbereich in DB einfügen 
                Lagerbereichneu.lagerBereichID = Lagerbereichneu.dbConn.InsertValues_ID("lagerBereich",
                    new DatabaseLibrary.Parameter("LagerOrtID", Lagerneu.LagerID),
                    new DatabaseLibrary.Parameter("bDefault", Lagerbereichneu.IsDefault),
                    new DatabaseLibrary.Parameter("aNummer", Lagerbereichneu.Nummer),
                    new DatabaseLibrary.Parameter("aBez", Lagerbereichneu.bezeichnung),
                    new DatabaseLibrary.Parameter("aBemerkung", Lagerbereichneu.Bemerkung),
                    new DatabaseLibrary.Parameter("BereichsleiterID", DbCon.NullsafeInt(Lagerbereichneu.BereichsleiterID)),
                    new WertParameter("fpLaenge", Lagerbereichneu.Länge),
                    new WertParameter("fpBreite", Lagerbereichneu.Breite),
                    new WertParameter("fpHoehe", Lagerbereichneu.Höhe),
                    new EinheitParameter("LaengeWE", Lagerbereichneu.Länge),
                    new EinheitParameter("BreiteWE", Lagerbereichneu.Breite),
                    new EinheitParameter("HoeheWE", Lagerbereichneu.Höhe),
                    new DatabaseLibrary.Parameter("tragkraft", Lagerbereichneu.Tragkraft),
                    new DatabaseLibrary.Parameter("eTyp", Lagerbereichneu.lagerTyp),
                    new DatabaseLibrary.Parameter("bBereichsperre", Lagerbereichneu.BereichSperre),
                    new DatabaseLibrary.Parameter("bArchiv", Lagerbereichneu.Archiviert)
                );


                // The area row is committed and registered before the places are copied. isnew is
                // set so that Reject can still delete the copy.
                Lagerbereichneu.dbConn.Commit();
                Lagerbereichneu.isnew = true;


                LagerManager.AddLagerBereich(Lagerbereichneu);

                //Lagerplätze der alten in die neuen übertragen

                foreach (LagerPlatz Alterplatz in Alterbereich.Lagerplätze)
                {
                    // Each place is copied into the new area and appended to its list; the list is
                    // loaded through the property on first use.
                    LagerPlatz Lagerplatzneu = LagerPlatz.Kopieren(Alterplatz, Lagerneu, Lagerbereichneu, false);
                    Lagerbereichneu.Lagerplätze.Add(Lagerplatzneu);

                }
                return Lagerbereichneu;

            }
            catch (Exception)
            {
                Lagerbereichneu.dbConn.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Searches the given location for an area with exactly this designation, using the user's
        /// connection. A match is loaded through the ID constructor. Otherwise a new non-default
        /// area is inserted, given the designation and saved, which also clears its isnew flag.
        /// </summary>
        public static LagerBereich LadeOderErstelleLagerbereich(User User, Lager Lager, string Bezeichung)
        {
            LagerBereich Lagerbereichneu = new LagerBereich();
            DbCon Dbconalt = User.Datenbankverbindung;

            Lagerbereichneu.user = Lager.User;
            Lagerbereichneu.isDefault = false;
            Lagerbereichneu.dbConn = Lager.dbConn;
            Lagerbereichneu.LagerTyp = LagerTyp.Normal;
            using (IDataReaderEx r = Dbconalt.getResultReaderEx("SELECT * FROM lagerbereich WHERE aBez='" + DbTools.Escape(Bezeichung) + "' AND LagerOrtID =" + Lager.ID.ToString()))
            {
                if (r.Read())
                {

                    Lagerbereichneu = new LagerBereich(Lager, r.GetInt32("LagerBereichID"));
                }
                else
                {
                    Lagerbereichneu = new LagerBereich(Lager, false);
                    Lagerbereichneu.bezeichnung = Bezeichung;
                    Lagerbereichneu.Save();
                }
            }
            return Lagerbereichneu;
        }
    }
}
