namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Eine Stufe im Pfad einer eingebetteten Technologie (Technologie.GetPfad): die einbettende Technologie
	/// und die Position/der Arbeitsgang, an der sie die Baugruppe führt.
	/// </summary>
	public class TechnologiePfadEntry
	{
		public int TechnologieID;
		public string TechnologieNummer;
		public string TechnologieBezeichnung1;
		public string TechnologieBezeichnung2;
		public string Position;
		public string AGNummer;
		public string AGBezeichnung1;
		public string AGBezeichnung2;
	}
}
