using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Ein Objekt, hinter dem ein Formular steht (z.B. eine Druckvorschau), das als Besitzer
	/// von Meldungen dient.
	/// </summary>
	public interface INativeForm
	{
		Form NativeForm { get; }
	}
}
