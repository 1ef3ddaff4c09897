namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein Kontakt (Eintrag der Kontakthistorie) eines Geschäftspartners oder Projekts.
	/// </summary>
	public interface IKontakt
	{
		TeilnehmerTyp TeilnehmerTyp { get; set; }
		int TeilnehmerID { get; set; }
		int AnspID { set; }
		int PosteintragID { get; set; }
		string Betreff { get; set; }
		string Bemerkungen { get; set; }
		string Kontaktart { get; set; }
		DatabaseLibrary.ZephirDate Date { get; }
		string Uhrzeit { get; }
		void Save();
	}
}
