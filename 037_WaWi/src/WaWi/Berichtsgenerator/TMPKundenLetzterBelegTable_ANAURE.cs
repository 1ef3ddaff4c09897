using System;
using System.Diagnostics;
using Fenvito.Dal.Schema;

namespace WaWi.Berichtsgenerator
{
    /// <summary>
    /// class TMPKundenLetzterBelegTable_ANAURE.
    /// </summary>
    public sealed class TMPKundenLetzterBelegTable_ANAURE : TmpTable
    {
        // Columns
        public readonly DatabaseLibrary.Dal.TableColumn NrAN;
        public readonly DatabaseLibrary.Dal.TableColumn NrAU;
        public readonly DatabaseLibrary.Dal.TableColumn NrRE;
        public readonly DatabaseLibrary.Dal.TableColumn DateAN;
        public readonly DatabaseLibrary.Dal.TableColumn DateAU;
        public readonly DatabaseLibrary.Dal.TableColumn DateRE;
        public readonly DatabaseLibrary.Dal.TableColumn BelegTyp;
        public readonly DatabaseLibrary.Dal.TableColumn KundenID;
        public readonly DatabaseLibrary.Dal.TableColumn aKontaktart;
        public readonly DatabaseLibrary.Dal.TableColumn dateKontakt;
        public readonly DatabaseLibrary.Dal.TableColumn dateErstellung;
        public readonly DatabaseLibrary.Dal.TableColumn dateErstellungAN;
        public readonly DatabaseLibrary.Dal.TableColumn dateErstellungAU;
        public readonly DatabaseLibrary.Dal.TableColumn dateErstellungRE;

        static TMPKundenLetzterBelegTable_ANAURE()
        {
            lExclude.Add("dateErstellungAN");
            lExclude.Add("dateErstellungAU");
            lExclude.Add("dateErstellungRE");
        }

        public TMPKundenLetzterBelegTable_ANAURE(string Alias) : base("tmp_kundenletzterbeleg_anaure", Alias)
        {
            NrAN = new DatabaseLibrary.Dal.TableColumn(this, "NrAN");
            NrAU = new DatabaseLibrary.Dal.TableColumn(this, "NrAU");
            NrRE = new DatabaseLibrary.Dal.TableColumn(this, "NrRE");
            DateAN = new DatabaseLibrary.Dal.TableColumn(this, "DateAN");
            DateAU = new DatabaseLibrary.Dal.TableColumn(this, "DateAU");
            DateRE = new DatabaseLibrary.Dal.TableColumn(this, "DateRE");
            KundenID = new DatabaseLibrary.Dal.TableColumn(this, "KundenID");
            aKontaktart = new DatabaseLibrary.Dal.TableColumn(this, "aKontaktArt");
            dateKontakt = new DatabaseLibrary.Dal.TableColumn(this, "dateKontakt");
            dateErstellung = new DatabaseLibrary.Dal.TableColumn(this, "dateErstellung");
            dateErstellungAN = new DatabaseLibrary.Dal.TableColumn(this, "dateErstellungAN");
            dateErstellungAU = new DatabaseLibrary.Dal.TableColumn(this, "dateErstellungAU");
            dateErstellungRE = new DatabaseLibrary.Dal.TableColumn(this, "dateErstellungRE");
            
            primaryKey = KundenID;
            internalAlias = "aar";
        }

