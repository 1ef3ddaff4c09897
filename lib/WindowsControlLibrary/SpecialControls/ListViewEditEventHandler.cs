namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Ereignis einer EditableListView zu einer Zeile (hinzufügen, bearbeiten, löschen).
	/// </summary>
	public delegate void ListViewEditEventHandler(object sender, ListViewEditEventArgs e);
}
