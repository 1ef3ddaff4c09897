/*
 * Nests in the operations dialog an enum Zuschlag with two members, Wert (0) and Prozent (1),
 * whose numeric values are set explicitly.
 */
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using DatabaseLibrary.Base;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Dialog zur Verwaltung der Arbeitsgänge.
	/// </summary>
	public partial class ArbeitsgangFormular : ZephirBaseForm3
	{
        public enum Zuschlag
        {
            Wert = 0,
            Prozent = 1
        }
	}
}
