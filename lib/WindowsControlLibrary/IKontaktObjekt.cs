namespace WindowsControlLibrary
{
	/// <summary>
	/// Ein Empfänger eines Briefes oder einer E-Mail (Kunde, Lieferant, Personal, …).
	/// </summary>
	public interface IKontaktObjekt
	{
		dokumentTyp DokumentTyp { get; set; }
		empfängerTyp EmpfängerTyp { get; set; }
		string EMail { get; set; }
		string VollName { get; set; }
		string AnsprechpartnerVollName { get; set; }
		int AnschriftID { get; set; }
		int AnsprechpartnerID { get; set; }
		int KontaktID { get; set; }
		int PostbuchID { get; set; }
		int EmpfängerPrimaryKey { get; set; }
		int BelegID { get; set; }
	}

	/// <summary>
	/// Womit ein Kontaktobjekt angeschrieben wird.
	/// </summary>
	public enum dokumentTyp
	{
		Brief,
		Email
	}

	/// <summary>
	/// Wer der Empfänger eines Kontaktobjekts ist.
	/// </summary>
	public enum empfängerTyp
	{
		Kein,
		Unbekannt,
		Kunde,
		Lieferant,
		Personal,
		Leiharbeiter,
		Bewerber,
		Ansprechpartner,
		Extern,
		Kunde_Interessent,
		Lieferant_Hersteller,
		KundenGeschäftspartner,
		LieferantenGeschäftspartner
	}
}
