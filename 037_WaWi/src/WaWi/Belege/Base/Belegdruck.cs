using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using FormularModul;
using Microsoft.Win32;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WährungsModul;
using CallaTia;
using WindowsControlLibrary.ZephirEinrichtung;
using WaWi.Belege.UBLXML;

namespace WaWi.Belege.Base
{
    /// <summary>
    /// Klasse zur Verwaltung des Drucks eines Beleges.
    /// Behandelt die Anpassung an die verschiedenen Sprachen, Währungen,
    /// Ablage in die Datenbank usw.
    /// </summary>
    public partial class Belegdruck
    {
        //hier konnte keine für die BB oder VK und EK gemeinsam genutzte Oberklasse geschaffen werden, also wird alles in EINER
        //Klasse mit verschiedenen Modes verwaltet (je nach BelegTyp)

        public EventHandler Closed;     //löst nach Beendigung des Drucks/der PDF-Erzeugung aus

        private static DB_Connection dbConn = User.Current.Datenbankverbindung;

        private DataTable dtAnschriftBelegkopf;

        private WaWiEinrichtung.WaWiEinrichtung wawiEinrichtung;

        private System.Windows.Forms.Form parent;           //übergeordnetes Formular
        private IBeleg beleg;                               //Referenz auf den Beleg als Referenz auf die jeweilige Belegklasse
        private Sprache empfängerSprache;                   //Sprache des anzuschreibenden
        private ISOcode empfängerSpracheIsoCode;            //Sprache als ISOcode
        private ZephirEinrichtung ze;                       //Handle auf die Zephir Follow-Up Einrichtung
        public ZugferdXMLExport Zugferd;                    //Referenz auf die Klasse zur Erzeugung der Zugfeed-Rechnung
        private Lieferanschrift lieferanschriftbelegkopf;   //Lieferanschrift im Belegkopf
        public bool Aufkleberdruck;                         //Soll Aufkleber statt Adresse beim Ausdruck angedruckt werden.
        bool ausdruckInOrdnung;                             //gibt an, ob der Ausdruck erfolgt ist
        public bool DruckohneFormular;                      //gibt an, ob der Beleg ohne FormularModul gedruckt werden soll
        public bool ElekRechnung;                           //gibt an, ob eine elektronische Rechnung erzeugt werden soll
        public bool Kassenbondruck;                         // Gibt an, ob der Kassenbon gedruckt werden soll
        bool druckProjektElementsInBelegKopf;               //gibt an, ob Projektmodul-Elemente im Kopf vorhanden sind und somit im Druck berücksichtigt werden müssen
        bool lagerDruck;                                    //gibt an, ob das Formular als Lagerbeleg gedruckt werden soll
        static bool separaterAnsprechpartner;                         //ja, wenn in den erweiterten Lizensierungseinstellungen für den Mandanten dieses freigeschaltet wird.
        private bool lieferanschriftdrucken;                //soll die Lieferanschrift auf den Beleg gedruckt werden?
        private bool mehrereLieferanschriftenvorhanden;     //Gibt es mehrere abweichende Lieferanschriften in den Artikelpositionen/Teilan
        private decimal abrNetto;
        private decimal abrBrutto;

        Dictionary<int, String> dictStSchl = new Dictionary<int, string>();

        /* Der magische Präfix sorgt dafür, dass wir definitiv prüfen können, ob ein
         *  String den Inhalt eines Buffers mit unmanaged Daten enthält.
         *  Der BELNR in den MAGIC-Blöcken ist nur aus Paranoia dabei und wird in den ersten 
         *  15 Zeichen vorausgesetzt.
         */
        private static readonly string magicPrefix1 = "@@GÆB@@";

        Calendar cal = CultureInfo.CurrentCulture.Calendar;
        int druckBelegID = 0;
        int druckBelegStammID;
        int hauptBelegID;
        int sprachID = 0;
        string leistungsEmpfänger;
        string referenznummer;
        string referenznummervergleich;
        string belegPDFPfad = "";

        decimal[] steuern = new decimal[3];

