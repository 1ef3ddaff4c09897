/*
 * Defines three fixed position kinds with ids 0, 1 and 2 on top of EnumWrapper. Each kind has a
 * translated display name and a heading prefix. GetByID and GetValues call the base lookups with
 * this type and cast the result back to AlternativPosition.
 */
using System;
using WindowsControlLibrary.Base;

using WindowsControlLibrary.Globalization;


namespace WaWi.Belege.Base
{
    public class AlternativPosition : EnumWrapper
    {
        public static readonly AlternativPosition Normal        = new AlternativPosition(0, "Normal".Translate(),  "");
        public static readonly AlternativPosition Alternativ    = new AlternativPosition(1, "Alternativ".Translate(), "alternativ:".Translate());
        public static readonly AlternativPosition Optional      = new AlternativPosition(2, "Optional".Translate(),"optional:".Translate());

        /// <summary>
        /// Heading prefix for the kind; it is empty for Normal and a translated label for the other
        /// two.
        /// </summary>
        private String überschrift; public String Überschrift { get { return überschrift; } }

        /// <summary>
        /// Private, so the three static instances are the only values.
        /// </summary>
        private AlternativPosition(int id, String bez, String überschrift) : base(id, bez)
        {
            this.überschrift = überschrift;
        }

        public new static AlternativPosition GetByID(int val)
        {
            return (AlternativPosition)EnumWrapper.GetByID(typeof(AlternativPosition),val);
        }

        public new static AlternativPosition[] GetValues()
        {
            return (AlternativPosition[])EnumWrapper.GetValues(typeof(AlternativPosition));
        }
    }
}
