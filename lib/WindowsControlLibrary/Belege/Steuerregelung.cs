using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Die Steuerregelung, der ein Geschäftspartner unterliegt.
	/// </summary>
	public class Steuerregelung : EnumWrapper
	{
		private Steuerregelung(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static Steuerregelung GetByID(int id)
		{
			return (Steuerregelung)EnumWrapper.GetByID(typeof(Steuerregelung), id);
		}

		public static Steuerregelung[] GetValues()
		{
			return (Steuerregelung[])EnumWrapper.GetValues(typeof(Steuerregelung));
		}

		/// <summary>Der Wert zur ID, wie sie in der Datenbank steht.</summary>
		public static explicit operator Steuerregelung(int id)
		{
			return GetByID(id);
		}

		public static readonly Steuerregelung AllgemeineRegelung = new Steuerregelung(0, "Allgemeine Regelung");
		public static readonly Steuerregelung VereinfachteRegelung = new Steuerregelung(1, "Vereinfachte Regelung");
		public static readonly Steuerregelung GroßerSteuerzahler = new Steuerregelung(2, "Großer Steuerzahler");
	}
}
