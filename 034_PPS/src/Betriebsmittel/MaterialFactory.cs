/*
 * Builds a Material from a variant ID only for StrukturTyp.Material; other types give null, as do
 * NullReferenceException and FormatException raised while building, while other exceptions
 * propagate.
 */
using System;
using WindowsControlLibrary.Strukturen;

namespace PPS.Betriebsmittel
{
    public abstract class MaterialFactory
    {
        public static IMaterialInterface CreateMaterial(int materialID, StrukturTyp strukturTyp)
        {
            try
            {
                if (strukturTyp == StrukturTyp.Material)
                {
                    return new Material(materialID);
                }
                else
                {
                    return null;
                }
            }
            catch (NullReferenceException)
            {
                return null;
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }
}
