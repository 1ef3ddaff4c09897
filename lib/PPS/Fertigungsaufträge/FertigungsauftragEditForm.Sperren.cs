using System;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace PPS.Fertigungsaufträge
{
	public partial class FertigungsauftragEditForm
	{
		/// <summary>
		/// Locks the order being edited, as the order mask does (FertigungsauftragFormular.DatensatzSperren):
		/// true when the lock was taken; when another user holds it, a note says so and the result is false.
		/// </summary>
		private bool DatensatzSperren()
		{
			try
			{
				if (aktAuftrag == null)
				{
					return false;
				}
				aktAuftrag.QueryEditmode();
				return true;
			}
			catch (ApplicationException aex)
			{
				MessageBox.Show(this, aex.Message, Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
		}

		/// <summary>
		/// The form closes: the order, which keeps its lock while its window is open (InEditFormGeladen, also through
		/// Speichern), gives it back.
		/// </summary>
		protected override void OnAutoLeaveEditmode()
		{
			aktAuftrag.InEditFormGeladen = false;
			aktAuftrag.LeaveEditmode();
		}
	}
}
