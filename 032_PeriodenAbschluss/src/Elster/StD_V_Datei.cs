/*
 * Builds the fixed-width records of a tax data file for a UStVoranmeldung or a UStErklärung. The
 * UStVoranmeldung constructor builds a header record of type "1" with sender data, then a type "2"
 * record, and writes both to ERiC_Modul.UST_FILE_NAME under ElsterFormular.ElsterPath. The type
 * "2" record carries a header and one block of length-prefixed Kennzahl/Wert entries. The
 * UStErklärung constructor builds only a "D" record, with one entry per position, and keeps it in
 * memory. Both paths share one StringBuilder and the field strings, and each builder method
 * assigns what it needs before joining.
 */
using WindowsControlLibrary;
using System;
using WindowsControlLibrary.Misc;
using System.IO;
using System.Text;
using PeriodenAbschluss.Umsatzsteuer;
using FiBuModul.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary.AnschriftControls;

namespace PeriodenAbschluss.Elster
{
    public class StDÜV_Datei
    {
        private string SteuerNrElster;
        private readonly User user;
        private bool test;
        private UStVoranmeldung UStVA;
        private UStErklärung UStE;
        /// <summary>
        /// Shared scratch buffer. Each padded field needs three steps in this order: clear it,
        /// append the text, then call Spacer.
        /// </summary>
        private StringBuilder sb = new StringBuilder();

        public StDÜV_Datei(User user, UStVoranmeldung UStVA, bool test, string SteuerNr)
        {
            this.test             = test;
            this.user             = user;
            this.UStVA            = UStVA;
            // Keeps the first 13 characters of the tax number. A shorter string makes Substring
            // throw.
            SteuerNrElster        = SteuerNr.Substring(0,13);
            // The header record is built first and written first, so the file starts with record
            // type "1" followed by the type "2" record.
            DateiPrüfsatz();
            UStVA_Datensatz();
            // Replaces any existing file and uses the platform's default encoding.
            using (StreamWriter f = new StreamWriter(ElsterFormular.ElsterPath + ERiC_Modul.UST_FILE_NAME, false, Encoding.Default))
            {
                f.Write(dateiPrüfsatz);
                f.Write(ustDatensatz);
                f.Close();
            }
        }

        /// <summary>
        /// Builds only the "D" record into ustDatensatz. Nothing is written to disk, so the result
        /// is read through Datensatz.
        /// </summary>
        public StDÜV_Datei(User user, UStErklärung UStE, bool test, string SteuerNr)
        {
            this.test             = test;
            this.user             = user;
            this.UStE             = UStE;
            SteuerNrElster        = SteuerNr.Substring(0,13);
            UStE_Datensatz();
        }
        
        private string SatzArt = new string(' ', 1);
        private string Satzendekennzeichen = "\r\n";
        private string SatzAnzahl = new string(' ', 6);
        private string AbsName = new string(' ', 45);
        private string AbsStr = new string(' ', 30);
        private string AbsPlz = new string(' ', 12);
        private string AbsOrt = new string(' ', 30);
        private string EmpName = new string(' ', 45);
        private string EmpStr = new string(' ', 30);
        private string EmpPlz = new string(' ', 12);
        private string EmpOrt = new string(' ', 30);
        private string ArtDerDatensätze = new string(' ', 3);
        private string Erstelldatum = new string(' ', 8);
        private string VersionNr = new string(' ', 2);
        private string LaufNr = new string(' ', 6);
        private string Fallart = new string(' ', 2);
        private string SteuerNr = new string(' ', 13);
        private string Unterfallart = new string(' ', 2);
        private string Jahr = new string(' ', 2);
        private string Zeitraum = new string(' ', 2);
        private string Vorgang = new string(' ', 1);
        private string LängeSachbereich = new string(' ', 4);
        private string Sachbereich = new string(' ', 2);
        private string LängeKennzahlWert = new string(' ', 2);
        private string Kennzahl = new string(' ', 2);
        /// <summary>
        /// Wert and Index have no fixed width: their length is recorded in the length prefixes
        /// built later.
        /// </summary>
        private string Wert = "";
        private string Index = "";
        private string dateiPrüfsatz = "";
        /// <summary>
        /// Accumulates the records through +=, so each builder method appends to whatever the
        /// constructor has already produced.
        /// </summary>
        private string ustDatensatz = "";
        
        //Bescheiddaten
        private string VersionsNr = new string(' ', 4);
        private string ArtDerDaten = new string(' ', 2);
        private string NummerArt = new string(' ', 1);
        private string Nummer = new string(' ', 13);
        private string Finanzamt = new string(' ', 4);
        private string Satzkennung = new string(' ', 8);
        
