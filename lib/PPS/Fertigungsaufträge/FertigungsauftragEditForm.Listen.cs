using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using ArbeitsgangStatus = PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus;
using WindowsControlLibrary.Benutzerverwaltung;
using PPS.Einrichtung;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Ressourcen;
using PPS.Ressourcen.Mitarbeiter;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Interfaces;
using WaWi.Artikel.Artikelstamm;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// The lists of the order mask (positions, quantities, times and costs, BDE history, stock, numbers, filters), filled
	/// as the order list's detail view (FertigungsauftragFormular) fills its own: the same code, on the mask's fields.
	/// </summary>
	public partial class FertigungsauftragEditForm
	{
		/// <summary>Minutes within which BDE entries of a worker are grouped into one line of the history (as in the order list).</summary>
		private const int CONSTRAINT = 15;

        /// <summary>
        /// Eine Funktion zum laden der Ausschussgrund daten.
        /// </summary>
        /// <param name="AusschussgrundID">Die ID zu dem Datensatz.</param>
        /// <returns>Ein String-Array mit Daten von Ausschussgrund.</returns>
        /// <since>Version 2.8 -> 3.2 überarbeitet und Absturzfrei gemacht.</since>
        private string[] AuschussgrundDatenLaden(int AusschussgrundID)
        {
            // These placeholder texts are returned unchanged when no reason row is found or an
            // ApplicationException occurs. Callers therefore always get an array of two elements.
            string[] werte = new string[2];
            werte[0] = "AGcode";
            werte[1] = "AGSprachVarBez";

            try
            {
                IList ZeileFertigungsauftr = dbConn.getSingleRow("SELECT aCode,TexteID FROM ausschussgrund WHERE AusschussgrundID=" + AusschussgrundID,
                    new Parameter[] { });
                // The language text is looked up only when the reason row has a code. The text is
                // read in the language of the current client (Mandant).
                if (ZeileFertigungsauftr[0] != null)
                {
                    werte[0] = ZeileFertigungsauftr[0].ToString();

                    int SprachID = User.Current.Mandant.SprachID;

                    // TexteID from the first row links to the language text. The second query uses
                    // the language ID of the current client.
                    IList ZeileSprachtext = dbConn.getSingleRow("SELECT aText FROM sprachtext WHERE TexteID=" + Convert.ToInt32(ZeileFertigungsauftr[1])
                        + " AND SprachID=" + SprachID, new Parameter[] { });
                    if (ZeileSprachtext != null && ZeileSprachtext[0] != null)
                        werte[1] = Converter.ConvertToTextIfNot(ZeileSprachtext[0].ToString());
                }
                return werte;
            }
            catch (ApplicationException ae)
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(ae);
                return werte;
            }
        }

        /// <summary>
        /// Sucht alle Historieneinträge, deren Zeitbereich den übergebenen Eintrag umfasst,
        /// gefiltert nach Arbeitskraft bzw. Maschine.
        /// </summary>
        private List<FertigungsauftragHistory> findAllfahNachDate(FertigungsauftragHistory Fah, List<FertigungsauftragHistory> ArrPosition, DateTime DTDavor, DateTime DTDanach, string Arbeitskraftname, string StrMaschine, int TimeRange)
        {

            List<FertigungsauftragHistory> arrPositionTemp = new List<FertigungsauftragHistory>();
            // The input is re-sorted before filtering, and the result is re-sorted by date before
            // it is returned, so callers get date order whatever order they pass in.
            ArrPosition = repairSortOfZeitErfassung(ArrPosition);

            for (int i = 0; i < ArrPosition.Count; i++)
            {
                FertigungsauftragHistory FAh = ArrPosition[i];
                DTDavor = FAh.EingetragenAm.Date.AddMinutes(-TimeRange);
                DTDanach = FAh.EingetragenAm.Date.AddMinutes(TimeRange);
                // Both bounds are built from the entry's date with the time stripped, and Fah is
                // compared by its date only. With a TimeRange under 1440 minutes only entries from
                // the same calendar day match: 30 gives a window from 23:30 the evening before to
                // 00:30, and both dates sit at 00:00. The incoming DTDavor and DTDanach values are
                // overwritten here and never read.
                if ((Fah.EingetragenAm.Date >= DTDavor) && (Fah.EingetragenAm.Date <= DTDanach))
                {
                    // An entry with a worker name matches only on that name and is never checked
                    // against the machine. Entries with neither a worker name nor a machine name
                    // are never added.
                    if (FAh.ArbeitskraftName != null)
                    {
                        if (FAh.ArbeitskraftName == Arbeitskraftname)
                        {
                            arrPositionTemp.Add(FAh);
                        }
                    }
                    else
                    {
                        if (FAh.Maschinenbezeichung != null)
                        {
                            if (FAh.Maschinenbezeichung == StrMaschine)
                            {
                                arrPositionTemp.Add(FAh);
                            }
                            else if (FAh.ArbeitskraftID == 0)
                            {
                                arrPositionTemp.Add(FAh);
                            }
                        }

                    }
                }
            }

            arrPositionTemp = repairArrNachDate(arrPositionTemp);
            return arrPositionTemp;


        }

		/// <summary>
		/// Die arrNachDate-Tabelle wird von Problemen wie eigene Eingaben und eigenen Jobs repariert.
		/// </summary>
		/// <param name="ArrNachDate"></param>
		/// <returns></returns>
		public List<FertigungsauftragHistory> repairArrNachDate(System.Collections.Generic.List<FertigungsauftragHistory> ArrNachDate)
		{
			// returnValue is the same list object as the argument, so removals change the caller's
			// list too.
			List<FertigungsauftragHistory> returnValue = ArrNachDate;

			int ZeitErfassung = 0;

			int Switch = 0;

			for (int i = 0; i < ArrNachDate.Count; i++)
			{
				if(ArrNachDate[i].Status == ArbeitsgangStatus.Zeiterfassung)
					ZeitErfassung++;
			}
			
			// With at most one time-tracking entry the list is returned unchanged.
			if(ZeitErfassung > 1)
			{
				// The array has room for every time-tracking entry, but only those with a staff
				// member ID fill it. Switch counts the filled slots and is the bound for the
				// comparison below.
				DateTime[] ZeitErfassungDates = new DateTime[ZeitErfassung];
				for (int i = 0; i < ArrNachDate.Count; i++)
				{
					FertigungsauftragHistory aktEintrag = ArrNachDate[i];
					if(aktEintrag.Status == ArbeitsgangStatus.Zeiterfassung)
					{
						if(aktEintrag.ArbeitskraftID != 0)
						{
							ZeitErfassungDates[Switch] = aktEintrag.EingetragenAm.Date;
							Switch++;
						}
					}
				}
				for (int i = 0; i < ArrNachDate.Count; i++)
				{
					FertigungsauftragHistory aktEintrag = ArrNachDate[i];
					if(aktEintrag.ArbeitskraftID == 0)
					{
						for (int j = 0; j < Switch; j++)
						{
							DateTime aktuellesDate = aktEintrag.EingetragenAm.Date;
							if(aktuellesDate != ZeitErfassungDates[j])
							{
								TimeSpan diff = aktuellesDate - ZeitErfassungDates[j];
								// The whole difference is tested: both values are plain dates, so an
								// entry of another day is removed once and the scan goes on at the
								// entry that moved up into its place.
								if(Math.Abs(diff.TotalSeconds) >= CONSTRAINT)
								{
									returnValue.RemoveAt(i);
									i--;
									break;
								}
							}
						}
					}
				}
				return returnValue;
			}
			else return ArrNachDate;

		}

		/// <summary>
		/// Die Rüstzeit wird zuerst angezeigt.
		/// </summary>
		/// <param name="ArrayToSort"></param>
		/// <returns></returns>
		public List<FertigungsauftragHistory> repairSortOfZeitErfassung(System.Collections.Generic.List<FertigungsauftragHistory> ArrayToSort)
		{
			// Moves set-up time and time-tracking entries inside each run of such entries, working
			// through the list in place and returning the same list.
			bool switcher = true;

			int  OldEnd = 0 ,RetValue = 0 ,ZeiterfassungEnd = 0  ,count = ArrayToSort.Count;

			while(switcher)
			{
				switcher = false;

				for(int i = OldEnd; i < count-1; i++)
				{
					FertigungsauftragHistory looper = ArrayToSort[i];
					if((looper.Status == ArbeitsgangStatus.Rüstzeit)||(looper.Status == ArbeitsgangStatus.Zeiterfassung)) 
					{
						// ZeiterfassungEnd is the index of a set-up or time-tracking entry, and
						// RetValue becomes the last index of the run that starts there.
						ZeiterfassungEnd = i;
						switcher = true;
					}

					if(switcher == false) break;

					switcher = false;

					for(int j = ZeiterfassungEnd; j < count-1; j++)
					{
						FertigungsauftragHistory looper2 = ArrayToSort[j];
						if(!((looper2.Status == ArbeitsgangStatus.Rüstzeit)||(looper2.Status == ArbeitsgangStatus.Zeiterfassung)))
						{
							RetValue = j-1;
							OldEnd = RetValue;
							switcher = true;
							break;
						}
					}
					// When no entry of another status follows, the run reaches the end of the
					// list.
					if(ZeiterfassungEnd > RetValue)
					{
						RetValue = count-1;
						OldEnd = RetValue;
						switcher = true;
					}
					if(switcher == true)
						break;
				}
				if(switcher == true)
				{
					for(int i = ZeiterfassungEnd; i < RetValue+1; i++)
					{
						if(!(ArrayToSort[ZeiterfassungEnd].Status == ArbeitsgangStatus.Rüstzeit ))
						{
							FertigungsauftragHistory Temp1 = ArrayToSort[RetValue];
							FertigungsauftragHistory Temp2 = (FertigungsauftragHistory) ArrayToSort[ZeiterfassungEnd+1];
							for (int j = RetValue-1; j >= ZeiterfassungEnd; j--)
							{
								ArrayToSort[j+1] = ArrayToSort[j] ;
							}
							ArrayToSort[ZeiterfassungEnd] = Temp1 ;
							switcher = true;
							break;
						}
					}
				}
				else switcher = true;

				// The outer loop stops once OldEnd reaches the length of the list.
				if(OldEnd >= count)
					switcher = false;

				OldEnd++;
			}
			return ArrayToSort;
		}

		/// <summary>
		/// Builds the history tree node for one order step, with one child per staff member that
		/// passes the step, staff and machine filters. Each name appears only once, and entries
		/// without a name are skipped.
		/// </summary>
		private TreeListViewItem Tabelleneintrag(int FapID, ArrayList ArrFertigungHistory)
		{
			TreeListViewItem returnValue = new TreeListViewItem(new string[lvHistory.Columns.Count], false);
			ArrayList Arbeitsgänge = new ArrayList();
			ArrayList ArbeitskraftNamen = new ArrayList();

			FertigungsauftragHistory tempFertigungsauftragHistory;

			for (int i = 0; i < ArrFertigungHistory.Count; i++)
			{
				tempFertigungsauftragHistory = ArrFertigungHistory[i] as FertigungsauftragHistory;
				if(tempFertigungsauftragHistory.FapID == FapID)
				{
					Arbeitsgänge.Add(tempFertigungsauftragHistory);
				}
			}
			
			for (int i = 0; i < Arbeitsgänge.Count; i++)
			{
				bool NachNamenTest = false;
				FertigungsauftragHistory eintrag = Arbeitsgänge[i] as FertigungsauftragHistory;
				if(eintrag != null && eintrag.ArbeitskraftName != null)
				{
					for (int j = 0; j < ArbeitskraftNamen.Count; j++)
					{
						if(ArbeitskraftNamen[j].ToString() == eintrag.ArbeitskraftName)
						{
							NachNamenTest = true;
							break;
						}
					}
					if(!NachNamenTest)
					{
						if (cobFilterArbeitsgang.SelectedIndex == 0 || eintrag.FapID == ((FertigungsauftragPosition) cobFilterArbeitsgang.SelectedItem).ID)
						{
							if (ucFilterPersonal.Ressource == null || eintrag.ArbeitskraftID == ((Arbeitskraft) ucFilterPersonal.Ressource).ID)
							{
								if (ucHistoryMaschine.Ressource == null || eintrag.MaschinenID == ucHistoryMaschine.Ressource.ID)
								{
									returnValue.Items.Add(TabellenEintragnachArbeitskraft(Arbeitsgänge, eintrag.ArbeitskraftName));
									if(eintrag.ArbeitskraftName != null)
									ArbeitskraftNamen.Add(eintrag.ArbeitskraftName);
								}
							}
						}
					}
				}
			}
			foreach (TreeListViewItem aktSchritt in returnValue.Items)
			{
				foreach (TreeListViewItem aktArbeitskraft in aktSchritt.Items)
				{
					// Rows without an initiator, or rows with a machine, are merged with another
					// row that matches in every column from index 2 on, ignoring the initiator and
					// machine columns. The initiator text is copied over and the matching row is
					// removed.
					for (int k = aktArbeitskraft.Items.Count - 1 ; k >= 0; k--)
					{
						if(aktArbeitskraft.Items[k].SubItems[chVeranlasst.Index].Text.Trim() == ""
							|| aktArbeitskraft.Items[k].SubItems[chHistoryMaschine.Index].Text.Trim() != "")
						{
							for (int j = aktArbeitskraft.Items.Count - 1; j >= 0; j--)
							{
								if(j != k)
								{
									bool hasChanged = true;
									for (int i = 2; i < aktArbeitskraft.Items[k].SubItems.Count; i++)
									{
										if (i != chVeranlasst.Index && i != chHistoryMaschine.Index && aktArbeitskraft.Items[k].SubItems[i].Text != aktArbeitskraft.Items[j].SubItems[i].Text)
										{
											hasChanged = false;
											break;
										}
									}
									if(hasChanged)
									{
										aktArbeitskraft.Items[k].SubItems[chVeranlasst.Index].Text = aktArbeitskraft.Items[j].SubItems[chVeranlasst.Index].Text;
										aktArbeitskraft.Items.RemoveAt(j);
										break;
									}
								}
							}
						}
					}
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Builds one tree node per worker with one child node per calendar day on which that
		/// worker has history entries. ArrP itself is left unchanged; grouping works on a copy.
		/// </summary>
		private TreeListViewItem TabellenEintragnachArbeitskraft(ArrayList ArrP, string Arbeitskraftname)
		{
			TreeListViewItem Item = new TreeListViewItem(new string[lvHistory.Columns.Count], false);

			ArrayList ZeitListe = new ArrayList();
			
			List<FertigungsauftragHistory> FAHListe = new List<FertigungsauftragHistory>();

			foreach (FertigungsauftragHistory fah in ArrP)
			{
				FAHListe.Add(fah);
			}

			for (int z = 0; z < FAHListe.Count; z++)
			{
				bool Hinzugefügt = false;

				FertigungsauftragHistory fah = FAHListe[z];

				if (fah.ArbeitskraftName != null && fah.ArbeitskraftName == Arbeitskraftname)
				{
					string Maschinenbezeichung = "";
					if (fah.Maschinenbezeichung != null)
					{
						Maschinenbezeichung = fah.Maschinenbezeichung;
					}

					// Header cells are only filled once, from the first entry belonging to this
					// worker; if none matches, an empty node is returned.
					if (Item.SubItems[this.chBezeichnungHistory.Index].Text == "")
					{
						Item.ImageIndex = 5;
						Item.SubItems[this.chPositionenHistory.Index].Text = Sprachtools.Translate("Rückmeldung");
						Item.SubItems[this.chBezeichnungHistory.Index].Text = Arbeitskraftname;

						ArrayList Secret = new ArrayList();
						Secret.Add("Rückmeldung");
						Secret.Add(Arbeitskraftname);

						// Tag holds the kind of row and the worker name, not a history entry, so
						// code reading Tag must handle both shapes.
						Item.Tag = Secret;
					}

					DateTime StartZeit = new DateTime();
					DateTime EndZeit = new DateTime();

					
					DateTime LeseZeit = fah.EingetragenAm.Date;
					// Window in minutes used both for skipping already grouped days and for
					// collecting entries in findAllfahNachDate.
					int ZeitMinuten = 4;

					for (int i = 0; i < ZeitListe.Count; i++)
					{
						LeseZeit = Convert.ToDateTime(ZeitListe[i]);

						// A history entry whose date lies within ZeitMinuten minutes of a day
						// already listed has been grouped before and is skipped. Since both sides
						// are whole dates, only the same calendar day matches.
						if (LeseZeit < fah.EingetragenAm.Date.AddMinutes(ZeitMinuten) && LeseZeit > fah.EingetragenAm.Date.AddMinutes(-ZeitMinuten))
						{
							Hinzugefügt = true;
							break;
						}
					}

					if (!Hinzugefügt)
					{
						List<FertigungsauftragHistory> ListeFAH = findAllfahNachDate(fah, FAHListe, StartZeit, EndZeit, Arbeitskraftname, Maschinenbezeichung, ZeitMinuten);

						// Removes every entry just grouped from FAHListe so that the outer loop
						// only sees ungrouped entries. The guard below steps j back when removals
						// have shortened the list past its end.
						for (int j = 0; j < FAHListe.Count; j++)
						{
							for (int i = 0; i < ListeFAH.Count; i++)
							{
								if (FAHListe.Count == j)
								{
									j--;
								}

								if (FAHListe[j] == ListeFAH[i])
								{
									FAHListe.RemoveAt(j);
									// Restarts the inner scan after a removal, because the indices
									// in FAHListe have shifted.
									i = 0;
								}

								if (FAHListe.Count == 0)
								{
									break;
								}
							}
						}

						Item.Items.Add(TabelleneintragnachDatum(ListeFAH, Arbeitskraftname));

						// The entry's own day is recorded as done.
						ZeitListe.Add(fah.EingetragenAm.Date);

						if (FAHListe != null && FAHListe.Count > 0)
						{
							// The list has shrunk, so the scan starts over. The loop's z++ makes
							// it resume at index 0.
							z = -1;
							continue;
						}
						else
						{
							// Nothing left to group for this worker; the node is complete.
							break;
						}
					}
				}
			}

			return Item;
		}

		/// <summary>
		/// Builds one date node holding one child row per history entry that passes the step, staff
		/// and machine filters. The node's caption is taken from the last entry in the list.
		/// </summary>
		private TreeListViewItem TabelleneintragnachDatum(List<FertigungsauftragHistory> ArrPosition, string Arbeitskraftname)
		{
			ISOcode ISOccode = User.Current.ISO639_2B;

			TreeListViewItem Item = new TreeListViewItem(new string[lvHistory.Columns.Count], false);

			for (int j = 0; j < ArrPosition.Count; j++)
			{
				FertigungsauftragHistory fah = ArrPosition[j];

				if (fah.EingetragenAm != null)
				{
					Item.ImageIndex = 6;
					Item.SubItems[this.chBezeichnungHistory.Index].Text = fah.EingetragenAm.Date.ToString();
				}

				// Index 0 of the step filter is the "Alle" entry added in UpdateFilter, so any
				// other index holds a FertigungsauftragPosition.
				if (cobFilterArbeitsgang.SelectedIndex == 0 || fah.FapID == ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID)
				{
					if (ucFilterPersonal.Ressource == null || fah.ArbeitskraftID == ((Arbeitskraft)ucFilterPersonal.Ressource).ID)
					{
						if (ucHistoryMaschine.Ressource == null || fah.MaschinenID == ((IDatabaseRow)ucHistoryMaschine.Ressource).ID)
						{
							TreeListViewItem item = new TreeListViewItem(new string[lvHistory.Columns.Count], false);

							// an dieser Stelle wird eine Zeile in der Form zu einem Arbeitsgang befüllt
							bool Abweichung = false;
							if (fah.Sollmenge != null && fah.Istmenge != null)
							{
								// The difference is only computed when both quantities have units
								// of the same category, since subtracting across categories is not
								// meaningful. Otherwise the difference cell stays empty.
								if (fah.Sollmenge.AktEinheit != null && fah.Istmenge.AktEinheit != null &&
									fah.Sollmenge.AktEinheit.Kategorie == fah.Istmenge.AktEinheit.Kategorie)
								{
									WertEinheit pDifferenz = fah.Sollmenge - fah.Istmenge;

									// A negative difference means more was reported than planned,
									// e.g. Soll 10 minus Ist 12 gives -2, and the whole row is
									// drawn in red.
									if (pDifferenz.Wert < 0)
										Abweichung = true;

									item.SubItems[this.chDifferenzBDE.Index].Text = this.WertString(pDifferenz);
								}

								item.SubItems[this.chSollmengeBDE.Index].Text = this.WertString(fah.Sollmenge);
								item.SubItems[this.chIstmengeBDE.Index].Text = this.WertString(fah.Istmenge);
							}

							item.SubItems[this.chVeranlasst.Index].Text = fah.ArbeitskraftName;
							item.SubItems[this.chHistoryMaschine.Index].Text = new ZJson(ISOccode, fah.Maschinenbezeichung).ToString();

							if (fah.Wert != null)
							{
								item.SubItems[this.chStueckzahl.Index].Text = this.WertString(fah.Wert);
							}

							item.SubItems[this.chEreignis.Index].Text = fah.Status.Bezeichnung;
							item.SubItems[this.chEingetragenAm.Index].Text = fah.EingetragenAm.Date.ToString();

							// Negative or missing values are shown as "-" rather than as a number.
							if (fah.Ausschuss != null && fah.Ausschuss.Wert >= 0)
							{
								item.SubItems[this.chAusschussBDE.Index].Text = Format.NKSMinAnzeige(fah.Ausschuss.Wert);
							}
							else
							{
								item.SubItems[this.chAusschussBDE.Index].Text = "-";
							}

							if (fah.Mehrarbeit != null && fah.Mehrarbeit.Wert >= 0)
							{
								item.SubItems[this.chMehrarbeitBDE.Index].Text = Format.NKSMinAnzeige(fah.Mehrarbeit.Wert);
							}
							else
							{
								item.SubItems[this.chMehrarbeitBDE.Index].Text = "-";
							}

							if (fah.Nacharbeit != null && fah.Nacharbeit.Wert >= 0)
							{
								item.SubItems[this.chNacharbeitBDE.Index].Text = Format.NKSMinAnzeige(fah.Nacharbeit.Wert);
							}
							else
							{
								item.SubItems[this.chNacharbeitBDE.Index].Text = "-";
							}

							// An ID of 0 means no scrap reason; otherwise the code and the
							// localized text come from the first two array elements.
							if (fah.AusschussgrundID != 0)
							{
								string[] pStrings = new string[2];

								pStrings = this.AuschussgrundDatenLaden(fah.AusschussgrundID);
								item.SubItems[this.chAGCode.Index].Text = pStrings[0];
								item.SubItems[this.chAGSprachVarBez.Index].Text = pStrings[1];
							}
							else
							{
								item.SubItems[this.chAGCode.Index].Text = "-";
								item.SubItems[this.chAGSprachVarBez.Index].Text = "-";
							}

							item.Tag = fah;

							// Every row gets a colour set explicitly, so a reused cell never keeps
							// red from an earlier state.
							if (Abweichung)
							{
								item.SubItems[this.chDifferenzBDE.Index].ForeColor = Color.Red;
								item.SubItems[this.chSollmengeBDE.Index].ForeColor = Color.Red;
								item.SubItems[this.chIstmengeBDE.Index].ForeColor = Color.Red;
								item.SubItems[this.chMehrarbeitBDE.Index].ForeColor = Color.Red;
								item.SubItems[this.chAusschussBDE.Index].ForeColor = Color.Red;
								item.SubItems[this.chNacharbeitBDE.Index].ForeColor = Color.Red;
								item.SubItems[this.chPositionenHistory.Index].ForeColor = Color.Red;
								item.SubItems[this.chBezeichnungHistory.Index].ForeColor = Color.Red;
								item.SubItems[this.chVeranlasst.Index].ForeColor = Color.Red;
								item.SubItems[this.chHistoryMaschine.Index].ForeColor = Color.Red;
								item.SubItems[this.chStueckzahl.Index].ForeColor = Color.Red;
								item.SubItems[this.chEreignis.Index].ForeColor = Color.Red;
								item.SubItems[this.chEingetragenAm.Index].ForeColor = Color.Red;
							}
							else
							{
								item.SubItems[this.chDifferenzBDE.Index].ForeColor = SystemColors.MenuText;
								item.SubItems[this.chSollmengeBDE.Index].ForeColor = SystemColors.MenuText;
								item.SubItems[this.chIstmengeBDE.Index].ForeColor = SystemColors.MenuText;
								item.SubItems[this.chMehrarbeitBDE.Index].ForeColor = SystemColors.MenuText;
								item.SubItems[this.chAusschussBDE.Index].ForeColor = SystemColors.MenuText;
								item.SubItems[this.chNacharbeitBDE.Index].ForeColor = SystemColors.MenuText;
								item.SubItems[this.chPositionenHistory.Index].ForeColor = SystemColors.MenuText;
								item.SubItems[this.chBezeichnungHistory.Index].ForeColor = SystemColors.MenuText;
								item.SubItems[this.chVeranlasst.Index].ForeColor = SystemColors.MenuText;
								item.SubItems[this.chHistoryMaschine.Index].ForeColor = SystemColors.MenuText;
								item.SubItems[this.chStueckzahl.Index].ForeColor = SystemColors.MenuText;
								item.SubItems[this.chEreignis.Index].ForeColor = SystemColors.MenuText;
								item.SubItems[this.chEingetragenAm.Index].ForeColor = SystemColors.MenuText;
							}

							Item.Items.Add(item);
						}
					}
				}
			}
			
			return Item;
		}

		/// <summary>
		/// Füllt oder aktualisiert die filterbaren Dropdown-Controls mit den entsprechenden Inhalten
		/// </summary>
		private void UpdateFilter()
		{
			cobFilterArbeitsgang.Items.Clear();
			cobNummernFilter.Items.Clear();

			cobFilterArbeitsgang.Items.Add(Sprachtools.Translate("Alle"));
			cobNummernFilter.Items.Add(Sprachtools.Translate("Alle"));
			cobNummernFilter.Items.Add(Sprachtools.Translate("Alle außer gelöschte"));

			if (this.aktAuftrag != null)
			{
				foreach (FertigungsauftragPosition pos in aktAuftrag.GetAllePositionen())
				{
					if (pos.Typ == FAPositionsTyp.Arbeitsgang)
					{
						cobFilterArbeitsgang.Items.Add(pos);
					}

					if (pos.Typ == FAPositionsTyp.Material || pos.Typ == FAPositionsTyp.Technologie)
					{
						cobNummernFilter.Items.Add(pos);
					}
				}

				// Deleted work steps are listed too, so their history can still be filtered.
				foreach (FertigungsauftragPosition pos in aktAuftrag.GetGelöschteAGPositionen())
				{
					cobFilterArbeitsgang.Items.Add(pos);
				}
			}

			cobFilterArbeitsgang.SelectedIndex = 0;
			cobNummernFilter.SelectedIndex = 0;
		}

		/// <summary>
		/// Befüllt <see cref="this.lvHistory"/> mit den Werten des aktuell bearbeiteten Auftrags.
		/// </summary>
		private void UpdateHistory()
		{
			lvHistory.Empty();
			if (this.aktAuftrag == null)
			{
				return;
			}

			ArrayList Ausgelesen = new ArrayList();

			lvHistory.BeginUpdate();
			// Pass 0 reads the normal history and pass 1 the history of deleted work steps; the
			// pass index also chooses which sub-position array supplies the planned values.
			for (int i = 0; i < 2; i++)
			{
				ArrayList newHistory = (i == 0) ? aktAuftrag.GetHistory() : aktAuftrag.GetHistoryGelöschteAG();

				ArrayList BDE = new ArrayList();
				ArrayList Rest = new ArrayList();

				// Rückmeldungen werden wegen der Sortierung abgetrennt.
				foreach (FertigungsauftragHistory item in newHistory)
				{
					if (item.BDEEingabe == true)
					{
						BDE.Add(item);
					}
					else
					{
						Rest.Add(item);
					}
				}

				// Sortiert["Rückmeldungen"]
				BDE.Sort(new FertigungsauftragHistoryComparer());

				// Sortiert["Material, Technologie und Arbeitsgänge"]
				Rest.Sort(new FertigungsauftragHistoryComparer());

				// This loop goes over newHistory, not the sorted BDE and Rest lists, so those
				// sorts do not affect what is shown here.
				foreach (FertigungsauftragHistory item in newHistory)
				{
					bool Bool = false;
					for (int j = 0; j < Ausgelesen.Count; j++)
					{
						// Ausgelesen holds the position IDs already shown as strings, so every
						// position gets only one top-level node across both passes.
						if (item.FapID.ToString() == Ausgelesen[j].ToString())
						{
							Bool = true;
							break;
						}
					}

					if (Bool == false)
					{
						if (cobFilterArbeitsgang.SelectedIndex == 0 || (cobFilterArbeitsgang.SelectedItem != null
							&& item.FapID == ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID))
						{
							if (ucFilterPersonal.Ressource == null || item.ArbeitskraftID == ((Arbeitskraft)ucFilterPersonal.Ressource).ID)
							{
								if (ucHistoryMaschine.Ressource == null || item.MaschinenID == ((IDatabaseRow)ucHistoryMaschine.Ressource).ID)
								{
									TreeListViewItem Item = new TreeListViewItem(new string[lvHistory.Columns.Count], false);

									// Tabelleneintrag replaces the node created just above; only
									// its returned node is used.
									Item = Tabelleneintrag(item.FapID, newHistory);

									Item.ImageIndex = 0;

									Item.SubItems[this.chBezeichnungHistory.Index].Text = item.PositionsName;
									Item.SubItems[this.chPositionenHistory.Index].Text = item.PositionsNummerText;
									Item.SubItems[this.chVeranlasst.Index].Text = ("-");
									Item.SubItems[this.chHistoryMaschine.Index].Text = ("-");
									Item.SubItems[this.chStueckzahl.Index].Text = ("-");
									Item.SubItems[this.chEreignis.Index].Text = ("-");
									Item.SubItems[this.chEingetragenAm.Index].Text = ("-");

									ArrayList allepos = (i == 0) ? aktAuftrag.HauptPosition.UnterPositionen : aktAuftrag.HauptPosition.VerdeckteUnterPositionen;
									foreach (FertigungsauftragPosition falPos in allepos)
									{
										if (falPos.Typ == FAPositionsTyp.Arbeitsgang && falPos.ID == item.FapID)
										{
											Item.SubItems[this.chSollmengeBDE.Index].Text = this.WertString(falPos.SollMenge);
											Item.SubItems[this.chIstmengeBDE.Index].Text = this.WertString(falPos.IstMenge);
											Item.SubItems[this.chAusschussBDE.Index].Text = Format.NKSMinAnzeige(falPos.Ausschuss.Wert);
											Item.SubItems[this.chNacharbeitBDE.Index].Text = Format.NKSMinAnzeige(falPos.Nacharbeit.Wert);
											Item.SubItems[this.chMehrarbeitBDE.Index].Text = Format.NKSMinAnzeige(falPos.Mehrarbeit.Wert);

											// The difference is only shown when planned and actual
											// units share a category.
											if (falPos.SollMenge.AktEinheit.Kategorie == falPos.IstMenge.AktEinheit.Kategorie)
											{
												WertEinheit Differenz = falPos.SollMenge - falPos.IstMenge;
												Item.SubItems[this.chDifferenzBDE.Index].Text = this.WertString(Differenz);
											}
											break;
										}
									}

									Item.Expand();

									// Inserts the node in ascending order of position number text
									// by walking back from the end. The comparison is by string,
									// so "10" sorts before "9".
									for (int i2 = lvHistory.Items.Count; i2 >= 0; i2--)
									{
										if (i2 == 0 || string.Compare(lvHistory.Items[i2 - 1].SubItems[this.chPositionenHistory.Index].Text, Item.SubItems[this.chPositionenHistory.Index].Text) < 0)
										{
											lvHistory.Items.Insert(i2, Item);
											break;
										}
									}

									Ausgelesen.Add(item.FapID.ToString());
								}
							}
						}
					}
				}
			}

			lvHistory.EndUpdate();
			lvHistory.Refresh();
		}

		/// <summary>
		/// Befüllt <see cref="this.lvBGLager"/> mit den Werten des aktuell bearbeiteten Auftrags.
		/// </summary>
		private void UpdateLager()
		{
			lvBGLager.Empty();
			if (this.aktAuftrag == null)
			{
				return;
			}

			// Only Technologie positions are read, and of those only additional productions and
			// the main position, since those are what goes into stock.
			ArrayList types = new ArrayList();
			types.Add(FAPositionsTyp.Technologie);
			this.ucBGLager.LagerBereich = null;

			foreach (FertigungsauftragPosition fapPos in aktAuftrag.GetAllePositionen(types))
			{
				if (fapPos.Zusatzproduktion || fapPos.IstHauptPosition)
				{
					ListViewItem item = new ListViewItem(new string[lvBGLager.Columns.Count]);
					item.SubItems[this.chBGPosNr.Index].Text = fapPos.PositionsNummerText;
					item.SubItems[this.chBGPosBez.Index].Text = fapPos.Bezeichnung;
					// The main position books its planned quantity; an additional production books
					// its extra quantity.
					item.SubItems[this.chBGLagermenge.Index].Text = (fapPos.IstHauptPosition ? Format.NKSMinAnzeige(fapPos.SollMenge.Wert) : Format.NKSMinAnzeige(fapPos.Zusatzmenge.Wert));
					item.SubItems[this.chBGLagerNummer.Index].Text = fapPos.Lagernummer;
					item.SubItems[this.chBGLagerBezeichnung.Index].Text = fapPos.Lagerbezeichnung;
					item.SubItems[this.chBGChargennr.Index].Text = (fapPos.IstChargennummerpflichtig) ? Sprachtools.S_Ja : Sprachtools.S_Nein;
					item.SubItems[this.chBGSeriennr.Index].Text = (fapPos.IstSeriennummerpflichtig) ? Sprachtools.S_Ja : Sprachtools.S_Nein;
					item.Tag = fapPos;

					this.lvBGLager.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// Befüllt <see cref="this.lvMengen"/> und <see cref="this.lvZeitenKosten"/> mit den Werten des aktuell bearbeiteten Auftrags.
		/// </summary>
		internal void UpdateListViews()
		{
			lvMengen.Empty();
			lvZeitenKosten.Empty();

			if (this.aktAuftrag != null)
			{
				ArrayList types = new ArrayList();
				types.Add(FAPositionsTyp.Arbeitsgang);
				types.Add(FAPositionsTyp.Technologie);

				// Stock caching is switched on just for this fill and the previous setting is
				// restored in finally, even if reading a position throws.
				bool CacheLagerBestand = FertigungsauftragPosition.CacheLagerBestandFromDB;

				try
				{
					FertigungsauftragPosition.CacheLagerBestandFromDB = true;
					foreach (FertigungsauftragPosition fapPos in aktAuftrag.GetAllePositionen(types))
					{
						string StatProz = fapPos.StatusProzent.ToString("n0");

						ListViewItem item = new ListViewItem(new string[lvMengen.Columns.Count]);
						// The main position is shown as the "Summe" row with a light blue
						// background.
						if (fapPos.IstHauptPosition)
						{
							item.SubItems[this.chNummerMenge.Index].Text = Sprachtools.Translate("Summe");
							for (int i = 0; i < item.SubItems.Count; i++)
							{
								item.SubItems[i].BackColor = Color.LightBlue;
							}
						}
						else
						{
							item.SubItems[this.chNummerMenge.Index].Text = fapPos.PositionsNummerText;
						}
						item.SubItems[this.chPositionMenge.Index].Text = fapPos.Bezeichnung;
						item.SubItems[this.chStatusMenge.Index].Text = Sprachtools.Translate("{0}%", StatProz);
						item.SubItems[this.chSollMenge.Index].Text = Format.NKSMinAnzeige(fapPos.SollMenge.Wert);
						item.SubItems[this.chIstMenge.Index].Text = Format.NKSMinAnzeige(fapPos.IstMenge.Wert);
						item.SubItems[this.chMehrarbeitMenge.Index].Text = Format.NKSMinAnzeige(fapPos.Mehrarbeit.Wert);
						item.SubItems[this.chNacharbeitMenge.Index].Text = Format.NKSMinAnzeige(fapPos.Nacharbeit.Wert);
						item.SubItems[this.chAusschussMenge.Index].Text = Format.NKSMinAnzeige(fapPos.Ausschuss.Wert);
						item.Tag = fapPos.ID;
						this.lvMengen.Items.Add(item);

						item = new ListViewItem(new string[lvZeitenKosten.Columns.Count]);
						if (fapPos.IstHauptPosition)
						{
							item.SubItems[this.chNummerZeitenKosten.Index].Text = Sprachtools.Translate("Summe");
							for (int i = 0; i < item.SubItems.Count; i++)
							{
								item.SubItems[i].BackColor = Color.LightBlue;
							}
						}
						else
						{
							item.SubItems[this.chNummerZeitenKosten.Index].Text = fapPos.PositionsNummerText;
						}

						int maxZeitEinheit = PPSEinrichtung.GetEinrichtung().MaxZeitEinheit;

						item.SubItems[this.chPositionZeitenKosten.Index].Text = fapPos.Bezeichnung;
						item.SubItems[this.chStatusZeitenKosten.Index].Text = Sprachtools.Translate("{0}%", StatProz);
						item.SubItems[this.chIstKosten.Index].Text = Format.NKSMinAnzeige(fapPos.IstKosten);
						item.SubItems[this.chSollKosten.Index].Text = Format.NKSMinAnzeige(fapPos.SollKosten);
						item.SubItems[this.chIstZeit.Index].Text = WertEinheit.Time2String(fapPos.IstZeit, maxZeitEinheit);
						item.SubItems[this.chSollZeit.Index].Text = WertEinheit.Time2String(fapPos.SollZeit, maxZeitEinheit);
						item.SubItems[this.chIstZeitMaschine.Index].Text = WertEinheit.Time2String(fapPos.IstZeitMaschine, maxZeitEinheit);
						item.SubItems[this.chSollZeitMaschine.Index].Text = WertEinheit.Time2String(fapPos.SollZeitMaschine, maxZeitEinheit);

						item.SubItems[this.chRüstzeitIst.Index].Text = WertEinheit.Time2String(fapPos.RüstzeitIst, maxZeitEinheit);
						item.SubItems[this.chRüstzeitSoll.Index].Text = WertEinheit.Time2String(fapPos.RüstzeitSoll, maxZeitEinheit);

						item.Tag = fapPos.ID;
						this.lvZeitenKosten.Items.Add(item);
						
					}
				}
				finally
				{
					FertigungsauftragPosition.CacheLagerBestandFromDB = CacheLagerBestand;
				}
			}
		}

        /// <summary>
        /// Die Nummernseite wird gefüllt, ebenso wie die Filter
        /// </summary>
        private void UpdateNummern()
        {
            lvNummern.Empty();
            if (aktAuftrag == null)
            {
                return;
            }
            lvNummern.BeginUpdate();
            // Index 0 of the number filter lists deleted positions as well, index 1 lists only
            // current ones, and index 2 onward each hold one FertigungsauftragPosition to show on
            // its own.
            var ers = cobNummernFilter.SelectedIndex == 0
                ? aktAuftrag.GetAllePositionenInclGelöschte()
                : aktAuftrag.GetAllePositionen();

            foreach (FertigungsauftragPosition pos in ers)
            {
                // Only sub-positions of type Technologie or Material carry serial and batch
                // entries, so the main position and all other types are skipped.
                if (pos.IstHauptPosition)
                {
                    continue;
                }

                if ((pos.Typ != FAPositionsTyp.Technologie) && (pos.Typ != FAPositionsTyp.Material))
                {
                    continue;
                }

                // From index 2 the selected item is cast to a position. The first two entries must
                // stay the two "all" choices, or this cast fails.
                if (cobNummernFilter.SelectedIndex >= 2)
                {
                    if (pos.ID != ((FertigungsauftragPosition)cobNummernFilter.SelectedItem).ID)
                    {
                        continue;
                    }
                }

                ListViewItem item;
                // Hidden positions no longer have live entries. Their numbers come from the
                // archive list, and article data comes from GelöschteFAPDaten.
                if (!pos.IsHidden)
                {
                    foreach (EntnahmeEinlagerungZuo zuo in pos.Nummern)
                    {
                        // String.IndexOf with an empty search box returns 0, so an empty serial or
                        // batch field lets every entry through. Entries not yet carried out are
                        // never shown.
                        if ((zuo.Serial.IndexOf(tbSeriennummer.Text) == -1) || (zuo.Charge.IndexOf(tbChargennummer.Text) == -1) || (zuo.WurdeDurchgeführt == false))
                        {
                            continue;
                        }

                        item = new(new String[lvNummern.Columns.Count]);
                        item.SubItems[chNummernPosition.Index].Text = pos.PositionsNummerText;
                        // The article number is only shown for variants with an ID above 1.
                        item.SubItems[chNummernArtikel.Index].Text = (pos.WaWiArtikel.VariantenID > 1) ? pos.WaWiArtikel.Artikelnummer : "";
                        item.SubItems[chNummernBezeichnung.Index].Text = pos.Bezeichnung;
                        // A withdrawal with a negative quantity is shown as a return. For example,
                        // -3 reads as "Rückgabe" and 3 as "Entnahme". All other entries are stock
                        // put-aways.
                        item.SubItems[chNummernArt.Index].Text = zuo.IstEntnahme
                                                                     ? (zuo.Menge.Wert >= 0)
                                                                           ? Sprachtools.Translate("Entnahme")
                                                                           : Sprachtools.Translate("Rückgabe")
                                                                     : Sprachtools.Translate("Einlagerung");
                        item.SubItems[chNummernSeriennr.Index].Text = zuo.Serial;
                        item.SubItems[chNummernChargennr.Index].Text = zuo.Charge;
                        item.SubItems[chNummernGebindenr.Index].Text = zuo.Gebindenummer;
                        // The sign is removed because the type column already gives the direction.
                        // A quantity of -2.5 is shown as 2.5.
                        item.SubItems[chNummernMenge.Index].Text = Format.NKSMinAnzeige(zuo.Menge.Wert).Replace("-", "");
                        // An entry whose order position has an article with variant ID 1 or less
                        // shows "-" instead of a storage location.
                        if ((zuo.Auftragsposition != null) && (zuo.Auftragsposition.WaWiArtikel != null) && (zuo.Auftragsposition.WaWiArtikel.VariantenID <= 1))
                        {
                            item.SubItems[chNummernLager.Index].Text = "-";
                        }
                        else
                        {
                            item.SubItems[chNummernLager.Index].Text = zuo.LagerPlatzBezeichnungKomplett;
                        }

                        item.SubItems[chNummernZeit.Index].Text = zuo.Eintrag.Date.ToString();
                        lvNummern.Items.Add(item);
                    }
                }
                else
                {
                    foreach (EntnahmeEinlagerungZuoArchiviert z in pos.NummernArchiv)
                    {
                        if ((z.Serial.IndexOf(tbSeriennummer.Text) >= 0) &&
                            (z.Charge.IndexOf(tbChargennummer.Text) >= 0) && (z.WurdeDurchgeführt))
                        {
                            item = new(new String[lvNummern.Columns.Count]);
                            item.SubItems[chNummernPosition.Index].Text = pos.PositionsNummerText;
                            // Deleted positions show the stored number only if they had a
                            // technology or variant ID above 1. Otherwise the article column stays
                            // empty.
                            if ((pos.GelöschteFAPDaten.TechnologieID > 1) || (pos.GelöschteFAPDaten.VariantenID > 1))
                            {
                                item.SubItems[chNummernArtikel.Index].Text = pos.GelöschteFAPDaten.Nummer;
                            }

                            item.SubItems[chNummernBezeichnung.Index].Text = pos.Bezeichnung;
                            item.SubItems[chNummernArt.Index].Text = z.IstEntnahme
                                                                         ? (z.Menge.Wert >= 0)
                                                                               ? Sprachtools.Translate("Entnahme")
                                                                               : Sprachtools.Translate("Rückgabe")
                                                                         : Sprachtools.Translate("Einlagerung");
                            item.SubItems[chNummernSeriennr.Index].Text = z.Serial;
                            item.SubItems[chNummernChargennr.Index].Text = z.Charge;
                            item.SubItems[chNummernGebindenr.Index].Text = z.Gebindenummer;
                            item.SubItems[chNummernMenge.Index].Text = Format.NKSMinAnzeige(z.Menge.Wert).Replace("-", "");
                            if ((z.Auftragsposition != null) && (z.Auftragsposition.WaWiArtikel != null) && (z.Auftragsposition.WaWiArtikel.VariantenID <= 1))
                            {
                                item.SubItems[chNummernLager.Index].Text = "-";
                            }
                            else
                            {
                                item.SubItems[chNummernLager.Index].Text = z.LagerPlatzBezeichnungKomplett;
                            }
                            // Archived entries may have no timestamp. The time column then stays
                            // empty instead of showing the default date.
                            if (z.Eintrag != null && z.Eintrag.Date != default(DateTime))
                                item.SubItems[chNummernZeit.Index].Text = z.Eintrag.Date.ToString();
                            lvNummern.Items.Add(item);
                        }
                    }
                }
            }

            // EndUpdate pairs with BeginUpdate. The early return above comes before BeginUpdate,
            // so it needs no EndUpdate.
            lvNummern.EndUpdate();
        }

        /// <summary>
        /// Die Positionen
        /// </summary>
        private void UpdatePositionen()
        {
            try
            {
                // Article and supplier caching is switched on only while the lists are filled. The
                // finally block switches it off again, even when filling throws.
                Artikel.CacheDataFromDB = true;
                Lieferant.CacheDataFromDB_Lieferanten = true;
                // All four lists are cleared first, so with no order selected the screen shows
                // nothing stale.
                lvPositionen.Empty();
                lvMengen.Empty();
                lvZeitenKosten.Empty();
                lvHistory.Empty();

                if (aktAuftrag != null)
                {
                    lvPositionen.FertigungsauftragAnzeigen(aktAuftrag);
                    UpdateListViews();
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                Artikel.CacheDataFromDB = false;
                Lieferant.CacheDataFromDB_Lieferanten = false;
            }
        }

        /// <summary>
        /// Time values are written up to the largest time unit set in the PPS setup. All other
        /// categories use the minimum-decimals number format.
        /// </summary>
        private string WertString(WertEinheit WE)
        {
            if (WE.AktEinheit.Kategorie == EinheitKategorie.Zeit)
            {
                return WertEinheit.Time2String(WE, Einrichtung.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
            }

            return Format.NKSMinAnzeige(WE.Wert);
        }
	}
}
