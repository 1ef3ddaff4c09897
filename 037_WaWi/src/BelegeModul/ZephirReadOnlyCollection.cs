/*
 * LieferbarkeitsTyp is the parameter of IArtikelPosition.GetMaxLieferMenge, and the collection
 * interface offers only indexed reads, Validate and Save.
 */
using System.Collections;

namespace BelegeModul
{
	public enum LieferbarkeitsTyp
	{
		Direkt, Indirekt, Total
	}

	public interface ZephirReadOnlyCollection : IEnumerable
	{
		int Count { get; }
		decimal GesamtMenge { get; }
		IPositionsEinzelObjekt this[int index] { get; }

		void Validate();
		void Save();
		void Save(bool verify);
	}
}
