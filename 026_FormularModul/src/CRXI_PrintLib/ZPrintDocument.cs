/*
 * A PrintDocument whose Print hands the job to a ZPrintController when one is installed as
 * PrintController, and otherwise uses the standard printing path. The internal _On methods expose
 * the protected event raisers, so other code in the assembly can raise BeginPrint,
 * QueryPageSettings, PrintPage and EndPrint.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DatabaseLibrary;
using DatabaseLibrary.Base;

namespace CRXI_PrintLib
{
    [DesignerCategory("code")]
    internal sealed class ZPrintDocument : PrintDocument
    {
        /// <summary>
        /// This method hides the non-virtual base Print, so it only runs when called through a
        /// ZPrintDocument reference.
        /// </summary>
        public void Print()
        {
            ZPrintController branch = PrintController as ZPrintController;
            if (branch != null)
            {
                branch.Print(this);
            }
            else
            {
                base.Print();
            }
        }

        internal void _OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
        }

        internal void _OnEndPrint(PrintEventArgs e)
        {
            base.OnEndPrint(e);
        }

        internal void _OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
        }

        internal void _OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            base.OnQueryPageSettings(e);
        }
    }
}
