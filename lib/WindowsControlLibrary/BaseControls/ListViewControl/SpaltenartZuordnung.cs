namespace WindowsControlLibrary.BaseControls.ListViewControl
{
	/// <summary>
	/// Maps the column types of the masks onto the kind of comparison used for sorting.
	/// </summary>
	public static class SpaltenartZuordnung
	{
		public static Spaltenart Art(ZephirColumnTypes Typ)
		{
			switch (Typ)
			{
				case ZephirColumnTypes.Empty:
				case ZephirColumnTypes.Hidden:
				case ZephirColumnTypes.NoSorting:
				case ZephirColumnTypes.Undefiniert:
				case ZephirColumnTypes.Unknown:
					return Spaltenart.Keine;
				case ZephirColumnTypes.AlphaFloatingPointer:
				case ZephirColumnTypes.AlphaNoInt:
				case ZephirColumnTypes.Alphanumeric:
				case ZephirColumnTypes.AlphaNumeric:
				case ZephirColumnTypes.AlphaNumericWithSorting:
				case ZephirColumnTypes.Alphanumerisch:
				case ZephirColumnTypes.STRING_INTEGER:
				case ZephirColumnTypes.StringAsNumber:
				case ZephirColumnTypes.ZSortAlphaNum:
					return Spaltenart.AlphaNumerisch;
				case ZephirColumnTypes.Accounting:
				case ZephirColumnTypes.Belegnummer:
				case ZephirColumnTypes.Betrag:
				case ZephirColumnTypes.ChVchBtr:
				case ZephirColumnTypes.Currency:
				case ZephirColumnTypes.currency:
				case ZephirColumnTypes.CurrencyColumnType:
				case ZephirColumnTypes.CurrencyNeg:
				case ZephirColumnTypes.Decimal:
				case ZephirColumnTypes.DECIMAL:
				case ZephirColumnTypes.Decimal1:
				case ZephirColumnTypes.DecimalNumbers:
				case ZephirColumnTypes.DecimalUpdown:
				case ZephirColumnTypes.Double:
				case ZephirColumnTypes.DOUBLE:
				case ZephirColumnTypes.Double2:
				case ZephirColumnTypes.DoubleEinzelpreis:
				case ZephirColumnTypes.Doubleetc2:
				case ZephirColumnTypes.DoubleNullable:
				case ZephirColumnTypes.DoubleType:
				case ZephirColumnTypes.FA:
				case ZephirColumnTypes.Float:
				case ZephirColumnTypes.FLOAT:
				case ZephirColumnTypes.float2End:
				case ZephirColumnTypes.FloatValue:
				case ZephirColumnTypes.Ganzzahl:
				case ZephirColumnTypes.GKF:
				case ZephirColumnTypes.Gleitkommazahl:
				case ZephirColumnTypes.Identifier:
				case ZephirColumnTypes.InitInt:
				case ZephirColumnTypes.InitNumberClear:
				case ZephirColumnTypes.Int:
				case ZephirColumnTypes.INT:
				case ZephirColumnTypes.int0:
				case ZephirColumnTypes.Int32:
				case ZephirColumnTypes.IntBox:
				case ZephirColumnTypes.Integer:
				case ZephirColumnTypes.integer:
				case ZephirColumnTypes.INTEGER:
				case ZephirColumnTypes.IntegerNullable:
				case ZephirColumnTypes.IntEmpty:
				case ZephirColumnTypes.Interval:
				case ZephirColumnTypes.INTERVAL:
				case ZephirColumnTypes.IntRange:
				case ZephirColumnTypes.IntWhole:
				case ZephirColumnTypes.InvoiceNumber:
				case ZephirColumnTypes.Kurzzahl:
				case ZephirColumnTypes.Long:
				case ZephirColumnTypes.Menge:
				case ZephirColumnTypes.Mengenspalte:
				case ZephirColumnTypes.Money:
				case ZephirColumnTypes.MONEY:
				case ZephirColumnTypes.NKSetc0:
				case ZephirColumnTypes.NKSZahl:
				case ZephirColumnTypes.Num:
				case ZephirColumnTypes.Number:
				case ZephirColumnTypes.number:
				case ZephirColumnTypes.NUMBER:
				case ZephirColumnTypes.NumberCommaSeperated:
				case ZephirColumnTypes.NUMERIC:
				case ZephirColumnTypes.Numeric:
				case ZephirColumnTypes.NumericBox:
				case ZephirColumnTypes.NumericColumnType:
				case ZephirColumnTypes.NumericCompareFormatedText:
				case ZephirColumnTypes.NumericInt:
				case ZephirColumnTypes.Numerisch:
				case ZephirColumnTypes.Nummer:
				case ZephirColumnTypes.NummerMax:
				case ZephirColumnTypes.OtherNumber:
				case ZephirColumnTypes.Price:
				case ZephirColumnTypes.Real:
				case ZephirColumnTypes.SingleRightAligned:
				case ZephirColumnTypes.TagNummer:
				case ZephirColumnTypes.TDecmial:
				case ZephirColumnTypes.TInt:
				case ZephirColumnTypes.Wert:
				case ZephirColumnTypes.WertEinheit:
				case ZephirColumnTypes.Whole:
				case ZephirColumnTypes.Währung:
				case ZephirColumnTypes.Zahl:
				case ZephirColumnTypes.ZahlRechtsbündig:
				case ZephirColumnTypes.ZephirNumber:
				case ZephirColumnTypes.ZephirNumeric:
				case ZephirColumnTypes.ZephirPrice:
				case ZephirColumnTypes.ZNZahl:
					return Spaltenart.Zahl;
				case ZephirColumnTypes.Date:
				case ZephirColumnTypes.DATE:
				case ZephirColumnTypes.DateBox:
				case ZephirColumnTypes.DateType:
				case ZephirColumnTypes.datum:
				case ZephirColumnTypes.Datum:
				case ZephirColumnTypes.DATUM:
				case ZephirColumnTypes.Datumsspalte:
				case ZephirColumnTypes.InitDate:
				case ZephirColumnTypes.n_Sortierung_Datum:
				case ZephirColumnTypes.ZDatum:
				case ZephirColumnTypes.ZeitraumDatum:
				case ZephirColumnTypes.ZephirData_yyyyMMdd:
					return Spaltenart.Datum;
				case ZephirColumnTypes.DateTime:
				case ZephirColumnTypes.DatumZeit:
				case ZephirColumnTypes.ZephirDateYmdOptionalTime:
					return Spaltenart.DatumZeit;
				case ZephirColumnTypes.Time:
				case ZephirColumnTypes.ZephirTime:
					return Spaltenart.Zeit;
				default:
					return Spaltenart.Text;
			}
		}

		public static Spaltenart Art(FenvitoColumnTypes Typ)
		{
			switch (Typ)
			{
				case FenvitoColumnTypes.AlphaNumerics:
				case FenvitoColumnTypes.AlphaNumerisch:
				case FenvitoColumnTypes.SEMI_NUMERIC:
					return Spaltenart.AlphaNumerisch;
				case FenvitoColumnTypes.Currency:
				case FenvitoColumnTypes.Decimal:
				case FenvitoColumnTypes.Decimal4Positiv:
				case FenvitoColumnTypes.Decimals:
				case FenvitoColumnTypes.Double:
				case FenvitoColumnTypes.Int:
				case FenvitoColumnTypes.Int32:
				case FenvitoColumnTypes.Integer:
				case FenvitoColumnTypes.ltDouble:
				case FenvitoColumnTypes.ltNKS:
				case FenvitoColumnTypes.Number:
				case FenvitoColumnTypes.Numeric:
				case FenvitoColumnTypes.Währung:
				case FenvitoColumnTypes.Zahl:
					return Spaltenart.Zahl;
				case FenvitoColumnTypes.Date:
				case FenvitoColumnTypes.Datum:
					return Spaltenart.Datum;
				default:
					return Spaltenart.Text;
			}
		}
	}
}
