namespace WindowsControlLibrary.Base.Helper
{
	/// <summary>
	/// Das grammatische Geschlecht der Bezeichnung eines Datensatzes ("der Artikel", "die
	/// Maschine", "das Profil"), damit Meldungen den richtigen Artikel verwenden. Die
	/// Schreibweisen der Aufrufer sind Aliase derselben drei Werte.
	/// </summary>
	public enum Geschlecht
	{
		Kein = 0,
		keine = Kein,
		keine_Angabe = Kein,

		Männlich = 1,
		männlich = Männlich,
		Maennlich = Männlich,
		Maskulin = Männlich,
		maskulin = Männlich,
		Maskulinum = Männlich,
		mask = Männlich,
		M = Männlich,
		m = Männlich,
		Mann = Männlich,
		mann = Männlich,
		MaennlichWeiblich = Männlich,
		MaskulinumNeutrum = Männlich,

		Weiblich = 2,
		Femininum = Weiblich,
		Feminin = Weiblich,
		feminin = Weiblich,
		Female = Weiblich,
		W = Weiblich,

		Sächlich = 3,
		sächlich = Sächlich,
		Neutrum = Sächlich,
		Neuter = Sächlich,
		Neutral = Sächlich,
		DasEntity = Sächlich,
		S = Sächlich,
		s = Sächlich
	}
}
