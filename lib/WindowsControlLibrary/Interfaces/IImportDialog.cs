using System;
using System.Windows.Forms;

namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Der Importdialog (ASCII-Import), den die Masken über ObjectSupport laden.
	/// </summary>
	public interface IImportDialog : IDisposable
	{
		/// <summary>
		/// Die Stückliste, in die importiert wird.
		/// </summary>
		object Stückliste { get; set; }

		DialogResult ShowDialog(IWin32Window owner);
	}
}
