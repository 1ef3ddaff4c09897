using Fenvito;

using DatabaseLibrary.Base;

namespace LagerModul
{
	/// <summary>
	/// Aufzählungstyp für die Suche nach Seriennummern bzw. Chargennummern
	/// </summary>
	public class SerialSuchArt : WindowsControlLibrary.Base.EnumWrapper
	{
		/// <summary>
		/// Privater Konstruktor
		/// </summary>
		/// <param name="id">ID</param>
		/// <param name="bez">Bezeichung</param>
		private SerialSuchArt(int id, string bez)
			: base(id, bez)
		{ }

		/// <summary>
		/// Gibt alle Suchtypen zurück
		/// </summary>
		/// <returns></returns>
		public static new SerialSuchArt[] GetValues()
		{
			// Lists only the static instances declared in this class.
			return (SerialSuchArt[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(SerialSuchArt));
		}

		/// <summary>
		/// These fields are not readonly, so the instances can be reassigned at run time.
		/// </summary>
		public static SerialSuchArt AlleFelder = new SerialSuchArt(0, "Alle Felder");
   
        public static SerialSuchArt Seriennummer = new SerialSuchArt(1, "Seriennummer");
       
        public static SerialSuchArt Chargennummer = new SerialSuchArt(2, "Chargennummer");

        public static SerialSuchArt Zeichnungsnummer = new SerialSuchArt(3, "Zeichnungsnummer");
    }

	/// <summary>
	/// Aufzählungstyp für den Ort der Seriennummern- bzw. Chargennummernsuche
	/// </summary>
	public class SerialSuchOrt : WindowsControlLibrary.Base.EnumWrapper
	{
		// Für Ausgabe
		public readonly string Singular;

		/// <summary>
		/// Privater Konstruktor
		/// </summary>
		/// <param name="val">ID</param>
		/// <param name="bez">Bezeichung</param>
		/// <param name="singular">Singularbezeichnung</param>
		private SerialSuchOrt(int val, string bez, string singular)
			: base(val, bez)
		{
			// Singular name used when output refers to a single document of this place.
			Singular = singular;
		}

		/// <summary>
		/// Gibt alle Ortstypen zurück
		/// </summary>
		/// <returns></returns>
		public static new SerialSuchOrt[] GetValues()
		{
			return (SerialSuchOrt[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(SerialSuchOrt));
		}

		/// <summary>
		/// Einkaufsbelege
		/// </summary>
		public static readonly SerialSuchOrt Einkaufsbelege = new SerialSuchOrt(1, "Bestellungen", "Bestellung");

		/// <summary>
		/// Verkaufsbelege
		/// </summary>
		public static readonly SerialSuchOrt Verkaufsbelege = new SerialSuchOrt(2, "Aufträge", "Auftrag");

		/// <summary>
		/// Inventuren
		/// </summary>
		public static readonly SerialSuchOrt Inventuren = new SerialSuchOrt(3, "Inventuren", "Inventur");

		/// <summary>
		/// Lager
		/// </summary>
		public static readonly SerialSuchOrt Lager = new SerialSuchOrt(4, "Lager", "Lager");

		/// <summary>
		/// Stücklisten
		/// </summary>
		public static readonly SerialSuchOrt Stücklisten = new SerialSuchOrt(5, "Stücklisten", "Stückliste");

        /// <summary>
        /// Fertigungsaufträge
        /// </summary>
        public static readonly SerialSuchOrt Fertigungsaufträge = new SerialSuchOrt(6, "Fertigungsauträge", "FA");
}
}
