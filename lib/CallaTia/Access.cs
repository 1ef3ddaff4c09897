namespace CallaTia
{
	/// <summary>
	/// Verwaltungsrechte eines Benutzers außerhalb der Rollen (siehe Rechte.Permission). Ein
	/// Benutzer hat ein Recht, wenn in userrechte eine Zeile mit aRolle "Zugriff:&lt;Name&gt;" und
	/// Rechten ungleich 0 steht.
	/// </summary>
	public enum Access
	{
		/// <summary>Benutzer verwalten (Benutzer abmelden, Rechte vergeben).</summary>
		Users,
		/// <summary>Mandantenstammdaten bearbeiten.</summary>
		Mandantenverwaltung
	}
}
