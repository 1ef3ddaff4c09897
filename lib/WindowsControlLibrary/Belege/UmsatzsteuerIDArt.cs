using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Die Art der Steuer-Identifikation eines Geschäftspartners.
	/// </summary>
	public class UmsatzsteuerIDArt : EnumWrapper
	{
		private UmsatzsteuerIDArt(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static UmsatzsteuerIDArt GetByID(int id)
		{
			return (UmsatzsteuerIDArt)EnumWrapper.GetByID(typeof(UmsatzsteuerIDArt), id);
		}

		public static UmsatzsteuerIDArt[] GetValues()
		{
			return (UmsatzsteuerIDArt[])EnumWrapper.GetValues(typeof(UmsatzsteuerIDArt));
		}

		/// <summary>Der Wert zur ID, wie sie in der Datenbank steht.</summary>
		public static explicit operator UmsatzsteuerIDArt(int id)
		{
			return GetByID(id);
		}

		public static readonly UmsatzsteuerIDArt UmsatzsteuerID = new UmsatzsteuerIDArt(0, "Umsatzsteuer-ID");
		public static readonly UmsatzsteuerIDArt NIT = new UmsatzsteuerIDArt(1, "NIT");
		public static readonly UmsatzsteuerIDArt Ausweis = new UmsatzsteuerIDArt(2, "Ausweis");
		public static readonly UmsatzsteuerIDArt Reisepass = new UmsatzsteuerIDArt(3, "Reisepass");
		public static readonly UmsatzsteuerIDArt AusländerKarte = new UmsatzsteuerIDArt(4, "Ausländerkarte");
		public static readonly UmsatzsteuerIDArt Sonstige = new UmsatzsteuerIDArt(5, "Sonstige");
	}
}
