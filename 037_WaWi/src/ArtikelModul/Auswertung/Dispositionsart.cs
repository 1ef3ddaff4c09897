using System;
using WindowsControlLibrary;
using DatabaseLibrary;
using ArtikelModul;
using WindowsControlLibrary.Globalization;

namespace ArtikelModul.Auswertung
{
	/// <summary>
	/// Dispositionsart Klasse.
	/// </summary>
	public class Dispositionsart : WindowsControlLibrary.Base.EnumWrapper
	{
		/// <summary>
		/// NichtDefiniert
		/// </summary>
		public static readonly Dispositionsart NichtDefiniert = new Dispositionsart(0, "");
		/// <summary>
		/// Programmgesteuert
		/// </summary>
		public static readonly Dispositionsart Programmgesteuert = new Dispositionsart(1, "programmgesteuert");
		/// <summary>
		/// Verbrauchsgesteuert
		/// </summary>
		public static readonly Dispositionsart Verbrauchsgesteuert = new Dispositionsart(2, "verbrauchsgesteuert");

		/// <summary>
		/// Default Ctor
		/// </summary>
		/// <param name="id"></param>
		/// <param name="bez"></param>
		private Dispositionsart(int id, string bez) : base(id, bez)
		{}

		/// <summary>
		/// Statische Methode. Liefert das zur Id passende Objekt.
		/// </summary>
		/// <param name="val"></param>
		public static Dispositionsart GetByID(int val)
		{
			// The cast relies on the base lookup returning an instance created in this class; the
			// three static fields above are the only ones, since the constructor is private.
			return (Dispositionsart) WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(Dispositionsart), val);
		}
		
		/// <summary>
		/// Statische Methode. Liefert ein Array of Values.
		/// </summary>
		/// <returns></returns>
		public static Dispositionsart[] GetValues()
		{
			// The array cast holds only while the base returns an array typed as Dispositionsart.
			return (Dispositionsart[]) WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(Dispositionsart));
		}
	}//end of class Dispositionsart
}
