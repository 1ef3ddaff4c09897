/*
 * Stores one value each of KalkBasis, Kalkulationsverfahren and Kalkulationszeitbezug behind plain
 * get/set properties, with no validation or change notification. A getter returns whatever its
 * setter last stored, or the type's default value if the property was never set.
 */
using PPS.Enumerations;

namespace PPS.Planung.Technologien.Kalkulation
{
	public class Auswahldaten
	{
		private KalkBasis kalkulationsbasis;
		public KalkBasis Kalkulationsbasis
		{
			get
			{
				return kalkulationsbasis;
			}
			set
			{
				kalkulationsbasis = value;
			}
		}

		private Kalkulationsverfahren kalkulationsverfahren;
		public Kalkulationsverfahren Kalkulationsverfahren
		{
			get
			{
				return kalkulationsverfahren;
			}
			set
			{
				kalkulationsverfahren = value;
			}
		}

		private Kalkulationszeitbezug kalkulationszeitbezug;
		public Kalkulationszeitbezug Kalkulationszeitbezug
		{
			get
			{
				return kalkulationszeitbezug;
			}
			set
			{
				kalkulationszeitbezug = value;
			}
		}
	}
}
