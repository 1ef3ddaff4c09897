namespace InventurModul
{
	/// <summary>
	/// Value type; a default instance has Menge 0 and Nummer null.
	/// </summary>
	internal struct art_ikel
	{
		public decimal Menge;
		public string Nummer;
	} // internal struct art_ikel
}
