using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Benutzerverwaltung;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base.Helper;

namespace WaWi.Artikel.Kundenkatalog
{
    using Artikel = WaWi.Artikel.Artikelstamm.Artikel;

    /// <summary>
    /// One customer-specific article number and description linked to a master article (variant),
    /// with suggestion and consignment flags and row locking for editing.
    /// </summary>
    public class Kundenkatalog : DatabaseLibrary.Base.ILockableDatensatz
    {
        #region Member

        /// <summary>
        /// ID
        /// </summary>
        private int id = 0;
        private DataRowLocker rowLocker;

        /// <summary>
        /// Datenbankverbindung
        /// </summary>
        private DB_Connection dbConn = User.Current.Datenbankverbindung;
        private int kundenID = 0;
        private int variantenID = 0;
        /// <summary>
        /// Bezeichnung 1
        /// </summary>
        private string bezeichnung1 = string.Empty;
        /// <summary>
        /// Bezeichnung 2
        /// </summary>
        private string bezeichnung2 = string.Empty;
        /// <summary>
        /// Nummer
        /// </summary>
        private string nummer = string.Empty;

        /// <summary>
        /// im Belegerfassungsnummer vorschlagen
        /// </summary>
        private bool inBelegVorschlagen = true;

        /// <summary>
        /// gibt an, ob der Datensatz gelöscht wurde
        /// </summary>
        private bool deleted = false;

        /// <summary>
        /// wurde der Inhalt des Datensatzes geändert
        /// </summary>
        private bool modified = false;

        /// <summary>
        /// die Variante, die mit diesem Kundenkatalog verknüpft ist
        /// </summary>
        private Artikel variante = null;

        /// <summary>
        /// Kunde, der mit diesem Kundenkatalogartikel verknüpft ist
        /// </summary>
        private Kunden kunde = null;

        private bool verkaufkonsignation = false;

        private bool einkaufkonsignation = false;

        #endregion Member

        #region Konstruktoren

        /// <summary>
        /// Initialisiert eine neue Instanz der Kundenkatalog-Klasse.
        /// </summary>
        public Kundenkatalog()
        {
        }

        /// <summary>
        /// Initialisiert eine neue Insatnz der Kundenkatalog-Klasse anhand seiner ID.
        /// </summary>
        public Kundenkatalog(int ID)
        {
            // Loads into this instance; Load throws if no row has this ID.
            Load(this, "SELECT * FROM kundenartikelstamm WHERE KundenartikelStammID=" + ID.ToString());
        }
        #endregion Konstruktoren

        #region Eigenschaften

        /// <summary>
        /// Datenzeilensperre für diesen Datensatz
        /// </summary>
        private DataRowLocker RowLocker
        {
            get
            {
                // The locker is created lazily, and only for saved rows (id > 0); new entries have
                // none, which Editiermodus treats as editable.
                if (rowLocker == null && id > 0)
                {
                    // existiert bereits eine Datenzeilensperre?
                    using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT VersionHash FROM kundenartikelstamm WHERE KundenartikelStammID=" + id.ToString()))
                    {
                        // If the row no longer exists, rowLocker stays null and the lookup runs
                        // again on the next access.
                        if (dr.Read())
                            rowLocker = CreateDataRowLocker(Convert.ToUInt64(dr.GetInt64("VersionHash")));
                    }
                }
                return rowLocker;
            }
        }

        /// <summary>
        /// die Variante, die mit diesem Kundenkatalog verknüpft ist
        /// </summary>
        public Artikel Artikel
        {
            get
            {
                // Caches the loaded article, so later changes to VariantenID alone do not refresh
                // it.
                if (variante != null)
                    return variante;
                else if (variantenID.IsValidID())
                    return variante = Artikel.Load(variantenID);
                else
                    return null;
            }
            set
            {
                variante = value;
                // Keeps the ID in sync with the object; a null value yields the null-safe ID and
                // marks the entry modified if it differs.
                VariantenID = value.GetNullSafeID();
            }
        }

