namespace WindowsControlLibrary
{
	/// <summary>
	/// Auswahl eines Bereichs der Unternehmensstruktur (PersonalModul.Unternehmensstruktur.BereichePicker).
	/// </summary>
	public interface IBereichsPicker
	{
		int BereichsID { get; set; }
	}
}
