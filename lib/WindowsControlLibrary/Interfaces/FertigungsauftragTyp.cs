namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein Fertigungsauftrag ist ein (verbindlicher) Produktionsauftrag oder ein Angebot
	/// (Spalte bFertigungsauftragTyp). Die Teile nennen die beiden Werte unterschiedlich; die
	/// Namen mit demselben Wert bezeichnen dasselbe.
	/// </summary>
	public enum FertigungsauftragTyp
	{
		Auftrag = 1,
		Normal = 1,
		normal = 1,
		Standard = 1,
		Fertigungsauftrag = 1,
		FeAuftrag = 1,
		Produktionsauftrag = 1,
		VerbindlicherFertigungsauftrag = 1,
		// der Lagerauftrag (Art Lagerauftrag) ist ein verbindlicher Produktionsauftrag
		LagerAuftrag = 1,
		Angebot = 0,
		// der Produktionsvorschlag legt zu Produktion ein Angebot an (sein "drucken" ist IsAngebot)
		Produktion = 0,
		Fertigungsangebot = 0,
		Ferigungsangebot = 0,
		FeAngebot = 0,
		// ohne Quelle (nächster freier Wert): Planungsauftrag der Disposition
		Planungsauftrag = 2,
		// ohne Quelle (nächster freier Wert): Abwesenheitsbalken der Einsatzplanung in der Plantafel (Converter)
		Einsatzplanung = 3,
		// ohne Quelle (nächster freier Wert): Simulation einer Variante (kann nicht eingesteuert werden)
		Variantionssimulation = 4,
		// ohne Quelle (nächster freier Wert): Prototyp (in 034s zweiter LEFzuordnung-Kopie "UrversionVonErsatzprodukt"), weder Auftrag (1) noch Angebot (0); die Plantafel rahmt ihn rot
		Prototyp = 5,
		// ohne Quelle (nächster freier Wert): Auftrag der Produktionsliste, weder Auftrag noch Angebot (der Produktionsvorschlag legt sie als Auftrag an)
		Unabhängig = 6,
		// ohne Quelle: Zuordnung der Plantafel ohne Auftragstyp
		None = -1
	}
}
