/*
 * Holds a grid cell and its data row, plus the stock object read from column 15 of that row, and
 * exposes all three as read-write properties.
 */
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace WaWi.Artikel.Lagerverwaltung.Konsistenzcheck
{
    public class AktuelleAnzeigeLeo
    {
        private DataGridCell dgc;
        private DataRow dr;

        private object o = new object();

        public AktuelleAnzeigeLeo(DataGridCell DGCell, DataRow DRow)
        {
            dgc = DGCell;
            dr = DRow;
            // The as-cast gives null when column 15 holds no LagerEinzelobjekt, so LagerObjekt
            // then returns null instead of the initial object.
            o = DRow.ItemArray[15] as LagerEinzelobjekt;
        }

        public DataGridCell Zelle
        {
            get { return dgc; }
            set { dgc = value; }
        }

        public DataRow Zeile
        {
            get { return dr; }
            set { dr = value; }
        }

        public LagerEinzelobjekt LagerObjekt
        {
            get { return (LagerEinzelobjekt)o; }
            set { o = value; }
        }
    }
}
