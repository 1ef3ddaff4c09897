namespace CallaTia
{
	/// <summary>
	/// Verwaltungsrechte eines Benutzers außerhalb der Rollen (siehe Rechte.Permission), als Bits
	/// der Spalte user.Rechte_UsrGrpMnd (Benutzer, Gruppen, Mandant).
	/// </summary>
	public enum Access
	{
		/// <summary>Benutzer verwalten (Benutzer abmelden, Rechte vergeben).</summary>
		Users = 0x01,
		/// <summary>Mandantenstammdaten bearbeiten.</summary>
		Mandantenverwaltung = 0x04
	}
}
