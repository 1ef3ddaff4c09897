namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein Fertigungsauftrag ist ein (verbindlicher) Produktionsauftrag oder ein Angebot
	/// (Spalte bFertigungsauftragTyp). Die Teile nennen die beiden Werte unterschiedlich; die
	/// Namen mit demselben Wert bezeichnen dasselbe.
	/// </summary>
	public enum FertigungsauftragTyp
	{
		Produktion = 0,
		Auftrag = 0,
		Normal = 0,
		normal = 0,
		Standard = 0,
		Fertigungsauftrag = 0,
		FeAuftrag = 0,
		Produktionsauftrag = 0,
		VerbindlicherFertigungsauftrag = 0,
		// der Lagerauftrag (Art Lagerauftrag) ist ein verbindlicher Produktionsauftrag
		LagerAuftrag = 0,
		Angebot = 1,
		Fertigungsangebot = 1,
		Ferigungsangebot = 1,
		FeAngebot = 1,
		// ohne Quelle (nächster freier Wert): Planungsauftrag der Disposition
		Planungsauftrag = 2,
		// ohne Quelle (nächster freier Wert): Abwesenheitsbalken der Einsatzplanung in der Plantafel (Converter)
		Einsatzplanung = 3,
		// ohne Quelle (nächster freier Wert): Simulation einer Variante (kann nicht eingesteuert werden)
		Variantionssimulation = 4,
		// ohne Quelle (nächster freier Wert): Prototyp (in 034s zweiter LEFzuordnung-Kopie "UrversionVonErsatzprodukt"), weder Auftrag (0) noch Angebot (1); die Plantafel rahmt ihn rot
		Prototyp = 5,
		// ohne Quelle (nächster freier Wert): Auftrag der Produktionsliste, weder Produktion (0, die der Produktionsvorschlag als Angebot anlegt) noch Angebot
		Unabhängig = 6,
		// ohne Quelle: Zuordnung der Plantafel ohne Auftragstyp
		None = -1
	}
}
