/*
 * Represents a customer as a business partner whose type is fixed to Kunde, which both
 * constructors pass to the base class. KundeLaden turns a customer number into an instance by
 * first looking up the internal ID. QueryEditmode takes the row lock before editing, then reloads
 * the record.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using FiBuModul.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace KundenModul
{
	/// <summary>
	/// Datenklasse für Kunden
	/// </summary>
	public class Kunden : GeschäftspartnerModul.Geschäftspartner
	{
        public override FiBuModul.Base.GeschäftspartnerTyp Typ
        {
            get { return FiBuModul.Base.GeschäftspartnerTyp.Kunde; }
        }

		public Kunden(int kundenID) : base(kundenID, GeschäftspartnerTyp.Kunde){}

		public Kunden() : base(GeschäftspartnerTyp.Kunde) {}


        /// <summary>
        /// Eine Instanz von Kunden mit der übergebenen Kundennummer erzeugen
        /// </summary>
        /// <param name="kundennummer">Nummer des zu ladenden Kunden</param>
        /// <returns>Kundeninstanz</returns>
        public static Kunden KundeLaden(int kundennummer)
        {
            string kundenid = User.Current.Datenbankverbindung.gettext("SELECT kundenid FROM kunden WHERE nummer=" + kundennummer+" AND etyp="+(int)GeschäftspartnerTyp.Kunde);
            // If no ID comes back for the number, an instance with ID -1 is returned rather than
            // an exception being thrown.
            if (kundenid == null)
                return new Kunden(-1);
            return new Kunden(int.Parse(kundenid));
        }


        public override bool QueryEditmode()
        {
            try
            {
                if (rowLocker.QueryEditmode())
                {
                    // The data is reloaded only after the lock succeeds, so editing starts from
                    // the stored state rather than from values loaded earlier.
                    base.Load(this.ID, GeschäftspartnerTyp.Kunde);
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException ex)
            {
                // A lock conflict becomes a translated message naming the partner type and the
                // full name of the user who holds the lock.
                throw new System.ApplicationException(Sprachtools.Translate(
                    "Der {0} kann nicht bearbeitet werden da er bereits von {1} bearbeitet wird",
                    this.geschäftspartnerTyp.Bezeichnung, ex.User.VollName));
            }
        }
    }



}
