using FiBuModul.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace BelegVerbuchen
{
	/// <summary>
	/// Belegbuchung der Eingangsbelege (Rechnungswesen > Belegbuchung > Eingangsbelege): die Belegbuchung
	/// des Einkaufs für den angemeldeten Benutzer.
	/// </summary>
	public class EinkaufbelegverbuchenForm : BelegBuchenFormular
	{
		public EinkaufbelegverbuchenForm()
			: base(User.Current, WaWiBereich.Einkauf)
		{
		}
	}

	/// <summary>
	/// Belegbuchung der Ausgangsbelege (Rechnungswesen > Belegbuchung > Ausgangsbelege): die Belegbuchung
	/// des Verkaufs für den angemeldeten Benutzer.
	/// </summary>
	public class VerkaufbelegverbuchenForm : BelegBuchenFormular
	{
		public VerkaufbelegverbuchenForm()
			: base(User.Current, WaWiBereich.Verkauf)
		{
		}
	}
}
