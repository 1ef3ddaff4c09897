/*
 * Represents a material assignment row that refers to a sub-assembly technology rather than an
 * article, so its number, name, description and variant are read through the referenced
 * Technologie. Each instance wraps a row in the data table of a technology position's
 * BaugruppenCollection. The constructors either add a new row with defaults, copy values from an
 * EigenleistungBaugruppe or an existing position, or wrap a loaded row and fill in missing
 * quantity units from the database. Replacing the referenced technology records the previous
 * technology ID in a static pending set shared by all instances.
 * ÜberschriebeneBGTechnologienLöschen later deletes those IDs that are copies and no longer
 * referenced, then empties the set. Static helpers walk techposmatzuordnung upward to find the
 * technologies that use a sub-assembly, and LightELB carries the editable values in and out.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;

namespace PPS.Planung.Technologien
{
	public class BaugruppenPosition : MatZuordnungBase
	{
        // Archiv
        public const int OHNE_ARCHIV    = 0;
        public const int MIT_ARCHIV     = 1;
        public const int NUR_ARCHIV     = 2;

        /// <summary>
        /// Technologie object last loaded or assigned; the Technologie getter reuses it only while
        /// its ID still equals the row's TechnologieID.
        /// </summary>
        private Technologie aktTechnologie;
        /// <summary>
        /// Variant ID found by the direct query in VariantenID; 0 means not cached, and both the
        /// TechnologieID and Technologie setters reset it.
        /// </summary>
        private int variantenIDcache = 0;


        /// <summary>
        /// Reads through Technologie, so it loads the technology and throws ApplicationException
        /// when TechnologieID is 0.
        /// </summary>
        public override string Nummer
        {
            get
            {
                return this.Technologie.Nummer;
            }
        }

        public override string Bezeichnung
        {
            get
            {
                return this.Technologie.Bezeichnung;
            }
        }
        /// <summary>
        /// Description of the default variant of the technology's base article, as opposed to the
        /// technology's own Bezeichnung.
        /// </summary>
        public string Bezeichnung2
        {
            get
            {
                return this.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
            }
        }


		/// <summary>
		/// When no Technologie object is loaded yet, the variant is found with a single query
		/// instead of constructing a Technologie; otherwise, or when that query finds nothing, it
		/// falls back to the loaded technology's default variant.
		/// </summary>
		public override int VariantenID
		{
			get
			{
                if (this.aktTechnologie == null && this.TechnologieID > 0)
                {
                    #region VariantenIDcache
                    // A non-zero cache is only valid for the current TechnologieID because both
                    // setters clear it.
                    if (this.variantenIDcache != 0)
                    {
                        return this.variantenIDcache;
                    }
                    System.Collections.IList ids = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn(@"SELECT v.variantenid FROM varianten v JOIN technologie t ON t.atechnologienummer=v.aartikelnummer AND t.technologieid=" + this.TechnologieID, null);
                    if (ids != null && ids.Count > 0)
                    {
                        // The first column value is cast to string and parsed, and when several
                        // variants match, only the first row is used.
                        this.variantenIDcache = int.Parse((String)ids[0]);
                        return this.variantenIDcache;
                    } 
                    #endregion
                }
                return this.Technologie.BasisArtikel.DefaultVariante.VariantenID;
			}		
			// Positions derive their variant from the technology, so assignment always throws.
			set
			{
				throw new NotImplementedException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Einer Baugruppenposition darf keine VariantenID zugewiesen werden!"));
			}
		}

        /// <summary>
        /// A sub-assembly position is never a direct article; the setter ignores the value.
        /// </summary>
        public override bool IsDirektArtikel
        {
            get
            {
                return false;
            }
            set
            {
                // mach nichts :-)
            }
        }


        /// <summary>
        /// Technology IDs waiting to be deleted, used as both key and value; static, so it collects
        /// IDs from every position until ÜberschriebeneBGTechnologienLöschen runs. It is created
        /// lazily.
        /// </summary>
        static private System.Collections.Hashtable zuLöschendeTechnologien;
        public int TechnologieID
        {
            get
            {                
                return this.zdr.GetInt32("TechnologieID");
            }
            set
            {
                // Cleared first so a stale variant from the previous technology is never returned.
                this.variantenIDcache = 0;
                int last = this.zdr.GetNullsafeInt("TechnologieID");
                // The row is written before the comparison, so assigning the same ID still writes
                // the column but queues nothing.
                this.zdr["TechnologieID"] = value;
                if (value == last)
                {
                    return;
                }
                if (zuLöschendeTechnologien == null)
                {
                    zuLöschendeTechnologien = new System.Collections.Hashtable();
                }
                // The previous ID is queued even when it is 0, as on a freshly added row; the
                // delete query already starts its IN list with 0, so such an entry changes
                // nothing.
                if (!zuLöschendeTechnologien.ContainsKey(last))
                {
                    zuLöschendeTechnologien.Add(last, last);
                }

                // no more delete ID
                if (zuLöschendeTechnologien.ContainsKey(this.TechnologieID))
                {
                    // The newly assigned ID is taken off the list so that a technology that is
                    // referenced again is not deleted.
                    zuLöschendeTechnologien.Remove(this.TechnologieID);
                }
            }
        }
        /// <summary>
        /// Writes only the TechnologieID column, directly by MatZuOrdnungID, and does not go
        /// through Update and its stammtechnologie check.
        /// </summary>
        public void TechnologieIDSpeichern()
        {
            Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE techposmatzuordnung SET Technologieid = " + this.TechnologieID +
                    " WHERE techposmatzuordnungid = " + this.MatZuOrdnungID, new DatabaseLibrary.Parameter[0]);

        }
        /// <summary>
        /// Returns 0 when no technology is set; otherwise it is delegated to
        /// Technologie.StammtechnologieID_DBCached without loading this position's Technologie
        /// object.
        /// </summary>
        public int StammtechnologieID
        {
            get
            {
                if (this.TechnologieID > 0)
                {
                    return Technologie.StammtechnologieID_DBCached(this.TechnologieID);
                }
                return 0;
            }
        }


        protected override WaWi.Artikel.Artikelstamm.Artikel thisArtikel
        {
            get
            {
                return Technologie.BasisArtikel.DefaultVariante;
            }
        }


        /// <summary>
        /// Returns the cached object when the IDs match; otherwise it constructs and caches a new
        /// Technologie for any non-zero ID, and throws for 0.
        /// </summary>
        public Technologie Technologie
        {
            get
            {
                if (this.aktTechnologie != null && this.aktTechnologie.ID == this.TechnologieID)
                {
                    return this.aktTechnologie;
                }
                if (this.TechnologieID != 0)
                {
                    return this.aktTechnologie = new Technologie(this.TechnologieID);
                }
                else
                {
                    throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die zugewiesen Technologie existiert nicht!"));
                }
            }
            set
            {
                this.variantenIDcache = 0;
                // Only replacing a different, already loaded object queues anything; the first
                // assignment on a position that has no loaded object queues nothing here.
                if (!object.ReferenceEquals(this.aktTechnologie, value) && this.aktTechnologie != null)
                {
                    if (zuLöschendeTechnologien == null)
                    {
                        zuLöschendeTechnologien = new System.Collections.Hashtable();
                    }
                    // The old ID is added only when it is not already pending, also when value is
                    // null.
                    if ((value == null || value.ID != this.aktTechnologie.ID) && !zuLöschendeTechnologien.ContainsKey(this.aktTechnologie.ID))
                    {
                        zuLöschendeTechnologien.Add(this.aktTechnologie.ID, this.aktTechnologie.ID);
                    }
                }
        
                // When value is null, the row keeps its TechnologieID, so the next read of
                // Technologie builds a new object from that unchanged ID.
                this.aktTechnologie = value;
                if (value != null)
                {
                    // falls er doch noch in der LöschListe steht 
                    if (zuLöschendeTechnologien != null && zuLöschendeTechnologien.ContainsKey(value.ID))
                    {
                        zuLöschendeTechnologien.Remove(value.ID);
                    }


                    // Goes through the TechnologieID setter. For example, replacing technology 5
                    // by 7 queues 5 above, finds 5 already present there, writes 7 and removes 7
                    // from the list.
                    this.TechnologieID = value.ID;
                }
            }
        }


        // löscht alle geänderten Baugruppentechnologien, wenn sie nicht im Auftrag vorkommen (und somit nicht mehr gebraucht werden) 
        public static void ÜberschriebeneBGTechnologienLöschen()
        {
            // Nothing is pending, so no query is sent.
            if (zuLöschendeTechnologien == null || zuLöschendeTechnologien.Count == 0)
            {
                return;
            }
            // The leading 0 keeps the IN list valid; pending IDs 12 and 15 give "IN (0,12,15)".
            string sql = @"SELECT technologieID FROM technologie WHERE kopienummer > 0 AND technologieID IN (0";
            foreach (System.Collections.DictionaryEntry de in zuLöschendeTechnologien)
            {
                sql += @"," + de.Key;
            }
            // Only copies (kopienummer > 0) that no Fertigungsauftrag and no TechPosMatZuordnung
            // row references in the database are selected. Positions must therefore be saved
            // first, or their old IDs still count as referenced and are kept.
            sql += @") AND technologieID NOT IN (SELECT DISTINCT technologieID FROM Fertigungsauftrag WHERE technologieID IS NOT NULL)";
            sql += @" AND technologieID NOT IN (SELECT DISTINCT technologieID FROM TechPosMatZuordnung WHERE technologieID IS NOT NULL)";
            using (DatabaseLibrary.IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql, new DatabaseLibrary.Parameter[0]))
            {
                while (reader.Read())
                {
                    Technologie t;
                    // A failing load or delete is caught and ignored, so the remaining IDs are
                    // still processed.
                    try
                    {
                        t = new Technologie(reader.GetInt32("technologieID"));                       
                        t.Delete();
                    }
                    catch
                    { }                    
                }
            }
            // The list is emptied even for IDs that were kept because they are still referenced or
            // are stammtechnologien, so they are not checked again.
            zuLöschendeTechnologien = new System.Collections.Hashtable();
        }


		/// <summary>
		/// Stored in the bEigenfertigung column.
		/// </summary>
		public bool CanEigenleistung
		{
			get
			{
				return this.zdr.GetBoolean("bEigenfertigung");
			}
			set
			{
				this.zdr["bEigenfertigung"] = value;
			}
		}
		/// <summary>
		/// Stored in the bLagerentnahme column, not in a column named after purchasing.
		/// </summary>
		public bool CanEinkauf
		{
			get
			{
				return this.zdr.GetBoolean("bLagerentnahme");
			}
			set
			{
				this.zdr["bLagerentnahme"] = value;
			}
		}
        
        /// <summary>
        /// Held only in memory and defaulting to true; it is not written to the row.
        /// </summary>
        private bool vonAG = true;
        public bool VonAG
        {
            get
            {
                return this.vonAG;
            }
            set
            {
                this.vonAG = value;
            }
        }


        /// <summary>
        /// Erzeugt eine Neue BaugruppenPosition in einer TechnologiePosition
        /// </summary>
        /// <param name="techPos">TechologiePosition in die die Pos gesetzt wird</param>
        /// <param name="technologieID">Technologie der Baugruppe</param>
        public BaugruppenPosition(TechnologiePosition techPos, int technologieID) : base(null)
        {            
            // The base is built without a row, and a new row is appended to the position's
            // BaugruppenCollection table; the row is then linked back to this object through its
            // object column.
            this.zdr = techPos.BaugruppenCollection.Table.AddDataRow();
            this.zdr[this.zdr.ObjektIndex] = this;
            this.TechPosID = techPos.PosID;
            // Goes through the setter, so the new row's previous value is queued and the assigned
            // ID is removed from the pending set.
            this.TechnologieID = technologieID;
            // The parent technology is the one that owns the technology position.
            this.ObertechnologieID = techPos.ParentTechnologieID;
            this.zdr["fpMengeFix"] = 0;
            this.zdr["fpMengeVar"] = 0;
            this.zdr["fpMaterialFaktor"] = 0.0;
            this.CanEigenleistung = true;
            this.CanEinkauf = true;
            this.OptionalSelected = OptionalSelected.NonOptional;
            MaterialBaugruppenBezug = PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße;
            this.Bemerkung = "";
            this.zdr["fpEntnommen"] = 0;
            // The withdrawn quantity defaults to the standard unit of the quantity category.
            this.zdr["fpEntnommenWE"] = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetStandardEinheit(WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie.Menge).ID;
            // The flag is set on the whole table, not only on this row.
            this.zdr.Table.Fehlerdiagnose_SpeichernErlauben = false;
            this.zdr["bKundenbeistellung"] = 0;
            this.zdr["LagerplatzID"] = System.DBNull.Value;
        }
        /// <summary>
        /// Runs the basic constructor with the sub-assembly's technology ID first, then overwrites
        /// its defaults with the quantities, units, flags and storage location from elb.
        /// </summary>
        internal BaugruppenPosition(TechnologiePosition techPos, PPS.Planung.Arbeitsgänge.EigenleistungBaugruppe elb)
            : this(techPos, elb.Baugruppe.Technologie.ID)
        {
            this.zdr["fpMengeFix"] = elb.MengeFix.Wert;
            this.zdr["fpMengeFixWE"] = elb.MengeFix.AktEinheit.ID;
            this.zdr["fpMengeVar"] = elb.MengeVar.Wert;
            this.zdr["fpMengeVarWE"] = elb.MengeVar.AktEinheit.ID;
            this.zdr["bEigenfertigung"] = elb.CanEigen ? 1 : 0;
            this.zdr["bLagerentnahme"] = elb.CanLager ? 1 : 0;
            this.zdr["fpMaterialFaktor"] = 0;
            this.zdr["bKundenbeistellung"] = 0;
            // A storage location ID of 0 is stored as a database null.
            if (elb.LagerplatzID == 0)
            {
                this.zdr["LagerPlatzID"] = System.DBNull.Value;
            }
            else
            {
                this.zdr["LagerPlatzID"] = elb.LagerplatzID;
            }
            // An optional sub-assembly starts as not selected; otherwise the enum value 0 is
            // stored.
            this.OptionalSelected = elb.IsOptional ? OptionalSelected.OptionalAndNonSelected : 0;
            this.MaterialBaugruppenBezug = elb.BaugruppenBezug;
            this.Bemerkung = elb.Bemerkung == null ? "" : elb.Bemerkung;
        }
        /// <summary>
        /// The technologieID argument becomes the parent technology, while the referenced
        /// sub-assembly technology is taken from oldPos. For example, copying a position that
        /// references technology 40 into technology 7 gives TechnologieID 40 and ObertechnologieID
        /// 7.
        /// </summary>
        public BaugruppenPosition(TechnologiePosition techPos, int technologieID, BaugruppenPosition oldPos) : base(null)
        {
            this.zdr = techPos.BaugruppenCollection.Table.AddDataRow();
            this.zdr[this.zdr.ObjektIndex] = this;
            this.TechPosID = techPos.PosID;
            this.TechnologieID = oldPos.TechnologieID;
            this.ObertechnologieID = technologieID;
            MengeFix = oldPos.MengeFix;
            this.MengeVar = oldPos.GetMengeVar();
            CanEigenleistung = oldPos.CanEigenleistung;
            CanEinkauf = oldPos.CanEinkauf;
            OptionalSelected = oldPos.OptionalSelected;
            MaterialBaugruppenBezug = oldPos.MaterialBaugruppenBezug;
            Bemerkung = oldPos.Bemerkung;
            this.zdr["fpMaterialFaktor"] = oldPos.zdr["fpMaterialFaktor"];
            this.zdr["bKundenbeistellung"] = oldPos.IsKundenbeistellung ? 1 : 0;
            // The raw column value is copied, including a database null.
            this.zdr["LagerPlatzID"] = oldPos.zdr["LagerPlatzID"];
            this.EntnommeneMenge = oldPos.EntnommeneMenge;

            this.zdr.Table.Fehlerdiagnose_SpeichernErlauben = false;
        }
	
		/// <summary>
		/// Wraps a loaded row. When a quantity has no unit, it is filled from the ppseinheitID of
		/// the technology's base article, found through its variant's article number.
		/// </summary>
		public BaugruppenPosition(DatabaseLibrary.ZephirDataRow zdr) : base(zdr)
		{
            if (this.TechnologieID != 0)
            {
                // hole die mengenEinheit, wenn de nicht vorhanden ist
                string sql = "SELECT ba.ppseinheitID FROM technologie t JOIN varianten v ON v.aartikelnummer = t.atechnologienummer JOIN basisartikel ba ON v.BasisartikelID = ba.BasisartikelID WHERE t.technologieid = " + this.TechnologieID;
                // A missing fixed quantity becomes a WertEinheit in the base article's unit.
                if (this.MengeFix == (WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit)null)
                {
                    using (DatabaseLibrary.IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql, new DatabaseLibrary.Parameter[0]))
                    {
                        if (reader.Read())
                        {
                            this.MengeFix = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(reader.GetInt32("ppseinheitID")));
                        }
                    }
                }
                // A missing variable quantity gets value 0 when the fixed quantity is non-zero,
                // and 1 otherwise. For example, a fixed quantity of 3 gives a variable 0, and a
                // fixed 0 gives a variable 1, so some quantity is always present.
                if (this.GetMengeVar() == (WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit)null)
                {
                    using (DatabaseLibrary.IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql, new DatabaseLibrary.Parameter[0]))
                    {
                        if (reader.Read())
                        {
                            this.zdr["fpMengeVar"] = this.MengeFix.Wert != 0 ? 0 : 1;
                            this.zdr["fpMengeVarWE"] = reader.GetInt32("ppseinheitID");
                        }
                    }
                }
            }
		}
        
      
        /// <summary>
        /// Deletes only this row in its table; it neither touches the pending deletion set nor
        /// updates the database.
        /// </summary>
        public void Delete()
        {
            this.zdr.Delete();

        }

        /// <summary>
        /// Builds the transfer data for a technology position, with no purchase price, delivery
        /// time or variant, since the material is the referenced technology.
        /// </summary>
        public override MatZuordnungBaseDaten GetMatZuordnungBaseDaten()
        {
            MatZuordnungBaseDaten res = new MatZuordnungBaseDaten();
            res.TechPosMatZuordungID = this.MatZuOrdnungID;
            res.EKP = 0;
            res.Lieferzeit = null;
            res.TechnologieID = this.TechnologieID;
            res.VariantenID = 0;
            res.IstTechPosition = true;
            res.Bezeichnung = this.Bezeichnung;
            res.Bemerkung = this.Bemerkung;
            res.MengeFix = this.MengeFix;
            res.MengeVar = this.MengeVar;
            res.Bezug = MaterialBaugruppenBezug;
            res.OberTechnologieID = this.ObertechnologieID;
            res.IsKundenbeistellung = this.IsKundenbeistellung;
            res.LagerplatzID = this.LagerplatzID;
            return res;
        }
		
		/// <summary>
		/// Builds a summary text. For example, an optional position with both flags set gives
		/// "OPTIONAL, EIGENLEISTUNG &amp; EINKAUF, variable Menge: …", and neither flag adds no
		/// production text. Quantities use the configured number of PPS decimal places, and reading
		/// Losgröße loads the Technologie.
		/// </summary>
		public override string ToString()
		{
			string res = "";
            if (this.OptionalSelected == OptionalSelected.OptionalAndNonSelected || this.OptionalSelected == OptionalSelected.OptionalAndSelected)
            {
                res += "OPTIONAL, ";
            }
            if (this.CanEigenleistung && this.CanEinkauf)
            {
                res += "EIGENLEISTUNG & EINKAUF, ";
            }
            else if (this.CanEigenleistung && !this.CanEinkauf)
            {
                res += "EIGENLEISTUNG, ";
            }
            else if (!this.CanEigenleistung && this.CanEinkauf)
            {
                res += "EINKAUF, ";
            }
			res += "variable Menge: " + this.GetMengeVar().ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + "; fixe Menge: " + this.MengeFix.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + "; Losgröße: " + this.Technologie.Losgröße.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
			return res;
		}
        #region Statische Mehtoden
        /// <summary>
        /// Finds the stammtechnologien that use the given variant, directly or at every level, and
        /// returns the variant IDs whose technologieID is one of them, or an empty array.
        /// </summary>
        public static int[] GetOberArtikelIDs(int baugruppenArtikelID, bool rekursiv)
        {
            int[] ids = GetOberTechnologieIDs(baugruppenArtikelID, rekursiv, false, 0);
            if (ids.Length == 0)
            {
                return new int[0];
            }
            // ids has at least one element here, so ids[0] opens the IN list.
            string sql = "SELECT VariantenID FROM varianten WHERE technologieID in (" + ids[0];
            for (int i = 1; i < ids.Length; i++)
            {
                sql += ", " + ids[i];
            }
            sql += ")";

            System.Collections.ArrayList al = new System.Collections.ArrayList();
            using (DatabaseLibrary.IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql, new DatabaseLibrary.Parameter[0]))
            {
                while (reader.Read())
                {
                    al.Add(reader.GetInt32("VariantenID"));
                }
            }

            int[] res = new int[al.Count];
            for (int i = 0; i < al.Count; i++)
            {
                res[i] = (int)al[i];
            }
            return res;
        }
        /// <summary>
        /// gibt alle Technologien zurück, die die Baugruppe direkt verwenden, oder theoretisch indirekt über mehrere Baugruppen im Verhältnis n:n (eine kann mehrere, und eine mehreren anderen Baugruppen in der Struktur angehören)
        /// </summary>
        /// <param name="baugruppenArtikelID">Ausgangs-Baugruppe</param>
        /// <param name="rekursiv">false, wenn direkte Obertechnologien</param>
        /// <param name="fertigigungsaufträge">Gibt nur Stamm-Technologien zurück, wenn diese den Wert auf false setzen</param>
        /// <param name="archivstatus">wird nicht ausgewertet</param>
        /// <returns>Einen Int-Array der TechnologieIDs</returns>
        public static int[] GetOberTechnologieIDs(int baugruppenArtikelID, bool rekursiv, bool fertigigungsaufträge, int archivstatus)
        {
            // The starting technologies are those whose number equals the article number of the
            // given variant ID.
            System.Collections.ArrayList al = new System.Collections.ArrayList();
            using (DatabaseLibrary.IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT t.TechnologieID FROM varianten v JOIN technologie t ON t.aTechnologienummer = v.aArtikelnummer WHERE v.VariantenID = " + baugruppenArtikelID, new DatabaseLibrary.Parameter[0]))
            {
                while (reader.Read())
                {
                    if (!reader.IsDBNull("TechnologieID"))
                    {
                        al.Add(reader.GetInt32("TechnologieID"));
                    }
                }
            }
            // No technology for the variant means there are no parents, and an empty array is
            // returned.
            if (al.Count < 1)
            {
                return new int[0];
            }
            // all collects every parent found; alSub holds the IDs found in the previous round,
            // whose parents are looked up next.
            System.Collections.ArrayList all = new System.Collections.ArrayList();
            System.Collections.ArrayList alSub = new System.Collections.ArrayList();
            // Wiederhole max 50 mal
            for (int count = 0; count < 50; count++)
            {
                // At most 50 levels are walked, and the walk stops once a round finds nothing.
                if (count > 0 && alSub.Count < 1)
                {
                    break;
                }
                // The first round queries the parents of the start IDs, and later rounds query the
                // parents of the previous round's results.
                string sql = "SELECT DISTINCT tpmz.OberTechnologieID FROM Technologie t JOIN techposmatzuordnung tpmz ON tpmz.TechnologieID = t.TechnologieID WHERE t.TechnologieID IN (";
                if (count == 0)
                {
                    sql += al[0];
                    for (int i = 1; i < al.Count; i++)
                    {
                        sql += ", " + ((int)al[i]);
                    }
                }
                else
                {
                    sql += alSub[0];
                    for (int i = 1; i < alSub.Count; i++)
                    {
                        sql += ", " + ((int)alSub[i]);
                    }
                }
                // IDs that are start IDs or already found are excluded, so cycles in the structure
                // cannot add an ID twice. For example, start {10} finds {20, 21}, and the next
                // round asks for parents of 20 and 21 that are not 10, 20 or 21.
                sql += ") AND (tpmz.OberTechnologieID NOT IN (" + al[0];
                for (int i = 1; i < al.Count; i++)
                {
                    sql += ", " + ((int)al[i]);
                }

                for (int i = 0; i < all.Count; i++)
                {
                    sql += ", " + ((int)all[i]);
                }
                sql += "))";
                bool bNew = false;
                // The frontier is emptied before the reader refills it with this round's results.
                alSub.Clear();
                using (DatabaseLibrary.IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql, new DatabaseLibrary.Parameter[0]))
                {
                    while (reader.Read())
                    {
                        alSub.Add(reader.GetInt32("OberTechnologieID"));
                        all.Add(reader.GetInt32("OberTechnologieID"));
                        bNew = true;
                    }
                }
                // Without rekursiv only the direct parents are collected; a round without new IDs
                // also ends the walk.
                if (!rekursiv || !bNew)
                {
                    break;
                }

            }
            if (all.Count == 0)
            {
                return new int[0];
            }
            else if (fertigigungsaufträge)
            {
                int[] res = new int[all.Count];
                for (int i = 0; i < all.Count; i++)
                {
                    res[i] = (int)all[i];
                }
                return res;
            }

            // Otherwise the result is narrowed to stammtechnologien (Kopienummer = 0), and the
            // list is reused for the filtered IDs.
            string sql2 = "SELECT TechnologieID FROM Technologie WHERE TechnologieID in (" + all[0];
            for (int i = 1; i < all.Count; i++)
            {
                sql2 += ", " + ((int)all[i]);
            }
            sql2 += ") AND Kopienummer = 0";
            all.Clear();

            using (DatabaseLibrary.IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql2, new DatabaseLibrary.Parameter[0]))
            {
                while (reader.Read())
                {
                    all.Add(reader.GetInt32("TechnologieID"));
                }
            }

            int[] res2 = new int[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                res2[i] = (int)all[i];
            }
            return res2;

        }
      
        #endregion
        #region Methoden
        /// <summary>
        /// New positions and positions that reference a stammtechnologie (KopieNummer 0) are
        /// refused with ZephirException. Because of short-circuiting, a new position is refused
        /// without loading its Technologie. Saving goes through the row's table.
        /// </summary>
        public override void Update()
		{
			if(this.IsNew || this.Technologie.KopieNummer == 0)
			{
				throw new DatabaseLibrary.ZephirException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Eine Baugruppe darf keine Stammtechnologie referenzieren"));
			}
			this.zdr.Table.Update();
		}
        #endregion
        #region Properties
        /// <summary>
        /// The getter takes a snapshot of the editable values, with a database-null material factor
        /// read as 0. The setter writes them back, with the units taken from each quantity.
        /// </summary>
        public LightELB LightELB
        {
            get
            {
                LightELB elb = new LightELB();
                elb.MengeFix = this.MengeFix;
                elb.MengeVar = this.MengeVar;
                elb.EntnommeneMenge = this.EntnommeneMenge;
                elb.CanEigen = this.CanEigenleistung;
                elb.CanLager = this.CanEinkauf;
                elb.MaterialFaktor = this.zdr.IsDBNull("fpMaterialFaktor") ? 0 : (decimal)this.zdr["fpMaterialFaktor"];
                // Both optional states, unselected and selected, map to IsOptional.
                elb.IsOptional = this.OptionalSelected == OptionalSelected.OptionalAndNonSelected || this.OptionalSelected == OptionalSelected.OptionalAndSelected;
                elb.MaterialBaugruppenBezug = MaterialBaugruppenBezug;
                elb.Bemerkung = this.Bemerkung;
                return elb;
            }
            set
            {
                this.zdr["fpMengeFix"] = value.MengeFix.Wert;
                this.zdr["fpMengeFixWE"] = value.MengeFix.AktEinheit.ID;
                this.zdr["fpMengeVar"] = value.MengeVar.Wert;
                this.zdr["fpMengeVarWE"] = value.MengeVar.AktEinheit.ID;
                this.zdr["bEigenfertigung"] = value.CanEigen ? 1 : 0;
                this.zdr["bLagerentnahme"] = value.CanLager ? 1 : 0;
                this.zdr["fpMaterialFaktor"] = value.MaterialFaktor;
                // Setting IsOptional stores OptionalAndNonSelected, so a previously selected
                // optional position becomes unselected again.
                this.OptionalSelected = value.IsOptional ? OptionalSelected.OptionalAndNonSelected : 0;
                this.MaterialBaugruppenBezug = value.MaterialBaugruppenBezug;
                this.Bemerkung = value.Bemerkung;
                this.EntnommeneMenge = value.EntnommeneMenge;
            }
        }
        #endregion
	}
    #region LightELB
    /// <summary>
    /// Plain value holder for the editable fields of a sub-assembly position; the fields are
    /// internal, so only code in this assembly reads or sets them. The storage location and
    /// customer supply flag are not included.
    /// </summary>
    public class LightELB
    {
        internal WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit MengeFix;
        internal WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit MengeVar;
        internal WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit EntnommeneMenge;

        internal bool CanEigen;
        internal bool CanLager;

        internal decimal MaterialFaktor;
        internal bool IsOptional;
        internal PPS.Enumerations.MatBgBezug MaterialBaugruppenBezug;
        internal string Bemerkung;

        public LightELB()
        {
        } 

    }
    #endregion

    
}
