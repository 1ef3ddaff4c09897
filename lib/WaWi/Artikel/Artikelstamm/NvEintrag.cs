namespace WaWi.Artikel.Artikelstamm
{
	/// <summary>
	/// Eintrag einer Nachschlageliste; BaugruppenPosition nennt ihn nur als Ziel einer Fremdschlüssel-Referenz (LagerplatzID -> ID).
	/// </summary>
	public class NvEintrag
	{
	}
}
