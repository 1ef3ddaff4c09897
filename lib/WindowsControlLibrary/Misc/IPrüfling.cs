namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Ein Datensatz, der einem Prüfplan der Qualitätssicherung zugeordnet wird (z.B. eine Lagervariante).
	/// </summary>
	public interface IPrüfling
	{
		int ID { get; }

		bool Modified { get; }

		void Save();

		/// <summary>
		/// Die Menge, die im Lagerort "lagerOrtID" liegt.
		/// </summary>
		decimal GetMengeInLager(int lagerOrtID);
	}
}
