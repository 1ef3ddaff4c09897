using WindowsControlLibrary;

namespace MahnwesenModul
{
	/// <summary>
	/// Empfänger einer Mahnung (Kunde, Lieferant oder Ansprechpartner), der an die E-Mail der Mahnung gehängt wird.
	/// </summary>
	public class KontaktHelper : IKontaktObjekt
	{
		public dokumentTyp DokumentTyp { get; set; } = dokumentTyp.Email;
		public empfängerTyp EmpfängerTyp { get; set; }
		public string EMail { get; set; }
		public string VollName { get; set; }
		public string AnsprechpartnerVollName { get; set; }
		public int AnschriftID { get; set; }
		public int AnsprechpartnerID { get; set; }
		public int KontaktID { get; set; }
		public int PostbuchID { get; set; }
		public int EmpfängerPrimaryKey { get; set; }
		public int BelegID { get; set; }
	}
}
