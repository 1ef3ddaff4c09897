namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Das Hauptfenster öffnet das Inventurformular.
	/// </summary>
	public interface IInventurStarter
	{
		void InventurFormularStarten();
	}
}
