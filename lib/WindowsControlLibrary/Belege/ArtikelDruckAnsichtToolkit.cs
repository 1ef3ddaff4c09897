namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Die Beschriftungen der Positionsfelder zur Druckeinstellung im Belegtyp (der Positionsdialog zeigt sie).
	/// </summary>
	public static class ArtikelDruckAnsichtToolkit
	{
		/// <summary>
		/// Das Fälligkeitsdatum heißt wie in <see cref="BelegeToolkit.FälligkeitsdatumMitArtikelBez"/> (ohne Artikel),
		/// der zugeordnete Geschäftspartner "Geschäftspartner"; andere Felder haben keine eigene Beschriftung
		/// ("": die Maske blendet das Feld aus).
		/// </summary>
		public static string BelegSpezifischeBezeichnung(this ArtikelDruckAnsicht feld, BelegTyp typ)
		{
			if (feld == ArtikelDruckAnsicht.ZugeordneterGeschäftspartner)
				return "Geschäftspartner";
			if (feld != ArtikelDruckAnsicht.Fälligkeitsdatum)
				return "";
			if (BelegTypen.IsEinkaufbeleg(typ))
				return "Liefertermin";
			if (BelegTypen.IsRechnungsbeleg(typ) || BelegTypen.IsGutschriftbeleg(typ))
				return "Fälligkeitsdatum";
			return "Lieferdatum";
		}
	}
}
