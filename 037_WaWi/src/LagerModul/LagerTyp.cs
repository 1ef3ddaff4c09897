using WindowsControlLibrary.Base;
using System;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;

namespace LagerModul
{
	/// <summary>
	/// Aufzählung für Lagertypen.<br/>
	/// <b>Hint:</b> Die Konstanten, die mit <i>Mitarbeiter</i> beginnen sind keine richtigen Lagertypen
	/// </summary>
	/// <remarks>
	/// <para>Da diese Klasse derzeit als <b>Enum</b> eingesetzt wird, dürfen keine neuen Bezeichnungen, sondern nur am Ende (!) neue Werte hinzugefügt werden</para>
	/// </remarks>
	public class LagerTyp : EnumWrapper
	{
		/// <summary>
		/// Privater Konstruktor
		/// </summary>
		/// <param name="id">ID</param>
		/// <param name="bez">Bezeichung</param>
		private LagerTyp(int id, string bez)
			: base(id, bez)
		{
		}

        /// <summary>
        /// ID -> Objekt
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static LagerTyp GetByID(int val)
        {
            // Returns whatever the base lookup yields for an unknown ID, cast to LagerTyp.
            return (LagerTyp)EnumWrapper.GetByID(typeof(LagerTyp), val);
        }

		/// <summary>
		/// Gibt alle Lagertypen zurück
		/// </summary>
		/// <returns></returns>
		public static new LagerTyp[] GetValues()
		{
			// Lists only the static instances declared in this class.
			return (LagerTyp[])EnumWrapper.GetValues(typeof(LagerTyp));
		}

		/// <summary>
		/// Hilfslager
		/// </summary>
		public static readonly LagerTyp Hilfslager = new LagerTyp(-1, "Hilfslager");

		/// <summary>
		/// Normales Lager
		/// </summary>
		public static readonly LagerTyp Normal = new LagerTyp(0, "Normal");

		/// <summary>
		/// Wareneingangslager
		/// </summary>
		public static readonly LagerTyp Wareneingangslager = new LagerTyp(1, "Wareneingangslager");

		/// <summary>
		/// Inventurlager
		/// </summary>
		public static readonly LagerTyp Inventurlager = new LagerTyp(2, "Inventurlager");

		/// <summary>
		/// Warenausgangslager
		/// </summary>
		public static readonly LagerTyp Warenausgangslager = new LagerTyp(3, "Warenausgangslager");

        /// <summary>
        /// Reparaturlager
        /// </summary>
        public static readonly LagerTyp Reparaturlager = new LagerTyp(4, "Reparaturlager");

        /// <summary>
        /// IDs are stored values and must stay stable; new types are only added with the next
        /// higher ID.
        /// </summary>
        public static readonly LagerTyp Konsignationslager = new LagerTyp(5, "Konsignationslager");
        /// <summary>
        /// GetBestandUndKBS sums this type separately as customer-supplied stock (kbs).
        /// </summary>
        public static readonly LagerTyp Kundenbeistelllager = new LagerTyp(6, "Kundenbeistelllager");
        public static readonly LagerTyp Lieferantenbeistelllager = new LagerTyp(7, "Lieferantenbeistelllager");
    }
}
