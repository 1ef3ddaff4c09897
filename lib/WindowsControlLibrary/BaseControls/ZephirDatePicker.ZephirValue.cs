using System.ComponentModel;
using DatabaseLibrary;

namespace WindowsControlLibrary.BaseControls
{
	public partial class ZephirDatePicker
	{
		/// <summary>
		/// The date of the field as the database classes keep it; null when the field is empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ZephirDate ZephirValue
		{
			get
			{
				System.DateTime? d = this.DateValue;
				return d.HasValue ? new ZephirDate(d.Value) : null;
			}
			set
			{
				if (ReferenceEquals(value, null) || value.IsNull)
					this.DateValue = null;
				else
					this.DateValue = value.Date;
			}
		}
	}
}
