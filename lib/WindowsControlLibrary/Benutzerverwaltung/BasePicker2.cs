namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Ein BasePicker, den Aufrufer als solchen ansprechen (z.B. für das Ereignis AuswahlGeändert
	/// eines UserPicker); er fügt dem BasePicker nichts hinzu.
	/// </summary>
	public class BasePicker2 : BasePicker
	{
		public BasePicker2()
			: base()
		{
		}

		public BasePicker2(bool ComponentEnabled)
			: base(ComponentEnabled)
		{
		}
	}
}
