/*
 * Holds one named parameter with its value, an optional print value, and a SpecialParam tag that
 * marks special parameters such as Copies apart from ordinary ones.
 */
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary;
using CrystalDecisions.Shared;

namespace FormularModul
{
    public class FormParam
    {
        public enum SpecialParam
        {
            None,
            Copies
        }
        /// <summary>
        /// These fields stay public and writable after construction, unlike sp, which only the
        /// constructors set.
        /// </summary>
        public object print_val, val;
        public string name;
        public readonly SpecialParam sp;
        public FormParam(string Name, object Val)
        {
            val = Val;
            name = Name;
            print_val = null;
            sp = SpecialParam.None;
        }
        public FormParam(SpecialParam SP, string Name, object Val)
        {
            sp = SP;
            val = Val;
            name = Name;
            print_val = null;
        }
        /// <summary>
        /// sp is not assigned here, so it keeps the enum default: None, the member with value 0.
        /// </summary>
        public FormParam(string Name, object Val, object Print_Val)
        {
            name = Name;
            print_val = Print_Val;
            val = Val;
        }

    }
}
