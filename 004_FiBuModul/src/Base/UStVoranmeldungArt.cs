/*
 * Defines the kinds of advance VAT return as EnumWrapper instances with IDs 0 to 2 (monthly,
 * quarterly, yearly), whose labels pass through Sprachtools.Translate when the type initializes;
 * GetByID and GetValues cast what the EnumWrapper base returns for this type.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Base
{
	/// <summary>
	/// Bezeichnet die Art der Umsatzsteuer-Voranmeldung.
	/// </summary>
	public class UStVoranmeldungArt: EnumWrapper
	{
		/// <summary>
		/// Being private, this keeps the static fields below the only instances.
		/// </summary>
		private UStVoranmeldungArt(int id, string bez): base(id, bez) {}

		public static UStVoranmeldungArt GetByID(int val)
		{
			return (UStVoranmeldungArt)EnumWrapper.GetByID(typeof(UStVoranmeldungArt), val);
		}
		public static UStVoranmeldungArt[] GetValues()
		{
			return (UStVoranmeldungArt[])EnumWrapper.GetValues(typeof(UStVoranmeldungArt));
		}

		public static UStVoranmeldungArt Monatliche  = new UStVoranmeldungArt(0, Sprachtools.Translate("Monatlich"));
		public static UStVoranmeldungArt Vierteljährliche = new UStVoranmeldungArt(1, Sprachtools.Translate("Vierteljährlich"));
		public static UStVoranmeldungArt Jährliche  = new UStVoranmeldungArt(2, Sprachtools.Translate("Jährlich"));
	}
}
