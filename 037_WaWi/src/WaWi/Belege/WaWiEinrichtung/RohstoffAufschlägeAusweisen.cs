/*
 * Defines four fixed options, with ids 0 to 3, for where surcharges are shown: purchase and sale,
 * purchase only, sale only, or never; lookup by id and the full list are delegated to the base
 * class and cast back to this type.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;


namespace WaWi.Belege.WaWiEinrichtung
{
	public class RohstoffAufschlägeAusweisen : EnumWrapper
	{
		/// <summary>
		/// Private, so the four static fields below are the only instances.
		/// </summary>
		private RohstoffAufschlägeAusweisen(int id, string bez) : base(id, bez) { }

		public static RohstoffAufschlägeAusweisen GetByID(int val)
		{
			return (RohstoffAufschlägeAusweisen)EnumWrapper.GetByID(typeof(RohstoffAufschlägeAusweisen), val);
		}

		public static RohstoffAufschlägeAusweisen[] GetValues()
		{
			return (RohstoffAufschlägeAusweisen[])EnumWrapper.GetValues(typeof(RohstoffAufschlägeAusweisen));
		}

		/// <summary>
		/// Labels are translated once, when these static fields are initialized.
		/// </summary>
		public static readonly RohstoffAufschlägeAusweisen EinkaufUndVerkauf = new RohstoffAufschlägeAusweisen(0, Sprachtools.Translate("Ein- und Verkauf"));
		public static readonly RohstoffAufschlägeAusweisen Einkauf = new RohstoffAufschlägeAusweisen(1, Sprachtools.Translate("Einkauf"));
		public static readonly RohstoffAufschlägeAusweisen Verkauf = new RohstoffAufschlägeAusweisen(2, Sprachtools.Translate("Verkauf"));
		public static readonly RohstoffAufschlägeAusweisen NichtAusweisen = new RohstoffAufschlägeAusweisen(3, Sprachtools.Translate("Nie ausweisen"));
	}
}
