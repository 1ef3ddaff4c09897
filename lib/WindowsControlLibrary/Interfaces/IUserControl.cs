namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein individuelles Steuerelement (aus einer DLL unter Plugins\Controls), das der Benutzer in ein
	/// dynamisches Feld setzt: es bekommt den Datensatz des Formulars und speichert mit ihm.
	/// </summary>
	public interface IUserControl
	{
		/// <summary>
		/// Das Formular zeigt einen anderen Datensatz.
		/// </summary>
		void RecordChanged(object record);

		/// <summary>
		/// Speichert die Werte des Steuerelements; false bricht das Speichern des Formulars ab.
		/// </summary>
		bool SaveRecord();
	}
}
