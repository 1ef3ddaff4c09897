/*
 * Lets a print dialog choose which calculation parts are printed, as bit flags shown as check
 * boxes. The control hosts a KalkPrintParameterControl tree and passes Flags and Protected
 * straight through to it. It converts between KalkPrintOptions and the tree's integer flag with
 * the implicit operators of KalkPrintOptions. That class defines three options whose IDs are the
 * powers of two 1, 2 and 4, so any mix of them fits in one integer.
 */
using System;
using System.Windows.Forms;


using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.Druckoptionen
{
    public partial class KalkPrintCheckBoxes : UserControl, WindowsControlLibrary.IProtectableControl, WindowsControlLibrary.BaseControls.IEmptyableControl
    {
        public KalkPrintCheckBoxes()
        {
            InitializeComponent();
            // The tree must be filled here before Flags is used, because the tree's Flag property
            // indexes the two root nodes and the first root's child directly.
            ucKalkPrintParameterControl.FillKalkPrintView();
        }

        public KalkPrintOptions Flags
        {
            set
            {
                // The cast goes through the implicit int operator, so a null value writes 0 and
                // clears every box.
                ucKalkPrintParameterControl.Flag = (Int32)value;
            }

            get
            {
                // The int is wrapped by the implicit operator into a new KalkPrintOptions named
                // "combined"; e.g. 5 stands for TechnologiePosition plus TechnologieKurztext.
                return (KalkPrintOptions)ucKalkPrintParameterControl.Flag;
            }
        }

        public bool Protected
        {
            set { ucKalkPrintParameterControl.Protected = value; }
            get { return ucKalkPrintParameterControl.Protected; }
        }

        public void Empty()
        {
            
        }
    }

    public class KalkPrintOptions : EnumWrapper
    {
        public static readonly KalkPrintOptions TechnologiePosition = new KalkPrintOptions(1, Sprachtools.Translate("Technologiepositionen"));
        public static readonly KalkPrintOptions UnterPositionen = new KalkPrintOptions(2, Sprachtools.Translate("Unterpositionen"));
        public static readonly KalkPrintOptions TechnologieKurztext = new KalkPrintOptions(4, Sprachtools.Translate("Technologiekurztext"));

        public KalkPrintOptions(int ID, string bezeichnung) : base(ID, bezeichnung, true) { }
        /// <summary>
        /// Used only by the implicit conversion from int, and passes false for autoAdd, unlike the
        /// public constructor.
        /// </summary>
        private KalkPrintOptions(int ID, string bezeichnung, bool autoAdd) : base(ID, bezeichnung, autoAdd) { }

        public static KalkPrintOptions GetByID(int val)
        {
            return (KalkPrintOptions)EnumWrapper.GetByID(typeof(KalkPrintOptions), val);
        }

        public static KalkPrintOptions[] GetValues()
        {
            return (KalkPrintOptions[])EnumWrapper.GetValues(typeof(KalkPrintOptions));
        }

        public static implicit operator int(KalkPrintOptions kpo)
        {
            return (kpo == null) ? 0 : kpo.ID;
        }

        public static implicit operator KalkPrintOptions(Int32 ID)
        {
            return new KalkPrintOptions(ID, "combined", false);
        }
    }
}
