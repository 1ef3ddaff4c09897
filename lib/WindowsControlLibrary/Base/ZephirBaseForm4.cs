using System.Windows.Forms;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Record mask with tool strip, fourth generation: the cycle of ZephirBaseForm3, and the program-wide
	/// settings the masks share: the main window (owner of the program's message boxes and dialogs) and
	/// the quick-print switches.
	/// </summary>
	public class ZephirBaseForm4 : ZephirBaseForm3
	{
		private static Form mainWindow;

		/// <summary>
		/// True: Drucken prints straight away (without the print dialog).
		/// </summary>
		public static bool Schnelldruck { get; set; }

		/// <summary>
		/// True: the quick print shows no preview.
		/// </summary>
		public static bool SchnelldruckVorschauDisabled { get; set; }

		public ZephirBaseForm4()
		{
		}

		/// <summary>
		/// The program's main window: the one set, else the open MDI container, else the active form, else
		/// the first open form (null when none is open).
		/// </summary>
		public static Form MainWindow
		{
			get
			{
				if (mainWindow != null && !mainWindow.IsDisposed)
					return mainWindow;
				foreach (Form f in Application.OpenForms)
					if (f.IsMdiContainer && !f.IsDisposed)
						return f;
				if (Form.ActiveForm != null)
					return Form.ActiveForm;
				return Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
			}
			set { mainWindow = value; }
		}
	}
}
