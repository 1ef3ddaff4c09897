/*
 * Models one storage place inside a storage area, backed by a row in the lagerplatz table. The
 * public constructor inserts that row at once, inside a transaction, and adds the instance to the
 * area's list and to LagerManager. Its other attributes reach the database only through Save.
 * Laden builds instances from existing rows and Kopieren copies a place into another area; both
 * use the private constructor so no automatic insert happens. Stock and lock states are queried
 * from the database on each access, and equality and hashing rely on the database ID alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using System.Data;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

using DatabaseLibrary;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Base;
using WaWi.Artikel.Artikelstamm;

namespace WaWi.Artikel.Lagerverwaltung
{
	public class LagerPlatz : IDatabaseRow
	{
		/// <summary>
		/// Taken from the user who is current when the instance is created, and used for every
		/// instance query except the static ones and GetBestand.
		/// </summary>
		private DB_Connection dbConn = User.Current.Datenbankverbindung;

		/// <summary>
		/// Created lazily by Dummy through the private constructor, so it has no area, ID 0 and no
		/// database row.
		/// </summary>
		static private LagerPlatz dummyLagerplatz;

		#region -- Felder ----
        protected WertEinheit höhe, länge, breite, tragkraft;
		protected Artikel.Artikelstamm.Artikel artikel; // Artikel zu dem, die Lagerdaten hier gehören
		protected LagerBereich bereich; // Lagerbereich, zu dem dieser Lagerplatz gehört.
		protected string bezeichnung; // Bezeichnung des Lagerplatzes
		protected int id; // ID des Lagerplatzes in der Datenbank
		protected int nummer; // Nummer für diesen Lagerplatz innerhalb des Lagerbereichs.
		protected int kapazität; // Kapazität dieses Lagerplatzes (Inhaltstyp: int / {Stück})
		protected bool isDefault; //wenn true, dann ist dieser Lagerplatz der Standardlagerplatz des Lagerbereichs, in dem er steckt
		protected bool isNew; // wird true, wenn dieser Lagerplatz neu angelegt wurde.
		public bool Archiviert;
		public bool LagerplatzSperre;
		#endregion---------

		#region ---- Konstruktoren ----
		private LagerPlatz() { }
		internal LagerPlatz(LagerBereich Bereich) : this(Bereich, false) { }

		/// <summary>
		/// Insert runs before isDefault and the name are set, so the new row holds only area,
		/// storage location and number; the name, capacity and dimensions set below are written
		/// only by a later Save.
		/// </summary>
		public LagerPlatz(LagerBereich Bereich, bool IsDefault)
		{
			bereich = Bereich;

			this.Insert();

			isDefault = IsDefault;
			// isDefault must be assigned before Bezeichnung, because the setter stores an empty
			// name for default places.
			if (isDefault)
				Bezeichnung = "";
			else
				Bezeichnung = Sprachtools.Translate("Neuer Lagerplatz");
			kapazität = 0;
            höhe = new WertEinheit(EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Länge));
            länge = new WertEinheit(EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Länge));
            breite = new WertEinheit(EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Länge));
            tragkraft = new WertEinheit(EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Gewicht));
		}

		#endregion ---------

		internal static LagerPlatz Dummy
		{
			get
			{
				if ((object)dummyLagerplatz == null)
					dummyLagerplatz = new LagerPlatz();

				return dummyLagerplatz;
			}
		}

		public Artikel.Artikelstamm.Artikel Artikel
		{
			set { artikel = value; }
			get { return artikel; }
		}

		public LagerBereich LagerBereich
		{
			get { return bereich; }
		}

		public Lager Lager
		{
			get { return bereich.Lager; }
		}

        public WertEinheit Breite
        {
            set { breite = value; }
            // A null field yields a fresh zero value in the standard length unit without storing
            // it, so the field stays null; Höhe, Länge and Tragfähigkeit behave the same way.
            get { return breite ?? new WertEinheit(0, EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Länge)); }
        }
		public WertEinheit Höhe
		{
			set { höhe = value; }
			get { return höhe ?? new WertEinheit(0, EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Länge)); }
		}
        public WertEinheit Länge
        {
            set { länge = value; }
            get { return länge ?? new WertEinheit(0, EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Länge)); }
        }
        public WertEinheit Tragfähigkeit
        {
            set { tragkraft = value; }
            get { return tragkraft ?? new WertEinheit(0, EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Gewicht)); }
        }

		public bool IsDefault
		{
			get { return isDefault; }
			set { isDefault = value; }
		}

		public bool IsHilfslager
		{
			// True for every area type except Normal, so all special types below count as
			// auxiliary stores.
			get { return bereich.LagerTyp != LagerTyp.Normal; }
		}

		public bool IsKundenbeistellung
		{
			get { return bereich.LagerTyp == LagerTyp.Kundenbeistelllager; }
		}
        public bool IsKundenkonsignationsnlager
        {
            get { return bereich.LagerTyp == LagerTyp.Kundenkonsignationslager; }
        }

		public bool IsLieferantenbeistellung
		{
            get { return bereich.LagerTyp == LagerTyp.Lieferantenbeistelllager; }
		}

		public bool IsNew
		{
			set { isNew = value; }
			get { return isNew; }
		}

		public bool IsReparaturlager
		{
			get { return bereich.LagerTyp == LagerTyp.Reparaturlager; }
		}
        public bool IstVirtuell
        {
            get
            {
                return bereich.IstVirtuell;
            }
        }

		public bool IsZwischenlager
		{
			get { return ((bereich.LagerTyp == LagerTyp.Wareneingangslager) || (bereich.LagerTyp == LagerTyp.Warenausgangslager)); }
		}

        public bool LagerBereichSperre
        {
            get { return GetLagerBereichSperre(id); }
        }

        /// <summary>
        /// Static so it can be asked without a loaded instance. Returns true only if the area flag
        /// comes back as the string "1"; no matching place, a null flag or any other value gives
        /// false.
        /// </summary>
        public static bool GetLagerBereichSperre(int ID)
        {
            DB_Connection DBConn = User.Current.Datenbankverbindung;
            StringBuilder q = new StringBuilder();
            // The SELECT is prefixed with the connection's cache expression before the column.
            q.Append("SELECT ").Append(DBConn.Functions.SQL_Cache.ExpressionString).Append(" bBereichsperre");
            q.Append(" FROM lagerbereich lb");
            q.Append(" LEFT JOIN lagerplatz lp ON lp.LagerbereichID=lb.LagerBereichID");
            q.Append(" WHERE lp.LagerplatzID=").Append(ID);
            object BereichGesperrt = DBConn.getScalar(q.ToString());
            return (BereichGesperrt != null && BereichGesperrt.ToString() == "1");
        }
        public bool LagerSperre
        {
            get { return GetLagerSperre(id); }
        }

        /// <summary>
        /// Same pattern as GetLagerBereichSperre, but reads the lock flag of the storage location
        /// joined through LagerOrtID.
        /// </summary>
        public static bool GetLagerSperre(int ID)
        {
            DB_Connection DBConn = User.Current.Datenbankverbindung;
            StringBuilder q = new StringBuilder();
            q.Append("SELECT ").Append(DBConn.Functions.SQL_Cache.ExpressionString).Append(" lo.bLagersperre");
            q.Append(" FROM lagerort lo");
            q.Append(" JOIN lagerplatz lp ON lp.LagerOrtID=lo.LagerOrtID");
            q.Append(" WHERE lp.LagerplatzID=").Append(ID);
            object GesperrtLager = DBConn.getScalar(q.ToString());
            return (GesperrtLager != null && GesperrtLager.ToString() == "1");
        }

        /// <summary>
        /// Zero when no article is assigned; otherwise the stock row for the article's ID is looked
        /// up.
        /// </summary>
        public decimal Bestand
        {
            get
            {
                if (Artikel != null)
                {
                    return BestandFürVariante(Artikel.ID);
                }
                return 0m;
            }
        }

        public decimal BestandFürVariante(int VariantenID)
        {
            // Returns 0 when no lagervariante row exists for this place and variant.
            object o = dbConn.getScalar(string.Format("SELECT fpBestand FROM lagervariante WHERE LagerplatzID={0} AND VariantenID={1}", id, VariantenID));
            if (o == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToDecimal(o);
            }
        }


		#region Properties
		public int ID
		{
			set { id = value; }
			get { return id; }
		}
		public int Kapazität
		{
			set { kapazität = value; }
			get { return kapazität; }
		}
		public int Nummer
		{
			set { nummer = value; }
			get { return nummer; }
		}
		public string Bezeichnung
		{
			// Default places always store an empty name; null is stored as an empty string.
			set { bezeichnung = (isDefault) ? "" : value ?? ""; }
			get
			{
				if (isDefault)
					return "";

				// A blank stored name falls back to the number, e.g. Nummer 7 with no name
				// displays as "7".
				if (!string.IsNullOrWhiteSpace(bezeichnung))
					return bezeichnung;

				return nummer.ToString();
			}
		}

	    /// <summary>
	    /// Unlike Bezeichnung, the getter returns the stored name without the number fallback.
	    /// </summary>
	    internal string InterneBezeichnung
	    {
            set { bezeichnung = (isDefault) ? "" : value ?? ""; }
            get { return (isDefault) ? "" : bezeichnung ?? ""; }
		}

		public string FullName
		{
			get
			{
				// Read through the property, so the comparisons below use the number fallback when
				// no name is stored.
				string localBezeichnung = Bezeichnung;

				if (isDefault)
					return bereich.FullName;

				// Three cases: a name equal to the area's full name with separators replaced by
				// spaces becomes Separator2 plus the name; a name equal to the area's own
				// Bezeichnung becomes the Lager's name, a space, Separator2 and the name; any
				// other name is appended to the area's full name with Separator.
				if (bereich.FullName.Replace(Lager.Separator, " ") == localBezeichnung)
					return Lager.Separator2 + localBezeichnung;
				else if (bereich.Bezeichnung == localBezeichnung)
					return this.Lager.Bezeichnung + " " + Lager.Separator2 + localBezeichnung;
				else
					return bereich.FullName + Lager.Separator + localBezeichnung;
			}
		}

		public string FullNumber
		{
			get
			{
				StringBuilder str = new StringBuilder();
				str.Append(this.LagerBereich.FullNumber);
				if (!isDefault) // Standardlagerplätze sollen keine Nummer bekommen
				{
					// Example: area number "2" and place number 5 give "2", Separator, "5"; a
					// default place returns just the area number.
					str.Append(Lager.Separator).Append(this.nummer);
				}
				return str.ToString();
			}
		}
		#endregion

		private void AddToManager(int ID)
		{
			LagerManager.AddLagerPlatz(this);
		}

		public void Delete()
		{
			// Removes the row and the entry in the area's list; the LagerManager registration is
			// not touched here.
			dbConn.nonquery("DELETE FROM lagerplatz WHERE LagerplatzID=" + id);

			bereich.Lagerplätze.Remove(this);
		}

		public override bool Equals(object B)
		{
			// Delegates to operator ==, so two instances with the same ID are equal.
			if (B != null && B is LagerPlatz)
				return (B as LagerPlatz == this);

			return false;
		}

		/// <summary>
		/// Gibt den aktuellen Bestand an Waren und das Verfügbare dieses Lagerplatzes zurück.
		/// </summary>
		/// <param name="Bestellt">dazu bestellte Waren, welche jedoch noch nicht verfügbar sind</param>
		public decimal GetBestand(out decimal Bestellt, out decimal Verfügt, out decimal InProduktion)
		{
			StringBuilder cmdText = new StringBuilder();

			// IFNULL around each SUM gives zeros instead of NULL when the place has no
			// lagervariante rows. The column order is Bestand, Verfuegt, Bestellt, InProduktion,
			// which the index reads below follow.
			cmdText.Append("SELECT IFNULL(SUM(fpBestand),0),IFNULL(SUM(fpVerfuegt),0),IFNULL(SUM(fpBestellt),0),IFNULL(SUM(fpInProduktion),0)").
			Append(" FROM lagervariante").
			Append(" WHERE LagerplatzID=").Append(id);

			IList li = User.Current.Datenbankverbindung.getSingleRow_Raw(cmdText.ToString());

			if (li != null && li.Count > 0)
			{
				Verfügt = DbTools.ToDecimal(li[1]);
				Bestellt = DbTools.ToDecimal(li[2]);
				InProduktion = DbTools.ToDecimal(li[3]);

				return DbTools.ToDecimal(li[0]);
			}
			else
			{
				Verfügt = 0M;
				Bestellt = 0M;
				InProduktion = 0M;
				return 0M;
			}
		}

		/// <summary>
		/// Consistent with operator ==, which also compares only the ID.
		/// </summary>
		public override int GetHashCode()
		{
			return id.GetHashCode();
		}

		private void Insert()
		{
			// The place is added to the area list before the number is computed, so the loop below
			// sees itself; with its number still 0 it does not affect the maximum.
			bereich.Lagerplätze.Add(this);

			IDbTransaction trans = dbConn.BeginTransaction();
			try
			{

			// Example: existing numbers 1, 3 and 2 give a new number of 4; an empty area otherwise
			// gives 1.
			if (this.nummer == 0)
			{
				// error proof:  the real next Nummer also when loaded without all Childs
				foreach (LagerPlatz LP in this.bereich.Lagerplätze)
				{
					this.nummer = Math.Max(this.nummer, LP.nummer);
				}
				this.nummer++;
			}

			id = dbConn.InsertValues_ID("lagerplatz",
				new Parameter("LagerbereichID", bereich.ID),
				new Parameter("LagerortID", bereich.Lager.ID),
				new Parameter("Nummer", nummer));

            isNew = true;

			dbConn.Commit();
			}
			catch (Exception)
			{
				trans.Rollback();
				bereich.Lagerplätze.Remove(this);
				throw;
			}

			AddToManager(id);
		}

		/// <summary>
		/// Returns true when another place in the same area already uses the given number; the
		/// place's own row is excluded by its ID.
		/// </summary>
		public bool CheckNummer(int Nummer)
		{
			string query = string.Format("SELECT LagerplatzID FROM lagerplatz WHERE LagerplatzID<>{0} AND LagerbereichID={1} AND Nummer={2}", this.id, this.bereich.ID, Nummer);
			object o = dbConn.getScalar(query);

			return o != null;
		}

		/// <summary>
		/// Schreibt die Attribute des Lagerplatzes in die entsprechende DB-Tabelle.
		/// </summary>
		public void Save()
		{
            // Writes the raw name field, so a place without a name stores an empty string rather
            // than the number shown by Bezeichnung.
            ParameterArray pA = new ParameterArray();

            pA.Add(new Parameter("LagerbereichID", this.bereich.ID));
            pA.Add(new Parameter("LagerortID", this.bereich.Lager.ID));
            pA.Add(new Parameter("bDefault",  this.isDefault));
            pA.Add(new Parameter("Nummer",  this.nummer));
            pA.Add(new Parameter("aBez", bezeichnung));
            pA.Add(new Parameter("Kapazitaet", kapazität));
            pA.AddRange(WertEinheitParameter.ParameterArray("fpHoehe", höhe));
            pA.AddRange(WertEinheitParameter.ParameterArray("fpLaenge", länge));
            pA.AddRange(WertEinheitParameter.ParameterArray("fpBreite", breite));
            pA.AddRange(WertEinheitParameter.ParameterArray("fpTragkraft", tragkraft));
            pA.Add(new Parameter("VariantenID", artikel == null ? null : artikel.VariantenID));
            pA.Add(new Parameter("bArchiv", this.Archiviert));
			pA.Add(new Parameter("bLagerplatzSperre", LagerplatzSperre));

            // Updates the existing row by ID; the row must already exist, as created by Insert,
            // Kopieren or a previous load.
            dbConn.UpdateValues("lagerplatz", "LagerplatzID=" + id.ToString(), pA);

            isNew = false;
		}

		public override string ToString()
		{
			return this.FullName;
		}

		public static bool operator ==(LagerPlatz A, LagerPlatz B)
		{
			// Two null references are equal, a null and a non-null never are; otherwise the IDs
			// decide.
			if ((object)B == null)
			{
				return (object)A == null;
			}
			else
			{
				return (object)A != null && A.ID == B.ID;
			}
		}

		public static bool operator !=(LagerPlatz A, LagerPlatz B)
		{
			return !(A == B);
		}

		#region static methods

		/// <summary>
		/// Builds the copy with the private constructor and inserts the row itself, so Insert is
		/// not used and the area list receives the copy only when Lagerplätzehinzufügen is true.
		/// </summary>
		public static LagerPlatz Kopieren(LagerPlatz Alterplatz, Lager Lagerneu, LagerBereich Bereichneu, bool Lagerplätzehinzufügen)
		{
			LagerPlatz LP = new LagerPlatz();
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			// Starts as a placeholder so the catch block can call Rollback even if
			// BeginTransaction itself throws.
			IDbTransaction trans = DummyTransaction.Instance;
			try
			{
				trans = dbConn.BeginTransaction();

				LP.bereich = Bereichneu;
				// Set before Bezeichnung so the name setter already knows whether the copy is a
				// default place.
				LP.IsDefault = Alterplatz.IsDefault;
				int anummer = 0;
				// The new number is one above the highest in the target area's list, 1 for an
				// empty list.
				foreach (LagerPlatz b in Bereichneu.Lagerplätze)
				{
					if (b.Nummer > anummer)
					{
						anummer = b.Nummer;
					}
				}
				LP.Nummer = anummer + 1;

				LP.Artikel = Alterplatz.Artikel;
				LP.Bezeichnung = Alterplatz.Bezeichnung;
				LP.Kapazität = Alterplatz.Kapazität;
				LP.tragkraft = Alterplatz.tragkraft;
				LP.Breite = Alterplatz.Breite;
				LP.Länge = Alterplatz.Länge;
				LP.Höhe = Alterplatz.Höhe;
				// Unlike Insert, all attributes go into the insert, with separate value and unit
				// columns for each dimension; the storage location comes from Lagerneu, not from
				// the new area's Lager. Archiviert and LagerplatzSperre are not copied.
				LP.ID = dbConn.InsertValues_ID("lagerplatz",
					new Parameter("LagerbereichID", LP.bereich.ID),
					new Parameter("LagerortID", Lagerneu.LagerID),
					new Parameter("Nummer", LP.nummer),
					new Parameter("aBez", LP.bezeichnung),
					new Parameter("bDefault", LP.isDefault),
					new Parameter("Kapazitaet", LP.kapazität),
                    new WertParameter("fpHoehe", LP.höhe),
                    new WertParameter("fpLaenge", LP.länge),
                    new WertParameter("fpBreite", LP.breite),
                    new WertParameter("fpTragkraft", LP.tragkraft),
					new EinheitParameter("fpHoeheWE", LP.höhe),
					new EinheitParameter("fpLaengeWE", LP.länge),
					new EinheitParameter("fpBreiteWE", LP.breite),
					new EinheitParameter("fpTragkraftWE", LP.tragkraft),
                    new Parameter("VariantenID", LP.artikel == null ? null : LP.artikel.VariantenID)
				);

				trans.Commit();

				// Marking as new and registering with LagerManager happen only after the commit.
				LP.IsNew = true;
				LagerManager.AddLagerPlatz(LP);
				if (Lagerplätzehinzufügen)
				{
					Bereichneu.Lagerplätze.Add(LP);
				}
				return LP;
			}
			catch (Exception)
			{
				trans.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Reads every row of the area into new instances without inserting anything; the returned
		/// list is not added to the area's Lagerplätze here.
		/// </summary>
		public static List<LagerPlatz> Laden(LagerBereich Lagerbereich)
		{
			List<LagerPlatz> liste = new List<LagerPlatz>();

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM lagerplatz WHERE LagerbereichID=" + Lagerbereich.ID))
			{
				while (reader.Read())
				{
					LagerPlatz lp = new LagerPlatz();
					lp.bereich = Lagerbereich;

					try
					{
						// A VariantenID of 0 leaves the article null; any exception while loading
						// the article is swallowed, so the place still loads without an article.
						lp.Artikel = reader.GetNullsafeInt("VariantenID") == 0 ? null : WaWi.Artikel.Artikelstamm.Artikel.Load(reader.GetNullsafeInt("VariantenID"));
					}
					catch (Exception) { }

					lp.id = reader.GetInt32("LagerplatzID");
					lp.Höhe = WE.GetWertEinheit(reader, "fpHoehe");
					lp.Länge = WE.GetWertEinheit(reader, "fpLaenge");
					lp.Breite = WE.GetWertEinheit(reader, "fpBreite");
					lp.tragkraft = WE.GetWertEinheit(reader, "fpTragkraft");
					lp.kapazität = reader.GetInt32("kapazitaet");
					// isDefault is read before the name so that default places end up with an
					// empty name.
					lp.isDefault = reader.GetBoolean("bDefault");
					lp.Bezeichnung = reader.GetNullsafeString("aBez");
					lp.nummer = reader.GetInt32("Nummer");
                    lp.Archiviert = reader.GetBoolean("bArchiv");
					lp.LagerplatzSperre = reader.GetBoolean("bLagerplatzSperre");

					liste.Add(lp);

					LagerManager.AddLagerPlatz(lp);
					// Each default row replaces the area's default place, so with several such
					// rows the last one read wins.
					if (lp.IsDefault)
						Lagerbereich.DefaultLagerPlatz = lp;
				}
			}

			return liste;
		}

		#endregion
	}
}
