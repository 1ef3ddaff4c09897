namespace WindowsControlLibrary
{
	/// <summary>
	/// Die Zustände, die ältere Masken in ihrem cur_status führen: nichts gewählt, Datensatz angezeigt, Datensatz
	/// in Bearbeitung (noch unverändert), Datensatz geändert.
	/// </summary>
	public partial class ZephirBaseForm
	{
		protected const int STAT_NOTHING = 0;
		protected const int STAT_BASE = 1;
		protected const int STAT_SAVE = 2;
		protected const int STAT_CHANGE = 3;

		/// <summary>
		/// Sicherheitsstufe, die eine Maske für sich setzt (Schnelldruck-Einrichtung, Fertigungsaufträge: 2);
		/// die Masken fragen sie selbst ab.
		/// </summary>
		public int SecurityLevel { get; set; }
	}
}
