/*
 * Wraps the three serial-number handling modes, with IDs 0, 1 and 2 and translated names, as
 * EnumWrapper instances.
 */
namespace WaWi.Artikel.Artikelstamm
{
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Globalization;

	/// <summary>
	/// Kodiert die Tabelle SerienNrVerw.
	/// Wird in der Artikelstammverwaltung als Kombobox-Box-Wert verwendet.
	/// </summary>
	public class SerienNrVerw: EnumWrapper
	{
		public static readonly SerienNrVerw Keine = new SerienNrVerw(0, Sprachtools.Translate("Keine"));
		public static readonly SerienNrVerw Verkauf = new SerienNrVerw(1, Sprachtools.Translate("Verkauf"));
		public static readonly SerienNrVerw LagerPlusVerkauf = new SerienNrVerw(2, Sprachtools.Translate("Lager+Verkauf"));


		/// <summary>
		/// The constructor is private, so only the three static instances are created.
		/// </summary>
		private SerienNrVerw(int id, string bez) : base(id, bez) { }

		/// <summary>
		/// Hides the base lookup and casts its result to this type.
		/// </summary>
		public new static SerienNrVerw GetByID(int val)
		{
			return (SerienNrVerw)EnumWrapper.GetByID(typeof(SerienNrVerw), val);
		}

		public new static SerienNrVerw[] GetValues()
		{
			return (SerienNrVerw[])EnumWrapper.GetValues(typeof(SerienNrVerw));
		}
	}
}
