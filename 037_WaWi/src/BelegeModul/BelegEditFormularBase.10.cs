/*
 * Event handlers and helpers for a document edit form: the position context menu, the menu for
 * converting the document into another document type, currency and exchange rate changes, moving,
 * numbering and importing positions, and changing the tax key. Almost every handler reads or
 * changes the shared beleg object and then calls lvPositionen.FillListview, because the list does
 * not follow changes to beleg by itself. The flags isLoading and editiermodus stop handlers from
 * reacting to changes the code makes itself or while the form is read-only. Conversion ends by
 * closing this form and opening the new document in a new form.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ArtikelModul;
using ArtikelModul.Rabatte;
using WindowsControlLibrary.Benutzerverwaltung;
using Betriebskalender;
using CrystalDecisions.CrystalReports.Engine;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using EinkaufsModul;
using FiBuModul;
using FormularModul;
using PersonalModul;
using ProjektModul;
using Stammdaten;
using StücklistenModul;
using VerkaufsModul;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.GAEB;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Interop;
using Fenvito;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Änderungsverfolgung;
using WährungsModul;
using Positionstyp = WWWaWiPrintGlobal.Help.CAD2Pos.Positionstyp;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace BelegeModul
{
	public partial class BelegEditFormularBase : ZephirBaseForm
	{
		#region KontextMenu
		/// <summary>
		/// Runs each time the position context menu opens. Whether delete, copy, edit and the
		/// separator are visible depends only on whether a position is selected. Their enabled
		/// state copies the matching toolbar buttons, so the menu and the buttons always agree.
		/// </summary>
		private void itemMenu2_Popup(object sender, System.EventArgs e)
		{
			bool single = (AusgewähltePosition != null);
			miLöschen2.Visible = single;
			miKopieren2.Visible = single;
			miBearbeiten2.Visible = single;
			miSeparator.Visible = single;
			miLöschen2.Enabled = buLöschen.Enabled;
			miKopieren2.Enabled = buKopieren.Enabled;
			// The caption has the configured shortcut after a tab. The key is looked up on every
			// popup, so a changed key assignment shows without rebuilding the menu.
			miKopieren2.Text = Sprachtools.Translate("Kopieren\t{0}", ZephirTastenBelegung.GetKey(ZephirKeyActions.PositionKopieren));
			miLöschen2.Text = Sprachtools.Translate("Löschen\t{0}", ZephirTastenBelegung.GetKey(ZephirKeyActions.PositionLöschen));
			// The same entry opens the position for editing or for viewing only, so only its
			// caption depends on editiermodus.
			if (editiermodus)
			{
				miBearbeiten2.Text = Sprachtools.Translate("Bearbeiten\t{0}", ZephirTastenBelegung.GetKey(ZephirKeyActions.PositionBearbeiten));
			}	
			else
			{
				miBearbeiten2.Text = Sprachtools.Translate("Anzeigen\t{0}", ZephirTastenBelegung.GetKey(ZephirKeyActions.PositionBearbeiten));
			}

            // The && stops early, so PositionsTyp is read only when a position is selected.
            miKopieAnzeigen.Visible = single && AusgewähltePosition.PositionsTyp == PositionsTyp.Kopf;


			// Delivery details are offered only for these four document types. Even then they need
			// a Kopf position or an article position with a valid article ID. In every other case
			// the entry and its separator are hidden together.
			if (beleg.BelegTyp == BelegTyp.Angebot || beleg.BelegTyp == BelegTyp.Bestellung || beleg.BelegTyp == BelegTyp.Auftrag || beleg.BelegTyp == BelegTyp.Anfrage)
			{
				if (AusgewähltePosition != null && (AusgewähltePosition.PositionsTyp == PositionsTyp.Kopf ||
					AusgewählteArtikelPosition != null && AusgewählteArtikelPosition.ArtikelID.IsValidID()))
				{
					miLieferdetailsSeparator.Visible = true;
					miLieferdetails.Visible = true;
				}
				else
				{
					miLieferdetailsSeparator.Visible = false;
					miLieferdetails.Visible = false;
				}
			}
			else
			{
				miLieferdetailsSeparator.Visible = false;
				miLieferdetails.Visible = false;
			}
		}
		private void miVerfügbarkeit_Click(object sender, System.EventArgs e)
		{
			Lieferdetails ldzeigen = new Lieferdetails();
			// Shows availability for all article positions of the document, while
			// miLieferdetails_Click passes only the selected one.
			ldzeigen.VerfügbarkeitAnzeigen(this, beleg.ArtikelPositionen);
		}

		private void miAbschließen_Click(object sender, System.EventArgs e)
		{
            // Toggling the checkbox leaves the closing or reopening of the document to the
            // checkbox's own change handling.
            cbAbgeschlossen.Checked = !cbAbgeschlossen.Checked;
		}
		private void buNummerieren_Click(object sender, System.EventArgs e)
		{
			// Without edit permission the click is ignored without a message.
			if (!PermSet.Edit)
				return;

            // A positive TypSchlüssel sends the document to GAEB sorting instead of the step width
            // dialog, and the rest of this handler does not run.
            if ((int)beleg.TypSchlüssel > 0)
            {
                Sortiere_GAEB_Positionen();
                return;
            }

            PositionenNummerierenDlg dlg = new PositionenNummerierenDlg();
            dlg.Schrittweite = beleg.PositionsnummernSchrittweite;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // The step width is stored on the document before renumbering so
                // PositionenNeuNummerieren works with the new value. Cancelling the dialog leaves
                // both unchanged.
                beleg.PositionsnummernSchrittweite = dlg.Schrittweite;
                Belege.PositionenNeuNummerieren(beleg, PosNummerierungsOptionen.Alle);
                beleg.SetModified();
                lvPositionen.FillListview(beleg);
            }
        }
		#endregion
		/// <summary>
		/// Print setting edits are not applied at once. They only start a timer, so a burst of
		/// changes ends in a single apply on the next tick.
		/// </summary>
		private void ucBelegDruckeinstellungen_ContentChanged(object sender, System.EventArgs e)
		{
			if (isLoading || !editiermodus)
				return;

			timerBelegDruckeinstellungen.Enabled = true;
		}

		private void timerBelegDruckeinstellungen_Tick(object sender, System.EventArgs e)
		{
			// The timer is switched off first so it fires once per burst. The loading and edit
			// check is repeated because the state may have changed between starting the timer and
			// the tick.
			timerBelegDruckeinstellungen.Enabled = false;
			if (isLoading || !editiermodus)
				return;

			// WerteÜbernehmen copies the control values into beleg before the list is refilled and
			// the title rebuilt, so both show the new settings.
			WerteÜbernehmen();
			lvPositionen.FillListview(beleg);

			PositionWurdeGeändert();
			Text = MakeWindowTitle(beleg);
		}

		private void cobland_DropDownClosed(object sender, System.EventArgs e)
		{
			// With no selection, or an empty one, the client's own country is selected as the
			// fallback.
			if (ucAnschrift.cobLand.SelectedItem == null)
				ucAnschrift.cobLand.SelectedItem = User.Current.Mandant.Anschrift.Land;
			

			if (ucAnschrift.cobLand.SelectedItem.ToString() == "")
				ucAnschrift.cobLand.SelectedItem = User.Current.Mandant.Anschrift.Land;

			// The selected country ID is looked up in the land table, and the handler returns as
			// soon as a row is found. If the row is gone, the combo is reloaded and focused, and
			// after the warning it is opened again so the user picks from current data.
			using (IDataReaderEx rdr = dbConn.getResultReaderEx("SELECT aLandname from land where LandID=" + (int)((EnumWrapper4DataSource)ucAnschrift.cobLand.SelectedItem).ValueMember))
			{

				if (rdr.Read()) return;

				ucAnschrift.LoadComboLand();
				ucAnschrift.cobLand.Focus();
				if (MessageBox.Show("Datensätze wurden von außerhalb verändert, bitte erneut Auswahl tätigen!", "Achtung", MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK)
					ucAnschrift.cobLand.DroppedDown = true;
			}
		}

		#region ÜberführungsMenu

		/// <summary>
		/// Shows only the conversion targets for which the current document type is a valid
		/// predecessor. It then removes extra separators and hides the conversion button when no
		/// target remains.
		/// </summary>
		protected void ÜberführungsMenuAnpassen()
		{
			bool VorhandenBelegtyp = false;

			foreach (MenuItem item in ÜberführungsMenu.MenuItems)
			{
				// Entries with the text "-" are separators and have no document type, so they are
				// skipped here and handled in the passes below.
				if (item.Text == "-") continue;
				BelegTyp typ = GetBelegTyp(item);
				// For example, an entry whose type lists Angebot among its predecessor types is
				// visible only when beleg is an Angebot.
				item.Visible = (Array.IndexOf(Belege.VorgängerBelegTypen(typ), beleg.BelegTyp) !=-1);
				VorhandenBelegtyp |= item.Visible;
			}

			if (VorhandenBelegtyp)
			{
				bool ItemsSichtbar = false;
				// Starting with true makes a separator at the very top count as following another
				// separator, so this pass hides it.
				bool letzterTrenner = true;
				for (int i = 0; i < ÜberführungsMenu.MenuItems.Count; i++)
				{
					// Hidden entries leave letzterTrenner unchanged, so two separators with only
					// hidden items between them count as adjacent, and the later one is hidden.
					// Example: [A, -, C hidden, -, B] shows as A, -, B.
					if (ÜberführungsMenu.MenuItems[i].Text == "-")
					{
						// zwei Trenner direkt hintereinander?
						// dann ersten Verbergen
						if (letzterTrenner)
							ÜberführungsMenu.MenuItems[i].Visible = false;

						letzterTrenner = true;
					}
					else if (ÜberführungsMenu.MenuItems[i].Visible)
					{
						// Gibt es statt Trennerstrich direkt einen Menueintrag
						// dann auf false setzen
						letzterTrenner = false;
						BelegTyp typ = GetBelegTyp(ÜberführungsMenu.MenuItems[i]);
					}

					// ItemsSichtbar becomes true at the first visible entry that is not a
					// separator, and it alone decides whether the button is visible.
					if (ÜberführungsMenu.MenuItems[i].Visible &&
						ÜberführungsMenu.MenuItems[i].Text != "-")
						ItemsSichtbar = true;
				}

				// Looks at the first visible entry and hides it if it is a separator. The loop
				// stops at that entry in either case.
				for (int i = 0; i < ÜberführungsMenu.MenuItems.Count; i++)
				{
					//Am Anfang ein Trenner ?
					if (ÜberführungsMenu.MenuItems[i].Visible)
					{
						if (ÜberführungsMenu.MenuItems[i].Text == "-")
							ÜberführungsMenu.MenuItems[i].Visible = false;
						break;
					}
				}

				// The same scan from the end hides one trailing separator. Only one is needed
				// because the adjacency pass already hid doubled separators.
				for (int i = ÜberführungsMenu.MenuItems.Count - 1; i >= 0; i--)
				{
					//Am Ende ein Trenner ?
					if (ÜberführungsMenu.MenuItems[i].Visible)
					{
						if (ÜberführungsMenu.MenuItems[i].Text == "-")
						{
							ÜberführungsMenu.MenuItems[i].Visible = false;
							break; //nichts doppelt löschen!
						}
						else
							break; //nicht am Ende, letzteres keine weitere Untersuchung
					}
				}

				//Ende der Trenner

				buÜberführen.Visible = ItemsSichtbar;
			}
			else
				buÜberführen.Visible = false;
		}

		/// <summary>
		/// Converts the document into one of type typ. It checks for blockers, saves the current
		/// document, runs the full conversion with article data caching on, and on success closes
		/// this form and opens the new document.
		/// </summary>
		protected void Überführung(BelegTyp typ)
		{
			// Both flags are set before any check. ueberfuehrt is cleared again just before
			// saving, and ueberfuehrtzumweiterverwenden is cleared only when no supplier is set.
			ueberfuehrt = true;
			ueberfuehrtzumweiterverwenden = true;
			// Applies only to conversion into an invoice with exactly one main document. The key
			// of that single entry goes to Prüfe_ABR_RE, and a positive result stops the
			// conversion with a hint to use the take-over function instead.
			if (typ == BelegTyp.Rechnung && beleg.HauptBelege.Count ==1)
			{
				// Any exception in this check is swallowed, so a failing check lets the conversion
				// go on.
				try
				{
					IEnumerator myEnumerator = beleg.HauptBelege.GetEnumerator();
					if (myEnumerator.MoveNext())
					{
						if (BelegeFormularBase.Prüfe_ABR_RE((int)((DictionaryEntry)myEnumerator.Current).Key) > 0)
						{
							MessageBox.Show(this, Sprachtools.Translate("Eine direkte Belegüberführung ist nicht möglich, da schon mindestens eine Abschlags- oder Teilschlussrechnung existiert.\rBitte nutzen sie stattdessen in einem neuen Beleg die Übernehmen-Funktion."));
							return;
						}
					}
				}
				catch
				{ }
			}

			// A Lieferantennummer of zero counts as no partner selected, and the conversion is
			// then refused.
			if (beleg.Lieferantennummer != 0)
			{
				// Auftragssperre on the partner blocks only conversion into Bestellung; other
				// target types pass this check.
				if (typ == BelegTyp.Bestellung && beleg.Geschäftspartner.Auftragssperre)
				{
					MessageBox.Show(this, "Sie können nicht in eine Bestellung überführen. Der Lieferant hat eine Bestellsperre!");

					return;
				}
				ueberfuehrt = false;
				// The current document must save successfully before it is converted; if Speichern
				// fails, nothing is converted.
				if (!this.Speichern())
				{
					return;
				}

				Belegüberführung bFGH = new Belegüberführung();
				IBeleg neuerBeleg = null;

				// The previous caching setting is kept and restored in finally, so caching is on
				// only during the conversion, even if it throws.
				bool statisch = WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB;
				WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB = true;
				try
				{
					WindowsControlLibrary.Misc.Toolkit.BeginWait();

					// Einstellung "Nur abgeschlossene Belege Überführbar"
					bool nurAbgeschlosseneBelege = WaWiEinrichtung.GetEinrichtung().NurAbgeschlosseneBelegeÜberführbar;
					// The setting that allows only closed documents to be converted comes from the
					// application setup and is passed on. An exception is reported through
					// ZephirEvents and leaves neuerBeleg null, so no new form opens.
					neuerBeleg = bFGH.Komplettüberführung(this, beleg, typ, nurAbgeschlosseneBelege, false);

				}
				catch (Exception ex)
				{
					ZephirEvents.Notification(ex);
				}
				finally
				{
					WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB = statisch;
					WindowsControlLibrary.Misc.Toolkit.EndWait();
				}

				if (neuerBeleg != null)
				{
					// MdiParent and Parent are read before Close so the new form can be placed in
					// the same host.
					Form mdiParent = this.MdiParent;
					Control parent = this.Parent;
					Close();

					Form child;
					// The new form matches this form's type: a purchase form opens a purchase
					// form, and any other form opens a sales form.
					if (this is EinkaufsModul.EinkaufsBelegEditFormular)
					{
						child = new EinkaufsBelegEditFormular(neuerBeleg, belegeFormular);
					}
					else
					{
					    child= new VerkaufsBelegEditFormular(neuerBeleg, belegeFormular);
					}

					// With an MDI parent, the new form becomes an MDI child; otherwise it is shown
					// modally with the old parent as owner.
					if (mdiParent != null)
					{
						MdiHelper.AddChild(child);
					}
					else
					{
						child.ShowDialog(parent);
					}
				}
			}
			else
			{
				ueberfuehrtzumweiterverwenden = false;
				MessageBox.Show(this, "Sie müssen einen Lieferanten auswählen!");
			}
		}
		#endregion

		#region Währung

        /// <summary>
        /// Currency abbreviation shown for amounts: the document currency when printing in document
        /// currency, otherwise the client's currency.
        /// </summary>
        private string WährungAnzeige
		{
			get { return (beleg.DruckInBelegwährung ? beleg.Währung.Kurzbez : User.Current.Mandant.Währung.Kurzbez); }
		}

		/// <summary>
		/// Multiplies every article unit price by the new rate divided by the old rate, rounds to
		/// six decimals and saves each position. Example: old rate 2 and new rate 2.5 give a factor
		/// of 1.25, so 10.00 becomes 12.500000. An old rate of 0 is treated as 1 to avoid dividing
		/// by zero.
		/// </summary>
		private void PositionenUmrechnen(decimal AlterKurs)
		{
			IArtikelPosition artikelPos;
			decimal Faktor = tbKurs.Value / (AlterKurs != 0 ? AlterKurs : 1);

			for (int i = 0; i < beleg.ArtikelPositionen.Count; i++)
			{
				artikelPos = beleg.ArtikelPositionen[i];

				artikelPos.EinzelPreis = FMath.Round(artikelPos.EinzelPreis * Faktor, 6);
				artikelPos.Save();
			}
		}
        /// <summary>
        /// Runs when the currency group loses focus. Bit 1 of action marks a changed rate and bit 2
        /// a changed currency, so 3 means both changed. If the document has positions the user must
        /// confirm; otherwise the changes are taken over without asking.
        /// </summary>
        private void gbWährung_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int action = 0;
            string validation = "", message = "";
            if (tbKurs.Value != beleg.Kurs)
            {
                validation = Sprachtools.Translate("den Kurs");
                action = 1;
            }
            if (cobWährung.GetSelectedValueDBKey() != beleg.Währung.ID)
            {
                // When both changed, validation is overwritten here, so the message names only the
                // currency.
                validation = Sprachtools.Translate("die Währung");
                // Berechnen des Faktors, wenn tbKurs.Value in der Belegwährung angegeben wäre.
                decimal currencyFactor = FMath.Round(tbKurs.Value / (beleg.Kurs != 0 ? beleg.Kurs : 1), 6);
                message = Sprachtools.Translate("Die ursprüngliche Währung wird nun mit dem Faktor {0:n6} in die Belegwährung umgerechnet.\r", currencyFactor);
                action |= 2;
            }
            if (action > 0)
            {
                DialogResult ruckfrage = DialogResult.OK;
                if (beleg.ArtikelPositionen.Count > 0)
                {
                    ruckfrage = MessageBox.Show(this, string.Format(Sprachtools.Translate("Sie haben {0} geändert. {1}\rSollen die Änderungen übernommen werden?"), validation, message), Sprachtools.Translate("Änderungen übernehmen"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                }
                // OK also covers the case with no positions, where no question was asked.
                if (ruckfrage == DialogResult.OK)
                {
                    // The old rate is kept before WerteÜbernehmen writes the new one into beleg,
                    // because PositionenUmrechnen needs it to compute the factor.
                    decimal alterKurs = beleg.Kurs;
                    WerteÜbernehmen();
                    // action > 1 is true for 2 and 3, so whenever the currency changed. A change
                    // of rate only (action 1) reads Rohertrag and saves each position.
                    if (action > 1)
                    {
                        //Umrechnen der Positionspreise in die neue Belegwährung
                        PositionenUmrechnen(alterKurs);
                        (beleg as BelegBase).UpdateStats(false);
                    }
                    else
                    {
                        //Kursänderung: Rohertrag der Positionen neu ermitteln und speichern
                        for (int i = 0; i < beleg.ArtikelPositionen.Count; i++)
                        {
                            var rohertrag = beleg.ArtikelPositionen[i].Rohertrag;
                            beleg.ArtikelPositionen[i].Save();
                        }
                    }

                    lvPositionen.FillListview(beleg);
                    PositionWurdeGeändert();
                    Text = MakeWindowTitle(beleg);
                    tbWährung.Text = WährungAnzeige;
                }
                else
                {
                    // On cancel the controls are set back to the document's values so the group
                    // shows the unchanged state again.
                    tbKurs.Value = beleg.Kurs;
                    cobWährung.SetSelectedValueDBKey(beleg.Währung.ID);
                }
            }
        }
		
		#endregion
		#region Events
		/// <summary>
		/// Choosing a currency fills the rate and rate date from that currency's record; an invalid
		/// key leaves both unchanged. Only the controls change here, while beleg is updated in
		/// gbWährung_Validating.
		/// </summary>
		private void cobWährung_ContentChanged(object sender, System.EventArgs e)
		{
			int selKey = cobWährung.GetSelectedValueDBKey();
			if (selKey.IsValidID())
			{
                WährungsModul.Währung curencyItem = WährungsModul.Währung.GetByID(selKey);
                tbKurs.Value = curencyItem.Kurs;
                dateKurs.ZephirValue = curencyItem.Stand;
            }
        }
		/// <summary>
		/// Creates one new alternative position for each chosen rebate tier, copied from the
		/// selected article position. The direct cast throws if the selected position is not an
		/// article position.
		/// </summary>
		private void miStaffelnEinfügen_Click(object sender, System.EventArgs e)
		{

			IArtikelPosition pos = (IArtikelPosition) AusgewähltePosition;
			BasisArtikelPosition posMaster = (BasisArtikelPosition) pos;

			StaffelpositionenErzeugenDialog dlg = new StaffelpositionenErzeugenDialog(pos);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// The insertion index is set once, one past the current one, and each position is
				// then inserted with staffeleinfügen set.
				einfügeIndex = GetEinfügeIndex() +1;

				// Positionen einfügen
				foreach (Rabatt rabatt in dlg.AusgewählteRabatte)
				{
					// Position erstellen
					IArtikelPosition newPos = new BasisArtikelPosition(beleg, posMaster,
					                                                   posMaster.Menge, PreisbasisEnum.Automatisch);
					// The Kurztext and Langtext bits are cleared, so the tier positions print
					// without article texts.
					newPos.ArtikelDruckAnsicht &= ~(ArtikelDruckAnsicht.Kurztext |
					                                ArtikelDruckAnsicht.Langtext);


                    // Preise und Zeug setzen
                    decimal EkpProzent = rabatt.Preisliste[pos.Beleg.Geschäftspartner.Preisliste];
				    // The percentage for the partner's price list comes from the rebate. Sales
				    // documents get a net selling price from GetVK and all others a purchase price
				    // from GetEK, each following the master document's gross or net setting.
				    if (BelegTypen.IsVerkaufbeleg(Beleg.BelegTyp))
					    newPos.EinzelPreis = newPos.Artikel.GetVK(EkpProzent, BruttoNetto.Netto, posMaster.Beleg.BruttoNetto);
				    else
					    newPos.EinzelPreis = newPos.Artikel.GetEK(EkpProzent, posMaster.Beleg.BruttoNetto);
					    
					// The quantity comes from the tier, and EKP is computed afterwards so the cost
					// is based on that quantity.
					newPos.Menge = rabatt.Menge;
					newPos.EKP = PositionsToolkit.GetKosten(newPos, newPos.Menge);
					newPos.AlternativPosition = AlternativPosition.Alternativ;
					newPos.Save();

					staffeleinfügen = true;
					InsertBelegPosition(newPos, true);
				}

				lvPositionen.FillListview(beleg);
			}
		}

		private void miLieferdetails_Click(object sender, System.EventArgs e)
		{
			Lieferdetails ldzeigen = new Lieferdetails();
			// Shows delivery details for the selected article position only.
			ldzeigen.VerfügbarkeitAnzeigen(this, AusgewählteArtikelPosition);
		}

		/// <summary>
		/// Warns on the first manual edit of the document number. Answering No restores the old
		/// number while isLoading is set, so this handler ignores the change it makes itself.
		/// </summary>
		private void tbBelegNummer_TextChanged(object sender, System.EventArgs e)
		{
			if (isLoading)
				return;

			// The Focused check separates typing by the user from changes made by code.
			if (editiermodus && tbBelegNummer.Focused)
			{
				if (!nummernÄnderung && MessageBox.Show(this, Sprachtools.Translate("Die Belegnummer sollte nicht geändert werden. Wollen Sie sie trotzdem ändern?"), Sprachtools.Translate("Belegnummer ändern"), MessageBoxButtons.YesNo) == DialogResult.No)
				{
					isLoading = true;
					tbBelegNummer.Value = beleg.BelegNummer;
					isLoading = false;
					return;
				}
				// After one Yes, nummernÄnderung stops any further questions.
				nummernÄnderung = true;
			}
		}

		protected override void ÄnderungsHistorie()
		{
			// The using block disposes the history dialog once it closes.
			using (HistoryAnzeigeDialog dlg = new HistoryAnzeigeDialog(beleg.History))
			{
				dlg.ShowDialog();
			}
		}

		protected override void ÄnderungsÜbersicht()
		{
			// Opens the change overview for the whole documents module, not only for this
			// document.
			using (ÄnderungsübersichtFormular salesTableForm = new ÄnderungsübersichtFormular(WindowsControlLibrary.Änderungsverfolgung.HistoryModul.Belege))
			{
				salesTableForm.ShowDialog(this);
			}
		}

		#endregion
    
		#region Positionsverschiebung

        private void buPositionUp_Click(object sender, System.EventArgs e)
        {
			PositionVerschieben(true);
        }

        private void buPositionDown_Click(object sender, System.EventArgs e)
        {
			PositionVerschieben(false);
        }
        #endregion
        #region Export

		protected void miExportXML_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (beleg.BelegTyp != BelegTyp.Auftrag && beleg.BelegTyp != BelegTyp.Angebot)
				{
					throw new ApplicationException("Es können nur Aufträge und Angebote exportiert werden.");
				}

				string belegbezeichnung = BelegTypenEnum.GetByID(beleg.BelegTyp).Bezeichnung + " " + beleg.BelegNummer;
				using (SaveFileDialog saveFileDialog = new SaveFileDialog())
				{
					saveFileDialog.FileName = belegbezeichnung.Replace(" ", "_")
						+ "_" + User.Current.Datenbankverbindung.GetDateTime().ToString("yyyyMMdd-HHmmss") + ".xml";
					saveFileDialog.Title = belegbezeichnung + " " + Sprachtools.Translate("exportieren");

					if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
					{
						HauptBelegExport xmlExport = new HauptBelegExport((BelegBase) (object) beleg);
						xmlExport.SpeichereXML(saveFileDialog.FileName);

						MessageBox.Show(Sprachtools.Translate("{0} erfolgreich exportiert.", belegbezeichnung), 
							Sprachtools.Translate("Beleg exportieren"),
							MessageBoxButtons.OK,
							MessageBoxIcon.Information);
					}
				}
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex.Message);
			}
		}
		#endregion

		private void miÜbernehmen_Click(object sender, System.EventArgs e)
		{
			BelegÜbernahme();
		}

		private void miGAEBXML_Click(object sender, EventArgs e)
		{
			if (!miGAEBXML.Enabled || !miGAEBXML.Visible)
				return;

			if (beleg.BelegTyp == BelegTyp.Anfrage)
			{
				using (var ofd = new OpenFileDialog())
				{
					ofd.Title = Sprachtools.Translate("GAEB-Datei öffnen");
					ofd.Filter = "Angebotsaufforderungen (*.D83;*.X83;*.XML)|*.d83;*.x83;*.xml|Alle Dateien (*.*)|*.*";
					if (ofd.ShowDialog(this) == DialogResult.OK && ofd.FileName != "")
					{
						try
						{
                            ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Importiere Positionen..."));
							int AnzPositionen = WaWi.Belege.GAEB.GAEBImportAngebot.FülleAngebot((VerkaufsModul.VerkaufsBeleg)(object)beleg, ofd.FileName);
                            ProgressDialogAsync.DisposeProgressbar();
                            MainWindow.Activate();
                            MessageBox.Show(this, Sprachtools.Translate("{0} Positionen importiert.", AnzPositionen.ToString()), Sprachtools.Translate("Angebotsaufforderung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						    beleg.BelegDruckeinstellungen |= BelegDruckeinstellungen.ManuellePositionsnummern;
							((IDatensatz)this.beleg).Save();
						    MaskeNeuladen();
						}
						catch (Exception ex)
						{
                            ProgressDialogAsync.DisposeProgressbar();
                            ZephirEvents.Notification(ex.ToString());

						}
					}
				}
			}
			
		}

	    /// <summary>
	    /// Moves the selected position one step: it is removed, its index adjusted, and it is
	    /// inserted again. Example with 5 positions and index 4 moving down: after removal Count is
	    /// 4, so 4 &lt; 4 is false and the position stays at the end.
	    /// </summary>
	    private void PositionVerschieben(bool up)
		{
			if (!PermSet.Edit)
				return;

			IPosition pos = AusgewähltePosition;

			if (pos != null)
			{
				int index = beleg.Positionen.IndexOf(pos);
				beleg.Positionen.Remove(pos);
				if (up)
				{
					if (index > 0)
						index--;
				}
				else
				{
					if (index < beleg.Positionen.Count)
						index++;
				}
				beleg.Positionen.Insert(index, pos);
				// All BelegPosition values are reset to 0 before renumbering. A printed document
				// is renumbered with NurIndex, any other with Alle.
				foreach (IPosition p in beleg.Positionen)
				{
					p.BelegPosition = 0;
				}
				if (pos.Beleg.Ausgedruckt)
					Belege.PositionenNeuNummerieren(beleg, PosNummerierungsOptionen.NurIndex);
				else
					Belege.PositionenNeuNummerieren(beleg, PosNummerierungsOptionen.Alle);

				// The insertion point moves with the position.
				einfügeIndex = index;
				lvPositionen.FillListview(beleg);
			}
		}

		public bool hatFolgeBelege
		{
			get { return hatfolgebelege; }
			set { hatfolgebelege = value; }
		}

		/// <summary>
		/// With no delivery address yet, a new one is created; it is saved on OK and deleted on
		/// cancel. Otherwise only the first address is edited, and the list item at index 1 is
		/// updated.
		/// </summary>
		private void LieferanschriftBearbeiten()
		{
			if (beleg.Lieferanschriften.Count == 0)
			{
				Lieferanschrift li = new Lieferanschrift(beleg);
				LieferanschriftDialog dlg = new LieferanschriftDialog(li, false);
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					InsertLieferanschriftItem(li);
					li.Save();
				}
				else
				{
					li.Delete();
				}
			}
			else if (beleg.Lieferanschriften.Count > 0)
			{
				LieferanschriftDialog dlg = new LieferanschriftDialog(beleg.Lieferanschriften[0], false);
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					UpdateLieferanschriftItem(beleg.Lieferanschriften[0], lvLieferanschriften.Items[1]);
					beleg.Lieferanschriften[0].Save();
				}
			}
		}

		/// <summary>
		/// Only for a Bestellung from an Abrufbestellung or an Auftrag from an Abrufauftrag. It
		/// writes the called-off quantity back to the predecessor's row. Example: predecessor 100,
		/// WR1 60, pos.Menge 40 gives 100 - (60 - 40) = 80.
		/// </summary>
		private void WarenrestInAbrufRückpflegen(BelegTyp belegTyp, BelegTyp vorgängerBelegtyp, IArtikelPosition pos)
		{
			if ((belegTyp == BelegTyp.Bestellung && vorgängerBelegtyp == BelegTyp.Abrufbestellung)
				|| (belegTyp == BelegTyp.Auftrag && vorgängerBelegtyp == BelegTyp.Abrufauftrag))
			{
				decimal menge = pos.VorgängerPosition.Menge;
				if (pos.Menge<WR1) //War also eine Teillieferung mit Restmenge
				{
					menge-=(WR1- pos.Menge);
				}
				dbConn.UpdateValues(
					"bestellungartikelpositionen",
					"BestellungartikelpositionenID=" + pos.VorgängerPosition.ID,new[] {new Parameter("fpAbgerufeneMenge", menge)});
			}
		}

		/// <summary>
		/// Enables or disables every entry of both context menus at once, separators included.
		/// </summary>
		private void ContextMenuItemsEnabledSetzen(bool StatusEnabled)
		{
			for (int i = 0; i < menuNeu.MenuItems.Count; i++)
			{
				menuNeu.MenuItems[i].Enabled = StatusEnabled;
			}
			for (int i = 0; i < itemMenu2.MenuItems.Count; i++)
			{
				itemMenu2.MenuItems[i].Enabled = StatusEnabled;
			}
		}
		private void miKopieAnzeigen_Click(object sender, System.EventArgs e)
		{
			// Returns when no article position is selected; otherwise a Kopf position opens its
			// bill of materials in a modal Edit_Form.
			if (AusgewählteArtikelPosition == null)
				return;

			IArtikelPosition artikelPos = AusgewähltePosition as IArtikelPosition;
			if (artikelPos != null && artikelPos.PositionsTyp == PositionsTyp.Kopf)
			{
				Edit_Form Stückliste = new Edit_Form(User.Current, artikelPos.Stückliste, true, true);
				Stückliste.ShowDialog();
			}
		}

		private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Returns while user is null. For an Anfrage, the invoicing hint list is hidden when
			// its tab is selected.
			if (this.user == null)
				return;

            if (tcFormular.SelectedTab == tabPageFaktura && beleg.BelegTyp == BelegTyp.Anfrage)
			{
                lvFakturaHinweis.Visible = false;
			}
		}

		/// <summary>
		/// Joins the document's own hint and every list entry into one text, with each block ending
		/// in two line breaks. Cutting the last four characters removes the final "\r\n\r\n".
		/// Example: a single entry gives "A:\r\nX".
		/// </summary>
		private void lvFakturaHinweis_ItemActivate(object sender, EventArgs e)
		{
			string hinweistext = "";
			//der Fakturahinweis aus dem Beleg
			if (tbFakturahinweis.Text != null && tbFakturahinweis.Text.Trim() != "")
			{
				hinweistext += Sprachtools.Translate(BelegeToolkit.BelegTypKurzzeichen(beleg.BelegTyp)) + " " + beleg.BelegNummer + ":\r\n" + tbFakturahinweis.Text + "\r\n\r\n";
			}

			foreach (ListViewItem lvItem in lvFakturaHinweis.Items)
			{
				//der Fakturahinweis aus einem Projektbeleg
				hinweistext += lvItem.SubItems[0].Text + ":\r\n" + lvItem.SubItems[1].Text + "\r\n\r\n";
			}

			if (hinweistext.Length > 4)
				hinweistext = hinweistext.Substring(0, hinweistext.Length - 4);

			EventLogWindow evtLogWnd = new EventLogWindow(hinweistext, Sprachtools.Translate("Fakturahinweise"));
			evtLogWnd.ShowDialog(this);
		}

		private void ucSteuerSchlüssel_AuswahlGeändert(object sender, EventArgs e)
		{
			// Does nothing while loading, while steuerschlüsselMaskenladen is set, or when the
			// document has no article positions.
			if (this.isLoading || steuerschlüsselMaskenladen || beleg.ArtikelPositionen.Count <= 0)
				return;

			SteuerschlüsselPicker picker = sender as SteuerschlüsselPicker;
			if (picker == null || picker.Steuerschlüssel == null)
				return;

			string konto = BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) ? "Kostenkonto" : "Erlöskonto";

			DialogResult antw = MessageBox.Show(this, picker.Steuerschlüssel.Steuersatz.ToString() + " / Soll der neue Steuerschlüssel auf alle Positionen übernommen werden?\r\nACHTUNG: Das ggf. eingetragene " + konto + " wird bei abweichendem Steuerschlüssel gelöscht!",
				"Steuerschlüsseländerung", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (antw == DialogResult.Yes)
			{
				// The picker's Tag holds a 1-based index into beleg.Steuerschlüssel, hence the -1.
				int indexTP = (int)picker.Tag;
				beleg.Steuerschlüssel[indexTP - 1] = picker.Steuerschlüssel;

				decimal neuerSatz = 0;
				if (picker.Steuerschlüssel != null)
					neuerSatz = picker.Steuerschlüssel.Steuersatz;

				// alle Positionen durchgehen und Schlüssel setzen
				foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
				{
					// Only positions with a different key change. Their account is cleared only
					// when the account's own key has a different rate than the new one.
					if (pos.Steuerschlüssel != picker.Steuerschlüssel)
					{
						if (pos.FiBuKonto != null && pos.FiBuKonto.Steuerschlüssel != null && pos.FiBuKonto.Steuerschlüssel.Steuersatz != neuerSatz)
							pos.FiBuKonto = null;

						pos.Steuerschlüssel = picker.Steuerschlüssel;
						pos.Save();
					}
				}

				beleg.Save();
                // PostMessage queues the message for this window and returns at once, so the
                // follow-up runs after this handler has finished.
                WindowsFunction.PostMessage(this.Handle, (uint)PostMsgID, PostMsgID, StSchlMaskeLadenID);
			}
		}
	}
}
