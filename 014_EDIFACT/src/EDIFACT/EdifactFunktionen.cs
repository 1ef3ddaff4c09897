/*
 * Supplies the values that EDIFACT output inserts: dates formatted after CCYYMMDD-style patterns,
 * reference numbers and counters, and the gross, net and tax totals of a document. Counters and
 * reference numbers are static fields shared by every instance, so they must be filled before
 * their getters run. Date patterns come from a qualifier list that QualifierLaden reads from an
 * XML blob for a code and message version; the overloads taking Code, Qualifier and MsgVersion
 * call it first and then look up the pattern by Code. The total methods need Objekt to hold an
 * IBeleg.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Xml.XPath;

using DatabaseLibrary;

using WaWi.Belege.Interfaces;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace EDIFACT
{
    public class EdifactFunktionen
    {
        protected User user;
        protected DB_Connection dbConn;


        /// <summary>
        /// Maps qualifier id to pattern text; null until QualifierLaden runs and set to null again
        /// whenever it finds no matching row.
        /// </summary>
        private StringDictionary qualifierListe;
        /// <summary>
        /// Public static fields are shared by all instances and writable from anywhere, so their
        /// values belong to the whole process, not to one object.
        /// </summary>
        public static int aktuellePosition = 0;
        public static int anzahlGruppen = 0;
        public static int anzahlNachrichten = 0;
        public static int anzahlNachrichtenInGruppe = 0;
        /// <summary>
        /// Starts at -1, so SegmentAnzahlInNachricht returns "-1" until something assigns a count.
        /// </summary>
        public static int anzahlSegmenteInNachricht = -1;
        public static string gruppenReferenceNummer = "";
        public static string interchangeReferenceNumber = "";
        public static string nachrichtenReferenceNumber = "";
        private object objekt;


        /// <summary>
        /// Without a current user both fields stay null, and QualifierLaden then has no connection
        /// to query.
        /// </summary>
        public EdifactFunktionen()
        {
            if (User.Current != null)
            {
                user = User.Current;
                dbConn = User.Current.Datenbankverbindung;
            }
        }

        public StringDictionary QualifierListe
        {
            get
            { return qualifierListe; }
        }

        /// <summary>
        /// Must hold an IBeleg before a total method is called; any other type makes their casts
        /// throw InvalidCastException.
        /// </summary>
        public object Objekt
        {
            get { return objekt; }
            set { objekt = value; }
        }

        public string AktuellesDatum(string Format)
        {
            string format = Format;
            DateTime currDate = DateTime.Now;
            return DatumFormatieren(currDate, format);
        }

        public string AktuellesDatum(string Code, string Qualifier, string MsgVersion)
        {
            QualifierLaden(Qualifier, MsgVersion);
            // A missing code and a missing qualifier row both give null here, which ends in the
            // CCYYMMDD default.
            return AktuellesDatum(qualifierListe != null ? qualifierListe[Code] : null);
        }

        public string AnzahlNachrichtenInGruppe()
        {
            return anzahlNachrichtenInGruppe.ToString();
        }

        public string AnzahlNachrichtenOderGruppen()
        {
            // Messages take precedence: with 0 messages and 3 groups the result is "3", with 2
            // messages it is "2" whatever the group count.
            if (anzahlNachrichten > 0)
                return anzahlNachrichten.ToString();
            return anzahlGruppen.ToString();
        }

        public string BruttoGesamtWert()
        {
            return ((IBeleg)Objekt).WertAnzeigen(((IBeleg)Objekt).BruttoGesamtWert, ((IBeleg)Objekt).Währung).ToString();
        }

        /// <summary>
        /// Replaces the letter pairs CC, YY, MM, DD, HH and SS with two-digit parts of NewDate. MM
        /// means month next to D or Y and minutes otherwise, so month positions are replaced first,
        /// keeping the neighbouring letter for later passes. Example: CCYYMMDDHHMM for 2024-03-07
        /// 09:05 becomes 20YYMMDDHHMM, 20YY03DDHHMM, 202403DDHHMM, 20240307HHMM, 2024030709MM and
        /// finally 202403070905.
        /// </summary>
        public string DatumFormatieren(DateTime NewDate, string Datum)
        {
            if (Datum == null)
                Datum = "CCYYMMDD";

            string cc, yy, mm, dd, hh, mn, ss;
            cc = NewDate.Year.ToString().Substring(0, 2);
            yy = NewDate.Year.ToString().Substring(2);
            if (yy.Length == 1)
                yy = "0" + yy;
            mm = NewDate.Month.ToString();
            if (mm.Length == 1)
                mm = "0" + mm;
            dd = NewDate.Day.ToString();
            if (dd.Length == 1)
                dd = "0" + dd;
            hh = NewDate.Hour.ToString();
            if (hh.Length == 1)
                hh = "0" + hh;
            mn = NewDate.Minute.ToString();
            if (mn.Length == 1)
                mn = "0" + mn;
            ss = NewDate.Second.ToString();
            if (ss.Length == 1)
                ss = "0" + ss;


            Datum = Datum.Replace("CC", cc);
            if (Datum.IndexOf("MMD") != -1 ||
                Datum.IndexOf("DMM") != -1 ||
                Datum.IndexOf("MMY") != -1 ||
                Datum.IndexOf("YMM") != -1)
            {
                Datum = Datum.Replace("MMD", mm + "D");
                Datum = Datum.Replace("MMY", mm + "Y");
                Datum = Datum.Replace("DMM", "D" + mm);
                Datum = Datum.Replace("YMM", "Y" + mm);
            }
            Datum = Datum.Replace("YY", yy);
            Datum = Datum.Replace("DD", dd);
            Datum = Datum.Replace("HH", hh);
            Datum = Datum.Replace("MM", mn);
            Datum = Datum.Replace("SS", ss);

            // Each non-digit character left over raises its own notification, and the string is
            // still returned unchanged.
            foreach (char c in Datum.ToCharArray())
                if (c < '0' || c > '9')
                    ZephirEvents.Notification(Sprachtools.Translate("Fehler! Datumsformat nicht implementiert!"));

            return Datum;
        }

        /// <summary>
        /// DateTime.Parse throws FormatException on text it cannot read; with no qualifier row the
        /// date falls back to CCYYMMDD.
        /// </summary>
        public string DatumFormatieren(string NewDate, string Code, string Qualifier, string MsgVersion)
        {
            QualifierLaden(Qualifier, MsgVersion);

            DateTime date;
            date = new DateTime();
            date = DateTime.Parse(NewDate);
            if (qualifierListe != null)
                NewDate = DatumFormatieren(date, qualifierListe[Code]);
            else
                NewDate = DatumFormatieren(date, null);

            return NewDate;
        }

        public string GruppenReferenzNummer()
        {
            return gruppenReferenceNummer;
        }

        public string IdentificationCode(string Code, string ID)
        {
            return "";
        }

        public string InterchangeReferenzNummer()
        {
            return interchangeReferenceNumber;
        }

        public string MwStGesamtWert()
        {
            // Subtracts the formatted net from the formatted gross text, so both must parse with
            // decimal.Parse in the current culture.
            decimal tmp = decimal.Parse(BruttoGesamtWert()) - decimal.Parse(NettoGesamtWert());
            return ((IBeleg)Objekt).WertAnzeigen(tmp, ((IBeleg)Objekt).Währung).ToString();
        }

        public string NachrichtenReferenzNummer()
        {
            return nachrichtenReferenceNumber;
        }

        public string NettoGesamtWert()
        {
            return ((IBeleg)Objekt).WertAnzeigen(((IBeleg)Objekt).NettoGesamtWert, ((IBeleg)Objekt).Währung).ToString();
        }

        public string Positionsliste(string Pfad)
        {
            return Pfad;
        }

        /// <summary>
        /// Both arguments must be non-null, since they are trimmed before use.
        /// </summary>
        public void QualifierLaden(string Qualifier, string MsgVersion)
        {
            // Single quotes are doubled so a quote in the code or version stays inside the SQL
            // string literal.
            string query = "SELECT " + Fenvito.Dal.Schema.Tables.Edifactqualifier.bLobqualifier.ColumnName +
                           " FROM " + Fenvito.Dal.Schema.Tables.Edifactqualifier.TableName +
                           " WHERE " + Fenvito.Dal.Schema.Tables.Edifactqualifier.aCode.ColumnName + " = '" + Qualifier.Trim().Replace("'", "''") + "'" +
                           " AND " + Fenvito.Dal.Schema.Tables.Edifactqualifier.aVersion.ColumnName + " = '" + MsgVersion.Trim().Replace("'", "''") + "'";

            IDataReaderEx dr = dbConn.getResultReaderEx(query, null);

            if (dr.Read())
            {
                StreamReader rExceptionwriter = new StreamReader(dr.GetStream("blobQualifier"));
                rExceptionwriter.BaseStream.Position = 0;

                // XPathDocument reads the whole XML when constructed, so the reader can be closed
                // right after.
                XPathDocument doc = new XPathDocument(rExceptionwriter.BaseStream);
                rExceptionwriter.Close();

                XPathNavigator nav = doc.CreateNavigator();
                XPathNodeIterator iteratorIds = nav.Select("/qualifier/values/value");
                XPathNodeIterator iteratorValues;

                qualifierListe = new StringDictionary();

                // For each value element the id attribute becomes the key and the value of its
                // first child node the entry; without a child the navigator stays on the element
                // and its whole text is used.
                while (iteratorIds.MoveNext())
                {
                    iteratorValues = nav.Select("/");
                    iteratorValues.Current.MoveTo(iteratorIds.Current);
                    iteratorValues.Current.MoveToFirstChild();
                    string id = iteratorIds.Current.GetAttribute("id", "");
                    string value = iteratorValues.Current.Value;
                    // StringDictionary keys are case-insensitive and Add throws ArgumentException
                    // on a repeated key, so ids that are equal or differ only in case stop the
                    // load.
                    qualifierListe.Add(id, value);
                }
            }
            else
                qualifierListe = null;

            IDisposable drDisposable = dr;
            if (drDisposable != null)
                drDisposable.Dispose();
        }

        public string SegmentAnzahlInNachricht()
        {
            return anzahlSegmenteInNachricht.ToString();
        }
    }
}
