namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Ein Steuerelement, das Menübefehle (Hinzufügen, Bearbeiten, Löschen …) annimmt und sagt, ob es sie
	/// gerade ausführen kann, wie die Liste der Suchbedingungen des Berichtsgenerators, die sie an ihre
	/// EditableListView weitergibt.
	/// </summary>
	public interface ICommandableControl
	{
		bool CanExecuteCommand(ControlCommand CMD);

		void ExecuteCommand(ControlCommand CMD);
	}
}
