/*
 * Maps one Arbeitskraft to a row of table lefarbeitskraft, which holds its visibility. Only the
 * Arbeitskraft id and the visibility are stored; name, number and the Archiv flag stay in memory
 * as the caller passed them. The creating constructor inserts at once and, inside a transaction,
 * guards against a second row for the same Arbeitskraft. The rebuilding constructor leaves the
 * object unmodified until Sichtbarkeit changes.
 */
using System;
using DatabaseLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;


namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    /// <summary>
    /// Ein Objekt 1 LEF-Arbeitskraft
    /// </summary>
    public class LEFarbeitskraft
    {
        private int id;
        private int akID;
        private string akNr;
        private string akBez;
        /// <summary>
        /// New entries start as NICHT_ARCHIVIERT unless the rebuilding constructor passes another
        /// value.
        /// </summary>
        private LEFsichtbarkeit sichtbarkeit = LEFsichtbarkeit.NICHT_ARCHIVIERT;
        private bool archiv;

        internal bool modified = false;

        /// <summary>
        /// einen Eintrag neu anlegen
        /// </summary>
        /// <param name="akID"></param>
        /// <param name="akBez"></param>
        /// <param name="akNr"></param>
        internal LEFarbeitskraft(int akID, string akBez, string akNr, bool archiv)
        {
            this.akID = akID;
            this.akBez = akBez;
            this.akNr = akNr;
            this.archiv = archiv;
            // Forcing modified makes the Save call below take the insert path, because id is still
            // 0.
            modified = true;
            Save();
        }

        /// <summary>
        /// Rebuilds a row that has already been loaded; modified stays false, so Save does nothing
        /// until Sichtbarkeit changes.
        /// </summary>
        internal LEFarbeitskraft(int ID, int akID, string akBez, string akNr, LEFsichtbarkeit sichtbarkeit, bool archiv)
        {
            this.id = ID;
            this.akID = akID;
            this.akBez = akBez;
            this.akNr = akNr;
            this.archiv = archiv;
            this.sichtbarkeit = sichtbarkeit;
        }

        /// <summary>
        /// gibt ID des Datensatzes zurück
        /// </summary>
        public int ID
        {
            get { return id; }
        }

        /// <summary>
        /// gibt die Arbeitskraft-ID einer Arbeitskraft zurück
        /// </summary>
        public int ArbeitskraftID
        {
            get { return akID; }
        }

        public string ArbeitskraftNr
        {
            get { return akNr; }
        }

        public string ArbeitskraftBez
        {
            get { return akBez; }
        }

        public LEFsichtbarkeit Sichtbarkeit
        {
            get { return sichtbarkeit; }
            set
            {
                if (sichtbarkeit != value)
                {
                    sichtbarkeit = value;
                    modified = true;
                }
            }
        }

        /// <summary>
        /// gibt an, ob diese Personal mit aktiv in Arbeitskraft steht
        /// </summary>
        public bool Archiv
        {
            // This value is set only through the constructors; the collection passes true when
            // bmitarbeiternochaktiv is 0.
            get { return archiv; }
        }

        /// <summary>
        /// speichert Änderungen in DB
        /// </summary>
        public void Save()
        {
            if (!modified)
            {
                return;
            }

            // Only these two columns are written; name, number and Archiv are not part of the
            // stored row.
            Parameter[] p = new Parameter[]{new Parameter("ArbeitskraftID",akID),
					                        new Parameter("eSichtbar",sichtbarkeit)};
            if (id == 0)
            {
                try
                {
                    // The insert and the duplicate check share one transaction, so a duplicate
                    // found after the insert is rolled back together with it.
                    User.Current.Datenbankverbindung.BeginTransaction();
					id = User.Current.Datenbankverbindung.InsertValues_ID("lefarbeitskraft", p);
                    // Looks for any other row with the same Arbeitskraft id. Finding one throws,
                    // and the catch below rolls back and rethrows to the caller.
                    String sql = "SELECT lefarbeitskraftid FROM lefarbeitskraft WHERE lefarbeitskraftid != " + id.ToString() + " AND arbeitskraftid=" + akID.ToString();
                    using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
                        if (reader.Read())
                        {
                            //Fehler!! zwei Arbeitskräfte dürfen nicht zweimal existieren
                            throw new ApplicationException("Es existiert schon ein Eintrag für Arbeitskraft " + akID.ToString());
                        }
                    User.Current.Datenbankverbindung.Commit();
                }
                catch
                {
                    User.Current.Datenbankverbindung.Rollback();
                    throw;
                }
            }
            else
            {
                // For an existing row, only the visibility and the Arbeitskraft id are rewritten.
                User.Current.Datenbankverbindung.UpdateValues("lefarbeitskraft", "lefarbeitskraftid=" + ID.ToString(), p);
            }
            // This line is reached only when no exception escaped, so a failed save leaves the
            // object marked as modified.
            modified = false;
        }
    }
}
