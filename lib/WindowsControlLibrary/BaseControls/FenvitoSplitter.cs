namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// Splitter of the older (Fenvito) masks: the same as ZephirSplitter.
	/// </summary>
	public class FenvitoSplitter : ZephirSplitter
	{
	}
}
