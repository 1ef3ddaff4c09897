/*
 * Declares a sealed subclass whose constructor only runs the base constructor.
 */
using System.Windows.Forms;

namespace DrataLio
{
    public sealed class ImportStartDialog : Import_StartDialog
    {
        public ImportStartDialog()
        : base()
        {
        }
    }
}