        private void DateiPrüfsatz()
        {
            SatzArt     = "1"                ;
            // Matches the two records the UStVoranmeldung constructor writes: this header and the
            // type "2" record.
            SatzAnzahl  = "000002"           ;                      
            string BNr  = new string(' ', 8) ;
            Mandant c   = user.Mandant;
            Anschrift anschrift = c.Anschrift;
            sb.Length   = 0;
            sb.Append(c.Firma1);
            // Only Firma1 is used here, fitted to 45 characters.
            AbsName     = Spacer(45)         ;
            sb.Length   = 0;
            sb.Append(anschrift.Straße);
            AbsStr      = Spacer(30)         ;
            sb.Length   = 0;
            // The postcode is not trimmed here and is fitted to a 12-character field.
            sb.Append(anschrift.Plz);
            AbsPlz      = Spacer(12)         ;
            sb.Length   = 0;
            sb.Append(anschrift.Ort);
            AbsOrt      = Spacer(30)         ;                        
            // The receiver fields stay blank but keep their widths, so the fields after them stay
            // at fixed offsets.
            EmpName     = new string(' ', 45);
            EmpStr      = new string(' ', 30);
            // Set to twelve blanks, matching the declared field width.
            EmpPlz      = new string(' ', 12);
            EmpOrt      = new string(' ', 30);     
            ArtDerDatensätze = "UST";
            Erstelldatum= user.Datenbankverbindung.GetDateTime().ToString("yyyyMMdd");
            string SNR  = new string(' ', 13);  
            VersionNr   = "03"               ;
            string Leerzeichen3 = new string(' ',728);
            Satzendekennzeichen = "\r\n";

            // The widths add up to 1003 characters plus the CRLF.
            dateiPrüfsatz = SatzArt + SatzAnzahl + BNr + AbsName + AbsStr +
                            AbsPlz + AbsOrt + EmpName + EmpStr + EmpPlz + EmpOrt +
                            ArtDerDatensätze + Erstelldatum + SNR + VersionNr +
                            Leerzeichen3 + Satzendekennzeichen;
        }

        private void UStVA_Datensatz()
        {
            // Collects the entries of Sachbereich 00 first, because the block's length prefix can
            // only be computed once every entry is known.
            string test2 = "";
            SatzArt       = "2";
            LaufNr        = "000001";
            Fallart       = "11";
            SteuerNr      = SteuerNrElster;
            Unterfallart  = "58";
            // Keeps the last two digits of the year, so Jahr needs at least four digits or
            // Substring throws.
            Jahr          = UStVA.Jahr.ToString().Substring(2, 2);
            // For monthly filings the period is shown with two digits, so 3 becomes "03". For any
            // other type a "4" is put in front, so 2 becomes "42".
            if (UStVA.Typ == UStVoranmeldungArt.Monatliche)
            {
                Zeitraum  = UStVA.Periode.ToString("00");
            }
            else
            {
                Zeitraum  = "4" + UStVA.Periode.ToString();
            }
            Vorgang       = "1";
            // Record header: type, sequence number, case kind, tax number, subtype, year, period
            // and Vorgang.
            ustDatensatz += SatzArt        + LaufNr      + Fallart   + SteuerNr + Unterfallart +
                            Jahr + Zeitraum + Vorgang;

            /* ****************************************
             * Sachbereich 00
             * **************************************** */
            Sachbereich   = "00";
            Kennzahl      = "09";
            if (test)
            {
                Wert      = "74931*****";
            }
            else
            {
                Wert      = "XXXXX*****";
            }
            // The length prefix counts itself (2 characters) and the Kennzahl (2 characters) plus
            // the value. For example, a 10-character Wert gives "14", and Wert "1" gives the entry
            // "05101".
            LängeKennzahlWert = (4 + Wert.Length).ToString("00");
            test2         = LängeKennzahlWert + Kennzahl + Wert;
            
            // Each flag adds an entry with the value "1" only when it is true. When it is false,
            // its Kennzahl is left out entirely.
            if (UStVA.Berichtigt == true)
            {
                Kennzahl  = "10";
                Wert      = "1";
                LängeKennzahlWert = (4 + Wert.Length).ToString("00");
                test2    += LängeKennzahlWert + Kennzahl + Wert;
            }
            
            if (UStVA.BelegeEingereicht == true)
            {
                Kennzahl  = "22";
                Wert      = "1";
                LängeKennzahlWert = (4 + Wert.Length).ToString("00");
                test2    += LängeKennzahlWert + Kennzahl + Wert;
            }
            if (UStVA.Verrechnung == true)
            {
                Kennzahl  = "29";
                Wert      = "1";
                LängeKennzahlWert = (4 + Wert.Length).ToString("00");
                test2    += LängeKennzahlWert + Kennzahl + Wert;
            }
            if (UStVA.Widerruf == true)
            {
                Kennzahl  = "26";
                Wert      = "1";
                LängeKennzahlWert = (4 + Wert.Length).ToString("00");
                test2    += LängeKennzahlWert + Kennzahl + Wert;
            }
            foreach (UStVoranmeldungpositionen UStVAListPos in UStVA.UstVAListPos)
            {
                // && binds tighter than ||. A position is included when both its Betrag and its
                // Kennzahl are non-zero, and Kennzahl 83 is always included, even with a Betrag of
                // zero.
                if (UStVAListPos.Betrag != 0 && UStVAListPos.Kennzahl != 0 || UStVAListPos.Kennzahl == 83)
                {
                    Kennzahl = UStVAListPos.Kennzahl.ToString();
                    // For UStSpalte 2 the amount is written in cents, which relies on the current
                    // culture using a comma as decimal separator. "12,5" becomes "12,50", "12"
                    // becomes "1200", and "12,34" stays as it is. For other columns only the comma
                    // is removed.
                    if (FMath.Round(UStVAListPos.Betrag).ToString().Length >= 2 && FMath.Round(UStVAListPos.Betrag).ToString()[FMath.Round(UStVAListPos.Betrag).ToString().Length-2] == ',' && UStVAListPos.UStSpalte == 2)
                    {
                        Wert = FMath.Round(UStVAListPos.Betrag).ToString() + "0";
                    }
                    else if (FMath.Round(UStVAListPos.Betrag).ToString().IndexOf(",") == -1 && UStVAListPos.UStSpalte == 2)
                    {
                        Wert = FMath.Round(UStVAListPos.Betrag).ToString() + "00";
                    }
                    else
                    {
                        Wert = FMath.Round(UStVAListPos.Betrag).ToString();
                    }
                    // Removing the comma turns "12,50" into "1250".
                    Wert              = Wert.Replace(",", "");
                    LängeKennzahlWert = (4 + Wert.Length).ToString("00");
                    test2 += LängeKennzahlWert + Kennzahl + Wert;
                }
            }
            // The block prefix counts its own 4 characters plus the 2-character Sachbereich. For
            // example, 14 characters of entries give "0020".
            LängeSachbereich  = (6 + test2.Length).ToString("0000");
            ustDatensatz     += LängeSachbereich + Sachbereich + test2;
            Satzendekennzeichen = "\r\n";
            ustDatensatz     += Satzendekennzeichen;
        }

