/*
 * Exports database records as delimited text files. A small DataSet holds pairs of export names
 * and SQL queries; InitDataSet builds it and writes it to an XML file with its schema, and
 * LoadDataSet reads that file back. GetTableNames and GetSQL list the entries and look up a query,
 * but they need one of those two methods to have run first. LoadDataFromDB runs the query, Process
 * turns the result into CSV text using German or English formatting, and SaveCSVdata writes that
 * text to disk.
 */
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using WindowsControlLibrary.Misc;

namespace WaWi.ImportExport
{
    public class CSV_Exporter
    {
        /// <summary>
        /// Connection used by LoadDataFromDB; it is set once in the constructor.
        /// </summary>
        private readonly DB_Connection dbConn;
        /// <summary>
        /// Holds one table whose column 0 is the export name and column 1 is its SQL. It stays null
        /// until InitDataSet or LoadDataSet succeeds, and it is reset to null when either one
        /// fails.
        /// </summary>
        private DataSet ds;
        /// <summary>
        /// Category passed to Trace.WriteLine when a query fails.
        /// </summary>
        private static readonly string TAG = "CSV_Export";

        public CSV_Exporter(DB_Connection DbConn) { dbConn = DbConn; }

        /// <summary>
        /// Only ever returns true. Any exception clears ds and is rethrown to the caller.
        /// </summary>
        public bool InitDataSet(string FullPath)
        {
            try
            {
                ds = new("ZephirAvenue");
                DataTable Tab = ds.Tables.Add("ZephirAvenue");
                Tab.Columns.Add("TableName");
                Tab.Columns.Add("SQL");

                // Exports only customers with Nummer above 0. The LEFT JOINs keep customers that
                // have no address, currency, payment terms and so on, and those columns come out
                // empty. The CASE expressions turn numeric codes into readable German labels.
                string sql = @"
SELECT k.KundenID,k.Nummer,(CASE WHEN eTyp=1 THEN 'Kunde' WHEN eTyp=2 THEN 'Lieferant' ELSE 'Ungekannt' END) AS GPTyp,
aFirm1 AS Firma,aFirm2 AS Firma2,an.aStrasse AS Straße,an.aPLZ AS PLZ,an.aOrt AS Ort,an.aPostfach AS Postfach,
la.aLandname AS Land,bl.aBundname AS Bundesland,aWeb AS Webadresse,k.aEmail AS Email,
k.aTelefonVorw AS TelefonVorwahl,k.aTelefon AS TelefonNr,k.aMobilVorw AS MobilVorwahl,k.aMobil AS MobilNr,k.aFaxVorw AS FaxVorwahl,k.aFax AS FaxNr,
aVersicherung AS Versicherung,aEigeneNummer AS EigeneKdNr,DatevNr,UST,aSteuernr AS SteuerNr,
Kulanztage1,Kulanztage2,Kulanztage3,MahnStufeID,MahnRhythmus,LieferMahnSt,Angebotsfrist,Auftragsbestaetigungsfrist,Lieferzeit,
Preisliste,aABC AS ABC,aNotizen AS Notizen,aFakturaNotizen AS FakturaNotizen,aVersandInfo AS VersandInfo,k.aMatchCode AS MatchCode,
(CASE WHEN eSteuerzahlerTyp=0 THEN 'juristische Person' WHEN eSteuerzahlerTyp=1 THEN 'natürliche Person' ELSE 'Sonstige' END) AS SteuerzahlerTyp,
(CASE WHEN eMehrwertsteuerBerechnungsart=0 THEN 'Zuzüglich' WHEN eMehrwertsteuerBerechnungsart=1 THEN 'Inklusive'
WHEN eMehrwertsteuerBerechnungsart=2 THEN 'Ohne' WHEN eMehrwertsteuerBerechnungsart=3 THEN '§ 13b UStG' ELSE 'Unbekannt' END) AS eMehrwertsteuerBerechnungsart,
dateLtzZahlung AS LetzteZahlung,dateLtzMahnung AS LetzteMahnung,
bMahnsperre,bLiefersperre,bLiefersperreLimit,bAuftragssperre,bDatevAusgelagert,bKeinePreiseSpeichern,bArchiv,bDirektlieferung,bNurKomplettlieferung,
zb.aBezeichnung AS Zahlungsbedingung,ss.Nummer AS StSchlNr,ss.aBezeichnung AS StSchlBez,w.aWaehrung AS Währung,w.aWKZ AS WKZ,
za.aBez AS Zahlungsart,bo.fpKreditLimit AS KreditLimit,lb.aCode AS LiefBedCode,lb.aBeschreibung AS LiefBedBeschreibung
FROM kunden k
LEFT JOIN anschrift an ON k.AnschriftID=an.AnschriftID
LEFT JOIN land la ON an.LandID=la.LandID
LEFT JOIN bundesland bl ON an.BundeslandID=bl.BundID AND bl.BundID>0
LEFT JOIN waehrung w ON k.WaehrungID=w.WaehrungID
LEFT JOIN zahlungsarten za ON k.eZahlungsart=za.ZahlungsartID
LEFT JOIN bonitaet bo ON k.BoniID=bo.BoniID
LEFT JOIN zahlungsbedingungen zb ON k.ZBedID=zb.ZBedID
LEFT JOIN steuerschluessel ss ON k.StSchlID=ss.SteuerschluesselID
LEFT JOIN lieferbedingung lb ON k.LieferbedingungID=lb.LieferbedingungID
WHERE k.Nummer>0
";
                Tab.Rows.Add(["Kunden", sql]);

                // The inner join on customers with Nummer above 0 limits the contacts to the
                // customers the Kunden query exports and adds their customer number as KdNr. Rows
                // are ordered by customer and then by contact number.
                sql = @"
SELECT ap.AnspID AS AnsprechpartnerID,KundenID,KdNr,Nummer AS ApNr,
ar.aAnrede AS Anrede,tt.aTitel AS Titel,aVName AS Vorname,aName AS Nachname,aFirmBez1 AS Firma1,aFirmBez2 AS Firma2,aFirmBez3 AS Firma3,bEigeneAnschrift,
an.aStrasse AS Straße,an.aPLZ AS PLZ,an.aOrt AS Ort,an.aPostfach AS Postfach,la.aLandname AS Land,bl.aBundname AS Bundesland,aEmail AS Email,
ap.aVorw AS TelefonVorwahl,ap.aTelefon AS TelefonNr,ap.aHandyVorw AS MobilVorwahl,ap.aHandy AS MobilNr,ap.aFaxVorw AS FaxVorwahl,ap.aFax AS FaxNr,
sp.aSprache AS Sprache,bArchiviert,dateGeburtstag AS Geburtstag, aFunktion AS Funktion,aNotizen AS Notizen,
bGutschrift, bLieferschein, bRueckgabe, bRechnung, bAngebot, bAuftrag, bPostSperre, bMailSperre, bFaxSperre, bVersandInfo, bPerFax, bPerEmail, bMahnung, bPost, bBeistellung,
aVDAcode AS VDAcode,aFrachtPLZ AS FrachtPLZ,aFrachtFPZ AS FrachtFPZ,aFrachtStrasse AS FrachtStrasse,aFrachtHausNr AS FrachtHausNr,aVDAzusatzdaten AS VDAzusatzdaten
FROM ansprechpartner ap
JOIN (SELECT KundenID AS KID,Nummer AS KdNr FROM kunden WHERE Nummer>0) k ON ap.KundenID=k.KID
LEFT JOIN anschrift an ON ap.AnschriftID=an.AnschriftID
LEFT JOIN land la ON an.LandID=la.LandID
LEFT JOIN bundesland bl ON an.BundeslandID=bl.BundID AND bl.BundID>0
LEFT JOIN anrede ar ON ap.AnredeID=ar.AnredeID
LEFT JOIN titel tt ON ap.TitelID=tt.TitelID
LEFT JOIN sprache sp ON ap.SprachID=sp.glSprachID
ORDER BY KID,Nummer
";
                Tab.Rows.Add(["Ansprechpartner", sql]);

                // The schema is written along with the data so that LoadDataSet can read it back
                // with XmlReadMode.ReadSchema and get the same columns.
                ds.WriteXml(FullPath, XmlWriteMode.WriteSchema);
                return true;
            }
            catch { ds = null; throw; }
        }

