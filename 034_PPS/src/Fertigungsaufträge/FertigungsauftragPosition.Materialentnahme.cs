using System;
using WindowsControlLibrary.LaufendeNummern;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Fertigungsaufträge.Lagerverwaltung;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;

using WindowsControlLibrary.ZephirEinrichtung;
using PPS.Einrichtung;
using System.Windows.Forms;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Technologien;
using static PPS.Fertigungsaufträge.FAStatiChanger;

namespace PPS.Fertigungsaufträge
{
	public partial class FertigungsauftragPosition: ILockableDatensatz, IFertigungsauftragPosition, IFertigungsauftragPositionLight, IFertigungsauftragPositionWCL
	{
		#region public-Functions

#region Load

		/// <summary>
		/// Writes the booked quantities, times and costs of this position in one update. Each
		/// quantity is stored as a value column plus a unit column.
		/// </summary>
		public void SaveMengen()
		{
			Parameter[] dbParams = new Parameter[] 
			{
					new Parameter("eStatus", this.Status),
					new Parameter("fpIstMenge", this.IstMenge.Wert),
					new Parameter("fpIstMengeWE", this.IstMenge.AktEinheit),
					new Parameter("fpNacharbeit", this.Nacharbeit.Wert),
					new Parameter("fpNacharbeitWE", this.Nacharbeit.AktEinheit),
					new Parameter("fpAusschuss", this.Ausschuss.Wert),
					new Parameter("fpAusschussWE", this.Ausschuss.AktEinheit),
					new Parameter("AusschussgrundID", DB_Connection.NullsafeInt(this.AusschussgrundID)),
					new Parameter("fpMehrarbeit", this.Mehrarbeit.Wert),
					new Parameter("fpMehrarbeitWE", this.Mehrarbeit.AktEinheit),
					new Parameter("fpIstZeit", this.IstZeit.Wert),
					new Parameter("fpIstZeitWE", this.IstZeit.AktEinheit),
					new Parameter("fpIstzeitMaschine", this.IstZeitMaschine.Wert),
					new Parameter("fpIstzeitMaschineWE", this.IstZeitMaschine.AktEinheit),
					new Parameter("fpRuestzeitIst", this.RüstzeitIst.Wert),
					new Parameter("fpRuestzeitIstWE", this.RüstzeitIst.AktEinheit),
					new Parameter("fpIstKosten", this.IstKosten),
					new Parameter("aPositionsNummer", this.aPositionsNummer),
					new Parameter("fpFortschritt", this.Fortschritt)
					
			};

			try
			{
				this.dbConn.UpdateValues("FertigungsauftragsPosition", "PositionID=" + this.ID.ToString(), dbParams);
			}
			catch(Exception)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Sichern der Mengen der FertigungsauftragsPosition: '{0}'.", new object[] { this.PositionsNummer} ));
			}
			finally
			{
				if(!this.IstHauptPosition && this.Typ == FAPositionsTyp.Arbeitsgang)
				{
					// This runs in finally, so the parent is saved even when this update failed.
					// Since the parent saves its own parent the same way, the save climbs up to
					// the main position. The parent's actual times are the sums of its work steps'.
					OberPosition.IstZeitenSummieren();
					OberPosition.SaveMengen();
				}
			}
		}

		/// <summary>
		/// Setzt die Ist-Zeiten auf die Summen der Ist-Zeiten der Arbeitsgänge (wie MengenVerrechnenIntern die Soll-Zeiten).
		/// </summary>
		private void IstZeitenSummieren()
		{
			WertEinheit rüstzeit = new WertEinheit(0, RüstzeitIst.AktEinheit), zeit = new WertEinheit(0, IstZeit.AktEinheit), maschine = new WertEinheit(0, IstZeitMaschine.AktEinheit);
			foreach(FertigungsauftragPosition pos in UnterPositionen)
			{
				if(pos.Typ == FAPositionsTyp.Arbeitsgang)
				{
					rüstzeit += pos.RüstzeitIst;
					zeit += pos.IstZeit;
					maschine += pos.IstZeitMaschine;
				}
			}
			RüstzeitIst = rüstzeit;
			IstZeit = zeit;
			IstZeitMaschine = maschine;
		}


