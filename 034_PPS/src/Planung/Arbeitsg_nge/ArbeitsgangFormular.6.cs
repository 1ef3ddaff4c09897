using System.Windows.Forms;
using DatabaseLibrary.Globalization;
using Common;
using WindowsControlLibrary.Anwendungskomponenten;
using WindowsControlLibrary.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Komponenten;
using DatabaseLibrary.Base;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Dialog zur Verwaltung der Arbeitsgänge.
	/// </summary>
	public partial class ArbeitsgangFormular : ZephirBaseForm3
	{
        /// <summary>
        /// Tells whether a surcharge is given as a fixed amount (Wert) or as a percentage
        /// (Prozent).
        /// </summary>
        public enum Zuschlag
        {
            Wert = 0,
            Prozent = 1
        }
	}
}
