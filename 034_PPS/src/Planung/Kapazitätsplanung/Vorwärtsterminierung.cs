/*
 * Schedules a production order forward from a given start date. The constructor collects the
 * order's positions, shows a progress dialog and runs the whole planning inside one database
 * transaction. Each technology position becomes a rough-planning position. Its start is the start
 * date for the first position, or else comes from its conditions on positions already planned.
 * Setup and processing ends are then found by resolving resources and walking shift capacity
 * forward by minutes. Results build up in planung.Positionen, which later positions read, so
 * positions must be planned in collection order.
 */
using System;
using System.Collections;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using PPS.Planung.Technologien.PositionenUndCollections;

namespace PPS.Planung.Kapazitätsplanung
{
	/// <summary>
	/// Terminierung für Vorwärtsplanung.
	/// </summary>
	public class Vorwärtsterminierung : BaseTerminierung
	{
		#region Fields

		/// <summary>
		/// Start of the first technology position only; later positions take their start from their
		/// conditions.
		/// </summary>
		private DateTime startdatum;

		#endregion

		#region Constructors

		/// <summary>
		/// Vorwärtsterminierung.
		/// </summary>
		/// <param name="fa">Der Fertigungsauftrag.</param>
		/// <param name="startdatum">Das Startdatum.</param>
		/// <param name="planung">Die Grobplanung.</param>
		public Vorwärtsterminierung(Fertigungsauftrag fa, DateTime startdatum, GrobplanungDK planung) : base()
		{
			this.fa = fa;
			this.planung = planung;
			this.tech = this.fa.Technologie;

			// Only work-step and technology positions of the order are collected; their count
			// sizes the progress bar.
			var types = new ArrayList(2);
			types.Add(FAPositionsTyp.Arbeitsgang);
			types.Add(FAPositionsTyp.Technologie);
			this.faPositionen = this.fa.GetAllePositionen(types);

			this.startdatum = startdatum;

			var pd = new ProgressDialog3();
			pd.Text = Sprachtools.Translate(
				"Der Fertigungsauftrag {0} wird vorwärtsterminiert",
				this.fa.AuftragNummer);
			pd.ShowCancelButton = false;
			pd.Show(ZephirBaseForm4.MainWindow);

			// Scheduling runs inside the constructor, so creating the object performs the full
			// planning and its database writes.
			this.ProgressBerechnePositionen(pd);
		}

		#endregion

		#region Methods

