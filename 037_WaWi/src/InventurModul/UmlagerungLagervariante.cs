/*
 * Mutable struct holding five IDs, three strings, a decimal menge and an ausgewählt flag. Because
 * it is a value type, editing a copy taken from a list leaves the stored element unchanged.
 */
namespace InventurModul
{
	public struct UmlagerungLagervariante
	{
		public int lagervarianteID;
		public int varianteID;
		public int lagerortID;
		public int lagerbereichID;
		public int lagerplatzID;
		public string lagerort;
		public string lagerbereich;
		public string lagerplatz;
		public decimal menge;
		public bool ausgewählt;
	} // public struct UmlagerungLagervariante
}
