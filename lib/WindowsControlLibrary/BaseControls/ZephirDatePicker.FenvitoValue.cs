using System.ComponentModel;
using DatabaseLibrary;

namespace WindowsControlLibrary.BaseControls
{
	public partial class ZephirDatePicker
	{
		/// <summary>
		/// The date of the field as the older (Fenvito) data classes keep it; null when the field is empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ZephirDate FenvitoValue
		{
			get
			{
				System.DateTime? d = this.DateValue;
				return d.HasValue ? new FenvitoDate(d.Value) : null;
			}
			set { this.ZephirValue = value; }
		}
	}
}
