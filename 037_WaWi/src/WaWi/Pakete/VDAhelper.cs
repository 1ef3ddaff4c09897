/*
 * Static helpers for VDA partner data, all run through the current user's database connection.
 * They convert units to and from short text codes, find master partner IDs from customer and
 * supplier numbers and the reverse, and store per-partner shipment and transfer counters. They
 * also keep the master grouping in vdamasterkunde, where each member row points to a master and a
 * master points to itself. Moving master status rewrites the kundeid columns of several vda tables
 * and verladung from the old ID to the new one, and logs the change in each affected partner's
 * History. VDAGPDatensatz is a plain record for one partner's master and number data.
 */
using System;
using System.Collections.Generic;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Globalization;

using FiBuModul.Base;

using WaWi.Geschäftspartner;

namespace WaWi.Pakete
{

    /// <summary>
    /// Has no state of its own: every member is static and reads User.Current.Datenbankverbindung,
    /// so a current user with a working connection must exist before any call.
    /// </summary>
    public class VDAhelper
    {
        /// <summary>
        /// Compares the ID against a fixed list in order and returns the first match. Null and any
        /// unlisted ID fall back to "ST". The "M3" ID is not fixed: it comes from
        /// EinheitenTabelle.GetKubikmeter on each call. Example: an Einheit with ID 19 gives "KG",
        /// and ID 32 or 99 gives "ST". Keep this list in step with the string overload and with
        /// Kurzzeichen2Einheit.
        /// </summary>
        public static string Einheit2Kurzzeichen(Einheit Einheit)
        {
            if (Einheit == null || Einheit.ID == 32)
                return "ST";
            if (Einheit.ID == 6)
                return "M";
            if (Einheit.ID == 23)
                return "M2";
            if (Einheit.ID == 29)
                return "L";
            if (Einheit.ID == 20)
                return "T";
            if (Einheit.ID == 19)
                return "KG";
            if (Einheit.ID == 7)
                return "KM";
            if (Einheit.ID == EinheitenTabelle.GetKubikmeter().ID)
                return "M3";
            return "ST";
        }
        public static string Einheit2Kurzzeichen(string VKEinheit)
        {
            // A match code that finds no unit yields null here, which the next check turns into
            // "ST". The checks that follow repeat the other overload's list exactly.
            Einheit Einheit = EinheitenTabelle.GetEinheitByMatchCode(VKEinheit);
            if (Einheit == null || Einheit.ID == 32)
                return "ST";
            if (Einheit.ID == 6)
                return "M";
            if (Einheit.ID == 23)
                return "M2";
            if (Einheit.ID == 29)
                return "L";
            if (Einheit.ID == 20)
                return "T";
            if (Einheit.ID == 19)
                return "KG";
            if (Einheit.ID == 7)
                return "KM";
            if (Einheit.ID == EinheitenTabelle.GetKubikmeter().ID)
                return "M3";
            return "ST";
        }

