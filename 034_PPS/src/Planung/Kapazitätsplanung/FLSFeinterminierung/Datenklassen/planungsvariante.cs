/*
 * Represents one planning variant row of flsplanungvariante: number, description, date range and
 * an assignment DataSet stored as XML in the belegung column. The parameterless constructor
 * creates a new variant with an empty Zuordnung table and a nested Ressourcen table. The ID
 * constructor loads the row and reads its XML into belegung. Save inserts or updates the row
 * inside a transaction, Delete removes it by ID, and LädeEinträge loads every variant.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen
{
    public class planungsvariante : IDatensatz, IDatabaseRow
    {
        private DateTime von;
        private DateTime bis;
        private string bezeichnung;
        private string nummer;
        private int id;
        private bool ismodified;
        /// <summary>
        /// Taken from the current user at construction; Delete begins and commits through
        /// User.Current.Datenbankverbindung but runs its statement on this field.
        /// </summary>
        private DB_Connection dbConn;

        public string Bezeichnug
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }

        public string Nummer
        {
            get { return nummer; }
            set { nummer = value; }
        }

        public DateTime Von
        {
            get { return von; }
            set { von = value; }
        }

        public DateTime Bis
        {
            get { return bis; }
            set { bis = value; }
        }

        /// <summary>
        /// With the ID constructor this stays an empty DataSet with no tables, so ReadXml in Laden
        /// builds the tables from the stored XML.
        /// </summary>
        public DataSet belegung = new DataSet();
        private bool isnew = true;

        public planungsvariante()
        {
            dbConn = User.Current.Datenbankverbindung;
            isnew = true;
            ismodified = false;
            DataSet dataSet = new DataSet("Planungsvariante");
            DataTable zuordnung = dataSet.Tables.Add("Zuordnung");
            // ID is written as an attribute of each Zuordnung element instead of a child element.
            zuordnung.Columns.Add("ID", typeof(int)).ColumnMapping = MappingType.Attribute;
            zuordnung.Columns.Add("Von", typeof(DateTime));
            zuordnung.Columns.Add("Bis", typeof(DateTime));
            DataColumn[] zuordnungKey = new DataColumn[1];
            zuordnungKey[0] = zuordnung.Columns["ID"];
            zuordnung.PrimaryKey = zuordnungKey;
            DataTable ressourcen = dataSet.Tables.Add("Ressourcen");
            DataColumn ressource = ressourcen.Columns.Add("Ressource", typeof(int));
            DataColumn zuoRess = ressourcen.Columns.Add("ZuoRess", typeof(int));
            // Not written to XML, because the nested relation below already places each Ressourcen
            // row inside its Zuordnung element.
            zuoRess.ColumnMapping = MappingType.Hidden;
            DataColumn[] ressourcenKey = new DataColumn[2];
            ressourcenKey[0] = ressource;
            ressourcenKey[1] = zuoRess;
            // The composite key allows each resource at most once per assignment.
            ressourcen.PrimaryKey = ressourcenKey;
            dataSet.Relations.Add("Zuordnung_Resource", zuordnung.Columns["ID"], ressourcen.Columns["ZuoRess"]).Nested = true;
            belegung = dataSet;
        }

        /// <summary>
        /// If the row does not exist, Laden throws ZephirRecordNotFoundException and no object is
        /// returned.
        /// </summary>
        public planungsvariante(int id)
        {
            dbConn = User.Current.Datenbankverbindung;
            this.id = id;
            Laden();
            isnew = false;
        }

        /// <summary>
        /// Each row's ID constructs a planungsvariante, which runs its own query while this reader
        /// is still open.
        /// </summary>
        public static IList<planungsvariante> LädeEinträge()
        {
            List<planungsvariante> liste = new List<planungsvariante>();
            string sql = "SELECT * FROM flsplanungvariante ";
            using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (reader.Read())
                {
                    planungsvariante variante = new planungsvariante(reader.GetInt32("varianteID"));
                    liste.Add(variante);
                }
            }
            return liste;
        }

        public void Laden()
        {
            string sql = "SELECT * FROM flsplanungvariante WHERE varianteID = " + id.ToString();
            using (DataReaderEx reader = dbConn.getResultReaderEx(sql))
            {
                if (!reader.Read())
                {
                    throw new ZephirRecordNotFoundException(Sprachtools.Translate("Dieser Datensatz konnte nicht gefunden werden!"));
                }
                von = reader.GetDateTime("Von");
                bis = reader.GetDateTime("Bis");
                nummer = reader.GetString("Nummer");
                bezeichnung = reader.GetString("aBezeichnung");
                // DTD processing is prohibited and no resolver is set, so the stored XML cannot
                // load DTDs or external entities.
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (StringReader stringReader = new StringReader(reader.GetString("belegung")))
                using (XmlReader xmlReader = XmlReader.Create(stringReader, settings))
                {
                    // Rows are added to whatever belegung already holds; the ID constructor calls
                    // this once on a fresh DataSet.
                    belegung.ReadXml(xmlReader);
                }
            }
        }

        public bool IsNew
        {
            get { return isnew; }
        }

        public bool Modified
        {
            get { return ismodified; }
        }

        public void SetModified()
        {
        }

        public void Reject()
        {
        }

        /// <summary>
        /// Any error rolls back and is rethrown as an ApplicationException with a translated
        /// message that contains the original text.
        /// </summary>
        public void Delete()
        {
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();
                dbConn.nonquery("DELETE FROM flsplanungvariante WHERE varianteID = " + ID.ToString());
                User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen: {0}", ex.Message));
            }
        }

        /// <summary>
        /// belegung is stored with GetXml, which writes data without a schema, so a reloaded
        /// belegung gets its tables and columns by inference in Laden.
        /// </summary>
        public void Save()
        {
            dbConn.BeginTransaction();
            if (isnew)
            {
                // The generated key becomes id, and isnew turns false, so later calls update this
                // same row.
                id = dbConn.InsertValues_ID("flsplanungvariante",
                    new Parameter("aBezeichnung", Bezeichnug),
                    new Parameter("Von ", von),
                    new Parameter("Bis", bis),
                    new Parameter("belegung", belegung.GetXml()),
                    new Parameter("Nummer", Nummer));
                isnew = false;
            }
            else
            {
                dbConn.UpdateValues("flsplanungvariante", " varianteID = " + ID.ToString(),
                    new Parameter("aBezeichnung", Bezeichnug),
                    new Parameter("Von ", von),
                    new Parameter("Bis", bis),
                    new Parameter("belegung", belegung.GetXml()),
                    new Parameter("Nummer", Nummer));
            }
            dbConn.Commit();
        }

        /// <summary>
        /// 0 until the variant is loaded or saved for the first time.
        /// </summary>
        public int ID
        {
            get { return id; }
        }
    }
}
