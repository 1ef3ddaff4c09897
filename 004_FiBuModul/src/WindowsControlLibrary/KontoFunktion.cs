/*
 * Defines a closed set of account functions as EnumWrapper instances, each with an ID and a
 * display label. GetByID and GetValues delegate to the base class with this type and cast the
 * results back to KontoFunktion.
 */
using WindowsControlLibrary.Base;
namespace WindowsControlLibrary
{
    public class KontoFunktion: EnumWrapper
    {
        public static readonly KontoFunktion KeineUmsatzbuchung = new KontoFunktion(0, "Keine Umsatzbuchung");
        public static readonly KontoFunktion Mehrwertst = new KontoFunktion(1, "Mit Mehrwertsteuer");
        public static readonly KontoFunktion Vorst = new KontoFunktion(2, "Mit Vorsteuer");
        public static readonly KontoFunktion Geldkonto = new KontoFunktion(3, "Geldkonto");
        public static readonly KontoFunktion Sammelkonto = new KontoFunktion(4, "Sammelkonto");
        /// <summary>
        /// Its ID is 99, not 5, so code that maps stored IDs must use 99 for this value.
        /// </summary>
        public static readonly KontoFunktion Personkonto = new KontoFunktion(99, "Personenkonto");

        private KontoFunktion(int id, string bez) : base(id, bez)
        {
        }

        public static KontoFunktion GetByID(int val)
        {
            return (KontoFunktion)EnumWrapper.GetByID(typeof(KontoFunktion), val);
        }
        public static KontoFunktion[] GetValues()
        {
            return (KontoFunktion[])EnumWrapper.GetValues(typeof(KontoFunktion));
        }
    }
}
