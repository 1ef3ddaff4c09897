using System;
using System.Diagnostics;
using Fenvito.Dal.Schema;

namespace WaWi.Berichtsgenerator
{
    /// <summary>
    /// class TMPKundenErstkontaktTable.
    /// </summary>
    public sealed class TMPKundenErstkontaktTable : TmpTable
    {
        // Columns
        public readonly DatabaseLibrary.Dal.TableColumn KundenID;
        public readonly DatabaseLibrary.Dal.TableColumn dateDatum;

        public TMPKundenErstkontaktTable(string Alias) : base("tmp_kundenerstkontakt", Alias)
        {
            KundenID = new DatabaseLibrary.Dal.TableColumn(this, "KundenID");
            dateDatum = new DatabaseLibrary.Dal.TableColumn(this, "dateDatum");

            primaryKey = KundenID;
            internalAlias = "c";
        }

        protected override bool Create(DatabaseLibrary.DB_Connection DbConn, string Where, string Where2)
        {
            if (string.IsNullOrWhiteSpace(Where))
            {
                Where = "TRUE";
            }

            try
            {
                DbConn.nonquery($"DROP TEMPORARY TABLE IF EXISTS {internalName}");

                System.Text.StringBuilder sb = new System.Text.StringBuilder($"CREATE TEMPORARY TABLE {internalName} SELECT * FROM ( SELECT * FROM ( SELECT * FROM ( SELECT b.GeschaeftspartnerID AS KundenID,b.dateErstellung AS dateDatum FROM einkaufbeleg b JOIN kunden k ON k.KundenID=b.GeschaeftspartnerID AND k.eTyp=1\r\n UNION" +
                    $" SELECT TeilnehmerID AS KundenID,dateDatum FROM kontakte WHERE TeilnehmerID IS NOT NULL AND eTeilnehmertyp=1\r\n UNION" +
                    $" SELECT aFirma+0 AS KundenID,dateDatum FROM posteintraege WHERE aFirma>'' AND eAdresstyp=0\r\n UNION" + // "aFirma>''" == "eAdresstyp=2" alter Import
                    $" SELECT k.KundenID,e.dateDatum FROM posteintraege e JOIN ansprechpartner p ON p.AnspID=(e.aFirma+0) JOIN kunden k ON k.KundenID=p.KundenID WHERE e.eAdresstyp=5 AND k.eTyp=1\r\n UNION" +
                    $" SELECT EmpfaengerID AS KundenID,dateErstellt AS dateDatum FROM briefdokumente WHERE eAdresstyp=0\r\n UNION" +
                    $" SELECT p.KundenID,b.dateErstellt AS dateDatum FROM briefdokumente b JOIN ansprechpartner p ON b.EmpfaengerID=p.AnspID JOIN kunden k ON k.KundenID=p.KundenID WHERE b.eAdresstyp=5 AND k.eTyp=1) a ORDER BY dateDatum ASC LIMIT 18446744073709551615) b GROUP BY KundenID) {internalAlias}");

                if (!string.IsNullOrEmpty(Where))
                {
                    sb.Append(" WHERE ").Append(Where);
                }

                DbConn.nonquery(sb.ToString());

                return true;
            }
            catch (Exception ex)
            {
#if !DEBUG
                Trace.WriteLine(ex.Message, "Query_KundenErstkontakt");
#endif
#if DEBUG
                throw ex;
#endif
                return false;
            }
        }
    }
}
