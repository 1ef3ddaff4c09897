using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DatabaseLibrary;
using System.Diagnostics;

namespace BelegeModul
{
    /// <summary>
    /// Verwaltet bei der Abrufbelegung den Zusammenhang eines Abrufpositionen mit den verbundenen 
    /// Hauptbelegpositionen (Bestellung) und den Abruf-Folgebelegpositionen (Lieferschein)
    /// Der Vorgabgerverweis VorgaengerArtikelPositionenID ist bei Abrufen nicht gesetzt.
    /// Bei Änderungen der Menge von Hauptbelegpositionen (Bestellungneue Menge gegenüber abgerufener Menge) bzw EK-Positionen (Lieferschein: 
    /// Menge gegenüber der bisher gelieferten Menge wird die Abgerufene Menge geändert
    /// </summary>
    public class BelegkettenPos
    {
        /// <summary>
        /// Hauptbelegposition ArtikelPositionID (Bestellung)
        /// Folgebelegposition BelegID (Lieferschein, Rechnung) (Spätestens existiert bei der 
        /// zweiten Folgepositionssuchen wieder eine Folgebelegpostion).
        /// </summary>
        public System.Collections.Generic.Dictionary<int, int> dictHB = new System.Collections.Generic.Dictionary<int, int>();
        /// <summary>
        /// Folgebelegpositionen (Lieferschein) ArtikelPositionID, BelegID
        /// </summary>
        public System.Collections.Generic.Dictionary<int, int> dictFB = new System.Collections.Generic.Dictionary<int, int>();

        private DB_Connection dbConn = null;
        public int belegID;

        public BelegkettenPos(DB_Connection DbConn)
        {
            dbConn = DbConn;
        }

        /// <summary>
        /// Removing an ID that is not present is a no-op, so callers need not check first.
        /// </summary>
        internal void Remove_HBPos(int HBPositionID)
        {
            if (dictHB.ContainsKey(HBPositionID))
                dictHB.Remove(HBPositionID);
        }
        internal void Remove_FBPos(int FBPositionID)
        {
            if (dictFB.ContainsKey(FBPositionID))
                dictFB.Remove(FBPositionID);
        }
        /// <summary>
        /// Rebuilds both dictionaries from scratch for one main-document position; BelegID,
        /// HBPositionID and FBPositionID are concatenated into the SQL as numbers.
        /// </summary>
        internal void GetPosList(int BelegID, int HBPositionID, int FBPositionID)
        {
            this.belegID = BelegID;
            // Finde FolgeBelegPositionen
            // Folgemerkmal: die .Beleg_VorgaengerPosition, 
            // Lieferscheinpositionen verweißen i die Bestellung mit .BestellungArtikelPositionenID (NULL) .BestellungVorgaengerID 
            // Rechnungspositionen verweißen wieder mit .Beleg_VorgaengerPosition auf den Lieferschein
            DatabaseLibrary.ZephirDataTable FolgeBelegPositionen = new ZephirDataTable(dbConn,
                "SELECT e.EinkaufArtikelPositionenID AS E_APosID,e.VorgaengerPositionID AS E_VPosID,e.BelegID,\r\n"+
                " b2.BestellungArtikelPositionenID AS FAB_BAPID,b2.BestellungID AS BelegID2\r\n"+
                " FROM bestellungartikelpositionen b\r\n"+
                " JOIN einkaufartikelpositionen e ON b.BestellungArtikelPositionenID=e.BestellungArtikelPositionenID\r\n"+
                " JOIN einkaufbeleg g ON g.BelegID=e.BelegID\r\n"+
                " LEFT JOIN bestellungartikelpositionen b2 ON b2.VorgaengerArtikelPositionenID=e.BestellungArtikelPositionenID AND e.BelegID=b2.BestellungID\r\n" +
                " WHERE b.BestellungID=" + BelegID + " AND b.BestellungArtikelPositionenID=" + HBPositionID);


            // FolgeBelegPositionen: 5 Spalten: E_APosID,E_VPosID,BelegID,FAB_BAPID,BelegID2
            dictFB.Clear();
            // The chain walk starts at the given delivery-note position and follows E_VPosID back
            // through earlier purchase positions; a zero predecessor ends it, and a position not
            // found in the result ends it too.
            int sPosID = FBPositionID;
            while( FolgeBelegPositionen.Locate("E_APosID",sPosID.ToString()))
            {
                // Add throws if a position turns up twice, so a predecessor cycle in the data
                // aborts the walk with an exception instead of looping forever.
                dictFB.Add(sPosID, FolgeBelegPositionen.GetInt32("BelegID"));
                sPosID= FolgeBelegPositionen.GetNullsafeInt("E_VPosID");
                if(sPosID==0) 
                    break;
            }

            // Finde HauptBelegPositionen
            DatabaseLibrary.ZephirDataTable HauptBelegPositionen = new DatabaseLibrary.ZephirDataTable(dbConn,
                "SELECT b.BestellungArtikelPositionenID AS E_APosID,b.BestellungID AS BelegID\r\n" +
                " FROM einkaufbeleg g\r\n" +
                " JOIN bestellungartikelpositionen b ON b.BestellungID=g.BelegID\r\n"+
                 " WHERE g.BelegID=" + BelegID + " AND (b.BestellungArtikelPositionenID=" + HBPositionID +
                        " OR b.VorgaengerArtikelPositionenID=" + HBPositionID + ")");
            // dictHB gets the main position itself plus any position whose
            // VorgaengerArtikelPositionenID points to it, all within the same main document.
            dictHB.Clear();
            HauptBelegPositionen.First();
            while(!HauptBelegPositionen.EOF)
            {
                dictHB.Add(HauptBelegPositionen.GetInt32("E_APosID"), HauptBelegPositionen.GetInt32("BelegID"));
                HauptBelegPositionen.Next();
            }

            // Then main-document positions that were created from a purchase position of this
            // chain (FAB_BAPID set by the LEFT JOIN) are added as well; an ID already present is
            // kept only once.
            FolgeBelegPositionen.First();
            while (!FolgeBelegPositionen.EOF)
            {
                // GetNullsafeInt turns the NULL from an unmatched LEFT JOIN into 0, which is taken
                // to mean no such position.
                int bapID = FolgeBelegPositionen.GetNullsafeInt("FAB_BAPID");
                if (bapID != 0)
                {
                    dictHB[FolgeBelegPositionen.GetInt32("FAB_BAPID")] = FolgeBelegPositionen.GetInt32("BelegID2");
                }
                FolgeBelegPositionen.Next();
            }
        }

