/*
 * Gathers turnover per customer VAT ID for a chosen period and exports it as a summary report. The
 * constructor first looks up which tax-return lines hold goods deliveries and triangular
 * transactions for the year, then loads the matching booking lines. CreateQuery supplies the
 * shared FROM/WHERE part that every query here appends to. DataTable and DataSet lazily build a
 * numbered summary grouped per counter-account, and ExportXML writes the same grouped sums plus
 * the client's header data into an XML form file. Numbering runs across both groups, with goods
 * deliveries first and triangular transactions after them.
 */
using System;
using FiBuModul.FiBuEinrichtung;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Globalization;
using System.Xml;
using DatabaseLibrary;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul;
using WindowsControlLibrary.Globalization;

namespace PeriodenAbschluss
{
    /// <summary>
    /// Daten für die Zusammenfassende Meldung
    /// </summary>
    public class ZMeldung
    {
        private const string xmlns = "http://www.lucom.com/ffw/xml-data-1.0.xsd";

        /// <summary>
        /// German culture (LCID 1031), so GetMonthName in ExportXML yields German month names.
        /// </summary>
        private static DateTimeFormatInfo dtfi = DateTimeFormatInfo.GetInstance(new CultureInfo(1031));

        private ZephirDataTable positionen;

        /// <summary>
        /// Written to the export as lowercase "true" or "false".
        /// </summary>
        private bool berichtigung = false;
        /// <summary>
        /// Period code rather than a plain quarter: 0 or less means the whole year, 1–4 a quarter,
        /// 5–16 a month (code minus 4), and 17–21 a two-month span.
        /// </summary>
        private int quartal;
        private int jahr;

        private DataSet ds;
        private DataTable dt;

        /// <summary>
        /// Defaults used only when the constructor finds no matching row in ustpositionen; readonly
        /// still allows the constructor to overwrite them.
        /// </summary>
        public readonly int UStZeile_Warenlieferung = 21;
        public readonly int UStZeile_Dreiecksgeschäft = 42;

        /// <summary>
        /// Written unchanged as the "zlnr" element, so callers must set it before ExportXML.
        /// </summary>
        public string TeilnehmerNr = "";

        /// <summary>
        /// Taken from the current user when the object is created; every query in this class runs
        /// on this connection.
        /// </summary>
        private DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
        
        
        /// <summary>
        /// Meldung für angegebenen Zeitraum zusammenstellen
        /// </summary>
        /// <param name="Quartal">Quartal / Monat</param>
        /// <param name="Jahr">Jahr</param>
        public ZMeldung(int Quartal, int Jahr, bool Berichtigung)
        {

            jahr = Jahr;
            quartal = Quartal;
            berichtigung = Berichtigung;

            // Uses the line layout of the latest configured year not after Jahr, so a year without
            // its own entries falls back to an earlier one. Kennzahl 41 maps to goods deliveries
            // and 42 to triangular transactions.
            using (DataReaderEx rd = dbConn.getResultReaderEx("SELECT UStZeile,Kennzahl FROM ustpositionen WHERE UStSpalte=1 AND Kennzahl IN (41,42) AND Jahr=(SELECT MAX(Jahr) FROM ustpositionen WHERE Jahr<=" + Jahr + ")"))
            {
                while (rd.Read())
                {
                    if (rd.GetInt32(1) == 41)
                    {
                        UStZeile_Warenlieferung = rd.GetInt32(0);
                    }
                    else if (rd.GetInt32(1) == 42)
                    {
                        UStZeile_Dreiecksgeschäft = rd.GetInt32(0);
                    }
                }
            }

			// Detail rows for both tax lines, ordered by counter-account and then line; the shared
			// clause comes from CreateQuery, which already needs jahr and quartal, so they are
			// assigned first.
			string query=string.Format("SELECT fpUmsatzHaben-fpUmsatzSoll AS Summ,fpsteuerbetrag1,fpsteuersatz1,dateBelegdatum,b.aBelegNr1,sk.UStZeile AS UStZeile,sk.UStSpalte AS UStSpalte,k.Nummer,k.aFirm1,k.aFirm2,k.UST\n{0} AND sk.UStZeile IN ({1},{2})\nORDER BY bv.GegenKonto,sk.UStZeile",this.CreateQuery(),UStZeile_Warenlieferung,UStZeile_Dreiecksgeschäft);
            positionen = new ZephirDataTable(dbConn, query);
        }

        /// <summary>
        /// Positionen der Zusammenfassenden Meldung
        /// </summary>
        public ZephirDataTable ZM_Positionen
        {
            get
            {
                return positionen;
            }
        }

