using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Das Format, in dem eine Rechnung elektronisch verschickt wird.
	/// </summary>
	public class ElektronischeRechnungArt : EnumWrapper
	{
		private ElektronischeRechnungArt(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static ElektronischeRechnungArt GetByID(int id)
		{
			return (ElektronischeRechnungArt)EnumWrapper.GetByID(typeof(ElektronischeRechnungArt), id);
		}

		public static ElektronischeRechnungArt[] GetValues()
		{
			return (ElektronischeRechnungArt[])EnumWrapper.GetValues(typeof(ElektronischeRechnungArt));
		}

		/// <summary>Der Wert zur ID, wie sie in der Datenbank steht.</summary>
		public static explicit operator ElektronischeRechnungArt(int id)
		{
			return GetByID(id);
		}

		public static readonly ElektronischeRechnungArt Keine = new ElektronischeRechnungArt(0, "Keine");
		public static readonly ElektronischeRechnungArt Zugferd = new ElektronischeRechnungArt(1, "ZUGFeRD");
		public static readonly ElektronischeRechnungArt UBLXML = new ElektronischeRechnungArt(2, "XRechnung (UBL)");
	}
}
