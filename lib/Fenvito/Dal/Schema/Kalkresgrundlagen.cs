namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// Column names of the table kalkresgrundlagen (KalkResGrundlagen reads and writes them by name).
	/// </summary>
	public static class Kalkresgrundlagen
	{
		public const string aBezeichnung = "aBezeichnung";
		public const string aNummer = "aNummer";
		public const string eTyp = "eTyp";
		public const string bRuesten = "bRuesten";
		public const string bBearbeitung = "bBearbeitung";
		public const string fpKostenTaMin = "fpKostenTaMin";
		public const string fpKostenTsMin = "fpKostenTsMin";
		public const string fpKostenFix = "fpKostenFix";
		public const string kalkAGGrundlagenID = "KalkAGGrundlagenID";
	}
}
