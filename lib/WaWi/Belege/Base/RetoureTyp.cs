namespace WaWi.Belege.Base
{
	/// <summary>
	/// Die Antworten von BelegBase.IstRetoureHauptbeleg().
	/// </summary>
	public static class RetoureTyp
	{
		/// <summary>Der Beleg ist kein Retourebeleg.</summary>
		public const int KeinRetourebeleg = -1;
		/// <summary>Retourebeleg mit Positionen im Einkauf.</summary>
		public const int Folgebeleg = 0;
		/// <summary>Retourebeleg ohne Positionen im Einkauf.</summary>
		public const int Hauptbeleg = 1;
	}
}
