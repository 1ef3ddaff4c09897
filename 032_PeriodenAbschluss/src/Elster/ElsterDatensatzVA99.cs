/*
 * Builds one fixed-width "V" record for an Elster transmission from the current user's Mandant
 * data and keeps it in satz, exposed through ElsterDatensatz. Each text field is made by clearing
 * the shared StringBuilder, appending the raw value and calling Spacer, which pads or cuts it to
 * the field's width. The fields are then joined in a fixed order, so each one lands at a fixed
 * offset. The single-flag constructor builds a "UV" record and writes it to V_Satz_UVV.dat under
 * ElsterFormular.ElsterPath. The other constructors build an "SU" record with tax number, year and
 * optional return data, and keep it only in memory.
 */
using System;
using System.Text;
using System.IO;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary.AnschriftControls;
using PeriodenAbschluss;

namespace PeriodenAbschluss.Elster
{
    public class ElsterDatensatzVA99
    {
        /// <summary>
        /// Joined to ElsterFormular.ElsterPath. The single-flag constructor replaces this file each
        /// time it runs, because the StreamWriter opens it with append set to false.
        /// </summary>
        const string FILE_NAME = "V_Satz_UVV.dat";

        private readonly User user;
        private string satz;
        /// <summary>
        /// Scratch buffer shared by every field. Each field needs three steps in this order: set
        /// Length to 0, append the text, then call Spacer. Skipping the reset would carry text over
        /// from the previous field.
        /// </summary>
        private StringBuilder sb = new StringBuilder();

        /// <summary>
        /// Builds the "UV" record and writes it to FILE_NAME. The test flag chooses the IdNr and
        /// Testmerker values.
        /// </summary>
        public ElsterDatensatzVA99(bool test)
        {
            user                      = User.Current;
            Mandant c                 = user.Mandant;

            SatzArt                   = "V";
            VersionsNr                = "0004";
            // Takes the first two characters of BUFA_Nr's text and adds two blanks to fill the
            // 4-character LaNr. For example, 9198 becomes "91  ". Text shorter than two characters
            // makes Substring throw.
            LaNr                  = c.BUFA_Nr.ToString().Substring(0,2) + "  ";
            // Blank filler between LaNr and ArtDerDaten that keeps the later fields at their fixed
            // offsets.
            string Leerzeichen        = new string(' ', 36);
            ArtDerDaten               = "UV";
            Satzkennung               = "EDS-V   ";
            Fallzahl                  = "1   ";
            AbsenderID                = "   ";
            string Leerzeichen2 = new string(' ', 6);
            // One timestamp feeds both Erstelldatum and Erstellzeit, so date and time come from
            // the same moment. The formats give 8 and 6 digits, matching the field widths.
            DateTime Now = user.Datenbankverbindung.GetDateTime();
            Erstelldatum              = Now.ToString("yyyyMMdd");
            Erstellzeit               = Now.ToString("HHmmss");
            if (test)
            {
                IdNr                  = "74931";
            }
            else
            {
                IdNr                  = "XXXXX";
            }
            Anschrift anschrift       = c.Anschrift;
            sb.Length                 = 0;
            sb.Append(c.Firma1);
            sb.Append(' ');
            sb.Append(c.Firma2);
            // Firma1, one blank and Firma2 are padded or cut to 45 characters. A long second name
            // loses its tail rather than moving the fields after it.
            AbsName                   = Spacer(45);
            sb.Length                 = 0;
            sb.Append(anschrift.Straße);
            AbsStr                    = Spacer(30);
            sb.Length                 = 0;
            // The postcode is trimmed before padding, so stray blanks cannot push digits out of
            // the 5-character field.
            sb.Append(anschrift.Plz.Trim());
            AbsPlz                    = Spacer(5);
            sb.Length                 = 0;
            sb.Append(anschrift.Ort);
            AbsOrt                    = Spacer(29);
            sb.Length                 = 0;
            sb.Append("Musterfirma Software AG, Musterstadt");
            Copyright                 = Spacer(50);
            Version Vers              = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            sb.Length                 = 0;
            // Major, Minor and Build of the executing assembly go through
            // Mandant.VersionFormatString, and the result is fitted to 10 characters.
            sb.AppendFormat(Mandant.VersionFormatString, Vers.Major, Vers.Minor, Vers.Build);
            VersionExtern             = Spacer(10);
            if (test)
            {
                Testmerker            = "700000004";
            }
            else
            {
                Testmerker            = "000000000";
            }
            // Nicht benutzte Felder.
            string Reserve            = new string(' ', 2400);
            Satzendekennzeichen       = "\r\n";
            // The order of this join is the record layout. The widths are
            // 1+4+4+36+2+8+4+3+6+8+6+5+45+30+5+29+50+10+9+2400, which gives 2665 characters before
            // the CRLF.
            satz                      = SatzArt + VersionsNr + LaNr + Leerzeichen + ArtDerDaten +
                                        Satzkennung + Fallzahl + AbsenderID + Leerzeichen2 +
                                        Erstelldatum + Erstellzeit + IdNr + AbsName + AbsStr +
                                        AbsPlz + AbsOrt + Copyright + VersionExtern + Testmerker +
                                        Reserve +
                                        Satzendekennzeichen;
            // Uses the platform's default encoding. The using block disposes the writer even if
            // Write throws.
            using (StreamWriter f     = new StreamWriter(ElsterFormular.ElsterPath + ElsterDatensatzVA99.FILE_NAME, false, System.Text.Encoding.Default))
            {
                f.Write(satz);
                f.Close();
            }
        }