        /// <summary>
        /// Both numbers empty returns 0, and one empty number searches by the other number alone.
        /// When both are given, a row matching both numbers wins. Otherwise it falls back to the
        /// customer number alone and then to the supplier number alone. Example: the pair has no
        /// shared row, but kundennr matches exactly one master, so that master's ID is returned.
        /// </summary>
        public static int FindeMasterGPIDnachNummer(string KundenNr, string LieferantenNr)
        {
            if ((KundenNr == "") && (LieferantenNr == ""))
                return 0;
            if (KundenNr == "")
                return FindeMasterGPIDnachNummer(LieferantenNr, GeschäftspartnerTyp.Lieferant);
            if (LieferantenNr == "")
                return FindeMasterGPIDnachNummer(KundenNr, GeschäftspartnerTyp.Kunde);
            int idx;
            // The joins keep only rows whose kundeID is its own master (m.kundeid = m.masterid).
            // Only the first row read is used.
            using (DataReaderEx RR = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT z.kundeID FROM vda4905gpzuordnung z JOIN kunden k ON z.kundeID=k.kundenid JOIN vdamasterkunde m ON k.kundenid=m.masterid AND m.kundeid=m.masterid AND (z.kundennr='" + DbTools.Escape(KundenNr) + "') AND (z.lieferantennr='" + DbTools.Escape(LieferantenNr) + "')"))
            {
                if (RR.Read())
                    return RR.GetInt32("kundeID");
            }
            // The single-number overload returns 0 both when nothing is found and when the number
            // is ambiguous, so only a positive result stops the fallback.
            idx = FindeMasterGPIDnachNummer(KundenNr, GeschäftspartnerTyp.Kunde);
            if (idx > 0)
                return idx;
            return FindeMasterGPIDnachNummer(LieferantenNr, GeschäftspartnerTyp.Lieferant);
        }
        /// <summary>
        /// Typ selects the column compared with GPNr, kundennr for Kunde and lieferantennr for
        /// Lieferant. Any other Typ returns 0 without a query. As in the combined lookup, only rows
        /// owned by a self-master count.
        /// </summary>
        public static int FindeMasterGPIDnachNummer(string GPNr, GeschäftspartnerTyp Typ)
        {
            int idx = 0;
            if ((Typ == GeschäftspartnerTyp.Kunde) || (Typ == GeschäftspartnerTyp.Lieferant))
                using (DataReaderEx RR = User.Current.Datenbankverbindung.getResultReaderEx("SELECT z.kundeID FROM vda4905gpzuordnung z JOIN kunden k ON z.kundeID=k.kundenid JOIN vdamasterkunde m ON k.kundenid=m.masterid AND m.kundeid=m.masterid  AND " + ((Typ == GeschäftspartnerTyp.Kunde) ? "z.kundennr='" : "z.lieferantennr='") + DbTools.Escape(GPNr) + "'"))
                {
                    if (RR.Read())
                        idx = RR.GetInt32("kundeID");
                    // A second row means the number belongs to more than one master, and that
                    // counts as not found. Example: two masters both with kundennr "123" give 0,
                    // not either ID.
                    if (RR.Read())
                        return 0;
                }
            return idx;
        }
        /// <summary>
        /// Takes any group member's ID and returns the numbers stored under that member's master,
        /// together with the master's ID. The defaults "" and 0 remain when the partner has no
        /// vdamasterkunde row or its master has no number row. Only the first row is read.
        /// </summary>
        public static void FindeNummerNachGPID(int GPid, out string EmpfängerNr, out string SenderNr, out int Mastergpid)
        {
            EmpfängerNr = "";
            SenderNr = "";
            Mastergpid = 0;
            using (DataReaderEx RR = User.Current.Datenbankverbindung.getResultReaderEx("SELECT z.kundeID,z.kundennr,z.lieferantennr FROM vda4905gpzuordnung z JOIN vdamasterkunde m ON m.masterid=z.kundeID AND m.kundeid=" + GPid.ToString()))
                if (RR.Read())
                {
                    EmpfängerNr = RR.GetNullsafeString("kundennr");
                    SenderNr = RR.GetNullsafeString("lieferantennr");
                    Mastergpid = RR.GetInt32("kundeID");
                }
        }
        public static void FindeNummerNachMasterGPID(int Mastergpid, out string KundenNr, out string LieferantenNr)
        {
            KundenNr = "";
            LieferantenNr = "";
            // Reads the row keyed directly by Mastergpid, with no join to vdamasterkunde. A member
            // ID returns numbers only if a row is stored under that ID itself.
            using (DataReaderEx RR = User.Current.Datenbankverbindung.getResultReaderEx("SELECT kundennr,lieferantennr FROM vda4905gpzuordnung WHERE kundeID=" + Mastergpid.ToString()))
                if (RR.Read())
                {
                    KundenNr = RR.GetNullsafeString("kundennr");
                    LieferantenNr = RR.GetNullsafeString("lieferantennr");
                }
        }

        /// <summary>
        /// The inverse of Einheit2Kurzzeichen. The code is trimmed and upper-cased first, so " kg "
        /// matches "KG". An unknown code sets Found to false and still returns the ID 32 unit, the
        /// same fallback the reverse mapping uses. A null Kurzzeichen throws at Trim.
        /// </summary>
        public static Einheit Kurzzeichen2Einheit(string Kurzzeichen, out bool Found)
        {
            Found = true;
            string EH = Kurzzeichen.Trim().ToUpper();
            if (EH == "ST")
                return EinheitenTabelle.GetEinheitByID(32);
            if (EH == "M")
                return EinheitenTabelle.GetEinheitByID(6);
            if (EH == "M2")
                return EinheitenTabelle.GetEinheitByID(23);
            if (EH == "M3")
                return EinheitenTabelle.GetKubikmeter();
            if (EH == "L")
                return EinheitenTabelle.GetEinheitByID(29);
            if (EH == "T")
                return EinheitenTabelle.GetEinheitByID(20);
            if (EH == "KG")
                return EinheitenTabelle.GetEinheitByID(19);
            if (EH == "KM")
                return EinheitenTabelle.GetEinheitByID(7);
            Found = false;
            return EinheitenTabelle.GetEinheitByID(32);
        }
        /// <summary>
        /// Holds one shipment counter per partner and year. A missing row returns 0, the same value
        /// as a stored 0.
        /// </summary>
        public static int LadeGPSendungsnummer(int GPid, int Jahr)
        {
            using (DataReaderEx RR = User.Current.Datenbankverbindung.getResultReaderEx("SELECT sendung FROM vda4913snum WHERE kundeID=" + GPid.ToString() + " AND jahr=" + Jahr.ToString()))
                if (RR.Read())
                    return RR.GetInt32("sendung");
            return 0;
        }
        /// <summary>
        /// Keys the list by year. SortedList.Add throws ArgumentException on a repeated key, so
        /// this relies on at most one row per partner and year, which SpeichereGPSendungsnummer
        /// keeps by deleting before it inserts.
        /// </summary>
        public static SortedList<int, int> LadeGPSendungsnummern(int GPid)
        {
            SortedList<int, int> list = new SortedList<int, int>();
            using (DataReaderEx RR = User.Current.Datenbankverbindung.getResultReaderEx("SELECT sendung,jahr FROM vda4913snum WHERE kundeID=" + GPid.ToString()))
                while (RR.Read())
                    list.Add(RR.GetInt32("jahr"), RR.GetInt32("sendung"));
            return list;
        }
        /// <summary>
        /// Holds one transfer number per partner, with 0 when none is stored.
        /// </summary>
        public static int LadeGPÜbertragungsnummer(int GPid)
        {
            using (DataReaderEx RR = User.Current.Datenbankverbindung.getResultReaderEx("SELECT uenum FROM vda4913uenum WHERE kundeID=" + GPid.ToString()))
                if (RR.Read())
                    return RR.GetInt32("uenum");
            return 0;
        }
        public static void LöscheGPSendungsnummer(int ÜbertragungsNr, int GPid, int Jahr)
        {
            //Aktuellste löschen
            DatabaseLibrary.DB_Connection Con = User.Current.Datenbankverbindung;
            // Steps the counter back by one only when the stored value equals ÜbertragungsNr, and
            // leaves any other value untouched. Example: stored 5 and called with 5 becomes 4,
            // while called with 4 it stays 5.
            Con.nonquery("UPDATE vda4913snum SET sendung = " + (ÜbertragungsNr - 1).ToString() + " WHERE kundeID=" + GPid.ToString() + " AND jahr=" + Jahr.ToString() + " AND sendung=" + ÜbertragungsNr.ToString());
            // Stepping back from 1 leaves a 0, and this removes that row so a later
            // LadeGPSendungsnummer reads no row rather than a stored 0.
            if (ÜbertragungsNr == 1)
                Con.nonquery("DELETE FROM vda4913snum WHERE sendung=0 AND kundeID=" + GPid.ToString() + " AND jahr=" + Jahr.ToString());
        }
        public static void LöscheGPZuordnung(Geschäftspartner.Geschäftspartner Kunde, int Masternummer)
        {
            // Removes only the row where this partner is the member (kundeid). Rows naming it as
            // masterid stay, so calling this on a master leaves its members pointing to it.
            User.Current.Datenbankverbindung.nonquery("DELETE FROM vdamasterkunde WHERE kundeid=" + Kunde.ID.ToString());
            Kunde.History.OnUpdateValue(Sprachtools.Translate("VDA Master"), Masternummer, "");
            Kunde.History.Save();
        }
        /// <summary>
        /// Makes NeuerMaster the master of the group it currently belongs to. ID 0, or already
        /// being master, returns without change. If NeuerMaster belongs to another master, that
        /// master's data and member rows are moved over to it. If it has no vdamasterkunde row at
        /// all, it gets a row that makes it its own master.
        /// </summary>
        public static void SetMaster(Kunden NeuerMaster)
        {
            DatabaseLibrary.DB_Connection DB = User.Current.Datenbankverbindung;
            if (NeuerMaster.ID == 0)
                return;

            //Aktuellen Master suchen
            string Q = "SELECT master.kundenid AS MasterID,master.nummer AS MNr FROM vdamasterkunde v JOIN kunden master ON v.masterid = master.kundenid WHERE kundeid = " + NeuerMaster.ID.ToString();
            List<int> Nichtmaster = new List<int>();
            int AlteMasterMnr = 0, AltMasterID = 0;
            bool FoundAlterMaster = false;
            // Only the first row's master counts as the old master. If that master is NeuerMaster
            // itself, the method returns before anything is written.
            using (DataReaderEx RR = DB.getResultReaderEx(Q))
                while (RR.Read())
                {
                    if (!FoundAlterMaster)
                    {
                        AltMasterID = RR.GetInt32("MasterID");
                        AlteMasterMnr = RR.GetInt32("MNr");
                    }
                    if (!FoundAlterMaster && (AltMasterID == NeuerMaster.ID))
                        return;
                    Nichtmaster.Add(RR.GetInt32("MasterID"));
                    FoundAlterMaster = true;
                }
            // Q2 leaves out the old master because the first query already added it. NeuerMaster
            // is a member of the old master, so it is collected here too and also gets a history
            // entry.
            if (FoundAlterMaster && DatensatzToolkit.IsValidID(AltMasterID))
            {
                //Alle Nichtmaster zum Master erfassen
                string Q2 = "SELECT k.kundenid,k.nummer  FROM vdamasterkunde v JOIN kunden k ON v.kundeid = k.kundenid WHERE masterid = " + AltMasterID.ToString() +" AND kundeid NOT IN("+AltMasterID.ToString() +")";
                using (DataReaderEx RR = DB.getResultReaderEx(Q2))
                    while (RR.Read())
                        Nichtmaster.Add(RR.GetInt32("kundenid"));
            }
            if (FoundAlterMaster)
            {
                //Alle AND drüber schieben
                DB.nonquery("UPDATE vda4905artikelzuordnung SET kundenid=" + NeuerMaster.ID.ToString() + " WHERE kundenid=" + AltMasterID.ToString());
                DB.nonquery("UPDATE vda4905gpzuordnung SET kundeid=" + NeuerMaster.ID.ToString() + " WHERE kundeid=" + AltMasterID.ToString());
                DB.nonquery("UPDATE vda4905uenummer SET kundeid=" + NeuerMaster.ID.ToString() + " WHERE kundeid=" + AltMasterID.ToString());
                DB.nonquery("UPDATE vda4913datensatz SET kundeid=" + NeuerMaster.ID.ToString() + " WHERE kundeid=" + AltMasterID.ToString());
                DB.nonquery("UPDATE vda4913snum SET kundeid=" + NeuerMaster.ID.ToString() + " WHERE kundeid=" + AltMasterID.ToString());
                DB.nonquery("UPDATE vda4913uenum SET kundeid=" + NeuerMaster.ID.ToString() + " WHERE kundeid=" + AltMasterID.ToString());
                DB.nonquery("UPDATE verladung SET kundeid=" + NeuerMaster.ID.ToString() + " WHERE kundeid=" + AltMasterID.ToString());
                // Repoints every member row. The old master's self-row becomes a normal member
                // row, and NeuerMaster's own row now points to itself, which makes it the master.
                DB.nonquery("UPDATE vdamasterkunde SET masterid=" + NeuerMaster.ID.ToString() + " WHERE masterid=" + AltMasterID.ToString());

                //Alle Nichtmaster updaten
                foreach (int i in Nichtmaster)
                {
                    Kunden Kunde = new Kunden(i);
                    // Logs the old master's number, then the new one, for each collected ID. Each
                    // Kunden object is loaded fresh by ID.
                    Kunde.History.OnUpdateValue(Sprachtools.Translate("VDA Master"), AlteMasterMnr, NeuerMaster.Nummer);
                    Kunde.History.Save();
                }
            }
            else
            {
                //Eintrag über NeuMaster einfügen
                bool Fehler = true;
                DB.BeginTransaction();
                try
                {
                    // Deleting first means the insert leaves exactly one self-pointing row for
                    // NeuerMaster.
                    DB.nonquery("DELETE FROM vdamasterkunde WHERE kundeid=" + NeuerMaster.ID.ToString());
                    DB.nonquery("INSERT INTO vdamasterkunde (kundeid,masterid) VALUES (" + NeuerMaster.ID.ToString() + "," + NeuerMaster.ID.ToString() + ")");
                    NeuerMaster.History.OnUpdateValue(Sprachtools.Translate("VDA Master"), "", NeuerMaster.Nummer);
                    NeuerMaster.History.Save();
                    DB.Commit();
                    Fehler = false;
                }
                finally
                {
                    // Fehler stays true when anything before Commit throws, so the work is rolled
                    // back. The exception still propagates to the caller.
                    if (Fehler)
                        DB.Rollback();
                }
            }
        }
        /// <summary>
        /// Adds Nichtmasterkunde to the group of an existing master. It returns silently if both
        /// IDs are equal or if Masterkunde is not a masterid in any row. It also returns if
        /// Nichtmasterkunde is a master itself, which keeps groups one level deep.
        /// </summary>
        public static void SetMaster(Kunden Nichtmasterkunde, Kunden Masterkunde)
        {
            DatabaseLibrary.DB_Connection DB = User.Current.Datenbankverbindung;
            if (Nichtmasterkunde.ID == Masterkunde.ID)
                return;
            //Check ob Kunde1 überhaupt ein Masterkunde ist
            using (DataReaderEx RR = DB.getResultReaderEx("SELECT masterid FROM vdamasterkunde WHERE masterid=" + Masterkunde.ID.ToString()))
                if (!RR.Read())
                    return;
            //Check ob Kunde2 ein Masterkunde ist
            using (DataReaderEx RR = DB.getResultReaderEx("SELECT masterid FROM vdamasterkunde WHERE masterid=" + Nichtmasterkunde.ID.ToString()))
                if (RR.Read())
                    return;
            //Zuordnung setzen
            bool Fehler = true;
            DB.BeginTransaction();
            try
            {
                // Replaces any earlier membership, so the customer belongs to one master
                // afterward.
                DB.nonquery("DELETE FROM vdamasterkunde WHERE kundeid=" + Nichtmasterkunde.ID.ToString());
                DB.nonquery("INSERT INTO vdamasterkunde (kundeid,masterid) VALUES (" + Nichtmasterkunde.ID.ToString() + "," + Masterkunde.ID.ToString() + ")");
                Nichtmasterkunde.History.OnUpdateValue(Sprachtools.Translate("VDA Master"), "", Masterkunde.Nummer);
                Nichtmasterkunde.History.Save();
                DB.Commit();
                Fehler = false;
            }
            finally
            {
                if (Fehler)
                    DB.Rollback();
            }
        }
        public static bool SpeichereGPSendungsnummer(int ÜbertragungsNr, int GPid, int Jahr)
        {
            DatabaseLibrary.DB_Connection Con = User.Current.Datenbankverbindung;
            try
            {
                Con.BeginTransaction();
                // Delete-then-insert keeps one row per partner and year. Any exception, including
                // one from BeginTransaction, is rolled back and reported as false instead of
                // thrown.
                Con.nonquery("DELETE FROM vda4913snum WHERE kundeID=" + GPid.ToString() + " AND jahr=" + Jahr.ToString());
                Con.nonquery("INSERT INTO vda4913snum (kundeID,jahr,sendung) VALUES (" + GPid.ToString() + "," + Jahr.ToString() + "," + ÜbertragungsNr.ToString() + ")");
                Con.Commit();
            }
            catch
            {
                Con.Rollback();
                return false;
            }
            return true;
        }
        public static bool SpeichereGPÜbertragungsnummer(int GPid, int ÜbertragungsNr)
        {
            DatabaseLibrary.DB_Connection Con = User.Current.Datenbankverbindung;
            try
            {
                Con.BeginTransaction();
                // The same delete-then-insert pattern, here keeping one transfer-number row per
                // partner.
                Con.nonquery("DELETE FROM vda4913uenum WHERE kundeID=" + GPid.ToString());
                Con.nonquery("INSERT INTO vda4913uenum (kundeID,uenum) VALUES (" + GPid.ToString() + "," + ÜbertragungsNr.ToString() + ")");
                Con.Commit();
            }
            catch
            {
                Con.Rollback();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sets the customer and supplier numbers of a master. IDs of 2 or less return true without
        /// any change. Everything else runs in one transaction, and any exception rolls back and
        /// returns false.
        /// </summary>
        public static bool SpeichereMasterGPZuordnung(Kunden MasterNeu, string KundenNr, string LieferantenNr)
        {
            DatabaseLibrary.DB_Connection Con = User.Current.Datenbankverbindung;
            if (MasterNeu.ID <= 2)
                return true;
            Con.BeginTransaction();
            try
            {
                //Alle Lücken löschen
                Con.nonquery("UPDATE vda4905gpzuordnung SET kundennr='' WHERE kundennr='" + DbTools.Escape(KundenNr) + "'");
                //Alte Zuordnung löschen
                string Q = "SELECT gp.kundenNr, gp.lieferantenNr, vda.kundeID  FROM vda4905gpzuordnung gp JOIN vdamasterkunde vda ON vda.masterid = gp.kundeID JOIN kunden k ON vda.kundeid = k.kundenID WHERE(gp.kundennr = '' AND gp.lieferantennr = '') OR gp.kundeID = " + MasterNeu.ID.ToString();
                List<int> Nichtmaster = new List<int>();
                string AlteKundennr = "", AlteLieferantennr = "";
                int AltMasterID = 0;
                bool FoundAlter = false;
                // The query collects the member IDs of every group whose number row is now empty,
                // plus the members of MasterNeu, including each master's self-row. The old numbers
                // logged for all of them come from the first row only.
                using (DataReaderEx RR = Con.getResultReaderEx(Q))
                    while (RR.Read())
                    {
                        if (!FoundAlter)
                        {
                            AlteKundennr = RR.GetString("KundenNr");
                            AlteLieferantennr = RR.GetString("lieferantenNr");
                        }
                        AltMasterID = RR.GetInt32("kundeID");
                        Nichtmaster.Add(AltMasterID);
                        FoundAlter = true;
                    }
                foreach (int i in Nichtmaster)
                {
                    Kunden Kunde = new Kunden(i);
                    Kunde.History.OnUpdateValue(Sprachtools.Translate("VDA-Empfängernummer"), AlteKundennr, "");
                    Kunde.History.OnUpdateValue(Sprachtools.Translate("VDA-Sendernummer"), AlteLieferantennr, "");
                    Kunde.History.Save();
                }
                // Deletes the rows whose members were just logged, including MasterNeu's previous
                // row. This way the insert below cannot create a second row for it.
                Con.nonquery("DELETE FROM vda4905gpzuordnung WHERE (kundennr='' AND lieferantennr='') OR kundeID=" + MasterNeu.ID.ToString());
                //Neue Zuordnung hinzufügen
                if (!string.IsNullOrEmpty(KundenNr) || !string.IsNullOrEmpty(LieferantenNr))
                {
                    Con.nonquery("INSERT INTO VDA4905gpzuordnung (kundeID,kundennr,lieferantennr) VALUES (" + MasterNeu.ID.ToString() + ",'" + DbTools.Escape(KundenNr) + "','" + DbTools.Escape(LieferantenNr) + "')");
                    foreach (int i in Nichtmaster)
                    {
                        Kunden Kunde = new Kunden(i);
                        Kunde.History.OnUpdateValue(Sprachtools.Translate("VDA-Empfängernummer"), "", KundenNr);
                        Kunde.History.OnUpdateValue(Sprachtools.Translate("VDA-Sendernummer"), "", LieferantenNr);
                        Kunde.History.Save();
                    }
                }
                Con.Commit();
            }
            catch (Exception)
            {
                Con.Rollback();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Removes KundeAlt's master role. If it has other members, the first member the query
        /// returns becomes master and takes over its data, and KundeAlt becomes a member of it.
        /// Without other members, its VDA rows are deleted instead. Returns the new master's ID, or
        /// 0 when there was none. Errors roll back and are rethrown.
        /// </summary>
        public static int Unmaster(Geschäftspartner.Geschäftspartner KundeAlt)
        {
            if (KundeAlt.ID == 0)
                return 0;
            int TmpMasterID = 0;
            DatabaseLibrary.DB_Connection Con = User.Current.Datenbankverbindung;
            Con.BeginTransaction();
            try
            {
                //Aktuellen Master suchen
                string Q = "SELECT k.kundenid,k.nummer  FROM vdamasterkunde v JOIN kunden k ON v.kundeid = k.kundenid WHERE masterid = " + KundeAlt.ID.ToString() + " AND kundeid <> " + KundeAlt.ID.ToString();
                List<int> Nichtmaster = new List<int>();
                int AlteMasterMnr = 0;
                bool FoundAlterMaster = false;
                using (DataReaderEx RR = Con.getResultReaderEx(Q))
                    while (RR.Read())
                    {
                        if (!FoundAlterMaster)
                        {
                            TmpMasterID = RR.GetInt32("kundenid");
                            AlteMasterMnr = RR.GetInt32("nummer");
                        }
                        Nichtmaster.Add(RR.GetInt32("kundenid"));
                        FoundAlterMaster = true;
                    }
                if (FoundAlterMaster)
                {
                    //Alle AND drüber schieben
                    Con.nonquery("UPDATE vda4905artikelzuordnung SET kundenid=" + TmpMasterID.ToString() + " WHERE kundenid=" + KundeAlt.ID.ToString());
                    Con.nonquery("UPDATE vda4905gpzuordnung SET kundeid=" + TmpMasterID.ToString() + " WHERE kundeid=" + KundeAlt.ID.ToString());
                    Con.nonquery("UPDATE vda4905uenummer SET kundeid=" + TmpMasterID.ToString() + " WHERE kundeid=" + KundeAlt.ID.ToString());
                    Con.nonquery("UPDATE vda4913datensatz SET kundeid=" + TmpMasterID.ToString() + " WHERE kundeid=" + KundeAlt.ID.ToString());
                    Con.nonquery("UPDATE vda4913snum SET kundeid=" + TmpMasterID.ToString() + " WHERE kundeid=" + KundeAlt.ID.ToString());
                    Con.nonquery("UPDATE vda4913uenum SET kundeid=" + TmpMasterID.ToString() + " WHERE kundeid=" + KundeAlt.ID.ToString());
                    Con.nonquery("UPDATE verladung SET kundeid=" + TmpMasterID.ToString() + " WHERE kundeid=" + KundeAlt.ID.ToString());
                    // Repointing by masterid also turns KundeAlt's self-row into a member row
                    // under TmpMasterID and makes TmpMasterID's row point to itself.
                    Con.nonquery("UPDATE vdamasterkunde SET masterid=" + TmpMasterID.ToString() + " WHERE masterid=" + KundeAlt.ID.ToString());
                    foreach (int i in Nichtmaster)
                    {
                        Kunden Kunde = new Kunden(i);
                        Kunde.History.OnUpdateValue(Sprachtools.Translate("VDA Master"), KundeAlt.Nummer, AlteMasterMnr);
                        Kunde.History.Save();
                    }
                    
                }
                else
                {
                    // Removes the rows of five VDA tables plus every vdamasterkunde row that names
                    // KundeAlt as master.
                    Con.nonquery("DELETE FROM vda4905artikelzuordnung WHERE kundenid=" + KundeAlt.ID.ToString());
                    Con.nonquery("DELETE FROM vda4905gpzuordnung WHERE kundeid=" + KundeAlt.ID.ToString());
                    Con.nonquery("DELETE FROM vda4905uenummer WHERE kundeid=" + KundeAlt.ID.ToString());
                    Con.nonquery("DELETE FROM vda4913snum WHERE kundeid=" + KundeAlt.ID.ToString());
                    Con.nonquery("DELETE FROM vda4913uenum WHERE kundeid=" + KundeAlt.ID.ToString());
                    Con.nonquery("DELETE FROM vdamasterkunde WHERE masterid=" + KundeAlt.ID.ToString());
                }
                // Logs the end of KundeAlt's master role in both branches, before Commit, so the
                // history save is rolled back with everything else on failure.
                KundeAlt.History.OnUpdateValue(Sprachtools.Translate("VDA Master"), KundeAlt.Nummer, "");
                KundeAlt.History.Save();
                Con.Commit();
            }
            catch
            {
                Con.Rollback();
                throw;
            }
            return TmpMasterID;
        }
    }

    /// <summary>
    /// A value holder for one partner's VDA entry. Its public fields are set once by the
    /// constructor and have no checks.
    /// </summary>
    public class VDAGPDatensatz
    {
        public bool Master;
        public int KundenID;
        public int MasterID;
        public int MasterKundenNr;
        public string Bezeichnung;
        public string EmpfängerNr;
        public string SenderNr;
        /// <summary>
        /// MasterKnr, the last argument, fills MasterKundenNr. Every other argument goes to the
        /// field with its own name.
        /// </summary>
        public VDAGPDatensatz(bool Master, int KundenID, int MasterID, string Bezeichnung, string EmpfängerNr, string SenderNr, int MasterKnr)
        {
            this.Master = Master;
            this.MasterID = MasterID;
            this.KundenID = KundenID;
            this.Bezeichnung = Bezeichnung;
            this.EmpfängerNr = EmpfängerNr;
            this.SenderNr = SenderNr;
            this.MasterKundenNr = MasterKnr;
        }
    }
}
