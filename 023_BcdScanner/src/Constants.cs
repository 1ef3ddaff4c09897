/*
 * Holds the control bytes and three-character symbology codes used when talking to the scanner;
 * the command class checks reply bytes against ACK, NAK and ENQ from here.
 */
namespace BcdScanner
{
	/// <summary>
	/// ACK, NAK and ENQ are the bytes the command class expects just before the storage character
	/// that closes a reply. ACK means success and the other two mean failure.
	/// </summary>
	public static class Ascii
	{
		public const byte ENQ        = 0x5;
		public const byte ACK        = 0x6;
		public const byte NAK        = 0x15;
		public const byte SYN        = 0x16; //sync
		public const byte LF         = 0xA; //newline
		public const byte CR         = 0xD; //carriage return
		
		/// <summary>
		/// ASCII uppercase M.
		/// </summary>
		public const byte M = 0x4D;
	}

	/// <summary>
	/// The echo check upper-cases the received text before comparing it with the sent command, so a
	/// command starting with one of these codes matches its echo whatever case comes back.
	/// </summary>
	public static class Symbologies
	{
		/// <summary>
		/// Three-character type codes; the six-character UPC-E codes are sent as tag and subtag,
		/// which the echo check compares three characters at a time.
		/// </summary>
		public const string All      = "ALL";
		public const string ChinaPostCode = "CPC";
		public const string Codabar       = "CBR";
		public const string Code11        = "C11";
		public const string Code128       = "128";
		public const string Code2of5      = "R25";
		public const string Code39        = "C39";
		public const string Code93        = "C93";
		public const string EAN_JAN13     = "E13";
		public const string EAN_JAN8      = "E13";
		public const string EAN_UCC_CompSmb = "COM";
		public const string IATA_Code_2of5 = "A25";
		public const string Interleave_2of5 = "I25";
		public const string Matrix_2of5     = "X25";
		public const string MicroPDF417     = "MPD";
		public const string MSI             = "MSI";
		public const string PDF417          = "PDF";
		public const string Plessey         = "PLS";
		public const string RSS14           = "RSS";
		public const string RSS14_Limited   = "RSL";
		public const string Telepen         = "TEL";
		public const string UPC_A           = "UPA";
		public const string UPC_E0          = "UPEEN0";
		public const string UPC_E1          = "UPEEN1";
	}
}
