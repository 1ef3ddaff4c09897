using System.ComponentModel;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Auswahl des Titels einer Person (Tabelle titel): neue Titel werden ohne Rückfrage
	/// aufgenommen, eine leere Auswahl ist erlaubt (kein Titel).
	/// </summary>
	public class EditableTitelComboBox : EditableComboBox
	{
		public EditableTitelComboBox()
		{
			HinzufügenOhneFrage = true;
			AllowEmpty = true;
		}

		[DefaultValue(true)]
		public new bool HinzufügenOhneFrage
		{
			get { return base.HinzufügenOhneFrage; }
			set { base.HinzufügenOhneFrage = value; }
		}
	}
}
