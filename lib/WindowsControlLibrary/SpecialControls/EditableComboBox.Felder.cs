using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	public partial class EditableComboBox
	{
		/// <summary>
		/// Fehleranzeige der Liste (abgeleitete Listen richten sie im Designer-Code ein).
		/// </summary>
		protected ErrorProvider errorProvider1 = new ErrorProvider();

		/// <summary>
		/// Die Angaben aus SetContent unter den Namen, die abgeleitete Listen lesen.
		/// </summary>
		protected string table { get { return tabelle; } }
		protected string idCol { get { return idSpalte; } }
		protected string textCol { get { return textSpalte; } }
		protected string description { get { return titel; } }
		protected string appendix { get { return zusatz; } }
	}
}
