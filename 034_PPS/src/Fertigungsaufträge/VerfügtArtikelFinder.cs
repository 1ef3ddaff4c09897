/*
 * Builds production proposals for production articles by collecting open order, offer and
 * delegation positions per article and loading stock figures for them. When the algorithm is not
 * order-only, it also adds articles whose free stock falls below a threshold. It nets stock
 * against each article's demands, subtracts quantities still in open manufacturing orders, and
 * drops proposals with nothing left to produce. Each proposal is kept in a Hashtable keyed by
 * variant ID, which is passed to LagerInfoLaden and read back later. With BG_ZUORDNUNG set, it
 * also follows manufacturing orders up to their top-level orders and attaches the linked document
 * numbers and customer names as text.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Text;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using ArtikelModul;
using BelegeModul;
using GeschäftspartnerModul;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;

using PPS.Fertigungsaufträge.Enum;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
using ArtikelTyp = WaWi.Artikel.Artikelstamm.ArtikelTyp;
using WaWi.Geschäftspartner;
using BestellungArtikelPositionenTyp = WindowsControlLibrary.Belege.PositionsTyp;
namespace PPS.Fertigungsaufträge
	{
	/// <summary>
	/// Entry point for proposal searches; each call to the private VerfügteMengenFindenFürPPS
	/// resets KundenArtikelZuordnungen, so one instance should not run two searches at the same
	/// time.
	/// </summary>
	public class VerfügtArtikelFinder
		{
		/// <summary>
		/// Bit flags combined with OR into the optionen argument and each tested with AND. For
		/// example, optionen = 9 sets ANGEBOTE_ANZEIGEN and MIT_ABRUFAUFTRÄGEN; the offer filter is
		/// checked first and wins in the document type condition, while MIT_ABRUFAUFTRÄGEN is still
		/// passed on to LagerInfoLaden.
		/// </summary>
		public const Int32 ANGEBOTE_ANZEIGEN = 1;
		public const Int32 ZUSATZ_IGNORIEREN = 2;
		public const Int32 DELEGIERTE_AUSBLENDEN = 4;
		public const Int32 MIT_ABRUFAUFTRÄGEN = 8;
		public const Int32 MIT_ABRUFBESTELLUNGEN = 16;
		public const Int32 BG_ZUORDNUNG = 32;

		//Struktur für die KundenArtikelZuordnung
		private class KundenArtikelZuordnung
			{
			/// <summary>
			/// Set to true by the constructor and back to false each time AddKundenID actually
			/// appends a new customer.
			/// </summary>
			public Boolean Abgearbeitet;
			private Int32[] kundenIDs;
			private Int32 artikelID;

			public KundenArtikelZuordnung( Int32 artikelID ) //Konstruktor für Startzuordnungen
				{
				this.artikelID = artikelID;
				this.kundenIDs = new Int32[0];
				this.Abgearbeitet = true;
				}
			public Int32 ArtikelID
				{
				get { return this.artikelID; }
				}

			public Int32[] KundenIDs
				{
				get { return this.kundenIDs; }
				}

			/// <summary>
			/// Keeps the IDs distinct by scanning linearly and returning early on a match, then
			/// grows the array by exactly one through a full copy. For example, with [5,7], adding
			/// 7 changes nothing and adding 9 gives [5,7,9] and clears Abgearbeitet.
			/// </summary>
			public void AddKundenID( Int32 kundenID )
				{
				//Guggen ob Kunde schon in Array vorhanden
				foreach ( Int32 id in this.kundenIDs )
					{
					if ( id == kundenID )
						return;
					}

				//Kunde noch nicht vorhanden, hinten anfügen
				Int32[] newkundenIDs = new Int32[this.kundenIDs.Length + 1];
				for ( Int32 i = 0; i < this.kundenIDs.Length; i++ )
					newkundenIDs[i] = this.kundenIDs[i];
				newkundenIDs[this.kundenIDs.Length] = kundenID;
				this.kundenIDs = newkundenIDs;
				this.Abgearbeitet = false;
				}

			} // class KundenArtikelZuordnung

		//Beleg- und Kundentexte je Fertigungsauftrag
		private class Textdaten
			{
			/// <summary>
			/// Both lists can hold repeated texts when several documents are linked to the same
			/// order; BaugruppenBelegZuordnungErmitteln removes the repeats when it builds its
			/// output strings.
			/// </summary>
			public List<String> Belege = new List<String>();
			public List<String> Kunden = new List<String>();
			}

		/// <summary>
		/// Reset at the start of every private search. The stock-based query reads it to exclude
		/// the articles already found through orders.
		/// </summary>
		private List<KundenArtikelZuordnung> KundenArtikelZuordnungen;
		/// <summary>
		/// Creates the list on first use and keeps at most one entry per article ID. A repeated
		/// article only adds the customer to the existing entry, so the lookup is a linear search
		/// over all entries.
		/// </summary>
		private void AddKundeArtikelZuordnung( Int32 kundenID, Int32 artikelID )
			{
			if ( this.KundenArtikelZuordnungen == null )
				this.KundenArtikelZuordnungen = new List<KundenArtikelZuordnung>();

			foreach ( KundenArtikelZuordnung kaz in this.KundenArtikelZuordnungen )
				{
				//Guggen ob ArtikelID Zuordnung bereits existiert
				if ( kaz.ArtikelID == artikelID )
					{
					kaz.AddKundenID( kundenID );
					return;
					}
				}
			//Artikel noch nicht im Array, neue Zuordung wird angelegt
			KundenArtikelZuordnung z = new KundenArtikelZuordnung( artikelID );
			z.AddKundenID( kundenID );
			this.KundenArtikelZuordnungen.Add( z );
			}

		//Einzeilenabfrage für die ProduktionsartikelListe
		public ProduktionsvorschlagPPS AktualisiereArtikel( PPSArtikelBedarfsAlgorithmus alg, FenvitoDate dateVon, FenvitoDate dateBis, FenvitoDate lieferVon, FenvitoDate lieferBis, Int32 produktionsartikelID, Int32 optionen )
			{
			List<ProduktionsvorschlagPPS> listAllePPSVorschläge = this.VerfügteMengenFindenFürPPS( alg, null, null, null, dateVon, dateBis, lieferVon, lieferBis, optionen, produktionsartikelID, null, false, true );
			if ( listAllePPSVorschläge.Count == 0 ) return null;

			return listAllePPSVorschläge[0];
			}

		/// <summary>
		/// Passes article ID 0 and ignoreFilters false, so the customer, material, single-article
		/// and article-list filters all take effect.
		/// </summary>
		public List<ProduktionsvorschlagPPS> VerfügteMengenFindenFürPPS( PPSArtikelBedarfsAlgorithmus alg, Geschäftspartner kunde, Artikel material, Artikel produktionsartikel, FenvitoDate dateVon, FenvitoDate dateBis, FenvitoDate lieferVon, FenvitoDate lieferBis, Int32 optionen, Boolean optMatAusblenden, Int32[] produktionsartikelIDs )
			{
			return this.VerfügteMengenFindenFürPPS( alg, kunde, material, produktionsartikel, dateVon, dateBis, lieferVon, lieferBis, optionen, 0, produktionsartikelIDs, optMatAusblenden, false );
			}

		private List<ProduktionsvorschlagPPS> VerfügteMengenFindenFürPPS( PPSArtikelBedarfsAlgorithmus alg, Geschäftspartner kunde, Artikel material, Artikel produktionsartikel, FenvitoDate dateVon, FenvitoDate dateBis, FenvitoDate lieferVon, FenvitoDate lieferBis, Int32 optionen, Int32 produktionsartikelID, Int32[] produktionsartikelIDs, Boolean optMatAusblenden, Boolean ignoreFilters )
			{
			// Maps a variant ID, boxed as Int32, to its proposal. Both passes and LagerInfoLaden
			// read and extend this same table, so an article gets one proposal at most.
			Hashtable htPPSVorschläge = new Hashtable();
			this.KundenArtikelZuordnungen = new List<KundenArtikelZuordnung>();
			// Fixed to true here, so the production-list flag column and its join are always part
			// of both queries.
			Boolean anPPS = true;
			// Used as the default whenever an article has no production article assignment row,
			// because then the flag column reads as NULL.
			Boolean ppsArtikelInPL_KW = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().BedarfInProduktionsliste;
			// Maps a manufacturing order ID to its root order ID, with 0 when it has none. It is
			// shared by every proposal in this call, so HauptAuftragID can resolve chains that
			// were found earlier without another query.
			SortedList<Int32, Int32> SortedListOberFAs = new SortedList<Int32, Int32>();
			// Caches document and customer texts per manufacturing order across all proposals in
			// this call.
			SortedList<Int32, Textdaten> feBelegZuordnungen = new SortedList<Int32, Textdaten>();

			Boolean bgBelegZuordnung = ( optionen & VerfügtArtikelFinder.BG_ZUORDNUNG ) == VerfügtArtikelFinder.BG_ZUORDNUNG;

			Boolean angebote = ( optionen & VerfügtArtikelFinder.ANGEBOTE_ANZEIGEN ) == VerfügtArtikelFinder.ANGEBOTE_ANZEIGEN;
			Boolean zusatzIgnorieren = ( optionen & VerfügtArtikelFinder.ZUSATZ_IGNORIEREN ) == VerfügtArtikelFinder.ZUSATZ_IGNORIEREN;
			Boolean abrufAufträge = ( optionen & VerfügtArtikelFinder.MIT_ABRUFAUFTRÄGEN ) == VerfügtArtikelFinder.MIT_ABRUFAUFTRÄGEN;
			Boolean abrufBestellungen = ( optionen & VerfügtArtikelFinder.MIT_ABRUFBESTELLUNGEN ) == VerfügtArtikelFinder.MIT_ABRUFBESTELLUNGEN;
			Boolean delegierteAusgrauen = ( optionen & VerfügtArtikelFinder.DELEGIERTE_AUSBLENDEN ) == VerfügtArtikelFinder.DELEGIERTE_AUSBLENDEN;

			// Builds the WHERE condition as ((document type filter AND position is not a parts
			// list) OR (Delegationsbeleg AND DelegationBestellung position)), optionally followed
			// by an article filter. It starts with "((", so it is never empty.
			StringBuilder fromSQL = new StringBuilder( "((" );

			// Offers take precedence over call-off orders; without either flag only plain orders
			// (Auftrag) are read.
			if ( angebote )
				{
				fromSQL.AppendFormat( "b.Belegtyp={0}", ( Int32 ) WindowsControlLibrary.Belege.BelegTyp.AngebotVerkauf );
				}
			else if ( abrufAufträge )
				{
				fromSQL.AppendFormat( "b.Belegtyp IN({0},{1})", ( Int32 ) WindowsControlLibrary.Belege.BelegTyp.Auftrag, ( Int32 ) WindowsControlLibrary.Belege.BelegTyp.AbrufAuftragVerkauf );
				}
			else
				{
				fromSQL.AppendFormat( "b.Belegtyp={0}", ( Int32 ) WindowsControlLibrary.Belege.BelegTyp.Auftrag );
				}
			// Stücklistenpositionen ausschließen
			fromSQL.AppendFormat( " AND p.ePositionsTyp<>{0})", ( Int32 ) BestellungArtikelPositionenTyp.Stückliste );
			//delegiert
			fromSQL.AppendFormat( " OR (b.belegtyp={0} AND p.ePositionsTyp={1}))", ( Int32 ) WindowsControlLibrary.Belege.BelegTyp.Delegationsbeleg, ( Int32 ) BestellungArtikelPositionenTyp.DelegationBestellung );

			// With ignoreFilters the single ID is used even when it is 0, and the object and list
			// filters are not applied.
			if ( ignoreFilters )
				{
				fromSQL.AppendFormat( " AND p.ArtikelID={0}", produktionsartikelID );
				}
			else if ( produktionsartikel != null )
				{
				fromSQL.AppendFormat( " AND p.ArtikelID={0}", produktionsartikel.ID );
				}
			else if ( produktionsartikelIDs != null && produktionsartikelIDs.Length > 0 ) //mehrere Artikel
				{
				// Each ID is written with a trailing comma, and the last comma is then overwritten
				// with the closing bracket. For example, [3,8] becomes " AND p.ArtikelID IN(3,8,",
				// which turns into "IN(3,8)". An empty array never reaches this branch.
				fromSQL.AppendFormat( " AND p.ArtikelID IN(" );
				for ( Int32 i = 0; i < produktionsartikelIDs.Length; i++ ) //Alle Produktionsartikel durchgehen
					{
					fromSQL.AppendFormat( "{0}", produktionsartikelIDs[i] );
					fromSQL.AppendFormat( "," );
					}
				fromSQL[fromSQL.Length - 1] = ')';
				}

			// SUM(bz.fpMenge) adds up the quantity assigned to manufacturing orders for the
			// position. With no assignment row the LEFT JOIN yields only NULLs, so fpSollMenge is
			// NULL, and the loop below relies on that.
			String SQL =
@"
SELECT SUM(bz.fpMenge) AS fpSollMenge,bz.fpMengeWE AS fpSollMengeWE,
b.belegID,b.BelegNummer,b.chance,b.belegtyp AS belegtyp,b.GeschaeftspartnerID AS KundenID,
v.variantenID AS ArtikelID,k.Nummer AS KundenNummer,k.aFirm1 AS KundenBezeichnung,
ba.fpFaktorVKzuPPS,ba.ppsEinheitID,p.LagerplatzID,p.dateLieferfrist AS lieferfrist,p.dateFaellig2 AS lieferfrist2,p.bestellungartikelpositionenID as BAPID,eka.fpfaktorekzuvk AS a_EK2VK,eka.bFaktorVkZuEk AS a_bFaktorVkZuEk,
v.aArtikelnummer AS Artikelnummer,p.aZeichnungsNummer as ZeichnungsNummer,v.aBez AS Bezeichnung1,p.aBez2 AS Bezeichnung2,ekl.fpfaktorekzuvk AS l_EK2VK,ekl.bFaktorVkZuEk AS l_bFaktorVkZuEk,
p.fpMenge,p.fpAbgerufeneMenge,p.ePositionsTyp AS PositionsTyp,
bz.FeAuftragID ";

			SQL += anPPS ? ",zu.bPPSArtikelInProduktionsliste " : "";

			//Join FAbelegzuordnung
			SQL +=
@"
FROM einkaufbeleg b
JOIN bestellungartikelpositionen p ON b.bVerbucht=0 AND b.bArchiv=0 AND b.bWareErhalten=0 AND p.BestellungID=b.BelegID AND p.fpAbgerufeneMenge < p.fpMenge AND p.ArtikelID > 1
JOIN varianten v ON v.variantenID=p.artikelID
JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID AND ba.eArtikelTyp=" + ( Int32 ) ArtikelTyp.Produktionsartikel + @"
LEFT JOIN feauftragbelegzuordnung bz ON bz.bestellungartikelpositionenID=p.bestellungartikelpositionenID AND bz.VariantenID=p.ArtikelID
LEFT JOIN lieferantenartikelstamm l ON l.lieferantenartikelstammid=p.lieferantenartikelstammid
LEFT JOIN einkauffaktor ekl ON ekl.ekfaktorid=l.EKFaktorID
LEFT JOIN einkauffaktor eka ON eka.ekfaktorid=ba.EKFaktorID
LEFT JOIN kunden k ON k.KundenID=b.GeschaeftspartnerID ";


			SQL += anPPS ? "LEFT JOIN produktionsartikelzuordnung zu ON zu.variantenID = v.variantenID " : "";
			//Vorgängerartikelposition
			SQL += angebote ? "LEFT JOIN bestellungartikelpositionen au_pos ON au_pos.vorgaengerartikelpositionenID = p.bestellungartikelpositionenID " : "";

			SQL += "WHERE " + ( fromSQL.Length == 0 ? " 1=1" : fromSQL.ToString() );

			// Keeps only articles whose TechnologieID appears as OberTechnologieID in the material
			// assignments of the given material; optMatAusblenden also drops assignments marked as
			// optionally selected.
			if ( material != null && !ignoreFilters ) //Only search Vorschlag which is using this Artikel
				{
				SQL += " AND v.TechnologieID IN (SELECT DISTINCT OberTechnologieID FROM techposmatzuordnung WHERE VariantenID=" + material.ID;

				//would you like those Zuordnungen with optional selected Artikel
				if ( optMatAusblenden )
					SQL += " AND eOptionalSelected=0)";
				else
					SQL += ")";
				}

			if ( kunde != null && !ignoreFilters ) //Mehr Kundenfilter
				SQL += " AND b.GeschaeftspartnerID=" + kunde.ID;

			// The document date and delivery date filters apply even when ignoreFilters is set.
			if ( dateVon != null ) //Mehr DATEFilter
				SQL += " AND b.dateAusgang>=" + DbTools.DateToDBValue( dateVon.Date );
			if ( dateBis != null )
				SQL += " AND b.dateAusgang<=" + DbTools.DateToDBValue( dateBis.Date );

			if ( lieferVon != null )
				SQL += " AND p.dateLieferfrist>=" + DbTools.DateToDBValue( lieferVon.Date );
			if ( lieferBis != null )
				SQL += " AND p.dateLieferfrist<=" + DbTools.DateToDBValue( lieferBis.Date );

			// Grouping by position gives one row per order position, with the assignment
			// quantities summed.
			SQL += " GROUP BY p.bestellungArtikelPositionenID";

			using ( IDataReaderEx res = User.Current.Datenbankverbindung.getResultReaderEx( SQL ) )
				{
				// Collects the article IDs that got a new proposal in this pass; LagerInfoLaden
				// loads stock only for these.
				List<Int32> searchTerm = new List<Int32>();

				while ( res.Read() )
					{
					Boolean ausgegraut = false;

					// A NULL flag means the article has no assignment row, so the global setting
					// decides; otherwise a stored 0 marks the article as greyed out.
					if ( anPPS )
						{
						if ( res.IsDBNull( "bPPSArtikelInProduktionsliste" ) )
							ausgegraut = !ppsArtikelInPL_KW;
						else
							ausgegraut = ( res.GetInt16( "bPPSArtikelInProduktionsliste" ) == 0 );
						}

					// With DELEGIERTE_AUSBLENDEN, greyed-out rows are skipped entirely; without it
					// they are kept and the proposal is marked Ausgegraut.
					if ( ausgegraut && delegierteAusgrauen )
						continue;

					BelegTyp typOrigin = ( BelegTyp ) res.GetInt32( "belegtyp" );

					// A zero factor is treated as 1, so quantities are never multiplied down to
					// zero.
					Decimal faktorVKzuPPS = res.GetDecimal( "fpFaktorVKzuPPS" );
					if ( faktorVKzuPPS == 0 ) faktorVKzuPPS = 1;
					Decimal umrechnungsFaktor = 1;

					// A NULL direction flag is read as false, which means the factor is multiplied
					// and not divided.
					Boolean ppsArtikelEK2VK = !res.IsDBNull( "l_bFaktorVkZuEk" ) ? res.GetBoolean( "l_bFaktorVkZuEk" ) : false;
					Boolean ppsArtikelEK2VKWennVkSchonGross = !res.IsDBNull( "a_bFaktorVkZuEk" ) ? res.GetBoolean( "a_bFaktorVkZuEk" ) : false;

					// Without a supplier factor, the article's own factor is used, and only for
					// document types classed as purchase documents; for any other type
					// umrechnungsFaktor stays 1, so even faktorVKzuPPS is not applied. With a
					// supplier factor it applies to every type. For example, l_EK2VK = 4,
					// direction flag true and faktorVKzuPPS = 2 give (1/4)*2 = 0.5, so fpMenge 10
					// becomes 5.
					if ( res.IsDBNull( "l_EK2VK" ) )
						{
						Decimal ek2vk_Preisberuecksichtigung = 1;

						if ( res.GetNullsafeDecimal( "a_EK2VK" ) != 0 ) //krieg ich vom Artikelstamm
							ek2vk_Preisberuecksichtigung = res.GetNullsafeDecimal( "a_EK2VK" );

						if ( BelegTypen.IsEinkaufbeleg( typOrigin ) )
							umrechnungsFaktor = ( ppsArtikelEK2VKWennVkSchonGross ? 1 / ek2vk_Preisberuecksichtigung : ek2vk_Preisberuecksichtigung ) * faktorVKzuPPS;
						}
					else
						{
						Decimal ek2vk_PriceCalc = 1;

						if ( res.GetDecimal( "l_EK2VK" ) != 0 )
							ek2vk_PriceCalc = res.GetDecimal( "l_EK2VK" );

						umrechnungsFaktor = ( ppsArtikelEK2VK ? 1 / ek2vk_PriceCalc : ek2vk_PriceCalc ) * faktorVKzuPPS;
						}

					// Guards against a zero result, for example from a zero faktorVKzuPPS combined
					// with no factor at all.
					if ( umrechnungsFaktor == 0 )
						umrechnungsFaktor = 1;

					Int32 artikelID = res.GetNullsafeInt( "ArtikelID" ); //Variante und nicht Stückliste

					ProduktionsvorschlagPPS vorschlag = null;

					WertEinheit werteinheit = null;

					WertEinheit werteinheitSollMenge = null;
					WertEinheit werteinheitSollMengeWE = null;

					// Total position quantity converted into the article's PPS unit.
					werteinheit = new WertEinheit( res.GetDecimal( "fpMenge" ) * umrechnungsFaktor, EinheitenTabelle.GetEinheitByID( res.GetInt32( "ppsEinheitID" ) ) );
					Int32 bapID = res.GetNullsafeInt( "BAPID" );
					Int32 kundenID = res.GetNullsafeInt( "KundenID" );
					// Records the article and customer pair so that the stock pass below can
					// exclude this article.
					this.AddKundeArtikelZuordnung( kundenID, artikelID );

					// The assigned quantity is scaled by faktorVKzuPPS only, not by
					// umrechnungsFaktor as fpMenge and fpAbgerufeneMenge are.
					if ( !res.IsDBNull( "fpSollMenge" ) )
						{
						werteinheitSollMengeWE = new WertEinheit( res.GetDecimal( "fpSollMenge" ) * faktorVKzuPPS, EinheitenTabelle.GetEinheitByID( res.GetInt32( "ppsEinheitID" ) ) );
						}

					// Holds the already called-off quantity of the position, converted like
					// fpMenge.
					werteinheitSollMenge = new WertEinheit( res.GetDecimal( "fpAbgerufeneMenge" ) * umrechnungsFaktor, EinheitenTabelle.GetEinheitByID( res.GetInt32( "ppsEinheitID" ) ) );

					if ( DatensatzToolkit.IsValidID( artikelID ) )
						vorschlag = ( ProduktionsvorschlagPPS ) htPPSVorschläge[artikelID];
					// The first row of an article creates its proposal, so the unit, numbers,
					// texts, storage place and greyed-out state are all taken from that row.
					if ( vorschlag == null )
						{
						vorschlag = new ProduktionsvorschlagPPS( false );

						vorschlag.SetArtikelEinheit( EinheitenTabelle.GetEinheitByID( res.GetInt32( "ppsEinheitID" ) ), faktorVKzuPPS );
						vorschlag.Artikelnummer = res.GetString( "Artikelnummer" );
						vorschlag.Zeichnungsnummer = res.GetString( "ZeichnungsNummer" );
						vorschlag.Bez1 = res.GetString( "Bezeichnung1" );
						vorschlag.Bez2 = res.GetString( "Bezeichnung2" );

						vorschlag.Ausgegraut = ausgegraut;
						vorschlag.PPSArtikelBedarfsAlgorithmus = alg;

						vorschlag.ArtikelID = artikelID;
						Int32 lagerplatzID = res.GetNullsafeInt( "LagerplatzID" );
						// Uses the position's storage place when it has a valid ID, otherwise the
						// default store from the stock setup.
						vorschlag.Lager = ( DatensatzToolkit.IsValidID( lagerplatzID ) ? LagerManager.GetLagerPlatz( lagerplatzID ) : LagerEinrichtung.GetEinrichtung().Standardlager );

						searchTerm.Add( artikelID );
						htPPSVorschläge.Add( artikelID, vorschlag );
						}

					// Bedarf mit Sollmenge und Lieferdatum einfügen

					ArtikelBestandsbedingung auftragSuche = null;

					Int32 belegID = res.GetInt32( "BelegID" );
					ArtikelBestandsbedingung auftrag = null;

					// Looks for a condition already held for the same document and position, so
					// that a second row adds to its quantity and does not create a duplicate.
					foreach ( ArtikelBestandsbedingung auftragTemp in vorschlag.Aufträge )
						{
						if ( auftragTemp.BelegID == belegID && auftragTemp.BestellungArtikelPositionenID == bapID )
							{
							auftrag = auftragTemp;
							break;
							}
						}

					FenvitoDate lieferfrist2 = null;

					// A second delivery date is read only for Bestellung and AngebotVerkauf rows;
					// for all others it stays null.
					if ( typOrigin == BelegTyp.Bestellung || typOrigin == BelegTyp.AngebotVerkauf )
						lieferfrist2 = res.GetFenvitoDate( "Lieferfrist2" );

					// Without an assignment the open demand is the total minus the called-off
					// quantity. For example, fpMenge 10 and abgerufen 3 at factor 1 give 7.
					if ( werteinheitSollMengeWE == null ) // gibt es keine Sollmenge,
						{
						if ( auftrag == null ) // dann diese hinzufügen falls vorhanden
							auftragSuche = new ArtikelBestandsbedingung( res.GetNullsafeInt( "KundenID" ), res.GetNullsafeInt( "KundenNummer" ), res.GetString( "KundenBezeichnung" ), artikelID, werteinheit - werteinheitSollMenge, res.GetFenvitoDate( "Lieferfrist" ), lieferfrist2, belegID, res.GetInt64( "BelegNummer" ), ( BelegTyp ) res.GetInt32( "BelegTyp" ), res.GetInt32( "BAPID" ) );
						else // ansonsten eine Menge zufügen
							{
							auftrag.ProduktionMenge += werteinheit - werteinheitSollMenge;
							auftrag.Restmenge += werteinheit - werteinheitSollMenge;
							}
						}
					else // ansonsten die richtige Restmenge setzen
						{
						// If more has been called off than assigned, both are subtracted,
						// otherwise only the assigned quantity. For example, menge 10 with 4
						// assigned gives 6 when 2 were called off, and 10-4-5 = 1 when 5 were
						// called off. Any exception in these operations leaves sollMenge null.
						WertEinheit sollMenge = null;
						try
							{
							if ( werteinheitSollMenge > werteinheitSollMengeWE )
								sollMenge = werteinheit - werteinheitSollMengeWE - werteinheitSollMenge;
							else
								sollMenge = werteinheit - werteinheitSollMengeWE;
							}
						catch { }

						if ( auftrag == null ) // dann diese hinzufügen falls vorhanden
							auftragSuche = new ArtikelBestandsbedingung( res.GetNullsafeInt( "kundenID" ), res.GetNullsafeInt( "KundenNummer" ), res.GetString( "KundenBezeichnung" ), artikelID, sollMenge, res.GetFenvitoDate( "lieferfrist" ), lieferfrist2, belegID, res.GetInt64( "BelegNummer" ), ( BelegTyp ) res.GetInt32( "BelegTyp" ), res.GetInt32( "BAPID" ) );
						else // ansonsten eine Menge zufügen
							{
							auftrag.ProduktionMenge += sollMenge;
							auftrag.Restmenge += sollMenge;
							}
						}


					// A chance value is stored only for new conditions and only when offers are
					// being shown.
					if ( angebote && auftragSuche != null )
						auftragSuche.Chance = res.GetNullsafeInt( "chance" );

					// Only Auftrag, AbrufAuftragVerkauf and AngebotVerkauf rows with a positive
					// quantity become new conditions. Conditions built from delegation rows are
					// dropped here, so such a row only counts through an existing matching
					// condition.
					if ( res.GetInt32( "belegtyp" ) == ( Int32 ) BelegTyp.Auftrag ||
							 res.GetInt32( "belegtyp" ) == ( Int32 ) BelegTyp.AbrufAuftragVerkauf ||
							 res.GetInt32( "belegtyp" ) == ( Int32 ) BelegTyp.AngebotVerkauf
					)
						{
						if ( auftragSuche != null && auftragSuche.ProduktionMenge.Wert > 0 )
							vorschlag.Aufträge.Add( auftragSuche );
						}
					}// Ende while

				// Overwrites and transfers the stock data for the articles found through orders,
				// so their Bestand, Verfügt and related fields are filled before netting.
				this.LagerInfoLaden( searchTerm, htPPSVorschläge, dateVon, dateBis, lieferVon, lieferBis, abrufAufträge, abrufBestellungen, true, true );
				}

			// Lagerbestände für Artikel ohne Aufträge prüfen
			if ( alg != PPSArtikelBedarfsAlgorithmus.NurNachAufträgen && !angebote && kunde == null )
				{
				// The outer query reads from a derived table that sums the stock fields of each
				// variant over all its storage places.
				String sqlNachAufträgen = "SELECT ArtikelID, Artikelnummer, ZeichnungsNummer, Bezeichnung1, Bezeichnung2, Minbestand, Reserviert, Maxbestand, Normbestand, Bestand, Bestellt, Verfuegt, LagerplatzID, fpFaktorVKzuPPS, ppsEinheitID";

				if ( anPPS )
					sqlNachAufträgen += ", bPPSArtikelInProduktionsliste";

				sqlNachAufträgen += " FROM (SELECT v.VariantenID AS ArtikelID, v.aArtikelnummer AS Artikelnummer, ba.aZeichnungsnummer AS ZeichnungsNummer, v.aBez AS Bezeichnung1, v.aBeschr AS Bezeichnung2, SUM(lv.fpMinbestand) AS Minbestand, SUM(lv.fpReserviert) AS Reserviert, SUM(lv.fpMaxbestand) AS Maxbestand, SUM(lv.fpNormbestand) AS Normbestand, SUM(lv.fpBestand) AS Bestand, SUM(lv.fpBestellt) AS Bestellt, SUM(lv.fpVerfuegt) AS Verfuegt, ba.fpFaktorVKzuPPS, ba.ppsEinheitID, v.DefaultLagerplatzID AS LagerplatzID";

				if ( anPPS )
					sqlNachAufträgen += ", zu.bPPSArtikelInProduktionsliste ";

				sqlNachAufträgen += " FROM basisartikel ba JOIN varianten v ON ba.BasisArtikelID=v.BasisArtikelID AND v.VariantenID > 1 " +
					" JOIN lagervariante lv ON v.VariantenID=lv.VariantenID JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID JOIN lagerort lo ON lo.LagerortID=lb.LagerortID";

				if ( anPPS )
					sqlNachAufträgen += " LEFT JOIN produktionsartikelzuordnung zu ON zu.VariantenID=v.VariantenID ";

				// Only unlocked areas in unlocked locations count, with area types Normal,
				// Wareneingangslager and Warenausgangslager.
				sqlNachAufträgen += " WHERE lb.bBereichsperre=0 AND lo.bLagerSperre=0 AND ba.eArtikelTyp=" + ( Int32 ) ArtikelTyp.Produktionsartikel +
					" AND lb.eTyp IN (" + LagerTyp.Normal.ID + "," + LagerTyp.Wareneingangslager.ID + "," + LagerTyp.Warenausgangslager.ID + ")";

				if ( !ignoreFilters )
					{
					if ( produktionsartikel != null )
						sqlNachAufträgen += " AND v.variantenID = " + produktionsartikel.ID + " ";

					// The list filter is added on top of a single-article filter, so both must
					// match when both are given.
					if ( produktionsartikelIDs != null && produktionsartikelIDs.Length > 0 )
						{
						sqlNachAufträgen += " AND v.variantenID IN (" + produktionsartikelIDs[0];
						for ( Int32 i = 1; i < produktionsartikelIDs.Length; i++ )
							sqlNachAufträgen += ", " + produktionsartikelIDs[i];

						sqlNachAufträgen += ") ";
						}

					if ( material != null ) //Nur Vorschläge wo der Artikel vorkommt
						{
						sqlNachAufträgen += " AND v.TechnologieID IN (SELECT DISTINCT OberTechnologieID FROM techposmatzuordnung WHERE VariantenID=" + material.ID;

						//will ich Zuordnungen wo der Artikel optional vorkommt
						if ( optMatAusblenden )
							sqlNachAufträgen += " AND eOptionalSelected=0)";
						else
							sqlNachAufträgen += ")";
						}

					// artikelnnummern in kundenartikelzuordnungen ausschließen
					foreach ( KundenArtikelZuordnung kaz in this.KundenArtikelZuordnungen )
						{
						sqlNachAufträgen += " AND v.VariantenID<>" + kaz.ArtikelID;
						}
					}
				else
					sqlNachAufträgen += " AND v.variantenID = " + produktionsartikelID;

				// Filters on free stock (Bestand - Reserviert): below 0 for NullBestand, below
				// Minbestand for MinBestand, and otherwise below Minbestand or below Normbestand.
				// For example, Bestand 10, Reserviert 4, Min 5 and Norm 8 give a free stock of 6,
				// which qualifies only under the last rule, because 6 < 8.
				sqlNachAufträgen += " GROUP BY v.VariantenID) AS table1 WHERE (((Bestand - Reserviert) < ";

				if ( alg == PPSArtikelBedarfsAlgorithmus.NullBestand )
					sqlNachAufträgen += "0))";
				else if ( alg == PPSArtikelBedarfsAlgorithmus.MinBestand )
					sqlNachAufträgen += "Minbestand))";
				else
					sqlNachAufträgen += "Minbestand) OR ((Bestand - Reserviert) < Normbestand))";

				using ( IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx( sqlNachAufträgen ) )
					{
					ArrayList alInVohandenenVorschlägen = new ArrayList();

					while ( reader.Read() )
						{
						Boolean ausgegraut = false;

						if ( anPPS )
							{
							if ( reader.IsDBNull( "bPPSArtikelInProduktionsliste" ) )
								ausgegraut = !ppsArtikelInPL_KW;
							else
								ausgegraut = ( reader.GetInt16( "bPPSArtikelInProduktionsliste" ) == 0 );
							}

						if ( ausgegraut && delegierteAusgrauen )
							continue;

						Int32 artikelID = reader.GetNullsafeInt( "ArtikelID" );

						// neuen Vorschlag nur anlegen, wenn dieser nicht schon in der hash war
						if ( DatensatzToolkit.IsValidID( artikelID ) )
							{
							// Articles already in the table keep their proposal unchanged.
							ProduktionsvorschlagPPS vorschlag = ( ProduktionsvorschlagPPS ) htPPSVorschläge[artikelID];

							if ( vorschlag == null )
								{
								vorschlag = new ProduktionsvorschlagPPS( false );

								// The table entry is added as the last step, so any exception, for
								// example a missing unit, leaves the article out with no partial
								// proposal.
								try
									{
									Decimal faktorVKzuPPS = reader.GetDecimal( "fpFaktorVKzuPPS" );

									vorschlag.SetArtikelEinheit( EinheitenTabelle.GetEinheitByID( reader.GetInt32( "ppsEinheitID" ) ), faktorVKzuPPS );

									vorschlag.ArtikelID = artikelID;
									vorschlag.Artikelnummer = reader.GetString( "Artikelnummer" );
									vorschlag.Zeichnungsnummer = reader.GetString( "ZeichnungsNummer" );
									vorschlag.Bez1 = reader.GetString( "Bezeichnung1" );
									vorschlag.Bez2 = reader.GetString( "Bezeichnung2" );
									// The proposal fields are scaled into PPS units, while
									// LagerInfo keeps the raw values read from the stock tables;
									// netting below uses LagerInfo.
									vorschlag.Verfügt = 0;
									vorschlag.MinBestand = reader.GetDecimal( "Minbestand" ) * faktorVKzuPPS;
									vorschlag.MaxBestand = reader.GetDecimal( "Maxbestand" ) * faktorVKzuPPS;
									vorschlag.Bestand = reader.GetDecimal( "Bestand" ) * faktorVKzuPPS;
									vorschlag.Bestellt = reader.GetDecimal( "Bestellt" ) * faktorVKzuPPS;
									vorschlag.NormBestand = reader.GetDecimal( "Normbestand" ) * faktorVKzuPPS;
									vorschlag.Reserviert = reader.GetDecimal( "Reserviert" ) * faktorVKzuPPS;
									vorschlag.Ausgegraut = ausgegraut;
									vorschlag.LagerInfo = new LagerInfo();
									vorschlag.LagerInfo.Bestand = reader.GetDecimal( "Bestand" );
									vorschlag.LagerInfo.Bestellt = reader.GetDecimal( "Bestellt" );
									vorschlag.LagerInfo.Verfügt = reader.GetDecimal( "Verfuegt" );
									vorschlag.LagerInfo.Min = reader.GetDecimal( "Minbestand" );
									vorschlag.LagerInfo.Max = reader.GetDecimal( "Maxbestand" );
									vorschlag.LagerInfo.Norm = reader.GetDecimal( "Normbestand" );
									vorschlag.LagerInfo.Reserviert = reader.GetDecimal( "Reserviert" );

									// A NULL place falls back to the default store, while a
									// non-NULL but invalid ID leaves Lager unset.
									if ( !reader.IsDBNull( "LagerplatzID" ) )
										{
										Int32 lagerID = reader.GetNullsafeInt( "LagerplatzID" );
										if ( DatensatzToolkit.IsValidID( lagerID ) )
											vorschlag.Lager = LagerManager.GetLagerPlatz( lagerID );
										}
									else
										vorschlag.Lager = LagerEinrichtung.GetEinrichtung().Standardlager;

									// Adds a placeholder condition with zero quantity and no
									// document, so every stock-only proposal has exactly one
									// condition.
									ArtikelBestandsbedingung auftragSuche = new ArtikelBestandsbedingung( 0, 0, null, artikelID, new WertEinheit( 0, vorschlag.PPSEinheit ), null, null, 0, 0, BelegTyp.Auftrag, 0 );
									vorschlag.PPSArtikelBedarfsAlgorithmus = alg;
									vorschlag.Aufträge.Add( auftragSuche );
									alInVohandenenVorschlägen.Add( artikelID );
									htPPSVorschläge.Add( artikelID, vorschlag );
									}
								catch
									{
									} // nicht hinzufügen wenn keine einheit vorhanden
								}
							}
						} //while
					}
				}

			// Without overwrite, only proposals whose LagerInfo is still null are selected, and
			// with the transfer flag off the loaded stock is not copied into the proposal fields.
			// The final loop in LagerInfoLaden still gives each proposal a LagerInfo.
			this.LagerInfoLaden( htPPSVorschläge.Keys, htPPSVorschläge, dateVon, dateBis, lieferVon, lieferBis, abrufAufträge, abrufBestellungen, false, false );

			// Netting works from raw stock plus ordered quantity and reduces it by the reserve the
			// algorithm requires: max(Norm, Min) for NormBestand and Min for MinBestand. The
			// result is converted into PPS units and used up condition by condition.
			foreach ( DictionaryEntry entrypvItem in htPPSVorschläge )
				{
				ProduktionsvorschlagPPS vorschlag = ( ProduktionsvorschlagPPS ) entrypvItem.Value;
				Einheit einheit = vorschlag.PPSEinheit;
				LagerInfo lagerDaten = null;

				if ( vorschlag.LagerInfo != null )
					lagerDaten = vorschlag.LagerInfo;

				if ( lagerDaten != null )
					{
					// Algorithmus
					Decimal menge = lagerDaten.Bestand + lagerDaten.Bestellt;

					if ( alg == PPSArtikelBedarfsAlgorithmus.NormBestand )
						menge -= Math.Max( lagerDaten.Norm, lagerDaten.Min );

					if ( alg == PPSArtikelBedarfsAlgorithmus.MinBestand )
						menge -= lagerDaten.Min;

					// The converted value becomes NettoBestand and also the running remainder that
					// the conditions consume.
					WertEinheit werteinheit = new WertEinheit( vorschlag.VkEinheitZuPpsEinheit( menge ), einheit );
					vorschlag.NettoBestand = new WertEinheit( werteinheit.Wert, einheit ); // da das NettoBestand immer ppsEinheit hat

					vorschlag.ProduktionMenge = new WertEinheit( 0, einheit );

					foreach ( ArtikelBestandsbedingung ab in vorschlag.Aufträge )
						{
						FenvitoDate lieferfrist2 = null;

						// When the remaining stock covers a condition, the condition consumes it;
						// otherwise the uncovered part goes into ProduktionMenge. For example, a
						// remainder of 8 with conditions 5 and 6 leaves 3 after the first; the
						// second adds 6-3 = 3 and sets the remainder to 0.
						if ( werteinheit >= ab.ProduktionMenge )
							werteinheit -= ab.ProduktionMenge;
						else
							{
							// A negative remainder, a shortfall below the required reserve, is
							// added once as production demand unless the algorithm is order-only.
							if ( werteinheit.Wert <= 0 && alg != PPSArtikelBedarfsAlgorithmus.NurNachAufträgen )
								{
								WertEinheit fehlmenge = new WertEinheit( -werteinheit.Wert, werteinheit.AktEinheit );
								vorschlag.ProduktionMenge += fehlmenge;
								werteinheit.Wert = 0;
								}

							// Placeholder conditions with zero quantity add nothing.
							if ( ab.ProduktionMenge.Wert == 0 )
								continue;

							if ( lieferfrist2 == null )
								lieferfrist2 = FenvitoDate.From(ab.Lieferfrist);

							// die kleinere lieferfrist mitnehmen
							if ( lieferfrist2 != null && ab.Lieferfrist != null &&
								 ab.Lieferfrist.Date < lieferfrist2.Date )
								lieferfrist2 = FenvitoDate.From(ab.Lieferfrist);

							if ( ab.ProduktionMenge != null )
								{
								vorschlag.ProduktionMenge += ab.ProduktionMenge - werteinheit;

								werteinheit.Wert = 0;
								}
							}
						}
					}
				}

			// Alle Vorschläge aufgrund des faktors neuberechnen

			List<ProduktionsvorschlagPPS> ppsVorschläge = new List<ProduktionsvorschlagPPS>();

			foreach ( Object obj in htPPSVorschläge.Keys )
				{
				ProduktionsvorschlagPPS list = ( ProduktionsvorschlagPPS ) htPPSVorschläge[obj];
				ppsVorschläge.Add( list );
				}

			// Reads non-archived manufacturing orders of type 1 whose original technology equals
			// the variant's technology, using only top-level positions and leaving out finished
			// orders. Sorting by variant lets consecutive rows reuse the same proposal.
			if ( ppsVorschläge.Count > 0 )
				{
				SQL =
				"SELECT v.VariantenID, ba.ppsEinheitID, fe.fpSollMenge AS FASollMenge, fe.fpSollMengeWE AS FASollMengeWE, fe.fpZusatzMenge AS FAZusatzMenge, fe.fpZusatzMengeWE AS FAZusatzMengeWE, fe.eStatus, fap.fpEingelagert, fap.fpEingelagertWE " +
				"FROM varianten v JOIN fertigungsauftrag fe ON fe.barchiv=0 AND v.TechnologieID = fe.OriginalTechnologieID AND fe.bFertigungsauftragTyp = 1 " +
				"JOIN fertigungsauftragsposition fap ON fap.barchiv=0 AND (fap.oberpositionID IS NULL) AND fe.AuftragID = fap.AuftragID " +
				"JOIN Basisartikel ba ON v.BasisartikelID = ba.BasisartikelID " +
				"WHERE v.VariantenID IN (" + ppsVorschläge[0].ArtikelID;

				for ( Int32 i = 1; i < ppsVorschläge.Count; i++ )
					SQL += ", " + ppsVorschläge[i].ArtikelID;

				SQL += ") AND NOT (fe.eStatus =" + ( Int32 ) FertigungsauftragStatus.Abgeschlossen + ") ORDER BY VariantenID";

				using ( IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx( SQL ) )
					{
					Int32 currentArtikelID = 0;
					ProduktionsvorschlagPPS vorschlagItemAktuell = null;

					while ( reader.Read() )
						{
						Int32 artikelID = reader.GetInt32( "VariantenID" );

						// The linear search through the list runs only when the variant changes
						// from the previous row.
						if ( currentArtikelID != artikelID || vorschlagItemAktuell == null )
							{
							for ( Int32 iIndex = 0; iIndex < ppsVorschläge.Count; iIndex++ )
								{
								if ( ppsVorschläge[iIndex].ArtikelID == artikelID )
									{
									currentArtikelID = artikelID;
									vorschlagItemAktuell = ppsVorschläge[iIndex];
									break;
									}
								}
							}

						if ( vorschlagItemAktuell != null )
							{
							// Each in-production total starts at zero in the unit read from the
							// row.
							if ( vorschlagItemAktuell.InProduktion == null )
								vorschlagItemAktuell.InProduktion = new WertEinheit( 0, EinheitenTabelle.GetEinheitByID( reader.GetInt32( "ppsEinheitID" ) ) );
							if ( vorschlagItemAktuell.InProduktionEingesteuert == null )
								vorschlagItemAktuell.InProduktionEingesteuert = new WertEinheit( 0, EinheitenTabelle.GetEinheitByID( reader.GetInt32( "ppsEinheitID" ) ) );

							#region Bedarf aus FA
							// The open quantity of an order is its target quantity plus its extra
							// quantity, unless ZUSATZ_IGNORIEREN is set, minus what has already
							// been stored when the unit categories match. For example, 100 + 10 -
							// 30 gives 80, or 70 when the extra quantity is ignored.
							WertEinheit werteinheit = WE.GetWertEinheit( reader, "FASollMenge" );

							if ( !zusatzIgnorieren )
								werteinheit += WE.GetWertEinheit( reader, "FAZusatzMenge" );

							WertEinheit tempEingelagert = WE.GetWertEinheit( reader, "fpEingelagert" );
							if ( tempEingelagert != null && werteinheit.AktEinheit.Kategorie == vorschlagItemAktuell.InProduktion.AktEinheit.Kategorie )
								werteinheit -= tempEingelagert;

							if ( werteinheit != null && werteinheit.Wert > 0 )
								{
								Int32 statusItemFA = reader.GetInt32( "eStatus" );
								// Only quantities of the same unit category are added; orders in
								// status Eingesteuert are also added to a separate total.
								if ( werteinheit.AktEinheit.Kategorie == vorschlagItemAktuell.InProduktion.AktEinheit.Kategorie )
									vorschlagItemAktuell.InProduktion += werteinheit;

								//wenn FA schon eingesteuert vorhanden ist
								if ( statusItemFA == ( Int32 ) FertigungsauftragStatus.Eingesteuert && werteinheit.AktEinheit.Kategorie == vorschlagItemAktuell.InProduktion.AktEinheit.Kategorie )
									vorschlagItemAktuell.InProduktionEingesteuert += werteinheit;
								}
							#endregion
							}
						}
					}
				}

			// Walks backwards so that RemoveAt does not shift the entries still to visit. A
			// removed proposal is still adjusted below but is not returned.
			for ( Int32 i = ppsVorschläge.Count - 1; i >= 0; i-- )
				{
				ProduktionsvorschlagPPS vorschlagItemAktuell = ppsVorschläge[i];

				// wenn die menge null ist wird eine 0 einheit gesetzt
				if ( vorschlagItemAktuell.InProduktion == null )
					vorschlagItemAktuell.InProduktion = new WertEinheit( 0, vorschlagItemAktuell.ProduktionMenge.AktEinheit );

				if ( vorschlagItemAktuell.InProduktionEingesteuert == null )
					vorschlagItemAktuell.InProduktionEingesteuert = new WertEinheit( 0, vorschlagItemAktuell.ProduktionMenge.AktEinheit );

				// result = (verfügt + reserviert) - in produktion - netto bestand
				vorschlagItemAktuell.ProduktionMenge = new WertEinheit( vorschlagItemAktuell.Verfügt + vorschlagItemAktuell.Reserviert, vorschlagItemAktuell.ProduktionMenge.AktEinheit )
					- vorschlagItemAktuell.InProduktion - vorschlagItemAktuell.NettoBestand;

				// Proposals with nothing left to produce are removed.
				if ( vorschlagItemAktuell.ProduktionMenge.Wert <= 0 )
					ppsVorschläge.RemoveAt( i );

				// Sums the remaining quantities of all conditions so the part of the demand that
				// no document covers can be found.
				WertEinheit restMenge = new WertEinheit( 0, vorschlagItemAktuell.ProduktionMenge.AktEinheit );

				foreach ( ArtikelBestandsbedingung auftragTemp in vorschlagItemAktuell.Aufträge )
					{
					if ( auftragTemp.Restmenge != null )
						restMenge += auftragTemp.Restmenge;
					}

				// wenn noch mehr menge übrig ist diese als 0 Beleg zufügen
				WertEinheit resterMenge = vorschlagItemAktuell.ProduktionMenge - restMenge;
				// Any quantity not covered by a document is added as a document-less condition.
				// For example, ProduktionMenge 10 against a condition total of 6 adds an entry of
				// 4.
				if ( resterMenge.Wert > 0 )
					vorschlagItemAktuell.Aufträge.Add( new ArtikelBestandsbedingung( 0, 0, null, vorschlagItemAktuell.ArtikelID, resterMenge, null, null, 0, 0, BelegTyp.Auftrag, 0 ) );

				// A new value, so reducing it below does not change ProduktionMenge.
				WertEinheit tempreduzierung = new WertEinheit( vorschlagItemAktuell.ProduktionMenge.Wert, vorschlagItemAktuell.ProduktionMenge.AktEinheit );

				// von hinten nach vorne, da die vorschlagsmenge von hinten geholt wird
				for ( Int32 i2 = vorschlagItemAktuell.Aufträge.Count - 1; i2 >= 0; i2-- )
					{
					ArtikelBestandsbedingung ab = vorschlagItemAktuell.Aufträge[i2];
					// From the last condition backwards, conditions that fit the budget keep their
					// remaining quantity. The first that does not fit is cut down to what is left
					// of the budget, and any earlier one drops to 0 and is removed. For example, a
					// budget of 10 against 4, 3 and 5, seen from the end, keeps 4 and 3, cuts 5 to
					// 3 and removes any earlier condition.
					if ( tempreduzierung >= ab.Restmenge )
						tempreduzierung -= ab.Restmenge;
					else
						{
						ab.Restmenge -= ( ab.Restmenge - tempreduzierung );
						tempreduzierung.Wert = 0;
						if ( ab.Restmenge.Wert == 0 )
							{
							vorschlagItemAktuell.Aufträge.RemoveAt( i2 );
							}
						}
					}
				}

			// Only the first condition of a proposal that has no document and a positive quantity
			// is resolved, since the break after it ends the search for that proposal.
			if ( bgBelegZuordnung )
				{
				// alle liste durchlaufen
				foreach ( ProduktionsvorschlagPPS ppsItem in ppsVorschläge )
					{
					SortedList<Int32, Int32> currentFAs = new SortedList<int, int>();
					SortedList<Int32, Int32> remainingFAs = new SortedList<Int32, Int32>();
					SortedList<Int32, Int32> tempFAs = new SortedList<int, int>();

					foreach ( ArtikelBestandsbedingung fertigungsauftragItem in ppsItem.Aufträge )
						{
						if ( fertigungsauftragItem.BelegID == 0 && //nur aufträge die keinen Beleg haben
							fertigungsauftragItem.ProduktionMenge != null &&
							fertigungsauftragItem.ProduktionMenge.Wert > 0 )
							{
							// Finds manufacturing orders with planning rows of type 3 for the
							// article that have a material position, together with their root
							// order and the root of that root, limited to status below 6.
							String q = @"SELECT fa.auftragid,fa.root,fa2.root AS rootroot FROM lagerplanung lp JOIN fertigungsauftrag fa ON fa.auftragid=lp.fertigungsauftragid AND lp.variantenid=" + fertigungsauftragItem.ArtikelID + @" AND lp.matposid IS NOT NULL AND lp.eplanungstyp=3 AND fa.estatus<6 LEFT JOIN fertigungsauftrag fa2 ON fa2.auftragid=fa.root AND fa2.estatus<6";
							//ich suche alle Fertigungsaufträge die den Mat-artikel verbrauchen

							using ( IDataReaderEx rdr = User.Current.Datenbankverbindung.getResultReaderEx( q ) )
								{
								while ( rdr.Read() )
									{
									Int32 FAID = rdr.GetNullsafeInt( "auftragid" );
									Int32 uaFAID = rdr.GetNullsafeInt( "root" );
									Int32 uaFAIDFromUaFAID = rdr.GetNullsafeInt( "rootroot" );
									// Both hops are cached in SortedListOberFAs, so later
									// proposals can resolve the same chain without a query.
									if ( !SortedListOberFAs.ContainsKey( FAID ) )
										SortedListOberFAs.Add( FAID, uaFAID );

									if ( uaFAID != 0 && !SortedListOberFAs.ContainsKey( uaFAID ) )
										SortedListOberFAs.Add( uaFAID, uaFAIDFromUaFAID );

									// An order without a root is itself top-level, and a root
									// without a further root is top-level. Anything deeper is kept
									// in remainingFAs to be resolved later.
									if ( uaFAID == 0 )
										{
										if ( !currentFAs.ContainsKey( FAID ) )
											currentFAs.Add( FAID, FAID );
										}
									else if ( uaFAIDFromUaFAID == 0 )
										{
										if ( !currentFAs.ContainsKey( uaFAID ) )
											currentFAs.Add( uaFAID, uaFAID );
										}
									else if ( !remainingFAs.ContainsKey( uaFAIDFromUaFAID ) )
										remainingFAs.Add( uaFAIDFromUaFAID, uaFAIDFromUaFAID );
									}
								}

							// Entries whose ID is already in the parent map are resolved through
							// HauptAuftragID and removed. Walking backwards keeps RemoveAt from
							// skipping entries.
							for ( Int32 iIndexFertigungsaufträge = remainingFAs.Count - 1; iIndexFertigungsaufträge >= 0; iIndexFertigungsaufträge-- ) //Wenn Hauptauftrag schon in liste, nicht mehr wiederholen
								{
								if ( SortedListOberFAs.ContainsKey( remainingFAs.Values[iIndexFertigungsaufträge] ) )
									{
									Int32 hauptAufträgeFAID = this.HauptAuftragID( remainingFAs.Values[iIndexFertigungsaufträge], SortedListOberFAs );
									if ( hauptAufträgeFAID > 0 && !currentFAs.ContainsKey( hauptAufträgeFAID ) )
										currentFAs.Add( hauptAufträgeFAID, hauptAufträgeFAID );

									remainingFAs.RemoveAt( iIndexFertigungsaufträge );
									}
								}

							// noch nicht gefundene hauptaufträge weiter nach oben suchen
							while ( remainingFAs.Count > 0 )
								{
								tempFAs = remainingFAs;
								remainingFAs = new SortedList<int, int>();

								String sFAs = "";
								for ( Int32 iTempFAs = 0; iTempFAs < tempFAs.Count; iTempFAs++ )
									{
									sFAs += "," + tempFAs.Values[iTempFAs];

									// bei 500 werten das sql absetzen
									if ( iTempFAs == tempFAs.Count - 1 || iTempFAs % 500 == 499 )
										{
										using ( IDataReaderEx rdr = User.Current.Datenbankverbindung.getResultReaderEx( "SELECT auftragid,root FROM fertigungsauftrag WHERE auftragid IN (" + sFAs.Substring( 1 ) + ") AND estatus<6" ) )
											{
											while ( rdr.Read() )
												{
												Int32 FAID = rdr.GetNullsafeInt( "auftragid" );
												Int32 uaFAID = rdr.GetNullsafeInt( "root" );
												if ( !SortedListOberFAs.ContainsKey( FAID ) )
													SortedListOberFAs.Add( FAID, uaFAID );

												if ( uaFAID == 0 )
													{
													if ( !currentFAs.ContainsKey( FAID ) )
														currentFAs.Add( FAID, FAID );
													}
												else if ( !remainingFAs.ContainsKey( uaFAID ) )
													remainingFAs.Add( uaFAID, uaFAID );
												}
											}

										sFAs = "";//reset
										}
									}

								for ( Int32 iIndexFertigungsaufträge = remainingFAs.Count - 1; iIndexFertigungsaufträge >= 0; iIndexFertigungsaufträge-- ) //Wenn Hauptauftrag schon in liste, nicht mehr wiederholen
									{
									if ( SortedListOberFAs.ContainsKey( remainingFAs.Values[iIndexFertigungsaufträge] ) )
										{
										Int32 hauptAufträgeFAID = this.HauptAuftragID( remainingFAs.Values[iIndexFertigungsaufträge], SortedListOberFAs );
										if ( hauptAufträgeFAID > 0 && !currentFAs.ContainsKey( hauptAufträgeFAID ) )
											currentFAs.Add( hauptAufträgeFAID, hauptAufträgeFAID );

										remainingFAs.RemoveAt( iIndexFertigungsaufträge );
										}
									}
								}

							if ( currentFAs.Count > 0 )
								{
								// infos besorgen
								this.BaugruppenBelegZuordnungErmitteln( currentFAs.Values, feBelegZuordnungen, out ppsItem.BgBelegBezeichner, out ppsItem.BgKundenBezeichner );
								}
							break;
							}
						}
					}
				}
			return ppsVorschläge;
			} // Methode

		/// <summary>
		/// Collects the document labels and customer names linked to the given top-level orders.
		/// Orders already in the cache are answered from it; the others are read in batches of 500
		/// and stored. Repeats are removed and the results are joined in sorted order, for example
		/// "A1, B2", or an empty string when nothing is found.
		/// </summary>
		private void BaugruppenBelegZuordnungErmitteln( IList<Int32> faids, SortedList<Int32, Textdaten> bgBelegZuordnungen, out String belege, out String kunden )
			{
			SortedList<String, Int32> belegList = new SortedList<String, Int32>();
			SortedList<String, Int32> kundenList = new SortedList<String, Int32>();
			List<Int32> remainingFaids = new List<Int32>();

			Textdaten obj;

			//cachen
			foreach ( Int32 id in faids )
				{
				if ( bgBelegZuordnungen.TryGetValue( id, out obj ) )
					{
					foreach ( String beleg in obj.Belege )
						{
						if ( !belegList.ContainsKey( beleg ) )
							belegList.Add( beleg, 0 );
						}

					foreach ( String kunde in obj.Kunden )
						{
						if ( !kundenList.ContainsKey( kunde ) )
							kundenList.Add( kunde, 0 );
						}
					}
				else
					remainingFaids.Add( id );
				}

			#region SQL

			// neu lesen
			if ( remainingFaids.Count > 0 )
				{
				String s = "";

				for ( Int32 i = 0; i < remainingFaids.Count; i++ )
					{
					s = s + "," + remainingFaids[i];

					// Each ID gets an empty cache entry before its query, so an order with no
					// linked documents is cached as empty and is not queried again.
					if ( !bgBelegZuordnungen.TryGetValue( remainingFaids[i], out obj ) )
						{
						obj = new Textdaten();
						bgBelegZuordnungen.Add( remainingFaids[i], obj );
						}

					if ( i == remainingFaids.Count - 1 || i % 500 == 499 ) // oder nach 500 die abfrage schon starten
						{
						using ( IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx( "SELECT DISTINCT bz.feauftragid, b.belegnummer, b.belegtyp, b.alieferantenbez FROM feAuftragBelegZuordnung bz JOIN einkaufbeleg b ON bz.wawibelegID=b.belegid WHERE bz.feauftragid IN (" + s.Substring( 1 ) + ") ORDER BY bz.feauftragid" ) )
							{
							while ( reader.Read() )
								{
								Int32 fiid = reader.GetInt32( "feauftragid" );
								String kunde = reader.GetNullsafeString( "alieferantenbez" );
								// The label is the translated short code of the document type
								// followed by the document number.
								String beleg = WindowsControlLibrary.Globalization.Sprachtools.Translate( WindowsControlLibrary.Belege.BelegeToolkit.BelegTypKurzzeichen( ( WindowsControlLibrary.Belege.BelegTyp ) reader.GetInt32( "belegtyp" ) ) ) + reader.GetInt64( "belegnummer" );

								if ( bgBelegZuordnungen.TryGetValue( fiid, out obj ) )
									{
									obj.Kunden.Add( kunde );
									obj.Belege.Add( beleg );

									// doppelte rausfiltern
									if ( !belegList.ContainsKey( beleg ) )
										belegList.Add( beleg, 0 );

									if ( !kundenList.ContainsKey( kunde ) )
										kundenList.Add( kunde, 0 );
									}
								}
							}
						s = "";
						}
					}
				}


			#endregion


			belege = "";
			foreach ( String beleg in belegList.Keys )
				belege += ", " + beleg;

			kunden = "";
			foreach ( String kunde in kundenList.Keys )
				kunden += ", " + kunde;

			// Removes the leading ", " that the join loop writes before the first entry.
			if ( belege.Length > 2 )
				belege = belege.Substring( 2 );

			if ( kunden.Length > 2 )
				kunden = kunden.Substring( 2 );
			}

		/// <summary>
		/// Follows the parent map until it reaches an order whose parent is 0 and returns that
		/// order. It returns -1 as soon as an ID on the way is not in the map. For example, with
		/// {7→3, 3→0}, asking for 7 returns 3.
		/// </summary>
		private Int32 HauptAuftragID( Int32 uaID, SortedList<Int32, Int32> elternFA )
			{
			if ( !elternFA.ContainsKey( uaID ) ) return -1;
			Int32 uaFAID = elternFA[uaID];

			if ( uaFAID != 0 )
				return HauptAuftragID( uaFAID, elternFA );
			return uaID;
			}

		#region HilfsMethoden

		/// <summary>
		/// Loads stock figures for the listed variants in batches of 150. When the call-off flags
		/// are not set it removes call-off quantities, optionally copies the figures into the
		/// proposals, and with any date filter replaces Verfügt by the reservations inside the date
		/// range. Any proposal that was marked but had no such reservation ends with Verfügt 0, and
		/// every proposal ends with a LagerInfo.
		/// </summary>
		private void LagerInfoLaden( ICollection alVariantenIDs, Hashtable htPPSVorschläge, FenvitoDate dateVon, FenvitoDate dateBis, FenvitoDate lieferVon, FenvitoDate lieferBis, Boolean mitAbrufAufträgen, Boolean mitAbrufBestellungen, Boolean lagerInfoÜberschreiben, Boolean lagerInfoInVorschlagÜbertragen )
			{
			ArrayList alInVorschlagEinfügen = new ArrayList();

			// A variant is loaded only if it has a proposal and either overwriting is allowed or
			// it has no LagerInfo yet.
			foreach ( Int32 varianten_ID in alVariantenIDs )
				if ( htPPSVorschläge.ContainsKey( varianten_ID ) && ( lagerInfoÜberschreiben || ( ( ProduktionsvorschlagPPS ) htPPSVorschläge[varianten_ID] ).LagerInfo == null ) )
					alInVorschlagEinfügen.Add( varianten_ID );

			// Markers are cleared first, so only variants transferred in this call can be set to
			// zero in the final loop.
			foreach ( ProduktionsvorschlagPPS ppsVorschlag in htPPSVorschläge.Values )
				ppsVorschlag.TemporärMarkiert = false;

			Int32 ABRUFLIMIT = 150;
			Int32 i = 0;
			String VariantenIDs = "";
			ProduktionsvorschlagPPS vorschlag = null;
			LagerInfo lagerInfo = null;
			String SQL;

			for ( Int32 j = 0; j < alInVorschlagEinfügen.Count; j++ )
				{
				VariantenIDs += "," + ( Int32 ) alInVorschlagEinfügen[j];
				i++;
				// Sends a batch when 150 IDs have been collected or the last ID is reached.
				if ( i == ABRUFLIMIT || j == alInVorschlagEinfügen.Count - 1 )
					{
					VariantenIDs = VariantenIDs.Substring( 1 );

					Dictionary<Int32, LagerInfo> vlagerInfo = WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.GetLagerInfo( VariantenIDs );

					// When a call-off type is not to be counted, its planned quantities are
					// subtracted from Verfügt (call-off orders) or Bestellt (call-off purchase
					// orders).
					if ( !mitAbrufAufträgen || !mitAbrufBestellungen )
						{
						SQL =
						"SELECT lp.VariantenID, SUM(lp.fpMenge) AS menge, b.BelegTyp " +
						"FROM lagerplanung lp JOIN einkaufbeleg b ON lp.WaWiBelegID = b.BelegID AND lp.VariantenID IN(" + VariantenIDs + ") " +
						"AND (b.BelegTyp = " + ( Int32 ) BelegTyp.AbrufAuftragVerkauf + " OR b.BelegTyp = " + ( Int32 ) BelegTyp.AbrufBestellung + ") " +
						"GROUP BY lp.VariantenID, b.BelegTyp";

						using ( IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx( SQL ) )
							{
							while ( reader.Read() )
								{
								if ( ( lagerInfo = vlagerInfo[reader.GetInt32( "VariantenID" )] ) != null )
									{
									if ( !mitAbrufAufträgen && reader.GetInt32( "BelegTyp" ) == ( Int32 ) BelegTyp.AbrufAuftragVerkauf ) //Nur normale Aufträge reservieren
										lagerInfo.Verfügt -= reader.GetDecimal( "menge" );
									if ( !mitAbrufBestellungen && reader.GetInt32( "BelegTyp" ) == ( Int32 ) BelegTyp.AbrufBestellung )
										lagerInfo.Bestellt -= reader.GetDecimal( "menge" );
									}
								}
							}
						}

					// When a date filter is set, transferred proposals are marked, so that their
					// Verfügt is cleared at the end unless the date-limited query below finds
					// reservations for them.
					if ( lagerInfoInVorschlagÜbertragen )
						{
						foreach ( Int32 protokollItemArtikelID in vlagerInfo.Keys )
							{
							vorschlag = ( ProduktionsvorschlagPPS ) htPPSVorschläge[protokollItemArtikelID];
							if ( vorschlag != null )
								{
								lagerInfo = vlagerInfo[protokollItemArtikelID];
								vorschlag.LagerInfo = lagerInfo;
								vorschlag.Bestellt = lagerInfo.Bestellt * vorschlag.FaktorVkZuPPS;
								vorschlag.Verfügt = lagerInfo.Verfügt * vorschlag.FaktorVkZuPPS;
								vorschlag.Reserviert = lagerInfo.Reserviert * vorschlag.FaktorVkZuPPS;
								vorschlag.Bestand = lagerInfo.Bestand * vorschlag.FaktorVkZuPPS;
								vorschlag.MinBestand = lagerInfo.Min * vorschlag.FaktorVkZuPPS;
								vorschlag.MaxBestand = lagerInfo.Max * vorschlag.FaktorVkZuPPS;
								vorschlag.NormBestand = lagerInfo.Norm * vorschlag.FaktorVkZuPPS;

								if ( lieferBis != null || lieferVon != null || dateBis != null || dateVon != null )
									vorschlag.TemporärMarkiert = true;
								}
							}
						}

					// Zeitlich reservierte, aber noch nicht abgerufene Mengen auslesen
					if ( lieferBis != null || lieferVon != null || dateBis != null || dateVon != null )
						{
						SQL =
						"SELECT plan.VariantenID,SUM(plan.fpMenge) AS Verfuegt " +
						"FROM lagerplanung plan JOIN lagerplatz platz ON plan.LagerplatzID=platz.LagerplatzID AND plan.ePlanungsTyp=2 AND plan.VariantenID IN (" + VariantenIDs + ") " +
						"JOIN einkaufbeleg b ON plan.WaWiBelegID = b.BelegID AND plan.VariantenID AND " +
						"(b.BelegTyp= " + ( Int32 ) BelegTyp.Auftrag + ( mitAbrufAufträgen ? " OR b.BelegTyp= " + ( Int32 ) BelegTyp.AbrufAuftragVerkauf : "" ) + ") JOIN " +
						"bestellungartikelpositionen p ON p.BestellungArtikelPositionenID=plan.WaWiBelegPosID AND b.BelegID=p.BestellungID AND p.ArtikelID=plan.VariantenID";

						if ( dateVon != null )
							SQL += " AND b.dateAusgang>=" + DbTools.DateToDBValue( dateVon.Date );
						if ( dateBis != null )
							SQL += " AND b.dateAusgang<=" + DbTools.DateToDBValue( dateBis.Date );

						if ( lieferVon != null )
							SQL += " AND p.dateLieferfrist>=" + DbTools.DateToDBValue( lieferVon.Date );
						if ( lieferBis != null )
							SQL += " AND p.dateLieferfrist<=" + DbTools.DateToDBValue( lieferBis.Date );

						SQL += " GROUP BY plan.VariantenID";

						using ( IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx( SQL ) )
							{
							while ( reader.Read() )
								{
								if ( ( vorschlag = ( ProduktionsvorschlagPPS ) htPPSVorschläge[reader.GetInt32( "VariantenID" )] ) != null )
									{
									vorschlag.Verfügt = reader.GetDecimal( "Verfuegt" ) * vorschlag.FaktorVkZuPPS;
									vorschlag.TemporärMarkiert = false;
									}
								}
							}
						}

					// Resets the counter and the ID list for the next batch.
					i = 0;
					VariantenIDs = ""; //ABRUFLIMIT und IN vorbereiten
					}
				}

			// Marked proposals had no reservation in the date range, so their Verfügt becomes 0;
			// proposals without stock data get an empty LagerInfo, so later code can read it.
			foreach ( ProduktionsvorschlagPPS vorschlag1 in htPPSVorschläge.Values )
				{
				if ( vorschlag1.TemporärMarkiert )
					{
					vorschlag1.TemporärMarkiert = false;
					vorschlag1.Verfügt = 0;  //Allen Artikeln die nicht im Verfügt vorkommen den Lagerverfügt Bestand auf 0 setzen
					}
				if ( vorschlag1.LagerInfo == null )
					vorschlag1.LagerInfo = new LagerInfo();
				}
			}

		#endregion
		}
	}
