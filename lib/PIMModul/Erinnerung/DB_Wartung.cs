namespace PIMModul.Erinnerung
{
	/// <summary>
	/// Stand eines Wartungsschritts (Tabelle dbwartung, Spalte eTyp), wie die Einrichtung des Mandanten ihn setzt:
	/// 99 ist ein noch offener Schritt (so fragt ZephirEinrichtungDialog ab); ein erledigter steht in der Datenbank.
	/// </summary>
	public enum DB_Wartung
	{
		/// <summary>Der Schritt ist ausgeführt und steht in der Datenbank (der Vorgabewert der Spalte).</summary>
		InDatenbank = 0
	}
}
