using System;
using System.Diagnostics;
using Fenvito.Dal.Schema;

namespace WaWi.Berichtsgenerator
{
    /// <summary>
    /// class TMPKundenLetzterBelegTable.
    /// </summary>
    public sealed class TMPKundenLetzterBelegTable : TmpTable
    {
        // Columns
        public readonly DatabaseLibrary.Dal.TableColumn BelegTyp;
        public readonly DatabaseLibrary.Dal.TableColumn KundenID;
        public readonly DatabaseLibrary.Dal.TableColumn dateErstellung;

        public TMPKundenLetzterBelegTable(string Alias) : base("tmp_kundenletzterbeleg", Alias)
        {
            KundenID = new DatabaseLibrary.Dal.TableColumn(this, "KundenID");
            dateErstellung = new DatabaseLibrary.Dal.TableColumn(this, "dateErstellung");
            BelegTyp = new DatabaseLibrary.Dal.TableColumn(this, "BelegTyp");

            primaryKey = KundenID;
            internalAlias = "e";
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

                System.Text.StringBuilder sb = new System.Text.StringBuilder($"CREATE TEMPORARY TABLE {internalName} SELECT e.GeschaeftspartnerID AS KundenID,MAX(e.dateErstellung) AS dateErstellung,SUBSTRING_INDEX(GROUP_CONCAT(e.BelegTyp ORDER BY e.dateErstellung DESC,e.BelegID ASC),',',1) AS BelegTyp FROM kunden k JOIN einkaufbeleg e ON e.GeschaeftspartnerID=k.KundenID");
                if (!string.IsNullOrEmpty(Where))
                {
                    sb.Append(" WHERE ").Append(Where);
                }
                sb.Append(" GROUP BY e.GeschaeftspartnerID");
                sb.Append(" ORDER BY dateErstellung DESC,e.BelegID ASC");

                // NICHT UTC!!!
                DbConn.nonquery(sb.ToString());

                return true;
            }
            catch (Exception ex)
            {
#if !DEBUG
                Trace.WriteLine(ex.Message, "Query_KundenLetzterBeleg");
#endif
#if DEBUG
                throw ex;
#endif
                return false;
            }
        }
    }
}
