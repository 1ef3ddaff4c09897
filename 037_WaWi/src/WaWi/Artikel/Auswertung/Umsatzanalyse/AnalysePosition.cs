/*
 * Wraps one result row of the sales analysis and exposes its columns as typed properties, reading
 * the row again on every access. Each read of Artikel builds a new BasisArtikel for the current
 * user, and Artikel returns null when the BasisartikelID value is 0.
 */
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Artikel.Artikelstamm;

namespace WaWi.Artikel.Auswertung.Umsatzanalyse
{
    public class AnalysePosition
    {
        private ZephirDataRow zdr;

        public AnalysePosition(ZephirDataRow ZDR)
        {
            zdr = ZDR;
        }

        public BasisArtikel Artikel
        {
            get
            {
                // ArtikelID reads the same column, so it returns 0 exactly when Artikel returns
                // null.
                if (zdr.GetNullsafeInt("BasisartikelID") != 0)
                {
                    return new BasisArtikel(User.Current, zdr.GetNullsafeInt("BasisartikelID"));
                }
                return null;
            }
        }

        public decimal Summe
        {
            get
            {
                return zdr.GetDecimal("Summe");
            }
        }

        public int ArtikelID
        {
            get
            {
                return zdr.GetNullsafeInt("BasisartikelID");
            }
        }
        public string Bezeichnung
        {
            get
            {
                return zdr.GetString("bezeichnung");
            }
        }

        public string Nummer
        {
            get
            {
                return zdr.GetString("artikelnummer");
            }
        }

    }
}
