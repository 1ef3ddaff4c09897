namespace Fenvito.Interfaces
{
	/// <summary>
	/// Eine Synapse: eine Klasse aus einer Zusatz-DLL, die ein dynamisches Feld der Anpassungen (Customizing) auf
	/// Knopfdruck ausführt; sie bekommt den Datensatz (Record) des Formulars, in dem das Feld steht.
	/// </summary>
	public interface ISynapse
	{
		/// <param name="record">Der Datensatz des Formulars (IBaseForm.Record); null, wenn das Formular keinen hat.</param>
		void Execute(object record);
	}
}
