namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Ein Datensatz, der einem Prüfplan der Qualitätssicherung zugeordnet wird (z.B. eine Lagervariante).
	/// </summary>
	public interface IPrüfling
	{
		int ID { get; }

		bool Modified { get; }

		/// <summary>
		/// Der zugeordnete Prüfplan (0: keiner); der Prüfplan-Picker setzt ihn.
		/// </summary>
		int PrüfplanID { get; set; }

		/// <summary>
		/// Die Zeichnungsnummer des Prüflings (der Prüfauftrag zeigt sie).
		/// </summary>
		string Zeichnungsnummer { get; }

		void Save();

		/// <summary>
		/// Die Menge, die im Lagerort "lagerOrtID" liegt.
		/// </summary>
		decimal GetMengeInLager(int lagerOrtID);
	}
}
