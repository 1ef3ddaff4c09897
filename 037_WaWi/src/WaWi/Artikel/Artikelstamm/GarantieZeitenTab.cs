/*
 * Converts a warranty length in days to a value with a unit and back, using 7, 30 and 365 days per
 * week, month and year; the three units are fixed EnumWrapper instances with translated names.
 */
namespace WaWi.Artikel.Artikelstamm
{
	using System;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Globalization;

	/// <summary>
	/// A value paired with its unit, as produced by GetGarantieZeit.
	/// </summary>
	public class GarantieZeit
	{
		public int Value;
		public GarantieZeitEinheit Einheit;
	}


	/// <summary>
	/// Wird in der Artikelstammverwaltung als Kombobox-Box-Wert verwendet.
	/// </summary>
	public class GarantieZeitEinheit : EnumWrapper
	{
		public static readonly GarantieZeitEinheit Wochen = new GarantieZeitEinheit(1, Sprachtools.Translate("Wochen"));
		public static readonly GarantieZeitEinheit Monate = new GarantieZeitEinheit(2, Sprachtools.Translate("Monate"));
		public static readonly GarantieZeitEinheit Jahre = new GarantieZeitEinheit(3, Sprachtools.Translate("Jahre"));


		/// <summary>
		/// Tries years, then months, then weeks: 730 gives 2 years, 60 gives 2 months, 10 gives 1
		/// week because the remaining 3 days are cut off, and 0 gives 0 years.
		/// </summary>
		public static GarantieZeit GetGarantieZeit(int tage)
		{
			GarantieZeit WZeit = new GarantieZeit();
			if (tage % 365 == 0) { WZeit.Value = tage / 365; WZeit.Einheit = GarantieZeitEinheit.Jahre; }
			else if (tage % 30 == 0) { WZeit.Value = tage / 30; WZeit.Einheit = GarantieZeitEinheit.Monate; }
			else { WZeit.Value = tage / 7; WZeit.Einheit = GarantieZeitEinheit.Wochen; }
			return WZeit;
		}

		/// <summary>
		/// Inverse of GetGarantieZeit: 12 months give 360 days; any unit other than the three
		/// instances throws.
		/// </summary>
		public static int GetGarantieTage(int wert, GarantieZeitEinheit einheit)
		{
			if (einheit == Wochen) return wert * 7;
			if (einheit == Monate) return wert * 30;
			if (einheit == Jahre) return wert * 365;
			throw new ArgumentException();
		}


		/// <summary>
		/// The constructor is private, so only the three static instances are created.
		/// </summary>
		private GarantieZeitEinheit(int id, string bez) : base(id, bez) { }

		/// <summary>
		/// Hides the base lookup and casts its result to this type.
		/// </summary>
		public new static GarantieZeitEinheit GetByID(int val)
		{
			return (GarantieZeitEinheit)EnumWrapper.GetByID(typeof(GarantieZeitEinheit), val);
		}

		public new static GarantieZeitEinheit[] GetValues()
		{
			return (GarantieZeitEinheit[])EnumWrapper.GetValues(typeof(GarantieZeitEinheit));
		}
	}
}
