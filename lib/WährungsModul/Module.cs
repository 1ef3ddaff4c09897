namespace WährungsModul
{
	/// <summary>
	/// Die Programmbereiche, deren Nummer (zweistellig) die Rolle einer Maske nennt. Die Währungsmaske nennt
	/// Module.Stammdaten; die Nummer steht nirgends, gewählt ist die des Teils Stammdaten (35).
	/// </summary>
	public enum Module
	{
		Stammdaten = 35,
	}
}
