using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.LaufendeNummern
{
	/// <summary>
	/// Wie Belegnummern vergeben werden (Spalte eNummernvergabe der Einrichtung): ein Nummernkreis je Belegtyp,
	/// einer für alle Belegtypen, oder je Belegtyp und Jahr (die Nummer beginnt mit dem Jahr).
	/// </summary>
	public class Nummervergabe : EnumWrapper
	{
		private Nummervergabe(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static Nummervergabe GetByID(int id)
		{
			return (Nummervergabe)EnumWrapper.GetByID(typeof(Nummervergabe), id);
		}

		public static Nummervergabe[] GetValues()
		{
			return (Nummervergabe[])EnumWrapper.GetValues(typeof(Nummervergabe));
		}

		/// <summary>Der Wert zur ID, wie sie in der Datenbank steht.</summary>
		public static explicit operator Nummervergabe(int id)
		{
			return GetByID(id);
		}

		public static readonly Nummervergabe JeBelegtyp = new Nummervergabe(0, "Fortlaufend je Belegtyp");
		public static readonly Nummervergabe Gemeinsam = new Nummervergabe(1, "Fortlaufend über alle Belegtypen");
		public static readonly Nummervergabe JeBelegtypUndJahr = new Nummervergabe(2, "Je Belegtyp und Jahr");
	}
}
