namespace Textmodul
{
	/// <summary>
	/// Rich-Text-Feld mit Textbausteinen, wie es Belegtexte, Technologietexte und der Belegfußtext der
	/// Einrichtung zeigen: das ZephirRichTextControl, dazu die Sprache der Textbausteine (sprachID) und der
	/// Textbaustein, aus dem der Text stammt (textbausteinID; die Maske speichert ihn mit dem Text).
	/// </summary>
	public class RichTextControl : ZephirRichTextControl
	{
		public int sprachID;
		public int textbausteinID;

		/// <summary>Länge des Texts, wie er geladen wurde.</summary>
		public int PreviousLength { get; private set; }

		/// <summary>Merkt die Länge des eben geladenen Texts als Ausgangslänge.</summary>
		public void SetInitialPreviousLength()
		{
			PreviousLength = Rtf == null ? 0 : Rtf.Length;
		}
	}
}
