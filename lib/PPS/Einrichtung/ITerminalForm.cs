namespace PPS.Einrichtung
{
	/// <summary>
	/// The terminal's main form ("TerminalForm"). PPSEinrichtung.RefreshTerminal flips
	/// EinrichtungChanged on it after the settings were saved, so the form reloads them.
	/// </summary>
	public interface ITerminalForm
	{
		bool EinrichtungChanged { get; set; }
	}
}
