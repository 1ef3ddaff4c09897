/*
 * Holds an order's good and target quantities, each a WertEinheit, and derives from them how far
 * the order is complete, as a percentage.
 */
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls;

using DatabaseLibrary;
using PPS.Planung.Technologien;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Fertigungsaufträge
{
	internal class FASollUndGutmenge
	{
		internal WertEinheit Gutmenge;
		internal WertEinheit Sollmenge;
		internal int AuftragID;

		internal decimal FertigZu
		{
			get
			{
				// A missing quantity or a zero target counts as complete (100), so no division by
				// zero happens; for example, good 30 and target 120 gives 0.25 * 100 = 25.
				if (((Gutmenge == null) || (Sollmenge == null)) || (Sollmenge.Wert == 0))
					return (100);

				return ((Gutmenge / Sollmenge).Wert * 100);
			}
		}
	}
}
