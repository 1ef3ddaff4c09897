namespace WaWi.Berichtsgenerator.SpezialBerichte
{
	public partial class SpezialBerichteÜbersichtPanel
	{
		/// <summary>
		/// Vom Designer des SpezialBerichteFormular gesetzt: das Panel bleibt geschützt.
		/// </summary>
		public bool ProtectedSperre { get; set; }
	}
}
