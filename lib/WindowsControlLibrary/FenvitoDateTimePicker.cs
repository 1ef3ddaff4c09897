namespace WindowsControlLibrary
{
	/// <summary>
	/// Date and time field of the older (Fenvito) masks: the same as ZephirDateTimePicker.
	/// </summary>
	public class FenvitoDateTimePicker : BaseControls.ZephirDateTimePicker
	{
		private bool gesetzt;

		public FenvitoDateTimePicker()
		{
			ContentChanged += delegate { gesetzt = true; };
		}

		/// <summary>
		/// Der Wert als ZephirDate; null, solange kein Datum gewählt oder gesetzt ist (z. B. ein offener
		/// Von-/Bis-Filter einer Suche). null setzen leert das Feld wieder.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public DatabaseLibrary.ZephirDate FenvitoValue
		{
			get { return gesetzt ? ZephirValue : null; }
			set
			{
				ZephirValue = value;
				gesetzt = !ReferenceEquals(value, null) && !value.IsNull;
			}
		}
	}
}
