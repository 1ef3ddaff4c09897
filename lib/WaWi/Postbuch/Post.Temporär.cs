using System;
using Word = Microsoft.Office.Interop.Word;

namespace WaWi.Postbuch
{
	public abstract partial class Post
	{
		/// <summary>
		/// Zeigt ein erzeugtes (zusammengefügtes) Dokument in Word an. Die Datei ist nur vorübergehend
		/// und wird nicht in der Dokumentablage abgelegt; sie wird schreibbar geöffnet.
		/// </summary>
		private static void OpenWorddocumentTemporary(Word.Application WordApp, String Filename)
		{
			Object missing = System.Reflection.Missing.Value;
			Object readOnly = false;
			Object sichtbar = true;
			Object pfad = Filename;
			if (null == WordApp)
				WordApp = new Word.Application();
			WordApp.Documents.Open(ref pfad, ref missing, ref readOnly, ref missing, ref missing, ref missing,
				ref missing, ref missing, ref missing, ref missing, ref missing, ref sichtbar);
			WordApp.Visible = true;
		}
	}
}
