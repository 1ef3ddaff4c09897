/*
 * Fixed set of three EnumWrapper values, each with an ID and a two-digit Nummer code. AuslandsZV
 * stores the ID in eKostenverrechnung and turns it back into an instance with GetByID.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary;

namespace BuchungModul
{
	/// <summary>
	/// Summary description for Kostenverrechnung.
	/// </summary>
	public class Kostenverrechnung:WindowsControlLibrary.Base.EnumWrapper
	{
		public readonly string Nummer;

		private Kostenverrechnung(int id, string bez, string nummer):base(id,bez)
		{
			Nummer=nummer;
		}

		public static Kostenverrechnung GetByID(int val)
		{
			return (Kostenverrechnung)EnumWrapper.GetByID(typeof(Kostenverrechnung),val);
		}

		/// <summary>
		/// ID 0 is the value AuslandsZV assigns when it creates a new row.
		/// </summary>
		public static readonly Kostenverrechnung Entgelt00=new Kostenverrechnung(0,"Entgelt00","00");
		public static readonly Kostenverrechnung Entgelt01=new Kostenverrechnung(1,"Entgelt01","01");
		public static readonly Kostenverrechnung Entgelt02=new Kostenverrechnung(2,"Entgelt02","02");

	}
}