        /// <summary>
        /// Kunde, der mit diesem Kundenkatalogartikel verknüpft ist
        /// </summary>
        public Kunden Kunde
        {
            get
            {
                if (kunde != null)
                    return kunde;
                else if (kundenID.IsValidID())
                    return kunde = new Kunden(kundenID);
                else
                    return null;
            }
            set
            {
                kunde = value;
                // Same sync as Artikel: the ID setter decides whether the entry counts as
                // modified.
                KundenID = value.GetNullSafeID();
            }
        }

        /// <summary>
        /// ist der Datensatz im Editiermodus
        /// </summary>
        public bool Editiermodus
        {
            get
            {
                // A new record without a locker counts as being in edit mode; otherwise the lock
                // state decides.
                return RowLocker == null || rowLocker.Editiermodus;
            }
        }

        /// <summary>
        /// der Kundenartikel kann bei einer EinkaufsKonsignation im Beleg ausgewählt werden
        /// </summary>
        public bool EinkaufKonsignation
        {
            get
            {
                return einkaufkonsignation;
            }
            set
            {
                // Unlike the other setters, this one does not call SetModified, so changing only
                // this flag leaves Modified unchanged.
                einkaufkonsignation = value;
            }
        }

        /// <summary>
        /// kommt diese Artikelnummer im Beleg vor?
        /// </summary>
        public bool InBelegVorschlagen
        {
            get
            {
                return inBelegVorschlagen;
            }
            set
            {
                // Assigning the same value leaves the entry unmodified.
                if (inBelegVorschlagen == value)
                    return;

                SetModified();
                inBelegVorschlagen = value;
            }
        }

        /// <summary>
        /// handelt es sich um einen neu angelegten Katalogeintrag?
        /// </summary>
        public bool IsNew
        {
            get
            {
                return id == 0;
            }
        }
        /// <summary>
        /// ist der Datensatz geändert worden?
        /// </summary>
        public bool Modified
        {
            get
            {
                // A new entry counts as modified until it is saved, unless it was deleted or
                // rejected.
                return !deleted && (modified || IsNew);
            }
        }

        /// <summary>
        /// der Kundenartikel kann bei einer VerkaufsKonsignation im Beleg ausgewählt werden
        /// </summary>
        public bool VerkaufKonsignation
        {
            get
            {
                return verkaufkonsignation;
            }
            set
            {
                // Does not call SetModified, matching EinkaufKonsignation.
                verkaufkonsignation = value;
            }
        }
        /// <summary>
        /// gibt die Datenbank-ID des aktuellen Kataloges zurueck    
        /// </summary>
        public int ID
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// zeigt auf den Kunden, der mit diesem Kundenkatalog verknüpft ist
        /// </summary>
        public int KundenID
        {
            get
            {
                return kundenID;
            }
            set
            {
                if (kundenID != value)
                    SetModified();
                kundenID = value;
            }
        }

        /// <summary>
        /// zeigt auf die Variante, die mit diesem Kundenkatalog verknüpft ist
        /// </summary>
        public int VariantenID
        {
            get
            {
                return variantenID;
            }
            set
            {
                if (variantenID != value)
                    SetModified();
                variantenID = value;
            }
        }

        /// <summary>
        /// Bezeichnung 1
        /// </summary>
        public string Bezeichnung1
        {
            get
            {
                return bezeichnung1;
            }
            set
            {
                // Null and empty are treated alike and stored as an empty string, so null never
                // reaches the database.
                if (string.IsNullOrEmpty(value))
                {
                    if (string.IsNullOrEmpty(bezeichnung1))
                        return;
                    bezeichnung1 = string.Empty;
                    SetModified();
                    return;
                }

                if (bezeichnung1 != value)
                    SetModified();
                bezeichnung1 = value;
            }
        }
        /// <summary>
        /// Bezeichnung 2
        /// </summary>
        public string Bezeichnung2
        {
            get
            {
                return bezeichnung2;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    if (string.IsNullOrEmpty(bezeichnung2))
                        return;
                    bezeichnung2 = string.Empty;
                    SetModified();
                    return;
                }

                if (bezeichnung2 != value)
                    SetModified();
                bezeichnung2 = value;
            }
        }

