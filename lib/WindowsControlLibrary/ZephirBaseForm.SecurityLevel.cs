namespace WindowsControlLibrary
{
	public partial class ZephirBaseForm
	{
		/// <summary>
		/// Die Sicherheitsstufe der Maske, die sie beim Aufbau setzt (2: die Masken mit eigener Anordnung der
		/// Schaltflächen, die ihre Unterklassen bei 2 nicht der Basis überlassen).
		/// </summary>
		public int SecurityLevel { get; set; }
	}
}
