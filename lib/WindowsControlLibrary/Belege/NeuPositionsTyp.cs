using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Die Art der Position, die beim Anlegen einer neuen Belegposition vorgeschlagen wird.
	/// </summary>
	public class NeuPositionsTyp : EnumWrapper
	{
		private NeuPositionsTyp(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static NeuPositionsTyp GetByID(int id)
		{
			return (NeuPositionsTyp)EnumWrapper.GetByID(typeof(NeuPositionsTyp), id);
		}

		public static NeuPositionsTyp[] GetValues()
		{
			return (NeuPositionsTyp[])EnumWrapper.GetValues(typeof(NeuPositionsTyp));
		}

		/// <summary>Der Wert zur ID, wie sie in der Datenbank steht.</summary>
		public static explicit operator NeuPositionsTyp(int id)
		{
			return GetByID(id);
		}

		public static readonly NeuPositionsTyp Standard = new NeuPositionsTyp(0, "Standard");
		public static readonly NeuPositionsTyp Artikel = new NeuPositionsTyp(1, "Artikel");
		public static readonly NeuPositionsTyp Lieferantenartikel = new NeuPositionsTyp(2, "Lieferantenartikel");
		public static readonly NeuPositionsTyp Stückliste = new NeuPositionsTyp(3, "Stückliste");
		public static readonly NeuPositionsTyp Text = new NeuPositionsTyp(4, "Text");
		public static readonly NeuPositionsTyp Beistellung = new NeuPositionsTyp(5, "Beistellung");
	}
}
