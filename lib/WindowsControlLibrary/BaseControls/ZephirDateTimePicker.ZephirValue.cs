using System.ComponentModel;
using DatabaseLibrary;

namespace WindowsControlLibrary.BaseControls
{
	public partial class ZephirDateTimePicker
	{
		/// <summary>
		/// The value as the database classes keep it (date with time).
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ZephirDate ZephirValue
		{
			get { return new ZephirDate(this.Value); }
			set
			{
				if (!ReferenceEquals(value, null) && !value.IsNull)
					this.Value = value.Date;
			}
		}
	}
}
