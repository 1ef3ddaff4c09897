using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Die Art der Steuernummer eines Geschäftspartners (Spalte eSteuerNrArt): die Steuernummer des Finanzamts
	/// oder die bundeseinheitliche Steuer-Identifikationsnummer.
	/// </summary>
	public class SteuerNrArt : EnumWrapper
	{
		private SteuerNrArt(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static SteuerNrArt GetByID(int id)
		{
			return (SteuerNrArt)EnumWrapper.GetByID(typeof(SteuerNrArt), id);
		}

		public static SteuerNrArt[] GetValues()
		{
			return (SteuerNrArt[])EnumWrapper.GetValues(typeof(SteuerNrArt));
		}

		/// <summary>Der Wert zur ID, wie sie in der Datenbank steht.</summary>
		public static explicit operator SteuerNrArt(int id)
		{
			return GetByID(id);
		}

		public static readonly SteuerNrArt Steuernummer = new SteuerNrArt(0, "Steuernummer");
		public static readonly SteuerNrArt SteuerIdentifikationsnummer = new SteuerNrArt(1, "Steuer-Identifikationsnummer");
	}
}
