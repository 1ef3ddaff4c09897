/*
 * Models one storage area of a Lager and keeps it in step with its lagerbereich row and the
 * lagerplatz rows under it. An area comes into being in one of three ways: the public constructors
 * insert a new row at once (together with a default Lagerplatz), the ID constructor loads an
 * existing row, or LadeOderErstelleLagerbereich finds an area by name or else inserts one. The
 * inserting and ID-loading paths register the instance with LagerManager and add it to its Lager's
 * LagerBereiche. Its Lagerplätze are loaded lazily through one shared ZephirDataTable. Save and
 * Delete write those places before they change the area row itself.
 */
using System.Collections.Generic;
using DatabaseLibrary;
using System;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using System.Data;
using WindowsControlLibrary;
using ArtikelModul;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;


using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace LagerModul
{
    /// <summary>
    /// Repräsentiert einen Lagerbereich
    /// </summary>
    public class LagerBereich:IDatabaseRow
    {
        User user;
        DB_Connection dbConn;
        /// <summary>
        /// Key of the lagerbereich row. It stays 0 until Insert or Load sets it, and the queries
        /// for the places of this area filter on it.
        /// </summary>
        int lagerBereichID;
        /// <summary>
        /// Set only by Insert and cleared by a successful Save, so Reject deletes only areas that
        /// were inserted and never saved.
        /// </summary>
        bool isnew = false;
        private Lager lager;
        private bool isDefault;
        /// <summary>
        /// Cached by TableLagerplätze, so that the LagerPlatz objects, Save and Delete all work on
        /// the same table instance.
        /// </summary>
        private ZephirDataTable zdtLagerplätze;
        private List<LagerPlatz> lagerPlätze;
        private LagerPlatz defaultLagerPlatz;
        private LagerTyp lagerTyp;

        /// <summary>
        /// ID des Bereichsleiters
        /// </summary>
        public int BereichsleiterID;

        /// <summary>
        /// Registriert diese Instanz
        /// beim LagerManager
        /// </summary>
        /// <param name="ID"></param>
        private void AddToManager(int ID)
        {
            // The ID is stored before registering, so LagerManager already sees the final key.
            lagerBereichID = ID;
            LagerManager.AddLagerBereich(this);
        }

        private string nummer;
        /// <summary>
        /// Nummer des Lagerbereichs
        /// </summary>
        public string Nummer
        {
            get { return nummer; }
            set { nummer = value; }
        }

        private string bezeichnung = "Neuer Lagerbereich";
        /// <summary>
        /// Name des Lagerbereichs
        /// </summary>
        public string Bezeichnung
        {
            get
            {
                // The default area of a Lager has no name of its own: it always reads as "", and
                // FullName shows only the Lager's name for it.
                if (IsDefault) return "";
                else return bezeichnung;
            }
            set
            {
                // While IsDefault is true, any assigned name is dropped and "" is stored instead.
                // Callers that load rows must set the name before isDefault is read, or a stored
                // name would be lost.
                bezeichnung = (IsDefault) ? "" : value;
            }
        }

        /// <summary>
        /// Kompletter Bereichsname mit Lagerort
        /// getrennt durch den Separator des Lagers
        /// </summary>
        public string FullName
        {
            get
            {
                // Example: Lager "Halle" with separator "/" and area "Regal 3" gives "Halle/Regal
                // 3". The default area gives just "Halle".
                string name = this.Lager.Bezeichnung;
                if (!IsDefault)
                    name += Lager.Separator + bezeichnung;
                return name;
            }
        }

        /// <summary>
        /// Typ des Lagerbereichs (z.B. Lieferantenbeistelllager)
        /// </summary>
        public LagerTyp LagerTyp
        {
            get { return lagerTyp; }
            set { lagerTyp = value; }
        }

        /// <summary>
        /// Bemerkung/Beschreibung des Lagerbereichs
        /// </summary>
        public string Bemerkung;

        /// <summary>
        /// Länge des Lagerbereichs
        /// </summary>
        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Länge;

        /// <summary>
        /// Breite des Lagerbereichs
        /// </summary>
        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Breite;

        /// <summary>
        /// Höhe des Lagerbereichs
        /// </summary>
        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Höhe;

        /// <summary>
        /// Maximale Tragkraft des Lagerbereichs
        /// </summary>
        public decimal Tragkraft;

        /// <summary>
        /// Lagerbewegungen aus/in diesen Bereich sind gesperrt?
        /// </summary>
        public bool BereichSperre;

        /// <summary>
        /// Gibt einen Lagerbereich anhand der Lagernummer zurück
        /// </summary>
        /// <param name="user"></param>
        /// <param name="lagernummer"></param>
        /// <param name="bereichsnummer">"" oder null für den Standard-Bereich des Lagers</param>
        /// <returns></returns>
        public static LagerBereich GetLagerBereich(User user, string lagernummer, string bereichsnummer)
        {
            try
            {
                int bereichID;
                // An empty or null area number picks the row flagged bDefault=1 within that Lager.
                // Any other value matches aNummer within the same Lager.
                if (string.IsNullOrEmpty(bereichsnummer))
                {
                    bereichID = int.Parse(user.Datenbankverbindung.gettext("SELECT lb.LagerBereichID FROM lagerort lo,lagerbereich lb WHERE lo.aNummer='" + DbTools.Escape(lagernummer) + "' AND lo.LagerOrtID=lb.LagerOrtID AND lb.bDefault=1"));
                }
                else {
                    // Both inputs are escaped before they are concatenated into the SQL text.
                    bereichID = int.Parse(user.Datenbankverbindung.gettext("SELECT lb.LagerBereichID FROM lagerort lo,lagerbereich lb WHERE lo.aNummer='" + DbTools.Escape(lagernummer) + "' AND lo.LagerOrtID=lb.LagerOrtID AND lb.aNummer='"+DbTools.Escape(bereichsnummer)+"'"));
                }
                // int.Parse fails when the query returns no usable ID. That failure, like any
                // error from the manager lookup, ends in the catch below.
                return LagerManager.GetLagerBereich(bereichID);
            }
            catch (Exception)
            {
                // All failures are reported with the same translated "Lager not found" message,
                // and the original exception is not kept.
                throw new System.ApplicationException(Sprachtools.Translate("Das Lager konnte nicht gefunden werden"));
            }
        }

        #region Constructors

        /// <summary>
        /// Erzeugt einen neuen Lagerbereich
        /// </summary>
        /// <remarks>
        /// Der Lagerbereich wird sofort mit einem Standard-Lagerplatz
        /// in der Datenbank angelegt
        /// </remarks>
        /// <param name="lager">Lager an das der neue Bereich gebunden wird</param>
        /// <param name="isDefault">Für das Lager der Standard-Lagerbereich?</param>
        internal LagerBereich(Lager lager, bool isDefault)
        {
            // Everything Insert needs (user, lager, connection, default flag) must be set before
            // Insert is called, which is why the call comes last.
            this.user = lager.User;
            this.lager = lager;
            this.isDefault = isDefault;
            dbConn = lager.dbConn;
            this.LagerTyp = LagerTyp.Normal;

            Insert();
        }

        /// <summary>
        /// Legt den Lagerbereich in der Datenbank an
        /// und vergibt die nächste freie Nummer
        /// </summary>
        private void Insert()
        {
            // The area joins the Lager's list before the transaction starts, so the catch block
            // must remove it again if the insert fails.
            isnew = true;
            lager.LagerBereiche.Add(this);
            try
            {
                dbConn.BeginTransaction();
                // The default area always gets number "0". Other areas get the highest numeric
                // aNummer in this Lager plus one: with "0", "1" and "4" the next is "5", and with
                // no rows IFNULL makes it 1.
                if (isDefault)
                    nummer = "0";
                else
                    nummer = dbConn.gettext("SELECT IFNULL(MAX(CAST(aNummer AS SIGNED)),0)+1 FROM lagerbereich WHERE LagerOrtID=" + lager.LagerID);
                lagerBereichID = dbConn.InsertValues_ID("lagerbereich",
                                    new Parameter("LagerOrtID", lager.LagerID),
                                    new Parameter("bDefault", isDefault),
                                    new Parameter("aNummer", nummer));
                // The default Lagerplatz is created before Commit, so an exception from it rolls
                // back the area row as well.
                defaultLagerPlatz = new LagerPlatz(this, true);
                dbConn.Commit();
                // The area is registered with LagerManager only after a successful commit, so a
                // failed insert is never registered.
                AddToManager(lagerBereichID);
            }
            catch (Exception)
            {
                // After the rollback the in-memory list is restored and the original exception is
                // rethrown unchanged.
                dbConn.Rollback();
                lager.LagerBereiche.Remove(this);
                throw;
            }
        }

        /// <summary>
        /// Erzeugt einen neuen, nicht standardmäßigen Lagerbereich
        /// </summary>
        /// <param name="lager">Das Lager, in dem dieser Lagerbereich enthalten ist</param>
        internal LagerBereich(Lager lager)
            : this(lager, false)
        {
        }

        /// <summary>
        /// Erzeugt eine leere, nicht geladene Instanz
        /// </summary>
        private LagerBereich()
        {
        }

        public static LagerBereich LadeOderErstelleLagerbereich(User user,Lager lager, string bezeichung)
        {
            // Starts from the empty constructor and fills in the fields by hand, because the other
            // constructors would insert a row or require an ID.
            LagerBereich lb = new LagerBereich();
            DB_Connection dbCon = user.Datenbankverbindung;
            lb.user = lager.User;
            lb.isDefault = false;
            lb.dbConn = lager.dbConn;
            lb.LagerTyp = LagerTyp.Normal;

            // The name is matched exactly within the given Lager. The first matching row wins.
            using(IDataReaderEx rd = dbCon.getResultReaderEx("SELECT * FROM lagerbereich WHERE aBez='"+DbTools.Escape(bezeichung)+"' AND LagerOrtID =" + lager.ID))
            {
                if (rd.Read())
                {
                    lb.lagerBereichID = rd.GetInt32("LagerBereichID");
                    // This runs while isDefault is still false, so the Bezeichnung setter keeps
                    // the name. isDefault is only overwritten from the row further down.
                    lb.Bezeichnung = bezeichung;
                    lb.Bemerkung = rd.GetString("aBemerkung");
                    lb.nummer = rd.GetString("aNummer");
                    lb.BereichsleiterID = rd.GetNullsafeInt("BereichsleiterID");
                    lb.Länge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(rd.GetInt32("fplaenge"), WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(rd.GetNullsafeInt("laengeWE")));
                    lb.Breite = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(rd.GetInt32("fpbreite"), WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(rd.GetNullsafeInt("breiteWE")));
                    lb.Höhe = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(rd.GetInt32("fphoehe"), WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(rd.GetNullsafeInt("hoeheWE")));
                    lb.Tragkraft = rd.GetInt32("tragkraft");
                    lb.isDefault = rd.GetBoolean("bDefault");
                    lb.lagerTyp = LagerTyp.GetByID(rd.GetInt32("eTyp"));
                    lb.BereichSperre = rd.GetBoolean("bBereichSperre");
                    lb.lager = lager;
                }
                else
                {
                    // When no row has this name, the public constructor inserts a new non-default
                    // area at once, with its own default place and the next free number.
                    lb = new LagerBereich(lager);
                }
            }

            return lb;
        }

        /// <summary>
        /// Erzeugt eine Instanz aufgrund der Lagerbereich-ID
        /// </summary>
        /// <param name="lager"></param>
        /// <param name="lagerBereichID"></param>
        internal LagerBereich(Lager lager, int lagerBereichID)
        {
            // The connection and lager must be set before Load, which uses dbConn for the query
            // and adds the instance to lager.LagerBereiche.
            this.dbConn = lager.dbConn;
            this.lager = lager;
            this.lagerBereichID = lagerBereichID;
            Load();
            // Registers with LagerManager only after Load has succeeded, because a failed Load
            // throws first.
            AddToManager(lagerBereichID);
        }

        #endregion

        #region Load
        /// <summary>
        /// Läd die Daten für diese Lagerbereich-Instanz
        /// aus der Datenbank.
        /// </summary>
        private void Load()
        {
            try
            {
                int lagerID;
                using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM lagerbereich WHERE LagerBereichID=" + lagerBereichID))
                {
                    if (!reader.Read())
                    {
                        // This exception is caught below too, so callers only ever see the general
                        // loading error.
                        throw new System.ApplicationException(Sprachtools.Translate("Der angegebene Lagerbereich wurde nicht gefunden"));
                    }
                    bezeichnung = reader.GetString("aBez");
                    this.Bemerkung = reader.GetString("aBemerkung");
                    nummer = reader.GetString("aNummer");
                    lagerID = reader.GetInt32("LagerOrtID");
                    this.BereichsleiterID = reader.GetNullsafeInt("BereichsleiterID");
                    this.Höhe = new WertEinheit(reader.GetInt32("fphoehe"), EinheitenTabelle.GetEinheitByID(reader.GetNullsafeInt("hoeheWE")));
                    this.Länge = new WertEinheit(reader.GetInt32("fplaenge"), EinheitenTabelle.GetEinheitByID(reader.GetNullsafeInt("laengeWE")));
                    this.Breite = new WertEinheit(reader.GetInt32("fpbreite"), EinheitenTabelle.GetEinheitByID(reader.GetNullsafeInt("breiteWE")));
                    this.Tragkraft = reader.GetInt32("tragkraft");
                    this.isDefault = reader.GetBoolean("bDefault");
                    this.lagerTyp = LagerTyp.GetByID(reader.GetInt32("eTyp"));
                    this.BereichSperre = reader.GetBoolean("bBereichSperre");
                }
                // When no Lager was supplied, one is built from the row's LagerOrtID and given
                // this area.
                if (this.Lager == null)
                    lager = new Lager(lagerID, this);
                lager.LagerBereiche.Add(this);
                // The call only forces the lazy Lagerplätze getter to run, so the places and
                // defaultLagerPlatz are loaded together with the area.
                Lagerplätze.GetHashCode();
            }
            catch (Exception)
            {
                throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Laden des Lagerbereichs"));
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// Speichert diese Instanz in der Datenbank
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                // Reading Lagerplätze here also creates zdtLagerplätze through TableLagerplätze,
                // which the Update below depends on.
                foreach (LagerPlatz lp in Lagerplätze)
                {
                    lp.Save();
                }
                try
                {
                    // The place rows are written before the area row. A duplicate-key error is
                    // rethrown with a message saying the place number is taken, and the original
                    // error is attached.
                    zdtLagerplätze.Update();
                }
                catch (ZephirDuplicateEntryException ex)
                {
                    throw new ZephirDuplicateEntryException("Die Lagerplatznummer ist schon vergeben" + "\r(" + ex.Message + ")", ex);
                }

                // The stored name is written from the field rather than the property, so a default
                // area keeps whatever its row holds. Each WertEinheit is split into a value column
                // and a unit column.
                dbConn.UpdateValues("lagerBereich",
                                    "LagerbereichID=" + lagerBereichID,
                                    new Parameter("aNummer", Nummer),
                                    new Parameter("aBez", bezeichnung),
                                    new Parameter("aBemerkung", this.Bemerkung),
                                    new Parameter("BereichsleiterID", DB_Connection.NullsafeInt(this.BereichsleiterID)),
                                    new WindowsControlLibrary.WertParameter("fpLaenge", this.Länge),
                                    new WindowsControlLibrary.WertParameter("fpBreite", this.Breite),
                                    new WindowsControlLibrary.WertParameter("fpHoehe", this.Höhe),
                                    new WindowsControlLibrary.EinheitParameter("LaengeWE", this.Länge),
                                    new WindowsControlLibrary.EinheitParameter("BreiteWE", this.Breite),
                                    new WindowsControlLibrary.EinheitParameter("HoeheWE", this.Höhe),
                                    new Parameter("tragkraft", this.Tragkraft),
                                    new Parameter("eTyp", this.lagerTyp),
                                    new Parameter("bBereichsperre", this.BereichSperre)
                                    );

                                    

                dbConn.Commit();
                // isnew is cleared only after the commit. After that Reject no longer deletes the
                // area.
                isnew = false;
            }
            catch (Exception)
            {
                dbConn.Rollback();
                // Any failure, including a save error from a place, undoes the whole save and is
                // rethrown.
                throw;
            }
        }

        /// <summary>
        /// Gibt zurück, ob der Lagerbereich ein Hilfslager ist,
        /// also nicht vom Typ Normal
        /// </summary>
        /// <param name="lagerbereich"></param>
        /// <returns></returns>
        public static bool IstHilfslager(LagerBereich lagerbereich)
        {
            // A null area counts as not auxiliary. Every type other than Normal counts as
            // auxiliary.
            return lagerbereich != null && lagerbereich.LagerTyp != LagerTyp.Normal;
        }

        /// <summary>
        /// Gibt zurück, ob der Lagerbereich ein Kunden- oder
        /// Lieferantenbeistelllager ist
        /// </summary>
        /// <param name="lagerbereich"></param>
        /// <returns></returns>
        public static bool IstVerwendbaresHilfslager(LagerBereich lagerbereich)
        {
            // Narrower than IstHilfslager: true only for customer-supplied and supplier-supplied
            // stock areas, and false for null.
            return lagerbereich != null && (lagerbereich.LagerTyp == LagerTyp.Kundenbeistelllager || lagerbereich.LagerTyp == LagerTyp.Lieferantenbeistelllager);
        }

        #endregion
        #region Delete
        /// <summary>
        /// Löscht den Lagerbereich in der Datenbank
        /// </summary>
        /// <exception cref="System.ApplicationException">Der Lagerbereich wird bereits von einem anderen Record verwendet</exception>
        public void Delete()
        {
            try
            {
                // Auxiliary areas are refused before anything is removed, so they stay untouched.
                if(IstHilfslager(this))
                    throw new ZephirIllegalOperationException(Sprachtools.Translate("Die Hilfslagerbereiche/-orte dürfen nicht gelöscht werden."));
                // The loop always deletes the first entry and ends only once each
                // LagerPlatz.Delete has made the list shorter.
                while (Lagerplätze.Count > 0)
                {
                    ((LagerPlatz)Lagerplätze[0]).Delete();
                }

                lager.LagerBereiche.Remove(this);
                // The place deletions are pushed to the database before the area row itself is
                // removed.
                TableLagerplätze.Update();
                dbConn.nonquery("DELETE FROM lagerbereich WHERE LagerBereichID=" + lagerBereichID);
            }
            catch (ZephirConstraintException ex)
            {
                // Only constraint violations are translated into the "already in use" message.
                // Every other exception reaches the caller unchanged.
                throw new System.ApplicationException(Sprachtools.Translate("Der Lagerbereich kann nicht gelöscht werden, da er bereits verwendet wird! {0}", ex.Message));
            }
        }

        /// <summary>
        /// Verwirft einen neuen, noch nicht gespeicherten Lagerbereich
        /// </summary>
        public void Reject()
        {
            // An area that has been saved, or loaded from the database, is left alone.
            if (isnew) Delete();
        }

        /// <summary>
        /// Gibt an, ob der Lagerbereich neu angelegt und noch nicht gespeichert wurde
        /// </summary>
        [DatabaseLibrary.Misc.ZephirNonSerialisable]
        public bool IsNew
        { get { return isnew; } }
        #endregion
        #region ToString
        /// <summary>
        /// Gibt den FullName zurück
        /// </summary>
        public override string ToString()
        {
            return FullName;
        }
        #endregion
        #region Properties

        /// <summary>
        /// Set by Insert, and again whenever a place marked as default is built through Lagerplätze
        /// or LagerplätzeFürArtikel.
        /// </summary>
        public LagerPlatz DefaultLagerPlatz { get { return defaultLagerPlatz; } }
        public int ID { get { return lagerBereichID; } }
        public Lager Lager { get { return lager; } }

        public bool IsDefault { get { return isDefault; } }

        /// <summary>
        /// Stellt eine Eigenschaft dar, die anzeigt, ob der Typ virtuell ist.
        /// </summary>
        public bool IstVirtuell
        {
            // True only for supplier-supplied stock areas. Customer-supplied areas count as
            // auxiliary but not as virtual.
            get { return LagerTyp == LagerTyp.Lieferantenbeistelllager; }
        }
        internal ZephirDataTable TableLagerplätze
        {
            get
            {
                if (zdtLagerplätze == null)
                {
                    // The query selects only the lagerplatz rows of this area, with LagerplatzID
                    // as the key. It uses the ID as it is at the first access.
                    zdtLagerplätze = new ZephirDataTable(dbConn, "lagerplatz", "SELECT * FROM lagerplatz WHERE LagerBereichID=" + lagerBereichID, null, new string[] { "LagerplatzID" });
                }
                return zdtLagerplätze;
            }
        }

        /// <summary>
        /// Alle Lagerplätze dieses Bereichs
        /// </summary>
        public System.Collections.IList Lagerplätze
        {
            get
            {
                if (lagerPlätze == null)
                {
                    // The list field is set before the loop, so any access to Lagerplätze during
                    // the loop returns this same list instead of starting another load.
                    lagerPlätze = new List<LagerPlatz>();
                    foreach (ZephirDataRow dr in TableLagerplätze)
                    {
                        var lp = new LagerPlatz(this, dr);
                        // If several rows are flagged as default, the last one read becomes
                        // defaultLagerPlatz.
                        if (lp.IsDefault)
                            defaultLagerPlatz = lp;
                    }
                }
                return lagerPlätze;
            }
        } 

        /// <summary>
        /// Lagerplätze die mit einem Artikel beschickt werden können
        /// </summary>
        /// <param name="Artikel"></param>
        /// <returns></returns>
        public List<LagerPlatz> LagerplätzeFürArtikel(Artikel Artikel)
        {
            List<LagerPlatz> result = new List<LagerPlatz>();
            foreach (ZephirDataRow dr in TableLagerplätze)
            {
                // A place with no VariantenID takes any article. Otherwise the IDs must match: for
                // variant 12, rows with 12 or NULL qualify, rows with 7 do not.
                if (dr.IsDBNull("VariantenID") || dr.GetInt32("VariantenID") == Artikel.VariantenID)
                {
                    // Each call builds fresh LagerPlatz objects from the shared table rather than
                    // reusing the cached Lagerplätze list.
                    LagerPlatz lp = new LagerPlatz(this, dr);
                    result.Add(lp);
                    if (lp.IsDefault) defaultLagerPlatz = lp;
                }
            }
            return result;
        }
        #endregion
    }
}
