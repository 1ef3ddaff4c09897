namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Base of the program's free windows (not modal, shown in the task bar), which keep their size and place
	/// per user like the dialogs.
	/// </summary>
	public class ZephirBaseWindow : ZephirDialog
	{
		/// <summary>
		/// The licence type (product) and the role (rights code) of the window, when it was given them.
		/// </summary>
		protected CallaTia.LizenzTyp lizenzTyp = CallaTia.LizenzTyp.Init;
		protected string rolle;

		public ZephirBaseWindow()
		{
			this.ShowInTaskbar = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultLocation;
		}

		/// <summary>
		/// A window whose help opens the given chapter of the manual.
		/// </summary>
		public ZephirBaseWindow(Helper.HandBuchTyp HandBuchTyp)
			: this()
		{
			this.HandBuchTyp = HandBuchTyp;
		}

		/// <summary>
		/// A window of the product LizenzTyp for the user's role Rolle.
		/// </summary>
		public ZephirBaseWindow(CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: this()
		{
			this.lizenzTyp = LizenzTyp;
			this.rolle = Rolle;
		}

		/// <summary>
		/// Whether the current user has the right(s) at the window's role (true without role or user).
		/// </summary>
		protected bool HatRecht(Benutzerverwaltung.RoleAccess Zugriff)
		{
			Benutzerverwaltung.User u = Benutzerverwaltung.User.Current;
			return u == null || string.IsNullOrEmpty(this.rolle) || u.RolePermission(this.rolle, Zugriff);
		}
	}
}