        /// <summary>
        /// holt sich das Dataset mit den Daten für die Zusammenfassende Meldung
        /// </summary>
        public DataSet DataSet
        {
            get
            {
                // Built once and cached; later calls return the same set even if bookings change.
                if (ds == null)
                {
                    ds = new DataSet("ZusammenfassendeMeldung");
                    ds.Tables.Add(DataTable);
                }

                return ds;
            }
        }

        public DataTable DataTable
        {
            get
            {
                // The first access runs two database queries through CreateDataTable; the result
                // is cached afterwards.
                if (dt == null)
                {
                    dt = CreateDataTable();
                }

                return dt;
            }
        }

        private string CreateQuery()
        {
            StringBuilder sb = new StringBuilder();

			// Restricts to counter-accounts of kind customer, the configured chart of accounts,
			// VAT column 1, accounts flagged for the VAT return and the given year, and excludes
			// one booking origin. Every caller appends further AND conditions to this text.
			sb.AppendFormat(
@"FROM buchungsvorgang bv
LEFT JOIN sachkonto sk ON bv.Konto=sk.Nummer
LEFT JOIN buchung b ON bv.BuchungID=b.BuchungID
LEFT JOIN kunden k ON bv.GegenKonto=k.Nummer AND bv.eKontoartGegenkonto={0}
LEFT JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID
WHERE b.eHerkunft<>{1} AND sk.SKRNummer={2} AND UStSpalte=1 AND sk.bUStVA=1 AND bp.Jahr={3}",
									 KontoArt.Kunde.ID,
									 4,
									 FiBuParameter.GetFibuParameter().SKR.ID,
									 jahr
								 );

            int von;


            // A period code of 0 or less adds no filter, so the whole year is covered.
            if (quartal > 0)
            {
                if (quartal < 5)
                {
                    sb.Append(" AND bp.Quartal=").Append(quartal);
                }
                else if (quartal < 17)
                {
                    sb.Append(" AND bp.Monat=").Append(quartal - 4);
                }
                else if (quartal < 22)
                {
                    // Picks the first month of the span, and the pre-increment in the next line
                    // yields the second month. Example: code 19 gives von = (19-18)*3+1 = 4, so
                    // months 4 and 5.
                    von = ((quartal - 18)) * 3 + 1;
                    sb.AppendFormat(" AND bp.Monat IN ({0},{1})", von, ++von);
                }
            }


            return sb.ToString();

        }

        private DataTable CreateDataTable()
        {
            dt = new DataTable("ZusammenfassendeMeldung");
            dt.Columns.Add("Nummer", typeof(int));
            dt.Columns.Add("UStIdNr", typeof(string));
            dt.Columns.Add("Betrag", typeof(Decimal));
            dt.Columns.Add("DreiecksgeschäftKZ", typeof(int));

            // Running number shared by both loops, so triangular rows continue after the last
            // goods-delivery row.
            int m = 0;

            // The {0} placeholder is filled with one tax line per query. Grouping by
            // counter-account gives one summed amount per customer.
            string sql = "SELECT k.UST,SUM(fpUmsatzHaben-fpUmsatzSoll) AS Betrag " +
                CreateQuery() +
                " AND sk.UStZeile={0}\nGROUP BY bv.GegenKonto";

            using (IDataReaderEx rd = dbConn.getResultReaderEx(string.Format(sql,UStZeile_Warenlieferung)))
            {
                while(rd.Read())
                {
                    m++;
                    DataRow row=dt.NewRow();
                    row["Nummer"] = m;
                    row["UStIdNr"] = rd.GetString("UST");
                    row["Betrag"] = rd.GetDecimal("Betrag");
					// Flag 0 marks a goods delivery; the second loop uses 2 for triangular
					// transactions, matching the umsatz_art codes in WriteDataRow.
					row["DreiecksgeschäftKZ"] = 0;

                    dt.Rows.Add(row);
                }
            }

            using (IDataReaderEx rd = dbConn.getResultReaderEx(string.Format(sql, UStZeile_Dreiecksgeschäft)))
            {
                while (rd.Read())
                {
					m++;
                    DataRow row = dt.NewRow();
					row["Nummer"] = m;
                    row["UStIdNr"] = rd.GetString("UST");
                    row["Betrag"] = rd.GetDecimal("Betrag");
					row["DreiecksgeschäftKZ"] = 2;

                    dt.Rows.Add(row);
                }
            }

            return dt;
        }

