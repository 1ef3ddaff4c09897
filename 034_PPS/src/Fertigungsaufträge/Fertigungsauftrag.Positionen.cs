/*
 * Recalculates and edits the positions of a production order. MengenVerrechnenIntern walks the
 * operation positions under one technology position from last to first. For each operation it
 * derives the target quantities, times and the material and assembly quantities of its child
 * positions, then adds the times and costs into the parent. NeuePositionAnfügen and
 * PositionBearbeiten open the operation dialog, write confirmed changes back to the order
 * positions and trigger the quantity calculation or position update. PositionenLaden replaces
 * HauptPosition with the position tree read for this order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Enumerations;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Logging;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.PPSUtils;
using PPS.Ressourcen;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using History = PPS.Planung.Technologien.Logging.History;

namespace PPS.Fertigungsaufträge
{
    public partial class Fertigungsauftrag : ILockableDatensatz, ICustomizedRecord, IFertigungsauftrag
    {
        #region Methoden
		/// <summary>
		/// Mengen der Positionen so Verrechnen, dass alle Positionen unter der übergebenen gerechnet werden
		/// </summary>
		/// <param name="FapParent">Position die berechnet werden soll</param>
        /// <param name="Save">Änderungen in der DB speichern?</param>
		public void MengenVerrechnenIntern(FertigungsauftragPosition FapParent, bool Save)
		{
			if (FapParent == null)
			{
				throw new ArgumentNullException("fap");
			}
			if (FapParent.Typ != FAPositionsTyp.Technologie)
			{
				throw new ArgumentException(Sprachtools.Translate("Mengen können nur für Technologien verrechnet werden."), Sprachtools.Translate("fap"));
			}
			// All quantity fields of the parent are converted to the unit of the technology's lot
			// size, so the calculation below compares values in a single unit; the unit IDs decide
			// whether conversion is needed at all.
			if (FapParent.MengeEF.AktEinheit.ID != this.Technologie.Losgröße.AktEinheit.ID)
			{
				FapParent.MengeEF = FapParent.MengeEF.Convert(this.Technologie.Losgröße.AktEinheit);
				FapParent.SollMenge = FapParent.SollMenge.Convert(this.Technologie.Losgröße.AktEinheit);
				FapParent.IstMenge = FapParent.IstMenge.Convert(this.Technologie.Losgröße.AktEinheit);
				FapParent.MengeFF = FapParent.MengeFF.Convert(this.Technologie.Losgröße.AktEinheit);
				FapParent.Entnahme = FapParent.Entnahme.Convert(this.Technologie.Losgröße.AktEinheit);
				FapParent.Eingelagert = FapParent.Eingelagert.Convert(this.Technologie.Losgröße.AktEinheit);
				FapParent.Ausschuss = FapParent.Ausschuss.Convert(this.Technologie.Losgröße.AktEinheit);
				FapParent.Nacharbeit = FapParent.Nacharbeit.Convert(this.Technologie.Losgröße.AktEinheit);
				FapParent.Mehrarbeit = FapParent.Mehrarbeit.Convert(this.Technologie.Losgröße.AktEinheit);
                FapParent.MengeLager = FapParent.MengeLager.Convert(this.Technologie.Losgröße.AktEinheit);
            }

			// The parent's times and costs are reset before the loop because the loop only adds
			// the children's values to them; without the reset repeated calls would accumulate.
			FapParent.SollZeit.Wert = 0.0m;
			FapParent.SollZeitMaschine.Wert = 0.0m;
			FapParent.RüstzeitSoll.Wert = 0.0m;
			FapParent.SollKosten = 0.0m;
			// Reststück and Ausschuss carry state from one operation to the next: the remainder is
			// passed by ref to the quantity calculator, and the scrap ratio computed for one
			// operation is used when computing the next one's target quantity.
			decimal Reststück = 0.0m;
			decimal Ausschuss = 0.0m;

			// The loop runs from the last sub-position to the first, so the scrap ratio and
			// remainder found for a later operation flow into the one before it.
			for (int pos = FapParent.UnterPositionen.Count - 1; pos >= 0; pos--)
			{
				FertigungsauftragPosition FAP = (FertigungsauftragPosition)FapParent.UnterPositionen[pos];
				TechnologiePosition tpos = FAP.TechPosition;
				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit tpGeplanterAusschuss = tpos.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix;
				// The scrap quota is clamped to the range 0 to 99.9999; for example 120 becomes
				// 99.9999 and -5 becomes 0.
				decimal tpAusschussQuote = Math.Max(Math.Min(99.9999m, tpos.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussQuote), 0.0m);
				// A negative remainder left by the previous operation is treated as zero before it
				// is passed on.
				if (Reststück < 0)
				{
					Reststück = 0;
				}
				// Filled by ArbeitsgangSollMehrMengeBerechnen through the ref parameter and used
				// below to compute the target quantity without planned scrap.
				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit returnEinheitAusschuss = null;
				//Soll-Menge des Arbeitsgangs berechnen
				decimal MehrMenge = PPS.Planung.Technologien.MengenVerrechner.ArbeitsgangSollMehrMengeBerechnen(
					this.Technologie.Losgröße,
					FapParent.SollMenge,
					tpos.BearbeitungsMenge,
					tpos.BenötigteMenge,
					tpos.MengeFix,
					tpGeplanterAusschuss,
					tpAusschussQuote,
					true,
					this.Technologie.AusschussNachProduktionsmenge,
					ref Reststück,
					ref returnEinheitAusschuss);
                // The operation quantity is MehrMenge times the variable quantity plus the fixed
                // quantity, floored at zero; for example MehrMenge 10, MengeVar 2 and MengeFix 5
                // give 25.
                decimal Calc = MehrMenge;
                Calc *= tpos.MengeVar;
                Calc += tpos.MengeFix;
                if (Calc < 0)
                {
                    FAP.MengeAGSoll = 0;
                }
                else
                {
                    FAP.MengeAGSoll = Calc;
                }
                // This value feeds the scrap ratio computed further down; it depends on
                // returnEinheitAusschuss having been set by the call above.
                FAP.SollMengeOhneGeplantenAusschuss = tpos.BearbeitungsMenge * returnEinheitAusschuss;
                FAP.SollMenge = PPS.Planung.Technologien.MengenVerrechner.SollMengeBerechnen(
					FAP,
					this.Technologie.Losgröße,
					FapParent.SollMenge,
					tpos.BenötigteMenge,
					MehrMenge,
					tpGeplanterAusschuss,
					tpAusschussQuote,
					Ausschuss);

                // The following fields keep their numeric values but are given the unit of the new
                // target quantity, so every quantity of the position shares one unit.
                FAP.IstMenge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(FAP.IstMenge.Wert, FAP.SollMenge.AktEinheit);

                FAP.Nacharbeit = new WertEinheit(FAP.Nacharbeit.Wert, FAP.SollMenge.AktEinheit);
                FAP.Mehrarbeit = new WertEinheit(FAP.Mehrarbeit.Wert, FAP.SollMenge.AktEinheit);


				FAP.MengeEF = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(FAP.MengeEF.Wert, FAP.SollMenge.AktEinheit);
				FAP.MengeFF = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(FAP.MengeFF.Wert, FAP.SollMenge.AktEinheit);
				FAP.MengeLager = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(FAP.MengeLager.Wert, FAP.SollMenge.AktEinheit);
				FAP.Ausschuss = new WertEinheit(FAP.Ausschuss.Wert, FAP.SollMenge.AktEinheit);
				FAP.Entnahme = new WertEinheit(FAP.Entnahme.Wert, FAP.SollMenge.AktEinheit);
				FAP.Eingelagert = new WertEinheit(FAP.Eingelagert.Wert, FAP.SollMenge.AktEinheit);

				// The scrap ratio is the share of the target quantity that is planned scrap; for
				// example 95 without scrap against a target of 100 gives 0.05. A missing or zero
				// target keeps the previous ratio.
				if (FAP.SollMenge != null && FAP.SollMenge.Wert != 0.0m)
				{
					Ausschuss = 1.0m - (FAP.SollMengeOhneGeplantenAusschuss.Wert / FAP.SollMenge.Wert);
				}

                // An operation done in-house takes the whole target as own production, with labour
                // and machine time scaled by the operation quantity and setup time taken once.
                // Otherwise the whole target goes to external production and no times are set
                // here.
                if (tpos.CanEigenleistung)
				{
					FAP.MengeEF = FAP.SollMenge;
					FAP.MengeFF = new WertEinheit(0.0m, FAP.SollMenge.AktEinheit);
					if (tpos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn != null)
					{
						FAP.SollZeit = tpos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn*FAP.MengeAGSoll;
					}
					if (tpos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch != null)
					{
						FAP.SollZeitMaschine = tpos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch*FAP.MengeAGSoll;
					}
					if (tpos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null)
					{
						FAP.RüstzeitSoll = tpos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS;
					}
				}
                else
                {
                    FAP.MengeFF = FAP.SollMenge;
                    FAP.MengeEF = new WertEinheit(0.0m, FAP.SollMenge.AktEinheit);
                }
				// Child positions of the operation are matched to the technology position's
				// material and assembly lists so their target quantities follow the newly computed
				// operation quantities.
				foreach (FertigungsauftragPosition FAPUn in FAP.UnterPositionen)
				{
					if (FAPUn.Typ == FAPositionsTyp.Material)
					{
						foreach (MaterialPosition MP in FAP.TechPosition.MaterialCollection)
						{
							// A material child matches by variant ID; for variant 1 the material
							// assignment ID must also match, so several assignments of the same
							// variant are kept apart.
							if (FAPUn.KomponentenID == MP.VariantenID)
							{
								if (MP.VariantenID != 1 || (MP.MatZuOrdnungID == FAPUn.TechPosMatZuordnungID))
								{
									WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit weKs = new WertEinheit(0.0m, MP.GetMengeVar().AktEinheit);
									// For variants above 1 a factor with the unit from the
									// calculation matrix is used; if the matrix returns -1 the
									// factor stays zero in the material's own unit.
									if (MP.VariantenID > 1)
									{
										int eh = PPS.PPSUtils.KalkulationMatrix.GetPPSEinheitID(MP.VariantenID);
										if (eh != -1)
										{
											weKs = new WertEinheit(MP.MaterialFaktor, EinheitenTabelle.GetEinheitByID(eh));
										}
									}
									decimal bezug;
									// The reference quantity is either the position's output
									// quantity or the operation quantity, depending on the
									// material's reference setting.
									if (MP.MaterialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße)
									{
										bezug = FAP.SollMenge.Wert;
									}
									else
									{
										bezug = FAP.MengeAGSoll;
									}
									FAPUn.SollMenge = KalkulationMatrix.BerechneMaterialMenge(bezug, MP.GetMengeVar(), MP.MengeFix, weKs);
									// Negative computed material quantities are set to zero.
									if (FAPUn.SollMenge.Wert < 0)
									{
										FAPUn.SollMenge.Wert = 0;
									}
                                    // The whole material quantity is planned to come from stock.
                                    FAPUn.MengeLager = FAPUn.SollMenge;
									FAPUn.IstMenge.ConvertToNoException(FAPUn.SollMenge.AktEinheit);
									FAPUn.Nacharbeit.ConvertToNoException(FAPUn.SollMenge.AktEinheit);
									FAPUn.Mehrarbeit.ConvertToNoException(FAPUn.SollMenge.AktEinheit);
									FAPUn.MengeEF.ConvertToNoException(FAPUn.SollMenge.AktEinheit);
									FAPUn.MengeFF.ConvertToNoException(FAPUn.SollMenge.AktEinheit);
                                    FAPUn.MengeLager.ConvertToNoException(FAPUn.SollMenge.AktEinheit);
									FAPUn.Ausschuss.ConvertToNoException(FAPUn.SollMenge.AktEinheit);
									FAPUn.Entnahme.ConvertToNoException(FAPUn.SollMenge.AktEinheit);
									FAPUn.Eingelagert.ConvertToNoException(FAPUn.SollMenge.AktEinheit);
									FAPUn.SetModified();
								}
							}
						}
					}
					else if (FAPUn.Typ == FAPositionsTyp.Technologie)
					{
						foreach (BaugruppenPosition bg in FAP.TechPosition.BaugruppenCollection)
						{
							// An assembly child matches when its component ID equals the
							// technology ID of an assembly entry.
							if (FAPUn.KomponentenID == bg.TechnologieID)
							{
								decimal bezug;
								if (bg.MaterialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße)
								{
									bezug = FAP.SollMenge.Wert;
								}
								else
								{
									bezug = FAP.MengeAGSoll;
								}
								FAPUn.SollMenge = KalkulationMatrix.BerechneMaterialMenge(bezug, bg.GetMengeVar(), bg.MengeFix, null);
								if (FAPUn.SollMenge.Wert < 0)
								{
									FAPUn.SollMenge.Wert = 0;
								}
								// In-house assemblies are fully produced and nothing is taken from
								// stock; purchased assemblies are split between available stock
								// and the rest.
								if (bg.CanEigenleistung)
								{
									FAPUn.MengeEF = FAPUn.SollMenge;
									FAPUn.MengeLager = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0.0m, FAPUn.SollMenge.AktEinheit);
								}
								else if (bg.CanEinkauf)
								{
									// If available stock is short, stock covers what it can and
									// the remainder goes into MengeEF; for example stock 30 and a
									// target of 100 give 30 from stock and 70. Negative stock
									// counts as zero.
									if (FAPUn.WaWiArtikel.VerfügbarerLagerbestand < FAPUn.SollMenge)
									{
										decimal LagerBestand = Math.Max(FAPUn.WaWiArtikel.VerfügbarerLagerbestand.Wert, 0.0m);
										decimal EF = Math.Max(FAPUn.SollMenge.Wert - LagerBestand, 0.0m);
										FAPUn.MengeLager = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(LagerBestand, FAPUn.SollMenge.AktEinheit);
										FAPUn.MengeEF = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(EF, FAPUn.SollMenge.AktEinheit);
									}
									else
									{
										FAPUn.MengeLager = FAPUn.SollMenge;
										FAPUn.MengeEF = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0.0m, FAPUn.SollMenge.AktEinheit);
									}
								}
								FAPUn.IstMenge.ConvertToNoException(FAPUn.SollMenge.AktEinheit);
								FAPUn.Nacharbeit.ConvertToNoException(FAPUn.SollMenge.AktEinheit);
								FAPUn.Mehrarbeit.ConvertToNoException(FAPUn.SollMenge.AktEinheit);
								FAPUn.MengeEF.ConvertToNoException(FAPUn.SollMenge.AktEinheit);
                                FAPUn.MengeFF.ConvertToNoException(FAPUn.SollMenge.AktEinheit);
                                FAPUn.MengeLager.ConvertToNoException(FAPUn.SollMenge.AktEinheit);
                                FAPUn.Ausschuss.ConvertToNoException(FAPUn.SollMenge.AktEinheit);
                                FAPUn.Entnahme.ConvertToNoException(FAPUn.SollMenge.AktEinheit);
                                FAPUn.Eingelagert.ConvertToNoException(FAPUn.SollMenge.AktEinheit);
								FAPUn.SetModified();
							}
						}
					}
				}

				// The operation's times and costs are added into the parent, which was reset
				// before the loop.
				FapParent.SollZeit += FAP.SollZeit;
				FapParent.SollZeitMaschine += FAP.SollZeitMaschine;
				FapParent.RüstzeitSoll += FAP.RüstzeitSoll;
				FapParent.SollKosten += FAP.SollKosten;

				FAP.SetModified();
			}
			FapParent.SetModified();
			// Changes are written to the database only when Save is set; otherwise the positions
			// are only marked modified.
			if(Save)
				FapParent.Save(this.ID, true);
		}


		/// <summary>
		/// Neuen Arbeitsgang anfügen
		/// </summary>
		public void NeuePositionAnfügen(FertigungsauftragPosition FapParent)
		{
			// New positions can be added only to a saved order whose status is Erstellt or
			// Ausgesteuert; in every other case the method returns without a message.
			if (IsNew)
			{
				return;
			}
			if (this.Status != FertigungsauftragStatus.Erstellt && this.Status != FertigungsauftragStatus.Ausgesteuert)
			{
				return;
			}
			if (FapParent.Typ != FAPositionsTyp.Technologie)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Das Anfügen eines Arbeitsgangs ist nur an die zu produzierende Technologie möglich"));
				return;
			}
			try
			{
				DialogResult dlgRes = DialogResult.OK;
				// The dialog is reopened after each confirmed addition, so several operations can
				// be added in a row until the user cancels.
				while (dlgRes == DialogResult.OK)
				{
					// The new technology position is registered in the collection before the
					// dialog opens and updated again after confirmation; on cancel it is removed
					// again.
					TechnologiePosition tpos = new TechnologiePosition(this.Technologie.Positioncollection, this.Technologie);
					this.Technologie.Positioncollection.UpdateSinglePosition(tpos, false);
					tpos.IsNew = true;

					using (TechArbeitsgangAddDlg tpd = new TechArbeitsgangAddDlg(tpos, this.Technologie, 0, true))
					{
						// The dialog is preset with the next free position number of the main
						// position.
						tpd.PosNummer = GetNextPosNummerInt(HauptPosition);
						tpd.Closing += tpd_Closing;
						dlgRes = tpd.ShowDialog(ZephirBaseForm4.MainWindow);
						tpos.IsNew = false;
						if (dlgRes == DialogResult.OK)
						{
							this.Technologie.Positioncollection.UpdateSinglePosition(tpos, true);
							// Prüfen ob der AG eine Kundenbeistellung enthält.
							if (tpos.CheckTechPosaufKBS())
							{
								DialogResult KBLdlgres = MessageBox.Show(ZephirBaseForm4.MainWindow,
								                                         Sprachtools.Translate(
								                                                               "Diese Technologieposition enthält eine Kundenbeistellung.\r\nEs können nur Kundenbeistellungen von Kunden des entsprechenden Auftrags verwendet werden.\r\nWollen Sie diesen Arbeitsgang wirklich hinzufügen?"),
								                                         Sprachtools.S_Achtung,
								                                         MessageBoxButtons.YesNo,
								                                         MessageBoxIcon.Question);
								// Rejecting the customer-supplied material warning removes the
								// position and ends the whole method, so no further operations are
								// offered.
								if (KBLdlgres == DialogResult.No)
								{
									this.Technologie.Positioncollection.Remove(tpos);
									return;
								}
							}
							// The change warning is raised only when a pre-calculation exists; an
							// earlier warning stays set.
							TechnologieGeändertWarnung = vorkalkulation != null && (TechnologieGeändertWarnung || tpd.IsModified);
							tpd.Customizing.UpdateRecord();
							FertigungsauftragPosition fAP = new FertigungsauftragPosition(this, tpos, FapParent);
							fAP.Save(this.ID, true);
							// The position counter is passed through the resource, material and
							// assembly transfers in this order, so each continues numbering where
							// the previous one stopped.
							int FAPPos = 0;
							FAPPos = UebernahmeRessourcen(FAPPos, fAP);
							FAPPos = UebernahmeMaterial(FAPPos, fAP);
							FAPPos = UebernahmeBaugruppe(FAPPos, fAP);
							// If the quantity calculation fails, the main position is still saved
							// and the user is notified instead of the error reaching the outer
							// handler.
							try
							{ MengenVerrechnen(FapParent, NUR_POSITIONEN_SPEICHERN); }
							catch
							{
                                HauptPosition.Save(this.ID, true);
								ZephirEvents.Notification(Sprachtools.Translate("Die Mengen des Fertigungsauftrags konnten nicht verrechnet werden!"));
							}
						}
						else
						{
							this.Technologie.Positioncollection.Remove(tpos);
						}
						// Logs only confirmed positions that have an operation and a position number.
						if (dlgRes == DialogResult.OK && tpos != null && tpos.Arbeitsgang != null && tpos.PositionsNummer != 0)
						{                         
							History.SaveLogInfo(
								this.VolleNummer + ": " + Sprachtools.Translate("Arbeitsgang hinzugefügt")
								+ " " + Sprachtools.Translate("AG-Nr.") + ":" + tpos.Arbeitsgang.ArbeitsgangNummer
								+ " " + Sprachtools.Translate("Pos.Nr.") + ":" + tpos.PositionsNummer
								+ " \"" + tpos.Arbeitsgang.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
						}
					}
				}
            }
			catch (Exception)
			{
				// Any error while adding a position is reported as a notification and not passed
				// to the caller.
				ZephirEvents.Notification(Sprachtools.Translate("Es ist ein Fehler beim Anlegen der Fertigungsauftragposition aufgetreten!"));
			}
		}

        

        /// <summary>
        /// Position in Liste anzeigen und bearbeiten
        /// Wenn "Wechseln" dann die folgende/vorhergehende anzeigen
        /// </summary>
        /// <param name="Fap">Position die bearbeitet werden soll</param>
        /// <param name="Typ">Art der Position</param>
        public void PositionBearbeiten(FertigungsauftragPosition Fap, FAPositionsTyp Typ)
		{
			FertigungsauftragPosition aktPosi = Fap;
			int DlgMainItem = 0;
			int DlgSubItem = 0;
			// The position type picks the main and sub tab of the dialog; types not listed open
			// the first tabs.
			if (Typ == FAPositionsTyp.Technologie)
			{
				DlgMainItem = 1;
				DlgSubItem = 2;
			}
			else if (Typ == FAPositionsTyp.Material)
			{
				DlgMainItem = 1;
				DlgSubItem = 1;
			}
			else if (Typ == FAPositionsTyp.Fremdleistung)
			{
				DlgMainItem = 2;
				DlgSubItem = 0;
			}
			else if (Typ == FAPositionsTyp.Mitarbeiter ||
					Typ == FAPositionsTyp.LohnPool ||
					Typ == FAPositionsTyp.Arbeitskraftgruppe ||
					Typ == FAPositionsTyp.Maschine ||
					Typ == FAPositionsTyp.MaschPool)
			{
				DlgMainItem = 1;
				DlgSubItem = 0;
			}
			//PositionBearbeitenDlgResult statt DialogResult.. um die einzelnen Werte/Positionen aus der Liste wieder zu erhalten.
			DialogResult dlgRes = PositionBearbeitenDlgResult(aktPosi, ref DlgMainItem, ref DlgSubItem);
			bool wiederholen = true;
			// Yes moves to the previous and No to the next sub-position of the main position. At
			// the first or last position no neighbour is found, the flag stays false and the loop
			// ends.
			while ((dlgRes == DialogResult.Yes || dlgRes == DialogResult.No) && wiederholen)
			{
				wiederholen = false;
				if (dlgRes == DialogResult.Yes)
				{
					for (int i = 1; i < this.hauptPosition.UnterPositionen.Count; i++)
					{
                        if (((FertigungsauftragPosition) this.hauptPosition.UnterPositionen[i]).ID == aktPosi.ID)
                        {
							aktPosi = (FertigungsauftragPosition)this.hauptPosition.UnterPositionen[i - 1];
							dlgRes = PositionBearbeitenDlgResult(aktPosi, ref DlgMainItem, ref DlgSubItem);
							wiederholen = true;
							break;

						}
					}
				}
				else if (dlgRes == DialogResult.No)
				{
					for (int i = 0; i < this.hauptPosition.UnterPositionen.Count - 1; i++)
					{
                        if (((FertigungsauftragPosition) this.hauptPosition.UnterPositionen[i]).ID == aktPosi.ID)
                        {
							aktPosi = (FertigungsauftragPosition)this.hauptPosition.UnterPositionen[i + 1];
							dlgRes = PositionBearbeitenDlgResult(aktPosi, ref DlgMainItem, ref DlgSubItem);
							wiederholen = true;
							break;
						}
					}
				}
			}
		}

        /// <summary>
        /// Methode zum wirklichen Darstellen des Dialogs + Verarbeitung der nötigen Aktionen
        /// </summary>
        /// <param name="Fap">Position die bearbeitet wird</param>
        /// <param name="MainTab">welcher Hauptreiter wird angezeigt (für Anzeige der nächsten oder vorherigen Position)</param>
        /// <param name="SubTab">welcher Unterreiter wird angezeigt (für Anzeige der nächsten oder vorherigen Position)</param>
        /// <returns>Rückgabe ob mit "Abbruch","Nächste","Zurück" gearbeitet wird</returns>
		private DialogResult PositionBearbeitenDlgResult(FertigungsauftragPosition Fap, ref int MainTab, ref int SubTab)
		{
			DialogResult dlgRes = DialogResult.None;
			// Only operation positions can be edited; any other type throws before the dialog
			// opens.
			if (Fap.Typ != FAPositionsTyp.Arbeitsgang)
			{
				throw new ApplicationException(Sprachtools.Translate("Es können nur Arbeitsgangpositionen bearbeitet werden!"));
			}
			try
			{
				// The list of sub-orders is emptied before editing.
				if (this.unterAufträge != null)
				{
					this.unterAufträge.RemoveRange(0, this.unterAufträge.Count);
				}
				using (TechArbeitsgangAddDlg tad = new TechArbeitsgangAddDlg(technologie, Fap.TechPosition, true))
				{
					tad.SelectedMainTab = MainTab;
					tad.SelectedSubTab = SubTab;

					tad.Closing += tpd_Closing;
					dlgRes = tad.ShowDialog(ZephirBaseForm4.MainWindow);
					// Resource data caching is switched on after the dialog closes and switched
					// off in the finally block, so it covers only the update below.
					PPS.Ressourcen.RessourcenFactory.CacheDataFromDB = true;
					// The changes are applied for OK and also for Yes and No, because those close
					// the dialog to move to another position and must not lose the edits.
					if (dlgRes == DialogResult.OK || dlgRes == DialogResult.Yes || dlgRes == DialogResult.No)
					{
						ProgressDialogAsync.StartProgressbar(null,Sprachtools.Translate("Bitte warten..."));
						// The update of the order positions and the customizing record run in one
						// transaction; on any error it is rolled back and the exception passed on.
						User.Current.Datenbankverbindung.BeginTransaction();
						try
						{
							TechnologieGeändertWarnung = vorkalkulation != null && (TechnologieGeändertWarnung || tad.IsModified);
							this.UpdateFertigungsauftragsPositionOnÄnderung(Fap, tad.TechPos, tad.ZuLöschendeTPMZ);
							tad.Customizing.UpdateRecord();
							User.Current.Datenbankverbindung.Commit();
						}
						catch
						{
							User.Current.Datenbankverbindung.Rollback();
							throw;
						}
					}
					MainTab = tad.SelectedMainTab;
					SubTab = tad.SelectedSubTab;
				}
			}
			finally
			{
				// The progress bar is disposed and the resource, article and operation caches are
				// reset even when the dialog was cancelled or the update threw.
				ProgressDialogAsync.DisposeProgressbar();
				PPS.Ressourcen.RessourcenFactory.CacheDataFromDB = false ;
				WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB = false;
                Arbeitsgang.CacheDataFromDB_Arbeitsgänge = false;

            }
			return dlgRes;
		}

        /// <summary>
        /// Positionen Laden
        /// </summary>
        internal void PositionenLaden()
        {
            // The position tree is read for this order and replaces the current main position.
            this.HauptPosition = FertigungsauftragPosition.GetPositionen(this);
        }
        #endregion

    }
}
