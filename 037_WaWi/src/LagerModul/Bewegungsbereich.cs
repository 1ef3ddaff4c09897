using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary;

namespace LagerModul
{
	/// <summary>
	/// Enum, um den Bereich der Lageraktionen zu speichern
	/// </summary>
	public class Bewegungsbereich : WindowsControlLibrary.Base.EnumWrapper
	{
		/// <summary>
		/// The private constructor keeps the six static fields below as the only instances, so each
		/// id maps to a fixed, closed set of areas.
		/// </summary>
		private Bewegungsbereich(int val,string bez):base(val,bez)
		{
		}
		/// <summary>
		/// Enumeration, in denen die Bewegungsbereiche abgelegt sind
		/// </summary>
        /// <returns>Bewegungsbereich[]</returns>
		public static Bewegungsbereich[] GetValues()
		{
			// The cast to Bewegungsbereich[] only holds if EnumWrapper.GetValues returns an array
			// of exactly this type.
			return (Bewegungsbereich[])EnumWrapper.GetValues(typeof(Bewegungsbereich));
		}
		/// <summary>
		/// Ermittelt einen Bewegungsbereich anhand seiner ID
		/// </summary>
        /// <param name="val">id eines Bewegungsbereichs</param>
        /// <returns>Bewegungsbereich</returns>
		public static Bewegungsbereich GetByID(int val) 
		{
			// The cast assumes the returned value is a Bewegungsbereich, so val must be one of the
			// ids 0 to 5 used below.
			return (Bewegungsbereich)EnumWrapper.GetByID(typeof(Bewegungsbereich),val);
		}

		/// <summary>
		/// Bewegungsbereich WaWi
		/// </summary>
		public static readonly Bewegungsbereich Wawi=new Bewegungsbereich(0,"WaWi");
		/// <summary>
		/// Bewegungsbereich Inventur
		/// </summary>
		public static readonly Bewegungsbereich Inventur=new Bewegungsbereich(1,"Inventur");
		/// <summary>
		/// Bewegungsbereich Produktion
		/// </summary>
		public static readonly Bewegungsbereich Produktion=new Bewegungsbereich(2,"Produktion");
		/// <summary>
		/// Bewegungsbereich Import
		/// </summary>
		public static readonly Bewegungsbereich Import=new Bewegungsbereich(3,"Import");
		/// <summary>
		/// Bewegungsbereich Lagerkorrektur
		/// </summary>
		public static readonly Bewegungsbereich Lagerkorrektur=new Bewegungsbereich(4,"Lagerkorrektur");
		/// <summary>
		/// Bewegungsbereich Versand
		/// </summary>
		public static readonly Bewegungsbereich Versand=new Bewegungsbereich(5,"Versand");
	}
}
