/*
 * Collects per-variant stock-planning discrepancies by running a fixed series of helper steps that
 * fill temporary tables, then reading their results into BestelltVerfügtAbweichnung records. The
 * order of calls matters. The lagerplanung marker column CheckTag is reset first. The retoure
 * query later reads only rows whose marker is still 0 after the steps in between have run.
 * LV_Vergleich leaves its result in the zdtLVDiff field, which is iterated afterwards.
 * Make_BestelltVerfügtAbweichnung then appends more entries through a ref list. A small helper
 * formats a document number with its type short code.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;

namespace WaWi.Artikel.Lagerverwaltung.Konsistenzcheck
{
    public partial class Lagerkonsistenz
    {
        public BestelltVerfügtAbweichnung[] GetBestelltVerfügtAbweichnungen()
        {

            // The setup value must be exactly "1" to yield the booked-only clause on alias eb. Any
            // other value, including an empty result, leaves the filter empty. The field is set
            // before any temporary table is built.
            sqlNurAbgeschlosseneBelege = this.dbConn.gettext("SELECT bLagerbewegungBeimAbschliessen FROM wawieinrichtung") == "1" ? " AND eb.bGebucht=1" : "";

            // Rows with a negative CheckTag are deleted and all remaining rows are set to 0. Every
            // lagerplanung row therefore starts unmarked, which the CheckTag=0 filter in the
            // retoure query depends on.
            this.dbConn.nonquery("DELETE FROM lagerplanung WHERE CheckTag<0");
            this.dbConn.nonquery("UPDATE lagerplanung SET CheckTag=0");

            

            // The ordered and allocated tables are built twice, first with true, then compared by
            // _Bestellt_Verfügt_abgleichen, then rebuilt with false. The comparison sits between
            // the two passes.
            Make_TmpFaktorTabelle();
            Make_TmpBestellt(true);
            Make_TmpVerfügt(true);
            _Bestellt_Verfügt_abgleichen();

            Make_TmpBestellt(false);
            Make_TmpVerfügt(false);
            Make_TmpReserviert();
            Make_TmpRetoure();
            Make_TmpInProduktion();
            Make_TmpLagerplanung();
            Make_TmpLagervarianten();

            // The returned table is kept on the instance rather than locally. It is read only
            // after both SQL readers below have finished.
            this.zdtLVDiff = LV_Vergleich(true);

            Make_TmpDiffLagerplanung();
            Make_Tmp_BV_ohne_offene_Belege();


            List<BestelltVerfügtAbweichnung> bvAbw = new List<BestelltVerfügtAbweichnung>();

            string szSQL;

            Make_ZuoTab_LP();

            // The inner join to varianten drops any tmp_diff_lagerplanung row whose VariantenID
            // has no variant. That row produces no entry.
            using (DataReaderEx dr2 = this.dbConn.getResultReaderEx("SELECT v.VariantenID,v.aArtikelnummer,v.aBez,tv.* FROM tmp_diff_lagerplanung tv JOIN varianten v on tv.VariantenID=v.VariantenID"))
            {
                // The progress step advances once per query, before reading, not once per row.
                LagerKonsistenzForm.PerformStep();

                while (dr2.Read())
                {
                    BestelltVerfügtAbweichnung bva = new BestelltVerfügtAbweichnung();

                    bva.ArtikelID = dr2.GetInt32("VariantenID");
                    bva.Artikelnummer = dr2.GetString("aArtikelnummer");
                    bva.Bezeichnung = dr2.GetString("aBez");
                    bva.BestelltIst = dr2.GetDecimal("fpBestellt_Ist");
                    bva.BestelltSoll = dr2.GetDecimal("fpBestellt_Soll");
                    bva.VerfügtIst = dr2.GetDecimal("fpVerfuegt_Ist");
                    bva.VerfügtSoll = dr2.GetDecimal("fpVerfuegt_Soll");
                    bva.LeihSoll1 = dr2.GetDecimal("fpLeih_Soll");
                    // This source has no second lending value, so it is fixed at 0.
                    bva.LeihSoll2 = 0M;
                    bva.ReserviertIst = dr2.GetDecimal("fpReserviert_Ist");
                    bva.ReserviertSoll = dr2.GetDecimal("fpReserviert_Soll");
                    bva.InProduktionIst = dr2.GetDecimal("fpInProduktion_Ist");
                    bva.InProduktionSoll = dr2.GetDecimal("fpInProduktion_Soll");
                    bva.RetoureEKIst = dr2.GetDecimal("fpRetoureEK_Ist");
                    bva.RetoureVKIst = dr2.GetDecimal("fpRetoureVK_Ist");
                    bva.RetoureEKSoll = dr2.GetDecimal("fpRetoureEK_Soll");
                    bva.RetoureVKSoll = dr2.GetDecimal("fpRetoureVK_Soll");
                    bva.LagerplatzID = dr2.GetNullsafeInt("LagerplatzID");
                    bva.Key = LK_LP2;

                    bvAbw.Add(bva);
                }
            }

           
            // Three parts are unioned. Planning type 7 sums into the EK actual column, and type 6
            // into the VK actual column. tmp_retoure rows with RefLagerplanungID=0 supply the
            // targets, with ordered quantity becoming the EK target and allocated quantity the VK
            // target. The outer GROUP BY merges them per variant and storage place. For example,
            // type-7 rows of 3 and 4 plus a tmp_retoure target of 10 for the same variant and
            // place give one row with EK actual 7 and EK target 10. There is no HAVING clause, so
            // groups whose targets equal their actuals are returned as well.
            szSQL = "SELECT VariantenID,aArtikelnummer,aBez,LagerplatzID,\n" +
                          "SUM(fpRetoureEK_Soll) AS fpRetoureEK_Soll,SUM(fpRetoureEK_Ist) AS fpRetoureEK_Ist,\n" +
                          "SUM(fpRetoureVK_Soll) AS fpRetoureVK_Soll,SUM(fpRetoureVK_Ist) AS fpRetoureVK_Ist\n" +
                          "FROM\n" +
                          "(SELECT v.VariantenID,v.aArtikelnummer,v.aBez,lp.LagerplatzID,\n" +
                          "0 AS fpRetoureEK_Soll,0 AS fpRetoureVK_Soll,\n" +
                          "SUM(lp.fpMenge) AS fpRetoureEK_Ist,0 AS fpRetoureVK_Ist\n" +
                          "FROM lagerplanung lp\n" +
                          "JOIN varianten v ON lp.VariantenID=v.VariantenID\n" +
                          "WHERE lp.ePlanungstyp=7 AND lp.CheckTag=0\n" +
                          "GROUP BY lp.VariantenID,lp.LagerPlatzID\n" +
                          "UNION ALL\n" +
                          "SELECT v.VariantenID,v.aArtikelnummer,v.aBez,lp.LagerplatzID,\n" +
                          "0 AS fpRetoureEK_Soll,0 AS fpRetoureVK_Soll,\n" +
                          "0 AS fpRetoureEK_Ist,SUM(lp.fpMenge) AS fpRetoureVK_Ist\n" +
                          "FROM lagerplanung lp\n" +
                          "JOIN varianten v ON lp.VariantenID=v.VariantenID\n" +
                          "WHERE lp.ePlanungstyp=6 AND lp.CheckTag=0\n" +
                          "GROUP BY lp.VariantenID,lp.LagerPlatzID\n" +
                          "UNION ALL\n" +
                          "SELECT v.VariantenID,v.aArtikelnummer,v.aBez,tr.LagerplatzID,\n" +
                          "SUM(tr.fpBestellt_Soll) AS fpRetoureEK_Soll,SUM(tr.fpVerfuegt_Soll) AS fpRetoureVK_Soll,\n" +
                          "0 AS fpRetoureEK_Ist,0 AS fpRetoureVK_Ist\n" +
                          "FROM tmp_retoure tr\n" +
                          "JOIN varianten v ON tr.VariantenID=v.VariantenID\n" +
                          "WHERE tr.RefLagerplanungID=0\n" +
                          "GROUP BY tr.VariantenID,tr.LagerPlatzID) a\n" +
                          "GROUP BY VariantenID,LagerPlatzID\n" +
                          "ORDER BY VariantenID,LagerPlatzID";

            using (DataReaderEx dr2 = this.dbConn.getResultReaderEx(szSQL))
            {

                LagerKonsistenzForm.PerformStep();

                while (dr2.Read())
                {
                    BestelltVerfügtAbweichnung bva = new BestelltVerfügtAbweichnung();

                    bva.ArtikelID = dr2.GetInt32("VariantenID");
                    bva.Artikelnummer = dr2.GetString("aArtikelnummer");
                    bva.Bezeichnung = dr2.GetString("aBez");
                    bva.RetoureEKIst = dr2.GetDecimal("fpRetoureEK_Ist");
                    bva.RetoureVKIst = dr2.GetDecimal("fpRetoureVK_Ist");
                    bva.RetoureEKSoll = dr2.GetDecimal("fpRetoureEK_Soll");
                    bva.RetoureVKSoll = dr2.GetDecimal("fpRetoureVK_Soll");
                    bva.LagerplatzID = dr2.GetNullsafeInt("LagerplatzID");
                    // Unlike the other two sources, this source uses a literal key instead of a
                    // constant.
                    bva.Key = "RT (Retoure)";

                    bvAbw.Add(bva);
                }
            }

            // The cursor is rewound so that iteration starts at the first row whatever its earlier
            // position.
            this.zdtLVDiff.First();

            while (!this.zdtLVDiff.EOF)
            {
                BestelltVerfügtAbweichnung bva = new BestelltVerfügtAbweichnung();

                bva.ArtikelID = this.zdtLVDiff.GetInt32("VariantenID");
                bva.Artikelnummer = this.zdtLVDiff.GetString("aArtikelnummer");
                bva.Bezeichnung = this.zdtLVDiff.GetString("aBez");
                bva.BestelltIst = this.zdtLVDiff.GetNullsafeDecimal("fpBestellt_Ist");
                bva.BestelltSoll = this.zdtLVDiff.GetNullsafeDecimal("fpBestellt_Soll");
                bva.VerfügtIst = this.zdtLVDiff.GetNullsafeDecimal("fpVerfuegt_Ist");
                bva.VerfügtSoll = this.zdtLVDiff.GetNullsafeDecimal("fpVerfuegt_Soll");
                // Lending has no value in this source, so both lending fields are 0.
                bva.LeihSoll1 = 0M;
                bva.LeihSoll2 = 0M;
                bva.ReserviertIst = this.zdtLVDiff.GetNullsafeDecimal("fpReserviert_Ist");
                bva.ReserviertSoll = this.zdtLVDiff.GetNullsafeDecimal("fpReserviert_Soll");
                bva.RetoureEKIst = this.zdtLVDiff.GetNullsafeDecimal("fpRetoureEK_Ist");
                bva.RetoureVKIst = this.zdtLVDiff.GetNullsafeDecimal("fpRetoureVK_Ist");
                bva.RetoureEKSoll = this.zdtLVDiff.GetNullsafeDecimal("fpRetoureEK_Soll");
                bva.RetoureVKSoll = this.zdtLVDiff.GetNullsafeDecimal("fpRetoureVK_Soll");
                bva.InProduktionIst = this.zdtLVDiff.GetNullsafeDecimal("fpInProduktion_Ist");
                bva.InProduktionSoll = this.zdtLVDiff.GetNullsafeDecimal("fpInProduktion_Soll");
                bva.LagerplatzID = this.zdtLVDiff.GetNullsafeInt("LagerplatzID");
                bva.Key = LK_LV;

                bvAbw.Add(bva);

                // Next must run on every pass, otherwise EOF is never reached.
                this.zdtLVDiff.Next();
            }


            // The numeric argument matches the planning types used in the retoure query, 7 for EK
            // and 6 for VK. Each call appends to the same list through ref, after all entries read
            // above.
            this.Make_BestelltVerfügtAbweichnung("bestellt", "fpBestellt_Soll", "fpBestellt", 1, ref bvAbw);
            this.Make_BestelltVerfügtAbweichnung("verfuegt", "fpVerfuegt_Soll", "fpVerfuegt", 2, ref bvAbw);
            this.Make_BestelltVerfügtAbweichnung("retoureek", "fpRetoureEK_Soll", "fpRetoureEK", 7, ref bvAbw);
            this.Make_BestelltVerfügtAbweichnung("retourevk", "fpRetoureVK_Soll", "fpRetoureVK", 6, ref bvAbw);
            this.Make_BestelltVerfügtAbweichnung("reserviert", "fpReserviert_Soll", "fpReserviert", 3, ref bvAbw);

            // The array order follows the source order: diff-table rows, then retoure rows, then
            // LV_Vergleich rows, then the five per-type calls in the order bestellt, verfuegt,
            // retoureek, retourevk, reserviert.
            return bvAbw.ToArray();
        }

        /// <summary>
        /// The result is the type short code and a space in front of the document number. For
        /// example, short code K and number 1001 give "K 1001".
        /// </summary>
        private string Format_Belegnummer(ZephirDataTable zdt)
        {
            string szBT = "";

            // If reading or casting BelegTyp, or the short-code lookup, throws, the prefix stays
            // empty and only the number is returned.
            try
            {
                szBT = BelegeToolkit.BelegTypKurzzeichen((BelegTyp)zdt.GetInt32("BelegTyp")) + " ";
            }
            catch
            {

            }

            // The number is read outside the try block, so a failure there is not caught here.
            return szBT + zdt.GetString("aBelegnummer");
        }
    }
}