		private void ProgressBerechnePositionen(ProgressDialog3 pd)
		{
			try
			{
				// Planning and start/end determination share one transaction, so a failure
				// anywhere undoes all of it.
				User.Current.Datenbankverbindung.BeginTransaction();
				this.FertigungsauftragPlanen(pd);
				// Runs only after every position has been added to planung.Positionen.
				this.StartUndEndeBestimmen();

				User.Current.Datenbankverbindung.Commit();
			}
			catch (ApplicationException e)
			{
				MessageBox.Show(
					ZephirBaseForm4.MainWindow,
					e.Message,
					Sprachtools.Translate("Anwendungsfehler"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);

				// After a rollback the position list is cleared, so the caller gets an empty
				// planning rather than a partial one.
				User.Current.Datenbankverbindung.Rollback();

				this.planung.Positionen.Clear();
				return;
			}
			catch (Exception e)
			{
				MessageBox.Show(
					ZephirBaseForm4.MainWindow,
					e.Message,
					Sprachtools.Translate("Schwerer Fehler"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);

				User.Current.Datenbankverbindung.Rollback();

				this.planung.Positionen.Clear();
				return;
			}
			finally
			{
				// The dialog is closed on success and on both error paths.
				pd.CloseDialog(false);
			}
		}

		private void FertigungsauftragPlanen(ProgressDialog3 pd)
		{
			if (pd != null)
			{
				pd.SetMaximum(this.faPositionen.Count);
			}

			for (int i = 0; i < this.tech.Positioncollection.Count; i++)
			{
				TechnologiePosition tp = this.tech.Positioncollection[i];
				Arbeitsgang arg = new Arbeitsgang(tp.KomponentID);

				SchichtKapazitätBuilder ska_rüsten = null;
				SchichtKapazitätBuilder ska_durchlauf = null;

				GrobplanungPosition gp = new GrobplanungPosition(this.planung.ID, tp);

				#region Start bestimmen

				// Only the first position uses the given start date, even if it has conditions.
				if (i == 0)
				{
					// Für die erste Grobplanungsposition wird das Startdatum eingesetzt.
					gp.Start = this.startdatum;
				}
				else
				{
					// Bestimmung des Startdatums nach den Bedingungen der Grobplanungsposition.
					gp.Start = this.AusBedingungenStartdatumUndUhrzeitBerechnen(tp, ref gp);
				}

				#endregion

				#region RZEnde bestimmen

				if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null)
				{
					// The setup time is converted and then cast to int, so fractional minutes are
					// dropped.
					int minZeitRüsten = (int)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert;
					ArrayList ra_Rüsten = Einplanung.RessourcenAuflöser.RessourcenAuflösen(
						new ArrayList(Einplanung.RessourcenAuflöser.RessourcenAnhandKriterienExtrahieren(
						arg.Eigenleistung.Ressourcen,
						Bearbeitungstyp.Rüst)),
						gp.Start,
						minZeitRüsten,
						Planungstyp.vorwärts,
						false);

					// Throwing ApplicationException here ends up in the first catch, which rolls
					// back and clears the planning.
					if (ra_Rüsten.Count == 0)
					{
						throw new ApplicationException(Sprachtools.Translate(
							"Dem Arbeitsgang {0} wurden keine Ressourcen zum Rüsten zugewiesen! Die Planung wird abgebrochen!",
							arg.Nummer));
					}

					ska_rüsten = new SchichtKapazitätBuilder(ra_Rüsten);
					// Processing starts exactly when setup ends, so DZStart is set to RZEnde.
					gp.RZEnde = this.EndDatumUhrzeit(gp.Start, ska_rüsten, minZeitRüsten);

					// Der DZStart entspricht dem RZ Ende.
					gp.DZStart = gp.RZEnde;
				}
				else
				{
					// RZEnde = Start, wenn ein Arbeitsgang keine Vorgabezeiten hat, da das Programm dann evtl. behauptet
					// dass es 20 Minuten rüstet.
					gp.RZEnde = gp.Start;
					// Without setup time, setup takes no time and processing starts at the
					// position's start.
					gp.DZStart = gp.Start;
				}

				#endregion

				#region DZEnde bestimmen

				if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch != null)
				{
					// Per-unit time multiplied by the quantity, truncated after multiplying; e.g.
					// 1.5 min × 7 units = 10.5, which gives 10 minutes.
					int mengeInMinuten =
						(int)(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert
						* Einplaner.MengeBestimmen(tp.PosID, this.fa));

					ArrayList ra_Durchlauf = Einplanung.RessourcenAuflöser.RessourcenAuflösen(
						new ArrayList(Einplanung.RessourcenAuflöser.RessourcenAnhandKriterienExtrahieren(
						arg.Eigenleistung.Ressourcen,
						Bearbeitungstyp.Durchlauf)),
						gp.DZStart,
						mengeInMinuten,
						Planungstyp.vorwärts,
						false);

					if (ra_Durchlauf.Count == 0)
					{
						throw new ApplicationException(Sprachtools.Translate(
							"Dem Arbeitsgang {0} wurden keine Ressourcen zum Durchlaufen zugewiesen! Die Planung wird abgebrochen!",
							arg.Nummer));
					}

					ska_durchlauf = new SchichtKapazitätBuilder(ra_Durchlauf);
					gp.Ende = this.EndDatumUhrzeit(gp.DZStart, ska_durchlauf, mengeInMinuten);
				}
				else
				{
					// Without a processing time the position ends where processing would start.
					gp.Ende = gp.DZStart;
				}

				#endregion

				// The processing builder is kept on the position because a later percent-complete
				// condition walks its shifts to find a partial end.
				gp.SKB_Einrichten = ska_rüsten;
				gp.SKB_Bearbeiten = ska_durchlauf;

				// Adding the position here makes it visible to the condition lookups of all
				// following positions.
				this.planung.Positionen.Add(gp);

				if (pd != null)
				{
					pd.Increment(1);
				}
			}
		}

