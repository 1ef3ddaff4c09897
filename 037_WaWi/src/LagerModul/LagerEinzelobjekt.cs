/*
 * Represents one stored stock item, a row of lagereinzelobjekte that carries variant, storage
 * place, quantity, serial, batch, drawing number, version, three dates, purchase price with its
 * purchase factor, and a supplier, manufacturer or supplying customer. Objects come into being in
 * three ways: constructors that insert a row at once, the ID constructor that reads a row through
 * Refresh, and static searches that build SQL on leoSelect and turn each result row into an object
 * through LoadMultipleDataSets. Changes reach the database through Save, which inserts a minimal
 * row while the ID is still 0, aligns the purchase factor with the base article through
 * CheckEKFaktor and then rewrites the object's columns. A static Hashtable, switched on and off by
 * CacheDataFromDB_GetLager, is shared by every instance and caches location texts per storage
 * place.
 */
#region -- using --
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using KundenModul;
using LieferantenModul;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Globalization;
using ArtikelModul;
#endregion

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace LagerModul
{
	#region -- class LagerEinzelobjekt --
	/// <summary>
	/// An iD of 0 marks an object with no row yet. Only the parameterless constructor leaves it at
	/// 0, and Save then inserts before it updates.
	/// </summary>
	public class LagerEinzelobjekt : ILagerObjekt
	{
		#region -- fields --
		/// <summary>
		/// Both public fields are written straight into the VariantenID and LagerplatzID columns by
		/// Save and are used as filters by the instance search helpers.
		/// </summary>
		public int VariantenID;
		public int LagerplatzID;

		private DB_Connection dbConn;
		private int iD;
		private string seriennummer = "";
		private string chargennummer = "";
		private string zeichnungsnummer = "";
		private string version = "";
		private string bemerkungen = "";
        private ZephirDate dateEinkauf;   // IMMER von Typ ZephirDate IMMER von Typ ZephirDate IMMER von Typ ZephirDate
        /// <summary>
        /// A null date means the date is unknown. Suchen2_Ext treats a null on either side as a
        /// weaker partial match, not as a mismatch.
        /// </summary>
        private ZephirDate dateHerstellung; 
        private ZephirDate dateVerfall;    
		/// <summary>
		/// The purchase price is relative to einkauffaktor. CheckEKFaktor rescales it whenever the
		/// stored factor differs from the base article's factor.
		/// </summary>
		private decimal ekp;
		private string bezeichnung = "";
		/// <summary>
		/// Supplier and supplying customer share the single lieferantID column.
		/// falscherGeschäftspartnerTyp decides whether that ID is read as a Lieferant or as a
		/// Kunden (BeistellKunde), and the setters keep only one of the two objects non-null.
		/// </summary>
		private Lieferant lieferant;
        private Kunden bsKunde;
		private Lieferant hersteller;
		private string lieferantBezeichnung = "";
		/// <summary>
		/// A value of 0 means no partner. Save writes it through NullsafeInt, and the searches
		/// treat 0 as "no supplier known".
		/// </summary>
		private int lieferantID = 0;
		private int herstellerID = 0;
		/// <summary>
		/// A value of 0 means the factor is not yet fixed. The Einkauffaktor getter and
		/// CheckEKFaktor replace it with the base article's factor or with the factor that
		/// GetEinkaufFaktorID(1, 1, "", false) returns.
		/// </summary>
		private int ekfaktorID = 0;
		/// <summary>
		/// Stored as FapID. SQLTypBedingung splits items into those with FapID NULL and those with
		/// a FapID.
		/// </summary>
		private int fertigungsauftragpositionID;
		private decimal menge;
		private EinkaufFaktor einkauffaktor;
		/// <summary>
		/// Ends in "WHERE " so that callers append a condition directly. The left join to kunden
		/// makes KBS true when LieferantID names a customer row with eTyp 1. Every reader maps KBS
		/// to falscherGeschäftspartnerTyp.
		/// </summary>
		private static string leoSelect = "SELECT leo.*,(IFNULL(k.eTyp,0)=1) AS KBS FROM lagereinzelobjekte leo LEFT JOIN kunden k ON leo.LieferantID=k.KundenID WHERE ";
		/// <summary>
		/// Static and shared by every instance. A null value means caching is off. When caching is
		/// on, the keys are LagerplatzID values and the values are the location strings built by
		/// GetLager.
		/// </summary>
		private static Hashtable ht_cacheGetLager = null;
		/// <summary>
		/// Set only by the instance Delete. The static Delete(user, leoID) does not touch any
		/// object.
		/// </summary>
		private bool gelöscht = false;
		/// <summary>
		/// True when lieferantID refers to a customer who supplied the item. The Lieferant getter
		/// then does not try to load a supplier, and BeistellKunde loads a Kunden instead.
		/// </summary>
		private bool falscherGeschäftspartnerTyp = false;
		#endregion

		#region -- constructor --

		/// <summary>
		/// dbConn stays null here. Code that builds objects this way must assign the connection, as
		/// LoadMultipleDataSets does, before Save, Refresh or Delete can run.
		/// </summary>
		public LagerEinzelobjekt()
		{
		}

        /// <summary>
        /// Für Nachkalkulation bei Lagerbestand im BK --> Kopie von geliefertem LE anlegen, da jedes BK auf ein Lagereinzelobjekt referenziert.
        /// Achtung: Diese Methode legt sofort ein neues LEO in der DB an, weil bei Lagerbestand im BK nach dem Verkauf das LE entweder verschwunden ist
        /// oder auch nachträglich ein anderes Stück dafür entnommen worden sein kann.
        /// </summary>
        /// <param name="quelle">Original LEO</param>
        public LagerEinzelobjekt(LagerEinzelobjekt quelle)
		{
			// The copy gets every attribute of the source but receives its own new row. It
			// therefore takes the source's storage place and quantity without sharing its database
			// record.
			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			LagerplatzID = quelle.LagerplatzID;
			VariantenID = quelle.VariantenID;
			fertigungsauftragpositionID = quelle.FertigungsauftragpositionID;
			seriennummer = quelle.seriennummer;
			chargennummer = quelle.chargennummer;
			zeichnungsnummer = quelle.zeichnungsnummer;
			version = quelle.version;
			menge = quelle.menge;     
			dateHerstellung = quelle.dateHerstellung; 
			dateVerfall = quelle.dateVerfall;       
			dateEinkauf = quelle.dateEinkauf;      
			ekp = quelle.ekp;
			bezeichnung = quelle.bezeichnung;
			bemerkungen = quelle.bemerkungen;
			lieferantID = quelle.lieferantID;
			falscherGeschäftspartnerTyp = quelle.falscherGeschäftspartnerTyp;
			herstellerID = quelle.herstellerID;
			ekfaktorID = quelle.ekfaktorID;
			// Reading quelle.Einkauffaktor may load or default the factor on the source.
			// ekfaktorID was copied one step earlier, so a 0 that ends up here is resolved later
			// by CheckEKFaktor inside Save.
			einkauffaktor = quelle.Einkauffaktor;
			try
			{
				dbConn.BeginTransaction();
				// The insert assigns iD. The following Save therefore takes the update path and
				// writes the remaining columns, such as serial, batch, partner and FapID, into
				// that same row instead of inserting a second one.
				iD = dbConn.InsertValues_ID("LagerEinzelobjekte",new Parameter("LagerplatzID",quelle.LagerplatzID),
					new Parameter("VariantenID",quelle.VariantenID),
					new Parameter("fpMenge",quelle.menge),
					new Parameter("fpEKP",quelle.ekp),
					new Parameter("dateEinkauf",quelle.dateEinkauf,OdbcType.Date));  //in der Regel Einkaufsdatum= system.today;
                Save();
                dbConn.Commit();
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}

		/// <summary>
		/// Creates and inserts a row for an article on a place. Only variant, place, quantity,
		/// price and purchase date are written, and the other columns stay as the insert leaves
		/// them until Save is called.
		/// </summary>
		internal LagerEinzelobjekt(WaWi.Artikel.Artikelstamm.Artikel artikel, LagerPlatz lagerPlatz, decimal menge, decimal ekp)
		{
			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			// A non-default place that already has an article accepts only that variant. For
			// example, a place bound to variant 5 rejects variant 7 with
			// ZephirIllegalOperationException, while default places accept any article.
			if (!lagerPlatz.IsDefault && lagerPlatz.Artikel!=null && lagerPlatz.Artikel.VariantenID != artikel.VariantenID)
			{
				throw new ZephirIllegalOperationException(Sprachtools.Translate("In diesen Lagerplatz kann nur der Artikel {0} gelagert werden.", lagerPlatz.Artikel));
			}

			LagerplatzID = lagerPlatz.ID;
			VariantenID = artikel.ID;
			EKP = ekp;
			Menge = menge;
			// The purchase date is the database server's time from GetDateTime, not the local
			// clock.
			EinkaufsDatum = (ZephirDate)dbConn.GetDateTime();

			// The first article stored on an empty non-default place claims that place. The owning
			// Lager is put into edit mode, saved and left before the item row is inserted, outside
			// the insert transaction below.
			if (!lagerPlatz.IsDefault && lagerPlatz.Artikel == null)
			{
				Lager l = lagerPlatz.LagerBereich.Lager;
				l.QueryEditmode();
				lagerPlatz.Artikel = artikel;
				l.Save();
				l.LeaveEditmode();
			}

			try
			{	
				dbConn.BeginTransaction();
				iD = dbConn.InsertValues_ID("LagerEinzelObjekte",new Parameter("VariantenID",artikel.VariantenID),
					new Parameter("LagerPlatzID",lagerPlatz.ID),
					new Parameter("fpMenge",menge),
					new Parameter("fpEKP",ekp),
					new Parameter("dateEinkauf",EinkaufsDatum,OdbcType.Date));
				dbConn.Commit();		
			}
			catch (Exception)
			{
				dbConn.Rollback();
				throw;
			}
		}

		#region Constructor mit Geschäftspartner für Einlagerung aus der Versandliste
		/// <summary>
		/// Same flow as the constructor above, plus the article's description and the business
		/// partner. The insert below writes only article, place, quantity, price and date, so the
		/// partner and description set here reach the database only through a later Save.
		/// </summary>
		internal LagerEinzelobjekt(WaWi.Artikel.Artikelstamm.Artikel artikel, LagerPlatz lagerPlatz, decimal menge, decimal ekp, GeschäftspartnerModul.Geschäftspartner gp)
		{
			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			if (lagerPlatz.Artikel!=null && !lagerPlatz.IsDefault && lagerPlatz.Artikel.VariantenID != artikel.VariantenID)
			{
				throw new ZephirIllegalOperationException(Sprachtools.Translate("In diesen Lagerplatz kann nur der Artikel {0} gelagert werden.", lagerPlatz.Artikel));
			}

            bezeichnung = artikel.Bezeichnung;

			LagerplatzID = lagerPlatz.ID;
			VariantenID = artikel.ID;
			this.ekp = ekp;
			Menge = menge;
			EinkaufsDatum = (ZephirDate)dbConn.GetDateTime();
			// A Lieferant partner becomes Lieferant. A Kunde becomes BeistellKunde only when the
			// place's area is a Kundenbeistelllager. Any other partner, or a null partner, leaves
			// lieferantID at 0.
			if(gp!=null)
			{
				if(gp.Typ == FiBuModul.Base.GeschäftspartnerTyp.Lieferant)
				{
					this.Lieferant = (Lieferant) gp;
				}
				else if(gp.Typ == FiBuModul.Base.GeschäftspartnerTyp.Kunde)
				{
				   if(lagerPlatz != null &&  lagerPlatz.LagerBereich.LagerTyp == LagerTyp.Kundenbeistelllager)
				   {
					     this.BeistellKunde = gp as Kunden;
				   }

				}
			}

			if (!lagerPlatz.IsDefault && lagerPlatz.Artikel == null)
			{
				lagerPlatz.LagerBereich.Lager.QueryEditmode();

				lagerPlatz.Artikel = artikel;
				lagerPlatz.LagerBereich.Lager.Save();

				lagerPlatz.LagerBereich.Lager.LeaveEditmode();
			}

			try
			{
				dbConn.BeginTransaction();
				iD = dbConn.InsertValues_ID("LagerEinzelObjekte",new Parameter("VariantenID",artikel.VariantenID),
					new Parameter("LagerPlatzID",lagerPlatz.ID),
					new Parameter("fpMenge",menge),
					new Parameter("fpEKP",ekp),
					new Parameter("dateEinkauf",EinkaufsDatum,OdbcType.Date));
				dbConn.Commit();		
			}
			catch (Exception)
			{
				dbConn.Rollback();
				throw;
			}
		}	
		#endregion

		/// <summary>
		/// Suche nach anderen Einzelobjekten
		/// </summary>
		public static LEOList GetVerwandteLagereinzelobjekte(LagerEinzelobjekt leo, LEOTyp typ, bool lagerplatz)
		{			
			// Finds other items with exactly the same serial, batch, drawing number and version,
			// where empty strings match only empty strings, and always excludes leo itself. With
			// lagerplatz true the result is further limited to leo's storage place. typ adds the
			// FapID filter.
			if(lagerplatz)
				return LoadMultipleDataSets(LagerEinzelobjekt.leoSelect 
				+"leo.aSeriennummer='"+DbTools.Escape(leo.seriennummer)+
				"' AND leo.aChargennummer='"+DbTools.Escape(leo.chargennummer)+
				"' AND leo.aZeichnungsnummer='"+DbTools.Escape(leo.zeichnungsnummer)+
				"' AND leo.aVersion='"+DbTools.Escape(leo.version)+"'"+
				" AND leo.LagerplatzID=" + leo.LagerplatzID +
				" AND leo.LagerobjektID<>"+ leo.ID +
				LagerEinzelobjekt.SQLTypBedingung(typ));
			return LoadMultipleDataSets(LagerEinzelobjekt.leoSelect 
				+"leo.aSeriennummer='"+DbTools.Escape(leo.seriennummer)+
				"' AND leo.aChargennummer='"+DbTools.Escape(leo.chargennummer)+
				"' AND leo.aZeichnungsnummer='"+DbTools.Escape(leo.zeichnungsnummer)+
				"' AND leo.aVersion='"+DbTools.Escape(leo.version)+"'"+
				" AND leo.LagerobjektID<>"+ leo.ID +
				LagerEinzelobjekt.SQLTypBedingung(typ));
		}

        /// gibt eine LEOList der Lagereinzelobjekte aus dem Artikel zurück
		public static LEOList GetLagereinzelobjekte(int artikelID, LEOTyp typ)
		{
			// Returns every item of the variant, including zero-quantity ones, narrowed only by
			// the FapID condition for typ.
			return LagerEinzelobjekt.LoadMultipleDataSets(
				LagerEinzelobjekt.leoSelect
				+"leo.VariantenID="+artikelID
				+ LagerEinzelobjekt.SQLTypBedingung(typ));
		}

		/// <summary>
		/// gibt eine LEOList der Lagereinzelobjekte aus dem Artikel des Lagerplatzes zurück
		/// </summary>
		/// <param name="lagerplatzID">wenn lagerplatzID=0 dann suche im ganzen Artikel</param>
		/// <returns></returns>
		public static LEOList GetLagereinzelobjekte(int artikelID, int lagerplatzID, LEOTyp typ)
		{
			// A lagerplatzID of 0 delegates to the search over the whole article.
			if(lagerplatzID == 0)
				return LagerEinzelobjekt.GetLagereinzelobjekte(artikelID, typ);
			return LagerEinzelobjekt.LoadMultipleDataSets(
				LagerEinzelobjekt.leoSelect
				+"leo.VariantenID="+artikelID
				+ LagerEinzelobjekt.SQLTypBedingung(typ)
				+" AND leo.lagerplatzID="+lagerplatzID);			
		}

        /// <summary>
        /// Gibt alle LEOs zurück, die zu der Fapos gehören
        /// </summary>
        /// <param name="fapid"></param>
        /// <returns></returns>
        public static LEOList GetLagereinzelobjekteByFAP(int fapid)
        {
            // Filters only by FapID, with no type condition, so every item tied to that production
            // order position is returned.
            return LagerEinzelobjekt.LoadMultipleDataSets(
                LagerEinzelobjekt.leoSelect + "leo.FapID=" + fapid);                
        }
		

		/// <summary>
		/// Each fragment begins with " AND" so it can follow any other condition or be the first
		/// one that callers later turn into WHERE. AlleAbschließendenTypen keeps items without
		/// FapID, EntnahmeFürFA keeps items with one, and any other type adds no filter.
		/// </summary>
		private static string SQLTypBedingung(LEOTyp typ)
		{
			switch (typ)
			{
				case LEOTyp.AlleAbschließendenTypen:
					return " AND leo.FapID IS NULL";
				
				case LEOTyp.EntnahmeFürFA:
					return " AND leo.FapID IS NOT NULL";
				
				default:
					return "";
			}
		}
		/// <summary>
		///  * Konstruktor für ein LagerEinzelObjekte die Id des LEO wird im Konstruktor mitgegeben
		/// </summary>
		/// <param name="id">LEO-Id</param>
		public LagerEinzelobjekt(int id)
		{
			iD = id;
			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;

			Refresh();
		}
		#endregion

		public decimal GetLagerplatz_RestKapazität()
		{
			return GetLagerplatz_RestKapazität(LagerplatzID,VariantenID);
		}

		public decimal GetLagerplatz_RestKapazität(int LagerplatzID)
		{
			return GetLagerplatz_RestKapazität(LagerplatzID, VariantenID);
		}

		/// <summary>
		/// Remaining capacity is the place's Kapazitaet minus the summed quantity of every item on
		/// that place. For example, capacity 100 with items of 30 and 20 gives 50, and an empty
		/// place gives 100. A row exists only when the base article uses place management, the
		/// capacity is above 0 and the place is bound to that variant. Otherwise no row comes back
		/// and decimal.MaxValue signals unlimited room.
		/// </summary>
		public static decimal GetLagerplatz_RestKapazität(int LagerplatzID, int VariantenID)
		{
			object res=Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar("SELECT p.Kapazitaet-SUM(IFNULL(l.fpMenge,0)) AS RestKapaz "
				+"FROM varianten v "
				+"JOIN lagerplatz p ON v.VariantenID=p.VariantenID "
				+"JOIN basisartikel b ON v.BasisArtikelID=b.BasisArtikelID "
				+"LEFT JOIN lagereinzelobjekte l ON l.LagerplatzID=p.LagerplatzID "
				+"WHERE b.bLagerplatzfuehrung=1 AND p.Kapazitaet>0 AND v.VariantenID="+VariantenID+" AND p.LagerplatzID="+LagerplatzID+" "
				+"GROUP BY l.LagerplatzID");
			if (res!=null)
			{
				return Convert.ToDecimal(res);
			}
			return decimal.MaxValue;
		}

		public static void LöscheUnbenutzteObjekte()
		{
			// Passing 0 removes unused zero-quantity items for every variant.
			LöscheUnbenutzteObjekte(0);
		}

		/// <summary>
		/// Only rows with fpMenge 0 and xNullMengeFlag 1 are deleted. A positive variantenid
		/// narrows both deletes, and the second one also inside its reststuecke and inventory
		/// subqueries.
		/// </summary>
		public static void LöscheUnbenutzteObjekte(int variantenid)
		{
			DB_Connection conn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			string where=variantenid>0?(" AND VariantenID="+variantenid):"";
			// The first delete removes zero items whose entnahmeeinlagerungzuo entry points to an
			// archived production order or to none at all, because "fa.bArchiv IS NULL" covers
			// assignments whose order row the left join did not find.
			conn.nonquery("DELETE FROM lagereinzelobjekte WHERE fpMenge=0 AND xNullMengeFlag=1"+where+" AND LagerobjektID IN\r\n"
				+"(SELECT DISTINCT zuo.LagerEinzelobjektID FROM entnahmeeinlagerungzuo zuo\r\n"
				+" LEFT JOIN fertigungsauftrag fa  ON fa.AuftragID=zuo.AuftragID WHERE (fa.bArchiv IS NULL OR fa.bArchiv=1) AND zuo.LagerEinzelobjektID IS NOT NULL)");
			try
			{
				// From here on database errors raise exceptions. The catch below only traces them,
				// so a failing second delete leaves the first one's effect in place.
				conn.EnableExceptions();

				// The second delete removes zero items that nothing references: no assignment, no
				// remnant and no inventory row of an inventory with eStatus other than 0. IFNULL
				// turns NULL IDs into 0, because a single NULL in a NOT IN list would make the
				// condition match no row.
				conn.nonquery("DELETE FROM lagereinzelobjekte WHERE fpMenge=0 AND xNullMengeFlag=1"+where+" AND LagerobjektID NOT IN\r\n"
					+"(SELECT IFNULL(LID,0) FROM\r\n"
					+"(SELECT LagerEinzelobjektID AS LID FROM entnahmeeinlagerungzuo WHERE LagerEinzelobjektID IS NOT NULL\r\n"
					+" UNION SELECT LagerObjektID AS LID FROM reststuecke WHERE LagerObjektID IS NOT NULL"+where+"\r\n"
					+" UNION SELECT v.LagerObjektID AS LID FROM inventurvariante v JOIN inventur i ON i.InventurID=v.InventurID WHERE i.eStatus<>"+0 +" AND v.LagerObjektID IS NOT NULL"+where+") x)");
			}
			catch (Exception exc)
			{
				System.Diagnostics.Trace.WriteLine(exc.Message, "LagerEinzelObjekt::LöscheUnbenutzteObjekte");
			}
		}

		/// <summary>
		/// Returns the distinct serial numbers still in stock with a positive quantity, sorted.
		/// Items without a serial number contribute an empty string.
		/// </summary>
		public static List<string> GetEingelagerteSeriennummern(int variantenID)
		{
			List<string> result=new List<string>();
			using (DataReaderEx r=Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT aSeriennummer FROM lagereinzelobjekte WHERE VariantenID="+variantenID+" AND fpMenge>0 ORDER BY aSeriennummer"))
			{
				while (r.Read())
				{
					result.Add(r.GetString("aSeriennummer"));
				}
			}
			return result;
		}

		public static LEOList Suchen(WaWi.Artikel.Artikelstamm.Artikel artikel, string serial, string charge, string zeichnungsnummer, string version, LagerPlatz lagerplatz, ZephirDate ekdate,
			ZephirDate herstellungdate, ZephirDate verfalldate, decimal ekp, LEOTyp LeoTyp)
		{
			return Suchen(artikel, serial, charge, zeichnungsnummer, version, lagerplatz, ekdate, herstellungdate, verfalldate, ekp, 0, false, null, LeoTyp);
		}

		public static LEOList Suchen(WaWi.Artikel.Artikelstamm.Artikel artikel, string serial, string charge, string zeichnungsnummer, string version,
			LagerPlatz lagerplatz, ZephirDate ekdate, ZephirDate herstellungdate, ZephirDate verfalldate, decimal ekp, decimal menge, LEOTyp LeoTyp)
		{	
			// A nonzero menge switches the quantity filter on, while 0 means quantity is ignored.
			return Suchen(artikel, serial, charge, zeichnungsnummer, version, lagerplatz, ekdate, herstellungdate, verfalldate, ekp, menge, menge != 0, null, LeoTyp);
		}

		private static LEOList Suchen(WaWi.Artikel.Artikelstamm.Artikel artikel, string serial, string charge, string zeichnungsnummer, string version,
			LagerPlatz lagerplatz, ZephirDate ekdate, ZephirDate herstellungdate, ZephirDate verfalldate, decimal ekp, decimal menge, bool mengeBeachten, LEOTyp LeoTyp)
		{
			return Suchen(artikel, serial, charge, zeichnungsnummer, version, lagerplatz, ekdate, herstellungdate, verfalldate, ekp, menge, mengeBeachten, null, LeoTyp);
		}

		public static LEOList Suchen(WaWi.Artikel.Artikelstamm.Artikel artikel, LagerPlatz lagerplatz, decimal menge, bool mengeBeachten, GeschäftspartnerModul.Geschäftspartner gp, LEOTyp LeoTyp)
		{	
			// Null strings and dates and an ekp of -1 tell the core search to add no filter for
			// them, so only article, place, quantity and partner can narrow the result.
			return Suchen(artikel, null, null, null, null, lagerplatz, null, null, null, -1, menge, mengeBeachten, gp, LeoTyp);
		}
        #region Mobil
        /// <summary>
        /// Every condition starts with " AND" directly after the FROM clause. If at least one was
        /// added, its first four characters are replaced by " WHERE" and zero-quantity rows are
        /// excluded. For example, only variant 12 gives "... WHERE leo.VariantenID=12 AND
        /// leo.xNullMengeFlag=0". With no criteria at all, every row, including zero-quantity ones,
        /// is returned.
        /// </summary>
        private static LEOList Suchen(WaWi.Artikel.Artikelstamm.Artikel artikel, string serial, string charge, string zeichnungsnummer, string version,
			LagerPlatz lagerplatz, ZephirDate ekdate, ZephirDate herstellungdate, ZephirDate verfalldate, decimal ekp, decimal menge,
			bool mengeBeachten, GeschäftspartnerModul.Geschäftspartner gp, LEOTyp LeoTyp)
        {
            System.Diagnostics.Trace.WriteLine(">>>>>>>>>> SUCHE 2");
			StringBuilder query=new StringBuilder("SELECT leo.*,(IFNULL(k.eTyp,0)=1) AS KBS FROM lagereinzelobjekte leo LEFT JOIN kunden k ON leo.LieferantID=k.KundenID");
			int len=query.Length;
			if (artikel!=null)
			{
                query.AppendFormat(" AND leo.VariantenID={0}", artikel.VariantenID);
			}
			// Null and empty strings both mean "no filter", so this search cannot ask for items
			// whose number is explicitly empty.
			if (!string.IsNullOrEmpty(serial))
			{
                query.AppendFormat(" AND leo.aSeriennummer='{0}'", DbTools.Escape(serial));
			}
			if (!string.IsNullOrEmpty(charge))
			{
                query.AppendFormat(" AND leo.aChargennummer='{0}'", DbTools.Escape(charge));
			}
			if (!string.IsNullOrEmpty(zeichnungsnummer))
			{
                query.AppendFormat(" AND leo.aZeichnungsnummer='{0}'", DbTools.Escape(zeichnungsnummer));
			}
			if (!string.IsNullOrEmpty(version))
			{
                query.AppendFormat(" AND leo.aVersion='{0}'", DbTools.Escape(version));
			}
			if (lagerplatz!=null)
			{
                query.AppendFormat(" AND leo.LagerplatzID={0}", lagerplatz.ID);
			}
			if(ekdate!=null)
			{
                query.AppendFormat(" AND leo.dateEinkauf={0}", DbTools.DateToDBValue(ekdate));
			}
			if(herstellungdate != null)
			{
                query.AppendFormat(" AND leo.dateHerstellung={0}", DbTools.DateToDBValue(herstellungdate));
			}
			if(verfalldate != null)
			{
                query.AppendFormat(" AND leo.dateVerfall={0}", DbTools.DateToDBValue(verfalldate));
			}
			// Negative prices, including the -1 marker, add no price filter. A price of 0 is an
			// exact filter for 0.
			if(ekp >= 0 && ekp != -1)
			{
                query.AppendFormat(" AND leo.fpEKP={0}", DbTools.ValueToDBValue(ekp));
			}
			if(mengeBeachten)
			{
				// The comparison is >=, so an item holding more than the requested quantity still
				// matches.
				query.AppendFormat(" AND leo.fpMenge>={0}", DbTools.ValueToDBValue(menge));
			}
			if(gp != null)
			{
				// Matches through the shared LieferantID column, so a customer partner finds that
				// customer's consignment items and a supplier finds its own.
				query.AppendFormat(" AND leo.LieferantID={0}", gp.ID);
			}
			query.Append(SQLTypBedingung(LeoTyp));
			if (query.Length>len)
			{
				query.Remove(len, 4).Insert(len," WHERE");
                query.Append(" AND leo.xNullMengeFlag=0");
			}
			LEOList leos = LoadMultipleDataSets(query.ToString());
			if(leos.Count == 0)
            {
                System.Diagnostics.Trace.WriteLine("Kein LEO gefunden!");
			}
			return leos;
		}
		#endregion
        #region Mobil1
        /// <summary>
        /// Returns the exact matches, with positive and zero stock first and negative stock after.
        /// Leos2 is left holding the loaded rows that the in-memory checks rejected.
        /// Leos_wo_GpCheck is replaced by a new list of partial matches, sorted by descending
        /// score. Serial, batch and drawing filters depend on how the base article manages each
        /// number.
        /// </summary>
        internal static LEOList Suchen2_Ext(Artikel artikel, string serial, string charge, string z_nummer, string z_version,
            bool NurVerkaufIgnorieren, LagerPlatz lagerplatz, ZephirDate EkdatE, ZephirDate HerstellungdatE, ZephirDate VerfalldatE,
            decimal EkP, decimal MengE, bool MengeBeachteN, bool NurPositiveMengen, bool Einkauf,
            GeschäftspartnerModul.Geschäftspartner GP, LEOTyp LeoTyp, string IgnoreIDs, out LEOList Leos2, ref LEOList_Score Leos_wo_GpCheck)
        {
            System.Diagnostics.Trace.WriteLine(">>>>>>>>>> SUCHE 2 EXT");

            // Null numbers become "", so the SQL conditions below demand an empty number instead
            // of ignoring it.
            if (serial == null) serial = "";
            if (charge == null) charge = "";
            if (z_nummer == null) z_nummer = "";
            if (z_version == null) z_version = "";

            BasisArtikel ba = artikel.BasisArtikel;

            //wenn Verkaufsvorgang nur die bestehenden LEOs beachten die von den eingestellten Nr abhängig sind (z.B. leere SNr wenn der Artikel eine SNr haben will)
            bool bSerial, bCharge, bZ_Nummer;
            // With NurVerkaufIgnorieren, only numbers managed for stock and sale
            // (LagerPlusVerkauf) must match. Otherwise every managed number must match. For
            // example, serial management Verkauf gives bSerial false here, and the sale-only block
            // below then allows only an empty serial or the given serial.
            if (NurVerkaufIgnorieren)
            {
                bSerial = (ba.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf);
                bCharge = (ba.ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf);
                bZ_Nummer = (ba.ZeichnungsNrVerw == ZeichnungsNrVerw.LagerPlusVerkauf);
            }
            else
            {
                bSerial = ba.SerienNrVerw != SerienNrVerw.Keine;
                bCharge = ba.ChargenNrVerw != ChargenNrVerw.Keine;
                bZ_Nummer = ba.ZeichnungsNrVerw != ZeichnungsNrVerw.Keine;
            }

            // Stays true, so the quantity check in the loop depends only on MengeBeachteN.
            bool NurBestehende = true;
            

            StringBuilder query = new StringBuilder(leoSelect);
            int len = query.Length;


            // Uses >= 0, so zero-quantity rows still pass and only negative stock is dropped.
            if (NurPositiveMengen)
            {
                query.AppendFormat(" AND fpMenge>=0");
            }

            if (artikel != null)
            {
                query.AppendFormat(" AND VariantenID={0}", artikel.VariantenID);
            }
            if (bSerial)
            {
                query.AppendFormat(" AND aSeriennummer='{0}'", DbTools.Escape(serial));
            }
            if (bCharge)
            {
                query.AppendFormat(" AND aChargennummer='{0}'", DbTools.Escape(charge));
            }

            if (bZ_Nummer)
            {
                query.AppendFormat(" AND aZeichnungsnummer='{0}' AND aVersion='{1}'", DbTools.Escape(z_nummer), DbTools.Escape(z_version));
            }

            // Numbers managed only at sale are empty in stock. Outside a purchase, the serial
            // condition accepts an empty serial or the given one, while batch and drawing number
            // must be empty.
            if (NurVerkaufIgnorieren)
            {
                if (ba.SerienNrVerw == SerienNrVerw.Verkauf && !Einkauf)
                {
                    if (serial == "")
                        query.Append(" AND aSeriennummer=''");
                    else
                        query.AppendFormat(" AND aSeriennummer IN ('','{0}')", DbTools.Escape(serial));
                }
                if (ba.ChargenNrVerw == ChargenNrVerw.Verkauf)
                {
                    query.Append(" AND aChargennummer=''");
                }
                if (ba.ZeichnungsNrVerw == ZeichnungsNrVerw.Verkauf)
                {
                    query.Append(" AND aZeichnungsnummer='' AND aVersion=''");
                }
            }

            // Unless the target place is virtual, the LBS default place is excluded. Unless it is
            // a customer-consignment place, the KBS default place is excluded. The list is written
            // as "(3,9," and the trailing comma is overwritten with ')' to give "(3,9)".
            if (lagerplatz != null)
            {
                List<int> exclude = new List<int>();
                if (!lagerplatz.IstVirtuell)
                {
                    exclude.Add(LagerManager.GetLBSLagerDefaultPlatz().ID);
                }
                if (!lagerplatz.IsKundenbeistellung)
                {
                    exclude.Add(LagerManager.GetKBSLagerDefaultPlatz().ID);
                }
                if (exclude.Count > 0)
                {
                    query.Append(" AND LagerPlatzID NOT IN (");
                    foreach (int i in exclude)
                    {
                        query.AppendFormat("{0},", i);
                    }
                    query[query.Length - 1] = ')';
                }
            }
            // IgnoreIDs is appended as it stands, so it must already be a parenthesised list such
            // as "(4,8)". Strings of two characters or fewer, such as "()", are skipped.
            if (IgnoreIDs != null && IgnoreIDs.Length > 2)
            {
                query.Append(" AND LagerObjektID NOT IN ").Append(IgnoreIDs);
            }

            query.Append(LagerEinzelobjekt.SQLTypBedingung(LeoTyp));
            // leoSelect already ends in "WHERE ", so dropping the first " AND" leaves "WHERE
            // VariantenID=12 ...". This step needs at least one condition to have been appended.
            if (query.Length > len)
            {
                query.Remove(len, 4);
            }

            query.Append(" ORDER BY aSeriennummer,aChargenNummer,aZeichnungsnummer");
            Leos2 = LagerEinzelobjekt.LoadMultipleDataSets(query.ToString());
            Leos_wo_GpCheck = new LEOList_Score();
            int score;
            LEO_Score L_sc;
            LagerEinzelobjekt leo;
            LEOList negativeLeos = new LEOList();
            LEOList LeosF = new LEOList(Leos2.Count);
            // The loop runs backwards, so RemoveAt(k) never shifts an index it has yet to visit.
            // This also means LeosF collects the matches in reverse query order.
            for (int k = Leos2.Count - 1; k >= 0; k--)
            {
                L_sc = null;
                score = 0;
                leo = Leos2[k];
                // The place itself is filtered here in memory. Items on other places are skipped
                // and stay in Leos2.
                if (lagerplatz != null && lagerplatz.ID != leo.LagerplatzID)
                    continue;

                if (MengeBeachteN && NurBestehende && leo.menge < MengE)
                {
                    continue;
                }
                // Each of partner, purchase date, production date, expiry date and price scores 1
                // when both sides are unset or equal. When only one side is set, the item is
                // flagged as a partial match, and when both are set but differ, the item is
                // rejected. For example, with GP null, an item with supplier 5, no dates on either
                // side and an equal price scores 4 and becomes a partial match.
                if (GP == null)
                {
                    if (leo.lieferantID == 0)
                        score++;
                    else if (L_sc == null)
                        L_sc = new LEO_Score(leo);
                }
                else
                {
                    if (leo.lieferantID == 0)
                    {
                        if (L_sc == null)
                            L_sc = new LEO_Score(leo);
                    }
                    else if (leo.lieferantID != GP.ID && leo.herstellerID != GP.ID)
                        continue; //GP ungültig für LEO
                    else
                        score++;
                }

                if (EkdatE == null)
                {
                    if (leo.EinkaufsDatum == null) 
                        score++;
                    else if (L_sc == null)
                        L_sc = new LEO_Score(leo);
                }
                else
                {
                    if (leo.EinkaufsDatum == null)
                    {
                        if (L_sc == null)
                            L_sc = new LEO_Score(leo);
                    }
                    else if (leo.EinkaufsDatum != EkdatE)
                        continue; //EK-Datum passt nicht
                    else
                        score++;
                }
                if (HerstellungdatE == null)
                {
                    if (leo.HerstellungsDatum == null) 
                        score++;
                    else if (L_sc == null)
                        L_sc = new LEO_Score(leo);
                }
                else
                {
                    if (leo.HerstellungsDatum == null)
                    {
                        if (L_sc == null)
                            L_sc = new LEO_Score(leo);
                    }
                    else if (leo.HerstellungsDatum != HerstellungdatE)
                        continue; //Herstell-Datum passt nicht
                    else
                        score++;
                }
                if (VerfalldatE == null)
                {
                    if (leo.VerfallsDatum == null)
                        score++;
                    else if (L_sc == null)
                        L_sc = new LEO_Score(leo);
                }
                else
                {
                    if (leo.VerfallsDatum == null)
                    {
                        if (L_sc == null)
                            L_sc = new LEO_Score(leo);
                    }
                    else if (leo.VerfallsDatum != VerfalldatE)
                        continue; //Verfall-Datum passt nicht
                    else
                        score++;
                }
                // An EkP of -1 counts as a match for any item price. A price of 0 on either side
                // makes only a partial match.
                if (EkP == -1 || EkP == leo.EKP)
                    score++;
                else if (leo.EKP == 0 || EkP == 0)
                {
                    if (L_sc == null)
                        L_sc = new LEO_Score(leo);
                }
                else
                    continue;

                // Partial matches are kept sorted by descending score. A new entry goes before the
                // first entry with an equal or lower score, and score = -1 only signals that it
                // was inserted, so that it is not appended a second time.
                if (L_sc != null)
                {
                    L_sc.Score = score;
                    for (int i = 0; i< Leos_wo_GpCheck.Count; i++)
                    {
                        if (Leos_wo_GpCheck[i].Score <= L_sc.Score)
                        {
                            Leos_wo_GpCheck.Insert(i, L_sc);
                            score = -1;
                            break;
                        }
                    }
                    if (score != -1)
                        Leos_wo_GpCheck.Add(L_sc);
                    Leos2.RemoveAt(k);
                    continue;
                }
                // hier wird geprüft ob es ein Negativer Lagereintrag ist. wenn negativer LE wird der Lagereintrag in eine extra Liste gepackt
                if (leo.Menge >= 0)
                {
                    LeosF.Add(leo);
                }
                else
                {
                    negativeLeos.Add(leo);
                }
                Leos2.RemoveAt(k);
            }
            //alle negativen Lagereinträge werden der Liste hinten angefügt.
            if (negativeLeos.Count > 0)
            {
                LeosF.AddRange(negativeLeos);
            }

            System.Diagnostics.Trace.WriteLine((LeosF.Count == 0 ? "Kein" : LeosF.Count.ToString()) + " eindeutige(s) LEO gefunden!");
            System.Diagnostics.Trace.WriteLine((Leos_wo_GpCheck.Count == 0 ? "Kein" : Leos_wo_GpCheck.Count.ToString()) + " ähnliche(s) LEO(SC) gefunden!");
            System.Diagnostics.Trace.WriteLine((Leos2.Count == 0 ? "Kein" : Leos2.Count.ToString()) + " ähnliche(s) LEO(2) gefunden!");
            return LeosF;
        }
        #endregion
        #region public static LagerEinzelObjekt Suchen(Artikel artikel,string serial, string charge, string zeichnungsnummer, string version)
		/// <summary>
		/// Diese Suchmethode ist ist das Original aus der alten Datenbanklogik
		/// </summary>
		/// <param name="artikel"></param>
		/// <param name="serial"></param>
		/// <param name="charge"></param>
		/// <param name="zeichnungsnummer"></param>
		/// <param name="version"></param>
		/// <returns></returns>
		public static LagerEinzelobjekt Suchen(WaWi.Artikel.Artikelstamm.Artikel artikel, string serial, string charge, string zeichnungsnummer, string version)
		{
			// Searches without a place restriction.
			return Suchen(artikel, null, serial, charge, zeichnungsnummer, version);
		}

		/// <summary>
		/// Returns at most one item, built from the LagerObjektID that getScalar yields for a
		/// result sorted by quantity descending, so the largest stock comes first. Empty or null
		/// number arguments add no filter, and no hit returns null.
		/// </summary>
		public static LagerEinzelobjekt Suchen(WaWi.Artikel.Artikelstamm.Artikel artikel, LagerPlatz lagerPlatz, string serial, string charge, string zeichnungsnummer, string version)
		{
            System.Diagnostics.Trace.WriteLine(">>>>>>>>>> SUCHE 1");
			StringBuilder query = new StringBuilder("SELECT LagerObjektID FROM lagereinzelobjekte leo JOIN lagerplatz p ON leo.lagerplatzID=p.lagerplatzID JOIN lagerbereich b ON p.LagerbereichID=b.LagerbereichID JOIN lagerort o ON b.LagerortID=o.LagerortID WHERE leo.VariantenID="+artikel.ID);
			if (!string.IsNullOrEmpty(version))
			{
                query.AppendFormat(" AND leo.aVersion='{0}'", DbTools.Escape(version));
			}
			if (!string.IsNullOrEmpty(serial))
			{
                query.AppendFormat(" AND leo.aSeriennummer='{0}'", DbTools.Escape(serial));
			}
			if (!string.IsNullOrEmpty(charge))
			{
                query.AppendFormat(" AND leo.aChargenNummer='{0}'", DbTools.Escape(charge));
			}
			if (!string.IsNullOrEmpty(zeichnungsnummer))
			{
                query.AppendFormat(" AND leo.aZeichnungsnummer='{0}'", DbTools.Escape(zeichnungsnummer));
			}
			// A non-default place restricts to that place. A default place in a non-default area
			// widens the search to the whole area, and a default place in a default area widens it
			// to the whole Lager.
			if (lagerPlatz!=null)
			{
				if (!lagerPlatz.IsDefault)
				{
                    query.AppendFormat(" AND p.LagerplatzID={0}", lagerPlatz.ID);
				}
				else if (!lagerPlatz.LagerBereich.IsDefault)
				{
                    query.AppendFormat(" AND b.LagerbereichID={0}", lagerPlatz.LagerBereich.ID);
				}
				else
				{
                    query.AppendFormat(" AND o.LagerortID={0}", lagerPlatz.LagerBereich.Lager.ID);				
				}
			}
			// Without negative stock allowed, only positive quantities qualify. Otherwise zero and
			// negative items can also be returned.
			if (!artikel.BasisArtikel.NegativbestandZulassen)
			{
				query.Append(" AND leo.fpMenge>0");
			}
			query.Append(" ORDER BY leo.fpMenge DESC");
			object res = Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar(query.ToString());
			if (res != null)
			{
				return new LagerEinzelobjekt(Convert.ToInt32(res));
			}
            System.Diagnostics.Trace.WriteLine("Kein LEO gefunden!");
            return null;
		}

		#endregion --- public static LagerEinzelObjekt Suchen(WaWi.Artikel.Artikelstamm.Artikel artikel,string serial, string charge, string zeichnungsnummer, string version) ---

		#region -- private methods --		
		/// <summary>
		/// Einlesen des LagerObjektes
		/// </summary>
		public void Refresh()
		{
			// Overwrites the object's fields from the row with its iD. It throws
			// ZephirRecordNotFoundException if that row no longer exists.
			using (DataReaderEx reader = dbConn.getResultReaderEx(leoSelect + "leo.LagerobjektID=" + iD))
			{
				if (!reader.Read())
				{
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Lagereinzelobjekt wurde nicht gefunden."));
				}
				Menge = reader.GetDecimal("fpMenge");
				EinkaufsDatum = reader.GetZephirDate("dateEinkauf");
				HerstellungsDatum = reader.GetZephirDate("dateHerstellung");
				VerfallsDatum = reader.GetZephirDate("dateVerfall");
				VariantenID = reader.GetInt32("VariantenID");
				LagerplatzID = reader.GetInt32("LagerplatzID");
				seriennummer = reader.GetString("aSeriennummer");
				chargennummer = reader.GetString("aChargennummer");
				Zeichnungsnummer = reader.GetString("aZeichnungsnummer");
				Version = reader.GetString("aVersion");
				ekp = reader.GetDecimal("fpEkp");
				Bezeichnung = reader.GetString("aBezeichnung");
				Bemerkungen = reader.GetNullsafeString("aBemerkungen");
                lieferantID = reader.GetNullsafeInt("lieferantID");
				falscherGeschäftspartnerTyp=reader.GetBoolean("KBS");
				herstellerID = reader.GetNullsafeInt("herstellerID");
				FertigungsauftragpositionID = reader.GetNullsafeInt("FapID");
				ekfaktorID = reader.GetNullsafeInt("EKFaktorID");
				// Without a stored factor, the Einkauffaktor getter resolves the default and
				// writes its ID into ekfaktorID. Otherwise the stored factor is loaded.
				einkauffaktor = ekfaktorID == 0 ? Einkauffaktor : new EinkaufFaktor(ekfaktorID);
			}
		}
		#endregion -- Refresh --
		/// <summary>
		/// Expects the query to return the leo.* columns plus KBS, as leoSelect does. Each row
		/// becomes a new object bound to the current user's connection, with the same column
		/// mapping as Refresh.
		/// </summary>
		internal static LEOList LoadMultipleDataSets(string query)
		{
			LEOList list = new LEOList();
			using (DataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				while (reader.Read())
				{
					LagerEinzelobjekt leo = new LagerEinzelobjekt();
					leo.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
					leo.iD = reader.GetInt32("LagerObjektID");
					leo.Menge = reader.GetDecimal("fpMenge");
					leo.EinkaufsDatum = reader.GetZephirDate("dateEinkauf");
					leo.HerstellungsDatum = reader.GetZephirDate("dateHerstellung");
					leo.VerfallsDatum = reader.GetZephirDate("dateVerfall");
					leo.VariantenID = reader.GetInt32("VariantenID");
					leo.LagerplatzID = reader.GetInt32("LagerplatzID");
					leo.seriennummer = reader.GetString("aSeriennummer");
					leo.chargennummer = reader.GetString("aChargennummer");
					leo.Zeichnungsnummer = reader.GetString("aZeichnungsnummer");
					leo.Version = reader.GetString("aVersion");
					leo.EKP = reader.GetDecimal("fpEkp");
					leo.Bezeichnung = reader.GetString("aBezeichnung");
					leo.Bemerkungen = reader.GetNullsafeString("aBemerkungen");
                    leo.lieferantID = reader.GetNullsafeInt("lieferantID");
					leo.falscherGeschäftspartnerTyp=reader.GetBoolean("KBS");
					leo.herstellerID = reader.GetNullsafeInt("herstellerID");
					leo.FertigungsauftragpositionID = reader.GetNullsafeInt("FapID");
					leo.ekfaktorID = reader.GetNullsafeInt("EKFaktorID");
					leo.einkauffaktor = leo.ekfaktorID == 0 ? leo.Einkauffaktor : new EinkaufFaktor(leo.ekfaktorID);
					list.Add(leo);
				}
			}
			return list;
		}

		/// <summary>
		/// IDs are sent in batches of 100 per IN list. For example, 250 IDs run three queries with
		/// 100, 100 and 50 IDs. The leading comma of each batch is cut off by Substring(1), and an
		/// empty list returns an empty result without querying.
		/// </summary>
		public static LEOList LagerEinzelobjekteLaden(List<int> ids)
		{
			LEOList list = new LEOList();
			if (ids.Count > 0)
			{
				string leoids = "";
				for (int i = 1; i <= ids.Count; i++)
				{
					leoids += "," + ids[i - 1];
					if (i % 100 == 0 || i == ids.Count)
					{
						list.AddRange(LoadMultipleDataSets(LagerEinzelobjekt.leoSelect + "leo.LagerObjektID IN (" + leoids.Substring(1) + ")"));
						leoids = "";
					}
				}
			}
			return list;
		}

		public void SaveInventur()
		{
			// The inventory variant differs from Save only in the insert, where a missing
			// Lieferant object is stored as 0.
			Save(true);
		}

		#region public void Save()
		/// <summary>
		/// Speichern eines Lagereinzelobjektes weer eine Id=0 geht wird ein neues in die Datenbank gelegt
		/// wenn Id >0 wird aktualisiert
		/// </summary>
		public void Save()
		{
			Save(false);
		}

		/// <summary>
		/// Runs in one transaction. A still-unsaved object first inserts a row to get its ID,
		/// CheckEKFaktor then aligns factor and price, and the update writes the object's fields.
		/// Any failure rolls back and rethrows.
		/// </summary>
		private void Save(bool inventur)
		{
			#region Insert
			try
			{
				dbConn.BeginTransaction();
				if (iD == 0)
				{
					if (inventur)
					{
						iD = dbConn.InsertValues_ID("lagereinzelobjekte", new Parameter("VariantenID",VariantenID),
						new Parameter("LagerPlatzID",LagerplatzID),
						new Parameter("LieferantID",lieferant==null?DB_Connection.NullsafeInt(0):DB_Connection.NullsafeInt(lieferant.ID)),
						new Parameter("HerstellerID",null),
						new Parameter("FapID",null));
					}
					else
					{
						// This insert reads lieferant.ID, so the non-inventory path needs a
						// Lieferant object assigned before the first Save.
						iD = dbConn.InsertValues_ID("lagereinzelobjekte", new Parameter("VariantenID",VariantenID),
						new Parameter("LagerPlatzID",LagerplatzID),
						new Parameter("LieferantID",DB_Connection.NullsafeInt(lieferant.ID)),
						new Parameter("HerstellerID",null),
						new Parameter("FapID",null));
					}
				}

				// Must follow the insert, because CheckEKFaktor finds the base article's factor by
				// joining from this item's row through its ID.
				CheckEKFaktor();

				// xNullMengeFlag is derived from the quantity, 1 for 0 and 0 otherwise.
				// LöscheUnbenutzteObjekte deletes only flagged rows, and the core Suchen excludes
				// them.
				dbConn.UpdateValues("lagereinzelobjekte","LagerObjektID="+ID,
					new Parameter("fpMenge",Menge),
					new Parameter("aSeriennummer",seriennummer),
					new Parameter("aChargennummer",chargennummer),
					new Parameter("aZeichnungsnummer",zeichnungsnummer),
					new Parameter("aVersion",version),

					new Parameter("dateEinkauf",dateEinkauf, OdbcType.Date),
					new Parameter("dateHerstellung",dateHerstellung, OdbcType.Date),
					new Parameter("dateVerfall",dateVerfall, OdbcType.Date),

					new Parameter("VariantenID",VariantenID),
					new Parameter("LagerplatzID",LagerplatzID),
					new Parameter("fpEkp",ekp),
					new Parameter("aBezeichnung",bezeichnung),
					new Parameter("aBemerkungen",DB_Connection.NullsafeString(bemerkungen)),
					new Parameter("xNullMengeFlag",Menge==0?1:0),
					new Parameter("lieferantID",DB_Connection.NullsafeInt(lieferantID)),
					new Parameter("herstellerID",DB_Connection.NullsafeInt(herstellerID)),
					new Parameter("FapID",DB_Connection.NullsafeInt(FertigungsauftragpositionID)),
					new Parameter("EKFaktorID",DB_Connection.NullsafeInt(ekfaktorID)));
				dbConn.Commit();
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}

			#endregion
		}
		#endregion --- Speichern ---

		#region public bool Kompatibel(LagerEinzelobjekt)
		/// <summary>
		/// prüft die Daten des übergebenen LEO und gibt anhand dessen ob er mit
		/// diesem LEO identisch ist. 
		/// die zu prüfenden Felder stammen von dem Originalen LEO
		/// </summary>
		/// <param name="Leo2">zu Prüfendes LEO</param>
		/// <returns></returns>
		[Obsolete]
		public bool Kompatibel(LagerEinzelobjekt Leo2)
		{
			// A null argument gives false. Text fields compare case-insensitively, while IDs,
			// price, dates and FapID must be equal.
			if (Leo2 == null)
			{
				return false;  
			}
			return (VariantenID == Leo2.VariantenID
				&& LagerplatzID == Leo2.LagerplatzID
				&& string.Compare(version, Leo2.Version, true) == 0
				&& string.Compare(seriennummer, Leo2.Serial, true) == 0
				&& string.Compare(chargennummer, Leo2.Charge, true) == 0
				&& string.Compare(bezeichnung, Leo2.Bezeichnung, true) == 0
				&& string.Compare(bemerkungen, Leo2.Bemerkungen, true) == 0
				&& string.Compare(zeichnungsnummer, Leo2.Zeichnungsnummer, true) == 0
				&& ekp == Leo2.EKP
				&& ekfaktorID == Leo2.EKFaktorID
				&& lieferantID == Leo2.LieferantID
				&& herstellerID == Leo2.HerstellerID
				&& dateEinkauf == Leo2.EinkaufsDatum
				&& dateVerfall == Leo2.VerfallsDatum
				&& dateHerstellung == Leo2.HerstellungsDatum
				&& FertigungsauftragpositionID == Leo2.FertigungsauftragpositionID);
		}
		#endregion
		#region public bool Kompatibel(LagerObjekt, VariantenID, LagerPlatzID)
		/// <summary>
		/// prüft die Daten des übergebenen LEO und gibt anhand dessen ob er mit
		/// diesem LEO identisch ist. 
		/// die zu prüfenden Felder stammen von dem Originalen LEO
		/// </summary>
		/// <param name="Leo2">zu Prüfendes LEO</param>
		/// <returns></returns>
		[Obsolete]
		public bool Kompatibel(LagerObjekt Leo2)
		{
			if (Leo2 == null)
			{
				return false;  
			}
			// Compares fewer fields than the overload above, and takes the factor from the other
			// object's base article instead of its own factor ID.
			return (VariantenID == Leo2.Artikel.VariantenID
				&& LagerplatzID == Leo2.LagerPlatz.ID
				&& string.Compare(version, Leo2.Version, true) == 0
				&& string.Compare(seriennummer, Leo2.Serial, true) == 0
				&& string.Compare(chargennummer, Leo2.Charge, true) == 0
				&& string.Compare(bezeichnung, Leo2.Artikelbez, true) == 0
				&& string.Compare(zeichnungsnummer, Leo2.Zeichnungsnummer, true) == 0
				&& ekp == Leo2.EKP
				&& ekfaktorID == Leo2.Artikel.BasisArtikel.EKFaktorID);
        }
		#endregion

		public bool Kompatibel(ILagerObjekt LO, int VariantenID, int LagerPlatzID, int EKFaktorID)
		{
			// The temporary object is never saved or bound to a connection. Its FapID stays 0, so
			// only items without a production order position can match, and its partner IDs come
			// from LO's Lieferant and Hersteller through the setters.
			LagerEinzelobjekt tmp = new LagerEinzelobjekt();
			tmp.Init(LO, EKFaktorID);
			tmp.VariantenID = VariantenID;
			tmp.LagerplatzID = LagerPlatzID;
			return Kompatibel(tmp);
		}

		/// <summary>
		/// Copies the descriptive attributes but not quantity, place or variant. A null lagerObjekt
		/// leaves everything except the factor ID untouched. The Lieferant setter also clears any
		/// BeistellKunde and the customer flag.
		/// </summary>
		public void Init(ILagerObjekt lagerObjekt, int EKFaktorID)
		{
			if (lagerObjekt != null)
			{
				Serial = lagerObjekt.Serial;
				Charge = lagerObjekt.Charge;
				Version = lagerObjekt.Version;
				Zeichnungsnummer = lagerObjekt.Zeichnungsnummer;
				Bemerkungen = lagerObjekt.Bemerkungen;
				Bezeichnung = lagerObjekt.Bezeichnung;
				ekp = lagerObjekt.EKP;
				Lieferant = lagerObjekt.Lieferant;
				Hersteller = lagerObjekt.Hersteller;
				EinkaufsDatum = lagerObjekt.EinkaufsDatum;
				VerfallsDatum = lagerObjekt.VerfallsDatum;
				HerstellungsDatum = lagerObjekt.HerstellungsDatum;
			}
			ekfaktorID = EKFaktorID;
		}

		#region private void CheckEKFaktor
		private void CheckEKFaktor()
		{
			// Reads the base article's factor for this item's row. If no row is found, factor and
			// price stay as they are.
			object scalar = dbConn.getScalar("SELECT b.EKFaktorID FROM lagereinzelobjekte l JOIN varianten v ON l.VariantenID=v.VariantenID JOIN basisartikel b ON v.BasisartikelID=b.BasisartikelID WHERE l.LagerobjektID=" + ID);
			if (scalar == null)
			{
				return;
			}
			int tmpAEFaktorID = Convert.ToInt32(scalar);
			// An unset factor takes the base article's factor, or the default from
			// GetEinkaufFaktorID(1, 1, "", false) when the base article has none. The price is
			// left as it is in that case.
			if (ekfaktorID == 0)
			{
				ekfaktorID = tmpAEFaktorID == 0 ? EinkaufFaktor.GetEinkaufFaktorID(1, 1, "", false) : tmpAEFaktorID;
			}
			else if (ekfaktorID != tmpAEFaktorID)
			{
				if (einkauffaktor == null)
				{
					einkauffaktor = new EinkaufFaktor(ekfaktorID);
				}
				// Converts the price to the new factor: first divide by the old factor's EKMenge
				// and FaktorEkZuVkZurBerechnung, then multiply by the new ones. For example, 24
				// with old values 12 and 2 gives 1, and new values 6 and 1 then give 6.
				ekp = ekp / einkauffaktor.EKMenge / einkauffaktor.FaktorEkZuVkZurBerechnung;
				ekfaktorID = tmpAEFaktorID;
				einkauffaktor = new EinkaufFaktor(tmpAEFaktorID);
				ekp = ekp * einkauffaktor.FaktorEkZuVkZurBerechnung * einkauffaktor.EKMenge;
			}
		}
		#endregion

		#region -- properties --

		public int ID
		{
			[System.Diagnostics.DebuggerStepThrough]get
			{
				return iD;
			}
		}

		/// <summary>
		/// Lets callers replace the connection that Save, Refresh, Delete and the lookups of this
		/// instance use.
		/// </summary>
		public DB_Connection DB
		{
			[System.Diagnostics.DebuggerStepThrough]get
			{ 
				return dbConn; 
			}
			set
			{
				dbConn = value;
				
			}
		}

		public int FertigungsauftragpositionID
		{
			[System.Diagnostics.DebuggerStepThrough]get 
			{ 
				return fertigungsauftragpositionID; 
			}
			set
			{
				fertigungsauftragpositionID = value;
			}
		}
		#region public void Delete()
		/// <summary>
		/// Deletes the row at once, outside any transaction. The object keeps its field values, and
		/// only Gelöscht records that the row is gone.
		/// </summary>
		public void Delete()
		{
			dbConn.nonquery("DELETE FROM lagereinzelobjekte WHERE LagerObjektID=" + iD );
			this.gelöscht = true;
		}
		#endregion

		#region GetKundenBezeichnung
		/// <summary>
		/// Reads aFirm1 of the kunden row with that ID through the typed query builder. An ID
		/// without a row gives an empty string.
		/// </summary>
		private string GetKundenBezeichnung(int kundenID)
		{
			KundenTable kundenT = Tables.Kunden;
			SelectQuery query = new SelectQuery();
			query.Select(kundenT.aFirm1);
			query.From(kundenT);
			query.Where(kundenT.KundenID==(kundenID));

			string bezeichnung;
			using (IDataReaderEx reader = dbConn.getResultReaderEx(query.QueryString))
			{
				bezeichnung = reader.Read() ? reader.GetString(kundenT.aFirm1.ColumnName) : "";
			}
			return bezeichnung;
		}
		#endregion

        #region CacheDataFromDB_GetLager
        public static bool CacheDataFromDB_GetLager
        {
            get
            {
                return ht_cacheGetLager != null;
            }
            // Switching on creates an empty table only if none exists, so existing entries survive
            // a repeated true. Switching off discards every cached text.
            set
            {
                if (value == false && ht_cacheGetLager != null)
                {
                    ht_cacheGetLager = null;
                }
                else if (value == true && ht_cacheGetLager == null)
                {
                    ht_cacheGetLager = new Hashtable();
                }
            }
        }
        #endregion
        #region GetLager
        /// <summary>
        /// Builds "Lagerort", then the area name if the area is not default, then the place name if
        /// the place is not default, each joined by Lager.Separator. The Lagerort comes from the
        /// place or else from the area through COALESCE. For example, a default area with a
        /// non-default place "A1" gives "Halle" + Separator + "A1".
        /// </summary>
        public string GetLager()
        {
            string ret = "";

            // Without a place there is no lookup, and nothing is cached.
            if (LagerplatzID == 0)
                return ret;

            if (ht_cacheGetLager != null && ht_cacheGetLager.ContainsKey(LagerplatzID))
                return (string)(ht_cacheGetLager[LagerplatzID]);

            // Turns database errors into exceptions so that the empty catch below swallows them. A
            // failed lookup then returns what was built so far, often "", and that text is cached
            // too.
            dbConn.EnableExceptions();
            try
            {
                IList datasets = dbConn.getSingleRow_Raw("SELECT COALESCE(lo1.abez,lo2.abez) AS LO,lb.abez AS LB,lp.aBez AS LP,"
                    + "lb.bDefault AS B1,lp.bDefault AS B2 FROM lagerplatz lp JOIN lagerbereich lb ON lb.LagerBereichID=lp.LagerBereichID "
                    + "LEFT JOIN lagerort lo1 ON lo1.LagerOrtID=lp.LagerOrtID "
                    + "LEFT JOIN lagerort lo2 ON lo2.LagerOrtID=lb.LagerOrtID "
                    + "WHERE lp.LagerPlatzID=" + LagerplatzID+" LIMIT 1");
                if (datasets != null && datasets.Count > 0)
                {
                    if (datasets[0] != null) ret = (string)datasets[0];
                    if (Convert.ToInt32(datasets[3]) == 0) ret += Lager.Separator + (string)datasets[1];
                    if (Convert.ToInt32(datasets[4]) == 0) ret += Lager.Separator + (string)datasets[2];
                }
            }
            catch
            {
            }

            if (ht_cacheGetLager != null && !ht_cacheGetLager.ContainsKey(LagerplatzID))
                ht_cacheGetLager.Add(LagerplatzID, ret);

            return ret;
        }
        #endregion

        #region static void DeleteLagerObjekte
        /// <summary>
        /// Uses the given user's connection and leaves any loaded object, and its Gelöscht flag,
        /// unchanged.
        /// </summary>
        public static void Delete(Benutzerverwaltung.User user ,int leoID)
        {
            user.Datenbankverbindung.nonquery("DELETE FROM lagereinzelobjekte WHERE LagerObjektID="+ leoID );
        }
        #endregion

        #region static void UpdateSeriennummer
        /// <summary>
        /// Writes only the serial column. Any failure is replaced by an ApplicationException whose
        /// translated message names the leoID.
        /// </summary>
        public static void UpdateSeriennummer(Benutzerverwaltung.User user, int leoID, string seriennr)
        {
            try
            {
                user.Datenbankverbindung.UpdateValues("lagereinzelobjekte","LagerObjektID="+leoID,
                    new Parameter("aSeriennummer",seriennr));
            }
            catch (Exception)
            {
                throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Schreiben in das Lagereinzelobjekt #{0} aufgetreten.",leoID));
            }
        }
        #endregion
        #region static void UpdateChargennummer
        /// <summary>
        /// Same pattern as UpdateSeriennummer, but for the batch column.
        /// </summary>
        public static void UpdateChargennummer(Benutzerverwaltung.User user,int leoID, string chargennr)
        {
            try
            {
                user.Datenbankverbindung.UpdateValues("lagereinzelobjekte","LagerObjektID="+leoID,
                    new Parameter("aChargennummer",chargennr));
            }
            catch (Exception)
            {
                throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Schreiben in das Lagereinzelobjekt #{0} aufgetreten.",leoID));
            }
        }	
        #endregion
        #region static void UpdateZeichnungsnummer
        /// <summary>
        /// Same pattern again, for the drawing number column.
        /// </summary>
        public static void UpdateZeichnungsnummer(Benutzerverwaltung.User user, int leoID, string zeichnungsnr)
        {
            DB_Connection conn = user.Datenbankverbindung;

            try
            {
                conn.UpdateValues("LagerEinzelObjekte","LagerObjektID="+leoID,
                    new Parameter("aZeichnungsnummer",zeichnungsnr));
            }
            catch (Exception)
            {
                throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Schreiben in das Lagereinzelobjekt #{0} aufgetreten.",leoID));
            }
        }
        #endregion
		#region public string Serial {get;set;}
       	public string Serial
		{
			[System.Diagnostics.DebuggerStepThrough]get 
			{ 
				return seriennummer;
			}
			set 
			{ 
				seriennummer = value;
			}
		}
        #endregion



		#region public string Charge {get; set;}
		public string Charge
		{
			[System.Diagnostics.DebuggerStepThrough]get 
			{ 
				return chargennummer; 
			}
			set 
			{ 
				chargennummer = value; 
			}
		}
        #endregion

		#region public string Zeichnungsnummer
		public string Zeichnungsnummer
		{
			[System.Diagnostics.DebuggerStepThrough]get 
			{ 
				return zeichnungsnummer; 
			}
			set 
			{ 
				zeichnungsnummer = value; 
			}
		}
        #endregion

        #region public string Version{get;set;}
		public string Version
		{
			[System.Diagnostics.DebuggerStepThrough]get 
			{ 
				return version; 
			}
			set 
			{ 
				version = value; 
			}
		}
        #endregion

        #region public string Bemerkungen
		public string Bemerkungen
		{
			[System.Diagnostics.DebuggerStepThrough]get 
			{ 
				return bemerkungen; 
			}
			set 
			{ 
				bemerkungen = value; 
			}
		}
        #endregion


        #region public ZephirDate HerstellungsDatum
		public ZephirDate HerstellungsDatum
		{
			[System.Diagnostics.DebuggerStepThrough]get 
			{
				return dateHerstellung;
			}
			set
			{ 
				dateHerstellung = value;
			}
		}
        #endregion

        #region public ZephirDate VerfallsDatum
		public ZephirDate VerfallsDatum
		{
			[System.Diagnostics.DebuggerStepThrough]get 
			{ 
				return dateVerfall; 
			}
			set 
			{ 
				dateVerfall = value; 
			}
		}
        #endregion

        #region public ZephirDate EinkaufsDatum
        public ZephirDate EinkaufsDatum
		{
			[System.Diagnostics.DebuggerStepThrough]get 
			{ 
				return dateEinkauf; 
			}
			set 
			{ 
				dateEinkauf = value; 
			}
		}
        #endregion
		#region public decimal EKP
        public decimal EKP
		{
			[System.Diagnostics.DebuggerStepThrough]get 
			{ 
				return ekp; 
			}
			set 
			{ 
				ekp = value; 
			}
		}
        #endregion



        #region public string Bezeichnung {get;set;}
		public string Bezeichnung
		{
			[System.Diagnostics.DebuggerStepThrough]get 
			{ 
				return bezeichnung; 
			}
			set 
			{ 
				bezeichnung = value; 
			}
		}
        #endregion

		#region public Lieferant Hersteller
		/// <summary>
		/// Loads the manufacturer lazily when herstellerID is a valid ID. The setter keeps
		/// herstellerID in step with the object that is assigned.
		/// </summary>
		public Lieferant Hersteller
		{
			get
			{
				if(hersteller == null && DatensatzToolkit.IsValidID(herstellerID))
				{
					hersteller = new Lieferant(herstellerID);
				}
				return this.hersteller;
			}
			set
			{
				this.hersteller = value;
				this.herstellerID = DatensatzToolkit.GetNullSafeID(value);
			}
		}
		#endregion


      


        #region public int LieferantID {get; set;}
        /// <summary>
        /// Changing only the ID leaves an already loaded Lieferant or BeistellKunde and the
        /// customer flag as they were.
        /// </summary>
        public int LieferantID
		{
			[System.Diagnostics.DebuggerStepThrough]get 
			{ 
				return lieferantID; 
			}
			set {lieferantID = value; }
        }
        #endregion

        #region public Lieferant Lieferant
        public Lieferant Lieferant
        {
            get
            {
                // A supplier load is tried only when the ID is not flagged as a customer. If the
                // Lieferant constructor throws, the flag is set, so later reads stop retrying and
                // BeistellKunde loads a Kunden for the same ID.
                if (lieferant == null && DatensatzToolkit.IsValidID(lieferantID) && !falscherGeschäftspartnerTyp)
                {
                    try
                    {
                        lieferant = new Lieferant(lieferantID);
                        bsKunde = null;
                    }
                    catch
                    {
                        falscherGeschäftspartnerTyp=true;
                    }
                }
                return lieferant;
            }
            set
            {
                // Assigning a supplier clears the customer flag and any BeistellKunde, because
                // both share lieferantID.
                this.lieferant = value;                
                this.lieferantID = DatensatzToolkit.GetNullSafeID(value);
                this.falscherGeschäftspartnerTyp = false;
                this.bsKunde = null;
            }
        }

        /// <summary>
        /// Hier wird die Property Lieferant gesetzt. Für den Fall das der LEO einem Kunden
        /// zugeordnet ist. Das LEO ist von diesem Kunden Beigestellt worde.
        /// </summary>
        public Kunden BeistellKunde
        {
            get
            {
                // Loads a customer only when the ID is flagged as one, no supplier object is held
                // and the ID is nonzero. It goes through the setter, which sets the flag and
                // clears lieferant.
                if(bsKunde == null && falscherGeschäftspartnerTyp && this.lieferant == null && lieferantID != 0)
                {
                    this.BeistellKunde = new Kunden(lieferantID);
          
                }
                return this.bsKunde;
            }
            set
            {
                this.bsKunde = value;
                this.lieferantID = DatensatzToolkit.GetNullSafeID(value);
                this.falscherGeschäftspartnerTyp = true;
                this.lieferant = null;
            }
        }
        public bool IstKBS 
        {
            get
            {
                // True when the database's KBS column, a failed supplier load or the BeistellKunde
                // setter marked lieferantID as a customer.
                return falscherGeschäftspartnerTyp;
            }
        }
        #endregion

		#region public string LieferantenBezeichnung
		/// <summary>
		/// Gibt die Bezeichnung des LEO Lieferanten zurück
		/// </summary>
		public string LieferantenBezeichnung
		{
			get	
			{
				// With lieferantID 0, or a non-empty stored text, no query runs. Otherwise aFirm1
				// of the kunden row with lieferantID is looked up on every read.
				if (lieferantBezeichnung != "" || lieferantID == 0)
				{
					return lieferantBezeichnung;
				}
				return GetKundenBezeichnung(lieferantID);
			}
		}
		#endregion

		#region public int HerstellerID { get; set; }
		/// <summary>
		/// Gibt die ID des Herstellers zurück
		/// </summary>
		public int HerstellerID
		{
			[System.Diagnostics.DebuggerStepThrough]get 
			{ 
				return herstellerID; 
			}
			set 
			{ 
				herstellerID = value; 
			}
		}
		#endregion

		#region public string HerstellerBezeichnung
		/// <summary>
		/// Gibt die Bezeichnung der LEO Herstellers zurück
		/// </summary>
		public string HerstellerBezeichnung
		{
			get	
			{
				// With herstellerID 0, or a non-empty lieferantBezeichnung, that stored text is
				// returned. Otherwise aFirm1 of the kunden row with herstellerID is looked up.
				if (lieferantBezeichnung != "" || herstellerID == 0)
				{
					return lieferantBezeichnung;
				}
				return GetKundenBezeichnung(herstellerID);
			}
		}
		#endregion

        public decimal Menge
        {
            [System.Diagnostics.DebuggerStepThrough]get 
            {
                return menge;
            }
            // Does not touch xNullMengeFlag, which Save derives from the quantity when it writes.
            set 
            { 
                menge = value;
            }
		}

        public int EKFaktorID
		{
			[System.Diagnostics.DebuggerStepThrough]get 
			{
				return ekfaktorID;
			}
			// Changing the ID does not replace an Einkauffaktor object that is already loaded.
			set 
			{ 
				ekfaktorID = value;
			}
		}

		public EinkaufFaktor Einkauffaktor
		{
			[System.Diagnostics.DebuggerStepThrough]get
			{
				// Resolves lazily: an unset factor ID first gets the default from
				// GetEinkaufFaktorID(1, 1, "", false), which changes ekfaktorID as a side effect,
				// and then that factor is loaded and kept.
				if (einkauffaktor == null)
				{
					if (ekfaktorID == 0)
					{
                        ekfaktorID = EinkaufFaktor.GetEinkaufFaktorID(1, 1, "", false);
					}
					einkauffaktor = new EinkaufFaktor(ekfaktorID);
				}
				
				return einkauffaktor;
			}
			set
			{
				einkauffaktor = value;
			}
		}

		public bool Gelöscht
		{
			get
			{
				// True only after the instance Delete has run on this object.
				return gelöscht;
			}
		}
		#endregion
	}
	#endregion -- class LagerEinzelobjekt --
}
