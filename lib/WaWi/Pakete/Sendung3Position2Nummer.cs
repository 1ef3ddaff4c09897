namespace WaWi.Pakete
{
	/// <summary>
	/// Eine Serien-, Chargen- oder Zeichnungsnummer mit ihrer Menge (Lagereinheiten), die zu einer Sendungsposition
	/// gehört (Tabelle sendung3position2nummer). Leere Nummern stehen als "", nie als null.
	/// </summary>
	public class Sendung3Position2Nummer
	{
		private readonly string serienNr;
		private readonly string chargenNr;
		private readonly string zeichnungsNr;

		public Sendung3Position2Nummer(string SerienNr, string ChargenNr, string ZeichnungsNr, decimal Menge, int Sendung3PositionID)
		{
			serienNr = SerienNr ?? "";
			chargenNr = ChargenNr ?? "";
			zeichnungsNr = ZeichnungsNr ?? "";
			this.Menge = Menge;
			this.Sendung3PositionID = Sendung3PositionID;
		}

		public string SerienNr { get { return serienNr; } }

		public string ChargenNr { get { return chargenNr; } }

		public string ZeichnungsNr { get { return zeichnungsNr; } }

		public decimal Menge { get; set; }

		/// <summary>Die Sendungsposition, zu der die Nummer gespeichert ist; 0, solange sie nicht verladen ist.</summary>
		public int Sendung3PositionID { get; set; }

		/// <summary>
		/// Ob Serien-, Chargen- und Zeichnungsnummer beider Einträge gleich sind (die Mengen zählen nicht).
		/// </summary>
		public bool IsNummernGleich(Sendung3Position2Nummer Andere)
		{
			return Andere != null && serienNr == Andere.serienNr && chargenNr == Andere.chargenNr && zeichnungsNr == Andere.zeichnungsNr;
		}
	}
}
