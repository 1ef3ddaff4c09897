using System;

namespace DatabaseLibrary.Base
{
	/// <summary>
	/// Die gespeicherten Daten widersprechen sich (z. B. ein Geschäftspartner mit unbekanntem Typ, ein Verkaufsgebiet, das sich nicht laden lässt).
	/// </summary>
	public class ZephirConsistencyException : ApplicationException
	{
		public ZephirConsistencyException() : base(Misc.Sprachtools2.Translate("Die Daten sind nicht konsistent.")) { }
		public ZephirConsistencyException(string Msg) : base(Msg) { }
	}

	public class FenvitoConsistencyException : ZephirConsistencyException
	{
		public FenvitoConsistencyException() : base() { }
		public FenvitoConsistencyException(string Msg) : base(Msg) { }
	}
}
