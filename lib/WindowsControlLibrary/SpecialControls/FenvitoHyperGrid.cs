namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Das ZephirHyperGrid unter dem Namen der Fenvito-Masken.
	/// </summary>
	public class FenvitoHyperGrid : ZephirHyperGrid
	{
	}
}
