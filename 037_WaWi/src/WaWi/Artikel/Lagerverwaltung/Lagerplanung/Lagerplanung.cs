/*
 * Represents one row of table lagerplanung, a planned quantity of one of the types Bestellt,
 * Verfügt, Reserviert, Produziert, Rückgabe or Rücknahme for an article variant and storage place,
 * and computes availability from such rows. Instances load lazily from their ID and track changes
 * through TestDirty. Save and Delete write the row and then call
 * Update_Lagervariante_Basisartikel, so the aggregated columns in lagervariante and varianten
 * follow the plan rows. Static queries sum physical stock (Bestand) and plan rows
 * (GetBestandsplanung) and add both for availability. Three static dictionaries cache loaded
 * instances and per-variant lists, and CacheDataFromDB controls them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WaWi.Artikel.Lagerverwaltung.Lagerplanung
{
	/// <summary>
	/// Der enthaltene Verweis auf den Lagerplatz zeigt immer auf den aktuellen und ggf. tatsächlichen Lagerplatz.
	/// Der Wert im Beleg kann ggf. auf einem Bereichsplatz voreingetragen sein.
	/// </summary>
	public class Lagerplanung : IDatabaseRow
	{
		#region Membervariablen

		/// <summary>
		/// Taken from User.Current when the instance is built; instance methods use it, while the
		/// static methods fetch User.Current.Datenbankverbindung again on each call.
		/// </summary>
		private DatabaseLibrary.DB_Connection dbConn = null;

		/// <summary>
		/// Cached article object; artikelID is the deciding value, and the Artikel getter reloads
		/// this object whenever its ID no longer equals artikelID.
		/// </summary>
		private WaWi.Artikel.Artikelstamm.Artikel                                       artikel                             = null;
		/// <summary>
		/// Filled from LagerplatzID through LagerManager.GetLagerPlatz; Lager_austauschen writes
		/// this field directly without marking the instance dirty.
		/// </summary>
		private LagerPlatz                                                              lagerPlatz                          = null;
		private LagerplanungsTyp                                                        typ                                 = LagerplanungsTyp.None;
		private string                                                                  belegnummer                         = "";
		private string                                                                  geschäftspartner                    = "";
		/// <summary>
		/// Set to the database date for new instances; if it is DateTime.MinValue at Save, inserts
		/// use the database date and updates leave the column out.
		/// </summary>
		private System.DateTime                                                         erstellt;
		/// <summary>
		/// Must be set before Save, which rejects DateTime.MinValue as a missing parameter.
		/// </summary>
		private System.DateTime                                                         termin;

		// cache
		private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung>>> dictCacheBestelltUndVerfügtNachLager    = null;
		/// <summary>
		/// This and the dictionary above are keyed first by VariantenID, then by LagerbereichID
		/// here and LagerID above. They are created on the first call with Cache true, independent
		/// of CacheDataFromDB. The date range is not part of the key.
		/// </summary>
		private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung>>> dictCacheBestelltUndVerfügtNachLagerbereich = null;
		/// <summary>
		/// Instance cache keyed by LagerplanungID and used by Load; it is non-null exactly when
		/// CacheDataFromDB reports true.
		/// </summary>
		private static System.Collections.Generic.Dictionary<int, WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung>                                                                                dictCacheLagerplanung               = null;

		/// <summary>
		/// Set by TestDirty when a tracked setter receives a different value; Save returns at once
		/// while it is false and clears it after commit. Loading from the database sets fields
		/// directly and leaves it false.
		/// </summary>
		private bool dirty = false;
		private decimal _menge = 0;
		private int artikelID = 0;
		private int fertigungsauftragID = 0;
		/// <summary>
		/// 0 means not yet stored; Save inserts and keeps the new key, Delete and
		/// DeleteMultipleDatasets reset it to 0.
		/// </summary>
		private int id = 0;
		private int matPosID = 0;
		private int priorität = 0;
		private int stklstPosID = 0;
		private int wawiBelegID = 0; //(Lagerplanung ist auf Positionsebene, man vergleiche dazu das ArtikelReservierungenTool)
		private int wawiBelegPosID = 0;

		#endregion Membervariablen

		#region Konstruktoren

		/// <summary>
		/// Creates an unsaved record of the given type with the creation time from the database;
		/// dirty stays false, so Save writes nothing until a tracked property changes.
		/// </summary>
		public Lagerplanung(LagerplanungsTyp Typ)
		{
			dbConn = User.Current.Datenbankverbindung;
			erstellt = dbConn.GetDate();
			typ = Typ;
		}

		/// <summary>
		/// Loads the row immediately for a non-zero ID, while ID 0 gives an empty unsaved record.
		/// If no row exists, artikelID stays 0 and EnsureInited repeats the query on each getter
		/// call.
		/// </summary>
		public Lagerplanung(int ID)
		{
			dbConn = User.Current.Datenbankverbindung;
			id = ID;
			if (ID != 0)
				LoadLagerplanungen(this, "SELECT * FROM lagerplanung WHERE LagerplanungID=" + ID);
		}

		#endregion Konstruktoren

		#region Properties

		public LagerplanungsTyp LagerplanungsTyp
		{
			get
			{
				// The getters except ID and Artikel call EnsureInited, so values are read from the
				// loaded row.
				EnsureInited();
				return typ;
			}

			set
			{
				TestDirty(typ, value);
				typ = value;
			}
		}

		public WaWi.Artikel.Artikelstamm.Artikel Artikel
		{
			get
			{
				// GetNullSafeID also covers a null article; after ArtikelID changes from 5 to 8,
				// the next read loads article 8. There is no EnsureInited here, so this relies on
				// artikelID being filled by the constructor.
				if (artikelID != DatensatzToolkit.GetNullSafeID(artikel))
					artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(artikelID);
				return artikel;
			}

			set
			{
				// Compares IDs rather than objects, so assigning another instance of the same
				// article does not mark the record changed.
				TestDirty(DatensatzToolkit.GetNullSafeID(artikel), DatensatzToolkit.GetNullSafeID(value));
				artikel = value;
				artikelID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		public LagerPlatz LagerPlatz
		{
			get
			{
				EnsureInited();
				return lagerPlatz;
			}

			set
			{
				// TestDirty uses object.Equals, so whether a different LagerPlatz instance counts
				// as a change depends on that type's Equals.
				TestDirty(lagerPlatz, value);
				lagerPlatz = value;
			}
		}

		public System.DateTime Erstellt
		{
			get
			{
				EnsureInited();
				return erstellt;
			}

			set
			{
				TestDirty(erstellt, value);
				erstellt = value;
			}
		}


		public DateTime Termin
		{
			get
			{
				EnsureInited();
				return termin;
			}

			set
			{
				TestDirty(termin, value);
				termin = value;
			}
		}

		/// <summary>Caching ist flächendeckend und benötigt Arbeitsspeicher.</summary>
		public static bool CacheDataFromDB
		{
			// "On" means the instance cache exists; the two list caches are not checked here.
			get { return dictCacheLagerplanung != null; }

			set
			{
				//Zuerst eventuell ausschalten
				if (!value && dictCacheLagerplanung != null)
				{
					// Switching off drops all three caches, including the list caches. If the
					// instance cache was already null, this block is skipped and existing list
					// caches remain.
					dictCacheLagerplanung = null;
					dictCacheBestelltUndVerfügtNachLager = null;
					dictCacheBestelltUndVerfügtNachLagerbereich = null;
				}
				if (value && dictCacheLagerplanung == null)
				{
					// Switching on creates only the instance cache; setting true again keeps the
					// current entries.
					dictCacheLagerplanung = new System.Collections.Generic.Dictionary<int, Lagerplanung>();
				}
			}
		}

		#endregion Properties

		#region IDatabaseRow Members

		public decimal Menge
		{
			get { EnsureInited(); return _menge; }
			set
			{
				TestDirty(_menge, value);
				_menge = value;
			}
		}

		public int ArtikelID
		{
			get { EnsureInited(); return artikelID; }
			set
			{
				TestDirty(artikelID, value);
				artikelID = value;
			}
		}

		public int FertigungsauftragID
		{
			get
			{
				EnsureInited();
				return fertigungsauftragID;
			}
			set
			{
				// The setters of FertigungsauftragID, MatPosID, StklstPosID, WaWiBelegID,
				// WaWiBelegPosID, Belegnummer and Geschäftspartner do not call TestDirty, so
				// changing only these leaves dirty false and Save writes nothing.
				fertigungsauftragID = value;
			}
		}

		public int ID
		{
			// Returns the field without EnsureInited, which itself reads ID to decide whether
			// loading is needed.
			[DebuggerStepThrough]
			get { return id; }
		}

		public int MatPosID
		{
			get
			{
				EnsureInited();
				return matPosID;
			}
			set
			{
				matPosID = value;
			}
		}

		public int Priorität
		{
			get { EnsureInited(); return priorität; }
			set
			{
				TestDirty(priorität, value);
				priorität = value;
			}
		}

		public int StklstPosID
		{
			get { EnsureInited(); return stklstPosID; }
			set
			{
				stklstPosID = value;
			}
		}

		public int WaWiBelegID
		{
			get
			{
				EnsureInited();
				return wawiBelegID;
			}
			set
			{
				wawiBelegID = value;
			}
		}

		public int WaWiBelegPosID
		{
			get { EnsureInited(); return wawiBelegPosID; }
			set
			{
				wawiBelegPosID = value;
			}
		}

		public string Belegnummer
		{
			get { EnsureInited(); return belegnummer; }
			set
			{
				belegnummer = value;
			}
		}

		public string Geschäftspartner
		{
			get { EnsureInited(); return geschäftspartner; }
			set
			{
				geschäftspartner = value;
			}
		}

		#endregion IDatabaseRow Members

		#region Funktionen

		public bool Delete(LagerplanungsTyp LgplnTyp)
		{
			// Only a stored record whose current type equals the requested type is deleted;
			// otherwise false is returned and nothing changes.
			if (!DatensatzToolkit.IsValidID(id)) return false;
			if (this.LagerplanungsTyp != LgplnTyp)  return false;

			IDbTransaction transaction = DummyTransaction.Instance;
			try
			{
				EnsureInited();

				// The delete runs in a transaction of its own. When Save calls this method, Save
				// has not started its transaction yet.
				transaction = dbConn.BeginTransaction();
				dbConn.DeleteRow("lagerplanung", "LagerplanungID=" + ID);
				transaction.Commit();

				// Aggregates for the article are recalculated after the commit, so they are
				// computed without the deleted row.
				Update_Lagervariante_Basisartikel(artikelID);

				// Resetting id makes the instance look new; Menge goes through its setter and so
				// marks the instance dirty if it was not already 0.
				this.id = 0;
				this.Menge = decimal.Zero;
				return true;

			}
			catch (Exception)
			{
				transaction.Rollback();
				throw;
			}
		}

		private void EnsureInited()
		{
			// A stored ID with no article means the row is not loaded yet; a record that truly has
			// artikelID 0 is queried again on each call.
			if (artikelID == 0 && ID != 0)
				LoadLagerplanungen(this, "SELECT * FROM lagerplanung WHERE LagerplanungID=" + ID);
		}

		public void Save()
		{
			// Returns unless a tracked setter changed a value since construction, loading or the
			// last successful Save.
			if (!dirty) return;

			IDbTransaction transaction = DummyTransaction.Instance;
			try
			{
				// The quantity goes through the configuration's quantity check before any database
				// work; an exception there reaches the catch and is rethrown.
				ZephirEinrichtung.GetEinrichtung().TestMengenangabe(this.Menge);
				EnsureInited();

				//bei 0 von keiner Vormerkung/Registrierung ausgehen
				if (Menge <= 0)
				{
					// A quantity of 0 or less means no plan row is kept: Delete removes a stored
					// row if its type still matches, and a new record is never inserted. dirty
					// stays true on this path.
					this.Delete(typ);
					return;
				}

				// Rejects type None, no article, no Termin, or no place when the base article is
				// stock-managed. Menge is already above 0 here, so the first test reduces to the
				// type check. Reading Artikel loads the article in order to check Bestandführung.
				if (		(this.LagerplanungsTyp == LagerplanungsTyp.None && Menge != 0)
						||	(artikelID == 0)
						||	(Termin == DateTime.MinValue)
						||  ((this.Artikel.BasisArtikel.Bestandführung && this.LagerPlatz == null)))
					throw new ZephirIllegalOperationException(Sprachtools.Translate("Die Lagerplanung kann nicht übernommen werden, da ein kritischer Parameterwert fehlt."));

				// The insert or update, the lagervariante check and the aggregate recalculation
				// share this transaction, so a failure in any of them rolls back all of them.
				transaction = dbConn.BeginTransaction();

				// Parameter
				ParameterArray param = new ParameterArray(new Parameter("VariantenID", DB_Connection.NullsafeInt(artikelID)),
														  new Parameter("StklstPosID", DB_Connection.NullsafeInt(StklstPosID)),
														  new Parameter("WaWiBelegID", DB_Connection.NullsafeInt(WaWiBelegID)),
														  new Parameter("WaWiBelegPosID", DB_Connection.NullsafeInt(WaWiBelegPosID)),
														  new Parameter("fpMenge", Menge),
														  new Parameter("dateTermin", Termin),
														  new Parameter("ePrioritaet", Priorität),
														  new Parameter("lagerplatzID", this.LagerPlatz), //wird im Parameter-Konstruktor nullsafe erzeugt
														  new Parameter("aBelegnummer", Belegnummer),
														  new Parameter("ePlanungsTyp", this.LagerplanungsTyp),
														  new Parameter("aGeschaeftspartner", Geschäftspartner),
														  new Parameter("MatPosID", DB_Connection.NullsafeInt(MatPosID)),
														  new Parameter("FertigungsauftragID", DB_Connection.NullsafeInt(FertigungsauftragID)));
				// A new row without Erstellt gets the database date; an existing row with Erstellt
				// at MinValue gets no dateErstellt parameter, so the stored value stays.
				if (Erstellt != DateTime.MinValue)
					param.Add(new Parameter("dateErstellt", Erstellt));
				else if (id == 0)
					param.Add(new Parameter("dateErstellt", dbConn.GetDate()));

				// speichern
				if (id == 0)		//neu
					id = dbConn.InsertValues_ID("lagerplanung", param);
				else
				{					//update
					// Always true here, because Save returned earlier when the record was not
					// dirty.
					if (dirty)
						dbConn.UpdateValues("lagerplanung", "LagerplanungID=" + id, param);
				}

				try
				{
					// Makes sure a lagervariante row exists for the article and place before the
					// aggregates are written into it; a ZephirConstraintException is only logged
					// and saving continues.
					LagerVariante.EnsureLagerVarianteExist(artikelID, lagerPlatz);
				}
				catch (ZephirConstraintException ex)
				{
					Logger.Log("Lagervariante nicht gefunden, Artikel gelöscht?\r\n" + ex.ToString());
				}

				//wert gesammelt zu 'artikel_bestellt', artikel_produziert ...' im basisartikel zusammenzählen und speichern
				Update_Lagervariante_Basisartikel(artikelID);

				transaction.Commit();
				// Cleared only after the commit; after a failure it stays true, so the next Save
				// writes again.
				dirty = false;

			}
			catch (Exception)
			{
				transaction.Rollback();
				throw;
			}
		}

		private void TestDirty(object Oldval, object Newval)
		{
			// object.Equals compares boxed numbers, dates and enum values by value, so assigning
			// an equal value does not mark the record dirty; null against null also counts as
			// equal.
			if (!object.Equals(Oldval, Newval))
				dirty = true;
		}

		#endregion Funktionen

		#region Statische Funktionen

		/// <summary>Bestand an Einzelobjekten des Artikels, optional auf dem gewählten Lagerplatz.</summary>
		public static decimal Bestand(int ArtikelID, LagerPlatz LagerPlatz, bool Gesperrte = false, int[] LieferantIDs = null, LEOTyp Typ = LEOTyp.Bestand)
		{
			// ArtikelID is matched against lagereinzelobjekte.VariantenID; further conditions are
			// appended with AND.
			StringBuilder where = new StringBuilder(" WHERE leo.VariantenID=" + ArtikelID);

			// A null place sums over all places of the variant.
			if (LagerPlatz != null) //und gesperrte spielt keine Rolle
			{
				where.Append(" AND leo.LagerplatzID=" + LagerPlatz.ID);
			}

			// LEOTyp.Bestand counts objects without FAPID and EntnahmeFürFA counts those with one;
			// any other value adds no FAPID condition.
			if (Typ == LEOTyp.Bestand)
				where.Append(" AND leo.FAPID IS NULL");
			else if (Typ == LEOTyp.EntnahmeFürFA)
				where.Append(" AND leo.FAPID IS NOT NULL");

			if (LieferantIDs != null && LieferantIDs.Length > 0)
			{
				where.Append(" AND LieferantID IN (");
				// Appends each ID followed by a comma, then replaces the last comma with the
				// closing bracket: IDs 4 and 7 give " AND LieferantID IN (4,7)". The length check
				// above keeps an empty array from overwriting the opening bracket.
				foreach (int id in LieferantIDs)
					where.Append(id).Append(',');
				where[where.Length - 1] = ')';
			}

			StringBuilder tmpQuery = new StringBuilder("SELECT SUM(fpMenge) FROM lagereinzelobjekte leo");
			// Unless locked stock is wanted, joins up to the location and keeps only objects whose
			// area and location lock flags are 0. This also applies when a place was given.
			if (!Gesperrte)
			{
				tmpQuery.Append(" JOIN lagerplatz lp ON leo.LagerplatzID=lp.LagerplatzID JOIN lagerbereich lb ON lp.LagerbereichID=lb.LagerbereichID JOIN lagerort lo ON lb.LagerortID=lo.LagerortID");
				where.Append(" AND lb.bBereichSperre=0 AND lo.bLagerSperre=0");
			}

			object tmpscalar = User.Current.Datenbankverbindung.getScalar(tmpQuery.Append(where).ToString());
			// A null scalar gives 0.
			return (tmpscalar != null) ? Convert.ToDecimal(tmpscalar) : 0;
		}

		public static void DeleteMultipleDatasets(System.Collections.Generic.List<Lagerplanung> Lagerplanungen)
		{
			// A null or empty list returns before any transaction is opened.
			if (Lagerplanungen == null || Lagerplanungen.Count == 0)
				return;

			// query + update's variable::
			Dictionary<int, int> Ugent = new Dictionary<int, int>();
			// The leading 0 lets every ID be appended as ",ID" without a trailing comma: IDs 5 and
			// 9 give "IN (0,5,9)". Unsaved records have ID 0 and add nothing new.
			string query = "DELETE FROM lagerplanung WHERE lagerplanungid IN (0";
			foreach (Lagerplanung lgpl in Lagerplanungen)
			{
				query += "," + lgpl.ID;
				// Collects each article once, so aggregates are recalculated once per article
				// rather than once per record.
				if (!Ugent.ContainsKey(lgpl.artikelID))
					Ugent.Add(lgpl.artikelID, lgpl.artikelID);
			}

			// Main::
			IDbTransaction transaction = DummyTransaction.Instance;
			try
			{
				DB_Connection db = User.Current.Datenbankverbindung;
				transaction = db.BeginTransaction();
				db.nonquery(query + ")");
				// Recalculation runs inside the delete's transaction, so it already sees the
				// deleted rows and is rolled back together with them.
				foreach (int urt in Ugent.Keys)
					Update_Lagervariante_Basisartikel(urt);
				transaction.Commit();

				// auslese::
				foreach (Lagerplanung lgpl in Lagerplanungen)
				{
					// After the commit the in-memory objects become unsaved with quantity 0; the
					// Menge setter marks them dirty.
					lgpl.id = 0;
					lgpl.Menge = 0;
				}
			}
			catch
			{
				transaction.Rollback();
				throw;
			}
		}

		/// <summary>holt die geplante Menge bzw. führt eine Bestandsvorschau durch</summary>
		public static decimal GetBestandsplanung(int ArtikelID, LagerPlatz LagerPlatz, System.DateTime Termin, int Priorität, bool KundenGleicherPrioritätIgnorieren, System.Collections.Generic.IList<Lagerplanung> FilterLagerplanung, int[] LieferantIDs, bool Bestellt, bool Verfügt, bool Reserviert, bool Produziert)
		{
			// With no type requested there is nothing to sum.
			if (!Bestellt && !Verfügt && !Reserviert && !Produziert)
				return decimal.Zero;

			// For a Termin today or earlier, Bestellt and Produziert are dropped, leaving only
			// Verfügt and Reserviert to subtract. If those are off as well, the next check returns
			// 0.
			if (Termin.Date <= User.Current.Datenbankverbindung.GetDateTime().Date)
			{
				Bestellt = false; Produziert = false;
			}
			if (!Bestellt && !Verfügt && !Reserviert && !Produziert)
				return decimal.Zero;

			string wherePlatz = "";
			string join = "";

			// wenn LagerPlatz gesetzt, nur auf diesem Lagerplatz suchen
			if (LagerPlatz != null)
			{
				// Scope of the place: a non-default place filters on itself, a default place in a
				// non-default area filters on the area, and otherwise the filter is the whole
				// Lagerort of that area.
				if (!LagerPlatz.IsDefault)
					wherePlatz = " AND platz.LagerplatzID=" + LagerPlatz.ID;

				else if (!LagerPlatz.LagerBereich.IsDefault)
					wherePlatz = " AND platz.LagerbereichID=" + LagerPlatz.LagerBereich.ID;

				// alle Plätze in diesem Lager
				else
					wherePlatz = " AND platz.LagerortID=" + LagerPlatz.LagerBereich.Lager.ID;
			}

			// der tatsächliche Filter
			if (FilterLagerplanung != null && FilterLagerplanung.Count > 0)
			{
				// Excludes the given plan rows by ID from every subquery; DbTools.Tuple2String
				// renders the list.
				wherePlatz += " AND plan.LagerplanungID NOT IN" + DbTools.Tuple2String(FilterLagerplanung);
			}

			// Join mit der Tabelle Belege für die Zeit der Bestellung
			if (LieferantIDs != null && LieferantIDs.Length > 0)
			{
				// The join to einkaufbeleg through WaWiBelegID is added to every subquery, so rows
				// without a purchase document of a listed partner drop out of all four sums.
				join = " JOIN einkaufbeleg bel ON bel.BelegID=plan.WaWiBelegID ";
				wherePlatz += " AND bel.GeschaeftspartnerID IN" + DbTools.Tuple2String(LieferantIDs);
			}

			string tmpQuery = "SELECT * FROM ";
			ParameterArray param = new ParameterArray();

			if (Bestellt)
			{
				// Each requested type adds a one-row derived table; the comma-separated FROM list
				// cross-joins them into a single row with one column per sum.
				tmpQuery += @"
				# bestellt +
				(SELECT SUM(plan.fpMenge) AS fpBestellt FROM lagerplanung plan JOIN lagerplatz platz ON plan.lagerplatzID=platz.lagerplatzID " + join + @"
				WHERE plan.VariantenID=? " + wherePlatz + @"
				AND dateTermin<=? and ePlanungsTyp=?) AS t1, ";

				// Parameters are added in the order of each block's ? placeholders, and blocks in
				// the same order as in the SQL. join and wherePlatz contain no placeholders, so
				// the positions stay aligned.
				param.AddRange(new[] { new Parameter("VariantenID", ArtikelID), new Parameter("dateTermin", Termin),
				new Parameter("ePlanungsTyp", LagerplanungsTyp.Bestellt) });
			}

			// With KundenGleicherPrioritätIgnorieren, plans of equal priority are not subtracted:
			// for Priorität 2, rows with ePrioritaet 3 count and rows with 2 do not.
			string sqloperator = KundenGleicherPrioritätIgnorieren ? ">" : ">=";
			if (Verfügt)
			{
				// Verfügt and Reserviert are filtered by priority only, not by Termin, unlike
				// Bestellt and Produziert.
				tmpQuery += @"
				# verfuegt -
				(SELECT SUM(plan.fpMenge) AS fpVerfuegt FROM lagerplanung plan JOIN lagerplatz platz ON plan.LagerplatzID=platz.LagerplatzID " + join + @"
				WHERE plan.variantenID=? " + wherePlatz + @"
				AND ePrioritaet" + sqloperator + "? AND ePlanungsTyp=?) AS t2, ";

				param.AddRange(new[] { new Parameter("VariantenID", ArtikelID), new Parameter("ePrioritaet", Priorität),
							new Parameter("ePlanungsTyp", LagerplanungsTyp.Verfügt) });
			}

			if (Reserviert)
			{
				tmpQuery += @"
				# reserviert -
				(SELECT SUM(plan.fpMenge) AS fpReserviert FROM lagerplanung plan JOIN lagerplatz platz ON plan.LagerplatzID=platz.lagerplatzID " + join + @"
				WHERE plan.VariantenID=? " + wherePlatz + @"
				AND ePrioritaet" + sqloperator + "? AND ePlanungsTyp=?) as t3,";

				param.AddRange(new[] { new Parameter("VariantenID", ArtikelID), new Parameter("ePrioritaet", Priorität),
							new Parameter("ePlanungsTyp", LagerplanungsTyp.Reserviert) });
			}

			if (Produziert)
			{
				tmpQuery += @"
				# produziert +
				(SELECT SUM(plan.fpMenge) AS fpProduziert FROM lagerplanung plan JOIN lagerplatz platz ON plan.LagerplatzID=platz.LagerplatzID " + join + @"
				WHERE plan.variantenID=? " + wherePlatz + @"
				AND dateTermin<=? AND ePlanungsTyp=?) AS t4";

				param.AddRange(new Parameter[] { new Parameter("VariantenID", ArtikelID), new Parameter("dateTermin", Termin),
				new Parameter("ePlanungsTyp", LagerplanungsTyp.Produziert) });
			}

			// Removes the separator after the last derived table, which remains when Produziert is
			// off.
			tmpQuery = tmpQuery.TrimEnd(',', ' ');
			decimal retval = 0;
			using (IDataReaderEx tmpReader = User.Current.Datenbankverbindung.getResultReaderEx(tmpQuery, param))
				if (tmpReader.Read())
				{
					// Net planned change: Bestellt 10, Verfügt 4, Reserviert 3 and Produziert 2
					// give 10 - 4 - 3 + 2 = 5.
					if (Bestellt)
						retval += tmpReader.GetNullsafeDecimal("fpBestellt");
					if (Verfügt)
						retval -= tmpReader.GetNullsafeDecimal("fpVerfuegt");
					if (Reserviert)
						retval -= tmpReader.GetNullsafeDecimal("fpReserviert");
					if (Produziert)
						retval += tmpReader.GetNullsafeDecimal("fpProduziert");
				}

			return retval;
		}

		/// <summary>holt alle Lagerplanungen, die zu diesem Fertigungsauftrag hinterlegt sind</summary>
		/// <param name="FaID">ID des Fertigungsauftrags</param>
		/// <param name="Artikel">Artikel, parameter kann null sein</param>
		/// <param name="MatPosID">MatPosID, Standardwert = -1</param>
		public static Lagerplanung[] GetLagerPlanung(int FaID, WaWi.Artikel.Artikelstamm.Artikel Artikel, int MatPosID = -1)
		{
			// Any exception gives null instead of an array, while no matching rows give an empty
			// array.
			try
			{
				List<Lagerplanung> tmpretval = new List<Lagerplanung>();
				string tmpquery = "SELECT LagerplanungID FROM lagerplanung WHERE FertigungsAuftragID=" + FaID;
				if (Artikel != null)
					tmpquery += " AND VariantenID=" + Artikel.VariantenID;
				// -1 means no MatPosID filter; 0 and every other value filter for exactly that
				// value.
				if (MatPosID != -1)
					tmpquery += " AND MatPosID=" + MatPosID;

				// Each ID goes through the constructor rather than Load, so the instance cache is
				// neither used nor filled.
				foreach (int id in User.Current.Datenbankverbindung.getSingleColumn_Raw(tmpquery))
					tmpretval.Add(new Lagerplanung(id));
				return tmpretval.ToArray();
			}
			catch
			{
				return null;
			}
		}

		public static Lagerplanung[] GetLagerplanungen(WaWi.Artikel.Artikelstamm.Artikel Artikel, bool VollständigLaden)
		{
			// Both branches give one instance per row. The full branch builds each one through the
			// ID constructor while reading, and the other branch goes through Load and so through
			// the instance cache.
			if (VollständigLaden)
				return LoadLagerplanungen(null, "SELECT * FROM lagerplanung WHERE VariantenID=" + Artikel.ID).ToArray();
			else
			{
				List<Lagerplanung> tmpretval = new List<Lagerplanung>();
				foreach (int tmp in User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT LagerplanungID FROM lagerplanung WHERE VariantenID=" + Artikel.ID))
					tmpretval.Add(Load(tmp));
				return tmpretval.ToArray();
			}
		}

		/// <summary>holt die Lagerplanungen einer spezifischen Belegposition</summary>
		public static System.Collections.Generic.List<Lagerplanung> GetLagerplanungen2(int BelegPositionsID, bool VollständigLaden)
		{
			// Same two loading paths as GetLagerplanungen, filtered by document position instead
			// of article.
			if (VollständigLaden)
				return LoadLagerplanungen(null, "SELECT * FROM lagerplanung WHERE WaWiBelegPosID=" + BelegPositionsID);
			else
			{
				System.Collections.Generic.List<Lagerplanung> retval = new System.Collections.Generic.List<Lagerplanung>();
				foreach (int tmp in User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT LagerplanungID FROM lagerplanung WHERE WaWiBelegPosID=" + BelegPositionsID))
					retval.Add(Load(tmp));
				return retval;
			}
		}

		/// <summary>tauscht einen Lagerplatz an allen Belegpositionen im Beleg aus</summary>
		/// <param name="Beleg">Beleg, auf dem sich Besitzer der Lagerplanung befindet</param>
		/// <param name="NeuerLagerplatz"></param>
		/// <returns>die Anzahl Positionen, auf denen der Austausch durchgeführt wurde</returns>
		public static int Lager_austauschen(IBeleg Beleg, LagerPlatz NeuerLagerplatz)
		{
			// Holds the articles whose plans moved, for one aggregate recalculation each.
			List<int> Ugent = new List<int>();
			DB_Connection dbConn  = User.Current.Datenbankverbindung;
			int           LagerID = NeuerLagerplatz.ID;
			int           retval = 0;
			// Undo steps that restore the in-memory target of a position and the place of a plan;
			// the transaction rollback covers only the database.
			List<Action> rückgängig = new List<Action>();
			IDbTransaction transaction = null;
			try
			{
				transaction = dbConn.BeginTransaction();
				foreach (IArtikelPosition ArtPos in Beleg.ArtikelPositionen)
				{
					// Only a BasisArtikelPosition qualifies, plus a FolgeArtikelPosition on a
					// Fertigungsmeldung.
					IArtikelPosition pos = ArtPos as BasisArtikelPosition;
					if ((pos == null) && (Beleg.BelegTyp == BelegTyp.Fertigungsmeldung))
						pos = ArtPos as FolgeArtikelPosition;
					if (pos == null) continue;
					// Positions without a target, or with a supplier or customer consignment
					// target, are skipped.
					if ((pos.ZielLager == null) || (pos.ZielLager.LagerBereich.LagerTyp == LagerTyp.Lieferantenkonsignationslager) || (pos.ZielLager.LagerBereich.LagerTyp == LagerTyp.Kundenkonsignationslager))
						continue;
					// Continues only for a base article with MLFührung, no single objects and
					// nothing called off, whose article is stock-managed.
					if (((pos.BasisArtikel.MLFührung) && (ArtPos.EinzelObjekte.Count <= 0) && (pos.AbgerufeneMenge == decimal.Zero)) && ((ArtPos.Artikel != null) && (ArtPos.Artikel.BasisArtikel != null) && (ArtPos.Artikel.BasisArtikel.Bestandführung)))
					{
						if ((ArtPos.PositionsTyp == PositionsTyp.Artikel) ||
							(ArtPos.PositionsTyp == PositionsTyp.Produktionsartikel) ||
							(ArtPos.PositionsTyp == PositionsTyp.Sonstige))
						{
							if ((BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp) && !BelegTypen.IsRetourebelegEK(Beleg.BelegTyp) ||
								(BelegTypen.IsVerkaufbeleg(Beleg.BelegTyp) && BelegTypen.IsRetourebelegVK(Beleg.BelegTyp))))
							{
								if (ArtPos.Artikel.BasisArtikel.Objektverwaltung)
								{
									foreach (PositionsEinzelObjekt SN in ArtPos.EinzelObjekte)
									{
										SN.Lagerplatz = NeuerLagerplatz;
										SN.Save();
									}
								}
							}

							bool first = true;
							foreach (WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung Lpl in ArtPos.Lagerplanungen)
							{
								// A plan moves when its place differs from the new one (reference
								// comparison) and its type equals LagerplanungsTyp.GetPlanungstyp
								// for the document type and position.
								if (Lpl.lagerPlatz != NeuerLagerplatz && Lpl.LagerplanungsTyp == LagerplanungsTyp.GetPlanungstyp(Beleg.BelegTyp, ArtPos))
								{
									var alterZiel = ArtPos.ZielLager;
									LagerPlatz alterPlatz = Lpl.lagerPlatz;
									IArtikelPosition posAlt = ArtPos;
									Lagerplanung lplAlt = Lpl;
									// Captures position, plan and their previous target and place
									// before the change, so the undo step restores exactly these
									// values.
									rückgängig.Add(() => { posAlt.ZielLager = alterZiel; lplAlt.lagerPlatz = alterPlatz; });
									ArtPos.ZielLager = NeuerLagerplatz;
									ArtPos.Save();

									Lpl.lagerPlatz = NeuerLagerplatz;
									// Writes the new place directly in SQL; the instance's dirty
									// flag is not touched.
									dbConn.nonquery("UPDATE lagerplanung SET LagerplatzID=" + LagerID + " WHERE LagerplanungID=" + Lpl.id);
									// A position counts once however many of its plans move: one
									// position with two moved plans adds 1.
									if (first)
									{
										if (!Ugent.Contains(ArtPos.ArtikelID))
											Ugent.Add(ArtPos.ArtikelID);
										first = false;
										retval += 1;
									}
								}
							}
						}
					}
				}

				// Wert gesammelt zu 'artikel_bestellt', 'artikel_produziert' ... im Basisartikel zusammenzählen und speichern
				foreach (int Art in Ugent)
					Update_Lagervariante_Basisartikel(Art);

				// Commits only after the aggregates of all affected articles are recalculated.
				transaction.Commit();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
				if (transaction != null) transaction.Rollback();
				// Undo steps run in reverse order, so an object changed twice ends with its first
				// previous value; the result is reported as 0.
				for (int i = rückgängig.Count - 1; i >= 0; i--)
					rückgängig[i]();
				retval = 0;
			}
			return retval;
		}

		public static void LieferantGeändert(string Lieferant, int BelegID)
		{
			// Sets the stored partner name on every plan row of the document, escaped by
			// DbTools.Escape; loaded or cached instances keep their old value.
			User.Current.Datenbankverbindung.nonquery("UPDATE lagerplanung SET aGeschaeftspartner='" + DbTools.Escape(Lieferant) + "' WHERE WaWiBelegID=" + BelegID);
		}

		/// <summary>lädt und caching von Lagerplanungsdatensätzen</summary>
		public static Lagerplanung Load(int LagerplanungID)
		{
			// With caching on, every caller gets the same instance, so changes made through one
			// reference are seen through all of them.
			if (CacheDataFromDB)
			{
				if (dictCacheLagerplanung.ContainsKey(LagerplanungID))
				{
					Lagerplanung retval = dictCacheLagerplanung[LagerplanungID];
					return retval;
				}
			}

			// On a cache miss, or with caching off, the constructor loads the row.
			Lagerplanung tmp = new Lagerplanung(LagerplanungID);

			//cachen
			if (CacheDataFromDB)
				dictCacheLagerplanung.Add(LagerplanungID, tmp);

			return tmp;
		}

		/// <summary>Methode für das StagPla</summary>
		public static System.Collections.Generic.List<Lagerplanung> LoadBestelltUndVerfügtNachLager(int VariantenID, int LagerID, DateTime Von, DateTime Bis, bool Cache)
		{
			// Created on demand when Cache is true, even if CacheDataFromDB is off.
			if (Cache && dictCacheBestelltUndVerfügtNachLager == null)
				dictCacheBestelltUndVerfügtNachLager = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Lagerplanung>>>();

			// A hit returns the stored list itself, whatever Von and Bis this call passes, and
			// callers share that list.
			if (Cache && dictCacheBestelltUndVerfügtNachLager.ContainsKey(VariantenID))
			{
				System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Lagerplanung>> tmp = dictCacheBestelltUndVerfügtNachLager[VariantenID];
				if (tmp.ContainsKey(LagerID))
				{
					return tmp[LagerID];
				}
			}

			// LagerID 0 adds no place join. Otherwise plans count if their area belongs to
			// Lagerort LagerID or its ID equals Lager.GetManuelleLagerwahlLager().ID. Only
			// Bestellt and Verfügt with Termin inclusively between Von and Bis are read, sorted by
			// type, then date.
			string tmpquery = @"SELECT lp.* FROM lagerplanung lp" + (LagerID == 0 ? ""
									: " JOIN lagerplatz pl ON pl.lagerplatzid=lp.lagerplatzID JOIN lagerbereich be ON be.lagerbereichid=pl.lagerbereichid AND (be.lagerortid=" + LagerID + " OR be.lagerbereichid=" + Lager.GetManuelleLagerwahlLager().ID + ")") +
								" WHERE lp.datetermin BETWEEN " + DbTools.DateToDBValue(Von) + " AND " + DbTools.DateToDBValue(Bis) + " AND lp.ePlanungstyp IN(" + LagerplanungsTyp.Bestellt.ID + "," + LagerplanungsTyp.Verfügt.ID + ")" +
									" AND lp.VariantenID=" + VariantenID + " ORDER BY lp.ePlanungstyp,lp.dateTermin";
			System.Collections.Generic.List<Lagerplanung> retval = LoadLagerplanungen(null, tmpquery);

			if (Cache)
			{
				System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Lagerplanung>> tmp = null;

				if (dictCacheBestelltUndVerfügtNachLager.ContainsKey(VariantenID))
					tmp = dictCacheBestelltUndVerfügtNachLager[VariantenID];
				else
				{
					tmp = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Lagerplanung>>();
					dictCacheBestelltUndVerfügtNachLager.Add(VariantenID, tmp);
				}

				// An existing entry for the same place is kept and not replaced.
				if (!tmp.ContainsKey(LagerID))
					tmp.Add(LagerID, retval);
			}

			return retval;
		}

		/// <summary>Methode für das StagPla</summary>
		public static System.Collections.Generic.List<Lagerplanung> LoadBestelltUndVerfügtNachLagerbereich(int VariantenID, int LagerbereichID, DateTime Von, DateTime Bis, bool Cache)
		{
			if (Cache && dictCacheBestelltUndVerfügtNachLagerbereich == null)
				dictCacheBestelltUndVerfügtNachLagerbereich = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Lagerplanung>>>();

			if (Cache && dictCacheBestelltUndVerfügtNachLagerbereich.ContainsKey(VariantenID))
			{
				System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Lagerplanung>> tmp = dictCacheBestelltUndVerfügtNachLagerbereich[VariantenID];
				if (tmp.ContainsKey(LagerbereichID))
				{
					return tmp[LagerbereichID];
				}
			}

			// LagerbereichID 0 means all places; otherwise only plans on places of that area
			// count.
			string tmpquery = "SELECT lp.* FROM lagerplanung lp " +
				(LagerbereichID == 0 ? "" : " JOIN lagerplatz pl ON pl.LagerplatzID=lp.LagerplatzID AND pl.LagerbereichID=" + LagerbereichID) +
				" WHERE lp.dateTermin BETWEEN " + DbTools.DateToDBValue(Von) + " AND " + DbTools.DateToDBValue(Bis) + " AND lp.ePlanungstyp IN(" + LagerplanungsTyp.Bestellt.ID + "," + LagerplanungsTyp.Verfügt.ID + ")" +
				" AND lp.VariantenID=" + VariantenID + " ORDER BY lp.ePlanungstyp,lp.dateTermin";
			System.Collections.Generic.List<Lagerplanung> retval = LoadLagerplanungen(null, tmpquery);

			if (Cache)
			{
				System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Lagerplanung>> tmp = null;

				if (dictCacheBestelltUndVerfügtNachLagerbereich.ContainsKey(VariantenID))
					tmp = dictCacheBestelltUndVerfügtNachLagerbereich[VariantenID];
				else
				{
					tmp = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Lagerplanung>>();
					dictCacheBestelltUndVerfügtNachLagerbereich.Add(VariantenID, tmp);
				}

				if (!tmp.ContainsKey(LagerbereichID))
					tmp.Add(LagerbereichID, retval);
			}

			return retval;
		}

		public static System.Collections.Generic.List<Lagerplanung> LoadLagerplanungen(int VariantenID, int FapID)
		{
			// Reserviert rows of the variant linked through entnahmevorschlag.ReservID to the
			// given FapID, earliest Termin first.
			string query = "SELECT lp.* FROM lagerplanung lp JOIN entnahmevorschlag ev ON ev.ReservID=lp.LagerplanungID AND ev.FapID=" + FapID + " WHERE lp.ePlanungstyp=" + LagerplanungsTyp.Reserviert.ID + " AND lp.VariantenID=" + VariantenID + " ORDER BY dateTermin ASC";
			return LoadLagerplanungen(null, query);
		}

		/// <summary>lädt Lagerplanungen anhand einer Abfrage; eine übergebene Lagerplanung wird mit dem ersten Datensatz befüllt</summary>
		internal static List<Lagerplanung> LoadLagerplanungen(Lagerplanung Lagerplanung, string Query)
		{
			Lagerplanung tmp        = null;
			List<Lagerplanung> retval = new System.Collections.Generic.List<Lagerplanung>();
			using (IDataReaderEx tmpReader = User.Current.Datenbankverbindung.getResultReaderEx(Query))
			{
				while (tmpReader.Read())
				{
					// When a target instance is passed, only the first row fills it; every later
					// row becomes a new instance through the ID constructor, which loads that row
					// again.
					if (Lagerplanung == null)
						tmp = new Lagerplanung(tmpReader.GetInt32("LagerplanungID"));
					else
					{
						tmp = Lagerplanung;
						// Set to null so the following rows take the other branch.
						Lagerplanung = null;
						// Fields are set directly, bypassing TestDirty, so a loaded instance is
						// not dirty.
						tmp.typ = LagerplanungsTyp.GetByID(tmpReader.GetInt32("ePlanungsTyp"));
						tmp._menge = tmpReader.GetDecimal("fpMenge");
						tmp.termin = tmpReader.GetDateTime("dateTermin");
						tmp.erstellt = tmpReader.GetDateTime("dateErstellt");
						tmp.artikelID = tmpReader.GetInt32("VariantenID");
						tmp.lagerPlatz = LagerManager.GetLagerPlatz(tmpReader.GetNullsafeInt("LagerplatzID"));
						tmp.wawiBelegID = tmpReader.GetNullsafeInt("WaWiBelegID");
						tmp.wawiBelegPosID = tmpReader.GetNullsafeInt("WaWiBelegPosID");
						tmp.stklstPosID = tmpReader.GetNullsafeInt("StklstPosID");
						tmp.belegnummer = tmpReader.GetString("aBelegnummer");
						tmp.geschäftspartner = tmpReader.GetString("aGeschaeftspartner");
						tmp.fertigungsauftragID = tmpReader.GetNullsafeInt("FertigungsauftragID");
						tmp.matPosID = tmpReader.GetNullsafeInt("MatPosID");
					}
					retval.Add(tmp);
				}
			}
			return retval;
		}

		/// <summary>Berechnet die geplanten Mengen je Lagervariante und Variante des Artikels neu. Nach jeder Änderung an Lagerplanungen des Artikels aufrufen.</summary>
		public static void Update_Lagervariante_Basisartikel(int ArtikelID)
		{
			DB_Connection tmpdbConn = User.Current.Datenbankverbindung;
			// {0} is the target column and {1} the type ID. selQto wraps SUM in IFNULL, so
			// Bestellt, Verfügt and Produziert become 0 without rows; selReq keeps plain SUM, so
			// the reserved and return columns become NULL without rows.
			string selQto = " {0}=(SELECT IFNULL(SUM(fpMenge),0) FROM lagerplanung pl WHERE pl.ePlanungsTyp={1} AND pl.LagerplatzID=lv.LagerplatzID AND pl.VariantenID=lv.VariantenID)";
			string selReq = " {0}=(SELECT SUM(fpMenge) FROM lagerplanung pl WHERE pl.ePlanungsTyp={1} AND pl.LagerplatzID=lv.LagerplatzID AND pl.VariantenID=lv.VariantenID)";
			StringBuilder tmpq = new StringBuilder();
			// First statement: each lagervariante row of the article gets sums over plan rows on
			// the same place and variant.
			tmpq.AppendLine("UPDATE lagervariante lv SET");
			tmpq.AppendFormat(selQto, "fpBestellt", (int)LagerplanungsTyp.Bestellt).AppendLine(",");
			tmpq.AppendFormat(selQto, "fpVerfuegt", (int)LagerplanungsTyp.Verfügt).AppendLine(",");
			tmpq.AppendFormat(selQto, "fpInProduktion", (int)LagerplanungsTyp.Produziert).AppendLine(",");
			tmpq.AppendFormat(selReq, "fpReserviert", (int)LagerplanungsTyp.Reserviert).AppendLine(",");
			tmpq.AppendFormat(selReq, "fpRetoureEK", (int)LagerplanungsTyp.Rückgabe).AppendLine(",");
			tmpq.AppendFormat(selReq, "fpRetoureVK", (int)LagerplanungsTyp.Rücknahme).AppendLine();
			tmpq.AppendFormat(" WHERE lv.VariantenID={0}", ArtikelID);
			tmpdbConn.nonquery(tmpq.ToString());

			// Second statement: the varianten row gets the same sums over all places; Produziert
			// goes to fpProduziert here but to fpInProduktion above.
			selQto = " v.{0}=(SELECT IFNULL(SUM(fpMenge),0) FROM lagerplanung lp WHERE v.VariantenID=lp.VariantenID AND lp.ePlanungsTyp={1})";
			selReq = " v.{0}=(SELECT SUM(lp.fpMenge) FROM lagerplanung lp WHERE v.VariantenID=lp.VariantenID AND lp.ePlanungsTyp={1})";
			// Empties the builder so it can be reused for the second statement.
			tmpq.Length = 0;
			tmpq.AppendLine("UPDATE varianten v SET");
			tmpq.AppendFormat(selQto, "fpBestellt", (int)LagerplanungsTyp.Bestellt).AppendLine(",");
			tmpq.AppendFormat(selQto, "fpVerfuegt", (int)LagerplanungsTyp.Verfügt).AppendLine(",");
			tmpq.AppendFormat(selQto, "fpProduziert", (int)LagerplanungsTyp.Produziert).AppendLine(",");
			tmpq.AppendFormat(selReq, "fpReserviert", (int)LagerplanungsTyp.Reserviert).AppendLine(",");
			tmpq.AppendFormat(selReq, "fpRetoureEK", (int)LagerplanungsTyp.Rückgabe).AppendLine(",");
			tmpq.AppendFormat(selReq, "fpRetoureVK", (int)LagerplanungsTyp.Rücknahme).AppendLine();
			tmpq.AppendFormat(" WHERE v.VariantenID={0}", ArtikelID);
			tmpdbConn.nonquery(tmpq.ToString());
		}

		public static decimal VerfügbarerLagerbestand(int ArtikelID, LagerPlatz LagerPlatz, IList<Lagerplanung> FilterLagerplanung)
		{
			// Uses the current time, priority 0 and only Reserviert, giving physical stock minus
			// reservations with priority 0 or higher, without the given rows.
			return VerfügbarerLagerbestandAnDatum(ArtikelID, LagerPlatz, DateTime.Now, 0, false, FilterLagerplanung, null, false, false, true, false);
		}

		/// <summary>errechnet die Verfügbarkeit</summary>
		/// <param name="ArtikelID">Artikel_id</param>
		/// <param name="LagerPlatz">Lagerplatz</param>
		/// <param name="Termin">Termin</param>
		/// <param name="Priorität">Priorität, ab der Verfügungen und Reservierungen berücksichtigt werden</param>
		/// <param name="KundenGleicherPrioritätIgnorieren">Verfügungen und Reservierungen gleicher Priorität werden nicht berücksichtigt</param>
		/// <param name="FilterLagerplanung">Liste von Lagerplanungen, die nicht berücksichtigt werden sollen.</param>
		/// <param name="LieferantIDs">IDs von Lieferanten zur Filterung des Bestands. Kann Null sein, wenn man keine Filterung benötigt.</param>
		public static decimal VerfügbarerLagerbestandAnDatum(int ArtikelID, LagerPlatz LagerPlatz, DateTime Termin, int Priorität, bool KundenGleicherPrioritätIgnorieren, IList<Lagerplanung> FilterLagerplanung, int[] LieferantIDs = null)
		{
			// Takes all four plan types into account.
			return VerfügbarerLagerbestandAnDatum(ArtikelID, LagerPlatz, Termin, Priorität, KundenGleicherPrioritätIgnorieren, FilterLagerplanung, LieferantIDs, true, true, true, true);
		}

		/// <summary>errechnet die Verfügbarkeit</summary>
		/// <param name="ArtikelID">Artikel_id</param>
		/// <param name="LagerPlatz">Lagerplatz</param>
		/// <param name="Termin">Termin</param>
		/// <param name="Priorität">Priorität, ab der Verfügungen und Reservierungen berücksichtigt werden</param>
		/// <param name="KundenGleicherPrioritätIgnorieren">Verfügungen und Reservierungen gleicher Priorität werden nicht berücksichtigt</param>
		/// <param name="FilterLagerplanung">Liste von Lagerplanungen, die nicht berücksichtigt werden sollen.</param>
		/// <param name="LieferantIDs">IDs von Lieferanten zur Filterung des Bestands. Kann Null sein, wenn man keine Filterung benötigt.</param>
		public static decimal VerfügbarerLagerbestandAnDatum(int ArtikelID, LagerPlatz LagerPlatz, DateTime Termin, int Priorität, bool KundenGleicherPrioritätIgnorieren, IList<Lagerplanung> FilterLagerplanung, int[] LieferantIDs, bool Bestellt, bool Verfügt, bool Reserviert, bool Produziert)
		{
			// Unlocked stock of objects without FAPID; LieferantIDs filter only this stock,
			// because the plan sums receive null and are not filtered by supplier.
			decimal LagerBestand = Bestand(ArtikelID, LagerPlatz, false, LieferantIDs, LEOTyp.Bestand);
			decimal Verfügbarkeit = GetBestandsplanung(ArtikelID, LagerPlatz, Termin, Priorität, KundenGleicherPrioritätIgnorieren, FilterLagerplanung, null, Bestellt, Verfügt, Reserviert, Produziert);
			// Stock 20 plus a net plan of -5 gives 15; the result can be negative.
			return LagerBestand + Verfügbarkeit;
		}

		#endregion Statische Funktionen
	}
}
