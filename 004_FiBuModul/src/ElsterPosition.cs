/*
 * Loads one form position for a given year from ElsterNummern and enriches it with the matching
 * UStPositionen entry and a formatted turnover figure. The constructor runs Load at once. Load
 * reads the description, form, line, field and format. It then looks up the UStPositionen row with
 * eTyp 1 and the same line and column to get its ID and Kennzahl. Last, it asks UmsatzLaden for
 * the summed turnover, which ConvertWert turns into a string according to the first character of
 * Format.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Linq;
using System.Text;
using DatabaseLibrary;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using System.Data;
using Math = System.Math;
using FiBuModul.FiBuEinrichtung;

namespace FiBuModul { 
 public class ElsterPosition : IDatensatz
    {
        public enum ElsterPositionsTyp
        {
            USt2A,
            UR,
            UN
        }
       
        public readonly DB_Connection dbConn;
        private Benutzerverwaltung.User user;

        private bool modified = false;
        private bool isnew = false;
        
        private int positionID;
        private String bezeichnung;
        private String detailliert;
        private int zeile;
        private int spalte;
        private string format;
        private string typ;
        //bezieht sich auf ustpositionsid
        private int ustPositionID;
        private int jahr;
        private string umsatz;
        private string kz;

        /// <summary>
        /// This field is not assigned anywhere in this class.
        /// </summary>
        public readonly ZephirDataTable Sachkonto;

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }
        public string Detailliert
        {
            get { return detailliert; }
            set { detailliert = value; }
        }

        public int ID
        {
            get { return this.positionID; }
        }
        public Benutzerverwaltung.User User
        {
            get { return this.user; }
        }
        public int Zeile
        {
            get { return zeile; }
            set { zeile = value; }
        }
        public int Spalte
        {
            get { return spalte; }
            set { spalte = value; }
        }
        public string KZ
        {
            get { return kz; }
            set { kz = value; }
        }
        public string Format
        {
            get { return format; }
            set { format = value; }
        }
        public int UstPositionID
        {
            get { return ustPositionID; }
            set { ustPositionID = value; }
        }
        public String Typ
        {
            get { return typ; }
            set { typ = value; }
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

        public void SetModified()
        {
            modified = true;
        }

        public string Umsatz
        {
            get { return umsatz; }
            set { umsatz = value; }
        }

        /// <summary>
        /// Laden einer bestehenden Elster-Position
        /// </summary>
        /// <param name="user">Arbeitendem Benutzer</param>
        /// <param name="positionID">Position Bestehende Elster-Position</param>
        /// <param name="jahr">Jahr der Elster-Position</param>
        public ElsterPosition(Benutzerverwaltung.User user, int positionID, int jahr)
        {
            // The user supplies both the connection and, through the public property, the identity
            // of whoever works with this position.
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.positionID = positionID;
            this.jahr = jahr;
            // Loading needs positionID and jahr, so they must be stored first.
            Load();
        }
        public void Save()
        {

        }

        public void Delete()
        {
           
        }

        public void Reject()
        {
            // Rejecting a position that IsNew calls Delete before the modified flag is cleared.
            if (isnew)
            {
                Delete();
            }
            modified = false;
        }
        

        private void Load()
        {
            try
            {
                // Both filters come from the constructor, so one position number can have a
                // separate row for each year.
                String sql = "SELECT * FROM ElsterNummern " +
                    " WHERE Zuordnungsnummer = " + positionID +
                    " and jahr = " + jahr;
                using (IDataReaderEx Reader = dbConn.getResultReaderEx(sql))
                {
                    // An ID with no row for that year is turned into an ApplicationException
                    // carrying the ID, not an empty object.
                    if (!Reader.Read())
                    {
                        throw new ApplicationException("Der Datensatz \"{0}\" konnte nicht gefunden werden".Translate(this.ID));
                    }
                    Bezeichnung = Reader.GetString("Beschreibungstext");
                    Detailliert = Reader.GetString("Beschreibungstext");
                    typ =  Reader.GetString("Vordruck");
                    // Line and field are read null-safe because the UStPositionen lookup below is
                    // built from them.
                    zeile = Reader.GetNullsafeInt("Zeile");
                    spalte = Reader.GetNullsafeInt("feld");
                    format = Reader.GetString("format");
                }

                // The UStPositionen row is found by matching line and column rather than by a
                // stored ID, limited to eTyp 1.
                string UstPos = user.Datenbankverbindung.gettext("SELECT UStID FROM UStPositionen" +
                " WHERE eTyp = 1 and UStZeile = " + zeile + " and UStspalte = "  + spalte);

                // A null result means no matching UStPositionen row. Then ustPositionID becomes 0
                // and kz becomes empty.
                if (UstPos != null)
                {
                    // int.Parse throws a FormatException if the returned UStID text is not an
                    // integer.
                    this.ustPositionID = int.Parse(UstPos);

                    kz = user.Datenbankverbindung.gettext("SELECT Kennzahl FROM UStPositionen " +
                    " WHERE UStID = " + ustPositionID);
                }
                else
                {ustPositionID = 0;
                kz = "";}

                // The argument is a WHERE fragment, not an ID. For ID 81 the query ends with "and
                // zuordnungsnummer = 81 group by sk.USTEID".
                this.umsatz = UmsatzLaden("zuordnungsnummer = " + ID);
            }
            catch (ApplicationException ae)
            {
                throw ae;
            }
        }


        /// <summary>
        /// Sums Haben minus Soll over all bookings on accounts whose tax position maps to an Elster
        /// entry. It is limited to the current SKR, accounts flagged bUSTVA = 1, the booking period
        /// year and the Elster year. Bookings with eHerkunft 4 are left out, and the caller's extra
        /// condition is added last.
        /// </summary>
        private string UmsatzLaden(String id)
        {
            string sql = @" select sum(fpUmsatzHaben-fpUmsatzSoll)  from Sachkonto sk
                      left join Buchungsvorgang bv on bv.Konto = sk.Nummer
                      left join Buchung b on bv.BUCHUNGid = b.BuchungID
                      left join Buchungsperiode bp on b.PeriodeID = bp.PeriodeID
                      left join UStpositionen up on sk.USTEID = up.UstID
                      left join elsternummern en on (up.ustZeile = en.zeile and up.ustspalte = en.feld and etyp =1 )";
            // The conditions on b, bp and en in WHERE drop rows where those left joins found
            // nothing, so only accounts with real bookings in that year count.
            string sql2 = sql + " WHERE  b.eHerkunft <> " + 4 + " and sk.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID +
                           " and sk.bUSTVA = 1 and bp.jahr =" + jahr 
                            + " and en.jahr=" + jahr + " and "
                            + id + " group by sk.USTEID ";

            string result = dbConn.gettext(sql2);
            // With no matching bookings the turnover is an empty string and ConvertWert is not
            // called.
            if (result != null)
            {
                return  ConvertWert(result);
            }
            else return "";           
        }

        /// <summary>
        /// Format[0] picks the output form. U, G, N and O are rounded to whole units, e.g. 1234.5
        /// becomes "1235" (midpoints away from zero). %, P, R and S keep two decimals with the point
        /// removed, e.g. 12.34 becomes "1234".
        /// </summary>
        public string ConvertWert (string wert)
        {
            // Format must be non-null and at least one character long, or indexing it throws
            // before any case is chosen.
            switch (Format[0])
            {
                case ('U') :
                    // Decimal.Parse reads the text with the current culture. With zero decimals,
                    // F0 writes no separator, so the result is culture-independent.
                    decimal wert2 =  Math.Round(Decimal.Parse(wert), 0, MidpointRounding.AwayFromZero);
                    wert = wert2.ToString("F0");
                    break;
                case ('G'):
                    decimal wert3 = Math.Round(Decimal.Parse(wert), 0, MidpointRounding.AwayFromZero);
                    wert = wert3.ToString("F0");
                    break;
                case ('N'):
                    decimal wert4 = Math.Round(Decimal.Parse(wert), 0, MidpointRounding.AwayFromZero);
                    wert = wert4.ToString("F0");
                    break;
                case ('O'):
                    decimal wert5 = Math.Round(Decimal.Parse(wert), 0, MidpointRounding.AwayFromZero);
                    wert = wert5.ToString("F0");
                    break;
                case ('%'):
                    // A negative sum keeps its sign, so -5.10 becomes "-510".
                    decimal wert6 = Decimal.Parse(wert);
                    // The value is written with the invariant culture, so the separator removed is always ".".
                    wert = wert6.ToString("F2", System.Globalization.CultureInfo.InvariantCulture).Replace(".", "");
                    break;
                case ('P'):
                    decimal wert7 = Decimal.Parse(wert);
                    wert = wert7.ToString("F2", System.Globalization.CultureInfo.InvariantCulture).Replace(".", "");
                    break;
                case ('R'):
                    decimal wert8 = Decimal.Parse(wert);
                    wert = wert8.ToString("F2", System.Globalization.CultureInfo.InvariantCulture).Replace(".", "");
                    break;
                case ('S'):
                    decimal wert9 = Decimal.Parse(wert);
                    wert = wert9.ToString("F2", System.Globalization.CultureInfo.InvariantCulture).Replace(".", "");
                    break;
                //Datum (TT.MM.JJJJ)
                case ('Q'):
                    // Values in the two date formats and in any unknown format are returned
                    // exactly as passed in.
                    break;
                //Datum (MMJJJJ)
                case ('T'):
                    break;
                default:
                    break;
            }

            return wert;
        }

     
    }
}