        /// <summary>
        /// Splits a VAT ID into its first two characters (returned as LandKrz) and the remainder
        /// with everything but letters and digits removed. Example: " DE 123 456-789 " yields
        /// LandKrz "DE" and "123456789". Null returns two empty strings, and PadRight(2) keeps
        /// Substring from failing on inputs shorter than two characters.
        /// </summary>
        private string GetValidUStID(string UStID, out string LandKrz)
        {
            if (UStID == null)
            {
                LandKrz = "";
                return "";
            }

            UStID = UStID.Trim().PadRight(2);
            LandKrz = UStID.Substring(0, 2);
            UStID = UStID.Remove(0, 2);

            StringBuilder sb = new StringBuilder();

            foreach (char c in UStID)
            {
                if(Char.IsLetterOrDigit(c))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// Trims and then truncates to at most Len characters; null becomes an empty string.
        /// </summary>
        private string CutString(string Value, int Len)
        {
            if (Value == null)
            {
                return "";
            }

            Value = Value.Trim();

            if (Value.Length <= Len)
            {
                return Value;
            }
            else
            {
                return Value.Substring(0, Len);
            }
        }

        public void ExportXML(string fileName)
        {
            XmlTextWriter xmlWriter = null;
            try
            {
                xmlWriter = new XmlTextWriter(fileName, Encoding.UTF8);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.IndentChar = '\t';
                xmlWriter.Indentation = 1;

                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("xml-data");
                // Writes the namespace as an xmlns attribute on the root element.
                xmlWriter.WriteAttributeString("xmlns", null, null, xmlns);

                xmlWriter.WriteElementString("form", @"catalog://Unternehmen/ust/ZM_Formular_online");

                xmlWriter.WriteStartElement("instance");
                // Opens the header row; it is closed before the dataset element starts.
                xmlWriter.WriteStartElement("datarow");

                Mandant Mandant = User.Current.Mandant;

                WriteElement(xmlWriter, "ID_USER", ".anonymous");

                string landKrz;
                string ustID;

                try
                {
                    // The client's own ID must have exactly 9 letters or digits after the country
                    // prefix. Both a wrong length and the exception thrown here are turned into
                    // the translated message in the catch.
                    ustID = GetValidUStID(Mandant.UST_ID, out landKrz);
                    if (ustID.Length != 9)
                    {
                        throw new ApplicationException();
                    }

                    WriteElement(xmlWriter, "knri2", ustID);
                }
                catch (System.ApplicationException)
                {
                    throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie die USt-IdNr. im Mandantenstamm.\nEs werden 9 Ziffern nach dem Länderkennzeichen erwartet"));
                }

                WriteElement(xmlWriter, "jahr", jahr.ToString());
                // Report date taken from the database server via the connection, not from the
                // local clock.
                WriteElement(xmlWriter, "datum", dbConn.GetDate().ToShortDateString());
                WriteElement(xmlWriter, "berichtigung", berichtigung.ToString().ToLower());

                Anschrift adr = Mandant.Anschrift;

                WriteElement(xmlWriter, "Uname", CutString(Mandant.Firma1 + " " + Mandant.Firma2, 55));
                // Checks the address through User.Current again, while adr was read from the local
                // Mandant variable.
                if (User.Current.Mandant.Anschrift != null)
                {
                    string str = adr.Straße;
                    // Splits the street at the last space into street name and house number.
                    // Example: "Hauptstraße 12" gives "Hauptstraße" and " 12", and CutString trims
                    // the leading space.
                    int idx = str.LastIndexOf(' ');

                    if (idx > -1)
                    {
                        WriteElement(xmlWriter, "Ustrasse", CutString(str.Substring(0, idx), 55));
                        WriteElement(xmlWriter, "Uhausnr", CutString(str.Substring(idx, str.Length - idx), 5));
                    }
                    else
                    {
                        WriteElement(xmlWriter, "Ustrasse", CutString(str, 55));
                    }

                    WriteElement(xmlWriter, "Uplz", CutString(adr.Plz, 5));
                    WriteElement(xmlWriter, "Uort", CutString(adr.Ort, 30));
                }

                WriteElement(xmlWriter, "knri1", "DE");
                WriteElement(xmlWriter, "Utelefon", CutString(Mandant.Telefon, 20));
                WriteElement(xmlWriter, "Uemail", CutString(Mandant.Email, 45));

                // Maps the period code to a label and a form code: year gives "5", quarter q gives
                // q, month f gives 20+f (March gives 23), and two-month span f = code-18 gives
                // 11+f with its label from ZMeldungFormular.Zeitraum2.
                if (quartal < 1)
                {
                    WriteElement(xmlWriter, "quartal", "Kalenderjahr");
                    WriteElement(xmlWriter, "quart", "5");
                }
                else if (quartal < 5)
                {
                    string q = quartal.ToString();
                    WriteElement(xmlWriter, "quartal", q + ". Quartal");
                    WriteElement(xmlWriter, "quart", q);
                }
                else if (quartal < 17)
                {
                    int f = quartal - 4;
                    WriteElement(xmlWriter, "quartal", dtfi.GetMonthName(f));
                    WriteElement(xmlWriter, "quart", (20 + f).ToString());
                }
                else if (quartal < 22)
                {
                    int f = quartal - 18;
                    WriteElement(xmlWriter, "quartal", ZMeldungFormular.Zeitraum2[f]);
                    WriteElement(xmlWriter, "quart", (11 + f).ToString());
                }
                WriteElement(xmlWriter, "zlnr", TeilnehmerNr);

                WriteElement(xmlWriter, "anzeige", "false");
                WriteElement(xmlWriter, "widerruf", "false");

                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("dataset");
                xmlWriter.WriteAttributeString("id", "tbl_ZM_tabelle");
				// Row numbers in the export start at 1 and continue from the goods-delivery query
				// into the triangular query.
				int m=1;
                // Same grouped query text as in CreateDataTable, read again from the database, so
                // the export does not use the cached DataTable.
                string sql = "SELECT k.UST,SUM(fpUmsatzHaben-fpUmsatzSoll) AS Betrag " +
                    CreateQuery() +
                    " AND sk.UStZeile={0}\nGROUP BY bv.GegenKonto";

                using (IDataReaderEx rd = dbConn.getResultReaderEx(string.Format(sql, UStZeile_Warenlieferung)))
                {
                    while (rd.Read())
                    {
						WriteDataRow(xmlWriter, rd,m++,false);
                    }
                }
                using (IDataReaderEx rd = dbConn.getResultReaderEx(string.Format(sql, UStZeile_Dreiecksgeschäft)))
                {
                    while (rd.Read())
                    {
						WriteDataRow(xmlWriter, rd,m++,true);
                    }
                }
                // These three calls close dataset, instance and the root element in that order.
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
            }
            catch (Exception ex)
            {
                // Rethrowing the caught object this way resets its stack trace.
                throw ex;
            }
            finally
            {
                // Flushes and closes the file even when an exception occurred during writing.
                if (xmlWriter != null)
                {
                    xmlWriter.Flush();
                    xmlWriter.Close();
                }
            }

        }
        /// <summary>
        /// Every header value is written as an "element" node whose id attribute names the form
        /// field.
        /// </summary>
        private void WriteElement(XmlTextWriter xmlWriter, string valueAttribut, string text)
        {
            WriteElement(xmlWriter, "element", "id", valueAttribut, text);
        }
        private void WriteElement(XmlTextWriter xmlWriter, string nameElement, string nameAttribut, string valueAttribut, string text)
        {
            xmlWriter.WriteStartElement(nameElement);
            xmlWriter.WriteAttributeString(nameAttribut, valueAttribut);
            xmlWriter.WriteString(text);
            xmlWriter.WriteEndElement();
        }
        private void WriteDataRow(XmlTextWriter xmlWriter, IDataReaderEx rd, int Zähler, bool Dreieck)
        {
            xmlWriter.WriteStartElement("datarow");

            string landKrz, ustID,umsatzart;

            try
            {
                ustID = GetValidUStID(rd.GetString("UST"), out landKrz);
                // The customer's country prefix must have two characters, and the remainder must
                // have 1 to 13 letters or digits. Otherwise the error message shows the raw stored
                // ID.
                if ((landKrz.Length != 2) || (ustID.Length == 0) || (ustID.Length > 13))
                {
                    throw new FormatException();
                }

                WriteElement(xmlWriter, "knre1", landKrz);
                WriteElement(xmlWriter, "knre2", ustID);
            }
            catch (FormatException)
            {
                throw new ApplicationException(Sprachtools.Translate("Die USt-IdNr. '{0}' ist nicht korrekt.",rd.GetString("UST")));
            }

            // "F0" rounds the summed amount to a whole number with no decimal places.
            WriteElement(xmlWriter, "betrag", rd.GetDecimal("Betrag").ToString("F0"));

            WriteElement(xmlWriter, "zeile_m", Zähler.ToString());

            // Maps the flag to the report's turnover-type code: false (goods delivery) gives "0"
            // and true (triangular transaction) gives "2".
            umsatzart = Dreieck.ToString().ToLower();

            if (umsatzart.Equals("false") == true)
            {
                umsatzart = "0";
            }
            else if (umsatzart.Equals("true") == true)
            {
                umsatzart = "2";
            }
            else
            {
                umsatzart = "1";
            }

            WriteElement(xmlWriter, "umsatz_art", umsatzart);

            xmlWriter.WriteEndElement();

        }
    }
}
