namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Enumeration Ressourcenrolle
	/// </summary>
	public enum RessourcenRolle
	{
		/// <summary>
		/// Einrichter, ordnet AG den ausführenden Mitarbeiter zu
		/// </summary>
		Einrichter = 1,
		/// <summary>
		/// Starts at 1, so an unset field holds no defined role.
		/// </summary>
		Bearbeiter = 2
	}
}
