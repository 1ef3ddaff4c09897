using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using Fenvito.Dal.Schema;
using FormularModul;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Allgemein;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WindowsControlLibrary;
using WindowsControlLibrary.BankenControls.KontenControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Dal;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.ZephirEinrichtung;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Belege.Base
{
	/// <summary>
	/// Die Positionstabellen des Belegdrucks und die Formularparameter, aus der älteren Kopie
	/// (037_WaWi/src/BelegeModul/Belegdruck.cs) auf die Namen dieser Klasse übertragen.
	/// </summary>
	public partial class Belegdruck
	{
		/// <summary>
		/// Die Landart der EU-Mitglieder (landart.LandArtID; ohne Quelle: die Testdaten der Länder nennen 1 "EU")
		/// </summary>
		private const int LandArtMitgliedEU = 1;

		private DataSet DataSetAusPositionenErstellen(User user, IBeleg beleg, bool umrechnen, bool abweichendeLieferfrist,bool abweichenderBestTermin, bool positionsrabatt, bool lagerDruck)
		{
			ArrayList l_Positionen = null;
			Dictionary<int, decimal[]> bakValues = null;
			BelegDruckeinstellungen BelegDruckeinst = beleg.BelegDruckeinstellungen;
			// True only for a customs-type invoice with a type key that hangs below at least one
			// main document. This is the down-payment / final-invoice construct.
			bool SchlußrechnungsKonstrukt = beleg.BelegTyp == BelegTyp.Zollrechnung && beleg.TypSchlüssel > 0 && beleg.HauptBelege.Count > 0;
			DataSet druckDataSet = new DataSet("DruckBeleg");
			DataTable druckTable = new DataTable("DruckBeleg");
			DataColumn	BelegPositionsID_druck, Baugruppe_druck,
				BelegPositionsnummer_druck, VariantenID_druck, ArtNr_druck, ArtNr2_druck, Bez1_druck, Bez2_druck,
				Text1_druck, Text2_druck, Einheit_druck, EntspMenge_druck, VEinheit_druck, IntraLand_druck, IntraReg_druck, pichtzugehörig_druck, EntspPreis_druck, EntspEinzelPreis_druck, EinzelPreisPro_druck, GesamtPreis_druck, EinzelPreis_druck, Pos_druck, PositionsArt_druck, Menge_druck, Rabatt_druck,
				Teilsumme_druck, PosNrAnzeige_druck, Faellig_druck, fälligkeitsdatum2, Closing_druck, Zus_druck, Kundenpositionsnummer,
				Bestellnummer, Zeichnungsnummer, FPGewicht,GewichtEinheit,Lagerbereich,Lagerplatz,Chargentabelle,Quellzeile,aAlternativ,aObjekt,aProjekt,
				aAngebotsnummer, aBereitsgeliefert, aZugeordneterGp, Belegnummer2;
			
			DataTable serialSubReport = new DataTable("SerialSubReport");
			DataColumn serial_pos = serialSubReport.Columns.Add("pos", typeof(int));
			DataColumn serial_charge = serialSubReport.Columns.Add("aCharge", typeof(string));
			DataColumn serial_zeichnungsnummer = serialSubReport.Columns.Add("aZeichnungsnummer", typeof(string));
			DataColumn serial_serials = serialSubReport.Columns.Add("aSeriennummern", typeof(string));
			DataColumn serial_menge = serialSubReport.Columns.Add("fpMenge", typeof(decimal));
			DataColumn serial_einheit = serialSubReport.Columns.Add("aEinheit", typeof(string));
			DataColumn serial_version = serialSubReport.Columns.Add("aVersion", typeof(string));
			DataColumn serial_modus = serialSubReport.Columns.Add("Modus", typeof(int));
			druckDataSet.Tables.Add(serialSubReport);
			
			BelegPositionsID_druck = druckTable.Columns.Add("BelegPositionsID", typeof(int));
			Pos_druck = druckTable.Columns.Add("Positionsnummer", typeof(int));
			

			PosNrAnzeige_druck = druckTable.Columns.Add("aPositionsnummerAnzeige", typeof(string));
			PosNrAnzeige_druck.AllowDBNull = false;
			PosNrAnzeige_druck.DefaultValue = "";

			PositionsArt_druck = druckTable.Columns.Add("aPositionsTyp", typeof(string));
			PositionsArt_druck.DefaultValue = "";
			PositionsArt_druck.AllowDBNull = false;

			VariantenID_druck = druckTable.Columns.Add("VariantenID", typeof(int));
			VariantenID_druck.AllowDBNull = false;
			VariantenID_druck.DefaultValue = 0;


			ArtNr_druck = druckTable.Columns.Add("aArtikelnummer", typeof(string));
			ArtNr_druck.AllowDBNull = false;
			ArtNr_druck.DefaultValue = "";

			ArtNr2_druck = druckTable.Columns.Add("aArtikelnummer2", typeof(string));
			ArtNr2_druck.AllowDBNull = false;
			ArtNr2_druck.DefaultValue = "";

			Bez1_druck = druckTable.Columns.Add("aBezeichnung1", typeof(string));
			Bez1_druck.AllowDBNull = false;
			Bez1_druck.DefaultValue = "";

			Bez2_druck = druckTable.Columns.Add("aBezeichnung2", typeof(string));
			Bez2_druck.AllowDBNull = false;
			Bez2_druck.DefaultValue = "";

			Text1_druck = druckTable.Columns.Add("aText1", typeof(string));
			Text1_druck.AllowDBNull = false;
			Text1_druck.DefaultValue = "";

			Text2_druck = druckTable.Columns.Add("aText2", typeof(string));
			Text2_druck.AllowDBNull = false;
			Text2_druck.DefaultValue = "";

			Einheit_druck = druckTable.Columns.Add("aEinheit", typeof(string));
			Einheit_druck.AllowDBNull = false;
			Einheit_druck.DefaultValue = "";

			EntspMenge_druck = druckTable.Columns.Add("aEntsprichtEinheit", typeof(string));
			EntspMenge_druck.AllowDBNull = false;
			EntspMenge_druck.DefaultValue = "";
			IntraLand_druck = druckTable.Columns.Add("aIntraLand", typeof(string));
			IntraLand_druck.AllowDBNull = false;
			IntraLand_druck.DefaultValue = "";
			IntraReg_druck = druckTable.Columns.Add("aIntraRegion", typeof(string));
			IntraReg_druck.AllowDBNull = false;
			IntraReg_druck.DefaultValue = "";
			pichtzugehörig_druck = druckTable.Columns.Add("aWarennummer", typeof(string));
			pichtzugehörig_druck.AllowDBNull = false;
			pichtzugehörig_druck.DefaultValue = "";
			FPGewicht = druckTable.Columns.Add("fpGesamtgewicht", typeof(decimal));
			FPGewicht.AllowDBNull = false;
			FPGewicht.DefaultValue = 0;
            GewichtEinheit = druckTable.Columns.Add("aGewichtEinheit", typeof(string));
            GewichtEinheit.AllowDBNull = false;
            GewichtEinheit.DefaultValue = "";
			Lagerbereich = druckTable.Columns.Add("aLagerbereich", typeof(string));
			Lagerbereich.AllowDBNull = false;
			Lagerbereich.DefaultValue = "";
			Lagerplatz = druckTable.Columns.Add("aLagerPlatz", typeof(string));
			Lagerplatz.AllowDBNull = false;
			Lagerplatz.DefaultValue = "";
			Menge_druck = druckTable.Columns.Add("fpMenge", typeof(string));
			EinzelPreis_druck = druckTable.Columns.Add("fpEinzelpreis", typeof(decimal));
			Rabatt_druck = druckTable.Columns.Add("fpRabatt", typeof(decimal));
			GesamtPreis_druck = druckTable.Columns.Add("fpGesamtpreis", typeof(decimal));
			EntspPreis_druck = druckTable.Columns.Add("fpEntsprichtMenge", typeof(string));
			EntspPreis_druck.AllowDBNull = false;
			EntspPreis_druck.DefaultValue = "";

			EntspEinzelPreis_druck = druckTable.Columns.Add("fpEntsprichtEinzelpreis", typeof(decimal));
			EntspEinzelPreis_druck.AllowDBNull = false;
			EntspEinzelPreis_druck.DefaultValue = 0;

			EinzelPreisPro_druck = druckTable.Columns.Add("fpEinzelpreisPro", typeof(decimal));
			VEinheit_druck = druckTable.Columns.Add("aEinzelpreisProEinheit", typeof(string));
			VEinheit_druck.AllowDBNull = false;
			VEinheit_druck.DefaultValue = "";
			Teilsumme_druck = druckTable.Columns.Add("xTeilsumme", typeof(int));
			Zus_druck = druckTable.Columns.Add("aFormatTyp", typeof(string));
			Closing_druck = druckTable.Columns.Add("bZusammenhalten", typeof(bool));
			DataColumn canSkonto = druckTable.Columns.Add("bSkonto", typeof(bool));
			canSkonto.AllowDBNull = false;
			canSkonto.DefaultValue = true;

			Faellig_druck = druckTable.Columns.Add("dateFaellig", typeof(string));
			fälligkeitsdatum2 = druckTable.Columns.Add("dateFaellig2", typeof(string));
			Quellzeile = druckTable.Columns.Add("aQuellzeile", typeof(string));
			Quellzeile.AllowDBNull = false;
			Bestellnummer = druckTable.Columns.Add("aBestellnummer", typeof(string));
			Bestellnummer.AllowDBNull = false;
			Zeichnungsnummer = druckTable.Columns.Add("aZeichnungsnummer", typeof(string));
			Zeichnungsnummer.AllowDBNull = false;
			Kundenpositionsnummer = druckTable.Columns.Add("aKundenpositionsnummer", typeof(string));
			Kundenpositionsnummer.AllowDBNull = false;
			aAlternativ = druckTable.Columns.Add("aAlternativ", typeof(string));
			aAlternativ.AllowDBNull = false;
			aObjekt = druckTable.Columns.Add("aObjekt", typeof(string));
			aObjekt.AllowDBNull = false;
			aObjekt.DefaultValue = "";
			aProjekt = druckTable.Columns.Add("aProjekt", typeof(string));
			aProjekt.AllowDBNull = false;
			aProjekt.DefaultValue = "";
			aAngebotsnummer = druckTable.Columns.Add("aAngebotsnummer", typeof(string));
			aAngebotsnummer.AllowDBNull = false;
			aAngebotsnummer.DefaultValue = "";
			aBereitsgeliefert = druckTable.Columns.Add("aBereitsgeliefert", typeof(string));
			aBereitsgeliefert.AllowDBNull = false;
			aBereitsgeliefert.DefaultValue = "";
			aZugeordneterGp = druckTable.Columns.Add("aZugeordneterGP", typeof(string));
			aZugeordneterGp.AllowDBNull = false;
			aZugeordneterGp.DefaultValue = "";
			Chargentabelle = druckTable.Columns.Add("bChargentabelleAnzeigen", typeof(Int32));
			Chargentabelle.AllowDBNull = false;
			Chargentabelle.DefaultValue = false;
			DataColumn imageColumn = druckTable.Columns.Add("blobBild", typeof(byte[]));
			imageColumn.AllowDBNull = true;

			DataColumn Lieferanschrift_druck = druckTable.Columns.Add("aLieferanschrift", typeof(string));
			Lieferanschrift_druck.AllowDBNull = false;
			Lieferanschrift_druck.DefaultValue = "";

			DataColumn LieferanschriftTyp = druckTable.Columns.Add("aAnschriftTyp", typeof(string));
			LieferanschriftTyp.AllowDBNull = false;
			LieferanschriftTyp.DefaultValue = "";

			DataColumn Transportdienst_druck = druckTable.Columns.Add("aTransportdienst", typeof(string));
			Transportdienst_druck.AllowDBNull = false;
			Transportdienst_druck.DefaultValue = "";
			DataColumn Transport_druck = druckTable.Columns.Add("aTransportart", typeof(string));
			Transport_druck.AllowDBNull = false;
			Transport_druck.DefaultValue = "";

			DataColumn Lieferbedingung_druck = druckTable.Columns.Add("aLieferbedingung", typeof(string));
			Lieferbedingung_druck.AllowDBNull = false;
			Lieferbedingung_druck.DefaultValue = "";
			DataColumn Versandinfo_druck = druckTable.Columns.Add("aVersandinfo", typeof(string));
			Versandinfo_druck.AllowDBNull = false;
			Versandinfo_druck.DefaultValue = "";
			DataColumn Paketnummer_druck = druckTable.Columns.Add("aPaketnummer", typeof(string));
			Paketnummer_druck.AllowDBNull = false;
			Paketnummer_druck.DefaultValue = "";
			DataColumn Transportversicherung_druck = druckTable.Columns.Add("aTransportversicherung", typeof(string));
			Transportversicherung_druck.AllowDBNull = false;
			Transportversicherung_druck.DefaultValue = "";
			Belegnummer2 = druckTable.Columns.Add("BelegNr2", typeof(string));
			Belegnummer2.AllowDBNull = false;
			Belegnummer2.DefaultValue = "";


			DataColumn VersionVon = druckTable.Columns.Add("dateVersionVon", typeof(DateTime));
			DataColumn RevText = druckTable.Columns.Add("aVersion", typeof(string));
			RevText.AllowDBNull = false;
			RevText.DefaultValue = "";

			DataColumn dcBelegVersion = druckTable.Columns.Add("Version", typeof(int));
			dcBelegVersion.AllowDBNull = false;
			dcBelegVersion.DefaultValue = 0;


			// The copy keeps the sort from reordering beleg.Positionen itself. The position
			// objects are shared, though, so later quantity changes still touch the document.
			l_Positionen = new ArrayList(beleg.Positionen.ToCloneArray());
			l_Positionen.Sort(Comparer<object>.Create((x, y) => IPositionsSorter.Compare((IPosition)x, (IPosition)y)));
			try 
			{
				DB_Connection dbConn = User.Current.Datenbankverbindung;
			
				int LastQuellBelegID = 0;
				Hashtable bcache = new Hashtable();
				string LastQuellBelegNrAnzeige = null;
				Lieferanschrift lastLieferanschrift = null;
				string lastProjektBez = "";
				string lastObjektBez = "";


				// lagerDruck may later force ohnePreise to true per position. From then on, prices
				// are suppressed for every following row as well.
				bool ohnePreise = !((BelegDruckeinst & BelegDruckeinstellungen.OhnePreise) == 0);
				bool mitBelegnr2 = ((BelegDruckeinst & BelegDruckeinstellungen.Belegnummer2) != 0);

				ZephirEinrichtung einr = ZephirEinrichtung.GetEinrichtung();
				int einrEinzelpreiseNKS = einr.EinzelpreiseNKS;

				ZephirDataTable serialSubDT = null;
				List<DictionaryEntry> abrBelege = null;
				// Down-payment and partial-final invoices get an extra line per position with the
				// percentage and the order total.
				bool abr = SchlußrechnungsKonstrukt && (beleg.TypSchlüssel == TypSchlüssel.Abschlagsrechnung || beleg.TypSchlüssel == TypSchlüssel.Teilschlußrechnung);
				if (SchlußrechnungsKonstrukt && (BelegDruckeinst & BelegDruckeinstellungen.ABRHistorie) != 0) {
					abrBelege = ABR_Belege(beleg, hauptBelegID, beleg.TypSchlüssel == TypSchlüssel.Schlußrechnung ? null : beleg.BelegDatum);
					// Per order position, reads all down-payment and partial-final invoice
					// positions of the main document, sorted by position, date and ID. Prz1 is the
					// share of the ordered quantity in percent, negated, and 0 when the ordered
					// quantity is 0.
					serialSubDT = new ZephirDataTable(User.Current.Datenbankverbindung,
						"SELECT b.BelegPosition,e1.BelegID\r\n"
						+",b.BestellungArtikelPositionenID,b.fpMenge-b.fpAbgerufeneMenge AS HB_Restmenge,b.fpMenge-e1.fpInRechnung AS HB_Rechnung\r\n"
						+",IF(b.fpMenge=0,0,e1.fpMenge*-100/b.fpMenge) AS Prz1\r\n"
						+",e1.fpMenge-e1.fpAbgerufeneMenge AS FB1_Restmenge\r\n"
						+",eb1.BelegTyp,eb1.eTypSchluessel,b.aBelegPositionsNummerAlternativ AS AltPosNr\r\n"
						+",-e1.fpGesamtpreis AS fpGesamtpreis,eb1.dateAusgang AS DateFB FROM bestellungartikelpositionen b\r"
						+" JOIN einkaufbeleg bb1 ON bb1.BelegID=b.BestellungID\r"
						+" LEFT JOIN einkaufartikelpositionen e1 ON e1.BestellungArtikelPositionenID=b.BestellungArtikelPositionenID\r"
						+" LEFT JOIN einkaufbeleg eb1 ON eb1.BelegID=e1.BelegID\r"
						+" WHERE b.BestellungID="
						+ hauptBelegID + " AND eb1.Belegtyp=" + (int)BelegTyp.Zollrechnung
						+ " AND eb1.eTypSchluessel IN (1,3)" + (beleg.TypSchlüssel == TypSchlüssel.Schlußrechnung ? "" : " AND eb1.dateAusgang<=" + DbTools.DateToDBValue(beleg.BelegDatum)) + "\r"
						+ " ORDER BY 1,DateFB,2");
				}

				// -1 so the first position reads 0. Belegnummer2 is printed only for that first
				// row.
				int lastABRsubSortNr = -1;
				
				if (beleg.BelegTyp == BelegTyp.Zollrechnung && beleg.TypSchlüssel > 0) {
					// Artikelmengen für Schlussrechnung zwischenspeichern & unterscheiden ob Rechnung bereits auf HB
					bakValues = new Dictionary<int, decimal[]>();
					ArrayList listRR = new ArrayList();
					IArtikelPosition curApos=null;
					// Consecutive follow positions with the same order position and the same unit
					// price are merged into the first one. Its quantity is increased and the
					// others are dropped. Only the original quantity of the first is saved, so it
					// can be restored in finally.
					foreach (IPosition curPos in l_Positionen) {
						if (curPos.PositionsTyp == PositionsTyp.FolgeartikelPosition) {
							IArtikelPosition apos = curPos as IArtikelPosition;
							// A different price on the same order position starts no new group,
							// but that position is still kept as its own row.
							if (curApos != null && curApos.BestellungsPosition.BelegPosition == apos.BestellungsPosition.BelegPosition) {
								if (curApos.EinzelPreis == apos.EinzelPreis) {
									curApos.Menge += apos.Menge;
									continue;
								}
							} else {
								curApos = apos;
								bakValues.Add(apos.ID,new decimal[]{apos.Menge});
							}
						}
						listRR.Add(curPos);
					}
					l_Positionen = listRR;
				}
				foreach (IPosition curPos in l_Positionen) {
					lastABRsubSortNr++;
					#region DataRow erzeugen
					// Every nullable string column is set to "" so that rows skipped by a type
					// stay printable.
					DataRow druckRow = druckTable.NewRow();

					druckRow[BelegPositionsID_druck] = curPos.ID;
					druckRow[Pos_druck] = curPos.BelegPosition;
					druckRow[PosNrAnzeige_druck] = "";
					druckRow[PositionsArt_druck] = BelegeToolkit.PositionsTypKürzel(curPos.PositionsTyp);
					druckRow[Zus_druck] = "";
					druckRow[Bestellnummer] = "";
					druckRow[Zeichnungsnummer] = "";
					druckRow[Kundenpositionsnummer] = "";
					druckRow[Quellzeile] = "";
					druckRow[Faellig_druck] = "";
					druckRow[fälligkeitsdatum2] = "";
					druckRow[aAlternativ] = "";
					druckRow[Belegnummer2] = "";
					druckRow[dcBelegVersion] = beleg.Version;
					#endregion

					ArtikelDruckAnsicht da = ArtikelDruckAnsicht.Keine;
					IArtikelPosition pos = curPos as IArtikelPosition;
					if (pos != null) {
						#region IArtikelPosition
						WaWi.Artikel.Artikelstamm.Artikel artikel = pos.Artikel;
						BasisArtikel basisArtikel = null;
						if (artikel != null) {
							basisArtikel = artikel.BasisArtikel;
							if (basisArtikel != null) {
								druckRow[RevText] = basisArtikel.Version;
								if (basisArtikel.VersionVon != null) {
									druckRow[VersionVon] = basisArtikel.VersionVon.Date;
								}
								if (basisArtikel.IntraLandID != 0) {
									IList tmparray = dbConn.getSingleRow_Raw("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " aLandname FROM land WHERE LandID=" + basisArtikel.IntraLandID);
									if (tmparray != null) {
										druckRow[IntraLand_druck] = tmparray[0].ToString();
									}
								}
								if (basisArtikel.IntraRegionID != 0) {
									IList tmparray = dbConn.getSingleRow_Raw("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " aBundName FROM bundesland WHERE BundID=" + basisArtikel.IntraRegionID);
									if (tmparray != null) {
										druckRow[IntraReg_druck] = tmparray[0].ToString();
									}
								}
								druckRow[pichtzugehörig_druck] = basisArtikel.WarenNummer;
								if (artikel.Gewicht != null) {
									// The total weight is the unit weight times the quantity. It
									// is written only when the article has a weight.
									druckRow[FPGewicht] = artikel.Gewicht.Wert * pos.Menge;
                                    if (artikel.Gewicht.AktEinheit != null)
                                    {
                                        druckRow[GewichtEinheit] = artikel.Gewicht.AktEinheit.ToString();
                                    }
								}
							}
						}
						if (lastABRsubSortNr == 0 && pos.BestellungsPosition != null
                            && pos.BestellungsPosition.Beleg != null && pos.BestellungsPosition.Beleg.BelegNummer2 != null) {
							if (mitBelegnr2) {
								if (pos.VorgängerPosition != null) {
                                    if (pos.VorgängerPosition.Beleg.BelegTyp == BelegTyp.LieferAbrufAuftrag)
									{ // Vorgänger ist ein Lieferabrufauftrag: Belegnummer2 vom Hauptbeleg holen
										String sBelegnummer2 = GetHauptBelegBelegnummer2(pos);
										if (sBelegnummer2 != null) {
											druckRow[Belegnummer2] = sBelegnummer2;
										}
									}
									else { druckRow[Belegnummer2] = pos.BestellungsPosition.Beleg.BelegNummer2; }
								}
								else {
									if (pos.BestellungsPosition.Beleg.BelegTyp != BelegTyp.LieferAbrufAuftrag) { 
										druckRow[Belegnummer2] = pos.BestellungsPosition.Beleg.BelegNummer2; 
									}
								}
							}
						}
						da = curPos.ArtikelDruckAnsicht;

						//Bild
						if ((da & ArtikelDruckAnsicht.Bild) != 0 && basisArtikel != null && basisArtikel.ImageData != null && basisArtikel.ImageData.Length > 0) {
							druckRow[imageColumn] = basisArtikel.ImageData;
						}
						// A bill-of-materials image takes precedence over the article image when
						// both exist, because it is written second.
						if ((da & ArtikelDruckAnsicht.Bild) != 0 && pos.Stückliste != null && pos.Stückliste.ImageData != null && pos.Stückliste.ImageData.Length > 0) {
							druckRow[imageColumn] = pos.Stückliste.ImageData;
						}

						if (lagerDruck) {
							ohnePreise = true;
							LagerPlatz ltmp = pos.ZielLager;
							// "(lagerlos)" marks positions with no target storage. The default bin
							// leaves the bin column empty.
							druckRow[Lagerbereich] = ltmp == null ? "(lagerlos)" : pos.ZielLager.LagerBereich.ToString();
							druckRow[Lagerplatz] = ltmp != null && !ltmp.IsDefault ? pos.ZielLager.Nummer.ToString() : "";
						}
						// Placeholder article numbers "" and "*" keep VariantenID at 0.
						if (pos.ArtikelNummer != "" && pos.ArtikelNummer != "*")
						{
							druckRow[VariantenID_druck] = artikel == null ? 0 : pos.Artikel.ID;
						}
						if (pos.ArtikelNummer != "" && pos.ArtikelNummer != "*" && (da & ArtikelDruckAnsicht.Artikelnummer) != 0) {

							string artnr;
							if (pos.PositionsTyp == PositionsTyp.Zeichnungsposition) {
                                artnr = artikel != null ? artikel.Artikelnummer : "*";
							}
							else {
								artnr = pos.ArtikelNummer;
							}
							druckRow[ArtNr_druck] = "Art.-Nr.: " + artnr;
						}

						if ((da & ArtikelDruckAnsicht.Artikelnummer2) != 0 )
						{
							string artnr = pos.ArtikelNummer2;
							if (artnr != "") druckRow[ArtNr2_druck] = "Art.-Nr.2: " + artnr;
						}
						if (pos.PositionsTyp != PositionsTyp.Rahmenposition) {
							druckRow[canSkonto] = pos.Skontierbar;
						}
						#region Positionsnummer festlegen 

						if ((BelegDruckeinst & BelegDruckeinstellungen.ManuellePositionsnummern) != 0)
							  { druckRow[PosNrAnzeige_druck] = pos.BelegPositionsNummerAlternativ; }
						else  { druckRow[PosNrAnzeige_druck] = pos.BelegPositionsNummer; }

						#endregion
						druckRow[Bez1_druck] = pos.Bezeichnung1;

						if ((da & ArtikelDruckAnsicht.Bezeichnung2) != 0 && pos.Bezeichnung2 != null)
							druckRow[Bez2_druck] = pos.Bezeichnung2;
						druckRow[Menge_druck] = Format.Menge(pos.Menge);

						druckRow[Einheit_druck] = pos.EinheitBezeichnung;
						// For different purchase and sales units, the quantity and unit price are
						// shown again in the purchase unit. A zero display factor skips this; the
						// division uses the calculation factor.
						if (pos.bEkVkEinheitenUnterschiedlich &&  pos.bVerkaufseinheitAusgewählt && pos.EinheitUmrechnungsFaktorZurAnzeige != 0) {
							druckRow[EntspPreis_druck] = FMath.Round(pos.Menge / pos.EinheitUmrechnungsFaktorZurBerechnung, einr.MengenangabenNKS).ToString();
							druckRow[EntspMenge_druck] = (pos.Lieferantenartikel != null ? pos.Lieferantenartikel.WaWiEinheit.ToString() : pos.Artikel.BasisArtikel.EKEinheit);
							druckRow[EntspEinzelPreis_druck] = beleg.BW_zu_GUI(pos.EinzelPreis * pos.EinheitUmrechnungsFaktorZurBerechnung * pos.MengeProPreis, einrEinzelpreiseNKS, null);
						}
						if (!ohnePreise) {
							druckRow[EinzelPreis_druck] = beleg.BW_zu_GUI(pos.EinzelPreis, einrEinzelpreiseNKS, null);
							druckRow[EinzelPreisPro_druck] = pos.MengeProPreis;
							druckRow[VEinheit_druck] = pos.Lieferantenartikel != null ? pos.Lieferantenartikel.WaWiEinheit.ToString() : pos.Artikel != null && pos.Artikel.BasisArtikel != null ? pos.Artikel.BasisArtikel.EKEinheit : "";
							// Only normal positions get a total price and discount. Alternative
							// positions show the unit price alone.
							if (pos.AlternativPosition == AlternativPosition.Normal) {
								druckRow[GesamtPreis_druck] = beleg.BW_zu_GUI(pos.GesamtPreis, 2, null);
								if (positionsrabatt) {
									druckRow[Rabatt_druck] = pos.Rabatt;
								}
							}
						}
						druckRow[Teilsumme_druck] = pos.TeilsummenZugehörigkeit;
						// A serial sub-report is made only if the view asks for it, the position
						// has single objects, and at least one kind of number is kept.
						bool mitSNEKD = (da & ArtikelDruckAnsicht.Seriennummern) != 0 && pos.EinzelObjekte.Count > 0 && (pos.ChargenBehandlung != 0 || pos.SerialBehandlung != 0 || (da & ArtikelDruckAnsicht.Zeichnungsnummer) != 0);
						if (mitSNEKD) {
							int nBehanlungen = 0;
							nBehanlungen += pos.SerienNrVerw != SerienNrVerw.Keine && (da & ArtikelDruckAnsicht.Seriennummern) != 0 ? 1 : 0;
							nBehanlungen += pos.ChargenNrVerw != ChargenNrVerw.Keine && (da & ArtikelDruckAnsicht.Seriennummern) != 0 ? 1 : 0;
							nBehanlungen += pos.ZeichnungsNrVerw != ZeichnungsNrVerw.Keine && (da & ArtikelDruckAnsicht.Zeichnungsnummer) != 0 ? 1 : 0;

							// With exactly one kind of number, all of them go comma-separated into
							// one row (modus 1). Otherwise each object gets its own row with all
							// its numbers (modus 0).
							if (nBehanlungen == 1) {       // Verwalteung mittels S/N oder C/N oder Z/N -> alle Nummern komma-separiert in einen Eintrag schreiben
								StringBuilder sNBs = new StringBuilder();
								DataRow serialRow = serialSubReport.NewRow();
								serialRow[serial_pos] = pos.ID;
								if (pos.SerienNrVerw != SerienNrVerw.Keine) { // Seriennummern
									if (pos.EinzelObjekte.Count > 0) { sNBs.Append("S/N: "); }
									foreach (IPositionsEinzelObjekt N in pos.EinzelObjekte) {
										sNBs.Append(N.Serial).Append(", ");
									}
								} else if (pos.ChargenNrVerw != ChargenNrVerw.Keine) { // Chargenummern
									if (pos.EinzelObjekte.Count > 0) { sNBs.Append("C/N: "); }
									foreach (IPositionsEinzelObjekt N in pos.EinzelObjekte) {
										sNBs.Append(N.Charge).Append(", ");
									}
								} else { // Zeichnungsnummern
									if (pos.EinzelObjekte.Count > 0) { sNBs.Append("Z/N: "); }
									foreach (IPositionsEinzelObjekt N in pos.EinzelObjekte) {
										sNBs.Append(N.Zeichnungsnummer).Append(", ");
									}
								}
								// Removes the trailing ", " left by the loop.
								if (sNBs.Length > 1 && sNBs[sNBs.Length - 2] == ',') { sNBs.Length -= 2; }
								serialRow[serial_serials] = sNBs.ToString();
								serialRow[serial_modus] = 1;
								serialSubReport.Rows.Add(serialRow);
							} else {              // Jedes EO mit allen Nummern in einen eigenen Eintrag schreiben
								foreach (IPositionsEinzelObjekt EO in pos.EinzelObjekte) {
									DataRow serialRow = serialSubReport.NewRow();
									serialRow[serial_pos] = pos.ID;
									serialRow[serial_serials] = EO.Serial;
									serialRow[serial_charge] = EO.Charge;
									if ((da & ArtikelDruckAnsicht.Zeichnungsnummer) != 0) {
										serialRow[serial_zeichnungsnummer] = EO.Zeichnungsnummer;
										serialRow[serial_version] = EO.Version;
									}
									serialRow[serial_menge] = EO.Menge;
									serialRow[serial_einheit] = pos.EinheitBezeichnung;
									serialRow[serial_modus] = 0;
									serialSubReport.Rows.Add(serialRow);
								}
							}
							// 2 tells the report to show the batch/serial table for this row.
							druckRow[Chargentabelle] = 2;
						}

						if ((Converter.ConvertRtfToText(pos.KurzText) != "") && ((da & ArtikelDruckAnsicht.Kurztext) != 0))
							druckRow[Text1_druck] = Converter.BulletKorrektur(pos.KurzText);
						else
							druckRow[Text1_druck] = "";

						if ((Converter.ConvertRtfToText(pos.LangText) != "") && ((da & ArtikelDruckAnsicht.Langtext) != 0))
							druckRow[Text2_druck] = Converter.BulletKorrektur(pos.LangText);						
						else
							druckRow[Text2_druck] = "";

						EinkaufbelegTable Lieferscheine = Fenvito.Dal.Schema.Tables.Einkaufbeleg;
						EinkaufartikelpositionenTable LieferscheinPositionen = Fenvito.Dal.Schema.Tables.Einkaufartikelpositionen;
						SelectQuery Query = new SelectQuery();
						Query.Select(dbConn.Functions.Sum(LieferscheinPositionen.fpMenge));
						Query.From(LieferscheinPositionen);

						Query.Join(Lieferscheine, Lieferscheine.BelegID == LieferscheinPositionen.BelegID);
						Query.Where(Lieferscheine.BelegTyp == BelegTyp.Warenausgang & LieferscheinPositionen.BestellungArtikelPositionenID == pos.BestellungsPosition.ID);


						SelectQuery Query2 = new SelectQuery();
						Query2.Select(dbConn.Functions.Sum(LieferscheinPositionen.fpMenge));
						Query2.From(LieferscheinPositionen);
						Query2.Join(Lieferscheine, Lieferscheine.BelegID == LieferscheinPositionen.BelegID);
						Query2.Where(Lieferscheine.BelegTyp == BelegTyp.Rücksendung & LieferscheinPositionen.BestellungArtikelPositionenID == pos.BestellungsPosition.ID);

						// Sum of the quantity already delivered on outgoing deliveries for the
						// order position, less the quantity returned.
						decimal ReduMenge = 0;

						string LieferscheinMenge = dbConn.gettext(Query.QueryString);
						string LieferscheinMenge2 = dbConn.gettext(Query2.QueryString);

						if (LieferscheinMenge2 != null)
						{
							// The returned quantity is subtracted from the delivered quantity.
							ReduMenge = -decimal.Parse(LieferscheinMenge2);
						}

						if (LieferscheinMenge != null)
						{
							ReduMenge += decimal.Parse(LieferscheinMenge);
						}

						if ((da & ArtikelDruckAnsicht.Teillieferung) != 0) {
							if (beleg.BelegTyp == BelegTyp.Kundenauftrag) {
								if (pos.VorgängerPosition != null && pos.VorgängerPosition.Beleg.BelegTyp == BelegTyp.LieferAbrufAuftrag) {
									druckRow[aBereitsgeliefert] = "Warenrest laut Abrufvertrag: " + Format.Menge(pos.VorgängerPosition.Menge - pos.VorgängerPosition.AbgerufeneMenge) + " " + pos.VorgängerPosition.EinheitBezeichnung;
								} else if (beleg.DruckAsAUBestätigung && ReduMenge != 0) {
									druckRow[aBereitsgeliefert] = Format.Menge(ReduMenge) + " " + pos.EinheitBezeichnung + " bereits geliefert";
								}
							} else if (beleg.BelegTyp == BelegTyp.Warenausgang && pos.BestellungsPosition.Menge - ReduMenge != 0) {
								druckRow[aBereitsgeliefert] = "Teillieferung. Es werden noch " + Format.Menge(pos.BestellungsPosition.Menge - ReduMenge) + " " + pos.EinheitBezeichnung
																																   + " nachgeliefert.";
							} else if (beleg.BelegTyp == BelegTyp.Bestellung && pos.VorgängerPosition != null && pos.VorgängerPosition.Beleg.BelegTyp == BelegTyp.KdAbrufbestellung) {
								druckRow[aBereitsgeliefert] = "Warenrest laut Abrufvertrag: " + Format.Menge(pos.VorgängerPosition.Menge - pos.VorgängerPosition.AbgerufeneMenge) + " " + pos.VorgängerPosition.EinheitBezeichnung;
							}
						} else if (beleg.BelegTyp == BelegTyp.Kundenauftrag && beleg.DruckAsAUBestätigung && ReduMenge != 0) {
							druckRow[aBereitsgeliefert] = Format.Menge(ReduMenge) + " " + pos.EinheitBezeichnung + " bereits geliefert";
						}

						if (abweichendeLieferfrist && pos.FälligkeitsDatum != null) {
							// Customer orders and orders with a confirmed date per position skip
							// the plain due date. The confirmed date below replaces it.
							if (!((beleg.BelegTyp == BelegTyp.Kundenauftrag || beleg.BelegTyp == BelegTyp.Bestellung) && pos.bestFälligkeitsDatum != null)) {
								if ((da & ArtikelDruckAnsicht.Fälligkeitsdatum) != 0) {
									string sLabel = LieferfristLabel(beleg.BelegTyp, pos);
									druckRow[Faellig_druck] = sLabel + pos.FälligkeitsDatum.Date.ToShortDateString();
								}
							}
						}

						if (abweichendeLieferfrist && pos.FälligkeitsDatum2 != null && (da & ArtikelDruckAnsicht.Fälligkeitsdatum2) != 0) {
							string sLabel = Fälligkeitsdatum2Label(beleg.BelegTyp, pos);
							druckRow[fälligkeitsdatum2] = sLabel + pos.FälligkeitsDatum2.Date.ToShortDateString();
						}
						if (beleg.BelegTyp == BelegTyp.Kundenauftrag || beleg.BelegTyp == BelegTyp.Bestellung) {
							// A confirmed date that differs from the document's confirmed date
							// clears the due date and overwrites the second date column.
							if (abweichenderBestTermin && DruckeBestätigtenLiefertermin(beleg, pos) && (da & ArtikelDruckAnsicht.Fälligkeitsdatum2) != 0) {
								druckRow[Faellig_druck] = "";
								druckRow[fälligkeitsdatum2] = "Bestätigter Liefertermin: " + pos.bestFälligkeitsDatum.Date.ToShortDateString();
							}
						}

						if ((da & ArtikelDruckAnsicht.Bestellnummer) != 0 && pos.Bestellnummer != "") {
							druckRow[Bestellnummer] = "Bestellnummer: " + pos.Bestellnummer;
						}

						if ((da & ArtikelDruckAnsicht.ZugeordneterGeschäftspartner) != 0 && pos.ZugeordneterGeschäftspartner != null) {
							druckRow[aZugeordneterGp] = ArtikelDruckAnsicht.ZugeordneterGeschäftspartner.BelegSpezifischeBezeichnung(beleg.BelegTyp) + ": " + pos.ZugeordneterGeschäftspartner.ToString();
						}
						if ((da & ArtikelDruckAnsicht.Zeichnungsnummer) != 0 && !mitSNEKD) {
							string txt = "";
							if (pos.Zeichnungsnummer != "") 
							{
								txt += "Zeichnungsnummer: "+pos.Zeichnungsnummer;
							}
							if (pos.Version != "") 
							{
								txt += "\t\tVersion: "+pos.Version;
							}
							druckRow[Zeichnungsnummer] = txt.Trim();
						}

						// Delivery address and shipping details are printed only when the address
						// changes from the previous article position, so a run of equal addresses
						// shows them once.
						if (lastLieferanschrift == null || !pos.Lieferanschrift.IstGleich(lastLieferanschrift)) {
							if ((da & ArtikelDruckAnsicht.Lieferanschrift) != 0) {
								druckRow[LieferanschriftTyp] = ArtikelDruckAnsicht.Lieferanschrift.BelegSpezifischeBezeichnung(beleg.BelegTyp) + ":";
								druckRow[Lieferanschrift_druck] = LieferanschriftString(pos.Lieferanschrift);
							}
						}
						if (lastLieferanschrift == null || !pos.Lieferanschrift.IstGleich(lastLieferanschrift)) {
							if ((da & ArtikelDruckAnsicht.Versand) != 0) {
								druckRow[Transport_druck] = pos.Lieferanschrift.Transportart == null ? "" : pos.Lieferanschrift.Transportart.Bezeichnung;
								druckRow[Transportdienst_druck] = pos.Lieferanschrift.Transportart == null ? "" : pos.Lieferanschrift.Transportart.Transportdienst.Bezeichnung;
								druckRow[Versandinfo_druck] = pos.Lieferanschrift.VersandInfo;
								druckRow[Lieferbedingung_druck] = pos.Lieferanschrift.Lieferbedingung == null ? "" : pos.Lieferanschrift.Lieferbedingung.Beschreibung;
								druckRow[Transportversicherung_druck] = pos.Lieferanschrift.Transportversicherung;
								druckRow[Paketnummer_druck] = pos.Lieferanschrift.PaketNummer;								
							}
						}
						lastLieferanschrift = pos.Lieferanschrift;

						if (pos.AlternativPosition != AlternativPosition.Normal) {
							druckRow[aAlternativ] = pos.AlternativPosition.Überschrift;
						}
						// Object and project are repeated only when they differ from the last
						// printed value.
						if ((da & ArtikelDruckAnsicht.Objekt) != 0 && pos.BestellungsPosition.Beleg.ObjektBezeichnung != "" && pos.BestellungsPosition.Beleg.ObjektBezeichnung != lastObjektBez) {
							druckRow[aObjekt] = "Objekt: " + pos.BestellungsPosition.Beleg.ObjektBezeichnung;
							lastObjektBez = pos.BestellungsPosition.Beleg.ObjektBezeichnung;
						}
						if ((da & ArtikelDruckAnsicht.Projekt) != 0 && pos.Projekt != null && pos.Projekt.Bezeichnung != lastProjektBez) {
							druckRow[aProjekt] = "Projekt: " + pos.Projekt.Bezeichnung;
							lastProjektBez = pos.Projekt.Bezeichnung;
						}

						if ((da & ArtikelDruckAnsicht.Angebotsnummer) != 0) {
							//zeige abgeleitete Angebotsnummer an
							if (pos.Beleg.BelegTyp == BelegTyp.Bestellung || pos.Beleg.BelegTyp == BelegTyp.KdAbrufbestellung || pos.Beleg.BelegTyp == BelegTyp.Kundenauftrag || pos.Beleg.BelegTyp == BelegTyp.LieferAbrufAuftrag)
							{
								if ( pos.VorgängerPosition != null) {
									String sAngebotsnummer = GetHauptBelegBelegnummer2(pos);
									if ( sAngebotsnummer != null) {
										druckRow[aAngebotsnummer] = "Angebot: " + sAngebotsnummer;
									}
								}
							}
						}

						// With an object but no project, the object moves to the project column,
						// so the report needs only one column for either.
						if (druckRow[aProjekt].Equals("") && !druckRow[aObjekt].Equals("")) {
							druckRow[aProjekt] = druckRow[aObjekt];
							druckRow[aObjekt] = "";
						}
						// Provisions and services print without any price. The "BEISTELLUNG"
						// prefix is left out for the listed internal document types.
						if (pos.PositionsTyp == PositionsTyp.Beistellung || pos.PositionsTyp == PositionsTyp.Leistung) {
							if (beleg.BelegTyp != BelegTyp.WarenMitLsPfl && beleg.BelegTyp != BelegTyp.WA_Rahmenauftrag) {
								druckRow[Bez1_druck] = "BEISTELLUNG: " + druckRow[Bez1_druck];
							}
							druckRow[EinzelPreis_druck] = DBNull.Value;
							druckRow[EinzelPreisPro_druck] = DBNull.Value;
							druckRow[GesamtPreis_druck] = DBNull.Value;
							druckRow[Rabatt_druck] = DBNull.Value;
						}

						#endregion
					}
					ITextPosition TxtPos = curPos as ITextPosition;
					if (TxtPos != null) {
						da = TxtPos.ArtikelDruckAnsicht;
						druckRow[Zus_druck] = TxtPos.FormatPositionsTyp == null ? "" : TxtPos.FormatPositionsTyp.Bezeichnung;

						if (TxtPos.Text == "")
							druckRow[Text1_druck] = "";
						else
							druckRow[Text1_druck] = Converter.BulletKorrektur(TxtPos.Rtf);

						if (TxtPos.FormatPositionsTyp != FormatPositionsTyp.Seitenumbruch)
							druckRow[Bez1_druck] = TxtPos.Bezeichnung;
						else
							druckRow[Bez1_druck] = "";
						druckRow[Teilsumme_druck] = 0;
					}

					#region Quellzeile
					int tmpQuell = 0;
					// Finds the source document for the "Laut …" line. For delivery notes the
					// predecessor's predecessor is used, because the delivery note does not link
					// directly to the ordering document.
					if (curPos is IArtikelPosition) {
						if (BelegTypen.IsLieferschein(curPos.Beleg.BelegTyp)) {
							if (pos.VorgängerPosition != null) {          // --- zwischen Vorgängerbeleg und Bestellbeleg gibt es keinen direkten Verweis
								if (pos.VorgängerPosition.Beleg.BelegTyp != BelegTyp.Kundenauftrag && pos.VorgängerPosition.VorgängerPosition != null)
									tmpQuell = pos.VorgängerPosition.VorgängerPosition.Beleg.ID;
							} else {                                   // --- bei der alten Lieferung zwischen Vorgänger und Bestellbeleg gibt es einen direkten Verweis
								tmpQuell = pos.BestellungsPosition.Beleg.ID;
							}
						} else if (pos.VorgängerPosition != null) {       // allgemeiner Fall
							tmpQuell = pos.VorgängerPosition.Beleg.ID;
						} else if (!string.IsNullOrEmpty(pos.QuellBelegIdOhneQuellbeleg)) {
							using (IDataReaderEx rdrQuellTyp = User.Current.Datenbankverbindung.getResultReaderEx("SELECT BelegTyp FROM Einkaufbeleg WHERE BelegID = " + Convert.ToInt32(pos.QuellBelegIdOhneQuellbeleg))) {
								while (rdrQuellTyp.Read()) {
									if (rdrQuellTyp.GetNullsafeInt("BelegTyp") == (int)BelegTyp.Anfrage) {
										tmpQuell = Convert.ToInt32(pos.QuellBelegIdOhneQuellbeleg);
									}
								}
							}
						} else {
							tmpQuell = pos.BestellungsPosition.Beleg.ID;
						}
					} else if (curPos is BestellungTextPosition) {
						// Text positions take their stored source ID. On delivery notes whose
						// source is not a customer order, the source's own text source is used one
						// level further up.
						if (((BestellungTextPosition)curPos).QuellBelegID != tmpQuell)
							tmpQuell = ((BestellungTextPosition)curPos).QuellBelegID;
						if (BelegTypen.IsLieferschein(curPos.Beleg.BelegTyp)) {
							IDataReaderEx rdrBelegTyp = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT eb.belegtyp FROM einkaufbeleg eb where " + tmpQuell + " = eb.belegid");
							string belegTyp = "";
							while (rdrBelegTyp.Read()) {
								belegTyp = rdrBelegTyp.GetNullsafeString("belegtyp");
							}
							rdrBelegTyp.Dispose();
							if (belegTyp != ((int)BelegTyp.Kundenauftrag).ToString()) {
								rdrBelegTyp = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT quellbelegid FROM bestellungtextpositionen btp where " + ((BestellungTextPosition)curPos).QuellBelegID + " = btp.bestellungid");
								while (rdrBelegTyp.Read()) {
									tmpQuell = rdrBelegTyp.GetNullsafeInt("quellbelegid");
								}
								rdrBelegTyp.Dispose();
							}
						}
					} 
					// Second attempt when the first pass found no source for an article position.
					if (tmpQuell == 0 && pos != null && pos.VorgängerPosition != null) {
						if (BelegTypen.IsLieferschein(pos.Beleg.BelegTyp)) {
							if (pos.VorgängerPosition != null) {          // --- zwischen Vorgängerbeleg und Bestellbeleg gibt es keinen direkten Verweis
								if (pos.VorgängerPosition.Beleg.BelegTyp != BelegTyp.Kundenauftrag && pos.VorgängerPosition.VorgängerPosition != null)
									tmpQuell = pos.VorgängerPosition.VorgängerPosition.Beleg.ID;
								else {                                      // --- bei der alten Lieferung zwischen Vorgänger und Bestellbeleg gibt es einen direkten Verweis
									tmpQuell = pos.BestellungsPosition.Beleg.ID;
								}
							}
						} else {       // allgemeiner Fall
							if (!string.IsNullOrEmpty(pos.QuellBelegIdOhneQuellbeleg)) {
								using (IDataReaderEx rdrQuellTyp = User.Current.Datenbankverbindung.getResultReaderEx("SELECT BelegTyp FROM Einkaufbeleg WHERE BelegID = " + Convert.ToInt32(pos.QuellBelegIdOhneQuellbeleg))) {
									while (rdrQuellTyp.Read()) {
										if (rdrQuellTyp.GetNullsafeInt("BelegTyp") == (int)BelegTyp.Anfrage) {
											tmpQuell = Convert.ToInt32(pos.QuellBelegIdOhneQuellbeleg);
										}
									}
								}
							} else if (pos.VorgängerPosition != null) {
								tmpQuell = pos.VorgängerPosition.Beleg.ID;
							} else {
								tmpQuell = pos.BestellungsPosition.Beleg.ID;
							}
						}
					}
					// Document info is cached per source ID, so a source is read once even for
					// many positions. An ID with no match caches an empty BelegInfo.
					BelegInfo BelegInf = (BelegInfo)bcache[tmpQuell];
					if (BelegInf == null) {
						BelegInf = new BelegInfo();
						SelectQuery Q = new SelectQuery();
						Q.From(Fenvito.Dal.Schema.Tables.Einkaufbeleg);
						Q.Select(new TableColumn[]{
							Fenvito.Dal.Schema.Tables.Einkaufbeleg.BelegTyp,
							Fenvito.Dal.Schema.Tables.Einkaufbeleg.BelegNummer,
							Fenvito.Dal.Schema.Tables.Einkaufbeleg.BelegNummer2,
							Fenvito.Dal.Schema.Tables.Einkaufbeleg.dateAusgang});
						Q.Where(Fenvito.Dal.Schema.Tables.Einkaufbeleg.BelegID == tmpQuell);

						IDataReaderEx rdr = dbConn.getResultReaderEx(Q.QueryString);
						try {
							if (rdr.Read()) {
								BelegInf.Belegnummer = rdr.GetInt64(Fenvito.Dal.Schema.Tables.Einkaufbeleg.BelegNummer.ColumnName);
								BelegInf.Belegnummer2 = rdr.GetString(Fenvito.Dal.Schema.Tables.Einkaufbeleg.BelegNummer2.ColumnName);
								BelegInf.Belegdatum = rdr.GetZephirDate(Fenvito.Dal.Schema.Tables.Einkaufbeleg.dateAusgang.ColumnName);
								BelegInf.BelegTyp = (BelegTyp)rdr.GetInt32(Fenvito.Dal.Schema.Tables.Einkaufbeleg.BelegTyp.ColumnName);
							}
						} finally {
							rdr.Dispose();
						}
						bcache.Add(tmpQuell, BelegInf);
					}

					string adresserNr = "";
					if (pos != null) {
						adresserNr = pos.BestellungsPosition.Beleg.BelegNummer2;
					}
					// Kundennr 
					if ((da & ArtikelDruckAnsicht.Kundenposition) != 0 && !String.IsNullOrEmpty(adresserNr)) {
						String adresseTitle;
						if (!BelegTypen.IsVerkaufbeleg(beleg.BelegTyp)) {
							// Einkauf
							if (beleg.BelegTyp == BelegTyp.Bestellung) {
								adresseTitle = "Ihr Angebot Nr.";
							}
							else {
								adresseTitle = "Ihre Referenz";
							}
						} else {
							// Verkauf
							if (beleg.BelegTyp == BelegTyp.Angebot) {
								adresseTitle = "Ihre Anfrage";
							}
							else if (beleg.BelegTyp == BelegTyp.Kundenauftrag) {
								adresseTitle = "Ihre Bestellung";
							}
							else {
								adresseTitle = "Ihr Beleg";
							}
						}
						String s = adresseTitle + ": " + adresserNr;
						// The customer reference is printed only when its text changes from the
						// one printed before.
						if (s != LastQuellBelegNrAnzeige) {
							if (pos != null && pos.KundenPositionsNummer != "") {
								s += ", Ihre Position: " + pos.KundenPositionsNummer;
							}

							druckRow[Kundenpositionsnummer] = s;
							LastQuellBelegNrAnzeige = s;
						}
							
					}

					// The source line appears only when the source changes, is valid, and is not
					// this document.
					if ((da & ArtikelDruckAnsicht.Quellzeile) != 0 && DatensatzToolkit.IsValidID(tmpQuell) && tmpQuell != LastQuellBelegID && tmpQuell != beleg.ID) {
						if (pos != null && !string.IsNullOrEmpty(pos.QuellBelegIdOhneQuellbeleg)) {
							druckRow[Quellzeile] = "Laut Angebot Nummer " + BelegInf.Belegnummer2;
						} else {
							druckRow[Quellzeile] = "Laut " + BelegTypenEnum.GetByID(BelegInf.BelegTyp).Bezeichnung + " Nummer " + BelegInf.Belegnummer + " vom " + BelegInf.Belegdatum.Date.ToShortDateString();
						}
						LastQuellBelegID = tmpQuell;
					}
					#endregion
					druckRow[Closing_druck] = (da & ArtikelDruckAnsicht.Zusammenhalten) != 0;
					// Suppressed positions are still printed when they carry a nonzero total
					// price.
					if ((da & ArtikelDruckAnsicht.DruckUnterdrücken) == 0 || (pos != null && pos.GesamtPreis != 0)) {
						druckTable.Rows.Add(druckRow);
					}
					if (abr && !(curPos is ITextPosition)) {
						// The row has already been added, but DataRow values can still be changed.
						// A PosMengeImHB of zero gives 0%. Example: quantity 3 of 10 in
						// the main document gives "Abschlag: 30.00%".
						druckRow[Zus_druck] = string.Format("Abschlag: {0:N2}%  /  Auftragsmenge: {1:N2}  /  Gesamtpreis: {2:N2}",pos.PosMengeImHB == 0 ? 0m : pos.Menge * 100 / pos.PosMengeImHB,pos.PosMengeImHB,beleg.BW_zu_GUI(pos.EinzelPreis * pos.PosMengeImHB,einrEinzelpreiseNKS, null));
					}
					#region SchlussrechnungsKonstrukt
					// Adds one sub-row per earlier down-payment or partial-final invoice below the
					// position. Each is numbered "<alternative position number>~01", "~02" and so
					// on, with the quantity column holding a percentage.
					if (SchlußrechnungsKonstrukt && pos != null && abrBelege != null && serialSubDT != null) { // Spalte Positionen ersetzen durch Unterpositionen
						int curBestellArtikelPositionenID = (curPos as FolgeArtikelPosition).BestellungsPosition.ID;
						if (serialSubDT.Locate("BestellungArtikelPositionenID", curBestellArtikelPositionenID.ToString())) {
							int pos_counter = 1;
							decimal sumMengenAngabe = 0, sumGesamtPreis = 0;
							while (!serialSubDT.EOF && serialSubDT.GetInt32("BestellungArtikelPositionenID") == curBestellArtikelPositionenID) {
								int subBelegID = serialSubDT.GetInt32("BelegID");
								// Stops at this invoice itself, because its own amounts are the
								// main row.
								if (subBelegID == beleg.ID) { break; }
								string subBelegName = "";
								bool RM = true;
								foreach (DictionaryEntry deserBelege in abrBelege) {
									if ((int)deserBelege.Key == subBelegID) {
										// Invoices that ABR_Belege dropped or left without a label
										// are skipped.
										if ((string)deserBelege.Value == "") break;
										subBelegName = (string)deserBelege.Value;
										RM = false;
										break;
									}
								}
								if (RM) {
									serialSubDT.Next(); continue;
								}
								lastABRsubSortNr++;
								druckRow = druckTable.NewRow();
								druckRow[Bez1_druck] = subBelegName;
								druckRow[BelegPositionsID_druck] = curPos.ID;
								druckRow[Pos_druck] = curPos.BelegPosition;
								druckRow[PosNrAnzeige_druck] = "";
								druckRow[Kundenpositionsnummer] = "";
								druckRow[PositionsArt_druck] = BelegeToolkit.PositionsTypKürzel(curPos.PositionsTyp);
								druckRow[Zus_druck] = "";
								druckRow[Bestellnummer] = "";
								druckRow[Zeichnungsnummer] = "";
								druckRow[Faellig_druck] = "";
								druckRow[fälligkeitsdatum2] = "";
								druckRow[aAlternativ] = "ABR";
								druckRow[Quellzeile] = "";
								druckRow[Belegnummer2] = "";
								druckRow[dcBelegVersion] = beleg.Version;
								druckRow[Teilsumme_druck] = 0;
								druckRow[Closing_druck] = (da & ArtikelDruckAnsicht.Zusammenhalten) != 0;
								druckRow[PosNrAnzeige_druck] = pos.BelegPositionsNummerAlternativ
									+ "~" + pos_counter.ToString("00");

								// Down payments add up. A partial-final invoice shows its share
								// minus the down payments since the last settlement, then resets
								// the sums. Example: payments of 20% and 30%, then a 70%
								// partial-final invoice, print 20, 30 and 20.
								if (serialSubDT.GetInt32("Belegtyp") == (int)BelegTyp.Zollrechnung && serialSubDT.GetInt32("eTypSchluessel") == 3) {
									sumMengenAngabe += serialSubDT.GetDecimal("Prz1");
									sumGesamtPreis += serialSubDT.GetDecimal("fpGesamtPreis");
									druckRow[Menge_druck] = serialSubDT.GetDecimal("Prz1").ToString("N2");
								} else {
									decimal MengenAngabe = serialSubDT.GetDecimal("Prz1") - sumMengenAngabe;
									decimal GesamtPreis = serialSubDT.GetDecimal("fpGesamtPreis") - sumGesamtPreis;
									serialSubDT["fpGesamtPreis"] = GesamtPreis;
									druckRow[Menge_druck] = MengenAngabe.ToString("N2");
									sumMengenAngabe = 0; sumGesamtPreis = 0;
								}
								druckRow[Einheit_druck] = "%";
								druckRow[EinzelPreis_druck] = beleg.BW_zu_GUI(pos.EinzelPreis, einrEinzelpreiseNKS, null);
								druckRow[GesamtPreis_druck] = beleg.BW_zu_GUI(serialSubDT.GetDecimal("fpGesamtPreis"), 2, null);
								druckTable.Rows.Add(druckRow);
								serialSubDT.Next();
								pos_counter++;
							}
						}
					}
					#endregion
				}
				druckDataSet.Tables.Add (druckTable);
				// Die Anschrift des Belegkopfs für die Unterberichte "BelegAnschrift" und "BelegAnschrift_SR"
				Geschäftspartner.Geschäftspartner kopfGp = beleg.Geschäftspartner;
				dtAnschriftBelegkopf = Fülle_Belegkopf_DT(beleg.Anschrift, kopfGp == null ? "" : kopfGp.FirmBez1, kopfGp == null ? "" : kopfGp.FirmBez2, kopfGp == null ? "" : kopfGp.FirmBez3,
					beleg.LieferantenAnsp, auftragnummerDesBeleg(beleg).ToString(), rechnungsnummerDesBeleg(beleg).ToString());
				return druckDataSet;
			} finally {
				// Runs even on exceptions. It restores the quantities changed by the merging above
				// on the shared position objects.
				if (l_Positionen != null && bakValues != null && bakValues.Count > 0) {
					foreach (IPosition postmp in l_Positionen) {
						IArtikelPosition posTmp = postmp as IArtikelPosition;
						decimal[] dWerte;
						if (posTmp != null && bakValues.TryGetValue(posTmp.ID, out dWerte)) {
							System.Diagnostics.Trace.WriteLine("RESTORE", "BelegDruck");
							posTmp.Menge = dWerte[0];
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds the named parameters for the report header and footer. abrNetto, abrBrutto and steuern
		/// must already hold the down payments, so GeneriereDatenFürABR has to run first.
		/// </summary>
		private List<FormParam> GetFormularParameter(IBeleg beleg, bool abweichendeLieferfrist, bool abweichenderBestTermin, bool hatPositionsRabatt, bool ohnePreise, bool nurKomplettlieferung) {
			List<FormParam> daten = new List<FormParam>();

			BelegDruckeinstellungen BelegDruckeinst = beleg.BelegDruckeinstellungen;
			if ((BelegDruckeinst & BelegDruckeinstellungen.Gesamtgewicht) != 0) {
				daten.Add(new FormParam("Gesamtgewicht", beleg.Gesamtgewicht));
			}
			daten.Add(new FormParam("LagerAnzeigen", lagerDruck));
			daten.Add(new FormParam("DruckBelegID", druckBelegID));
			daten.Add(new FormParam("Belegbezeichnung", GetBelegBezeichnung(false, empfängerSprache.BezeichnungDeutsch, beleg.BelegTyp)));
			daten.Add(new FormParam("Belegdatum", beleg.BelegDatum == null ? DateTime.MinValue.Date : beleg.BelegDatum.Date));
			daten.Add(new FormParam("MinikopfAufFolgeseiten", !((BelegDruckeinst & BelegDruckeinstellungen.MinikopfAufFolgeseiten) == 0)));
			string sLs = "", sLsSpp = "";
			string sFaxnummer = "";
			string sTelefonnummer = "";
			string sAuftragsadresse = "";
			// Delivery, return and RMA documents print the first delivery address as the
			// recipient. Other types use the document address.
			if ((beleg.BelegTyp == BelegTyp.Warenausgang || beleg.BelegTyp == BelegTyp.Rücksendung || beleg.BelegTyp == BelegTyp.RMA) && beleg.Lieferanschriften.Count > 0) {
				Lieferanschrift la = beleg.Lieferanschriften[0];
				sLs = LieferanschriftString(la);
				if (la.Ansprechpartner != null) {
					sFaxnummer = GetTelefonnummer(la.Ansprechpartner.Anschrift, la.Ansprechpartner.FaxVorw, la.Ansprechpartner.Fax);
					sTelefonnummer = GetTelefonnummer(la.Ansprechpartner.Anschrift, "", la.Telefon);
				}
				bool includeAuftragsadresse = ((BelegDruckeinst & BelegDruckeinstellungen.AuftragsadresseAnzeigen) != 0);
				if (includeAuftragsadresse && beleg.ArtikelPositionen.Count > 0) {
					IBeleg auftrag = beleg.ArtikelPositionen[0].BestellungsPosition.Beleg;
					// The ordering address is printed only when it differs from the delivery
					// address.
					if (!la.IstGleich(auftrag.Anschrift, auftrag.Ansprechpartner, auftrag.LieferantenBez, la.Bezeichnung, auftrag.LieferantenBez2, la.Bezeichnung2)) {
						sAuftragsadresse = auftrag.Anschrift.Formatierte_Komplettanschrift(auftrag.LieferantenBez, auftrag.LieferantenBez2, auftrag.LieferantenBez3, auftrag.Ansprechpartner == null ? "" : auftrag.Ansprechpartner.VollName);
					}
				}
			}
			else {
				sLsSpp = beleg.Anschrift.Formatierte_Komplettanschrift(beleg.LieferantenBez, beleg.LieferantenBez2, beleg.LieferantenBez3, beleg.LieferantenAnsp);
			}
			Geschäftspartner.Geschäftspartner gp = beleg.Geschäftspartner;
			if (string.IsNullOrEmpty(sFaxnummer)) {
				if (beleg.Ansprechpartner != null && beleg.Ansprechpartner.Fax != "") {
					sFaxnummer = GetTelefonnummer(beleg.Ansprechpartner.Anschrift, beleg.Ansprechpartner.FaxVorw, beleg.Ansprechpartner.Fax);
				} else {
					sFaxnummer = GetTelefonnummer(beleg.Anschrift, gp == null ? "" : gp.FaxVorw, gp == null ? "" : gp.Fax);
				}
			}
			if (string.IsNullOrEmpty(sTelefonnummer)) {
				if (beleg.Ansprechpartner != null && beleg.Ansprechpartner.Telefon != "") {
					sTelefonnummer = GetTelefonnummer(beleg.Ansprechpartner.Anschrift, beleg.Ansprechpartner.Vorw, beleg.Ansprechpartner.Telefon);
				} else { sTelefonnummer = GetTelefonnummer(beleg.Anschrift,gp == null ? "" : gp.TelefonVorw,gp == null ? "" : gp.Telefon); }
			}
			// A length of 1 or less is dropped, so a lone leftover character is not printed as a
			// number.
			if (sFaxnummer.Trim().Length > 1) {
				daten.Add(new FormParam("Faxnummer", sFaxnummer));
			}
			if (sTelefonnummer.Trim().Length > 1) {
				daten.Add(new FormParam("Telefonnummer", sTelefonnummer));
			}
			daten.Add(new FormParam("Auftragsadresse", sAuftragsadresse));
			daten.Add(new FormParam("Anschrift", sLs != "" ? sLs : sLsSpp));
			daten.Add(new FormParam("Ansprechpartner", beleg.LieferantenAnsp));
			if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp)) {
				daten.Add(new FormParam("GpNr", gp == null ? "" : gp.EigeneNummer));
			} else {
				daten.Add(new FormParam("GpNr", gp == null ? "" : gp.Nummer.ToString()));
			}
			if ((BelegDruckeinst & BelegDruckeinstellungen.Lieferantennummer) != 0) {
				if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp)) {
					daten.Add(new FormParam("Lieferantennummer", (gp == null ? "" : gp.Nummer.ToString())));
				} else {
					daten.Add(new FormParam("Lieferantennummer", gp == null ? "" : gp.EigeneNummer));
				}
			}
			daten.Add(new FormParam("GpUStID",gp == null ? "" : gp.UST));
			bool steuerfreiEU = false;
			Mandant user = User.Current.Mandant;
			if (BelegTypen.IsVerkaufbeleg(beleg.BelegTyp) && beleg.SteuerBetrag == 0 && gp != null && gp.Anschrift.LandID != user.Anschrift.LandID) {
				steuerfreiEU = (new Stammdaten.Länder.Land(user.Anschrift.LandID)).ArtID == LandArtMitgliedEU && (new Stammdaten.Länder.Land(gp.Anschrift.LandID)).ArtID == LandArtMitgliedEU;
			}
			daten.Add(new FormParam("SteuerfreiEU", steuerfreiEU));

			daten.Add(new FormParam("Belegnummer", beleg.BelegNummer));
			if ((BelegDruckeinst & BelegDruckeinstellungen.Belegnummer2) != 0 || (BelegDruckeinst & BelegDruckeinstellungen.Belegnummer2Alternativ) != 0) {
				daten.Add(new FormParam("Belegnummer2", beleg.BelegNummer2));
				if ((BelegDruckeinst & BelegDruckeinstellungen.Belegnummer2) != 0) {
					if (beleg.BelegTyp == BelegTyp.Bestellung) {
						daten.Add(new FormParam("Belegnummer2Bezeichnung", "Lief.-AN-Nr."));
					} else {
						daten.Add(new FormParam("Belegnummer2Bezeichnung", BelegDruckeinstellungen.Belegnummer2.BelegSpezifischeBezeichnung(beleg.BelegTyp)));
					}
				} else if ((BelegDruckeinst & BelegDruckeinstellungen.Belegnummer2Alternativ) != 0) {
					if (beleg.BelegTyp == BelegTyp.Bestellung) {
						daten.Add(new FormParam("Belegnummer2Bezeichnung", "Lief.-AB-Nr."));
					} else {
						daten.Add(new FormParam("Belegnummer2Bezeichnung", BelegDruckeinstellungen.Belegnummer2Alternativ.BelegSpezifischeBezeichnung(beleg.BelegTyp)));
					}
				}
			} else {
				daten.Add(new FormParam("Belegnummer2", ""));
				daten.Add(new FormParam("Belegnummer2Bezeichnung", ""));
			}
			string bankverbindung = "";
			if (beleg.BelegTyp == BelegTyp.Rechnung || beleg.BelegTyp == BelegTyp.Gutschrift) {
				bool belegtypGefunden = false;
				bool bBez2UmbenennungNeu = false;
				decimal pAnzahlungsBetrag = 0;

				if (beleg.BelegTyp == BelegTyp.Rechnung) {
					belegtypGefunden = beleg.ProformarechnungFinden(out bBez2UmbenennungNeu, out pAnzahlungsBetrag);
				}
				if (!belegtypGefunden || (beleg.BelegTyp == BelegTyp.Gutschrift && (beleg.Zahlungsart == FiBuModul.Base.ZahlungsArt.Kein || beleg.Zahlungsart == FiBuModul.Base.ZahlungsArt.Überweisung))) {
					Bankverbindung element = gp.Bankverbindungen.DefaultKonto;
					bankverbindung = element == null ? "" : string.Format("Betrag überweisen an Konto: {0} bei {1} BLZ: {2}", element.Kontonummer, element.Bank.Name, element.Bank.BLZ);
				}
			}
			daten.Add(new FormParam("PositionsRabatt", hatPositionsRabatt));
			daten.Add(new FormParam("Bankverbindung", bankverbindung));
			daten.Add(new FormParam("FirmBez", user.Firmenkurzbez));
			daten.Add(new FormParam("EigeneAnschrift0", user.Anschrift.Straße));
			daten.Add(new FormParam("EigeneAnschrift1", user.Anschrift.Plz + " " + user.Anschrift.Ort));
			daten.Add(new FormParam("Bearbeiter", (beleg.Bearbeiter == null ? "" : beleg.Bearbeiter.VollName)));
			daten.Add(new FormParam("BearbeiterTelefon", (beleg.Bearbeiter == null ? "" : GetBearbeiterTelefon(beleg.Bearbeiter))));
			daten.Add(new FormParam("BearbeiterFax", (beleg.Bearbeiter == null ? "" : GetBearbeiterFax(beleg.Bearbeiter))));
			daten.Add(new FormParam("Betreuer", (beleg.Betreuer != null ? beleg.Betreuer.VollName : "")));
			string wkz = beleg.AnzeigeWährung.WKZ;
			string kurzBez = beleg.AnzeigeWährung.Kurzbez;
			daten.Add(new FormParam("Waehrung", kurzBez));
			daten.Add(new FormParam("Mandantwaehrung", user.Währung.Kurzbez));
			daten.Add(new FormParam("Kurs", beleg.Kurs));
			daten.Add(new FormParam("KursDatum", (beleg.KursDatum == null ? DateTime.MinValue : beleg.KursDatum.Date)));
			daten.Add(new FormParam("KursDrucken", !beleg.DruckInBelegwährung));
			int idx = 0;
			string MwSt1 = "", MwSt2 = "";
			foreach (FiBuModul.Steuerschlüssel.Steuerschlüssel striter in beleg.Steuerschlüssel) {
				if (striter != null) {
					MwSt1 += string.Format("+MwSt ({0:n2}%):\r\n", striter.Steuersatz);
					// Each rate prints this invoice's tax minus the tax already charged in down
					// payments for the same key slot.
					MwSt2 += string.Format("{0:n2} {1}\r\n", beleg.BW_zu_GUI(beleg.SteuerschlüsselSteuerBetrag[idx] - steuern[idx], 2, null), wkz);
				}
				idx++;
			}
			// An empty char array makes TrimEnd strip whitespace, which removes the final CRLF.
			MwSt2 = MwSt2.TrimEnd(new char[0]);
			daten.Add(new FormParam("NachkommastellenPreis",
				BelegTypen.IsEinkaufbeleg(beleg.BelegTyp)
					? ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS
					: ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK
			));
			daten.Add(new FormParam("NachkommastellenMenge", ZephirEinrichtung.GetEinrichtung().MengenangabenNKS));
			daten.Add(new FormParam("OhnePreise", (ohnePreise ? 1 : 0)));
			daten.Add(new FormParam("NurKomplettlieferung", nurKomplettlieferung));
			daten.Add(new FormParam("NettoOhneRabatt", beleg.BW_zu_GUI(beleg.RohGesamtWertNetto, 2, null)));
			daten.Add(new FormParam("BelegRabatt", beleg.BW_zu_GUI(beleg.BelegRabatt, 2, null)));
			daten.Add(new FormParam("WaehrungsSymbol", wkz));
			daten.Add(new FormParam("MwSt1", MwSt1));
			daten.Add(new FormParam("MwSt2", MwSt2));
			// The net and final amounts exclude what earlier down payments already billed.
			daten.Add(new FormParam("Nettobetrag", beleg.BW_zu_GUI(beleg.NettoGesamtWert - abrNetto, 2, null)));
			daten.Add(new FormParam("Endbetrag", beleg.BW_zu_GUI(beleg.BruttoGesamtWert - abrBrutto, 2, null)));
			daten.Add(new FormParam("Belegfuss", WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().GetBelegtypDruckparameter(beleg.BelegTyp).BelegfussRtf));

			if (!ohnePreise) {
				string zahlungsbedingung2 = "";
				if (beleg.Skontobetrag2 != 0) {
					// The placeholders are not in order: {1} is the currency and {2}/{4} are the
					// amounts. The amounts are gross minus each discount.
					zahlungsbedingung2 = String.Format(
						"fällig ohne Skonto: {0} (mit Skonto: {2:n2}{1} bis {3}, {4:n2}{1} bis {5})"
						, beleg.BelegDatum.AddDays_WorkWeek(beleg.Zahlungsbedingung.NettoTage).Date.ToShortDateString()
						, wkz, beleg.BruttoGesamtWert - beleg.Skontobetrag1
						, beleg.BelegDatum.AddDays_WorkWeek(beleg.Zahlungsbedingung.SkontoTage).Date.ToShortDateString()
						, beleg.BruttoGesamtWert - beleg.Skontobetrag2
						, beleg.BelegDatum.AddDays_WorkWeek(beleg.Zahlungsbedingung.SkontoTage2).Date.ToShortDateString()
					);
				} else if (beleg.Skontobetrag1 != 0) {
					zahlungsbedingung2 = String.Format(
						"fällig ohne Skonto: {0} (mit Skonto: {1:n2}{2} bis {3})"
						, beleg.BelegDatum.AddDays_WorkWeek(beleg.Zahlungsbedingung.NettoTage).Date.ToShortDateString()
						, beleg.BruttoGesamtWert - beleg.Skontobetrag1, wkz
						, beleg.BelegDatum.AddDays_WorkWeek(beleg.Zahlungsbedingung.SkontoTage).Date.ToShortDateString()
					);
				}
				string zahlungsbedingungText = Belege.SprachTextHolen(beleg.Zahlungsbedingung.MehrsprachenText, this.sprachID, (beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzeliso : ""), (beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzelcsv : ""));
				if (Converter.ConvertRtfToText(zahlungsbedingungText) == "") {
					daten.Add(new FormParam("Zahlungsbedingung1", beleg.Zahlungsbedingung.Bezeichnung));
				} else {
					daten.Add(new FormParam("Zahlungsbedingung1", zahlungsbedingungText));
				}
				if (BelegTypen.IsRechnungsbeleg(beleg.BelegTyp)) {
					daten.Add(new FormParam("Zahlungsbedingung2", zahlungsbedingung2));
				}
			}
			daten.Add(new FormParam("BelegKuerzel", BelegeToolkit.BelegTypKurzzeichen(beleg.BelegTyp)));
			daten.Add(new FormParam("Einkaufsbeleg", BelegTypen.IsEinkaufbeleg(beleg.BelegTyp)));
			daten.Add(new FormParam("Rechnungsbeleg", BelegTypen.IsRechnungsbeleg(beleg.BelegTyp)));
			string transportversicherungsBemerkung = "";
			if (BelegTypen.IsLieferschein(beleg.BelegTyp) && beleg.Lieferanschriften.Count > 0) {
				transportversicherungsBemerkung = beleg.Lieferanschriften[0].Transportversicherung;
			} else {
				Lieferanschrift l = beleg.GetLieferanschriftFromID(beleg.DefaultLieferanschriftID);
				if (l != null) { transportversicherungsBemerkung = l.Transportversicherung; }
			}
			daten.Add(new FormParam("Transportversicherung", transportversicherungsBemerkung));
			daten.Add(new FormParam("Anzahlungsbetrag", beleg.ProformarechnungBetrag));
			string szLFLabel = "";
			string szLFDatum = "";
			if (BelegTypen.IsRechnungsbeleg(beleg.BelegTyp) || (!abweichendeLieferfrist && ((beleg.DefaultArtikelDruckAnsicht & ArtikelDruckAnsicht.Fälligkeitsdatum) != 0))) {
				szLFLabel = this.LieferfristLabel(beleg.BelegTyp, null);
				szLFDatum = beleg.FälligkeitsDatum == null ? "" : beleg.FälligkeitsDatum.Date.ToShortDateString();
			} else if (beleg.BelegTyp == BelegTyp.Kundenauftrag || beleg.BelegTyp == BelegTyp.Bestellung) {
				if (beleg.FälligkeitsDatumBestätigt != null && ((beleg.DefaultArtikelDruckAnsicht & ArtikelDruckAnsicht.Fälligkeitsdatum2) != 0)) {
					szLFLabel = "Bestätigter Liefertermin: ";
					szLFDatum = beleg.FälligkeitsDatumBestätigt == null ? "" : beleg.FälligkeitsDatumBestätigt.Date.ToShortDateString();
				}
			}
			daten.Add(new FormParam("LieferfristLabel", szLFLabel));
			daten.Add(new FormParam("Lieferfrist", szLFDatum));
			string szABLabel = "";
			string szABDatum = "";
			if (beleg.BelegTyp == BelegTyp.LieferAbrufAuftrag || beleg.BelegTyp == BelegTyp.KdAbrufbestellung) {
				if (beleg.FälligkeitsDatum2 != null && ((beleg.DefaultArtikelDruckAnsicht & ArtikelDruckAnsicht.Fälligkeitsdatum2) != 0)) {
					szABLabel = "Ablaufdatum: ";
					szABDatum = beleg.FälligkeitsDatum2 == null ? "" : beleg.FälligkeitsDatum2.Date.ToShortDateString();
				}
			}
			daten.Add(new FormParam("AblaufdatumLabel", szABLabel));
			daten.Add(new FormParam("Ablaufdatum", szABDatum));
			return daten;
		}
	}
}
