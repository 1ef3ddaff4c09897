namespace Fenvito.Mailing
{
	/// <summary>Ein Empfänger beim Zusammenstellen einer Adressliste; <see cref="Error"/> nimmt einen Fehler bei seiner Adresse auf.</summary>
	public class Name_Addr
	{
		public string Name = "";
		public string Adresse = "";
		public string Error = "";
	}
}
