namespace Fenvito.DatensatzKopieren {
	/// <summary>
	/// Zielobjekte für die Kopieroperation von Datensätzen
	/// </summary>
	public enum KopierZiel {
		/// <summary>
		/// Order of the members fixes their underlying int values, so reordering changes stored or
		/// compared values.
		/// </summary>
		Personal, 
		Kunden, 
		KundenAnsprechpartner, 
		Lieferanten, 
		LieferantenAnsprechpartner, 
		AnsprechpartnerInAktuellemGeschäftspartner
	};
}
