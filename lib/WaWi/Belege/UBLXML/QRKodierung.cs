using QRCoder;

namespace WaWi.Belege.UBLXML
{
	/// <summary>
	/// QR-Code einer Zeichenkette als PNG-Bild (für den Belegdruck der elektronischen Rechnung).
	/// </summary>
	public class QRKodierung
	{
		/// <summary>
		/// Die kodierte Zeichenkette
		/// </summary>
		public string Zeichenkette { get; private set; }

		/// <summary>
		/// Das Bild des QR-Codes als PNG (Bytes), wie es in die Bild-Spalte des Drucks geschrieben wird
		/// </summary>
		public byte[] BildListe { get; private set; }

		public QRKodierung(string zeichenkette)
		{
			Zeichenkette = zeichenkette;
			using (QRCodeGenerator generator = new QRCodeGenerator())
			using (QRCodeData daten = generator.CreateQrCode(zeichenkette ?? "", QRCodeGenerator.ECCLevel.M))
			{
				BildListe = new PngByteQRCode(daten).GetGraphic(4);
			}
		}
	}
}
