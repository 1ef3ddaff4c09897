namespace WindowsControlLibrary
{
	/// <summary>
	/// Text box of the older (Fenvito) masks: the same as ZephirTextBox.
	/// </summary>
	public class FenvitoTextBox : BaseControls.ZephirTextBox
	{
		/// <summary>
		/// true (Vorgabe): eine Änderung des Textes startet die Suche des Suchpanels; false bei Feldern, die
		/// nur mit der Suche gelesen werden (z. B. Von-/Bis-Bereiche).
		/// </summary>
		[System.ComponentModel.DefaultValue(true)]
		public bool SucheNachÄnderung { get; set; } = true;
	}
}