        /// <summary>
        /// Replaces any earlier definitions. On failure ds ends up null and the exception is
        /// rethrown.
        /// </summary>
        public bool LoadDataSet(string FullPath)
        {
            ds = new();
            try
            {
                ds.ReadXml(FullPath, XmlReadMode.ReadSchema);
                return true;
            }
            catch { ds = null; throw; }
        }

        public bool SaveCSVdata(string FullPath, string CSV, Encoding Enco)
        {
            try
            {
                // The Normal attribute is set first so that a read-only file can still be deleted
                // instead of making Delete fail.
                if (File.Exists(FullPath))
                {
                    File.SetAttributes(FullPath, FileAttributes.Normal);
                    File.Delete(FullPath);
                }
                using FileStream FileStr = File.OpenWrite(FullPath);
                StreamWriter sWriter = new(FileStr, Enco);
                sWriter.Write(CSV);
                // The writer is flushed before the using block closes the FileStream; otherwise
                // the text still in the writer's buffer would not reach the file.
                sWriter.Flush();
                return true;
            }
            catch { throw; }
        }

        /// <summary>
        /// ResultCode is 1 when the table was built. It is -1 when building it threw, in which case
        /// the message is traced and the method returns null.
        /// </summary>
        public ZephirDataTable LoadDataFromDB(string SQL, out int ResultCode)
        {
            ZephirDataTable dt = null;
            ResultCode = 0;
            try
            {
                dbConn.EnableExceptions();
                dt = new(dbConn, SQL);
                ResultCode = 1;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message, TAG);
                ResultCode = -1;
            }
            return dt;
        }
        
