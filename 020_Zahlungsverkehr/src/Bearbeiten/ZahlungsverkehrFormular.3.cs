/*
 * Event handlers for a payment-processing form: they maintain the report records of the selected
 * open item, route menu commands to the SEPA or DTAZV export paths, print a proposal list and
 * validate instruction keys. Both report-record lists draw on the same record collection of the
 * current open item aktOP, so the eight-record limit applies to the two lists together. The menu
 * handlers read the selected open-item IDs from the search panel's list item Tags and share the
 * ids and tmpOP fields, which each call overwrites. Several checks signal errors by throwing
 * ApplicationException, which the caller is expected to catch and show.
 */
#region Using Directives
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls;

using FormularModul;
using FormularModul.Formular;
using ReWeModul.Beleg.Data;
using ReWeModul.Beleg.Masken;
using ReWeModul.Buchung.Data;
using ReWeModul.Buchung.Masken;
using FiBuModul.Base;
using Zahlungsverkehr.DTAZV;
using Zahlungsverkehr.Einrichtung;
using Zahlungsverkehr.Etebac;
using FiBuModul.FiBuKontenplan.Data;

#endregion

namespace Zahlungsverkehr.Bearbeiten
{
		/// <summary>
		/// Zusammenfassende Beschreibung für ZahlungsverkehrFormular.
		/// </summary>
		public partial class ZahlungsverkehrFormular : WindowsControlLibrary.Base.FenvitoBaseForm3
		{
				#region Listview - Ereignisse

				private void lvSonstiges_SelectedIndexChanged(object sender, System.EventArgs e)
				{
						UpdateButtons();
				}

				private void lvTransithandel_SelectedIndexChanged(object sender, System.EventArgs e)
				{
						UpdateButtons();
				}

				/// <summary>
				/// Adds an ordinary report record (constructed with false, where the transit-trade
				/// handler passes true). The record is created and its row inserted before the
				/// dialog opens, so cancelling the dialog has to delete both again.
				/// </summary>
				private void lvSonstiges_ItemHinzufügen(object sender, ListViewEditEventArgs e)
				{
						if (aktOP == null)
						{
								return;
						}
						// RowCount covers the records of both lists, so with five ordinary and
						// three transit-trade records no further record of either kind can be
						// added.
						if (aktOP.AuslandsZV.Meldedatensätze.RowCount >= 8)
						{
								MessageBox.Show(this, Sprachtools.Translate("Es dürfen maximal {0} Meldedatensätze pro Zahlung existieren!", 8));
								return;
						}

						var md = new Meldedatensatz(aktOP.ID, false);
						lvSonstiges.InsertNewItem(md.ID);

						// On OK the lists are reloaded from the data rather than patched, so the
						// new row shows the values entered in the dialog.
						using (var mdf = new DTAZV.MeldedatensatzEditFormular(user, md))
						{
								if (mdf.ShowDialog(this) == DialogResult.OK)
								{
										MeldedatensätzeLaden();
								}
								else
								{
										md.Delete();
										lvSonstiges.DeleteItem(md.ID);
								}
						}
				}

				/// <summary>
				/// Edits the selected record, whose database ID is stored as an int in the item's
				/// Tag; nothing happens without a selection or without a Tag.
				/// </summary>
				private void lvSonstiges_ItemBearbeiten(object sender, ListViewEditEventArgs e)
				{
						if (lvSonstiges.SelectedItems.Count == 0 || lvSonstiges.SelectedItems[0].Tag == null)
						{
								return;
						}

						Meldedatensatz md = new Meldedatensatz((int)lvSonstiges.SelectedItems[0].Tag);

						using (var mdf = new DTAZV.MeldedatensatzEditFormular(user, md))
						{
								if (mdf.ShowDialog(this) == DialogResult.OK)
								{
										MeldedatensätzeLaden();
								}
						}
				}