        static Belegdruck()
        {
            // Extended feature 8 turns on separate contact persons. The registry value can only
            // turn this on, never off, because of the |= below.
            separaterAnsprechpartner = Lizenzen.CheckExtendedFeature(8);
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(User.Current.RegistryBasePath + "\\Anpassungen\\Pelsavia"))
                {
                    if (key != null)
                    {
                        string wert = key.GetValue("Separater Ansprechpartner", 0).ToString();
                        // The registry value is accepted as "1" or as "true" in any letter case.
                        // Any other value leaves the licence result unchanged.
                        separaterAnsprechpartner |= wert == "1" || wert.ToLower() == "true";
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public Belegdruck()
        {
            
            wawiEinrichtung = WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();
        }

        /// <summary>
        /// Wird vom Stapeldruck verwendet um zu zum Prüfen, ob alle Belege ausgedruckt wurden.
        /// </summary>
        public bool Ausgedruckt
        {
            get
            {
                return ausdruckInOrdnung;
            }
        }

        /// <summary>
        /// Der Aktuelle Beleg wäre grundsätzlich fähig eine kompatible Elektronische Rechnung zu erstellen.
        /// </summary>
        public bool ElektronischeRechnungMöglich
        {
            get
            {
                // Only invoices (EK_Eingangsrechnung1 = Rechnung) qualify, and both a Zugferd
                // export and the ElekRechnung flag must be present.
                return Zugferd != null && ElekRechnung && beleg.BelegTyp == BelegTyp.EK_Eingangsrechnung1;
            }
        }

        /// <summary>
        /// Geht alle bisherigen Abr_Belege, die auf dieselbe Bestellung wie beleg verweisen durch und 
        /// sammelt die Daten für den Abrechnungsblock am Fuß der jeweilig
        /// nächsten Abschlagsrechnung auf.
        /// </summary>
        private ZephirDataTable ABR_Belege_Abschluss(int HauptbelegID, int BelegID)
        {
            //Die Relevanten Felder suchen wir von den entsprechenden Tabellen zusammen...
            ZephirDataTable dt = new ZephirDataTable(dbConn, "SELECT DISTINCT e1.BelegID,eb1.dateAusgang AS DateFB,eb1.Belegnummer,eb1.fpStSchlWert1,eb1.fpStSchlSteuerbetrag1,st1.fpSteuersatz," +
                "eb1.fpStSchlWert2,eb1.fpStSchlSteuerbetrag2,st2.fpSteuersatz,eb1.fpStSchlWert3," +
                "eb1.fpStSchlSteuerbetrag3,st3.fpSteuersatz,eb1.fpGesamtwert,0 AS fpGesamtwert2,eb1.eBruttoNetto,eb1.BelegTyp,eb1.eTypSchluessel FROM bestellungartikelpositionen b" +
                " JOIN einkaufartikelpositionen e1 ON e1.BestellungArtikelPositionenID=b.BestellungArtikelPositionenID" +
                " JOIN einkaufbeleg eb1 ON eb1.BelegID=e1.BelegID" +
                " LEFT JOIN steuerschluessel st1 ON st1.SteuerschluesselID=eb1.StSchlID1" +
                " LEFT JOIN steuerschluessel st2 ON st2.SteuerschluesselID=eb1.StSchlID2" +
                " LEFT JOIN steuerschluessel st3 ON st3.SteuerschluesselID=eb1.StSchlID3\r" +
                $" WHERE b.BestellungID={HauptbelegID}" +
                $" AND eb1.BelegID<{beleg.ID}" +
                $" AND eb1.Belegtyp={((uint)BelegTyp.EK_Eingangsrechnung1).ToString()}" +
                " AND eb1.eTypSchluessel IN" + BelegBase.abr_tsr + " ORDER BY 1");

            dt.First();

            int Abfb = 0, Ssfb = 0;
            // Numbers earlier entries of the bill in query order, by ascending BelegID:
            // down-payment invoices and partial final invoices are counted separately, so the same
            // bill may list "1. Abschlagsrechnung" next to "1. Teilschlussrechnung".
            while (!dt.EOF)
            {
                dt["Belegnummer"] = (dt.GetInt32("eTypSchluessel") == (int)TypSchlüssel.Abschlagsrechnung ?
                    Sprachtools.Translate("{0}. Abschlagsrechnung ", ++Abfb) :
                    Sprachtools.Translate("{0}. Teilschlussrechnung ", ++Ssfb)) +
                    Sprachtools.Translate("{0} vom {1}", dt.GetString("Belegnummer"), dt.GetDateTime("DateFB").ToShortDateString());
                dt.Next();
            }

            bool AbrGesehen = false; //Wurde bereits eine (Teil-)Schlussrechnung gelesen?

            // The second pass runs backwards from the newest entry. After the first partial or
            // final bill is seen, every older down-payment invoice is dropped, because that bill
            // already settled it. Example with IDs 10 ABR, 12 ABR, 15 TeilSRE, 18 ABR: 18 stays,
            // 15 stays, and 12 and 10 are removed.
            dt.Last();
            while (!dt.BOF)
            {
                if (dt.GetInt32("eTypSchluessel") == (int)TypSchlüssel.Teilschlußrechnung ||
                    dt.GetInt32("eTypSchluessel") == (int)TypSchlüssel.Schlußrechnung)
                {
                    AbrGesehen = true;
                }
                else if (AbrGesehen || dt.GetInt32("BelegID") > BelegID)
                {
                    // After RemoveRow the loop continues without Prior, so the cursor position
                    // left by RemoveRow decides which row is checked next. Adding a Prior here
                    // changes which rows get skipped.
                    dt.RemoveRow();
                    continue;
                }

                dt.Prior();
            }

            return dt;
        }

        /// <summary>
        /// hängt den neuen Textwert an, wenn er nicht leer/null ist
        /// </summary>
        private string AddLine(string S, string Addition)
        {
            if (!string.IsNullOrEmpty(Addition))
                return S + Addition + "\r\n";
            return S;
        }

        /// <summary>
        /// rechnet einen Zahlenwert in Worte um
        /// </summary>
        /// <param name="Zahl">der zu konvertierende Zahlenwert</param>
        /// <param name="Iso">die Sprache in die übersetzt werden soll</param>
        /// <param name="Währung">die Währung in die der Zahlenwert umgerechnet wurde</param>
        private string ConvertNumberToText(decimal Zahl, string Iso, Währung Währung)
        {
            string Strretval = "";
            // The amount is formatted with the invariant culture, so the decimal separator is
            // always a point, whatever the current culture uses.
            string[] Split = Math.Abs(Zahl).ToString("f2", CultureInfo.InvariantCulture).Split('.');
            ulong n, n2;
            // TryParse leaves n at 0 if the integer part cannot be parsed, for example when it has
            // group separators. Negative amounts are written out by their absolute value.
            ulong.TryParse(Split[0].Trim(), out n);
            switch (Iso)
            {
                case "esp":
                case "spa":
                    Strretval = ConverterNumberToText.NumbertoWordsSp(n) + " " + Währung.Bezeichnung;
                    // The cents are added only when they are not zero and the currency has decimal
                    // places. Example: 12.05 in a currency with two decimals gives the words for
                    // 12, the currency name, and the words for 5. The cents get no unit word of
                    // their own.
                    if (Split.Length == 2 && ulong.Parse(Split[1]) != 0 && Währung.Nachkommastellen > 0)
                    {
                        ulong.TryParse(Split[1].Trim(), out n2);
                        Strretval += " " + ConverterNumberToText.NumbertoWordsSp(n2);
                    }
                    break;
                case "fre":
                    Strretval = ConverterNumberToText.NumbertoWordsFr(n) + " " + Währung.Bezeichnung;
                    if (Split.Length == 2 && ulong.Parse(Split[1]) != 0 && Währung.Nachkommastellen > 0)
                    {
                        ulong.TryParse(Split[1].Trim(), out n2);
                        Strretval += " " + ConverterNumberToText.NumbertoWordsFr(n2);
                    }
                    break;
                case "eng":
                    Strretval = ConverterNumberToText.NumbertoWordsEn(n) + " " + Währung.Bezeichnung;
                    if (Split.Length == 2 && ulong.Parse(Split[1]) != 0 && Währung.Nachkommastellen > 0)
                    {
                        ulong.TryParse(Split[1].Trim(), out n2);
                        Strretval += " " + ConverterNumberToText.NumbertoWordsEn(n2);
                    }
                    break;
                // Every ISO code not listed falls back to German, and this includes a null code.
                default: //deutsch
                    Strretval = ConverterNumberToText.NumbertoWordsDe(n) + " " + Währung.Bezeichnung;
                    if (Split.Length == 2 && ulong.Parse(Split[1]) != 0 && Währung.Nachkommastellen > 0)
                    {
                        ulong.TryParse(Split[1].Trim(), out n2);
                        Strretval += " " + ConverterNumberToText.NumbertoWordsDe(n2);
                    }
                    break;
            }
            return Strretval;
        }

        private static readonly string rtfUmbruch = "{\\rtf1\\ansi\\viewkind4\\uc1\\pard\\lang1031 \\par}";

        /// <summary>
        /// Erweitert die Dataset-Instanz bei Rechnungsbelegen um den QR-Code der elektronischen Rechnung
        /// (Tabelle DruckBelegStamm, Spalte blobBild) und legt die Daten in der Tabelle druckbelegstamm ab.
        /// </summary>
        /// <param name="ds"></param>
        private void DataSetAusBelegstammErweitern(DataSet ds)
        {

            bool tablesLocked = false;

            try
            {
                // ------------------- Daten für die Erzeugung des QR-Codes ---------------------
                if (BelegTypen.IsRechnungsbeleg(beleg.BelegTyp) && Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.Zf_Rechnung22) > 0)
                {

                    var xml = new UBLXML.UBLXMLExport((beleg as BelegBase), wawiEinrichtung);
                    // When the document yields no QR code, the data set stays unchanged and
                    // nothing is written to the database.
                    if (xml.QR == null)
                        return;

                    //Der folgende master-Code(druckbelegstamm) wird im Formular-Editor im Kontext von 
                    //druckbelegstamm verwendet!

                    //Im folgenden wird eine neue Data-Table erzeugt und dem übergeordneten DataSet adden,
                    //und im Layout-Editor als eingene Spalte zur Tabelle druckbelegstamm dargestellt
                    DataTable newDataTable = new DataTable("DruckBelegStamm");
                    DataColumn newColumn = newDataTable.Columns.Add("blobBild", System.Type.GetType("System.Byte[]"));
                    newColumn.AllowDBNull = true;
                    DataRow newRow = newDataTable.NewRow();
                    newRow[newColumn] = xml.QR.BildListe;
                    newDataTable.Rows.Add(newRow);
                    ds.Tables.Add(newDataTable);

                    //ab hier wird der Datensatz in einer Copy&Paste-Manier in die echte Tabelle driptpragen...
                    dbConn.LockTables(
                                "druckbelegstamm",
                                "WRITE");

                    tablesLocked = true;

                    ZephirDataTable parmDT =
                        new ZephirDataTable(dbConn, "SELECT * FROM druckbelegstamm WHERE FALSE");

                    DataColumnCollection columns =
                        ds.Tables["DruckBelegStamm"].Columns;

                    ParameterArray parametersLabel = new ParameterArray
                {
                    new Parameter("UserID", User.Current.UserID)
                };

                    ParameterArray parameters = new ParameterArray();


                    foreach (DataRow row in ds.Tables["druckbelegstamm"].Rows)
                    {
                        //kopieren der Spalte temp_colX in die entsprechende druckbelegstamm.speicherfeldX
                        for (int i = 0; i < columns.Count; i++)
                        {
                            if (parmDT.HasField(columns[i].ColumnName))
                            {
                                parameters.Add(
                                    new Parameter(
                                        columns[i].ColumnName,
                                        row[columns[i]]
                                    )
                                );
                            }
                        }

                        //abschließen der Parameter...
                        parameters.AddRange(parametersLabel.ToArray());
                        //Datensatz wegpacken und merken für die druckbelegstamm-saubermacher später..
                        druckBelegStammID = dbConn.InsertValues_ID(
                                "druckbelegstamm",
                                parameters.ToArray());
                        parameters.Clear();

                    }
                }
                return;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                if (tablesLocked)
                    dbConn.UnlockTables();
            }
        }
    }
}
