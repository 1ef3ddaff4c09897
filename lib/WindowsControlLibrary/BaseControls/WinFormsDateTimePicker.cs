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
