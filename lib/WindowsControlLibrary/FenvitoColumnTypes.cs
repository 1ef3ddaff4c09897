namespace WindowsControlLibrary
{
	/// <summary>
	/// How a column of a FenvitoListView is compared when the user sorts by it (the older masks' names).
	/// </summary>
	public enum FenvitoColumnTypes
	{
		// sorted as text
		EditFixed,
		FenvitoString,
		IgnoreEmpty,
		ltEnumwrapper,
		ltString,
		String,
		STRING,
		Strings,
		Text,

		// sorted by text with the numbers in it compared as numbers
		AlphaNumerics,
		AlphaNumerisch,
		SEMI_NUMERIC,

		// sorted as numbers
		Currency,
		Decimal,
		Decimal4Positiv,
		Decimals,
		Double,
		Int,
		Int32,
		Integer,
		ltDouble,
		ltNKS,
		Number,
		Numeric,
		Währung,
		Zahl,

		// sorted as dates
		Date,
		Datum
	}
}
