using WindowsControlLibrary.ZephirEinrichtung;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// Preset fonts (Schriftart-Voreinstellungen of the installation).
	/// </summary>
	public partial class ZephirRichTextBox
	{
		private SchriftartVoreinstellung voreinstellung;

		/// <summary>
		/// The preset the field writes new text in.
		/// </summary>
		public SchriftartVoreinstellung Voreinstellung
		{
			get { return this.voreinstellung; }
			set { this.FontVorgabe(value); }
		}

		/// <summary>
		/// Takes the preset's font and colour for the field and for text typed from now on.
		/// </summary>
		public void FontVorgabe(SchriftartVoreinstellung Voreinstellung)
		{
			this.voreinstellung = Voreinstellung;
			if (Voreinstellung == null || Voreinstellung.Font == null)
				return;
			this.Font = Voreinstellung.Font;
			if (this.TextLength == 0)
			{
				this.SelectionFont = Voreinstellung.Font;
				this.SelectionColor = Voreinstellung.Farbe;
			}
		}
	}
}
