using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Die Art eines Steuerschlüssels: Mehrwertsteuer, Vorsteuer oder eine der Quellensteuern.
	/// </summary>
	public class SchlüsselArt : EnumWrapper
	{
		private SchlüsselArt(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static SchlüsselArt GetByID(int id)
		{
			return (SchlüsselArt)EnumWrapper.GetByID(typeof(SchlüsselArt), id);
		}

		public static SchlüsselArt[] GetValues()
		{
			return (SchlüsselArt[])EnumWrapper.GetValues(typeof(SchlüsselArt));
		}

		/// <summary>Der Wert zur ID, wie sie in der Datenbank steht.</summary>
		/// <summary>
		/// Die Arten mit einer ID ab AbID, ohne die mit der ID AusgenommenID (z. B. die Quellensteuerarten:
		/// GetValues(NullSchlüssel.ID, Quellensteuerindex)).
		/// </summary>
		public static SchlüsselArt[] GetValues(int AusgenommenID, int AbID)
		{
			return System.Array.FindAll(GetValues(), a => a.ID >= AbID && a.ID != AusgenommenID);
		}

		public static explicit operator SchlüsselArt(int id)
		{
			return GetByID(id);
		}

		public static readonly SchlüsselArt NullSchlüssel = new SchlüsselArt(0, "");
		public static readonly SchlüsselArt Mehrwertsteuer = new SchlüsselArt(1, "Mehrwertsteuer");
		public static readonly SchlüsselArt Vorsteuer = new SchlüsselArt(2, "Vorsteuer");
		public static readonly SchlüsselArt QuellensteuerGewinn = new SchlüsselArt(3, "Quellensteuer Gewinn");
		public static readonly SchlüsselArt QuellensteuerMwSt = new SchlüsselArt(4, "Quellensteuer MwSt");
		public static readonly SchlüsselArt QuellensteuerGwSt = new SchlüsselArt(5, "Quellensteuer GwSt");

		/// <summary>
		/// Die ID der ersten Quellensteuerart; ID minus Quellensteuerindex ist die Stelle der Art in
		/// IGeschäftspartner.QStBefreiungsliste (Gewinn, MwSt, GwSt).
		/// </summary>
		public const int Quellensteuerindex = 3;
	}
}
