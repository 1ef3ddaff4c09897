using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Die Art des Ausweisdokuments einer Person (Spalte eDokArt der Mitarbeiter und Leiharbeiter), ID 0 bis 3.
	/// </summary>
	public class DokArt : EnumWrapper
	{
		private DokArt(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static DokArt GetByID(int id)
		{
			return (DokArt)EnumWrapper.GetByID(typeof(DokArt), id);
		}

		public static DokArt[] GetValues()
		{
			return (DokArt[])EnumWrapper.GetValues(typeof(DokArt));
		}

		/// <summary>Der Wert zur ID, wie sie in der Datenbank steht.</summary>
		public static explicit operator DokArt(int id)
		{
			return GetByID(id);
		}

		public static readonly DokArt Personalausweis = new DokArt(0, "Personalausweis");
		public static readonly DokArt Reisepass = new DokArt(1, "Reisepass");
		public static readonly DokArt Führerschein = new DokArt(2, "Führerschein");
		public static readonly DokArt Aufenthaltstitel = new DokArt(3, "Aufenthaltstitel");
	}
}
