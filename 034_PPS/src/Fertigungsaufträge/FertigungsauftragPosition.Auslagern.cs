/*
 * Handles stock movements and queries for one production order position. ProduktAuslagern books a
 * produced quantity out of stock inside one database transaction and returns an error text instead
 * of throwing. It checks available single objects, saves an EntnahmeEinlagerungZuo record, logs
 * history, calls the stock module, lowers Eingelagert and moves the booked quantity into stock
 * planning. The withdrawal and return methods record a movement, then change Entnahme and IstMenge
 * and persist them through SichereLagerstand. Recursive helpers walk the position tree, edit mode
 * goes through rowVersionInfo, and two small helper classes wrap a work-step lookup and a split of
 * the good quantity.
 */
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WindowsControlLibrary.Interfaces.PPSLagerverwaltung;
namespace PPS.Fertigungsaufträge{
	public partial class FertigungsauftragPosition : DatabaseLibrary.Base.ILockableDatensatz, DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow, IFertigungsauftragPosition, IFertigungsauftragPositionLight, WindowsControlLibrary.Interfaces.IFertigungsauftragPositionWCL{
		/// <summary>
		/// Runs only while the article's Inventurwert is still zero, so an existing value is never
		/// overwritten. It loads the most recently calculated current calculation of KomponentenID,
		/// recalculates it, and stores the unit cost of its first entry as the inventory value.
		/// </summary>
		private void BerechenetInventurWert(){
         if (this.WaWiArtikel.Inventurwert == 0m){
					// The grouping yields one row per current calculation of the technology;
					// sorting by dateLetzteKalk descending with LIMIT 1 keeps the latest one, and
					// column 1 of that row is its KalkulationsID.
					System.Text.StringBuilder stringBuilder = (new System.Text.StringBuilder()).Append("SELECT COUNT(ks.KalkMengenStaffelID) AS anzahl, ").Append("k.Kalkulationsid ").Append("FROM Kalkulation k ").Append("LEFT JOIN KalkMengenStaffel ks ON k.KalkulationsID = ks.KalkulationsID ").Append("WHERE k.TechnologieID =").Append(this.KomponentenID.ToString()).Append(" AND k.bAktuell = 1 ").Append("GROUP BY k.KalkulationsID ").Append("ORDER BY k.dateLetzteKalk ").Append("DESC LIMIT 1");
					// An empty or null result means the technology has no current calculation, and
					// Inventurwert then stays zero.
					System.Collections.IList list = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleRow_Raw(stringBuilder.ToString());
					if (!(list== null) && list.Count!= 0){
						PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation = new PPS.Planung.Technologien.Kalkulation.Kalkulation(System.Convert.ToInt32(((object[])(object)list)[1]));
						// The && chain short-circuits, so KalkulierenOptional only runs when the
						// collection has an entry, and the value is only written if the
						// calculation reports success and KalkulationsGrundlagen is non-empty.
						if (kalkulation.KalkulationCollection.Count != 0 && PPS.Planung.Technologien.Kalkulation2.Kalkulator.KalkulierenOptional(kalkulation.KalkulationCollection[0], kalkulation, false, (PPS.PPSUtils.KalkulationMatrix) null, (System.Text.StringBuilder) null, true) && kalkulation.KalkulationsGrundlagen.Count != 0){
							// Cost divided by the quantity the entry applies from. For example,
							// SelbstkostenMitZuschlag 500 with MengeAb 10 gives 50 per unit; a
							// MengeAb of 0 is replaced by 1, so the result would be 500 instead of
							// a division by zero.
							this.WaWiArtikel.Inventurwert = kalkulation.KalkulationCollection[0].SelbstkostenMitZuschlag/(kalkulation.KalkulationCollection[0].MengeAb.Wert == 0m ? 1m : kalkulation.KalkulationCollection[0].MengeAb.Wert);
						}
					}
				}
      }
      /// <summary>
      /// Convenience overload: the plain number is taken as being in the current unit of SollMenge
      /// and passed on to the WertEinheit overload.
      /// </summary>
      public string ProduktAuslagern(decimal menge, string seriennr, string chargennr, string zeichnnr, string versionnr, DatabaseLibrary.ZephirDate dateHerstellung, bool erstesObjekt){
				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit volleMenge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(menge, SollMenge.AktEinheit);
				return this.ProduktAuslagern(volleMenge, seriennr, chargennr, zeichnnr, versionnr, dateHerstellung, erstesObjekt);
      }
      /// <summary>
      /// Returns an empty string on success and a message otherwise. Exceptions inside the
      /// transaction are caught and turned into their Message, so callers must check the returned
      /// text rather than catch.
      /// </summary>
      public string ProduktAuslagern(WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit menge, string seriennr, string chargennr, string zeichnnr, string versionnr, DatabaseLibrary.ZephirDate dateHerstellung, bool erstesObjekt){
				string result = "";
				bool flag = false;
				// The manual booking is refused only when every condition holds: setup available,
				// complete, automatic matching on, the setup's storage location equals this
				// position's, and LagerBuchen off.
				if (WaWi.ImportExport.Kardex.MsSQLEinrichtung.KardexMöglich){
					WaWi.ImportExport.Kardex.MsSQLEinrichtung msSQLEinrichtung = new WaWi.ImportExport.Kardex.MsSQLEinrichtung(WindowsControlLibrary.Benutzerverwaltung.User.Current);
					flag = msSQLEinrichtung.Vollständig;
					flag = (flag && msSQLEinrichtung.AutomatischerAbgleich);
					flag = (flag && msSQLEinrichtung.Lagerplatz == this.Lagerplatz);
					flag = (flag && !WaWi.ImportExport.Kardex.MsSQLEinrichtung.LagerBuchen);
				}
				// This early return happens before BeginTransaction, so nothing needs to be rolled
				// back.
				if (flag){
					result = "Die Lagerverwaltung für diesen Produktionsartikel wird von der Kardex Schnittstelle übernommen.";
					result = (result ?? "");
					result += "Manuelle Lagerverwaltung für dieses Produkt ist deaktiviert.";
					return result;
				}
				// Every write below shares this transaction; Commit is reached only after the last
				// planning save, and any exception rolls all of them back.
				this.dbConn.BeginTransaction();
				try{
					Fertigungsauftrag fertigungsauftrag = this.FEAuftrag;
					WaWi.Artikel.Artikelstamm.BasisArtikel basisArtikel = this.WaWiArtikel.BasisArtikel;
					// From here menge.Wert is read after ConvertTo with the article's PPS unit,
					// and num holds that amount converted to the sales unit, which the stock
					// module and the availability check use.
					menge.ConvertTo(basisArtikel.PPSEinheit);
					decimal num = basisArtikel.PpsEinheitZuVkEinheit(menge.Wert);
					// The availability check runs only when at least one identifying attribute or
					// a production date is given; without any of them no single-object quantity is
					// checked here.
					if ((seriennr != null && seriennr.Length != 0) || (chargennr != null && chargennr.Length != 0) || (zeichnnr != null && zeichnnr.Length != 0) || (versionnr != null && versionnr.Length != 0) || dateHerstellung != null){
						// Sums the quantity of single objects of this variant on this storage
						// location that are not yet bound to a position (FapID IS NULL); each
						// given attribute adds one more filter, with string values escaped.
						string query = "SELECT SUM(fpmenge) AS menge FROM lagereinzelobjekte WHERE VariantenID=" + this.WaWiArtikel.ID.ToString() + " AND LagerplatzID=" + this.lagerPlatzID.ToString() + " AND FapID IS NULL";
						if (seriennr != null && seriennr.Length > 0){
							query = query + " AND aSeriennummer='" + DatabaseLibrary.DbTools.Escape(seriennr) + "'";
						}
						if (chargennr != null && chargennr.Length > 0){
							query = query + " AND aChargennummer='" + DatabaseLibrary.DbTools.Escape(chargennr) + "'";
						}
						if (zeichnnr != null && zeichnnr.Length > 0){
							query = query + " AND aZeichnungsnummer='" + DatabaseLibrary.DbTools.Escape(zeichnnr) + "'";
						}
						if (versionnr != null && versionnr.Length > 0){
							query = query + " AND aVersion='" + DatabaseLibrary.DbTools.Escape(versionnr) + "'";
						}
						if (dateHerstellung != null){
							query = query + " AND dateHerstellung = " + DatabaseLibrary.DbTools.DateToDBValue(dateHerstellung);
						}
						using (DatabaseLibrary.IDataReaderEx idataReaderEx = this.dbConn.getResultReaderEx(query)){
							// Fails when no row comes back or the matching quantity is less than
							// num. For example, 3 matching pieces against a requested 5 throws
							// here, the catch rolls back and the translated text with the
							// attributes and location becomes the return value.
							if (!((System.Data.IDataReader) idataReaderEx).Read() || ((DatabaseLibrary.IDataRecordEx) idataReaderEx).GetNullsafeDecimal("menge") < num){
								throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Das ausgewählte Objekt wurde nicht gefunden.") + "\r\n" + WindowsControlLibrary.Globalization.Sprachtools.Translate("S/N: {0}\r\nC/N: {1}\r\nZ/N: {2}\r\nVersion: {3}\r\nMenge: {4}\r\nLager: {5}\r\n", new object[]{seriennr, chargennr, zeichnnr, versionnr, num.ToString("n2"), WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(this.lagerPlatzID).FullName}));
							}
						}
					}
					// The movement record stores the quantity negated in the PPS unit and is
					// marked as not a withdrawal, with the attributes of the booked object.
					PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo entnahmeEinlagerungZuo = new PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo(this, this.AuftragID, this.lagerPlatzID, new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(-menge.Wert, menge.AktEinheit));
					// The timestamp comes from the database connection's GetDateTime, not from the
					// local clock.
					entnahmeEinlagerungZuo.Eintrag = new DatabaseLibrary.FenvitoDate(this.dbConn.GetDateTime());
					entnahmeEinlagerungZuo.Serial = seriennr;
					entnahmeEinlagerungZuo.Charge = chargennr;
					entnahmeEinlagerungZuo.Zeichnungsnummer = zeichnnr;
					entnahmeEinlagerungZuo.Version = versionnr;
					entnahmeEinlagerungZuo.IstEntnahme = false;
					entnahmeEinlagerungZuo.WurdeDurchgeführt = true;
					entnahmeEinlagerungZuo.HerstellungsDatum = DatabaseLibrary.FenvitoDate.From(dateHerstellung);
					entnahmeEinlagerungZuo.Save();
					PPS.Planung.Technologien.Logging.History.SaveLogInfo(fertigungsauftrag.VolleNummer + ":" + WindowsControlLibrary.Globalization.Sprachtools.Translate(" Ausgelagerte Menge: {0} vom Lager '{1}'", new object[]{entnahmeEinlagerungZuo.Menge.ToString(), entnahmeEinlagerungZuo.Lagerplatz.FullName}), fertigungsauftrag, PPS.Planung.Technologien.Logging.HistoryTables.Fertigungsauftrag);
					// The stock module gets the quantity in the sales unit (num), the saved
					// movement record as its stock object, and this position's storage location.
					WaWi.Artikel.Lagerverwaltung.ArtikelObjekt artikelObjekt = new WaWi.Artikel.Lagerverwaltung.ArtikelObjekt();
					artikelObjekt.Artikel = this.WaWiArtikel;
					artikelObjekt.LagerObjekt = entnahmeEinlagerungZuo;
					artikelObjekt.LagerObjekt.Menge = num;
					artikelObjekt.LagerPlatz = this.Lagerplatz;
					artikelObjekt.Menge = num;
					artikelObjekt.LagerObjekt.Version = versionnr;
					// Charge, serial and drawing number are passed on only for serial-managed
					// articles; an empty drawing number falls back to the order's
					// ZeichnungsNummer.
					if (artikelObjekt.SerialFührung){
						artikelObjekt.LagerObjekt.Charge = chargennr;
						artikelObjekt.LagerObjekt.Serial = seriennr;
						artikelObjekt.LagerObjekt.Zeichnungsnummer = ((!System.String.IsNullOrEmpty(zeichnnr)) ? zeichnnr : fertigungsauftrag.ZeichnungsNummer);
					}
					WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsobjekt bewegungsobjekt = new WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsobjekt(WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsobjekt.FEAUFTRAG, fertigungsauftrag.AuftragNummer.ToString(), fertigungsauftrag.ID, this.ID, WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsbereich.Produktion);
					// erstesObjekt sets the inventory warning flag on the movement history object.
					bewegungsobjekt.Inventurwarnung = erstesObjekt;
					WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.Aus_lagern_AO(artikelObjekt, null, bewegungsobjekt, null, default(WaWi.Artikel.Lagerverwaltung.Option), false);
					// Eingelagert is reduced by menge in the PPS unit and then persisted with
					// SichereLagerstand.
					this.Eingelagert -= menge;
					this.SichereLagerstand();
					// num2 is the quantity still to be added to stock planning; it is read from
					// artikelObjekt after the stock call.
					decimal num2 = artikelObjekt.Menge;
					// Only the first planning entry of type Produziert on the same storage
					// location receives the quantity; the loop then sets the remainder to zero and
					// stops.
					foreach (WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung lagerplanung in WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung.GetLagerPlanung(fertigungsauftrag.ID, this.WaWiArtikel, -1)){
						if (lagerplanung.LagerPlatz == artikelObjekt.LagerPlatz && (WindowsControlLibrary.Base.EnumWrapper) lagerplanung.LagerplanungsTyp == (WindowsControlLibrary.Base.EnumWrapper) WaWi.Artikel.Lagerverwaltung.Lagerplanung.LagerplanungsTyp.Produziert){
							lagerplanung.Menge += num2;
							num2 = 0m;
							lagerplanung.Save();
							break;
						}
					}
					// Without a matching entry, and only while the order is not Abgeschlossen, a
					// new Produziert planning entry with priority 100 is created, dated to
					// EingesteuertAm when that is set.
					if (fertigungsauftrag.Status != (WindowsControlLibrary.Base.EnumWrapper) WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Abgeschlossen && num2 != 0m){
						WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung lagerplanung = new WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung(WaWi.Artikel.Lagerverwaltung.Lagerplanung.LagerplanungsTyp.Produziert);
						lagerplanung.Menge = num2;
						lagerplanung.Belegnummer = fertigungsauftrag.VolleNummer;
						lagerplanung.FertigungsauftragID = fertigungsauftrag.ID;
						lagerplanung.LagerPlatz = artikelObjekt.LagerPlatz;
						lagerplanung.Artikel = this.WaWiArtikel;
						lagerplanung.Erstellt = System.DateTime.Now;
						lagerplanung.Priorität = 100;
						if (fertigungsauftrag.EingesteuertAm != null){
							lagerplanung.Termin = fertigungsauftrag.EingesteuertAm.Date;
						}
						lagerplanung.Save();
					}
					this.dbConn.Commit();
				}
				catch (System.Exception ex){
					this.dbConn.Rollback();
					result = ex.Message;
				}
				return result;
      }
      /// <summary>
      /// Overload that returns the single object's full quantity.
      /// </summary>
      public void NummerobjektEinlagern(WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt leo){
				this.NummerobjektEinlagern(leo, leo.Menge);
      }
      /// <summary>
      /// Returns a numbered single object from the position back to stock. The return is stored as
      /// a withdrawal with negative quantity, so Entnahme and IstMenge go down. No transaction is
      /// opened and exceptions reach the caller.
      /// </summary>
      public void NummerobjektEinlagern(WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt leo, decimal einlagerMenge){
				WaWi.Artikel.Lagerverwaltung.ArtikelObjekt artikelObjekt = new WaWi.Artikel.Lagerverwaltung.ArtikelObjekt();
				artikelObjekt.LagerPlatz = WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(leo.LagerplatzID);
				artikelObjekt.Menge = einlagerMenge;
				artikelObjekt.LagerObjekt = leo;
				artikelObjekt.EKP = leo.EKP;
				artikelObjekt.ArtikelID = leo.VariantenID;
				artikelObjekt.Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(leo.VariantenID);
				PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition materialPosition = null;
				// There is no break, so if several material positions share the variant, the last
				// one found is used.
				foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition materialPosition2 in this.TechPosition.MaterialCollection){
					if (materialPosition2.VariantenID == this.wawiArtikel.VariantenID){
						materialPosition = materialPosition2;
					}
				}
				int num = 0;
				// Without a matching material position, the assignment ID is looked up in the
				// database: material assignments of this technology position whose technology has
				// the same aTechnologieNummer as the variant's technology; the first row is used.
				if (materialPosition == null){
					DatabaseLibrary.ZephirDataTable zephirDataTable = new DatabaseLibrary.ZephirDataTable(this.dbConn, "SELECT tpmz.TechPosMatZuordnungID FROM techPosMatZuordnung tpmz JOIN technologie t1 ON tpmz.TechnologieID=t1.TechnologieID JOIN technologie t2 ON t1.aTechnologieNummer=t2.aTechnologieNummer JOIN varianten v ON t2.TechnologieID=v.TechnologieID AND v.VariantenID=" + this.wawiArtikel.VariantenID.ToString() + " WHERE tpmz.TechPosID=" + this.techPosID.ToString());
					zephirDataTable.First();
					num = ((DatabaseLibrary.DataRecord) zephirDataTable).GetInt32(0);
				}
				// The quantity is converted from the sales unit into the PPS unit and negated; for
				// example, returning 2 sales units that equal 2 PPS units gives -2.
				PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo entnahmeEinlagerungZuo = new PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo(this, this.AuftragID, leo.LagerplatzID, new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(-artikelObjekt.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(einlagerMenge), artikelObjekt.Artikel.BasisArtikel.PPSEinheit));
				entnahmeEinlagerungZuo.LagerplatzID = leo.LagerplatzID;
				entnahmeEinlagerungZuo.LagerEinzelobjektID = leo.ID;
				// A withdrawal proposal with quantity zero is created only to obtain an ID for the
				// record; it uses the database lookup result when that is non-zero, otherwise the
				// material position's assignment ID.
				entnahmeEinlagerungZuo.EntnahmeVorschlagID = new PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag(artikelObjekt.ArtikelID, leo.LagerplatzID, this.ID, new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0m, entnahmeEinlagerungZuo.Menge.AktEinheit), (num == 0) ? materialPosition.MatZuOrdnungID : num).ID;
				entnahmeEinlagerungZuo.Materialschein = this.FEAuftrag.MaterialEntnahmeSchein;
				entnahmeEinlagerungZuo.Eintrag = new DatabaseLibrary.FenvitoDate(this.dbConn.GetDateTime());
				entnahmeEinlagerungZuo.Serial = leo.Serial;
				entnahmeEinlagerungZuo.Charge = leo.Charge;
				entnahmeEinlagerungZuo.Zeichnungsnummer = leo.Zeichnungsnummer;
				entnahmeEinlagerungZuo.IstEntnahme = true;
				entnahmeEinlagerungZuo.WurdeDurchgeführt = true;
				entnahmeEinlagerungZuo.Save();
				// Adding the negative record quantity lowers both counters; with -2, an IstMenge
				// of 10 becomes 8.
				this.IstMenge += entnahmeEinlagerungZuo.Menge;
				this.Entnahme += entnahmeEinlagerungZuo.Menge;
				this.SichereLagerstand();
				WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsobjekt bewegungsobjekt = new WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsobjekt(WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsobjekt.FEAUFTRAG, this.FEAuftrag.AuftragNummer.ToString(), entnahmeEinlagerungZuo.AuftragID, this.ID, WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsbereich.Produktion);
				// The stock module books the return only after the record and the counters have
				// been saved.
				WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.NummernobjektRückgabe_PPS(artikelObjekt, bewegungsobjekt);
      }
      /// <summary>
      /// Withdraws material for this position through the stock module's provision routine, in the
      /// sales unit. The counters change only if that call returns true; on false nothing here is
      /// changed and the method returns false.
      /// </summary>
      public bool Lagerentnahme(WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit menge, WaWi.Artikel.Lagerverwaltung.LagerPlatz lagerplatz, WaWi.Geschäftspartner.Geschäftspartner gp, PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo zuo){
				WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsobjekt bewegungsobjekt = new WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsobjekt(WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsobjekt.FEAUFTRAG, this.feAuftrag.AuftragNummer.ToString(), this.feAuftrag.ID, this.ID, WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsbereich.Produktion);
				decimal num = this.WaWiArtikel.BasisArtikel.PpsEinheitZuVkEinheit(menge.Convert(this.WaWiArtikel.BasisArtikel.PPSEinheit).Wert);
				if (WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.AuslagernBeistellung_2ndFnkt(this.WaWiArtikel, lagerplatz, bewegungsobjekt, num, gp, zuo, true, false)){
					this.Entnahme += menge;
					this.IstMenge += menge;
					this.SichereLagerstand();
					return true;
				}
				return false;
      }
      /// <summary>
      /// Withdraws a given single object: the stock module books it out first, then a withdrawal
      /// record with the positive quantity is saved, and Entnahme and IstMenge are raised. Article
      /// and storage location come from leoEntnahme, not from this position.
      /// </summary>
      public void Lagerentnahme(WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit menge, WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt leoEntnahme, WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt leoLager, PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein ms, int entnahmeVorschlagID, WaWi.Artikel.Lagerverwaltung.LEOTyp LeoTyp){
				WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsobjekt bewegungsobjekt = new WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsobjekt(WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsobjekt.FEAUFTRAG, this.feAuftrag.AuftragNummer.ToString(), this.feAuftrag.ID, this.ID, WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsbereich.Produktion);
				decimal num = this.WaWiArtikel.BasisArtikel.PpsEinheitZuVkEinheit(menge.Convert(this.WaWiArtikel.BasisArtikel.PPSEinheit).Wert);
				WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.Auslagern_PPS(WaWi.Artikel.Artikelstamm.Artikel.Load(leoEntnahme.VariantenID), WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(leoEntnahme.LagerplatzID), num, bewegungsobjekt, leoEntnahme, null, LeoTyp);
				PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo entnahmeEinlagerungZuo = new PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo(this, this.AuftragID, leoEntnahme.LagerplatzID, menge);
				entnahmeEinlagerungZuo.Serial = leoEntnahme.Serial;
				entnahmeEinlagerungZuo.Charge = leoEntnahme.Charge;
				entnahmeEinlagerungZuo.IstEntnahme = true;
				entnahmeEinlagerungZuo.Materialschein = ms;
				entnahmeEinlagerungZuo.WurdeDurchgeführt = true;
				entnahmeEinlagerungZuo.EntnahmeVorschlagID = entnahmeVorschlagID;
				entnahmeEinlagerungZuo.Eintrag = (DatabaseLibrary.FenvitoDate) this.dbConn.GetDateTime();
				// The linked single-object ID is taken from leoLager only when one is given;
				// otherwise it is left unset.
				if (leoLager != null){
					entnahmeEinlagerungZuo.LagerEinzelobjektID = leoLager.ID;
				}
				entnahmeEinlagerungZuo.Save();
				this.Entnahme += menge;
				this.IstMenge += menge;
				this.SichereLagerstand();
      }
      /// <summary>
      /// Because &amp;&amp; binds tighter than ||, the first branch covers Material positions and
      /// Technologie positions other than the main position; those count as withdrawn when IstMenge
      /// is above zero.
      /// </summary>
      public bool MaterialEntnommen(){
        if (this.typ == (WindowsControlLibrary.Base.EnumWrapper) WindowsControlLibrary.Interfaces.FAPositionsTyp.Material || this.typ == (WindowsControlLibrary.Base.EnumWrapper) WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie && this.feAuftrag.HauptPosition != this){
					return this.IstMenge.Wert > 0m;
				}
				// The main position and work steps count as withdrawn if any visible or hidden
				// sub-position, checked recursively, has withdrawn material; every other type
				// returns false.
				if (this.feAuftrag.HauptPosition == this || this.typ == (WindowsControlLibrary.Base.EnumWrapper) WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang){
					foreach (object obj in (System.Collections.IEnumerable) this.unterPositionen){
						if (((FertigungsauftragPosition) obj).MaterialEntnommen()){
							return true;
						}
					}
					foreach (object obj in (System.Collections.IEnumerable) this.verdeckteUnterPositionen){
						if (((FertigungsauftragPosition) obj).MaterialEntnommen()){
							return true;
						}
					}
				}
				return false;
      }
      /// <summary>
      /// Only direct sub-positions are checked; returns true when one is a machine or machine pool.
      /// </summary>
      public bool FAPHatMachinen(){
				foreach (FertigungsauftragPosition fertigungsauftragPosition in this.unterPositionen){
					if (fertigungsauftragPosition.Typ == (WindowsControlLibrary.Base.EnumWrapper) WindowsControlLibrary.Interfaces.FAPositionsTyp.Maschine || fertigungsauftragPosition.Typ == (WindowsControlLibrary.Base.EnumWrapper) WindowsControlLibrary.Interfaces.FAPositionsTyp.MaschPool){
						return true;
					}
				}
				return false;
      }
      /// <summary>
      /// Only direct sub-positions are checked; returns true when one is a wage pool, employee or
      /// labour group.
      /// </summary>
      public bool FAPHatArbeitskraft(){
				foreach (FertigungsauftragPosition fertigungsauftragPosition in this.unterPositionen){
					if (fertigungsauftragPosition.Typ == (WindowsControlLibrary.Base.EnumWrapper) WindowsControlLibrary.Interfaces.FAPositionsTyp.LohnPool || fertigungsauftragPosition.Typ == (WindowsControlLibrary.Base.EnumWrapper) WindowsControlLibrary.Interfaces.FAPositionsTyp.Mitarbeiter || fertigungsauftragPosition.Typ == (WindowsControlLibrary.Base.EnumWrapper) WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitskraftgruppe){
						return true;
					}
				}
				return false;
      }
      /// <summary>
      /// Depth-first, parent before children, over visible sub-positions only.
      /// </summary>
      public System.Collections.ArrayList GetPositionen(){
				System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
				arrayList.Add(this);
				foreach (FertigungsauftragPosition fertigungsauftragPosition in this.UnterPositionen){
					arrayList.AddRange(fertigungsauftragPosition.GetPositionen());
				}
				return arrayList;
      }
      /// <summary>
      /// Like GetPositionen, but each subtree also includes the hidden sub-positions, which are
      /// listed after the visible ones.
      /// </summary>
      public System.Collections.ArrayList GetPositionenInclGelöschte(){
				System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
				arrayList.Add(this);
				foreach (FertigungsauftragPosition fertigungsauftragPosition in this.UnterPositionen){
					arrayList.AddRange(fertigungsauftragPosition.GetPositionenInclGelöschte());
				}
				foreach (FertigungsauftragPosition fertigungsauftragPosition in this.VerdeckteUnterPositionen){
					arrayList.AddRange(fertigungsauftragPosition.GetPositionenInclGelöschte());
				}
				return arrayList;
      }
      /// <summary>
      /// A position is added when typen contains its Typ, but its sub-positions are searched either
      /// way, so matches below an excluded parent are still returned.
      /// </summary>
      public System.Collections.ArrayList GetPositionen(System.Collections.ArrayList typen){
				System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
				if (typen.Contains(this.Typ)){
					arrayList.Add(this);
				}
				foreach (FertigungsauftragPosition fertigungsauftragPosition in this.UnterPositionen){
					arrayList.AddRange(fertigungsauftragPosition.GetPositionen(typen));
				}
				return arrayList;
      }
      /// <summary>
      /// Subtracts the article's order lead time in whole days from the start date; without an
      /// article or lead time the date of beginn is returned. Convert.ToInt32 rounds to the nearest
      /// integer, ties to even, so a lead time of 2.5 days subtracts 2 days.
      /// </summary>
      public DatabaseLibrary.ZephirDate BerechneBestelldatum(DatabaseLibrary.ZephirDate beginn){
				if (this.WaWiArtikel != null && this.WaWiArtikel.VorlaufBestellung != null){
					System.DateTime dateTime = beginn.Date;
					return new DatabaseLibrary.ZephirDate(dateTime.Subtract(new System.TimeSpan(System.Convert.ToInt32(this.WaWiArtikel.VorlaufBestellung.Wert), 0, 0, 0)));
				}
				return new DatabaseLibrary.ZephirDate(beginn.Date);
      }
      /// <summary>
      /// A null number text gives an empty string, an empty one gives just Bezeichnung, and
      /// otherwise the number is appended in brackets, as "Bezeichnung(10)".
      /// </summary>
      public override string ToString(){
				if (this.PositionsNummerText != null){
					if (this.PositionsNummerText.Length == 0){
						return this.Bezeichnung;
					}
					return this.Bezeichnung + "(" + this.PositionsNummerText + ")";
				}
				return "";
      }
      /// <summary>
      /// Checks that adding the reported deltas to the stored totals keeps each one non-negative.
      /// Good quantity and extra work are checked together with IstMenge and Mehrarbeit; for
      /// example, an IstMenge of 5 with a gutmenge delta of -7 sums to -2 and throws.
      /// </summary>
      private void checkPositiveWerte(WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit nacharbeit, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit ausschuss, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit gutmenge, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit mehrarbeit){
				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit summe = nacharbeit + this.Nacharbeit;
				if (summe.Wert < 0m){
					throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Summierte Nacharbeit kann nicht negativ sein.", new object[]{summe.ToString()}));
				}
				summe = ausschuss + this.Ausschuss;
				if (summe.Wert < 0m){
					throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Summierter Ausschuss kann nicht negativ sein.", new object[]{summe.ToString()}));
				}
				summe = gutmenge + mehrarbeit + this.IstMenge + this.Mehrarbeit;
				if (summe.Wert < 0m){
					throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Summierte zurückgemeldete Menge kann nicht negativ sein.", new object[]{summe.ToString()}));
				}
      }
      /// <summary>
      /// Row lock on the FertigungsauftragsPosition row keyed by PositionID for the current user;
      /// the overload below also passes a hash.
      /// </summary>
      private WindowsControlLibrary.DataRowLocker CreateDataRowLocker(){
				return new WindowsControlLibrary.DataRowLocker(WindowsControlLibrary.Benutzerverwaltung.User.Current, "FertigungsauftragsPosition", "PositionID", this.ID);
      }
      private WindowsControlLibrary.DataRowLocker CreateDataRowLocker(ulong hash){
				return new WindowsControlLibrary.DataRowLocker(WindowsControlLibrary.Benutzerverwaltung.User.Current, "FertigungsauftragsPosition", "PositionID", this.ID, hash);
      }
      /// <summary>
      /// Reloads the quantities before entering edit mode, so editing starts from stored values. A
      /// lock held by someone else becomes an ApplicationException naming that user.
      /// </summary>
      public bool QueryEditmode(){
				try{
					this.LadeMengen();
					if (this.rowVersionInfo.QueryEditmode()){
						return true;
					}
					return false;
				}
				catch (WindowsControlLibrary.EditmodeFailedException ex){
					throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Bereich kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", new object[]{ex.User.VollName}));
				}
      }
      /// <summary>
      /// Does nothing when no row version info exists.
      /// </summary>
      public void LeaveEditmode(){
				if (this.rowVersionInfo != null){
					this.rowVersionInfo.LeaveEditmode();
				}
      }
      public bool Editiermodus{
      	get{
            return this.rowVersionInfo.Editiermodus;
         }
      }
      /// <summary>
      /// Rejecting the position deletes it.
      /// </summary>
      public void Reject(){
				this.Delete();
      }
      /// <summary>
      /// The interface Save saves with this position's AuftragID and true as the second argument.
      /// </summary>
      void DatabaseLibrary.Base.IDatensatz.Save(){
				this.Save(this.AuftragID, true);
      }
      int DatabaseLibrary.IDatabaseRow.ID{
      	get{
            return this.ID;
         }
      }
		/// <summary>
		/// Groups the quantity, time, cost and status values of one position, keyed by PositionID.
		/// </summary>
		private class MengenObjekt{
			internal int PositionID;
			internal decimal IstKosten;
			internal int Status;
			internal WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit IstMenge;
			internal WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Nacharbeit;
			internal WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Mehrarbeit;
			internal WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Ausschuss;
			internal WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit IstZeit;
			internal WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit IstZeitMaschine;
			internal WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit RüstzeitIst;
			internal int ausschussgrundID;
			public MengenObjekt(){
			}
		}
	}
	
	/// <summary>
	/// Read-only summary of a work-step position and its order; the constructor is private, so
	/// instances come only from GetByFAP.
	/// </summary>
	public class LightweightArbeitsgang{
		private string agBezeichung;
		private string agNummer;
		private string fapNummer;
		private string faNummer;
      private WindowsControlLibrary.Interfaces.FertigungsauftragArt faArt;
		private int faID;
		private int agID;
		private LightweightArbeitsgang(){
		}
      public string AGBezeichung{
      	get{
             return this.agBezeichung;
          }
      }
      public string AGNummer{
      	get{
             return this.agNummer;
          }
      }
      public string FAPNummer{
      	get{
             return this.fapNummer;
          }
      }
      public string FANummer{
      	get{
             return this.faNummer;
          }
      }
      public WindowsControlLibrary.Interfaces.FertigungsauftragArt FAArt{
      	get{
             return this.faArt;
          }
      }
      public int FAID{
      	get{
          	return this.faID;
          }
      }
      public int AGID{
      	get{
             return this.agID;
          }
      }
      /// <summary>
      /// Reads one position together with its order and work step; the join requires etyp=1, with
      /// komponentenid as the work step's ID. Returns null when no such row exists.
      /// </summary>
      public static PPS.Fertigungsaufträge.LightweightArbeitsgang GetByFAP(int fapid){
         string query = "SELECT fap.apositionsnummer,fa.aauftragnummer,fa.eart,a.aarbeitsgangnummer,a.abezeichnung,a.arbeitsgangid,fa.auftragid FROM fertigungsauftragsposition fap JOIN fertigungsauftrag fa on fa.auftragid=fap.auftragid and fap.positionid=" + fapid.ToString() + " JOIN arbeitsgang a on a.arbeitsgangid=fap.komponentenid and fap.etyp=1";
			using (DatabaseLibrary.IDataReaderEx idataReaderEx = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query)){
				if (((System.Data.IDataReader) idataReaderEx).Read()){
					return new LightweightArbeitsgang(){agBezeichung = ((DatabaseLibrary.IDataRecordEx) idataReaderEx).GetString("abezeichnung"), agNummer = ((DatabaseLibrary.IDataRecordEx) idataReaderEx).GetString("aarbeitsgangnummer"), fapNummer = ((DatabaseLibrary.IDataRecordEx) idataReaderEx).GetString("apositionsnummer"), faNummer = ((DatabaseLibrary.IDataRecordEx) idataReaderEx).GetString("aauftragnummer"), faArt = WindowsControlLibrary.Interfaces.FertigungsauftragArt.GetByID(((DatabaseLibrary.IDataRecordEx) idataReaderEx).GetInt32("eart")), faID = ((DatabaseLibrary.IDataRecordEx) idataReaderEx).GetInt32("auftragid"), agID = ((DatabaseLibrary.IDataRecordEx) idataReaderEx).GetInt32("arbeitsgangid")};
				}
			}
			return null;
      }
	}
	/// <summary>
	/// Splits a reported good quantity at the target quantity: the part up to the target and the
	/// excess beyond it.
	/// </summary>
	internal class GutmengenWrapper{
		private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit sollmenge;
		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Gutmenge;
		/// <summary>
		/// Capped at the target: target 10 and good 12 give 10, good 8 gives 8.
		/// </summary>
		internal WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Istmenge{
			get{
				if (!(this.Gutmenge > this.sollmenge)){
					return this.Gutmenge;
				}
				return this.sollmenge;
			}
		}
		/// <summary>
		/// Excess over the target: target 10 and good 12 give 2; when the good quantity does not
		/// exceed the target, a WertEinheit built from the good quantity's unit alone is returned.
		/// </summary>
		internal WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Mehrmenge{
			get{
				if (!(this.Gutmenge > this.sollmenge)){
					return new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(this.Gutmenge.AktEinheit);
				}
				return this.Gutmenge - this.sollmenge;
			}
		}
		internal GutmengenWrapper(WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit sollmenge, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit gutmenge){
			this.sollmenge = sollmenge;
			this.Gutmenge = gutmenge;
		}
	}
} //end of root namespace "PPS.Fertigungsaufträge"
