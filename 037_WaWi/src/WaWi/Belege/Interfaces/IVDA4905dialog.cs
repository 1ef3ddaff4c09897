/*
 * Disposable dialog that receives an IVDAreader through Initialize and shows via Form-style
 * ShowDialog overloads.
 */
using System;
using System.Windows.Forms;

namespace WaWi.Belege.Interfaces
{
    public interface IVDA4905dialog : IDisposable
    {
        void Initialize(IVDAreader vdaReader);
        DialogResult ShowDialog();
        DialogResult ShowDialog(IWin32Window owner);
    }
}
