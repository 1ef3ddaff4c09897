/*
 * Represents one line of a VAT return form, built from one row of a data reader, and fills in its
 * value (Umsatz). The constructor copies the row's columns into fields and then calls Load, which
 * takes the value from one of three sources. For an existing return it uses the stored text. For a
 * new return it uses either fixed text or the client's master data, chosen by Elsternummer.
 * Otherwise it uses UmsatzLaden, which sums the postings on the ledger accounts assigned to the
 * position for the year. ConvertWert then formats that sum according to the first character of
 * Format.
 */
using System;
using System.Data;
using System.Globalization;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.AuswertungsAufbau.Umsatzsteuer
{
    /// <summary>
    /// Form line whose fields mirror the reader columns named in the comments above each property.
    /// </summary>
    public class ElsterPosition : IDatensatz
    {
        public enum ElsterPositionsTyp { USt2A, UR, UN}

        public readonly DB_Connection dbConn;
        public readonly ZephirDataTable Sachkonto;

        /// <summary>
        /// Holds the description per language; the Bezeichnung property reads and writes the text
        /// for the current user's language.
        /// </summary>
        private ZJson bezeichnung = new ZJson(User.Current.ISO639_2B);

        private bool isnew;
        private bool modified;

        private int jahr;
        private int positionID;
        private int spalte;
        private int ustPositionID;
        private int zeile;

        private string elsternummer;
        private string format;
        private string kz;
        private string umsatz;
        private string ustVAPositionID;
        private string typ;

        private SachKontoRahmen skr;

        private User user;

        public ElsterPosition(User User, int Jahr, bool Neu, bool Berichtigt, SachKontoRahmen SKR, IDataReaderEx RD)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
            positionID = RD.GetInt32("Zuordnungsnummer");
            jahr = Jahr;
            skr = SKR;
            string vaposid = RD.GetString("ustvaposid");
            // A value equal to the column's own name is treated as missing and becomes an empty
            // string.
            if (vaposid != "ustvaposid")
            {
                ustVAPositionID = vaposid;
            }
            else ustVAPositionID = "";
            string detailliert = RD.GetNullsafeString("aDetailliert");
            ZJson aDetailliert = new ZJson(user.ISO639_2B, detailliert);
            // Without a detailed JSON text, the plain description column is used; otherwise the
            // text for the passed user's language is taken from the JSON.
            Bezeichnung = string.IsNullOrEmpty(detailliert) ? RD.GetString("Beschreibungstext") : aDetailliert.GetString();          
            typ = RD.GetString("Vordruck");
            zeile = RD.GetNullsafeInt("Zeile");
            spalte = RD.GetNullsafeInt("feld");
            format = RD.GetString("format");
            // The same column as positionID is read a second time as text; Load compares this
            // string with literal numbers, so its exact spelling matters.
            elsternummer = RD.GetString("Zuordnungsnummer");
            ustPositionID = RD.GetNullsafeInt("UStID");
            kz = (RD.GetNullsafeString("Kennzahl"));
            // The stored value of the line; Load only uses it when the return is not new.
            string wert = RD.GetString("aBezeichnung");
            Load(Neu, wert, Berichtigt);
        }

        #region Properties
        public User User
        {
            get { return user; }
        }

        public bool IsNew
        {
            get { return isnew; }
            set { isnew = value; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        //Zuordnungsnummer
        public int ID
        {
            get { return positionID; }
        }

        //Elsterfeld
        public int Spalte
        {
            get { return spalte; }
            set { spalte = value; }
        }

        //UStID
        public int UstPositionID
        {
            get { return ustPositionID; }
            set { ustPositionID = value; }
        }

        //Elsterzeile
        public int Zeile
        {
            get { return zeile; }
            set { zeile = value; }
        }

        //Beschreibungstext
        public string Bezeichnung
        {
            get { return bezeichnung.GetString(); }
            set { bezeichnung.SetString(value); }          
        }

        //Zuordnungsnummer
        public string Elsternummer
        {
            get { return elsternummer; }
            set { elsternummer = value; }
        }

        //Verarbeitungsformat
        public string Format
        {
            get { return format; }
            set { format = value; }
        }

        public string KZ
        {
            get { return kz; }
            set { kz = value; }
        }

        //Umsatz
        public string Umsatz
        {
            get { return umsatz; }
            set { umsatz = value; }
        }

        //UstVAPosID
        public string UstVAPositionID
        {
            get { return ustVAPositionID; }
            set { ustVAPositionID = value; }
        }

        //Vordruck
        public string Typ
        {
            get { return typ; }
            set { typ = value; }
        }

        #endregion

        /// <summary>
        /// Rewrites a numeric string into the form expected for the line, chosen by the first
        /// character of Format. Format must therefore be non-empty, because Format[0] throws on an
        /// empty string. Wert is parsed with the current culture, which matches the culture used by
        /// Betrag.ToString() in UmsatzLaden.
        /// </summary>
        public string ConvertWert(string Wert)
        {
            switch (Format[0])
                {
                    case 'U':
                        // Whole amounts, rounded half away from zero: 1234.5 gives "1235" and -2.5
                        // gives "-3".
                        Wert = Math.Round(decimal.Parse(Wert), 0, MidpointRounding.AwayFromZero).ToString("F0");
                        break;
                    case 'G':
                        Wert = Math.Round(decimal.Parse(Wert), 0, MidpointRounding.AwayFromZero).ToString("F0");
                        break;
                    case 'N':
                        Wert = Math.Round(decimal.Parse(Wert), 0, MidpointRounding.AwayFromZero).ToString("F0");
                        break;
                    case 'O':
                        Wert = Math.Round(decimal.Parse(Wert), 0, MidpointRounding.AwayFromZero).ToString("F0");
                        break;
                    case '%':
                        // The value is formatted with the invariant culture, so the decimal
                        // separator is always a dot and is removed.
                        Wert = decimal.Parse(Wert).ToString("F2", CultureInfo.InvariantCulture).Replace(".", "");
                        break;
                    // Same two-decimal form as '%': 7 gives "7.00" and then "700".
                    case 'P':
                        Wert = decimal.Parse(Wert).ToString("F2", CultureInfo.InvariantCulture).Replace(".", "");
                        break;
                    case 'R':
                        Wert = decimal.Parse(Wert).ToString("F2", CultureInfo.InvariantCulture).Replace(".", "");
                        break;
                    case 'S':
                        Wert = decimal.Parse(Wert).ToString("F2", CultureInfo.InvariantCulture).Replace(".", "");
                        break;
                    // Block and date values are returned exactly as passed.
                    case 'Q':
                        //string Block nicht anpassen
                        break;
                    case 'T':
                        //string Zugangsdatum nicht anpassen
                        break;
                    default:
                        break;
                }
            return Wert;
        }
        public void Delete()
        {
            
        }

        /// <summary>
        /// Decides where umsatz comes from. If Neu is false, it is the stored value. Otherwise it
        /// is master data or fixed text for the listed numbers, the value "1" for a corrected
        /// return, or a sum over the ledger.
        /// </summary>
        private void Load(bool Neu, string Wert, bool Berichtigt)
        {
            try
            {
                if (!Neu)
                {
                    // As in the constructor, a value equal to the column name counts as no value.
                    if (Wert != "aBezeichnung")
                    {
                        umsatz = Wert;
                    }
                    else umsatz = "";
                }
                else
                {
                    // Stays true unless the switch below assigns a value; it then selects the
                    // ledger lookup.
                    bool UmsatzAusUSK = true;
                    string Firma1 = user.Mandant.Firma1;
                    string Firma2 = user.Mandant.Firma2;
                    string Straße = user.Mandant.Anschrift.Straße;
                    string Plz = user.Mandant.Anschrift.Plz;
                    string ORT = user.Mandant.Anschrift.Ort;
                    string PLZOrt = "";
                    // Joins postcode and town with a comma, e.g. "12345" and "Ort" give
                    // "12345,Ort"; if only one is non-empty, that one is used alone.
                    if (Plz != "" && ORT != "")
                    {
                        PLZOrt = Plz + "," + ORT;
                    }
                    else if (Plz != "")
                    {
                        PLZOrt = Plz;
                    }
                    else if (ORT != "")
                    {
                        PLZOrt = ORT;
                    }
                    else PLZOrt = "";
                    string Telefon = user.Mandant.Telefon;
                    string Email = user.Mandant.Email;
                    // The date comes from the database connection and is printed as a short date
                    // in the current culture.
                    string Date = dbConn.GetDate().ToShortDateString();
                    
                    // Numbers not listed here keep UmsatzAusUSK true and fall through to the
                    // corrected-return check or the ledger sum.
                    switch (elsternummer)
                    {
                        case "3000013":
                            umsatz = "X";
                            UmsatzAusUSK = false;
                            break;
                        case "3000901":
                            umsatz = Firma1;
                            UmsatzAusUSK = false;
                            break;
                        case "3000902":
                            umsatz = Firma2;
                            UmsatzAusUSK = false;
                            break;
                        case "3001101"://Strasse
                            umsatz = Straße;
                            UmsatzAusUSK = false;
                            break;
                        case "3001201"://Plz+Ort
                            umsatz = PLZOrt;
                            UmsatzAusUSK = false;
                            break;
                        case "3001202"://Tel
                            umsatz = Telefon;
                            UmsatzAusUSK = false;
                            break;
                        case "3001301"://Email
                            umsatz = Email;
                            UmsatzAusUSK = false;
                            break;
                        case "3002501"://Firma
                            umsatz = Firma1;
                            UmsatzAusUSK = false;
                            break;
                        case "3002503"://Strasse
                            umsatz = Straße;
                            UmsatzAusUSK = false;
                            break;
                        case "3002504"://Ort
                            umsatz = PLZOrt;
                            UmsatzAusUSK = false;
                            break;
                        case "3002505"://Tel
                            umsatz = Telefon;
                            UmsatzAusUSK = false;
                            break;
                        case "3002901"://Datum
                            umsatz = Date;
                            UmsatzAusUSK = false;
                            break;
                        case "3002601"://bUStPflichtig
                            umsatz = "X";
                            UmsatzAusUSK = false;
                            break;
                        case "3002701"://bUStPflichtig2
                            umsatz = "";
                            UmsatzAusUSK = false;
                            break;
                    }   

                    if (UmsatzAusUSK)
                    {
                        // For a corrected return, this single number gets the fixed value "1"
                        // instead of a ledger sum.
                        if (Berichtigt && elsternummer == "3000601")
                            umsatz = "1";
                        else
                        umsatz = UmsatzLaden("zuordnungsnummer = "+ID);
                    }
                }
            }
            catch (ApplicationException am) { throw am; }
        }

        public void Reject()
        {
            // Then clears the in-memory change flag.
            if (isnew) Delete();
            modified = false;
        }

        public void Save()
        {
            
        }

        public void SetModified()
        {
            modified = true;
        }

        /// <summary>
        /// The parameter is a SQL condition such as "zuordnungsnummer = 3006201". The query
        /// computes Haben minus Soll per ledger account. It includes main accounts only (no
        /// sub-account), with the VAT-return flag set, in the chart of accounts from the FiBu
        /// parameters, and in periods and Elster numbers of the same jahr. Opening-balance bookings
        /// are excluded. The per-account rows are then added up.
        /// </summary>
        private string UmsatzLaden(string ID)
        {
            string Wert = "";
            decimal Betrag = new decimal(0);
            string querry = "SELECT SUM(fpUmsatzHaben-fpUmsatzSoll) AS Umsatz " +
                "FROM Sachkonto sk" +
                " JOIN Buchungsvorgang bv ON bv.KontoID = sk.SachkontoID AND bv.eKontoArtKonto=" + KontoArt.Sachkonto.ID +
                " JOIN Buchung b ON bv.BUCHUNGid = b.BuchungID" +
                " JOIN Buchungsperiode bp ON b.PeriodeID = bp.PeriodeID" +
                " JOIN ustkontozuordnung ustk ON sk.sachkontoid = ustk.skid" +
                " JOIN UStpositionen up ON ustk.ustid = up.ustid" +
                " JOIN elsternummern en ON  en.zuordnungsnummer = up.elsternummer"+
                " WHERE b.eHerkunft <> "+(int)Buchung.Herkunft.Eröffnung+" AND" +
                " sk.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID +
                " AND sk.SubSachKontoID IS NULL AND sk.bUSTVA = 1 AND bp.jahr = " + jahr + " AND en.jahr= "+jahr+" AND " + ID + " GROUP BY sk.sachkontoid";
            // Reads through the current user's connection, not dbConn.
            using (var RD = User.Current.Datenbankverbindung.getResultReaderEx(querry))
            {
               while (RD.Read())
               { 
                    // With no matching rows, Betrag stays 0.
                    Betrag += RD.GetDecimal("Umsatz");
                }
            }

            // These two conditions reverse the sign, e.g. a sum of 150 becomes -150. They only
            // match the exact string that Load builds.
            if (ID == "zuordnungsnummer = 3006201") Betrag *= -1;
            if (ID == "zuordnungsnummer = 3100902") Betrag *= -1;
            Wert = Betrag.ToString();
            // A zero that prints as "0" returns an empty string, so the form line stays blank; any
            // other value is formatted by ConvertWert.
            if (Wert != "0")
            {
                return ConvertWert(Wert);
            }
            else return "";
        }      
    }
}
