using System;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Fertigungsaufträge.Disposition;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using PPS.Fertigungsaufträge.Enum;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Zusammenfassung für FertigungsauftragPositionenClass.
	/// </summary>
	public partial class FertigungsauftragPosition : ILockableDatensatz, IFertigungsauftragPosition
	{
		#region 'kann-der-anwendungsentwickler-ergänzen'-Block

		/// <summary>
		/// Führt den Sollist-Mengen-Abgleich auf die übergebenen Parameter bezogen auf die Material- bzw. Technologiepositionen aus und entnimmt bzw. gibt das Material wieder ab.
		/// </summary>
		/// <param name="meldungen">Ein Array, in das die Fehlermeldungen geschrieben werden.</param>
		/// <param name="zuProduzierendeMenge">Die für den Abgleich zu verwendende Menge.</param>
		/// <param name="materialentnehmen">Soll Material entnommen werden.</param>
		/// <param name="sollist">Soll aufgrund der Sollmenge gerechnet werden (TRUE), oder aufgrund der zuProduzierendenMenge (FALSE)</param>
		/// <param name="mitvorhandenenbdedaten">Sollen die zusätzlichen Aufschläge (Ausschuß etc.) auf zusätzliche Materialbedarfe bei der Menge berücksichtigt werden.</param>
		/// <param name="bereitsentnommenberücksichtigen">Soll bereits entnommenes Material abgezogen werden.</param>
		/// <param name="FromMaterialEntnahme">Materialabgleich von Materialentnahmeeinzelplatz triggern. Dieser Aufruf
		/// dient zum Triggern des Materialabgleiches, sodass nicht der FA abgeschlossen, sondern aufgrund der geänderten Bedarfe
		/// das FA neu disponiert und Materialentnahme durchgeführt wird.
		/// Daher: Wenn 'true' gesetzt wird, wird KEIN Rückfrage bei abgelehnter Entnahme gestartet.</param>
		private void AbgleichenMaterialBaugruppenPosition(ArrayList meldungen, WertEinheit zuProduzierendeMenge, bool materialentnehmen, bool sollist, bool mitvorhandenenbdedaten, bool bereitsentnommenberücksichtigen, bool FromMaterialEntnahme)
		{
			if ((Typ != FAPositionsTyp.Material) && (typ != FAPositionsTyp.Technologie))
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Übergebene Auftragsposition {0} war weder Material noch Technologie. Materialmengenabgleich nicht möglich.", new String[] { PositionsNummer + " - " + Bezeichnung }));
			// Without withdrawal nothing is booked, not even IstMenge.
			if (!materialentnehmen)
				return;
			MatZuordnungBase matPos = this.TechPosMatzuordnung;
			if (matPos == null)
			{
				throw new Exception(Sprachtools.Translate("Kein Material gefunden."));
			}
			// Customer-supplied parts are not withdrawn for stock orders. A warning is only shown
			// when the call comes from the withdrawal station; otherwise the position is skipped
			// silently.
			if (matPos.IsKundenbeistellung == true && FEAuftrag.Art == FertigungsauftragArt.Lagerauftrag)
			{
				if (FromMaterialEntnahme == true)
				{
					MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Der Artikel '{0}' ist eine Kundenbeistellung.\nKundenbeistellungen können aber nur innerhalb von Kundenaufträgen verwendet werden.", new String[] { matPos.Bezeichnung }), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				} // if
				return;
			}

			// Sollmenge ermitteln
			WertEinheit sollMenge = this.SollIstAbgleichMaterialMenge(matPos, zuProduzierendeMenge, sollist, mitvorhandenenbdedaten, bereitsentnommenberücksichtigen);
			PPS.Einrichtung.PPSEinrichtung ppsEin1 = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung();

			// Articles with VariantenID up to 1 are credited straight to IstMenge with no stock
			// movement. The branches that follow only handle variant articles.
			if ((this.WaWiArtikel != null) && (this.WaWiArtikel.VariantenID <= 1))
			{
				this.IstMenge += new WertEinheit(sollMenge);
			}
			else if ((this.WaWiArtikel != null) && this.WaWiArtikel.BasisArtikel.Bestandführung) // materialscheinautomatik
			{
				// The variant article is loaded through matPos.VariantenID, not through
				// WaWiArtikel, because serial or batch handling is decided per variant.
				WaWi.Artikel.Artikelstamm.Artikel vArtikel = WaWi.Artikel.Artikelstamm.Artikel.Load(matPos.VariantenID);
				if (vArtikel.NummernverwaltungInLager)
				{
					if (sollMenge.Wert > 0m)
					{
						// Automatischer Materialscheinabgleich- und einbuchung:
						if (vArtikel.BasisArtikel.ChargenNrVerw != ChargenNrVerw.Keine && ppsEin1.Lagerhaltungsstrategie != WaWi.Artikel.Lagerverwaltung.Lagerhaltungsstrategien.Unbekannt)
						{
							PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein matSchein = FEAuftrag.MaterialEntnahmeSchein;
							// A withdrawal slip is created and saved once per order, because the
							// allocations generated below must be attached to an existing slip.
							if (FEAuftrag.MaterialEntnahmeSchein == null)
							{
								matSchein = new PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein();
								matSchein.Fertigungsauftrag = FEAuftrag;
								matSchein.Save();
							}
							// Materialentnahmscheinschnittstelle:
							Entnahmevorschlag entnahmeVorschlag = null;
							EntnahmevorschlagCollection entnahmeVorschlaege = null;
							entnahmeVorschlaege = EntnahmevorschlagCollection.Load(matPos);
							// The first proposal is preselected, so the MatPosID loop below never
							// changes it. The null check guards Count, but the foreach still needs
							// a non-null collection.
							if (entnahmeVorschlaege != null && entnahmeVorschlaege.Count > 0)
								entnahmeVorschlag = entnahmeVorschlaege[0];
							foreach (Entnahmevorschlag eV in entnahmeVorschlaege)
							{
								if (eV.MatPosID == matPos.MatZuOrdnungID && entnahmeVorschlag == null)
									entnahmeVorschlag = eV;
							}
							// Entnahemvorschlag "on the fly" erstellen
							if (entnahmeVorschlag == null)
							{
								// When no proposal exists, an automatic disposition is run first.
								// The zero-quantity proposals are then searched, because the new
								// proposal may have no quantity yet.
								if (AutoDispo.Disponieren(FEAuftrag, this, null, true) == false)
								{
									throw new Exception(Sprachtools.Translate("Es existiert kein gültiger Entnahmevorschlag."));
								} // if
								foreach (Entnahmevorschlag eV in EntnahmevorschlagCollection.LoadAuchNullmenge(matPos))
								{
									if (eV.MatPosID == matPos.MatZuOrdnungID && entnahmeVorschlag == null)
										entnahmeVorschlag = eV;
								}
							} // if
							// The already withdrawn quantity is read fresh from the bookings so
							// the proposal matches the current stock state. Null becomes zero in
							// the unit of the target quantity.
							entnahmeVorschlag.BereitsEntnommeneMenge = EntnahmeEinlagerungZuo.GetEntnommeneMenge(FEAuftrag, matPos);
							if (entnahmeVorschlag.BereitsEntnommeneMenge == null)
							{
								entnahmeVorschlag.BereitsEntnommeneMenge = new WertEinheit(0m, sollMenge.AktEinheit);
							}
							if (entnahmeVorschlag.ZuEntnehmendeMenge == null)
							{
								entnahmeVorschlag.ZuEntnehmendeMenge = new WertEinheit(0m, sollMenge.AktEinheit);
							}
							// The quantity to withdraw is always overwritten with the calculated
							// target quantity. The preceding null default therefore has no lasting
							// effect.
							entnahmeVorschlag.ZuEntnehmendeMenge = sollMenge;
							WaWi.Artikel.Artikelstamm.BasisArtikel basisart = matPos.Artikel.BasisArtikel;
							foreach (EntnahmeEinlagerungZuo einEntZuo in this.AutomatischeMaterialentnahmeGenerateEntnahmeZuordnungen(matSchein, matPos, entnahmeVorschlag, basisart, ppsEin1.Lagerhaltungsstrategie))
							{
								this.Nummern.Add(einEntZuo);
								matSchein.Positionen.Add(einEntZuo);
								// Entnahme runs after every single allocation, so each booking is
								// posted as soon as it is added to the slip.
								matSchein.Entnahme(true);
							}
							// After the automatic withdrawal, the withdrawn quantity is checked
							// against the recalculated target. This is why the same flags are
							// passed on again.
							AutomatischeMaterialEntnahmePruefeEntnahmemenge(matPos, sollist, mitvorhandenenbdedaten, bereitsentnommenberücksichtigen);
							return;
						}
						using (MaterialEntnahmeDialog matEntDia = new MaterialEntnahmeDialog(FEAuftrag, this, matPos, null, null))
						{
							// OK means the dialog has already done the withdrawal, so nothing is
							// left to book here.
							if (matEntDia.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK)
							{
								return;
							}
							else
							{
								var ikone = MessageBoxIcon.Information;
								var khinweis = Sprachtools.Translate("Sie haben die Materialentnahme abgebrochen.");
								// Coming from the single-station withdrawal, only an OK notice is
								// shown. Because OK is never Yes, a cancel there always ends in
								// "Abbruch durch Benutzer".
								if (!FromMaterialEntnahme)
								{
									khinweis += Sprachtools.Translate("\nSoll der Fertigungsauftrag wirklich fertiggestellt werden?");
									ikone = MessageBoxIcon.Question;
								}
									
								
								// Only an explicit Yes lets completion of the order continue
								// without a withdrawal. Anything else throws an
								// ApplicationException, which IstSollAbgleich collects as a
								// message.
								if (MessageBox.Show(ZephirBaseForm4.MainWindow,
									khinweis, Sprachtools.Translate("Materialentnahme abgebrochen"),
									FromMaterialEntnahme ? MessageBoxButtons.OK : MessageBoxButtons.YesNo,
									ikone) != DialogResult.Yes)
									throw new ApplicationException(Sprachtools.Translate("Abbruch durch Benutzer."));
							}
						} // using
					}
				}
				else
				{
					if (sollMenge.Wert > 0m)
					{
						// Automatischer Materialscheinabgleich- und einbuchung:
						PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein matSchein = FEAuftrag.MaterialEntnahmeSchein;
						if (FEAuftrag.MaterialEntnahmeSchein == null)
						{
							matSchein = new PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein();
							matSchein.Fertigungsauftrag = FEAuftrag;
							matSchein.Save();
						}
						// Materialentnahmscheinschnittstelle:
						Entnahmevorschlag entnahmeVorschlag = null;
						EntnahmevorschlagCollection entnahmeVorschlaege = null;
						entnahmeVorschlaege = EntnahmevorschlagCollection.Load(matPos);
						if (entnahmeVorschlaege != null && entnahmeVorschlaege.Count > 0)
							entnahmeVorschlag = entnahmeVorschlaege[0];
						foreach (Entnahmevorschlag eV in entnahmeVorschlaege)
						{
							if (eV.MatPosID == matPos.MatZuOrdnungID && entnahmeVorschlag == null)
								entnahmeVorschlag = eV;
						}
						// Entnahemvorschlag "on the fly" erstellen
						if (entnahmeVorschlag == null)
						{
							if (AutoDispo.Disponieren(FEAuftrag, this, null, true) == false)
							{
								throw new Exception(Sprachtools.Translate("Es existiert kein gültiger Entnahmevorschlag."));
							} // if
							foreach (Entnahmevorschlag eV in EntnahmevorschlagCollection.LoadAuchNullmenge(matPos))
							{
								if (eV.MatPosID == matPos.MatZuOrdnungID && entnahmeVorschlag == null)
									entnahmeVorschlag = eV;
							}
						} // if
						entnahmeVorschlag.BereitsEntnommeneMenge = EntnahmeEinlagerungZuo.GetEntnommeneMenge(FEAuftrag, matPos);
						if (entnahmeVorschlag.BereitsEntnommeneMenge == null)
						{
							entnahmeVorschlag.BereitsEntnommeneMenge = new WertEinheit(0m, sollMenge.AktEinheit);
						}
						if (entnahmeVorschlag.ZuEntnehmendeMenge == null)
						{
							entnahmeVorschlag.ZuEntnehmendeMenge = new WertEinheit(0m, sollMenge.AktEinheit);
						}
						entnahmeVorschlag.ZuEntnehmendeMenge = sollMenge;
						WaWi.Artikel.Artikelstamm.BasisArtikel basisart = matPos.Artikel.BasisArtikel;
						foreach (EntnahmeEinlagerungZuo einEntZuo in this.AutomatischeMaterialentnahmeGenerateEntnahmeZuordnungen(matSchein, matPos, entnahmeVorschlag, basisart, ppsEin1.Lagerhaltungsstrategie))
						{
							this.Nummern.Add(einEntZuo);
							matSchein.Positionen.Add(einEntZuo);
							matSchein.Entnahme(true);
						}
						AutomatischeMaterialEntnahmePruefeEntnahmemenge(matPos, sollist, mitvorhandenenbdedaten, bereitsentnommenberücksichtigen);
						return;
					}
				}
			}
			else if ((this.WaWiArtikel != null) && !this.WaWiArtikel.BasisArtikel.Bestandführung)
			{
				// For articles without stock keeping, IstMenge is booked directly and only the
				// reservation is reduced. The last proposal matching MatPosID is used.
				this.IstMenge += new WertEinheit(sollMenge);
				// #4.1.4
				// Reservierung verringern/ganz löschen
				Entnahmevorschlag entnahmeVorschlag = null;
				EntnahmevorschlagCollection entnahmeVorschlaege = null;
				entnahmeVorschlaege = EntnahmevorschlagCollection.Load(matPos);
				if (entnahmeVorschlaege != null)
					foreach (Entnahmevorschlag eV in entnahmeVorschlaege)
					{
						if (eV.MatPosID == matPos.MatZuOrdnungID)
							entnahmeVorschlag = eV;
					}
				if (entnahmeVorschlag != null)
				{
					// Ist_Bestand berichtigen
					Lagerplanung lagPlan = new Lagerplanung(entnahmeVorschlag.ReservID);
					if (lagPlan.Menge > 0m)
					{
						// The target quantity is converted from the PPS unit into the sales unit,
						// because the reservation is kept in the sales unit. The reservation is
						// only touched while it is positive and never drops below zero.
						lagPlan.Menge -= (WaWiArtikel.BasisArtikel.PpsEinheitZuVkEinheit(sollMenge.Convert(WaWiArtikel.BasisArtikel.PPSEinheit).Wert));
						if (lagPlan.Menge < 0m)
							lagPlan.Menge = 0m;
						lagPlan.Save();
					} // if
				} // if
			}
		}

		/// <summary>
		/// Führt den Sollist-Mengen-Abgleich auf die übergebenenParameter aus.
		/// </summary>
		/// <param name="unterPositionenAbgleichen">Sollist-Abgleich auch für UnterPositionen ausführen.</param>
		/// <param name="meldungen">Ein Array, in das die Fehlermeldungen geschrieben werden.</param>
		/// <param name="zuProduzierendeMenge">Die für den Abgleich zu verwendende Menge.</param>
		/// <param name="materialentnehmen">Soll Material entnommen werden.</param>
		/// <param name="sollist">Soll aufgrund der Sollmenge gerechnet werden (TRUE), oder aufgrund der zuProduzierendenMenge (FALSE)</param>
		/// <param name="mitvorhandenenbdedaten">Sollen die zusätzlichen Aufschläge (Ausschuß etc.) auf zusätzliche Materialbedarfe bei der Menge berücksichtigt werden.</param>
		/// <param name="bereitsentnommenberücksichtigen">Soll bereits entnommenes Material abgezogen werden.</param>
		/// <param name="fromMaterialEntnahme">Materialabgleich von Materialentnahmeeinzelplatz triggern. Dieser Aufruf
		/// dient zum Triggern des Materialabgleiches, sodass nicht der FA abgeschlossen, sondern aufgrund der geänderten Bedarfe
		/// das FA neu disponiert und Materialentnahme durchgeführt wird.
		/// Daher: Wenn 'true' gesetzt wird, wird KEIN Rückfrage bei abgelehnter Entnahme gestartet.</param>
		public void IstSollAbgleich(bool unterPositionenAbgleichen, ArrayList meldungen, WertEinheit zuProduzierendeMenge, bool materialentnehmen, bool sollist, bool mitvorhandenenbdedaten, bool bereitsentnommenberücksichtigen, bool fromMaterialEntnahme)
		{
			#region Abgleich für die eigene Position sichern
			try
			{
				// Work steps are only reconciled while a quantity is still open and the step is
				// not finished. Everything else goes down the material path.
				if ((this.Typ == FAPositionsTyp.Arbeitsgang) && (this.MengeEF.Wert > 0.0m) && (this.Status != (Int32)ArbeitsgangStatus.Fertiggestellt))
				{
					this.AbgleichenArbeitsgangPosition(sollist, zuProduzierendeMenge);
				}
				else
				{
					if (materialentnehmen && (this.Typ == FAPositionsTyp.Material || this.Typ == FAPositionsTyp.Technologie))
					{
						// Both branches do the same thing, so IstMenge above SollMenge does not
						// stop a further withdrawal.
						if (this.IstMenge <= this.SollMenge)
						{
							this.AbgleichenMaterialBaugruppenPosition(meldungen, zuProduzierendeMenge, materialentnehmen, sollist, mitvorhandenenbdedaten, bereitsentnommenberücksichtigen, fromMaterialEntnahme);
						}
						else
						{
							this.AbgleichenMaterialBaugruppenPosition(meldungen, zuProduzierendeMenge, materialentnehmen, sollist, mitvorhandenenbdedaten, bereitsentnommenberücksichtigen, fromMaterialEntnahme);
						}
					}
					else
					{
						// This return also skips the sub-positions, so without withdrawal the
						// sub-positions of a material or other position are never reconciled.
						return;
					} // if
				} // if
				this.SetModified();
			}
			catch (ApplicationException appE)
			{
				if (meldungen != null)
					meldungen.Add(appE.Message);
			} // try

			#endregion

			// Sub-positions are reconciled even when the own position failed with an
			// ApplicationException, because that exception is only recorded in meldungen. Other
			// exception types propagate and stop the whole reconciliation.
			if (unterPositionenAbgleichen == false)
				return;

			// UnterPositionsabgleich
			Ausschuss.ConvertTo(this.SollMenge.AktEinheit);
			// Iterates from the last sub-position to the first, and each sub-position is
			// reconciled against its own SollMenge rather than the quantity passed to this call.
			// The recursion descends the whole tree when unterPositionenAbgleichen is true.
			for (int index = this.UnterPositionen.Count - 1; index >= 0; index--)
			{
				FertigungsauftragPosition feP;
				feP = (FertigungsauftragPosition)this.UnterPositionen[index];
				feP.IstSollAbgleich(unterPositionenAbgleichen, meldungen, feP.SollMenge, materialentnehmen, sollist, mitvorhandenenbdedaten, bereitsentnommenberücksichtigen, fromMaterialEntnahme);
			}
		}

		/// <summary>
		/// Gibt die Menge zurück, die zum Abgleichen der IstMenge bei Materialpositionen mit der SollMenge benötigt wird.
		/// </summary>
		/// <param name="matPos">Auf die IstMenge anzurechnende MatPosition.</param>
		/// <param name="zuProduzierendeMenge">Die Grundmenge für den Produktionsauftrag.</param>
		/// <param name="sollist">Soll aufgrund der Sollmenge gerechnet werden (TRUE), oder aufgrund der zuProduzierendenMenge (FALSE)</param>
		/// <param name="mitvorhandenenbdedaten">Sollen die zusätzlichen Aufschläge (Ausschuß etc.) auf zusätzliche Materialbedarfe bei der Menge berücksichtigt werden.</param>
		/// <param name="bereitsentnommenberücksichtigen">Soll bereits gebuchtes Material abgezogen werden.</param>
		/// <returns></returns>
		public WertEinheit SollIstAbgleichMaterialMenge(MatZuordnungBase matPos, WertEinheit zuProduzierendeMenge, bool sollist, bool mitvorhandenenbdedaten, bool bereitsentnommenberücksichtigen)
		{
			if ((Typ != FAPositionsTyp.Material) && (Typ != FAPositionsTyp.Technologie))
				throw new ApplicationException(Sprachtools.Translate("{0} - {1}: Ungültiger Positionstyp {2} für einen Materialmengenabgleich.", new String[] { this.PositionsNummer, this.Bezeichnung, this.Typ.ToString() }));

			// A missing material assignment yields zero in the target unit instead of an error.
			if (matPos == null)
				return new WertEinheit(0, this.SollMenge.AktEinheit);

			WertEinheit sollMenge = new WertEinheit(0, this.SollMenge.AktEinheit);
			WertEinheit arbJeTeil = new WertEinheit(0, this.OberPosition.SollMenge.AktEinheit);

			if (zuProduzierendeMenge == null)
			{
				zuProduzierendeMenge = new WertEinheit(0, this.OberPosition.SollMenge.AktEinheit);
			}

			if (sollist)
			{
				// With actual data taken into account, the larger of target and actual quantity of
				// the parent position is the base, so overproduction is not under-supplied with
				// material.
				arbJeTeil += (mitvorhandenenbdedaten && (this.OberPosition.SollMenge < this.OberPosition.IstMenge) ? this.OberPosition.IstMenge : this.OberPosition.SollMenge);
			}
			else
			{
				arbJeTeil += zuProduzierendeMenge;
			}
			if (mitvorhandenenbdedaten)
			{
				if (!sollist)
				{
					// Without sollist the base is zuProduzierendeMenge plus the actual quantity
					// already reported. Example: 10 to produce and 4 already done gives 14 before
					// scrap and extra work are added.
					arbJeTeil += this.OberPosition.IstMenge;
				}
				arbJeTeil += (this.OberPosition.Ausschuss + this.OberPosition.Mehrarbeit);
			}

			WertEinheit MatLaufindex = new WertEinheit(0, matPos.GetMengeVar().AktEinheit);

			foreach (MaterialPosition mP in this.OberPosition.TechPosition.MaterialCollection)
			{
				if (matPos.TechPosID == mP.TechPosID)
				{
					// If several material positions share the TechPosID, the last match wins; with
					// no match the factor stays 0.
					MatLaufindex.Wert = mP.MaterialFaktor;
				}
			}

			// MengeVar and MengeFix are converted to the unit of MengeFix and written back into
			// matPos, so the calculation works in one unit. This changes the passed-in object for
			// later callers.
			matPos.MengeVar = matPos.MengeVar.Convert(EinheitenTabelle.GetEinheitByID(matPos.MengeFix.AktEinheit.ID));
			matPos.MengeFix = matPos.MengeFix.Convert(EinheitenTabelle.GetEinheitByID(matPos.MengeFix.AktEinheit.ID));
			sollMenge = PPS.PPSUtils.KalkulationMatrix.BerechneMaterialMenge(arbJeTeil.Wert, matPos.MengeVar, matPos.MengeFix, MatLaufindex);

			if (bereitsentnommenberücksichtigen)
			{
				// Subtracting IstMenge can make the result negative. Callers only withdraw when
				// the value is above 0.
				sollMenge -= this.IstMenge;
			}

			return sollMenge;
		}

		/// <summary>
		/// Gibt den nachfolgenden Arbeitsschritt eines Fertigungsauftrages zurück.
		/// </summary>
		/// <returns></returns>
		private FertigungsauftragPosition ErmittelNachfolger()
		{
			FertigungsauftragPosition nachfolger = null;
			ArrayList hPs = null;
			FertigungsauftragPosition result = null;
			bool istNachfolger = false;

			hPs = this.feAuftrag.HauptPosition.UnterPositionen;

			// Collection sortieren
			hPs.Sort(new FertigungsauftragPositionComparer());

			// The last position after sorting has no successor. An empty list would throw here.
			if (((FertigungsauftragPosition)hPs[hPs.Count - 1]).ID == this.ID)
			{
				return null;
			}

			// Nachfolger suchen
			for (int i = 0; i < hPs.Count; i++)
			{
				istNachfolger = false;
				nachfolger = (FertigungsauftragPosition)hPs[i];

				// Only positions with a higher position number are candidates. Positions that are
				// marked as simultaneous in this position's conditions are skipped, and the first
				// other position is returned.
				if (PositionsnummernComparer.Compare(this.aPositionsNummer, nachfolger.PositionsNummer) == -1)
				{
					foreach (BedingungPosition bP in this.techPosition.BedingungCollection)
					{
						if ((bP.BedTyp == BedingungsTyp.Gleichzeitig) && (bP.PosNummer == nachfolger.TechPosition.PositionsNummer))
						{
							istNachfolger = true;
							break;
						}
					}
					if (!istNachfolger)
					{
						result = nachfolger;
						break;
					}
				}
			}

			return result;
		}
		#endregion
	}
}
