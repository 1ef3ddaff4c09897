namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// Column names of the table kalkmatgrundlagen (KalkMatGrundlagen reads and writes them by name).
	/// </summary>
	public static class Kalkmatgrundlagen
	{
		public const string aBezeichnung = "aBezeichnung";
		public const string aNummer = "aNummer";
		public const string mengeVar = "MengeVar";
		public const string mengeVarWE = "MengeVarWE";
		public const string mengeFix = "MengeFix";
		public const string mengeFixWE = "MengeFixWE";
		public const string kalkAGGrundlagenID = "KalkAGGrundlagenID";
		public const string variantenID = "VariantenID";
		public const string eBezug = "eBezug";
		public const string fpEKP = "fpEKP";
		public const string fpMaterialFaktor = "fpMaterialFaktor";
		public const string LieferantID = "LieferantID";
		public const string TechPosID = "TechPosID";
		public const string RabattID = "RabattID";
		public const string KatalogartikelID = "KatalogartikelID";
		public const string PPSEinheitID = "PPSEinheitID";
		public const string KatalogartikelMenge = "KatalogartikelMenge";
		public const string KatalogartikelEinheit = "KatalogartikelEinheit";
		public const string MatPositionID = "MatPositionID";
	}
}
