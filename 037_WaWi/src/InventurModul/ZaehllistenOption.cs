/*
 * A four-member ZähllistenAuswahlArt enum plus a mutable struct combining one of them with an
 * AufzählungsArt, a count and an ID.
 */
namespace InventurModul
{
	public enum ZähllistenAuswahlArt { Anzahl, Artikel, Lager, Lagerbereich }

	public struct ZähllistenOption
	{
		public ZähllistenAuswahlArt art;
		public AufzählungsArt aufzählungsart;
		public int anzahl;
		public int zählerID;
	} // public struct ZähllistenOption
}