		/// <summary>
		/// Formt das übergebene Datum um und addiert die Uhrzeiten.
		/// </summary>
		/// <param name="beginDate">Das Datum.</param>
		/// <param name="skb">Die SchichtKapazitätBuilder.</param>
		/// <param name="minuten">Die Minuten zum addieren.</param>
		/// <returns>Das Endatum und die Endzeit.</returns>
		private DateTime EndDatumUhrzeit(DateTime beginDate, SchichtKapazitätBuilder skb, int minuten)
		{
			// Advances beginDate by the given minutes across the builder's shift capacity.
			return Einplaner.EndeBestimmen(minuten, beginDate, skb);
		}

		/// <summary>
		/// Bestimmt das passende Startdatum und die Uhrzeit nach den Bedingungen.
		/// Wenn keine Bedingungen vorhanden sind wird das Ende der vorherigen Position genommen.
		/// </summary>
		/// <param name="tp">Die TechnologiePosition.</param>
		/// <param name="gpp_aktuell">Die aktuelle Grobplanungsposition.</param>
		/// <returns>Das Startdatum der Tätigkeit.</returns>
		private DateTime AusBedingungenStartdatumUndUhrzeitBerechnen(
			TechnologiePosition tp,
			ref GrobplanungPosition gpp_aktuell)
		{
			ArrayList zeiten = new ArrayList();
			// Without conditions the position follows the last planned position, which the
			// previous iteration added.
			if (tp.BedingungCollection == null || tp.BedingungCollection.Count == 0)
			{
				GrobplanungPosition gpb = (GrobplanungPosition)this.planung.Positionen[this.planung.Positionen.Count - 1];
				gpp_aktuell.Bedingungspositionen.Add(
					gpb.TechPosID);
				zeiten.Add(gpb.Ende);
			}
			else
			{
				foreach (BedingungPosition bp in tp.BedingungCollection)
				{
					// Only already planned positions are searched, so a condition naming a later
					// or unknown position adds no time.
					foreach (GrobplanungPosition gpp in this.planung.Positionen)
					{
						if (gpp.TechPosID == bp.PositionID)
						{
							// A simultaneous condition gives a start time but is not recorded as a
							// predecessor.
							if (bp.BedTyp != BedingungsTyp.Gleichzeitig)
							{
								gpp_aktuell.Bedingungspositionen.Add(
									gpp.TechPosID);
							}

							if (bp.BedTyp == BedingungsTyp.Gleichzeitig)
							{
								zeiten.Add(gpp.Start);
								break;
							}

							// Any other type than percent-complete follows the end of the matched
							// position.
							if (bp.BedTyp != BedingungsTyp.ProzentFertig)
							{
								zeiten.Add(gpp.Ende);
								break;
							}

							// With no processing time, a percent condition is satisfied as soon as
							// the predecessor's processing starts.
							if (gpp.TechPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch == null)
							{
								zeiten.Add(gpp.DZStart);
								break;
							}

							decimal bedWerte = new Decimal();
							decimal prozent = bp.BedWertProzent;

							// E.g. quantity 200 at 25 % gives 50 units; with 0.5 min per unit that
							// is 25 minutes after DZStart, counted on the predecessor's processing
							// shifts.
							bedWerte = this.MengeBestimmen(gpp.TechPos)
								   * prozent / 100;

							int minutes = (int)(gpp.TechPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert * bedWerte);

							DateTime start = gpp.DZStart;

							start = Einplaner.EndeBestimmen(minutes, start, gpp.SKB_Bearbeiten);

							zeiten.Add(start);

							break;
						}
					}
				}
			}

			// The position may start only when all its conditions are met, so the latest collected
			// time wins.
			return this.Späteste_Zeit(zeiten);
		}

		/// <summary>
		/// Berechnet die späteste Startzeit aus der Liste.
		/// </summary>
		/// <param name="zeiten">Die zu betrachtenden Startzeiten.</param>
		/// <returns>Das Späteste Startdatum.</returns>
		private DateTime Späteste_Zeit(ArrayList zeiten)
		{
			// Returns DateTime.MinValue when the list is empty.
			DateTime sp = DateTime.MinValue;
			foreach (DateTime time in zeiten)
			{
				if (time > sp)
				{
					sp = time;
				}
			}

			return sp;
		}

		#endregion
	}
}
