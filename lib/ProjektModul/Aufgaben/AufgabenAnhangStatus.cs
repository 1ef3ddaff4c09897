using System.Collections;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace ProjektModul.Aufgaben
{
	/// <summary>
	/// Stand eines Anhangs einer Aufgabe (aufgabenanhang.eStatus).
	/// </summary>
	public class AufgabenAnhangStatus : EnumWrapper
	{
		/// <summary>
		/// Steht vor den Werten, damit deren Konstruktoren sich eintragen können.
		/// </summary>
		private static Hashtable table = new Hashtable();

		public static readonly AufgabenAnhangStatus Neu = new AufgabenAnhangStatus(0, Sprachtools.Translate("Neu"));

		private AufgabenAnhangStatus(int Val, string Name)
			: base(Val, Name)
		{
			table[Val] = this;
		}

		/// <summary>
		/// Der Status mit dem gespeicherten Wert; null für einen unbekannten Wert.
		/// </summary>
		public static AufgabenAnhangStatus GetByID(int Val)
		{
			return (AufgabenAnhangStatus)table[Val];
		}
	}
}
