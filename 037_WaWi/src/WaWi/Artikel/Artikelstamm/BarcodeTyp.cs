namespace WaWi.Artikel.Artikelstamm {
	/// <summary>
	/// Values are explicit integers; keep them unchanged if they are persisted or exchanged
	/// numerically.
	/// </summary>
	public enum BarcodeTyp {
		/// <summary>
		/// Zero is the default for an unset field.
		/// </summary>
		Unknown = 0,
		Codabar = 1,
		Code_39 = 2,
		Code_128 = 3,
		/// <summary>Barcodetyp gemäß GS1 TecDoc S. 31 - Version 4.1</summary>
		GTIN_8 = 4,
		/// <summary>Barcodetyp (UPC-A) gemäß GS1 TecDoc S. 31 - Version 4.1</summary>
		GTIN_12 = 5,
		/// <summary>Barcodetyp (EAN-13) gemäß GS1 TecDoc S. 31 - Version 4.1</summary>
		GTIN_13 = 6,
	}
}
