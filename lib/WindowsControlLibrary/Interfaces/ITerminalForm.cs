namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// The terminal's main form ("TerminalForm"), which other masks notify: PPSEinrichtung.RefreshTerminal
	/// flips EinrichtungChanged after the PPS settings were saved, the scrap reason mask counts
	/// AusschussgrundAdded up after a reason was saved or deleted, so the form reloads them.
	/// </summary>
	public interface ITerminalForm
	{
		bool EinrichtungChanged { get; set; }
		int AusschussgrundAdded { get; set; }
	}
}
