namespace Mehrsprachigkeit
{
	/// <summary>
	/// Ergebnis der Plausibilitätsprüfung eines übersetzten Textes: der Hinweis auf den Fehler
	/// mit dem deutschen Original und dem fremdsprachigen Text.
	/// </summary>
	public class StringErrorHelper
	{
		public string Hinweis;
		public string Deutsch;
		public string Fremdsprache;

		public StringErrorHelper(string hinweis, string deutsch, string fremdsprache)
		{
			Hinweis = hinweis;
			Deutsch = deutsch;
			Fremdsprache = fremdsprache;
		}
	}
}
