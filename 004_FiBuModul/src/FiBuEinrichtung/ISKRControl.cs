/*
 * An implementer loads from a FiBuParameter and writes back through a ref, so it may replace the
 * caller's object.
 */
using System.Collections.Generic;

namespace FiBuModul.FiBuEinrichtung
{
    public interface ISKRControl
    {
        List<int> SKR_Nr { get; }
        void LoadFibuParameter(FiBuParameter FibuParameter);
        void UpdateFibuParameter(ref FiBuParameter FibuParameter);
    }
}
