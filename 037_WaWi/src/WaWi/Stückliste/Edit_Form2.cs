/*
 * Edits one bill of materials held in stklst: Reload copies its header values into the form
 * controls, binds the position list view and rebuilds it, then recalculates the totals. The list
 * view items carry ST1 tags whose cursor field points into stklst.DataTable, and most methods
 * first move that shared cursor to reach a position through stklst.Current. Update_Stückliste sums
 * all priced positions into labour minutes, net, purchase price, margin and gross, and the labour
 * handlers keep the labour rate and labour sum consistent with each other. Speichern validates the
 * form, then writes the multilingual text, the record and the image row in one transaction. The
 * flags isLoading, beendenFlag, isnew and iNeueStüLi steer how loading, saving, discarding and
 * closing behave.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data.Odbc;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using WaWi.Artikel;
using System.Linq;

namespace WaWi.Stückliste
{
	#region Edit_Form
	/// <summary>
	/// Bearbeitungsformular für Stücklisten
	/// </summary>
	public partial class Edit_Form : ZephirBaseForm2, ICloseNotification
	{

		/// <summary>
		/// Rebuilds the list items in ascending position order: for each counter from 1 to
		/// RowCount, Locate puts the table cursor on the row with that Position before InsertItem
		/// is called. bUpdate is true only while the items are inserted.
		/// </summary>
		private void Refresh_ListView()
		{
			next_pos = 0;
			ZephirDataTable zdt = stklst.DataTable;
			// With an empty table no item is inserted and next_pos stays 0.
			if (zdt.RowCount > 0)
			{
				bUpdate = true;
				stücklisteEditLV.BeginUpdate();
				for (int zeile = 1; zeile <= zdt.RowCount; zeile++)
				{
					zdt.Locate("Position", zeile.ToString());
					stücklisteEditLV.InsertItem(false, -1);
				}
				// After the loop the cursor sits on the last located row, so with three rows
				// numbered 1 to 3, next_pos becomes 3.
				StücklistenPosition stmp = stklst.Current;
				if (stmp.Position > next_pos)
				{
					next_pos = stmp.Position;
				}
				stücklisteEditLV.EndUpdate();
				bUpdate = false;
			}
		}

		/// <summary>
		/// Copies the header fields of stklst into the controls while isLoading is true, so the
		/// labour Validating handlers return early. It then clears Modified, optionally reloads the
		/// record, refreshes the image and text tabs, binds the list view, fills it and
		/// recalculates the totals. BForce adds the stklst.Load call.
		/// </summary>
		private void Reload(bool BForce)
		{
			isLoading = true;
			ztbNummer.Text = stklst.SL_Nummer;
			zdpDate.ZephirValue = stklst.SL_Datum;
			ztbBezeichnung.Text = stklst.SL_Bezeichnung;
			ztbBemerkung.Text = stklst.SL_Bemerkung;
			// The import option enum is compared with each radio button's Tag as a decimal string.
			// The first match is checked and the loop stops; if no Tag matches, no button changes.
			string sImportOption = ((int)stklst.SL_ImportOptionen).ToString();
			foreach (Control c in gbPosInfo.Controls)
			{
				if (c is System.Windows.Forms.RadioButton)
				{
					System.Windows.Forms.RadioButton rb = (c as System.Windows.Forms.RadioButton);
					if (rb.Tag.Equals(sImportOption))
					{
						rb.Checked = true;
						break;
					}
				}
			}
			zcbObjektInfo.Checked = stklst.SL_ImportObjekte != 0;
			kostenstellePicker.KostenstelleID = stklst.SL_KostenstelleID;
			kostenträgerPicker.KostenstelleID = stklst.SL_KostenträgerID;
			if (stklst.SL_GruppeID == 0)
			{
				_ = (int)(EnumWrapper)KategorienTyp.StuecklistenKategorien;
			}
			steuerschlüsselPicker1.StSchlID = stklst.SL_StSchl_VK;
			zcbPreisliste.SelectedIndex = stklst.SL_PreislisteID;
			dtbLohnkostensatz.Value = stklst.SL_Lohnkostensatz;
			// Captured before the optional Load, so the image refresh below depends on the tag
			// value as it was before reloading.
			bool bImageInDBExists = stklst.SL_BildTag != 0;
			stklst.Modified = false;
			if (BForce)
			{
				stklst.Load();
			}

			if (bImageInDBExists)
			{
				pictureHolder1.Tag = false; //workaround: Bildrechte müssen neu geladen werden, da der Artikelkommentar nach dem Einlesen der Stückliste eh überschrieben wird.
				// Calls the tab change handler directly with null sender and arguments after
				// pictureHolder1.Tag has been set to false.
				tabControl1_SelectedIndexChanged(null, null);
			}
			mehrsprachenTextTab1.MehrsprachenText = new MehrsprachenText(stklst.SL_LangtextID);
			//Tabcontrol muss auf die Beschreibungs-Seite zurückgesetzt werden, da diese speziell bei Stücklisten der Standard ist.
			mehrsprachenTextTab1.SelectedIndex = 1;

			// The list view receives the stklst reference before Refresh_ListView fills it.
			stücklisteEditLV.SetStückliste(ref stklst);
			Refresh_ListView();
			// Totals are computed only after the list is filled. Because Update_Stückliste raises
			// DatensatzWurdeVerändert when Modified is set, clearing Modified beforehand keeps a
			// fresh load from looking changed, unless Load sets the flag again.
			Update_Stückliste();
			isLoading = false;
		}
		protected override void Schnelldrucken()
		{
			Drucken(true);
		}

		#region SetProtected
		/// <summary>
		/// Sets the Protected state on the radio buttons in gbPosInfo and on the DSZ check boxes,
		/// on the picture holder and on the multilingual text tab. Check boxes are reached directly
		/// in gbDSZ_Pos and one level deep inside a GroupBox or Panel, not deeper.
		/// </summary>
		private void SetProtected(bool BProtect)
		{
			foreach (Control c in gbPosInfo.Controls)
			{
				if (c is ZephirRadioButton)
				{
					(c as ZephirRadioButton).Protected = BProtect;
				}
			}
			foreach (Control c in gbDSZ_Pos.Controls)
			{
				if (c is ZephirCheckBox)
				{
					(c as ZephirCheckBox).Protected = BProtect;
				}
				else if (c is GroupBox || c is Panel)
				{
					foreach (Control c1 in c.Controls)
					{
						if (c1 is ZephirCheckBox)
						{
							(c1 as ZephirCheckBox).Protected = BProtect;
						}
					}
				}
			}
			pictureHolder1.Protected = BProtect;
			mehrsprachenTextTab1.Protected = BProtect;
		}
		#endregion

		#region Speichern
		/// <summary>
		/// Saving runs in a fixed order: a non-empty number, no pending invalid entry, a focus
		/// change that commits the edited position, a second check of the entry, header validation,
		/// and only then the database transaction. Any failed step returns false before the
		/// transaction starts.
		/// </summary>
		protected override bool Speichern()
		{
			if (ztbNummer.Text == "")
			{
				MessageBox.Show(this, Sprachtools.Translate("Geben Sie bitte eine Stücklistennummer an!"), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (eintragVorhanden)
			{
				return false;
			}
			//hier wird die Position validiert. Dies ist nötig, damit die aktuellen Eintragungen
			//zuerst in die DB geschrieben werden.
			stücklisteEditLV.Focus();
			//Nochmal testen, da durch den Focus-Wechsel ggf. der UpdateFocus() ausgelöst wurde und Validierung fehlschlug.
			if (eintragVorhanden)
			{
				return false;
			}
			// beendenFlag is switched off only for validateAllControls and then restored, so
			// errors raised by the form fields during this validation are not intercepted.
			bool sicherung = beendenFlag;
			beendenFlag = false; //Verhindert das Abfangen der Fehler, die von Formularfeldern ausgelöst werden
			bool bGültig = validateAllControls(gbAllgemein);
			beendenFlag = sicherung;
			if (!bGültig)
			{
				return false;
			}
			// The cursor is remembered because the save and image steps may move it. It is
			// restored before Commit.
			int oldCursor = stklst.DataTable.Cursor;
			try
			{
				// The multilingual text, the record save and the image row are written inside one
				// transaction. An ApplicationException rolls all of it back, shows a notification
				// and returns false.
				dbConn.BeginTransaction();
				mehrsprachenTextTab1.Speichern();
				int iMtext = mehrsprachenTextTab1.MehrsprachenText.ID;
				if (stklst.SL_LangtextID != iMtext)
					stklst.SL_LangtextID = iMtext;
				// iNeueStüLi tracks the first saves. It is 0 before a new record's first
				// successful save and becomes 1 afterwards. On the next save it becomes 2 and the
				// date label switches to "Geändert am".
				if (iNeueStüLi == 1)
				{
					stklst.SL_Neu = false;
					lbDatum.Text = Sprachtools.Translate("Geändert am");
					iNeueStüLi = 2;
				}
				stklst.Save();
				if (iNeueStüLi == 0 && !stklst.IsNew)
				{
					isnew = false;
					stklst.SL_Neu = false;
					iNeueStüLi = 1;
				}
				// A pending tag value of 1 without image data is turned into 3, so the branch
				// deletes the image row instead of inserting an empty one.
				if (pictureHolder1.ImageData == null && stklst.SL_BildTag == 1)
					stklst.SL_BildTag = 3;
				// Tag 1 inserts the image row and tag 2 updates it, both ending at 4; tag 3
				// deletes the row and ends at 0. Any other value writes nothing.
				switch (stklst.SL_BildTag)
				{
					case 1:
						dbConn.InsertValues("stklstbild", new Parameter("StklstBildID", stklst.SL_ID),
							new Parameter("blBild", pictureHolder1.ImageData, OdbcType.Image));
						stklst.SL_BildTag = 4;
						break;
					case 2:
						dbConn.UpdateValues("stklstbild", "StklstBildID=" + stklst.SL_ID.ToString(),
							new Parameter("blBild", pictureHolder1.ImageData, OdbcType.Image)
							);
						stklst.SL_BildTag = 4;
						break;
					case 3:
						dbConn.nonquery("DELETE FROM stklstbild WHERE StklstBildID=" + stklst.SL_ID.ToString());
						stklst.SL_BildTag = 0;
						break;
				}
				stklst.DataTable.MoveTo(oldCursor);
				dbConn.Commit();
				if (stklst.Modified)
					stklst.SL_Lock.Modify();
				// Once the record is no longer new, the number field becomes read-only.
				if (!isnew)
					ztbNummer.Protected = true;
				//Eintrag in Historie-Tabelle schreiben:
				Trace.WriteLine("Save", "$HIST");
				// The history entry is written after the commit, still inside the try block.
				stklst.History.Save();
			}
			catch (ApplicationException e)
			{
				dbConn.Rollback();
				ZephirEvents.Notification(e);
				return false;
			}
			// Only the successful path updates the buttons and sets the dialog result to OK.
			UpdateButtons();
			tmpDialogResult = System.Windows.Forms.DialogResult.OK;
			return true;
		}
		#endregion

		#region sucheLetztePosition()
		/// <summary>
		/// Sucht die nächste freie Position in der Stückliste zu der gezeigt wird.
		/// </summary>
		/// <returns>gibt die Nummer der nächsten freien/höchsten Position in der Stückliste zurück</returns>
		public int sucheLetztePosition()
		{
			// Walks all rows from First to EOF and returns the highest Position, or 0 for an empty
			// table. The cursor is left at the end of the table, not restored.
			int letztePosition = 0;
			ZephirDataTable zdt = stklst.DataTable;
			zdt.First();
			while (!zdt.EOF)
			{
				if (stklst.Current.Position > letztePosition)
				{
					letztePosition = stklst.Current.Position;
				}
				zdt.Next();
			}
			return letztePosition;
		}

		#endregion

		/// <summary>
		/// Each DSZ check box stores a bit index as a string in its Tag, and it is checked when
		/// that bit is set in the current position's DSZ value. For example, Tag "3" gives mask 8,
		/// and with DSZ 10 (binary 1010) the box is checked. Boxes nested one level in a GroupBox
		/// or Panel are included.
		/// </summary>
		private void SyncDszControls()
		{
			BitVector32 dsz = new BitVector32(stklst.Current.DSZ);
			foreach (Control c in gbDSZ_Pos.Controls)
			{
				if (c is CheckBox)
				{
					(c as CheckBox).Checked = dsz[(1 << Convert.ToInt32((string)c.Tag))];
				}
				else if (c is GroupBox || c is Panel)
				{
					foreach (Control c1 in c.Controls)
					{
						if (c1 is CheckBox)
						{
							(c1 as CheckBox).Checked = dsz[(1 << Convert.ToInt32((string)c1.Tag))];
						}
					}
				}
			}
		}

		/// <summary>
		/// Counts the rows in stklst_positionen of the given list whose Art is the Stücklisten
		/// type, taking the first column of the single result row.
		/// </summary>
		private int UnterStülis(int Einzufügende_id)
		{
			return Convert.ToInt32(dbConn.getSingleRow_Raw("SELECT COUNT(*) FROM stklst_positionen WHERE StuecklistenID=" + Einzufügende_id.ToString() + " AND Art=" + ((int)PositionsTyp.Stücklisten).ToString())[0]);
		}
		#region Aktualisierung

		/// <summary>
		/// Aktualisiert die Ansichtselemente, die mit der Faktura verbunden sind.
		/// </summary>
		/// <param name="Cursor">der neue Cursor</param>
		private void Update_Faktura(int Cursor)
		{
			// The group box is cleared when Cursor is -1, when MoveTo fails, or when the row is a
			// text position or has a Position of 0 or less.
			if (Cursor != -1 && stklst.DataTable.MoveTo(Cursor))
			{
				//Geklammerte Positionen nicht einbeziehen:
				StücklistenPosition pos1 = stklst.Current;
				if (pos1.Art != PositionsTyp.Text && pos1.Position > 0)
				{
					decimal ArtMenge = pos1.Menge;
					dtbArtikelErtrag.Value = pos1.Ertrag;
					dtbArtikelMenge.Value = ArtMenge;
					dtbArtikelMarge.Value = pos1.Marge;
					// The purchase value shown is the unit EK times the quantity, for example 2.50
					// × 4 = 10.00.
					dtbArtikelEK.Value = pos1.EkPreis * ArtMenge;
				}
				else
				{
					Clean_PositionGroupBox();
					return;
				}
			}
			else
			{
				Clean_PositionGroupBox();
			}
		}

		#region Update_ListView
		/// <summary>
		/// Writes the current values of the selected position into its list item, so at least one
		/// item must be selected. The table cursor is moved to the item's row and is not moved
		/// back.
		/// </summary>
		private void Update_ListView()
		{
			stücklisteEditLV.BeginUpdate();
			//Zu finden über ST-Struct
			ListViewItem lvi = stücklisteEditLV.SelectedItems[0];
			stklst.DataTable.MoveTo(((ST1)lvi.Tag).cursor);
			StücklistenPosition stkp1 = stklst.Current;
			// When the selected item's tag is marked SCNr.Nr, the texts go into the item directly
			// above it.
			if (((ST1)lvi.Tag).scn == SCNr.Nr)
			{
				lvi = stücklisteEditLV.Items[lvi.Index - 1];
			}
			lvi.SubItems[0].Text = stkp1.Position.ToString();
			lvi.SubItems[1].Text = stkp1._KalkulationsSperre;
			lvi.SubItems[2].Text = stkp1._Markiert;
			lvi.SubItems[3].Text = stkp1._DSZ;

			switch (stkp1.Art)
			{
				case PositionsTyp.ArtikelAusStamm:
					lvi.SubItems[4].Text = Sprachtools.TranslateDom(Domain.Artikel, "A");
					break;
				case PositionsTyp.LieferantenArtikel:
					lvi.SubItems[4].Text = Sprachtools.TranslateDom(Domain.Artikel, "K");
					break;
				case PositionsTyp.Stücklisten:
					lvi.SubItems[4].Text = Sprachtools.TranslateDom(Domain.Artikel, "S");
					break;
				case PositionsTyp.Text:
					lvi.SubItems[4].Text = Sprachtools.TranslateDom(Domain.Artikel, "T");
					break;
				case PositionsTyp.Kleinteile:
					lvi.SubItems[4].Text = Sprachtools.Translate("KB");
					break;
				case PositionsTyp.Lohnbearbeitung:
					lvi.SubItems[4].Text = Sprachtools.Translate("LB");
					break;
				default:
					lvi.SubItems[4].Text = "";
					break;
			}
			// Text positions blank the article and price columns, show a quantity of "1" and put
			// their text into the row's label. The label is highlighted only when the position is
			// marked and the item is not selected.
			if (stkp1.Art == PositionsTyp.Text)
			{
				lvi.SubItems[5].Text = "";
				lvi.SubItems[6].Text = "";
				lvi.SubItems[7].Text = "";
				lvi.SubItems[8].Text = "";
				lvi.SubItems[9].Text = "";
				lvi.SubItems[10].Text = "1";
				lvi.SubItems[11].Text = "";
				lvi.SubItems[12].Text = "";
				lvi.SubItems[13].Text = "";
				lvi.SubItems[14].Text = "";
				lvi.SubItems[15].Text = "";
				Label lbl = stücklisteEditLV.FindLabelFromItem(lvi);
				lbl.Text = stkp1.Bezeichnung_mit_Marker;
				if (stkp1.Markiert && !lvi.Selected)
				{
					lbl.BackColor = ZephirColors.SelectionColor_A;
				}
			}
			else
			{
				// An empty article number is shown as "*".
				lvi.SubItems[5].Text = stkp1.Artikelnummer == "" ? "*" : stkp1.Artikelnummer;
				lvi.SubItems[6].Text = stkp1.Bezeichnung;
				lvi.SubItems[7].Text = stkp1.Beschreibung;
				lvi.SubItems[8].Text = stkp1.ZeichnungsNummer;
				lvi.SubItems[9].Text = stkp1.ZeichnungsVersion;
				lvi.SubItems[10].Text = Format.NKSMinAnzeige(stkp1.Menge);
				lvi.SubItems[11].Text = stkp1.Einheit;
				lvi.SubItems[12].Text = Format.NKSMinAnzeige(stkp1.Einzelpreis);
				lvi.SubItems[13].Text = Format.NKSMinAnzeige(stkp1.Rabatt);
				lvi.SubItems[14].Text = Format.NKSMinAnzeige(stkp1.Gesamtpreis);
				lvi.SubItems[15].Text = Format.NKSMinAnzeige(stkp1.SumLohnminuten);
			}
			stücklisteEditLV.EndUpdate();
		}
		#endregion

		/// <summary>
		/// Aktualisiert Outbounds der Lohnbearbeitung
		/// </summary>
		private void Update_Lohnkosten()
		{
			// Net is the price without labour plus the labour sum, for example 100 + 25 = 125.
			// Gross is set only when a tax key is chosen and is rounded with FMath.Round_1c.
			decimal lohnsumme = dtbLohnkostensumme.Value;
			decimal neuNetto = GsPreis_Ohne_Lohnkosten + lohnsumme;
			dtbNetto.Value = neuNetto;
			if (steuerschlüsselPicker1.Steuerschlüssel != null)
			{
				//Brutto wird angezeigt, die DB und der Preis wird aber nur mit Netto gespeichert.
				dtbBrutto.Value = FMath.Round_1c(FMath.NettoSteuernAufschlagen(neuNetto, steuerschlüsselPicker1.Steuerschlüssel.Steuersatz));
			}
		}

		/// <summary>
		/// Aktualisiert den Cursor nach dem Verschieben von Postionen
		/// </summary>
		private void Update_Positionen()
		{
			// After positions have been moved, each item's row is located again by the Position
			// stored in its tag, and the new cursor is written back into the item's Tag.
			for (int ctr = 0; ctr < stücklisteEditLV.Items.Count; ctr++)
			{
				ZephirDataTable zdt = stklst.DataTable;
				ST1 st = (ST1)stücklisteEditLV.Items[ctr].Tag;
				if (zdt.Locate("Position", st.zdr.GetString("Position")))
				{
					st.cursor = zdt.Cursor;
					stücklisteEditLV.Items[ctr].Tag = st;
				}
			}
		}

		/// <summary>
		/// Berechnet und zeigt Stücklistenresultate (Lohnkosten, NP, GP etc.) an
		/// </summary>
		private void Update_Stückliste()
		{
			// Sums labour minutes, net, yield, purchase value and list value over the rows with a
			// Position greater than 0 and one of the five priced types, so text positions are left
			// out. The cursor is saved and restored around the scan.
			int old_Cursor = stklst.DataTable.Cursor;
			decimal lohnminuten = 0, nprs = 0;
			decimal gsPreise = 0;
			decimal artikelertrag = 0, artikelek = 0;
			decimal artikelvp = 0;
			stklst.DataTable.First();
			while (!stklst.DataTable.EOF)
			{
				stklstpos = stklst.Current;
				if (stklstpos.Position > 0)
				{
					if (stklstpos.Art == PositionsTyp.ArtikelAusStamm || stklstpos.Art == PositionsTyp.Stücklisten || stklstpos.Art == PositionsTyp.Kleinteile
						|| stklstpos.Art == PositionsTyp.LieferantenArtikel || stklstpos.Art == PositionsTyp.Lohnbearbeitung)
					{
						lohnminuten = lohnminuten + stklstpos.SumLohnminuten;
						nprs = nprs + stklstpos.Gesamtpreis;
						artikelertrag = artikelertrag + stklstpos.Ertrag;
						// Prices are per MengeProPreis units, so EK 12 per 100 units with a
						// quantity of 50 adds 12 / 100 × 50 = 6.
						artikelek = artikelek + stklstpos.EkPreis / stklstpos.MengeProPreis * stklstpos.Menge;
						artikelvp = artikelvp + stklstpos.Einzelpreis / stklstpos.MengeProPreis * stklstpos.Menge;
					}
				}
				stklst.DataTable.Next();
			}

			// Record fields are assigned only when the new sum differs from the stored value.
			if (stklst.SL_LohnminutenSumme != lohnminuten) stklst.SL_LohnminutenSumme = lohnminuten;
			dtbSumLohnminuten.Value = lohnminuten;
			// Labour minutes are converted to hours at the labour rate: 90 minutes at a rate of 40
			// give 60.
			decimal LK = lohnminuten * stklst.SL_Lohnkostensatz / 60;
			dtbLohnkostensumme.Value = LK;
			if (stklst.SL_Netto != nprs) stklst.SL_Netto = nprs;
			if (stklst.SL_EkPreis != artikelek) stklst.SL_EkPreis = artikelek;
			dtbEK.Value = artikelek;
			dtbErtrag.Value = artikelertrag;
			GsPreis_Ohne_Lohnkosten = nprs;
			decimal tmpGsPreis = nprs + LK;
			// Margin is (net plus labour minus EK) divided by (net plus labour), times 100. A
			// total of 160 with an EK of 120 gives 25, and a total of 0 gives 0 instead of a
			// division.
			dtbMarge.Value = tmpGsPreis == 0 ? 0 : (tmpGsPreis - artikelek) / tmpGsPreis * 100;
			dtbNetto.Value = tmpGsPreis;
			dtbGsRabatt.Value = Stückliste.sCalcRabatt(artikelvp, 1, nprs, 1);
			if (steuerschlüsselPicker1.Steuerschlüssel != null)
			{
				//Brutto wird angezeigt, die DB und der Preis wird aber nur mit Netto gespeichert.
				dtbBrutto.Value = FMath.Round_1c(FMath.NettoSteuernAufschlagen(tmpGsPreis, steuerschlüsselPicker1.Steuerschlüssel.Steuersatz));
			}
			stklst.DataTable.MoveTo(old_Cursor);
			Clean_PositionGroupBox();
			if (stklst.Modified) DatensatzWurdeVerändert();
		}
		#endregion

		/// <summary>
		/// Save is enabled whenever the record is modified. Discard also needs the save not to be
		/// forced and the record not to be new. Outside edit mode, delete, copy, edit and
		/// recalculate are disabled last, which overrides the delete setting for new records.
		/// </summary>
		protected override void UpdateButtons()
		{
			if (stklst.Modified)
			{
				tsSpeichern.Enabled = true;
				tsVerwerfen.Enabled = !bForceSave && !isnew;
			}
			else
			{
				tsSpeichern.Enabled = false;
				tsVerwerfen.Enabled = false;
			}
			tsImport.Enabled = (stklst.Modified || !stklst.IsNew) && !isprotected;
			if (isnew) tsLöschen.Enabled = true;
			if (!editiermodus)
			{
				tsLöschen.Enabled = false;
				tsKopieren.Enabled = false;
				tsBearbeiten.Enabled = false;
				tsNeuberechnen.Enabled = false;
			}
		}

		/// <summary>
		/// Überprüft rekursiv eine UserControl und seine Kinder, ob eine der IValidatableControls true zurückgibt
		/// </summary>
		/// <param name="C">BaseControl</param>
		/// <returns>true wenn alle Controls den Test bestehen, andernfalls false</returns>
		private bool validateAllControls(Control C)
		{
			// Depth first: each IValidatableControl is validated before its children, and the
			// first failure stops the walk with false. A control without children yields true.
			foreach (Control cTrl in C.Controls)
			{
				if (cTrl is IValidatableControl)
				{
					if (!((IValidatableControl)cTrl).ValidateAndAcceptChanges()) return false;
				}
				if (!validateAllControls(cTrl)) return false;
			}
			return true;
		}

		/// <summary>
		/// Überprüft rekursiv eine UserControl und seine Kinder, ob eine der IValidatableControls true zurückgibt
		/// </summary>
		/// <param name="C">BaseControl</param>
		/// <returns>true, wenn eine Control mit Fokus gefunden wurde, sonst false</returns>
		private bool validateFocus(Control C)
		{
			// Depth first, it stores the first focused IValidatableControl in merkeControlFocus
			// and stops there.
			foreach (Control cTrl in C.Controls)
			{
				if (cTrl is IValidatableControl && cTrl.Focused)
				{
					merkeControlFocus = cTrl;
					return true;
				}
				if (validateFocus(cTrl))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A new record is deleted and an existing one rejected, and the pending history entry is
		/// rejected as well. While closing, an existing record gets its name, net and labour cost
		/// read back from stuecklisten; otherwise the list view is cleared.
		/// </summary>
		protected override void Verwerfen()
		{
			if (isnew) stklst.Delete();
			else stklst.Reject();
			//Eintrag in Historie-Tabelle zurückweisen:
			Trace.WriteLine("Reject", "$HIST");
			stklst.History.Reject();
			if (beendenFlag)
			{
				if (!isnew)
				{
					stklst.Modified = false;
					IList l = dbConn.getSingleRow_Raw("SELECT aBezeichnung,fpNetto,fpGesamtlohnkosten FROM stuecklisten" +
						" WHERE StuecklistenID=" + stklst.SL_ID.ToString());
					if (l != null && l.Count > 0)
					{
						stklst.SL_Bezeichnung = (string)l[0];
						stklst.SL_Netto = (decimal)l[1];
						stklst.SL_GsLohnkosten = (decimal)l[2];
						stklst.Modified = false;
					}
				}
			}
			else
			{
				stücklisteEditLV.CleanListView();
				UpdateButtons();
			}
		}

		/// <summary>
		/// Behandelt den Shift+Tab-Hotkey: Wenn der Fokus auf der StücklistenEditLV liegt, wird der Cursor eine
		/// Position nach oben bewegt.
		/// </summary>
		protected override bool Voriger()
		{
			// Returns true only when the key was handled by moving the selection up.
			if (stücklisteEditLV.Focused)
			{
				stücklisteEditLV.SelectPrevItem();
				return true;
			}
			return false;
		}
		#region Eventhandler

		/// <summary>
		/// Applies the entered discount to every position without a calculation lock and then
		/// resets the field to 0. Totals, the rebuilt list, the selection, the modified state and
		/// the history entry are updated only if at least one total price actually changed.
		/// </summary>
		private void btRabattAnwenden_Click(object sender, EventArgs e)
		{
			//Zu selektierenden Eintrag nach Operation ermitteln
			int selectedIndex = -1;
			// The selected index is remembered first because CleanListView and Refresh_ListView
			// rebuild the items.
			if (stücklisteEditLV.SelectedIndices.Count > 0) selectedIndex = stücklisteEditLV.SelectedIndices[0];

			bool BModified = false;

			//alle GS-Preise berechnen und in die Stückliste schreiben
			decimal artRabatt = dtbRabatt.Value;
			dtbRabatt.Value = 0;
			decimal NeuGsPreis;
			foreach (StücklistenPosition stkp in stklst)
			{
				if (!stkp.KalkulationsSperre)
				{
					NeuGsPreis = Stückliste.sCalcGsPreis(stkp.Einzelpreis, stkp.MengeProPreis, stkp.Menge, artRabatt);
					if (NeuGsPreis != stkp.Gesamtpreis) { stkp.Gesamtpreis = NeuGsPreis; BModified = true; }
				}
			}
			if (BModified)
			{
				//Artikel wurde also geändert!!
				Update_Stückliste();
				//Fakturaanzeigen aktualisieren:
				stücklisteEditLV.CleanListView();
				Refresh_ListView();
				//gibt es generell eine Selektion?
				if (selectedIndex != -1)
				{
					ListViewItem lvi = stücklisteEditLV.Items[selectedIndex];
					lvi.Selected = true;
					Update_Faktura(((ST1)lvi.Tag).cursor);

				}
				else if (stücklisteEditLV.SelectedIndices.Count > 0)
				{
					stücklisteEditLV.SelectedItems[0].Selected = false;
				}
				stklst.SetModified();
				UpdateButtons();
				// The logged discount is formatted with three decimals.
				stklst.History.LogUpdate(artRabatt.ToString("N3") + Sprachtools.Translate("% Rabatt auf alle Positionen, Gesamtpreis"), false);
			}
		}

		/// <summary>
		/// The method flips the box itself instead of relying on the click, so the F11 key path can
		/// call it with null arguments. It does nothing without a current row or for a text
		/// position, and it needs a selected item.
		/// </summary>
		private void cbCalcLock_Click(object sender, EventArgs e)
		{
			if (stklst.DataTable.Cursor != -1 && stklst.Current.Art != PositionsTyp.Text)
			{
				CheckBox cb = cbCalcLock; cb.Checked = !cb.Checked;
				stklst.Current.KalkulationsSperre = cbCalcLock.Checked;
				ListViewItem lvi = stücklisteEditLV.SelectedItems[0];
				if (((ST1)lvi.Tag).scn == SCNr.Nr)
				{
					lvi = stücklisteEditLV.Items[lvi.Index - 1];
				}
				lvi.SubItems[1].Text = cbCalcLock.Checked ? "*" : "";
				DatensatzWurdeVerändert();
			}
		}

		/// <summary>
		/// Toggles the mark the same way as the calculation lock, also recolouring the row. It
		/// applies to text positions too.
		/// </summary>
		private void cbSelect_Click(object sender, EventArgs e)
		{
			if (stklst.DataTable.Cursor != -1)
			{
				CheckBox cb = cbSelect; cb.Checked = !cb.Checked;
				stklst.Current.Markiert = cbSelect.Checked;
				ListViewItem lvi = stücklisteEditLV.SelectedItems[0];
				if (((ST1)lvi.Tag).scn == SCNr.Nr)
				{
					lvi = stücklisteEditLV.Items[lvi.Index - 1];
				}
				lvi.BackColor = stklst.Current.Markiert ? ZephirColors.SelectionColor_A : ZephirColors.DefaultBackColor;
				lvi.SubItems[2].Text = cbSelect.Checked ? "*" : "";
				DatensatzWurdeVerändert();
			}
		}

		/// <summary>
		/// Shared handler for the DSZ check boxes: the Tag gives the bit index, so Tag "2" sets or
		/// clears mask 4 in stklstpos.DSZ, and the list row is then redrawn.
		/// </summary>
		private void checkBox36_Click(object sender, EventArgs e)
		{
			CheckBox cb = (CheckBox)sender;
			BitVector32 ddsz = new BitVector32(stklstpos.DSZ);
			int bittofill = 1 << Convert.ToInt32((string)cb.Tag);
			ddsz[bittofill] = cb.Checked;
			stklstpos.DSZ = ddsz.Data;
			Update_ListView();
			DatensatzWurdeVerändert();
		}

		private void cmiArtikel_Click(object sender, EventArgs e)
		{
			miArtikel_Click(sender, e);
		}

		private void cmiKatalogartikel_Click(object sender, EventArgs e)
		{
			miKatalogartikel_Click(sender, e);
		}

		private void cmiPositionBearbeiten_Click(object sender, EventArgs e)
		{
			Bearbeiten();
		}

		private void cmiPositionLöschen_Click(object sender, EventArgs e)
		{
			Löschen();
		}

		private void cmiPositionKopieren_Click(object sender, EventArgs e)
		{
			EintragKopieren();
		}

		private void cmiStückliste_Click(object sender, EventArgs e)
		{
			miStückliste_Click(sender, e);
		}

		private void cmiText_Click(object sender, EventArgs e)
		{
			miText_Click(sender, e);
		}

		/// <summary>
		/// The insert entries depend only on the protection state; the position entries also need a
		/// selected item.
		/// </summary>
		private void cmRechteMaustaste_Popup(object sender, EventArgs e)
		{
			if (stücklisteEditLV.Protected)
			{
				cmiArtikel.Enabled = false;
				cmiKatalogartikel.Enabled = false;
				cmiStückliste.Enabled = false;
				cmiText.Enabled = false;
			}
			else
			{
				cmiArtikel.Enabled = true;
				cmiKatalogartikel.Enabled = true;
				cmiStückliste.Enabled = true;
				cmiText.Enabled = true;
			}
			if (stücklisteEditLV.SelectedIndices.Count == 0 || stücklisteEditLV.Protected)
			{
				cmiPositionLöschen.Enabled = false;
				cmiPositionBearbeiten.Enabled = false;
				cmiPositionKopieren.Enabled = false;
			}
			else
			{
				cmiPositionLöschen.Enabled = true;
				cmiPositionBearbeiten.Enabled = true;
				cmiPositionKopieren.Enabled = true;
			}
		}

		/// <summary>
		/// Skipped while loading. A new labour rate recomputes the labour sum rounded to two
		/// decimals: a rate of 45 with 80 minutes gives 45 × 80 / 60 = 60.00.
		/// </summary>
		private void dtbLohnkostensatz_Validating(object sender, CancelEventArgs e)
		{
			if (isLoading) return;
			decimal temp = dtbLohnkostensatz.Value;
			if (stklst.SL_Lohnkostensatz != temp)
			{
				stklst.SL_Lohnkostensatz = temp;
				decimal LK = Math.Round(temp * (dtbSumLohnminuten.Value / 60), 2);
				if (LK != dtbLohnkostensumme.Value)
				{
					//recalc Lohnkostensumme:
					dtbLohnkostensumme.Value = LK;
					stklst.SL_GsLohnkosten = LK;
				}
				Update_Lohnkosten();
				stklst.SetModified();
				UpdateButtons();
			}
		}

		/// <summary>
		/// This is the inverse of the rate handler: a new labour sum sets the rate to sum /
		/// (minutes / 60), rounded to two decimals, so 60 with 80 minutes gives 45.00. With 0
		/// minutes the rate is left unchanged.
		/// </summary>
		private void dtbLohnkostensumme_Validating(object sender, CancelEventArgs e)
		{
			if (isLoading) return;
			decimal temp = dtbLohnkostensumme.Value;
			if (stklst.SL_GsLohnkosten != temp)
			{
				stklst.SL_GsLohnkosten = temp;
				if (dtbSumLohnminuten.Value != 0)
				{
					decimal newlks = Math.Round(temp / (dtbSumLohnminuten.Value / 60), 2);

					if (dtbLohnkostensatz.Value != newlks)
					{
						//recalc LKS:
						dtbLohnkostensatz.Value = newlks;
						stklst.SL_Lohnkostensatz = newlks;
					}
				}
				Update_Lohnkosten();
				stklst.SetModified();
				UpdateButtons();
			}
		}

		/// <summary>
		/// Reports the closed form with the name of the last category in the list, or an empty
		/// string when there are no categories.
		/// </summary>
		private void Edit_Form_Closed(object sender, EventArgs e)
		{
			if (stklst != null && stklst.Editiermodus) stklst.LeaveEditmode();
			if (ucStücklistenKategorien.KategorienListe == null || ucStücklistenKategorien.KategorienListe.Items == null || ucStücklistenKategorien.KategorienListe.Items.Count == 0)
				OnCloseNotification(new XEventArgs(stklst, ""));
			else
			{
				//Da es auch Oberkategorien gibt, wird die letzte Kategorie der Liste verwendet.
				System.Collections.ArrayList umkob = ucStücklistenKategorien.KategorienListe.Items;
				OnCloseNotification(new XEventArgs(stklst, ((WindowsControlLibrary.KategorienControls.Kategorie)umkob[umkob.Count - 1]).Bezeichnung));
			}
		}

		/// <summary>
		/// Focusing the list first commits the edited position. An existing record with forced save
		/// is saved without asking; otherwise a modified record prompts the user, and a false
		/// answer cancels closing and clears beendenFlag.
		/// </summary>
		private void Edit_Form_Closing(object sender, CancelEventArgs e)
		{
			stücklisteEditLV.Focus();
			if (!isnew && bForceSave)
			{
				Speichern();
			}
			else if (stklst.Modified)
			{
				if (!Speicherabfrage())
				{
					e.Cancel = true;
					beendenFlag = false;
					return;
				}
				else if (stklst.Modified)
					stklst.Reject();
			}
			if (!isnew && stklst.Editiermodus) stklst.LeaveEditmode();
			DialogResult = tmpDialogResult;
			// The extended article setting is stored only when it changed during the session.
			if (bOldEdArtExt != bEditArtikelErweitert) user.SetIntValue(GetType(), "ArtikelExtended", bEditArtikelErweitert);
		}

		/// <summary>
		/// Ignored without a selected item. F11 toggles checkBox31 and runs the DSZ handler when
		/// that box is enabled, otherwise it toggles the calculation lock; F12 toggles the mark.
		/// </summary>
		private void Edit_Form_KeyDown(object sender, KeyEventArgs e)
		{
			if (stücklisteEditLV.SelectedItems.Count == 0) return;
			switch (e.KeyData)
			{
				case Keys.F11:
					if (checkBox31.Enabled)
					{
						CheckBox cb = checkBox31; cb.Checked = !cb.Checked;
						checkBox36_Click(checkBox31, null);
					}
					else
					{
						cbCalcLock_Click(null, null);
					}
					break;
				case Keys.F12:
					cbSelect_Click(null, null);
					break;
			}
		}

		private void Edit_Form_Load(object sender, EventArgs e)
		{
			if (isnew) ztbNummer.Select();
		}

		private void kostenstellePicker_AuswahlGeändert(object sender, EventArgs e)
		{
			if (stklst.SL_KostenstelleID != kostenstellePicker.KostenstelleID)
				stklst.SL_KostenstelleID = kostenstellePicker.KostenstelleID;
		}

		private void kostenträgerPicker_AuswahlGeändert(object sender, EventArgs e)
		{
			if (stklst.SL_KostenträgerID != kostenträgerPicker.KostenstelleID)
				stklst.SL_KostenträgerID = kostenträgerPicker.KostenstelleID;
		}

		private void mehrsprachenTextTab1_ContentChanged(object sender, EventArgs e)
		{
			// Only the first content change marks the record as changed.
			if (!Datensatz.Modified) DatensatzWurdeVerändert();
		}

		private void menuItem1_Click(object sender, EventArgs e)
		{
			Neu();
		}

		/// <summary>
		/// Creates a position of the type kept in newtype. Types other than the four listed do
		/// nothing.
		/// </summary>
		private void menuItem2_Click(object sender, EventArgs e)
		{
			switch (newtype)
			{
				case PositionsTyp.ArtikelAusStamm:
					Neuer_Artikel(true);
					break;
				case PositionsTyp.LieferantenArtikel:
					Neuer_Lieferantenartikel(true);
					break;
				case PositionsTyp.Stücklisten:
					Neue_Stückliste(true);
					break;
				case PositionsTyp.Text:
					Neuer_Text(true);
					break;
			}
		}
		#endregion
	} 
	#endregion

}
