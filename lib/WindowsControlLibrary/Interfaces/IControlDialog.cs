using System.Windows.Forms;

namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Der Dialog, in dem der Benutzer die Bezeichnung eines eigenen Steuerelements eingibt
	/// (Customizing); TextResult ist die Eingabe, DialogResult das Ergebnis.
	/// </summary>
	public interface IControlDialog
	{
		DialogResult DialogResult { get; }

		string TextResult { get; }

		string getTextBox();

		DialogResult ShowDialog();
	}
}