        /// <summary>
        /// Builds the CSV text with a quoted header row followed by one line per record. Booleans
        /// become quoted WAHR/FALSCH or TRUE/FALSE. Numbers use the de-DE or en-US culture (1033),
        /// so a decimal of 12.5 is written as 12,5 or 12.5. A NULL field leaves an empty slot
        /// between two separators.
        /// </summary>
        public string Process(ZephirDataTable Zdt, bool Deutsch, char Trennzeichen)
        {
            StringBuilder sb = new(100000);
            string TrueStr = Deutsch ? "\"WAHR\"" : "\"TRUE\"";
            string FalseStr = Deutsch ? "\"FALSCH\"" : "\"FALSE\"";
            CultureInfo ci = Deutsch ? DbTools.CI_de_DE : new(1033);
            Type T;
            int Length;
            string r;
            Dictionary<string, string> JsonDic = null;
            try
            {
                // Moves to the first record before the EOF loop starts.
                Zdt.First();
                //  Labels
                for (int i1 = 0; i1 < Zdt.FieldCount; i1++)
                {
                    sb.Append('"').Append(Zdt.GetName(i1)).Append('"').Append(Trennzeichen);
                }
                Length = sb.Length;
                // Removes the trailing separator. For example, with columns A and B and ';' the
                // text "A";"B"; becomes "A";"B".
                sb.Length = Length - 1;
                sb.AppendLine();
                //  Data
                while (!Zdt.EOF)
                {
                    for (int i1 = 0; i1 < Zdt.FieldCount; i1++)
                    {
                        if (!Zdt.IsNull_or_DBNull(i1))
                        {
                            T = Zdt.GetFieldType(i1);
                            // SByte columns whose names begin with "b", such as bMahnsperre, are
                            // written as boolean words. All other SByte columns are written as
                            // numbers.
                            if (T.Equals(typeof(sbyte)))
                                sb.Append(Zdt.GetName(i1).StartsWith("b", StringComparison.Ordinal) ? (Zdt.GetBoolean(i1) ? TrueStr : FalseStr) : Zdt.GetSByte(i1).ToString());
                            else if (T.Equals(typeof(int)) || T.Equals(typeof(short)))
                                sb.Append(Zdt.GetInt32(i1).ToString());
                            else if (T.Equals(typeof(byte)) || T.Equals(typeof(uint)) || T.Equals(typeof(ushort)))
                                sb.Append(Zdt.GetUInt32(i1).ToString());
                            else if (T.Equals(typeof(decimal)))
                                sb.Append(Zdt.GetDecimal(i1).ToString(ci.NumberFormat));
                            else if (T.Equals(typeof(DateTime)))
                                sb.Append(Zdt.GetDateTime(i1).ToString("u").Replace(" 00:00:00Z", ""));
                            else if (T.Equals(typeof(string)))
                            {
                                r = Zdt.GetString(i1);
                                // An empty JSON object is exported as an empty quoted string.
                                if (r == "{}") r = "";
                                else if (ZJson.IsJSON(r))
                                {
                                    ZJson.IsJSON(r, out JsonDic);
                                    // For JSON text the German value is preferred, then the
                                    // English one, and otherwise the first value. If none is
                                    // found, r stays null and the quotes are left empty.
                                    if (!JsonDic.TryGetValue("ger", out r) && !JsonDic.TryGetValue("eng", out r))
                                        foreach (string val in JsonDic.Values) { r = val; break; }
                                }
                                else if (r.StartsWith("{\\rtf")) r = Converter.ConvertRtfToText(r);
                                sb.Append('"').Append(r).Append('"');
                            }
                            else if (T.Equals(typeof(bool)))
                                sb.Append(Zdt.GetBoolean(i1) ? TrueStr : FalseStr);
                            else if (T.Equals(typeof(float)))
                                sb.Append(Zdt.GetFloat(i1).ToString(ci.NumberFormat));
                            else if (T.Equals(typeof(double)))
                                sb.Append(Zdt.GetDouble(i1).ToString(ci.NumberFormat));
                            else
                                sb.Append(Zdt.GetValue(i1).ToString());
                        }
                        // A separator follows every field, including empty ones, so the columns
                        // stay aligned. The trailing one is removed after the loop.
                        sb.Append(Trennzeichen);
                    }
                    Length = sb.Length;
                    sb.Length = Length - 1;
                    sb.AppendLine();
                    Zdt.Next();
                }
                return sb.ToString();
            }
            catch (Exception ex) { _ = ex.Message; throw; }
        }

        /// <summary>
        /// Returns the export names in row order.
        /// </summary>
        public List<string> GetTableNames()
        {
            List<string> ls = [];
            foreach (DataRow r in ds.Tables[0].Rows)
                ls.Add(r[0].ToString());
            return ls;
        }

        /// <summary>
        /// Returns the SQL of the first row whose name matches exactly, or an empty string if no
        /// row matches.
        /// </summary>
        public string GetSQL(string TableName)
        {
            foreach (DataRow r in ds.Tables[0].Rows)
                if (r[0].ToString() == TableName)
                    return r[1].ToString();
            return "";
        }
    }
}
