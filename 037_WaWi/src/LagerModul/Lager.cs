/*
 * Models one storage location, a row of table lagerort, with its storage areas, address and
 * contact fields, all read through the connection of the user current at construction. Editing
 * follows a fixed order: QueryEditmode takes the row lock and reloads the stored values, then Save
 * writes areas, address and the row in one transaction. Save throws if the lock is not held. The
 * copy constructor inserts a new row at once, and Reject removes that row again while it is still
 * new. Delete cascades through the areas, and DeleteConstraints lists the references that would
 * block it. Static helpers resolve fixed area and place IDs and build the display path "location •
 * area • place" in C# or SQL.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Base;
using DatabaseLibrary.Misc;
using WindowsControlLibrary.Globalization;

namespace LagerModul
{
    public class Lager:ILockableDatensatz
    {
        /// <summary>
        /// Taken from User.Current in the ID constructors, or from the source object in the copy
        /// constructor.
        /// </summary>
        private User user;
        /// <summary>
        /// Used by every instance query except Lagerwert and LetzteLagerBewegung, which go through
        /// User.Current's connection instead.
        /// </summary>
        [ZephirNonSerialisable]
        public readonly DB_Connection dbConn;

        /// <summary>
        /// Set by SetModified and by the copy constructor. Cleared by a successful Save, by Delete
        /// and by Reject.
        /// </summary>
        private bool modified;
        
        /// <summary>
        /// Set to true only by the copy constructor, whose row is already inserted. Reject deletes
        /// that row while this is still true, and Save clears it.
        /// </summary>
        private bool isnew;

        public List<LagerBereich> LagerBereiche;
        /// <summary>
        /// Assigned only in the copy constructor, so Save writes the number back through it only
        /// for copies.
        /// </summary>
        private LaufnummerAlpha lfdnr;
        private string lagernummer;
        private int lagerID;
        /// <summary>
        /// Read from the row by Load. A copy is inserted with 1, so IstHilfslagerOrt is false for
        /// copies.
        /// </summary>
        private int eTyp=0;
        /// <summary>
        /// Fixed database IDs used by the static lookups below. GetInventurlager resolves a place
        /// with InventurLagerPlatzID, while the other lookups resolve areas.
        /// </summary>
        public static readonly int WareneingangsLagerBereichID=2;
        public static readonly int InventurLagerBereichID = 3;
        public static readonly int InventurLagerPlatzID = 3;
        public static readonly int WarenausgangsLagerBereichID = 4;
        public static readonly int ReparaturLagerBereichID = 100;
        public static readonly int KonsignationsLagerID = 200;

        /// <summary>
        /// Returns null for a null place instead of throwing, so callers can pass an optional
        /// place.
        /// </summary>
        public static LagerBereich GetSafeLagerBereich(LagerPlatz platz)
        {
            if (platz != null)
            {
                return platz.LagerBereich;
            }
                return null;
        }

        public static LagerBereich GetWareneingangsLager()
        {
            return LagerManager.GetLagerBereich(WareneingangsLagerBereichID);
        }

        public static LagerPlatz GetInventurlager()
        {
            return LagerManager.GetLagerPlatz(InventurLagerPlatzID);
        }


        public static LagerBereich GetWarenausgangsLager()
        {
            return LagerManager.GetLagerBereich(WarenausgangsLagerBereichID);
        }

        public static LagerBereich GetReparaturLager()
        {
            return LagerManager.GetLagerBereich(ReparaturLagerBereichID);
        }

        public static LagerBereich GetKonsignationsLager()
        {
            return LagerManager.GetLagerBereich(KonsignationsLagerID);
        }

        /// <summary>
        /// Resolves by LagerTyp rather than by a fixed ID, like GetLieferantenbeistellLager below.
        /// </summary>
        public static LagerBereich GetKundenbeistellLager()
        {
            return LagerManager.GetLagerBereich(LagerTyp.Kundenbeistelllager);
        }

        public static LagerBereich GetLieferantenbeistellLager()
        {
            return LagerManager.GetLagerBereich(LagerTyp.Lieferantenbeistelllager);
        }

        /// <summary>
        /// Each read runs the summing query again, rounds to 2 decimals and yields 0 on any error.
        /// Save reads it too, so every save issues this query.
        /// </summary>
        public decimal Lagerwert
        {
            get
            {
                return FMath.Round(GetAktLagerwert(lagerID),2);
            }
        }

        /// <summary>
        /// Each read queries the database; the result is null when the query returns no value.
        /// </summary>
        public ZephirDate LetzteLagerBewegung
        {
            get
            {
                return GetLetzteLagerbewegung();
            }
        }

        /// <summary>
        /// The lock is keyed on lagerID, so it must be built only after the ID is known. The copy
        /// constructor therefore creates it last, after its insert.
        /// </summary>
        private DataRowLocker CreateRowVersionInfo()
        {
            return new DataRowLocker(user, "lagerort", "lagerortID", lagerID);
        }

        #region Konstruktoren

        /// <summary>
        /// The given area is reused by Load when its ID matches one of this location's areas,
        /// instead of building a second object for it.
        /// </summary>
        public Lager(int lagerID, LagerBereich lb)
        {
            user = (User)User.Current;
            dbConn = user.Datenbankverbindung;
            this.lagerID = lagerID;
            Load(lb);
        }

        public Lager(int lagerID)
        {
            user = (User)User.Current;
            dbConn = user.Datenbankverbindung;
            this.lagerID = lagerID;
            Load(null);
        }

        /// <summary>
        /// Loads location 1, copies it through the copy constructor (which inserts a new row), then
        /// sets the name in memory from the new number, for example "Lager #17". That name reaches
        /// the database only on Save.
        /// </summary>
        public Lager()
            : this(new Lager(1))
        {
            Bezeichnung = "Lager #" + Nummer;
       }

        /// <summary>
        /// Daten eines Anderen Lager kopieren
        /// </summary>
        /// <param name="lager">Lagerekord</param>
        public Lager(Lager lager)
        {
            // The insert runs in its own committed transaction, so the new row exists even if the
            // caller never calls Save.
            LagerBereiche = new System.Collections.Generic.List<LagerBereich>();
            dbConn = lager.dbConn;
            user = lager.user;
            try
            {
                dbConn.BeginTransaction();
                anschrift = new Anschrift(lager.Anschrift);
                // Draws a new location number. It is persisted to the number counter only by Save
                // through lfdnr.
                lfdnr = new LaufnummerAlpha(NummerTyp.Lagernummer, "lagerort", "anummer");
                lfdnr.SetAllowAlpha("aLagerortNr", false);
                lagernummer = lfdnr.Nummer;
                AngelegtAm = new ZephirDate(dbConn.GetDate());
                Bezeichnung = "Kopie von " + lager.Bezeichnung;
                // The row is inserted with the server date and the name "Kopie von …". The
                // in-memory name and AngelegtAm are overwritten below, so the database and the
                // object differ until Save.
                lagerID = dbConn.InsertValues_ID("lagerort", 
                    new Parameter("eTyp",1),
                    new Parameter("AnschriftID",anschrift.AnschriftID),
                    new Parameter("aNummer",lagernummer),
                    new Parameter("aBez",Bezeichnung),
                    new Parameter("AngelegtAm",AngelegtAm.Date));
                dbConn.Commit();
                isnew = true;
                modified = true;
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
            // These copies exist only in memory after the commit and are written to the new row by
            // Save.
            BearbeiterID = lager.BearbeiterID;
            Bezeichnung = lager.Bezeichnung;
            Durchlaufzeit = lager.Durchlaufzeit;
            Email = lager.Email;
            Fax = lager.Fax;
            Lagersperre = lager.Lagersperre;
            Mobil = lager.Mobil;
            MobilVorw = lager.MobilVorw;
            Tel = lager.Tel;
            Vorw = lager.Vorw;
            Notizen = lager.Notizen;
            // The constructor argument true is passed to LagerBereich together with this location;
            // the result is held as the default area.
            defaultBereich = new LagerBereich(this, true);
            AngelegtAm = new ZephirDate(DateTime.Now);
            rowLocker = CreateRowVersionInfo();
        }
        #endregion

        public int ID
        {
            get
            {
                return lagerID;
            }
        }

        /// <summary>
        /// Only after the lock is obtained does it reload from the database, so editing starts from
        /// the stored values and unsaved in-memory changes are discarded. It returns false when the
        /// locker refuses without an exception, and throws with the name of the user who holds the
        /// lock.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                if (rowLocker.QueryEditmode())
                {
                    Load(null);
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException e)
            {
                throw new ApplicationException(Sprachtools.Translate("Das Lager kann nicht bearbeitet werden da es bereits von {0} bearbeitet wird",e.User.VollName));
            }
        }

        public void LeaveEditmode()
        {
            rowLocker.LeaveEditmode();
        }

        [ZephirNonSerialisable]
        public bool Editiermodus
        {
            get
            {
                return rowLocker.Editiermodus;
            }
         }

        /// <summary>
        /// Any failure, including a missing row, ends in the generic load error, because the inner
        /// "not found" exception is caught and replaced. The locker is created only once and kept
        /// across reloads, so its lock state survives QueryEditmode's reload.
        /// </summary>
        private void Load(LagerBereich lb)
        {
            try
            {
                int anschriftID = 0;
                using (IDataReaderEx rdr = dbConn.getResultReaderEx("SELECT * FROM lagerort WHERE LagerOrtID=" + lagerID))
                {
                    if (!rdr.Read())
                    {
                        throw new ApplicationException(Sprachtools.Translate("Das Lager #{0}\" wurde nicht gefunden", lagerID));
                    }

                    eTyp = rdr.GetInt32("eTyp");
                    lagernummer = rdr.GetString("aNummer");
                    BearbeiterID = rdr.GetNullsafeInt("PersIDSachbearbeiter");
                    Bezeichnung = rdr.GetString("aBez");
                    Durchlaufzeit = rdr.GetInt32("Durchlaufzeit");
                    Email = rdr.GetString("aEmail");
                    MobilVorw = rdr.GetString("aMobilVorw");
                    Mobil = rdr.GetString("aMobil");
                    Vorw = rdr.GetString("aVorw");
                    Tel = rdr.GetString("aTel");
                    Fax = rdr.GetString("aFax");
                    Notizen = rdr.GetString("aNotizen");
                    anschriftID = rdr.GetInt32("AnschriftID");
                    Lagersperre = rdr.GetBoolean("bLagersperre");
                    AngelegtAm = rdr.GetZephirDate("AngelegtAm");
                }

                if (rowLocker == null)
                {
                    rowLocker = CreateRowVersionInfo();
                }
                anschrift = new Anschrift(anschriftID);
                // The list is replaced by a fresh one on every load; the area objects are created
                // per ID below.
                LagerBereiche = new List<LagerBereich>();
                System.Collections.IList l = dbConn.getSingleColumn("SELECT LagerBereichID FROM lagerbereich WHERE LagerOrtID=" + lagerID);
                foreach (object o in l)
                {

                    // The IDs come back as objects, so each is converted through its string form.
                    int id = Int32.Parse((o.ToString()));
                    LagerBereich lbr = lb != null && lb.ID == id ? lb : new LagerBereich(this,id);

                    // When several areas are flagged as default, the last one read wins. When none
                    // is flagged, defaultBereich keeps its earlier value.
                    if (lbr.IsDefault)
                    {
                        defaultBereich = lbr;
                    }
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Lagers #{0}\" aufgetreten", lagerID));
            }
        }

        /// <summary>
        /// Sums quantity times price per sales unit over all individual stock objects on the
        /// location's places. For example, fpInventurwert 12, fpMenge 5 and fpVkMenge 10 give
        /// 12*5/10 = 6. A null result, a parse failure (decimal.Parse uses the current culture) or
        /// any query error returns 0.
        /// </summary>
        private decimal GetAktLagerwert(int lagerID)
        {
            try
            {
                string query = " SELECT SUM(v.fpInventurwert*leo.fpMenge/ba.fpVkMenge) as Lagerwert "
                    + " FROM Lagerort l "
                    + " JOIN lagerplatz lp ON lp.LagerOrtID=l.LagerOrtID "
                    + " JOIN lagereinzelobjekte leo ON leo.LagerplatzID=lp.LagerplatzID "
                    + " JOIN varianten v ON v.VariantenID=leo.VariantenID "
                    + " JOIN basisartikel ba ON ba.basisartikelID=v.basisartikelID "
                    + "WHERE l.LagerortID=" + lagerID;

                string result = User.Current.Datenbankverbindung.gettext(query);

                return result == null ? 0 : decimal.Parse(result);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// The WHERE on lao drops the unmatched rows of the left joins, so only movements on this
        /// location's places count. DateTime.Parse uses the current culture, and any exception is
        /// rethrown unchanged.
        /// </summary>
        private ZephirDate GetLetzteLagerbewegung()
        {
            try
            {

                string query = "SELECT MAX(bew.dateBewegDatum) "
                    + "FROM lagerbewegung bew "
                    + "LEFT JOIN lagerplatz lp ON lp.LagerplatzID=bew.LagerplatzID "
                    + "LEFT JOIN lagerort lao ON lao.LagerortID=lp.LagerortID "
                    + "WHERE lao.LagerortID=" + lagerID;

                string result = User.Current.Datenbankverbindung.gettext(query);

                return result == null ? null : new ZephirDate(DateTime.Parse(result));
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Getter/Setter
        /// <summary>
        /// Changing the user does not change dbConn, which is readonly, or the user the existing
        /// locker was created with.
        /// </summary>
        [ZephirNonSerialisable]
        public User User
        {
            get
            {
                return user;
            }
            set
            {
                user = value;
            }
        }

        /// <summary>
        /// Replaced with a freshly loaded address on each Load.
        /// </summary>
        private Anschrift anschrift;
        public Anschrift Anschrift
        {
            get
            {
                return anschrift;
            }
        }

        [ZephirNonSerialisable]
        public bool IsNew
        {
            get
            {
                return isnew;
            }
        }
   
        
        /// <summary>
        /// The setter changes only memory; the value reaches aNummer on Save.
        /// </summary>
        public string Nummer
        {
            get
            {
                return lagernummer;
            }
            set
            {
                lagernummer = value;
            }
        }

        public int LagerID
        {
            get { return lagerID; }
        }

        #endregion

        /// <summary>
        /// The public fields are filled by Load and written back by Save; changing them does not
        /// set Modified.
        /// </summary>
        public string Bezeichnung;

        public int Durchlaufzeit;
        public string Email;
        public string Fax;
        public string MobilVorw;
        public string Mobil;
        public string Vorw;
        public string Tel;
        public string Notizen;
        public bool Lagersperre;
        private LagerBereich defaultBereich;
        public LagerBereich DefaultBereich
        {
            get
            {
                return defaultBereich;
            }
        }

        [ZephirNonSerialisable]
        public ZephirDate AngelegtAm;

        /// <summary>
        /// Read with GetNullsafeInt and written with NullsafeInt, so an empty value on the row
        /// round-trips through those helpers.
        /// </summary>
        public int BearbeiterID;

        private DataRowLocker rowLocker;

        public void SetModified()
        {
            modified = true;
        }

        [ZephirNonSerialisable]
        public bool Modified
        {
            get
            {
                return modified;
            }
        }

        /// <summary>
        /// Requires the lock taken by QueryEditmode. The areas, the address, the row and the number
        /// are written in one transaction, and on any failure everything is rolled back and the
        /// exception is rethrown. The flags are cleared only on success, and the lock is still held
        /// afterwards.
        /// </summary>
        public void Save()
        {
            if (!rowLocker.Editiermodus)
            {
                throw new ApplicationException(Sprachtools.Translate("Das Lager kann nicht gespeichert werden da es nicht im Bearbeitungsmodus ist."));
            }

            try
            {
                dbConn.BeginTransaction();
                foreach (LagerBereich lbr in this.LagerBereiche)
                {
                    lbr.Save();
                }
                Anschrift.Save();


                // Runs inside the same transaction, so its effect is rolled back together with the
                // update when a later step fails.
                rowLocker.Modify();
                dbConn.UpdateValues("lagerort", "LagerOrtID=" + lagerID,
                    new Parameter("eTyp",eTyp),
                    new Parameter("aNummer", lagernummer),
            new Parameter("PersIDSachbearbeiter",DatabaseLibrary.DB_Connection.NullsafeInt(this.BearbeiterID)),
                    new Parameter("abez", Bezeichnung),
                    new Parameter("Durchlaufzeit", Durchlaufzeit),
                    new Parameter("aEmail", Email),
                    new Parameter("aFax", Fax),
                    new Parameter("Lagerwert", Lagerwert), 
                    new Parameter("aMobilvorw", MobilVorw),
                    new Parameter("aMobil",Mobil),
                    new Parameter("aVorw", Vorw),
                    new Parameter("aTel", Tel),
                     new Parameter("AnschriftID", Anschrift.AnschriftID),
                    new Parameter("bLagersperre", Lagersperre),
                    new Parameter("AngelegtAm", AngelegtAm),
                    new Parameter("aNotizen",Notizen));
                    
                // Only copies carry a lfdnr, so only their number is reserved in the counter here,
                // in the same transaction as the row.
                if (lfdnr != null)
                {
                    lfdnr.Save(lagernummer);
                }
                dbConn.Commit();
                isnew = false;
                modified = false;
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Location 1 is refused before any database work. QueryEditmode throws if another user
        /// holds the lock, which stops the delete, and it reloads the areas that are deleted below.
        /// </summary>
        public void Delete()
        {
            // Lagerort 1="Standard" darf nicht gelöscht werden
            if (LagerID==1)
            {
                throw new ApplicationException(Sprachtools.Translate("Das Standardlager darf nicht gelöscht werden."));
            }
            this.QueryEditmode();
            try
            {
                dbConn.BeginTransaction();
                // The loop ends only if each LagerBereich.Delete removes its entry from
                // LagerBereiche.
                while (LagerBereiche.Count != 0)
                {
                    LagerBereich lbr = LagerBereiche[0];
                    lbr.Delete();
                }
                // The location row goes before the address, because the row refers to the address
                // through AnschriftID.
                dbConn.nonquery("delete from lagerort where LagerOrtID=" + lagerID);
                Anschrift.Delete();
                modified = false;
                dbConn.Commit();
            }
            catch (ZephirConstraintException)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Das Lager konnte nicht gelöscht werden da es noch verwendet wird."));
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Collects one line, ending in "\r\n", per blocking reference, and returns an empty string
        /// when none is found. The four queries cover: the location holding some facility's default
        /// place, variants with stock, planning or order objects here, purchase documents whose
        /// positions, objects or default place lie here, and production order positions that take
        /// from or store to places here.
        /// </summary>
        public string DeleteConstraints()
        {
            string txt = "";
            // The location filter sits in the join condition, so any row means a default place
            // lies in this location.
            using (IDataReaderEx rrr = dbConn.getResultReaderEx("SELECT e.standardlagerid from lagereinrichtung e " +
                " JOIN lagerplatz lp ON lp.lagerplatzid=e.standardlagerid" +
                " AND lp.lagerortid=" + this.ID))
            {
                if (rrr.Read())
                {
                    txt += Sprachtools.Translate("Lager ist Standardlager.") + "\r\n";
                }
            }

            using (IDataReaderEx rrr = dbConn.getResultReaderEx("SELECT DISTINCT v.aartikelnummer,v.abez from varianten v"
                + " JOIN lagereinzelobjekte leo ON leo.variantenid=v.variantenid"
                + " JOIN lagerplatz lp ON lp.lagerplatzid=leo.lagerplatzid AND lp.lagerortid=" + this.ID
                + " UNION SELECT DISTINCT v.aartikelnummer,v.abez from varianten v"
                + " JOIN lagervariante lv ON lv.variantenid=v.variantenid"
                + " JOIN lagerplatz lp ON lp.lagerplatzid=lv.lagerplatzid AND lp.lagerortid=" + this.ID
                + " UNION SELECT DISTINCT v.aartikelnummer,v.abez from varianten v"
                + " JOIN bestellungartikelobjekt o ON o.variantenid=v.variantenid"
                + " JOIN lagerplatz lp ON lp.lagerplatzid=o.lagerplatzid"
                + " AND lp.lagerortid=" + this.ID))
            {
                while (rrr.Read())
                {
                    txt += Sprachtools.Translate("Artikel {0} hat noch Lagerbestand oder Lagerplanungen.",
                     "'" + rrr.GetString("aartikelnummer") + " - " + rrr.GetString("abez") + "'") + "\r\n";
                }
            }
            using (IDataReaderEx rrr = dbConn.getResultReaderEx("SELECT DISTINCT bl.belegnummer,bl.belegtyp from einkaufbeleg bl "
                + "JOIN bestellungartikelpositionen p ON p.bestellungid=bl.belegid "
                + "JOIN lagerplatz lp ON lp.lagerplatzid=p.lagerplatzid AND lp.lagerortid=" + this.ID
                + " UNION SELECT DISTINCT bl.belegnummer,bl.belegtyp from "
                + " bestellungartikelobjekt o JOIN bestellungartikelpositionen p ON p.bestellungartikelpositionenid=o.bestellungartikelpositionenid"
                + " JOIN lagerplatz lp ON lp.lagerplatzid=o.lagerplatzid AND lp.lagerortid=" + this.ID
                + " JOIN einkaufbeleg bl ON p.bestellungid=bl.belegid "
                + " UNION SELECT DISTINCT bl.belegnummer,bl.belegtyp from einkaufbeleg bl "
                + "JOIN einkaufartikelpositionen p ON p.belegid=bl.belegid "
                + "JOIN lagerplatz lp ON lp.lagerplatzid=p.lagerplatzid AND lp.lagerortid=" + this.ID
                + " UNION SELECT DISTINCT bl.belegnummer,bl.belegtyp from"
                + " einkaufartikelobjekt o JOIN einkaufartikelpositionen p ON p.einkaufartikelpositionenid=o.einkaufartikelpositionenid"
                + " JOIN lagerplatz lp ON lp.lagerplatzid=p.lagerplatzid AND lp.lagerortid=" + this.ID
                + " JOIN einkaufbeleg bl ON p.belegid=bl.belegid "
                + " UNION SELECT DISTINCT bl.belegnummer,bl.belegtyp from einkaufbeleg bl "
                + "JOIN einkaufbeleg b ON b.belegid=bl.belegid "
                + "JOIN lagerplatz lp ON lp.lagerplatzid=b.defaultlagerplatzid AND lp.lagerortid=" + this.ID))
            {

                while (rrr.Read())
                {
                    // The document label is the type's short code followed directly by the
                    // document number.
                    txt += Sprachtools.Translate("Beleg {0} verwendet das Lager.",
                        BelegeModul.BelegeToolkit.BelegTypKurzzeichen((BelegeModul.BelegTyp)rrr.GetInt32("BelegTyp")) + rrr.GetInt64("belegnummer")) + "\r\n";
                }
            }
            using (IDataReaderEx rrr = dbConn.getResultReaderEx("SELECT DISTINCT fap.apositionsnummer,f.aauftragnummer from fertigungsauftragsposition fap "
                + " JOIN entnahmevorschlag e ON e.fapid=fap.positionid"
                + " JOIN lagerplatz lp ON lp.lagerplatzid=e.lagerplatzid AND lp.lagerortid=" + this.ID
                + " JOIN fertigungsauftrag f ON f.auftragid=fap.auftragid "
                + "UNION SELECT DISTINCT fap.apositionsnummer,f.aauftragnummer from fertigungsauftragsposition fap "
                + " JOIN lagerplatz lp ON lp.lagerplatzid=fap.lagerplatzid AND lp.lagerortid=" + this.ID
                + " JOIN fertigungsauftrag f ON f.auftragid=fap.auftragid "
                + "UNION SELECT DISTINCT fap.apositionsnummer,f.aauftragnummer from fertigungsauftragsposition fap "
                + " JOIN entnahmeeinlagerungzuo e ON e.positionid=fap.positionid"
                + " JOIN lagerplatz lp ON lp.lagerplatzid=e.lagerplatzid AND lp.lagerortid=" + this.ID
                + " JOIN fertigungsauftrag f ON f.auftragid=fap.auftragid"))
            {
                while (rrr.Read())
                {
                    txt += Sprachtools.Translate("Fertigungsauftrag {0} verwendet das Lager in Position {1}.", rrr.GetString("aauftragnummer"), rrr.GetString("apositionsnummer")) + "\r\n";
                }
            }
            return txt;

        }



        /// <summary>
        /// Enumerates a copy, so changes that LagerBereich.Reject makes to LagerBereiche cannot
        /// disturb the loop. A new copy is then deleted, which undoes the insert done by the copy
        /// constructor.
        /// </summary>
        public void Reject()
        {
            List<LagerBereich> lbereiche = new List<LagerBereich>(LagerBereiche);
            foreach (LagerBereich lbereich in lbereiche)
            {
                lbereich.Reject();
            }

            if (isnew) 
            {
                Delete();
            }
            modified = false;
        }

        public override string ToString()
        {
            return Bezeichnung;
        }

        /// <summary>
        /// True only for eTyp 0; copies, inserted with 1, return false.
        /// </summary>
        public bool IstHilfslagerOrt
        {
            get
            {
                return eTyp == 0;
            }
        }
         
        #region Statics
        /// <summary>
        /// The two tables are cross-joined, so it returns true only when a locked location or area
        /// exists and the other table has at least one row.
        /// </summary>
        public static bool SperrenExists()
        {
            String Textfrage;
            Textfrage = "SELECT la.bLagerSperre,lb.bBereichSperre FROM lagerort la, lagerbereich lb WHERE la.blagerSperre<>0 OR lb.bbereichsperre<>0";
            System.Collections.IList l = User.Current.Datenbankverbindung.getmore(Textfrage);
            return (l != null && l.Count>0);
        }

        /// <summary>
        /// The name is passed as a parameter. It returns the ID of the first match, or 0 when no
        /// location has that name.
        /// </summary>
        public static int GetLagerID(string Bezeichnung)
        {
            String Textfrage;
            Textfrage = "SELECT LagerOrtID FROM lagerort WHERE aBez=?";
            System.Collections.IList l = User.Current.Datenbankverbindung.getSingleColumn_Raw(Textfrage, new Parameter("aBez",Bezeichnung));
            if (l != null && l.Count>0)
            {
                return Convert.ToInt32(l[0]);
            }
            return 0;
        }
        public static readonly string Separator=" • ";

        /// <summary>
        /// Builds a SQL expression for the display path. A missing location yields the separator
        /// and the translated "GELÖSCHT". A default area yields NULL, which hides both the area and
        /// the place. A default place is hidden, and a place with an empty name shows its number.
        /// CONCAT_WS skips NULL parts, so hidden parts leave no extra separator, e.g. "Haupt •
        /// Regal A • 12".
        /// </summary>
        public static string GetLagerBezQuery(string AliasLO, string AliasLB, string AliasLP, string Bezeichnung)
        {
            return "CONCAT_WS('" + Separator + "',IFNULL(" + AliasLO + ".aBez,'" + Separator + Sprachtools.Translate("GELÖSCHT")+"'),IF(" + AliasLB + ".bDefault=1,NULL,CONCAT_WS('" + Separator + "'," + AliasLB + ".aBez,"
                + "IF(" + AliasLP + ".bDefault=1,NULL,IF(" + AliasLP + ".aBez=''," + AliasLP + ".nummer," + AliasLP + ".aBez))))) AS " + Bezeichnung;
        }

        /// <summary>
        /// Each part is added only if every part before it is non-empty. For example, ("Haupt", "",
        /// "12") gives "Haupt", and an empty location gives an empty string.
        /// </summary>
        public static string GetLagerBezString(string Ort, string Bereich, string Platz)
        {
            StringBuilder sb = new StringBuilder();
            if (!String.IsNullOrEmpty(Ort))
            {
                sb.Append(Ort);
                if (!String.IsNullOrEmpty(Bereich))
                {
                    sb.Append(Separator);
                    sb.Append(Bereich);
                    if (!String.IsNullOrEmpty(Platz))
                    {
                        sb.Append(Separator);
                        sb.Append(Platz);
                    }
                }
            }
        
            return sb.ToString();
        }

        #endregion
    }
}
