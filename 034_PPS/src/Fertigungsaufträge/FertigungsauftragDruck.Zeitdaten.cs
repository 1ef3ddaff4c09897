/*
 * Fills report rows for production-order printouts from an order, its positions and linked
 * article, storage, supplier, calculation and scheduling data. Each static helper takes one
 * DataRow plus one DataColumn per output field, and most of them skip any field whose column is
 * null, so a layout receives only the fields it asks for. Every helper first checks its main
 * object and the row, and throws ArgumentNullException if either is missing. The time helper reads
 * a visible position's time object, or the GelöschteFAPDaten seconds for a hidden position, and
 * the order's print-option flags choose which time groups are written. The class-level format
 * value and the work-area lookups are the only class members these helpers share.
 */
using System;
using System.Data;

using DatabaseLibrary;

using PPS.Fertigungsaufträge.Druckoptionen;
using PPS.Planung.Technologien.Kalkulation.Datenklassen;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;

using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Geschäftspartner;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Fertigungsaufträge
{
	#region FertigungsauftragDruck Klasse

	/// <summary>
	/// Basisklasse für die Druckausgaben
	/// </summary>
	public abstract partial class FertigungsauftragDruck
	{
		#region Methoden

		#region GetFertigungsauftragspositionNummernUndBezeichnungen
		/// <summary>
		/// Überträgt die Daten einer Fertigungsauftragsposition zu übergebenen Feldern
		/// </summary>
		private static void GetFertigungsauftragspositionNummernUndBezeichnungen(FertigungsauftragPosition FAP, DataRow Row, DataColumn DCNummer,
																				DataColumn DCPositionsnummer, DataColumn DCBezeichnung, DataColumn DCBezeichnung2,
																				DataColumn DCZeichnungsnummer, DataColumn DCLieferant, DataColumn DCLagerNummer,
																				DataColumn DCLager, DataColumn DCLagerbereichNummer, DataColumn DCLagerbereich,
																				DataColumn DCWerkbereichNummer, DataColumn DCWerkbereichBezeichnung, DataColumn DCTechpositionBezeichnung,
																				DataColumn DCLeosVorhanden)
		{
			if(FAP == null)
			{
				throw new ArgumentNullException("Methode GetFertigungsauftragspositionNummernUndBezeichnungen:\nFertigunsauftragposition darf nicht leer sein.");
			}

			if(Row == null)
			{
				throw new ArgumentNullException("Methode GetFertigungsauftragspositionNummernUndBezeichnungen:\nDatenzeile darf nicht leer sein.");
			}


			// Defaults come first: LeosVorhanden is 0 and Zeichnungsnummer is empty. The material
			// block below may overwrite both, so non-material positions and unmatched materials
			// keep these defaults.
			if(DCLeosVorhanden != null)
			{
				Row[DCLeosVorhanden] = 0;
			}

			if(DCNummer != null)
			{
				Row[DCNummer] = FAP.KomponentenNummer;
			}

			if(DCPositionsnummer != null)
			{
				Row[DCPositionsnummer] = FAP.PositionsNummerText;
			}

			if(DCBezeichnung != null)
			{
				Row[DCBezeichnung] = FAP.Bezeichnung;
			}

			if(DCZeichnungsnummer != null)
			{
				Row[DCZeichnungsnummer] = "";
			}


			// For material positions, the matching material replaces the position's own
			// Bezeichnung and can add a drawing number, a second description and the single-object
			// flag.
			if(FAP.Typ == FAPositionsTyp.Material)
			{
				if(FAP.Typ == FAPositionsTyp.Material && FAP.TechPosition.MaterialCollection.Count > 0)
				{
					// Only the first MaterialPosition whose MatZuOrdnungID equals the position's
					// TechPosMatZuordnungID is used. The break after it stops the search, so later
					// duplicates are ignored.
					foreach(MaterialPosition mp in FAP.TechPosition.MaterialCollection)
					{
						if(mp.MatZuOrdnungID == FAP.TechPosMatZuordnungID)
						{
							WaWi.Artikel.Artikelstamm.Artikel Artikel = mp.Artikel;
							// If the matched material has no article or base article, the search
							// stops and the defaults set above stay in place.
							if(Artikel == null || mp.Artikel.BasisArtikel == null) break;

							BasisArtikel BasisArtikel = Artikel.BasisArtikel;

							// A null drawing number leaves the empty string written earlier.
							if(DCZeichnungsnummer != null && BasisArtikel.Zeichnungsnummer != null)
							{
								Row[DCZeichnungsnummer] = BasisArtikel.Zeichnungsnummer;
							}

							if(DCBezeichnung != null)
							{
								Row[DCBezeichnung] = mp.PrintBezeichnung;
							}

							if(DCBezeichnung2 != null)
							{
								Row[DCBezeichnung2] = Artikel.Beschreibung;
							}

							if(DCLeosVorhanden != null)
							{
								// Writes 1 when the article has at least one LagerEinzelObjekte
								// entry and 0 otherwise. For example, three entries give 1 and
								// none gives 0.
								Row[DCLeosVorhanden] = Artikel.LagerEinzelObjekte.Count > 0 ? 1 : 0;
							}

							break;
						}
					}
				}
			}


			// The supplier number is chosen in order of priority. An explicit LieferantenID on the
			// position wins and is loaded as a new Lieferant. Otherwise the supplier of the
			// article's base article is used. With neither, the field is blank.
			if(DCLieferant != null)
			{
				if(FAP.LieferantenID != 0)
				{
					Row[DCLieferant] = new WaWi.Geschäftspartner.Lieferant(FAP.LieferantenID).Nummer.ToString();
				}
				else if(FAP.WaWiArtikel != null && FAP.WaWiArtikel.BasisArtikel.Lieferant != null)
				{
					Row[DCLieferant] = FAP.WaWiArtikel.BasisArtikel.Lieferant.Nummer.ToString();
				}
				else
				{
					Row[DCLieferant] = "";
				}
			}


			// Storage fields are filled only when KomponentenID exceeds 1 and an article is
			// linked. The article's DefaultLager is preferred; failing that, the first storage
			// variant's warehouse is used; otherwise all four storage fields are blanked.
			if(FAP.KomponentenID > 1 && FAP.WaWiArtikel != null && FAP.WaWiArtikel.DefaultLager != null)
			{
				LagerPlatz Lagerplatz = FAP.WaWiArtikel.DefaultLager;

				if(DCLager != null)
				{
					Row[DCLager] = Lagerplatz.Lager.Bezeichnung;
				}

				if(DCLagerNummer != null)
				{
					Row[DCLagerNummer] = Lagerplatz.Lager.Nummer;
				}

				if(DCLagerbereich != null)
				{
					// A default storage place without a LagerBereich still prints its warehouse,
					// with an empty area name and number.
					Row[DCLagerbereich] = Lagerplatz.LagerBereich != null ? Lagerplatz.LagerBereich.Bezeichnung : "";
				}

				if(DCLagerbereichNummer != null)
				{
					Row[DCLagerbereichNummer] = Lagerplatz.LagerBereich != null ? Lagerplatz.LagerBereich.Nummer : "";
				}

			}
			else if(FAP.KomponentenID > 1 && FAP.WaWiArtikel != null && FAP.WaWiArtikel.LagerVarianten.Count > 0)
			{
				// Only the warehouse is taken from the first variant. The area printed below is
				// that warehouse's DefaultBereich, not the variant's own LagerBereich.
				Lager Lager = FAP.WaWiArtikel.LagerVarianten[0].LagerBereich.Lager;

				if(DCLager != null)
				{
					Row[DCLager] = (Lager != null ? Lager.Bezeichnung : "");
				}

				if(DCLagerNummer != null)
				{
					Row[DCLagerNummer] = (Lager != null ? Lager.Nummer : "");
				}

				if(DCLagerbereich != null)
				{
					Row[DCLagerbereich] = Lager != null && Lager.DefaultBereich != null ? Lager.DefaultBereich.Bezeichnung : "";
				}

				if(DCLagerbereichNummer != null)
				{
					Row[DCLagerbereichNummer] = Lager != null && Lager.DefaultBereich != null ? Lager.DefaultBereich.Nummer : "";
				}
			}
			else
			{

				if(DCLager != null)
				{
					Row[DCLager] = "";
				}

				if(DCLagerNummer != null)
				{
					Row[DCLagerNummer] = "";
				}

				if(DCLagerbereich != null)
				{
					Row[DCLagerbereich] = "";
				}

				if(DCLagerbereichNummer != null)
				{
					Row[DCLagerbereichNummer] = "";
				}
			}


			// The work-area number and name come from the class's GetDruckWerkbereich helpers,
			// which receive the whole position.
			if(DCWerkbereichNummer != null)
			{
				Row[DCWerkbereichNummer] = GetDruckWerkbereichNummer(FAP);
			}

			if(DCWerkbereichBezeichnung != null)
			{
				Row[DCWerkbereichBezeichnung] = GetDruckWerkbereichBezeichnung(FAP);
			}


			if(DCTechpositionBezeichnung != null)
			{
				// No null check is made here, so a caller that passes this column needs a position
				// that has a TechPosition with an Arbeitsgang.
				Row[DCTechpositionBezeichnung] = FAP.TechPosition.Arbeitsgang.Bezeichnung;
			}
		}
		#endregion

		#region GetFertigungsauftragspositionZeitDaten
		/// <summary>
		/// Überträgt die Zeitdaten einer Fertigungsauftragsposition 
		/// in die entsprechenden Felder einer Datenzeile
		/// </summary>
		public static void GetFertigungsauftragspositionZeitDaten(Fertigungsauftrag FEAuftrag, FertigungsauftragPosition FAP, DataRow Row,
																	DataColumn DCTS, DataColumn DCTSEinheit, DataColumn DCTP,
																	DataColumn DCTPEinheit, DataColumn DCTWP, DataColumn DCTWPEinheit,
																	DataColumn DCTMP, DataColumn DCTMPEinheit,
																	DataColumn DCWartezeit, DataColumn DCWartezeitEinheit,
																	DataColumn DCÜbergangszeit, DataColumn DCÜbergangszeitEinheit)
		{
			if(FEAuftrag == null)
			{
				throw new ArgumentNullException("Methode GetFertigungsauftragspositionZeitDaten:\nfertigungsauftrag darf nicht leer sein.");
			}

			if(FAP == null)
			{
				throw new ArgumentNullException("Methode GetFertigungsauftragspositionZeitDaten:\nFertigunsauftragposition darf nicht leer sein.");
			}

			if(Row == null)
			{
				throw new ArgumentNullException("Methode GetFertigungsauftragspositionZeitDaten:\nDatenzeile darf nicht leer sein.");
			}

			// If any link from the position to the time object is missing, the method returns at
			// once and the row keeps whatever values it already had. Hidden positions, which
			// never read that object, skip this check.
			if(!FAP.IsHidden && (FAP.TechPosition == null ||
				FAP.TechPosition.Arbeitsgang == null ||
					FAP.TechPosition.Arbeitsgang.Eigenleistung == null ||
						FAP.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt == null))
			{
				return;   // Datenzeile wird ungefüllt zurückgegeben
			}

			// AG stays null for hidden positions. Every branch below tests AG and, when it is
			// null, reads the seconds stored in GelöschteFAPDaten instead of the time object.
			PPS.Planung.Arbeitsgänge.Arbeitsgang AG = null;

			if(!FAP.IsHidden)
			{
				AG = FAP.TechPosition.Arbeitsgang;
			}

			// Zeit is null exactly when AG is null. The guard above ensures that a visible
			// position always reaches a non-null time object here.
			PPS.Planung.Zeitobjekt Zeit = AG?.Eigenleistung.Zeitobjekt;

			// The TS group is written only when the order's Druckoptionen bitmask has the AGTA bit
			// set.
			if((FEAuftrag.Druckoptionen & (int)FADruckOptionen.AGTA) != 0)
			{
				if(DCTS != null)
				{
					// Each time value is written in a form that suits its column. A string column
					// paired with a unit column gets only the number, because the unit is printed
					// separately. A string column without a unit column gets the whole WertEinheit
					// formatted with format. A decimal column gets the raw Wert. Columns of any
					// other type are left untouched.
					if(DCTS.DataType == typeof(string))
					{
						if(DCTSEinheit != null)
						{
							if(AG == null)
							{
								// For hidden positions, the number is rounded to
								// AktEinrichtungen.MengenAngabenNKS_PPS decimals rather than
								// formatted with format.
								Row[DCTS] = FMath.Round(WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTA_InSekunden).Wert, AktEinrichtungen.MengenAngabenNKS_PPS);
							}
							else
							{
								Row[DCTS] = Zeit.TS == null ? string.Empty : Zeit.TS.Wert.ToString(format);
							}
						}
						else
						{
							if(AG == null)
							{
								Row[DCTS] = WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTA_InSekunden).ToString(format);
							}
							else
							{
								Row[DCTS] = Zeit.TS == null ? string.Empty : Zeit.TS.ToString(format);
							}
						}
					}
					else if(DCTS.DataType == typeof(decimal))
					{
						if(AG == null)
						{
							Row[DCTS] = WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTA_InSekunden).Wert;
						}
						else
						{
							// When TS is missing, a decimal column gets 0, while a string column
							// gets an empty string.
							Row[DCTS] = Zeit.TS == null ? 0 : Zeit.TS.Wert;
						}
					}
				}

				if(DCTSEinheit != null)
				{
					if(AG == null)
					{
						Row[DCTSEinheit] = WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTA_InSekunden).AktEinheit.ToString();
					}
					else
					{
						Row[DCTSEinheit] = Zeit.TS == null ? string.Empty : Zeit.TS.AktEinheit.ToString();
					}
				}
			}

			// The TP group, and the TMP and TWP groups that follow, are all controlled by the AGTS
			// bit of Druckoptionen.
			if((FEAuftrag.Druckoptionen & (int)FADruckOptionen.AGTS) != 0)
			{
				decimal TPSekunden = 0;
				WertEinheit AkttpLohn = null;
				WertEinheit AkttpMasch = null;
				WertEinheit AktTP = null;

				if(AG == null)
				{
					// A hidden position prints the larger of its stored processing and machine
					// seconds. For example, 120 s processing and 90 s machine give TPSekunden =
					// 120, which is then passed to MinimierteZeitEinheit.
					TPSekunden = Math.Max(FAP.GelöschteFAPDaten.ELTSBearb_InSekunden, FAP.GelöschteFAPDaten.ELTSMasch_InSekunden);
				}
				else
				{
					AkttpLohn = Zeit.TPLohn;
					AkttpMasch = Zeit.TPMasch;
				}

				if(AG != null)
				{
					// For visible positions, TP is the larger of TPLohn and TPMasch, compared with
					// the WertEinheit operator. On a tie, TPMasch is chosen. For example, TPLohn 5
					// min and TPMasch 3 min give TPLohn.
					if(AkttpLohn != null && AkttpMasch != null)
					{
						if(AkttpLohn > AkttpMasch)
						{
							AktTP = AkttpLohn;
						}
						else
						{
							AktTP = AkttpMasch;
						}
					}
					else
					{
						// If only one of the two values exists, that one is used. If both are
						// null, AktTP stays null, the value column is left unchanged and the unit
						// column becomes empty.
						if(AkttpLohn != null)
						{
							AktTP = AkttpLohn;
						}
						if(AkttpMasch != null)
						{
							AktTP = AkttpMasch;
						}
					}
				}

				if(DCTP != null)
				{
					if(DCTP.DataType == typeof(string))
					{
						if(DCTPEinheit != null)
						{
							if(AG == null)
							{
								Row[DCTP] = FMath.Round(WertEinheit.MinimierteZeitEinheit(TPSekunden).Wert, AktEinrichtungen.MengenAngabenNKS_PPS);
							}
							else if(AktTP != null)
							{
								Row[DCTP] = FMath.Round(AktTP.Wert, AktEinrichtungen.MengenAngabenNKS_PPS);
							}
						}
						else
						{
							if(AG == null)
							{
								Row[DCTP] = WertEinheit.MinimierteZeitEinheit(TPSekunden).ToString(format);
							}
							else if(AktTP != null)
							{
								Row[DCTP] = AktTP.ToString(format);
							}
						}
					}
					else if(DCTP.DataType == typeof(decimal))
					{
						if(AG == null)
						{
							Row[DCTP] = WertEinheit.MinimierteZeitEinheit(TPSekunden).Wert;
						}
						else if(AktTP != null)
						{
							Row[DCTP] = AktTP.Wert;
						}
					}
				}

				if(DCTPEinheit != null)
				{
					if(AG == null)
					{
						Row[DCTPEinheit] = WertEinheit.MinimierteZeitEinheit(TPSekunden).AktEinheit.ToString();
					}
					else
					{
						Row[DCTPEinheit] = AktTP == null ? string.Empty : AktTP.AktEinheit.ToString();
					}
				}
			}


			// TMP always prints the machine time: TPMasch for visible positions, or
			// ELTSMasch_InSekunden for hidden ones.
			if((FEAuftrag.Druckoptionen & (int)FADruckOptionen.AGTS) != 0)
			{
				if(DCTMP != null)
				{
					if(DCTMP.DataType == typeof(string))
					{
						if(DCTMPEinheit != null)
						{
							if(AG == null)
							{
								Row[DCTMP] = FMath.Round(WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTSMasch_InSekunden).Wert, AktEinrichtungen.MengenAngabenNKS_PPS);
							}
							else
							{
								Row[DCTMP] = Zeit.TPMasch == null ? string.Empty : Zeit.TPMasch.Wert.ToString(format);
							}
						}
						else
						{
							if(AG == null)
							{
								Row[DCTMP] = WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTSMasch_InSekunden).ToString(format);
							}
							else
							{
								Row[DCTMP] = Zeit.TPMasch == null ? string.Empty : Zeit.TPMasch.ToString(format);
							}
						}
					}
					else if(DCTMP.DataType == typeof(decimal))
					{
						if(AG == null)
						{
							Row[DCTMP] = WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTSMasch_InSekunden).Wert;
						}
						else
						{
							Row[DCTMP] = Zeit.TPMasch == null ? 0 : Zeit.TPMasch.Wert;
						}
					}
				}

				if(DCTMPEinheit != null)
				{
					if(AG == null)
					{
						Row[DCTMPEinheit] = WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTSMasch_InSekunden).AktEinheit.ToString();
					}
					else
					{
						Row[DCTMPEinheit] = Zeit.TPMasch == null ? string.Empty : Zeit.TPMasch.AktEinheit.ToString();
					}
				}
			}


			// TWP always prints the labour time: TPLohn for visible positions, or
			// ELTSBearb_InSekunden for hidden ones.
			if((FEAuftrag.Druckoptionen & (int)FADruckOptionen.AGTS) != 0)
			{
				if(DCTWP != null)
				{
					if(DCTWP.DataType == typeof(string))
					{
						if(DCTWPEinheit != null)
						{
							if(AG == null)
							{
								Row[DCTWP] = FMath.Round(WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTSBearb_InSekunden).Wert, AktEinrichtungen.MengenAngabenNKS_PPS);
							}
							else
							{
								Row[DCTWP] = Zeit.TPLohn == null ? string.Empty : Zeit.TPLohn.Wert.ToString(format);
							}
						}
						else
						{
							if(AG == null)
							{
								Row[DCTWP] = WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTSBearb_InSekunden).ToString(format);
							}
							else
							{
								Row[DCTWP] = Zeit.TPLohn == null ? string.Empty : Zeit.TPLohn.ToString(format);
							}
						}
					}
					else if(DCTWP.DataType == typeof(decimal))
					{
						if(AG == null)
						{
							Row[DCTWP] = WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTSBearb_InSekunden).Wert;
						}
						else
						{
							Row[DCTWP] = Zeit.TPLohn == null ? 0 : Zeit.TPLohn.Wert;
						}
					}
				}

				if(DCTWPEinheit != null)
				{
					if(AG == null)
					{
						Row[DCTWPEinheit] = WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTSBearb_InSekunden).AktEinheit.ToString();
					}
					else
					{
						Row[DCTWPEinheit] = Zeit.TPLohn == null ? string.Empty : Zeit.TPLohn.AktEinheit.ToString();
					}
				}
			}

			// The waiting-time and transition-time groups check no print option, so they are
			// written whenever their columns are passed.
			if(DCWartezeit != null)
			{
				if(DCWartezeit.DataType == typeof(string))
				{
					if(DCWartezeitEinheit != null)
					{
						if(AG == null)
						{
							Row[DCWartezeit] = FMath.Round(WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTW_InSekunden).Wert, AktEinrichtungen.MengenAngabenNKS_PPS);
						}
						else
						{
							Row[DCWartezeit] = Zeit.Wartezeit == null ? string.Empty : Zeit.Wartezeit.Wert.ToString(format);
						}
					}
					else
					{
						if(AG == null)
						{
							Row[DCWartezeit] = WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTW_InSekunden).ToString(format);
						}
						else
						{
							Row[DCWartezeit] = Zeit.Wartezeit == null ? string.Empty : Zeit.Wartezeit.ToString(format);
						}
					}
				}
				else if(DCWartezeit.DataType == typeof(decimal))
				{
					if(AG == null)
					{
						Row[DCWartezeit] = WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTW_InSekunden).Wert;
					}
					else
					{
						Row[DCWartezeit] = Zeit.Wartezeit == null ? 0 : Zeit.Wartezeit.Wert;
					}
				}
			}

			if(DCWartezeitEinheit != null)
			{
				if(AG == null)
				{
					Row[DCWartezeitEinheit] = WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTW_InSekunden).AktEinheit.ToString();
				}
				else
				{
					Row[DCWartezeitEinheit] = Zeit.Wartezeit == null ? string.Empty : Zeit.Wartezeit.AktEinheit.ToString();
				}
			}

			// The transition-time column is filled from the time object's Transportzeit, or from
			// ELTT_InSekunden for hidden positions.
			if(DCÜbergangszeit != null)
			{
				if(DCÜbergangszeit.DataType == typeof(string))
				{
					if(DCÜbergangszeitEinheit != null)
					{
						if(AG == null)
						{
							Row[DCÜbergangszeit] = FMath.Round(WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTT_InSekunden).Wert, AktEinrichtungen.MengenAngabenNKS_PPS);
						}
						else
						{
							Row[DCÜbergangszeit] = Zeit.Transportzeit == null ? string.Empty : Zeit.Transportzeit.Wert.ToString(format);
						}
					}
					else
					{
						if(AG == null)
						{
							Row[DCÜbergangszeit] = WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTT_InSekunden).ToString(format);
						}
						else
						{
							Row[DCÜbergangszeit] = Zeit.Transportzeit == null ? string.Empty : Zeit.Transportzeit.ToString(format);
						}
					}
				}
				else if(DCÜbergangszeit.DataType == typeof(decimal))
				{
					if(AG == null)
					{
						Row[DCÜbergangszeit] = WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTT_InSekunden).Wert;
					}
					else
					{
						Row[DCÜbergangszeit] = Zeit.Transportzeit == null ? 0 : Zeit.Transportzeit.Wert;
					}
				}
			}

			if(DCÜbergangszeitEinheit != null)
			{
				if(AG == null)
				{
					Row[DCÜbergangszeitEinheit] = WertEinheit.MinimierteZeitEinheit(FAP.GelöschteFAPDaten.ELTT_InSekunden).AktEinheit.ToString();
				}
				else
				{
					Row[DCÜbergangszeitEinheit] = Zeit.Transportzeit == null ? string.Empty : Zeit.Transportzeit.AktEinheit.ToString();
				}
			}
		}
		#endregion

		#region GetFertigungsauftragTechnologieGewicht
		/// <summary>
		/// Überträgt Gewichtsdaten der Technologie zum übergebenen Fertigungsauftrag 
		/// in eine Datenzeile
		/// </summary>
		private static void GetFertigungsauftragTechnologieGewicht(Fertigungsauftrag FEAuftrag, DataRow Row,
																	DataColumn DCAuftragTechnologieGewicht,
																	DataColumn DCAuftragTechnologieGewichtWE)
		{
			if(FEAuftrag == null)
			{
				throw new ArgumentNullException("Methode GetFertigungsauftragTechnologieGewicht:\nAuftrag darf nicht leer sein.");
			}

			if(Row == null)
			{
				throw new ArgumentNullException("Methode GetFertigungsauftragTechnologieGewicht:\nDatenzeile darf nicht leer sein.");
			}


			// Each link in the chain from order to technology, base article and default variant
			// may be null. A missing technology or base article leaves both weight columns
			// unchanged.
			PPS.Planung.Technologien.Technologie Tech = FEAuftrag.Technologie;

			BasisArtikel BA = Tech?.BasisArtikel;

			Artikel artikelVariante = BA?.DefaultVariante;

			if(BA != null)
			{
				// When a base article exists but its default variant or that variant's weight is
				// missing, the row gets a weight of 0 with the unit "g" rather than staying empty.
				if(artikelVariante == null || artikelVariante.Gewicht == null)
				{
					if(DCAuftragTechnologieGewicht != null)
					{
						Row[DCAuftragTechnologieGewicht] = 0m;
					}

					if(DCAuftragTechnologieGewichtWE != null)
					{
						Row[DCAuftragTechnologieGewichtWE] = "g";
					}
				}
				else
				{
					if(DCAuftragTechnologieGewicht != null)
					{
						Row[DCAuftragTechnologieGewicht] = BA.DefaultVariante.Gewicht.Wert;
					}

					if(DCAuftragTechnologieGewichtWE != null)
					{
						Row[DCAuftragTechnologieGewichtWE] = BA.DefaultVariante.Gewicht.AktEinheit;
					}
				}
			}
		}
		#endregion

		#region GetFertigungsauftragTermindaten
		/// <summary>
		/// Überträgt Termindaten zu einem übergebenen Fertigungsauftrag in eine übergebene Datenzeile
		/// </summary>
		private static void GetFertigungsauftragTermindaten(Fertigungsauftrag FEAuftrag, DataRow Row,
															DataColumn DCAuftragErstelltAm, DataColumn DCAuftragFAStart, DataColumn DCAuftragFAEnde,
															DataColumn DCTermin, DataColumn DCKalenderWoche)
		{
			if(FEAuftrag == null)
			{
				throw new ArgumentNullException("Methode GetFertigungsauftragTermindaten:\nAuftrag darf nicht leer sein.");
			}

			if(Row == null)
			{
				throw new ArgumentNullException("Methode GetFertigungsauftragTermindaten:\nDatenzeile darf nicht leer sein.");
			}


			if(DCAuftragErstelltAm != null)
			{
				// The creation date is written as a short date string formatted by the current
				// culture, not as a DateTime.
				Row[DCAuftragErstelltAm] = FEAuftrag.AngelegtAm.Date.ToShortDateString();
			}

			if(DCAuftragFAStart != null && FEAuftrag.WunschStart != null)
			{
				Row[DCAuftragFAStart] = FEAuftrag.WunschStart.Date;
			}

			if(DCAuftragFAEnde != null && FEAuftrag.WunschFertig != null)
			{
				Row[DCAuftragFAEnde] = FEAuftrag.WunschFertig.Date;
			}

			// The desired finish date supplies both the due-date column and the calendar-week
			// column.
			if(FEAuftrag.WunschFertig != null)
			{
				if(DCTermin != null)
				{
					Row[DCTermin] = FEAuftrag.WunschFertig.Date;
				}

				if(DCKalenderWoche != null)
				{
					// Berechung der Kalenderwoche des Fertigungstermins
					int WoY = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(
								FEAuftrag.WunschFertig.Date,
								System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.CalendarWeekRule,
								System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);

					if(WoY > 0)
					{
						Row[DCKalenderWoche] = WoY;
					}
				}
			}
		}
		#endregion

		#region GetFremdleistungsInformationen
		/// <summary>
		/// Fills a row describing the external-work part of a position: its ID, a derived position
		/// number, a translated position type, the article data of the external-work technology
		/// position, and the supplier name taken from the current calculation. It throws
		/// InvalidOperationException for positions that are not external work.
		/// </summary>
		private static void GetFremdleistungsInformationen(FertigungsauftragPosition FAP, DataRow Row,
															DataColumn DCFapId, DataColumn DCFPositionNr,
															DataColumn DCFLArtikelNr, DataColumn DCFLArtikelBez,
															DataColumn DCFLArtikelBez2, DataColumn DCPositionArt,
															DataColumn DCFLKalkulierterLieferantBezeichnung)
		{
			if(FAP == null)
			{
				throw new ArgumentNullException("Methode GetFremdleistungsInformationen:\nFertigunsauftragposition darf nicht leer sein.");
			}

			if(Row == null)
			{
				throw new ArgumentNullException("Methode GetFremdleistungsInformationen:\nDatenzeile darf nicht leer sein.");
			}

			if(!FAP.IstFremdfertigung)
			{
				throw new InvalidOperationException("Methode GetFremdleistungsInformationen:\nKeine gültige Fremdleistungsposition übergeben.");
			}


			// FL is read without a null check, so a position marked as external work must have a
			// TechPosition with an FLTechPos.
			FremdleistungTechPos FL = FAP.TechPosition.FLTechPos;
			if(DCFapId != null)
			{
				Row[DCFapId] = FAP.ID;
			}

			if(DCFPositionNr != null)
			{
				// The suffix is appended as text. For example, PositionsNummer 30 prints as
				// "30-10".
				Row[DCFPositionNr] = FAP.PositionsNummer + "-10";
			}

			if(DCPositionArt != null)
			{
				Row[DCPositionArt] = Sprachtools.Translate("Fremdleistung");
			}

			if(DCFLArtikelNr != null)
			{
				Row[DCFLArtikelNr] = FL.ArtikelNummer;
			}

			if(DCFLArtikelBez != null)
			{
				Row[DCFLArtikelBez] = FL.ArtikelBezeichnung;
			}

			if(DCFLArtikelBez2 != null)
			{
				Row[DCFLArtikelBez2] = FL.ArtikelBezeichnung2;
			}


			// The supplier name comes from the technology's current calculation. A missing order,
			// technology or calculation leaves that column unchanged.
			if(FAP.FEAuftrag != null
				&& FAP.FEAuftrag.Technologie != null
					&& FAP.FEAuftrag.Technologie.AktKalkulation != null)
			{
				// Only KalkAGGrundlagen entries whose TechnologiePositionID equals the
				// external-work position's TechPosID count. The loop does not break, so if several
				// entries match, the last one that has a supplier determines the value.
				foreach(object o in FAP.FEAuftrag.Technologie.AktKalkulation.KalkulationsGrundlagen)
				{
					if(o is KalkAGGrundlagen)
					{
						KalkAGGrundlagen Kalk = (KalkAGGrundlagen)o;

						if(FL.TechPosID == Kalk.TechnologiePositionID)
						{
							if(Kalk.KalkFremdleistung != null)
							{
								if(DCFLKalkulierterLieferantBezeichnung != null)
								{
									// A LieferantenID of 0 writes nothing, and the column keeps
									// its earlier value.
									if(Kalk.KalkFremdleistung.LieferantenID != 0)
									{
										WaWi.Geschäftspartner.Lieferant Liefer = new WaWi.Geschäftspartner.Lieferant(Kalk.KalkFremdleistung.LieferantenID);
										Row[DCFLKalkulierterLieferantBezeichnung] = Liefer.FirmBez1;
									}
								}
							}
						}
					}
				}
			}
		}
		#endregion

		#region GetGrobterminierungsdaten
		/// <summary>
		/// Überträgt die Daten der übergebenen Grobterminierungsposition
		/// in die Datenzeile
		/// </summary>
		private static void GetGrobterminierungsdaten(PPS.Planung.Kapazitätsplanung.Grobterminierung.grobterminierungPosition GTP, DataRow Row,
														DataColumn DCArbeitsgangStart, DataColumn DCArbeitsgangEnde)
		{
			// Unlike the other helpers, this one translates its exception messages with
			// Sprachtools.
			if(GTP == null)
			{
				throw new ArgumentNullException(Sprachtools.Translate("Grobterminierungsposition darf nicht NULL sein."));
			}

			if(Row == null)
			{
				throw new ArgumentNullException(Sprachtools.Translate("Zeile darf nicht NULL sein."));
			}


			// Neither column is checked for null here, so callers must always pass both the start
			// column and the end column.
			Row[DCArbeitsgangStart] = GTP.DateStart;

			Row[DCArbeitsgangEnde] = GTP.DateEnde;
		}
		#endregion

		#endregion
	}

	#endregion
} //PPS.Fertigungsaufträge
