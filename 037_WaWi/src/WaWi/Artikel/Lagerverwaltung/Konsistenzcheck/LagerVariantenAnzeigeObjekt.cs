/*
 * Plain data holder pairing an article with a quantity, an ID, and a storage location's ID and
 * name.
 */
using System.Windows.Forms;
using System.Data.SqlClient;

namespace WaWi.Artikel.Lagerverwaltung.Konsistenzcheck
{
    public class LagerVariantenAnzeigeObjekt
    {
        public WaWi.Artikel.Artikelstamm.Artikel Artikel;
        public decimal Menge;
        public int ID;
        public int LagerplatzID;
        public string Lagerplatzbez = "";
    }
}
