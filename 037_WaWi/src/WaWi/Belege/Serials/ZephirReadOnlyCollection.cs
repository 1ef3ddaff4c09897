/*
 * Indexed, enumerable IPositionsEinzelObjekt collection with Count and GesamtMenge, plus Save
 * (optionally Verify) and Validate.
 */
using System.Collections;

namespace WaWi.Belege.Serials
{
    public interface ZephirReadOnlyCollection: IEnumerable
    {
        IPositionsEinzelObjekt this[int Index] { get; }
        decimal GesamtMenge { get; }
        int Count { get; }
        void Save();
        void Save(bool Verify);
        void Validate();
        
    }
}
