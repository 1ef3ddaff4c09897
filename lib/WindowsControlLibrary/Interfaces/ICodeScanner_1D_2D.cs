namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein gelesenes Zeichen der seriellen Schnittstelle des Scanners.
	/// </summary>
	public delegate void RxEvent(byte c);

	/// <summary>
	/// Ein vollständig gelesener Code (ohne Zeilenende).
	/// </summary>
	public delegate void RxDataEvent(string S);

	/// <summary>
	/// Ein Barcode-Scanner für 1D- und 2D-Codes an einer seriellen Schnittstelle (BcdScanner:
	/// IT3800, MG1100i). Init öffnet die Schnittstelle, Customize stellt den Scanner ein (beide
	/// liefern 1 bei Erfolg); jeder gelesene Code kommt über OnRxDataEvent an RxDataEventHandler.
	/// </summary>
	public interface ICodeScanner_1D_2D
	{
		int Init();

		int Customize();

		void Close();

		/// <summary>
		/// Schaltet das Lesen der Code-Art "Symbol" ein oder aus.
		/// </summary>
		int EnableCode(string Symbol, bool Enabled);

		/// <summary>
		/// Ein neues Kommando an den Scanner.
		/// </summary>
		ICodeScanner_1D_2D_Cmd NewCommand();

		/// <summary>
		/// Ob die Schnittstelle offen ist.
		/// </summary>
		bool Online { get; }

		event RxDataEvent RxDataEventHandler;

		/// <summary>
		/// Gibt einen gelesenen Code an RxDataEventHandler weiter.
		/// </summary>
		void OnRxDataEvent(string S);
	}

	/// <summary>
	/// Ein Kommando an den Scanner: Send schickt es und wartet auf die Antwort (Status),
	/// SendAsync wartet nicht; "Storage" wählt, wo der Scanner die Einstellung ablegt.
	/// </summary>
	public interface ICodeScanner_1D_2D_Cmd
	{
		void Init();

		int Send(string Cmd, string Data);

		int Send(string Cmd, string Data, char Storage);

		void SendAsync(string Cmd, string Data);

		void SendAsync(string Cmd, string Data, char Storage);

		int Status { get; }
	}
}
