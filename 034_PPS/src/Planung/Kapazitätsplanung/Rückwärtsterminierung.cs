/*
 * Schedules a production order backwards from a given end date; constructing the object runs the
 * whole calculation at once, with a progress dialog shown and all steps inside one database
 * transaction. Technology positions are walked from last to first, and each becomes a planning
 * position. Its end is the given end date for the last position; for earlier ones it comes from
 * conditions recorded on positions already planned. Throughput and setup start times are then
 * derived backwards from that end through shift capacity builders. Afterwards the list is reversed
 * into technology order, and any exception rolls back the transaction, clears the planning
 * positions and shows a message box.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;

using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Arbeitsgänge;

namespace PPS.Planung.Kapazitätsplanung
{
	/// <summary>
	/// Zusammenfassung für Rückwärtsterminierung.
	/// </summary>
	public class Rückwärtsterminierung : BaseTerminierung
	{
		/// <summary>
		/// Finish time for the last technology position; all earlier positions are scheduled
		/// backwards from it.
		/// </summary>
		private DateTime enddatum;

		public Rückwärtsterminierung(Fertigungsauftrag fa, DateTime enddatum, GrobplanungDK planung) : base()
		{
			this.fa = fa;
			this.tech = this.fa.Technologie;
			this.planung = planung;

			// Only positions of the types Arbeitsgang and Technologie are collected; their count
			// sets the progress maximum, while the loop itself runs over the technology position
			// collection.
			ArrayList kriterien = new ArrayList();
			kriterien.Add(FAPositionsTyp.Arbeitsgang);
			kriterien.Add(FAPositionsTyp.Technologie);
			this.faPositionen = this.fa.GetAllePositionen(kriterien);
			this.enddatum = enddatum;

			ProgressDialog3 pd2 = new ProgressDialog3();
			pd2.Text = Sprachtools.Translate("Der Fertigungsauftrag {0} wird rückwärtsterminiert", this.fa.AuftragNummer);
			pd2.ShowCancelButton = false;
			// The dialog is shown non-modally before the calculation and is closed in the finally
			// block, so it disappears both on success and on failure.
			pd2.Show(ZephirBaseForm4.MainWindow);

			// Planning runs synchronously inside the constructor, so creating the object already
			// writes the planning positions and commits or rolls back.
			ProgressBerechnePositionen(pd2);
		}


        /// <summary>
        /// Verlegt die Methodenaufrufe ins try-Catch
        /// </summary>
        private void ProgressBerechnePositionen(ProgressDialog3 pd)
        {
            try
            {
                // All three steps share one transaction, so an error in any of them undoes the
                // database work of all.
                User.Current.Datenbankverbindung.BeginTransaction();

                FertigungsauftragPlanen(pd);
                // The reversal has to come after planning, because planning appends positions from
                // latest to earliest.
                PositionenDrehen();
                StartUndEndeBestimmen();

                User.Current.Datenbankverbindung.Commit();
            }
            catch (ApplicationException app)
            {
                // ApplicationException carries the expected planning errors, such as missing
                // resources, and is shown as a warning; any other exception is shown as a severe
                // error. Both paths clear planning.Positions so that no partial plan remains.
                MessageBox.Show(ZephirBaseForm4.MainWindow, app.Message, Sprachtools.Translate("Anwendungsfehler"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                User.Current.Datenbankverbindung.Rollback();
                planung.Positionen.Clear();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ZephirBaseForm4.MainWindow, ex.Message, Sprachtools.Translate("Schwerer Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                User.Current.Datenbankverbindung.Rollback();
                planung.Positionen.Clear();
            }
            finally
            {
                pd.CloseDialog(false);
            }
        }

		private void FertigungsauftragPlanen(ProgressDialog3 pd)
		{
			// The dialog may be null, so every progress call is guarded.
			if (pd != null)
				pd.SetMaximum(this.faPositionen.Count);

            //Loop über Technologieposition
            for (int iter = tech.Positioncollection.Count - 1; iter >= 0; --iter)
			{
                TechnologiePosition tp = this.tech.Positioncollection[iter];
                Arbeitsgang ag = new Arbeitsgang(tp.KomponentID);

                // The builders stay null when the matching time component is absent;
                // skb_bearbeiten can also be set by the condition calculation through ref and is
                // replaced again if machine time exists.
                SchichtKapazitätBuilder skb_einrichten = null;
                SchichtKapazitätBuilder skb_bearbeiten = null;

                GrobplanungPosition gp = new GrobplanungPosition(this.planung.ID, tp);
                //auf Enddatum setzen oder im Fall einer Bedingung bestimmen
                if (iter == tech.Positioncollection.Count - 1)
                {
                    // Only the last technology position ends exactly at the given date; every
                    // earlier one depends on positions already added, which is why the loop runs
                    // backwards.
                    gp.Ende = enddatum;
                }
                else
                {
                    //über Bedingungen bestimmen
                    gp.Ende = AusBedingungenEnddatumUndUhrzeitBerechnen(tp, ref gp, ref skb_bearbeiten, ag);
                }

                //Fahre jetzt mit der Planung für DZ fort.
                if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch != null)
				{
					//Nun muss die Stückzahl mit den Verteilerfaktoren modifiziert
					//werden, weil die Vorgabezeiten in Minuten auf die Stückzeit
					//gehen.
					int minDz = (int)(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert*Einplaner.MengeBestimmen(tp.PosID, this.fa));

					//ArbeitsgangDurchlaufressourcen besorgen
                    ArrayList ressDurchlauf = RessourcenAuflöser.RessourcenAuflösen(new ArrayList(RessourcenAuflöser.RessourcenAnhandKriterienExtrahieren(ag.Eigenleistung.Ressourcen,
                                                                                                    Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf)),
                                                                                                    gp.Ende,
                                                                                                    minDz,
                                                                                                    Planungstyp.rückwärts,
                                                                                                    false);

                    // A position with machine time but no throughput resources aborts the whole
                    // plan, and the transaction is then rolled back.
                    if (ressDurchlauf.Count == 0)
					{
						throw new ApplicationException(Sprachtools.Translate("Dem Arbeitsgang {0} wurden keine Ressourcen zum Durchlaufen zugewiesen! Die Planung wird abgebrochen!", ag.Nummer));
					}
					skb_bearbeiten = new SchichtKapazitätBuilder(ressDurchlauf);

					// Throughput start is computed from the end, the minute count (machine minutes
					// per piece times quantity) and the resources' shift builder; setup must
					// finish where throughput starts.
					gp.DZStart = StartDatumUhrzeit(gp.Ende, skb_bearbeiten, minDz);
					gp.RZEnde = gp.DZStart;
				}
				else
				{
					// Without machine time throughput takes no span, so setup ends at the
					// position's end.
					gp.DZStart = gp.Ende;
					gp.RZEnde = gp.Ende;
				}

				if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null) 
				{
					// Unlike throughput minutes, setup minutes are not multiplied by the quantity.
					int minRZ = (int)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert;

                    //ArbeitsgangRüstressourcen besorgen
					ArrayList ressRüst = RessourcenAuflöser.RessourcenAuflösen(new ArrayList(RessourcenAuflöser.RessourcenAnhandKriterienExtrahieren(ag.Eigenleistung.Ressourcen,
                                                                                                    Einplanung.Datenklassen.Bearbeitungstyp.Rüst)),
                                                                                                    gp.RZEnde,
                                                                                                    minRZ,
                                                                                                    Planungstyp.rückwärts,
                                                                                                    false);

                    if(ressRüst.Count == 0) 
					{
						throw new ApplicationException(Sprachtools.Translate("Dem Arbeitsgang {0} wurden keine Ressourcen zum Rüsten zugewiesen! Die Planung wird abgebrochen!", ag.Nummer));
					}

					skb_einrichten = new SchichtKapazitätBuilder(ressRüst);

					// Setup is scheduled backwards from the setup end in the same way, using the
					// setup resources.
					gp.Start = StartDatumUhrzeit(gp.RZEnde, skb_einrichten, minRZ);
				}
				else 
				{
					// Without setup time the position starts where setup would have ended.
					gp.Start = gp.RZEnde;
				}

				// The builders are kept on the position, with null for an absent time component.
				gp.SKB_Einrichten = skb_einrichten;
				gp.SKB_Bearbeiten = skb_bearbeiten;

				// Appending means planning.Positions runs from last to first technology position
				// until it is reversed.
				this.planung.Positionen.Add(gp);

				if (pd != null)
					pd.Increment(1);
			}//Ende Loop über Technologieposition
		}

		/// <summary>
		/// Dreht die Positionen in der Planung um, so dass die Positionen
		/// vorwärts terminiert sind.Die Reihenfolge in der technsichen Position
		/// wird korrekt wiederspigelt.
		/// </summary>
		private void PositionenDrehen()
		{
			// Reversing restores technology order, so the first list entry is the earliest
			// position.
			this.planung.Positionen.Reverse();
		}

		private DateTime StartDatumUhrzeit(DateTime endDate, SchichtKapazitätBuilder skb, int minuten) 
		{
			// Passes the minutes, the end time and the builder on to Einplaner.StartBestimmen.
			return Einplaner.StartBestimmen(minuten, endDate, skb);
		}

		private DateTime AusBedingungenEnddatumUndUhrzeitBerechnen(TechnologiePosition tp, ref GrobplanungPosition gpp_aktuell, ref SchichtKapazitätBuilder skb_bearbeiten_aktuell, Arbeitsgang ag)
		{
			// bedingungspositionen and gppbedingungen are filled together, so equal indices pair a
			// condition with the planning position that holds it; counter below relies on this
			// pairing.
			ArrayList bedingungspositionen = new ArrayList();
			ArrayList gppbedingungen = new ArrayList();
			ArrayList endzeiten = new ArrayList();

			//Suchen nach Bedingungen
			foreach (GrobplanungPosition gpp in this.planung.Positionen)
			{
                // Searches the already planned, later positions for conditions whose PositionID
                // names the current technology position.
                if (gpp.TechPos.BedingungCollection != null)
                {
                    foreach (BedingungPosition bp in gpp.TechPos.BedingungCollection)
                    {
                        if (bp.PositionID == tp.PosID)
                        {
                            bedingungspositionen.Add(bp);
                            gppbedingungen.Add(gpp);
                        }
                    }
                }
            }

            if (bedingungspositionen.Count == 0)  //es lag keine Abhängigkeit vor. Termin in der aktuellen gpp
            {
                // With no condition, the most recently added position is used, which is the direct
                // successor in technology order; its start becomes this position's end, and the
                // current PosID is recorded on it.
                GrobplanungPosition aktuelle_gpp = (GrobplanungPosition)this.planung.Positionen[this.planung.Positionen.Count - 1];
                ((GrobplanungPosition)this.planung.Positionen[this.planung.Positionen.Count - 1]).Bedingungspositionen.Add(tp.PosID);
                endzeiten.Add(aktuelle_gpp.Start);
            }
            else
            {
                int counter = 0;
                foreach (BedingungPosition bp in bedingungspositionen)
                {
                    GrobplanungPosition abhaengigePosition = (GrobplanungPosition)gppbedingungen[counter];

                    //wenn prozentual fertig switch
                    if (bp.BedTyp == BedingungsTyp.ProzentFertig)
                    {
                        // Percent-finished condition, for example quantity 200 and 25 percent:
                        // menge_prozent_bed is 50 and rechnenmenge is 150, so the minutes are
                        // machine minutes per piece times 150.
                        decimal menge_prozent_bed = new Decimal(0);
                        decimal gesamt_menge = MengeBestimmen(tp);
                        decimal prozent = bp.BedWertProzent;

                        menge_prozent_bed = (MengeBestimmen(tp) * prozent) / 100;
                      
                        decimal rechnenmenge = gesamt_menge - menge_prozent_bed;

                        int minDzBer = 0;
                        if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch != null)
                        {
                            minDzBer = (int) (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert * rechnenmenge);
                        }

                        // The throughput resources are resolved forwards from the dependent
                        // position's start, not backwards.
                        ArrayList ressDurchlauf_Berechnung = RessourcenAuflöser.RessourcenAuflösen(new ArrayList(RessourcenAuflöser.RessourcenAnhandKriterienExtrahieren(ag.Eigenleistung.Ressourcen,
                                                                                                            Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf)),
                                                                                                            abhaengigePosition.Start,
                                                                                                            minDzBer,
                                                                                                            Planungstyp.vorwärts,
                                                                                                            false);

                        if (ressDurchlauf_Berechnung.Count == 0)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Dem Arbeitsgang {0} wurden keine Ressourcen zum Durchlaufen zugewiesen! Die Planung wird abgebrochen!", ag.Nummer));
                        }
                        skb_bearbeiten_aktuell = new SchichtKapazitätBuilder(ressDurchlauf_Berechnung);

                        // The computed end is the start of the dependent position plus the minutes
                        // over the shift builder, and this builder is left in the caller's
                        // skb_bearbeiten.
                        DateTime berechnete_Endzeit = Einplanung.Einplaner.EndeBestimmen(minDzBer, abhaengigePosition.Start, skb_bearbeiten_aktuell);

                        // The condition is recorded on every planned position with the dependent
                        // position's TechPosID.
                        foreach (GrobplanungPosition gpp in this.planung.Positionen)
                        {
                            if (gpp.TechPosID == abhaengigePosition.TechPosID)
                            {
                                gpp.Bedingungspositionen.Add(tp.PosID); //Bedingung übermitteln
                            }
                        }
                        endzeiten.Add(berechnete_Endzeit);
                    } //wenn gleichzeitig switch
                    else if (bp.BedTyp == BedingungsTyp.Gleichzeitig)
                    {
                        // For a simultaneous condition this position must end when the dependent
                        // position ends.
                        endzeiten.Add(abhaengigePosition.Ende);
                    } //switch ende
                    counter++;
                }
            }

            // Conditions of any other type add no candidate; if none was added, the result is
            // DateTime.MaxValue.
            return Früheste_Zeit(endzeiten);
        }

        private DateTime Früheste_Zeit(ArrayList zeiten)
        {
            // MaxValue as the start ensures that any real time in the list replaces it.
            DateTime früheste_Zeit = DateTime.MaxValue;
            foreach (DateTime dt in zeiten)
            {
                if (dt < früheste_Zeit)
                {
                    früheste_Zeit = dt;
                }
            }
            return früheste_Zeit;
        }
    }
}
