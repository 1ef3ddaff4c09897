using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Ob ein Preis netto (ohne Mehrwertsteuer) oder brutto (mit Mehrwertsteuer) gilt; Spalte eBruttoNetto.
	/// </summary>
	public class BruttoNetto : EnumWrapper
	{
		private BruttoNetto(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static BruttoNetto GetByID(int id)
		{
			return (BruttoNetto)EnumWrapper.GetByID(typeof(BruttoNetto), id);
		}

		public static BruttoNetto[] GetValues()
		{
			return (BruttoNetto[])EnumWrapper.GetValues(typeof(BruttoNetto));
		}

		/// <summary>Der Wert zur ID, wie sie in der Datenbank steht.</summary>
		public static explicit operator BruttoNetto(int id)
		{
			return GetByID(id);
		}

		// GetValues liefert Brutto vor Netto (die Belegbuchung wählt Index 0 für Brutto)
		public static readonly BruttoNetto Brutto = new BruttoNetto(1, "Brutto");
		public static readonly BruttoNetto Netto = new BruttoNetto(0, "Netto");
	}
}