        /// <summary>
        /// Overload with no return data: it passes bescheid as false, so the null key and email are
        /// never read.
        /// </summary>
        public ElsterDatensatzVA99(bool test, string SteuerNummer_Elster, int jahr) : this(test, SteuerNummer_Elster, jahr, false, null, null)
        { }

        /// <summary>
        /// Builds an "SU" record keyed by tax number and year. Nothing is written to disk here, so
        /// callers read the result through ElsterDatensatz.
        /// </summary>
        public ElsterDatensatzVA99(bool test, string SteuerNummer_Elster, int jahr, bool bescheid, string schlüssel, string email)
        {
            user                      = User.Current;

            SatzArt                   = "V";
            VersionsNr                = "0004";
            // Uses the whole BUFA_Nr text without padding, unlike LaNr in the other constructor,
            // which keeps only two characters.
            Finanzamt                 = user.Mandant.BUFA_Nr.ToString();
            NummerArt                 = "S";
            // Keeps the first 13 characters. A shorter tax number makes Substring throw
            // ArgumentOutOfRangeException.
            Nummer                    = SteuerNummer_Elster.Substring(0, 13);
            Fallart                   = "50";
            Zeitraum                  = jahr.ToString();
            Vorgang                   = "01";
            string Leerzeichen1       = new string(' ', 8);
            string Leerzeichen2       = new string(' ', 6);

            ArtDerDaten               = "SU";
            Satzkennung               = "EDS-V   ";
            string Leerzeichen3       = new string(' ', 13);
            DateTime Now = user.Datenbankverbindung.GetDateTime();
            Erstelldatum              = Now.ToString("yyyyMMdd");
            Erstellzeit               = Now.ToString("HHmmss");
            if (test)
            {
                IdNr                  = "74931";
            }
            else
            {
                IdNr                  = "XXXXX";
            }
            Mandant c                 = user.Mandant;
            Anschrift anschrift       = c.Anschrift;
            sb.Length                 = 0;
            sb.Append(c.Firma1);
            sb.Append(' ');
            sb.Append(c.Firma2);
            AbsName                   = Spacer(45);
            sb.Length                 = 0;
            sb.Append(anschrift.Straße);
            AbsStr                    = Spacer(30);
            sb.Length                 = 0;
            sb.Append(anschrift.Plz.Trim());
            AbsPlz                    = Spacer(5);
            sb.Length                 = 0;
            sb.Append(anschrift.Ort);
            AbsOrt                    = Spacer(29);
            sb.Length                 = 0;
            sb.Append("Musterfirma Software AG, Musterstadt");
            Copyright                 = Spacer(50);
            Version Vers              = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            sb.Length                 = 0;
            sb.AppendFormat(Mandant.VersionFormatString, Vers.Major, Vers.Minor, Vers.Build);
            VersionExtern             = Spacer(10);
            if (test)
            {
                Testmerker            = "700000004";
            }
            else
            {
                Testmerker            = "000000000";
            }

            // Without bescheid, the three return fields are filled with blanks of the same widths
            // (10, 290 and 2100), so the record length does not depend on the flag.
            if (bescheid)
            {
                AdrRueckuebermittlung = "INTERNET  ";//Abholung durch Steuerberater (über das Internet)
                
                sb.Length             = 0;
                sb.Append(email);
                // The email address is padded or cut to 290 characters.
                Adresse               = Spacer(290);

                sb.Length             = 0;
                sb.Append(schlüssel);
                // The key is padded or cut to 2100 characters.
                Schlüssel             = Spacer(2100);
            }
            else
            {
                AdrRueckuebermittlung = new string(' ', 10);
                Adresse               = new string(' ', 290);
                Schlüssel             = new string(' ', 2100);
            }
            Satzendekennzeichen       = "\r\n";

            satz                      = SatzArt       + VersionsNr       + Finanzamt      + NummerArt       +
                                        Nummer        + Fallart          + Zeitraum       + Vorgang         +
                                        Leerzeichen1  + Leerzeichen2     + ArtDerDaten    + Satzkennung     +
                                        Leerzeichen3  + Erstelldatum     + Erstellzeit    + IdNr            +
                                        AbsName       + AbsStr           + AbsPlz         + AbsOrt          +
                                        Copyright     + VersionExtern    + Testmerker     + AdrRueckuebermittlung +
                                        Adresse       + Schlüssel        +
                                        Satzendekennzeichen;
        }

