using System.ComponentModel;
using DatabaseLibrary;

namespace WindowsControlLibrary
{
	public partial class FenvitoDatePicker
	{
		/// <summary>
		/// The date of the field as the database classes keep it; null when the field is empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FenvitoDate FenvitoValue
		{
			get
			{
				System.DateTime? d = this.DateValue;
				return d.HasValue ? new FenvitoDate(d.Value) : null;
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
