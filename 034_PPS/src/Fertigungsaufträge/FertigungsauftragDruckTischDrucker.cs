/*
 * Turns production order data into DataTables and sends them to report printing or preview. Each
 * print entry point checks its input for null, fills a named DataSet with one table per report
 * section, and hands it to Drucken with a PPS sub-mask. The per-work-area pass slip instead builds
 * its own header, full-list and per-area tables and opens a preview window with a subreport. The
 * static Werkbereich.CacheDataFromDB setting is switched on while those tables are built and
 * restored afterwards. The remaining private helpers turn material slip positions and technology
 * work steps into report rows.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormularModul;
using static FormularModul.Formular;
using PPS.Betriebsmittel;
using PPS.Fertigungsaufträge.Druckoptionen;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Organisationseinheiten;
using PPS.Planung;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Pakete;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Fertigungsaufträge
{
	public abstract partial class FertigungsauftragDruck
	{

		#region methods

		/// <summary>
		/// Builds one row per EntnahmeEinlagerungZuo in MS.Positionen, so an empty slip yields a
		/// table with all columns but no rows. Rows are filled through the DataColumn objects, so
		/// the order of the Columns.Add calls does not affect which cell gets which value.
		/// </summary>
		private static DataTable MaterialscheinInDataTable(Materialentnahmeschein MS)
		{
			DataTable DT = new DataTable(MaterialTabelle);
			DataColumn IDCol = new DataColumn(MatID, typeof(int));
			DataColumn AufAuftragID = new DataColumn(MatAuftragID, typeof(int));
			DataColumn NummerCol = new DataColumn(MatNummer, typeof(string));
			DataColumn NrCol = new DataColumn(MatPosNr, typeof(string));
			DataColumn BezCol = new DataColumn(MatBezeichnung, typeof(string));
			DataColumn ArtCol = new DataColumn(MatArt, typeof(string));
			DataColumn SollmengeCol = new DataColumn(MatSollmenge, typeof(decimal));
			DataColumn SollmengeWECol = new DataColumn(MatSollmengeWE, typeof(string));
			DataColumn AusschussmengeCol = new DataColumn(MatAusschussmenge, typeof(decimal));
			DataColumn AusschussmengeWECol = new DataColumn(MatAusschussmengeWE, typeof(string));
			DataColumn LieferantCol = new DataColumn(MatLieferant, typeof(string));
			DataColumn LagerCol = new DataColumn(MatLagerbereich, typeof(string));
			// These two columns use literal names rather than the shared name constants, so the
			// report must refer to exactly these strings.
			DataColumn MatFAPIDCol = new DataColumn("dcMatFAPID", typeof(int));
			DataColumn LagerOrtCol = new DataColumn("dcMatLager", typeof(string));

			DT.Columns.Add(IDCol);
			DT.Columns.Add(AufAuftragID);
			DT.Columns.Add(NummerCol);
			DT.Columns.Add(NrCol);
			DT.Columns.Add(BezCol);
			DT.Columns.Add(ArtCol);
			DT.Columns.Add(SollmengeCol);
			DT.Columns.Add(SollmengeWECol);
			DT.Columns.Add(AusschussmengeCol);
			DT.Columns.Add(AusschussmengeWECol);
			DT.Columns.Add(LieferantCol);
			DT.Columns.Add(LagerCol);
			DT.Columns.Add(LagerOrtCol);
			DT.Columns.Add(MatFAPIDCol);
			foreach (EntnahmeEinlagerungZuo EEZO in MS.Positionen)
			{
				FertigungsauftragPosition FAP = EEZO.Auftragsposition;
				// The description is not taken from the order position. It comes from the article
				// loaded by the VarID of the withdrawal proposal that belongs to this slip
				// position, so every row loads both objects.
				Disposition.Programmgesteuert.Entnahmevorschlag ETV = new Disposition.Programmgesteuert.Entnahmevorschlag(EEZO.EntnahmeVorschlagID);
				DataRow DR = DT.NewRow();
				DR[IDCol] = EEZO.ID;
				DR[AufAuftragID] = FAP.AuftragID;
				DR[NummerCol] = FAP.KomponentenNummer;
				DR[NrCol] = FAP.PositionsNummerText;
				DR[BezCol] = (WaWi.Artikel.Artikelstamm.Artikel.Load(ETV.VarID)).Bezeichnung;
				DR[ArtCol] = FAP.Typ.ToString();
				DR[SollmengeCol] = EEZO.Menge.Wert;
				DR[SollmengeWECol] = EEZO.Menge.AktEinheit.ToString();
				// Scrap is always printed as zero here. Its unit is copied from the target
				// quantity, so both amounts show the same unit.
				DR[AusschussmengeCol] = decimal.Zero;
				DR[AusschussmengeWECol] = EEZO.Menge.AktEinheit.ToString();
				DR[MatFAPIDCol] = FAP.ID;
				DR[LagerOrtCol] = EEZO.LagerPlatzBezeichnungKomplett;
				// Supplier fallback order: an explicit supplier ID on the position wins. If that
				// ID is 0, the base article's supplier is used. Otherwise an empty string is
				// stored. For example, with LieferantenID 0 and a base article that has a
				// supplier, the row shows that supplier's number.
				if (FAP.LieferantenID != 0)
				{
					DR[LieferantCol] = new WaWi.Geschäftspartner.Lieferant(FAP.LieferantenID).Nummer.ToString();
				}
				else if (FAP.WaWiArtikel != null && FAP.WaWiArtikel.BasisArtikel.Lieferant != null)
				{
					DR[LieferantCol] =
						FAP.WaWiArtikel.BasisArtikel.Lieferant.Nummer.ToString();
				}
				else
				{
					DR[LieferantCol] = "";
				}
				DT.Rows.Add(DR);
			}
			return DT;
		}

		/// <summary>
		/// Returns without printing when the order, the assignment or its pack plan is null. One
		/// Packanweisung object is shared by the header table and the positions table. The
		/// positions call fills its Positionen, and the header only reads Nummer and Bezeichnung,
		/// so adding the header table first is harmless.
		/// </summary>
		public static void PackanweisungDrucken(Fertigungsauftrag FEAuftrag, PackplanZuordnung PPZO, Form Parent, bool Quick)
		{
			if (FEAuftrag == null || PPZO == null || PPZO.Packplan == null)
			{
				return;
			}
			else
			{
				DataSet DS = new DataSet("Packanweisung");
				Packplan PP = PPZO.Packplan;
				Packanweisung PA = new Packanweisung(PP.Nummer, PP.Bezeichnung);
				DS.Tables.Add(AuftragInDataTable(FEAuftrag));
				DS.Tables.Add(PackanweisungInDataTable(PA));
				DS.Tables.Add(PackplanPositionenInDataTable(FEAuftrag, PPZO, PA));

				Drucken(DS, ModulNummer.PPSModul, Maske.PPS_HauptMaske, SubMaske.PPS_PD_Packanweisung, 0, Parent, Quick, null);

			}
		}

		/// <summary>
		/// Returns null for a null argument; otherwise returns a single-row table named "Packplan"
		/// holding the plan number and description.
		/// </summary>
		public static DataTable PackanweisungInDataTable(Packanweisung Packanweisung)
		{
			if (Packanweisung == null)
			{
				return null;
			}
			else
			{
				DataColumn NummerCol = new DataColumn("PackplanNummer", typeof(string));
				DataColumn BezCol = new DataColumn("PackplanBezeichnung", typeof(string));
				DataTable DT = new DataTable("Packplan") { Columns = { NummerCol, BezCol } };
				DataRow DR = DT.NewRow();
				DR[NummerCol] = Packanweisung.Nummer;
				DR[BezCol] = Packanweisung.Bezeichnung;
				DT.Rows.Add(DR);
				return DT;
			}		
		}

		/// <summary>
		/// Returns null when the assignment or the instruction is null. FEAuftrag is not checked,
		/// but its MengeGesamt is read below, so callers must pass a non-null order.
		/// </summary>
		public static DataTable PackplanPositionenInDataTable(Fertigungsauftrag FEAuftrag, PackplanZuordnung PPZO, Packanweisung Packanweisung)
		{
			if (PPZO == null || Packanweisung == null)
			{
				return null;
			}
			else
			{

				DataColumn Ziffer = new DataColumn("Nummer", typeof(int));
				DataColumn Verpackmenge = new DataColumn("Verpackungsmenge", typeof(string));
				DataColumn Verpackeinheit = new DataColumn("Verpackungseinheit", typeof(string));
				DataColumn SachnrVerpack = new DataColumn("SachnummerVerpackung", typeof(string));
				DataColumn VerpackBez = new DataColumn("Bezeichnung", typeof(string));
				DataColumn VerpackTyp = new DataColumn("Verpackungstyp", typeof(string));
				// Only this column takes its name from the shared Menge constant; the other column
				// names are literals that the report must match.
				DataColumn Inhaltmenge = new DataColumn(Menge, typeof(string));
				DataColumn Inhaltseinheit = new DataColumn("Einheit", typeof(string));
				DataColumn NeuerAbschnitt = new DataColumn("NeuerAbschnitt", typeof(bool));
				DataColumn Anweisungstext = new DataColumn("Anweisung", typeof(string));
				DataTable DT = new DataTable("PackplanPositionen");
				DT.Columns.Add(Ziffer);
				DT.Columns.Add(Verpackmenge);
				DT.Columns.Add(Verpackeinheit);
				DT.Columns.Add(SachnrVerpack);
				DT.Columns.Add(VerpackBez);
				DT.Columns.Add(VerpackTyp);
				DT.Columns.Add(Inhaltmenge);
				DT.Columns.Add(Inhaltseinheit);
				DT.Columns.Add(NeuerAbschnitt);
				DT.Columns.Add(Anweisungstext);
				// Must run before the loop. The loop only reads Packanweisung.Positionen as
				// produced from the article, the numeric value of the order's total quantity and
				// the assignment.
				Packanweisung.Create(PPZO.Artikel, FEAuftrag.MengeGesamt.Wert, PPZO);

				foreach (PackanweisungPosition PAPos in Packanweisung.Positionen)
				{
					DataRow DR = DT.NewRow();
					DR[Ziffer] = PAPos.Nummer;
					// Both quantities are rounded to the configured PPS quantity decimal places
					// and then stored in string-typed columns, so the DataTable holds them as text
					// rather than numbers.
					DR[Verpackmenge] = FMath.Round(PAPos.Verpackungmenge, AktEinrichtungen.MengenAngabenNKS_PPS);
					DR[Verpackeinheit] = PAPos.Verpackungeinheit;
					DR[SachnrVerpack] = PAPos.Sachnummer;
					DR[VerpackBez] = PAPos.Bezeichnung;
					DR[VerpackTyp] = PAPos.Verpackungstyp;
					DR[Inhaltmenge] = FMath.Round(PAPos.Inhaltmenge, AktEinrichtungen.MengenAngabenNKS_PPS);
					DR[Inhaltseinheit] = PAPos.Inhalteinheit;
					DR[NeuerAbschnitt] = PAPos.Neuerabschnitt;
					DR[Anweisungstext] = PAPos.Anweisungstext;

					DT.Rows.Add(DR);
				}
				return DT;
			}
		}

		#region ProduktionsDurchlaufschein

		#region Methoden

		/// <summary>
		/// Returns when the order is null. Otherwise AlleTablesDrucken fills the DataSet with all
		/// tables, applying the position, worker and machine filters, before it is printed with the
		/// pass-slip sub-mask. The DataSet is disposed once Drucken returns.
		/// </summary>
		public static void ProdDLScheinDrucken(Fertigungsauftrag FEAuftrag, Form Parent, bool Quick, int FilterFapID, int FilterArbeitskraftID, int FilterMaschinenID)
		{
			if (FEAuftrag == null)
			{
				return;
			}
			else
			{
				DataSet DS = new DataSet("Produktionsdurchlaufschein");
				AlleTablesDrucken(DS, FEAuftrag, FilterFapID, FilterArbeitskraftID, FilterMaschinenID, false, false);

				Drucken(DS, ModulNummer.PPSModul, Maske.PPS_HauptMaske, SubMaske.PPS_PD_PDSchein, 0, Parent, Quick,null);
				DS.Dispose();
			}
		}

		/// <summary>
		/// Does not go through Drucken. It opens a PreviewForm as an MDI child of the main window,
		/// with the mask identifiers, the DataSet and the subreport sources passed directly to the
		/// form.
		/// </summary>
		private static void ProduktionsDLSNachWerkbereichDrucken(DataSet DS, SubreportDataSource[] SubDS)
        {
			MdiHelper.AddChild(new PreviewForm(User.Current, ModulNummer.PPSModul, Maske.PPS_HauptMaske, SubMaske.PPS_PDSchein_Nach_Werkbeich, 0, null, DS, null, true, null, -1, SubDS), ZephirBaseForm4.MainWindow);
		}

		/// <summary>
		/// Builds three tables. The header table gets one row per distinct print work area. The
		/// full list gets one row for every work step. The individual table gets one row per work
		/// step under each work area. Only direct sub-positions of the order's HauptPosition with
		/// type Arbeitsgang are used.
		/// </summary>
		public static void ProduktionsDLSNachWerkbereichDrucken(Fertigungsauftrag FEAuftrag, Form Parent, bool Quick, int FilterFapID, int FilterArbeitskraftID, int FilterMaschinenID)
        {
			if (FEAuftrag == null)
			{
				return;
			}
			else
			{
				DataSet DS = new DataSet();
				DataTable FaKopf = new DataTable("PDSLNachWerkbereich");
				DataColumn clAuftragID = FaKopf.Columns.Add("AuftragID",typeof(int));
				DataColumn clFaNr = FaKopf.Columns.Add("FaNr",typeof(string));
				DataColumn clBestellungNr = FaKopf.Columns.Add("BestellungNr", typeof(string));
				DataColumn clTechnologieNr = FaKopf.Columns.Add("TechnologieNr", typeof(string));
				DataColumn clErstellungsdatum = FaKopf.Columns.Add("Erstellungsdatum", typeof(string));
				DataColumn clLiefertermin = FaKopf.Columns.Add("Liefertermin", typeof(string));
				DataColumn clBez1 = FaKopf.Columns.Add("Bez1", typeof(string));
				DataColumn clBez2 = FaKopf.Columns.Add("Bez2", typeof(string));
				DataColumn clAuftragWerkbereichID = FaKopf.Columns.Add("AuftragWerkbereichID",typeof(int));
				DataColumn clAuftragWerkbereich = FaKopf.Columns.Add("AuftragWerkbereich", typeof(string));
				DataColumn clSollmenge = FaKopf.Columns.Add("Sollmenge", typeof(decimal));
				DataColumn clSollmengeEinheit = FaKopf.Columns.Add("SollmengeEinheit", typeof(string));
				DataColumn clZusatzmenge = FaKopf.Columns.Add("Zusatzmenge", typeof(decimal));
				DataColumn clZusatzmengeEinheit = FaKopf.Columns.Add("ZusatzmengeEinheit", typeof(string));
				DataColumn clTechnoBemerkung = FaKopf.Columns.Add("TechnologieBemerkung", typeof(string));
				DataColumn clFeaLangtext = FaKopf.Columns.Add("FertigungsauftragLangtext", typeof(string));
				DataColumn clLagerplatz = FaKopf.Columns.Add("Lagerplatz", typeof(string));

				DataTable FapZeileGesamt = new DataTable("PDSLNachWerkbereichZeileGesamt");
				DataColumn clPositionGesamtID = FapZeileGesamt.Columns.Add("PositionGesamtID",typeof(int));
				DataColumn clPositionGesamtKomponentenID = FapZeileGesamt.Columns.Add("PositionGesamtKomponentenID",typeof(int));
				DataColumn clPositionGesamtKompoentenNummer = FapZeileGesamt.Columns.Add("PositionGesamtKomponentenNummer", typeof(string));
				DataColumn clPositionGesamtAufAuftID = FapZeileGesamt.Columns.Add("PositionGesamtAuftragsID",typeof(int));
				DataColumn clPosistionGesamtNummer = FapZeileGesamt.Columns.Add("PosistionGesamtNummer", typeof(string));
				DataColumn clPositionGesamtKomponentenBezeichnung = FapZeileGesamt.Columns.Add("PositionGesamtKomponentenBezeichnung", typeof(string));
				DataColumn clPositionGesamtSollmenge = FapZeileGesamt.Columns.Add("PositionGesamtSollmenge", typeof(string));
				DataColumn clPositionGesamtSollmengeWE = FapZeileGesamt.Columns.Add("PositionGesamtSollmengeWE", typeof(string));
				DataColumn clPositionGesamtBemerkung = FapZeileGesamt.Columns.Add("PositionGesamtBemerkung", typeof(string));
				DataColumn clPositionGesamtRuestenStart = FapZeileGesamt.Columns.Add("PositionGesamtRüstenStart", typeof(string));
				DataColumn clPositionGesamtRuestenEnde = FapZeileGesamt.Columns.Add("PositionGesamtRüstenEnde", typeof(string));
				DataColumn clPositionGesamtBearbeitenStart = FapZeileGesamt.Columns.Add("PositionGesamtBearbeitenStart", typeof(string));
				DataColumn clPositionGesamtBearbeitenEnde = FapZeileGesamt.Columns.Add("PositionGesamtBearbeitenEnde", typeof(string));
				DataColumn clPositionGesamtWerkbereichID = FapZeileGesamt.Columns.Add("PositionGesamtWerkbereichID", typeof(int));
				DataColumn clPositionGesamtWerkberbeich = FapZeileGesamt.Columns.Add("PositionGesamtWerkbereich", typeof(string));

				DataTable FapZeileIndividuell = new DataTable("PDSLNachWerkbereichZeileIndividuell");
				DataColumn clPosistionIndividuellID = FapZeileIndividuell.Columns.Add("PositionIndividuellID",typeof(int));
				DataColumn clPositionIndividuellKomponentenID = FapZeileIndividuell.Columns.Add("PositionIndividuellKomponentenID",typeof(int));
				DataColumn clPositionIndividuellKomponentenNummer = FapZeileIndividuell.Columns.Add("PositionIndividuellKomponentenNummer", typeof(string));
				DataColumn clPosotionIndividuelAuftragsID = FapZeileIndividuell.Columns.Add("PositionIndividuellAuftragsID",typeof(int));
				DataColumn clPosistionIndividuellNummer = FapZeileIndividuell.Columns.Add("PosistionIndividuellNummer", typeof(string));
				DataColumn clPositionIndividuellKomponentenBezeichnung  = FapZeileIndividuell.Columns.Add("PositionIndividuellKomponentenBezeichnung", typeof(string));
				DataColumn clPositionIndividuellSollmenge = FapZeileIndividuell.Columns.Add("PositionIndividuellSollmenge", typeof(string));
				DataColumn clPositionIndividuellSollmengeWE = FapZeileIndividuell.Columns.Add("PositionIndividuellSollmengeWE", typeof(string));
				DataColumn clPositionIndividuellBemerkung = FapZeileIndividuell.Columns.Add("PositionIndividuellBemerkung", typeof(string));
				DataColumn clPositionIndividuellRuestenStart = FapZeileIndividuell.Columns.Add("PositionIndividuellRüstenStart", typeof(string));
				DataColumn clPositionIndividuellRuestenEnde = FapZeileIndividuell.Columns.Add("PositionIndividuellRüstenEnde", typeof(string));
				DataColumn clPositionIndividuellBearbeitenStart = FapZeileIndividuell.Columns.Add("PositionIndividuellBearbeitenStart", typeof(string));
				DataColumn clPositionIndividuellBearbeitenEnde = FapZeileIndividuell.Columns.Add("PositionIndividuellBearbeitenEnde", typeof(string));
				DataColumn clPositionIndividuellWerkbereichID = FapZeileIndividuell.Columns.Add("PositionIndividuellWerkbereichID", typeof(int));
				DataColumn clPositionIndividuellWerkbereich = FapZeileIndividuell.Columns.Add("PositionIndividuellWerkbereich", typeof(string));

				if (FEAuftrag == null)
				{
					return;
				}
				else
				{
					// The global cache flag is saved, set to true for the whole build, and
					// restored in the finally block. This keeps a shared static setting from being
					// left changed if any lookup throws.
					bool userbuffer = PPS.Organisationseinheiten.Werkbereich.CacheDataFromDB;
					try
					{
						PPS.Organisationseinheiten.Werkbereich.CacheDataFromDB = true;

						// Maps a print work area ID to its description. The first work step found
						// for an ID supplies the text, and later steps with the same ID are
						// skipped by the ContainsKey check.
						Dictionary<int, string> WerkbereichBemerkungen = new Dictionary<int, string>();

						List<FertigungsauftragPosition> ArbeitsgaengeUnsortiert = new List<FertigungsauftragPosition>();
						// With no HauptPosition the list stays empty, so no header rows are
						// produced and the preview gets tables without rows.
						if (FEAuftrag != null && FEAuftrag.HauptPosition != null)
						{
							foreach (FertigungsauftragPosition FaPo in FEAuftrag.HauptPosition.UnterPositionen)
							{
								if (FaPo.Typ == FAPositionsTyp.Arbeitsgang)
								{
									ArbeitsgaengeUnsortiert.Add(FaPo);
								}
							}
						}

						foreach (FertigungsauftragPosition FaPo in ArbeitsgaengeUnsortiert)
						{
							int WerkbereichID = GetDruckWerkbereichID(FaPo);
							if(WerkbereichBemerkungen.ContainsKey(WerkbereichID) == false)
							{
								WerkbereichBemerkungen.Add(WerkbereichID,GetDruckWerkbereichBezeichnung(FaPo));
							}						
						}
											
						// The full list ignores work areas and adds every work step once. Null is
						// passed for the helper parameters whose columns this table does not have.
						foreach (FertigungsauftragPosition FaPo in ArbeitsgaengeUnsortiert)
						{
							DataRow DrHauptPositions = FapZeileGesamt.NewRow();
							GetFertigungsauftragpositionIDs(FEAuftrag, FaPo, DrHauptPositions, clPositionGesamtKomponentenID, clPositionGesamtID, clPositionGesamtAufAuftID, null, clPositionGesamtWerkbereichID);
							GetFertigungsauftragspositionNummernUndBezeichnungen(FaPo, DrHauptPositions, clPositionGesamtKompoentenNummer, clPosistionGesamtNummer, clPositionGesamtKomponentenBezeichnung, null, null, null, null, null, null, null, null, clPositionGesamtWerkberbeich, null, null);
							GetFertigungsauftragspositionMengenDaten(FaPo, DrHauptPositions, clPositionGesamtSollmenge, clPositionGesamtSollmengeWE, null, null, null, null, null, null, null, null);
							GetFertigungsauftragspositionKurzUndLangtext(FEAuftrag, FaPo, DrHauptPositions, clPositionGesamtBemerkung, null, null, true);
							FapZeileGesamt.Rows.Add(DrHauptPositions); //Hier wird die abgeschlossene Hauptposition in Tabelle eingefügt.
						}

						// One header row per distinct work area, each repeating the same order
						// data. The order of these rows follows the dictionary's key enumeration.
						foreach (int key in WerkbereichBemerkungen.Keys)
						{
							
							DataRow DrAuftragskopf = FaKopf.NewRow();
							GetFertigungsauftragAllgemeineDaten(FEAuftrag, DrAuftragskopf, clAuftragID, null, clFaNr, null, null, null, null, null, clLagerplatz);
							GetFertigungsauftragNummernUndBezeichnungen(FEAuftrag, DrAuftragskopf, clTechnologieNr, clBez1, null, null, null, null, null, null, null, null, clBez2);
							GetFertigungsauftragTermindaten(FEAuftrag, DrAuftragskopf, clErstellungsdatum, null, null, clLiefertermin, null);
							GetFertigungsauftragMengenDaten(FEAuftrag, DrAuftragskopf, clSollmenge, clSollmengeEinheit, clZusatzmenge, clZusatzmengeEinheit, null, null);
							GetFertigungsauftragKurzUndLangtexte(FEAuftrag, DrAuftragskopf, clFeaLangtext, null, clTechnoBemerkung);
							// Every non-null document assignment is passed to GetKundennummern
							// against the same header row and the same BestellungNr column.
							if (FEAuftrag.BelegZuordnungCollection != null && FEAuftrag.BelegZuordnungCollection.Count != 0)
							{
								for (int i = 0; i < FEAuftrag.BelegZuordnungCollection.Count; i++)
								{
									PPS.Fertigungsaufträge.BelegZuordnung BDEZO = FEAuftrag.BelegZuordnungCollection[i];
									if (BDEZO != null)
									{
										GetKundennummern(BDEZO, DrAuftragskopf, null, clBestellungNr, null, null, null, null);
									}
								}
							}

							// The work area ID and description come from the dictionary, not from
							// the helper calls. They identify which work area this header row
							// stands for.
							DrAuftragskopf[clAuftragWerkbereichID] = key;
							DrAuftragskopf[clAuftragWerkbereich] = WerkbereichBemerkungen[key];
							// Work steps are matched to this header by recomputing
							// GetDruckWerkbereichID for each step. With 3 work areas and 10 steps,
							// that makes 30 calls across all headers.
							foreach (FertigungsauftragPosition FaPo in ArbeitsgaengeUnsortiert)
							{
								if (GetDruckWerkbereichID(FaPo) == key)
								{
									DataRow DrInidividuelleArbeitsgaenge = FapZeileIndividuell.NewRow();
									GetFertigungsauftragpositionIDs(FEAuftrag, FaPo, DrInidividuelleArbeitsgaenge, clPositionIndividuellKomponentenID, clPosistionIndividuellID, clPosotionIndividuelAuftragsID, null, clPositionIndividuellWerkbereichID);
									GetFertigungsauftragspositionNummernUndBezeichnungen(FaPo, DrInidividuelleArbeitsgaenge, clPositionIndividuellKomponentenNummer, clPosistionIndividuellNummer, clPositionIndividuellKomponentenBezeichnung, null, null, null, null, null, null, null, null, clPositionIndividuellWerkbereich, null, null);
									GetFertigungsauftragspositionMengenDaten(FaPo, DrInidividuelleArbeitsgaenge, clPositionIndividuellSollmenge, clPositionIndividuellSollmengeWE, null, null, null, null, null, null, null, null);
									GetFertigungsauftragspositionKurzUndLangtext(FEAuftrag, FaPo, DrInidividuelleArbeitsgaenge, clPositionIndividuellBemerkung, null, null, true);
									FapZeileIndividuell.Rows.Add(DrInidividuelleArbeitsgaenge); //Die Individuellen Arbeitsgänge werden nach Werkbereichen unterschtieden und befüllt
								}
							}
							FaKopf.Rows.Add(DrAuftragskopf);
						}
						// Only the header and the full list become DataSet tables. The individual
						// rows reach the report solely as the subreport source named after their
						// table.
						DS.Tables.Add(FaKopf);
						DS.Tables.Add(FapZeileGesamt);

						SubreportDataSource[] Subreportsource = new SubreportDataSource[1];
						Subreportsource[0] = new SubreportDataSource("PDSLNachWerkbereichZeileIndividuell", FapZeileIndividuell);

						// The result is opened as a preview window through the private overload.
						ProduktionsDLSNachWerkbereichDrucken(DS, Subreportsource);
					}
					finally
					{
						PPS.Organisationseinheiten.Werkbereich.CacheDataFromDB = userbuffer;
					}
				}				
			}
		}


		/// <summary>
		/// Works like the pass slip: returns on a null order, otherwise fills the DataSet through
		/// AlleTablesDrucken with the same filters and prints it with the quality control sub-mask.
		/// </summary>
		public static void QualitaetskontrollDruck(Fertigungsauftrag FA, Form Parent, bool Quick, int FilterID, int FilterArbeitskraftID, int FilterMaschinenID)
		{
			if (FA == null)
			{
				return;
			}
			else
			{
				DataSet DS = new DataSet("Qualitätskonntrollkarte");
				AlleTablesDrucken(DS, FA, FilterID, FilterArbeitskraftID, FilterMaschinenID, false, false);

				Drucken(DS, ModulNummer.PPSModul, Maske.PPS_HauptMaske, SubMaske.PPS_Qualitaetskontrolle, 0, Parent, Quick, null);

			}
		}

		#endregion

		#region Hilfsfunktionen
		/// <summary>
		/// Walks the direct sub-positions of HauptPosition, so HauptPosition and each position's
		/// TechPosition must be non-null. In-house positions always get a wage row and at least one
		/// detail row. Other positions get rows only when IstLohnschein is true and the order's
		/// FLLohnschein print option bit is set; otherwise they are skipped.
		/// </summary>
		private static void TechPosÜbernehmen(Fertigungsauftrag FEAuftrag, Technologie T, 
			DataTable DTFELohnpos, DataTable DTPosDetails, bool IstLohnschein)
		{
			// The total divided by the lot size is used only in the null checks below. The printed
			// quantity is each position's own SollMenge.
			WertEinheit Gesamtmenge = FEAuftrag.MengeGesamt;
			Gesamtmenge /= T.Losgröße;
			// Assigns a new position collection built from T to the Technologie passed in, so the
			// caller's object is changed by this call.
			T.Positioncollection = new TechnologiepositionCollection(T);
			foreach (FertigungsauftragPosition FaPo in FEAuftrag.HauptPosition.UnterPositionen)
			{
				TechnologiePosition TechPo = FaPo.TechPosition;
				PPS.Planung.Arbeitsgänge.Arbeitsgang Arbeitsgang = TechPo.Arbeitsgang;
				if (FaPo.IstEigenfertigung)
				{
					DataRow DrNeuerLohnSchein = DTFELohnpos.NewRow();
					DrNeuerLohnSchein[LohnPosAuftragID] = FEAuftrag.ID;
					DrNeuerLohnSchein[LohnPosWerkbereichID] = Arbeitsgang.WerkbereichID;
					// The barcode is the enum member's name followed directly by the work step ID,
					// with no separator in between.
					DrNeuerLohnSchein[LohnPosBarcode] = BarcodeEnum.PPS_Arbeitsgang.ToString() + Arbeitsgang.ID.ToString();
					DrNeuerLohnSchein[LohnPosID] = TechPo.PosID;
					DrNeuerLohnSchein[LohnPosBez] = TechPo.Arbeitsgang.Bezeichnung;
					DrNeuerLohnSchein[LohnBemerkung] = Converter.ConvertToTextIfNot(TechPo.BeschreibungRTF);

					DrNeuerLohnSchein[LohnReferenzdaten] = Arbeitsgang.Referenzdaten;

					decimal BearbeitungsMenge = TechPo.BearbeitungsMenge.Wert;
					if (TechPo.BearbeitungsMenge.AktEinheit != null)
						BearbeitungsMenge /= TechPo.BearbeitungsMenge.AktEinheit.Faktor;
					if (BearbeitungsMenge == decimal.Zero) BearbeitungsMenge = decimal.One;
					if (Gesamtmenge != null)
						DrNeuerLohnSchein[LohnMenge] = FaPo.SollMenge.Wert.ToString(format);
					DrNeuerLohnSchein[LohnNacharbeit] = "";
					// Scrap and the three time values are written only when present; otherwise
					// those cells stay DBNull.
					if (Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix != null)
						DrNeuerLohnSchein[LohnAusschuss] = Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix.ToString(format);
					PPS.Planung.Zeitobjekt Zeitobj = Arbeitsgang.Eigenleistung.Zeitobjekt;
					if (Zeitobj.TPLohn != null)
						DrNeuerLohnSchein[LohnTWP] = Zeitobj.TPLohn.ToString(format);
					if (Zeitobj.TPMasch != null)
						DrNeuerLohnSchein[LohnTMP] = Zeitobj.TPMasch.ToString(format);
					if (Zeitobj.TS != null)
						DrNeuerLohnSchein[LohnTS] = Zeitobj.TS.ToString(format);
					DTFELohnpos.Rows.Add(DrNeuerLohnSchein);
					// Detail rows are linked to their wage row by TechPo.PosID. The Bearbeiter and
					// Einrichter flags are printed as the translated yes or no text.
					if (Arbeitsgang.Eigenleistung.Ressourcen != null && Arbeitsgang.Eigenleistung.Ressourcen.Count > 0)
					{
						foreach (PPS.Planung.Arbeitsgänge.EigenleistungRessourcen ER in Arbeitsgang.Eigenleistung.Ressourcen)
						{
							DataRow DrLohnDetails = DTPosDetails.NewRow();
							DrLohnDetails[LohnResPosID] = TechPo.PosID;
							DrLohnDetails[LohnResBez] = ER.Ressource.Bezeichnung;
							DrLohnDetails[Bearbeiter] = ER.Bearbeiter? Sprachtools.S_Ja: Sprachtools.S_Nein;
							DrLohnDetails[Einrichter] = ER.Einrichter? Sprachtools.S_Ja: Sprachtools.S_Nein;
							DTPosDetails.Rows.Add(DrLohnDetails);
						}
					}
					else
					{
						// Without resources, a detail row holding only PosID is still added, so
						// every wage row has at least one detail row with its ID.
						DataRow DrLohnDetails = DTPosDetails.NewRow();
						DrLohnDetails[LohnResPosID] = TechPo.PosID;
						DTPosDetails.Rows.Add(DrLohnDetails);
					}
				}
				else if (IstLohnschein 
					&& (FEAuftrag.Druckoptionen & (int)FADruckOptionen.FLLohnschein) != 0)
				{
					DataRow DrNeuerLohnSchein = DTFELohnpos.NewRow();
					DrNeuerLohnSchein[LohnPosAuftragID] = FEAuftrag.ID;
					// External service rows use -1 as the work area ID. Their time columns show
					// "-" instead of values.
					DrNeuerLohnSchein[LohnPosWerkbereichID] = -1;
					DrNeuerLohnSchein[LohnPosBarcode] = BarcodeEnum.PPS_Arbeitsgang.ToString() + Arbeitsgang.ID.ToString();
					DrNeuerLohnSchein[LohnPosID] = TechPo.PosID;
					DrNeuerLohnSchein[LohnPosBez] = TechPo.Arbeitsgang.Bezeichnung;
					// The translated external service label is placed before the converted
					// description text.
					DrNeuerLohnSchein[LohnBemerkung] = Sprachtools.Translate(
						"Fremdleistung\r\n") +
						Converter.ConvertToTextIfNot(TechPo.BeschreibungRTF);

					DrNeuerLohnSchein[LohnReferenzdaten] = Arbeitsgang.Referenzdaten;
					decimal BearbeitungsMenge = TechPo.BearbeitungsMenge.Wert;
					if (TechPo.BearbeitungsMenge.AktEinheit != null)
						BearbeitungsMenge /= TechPo.BearbeitungsMenge.AktEinheit.Faktor;
					if (BearbeitungsMenge == decimal.Zero) BearbeitungsMenge = decimal.One;
					if (Gesamtmenge != null)
						DrNeuerLohnSchein[LohnMenge] = FaPo.SollMenge.Wert.ToString(format);
					DrNeuerLohnSchein[LohnNacharbeit] = "";
					DrNeuerLohnSchein[LohnTMP] = "-";
					DrNeuerLohnSchein[LohnTWP] = "-";
					DrNeuerLohnSchein[LohnTS] = "-";
					DTFELohnpos.Rows.Add(DrNeuerLohnSchein);

					DataRow DrLohnDetails = DTPosDetails.NewRow();
					DrLohnDetails[LohnResPosID] = TechPo.PosID;
					DTPosDetails.Rows.Add(DrLohnDetails);

				}
			}
		}
		#endregion
		#endregion
		#endregion

	}
}
