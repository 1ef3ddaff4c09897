using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Wie die Mehrwertsteuer eines Geschäftspartners berechnet wird (Spalte eMehrwertsteuerBerechnungsart): auf die Nettopreise
	/// aufgeschlagen (Standard), in den Preisen enthalten (Inklusive) oder gar nicht (Ohne, z.B. Ausland).
	/// </summary>
	public class MwStBerechungsart : EnumWrapper
	{
		private MwStBerechungsart(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static MwStBerechungsart GetByID(int id)
		{
			return (MwStBerechungsart)EnumWrapper.GetByID(typeof(MwStBerechungsart), id);
		}

		public static MwStBerechungsart[] GetValues()
		{
			return (MwStBerechungsart[])EnumWrapper.GetValues(typeof(MwStBerechungsart));
		}

		/// <summary>Der Wert zur ID, wie sie in der Datenbank steht.</summary>
		public static explicit operator MwStBerechungsart(int id)
		{
			return GetByID(id);
		}

		/// <summary>Ob bei dieser Berechnungsart keine Mehrwertsteuer berechnet wird.</summary>
		public static bool IstOhneSteuern(MwStBerechungsart art)
		{
			return art != null && art.ID == Ohne.ID;
		}

		public static readonly MwStBerechungsart Standard = new MwStBerechungsart(0, "Zuzüglich Mehrwertsteuer");
		public static readonly MwStBerechungsart Inklusive = new MwStBerechungsart(1, "Inklusive Mehrwertsteuer");
		public static readonly MwStBerechungsart Ohne = new MwStBerechungsart(2, "Ohne Mehrwertsteuer");
	}
}
