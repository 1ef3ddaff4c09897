/*
 * A fixed set of three usage kinds with ids 0 (Ohne), 1 (Fachzahl) and 2 (Gestellzahl), built on
 * EnumWrapper. Labels are translated once, when the static fields initialize. GetValues and
 * GetByID pass this type to the base lookups and cast the results.
 */
using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Ressourcen.Werkzeug
{
    [Serializable]
    public class Verwendungsart : EnumWrapper
    {
        /// <summary>
        /// Private, so the three static fields are the only instances.
        /// </summary>
        private Verwendungsart(int val, String Bezeichnung) : base(val, Bezeichnung) { }

        // Create Instances
        public static Verwendungsart Ohne = new Verwendungsart(0, Sprachtools.Translate("Ohne"));
        public static Verwendungsart Fachzahl = new Verwendungsart(1, Sprachtools.Translate("Fachzahl"));
        public static Verwendungsart Gestellzahl = new Verwendungsart(2, Sprachtools.Translate("Gestellzahl"));



        public static new Verwendungsart[] GetValues()
        {
            return (Verwendungsart[])EnumWrapper.GetValues(typeof(Verwendungsart));
        }

        public new static Verwendungsart GetByID(int id)
        {
            return (Verwendungsart)EnumWrapper.GetByID(typeof(Verwendungsart), id);
        }
    }
}
