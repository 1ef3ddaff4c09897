namespace WindowsControlLibrary.LaufendeNummern
{
	/// <summary>
	/// Eine Nummer, die der Anwender frei wählen darf; vorgeschlagen wird die nächste in <c>tabelle.spalte</c>
	/// noch freie Nummer des Nummernkreises <c>bez</c>. <see cref="LaufnummerAlpha.Save()"/> zählt den Kreis weiter.
	/// </summary>
	public class FreieLaufendeNummer : LaufnummerAlpha
	{
		public FreieLaufendeNummer(string bez, string tabelle, string spalte) : base(bez, tabelle, spalte, null, true) {}

		public FreieLaufendeNummer(string bez, string tabelle, string spalte, string where) : base(bez, tabelle, spalte, where, true) {}
	}
}
