/*
 * Keeps a snapshot of a deleted production order position in the table fapgeloescht, so that it
 * can be restored into a work step and technology position later. The snapshot is built from a
 * live position by ErzeugeGFAPausFAP, or read back for a whole order by
 * GetGelöschteFAPDatenFürAuftrag. Save writes it and Delete removes it. CopyTo writes the stored
 * times, quantities and costs into an Arbeitsgang and TechnologiePosition. It then walks the
 * hidden sub-positions of Fap and re-attaches their own snapshots as resource, material or
 * assembly entries, which makes Fap a precondition for CopyTo.
 */
using System;
using System.Collections;
using System.Data;
 
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung; 
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

using DatabaseLibrary;

using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Geschäftspartner;

using PPS.Betriebsmittel;
using PPS.Enumerations;
using PPS.Ressourcen;
using PPS.Ressourcen.Mitarbeiter; 
using PPS.Ressourcen.Pool; 
using PPS.Ressourcen.Maschinen;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Kapazitätsplanung;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;

using DK = WindowsControlLibrary.Benutzerverwaltung.User; 
using PP = PPS.Planung; 
using PR = PPS.Ressourcen; 

namespace PPS.Fertigungsaufträge
{

/// <summary>
/// GelöschteFAPDaten: Gesicherte Daten einer gelöschten Fertigungsauftragsposition
/// </summary>
public class GelöschteFAPDaten
{
	/// <summary>
	/// Position the snapshot was taken from. ErzeugeGFAPausFAP sets it and the reader in
	/// GetGelöschteFAPDatenFürAuftrag does not. CopyTo and the three Anfügen helpers dereference
	/// it.
	/// </summary>
	internal FertigungsauftragPosition Fap;
	
	#region Attribute
	#region Primärschlüsselhaltung
	/// <summary>
	/// Database key PositionID. A value of 0 means the snapshot has not been stored yet, and Save
	/// then inserts a row instead of updating one.
	/// </summary>
	private int id;
	private int auftragID; 
	private int stammArbeitsgangID;
	private int ressourcenHeaderID;
	private int variantenID;
	private int technologieID;
	private int lieferantID;
	#endregion
	
	#region nummer, bez1 und bez2 und Eigenleistung + Material + Stückliste
	private string nummer = ""; 
	private string bezeichnung1 = ""; 
	private string bezeichnung2 = "";
	
	/// <summary>
	/// Work step times, stored in seconds. The four net ratios default to 1 and are held as
	/// decimals here but as integer millionths in the database.
	/// </summary>
	decimal elTA_InSekunden;
	decimal elTSBearb_InSekunden;
	decimal elTSMasch_InSekunden;
	decimal elTSMaschNettoRatioWerktag = 1;
	decimal elTSMaschNettoRatioSamstag = 1;
	decimal elTSMaschNettoRatioSonntag = 1;
	decimal elTSMaschNettoRatioFeiertag = 1;
	decimal elTW_InSekunden;
	decimal elTT_InSekunden;
	
	/// <summary>
	/// Resource data. It is filled only for the resource position types, where kostenVarBearb holds
	/// either the wage or the machine processing rate.
	/// </summary>
	decimal res_PoolFaktor = 1;
	bool res_IstPersonal;
	bool res_IstEinrichter;
	bool res_IstBearbeiter;
	/// <summary>
	/// Bit field. Bit 0x01 mirrors kalkulationssperre and bit 0x02 mirrors kundenbeistellung, kept
	/// in step by Attrib2Bool and Bool2Attrib. Other bits pass through unchanged.
	/// </summary>
	short attrib;
	
	/// <summary>
	/// Purchase price per PPS unit. It starts at 1, and ErzeugeGFAPausFAP only replaces it through
	/// the fallback chain when a lookup gives 0.
	/// </summary>
	decimal mat_EKPproPPSEinheit = 1;
	bool mat_IstBaugruppe;
	bool mat_TrotzdemAnzeigen;

	bool ag_IstEL;
	
	decimal kostenFix; // FixeKosten
	decimal kostenVarBearb; // VarKostenBearb
	decimal kostenVarRüst; // VarKostenRüst
	
