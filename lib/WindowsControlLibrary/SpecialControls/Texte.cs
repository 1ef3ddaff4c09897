namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Übersetzt die festen Texte der SpecialControls in die Sprache des Benutzers
	/// (Texte.Sprachtools.cs reicht sie an Sprachtools.Translate weiter).
	/// </summary>
	internal static partial class Texte
	{
		internal static string T(string text)
		{
			Übersetzen(ref text);
			return text;
		}

		static partial void Übersetzen(ref string text);
	}
}
