using DatabaseLibrary.JSON;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.SpecialControls
{
	public partial class EditableComboBox
	{
		/// <summary>
		/// Der ausgewählte Eintrag als ZJson (ID und mehrsprachiger Text); ohne Auswahl einer mit ID 0 und
		/// leerem Text.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public ZJson SelectedZJsonItem
		{
			get
			{
				Eintrag e = SelectedItem as Eintrag;
				return new ZJson(User.Current.ISO639_2B, e != null ? e.Text : ZJson.Empty, e != null ? (int)e.ID : 0);
			}
		}
	}
}
