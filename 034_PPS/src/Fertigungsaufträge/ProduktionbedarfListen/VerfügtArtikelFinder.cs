/*
 * Builds production proposals, one ProduktionsvorschlagPPS per production article, from open sales
 * positions and, for stock-driven algorithms, from articles whose free stock is below a threshold.
 * Both public entry points call the private VerfügteMengenFindenFürPPS overload. It runs its
 * phases in a fixed order: read open positions into conditions, add stock-driven articles, load
 * stock data through LagerInfoLaden, and take away quantities already in production through
 * NichtReferenzierteLageraufträge. It then computes each final production quantity, trims the
 * conditions to fit it and can resolve assembly work orders into document and customer labels. The
 * KundenArtikelZuordnungen field is rebuilt on every call and read later in the same call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Benutzerverwaltung;
using CallaTia;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;

namespace PPS.Fertigungsaufträge.ProduktionbedarfListen
{
	/// <summary>
	/// Spezielle Artikelsuche für die Produktionsliste.
	/// </summary>
	/// <remarks>
	/// Dabei kann gefiltert werden nach Angeboten, abzurufenden Aufträgen und Auftrags-Zusatz.
	/// Optional werden ausgegraute Artikel ausgeblendet.
	/// </remarks>
	public class VerfügtArtikelFinder
	{
		/// <summary>
		/// Bit flags, combined with | in the optionen argument and tested with &amp;.
		/// ANGEBOTE_ANZEIGEN wins over MIT_ABRUFAUFTRÄGEN when document types are chosen, and it
		/// also suppresses the stock-based second query.
		/// </summary>
		public const int ANGEBOTE_ANZEIGEN = 			1; // Angebote statt Aufträge auswerten
		public const int ZUSATZ_IGNORIEREN = 			2; // Auftragszusatz wird nicht berücksichtigt
		/// <summary>
		/// When this flag is set, rows whose greyed-out state is true are skipped in both queries;
		/// without it they are kept with Ausgegraut set on the proposal.
		/// </summary>
		public const int DELEGIERTE_AUSBLENDEN = 		4; // ausgegraute Artikel ausblenden
		/// <summary>
		/// Besides widening the document types of the first query, this flag decides in
		/// LagerInfoLaden whether planned call-off quantities stay in Verfügt and whether call-off
		/// orders count in the date-range reservation query.
		/// </summary>
		public const int MIT_ABRUFAUFTRÄGEN = 			8; // Abrufaufträge einbeziehen
		/// <summary>
		/// Used only in LagerInfoLaden: when absent, quantities planned on delivery notes are taken
		/// out of Bestellt.
		/// </summary>
		public const int MIT_ABRUFBESTELLUNGEN = 		16; // Abrufbestellungen einbeziehen
		/// <summary>
		/// Enables the final pass that walks work-order parent chains and fills BgBelegBezeichner
		/// and BgKundenBezeichner.
		/// </summary>
		public const int BG_ZUORDNUNG = 32;


		/// <summary>
		/// One entry per article that occurs in an accepted order row. It is reset at the start of
		/// each main call, and its article IDs are excluded from the stock query so those articles
		/// are not created twice.
		/// </summary>
		private List<KundenArtikelZuordnung> KundenArtikelZuordnungen;

		/// <summary>
		/// Searches the list linearly by article; a hit only merges the customer, a miss appends a
		/// new entry. The list is created lazily, so this also works before the main method has
		/// reset it.
		/// </summary>
		void AddKundeArtikelZuordnung(int kundenID, int artikelID)
		{
			if (KundenArtikelZuordnungen == null)
			{
				KundenArtikelZuordnungen = new List<KundenArtikelZuordnung>();
			}

			foreach (KundenArtikelZuordnung kaz in KundenArtikelZuordnungen)
			{
				if (kaz.ArtikelID == artikelID)
				{
					kaz.AddKundenID(kundenID);
					return;
				}
			}

			KundenArtikelZuordnung k = new KundenArtikelZuordnung(artikelID);
			k.AddKundenID(kundenID);

			KundenArtikelZuordnungen.Add(k);
		}

		/// <summary>
		/// Collects the distinct customer IDs seen for one article.
		/// </summary>
		class KundenArtikelZuordnung
		{
			int[] kundenIDs;
			int artikelID;
			public bool Abgearbeitet;

			public KundenArtikelZuordnung(int artikelID)
			{
				this.artikelID = artikelID;

				// Starts with an empty array and Abgearbeitet true; the first AddKundenID sets
				// Abgearbeitet to false.
				kundenIDs = new int[0];

				Abgearbeitet = true;
			}

			public int ArtikelID
			{
				get
				{
					return artikelID;
				}
			}

			public int[] KundenIDs
			{
				get
				{
					return kundenIDs;
				}
			}

			public void AddKundenID(int kundenID)
			{
				// Duplicates are ignored. A new ID grows the array by copying it into one that is
				// one longer; for example, [4,9] plus 4 stays [4,9], while plus 7 gives [4,9,7]
				// and clears Abgearbeitet.
				foreach (int kID in kundenIDs)
				{
					if (kID == kundenID)
					{
						return;
					}
				}

				int[] newInts = new int[kundenIDs.Length + 1];

				for (int i = 0; i < kundenIDs.Length; i++)
				{
					newInts[i] = kundenIDs[i];
				}

				newInts[kundenIDs.Length] = kundenID;

				kundenIDs = newInts;

				Abgearbeitet = false;
			}
		}

		/// <summary>
		/// Cached document labels and customer names for one work order, keyed by work-order ID in
		/// bgBelegZuordnungen. The lists may repeat entries; deduplication happens in the sorted
		/// lists of BaugruppenBelegZuordnungErmitteln.
		/// </summary>
		class Textdaten
		{
			public List<string> Belege = new List<string>();
			public List<string> Kunden = new List<string>();
		}

		/// <summary>
		/// Status and open quantity of one work order. Auftragsmenge starts as target (plus extra)
		/// minus stored quantity and is reduced by quantities assigned to positions outside the
		/// result.
		/// </summary>
		class AuftragsAbgleichObjekt
		{
			public int AuftragID;
			public int Status;
			public WertEinheit Auftragsmenge;

			public AuftragsAbgleichObjekt(int auftragID, int status, WertEinheit menge)
			{
				AuftragID = auftragID;
				Status = status;
				Auftragsmenge = menge;
			}
		}

		public ProduktionsvorschlagPPS AktualisiereArtikel(
			PPSArtikelBedarfsAlgorithmus alg,
			ZephirDate dateVon,
			ZephirDate dateBis,
			ZephirDate lieferVon,
			ZephirDate lieferBis,
			int produktionsartikelID,
			int optionen)
		{
			// ignoreFilters true restricts both queries to produktionsartikelID and skips the
			// exclusion of ordered articles, so the list holds at most this one article. No
			// customer or material filter is applied.
			List<ProduktionsvorschlagPPS> liste =
				VerfügteMengenFindenFürPPS(
				alg,
				null, // kunde
				null, // material
				null, // produktionsartikel
				dateVon,
				dateBis,
				lieferVon,
				lieferBis,
				optionen,
				produktionsartikelID,
				null,  // ZusatzArtikelIDs
				false,
				true);

			// Empty when the article has no open demand or when its computed production quantity
			// was zero or less and it was removed.
			if (liste.Count == 0)
			{
				return null;
			}

			return liste[0];
		}

		public List<ProduktionsvorschlagPPS> VerfügteMengenFindenFürPPS(
			PPSArtikelBedarfsAlgorithmus alg,
			WaWi.Geschäftspartner.Geschäftspartner kunde,
			Artikel material,
			Artikel produktionsartikel,
			ZephirDate dateVon,
			ZephirDate dateBis,
			ZephirDate lieferVon,
			ZephirDate lieferBis,
			int optionen,
			bool optMatAusblenden,
			ArrayList produktionsartikelIDs)
		{
			// Passes 0 as single article ID and ignoreFilters false. In the first query
			// produktionsartikel takes precedence over the ID list, while the stock query applies
			// both together.
			return VerfügteMengenFindenFürPPS(
				alg,
				kunde,
				material,
				produktionsartikel,
				dateVon,
				dateBis,
				lieferVon,
				lieferBis,
				optionen,
				0,
				produktionsartikelIDs,
				optMatAusblenden,
				false);
		}

		List<ProduktionsvorschlagPPS> VerfügteMengenFindenFürPPS(
			PPSArtikelBedarfsAlgorithmus alg,
			WaWi.Geschäftspartner.Geschäftspartner kunde,
			Artikel material,
			Artikel produktionsartikel,
			ZephirDate dateVon,
			ZephirDate dateBis,
			ZephirDate lieferVon,
			ZephirDate lieferBis,
			int optionen,
			int produktionsartikelID,
			ArrayList produktionsartikelIDs,
			bool optMatAusblenden,
			bool ignoreFilters)
		{
			// The proposal per article ID is shared by all phases. Its key set drives the second
			// LagerInfoLaden call, and the result list follows its enumeration order.
			Dictionary<int, ProduktionsvorschlagPPS> htPPSVorschläge = new Dictionary<int, ProduktionsvorschlagPPS>();

			KundenArtikelZuordnungen = new List<KundenArtikelZuordnung>();

			bool appLogik = true;
			// Default for articles without a produktionsartikelzuordnung row: such an article
			// counts as greyed out when this setting is false.
			bool artAusgrauen_temp = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().BedarfInProduktionsliste;

			// Work-order ID to parent work-order ID, with 0 meaning no parent. It caches the
			// parent chains for all proposals of the assembly pass.
			SortedList<int, int> elternFA = new SortedList<int, int>();

			// Cache of labels per work order, shared across all proposals so each work order is
			// read from the database at most once per call.
			SortedList<int, Textdaten> bgBelegZuordnungen = new SortedList<int, Textdaten>();

			bool beleg_BG_ZuordnungErmitteln = ((optionen & BG_ZUORDNUNG) == BG_ZUORDNUNG);
			bool optAngebote = (optionen & ANGEBOTE_ANZEIGEN) == ANGEBOTE_ANZEIGEN;
			bool optZusatzIgnorieren = (optionen & ZUSATZ_IGNORIEREN) == ZUSATZ_IGNORIEREN;
			bool optAbrufAufträge = (optionen & MIT_ABRUFAUFTRÄGEN) == MIT_ABRUFAUFTRÄGEN;
			bool optAbrufBestellungen = (optionen & MIT_ABRUFBESTELLUNGEN) == MIT_ABRUFBESTELLUNGEN;

			bool optAusgegraut = (optionen & DELEGIERTE_AUSBLENDEN) == DELEGIERTE_AUSBLENDEN;

			// Builds "((type condition AND not raw-material swap) OR (loan return AND loan
			// goods))". The article filter is appended after both closing parentheses, so it
			// restricts both branches.
			StringBuilder whereBelegtyp = new StringBuilder("((");

			if (optAngebote)
			{
				whereBelegtyp.AppendFormat("b.Belegtyp={0}", (int)BelegTyp.Angebot);
			}
			else if (optAbrufAufträge)
			{
				whereBelegtyp.AppendFormat("b.Belegtyp IN({0},{1})", (int)BelegTyp.Auftrag, (int)BelegTyp.Abrufauftrag);
			}
			else
			{
				whereBelegtyp.AppendFormat("b.Belegtyp={0}", (int)BelegTyp.Auftrag);
			}

			whereBelegtyp.AppendFormat(" AND p.ePositionsTyp<>{0})", (int)PositionsTyp.RohmaterialTausch);
			whereBelegtyp.AppendFormat(" OR (b.belegtyp={0} AND p.ePositionsTyp={1}))", (int)BelegTyp.Leihscheinrückgabe, (int)PositionsTyp.Leihgut);

			// Article filter precedence: ignoreFilters uses produktionsartikelID, then the single
			// article, then the ID list. Each list ID is followed by a comma, so the last comma
			// becomes the closing parenthesis: [5,7] gives " AND p.ArtikelID IN(5,7)".
			if (ignoreFilters)
			{
				whereBelegtyp.AppendFormat(" AND p.ArtikelID={0}", produktionsartikelID);
			}
			else if (produktionsartikel != null)
			{
				whereBelegtyp.AppendFormat(" AND p.ArtikelID={0}", produktionsartikel.ID);
			}
			else if (produktionsartikelIDs != null && produktionsartikelIDs.Count > 0)
			{
				whereBelegtyp.Append(" AND p.ArtikelID IN(");

				for (int i = 0; i < produktionsartikelIDs.Count; i++)
				{
					whereBelegtyp.AppendFormat("{0},",
						produktionsartikelIDs[i]);
				}

				// letztes , ausfiltern
				whereBelegtyp[whereBelegtyp.Length - 1] = ')';
			}


			// One row per position because of the GROUP BY at the end. SUM(bz.fpMenge) adds the
			// position's assignments to work orders and is NULL when there are none because of the
			// LEFT JOIN; that NULL selects the branch below.
			string sql =
				"SELECT SUM(bz.fpMenge) AS fpSollMenge,bz.fpMengeWE AS fpSollMengeWE, " +
				" b.belegID,b.BelegNummer,b.chance,b.belegtyp AS belegtyp,b.GeschaeftspartnerID AS KundenID, v.VariantenID AS ArtikelID,k.Nummer AS KundenNummer,k.aFirm1 AS KundenBezeichnung, " +
				" ba.fpFaktorVKzuPPS,ba.ppsEinheitID,p.LagerplatzID,p.dateLieferfrist AS lieferfrist,p.dateFaellig2 AS lieferfrist2, p.bfix as Fix,b.dateAusgang,p.bestellungartikelpositionenID as BAPID," +
				" eka.fpfaktorekzuvk AS a_EK2VK,eka.bFaktorVkZuEk AS a_bFaktorVkZuEk, v.aArtikelnummer AS Artikelnummer,p.aZeichnungsNummer as ZeichnungsNummer, p.aVersion AS VersionsNummer, v.aBez AS Bezeichnung1,p.aBez2 AS Bezeichnung2," +
				" ekl.fpfaktorekzuvk AS l_EK2VK,ekl.bFaktorVkZuEk AS l_bFaktorVkZuEk, p.fpMenge,p.fpAbgerufeneMenge,p.ePositionsTyp AS PositionsTyp, bz.FeAuftragID ";

			// The greyed-out flag comes from the produktionsartikelzuordnung row of the variant
			// with an empty addon of the same base article (joined as v1).
			sql += appLogik ? ",zu.bPPSArtikelInProduktionsliste ": "";

			// Only open positions count: document not booked, not archived and goods not received,
			// called quantity below ordered quantity, and article ID above 1. Variants with an
			// addon are excluded unless the MFGallneedAddOn license count is nonzero, and only
			// base articles of type Produktionsartikel qualify.
			sql +=
				" FROM einkaufbeleg b " +
				"JOIN bestellungartikelpositionen p " +
				"ON " +
				"b.bVerbucht=0 AND b.bArchiv=0 AND b.bWareErhalten=0 AND p.BestellungID=b.BelegID" +
				" AND p.fpAbgerufeneMenge < p.fpMenge" +
				" AND p.ArtikelID > 1 " +
				"JOIN varianten v ON v.VariantenID=p.ArtikelID " + (Lizenzen.GetLicenseCount(LizenzTyp.MFGallneedAddOn) != 0 ? "" : "AND v.aaddon = ''") + " " +
				"JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID AND ba.eArtikelTyp=" + (int)ArtikelTyp.Produktionsartikel +

				" LEFT JOIN feauftragbelegzuordnung bz ON bz.bestellungartikelpositionenID=p.bestellungartikelpositionenID" +
				" AND bz.VariantenID=p.ArtikelID" +

				" LEFT JOIN lieferantenartikelstamm l ON l.lieferantenartikelstammid=p.lieferantenartikelstammid" +
				" LEFT JOIN einkauffaktor ekl ON ekl.EKFaktorID=l.EKFaktorID" +
				" LEFT JOIN einkauffaktor eka ON eka.EKFaktorID=ba.EKFaktorID" +
				" LEFT JOIN kunden k ON k.KundenID=b.GeschaeftspartnerID ";

			if (appLogik)
			{
				sql += "LEFT JOIN varianten v1 ON ba.basisartikelid=v1.basisartikelid AND v1.aAddon = '' ";
				sql += "LEFT JOIN produktionsartikelzuordnung zu ON zu.VariantenID=v1.VariantenID ";
			}

			if (optAngebote)
			{
				// Joins the positions that name this offer position as their predecessor.
				sql += "LEFT JOIN bestellungartikelpositionen au_pos "
					 + "ON au_pos.vorgaengerartikelpositionenID = p.bestellungartikelpositionenID ";
			}

			sql +=
					"WHERE " +
					(whereBelegtyp.Length == 0 ? " 1=1" : whereBelegtyp.ToString());

			if (material != null && !ignoreFilters)
			{
				// Keeps only articles whose technology is the upper technology of a material
				// mapping for this material. optMatAusblenden limits that to mappings with
				// eOptionalSelected=0.
				sql += " AND v.TechnologieID IN (SELECT DISTINCT OberTechnologieID FROM techposmatzuordnung WHERE VariantenID=" + material.ID;
				sql += optMatAusblenden ? " AND eOptionalSelected=0)" : ")";
			}

			if (kunde != null && !ignoreFilters)
			{
				sql += " AND b.GeschaeftspartnerID=" + kunde.ID;
			}

			if (dateVon != null)
			{
				sql += " AND b.dateAusgang>=" + DbTools.DateToDBValue(dateVon.Date);
			}

			if (dateBis != null)
			{
				// The upper document date is compared as a string with 23:59:59 appended, so the
				// whole last day is included; the other three bounds compare date values directly.
				sql += " AND b.dateAusgang<='" + DB_Connection.DateTimeToDBString(dateBis.Date) +
					" 23:59:59'";
			}

			if (lieferVon != null)
			{
				sql += " AND p.dateLieferfrist>=" + DbTools.DateToDBValue(lieferVon.Date);
			}

			if (lieferBis != null)
			{
				sql += " AND p.dateLieferfrist<=" + DbTools.DateToDBValue(lieferBis.Date);
			}

			// Sorting by delivery deadline makes each proposal's conditions arrive in deadline
			// order. The net-stock loop consumes stock in that order, and the trimming loop later
			// walks it backwards.
			sql += " GROUP BY p.bestellungArtikelPositionenID ORDER BY p.dateLieferfrist";

			using (IDataReaderEx rdr =
					   (User.Current.Datenbankverbindung).getResultReaderEx(sql))
			{
				// Collects only the articles created from this reader, which are then loaded by
				// LagerInfoLaden with overwrite and transfer.
				ArrayList ZusatzArtikelIDs = new ArrayList();

				while (rdr.Read())
				{
					bool ausgegraut_temp = false;

					if (appLogik)
					{
						// Without an assignment row the configured default decides; otherwise a
						// flag value of 0 marks the article as greyed out.
						if (rdr.IsDBNull("bPPSArtikelInProduktionsliste"))
						{
							ausgegraut_temp = !artAusgrauen_temp;
						}
						else
						{
							ausgegraut_temp = rdr.GetInt16("bPPSArtikelInProduktionsliste") == 0;
						}
					}

					if (ausgegraut_temp && optAusgegraut)
					{
						continue;
					}

					BelegTyp btBelegTyp =
						(BelegTyp)rdr.GetInt32("Belegtyp");

					decimal faktorVKzuPPS = rdr.GetDecimal("fpFaktorVKzuPPS");

					// A zero conversion factor is treated as 1, so the quantities below are not
					// multiplied to zero.
					if (faktorVKzuPPS == 0)
					{
						faktorVKzuPPS = 1;
					}

					// The supplier factor wins over the base-article factor; the matching flag
					// means the reciprocal is used. For example, l_EK2VK 4 with the flag and
					// faktorVKzuPPS 2 gives 0.5. The base-article factor applies only to purchase
					// document types, otherwise the value stays 1. Zero factors become 1 before
					// the reciprocal, and a zero result is reset to 1.
					decimal ek2vk = 1;

					bool lEK2VK_bFaktorVkZuEk = (!rdr.IsDBNull("l_bFaktorVkZuEk"))? rdr.GetBoolean("l_bFaktorVkZuEk"):false;
					bool aEK2VK_bFaktorVkZuEk = (!rdr.IsDBNull("a_bFaktorVkZuEk"))? rdr.GetBoolean("a_bFaktorVkZuEk"):false;

					if (rdr.IsDBNull("l_EK2VK"))
					{
						decimal a_EK2VK = 1;

						if (rdr.GetNullsafeDecimal("a_EK2VK") != 0)
						{
							a_EK2VK = rdr.GetNullsafeDecimal("a_EK2VK");
						}

						if (BelegTypen.IsEinkaufbeleg(btBelegTyp))
						{
							ek2vk = (aEK2VK_bFaktorVkZuEk ? (1 / a_EK2VK) : a_EK2VK) * faktorVKzuPPS;
						}
					}
					else
					{
						decimal l_EK2VK = 1;

						if (rdr.GetDecimal("l_EK2VK") != 0)
						{
							l_EK2VK = rdr.GetDecimal("l_EK2VK");
						}

						ek2vk = (lEK2VK_bFaktorVkZuEk ? (1 / l_EK2VK) : l_EK2VK) * faktorVKzuPPS;
					}

					if (ek2vk == 0)
					{
						ek2vk = 1;
					}

					int artikelID = rdr.GetNullsafeInt("ArtikelID");

					ProduktionsvorschlagPPS lvVorschlag = null;

					WertEinheit lieferMenge = null;
					WertEinheit sollMenge = null;
					WertEinheit abrufMenge = null;

					// All three quantities are scaled into the PPS unit with the same
					// ppsEinheitID, so they can be added and subtracted with each other.
					lieferMenge = new WertEinheit(
						rdr.GetDecimal("fpMenge") * faktorVKzuPPS,
						EinheitenTabelle.GetEinheitByID(rdr.GetInt32("ppsEinheitID")));

					int bapID = rdr.GetNullsafeInt("BAPID");

					int kundenID = rdr.GetNullsafeInt("KundenID");
					// Every accepted row is recorded, including loan returns, which later keeps
					// the article out of the stock query.
					AddKundeArtikelZuordnung(kundenID, artikelID);

					if (!rdr.IsDBNull("fpSollMenge"))
					{
						sollMenge = new WertEinheit(
							rdr.GetDecimal("fpSollMenge") * faktorVKzuPPS,
							EinheitenTabelle.GetEinheitByID(rdr.GetInt32("ppsEinheitID")));
					}

					abrufMenge = new WertEinheit(
						rdr.GetDecimal("fpAbgerufeneMenge") * faktorVKzuPPS,
						EinheitenTabelle.GetEinheitByID(rdr.GetInt32("ppsEinheitID")));

					// The first row of an article creates its proposal and fixes its master data,
					// greyed-out flag and storage place; later rows for the same article only add
					// conditions. An invalid ID never reuses an existing entry.
					if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(artikelID) && htPPSVorschläge.ContainsKey(artikelID))
					{
						lvVorschlag = htPPSVorschläge[artikelID];
					}
					else
					{
						lvVorschlag = null;
					}

					if (lvVorschlag == null)
					{
						lvVorschlag = new ProduktionsvorschlagPPS(false);

						lvVorschlag.SetArtikelEinheit(
							EinheitenTabelle.GetEinheitByID(rdr.GetInt32("ppsEinheitID")), faktorVKzuPPS);

						lvVorschlag.Artikelnummer = rdr.GetString("Artikelnummer");
						lvVorschlag.Zeichnungsnummer = rdr.GetString("ZeichnungsNummer");
						lvVorschlag.Versionsnummer = rdr.GetString("VersionsNummer");
						lvVorschlag.Bez1 = rdr.GetString("Bezeichnung1");
						lvVorschlag.Bez2 = rdr.GetString("Bezeichnung2");
						lvVorschlag.Ausgegraut = ausgegraut_temp;

						lvVorschlag.PPSArtikelBedarfsAlgorithmus = alg;
						lvVorschlag.ArtikelID = artikelID;

						int lagerPlatzID = rdr.GetNullsafeInt("LagerplatzID");

						// Uses the position's storage place when valid, otherwise the default
						// storage from the storage setup.
						lvVorschlag.Lager = DatabaseLibrary.Base.DatensatzToolkit.IsValidID(lagerPlatzID) ? LagerManager.GetLagerPlatz(
							lagerPlatzID) : LagerEinrichtung.GetEinrichtung().Standardlager;

						ZusatzArtikelIDs.Add(artikelID);

						htPPSVorschläge.Add(artikelID, lvVorschlag);
					}

					ArtikelBestandsbedingung bestand = null;

					// Bestandsbedingung zu Beleg und Position bereits vorhanden?
					int belegID = rdr.GetInt32("BelegID");
					// If a condition for the same document and position already exists, the
					// quantity is merged into it instead of creating a second one.
					ArtikelBestandsbedingung eiGebucht = null;
					foreach (ArtikelBestandsbedingung ab in lvVorschlag.Aufträge)
					{
						if (ab.BelegID == belegID && ab.BestellungArtikelPositionenID == bapID)
						{
							eiGebucht = ab;
							break;
						}
					}

					ZephirDate lfrist2 = null;
					// The second deadline is read only for loan slips and offers; other types pass
					// null.
					if (btBelegTyp == BelegTyp.Leihschein ||
						btBelegTyp == BelegTyp.Angebot)
					{
						lfrist2 = rdr.GetZephirDate("Lieferfrist2");
					}

					// Without a work-order assignment the open quantity is ordered minus called
					// off; for example, 10 ordered and 3 called off gives 7.
					if (sollMenge == null)
					{
						if (eiGebucht == null)
						{
							// neue Bestandsbedingung erzeugen

							bestand = new ArtikelBestandsbedingung(rdr.GetNullsafeInt("KundenID"),
								rdr.GetNullsafeInt("KundenNummer"),
								rdr.GetString("KundenBezeichnung"),
								artikelID,
								lieferMenge - abrufMenge,
								rdr.GetZephirDate("dateAusgang"),
								rdr.GetZephirDate("Lieferfrist"),
								lfrist2,
								rdr.GetBoolean("Fix"),
								belegID,
								rdr.GetInt64("BelegNummer"),
								btBelegTyp,
								rdr.GetInt32("BAPID"));
						}

							// Bestandsbedingung wurde bereits angelegt und Anzahl wird aufgestockt
							// bei mehrfachem Auftreten in der gleichen Bestellung
						else
						{
							eiGebucht.ProduktionMenge += lieferMenge - abrufMenge;
							eiGebucht.Restmenge += lieferMenge - abrufMenge;
						}
					}
					else
					{
						WertEinheit produktionsMenge = null;

						try
						{
							// With an assignment the quantity already planned in work orders is
							// deducted. Ordered 10, assigned 4 and called 2 gives 6; if 5 were
							// called, which exceeds the 4 assigned, it gives 10-4-5=1. If the
							// arithmetic throws, produktionsMenge stays null.
							if (abrufMenge > sollMenge)
							{
								produktionsMenge = lieferMenge - sollMenge - abrufMenge;
							}
							else
							{
								produktionsMenge = lieferMenge - sollMenge;
							}
						}
						catch
						{
						}

						if (eiGebucht == null)
						{
							// neue Bestandsbedingung erzeugen
							bestand = new ArtikelBestandsbedingung(rdr.GetNullsafeInt("kundenID"),
								rdr.GetNullsafeInt("KundenNummer"),
								rdr.GetString("KundenBezeichnung"),
								artikelID,
								produktionsMenge,
								rdr.GetZephirDate("dateAusgang"),
								rdr.GetZephirDate("lieferfrist"),
								lfrist2,
								rdr.GetBoolean("Fix"),
								belegID,
								rdr.GetInt64("BelegNummer"),
								btBelegTyp,
								rdr.GetInt32("BAPID"));
						}

							// Bestandsbedingung wurde bereits angelegt und Anzahl wird aufgestockt
							// bei mehrfachem Auftreten in der gleichen Bestellung
						else
						{
							eiGebucht.ProduktionMenge += produktionsMenge;
							eiGebucht.Restmenge += produktionsMenge;
						}
					}


					// Chance aus Angebot auslesen
					if (optAngebote && bestand != null)
					{
						// Only a newly created condition of an offer gets the chance; merged rows
						// keep the chance set first.
						bestand.Chance = rdr.GetNullsafeInt("chance");
					}

					// Bestandsbedingung nur hinzufügen wenn es ein Auftrag, Abruf oder Angebot ist
					if (rdr.GetInt32("belegtyp") == (int)BelegTyp.Abrufauftrag ||
						rdr.GetInt32("belegtyp") == (int)BelegTyp.Angebot ||
						rdr.GetInt32("belegtyp") == (int)BelegTyp.Auftrag
						)
					{
						if (bestand != null)
						{
							lvVorschlag.Aufträge.Add(bestand);
						}
					}
				}

				// LagerInfo holen
				LagerInfoLaden(ZusatzArtikelIDs, htPPSVorschläge, dateVon, dateBis,
					lieferVon, lieferBis, optAbrufAufträge, optAbrufBestellungen, true,
					true);
			}

			// The stock-driven phase runs only for stock algorithms, when no offers are evaluated
			// and no customer filter is set.
			if (alg != PPSArtikelBedarfsAlgorithmus.NurNachAufträgen && !optAngebote && kunde == null)
			{
				string sql2 =
					"SELECT ArtikelID, Artikelnummer, ZeichnungsNummer, VersionsNummer, Bezeichnung1, Bezeichnung2, Minbestand, Reserviert, Maxbestand, Normbestand, Bestand, Bestellt, Verfuegt, LagerplatzID, fpFaktorVKzuPPS, ppsEinheitID";

				if (appLogik)
				{
					sql2 += ", bPPSArtikelInProduktionsliste";
				}

				sql2 +=
				 	"  FROM (" +
					"SELECT " +
					"v.VariantenID AS ArtikelID, v.aArtikelnummer AS Artikelnummer, ba.aZeichnungsnummer AS ZeichnungsNummer, ba.aVersion AS VersionsNummer, v.aBez AS Bezeichnung1, v.aBeschr AS Bezeichnung2, " +
					"SUM(lv.fpMinbestand) AS Minbestand, SUM(IFNULL(lv.fpReserviert,0)) AS Reserviert, SUM(lv.fpMaxbestand) AS Maxbestand, SUM(lv.fpNormbestand) AS Normbestand, SUM(lv.fpBestand) AS Bestand, " +
					"SUM(lv.fpBestellt) AS Bestellt, SUM(lv.fpVerfuegt) AS Verfuegt, ba.fpFaktorVKzuPPS, ba.ppsEinheitID, v.DefaultLagerplatzID AS LagerplatzID";

				if (appLogik)
				{
					sql2 += ", zu.bPPSArtikelInProduktionsliste ";
				}

				// Sums the lagervariante rows per variant over unlocked areas and locations of the
				// normal, goods-in and goods-out storage types.
				sql2 += " FROM basisartikel ba JOIN varianten v" +
				        " ON ba.BasisArtikelID=v.BasisArtikelID" +
					// 242
					// skip VariantenID 1 = Versanddienstleister
				        " AND v.VariantenID > 1 " +
				        " JOIN lagervariante lv" +
				        " ON v.VariantenID=lv.VariantenID" +
				        " JOIN lagerplatz lp" +
				        " ON lp.LagerplatzID=lv.LagerplatzID" +
				        " JOIN lagerbereich lb" +
				        " ON lb.LagerbereichID=lp.LagerbereichID" +
				        " JOIN lagerort lo" +
				        " ON lo.LagerortID=lb.LagerortID";

				if (appLogik)
				{
					sql2 += " LEFT JOIN produktionsartikelzuordnung zu ON zu.VariantenID=v.VariantenID ";
				}

				sql2 +=
					// gesperrte Lager nicht anzeigen
						" WHERE lb.bBereichsperre=0 AND lo.bLagerSperre=0" +
				        " AND ba.eArtikelTyp=" + (int)ArtikelTyp.Produktionsartikel +

				        " AND lb.eTyp IN (" + LagerTyp.Normal.ID + "," + LagerTyp.Wareneingangslager.ID + "," + LagerTyp.Warenausgangslager.ID + ")";

				// Both article filters are applied together when both are given. The material
				// filter matches the first query, and each article from the order phase is
				// excluded with <>. With ignoreFilters only the requested ID is allowed and no
				// exclusion is made.
				if (!ignoreFilters)
				{
					if (produktionsartikel != null)
					{
						sql2 += " AND v.VariantenID = " + produktionsartikel.ID + " ";
					}

					if (produktionsartikelIDs != null && produktionsartikelIDs.Count > 0)
					{
						sql2 += " AND v.VariantenID IN (" + produktionsartikelIDs[0];

						for (int i = 1; i < produktionsartikelIDs.Count; i++)
						{
							sql2 += ", " + produktionsartikelIDs[i];
						}

						sql2 += ") ";
					}

					if (material != null)
					{
						sql2 += " AND v.TechnologieID IN (SELECT DISTINCT OberTechnologieID FROM techposmatzuordnung WHERE VariantenID=" + material.ID;

						if (optMatAusblenden)
						{
							sql2 += " AND eOptionalSelected=0)";
						}
						else
						{
							sql2 += ")";
						}
					}

					// siehe:
					// 822154 Produktionsliste - ist im Bestand vorhanden, aber wird trotzdem in neue Produktion aufgenommen
					// und
					// 821819 Produktionsvorschlag
					foreach (KundenArtikelZuordnung kaz in KundenArtikelZuordnungen)
					{
						sql2 += " AND v.VariantenID<>" + kaz.ArtikelID;
					}
				}
				else
				{
					sql2 += " AND v.VariantenID = " + produktionsartikelID;
				}

				

				sql2 += " GROUP BY v.VariantenID) AS table1";

				// Threshold depends on the algorithm. With Bestand 5, Reserviert 2, Min 4 and Norm
				// 10, free stock is 3: NullBestand rejects it (3 is not below 0), MinBestand
				// accepts it (3<4), and any other algorithm accepts it through either comparison.
				// With Min 2 instead, only the last case accepts it (3<10).
				sql2 += " WHERE (((Bestand - Reserviert) < ";

				if (alg == PPSArtikelBedarfsAlgorithmus.NullBestand)
				{
					sql2 += "0))";
				}
				else if (alg == PPSArtikelBedarfsAlgorithmus.MinBestand)
				{
					sql2 += "Minbestand))";
				}
				else
				{
					sql2 += "Minbestand) OR ((Bestand-Reserviert) < Normbestand))";
				}

				using (IDataReaderEx rdr =
						   (User.Current.Datenbankverbindung).
						   getResultReaderEx(sql2))
				{
					ArrayList ZusatzArtikelIDs = new ArrayList();

					while (rdr.Read())
					{
						bool ausgegraut_temp = false;

						if (appLogik)
						{
							if (rdr.IsDBNull("bPPSArtikelInProduktionsliste"))
							{
								ausgegraut_temp = !artAusgrauen_temp;
							}
							else
							{
								ausgegraut_temp = rdr.GetInt16("bPPSArtikelInProduktionsliste") == 0;
							}
						}

						if (ausgegraut_temp && optAusgegraut)
						{
							continue;
						}

						int artikelID = rdr.GetNullsafeInt("ArtikelID");

						if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(artikelID))
						{
							ProduktionsvorschlagPPS lvVorschlag = null;

							// Articles already created by the order phase are left untouched.
							if (!htPPSVorschläge.ContainsKey(artikelID))
							{
								lvVorschlag = new ProduktionsvorschlagPPS(false);

								try
								{
									// hier wird die VK-Einheit benutzt
									// im Auftrag sind die Mengen aber
									// in PPS-Einheit; siehe e.g.
									// bapos.fpMenge, bapos.fpAbgerufeneMenge

									decimal faktorVKzuPPS =
										rdr.GetDecimal("fpFaktorVKzuPPS");

									lvVorschlag.SetArtikelEinheit(
										EinheitenTabelle.GetEinheitByID(
											rdr.GetInt32("ppsEinheitID")),
										faktorVKzuPPS);

									lvVorschlag.ArtikelID = artikelID;
									lvVorschlag.Artikelnummer = rdr.GetString("Artikelnummer");
									lvVorschlag.Zeichnungsnummer = rdr.GetString("ZeichnungsNummer");
									lvVorschlag.Versionsnummer = rdr.GetString("VersionsNummer");
									lvVorschlag.Bez1 = rdr.GetString("Bezeichnung1");
									lvVorschlag.Bez2 = rdr.GetString("Bezeichnung2");
									lvVorschlag.Verfügt = 0;
									lvVorschlag.MinBestand = rdr.GetDecimal("Minbestand") * faktorVKzuPPS;
									lvVorschlag.MaxBestand = rdr.GetDecimal("Maxbestand") * faktorVKzuPPS;
									lvVorschlag.Bestand = rdr.GetDecimal("Bestand") * faktorVKzuPPS;
									lvVorschlag.Bestellt = rdr.GetDecimal("Bestellt") * faktorVKzuPPS;
									lvVorschlag.NormBestand = rdr.GetDecimal("Normbestand") * faktorVKzuPPS;
									lvVorschlag.Reserviert = 0;
									lvVorschlag.Ausgegraut = ausgegraut_temp;
									lvVorschlag.LagerInfo = new LagerInfo();
									lvVorschlag.LagerInfo.Bestand = rdr.GetDecimal("Bestand");
									lvVorschlag.LagerInfo.Bestellt = rdr.GetDecimal("Bestellt");
									lvVorschlag.LagerInfo.Verfügt = rdr.GetDecimal("Verfuegt");
									lvVorschlag.LagerInfo.Min = rdr.GetDecimal("Minbestand");
									lvVorschlag.LagerInfo.Max = rdr.GetDecimal("Maxbestand");
									lvVorschlag.LagerInfo.Norm = rdr.GetDecimal("Normbestand");
									lvVorschlag.LagerInfo.Reserviert = rdr.GetDecimal("Reserviert");

									// A null storage place falls back to the default storage; a
									// present but invalid ID leaves Lager unset.
									if (!rdr.IsDBNull("LagerplatzID"))
									{
										int LagerPlatzID = rdr.GetNullsafeInt("LagerplatzID");

										if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(LagerPlatzID))
										{
											lvVorschlag.Lager = LagerManager.GetLagerPlatz(LagerPlatzID);
										}
									}
									else
									{
										lvVorschlag.Lager = LagerEinrichtung.GetEinrichtung()
										                                    .Standardlager;
									}

									// Zero-quantity placeholder with BelegID 0, so the proposal
									// has a condition. In the net-stock loop a negative stock then
									// reaches the branch that adds it to ProduktionMenge, and the
									// assembly pass looks for such a condition.
									ArtikelBestandsbedingung ab = new ArtikelBestandsbedingung(
										0, // FK kunde
										0, // kundennummer
										null, // kundenbezeichnung
										artikelID,
										new WertEinheit(0, lvVorschlag.PPSEinheit),
										null, // dateausgang
										null, //lieferfrist
										null, //fAbgleichung
										false, //fix
										0,	//belegid
										0, // belegnummer
										BelegTyp.Auftrag,
										0); // BestellungartikelpositionenID

									lvVorschlag.PPSArtikelBedarfsAlgorithmus = alg;

									lvVorschlag.Aufträge.Add(ab);

									ZusatzArtikelIDs.Add(artikelID);

									htPPSVorschläge.Add(artikelID, lvVorschlag);
								}
								catch
								{
									continue;
								}
							}
							else
							{
								lvVorschlag = htPPSVorschläge[artikelID];
							}
						}
					}
				}
			}

			// Second pass over all proposals: only those still without LagerInfo are queried and
			// nothing is transferred. Date-range Verfügt and Reserviert are still written, and
			// afterwards every proposal has a LagerInfo.
			LagerInfoLaden(htPPSVorschläge.Keys, htPPSVorschläge, dateVon, dateBis, lieferVon,
				lieferBis, optAbrufAufträge, optAbrufBestellungen, false, false);

			foreach (KeyValuePair<int, ProduktionsvorschlagPPS> kv in htPPSVorschläge)
			{
				ProduktionsvorschlagPPS pv = kv.Value;

				WaWi.Artikel.Lagerverwaltung.LagerInfo li = null;

				Einheit ppsEinheit = pv.PPSEinheit;

				if (pv.LagerInfo != null)
				{
					li = pv.LagerInfo;
				}

				if (li != null)
				{
					// Uses the unscaled stock data. Bestand 8, Bestellt 2, Norm 6 and Min 4 give
					// 10-6=4 for NormBestand, 10-4=6 for MinBestand and 10 otherwise. The result
					// is then converted into the PPS unit.
					decimal menge = li.Bestand + li.Bestellt;

					if (alg == PPSArtikelBedarfsAlgorithmus.NormBestand)
					{
						menge = menge -
						        Math.Max(li.Norm,
						                 li.Min);
					}

					if (alg == PPSArtikelBedarfsAlgorithmus.MinBestand)
					{
						menge = menge - li.Min;
					}

					// - Restmengen abziehen
					WertEinheit lagermenge =
						new WertEinheit(pv.VkEinheitZuPpsEinheit(menge),
										ppsEinheit);

					// NettoBestand keeps the value before any condition consumes it; it feeds the
					// final formula.
					pv.NettoBestand =
						new WertEinheit(lagermenge.Wert,
										ppsEinheit);

					pv.ProduktionMenge = new WertEinheit(0, ppsEinheit);

					foreach (ArtikelBestandsbedingung ab in pv.Aufträge)
					{
						ZephirDate temp = null;

						// verfügte und eingeplante Bestände sind größer die Liefermenge
						if (lagermenge >= ab.ProduktionMenge)
						{
							lagermenge -= ab.ProduktionMenge;
						}
							// Verfügte und eingeplante Bestände sind kleiner als die Liefermenge
						else
						{
							// Minus-Bestände im Lager ausgleichen
							if (lagermenge.Wert <= 0 && alg != PPSArtikelBedarfsAlgorithmus.NurNachAufträgen)
							{
								WertEinheit addmenge =
									new WertEinheit(-lagermenge.Wert,
													lagermenge.AktEinheit);

								pv.ProduktionMenge += addmenge;

								lagermenge.Wert = 0;
							}

							// Placeholders and fully called conditions stop here, after any
							// negative stock was handled.
							if (ab.ProduktionMenge.Wert <= 0)
							{
								continue;
							}

							if (temp == null)
							{
								temp = ab.Lieferfrist;
							}

							if (temp != null && ab.Lieferfrist != null && ab.Lieferfrist.Date < temp.Date)
							{
								temp = ab.Lieferfrist;
							}

							if (ab.ProduktionMenge != null)
							{
								pv.ProduktionMenge += (ab.ProduktionMenge - lagermenge);

								lagermenge.Wert = 0;

							}
						}
					}
				}
			}

			List<ProduktionsvorschlagPPS> fertig = new List<ProduktionsvorschlagPPS>();

			foreach (int i in htPPSVorschläge.Keys)
			{
				ProduktionsvorschlagPPS lvVorschlag = htPPSVorschläge[i];

				fertig.Add(lvVorschlag);
			}

			// Fills InProduktion and InProduktionEingesteuert, which the final formula needs.
			NichtReferenzierteLageraufträge(fertig, optZusatzIgnorieren);

			// Walks backwards so RemoveAt does not shift entries not yet visited. The conditions
			// of a removed proposal are still processed but not returned.
			for (int i = fertig.Count -1 ; i >= 0; i--)
			{
				ProduktionsvorschlagPPS pv = fertig[i];

				// Defaults to zero for articles with no work order.
				if (pv.InProduktion == null)
				{
					pv.InProduktion = new WertEinheit(0, pv.ProduktionMenge.AktEinheit);
				}

				if (pv.InProduktionEingesteuert == null)
				{
					pv.InProduktionEingesteuert = new WertEinheit(0, pv.ProduktionMenge.AktEinheit);
				}

				// Overwrites the value from the net-stock loop. Verfügt 10, Reserviert 2,
				// InProduktion 3 and NettoBestand 4 give 10+2-3-4=5.
				pv.ProduktionMenge =
						new WertEinheit(pv.Verfügt + pv.Reserviert, pv.ProduktionMenge.AktEinheit) -
						     pv.InProduktion -
						     pv.NettoBestand;

				if( pv.ProduktionMenge.Wert <= 0)
				{
					fertig.RemoveAt(i);
				}

				// Sums the open rest of all conditions to find production not covered by any
				// document.
				WertEinheit restAuftragsMenge = new WertEinheit(0, pv.ProduktionMenge.AktEinheit);

				foreach(ArtikelBestandsbedingung abb in pv.Aufträge)
				{
					if (abb.Restmenge != null)
					{
						restAuftragsMenge += abb.Restmenge;
					}
				}

				// 821819 Produktionsvorschlag
				WertEinheit offenhängendePMenge = pv.ProduktionMenge - restAuftragsMenge;

				// Production 9 against rests 3+4=7 appends a placeholder of 2 at the end of the
				// list.
				if(offenhängendePMenge.Wert > 0)
				{
					// neue Bestandsbedingung erzeugen
					pv.Aufträge.Add(new ArtikelBestandsbedingung(0, // FK kunde
						   0, // kundennummer
						   null, // kundenbezeichnung
						   pv.ArtikelID,
						   offenhängendePMenge,
						   null, // dateausgang
						   null, //lieferfrist
						   null, //fAbgleichung
						   false, //fix
						   0,    //belegid
						   0, // belegnummer
						   BelegTyp.Auftrag,
						   0)); // BestellungartikelpositionenID
				}

				// aber erst dann, wenn bestandsmengen nun feststehen...


				WertEinheit produktionsMenge = new WertEinheit(pv.ProduktionMenge.Wert, pv.ProduktionMenge.AktEinheit);

				// Allocates production from the last condition backwards. Production 5 against
				// rests [3,4] keeps 4 in full and cuts the first to 1. Once production reaches 0,
				// each remaining condition gets rest 0 and is removed.
				for (int j = pv.Aufträge.Count - 1; j >= 0; j--)
				{
					ArtikelBestandsbedingung ab = pv.Aufträge[j];

					if (produktionsMenge >= ab.Restmenge && produktionsMenge.Wert != 0)
					{
						produktionsMenge -= ab.Restmenge;
					}
					else
					{
						// das ist die restmenge die von verfügt und es-vorhandenen Ausbuchungen nicht erfasst wurde
						// also quasi: sonstige Ausbuchungen
						ab.Restmenge -= (ab.Restmenge - produktionsMenge);

						produktionsMenge.Wert = 0;

						if (ab.Restmenge.Wert == 0)
						{
							pv.Aufträge.RemoveAt(j);
						}
					}
				}
			}

			// die Belegzuordnungen der Baugruppen ermitteln
			if (appLogik)
			{
				if (beleg_BG_ZuordnungErmitteln)
				{
					foreach (ProduktionsvorschlagPPS pp in fertig)
					{
						SortedList<int, int> faIDs = new SortedList<int, int>();
						SortedList<int, int> root2 = new SortedList<int, int>();
						SortedList<int, int> root3 = new SortedList<int, int>();

						foreach (ArtikelBestandsbedingung ab in pp.Aufträge)
						{
							// Looks only at the first placeholder with positive quantity (BelegID
							// 0); the break below limits each proposal to one lookup.
							if (ab.BelegID == 0 && ab.ProduktionMenge != null && ab.ProduktionMenge.Wert > 0)
							{
								// Belege der Baugruppen finden
								// ARTIKEL VARIANTEN IN LAGERPLANUNG; nicht nur BASISARTIKEL
								string strAlleFAs = "SELECT fa.auftragid,fa.root,fa2.root AS rootroot " +
									"FROM lagerplanung lp " +
									"JOIN fertigungsauftrag fa " +
									"ON fa.auftragid=lp.fertigungsauftragid " +
									"AND lp.variantenid=" + ab.ArtikelID + 
									" AND lp.matposid IS NOT NULL " +
									"AND lp.eplanungstyp=3" +
									" AND fa.estatus<6 " +
									"LEFT JOIN fertigungsauftrag fa2 ON fa2.auftragid=fa.root AND fa2.estatus<6";

								using (IDataReaderEx drwFAs = (User.Current.Datenbankverbindung).getResultReaderEx(strAlleFAs))
								{
									while (drwFAs.Read())
									{
										int lvfaid = drwFAs.GetNullsafeInt("auftragid");

										int root = drwFAs.GetNullsafeInt("root");

										int root_root = drwFAs.GetNullsafeInt("rootroot");

										// Records both links known from this row, so later chain
										// walks need no query for them.
										if (!elternFA.ContainsKey(lvfaid))
										{
											elternFA.Add(lvfaid, root);
										}
										
										if( root != 0 && !elternFA.ContainsKey( root ) )
										{
											elternFA.Add(root, root_root );
										}

										// 821266 root nur wenn POs, sonst nur POs
										if (root == 0)
										{
											// FA ist BG oder UA ohne Eltern
											if (!faIDs.ContainsKey(lvfaid))
											{
												faIDs.Add(lvfaid, lvfaid);
											}
										}
										else
										{
											if (root_root == 0)
											{
												if (!faIDs.ContainsKey(root))
												{
													faIDs.Add(root, root);
												}
											}
											else
											{
												if (!root2.ContainsKey(root_root))
												{
													root2.Add(root_root, root_root);
												}
											}
										}
									}
								}
								// Belege der Baugruppen finden

								// Gefundene UA auflösen

								// schrittweise auflösen
								// oberen Baugruppen und ihnen zugeordneten Belegen anhängen

								for (int j = root2.Count - 1; j >= 0; j--)
								{
									// root_root nur, wenn root2 iteriert durch FA hochgesetzt
									// ansonsten im ersten durchlauf root_root überprüfen
									if (elternFA.ContainsKey(root2.Values[j]))
									{
										int haupt = HauptAuftragID(root2.Values[j], elternFA);

										if (haupt > 0)
										{
											if (!faIDs.ContainsKey(haupt))
											{
												faIDs.Add(haupt, haupt);
											}
										}
										// dieser root wird nicht weiter iteriert,
										// alle root-atome in root-array, das die eltern beinhaltet
										// wurden bereits von der HauperAuftragsID gefunden

										root2.RemoveAt(j);
									}
									// weder eltern, noch haupt - auf in den nächsten durchlauf
								}										

								// solange elternfa vorhanden, in elternfa elternschaft ermitteln
								while (root2.Count > 0)
								{
									root3 = root2;

									// baugruppen finden
									root2 = new SortedList<int, int>();

									// alle wurzeln, die nicht in elternfa vorhanden sind
									string elternFAp1 = "";

									// iteriert durch parentID
									for (int i = 0; i < root3.Count; i++)
									{
										elternFAp1 += "," + root3.Values[i];

										if (i == root3.Count - 1 ||
											(i % 500 == 499))
										{
											// schrittweise auflösen
											// außerdem wird hier root mit auftragsID aufgedröselt, ja
											// weil das schließlich die ELTERN sind
											using (IDataReaderEx parentReader = (User.Current.Datenbankverbindung).
											       getResultReaderEx(
											       	"SELECT auftragid,root " +
											       	"FROM fertigungsauftrag " +
											       	"WHERE auftragid IN (" +
											       	elternFAp1.Substring(1) + ") AND estatus<6"))
											{
												while (parentReader.Read())
												{
													// ELTERN von ihren ELTERN aufdröseln
													int id = parentReader.GetNullsafeInt("auftragid");

													// Pivot 
													int nextParent = parentReader.GetNullsafeInt("root");

													if (!elternFA.ContainsKey(id))
													{
														elternFA.Add(id, nextParent);
													}

													if (nextParent == 0)
													{
														// FA ist BG oder UA ohne Eltern
														if (!faIDs.ContainsKey(id))
														{
															faIDs.Add(id, id);
														}
													}
													else
													{
														if (!root2.ContainsKey(nextParent))
														{
															root2.Add(nextParent, nextParent);
														}
													}
												}
											}

											elternFAp1 = "";
										}
									}

									for (int j = root2.Count - 1; j >= 0; j--)
									{
										// wurde später iteriert und wird hier aufgelöst
										// weil eltern vorhanden, wird nicht weiter iteriert
										if (elternFA.ContainsKey(root2.Values[j]))
										{
											int haupt = HauptAuftragID(root2.Values[j], elternFA);

											if (haupt > 0)
											{
												if (!faIDs.ContainsKey(haupt))
												{
													faIDs.Add(haupt, haupt);
												}
											}

											root2.RemoveAt(j);
										}
									}
								} //while

								// The labels are written into the proposal's out fields only when
								// at least one top-level work order was found.
								if (faIDs.Count > 0)
								{
									BaugruppenBelegZuordnungErmitteln(faIDs.Values, bgBelegZuordnungen,  
										out pp.BgBelegBezeichner, out pp.BgKundenBezeichner);
								}
								break;
							}
						}
					}
				}
			}

			return fertig;
		}

		void NichtReferenzierteLageraufträge(List<ProduktionsvorschlagPPS> result, bool zusatzIgnorieren)
		{
			if (result.Count > 0)
			{
				int var = 0;

				// Article ID to work-order ID to matching object. The var field is shared by both
				// readers and holds the last matched article ID.
				Dictionary<int, Dictionary<int, AuftragsAbgleichObjekt>> aufträge = new Dictionary<int, Dictionary<int, AuftragsAbgleichObjekt>>();

				Dictionary<int, AuftragsAbgleichObjekt> auftragshash = null;

				// Open production orders of type 1 with top-level positions, whose original
				// technology belongs to any variant of the same base article. The technology addon
				// must match the first result's article addon, with backslashes and quotes
				// escaped.
				string sqlAlleIFOs =
					"SELECT v.VariantenID, ba.ppsEinheitID, fe.fpSollMenge AS FASollMenge, fe.fpSollMengeWE AS FASollMengeWE,fe.fpZusatzMenge AS FAZusatzMenge, fe.fpZusatzMengeWE AS FAZusatzMengeWE, " +
					"fe.eStatus, fap.fpEingelagert, fap.fpEingelagertWE,fe.AuftragID AS FEAuftragID " +
					"FROM varianten v " +
					"JOIN basisartikel ba ON v.basisartikelid=ba.basisartikelid " +
					"JOIN varianten v2 ON ba.basisartikelid=v2.basisartikelid " +

					// siehe: LAGEFEHLER Fertigungsauftrag mit Auf Lager abarbeiten
					"JOIN fertigungsauftrag fe " +
					"ON fe.barchiv=0 AND v2.TechnologieID=fe.OriginalTechnologieID " +
					"JOIN technologie tech ON tech.technologieid=fe.technologieid " +
					"JOIN fertigungsauftragsposition fap ON fap.barchiv=0 AND fe.AuftragID=fap.AuftragID " +

					"WHERE fe.bFertigungsauftragTyp=1 AND fap.OberpositionID IS NULL " +
					"AND tech.aaddon='" + (result[0].Artikel.Addon ?? "").Replace("\\", "\\\\").Replace("'", "''") + "' AND v.VariantenID IN (" + result[0].ArtikelID;

				for (int i = 1; i < result.Count; i++)
				{
					sqlAlleIFOs += ", " + result[i].ArtikelID;
				}

				sqlAlleIFOs +=
					") AND NOT (fe.eStatus =" + (int)FertigungsauftragStatus.Abgeschlossen + ") " +
					"ORDER BY VariantenID";


				using (IDataReaderEx ID = (User.Current.Datenbankverbindung).getResultReaderEx(sqlAlleIFOs))
				{
					ProduktionsvorschlagPPS pv = null;
					AuftragsAbgleichObjekt ao = null;

					while (ID.Read())
					{
						int vID = ID.GetInt32("VariantenID");

						// erster durchlauf oder nächste(r) artikel(variante)
						if (var != vID || pv == null)
						{
							for (int i = 0; i < result.Count; i++)
							{
								if( result[i].ArtikelID == vID )
								{
									var = vID;
									pv = result[i];
									break;
								}
							}
						}

						if (pv != null)
						{
							// Totals start at zero in the PPS unit of the first row for that
							// article.
							if (pv.InProduktion == null)
							{
								pv.InProduktion = new WertEinheit(0,
																  EinheitenTabelle.GetEinheitByID(ID.GetInt32("ppsEinheitID")));
							}

							if (pv.InProduktionEingesteuert == null)
							{
								pv.InProduktionEingesteuert = new WertEinheit(0,
																  EinheitenTabelle.GetEinheitByID(ID.GetInt32("ppsEinheitID")));
							}

							// Only rows with all key and quantity columns present count.
							if (!ID.IsDBNull("FEAuftragID") &&
								!ID.IsDBNull("FASollMenge") &&
								!ID.IsDBNull("FASollMengeWE") &&
								!ID.IsDBNull("FAZusatzMenge") &&
								!ID.IsDBNull("FAZusatzMengeWE") &&
								!ID.IsDBNull("fpEingelagert") &&
								!ID.IsDBNull("fpEingelagertWE"))
							{
								int auftragsID = ID.GetInt32("FEAuftragID");

								int artID = ID.GetInt32("VariantenID");

								if (!aufträge.TryGetValue(artID, out auftragshash))
								{
									auftragshash = new Dictionary<int, AuftragsAbgleichObjekt>();
									aufträge.Add(artID, auftragshash);
								}

								// The first row of each work order wins; further rows of the same
								// work order are ignored.
								if (!auftragshash.TryGetValue(auftragsID, out ao))
								{
									// Target 10, extra 2 and stored 5 give 7; with
									// zusatzIgnorieren it is 5. The stored quantity is subtracted
									// only when its unit category matches InProduktion.
									WertEinheit sMenge =
										WE.GetWertEinheit(ID, "FASollMenge");

									if (!zusatzIgnorieren)
									{
										sMenge += WE.GetWertEinheit(ID, "FAZusatzMenge");
									}

									WertEinheit eMenge = WE.GetWertEinheit(ID, "fpEingelagert");

									if (eMenge != null && sMenge.AktEinheit.Kategorie == pv.InProduktion.AktEinheit.Kategorie)
									{
										sMenge = sMenge - eMenge;
									}

									ao = new AuftragsAbgleichObjekt(
										auftragsID,
										ID.GetInt32("eStatus"),
										sMenge);

									auftragshash.Add(auftragsID, ao);
								}
							}
						}
					}
				}

				// alle durch UAs eingesteuerten FAs mit VarID ZZZZZ
				if (aufträge.Keys.Count == 0)
				{
					return;
				}

				int counter = 0;

				// Assignments of these work orders to positions of open documents, limited to work
				// orders not completed.
				string sqlAlleUAs =
					"SELECT fabz.VariantenID, fabz.FeAuftragID, fabz.BestellungartikelpositionenID as BapID, fabz.fpMenge AS FABZSollmenge, fabz.fpMengeWE AS FABZSollmengeWE, fabz.fpMengeZusatz AS FABZZusatzmenge, fabz.fpMengeZusatzWE AS FABZZusatzmengeWE " +
				"FROM feauftragbelegzuordnung fabz JOIN Fertigungsauftrag fa ON fa.AuftragID = fabz.feAuftragID JOIN bestellungartikelpositionen bap on bap.BestellungartikelpositionenID = fabz.BestellungartikelpositionenID JOIN einkaufbeleg b ON bap.BestellungID = b.BelegID WHERE b.bVerbucht=0 AND b.bArchiv=0 AND bap.fpAbgerufeneMenge < bap.fpMenge AND bap.ArtikelID > 1 AND b.bWareErhalten=0 AND fabz.VariantenID IN (";


				foreach (int vid in aufträge.Keys)
				{
					if (counter != 0)
					{
						sqlAlleUAs += ",";
					}

					sqlAlleUAs += vid;

					counter++;
				}

				sqlAlleUAs +=
					") AND NOT (fa.eStatus =" + (int)FertigungsauftragStatus.Abgeschlossen + ") " +
					"ORDER BY VariantenID";

				using (IDataReaderEx UA = (User.Current.Datenbankverbindung).getResultReaderEx(sqlAlleUAs))
				{
					// Produktionsartikelvariante
					ProduktionsvorschlagPPS pv = null;

					// Fertigungsauftrag
					AuftragsAbgleichObjekt ao = null;

					while (UA.Read())
					{
						bool vorhanden = (!UA.IsDBNull("BapID"));

						bool bapIDgefunden = false;

						int vID = UA.GetInt32("VariantenID");

						// erster durchlauf oder nächste(r) artikel(variante)
						if (var != vID || pv == null)
						{
							for (int i = 0; i < result.Count; i++)
							{
								if (result[i].ArtikelID == vID)
								{
									var = vID;
									pv = result[i];
									break;
								}
							}
						}

						if (pv != null && aufträge.TryGetValue(vID, out auftragshash))
						{
							int auftragsID = UA.GetNullsafeInt("FeAuftragID");

							if (auftragshash.TryGetValue(auftragsID, out ao))
							{
								if (vorhanden)
								{
									int baPID = UA.GetInt32("BapID");

									// Work-order quantity assigned to a position outside the
									// proposal's conditions is removed. A work order with 7 that
									// assigns 3 to such a position keeps 4.
									foreach (ArtikelBestandsbedingung ab in pv.Aufträge)
									{
										if (ab.BestellungArtikelPositionenID == baPID)
										{
											bapIDgefunden = true;
											break;
										}
									}

									if (!bapIDgefunden)
									{
										WertEinheit abgesickst = WE.GetWertEinheit(UA, "FABZSollmenge");

										if (abgesickst != null)
										{
											ao.Auftragsmenge -= abgesickst;
										}

										if (!zusatzIgnorieren)
										{
											WertEinheit allezusatz = WE.GetWertEinheit(UA, "FABZZusatzmenge");

											if (allezusatz != null)
											{
												ao.Auftragsmenge -= allezusatz;
											}
										}
									}
								}
							}
						}
					}
				}

				// Adds each work order whose unit category matches; work orders in Eingesteuert
				// status also go into the second total.
				foreach (ProduktionsvorschlagPPS pv in result)
				{
					if (aufträge.TryGetValue(pv.ArtikelID, out auftragshash))
					{
						// die beiden Einheitenkategorien müssen gleich sein
						foreach (AuftragsAbgleichObjekt ao in auftragshash.Values)
						{
							if (ao.Auftragsmenge.AktEinheit.Kategorie == pv.InProduktion.AktEinheit.Kategorie)
							{
								pv.InProduktion += ao.Auftragsmenge;

								if( ao.Status == (int)FertigungsauftragStatus.Eingesteuert && ao.Auftragsmenge.AktEinheit.Kategorie == pv.InProduktion.AktEinheit.Kategorie)
								{
									pv.InProduktionEingesteuert += ao.Auftragsmenge;
								}
							}
						}
					}
				}
			}
		}
		
		void BaugruppenBelegZuordnungErmitteln(IList<int> faids, SortedList<int, Textdaten> bgBelegZuordnungen, 
				out string belege, out string kunden)
		{
			SortedList<string, int> slbelege = new SortedList<string, int>();
			SortedList<string, int> slkunden = new SortedList<string, int>();

			List<int> missing = new List<int>();

			Textdaten td;

			// Cached work orders are merged into the sorted sets directly; the rest are collected
			// as missing.
			foreach (int uaID in faids)
			{
				if (bgBelegZuordnungen.TryGetValue(uaID, out td))
				{
					// Werte aus dictionary holen
					// seperat in seperate sorted lists, eine pro Kunde und eine pro Beleg mit dem Bezeichner
					foreach (string beleg in td.Belege)
					{
						if (!slbelege.ContainsKey(beleg))
						{
							slbelege.Add(beleg, 0);
						}
					}

					foreach (string beleg in td.Kunden)
					{
						if (!slkunden.ContainsKey(beleg))
						{
							slkunden.Add(beleg, 0);
						}
					}
				}
				else
				{
					missing.Add(uaID);
				}
			}


			// Zuordnungen aus DB holen
			if (missing.Count > 0)
			{
				string mfas = "";

				for (int i = 0; i < missing.Count; i++)
				{
					mfas += "," + missing[i];

					if (!bgBelegZuordnungen.TryGetValue(missing[i], out td))
					{
						td = new Textdaten();

						bgBelegZuordnungen.Add(missing[i], td);
					}

					if (i == missing.Count - 1 || (i % 500 == 499))
					{
						using (IDataReaderEx kReader = (User.Current.Datenbankverbindung).getResultReaderEx(
							"SELECT DISTINCT bz.feauftragid, b.belegnummer, b.belegtyp, b.alieferantenbez " +
							"FROM feAuftragBelegZuordnung bz " +
							"JOIN einkaufbeleg b ON bz.wawibelegID=b.belegid " +
							"WHERE bz.feauftragid IN (" + mfas.Substring(1) + ") " +
							"ORDER BY bz.feauftragid"))
						{
							while (kReader.Read())
							{
								int feauftragid = kReader.GetInt32("feauftragid");

								string kunde = kReader.GetNullsafeString("alieferantenbez");

								// Label is the translated short sign of the document type followed
								// by the document number.
								string bez = Sprachtools.TranslateVar(BelegeToolkit.BelegTypKurzzeichen((BelegTyp)kReader.GetInt32("belegtyp"))) + kReader.GetInt64("belegnummer");

								if (bgBelegZuordnungen.TryGetValue(feauftragid, out td))
								{
									td.Kunden.Add(kunde);

									td.Belege.Add(bez);

									if (!slbelege.ContainsKey(bez))
									{
										slbelege.Add(bez, 0);
									}

									if (!slkunden.ContainsKey(kunde))
									{
										slkunden.Add(kunde, 0);
									}
								}
							}
						}

						mfas = "";
					}
				}
			}

			// The sorted keys are joined with ", " and the leading separator is cut off. Sorting
			// is by string, so number 12 comes before 7 under the same sign. No entries give empty
			// strings.
			belege = "";
			
			foreach (string beleg in slbelege.Keys)
			{
				belege += ", " + beleg;
			}

			kunden = "";
			foreach (string kunde in slkunden.Keys)
			{
				kunden += ", " + kunde;
			}

			if (belege.Length > 2)
			{
				belege = belege.Substring(2);
			}

			if (kunden.Length > 2)
			{
				kunden = kunden.Substring(2);
			}
		}


		/// <summary>
		/// findet die übergeordnete AuftragsID über elternFA zurück (enthält auch ohne elternschaft)
		/// </summary>
		/// <param name="uaID"></param>
		/// <param name="elternFA"></param>
		/// <returns></returns>
		int HauptAuftragID(int uaID, SortedList<int, int> elternFA)
		{
			// gibt es keine eltern: -1 zurückgeben

			if (!elternFA.ContainsKey(uaID))
			{
				return -1;
			}

			// elternfaID holen
			int elternfaID = elternFA[uaID];

			// gibt es eltern, dort weitersuchen, sonst ist dies die übergeordnete ID
			if (elternfaID != 0)
			{
				// Follows the parent links up to the entry whose parent is 0. With {30→20, 20→10,
				// 10→0} it returns 10 for 30; an unknown link anywhere returns -1.
				return HauptAuftragID(elternfaID, elternFA);
			}

			return uaID;
		}

		void LagerInfoLaden(
			ICollection alVariantenIDs, 
			Dictionary<int, ProduktionsvorschlagPPS> htPPSVorschläge,
			ZephirDate dateVon,
			ZephirDate dateBis,
			ZephirDate lieferVon,
			ZephirDate lieferBis,
			bool mitAbrufAufträgen,
			bool mitAbrufBestellungen,
			bool lagerInfoÜberschreiben,
			bool lagerInfoInVorschlagÜbertragen)
		{
			// Only IDs present in the dictionary are loaded, and only when overwriting is asked
			// for or no LagerInfo exists yet.
			ArrayList mitLagerInfo = new ArrayList();

			foreach (int i in alVariantenIDs)
			{
				if (htPPSVorschläge.ContainsKey(i))
				{
					if (lagerInfoÜberschreiben || htPPSVorschläge[i].LagerInfo == null)
					{
						mitLagerInfo.Add(i);
					}
				}
			}

			foreach (ProduktionsvorschlagPPS pv in htPPSVorschläge.Values)
			{
				// Marks from earlier calls are cleared so the final loop only zeroes what this
				// call marked.
				pv.TemporärMarkiert = false;
			}

			// Stock data is fetched for at most 150 IDs per round; counter and str are reset after
			// each round.
			int step = 150;
			int counter = 0;

			string str = "";

			// der Fachvorschlag lautet: wenn datum mit einfließen darf, dann müssen wir MIT BESTELLDATEN!! raus yeah!

			ProduktionsvorschlagPPS temp = null;

			LagerInfo li;

			for (int i = 0; i < mitLagerInfo.Count; i++)
			{
				str += "," + (int)mitLagerInfo[i];

				counter++;

				if (counter == step || i == mitLagerInfo.Count - 1)
				{
					str = str.Substring(1);

					// ARTIKELVARIANTEN
					Dictionary<int, LagerInfo> ahLIs = WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.GetLagerInfo(str);

					// Planned quantities of call-off orders leave Verfügt and those of delivery
					// notes leave Bestellt, each only when its flag is off.
					if (!mitAbrufAufträgen || !mitAbrufBestellungen)
					{
						string sqlBestand =
							"SELECT lp.VariantenID, SUM(lp.fpMenge) AS menge, b.BelegTyp " +
							"FROM lagerplanung lp " +
							"JOIN einkaufbeleg b " +
							"ON lp.WaWiBelegID = b.BelegID AND lp.VariantenID IN(" + str + ") AND (b.BelegTyp = " + (int)BelegTyp.Abrufauftrag + " OR b.BelegTyp = " + (int)BelegTyp.Lieferschein + ") " +
							"GROUP BY lp.VariantenID, b.BelegTyp";


						using (IDataReaderEx rdr = 
							(User.Current.Datenbankverbindung).getResultReaderEx(sqlBestand))
						{
							while (rdr.Read())
							{
								// ARTIKELVARIANTEN
								if (ahLIs.TryGetValue(rdr.GetInt32("VariantenID"), out li))
								{
									if (li != null)
									{
										if (!mitAbrufAufträgen && rdr.GetInt32("BelegTyp") == (int)BelegTyp.Abrufauftrag)
										{
											li.Verfügt -= rdr.GetDecimal("menge");
										}

										if (!mitAbrufBestellungen && rdr.GetInt32("BelegTyp") == (int)BelegTyp.Lieferschein)
										{
											li.Bestellt -= rdr.GetDecimal("menge");
										}
									}
								}
							}
						}
					}

					// Copies the stock data into the proposal, scaled by FaktorLagerZuPPS. With
					// any date bound it marks the proposal, so Verfügt is replaced by the in-range
					// value below or set to zero.
					if( lagerInfoInVorschlagÜbertragen )
					{
						foreach(int ahLIID in ahLIs.Keys )
						{
							if (htPPSVorschläge.ContainsKey(ahLIID))
							{
								temp = htPPSVorschläge[ahLIID];

								li = ahLIs[ahLIID];

								temp.LagerInfo = li;

								temp.Bestellt = li.Bestellt * temp.FaktorLagerZuPPS;

								temp.Verfügt = li.Verfügt * temp.FaktorLagerZuPPS;

								temp.Reserviert = li.Reserviert * temp.FaktorLagerZuPPS;

								temp.Bestand = li.Bestand * temp.FaktorLagerZuPPS;

								temp.MinBestand = li.Min * temp.FaktorLagerZuPPS;

								temp.MaxBestand = li.Max * temp.FaktorLagerZuPPS;

								temp.NormBestand = li.Norm * temp.FaktorLagerZuPPS;

								if (lieferBis != null || lieferVon != null || dateBis != null || dateVon != null )
								{
									// verfügt überschreiben, aber erst beim Abarbeiten des eigentlichen Ergebnisses
									temp.TemporärMarkiert = true;
								}
							}
							else
							{
								temp = null;
							}
						}
					}

					// Sums planning type 2 as Verfügt and type 3 as Reserviert for orders, plus
					// call-off orders when enabled, within the date bounds. This overwrites both
					// values and clears the mark.
					if (lieferBis != null || lieferVon != null || dateBis != null || dateVon != null)
					{
						// ARTIKELVARIANTEN

						string sqlVF =
							"SELECT plan.VariantenID, " +
							"SUM(IF(plan.ePlanungsTyp=2,plan.fpMenge,0)) AS Verfuegt, " +
							"SUM(IF(plan.ePlanungsTyp=3,plan.fpMenge,0)) AS Reserviert " +

							"FROM lagerplanung plan " +
							"JOIN lagerplatz platz ON plan.LagerplatzID=platz.LagerplatzID " +
							"AND plan.VariantenID IN (" + str + ") " +
							"JOIN einkaufbeleg b " +
							"ON plan.WaWiBelegID = b.BelegID AND (b.BelegTyp= " + (int)BelegTyp.Auftrag + (mitAbrufAufträgen ? " OR b.BelegTyp= " + (int)BelegTyp.Abrufauftrag : "") + ") " +
							"JOIN bestellungartikelpositionen p " +
							"ON p.BestellungArtikelPositionenID=plan.WaWiBelegPosID AND b.BelegID=p.BestellungID AND p.ArtikelID=plan.VariantenID";

						if (dateVon != null)
						{
							sqlVF += " AND b.dateAusgang>=" + DbTools.DateToDBValue(dateVon.Date);
						}

						if (dateBis != null)
						{
							sqlVF += " AND b.dateAusgang<='" + DB_Connection.DateTimeToDBString(dateBis.Date) + " 23:59:59'";
						}

						if (lieferVon != null)
						{
							sqlVF += " AND p.dateLieferfrist>=" + DbTools.DateToDBValue(lieferVon.Date);
						}

						if (lieferBis != null)
						{
							sqlVF += " AND p.dateLieferfrist<=" + DbTools.DateToDBValue(lieferBis.Date);
						}


						sqlVF += " GROUP BY plan.VariantenID";

						using (IDataReaderEx rdr =
							(User.Current.Datenbankverbindung).getResultReaderEx(sqlVF))
						{
							while (rdr.Read())
							{
								if (htPPSVorschläge.ContainsKey(rdr.GetInt32("VariantenID")))
								{
									temp = htPPSVorschläge[rdr.GetInt32("VariantenID")];
										
									temp.Verfügt = rdr.GetDecimal(
										"Verfuegt") * temp.FaktorLagerZuPPS;

									temp.Reserviert = rdr.GetDecimal(
										"Reserviert") * temp.FaktorLagerZuPPS;

									// den Markieren rausnehmen
									// kann bei kunden>bestellt noch markiert stehen bleiben
									temp.TemporärMarkiert = false;
								}
								else
								{
									temp = null;
								}
							}
						}
					}

					str = "";
					counter = 0;
				}
			}

			foreach (ProduktionsvorschlagPPS pv in htPPSVorschläge.Values)
			{
				// A marked proposal had no in-range planning, so its Verfügt becomes 0.
				if (pv.TemporärMarkiert)
				{
					pv.TemporärMarkiert = false;

					pv.Verfügt = 0;
				}

				// Ensures every proposal has a LagerInfo, so the net-stock loop can rely on it.
				if (pv.LagerInfo == null)
				{
					pv.LagerInfo = new LagerInfo();
				}
			}
		}
	}
}
