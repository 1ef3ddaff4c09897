/*
 * Represents one option attached to a base article: a row in artikeloption links a base article to
 * a global option and has its own position and label. The remaining data (remark, digits, product
 * group, manufacturer, follow-up option and number range) is read from the joined globaleoptionen
 * row into the inherited fields. Instances come from four paths: loading by ID, copying onto
 * another base article, inserting a new link for a global option, or bulk loading all options of a
 * base article in position order. The insert and copy constructors write their row at once; Save
 * updates that row and Reject deletes it only while it is still marked new. Option values are
 * loaded on first use through OptionsWerte and are deleted together with the option.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.GlobaleOptionen;
using WaWi.Geschäftspartner;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;

namespace WaWi.Artikel.Optionen
{
    /// <summary>
    /// Identity is the artikeloption row ID, while the inherited GlobaleOption state holds the
    /// option data shared by all base articles.
    /// </summary>
    public class ArtikelOption2: GlobaleOption, IDatensatz, IDatabaseRow
    {
        /// <summary>
        /// Primary key of the artikeloption row, used by Equals, GetHashCode, Save, Delete and the
        /// query for option values.
        /// </summary>
        private int artikelOptionID;
        /// <summary>
        /// Base article this option belongs to; the copy constructor refuses a target with the same
        /// ID as the source.
        /// </summary>
        private int basisartikelID;

        /// <summary>
        /// Leaves all data fields unset; only AlleArtikelOptionen uses it, filling the fields
        /// straight from its reader.
        /// </summary>
        private ArtikelOption2(User User)
        {
            user = User;
            dbConn = user.Datenbankverbindung; // zwischenspeichern, da die Eigenschaft jedesmal den Verbindungs-Mutex anfordert
        }

        /// <summary>
        /// Loads one row by ID, joining artikeloption with globaleoptionen so the shared option
        /// data arrives in the same query. It throws ZephirRecordNotFoundException when no row
        /// matches, and the loaded object is marked neither new nor dirty, so Reject will not
        /// delete it.
        /// </summary>
        public ArtikelOption2(User User, int ArtikelOptionID)
        {
            user = User;
            dbConn = user.Datenbankverbindung; // zwischenspeichern, da die Eigenschaft jedesmal den Verbindungs-Mutex anfordert
            this.artikelOptionID = ArtikelOptionID;
            this.optionenID = 0;

            string attributes = "ao.BasisArtikelID,ao.OptionenID,ao.Position,ao.aBezeichnung,go.aBemerkung,go.WarengruppeID,go.HerstellerID,go.FolgeOptionenID,go.aNummer,go.Stellen";
            string tables = "artikeloption ao JOIN globaleoptionen go ON ao.OptionenID=go.OptionenID";
            string where = "ArtikelOptionID=" + artikelOptionID.ToString();
            string cmdText = string.Format("SELECT {0} FROM {1} WHERE {2}", attributes, tables, where);
            using (IDataReaderEx reader = dbConn.getResultReaderEx(cmdText))
            {
                if (reader.Read())
                {
                    this.basisartikelID = reader.GetInt32("BasisartikelID");
                    this.optionenID = reader.GetInt32("OptionenID");
                    this.position = reader.GetInt32("Position");
                    this.bezeichnung = reader.GetString("aBezeichnung");
                    this.bemerkung = reader.GetString("aBemerkung");
                    this.stellen = reader.GetInt32("Stellen");
                    // These three foreign keys may be NULL in the database, hence the null-safe
                    // reads.
                    this.warengruppeID = reader.GetNullsafeInt("WarengruppeID");
                    this.herstellerID = reader.GetNullsafeInt("HerstellerID");
                    this.folgeOptionID = reader.GetNullsafeInt("FolgeOptionenID");
                    string NummernKreisName = reader.GetString("aNummer");
                    // The number range is rebuilt from the range name stored in aNummer of the
                    // global option.
                    this.nummer = new LaufendeNummer(dbConn, "aOptionsNr", "GlobaleOptionen", "aNummer", NummernKreisName);
                }
                else
                    throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Artikeloption (ID={0}) konnte nicht geladen werden.", artikelOptionID));
            }
            this.isnew = false;
            this.dirty = false;
        }

        /// <summary>
        /// Copies AO onto another base article. It inserts a new artikeloption row at once with
        /// AO's option, position and label, then takes over the shared option data and copies every
        /// option value under the new option. It throws InvalidOperationException when both base
        /// articles are the same.
        /// </summary>
        public ArtikelOption2(BasisArtikel BasisartikelNeu, ArtikelOption2 AO)
        {
            if (BasisartikelNeu.ID == AO.basisartikelID)
                throw new InvalidOperationException(Sprachtools.Translate("Die Artikeloption kann nicht kopiert werden da der neue Basisartikel gleich dem Basisartikel der zu kopierenden Artikeloption ist."));

            user = AO.user;
            dbConn = AO.user.Datenbankverbindung; // zwischenspeichern, da die Eigenschaft jedesmal den Verbindungs-Mutex anfordert
            this.basisartikelID = BasisartikelNeu.ID;
            this.optionenID = AO.optionenID;
            this.position = AO.position;
            this.bezeichnung = AO.bezeichnung;

            // die von AO geerbten Eigenschaften werden nicht in die DB geschrieben, daher kann neue ID ohne Nebeneffekte geholt werden:
            this.artikelOptionID = dbConn.InsertValues_ID("artikeloption",
                new Parameter("BasisartikelID", this.basisartikelID),
                new Parameter("OptionenID", base.ID),
                new Parameter("Position", this.Position),
                new Parameter("aBezeichnung", this.Bezeichnung));


            this.bemerkung = AO.bemerkung;
            this.stellen = AO.stellen;
            this.warengruppeID = AO.warengruppeID;
            this.herstellerID = AO.herstellerID;
            this.hersteller = AO.hersteller;
            this.folgeOptionID = AO.folgeOptionID;
            this.folgeOption = AO.folgeOption;
            this.nummer = new LaufendeNummer(dbConn, "aOptionsNr", "globaleoptionen", "aNummer", AO.Nummer); 
            // Reading AO.OptionsWerte loads AO's values if they are not loaded yet; each element
            // must be an ArtikelOptionsWert2, because the foreach casts to that type.
            this.optionsWerte = new List<GlobalerWert>();
            foreach (ArtikelOptionsWert2 aow in AO.OptionsWerte)
                this.optionsWerte.Add(new ArtikelOptionsWert2(this, aow));
            // The row already exists, so the copy is not new and a later Reject keeps it.
            this.isnew = false;
            this.dirty = false;

        }

        /// <summary>
        /// Links a global option to a base article. The base constructor loads the global option,
        /// the next free position is computed, and a row is inserted immediately. The object is
        /// marked new and dirty, so Reject deletes the inserted row again and Save keeps it.
        /// </summary>
        public ArtikelOption2(User User, int GlobaleOptionID, int BasisartikelID)
            : base(User, GlobaleOptionID)
        {
            user = User;
            dbConn = user.Datenbankverbindung; // zwischenspeichern, da die Eigenschaft jedesmal den Verbindungs-Mutex anfordert
            this.basisartikelID = BasisartikelID;

            //Position beziehen:       
            string cmdText = "SELECT MAX(Position)+1 FROM artikeloption WHERE BasisartikelID=" + basisartikelID.ToString();
            string tmp = dbConn.gettext(cmdText);
            if (tmp == null)
                tmp = "1";
            this.Position = Int32.Parse(tmp);
            this.artikelOptionID = dbConn.InsertValues_ID("artikeloption",
                new Parameter("BasisartikelID", this.basisartikelID),
                new Parameter("OptionenID", base.ID),
                new Parameter("Position", this.Position));
            this.isnew = true;
            this.dirty = true;
        }

        /// <summary>
        /// Queried from artikeloptionswerte on first access only; after that the stored list is
        /// returned without another query.
        /// </summary>
        public List<GlobalerWert> OptionsWerte
        {
            get
            {
                if (this.optionsWerte == null)
                {
                    string cmdText = "SELECT ArtikelOptionsWerteID FROM artikeloptionswerte WHERE ArtikelOptionID=" + artikelOptionID.ToString();
                    List<int> IDs = dbConn.getSingleColumn_Int32(cmdText);
                    this.optionsWerte = new List<GlobalerWert>();
                    foreach (int optionsWertID in IDs)
                        new ArtikelOptionsWert2(user, this, optionsWertID);
                }
                return this.optionsWerte;
            }
        }

        /// <summary>
        /// Hides the inherited Hersteller behind a read-only pass-through.
        /// </summary>
        public new Lieferant Hersteller
        {
            get { return base.Hersteller; }
        }

        /// <summary>
        /// ID of the global option, whereas ID returns the artikeloption row.
        /// </summary>
        public int GlobaleOptionID
        {
            get { return base.ID; }
        }

        public int ID
        {
            get { return this.artikelOptionID; }
        }

        public int Stellen
        {
            get { return base.Stellen; }
        }

        public int WarengruppeID
        {
            get { return base.WarengruppeID; }
        }

        public string Bemerkung
        {
            get { return base.Bemerkung; }
        }

        /// <summary>
        /// Returns the current number string of the option's number range.
        /// </summary>
        public string Nummer
        {
            get { return base.Nummer.Nummer; }
        }

        /// <summary>
        /// Deletes the option values first and then the artikeloption row. The values are copied
        /// into an array so the loop runs over a fixed snapshot even if a value's Delete changes
        /// the list.
        /// </summary>
        public void Delete()
        {
            ArtikelOptionsWert2[] temp = new ArtikelOptionsWert2[OptionsWerte.Count];

            this.OptionsWerte.CopyTo(temp, 0);
            // An InvalidOperationException from any value ends the loop silently; values not yet
            // reached are left, and the option row is still deleted below.
            try
            {
                for (int i = 0; i != temp.Length; i++)
                    temp[i].Delete();
            }
            catch (InvalidOperationException)
            {
            }            

            dbConn.DeleteRow("artikeloption", "ArtikelOptionID=" + artikelOptionID.ToString());
        }

        /// <summary>
        /// Equality and the hash code use only the row ID, so two instances loaded separately for
        /// the same row compare equal.
        /// </summary>
        public override bool Equals(object OBJ)
        {
            ArtikelOption2 aa = OBJ as ArtikelOption2;
            if (aa == null)
                return false;
            return aa.ID == this.ID;

        }

        public override int GetHashCode()
        {
            return this.ID;
        }

        /// <summary>
        /// Only a link still marked new, from the insert constructor and not yet saved, is deleted;
        /// loaded or copied options only lose their dirty flag.
        /// </summary>
        public void Reject()
        {
            if (isnew)
                this.Delete();
            dirty = false;
        }

        /// <summary>
        /// Writes base article, option, position and label back to the row; clearing isnew means a
        /// later Reject no longer deletes it.
        /// </summary>
        public void Save()
        {
            dbConn.UpdateValues("artikeloption", "ArtikelOptionID=" + artikelOptionID.ToString(),
                new Parameter("BasisartikelID", this.basisartikelID),
                new Parameter("OptionenID", base.ID),
                new Parameter("Position", this.Position),
                new Parameter("aBezeichnung",Bezeichnung));
            isnew = false;
            dirty = false;
        }

        public override string ToString()
        {
            return this.Bezeichnung;
        }

        #region static members

        /// <summary>
        /// Loads all options of one base article in a single joined query through the current
        /// user's connection. Keys are a running index in position order, not the Position values:
        /// positions 3, 7 and 9 give keys 0, 1 and 2.
        /// </summary>
        public static SortedList<int, ArtikelOption2> AlleArtikelOptionen(int BasisartikelID)
        {
            SortedList<int, ArtikelOption2> toRet = new SortedList<int, ArtikelOption2>();

            string attributes = "ao.ArtikelOptionID,ao.BasisArtikelID,ao.OptionenID,ao.Position,ao.aBezeichnung,go.aBemerkung,go.WarengruppeID,go.HerstellerID,go.FolgeOptionenID,go.aNummer,go.Stellen";
            string tables = "artikeloption ao JOIN globaleoptionen go ON ao.OptionenID=go.OptionenID";
            string where = "BasisArtikelID=" + BasisartikelID.ToString() + " ORDER BY Position ASC";
            string cmdText = string.Format("SELECT {0} FROM {1} WHERE {2}", attributes, tables, where);

            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(cmdText))
            {                
                int i = 0;
                while (reader.Read())
                {
                    ArtikelOption2 aoToAdd = new ArtikelOption2(User.Current);
                    aoToAdd.artikelOptionID = reader.GetInt32("ArtikelOptionID");
                    aoToAdd.basisartikelID = reader.GetInt32("BasisartikelID");
                    aoToAdd.optionenID = reader.GetInt32("OptionenID");
                    aoToAdd.position = reader.GetInt32("Position");
                    aoToAdd.bezeichnung = reader.GetString("aBezeichnung");
                    aoToAdd.bemerkung = reader.GetString("aBemerkung");
                    aoToAdd.stellen = reader.GetInt32("Stellen");
                    aoToAdd.warengruppeID = reader.GetNullsafeInt("WarengruppeID");
                    aoToAdd.herstellerID = reader.GetNullsafeInt("HerstellerID");
                    aoToAdd.folgeOptionID = reader.GetNullsafeInt("FolgeOptionenID");
                    string NummernKreisName = reader.GetString("aNummer");
                    aoToAdd.nummer = new LaufendeNummer(aoToAdd.dbConn, "aOptionsNr", "globaleoptionen", "aNummer", NummernKreisName);
                    toRet.Add(i, aoToAdd);
                    i++;
                }
            }
            return toRet;
        }

        #endregion
    }
}