        protected override bool Create(DatabaseLibrary.DB_Connection DbConn, string Where, string Where2)
        {
            if (string.IsNullOrWhiteSpace(Where))
            {
                Where = "TRUE";
            }
            if (string.IsNullOrWhiteSpace(Where2))
            {
                Where2 = "TRUE";
            }

            try
            {
                DbConn.nonquery($"DROP TEMPORARY TABLE IF EXISTS {internalName}");

                System.Text.StringBuilder sb = new System.Text.StringBuilder($" CREATE TEMPORARY TABLE {internalName} SELECT" +
                    $" GeschaeftspartnerID AS KundenID, MAX(DateAN) AS DateAN,MAX(NrAN) AS NrAN, MAX(DateAU) AS DateAU," +
                    $"MAX(NrAU) AS NrAU, MAX(DateRE) AS DateRE,MAX(NrRE) AS NrRE, MAX(DateKontakt) AS DateKontakt,MAX(aKontaktArt) AS aKontaktArt" +
                    $" FROM ( " +
                    // AN Angebot
                    $"(SELECT GeschaeftspartnerID, dateErstellung AS DateAN,BelegNummer AS NrAN," +
                    $" NULL AS DateAU,NULL AS NrAU, NULL AS DateRE,NULL AS NrRE, NULL AS DateKontakt,NULL AS aKontaktArt" +
                    $" FROM (SELECT GeschaeftspartnerID,dateErstellung,BelegNummer FROM einkaufbeleg {internalAlias}" +
                    $" WHERE GeschaeftspartnerID IS NOT NULL && BelegTyp=-2147483647 AND {Where2} ORDER BY 2 DESC,3 DESC LIMIT 18446744073709551615) a GROUP BY GeschaeftspartnerID)" +
                    $" UNION ALL " +
                    // AU Auftrag
                    $"(SELECT GeschaeftspartnerID, NULL AS DateAN,NULL AS NrAN, dateErstellung AS DateAU,BelegNummer AS NrAU," +
                    $" NULL AS DateRE,NULL AS NrRE, NULL AS DateKontakt,NULL AS aKontaktArt" +
                    $" FROM (SELECT GeschaeftspartnerID,dateErstellung,BelegNummer FROM einkaufbeleg {internalAlias}" +
                    $" WHERE GeschaeftspartnerID IS NOT NULL && BelegTyp=-2147483646 AND {Where2} ORDER BY 2 DESC,3 DESC LIMIT 18446744073709551615) a GROUP BY GeschaeftspartnerID)" +
                    $" UNION ALL " +
                    // RE Rechnung
                    $"(SELECT GeschaeftspartnerID, NULL AS DateAN,NULL AS NrAN, NULL AS DateAU,NULL AS NrAU," +
                    $" dateErstellung AS DateRE,BelegNummer AS NrRE, NULL AS DateKontakt,NULL AS aKontaktArt" +
                    $" FROM (SELECT GeschaeftspartnerID,dateErstellung,BelegNummer FROM einkaufbeleg {internalAlias}" +
                    $" WHERE GeschaeftspartnerID IS NOT NULL && BelegTyp=536870917 AND {Where2} ORDER BY 2 DESC,3 DESC LIMIT 18446744073709551615) a GROUP BY GeschaeftspartnerID)" +
                    $" UNION ALL " +
                    $"(SELECT GeschaeftspartnerID, NULL AS DateAN,NULL AS NrAN, NULL AS DateAU,NULL AS NrAU, NULL AS DateRE,NULL AS NrRE," +
                    $" MAX(DateDatum) AS DateKontakt,aKontaktArt" +
                    $" FROM (SELECT k.TeilnehmerID AS GeschaeftspartnerID,k.DateDatum,ka.aKontaktArt" +
                    $" FROM kontakte k JOIN kontaktart ka ON k.KontaktartID=ka.KontaktartID" +
                    $" WHERE k.eTeilnehmertyp=1 AND {Where2.Replace($"{internalAlias}.dateErstellung", "k.DateDatum")} ORDER BY k.DateDatum DESC LIMIT 18446744073709551615) a GROUP BY GeschaeftspartnerID) " +
                    $") e");

                if (!string.IsNullOrEmpty(Where))
                {
                    sb.Append(" WHERE ").Append(Where);
                }

                sb.Append(" GROUP BY e.GeschaeftspartnerID");
                sb.Append(" ORDER BY 1");

                DbConn.nonquery(sb.ToString());

                return true;
            }
            catch (Exception ex)
            {
#if !DEBUG
                Trace.WriteLine(ex.Message, "Query_KundenLetzterBeleg_ANAURE");
#endif
#if DEBUG
                throw ex;
#endif
                return false;
            }
        }
    }
}
