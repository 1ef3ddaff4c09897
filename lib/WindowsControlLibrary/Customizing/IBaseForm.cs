using DatabaseLibrary;

namespace WindowsControlLibrary.Customizing
{
	/// <summary>
	/// Ein Formular mit Anpassungen (Customizing): ZephirBaseForm und ZephirBaseDialog. Die dynamischen
	/// Felder finden es über FindForm und schreiben ihre Werte in seine Anpassungen; die Synapsen
	/// bekommen seinen Datensatz.
	/// </summary>
	public interface IBaseForm
	{
		/// <summary>
		/// Die Anpassungen des Formulars (null, solange das Formular sie nicht eingerichtet hat).
		/// </summary>
		Base Customizing { get; }

		/// <summary>
		/// Der Datensatz, den das Formular zeigt (null: keiner).
		/// </summary>
		IDatabaseRow Record { get; }

		/// <summary>
		/// Lädt die Suchliste des Formulars neu (z.B. nachdem Spalten der Tabelle geändert wurden).
		/// </summary>
		void ReloadSearchPanel();
	}
}
