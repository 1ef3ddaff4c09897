/*
 * Declares the Beistellartikel object types and the barcode symbologies, with Unknown as default.
 */
namespace ArtikelModul
{
	public enum BeistellartikelObjektTyp
	{
		LBS,
		HalbzeugZurück
	}

	public enum BarcodeTyp
	{
		Unknown,
		Codabar,
		Code_39,
		Code_128,
		GTIN_8,
		GTIN_12,
		GTIN_13
	}
}