		private static Hashtable LoadMengen(string whereCondition)
		{
			Hashtable r = new Hashtable();

			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(@"SELECT PositionID, AusschussgrundID, eStatus, fpIstKosten, fpIstMenge, fpIstMengeWE, fpNacharbeit, fpNacharbeitWE, fpAusschuss, fpAusschussWE, fpMehrarbeit, fpMehrarbeitWE, fpIstZeit, fpIstZeitWE, fpIstzeitMaschine, fpIstzeitMaschineWE, fpRuestzeitIst, fpRuestzeitIstWE FROM fertigungsauftragsposition WHERE " + whereCondition))
			{
				while(reader.Read())
				{
					MengenObjekt o = new MengenObjekt();

					o.PositionID = reader.GetInt32("PositionID");
					o.Status = reader.GetInt16("eStatus");
					o.IstMenge = WE.GetWertEinheit(reader, "fpIstmenge");
					o.Nacharbeit = WE.GetWertEinheit(reader, "fpNacharbeit");
					o.Mehrarbeit = WE.GetWertEinheit(reader, "fpMehrarbeit");
					o.Ausschuss = WE.GetWertEinheit(reader, "fpAusschuss");
					o.IstZeit = WE.GetWertEinheit(reader, "fpIstZeit");
					o.IstZeitMaschine = WE.GetWertEinheit(reader, "fpIstzeitMaschine");
					o.RüstzeitIst = WE.GetWertEinheit(reader, "fpRuestzeitIst");
					o.IstKosten = reader.GetDecimal("fpIstKosten");
					o.ausschussgrundID = reader.GetNullsafeInt("AusschussgrundID");

					// Hashtable.Add throws on a duplicate key, so each PositionID may appear only
					// once in the result.
					r.Add(o.PositionID, o);
				}
			}

