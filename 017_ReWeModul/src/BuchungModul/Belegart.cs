/*
 * Fixed set of two EnumWrapper values with an ID, a display text and a separate Nummer code.
 * GetByID maps an ID read from the database back to its instance, and GetValues lists every
 * instance.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary;

namespace BuchungModul
{
	/// <summary>
	/// Summary description for Belegart.
	/// </summary>
	public class Belegart:WindowsControlLibrary.Base.EnumWrapper
	{
		public readonly string Nummer;

		private Belegart(int id, string bez, string nummer):base(id,bez)
		{
			Nummer=nummer;
		}

		public static Belegart GetByID(int val)
		{
			return (Belegart)EnumWrapper.GetByID(typeof(Belegart),val);
		}

		public static Belegart[] GetValues()
		{
			return (Belegart[])EnumWrapper.GetValues(typeof(Belegart));
		}

		/// <summary>
		/// The ID is what Meldedatensatz stores in eBelegart; Nummer differs from it, for example
		/// Kapital has ID 0 but Nummer "4".
		/// </summary>
		public static readonly Belegart Kapital=new Belegart(0,"Kapitalverkehr und Kapitalerträge","4");
		public static readonly Belegart Sonstige=new Belegart(1,"Dienstleistungen, Übertragungen, sonstige Ausgaben","2");
	}
}
