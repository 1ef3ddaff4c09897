/*
 * Manages a Reststück row in table reststuecke for an article variant, holding dimensions,
 * quantities, tracking numbers, a storage place and an image. The constructor that takes an
 * article inserts a row at once inside a transaction, optionally with a generated number. Load
 * reads an existing row joined with its storage single object and fills missing dimensions and
 * quantities with zero values. Save updates the row when ID is positive and otherwise inserts it,
 * saving the image in the same transaction. The Kopieren overloads take field values from another
 * piece or a LagerEinzelobjekt, and the number methods derive the next "Artikelnummer-n" from
 * existing rows.
 */
using WindowsControlLibrary.Misc;
using System;
using System.Text;
using System.Data;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.SpecialControls.Einheiten;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul
{
    namespace Reststückverwaltung
    {
        public class Reststück
        {
            /// <summary>
            /// Connection used by Save, Delete and the number lookup; the parameterless constructor
            /// leaves it null until Load, Kopieren or db_Conn sets it.
            /// </summary>
            private DB_Connection dbconn;

            private string reststücknummer = "";
            private string bezeichnung;
            private string beschreibung;
            private WertEinheit länge;
            private WertEinheit breite;
            private WertEinheit höhe;
            private WertEinheit menge;
            private WertEinheit mengePPS;
            private string seriennummer = "";
            private string chargennummer = "";
            private string zeichnungsnummer = "";
            private bool archiv;
            private ReststückImage image;
            private int id;
            /// <summary>
            /// -1 means no ID has been set; Save then takes the ID from the LagerPlatz object, or 0
            /// when there is none.
            /// </summary>
            private int lagerplatzID = -1;
            private int leoID;
            private int fapID;

            private Artikel artikel;
            private LagerModul.LagerPlatz lagerplatz;

            /// <summary>
            /// When true, Save inserts a new row only if it receives an inventurID above 0; updates
            /// of existing rows are not affected.
            /// </summary>
            private bool IsCalledByInventur;

            /// <summary>
            /// Used by Load, which replaces the image bound to ID 0 with one bound to the loaded
            /// ID.
            /// </summary>
            public Reststück()
            {
                image = new ReststückImage(0);
            }

            public Reststück(Artikel artikel, bool mitNummer) : this(artikel, mitNummer, null) { }
            
            /// <summary>
            /// Number generation and insert share one transaction, so a failure rolls back both;
            /// the row holds only number, variant and storage object until Save writes the other
            /// columns.
            /// </summary>
            public Reststück(Artikel artikel, bool mitNummer, LagerModul.LagerEinzelobjekt leo)
            {
                this.artikel = artikel;
                dbconn = User.Current.Datenbankverbindung;
                try
                {
                    dbconn.BeginTransaction();
                    // With mitNummer false reststücknummer stays empty, which the insert stores as
                    // NULL.
                    if (mitNummer)
                        NächsteNummer();
                    id = dbconn.InsertValues_ID("reststuecke", new DatabaseLibrary.Parameter[] { 
                        string.IsNullOrEmpty(reststücknummer) ? new DatabaseLibrary.Parameter("aReststuecknummer", System.DBNull.Value) :
                        new DatabaseLibrary.Parameter("aReststuecknummer", reststücknummer)
                        , new DatabaseLibrary.Parameter("VariantenID", this.artikel.VariantenID)
                        , new DatabaseLibrary.Parameter("LagerObjektID", leo != null ? 
                            DB_Connection.NullsafeInt(leo.ID) : DB_Connection.NullsafeInt(0))
                    });
                    dbconn.Commit();
                    image = new ReststückImage(ID);
                    image.SetID(ID);
                }
                catch
                {
                    // A failed insert is swallowed: id stays 0 and an empty image is kept, so a
                    // later Save inserts a new row and saves the image with it.
                    dbconn.Rollback();
                    image = new ReststückImage(0);
                }
            }

            public string Seriennummer { get { return seriennummer; } set { seriennummer = value; } }

            public string Chargennummer { get { return chargennummer; } set { chargennummer = value; } }

            public string Zeichnungsnummer { get { return zeichnungsnummer; } set { zeichnungsnummer = value; } }

            public string Reststücknummer { get { return reststücknummer; } set { reststücknummer = value; } }

            public string Bezeichnung { get { return bezeichnung; } set { bezeichnung = value; } }

            public string Beschreibung { get { return beschreibung; } set { beschreibung = value; } }

            public bool Archiv { get { return archiv; } set { archiv = value; } }

            /// <summary>
            /// Without an image the getter returns null and the setter drops the value.
            /// </summary>
            public byte[] ImageData { get { if (image != null) return image.ImageData; else return null; } set { if (image != null) image.ImageData = value; } }

            public int ID { get { return id; } }

            public int LagerEinzelobjektID
            {
                get
                {
                    return leoID;
                }
                set
                {
                    leoID = value;
                }
            }

            public int VariantenID { get { return artikel.ID; } }

            public Artikel Artikel { get { return artikel; } set { artikel = value; } }

            public int FertigungsauftragpositionID { get { return fapID; } set { fapID = value; } }

            public WertEinheit Länge { get { return länge; } set { länge = value; } }
            
            public WertEinheit Breite { get { return breite; } set { breite = value; } }

            public WertEinheit Höhe { get { return höhe; } set { höhe = value; } }

            public WertEinheit Menge { get { return menge; } set { menge = value; } }

            public WertEinheit MengePPS { get { return mengePPS; } set { mengePPS = value; } }

            public LagerModul.LagerPlatz LagerPlatz
            {
                get
                {
                    return lagerplatz;
                }
                // A non-null value also sets lagerplatzID; null clears only the object and keeps
                // the last ID.
                set
                {
                    lagerplatz = value;
                    if (value != null)
                        lagerplatzID = lagerplatz.ID;
                }
            }

            public int LagerPlatzID
            {
                get
                {
                    return lagerplatzID;
                }
                // Setting an ID that differs from the cached object's ID drops the object, so it
                // no longer contradicts the new ID.
                set
                {
                    lagerplatzID = value;
                    if (lagerplatz != null && lagerplatz.ID != lagerplatzID)
                        lagerplatz = null;
                }
            }

            public DB_Connection db_Conn { get { return dbconn; } set { dbconn = value; } }

            public ReststückImage Bild { get { return image; } set { image = value; } }

            public bool CallFromInventur { get { return IsCalledByInventur; } set { IsCalledByInventur = value; } }

            public static Reststück Load(int id)
            {
                Reststück r = new Reststück();
                // Any exception inside this block, whatever its cause, is replaced by a
                // ZephirRecordNotFoundException whose message uses the number and designation read
                // up to that point.
                try
                {
                    IDataReaderEx d = User.Current.Datenbankverbindung.getResultReaderEx(
                        "SELECT * FROM reststuecke rs LEFT JOIN lagereinzelobjekte leo ON leo.LagerObjektID = rs.LagerObjektID WHERE rs.ReststueckID = " + id);
                    // The result of Read is not checked; the getters below run on whatever the
                    // reader holds.
                    d.Read();
                    r.id = d.GetInt32("ReststueckID");
                    r.reststücknummer = d.GetString("aReststuecknummer");
                    r.artikel = Artikel.Load(d.GetInt32("VariantenID"));
                    r.Bezeichnung = d.GetString("aBezeichnung");
                    r.Beschreibung = d.GetString("aBeschreibung");
                    r.Länge = WE.GetWertEinheit(d, "fpLaenge");
                    r.Breite = WE.GetWertEinheit(d, "fpBreite");
                    r.Höhe = WE.GetWertEinheit(d, "fpHoehe");
                    r.Menge = WE.GetWertEinheit(d, "fpMenge");
                    r.MengePPS = WE.GetWertEinheit(d, "fpMengePPS");
                    // Missing dimensions default to 0 cm, Menge to 0 in the base article's VK unit
                    // and MengePPS to 0 in its PPS unit, so these properties are not null after a
                    // successful load.
                    if (r.Länge == null)
                        r.Länge = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
                    if (r.Breite == null)
                        r.Breite = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
                    if (r.Höhe == null)
                        r.Höhe = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
                    if (r.Menge == null)
                        r.Menge = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode(r.artikel.BasisArtikel.VKEinheit));
                    if (r.MengePPS == null)
                        r.MengePPS = new WertEinheit(0, r.artikel.BasisArtikel.PPSEinheit);
                    r.Archiv = d.GetBoolean("bArchiv");
                    r.seriennummer = d.GetString("aSeriennummer");
                    r.chargennummer = d.GetString("aChargenNummer");
                    r.zeichnungsnummer = d.GetString("aZeichnungsnummer");
                    r.leoID = d.GetNullsafeInt("LagerObjektID");
                    r.fapID = d.GetNullsafeInt("FapID");
                    // The place is looked up only for an ID above 0; lagerplatzID stays -1 here,
                    // so Save later takes the ID from this object.
                    if (d.GetNullsafeInt("LagerPlatzID") > 0)
                    {
                        r.lagerplatz = LagerModul.LagerManager.GetLagerPlatz(d.GetNullsafeInt("LagerPlatzID"));
                    }
                    else
                    {
                        r.lagerplatz = null;
                    }
                    r.dbconn = User.Current.Datenbankverbindung;
                    r.image = new ReststückImage(r.ID);
                    return r;
                }
                catch
                {
                    throw new DatabaseLibrary.Base.ZephirRecordNotFoundException("Beim Laden des Reststücks \"" + r.Reststücknummer + " - " + r.Bezeichnung + "\" ist ein Fehler aufgetreten!");
                }
            }

            public void Delete()
            {
                dbconn.nonquery("DELETE FROM reststuecke WHERE ReststueckID = " + ID);
            }

            public void DeleteIfNull()
            {
                // The row is removed only when fpMengeWE, the column Save fills from Menge's unit,
                // is NULL or 0.
                dbconn.nonquery("DELETE FROM reststuecke WHERE (fpMengeWE IS NULL OR fpMengeWE=0) AND ReststueckID = " + ID);
            }

            public void Save()
            {
                Save(null, 0);
            }

            public void Save(LagerModul.LagerEinzelobjekt leo)
            {
                Save(leo, 0);
            }

            /// <summary>
            /// inventurID 0 is what the shorter overloads pass; a given LagerEinzelobjekt takes
            /// precedence over leoID for LagerObjektID.
            /// </summary>
            public void Save(LagerModul.LagerEinzelobjekt leo, int inventurID)
            {
                try
                {
                    // An empty designation falls back to the article's Bezeichnung, and a null
                    // Menge or MengePPS writes 0. For LagerPlatzID an explicit ID wins: set to 12
                    // it writes 12, left at -1 with a LagerPlatz of ID 7 it writes 7, and with
                    // neither it writes NullsafeInt(0).
                    Parameter[] p = new Parameter[]{
                        string.IsNullOrEmpty(reststücknummer) ? new DatabaseLibrary.Parameter("aReststuecknummer", System.DBNull.Value) : 
                            new DatabaseLibrary.Parameter("aReststuecknummer", reststücknummer),
                        new Parameter("aBezeichnung", string.IsNullOrEmpty(bezeichnung) ? artikel.Bezeichnung : bezeichnung),
                        new Parameter("aBeschreibung", Beschreibung),
                        new WertParameter("fpLaenge", Länge),
                        new EinheitParameter("fpLaengeWE", Länge),
                        new WertParameter("fpBreite", Breite),
                        new EinheitParameter("fpBreiteWE", Breite),
                        new WertParameter("fpHoehe", Höhe),
                        new EinheitParameter("fpHoeheWE", Höhe),
                        new Parameter("fpMenge", Menge == null ? 0 : Menge.Wert),
                        new EinheitParameter("fpMengeWE", Menge),
                        new Parameter("fpMengePPS", MengePPS == null ? 0 : MengePPS.Wert),
                        new EinheitParameter("fpMengePPSWE", MengePPS),
                        new Parameter("bArchiv", Archiv),
                        new Parameter("VariantenID", artikel.VariantenID),
                        new Parameter("InventurID", DB_Connection.NullsafeInt(inventurID)),
                        new Parameter("LagerObjektID", leo != null ? 
                            DB_Connection.NullsafeInt(leo.ID) : DB_Connection.NullsafeInt(leoID)),
                        new Parameter("LagerPlatzID", LagerPlatzID == -1 ? 
                            LagerPlatz != null ? DB_Connection.NullsafeInt(lagerplatz.ID) : DB_Connection.NullsafeInt(0) : 
                            LagerPlatzID),
                        new Parameter("FapID", DB_Connection.NullsafeInt(FertigungsauftragpositionID))
                    };


                    // Row and image are saved in one transaction, so an exception rolls back both
                    // and is rethrown to the caller.
                    dbconn.BeginTransaction();
                    if (ID > 0)
                    {
                        dbconn.UpdateValues("reststuecke", "ReststueckID =" + ID, p);
                        if (image != null)
                        {
                            image.SetID(ID);
                            image.Save();
                        }
                    }
                    else
                    {
                        // With IsCalledByInventur set and no inventurID nothing is written, and ID
                        // stays 0.
                        if (!IsCalledByInventur || inventurID > 0)
                        {
                            // The generated key is kept in id, so a second Save updates this row
                            // instead of inserting again.
                            id = dbconn.InsertValues_ID("reststuecke", p);
                            // The image gets the new ID and is saved with the row.
                            if (image != null)
                            {
                                image.SetID(id);
                                image.Save();
                            }
                        }
                    }
                    dbconn.Commit();
                }
                catch (Exception ex)
                {
                    dbconn.Rollback();
                    throw ex;
                }
            }

            /// <summary>
            /// Copies the data fields but not id, reststücknummer, lagerplatzID or the image
            /// object; artikel and dbconn keep their current values when the source's are null.
            /// </summary>
            public void Kopieren(Reststück quelle)
            {
                this.fapID = quelle.fapID;
                this.archiv = quelle.archiv;
                this.artikel = quelle.artikel == null ? this.artikel : quelle.artikel;
                this.beschreibung = quelle.beschreibung;
                this.bezeichnung = quelle.bezeichnung;
                this.breite = quelle.breite;
                this.chargennummer = quelle.chargennummer;
                this.dbconn = quelle.dbconn == null ? this.dbconn : quelle.dbconn;
                this.höhe = quelle.höhe;
                // The image data goes into this piece's own image, created for the current id if
                // missing, so the two pieces do not share one image object.
                if (this.image == null)
                    this.image = new ReststückImage(id);
                ImageData = quelle.ImageData;
                // lagerplatz is assigned directly, bypassing the LagerPlatz setter, so
                // lagerplatzID keeps its previous value.
                this.lagerplatz = quelle.lagerplatz;
                this.länge = quelle.länge;
                this.menge = quelle.menge;
                this.mengePPS = quelle.mengePPS;
                this.seriennummer = quelle.seriennummer;
                this.zeichnungsnummer = quelle.zeichnungsnummer;
                this.leoID = quelle.leoID;
            }

            public void Kopieren(LagerModul.LagerEinzelobjekt quelle)
            {
                // The article is reloaded by VariantenID; the quantity is taken in its VK unit and
                // converted with VkEinheitZuPpsEinheit for MengePPS, the dimensions are reset to 0
                // cm, and leoID links this piece to the source object.
                this.fapID = quelle.FertigungsauftragpositionID;
                this.artikel = Artikel.Load(quelle.VariantenID);
                this.beschreibung = quelle.Bemerkungen;
                this.bezeichnung = quelle.Bezeichnung;
                this.chargennummer = quelle.Charge;
                this.dbconn = User.Current.Datenbankverbindung;
                this.lagerplatz = LagerModul.LagerManager.GetLagerPlatz(quelle.LagerplatzID);
                this.menge = new WertEinheit(quelle.Menge, EinheitenTabelle.GetEinheitByMatchCode(this.artikel.BasisArtikel.VKEinheit));
                this.mengePPS = new WertEinheit(this.artikel.BasisArtikel.VkEinheitZuPpsEinheit(quelle.Menge), this.artikel.BasisArtikel.PPSEinheit);
                this.seriennummer = quelle.Serial;
                this.zeichnungsnummer = quelle.Zeichnungsnummer;
                this.leoID = quelle.ID;
                this.Länge = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
                this.Breite = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
                this.Höhe = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
            }

            /// <summary>
            /// Compares two candidates: the newest row (largest ReststueckID) whose number starts
            /// with the article number and a hyphen, and the newest numbered row of this variant.
            /// If neither exists, the result is "Artikelnummer-1", and if only the first exists,
            /// its increment is used. With both, if incrementing the variant's last number gives
            /// the first candidate, that number is taken, so the first candidate is incremented
            /// instead; otherwise the variant's last number is incremented, and FreieNummer then
            /// skips numbers already in use.
            /// </summary>
            private void NächsteNummer()
            {
                IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(
                    "SELECT aReststuecknummer FROM reststuecke WHERE ReststueckID IN "+
                    "(SELECT MAX(ReststueckID) FROM reststuecke WHERE aReststuecknummer LIKE '" + (artikel.Artikelnummer ?? "").Replace("'", "''") + "-%')");
                string letzteReststuecknummer1 = "";
                if (r.Read())
                {
                    letzteReststuecknummer1 = r.GetString("aReststuecknummer");
                }

                r = dbconn.getResultReaderEx("SELECT aReststuecknummer FROM reststuecke WHERE ReststueckID IN "+
                    "(SELECT MAX(ReststueckID) FROM reststuecke WHERE aReststuecknummer IS NOT NULL AND VariantenID = " + artikel.ID + ")");
                // The result of Read is not used; the branches below decide by r.Rows.
                r.Read();

                if (r.Rows == 0 && letzteReststuecknummer1 == "")
                    reststücknummer = artikel.Artikelnummer + "-1";
                else if (r.Rows == 0)
                {
                    reststücknummer = Laufnummer.Increment(letzteReststuecknummer1);
                }
                else
                {
                    if (Laufnummer.Increment(r.GetString("aReststuecknummer")) == letzteReststuecknummer1)
                        reststücknummer = Laufnummer.Increment(letzteReststuecknummer1);
                    else
                        reststücknummer = Laufnummer.Increment(r.GetString("aReststuecknummer"));
                    reststücknummer = FreieNummer(dbconn, reststücknummer);
                }
            }

            /// <summary>
            /// Counts the number up past numbers that other rows already use.
            /// </summary>
            private static string FreieNummer(DB_Connection db, string nummer)
            {
                // Each number tried costs one query; the loop stops at the first number no row
                // carries and returns the input unchanged if it is free.
                while (db.getScalar("SELECT ReststueckID FROM reststuecke WHERE aReststuecknummer=@nr", new Parameter("nr", nummer)) != null)
                    nummer = Laufnummer.Increment(nummer);
                return nummer;
            }

            /// <summary>
            /// Makes the same choice as the private NächsteNummer, all on User.Current's
            /// connection, but only returns the number; nothing is inserted, so the number is not
            /// reserved.
            /// </summary>
            public static string NächsteNummer(Artikel artikel)
            {
                IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(
                    "SELECT aReststuecknummer FROM reststuecke WHERE ReststueckID IN " +
                    "(SELECT MAX(ReststueckID) FROM reststuecke WHERE aReststuecknummer LIKE '" + (artikel.Artikelnummer ?? "").Replace("'", "''") + "-%')");
                string letzteReststuecknummer1 = "";
                if (r.Read())
                {
                    letzteReststuecknummer1 = r.GetString("aReststuecknummer");
                }

                r = User.Current.Datenbankverbindung.getResultReaderEx("SELECT aReststuecknummer FROM reststuecke WHERE ReststueckID IN " +
                    "(SELECT MAX(ReststueckID) FROM reststuecke WHERE aReststuecknummer IS NOT NULL AND VariantenID=" + artikel.ID + ")");
                r.Read();

                if (r.Rows == 0 && letzteReststuecknummer1 == "")
                    return artikel.Artikelnummer + "-1";
                else if (r.Rows == 0)
                    return Laufnummer.Increment(letzteReststuecknummer1);
                else
                {
                    if (Laufnummer.Increment(r.GetString("aReststuecknummer")) == letzteReststuecknummer1)
                        return FreieNummer(User.Current.Datenbankverbindung, Laufnummer.Increment(letzteReststuecknummer1));
                    else
                        return FreieNummer(User.Current.Datenbankverbindung, Laufnummer.Increment(r.GetString("aReststuecknummer")));
                }
            }
        }
    }
}
