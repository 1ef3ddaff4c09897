/*
 * Loads, creates, saves and deletes one row of the bonitaet table, and translates between IDs and
 * display labels for its three lookup tables. Bonitaet keeps the lookup columns as translated
 * labels. Loading turns each ID into a label through an IntStringListe subclass, and Save turns
 * the labels back into IDs with GetID before writing. A BoniID of 0 marks a record not yet stored,
 * so Save inserts it; any other value updates that row. Each lookup subclass owns two static
 * caches, which the shared base methods fill by ref on first use.
 */
using System;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using System.Collections.Generic;
using DatabaseLibrary.JSON;

namespace FiBuModul.Base
{
    public class Bonitaet
    {
        /// <summary>
        /// Taken from User.Current at construction; the reads, Insert, Save and Delete of this
        /// class all run on this connection.
        /// </summary>
        User user;
        DB_Connection dbConn;

        public ZephirDate AnfrageDate;
        public GeschäftspartnerTyp geschäftspartnerTyp;
        public Decimal Kapital;
        public decimal KreditAuskunft;
        public Decimal Kreditlimit;
        /// <summary>
        /// 0 means no row exists yet, and Save relies on this to choose insert or update.
        /// </summary>
        int boniID;
        public int kontoNr;
        /// <summary>
        /// The three lookup IDs are set only when a loaded row has a non-null column, and stay 0
        /// otherwise. Save neither reads nor updates them, so after a label changes they still hold
        /// the ID read at load time.
        /// </summary>
        int liefererfahrungID;
        int mitarbID;
        int zErfID;
        public string BoniIndex;
        public string BoniInfo;
        public string HandelsRegNr;
        public string Liefererf;
        public string Mitarbeiterzahl;
        public string UmsatzJahr;
        public string Zahlungserf;

        /// <summary>
        /// Creates a record for the given partner type and stores it at once. Insert fills the
        /// defaults, then Save inserts the row because boniID is still 0, and keeps the generated
        /// ID.
        /// </summary>
        public Bonitaet(GeschäftspartnerTyp GeschäftspartnerTyp)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            geschäftspartnerTyp = GeschäftspartnerTyp;

            Insert();
            Save();
        }
        /// <summary>
        /// With ID 0 only the defaults are filled and nothing is written, so the row is created by
        /// a later Save.
        /// </summary>
        public Bonitaet(int BID)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;

            boniID = BID;
            if(boniID == 0)
            {
                Insert();
                return;
            }
            
