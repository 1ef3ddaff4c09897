namespace WindowsControlLibrary
{
	/// <summary>
	/// Auswahl-Label der älteren (Fenvito) Masken: dasselbe wie ZephirListBoxLabel.
	/// </summary>
	public class FenvitoListBoxLabel : BaseControls.ZephirListBoxLabel
	{
	}
}
