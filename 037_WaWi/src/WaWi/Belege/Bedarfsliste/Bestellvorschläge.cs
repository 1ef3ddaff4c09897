/*
 * Builds the purchase suggestion list for the current user from several database sources and
 * returns the merged, quantity-checked result. BestellvorschlägeLaden is the only public method:
 * it first copies its options into instance fields that every private loader reads, then runs the
 * loaders in a fixed order. The loaders either add Einkaufsvorschlag objects to a shared working
 * list or enrich entries that are already there. Entries are merged per article and storage place,
 * or per article alone when lagersplitten is off (key lagerplatzdummy). Stock figures are then
 * summed in, order quantities computed, stored permanent suggestions offset, and supplier names
 * and currencies filled.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using CallaTia;
using EinheitID = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.Enun;

namespace WaWi.Belege.Bedarfsliste {
	/// <summary>
	/// Holds the options of the current run in instance fields, so the private loaders only give
	/// correct results when called through BestellvorschlägeLaden, which sets those fields first.
	/// </summary>
	public class Bestellvorschläge {
		/// <summary>
		/// Caches the shortest supplier lead time in days per VariantenID for one run, so
		/// GetVorlaufZeitLieferantenartikel queries the database at most once per variant;
		/// BestellvorschlägeLaden clears it at the start.
		/// </summary>
		private SortedList<int, decimal> vorlaufzeitLieferantenartikel = new SortedList<int, decimal>();
		private class EinkaufsvorschlägeListe : List<Einkaufsvorschlag> { }

		/// <summary>
		/// Copied onto every suggestion created in this class, so each one computes its proposed
		/// order quantity with the algorithm the caller chose.
		/// </summary>
		private ArtikelBedarfsAlgorithmus ArtikelBedarfsAlgorithmus;

		#region SELBSTGEMACHTE PROPERTYS
		/// <summary>
		/// DateTime.MinValue marks "not fetched yet"; the value is not reset by
		/// BestellvorschlägeLaden, so one instance keeps the first fetched date for all later runs.
		/// </summary>
		private DateTime aktDatum = DateTime.MinValue;

		/// <summary>
		/// Takes today's date from the database connection on first use, so the delivery horizon
		/// checks in the loaders compare against the database date rather than the local clock.
		/// </summary>
		private DateTime AktDatum {
			get {
				if (aktDatum == DateTime.MinValue)
					aktDatum = User.Current.Datenbankverbindung.GetDate();

				return aktDatum;
			}
		}
		#endregion

		#region ÖFFENTLICHE METHODEN
		/// <summary>
		/// Runs the pipeline in order: permanent suggestions, stock planning, stock below
		/// threshold, direct items and direct material, production quantities, stock totals,
		/// quantity calculation, offsetting against permanent suggestions, then supplier data.
		/// TageVorVorlauf of -1 turns off the delivery horizon filter; ArtID of 0 means all
		/// articles, otherwise only that variant. The return value holds the permanent suggestions
		/// plus every computed suggestion with a positive order quantity.
		/// </summary>
		public ICollection BestellvorschlägeLaden(ArtikelBedarfsAlgorithmus Alg, bool MitAbrufAufträgen, bool MitAbrufBestellungen, bool StücklistenAnzeigen, bool DirektArtikelAnzeigen, bool ArtikelOhneLagerpflege, bool ProduktionsartikelAnzeigen, bool LBSanzeigen, bool DelegierteAusblenden, bool MitBestandsLimit, bool NurCartikelanzeigen, Kategorie AusgewählteKategorie, int TageVorVorlauf, int ArtID, bool IstLSB, int Lagerplanungid, string Suchstring, bool Lagersplitten) {
			// Emptying the lead-time cache makes supplier lead times reflect the data of this run
			// rather than of an earlier call on the same instance.
			vorlaufzeitLieferantenartikel.Clear();
			this.ArtikelOhneLagerpflege = ArtikelOhneLagerpflege;
			this.ArtikelBedarfsAlgorithmus = Alg;
			this.TageVorVorlauf = TageVorVorlauf;
			produktionsartikelAnzeigen = ProduktionsartikelAnzeigen;
			// Single suggestions for stock movement positions are only shown together with
			// production articles and when delegated articles are not hidden; for example
			// LBSanzeigen true with ProduktionsartikelAnzeigen false yields false.
			this.LBSanzeigen = (LBSanzeigen && produktionsartikelAnzeigen) && !DelegierteAusblenden;
			mitAbrufAufträgen = MitAbrufAufträgen;
			mitAbrufBestellungen = MitAbrufBestellungen;
			cArtikelAnzeigen = NurCartikelanzeigen;
			// The PPS columns and joins in the loaders are only added when at least one PPS
			// license exists.
			PPSLizenz = Lizenzen.GetLicenseCount(LizenzTyp.PPS_Data) > 0;
			// Stores the negated global setting; loaders use it when an article has no own
			// assignment row, so greying out then follows the global setting directly.
			prodArtikelInBedarfsliste = (!Artikel.Artikelstamm.Artikel.PPSEinrichtungProduktionsartikelInProduktionsliste());
			// Hiding delegated (greyed) articles only takes effect with a PPS license, because
			// only then can an article be greyed out at all.
			delegierteAusblenden = DelegierteAusblenden && PPSLizenz;
			artikelkategorie = AusgewählteKategorie;
			lagersplitten = Lagersplitten;
			suchstring = Suchstring;

			// Ergebnisliste becomes the returned list and is seeded with the permanent
			// suggestions; LVListe is the working list the loaders fill and from which only
			// suggestions with a positive quantity move over.
			EinkaufsvorschlägeListe Ergebnisliste = new EinkaufsvorschlägeListe();
			EinkaufsvorschlägeListe LVListe = new EinkaufsvorschlägeListe();
			Dictionary<Einkaufsvorschlag, decimal> PermanentMengen = new Dictionary<Einkaufsvorschlag, decimal>();

			// Permanente Einkaufsvorschläge vom User laden
			PermanentMengen = PermanenteEinkaufsvorschlägeLaden(Ergebnisliste, ArtID);

			// Stock planning runs before the below-threshold loader because that loader indexes
			// what is already in LVListe and only creates suggestions for article and place keys
			// not yet present.
			LagerplanungenLaden(LVListe, ArtID, Lagerplanungid, IstLSB);

			StammartikelUnterMindestBestandLaden(Alg, LVListe, ArtID, produktionsartikelAnzeigen);

			// Direct items and direct material have no article ID, so they are only loaded for the
			// full list; one DirektArtikel dictionary is shared so equal descriptions from both
			// sources merge into one suggestion.
			if(DirektArtikelAnzeigen && ArtID == 0) {
				// DirektArtikel laden
				ZDictionary<HashKeyGenerator, Einkaufsvorschlag> DirektArtikel = new ZDictionary<HashKeyGenerator, Einkaufsvorschlag>();
				DirektArtikelUndKatalogartikelLaden(LVListe, DirektArtikel, DirektArtikelAnzeigen, ArtikelOhneLagerpflege);

				// DirektMaterial laden
				if(produktionsartikelAnzeigen) DirektMaterialLaden(LVListe, DirektArtikel);
			}

			// Runs after all loaders so every article suggestion in LVListe can receive its open
			// production quantity.
			if(produktionsartikelAnzeigen) ProduktionsMengenBerücksichtigen(LVListe);

			#region Artikel zu Einkaufsvorschlag hinzufügen

			// Index from article ID to storage place key to the first suggestion seen; later
			// suggestions with the same keys are not indexed and receive stock figures only
			// through the LBS branch below.
			ZDictionary<int, ZDictionary<int, Einkaufsvorschlag>> artikelLagerVorschläge = new ZDictionary<int, ZDictionary<int, Einkaufsvorschlag>>();
			List<int> artikelIDs = new List<int>();
			foreach(Einkaufsvorschlag Vorschlag in LVListe) {
				// Catalog-based suggestions without an article ID fall back to the variant of
				// their supplier item, so they can still receive stock figures.
				int ArtikelID = Vorschlag.ArtikelID.IsValidID() ? Vorschlag.ArtikelID : Vorschlag.Lieferantenartikel != null ? Vorschlag.Lieferantenartikel.VariantenID : 0;
				if(ArtikelID.IsValidID()) {
					// With lagersplitten each storage place (0 when none) is its own key;
					// otherwise every place shares lagerplatzdummy and all stock of an article
					// lands in one suggestion.
					int LagerplatzID = lagersplitten ? Vorschlag.Lager == null ? 0 : Vorschlag.Lager.ID : lagerplatzdummy;
					if(artikelLagerVorschläge.ContainsKey(ArtikelID)) {
						if(!artikelLagerVorschläge[ArtikelID].ContainsKey(LagerplatzID))
							artikelLagerVorschläge[ArtikelID].Add(LagerplatzID, Vorschlag);
					} else
						artikelLagerVorschläge.Add(ArtikelID, new ZDictionary<int, Einkaufsvorschlag> { { LagerplatzID, Vorschlag } });

					if(!artikelIDs.Contains(ArtikelID))
						artikelIDs.Add(ArtikelID);

					// Every suggestion with a valid ID is reset, including values set by
					// StammartikelUnterMindestBestandLaden, because the loop below rebuilds the
					// figures by summing stock records and would otherwise count them twice.
					Vorschlag.Bestellt = 0;
					Vorschlag.Verfügt = 0;
					Vorschlag.Bestand = 0;
					Vorschlag.Reserviert = 0;
					Vorschlag.MinBestand = 0;
					Vorschlag.MaxBestand = 0;
					Vorschlag.NormBestand = 0;
				}
			}

			// One call fetches stock records for all collected articles at once instead of one
			// query per suggestion.
			List<ExtendedLagerInfo> extInfos = Lagerverwaltung.GetLagerInfo(artikelIDs.ToArray());


			foreach(ExtendedLagerInfo extInfo in extInfos) {
				// Example: article 7 with records for places 3 and 5 holding stock 10 and 4 gives
				// one suggestion with Bestand 14 without splitting; with splitting each place adds
				// only to its own suggestion, and a record whose place has no suggestion is
				// skipped.
				int lagerplatzID = lagersplitten ? extInfo.LagerPlatzID : lagerplatzdummy;
				Einkaufsvorschlag Einkaufsvorschlag = artikelLagerVorschläge.ContainsKey(extInfo.ArtikelID) && artikelLagerVorschläge[extInfo.ArtikelID].ContainsKey(lagerplatzID) ? artikelLagerVorschläge[extInfo.ArtikelID][lagerplatzID] : null;
				if(Einkaufsvorschlag != null) {
					Einkaufsvorschlag.Bestellt += extInfo.Bestellt;
					Einkaufsvorschlag.Verfügt += extInfo.Verfügt;
					Einkaufsvorschlag.Reserviert += extInfo.Reserviert;
					Einkaufsvorschlag.Bestand += extInfo.Bestand;
					Einkaufsvorschlag.MinBestand += extInfo.Min;
					Einkaufsvorschlag.MaxBestand += extInfo.Max;
					Einkaufsvorschlag.NormBestand += extInfo.Norm;
					Einkaufsvorschlag.ExtendedLagerInfos.Add(extInfo);

					// When created but unconfirmed orders or purchase orders must not count, their
					// planned quantities are read back per stock record and taken out of the
					// summed figures.
					if(!mitAbrufAufträgen || !mitAbrufBestellungen) {
						// Sums planned quantities per document type for this variant and place,
						// limited to storage locations flagged for the requirement list, so only
						// the two created document types come back.
						string sql = "SELECT SUM(lp.fpMenge) AS Menge, beleg.BelegTyp FROM lagerplanung lp " +
							"JOIN lagerplatz lz ON lp.LagerplatzID = lz.LagerplatzID AND " +
							"lz.LagerplatzID =" + +extInfo.LagerPlatzID + " " +
							"JOIN lagerort lo ON lo.LagerOrtID = lz.LagerOrtID " +
							"JOIN einkaufbeleg beleg ON lp.WaWiBelegID=beleg.BelegID " +
							"WHERE lp.VariantenID = " + +Einkaufsvorschlag.ArtikelID + " AND lo.bBedarfsliste = 1 AND " +
							"(beleg.BelegTyp = " + ((int)Belegart.AuftragAngelegt) + " OR " +
							"beleg.BelegTyp = " + ((int)Belegart.BestellungAngelegt) + ") GROUP BY beleg.BelegTyp";

						using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql)) {
							while(reader.Read()) {
								// Example: Verfügt 50 with 20 planned from created orders and
								// mitAbrufAufträgen false gives Verfügt 30; purchase orders reduce
								// Bestellt the same way.
								if(!mitAbrufAufträgen && reader.GetInt32("BelegTyp") == (int)Belegart.AuftragAngelegt)
									Einkaufsvorschlag.Verfügt -= reader.GetDecimal("Menge");
								if(!mitAbrufBestellungen && reader.GetInt32("BelegTyp") == (int)Belegart.BestellungAngelegt)
									Einkaufsvorschlag.Bestellt -= reader.GetDecimal("Menge");
							}
						}
					}
					// Each stock movement suggestion of the same article receives the main
					// suggestion's figures as they stand after this stock record, plus the record
					// itself.
					if(LBSanzeigen) {
						foreach(Einkaufsvorschlag EKV in LVListe) {
							if(EKV.ArtikelID == Einkaufsvorschlag.ArtikelID && EKV.postyp == PositionsTyp.Lagerbewegung) {
								// Without splitting any place matches; with splitting both places
								// must be null or have the same ID.
								if(!lagersplitten || (lagersplitten && ((EKV.Lager == null && Einkaufsvorschlag.Lager == null) || (EKV.Lager != null && Einkaufsvorschlag.Lager != null && (EKV.Lager.ID == Einkaufsvorschlag.Lager.ID))))) {
									EKV.Bestellt += Einkaufsvorschlag.Bestellt;
									EKV.Verfügt += Einkaufsvorschlag.Verfügt;
									EKV.Reserviert += Einkaufsvorschlag.Reserviert;
									EKV.Bestand += Einkaufsvorschlag.Bestand;
									EKV.MinBestand += Einkaufsvorschlag.MinBestand;
									EKV.MaxBestand += Einkaufsvorschlag.MaxBestand;
									EKV.NormBestand += Einkaufsvorschlag.NormBestand;
									EKV.ExtendedLagerInfos.Add(extInfo);
								}
							}
						}
					}
				}
			}

			#endregion

			#region Permanente Einkaufsvorschläge hinzufügen

			// Only suggestions whose order quantity, with the stock limit if chosen, is above zero
			// reach the result; MengeVK keeps the unlimited quantity floored at 0 and
			// MengeVKMitSchranke the limited one.
			foreach(Einkaufsvorschlag EinkaufVorschlag in LVListe) {
				if(EinkaufVorschlag.BestellMengenVorschlagBerechnen(MitBestandsLimit, true) > 0) {
					EinkaufVorschlag.MengeVK = Math.Max(0, EinkaufVorschlag.BestellMengenVorschlagBerechnen(false, true));
					EinkaufVorschlag.MengeVKMitSchranke = EinkaufVorschlag.BestellMengenVorschlagBerechnen(MitBestandsLimit, true);
					// Offsets the quantity against matching permanent suggestions and may drop the
					// suggestion instead of adding it.
					ZuListeHinzufügen(Ergebnisliste, PermanentMengen, EinkaufVorschlag);
				}

			}

			#endregion

			// Runs on the whole result, so permanent suggestions also get supplier names and
			// currency.
			LieferantenBezeichnungenHinzufügenUndWährung(Ergebnisliste);

			return Ergebnisliste;
		} // Einkaufsvorschläge
		#endregion

		#region METHODEN
		/// <summary>
		/// Reads open positions of unbooked, unarchived purchasing documents that have no article
		/// master: direct and catalog positions, plus part-list material one and two levels deep.
		/// Each row becomes an ArtikelBestandsbedingung attached to a suggestion grouped by catalog
		/// ID and supplier, or by both descriptions, unit category and supplier. Every new
		/// suggestion is appended to Ergebnisliste.
		/// </summary>
		private void DirektArtikelUndKatalogartikelLaden(EinkaufsvorschlägeListe Ergebnisliste, ZDictionary<HashKeyGenerator, Einkaufsvorschlag> DirektArtikel, bool DirektArtikelAnzeigen, bool ArtikelOhneLagerpflege) {

			ISOcode SprachfilterIso = User.Current.ISO639_2B;

			// Keyed by catalog item ID and supplier ID, so all positions of one catalog item from
			// one supplier share a suggestion.
			Hashtable LagerVorschläge = new Hashtable();
			Hashtable LagerBestand = new Hashtable();

			// Confirmed orders and confirmed purchase orders always count, created ones only when
			// requested; for example mitAbrufAufträgen true and mitAbrufBestellungen false adds
			// only the created order type. The B variant covers purchase orders alone.
			string belegTypBedingung = "(b.BelegTyp=" + ((int)Belegart.AuftragBestätigt).ToString() + " OR b.BelegTyp=" + ((int)Belegart.BestellungBestätigt).ToString();
			string belegTypBedingungB = "(b.BelegTyp=" + ((int)Belegart.BestellungBestätigt).ToString();

			if(mitAbrufAufträgen)
				belegTypBedingung += " OR b.BelegTyp=" + ((int)Belegart.AuftragAngelegt).ToString();

			if(mitAbrufBestellungen) {
				belegTypBedingung += " OR b.BelegTyp=" + ((int)Belegart.BestellungAngelegt).ToString();
				belegTypBedingungB += " OR b.BelegTyp=" + ((int)Belegart.BestellungAngelegt).ToString();
			}

			belegTypBedingung += ")";
			belegTypBedingungB += ")";

			// Shared column head ending with a comma; each UNION branch appends its own columns in
			// the same order, so all three branches must keep identical column lists.
			string sql = "SELECT b.belegID, b.Belegnummer, p.fpEKP, p.dateLieferfrist " +
						"AS lieferfrist, p.zugeordneterGeschaeftspartnerID AS lieferantID, " +
						"b.belegtyp AS belegtyp, b.GeschaeftspartnerID AS KundenID, " +
						"p.LagerplatzID, b.aLieferantenBez AS GPbez, ";

			string AuswahlPartA = "FROM einkaufbeleg b JOIN bestellungartikelpositionen p " +
					   "ON p.bestellungID=b.BelegID ";

			// A position is open if its document type matches and it is not fully called off, or,
			// for purchase order article positions, if it is not yet fully invoiced.
			string AuswahlPartB = "WHERE b.bVerbucht=0 AND b.bArchiv=0 AND p.bEinkauf = 1 " +
						   "AND ((" + belegTypBedingung + " AND b.bVorgangabgeschlossen=0 AND " +
						   "b.bWareErhalten=0 AND p.fpAbgerufeneMenge < p.fpMenge) OR " +
						   "(" + belegTypBedingungB + " AND p.fpInRechnung < p.fpMenge AND " +
						   "ePositionsTyp=" + ((int)PositionsTyp.Artikel).ToString() + "))";

			// The part-list branches only use the call-off condition, because invoicing is tracked
			// on the main position.
			string AuswahlPartB2 = "WHERE b.bVerbucht=0 AND b.bArchiv=0 AND (" + belegTypBedingung + " AND b.bVorgangabgeschlossen=0 AND " +
						   "b.bWareErhalten=0 AND p.fpAbgerufeneMenge < p.fpMenge)";


			// Direktartikel, ohne Katalogartikel
			string selectString = sql +
					 "p.aArtikelnummer AS Artikelnummer, p.aBez1 AS Bezeichnung1, " +
					 "p.aBez2 AS Bezeichnung2, p.fpMenge-p.fpAbgerufeneMenge AS menge, " +
					 "p.fpMenge-p.fpInRechnung AS offenLautRechnung, ekf.EkEinheitID AS EinheitID," +
					 "p.ePositionsTyp AS PositionsTyp, p.LieferantenArtikelstammID AS katalogartikelID " +
					 AuswahlPartA +
					 "JOIN einkauffaktor ekf ON ekf.EKFaktorID=p.EKFaktorID " +
					 AuswahlPartB + " " +
					 "AND p.ArtikelID IS NULL AND (ePositionsTyp=" + ((int)PositionsTyp.Artikel).ToString() + " OR ePositionsTyp=" + ((int)PositionsTyp.KatalogArtikelposition).ToString() + ")";
			// The search filter is added to each branch separately, because a condition after the
			// UNION ALL would only apply to the last branch.
			if(suchstring != "")
				selectString += " AND " + SucheToolkit.GetSuchString(new string[] { "p.aArtikelnummer", "p.aBez1" }, suchstring) + " ";

			// Materialteil
			selectString += " UNION ALL " +
							sql.Replace("p.fpEKP", "sp1.fpEK AS fpEKP") +
							"sp1.aArtikelnummer AS Artikelnummer, sp1.aBezeichnung AS Bezeichnung1, " +
							"sp1.aBeschreibung AS Bezeichnung2, sp1.fpMenge * (p.fpMenge-p.fpAbgerufeneMenge) AS Menge, " +
							"sp1.fpMenge * (p.fpMenge-p.fpInRechnung) AS offenLautRechnung, ekf.EkEinheitID AS EinheitID," +
							"sp1.Art AS PositionsTyp, sp1.ArtikelID AS katalogartikelID " +
							AuswahlPartA +
							"JOIN stklst_positionen sp1 ON sp1.StuecklistenID=p.StuecklisteID AND " +
							"sp1.art=" + ((int)PositionsTyp.Artikel).ToString() + " " +
							"JOIN einkauffaktor ekf ON ekf.EkFaktorID=sp1.EkFaktorID " +
							AuswahlPartB2 + " " +
							"AND (ISNULL(sp1.ArtikelID) OR sp1.ArtikelID<=0)";
			if(suchstring != "")
				selectString += " AND " + SucheToolkit.GetSuchString(new string[] { "sp1.aArtikelnummer", "sp1.aBezeichnung" }, suchstring) + " ";

			// Second level: sp1 is a nested part-list row whose artikelID is the inner part-list
			// ID, so quantities multiply through both levels, for example 3 times 2 times 5 open
			// gives 30.
			selectString += " UNION ALL " +
							sql.Replace("p.fpEKP", "sp2.fpEK AS fpEKP") +
							"sp2.aArtikelNummer aS Artikelnummer, sp2.aBezeichnung aS Bezeichnung1, " +
							"sp2.aBeschreibung AS Bezeichnung2, sp1.fpMenge * sp2.fpmenge * (p.fpMenge-p.fpAbgerufeneMenge) AS Menge, " +
							"sp1.fpMenge * sp2.fpmenge * (p.fpMenge-p.fpInRechnung) AS offenLautRechnung, ekf.EkEinheitID AS EinheitID," +
							"sp2.Art AS PositionsTyp, sp2.ArtikelID AS katalogartikelID " +
							AuswahlPartA +
							"JOIN stklst_positionen sp1 ON sp1.StuecklistenID=p.StuecklisteID AND " +
							"sp1.art=" + ((int)ArtikelModul.Stücklistenelementtyp.Stückliste).ToString() + " " +
							"JOIN stklst_positionen sp2 ON sp2.StuecklistenID=sp1.artikelID AND " +
							"sp2.art=" + ((int)PositionsTyp.Artikel).ToString() + " " +
							"JOIN einkauffaktor ekf ON ekf.EkFaktorID=sp2.EkFaktorID " +
							AuswahlPartB2 + " " +
							"AND (ISNULL(sp2.ArtikelID) OR sp2.ArtikelID<=0)";
			if(suchstring != "")
				selectString += " AND " + SucheToolkit.GetSuchString(new string[] { "sp2.aArtikelnummer", "sp2.aBezeichnung" }, suchstring);

			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(selectString)) {
				#region Artikel zu Einkaufsvorschlag hinzufügen
				while(reader.Read()) {

					string artikelNummer = reader.GetString("Artikelnummer");

					Einkaufsvorschlag Vorschlag;
					// Only catalog positions carry a catalog ID; part-list material rows report
					// their own type and thus get 0 and are grouped by description.
					int katalogartikelID = reader.GetInt32("PositionsTyp") == (int)PositionsTyp.KatalogArtikelposition ? reader.GetNullsafeInt("katalogartikelID") : 0;
					string Artikelbez1 = reader.GetString("Bezeichnung1");
					string Artikelbez2 = reader.GetString("Bezeichnung2");
					int LieferantID = reader.GetNullsafeInt("LieferantID");
					Einheit Einheittabelle = EinheitenTabelle.GetEinheitByID(reader.GetInt32("EinheitID"));

					// An unknown unit falls back to pieces, so the unit category used in the
					// grouping key is never missing.
					if(Einheittabelle == null)
						Einheittabelle = EinheitenTabelle.GetEinheitByID((int)EinheitID.Stück);


					if(katalogartikelID.IsValidID()) {
						// Zur Performanceverbesserung anhand der Katalogartikel-ID suchen, wenn die Artikel-ID unbekannt ist.
						Vorschlag = (Einkaufsvorschlag)LagerVorschläge[new HashKeyGenerator(katalogartikelID, LieferantID)];
						if(Vorschlag == null) {
							Vorschlag = new Einkaufsvorschlag(false, lagersplitten);
							Vorschlag.ArtikelBedarfsAlgorithmus = ArtikelBedarfsAlgorithmus;
							LagerVorschläge.Add(new HashKeyGenerator(katalogartikelID, LieferantID), Vorschlag);
							Ergebnisliste.Add(Vorschlag);
						}
					}
					else {
						// Direkt- und Katalogartikel ohne Katalogartikel-ID oder fixierten Artikel
						Vorschlag = DirektArtikel[new HashKeyGenerator(new HashKeyGenerator(new HashKeyGenerator(Artikelbez1, Artikelbez2), Einheittabelle.Kategorie), LieferantID)];
						if(Vorschlag == null) {
							Vorschlag = new Einkaufsvorschlag(false, lagersplitten);
							Vorschlag.ArtikelBedarfsAlgorithmus = ArtikelBedarfsAlgorithmus;
							DirektArtikel.Add(new HashKeyGenerator(new HashKeyGenerator(new HashKeyGenerator(Artikelbez1, Artikelbez2), Einheittabelle.Kategorie), LieferantID), Vorschlag);
							Ergebnisliste.Add(Vorschlag);
						}
					}
					// These fields are overwritten by each merged row, so the last row read wins;
					// the asterisk marks an item without an article master.
					Vorschlag.Einheit = Einheittabelle.Bezeichnung;
					Vorschlag.LieferantID = LieferantID;
					Vorschlag.LieferantenartikelID = katalogartikelID;
					Vorschlag.Bez1 = reader.GetString("Bezeichnung1");
					Vorschlag.Bez2 = reader.GetString("Bezeichnung2");
					Vorschlag.EKP = reader.GetDecimal("fpEKP");
					Vorschlag.Artikelnummer = "*";

					// The storage place is only set when its location is flagged for the
					// requirement list; otherwise Lager keeps its earlier value.
					if(!reader.IsDBNull("LagerplatzID")) {
						LagerPlatz Lagerplatz = LagerManager.GetLagerPlatz(reader.GetInt32("LagerplatzID"));
						if(Lagerplatz.Lager.Bedarfsliste) {
							Vorschlag.Lager = Lagerplatz;
						}
					}


					// The delivery date is moved earlier by the configured buffer; any error there
					// is ignored and the unshifted date is kept.
					DateTime Termin = reader.GetDateTime("Lieferfrist");
					try {
						if(Termin != DateTime.MinValue)
							Termin = Util.AddDays(Termin, -this.Lieferzeitpuffer);

					} catch { }

					// Positions due after today plus the global lead time (negative counts as 0)
					// plus TageVorVorlauf are skipped; for example lead time 5 and TageVorVorlauf
					// 3 skip anything due after today plus 8 days.
					if(TageVorVorlauf != -1) {
						if(Termin != DateTime.MinValue) {
							int VorVorlauf = WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().Liefervorlaufzeit;
							decimal VL = VorVorlauf > 0 ? VorVorlauf : 0;
							if(Util.AddDays(AktDatum, (double)(VL + TageVorVorlauf)) < Termin.Date)
								continue;
						}
					}

					ArtikelBestandsbedingung Auftrag;
					// For purchase order article positions the amount not yet invoiced counts; for
					// everything else the amount not yet called off.
					if(reader.GetInt32("PositionsTyp") == (int)PositionsTyp.Artikel && (reader.GetInt32("BelegTyp") == (int)Belegart.BestellungBestätigt || reader.GetInt32("BelegTyp") == (int)Belegart.BestellungAngelegt)) {
						Auftrag = new ArtikelBestandsbedingung(reader.GetString("GPbez"),
						reader.GetNullsafeInt("KundenID"), 0, reader.GetDecimal("offenLautRechnung"),
						(FenvitoDate)Termin, reader.GetString("Belegnummer"), reader.GetInt32("BelegID"), 0);
					}
					else {
						Auftrag = new ArtikelBestandsbedingung(reader.GetString("GPbez"),
						reader.GetNullsafeInt("KundenID"), 0, reader.GetDecimal("Menge"),
						(FenvitoDate)Termin, reader.GetString("Belegnummer"), reader.GetInt32("BelegID"), 0);
					}

					// Only confirmed purchase orders go to Bestellungen; created purchase orders
					// and all orders go to Aufträge.
					if(reader.GetInt32("Belegtyp") == (int)Belegart.BestellungBestätigt) {
						Vorschlag.Bestellungen.Add(Auftrag);
					}
					else {
						Vorschlag.Aufträge.Add(Auftrag);
					}
				}
				#endregion
			}
		}

		/// <summary>
		/// Adds material requirements of released production orders whose material lines have no
		/// article master, using the filter in the query. Each line's remaining quantity becomes an
		/// order entry on a suggestion keyed like the direct items, so equal material from both
		/// loaders merges in the shared DirektArtikel dictionary.
		/// </summary>
		private void DirektMaterialLaden(EinkaufsvorschlägeListe Ergebnisliste, ZDictionary<HashKeyGenerator, Einkaufsvorschlag> DirektArtikel) {

			string sql = "SELECT b.belegID AS belegID,COALESCE(b.belegnummer,f.aAuftragNummer) AS Belegnummer, tpmz.fpEKP AS fpEKP,f.dateWunschStart AS lieferfrist,b.aLieferantenBez AS GPbez, fap2.LieferantenID AS lieferantID," +
						"b.GeschaeftspartnerID AS KundenID,fap2.LagerplatzID, fap.fpSollmenge AS FapSollmenge,fap.fpSollmengeWE AS FapSollmengeWE, tpmz.aArtikelbezeichnung AS Bezeichnung1,f.AuftragID, tpmz.aBemerkung AS Bezeichnung2, " +
						"tpmz.fpMengeVar,tpmz.fpMengeVarWE, tpmz.fpMengeFix,tpmz.fpMengeFixWE, tpmz.fpEntnommen,tpmz.fpEntnommenWE FROM Fertigungsauftrag f " +
						"JOIN Fertigungsauftragsposition fap2 ON f.barchiv=0 AND fap2.barchiv=0 AND f.AuftragID = fap2.AuftragID AND f.bFertigungsauftragTyp = 1 AND fap2.fapgeloeschtid IS NULL " +
						"JOIN techposmatzuordnung tpmz ON tpmz.OberTechnologieID = f.TechnologieID " +
						"LEFT JOIN Fertigungsauftragsposition fap ON fap.barchiv=0 AND tpmz.TechPosMatZuordnungID = fap.TechPosMatID AND fap.fapgeloeschtid IS NULL " +
						"LEFT JOIN FeAuftragBelegZuordnung fabz ON fabz.feAuftragID=f.auftragID " +
						"LEFT JOIN einkaufbeleg b ON b.belegID=fabz.wawiBelegID " +
						"WHERE tpmz.VariantenID<=1 AND fap2.OberpositionID IS NULL AND " +
						"(f.eStatus = " + FertigungsauftragStatus.Eingesteuert.ID + " OR f.eStatus = " + FertigungsauftragStatus.Ausgesteuert.ID + " OR f.eStatus = " + FertigungsauftragStatus.Disponiert.ID + ")";

			if(suchstring != "")
				sql += " AND " + SucheToolkit.GetSuchString(new string[] { "tpmz.aArtikelbezeichnung" }, suchstring);

			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql)) {
				while(reader.Read()) {
					string Artikelbez1 = reader.GetString("Bezeichnung1");
					string Artikelbez2 = reader.GetString("Bezeichnung2");
					int LieferantID = reader.GetNullsafeInt("LieferantID");
					// The variable quantity is replaced by the position target quantity when one
					// exists; the fixed quantity is added and the withdrawn amount subtracted.
					WertEinheit fpMengeVar = WE.GetWertEinheit(reader, "fpMengeVar");
					if(!reader.IsDBNull("FapSollmenge"))
						fpMengeVar = WE.GetWertEinheit(reader, "FapSollmenge");
					WertEinheit fpMengeFix = WE.GetWertEinheit(reader, "fpMengeFix");
					WertEinheit fpEntnommen = WE.GetWertEinheit(reader, "fpEntnommen");
					WertEinheit fpRestmenge = fpMengeVar + fpMengeFix;
					WertEinheit Differenz = new WertEinheit(0, EinheitenTabelle.GetEinheitByID((int)EinheitID.Stück));
					// Subtraction only happens when both values have units of the same category;
					// otherwise Differenz stays 0 pieces and the line is skipped. Example: 10 kg
					// variable, 2 kg fixed and 4 kg withdrawn give 8 kg.
					if(fpRestmenge.AktEinheit != null && fpRestmenge.AktEinheit.Kategorie != null
					&& fpEntnommen.AktEinheit != null && fpEntnommen.AktEinheit.Kategorie != null
					&& fpRestmenge.AktEinheit.Kategorie == fpEntnommen.AktEinheit.Kategorie) {
						Differenz = fpRestmenge - fpEntnommen;
                    }

					if(Differenz.Wert <= 0)
						continue;

					// The unit category of the remaining quantity is part of the key, so the same
					// material in kg and in pieces yields two suggestions.
					Einkaufsvorschlag Vorschlag = DirektArtikel[new HashKeyGenerator(new HashKeyGenerator(new HashKeyGenerator(Artikelbez1, Artikelbez2), Differenz.AktEinheit.Kategorie), LieferantID)];

					if(Vorschlag == null) {
						Vorschlag = new Einkaufsvorschlag(false, lagersplitten);
						Vorschlag.ArtikelBedarfsAlgorithmus = ArtikelBedarfsAlgorithmus;
						DirektArtikel.Add(new HashKeyGenerator(new HashKeyGenerator(new HashKeyGenerator(Artikelbez1, Artikelbez2), Differenz.AktEinheit.Kategorie), LieferantID), Vorschlag);
						Ergebnisliste.Add(Vorschlag);
					}

					Vorschlag.Einheit = Differenz.AktEinheit.Bezeichnung;

					Vorschlag.Bez1 = Artikelbez1;
					Vorschlag.Bez2 = Artikelbez2;
					Vorschlag.LieferantID = LieferantID;
					Vorschlag.EKP = reader.GetDecimal("fpEKP");
					Vorschlag.Artikelnummer = "*";

					if(!reader.IsDBNull("LagerplatzID")) {
						LagerPlatz Lagerplatz = LagerManager.GetLagerPlatz(reader.GetInt32("LagerplatzID"));
						if(Lagerplatz.Lager.Bedarfsliste) {
							Vorschlag.Lager = Lagerplatz;
						}
					}


					// Unlike the other loaders, the buffer is only subtracted inside the horizon
					// check, so with TageVorVorlauf -1 the entry keeps the unshifted date.
					FenvitoDate Termin = reader.GetFenvitoDate("Lieferfrist");

					if(TageVorVorlauf != -1) {
						if(Termin != null) {
							Termin = Termin.AddDays(-Lieferzeitpuffer);
							decimal VL = WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().Liefervorlaufzeit > 0 ? WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().Liefervorlaufzeit : 0;
							if(Util.AddDays(AktDatum, (double)(VL + TageVorVorlauf)) < Termin.Date)
								continue;
						}
					}

					// This is the purchasing document ID from the optional assignment; the
					// production order ID is passed separately as the last argument.
					var AuftragID = reader.GetNullsafeInt("BelegID");
					ArtikelBestandsbedingung Auftrag = new ArtikelBestandsbedingung(reader.GetString("GpBez"),
					reader.GetNullsafeInt("KundenID"), 0, Differenz.Wert,
					Termin, reader.GetString("Belegnummer"), AuftragID, reader.GetNullsafeInt("AuftragID"));
					Vorschlag.Aufträge.Add(Auftrag);
				}
			}
		}

		/// <summary>
		/// Ermittelt aus dem Lieferantenartikelstamm die kürzeste Lieferzeit in Tagen
		/// </summary>
		/// <param name="VariantenID">ID der Variante welche im Lieferantenartikelstamm nach der kürzesten Zeit ab geprüft werden soll</param>
		private decimal GetVorlaufZeitLieferantenartikel(int VariantenID) {
			// Variant 0 returns 0 without a query and without caching.
			if(VariantenID == 0)
				return 0;

			decimal Ergebnis;
			// The minimum starts at decimal.MaxValue so the first usable lead time always replaces
			// it.
			if(!vorlaufzeitLieferantenartikel.TryGetValue(VariantenID, out Ergebnis)) {
				Ergebnis = decimal.MaxValue;
				bool foundBasis = false;
				// Reads every supplier item of the variant with a positive lead time; the LEFT
				// JOIN fills basisartikelid only when that supplier is the default supplier of a
				// base article.
				using(var resultreader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT l.fplieferzeit,l.fplieferzeitWE,ba.basisartikelid FROM lieferantenartikelstamm l LEFT JOIN basisartikel ba ON ba.defaultlieferantid=l.lieferantid WHERE l.fplieferzeit>0 AND l.variantenid=" + VariantenID)) {
					while(resultreader.Read()) {
						// Before a row with a base article is found the shortest time wins; the
						// first such row overrides the minimum, and after it only rows with a base
						// article are compared. Example: 10, 4, 7 (base), 12 (base) days give 10,
						// 4, 7, then 7 stays.
						if(foundBasis) {
							if(!resultreader.IsDBNull("basisartikelid")) {
								//Ist ein Lieferartikel für den Basisartikel gefunden gib die Zeit zurück und merke sie Dir
								WertEinheit lieferzeit = WE.GetWertEinheit(resultreader, "fpLieferzeit");
								// Rows with a non-time unit are ignored; other time units are
								// converted to days first, so two weeks count as 14.
								if(lieferzeit.AktEinheit.Kategorie == EinheitKategorie.Zeit) {
									lieferzeit.ConvertTo(EinheitenTabelle.GetEinheitByID((int)EinheitID.Tag));
									if(lieferzeit.Wert < Ergebnis)
										Ergebnis = lieferzeit.Wert;
								}
							}
						}
						else {
							WertEinheit lieferzeit = WE.GetWertEinheit(resultreader, "fpLieferzeit");
							if(lieferzeit.AktEinheit.Kategorie == EinheitKategorie.Zeit) {
								lieferzeit.ConvertTo(EinheitenTabelle.GetEinheitByID((int)EinheitID.Tag));
								if(!resultreader.IsDBNull("BasisartikelID")) {
									//Wenn der Basisartikel gefunden wird dann rufen wir die FPLieferzeit noch einmal ab, da wir aber
									//den Basisartikel gefunden haben muss die Lieferzeit genutzt werden und der oberer Fall greift bein erneuten aufruf
									foundBasis = true;
								}
								if(lieferzeit.Wert < Ergebnis || foundBasis) //Wir müssen jede LieferZeit übergehen bis wir den Lieferant gefunden haben der dem BasisArtikel auch angezeigt wird
									Ergebnis = lieferzeit.Wert;
							}
						}
					}
				}
				//wenn wir jetzt immernoch keinen basisArtikel finden sind wir immer noch bei dem Lieferanten der als kürzest verfügbar gefunden wurde werden ihn also nutzen
				if(Ergebnis == decimal.MaxValue)
					Ergebnis = 0;
				vorlaufzeitLieferantenartikel.Add(VariantenID, Ergebnis);
			}
			return Ergebnis;
		}

		/// <summary>
		/// Loads stock planning entries and turns each into an ArtikelBestandsbedingung on a
		/// suggestion per article and storage place key, placed in Bestellungen, Fertigungsaufträge
		/// or Aufträge by planning type. Rows are filtered by archive state, ABC class, production
		/// type, search text, category, and by delivery horizon and created-document options.
		/// </summary>
		private void LagerplanungenLaden(EinkaufsvorschlägeListe ErgebnisListe, int ArtID, int Lagerplanungid, bool IstLBS) {
			ZDictionary<int, ZDictionary<int, Einkaufsvorschlag>> ArtikelLagerVorschläge = new ZDictionary<int, ZDictionary<int, Einkaufsvorschlag>>();

			// The query contains placeholders {0} for the category join and {1} for its condition,
			// filled by string.Format further down; therefore braces in added text must be
			// doubled.
			string selectString = "SELECT DISTINCT(lp.Lagerplanungid), lp.fpMenge,lp.VariantenID,lp.aGeschaeftspartner,lp.lagerplatzID,lp.ePlanungsTyp,lp.WaWiBelegID,lp.dateTermin,lp.aBelegnummer,lp.WaWiBelegPosID,lp.LagerplanungID,lp.FertigungsauftragID,ba.DefaultLieferantID,ba.bBestandfuehrung,ba.eArtikelTyp,IFNULL(ELT(ba.eVkEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS aVKEinheit,v.aBez,v.aBeschr,v.aArtikelNummer,v.fpOffsetBestell,v.fpOffsetBestellWE,beleg.BelegTyp,bap.ePositionsTyp,bap.bKonditionsartikel, b.GeschaeftspartnerID AS KundenID";

			if(PPSLizenz == true)
				selectString += ",zu.bPPSArtikelInProduktionsliste,tpmz.fpEKP";

			selectString += " FROM lagerplanung lp JOIN varianten v ON v.VariantenID=lp.VariantenID " +
							"LEFT JOIN basisartikel ba ON ba.BasisartikelID=v.BasisartikelID{0} " +
							"LEFT JOIN ppseinheit eh ON eh.EinheitID=ba.VkEinheitID " +
							"LEFT JOIN lagerplatz lapl ON lp.LagerplatzID=lapl.LagerplatzID " +
							"LEFT JOIN lagerbereich labe ON labe.LagerbereichID=lapl.LagerbereichID AND labe.etyp<>" + ((int)LagerTyp.Kundenbeistelllager).ToString() + " " +
							"LEFT JOIN lagerort lo ON lo.LagerOrtID = lapl.LagerOrtID AND lo.bBedarfsliste = 1";

			if(PPSLizenz == true)
				selectString += " LEFT JOIN produktionsartikelzuordnung zu ON zu.VariantenID=v.VariantenID " +
								"LEFT JOIN techposmatzuordnung tpmz ON tpmz.techposmatzuordnungid=lp.matposid ";

			selectString += " LEFT JOIN bestellungartikelpositionen bap ON bap.BestellungArtikelPositionenID=lp.WaWiBelegPosID";
			selectString += " LEFT JOIN einkaufbeleg b ON bap.BestellungID=b.BelegID";
			selectString += " LEFT JOIN einkaufbeleg beleg ON lp.WaWiBelegID=beleg.BelegID WHERE lp.ePlanungstyp IN(1,2,3,4) AND {1}";


			// For one article: with LBS display, a request for a stock movement entry returns only
			// that planning entry, otherwise stock movement positions are left out so they do not
			// appear twice.
			if((ArtID != 0)) {
				selectString += " AND v.VariantenID=" + ArtID;
				if(LBSanzeigen) {
					if(IstLBS)
						selectString += " AND lp.LagerplanungID=" + Lagerplanungid;
					else
						selectString += " AND (bap.ePositionsTyp<>" + ((int)PositionsTyp.Lagerbewegung) + " OR bap.ePositionsTyp IS NULL)";
				}
			}
			selectString += " AND ba.bArchiv=0";

			if(cArtikelAnzeigen)
				selectString += " AND v.aABC='C'";

			if(produktionsartikelAnzeigen == false)
				selectString += " AND (NOT(ba.eArtikelTyp=" + ((int)ArtikelTyp.Produktionsartikel) + "))";

			if(ArtID == 0 && suchstring != "")
				selectString += " AND " + SucheToolkit.GetSuchString(new string[] { "v.aArtikelnummer", "v.aBez" }, suchstring).Replace("{", "{{").Replace("}", "}}");

			// Category filtering uses nested set bounds: with Left 10 and Right 20 only categories
			// with lft at least 10 and rgt at most 20 in the same root match; the root itself
			// applies no filter.
			if(artikelkategorie != null && artikelkategorie.KategorienID != artikelkategorie.Root) {
				selectString = string.Format(selectString, " JOIN ArtikelKategorienzuordnung agz ON v.BasisArtikelID=agz.BasisArtikelID JOIN Kategorien k ON agz.KategorienID=k.KategorienID", " k.lft>=" + artikelkategorie.Left + " AND k.rgt<=" + artikelkategorie.Right + " AND k.root =" + artikelkategorie.Root);
			}
			else {
				selectString = string.Format(selectString, "", "1=1");
			}

			selectString += " GROUP BY lp.LagerplanungID";
			ISOcode SprachfilterIso = User.Current.ISO639_2B;

			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(selectString)) {
				while(reader.Read()) {
					ArtikelTyp Artikeltyp = ArtikelTyp.GetByID(reader.GetInt32("eArtikelTyp"));
					bool Ausgegraut = false;
					int LagerID = reader.GetNullsafeInt("LagerplatzID");

					// A per-article row decides greying; without one the value equals the global
					// production list setting, since prodArtikelInBedarfsliste holds its negation.
					if(PPSLizenz == true && Artikeltyp == ArtikelTyp.Produktionsartikel) {
						if(reader.IsDBNull("bPPSArtikelInProduktionsliste")) {
							Ausgegraut = !prodArtikelInBedarfsliste;
						}
						else {
							Ausgegraut = reader.GetInt16("bPPSArtikelInProduktionsliste") != 0;
						}
					}

					if(Ausgegraut && delegierteAusblenden)
						continue;

					// Articles without stock management are only taken when the caller asked for
					// them.
					if((reader.GetBoolean("bBestandfuehrung")) || (ArtikelOhneLagerpflege)) {

						int artikelID = reader.GetInt32("VariantenID");
						// The lookup compares the outer entry to null for an article not yet seen
						// before reading the place key.
						Einkaufsvorschlag vorschlag = ArtikelLagerVorschläge[artikelID] == null ? null : ArtikelLagerVorschläge[artikelID][lagersplitten ? LagerID : lagerplatzdummy];
						PositionsTyp typ = default(PositionsTyp);
						typ = (PositionsTyp)reader.GetNullsafeInt("ePositionsTyp");

						// With LBS display each stock movement entry gets its own suggestion and
						// is not indexed, so it never merges with the article's main suggestion.
						if(LBSanzeigen && typ == PositionsTyp.Lagerbewegung) {
							vorschlag = null;
						}

						if(vorschlag == null) {
							vorschlag = new Einkaufsvorschlag(false, lagersplitten);
							if(LBSanzeigen) {
								vorschlag.lagerplanungid = reader.GetInt32("LagerplanungID");
								vorschlag.postyp = typ;
							}

							vorschlag.ArtikelBedarfsAlgorithmus = ArtikelBedarfsAlgorithmus;
							ErgebnisListe.Add(vorschlag);
							if(!LBSanzeigen || typ != PositionsTyp.Lagerbewegung) {
								if(ArtikelLagerVorschläge.ContainsKey(artikelID))
									ArtikelLagerVorschläge[artikelID].Add(lagersplitten ? LagerID : lagerplatzdummy, vorschlag);
								else
									ArtikelLagerVorschläge.Add(artikelID, new ZDictionary<int, Einkaufsvorschlag> { { lagersplitten ? LagerID : lagerplatzdummy, vorschlag } });
							}
						}
						else {
							// An existing suggestion takes the planning ID and position type of
							// the latest matching row.
							vorschlag.lagerplanungid = reader.GetInt32("LagerplanungID");
							vorschlag.postyp = typ;
						}

						vorschlag.ArtikelID = artikelID;
						vorschlag.Ausgegraut = Ausgegraut;
						//Lieferant gefunden, wenn er nicht schon vom Basisartikel übernommen wurde
						if(!vorschlag.LieferantID.IsValidID())
							vorschlag.LieferantID = reader.GetNullsafeInt("DefaultLieferantID");
						vorschlag.Bez1 = reader.GetString("aBez");
						vorschlag.Bez2 = reader.GetString("aBeschr");
						// The unit column holds localized text, read in the user's language.
						vorschlag.Einheit = new ZJson(SprachfilterIso, reader.GetString("aVKEinheit")).GetString();
						vorschlag.Artikelnummer = reader.GetString("aArtikelNummer");

						// Entries without a storage place fall back to the configured standard
						// place.
						if(LagerID > 0) {
							vorschlag.Lager = LagerManager.GetLagerPlatz(LagerID);
						}
						else vorschlag.Lager = LagerEinrichtung.GetEinrichtung().Standardlager;

						vorschlag.EKP = PPSLizenz == true ? reader.GetNullsafeDecimal("fpEKP") : 0;

						//der Offset erahngt auch vom Lieferanten eines Artikels ab! aber hier zählt erst einmal nur der Offset
						//des LagerArtikels! der des Lieferantenartikelstammes wird beim Datum gerechnet selber.
						WertEinheit Abstand = WE.GetWertEinheit(reader, "fpOffsetBestell");

						FenvitoDate Termin = (FenvitoDate)reader.GetDateTime("dateTermin");

						//Das Datum wird eh im Einkaufvorschlag ignoriert , deshalb sollte man nicht probieren es versehentlich
						//Anzeigen zu lassen
						if(Termin != null) {
							DateTime nutime = new DateTime();
							// A default DateTime is left unshifted, so a missing date is not moved
							// backwards by the buffer.
							if(!nutime.Equals(Termin.Date)) {
								Termin = Termin.AddDays(-Lieferzeitpuffer);
							}
						}
						// Horizon in days is the article offset if non-zero, else the global lead
						// time floored at 0, plus the supplier lead time; for example 0, 5 and 7
						// with TageVorVorlauf 3 skip entries due after today plus 15. The
						// suggestion made for the row stays in the list.
						if(TageVorVorlauf != -1 && Termin != null && vorschlag.ArtikelID.IsValidID()) {
							decimal VL;
							if(Abstand != null && Abstand.Wert != 0) {
								VL = Abstand.Convert(EinheitenTabelle.GetEinheitByID((int)EinheitID.Tag)).Wert;
							}
							else {
								VL = WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().Liefervorlaufzeit > 0 ? WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().Liefervorlaufzeit : 0;
							}
							VL = VL + GetVorlaufZeitLieferantenartikel(artikelID);
							if(Util.AddDays(AktDatum, (double)(VL + TageVorVorlauf)) < Termin.Date)
								continue;
						}
						LagerplanungsTyp TYp = LagerplanungsTyp.GetByID(reader.GetInt32("ePlanungsTyp"));
						ArtikelBestandsbedingung Auftrag = new ArtikelBestandsbedingung(reader.GetString("aGeschaeftspartner"), 0, artikelID, reader.GetDecimal("fpMenge"), Termin, reader.GetString("aBelegnummer"), reader.GetNullsafeInt("WaWiBelegID"), reader.GetNullsafeInt("FertigungsauftragID"), TYp);
						Auftrag.BelegPosID = reader.GetNullsafeInt("WaWiBelegPosID");
						Auftrag.LagerplanungID = reader.GetInt32("LagerplanungID");
						// All entries count when both options are on or the entry has no document;
						// otherwise created orders are left out without mitAbrufAufträgen and
						// created purchase orders without mitAbrufBestellungen.
						if((mitAbrufAufträgen && mitAbrufBestellungen) || reader.IsDBNull("BelegTyp") || ((mitAbrufAufträgen || reader.GetInt32("BelegTyp") != (int)Belegart.AuftragAngelegt) && (mitAbrufBestellungen || (reader.GetInt32("BelegTyp") != (int)Belegart.BestellungAngelegt)))) {
							if(TYp == LagerplanungsTyp.Bestellt) {
								vorschlag.Bestellungen.Add(Auftrag);
							}
							else if(TYp == LagerplanungsTyp.Produziert) {
								vorschlag.Fertigungsaufträge.Add(Auftrag);
							}
							else {
								vorschlag.Aufträge.Add(Auftrag);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Füllt die Lieferantenbezeichnung für jeden Vorschlag. Zuerst wird der Lieferant aus dem Einkaufbeleg
		/// genommen und, falls dieser nicht besetzt ist, der Lieferant des LAs.
		/// </summary>
		/// <param name="Einkaufsvorschläge">Die Einkaufsvorschlagsliste</param>
		private void LieferantenBezeichnungenHinzufügenUndWährung(EinkaufsvorschlägeListe Einkaufsvorschläge) {
			foreach(Einkaufsvorschlag EKVorschlag in Einkaufsvorschläge) {

				#region Nach Einkaufsbelegslieferant
				// A valid supplier ID on the suggestion wins; if no customer row exists the client
				// currency is used, and in both cases the article lookup below is not reached.
				if(EKVorschlag.LieferantID.IsValidID()) {
					string sql = "SELECT k.aFirm1, w.aKuerzel FROM kunden k LEFT JOIN waehrung w ON w.waehrungID = k.WaehrungID " +
						"WHERE k.KundenID=" + EKVorschlag.LieferantID;
					using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql)) {
						if(reader.Read()) {
							EKVorschlag.Lieferantenbez = reader.GetString("aFirm1");
							EKVorschlag.währungskürzel = reader.GetNullsafeString("aKuerzel");
							continue;
						}
						else {
							EKVorschlag.währungskürzel = User.Current.Mandant.Währung.Kurzbez;
							continue;
						}
					}
				}
				#endregion

				#region Nach LA-Lieferant
				if(EKVorschlag.ArtikelID.IsValidID()) {
					// The subquery counts supplier items of the variant, so the supplier is only
					// taken over when exactly one exists.
					string sql = "SELECT k.KundenID, k.aFirm1, t1.cnt, w.aKuerzel FROM kunden k " +
								"JOIN lieferantenartikelstamm l ON k.KundenID=l.LieferantID " +
								"LEFT JOIN waehrung w ON w.waehrungID = l.WaehrungID " +
								"JOIN (SELECT COUNT(k.aFirm1) AS cnt FROM kunden k " +
								"JOIN lieferantenartikelstamm l ON k.KundenID=l.LieferantID " +
								"WHERE l.VariantenID=" + EKVorschlag.ArtikelID + ") AS t1 " +
								"WHERE l.VariantenID=" + EKVorschlag.ArtikelID;
					using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql)) {
						// With several or no supplier items the name and supplier stay unchanged
						// and only the client currency is set; suggestions with neither ID are
						// left as they are.
						if(reader.Read() && reader.GetInt32("cnt") == 1) {
							EKVorschlag.Lieferantenbez = reader.GetString("aFirm1");
							EKVorschlag.LieferantID = reader.GetInt32("KundenID");
							EKVorschlag.währungskürzel = reader.GetNullsafeString("aKuerzel");
							continue;
						}
						else {
							// Auf Mandantenwährung setzen. Einkaufvorschlag.Währungskürzel überspringt diesen Fall 
							// sonst.
							EKVorschlag.währungskürzel = User.Current.Mandant.Währung.Kurzbez;
						}
					}
				}
				#endregion
			}
		}

		/// <summary>
		/// Reads the user's stored suggestions, adds them to the result list and returns their
		/// quantities keyed by suggestion, summing MengeVK when a key is already present. Three
		/// queries are united: article entries, catalog entries and free entries without variant or
		/// catalog item, each leaving out entries linked to an external service record.
		/// </summary>
		private Dictionary<Einkaufsvorschlag, decimal> PermanenteEinkaufsvorschlägeLaden(EinkaufsvorschlägeListe Einkaufsvorschläge, int ArtID) {
			Dictionary<Einkaufsvorschlag, decimal> PermanentMengen = new Dictionary<Einkaufsvorschlag, decimal>();

			// The second and third queries put constants where the first has the article type and
			// PPS flag, so the UNION stays column-aligned and the names from the first query apply
			// to all rows.
			string selectString1 = "SELECT b.BedarfslisteID,ba.eArtikelTyp,fl.FlID";

			string selectString2 = "SELECT b.BedarfslisteID,0,fl.FlID";

			string selectString3 = "SELECT b.BedarfslisteID,0,fl.FlID";

			if(PPSLizenz) {
				selectString1 += ",zu.bPPSArtikelInProduktionsliste ";
				selectString2 += ",0";
				selectString3 += ",0";
			}
			selectString1 += " FROM bedarfsliste b JOIN varianten v ON v.VariantenID=b.VariantenID JOIN basisartikel ba ON ba.BasisartikelID=v.BasisartikelID {0} LEFT JOIN fremdleistung fl ON fl.einkaufvorschlagid=b.bedarfslisteid";
			selectString2 += " FROM bedarfsliste b LEFT JOIN lieferantenartikelstamm lak ON lak.LieferantenArtikelstammID=b.LieferantenArtikelstammID LEFT JOIN fremdleistung fl ON fl.einkaufvorschlagid=b.bedarfslisteid";
			selectString3 += " FROM bedarfsliste b LEFT JOIN fremdleistung fl ON fl.einkaufvorschlagid=b.bedarfslisteid WHERE b.variantenID IS NULL AND b.LieferantenartikelstammID IS NULL AND fl.FlID IS NULL GROUP BY BedarfslisteID";

			if(PPSLizenz) {
				selectString1 += " LEFT JOIN produktionsartikelzuordnung zu ON zu.variantenID = b.variantenID";
			}

			// The placeholder {1} takes the category condition later; the third query has none and
			// is appended after formatting.
			selectString1 += " WHERE (fl.flid IS NULL) AND {1}";
			selectString2 += " WHERE (fl.flid IS NULL) AND {1}";

			selectString1 += " AND ba.bArchiv=0";
			selectString2 += " AND lak.bArchiv=0";

			if(cArtikelAnzeigen) {
				selectString1 += " AND v.aABC='C'";
			}

			string sql;

			if(ArtID != 0) {
				selectString1 += " AND b.VariantenID=" + ArtID;
				selectString2 += " AND lak.VariantenID=" + ArtID;
			}
			else {
				string ArtWhere = SucheToolkit.GetSuchString(new string[] { "v.aArtikelnummer", "v.aBez", "b.abez1" }, suchstring);
				string KatWhere = SucheToolkit.GetSuchString(new string[] { "lak.aBestellnummer", "lak.aBezeichnung1", "lak.aBezeichnung2" }, suchstring);
				// An empty search yields the condition "(1=1)", in which case no filter is
				// appended.
				if(ArtWhere != "(1=1)")
					selectString1 += " AND " + ArtWhere.Replace("{", "{{").Replace("}", "}}");
				if(KatWhere != "(1=1)")
					selectString2 += " AND " + KatWhere.Replace("{", "{{").Replace("}", "}}");
			}

			if(artikelkategorie != null && artikelkategorie.KategorienID != artikelkategorie.Root) {
				selectString1 = string.Format(selectString1, " JOIN ArtikelKategorienzuordnung agz ON v.BasisArtikelID=agz.BasisArtikelID JOIN Kategorien k ON agz.KategorienID=k.KategorienID", " k.lft>=" + artikelkategorie.Left + " AND k.rgt<=" + artikelkategorie.Right + " AND k.root =" + artikelkategorie.Root);
				selectString2 = string.Format(selectString2, " JOIN lieferantenartikelkategorienzuordnung lgz ON lak.LieferantenArtikelstammID=lgz.LieferantenArtikelstammID JOIN Kategorien k ON lgz.KategorienID=k.KategorienID", " k.lft>=" + artikelkategorie.Left + " AND k.rgt<=" + artikelkategorie.Right + " AND k.root =" + artikelkategorie.Root);
			}
			else {
				selectString1 = string.Format(selectString1, "", "1=1");
				selectString2 = string.Format(selectString2, "", "1=1");
			}

			sql = selectString1 + " UNION " + selectString2 + " UNION " + selectString3;


			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql)) {
				while(reader.Read()) {
					// Built from the stored BedarfslisteID rather than from the selected columns.
					Einkaufsvorschlag Vorschlag = new Einkaufsvorschlag(reader.GetInt32("BedarfslisteID"), lagersplitten);
					ArtikelTyp Artikeltyp = ArtikelTyp.GetByID(reader.GetInt32("eArtikelTyp"));
					bool Ausgegraut = false;

					if(PPSLizenz && Artikeltyp == ArtikelTyp.Produktionsartikel) {
						if(reader.IsDBNull("bPPSArtikelInProduktionsliste")) {
							Ausgegraut = !prodArtikelInBedarfsliste;
						}
						else {
							Ausgegraut = reader.GetInt16("bPPSArtikelInProduktionsliste") != 0;
						}
					}
					Vorschlag.ArtikelBedarfsAlgorithmus = ArtikelBedarfsAlgorithmus;
					Vorschlag.Ausgegraut = Ausgegraut;
					Einkaufsvorschläge.Add(Vorschlag);
					if(!PermanentMengen.ContainsKey(Vorschlag))
						PermanentMengen.Add(Vorschlag, Vorschlag.MengeVK);
					else
						PermanentMengen[Vorschlag] += Vorschlag.MengeVK;
				}
			}

			return PermanentMengen;
		}

		/// <summary>
		/// Adds open quantities of running production orders to article suggestions: InProduktion
		/// is raised and orders not yet released are listed under Fertigungsaufträge. The first
		/// suggestion per article and place key is indexed and used, the same way as in
		/// BestellvorschlägeLaden.
		/// </summary>
		private void ProduktionsMengenBerücksichtigen(EinkaufsvorschlägeListe ErgebnisListe) {
			ArrayList arIDs = new ArrayList();
			ArrayList LagerIDs = new ArrayList();

			ZDictionary<int, ZDictionary<int, Einkaufsvorschlag>> ArtikelLagerVorschläge = new ZDictionary<int, ZDictionary<int, Einkaufsvorschlag>>();
			foreach(Einkaufsvorschlag Einkaufsvorschlag in ErgebnisListe) {
				if(Einkaufsvorschlag.ArtikelID.IsValidID()) {
					int LagerplatzID = lagersplitten ? Einkaufsvorschlag.Lager == null ? 0 : Einkaufsvorschlag.Lager.ID : lagerplatzdummy;
					if(Einkaufsvorschlag.ArtikelID.IsValidID()) {
						// An article ID enters arIDs once per new place key, so with splitting it
						// can appear more than once in the IN list.
						if(!ArtikelLagerVorschläge.ContainsKey(Einkaufsvorschlag.ArtikelID) || !ArtikelLagerVorschläge[Einkaufsvorschlag.ArtikelID].ContainsKey(LagerplatzID)) {
							arIDs.Add(Einkaufsvorschlag.ArtikelID);
							if(!ArtikelLagerVorschläge.ContainsKey(Einkaufsvorschlag.ArtikelID))
								ArtikelLagerVorschläge.Add(Einkaufsvorschlag.ArtikelID, new ZDictionary<int, Einkaufsvorschlag> { { LagerplatzID, Einkaufsvorschlag } });
							else
								ArtikelLagerVorschläge[Einkaufsvorschlag.ArtikelID].Add(LagerplatzID, Einkaufsvorschlag);

							if(lagersplitten && !LagerIDs.Contains(LagerplatzID))
								LagerIDs.Add(LagerplatzID);
						}
					}
				}
			}

			// No article suggestion means nothing to query, and the IN list below would otherwise
			// be empty.
			if(arIDs.Count == 0)
				return;


			string sql = "SELECT ba.eArtikeltyp, v.VariantenID, ba.fpFaktorVKzuPPS, ba.ppsEinheitID, fe.fpSollMenge AS FASollMenge, fe.fpSollMengeWE AS FASollMengeWE, fe.fpZusatzMenge AS FAZusatzMenge, fe.fpZusatzMengeWE AS FAZusatzMengeWE, fe.eStatus, fe.eArt, fe.aAuftragnummer, fap.fpEingelagert, fap.fpEingelagertWE, fe.AuftragID, lz.lagerplatzID";


			if(PPSLizenz)
				sql += ", zu.bPPSArtikelInProduktionsliste";

			sql += " FROM varianten v JOIN fertigungsauftrag fe ON fe.barchiv=0 AND v.TechnologieID = fe.OriginalTechnologieID AND fe.bFertigungsauftragTyp = 1 " +
						"JOIN fertigungsauftragsposition fap ON fap.barchiv=0 AND (fap.oberpositionID IS NULL) AND fe.AuftragID = fap.AuftragID " +
						"LEFT JOIN lagerplatz lz ON fap.lagerplatzID=lz.lagerplatzID ";
			// The storage place restriction is part of the LEFT JOIN's ON clause, while the
			// following inner join on the location still requires a place in a location flagged
			// for the requirement list.
			if(lagersplitten && LagerIDs.Count > 0) {
				sql += " AND lz.lagerplatzID IN (" + LagerIDs[0];
				for(int i = 1; i < LagerIDs.Count; i++)
					sql += ", " + LagerIDs[i];
				sql += ")";
			}
			sql += " JOIN lagerort lo ON lo.LagerOrtID = lz.LagerOrtID AND lo.bBedarfsliste = 1 " +
						"JOIN Basisartikel ba ON v.BasisartikelID = ba.BasisartikelID";

			if(PPSLizenz) {
				sql += " LEFT JOIN produktionsartikelzuordnung zu ON zu.variantenID = v.variantenID";
			}

			sql += " WHERE v.VariantenID IN (" + arIDs[0];

			for(int i = 1; i < arIDs.Count; i++) {
				sql += ", " + arIDs[i];
			}
			sql += ") AND ba.bArchiv=0";

			sql += " AND NOT (fe.eStatus =" + FertigungsauftragStatus.Abgeschlossen.ID + ")";

			if(suchstring != "")
				sql += " AND " + SucheToolkit.GetSuchString(new string[] { "v.aArtikelnummer", "v.aBez" }, suchstring) + " ";

			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql)) {
				while(reader.Read()) {
					ArtikelTyp Artikeltyp = ArtikelTyp.GetByID(reader.GetInt32("eArtikelTyp"));
					bool Ausgegraut = false;

					if(PPSLizenz && Artikeltyp == ArtikelTyp.Produktionsartikel) {

						if(reader.IsDBNull("bPPSArtikelInProduktionsliste")) {
							Ausgegraut = !prodArtikelInBedarfsliste;
						}
						else {
							Ausgegraut = reader.GetInt16("bPPSArtikelInProduktionsliste") != 0;
						}
					}

					if(Ausgegraut && delegierteAusblenden)
						continue;

					int artikelID = reader.GetInt32("VariantenID");
					int LagerplatzID = reader.GetNullsafeInt("LagerplatzID");
					Einkaufsvorschlag EKVorschlag = ArtikelLagerVorschläge[artikelID] == null ? null : ArtikelLagerVorschläge[artikelID][lagersplitten ? LagerplatzID : lagerplatzdummy];
					if(EKVorschlag != null) {
						// The running sum starts at zero in the article's PPS unit, so only order
						// quantities of that unit's category are added.
						WertEinheit PPSmenge = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(reader.GetInt32("ppsEinheitID")));
						WertEinheit NullWert = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(reader.GetInt32("ppsEinheitID")));

						WertEinheit faSollmenge = WE.GetWertEinheit(reader, "FASollMenge");
						WertEinheit faZusatzmenge = WE.GetWertEinheit(reader, "FAZusatzMenge");
						WertEinheit faEingelagert = WE.GetWertEinheit(reader, "fpEingelagert");


						// Target plus additional quantity minus stored quantity, each counted only
						// when its unit category matches.
						if(faSollmenge.AktEinheit.Kategorie == PPSmenge.AktEinheit.Kategorie)
							PPSmenge += faSollmenge;
						if(faZusatzmenge.AktEinheit.Kategorie == PPSmenge.AktEinheit.Kategorie)
							PPSmenge += faZusatzmenge;
						if(faEingelagert.AktEinheit.Kategorie == PPSmenge.AktEinheit.Kategorie)
							PPSmenge -= faEingelagert;

						// A factor of 0 counts as 1 so the division stays defined; example: 100
						// target, 10 additional, 30 stored and factor 4 give 80 / 4 = 20 in the
						// sales unit.
						decimal FaktorVkZuPps = reader.GetDecimal("fpFaktorVKzuPPS");
						if(FaktorVkZuPps == 0)
							FaktorVkZuPps = 1;

						decimal menge = PPSmenge.Wert / FaktorVkZuPps;

						// Orders in state Eingesteuert are not listed as entries, but their
						// positive remaining quantity is still added to InProduktion.
						if(reader.GetInt32("eStatus") != (int)FertigungsauftragStatus.Eingesteuert)
							EKVorschlag.Fertigungsaufträge.Add(new ArtikelBestandsbedingung("", 0, artikelID, menge, null, FertigungsauftragArt.GetAuftragArtKürzel(reader.GetInt32("eArt")) + reader.GetString("aAuftragnummer"), 0, reader.GetNullsafeInt("AuftragID")));
						if(menge > 0) EKVorschlag.InProduktion += menge;

						EKVorschlag.Ausgegraut = Ausgegraut;
					}
				}
			}
		}

		/// <summary>
		/// Adds suggestions for stock records below the threshold of the chosen algorithm, but only
		/// for article and place keys not already in the list; new ones get the summed stock
		/// figures and a storage place. Existing suggestions keep their figures and only receive
		/// the algorithm, and texts and supplier when they qualify.
		/// </summary>
		private void StammartikelUnterMindestBestandLaden(ArtikelBedarfsAlgorithmus Alg, EinkaufsvorschlägeListe ErgebnisListe, int ArtID, bool ProduktionsartikelAnzeigen) {
			ISOcode SprachfilterIso = User.Current.ISO639_2B;
			var artikelLagerVorschläge = new Dictionary<int, Dictionary<int, Einkaufsvorschlag>>();

			// Indexes the suggestions already loaded, with the place ID (0 if none) when splitting
			// and lagerplatzdummy otherwise, so stock records do not create duplicates.
			for(int i = 0; i < ErgebnisListe.Count; i++) {
				if(lagersplitten) {
					int LagerplatzID = ErgebnisListe[i].Lager == null ? 0 : ErgebnisListe[i].Lager.ID;
					if(ErgebnisListe[i].ArtikelID.IsValidID()) {
						if(artikelLagerVorschläge.ContainsKey(ErgebnisListe[i].ArtikelID)) {
							if(!artikelLagerVorschläge[ErgebnisListe[i].ArtikelID].ContainsKey(LagerplatzID))
								artikelLagerVorschläge[ErgebnisListe[i].ArtikelID].Add(LagerplatzID, ErgebnisListe[i]);
						}
						else
							artikelLagerVorschläge.Add(ErgebnisListe[i].ArtikelID, new Dictionary<int, Einkaufsvorschlag>() { { LagerplatzID, ErgebnisListe[i] } });
					}
				}
				else {
					int LagerplatzID = lagerplatzdummy;
					if(ErgebnisListe[i].ArtikelID.IsValidID()) {
						if(artikelLagerVorschläge.ContainsKey(ErgebnisListe[i].ArtikelID)) {
							if(!artikelLagerVorschläge[ErgebnisListe[i].ArtikelID].ContainsKey(LagerplatzID))
								artikelLagerVorschläge[ErgebnisListe[i].ArtikelID].Add(LagerplatzID, ErgebnisListe[i]);
						}
						else
							artikelLagerVorschläge.Add(ErgebnisListe[i].ArtikelID, new Dictionary<int, Einkaufsvorschlag>() { { LagerplatzID, ErgebnisListe[i] } });
					}
				}
			}
			string bedingung;
			string sql;

			// MinBestand and MinMaxBestand compare with the minimum, NormBestand with the larger
			// of norm and minimum (norm 3, minimum 5, stock 4 qualifies since 4 < 5), NullBestand
			// with 0; NurNachAufträgen adds nothing and any other value throws.
			if(Alg == ArtikelBedarfsAlgorithmus.MinBestand || Alg == ArtikelBedarfsAlgorithmus.MinMaxBestand)
				bedingung = "lv.fpBestand<lv.fpMinBestand ";
			else if(Alg == ArtikelBedarfsAlgorithmus.NormBestand)
				bedingung = "lv.fpBestand<IF(lv.fpNormBestand<lv.fpMinBestand,lv.fpMinBestand,lv.fpNormBestand) ";
			else if(Alg == ArtikelBedarfsAlgorithmus.NullBestand)
				bedingung = "lv.fpBestand<0 ";
			else if(Alg == ArtikelBedarfsAlgorithmus.NurNachAufträgen)
				return;
			else
				throw new InvalidOperationException();

			sql = "SELECT b.eArtikeltyp,v.fpLetzterEKP,l.kundenID AS lieferantID," +
				"v.aBez AS artikelbez,l.aFirm1 AS lieferantenbez,v.aArtikelnummer," +
				"lv.VariantenID,lv.LagerplatzID,IFNULL(ELT(b.eVkEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS aEinheit," +
				"SUM(lv.fpBestand) AS bestand,SUM(lv.fpNormbestand) AS norm,SUM(lv.fpMinBestand) AS minbestand,SUM(lv.fpMaxBestand) AS maxbestand, " +
				"v.DefaultLagerplatzID ";
			if(PPSLizenz == true)
				sql += ",zu.bPPSArtikelInProduktionsliste ";
			sql +=
				"FROM lagervariante lv LEFT JOIN varianten v ON lv.VariantenID=v.VariantenID " +
				"LEFT JOIN basisartikel b ON b.BasisartikelID=v.BasisartikelID " +
				"LEFT JOIN lagerplatz lp ON lv.LagerplatzID=lp.LagerplatzID " +
				"LEFT JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID " +
				"JOIN lagerort lo ON lo.LagerOrtID = lp.LagerOrtID AND lo.bBedarfsliste = 1 " +
				"JOIN ppseinheit eh ON eh.EinheitID=b.VkEinheitID " +
				"LEFT JOIN kunden l ON b.defaultlieferantID=l.kundenID{0}";
			if(PPSLizenz == true)
				sql += " LEFT JOIN produktionsartikelzuordnung zu ON zu.variantenID = v.variantenID";

			// Only records with nothing ordered, allocated or reserved qualify, outside the
			// goods-out area and in unlocked locations and areas; the threshold is checked per
			// record before grouping.
			sql += " WHERE {1} AND lp.LagerbereichID<>" + Lager.GetWarenausgangsLager().ID + " AND lo.bLagerSperre=0 AND lb.bBereichsperre=0" +
				" AND " + bedingung + "AND lv.fpBestellt=0 AND lv.fpVerfuegt=0 AND IFNULL(lv.fpReserviert,0)=0";

			if(ArtID != 0) {
				sql += " AND v.variantenID=" + ArtID;
			}
			else if(suchstring != "") {
				sql += " AND " + SucheToolkit.GetSuchString(new string[] { "v.aArtikelnummer", "v.aBez" }, suchstring).Replace("{", "{{").Replace("}", "}}");
			}
			sql += " AND b.bArchiv=0";

			if(ProduktionsartikelAnzeigen == false)
				sql += " AND b.eArtikelTyp<>" + ((int)ArtikelTyp.Produktionsartikel);

			if(artikelkategorie != null && artikelkategorie.KategorienID != artikelkategorie.Root) {
				sql = string.Format(sql, " JOIN ArtikelKategorienzuordnung agz ON v.BasisArtikelID=agz.BasisArtikelID JOIN Kategorien k ON agz.KategorienID=k.KategorienID", " k.lft>=" + artikelkategorie.Left + " AND k.rgt<=" + artikelkategorie.Right + " AND k.root =" + artikelkategorie.Root);
			}
			else {
				sql = string.Format(sql, "", " 1=1");
			}

			if(cArtikelAnzeigen) {
				sql += " AND v.aABC='C'";
			}

			// Grouped per place and variant, so one article can return several rows; without
			// splitting the first row creates the suggestion and later rows of other places find
			// it.
			sql += " GROUP BY lp.LagerplatzID,lv.VariantenID";

			LagerPlatz Standardlager = LagerEinrichtung.GetEinrichtung().Standardlager;

			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql)) {
				while(reader.Read()) {
					ArtikelTyp Artikeltyp = ArtikelTyp.GetByID(reader.GetInt32("eArtikelTyp"));
					bool Ausgegraut = false;

					if(PPSLizenz && Artikeltyp == ArtikelTyp.Produktionsartikel) {

						if(reader.IsDBNull("bPPSArtikelInProduktionsliste")) {
							Ausgegraut = !prodArtikelInBedarfsliste;
						}
						else {
							Ausgegraut = reader.GetInt16("bPPSArtikelInProduktionsliste") != 0;
						}
					}

					if(Ausgegraut && delegierteAusblenden)
						continue;

					int artikelID = reader.GetInt32("VariantenID");
					int lagerplatzID = reader.GetInt32("LagerplatzID");
					int VorschlagskeyLagerplatz = lagersplitten ? lagerplatzID : lagerplatzdummy;
					Einkaufsvorschlag EKVorschlag = artikelLagerVorschläge.ContainsKey(artikelID) && artikelLagerVorschläge[artikelID].ContainsKey(VorschlagskeyLagerplatz) ? artikelLagerVorschläge[artikelID][VorschlagskeyLagerplatz] : null;
					if(EKVorschlag == null) {
						EKVorschlag = new Einkaufsvorschlag(false, lagersplitten);
						ErgebnisListe.Add(EKVorschlag);
						if(artikelLagerVorschläge.ContainsKey(artikelID)) {
							if(!artikelLagerVorschläge[artikelID].ContainsKey(VorschlagskeyLagerplatz))
								artikelLagerVorschläge[artikelID].Add(VorschlagskeyLagerplatz, EKVorschlag);
						}
						else
							artikelLagerVorschläge.Add(artikelID, new Dictionary<int, Einkaufsvorschlag> { { VorschlagskeyLagerplatz, EKVorschlag } });

						EKVorschlag.ArtikelID = artikelID;
						EKVorschlag.Ausgegraut = Ausgegraut;
						EKVorschlag.NormBestand = reader.GetDecimal("Norm");
						EKVorschlag.MaxBestand = reader.GetDecimal("MaxBestand");
						EKVorschlag.MinBestand = reader.GetDecimal("MinBestand");
						EKVorschlag.Bestand = reader.GetDecimal("Bestand");

						// Without splitting the variant's default place is preferred, otherwise
						// the record's own place.
						if(!lagersplitten) {
							int DefaultLagerplatz = reader.GetNullsafeInt("DefaultLagerplatzID");
							LagerPlatz Lager = LagerManager.GetLagerPlatzEx(DefaultLagerplatz > 0 ? DefaultLagerplatz : lagerplatzID);
							if(Lager != null) {
								EKVorschlag.Lager = Lager;
							}
						}
						else {
							LagerPlatz Lager = LagerManager.GetLagerPlatzEx(lagerplatzID);
							if(Lager != null) {
								EKVorschlag.Lager = Lager;
							}
						}
					}
					EKVorschlag.ArtikelBedarfsAlgorithmus = ArtikelBedarfsAlgorithmus;
					if(ProduktionsartikelAnzeigen || Artikeltyp != ArtikelTyp.Produktionsartikel) {

						// A suggestion still lacking a place gets the base article's default
						// place, or the standard place from the settings.
						if(EKVorschlag.Lager == null) {
							var artikel = Artikel.Artikelstamm.Artikel.Load(artikelID);
							var defLager = artikel.BasisArtikel.DefaultLager;
							EKVorschlag.Lager = defLager == null ? Standardlager : defLager;
						}

						EKVorschlag.Bez1 = reader.GetString("Artikelbez");
						EKVorschlag.Artikelnummer = reader.GetString("aArtikelnummer");
						EKVorschlag.LieferantID = reader.GetNullsafeInt("LieferantID");
						EKVorschlag.Einheit = new ZJson(SprachfilterIso, reader.GetString("aEinheit")).GetString();
						EKVorschlag.EKP = reader.GetDecimal("fpLetzterEKP");
					}
				}
			}
		}

		/// <summary>
		/// Checks the computed suggestion against every permanent one: by article ID, else by
		/// catalog ID, else by first description, plus equal storage place when splitting. Each
		/// match subtracts the permanent quantity and copies the computed order entries onto the
		/// permanent suggestion. With no permanent suggestions the loop does not run and the
		/// suggestion is added unchanged.
		/// </summary>
		private void ZuListeHinzufügen(EinkaufsvorschlägeListe ErgebnisListe, Dictionary<Einkaufsvorschlag, decimal> PermanentMengen, Einkaufsvorschlag EinkaufVorschlag) {
			foreach(Einkaufsvorschlag PermanenterVorschlag in PermanentMengen.Keys) {
				bool PermanenterVorschlagGefunden = false;
				if(PermanenterVorschlag.ArtikelID.IsValidID()) {
					PermanenterVorschlagGefunden = PermanenterVorschlag.ArtikelID == EinkaufVorschlag.ArtikelID && (!lagersplitten || ((PermanenterVorschlag.Lager == null && EinkaufVorschlag.Lager == null) || (PermanenterVorschlag.Lager != null && EinkaufVorschlag.Lager != null && (PermanenterVorschlag.Lager.ID == EinkaufVorschlag.Lager.ID))));
				}
				else if(PermanenterVorschlag.LieferantenartikelID.IsValidID()) {
					PermanenterVorschlagGefunden = PermanenterVorschlag.LieferantenartikelID == EinkaufVorschlag.LieferantenartikelID && (!lagersplitten || ((PermanenterVorschlag.Lager == null && EinkaufVorschlag.Lager == null) || (PermanenterVorschlag.Lager != null && EinkaufVorschlag.Lager != null && (PermanenterVorschlag.Lager.ID == EinkaufVorschlag.Lager.ID))));
				}
				else
					PermanenterVorschlagGefunden = PermanenterVorschlag.Bez1 == EinkaufVorschlag.Bez1;
				if(PermanenterVorschlagGefunden) {
					EinkaufVorschlag.MengeVK -= PermanenterVorschlag.MengeVK;
					foreach(ArtikelBestandsbedingung Auftrag in EinkaufVorschlag.Bestellungen) {
						PermanenterVorschlag.Bestellungen.Add(Auftrag);
					}
					foreach(ArtikelBestandsbedingung Auftrag in EinkaufVorschlag.Fertigungsaufträge) {
						PermanenterVorschlag.Fertigungsaufträge.Add(Auftrag);
					}
					foreach(ArtikelBestandsbedingung Auftrag in EinkaufVorschlag.Aufträge) {
						PermanenterVorschlag.Aufträge.Add(Auftrag);
					}
				}
				// Checked after every permanent suggestion: example 12 computed minus 8 permanent
				// leaves 4 and is added; minus 15 gives -3, so the suggestion is deleted and not
				// added.
				if(EinkaufVorschlag.MengeVK <= 0) {
					EinkaufVorschlag.Delete();
					return;
				}
			}

			ErgebnisListe.Add(EinkaufVorschlag);
		}
		#endregion

		#region WICHTIGE SONSTIGE VARIABLEN
		private bool ArtikelOhneLagerpflege;
		private bool cArtikelAnzeigen;

		private bool delegierteAusblenden;

		/// <summary>
		/// Decides whether suggestions are kept per storage place or one per article.
		/// </summary>
		private bool lagersplitten;
		private bool LBSanzeigen;

		private bool mitAbrufAufträgen;
		private bool mitAbrufBestellungen;

		private bool PPSLizenz;

		private bool produktionsartikelAnzeigen;

		private bool prodArtikelInBedarfsliste;

		/// <summary>
		/// Extra days beyond the lead time for the delivery horizon; -1 disables the horizon filter
		/// in every loader.
		/// </summary>
		private int TageVorVorlauf;

		/// <summary>
		/// Shared place key used when lagersplitten is off, so all stock of an article maps to one
		/// suggestion.
		/// </summary>
		private int lagerplatzdummy = -1;

		private string suchstring;

		/// <summary>
		/// Read from the settings once when the instance is created; these days are subtracted from
		/// due dates before the horizon checks.
		/// </summary>
		private int Lieferzeitpuffer = WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().Lieferpufferzeit;

		private Kategorie artikelkategorie;
		#endregion
	}
}
