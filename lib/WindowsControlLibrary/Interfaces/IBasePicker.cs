namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein Auswahlfeld (BasePicker), das über ObjectSupport geladen wurde: die ID und die Bezeichnung des gewählten Datensatzes.
	/// </summary>
	public interface IBasePicker
	{
		int DatensatzID { get; set; }

		string Bezeichnung { get; }
	}
}