				/// <summary>
				/// Asks before deleting the selected record; the confirmation box defaults to the
				/// second button (No), so pressing Enter keeps the record.
				/// </summary>
				private void lvSonstiges_ItemLöschen(object sender, ListViewEditEventArgs e)
				{
						if (lvSonstiges.SelectedItems.Count == 0 || lvSonstiges.SelectedItems[0].Tag == null)
						{
								return;
						}

						// As in the edit handler, a selection with a Tag is required; the record
						// is loaded before the user confirms the deletion.
						Meldedatensatz md = new Meldedatensatz((int)lvSonstiges.SelectedItems[0].Tag);
						if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diesen Meldedatensatz wirklich löschen?"),
								Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question,
								MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
								md.Delete();
								lvSonstiges.DeleteItem(md.ID);
						}
				}

				/// <summary>
				/// Same flow as lvSonstiges_ItemHinzufügen, but the record is created with true and
				/// is edited in the transit-trade dialog.
				/// </summary>
				private void lvTransithandel_ItemHinzufügen(object sender, ListViewEditEventArgs e)
				{
						if (aktOP == null)
						{
								return;
						}
						if (aktOP.AuslandsZV.Meldedatensätze.RowCount >= 8)
						{
								MessageBox.Show(this, Sprachtools.Translate("Es dürfen maximal {0} Meldedatensätze pro Zahlung existieren!", 8));
								return;
						}

						var md = new Meldedatensatz(aktOP.ID, true);
						lvTransithandel.InsertNewItem(md.ID);

						using (var mdf = new DTAZV.TransithandelEditFormular(user, md))
						{
								if (mdf.ShowDialog(this) == DialogResult.OK)
								{
										MeldedatensätzeLaden();
								}
								else
								{
										md.Delete();
										lvTransithandel.DeleteItem(md.ID);
								}
						}
				}

				/// <summary>
				/// Edits the selected transit-trade record by the ID held in its Tag and reloads
				/// the lists only when the dialog returns OK.
				/// </summary>
				private void lvTransithandel_ItemBearbeiten(object sender, ListViewEditEventArgs e)
				{
						if (lvTransithandel.SelectedItems.Count == 0 || lvTransithandel.SelectedItems[0].Tag == null)
						{
								return;
						}

						Meldedatensatz md = new Meldedatensatz((int)lvTransithandel.SelectedItems[0].Tag);

						using (var mdf = new DTAZV.TransithandelEditFormular(user, md))
						{
								if (mdf.ShowDialog(this) == DialogResult.OK)
								{
										MeldedatensätzeLaden();
								}
						}
				}

