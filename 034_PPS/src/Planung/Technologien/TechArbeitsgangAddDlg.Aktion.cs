/*
 * Declares a private enumeration inside the partial dialog class, naming three actions with
 * explicit integer values zero to two.
 */
using System.Data.SqlClient;
using System.Windows.Forms;


using WindowsControlLibrary.Base;

using WaWi;

using DatabaseLibrary;


namespace PPS.Planung.Technologien
{
    public partial class TechArbeitsgangAddDlg : ZephirBaseDialog
    {

        private enum Aktion
        {
            Insert = 0,
            Close = 1,
            None = 2
        }

	}
}
