/*
 * Builds fixed-width ELSTER text records for a VAT advance return (UStVoranmeldung) or an annual
 * VAT return (UStErklärung). The advance-return constructor builds a file check record from the
 * client's address and a VAT record from the return's flags and positions, then writes both to one
 * file. The annual-return constructor builds only a record of positions, which callers read
 * through Datensatz. Every method shares the StringBuilder sb and the field strings, so each
 * method overwrites values that earlier methods set.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.AnschriftControls;
using System.Windows.Forms;

using System.Xml.Serialization;


namespace PeriodenAbschluss
{
    /// <summary>
    /// Klasse am die StDÜV DAtei, für die Umsatzsteuervoranmedlung vorzubereiten
    /// </summary>
    public class StDÜV_Datei
    {
        /// <summary>
        /// Shared scratch buffer: each use resets Length to 0, appends a value, then calls Spacer
        /// to pad or cut it to the field width.
        /// </summary>
        StringBuilder sb = new StringBuilder();

        #region Datenfelder

        #region Datei-Prüfsatz
        string SteuerNrElster;

        /// <summary>
        /// Blank placeholders of the field widths; the record methods overwrite them before
        /// building each record.
        /// </summary>
        string SatzArt = new string(' ', 1);
        string Satzendekennzeichen = "\r\n";
        string SatzAnzahl = new string(' ', 6);
        string AbsName = new string(' ', 45);
        string AbsStr = new string(' ', 30);
        string AbsPlz = new string(' ', 12);
        string AbsOrt = new string(' ', 30);
        string EmpName = new string(' ', 45);
        string EmpStr = new string(' ', 30);
        string EmpPlz = new string(' ', 12);
        string EmpOrt = new string(' ', 30);
        string ArtDerDatensätze = new string(' ', 3);
        string Erstelldatum = new string(' ', 8);
        string VersionNr = new string(' ', 2);
        string LaufNr = new string(' ', 6);
        string Fallart = new string(' ', 2);
        string SteuerNr = new string(' ', 13);
        string Unterfallart = new string(' ', 2);
        string Jahr = new string(' ', 2);
        string Zeitraum = new string(' ', 2);
        string Vorgang = new string(' ', 1);

        string LängeSachbereich = new string(' ', 4);
        string Sachbereich = new string(' ', 2);

        string LängeKennzahlWert = new string(' ', 2);
        string Kennzahl = new string(' ', 2);
        string Wert = "";
        #endregion

        #region UStE-Datensatz

        #region Sachbereich
        string Index = "";
        #endregion

        #region Nutzdatenheader
        string VersionsNr = new string(' ', 4);
        string ArtDerDaten = new string(' ', 2);
        string NummerArt = new string(' ', 1);
        string Nummer = new string(' ', 13);
        string Finanzamt = new string(' ', 4);
        string Satzkennung = new string(' ', 8);
        #endregion



        #endregion
        #endregion
        private string dateiPrüfsatz = "";
        private string ustDatensatz = "";
        private bool test;

        /// <summary>
        /// Only one of UStVA and UStE is set, depending on which constructor ran.
        /// </summary>
        private UStVoranmeldung UStVA;
        private UStErklärung UStE;

        private Benutzerverwaltung.User user;

        /// <summary>
        /// für die Umsatzsteuervoranmeldung
        /// </summary>
        /// <param name="UStVA"></param>
        /// <param name="test"></param>
        public StDÜV_Datei(Benutzerverwaltung.User user, UStVoranmeldung UStVA, bool test, string SteuerNr)
        {
            this.test = test;
            this.user = user;
            this.UStVA = UStVA;
            // SteuerNr must hold at least 13 characters; extra characters are cut off and a
            // shorter string throws ArgumentOutOfRangeException.
            this.SteuerNrElster = SteuerNr.Substring(0, 13);
            DateiPrüfsatz();
            

            UStVA_Datensatz();

            // Overwrites any existing file (append is false) and writes the check record before
            // the VAT record.
            StreamWriter sw = new StreamWriter(ElsterFormular.ElsterPath + ERiC_Modul.UST_FILE_NAME, false, Encoding.Default);
            sw.Write(dateiPrüfsatz);
            sw.Write(ustDatensatz);
            sw.Close();

        }

        /// <summary>
        /// für die Umsatzsteuererklärung
        /// </summary>
        /// <param name="UStE"></param>
        /// <param name="test"></param>
        public StDÜV_Datei(Benutzerverwaltung.User user, UStErklärung UStE, bool test, string SteuerNr)
        {
            this.test = test;
            this.user = user;
            this.UStE = UStE;
            this.SteuerNrElster = SteuerNr.Substring(0, 13);

            UStE_Datensatz();
        }

        private void DateiPrüfsatz()
        {
            #region Datei-Prüfsatz

            SatzArt = "1";
            // Matches the two records that the advance-return constructor writes.
            SatzAnzahl = "000002";
            string Zähler = new string(' ', 8);
            
            WindowsControlLibrary.Mandanten.Mandant m = this.user.Mandant;
            WindowsControlLibrary.AnschriftControls.Anschrift a = m.Anschrift;


            sb.Length = 0;
            sb.Append(m.Firma1);
            // Spacer returns the firm name padded with spaces or cut to exactly 45 characters, so
            // every later field stays at its offset.
            AbsName = Spacer(45);
            
            sb.Length = 0;
            sb.Append(a.Straße);
            AbsStr = Spacer(30);
            
            sb.Length = 0;
            sb.Append(a.Plz);
            AbsPlz = Spacer(12);
            
            sb.Length = 0;
            sb.Append(a.Ort);
            AbsOrt = Spacer(30);
            
            EmpName = new string(' ', 45);
            EmpStr = new string(' ', 30);
            EmpPlz = new string(' ', 12);
            EmpOrt = new string(' ', 30);
            ArtDerDatensätze = "UST";
            // The date comes from the database connection rather than the local clock; yyyyMMdd
            // fills the 8-character field.
            this.Erstelldatum = this.user.Datenbankverbindung.GetDateTime().ToString("yyyyMMdd");
            string aktuelleZeitImJahr = new String(' ', 13);
            VersionNr = "03";


            string reserviert = new String(' ', 728);
            Satzendekennzeichen = "\r\n";
            // The widths add up to 1003 characters before CRLF (1+6+8+4×117+3+8+13+2+728),
            // provided each part has its fixed width.
            dateiPrüfsatz = SatzArt + SatzAnzahl + Zähler +
                AbsName + AbsStr + AbsPlz + AbsOrt +
                EmpName + EmpStr + EmpPlz + EmpOrt +
                ArtDerDatensätze + Erstelldatum + aktuelleZeitImJahr + VersionNr + reserviert + Satzendekennzeichen;
            #endregion
        }
        private void UStVA_Datensatz()
        {
            string Datensätze="";
            #region USt-Datensatz
            SatzArt = "2";
            LaufNr = "000001";
            Fallart = "11";
            SteuerNr = SteuerNrElster;
            Unterfallart = "58";
            // Keeps the last two digits of the year, e.g. 2023 gives "23".
            Jahr = UStVA.Jahr.ToString().Substring(2, 2);
            // A monthly period is zero-padded, e.g. 3 gives "03"; any other type becomes "4" plus
            // the period, e.g. quarter 2 gives "42".
            if (UStVA.Typ == UStVoranmeldungArt.Monatliche)
                Zeitraum = UStVA.Periode.ToString("00");
            else
                Zeitraum = "4" + UStVA.Periode.ToString();
            Vorgang = "1";

            // The header is 29 characters: SatzArt 1, LaufNr 6, Fallart 2, SteuerNr 13,
            // Unterfallart 2, Jahr 2, Zeitraum 2, Vorgang 1.
            ustDatensatz += SatzArt + LaufNr + Fallart + SteuerNr + Unterfallart + Jahr + Zeitraum + Vorgang;

            #region Daten-Datensätze
            Sachbereich = "00";

            Kennzahl = "09";
            // The test flag chooses between two fixed values for Kennzahl 09.
            if (test) Wert = "74931*****"; else Wert = "00299*****";
            // The length counts its own two digits, the two Kennzahl digits and the value, e.g.
            // "1" gives "05".
            LängeKennzahlWert = (4 + Wert.Length).ToString("00");
            Datensätze = LängeKennzahlWert + Kennzahl + Wert;

            if (this.UStVA.Berichtigt)
            {
                Kennzahl = "10";
                Wert = "1";
                LängeKennzahlWert = (4 + Wert.Length).ToString("00");
                Datensätze += LängeKennzahlWert + Kennzahl + Wert;
            }
            if (this.UStVA.BelegeEingereicht)
            {
                Kennzahl = "22";
                Wert = "1";
                LängeKennzahlWert = (4 + Wert.Length).ToString("00");
                Datensätze += LängeKennzahlWert + Kennzahl + Wert;
            }
            if (this.UStVA.Verrechnung)
            {
                Kennzahl = "29";
                Wert = "1";
                LängeKennzahlWert = (4 + Wert.Length).ToString("00");
                Datensätze += LängeKennzahlWert + Kennzahl + Wert;
            }
            if (this.UStVA.Widerruf)
            {
                Kennzahl = "26";
                Wert = "1";
                LängeKennzahlWert = (4 + Wert.Length).ToString("00");
                Datensätze += LängeKennzahlWert + Kennzahl + Wert;
            }
            foreach (UStVoranmeldungpositionen p in this.UStVA.UstVAListPos)
            {
                // Writes positions with a nonzero amount and a nonzero Kennzahl, and writes
                // Kennzahl 83 even when its amount is zero.
                if ((p.Betrag != 0 && p.Kennzahl != 0) || p.Kennzahl == 83)
                {
                    Kennzahl = p.Kennzahl.ToString();
                    // Relies on a comma decimal separator in the rounded amount string. For column
                    // 2, "12,5" becomes "12,50" and "12" becomes "1200", so the value is in cents
                    // once the comma is removed. Other columns keep the string as it is.
                    if (FMath.Round(p.Betrag) . ToString().Length >= 2
                        && FMath.Round(p.Betrag).ToString()[ FMath.Round(p.Betrag).ToString().Length-2] == ','
                        && p.UStSpalte == 2)
                    {
                        Wert = (FMath.Round(p.Betrag).ToString() + "0");
                    }
                    else if (FMath.Round(p.Betrag).ToString().IndexOf(",") == -1 && p.UStSpalte == 2)
                        Wert = FMath.Round(p.Betrag).ToString() + "00";
                    else
                        Wert = FMath.Round(p.Betrag).ToString();
                    // Drops the comma, e.g. "12,50" becomes "1250".
                    Wert = Wert.Replace(",", "");
                    LängeKennzahlWert = (4 + Wert.Length).ToString("00");
                    Datensätze += LängeKennzahlWert + Kennzahl + Wert;
                }
            }
            #endregion

            // Adds 6 for the four length digits and the two Sachbereich digits, e.g. 30 characters
            // of data give "0036".
            LängeSachbereich = (6 + Datensätze.Length).ToString("0000");

            ustDatensatz += LängeSachbereich + Sachbereich + Datensätze;
            Satzendekennzeichen = "\r\n";
            ustDatensatz += Satzendekennzeichen;
            #endregion
        }
        private void UStE_Datensatz()
        {
            string Datensatz = "";
            #region UStE-Datensatz
            SatzArt = "D";

            VersionsNr = "0004";
            // BUFA_Nr is written with ToString and is not padded.
            Finanzamt = user.Mandant.BUFA_Nr.ToString();
            NummerArt = "S";
            Nummer = SteuerNrElster;
            Fallart = "50";
            // Unlike the advance return, the annual return uses the full year.
            Zeitraum = UStE.Jahr.ToString(); ;
            Vorgang = "01";
            string Reserve = new string(' ', 14);
            ArtDerDaten = "SU";
            Satzkennung = "EDS-D   ";
            string NutzdatenInfo=new String(' ', 13);
            
            ustDatensatz += SatzArt + VersionsNr + Finanzamt + NummerArt + Nummer + Fallart + Zeitraum + Vorgang + Reserve + ArtDerDaten + Satzkennung +NutzdatenInfo;



            Index = "01";

            Reserve = "00001";
            // Each position adds its Kennzahl, the index "01", the reserve "00001", a 10-character
            // line/column note, a three-digit length of its description and the description.
            // Positions are joined without separators.
            foreach (UStVoranmeldungpositionen p in UStE.UStEListPos)
            {
                Kennzahl = p.Kennzahl.ToString();
                sb.Length = 0;
                sb.Append(" Z");
                sb.Append(p.UStZeile.ToString());
                sb.Append(" S");
                sb.Append(p.UStSpalte.ToString());

                NutzdatenInfo = Spacer(10);
                LängeKennzahlWert = p.Bezeichnung.Length.ToString("000");
                Wert = p.Bezeichnung;

                Datensatz = Datensatz + Kennzahl + Index + Reserve + NutzdatenInfo + LängeKennzahlWert + Wert;
            }
            Satzendekennzeichen = "\r\n";

            // The position entries are joined into a single line that ends with one CRLF.
            ustDatensatz += Datensatz+Satzendekennzeichen;
            #endregion
        }
        /// <summary>
        /// Pads sb with spaces up to Len, or cuts it to Len, and returns the result. For example, a
        /// 14-character street with Len 30 gains 16 spaces. sb keeps the padded text afterwards.
        /// </summary>
        private string Spacer(int Len)
        {
            if (Len > sb.Length)
            {
                //Anzahl der Stellen mit Leerzeichen auffüllen
                sb.Append(' ', Len - sb.Length);
            }
            else
            {
                sb.Length = Len;
            }
            return sb.ToString();
        }
        /// <summary>
        /// StDÜV-Datensatz
        /// </summary>
        public string Datensatz
        {
            get
            {
                // Returns only the VAT record and leaves out the check record. After the
                // annual-return constructor, this is the only output, because that constructor
                // writes no file.
                return ustDatensatz;
            }
        }
    }
}
