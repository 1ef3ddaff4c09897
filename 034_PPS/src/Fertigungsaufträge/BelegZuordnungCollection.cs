/*
 * Keeps a list of assignments between documents and one production order and loads it from the
 * database. GetBelegzuordnungenByFeAUID joins each assignment row to its order position, purchase
 * document and customer, builds a BelegZuordnung from each row, marks it as already stored and
 * adds it through Add. Add ignores entries the list already contains, while Remove and the indexer
 * throw translated exceptions for an absent entry or a bad index. BelegNummern is a separate
 * static query that returns the distinct document numbers of an order, each with its type's short
 * code in front.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Belege;

namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// Eine Zuordnungsliste der Beleganschnitte
    /// </summary>
    public class BelegZuordnungCollection
    {
        /// <summary>
        /// Privates Attribut zur Aufnahme der internen Liste
        /// </summary>
        private List<BelegZuordnung> liste;

        /// <summary>
        /// Anzahl der enthaltenen Belegzuordnungen
        /// </summary>
        public int Count {
            get
            {
                // The list is created in the constructor, and only there, so Count never reads a
                // null list.
                return this.liste.Count;
            }
        }
      
        /// <summary>
        /// Interne Liste die die Belegzuordnungen enthält
        /// </summary>
        private List<BelegZuordnung> ZuordnungListe
        {
            get
            {
                return this.liste;
            }
        }

        /// <summary>
        /// Erstellt eine Collection anhand der ID eines Fertigungsauftrages
        /// </summary>
        /// <param name="feauID">ID des Fertigunsgsauftrages</param>
        /// <returns>Qufuellte Collection</returns>
        public static BelegZuordnungCollection GetBelegzuordnungenByFeAUID(int feauID)
        {
            BelegZuordnungCollection zuordnungsListe = new BelegZuordnungCollection();

            string sql = "";
            // fabz.* supplies the amounts, IDs and ZuordnungID read below, and the joins add the
            // delivery deadline, document number and customer fields; because these are inner
            // joins, an assignment without a matching position, document or customer is left out.
            sql += "SELECT fabz.*, bap.dateLieferfrist, eb.belegnummer, kd.KundenID, kd.Nummer, kd.aFirm1 ";
            sql += "FROM feauftragbelegzuordnung fabz ";
            sql += "JOIN bestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID = fabz.BestellungArtikelPositionenID ";
            sql += "JOIN einkaufbeleg eb ON bap.bestellungID = eb.belegID ";
            sql += "JOIN kunden kd ON eb.geschaeftspartnerID = kd.kundenID ";
            sql += "WHERE fabz.FEAUftragID = " + feauID;

            // The using block disposes the reader even when a row fails to convert.
            using (IDataReaderEx datensatz = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (datensatz.Read())
                {
                    // Arguments are passed by position, so their order has to match the
                    // BelegZuordnung constructor.
                    BelegZuordnung bz = new BelegZuordnung(datensatz.GetInt32("bestellungArtikelPositionenID"),
                        WindowsControlLibrary.Misc.WE.GetWertEinheit(datensatz,"fpMenge"),
                        WindowsControlLibrary.Misc.WE.GetWertEinheit(datensatz,"fpMengeZusatz"),
                        datensatz.GetInt64("belegnummer"),
                        datensatz.GetInt32("wawiBelegID"),
                        datensatz.GetInt32("variantenID"),
                        datensatz.GetInt32("kundenID"),
                        datensatz.GetInt32("nummer"),
                        datensatz.GetString("aFirm1"),
                        datensatz.GetInt32("FeAuftragID"),
                        datensatz.GetFenvitoDate("dateLieferfrist"));
                    // Loaded entries are flagged as not new and get their stored key, which tells
                    // them apart from entries created in the interface.
                    bz.IsNew = false;
                    bz.ZuordnungID = datensatz.GetInt32("ZuordnungID");
                    // Add drops a row whose entry the list already contains, so equal entries
                    // appear only once.
                    zuordnungsListe.Add(bz);
                }
            }

            // With no matching rows, an empty collection is returned, never null.
            return zuordnungsListe;
        }

        /// <summary>
        /// Gibt die Belegnummern zurueck
        /// </summary>
        /// <param name="faID">Fertigungs ID</param>
        /// <returns></returns>
        public static List<string> BelegNummern(int faID)
        {
            List<string> liste = new List<string>();
            // DISTINCT over number and type lists a document with several assigned positions only
            // once; the same number with two different types gives two entries.
            string sql = "SELECT DISTINCT b.belegnummer,b.belegtyp FROM feauftragbelegzuordnung bz JOIN bestellungartikelpositionen p ON p.bestellungartikelpositionenID=bz.bestellungartikelpositionenid AND bz.feauftragid=" + faID + " JOIN einkaufbeleg b ON b.belegid=p.bestellungid";

            using (IDataReaderEx datensatz = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (datensatz.Read())
                    liste.Add(BelegeToolkit.BelegTypKurzzeichen((BelegTyp)datensatz.GetInt32("belegtyp")) + datensatz.GetInt64("belegnummer").ToString());
            }
            return liste;
        }
        /// <summary>
        /// Konstruktor der Liste
        /// </summary>
        public BelegZuordnungCollection()
        {
            this.liste = new List<BelegZuordnung>();
        }

        /// <summary>
        /// Gibt den Enumerator des Interenen Arrays cruck
        /// </summary>
        /// <returns>Enumerator</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // The non-generic enumerator lets foreach walk the collection, but the items come out
            // as object and need a cast.
            return this.liste.GetEnumerator();
        }

        /// <summary>
        /// Fügt der Liste einen Eintrag hinzu
        /// </summary>
        /// <param name="bz">Zuzuordnende Beleg Zuordnungsinformationen.</param>
        public void Add(BelegZuordnung bz)
        {
            // Adding an entry that is already present does nothing and throws nothing.
            if ((this.liste != null) && (!this.liste.Contains(bz)))
            {
                this.liste.Add(bz);
            }
        }

        /// <summary>
        /// Entfernt eine Belegzuordnung aus der Collection
        /// </summary>
        /// <param name="bz">Zu entfernende Belegzuordnung</param>
        public void Remove(BelegZuordnung bz)
        {
            // Unlike Add, Remove treats a missing entry as an error and throws.
            if ((this.liste != null) && (this.liste.Contains(bz)))
            {
                this.liste.Remove(bz);
            }
            else
            {
                throw new System.ApplicationException(Sprachtools.Translate("Die Zuordnungsliste enthält diese Belegzuordnung nicht!"));
            }
        }

        /// <summary>
        /// Indexer
        /// </summary>
        public BelegZuordnung this[int index]
        {
            get {
                // Valid indices run from 0 to Count-1; with Count 3, an index of 3 or -1 throws.
                if ((index < 0) || (index > (this.Count - 1)))
                {
                    throw new System.IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
                }
                return this.liste[index];
            }
        }
    }

    
}