        /// <summary>
        /// HBPos: bestellungartikelpositionen.fpAbgerufeneMenge wird mit abgerufener Menge ergänzt (kann auch negativ sein)
        /// FBPos: einkaufartikelpositionen.fpAbgerufeneMenge wird mit abgerufener Menge ergänzt (kann auch negativ sein)
        /// </summary>
        /// <param name="Menge"></param>
        /// <returns></returns>
        internal bool Update_AbgerufeneMenge(decimal Menge)
        {
            // All updates run in one transaction so main and follow-up positions stay consistent;
            // on any failure everything is rolled back and false is returned. Menge is added, so a
            // negative value reduces the called-off quantity.
            IDbTransaction t = dbConn.BeginTransaction();
            try{
                // With both dictionaries empty only an empty transaction is committed and true is
                // returned, so GetPosList must run first.
                if( dictHB.Count>0)
                {
                    foreach(int pos in dictHB.Keys)
                    {
                        dbConn.nonquery("UPDATE bestellungartikelpositionen SET fpAbgerufeneMenge=fpAbgerufeneMenge+"+DatabaseLibrary.DbTools.ValueToDBValue( Menge)+
                            " WHERE BestellungArtikelPositionenID="+pos);
                    }
                }
                if( dictFB.Count>0)
                {
                    foreach( int pos in dictFB.Keys)
                    {
                        dbConn.nonquery("UPDATE einkaufartikelpositionen SET fpAbgerufeneMenge=fpAbgerufeneMenge+"+DatabaseLibrary.DbTools.ValueToDBValue(Menge)+
                            " WHERE EinkaufArtikelPositionenID="+pos);
                    }
                }
                t.Commit();
                return true;

            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
                t.Rollback();
                return false;
            }



        }

        /// <summary>
        /// HBPos: bestellungartikelpositionen.fpInRechnung wird mit MengeEinkaufspos ergänzt (kann auch negativ sein)
        /// FBPos: einkaufartikelpositionen.fpInRechnung wird mit MengeEinkaufspos ergänzt (kann auch negativ sein)
        /// </summary>
        /// <param name="Menge"></param>
        /// <returns></returns>
        internal bool Update_InRechnung(decimal Menge)
        {
            // Same pattern as Update_AbgerufeneMenge, but for the invoiced quantity fpInRechnung;
            // with Menge 5 and 3 positions in the dictionaries, each of the 3 rows grows by 5.
            IDbTransaction t = dbConn.BeginTransaction();
            try
            {
                if (dictHB.Count > 0)
                {
                    foreach (int pos in dictHB.Keys)
                    {
                        dbConn.nonquery("UPDATE bestellungartikelpositionen SET fpInRechnung=fpInRechnung+" + DatabaseLibrary.DbTools.ValueToDBValue(Menge) +
                            " WHERE BestellungArtikelPositionenID=" + pos);
                    }
                }
                if (dictFB.Count > 0)
                {
                    foreach (int pos in dictFB.Keys)
                    {
                        dbConn.nonquery("UPDATE einkaufartikelpositionen SET fpInRechnung=fpInRechnung+" + DatabaseLibrary.DbTools.ValueToDBValue( Menge) +
                            " WHERE EinkaufArtikelPositionenID=" + pos);
                    }
                }
                t.Commit();
                return true;

            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
                t.Rollback();
                return false;
            }
        }
    }
}