        /// <summary>
        /// Builds the "D" record: a fixed header, then one entry per UStEListPos position, with no
        /// total length prefix.
        /// </summary>
        private void UStE_Datensatz()
        {
            string test2  = "";
            SatzArt       = "D";

            VersionsNr    = "0004";
            Finanzamt     = user.Mandant.BUFA_Nr.ToString();
            NummerArt     = "S";
            Nummer        = SteuerNrElster;
            Fallart       = "50";
            Zeitraum      = UStE.Jahr.ToString();
            Vorgang       = "01";
            // Ldz starts as 14 blanks for the header and is later reused as the entry's sequence
            // field.
            string Ldz    = new string(' ', 14);
            ArtDerDaten   = "SU";
            Satzkennung   = "EDS-D   ";
            string Ldz3   = new string(' ', 13);
            ustDatensatz += SatzArt       + VersionsNr    + Finanzamt    + NummerArt   + Nummer +
                            Fallart       + Zeitraum      + Vorgang       + Ldz        +
                            ArtDerDaten   + Satzkennung   + Ldz3;

            /* ****************************************
             * Sachbereich
             * **************************************** */
                Index = "01";
                // Index and Ldz are the same for every entry, so they are set once before the
                // loop.
                Ldz   = "00001";
            foreach (UStVoranmeldungpositionen UStEListPos in UStE.UStEListPos)
            {
                Kennzahl  = UStEListPos.Kennzahl.ToString();
                sb.Length            = 0;
                sb.Append(" Z");
                sb.Append(UStEListPos.UStZeile.ToString());
                sb.Append(" S");
                sb.Append(UStEListPos.UStSpalte.ToString());
                // The position is written as " Z<Zeile> S<Spalte>" and fitted to 10 characters.
                // For example, row 12, column 2 gives " Z12 S2" plus three blanks.
                Ldz3      = Spacer(10);
                // The three-digit length of the description goes before it. "Umsatz" gives
                // "006Umsatz".
                LängeKennzahlWert = UStEListPos.Bezeichnung.Length.ToString("000");
                Wert = UStEListPos.Bezeichnung;
                test2 += Kennzahl + Index + Ldz + Ldz3 + LängeKennzahlWert + Wert;
            }
            Satzendekennzeichen = "\r\n";
            // All entries follow the header on one line, which the CRLF ends.
            ustDatensatz = ustDatensatz + test2 + Satzendekennzeichen;
        }

        /// <summary>
        /// Pads or cuts sb's content to Len characters and returns it, leaving sb at that length.
        /// </summary>
        private string Spacer(int Len)
        {
            if (Len > sb.Length)
            {
                sb.Append(' ', Len - sb.Length);
            }
            else
            {
                sb.Length = Len;
            }
            return sb.ToString();
        }
        
        /// <summary>
        /// After the UStVoranmeldung constructor this holds only the type "2" record, since the
        /// header is written to the file but kept separately. After the UStErklärung constructor it
        /// holds the "D" record.
        /// </summary>
        public string Datensatz
        {
            get
            {
                return ustDatensatz;
            }
        }
    }
}
