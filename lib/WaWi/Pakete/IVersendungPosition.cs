namespace WaWi.Pakete
{
	/// <summary>
	/// Ein Knoten einer Verladung, in den Belegpositionen verladen werden: eine Sendung (Tabelle sendung3)
	/// oder eine ihrer Positionen (Tabelle sendung3position).
	/// </summary>
	public interface IVersendungPosition
	{
		/// <summary>Die DatenbankID des Knotens.</summary>
		int ID { get; }

		/// <summary>Die Sendung, zu der der Knoten gehört (bei einer Sendung sie selbst).</summary>
		Sendung3 Sendung { get; }
	}
}
