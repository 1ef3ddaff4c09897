/*
 * Models a conversion between purchase and sales units: a purchase quantity, a purchase unit, a
 * factor, and a flag telling in which direction the factor is stored. An instance gets its values
 * from an einkauffaktor row by ID, from an article's base article, or from explicit values. Rows
 * read by ID are cached in a static dictionary that all instances share. GetEinkaufFaktorID finds
 * a matching row or inserts one, and caches an inserted row so that a later ID constructor needs
 * no query. The == operator compares the four values, not references.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul
{
    public class EinkaufFaktor
    {
        EKFaktorStruct eks;

        public EinkaufFaktor(int ID)
        {
            // A cached ID returns at once, and eks receives a copy of the cached struct, so a row
            // changed in the database after the first load is not reread.
            if (dict.TryGetValue(ID, out eks)) return;
            try
            {
                DB_Connection dbcon = Benutzerverwaltung.User.Current.Datenbankverbindung;
                using (IDataReaderEx rd = dbcon.getResultReaderEx("SELECT " + dbcon.Functions.SQL_Cache.ExpressionString + " fpEKMenge,fpFaktorEkZuVk,aEKEinheit,bFaktorVkZuEk FROM einkauffaktor WHERE EKFaktorID=" + ID))
                {
                    rd.Read();
                    this.eks = new EKFaktorStruct();
                    this.eks.Menge = rd.GetDecimal("fpEKMenge");
                    this.eks.Einheit = rd.GetString("aEKEinheit");
                    this.eks.faktorEkzVk = rd.GetDecimal("fpFaktorEkZuVk");
                    this.eks.bfaktorVkZuEk = rd.GetBoolean("bFaktorVkZuEk");
                    // The entry is cached only after all four columns were read without error.
                    dict.Add(ID, this.eks);
                }
            }
            catch
            {
                // Any exception from the query or the reads, including a missing row, surfaces as
                // this not-found exception for the ID.
                throw new ZephirRecordNotFoundException("Es wurde kein Einkauffaktor mit der ID " + ID + " gefunden!");
            }
        }

        /// <summary>
        /// Takes the base article's display factor as it is and neither reads nor fills the cache.
        /// </summary>
        public EinkaufFaktor(Artikel artikel)
        {
            BasisArtikel artBasis = artikel.BasisArtikel;
            this.eks.Menge = artBasis.EKMenge;
            this.eks.Einheit = artBasis.EKEinheit;
            this.eks.bfaktorVkZuEk = artBasis.bFaktorVkZuEk;
            this.eks.faktorEkzVk = artBasis.FaktorEkZuVKZurAnzeige;
        }

        public EinkaufFaktor(decimal ekMenge, decimal faktorEkzuVk, string ekEinheit, bool bFaktorVkZuEk)
        {
            this.eks.Menge = ekMenge;
            this.eks.Einheit = ekEinheit;
            this.eks.bfaktorVkZuEk = bFaktorVkZuEk;
            // Rounding to EKzuVK_NKS places matches what GetEinkaufFaktorID stores, so equal
            // inputs give equal factors.
            this.eks.faktorEkzVk = Math.Round(faktorEkzuVk, EinkaufFaktor.EKzuVK_NKS);
        }

        public decimal EKMenge
        {
            get
            {
                return this.eks.Menge;
            }
        }
        public decimal FaktorEKzuVKZurAnzeige
        {
            get
            {
                // A stored factor of 0 is shown as the neutral factor 1.
                if (this.eks.faktorEkzVk == 0)
                    return 1;
                return this.eks.faktorEkzVk;
            }
        }

        /// <summary>
        /// Turns the stored factor into the purchase-to-sales direction: factor 4 with the flag set
        /// gives 0.25, factor 4 without it gives 4, and factor 0 gives 1 whatever the flag is.
        /// </summary>
        public decimal FaktorEkZuVkZurBerechnung
        {
            get 
            {
                if (this.eks.faktorEkzVk == 0)
                    return 1;
                if (this.eks.bfaktorVkZuEk)
                    return 1 / this.eks.faktorEkzVk;
                else
                    return this.eks.faktorEkzVk;
            }
        }

        public string EKEinheit
        {
            get
            {
                return this.eks.Einheit;
            }
        }

        public bool bFaktorVkZuEk
        {
            get
            {
                return this.eks.bfaktorVkZuEk;
            }
        }

        public static bool operator ==(EinkaufFaktor ekf1, EinkaufFaktor ekf2)
        {
            if (Object.ReferenceEquals(ekf1, null) && Object.ReferenceEquals(ekf2, null)) return true;
            if (Object.ReferenceEquals(ekf1, null) || Object.ReferenceEquals(ekf2, null)) return false;
            // Because the display factor maps 0 to 1, a factor stored as 0 equals one stored as 1.
            return ekf1.EKMenge == ekf2.EKMenge && ekf1.EKEinheit == ekf2.EKEinheit && ekf1.FaktorEKzuVKZurAnzeige == ekf2.FaktorEKzuVKZurAnzeige && ekf1.bFaktorVkZuEk==ekf2.bFaktorVkZuEk;
        }

        public static bool operator !=(EinkaufFaktor ekf1, EinkaufFaktor ekf2)
        {
            return !(ekf1 == ekf2);
        }

        /// <summary>
        /// Find-or-create: the factor is rounded first so that the equality lookup matches the
        /// stored rounded values. The parameter order must match the four ? placeholders, and the
        /// same array serves as the column list for the insert.
        /// </summary>
        public static int GetEinkaufFaktorID(decimal ekMenge, decimal faktorEkzuVk, string ekEinheit, bool bFaktorVkZuEk)
        {
            faktorEkzuVk = Math.Round(faktorEkzuVk, EinkaufFaktor.EKzuVK_NKS);
            DB_Connection dbcon = Benutzerverwaltung.User.Current.Datenbankverbindung;
            Parameter[] pm = new Parameter[]{new Parameter("fpEKMenge", ekMenge)
                                            ,new Parameter("fpFaktorEkZuVk", faktorEkzuVk)
                                            ,new Parameter("aEKEinheit", ekEinheit)
                                            ,new Parameter("bFaktorVkZuEk", bFaktorVkZuEk)};
            // With LIMIT 1, only one ID comes back even if several rows hold the same values.
            object objID = dbcon.getScalar("SELECT " + dbcon.Functions.SQL_Cache.ExpressionString + " EKFaktorID FROM einkauffaktor WHERE fpEKMenge=? AND fpFaktorEkZuVk=? AND aEKEinheit=? AND bFaktorVkZuEk=? LIMIT 1", pm);
            if (objID == null)
            {
                int neueID = dbcon.InsertValues_ID("einkauffaktor", pm);
                EKFaktorStruct eks = new EKFaktorStruct();
                eks.Menge = ekMenge;
                eks.Einheit = ekEinheit;
                eks.faktorEkzVk = faktorEkzuVk;
                eks.bfaktorVkZuEk = bFaktorVkZuEk;
                // Caching the new row lets new EinkaufFaktor(neueID) skip the database.
                dict.Add(neueID, eks);
                return neueID;
            }
            else
                return Convert.ToInt32(objID);
        }

        /// <summary>
        /// Hashing and Equals stay reference-based, so two instances that are == can still differ
        /// under Equals and in hashed collections.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        /// <summary>
        /// Number of decimal places for the EK-to-VK factor, used by both the rounding constructor
        /// and GetEinkaufFaktorID.
        /// </summary>
        public static readonly int EKzuVK_NKS = 8;
        /// <summary>
        /// Process-wide cache keyed by EKFaktorID; entries are only added, never removed.
        /// </summary>
        static Dictionary<int, EKFaktorStruct> dict = new Dictionary<int, EKFaktorStruct>(64);
    }
}
