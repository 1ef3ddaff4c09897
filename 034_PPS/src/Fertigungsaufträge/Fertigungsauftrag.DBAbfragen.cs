/*
 * Static database queries for production orders: reserved stock planning entries for an article,
 * which scheduling options apply across an order's sub-order tree, the target and good quantity of
 * a position's sub-order, the topmost root order, and the order status. Each method builds its SQL
 * by concatenating IDs into the query text and reads it through User.Current.Datenbankverbindung.
 * The methods keep no state between calls, so each can be called on its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WindowsControlLibrary;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Benutzerverwaltung;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using WindowsControlLibrary.Interfaces;
using PPS.Planung.Technologien;
using System.Data.SqlClient;
using WaWi.Artikel.Artikelstamm;
using DatabaseLibrary.Base;
using Logistik;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Artikel;
using System.Security.Cryptography;
using System.Runtime.Remoting.Lifetime;
using System.Windows.Forms;

namespace PPS.Fertigungsaufträge
{
    public partial class Fertigungsauftrag:ILockableDatensatz, ICustomizedRecord, IFertigungsauftrag
    {
        /// <summary>
        /// Mode values that overlap: KEIN_HEADER and NICHT_SPEICHERN are both 0, and TERMINIEREN
        /// and POSITIONEN_UND_UA_SPEICHERN are both 1, so a value only means something next to the
        /// parameter it is passed to.
        /// </summary>
        public static int EINSTEUERN = 2;

        public static int KEIN_HEADER = 0;

        public static int NICHT_SPEICHERN = 0;

        public static int NUR_POSITIONEN_SPEICHERN = 2;

        public static int POSITIONEN_UND_UA_SPEICHERN = 1;

        public static int TERMINIEREN = 1;

       

/// <summary>
/// Liefert eine Liste aller Lagerplanungseinträge zu einem Artikel, sortiert nach Datum aufsteigend.
/// Sollte der Lagerbereich nicht gefüllt sein, bekommt man alle Lagerplanungseinträge über alle Lagerbereiche.
/// </summary>
/// <param name="Artikel">Der zu untersuchende Artikel</param>
/// <param name="Lager">Der zu untersuchende Lagerbereich</param>
/// <returns>Liste mit Lagerplanungseinträgen, sortiert nach Datum</returns>
public static List<Lagerplanung> GetLagerPlanung(WaWi.Artikel.Artikelstamm.Artikel Artikel, Lager Lager, Boolean NachStartDatumSortieren)
{
    try
    {

        List<Lagerplanung> lagerplanungsListe = new List<Lagerplanung>();
        // A null article skips the query and returns an empty list.
        if (Artikel != null)
        {
            String zuVerarbeitendeSQLbefehlsgruppe;
            if (NachStartDatumSortieren)
            {
                // The sort date falls back in order: wish start, then dispatch date, then creation
                // date, then the planning term. Entries with no linked order get NULL for every
                // order column from the LEFT JOIN and so sort by lp.datetermin.
                zuVerarbeitendeSQLbefehlsgruppe = "SELECT lagerplanungID FROM (SELECT IF (fa.datewunschstart IS NULL, IF (fa.dateeingesteuert IS NULL, IF (fa.dateangelegt IS NULL, lp.datetermin, fa.dateangelegt), fa.dateeingesteuert), fa.dateWunschstart) AS dateStart, lp.lagerplanungid FROM lagerplanung lp LEFT JOIN Fertigungsauftrag fa ON lp.FertigungsauftragID = fa.AuftragID";

                if (Lager != null)
                {
                    // With a store, only entries whose storage place lies in an area of location
                    // Lager.ID are kept; without one, no join is added and every location counts.
                    zuVerarbeitendeSQLbefehlsgruppe += " JOIN lagerplatz lplatz ON lplatz.lagerplatzid=lp.lagerplatzid JOIN lagerbereich lb ON lplatz.lagerbereichID=lb.lagerbereichid AND lb.lagerortid=" + Lager.ID.ToString();
                }

                // Only reserved entries are returned. LagerplanungID breaks ties so entries with
                // the same date keep a fixed order.
                zuVerarbeitendeSQLbefehlsgruppe += (" WHERE lp.VariantenID=" + Artikel.VariantenID.ToString() + " AND lp.ePlanungstyp=" + LagerplanungsTyp.Reserviert.ID.ToString() + ") AS tabelle ORDER BY dateStart ASC, lagerplanungID ASC");

            }
            else
            {
                zuVerarbeitendeSQLbefehlsgruppe = "SELECT lp.LagerplanungID FROM Lagerplanung lp";

                if (Lager != null)
                {
                    zuVerarbeitendeSQLbefehlsgruppe += " JOIN lagerplatz lplatz ON lplatz.lagerplatzid=lp.lagerplatzid JOIN lagerbereich lb ON lplatz.lagerbereichID=lb.lagerbereichid AND lb.lagerortid=" + Lager.ID.ToString();
                }

                zuVerarbeitendeSQLbefehlsgruppe += (" WHERE lp.VariantenID=" + Artikel.VariantenID.ToString() + " AND lp.ePlanungstyp=" + LagerplanungsTyp.Reserviert.ID.ToString() + " ORDER BY lp.dateTermin ASC, lp.LagerplanungID ASC");

            }

                using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(zuVerarbeitendeSQLbefehlsgruppe))
                {
                    while (reader.Read())
                    {
                        // Each ID is loaded through Lagerplanung.Load, one load per row read.
                        lagerplanungsListe.Add(Lagerplanung.Load(reader.GetInt32(0)));
                    }
                }
            
        }

        return lagerplanungsListe;
    }
    catch
    {
        throw;
    }
}



        public static void GetTerminierungsEinstellungenAusDB(int FaID, out bool EnableRBZalt, out bool EnableUAterm, out bool EnableDispoAkt)
        {
            // All three flags start false and stay false if the order ID is not found.
            EnableRBZalt = false; EnableUAterm = false; EnableDispoAkt = false;
            DB_Connection DBC = User.Current.Datenbankverbindung;
            List<Int32> Relevants = new List<int>();

            using (IDataReaderEx idre = DBC.getResultReaderEx("SELECT f.auftragid, f.estatus, COUNT(b.ressourcenbelegungsid) AS cnt FROM fertigungsauftrag f LEFT JOIN ressourcenbelegung b ON b.feauid = f.auftragid WHERE f.auftragid = " + FaID.ToString() + " GROUP BY f.auftragid"))
            {
                if (!idre.Read()) return;
                // Resource bookings or a Disponiert status on the order itself already enable the
                // matching option.
                EnableRBZalt = idre.GetInt32("cnt") > 0;
                EnableDispoAkt = FertigungsauftragStatus.GetByID(idre.GetInt32("estatus")) == FertigungsauftragStatus.Disponiert;
                Relevants.Add(idre.GetInt32("auftragid"));
            }
            // Walks the sub-order tree level by level for at most 50 levels. Each round finds the
            // orders whose root is in the current set, and those become the next set. Example: A
            // has children B and C, and B has child D; round one finds B and C, round two finds D,
            // and round three finds nothing, which ends the loop.
            for (int i = 0; i < 50 && Relevants.Count > 0; i++)
            {
                string where = Relevants[0].ToString() ?? "";
                for (int j = 1; j < Relevants.Count; j++)
                {
                    where += "," + Relevants[j];
                }

                // f.auftragid<>f.root leaves out orders that are their own root, so a level is
                // never counted again as its own child.
                using (IDataReaderEx idre = DBC.getResultReaderEx("SELECT f.auftragid, f.estatus, COUNT(b.ressourcenbelegungsid) AS cnt FROM fertigungsauftrag f LEFT JOIN ressourcenbelegung b ON b.feauid = f.auftragid WHERE f.root IN (" + where + ") AND f.auftragid<>f.root GROUP BY f.auftragid"))
                {
                    Relevants.Clear();
                    while (idre.Read())
                    {
                        // Any sub-order found makes sub-order scheduling available.
                        EnableUAterm = true;
                        EnableRBZalt |= idre.GetInt32("cnt") > 0;
                        EnableDispoAkt |= FertigungsauftragStatus.GetByID(idre.GetInt32("estatus")) == FertigungsauftragStatus.Disponiert;
                        Relevants.Add(idre.GetInt32("auftragid"));
                        // Stops early once all three options are enabled, because no further row
                        // can change them.
                        if (EnableUAterm & EnableRBZalt & EnableDispoAkt) return;
                    }
                }
            }
        }

        internal static FASollUndGutmenge GetUASollUndGutmengeDB(FertigungsauftragPosition Fap)
        {
            // Only technology positions have sub-orders; any other position type returns null.
            if (Fap.Typ != FAPositionsTyp.Technologie) return null;
            // A sub-order counts as belonging to the position if it is linked by
            // TechPosMatZuordnungID or by the position ID. Only its top-level positions (no upper
            // position) are read.
            string sql =
                "SELECT f.AuftragID, f.fpsollmenge, f.fpsollmengewe, fap.fpistmengewe, fap.fpistmenge, fap.fpmehrarbeitwe, fap.fpmehrarbeit " +
                "from fertigungsauftrag f " +
                "JOIN fertigungsauftragsposition fap ON fap.auftragid = f.auftragid " +
                "WHERE fap.oberpositionid IS NULL AND (f.ParentFAPID=" + Fap.TechPosMatZuordnungID.ToString() + " OR f.ParentFAP= " + Fap.ID.ToString() + ")";
            using (IDataReaderEx idre = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (idre.Read())
                {
                    WertEinheit Gutmenge = WindowsControlLibrary.Misc.WE.GetWertEinheit(idre, "fpistmenge");
                    WertEinheit MehrArbeit = WindowsControlLibrary.Misc.WE.GetWertEinheit(idre, "fpmehrarbeit");
                    WertEinheit Sollmenge = WindowsControlLibrary.Misc.WE.GetWertEinheit(idre, "fpsollmenge");
                    // Only the first row is used. The good quantity includes extra work, e.g. an
                    // actual quantity of 8 plus extra work of 2 gives 10.
                    return new FASollUndGutmenge() { Gutmenge = Gutmenge + MehrArbeit, Sollmenge = Sollmenge, AuftragID = idre.GetNullsafeInt("AuftragID") };
                }
            }
            return null;
        }


        /// <summary>
        /// Follows root links upward until an order has no separate root. Example: D has root B, B
        /// has root A, and A has root A; the query for D gives B, B gives A, and A returns no row,
        /// so A is the result. An ID of 0 returns 0.
        /// </summary>
        public static int LoadAbsoluteRootID(int FaID)
        {
            while (FaID != 0)
            {
                using (IDataReaderEx idre = User.Current.Datenbankverbindung.getResultReaderEx("SELECT root FROM fertigungsauftrag WHERE auftragid<>root AND auftragid=" + FaID.ToString()))
                {
                    // No row, or a root of NULL or 0, means the current ID is already the top.
                    if (!idre.Read() || idre.GetNullsafeInt("root") == 0) return FaID;
                    FaID = idre.GetInt32("root");
                }
            }
            return 0;
        }

        public static FertigungsauftragStatus Status_DB(int AuftragID)
        {
            Object O = User.Current.Datenbankverbindung.getScalar("SELECT eStatus FROM fertigungsauftrag WHERE AuftragID = " + AuftragID.ToString());
            if (O != null)
            {
                return FertigungsauftragStatus.GetByID(Convert.ToInt32(O));
            }
            // When the query yields null, Abgeschlossen is returned rather than null.
            return FertigungsauftragStatus.Abgeschlossen;
        }


        public static FertigungsauftragStatus StatusAusDB(int Faid)
        {
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT estatus FROM fertigungsauftrag WHERE auftragid = " + Faid.ToString(), null))
            {
                if (reader.Read())
                {
                    return FertigungsauftragStatus.GetByID(reader.GetInt32("eStatus"));
                }
            }
            // Unlike Status_DB, a missing order returns null here, so callers must check for it.
            return null;
        }
    }
}
