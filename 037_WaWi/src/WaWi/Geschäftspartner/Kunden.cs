/*
 * Represents a customer as a Geschäftspartner whose type is fixed to Kunde in both constructors
 * and in Typ. QueryEditmode locks the row and reloads it, and KundeLaden finds a customer by its
 * number.
 */
using WindowsControlLibrary;
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Geschäftspartner
{
    public class Kunden : Geschäftspartner
    {
        #region Konstruktoren
        public Kunden()
            : base(GeschäftspartnerTyp.Kunde)
        { }

        public Kunden(int KundenID)
            : base(KundenID, GeschäftspartnerTyp.Kunde)
        { }

        #endregion Konstruktoren

        #region Eigenschaften

        public override GeschäftspartnerTyp Typ
        {
            get { return GeschäftspartnerTyp.Kunde; }
        }

        #endregion Eigenschaften

        #region Methoden

        public override bool QueryEditmode()
        {
            try
            {
                // The record is reloaded by its ID only when the lock is granted, so editing
                // starts from the stored state; a refused lock returns false.
                if (rowLocker.QueryEditmode())
                {
                    Load(ID, GeschäftspartnerTyp.Kunde);
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException e)
            {
                // A lock held by another user is reported with the type's description and that
                // user's full name.
                throw new ApplicationException(Sprachtools.Translate("Der {0} kann nicht bearbeitet werden da er bereits von {1} bearbeitet wird",
                                            geschäftspartnerTyp.Bezeichnung, e.User.VollName));
            }
        }

        #region Laden-Methoden

        public static Kunden KundeLaden(int Kundennummer)
        {
            // The query matches both Nummer and eTyp. When no row matches, Kunden(-1) is returned
            // instead of null.
            object oId = User.Current.Datenbankverbindung.getScalar("SELECT KundenID FROM kunden WHERE Nummer=" + Kundennummer + " AND eTyp=" + ((int)GeschäftspartnerTyp.Kunde), System.Array.Empty<Parameter>());
            return oId == null ? new Kunden(-1) : new Kunden(Convert.ToInt32(oId));
        }

        #endregion Laden-Methoden
        #endregion Methoden
    }
}
