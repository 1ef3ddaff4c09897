using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.SpecialControls
{
	internal static partial class Texte
	{
		static partial void Übersetzen(ref string text)
		{
			text = Sprachtools.Translate(text);
		}
	}
}
