using System;
using System.Globalization;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The plain Windows Forms date/time picker, as the masks use it for times (ShowUpDown) and custom formats.
	/// </summary>
	public class WinFormsDateTimePicker : DateTimePicker
	{
		public WinFormsDateTimePicker()
		{
		}

		/// <summary>
		/// Mono's picker marks none of its fields when it gets the focus by the keyboard (Tab) or from the program, so
		/// typed digits and the Up/Down keys change nothing until a field is clicked; .NET marks the first field. The
		/// Right key marks Mono's first field (a click marks the clicked one itself).
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			if (Type.GetType("Mono.Runtime") != null && MouseButtons == MouseButtons.None)
				OnKeyDown(new KeyEventArgs(Keys.Right));
		}

		/// <summary>
		/// A click gives the picker the focus. Under Mono it stays without it when a message box of the field left
		/// (its Validated) came up during the click: the picker is already the form's active control, so the next
		/// click does not focus it either, and the keys go nowhere.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!Focused && CanFocus)
				Focus();
			base.OnMouseDown(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Decimal)
			{
				// a separator typed moves to the next part of the date, as on .NET: Mono's picker stays in the part and typed
				// "21.12.2026" into the day alone
				e.Handled = true;
				e.SuppressKeyPress = true;
				base.OnKeyDown(new KeyEventArgs(Keys.Right));
				return;
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (e.KeyChar == ':' || e.KeyChar == ' ' && !this.ShowCheckBox)
			{
				// the time separator, and the space between date and time, move to the next part as the date separator does, as
				// on .NET: Mono's picker stays in the part and typed "10:30" as 10:00, "17.12.2026 10:30" with the year 2010 (a ':'
				// that is no Shift+'.' on the keyboard does not reach OnKeyDown's '.')
				e.Handled = true;
				base.OnKeyDown(new KeyEventArgs(Keys.Right));
				return;
			}
			base.OnKeyPress(e);
		}

		/// <summary>
		/// A text given to the field is read as a date or time of the current culture (e.g. a short time text),
		/// whatever the field's format; an empty text sets the current time.
		/// </summary>
		public override string Text
		{
			get { return base.Text; }
			set
			{
				if (string.IsNullOrEmpty(value))
					base.Text = value;
				else
					this.Value = DateTime.Parse(value, CultureInfo.CurrentCulture);
			}
		}
	}
}
