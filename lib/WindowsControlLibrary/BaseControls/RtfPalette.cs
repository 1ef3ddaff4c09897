using System.Collections.Generic;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// A palette of ready-made text pieces (RTF) a ZephirRichTextBox offers in its context menu for insertion.
	/// </summary>
	public class RtfPalette
	{
		private readonly List<KeyValuePair<string, string>> einträge = new List<KeyValuePair<string, string>>();

		public RtfPalette()
		{
		}

		/// <summary>
		/// The pieces: caption in the menu, and the RTF (or plain text) inserted.
		/// </summary>
		public List<KeyValuePair<string, string>> Einträge
		{
			get { return this.einträge; }
		}

		public void Add(string Bezeichnung, string Rtf)
		{
			this.einträge.Add(new KeyValuePair<string, string>(Bezeichnung, Rtf));
		}
	}
}
