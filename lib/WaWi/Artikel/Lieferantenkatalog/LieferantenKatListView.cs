namespace WaWi.Artikel.Lieferantenkatalog
{
	public partial class LieferantenKatListView
	{
		/// <summary>
		/// Vom Designer der EinkaufLieferantenartikelPreise gesetzt: die Liste bleibt geschützt.
		/// </summary>
		public bool ProtectedSperre { get; set; }
	}
}
