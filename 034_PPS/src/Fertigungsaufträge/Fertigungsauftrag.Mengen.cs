/*
 * Works out and passes on production quantities for a production order, and manages the sub-orders
 * that supply its assembly positions. LagerBestandPrüfenUndUnterauftragErstellen compares each
 * assembly position's required quantity with the stock on hand. If the user confirms, it creates a
 * sub-order for the shortfall. Both MengenVerrechnen overloads first recompute the order's own
 * quantities. They then walk every non-main Technologie position and resize, delete or create
 * sub-orders, calling themselves on each sub-order so that a change moves down the whole order
 * tree. Load reads the order row with its delivery dates and then loads the positions.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Microsoft.VisualBasic;
using PPS.Einrichtung;
using PPS.Planung.Arbeitsgänge;
using PPS.PPSUtils;
using PPS.Ressourcen;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
namespace PPS.Fertigungsaufträge
{
	public partial class Fertigungsauftrag : ILockableDatensatz, IDatensatz, ICustomizedRecord, IFertigungsauftrag, IDatabaseRow
	{
		/// <summary>
		/// Diese Funktion prüft für jede Position des Hauptarbeitsgangs, wie viel Artikel auf Lager sind. 
		/// Der fehlende Rest, muss als Unterauftrag produziert werden.
		/// </summary>
		public void LagerBestandPrüfenUndUnterauftragErstellen()
		{
			// Only the direct positions of the main position are checked here, not deeper levels.
			// A shortfall is offered only for positions that do not yet have a sub-order.
			foreach (FertigungsauftragPosition fertigungsauftragPosition in this.HauptPosition.GetPositionen())
			{
				PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition techPosition = fertigungsauftragPosition.TechPosition;
				if (fertigungsauftragPosition.Typ == FAPositionsTyp.Technologie && techPosition != null)
				{
					foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition baugruppenPosition in techPosition.BaugruppenCollection)
					{
						// The assembly entry must belong to the same article variant as the
						// position and must allow purchasing. Otherwise no stock check is made for
						// it.
						if (fertigungsauftragPosition.WaWiArtikel != null && baugruppenPosition.VariantenID == fertigungsauftragPosition.WaWiArtikel.VariantenID && baugruppenPosition.CanEinkauf)
						{
							LagerPlatz lagerPlatz = null;
							// Skipping positions that already have a sub-order keeps repeated
							// calls from creating a second sub-order for the same position.
							if (this.GetUnterAuftrag(fertigungsauftragPosition) == null)
							{
								// The storage place is chosen in a fixed order. The assembly
								// entry's own place comes first, then the article's default place,
								// then the global standard place. Only the first choice is also
								// written back to the position.
								if (baugruppenPosition.LagerplatzID != 0)
								{
									lagerPlatz = LagerManager.GetLagerPlatz(baugruppenPosition.LagerplatzID);
									fertigungsauftragPosition.Lagerplatz = lagerPlatz;
								}
								else if (fertigungsauftragPosition.WaWiArtikel.DefaultLager != null)
								{
									lagerPlatz = fertigungsauftragPosition.WaWiArtikel.DefaultLager;
								}
								else
								{
									lagerPlatz = LagerEinrichtung.GetEinrichtung().Standardlager;
								}
								// The planning entries for this article and position are loaded
								// first and then passed into the availability query.
								List<Lagerplanung> list = Lagerplanung.LoadLagerplanungen(fertigungsauftragPosition.WaWiArtikel.ID, fertigungsauftragPosition.ID);
								Artikel artikel = new Artikel(fertigungsauftragPosition.WaWiArtikel.BasisArtikel, fertigungsauftragPosition.WaWiArtikel.ID);
								// Availability is evaluated at the database server's current time,
								// not at the client clock.
								decimal num = Lagerplanung.VerfügbarerLagerbestandAnDatum(fertigungsauftragPosition.WaWiArtikel.ID, lagerPlatz, this.dbConn.GetDateTime(), 0, true, list, null, true, true, true, true);
								// The shortfall is the target quantity minus the available stock,
								// capped at the target quantity. Example: a target of 10 with 4
								// available gives 6. With -2 available the raw value is 12, which
								// is capped to 10.
								decimal d = fertigungsauftragPosition.SollMenge.Wert - num;
								d = ((d > fertigungsauftragPosition.SollMenge.Wert) ? fertigungsauftragPosition.SollMenge.Wert : d);
								// A zero or negative shortfall means stock is enough, so no dialog
								// is shown.
								if (d > 0m)
								{
									string message = Sprachtools.Translate("Die Menge von \"{0}\" im Lager: {1} reicht für die Produktion nicht aus.{2}Möchten Sie die Differenz {3} {4} produzieren?", artikel.Bezeichnung, lagerPlatz.FullName, Environment.NewLine, d.ToString("n2"), fertigungsauftragPosition.SollMenge.AktEinheit.ToString());
									using (PruefBestandDlg pruefBestandDlg = new PruefBestandDlg(lagerPlatz, message, d, fertigungsauftragPosition))
									{
										// The dialog receives the proposed shortfall. The
										// sub-order is then created with the dialog's bedarf
										// value, so the quantity the user confirms in the dialog
										// is the one used, not necessarily d.
										if (pruefBestandDlg.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK)
										{
											// The position's MengeEF is set to the full target
											// quantity before the sub-order is created from it.
											fertigungsauftragPosition.MengeEF = fertigungsauftragPosition.SollMenge;
											Fertigungsauftrag fertigungsauftrag = CreateUnterauftrag(this.ID, fertigungsauftragPosition, pruefBestandDlg.bedarf, baugruppenPosition, this.AusschussNachProduktionsmenge, (int)fertigungsauftragTyp);
											if (fertigungsauftrag != null)
											{
												// A new sub-order takes the print options from the
												// PPS setup. It is saved before its quantities are
												// computed, and then its own sub-orders are created.
												fertigungsauftrag.Druckoptionen = PPSEinrichtung.GetEinrichtung().FAPrintOptions.ID;
												fertigungsauftrag.Save();
												fertigungsauftrag.MengenVerrechnen(fertigungsauftrag.HauptPosition, Fertigungsauftrag.NUR_POSITIONEN_SPEICHERN);
												fertigungsauftrag.CreateUnteraufträge(false, false);
												// Once the new sub-order and its own sub-orders
												// exist, this order's unterAufträge list is emptied
												// in place.
												if (this.unterAufträge != null)
												{
													this.unterAufträge.RemoveRange(0, this.unterAufträge.Count);
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		public void LeaveEditmode()
		{
			// The row version leaves edit mode only when the order was not loaded by an edit form.
			// The technology leaves edit mode whenever it is set.
			if (this.rowVersionInfo != null && !inEditFormGeladen)
			{
				this.rowVersionInfo.LeaveEditmode();
			}
			if (this.Technologie != null)
			{
				this.Technologie.LeaveEditmode(false);
			}
		}

		/// <summary>
		/// Drops the stored earlier states of materials, assemblies, resources and work steps.
		/// </summary>
		private void LeereÄnderungsHistory()
		{
			this.oldMat = null;
			this.oldBau = null;
			this.oldRes = null;
			this.oldAG = null;
		}

		/// <summary>
		/// Returns false at the first material sub-position that has no supplier or whose article
		/// has no storage variants. In that case Message names that sub-position. Otherwise it
		/// returns true and Message stays empty.
		/// </summary>
		public bool LieferantenUndLagerÜberprüfen(out string Message)
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(FAPositionsTyp.Material);
			arrayList.Add(FAPositionsTyp.Arbeitsgang);
			Message = "";
			foreach (FertigungsauftragPosition fertigungsauftragPosition in this.GetAllePositionen(arrayList))
			{
				// Work-step positions are always checked. Material positions are checked only when
				// their MengeFF is not zero.
				if (fertigungsauftragPosition.Typ == FAPositionsTyp.Arbeitsgang || fertigungsauftragPosition.MengeFF.Wert != 0.0m)
				{
					foreach (FertigungsauftragPosition fertigungsauftragPosition2 in fertigungsauftragPosition.UnterPositionen)
					{
						if (fertigungsauftragPosition2.Typ == FAPositionsTyp.Material)
						{
							if (fertigungsauftragPosition2.Lieferant == null)
							{
								Message = "Bitte geben Sie einen Lieferanten für " + fertigungsauftragPosition2.Bezeichnung + " an.";
								return false;
							}
							if (fertigungsauftragPosition2.Typ != FAPositionsTyp.Arbeitsgang && fertigungsauftragPosition2.WaWiArtikel.LagerVarianten.Count == 0)
							{
								Message = "Bitte legen Sie einen Lagerbereich für " + fertigungsauftragPosition2.Bezeichnung + " an.";
								return false;
							}
						}
					}
				}
			}
			return true;
		}

		private void Load(bool IsDBID)
		{
			// Builds one query that LEFT JOINs the order with its document assignments, purchase
			// documents and order positions. The MIN aggregates with GROUP BY AuftragID reduce
			// this to a single row per order, even when several purchase documents are assigned.
			string text = "SELECT f.*, min(IF(e.BelegTyp=" + (-2147483646).ToString() + " OR e.BelegTyp=" + (-2147483639).ToString();
			text = text + " OR e.BelegTyp=" + (-2147483637).ToString() + ",bap.dateLieferfrist, e.datefaellig)) as dateLieferfrist1, min(bap.dateFaellig2) as dateLieferfrist2 ";
			text += "FROM Fertigungsauftrag f ";
			text += "LEFT JOIN FeAuftragBelegzuordnung fabz ON fabz.FeAuftragID = f.AuftragID ";
			text += "Left JOIN einkaufbeleg e ON e.belegid=fabz.wawibelegid ";
			text += "LEFT JOIN BestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID = fabz.BestellungArtikelPositionenID ";
			text += "WHERE ";
			// With IsDBID the order is looked up by its database ID. Without it, the lookup uses
			// the order number, so the matching field must be set before Load is called.
			text = ((!IsDBID) ? (text + "f.aAuftragNummer=" + AuftragNummer.ToString()) : (text + "f.AuftragID=" + ID.ToString()));
			text += " GROUP BY f.AuftragID";
			using (IDataReaderEx dataReaderEx = this.dbConn.getResultReaderEx(text, null))
			{
				// An order that does not exist raises an exception instead of leaving the object
				// half-filled.
				if (!dataReaderEx.Read())
				{
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Fertigungsauftrag konnte nicht gefunden werden!"));
				}
				this.auftragID = dataReaderEx.GetInt32("AuftragID");
				this.werkbereichID = dataReaderEx.GetNullsafeInt("WerkbereichID");
				this.technologieID = dataReaderEx.GetInt32("TechnologieID");
				this.originalTechnologieID = dataReaderEx.GetNullsafeInt("OriginalTechnologieID");
				this.Sollmenge = WE.GetWertEinheit(dataReaderEx, "fpSollmenge");
				this.Zusatzmenge = WE.GetWertEinheit(dataReaderEx, "fpZusatzmenge");
				this.eArt = FertigungsauftragArt.GetByID(dataReaderEx.GetInt32("eArt"));
				this.eStatus = FertigungsauftragStatus.GetByID(dataReaderEx.GetInt32("eStatus"));
				this.auftragNummer = dataReaderEx.GetInt32("aAuftragNummer");
				this.dateAngelegt = dataReaderEx.GetZephirDate("dateAngelegt");
				this.dateEinzusteuernBis = dataReaderEx.GetZephirDate("dateEinzusteuernBis");
				this.dateEingesteuert = dataReaderEx.GetZephirDate("dateEingesteuert");
				this.dateFruehester = dataReaderEx.GetZephirDate("dateFruehester");
				this.dateSpaetester = dataReaderEx.GetZephirDate("dateSpaetester");
				this.dateWunschStart = dataReaderEx.GetZephirDate("dateWunschStart");
				this.dateWunschFertig = dataReaderEx.GetZephirDate("dateWunschFertig");
				this.dateFertiggestellt = dataReaderEx.GetZephirDate("dateFertiggestellt");
				this.bLohnschein = dataReaderEx.GetBoolean("bLohnschein");
				this.bMaterialschein = dataReaderEx.GetBoolean("bMaterialschein");
				this.bKooperation = dataReaderEx.GetBoolean("bKooperation");
				this.bDurchlauf = dataReaderEx.GetBoolean("bDurchlauf");
				this.bPackanweisung = dataReaderEx.GetBoolean("bPackanweisung");
				this.parentFAID = dataReaderEx.GetNullsafeInt("root");
				this.left = dataReaderEx.GetInt32("lft");
				this.right = dataReaderEx.GetInt32("rgt");
				this.bArchiv = dataReaderEx.GetBoolean("bArchiv");
				this.bMuster = dataReaderEx.GetBoolean("bMuster");
				this.bLieferTerminFix = dataReaderEx.GetBoolean("bFix");
				this.fertigungsauftragTyp = (FertigungsauftragTyp)dataReaderEx.GetInt32("bFertigungsauftragTyp");
				this.zeichnungsNummer = dataReaderEx.GetString("aZeichnungsNummer");
				this.vorkalkulationID = dataReaderEx.GetNullsafeInt("vorkalkulationID");
				this.langtextID = dataReaderEx.GetNullsafeInt("LangtextID");
				this.AusschussStrategie = PPS.Planung.AusschussStrategie.GetByID(dataReaderEx.GetInt32("eAusschussStrategie"));
				this.MinSollmenge = WE.GetWertEinheit(dataReaderEx, "fpMinSollmenge");
				this.ParentMatPosID = dataReaderEx.GetNullsafeInt("ParentFAPID");
				this.ParentFapID = dataReaderEx.GetNullsafeInt("ParentFAP");
				this.version = dataReaderEx.GetString("aVersion");
				this.dateVersionVon = dataReaderEx.GetZephirDate("dateVersionVon");
				this.bez2 = dataReaderEx.GetNullsafeString("aBez2");
				this.iOptionen = dataReaderEx.GetInt32("Optionen");
				this.restriktiveBDE = dataReaderEx.GetBoolean("bRestriktiveBDE");
				this.mAusschuss = WE.GetWertEinheit(dataReaderEx, Fenvito.Dal.Schema.Tables.Fertigungsauftrag.fpAusschuss.ColumnName);
				// The two computed deadline columns are used differently by order type. For normal
				// orders, the first becomes the offer deadline and the second the delivery
				// deadline. For other types, the first is the delivery deadline.
				if (this.fertigungsauftragTyp == FertigungsauftragTyp.normal)
				{
					this.dateAngebotsfrist = dataReaderEx.GetZephirDate("dateLieferfrist1");
					this.dateLieferfrist = dataReaderEx.GetZephirDate("dateLieferfrist2");
				}
				else
				{
					this.dateLieferfrist = dataReaderEx.GetZephirDate("dateLieferfrist1");
				}
				this.langText = new MehrsprachenText(this.langtextID);
				this.bearbeiter = new User(this.user, dataReaderEx.GetInt32("Bearbeiter"));
				this.erstelltVonID = dataReaderEx.GetInt32("ErstelltVon");
				this.iDruckoption = dataReaderEx.GetInt32("xDruckoption");
			}
			// Positions are loaded only after the reader has been disposed, so the order's own row
			// is fully read first.
			this.PositionenLaden();
		}

		/// <summary>
		/// Joins year, month, day, hour, minute and second with hyphens and no zero padding. For
		/// example, month 3 is written as "3", not "03".
		/// </summary>
		public string MakeDBDateString(DateTime Zeit)
		{
			return Zeit.Year.ToString() + "-" + Zeit.Month.ToString() + "-" + Zeit.Day.ToString() + "-" + Zeit.Hour.ToString() + "-" + Zeit.Minute.ToString() + "-" + Zeit.Second.ToString();
		}

		/// <summary>
		/// Only the direct sub-positions of the main position are searched for the work step. The
		/// first one with a matching ID handles the withdrawal.
		/// </summary>
		public string MaterialentnahmeNachholen(int FapAGID, int Matposid, WertEinheit EntnahmeMenge)
		{
			foreach (FertigungsauftragPosition fertigungsauftragPosition in this.HauptPosition.UnterPositionen)
			{
				if (fertigungsauftragPosition.ID == FapAGID)
				{
					return fertigungsauftragPosition.MaterialentnahmeNachholen(Matposid, EntnahmeMenge);
				}
			}
			// When no work step matches, no exception is thrown. An error text prefixed with the
			// order's full number is returned instead, so callers have to check the returned
			// string.
			return this.VolleNummer + ": " + Sprachtools.Translate("interner Fehler: Arbeitsgang nicht gefunden");
		}

		public void MengenVerrechnen(FertigungsauftragPosition FapParent, int SaveArt)
		{
			// The previous IsLoading value is kept and restored in finally, so nested calls on
			// sub-orders do not leave the flag changed for the caller.
			bool isLoading = this.IsLoading;
			try
			{
				this.IsLoading = true;
				// Database caching for work steps, articles and resources stays on during the
				// recalculation. On every exit, including after an exception, it is set back to
				// false.
				Arbeitsgang.CacheDataFromDB_Arbeitsgänge = true;
				Artikel.CacheDataFromDB = true;
				RessourcenFactory.CacheDataFromDB = true;
				// Positions are saved inside the internal calculation unless SaveArt is
				// NICHT_SPEICHERN.
				this.MengenVerrechnenIntern(FapParent, SaveArt != Fertigungsauftrag.NICHT_SPEICHERN);

				#region neue Positionen und Mengen berechnen für Unteraufträge
				foreach (FertigungsauftragPosition fertigungsauftragPosition in this.GetAllePositionen())
				{
					// Only non-main Technologie positions can own a sub-order, so all other
					// positions are skipped.
					if (!fertigungsauftragPosition.IstHauptPosition && fertigungsauftragPosition.Typ == FAPositionsTyp.Technologie)
					{
						var unterFaMengenvergl = this.GetUnterAuftrag(fertigungsauftragPosition);
						// A hidden position loses its existing sub-order completely.
						if (unterFaMengenvergl != null && fertigungsauftragPosition.IsHidden)
						{
							this.DeleteUnteraufträge(unterFaMengenvergl, fertigungsauftragPosition);
							this.ResetUnteraufträge();
						}
						else
						{

							// Sub-orders that are already released (Eingesteuert) keep their
							// quantities. This overload also skips sub-orders that have no main
							// position.
							if (unterFaMengenvergl != null && unterFaMengenvergl.Status != FertigungsauftragStatus.Eingesteuert && unterFaMengenvergl.HauptPosition != null)
							{
								if (unterFaMengenvergl.HauptPosition != null)
								{
									// The sub-order's main position takes the parent position's
									// MengeEF as its target and its MengeEF. Its MengeFF is reset
									// to zero in the parent position's unit.
									unterFaMengenvergl.HauptPosition.SollMenge = fertigungsauftragPosition.MengeEF;
									unterFaMengenvergl.HauptPosition.MengeEF = fertigungsauftragPosition.MengeEF;
									unterFaMengenvergl.HauptPosition.MengeFF = new WertEinheit(0.0m, fertigungsauftragPosition.SollMenge.AktEinheit);
								}
								unterFaMengenvergl.Sollmenge = fertigungsauftragPosition.MengeEF;
								unterFaMengenvergl.MinSollmenge = fertigungsauftragPosition.MengeEF; // Wenn es sich um einen UA handelt, gibt es keine Mindestmenge.
								// Recursing here carries the new quantity down through all deeper
								// sub-orders with the same SaveArt.
								unterFaMengenvergl.MengenVerrechnen(unterFaMengenvergl.HauptPosition, SaveArt);
								// The sub-order must be finished when the parent order wants to
								// start.
								unterFaMengenvergl.WunschFertig = this.WunschStart;
								unterFaMengenvergl.TechnologieGeändertWarnung = this.vorkalkulation != null;
								// If recomputing leaves the sub-order with a zero target, it is
								// deleted instead of saved.
								if (unterFaMengenvergl.Sollmenge.Wert == 0.0m)
								{
									this.DeleteUnteraufträge(unterFaMengenvergl, fertigungsauftragPosition);
									this.ResetUnteraufträge();
								}
								else
								{
									// Here any mode other than NICHT_SPEICHERN saves the
									// sub-order. The other overload saves it only with
									// POSITIONEN_UND_UA_SPEICHERN.
									if (SaveArt != Fertigungsauftrag.NICHT_SPEICHERN)
									{
										unterFaMengenvergl.Save();
									}
								}
							}
							// A missing sub-order is created only when the position actually needs
							// a quantity from own production.
							if (unterFaMengenvergl == null && fertigungsauftragPosition.MengeEF.Wert != 0.0m)
							{
								PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition baugruppenPosition = null;
								// The first assembly entry whose technology matches the position's
								// component is used. If none matches, null is passed on to
								// CreateUnterauftrag.
								foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition baugruppenPosition2 in fertigungsauftragPosition.TechPosition.BaugruppenCollection)
								{
									if (fertigungsauftragPosition.KomponentenID == baugruppenPosition2.TechnologieID)
									{
										baugruppenPosition = baugruppenPosition2;
										break;
									}
								}
								Fertigungsauftrag fertigungsauftrag = CreateUnterauftrag(ID, fertigungsauftragPosition, fertigungsauftragPosition.MengeEF.Wert, baugruppenPosition, AusschussNachProduktionsmenge, (int)fertigungsauftragTyp);
								if (fertigungsauftrag != null)
								{
									fertigungsauftrag.Druckoptionen = PPSEinrichtung.GetEinrichtung().FAPrintOptions.ID;
									fertigungsauftrag.Save();
									// The new sub-order is recomputed with the caller's SaveArt,
									// and the same creation steps then follow as in the stock
									// check.
									fertigungsauftrag.MengenVerrechnen(fertigungsauftrag.HauptPosition, SaveArt);
									fertigungsauftrag.CreateUnteraufträge(false, false);
									if (unterAufträge != null)
									{
										unterAufträge.RemoveRange(0, unterAufträge.Count);
									}
								}
							}
						}
					}
				}
				#endregion
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				this.IsLoading = isLoading;
				RessourcenFactory.CacheDataFromDB = false;
				Artikel.CacheDataFromDB = false;
				Arbeitsgang.CacheDataFromDB_Arbeitsgänge = false;
			}
		}

		/// <summary>
		/// Sets the target and extra quantities and recomputes all target quantities backwards
		/// through FertigungsauftragsMatrix. Sub-orders are then handled as in the other overload,
		/// recursing with the position's MengeEF as the new target.
		/// </summary>
		public void MengenVerrechnen(int SaveArt, WertEinheit WeSollMenge, WertEinheit WeZusatzMenge, bool BAusschussNachProduktionsmenge)
		{
			bool isLoading = this.IsLoading;
			try
			{
				this.IsLoading = true;
				this.AusschussNachProduktionsmenge = BAusschussNachProduktionsmenge;
				// A null target quantity becomes an empty WertEinheit, so Sollmenge is never null
				// afterwards.
				if (WeSollMenge == null)
				{
					WeSollMenge = new WertEinheit();
				}
				this.Sollmenge = WeSollMenge;
				if (this.vorkalkulation != null)
				{
					// Adding zero leaves the value unchanged but still runs the property's getter
					// and setter.
					this.vorkalkulation.FaktorFremdleistung += 0m;
				}
				#region Zusatzmenge setzen
				// Setzen der Zusätzlichen Menge.
				if (WeZusatzMenge != null)
				{
					// A supplied extra quantity always wins. When none is given, an existing one
					// is kept, and only a missing one becomes zero in the target quantity's unit.
					this.Zusatzmenge = WeZusatzMenge;
				}
				// Das wäre eigentlich nicht nötig, wird aber dennoch von der Form nicht richtig gesetzt.
				else if (this.Zusatzmenge == null)
				{
					this.Zusatzmenge = new WertEinheit(0m, this.Sollmenge.AktEinheit);
				}
				#endregion
				
				FertigungsauftragsMatrix fertigungsauftragsMatrix = new FertigungsauftragsMatrix(this);
				// The backward calculation writes results to the database unless SaveArt is
				// NICHT_SPEICHERN, and it honours the scrap-based-on-output setting.
				fertigungsauftragsMatrix.BerechneSollMengenRückwärts(SaveArt != Fertigungsauftrag.NICHT_SPEICHERN, this.AusschussNachProduktionsmenge);
				 
				#region neue Positionen und Mengen berechnen für Unteraufträge
				foreach (FertigungsauftragPosition fertigungsauftragPosition in this.GetAllePositionen())
				{
					if (!fertigungsauftragPosition.IstHauptPosition && fertigungsauftragPosition.Typ == FAPositionsTyp.Technologie)
					{
						var unterFaMengenvergl = this.GetUnterAuftrag(fertigungsauftragPosition);
						if (unterFaMengenvergl != null && fertigungsauftragPosition.IsHidden)
						{
							this.DeleteUnteraufträge(unterFaMengenvergl, fertigungsauftragPosition);
							this.ResetUnteraufträge();
						}
						else
						{

							// Unlike the other overload, this one does not require the sub-order
							// to have a main position before updating it.
							if (unterFaMengenvergl != null && unterFaMengenvergl.Status != FertigungsauftragStatus.Eingesteuert)
							{
								if (unterFaMengenvergl.HauptPosition != null)
								{
									unterFaMengenvergl.HauptPosition.SollMenge = fertigungsauftragPosition.MengeEF;
									unterFaMengenvergl.HauptPosition.MengeEF = fertigungsauftragPosition.MengeEF;
									unterFaMengenvergl.HauptPosition.MengeFF = new WertEinheit(0.0m, fertigungsauftragPosition.SollMenge.AktEinheit);
								}
								unterFaMengenvergl.Sollmenge = fertigungsauftragPosition.MengeEF;
								unterFaMengenvergl.MinSollmenge = fertigungsauftragPosition.MengeEF; // Wenn es sich um einen UA handelt, gibt es keine Mindestmenge.
								// The recursive call passes null as the extra quantity, so the
								// sub-order keeps its own Zusatzmenge or gets zero if it has none.
								unterFaMengenvergl.MengenVerrechnen(SaveArt, fertigungsauftragPosition.MengeEF, null, BAusschussNachProduktionsmenge);
								unterFaMengenvergl.WunschFertig = this.WunschStart;
								unterFaMengenvergl.TechnologieGeändertWarnung = this.vorkalkulation != null;
								if (unterFaMengenvergl.Sollmenge.Wert == 0.0m)
								{
									this.DeleteUnteraufträge(unterFaMengenvergl, fertigungsauftragPosition);
									this.ResetUnteraufträge();
								}
								else
								{
									// Existing sub-orders are saved only when SaveArt asks to save
									// sub-orders too.
									if (SaveArt == POSITIONEN_UND_UA_SPEICHERN)
									{
										unterFaMengenvergl.Save();
									}
								}
							}
							if (unterFaMengenvergl == null && fertigungsauftragPosition.MengeEF.Wert != 0.0m)
							{
								PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition baugruppenPosition = null;
								foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition baugruppenPosition2 in fertigungsauftragPosition.TechPosition.BaugruppenCollection)
								{
									if (fertigungsauftragPosition.KomponentenID == baugruppenPosition2.TechnologieID)
									{
										baugruppenPosition = baugruppenPosition2;
										break;
									}
								}
								Fertigungsauftrag fertigungsauftrag = CreateUnterauftrag(ID, fertigungsauftragPosition, fertigungsauftragPosition.MengeEF.Wert, baugruppenPosition, this.AusschussNachProduktionsmenge, (int)this.fertigungsauftragTyp);
								if (fertigungsauftrag != null)
								{
									fertigungsauftrag.Druckoptionen = PPSEinrichtung.GetEinrichtung().FAPrintOptions.ID;
									fertigungsauftrag.Save();
									// A newly created sub-order is always recomputed with
									// NUR_POSITIONEN_SPEICHERN and its own quantities, whatever
									// SaveArt the caller passed.
									fertigungsauftrag.MengenVerrechnen(Fertigungsauftrag.NUR_POSITIONEN_SPEICHERN, fertigungsauftrag.Sollmenge, fertigungsauftrag.Zusatzmenge, fertigungsauftrag.AusschussNachProduktionsmenge);
									fertigungsauftrag.CreateUnteraufträge(false, false);
									if (this.unterAufträge != null)
									{
										this.unterAufträge.RemoveRange(0, this.unterAufträge.Count);
									}
								}
							}
						}
					}
				}
				#endregion
			}
			finally
			{
				// Unlike the other overload, the cache flags are not touched here, and only
				// IsLoading is restored.
				this.IsLoading = isLoading;
			}
		}
	}
}
