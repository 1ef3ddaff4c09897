/*
 * Lets the user edit the positions of a bill of materials (Stückliste) in a list view that is kept
 * in step with the data table of `stklst`. The list view rows carry an `ST1` tag with a data-table
 * cursor and a kind. Rows of kind `SCNr.Nr` act on the row above them. Rows of kind `SCNr.Next`
 * are followed by one companion row. Every add, copy, delete or move first changes `stklst` and
 * its row order, then inserts or removes list rows, then rewrites each row's position text from
 * the data. Printing, recalculation inside a database transaction and logging to `stklst.History`
 * are also handled here.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using DatabaseLibrary;
using FormularModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using Fenvito.Mailing;
using WindowsControlLibrary.SpecialControls.Einheiten;
using FiBuModul.Kostenstelle;
using FiBuModul.Steuerschlüssel;

namespace WaWi.Stückliste
{
	public partial class Edit_Form : ZephirBaseForm2, ICloseNotification
	{
		/// <summary>
		/// Empties the purchase price, yield, margin and quantity fields of the position box and
		/// updates the recalculate button.
		/// </summary>
		private void Clean_PositionGroupBox()
		{
			dtbArtikelEK.Text = "";
			dtbArtikelErtrag.Text = "";
			dtbArtikelMarge.Text = "";
			dtbArtikelMenge.Text = "";
			// With no rows left the recalculate button is always disabled. Otherwise it follows
			// the edit mode, but only while its label is the translated "Berechnen"; any other
			// label leaves its state untouched.
			if (stücklisteEditLV.Items.Count == 0)
			{
				tsNeuberechnen.Enabled = false;
			}
			else
			{
				if (tsNeuberechnen.Text == Sprachtools.TranslateDom(Domain.WaWi, "Berechnen"))
				{
					tsNeuberechnen.Enabled = editiermodus;
				}
			}
		}

		/// <summary>
		/// The menu print command always opens the preview rather than printing directly.
		/// </summary>
		protected override void Drucken()
		{
			Drucken(false);
		}

		/// <summary>
		/// Prints the current list either straight to the printer (`BQuick` true) or through a
		/// preview form. Unsaved changes are offered for saving first.
		/// </summary>
		private void Drucken(bool BQuick)
		{
			// Yes saves before printing and No prints the stored state without saving. Cancel
			// aborts printing entirely.
			if (Datensatz.Modified)
			{
				DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die Änderungen vor dem Drucken speichern?"), Sprachtools.Translate(" Drucken"), MessageBoxButtons.YesNoCancel);
				if (result == DialogResult.Yes)
				{
					Speichern();
				}
				else if (result == DialogResult.Cancel)
				{
					return;
				}
			}

			// The form receives the list ID and the company name of the user's client as named
			// parameters. The mail subject and attachment name are both built from the list
			// number.
			ArrayList formParams = new ArrayList(2);
			formParams.Add(new FormParam("StuecklistenID", stklst.SL_ID));
			formParams.Add(new FormParam("Mandant", user.Mandant.Firma1));
			MailMessage oBetreff = new MailMessage();
			oBetreff.Betreff = "Stückliste " + stklst.SL_Nummer;
			oBetreff.Anhang = "Stückliste_" + stklst.SL_Nummer;
			// Serial and batch numbers for this list are passed to the form as the subreport data
			// source "SerialChargenNr".
			System.Data.DataTable SerialTable = SerialDruck.Init(stklst.SL_ID);
			SubreportDataSource[] subreportDS = new SubreportDataSource[1];
			subreportDS[0] = new SubreportDataSource("SerialChargenNr", SerialTable);
			if (BQuick)
			{
				// The form ID is encoded from module, mask and sub-mask so the quick print uses
				// the same layout the preview would use.
				int druckID = FormularModul.Tools.EncodeID(ModulNummer.StücklistenModul, FormularModul.Formular.Maske.StücklistenMaske, FormularModul.Formular.SubMaske.DefaultSubMaske, 0);
				FormularModul.KernelBase.CreateKernel(user).QuickPrint(druckID, null, formParams, true, false, null, null, subreportDS, "");
			}
			else
			{
				FormularModul.PreviewForm previewForm = new FormularModul.PreviewForm(user, ModulNummer.StücklistenModul, FormularModul.Formular.Maske.StücklistenMaske, FormularModul.Formular.SubMaske.DefaultSubMaske, 0, formParams, null, oBetreff, false, null, -1, subreportDS);
				previewForm.Caption = Sprachtools.Translate("Stückliste ") + ztbNummer.Text;
				// A modal editor shows the preview as a dialog and disposes it afterwards.
				// Otherwise the preview becomes an MDI child and stays open.
				if (base.Modal)
				{
					previewForm.ShowDialog(this);
					previewForm.Dispose();
				}
				else
				{
					MdiHelper.AddChild(previewForm, this);
				}
			}
		}

		/// <summary>
		/// Eintrag Kopieren.
		/// </summary>
		/// <remarks>
		/// Kopiert die in der ListView angewählten Positionen in die Stückliste.
		/// Wenn mehr als nur ein Eintrag angewählt ist, werden evtl. vorhandene Unterstücklisten leider doppelt gezählt.
		/// Dies führt dann fälschlich zum Überschreiten der maximal zulässigen Unterstückliste-Anzahl.
		/// Neuberechnung und speichern führt die Liste dann wieder auf den richtigen Stand zurück.
		/// </remarks>
		public void EintragKopieren()
		{
			// Does nothing without a selection. Only the first selected row is copied, even when
			// several are selected.
			if (stücklisteEditLV.SelectedIndices.Count == 0)
			{
				return;
			}

			ST1 curST = (ST1)stücklisteEditLV.SelectedItems[0].Tag;
			stklst.DataTable.MoveTo(curST.cursor);
			// The copy is meant to follow the original, so its target position is the original's
			// position plus one.
			int newpos = stklst.Current.Position + 1;
			// The duplicate is appended at the end of the table. Its ID and objects are cleared
			// and its position is set to -1 before `Ins_n_Reorder` places it at `newpos`.
			stklst.DataTable.DuplicateRow();
			stklst.DataTable.Last();
			stklstpos = stklst.Current;
			stklstpos.Objekte = null;
			stklstpos.ID = 0;
			stklstpos.Position = -1;
			stklst.Ins_n_Reorder(newpos);
			stklst.DataTable.Last();
			// The new list row goes directly after the selected one, and also after its companion
			// row when it has one. For example, selected index 4 of kind `Next` gives insert index
			// 6.
			int nextidx = stücklisteEditLV.SelectedItems[0].Index + 1;
			if (curST.scn == SCNr.Next)
			{
				nextidx++;
			}
			stücklisteEditLV.InsertItem(true, nextidx);
			// Text positions carry no prices, so list totals and price fields are only recomputed
			// for other kinds.
			if (stklstpos.Art != PositionsTyp.PT_Text)
			{
				Update_Stückliste();
				Update_Faktura(stklst.DataTable.Cursor);
			}
			Update_Positionen();
			stücklisteEditLV.BeginUpdate();
			// Renumbers every row from its data-table cursor, because the insertion shifted the
			// positions of all later rows. `Nr` rows have no position of their own and are
			// skipped.
			for (int i = 0; i < stücklisteEditLV.Items.Count; i++)
			{
				curST = (ST1)stücklisteEditLV.Items[i].Tag;
				if (curST.scn != SCNr.Nr)
				{
					stklst.DataTable.MoveTo(curST.cursor);
					stücklisteEditLV.Items[i].Text = stklst.Current.Position.ToString();
				}
			}
			stücklisteEditLV.EndUpdate();
			DatensatzWurdeVerändert();
		}

		/// <summary>
		/// FormatLogString.
		/// </summary>
		/// <remarks>
		/// Gibt den formatierten String für die History zurück.
		/// </remarks>
		private string FormatLogString(PositionsTyp Typ)
		{
			// Returns an empty entry when no position is current, and also for every kind not
			// listed below.
			if (stklstpos == null)
			{
				return "";
			}
			switch (Typ)
			{
				case PositionsTyp.PT_Artikel:
				case PositionsTyp.PT_LiefArtikel:
				case PositionsTyp.Artikel:
					// A position without a linked article (`ArtikelID` -1) is logged as "*"
					// followed by its description in brackets.
					return String.Format("{0} [{1}]",
						(stklstpos.ArtikelID == -1 ? "*" : stklstpos.Artikelnummer),
						stklstpos.Bezeichnung);
				case PositionsTyp.PT_Stückliste:
					return String.Format("{0} [{1}]",
						stklstpos.Stückliste.SL_Nummer,
						stklstpos.Stückliste.SL_Bezeichnung);
				default:
					return "";
			}
		}

		/// <summary>
		/// GetEinheitID.
		/// </summary>
		/// <remarks>
		/// Gibt die EinheitID für die angegebene Einheit zurück.
		/// </remarks>
		private int GetEinheitID(string Bezeichnung)
		{
			// Looks up a unit ID by its description. Results are cached in `slEinheiten`, so each
			// description hits the database once per form.
			if (slEinheiten.ContainsKey(Bezeichnung))
			{
				return (int)slEinheiten[Bezeichnung];
			}
			else
			{
				// Single quotes are doubled so the description can sit inside the SQL string
				// literal. The returned value is converted to int and cached.
				int EinheitID = Convert.ToInt32(dbConn.gettext(
						"SELECT EinheitID FROM einheit WHERE aBez='" + Bezeichnung.Replace("'", "''") + "'"));
				slEinheiten.Add(Bezeichnung, EinheitID);
				return EinheitID;
			}
		}

		/// <summary>
		/// GetInsertPosition.
		/// </summary>
		/// <remarks>
		/// Gibt die ListView-Position zurück, an der eine neu eingefügte Position gefügt
		/// werden soll.
		/// Wenn <paramref name="Einfügen_art"/> gleich true ist, wird die neue Position vor der
		/// angewählten Position einsetzt, ansonsten dahinter.
		/// </remarks>
		private int GetInsertPosition(bool Einfügen_art)
		{
			// Converts the selection into a list view index for a new row. `true` means before the
			// selected row, `false` means after it. With no selection the new row is appended at
			// the end.
			if (stücklisteEditLV.SelectedIndices.Count > 0)
			{
				ListViewItem newLvi = stücklisteEditLV.SelectedItems[0];

				int Index = newLvi.Index;
				SCNr scn = ((ST1)newLvi.Tag).scn;
				// A `Next` row has a companion directly below it. Inserting after it skips both
				// rows (index + 2), while inserting before it uses its own index.
				if (scn == SCNr.Next)
				{
					Index += Einfügen_art ? 0 : 2;
				}
				else if (scn == SCNr.Nr)
				{
					Index += Einfügen_art ? -1 : 1;
				}
				else
				{
					Index += Einfügen_art ? 0 : 1;
				}
				return Index;
			}
			return stücklisteEditLV.Items.Count;
		}

		protected override void Kopieren()
		{
			EintragKopieren();
		}

		/// <summary>
		/// Deletes the selected position after confirmation. It then renumbers the remaining
		/// positions and repairs the cursors stored in the list row tags.
		/// </summary>
		protected override void Löschen()
		{
			//wird 'löschen' im Menü aufgerufen
			if (stücklisteEditLV.SelectedIndices.Count == 0)
			{
				return;
			}

			//Meldung ausgeben
			DialogResult result1 = MessageBox.Show(
				this,
				Sprachtools.Translate("Möchten sie diese Position wirklich löschen?"),
				Sprachtools.Translate("Position löschen"),
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question);
			if (result1 == DialogResult.No)
			{
				return;
			}

			//Zeile aktualisieren
			ListViewItem selectedItem = stücklisteEditLV.SelectedItems[0];
			ST1 st1 = (ST1)selectedItem.Tag;

			//Das Tag der überschriftsposition
			if (st1.scn == SCNr.Nr)
			{
				selectedItem = stücklisteEditLV.Items[selectedItem.Index - 1];
				st1 = (ST1)selectedItem.Tag;
			}
			stklst.DataTable.MoveTo(st1.cursor);
			stklstpos = stklst.Current;
			// The deleted position's number and table cursor are remembered. They are used for
			// reordering and for shifting the cursors of later rows.
			int newPos = stklstpos.Position;

			//hier die aktuelle Tabellenposition merken
			int DelCursor = stklst.DataTable.Cursor;

			//wenn kundenbeistelldaten stehen danach lw1-eintrag löschen!!!
			ST1 nextST1 = new ST1();
			// The check must happen before `Delete`. When `SerialChargenType` is non-zero, the row
			// below the deleted one is also removed from the list.
			bool NextST1 = stklstpos.SerialChargenType != 0;
			if (NextST1)
			{
				nextST1 = (ST1)stücklisteEditLV.Items[selectedItem.Index + 1].Tag;
			}

			Trace.WriteLine("Del", "$HIST");
			// Writes a history entry for the listed kinds. Any other kind is deleted without an
			// entry.
			switch (stklstpos.Art)
			{
				case PositionsTyp.PT_Artikel:
					stklst.History.LogItemGelöscht(Sprachtools.Translate("Artikel"), FormatLogString(PositionsTyp.PT_Artikel), false);
					break;
				case PositionsTyp.PT_Stückliste:
					stklst.History.LogItemGelöscht(Sprachtools.Translate("Stückliste"), FormatLogString(PositionsTyp.PT_Artikel), false);
					break;
				case PositionsTyp.PT_Text:
					stklst.History.LogItemGelöscht(Sprachtools.Translate("Textposition"), "", false);
					break;
				case PositionsTyp.Kundenbeistellung:
					stklst.History.LogItemGelöscht(Sprachtools.Translate("Kundenbeistellung"), FormatLogString(PositionsTyp.PT_Artikel), false);
					break;
				case PositionsTyp.Lieferantenbeistellung:
					stklst.History.LogItemGelöscht(Sprachtools.Translate("Lieferantenbeistellung"), FormatLogString(PositionsTyp.PT_Artikel), false);
					break;
			}

			stklstpos.Delete();

			//--Sortieren reorder (lösche alle auf 0, reorder!)
			next_pos = stklst.Sort_n_Reorder(0, newPos);

			//--Aktualisieren der StListenListViews
			stücklisteEditLV.BeginUpdate();
			if (NextST1)
			{
				stücklisteEditLV.DeleteItem(nextST1);
			}
			stücklisteEditLV.DeleteItem(st1);

			//alle positionen nach dem CursorPos aktualisieren (wegen DSZ)
			foreach (ListViewItem li in stücklisteEditLV.Items)
			{
				nextST1 = (ST1)li.Tag;
				if (nextST1.scn != SCNr.Nr)
				{
					int cursor = nextST1.cursor;
					if (cursor > DelCursor)
					{
						cursor -= 1;
						st1 = (ST1)li.Tag;
						st1.cursor = cursor;
						li.Tag = st1;
					}
					stklst.DataTable.MoveTo(cursor);
					li.SubItems[0].Text = stklst.Current.Position.ToString();
				}
			}

			Update_Stückliste();
			Update_Positionen();
			stücklisteEditLV.EndUpdate();

			// Points the data table back at the selected row, if any, so the price fields show
			// that position.
			if (stücklisteEditLV.SelectedItems.Count > 0)
			{
				stklst.DataTable.MoveTo(((ST1)stücklisteEditLV.SelectedItems[0].Tag).cursor);
			}
			if (stücklisteEditLV.Items.Count == 0)
			{
				Clean_PositionGroupBox();
			}
			else
			{
				Update_Faktura(stklst.DataTable.Cursor);
			}

			DatensatzWurdeVerändert();
			stklst.SetModified();
			stklstpos = stklst.Current;
		}

		/// <summary>
		/// Reloading the mask always performs a full reload.
		/// </summary>
		protected override void MaskenLaden()
		{
			Reload(true);
		}

		/// <summary>
		/// MoveItem.
		/// </summary>
		/// <remarks>
		/// Verschiebt das Element der PosListView.
		/// </remarks>
		private void MoveItem(ListViewItem SrcItem, ListViewItem DstItem)
		{
			//Wenn ursprungsObjket oder Zielobjekt eine Überschrift ist, dann auf den Artikeln arbeiten
			if (((ST1)SrcItem.Tag).scn == SCNr.Nr)
			{
				SrcItem = stücklisteEditLV.Items[SrcItem.Index - 1];
			}
			if (DstItem != null && ((ST1)DstItem.Tag).scn == SCNr.Nr)
			{
				DstItem = stücklisteEditLV.Items[DstItem.Index - 1];
			}
			bool Fiktiv = ((ST1)SrcItem.Tag).scn == SCNr.Next;

			if (!ReferenceEquals(SrcItem, DstItem))
			{
				int Src, Dst;

				// `Src` and `Dst` are position numbers parsed from the row text, not list indices.
				// Dropping past the end targets the table's row count.
				Src = Convert.ToInt32(SrcItem.Text);
				if (DstItem == null)
				{
					Dst = stklst.DataTable.RowCount;
				}
				else
				{
					Dst = Convert.ToInt32(DstItem.Text);
				}
				Trace.WriteLine("Ins=" + Dst + " Dst=" + Src, "StüLi Drop");

				// Dropping onto the same position, or onto the row itself, changes nothing.
				if (Src != Dst)
				{
					// `bUpdate` stays true while list rows are removed and reinserted.
					bUpdate = true;
					int iSrcIndex = SrcItem.Index;
					int iDstIndex;
					if (DstItem != null)
					{
						iDstIndex = DstItem.Index;
						// When moving downwards onto a `Next` row, the target index is increased
						// by one so the moved row lands after that row's companion.
						if (iSrcIndex < iDstIndex && ((ST1)DstItem.Tag).scn == SCNr.Next)
						{
							iDstIndex += 1;
						}
					}
					else
					{
						iDstIndex = Int32.MaxValue;
					}

					//Wenn vorhanden die Kundenbeistellungszeile (Werte) oder die Kundenbeistellungstextzeile
					//mit verschieben
					ListViewItem lviExtra = null;
					stücklisteEditLV.Items.Remove(SrcItem);
					// After `SrcItem` is removed, its companion row shifts into the same index and
					// is moved along with it. If the target lay below, its index drops by one
					// because two rows were taken out.
					if (Fiktiv)
					{
						lviExtra = stücklisteEditLV.Items[iSrcIndex];
						stücklisteEditLV.Items.Remove(lviExtra);
						if (iSrcIndex < iDstIndex)
						{
							iDstIndex -= 1;
						}
					}

					if (DstItem != null)
					{
						if (lviExtra != null)
						{
							// The companion row is inserted first and `SrcItem` at the same index
							// afterwards. This leaves the moved row directly above its companion.
							stücklisteEditLV.Items.Insert(iDstIndex, lviExtra);
						}
						stücklisteEditLV.Items.Insert(iDstIndex, SrcItem);
					}
					else
					{
						stücklisteEditLV.Items.Add(SrcItem);
						if (lviExtra != null)
						{
							stücklisteEditLV.Items.Add(lviExtra);
						}
					}
					bUpdate = false;
					stücklisteEditLV.EndUpdate();

					// The data table is reordered only after the list rows have moved. All row
					// texts are then renumbered from their cursors.
					stklst.Move_n_Reorder(Src, Dst);

					stücklisteEditLV.BeginUpdate();
					for (int i = 0; i < stücklisteEditLV.Items.Count; i++)
					{
						ST1 li1 = (ST1)stücklisteEditLV.Items[i].Tag;
						if (li1.scn != SCNr.Nr)
						{
							stklst.DataTable.MoveTo(li1.cursor);
							stücklisteEditLV.Items[i].Text = stklst.Current.Position.ToString();
						}
					}
					stücklisteEditLV.EndUpdate();
					DatensatzWurdeVerändert();
				}
			}
		}

		protected override bool Nächster()
		{
			// The "next" command only moves the list selection while the list has focus. It
			// returns false otherwise so the base form can handle it.
			if (stücklisteEditLV.Focused)
			{
				stücklisteEditLV.SelectNextItem();
				return true;
			}
			return false;
		}

		protected override void Neu()
		{
			// Creates a new position of the kind in `newtype`, inserted after the selection. Any
			// other kind does nothing.
			switch (newtype)
			{
				case PositionsTyp.PT_Artikel:
					Neuer_Artikel(false);
					break;
				case PositionsTyp.PT_LiefArtikel:
					Neuer_Lieferantenartikel(false);
					break;
				case PositionsTyp.PT_Stückliste:
					Neue_Stückliste(false);
					break;
				case PositionsTyp.PT_Text:
					Neuer_Text(false);
					break;
			}
		}

		/// <summary>
		/// NeuBerechnen.
		/// </summary>
		/// <remarks>
		/// Bezieht die aktuellen Einkaufspreise der unterliegenden Artikel und erzeugt daraus
		/// den neuen Gesamtpreis.
		/// </remarks>
		private void NeuBerechnen(bool Verbose)
		{
			// The selected index is saved before the list is rebuilt so it can be reselected
			// afterwards. Saving first makes the database calculation work on the current
			// positions.
			int iItemSelect = stücklisteEditLV.SelectedIndices.Count > 0 ?
				stücklisteEditLV.SelectedIndices[0] : -1;
			strukturBLN strBLN = new strukturBLN();

			stklst.Save();

			try
			{
				// The recursive recalculation starts at depth 0 and runs in a single transaction,
				// which is committed before the list is reloaded. On any exception the transaction
				// is rolled back, the exception is rethrown and the view is not refreshed.
				dbConn.BeginTransaction();

				//Aufruf statt call procedure
				rek_tiefe = 0;
				BerechneListeNeu(stklst.SL_ID.ToString());
				dbConn.Commit();
				stklst.Load();
				UpdateButtons();
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
			Update_Stückliste();
			stücklisteEditLV.CleanListView();
			Refresh_ListView();

			// The selection is restored by index only. Without an earlier selection, any selection
			// the rebuild left behind is cleared.
			if (iItemSelect != -1)
			{
				stücklisteEditLV.Items[iItemSelect].Selected = true;
			}
			else if (stücklisteEditLV.SelectedIndices.Count > 0)
			{
				stücklisteEditLV.SelectedItems[0].Selected = false;
			}

			if (Verbose)
			{
				MessageBox.Show(this, Sprachtools.Translate("Stückliste wurde neu berechnet."), Sprachtools.Translate(" Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Neuer_Artikel.
		/// </summary>
		/// <remarks>
		/// Die neuen Artikel werden vor der letzen Artikel-Zeile einsortiert,
		/// spezielle Zeilen wie Abschluss, Tondaten (letzte Zeile) oder Gesamtsumme (erste)
		/// werden bei der Einsortierung übersprungen.
		/// False bedeutet, dass das Element hinter dem Element eingefügt wird.
		/// </remarks>
		private void Neuer_Artikel(bool Einfügen_art)
		{
			int newpos = 0;
			//Damit die Stückliste nochmal neu sortiert wird...
			//Q&D wenn die erste Pos eines Einfügten Stücklisten-Artikels eine Überschrift ist war.
			int InsertPosition = GetInsertPosition(Einfügen_art);
			stklstpos = new StücklistenPosition(stklst);
			if (stücklisteEditLV.SelectedIndices.Count > 0)
			{
				ListViewItem newLvi = stücklisteEditLV.SelectedItems[0];
				// A `Nr` row in the first line has no owner row above it. In that case insertion
				// moves after the last article position; otherwise the owner row above is used.
				if (((ST1)newLvi.Tag).scn == SCNr.Nr)
				{
					if (newLvi.Index <= 0)
					{
						int iArtikelPosIdx = SucheLetztenArtikelPositionsIndex();
						newLvi = stücklisteEditLV.Items[iArtikelPosIdx];
						Einfügen_art = false;
					}
					else
					{
						newLvi = stücklisteEditLV.Items[newLvi.Index - 1];
					}
				}
				int aktPos = Convert.ToInt32(newLvi.Text);
				// Inserting before position n makes room after n-1, so the new position becomes n.
				// For example, aktPos 3 becomes 2 and the new Position is 3. Position 1 maps to 0,
				// which gives new position 1.
				if (Einfügen_art) //davor einfügen
				{
					if (aktPos > 1)
					{
						aktPos -= 1;
					}
					else
					{
						aktPos = 0;
					}
				}
				// The positions after `aktPos` are reordered to open a gap. `next_pos` ends up one
				// past `aktPos`, or one past the last position when nothing is selected.
				newpos = stklst.Sort_n_Reorder(aktPos, 0);
				next_pos = aktPos;
			}
			else
			{
				next_pos = sucheLetztePosition();
			}
			next_pos += 1;

			stklst.BeginUpdate();
			// The new position takes the cost centre, cost unit and sales tax key currently chosen
			// in the form's pickers.
			stklstpos = stklst.Current;
			stklstpos.SetInitValues(false);
			stklstpos.Art = PositionsTyp.PT_Artikel;
			stklstpos.KostenstelleID = kostenstellePicker.KostenstelleID;
			stklstpos.KostentraegerID = kostenträgerPicker.KostenstelleID;
			stklstpos.StSchl_VK = steuerschlüsselPicker1.StSchlID;
			stklstpos.Position = next_pos;
			stklst.EndUpdate();

			// After the list row is inserted, each non-`Nr` row's text is reloaded from the
			// position column of its data row, because the later positions shifted.
			stücklisteEditLV.InsertItem(true, InsertPosition);
			Update_Positionen();
			int iPos = Stückliste.iPosition;
			stücklisteEditLV.BeginUpdate();
			foreach (ListViewItem lvi in stücklisteEditLV.Items)
			{
				if (((ST1)lvi.Tag).scn != SCNr.Nr)
				{
					lvi.SubItems[0].Text = ((ST1)lvi.Tag).zdr.GetString(iPos);
				}
			}
			stücklisteEditLV.EndUpdate();
			// A non-zero result from `Sort_n_Reorder` replaces `next_pos` for the next insertion.
			if (newpos != 0)
			{
				next_pos = newpos;
			}

			//Da hier die neue Position schon angelegt wurde höher setzen bevor das Formular
			//geöffnet wird...
			CancelEventArgs evntArgs = new CancelEventArgs(true);
			// Opens the editor for the freshly created position. As long as the user confirms
			// instead of cancelling, the method calls itself and immediately creates another
			// article after it.
			stücklisteEditLV_ItemActivate(this, evntArgs);

			//Solange nicht abgebrochen wurde, gleich die nächste Position anlegen.
			if (!AbbrechenClick)
			{
				Neuer_Artikel(false);
			}
		}

		/// <summary>
		/// Neuer_Lieferantenartikel.
		/// </summary>
		/// <remarks></remarks>
		private void Neuer_Lieferantenartikel(bool Einfügen_art)
		{
			// Works like `Neuer_Artikel`, but creates supplier article positions. Each confirmed
			// position is written to the history before the next one is started.
			int newpos = 0;
			//Damit die Stückliste nochmal neu sortiert wird...
			//Q&D wenn die erste Pos eines Einfügten Stücklisten-Artikels eine Überschrift ist war.
			int InsertPosition = GetInsertPosition(Einfügen_art);
			stklstpos = new StücklistenPosition(stklst);
			if (stücklisteEditLV.SelectedIndices.Count > 0)
			{
				ListViewItem newLvi = stücklisteEditLV.SelectedItems[0];
				if (((ST1)newLvi.Tag).scn == SCNr.Nr)
				{
					if (newLvi.Index <= 0)
					{
						int iArtikelPosIdx = SucheLetztenArtikelPositionsIndex();
						newLvi = stücklisteEditLV.Items[iArtikelPosIdx];
						Einfügen_art = false;
					}
					else
					{
						newLvi = stücklisteEditLV.Items[newLvi.Index - 1];
					}
				}
				int aktPos = Convert.ToInt32(newLvi.Text);
				if (Einfügen_art) //davor einfügen
				{
					if (aktPos > 1)
					{
						aktPos -= 1;
					}
					else
					{
						aktPos = 0;
					}
				}
				newpos = stklst.Sort_n_Reorder(aktPos, 0);
				next_pos = aktPos;
			}
			else
			{
				next_pos = sucheLetztePosition();
			}
			next_pos += 1;

			stklst.BeginUpdate();
			stklstpos = stklst.Current;
			stklstpos.SetInitValues(false);
			stklstpos.Art = PositionsTyp.PT_LiefArtikel;
			stklstpos.KostenstelleID = kostenstellePicker.KostenstelleID;
			stklstpos.KostentraegerID = kostenträgerPicker.KostenstelleID;
			stklstpos.StSchl_VK = steuerschlüsselPicker1.StSchlID;
			stklstpos.Position = next_pos;
			stklst.EndUpdate();

			stücklisteEditLV.InsertItem(true, InsertPosition);
			Update_Positionen();
			int iPos = Stückliste.iPosition;
			stücklisteEditLV.BeginUpdate();
			foreach (ListViewItem lvi in stücklisteEditLV.Items)
			{
				if (((ST1)lvi.Tag).scn != SCNr.Nr)
				{
					lvi.SubItems[0].Text = ((ST1)lvi.Tag).zdr.GetString(iPos);
				}
			}
			stücklisteEditLV.EndUpdate();
			if (newpos != 0)
			{
				next_pos = newpos;
			}

			//Da hier die neue Position schon angelegt wurde höher setzen bevor das Formular
			//geöffnet wird...
			CancelEventArgs evntArgs = new CancelEventArgs(true);
			stücklisteEditLV_ItemActivate(this, evntArgs);

			//Solange nicht abgebrochen wurde, gleich die nächste Position anlegen.
			if (!AbbrechenClick)
			{
				Trace.WriteLine("Add", "$HIST");
				stklst.History.LogItemHinzugefügt(Sprachtools.Translate("Lieferantenartikel"), FormatLogString(PositionsTyp.PT_LiefArtikel), false);
				Neuer_Lieferantenartikel(false);
			}
		}

		/// <summary>
		/// Neue_Stückliste.
		/// </summary>
		/// <remarks>
		/// Die neuen Stücklisten werden vor der letzen Artikel-Zeile einsortiert,
		/// spezielle Zeilen wie Abschluss (letzte Zeile) oder Gesamtsumme (erste)
		/// werden bei der Einsortierung übersprungen.
		/// False heisst daß wir den Artikel hinter dem Standort einsetzen (andersrum)
		/// </remarks>
		private void Neue_Stückliste(bool Einfügen_art)
		{
			// Inserts a copy of another bill of materials as a single position. The user picks it
			// in a dialog, and only a confirmed choice with `CopyID` greater than 0 proceeds.
			using (StücklistenModul.StücklistenFormular StklstForm = new StücklistenModul.StücklistenFormular(user, true))
			{
				if (StklstForm.ShowDialog(this) == DialogResult.OK && StklstForm.CopyID > 0)
				{
					int kopiereStücklisteID = StklstForm.CopyID;
					// A list cannot be inserted into itself.
					if (kopiereStücklisteID == stklst.SL_ID)
					{
						MessageBox.Show(
							this,
							Sprachtools.Translate("Die Stückliste kann nicht in sich selbst eingefügt werden."),
							Sprachtools.Translate(" Fehler beim Einfügen"),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
						return;
					}

					//--Unterstücklistenanzahl prüfen
					int peroidlvl = UnterStülis(kopiereStücklisteID);
					if (peroidlvl != 0)
					{
						string msg = Sprachtools.Translate("Die einzufügende Stückliste enthält bereits ");
						if (peroidlvl == 1)
						{
							msg += Sprachtools.Translate("eine Unterstückliste");
						}
						else
						{
							msg += peroidlvl.ToString() + Sprachtools.Translate(" Unterstücklisten");
						}
						msg += Sprachtools.Translate(",\r\ndie maximale Verschachtelungstiefe würde somit überschritten werden.");

						MessageBox.Show(this, msg, Sprachtools.Translate(" Fehler beim Einfügen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}

					//--Neue Stückliste in aktuelle Einfügen
					int newpos = 0;
					int InsertPosition = GetInsertPosition(Einfügen_art);

					// The row is added before positions are computed, and it becomes the current
					// row that is filled below.
					stklst.DataTable.AddRow();

					int aktPos;
					if (stücklisteEditLV.SelectedIndices.Count > 0)
					{
						ListViewItem newLvi = stücklisteEditLV.SelectedItems[0];
						if (((ST1)newLvi.Tag).scn == SCNr.Nr)
						{
							if (newLvi.Index <= 0)
							{
								int iArtikelPosIdx = SucheLetztenArtikelPositionsIndex();
								newLvi = stücklisteEditLV.Items[iArtikelPosIdx];
								Einfügen_art = false;
							}
							else
							{
								newLvi = stücklisteEditLV.Items[newLvi.Index - 1];
							}
						}

						aktPos = Convert.ToInt32(newLvi.Text);
						if (Einfügen_art) //davor einfügen
						{
							if (aktPos > 1)
							{
								aktPos -= 1;
							}
							else
							{
								aktPos = 0;
							}
						}
						newpos = stklst.Sort_n_Reorder(aktPos, 0);
						next_pos = aktPos;
					}
					else
					{
						next_pos = sucheLetztePosition();
					}
					next_pos += 1;
					stklst.BeginUpdate();
					stklstpos = stklst.Current;

					// If the source list is not found, the new row stays with the values `AddRow`
					// gave it and is still inserted into the list view.
					IList l = dbConn.getSingleRow_Raw(
						"SELECT aNummer,aBezeichnung,aBemerkung,fpEKpreis,fpNetto,TexteID,deziLohnminutenSumme,aZeichnungsNummer,aZeichnungsVersion,dateZeichnungsDatum,VersionsNummer " +
						"FROM stuecklisten WHERE StuecklistenID=" + StklstForm.CopyID);
					if (l != null)
					{
						int textID = l[5] == null ? -1 : (int)l[5];
						// The chosen list is duplicated, and the position's `ArtikelID` refers to
						// the duplicate's ID, not the original. A null text ID is passed as -1.
						int stNeuID = Stückliste.Duplizieren(
							user,
							StklstForm.CopyID,
							textID,
							(string)l[0],
							true,
							false);
						stklstpos.Art = PositionsTyp.PT_Stückliste;
						stklstpos.ArtikelID = stNeuID;
						stklstpos.Artikelnummer = (string)l[0];
						stklstpos.Bezeichnung = (string)l[1];
						stklstpos.Beschreibung = (string)l[2];
						stklstpos.EkPreis = (decimal)l[3];
						stklstpos.Einzelpreis = (decimal)l[4];
						stklstpos.Gesamtpreis = (decimal)l[4];
						// The stored labour minutes are divided by 10. For example, 125 becomes
						// 12.5 minutes.
						stklstpos.EzLohnminuten = Convert.ToDecimal(l[6]) / 10;
						stklstpos.ZeichnungsNummer = (string)l[7];
						stklstpos.ZeichnungsVersion = (string)l[8];
						// A null drawing date stays null; otherwise it is wrapped in a
						// `ZephirDate`.
						stklstpos.ZeichnungsDatum = l[9] == null ? null : new ZephirDate((DateTime)l[9]);
						stklstpos.Menge = 1;
						stklstpos.StSchl_VK = -1;
						stklstpos.MengeProPreis = 1;
						stklstpos.KostenstelleID = -1;
						stklstpos.KostentraegerID = -1;
						stklstpos.EinkaufsFaktorID = WaWi.Artikel.Artikelstamm.EinkaufsFaktor.StandardEinkaufsFaktorID;
						stklstpos.WaWiEinheit = WaWiEinheit.StückEinheit;
						stklstpos.StuecklistenID = stklst.SL_ID;
						stklstpos.Position = next_pos;
						stklstpos.DSZ = 0;
						stklstpos.Rabatt = 0.0m;
						stklstpos.LagerplatzID = 0;
						stklstpos.SerialChargenType = 0;
					}
					stklst.EndUpdate();
					Update_Stückliste();

					stücklisteEditLV.InsertItem(true, InsertPosition);
					Update_Positionen();
					int iPos = Stückliste.iPosition;
					stücklisteEditLV.BeginUpdate();
					foreach (ListViewItem lvi in stücklisteEditLV.Items)
					{
						if (((ST1)lvi.Tag).scn != SCNr.Nr)
						{
							lvi.SubItems[0].Text = ((ST1)lvi.Tag).zdr.GetString(iPos);
						}
					}
					stücklisteEditLV.EndUpdate();

					if (newpos != 0)
					{
						next_pos = newpos;
					}
					// Resetting `CopyID` to 0 keeps a later use of the same dialog object from
					// reinserting this list.
					StklstForm.CopyID = 0;

					Trace.WriteLine("Add", "$HIST");
					stklst.History.LogItemHinzugefügt(Sprachtools.Translate("Stückliste"), FormatLogString(PositionsTyp.PT_Stückliste), false);
					DatensatzWurdeVerändert();
					stklst.SetModified();
				}
			}
		}

		/// <summary>
		/// Neuer_Text.
		/// </summary>
		/// <remarks></remarks>
		private void Neuer_Text(bool Einfügen_art)
		{
			// Creates one text position with text-specific initial values and logs it to the
			// history before its editor is opened. Unlike the article variants, it does not loop
			// after confirmation.
			int newpos = 0;
			//Damit die Stückliste nochmal neu sortiert wird...
			//Q&D wenn die erste Pos eines Einfügten Stücklisten-Artikels eine Überschrift ist war.
			int InsertPosition = GetInsertPosition(Einfügen_art);

			stklstpos = new StücklistenPosition(stklst);
			if (stücklisteEditLV.SelectedIndices.Count > 0)
			{
				ListViewItem newLvi = stücklisteEditLV.SelectedItems[0];
				if (((ST1)newLvi.Tag).scn == SCNr.Nr)
				{
					if (newLvi.Index <= 0)
					{
						int iArtikelPosIdx = SucheLetztenArtikelPositionsIndex();
						newLvi = stücklisteEditLV.Items[iArtikelPosIdx];
						Einfügen_art = false;
					}
					else
					{
						newLvi = stücklisteEditLV.Items[newLvi.Index - 1];
					}
				}
				int aktPos = Convert.ToInt32(newLvi.Text);
				if (Einfügen_art) //davor einfügen
				{
					if (aktPos > 1)
					{
						aktPos -= 1;
					}
					else
					{
						aktPos = 0;
					}
				}
				newpos = stklst.Sort_n_Reorder(aktPos, 0);
				next_pos = aktPos;
			}
			else
			{
				next_pos = sucheLetztePosition();
			}
			next_pos += 1;

			stklst.BeginUpdate();
			stklstpos = stklst.Current;
			stklstpos.SetInitValues(true);
			stklstpos.Art = PositionsTyp.PT_Text;
			stklstpos.Position = next_pos;
			stklst.EndUpdate();

			stücklisteEditLV.InsertItem(true, InsertPosition);
			Update_Positionen();
			int iPos = Stückliste.iPosition;
			stücklisteEditLV.BeginUpdate();
			foreach (ListViewItem lvi in stücklisteEditLV.Items)
			{
				if (((ST1)lvi.Tag).scn != SCNr.Nr)
				{
					lvi.SubItems[0].Text = ((ST1)lvi.Tag).zdr.GetString(iPos);
				}
			}
			stücklisteEditLV.EndUpdate();

			if (newpos != 0)
			{
				next_pos = newpos;
			}
			Trace.WriteLine("Add", "$HIST");
			stklst.History.LogItemHinzugefügt(Sprachtools.Translate("Textposition"), "", false);

			CancelEventArgs evntArgs = new CancelEventArgs(true);
			stücklisteEditLV_ItemActivate(this, evntArgs);
		}

		protected override void OnAutoLeaveEditmode()
		{
			// Leaving edit mode automatically is passed on to `stklst` only while `beendenFlag` is
			// set.
			if (beendenFlag)
			{
				stklst.LeaveEditmode();
			}
		}
	}
}
