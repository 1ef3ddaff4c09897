/*
 * Fills the production order form's history, stock, quantity and time/cost lists from the
 * currently loaded order (aktAuftrag), and keeps the toolbar buttons and filter dropdowns in step
 * with it. UpdateHistory builds one top-level node per position from the order's history and from
 * the history of its deleted work steps. TabellenEintragnachArbeitskraft groups one worker's
 * feedback entries into date nodes, and TabelleneintragnachDatum fills those nodes with detail
 * rows. Both the history and the date builder read the Arbeitsgang, personnel and machine filters,
 * and they treat index 0 of cobFilterArbeitsgang as "no filter", so UpdateFilter must have filled
 * that combo first. UpdateHistory, UpdateLager and UpdateListViews empty their lists first and
 * leave them empty when no order is loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using PPS.Einrichtung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using PPS.Ressourcen.Mitarbeiter;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace PPS.Fertigungsaufträge
{
	public partial class FertigungsauftragFormular : ZephirBaseForm3, IFertigungsauftragGetter
	{
		/// <summary>
		/// Builds a worker node whose children are date nodes. Only entries whose ArbeitskraftName
		/// equals Arbeitskraftname are used. Other entries stay in the working copy and are skipped
		/// on each pass. The header texts and Tag are set once, on the first matching entry, and
		/// the Tag is a two-element ArrayList of the fixed text "Rückmeldung" and the worker name.
		/// </summary>
		private TreeListViewItem TabellenEintragnachArbeitskraft(ArrayList ArrP, string Arbeitskraftname)
		{
			// One empty string per history column, so every SubItems index used below exists.
			TreeListViewItem Item = new TreeListViewItem(new string[lvHistory.Columns.Count], false);

			// Holds the date values that already have a child node. It prevents a second node for
			// an entry that lies inside the time window of one already handled.
			ArrayList ZeitListe = new ArrayList();
			
			// A working copy of ArrP, so entries can be removed as they are grouped without
			// changing the caller's list.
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

					// An empty name column means this is the first matching entry, so the header
					// is filled only once.
					if (Item.SubItems[this.chBezeichnungHistory.Index].Text == "")
					{
						Item.ImageIndex = 5;
						Item.SubItems[this.chPositionenHistory.Index].Text = Sprachtools.Translate("Rückmeldung");
						Item.SubItems[this.chBezeichnungHistory.Index].Text = Arbeitskraftname;

						ArrayList Secret = new ArrayList();
						Secret.Add("Rückmeldung");
						Secret.Add(Arbeitskraftname);

						Item.Tag = Secret;
					}

					DateTime StartZeit = new DateTime();
					DateTime EndZeit = new DateTime();

					
					DateTime LeseZeit = fah.EingetragenAm.Date;
					// Half-width of the matching window in minutes. Both bounds are strict: a
					// recorded value 3 minutes after the entry's value counts as handled, while
					// one exactly 4 minutes away does not.
					int ZeitMinuten = 4;

					for (int i = 0; i < ZeitListe.Count; i++)
					{
						LeseZeit = Convert.ToDateTime(ZeitListe[i]);

						if (LeseZeit < fah.EingetragenAm.Date.AddMinutes(ZeitMinuten) && LeseZeit > fah.EingetragenAm.Date.AddMinutes(-ZeitMinuten))
						{
							Hinzugefügt = true;
							break;
						}
					}

					// No recorded date matched, so this entry starts a new date group. StartZeit
					// and EndZeit are passed still holding the default DateTime value.
					if (!Hinzugefügt)
					{
						List<FertigungsauftragHistory> ListeFAH = findAllfahNachDate(fah, FAHListe, StartZeit, EndZeit, Arbeitskraftname, Maschinenbezeichung, ZeitMinuten);

						// Compares each remaining entry with the group just found and removes
						// matches in place. When a removal leaves j at the end of the list, j is
						// stepped back so FAHListe[j] stays in range. Setting i to 0 checks the
						// group again against the entry that moved into slot j.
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
									i = 0;
								}

								if (FAHListe.Count == 0)
								{
									break;
								}
							}
						}

						// The grouped entries become one date node under the worker node;
						// TabelleneintragnachDatum applies the filters to them.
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
							break;
						}
					}
				}
			}

			return Item;
		}

		/// <summary>
		/// Builds a date node and adds one detail row for each entry that passes all three filters.
		/// The node's label is set from every entry that has a date, so the last such entry in the
		/// list decides it. Entries that fail a filter still count for the label but add no row.
		/// </summary>
		private TreeListViewItem TabelleneintragnachDatum(List<FertigungsauftragHistory> ArrPosition, string Arbeitskraftname)
		{
			// The user's language code, used to pick the language variant of the machine
			// description from its JSON text.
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

				// Index 0 is the "Alle" entry added by UpdateFilter. Any other selection is a
				// FertigungsauftragPosition whose ID must match the entry's FapID.
				if (cobFilterArbeitsgang.SelectedIndex == 0 || fah.FapID == ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID)
				{
					if (ucFilterPersonal.Ressource == null || fah.ArbeitskraftID == ((Arbeitskraft)ucFilterPersonal.Ressource).ID)
					{
						if (ucHistoryMaschine.Ressource == null || fah.MaschinenID == ((IDatabaseRow)ucHistoryMaschine.Ressource).ID)
						{
							TreeListViewItem item = new TreeListViewItem(new string[lvHistory.Columns.Count], false);

							// an dieser Stelle wird eine Zeile in der Form zu einem Arbeitsgang befüllt
							bool Abweichung = false;
							// The difference is only computed when both units share a category.
							// Example: Soll 10 and Ist 12 give −2, which marks the row as a
							// deviation. Soll 12 and Ist 10 give 2, which does not.
							if (fah.Sollmenge != null && fah.Istmenge != null)
							{
								if (fah.Sollmenge.AktEinheit != null && fah.Istmenge.AktEinheit != null &&
									fah.Sollmenge.AktEinheit.Kategorie == fah.Istmenge.AktEinheit.Kategorie)
								{
									WertEinheit pDifferenz = fah.Sollmenge - fah.Istmenge;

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

							// Scrap, extra work and rework show "-" when the value is missing or
							// negative; zero is still shown as a number.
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

							// A reason ID of 0 means none is set. Otherwise
							// AuschussgrundDatenLaden returns the code at index 0 and the
							// language-specific description at index 1.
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

							// The detail row carries the history entry itself, while the worker
							// node's Tag holds the ArrayList set above.
							item.Tag = fah;

							// Every column is colored explicitly in both branches, so a reused
							// color never carries over. Red marks rows where Ist exceeds Soll.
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
		/// Prepares the (Toolbar)-buttons for the current state of the Form
		/// </summary>
		public override void UpdateButtonLocation()
		{
			// At security level 2 the base class's button layout is not applied at all.
			if (this.SecurityLevel != 2)
			{
				base.UpdateButtonLocation();
			}
		}

		protected override void UpdateButtons()
		{
			// The print tooltip names the standard print entry, or the last-used one when no
			// standard is set.
			ToolStripMenuItem itemDruckbutton = (this.miStandardDruck == null) ? this.miLetztesDruck : this.miStandardDruck;
			this.tsDrucken.ToolTipText = itemDruckbutton.Text + Sprachtools.Translate(" vom ausgewählten Datensatz drucken. - F9");

			// With no order loaded, edit, copy, delete and print are off. Otherwise each needs a
			// selection in the search list and no active edit mode.
			if (this.aktAuftrag == null)
			{
				this.tsDruckenDropDown.Enabled = false;
				this.tsKopieren.Enabled = false;
				this.tsLöschen.Enabled = false;
				this.tsBearbeiten.Enabled = false;
			}
			else
			{
				this.tsBearbeiten.Enabled = !this.editiermodus && (0 != this.ucSuchPanel.ActiveListView.SelectedItems.Count);
				this.tsKopieren.Enabled = !this.editiermodus && (0 != this.ucSuchPanel.ActiveListView.SelectedItems.Count);
				this.tsLöschen.Enabled = !this.editiermodus && (0 != this.ucSuchPanel.ActiveListView.SelectedItems.Count);
				this.tsDruckenDropDown.Enabled = !this.editiermodus && (0 != this.ucSuchPanel.ActiveListView.SelectedItems.Count);
			}

			// Neu ▸ Lagerauftrag / Angebot und Archivieren nur mit dem Recht der Maske (wie Neu und Bearbeiten)
			this.tsNeuDropDown.Enabled = HatRecht(RoleAccess.New);
			this.tsFunktionen.Enabled = HatRecht(RoleAccess.Edit);

			// Runs after the enabled flags above are set, passing the search-dialog mode on to the
			// base class.
			base.PrepareButtons(this.SuchDialogModus);
		}

		/// <summary>
		/// Füllt oder aktualisiert die filterbaren Dropdown-Controls mit den entsprechenden Inhalten
		/// </summary>
		protected void UpdateFilter()
		{
			// Both combos are cleared and refilled, so "Alle" is always at index 0, which the
			// filter checks compare against. cobNummernFilter also gets "Alle außer gelöschte" at
			// index 1.
			cobFilterArbeitsgang.Items.Clear();
			cobNummernFilter.Items.Clear();

			cobFilterArbeitsgang.Items.Add(Sprachtools.Translate("Alle"));
			cobNummernFilter.Items.Add(Sprachtools.Translate("Alle"));
			cobNummernFilter.Items.Add(Sprachtools.Translate("Alle außer gelöschte"));

			if (this.aktAuftrag != null)
			{
				// Work steps go to the Arbeitsgang filter; material and technology positions go to
				// the number filter.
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

				// Deleted work steps are appended after the active ones, so their history can also
				// be filtered.
				foreach (FertigungsauftragPosition pos in aktAuftrag.GetGelöschteAGPositionen())
				{
					cobFilterArbeitsgang.Items.Add(pos);
				}
			}

			// Resets both filters to "Alle" after every refill; any earlier selection is not kept.
			cobFilterArbeitsgang.SelectedIndex = 0;
			cobNummernFilter.SelectedIndex = 0;
		}

		/// <summary>
		/// Befüllt <see cref="this.lvHistory"/> mit den Werten des aktuell bearbeiteten Auftrags.
		/// </summary>
		protected void UpdateHistory()
		{
			// Emptied before the null check, so switching to no order leaves an empty list. The
			// early return happens before BeginUpdate, so no update bracket is left open.
			lvHistory.Empty();
			if (this.aktAuftrag == null)
			{
				return;
			}

			// Holds the FapIDs already shown, as strings. It spans both passes, so a position is
			// shown once even if it appears in both histories.
			ArrayList Ausgelesen = new ArrayList();

			lvHistory.BeginUpdate();
			// Pass 0 reads the current history and looks up quantities in UnterPositionen. Pass 1
			// reads the history of deleted work steps and uses VerdeckteUnterPositionen.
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

				foreach (FertigungsauftragHistory item in newHistory)
				{
					bool Bool = false;
					for (int j = 0; j < Ausgelesen.Count; j++)
					{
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

									// Tabelleneintrag receives the full history of this pass
									// together with the position ID; the top-level texts below
									// overwrite its header columns.
									Item = Tabelleneintrag(item.FapID, newHistory);

									Item.ImageIndex = 0;

									Item.SubItems[this.chBezeichnungHistory.Index].Text = item.PositionsName;
									Item.SubItems[this.chPositionenHistory.Index].Text = item.PositionsNummerText;
									Item.SubItems[this.chVeranlasst.Index].Text = ("-");
									Item.SubItems[this.chHistoryMaschine.Index].Text = ("-");
									Item.SubItems[this.chStueckzahl.Index].Text = ("-");
									Item.SubItems[this.chEreignis.Index].Text = ("-");
									Item.SubItems[this.chEingetragenAm.Index].Text = ("-");

									// The position list must match the pass, or a deleted work
									// step would find no quantities. Positions that are not work
									// steps get no quantity columns.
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

											// The difference column stays empty when target and
											// actual quantities use different unit categories.
											if (falPos.SollMenge.AktEinheit.Kategorie == falPos.IstMenge.AktEinheit.Kategorie)
											{
												WertEinheit Differenz = falPos.SollMenge - falPos.IstMenge;
												Item.SubItems[this.chDifferenzBDE.Index].Text = this.WertString(Differenz);
											}
											break;
										}
									}

									Item.Expand();

									// Walks back from the end and inserts after the last node
									// whose position number text sorts lower. This keeps the list
									// ordered by string.Compare on the text. Example: existing
									// "10" and "20", new "20": slot 2 is skipped because "20" is
									// not lower, and slot 1 takes it, so the new node goes before
									// the existing "20". As strings, "100" sorts before "20".
									for (int i2 = lvHistory.Items.Count; i2 >= 0; i2--)
									{
										if (i2 == 0 || string.Compare(lvHistory.Items[i2 - 1].SubItems[this.chPositionenHistory.Index].Text, Item.SubItems[this.chPositionenHistory.Index].Text) < 0)
										{
											lvHistory.Items.Insert(i2, Item);
											break;
										}
									}

									// Recorded only when a node was actually added, so a position
									// removed by the filters can still be added from the second
									// pass.
									Ausgelesen.Add(item.FapID.ToString());
								}
							}
						}
					}
				}
			}

			// Closes the BeginUpdate bracket opened before the loops; Refresh then redraws the
			// tree.
			lvHistory.EndUpdate();
			lvHistory.Refresh();
		}

		/// <summary>
		/// Befüllt <see cref="this.lvBGLager"/> mit den Werten des aktuell bearbeiteten Auftrags.
		/// </summary>
		protected void UpdateLager()
		{
			// Lists only technology positions that are the main position or extra production, one
			// row each.
			lvBGLager.Empty();
			if (this.aktAuftrag == null)
			{
				return;
			}

			ArrayList types = new ArrayList();
			types.Add(FAPositionsTyp.Technologie);
			// The stock area selection is cleared on every refill.
			this.ucBGLager.LagerBereich = null;

			foreach (FertigungsauftragPosition fapPos in aktAuftrag.GetAllePositionen(types))
			{
				if (fapPos.Zusatzproduktion || fapPos.IstHauptPosition)
				{
					ListViewItem item = new ListViewItem(new string[lvBGLager.Columns.Count]);
					item.SubItems[this.chBGPosNr.Index].Text = fapPos.PositionsNummerText;
					item.SubItems[this.chBGPosBez.Index].Text = fapPos.Bezeichnung;
					// The main position shows its target quantity; an extra-production position
					// shows its extra quantity.
					item.SubItems[this.chBGLagermenge.Index].Text = (fapPos.IstHauptPosition ? Format.NKSMinAnzeige(fapPos.SollMenge.Wert) : Format.NKSMinAnzeige(fapPos.Zusatzmenge.Wert));
					item.SubItems[this.chBGLagerNummer.Index].Text = fapPos.Lagernummer;
					item.SubItems[this.chBGLagerBezeichnung.Index].Text = fapPos.Lagerbezeichnung;
					item.SubItems[this.chBGChargennr.Index].Text = (fapPos.IstChargennummerpflichtig) ? Sprachtools.S_Ja : Sprachtools.S_Nein;
					item.SubItems[this.chBGSeriennr.Index].Text = (fapPos.IstSeriennummerpflichtig) ? Sprachtools.S_Ja : Sprachtools.S_Nein;
					// The row's Tag holds the position object itself, while the quantity and
					// time/cost lists store only its ID.
					item.Tag = fapPos;

					this.lvBGLager.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// Befüllt <see cref="this.lvMengen"/> und <see cref="this.lvZeitenKosten"/> mit den Werten des aktuell bearbeiteten Auftrags.
		/// </summary>
		protected void UpdateListViews()
		{
			// Both lists are filled in the same loop, one row per work step or technology
			// position. Each row's Tag holds the position ID.
			lvMengen.Empty();
			lvZeitenKosten.Empty();

			if (this.aktAuftrag != null)
			{
				ArrayList types = new ArrayList();
				types.Add(FAPositionsTyp.Arbeitsgang);
				types.Add(FAPositionsTyp.Technologie);

				// The stock-cache flag is switched on only for the loop. The finally block
				// restores the earlier value even if building a row throws.
				bool CacheLagerBestand = FertigungsauftragPosition.CacheLagerBestandFromDB;

				try
				{
					FertigungsauftragPosition.CacheLagerBestandFromDB = true;
					foreach (FertigungsauftragPosition fapPos in aktAuftrag.GetAllePositionen(types))
					{
						// Formatted with no decimals. For example, 66.6 percent is shown as 67 in
						// the status columns of both lists.
						string StatProz = fapPos.StatusProzent.ToString("n0");

						ListViewItem item = new ListViewItem(new string[lvMengen.Columns.Count]);
						// The main position is the summary row: it is labeled "Summe" instead of a
						// number and shaded light blue across all columns.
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

						// The largest time unit from the plant settings is read for each position
						// and limits how Time2String renders every time column.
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
						// Custom columns of the search panel are refreshed after each position's
						// rows are added.
						this.ucSuchPanel.RefreshCustomColumns();
					}
				}
				finally
				{
					FertigungsauftragPosition.CacheLagerBestandFromDB = CacheLagerBestand;
				}
				// Runs the tab-change handler with null sender and arguments after the lists are
				// filled, so the handler must accept nulls. It is not reached when no order is
				// loaded.
				this.tcFormular_SelectedIndexChanged(null, null);
			}
		}
	}
}