        /// <summary>
        /// Nummer
        /// </summary>
        public string Nummer
        {
            get
            {
                return nummer;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    if (string.IsNullOrEmpty(nummer))
                        return;
                    nummer = string.Empty;
                    SetModified();
                    return;
                }

                // Stored trimmed, so "  A1 " and "A1" are the same value and do not mark the entry
                // modified.
                if (nummer != value.Trim())
                    SetModified();
                nummer = value.Trim();
            }
        }
        #endregion Eigenschaften

        #region Methoden

        /// <summary>
        /// erstellt einen neuen Datenzeilensperre-Manager für diese Position
        /// </summary>
        private DataRowLocker CreateDataRowLocker(ulong VersionHash)
        {
            return new DataRowLocker(User.Current, "kundenartikelstamm", "KundenartikelStammID", ID, VersionHash);
        }

        /// <summary>
        /// Löscht die Katalogzeile mit der angegebenen ID vollständig aus der Datenbank
        /// </summary>
        public void Delete()
        {
            // Only saved rows are removed from the database; afterwards the entry counts as new,
            // but deleted keeps Modified false.
            if (id > 0)
            {
                dbConn.nonquery("DELETE FROM kundenartikelstamm WHERE KundenartikelStammID=" + id.ToString());
                id = 0;
            }
            deleted = true;
        }

        /// <summary>
        /// eine vorhandene Belegung im Kundenkatalog laden
        /// </summary>
        public Kundenkatalog LadeKollision()
        {
            // Finds another entry for the same customer and variant; excluding the own ID stops a
            // saved entry from matching itself.
            List<Kundenkatalog> liste = Kundenkatalog.Load(null, "SELECT * FROM kundenartikelstamm WHERE KundenID=" + kundenID.ToString() + " AND VariantenID=" + variantenID.ToString() + " AND NOT KundenartikelStammID=" + id.ToString());
            if (liste.Count != 0)
                return liste[0];
            else
                return null;
        }

        /// <summary>
        /// grundsätzliche Entsperrmethode f ür diesen Datensatz
        /// </summary>
        public void LeaveEditmode()
        {
            if (rowLocker != null)
                rowLocker.LeaveEditmode();
        }

        /// <summary>
        /// grundsätzliche Bearbeitungssperrmethode für diesen Datensatz
        /// </summary>
        /// <returns>
        /// Gibt "wahr" zurück, wenn der Datensatz ordnungsgemäß gesperrt werden konnte, andernfalls wird "falsch" zurückgegeben.
        /// </returns>
        public bool QueryEditmode()
        {
            if (RowLocker == null)
                return false;

            // Versuch den Datensatz für die Bearbeitung zu sperren
            try
            {
                // A lock held by another user is rethrown with that user's name in a translated
                // message.
                return rowLocker.QueryEditmode();
            }
            catch (EditmodeFailedException ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Der Kundenartikel kann nicht bearbeitet werden, da er bereits von {0} bearbeitet wird.", ex.User.VollName));
            }
        }

        /// <summary>
        /// Discards pending changes; a never-saved entry is marked deleted so Modified reports
        /// false afterwards.
        /// </summary>
        public void Reject()
        {
            modified = false;
            if (IsNew)
                deleted = true;
            else
            {
                DataRowLocker locker = rowLocker;
                Load(this, "SELECT * FROM kundenartikelstamm WHERE KundenartikelStammID=" + id.ToString());
                if (locker != null)
                    rowLocker = locker;
                variante = null;
                kunde = null;
            }
        }

        /// <summary>
        /// speichert diese Zeile in die Datenbank
        /// </summary>
        public void Save()
        {
            // Both links are required before saving; zero means no link is set.
            if (kundenID == 0)
                throw new ApplicationException(Sprachtools.Translate("Es muss ein Kunde ausgewählt sein, um den Datensatz speichern zu können."));

            if (variantenID == 0)
                throw new ApplicationException(Sprachtools.Translate("Es muss ein Stammartikel ausgewählt sein, um den Datensatz speichern zu können."));

            // Werte für Import vorbereiten
            Parameter[] mp = new Parameter[] { 
                new Parameter("VariantenID", variantenID), 
                new Parameter("KundenID", kundenID), 
                new Parameter("aNummer", nummer), 
                new Parameter("aBez1", bezeichnung1), 
                new Parameter("aBez2", bezeichnung2), 
                new Parameter("bVorschlagen", inBelegVorschlagen ? 1 : 0),
                new Parameter("bVerkaufKonsignation", verkaufkonsignation),
                new Parameter("bEinkaufKonsignation", einkaufkonsignation)
            };


            // Update oder Insert?
            if (id == 0)
            {
                // INSERT-Statement
                id = dbConn.InsertValues_ID("kundenartikelstamm", mp);

                // wurde möglicherweise schon vorher gesperrt
                rowLocker = new DataRowLocker(User.Current, "kundenartikelstamm", "KundenartikelStammID", ID);

                // jetzt sperren
                QueryEditmode();
            }
            else
                // UPDATE-Statement
                dbConn.UpdateValues("kundenartikelstamm", "KundenartikelStammID=" + id.ToString(), mp);

            // Cleared only after the database write succeeds, so a failed save keeps the entry
            // marked modified.
            modified = false;
        }

        public void SetModified()
        {
            modified = true;
        }

        /// <summary>
        /// Laden
        /// </summary>
        static private List<Kundenkatalog> Load(Kundenkatalog Current, string Query)
        {
            // With Current set, every row is written into the same instance, so the last row wins;
            // otherwise each row gets its own object.
            List<Kundenkatalog> liste = new List<Kundenkatalog>();

            // Datenbank abfragen
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(Query))
            {
                while (dr.Read())
                {
                    // neues Datenobjekt erstellen, falls kein aktuelles übergegeben wurde
                    Kundenkatalog t = (Current == null) ? new Kundenkatalog() : Current;

                    // Setting fields directly avoids the setters, so loading never marks an entry
                    // modified.
                    t.id = dr.GetInt32("KundenartikelStammID");
                    t.variantenID = dr.GetInt32("VariantenID");
                    t.kundenID = dr.GetInt32("KundenID");
                    t.nummer = dr.GetString("aNummer").Trim();
                    t.bezeichnung1 = dr.GetString("aBez1");
                    t.bezeichnung2 = dr.GetString("aBez2");
                    t.inBelegVorschlagen = dr.GetInt16("bVorschlagen") == 1;
                    t.verkaufkonsignation = dr.GetBoolean("bVerkaufKonsignation");
                    t.einkaufkonsignation = dr.GetBoolean("bEinkaufKonsignation");
                    // The VersionHash from the same row starts the locker, so lock checks compare
                    // against the version read here.
                    t.rowLocker = t.CreateDataRowLocker(Convert.ToUInt64(dr.GetInt64("VersionHash")));

                    liste.Add(t);
                }
            }

            // Only a load into an existing instance treats an empty result as an error; list loads
            // return an empty list.
            if (Current != null)
                if (liste.Count == 0)
                    throw new ApplicationException(Sprachtools.Translate("Der Katalogartikel wurde nicht gefunden."));

            return liste;
        }

        /// <summary>
        /// holt anhand von Kundenummer,Variantennummer und Artikelnummer die zugewiesenen Daten aus dem Artikelkatalog
        /// </summary>
        static public List<Kundenkatalog> LoadKundenkatalogartikel(Kunden Kunde, Artikel Variante, string Nummer, bool NurVorzuschlagende)
        {
            // Each filter is added as " AND ..."; the first is turned into WHERE below. Example:
            // customer 7 only gives " WHERE KundenID=7".
            string query = string.Empty;
            if (Kunde != null)
                query += " AND KundenID=" + Kunde.ID.ToString();
            if (Variante != null)
                query += " AND VariantenID=" + Variante.ID.ToString();
            // Matches the number exactly after escaping; the stored value is trimmed, so a Nummer
            // with outer spaces finds nothing.
            if (!string.IsNullOrEmpty(Nummer))
                query += " AND aNummer='" + DbTools.Escape(Nummer) + "'";
            if (NurVorzuschlagende)
                query += " AND bVorschlagen=1";

            if (query.StartsWith(" AND "))
                query = " WHERE " + query.Substring(5);

            // With no filter set the query has no WHERE and returns the whole table.
            return Load(null, "SELECT * FROM kundenartikelstamm" + query);
        }
        #endregion Methoden
    }
}
