using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using WindowsControlLibrary.Globalization;

using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary;
using FiBuModul.Base;
using GeschäftspartnerModul;

namespace LieferantenModul
{
    /// <summary>
    /// A business partner fixed to the supplier type, with an optional static cache of loaded
    /// instances.
    /// </summary>
    public class Lieferant : GeschäftspartnerModul.Geschäftspartner
    {
        /// <summary>
        /// Hashtable für die einzelnen Lieferanten Objekte wenn sie gecacht werden
        /// </summary>
        private static System.Collections.Hashtable ht_cacheLieferanten;    // die einzelnen Lieferanten

        /// <summary>
        /// setzt wie es bestätigt wird den Lieferantentyp auf "Lieferant"
        /// </summary>
        public override GeschäftspartnerTyp Typ
        {
            get
            {
                // ist auf Lieferant zu setzen
                return GeschäftspartnerTyp.Lieferant;
            }
        }

        /// <summary>
        /// get und setter für die CacheDataFromDB_Lieferanten
        /// Bei einem setzen werden die evtl bereits gecachten Daten gelöscht wenn false
        /// bei true wird ein cache aufgebaut
        /// </summary>
        public static bool CacheDataFromDB_Lieferanten
        {
            get
            {
                // Caching is on exactly when the table exists; switching it off discards every
                // cached supplier.
                return !(ht_cacheLieferanten == null);
            }
            set
            {
                if(!value && ht_cacheLieferanten!=null)
                {
                    // den cache abbauen
                    ht_cacheLieferanten = null;
                }
                else
                    if(value && ht_cacheLieferanten==null)
                {
                    // den cache aufbauen
                    ht_cacheLieferanten = new System.Collections.Hashtable();
                }
            }
        }

        /// <summary>
        /// die Konstruktur für den Lieferanten
        /// ändert die Hashtable wenn die CacheOption aktiviert wurde und der Lieferant noch nicht vorhanden ist.
        /// </summary>
        public static Lieferant GetLieferant(int lieferantID)
        {
            // With caching off, every call loads a new instance from the database.
            if(ht_cacheLieferanten==null)
            {
                return new Lieferant(lieferantID);    // kein Caching aktiviert
            }
            else
                if(ht_cacheLieferanten.ContainsKey(lieferantID))
            {
                // A cached instance is shared, so changes made through one caller are seen by all
                // later callers of the same ID.
                return (Lieferant)ht_cacheLieferanten[lieferantID];
            }

            // die Daten laden vom Server
            Lieferant Lieferantchen = new Lieferant(lieferantID);

            // abspeichern
            if (ht_cacheLieferanten != null && !ht_cacheLieferanten.ContainsKey(lieferantID))
                ht_cacheLieferanten.Add(lieferantID, Lieferantchen);

            // und zurückgeben
            return Lieferantchen;
        }

        public static int[] GetAlleLieferantenIDs(bool archivierteAusblenden)
        {
            List<Int32> ints = new List<Int32>();

            DB_Connection cn = User.Current.Datenbankverbindung;
            // kundenid>2 leaves out the lowest IDs, and the type filter keeps partners that are
            // suppliers only or both; with archivierteAusblenden set, archived ones are skipped.
            using (IDataReaderEx rdr = cn.getResultReaderEx("SELECT DISTINCT kundenid FROM kunden WHERE kundenid>2 AND etyp=2"
                        + " AND eLieferantenTyp IN (" + ((EnumWrapper)LieferantenTyp.Lieferant).ID + "," + ((EnumWrapper)LieferantenTyp.Beides).ID
                        + (archivierteAusblenden ? ") AND barchiv=0" : ")")))
                while (rdr.Read())
                    ints.Add(rdr.GetInt32("kundenid"));

            return ints.ToArray();
        }

        public Lieferant(int lieferantID) : base(lieferantID, GeschäftspartnerTyp.Lieferant) { }

        public Lieferant() : base(GeschäftspartnerTyp.Lieferant) { }



        /// <summary>
        /// An unknown number gives a supplier built with ID -1 rather than null, so callers must
        /// check the ID.
        /// </summary>
        public static new Lieferant LieferantLaden(int lieferantennummer)
        {
            string lieferantennummmerstr = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT kundenid FROM kunden WHERE nummer="+lieferantennummer+" AND etyp="+(int)(EnumWrapper)GeschäftspartnerTyp.Lieferant);
            
            if (lieferantennummmerstr==null)
                return new Lieferant(-1);
            else
                return new Lieferant(int.Parse(lieferantennummmerstr));
        }

        public override bool QueryEditmode()
        {
            try
            {
                if (rowLocker.QueryEditmode())
                {
                    // Once the row lock is held, the data is reloaded so editing starts from the
                    // current database state and not from an old copy.
                    this.Load(ID, GeschäftspartnerTyp.Lieferant);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (EditmodeFailedException e)
            {
                throw new System.ApplicationException(Sprachtools.Translate("Der {0} kann nicht bearbeitet werden da er bereits von {1} bearbeitet wird",((EnumWrapper)geschäftspartnerTyp).Bezeichnung, e.User.VollName));
            }
        }

        //static method to Convert Lieferant name to Lieferant id
        public static int IDZuBezeichnung(string Bez)
        {
            Benutzerverwaltung.User user = Benutzerverwaltung.User.Current;
            DB_Connection dbConn = user.Datenbankverbindung;
            try
            {
                // Same escaping as the group lookup; when several suppliers share the company
                // name, only the first row read is returned, and -1 means none was found.
                string bezSql = (Bez ?? "").Replace("\\", "\\\\").Replace("'", "''");
                using (IDataReaderEx drEx = dbConn.getResultReaderEx("select KundenID from Kunden where aFirm1='" + bezSql + "' and eTyp=" + (int)(EnumWrapper)GeschäftspartnerTyp.Lieferant))
                    return !drEx.Read() ? -1 : drEx.GetInt32("KundenID");
            }
            catch (Exception)
            {
                // Any database error is rethrown as an ApplicationException that names the
                // looked-up company name.
                throw new ApplicationException("Fehler beim ermitteln der LieferantID zu Lieferant " + Bez + " aufgetreten.");
            }
        }

    }
}
