/*
 * Adapts the document edit form to the loaded document, keeps its toolbar and menu states current,
 * loads a document into the controls, and writes the controls back to save it. Laden stores the
 * document in the shared field beleg, sets the title, fills the mask and asks for edit mode, then
 * calls UpdateButtons. Speichern checks the supplier's order block, then calls WerteÜbernehmen and
 * beleg.Save, then refreshes the buttons and the title. MaskeAnpassen and Editiermodus both end in
 * ProtectControls, which locks the total and calculation panels again. The form-level flags
 * editiermodus, vorbeleg, ueberfuehrt, uebernehmen, ändereGP and isLoading carry state between
 * these calls.
 */
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Windows.Forms;
using CallaTia;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary.Base;
using WährungsModul;
using FiBuModul;
using GeschäftspartnerModul;
using WindowsControlLibrary.Benutzerverwaltung;
using Stammdaten;
using LagerModul;
using ProjektModul;
using BelegeModul;
using PersonalModul;
using FormularModul;
using ProvisionsgruppenModul;
using WindowsControlLibrary.SpecialControls;

namespace BelegeModul
{
	/// <summary>
	/// Summary description for Belegeditformular.
	/// </summary>
	public partial class BelegEditFormularBase : ZephirBaseForm
	{
		/// <summary>
		/// Die Masken für einen bestätigte Auftrag müssen angepasst werden, 
		/// da die Bedeutung der Felder anders ist.
		/// </summary>
		private void MaskeAnpassen()
		{
			BelegnummernEingabeAnpassen();
			// If the sales calculation licence count is below one, or that licence is locked, the
			// probability and offer-status fields are protected and also get ProtectedSperre.
			if (Lizenzen.GetLicenseCount(LizenzTyp.KalkulationVerkauf) < 1 || Lizenzen.GetLicenseLock(LizenzTyp.KalkulationVerkauf))
			{
				tbAuftragswahrscheinlichkeit.Protected = true;
				tbAuftragswahrscheinlichkeit.ProtectedSperre = true;
				cobAngebotsstatus.Protected = true;
				cobAngebotsstatus.ProtectedSperre = true;
			}
			if (beleg.FakturawerteGeschützt)
			{
				// The field editiermodus is saved and restored around Editiermodus(false), so the
				// controls are locked while the remembered edit state stays as it was. The two
				// print-setting groups are then made editable again.
				bool tempEditiermodus = editiermodus;
				
				Editiermodus(false);
				editiermodus = tempEditiermodus;

				SetEditable(grpDruckEinstellungen, true);
				SetEditable(grpBelegdruckEinstellungen, true);
			}
			else
			{
				Editiermodus(true);
			}
			
			// For an unprotected document, an archived one unlocks only the archive box, and a
			// closed one unlocks both boxes only in edit mode. Otherwise positions may be dropped.
			// For archived or closed documents AllowDropPos is left unchanged here.
			if (!beleg.Geschützt)
			{
				if (beleg.Archiv)
				{
					cbArchiv.Protected = false;
				}
				else if (beleg.Abgeschlossen)
				{
					if (editiermodus)
					{
						cbArchiv.Protected = false;
						cbAbgeschlossen.Protected = false;
					}
				}
				else
					AllowDropPos = true;
			}
			else
			{
				AllowDropPos = false;
			}
			lbFällig.Text = beleg.FälligkeitsDatumBez;
			lbGeschäftspartner.Text = beleg.GeschäftspartnerBez;
			if (BelegTypen.IsHauptbeleg(beleg.BelegTyp))
			{
				lvLieferanschriften.ItemLöschen += new ListViewEditEventHandler(lvLieferanschriften_ItemLöschen);
				lvLieferanschriften.ItemHinzufügen += new ListViewEditEventHandler(lvLieferanschriften_ItemHinzufügen);
			}
			// Document types are flag combinations compared with ==, so a branch matches only that
			// exact combination. For example, Auftrag|Beleg shows the probability group, and
			// Auftrag|Bestellung does not.
			gbAuftragswarscheinlichkeit.Visible = (beleg.BelegTyp == (BelegTyp.Auftrag | BelegTyp.Beleg));
			gbProformaBetrag.Visible = BelegTypen.IsProformarechnung(beleg.BelegTyp);
			grpAllgemein.Text = BelegTypenEnum.GetByID(beleg.BelegTyp).Bezeichnung;
			if (beleg.BelegTyp == (BelegTyp.Auftrag | BelegTyp.Beleg) || beleg.BelegTyp == (BelegTyp.Auftrag | BelegTyp.Bestellung))
			{
				cbRechnungErhalten.Visible = false;
				cbWareErhalten.Visible = false;
				cbBezahlt.Visible = false;
				cbVerbucht.Visible = false;
				cbDATEVausgelagert.Visible = false;
			}
			// Together with the block above, order types lose all five status boxes. Invoice-type
			// documents, delivery notes and goods receipts keep paid, booked and DATEV. All other
			// types keep invoice-received and goods-received.
			if (BelegTypen.IsRechnungsbeleg(beleg.BelegTyp) || beleg.BelegTyp == (BelegTyp.Beleg | BelegTyp.Lieferschein) || beleg.BelegTyp == (BelegTyp.Bestellung | BelegTyp.Wareneingang))
			{
				cbRechnungErhalten.Visible = false;
				cbWareErhalten.Visible = false;
			}
			else
			{
				cbBezahlt.Visible = false;
				cbVerbucht.Visible = false;
				cbDATEVausgelagert.Visible = false;
			}
			if (beleg.BelegTyp != (BelegTyp.Angebot | BelegTyp.Beleg))
			{
				dateAuftragsbestätigung.Visible = false;
				label48.Visible = false;
			}
			// The second date field changes meaning by type: follow-up for orders, confirmation
			// deadline for offers, and expiry date for contracts. It is hidden for every other
			// type.
			if (beleg.BelegTyp == (BelegTyp.Auftrag | BelegTyp.Beleg) || beleg.BelegTyp == (BelegTyp.Auftrag | BelegTyp.Bestellung))
			{
				laFällig2.Text = Sprachtools.Translate("Wiedervorlage");
				labestFällig.Visible = false;
				datebestFällig.Visible = false;
			}
			else if (beleg.BelegTyp == (BelegTyp.Angebot | BelegTyp.Beleg) || beleg.BelegTyp == (BelegTyp.Angebot | BelegTyp.Bestellung))
			{
				laFällig2.Text = Sprachtools.Translate("AB bis");
				labestFällig.Text = Sprachtools.Translate("bestätigt zum");
			}
			else
			{
				laFällig2.Visible = false;
				dateFällig2.Visible = false;
				// A direct-debit invoice with payment terms shows the confirmed-due date as a
				// protected field with the cash-discount label. Other types of this group hide it.
				if (beleg.BelegTyp == (BelegTyp.Rechnung | BelegTyp.LastschriftEinzugsbeleg) && beleg.Zahlungsbedingung != null)
				{
					datebestFällig.Visible = true;
					datebestFällig.Protected = true;
					labestFällig.Visible = true;
					labestFällig.Text = "Fällig mit Skonto";
				}
				else
				{
					datebestFällig.Visible = false;
					labestFällig.Visible = false;
				}
				if (beleg.BelegTyp == (BelegTyp.Vertrag | BelegTyp.Beleg) || beleg.BelegTyp == (BelegTyp.Vertrag | BelegTyp.Bestellung))
				{
					laFällig2.Text = Sprachtools.Translate("Ablaufdatum");
					laFällig2.Visible = true;
					dateFällig2.Visible = true;
				}
			}
			// For documents that are not main documents, the copy button is taken off the toolbar,
			// not just disabled.
			if (!BelegTypen.IsHauptbeleg(beleg.BelegTyp))
			{
				toolBar.Buttons.Remove(buKopieren);
			}
			// For credit notes the second document number is always protected. For all other types
			// it follows the edit permission.
			if (beleg.BelegTyp == (BelegTyp.Beleg | BelegTyp.Gutschrift))
				tbBelegnummer2.Protected = true;
			else
				tbBelegnummer2.Protected = !PermSet.Edit;
			// These run last so that the fixed protections and button states override the editable
			// states set above.
			ProtectControls();
			UpdateButtons();
		}

		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden),
		 System.ComponentModel.Browsable(false)]
		private bool AllowDropPos
		{
			// The setter writes AllowDrop only when the value changes. An exception is passed to
			// ZephirEvents.Notification instead of being thrown to the caller.
			get { return lvPositionen.AllowDrop; }
			set 
			{
				try
				{
					if (lvPositionen.AllowDrop != value)
						lvPositionen.AllowDrop = value;					
				}
				catch(Exception e)
				{
					ZephirEvents.Notification(e.ToString());
				}
			}
		}

		protected override void Editiermodus(bool editable)
		{
			// Edit mode needs both the request and the edit permission. Editiermodus(true) without
			// permission behaves like Editiermodus(false).
			editable &= PermSet.Edit;
			base.Editiermodus (editable);
			if (editable)
			{
				ProtectControls();
			}
			cbAbgeschlossen.Protected = !editable;
			cbArchiv.Protected = !editable;
		}

		private void ProtectControls()
		{
			// The total, calculation, tax-key and discount panels are locked regardless of edit
			// mode. This also undoes base.Editiermodus(true) for them. For incoming invoices the
			// address and supplier contact are locked as well.
			SetEditable(panelGesamtwerte, false);
			SetEditable(panelKalkulation, false);
			SetEditable(panelSteuerschlüsselwerte, false);
			SetEditable(panelSkonti, false);
			SteuerschlüsselMaskenladen();
			if (beleg.BelegTyp == BelegTyp.Eingangsrechnung)
			{
				ucAnschrift.Protected = true;
				tbLieferantAnsp.Protected = true;
			}
		}
		#region Verkauf
		protected void ShowErträge(bool show)
		{
			lbMarge.Visible = show;
			lbMargePos.Visible = show;
			lbRohgewinn.Visible = show;
			lbRohgewinnPos.Visible = show;
			lbPositionenAusgewählt.Visible = show;
			tbMarge.Visible = show;
			tbMargePos.Visible = show;
			tbRohgewinn.Visible = show;
			tbRohgewinnPos.Visible = show;
			tbPositionenAusgewählt.Visible = show;
		}
		protected void ShowPreisliste(bool show)
		{
			laPreisliste.Visible = show;
			cobPreisliste.Visible = show;
		}
		#endregion
		protected void ShowVertreter(bool show)
		{
			paVertreter.Visible = show;
		}

		public IBeleg Beleg
		{
			get { return beleg; }
		}

		private void AnspVorauswahl(object sender, AnspVorauswahlEventArgs e)
		{
			// The preselection is written into the event args only when one is found. Otherwise
			// e.AnspID keeps its value.
			Ansprechpartner Ansp = BelegeModul.Belege.AnspVorauswahl(beleg.BelegTyp, e.Firma);
			if (Ansp != null)
			{
				e.AnspID = Ansp.ID;
			}
		}
		
		protected override void OnVisibleChanged(System.EventArgs e)
		{
			if (Benutzerverwaltung.User.Current == null)
			{
				// Das Programm wird gerade beendet!
				return;
			}
			// When the form becomes visible and the partner control is editable, focus goes there
			// first.
			if (this.Visible && !ucGeschäftspartner.Protected)
			{
				ucGeschäftspartner.Focus();
			}	
			// The early return above also skips the base call, so VisibleChanged is not raised
			// while no user is logged in.
			base.OnVisibleChanged (e);
		}

		protected override void UpdateButtons()
		{
			// While löschen is set, only the predecessor-document states further down are updated.
			if (!löschen)
			{
				buNeu.Enabled = editiermodus && PermSet.Edit;
				if (!BelegTypen.IsHauptbeleg(beleg.BelegTyp))
				{
					miKatalogartikel.Visible = false;
					miStückliste.Visible = false;
					miArtikel.Visible = false;
					miBeistellung.Visible = false;
				}

				// The second block below runs after this one and can override it. For example,
				// with unprotected faktura values, editiermodus true and the record's own edit
				// mode false, this block enables the menu items and the next one disables them
				// again.
				if (Beleg.FakturawerteGeschützt || !PermSet.Edit)
				{
					ContextMenuItemsEnabledSetzen(false);
					buÜbernehmen.Enabled = false;
				}
				else if (editiermodus)
				{
					ContextMenuItemsEnabledSetzen(true);
					buÜbernehmen.Enabled = true;
				}
				if (!((ILockableDatensatz)Beleg).Editiermodus || !PermSet.Edit)
				{
					ContextMenuItemsEnabledSetzen(false);
					miFormatPosition.Enabled = false;
					miText.Enabled = false;
					buÜbernehmen.Enabled = false;
				}
				else if (!Beleg.FakturawerteGeschützt)
				{
					miText.Enabled = true;
					miFormatPosition.Enabled = true;
					ContextMenuItemsEnabledSetzen(true);
					buÜbernehmen.Enabled = PermSet.Edit;
				}
				// Deleting is allowed for text positions even when faktura values are protected.
				// Copying is enabled exactly when deleting is.
				buLöschen.Enabled = (PermSet.Edit && editiermodus && AusgewähltePosition != null
					&& (!Beleg.FakturawerteGeschützt || AusgewähltePosition is ITextPosition));
				buKopieren.Enabled = buLöschen.Enabled;

				// Save and discard are enabled only for modified or new documents, and only with
				// edit permission.
				buVerwerfen.Enabled = buSpeichern.Enabled = (beleg.Modified || beleg.IsNew) && PermSet.Edit;
				buBearbeiten.Enabled = (AusgewähltePosition != null && PermSet.Edit);
				// Inserting staggered prices needs a selected article position with a valid
				// article ID. The item and its separator are shown only for the two order types.
				miStaffelnEinfügen.Enabled = PermSet.Edit && !Beleg.FakturawerteGeschützt && AusgewählteArtikelPosition != null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(AusgewählteArtikelPosition.ArtikelID);
				miStaffelnEinfügenSeparator.Visible = miStaffelnEinfügen.Visible =
					(beleg.BelegTyp == (BelegTyp.Auftrag | BelegTyp.Beleg) || beleg.BelegTyp == (BelegTyp.Auftrag | BelegTyp.Bestellung));


				miDatensatzÄnderungen.Enabled = PermSet.Edit;

				miGAEBXML.Enabled = (beleg.GeschäftspartnerID > 2);

			}
			// vorbeleg is set if any article position has a predecessor. It is reset at the end so
			// the next call starts from false.
			foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
			{
				if (pos.VorgängerPosition != null)
					vorbeleg = true;
			}		
			if (vorbeleg && beleg.Positionen.Count != 0)
			{
				buVorbelege.Enabled = true;
				miVorbelege.Enabled = true;
				miVorbelegeKontextmenü.Enabled = true;
			}
			else
			{
				buVorbelege.Enabled = false;
				miVorbelege.Enabled = false;
				// Without predecessors, the context menu entry still stays enabled as long as the
				// document has positions.
				if (beleg.Positionen.Count > 0)
					miVorbelegeKontextmenü.Enabled = true;
				else
					miVorbelegeKontextmenü.Enabled = false;
			}	

			vorbeleg = false;

		}


        /// <summary>
		/// Gibt die Position, die im ListView ausgewählt ist, oder null, wenn keine Position ausgewählt ist
		/// </summary>
		private IPosition AusgewähltePosition
		{
			get
			{
				// Only the first selected item counts. A Tag that is not an IPosition also yields
				// null because of the as cast.
				if (lvPositionen.SelectedIndices.Count == 0)
					return null;
				else 
					return (lvPositionen.Items[lvPositionen.SelectedIndices[0]]).Tag as IPosition;
			}
		}

		/// <summary>
		/// Gibt die Position, die im ListView ausgewählt ist, oder null, wenn keine Position ausgewählt ist
		/// </summary>
		private IArtikelPosition AusgewählteArtikelPosition
		{
			get
			{
				if (lvPositionen.SelectedIndices.Count == 0)
					return null;
				else 
					return (lvPositionen.Items[lvPositionen.SelectedIndices[0]]).Tag as IArtikelPosition;
			}
		}

		/// <summary>
		/// With no selection, new positions are appended, so 5 positions give index 5. Otherwise
		/// the new position goes before the selected row, which assumes the list rows are in the
		/// same order as beleg.Positionen.
		/// </summary>
		private int GetEinfügeIndex()
		{
			if (lvPositionen.SelectedIndices.Count == 0)
				return beleg.Positionen.Count;
			else
				return lvPositionen.SelectedIndices[0];
		}

		protected override IDatensatz Datensatz
		{
			get { return beleg; }
		}

		protected override void Verwerfen()
		{
			// Pending changes are rejected first, then the document is reread and the mask
			// refilled, so the controls show the stored state.
			beleg.Reject();
			beleg.Load();
			MaskenLaden();
			UpdateButtons();
		}

		public void Make_n_Set_WindowTitle()
		{
			if (this.beleg != null)
			{
				this.Text = MakeWindowTitle(this.beleg);
			}
		}
		
		protected virtual string MakeWindowTitle(IBeleg beleg)
		{
			string result;
			if (beleg.BelegTyp == (BelegTyp.Datev | BelegTyp.Lastschrift))
			{
				// A Datev direct debit with a positive type key uses the key number as its title.
				// All other documents use the type's name.
				if (beleg.TypSchlüssel>0)
					result = beleg.TypSchlüssel.ToString();
				else
					result = BelegTypenEnum.GetByID(beleg.BelegTyp).Bezeichnung;
			}
			else
			{
				result = BelegTypenEnum.GetByID(beleg.BelegTyp).Bezeichnung;
			}
			// The number follows after " #"; number 1001 gives "<type name> #1001". A currency
			// suffix is added when the document currency differs from the client's currency.
			result += " #" + beleg.BelegNummer;

			if (beleg.Währung.ID != Benutzerverwaltung.User.Current.Mandant.WährungID)
				result += " - Anzeige in " + WährungAnzeige;
			return result;
		}
		
		public void Laden(IBeleg beleg)
		{
			isLoading = true;

			this.beleg = beleg;
			this.Text = MakeWindowTitle(beleg);

			// The combo cache flag is switched on only while the mask is filled. In finally it is
			// restored to its previous value, not simply turned off.
			bool OldWert = EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey;
			try
			{
				EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey = true;
				// The document is reread only when its row-lock version has changed.
				if (beleg.RowLockerVersionChanged)
					beleg.Load();
				MaskenLaden();
			}
			finally
			{
				EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey = OldWert;
			}

			try
			{
				// If QueryEditmode throws an ApplicationException, the form falls back to
				// read-only and the message is reported. Otherwise the edit flag is set directly.
				beleg.QueryEditmode();
				editiermodus = true;
			}
			catch (ApplicationException ex)
			{
				Editiermodus(false);
				ZephirEvents.Notification(ex);
			}
			UpdateButtons();

			isLoading = false;
		}

		private bool WerteÜbernehmen()
		{
			// If any control fails validation, nothing is written to the document and the save
			// stops.
			if (!ValidateAllControls(this))
				return false;

			bool OldWert = Währung.CacheDataFromDB_Währung;
			try
			{
				Währung.CacheDataFromDB_Währung = true;

				beleg.BelegDatum = dateBeleg.ZephirValue;
				beleg.Bearbeiter = ucBearbeiter.Mitarbeiter;
				beleg.Betreuer = ucBetreuer.Mitarbeiter;
				beleg.BruttoNetto = (BruttoNetto)cobBruttoNetto.SelectedItem;
				beleg.Notizen = tbBemerkungen.Text;
				beleg.BelegNummer = tbBelegNummer.Value;
				beleg.BelegNummer2 = tbBelegnummer2.Text;

				beleg.Zahlungsart = (FiBuModul.Base.ZahlungsArt)cobZahlungsart.SelectedItem;
				beleg.Fakturahinweis = tbFakturahinweis.Text;
				beleg.BelegRabatt = tbRabatt.Value;
				beleg.LieferantenAnsp = tbLieferantAnsp.Text;
				beleg.Zahlungsbedingung = ucZahlungbedingungen.Zahlungsbedingung;
				// Negative net days throw after the fields above have already been written to
				// beleg. Speichern catches this as an ApplicationException and reports it.
				if (beleg.Zahlungsbedingung != null && beleg.Zahlungsbedingung.NettoTage < 0)
				{
					throw new System.ApplicationException(Sprachtools.Translate("Das Fälligkeitsdatum darf nicht vor dem Belegdatum liegen"));
				}

				beleg.FälligkeitsDatum = dateFällig.ZephirValue;
				beleg.FälligkeitsDatum2 = dateFällig2.ZephirValue;
				beleg.FälligkeitsDatumBestätigt = datebestFällig.ZephirValue;
				beleg.AUbestätigtAm = dateAuftragsbestätigung.ZephirValue;

				// The document holds three tax-key slots, indexes 0 to 2, one per tax-key control.
				beleg.Steuerschlüssel[0] = ucSteuerSchlüssel1.Steuerschlüssel;
				beleg.Steuerschlüssel[1] = ucSteuerSchlüssel2.Steuerschlüssel;
				beleg.Steuerschlüssel[2] = ucSteuerSchlüssel3.Steuerschlüssel;

				beleg.DefaultKostenstelle = ucDefaultKostenstelle.Kostenstelle;
				beleg.DefaultKostenträger = ucDefaultKostenträger.Kostenstelle;
				beleg.DefaultKostenstelle2 = ucDefaultKostenstelle2.Kostenstelle;
				beleg.DefaultKostenträger2 = ucDefaultKostenträger2.Kostenstelle;
				beleg.DefaultKostenstelle3 = ucDefaultKostenstelle3.Kostenstelle;
				beleg.DefaultKostenträger3 = ucDefaultKostenträger3.Kostenstelle;

				beleg.DefaultLagerplatz = ucDefaultLager.Lagerplatz;

				beleg.DefaultVertreter1 = ucVertreter1.Vertreter;
				beleg.DefaultVertreter2 = ucVertreter2.Vertreter;

				beleg.DefaultVertreterAnteil2 = tbVertreterAnteil2.Value;

				beleg.DefaultProjekt = ucProjekt.Projekt;
				beleg.ObjektBezeichnung = tbObjektBez.Text;
				beleg.PreisListe = cobPreisliste.SelectedIndex;
				
				beleg.Chance = tbAuftragswahrscheinlichkeit.Value;
				beleg.Kurs = tbKurs.Value;
				beleg.KursDatum = dateKurs.ZephirValue;
				beleg.Währung = Währung.GetByID(cobWährung.GetSelectedValueDBKey());
				beleg.Abgeschlossen = cbAbgeschlossen.Checked;
				beleg.Archiv = cbArchiv.Checked;
				beleg.Bestätigt = cbBestätigt.Checked;
				beleg.Ausgedruckt = cbAusgedruckt.Checked;
				// Dropping positions is allowed again only while the document is not closed, based
				// on the value just written.
				AllowDropPos = !beleg.Abgeschlossen;

				ArtikelDruckAnsicht debv;
				ArtikelDruckAnsicht debvn;
				ucDruckEinstellungen.GetDruckeinstellungen(out debv, out debvn);
				beleg.DefaultArtikelDruckAnsicht = debv;
				beleg.DefaultArtikelDruckAnsichtVorbeleg = debvn;
				beleg.BelegDruckeinstellungen = (BelegDruckeinstellungen)ucBelegDruckeinstellungen.Flags;

				beleg.KomplettLieferung = cbNurKomplettlieferung.Checked;
				beleg.DirektLieferung = cbDirektlieferung.Checked;
				beleg.Gesamtgewicht = ucGewichtGesamt.WertEinheit;

				// The pro-forma amount is passed through beleg.WertEingeben rather than assigned
				// as entered.
				beleg.ProformarechnungBetrag = beleg.WertEingeben(tbProformabetrag.Value);
				beleg.AngebotsStatusID = cobAngebotsstatus.GetSelectedValueDBKey();
				return true;
			}
			finally
			{
				Währung.CacheDataFromDB_Währung = OldWert;
			}
		}

        public string FakturahinweiseausLV()
        {
            // Each hint gives "column1:\r\ncolumn2 \r\n\r\n". Item ("A","B") yields "A:\r\nB
            // \r\n\r\n", and an empty list yields "". Every item needs at least two subitems.
            string txt = "";
            foreach (ListViewItem item in lvFakturaHinweis.Items)
            {
                txt += item.SubItems[0].Text + ":\r\n" + item.SubItems[1].Text+" \r\n\r\n";
            }


            return txt;
        }
        private bool PositionTesten(IArtikelPosition pos)
		{
			// The row is found by the position's index in beleg.Positionen, so list rows and
			// positions must be in the same order. A failing serial test colours the row light
			// coral and returns false. A passing test restores the window colour.
			ListViewItem _lvPos = lvPositionen.Items[beleg.Positionen.IndexOf(pos)];
			try
			{
				BelegeModul.Belege.SerialTest(pos);
				_lvPos.BackColor = SystemColors.Window;
				return true;
			}
			catch (ZephirIllegalOperationException)
			{
				_lvPos.BackColor = Color.LightCoral;
				return false;
			}
		}
		protected override bool Speichern()
		{
			bool Bestellsperre = false;
			// Without a business partner, there is no order block.
			if ((beleg.Geschäftspartner != null))
			{
				Bestellsperre = beleg.Geschäftspartner.Auftragssperre;
			}

			// An order document for a supplier under an order block is not saved. Converted
			// documents (ueberfuehrt) are exempt. This branch returns false, so callers can tell
			// a blocked save from a successful one.
			if ((this.beleg.BelegTyp == (BelegTyp.Angebot | BelegTyp.Bestellung))
				&& (Bestellsperre == true) && ueberfuehrt == false)
			{
				// The partner and address are cleared only if the partner may be changed and no
				// transfer is running. uebernehmen is reset in every case.
				if (ucGeschäftspartner.GeschäftspartnerÄnderbar && uebernehmen == false)
				{
					ucGeschäftspartner.Geschäftspartner = null;
					tbFirmenbez.Text = "";
					tbLieferantAnsp.Text = "";
					ucAnschrift.tbStraße.Text = "";
					ucAnschrift.tbPostfach.Text = "";
					ucAnschrift.tbPLZ.Text = "";
					ucAnschrift.tbOrt.Text = "";
					ucAnschrift.cobBundesland.Text = "";
					ucAnschrift.cobLand.Text = "Deutschland";
					MessageBox.Show(this, Sprachtools.Translate("Der Lieferant hat eine Bestellsperre! Bitte wählen Sie einen anderen Lieferanten!"));
				}
				uebernehmen = false;
				return false;
			}
			else
			{
				try
				{
					// A validation failure or rejected input returns false before anything is
					// saved.
					if (!WerteÜbernehmen())
						return false;
				
					beleg.Save();
					// After a successful save, a changed partner is reported to Lagerplanung with
					// its company name, or with an empty string when it was removed. The flag is
					// cleared first.
					if (ändereGP)
					{
						ändereGP = false;

						if (ucGeschäftspartner.Geschäftspartner == null)
						{
							Lagerplanung.LieferantGeändert("", beleg.ID);
						}
						else
						{
							Lagerplanung.LieferantGeändert(ucGeschäftspartner.Geschäftspartner.FirmBez1, beleg.ID);
						}
					}
				
					UpdateButtons();
					this.Text = MakeWindowTitle(beleg);
				}
				catch (PositionIncompleteException ex)
				{
					// The incomplete position is selected and focused in the list, so the user
					// sees which row blocked the save.
					ListViewItem pos = lvPositionen.FindByTag(ex.Position);
					pos.Selected = true; pos.Focused = true;
						
					ZephirEvents.Notification(ex);
					return false;
				}
				catch (ApplicationException ex)
				{
					ZephirEvents.Notification(ex);
					return false;
				}
			}
			// ueberfuehrt is cleared only on a successful save. Every return false above leaves it
			// set.
			ueberfuehrt = false;
			return true;
		}

	}
}
