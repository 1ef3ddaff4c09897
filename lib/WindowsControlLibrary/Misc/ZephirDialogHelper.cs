using System;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// The steps of the form bases for any container of a mask or dialog: check all inputs, empty the
	/// controls, protect or free them, and hook their changes.
	/// </summary>
	public static class ZephirDialogHelper
	{
		/// <summary>
		/// Checks every validatable control below the given one; false when one refused its input (it then
		/// has the focus).
		/// </summary>
		public static bool ValidateAllControls(Control Container)
		{
			if (Container == null)
				return true;
			foreach (Control c in Container.Controls)
			{
				IValidatableControl v = c as IValidatableControl;
				if (v != null && c.Enabled && c.Visible && !v.ValidateAndAcceptChanges())
				{
					if (c.CanFocus)
						c.Focus();
					return false;
				}
				if (v == null && !ValidateAllControls(c))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Clears the controls below the given one (text fields, check boxes, selections, lists).
		/// </summary>
		public static void LeereMaskeLaden(Control Container)
		{
			if (Container == null)
				return;
			foreach (Control c in Container.Controls)
			{
				if (c is IEmptyableControl)
					((IEmptyableControl)c).Empty();
				else if (c is TextBoxBase)
					c.Text = "";
				else if (c is CheckBox)
					((CheckBox)c).Checked = false;
				else if (c is ComboBox)
					((ComboBox)c).SelectedIndex = -1;
				else if (c is ListView)
					((ListView)c).Items.Clear();
				if (!(c is UserControl) && c.HasChildren)
					LeereMaskeLaden(c);
			}
		}

		/// <summary>
		/// Makes the controls below the given one (or the control itself, when it can be protected)
		/// editable or protected.
		/// </summary>
		public static void SetEditable(Control Container, bool Editierbar)
		{
			SetEditable(Container, Editierbar, null, null);
		}

		/// <summary>
		/// Like SetEditable; a protected control shows the message Hinweis as its tool tip (it is removed
		/// again when the control becomes editable).
		/// </summary>
		[ThreadStatic]
		private static Control inArbeit;

		public static void SetEditable(Control Container, bool Editierbar, ToolTip ToolTip, string Hinweis)
		{
			if (Container == null)
				return;
			IProtectableControl p = Container as IProtectableControl;
			// a control whose Protected calls this for itself gets its children set (instead of its setter again)
			if (p != null && Container != inArbeit)
			{
				Control vorher = inArbeit;
				inArbeit = Container;
				try
				{
					p.Protected = !Editierbar;
				}
				finally
				{
					inArbeit = vorher;
				}
				if (ToolTip != null)
					ToolTip.SetToolTip(Container, Editierbar ? null : Hinweis);
				return;
			}
			foreach (Control c in Container.Controls)
				SetEditable(c, Editierbar, ToolTip, Hinweis);
		}

		/// <summary>
		/// For OnEnabledChanged of a mask or dialog: a modal dialog or message box disables the open forms while it is
		/// shown and enables them again when it closes; .NET then activates the owner, which focuses its active control
		/// again, Mono leaves no control focused (F2, the arrow keys, Enter and Escape went nowhere). Disabled while it has
		/// the focus, the form returns its active control (inside containers their active one), to be kept; enabled
		/// again, the kept control gets the focus back.
		/// </summary>
		public static Control FokusZurückgeben(Form Form, Control Gemerkt)
		{
			if (!Form.Enabled)
			{
				if (!Form.ContainsFocus)
					return Gemerkt;
				Control aktiv = Form.ActiveControl;
				while (aktiv is ContainerControl && ((ContainerControl)aktiv).ActiveControl != null)
					aktiv = ((ContainerControl)aktiv).ActiveControl;
				return aktiv ?? Gemerkt;
			}
			if (Gemerkt != null && !Gemerkt.IsDisposed && Gemerkt.CanFocus)
				Gemerkt.Focus();
			return null;
		}

		/// <summary>
		/// Calls Handler whenever the content of a control below the given one is changed.
		/// </summary>
		public static void ChangedHandlerInstallieren(Control Container, EventHandler Handler)
		{
			if (Container == null || Handler == null)
				return;
			foreach (Control c in Container.Controls)
			{
				IContentchangeableControl cc = c as IContentchangeableControl;
				if (cc != null)
				{
					cc.ContentChanged -= Handler;
					cc.ContentChanged += Handler;
				}
				if (cc == null || !(c is UserControl))
					ChangedHandlerInstallieren(c, Handler);
			}
		}

		/// <summary>
		/// Undoes ChangedHandlerInstallieren.
		/// </summary>
		public static void ChangedHandlerDeinstallieren(Control Container, EventHandler Handler)
		{
			if (Container == null || Handler == null)
				return;
			foreach (Control c in Container.Controls)
			{
				IContentchangeableControl cc = c as IContentchangeableControl;
				if (cc != null)
					cc.ContentChanged -= Handler;
				if (cc == null || !(c is UserControl))
					ChangedHandlerDeinstallieren(c, Handler);
			}
		}
	}
}
