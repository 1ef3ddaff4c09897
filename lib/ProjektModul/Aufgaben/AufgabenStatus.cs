using System.Collections;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace ProjektModul.Aufgaben
{
	/// <summary>
	/// Stand einer Aufgabe (aufgaben.eStatus): neu angelegt, freigegeben, in der Prüfung durch den
	/// Auftraggeber, unterbrochen, abgeschlossen oder abgebrochen.
	/// </summary>
	public class AufgabenStatus : EnumWrapper
	{
		/// <summary>
		/// Steht vor den Werten, damit deren Konstruktoren sich eintragen können.
		/// </summary>
		private static Hashtable table = new Hashtable();

		public static readonly AufgabenStatus Neu = new AufgabenStatus(0, Sprachtools.Translate("Neu"));

		public static readonly AufgabenStatus Freigegeben = new AufgabenStatus(1, Sprachtools.Translate("Freigegeben"));

		public static readonly AufgabenStatus Prüfungsphase = new AufgabenStatus(2, Sprachtools.Translate("Prüfungsphase"));

		public static readonly AufgabenStatus Unterbrochen = new AufgabenStatus(3, Sprachtools.Translate("Unterbrochen"));

		public static readonly AufgabenStatus Abgeschlossen = new AufgabenStatus(4, Sprachtools.Translate("Abgeschlossen"));

		public static readonly AufgabenStatus Abgebrochen = new AufgabenStatus(5, Sprachtools.Translate("Abgebrochen"));

		private AufgabenStatus(int Val, string Name)
			: base(Val, Name)
		{
			table[Val] = this;
		}

		/// <summary>
		/// Der Status mit dem gespeicherten Wert; null für einen unbekannten Wert.
		/// </summary>
		public static AufgabenStatus GetByID(int Val)
		{
			return (AufgabenStatus)table[Val];
		}

		public static AufgabenStatus[] GetValues()
		{
			return (AufgabenStatus[])EnumWrapper.GetValues(typeof(AufgabenStatus));
		}
	}
}
