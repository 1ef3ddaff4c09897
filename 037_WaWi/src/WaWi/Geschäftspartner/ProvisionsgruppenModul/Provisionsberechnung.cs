/*
 * Recalculates and stores a sales representative's commissions as soon as the object is
 * constructed. The constructor runs ProvisionBerechnen, which deletes the unbooked commission
 * records and then walks every representative condition and the direct-assignment group. For each
 * one it fetches the matching documents and passes them, with the condition's commission group, to
 * the second ProvisionBerechnen overload. That overload sums turnover and gross profit, applies
 * the group's entries either to the whole amount or as tiered bands, and writes records through
 * Output or OutputEmpty. A modeless progress window stays open through both loops, and at the end
 * the representative is reloaded and its totals for each basis are summed and saved.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;


using System.Windows.Forms;
using DatabaseLibrary;
using WaWi;
using WaWi.Belege;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

using ProvisionsgruppenModul;
namespace WaWi.Geschäftspartner.ProvisionsgruppenModul
{
	/// <summary>
	/// Has no public result: once construction finishes, the representative's stored commission
	/// records and totals hold the outcome.
	/// </summary>
	public class Provisionsberechnung
	{
		/// <summary>
		/// Representative being calculated; near the end it is replaced by a freshly loaded
		/// instance, whose provision list feeds the totals.
		/// </summary>
		private Vertreter vertreter;
		/// <summary>
		/// Holds the record that Output or OutputEmpty is currently building; it is overwritten on
		/// every call.
		/// </summary>
		private VertreterProvision vertreterprovision;
		private WindowsControlLibrary.Benutzerverwaltung.User user;
		private DB_Connection dbConn;
		private Provision_Hilfsmethoden phm;
		/// <summary>
		/// Placeholder until ProvisionBerechnen swaps in the bar returned by progress, whose window
		/// it later closes via FindForm.
		/// </summary>
		private ProgressBar progressbar = new ProgressBar();  // Standard-Progressbar

		public Provisionsberechnung(Vertreter Vertreter, WindowsControlLibrary.Benutzerverwaltung.User User)
		{
			vertreter = Vertreter;
			user = User;
			dbConn = user.Datenbankverbindung;

			phm = new Provision_Hilfsmethoden(user);

			// Because the whole calculation runs here, creating an instance deletes unbooked
			// commissions, writes new records and may show message boxes.
			ProvisionBerechnen();
		}

		//Provision bei leerer Belegliste
		private void OutputEmpty(Vertreter Vertreter, VertreterKonditionen VK1, decimal Betrag, ProvisionBasis Basis)
		{
			// Writes a record with rate and commission zero that still carries the amount Betrag
			// and the given basis; with VK1 null the type text is the translated
			// "Direktzuweisung", otherwise it is the condition type's name followed by its object
			// range.
			vertreterprovision = new VertreterProvision(Vertreter);
			vertreterprovision.VertreterID = Vertreter.ID;
			vertreterprovision.Umsroh = Betrag;
			vertreterprovision.Provisionsart = VK1 != null ? VK1.KonditionenTyp.Bezeichnung +
				" " + VK1.ObjektVon + " - " + VK1.ObjektBis : Sprachtools.Translate("Direktzuweisung");
            vertreterprovision.Progruppe = Sprachtools.Translate("nicht zugewiesen");
			vertreterprovision.Provproz = 0.0M;
			vertreterprovision.Provision = 0.0M;
			vertreterprovision.ProvisionBasis = Basis;
			// The calculation date is the date part of dbConn.GetDateTime(); the time is dropped.
			vertreterprovision.dateBerechnung = new FenvitoDate(dbConn.GetDateTime().Date);
			vertreterprovision.Save();
			// The record is added to the list only after Save, so the in-memory list holds saved
			// records.
			Vertreter.Vertreterprovisionen.Add(vertreterprovision);
		}

		// Erzeuge Datensatz
		private void Output(Vertreter vertreter, VertreterKonditionen VK1, decimal Betrag, decimal Provision, global::ProvisionsgruppenModul.ProvisionsgruppenEintrag PGE, Provisionsgruppen PG)
		{
			// Writes one record for an applied group entry: Betrag is the amount the rate was
			// applied to, Provision is the commission already rounded by the caller, the rate and
			// basis come from PGE and the group name comes from PG.
			vertreterprovision = new VertreterProvision(vertreter);

			vertreterprovision.VertreterID = vertreter.ID;
			vertreterprovision.Umsroh = Betrag;
			vertreterprovision.Provisionsart = VK1 != null ? VK1.KonditionenTyp.Bezeichnung + 
				" " + VK1.ObjektVon + " - " + VK1.ObjektBis : Sprachtools.Translate("Direktzuweisung");
			vertreterprovision.Progruppe = PG.Bezeichnung;
			vertreterprovision.Provproz = PGE.ProvisionSatz;
			vertreterprovision.Provision = Provision;
			// The basis object is looked up through GetByID with the integer value of the entry's
			// basis.
			vertreterprovision.ProvisionBasis = ProvisionBasis.GetByID((int)PGE.ProvisionBasis);
			vertreterprovision.dateBerechnung = new FenvitoDate(dbConn.GetDateTime().Date);
			vertreterprovision.Save();
			// Adds to the field vertreter, not the parameter; every caller passes the field, so
			// both are the same instance.
			this.vertreter.Vertreterprovisionen.Add(vertreterprovision);
		}

		// Anzeige von Fenstername, Progressbar
		public ProgressBar progress(string Fenstername, int Anzahl)
		{
			// Builds a small tool window, centered on screen and owned by the main window, that
			// holds one bar with Maximum set to Anzahl; callers reach the window again through the
			// bar's FindForm to close it.
			Form NewForm = new Form();
			NewForm.Size = new System.Drawing.Size(213, 43);
			ProgressBar progress = new ProgressBar();
			progress.Parent = NewForm;
			progress.Width = 207;
			progress.Height = 20;
			progress.Location = new System.Drawing.Point(0, 0);
			progress.Maximum = Anzahl;
			progress.Visible = true;
			NewForm.Text = Fenstername;
			NewForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			NewForm.StartPosition = FormStartPosition.CenterScreen;
			// Show is modeless and returns at once, so the calculation keeps running while the
			// window is visible.
			NewForm.Show(FenvitoBaseForm4.MainWindow);

			return progress;
		}

		// 1.) Die existierenden Provisionen löschen
		// 2.) Die KonditionenTypen/"Eintraege" - (Artikel/Kunde/Warengruppe etc.) aus der Vertreterverwaltung durchgehen
		//Für jeden Konditionentyp eine gewisse Belegmenge (durch Liste COZDTVOZergebnis repräsentiert) hernehmen

		private void ProvisionBerechnen()
		{
			// Order of steps: check the representative, delete unbooked records, check the
			// calculation period, handle a representative with no documents, calculate each
			// condition, calculate direct assignments, then reload and total. The outer catch
			// handles only ApplicationException raised outside the two inner try blocks.
			try
			{
				decimal Gesamtprovision = 0.00M;
				if (vertreter == null)
					return;
				if (vertreter.IsNew)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Speichern Sie bitte erst den Vertreter bevor Sie Provisionen berechnen!"), Sprachtools.Translate("Achtung!"));
					return;
				}

				// Deletion runs before the period and document checks, so a return from those
				// checks leaves only the booked records.
				ProvisionenLöschen(vertreter);

				bool info = false;
				ZephirDataTable COZDTVOZergebnis;

				DateTime dateLetztePeriode;
				if(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().AktBerechnungPeriode != null)
				{
					// The period start is day 1 of the month given by MonatAnfang in year
					// JahrAnfang of the current calculation period.
					dateLetztePeriode = new DateTime(
											WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().AktBerechnungPeriode.JahrAnfang,
											WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().AktBerechnungPeriode.MonatAnfang,1);
				}
				else
				{
					// With no period, MaxValue makes the comparison below true for any end date
					// earlier than MaxValue, so the calculation stops there after this warning.
					dateLetztePeriode = DateTime.MaxValue;
					MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Es ist keine aktuelle Provisionsperiode vorhanden, bitte richten sie diese ein.\r(Menü: Verkauf/Einrichtung ; Reiter: Verkauf)"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				// Stops when the representative's calculation end lies before the start of the
				// current period; the message shows only the end date.
				if(vertreter.DateBerechnenBis != null)
					if(vertreter.DateBerechnenBis < dateLetztePeriode)
					{
						MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Provisionen werden bis zum {0} berechnet!", vertreter.DateBerechnenBis.Date.ToShortDateString()), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}

				// With no documents, two empty records are written, one per basis, so the
				// representative still has commission rows.
				if (vertreter.Vertreterbelege.Count == 0)
				{
					MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Der Vertreter {0} hat keine Belege!", vertreter.Name), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Stop);

                    // Dummy/Leereinträge bringen so sie jedem Vertreter, der aus Kontakteverwaltung direkt neu angelegt wird.
                    OutputEmpty(vertreter, null, 0.0M, ProvisionBasis.Umsatz);
                    OutputEmpty(vertreter, null, 0.0M, ProvisionBasis.Rohgewinn);
					return;
				}

				// Maximum is the document count, but the bar advances only once per condition that
				// has documents and once for the direct assignment.
				progressbar = progress(Sprachtools.Translate("Provisionen werden berechnet..."), vertreter.Vertreterbelege.Count);
				// Each condition has its own try, so an ApplicationException for one condition is
				// shown and the loop continues with the next one.
				foreach (VertreterKonditionen VK1 in vertreter.Vertreterkonditionen)
				{
                    // Kondition durchgehen

					try
					{
						
						// A condition without a commission group is rejected before its documents
						// are read.
						if(VK1.ProvisionsgruppenID == 0)
							throw new ApplicationException(Sprachtools.Translate("Der Vertreterkondition Nr.{0} wurde keine Provisionsgruppe zugewiesen!", VK1.ID));
						// Documents are limited to the span from the representative's entry date
						// to the calculation end date.
						COZDTVOZergebnis = VK1.BelegeZurKondition(vertreter.DateEintritt, vertreter.DateBerechnenBis);
						if(COZDTVOZergebnis.RowCount > 0)
						{
							progressbar.Increment(1);
							Provisionsgruppen PG = new Provisionsgruppen(user, VK1.ProvisionsgruppenID);

							// Vorrang + Und: Bearbeiten, wenn diese Konditionen gesetzt sind - unabhängig von Belegpositionsart
							if(VK1.VerknüpfungsTyp == KonditionenVerknüpfungsTyp.Vorrang || VK1.VerknüpfungsTyp == KonditionenVerknüpfungsTyp.Und)
							{
								Gesamtprovision += ProvisionBerechnen(VK1, PG, COZDTVOZergebnis);
							}

							// Kunde/Kundengruppe/Verkaufsgebiet

							if (VK1.KonditionenTyp == KonditionenTyp.Kunde
								|| VK1.KonditionenTyp == KonditionenTyp.Kundengruppe
								|| VK1.KonditionenTyp == KonditionenTyp.Verkaufsgebiet)
							{
								// A Nachrang Kunde, Kundengruppe or Verkaufsgebiet condition is
								// skipped when another Vorrang condition of type Artikel,
								// Stückliste, Warengruppe, Kostenstelle or Projekt exists; Vorrang
								// conditions of the customer-side types do not block it.
								info = false;
								if(VK1.VerknüpfungsTyp == KonditionenVerknüpfungsTyp.Nachrang)
								{
									foreach (VertreterKonditionen testVK in vertreter.Vertreterkonditionen)
									{
										// Comparing IDs keeps the condition from blocking itself;
										// info only ever switches to true, so later iterations
										// cannot reset it.
										if (!info && testVK.ID != VK1.ID && testVK.VerknüpfungsTyp == KonditionenVerknüpfungsTyp.Vorrang)
										{
											if (testVK.KonditionenTyp == KonditionenTyp.Artikel
												||	testVK.KonditionenTyp == KonditionenTyp.Stückliste
												||	testVK.KonditionenTyp == KonditionenTyp.Warengruppe
												||	testVK.KonditionenTyp == KonditionenTyp.Kostenstelle
												||	testVK.KonditionenTyp == KonditionenTyp.Projekt)
											{
												info = true;
											}
										}
									}
									if (!info)
									{
										Gesamtprovision += ProvisionBerechnen(VK1, PG, COZDTVOZergebnis);
									}

								}
							}

							// Artikel / Warengruppe / Stückliste

							if (VK1.KonditionenTyp == KonditionenTyp.Artikel
								|| VK1.KonditionenTyp == KonditionenTyp.Warengruppe
								|| VK1.KonditionenTyp == KonditionenTyp.Stückliste)
							{
								// Same rule for Artikel, Warengruppe and Stückliste: blocked by a
								// Vorrang condition of type Kunde, Kundengruppe, Verkaufsgebiet,
								// Kostenstelle or Projekt.
								info = false;
								if(VK1.VerknüpfungsTyp == KonditionenVerknüpfungsTyp.Nachrang)
								{
									foreach (VertreterKonditionen testVK in vertreter.Vertreterkonditionen)
									{
										if (!info && testVK.ID != VK1.ID && testVK.VerknüpfungsTyp == KonditionenVerknüpfungsTyp.Vorrang)
										{
											if (testVK.KonditionenTyp == KonditionenTyp.Kunde
												||	testVK.KonditionenTyp == KonditionenTyp.Kundengruppe
												||	testVK.KonditionenTyp == KonditionenTyp.Verkaufsgebiet
												||	testVK.KonditionenTyp == KonditionenTyp.Kostenstelle
												||	testVK.KonditionenTyp == KonditionenTyp.Projekt)
											{
												info = true;
											}
										}
									}
									if (!info)
									{
										Gesamtprovision += ProvisionBerechnen(VK1, PG, COZDTVOZergebnis);
									}

								}
							}

							// Kostenstelle

							if (VK1.KonditionenTyp == KonditionenTyp.Kostenstelle)
							{
								// Kostenstelle is blocked by a Vorrang condition of any other
								// listed type.
								info = false;
								if(VK1.VerknüpfungsTyp == KonditionenVerknüpfungsTyp.Nachrang)
								{
									foreach (VertreterKonditionen testVK in vertreter.Vertreterkonditionen)
									{
										if (!info && testVK.ID != VK1.ID && testVK.VerknüpfungsTyp == KonditionenVerknüpfungsTyp.Vorrang)
										{
											if (testVK.KonditionenTyp == KonditionenTyp.Kunde
												||	testVK.KonditionenTyp == KonditionenTyp.Kundengruppe
												||	testVK.KonditionenTyp == KonditionenTyp.Verkaufsgebiet
												||	testVK.KonditionenTyp == KonditionenTyp.Artikel
												||	testVK.KonditionenTyp == KonditionenTyp.Stückliste
												||	testVK.KonditionenTyp == KonditionenTyp.Warengruppe
												||	testVK.KonditionenTyp == KonditionenTyp.Projekt)
											{
												info = true;	//gleich einem Wiederspruch
											}
										}
									}
									if (!info)
									{
										Gesamtprovision += ProvisionBerechnen(VK1, PG, COZDTVOZergebnis);
									}

								}
							}

							// Projekt

							if (VK1.KonditionenTyp == KonditionenTyp.Projekt)
							{
								// Projekt is blocked by a Vorrang condition of any other listed
								// type.
								info = false;
								if(VK1.VerknüpfungsTyp == KonditionenVerknüpfungsTyp.Nachrang)
								{
									foreach (VertreterKonditionen testVK in vertreter.Vertreterkonditionen)
									{
										if (!info && testVK.ID != VK1.ID && testVK.VerknüpfungsTyp == KonditionenVerknüpfungsTyp.Vorrang)
										{
											if (testVK.KonditionenTyp == KonditionenTyp.Kunde
												||	testVK.KonditionenTyp == KonditionenTyp.Kundengruppe
												||	testVK.KonditionenTyp == KonditionenTyp.Verkaufsgebiet
												||	testVK.KonditionenTyp == KonditionenTyp.Artikel
												||	testVK.KonditionenTyp == KonditionenTyp.Stückliste
												||	testVK.KonditionenTyp == KonditionenTyp.Warengruppe
												||	testVK.KonditionenTyp == KonditionenTyp.Kostenstelle)
											{
												info = true;	//gleich einem Wiederspruch
											}
										}
									}
									if (!info)
									{
										Gesamtprovision += ProvisionBerechnen(VK1, PG, COZDTVOZergebnis);
									}

								}

							}
						}

					}
					catch (ApplicationException exc)
					{
						FenvitoEvents.Notification(exc);
					}
				}//alle Kondition abgearbeitet

				// Direktzuweisung

				try
				{
					// The exception is caught just below, so the progress window is still closed
					// and the totals are still saved.
					if (vertreter.Direkt_ProvGrID == 0)
						throw new ApplicationException(Sprachtools.Translate("Dem aktuellen Vertreter wurde keine Provisionsgruppe für Direktzuweisungen zugewiesen! "));

					// Uses the same date span as the conditions.
					COZDTVOZergebnis = vertreter.BelegeDirektzuweisung(vertreter.DateEintritt, vertreter.DateBerechnenBis);
					if (COZDTVOZergebnis.RowCount > 0)
					{
						progressbar.Increment(1);

                        Provisionsgruppen PG = new Provisionsgruppen(user, vertreter.Direkt_ProvGrID);

						// Passing null as the condition makes the records carry the translated
						// "Direktzuweisung" type text.
						Gesamtprovision += ProvisionBerechnen(null, PG, COZDTVOZergebnis);

					}
                    else
                    {
                        // Dummy/Leereinträge bringen so sie jedem Vertreter, der aus Kontakteverwaltung direkt neu angelegt wird.
                        OutputEmpty(vertreter, null, 0.0M, ProvisionBasis.Umsatz);
                        OutputEmpty(vertreter, null, 0.0M, ProvisionBasis.Rohgewinn);
                    }

				}
				catch(ApplicationException exc)
				{
					FenvitoEvents.Notification(exc); 
				}

				// This line is reached only after progress has replaced the field, so FindForm
				// returns the progress window.
				progressbar.FindForm().Close();

				// Reloading by ID gives a fresh instance; the totals below are summed over that
				// instance's provision list.
				vertreter= new Vertreter(user, vertreter.ID);
				vertreter.ProvisionAufUmsatz = 0.00M;
				vertreter.ProvisionAufRohgewinn = 0.00M;
				// The total is the sum of the per-group results, each rounded to two decimals,
				// plus the already booked commission.
				vertreter.Gesamtprovision = Gesamtprovision + vertreter.Gebuchteprovision;

				foreach( VertreterProvision VPROV in vertreter.Vertreterprovisionen)
				{
					// Every basis other than Umsatz counts as Rohgewinn; each record is rounded to
					// two decimals before it is added, with midpoints to even, so 12.345 adds
					// 12.34.
					if(VPROV.ProvisionBasis == ProvisionBasis.Umsatz)
						vertreter.ProvisionAufUmsatz += decimal.Round( VPROV.Provision, 2);
					else
						vertreter.ProvisionAufRohgewinn += decimal.Round( VPROV.Provision, 2);
				}

				vertreter.Save_Provision();
			}
			catch(ApplicationException exc)
			{
				FenvitoEvents.Notification(exc);
			}
		}


		//VK1 = Konditionen-Kondition, PG = Provisionsgruppe, ZDTBelege = COZDTVOZergebnis
		private decimal ProvisionBerechnen(VertreterKonditionen VK1, Provisionsgruppen PG, ZephirDataTable ZDTBelege)
		{
			// Sums the turnover and gross profit of all document rows, applies the group's entries
			// in the mode set in the setup, writes a record for each applied entry and returns the
			// summed commission rounded to two decimals.
			decimal Provision = 0.00M;
			decimal Gesamtprovision = 0.00M;
			decimal Umsatz = 0.00M;
			decimal Rohgewinn = 0.00M;
			// In tiered mode these track how much of each base amount has already earned
			// commission; once a value equals its base amount, later entries for that basis are
			// skipped.
			decimal vUmsatz = 0.00M;
			decimal vRohgewinn = 0.00M;

			// Rewinds the table so that every row is summed, even if the table was read before.
			ZDTBelege.First();
			while (!ZDTBelege.EOF)
			{
				// Summiere alle Belege bezogen auf die Felder dieser Belegtabelle
				Umsatz += ZDTBelege.GetDecimal("fpUmsatz") * ZDTBelege.GetInt32("Anteil")/100.00M;
				Rohgewinn += ZDTBelege.GetDecimal("fpRohgewinn") * ZDTBelege.GetInt32("Anteil")/100.00M;
				ZDTBelege.Next();
			}

			// Provision einzeln berechnen (fortlaufende Berechnung)
			if(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().Abrechnungsablauf == Abrechnungsablauf.AlleBereiche)
			{
                //OutputZeilen erstellen, d.h., Provision für die Rohbasis oder Umsatzbasis berechnen
				foreach(global::ProvisionsgruppenModul.ProvisionsgruppenEintrag PGE in PG.Provisionsgruppeneinträge)
				{
					// A Rohgewinn entry that is not Vorrang itself is suppressed when a matching
					// Umsatz entry marked Vorrang exists.
					if(PGE.ProvisionBasis == ProvisionBasis.Rohgewinn && !TestVorrangUmsatz(PG, PGE, Umsatz) )
					{
						if((PGE.BetragVon == 0.00M && PGE.BetragBis == 0.00M ) || (PGE.BetragVon <= Rohgewinn && PGE.BetragBis >= Rohgewinn))
						{
							Provision = Rohgewinn * PGE.ProvisionSatz / 100.00M;
							Gesamtprovision += Provision;
							// The record gets the rounded value, while Gesamtprovision keeps the
							// unrounded one.
							Output(vertreter, VK1, Rohgewinn, decimal.Round(Provision, 2), PGE, PG);
						}
					}

					if(PGE.ProvisionBasis == ProvisionBasis.Umsatz && !TestVorrangRohgewinn(PG, PGE, Rohgewinn) )
					{
						if((PGE.BetragVon == 0.00M && PGE.BetragBis == 0.00M ) || (PGE.BetragVon <= Umsatz && PGE.BetragBis >= Umsatz))
						{
							Provision = Umsatz * PGE.ProvisionSatz / 100.00M;
							Gesamtprovision += Provision;
							Output(vertreter, VK1, Umsatz, decimal.Round(Provision, 2), PGE, PG);
						}
					}
				}
			}
			else //Umsatz/Rohgewinn einzeln berechnen, bzw. Belege hinzufügen von etlichen Provisionsgruppen 1 - ?
			{
				// Tiered mode, with entries taken in collection order. Example: Umsatz 15000 with
				// bands 0–10000 at 2 and 10000–20000 at 3. The first band lies wholly below the
				// amount and pays 10000×2% = 200, setting vUmsatz to 10000. The second pays
				// (15000−10000)×3% = 150, setting vUmsatz to 15000. Total 350.
				foreach(global::ProvisionsgruppenModul.ProvisionsgruppenEintrag PGE in PG.Provisionsgruppeneinträge)
				{
					// Entries starting above the amount are skipped, as is every entry once the
					// part already paid equals the whole amount.
					if(PGE.ProvisionBasis == ProvisionBasis.Rohgewinn && !TestVorrangUmsatz(PG, PGE, Umsatz) && PGE.BetragVon <= Rohgewinn && Rohgewinn != vRohgewinn)
					{	
						// An unbounded entry pays on the whole amount.
						if(PGE.BetragVon == 0.00M && PGE.BetragBis == 0.00M )  // keine Begrenzung
						{
							Provision = Rohgewinn * PGE.ProvisionSatz / 100.00M;
							Gesamtprovision += Provision;
							Output(vertreter, VK1, Rohgewinn, decimal.Round(Provision, 2), PGE, PG);
							vRohgewinn += Rohgewinn; 
						}
						else if(PGE.BetragBis < Rohgewinn)
						{
							// A band of zero width creates no record.
							if(PGE.BetragBis - PGE.BetragVon > 0.0M)		// keine Doppelten auftretenden Provisionseinträge
							{
								Provision = (PGE.BetragBis - PGE.BetragVon) * PGE.ProvisionSatz / 100.00M;
								Gesamtprovision += Provision;
								Output(vertreter, VK1, (PGE.BetragBis - PGE.BetragVon), decimal.Round(Provision, 2), PGE, PG);
								vRohgewinn += (PGE.BetragBis - PGE.BetragVon); 
							}
						}
						else
						{
							// The amount ends inside the band, so only the part above BetragVon
							// earns commission.
							if((Rohgewinn - PGE.BetragVon) > 0.0M) // keine Doppelten auftretenden Provisionseinträge
							{
								Provision = ((Rohgewinn - PGE.BetragVon) * PGE.ProvisionSatz / 100.00M);
								Gesamtprovision += Provision;
								Output(vertreter, VK1, (Rohgewinn - PGE.BetragVon), decimal.Round(Provision, 2), PGE, PG);
								vRohgewinn += (Rohgewinn - PGE.BetragVon); 
							}
						}
					}

					// Mirrors the Rohgewinn rules for turnover, suppressed by a matching Rohgewinn
					// entry marked Vorrang.
					if(PGE.ProvisionBasis == ProvisionBasis.Umsatz && !TestVorrangRohgewinn(PG, PGE, Rohgewinn) && PGE.BetragVon <= Umsatz && Umsatz != vUmsatz)
					{
						if(PGE.BetragVon == 0.00M && PGE.BetragBis == 0.00M ) 
						{
							Provision = Umsatz * PGE.ProvisionSatz / 100.00M;
							Gesamtprovision += Provision;
							Output(vertreter, VK1, Umsatz, decimal.Round(Provision, 2), PGE, PG);
							vUmsatz += Umsatz; 
						}
						else if(PGE.BetragBis < Umsatz)
						{
							if(PGE.BetragBis - PGE.BetragVon > 0.0M)
							{
								Provision = (PGE.BetragBis - PGE.BetragVon) * PGE.ProvisionSatz / 100.00M;
								Gesamtprovision += Provision;
								Output(vertreter, VK1, (PGE.BetragBis - PGE.BetragVon), decimal.Round(Provision, 2), PGE, PG);
								vUmsatz += (PGE.BetragBis - PGE.BetragVon);
							}
						}
						else
						{
							if((Umsatz - PGE.BetragVon) > 0.0M)
							{
								Provision = (Umsatz - PGE.BetragVon) * PGE.ProvisionSatz / 100.00M;
								Gesamtprovision += Provision;
								Output(vertreter, VK1, (Umsatz - PGE.BetragVon), decimal.Round(Provision, 2), PGE, PG);
								vUmsatz += (Umsatz - PGE.BetragVon); 
							}
						}
					}

				} // Ende Provisionsgruppeneinträge

				// Only in tiered mode: when nothing was paid, including when the rates are zero,
				// two zero records carry the condition's amounts.
				if (Gesamtprovision == 0.00M)
				{
					OutputEmpty(vertreter, VK1, Umsatz, ProvisionBasis.Umsatz);
					OutputEmpty(vertreter, VK1, Rohgewinn, ProvisionBasis.Rohgewinn);
				}
				
			}

			// Rounding once here can differ by a cent from the sum of the rounded record values.
			return( decimal.Round(Gesamtprovision, 2) );
		}

		//Löschen der bisherigen Provisionen
		private void ProvisionenLöschen(Vertreter Vertreter)
		{
            // After each removal, x steps back and i counts down, so the element that shifts into
            // index x is examined as well; booked (Verbucht) records stay.
            int i = Vertreter.Vertreterprovisionen.Count;
            for (int x = 0; x < i; x++)
            {
                VertreterProvision VP = Vertreter.Vertreterprovisionen[x] as VertreterProvision;
                if (!VP.Verbucht)
				{
					Vertreter.Vertreterprovisionen.Remove(VP);
					x--;
					i--;
					// The record is removed from the list first and then deleted.
					VP.Delete();
				}
            }

			// Both totals are reset and saved here, before any check in the caller can stop the
			// calculation.
			Vertreter.ProvisionAufUmsatz = 0.0M;
			Vertreter.ProvisionAufRohgewinn = 0.0M;
			Vertreter.Save_Provision();
		}

		#region vorrangige Eintragsberechnung

		/// <summary>
		/// Returns true when a non-Vorrang entry must be skipped because a Rohgewinn entry marked
		/// Vorrang matches the gross profit, either unbounded or with the amount inside its range;
		/// an entry that is Vorrang itself is never suppressed.
		/// </summary>
		private bool TestVorrangRohgewinn(Provisionsgruppen PG, global::ProvisionsgruppenModul.ProvisionsgruppenEintrag PGE, decimal Rohgewinn)
		{
			if(PGE.Eintragverkn == EintragVerknüpfung.Vorrang)
				return false;

			foreach(global::ProvisionsgruppenModul.ProvisionsgruppenEintrag PGE1 in PG.Provisionsgruppeneinträge)
			{
				if(PGE1.ProvisionBasis == ProvisionBasis.Rohgewinn)
				{
					if((PGE1.BetragVon == 0.00M && PGE1.BetragBis == 0.00M )
						|| (PGE1.BetragVon <= Rohgewinn && PGE1.BetragBis >= Rohgewinn))
					{
						if(PGE1.Eintragverkn == EintragVerknüpfung.Vorrang)
							return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Same test on Umsatz entries against the turnover; it is used to suppress Rohgewinn
		/// entries.
		/// </summary>
		private bool TestVorrangUmsatz(Provisionsgruppen PG, global::ProvisionsgruppenModul.ProvisionsgruppenEintrag PGE, decimal Umsatz)
		{
			if(PGE.Eintragverkn == EintragVerknüpfung.Vorrang)
				return false;

			foreach(global::ProvisionsgruppenModul.ProvisionsgruppenEintrag PGE1 in PG.Provisionsgruppeneinträge)
			{
				if(PGE1.ProvisionBasis == ProvisionBasis.Umsatz)
				{
					if((PGE1.BetragVon == 0.00M && PGE1.BetragBis == 0.00M )
						|| (PGE1.BetragVon <= Umsatz && PGE1.BetragBis >= Umsatz))
					{
						if(PGE1.Eintragverkn == EintragVerknüpfung.Vorrang)
							return true;
					}
				}
			}
			return false;
		}
		#endregion
	}
}
