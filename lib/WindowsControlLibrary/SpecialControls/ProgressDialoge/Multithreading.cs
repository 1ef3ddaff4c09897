using System;
using System.Windows.Forms;

namespace WaWi.JALRONO
{
	/// <summary>
	/// Führt Arbeit an Steuerelementen im Oberflächenthread aus, gleich aus welchem Thread sie kommt
	/// (die Arbeit der ProgressDialogBGW läuft im Hintergrund).
	/// </summary>
	public static class Multithreading
	{
		/// <summary>
		/// Führt "aktion" (MethodInvoker, Action oder ein anderer Delegat ohne Parameter) im Thread
		/// von "control" aus: aus einem anderen Thread über Invoke (wartet), sonst direkt.
		/// </summary>
		public static void InvokeIfRequired(this Control control, Delegate aktion)
		{
			if (aktion == null)
				return;
			if (control != null && control.InvokeRequired)
			{
				if (!control.IsDisposed)
					control.Invoke(aktion);
				return;
			}
			MethodInvoker mi = aktion as MethodInvoker;
			if (mi != null)
			{
				mi();
				return;
			}
			Action a = aktion as Action;
			if (a != null)
			{
				a();
				return;
			}
			try
			{
				aktion.DynamicInvoke();
			}
			catch (System.Reflection.TargetInvocationException ex)
			{
				if (ex.InnerException != null)
					throw ex.InnerException;
				throw;
			}
		}
	}
}
