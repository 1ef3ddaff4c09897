namespace WindowsControlLibrary
{
	/// <summary>
	/// Der Mitarbeiter-Picker, wie ihn Module ohne Verweis auf das PersonalModul ansprechen
	/// (PersonenPicker lädt ihn über den Typnamen).
	/// </summary>
	public interface IPersonalPicker
	{
		int DatensatzID { get; set; }
		int PersID { get; }
		string Email { get; }
		string VollerName { get; }
		AnschriftControls.Anschrift Anschrift { get; }
	}
}