	/// <summary>
	/// Quantity defaults have value 0 in the unit from table entry 32. They are replaced when a
	/// stored or cached value exists.
	/// </summary>
	private WertEinheit mengeVar = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(32));
	private WertEinheit mengeFix = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(32));
	
	private decimal ausschuss;
	
	private bool kalkulationssperre;
	private bool kundenbeistellung;
	
	private string kurzText = "";
	#endregion
	
	private int lagerplatzid;
	
	private decimal materialFaktor = 1;
	private MatBgBezug matBgBezug = MatBgBezug.BezugAufDurchführungen;

	private WertEinheit ausbringmenge = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(32));
	private WertEinheit ausschussFix = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(32));
	private WertEinheit lieferzeit = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(14));
	
	
	#endregion


	#region "Properties"
	public int ID => id;
	public int AuftragID => auftragID;
	public int StammArbeitsgangID => stammArbeitsgangID;
	
	public int RessourcenHeaderID => ressourcenHeaderID;
	
	public int VariantenID => variantenID;
	
	public int TechnologieID => technologieID;
	
	public int LieferantID => lieferantID;
	
	public string Nummer => nummer;
	
	public string Bezeichnung1 => bezeichnung1;
	
	public string Bezeichnung2 => bezeichnung2;
	
	public decimal ELTA_InSekunden => elTA_InSekunden;
	public decimal ELTSBearb_InSekunden => elTSBearb_InSekunden;
	public decimal ELTSMasch_InSekunden => elTSMasch_InSekunden;
	public decimal ELTW_InSekunden => elTW_InSekunden;
	public decimal ELTT_InSekunden => elTT_InSekunden;
	
	public decimal Res_PoolFaktor => res_PoolFaktor;
	
	public bool Res_IstPersonal => res_IstPersonal;
	
	public bool Res_IstEinrichter => res_IstEinrichter;
	
	public bool Res_IstBearbeiter => res_IstBearbeiter;
	
	public short Attrib => attrib;
	
	public decimal Mat_EKPproPPSEinheit => mat_EKPproPPSEinheit;
	
	public bool Mat_IstBaugruppe => mat_IstBaugruppe;
	
	public bool Mat_TrotzdemAnzeigen => mat_TrotzdemAnzeigen;
	
	public bool AG_IstEL => ag_IstEL;
	
	public decimal KostenFix => kostenFix;
	
	public decimal KostenVarBearb => kostenVarBearb;
	
	public decimal KostenVarRüst => kostenVarRüst;
	
	public WertEinheit MengeVar => mengeVar;
	
	public WertEinheit MengeFix => mengeFix;
	
	public decimal Ausschuss => ausschuss;
	
	public bool Kalkulationssperre => kalkulationssperre;
	
	public string KurzText => kurzText;
	
	public decimal MaterialFaktor => materialFaktor;
	
	public MatBgBezug MatBgBezug => matBgBezug;
	
	
	public WertEinheit AusschussFix => ausschussFix;
	
	public WertEinheit Ausbringmenge => ausbringmenge;
	
	public WertEinheit Lieferzeit => lieferzeit;
	#endregion

	#region Konstruktoren
	private GelöschteFAPDaten() { }

	/// <summary>
	/// Reads every snapshot stored for one production order and returns them in a Hashtable keyed
	/// by PositionID. An order with no rows gives an empty table, and Hashtable.Add throws on a
	/// repeated key.
	/// </summary>
	internal static Hashtable GetGelöschteFAPDatenFürAuftrag(int fertigungsauftragsID) {
		Hashtable ht = new Hashtable();
		using (IDataReaderEx resH = DK.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM fapgeloescht WHERE auftragID = " + fertigungsauftragsID.ToString())) {
		WertEinheit temp;
		while (resH.Read()) {
			GelöschteFAPDaten gfap = new GelöschteFAPDaten();
			gfap.id = resH.GetInt32("PositionID");
			gfap.auftragID = resH.GetInt32("AuftragID");
			gfap.stammArbeitsgangID = resH.GetNullsafeInt("ArbeitsgangID");
			gfap.ressourcenHeaderID = resH.GetNullsafeInt("ressourcenHeaderID");
			gfap.variantenID = resH.GetNullsafeInt("variantenID");
			gfap.technologieID = resH.GetNullsafeInt("technologieID");
			gfap.lieferantID = resH.GetNullsafeInt("lieferantID"); 
			gfap.nummer = resH.GetNullsafeString("aNummer");
			gfap.bezeichnung1 = resH.GetNullsafeString("aBezeichnung1");
			gfap.bezeichnung2 = resH.GetNullsafeString("aBezeichnung2");
			gfap.elTA_InSekunden = resH.GetDecimal("EigenleistungTAinSekunden");
			gfap.elTSBearb_InSekunden = resH.GetDecimal("EigenleistungTSBearbinSekunden");
			gfap.elTSMasch_InSekunden = resH.GetDecimal("EigenleistungTSMaschinSekunden");
			// The ratio comes back from millionths. For example, 750000 becomes 0.75, and Save
			// turns 0.75 back into 750000.
			gfap.elTSMaschNettoRatioWerktag = resH.GetInt32("tsmaschNettoRatioWerktag") * 0.000001m;
			gfap.elTSMaschNettoRatioSamstag = resH.GetInt32("tsmaschNettoRatioSamstag") * 0.000001m;
			gfap.elTSMaschNettoRatioSonntag = resH.GetInt32("tsmaschNettoRatioSonntag") * 0.000001m;
			gfap.elTSMaschNettoRatioFeiertag = resH.GetInt32("tsmaschNettoRatioFeiertag") * 0.000001m;
			gfap.elTW_InSekunden = resH.GetDecimal("EigenleistungTWinSekunden");
			gfap.elTT_InSekunden = resH.GetDecimal("EigenleistungTTinSekunden");
			gfap.res_PoolFaktor = resH.GetDecimal("ResPoolFaktor");
			gfap.res_IstPersonal = resH.GetInt16("ReseIstPersonal") == 1;
			gfap.res_IstEinrichter = resH.GetInt16("ReseIstEinrichter") == 1;
			gfap.res_IstBearbeiter = resH.GetInt16("ReseIstBearbeiter") == 1;
			gfap.attrib = resH.GetInt16("eAttrib");
			gfap.mat_EKPproPPSEinheit = resH.GetDecimal("MatEKPproPPSEinheit");
			// MateIstBaugruppe: 0 = Artikel; 1 = Baugruppe; 2 = Artikel mit anzeigen;Baugruppenmaterial; 3 =  Baugruppe mit anzeigen
			gfap.mat_IstBaugruppe = (resH.GetInt16("MateIstBaugruppe") == 1 || resH.GetInt16("MateIstBaugruppe") == 3);
			// MateIstBaugruppe is decoded as two flags. Value 3 sets both, value 2 sets only
			// mat_TrotzdemAnzeigen, and value 0 sets neither.
			gfap.mat_TrotzdemAnzeigen = (resH.GetInt16("MateIstBaugruppe") == 2 || resH.GetInt16("MateIstBaugruppe") == 3);
			gfap.ag_IstEL = resH.GetInt16("ageIstEL") == 1;
			gfap.kostenFix = resH.GetDecimal("fpKostenFix");
			gfap.kostenVarBearb = resH.GetDecimal("fpKostenVarBearb");
			gfap.kostenVarRüst = resH.GetDecimal("fpKostenVarRuest");
			gfap.ausschuss = resH.GetDecimal("fpAusschuss");
			gfap.kurzText = resH.GetNullsafeString("aKurzText");
			gfap.lagerplatzid = resH.GetNullsafeInt("lagerplatzid");
			gfap.materialFaktor = resH.GetDecimal("fpMaterialFaktor");
			gfap.matBgBezug = MatBgBezug.GetByID(resH.GetInt32("MatBgBezug"));
			// Each quantity is read by column prefix. When the result is null, the field keeps its
			// zero-valued default in the default unit.
			temp = WE.GetWertEinheit(resH, "fpAG");
			if (temp != null) gfap.ausbringmenge = temp;
			temp = WE.GetWertEinheit(resH, "fpAusschussFix");
			if (temp != null) gfap.ausschussFix = temp;
			temp = WE.GetWertEinheit(resH, "fpLieferzeit");
			if (temp != null) gfap.lieferzeit = temp;
			temp = WE.GetWertEinheit(resH, "fpMengeVar");
			if (temp != null) gfap.mengeVar = temp;
			temp = WE.GetWertEinheit(resH, "fpMengeFix");
			if (temp != null) gfap.mengeFix = temp;
			// The calculation lock and customer-supply flags are not stored as columns of their
			// own. They are taken from the bits of eAttrib read just above.
			gfap.Attrib2Bool();
			ht.Add(gfap.id, gfap);
		}
		}
		return ht;
	}

	/// <summary>
	/// Builds a new snapshot from a position that is about to be deleted. The returned object has
	/// id 0 until Save inserts it.
	/// </summary>
	internal static GelöschteFAPDaten ErzeugeGFAPausFAP(FertigungsauftragPosition zuLöschendeFAP) {
		GelöschteFAPDaten gfap = new GelöschteFAPDaten();
		gfap.erzeugeGFAPausFAP(zuLöschendeFAP);
		return gfap;
	}
	
	/// <summary>
	/// Copies the common texts, then fills only the fields that belong to the position type. Fields
	/// of the other types stay at their defaults, which is what Save then stores for them.
	/// </summary>
	private void erzeugeGFAPausFAP(FertigungsauftragPosition zuLöschendeFAP) {
		Fap = zuLöschendeFAP;
		auftragID = zuLöschendeFAP.AuftragID;
		nummer = zuLöschendeFAP.KomponentenNummer;
		bezeichnung1 = zuLöschendeFAP.Bezeichnung;
		bezeichnung2 = zuLöschendeFAP.Bezeichnung2;
		kurzText = zuLöschendeFAP.KurzTextCache;
		
		// For a work step, the quantities, lock flag, output quantity and fixed costs come from
		// the technology position and its Arbeitsgang.
		if (zuLöschendeFAP.Typ == FAPositionsTyp.Arbeitsgang) {
			stammArbeitsgangID = Arbeitsgang.GetStammArbeitsgangID(zuLöschendeFAP.KomponentenID);
			TechnologiePosition tp = zuLöschendeFAP.TechPosition;
			Arbeitsgang ag = tp.Arbeitsgang;
			Eigenleistung el = ag.Eigenleistung;
			kalkulationssperre = tp.Kalkulationssperre;
			mengeFix.Wert = tp.MengeFix;
			mengeVar.Wert = tp.MengeVar;
			ausbringmenge = ag.Bearbeitungsmenge;
			kostenFix = ag.FixeKosten;
			
			// Times and scrap are taken only when the step is in-house and has a time object.
			// Otherwise the times stay 0 and the ratios stay 1.
			if (tp.CanEigenleistung && el != null && el.Zeitobjekt != null) {
				elTA_InSekunden = WertEinheit.GetNullsafeWerteinheit(el.Zeitobjekt.TS, 11).Wert;
				elTSBearb_InSekunden = WertEinheit.GetNullsafeWerteinheit(el.Zeitobjekt.TPLohn, 11).Wert;
				elTSMasch_InSekunden = WertEinheit.GetNullsafeWerteinheit(el.Zeitobjekt.TPMasch, 11).Wert;
				elTSMaschNettoRatioWerktag = el.Zeitobjekt.GetTPmaschNettoRating(PP.Kapazitätsplanung.LeitstandEinzelfertigung.LEFzeitmodellTyp.WOCHENTAG);
				elTSMaschNettoRatioSamstag = el.Zeitobjekt.GetTPmaschNettoRating(PP.Kapazitätsplanung.LeitstandEinzelfertigung.LEFzeitmodellTyp.SAMSTAG);
				elTSMaschNettoRatioSonntag = el.Zeitobjekt.GetTPmaschNettoRating(PP.Kapazitätsplanung.LeitstandEinzelfertigung.LEFzeitmodellTyp.SONNTAG);
				elTSMaschNettoRatioFeiertag = el.Zeitobjekt.GetTPmaschNettoRating(PP.Kapazitätsplanung.LeitstandEinzelfertigung.LEFzeitmodellTyp.FEIERTAG);
				elTW_InSekunden = WertEinheit.GetNullsafeWerteinheit(el.Zeitobjekt.Wartezeit, 11).Wert;
				elTT_InSekunden = WertEinheit.GetNullsafeWerteinheit(el.Zeitobjekt.Transportzeit, 11).Wert;
				if (el.AusschussObjekt.AusschussFix != null) ausschussFix = el.AusschussObjekt.AusschussFix;
				ausschuss = el.AusschussObjekt.AusschussQuote;
			}
			// The step counts as in-house exactly when the technology position cannot be
			// outsourced.
			ag_IstEL = !tp.CanFremdleistung;

			// Each cached outsourcing discount of the position is turned into an archived entry as
			// part of taking the snapshot.
			foreach(FLRabattCache frc in zuLöschendeFAP.FlRabattCache) {
				frc.InArchiviertenEintragUmwandeln();
			}
		} else if (zuLöschendeFAP.Typ == FAPositionsTyp.Technologie) {
			// For an assembly, the price is looked up in the order's preliminary costing by the
			// material assignment ID. If there is no costing, the field keeps its initial 1 and
			// the cache fallback below is not reached.
			technologieID = zuLöschendeFAP.StammtechnologieID;
			mat_IstBaugruppe = true;

			PPS.Planung.Technologien.Kalkulation.Kalkulation kal = zuLöschendeFAP.FEAuftrag.Vorkalkulation;

			if (kal != null)
				mat_EKPproPPSEinheit = kal.GetPreisBaugruppe(zuLöschendeFAP.TechPosMatZuordnungID);
			if (mat_EKPproPPSEinheit == 0)
				mat_EKPproPPSEinheit = zuLöschendeFAP.KostenCacheEKP;

			TechPosDatenZuweisen(zuLöschendeFAP);

		} else if (zuLöschendeFAP.Typ == FAPositionsTyp.Material) {
			variantenID = zuLöschendeFAP.KomponentenID;
			mat_IstBaugruppe = false;
			// Variant ID 1 is handled as a direct article, the same rule
			// EigenleistungMaterialAnfügen uses. Its price comes straight from the position's cost
			// cache.
			if (variantenID == 1) {
				mat_EKPproPPSEinheit = zuLöschendeFAP.KostenCacheEKP;
			} else {
				PPS.Planung.Technologien.Kalkulation.Kalkulation kal = zuLöschendeFAP.FEAuftrag.Vorkalkulation;
				if (kal != null)
					mat_EKPproPPSEinheit = kal.GetPreisMaterial(zuLöschendeFAP.OberPosition.TechPosID, variantenID);
				// If the costing gives 0, the price falls back to the article's purchase price
				// times its stock-to-PPS factor. For example, a price of 2.50 with a factor of 4
				// gives 10. Without an article or base article, the price stays 0.
				if (mat_EKPproPPSEinheit == 0) {
					Artikel artikel = Artikel.Load(zuLöschendeFAP.KomponentenID);
					if (artikel != null && artikel.BasisArtikel != null) 
						mat_EKPproPPSEinheit = artikel.EKP * artikel.BasisArtikel.FaktorLagerZuPPS;
				}
			}
			TechPosDatenZuweisen(zuLöschendeFAP);

		} else if (zuLöschendeFAP.Typ == FAPositionsTyp.Arbeitskraftgruppe
			|| zuLöschendeFAP.Typ == FAPositionsTyp.LohnPool
			|| zuLöschendeFAP.Typ == FAPositionsTyp.Mitarbeiter
			|| zuLöschendeFAP.Typ == FAPositionsTyp.Maschine
			|| zuLöschendeFAP.Typ == FAPositionsTyp.MaschPool) {

			ressourcenHeaderID = zuLöschendeFAP.GetRessourcenHeaderID();
			res_PoolFaktor = zuLöschendeFAP.GetPoolFaktorRessource();
			// Only the machine types are non-personnel. This flag decides which processing cost
			// column is read and, on restore, whether the rate goes to wage or machine cost.
			res_IstPersonal = !(zuLöschendeFAP.Typ == FAPositionsTyp.Maschine || zuLöschendeFAP.Typ == FAPositionsTyp.MaschPool);
			// The chosen cost column is aliased to fpKostenTS, so the reader below uses one name
			// for both wage and machine rates.
			string tspalt = res_IstPersonal ? "fpKostenTSLohn" : "fpKostenTSMasch";
			// The assignment row is looked up by resource header and by the Eigenleistung of the
			// parent position. Any exception is swallowed, and if no row matches, the resource
			// flags, costs and text keep their defaults.
			try {
				string abfrage = "SELECT fpKostenFix, fpKostenTA, " + tspalt + " AS fpKostenTS, eAttrib, beinrichter, " +
					"bbearbeiter, akurztext FROM eigenleistungresszuo WHERE ressourcenHeaderID = " +
					ressourcenHeaderID.ToString() + " AND eigenleistungid = " +
					zuLöschendeFAP.OberPosition.TechPosition.Arbeitsgang.Eigenleistung.EigenleistungID.ToString();
				using (IDataReaderEx resA = DK.Current.Datenbankverbindung.getResultReaderEx(abfrage)) {
					if (resA.Read()) {
						res_IstEinrichter = resA.GetInt16("beinrichter") == 1;
						res_IstBearbeiter = resA.GetInt16("bbearbeiter") == 1;
						attrib = resA.GetInt16("eAttrib");
						kostenFix = resA.GetDecimal("fpKostenFix");
						kostenVarBearb = resA.GetDecimal("fpKostenTS");
						kostenVarRüst = resA.GetDecimal("fpKostenTA");
						kurzText = resA.GetNullsafeString("akurztext");
					}
				}
			} catch { }
		}
	}
	#endregion

	#region "Methods"
	/// <summary>
	/// Stores the snapshot. It inserts when id is 0 and keeps the new key, otherwise it updates the
	/// existing row. Bool2Attrib runs first so that eAttrib carries the current lock and
	/// customer-supply flags.
	/// </summary>
	internal void Save() {
		Bool2Attrib();

		#region Einheitencheck
		// Every quantity needs a unit before its parameters are built. fpAGWE reads
		// ausbringmenge.AktEinheit.ID directly, so a null unit there would throw.
		if (lieferzeit.AktEinheit == null) {
			lieferzeit.AktEinheit = EinheitenTabelle.GetEinheitByID(14);
		}
		if (ausschussFix.AktEinheit == null) {
			ausschussFix.AktEinheit = EinheitenTabelle.GetEinheitByID(32);
		}
		if (ausbringmenge.AktEinheit == null) {
			ausbringmenge.AktEinheit = EinheitenTabelle.GetEinheitByID(32);
		}
		if (mengeVar.AktEinheit == null) {
			mengeVar.AktEinheit = EinheitenTabelle.GetEinheitByID(32);
		}
		if (mengeFix.AktEinheit == null) {
			mengeFix.AktEinheit = EinheitenTabelle.GetEinheitByID(32);
		}
		#endregion

		// Reverse of the decoding in the reader. An assembly gives 1, adding display gives +2, so
		// both together store 3.
		int materialIstBaugruppe = mat_IstBaugruppe ? 1 : 0;
		if (mat_TrotzdemAnzeigen)
			materialIstBaugruppe += 2;
		Parameter[] p = {
			new Parameter("AuftragID", auftragID)
			, new Parameter("ArbeitsgangID",DB_Connection.NullsafeInt(stammArbeitsgangID))
			, new Parameter("ressourcenHeaderID",DB_Connection.NullsafeInt(ressourcenHeaderID))
			, new Parameter("variantenID",DB_Connection.NullsafeInt(variantenID))
			, new Parameter("technologieID",DB_Connection.NullsafeInt(technologieID))
			, new Parameter("lieferantID",DB_Connection.NullsafeInt(lieferantID))
			, new Parameter("aNummer", nummer)
			, new Parameter("aBezeichnung1", bezeichnung1)
			, new Parameter("aBezeichnung2", bezeichnung2)
			, new Parameter("EigenleistungTAinSekunden", elTA_InSekunden)
			, new Parameter("EigenleistungTSBearbinSekunden", elTSBearb_InSekunden)
			, new Parameter("EigenleistungTSMaschinSekunden", elTSMasch_InSekunden)
			, new Parameter("tsmaschNettoRatioWerktag", Convert.ToInt32(decimal.Round(elTSMaschNettoRatioWerktag * 1000000)))
			, new Parameter("tsmaschNettoRatioSamstag", Convert.ToInt32(decimal.Round(elTSMaschNettoRatioSamstag * 1000000)))
			, new Parameter("tsmaschNettoRatioSonntag", Convert.ToInt32(decimal.Round(elTSMaschNettoRatioSonntag * 1000000)))
			, new Parameter("tsmaschNettoRatioFeiertag", Convert.ToInt32(decimal.Round(elTSMaschNettoRatioFeiertag * 1000000)))
			, new Parameter("EigenleistungTWinSekunden", elTW_InSekunden)
			, new Parameter("EigenleistungTTinSekunden", elTT_InSekunden)
			, new Parameter("ResPoolFaktor", res_PoolFaktor)
			, new Parameter("ReseIstPersonal", res_IstPersonal ? 1 : 0)
			, new Parameter("ReseIstEinrichter", res_IstEinrichter ? 1 : 0)
			, new Parameter("ReseIstBearbeiter", res_IstBearbeiter ? 1 : 0)
			, new Parameter("eAttrib", attrib)
			, new Parameter("MatEKPproPPSEinheit", mat_EKPproPPSEinheit)
			, new Parameter("MateIstBaugruppe", materialIstBaugruppe)
			, new Parameter("ageIstEL", ag_IstEL ? 1 : 0)
			, new Parameter("fpKostenFix", kostenFix)
			, new Parameter("fpKostenVarBearb", kostenVarBearb)
			, new Parameter("fpKostenVarRuest", kostenVarRüst)
			, new WertParameter("fpMengeVar", mengeVar)
			, new EinheitParameter("fpMengeVarWE", mengeVar)
			, new WertParameter("fpMengeFix", mengeFix)
			, new EinheitParameter("fpMengeFixWE", mengeFix)
			, new WertParameter("fpAusschussFix", ausschussFix)
			, new EinheitParameter("fpAusschussFixWE", ausschussFix)
			, new Parameter("fpAusschuss", ausschuss)
			, new Parameter("fpAG", ausbringmenge.Wert)
			, new Parameter("fpAGWE", ausbringmenge.AktEinheit.ID)
			, new Parameter("MatBgBezug", (int)matBgBezug)
			, new Parameter("fpMaterialfaktor", materialFaktor)
			, new WertParameter("fpLieferzeit", lieferzeit)
			, new EinheitParameter("fpLieferzeitWE", lieferzeit)
			, new Parameter("aKurztext", kurzText)
			, new Parameter("lagerplatzid", lagerplatzid)
		};
		
		// Which ID Insert returns and how the row is written depend on the connection's
		// InsertValues_ID and UpdateValues.
		if (id == 0)
			this.id = DK.Current.Datenbankverbindung.InsertValues_ID("fapgeloescht", p);
		else
			DK.Current.Datenbankverbindung.UpdateValues("fapgeloescht", "PositionID = " + id.ToString(), p);

	}

	/// <summary>
	/// A snapshot that was never saved (id 0) has no row, so nothing is deleted.
	/// </summary>
	internal void Delete() {
		if (id > 0)
			DK.Current.Datenbankverbindung.nonquery("DELETE FROM fapgeloescht WHERE positionID = " + id.ToString());
	}
	
	/// <summary>
	/// CopyTo: Überträgt die gesicherten Daten in Arbeitsgang und Technologieposition
	/// </summary>
	/// <param name="ag">Roharbeitsgang</param>
	/// <param name="techPos">Ziel-Technologieposition</param>
	public void CopyTo(Arbeitsgang ag, TechnologiePosition techPos) {
		//arbeitsgang mit Rest
		ag.Eigenleistung.Zeitobjekt.TS = WertEinheit.MinimierteZeitEinheit(ELTA_InSekunden);
		// Stored seconds are turned back into time values by MinimierteZeitEinheit for each of the
		// five times.
		ag.Eigenleistung.Zeitobjekt.TPMasch = WertEinheit.MinimierteZeitEinheit(ELTSMasch_InSekunden);
		ag.Eigenleistung.Zeitobjekt.TPLohn = WertEinheit.MinimierteZeitEinheit(ELTSBearb_InSekunden);
		ag.Eigenleistung.Zeitobjekt.Transportzeit = WertEinheit.MinimierteZeitEinheit(ELTT_InSekunden);
		ag.Eigenleistung.Zeitobjekt.Wartezeit = WertEinheit.MinimierteZeitEinheit(ELTW_InSekunden);
		//Ratio
		ag.Eigenleistung.Zeitobjekt.TPmaschNettoRatioWerktag = elTSMaschNettoRatioWerktag;
		// The ratios are copied as decimals, without the millionth scaling used in the database.
		ag.Eigenleistung.Zeitobjekt.TPmaschNettoRatioSonntag = elTSMaschNettoRatioSonntag;
		ag.Eigenleistung.Zeitobjekt.TPmaschNettoRatioSamstag = elTSMaschNettoRatioSamstag;
		ag.Eigenleistung.Zeitobjekt.TPmaschNettoRatioFeiertag = elTSMaschNettoRatioFeiertag;
		// The net machine time is switched on only when the four ratios sum to less than 4. With
		// all four at their default 1 the sum is exactly 4, so it stays off.
		ag.Eigenleistung.Zeitobjekt.TSMaschNettoEnabled = (elTSMaschNettoRatioWerktag + elTSMaschNettoRatioSonntag + elTSMaschNettoRatioSamstag + elTSMaschNettoRatioFeiertag < 4);
		// EL-Fremful
		ag.CanEigen = this.ag_IstEL;
		// In-house and outsourced are set as opposites, mirroring how ag_IstEL was derived from
		// CanFremdleistung.
		ag.CanFremd = !this.ag_IstEL;
		// Kostenkrempel
		ag.Bearbeitungsmenge = this.Ausbringmenge;
		// Scrap is written back only when the work step has a scrap object.
		if (ag.Eigenleistung.AusschussObjekt != null)
		{
			ag.Eigenleistung.AusschussObjekt.AusschussFix = this.AusschussFix;
			ag.Eigenleistung.AusschussObjekt.AusschussQuote = this.Ausschuss;
		}
		// Arbeitsgang platzieren
		techPos.Arbeitsgang = ag;
		// TechPosition-Kram
		techPos.KomponentID = ag.ID;
		// The technology position is tied to the work step by ID and takes over its RTF
		// description. The position is always restored as non-optional with a required quantity of
		// 1.
		techPos.BeschreibungRTF = ag.BeschreibungRTF;
		techPos.MengeFix = this.MengeFix.Wert;
		techPos.MengeVar = this.MengeVar.Wert;
		techPos.OptionalSelected = OptionalSelected.NonOptional;
		techPos.Kalkulationssperre = this.Kalkulationssperre;
		techPos.BenötigteMenge = new WertEinheit(1, EinheitenTabelle.GetEinheitByID(32));
		techPos.CanEigenleistung = this.AG_IstEL;
		techPos.CanFremdleistung = !this.AG_IstEL;
		#region BGRessszrückgängigmachen
		// Material, assembly and resource entries already on the position are removed first, so
		// that only the re-attached sub-positions below remain.
		techPos.DeleteMaterialBaugruppenRessourcen();
		#endregion
		#region Kindpos aus gefap noch in techPos haken
		// Each hidden sub-position that has its own snapshot is restored according to its type.
		// Sub-positions without a snapshot, and types other than resource, material or technology,
		// are skipped. The helpers' return values are ignored.
		foreach (FertigungsauftragPosition verdecktFap in this.Fap.VerdeckteUnterPositionen) {
			GelöschteFAPDaten gfap = verdecktFap.GelöschteFAPDaten;
			if (gfap == null)
				continue;
			if (
				verdecktFap.Typ == FAPositionsTyp.Mitarbeiter ||
				verdecktFap.Typ == FAPositionsTyp.LohnPool ||
				verdecktFap.Typ == FAPositionsTyp.Arbeitskraftgruppe ||
				verdecktFap.Typ == FAPositionsTyp.Maschine ||
				verdecktFap.Typ == FAPositionsTyp.MaschPool
			) {
				gfap.EigenleistungRessourceAnfügen(techPos);
			} else {
				if (verdecktFap.Typ == FAPositionsTyp.Material) {
					gfap.EigenleistungMaterialAnfügen(techPos);
				} else {
					if (verdecktFap.Typ == FAPositionsTyp.Technologie) {
						gfap.EigenleistungBaugruppeAnfügen(techPos);
					}
				}
					
			}
		}
		#endregion
	}
	
	/// <summary>
	/// Decodes the two low bits of attrib into the flags. For example, attrib 3 sets both and
	/// attrib 2 sets only kundenbeistellung.
	/// </summary>
	private void Attrib2Bool() {
		kalkulationssperre = (attrib & 0x01) == 0x01;
		kundenbeistellung = (attrib & 0x02) == 0x02;
	}
	/// <summary>
	/// Encodes the flags into the two low bits of attrib and leaves every other bit as it was.
	/// </summary>
	private void Bool2Attrib() {
		if (kalkulationssperre)
			attrib |= 0x01;
		else
			attrib &= ~0x01;
		if (kundenbeistellung)
			attrib |= 0x02;
		else
			attrib &= ~0x02;
	}
	
	/// <summary>
	/// Re-attaches a stored resource to the work step of techPos. It returns false when the
	/// resource header no longer exists with the matching type, when the type is not a resource
	/// type, or when an exception is thrown.
	/// </summary>
	private bool EigenleistungRessourceAnfügen(TechnologiePosition techPos) {
		Arbeitsgang ag = techPos.Arbeitsgang;
		// This snapshot's own position is pointed at the target technology position before the
		// resource is attached.
		Fap.TechPosID = techPos.ID; // wird ja für materialw gebraucht
		// hashe mal, ob ich die RessID mit dem Typ noch finde:
		string abfrage = "SELECT ressourcenid FROM ressourcenheader WHERE ressourcenheaderid = " + ressourcenHeaderID.ToString() +
			" AND typid = " + ((int)FertigungsauftragPosition.PositionsTyp2RessourcenStrukturTyp(Fap.Typ)).ToString();
		// The query only matches when the header still has the structure type derived from the
		// position type. A changed or deleted header therefore ends the method with false.
		PR.IRessourcenInterface ressource = null;
		using (IDataReaderEx res = DK.Current.Datenbankverbindung.getResultReaderEx(abfrage)) {
		if (!res.Read()) { //nicht mehr vorhanden, nix machen
			return false;
		}
		//hat geklappt, ressource anfügen
		if (Fap.Typ == FAPositionsTyp.Mitarbeiter) {
			ressource = new Arbeitskraft(res.GetInt32("ressourcenid"));
		} else if (Fap.Typ == FAPositionsTyp.Maschine) {
			ressource = new Maschine(res.GetInt32("ressourcenid"));
		} else if (Fap.Typ == FAPositionsTyp.LohnPool) {
			ressource = new Lohnpool(res.GetInt32("ressourcenid"));
		} else if (Fap.Typ == FAPositionsTyp.MaschPool) {
			ressource = new Maschinenpool(res.GetInt32("ressourcenid"));
		} else if (Fap.Typ == FAPositionsTyp.Arbeitskraftgruppe) {
			ressource = new ArbeitskraftGruppe(res.GetInt32("ressourcenid"));
		}
		}
		if (ressource == null)
			return false;
		// es geht los:
		EigenleistungRessourcen eg = new EigenleistungRessourcen(ag, ag.Eigenleistung.EigenleistungID);
		// Set-up cost, fixed cost, text, roles and attributes are restored from the values read in
		// ErzeugeGFAPausFAP.
		eg.Ressource = ressource;
		eg.KostenTAmin = this.kostenVarRüst;
		eg.KurzText = this.kurzText;
		eg.Bearbeiter = this.res_IstBearbeiter;
		eg.Einrichter = this.res_IstEinrichter;
		eg.eattrib = this.attrib;
		eg.KostenFix = this.kostenFix;
		// The single stored processing rate goes to wage cost for personnel types and to machine
		// cost otherwise. The other rate is set to 0.
		if (Fap.Typ == FAPositionsTyp.Mitarbeiter || Fap.Typ == FAPositionsTyp.LohnPool || Fap.Typ == FAPositionsTyp.Arbeitskraftgruppe) {
			eg.KostenTSminLohn = this.kostenVarBearb;
			eg.KostenTSminMasch = 0;
		} else {
			eg.KostenTSminLohn = 0;
			eg.KostenTSminMasch = this.kostenVarBearb;
		}
		try {
			// The entry is saved and added only when the work step accepts it. A rejection still
			// returns true; only an exception gives false.
			if (ag.ArbeitsgangValidateRessource(eg, true)) {
				eg.Save();
				ag.AddEigenleistungRessource(eg);
			}
		} catch {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Re-creates a material entry on the work step of techPos. It returns false for a snapshot
	/// without a variant and when the position already holds the same material.
	/// </summary>
	private bool EigenleistungMaterialAnfügen(TechnologiePosition techPos) {
		if (variantenID == 0)
			return false;
		// A material position with an article counts as a duplicate when it has the same variant.
		// For direct articles it must also have the same description as bezeichnung1.
		foreach (MaterialPosition matPos in techPos.MaterialCollection) {
			if (matPos.Artikel == null)
				continue;
			if (matPos.VariantenID != variantenID)
				continue;
			if (matPos.IsDirektArtikel && matPos.DirektArtikelBezeichnung != bezeichnung1)
				continue;
			// The first duplicate found stops the method, so the material is never added twice.
			return false;
		}
		
		EigenleistungMaterial em = new EigenleistungMaterial();
		em.EigenleistungID = techPos.Arbeitsgang.Eigenleistung.EigenleistungID;
		em.MengeVar = this.mengeVar;
		em.MengeFix = this.mengeFix;
		em.MaterialBaugruppenBezug = matBgBezug;
		em.Bemerkung = this.kurzText;
		em.IsOptional = false;
		em.VariantenID = variantenID;
		em.DirektArtikelBezeichnung = this.bezeichnung1;
		// Variant ID 1 marks the entry as a direct article, matching the price rule in
		// ErzeugeGFAPausFAP.
		em.IsDirektArtikel = (variantenID == 1); // naja, wenn sie die ID 1 haben ..
		em.Lieferzeit = lieferzeit;
		try {
			// Supplier 0 means no supplier. A failing supplier lookup also leaves the supplier
			// empty instead of stopping the restore.
			em.Lieferant = (this.lieferantID == 0) ? null : Lieferant.GetLieferant(this.lieferantID);
		} catch {
			em.Lieferant = null;
		}
		em.EKP = this.mat_EKPproPPSEinheit;
		em.MaterialFaktor = this.materialFaktor;
		// A customer-supply snapshot marks the entry. Otherwise the flag is left as the new entry
		// has it.
		if (kundenbeistellung) {
			em.IsKundenbeistellung = true;
		}
		try {
			// The comparisons chain from the left: the storage place is kept only when "its area
			// is a customer-supply store" equals kundenbeistellung. For example, a customer-supply
			// store with kundenbeistellung false is dropped. Lookup exceptions leave the place
			// unset.
			if (lagerplatzid != 0 && LagerManager.GetLagerPlatz(lagerplatzid).LagerBereich.LagerTyp == LagerTyp.Kundenbeistelllager == this.kundenbeistellung) { 
				em.LagerplatzID = this.lagerplatzid;
			}
		} catch { }
		// The entry is saved before it is added to the Eigenleistung and wrapped in a
		// MaterialPosition for techPos.
		em.Save();
		techPos.Arbeitsgang.Eigenleistung.AddEigenleistungMaterial(em);
		MaterialPosition mp = new MaterialPosition(techPos, em);
		// The withdrawn quantity is taken from the actual quantity of the snapshot's own position.
		mp.EntnommeneMenge = this.Fap.IstMenge; // dürfte damit die kleinste Menge hier werden 
		return true;
	}

	/// <summary>
	/// Re-creates an assembly entry from the stored technology. It returns false without a
	/// technology, when an assembly with the same technology number is already present, or when the
	/// order's technology check reports the technology.
	/// </summary>
	private bool EigenleistungBaugruppeAnfügen(TechnologiePosition techPos) {
		//identisch, bis darauf, dass das ein Technologie-Häder ist
		if (this.technologieID == 0)
			return false;
		// Two technologies are treated as the same assembly when their Nummer values match.
		Technologie techNeu = new Technologie(this.technologieID);
		Eigenleistung el = techPos.Arbeitsgang.Eigenleistung;

		foreach (object o in techPos.BaugruppenCollection) {
			if (((BaugruppenPosition)o).Technologie.Nummer == techNeu.Nummer)
				return false;
		}

		// Rekursion auf selben Baugruppe bzw. Referenzierung vorher ausaschalten
		if (BaugruppenCheck.IsTechInBGTech(this.Fap.FEAuftrag.Technologie, techNeu))
			return false;
		
		Baugruppe baugruppe = new Baugruppe(techNeu);
		EigenleistungBaugruppe eb = new EigenleistungBaugruppe(baugruppe, el.EigenleistungID);
		eb.MengeVar = this.mengeVar;
		eb.MengeFix = this.mengeFix;
		eb.Bemerkung = this.kurzText;
		eb.IsOptional = false;
		// The restored assembly is marked as taken from stock and not as produced in-house.
		eb.CanEigen = false;
		eb.CanLager = true;
		eb.MaterialBaugruppenBezug = matBgBezug;
		try {
			// Uses the same storage place rule as the material entry: the place is kept only when
			// the customer-supply state of its store matches kundenbeistellung.
			if (lagerplatzid != 0 
			    && LagerManager.GetLagerPlatz(lagerplatzid).LagerBereich.LagerTyp == LagerTyp.Kundenbeistelllager == this.kundenbeistellung) { 
				eb.LagerplatzID = this.lagerplatzid;
			}
		} catch { }
		// Saved first, then added to the Eigenleistung and wrapped in a BaugruppenPosition that
		// carries the actual quantity as withdrawn.
		eb.Save();
		el.AddEigenleistungBaugruppe(eb);
		BaugruppenPosition bp = new BaugruppenPosition(techPos, eb);
		bp.EntnommeneMenge = this.Fap.IstMenge;
		return true;
	}

	/// <summary>
	/// TechPosDatenZuweisen: Aus der techPosCache entnommen
	/// </summary>
	/// <param name="zuLöschendeFAP">Zu löschende Fertigungsauftragsposition</param>
	private void TechPosDatenZuweisen(FertigungsauftragPosition zuLöschendeFAP) {
		// Without a cached material assignment, all these fields keep the defaults or values
		// already set. Null quantities, texts and delivery times in the cache also leave the
		// current values in place.
		if (zuLöschendeFAP.TechPosMatZuoCache != null) { 
			matBgBezug = zuLöschendeFAP.TechPosMatZuoCache.Bezug;
			lieferantID = zuLöschendeFAP.TechPosMatZuoCache.LieferantenID;
			if (zuLöschendeFAP.TechPosMatZuoCache.MengeFix != null)
				mengeFix = zuLöschendeFAP.TechPosMatZuoCache.MengeFix;
			if (zuLöschendeFAP.TechPosMatZuoCache.MengeVar != null)
				mengeVar = zuLöschendeFAP.TechPosMatZuoCache.MengeVar;
			if (zuLöschendeFAP.TechPosMatZuoCache.Bemerkung != null)
				kurzText = zuLöschendeFAP.TechPosMatZuoCache.Bemerkung;
			if (zuLöschendeFAP.TechPosMatZuoCache.Lieferzeit != null)
				lieferzeit = zuLöschendeFAP.TechPosMatZuoCache.Lieferzeit;
			lagerplatzid = zuLöschendeFAP.TechPosMatZuoCache.LagerplatzID;
			kundenbeistellung = zuLöschendeFAP.TechPosMatZuoCache.IsKundenbeistellung;
		}
	}
	#endregion
}
}
