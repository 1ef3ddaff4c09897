/*
 * Data class for an external service assigned to a technology position, persisted by the
 * ZephirDatenklasse base in table Fremdleistungtechposzuo. GetSaveFields and LoadFields map the
 * columns, and LoadFields also looks up the drawing number from the article master. The variant id
 * and the variant's order offset are loaded lazily from varianten by article number, and setting
 * ArtikelNummer clears both so that the next read queries again. Vorlaufzeit prefers a lead time
 * found through the position's staggered prices or the supplier article master. It falls back to
 * the variant offset and then to an empty value of unit 14.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Base;
using System.Collections;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using Fenvito.Dal;
using WindowsControlLibrary;
using ArtikelModul.Rabatte;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Enthält die Daten einer Fremdleistung
	/// </summary>
	public class FremdleistungTechPos : ZephirDatenklasse
	{
		#region Felder

		/// <summary>
		/// -1 means not yet loaded, and 0 means the article has no variant row.
		/// </summary>
		private int variantenID = -1;
		private string artikelNummer = null;
		private string artikelBezeichnung = null;
		private string artikelBezeichnung2 = null;
		private string artikelZeichnungsnummer = null;
		private string artikelBemerkung = null;
        private int techPosID;
		/// <summary>
		/// Holds the variant's order offset after variantenIDLaden, or the catalog lead time once
		/// Vorlaufzeit finds a positive one.
		/// </summary>
		private WertEinheit vorlaufzeit;
        /// <summary>
        /// Null until the first read of Vorlaufzeit, then computed once per instance for the
        /// techPosID current at that moment.
        /// </summary>
        private WertEinheit vorlaufzeitLieferantenkatalog;
        private decimal beistellwert;
		#endregion
		#region Properties
        /// <summary>
        /// The getter always runs the lazy variant lookup first, so reading the property may query
        /// the database.
        /// </summary>
        [ZephirDatenklasse.StoredInDatabase("VariantenID", ColumnType = ColumnDescriptorType.WriteOnly)]
		public int VariantenID
		{
			get
			{
				this.variantenIDLaden();
				return this.variantenID;
			}
			set
			{
				this.variantenID = value;
			}
		}

        public WertEinheit Vorlaufzeit
        {
            get
            {
                // Loads the variant first so that vorlaufzeit already holds the variant offset
                // before a positive catalog value can replace it.
                this.variantenIDLaden();

                if (this.vorlaufzeitLieferantenkatalog == null)
                {
                    // Starts from a value of unit 14. The later checks treat it as empty while its
                    // Wert is 0.
                    this.vorlaufzeitLieferantenkatalog = new WertEinheit(EinheitenTabelle.GetEinheitByID(14));
                    Hashtable lieferanten = new Hashtable();
                    Hashtable lieferantenArtikelIDs = new Hashtable();
                    Rabatt[] rabatte = RabattCollection.TechnologiePositionStaffelpreise(techPosID).Rabatte;
                    // With exactly one staggered price, that price's lead time is used if it is
                    // set and positive.
                    if (rabatte.Length == 1)
                    {
                        if (rabatte[0].Lieferzeit != null && rabatte[0].Lieferzeit.Wert > 0)
                        {
                            this.vorlaufzeitLieferantenkatalog = rabatte[0].Lieferzeit;
                        }
                    }
                    // Otherwise it collects the distinct supplier article ids and supplier ids,
                    // using the Hashtables as sets.
                    if (this.vorlaufzeitLieferantenkatalog.Wert == 0)
                    {
                        foreach (Rabatt rabatt in rabatte)
                        {
                            if (rabatt.lieferantenartikelID > 0)
                            {
                                if (!lieferantenArtikelIDs.ContainsKey(rabatt.lieferantenartikelID))
                                {
                                    lieferantenArtikelIDs.Add(rabatt.lieferantenartikelID, rabatt.lieferantenartikelID);
                                }
                            }
                            if (rabatt.LieferantID > 0)
                            {
                                if (!lieferanten.ContainsKey(rabatt.LieferantID))
                                {
                                    lieferanten.Add(rabatt.LieferantID, rabatt.LieferantID);
                                }
                            }
                        }
                        // The master is queried only for a single supplier or for known supplier
                        // article ids. The leading 0 keeps the IN list valid when no ids were
                        // collected, and ids 5 and 9 give IN (0,5,9).
                        if (lieferanten.Count == 1 || lieferantenArtikelIDs.Count > 0)
                        {
                            string whereClause = "SELECT DISTINCT fpLieferzeit, fpLieferzeitWE "
                                + "FROM lieferantenartikelstamm "
                                + "WHERE  lieferantenartikelstammid IN (0";
                            foreach (DictionaryEntry de in lieferantenArtikelIDs)
                            {
                                whereClause += "," + de.Key;
                            }
                            whereClause += ")";
                            using (IDataReaderEx rd =
                                Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(whereClause))
                            {
                                // The value is adopted only if the query returns exactly one
                                // distinct lead time and unit pair that is not null. Two different
                                // pairs leave the lead time empty.
                                if (rd.Read())
                                {
                                    WertEinheit t = WE.GetWertEinheit(rd, "fpLieferzeit");
                                    if (t != null)
                                    {
                                        if (!rd.Read())
                                        {
                                            this.vorlaufzeitLieferantenkatalog = t;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // A positive catalog value is written into vorlaufzeit, so it stays there until
                // ArtikelNummer is set again.
                if (this.vorlaufzeitLieferantenkatalog.Wert > 0)
                {
                    this.vorlaufzeit = this.vorlaufzeitLieferantenkatalog;
                }

                // No variant offset and no catalog value give a fresh empty value of unit 14,
                // which is not cached.
                if (this.vorlaufzeit == null)
                {
                    return new WertEinheit(EinheitenTabelle.GetEinheitByID(14));
                }
                return this.vorlaufzeit;
            }
        }

        [ZephirDatenklasse.StoredInDatabase("techposid")]
        public int TechPosID
        {
            get
            {
                return techPosID;
            }
            set
            {
                techPosID = value;
            }
        }

        [ZephirDatenklasse.StoredInDatabase("aArtikelNummer")]
        public string ArtikelNummer
		{
			get
			{
				return this.artikelNummer;
			}
			set
			{
				this.artikelNummer = value;
				// Clearing these makes the next read of VariantenID or Vorlaufzeit query varianten
				// for the new article number. The catalog lead time is not cleared.
				this.variantenID = -1;
				this.vorlaufzeit = null;
			}
		}
        [ZephirDatenklasse.StoredInDatabase("aArtikelBezeichnung")]
        public string ArtikelBezeichnung
		{
			get
			{
				return this.artikelBezeichnung;
			}
			set
			{
				this.artikelBezeichnung = value;
			}
		}
        [ZephirDatenklasse.StoredInDatabase("aArtikelBezeichnung2")]
        public string ArtikelBezeichnung2
		{
			get
			{
				return this.artikelBezeichnung2;
			}
			set
			{
				this.artikelBezeichnung2 = value;
			}
		}
		/// <summary>
		/// Not persisted: it has no StoredInDatabase attribute, is not in GetSaveFields, and is
		/// refilled in LoadFields.
		/// </summary>
		public string ArtikelZeichnungsnummer
		{
			get
			{
				return this.artikelZeichnungsnummer;
			}
			set
			{
				this.artikelZeichnungsnummer = value;
			}
		}
        [ZephirDatenklasse.StoredInDatabase("aArtikelBemerkung")]
        public string ArtikelBemerkung
		{
			get
			{
				return this.artikelBemerkung;
			}
			set
			{
				this.artikelBemerkung = value;
			}
		}


		/// <summary>
		/// Saved and loaded explicitly in GetSaveFields and LoadFields rather than through an
		/// attribute.
		/// </summary>
		public decimal Beistellwert
		{
			get { return beistellwert; }
			set { beistellwert = value; }
		}

		#endregion

		#region Konstruktoren
		public FremdleistungTechPos(Technologie parent) : base(parent)
		{
		}

		public FremdleistungTechPos(Technologie parent, int ID) : base(parent,ID)
		{
		}
		#endregion

		#region Überschriebene Methoden
		/// <summary>
		/// Supplies the table, the entity name and its grammatical gender to the base class.
		/// </summary>
		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Schema.Tables.Fremdleistungtechposzuo;
			parms.EntityBezeichnung = "FremdleistungTechPosZuordnung";
			parms.EntityGeschlecht = Geschlecht.Feminin;
		}

        /// <summary>
        /// Writes six columns. VariantenID and ArtikelZeichnungsnummer are not among them.
        /// </summary>
        protected override Parameter[] GetSaveFields()
        {
            Parameter[] str = new Parameter[]
			{
				new Parameter("aArtikelNummer", artikelNummer),
				new Parameter("aArtikelBezeichnung", artikelBezeichnung),
				new Parameter("aArtikelBezeichnung2", artikelBezeichnung2),
				new Parameter("aArtikelBemerkung", artikelBemerkung),
				new Parameter("techPosID", techPosID),
				new Parameter("Beistellwert", Beistellwert)
			};
            return str;
        }

        protected override void LoadFields(IDataReaderEx rd)
		{
			// Goes through the property setter, which also resets the variant and lead time caches
			// for the loaded article.
			this.ArtikelNummer = rd.GetNullsafeString("aArtikelNummer");
            this.ArtikelBezeichnung = rd.GetNullsafeString("aArtikelBezeichnung");
            this.ArtikelBezeichnung2 = rd.GetNullsafeString("aArtikelBezeichnung2");
            this.ArtikelBemerkung = rd.GetNullsafeString("aArtikelBemerkung");
            this.TechPosID = rd.GetInt32("techPosID");            
			// Must run after ArtikelNummer is set, because the drawing number is looked up by that
			// number.
			this.ArtikelZeichnungsnummer = WaWi.Artikel.Artikelstamm.Artikel.GetZeichnungsnummer(this.ArtikelNummer);

			this.beistellwert = rd.GetDecimal("Beistellwert");
		}
		#endregion
		#region Private Methoden
		/// <summary>
		/// Queries at most once while variantenID stays -1. Both outcomes set it to a value other
		/// than -1, so later reads reuse the result.
		/// </summary>
		private void variantenIDLaden()
		{
			if (this.variantenID == -1)
			{
				// The rows are ordered by VariantenID, so the first row read is the smallest
				// variant ID with its order offset.
				using (IDataReaderEx rd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT MIN(VariantenID) AS VarID, fpOffsetBestell, fpOffsetBestellWE FROM varianten WHERE aArtikelNummer = '" + DbTools.Escape(artikelNummer) + "' GROUP BY VariantenID ORDER BY VariantenID"))
				{
					if(!rd.Read())
					{
						// No variant row stores 0, which stops further queries and leaves
						// vorlaufzeit unchanged.
						this.variantenID = 0;
					}
					else
					{
						this.variantenID = rd.GetNullsafeInt("VarID");
						this.vorlaufzeit = WE.GetWertEinheit(rd, "fpOffsetBestell");
					}
				}
			}
		}
		#endregion
	}
}
