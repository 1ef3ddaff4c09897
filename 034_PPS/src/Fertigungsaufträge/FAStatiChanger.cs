/*
 * Moves an order between the statuses Erstellt, Terminiert, Disponiert, Eingesteuert, Ausgesteuert
 * and Abgeschlossen. Every public transition checks the current status, throws an
 * ApplicationException with a translated message if it does not match, sets the new status and
 * saves. Entering Eingesteuert also writes a stock planning record of type Produziert for the
 * still open quantity and stamps EingesteuertAm with database time, and it can walk down the
 * sub-orders, picking the right transition from each sub-order's status. Leaving Eingesteuert
 * deletes those planning records again, and closing also clears material reservations through the
 * technology tree and unplans capacity.
 */
using System;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using PPS.Fertigungsaufträge.BDE;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Holds only static methods and no state, so every call works solely on the order passed in
	/// and what it loads from the database.
	/// </summary>
	public class FAStatiChanger
	{
		/// <summary>
		/// Changes only the status and does not touch any stock planning.
		/// </summary>
		public static void Erstellt2Terminiert(Fertigungsauftrag fa)
		{
			if ( fa.Status != FertigungsauftragStatus.Erstellt )
				throw new ApplicationException( Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status."));

            fa.Status = FertigungsauftragStatus.Terminiert;
            fa.Save();
		}

		public static void Terminiert2Disponiert(Fertigungsauftrag fa)
		{
			if ( fa.Status != FertigungsauftragStatus.Terminiert )
				throw new ApplicationException( Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status."));

            fa.Status = FertigungsauftragStatus.Disponiert;
			fa.Save();
		}

		/// <summary>
		/// Skips Terminiert, so the order goes straight from Erstellt to Disponiert.
		/// </summary>
		public static void Erstellt2Disponiert(Fertigungsauftrag fa)
		{
			if ( fa.Status != FertigungsauftragStatus.Erstellt )
				throw new ApplicationException( Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status."));

            fa.Status = FertigungsauftragStatus.Disponiert;
			fa.Save();
		}

		/// <summary>
		/// Always returns true; a wrong status shows up as an exception instead. With unteraufträge
		/// set, the flag is passed on to each sub-call, so the whole sub-order tree is handled. A
		/// sub-order already in Eingesteuert or Abgeschlossen is left as it is, and nothing below
		/// it is visited.
		/// </summary>
		public static bool Erstellt2Eingesteuert(Fertigungsauftrag fa, bool unteraufträge)
		{
			if(fa.Status != FertigungsauftragStatus.Erstellt)
				throw new ApplicationException( Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status."));
			
			// The status is set before the planning record is written, and Save runs only after
			// the first cache call, so all three changes go to the database in that one Save.
			fa.Status = FertigungsauftragStatus.Eingesteuert;
			artikelInProduktionSetzen(fa);
            // Uses the database connection's clock rather than the local machine's, so the
            // timestamps of different clients agree.
            fa.EingesteuertAm = User.Current.Datenbankverbindung.GetDateTime();
			fa.CachenEigenleistungen(true, unteraufträge);
			fa.Save();
			if(unteraufträge)
			{
				foreach(Fertigungsauftrag UnterAuftrag in fa.UnterAufträge)
				{
					if(UnterAuftrag.Status == FertigungsauftragStatus.Ausgesteuert)
						FAStatiChanger.Ausgesteuert2Eingesteuert(UnterAuftrag, unteraufträge);
					else if(UnterAuftrag.Status == FertigungsauftragStatus.Erstellt)
						FAStatiChanger.Erstellt2Eingesteuert(UnterAuftrag, unteraufträge);
					else if(UnterAuftrag.Status == FertigungsauftragStatus.Terminiert)
						FAStatiChanger.Terminiert2Eingesteuert(UnterAuftrag, unteraufträge);
					else if(UnterAuftrag.Status == FertigungsauftragStatus.Disponiert)
						FAStatiChanger.Disponiert2Eingesteuert(UnterAuftrag, unteraufträge);
				}
			}
			// This second cache call runs after the sub-orders changed, with the same arguments
			// as in the sibling transitions.
			fa.CachenEigenleistungen(false, unteraufträge);
			return true;
		}
		
		/// <summary>
		/// Works the same way as Erstellt2Eingesteuert and differs only in the status it requires.
		/// </summary>
		public static bool Terminiert2Eingesteuert(Fertigungsauftrag fa, bool unteraufträge)
		{
			if(fa.Status != FertigungsauftragStatus.Terminiert)
				throw new ApplicationException( Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status."));
			
			fa.Status = FertigungsauftragStatus.Eingesteuert;
			artikelInProduktionSetzen(fa);
            fa.EingesteuertAm = User.Current.Datenbankverbindung.GetDateTime();
			fa.CachenEigenleistungen(true, unteraufträge);
			fa.Save();
			if(unteraufträge)
			{
				foreach(Fertigungsauftrag UnterAuftrag in fa.UnterAufträge)
				{
					if(UnterAuftrag.Status == FertigungsauftragStatus.Ausgesteuert)
						FAStatiChanger.Ausgesteuert2Eingesteuert(UnterAuftrag, unteraufträge);
					else if(UnterAuftrag.Status == FertigungsauftragStatus.Erstellt)
						FAStatiChanger.Erstellt2Eingesteuert(UnterAuftrag, unteraufträge);
					else if(UnterAuftrag.Status == FertigungsauftragStatus.Terminiert)
						FAStatiChanger.Terminiert2Eingesteuert(UnterAuftrag, unteraufträge);
					else if(UnterAuftrag.Status == FertigungsauftragStatus.Disponiert)
						FAStatiChanger.Disponiert2Eingesteuert(UnterAuftrag, unteraufträge);
				}
			}
			fa.CachenEigenleistungen(false, unteraufträge);
			return true;
		}

		/// <summary>
		/// Works the same way as Erstellt2Eingesteuert and differs only in the status it requires.
		/// </summary>
		public static bool Disponiert2Eingesteuert(Fertigungsauftrag fa, bool unteraufträge)
		{
			if(fa.Status != FertigungsauftragStatus.Disponiert)
				throw new ApplicationException( Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status."));
			
			fa.Status = FertigungsauftragStatus.Eingesteuert;
			artikelInProduktionSetzen(fa);
            fa.EingesteuertAm = User.Current.Datenbankverbindung.GetDateTime();
			fa.CachenEigenleistungen(true, unteraufträge);
			fa.Save();
			if(unteraufträge)
			{
				foreach(Fertigungsauftrag UnterAuftrag in fa.UnterAufträge)
				{
					if(UnterAuftrag.Status == FertigungsauftragStatus.Ausgesteuert)
						FAStatiChanger.Ausgesteuert2Eingesteuert(UnterAuftrag, unteraufträge);
					else if(UnterAuftrag.Status == FertigungsauftragStatus.Erstellt)
						FAStatiChanger.Erstellt2Eingesteuert(UnterAuftrag, unteraufträge);
					else if(UnterAuftrag.Status == FertigungsauftragStatus.Terminiert)
						FAStatiChanger.Terminiert2Eingesteuert(UnterAuftrag, unteraufträge);
					else if(UnterAuftrag.Status == FertigungsauftragStatus.Disponiert)
						FAStatiChanger.Disponiert2Eingesteuert(UnterAuftrag, unteraufträge);
				}
			}
			fa.CachenEigenleistungen(false, unteraufträge);
			return true;
		}

		/// <summary>
		/// Only sub-orders that are Eingesteuert are stepped down. A sub-order in any other status
		/// is skipped, together with everything below it.
		/// </summary>
		public static void Eingesteuert2Ausgesteuert(Fertigungsauftrag fa, bool UFAussteuern)
		{
			if(fa.Status != FertigungsauftragStatus.Eingesteuert)
				throw new ApplicationException( Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status."));
			
			fa.Status = FertigungsauftragStatus.Ausgesteuert;
			// Removes the Produziert planning records created when the order entered Eingesteuert.
			artikelInProduktionRücksetzen(fa);			
			fa.Save();
			if(UFAussteuern)
			{
				foreach(Fertigungsauftrag UnterAuftrag in fa.UnterAufträge)
				{
					if(UnterAuftrag.Status == FertigungsauftragStatus.Eingesteuert)
						FAStatiChanger.Eingesteuert2Ausgesteuert(UnterAuftrag, UFAussteuern);
				}
			}
		}

		/// <summary>
		/// Unlike the other ways into Eingesteuert, this one does not call CachenEigenleistungen
		/// and does not return a value.
		/// </summary>
		public static void Ausgesteuert2Eingesteuert(Fertigungsauftrag fa, bool unteraufträge)
		{
			if(fa.Status != FertigungsauftragStatus.Ausgesteuert)
				throw new ApplicationException( Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status."));
			
			fa.Status = FertigungsauftragStatus.Eingesteuert;
			artikelInProduktionSetzen(fa);
            fa.EingesteuertAm = User.Current.Datenbankverbindung.GetDateTime();
            fa.Save();
			if(unteraufträge)
			{
				foreach(Fertigungsauftrag UnterAuftrag in fa.UnterAufträge)
				{
					if(UnterAuftrag.Status == FertigungsauftragStatus.Ausgesteuert)
						FAStatiChanger.Ausgesteuert2Eingesteuert(UnterAuftrag, unteraufträge);
					else if(UnterAuftrag.Status == FertigungsauftragStatus.Erstellt)
						FAStatiChanger.Erstellt2Eingesteuert(UnterAuftrag, unteraufträge);
					else if(UnterAuftrag.Status == FertigungsauftragStatus.Terminiert)
						FAStatiChanger.Terminiert2Eingesteuert(UnterAuftrag, unteraufträge);
					else if(UnterAuftrag.Status == FertigungsauftragStatus.Disponiert)
						FAStatiChanger.Disponiert2Eingesteuert(UnterAuftrag, unteraufträge);
				}
			}
		}

		/// <summary>
		/// The error message names both the actual and the required status. Time recordings are
		/// ended first. Save runs last, so if any step throws, the new status stays in memory only
		/// and is not stored.
		/// </summary>
		public static void Eingesteuert2Abgeschlossen(Fertigungsauftrag fa)
		{
			if(fa.Status != FertigungsauftragStatus.Eingesteuert)
				throw new ApplicationException( Sprachtools.Translate("Der Auftrag hat den Status {0}. Er muss aber den Status {1} haben.", 
					fa.Status.Bezeichnung, FertigungsauftragStatus.Eingesteuert.Bezeichnung));
			
			Zeiterfassung.ZeiterfassungenBeenden(fa);
			
			fa.Status = FertigungsauftragStatus.Abgeschlossen;
			artikelInProduktionRücksetzen(fa);
			ReservierungRücksetzen(fa, fa.Technologie);
			// Capacity unplanning runs only for this order; no sub-orders are closed here.
			PPS.Planung.Kapazitätsplanung.Einplanung.Ausplaner.Ausplanen(false, fa);
            fa.Save();
        }

        /// <summary>
        /// Public shortcut that clears the reservations of the order's own technology.
        /// </summary>
        public static void ReservierungRücksetzen(Fertigungsauftrag fa)
        {
            ReservierungRücksetzen(fa, fa.Technologie);
        }

        /// <summary>
        /// Goes back to Terminiert only if the order's Terminiert flag is set. For example, a
        /// Disponiert order whose flag is false ends up Erstellt.
        /// </summary>
        public static void Disponiert2Terminiert(Fertigungsauftrag fa)
		{
			if ( fa.Status != FertigungsauftragStatus.Disponiert )
                throw new ApplicationException( Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status."));

            if (!fa.Terminiert)
            {
                fa.Status = FertigungsauftragStatus.Erstellt;
            }
            else
            {
                fa.Status = FertigungsauftragStatus.Terminiert;
            }
            fa.Save();
        }

		public static void Terminiert2Erstellt(Fertigungsauftrag fa)
		{
			if ( fa.Status != FertigungsauftragStatus.Terminiert )
				throw new ApplicationException( Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status."));

            fa.Status = FertigungsauftragStatus.Erstellt;
            fa.Save();
		}

		/// <summary>
		/// Writes one Produziert planning record that announces the open quantity of the produced
		/// variant as incoming stock.
		/// </summary>
		private static void artikelInProduktionSetzen(Fertigungsauftrag fa)
		{
			WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung lp;
			lp = new Lagerplanung(WaWi.Artikel.Lagerverwaltung.Lagerplanung.LagerplanungsTyp.Produziert);
			lp.Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(fa.Technologie.Variante.ID);
			BasisArtikel ba = lp.Artikel.BasisArtikel;
            // A storage location is set only for articles with stock keeping. It uses the
            // article's default store, or the setup's standard store if the article has none.
            if (ba.Bestandführung)
            {
                lp.LagerPlatz = LagerManager.GetLagerPlatz(ba.DefaultLager == null ?
                    LagerEinrichtung.GetEinrichtung().Standardlager.ID :
                        ba.DefaultLager.ID);
            }
			// The total quantity is converted to the PPS unit and then to the sales unit, so the
			// planning record is in the unit the article's stock uses.
			decimal mengeGesamt = ba.PpsEinheitZuVkEinheit(fa.MengeGesamt.Convert(ba.PPSEinheit).Wert);
			
			FertigungsauftragPosition hauptpos = fa.HauptPosition;
			
			// Subtracts what the main position has already stored. For example, a total of 10 with
			// 4 already stored gives a planned quantity of 6, after the same unit conversions.
			if((hauptpos != null) && (hauptpos.Eingelagert.Wert > decimal.Zero))
			{
				mengeGesamt -= ba.PpsEinheitZuVkEinheit(hauptpos.Eingelagert.Convert(ba.PPSEinheit).Wert);
			}
			
			// If the order has no earliest finish date, the current database time is used as the
			// date.
			lp.Termin      = fa.FruehestensFertigAm == null ? User.Current.Datenbankverbindung.GetDateTime() : fa.FruehestensFertigAm.Date;
			lp.Priorität   = 100;
			lp.Menge       = mengeGesamt;
			lp.FertigungsauftragID = fa.ID;
			lp.Belegnummer = fa.VolleNummer;
			lp.Save();
		}

		/// <summary>
		/// Deletes every planning record whose variant is the main position's article and whose
		/// order ID is this order's. Nothing happens when there is no main position or it has no
		/// article.
		/// </summary>
		public static void artikelInProduktionRücksetzen(Fertigungsauftrag fa)
		{
			if(fa.HauptPosition != null && fa.HauptPosition.WaWiArtikel != null)
			{
				DataReaderEx dre;
				dre = User.Current.Datenbankverbindung.getResultReaderEx("SELECT LagerplanungID FROM lagerplanung WHERE VariantenID=" + fa.HauptPosition.WaWiArtikel.VariantenID.ToString() + " AND FertigungsAuftragID=" + fa.ID.ToString());
				try
				{
					while(dre.Read())
					{
						Lagerplanung lp = new Lagerplanung(dre.GetInt32(0));
						if(lp != null)
							lp.Delete(LagerplanungsTyp.Produziert);
					}
				}
				finally
				{
					// The reader is disposed in finally, so it is released even if a delete throws
					// partway through the loop.
					if(dre != null)
						dre.Dispose();
				}
			}
		}
        
        /// <summary>
        /// Walks the technology depth first. For each position it deletes the planning records of
        /// its material articles and of its assembly variants, then repeats the walk for each
        /// assembly's own technology, so nested assemblies at any depth are cleared for this order.
        /// </summary>
        private static void ReservierungRücksetzen(Fertigungsauftrag auftrag, 
			PPS.Planung.Technologien.Technologie technologie)
        {
			foreach(PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition pos in technologie.Positioncollection)
			{
				foreach(PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition matPos in pos.MaterialCollection)
				{
					WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung.DeleteMultipleDatasets(
						Fertigungsauftrag.GetLagerPlanung(auftrag, matPos.Artikel));
				}

				foreach(PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition bgPos in pos.BaugruppenCollection)
				{
					WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung.DeleteMultipleDatasets(
						Fertigungsauftrag.GetLagerPlanung(auftrag, bgPos.Technologie.Variante));

					ReservierungRücksetzen(auftrag, bgPos.Technologie);
				}
			}
        }

		/// <summary>
		/// Leaves Ausgesteuert without touching planning records, because they were already deleted
		/// when the order left Eingesteuert.
		/// </summary>
		public static void Ausgesteuert2Terminiert(Fertigungsauftrag fa)
		{
			if ( fa.Status != FertigungsauftragStatus.Ausgesteuert )
				throw new ApplicationException( Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status."));

            fa.Status = FertigungsauftragStatus.Terminiert;
            fa.Save();
		}

		/// <summary>
		/// Like Ausgesteuert2Terminiert, this changes only the status and saves.
		/// </summary>
		public static void Ausgesteuert2Disponiert(Fertigungsauftrag fa)
		{
			if ( fa.Status != FertigungsauftragStatus.Ausgesteuert )
				throw new ApplicationException( Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status."));

            fa.Status = FertigungsauftragStatus.Disponiert;
            fa.Save();
		}
	}
}
