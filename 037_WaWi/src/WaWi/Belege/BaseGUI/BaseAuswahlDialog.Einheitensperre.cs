/*
 * Adds one shared, publicly writable flag to the partial dialog class.
 */
using System.Net.Mail;
using System.Windows.Forms;
using WindowsControlLibrary.Base;

namespace WaWi.Belege.BaseGUI
{
    public partial class BaseAuswahlDialog : ZephirBaseDialog
    {
        /// <summary>
        /// Static and starts true, so one value holds for all instances.
        /// </summary>
        public static bool Einheitensperre = true;
    }
}
