/*
 * Base dialog that holds the parameters of an account search: the kind of account, the search
 * text, and the two flags that limit the search to personal or general-ledger accounts. The
 * parameterized constructor only stores these values, and the derived dialog reads them to build
 * its search panel. The attributes on each property keep it out of the Properties window and out
 * of designer-generated code.
 */
using System.ComponentModel;
using FiBuModul.Base;
using WindowsControlLibrary.Base;

namespace FiBuModul.Sachkonto
{
    public class KontoSuchDialogBase : ZephirBaseDialog
    {

        private KontoArt _KontoArt;
        private bool _NurPersonKonto;
        private bool _NurSachKonto;
        private string _Suchtext;

        /// <summary>
        /// Leaves KontoArt at its default and Suchtext null.
        /// </summary>
        public KontoSuchDialogBase()
        {
        }

        public KontoSuchDialogBase(KontoArt KontoArt, string Suchtext, bool NurPersonKonto, bool NurSachKonto)
        {
            this.KontoArt = KontoArt;
            this.Suchtext = Suchtext;
            this.NurPersonKonto = NurPersonKonto;
            this.NurSachKonto = NurSachKonto;
        }

        /// <summary>
        /// KontoArt is protected so the derived dialog can overwrite it with the kind of the row
        /// the user picked.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected KontoArt KontoArt { get => _KontoArt; set => _KontoArt = value; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool NurPersonKonto { get => _NurPersonKonto; set => _NurPersonKonto = value; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool NurSachKonto { get => _NurSachKonto; set => _NurSachKonto = value; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected string Suchtext { get => _Suchtext; set => _Suchtext = value; }
    }
}
