using System;
using System.Globalization;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using PPS.Ressourcen.Mitarbeiter;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Strukturen;

namespace PPS.Ressourcen.Pool
{
	/// <summary>
	/// Fabrik für alle Instanzen für Poolressourcen.
	/// </summary>
	public abstract class PoolManager
	{
        public PoolManager()
        {
        }

        /// <summary>
        /// "Fabrikmethode" für Poolressourcen anhand ihrer ID.
        /// </summary>
        /// <param name="id">Die ID der Poolressource.</param>
        /// <returns>Eine Instanz der Poolressource.</returns>
        public static PoolBase CreatePool(int id)
        {
            // Id 0 never names a pool, so no database query is made and null is returned.
            if (id != 0)
            {
                PoolTyp t;
                try
                {
                    // Only an InvalidCastException is caught here; errors from int.Parse or from
                    // the connection reach the caller, which the picker's Validating handler turns
                    // into an error mark.
                    t = (PoolTyp)int.Parse(
                        User.Current.Datenbankverbindung.gettext(
                        "select pr.eTyp from PoolRessourcen pr join RessourcenHeader rh where pr.PoolID=" + id +
                        " and rh.RessourcenHeaderID = pr.RessourcenHeaderID"));
                }
                catch (InvalidCastException)
                {
                    return null;
                }
                // Every type other than LohnPool is built as a Maschinenpool.
                if (t == PoolTyp.LohnPool)
                {
                    return CreateLohnpool(id);
                }
                else
                {
                    return CreateMaschinenpool(id);
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// "Fabrikmethode" für Poolressourcen anhand ihrer Nummer.
        /// </summary>
        /// <param name="nummer">Die Nummer der Poolressource.</param>
        /// <returns>Eine Instanz der Poolressource.</returns>
        public static PoolBase CreatePool(string nummer)
        {
            // Nur numerische Nummern in die Abfrage übernehmen.
            long nummerWert;
            // Only text that parses as a whole number reaches the query; anything else, including
            // empty or null text, yields null.
            if (!long.TryParse(nummer, NumberStyles.Integer, CultureInfo.InvariantCulture, out nummerWert))
            {
                return null;
            }
            // Id der Poolressource aus der DB holen.
                int id = 0;
                try
                {
                    // The header type restricts the match to machine and worker pools, so a
                    // resource of another type with the same number is not found.
                    id = int.Parse(User.Current.Datenbankverbindung.gettext(
                        "select pr.PoolId " +
                        "from PoolRessourcen pr " +
                        "join RessourcenHeader rh " +
                        "where rh.aNummer=" + nummerWert.ToString(CultureInfo.InvariantCulture) +
                        " and (rh.TypID =" + (int)(EnumWrapper)StrukturTyp.Maschinenpool +
                        " or rh.TypID = " + (int)(EnumWrapper)StrukturTyp.Arbeitskraftpool +
                        ") and rh.RessourcenHeaderID = pr.RessourcenHeaderID"));
                }
                catch (InvalidCastException)
                {
                    return null;
                }
                // The number is resolved to an id first, so building the typed instance always
                // goes through the id-based lookup.
                return CreatePool(id);
        }

        /// <summary>
        /// Instanziert eine Lohnpool.
        /// </summary>
        /// <param name="id">Die ID der Lohnpool.</param>
        /// <returns></returns>
        private static Lohnpool CreateLohnpool(int id)
        {
            return new Lohnpool(id);
        }

        /// <summary>
        /// Instanziert einen Maschinenpool.
        /// </summary>
        /// <param name="id">Die ID des Maschinenpool.</param>
        /// <returns></returns>
        private static Maschinenpool CreateMaschinenpool(int id)
        {
            return new Maschinenpool(id);
        }
    }
}
