namespace WaWi.Geschäftspartner.Ansprechpartner
{
	/// <summary>
	/// Der Rest des Ansprechpartners steht in 037_WaWi/src/Gesch_ftspartnerModul/Ansprechpartner.cs; hier nur
	/// die E-Mail-Adresse, wie Fenvito.Personen.IPerson sie nennt (dieselbe wie <see cref="Ansprechpartner.EMail"/>).
	/// </summary>
	public partial class Ansprechpartner
	{
		string Fenvito.Personen.IPerson.Email => this.EMail;
	}
}