            using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM bonitaet WHERE BoniID=" + boniID.ToString()))
            {
                if (!dr.Read()) throw new ApplicationException(Sprachtools.Translate("Die Bonität konnte nicht gefunden werden."));

                Kapital = dr.GetDecimal("fpKapital");
                BoniInfo = dr.GetString("aBoniInfo");
                BoniIndex = dr.GetString("aBoniIndex");
                UmsatzJahr = dr.GetString("aUmsatzJahr");
                // Keeps only the text before the first comma, so "125000,50" becomes "125000". A
                // comma at position 0 is kept, because IndexOf must be greater than 0.
                if (UmsatzJahr.IndexOf(",") > 0)
                    UmsatzJahr = UmsatzJahr.Substring(0, UmsatzJahr.IndexOf(","));
                Kreditlimit = dr.GetDecimal("fpKreditlimit");
                HandelsRegNr = dr.GetString("aHandelsRegNr");
                KreditAuskunft = dr.GetDecimal("fpKreditAuskunft");
                AnfrageDate = dr.GetZephirDate("dateAnfragedatum");

                // A NULL column shows the translated "keine Angaben" and leaves the ID field at 0.
                // Otherwise the ID field is assigned inside the call, and the label comes from the
                // cached lookup.
                Mitarbeiterzahl = dr.IsDBNull("MitarbID") ? Sprachtools.Translate("keine Angaben") :
                    BonitätMitarbeiterzahl.GetBezeichnung(mitarbID = dr.GetInt32("MitarbID"));

                Zahlungserf = dr.IsDBNull("ZErfID") ? Sprachtools.Translate("keine Angaben") :
                    BonitätZahlungserfahrung.GetBezeichnung(zErfID = dr.GetInt32("ZErfID"));

                Liefererf = dr.IsDBNull("LiefererfahrungID") ? Sprachtools.Translate("keine Angaben") :
                    BonitätLiefererfahrung.GetBezeichnung(liefererfahrungID = dr.GetInt32("LiefererfahrungID"));
            }
        }
        public int BonitaetID
        {
            get
            {
                return boniID;
            }
            set
            {
                boniID = value;
            }
        }
        public int LiefererfahrungID
        {
            get
            {
                return liefererfahrungID;
            }
        }
        public int MitarbeiterzahlID
        {
            get
            {
                return mitarbID;
            }
        }
        public int ZahlungsErfahrungsID
        {
            get
            {
                return zErfID;
            }
        }

        /// <summary>
        /// Deletes the row only. boniID keeps its value, so a later Save takes the update branch.
        /// </summary>
        public void Delete()
        {
            dbConn.nonquery("DELETE FROM bonitaet WHERE BoniID=" + boniID.ToString());
        }
        /// <summary>
        /// Sets the defaults of a new record: empty texts, zero amounts, and "keine Angaben" for
        /// the three lookups. GetID later turns that label into null, unless a lookup row carries
        /// that very label. The credit limit is read from the database only for Kunde and
        /// Lieferant.
        /// </summary>
        void Insert()
        {
            if (geschäftspartnerTyp == GeschäftspartnerTyp.Kunde)
                Kreditlimit = Convert.ToDecimal(dbConn.gettext("SELECT b.fpKreditlimit FROM bonitaet b JOIN kunden k ON k.BoniID=b.BoniID where k.KundenID=1"));
            else if (geschäftspartnerTyp == GeschäftspartnerTyp.Lieferant)
                Kreditlimit = Convert.ToDecimal(dbConn.gettext("SELECT b.fpKreditlimit FROM bonitaet b JOIN kunden k ON k.BoniID=b.BoniID where k.KundenID=2"));

            BoniInfo = "";
            BoniIndex = "";
            UmsatzJahr = "";
            HandelsRegNr = "";
            Liefererf = Sprachtools.Translate("keine Angaben");
            Zahlungserf = Sprachtools.Translate("keine Angaben");
            Mitarbeiterzahl = Sprachtools.Translate("keine Angaben");
            KreditAuskunft = 0;
            Kapital = 0;
        }
        /// <summary>
        /// Maps the three labels back to IDs with GetID, so a label that matches nothing is written
        /// as null. With boniID 0 the row is inserted and boniID takes the new ID; otherwise the
        /// row with this BoniID is updated.
        /// </summary>
        public void Save()
        {
            ParameterArray p = new ParameterArray();
            p.Add(new Parameter("fpKreditAuskunft", KreditAuskunft));
            p.Add(new Parameter("dateAnfragedatum", AnfrageDate));
            p.Add(new Parameter("aHandelsRegNr", HandelsRegNr));
            p.Add(new Parameter("fpKreditLimit", Kreditlimit));
            p.Add(new Parameter("aUmsatzJahr", UmsatzJahr));
            p.Add(new Parameter("aBoniIndex", BoniIndex));
            p.Add(new Parameter("aBoniInfo", BoniInfo));
            p.Add(new Parameter("fpKapital", Kapital));
            p.Add(new Parameter("ZErfID", BonitätZahlungserfahrung.GetID(Zahlungserf)));
            p.Add(new Parameter("MitarbID", BonitätMitarbeiterzahl.GetID(Mitarbeiterzahl)));
            p.Add(new Parameter("LiefererfahrungID", BonitätLiefererfahrung.GetID(Liefererf)));

            if (boniID == 0)
                boniID = dbConn.InsertValues_ID("Bonitaet", p);
            else 
                dbConn.UpdateValues("Bonitaet", "BoniID=" + boniID.ToString(), p);
            return;
        }
    }

    /// <summary>
    /// The static GetBezeichnung and GetID here return fixed values. The subclasses hide them with
    /// new versions rather than overriding them, so the class named in the call decides which one
    /// runs.
    /// </summary>
    public abstract class IntStringListe
    {
        public static string GetBezeichnung(int? ID)
        {
            return "";
        }
        /// <summary>
        /// Treats a null ID as -1. On a cache miss it reads the single row, stores its translated
        /// label in both maps and returns it. An ID found nowhere returns "" and is not cached, so
        /// every later call queries again.
        /// </summary>
        protected static string getBezeichung(string Table, string IDrow, string Bezeichnungrow, int? ID, ref SortedList<int,string> Int2string, ref SortedList<string, int> String2int )
        {
            int id = ID ?? -1;
            if (Int2string == null) Init(Table, IDrow, Bezeichnungrow,ref Int2string, ref String2int);
            if (Int2string.ContainsKey(id))
                return Int2string[id];
            using (IDataReaderEx drKto = User.Current.Datenbankverbindung.getResultReaderEx("SELECT " + IDrow + "," + Bezeichnungrow + " FROM " + Table + " WHERE " + IDrow + "=" + id.ToString()))
            {
                if (drKto.Read())
                {
                    string S= drKto.GetString(Bezeichnungrow);
                    S = new DatabaseLibrary.JSON.ZJson(User.Current.ISO639_2B, S).ToString();
                    Int2string.Add(drKto.GetInt32(IDrow), S);
                    // When two IDs share one label, the reverse map keeps the first one read.
                    if (!String2int.ContainsKey(S))
                        String2int.Add(S, drKto.GetInt32(IDrow));
                    return S;
                }
            }

            return "";
        }
        public static int? GetID(string Bezeichnung)
        {
            return 0;
        }
        /// <summary>
        /// Bezeichnung must not be null, because SortedList.ContainsKey throws on a null key.
        /// </summary>
        protected static int? getID(string Table, string IDrow, string Bezeichnungrow, string Bezeichnung, ref SortedList<int, string> Int2string, ref SortedList<string, int> String2int)
        {
            if (String2int == null) Init(Table, IDrow, Bezeichnungrow, ref Int2string, ref String2int);
            if (String2int.ContainsKey(Bezeichnung))
                return String2int[Bezeichnung];
            // This check comes after the cache, so a lookup row whose label is "keine Angaben"
            // still returns its ID.
            if (Bezeichnung.Trim() == Sprachtools.Translate("keine Angaben").Trim()) return null;
            // Ranks three searches: 1 is a LIKE with the search string for the user's language, 2
            // is a LIKE with the search string built without a language, and 3 is an exact match.
            // ORDER BY sortPrio with LIMIT 1 keeps the best single row.
            using (IDataReaderEx drKto = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM (\n" +
                "SELECT 1 AS sortPrio," + IDrow + "," + Bezeichnungrow + " FROM " + Table + " WHERE " + Bezeichnungrow +
                " LIKE " + ZJson.SubSearchString( User.Current.ISO639_2B, Bezeichnung).ValueToDBValue() +
                "\nUNION SELECT 2," + IDrow + "," + Bezeichnungrow + " FROM " + Table + " WHERE " + Bezeichnungrow +
                " LIKE " + ZJson.SubSearchString( null, Bezeichnung).ValueToDBValue() +
                "\nUNION SELECT 3," + IDrow + "," + Bezeichnungrow + " FROM " + Table + " WHERE " + Bezeichnungrow +
                "=" + Bezeichnung.ValueToDBValue() +
                "\n) a ORDER BY a.sortPrio LIMIT 1"))
            {
                if (drKto.Read())
                {
                    // Caches the label as read from the column, without the ZJson translation that
                    // Init and getBezeichung apply.
                    if (!Int2string.ContainsKey(drKto.GetInt32(IDrow)))
                    {
                        Int2string.Add(drKto.GetInt32(IDrow), drKto.GetString(Bezeichnungrow));
                        String2int.Add(drKto.GetString(Bezeichnungrow), drKto.GetInt32(IDrow));
                    }
                    return drKto.GetInt32(IDrow);
                }
            }
            return null;
        }

        /// <summary>
        /// Fills both caches from every row of the table and translates each label. It runs once
        /// per subclass, because callers call it only while the cache passed in is null.
        /// </summary>
        private static void Init(string Table, string IDrow, string Bezeichnungrow, ref SortedList<int, string> Int2string, ref SortedList<string, int> String2int)
        {
            Int2string = new SortedList<int, string>();
            String2int = new SortedList<string, int>();
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT " + IDrow + "," + Bezeichnungrow + " FROM " + Table))
            {
                while (dr.Read())
                {
                    string S = dr.GetString(Bezeichnungrow);
                    S = new DatabaseLibrary.JSON.ZJson(User.Current.ISO639_2B, S).ToString();
                    Int2string.Add(dr.GetInt32(IDrow), S);
                    if (!String2int.ContainsKey(S))
                        String2int.Add(S, dr.GetInt32(IDrow));
                }

            }
        }
    }
    /// <summary>
    /// Each subclass names its table and columns and passes its own pair of static caches by ref.
    /// Nothing here resets them, so table changes are not picked up while the process runs.
    /// </summary>
    public class BonitätZahlungserfahrung : IntStringListe
    {
        private static SortedList<int, string> int2string;
        private static SortedList<string, int> string2int;
        public new static string GetBezeichnung(int? ID)
        {
            return getBezeichung("zahlungserfahrung", "ZahlungserfahrungID", "aBez", ID, ref int2string, ref string2int);
        }
        public new static int? GetID(string Bezeichnung)
        {
            return getID("zahlungserfahrung", "ZahlungserfahrungID", "aBez", Bezeichnung, ref int2string, ref string2int);
        }
    }
    public class BonitätLiefererfahrung : IntStringListe
    {
        private static SortedList<int, string> int2string;
        private static SortedList<string, int> string2int;
        public new static string GetBezeichnung(int? ID)
        {
            return getBezeichung("liefererfahrung", "LiefererfahrungID", "aBez", ID, ref int2string, ref string2int);
        }
        public new static int? GetID(string Bezeichnung)
        {
            return getID("liefererfahrung", "LiefererfahrungID", "aBez", Bezeichnung, ref int2string, ref string2int);
        }
    }
    public class BonitätMitarbeiterzahl : IntStringListe
    {
        private static SortedList<int, string> int2string;
        private static SortedList<string, int> string2int;
        public new static string GetBezeichnung(int? ID)
        {
            return getBezeichung("mitarbeiterzahl", "MitarbeiterzahlID", "aAnzahl", ID, ref int2string, ref string2int);
        }
        public new static int? GetID(string Bezeichnung)
        {
            return getID("mitarbeiterzahl", "MitarbeiterzahlID", "aAnzahl", Bezeichnung, ref int2string, ref string2int);
        }
    }
}
