/*
 * Carries three independent selections, Kalkulationsbasis, Kalkulationsverfahren and
 * Kalkulationszeitbezug, as plain get/set properties with no validation; until assigned, each
 * holds its enum type's default value.
 */
using PPS.Enumerations;

namespace PPS.Planung.Technologien.Kalkulation2
{
    public class Auswahldaten
    {
        private KalkBasis kalkulationsbasis;

        public KalkBasis Kalkulationsbasis
        {
            get { return kalkulationsbasis; }
            set { kalkulationsbasis = value; }
        }
        private Kalkulationsverfahren kalkulationsverfahren;

        public Kalkulationsverfahren Kalkulationsverfahren
        {
            get { return kalkulationsverfahren; }
            set { kalkulationsverfahren = value; }
        }
        private Kalkulationszeitbezug kalkulationszeitbezug;

        public Kalkulationszeitbezug Kalkulationszeitbezug
        {
            get { return kalkulationszeitbezug; }
            set { kalkulationszeitbezug = value; }
        }
    }
}
