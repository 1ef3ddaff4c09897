using System;
using System.Globalization;
using System.Reflection;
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
		/// Right key marks Mono's first field (a click on a field marks that one itself; see OnKeyPress for a click beside them).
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
			if (char.IsDigit(e.KeyChar) && MarkierterTeil != null && (int)MarkierterTeil.Invoke(this, null) < 0)
				// Mono marks no part for a click on a separator or on the blank space after the text, so the digits went nowhere and the
				// first '.' marked the day ("17.12.2026" became 12.12.2010): they go into the first part, as after a focus by the keyboard
				base.OnKeyDown(new KeyEventArgs(Keys.Right));
			if (e.KeyChar == ':' || e.KeyChar == '/' || e.KeyChar == ' ' && !this.ShowCheckBox)
			{
				// the time separator, the '/' Mono shows in a month field ("MM/yyyy"), and the space between date and time, move to
				// the next part as the date separator does, as on .NET: Mono's picker stays in the part and typed "10:30" as 10:00,
				// "17.12.2026 10:30" with the year 2010, "06/2025" as 06/2026 (a ':' that is no Shift+'.' on the keyboard does not
				// reach OnKeyDown's '.')
				e.Handled = true;
				base.OnKeyDown(new KeyEventArgs(Keys.Right));
				return;
			}
			base.OnKeyPress(e);
			// a value typed is the one shown: the seconds a field of hours and minutes does not show (those of the moment it was filled) are 00
			if (char.IsDigit(e.KeyChar) && this.Format == DateTimePickerFormat.Custom && this.CustomFormat != null && this.CustomFormat.Contains("m") && !this.CustomFormat.Contains("s"))
				this.Value = this.Value.AddTicks(-(this.Value.Ticks % TimeSpan.TicksPerMinute));
		}

		/// <summary>Mono's DateTimePicker.GetSelectedPartIndex (null on .NET).</summary>
		private static readonly MethodInfo MarkierterTeil = typeof(DateTimePicker).GetMethod("GetSelectedPartIndex", BindingFlags.Instance | BindingFlags.NonPublic);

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