				/// <summary>
				/// Deletes the selected transit-trade record after a Yes/No question whose default
				/// answer is No.
				/// </summary>
				private void lvTransithandel_ItemLöschen(object sender, ListViewEditEventArgs e)
				{
						if (lvTransithandel.SelectedItems.Count == 0 || lvTransithandel.SelectedItems[0].Tag == null)
						{
								return;
						}

						Meldedatensatz md = new Meldedatensatz((int)lvTransithandel.SelectedItems[0].Tag);
						if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diesen Meldedatensatz wirklich löschen?"),
								Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question,
								MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
								md.Delete();
								lvTransithandel.DeleteItem(md.ID);
						}
				}

				#endregion

			#region ErzeugungsPlatte

			/// <summary>
			/// Opens the document behind the single selected open item; with none or several
			/// selected it does nothing.
			/// </summary>
			protected void miBelegAnezeigenClick(object sender, System.EventArgs e)
			{
					if ( ucSuchPanel.OPListView.SelectedItems.Count == 1 )
					{
							// The Tag holds an int array: ids[0] is the open-item ID (also read by
							// VorschlagslisteDrucken) and ids[1] the document ID, where 0 means no
							// document exists and a notice is shown instead.
							ids = (int[])ucSuchPanel.OPListView.SelectedItems[0].Tag;
							if ( ids[1] != 0 )
							{
									 ÖffneBeleg(ids[1]);
							}
							else
							{
									 MessageBox.Show(this, Sprachtools.Translate("Es konnte kein Rechnungsbeleg gefunden werden."),Sprachtools.S_Hinweis);
							}
					}
			}
			
			protected void miAusblendungenClick(object sender, System.EventArgs e)
			{
					Ausblenden();
			}

			/// <summary>
			/// After items are shown again the search is rerun so the list contains them, and the
			/// buttons are then updated for the new list.
			/// </summary>
			protected void miEinblendungenClick(object sender, System.EventArgs e)
			{
					Einblenden();
					ucSuchPanel.SucheBeginnen();
					UpdateButtons();
			}

			protected void miEinzelSammelBeleglistviewClick(object sender, System.EventArgs e)
			{
					EinzelSammelbeleg();
			}

			protected void miVerbindungenClick(object sender, System.EventArgs e)
			{
					SetOPZusammenfassen();
			}
			/// <summary>
			/// For credit transfers this starts the SEPA path with no direct-debit sequence type;
			/// for every other payment type it goes to the DTAZV export.
			/// </summary>
			protected void miDTAUSlistviewClick(object sender, System.EventArgs e)
			{
				if (ucSuchPanel.ZahlungsArt == ZahlungsArt.Überweisung)
				{
					CCT_CDD_CDB(SEPAZahlungsart.Überweisung, Lastschriftart.KeineLastschrift);
				}
				else
					DTAZV();
			}

			/// <summary>
			/// Each direct-debit menu handler passes its scheme (company or basic) and sequence
			/// type (first, one-off, recurring, final) to CCT_CDD_CDB, and acts only while the
			/// search panel is set to direct debit; otherwise the click is ignored.
			/// </summary>
			protected void miFirmenErstlastschriftClick(object sender, EventArgs e)
			{
				if (ucSuchPanel.ZahlungsArt == ZahlungsArt.Lastschrift) CCT_CDD_CDB(SEPAZahlungsart.Firmenlastschrift, Lastschriftart.ErstLastschrift);
			}

			protected void miFirmenEinmallastschriftClick(object sender, EventArgs e)
			{
				if (ucSuchPanel.ZahlungsArt == ZahlungsArt.Lastschrift) CCT_CDD_CDB(SEPAZahlungsart.Firmenlastschrift, Lastschriftart.EinmalLastschrift);
			}

			protected void miFirmenFolgelastschriftClick(object sender, EventArgs e)
			{
				if (ucSuchPanel.ZahlungsArt == ZahlungsArt.Lastschrift) CCT_CDD_CDB(SEPAZahlungsart.Firmenlastschrift, Lastschriftart.FolgeLastschrift);
			}

			protected void miFirmenLetztelastschriftClick(object sender, EventArgs e)
			{
				if (ucSuchPanel.ZahlungsArt == ZahlungsArt.Lastschrift) CCT_CDD_CDB(SEPAZahlungsart.Firmenlastschrift, Lastschriftart.LetzteLastschrift);
			}

			protected void miBasisErstlastschriftClick(object sender, EventArgs e)
			{
				if (ucSuchPanel.ZahlungsArt == ZahlungsArt.Lastschrift) CCT_CDD_CDB(SEPAZahlungsart.Basislastschrift, Lastschriftart.ErstLastschrift);
			}

			protected void miBasisEinmallastschriftClick(object sender, EventArgs e)
			{
				if (ucSuchPanel.ZahlungsArt == ZahlungsArt.Lastschrift) CCT_CDD_CDB(SEPAZahlungsart.Basislastschrift, Lastschriftart.EinmalLastschrift);
			}

			protected void miBasisFolgelastschriftClick(object sender, EventArgs e)
			{
				if (ucSuchPanel.ZahlungsArt == ZahlungsArt.Lastschrift) CCT_CDD_CDB(SEPAZahlungsart.Basislastschrift, Lastschriftart.FolgeLastschrift);
			}

			protected void miBasisLetztelastschriftClick(object sender, EventArgs e)
			{
				if (ucSuchPanel.ZahlungsArt == ZahlungsArt.Lastschrift) CCT_CDD_CDB(SEPAZahlungsart.Basislastschrift, Lastschriftart.LetzteLastschrift);
			}

			/// <summary>
			/// Calls Drucken, not VorschlagslisteDrucken directly.
			/// </summary>
			private void miVorschlasliste_Click(object sender, System.EventArgs e)
			{
					Drucken();
			}
			/// <summary>
			/// Builds a one-table DataSet from the open items in the search list and shows it as a
			/// report preview in a new MDI child window.
			/// </summary>
			private void VorschlagslisteDrucken()
			{
				try
				{
					// The client's default bank account fills the IBAN and SWIFT report
					// parameters, so its absence stops the method before any data is read.
					if (user.Mandant.Bankverbindungen == null || user.Mandant.Bankverbindungen.DefaultKonto == null)
					{
						throw new ApplicationException(Sprachtools.Translate("Es stehen keine plausiblen Mandantenbankdaten zur Verfügung!"));
					}

					DataSet ds = new DataSet("Zahlungsvorschlagsliste");
					System.Data.DataTable dt = new System.Data.DataTable("Zahlungsvorschlagsliste");

					dt.Columns.Add("KundenNr", typeof(System.String));
					dt.Columns.Add("firma1", typeof(System.String));
					dt.Columns.Add("firma2", typeof(System.String));
					dt.Columns.Add("firma3", typeof(System.String));
					dt.Columns.Add("ort", typeof(System.String));
					dt.Columns.Add("vzw1", typeof(System.String));
					dt.Columns.Add("vzw2", typeof(System.String));
					dt.Columns.Add("vzw3", typeof(System.String));
					dt.Columns.Add("vzw4", typeof(System.String));
					dt.Columns.Add("Betrag", typeof(System.Decimal));
					dt.Columns.Add("op_betrag", typeof(System.Decimal));
					dt.Columns.Add("skonto", typeof(System.Decimal));
					dt.Columns.Add("IBAN", typeof(System.String));
					dt.Columns.Add("SWIFT", typeof(System.String));
					dt.Columns.Add("kz", typeof(System.String));

					// Every list item is loaded again from the database by ids[0]; only items of
					// the panel's payment type that have a bank connection and are neither blocked
					// nor hidden become rows.
					foreach (ListViewItem item in ucSuchPanel.OPListView.Items)
					{
						ids = (int[])item.Tag;
						tmpOP = new OffenePosten(user, ids[0]);
						if (tmpOP.ZahlungsArt == ucSuchPanel.ZahlungsArt && tmpOP.Bankverbindung != null && !tmpOP.ZahlungGesperrt &&
							!tmpOP.ZahlungAusgeblendet)
						{
							DataRow row = dt.NewRow();
							row["KundenNr"] = tmpOP.KontoNr;
							row["firma1"] = tmpOP.Geschäftspartner.FirmBez1;
							row["firma2"] = tmpOP.Geschäftspartner.FirmBez2;
							row["firma3"] = tmpOP.Geschäftspartner.FirmBez3;
							row["ort"] = tmpOP.Geschäftspartner.Anschrift.Ort;
							row["vzw1"] = tmpOP.VerwZweck1;
							row["vzw2"] = tmpOP.VerwZweck2;
							row["vzw3"] = tmpOP.VerwZweck3;
							row["vzw4"] = tmpOP.VerwZweck4;
							// The three amount columns are formatted by WertAnzeigen with the
							// currency's decimal places and the foreign-currency flag, so they
							// match the values shown in the form.
							row["skonto"] = tmpOP.WertAnzeigen(tmpOP.SkontoAbzug, währungsNKS, isFremdwährung);
							row["op_betrag"] = tmpOP.WertAnzeigen(tmpOP.Restbetrag, währungsNKS, isFremdwährung);
							row["Betrag"] = tmpOP.WertAnzeigen(tmpOP.ZahlungsBetrag, währungsNKS, isFremdwährung);
							row["IBAN"] = tmpOP.Bankverbindung.IBAN;
							row["SWIFT"] = tmpOP.Bankverbindung.SWIFT;
							// "Z" marks items flagged to be combined with others into one payment;
							// all other rows get an empty marker.
							row["kz"] = tmpOP.Zusammenfassen ? "Z" : "";

							dt.Rows.Add(row);
						}
					}

					ds.Tables.Add(dt);

					ArrayList pa = new ArrayList();
					pa.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
					pa.Add(new FormParam("Währung", ucSuchPanel.Auftragswährung.Bezeichnung));
					pa.Add(new FormParam("Name", Sprachtools.Translate("Vorschlagsliste ( ") + ucSuchPanel.ZahlungsArt.Bezeichnung + " )"));
					pa.Add(new FormParam("IBAN", user.Mandant.Bankverbindungen.DefaultKonto.IBAN));
					pa.Add(new FormParam("SWIFT", user.Mandant.Bankverbindungen.DefaultKonto.SWIFT));

					MdiHelper.AddChild(new PreviewForm(user, ModulNummer.Zahlungsverkehr, Maske.ZahlungsverkehrObersteMaske, SubMaske.Zahlungsvorschlagsliste,
						0, pa, null, -1, ds)
					{
						Caption = Sprachtools.Translate("Zahlungsverkehr / Vorschlagsliste ( ") +
							ucSuchPanel.ZahlungsArt.Bezeichnung + " )"
					}, this);
				}
				catch (ApplicationException ex)
				{
					// Only ApplicationException is turned into a notification; any other exception
					// leaves the method.
					ZephirEvents.Notification(ex);
				}
			}

			#endregion


			/// <summary>
			/// Checks the checked instruction keys and throws an ApplicationException at the first
			/// rule broken, so only one conflict is reported per call. The rules refer to list
			/// positions, so reordering the list's items changes which keys they apply to.
			/// </summary>
			private void WeisungsschlüsselPrüfung()
			{
				// The conflict messages take the first two characters of each item's text as the
				// key, so every item text must start with its two-character key.
				string oRT = Sprachtools.Translate("ist nicht kombinierbar\nmit den folgenden Weisungschlüsseln :\n");
				// At most four keys may be checked; five or more fail before any combination is
				// checked.
				if (clbWeisungsschlüssel.CheckedItems.Count > 4)
				{
					throw new ApplicationException(Sprachtools.Translate("Es dürfen maximal {0} Weisungsschlüssel pro Zahlung existieren!", 4));
				}
				// The item at position 11 is the one the message calls '91'; it is rejected only
				// for the transfer type DatensatzHelper.EUE_Überweisung.
				if (clbWeisungsschlüssel.GetItemChecked(11) && ucSuchPanel.ÜberweisungsArt == DatensatzHelper.EUE_Überweisung)
				{
					throw new ApplicationException(Sprachtools.Translate("Weisungsschlüssel '91' ist nicht zulässig!"));
				}
				// Position 1 may not be combined with positions 2, 7 or 8. If 1 and 2 are both
				// checked, this block throws first, so the message names key 1.
				if (clbWeisungsschlüssel.GetItemChecked(1))
				{
					if (clbWeisungsschlüssel.GetItemChecked(2) || clbWeisungsschlüssel.GetItemChecked(7) || clbWeisungsschlüssel.GetItemChecked(8))
					{
						throw new ApplicationException(Sprachtools.Translate("Weisungsschlüssel '")
							+ clbWeisungsschlüssel.Items[1].ToString().Substring(0, 2) + "' "
							+ oRT + clbWeisungsschlüssel.Items[2].ToString().Substring(0, 2) + ", "
							+ clbWeisungsschlüssel.Items[7].ToString().Substring(0, 2) + ", "
							+ clbWeisungsschlüssel.Items[8].ToString().Substring(0, 2));
					}
				}
				if (clbWeisungsschlüssel.GetItemChecked(2))
				{
					if (clbWeisungsschlüssel.GetItemChecked(1) || clbWeisungsschlüssel.GetItemChecked(7) || clbWeisungsschlüssel.GetItemChecked(8))
					{
						throw new ApplicationException(Sprachtools.Translate("Weisungsschlüssel '")
							+ clbWeisungsschlüssel.Items[2].ToString().Substring(0, 2) + "' "
							+ oRT + clbWeisungsschlüssel.Items[1].ToString().Substring(0, 2) + ", "
							+ clbWeisungsschlüssel.Items[7].ToString().Substring(0, 2) + ", "
							+ clbWeisungsschlüssel.Items[8].ToString().Substring(0, 2));
					}
				}
				// Positions 3 and 4 exclude each other, as do positions 5 and 6 below.
				if (clbWeisungsschlüssel.GetItemChecked(3) && clbWeisungsschlüssel.GetItemChecked(4))
				{
					throw new ApplicationException(Sprachtools.Translate("Weisungsschlüssel '")
						+ clbWeisungsschlüssel.Items[3].ToString().Substring(0, 2) + "' "
						+ oRT + clbWeisungsschlüssel.Items[4].ToString().Substring(0, 2));
				}
				if (clbWeisungsschlüssel.GetItemChecked(5) && clbWeisungsschlüssel.GetItemChecked(6))
				{
					throw new ApplicationException(Sprachtools.Translate("Weisungsschlüssel '")
						+ clbWeisungsschlüssel.Items[5].ToString().Substring(0, 2) + "' "
						+ oRT + clbWeisungsschlüssel.Items[6].ToString().Substring(0, 2));
				}
			}

			/// <summary>
			/// Acts only in edit mode. Ticking the box empties the federal-state and company
			/// numbers, and unticking it fills them again from the current payment parameters.
			/// </summary>
			private void cbIstNichtZahlungspflichtig_CheckedChanged(object sender, System.EventArgs e)
			{
					if (!editiermodus) return;
					if (cbIstNichtZahlungspflichtig.Checked)
					{
							tbBundeslandnummer.Text = "";
							tbFirmennummer.Text = "";
					}
					else
					{
							tbBundeslandnummer.Value = aktZahlParameter.Bundeslandnummer;
							tbFirmennummer.Value = aktZahlParameter.Firmennummer;
					}
			}

			/// <summary>
			/// Also runs when dateBelegdatum_Validated sets this box, so a change there adjusts the
			/// form once here and again at the end of that handler.
			/// </summary>
			private void cbSkontoEinAus1_CheckedChanged(object sender, System.EventArgs e)
			{
				MaskeAnpassen();
			}

			/// <summary>
			/// Chooses a cash-discount tier by comparing the database server's date with the open
			/// item's discount deadlines. A tier only applies if its discount amount is above 0.
			/// </summary>
			private void dateBelegdatum_Validated(object sender, EventArgs e)
			{
					if (aktOP == null)
					{
							return;
					}
					// Example: on a server date before DatumMitSkonto1 with SkontoBetrag1 of 10,
					// box 1 is ticked; past both deadlines with ImmerSkontoAbzug set and both
					// amounts above 0, box 2 is ticked because tier 2 is tried first.
					if ((user.Datenbankverbindung.GetDate() <= aktOP.DatumMitSkonto1) && (aktOP.SkontoBetrag1 > 0))
					{
							cbSkontoEinAus1.Checked = true;
					}
					else if ((user.Datenbankverbindung.GetDate() <= aktOP.DatumMitSkonto2) && (aktOP.SkontoBetrag2 > 0))
					{
							cbSkontoEinAus2.Checked = true;
					}
					else if (aktZahlParameter.ImmerSkontoAbzug && (aktOP.SkontoBetrag2 > 0))
					{
							cbSkontoEinAus2.Checked = true;
					}
					else if (aktZahlParameter.ImmerSkontoAbzug && (aktOP.SkontoBetrag1 > 0))
					{
							cbSkontoEinAus1.Checked = true;
					}
					else
					{
							// Both boxes are cleared only in this branch; the branches above tick
							// one box and leave the other one as it was.
							cbSkontoEinAus1.Checked = false;
							cbSkontoEinAus2.Checked = false;
					}
					MaskeAnpassen();
			}
		}
}
