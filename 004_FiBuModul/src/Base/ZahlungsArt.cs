/*
 * Defines the payment methods as EnumWrapper values with translated singular and plural labels,
 * and groups them into transfers and payment cards by ID. Unlike the other wrappers, GetValues
 * asks the database which methods apply to the client's default country. It then maps each
 * returned ID back to its instance. GetByID adds a fallback so that negative IDs resolve to Kein.
 */
using System.Collections.Generic;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace FiBuModul.Base
{
    public class ZahlungsArt : EnumWrapper
    {
        public readonly string Plural;
        ZahlungsArt(int id, string bez, string mz) : base(id, bez)
        {
            Plural = mz;
        }
        /// <summary>
        /// If the lookup throws for a negative value such as -1, this returns ID 0, which is Kein.
        /// For any other value the exception is rethrown.
        /// </summary>
        public static ZahlungsArt GetByID(int val)
        {
            try
            {
                return (ZahlungsArt)EnumWrapper.GetByID(typeof(ZahlungsArt), val);
            }
            catch
            {
                if (val < 0)
                    return (ZahlungsArt)EnumWrapper.GetByID(typeof(ZahlungsArt), 0);
                throw;
            }
        }
        /// <summary>
        /// Returns the methods for the client's default country, ordered by ID. A country with more
        /// than one zahlungsartjeland entry gets only its own methods. With one entry or none, it
        /// gets its own plus every method with bStandard = 1. DISTINCT lists each ID once, and each
        /// ID passes through GetByID, fallback included.
        /// </summary>
        public static ZahlungsArt[] GetValues()
        {
            List<ZahlungsArt> Arten = new List<ZahlungsArt>();
            
            using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT(za.ZahlungsartID) FROM zahlungsarten za " +
                "JOIN zahlungsartjeland zl ON za.ZahlungsartID = zl.ZahlungsartID " +
                "WHERE Landid = " + User.Current.Mandant.DefaultLandID.ToString() +
                " OR IF((SELECT COUNT(*) FROM zahlungsartjeland WHERE landID = " + User.Current.Mandant.DefaultLandID.ToString() + ") >1, Landid = " + User.Current.Mandant.DefaultLandID.ToString() +
                ", bStandard= 1) ORDER BY za.ZahlungsartID ASC"))
            {
                while (dr.Read())
                    Arten.Add(ZahlungsArt.GetByID(dr.GetInt32("ZahlungsartID")));
            }
            return Arten.ToArray();
        }
        /// <summary>
        /// Compares by ID with the four transfer kinds 1, 4, 8 and 9. A null argument throws a
        /// NullReferenceException.
        /// </summary>
        public static bool IstÜberweisung(ZahlungsArt Zahlungsart)
        {
            bool istÜberweisung = false;
            if (Zahlungsart.ID == Auslandsüberweisung.ID || Zahlungsart.ID == Banküberweisung.ID
               || Zahlungsart.ID == InternationaleÜberweisung.ID || Zahlungsart.ID == Überweisung.ID)
            {
                istÜberweisung = true;
            }
            return istÜberweisung;
        }
        /// <summary>
        /// Payment cards are IDs 6, 7 and 10. Lastschrift, Scheck and Bar count as neither card nor
        /// transfer.
        /// </summary>
        public static bool IstZahlungskarte(ZahlungsArt Zahlungsart)
        {
            bool istÜberweisung = false;
            if (Zahlungsart.ID == Debitkarte.ID || Zahlungsart.ID == EC_Karte.ID
               || Zahlungsart.ID == Kreditkarte.ID)
            {
                istÜberweisung = true;
            }
            return istÜberweisung;
        }
        public static readonly ZahlungsArt Kein = new ZahlungsArt(0, Sprachtools.Translate("Keine Angabe"),Sprachtools.Translate("Keine Angaben"));
        public static readonly ZahlungsArt Überweisung = new ZahlungsArt(1, Sprachtools.Translate("SEPA - Überweisung"),Sprachtools.Translate("SEPA - Überweisungen"));
        public static readonly ZahlungsArt Scheck = new ZahlungsArt(2, Sprachtools.Translate("Scheck"),Sprachtools.Translate("Schecks"));
        public static readonly ZahlungsArt Lastschrift = new ZahlungsArt(3, Sprachtools.Translate("SEPA - Lastschrift"),Sprachtools.Translate("SEPA - Lastschriften"));
        public static readonly ZahlungsArt Auslandsüberweisung = new ZahlungsArt(4, Sprachtools.Translate("Auslandsüberweisung"),Sprachtools.Translate("Auslandsüberweisungen"));
        public static readonly ZahlungsArt Bar = new ZahlungsArt(5, Sprachtools.Translate("Barzahlung"), Sprachtools.Translate("Barzahlungen"));
        public static readonly ZahlungsArt EC_Karte = new ZahlungsArt(6, Sprachtools.Translate("EC-Karte"), Sprachtools.Translate("EC-Karten"));
        public static readonly ZahlungsArt Kreditkarte = new ZahlungsArt(7, Sprachtools.Translate("Kreditkarte"), Sprachtools.Translate("Kreditkarten"));
        public static readonly ZahlungsArt Banküberweisung = new ZahlungsArt(8, Sprachtools.Translate("Banküberweisung"), Sprachtools.Translate("Banküberweisungen"));
        public static readonly ZahlungsArt InternationaleÜberweisung = new ZahlungsArt(9, Sprachtools.Translate("Internationale Überweisung"), Sprachtools.Translate("Internationale Überweisungen"));
        public static readonly ZahlungsArt Debitkarte = new ZahlungsArt(10, Sprachtools.Translate("Debitkarte"), Sprachtools.Translate("Debitkarten"));
    }
}
