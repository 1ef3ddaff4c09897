namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Die Kontaktliste eines Teilnehmers (WaWi.Geschäftspartner.MarketingModul.KontaktControl),
	/// die Masken anderer Teile zur Laufzeit laden: sie zeigt die Kontakte des Teilnehmers
	/// TeilnehmerID vom Typ TeilnehmerTyp in der Darstellung KontaktArt.
	/// </summary>
	public interface IKontaktControl
	{
		int TeilnehmerID { get; set; }

		TeilnehmerTyp TeilnehmerTyp { get; set; }

		KontaktArt KontaktArt { get; set; }
	}

	/// <summary>
	/// Wie die Kontaktliste ihre Kontakte zeigt: Standard (die Kontakte eines Geschäftspartners)
	/// oder als Empfänger (z.B. die Kontakte an einen Mitarbeiter oder Bewerber).
	/// </summary>
	public enum KontaktArt
	{
		Standard,
		Empfänger,
		Sonstige
	}
}
