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

		/// <summary>Die Nummer als Zahl (die Aufrufer speichern sie in Zahlenspalten); 0, wenn sie keine Zahl ist.</summary>
		public new long Nummer
		{
			get { long n; return long.TryParse(base.Nummer, out n) ? n : 0; }
			set { base.Nummer = value.ToString(); }
		}
	}
}
