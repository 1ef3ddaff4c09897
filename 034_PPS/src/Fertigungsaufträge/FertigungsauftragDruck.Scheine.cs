/*
 * Builds the DataSets behind several production-order printouts and hands them to the preview or
 * print routines. The wage slip by work area is the most involved part. It collects each
 * own-production operation of the order, formats its quantity, and gathers its staff, machines,
 * tools and work areas from the operation's resources. It then groups the rows by one chosen work
 * area, with a separator row between groups. The withdrawal slip joins order, position and
 * material tables through two DataRelations. The material lists get their tables from
 * AlleTablesDrucken, while the last two private methods build the material and stock-object tables
 * row by row from order positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using FormularModul;
using static FormularModul.Formular;
using NPlot.Windows;
using PPS.Ressourcen.Pool;
using PPS.Organisationseinheiten;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using WaWi.Artikel;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Strukturen;
using File = System.IO.File;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Zentrale Klasse für das Drucken von Fertigungsaufträgen.
	/// </summary>
	public abstract partial class FertigungsauftragDruck
	{
	    #region LohnscheinNachWerkbereichDrucken

		/// <summary>
		/// druckt den Lohnschein nach Werkbereich
		/// </summary>
		public static void LohnscheinNachWerkbereichDrucken(Fertigungsauftrag FEAuftrag, Form Parent, Boolean Quick, Int32 FilterFapID, Int32 FilterArbeitskraftID, Int32 FilterMaschinenID)
		{
			// A null order returns silently, so no preview window is opened.
			if (FEAuftrag == null)
				return;

			// The DataSet ends up holding only the LSnachWB table, and it is passed to the preview
			// form at the end of the method.
			DataSet ds = new DataSet();

			DataTable DtMaterial = new DataTable("LSnachWB");
			DataColumn clmAUFID = new DataColumn("AuftragID", typeof(Int32));
			DataColumn clmFaNr = new DataColumn("FaNr", typeof(String));
			DataColumn clmBestNr = new DataColumn("BestellungNr", typeof(String));
			DataColumn clmTechNr = new DataColumn("TechnologieNr", typeof(String));
			DataColumn clmBez1 = new DataColumn("Bez1", typeof(String));
			DataColumn clmBez2 = new DataColumn("Bez2", typeof(String));
			DataColumn clmArbeitsgang = new DataColumn("Arbeitsgang", typeof(String));
			DataColumn clmAGnr = new DataColumn("AGnr", typeof(String));
			DataColumn clmPosNr = new DataColumn("PosNr", typeof(String));
			// The work-area ID column is the grouping key, and its name comes from a class
			// constant, as do the names of the work-area text and quantity columns.
			DataColumn clmWB = new DataColumn(WerkbereichID, typeof(Int32));
			DataColumn clmWerkBereich = new DataColumn(WerkbereichTable, typeof(String));
			DataColumn clmMaschine = new DataColumn("Maschine", typeof(String));
			DataColumn clmMitarbeiter = new DataColumn("Mitarbeiter", typeof(String));
			DataColumn clmVorgaben = new DataColumn("Vorgaben", typeof(String));
			DataColumn clmFAbc = new DataColumn("FAbc", typeof(String));
			DataColumn clmAGbc = new DataColumn("AGbc", typeof(String));
			// Quantity is a string column because the code below stores the trimmed, formatted
			// number text in it, not the decimal.
			DataColumn clmMenge = new DataColumn(Menge, typeof(String));
			DataColumn clmMengeWE = new DataColumn("MengeWE", typeof(String));
			// Dummy is set only on the separator rows inserted between work-area groups, so the
			// report can tell them apart from real operation rows.
			DataColumn clmDummy = new DataColumn("Dummy", typeof(Int32));
			DataColumn clmLP = new DataColumn("Lagerplatz", typeof(String));

			DtMaterial.Columns.Add(clmAUFID);
			DtMaterial.Columns.Add(clmFaNr);
			DtMaterial.Columns.Add(clmBestNr);
			DtMaterial.Columns.Add(clmTechNr);
			DtMaterial.Columns.Add(clmBez1);
			DtMaterial.Columns.Add(clmBez2);
			DtMaterial.Columns.Add(clmArbeitsgang);
			DtMaterial.Columns.Add(clmAGnr);
			DtMaterial.Columns.Add(clmPosNr);
			DtMaterial.Columns.Add(clmWB);
			DtMaterial.Columns.Add(clmWerkBereich);
			DtMaterial.Columns.Add(clmMaschine);
			DtMaterial.Columns.Add(clmMitarbeiter);
			DtMaterial.Columns.Add(clmVorgaben);
			DtMaterial.Columns.Add(clmFAbc);
			DtMaterial.Columns.Add(clmAGbc);
			DtMaterial.Columns.Add(clmMenge);
			DtMaterial.Columns.Add(clmMengeWE);
			DtMaterial.Columns.Add(clmDummy);
			DtMaterial.Columns.Add(clmLP);

			// Maps the chosen work-area ID to its rows. The list next to it records each key once,
			// in first-seen order, and that list decides the printed group order, not the sorted
			// key order.
			SortedList<Int32, List<DataRow>> wbAuftragOperationen = new SortedList<Int32, List<DataRow>>();
			List<Int32> liste = new List<Int32>();
			List<DataRow> wbAuftragOperationenList;
			try
			{
				// Caching of work-area data is switched on only for this loop. The finally block
				// switches it off again, even if building a row throws.
				Werkbereich.CacheDataFromDB = true;

				List<FertigungsauftragPosition> eigenfertiger = new List<FertigungsauftragPosition>();

				// If the order has no main position, the list stays empty and the preview shows an
				// empty table.
				if (FEAuftrag != null && FEAuftrag.HauptPosition != null)
				{
					// Only the direct sub-positions of the main position are examined, and only
					// operations whose technology position allows own production are kept.
					foreach (FertigungsauftragPosition pos in FEAuftrag.HauptPosition.UnterPositionen)
					{
						if (pos.Typ == FAPositionsTyp.Arbeitsgang && pos.TechPosition.CanEigenleistung)
							eigenfertiger.Add(pos);
					}
				}

				// Sortierung : contains always the correct comparer depending on the used type of the list and of course based on IComparable
				eigenfertiger.Sort(new GenericFertigungsauftragPositionComparer());


				/**
				 *  Hinzufügen der belegnummern zur linken spalte.
				 *  Beispiel  FA-0526,FA-0545,FA-0141
				 *  FA-08354
				 * 
				 * **/

				String fawerkbereichzuordnung = "";

				//Hinzufügen der Belegnummern.
				foreach (String belegnummer in BelegZuordnungCollection.BelegNummern(FEAuftrag.ID))
				{
					// Builds a comma-separated text of the order's document numbers, for example
					// "FA-0526, FA-0545, " before trimming.
					fawerkbereichzuordnung += belegnummer + ", ";
				}

				// When at least one number was added, the trailing ", " is cut and "  /  "
				// appended, giving "FA-0526, FA-0545  /  ". With no numbers the prefix stays
				// empty.
				if (fawerkbereichzuordnung.Length > 2 )
				{

					fawerkbereichzuordnung = fawerkbereichzuordnung.Substring(0, fawerkbereichzuordnung.Length - 2) + "  /  ";

				}

				foreach (FertigungsauftragPosition pos in eigenfertiger)
				{
					// Each kept operation gets one new row. It is added to the table only after
					// the grouping is done.
					DataRow NewRow = DtMaterial.NewRow();

					// The helpers fill only the column slots passed to them, with null in the
					// slots this slip does not use. The order number must be filled here before
					// the document-number prefix is put in front of it below.
					GetFertigungsauftragAllgemeineDaten(FEAuftrag, NewRow, clmAUFID, null, clmFaNr, null, null, null, null, null, clmLP);
					GetFertigungsauftragNummernUndBezeichnungen(FEAuftrag, NewRow, clmTechNr, null, null, null, null, null, null, null, null, null, clmBez2);
					// A second call with the first description column in the technology-number
					// slot fills that column on its own.
					GetFertigungsauftragNummernUndBezeichnungen(FEAuftrag, NewRow, clmBez1, null, null, null, null, null, null, null, null, null, null);
					GetFertigungsauftragpositionIDs(FEAuftrag, pos, NewRow, null, null, clmFAbc, clmAGbc, clmWB);
					GetFertigungsauftragspositionNummernUndBezeichnungen(pos, NewRow, clmAGnr, clmPosNr, clmArbeitsgang, null, null, null, null, null, null, null, null, null, null, null);
					GetFertigungsauftragspositionMengenDaten(pos, NewRow, clmMenge, clmMengeWE, null, null, null, null, null, null, null, null);
					GetFertigungsauftragspositionKurzUndLangtext(FEAuftrag, pos, NewRow, clmVorgaben, null, null, true);

					//Hinzufügen der Belegnummern in die linke Spalte.
					NewRow[clmFaNr] = fawerkbereichzuordnung + NewRow[clmFaNr]?.ToString();

					// A missing quantity is printed as "0" with an empty unit.
					if (NewRow[clmMenge] == null || NewRow[clmMenge] == DBNull.Value)
					{
						NewRow[clmMenge] = "0";
						NewRow[clmMengeWE] = "";
					}
					else
					{
						// Formats with four decimals and then strips at most four trailing zeros,
						// so only decimals are ever removed. With a comma as decimal separator,
						// 12.5 gives "12,5000" and then "12,5". 3 gives "3,0000", then "3,", and
						// the comma check makes it "3".
						var menge = Convert.ToDecimal(NewRow[clmMenge]);
						var answerr = menge.ToString("n4"); // allow maximum of 4 digits.

						for (int i = 0; i < 4; i++) // remove last if zero.
						{
							if (answerr[answerr.Length - 1] == '0')
							{
								answerr = answerr.Substring(0, answerr.Length - 1);
							}
						}

						if (answerr.EndsWith(","))
						{
							answerr = answerr.Substring(0, answerr.Length - 1);
						}

						NewRow[clmMenge] = answerr;
					}

					// Collects the distinct work areas of the operation, keyed and ordered by ID.
					// Every Add below is guarded by ContainsKey because SortedList.Add throws on a
					// duplicate key.
					SortedList<Int32, Werkbereich> newbereichlist = new SortedList<Int32, PPS.Organisationseinheiten.Werkbereich>();
					// -1 means the operation itself names no work area. A value other than -1 is
					// the preferred area, which is printed first and used as the group key.
					Int32 FavorWb = -1;
					
					Arbeitsgang position = pos.TechPosition.Arbeitsgang;

					if (position.Werkbereich != null)
					{
						newbereichlist.Add(position.Werkbereich.ID, position.Werkbereich);
						FavorWb = position.Werkbereich.ID;
					}

					String man = string.Empty;
					String mach = string.Empty;
					String tools = string.Empty;
					// Resources come in four kinds: single staff or machine, pools, staff groups,
					// and tools. Each kind adds its work areas and its name to the staff, machine
					// or tool text, and resources of any other kind are ignored.
					foreach (EigenleistungRessourcen r in position.Eigenleistung.Ressourcen)
					{
						// Einzel-Ressourcen
						if (r.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft ||
							r.Ressource.StrukturTyp == StrukturTyp.Maschine)
						{
							// A single resource adds its own work area, if it has one.
							if (r.Ressource.Werkbereich != null)
								if (!newbereichlist.ContainsKey(r.Ressource.Werkbereich.ID))
									newbereichlist.Add(r.Ressource.Werkbereich.ID, r.Ressource.Werkbereich);

							if (r.Ressource.IsHumanRessource)
							{
								man = man + r.Ressource.Bezeichnung + "; ";
							}
							else
							{
								mach = mach + r.Ressource.Bezeichnung + "; ";
							}
						}
						else if (r.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftpool ||
								r.Ressource.StrukturTyp == StrukturTyp.Maschinenpool)
						{
							// A pool adds every work area whose ID it loads, and each area is
							// fetched by ID. Its name goes to the staff or machine text depending
							// on IsHumanRessource.
							foreach (int bereichID in ((PoolBase)r.Ressource).LoadWerkbereichIDs())
								if (!newbereichlist.ContainsKey(bereichID))
									newbereichlist.Add(bereichID, Werkbereich.GetWerkbereich(bereichID));

							if (r.Ressource.IsHumanRessource)
							{
								man = man + r.Ressource.Bezeichnung + "; ";
							}
							else
							{
								mach = mach + r.Ressource.Bezeichnung + "; ";
							}
						}
						else if (r.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftgruppe)
						{
							// A staff group always counts as human, so its name goes only to the
							// staff text.
							foreach (int bereichID in ((ArbeitskraftGruppe)r.Ressource).LoadWerkbereichIDs())
								if (!newbereichlist.ContainsKey(bereichID))
									newbereichlist.Add(bereichID, Werkbereich.GetWerkbereich(bereichID));

							man = man + r.Ressource.Bezeichnung + "; ";
						}
                        else if (r.Ressource.StrukturTyp == StrukturTyp.Werkzeuge)
                        {
							// Tools add their work area and their name to the tools text. That
							// same text later also takes the work-area names and fills the
							// work-area column.
							if (r.Ressource.Werkbereich != null)
								if (!newbereichlist.ContainsKey(r.Ressource.Werkbereich.ID))
									newbereichlist.Add(r.Ressource.Werkbereich.ID, r.Ressource.Werkbereich);

							tools = tools + r.Ressource.Bezeichnung + "; ";
						}
					}

					// Without a preferred area, all area names follow in ID order. Otherwise the
					// preferred one comes first, then the rest in ID order; for example, operation
					// area 7 with resource areas 3 and 9 gives 7, 3, 9.
					if (FavorWb == -1)
					{
						foreach (Werkbereich wb in newbereichlist.Values)
							tools = tools + wb.Bereich.Bezeichnung + "; ";
					}
					else
					{
						tools = tools + newbereichlist[FavorWb].Bereich.Bezeichnung + "; ";

						foreach (Werkbereich wb in newbereichlist.Values)
							if (wb.ID != FavorWb)
								tools = tools + wb.Bereich.Bezeichnung + "; ";
					}

					// Removes the trailing "; " left by the concatenation.
					if (tools.Length > 2)
						tools = tools.Substring(0, tools.Length - 2);
					if (man.Length > 2)
						man = man.Substring(0, man.Length - 2);
					if (mach.Length > 2)
						mach = mach.Substring(0, mach.Length - 2);

					// A row where tools, machines and staff are all empty is dropped and never
					// printed. Otherwise each empty part is replaced by a translated "kein" or
					// "keine".
					if (tools.Length != 0 || mach.Length != 0 || man.Length != 0)
					{
						if (tools.Length == 0)
							tools = Sprachtools.Translate("kein");
						if (man.Length == 0)
							man = Sprachtools.Translate("kein");
						if (mach.Length == 0)
							mach = Sprachtools.Translate("keine");

						NewRow[clmMitarbeiter] = man;
						NewRow[clmMaschine] = mach;
						NewRow[clmWerkBereich] = tools;

						// With no preferred area, the area with the lowest ID becomes the group
						// key. With no areas at all, the key stays -1 and such rows are grouped
						// together.
						if (newbereichlist.Count > 0 && FavorWb == -1)
							FavorWb = newbereichlist.Values[0].ID;

						// The first row for a key creates its group and records the key's position
						// in the print order.
						if (!wbAuftragOperationen.ContainsKey(FavorWb))
						{
							List<DataRow> helpList = new List<DataRow>();

							helpList.Add(NewRow);
							wbAuftragOperationen.Add(FavorWb, helpList);
							liste.Add(FavorWb);
						}
						else
						{
							wbAuftragOperationen[FavorWb].Add(NewRow);
						}
					}
				}
			}
			finally
			{
				// Resets the cache flag on every exit from the try block.
				Werkbereich.CacheDataFromDB = false;
			}

            // Sortierung                
            wbAuftragOperationenList = new List<DataRow>();

            // Flattens the groups in first-seen order and appends a separator row after each
            // group.
            foreach (int component in liste)
            {
                List<DataRow> oneBereich = wbAuftragOperationen[component];

                wbAuftragOperationenList.AddRange(oneBereich);

                // The separator row is created from the table but not yet added to it, like the
                // operation rows.
                DataRow nullRow = DtMaterial.NewRow();

                nullRow[clmDummy] = true;

                wbAuftragOperationenList.Add(nullRow);
            }

			// Drops the separator after the last group so the slip does not end with an empty row.
			if (wbAuftragOperationenList.Count > 0)
				wbAuftragOperationenList.RemoveAt(wbAuftragOperationenList.Count - 1);

			// Rows enter the table only here, so the table order is exactly the grouped order
			// built above.
			foreach (DataRow row in wbAuftragOperationenList)
				DtMaterial.Rows.Add(row);

            ds.Tables.Add(DtMaterial);

            // Opens the filled DataSet in a preview form as an MDI child of the main window
            // instead of printing directly.
            MdiHelper.AddChild(new PreviewForm(User.Current, ModulNummer.PPSModul, Maske.Fertigungsauftrag, SubMaske.LohnschneinNachWerkbereich, 0, true, null, -1, ds), ZephirBaseForm4.MainWindow);
        }

		#endregion

		#region MAEntnahmescheinDrucken


		/// <summary>
		/// druckt den Entnahmeschein alt
		/// </summary>
		/// <param name="MS"></param>
		/// <param name="Parent"></param>
		/// <param name="Quick"></param>
		public static void MAEntnahmescheinDrucken(Materialentnahmeschein MS, Form Parent, Boolean Quick)
		{
			// With no withdrawal entries, the user gets a notice and nothing is printed.
			if (MS.Positionen.Count == 0)
			{
				ZephirEvents.Notification(
					Sprachtools.Translate(
						"Es wurden noch keine Materialübernahmen durchgeführt.\nSomit können keine Materialentnahmescheine gedruckt werden."),
					Sprachtools.S_Hinweis);
				return;
			}

			var ds = new DataSet("Materialentnahmeschein");

			// Links each withdrawal entry to the order position with the same ID, stopping at the
			// first match. An entry with no matching position keeps its earlier value.
			ArrayList positionen = MS.Fertigungsauftrag.GetAllePositionen();
			foreach (EntnahmeEinlagerungZuo zuo in MS.Positionen)
			{
				foreach (FertigungsauftragPosition pos in positionen)
				{
					if (zuo.PositionID == pos.ID)
					{
						zuo.Auftragsposition = pos;

						break;
					}
				}
			}

			// All three tables must be in the DataSet before the relations are built, because the
			// relation columns are looked up by table name.
			ds.Tables.Add(AuftragInDataTable(MS.Fertigungsauftrag));
			ds.Tables.Add(FAPsInDataTable(MS));
			ds.Tables.Add(MaterialscheinInDataTable(MS));

			// Links the order table to the position table by order ID. With the default
			// constructor, adding the relation creates constraints, so a position whose order ID
			// has no parent row makes Add throw.
			DataColumn pAuftragsId = ds.Tables[AuftragTabelle].Columns[AuftragID];
			DataColumn cAuftragsId = ds.Tables["FAPTabelle"].Columns["AuftragID"];

			DataRelation ordCustRelation = new DataRelation("Auftrag-FAP", pAuftragsId, cAuftragsId);

			ds.Relations.Add(ordCustRelation);

			// Links positions to material rows by position ID, with the same constraint rule as
			// the order-position relation.
			DataColumn pFAPId = ds.Tables["FAPTabelle"].Columns["FAPID"];
			DataColumn cMatFAPId = ds.Tables[MaterialTabelle].Columns["dcMatFAPID"];

			DataRelation FAPMatRelation = new DataRelation("FAP-Material", pFAPId, cMatFAPId);

			ds.Relations.Add(FAPMatRelation);

			Drucken(ds, ModulNummer.PPSModul, Maske.Fertigungsauftrag, SubMaske.Materialentnahmeschein, 0, Parent, Quick,
				null);

			ds.Relations.CanRemove(ordCustRelation);
			// The DataSet is disposed only after Drucken has returned.
			ds.Dispose();
		}
        #endregion

        #region MAListeDrucken

        /// <summary>
        /// Prints the material list. It differs from the variant below only in the DataSet name,
        /// the report sub-mask and the last flag passed to AlleTablesDrucken.
        /// </summary>
        public static void MAListeDrucken(Fertigungsauftrag FEAuftrag, Form Parent, Boolean Quick, Int32 FilterFapID, Int32 FilterArbeitskraftID, Int32 FilterMaschinenID)
		{
			if (FEAuftrag == null) return;

			var ds = new DataSet("Materialliste");
			// The filter IDs are passed through unchanged, and both flags are false here.
			AlleTablesDrucken(ds, FEAuftrag, FilterFapID, FilterArbeitskraftID, FilterMaschinenID, false, false);

			Drucken(ds, ModulNummer.PPSModul, Maske.Fertigungsauftrag, SubMaske.Materialliste, 0, Parent, Quick, null);
			ds.Dispose();
		}


        /// <summary>
        /// Create report wich include additional coloumn for human resource.
        /// </summary>
        public static void MAListeMItUADruck(Fertigungsauftrag Auftrag, Form Parent, Boolean Quick, Int32 FilterFapID, Int32 FilterArbeitskraftID, Int32 FilterMaschinenID)
        {
            var ds = new DataSet("MateriallistMitUA");
            // Passing true as the last flag is the only change to the table building compared with
            // the plain material list.
            AlleTablesDrucken(ds, Auftrag, FilterFapID, FilterArbeitskraftID, FilterMaschinenID, false, true);

            Drucken(ds, ModulNummer.PPSModul, Maske.Fertigungsauftrag, SubMaske.Material_Arbeitspanung_Stk, 0, Parent, Quick, null);
            ds.Dispose();
        }

		#endregion

		#region MaterialienInDataTable : Material

		/// <summary>
		/// druckt Material
		/// </summary>
		/// <param name="FEAuftrag"></param>
		/// <param name="Typen"></param>
		/// <returns></returns>
		private static DataTable MaterialienInDataTable(Fertigungsauftrag FEAuftrag, ArrayList Typen)
		{
			// Gets all positions of the given types from the order and builds the material table
			// from them.
			return MaterialienInDataTablePositionen(FEAuftrag, FEAuftrag.GetAllePositionen(Typen));
		}

		/// <summary>
		/// Builds the material table with one row per position. Each quantity, weight and time
		/// value has a numeric column and a matching string column named with the WE suffix.
		/// </summary>
		private static DataTable MaterialienInDataTablePositionen(Fertigungsauftrag FEAuftrag, ArrayList Positionen)
		{
			var materialien = new DataTable(MaterialTabelle);

			var id = new DataColumn(MatID, typeof(int));
			var fapID = new DataColumn(MatFAPID, typeof(int));
			var auftragsId = new DataColumn(MatAuftragID, typeof(int));
			var werkbereichID = new DataColumn(MatWerkbereichID, typeof(int));
			var nummer = new DataColumn(MatNummer, typeof(string));
			var posNr = new DataColumn(MatPosNr, typeof(string));
			var matBezeichnung = new DataColumn(MatBezeichnung, typeof(string));
			var matartikel = new DataColumn(MatArt, typeof(string));
			var matmenge = new DataColumn(MatSollmenge, typeof(decimal));
			var matmengeos = new DataColumn(MatSollmengeWE, typeof(String));
			var matmengeausschuss = new DataColumn(MatAusschussmenge, typeof(decimal));
			var matmengeausschussos = new DataColumn(MatAusschussmengeWE, typeof(String));
			var matmengevar = new DataColumn(MatMengeVar, typeof(decimal));
			var matmengevaros = new DataColumn(MatMengeVarWE, typeof(String));
			var matmengefix = new DataColumn(MatMengeFix, typeof(decimal));
			var matmengefixos = new DataColumn(MatMengeFixWE, typeof(String));
			var einheitkategorie = new DataColumn(MatMengeVarEinheitkategorie, typeof(String));
			var matlieferant = new DataColumn(MatLieferant, typeof(string));
			var lagernummer = new DataColumn(MatLagerNummer, typeof(String));
			var lager = new DataColumn(MatLager, typeof(String));
			var lagerbereichnummer = new DataColumn(MatLagerbereichNummer, typeof(String));
			var lagerbereich = new DataColumn(MatLagerbereich, typeof(String));
			var matbarcode = new DataColumn("MatBarcode", typeof(string));
			var gewicht = new DataColumn(MatGewicht, typeof(decimal));
			var gewichtos = new DataColumn(MatGewichtWE, typeof(String));
			var loevorhanden = new DataColumn("LoeVorhanden", typeof(int));
			var agId = new DataColumn(MatArbeitsgangID, typeof(int));
			var agBezeichnung = new DataColumn(MatArbeitsgangBezeichnung, typeof(String));
			var agBemerkung = new DataColumn(MatAGBemerkung, typeof(String));
			var ts = new DataColumn(MatTS, typeof(decimal));
			var ts_we = new DataColumn(MatTSWE, typeof(string));
			var twp = new DataColumn(MatTWP, typeof(decimal));
			var twp_we = new DataColumn(MatTWPWE, typeof(string));
			var tmp = new DataColumn(MatTMP, typeof(decimal));
			var tmp_we = new DataColumn(MatTMPWE, typeof(string));
			var warten = new DataColumn(MatWartezeit, typeof(decimal));
			var warten_we = new DataColumn(MatWartezeitWE, typeof(string));
			var trans = new DataColumn(MatTransportzeit, typeof(decimal));
			var trans_we = new DataColumn(MatTransportzeitWE, typeof(string));
			var kurztext = new DataColumn(MatKurztext, typeof(string));
			var referenzdaten = new DataColumn(MatReferenzdaten, typeof(string));
			var zeichnr = new DataColumn("MatZeichnr", typeof(String));
			var eigenfremd = new DataColumn(MatEigenFremd, typeof(String));
			var bezeichnung2 = new DataColumn(MatBezeichnung2, typeof(String));
			var lieferant = new DataColumn(Lieferant, typeof(String));
			var Liefertermin = new DataColumn("Liefertermin", typeof(DateTime));
			var BestellNummer = new DataColumn("BestellNummer", typeof(String));
			var IstKBeistellung = new DataColumn("IstKBeistellung", typeof(Boolean));

            var FLLiefertermin = new DataColumn("FLLiefertermin",typeof(DateTime));
            var FLLieferant = new DataColumn("FLLieferant", typeof(String));
			var FLRueckgabe = new DataColumn( "FLRückgabetermin", typeof(DateTime));

            materialien.Columns.Add(id);
			materialien.Columns.Add(fapID);
			materialien.Columns.Add(auftragsId);
			materialien.Columns.Add(werkbereichID);
			materialien.Columns.Add(eigenfremd);
			materialien.Columns.Add(nummer);
			materialien.Columns.Add(posNr);
			materialien.Columns.Add(matBezeichnung);
			materialien.Columns.Add(bezeichnung2);
			materialien.Columns.Add(matartikel);
			materialien.Columns.Add(matmenge);
			materialien.Columns.Add(matmengeos);
			materialien.Columns.Add(matmengeausschuss);
			materialien.Columns.Add(matmengeausschussos);
			materialien.Columns.Add(matmengevar);
			materialien.Columns.Add(matmengevaros);
			materialien.Columns.Add(matmengefix);
			materialien.Columns.Add(matmengefixos);
			materialien.Columns.Add(einheitkategorie);
			materialien.Columns.Add(matlieferant);
			materialien.Columns.Add(lagernummer);
			materialien.Columns.Add(lager);
			materialien.Columns.Add(lagerbereichnummer);
			materialien.Columns.Add(lagerbereich);
			materialien.Columns.Add(matbarcode);
			materialien.Columns.Add(gewicht);
			materialien.Columns.Add(gewichtos);
			materialien.Columns.Add(loevorhanden);
			materialien.Columns.Add(agId);
			materialien.Columns.Add(agBezeichnung);
			materialien.Columns.Add(agBemerkung);
			materialien.Columns.Add(ts);
			materialien.Columns.Add(ts_we);
			materialien.Columns.Add(twp);
			materialien.Columns.Add(twp_we);
			materialien.Columns.Add(tmp);
			materialien.Columns.Add(tmp_we);
			materialien.Columns.Add(warten);
			materialien.Columns.Add(warten_we);
			materialien.Columns.Add(trans);
			materialien.Columns.Add(trans_we);
			materialien.Columns.Add(kurztext);
			materialien.Columns.Add(referenzdaten);
			materialien.Columns.Add(zeichnr);
			materialien.Columns.Add(lieferant);
			materialien.Columns.Add(Liefertermin);
			materialien.Columns.Add(BestellNummer);
			materialien.Columns.Add(IstKBeistellung);

			materialien.Columns.Add(FLLiefertermin);
			materialien.Columns.Add(FLLieferant);
			materialien.Columns.Add(FLRueckgabe);




			// Sorts only when there are at least two positions. The sort works in place on the
			// caller's ArrayList, so the caller sees the new order too.
			if (Positionen != null)
			{
				if (Positionen.Count >= 2)
				{
					// Sortierung : contains always the correct comparer depending on the used type of the list and of course based on IComparable
					Positionen.Sort(new FertigungsauftragPositionComparer());
				}
			}

            foreach (FertigungsauftragPosition pos in Positionen)
			{
				DataRow materialRow = materialien.NewRow();

				// Each helper writes only the columns passed to it, with null in the slots this
				// table does not have. All of them must run before the row is added.
				GetFertigungsauftragpositionIDs(FEAuftrag, pos, materialRow, id, fapID, auftragsId, agId, werkbereichID);
				GetFertigungsauftragspositionNummernUndBezeichnungen(pos, materialRow, nummer, posNr, matBezeichnung, bezeichnung2, zeichnr, matlieferant, lagernummer, lager, lagerbereichnummer, lagerbereich, null, null, agBezeichnung, loevorhanden);
				GetFertigungsauftragspositionArtenUndBarcode(pos, materialRow, matbarcode, matartikel, eigenfremd, FLLieferant, FLLiefertermin, FLRueckgabe);
				GetFertigungsauftragspositionMengenVarUndFixDaten(pos, materialRow, matmengevar, matmengevaros, matmengefix, matmengefixos, einheitkategorie);
				GetFertigungsauftragspositionMengenDaten(pos, materialRow, matmenge, matmengeos, null, null, null, null, matmengeausschuss, matmengeausschussos, null, null);
				GetFertigungsauftragspositionZeitDaten(FEAuftrag, pos, materialRow, ts, ts_we, null, null, twp, twp_we, tmp, tmp_we, warten, warten_we, trans, trans_we);
				GetFertigungsauftragspositionKurzUndLangtext(FEAuftrag, pos, materialRow, kurztext, null, referenzdaten, false);

				GetFertigungsauftragspositionGewicht(pos, materialRow, gewicht, gewichtos);
				GetBestellungen(pos, materialRow, lieferant, Liefertermin, BestellNummer, IstKBeistellung);

				// Positions that are not operations always get the "Bemerkung: " text. Operations
				// get it only when their technology position has an RTF description, and an empty
				// string otherwise.
				materialRow[agBemerkung] = (pos.Typ != FAPositionsTyp.Arbeitsgang || pos.TechPosition.BeschreibungRTF != null) ? Sprachtools.Translate("Bemerkung: ") + Converter.ConvertToTextIfNot(pos.TechPosition.BeschreibungRTF) : "";
				materialien.Rows.Add(materialRow);
			}

			return materialien;
		}
		#endregion

		#region MaterialienLagerObjekte : Material

		/// <summary>
		/// druckt Material Lagerobjekte
		/// </summary>
		/// <param name="Auftrag"></param>
		/// <param name="Positionen"></param>
		/// <returns></returns>
		private static DataTable MaterialienLagerObjekte(Fertigungsauftrag Auftrag, ArrayList Positionen)
		{
			// Builds one row for each stock single object with a non-zero quantity of every
			// material position's article, linked back by position ID.
			var materialLagerobjekte = new DataTable(MaterialLagerobjekteTabelle);

			var fapID = new DataColumn(LeoFAPID, typeof(int));
			var matID = new DataColumn(MaterialID, typeof(int));
			var menge = new DataColumn(Menge, typeof(decimal));
			var charge = new DataColumn(ChargenNr, typeof(String));
			var serial = new DataColumn(SerienNr, typeof(String));
			var zeichnr = new DataColumn(ZeichnungNr, typeof(string));
			var lpid = new DataColumn(LagerplatzID, typeof(string));
			var Einkaufsdatum = new DataColumn(Einkaufdatum, typeof(DateTime));
			var lieferant = new DataColumn(Lieferant, typeof(String));

			materialLagerobjekte.Columns.Add(fapID);
			materialLagerobjekte.Columns.Add(matID);
			materialLagerobjekte.Columns.Add(menge);
			materialLagerobjekte.Columns.Add(charge);
			materialLagerobjekte.Columns.Add(serial);
			materialLagerobjekte.Columns.Add(zeichnr);
			materialLagerobjekte.Columns.Add(lpid);
			materialLagerobjekte.Columns.Add(Einkaufsdatum);
			materialLagerobjekte.Columns.Add(lieferant);

			foreach (FertigungsauftragPosition pos in Positionen)
			{
				// Only material positions are considered, and all other position types add no
				// rows.
				if (pos.Typ == FAPositionsTyp.Material)
				{
					MaterialPosition position = null;
					if (pos.TechPosition.MaterialCollection.Count > 0)
					{
						// Looks for the technology material entry whose assignment ID and
						// technology-position ID both match the order position, and takes the
						// first one found.
						foreach (MaterialPosition mpos in pos.TechPosition.MaterialCollection)
						{
							if (mpos.MatZuOrdnungID == pos.TechPosMatZuordnungID && mpos.TechPosID == pos.TechPosID)
							{
								position = mpos;
								break;
							}
						}
					}
					// Positions with no matching entry and positions with a direct article add no
					// rows.
					if (position != null && !position.IsDirektArtikel && position.Artikel.LagerEinzelObjekte.Count > 0)
					{
						foreach (LagerEinzelobjekt leo in position.Artikel.LagerEinzelObjekte)
						{
							// Objects with a zero quantity are skipped, and any other quantity,
							// including a negative one, is listed.
							if (leo.Menge != decimal.Zero)
							{
								LagerEinzelobjekt l = leo;
								DataRow dataRow = materialLagerobjekte.NewRow();

								dataRow[fapID] = pos.ID;
								dataRow[matID] = l.VariantenID;
								dataRow[menge] = l.Menge;
								dataRow[charge] = l.Charge;
								dataRow[serial] = l.Serial;
								dataRow[zeichnr] = l.Zeichnungsnummer;
								dataRow[lpid] = l.Lagerplatz.FullName;
								// Stores only the date part, with no time. The fallbacks, the
								// manufacturing date and then 1 January 1900, are tried in that
								// order.
								dataRow[Einkaufsdatum] = l.EinkaufsDatum != null ? l.EinkaufsDatum.Date : l.HerstellungsDatum != null ? l.HerstellungsDatum.Date : new DateTime(1900, 1, 1);

								materialLagerobjekte.Rows.Add(dataRow);
							}
						}
					}
				}
			}

			// The returned table has no relations of its own. The caller links it to the other
			// tables.
			return materialLagerobjekte;
		}
		#endregion

	}
}
