using System.Drawing.Imaging;

namespace FormularModul
{
	/// <summary>
	/// Hilfen für Barcode-Grafiken (von WaWi.Artikel.Artikelstamm.BarcodeHelper gerufen).
	/// </summary>
	public class BarcodeHelper
	{
		/// <summary>
		/// Der Bild-Encoder für den MIME-Typ (z.B. "image/png"), null wenn es keinen gibt.
		/// </summary>
		public static ImageCodecInfo GetEncoderInfo(string mimeType)
		{
			foreach (ImageCodecInfo info in ImageCodecInfo.GetImageEncoders())
			{
				if (info.MimeType == mimeType)
					return info;
			}
			return null;
		}
	}
}