			return r;
		}

		public void LoadMengen()
		{
			MengenObjekt mo = null;

			try
			{ mo = (FertigungsauftragPosition.MengenObjekt)LoadMengen("PositionID = " + ID.ToString())[ID]; }
			catch{}

			if(mo == null)
			{ throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Laden der Mengen der FertigungsauftragsPosition: '{0}'.", new object[] { this.PositionsNummer} )); }
			else
			{
				this.IstKosten = mo.IstKosten;
				this.eStatus = mo.Status;
				this.fpIstMenge = mo.IstMenge;
				this.fpNacharbeit = mo.Nacharbeit;
				this.fpMehrarbeit = mo.Mehrarbeit;
				this.fpAusschuss = mo.Ausschuss;
				this.IstZeit = mo.IstZeit;
				this.IstZeitMaschine = mo.IstZeitMaschine;
				this.RüstzeitIst = mo.RüstzeitIst;
			}
		}
		#endregion

		/// <summary>
		/// Passes straight through to FAStatiChanger.
		/// </summary>
		public static void ReservierungRücksetzen(Fertigungsauftrag fa)
		{
			FAStatiChanger.ReservierungRücksetzen(fa);
		}

		private void HauptposMengenSetzen(bool terminal)
		{
			//alte Werte für Rollback merken
			FertigungsauftragPosition feHaupt = FEAuftrag.HauptPosition;
			// These are copies, because the fields of the main position are reassigned below and
			// must be restored if the booking fails.
			WertEinheit alteEingelagert = new WertEinheit(feHaupt.Eingelagert);
			WertEinheit alterAusschuss = new WertEinheit(feHaupt.Ausschuss);
			WertEinheit alteNacharbeit = new WertEinheit(feHaupt.Nacharbeit);
			WertEinheit alterIstmenge = new WertEinheit(feHaupt.IstMenge);
			WertEinheit alteMehrarbeit = new WertEinheit(feHaupt.Mehrarbeit);
			
			try
			{
				this.dbConn.BeginTransaction();

				// The booked amount counts good quantity plus extra work. It is compared against
				// what the main position already holds, so only the increase is put into stock.
				WertEinheit gebuchteMenge = IstMenge + this.Mehrarbeit;

				WertEinheit tmpWE = new WertEinheit(1, feHaupt.SollMenge.AktEinheit);
				WertEinheit kf = new WertEinheit(new WertEinheit(1, this.FEAuftrag.LetztePosition.SollMenge.AktEinheit) / tmpWE);

				feHaupt.Ausschuss = this.Ausschuss;
				feHaupt.Nacharbeit = this.Nacharbeit;

				gebuchteMenge.ConvertTo(feHaupt.IstMenge.AktEinheit);
				feHaupt.Ausschuss.ConvertTo(feHaupt.Ausschuss.AktEinheit);
				feHaupt.Nacharbeit.ConvertTo(feHaupt.Nacharbeit.AktEinheit);

				//Regulierung von Rundungsfehlern	
				gebuchteMenge.Wert = (decimal)Math.Round((double)gebuchteMenge.Wert, 8);
				feHaupt.Ausschuss.Wert = (decimal)Math.Round((double)feHaupt.Ausschuss.Wert, 8);
				feHaupt.Nacharbeit.Wert = (decimal)Math.Round((double)feHaupt.Nacharbeit.Wert, 8);


				// Example: 12 booked here against 10 already held gives 2 to put into stock. A
				// negative result is clamped to 0 and books nothing.
				gebuchteMenge -= feHaupt.IstMenge + feHaupt.Mehrarbeit;
				if(gebuchteMenge.Wert < 0)
				{
					gebuchteMenge.Wert = 0;
				}
				else if(gebuchteMenge.Wert != 0.0M)
				{
					//AutomatischeEinlagerung
					if(PPSEinrichtung.GetEinrichtung().AutomatischEinlagernBDE && feHaupt.WaWiArtikel.BasisArtikel.Bestandführung)
					{
						//Menge merken
						feHaupt.EinlagerVorschlag = gebuchteMenge;
						// The numbering dialog is shown only for serial-numbered goods with a
						// positive serial quantity, or for batch-numbered goods. Everything else
						// goes into stock in one step on the default location.
						if((feHaupt.IstSeriennummerpflichtig && feHaupt.SeriennrMenge != null && feHaupt.SeriennrMenge.Wert > 0) || feHaupt.IstChargennummerpflichtig)
						{
							//Seriennummerndialog anzeigen
							using(NummernvergabeDialog nd = new NummernvergabeDialog(feHaupt))
							{
								// The progress bar is paused so the modal dialog is not hidden
								// behind it.
								ProgressDialogAsync.SuspendProgressbar();

								if(nd.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK)
								{
									// Only the first stock-in call gets true, so that call can
									// tell itself apart from the following numbers of the same
									// booking.
									bool first = true;
									foreach(NummernvergabeMenge number in nd.Nummernliste)
									{
										WertEinheit mengeEinheit = new WertEinheit(number.Menge, feHaupt.SollMenge.AktEinheit);
										feHaupt.ProduktEinlagern(mengeEinheit, number.Serial, number.Charge, number.Zeichnungsnummer, number.Version, first, terminal);
										first = false;
									}
								}
							}
						}
						else
						{
							feHaupt.Einlagern(feHaupt.EinlagerVorschlag, feHaupt.Lagerplatz, terminal);
						}
					}

					// Menge aktualisieren
					feHaupt.IstMenge += gebuchteMenge;
					// sichern

					feHaupt.KorrigiereIstUndMehrMenge();
					feHaupt.SetModified();
					this.FEAuftrag.SetModified();

					this.FEAuftrag.Save();
				}
				// The commit also covers the case where nothing was booked, because the unit
				// conversion and rounding above still changed the main position's fields.
				this.dbConn.Commit();
			}
			catch(Exception e)
			{
				//Rollback
				feHaupt.Eingelagert = alteEingelagert;
				feHaupt.Ausschuss = alterAusschuss;
				feHaupt.Nacharbeit = alteNacharbeit;
				feHaupt.IstMenge = alterIstmenge;
				feHaupt.Mehrarbeit = alteMehrarbeit;
				this.dbConn.Rollback();

				throw new System.Exception(Sprachtools.Translate("Fehler beim automatischen Einlagern: {0}", new object[] {e.Message}));
			}
		}

		public void MaterialentnahmeNachholen()
		{
		    if (this.Typ != FAPositionsTyp.Arbeitsgang)
		        return;
		    if (this.feAuftrag == null)
		        return;
		    if (!this.feAuftrag.Disponiert)
		        return;
		    if (this.feAuftrag.Status != FertigungsauftragStatus.Abgeschlossen && this.feAuftrag.Status != FertigungsauftragStatus.Eingesteuert &&
		        this.feAuftrag.Status != FertigungsauftragStatus.Ausgesteuert)
		        return;
		    // Removal is forced only for a closed order. For running orders the setup switch for
		    // automatic removal decides.
		    this.AutoAuslagernBeiBDE(new WertEinheit(this.SollMenge.AktEinheit), this.feAuftrag.Status == FertigungsauftragStatus.Abgeschlossen, false, 0, null);
		    if (this.feAuftrag.Status == FertigungsauftragStatus.Abgeschlossen)
			{
				
				// Once a closed order has its material removed, its reservations are reset.
				FAStatiChanger.ReservierungRücksetzen(this.feAuftrag);

			}
		    
		}
		/// <summary>
		/// Materialentnahmeschein und Seriennummernerfassungen für Produktion nach Verteiler
		/// </summary>
		/// <returns>leer wenn erfolgreich, sonst Fehlermeldung</returns>
		public string MaterialentnahmeNachholen(int matposid, WertEinheit entnahmeMenge)
		{ 
		    // Returns null on success, otherwise a message prefixed with the order number. Errors
		    // are returned, not thrown.
		    if (this.Typ != FAPositionsTyp.Arbeitsgang)
		        return this.FEAuftrag.VolleNummer + ": " + Sprachtools.Translate("interner Fehler: falscher Positionstyp");
		    if (this.feAuftrag == null || (this.feAuftrag.Status != FertigungsauftragStatus.Abgeschlossen && this.feAuftrag.Status != FertigungsauftragStatus.Eingesteuert &&
		        this.feAuftrag.Status != FertigungsauftragStatus.Ausgesteuert))
		    {
			    return this.FEAuftrag.VolleNummer + ": " + Sprachtools.Translate("interner Fehler: falscher Positionstyp");
		    }

		    try
		    {
			    // These static switches hold for the whole removal call below. They are reset on
			    // both the success and the error path, so that later stock movements are not
			    // affected.
			    WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.LagerbestandsWarnungIgnorieren = true;
			    WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.TrotzdemAusnahmeWerfen = true;
			    this.AutoAuslagernBeiBDE(new WertEinheit(this.SollMenge.AktEinheit), true, false, matposid, entnahmeMenge);
			    // LetzterArtikel is read right after the removal, before any other stock movement
			    // can change it.
			    string err = this.feAuftrag.VolleNummer + ", Artikel " + WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.LetzterArtikel + ": ";
			    WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.LagerbestandsWarnungIgnorieren = false;
			    WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.TrotzdemAusnahmeWerfen = false;
			    if (this.feAuftrag.Status == FertigungsauftragStatus.Abgeschlossen)
			    {
				    FAStatiChanger.ReservierungRücksetzen(this.feAuftrag);
			    }
			    // Warning codes without a case here fall through and count as success.
			    switch (WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.LetzteWarnung)
			    {
				    case 4:
					    return err + "Lagerbestand 0, Material nicht entnommen.";
				    case 3:
					    return err + "Lagerbestand 0, Material unvollständig entnommen.";
				    case 1:
					    return err + "Mindestbestand unterschritten";
				    case 2:
					    return err + "Negativer Lagerbestand";
			    }
		    }
		    catch (Exception e)
		    {
			    WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.LagerbestandsWarnungIgnorieren = false;
			    WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.TrotzdemAusnahmeWerfen = false;
			    return this.feAuftrag.VolleNummer + ": " + e.Message;
		    }

		    return null;
		}

		/// <summary>
		/// Gibt die VariantenIDs zurück, die zugeordnet sind.
		/// Es wird später geprüft, ob alle VariantenIDs als Lagerartikel dispoisitioniert sind
		/// </summary>
		private List<int> GetAllVariantenIDsFromEntnahmeVorschlag(EntnahmevorschlagCollection ent)
		{
			List<int> AllArticlesInEntnahmeVorschlagList = new List<int>();
			foreach(Entnahmevorschlag entnahmevorschlag in ent)
			{
				// VarID 1 is added each time it occurs, while every other variant is added only
				// once. So this list is as long as the collection only when no other variant
				// repeats.
				if(entnahmevorschlag.VarID == 1 || !AllArticlesInEntnahmeVorschlagList.Contains(entnahmevorschlag.VarID))
					AllArticlesInEntnahmeVorschlagList.Add(entnahmevorschlag.VarID);
			}

			return AllArticlesInEntnahmeVorschlagList;
		}

		/// <summary>
		/// Sucht den Artikel, der mit diesem MatPos zugeordnet ist, der Menge am Anchgefragtesten "entspricht" und eine ReservierungsID hat
		/// (muss einen validen Artikel geben, sonst hätte der EntnahmeVorschlag die falschen Daten)
		/// </summary>
		private Entnahmevorschlag GetArtikelAtMatPos(EntnahmevorschlagCollection ent, WertEinheit we, int matpo)
		{
			foreach(Entnahmevorschlag entnahmeart in ent)
			{
				//1. Option: Ich finde einen Artikel, der der Menge entspricht und mit der MatPoID zugeordnet ist
				if(entnahmeart.Menge == we && entnahmeart.MatPosID == matpo && entnahmeart.ReservID != 0)
					return entnahmeart;
			}

			return null;//Ergebnis, falls nichts gefunden wird
		}

		/// <summary>
		/// Sucht den ersten Artikel, der mit diesem MatPos zugeordnet ist
		/// </summary>
		private Entnahmevorschlag GetFirstArtikelAtMatPos(EntnahmevorschlagCollection ent, int matposID)
		{
			foreach(Entnahmevorschlag entnahmeart in ent)
			{//2. Option: Ich habe einen Artikel mit dieser zugeordneten MatPoID gefunden ... davon den ersten 
				if(entnahmeart.MatPosID == matposID)
					return entnahmeart;
			}

			return null;//Falls ich nichts finde
		}

		/// <summary>
		/// Hier wird der EntnahmeVorschlag so reduziert, dass nur zuordenbare Entnahmen angezeigt werden
		/// </summary>
		private EntnahmevorschlagCollection GetRightEntnahmevorschlagCollection(EntnahmevorschlagCollection ent)
		{
			List<int> MatPosIDs = new List<int>();
			List<int> AllArticlesInEntnahmeVorschlagList = GetAllVariantenIDsFromEntnahmeVorschlag(ent);
			List<Entnahmevorschlag> ReservVorSchlaegeins = new List<Entnahmevorschlag>();
			List<WertEinheit> dispomengenvorkomponenten = new List<WertEinheit>();
			WertEinheit gesamtmengeeinkomponente = WertEinheit.GetWertEinheit(0, 32);
			//Wenn Anzahl der Eintraege in ReSoVo und Anzahl der nur aktiven Lagerartikel identisch ist, dann flux mit den Datenrundumlostreten, weil nichts zu tun ist
			if(ent.Count == AllArticlesInEntnahmeVorschlagList.Count)
				return ent;

			//nun zur eigentlichen Bearbeitung:
			if(ent.Count > 0)
			{
				foreach(FertigungsauftragPosition fe in this.unterPositionen)
				{
					if(fe.typ == FAPositionsTyp.Material || fe.typ == FAPositionsTyp.Technologie)
					{
						if(fe.WaWiArtikel != null)
						{
							// && binds before ||, so a line with VariantenID 1 is always taken,
							// even when its material line is already listed.
							if(AllArticlesInEntnahmeVorschlagList.Contains(fe.wawiArtikel.VariantenID) && !MatPosIDs.Contains(fe.techposmatID) || (fe.wawiArtikel.VariantenID == 1))
							{
								// The remaining need of a component. Example: Soll 10, Ist 4 gives
								// 6.
								gesamtmengeeinkomponente = (fe.SollMenge - fe.IstMenge);
								dispomengenvorkomponenten.Add(gesamtmengeeinkomponente);
								MatPosIDs.Add(fe.techposmatID);
							}
						}
					}
				}
			}
			else
				gesamtmengeeinkomponente = SollMenge - IstMenge;


			if(MatPosIDs.Count == 1)
			{
				//damit die Spaltenzuordnung (int) einwandfrei bleibt, mache ich in diesem Fall zum besseren Sortieren/Verstehen der Einträge eine Umsortierung
				List<Entnahmevorschlag> reservVSGefunden = new List<Entnahmevorschlag>();
				foreach(Entnahmevorschlag itemms in ent)
				{
					// Matches need an exactly equal quantity. If none is found, the first proposal
					// of the material line is used instead.
					if(itemms.Menge == gesamtmengeeinkomponente)
						reservVSGefunden.Add(itemms);
				}

				if(reservVSGefunden.Count > 0)
				{
					ent = new EntnahmevorschlagCollection();//Objekt freigeben und neuen Container für die eigentliche Rückgabe anlegen
					ent.Add(reservVSGefunden[0]);
				}
				else if(ent.Count > 0)//Es gibt einen EntnahmeVorschlag, aber ..
				{//Es wird kein Material disponiert, sondern nur der bereits zugeordnete Artikel zurück gegeben 
					//das muss jetzt immer der erste in der Liste sein ....
					Entnahmevorschlag ervs = GetFirstArtikelAtMatPos(ent, MatPosIDs[0]);

					ent = new EntnahmevorschlagCollection();//Objekt freigeben und neuen Container für die eigentliche Rückgabe anlegen
					ent.Add(ervs);
				}
			}
			else if(MatPosIDs.Count > 1)
			{
				//Dies ist der wesentlich interessantere Berechnungsteil
				//Dient dazu, dass pro MatPos ein Artikel zurück gegeben wird
				for(int idx = 0; idx < MatPosIDs.Count; idx++)
				{
					//idx wird nicht zur Berechnung, sondern nur zur Bearbeitung der Variablen MatPosIDs  und dispomengenvorkomponenten benutzt
					//1. Versuch: ich suche einen Artikel, di emit der MatPoID zugeordnet ist, und der Anfragsmenge am heuristisch "nächsten" kommt
					Entnahmevorschlag ervsk = GetArtikelAtMatPos(ent, dispomengenvorkomponenten[idx], MatPosIDs[idx]);

					if(ervsk == null)
					{//Option 2: Ich habe gar nichts gefunden .... (Opzititmierungsverlust bzgl. Prodtionsstart)
						//dann nehme ich die erste Position zu dieser MatPos
						Entnahmevorschlag ervs = GetFirstArtikelAtMatPos(ent, MatPosIDs[idx]);
						ReservVorSchlaegeins.Add(ervs);
					}
					else
						ReservVorSchlaegeins.Add(ervsk);
				}

				//und nun muss ich nur noch den finalen Container so gestalten
				//zu Beginn muss ich eine neues Element zur Aufnahme/Rückgabe der Daten generieren
				ent = new EntnahmevorschlagCollection();
				foreach(Entnahmevorschlag reso in ReservVorSchlaegeins)
				{
					ent.Add(reso);
				}
			}

			return ent;
		}


		public bool AutoAuslagernBeiBDE(WertEinheit mengeBDE, bool entnahmeErzwingen = false, bool verbose = true, int matposID = 0, WertEinheit entnahmeMenge = null)
		{
			if(!PPSEinrichtung.GetEinrichtung().AutomatischAuslagernBeiBDE && !entnahmeErzwingen)
				return true;

			Materialentnahmeschein mes = null;
			DialogResult dr = DialogResult.OK;
			bool cacheAktiv = false;
			var eev = new List<EntnahmeEinlagerungZuo>();//generierte EnnahmeEinlagerungen, die ganz am Ende erst in die 
															//Materialentnahme wandern sollen
			try
			{
				// The removal note is created inside this transaction, so a rollback also discards
				// a newly created note.
				dbConn.BeginTransaction();

				if(this.Typ != FAPositionsTyp.Arbeitsgang)
					throw new System.ApplicationException(Sprachtools.Translate("Die Fertigungsauftragposition muss für eine automatische Materialentnahme vom Typ 'Arbeitsgang' sein."));

				//Entnahmeschein aus dem FEAuftr auslesen oder einen neuen anlegen, wenn nicht vorhanden
				mes = this.FEAuftrag.MaterialEntnahmeSchein;
				if(mes == null)
				{
					mes = new Materialentnahmeschein();
					mes.Fertigungsauftrag = this.FEAuftrag;
					mes.Save();
				}                

				ZephirEvents.BeginCacheEvents();
				cacheAktiv = true;
				ZephirEvents.Notification(Sprachtools.Translate(@"Es wird versucht folgende Materialien bzw. Baugruppen automatisch aus dem Lager zu entnehmen: "));
				ZephirEvents.Notification(@"");
								//Disposition entfernen und neu durchführen
				this.DispositionSicherstellen();
				//alle untergeordneten (!) Disponierungen aller Lagerartikel holen
				EntnahmevorschlagCollection ent = EntnahmevorschlagCollection.Load(this.TechPosition);

				string noteFertig = null;
				bool checkIsBDESuccessfull = false;

				// A single proposal needs no reduction.
				if(ent != null && ent.Count != 1)
				{
					//Anpassung für die Behandlung von Mehrfachhalbzeugen / Ausbringungen
					ent = GetRightEntnahmevorschlagCollection(ent);

				}

				int eventDataCount = 0;
				//Schleife über alle Ergebnisse der Einlagerungs-Disposition
				WertEinheit.Dividieren(mengeBDE, this.SollMenge, false, false);

				var feAuftrag = this.FEAuftrag;
				ArrayList mm = new ArrayList();
				
				for(eventDataCount = 0; eventDataCount < ent.Count; eventDataCount++)
				{
					Entnahmevorschlag entnahme = ent[eventDataCount];

					dr = DialogResult.OK;
					// A matposID of 0 processes all material lines. Otherwise only the matching
					// line is processed, and only then is entnahmeMenge passed on.
					if((matposID == 0) || (entnahme.MatPosID == matposID))
					{
						noteFertig = string.Empty;
						bool notFound = false;
						List<EntnahmeEinlagerungZuo> backupEEList = new List<EntnahmeEinlagerungZuo>();
						MatZuordnungBase mzb = this.EntnahmeMengeBerechnen(entnahme, mengeBDE, entnahmeErzwingen,
                                                                                                    (matposID == 0) ? null : entnahmeMenge,
																							eventDataCount < mm.Count ? (MatZuordnungBase)mm[eventDataCount] : null, false, ref backupEEList,
																							out dr, ref mes, ref noteFertig, ref notFound);
						if(dr == DialogResult.OK && mzb != null)
						{
							mm.Add(mzb);
							WertEinheit inLagerGefunden = null;
							foreach(EntnahmeEinlagerungZuo item in backupEEList)
							{
								if(inLagerGefunden == null)
									inLagerGefunden = item.Menge;
								else
									inLagerGefunden += item.Menge;
							}

							if(inLagerGefunden == null)
							{
								if(!notFound && mzb.Artikel != null && mzb.Artikel.BasisArtikel.Bestandführung)
									noteFertig = noteFertig + "\r\n" + Sprachtools.Translate("Kein Lagerbestand am disponierten Lagerplatz vorhanden.\n\n");
							}
							else if(mzb.VariantenID > 1)
								noteFertig = noteFertig + "\r\n" + Sprachtools.Translate("Verfügbar: ") + "\t" + inLagerGefunden.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString()) + "\n\n";
							
							checkIsBDESuccessfull = true;

							if(verbose && (noteFertig != null) && (noteFertig != ""))
								ZephirEvents.Notification(noteFertig, true);
						}
						else if(dr == DialogResult.Abort)
						{
							// Abort drops the collected results and stops the loop. The method
							// then returns false, but the entries gathered so far are still added
							// and saved below.
							mm.Clear();
							break;
						}


						if(backupEEList.Count > 0)
							eev.AddRange(backupEEList);
					}
				}

				// The removals are added to the note only after the loop, so that a loop broken
				// off by Abort does not leave half-filled positions.
				foreach(EntnahmeEinlagerungZuo item in eev)
				{
					if(item != null)
					{
						this.Nummern.Add(item);
						mes.Positionen.Add(item);
					}
				}

				cacheAktiv = false;
				if(checkIsBDESuccessfull && verbose)
				{
					
						// Reading from the database is switched off while the cached messages are
						// shown. The old setting is restored in finally, even when showing them
						// fails.
						bool cacheDataFromDB = WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB;
						try
						{
							WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB = false;
							ZephirEvents.EndCacheEvents(null, true, Sprachtools.Translate("Materialentnahme"));
						}
						finally
						{
							WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB = cacheDataFromDB;
						}
				}
				else
				{//CacheEvents beenden, ohne die Meldungen anzuzeigen
					// The cache must be ended in every case, because BeginCacheEvents was called
					// above.
					ZephirEvents.EndCacheEvents(null, false);
				}

				// The removal is executed first, and the note is saved afterwards within the same
				// transaction.
				mes.Entnahme(true);
				//Sichern
				mes.SetModified();
				mes.Save();
				dbConn.Commit();
			}
			catch(Exception ex)
			{
				if(cacheAktiv)
					ZephirEvents.EndCacheEvents(null, false);
				//Rollback
				dbConn.Rollback();
				//Ursprungszustand der Mengen wiederherstellen
				foreach(FertigungsauftragPosition fap in this.UnterPositionen)
				{
					if(fap.Typ == FAPositionsTyp.Material || fap.Typ == FAPositionsTyp.Technologie)
					{
						// After a rollback, the quantities in memory no longer match the database,
						// so they are reloaded for the material and technology positions.
						fap.LadeMengen();
					}
				}

				throw new System.Exception(Sprachtools.Translate("Materialauslagerung: {0}", new object[] {ex.Message}));
			}
			finally
			{
				if(mes != null)
				{
					// Edit mode is always left, whether the removal succeeded or not.
					mes.LeaveEditmode();
				}
			}

			return dr != DialogResult.Abort;
		}
		#endregion
	}
}
