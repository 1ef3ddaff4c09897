using System;

namespace PPS
{
    /// <summary>
    /// Summary description for MaterialFactory.
    /// </summary>
    public abstract class MaterialFactory
    {
        /// <summary>
        /// Basisklasse für Materialtypen (Werkzeug/-taeger, Ausschuss), die die IMaterialInterface-Schnittstelle verwenden
        /// </summary>
        /// <param name="materialID">ID des Materials</param>
        /// <param name="strukturTyp">Art des Materials</param>
        /// <returns>Objekt, dass die IMaterialinterface-Schnittstelle implementiert</returns>
        public static IMaterialInterface CreateMaterial(int materialID, WindowsControlLibrary.Strukturen.StrukturTyp strukturTyp)
        {
            // Only StrukturTyp.Material produces an object; every other type yields null. A
            // NullReferenceException or FormatException raised while loading the material also
            // yields null instead of propagating, so callers must expect null for both unknown
            // types and failed loads.
            IMaterialInterface m;

            try
            {
                switch (strukturTyp)
                {
                    case WindowsControlLibrary.Strukturen.StrukturTyp st_ when st_ == WindowsControlLibrary.Strukturen.StrukturTyp.Material:
                        m = new Stammdaten.Material(materialID);
                        break;
                    default:
                        m = null;
                        break;												  
                }
            }
            catch (NullReferenceException)
            {
                m = null;
            }
            catch (FormatException)
            {
                m = null;
            }

            return m;
        }
    }
}
