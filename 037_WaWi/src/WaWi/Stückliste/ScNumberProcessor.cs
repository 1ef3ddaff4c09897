/*
 * Declares SCNr (None, Next, Nr) and internal struct ST1 bundling a ZephirDataRow with an SCNr,
 * cursor and id.
 */
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base.Helper;

namespace WaWi.Stückliste
{
    public enum SCNr
    {
        None,
        Next,
        Nr
    }

    internal struct ST1
    {
        public ZephirDataRow zdr;
        public SCNr scn;
        public int cursor;
        public int id;
    }
}
