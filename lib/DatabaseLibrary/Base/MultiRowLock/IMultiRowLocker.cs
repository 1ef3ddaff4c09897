namespace DatabaseLibrary.Base.MultiRowLock
{
	/// <summary>
	/// Sperrt mehrere Datensätze (z.B. alle Konten einer Buchung) in einem Zug gegen das
	/// gleichzeitige Bearbeiten durch andere Benutzer.
	/// </summary>
	public interface IMultiRowLocker
	{
		/// <summary>
		/// true, solange dieser Locker die Sperre aller seiner Datensätze hält.
		/// </summary>
		bool Editiermodus { get; }

		/// <summary>
		/// Sperrt alle Datensätze; hält ein anderer Benutzer einen davon, wird keiner gesperrt
		/// und eine EditmodeFailedException geworfen.
		/// </summary>
		void QueryEditMode();

		/// <summary>
		/// Gibt die Sperren dieses Lockers frei.
		/// </summary>
		void LeaveEditMode();
	}

	/// <summary>
	/// Ein Datensatz, der von einem IMultiRowLocker mitgesperrt werden kann.
	/// </summary>
	public interface IMultiRowLockerSupport
	{
		/// <summary>
		/// Der Locker, der den Datensatz gerade sperrt, null wenn keiner.
		/// </summary>
		IMultiRowLocker GetMultiRowLocker();
	}
}
