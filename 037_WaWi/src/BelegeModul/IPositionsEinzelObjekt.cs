/*
 * The first interface extends ILagerObjektEx, so it inherits Save and every ILagerObjekt property.
 * It adds the Artikel, the owning IArtikelPosition, a predecessor object, two remaining
 * quantities, and a settable ÜberführungsMenge and Lagerplatz. The _Ex variant adds a read-only
 * LagerplatzVgPos.
 */
using LagerModul;
using ArtikelModul;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace BelegeModul
{
	public interface IPositionsEinzelObjekt : ILagerObjektEx
	{
		/// <summary>
		/// Artikel here means the aliased WaWi.Artikel.Artikelstamm.Artikel.
		/// </summary>
		Artikel Artikel { get; }
		int BestellungArtikelObjektID { get; }
		IPositionsEinzelObjekt VorgängerObjekt { get; }
		IArtikelPosition Position { get; }
		decimal RestMenge { get; }
		decimal RechnungsrestMenge { get; }
		decimal ÜberführungsMenge { get; set; }
		LagerModul.LagerPlatz Lagerplatz { get; set; }

		void Delete();
	} // public interface IPositionsEinzelObjekt

	public interface IPositionsEinzelObjekt_Ex : IPositionsEinzelObjekt
	{
		LagerModul.LagerPlatz LagerplatzVgPos { get; }
	} // public interface IPositionsEinzelObjekt_Ex
} // namespace BelegeModul
