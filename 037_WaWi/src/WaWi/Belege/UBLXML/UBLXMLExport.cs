/*
 * Builds a UBL 2.1 XML invoice or credit note for one document (Beleg) as a single string in the
 * xml field, then either hands the object to WebService or writes the text to a file. The
 * four-parameter constructor runs the whole flow: Parameterinitialisieren copies document and
 * company values into string fields, CUFEErzeugen hashes them, RechnungsArtSelektieren picks the
 * customization code, and ErstelleXML assembles the text. XMLKopferstellen starts xml afresh and
 * calls the section builders in document order, and each of them appends to xml with indentation
 * from EscapesequenzErstellen. The builders share state through fields such as Inland,
 * Istrechnung, cufe, Dokumentcode and CodeZahlungsart, so the call order in the constructor and in
 * RechnungsKopferstellen must be kept.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Zahlungsbedingungen;
using WaWi.Belege.Base;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WaWi.Belege.WaWiEinrichtung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.UBLXML
{
    /// <summary>
    /// An instance does all its work in its constructor. Afterwards its public fields hold the
    /// derived values and, unless the web service path was taken, the finished XML text.
    /// </summary>
    public class UBLXMLExport
    {
        public User User;
        /// <summary>
        /// Starts true, but both constructors set it to false before any XML is built. When true,
        /// XMLKopferstellen would leave out the extension namespaces and the UBLExtensions block.
        /// </summary>
        private bool validierungsmodus = true;
        /// <summary>
        /// Taken from the user's connection and used here only to read the date whose two-digit
        /// year goes into the export file name.
        /// </summary>
        private DB_Connection dbConn;
        public BelegBase Beleg;
        public WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung WE;
        
        /// <summary>
        /// Verschlüsselungsschlüssel, wird aus verschiedenen Attributen erstellt (siehe PDF Seite 62)
        /// </summary>
        private string cufe = "";
        public QRKodierung QR;
        /// <summary>
        /// Text built by QRCodeerzeugen from the invoice values and cufe. It is written escaped
        /// into sts:QRCode, so it must be built after CUFEErzeugen for the hash to appear in it.
        /// </summary>
        private string qrzeichenkette;
        /// <summary>
        /// Uppercase hex SHA-384 of software number plus PIN. CUFEErzeugen sets it for both
        /// invoices and credit notes, and it is written into sts:SoftwareSecurityCode.
        /// </summary>
        private string sicherheitscode = "";
        /// <summary>
        /// One entry per distinct order document number found on the item positions, keyed by that
        /// number as text. It is filled in Parameterinitialisieren and turned into
        /// cac:OrderReference elements.
        /// </summary>
        public Dictionary<string, IBeleg> Belegnummern;
        /// <summary>
        /// True when the customer's country ID equals the company's default country ID. It is set
        /// only in Parameterinitialisieren and drives the type codes, customization code 04, and
        /// whether the customer ID carries scheme attributes.
        /// </summary>
        public bool Inland;
        /// <summary>
        /// Selects Invoice versus CreditNote element names, the tv/nc file prefix and whether a
        /// CUFE is computed. Every document type other than BelegRechnung is exported as a credit
        /// note.
        /// </summary>
        public bool Istrechnung;
        /// <summary>
        /// Base indentation depth, reset to 0 in ErstelleXML. Every builder indents relative to it
        /// with at + n tabs.
        /// </summary>
        private int at;
        /// <summary>
        /// Copied from WE.CITec in Parameterinitialisieren and used only as part of the CUFE input
        /// string.
        /// </summary>
        private string cITec;
        /// <summary>
        /// Tax scheme codes that go into the CUFE input next to their amounts. codeImp1 is also
        /// written as the TaxScheme ID of every IVA subtotal, on lines and in the document totals.
        /// </summary>
        private string codeImp1;
        private string codeImp2;
        private string codeImp3;

        /// <summary>
        /// Set by RechnungsArtSelektieren and written as cbc:CustomizationID in the header.
        /// </summary>
        public string CodeRechnungsart;
        /// <summary>
        /// Set by Zahlungsartausgeben just before RechnungsZahlungsdatenerstellen writes it into
        /// cbc:PaymentMeansCode.
        /// </summary>
        public string CodeZahlungsart;
        /// <summary>
        /// Overwritten on each Dokumentcodeausgeben call. The supplier and customer builders each
        /// call it and then read it twice, so a value never carries over from one party to the
        /// other.
        /// </summary>
        public string Dokumentcode;

        /// <summary>
        /// Rechnungsdatum in dem Format jjjjmmtt
        /// </summary>
        public string FecFac; 

        /// <summary>
        /// Systemtaktzeit in dem Format hh:mm:ss
        /// </summary>
        public string HorFac;

        /// <summary>
        /// The company's e-invoice tax number. It is part of the CUFE and QR text and is written as
        /// the supplier's CompanyID.
        /// </summary>
        public string NitFE;
        /// <summary>
        /// The customer's e-invoice tax number. It is part of the CUFE and QR text, it is written
        /// as the customer IDs, and its first ten characters go into the archive file name.
        /// </summary>
        public string NumAdq;

        /// <summary>
        /// Invoice number: WE.PräfixRechungsnummer followed by the document number. It is written
        /// as cbc:ID and used in the CUFE, the QR text and the file name.
        /// </summary>
        public string NumFac;
        /// <summary>
        /// Set to "2" in Parameterinitialisieren and used only as the last part of the CUFE input.
        /// </summary>
        private string tipoAmbiente;
        /// <summary>
        /// Net total with two decimals and a dot as separator. It is reused as LineExtensionAmount
        /// in the totals and as BaseAmount of the document-level discount and surcharge.
        /// </summary>
        public string ValFac;
        /// <summary>
        /// BasisBetragSkonto with two decimals. It is written as PayableAmount and is part of the
        /// CUFE and QR text.
        /// </summary>
        public string ValTot;
        /// <summary>
        /// Pre-formatted tax amounts. ValImp1 is the main IVA TaxTotal amount; ValImp2 and ValImp3
        /// are the amounts of the QStMwSt and QStGwSt TaxTotal blocks.
        /// </summary>
        public string ValImp1;
        public string ValImp2;
        public string ValImp3;
        /// <summary>
        /// The document text. XMLKopferstellen assigns it afresh and every other builder appends
        /// with +=, so in one pass no builder may run before XMLKopferstellen.
        /// </summary>
        public string xml;

        /// <summary>
        /// Uses User.Current and runs ErstelleXML(true), which builds only the QR text and the
        /// QRKodierung. xml stays null, and nothing is written or sent.
        /// </summary>
        public UBLXMLExport(BelegBase Beleg, WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung WE)
        {
            User = User.Current;
            dbConn = User.Datenbankverbindung;

            this.Beleg = Beleg;
            this.WE = WE;
            validierungsmodus = false;
            if (this.Beleg.BelegTyp == BelegTyp.BelegRechnung)
                Istrechnung = true;//Wenn es sich um eine Rechnung handelt, dann wird dies in der Variable gesetzt

            RechnungsArtSelektieren();
            ErstelleXML(true);
        }

        /// <summary>
        /// Full export: derives the fields, hashes them, and then either passes this instance to
        /// WebService or builds the XML. For archive dispatch it also writes the XML to disk. With
        /// Massenexport true the file goes straight to WE.DokPfadERechnungExport; otherwise the
        /// user picks the target in a save dialog.
        /// </summary>
        public UBLXMLExport(User User, BelegBase Beleg, WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung WE, bool Massenexport)
        {
            // The caller supplies the user, so company data and the connection come from that
            // user. RechnungsArtSelektieren still reads User.Current.
            this.User = User;
            dbConn = this.User.Datenbankverbindung;
            this.Beleg = Beleg;
            this.WE = WE;
            validierungsmodus = false;
            if (this.Beleg.BelegTyp == BelegTyp.BelegRechnung)
                Istrechnung = true;//Wenn es sich um eine Rechnung handelt, dann wird dies in der Variable gesetzt

            // Must run first: CUFEErzeugen, RechnungsArtSelektieren (through Inland) and every
            // builder read the fields it fills.
            Parameterinitialisieren();

            // Runs before ErstelleXML because QRCodeerzeugen copies cufe into the QR text and the
            // header writes it into both UUID elements.
            CUFEErzeugen();

            RechnungsArtSelektieren();
            // In the web service branch no XML text is built here; WebService receives the whole
            // instance.
            if (WE.VersandArt == Versandart.Webservice)
            {
                new WebService(WebService.WebServiceArt.RechnungErstellen, this);
            }
            else
            {
                ErstelleXML(false); //Hier wird die XML für E-Rechnung erstellt

                // For any dispatch type other than Archivdatei, the text stays only in xml and no
                // file is written.
                if (WE.VersandArt == Versandart.Archivdatei)
                {
                    // The folder check runs only for interactive export. An empty path skips it,
                    // and the dialog then opens without a preset folder.
                    if (!Massenexport && !string.IsNullOrEmpty(this.WE.DokPfadERechnungExport) && !Directory.Exists(this.WE.DokPfadERechnungExport))
                        throw new Exception(Sprachtools.Translate("Das Verzeichnis '{0}' existiert nicht,\rbitte überprüfen sie den Verzeichnispfad in der WaWi-Einrichtung.", this.WE.DokPfadERechnungExport));

                    // File name layout: tv or nc, ten characters of NumAdq, three zeros, a
                    // two-digit year, then ten characters of NumFac. That gives 27 characters
                    // before .xml.
                    string Dateiname = "";
                    if (Istrechnung)
                        Dateiname = "tv";
                    else
                        Dateiname = "nc";

                    // Cut to ten characters or padded on the right with zeros; for example,
                    // 900123456 becomes 9001234560.
                    string NummerDian = NumAdq;
                    if (NummerDian.Length > 10)
                        NummerDian = NummerDian.Substring(0, 10);
                    else if (NummerDian.Length < 10)
                        for (int i = NummerDian.Length; i < 10; i++)
                            NummerDian += "0";

                    Dateiname += NummerDian;
                    Dateiname += "000"; //Präfix ist bei mir immer leer und deshalb mach' ich hier 3 Nullen
                    // The year comes from dbConn.GetDate(), not from the document date.
                    // Substring(2, 2) keeps the last two digits of the four-digit year.
                    string Jahr = dbConn.GetDate().Year.ToString();
                    Jahr = Jahr.Substring(2, 2);
                    Dateiname += Jahr;
                    // Same rule for the invoice number: a NumFac of FE123 becomes FE12300000, and
                    // longer numbers lose everything after the tenth character.
                    string BelegnummerXChar = NumFac;
                    if (BelegnummerXChar.Length > 10)
                        BelegnummerXChar = BelegnummerXChar.Substring(0, 10);
                    else if (BelegnummerXChar.Length < 10)
                        for (int i = BelegnummerXChar.Length; i < 10; i++)
                            BelegnummerXChar += "0";

                    Dateiname += BelegnummerXChar;

                    if (Massenexport)
                    {
                        // Folder path and file name are joined by plain concatenation, so
                        // WE.DokPfadERechnungExport needs a trailing separator for the file to
                        // land inside that folder. An existing file of the same name is
                        // overwritten, and the text is written as UTF-8 to match the XML
                        // declaration.
                        using (StreamWriter sw = new StreamWriter(this.WE.DokPfadERechnungExport + Dateiname + ".xml", false, Encoding.UTF8))
                        {
                            sw.Write(xml);
                        }
                    }
                    else
                    {
                        // The dialog proposes the built name, filters for .xml and starts in the
                        // configured folder if one is set. RestoreDirectory puts the process
                        // working directory back after the dialog closes.
                        using (var Dlg = new SaveFileDialog())
                        {
                            Dlg.FileName = Dateiname;
                            Dlg.Filter = "XML Dateien (*.xml)|*.xml";
                            Dlg.DefaultExt = "xml";
                            Dlg.RestoreDirectory = true;
                            if (!string.IsNullOrEmpty(this.WE.DokPfadERechnungExport))
                                Dlg.InitialDirectory = this.WE.DokPfadERechnungExport;
                            // Cancelling the dialog writes nothing and raises no error.
                            if (Dlg.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK)
                                using (StreamWriter sw = new StreamWriter(Dlg.FileName, false, Encoding.UTF8))
                                {
                                    sw.Write(xml);
                                }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Computes cufe for invoices only and sicherheitscode in every case. Credit notes keep
        /// cufe as an empty string, which then appears empty in both UUID elements and in the QR
        /// text.
        /// </summary>
        private void CUFEErzeugen()
        {
            if (Istrechnung)
            {
                string Cadena = "";
                // The order of fields in this concatenation defines the hash input. Changing it,
                // or changing any field's formatting in Parameterinitialisieren, changes the CUFE.
                // Values are joined without separators: codeImp1 "01" followed by ValImp1 "19.00"
                // gives "0119.00".
                Cadena = NumFac + FecFac + HorFac + ValFac + codeImp1 + ValImp1 + codeImp2 + ValImp2 + codeImp3 + ValImp3 +
                         ValTot + NitFE + NumAdq + cITec + tipoAmbiente;
                //Cadena enthälft ungeordnet Informationen über die Rechnung. Diese werden anschließend transformiert in einem 43 Zeichen langen Schlüssel
                StringBuilder CUFE = new StringBuilder(43);
                using (var sha384 = new SHA384Managed())
                {
                    // Encoding.Default turns the string into bytes, so any non-ASCII characters
                    // are hashed according to the platform's default encoding. Through X2 the 48
                    // hash bytes become 96 uppercase hex digits; for example, byte 10 becomes
                    // "0A".
                    var hash = sha384.ComputeHash(Encoding.Default.GetBytes(Cadena));
                    sha384.Clear();
                    foreach (var item in hash)
                    {
                        CUFE.Append(item.ToString("X2"));
                    }
                }

                cufe = CUFE.ToString();
            }
            //Der Sicherheitscode wird aus verschiedenen Attributen entsprechend dieses Pseudocodes erstellt:
            //Codigo de Seguridad = Sha384(NumeroSoftware + PIN )

            string Cadena2 = WE.SoftwareNummer + WE.SoftwarePin;
            // Same hashing as the CUFE, over the software number directly followed by the PIN,
            // with no separator.
            StringBuilder CodigoSeguridad = new StringBuilder(43);
            using (var sha384 = new SHA384Managed())
            {
                var hash = sha384.ComputeHash(Encoding.Default.GetBytes(Cadena2));
                sha384.Clear();
                foreach (var item in hash)
                {
                    CodigoSeguridad.Append(item.ToString("X2"));
                }
            }

            sicherheitscode = CodigoSeguridad.ToString();
        }

        /// <summary>
        /// Das gibt ausschließlich für die Spalte "SchemeId" <cbc:PartyIdentification> einen Nummerncode aus.
        /// </summary>
        /// <param name="Art"></param>
        public void Dokumentcodeausgeben(UmsatzsteuerIDArt Art)
        {
            // Compares by ID, so any instance with a matching ID maps the same way. NIT,
            // UmsatzsteuerID, Sonstige and any unlisted kind all give 31. Steuerartzurückgeben
            // maps the same kinds to other codes: Ausweis gives 12 here but 22 there, and
            // AusländerKarte gives 22 here but 42 there.
            Dokumentcode = "";
            if (Art.ID == UmsatzsteuerIDArt.AusländerKarte.ID)
                Dokumentcode = "22";
            else if (Art.ID == UmsatzsteuerIDArt.Ausweis.ID)
                Dokumentcode = "12";
            else if (Art.ID == UmsatzsteuerIDArt.NIT.ID || Art.ID == UmsatzsteuerIDArt.UmsatzsteuerID.ID ||
                     Art.ID == UmsatzsteuerIDArt.Sonstige.ID)
                Dokumentcode = "31";
            else if (Art.ID == UmsatzsteuerIDArt.Reisepass.ID)
                Dokumentcode = "41";
            else
                Dokumentcode = "31";
        }

        /// <summary>
        /// With NurIntialisierung true, only the QR text and QRKodierung are produced. Otherwise
        /// XMLKopferstellen builds the whole document and the root element is closed here.
        /// Resetting at to 0 makes the root start without indentation.
        /// </summary>
        private void ErstelleXML(bool NurIntialisierung)
        {
            at = 0;
            QRCodeerzeugen(true);
            if (!NurIntialisierung)
            {
                XMLKopferstellen();
                // The root closes with the same Invoice/CreditNote choice that XMLKopferstellen
                // used to open it, because both read Istrechnung.
                xml += EscapesequenzErstellen(at) + "</" + (Istrechnung ? "Invoice" : "CreditNote") + ">";
            }
        }

        /// <summary>
        /// Writes two ext:UBLExtension entries: the first holds the sts:DianExtensions block, the
        /// second an empty ExtensionContent. Authorization number, period, prefix and range are
        /// literal text, the same for every document. The country code comes from the company
        /// address, the provider IDs and software number from WE, and the security code and QR text
        /// from fields.
        /// </summary>
        private void Erweiterungenerstellen()
        {
            xml += EscapesequenzErstellen(at + 1) + "<ext:UBLExtensions>";
            // sicherheitscode and qrzeichenkette must already be set. CUFEErzeugen and
            // QRCodeerzeugen do this before XMLKopferstellen calls this method.
            xml += EscapesequenzErstellen(at + 2) + "<ext:UBLExtension>" + EscapesequenzErstellen(at + 3) +
                   "<ext:ExtensionContent>" + EscapesequenzErstellen(at + 4) + "<sts:DianExtensions>" + EscapesequenzErstellen(at + 5) +
                   "<sts:InvoiceControl>" + EscapesequenzErstellen(at + 6) +
                   "<sts:InvoiceAuthorization>18760000001</sts:InvoiceAuthorization>" +
                   EscapesequenzErstellen(at + 6) + "<sts:AuthorizationPeriod>" + EscapesequenzErstellen(at + 7) +
                   " <cbc:StartDate>2019-01-19</cbc:StartDate>" + EscapesequenzErstellen(at + 7) +
                   "<cbc:EndDate>2030-01-19</cbc:EndDate>" + EscapesequenzErstellen(at + 6) +
                   "</sts:AuthorizationPeriod>" + EscapesequenzErstellen(at + 6) + "<sts:AuthorizedInvoices>" +
                   EscapesequenzErstellen(at + 7) + "<sts:Prefix>SETP</sts:Prefix>" + EscapesequenzErstellen(at + 7) +
                   "<sts:From>990000000</sts:From>" + EscapesequenzErstellen(at + 7) + "<sts:To>995000000</sts:To>" +
                   EscapesequenzErstellen(at + 6) + "</sts:AuthorizedInvoices>" + EscapesequenzErstellen(at + 5) +
                   "</sts:InvoiceControl>" + EscapesequenzErstellen(at + 5) + "<sts:InvoiceSource>" +
                   EscapesequenzErstellen(at + 6) +
                   "<cbc:IdentificationCode listAgencyID=\"6\" listAgencyName=\"United Nations Economic Commission for Europe\" listSchemeURI=\"urn:oasis:names:specification:ubl:codelist:gc:CountryIdentificationCode-2.1\">" +
                   User.Mandant.Anschrift.LändercodeIntrastat +
                   "</cbc:IdentificationCode>" + EscapesequenzErstellen(at + 5) + "</sts:InvoiceSource>" +
                   EscapesequenzErstellen(at + 5) + "<sts:SoftwareProvider>" + EscapesequenzErstellen(at + 6) +
                   "<sts:ProviderID schemeAgencyID=\"195\" schemeAgencyName=\"CO, DIAN (Dirección de Impuestos y Aduanas Nacionales)\" schemeID=\"4\" schemeName=\"31\">" +
                   WE.LieferantenNummer + "</sts:ProviderID>" + EscapesequenzErstellen(at + 6) +
                   "<sts:SoftwareID schemeAgencyID=\"195\" schemeAgencyName=\"CO, DIAN (Dirección de Impuestos y Aduanas Nacionales)\">" +
                   WE.SoftwareNummer + "</sts:SoftwareID>" + EscapesequenzErstellen(at + 5) +
                   "</sts:SoftwareProvider>" + EscapesequenzErstellen(at + 5) +
                   "<sts:SoftwareSecurityCode schemeAgencyID=\"195\" schemeAgencyName=\"CO, DIAN (Dirección de Impuestos y Aduanas Nacionales)\">" +
                   sicherheitscode + "</sts:SoftwareSecurityCode>" + EscapesequenzErstellen(at + 5) +
                   "<sts:AuthorizationProvider>" + EscapesequenzErstellen(at + 6) +
                   "<sts:AuthorizationProviderID schemeAgencyID=\"195\" schemeAgencyName=\"CO, DIAN (Dirección de Impuestos y Aduanas Nacionales)\" schemeID=\"4\" schemeName=\"31\">" +
                   WE.LieferantenNummerAuthorisiert +
                   "</sts:AuthorizationProviderID>" + EscapesequenzErstellen(at + 5) +
                   "</sts:AuthorizationProvider>" + EscapesequenzErstellen(at + 5) + "<sts:QRCode>" +
                   XmlText(qrzeichenkette) + "</sts:QRCode>" + EscapesequenzErstellen(at + 4) + "</sts:DianExtensions>" +
                   EscapesequenzErstellen(at + 3) + "</ext:ExtensionContent>" + EscapesequenzErstellen(at + 2) +
                   "</ext:UBLExtension>";
            // The second extension is left empty, with a self-closing ExtensionContent.
            xml += EscapesequenzErstellen(at + 2) + "<ext:UBLExtension>" + EscapesequenzErstellen(at + 3) +
                   "<ext:ExtensionContent/>" + EscapesequenzErstellen(at + 2) + "</ext:UBLExtension>";
            xml += EscapesequenzErstellen(at + 1) + "</ext:UBLExtensions>";
        }

        /// <summary>
        /// Erstellt die Escape-Sequenzen, die in der XML-Struktur einal genutzt werden. Diese nehmen sich für die Struktur
        /// im XML-Dokument die Tabs, um die XML selber auch selber lesbar zu halten.
        /// Diese sind dann repräsentativ auch im Dokument immer enthalten. Ausdrücklich bitte ich, diese nicht im Code
        /// zu entfernen.
        /// </summary>
        /// <param name="Häufigkeit"></param>
        /// <returns></returns>
        private string EscapesequenzErstellen(int Häufigkeit)
        {
            // Returns CR LF followed by Häufigkeit tabs; for example, 3 gives a line break and
            // three tabs. A count of 0 or less gives only the line break. Every element is
            // prefixed with this, so each element starts on its own line at its nesting depth.
            string Rückgabewert = "\r\n";
            for (int i = 0; i <= Häufigkeit - 1; i++)
                Rückgabewert += "\t";
            return Rückgabewert;
        }

        /// <summary>
        /// Maskiert einen Wert für die Ausgabe als Text- oder Attributinhalt im XML-Dokument.
        /// </summary>
        private static string XmlText(object Wert)
        {
            // SecurityElement.Escape replaces &, <, >, double quote and apostrophe with entities,
            // so A&B becomes A&amp;B. Null stays null, which string concatenation treats as empty,
            // so the element is written with no content.
            return Wert == null ? null : System.Security.SecurityElement.Escape(Wert.ToString());
        }

        /// <summary>
        /// Fills every string field that the CUFE, the QR text and the builders read, so it must
        /// run before CUFEErzeugen and before any builder.
        /// </summary>
        private void Parameterinitialisieren()
        {
            Inland = User.Mandant.DefaultLandID == Beleg.Geschäftspartner.Anschrift.LandID;
            codeImp1 = "01"; //Nationale Mehrwertsteuer = 01
            codeImp2 = "02"; //ICA = 02
            codeImp3 = "03"; //INC = 03
            // FecFac uses yyyyMMdd and is also written as the header IssueDate. Other dates in the
            // XML use yyyy-MM-dd.
            FecFac = XmlConvert.ToString(Beleg.BelegDatum.Date, "yyyyMMdd"); //Es wird taggenau angegeben
            HorFac = XmlConvert.ToString(Beleg.BelegDatum.Date, "HH:mm:ss");
            NitFE = User.Mandant.USTElektronischeRechnung;
            NumAdq = Beleg.Geschäftspartner.USTElektronischeRechnung;
            // For example, prefix FE and document number 123 give FE123.
            NumFac = WE.PräfixRechungsnummer + Beleg.BelegNummer.ToString();
            // Amounts use f2 and then swap comma for dot, so a culture with a decimal comma still
            // yields a dot: 1234.5 becomes "1234,50" and then "1234.50". f2 adds no group
            // separators, so no other comma can appear.
            ValFac = Beleg.NettoGesamtWert.ToString("f2").Replace(",", ".");
            ValTot = Beleg.BasisBetragSkonto.ToString("f2").Replace(",", ".");
            ValImp1 = Beleg.SteuerBetrag.ToString("f2").Replace(",", ".");
            ValImp2 = Beleg.QStMwStBetrag.ToString("f2").Replace(",", ".");
            ValImp3 = Beleg.QStGwStBetrag.ToString("f2").Replace(",", ".");
            cITec =
                WE.CITec; //Der Identifikations-Code ist vom Technologie-Anbieter zu holen. Es kann auch momentan leer gelassen werden.
            tipoAmbiente = "2";

            // A new dictionary on each run. Several positions from one order produce a single
            // entry, and the order object of the first such position is kept.
            Belegnummern = new Dictionary<string, IBeleg>();
            foreach (IArtikelPosition item in Beleg.ArtikelPositionen)
            {
                var Key = item != null ? item.BestellungsPosition.Beleg.BelegNummer.ToString() : "";
                if (!Belegnummern.ContainsKey(Key))
                    Belegnummern.Add(Key, item.BestellungsPosition.Beleg);
            }
        }

        /// <summary>
        /// Builds the QR text as label-value pairs with no separator between them, such as "NumFac:
        /// FE123FecFac: ...", and ValOtroIm is fixed at 0.00. With Codeerzeugen true a QRKodierung
        /// is created from the text; the only caller, ErstelleXML, passes true.
        /// </summary>
        private void QRCodeerzeugen(bool Codeerzeugen)
        {
            qrzeichenkette = "";
            qrzeichenkette = "NumFac: " + NumFac + "FecFac: " + FecFac + "HorFac: " + HorFac + "NitFac: " + NitFE +
                             "DocAdq: " + NumAdq + "ValFac: " + ValFac + "ValIva: " + ValImp1 +
                             "ValOtroIm: 0.00ValFacIm: " + ValTot + "CUFE: " + cufe;
            if (Codeerzeugen) //Normalerweise ist das korrekt. Mindestens liste ich alle Parameter auf, damit Error-Ausgaben einfacher werden.
                QR = new QRKodierung(qrzeichenkette);
        }

        /// <summary>
        /// Checks in order and stops at the first match: company exempt from all three withholdings
        /// gives 02, zero document tax gives 03, foreign customer gives 04, anything else gives 10.
        /// A domestic taxed invoice from a non-exempt company gives 10. A foreign invoice with zero
        /// tax gives 03, because the tax check comes first. The flags come from User.Current's
        /// company, and Inland must already be set.
        /// </summary>
        private void RechnungsArtSelektieren()
        {
            if (User.Current.Mandant.QStGewinnBefreit && User.Current.Mandant.QStGwStBefreit && User.Current.Mandant.QStMwStBefreit)
            {
                CodeRechnungsart = "02";
            }
            else if (Beleg.SteuerBetrag == 0)
            {
                CodeRechnungsart = "03";
            }
            else if (!Inland)
            {
                CodeRechnungsart = "04";
            }
            else
            {
                CodeRechnungsart = "10";
            }
        }

        /// <summary>
        /// Writes one InvoiceLine or CreditNoteLine per entry of Beleg.Positionen. Item positions
        /// (FolgeArtikelPosition) get quantity, amounts, discount, tax, item details and price.
        /// Text positions get a zero-quantity line carrying the text. Any other position type is
        /// written as an opening and closing tag with nothing between them.
        /// </summary>
        private void RechnungsArtikeldatenerstellen()
        {
            int BelegPosI = 0; //Hier wird der interne Positionszähler erstellt
            foreach (IPosition item in Beleg.Positionen)
            {
                // The counter rises for every position, text positions included, so it matches the
                // position's place in Beleg.Positionen. It becomes the LineID and the ID of text
                // lines, while item lines use BelegPositionsNummer as their ID.
                BelegPosI++;
                xml += EscapesequenzErstellen(at + 1) + "<cac:" + (Istrechnung ? "InvoiceLine" : "CreditNoteLine") + ">";
                if (item is FolgeArtikelPosition)
                {
                    var Position = item as FolgeArtikelPosition;
                    xml += EscapesequenzErstellen(at + 2) + "<cbc:ID>" +
                           Position.BelegPositionsNummer +
                           "</cbc:ID>"; //Hier wird die Positionsnummer des Dokuments angegeben Position.BelegPositionsNummer
                    // RTF texts are converted to plain text and escaped; an empty result produces
                    // no Note element.
                    string Kurztext = Converter.ConvertRtfToText(Position.KurzText);
                    string Langtext = Converter.ConvertRtfToText(Position.LangText);
                    if (!string.IsNullOrEmpty(Kurztext))
                        xml += EscapesequenzErstellen(at + 2) + "<cbc:Note>" + XmlText(Kurztext) + "</cbc:Note>";
                    if (!string.IsNullOrEmpty(Langtext))
                        xml += EscapesequenzErstellen(at + 2) + "<cbc:Note>" + XmlText(Langtext) + "</cbc:Note>";
                    // Quantity and line total use plain ToString with comma swapped for dot. They
                    // carry as many decimals as the decimal holds, unlike the f2 fields.
                    xml += EscapesequenzErstellen(at + 2) + "<cbc:" +
                           (Istrechnung
                               ? "InvoicedQuantity unitCode=\"" + Position.WaWiEinheit.Einheit.CodeKolumbien + "\""
                               : "CreditedQuantity unitCode=\"" + Position.WaWiEinheit.Einheit.CodeKolumbien + "\"") +
                           ">" +
                           Position.Menge.ToString().Replace(",", ".") + "</cbc:" +
                           (Istrechnung ? "InvoicedQuantity" : "CreditedQuantity") +
                           ">" +
                           EscapesequenzErstellen(at + 2) + "<cbc:LineExtensionAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" +
                           Position.GesamtPreis.ToString().Replace(",", ".") + "</cbc:LineExtensionAmount>";
                    // A line whose total is exactly zero is flagged free of charge.
                    xml += EscapesequenzErstellen(at + 2) + "<cbc:FreeOfChargeIndicator>" +
                           (Position.GesamtPreis == 0 ? "true" : "false") + "</cbc:FreeOfChargeIndicator>";

                    // Only invoices reference the originating order line; credit note lines skip
                    // this block.
                    if (Istrechnung)
                        xml += EscapesequenzErstellen(at + 2) + "<cac:OrderLineReference>" +
                               EscapesequenzErstellen(at + 3) +
                               "<cbc:LineID>" + BelegPosI.ToString() + "</cbc:LineID>" +
                               EscapesequenzErstellen(at + 3) + "<cac:OrderReference>" +
                               EscapesequenzErstellen(at + 4) +
                               "<cbc:ID>" + Position.BestellungsPosition.Beleg.BelegNummer.ToString() + "</cbc:ID>" +
                               EscapesequenzErstellen(at + 4) + "<cbc:IssueDate>" +
                               XmlConvert.ToString(Position.BestellungsPosition.Beleg.BelegDatum.Date, "yyyy-MM-dd") +
                               "</cbc:IssueDate>" + EscapesequenzErstellen(at + 4) + "<cbc:IssueTime>" +
                               XmlConvert.ToString(Position.BestellungsPosition.Beleg.BelegDatum.Date, "HH:mm:ss") +
                               "</cbc:IssueTime>" + EscapesequenzErstellen(at + 3) + "</cac:OrderReference>" +
                               EscapesequenzErstellen(at + 2) + "</cac:OrderLineReference>";

                    // A positive Rabatt is written as an allowance (ChargeIndicator false), a
                    // negative one as a charge. The base is the net total grossed up by the
                    // discount, base = net / (1 - r/100), and the amount is base × r/100: net 90
                    // with Rabatt 10 gives base 100 and amount 10. A Rabatt of exactly 100 makes
                    // the divisor zero, and the decimal division throws.
                    if (Position.Rabatt != 0)
                        xml += EscapesequenzErstellen(at + 2) + "<cac:AllowanceCharge>" + EscapesequenzErstellen(at + 3) +
                               "<cbc:ID>1</cbc:ID>" + EscapesequenzErstellen(at + 3) +
                               "<cbc:ChargeIndicator>" + (Position.Rabatt > 0 ? "false" : "true") +
                               "</cbc:ChargeIndicator>" + EscapesequenzErstellen(at + 2) +
                               "<cbc:AllowanceChargeReason>09</cbc:AllowanceChargeReason>" +
                               EscapesequenzErstellen(at + 3) + "<cbc:MultiplierFactorNumeric>" +
                               (Position.Rabatt / new decimal(100)).ToString().Replace(",", ".") +
                               "</cbc:MultiplierFactorNumeric>" + EscapesequenzErstellen(at + 3) + "<cbc:Amount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" +
                               (Position.GesamtPreisNetto / (decimal.One - Position.Rabatt / new decimal(100)) * (Position.Rabatt / new decimal(100))).ToString().Replace(",", ".") +
                               "</cbc:Amount>" + EscapesequenzErstellen(at + 3) + "<cbc:BaseAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" +
                               (Position.GesamtPreisNetto / (decimal.One - Position.Rabatt / new decimal(100))).ToString().Replace(",", ".") + "</cbc:BaseAmount>" +
                               EscapesequenzErstellen(at + 2) + "</cac:AllowanceCharge>";
                    //IVA
                    xml += EscapesequenzErstellen(at + 2) + "<cac:TaxTotal>" + EscapesequenzErstellen(at + 3) + "<cbc:TaxAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" +
                           Position.Steuerbetrag.ToString("f2").Replace(",", ".") + "</cbc:TaxAmount>" +
                           EscapesequenzErstellen(at + 3) + "<cbc:TaxEvidenceIndicator>false</cbc:TaxEvidenceIndicator>";

                    // The subtotal appears only for non-zero tax, so a tax-free line gets a
                    // TaxTotal of 0.00 with no TaxSubtotal. The taxable amount is the net line
                    // total, and the percent comes from the position's tax key.
                    decimal Steuerbetrag = Position.Steuerbetrag;
                    decimal Gesamtwert = Position.GesamtPreisNetto;
                    if (Steuerbetrag != decimal.Zero)
                        xml += EscapesequenzErstellen(at + 3) + "<cac:TaxSubtotal>" + EscapesequenzErstellen(at + 4) +
                               "<cbc:TaxableAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" + Gesamtwert.ToString().Replace(",", ".") +
                               "</cbc:TaxableAmount>" +
                               EscapesequenzErstellen(at + 4) + "<cbc:TaxAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" +
                               Steuerbetrag.ToString().Replace(",", ".") + "</cbc:TaxAmount>" +
                               EscapesequenzErstellen(at + 4) + "<cac:TaxCategory>" + EscapesequenzErstellen(at + 5) +
                               "<cbc:Percent>" + Position.Steuerschlüssel.Steuersatz.ToString().Replace(",", ".") + "</cbc:Percent>" +
                               EscapesequenzErstellen(at + 5) + "<cac:TaxScheme>" + EscapesequenzErstellen(at + 6) +
                               "<cbc:ID>" + codeImp1 + "</cbc:ID>" + EscapesequenzErstellen(at + 6) +
                               "<cbc:Name>IVA</cbc:Name>" + EscapesequenzErstellen(at + 4) + "</cac:TaxScheme>" +
                               EscapesequenzErstellen(at + 4) + "</cac:TaxCategory>" + EscapesequenzErstellen(at + 3) +
                               "</cac:TaxSubtotal>";

                    xml += EscapesequenzErstellen(at + 2) + "</cac:TaxTotal>";
                    //Jetzt fühlen wir den Artikel im Detail
                    xml += EscapesequenzErstellen(at + 2) + "<cac:Item>";
                    // Descriptions come from the base article's default texts. Positions without
                    // Artikel skip both the descriptions and the serial data.
                    if (Position.Artikel != null)
                    {
                        Kurztext =
                            Converter.ConvertRtfToText(Position.Artikel.BasisArtikel.KurzBeschreibung.DefaultText);
                        Langtext =
                            Converter.ConvertRtfToText(Position.Artikel.BasisArtikel.LangBeschreibung.DefaultText);
                        if (!string.IsNullOrEmpty(Kurztext))
                            xml += EscapesequenzErstellen(at + 3) + "<cbc:Description>" + XmlText(Kurztext) +
                                   "</cbc:Description>";
                        if (!string.IsNullOrEmpty(Langtext))
                            xml += EscapesequenzErstellen(at + 3) + "<cbc:Description>" + XmlText(Langtext) +
                                   "</cbc:Description>";
                        var Seriennummer = "";
                        // Serial or batch numbers become an extra Description in two cases: when
                        // tracking covers stock plus sales, or when the document is a sales
                        // document and tracking covers sales. BelegPositionenListView.Stringbauen
                        // produces that text.
                        if (Position.SerienNrVerwOhneArtikelLaden == WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf ||
                            Position.ChargenNrVerwOhneArtikelLaden == WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf ||
                            BelegTypen.IsVerkaufbeleg(Beleg.BelegTyp) && (Position.SerienNrVerwOhneArtikelLaden ==
                                                                          WaWi.Artikel.Artikelstamm.SerienNrVerw.Verkauf ||
                                                                          Position.ChargenNrVerwOhneArtikelLaden ==
                                                                          WaWi.Artikel.Artikelstamm.ChargenNrVerw.Verkauf))
                            Seriennummer = BelegPositionenListView.Stringbauen(Position);
                        if (!string.IsNullOrEmpty(Seriennummer))
                            xml += EscapesequenzErstellen(at + 3) + "<cbc:Description>" + XmlText(Seriennummer) +
                                   "</cbc:Description>";
                    }

                    // CatalogueIndicator tells whether a supplier article is linked. The
                    // CatalogueItemIdentification block below is written under the same condition.
                    xml += EscapesequenzErstellen(at + 3) + "<cbc:CatalogueIndicator>" +
                           (Position.Lieferantenartikel == null ? "false" : "true") + "</cbc:CatalogueIndicator>";
                    // Name is the position's first designation, and the seller's item ID is its
                    // article number.
                    xml += EscapesequenzErstellen(at + 3) + "<cbc:Name>" + XmlText(Position.Bezeichnung1) + "</cbc:Name>";
                    xml += EscapesequenzErstellen(at + 3) + "<cac:SellersItemIdentification>" +
                           EscapesequenzErstellen(at + 4) + "<cbc:ID>" +
                           XmlText(Position.ArtikelNummer) + "</cbc:ID>" + EscapesequenzErstellen(at + 3) +
                           "</cac:SellersItemIdentification>";
                    // This block opens CatalogueItemIdentification and closes it only at its end,
                    // after the optional IssuerParty.
                    if (Position.Lieferantenartikel != null)
                    {
                        xml += EscapesequenzErstellen(at + 3) + "<cac:CatalogueItemIdentification>" +
                               EscapesequenzErstellen(at + 4) + "<cbc:ID>" +
                               XmlText(Position.Lieferantenartikel.Bestellnummer) + "</cbc:ID>" +
                               EscapesequenzErstellen(at + 4) +
                               "<cbc:ExtendedID>" + XmlText(Position.Lieferantenartikel.Bezeichnung1) + "</cbc:ExtendedID>";
                        // Issuer party details are written only when the supplier article names a
                        // supplier.
                        if (Position.Lieferantenartikel.Lieferant != null)
                        {
                            xml += EscapesequenzErstellen(at + 4) + "<cac:IssuerParty>" + EscapesequenzErstellen(at + 5) +
                                   "<cbc:WebsiteURI>" + XmlText(Position.Lieferantenartikel.Lieferant.Web) +
                                   "</cbc:WebsiteURI>" + EscapesequenzErstellen(at + 5) +
                                   "<cac:PartyIdentification>";

                            // Suppliers in the company's default country get scheme attributes
                            // with the code from Steuerartzurückgeben; foreign suppliers get the
                            // bare number.
                            if (User.Mandant.DefaultLandID == Position.Lieferantenartikel.Lieferant.Anschrift.LandID)
                                xml += EscapesequenzErstellen(at + 6) +
                                       "<cbc:ID schemeAgencyID=\"195\" schemeAgencyName=\"CO, DIAN (Direccion de Impuestos y Aduanas Nacionales)\" schemeID=\"" +
                                       Steuerartzurückgeben(Position.Lieferantenartikel.Lieferant.UStIDArt) + "\">" +
                                       XmlText(Position.Lieferantenartikel.Lieferant.USTElektronischeRechnung) + "</cbc:ID>";
                            else
                                xml += EscapesequenzErstellen(at + 6) + "<cbc:ID>" +
                                       XmlText(Position.Lieferantenartikel.Lieferant.USTElektronischeRechnung) + "</cbc:ID>";

                            // TaxLevelCode maps the supplier's regime: AllgemeineRegelung gives
                            // O-11, VereinfachteRegelung gives O-12, any other gives O-13.
                            xml += EscapesequenzErstellen(at + 5) + "</cac:PartyIdentification>" +
                                   EscapesequenzErstellen(at + 5) +
                                   "<cac:PartyName>" + EscapesequenzErstellen(at + 6) + "<cbc:Name>" +
                                   XmlText(Position.Lieferantenartikel.Lieferant.FirmBez1) + "</cbc:Name>" +
                                   EscapesequenzErstellen(at + 5) +
                                   "</cac:PartyName>" + EscapesequenzErstellen(at + 5) + "<cac:PhysicalLocation>" +
                                   EscapesequenzErstellen(at + 6) + "<cac:Address>" +
                                   EscapesequenzErstellen(at + 7) + "<cbc:StreetName>" +
                                   XmlText(Position.Lieferantenartikel.Lieferant.Anschrift.Straße) + "</cbc:StreetName>" +
                                   EscapesequenzErstellen(at + 7) + "<cbc:Department>" +
                                   XmlText(Position.Lieferantenartikel.Lieferant.Anschrift.Bundesland) + "</cbc:Department>" +
                                   EscapesequenzErstellen(at + 7) + "<cbc:CityName>" +
                                   XmlText(Position.Lieferantenartikel.Lieferant.Anschrift.Ort) + "</cbc:CityName>" +
                                   EscapesequenzErstellen(at + 7) + "<cbc:PostalZone>" +
                                   XmlText(Position.Lieferantenartikel.Lieferant.Anschrift.Plz) + "</cbc:PostalZone>" +
                                   EscapesequenzErstellen(at + 7) + "<cac:Country>" + EscapesequenzErstellen(at + 8) +
                                   "<cbc:IdentificationCode>" +
                                   Position.Lieferantenartikel.Lieferant.Anschrift.LändercodeIntrastat +
                                   "</cbc:IdentificationCode>" + EscapesequenzErstellen(at + 8) + "<cbc:Name>" +
                                   XmlText(Position.Lieferantenartikel.Lieferant.Anschrift.Landname) + "</cbc:Name>" +
                                   EscapesequenzErstellen(at + 7) + "</cac:Country>" + EscapesequenzErstellen(at + 6) +
                                   "</cac:Address>" + EscapesequenzErstellen(at + 5) + "</cac:PhysicalLocation>" +
                                   EscapesequenzErstellen(at + 5) + "<cac:PartyTaxScheme>" +
                                   EscapesequenzErstellen(at + 6) + "<cbc:TaxLevelCode>" +
                                   (Position.Lieferantenartikel.Lieferant.Steuerregelung ==
                                    WindowsControlLibrary.Belege.Steuerregelung.AllgemeineRegelung
                                       ? "O-11"
                                       : Position.Lieferantenartikel.Lieferant.Steuerregelung ==
                                         WindowsControlLibrary.Belege.Steuerregelung.VereinfachteRegelung
                                           ? "O-12"
                                           : "O-13") + "</cbc:TaxLevelCode>" +
                                   EscapesequenzErstellen(at + 6) + "<cac:TaxScheme></cac:TaxScheme>" +
                                   EscapesequenzErstellen(at + 5) + "</cac:PartyTaxScheme>" +
                                   EscapesequenzErstellen(at + 5) + "<cac:PartyLegalEntity>" +
                                   EscapesequenzErstellen(at + 6) + "<cbc:RegistrationName>" +
                                   XmlText(Position.Lieferantenartikel.Lieferant.FirmBez1) + "</cbc:RegistrationName>" +
                                   EscapesequenzErstellen(at + 5) + "</cac:PartyLegalEntity>" +
                                   EscapesequenzErstellen(at + 5) + "<cac:Contact>" + EscapesequenzErstellen(at + 6) +
                                   "<cbc:Telephone>" + XmlText(Position.Lieferantenartikel.Lieferant.Telefon) +
                                   "</cbc:Telephone>" + EscapesequenzErstellen(at + 6) + "<cbc:Telefax>" +
                                   XmlText(Position.Lieferantenartikel.Lieferant.Fax) + "</cbc:Telefax>" +
                                   EscapesequenzErstellen(at + 6) + "<cbc:ElectronicMail>" +
                                   XmlText(Position.Lieferantenartikel.Lieferant.Email) + "</cbc:ElectronicMail>" +
                                   EscapesequenzErstellen(at + 5) + "</cac:Contact>" + EscapesequenzErstellen(at + 4) +
                                   "</cac:IssuerParty>";
                        }

                        xml += EscapesequenzErstellen(at + 3) + "</cac:CatalogueItemIdentification>";
                    }

                    // StandardIdentification carries the same literal values on every line and
                    // does not depend on the position.
                    xml += EscapesequenzErstellen(at + 3) + "<cbc:StandardIdentification>" +
                           EscapesequenzErstellen(at + 4) +
                           "<cbc:ID schemeID =\"999\" schemeAgencyID=\"CO, DIAN (Direccion de Impuestos y Aduanas Nacionales)\" schemeAgencyName =\"195\">123</cbc:ID>" +
                           EscapesequenzErstellen(at + 3) + "</cbc:StandardIdentification>" + EscapesequenzErstellen(at + 2) + "</cac:Item>";

                    //Nun kommen endlich die Preisdaten
                    xml += EscapesequenzErstellen(at + 2) + "<cac:Price>" + EscapesequenzErstellen(at + 3) + "<cbc:PriceAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" +
                           Position.EinzelPreisNetto.ToString().Replace(",", ".") + "</cbc:PriceAmount>" +
                           EscapesequenzErstellen(at + 3) + "<cbc:BaseQuantity unitCode=\"" + Position.WaWiEinheit.Einheit.CodeKolumbien + "\">" +
                           Position.EinheitUmrechnungsFaktorZurBerechnung
                               .ToString() + "</cbc:BaseQuantity>" +
                           EscapesequenzErstellen(at + 2) + "</cac:Price>";
                }
                else if (item is ITextPosition)
                {
                    // Text positions carry no amounts: quantity 0, line total 0, price 0 and
                    // BaseQuantity 1 are literals, and the escaped text becomes the item
                    // Description. Their ID is the running counter, since they have no position
                    // number here.
                    var Position = item as ITextPosition;
                    xml += EscapesequenzErstellen(at + 2) + "<cbc:ID>" +
                           BelegPosI.ToString() +
                           "</cbc:ID>" + EscapesequenzErstellen(at + 2) + "<cbc:" +
                           (Istrechnung ? "InvoicedQuantity unitCode=\"C6\"" : "CreditedQuantity unitCode=\"C6\"") + ">0" +
                           "</cbc:" +
                           (Istrechnung ? "InvoicedQuantity" : "CreditedQuantity") +
                           ">" +
                           EscapesequenzErstellen(at + 2) + "<cbc:LineExtensionAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">0</cbc:LineExtensionAmount>" +
                           EscapesequenzErstellen(at + 2) +
                           "<cac:Item>" + EscapesequenzErstellen(at + 2) + EscapesequenzErstellen(at + 3) +
                           "<cbc:Description>" + XmlText(Position.Text) + "</cbc:Description>" +
                           EscapesequenzErstellen(at + 3) + "<cbc:StandardIdentification>" +
                           EscapesequenzErstellen(at + 4) +
                           "<cbc:ID schemeID =\"999\" schemeAgencyID=\"CO, DIAN (Direccion de Impuestos y Aduanas Nacionales)\" schemeAgencyName =\"195\">123</cbc:ID>" +
                           EscapesequenzErstellen(at + 3) + "</cbc:StandardIdentification>" +
                           EscapesequenzErstellen(at + 2) + "</cac:Item>" + EscapesequenzErstellen(at + 2) +
                           "<cac:Price>" + EscapesequenzErstellen(at + 3) +
                           "<cbc:PriceAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">0</cbc:PriceAmount>" +
                           EscapesequenzErstellen(at + 3) + "<cbc:BaseQuantity unitCode=\"CG\">1</cbc:BaseQuantity>" +
                           EscapesequenzErstellen(at + 2) + "</cac:Price>";
                }

                // Every line closes here, whatever branch was taken. The element name matches the
                // opening tag because both are chosen from Istrechnung.
                xml += EscapesequenzErstellen(at + 1) + "</cac:" + (Istrechnung ? "InvoiceLine" : "CreditNoteLine") +
                       ">";
            }
        }

        /// <summary>
        /// Writes one cac:OrderReference per entry of Belegnummern, with order number, date and
        /// time; an empty dictionary writes nothing. The loop variable Beleg hides the field of the
        /// same name, so inside the loop it is the referenced order, not the exported document.
        /// </summary>
        private void RechnungsAufträgeerstellen()
        {
            foreach (var Beleg in Belegnummern.Values)
            {
                xml += EscapesequenzErstellen(at + 1) + "<cac:OrderReference>" + EscapesequenzErstellen(at + 2) +
                       "<cbc:ID>" + Beleg.BelegNummer.ToString() + "</cbc:ID>" + EscapesequenzErstellen(at + 2) +
                       "<cbc:IssueDate>" + XmlConvert.ToString(Beleg.BelegDatum.Date, "yyyy-MM-dd") +
                       "</cbc:IssueDate>" + EscapesequenzErstellen(at + 2) + "<cbc:IssueTime>" +
                       XmlConvert.ToString(Beleg.BelegDatum.Date, "HH:mm:ss") + "</cbc:IssueTime>" +
                       EscapesequenzErstellen(at + 1) + "</cac:OrderReference>";
            }
        }

        /// <summary>
        /// Writes cac:LegalMonetaryTotal. LineExtensionAmount uses the f2 string ValFac,
        /// TaxExclusiveAmount and TaxInclusiveAmount use the unrounded net and gross totals, and
        /// PayableAmount uses ValTot.
        /// </summary>
        private void RechnungsGesamtBetragsdatenerstellen()
        {
            xml += EscapesequenzErstellen(at + 1) + "<cac:LegalMonetaryTotal>" + EscapesequenzErstellen(at + 2) +
                   "<cbc:LineExtensionAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" + ValFac + "</cbc:LineExtensionAmount>" +
                   EscapesequenzErstellen(at + 2) +
                   "<cbc:TaxExclusiveAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" + Beleg.NettoGesamtWert.ToString().Replace(",", ".") +
                   "</cbc:TaxExclusiveAmount>" + EscapesequenzErstellen(at + 2) +
                   "<cbc:TaxInclusiveAmount  currencyID=\"" + Beleg.Währung.Kurzbez + "\">" + Beleg.BruttoGesamtWert.ToString().Replace(",", ".") +
                   "</cbc:TaxInclusiveAmount >";

            // The absolute discount is written as ChargeTotalAmount when it reaches or exceeds the
            // raw net value, and as AllowanceTotalAmount otherwise, with the same number either
            // way. Raw net 100 with discount 10 gives AllowanceTotalAmount 10. Raw net 0 with
            // discount 0 satisfies 0 >= 0 and gives ChargeTotalAmount 0.
            if (Beleg.RabattAbsolutRohgesamtwertNetto >= Beleg.RohGesamtWertNetto)
            {
                xml += EscapesequenzErstellen(at + 2) +
                       "<cbc:ChargeTotalAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" +
                       Beleg.RabattAbsolutRohgesamtwertNetto.ToString().Replace(",", ".") +
                       "</cbc:ChargeTotalAmount >";
            }
            else
            {
                xml += EscapesequenzErstellen(at + 2) +
                       "<cbc:AllowanceTotalAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" +
                       Beleg.RabattAbsolutRohgesamtwertNetto.ToString().Replace(",", ".") +
                       "</cbc:AllowanceTotalAmount>";
            }


            // PrepaidAmount appears only when something has already been paid.
            if (Beleg.BereitsBezahlt != decimal.Zero)
                xml += EscapesequenzErstellen(at + 2) +
                       "<cbc:PrepaidAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" + Beleg.BereitsBezahlt.ToString().Replace(",", ".") +
                       "</cbc:PrepaidAmount >";
            xml += EscapesequenzErstellen(at + 2) +
                   "<cbc:PayableAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" + ValTot +
                   "</cbc:PayableAmount >";
            xml += EscapesequenzErstellen(at + 1) + "</cac:LegalMonetaryTotal>";
        }

        /// <summary>
        /// Writes cac:AccountingCustomerParty from the business partner and the document's address.
        /// AdditionalAccountID is 2 for a natural person and 1 otherwise. The address appears
        /// twice, under PhysicalLocation and as RegistrationAddress, with the postal code used as
        /// both ID and PostalZone.
        /// </summary>
        private void RechnungsKundeerstellen()
        {
            xml += EscapesequenzErstellen(at + 1) + "<cac:AccountingCustomerParty>" + EscapesequenzErstellen(at + 2) +
                   "<cbc:AdditionalAccountID>" +
                   (Beleg.Geschäftspartner.SteuerzahlerTyp ==
                    WindowsControlLibrary.Belege.SteuerzahlerTyp.NatürlichePerson
                       ? "2"
                       : "1") + "</cbc:AdditionalAccountID>" + EscapesequenzErstellen(at + 2) + "<cac:Party>" +
                   EscapesequenzErstellen(at + 3) + "<cbc:WebsiteURI>" + XmlText(Beleg.Geschäftspartner.Web) + "</cbc:WebsiteURI>" +
                   EscapesequenzErstellen(at + 3) + "<cac:PartyIdentification>";
            if (Inland) //Wenn der Geschäftspartner im selben Land wohnt, dann muss er die Zahl dazu geben
                xml += EscapesequenzErstellen(at + 4) +
                       "<cbc:ID schemeAgencyID=\"195\" schemeAgencyName=\"CO, DIAN (Direccion de Impuestos y Aduanas Nacionales)\" schemeID=\"" +
                       Steuerartzurückgeben(Beleg.Geschäftspartner.UStIDArt) + "\">" +
                       XmlText(NumAdq) + "</cbc:ID>";
            else //Wenn nicht, dann nur die Nummer
                xml += EscapesequenzErstellen(at + 4) + "<cbc:ID>" + XmlText(NumAdq) + "</cbc:ID>";

            xml += EscapesequenzErstellen(at + 3) + "</cac:PartyIdentification>" + EscapesequenzErstellen(at + 3) +
                   "<cac:PartyName>" + EscapesequenzErstellen(at + 4) + "<cbc:Name>" +
                   XmlText(Beleg.Geschäftspartner.FirmBez1) + "</cbc:Name>" + EscapesequenzErstellen(at + 3) +
                   "</cac:PartyName>" + EscapesequenzErstellen(at + 3) + "<cac:PhysicalLocation>" +
                   EscapesequenzErstellen(at + 4) + "<cac:Address>" + EscapesequenzErstellen(at + 5) + "<cbc:ID>" +
                   XmlText(Beleg.Anschrift.PLZ5Stellig) + "</cbc:ID>" + EscapesequenzErstellen(at + 5) + "<cbc:CityName>" +
                   XmlText(Beleg.Anschrift.Ort) + "</cbc:CityName>" + EscapesequenzErstellen(at + 5) + "<cbc:PostalZone>" +
                   XmlText(Beleg.Anschrift.PLZ5Stellig) + "</cbc:PostalZone>";
            // Subdivision name and code are added only for addresses with LandID 480; all other
            // countries omit both.
            if (Beleg.Anschrift.LandID == 480) //Hier wird geprüft, ob wir uns in Kolumbien befinden
            {
                xml += EscapesequenzErstellen(at + 5) + "<cbc:CountrySubentity>" + XmlText(Beleg.Anschrift.Bundesland) +
                       "</cbc:CountrySubentity>";
                xml += EscapesequenzErstellen(at + 5) + "<cbc:CountrySubentityCode>" +
                       Beleg.Anschrift.BundeslandCodeKolumbien + "</cbc:CountrySubentityCode>";
            }

            // The street and, if set, the post box are joined with a space into the single address
            // line.
            xml += EscapesequenzErstellen(at + 5) + "<cac:AddressLine>" + EscapesequenzErstellen(at + 6) +
                   "<cbc:Line>" + XmlText(Beleg.Anschrift.Straße) +
                   (string.IsNullOrEmpty(Beleg.Anschrift.Postfach) ? "" : " " + XmlText(Beleg.Anschrift.Postfach)) +
                   "</cbc:Line>" + EscapesequenzErstellen(at + 5) + "</cac:AddressLine>" + EscapesequenzErstellen(at + 5) +
                   "<cac:Country>" + EscapesequenzErstellen(at + 6) + "<cbc:IdentificationCode>" +
                   Beleg.Anschrift.LändercodeIntrastat + "</cbc:IdentificationCode>" + EscapesequenzErstellen(at + 6) +
                   "<cbc:Name languageID=\"" + Beleg.Anschrift.SprachCodeISO639_1 + "\">" +
                   XmlText(Beleg.Anschrift.LandnameSpanisch) +
                   "</cbc:Name>" + EscapesequenzErstellen(at + 5) + "</cac:Country>" + EscapesequenzErstellen(at + 4) +
                   "</cac:Address>" + EscapesequenzErstellen(at + 3) + "</cac:PhysicalLocation>" +
                   EscapesequenzErstellen(at + 3) + "<cac:PartyTaxScheme>" + EscapesequenzErstellen(at + 4) +
                   "<cbc:RegistrationName>" + XmlText(Beleg.Geschäftspartner.FirmBez1) +
                   "</cbc:RegistrationName>";
            // Sets Dokumentcode from the partner's ID kind. It serves as the schemeName of the
            // CompanyID here and as the text of the PartyLegalEntity CompanyID further down.
            Dokumentcodeausgeben(Beleg.Geschäftspartner.UStIDArt);
            xml += EscapesequenzErstellen(at + 4) +
                   "<cbc:CompanyID schemeAgencyID=\"195\" schemeAgencyName=\"CO, DIAN (Dirección de Impuestos y Aduanas Nacionales)\" schemeID=\"3\" schemeName=\"" +
                   Dokumentcode +
                   "\">" + XmlText(NumAdq) + "</cbc:CompanyID>";

            // listName depends on whether the whole document carries tax ("48") or not ("49"). The
            // level code depends only on the large-taxpayer regime, as for the company.
            xml += EscapesequenzErstellen(at + 4) + "<cbc:TaxLevelCode listName=\"" + (Beleg.SteuerBetrag == decimal.Zero ? "49" : "48") + "\">" +
                   (Beleg.Geschäftspartner.Steuerregelung == WindowsControlLibrary.Belege.Steuerregelung.GroßerSteuerzahler ? "O-13" : "O-47") +
                   "</cbc:TaxLevelCode>" + EscapesequenzErstellen(at + 4) + "<cac:RegistrationAddress>" +
                   EscapesequenzErstellen(at + 5) + "<cbc:ID>" + XmlText(Beleg.Anschrift.PLZ5Stellig) +
                   "</cbc:ID>" + EscapesequenzErstellen(at + 5) + "<cbc:CityName>" + XmlText(Beleg.Anschrift.Ort) +
                   "</cbc:CityName>" + EscapesequenzErstellen(at + 5) + "<cbc:PostalZone>" +
                   XmlText(Beleg.Anschrift.PLZ5Stellig) + "</cbc:PostalZone>";
            if (Beleg.Anschrift.LandID == 480) //Hier wird geprüft, ob wir uns in Kolumbien befinden
            {
                xml += EscapesequenzErstellen(at + 5) + "<cbc:CountrySubentity>" + XmlText(Beleg.Anschrift.Bundesland) +
                       "</cbc:CountrySubentity>";
                xml += EscapesequenzErstellen(at + 5) + "<cbc:CountrySubentityCode>" +
                       Beleg.Anschrift.BundeslandCodeKolumbien + "</cbc:CountrySubentityCode>";
            }

            xml += EscapesequenzErstellen(at + 5) + "<cac:AddressLine>" + EscapesequenzErstellen(at + 6) +
                   "<cbc:Line>" + XmlText(Beleg.Anschrift.Straße) +
                   (string.IsNullOrEmpty(Beleg.Anschrift.Postfach) ? "" : " " + XmlText(Beleg.Anschrift.Postfach)) +
                   "</cbc:Line>" + EscapesequenzErstellen(at + 5) + "</cac:AddressLine>" + EscapesequenzErstellen(at + 5) +
                   "<cac:Country>" + EscapesequenzErstellen(at + 6) + "<cbc:IdentificationCode>" +
                   Beleg.Anschrift.LändercodeIntrastat + "</cbc:IdentificationCode>" + EscapesequenzErstellen(at + 6) +
                   "<cbc:Name languageID=\"" + Beleg.Anschrift.SprachCodeISO639_1 + "\">" +
                   XmlText(Beleg.Anschrift.LandnameSpanisch) +
                   "</cbc:Name>" + EscapesequenzErstellen(at + 5) + "</cac:Country>" + EscapesequenzErstellen(at + 4) +
                   "</cac:RegistrationAddress>" + EscapesequenzErstellen(at + 4) + "<cac:TaxScheme>" +
                   EscapesequenzErstellen(at + 5) + "<cbc:ID>01</cbc:ID>" + EscapesequenzErstellen(at + 5) +
                   "<cbc:Name>IVA</cbc:Name>" + EscapesequenzErstellen(at + 4) + "</cac:TaxScheme>" +
                   EscapesequenzErstellen(at + 3) + "</cac:PartyTaxScheme>" + EscapesequenzErstellen(at + 3) +
                   "<cac:PartyLegalEntity>" + EscapesequenzErstellen(at + 4) + "<cbc:RegistrationName>" +
                   XmlText(Beleg.Geschäftspartner.FirmBez1) + "</cbc:RegistrationName>" +
                   EscapesequenzErstellen(at + 4) +
                   "<cbc:CompanyID schemeAgencyID=\"195\" schemeAgencyName=\"CO, DIAN (Dirección de Impuestos y Aduanas Nacionales)\" schemeID=\"3\" schemeName=\"31\">" +
                   Dokumentcode + "</cbc:CompanyID>" + EscapesequenzErstellen(at + 3) + "</cac:PartyLegalEntity>" +
                   EscapesequenzErstellen(at + 3) +
                   "<cac:Contact>";

            // Without a contact person, the partner's own phone, fax and e-mail are used. With
            // one, the contact's full name comes first and its details replace the partner's.
            if (Beleg.Ansprechpartner == null)
                xml += EscapesequenzErstellen(at + 4) + "<cbc:Telephone>" + XmlText(Beleg.Geschäftspartner.Telefon) +
                       "</cbc:Telephone>" + EscapesequenzErstellen(at + 4) + "<cbc:Telefax>" +
                       XmlText(Beleg.Geschäftspartner.Fax) + "</cbc:Telefax>" + EscapesequenzErstellen(at + 4) +
                       "<cbc:ElectronicMail>" + XmlText(Beleg.Geschäftspartner.Email) + "</cbc:ElectronicMail>";
            else
                xml += EscapesequenzErstellen(at + 4) + "<cbc:Name>" + XmlText(Beleg.Ansprechpartner.VollName) + "</cbc:Name>" +
                       EscapesequenzErstellen(at + 4) + "<cbc:Telephone>" + XmlText(Beleg.Ansprechpartner.Telefon) +
                       "</cbc:Telephone>" + EscapesequenzErstellen(at + 4) + "<cbc:Telefax>" +
                       XmlText(Beleg.Ansprechpartner.Fax) + "</cbc:Telefax>" + EscapesequenzErstellen(at + 4) +
                       "<cbc:ElectronicMail>" + XmlText(Beleg.Ansprechpartner.EMail) + "</cbc:ElectronicMail>";
            xml += EscapesequenzErstellen(at + 3) + "</cac:Contact>" + EscapesequenzErstellen(at + 2) +
                   "</cac:Party>" + EscapesequenzErstellen(at + 1) + "</cac:AccountingCustomerParty>";
        }

        /// <summary>
        /// Writes the header elements and then calls the section builders. UBL schemas define these
        /// children as an ordered sequence, so the order of these statements fixes the element
        /// order in the document.
        /// </summary>
        private void RechnungsKopferstellen()
        {
            xml += EscapesequenzErstellen(at + 1) + "<cbc:UBLVersionID>2.1</cbc:UBLVersionID>";
            // CodeRechnungsart must already be set by RechnungsArtSelektieren.
            xml += EscapesequenzErstellen(at + 1) + "<cbc:CustomizationID>" + CodeRechnungsart + "</cbc:CustomizationID>";
            // cufe appears twice, once with scheme attributes and once bare; for credit notes both
            // are empty.
            xml += EscapesequenzErstellen(at + 1) + "<cbc:ProfileID>DIAN 2.1</cbc:ProfileID>" + EscapesequenzErstellen(at + 1) +
                   "<cbc:ProfileExecutionID>2</cbc:ProfileExecutionID>" + EscapesequenzErstellen(at + 1) + "<cbc:ID>" +
                   XmlText(NumFac) + "</cbc:ID>" +
                   EscapesequenzErstellen(at + 1) +
                   "<cbc:UUID schemeID=\"2\" schemeName=\"CUFE-SHA384\">" + cufe + "</cbc:UUID>" +
                   EscapesequenzErstellen(at + 1) + "<cbc:UUID>" + cufe +
                   "</cbc:UUID>" +
                   EscapesequenzErstellen(at + 1) + "<cbc:IssueDate>" + FecFac + "</cbc:IssueDate>" +
                   EscapesequenzErstellen(at + 1) + "<cbc:IssueTime>" + HorFac + "</cbc:IssueTime>" +
                   EscapesequenzErstellen(at + 1) + "<cbc:DueDate>" +
                   XmlConvert.ToString(Beleg.FälligkeitsDatum.Date, "yyyy-MM-dd") + "</cbc:DueDate>";

            // Invoices use 01 for domestic and 02 for foreign customers; credit notes use 91 for
            // domestic and 02 for foreign customers.
            if (Istrechnung)
                xml += EscapesequenzErstellen(at + 1) + "<cbc:InvoiceTypeCode>" + (Inland ? "01" : "02") +
                       "</cbc:InvoiceTypeCode>";
            else
                xml += EscapesequenzErstellen(at + 1) + "<cbc:CreditnoteTypeCode>" + (Inland ? "91" : "02") +
                       "</cbc:CreditnoteTypeCode>";

            if (!string.IsNullOrEmpty(Beleg.Fakturahinweis))
                xml += EscapesequenzErstellen(at + 1) + "<cbc:Note>" + XmlText(Beleg.Fakturahinweis) + "</cbc:Note>";
            // LineCountNumeric counts every position, text positions included. That matches the
            // number of line elements RechnungsArtikeldatenerstellen writes.
            xml += EscapesequenzErstellen(at + 1) + "<cbc:DocumentCurrencyCode>" + Beleg.Währung.Kurzbez +
                   "</cbc:DocumentCurrencyCode>" +
                   EscapesequenzErstellen(at + 1) + "<cbc:LineCountNumeric>" + Beleg.Positionen.Count.ToString() +
                   "</cbc:LineCountNumeric>";

            // Order references, supplier, customer, payment means, payment terms, document
            // discount, surcharge, exchange rate, taxes and totals follow in this order. The item
            // lines come after this method returns.
            RechnungsAufträgeerstellen();
            RechnungsMandanterstellen();
            RechnungsKundeerstellen();
            RechnungsZahlungsdatenerstellen();
            RechnungsZahlungsBedingungenerstellen();
            RechnungsRabatterstellen();
            RechnungsZuschlagerstellen();
            RechnungsWährungsdatenerstellen();
            RechnungsSteuerdatenerstellen();
            RechnungsGesamtBetragsdatenerstellen();
        }

        /// <summary>
        /// Writes cac:AccountingSupplierParty from the user's company. It follows the customer
        /// builder and also adds StreetName, Department and a CorporateRegistrationScheme. That
        /// scheme takes its ID from WE.PräfixRechungsnummer and its name from Handelsregister.
        /// </summary>
        private void RechnungsMandanterstellen()
        {
            xml += EscapesequenzErstellen(at + 1) + "<cac:AccountingSupplierParty>" + EscapesequenzErstellen(at + 2) +
                   "<cbc:AdditionalAccountID>" +
                   (User.Mandant.SteuerzahlerTyp ==
                    WindowsControlLibrary.Belege.SteuerzahlerTyp.NatürlichePerson
                       ? "2"
                       : "1") + "</cbc:AdditionalAccountID>" + EscapesequenzErstellen(at + 2) + "<cac:Party>" +
                   EscapesequenzErstellen(at + 3) + "<cbc:WebsiteURI>" + XmlText(User.Mandant.Homepage) + "</cbc:WebsiteURI>" +
                   EscapesequenzErstellen(at + 3) + "<cac:PartyName>" + EscapesequenzErstellen(at + 4) +
                   "<cbc:Name>" + XmlText(User.Mandant.Bezeichnung) + "</cbc:Name>" + EscapesequenzErstellen(at + 3) +
                   "</cac:PartyName>" + EscapesequenzErstellen(at + 3) + "<cac:PhysicalLocation>" +
                   EscapesequenzErstellen(at + 4) + "<cac:Address>" + EscapesequenzErstellen(at + 5) + "<cbc:ID>" +
                   XmlText(User.Mandant.Anschrift.PLZ5Stellig) + "</cbc:ID>" + EscapesequenzErstellen(at + 5) +
                   "<cbc:StreetName>" + XmlText(User.Mandant.Anschrift.Straße) + "</cbc:StreetName>" + EscapesequenzErstellen(at + 5) +
                   "<cbc:Department>" + XmlText(User.Mandant.Anschrift.Bundesland) + "</cbc:Department>" +
                   EscapesequenzErstellen(at + 5) + "<cbc:CityName>" + XmlText(User.Mandant.Anschrift.Ort) + "</cbc:CityName>" +
                   EscapesequenzErstellen(at + 5) + "<cbc:PostalZone>" + XmlText(User.Mandant.Anschrift.PLZ5Stellig) +
                   "</cbc:PostalZone>";
            if (User.Mandant.Anschrift.LandID == 480) //Hier wird geprüft, ob wir uns in Kolumbien befinden
            {
                xml += EscapesequenzErstellen(at + 5) + "<cbc:CountrySubentity>" + XmlText(User.Mandant.Anschrift.Bundesland) +
                       "</cbc:CountrySubentity>";
                xml += EscapesequenzErstellen(at + 5) + "<cbc:CountrySubentityCode>" +
                       User.Mandant.Anschrift.BundeslandCodeKolumbien + "</cbc:CountrySubentityCode>";
            }

            xml += EscapesequenzErstellen(at + 5) + "<cac:AddressLine>" + EscapesequenzErstellen(at + 6) +
                   "<cbc:Line>" + XmlText(User.Mandant.Anschrift.Straße) +
                   (string.IsNullOrEmpty(User.Mandant.Anschrift.Postfach) ? "" : " " + XmlText(User.Mandant.Anschrift.Postfach)) +
                   "</cbc:Line>" + EscapesequenzErstellen(at + 5) + "</cac:AddressLine>" +
                   EscapesequenzErstellen(at + 5) + "<cac:Country>" + EscapesequenzErstellen(at + 6) + "<cbc:IdentificationCode>" +
                   User.Mandant.Anschrift.LändercodeIntrastat + "</cbc:IdentificationCode>" + EscapesequenzErstellen(at + 6) +
                   "<cbc:Name languageID=\"" + User.Mandant.Anschrift.SprachCodeISO639_1 + "\">" +
                   XmlText(User.Mandant.Anschrift.LandnameSpanisch) +
                   "</cbc:Name>" + EscapesequenzErstellen(at + 5) + "</cac:Country>" + EscapesequenzErstellen(at + 4) +
                   "</cac:Address>" + EscapesequenzErstellen(at + 3) + "</cac:PhysicalLocation>" +
                   EscapesequenzErstellen(at + 3) + "<cac:PartyTaxScheme>" + EscapesequenzErstellen(at + 4) +
                   "<cbc:RegistrationName>" + XmlText(User.Mandant.Bezeichnung) +
                   "</cbc:RegistrationName>";
            // Dokumentcode now reflects the company's ID kind. RechnungsKundeerstellen recomputes
            // it for the customer, since it runs after this method.
            Dokumentcodeausgeben(User.Mandant.UStIDArt);
            // listName is 49 for a document without tax and 48 otherwise. The level is O-13 for
            // large taxpayers and O-47 for everyone else.
            xml += EscapesequenzErstellen(at + 4) + "<cbc:CompanyID schemeAgencyID=\"195\" schemeAgencyName=\"CO, DIAN (Dirección de Impuestos y Aduanas Nacionales)\" schemeID=\"3\" schemeName=\"" +
                   Dokumentcode + "\">" + XmlText(NitFE) + "</cbc:CompanyID>" + EscapesequenzErstellen(at + 4) +
                   "<cbc:TaxLevelCode listName=\"" + (Beleg.SteuerBetrag == decimal.Zero ? "49" : "48") + "\">" +
                   (User.Mandant.Steuerregelung == WindowsControlLibrary.Belege.Steuerregelung.GroßerSteuerzahler ? "O-13" : "O-47") +
                   "</cbc:TaxLevelCode>" + EscapesequenzErstellen(at + 4) + "<cac:RegistrationAddress>" +
                   EscapesequenzErstellen(at + 5) + "<cbc:ID>" + XmlText(User.Mandant.Anschrift.PLZ5Stellig) +
                   "</cbc:ID>" + EscapesequenzErstellen(at + 5) + "<cbc:StreetName>" + XmlText(User.Mandant.Anschrift.Straße) +
                   "</cbc:StreetName>" + EscapesequenzErstellen(at + 5) + "<cbc:Department>" +
                   XmlText(User.Mandant.Anschrift.Bundesland) + "</cbc:Department>" + EscapesequenzErstellen(at + 5) +
                   "<cbc:CityName>" + XmlText(User.Mandant.Anschrift.Ort) + "</cbc:CityName>" + EscapesequenzErstellen(at + 5) +
                   "<cbc:PostalZone>" + XmlText(User.Mandant.Anschrift.PLZ5Stellig) + "</cbc:PostalZone>";
            if (User.Mandant.Anschrift.LandID == 480) //Hier wird geprüft, ob wir uns in Kolumbien befinden
            {
                xml += EscapesequenzErstellen(at + 5) + "<cbc:CountrySubentity>" + XmlText(User.Mandant.Anschrift.Bundesland) +
                       "</cbc:CountrySubentity>";
                xml += EscapesequenzErstellen(at + 5) + "<cbc:CountrySubentityCode>" +
                       User.Mandant.Anschrift.BundeslandCodeKolumbien + "</cbc:CountrySubentityCode>";
            }

            xml += EscapesequenzErstellen(at + 5) + "<cac:AddressLine>" + EscapesequenzErstellen(at + 6) +
                   "<cbc:Line>" + XmlText(User.Mandant.Anschrift.Straße) +
                   (string.IsNullOrEmpty(User.Mandant.Anschrift.Postfach) ? "" : " " + XmlText(User.Mandant.Anschrift.Postfach)) +
                   "</cbc:Line>" + EscapesequenzErstellen(at + 5) + "</cac:AddressLine>" +
                   EscapesequenzErstellen(at + 5) + "<cac:Country>" + EscapesequenzErstellen(at + 6) + "<cbc:IdentificationCode>" +
                   User.Mandant.Anschrift.LändercodeIntrastat + "</cbc:IdentificationCode>" + EscapesequenzErstellen(at + 6) +
                   "<cbc:Name languageID=\"" + User.Mandant.Anschrift.SprachCodeISO639_1 + "\">" +
                   XmlText(User.Mandant.Anschrift.LandnameSpanisch) + "</cbc:Name>" + EscapesequenzErstellen(at + 5) +
                   "</cac:Country>" + EscapesequenzErstellen(at + 4) + "</cac:RegistrationAddress>" +
                   EscapesequenzErstellen(at + 4) + "<cac:TaxScheme>" + EscapesequenzErstellen(at + 5) +
                   "<cbc:ID>01</cbc:ID>" + EscapesequenzErstellen(at + 5) + "<cbc:Name>IVA</cbc:Name>" +
                   EscapesequenzErstellen(at + 4) + "</cac:TaxScheme>" + EscapesequenzErstellen(at + 3) +
                   "</cac:PartyTaxScheme>"
                   + EscapesequenzErstellen(at + 3) + "<cac:PartyLegalEntity>" + EscapesequenzErstellen(at + 4) +
                   "<cbc:RegistrationName>" + XmlText(User.Mandant.Bezeichnung) + "</cbc:RegistrationName>" +
                   EscapesequenzErstellen(at + 4) +
                   "<cbc:CompanyID schemeAgencyID=\"195\" schemeAgencyName=\"CO, DIAN (Dirección de Impuestos y Aduanas Nacionales)\" schemeID=\"3\" schemeName=\"31\">" +
                   Dokumentcode + "</cbc:CompanyID>" + EscapesequenzErstellen(at + 4) + "<cac:CorporateRegistrationScheme>" +
                   EscapesequenzErstellen(at + 5) + "<cbc:ID>" + XmlText(WE.PräfixRechungsnummer) + "</cbc:ID>" +
                   EscapesequenzErstellen(at + 5) + "<cbc:Name>" + XmlText(User.Mandant.Handelsregister) +
                   "</cbc:Name>" + EscapesequenzErstellen(at + 4) + "</cac:CorporateRegistrationScheme>" +
                   EscapesequenzErstellen(at + 3) + "</cac:PartyLegalEntity>" + EscapesequenzErstellen(at + 3) +
                   "<cac:Contact>" + EscapesequenzErstellen(at + 4) + "<cbc:Telephone>" + XmlText(User.Mandant.Telefon) + "</cbc:Telephone>" +
                   EscapesequenzErstellen(at + 4) + "<cbc:Telefax>" + XmlText(User.Mandant.Fax) + "</cbc:Telefax>" +
                   EscapesequenzErstellen(at + 4) + "<cbc:ElectronicMail>" + XmlText(User.Mandant.Email) +
                   "</cbc:ElectronicMail>" + EscapesequenzErstellen(at + 3) + "</cac:Contact>" + EscapesequenzErstellen(at + 2) +
                   "</cac:Party>" + EscapesequenzErstellen(at + 1) + "</cac:AccountingSupplierParty>";
        }

        /// <summary>
        /// Writes a document-level AllowanceCharge only when BelegRabatt is non-zero: positive is
        /// an allowance, negative a charge. Amount is raw net × r/100 and BaseAmount is ValFac, so
        /// raw net 200 with 5 gives 10. The ID is the literal 1, as in the surcharge block.
        /// </summary>
        private void RechnungsRabatterstellen()
        {
            if (Beleg.BelegRabatt != 0)
                xml += EscapesequenzErstellen(at + 1) + "<cac:AllowanceCharge>" + EscapesequenzErstellen(at + 2) +
                       "<cbc:ID>1</cbc:ID>" + EscapesequenzErstellen(at + 2) + "<cbc:ChargeIndicator>" +
                       (Beleg.BelegRabatt > 0 ? "false" : "true") + "</cbc:ChargeIndicator>" +
                       EscapesequenzErstellen(at + 2) + "<cbc:AllowanceChargeReason>09</cbc:AllowanceChargeReason>" +
                       EscapesequenzErstellen(at + 2) + "<cbc:MultiplierFactorNumeric>" +
                       (Beleg.BelegRabatt / new decimal(100)).ToString().Replace(",", ".") +
                       "</cbc:MultiplierFactorNumeric>" + EscapesequenzErstellen(at + 2) + "<cbc:Amount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" +
                       (Beleg.RohGesamtWertNetto * (Beleg.BelegRabatt / new decimal(100))).ToString().Replace(",", ".") +
                       "</cbc:Amount>" + EscapesequenzErstellen(at + 2) + "<cbc:BaseAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" + ValFac +
                       "</cbc:BaseAmount>" + EscapesequenzErstellen(at + 1) + "</cac:AllowanceCharge>";
        }

        /// <summary>
        /// Writes the IVA TaxTotal with one subtotal per tax key, then one TaxTotal for each
        /// withholding kind whose document amount is non-zero. SteuerschlüsselGesamtWertNetto,
        /// SteuerschlüsselSteuerBetrag and Steuerschlüssel are read at the same index, so they must
        /// be parallel and at least as long as the first.
        /// </summary>
        private void RechnungsSteuerdatenerstellen()
        {
            xml += EscapesequenzErstellen(at + 1) + "<cac:TaxTotal>" + EscapesequenzErstellen(at + 2) +
                   "<cbc:TaxAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" + ValImp1 +
                   "</cbc:TaxAmount>" + EscapesequenzErstellen(at + 2) + "<cbc:TaxEvidenceIndicator>false</cbc:TaxEvidenceIndicator>";
            for (var i = 0; i < Beleg.SteuerschlüsselGesamtWertNetto.Length; i++)
            {
                var TaxAmount = Beleg.SteuerschlüsselSteuerBetrag[i];
                var TaxableAmount = Beleg.SteuerschlüsselGesamtWertNetto[i];
                // Tax keys with zero tax are left out, even if they have a net amount.
                if (TaxAmount != decimal.Zero)
                    xml += EscapesequenzErstellen(at + 2) + "<cac:TaxSubtotal>" + EscapesequenzErstellen(at + 3) +
                           "<cbc:TaxableAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" +
                           TaxableAmount.ToString().Replace(",", ".") +
                           "</cbc:TaxableAmount>" +
                           EscapesequenzErstellen(at + 3) + "<cbc:TaxAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" +
                           TaxAmount.ToString().Replace(",", ".") + "</cbc:TaxAmount>" +
                           EscapesequenzErstellen(at + 3) + "<cac:TaxCategory>" + EscapesequenzErstellen(at + 4) +
                           "<cbc:Percent>" + Beleg.Steuerschlüssel[i].Steuersatz.ToString().Replace(",", ".") + "</cbc:Percent>" +
                           EscapesequenzErstellen(at + 4) + "<cac:TaxScheme>" + EscapesequenzErstellen(at + 5) +
                           "<cbc:ID>" + codeImp1 + "</cbc:ID>" + EscapesequenzErstellen(at + 5) +
                           "<cbc:Name>IVA</cbc:Name>" + EscapesequenzErstellen(at + 4) + "</cac:TaxScheme>" +
                           EscapesequenzErstellen(at + 3) + "</cac:TaxCategory>" + EscapesequenzErstellen(at + 2) +
                           "</cac:TaxSubtotal>";
            }

            xml += EscapesequenzErstellen(at + 1) + "</cac:TaxTotal>";

            // Loaded once, then filtered three times by QStArt into the ReteIVA (05), ReteFuente
            // (06) and ReteICA (07) blocks.
            var ZugeordneteSchlüsselBeträge = PositionsToolkit.QuellensteuerzuordnungLaden(Beleg, true);

            if (Beleg.QStMwStBetrag != decimal.Zero)
            {
                // TaxEvidenceIndicator is true only when the company is exempt from this
                // withholding kind.
                xml += EscapesequenzErstellen(at + 1) + "<cac:TaxTotal>" + EscapesequenzErstellen(at + 2) +
                       "<cbc:TaxAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" + ValImp2 +
                       "</cbc:TaxAmount>" + EscapesequenzErstellen(at + 2) + "<cbc:TaxEvidenceIndicator>" +
                       (!User.Mandant.QStMwStBefreit ? "false" : "true") + "</cbc:TaxEvidenceIndicator>";
                foreach (var Quellsteuerzuordnung in ZugeordneteSchlüsselBeträge.Values)
                    if (Quellsteuerzuordnung.QStArt.ID == SchlüsselArt.QuellensteuerMwSt.ID)
                        xml += EscapesequenzErstellen(at + 2) + "<cac:TaxSubtotal>" +
                               EscapesequenzErstellen(at + 3) +
                               "<cbc:TaxableAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" + Quellsteuerzuordnung.BasisBetrag.ToString().Replace(",", ".") +
                               "</cbc:TaxableAmount>" +
                               EscapesequenzErstellen(at + 3) + "<cbc:TaxAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" +
                               Quellsteuerzuordnung.Betrag.ToString().Replace(",", ".") +
                               "</cbc:TaxAmount>" + EscapesequenzErstellen(at + 3) + "<cac:TaxCategory>" +
                               EscapesequenzErstellen(at + 4) + "<cbc:Percent>" +
                               Quellsteuerzuordnung.QStMwSt.Steuersatz.ToString().Replace(",", ".") + "</cbc:Percent>" +
                               EscapesequenzErstellen(at + 4) +
                               "<cac:TaxScheme>" + EscapesequenzErstellen(at + 5) + "<cbc:ID>05</cbc:ID>" +
                               EscapesequenzErstellen(at + 5) + "<cbc:Name>ReteIVA</cbc:Name>" +
                               EscapesequenzErstellen(at + 4) + "</cac:TaxScheme>" + EscapesequenzErstellen(at + 3) +
                               "</cac:TaxCategory>" + EscapesequenzErstellen(at + 2) + "</cac:TaxSubtotal>";

                xml += EscapesequenzErstellen(at + 1) + "</cac:TaxTotal>";
            }

            // This block has no pre-formatted field, so its amount is formatted inline with f2 and
            // a dot.
            if (Beleg.QStGewinnBetrag != 0)
            {
                xml += EscapesequenzErstellen(at + 1) + "<cac:TaxTotal>" + EscapesequenzErstellen(at + 2) +
                       "<cbc:TaxAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" + Beleg.QStGewinnBetrag.ToString("f2").Replace(",", ".") +
                       "</cbc:TaxAmount>" + EscapesequenzErstellen(at + 2) + "<cbc:TaxEvidenceIndicator>" +
                       (!User.Mandant.QStGewinnBefreit ? "false" : "true") + "</cbc:TaxEvidenceIndicator>";
                foreach (var Quellsteuerzuordnung in ZugeordneteSchlüsselBeträge.Values)
                    if (Quellsteuerzuordnung.QStArt.ID == SchlüsselArt.QuellensteuerGewinn.ID)
                        xml += EscapesequenzErstellen(at + 2) + "<cac:TaxSubtotal>" +
                               EscapesequenzErstellen(at + 3) +
                               "<cbc:TaxableAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" + Quellsteuerzuordnung.BasisBetrag.ToString().Replace(",", ".") +
                               "</cbc:TaxableAmount>" +
                               EscapesequenzErstellen(at + 3) + "<cbc:TaxAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" +
                               Quellsteuerzuordnung.Betrag.ToString().Replace(",", ".") +
                               "</cbc:TaxAmount>" + EscapesequenzErstellen(at + 3) + "<cac:TaxCategory>" +
                               EscapesequenzErstellen(at + 4) + "<cbc:Percent>" +
                               Quellsteuerzuordnung.QStGewinn.Steuersatz.ToString().Replace(",", ".") +
                               "</cbc:Percent>" + EscapesequenzErstellen(at + 4) +
                               "<cac:TaxScheme>" + EscapesequenzErstellen(at + 5) + "<cbc:ID>06</cbc:ID>" +
                               EscapesequenzErstellen(at + 5) + "<cbc:Name>ReteFuente</cbc:Name>" +
                               EscapesequenzErstellen(at + 4) + "</cac:TaxScheme>" + EscapesequenzErstellen(at + 3) +
                               "</cac:TaxCategory>" + EscapesequenzErstellen(at + 2) + "</cac:TaxSubtotal>";

                xml += EscapesequenzErstellen(at + 1) + "</cac:TaxTotal>";
            }

            if (Beleg.QStGwStBetrag != decimal.Zero)
            {
                xml += EscapesequenzErstellen(at + 1) + "<cac:TaxTotal>" + EscapesequenzErstellen(at + 2) +
                       "<cbc:TaxAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" + ValImp3 +
                       "</cbc:TaxAmount>" + EscapesequenzErstellen(at + 2) + "<cbc:TaxEvidenceIndicator>" +
                       (!User.Mandant.QStGwStBefreit ? "false" : "true") + "</cbc:TaxEvidenceIndicator>";
                foreach (var Quellsteuerzuordnung in ZugeordneteSchlüsselBeträge.Values)
                    if (Quellsteuerzuordnung.QStArt.ID == SchlüsselArt.QuellensteuerGwSt.ID)
                        xml += EscapesequenzErstellen(at + 2) + "<cac:TaxSubtotal>" +
                               EscapesequenzErstellen(at + 3) +
                               "<cbc:TaxableAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" + Quellsteuerzuordnung.BasisBetrag.ToString().Replace(",", ".") +
                               "</cbc:TaxableAmount>" +
                               EscapesequenzErstellen(at + 3) + "<cbc:TaxAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" +
                               Quellsteuerzuordnung.Betrag.ToString().Replace(",", ".") +
                               "</cbc:TaxAmount>" + EscapesequenzErstellen(at + 3) + "<cac:TaxCategory>" +
                               EscapesequenzErstellen(at + 4) + "<cbc:Percent>" +
                               Quellsteuerzuordnung.QStGwSt.Steuersatz.ToString().Replace(",", ".") +
                               "</cbc:Percent>" + EscapesequenzErstellen(at + 4) +
                               "<cac:TaxScheme>" + EscapesequenzErstellen(at + 5) + "<cbc:ID>07</cbc:ID>" +
                               EscapesequenzErstellen(at + 5) + "<cbc:Name>ReteICA</cbc:Name>" +
                               EscapesequenzErstellen(at + 4) + "</cac:TaxScheme>" + EscapesequenzErstellen(at + 3) +
                               "</cac:TaxCategory>" + EscapesequenzErstellen(at + 2) + "</cac:TaxSubtotal>";

                xml += EscapesequenzErstellen(at + 1) + "</cac:TaxTotal>";
            }
        }

        private void RechnungsWährungsdatenerstellen()
        {
            // Written only when the document currency differs from the company currency. The rate
            // is Beleg.Kurs, with a fixed target base rate of 1.00 and Multiply as operator.
            if (User.Mandant.Währung.ID != Beleg.Währung.ID)
                xml += EscapesequenzErstellen(at + 1) + "<cac:PaymentExchangeRate>" + EscapesequenzErstellen(at + 2) +
                       "<cbc:SourceCurrencyCode>" + User.Mandant.Währung.Kurzbez + "</cbc:SourceCurrencyCode>" +
                       EscapesequenzErstellen(at + 2) + "<cbc:TargetCurrencyCode>" + Beleg.Währung.Kurzbez +
                       "</cbc:TargetCurrencyCode>" +
                       EscapesequenzErstellen(at + 2) + "<cbc:TargetCurrencyBaseRate>1.00" +
                       "</cbc:TargetCurrencyBaseRate>" + EscapesequenzErstellen(at + 2) + "<cbc:CalculationRate>" + Beleg.Kurs.ToString().Replace(",", ".") + "</cbc:CalculationRate>" +
                       EscapesequenzErstellen(at + 2) +
                       "<cbc:MathematicOperatorCode>Multiply</cbc:MathematicOperatorCode>" +
                       EscapesequenzErstellen(at + 2) + "<cbc:Date>" +
                       XmlConvert.ToString(Beleg.KursDatum.Date, "yyyy-MM-dd") + "</cbc:Date>" +
                       EscapesequenzErstellen(at + 1) + "</cac:PaymentExchangeRate>";
        }

        private void RechnungsZahlungsdatenerstellen()
        {
            // The whole PaymentMeans block is skipped when no payment kind is set. Its ID is 1 for
            // cash and 2 for anything else, and the due date comes from the payment condition's
            // net days.
            if (Beleg.Zahlungsart != null)
            {
                var F_Fälligkeitsdatum =
                    Zahlungsbedingung.Fälligkeitsdatumausrechnen(Beleg.BelegDatum, Beleg.Zahlungsbedingung.NettoTage,
                        Beleg.Zahlungsbedingung.FixeTermine, Beleg.Zahlungsbedingung.Folgemonat).Date;

                xml += EscapesequenzErstellen(at + 1) + "<cac:PaymentMeans>" + EscapesequenzErstellen(at + 2) + "<cbc:ID>" +
                       (Beleg.Zahlungsart.ID == ZahlungsArt.Bar.ID ? "1" : "2") + "</cbc:ID>";
                // Zahlungsartausgeben sets CodeZahlungsart, which the next statement reads, so
                // this call must stay between them.
                Zahlungsartausgeben(Beleg.Zahlungsart);
                xml += EscapesequenzErstellen(at + 2) + "<cbc:PaymentMeansCode>" + CodeZahlungsart + "</cbc:PaymentMeansCode>" +
                       EscapesequenzErstellen(at + 2) + "<cbc:PaymentDueDate>" +
                       XmlConvert.ToString(F_Fälligkeitsdatum, "yyyy-MM-dd") + "</cbc:PaymentDueDate>" +
                       EscapesequenzErstellen(at + 2) + "<cbc:PaymentID>" + XmlText(Beleg.Zahlungsbedingung.Bezeichnung) + "</cbc:PaymentID>" +
                       EscapesequenzErstellen(at + 1) + "</cac:PaymentMeans>";
            }
        }

        /// <summary>
        /// Always writes one PaymentTerms with discount 0 that ends on the net due date. It then
        /// writes one more for each discount rate above zero, ending after that rate's own days.
        /// All of them share the payment condition's ID and note and start on the document date.
        /// </summary>
        private void RechnungsZahlungsBedingungenerstellen()
        {
            DateTime Fälligkeitsdatum =
                Zahlungsbedingung.Fälligkeitsdatumausrechnen(Beleg.BelegDatum, Beleg.Zahlungsbedingung.NettoTage,
                    Beleg.Zahlungsbedingung.FixeTermine, Beleg.Zahlungsbedingung.Folgemonat).Date;

            xml += EscapesequenzErstellen(at + 1) + "<cac:PaymentTerms>" + EscapesequenzErstellen(at + 2) + "<cbc:ID>" +
                   XmlText(Beleg.Zahlungsbedingung.Matchcode) + "</cbc:ID>" + EscapesequenzErstellen(at + 2) + "<cbc:Note>" +
                   XmlText(Beleg.Zahlungsbedingung.Bezeichnung) + "</cbc:Note>" + EscapesequenzErstellen(at + 2) +
                   "<cbc:SettlementDiscountPercent>0</cbc:SettlementDiscountPercent>" + EscapesequenzErstellen(at + 2) +
                   "<cac:SettlementPeriod>" +
                   EscapesequenzErstellen(at + 3) + "<cbc:StartDate>" +
                   XmlConvert.ToString(Beleg.BelegDatum.Date, "yyyy-MM-dd") + "</cbc:StartDate>" +
                   EscapesequenzErstellen(at + 3) + "<cbc:EndDate>" +
                   XmlConvert.ToString(Fälligkeitsdatum, "yyyy-MM-dd") + "</cbc:EndDate>" +
                   EscapesequenzErstellen(at + 2) + "</cac:SettlementPeriod>" + EscapesequenzErstellen(at + 1) +
                   "</cac:PaymentTerms>";

            if (Beleg.Zahlungsbedingung.SkontoSatz > 0)
            {
                // Fälligkeitsdatum is reused; from here on it holds the first discount deadline.
                Fälligkeitsdatum =
                    Zahlungsbedingung.Fälligkeitsdatumausrechnen(Beleg.BelegDatum,
                        Beleg.Zahlungsbedingung.SkontoTage, Beleg.Zahlungsbedingung.FixeTermine,
                        Beleg.Zahlungsbedingung.Folgemonat).Date;

                xml += EscapesequenzErstellen(at + 1) + "<cac:PaymentTerms>" + EscapesequenzErstellen(at + 2) + "<cbc:ID>" +
                       XmlText(Beleg.Zahlungsbedingung.Matchcode) + "</cbc:ID>" + EscapesequenzErstellen(at + 2) + "<cbc:Note>" +
                       XmlText(Beleg.Zahlungsbedingung.Bezeichnung) + "</cbc:Note>" + EscapesequenzErstellen(at + 2) +
                       "<cbc:SettlementDiscountPercent>" + Beleg.Zahlungsbedingung.SkontoSatz.ToString().Replace(",", ".") + "</cbc:SettlementDiscountPercent>" +
                       EscapesequenzErstellen(at + 2) + "<cac:SettlementPeriod>" +
                       EscapesequenzErstellen(at + 3) + "<cbc:StartDate>" +
                       XmlConvert.ToString(Beleg.BelegDatum.Date, "yyyy-MM-dd") + "</cbc:StartDate>" +
                       EscapesequenzErstellen(at + 3) + "<cbc:EndDate>" +
                       XmlConvert.ToString(Fälligkeitsdatum.Date, "yyyy-MM-dd") + "</cbc:EndDate>" +
                       EscapesequenzErstellen(at + 2) + "</cac:SettlementPeriod>" + EscapesequenzErstellen(at + 1) +
                       "</cac:PaymentTerms>";
            }

            // A second discount level produces another PaymentTerms with SkontoTage2 as its
            // deadline.
            if (Beleg.Zahlungsbedingung.SkontoSatz2 > 0)
            {
                Fälligkeitsdatum =
                    Zahlungsbedingung.Fälligkeitsdatumausrechnen(Beleg.BelegDatum,
                        Beleg.Zahlungsbedingung.SkontoTage2, Beleg.Zahlungsbedingung.FixeTermine,
                        Beleg.Zahlungsbedingung.Folgemonat).Date;

                xml += EscapesequenzErstellen(at + 1) + "<cac:PaymentTerms>" + EscapesequenzErstellen(at + 2) + "<cbc:ID>" +
                       XmlText(Beleg.Zahlungsbedingung.Matchcode) + "</cbc:ID>" + EscapesequenzErstellen(at + 2) + "<cbc:Note>" +
                       XmlText(Beleg.Zahlungsbedingung.Bezeichnung) + "</cbc:Note>" + EscapesequenzErstellen(at + 2) +
                       "<cbc:SettlementDiscountPercent>" + Beleg.Zahlungsbedingung.SkontoSatz2.ToString().Replace(",", ".") +
                       "</cbc:SettlementDiscountPercent>" + EscapesequenzErstellen(at + 2) + "<cac:SettlementPeriod>" +
                       EscapesequenzErstellen(at + 3) + "<cbc:StartDate>" +
                       XmlConvert.ToString(Beleg.BelegDatum.Date, "yyyy-MM-dd") + "</cbc:StartDate>" +
                       EscapesequenzErstellen(at + 3) + "<cbc:EndDate>" +
                       XmlConvert.ToString(Fälligkeitsdatum.Date, "yyyy-MM-dd") + "</cbc:EndDate>" +
                       EscapesequenzErstellen(at + 2) + "</cac:SettlementPeriod>" + EscapesequenzErstellen(at + 1) +
                       "</cac:PaymentTerms>";
            }
        }

        /// <summary>
        /// The surcharge uses the opposite sign rule to the discounts: positive gives
        /// ChargeIndicator true, negative gives false. Amount is raw net × rate/100, so 200 with 2
        /// gives 4, and BaseAmount is ValFac.
        /// </summary>
        private void RechnungsZuschlagerstellen()
        {
            if (Beleg.EnergiekostenZuschlag != 0)
                xml += EscapesequenzErstellen(at + 1) + "<cac:AllowanceCharge>" + EscapesequenzErstellen(at + 2) +
                       "<cbc:ID>1</cbc:ID>" + EscapesequenzErstellen(at + 2) + "<cbc:ChargeIndicator>" +
                       (Beleg.EnergiekostenZuschlag <= 0 ? "false" : "true") + "</cbc:ChargeIndicator>" +
                       EscapesequenzErstellen(at + 2) + "<cbc:AllowanceChargeReason>09</cbc:AllowanceChargeReason>" +
                       EscapesequenzErstellen(at + 2) + "<cbc:MultiplierFactorNumeric>" +
                       (Beleg.EnergiekostenZuschlag / new decimal(100)).ToString().Replace(",", ".") +
                       "</cbc:MultiplierFactorNumeric>" + EscapesequenzErstellen(at + 2) + "<cbc:Amount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" +
                       (Beleg.RohGesamtWertNetto * (Beleg.EnergiekostenZuschlag / new decimal(100)))
                       .ToString().Replace(",", ".") + "</cbc:Amount>" + EscapesequenzErstellen(at + 2) +
                       "<cbc:BaseAmount currencyID=\"" + Beleg.Währung.Kurzbez + "\">" + ValFac + "</cbc:BaseAmount>" +
                       EscapesequenzErstellen(at + 1) + "</cac:AllowanceCharge>";
        }

        /// <summary>
        /// Returns the scheme code for an ID kind, compared by ID. UmsatzsteuerID and any unlisted
        /// kind give an empty string, which leaves the schemeID attribute empty.
        /// </summary>
        private string Steuerartzurückgeben(UmsatzsteuerIDArt Steuerart)
        {
            string Rückgabewert = "";
            if (Steuerart.ID == UmsatzsteuerIDArt.Sonstige.ID)
                Rückgabewert = "R-00-PN";
            else if (Steuerart.ID == UmsatzsteuerIDArt.AusländerKarte.ID)
                Rückgabewert = "42";
            else if (Steuerart.ID == UmsatzsteuerIDArt.Ausweis.ID)
                Rückgabewert = "22";
            else if (Steuerart.ID == UmsatzsteuerIDArt.NIT.ID)
                Rückgabewert = "31";
            else if (Steuerart.ID == UmsatzsteuerIDArt.Reisepass.ID)
                Rückgabewert = "41";
            else
                Rückgabewert = "";
            return Rückgabewert;
        }

        /// <summary>
        /// Starts xml afresh with the declaration and root element, so any earlier text is
        /// discarded. It then adds the namespaces, extensions, header sections and lines. The root
        /// is Invoice or CreditNote with the matching default namespace.
        /// </summary>
        private void XMLKopferstellen()
        {
            xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + EscapesequenzErstellen(at) + "<" +
                  (Istrechnung ? "Invoice" : "CreditNote");

            if (Istrechnung)
                xml += " xmlns=\"urn:oasis:names:specification:ubl:schema:xsd:Invoice-2\" " + EscapesequenzErstellen(at);
            else
                xml += " xmlns=\"urn:oasis:names:specification:ubl:schema:xsd:CreditNote-2\" " + EscapesequenzErstellen(at);
            xml += "xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2\" " +
                   EscapesequenzErstellen(at) +
                   "xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2\"";
            // The ext, sts and signature namespaces and the schemaLocation are declared only when
            // the extensions are written, so the ext and sts prefixes used in
            // Erweiterungenerstellen are always declared when they appear.
            if (!validierungsmodus)
                xml += " xmlns:ds=\"http://www.w3.org/2000/09/xmldsig#\" xmlns:ext=\"urn:oasis:names:specification:ubl:schema:xsd:CommonExtensionComponents-2\" xmlns:sts=\"dian:gov:co:facturaelectronica:Structures-2-1\" xmlns:xades=\"http://uri.etsi.org/01903/v1.3.2#\" xmlns:xades141=\"http://uri.etsi.org/01903/v1.4.1#\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"urn:oasis:names:specification:ubl:schema:xsd:Invoice-2     http://docs.oasis-open.org/ubl/os-UBL-2.1/xsd/maindoc/UBL-Invoice-2.1.xsd\"";
            // The start tag closes only after all namespace attributes have been added.
            xml += ">";
            if (!validierungsmodus)
                Erweiterungenerstellen();

            // Header sections are written before the lines, so the lines end up last inside the
            // root.
            RechnungsKopferstellen();
            RechnungsArtikeldatenerstellen();
        }

        /// <summary>
        /// Das gibt im XML <cac:PaymentMeans> <cbc:PaymentMeansCode> einen Nummerncode aus
        /// </summary>
        public void Zahlungsartausgeben(ZahlungsArt Art)
        {
            // Maps the payment kind by ID: bank transfer 45, cash 44, debit card 49, credit card
            // 48, cheque 20. Kein, Auslandsüberweisung, Überweisung, EC_Karte, Lastschrift,
            // InternationaleÜberweisung and any unlisted kind give 1. The result is stored in
            // CodeZahlungsart rather than returned.
            if (Art.ID == ZahlungsArt.Banküberweisung.ID)
                CodeZahlungsart = "45";
            else if (Art.ID == ZahlungsArt.Bar.ID)
                CodeZahlungsart = "44";
            else if (Art.ID == ZahlungsArt.Debitkarte.ID)
                CodeZahlungsart = "49";
            else if (Art.ID == ZahlungsArt.Kein.ID || Art.ID == ZahlungsArt.Auslandsüberweisung.ID ||
                     Art.ID == ZahlungsArt.Überweisung.ID || Art.ID == ZahlungsArt.EC_Karte.ID ||
                     Art.ID == ZahlungsArt.Lastschrift.ID || Art.ID == ZahlungsArt.InternationaleÜberweisung.ID)
                CodeZahlungsart = "1";
            else if (Art.ID == ZahlungsArt.Kreditkarte.ID)
                CodeZahlungsart = "48";
            else if (Art.ID == ZahlungsArt.Scheck.ID)
                CodeZahlungsart = "20";
            else
                CodeZahlungsart = "1";
        }
    }
}
