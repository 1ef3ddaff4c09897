namespace WindowsControlLibrary.Benutzerverwaltung
{
	/// <summary>
	/// Der Barcodescanner des Arbeitsplatzes; kommt in den Bau, sobald WindowsControlLibrary.Interfaces.ICodeScanner_1D_2D es tut.
	/// </summary>
	public partial class User
	{
		/// <summary>
		/// Der geöffnete Barcodescanner des Arbeitsplatzes (null, solange keiner geöffnet ist).
		/// </summary>
		public static WindowsControlLibrary.Interfaces.ICodeScanner_1D_2D BCD_Scanner { get; set; }
	}
}
