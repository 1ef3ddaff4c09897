namespace FiBuModul
{
	public partial class ZahlungsbedingungXML
	{
		/// <summary>
		/// Feste Zahlungstermine und Fälligkeit im Folgemonat der Zahlungsbedingung (Spalten bFixTermine,
		/// bFolgemonat). Die Austauschtabelle hat dafür keine Spalten: eingelesene Bedingungen haben beide aus.
		/// </summary>
		public bool bFixTermine;
		public bool bFolgemonat;
	}
}
