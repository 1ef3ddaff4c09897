using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace FormularModul
{
	/// <summary>
	/// Art eines Barcodes (Spalte eTyp der Tabelle barcode). Die IDs folgen der Reihenfolge der
	/// Auswahlliste im BarcodeForm (der gewählte Index ist die ID): Unbekannt, Code 39, Code 128,
	/// GTIN-8, GTIN-12, GTIN-13.
	/// </summary>
	public class BarcodeTyp : EnumWrapper
	{
		public static readonly BarcodeTyp Unknown = new BarcodeTyp(0, Sprachtools.Translate("Unbekannt"));
		public static readonly BarcodeTyp Code_39 = new BarcodeTyp(1, "Code-39");
		public static readonly BarcodeTyp Code_128 = new BarcodeTyp(2, "Code-128");
		/// <summary>Barcodetyp gemäß GS1 TecDoc S. 31 - Version 4.1</summary>
		public static readonly BarcodeTyp GTIN_8 = new BarcodeTyp(3, "GTIN-8 / EAN-8");
		/// <summary>Barcodetyp (UPC-A) gemäß GS1 TecDoc S. 31 - Version 4.1</summary>
		public static readonly BarcodeTyp GTIN_12 = new BarcodeTyp(4, "GTIN-12 / UPC-A");
		/// <summary>Barcodetyp (EAN-13) gemäß GS1 TecDoc S. 31 - Version 4.1</summary>
		public static readonly BarcodeTyp GTIN_13 = new BarcodeTyp(5, "GTIN-13 / EAN-13");

		private BarcodeTyp(int id, string bez) : base(id, bez)
		{
		}

		public static BarcodeTyp GetByID(int val)
		{
			return (BarcodeTyp)EnumWrapper.GetByID(typeof(BarcodeTyp), val);
		}

		public static new BarcodeTyp[] GetValues()
		{
			return (BarcodeTyp[])EnumWrapper.GetValues(typeof(BarcodeTyp));
		}
	}
}
