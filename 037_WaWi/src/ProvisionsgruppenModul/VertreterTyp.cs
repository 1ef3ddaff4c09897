/*
 * Defines a fixed set of three representative kinds, Lieferant, Kunde and Personal, each a static
 * instance with an id and a label, and leaves lookup by id and the full listing to EnumWrapper.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary;

namespace ProvisionsgruppenModul
{
	public class VertreterTyp:EnumWrapper
	{
		public static readonly VertreterTyp Lieferant = new VertreterTyp(0, "Lieferant");
		public static readonly VertreterTyp Kunde = new VertreterTyp(1, "Kunde");
		public static readonly VertreterTyp Personal = new VertreterTyp(2, "Personal");
		
        private VertreterTyp(int id, string bez):base(id,bez) {}
        
		public static VertreterTyp GetByID(int val)
		{
			return (VertreterTyp)GetByID(typeof(VertreterTyp), val);
		}
        
		public static VertreterTyp[] GetValues()
		{
			return (VertreterTyp[])EnumWrapper.GetValues(typeof(VertreterTyp));
		}
	}
}
