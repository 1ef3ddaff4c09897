/*
 * Plans stock usage for a production order. Disponieren turns each eligible material or technology
 * position into a withdrawal suggestion with its open quantity, storage place and needed-by date.
 * It hands all suggestions to LagerplanungGenerator in one call and then moves the order to the
 * disponiert status. This runs in one database transaction that is committed at the end or rolled
 * back when processing fails. UpdateDisposition rewrites the due date of existing stock-planning
 * rows, and FindFapID and FindFap map a technology position ID to the order position carrying it.
 */
using Logistik;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Fertigungsaufträge.Disposition;
using PPS.Einrichtung;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.PPSUtils;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using System;
using System.Collections.Generic;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert
{
	public class AutoDispo
	{
		/// <summary>
		/// Aktualisiert die Lagerplanung des gespeicherten FAs nach einer Technologieänderung
		/// </summary>
		public static void UpdateDisposition(TechnologiePosition techPos, int faID, DateTime benötigtBis)
		{
			// Collects the MatZuOrdnungID of every material and every assembly position of the
			// technology position, because these are matched against matposid in lagerplanung.
			List<int> matZuOrdnIDList = new List<int>();

			foreach(MaterialPosition matPos in techPos.MaterialCollection)
			{
				matZuOrdnIDList.Add(matPos.MatZuOrdnungID);
			}

			foreach(BaugruppenPosition bgPos in techPos.BaugruppenCollection)
			{
				matZuOrdnIDList.Add(bgPos.MatZuOrdnungID);
			}

			// With no IDs the IN list would be empty, so no statement is sent; for IDs 5 and 7 the
			// condition becomes "matposid IN (5,7)".
			if (matZuOrdnIDList.Count > 0)
			{
				string sql = "UPDATE lagerplanung SET dateTermin = '" + DatabaseLibrary.DbTools.DateTimeToDBValue(benötigtBis) + "' " +
							 "WHERE fertigungsauftragid = " + faID.ToString() +
							 " AND matposid IN (" + matZuOrdnIDList[0].ToString();

				// The first ID is written above without a comma, so the loop starts at index 1 and
				// prefixes each later ID with a comma.
				for (int i = 1; i < matZuOrdnIDList.Count; i++)
				{
					sql += "," + matZuOrdnIDList[i].ToString(); 
				}
	
				sql += ")";

				User.Current.Datenbankverbindung.nonquery(sql);
			}		
		}

		/// <summary>
		/// Disposes all positions, with no parent form, and reserves the open quantities.
		/// </summary>
		public static bool Disponieren(Fertigungsauftrag auftrag)
		{
			return Disponieren(auftrag,null,null,true);
		}

		/// <summary>
		/// Disponiert die einzelnen Materialien / Baugruppen des FAs nachdem FIFO-Prizip...
		/// </summary>
		public static bool Disponieren(Fertigungsauftrag auftrag,
			FertigungsauftragPosition position,
			Form parent,
			bool mengenReservieren)
		{
			ProgressDialogAsync.StartProgressbar(
				parent,
				Sprachtools.Translate("Fertigungsauftrag {0} wird disponiert...",auftrag.VolleNummer));

			try
			{
				User.Current.Datenbankverbindung.BeginTransaction(); //dies schließt FAStatiChanger.. mit ein

				EntnahmevorschlagCollection evc = new EntnahmevorschlagCollection();

				List<TerminierterArbeitsgang> aglist = TerminierterArbeitsgang.GetTerminierteAGbyAuftrag(auftrag.ID);
				try 
				{
				// With position null every position is considered; otherwise only the position
				// whose ID matches.
				foreach (FertigungsauftragPosition pos in auftrag.GetAllePositionen())
				{
					if (position == null || position.ID == pos.ID)
					{
						// Positions without a target quantity produce no suggestion.
						if(pos.SollMenge == null)
							continue;
						if (pos.Typ == FAPositionsTyp.Material ||
							 pos.Typ == FAPositionsTyp.Technologie)
						{
							// Material under an operation that is 100 percent done or has the
							// finished status is skipped.
							if (pos.Typ == FAPositionsTyp.Material &&
								pos.OberPosition?.Typ == FAPositionsTyp.Arbeitsgang &&
								(pos.OberPosition.StatusProzent == 100 ||
								pos.OberPosition.Status == (int)ArbeitsgangStatus.Fertiggestellt))
								continue;

							// The needed-by date is the date part of the order's desired start
							// when FifoStartDate is set and a desired start exists. Otherwise it
							// is the start of the scheduled operation above the position. If
							// neither applies, it stays the default DateTime.
							DateTime startzeit = new DateTime();
							if (PPSEinrichtung.GetEinrichtung().FifoStartDate)
							{
								if (auftrag.WunschStart != null)
								{
									startzeit = auftrag.WunschStart.Date;
								}
							}
							else if (aglist.Count > 0)
							{
								if (pos.OberPosition != null)
									startzeit = TerminierterArbeitsgang.GetStartzeit(aglist, pos.OberPosition.ID);
							}
							// Positions without a material assignment are skipped.
							MatZuordnungBase mzb = FertigungsauftragUtils.GetMatZuordnungsBase(pos);
							if (mzb != null)
							{
								// Customer-supplied material is rejected for stock orders; the
								// exception lands in the catch below and rolls back all planning
								// done so far.
								if (mzb.IsKundenbeistellung && auftrag.Art == FertigungsauftragArt.Lagerauftrag)
									throw new ApplicationException(mzb.Artikel + ".\n\r" +
									                               Sprachtools.Translate("Kundenbeistellungen können nur innerhalb von Kundenaufträgen verwendet werden."));
								int varid = mzb.VariantenID;
								int lpid = mzb.LagerplatzIDVerifizieren();
								WertEinheit menge;
								// When reserving, the open quantity is the target minus the good
								// quantity, for example 10 minus 4 gives 6. Otherwise a
								// WertEinheit built only from the target's current unit is used.
								if (mengenReservieren)
								{
									menge = pos.SollMenge;
									if (pos.Gutmenge != null)
										menge -= pos.Gutmenge;
								}
								else
								{
									menge = new WertEinheit(pos.SollMenge.AktEinheit);
								}

								//um die Varianten und Seriennummerbeachten zu können muss hier die Varianten verwendet werden!!!
								Entnahmevorschlag ev = new Entnahmevorschlag(
									varid, 
									lpid, 
									pos.ID,
									menge, 
									mzb.MatZuOrdnungID);	

								ev.BenötigtBis_NONDB = startzeit;
								evc.Add(ev);
							}
						}
					}
				}
				// All suggestions are planned in a single call after the loop.
				LagerplanungGenerator.GenerateLagerplanungen(evc,
					auftrag,
					false);

				// Erstellt, Terminiert and Ausgesteuert orders move to Disponiert. Eingesteuert or
				// Abgeschlossen orders flagged for material correction keep their status and get
				// WunschStart set to EingesteuertAm. Any other status fails only for whole-order
				// runs; a single-position run still commits.
				if (auftrag.Status == FertigungsauftragStatus.Erstellt)
					FAStatiChanger.Erstellt2Disponiert(auftrag);
				else if (auftrag.Status == FertigungsauftragStatus.Terminiert)
					FAStatiChanger.Terminiert2Disponiert(auftrag);
				else if (auftrag.Status == FertigungsauftragStatus.Ausgesteuert)
					FAStatiChanger.Ausgesteuert2Disponiert(auftrag);
				else if (auftrag.MaterialEntnahmeKorrektrur &&
					(auftrag.Status == FertigungsauftragStatus.Eingesteuert ||
					auftrag.Status == FertigungsauftragStatus.Abgeschlossen))
				{
					auftrag.WunschStart = auftrag.EingesteuertAm;
					auftrag.Save();
				}
				else if (position == null)
					throw new ApplicationException(Sprachtools.Translate("Auftrag besitzt ungültigen Status zum Disponieren."));

				User.Current.Datenbankverbindung.Commit();
				ProgressDialogAsync.DisposeProgressbar();

				}
				catch (Exception err)
				{
				// The hint to try a manual disposition is left out when AutomatischAuslagernBeiBDE
				// is set. The error is shown to the user and the method returns false instead of
				// rethrowing.
				string hinweis = PPSEinrichtung.GetEinrichtung().AutomatischAuslagernBeiBDE ? "" :
					Sprachtools.Translate("Versuchen Sie eine manuelle Disposition.\r\n");
				ProgressDialogAsync.DisposeProgressbar();
				User.Current.Datenbankverbindung.Rollback();
				MessageBox.Show(ZephirBaseForm4.MainWindow,
					Sprachtools.Translate("Fehler beim automatischen Disponieren aufgetreten.\r\n{0}{1}",
					hinweis,
					err.Message),
					Sprachtools.Translate("Abbruch"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
					return false;
				}
			}
			finally
			{
				// Also closes the progress bar when an exception escapes the inner handler, for
				// example one raised while loading the scheduled operations.
				ProgressDialogAsync.DisposeProgressbar();
			}
			return true;
		}

		/// <summary>
		/// löst Technologie-IDs auf die des dazugehörigen FA auf
		/// </summary>
		public static int FindFapID(Fertigungsauftrag auftrag, int techPosID)
		{
			// Returns the first position whose TechPosID matches; if none matches, an exception is
			// thrown.
			foreach(FertigungsauftragPosition fap in auftrag.GetAllePositionen())
				if (techPosID == fap.TechPosID)
					return fap.ID;

			//die Exceptionmeldung soll verhindern, daß gedachte falsche IDs an den
			//Client geschickt werden und ganz andere Probs auslösen
			throw new Exception(Sprachtools.Translate("ID - Inkosistenzen zwischen Technologie und Auftrag."));
		}

		/// <summary>
		/// liefert die Fap zu einem Techpos
		/// </summary>
		public static FertigungsauftragPosition FindFap(Fertigungsauftrag auftrag, int techPosID)
		{
			// Same lookup as FindFapID, but it returns the position object instead of its ID.
			foreach(FertigungsauftragPosition fap in auftrag.GetAllePositionen())
				if (techPosID == fap.TechPosID)
					return fap;

			throw new Exception(Sprachtools.Translate("ID - Inkosistenzen zwischen Technologie und Auftrag."));
		}
	}
}
