using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	public partial class ZephirDateTimePicker
	{
		/// <summary>Anzeigeformat des Pickers (die Masken setzen Custom, dann gilt CustomFormat).</summary>
		[DefaultValue(DateTimePickerFormat.Custom)]
		public DateTimePickerFormat Format
		{
			get { return this.picker.Format; }
			set { this.picker.Format = value; }
		}
	}
}
