using System;
using System.Diagnostics;
using Fenvito.Dal.Schema;

namespace WaWi.Berichtsgenerator
{
    /// <summary>
    /// class TMPKundenLetzterKontaktTable.
    /// </summary>
    public sealed class TMPKundenLetzterKontaktTable : TmpTable
    {
        // Columns
        public readonly DatabaseLibrary.Dal.TableColumn BelegTyp;
        public readonly DatabaseLibrary.Dal.TableColumn KundenID;
        public readonly DatabaseLibrary.Dal.TableColumn dateDatum;
        public readonly DatabaseLibrary.Dal.TableColumn Kontaktart;

        public TMPKundenLetzterKontaktTable(string Alias) : base("tmp_kundenletzterkontakt", Alias)
        {
            KundenID = new DatabaseLibrary.Dal.TableColumn(this, "KundenID");
            BelegTyp = new DatabaseLibrary.Dal.TableColumn(this, "BelegTyp");
            dateDatum = new DatabaseLibrary.Dal.TableColumn(this, "dateDatum");
            Kontaktart = new DatabaseLibrary.Dal.TableColumn(this, "Kontaktart");

            primaryKey = KundenID;
            internalAlias = "l";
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

                System.Text.StringBuilder sb = new System.Text.StringBuilder($"CREATE TEMPORARY TABLE {internalName} SELECT * FROM ( SELECT * FROM ( SELECT * FROM ( SELECT b.GeschaeftspartnerID AS KundenID,b.dateErstellung AS dateDatum,b.BelegTyp,b.BelegID,'Beleg' AS Kontaktart FROM einkaufbeleg b JOIN kunden k ON k.KundenID=b.GeschaeftspartnerID AND k.eTyp=1\r\n UNION" +
                    $" SELECT TeilnehmerID AS KundenID,dateDatum,-1 AS BelegTyp,-1 AS BelegID,a.aKontaktart AS Kontaktart FROM kontakte k LEFT JOIN kontaktart a ON a.KontaktartID=k.KontaktartID WHERE TeilnehmerID IS NOT NULL AND eTeilnehmertyp=1\r\n UNION" +
                    $" SELECT aFirma+0 AS KundenID,dateDatum,-1 AS BelegTyp,-2 AS BelegID,t.aBezeichnung AS Kontaktart FROM posteintraege e LEFT JOIN postdokumenttyp t ON t.PostdokumenttypID=e.PostdokumenttypID WHERE aFirma>'' AND eAdresstyp=0\r\n UNION" + // "aFirma>''" == "eAdresstyp=2" alter Import
                    $" SELECT k.KundenID,e.dateDatum,-1 AS BelegTyp,-3 AS BelegID,t.aBezeichnung AS Kontaktart FROM posteintraege e LEFT JOIN postdokumenttyp t ON t.PostdokumenttypID=e.PostdokumenttypID JOIN ansprechpartner p ON p.AnspID=(e.aFirma+0) JOIN kunden k ON k.KundenID=p.KundenID WHERE e.eAdresstyp=5 AND k.eTyp=1\r\n UNION" +
                    $" SELECT b.EmpfaengerID AS KundenID,b.dateErstellt AS dateDatum,-1 AS BelegTyp,-4 AS BelegID,IFNULL(aKontaktArt,'') AS Kontaktart FROM briefdokumente b LEFT JOIN kontaktart t ON b.BrieftypID=t.KontaktartID WHERE eAdresstyp=0\r\n UNION" +
                    $" SELECT p.KundenID,b.dateErstellt AS dateDatum,-1 AS BelegTyp,-5 AS BelegID,IFNULL(aKontaktArt,'') AS Kontaktart FROM briefdokumente b LEFT JOIN kontaktart t ON b.BrieftypID=t.KontaktartID JOIN ansprechpartner p ON b.EmpfaengerID=p.AnspID JOIN kunden k ON k.KundenID=p.KundenID WHERE b.eAdresstyp=5 AND k.eTyp=1) a ORDER BY dateDatum DESC,BelegID DESC LIMIT 18446744073709551615) b GROUP BY KundenID) {internalAlias}");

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
                Trace.WriteLine(ex.Message, "Query_KundenLetzterKontakt");
#endif
#if DEBUG
                throw ex;
#endif
                return false;
            }
        }
    }
}