        /// <summary>
        /// Defaults are blanks of each field's width. A field that a constructor does not assign
        /// keeps this value, and each constructor joins only the fields of its own layout.
        /// </summary>
        private string SatzArt = new string(' ', 1);
        private string VersionsNr = new string(' ', 4);
        private string LaNr = new string(' ', 4);
        private string Fallzahl = new string(' ', 4);
        private string AbsenderID = new string(' ', 3);
        private string ArtDerDaten = new string(' ', 2);
        private string Satzendekennzeichen = new string(' ', 2);
        private string Satzkennung = new string(' ', 8);
        private string Erstelldatum = new string(' ', 8);
        private string Erstellzeit = new string(' ', 6);
        private string IdNr = new string(' ', 5);
        private string AbsName = new string(' ', 45);
        private string AbsStr = new string(' ', 30);
        private string AbsPlz = new string(' ', 5);
        private string AbsOrt = new string(' ', 29);
        private string Copyright = new string(' ', 50);
        private string VersionExtern = new string(' ', 10);
        private string Testmerker = new string(' ', 9);

        //Bescheiddaten
        private string AdrRueckuebermittlung = new string(' ', 80);
        private string Adresse = new string(' ', 290);
        private string Schlüssel = new string(' ', 2100);
        private string Finanzamt = new string(' ', 4);
        private string NummerArt = new string(' ', 1);
        private string Nummer = new string(' ', 13);
        private string Fallart = new string(' ', 2);
        private string Zeitraum = new string(' ', 4);
        private string Vorgang = new string(' ', 2);

        /// <summary>
        /// Makes sb's current content exactly Len characters and returns it. For example,
        /// "Hauptstr. 5" (11 characters) with Len 30 gets 19 blanks appended, and a 35-character
        /// name with Len 30 is cut to 30. It expects sb to hold only the current field, and leaves
        /// sb at Len characters.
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
        /// Returns the record built by whichever constructor ran, including the trailing CRLF.
        /// </summary>
        public string ElsterDatensatz
        {
            get
            {
                return satz;
            }
        }
    }
}
