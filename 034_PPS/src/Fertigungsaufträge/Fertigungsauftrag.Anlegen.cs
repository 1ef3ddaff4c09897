/*
 * Creates production orders and their sub-orders from a production proposal or an assembly
 * position, and answers lookups on order, scheduling and stock-planning tables.
 * CreateFertigungsauftrag checks the technology and quantities and lets the user confirm the
 * technology in a chooser dialog. It then builds the order with four static caches switched on,
 * saves it, offsets quantities on the main position and creates the sub-orders. CreateUnterauftrag
 * resolves the master technology by number with escaped SQL text and returns its order without
 * saving it. The static lookups read through User.Current.Datenbankverbindung, and
 * CreateVorkalkulation runs inside one transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;
using WaWi.Artikel.Artikelstamm;
using PPS.Planung.Kapazitätsplanung.Grobterminierung;
using PPS.Planung.Kapazitätsplanung;
using WaWi.Artikel.Lagerverwaltung;
using PPS.Ressourcen;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Geschäftspartner;

namespace PPS.Fertigungsaufträge
{
	public partial class Fertigungsauftrag : ILockableDatensatz, ICustomizedRecord, IFertigungsauftrag
	{
		#region einige wichtige Methoden, z.B. Erstellen eines Auftrags

		/// <summary>
		/// Erstellt einen Fertigungsauftrag und speichert ihn in die DB.
		/// </summary>
		/// <param name="BzColl">Belegzuordnungen, falls unter der Herstellung auch ein Belegzuordnungs-Beleg erstell werden soll</param>
		/// <param name="Pv">der Produktionsvorschlag</param>
		/// <returns>der erstellte Fertigungsauftrag</returns>
		public static Fertigungsauftrag CreateFertigungsauftrag(BelegZuordnungCollection BzColl, Produktionsvorschlag Pv, bool IsAngebot)
		{
			Fertigungsauftrag RetVal = null;
			// Passed to the chooser dialog. It turns false only when a copy of the default
			// variant's technology has already been made below.
			bool mustcopy = true;

			// Without a technology on the proposal, the base article's default variant technology
			// is used. It is accepted only for a non-default article whose technology has at least
			// one position; every other case throws.
			if (Pv.ProduzierteTechnologie == null)
			{
                PPS.Planung.Technologien.Technologie tempTechnologie = new PPS.Planung.Technologien.Technologie(Pv.Artikel.BasisArtikel.DefaultVariante.TechnologieID);

				if(!Pv.Artikel.IsDefault && tempTechnologie.Positioncollection.Count>0)
				{
					// The copy replaces the proposal's technology, so the certification check and
					// the dialog below work on the copy.
					Pv.ProduzierteTechnologie = tempTechnologie.CopyForAuftrag(Pv.Artikel);
					mustcopy = false;
				}
				else
				{
					throw new ApplicationException(Sprachtools.Translate("Der Artikel '{0}-{1}' hat keine Technologie.",Pv.Artikel.Nummer, Pv.Artikel.Bezeichnung));
				}
			}
			else if(Pv.ProduzierteTechnologie.Positioncollection.Count == 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Technologie '{0} - {1}' hat keine Positionen.\r\nFertigungsauftrag kann nicht erstellt werden.", Pv.ProduzierteTechnologie.TechnologieNummer, Pv.ProduzierteTechnologie.Bezeichnung));
			}

			// Runs on whichever technology the proposal now holds, whether supplied or copied.
			if(Pv.ProduzierteTechnologie.Status != PPS.Enumerations.TechnologieStatus.Zertifiziert)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Technologie zur Herstellung des Produktionsartikels ist nicht zertifiziert!"));
			}
               
			// Both quantities null throws. If only one is null, it becomes zero. A missing
			// Sollmenge takes the technology's lot-size unit, and a missing Zusatzmenge takes the
			// Sollmenge's current unit. Example: Sollmenge null and Zusatzmenge 5 give Sollmenge 0
			// in the lot-size unit.
			if(Pv.ProduzierendeMenge == null && Pv.ZusatzMenge == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Es muss wenigstens eine Menge für den zu fertigenden Auftrag angegeben werden!"));
			}
			else if(Pv.ProduzierendeMenge == null)
			{
				Pv.ProduzierendeMenge = new WertEinheit(0, Pv.ProduzierteTechnologie.Losgröße.AktEinheit);
			}
			else if(Pv.ZusatzMenge == null)
			{
				Pv.ZusatzMenge = new WertEinheit(0, Pv.ProduzierendeMenge.AktEinheit);
			}

			using(PPS.Planung.Technologien.Kalkulation.Controls.TechnologieChoozerDialog tcDialog = new PPS.Planung.Technologien.Kalkulation.Controls.TechnologieChoozerDialog(Pv.ProduzierteTechnologie,mustcopy))
			{
				// Any result other than OK deletes the dialog's technology and then aborts with
				// the cancel message. Nothing of the order has been built at that point.
				if(tcDialog.ShowDialog(ZephirBaseForm4.MainWindow) != DialogResult.OK)
				{
					tcDialog.Technologie.Delete();
					throw new ApplicationException(Sprachtools.S_Abbruch_durch_Benutzer);
				}

				// Saves the four static cache flags before switching them all on for the build.
				// The finally block restores them even when an exception escapes, so callers
				// elsewhere keep their own cache setting.
				bool tempCacheMat = Arbeitsgang.CacheDataFromDB_Arbeitsgänge;
				bool tempCacheArt = Artikel.CacheDataFromDB;
				bool tempCacheRes = RessourcenFactory.CacheDataFromDB;
				bool tempCacheLie = Lieferant.CacheDataFromDB_Lieferanten;

				Arbeitsgang.CacheDataFromDB_Arbeitsgänge = true;
				Artikel.CacheDataFromDB = true;
				RessourcenFactory.CacheDataFromDB = true;
				Lieferant.CacheDataFromDB_Lieferanten = true;

				try
				{
					Fertigungsauftrag auftrag = new Fertigungsauftrag();
					// This is the ID of the article master technology, not of the chosen
					// technology.
					auftrag.originalTechnologieID = Pv.Artikel.BasisArtikel.DefaultVariante.TechnologieID;
					auftrag.Technologie = tcDialog.Technologie;
					auftrag.Werkbereich = tcDialog.Technologie.Werkbereich;
					auftrag.WerkbereichID = tcDialog.Technologie.WerkbereichID;
					auftrag.RestriktiveBDE = tcDialog.Technologie.RestriktiveBDE;
					// Read from auftrag.Technologie, which the line above just set to the dialog's
					// technology.
					auftrag.AusschussStrategie = auftrag.Technologie.AusschussStrategie;
					auftrag.Sollmenge = Pv.ProduzierendeMenge;
					auftrag.Zusatzmenge = Pv.ZusatzMenge;
					auftrag.IstLieferterminFix = Pv.IstLieferfristFix;
					auftrag.bearbeiter = User.Current;
					auftrag.BelegZuordnungCollection = BzColl;
					auftrag.Druckoptionen = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().FAPrintOptions.ID;

					// This progress bar is always closed in the finally block below.
					ProgressDialogAsync.StartProgressbar(null, Sprachtools.Translate("Fertigungsauftrag {0} wird erstellt...", auftrag.VolleNummer));

					bool IsKundenAuftrag = false;

					// An order counts as a customer order as soon as one assignment has a nonzero
					// document number. An empty collection yields a stock order. BzColl must not
					// be null, because the foreach would throw.
					foreach(BelegZuordnung Bz in BzColl)
					{
						if(Bz.BelegNummer != 0)
						{
							IsKundenAuftrag = true;
							break;
						}
					}

					// Die Kurzbeschreibung und die Langbeschreibung sollen aus der "Artikel"-Technologie kommen
					if(auftrag.Technologie != null)
					{
						// Both descriptions are built as new objects from the proposal's
						// technology. They overwrite what the dialog's technology carried.
						auftrag.Technologie.LangBeschreibung = new MehrsprachenText(Pv.ProduzierteTechnologie.LangBeschreibung);
						auftrag.Technologie.KurzBeschreibung = new MehrsprachenText(Pv.ProduzierteTechnologie.KurzBeschreibung);
					}

					auftrag.Art = IsKundenAuftrag ? FertigungsauftragArt.Kundenauftrag : FertigungsauftragArt.Lagerauftrag;
					auftrag.WunschFertig = Pv.Lieferfrist;
					// Marks a top-level order. CreateUnterauftrag stores the parent order's ID
					// here instead.
					auftrag.parentFAID = -1;
					auftrag.Fertigungsauftragtyp = IsAngebot ? FertigungsauftragTyp.FeAngebot : FertigungsauftragTyp.FeAuftrag;
					// The technology is taken over before Save. Quantity offsetting on the main
					// position and sub-order creation follow the save.
					auftrag.TechnologieÜbernehmen();
					auftrag.Save(false,true,true,true);					
					auftrag.MengenVerrechnen(auftrag.HauptPosition, NUR_POSITIONEN_SPEICHERN);
					auftrag.CreateUnteraufträge(false,false);

					// The proposal receives the ID of the order that was just saved.
					Pv.FaID = auftrag.ID;
					RetVal = auftrag;
				}
				finally
				{
					ProgressDialogAsync.DisposeProgressbar();
					Arbeitsgang.CacheDataFromDB_Arbeitsgänge = tempCacheMat;
					Artikel.CacheDataFromDB = tempCacheArt;
					RessourcenFactory.CacheDataFromDB = tempCacheRes;
					Lieferant.CacheDataFromDB_Lieferanten = tempCacheLie;
				}
			}
			
			return RetVal;		
		}

		/// <summary>
		/// Erstellt einen Unterauftrag.
		/// </summary>
		/// <param name="ParentAuftragID">AuftragID von der zugehörenden Baugruppe</param>
		/// <param name="Fap">der Fertigungsauftragsposition die die Baugruppe enthält</param>
		/// <param name="Sollmenge">die gewünschte Sollmenge vom Unterauftrag</param>
		/// <param name="BgPos">Das Baugruppenobjekt, das mit der Baugruppe gleichzusetzen ist!</param>
		/// <returns>Ein erstellter Fertigungsauftrag</returns>
		public static Fertigungsauftrag CreateUnterauftrag(int ParentAuftragID, FertigungsauftragPosition Fap, decimal Sollmenge, BaugruppenPosition BgPos, bool BAusschussNachProduktionsmenge, int Typ)
		{
			// Invalid input returns null instead of throwing: a parent ID that fails IsValidID, or
			// a missing position or assembly.
			if(!DatensatzToolkit.IsValidID(ParentAuftragID) || Fap == null || BgPos == null)
			{
				return null;
			}

			int BgPosTechID = 0;

			// hole die Technologie für die Baugruppe
			string query = "SELECT TechnologieID FROM technologie t where KopieNummer=0 AND atechnologienummer='" + MaskiereSqlText(BgPos.Technologie.Nummer) + "'";

			// Looks up the master technology (KopieNummer 0) by the assembly technology's number,
			// escaped through MaskiereSqlText. Only the first row is used, and no row returns
			// null.
			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				if(reader.Read())
				{
					BgPosTechID = reader.GetNullsafeInt("TechnologieID");
				}
				else
				{
					return null;
				}
			}

			// Typ -1 means the parent order's type is read from the database. If the parent row is
			// missing, the type defaults to FeAuftrag.
			if(Typ == -1)
			{
				query = "SELECT bFertigungsauftragTyp FROM fertigungsauftrag WHERE auftragid =" + ParentAuftragID.ToString();

				using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
				{
					if(reader.Read())
					{
						Typ = reader.GetInt32("bFertigungsauftragTyp");
					}
					else
					{
						Typ = (int)FertigungsauftragTyp.FeAuftrag;
					}
				}
			}

			// jetzt wird neue Technologie in der DB erzeugt
			PPS.Planung.Technologien.Technologie t = null;
			// Starts as OK, so the paths that never open the dialog count as confirmed.
			DialogResult dlgres = DialogResult.OK;

			using(PPS.Planung.Technologien.Kalkulation.Controls.TechnologieChoozerDialog tcDialog = new PPS.Planung.Technologien.Kalkulation.Controls.TechnologieChoozerDialog(BgPos.Technologie))
			{
				// When the dialog or its messages must be shown, the progress bar is suspended
				// first so they are visible. Messages are shown even if the dialog itself is not.
				// Otherwise the technology is built directly without user interaction.
				if(tcDialog.MustShow || tcDialog.MustShowMessages())
				{
					ProgressDialogAsync.SuspendProgressbar();
					tcDialog.ShowMessages();

					if(tcDialog.MustShow)
					{
						dlgres = tcDialog.ShowDialog(ZephirBaseForm4.MainWindow);
					}
				}
				else
				{
					tcDialog.CreateTechnologieForFertigungsauftragFromKalkulationTreeView();
				}

				// On cancel, the technology is deleted and the suspended progress bar is disposed
				// before the abort exception is raised.
				if(dlgres != DialogResult.OK)
				{
					tcDialog.Technologie.Delete();
					ProgressDialogAsync.DisposeProgressbar();
					throw new ApplicationException(Sprachtools.S_Abbruch_durch_Benutzer);
				}

				t = tcDialog.Technologie;
			}

			Fertigungsauftrag Result = new Fertigungsauftrag();
			Result.originalTechnologieID = BgPosTechID;
			Result.Technologie = t;

			// The short description in the current client language is replaced by the assembly's
			// remark converted to RTF.
			Result.Technologie.KurzBeschreibung[User.Current.Mandant.SprachID] = Converter.ConvertTextToRtf(BgPos.Bemerkung);
			// true selects AbsoluteBottomUp, false selects SimpleBottomUp.
			Result.AusschussStrategie = (BAusschussNachProduktionsmenge ? PPS.Planung.AusschussStrategie.AbsoluteBottomUp : PPS.Planung.AusschussStrategie.SimpleBottomUp);
			// A nonzero Sollmenge is used in the unit of the position's SollMenge; zero falls back
			// to that SollMenge itself. Example: 12 becomes 12 in the position's unit.
			// MinSollmenge is always the position's quantity.
			Result.Sollmenge = (Sollmenge != 0 ? new WertEinheit(Sollmenge, Fap.SollMenge.AktEinheit) : Fap.SollMenge);
			Result.MinSollmenge = Fap.SollMenge;
			Result.Zusatzmenge = Fap.Zusatzmenge;
			Result.bearbeiter = WindowsControlLibrary.Benutzerverwaltung.User.Current;
			Result.Art = FertigungsauftragArt.Unterauftrag;
			// Both wished dates are set to now. The sub-order has no date from the caller.
			Result.WunschFertig = new ZephirDate(DateTime.Now);
			Result.WunschStart = new ZephirDate(DateTime.Now);
			Result.ParentMatPosID = BgPos.MatZuOrdnungID;
			Result.ParentFapID = Fap.ID;
			Result.parentFAID = ParentAuftragID;
			Result.Fertigungsauftragtyp = FertigungsauftragTyp.FeAuftrag;
			Result.TechnologieÜbernehmen();
			// The property reads FeAuftrag while the technology is taken over. Afterwards the
			// field receives the resolved Typ, and the returned object carries that value.
			Result.fertigungsauftragTyp = (WindowsControlLibrary.Interfaces.FertigungsauftragTyp)Typ;

			// The order is returned without calling Save in this method.
			return Result;		
		}

		/// <summary>
		/// Maskiert einen Wert für die Verwendung innerhalb eines SQL-Textliterals.
		/// </summary>
		private static string MaskiereSqlText(object Wert)
		{
			// Concatenating with "" turns null into an empty string. Backslashes are then doubled
			// and single quotes doubled. Example: A'B\C becomes A''B\\C.
			return ("" + Wert).Replace("\\", "\\\\").Replace("'", "''");
		}

		/// <summary>
		/// Erstellt die Vorkalkulation.
		/// </summary>
		/// <param name="Auftrag">FA das zu kalkulieren ist</param>
		/// <param name="ReturnValue">Error, falls die Berechnung fehlschlägt, sonst Warnung, falls die Berechnung dennoch funktionierte.</param>
		/// <returns>Boolean für Erfolg.</returns>
		public static bool CreateVorkalkulation(Fertigungsauftrag Auftrag, ref string ReturnValue)
		{
			try
			{
				int id = Auftrag.VorkalkulationID;

				// Everything after BeginTransaction is undone on any exception, including a null
				// calculation. In that case ReturnValue gets the exception message and the method
				// returns false.
				User.Current.Datenbankverbindung.BeginTransaction();
				System.Text.StringBuilder warnings = new System.Text.StringBuilder();

				// Calculates over MengeGesamt with the order's technology. Warnings are collected
				// in the builder.
				PPS.Planung.Technologien.Kalkulation.Kalkulation aKalku = PPS.Planung.Technologien.Kalkulation.KalkulationForm.CreateKalkulation(Auftrag, Auftrag.MengeGesamt, Auftrag.Technologie, Auftrag.AusschussNachProduktionsmenge, warnings);

				if(aKalku != null)
				{
					// Marks the new calculation as current for its technology and stores its ID on
					// the order. The order itself is not saved here.
					PPS.Planung.Technologien.Kalkulation.Kalkulation.SetAktuelleKalkulation(aKalku.ID, aKalku.AktuelleTechnologie.ID);
					Auftrag.VorkalkulationID = aKalku.ID;
				}
				else
				{
					throw new Exception(warnings.ToString());
				}

				// On success ReturnValue holds the collected warnings, which may be empty.
				ReturnValue = warnings.ToString();
				User.Current.Datenbankverbindung.Commit();
				return true;
			}
			catch(Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				ReturnValue = ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Überprüft ob der Auftrag eingesteuert werden kann oder nicht.
		/// </summary>
		/// <returns>Leerstring, falls eine Auftrag eingesteuert werden kann; ansonsten ein Verlaufsprotokoll.</returns>
		public string EinsteuernPreCheck()
		{
			// Checks run in order, and the first failing one returns its message. Offers, a
			// missing technology, a technology without operations and any status outside the four
			// listed are rejected.
			if(this.Fertigungsauftragtyp == FertigungsauftragTyp.FeAngebot)
			{
				return Sprachtools.Translate("{0} ist ein Fertigungsangebot! Angebote können nicht eingesteuert werden.", this.VolleNummer);
			}

			if(Technologie == null)
			{
				return Sprachtools.Translate("Dem Fertigungsauftrag {0} ist keine Technologie zugewiesen.\r\nEinsteuern abgebrochen.", this.VolleNummer);
			}

			if(Technologie.Positioncollection.Count == 0)
			{
				return Sprachtools.Translate("Dem Fertigungsauftrag {0} sind keine Arbeitsgänge zugewiesen.\r\nEinsteuern abgebrochen.", this.VolleNummer);
			}

			if(Status != FertigungsauftragStatus.Disponiert &&
				Status != FertigungsauftragStatus.Ausgesteuert &&
				Status != FertigungsauftragStatus.Terminiert &&
				Status != FertigungsauftragStatus.Erstellt)
			{
				return Sprachtools.Translate("Der Auftrag {0} muss im Status 'disponiert', 'terminiert', 'erstellt' oder 'ausgesteuert' sein.\r\nEinsteuern abgebrochen.", this.VolleNummer);
			}

			return "";
		}

		#endregion

		public static WertEinheit EntnommeneMenge(Fertigungsauftrag Auftrag, MaterialPosition MatPos)
		{
			// Returns null when either argument is null. Otherwise the sum starts at zero in the
			// article's PPS unit.
			WertEinheit PosEntnom = null;

			if(Auftrag != null && MatPos != null)
			{
				PosEntnom = new WertEinheit(0.0M, MatPos.Artikel.BasisArtikel.PPSEinheit);

				// Covers only completed withdrawals for this order whose position belongs to the
				// material position's technology position.
				string query = "SELECT e.fpMenge as fpMenge, e.fpMengeWE as fpMengeWE " +
				"FROM EntnahmeEinlagerungZuo e JOIN FertigungsauftragsPosition p ON e.PositionID = p.PositionID " +
				"WHERE e.bDurchgefuehrt=1 AND e.bEntnahme=1 AND e.AuftragID=" + Auftrag.ID.ToString() + " AND " +
				"(SELECT TechPosID FROM FertigungsauftragsPosition f WHERE f.PositionID=p.PositionID LIMIT 1) =" + MatPos.TechPosID.ToString();

				using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query, null))
				{
					while(reader.Read())
					{
						//hier werden auch Artikel mit einem anderen dim ausgeschlossen!
						if(!reader.IsDBNull("fpMenge"))
						{
							WertEinheit temp = WE.GetWertEinheit(reader, "fpMenge");

							// Rows with a null quantity, or a unit category different from the
							// sum's, are skipped. Example: two matching rows of 2 and 3 give 5.
							if(temp.AktEinheit.Kategorie == PosEntnom.AktEinheit.Kategorie)
							{
								PosEntnom = PosEntnom+temp;
							}
						}
					}
				}
			}

			return PosEntnom;
		}
		
		/// <summary>
		/// Findet im Fertigungsprozess zuständige Position für die übergebene Major Zuordnung (zB.: Baugruppenposition).
		/// </summary>
		/// <param name="Mp">Baugruppenposition, für die man die übergeordnete FAP finden will</param>
		/// <param name="Positionen">ArrayList mit Fertigungsauftragspositionen, Pflicht !</param>
		/// <returns>FertigungsauftragPosition, ansonsten Throws!</returns>
		public static FertigungsauftragPosition FindMatBgFapByMatPos(MatZuordnungBase Mp, ArrayList Positionen)
		{          
			// Returns the first position that meets all of these: not the main position; type
			// Material or Technologie; an assignment ID equal to the given one or 0; and both
			// technology position and article variant matching. No match throws. Every list item
			// must be a FertigungsauftragPosition, or the foreach cast throws.
			foreach(FertigungsauftragPosition Fap in Positionen)
			{               
				if((Fap.Typ == FAPositionsTyp.Material || Fap.Typ == FAPositionsTyp.Technologie) && !Fap.IstHauptPosition)
				{					
					if(Fap.TechPosMatZuordnungID == Mp.MatZuOrdnungID || Fap.TechPosMatZuordnungID == 0)
					{												
						if(Fap.TechPosID == Mp.TechPosID && Fap.WaWiArtikel.ID == Mp.VariantenID)
						{
							return Fap;
						}
					}
				}
			}

			throw new ApplicationException(Sprachtools.Translate("Es wurde keine Fertigungsauftragposition zu dem übergebenen MatZuordnungsBase - Objekt gefunden!"));
		}
		

		/// <summary>
		/// Sucht im Produktionsprozess nach bereits vorab generierten Fertigungsaufträgen (noch nicht bearbeitet!).
		/// </summary>
		/// <param name="OriginalTechnologieID">ID der Technologie aus dem Artikelstamm</param>		
		/// <returns>Liste von gefundenen Fertigungsaufträgen, nie NULL</returns>
		public static ArrayList GetErstellteFertigungsaufträge(int OriginalTechnologieID)
		{
			DB_Connection conn = User.Current.Datenbankverbindung;

			// An empty list, never null, when nothing matches.
			ArrayList erstellteAufträge = new ArrayList();

			string query = "";

			query += "SELECT f.AuftragID, f.fpSollmenge, f.fpSollmengeWE, f.fpZusatzMenge, f.fpZusatzmengeWE, f.aAuftragnummer, f.eArt as Art ";
			query += "FROM fertigungsauftrag f ";
			// Only orders still in status Erstellt that were created from the given master
			// technology.
			query += "WHERE f.eStatus = " + ((int)FertigungsauftragStatus.Erstellt).ToString() + " and f.OriginaltechnologieID = " + OriginalTechnologieID.ToString();

			using(IDataReaderEx reader = conn.getResultReaderEx(query))
			{				
				while(reader.Read())
				{
					// Each row becomes a display object holding type, ID, number and both
					// quantities.
					FeAuftragAnzeige Fea = new FeAuftragAnzeige();
					Fea.Art = FertigungsauftragArt.GetByID(reader.GetInt32("Art"));
					Fea.AuftragID = reader.GetInt32("AuftragID");
					Fea.AuftragNr = reader.GetString("aAuftragnummer");
					Fea.Sollmenge = WE.GetWertEinheit(reader, "fpSollmenge");
					Fea.ZusatzMenge = WE.GetWertEinheit(reader, "fpZusatzmenge");
					
					erstellteAufträge.Add(Fea);
				}				
			}

			return erstellteAufträge;
		}
		
		/// <summary>
		/// Ermittelt die volle Nummer aus der DB.
		/// </summary>
		/// <param name="FaID">ID aus der DB</param>
		/// <returns>string, ansonsten Leerstring</returns>
		public static string GetFEAVolleNummer(int FaID)
		{
			// Stays empty when no order has that ID.
			string volleNummer = "";

			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT aAuftragNummer,eArt FROM fertigungsauftrag WHERE AuftragID=" + FaID.ToString()))
			{				
				if(reader.Read())
				{
					// The type's abbreviation, a space, then the order number. Example:
					// abbreviation X and number 1001 give "X 1001".
					volleNummer = FertigungsauftragArt.GetByID(reader.GetInt32("eArt")).Kürzel + " " + reader.GetString("aAuftragNummer");
				}			
			}

			return volleNummer;
		}
		
		/// <summary>
		/// Holt die zugehörige ID zum Fertigungsauftrag.
		/// <remarks>Notwendig für Terminierung</remarks>
		/// </summary>
		/// <param name="FaNummer">Fertigungsauftragsnummer</param>
		/// <returns>int</returns>
		public static int GetFertigungsauftragID(int FaNummer)
		{
			// The number is compared as text, and only the first row is read. Returns 0 when no
			// order has that number.
			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT AuftragID FROM fertigungsauftrag WHERE aAuftragnummer='" + FaNummer.ToString() + "'"))
			{				
				if(reader.Read())
				{
					return reader.GetInt32("AuftragID");
				}			
			}

			return 0;
		}

		/// <summary>
		/// Diese Methode gibt den frühesten Starttermin und den spätesten Endtermin der Ressourcenbelegungen der Fertigungsaufträge zurück.
		/// </summary>
		/// <param name="Faids">Die Fertigungsaufträge Id's.</param>
		/// <returns>Frühesten Starttermin und spätesten Endtermin als Zeile.</returns>
		public static IList GetFrühstVonSpätBis(IList<int> Faids)
		{
			string condition = "(";

			// Builds an IN list and then drops the trailing comma. Example: [3, 7] gives "(3,7,"
			// then "(3,7" then "(3,7)".
			foreach(int item in Faids)
			{
				condition += item.ToString() + ",";
			}

			condition = condition.Substring(0, condition.Length-1);
			condition += ")";

			string query = "SELECT MIN(DateVon),MAX(DateBis) FROM Ressourcenbelegung rb WHERE feauid IN "+condition;

			// One row holding the earliest start and the latest end over all resource bookings of
			// those orders.
			IList abgabeLagerplätze = User.Current.Datenbankverbindung.getSingleRow(query, new Parameter[] { });
		
			return abgabeLagerplätze;
		}

		/// <summary>
		/// Hole die korrespondierende Grobterminierungsposition zur Fertigungsauftragsposition.
		/// </summary>
		/// <param name="Fap">ein Fertigungsauftragsposition nicht null</param>
		/// <returns><see cref="grobterminierungPosition"/></returns>
		public static grobterminierungPosition getGrobterminierungPosition(FertigungsauftragPosition Fap, Fertigungsauftrag Fa)
		{
			// Only the position is checked for null. The query needs both the order ID and the
			// position ID.
			if(Fap == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Fertigungsauftragsposition darf nicht NULL sein."));
			}

			string query = "SELECT gtPositionid " +
				"FROM grobterminierungposition " +
				"WHERE auftragid = " + Fa.ID.ToString() + " AND  fapid=" + Fap.ID.ToString();

			using(DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query, null))
			{
				if(reader.Read())
				{
					// Only the first matching row is used. No row returns null.
					return new grobterminierungPosition(reader.GetInt32("gtPositionid"));
				}
			}

			return null;
		}

		/// <summary>
		/// Hole die korrespondierende Kapazitätsterminierungsposition zur Fertigungsauftragsposition.
		/// </summary>
		/// <param name="Fap">ein Fertigungsauftragsposition nicht null</param>
		/// <returns><see cref="kwTerminierungPosition"/></returns>
		public static kwTerminierungPosition GetKwTerminungPositionen(FertigungsauftragPosition Fap)
		{
			// A null position raises NullReferenceException with a message. The lookup uses the
			// position ID alone.
			if(Fap == null)
			{
				throw new NullReferenceException(Sprachtools.Translate("Fertigungsauftragsposition darf nicht NULL sein."));
			}

			string query = "SELECT kwPositionID " +
				"FROM kwterminierungposition " +
				"WHERE fapID=" + Fap.ID.ToString();

			using(DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query, null))
			{
				if(reader.Read())
				{
					// Only the first matching row is used. No row returns null.
					return new kwTerminierungPosition(reader.GetInt32("kwPositionID"));
				}
			}

			return null;
		}

		/// <summary>
		/// Gibt eine List<T> der Lagerplanung eines Fertigungsauftrags zurück.
		/// </summary>
		/// <param name="Auftrag">Fertigungsauftrag</param>
		/// <param name="Artikel">Artikel des FAs</param>
		/// <returns>List aus Lagerplanung</returns>
		public static List<Lagerplanung> GetLagerPlanung(Fertigungsauftrag Auftrag, Artikel Artikel)
		{
			try
			{
				List<Lagerplanung> list = new List<Lagerplanung>();
				// A null argument returns an empty list. Otherwise there is one entry per planning
				// for this order and variant.
				if(Auftrag != null && Artikel != null)
				{
					string query = "SELECT LagerplanungID FROM lagerplanung WHERE FertigungsAuftragID=" + Auftrag.ID.ToString() + " AND VariantenID=" + Artikel.VariantenID.ToString();

					using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
					{
						while(reader.Read())
						{
							list.Add(new Lagerplanung(reader.GetInt32(0)));
						}
					}
				}

				return list;
			}
			catch
			{
				// Rethrows unchanged, so exceptions reach the caller as they were.
				throw;
			}
		}

		/// <summary>
		/// Gibt eine List<T> von Lagerplanung für Reservierungen zurück.
		/// </summary>
		/// <param name="Artikel">Der Artikel</param>
		/// <returns>List<Lagerplanung></returns>
		public static List<Lagerplanung> GetLagerPlanung(Artikel Artikel, LagerBereich Lb, bool NachStartDatumSortieren)
		{
			try
			{
				List<Lagerplanung> list = new List<Lagerplanung>();
				// A null article returns an empty list. Only plannings of the reservation type for
				// the variant are returned.
				if(Artikel != null)
				{
					string query = "";
					if(NachStartDatumSortieren)
					{
						query += "SELECT lagerplanungID FROM (";
						query += "SELECT ";
						// The start date is the order's wished start, else its dispatch date, else
						// its creation date, else the planning's own date. Because of the left
						// join, plannings without an order fall back to the planning's own date.
						query += "IF (fa.datewunschstart IS NULL, IF (fa.dateeingesteuert IS NULL, IF (fa.dateangelegt IS NULL, lp.datetermin, fa.dateangelegt), fa.dateeingesteuert), fa.dateWunschstart) AS dateStart, ";
						query += "lp.lagerplanungid ";
						query += "FROM lagerplanung lp ";
						query += "LEFT JOIN Fertigungsauftrag fa ON lp.FertigungsauftragID = fa.AuftragID";
						//Hier prüfe ich , ob der Lagerbereich mitgegeben wurde oder nicht.
						if(Lb != null)
						{
							// With a storage area given, only plannings on storage places in that
							// area remain.
							query += " JOIN lagerplatz lplatz ON lplatz.lagerplatzid=lp.lagerplatzid AND lplatz.lagerbereichID=" + Lb.ID.ToString();
						}
						query += " WHERE lp.VariantenID=" + Artikel.VariantenID.ToString() + " AND lp.ePlanungstyp=" + LagerplanungsTyp.Reserviert.ID.ToString();
						// Ties on the start date are ordered by planning ID, so the order is
						// stable.
						query += ") AS tabelle ORDER BY dateStart ASC, lagerplanungID ASC";
					}
					else
					{
						query += "SELECT lp.LagerplanungID FROM Lagerplanung lp";
						//Hier prüfe ich , ob der Lagerbereich mitgegeben wurde oder nicht.
						if(Lb != null)
						{
							query += " JOIN lagerplatz lplatz ON lplatz.lagerplatzid=lp.lagerplatzid AND lplatz.lagerbereichID=" + Lb.ID.ToString();
						}
						query += " WHERE lp.VariantenID=" + Artikel.VariantenID.ToString() + " AND lp.ePlanungstyp=" + LagerplanungsTyp.Reserviert.ID.ToString();
						// Without start-date sorting, plannings are ordered by their own date,
						// then by ID.
						query += " ORDER BY lp.dateTermin ASC, lp.LagerplanungID ASC";
					}

					using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
					{
						while(reader.Read())
						{
							// This overload loads through Lagerplanung.Load, unlike the
							// constructor used in the other one.
							list.Add(Lagerplanung.Load(reader.GetInt32(0)));
						}
					}
				}
				return list;
			}
			catch
			{
				throw;
			}
		}
	}
}
