/*
 * Shows a dialog where the user picks a sales document from a search panel and turns its positions
 * into entries for one shipment target position. Selecting a document in the search list calls
 * BelegLaden, which loads the document, fills the read-only header through MaskenLaden and fills
 * the position list. Focusing the position list switches the mode from full transfer to position
 * transfer, and selecting a document switches it back. The transfer toolbar button runs Übernahme,
 * which computes quantities per position and collects them in the list that the caller reads
 * through BelegPosZuSendung3Position. Positions with numbers go through ÜbernehmeMitNummern, which
 * groups them by batch. On success the dialog result becomes OK and the form closes; on failure
 * the list is emptied and a message window is shown.
 */
using WindowsControlLibrary;
using System;
using CallaTia;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WährungsModul;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Base;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Serials;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Pakete;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Änderungsverfolgung;
using DatabaseLibrary.Base;
using WaWi.Belege.Interfaces;
using FenvitoKeyActions = WindowsControlLibrary.Misc.ZephirKeyActions;
using FenvitoTastenBelegung = WindowsControlLibrary.Misc.ZephirTastenBelegung;
using KonsistenzwarnungDlg = BelegeModul.KonsistenzwarnungDlg;




namespace WaWi.Belege.Verkauf
{
	/// <summary>
	/// Dialog built for one target shipment position, which is passed to the constructor and kept
	/// for the whole lifetime of the form.
	/// </summary>
	public class VerladungÜberführungFormular : FenvitoBaseForm3
	{
		/// <summary>
		/// Target position from the constructor; it is passed unchanged into every entry that
		/// Übernahme or ÜbernehmeMitNummern creates.
		/// </summary>
		private IVersendungPosition ziel;
		/// <summary>
		/// Currently shown document, or null when none is selected; UpdateButtons enables the
		/// toolbar from it, and Übernahme replaces it with the document held by the position list.
		/// </summary>
		private BelegBase beleg;

		/// <summary>
		/// Container for designer components such as imageList1; it is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#region Formularelemente

		private WindowsControlLibrary.FenvitoTabControl tcFormular;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.GroupBox groupBox3;
		/// <summary>
		/// Visible only for picking slips, shipping notices and delivery notes with an outgoing
		/// store; the selection handler sets it from the sent state of the selected document.
		/// </summary>
		private WindowsControlLibrary.FenvitoCheckBox cbVersendet;
		private WindowsControlLibrary.FenvitoTextBox tbWährung;
		private WindowsControlLibrary.FenvitoLabel label6;
		private WindowsControlLibrary.FenvitoCheckBox cbAbgeschlossen;
		private WindowsControlLibrary.FenvitoCheckBox cbArchiv;
		private WindowsControlLibrary.FenvitoCheckBox cbBestätigt;
		private WindowsControlLibrary.FenvitoCheckBox cbRechnungexportiert;
		private WindowsControlLibrary.FenvitoCheckBox cbWareErhalten;
		private WindowsControlLibrary.FenvitoCheckBox cbVerbucht;
		private WindowsControlLibrary.FenvitoCheckBox cbDATEVausgelagert;
		private WindowsControlLibrary.FenvitoCheckBox cbBezahlt;
		private WindowsControlLibrary.FenvitoCheckBox cbAusgedruckt;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoTextBox tbVersion;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button buMengeGleichRestmenge;
		private System.Windows.Forms.GroupBox grpAllgemein;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoTextBox tbLieferantenNummer;
		private WindowsControlLibrary.FenvitoTextBox tbBelegNummer;
		private WindowsControlLibrary.FenvitoDatePicker dateFällig;
		private WindowsControlLibrary.FenvitoLabel lbFällig;
		private WindowsControlLibrary.FenvitoDatePicker dateAusgang;
		private WindowsControlLibrary.FenvitoLabel label12;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBelegRabatt;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSteuer;
		private WindowsControlLibrary.FenvitoComboBox cobBruttoNetto;
		private WindowsControlLibrary.FenvitoLabel label9;
		private WindowsControlLibrary.FenvitoTextBox tbLieferant;
		private WindowsControlLibrary.FenvitoLabel lbGeschäftspartner;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbNettoGesamtWert;
		private WindowsControlLibrary.FenvitoLabel label7;
		private WindowsControlLibrary.FenvitoLabel laBelegnummer2;
		private WindowsControlLibrary.FenvitoTextBox tbBelegnummer2;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBruttoGesamtWert;
		private WindowsControlLibrary.FenvitoLabel label8;
		private VerkaufBelegeSuchPanel ucSuchPanel;
		/// <summary>
		/// Source of both the typed quantities and the chosen serial or batch numbers that
		/// Übernahme reads.
		/// </summary>
		protected ÜberführungsListView lvPositionen;
		/// <summary>
		/// Restored from the user settings on load and stored again on save; the caller reads it
		/// through PackpläneVerwenden.
		/// </summary>
		private WindowsControlLibrary.FenvitoCheckBox cbPackpläne;
		#endregion
		#region Attribute
        /// <summary>
        /// Decides which branch Übernahme takes; the selection handler sets full transfer and the
        /// focus handler of the position list sets position transfer.
        /// </summary>
        private ÜberführungsTyp überführungstyp = ÜberführungsTyp.Komplettüberführung;
        /// <summary>
        /// Shared by Übernahme and ÜbernehmeMitNummern, which both append to it; Übernahme empties
        /// it at the start of each attempt.
        /// </summary>
        private List<BelegPosZuSendung3Position> bp2s3p = new List<BelegPosZuSendung3Position>();
        /// <summary>
        /// Decimal places for amounts; replaced by the document currency's value when a document is
        /// selected.
        /// </summary>
        private int wnks = 2; // Bezugs-Währungs-Nachkommastelle
        /// <summary>
        /// The form has no database record of its own to bind, so null is returned.
        /// </summary>
        protected override DatabaseLibrary.Base.IDatensatz Datensatz
        {
            get { return null; }
        }

        /// <summary>
        /// Filled by the transfer and read by the caller after the dialog closed with OK; it is
        /// empty after a failed attempt.
        /// </summary>
        public List<BelegPosZuSendung3Position> BelegPosZuSendung3Position { get { return bp2s3p; } }

        /// <summary>
        /// Read by the caller after the dialog closes to decide whether packaging positions are
        /// created.
        /// </summary>
        public bool PackpläneVerwenden { get { return cbPackpläne.Checked; } }

        /// <summary>
        /// Image list loaded from the form resources by the designer; it holds two images.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
		
		#endregion
		#region Sonstige Methoden

        /// <summary>
        /// wird von dem Dokumenthistory-Button im der Toolbar aufgerufen
        /// </summary>
        protected override void ÄnderungsHistorie()
        {
            // The history belongs to the selected document, so nothing is shown without one;
            // UpdateButtons also disables the button then.
            if (this.beleg != null)
            {
                using (HistoryAnzeigeDialog dlg = new HistoryAnzeigeDialog(beleg.History))
                {
                    dlg.ShowDialog(this);
                }
            }
        }

        protected override void ÄnderungsÜbersicht()
        {
            // Shows changes across the whole documents module, so unlike the history it needs no
            // selected document.
            using (ÄnderungsübersichtFormular fm = new ÄnderungsübersichtFormular(HistoryModul.Belege))
            fm.ShowDialog(this);
        }


		/// <summary>
		/// Empty override, so the base form's archive action does nothing in this dialog.
		/// </summary>
		public override void Archivieren()
		{
			
		}

		/// <summary>
		/// Empty override; the document is only read here, never edited.
		/// </summary>
		protected override void Bearbeiten()
		{
			
		}

		
		/// <summary>
		/// Lädt die Daten des Belegs in ein vom Typ her passendes Beleg-Objekt
		/// </summary>
		/// <param name="BelegID">Die DatenbankID des Beleges</param>
		/// <returns>Beleg als BelegBase-Objekt</returns>
		public BelegBase BelegLaden(int BelegID)
		{
			// Both catch blocks return null, so callers must treat a null result as a failed load.
			try
			{
				// Both caches are switched on only while loading and are switched off in finally,
				// also after an error.
				Währung.CacheDataFromDB_Währung = true;
				Artikel.Artikelstamm.Artikel.CacheDataFromDB = true;
                // The controller returns a document object whose type matches the stored document
                // type; the position list is given the same object so it can work with it.
                this.beleg = BelegController.BelegLaden(BelegID);
                lvPositionen.CurrentBeleg = beleg;
                // Invoices and credit notes show the paid, booked and export flags and hide the
                // goods flag; other document types show the goods flag and hide the payment and
                // booking flags.
                if (BelegTypen.IsRechnungsbeleg(beleg.BelegTyp) ||
                    BelegTypen.IsGutschriftbeleg(beleg.BelegTyp))
                {
                    cbRechnungexportiert.Visible = false;
                    cbWareErhalten.Visible = false;
                    cbBezahlt.Visible = true;
                    cbVerbucht.Visible = true;
                    cbDATEVausgelagert.Visible = true;
                    cbRechnungexportiert.Visible = true;
                }
                else
                {
                    cbRechnungexportiert.Visible = true;
                    cbWareErhalten.Visible = true;
                    cbBezahlt.Visible = false;
                    cbVerbucht.Visible = false;
                    cbDATEVausgelagert.Visible = false;
                    cbRechnungexportiert.Visible = false;
                }
                // The header and buttons are not refreshed while the follow-up list has focus
                // without a focused item but the order list has one.
                if (!(ucSuchPanel.FolgeBelegeListView.Focused && ucSuchPanel.FolgeBelegeListView.FocusedItem == null
                      && ucSuchPanel.BestellungsListView.FocusedItem != null))
                {
					// MaskenLaden dereferences beleg without a check, so it is reached only after
					// a successful load above.
					this.MaskenLaden();
					this.UpdateButtons();
				}
				// A non-empty warning text makes the consistency dialog appear before the document
				// is returned; the load still counts as successful.
				if (!String.IsNullOrEmpty(beleg.WarningMessage))
				{
					using (var dlg = new KonsistenzwarnungDlg(beleg))
					{
						dlg.ShowDialog(this);
					}
				}
				// The caller assigns the result to the search panel's current document.
				return this.beleg;
			}
			catch (ApplicationException E)
			{
				// Unlike the general case below, beleg is not reset here, so the field keeps
				// whatever it held when the exception was raised.
				FenvitoEvents.Notification(E);
				return null;
			}
			catch (Exception E)
			{
				// The field is cleared so later checks for a loaded document see none.
				this.beleg = null;
				FenvitoEvents.Notification(E);
				return null;
			}
			finally
			{
				// Runs after both the return and the catch paths, so caching never stays switched
				// on after this method.
				Währung.CacheDataFromDB_Währung = false;
				Artikel.Artikelstamm.Artikel.CacheDataFromDB = false;
			}
		}
		
		/// <summary>
		/// Lädt die Benutzereinstellungen
		/// </summary>
		protected override void BenutzereinstellungenLaden()
		{
			// The base settings are loaded first, then this form's own option.
			base.BenutzereinstellungenLaden();
            // Defaults to creating packaging positions when no setting was stored.
            cbPackpläne.Checked = User.Current.GetBoolValue(GetType(), "VÜFpackpläne", true);
		}

		/// <summary>
		/// Speichert die Benutzereinstellungen
		/// </summary>
		protected override void BenutzereinstellungenSpeichern()
		{
			base.BenutzereinstellungenSpeichern();
			// The picking-slip choice is written only when the setup creates picking slips;
			// otherwise the stored value stays as it was.
			if (WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().RüstscheinErzeugen)
			{
				// Remembered only when the setup creates picking slips.
				User.Current.SetBoolValue(this.GetType(), "VÜFrsAusgwählt", (ucSuchPanel.BelegeTyp == BelegTyp.Versandanzeige));
			}
            // Stored on every save, so the choice of the last session is restored on the next
            // opening.
            User.Current.SetBoolValue(GetType(), "VÜFpackpläne", cbPackpläne.Checked);
		}

		/// <summary>
		/// Empty override; printing is not offered from this dialog.
		/// </summary>
		protected override void Drucken()
		{
			
		}

		/// <summary>
		/// Clears document, positions and mask so no stale data remains between selections.
		/// </summary>
		void KeinBelegAusgewählt()
		{
			this.beleg = null;
			lvPositionen.ClearAllItems();
			this.LeereMaskeLaden(tcFormular);
			// With beleg now null this disables the history and transfer buttons.
			UpdateButtons();
		}

		/// <summary>
		/// Empty override; copying is not offered here.
		/// </summary>
		protected override void Kopieren()
		{
		}

		/// <summary>
		/// Empty override; the dialog never deletes documents.
		/// </summary>
		protected override void Löschen()
		{
			
		}

		/// <summary>
		/// Fills the read-only header from beleg, which must not be null; it is called from
		/// BelegLaden after a successful load.
		/// </summary>
		protected override void MaskenLaden()
		{
            // The previous tax-key cache flag is saved and restored in finally, so a caller that
            // already had caching on keeps it.
            var xx = FiBuModul.Steuerschlüssel.Steuerschlüssel.CacheDataFromDB;
            FiBuModul.Steuerschlüssel.Steuerschlüssel.CacheDataFromDB = true;
            try
            {
                // The group box title shows the description of the document type.
                grpAllgemein.Text = BelegTypenEnum.GetByID(beleg.BelegTyp).Bezeichnung;

                // Both dates are cast to the date type of the date picker controls.
                dateAusgang.FenvitoValue = (DatabaseLibrary.FenvitoDate)beleg.BelegDatum;
                lbFällig.Text = beleg.FälligkeitsDatumBez;
                dateFällig.FenvitoValue = (DatabaseLibrary.FenvitoDate)beleg.FälligkeitsDatum;
                tbBelegNummer.Text = beleg.BelegNummer.ToString();
                laBelegnummer2.Text = BelegDruckeinstellungen.Belegnummer2.BelegSpezifischeBezeichnung(beleg.BelegTyp);
                tbBelegnummer2.Text = beleg.BelegNummer2;
                // The combo box is selected by the gross/net value of the document itself.
                cobBruttoNetto.SelectedItem = beleg.BruttoNetto;
                // The second and third name parts are appended with a leading space only when they
                // are not empty, so no trailing blanks appear.
                tbLieferant.Text = beleg.LieferantenBez + (string.IsNullOrEmpty(beleg.LieferantenBez2) ? "" : " " + beleg.LieferantenBez2) + (string.IsNullOrEmpty(beleg.LieferantenBez3) ? "" : " " + beleg.LieferantenBez3);
                tbLieferantenNummer.Text = beleg.Lieferantennummer.ToString();
                cbAusgedruckt.Checked = beleg.Ausgedruckt;
                tbVersion.Text = beleg.Version.ToString();
                cbBezahlt.Checked = beleg.Bezahlt;
                cbBestätigt.Checked = beleg.Bestätigt;
                cbVerbucht.Checked = beleg.Verbucht;
                cbDATEVausgelagert.Checked = beleg.DatevAusgelagert;
                cbRechnungexportiert.Checked = beleg.Rechnungexportiert;
                cbArchiv.Checked = beleg.Archiv;
                cbAbgeschlossen.Checked = beleg.Abgeschlossen;
                cbRechnungexportiert.Checked = beleg.RechnungErhalten;
                cbWareErhalten.Checked = beleg.WareErhalten;
                // The amounts go through WertAnzeigen with the current number of decimal places
                // held in wnks.
                tbBruttoGesamtWert.Value = beleg.WertAnzeigen(beleg.BruttoGesamtWert, wnks);
                tbNettoGesamtWert.Value = beleg.WertAnzeigen(beleg.NettoGesamtWert, wnks);
                tbSteuer.Value = beleg.WertAnzeigen(beleg.SteuerBetrag, wnks);
                // Discount and surcharge are shown as stored; the labels next to them show a
                // percent sign.
                tbBelegRabatt.Value = beleg.BelegRabatt;
                tbEnergiekostenZuschlag.Value = beleg.EnergiekostenZuschlag;
                // The currency code is the document currency when the document prints in it,
                // otherwise the currency of the current client.
                if (beleg.DruckInBelegwährung) tbWährung.Text = beleg.Währung.Kurzbez;
                else tbWährung.Text = Währung.GetByID(User.Current.Mandant.WährungID).Kurzbez;
                // The position list is filled last, after all header fields.
                lvPositionen.FillListview(beleg, true);
            }
            finally
            {
                FiBuModul.Steuerschlüssel.Steuerschlüssel.CacheDataFromDB = xx;
            }
        }		

		/// <summary>
		/// Empty override; no new document can be created here.
		/// </summary>
		protected override void Neu()
		{
		}

		/// <summary>
		/// Empty override; quick printing does nothing in this dialog.
		/// </summary>
		protected override void Schnelldrucken()
		{
			
		}

		/// <summary>
		/// Always reports that nothing was saved, since this dialog writes no document.
		/// </summary>
		protected override bool Speichern()
		{
			return false;
		}

        /// <summary>
        /// Builds the transfer list for the document shown in the position list and returns true
        /// only when every position passed; the toolbar click closes the form on true.
        /// </summary>
        bool Übernahme()
        {
            // Without a document in the position list nothing is transferred and the dialog stays
            // open.
            if (lvPositionen.BelegVerladungÜbernahme == null) return false;
            // The document is taken from the position list's transfer object, not from the
            // selection, so the transfer matches the positions on screen.
            beleg = lvPositionen.BelegVerladungÜbernahme.Beleg as BelegBase;

            if (beleg == null) return false;
            // An empty message means no error so far; any text in it aborts the whole transfer at
            // the end.
            string Meldung = "";
            FolgeArtikelPosition pos = null;
            // Each attempt starts with an empty list so entries of an earlier, aborted attempt
            // cannot leak in.
            bp2s3p.Clear();
            if (überführungstyp == ÜberführungsTyp.Positionsüberführung)
            {
                // Quantities per position ID that earlier loadings already took from this
                // document. They are compared with the quantities typed in the position list to
                // stop a position being loaded beyond its document quantity.
                SortedList<int, decimal> alreadyInBildungLE = MengenZuordnungen.InVerladungÜberführteMengenVKE(beleg.ID);
                // Quantities the user typed in the position list, keyed by position ID; a position
                // without an entry or with zero is skipped.
                SortedList<int, decimal> diese = lvPositionen.BelegVerladungÜbernahme.ZuÜberführendeMengen;
                // The collection pass runs inside a database transaction. Any exception rolls it
                // back and its text is appended to the message, which then aborts the whole
                // transfer.
                User.Current.Datenbankverbindung.BeginTransaction();
                try
                {
                    // Only follow-up article positions are handled; other position kinds in the
                    // list are ignored.
                    foreach (IArtikelPosition belpos1 in beleg.ArtikelPositionen)
                    {
                        if (belpos1 != null && belpos1 is FolgeArtikelPosition)
                        {
                            pos = (FolgeArtikelPosition)belpos1;
                            // Only article, parts-list, document and formula positions can be
                            // transferred; any other position type is skipped.
                            if (pos.PositionsTyp == PositionsTyp.Artikelposition || pos.PositionsTyp == PositionsTyp.Stücklistenposition ||
                                pos.PositionsTyp == PositionsTyp.Dokumentenposition || pos.PositionsTyp == PositionsTyp.Formelposition)
                            {
                                // Positions with serial or batch numbers take the numbers chosen
                                // in the list, grouped by batch. Plain positions need a quantity
                                // greater than zero entered for their ID, otherwise they are
                                // skipped.
                                if (PositionsToolkit.HatObjektbehandlung(pos)) 
                                    ÜbernehmeMitNummern(lvPositionen.BelegVerladungÜbernahme.ZuÜberführendeNummern(pos), pos, ziel);
                                else if (pos != null && diese.ContainsKey(belpos1.ID) && diese[pos.ID] > 0)
                                {
                                    // The already-loaded quantity defaults to 0 when earlier
                                    // loadings did not touch this position.
                                    decimal bereitsInBildungAufKundeLE = 0;
                                    decimal ekFaktor = 1;
                                    if (alreadyInBildungLE.ContainsKey(pos.ID)) bereitsInBildungAufKundeLE = alreadyInBildungLE[pos.ID];
                                    // The already-loaded quantity is converted with the
                                    // supplier-article factor only when it is positive and a
                                    // supplier article is set. Otherwise the factor stays 1.
                                    if (bereitsInBildungAufKundeLE > 0 && pos.LieferantenartikelID > 0)
                                    {
                                        // Umrechnen auf Lager
                                        ekFaktor = lvPositionen.BelegVerladungÜbernahme.GetFaktorEkZuLager(pos.LieferantenartikelID);
                                        // Example: 4 already loaded with factor 2 gives 2 in stock
                                        // units. With a position quantity of 10 the remainder is
                                        // 8, so a request of 5 passes and is stored as 5 * 2 = 10.
                                        bereitsInBildungAufKundeLE /= ekFaktor;
                                    }
                                    // Remaining quantity of the position in its own units after
                                    // the earlier loadings.
                                    decimal diff = pos.Menge - bereitsInBildungAufKundeLE;
                                    // A position already loaded beyond its quantity leaves a
                                    // remainder of 0, not a negative one, so any positive request
                                    // is rejected.
                                    if (diff < 0) diff = 0;
                                    // The request is rejected when it is larger than the
                                    // remainder; a request equal to the remainder passes.
                                    if (diff < diese[pos.ID])
                                    {
                                        // The first oversized position writes the heading line and
                                        // every further one adds its position number. So the user
                                        // sees all offending positions at once, not only the
                                        // first.
                                        if (Meldung == "")
                                            Meldung = Sprachtools.Translate("Überführen abgebrochen.\r\nBei mindestens einer Position ist die zu überführende Menge zu groß.") + "\r\n";
                                        Meldung += Sprachtools.Translate("Position {0}", pos.BelegPositionsNummer) + "\r\n";
                                    }
                                    else if (Meldung == "")
                                    {
                                        // Entries are added only while no position has failed, and
                                        // the list is emptied below anyway once a message exists.
                                        bp2s3p.Add(new BelegPosZuSendung3Position(pos, ziel, (diese[pos.ID] * ekFaktor), null));
                                    }
                                }

                            }
                        }
                    }
                    // Reached only when the loop ended without an exception; position errors do
                    // not stop the commit.
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception E)
                {
                    // The exception text is appended after any position lines already collected,
                    // so both appear in one message.
                    User.Current.Datenbankverbindung.Rollback();
                    Meldung += E.Message;
                }
                if (Meldung != "")
                {
                    // The message window carries the transfer title; the full-transfer branch
                    // below shows the same kind of window without a title.
                    using (EventLogWindow dlg = new EventLogWindow(Meldung, Sprachtools.Translate("Überführung in Verladung")))
                    {
                        dlg.ShowDialog(this);
                    }
                    // The caller must not see a partial list after an aborted transfer.
                    bp2s3p.Clear();
                    return false;
                }
            } // Anfang komplett
            else
            {
                // A full transfer ignores typed quantities and takes whatever is still left of
                // each position.
                SortedList<int, decimal> alreadyInBildungLE = MengenZuordnungen.InVerladungÜberführteMengenVKE(beleg.ID);
                User.Current.Datenbankverbindung.BeginTransaction();
                try
                {
                    foreach (IArtikelPosition belpos1 in beleg.ArtikelPositionen)
                    {
                        if (belpos1 != null && belpos1 is FolgeArtikelPosition)
                        {
                            pos = (FolgeArtikelPosition)belpos1;
                            if (pos.PositionsTyp == PositionsTyp.Artikelposition || pos.PositionsTyp == PositionsTyp.Stücklistenposition ||
                                pos.PositionsTyp == PositionsTyp.Dokumentenposition || pos.PositionsTyp == PositionsTyp.Formelposition)
                            {
                                if (PositionsToolkit.HatObjektbehandlung(pos))
                                {
                                    // For a full transfer every single object of the position
                                    // starts with its full quantity. The amounts already loaded
                                    // are then subtracted from the entries with equal numbers.
                                    var nummern = new List<Sendung3Position2Nummer>();
                                    // Each single object contributes its serial, batch and drawing
                                    // number and its full quantity.
                                    foreach (IPositionsEinzelObjekt eo in pos.EinzelObjekte)
                                    {
                                        nummern.Add(new Sendung3Position2Nummer(eo.Serial, eo.Charge, eo.Zeichnungsnummer, eo.Menge, 0));
                                    }
                                    // Every earlier transferred number is subtracted from each
                                    // entry with equal numbers.
                                    foreach (Sendung3Position2Nummer sep2n in lvPositionen.BelegVerladungÜbernahme.SchonÜberführteNummern(pos))
                                    {
                                        foreach (Sendung3Position2Nummer sep2n2 in nummern)
                                        {
                                            if (sep2n2.IsNummernGleich(sep2n))
                                                sep2n2.Menge -= sep2n.Menge;
                                        }
                                    }
                                    // Entries reduced to zero or below are dropped there by the
                                    // Menge > 0 filter, so fully loaded serials are not loaded
                                    // twice.
                                    ÜbernehmeMitNummern(nummern, pos, ziel);
                                }
                                else
                                {
                                    decimal bereitsInBildungAufKundeLE = 0;
                                    decimal ekFaktor = 1;
                                    if (alreadyInBildungLE.ContainsKey(pos.ID)) bereitsInBildungAufKundeLE = alreadyInBildungLE[pos.ID];
                                    if (bereitsInBildungAufKundeLE > 0 && pos.LieferantenartikelID > 0)
                                    {
                                        // Umrechnen auf Lager
                                        ekFaktor = lvPositionen.BelegVerladungÜbernahme.GetFaktorEkZuLager(pos.LieferantenartikelID);
                                        bereitsInBildungAufKundeLE /= ekFaktor;
                                    }
                                    // Example: a position of 10 with 6 already loaded and factor 1
                                    // leaves 4, which becomes one entry of 4.
                                    decimal diff = pos.Menge - bereitsInBildungAufKundeLE;
                                    // Only a positive remainder creates an entry; positions with
                                    // nothing left are silently skipped in a full transfer.
                                    if (diff > 0)
                                    {
                                        // In this branch the message is only filled by the catch
                                        // below, so within the loop this check holds for every
                                        // position.
                                        if (Meldung == "")
                                        {
                                            // The remainder is multiplied back by the factor, as
                                            // in the position branch.
                                            bp2s3p.Add(new BelegPosZuSendung3Position(pos, ziel, (diff * ekFaktor), null));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Commits only when the loop ended without an exception.
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception E)
                {
                    // On rollback the exception text becomes the whole message, because no
                    // position lines are written in this branch.
                    User.Current.Datenbankverbindung.Rollback();
                    Meldung += E.Message;
                }
                if (Meldung != "")
                {
                    // Unlike the position branch, this window is shown without a title.
                    using (EventLogWindow dlg = new EventLogWindow(Meldung))
                    {
                        dlg.ShowDialog(this);
                    }
                    bp2s3p.Clear();
                    return false;
                }
            }
            // OK is set only on success. The constructor presets Cancel, so closing the dialog any
            // other way reports Cancel to the caller.
            DialogResult = DialogResult.OK;
            // The toolbar handler closes the form on this result.
            return true;
        }

        /// <summary>
        /// Groups the chosen numbers by batch number and adds one entry per batch with the summed
        /// quantity. Example: two serials of batch A with 1 each and one of batch B with 3 give
        /// entries of 2 for A and 3 for B. Numbers with quantity zero or less are ignored, and a
        /// batch whose sum is not positive adds nothing.
        /// </summary>
        void ÜbernehmeMitNummern(List<Sendung3Position2Nummer> ZuÜberführen, FolgeArtikelPosition Pos,
                                            IVersendungPosition Ziel)
        {
            // Keys are batch numbers, so the entries come out in ascending batch order and numbers
            // without a batch number form one shared group.
            SortedList<string, List<Sendung3Position2Nummer>> übernommeneVersandposPosNummern = new SortedList<string, List<Sendung3Position2Nummer>>();
            foreach (Sendung3Position2Nummer sep2nr in ZuÜberführen)
            {
                if (sep2nr.Menge > 0)
                {
                    if (!übernommeneVersandposPosNummern.ContainsKey(sep2nr.ChargenNr))
                        übernommeneVersandposPosNummern.Add(sep2nr.ChargenNr, new List<Sendung3Position2Nummer>());
                    übernommeneVersandposPosNummern[sep2nr.ChargenNr].Add(sep2nr);
                }
            }
            // Each group gives at most one entry, which keeps the group list itself as its number
            // list.
            foreach (IList<Sendung3Position2Nummer> sublist in übernommeneVersandposPosNummern.Values)
            {
                decimal zumUeberfuehren = 0;
                foreach (Sendung3Position2Nummer sep2nr in sublist)
                {
                    zumUeberfuehren += sep2nr.Menge;
                }
                if (zumUeberfuehren > 0)
                {
                    // Position and target are passed through unchanged; only the quantity and
                    // number list differ per batch.
                    bp2s3p.Add(new BelegPosZuSendung3Position(Pos, Ziel, zumUeberfuehren, sublist));
                }
            }
        }

        #endregion
        #region GUIMethoden

        /// <summary>
        /// Both toolbar buttons depend only on whether a document is loaded.
        /// </summary>
        protected override void UpdateButtons()
        {
            tsÄnderungen.Enabled = beleg != null;
            tsÜbernehmen.Enabled = beleg != null;
        }
#endregion
        #region GUIEvents

        /// <summary>
        /// wird ausgelöst, wenn ein neuer Beleg in der Belegliste ausgewählt wird
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BelegeListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Selecting a document always resets to full transfer. Only focusing the position list
			// switches to position transfer, so the mode follows the control that last had focus.
			this.KeinBelegAusgewählt();
			// Nur Komplettübernahme möglich
			tsÜbernehmen.Text = Sprachtools.Translate("Komplett");
            // The tooltip shows the key currently assigned to the transfer action.
            tsÜbernehmen.ToolTipText = Sprachtools.Translate("Übernimmt diesen Beleg - {0}", FenvitoTastenBelegung.GetKey(FenvitoKeyActions.ÜbernehmeÜberführen));
            // A new selection always starts in full-transfer mode until the position list gets
            // focus.
            überführungstyp = ÜberführungsTyp.Komplettüberführung;
			// Hidden first and shown again below only for the document types that carry a sent
			// state.
			cbVersendet.Visible = false;
			// The icon marks full-transfer mode; the focus handler of the position list sets
			// another one.
			tsÜbernehmen.Image = WindowsControlLibrary.Properties.Resources.Überführen_neu;
			// The event can come from the document list itself or from another list of the panel;
			// in that case the base form's active list is used.
			FenvitoListView current = null;
			if (this.ucSuchPanel.BelegeListView == sender)
				current = (FenvitoListView)sender;
			else
                current = (FenvitoListView)ActiveListView;
			// Without a list the handler stops with the mask cleared and no document loaded.
			if (current == null) return;
			if (current.SelectedItems.Count > 0)
			{
				// The item tag holds the document ID as an int.
				int ID = (int)current.SelectedItems[0].Tag;
                // Since KeinBelegAusgewählt has just cleared beleg, this condition is always true
                // and the document is reloaded on every selection.
                if (beleg == null || beleg.ID != ID)
                {
                    // BelegLaden returns null on failure, so the panel then has no current
                    // document.
                    ucSuchPanel.CurrentBeleg = BelegLaden(ID);
                    if (beleg != null)
                    {
                        // The formats follow the document currency, e.g. 2 places give "n2" and 0
                        // places give "n0".
                        wnks = beleg.NksBelegwährung;
                        // The three amount fields take the same format built from wnks.
                        tbSteuer.Format = "n" + wnks;
                        tbNettoGesamtWert.Format = "n" + wnks;
                        tbBruttoGesamtWert.Format = "n" + wnks;
                    }
                    else if (ucSuchPanel.CurrentBeleg != null)
                    {
                        // Fallback when the field is null after loading: the decimal places come
                        // from the search panel's current document.
                        wnks = ucSuchPanel.CurrentBeleg.NksBelegwährung;
                        tbSteuer.Format = "n" + wnks;
                        tbNettoGesamtWert.Format = "n" + wnks;
                        tbBruttoGesamtWert.Format = "n" + wnks;
                    }
                }
                // The warning about other documents of the same main document is shown for
                // information only and does not block the transfer.
                var msg = Verladung.KonkurrierendeBelegeErmitteln(beleg);
                if (!String.IsNullOrEmpty(msg))
                {
                    // The text names this document by type letter and number and says whether
                    // picking slips or delivery notes of the same main document were already
                    // transferred.
                    using (var dlg = new EventLogWindow(Sprachtools.Translate("Der Beleg {0} sollte nicht in eine Verladung überührt werden, weil bereits {1} des gleichen Hauptbeleges in Verladungen überführt wurden.", BelegeToolkit.BelegTypKurzzeichen(beleg.BelegTyp) + beleg.BelegNummer, beleg.BelegTyp == BelegTyp.Rüstschein ? Sprachtools.Translate("Rüstscheine") : Sprachtools.Translate("Lieferscheine")) + "\r\n" +
                        Sprachtools.Translate("Es sollten nur entweder Rüst- oder Lieferscheine überführt werden.") + "\r\n\r\n" +
                        Sprachtools.Translate("Folgende Belegpositionen anderer Belege sind schon in Verladungen überführt:") + "\r\n" + msg, Sprachtools.Translate("Überführung in Verladung")))
                    {
                        dlg.ShowDialog(this);
                    }
                }
                // The sent flag is shown only for these document types and is read for the
                // selected ID.
                if (beleg != null && (beleg.BelegTyp == BelegTyp.Rüstschein || beleg.BelegTyp == BelegTyp.Versandanzeige ||
                    beleg.BelegTyp == BelegTyp.Versandanzeige_mit_Ausgangslager ||
                    beleg.BelegTyp == BelegTyp.Lieferschein_mit_Ausgangslager))
                {
                    cbVersendet.Visible = true;
                    // The sent state is looked up by the selected document ID.
                    cbVersendet.Checked = Pakete.Senden.BelegGesendet(ID);
                }
			}
			else if (!pageflag)
			{
				// Without a selection the panel's document is cleared only when the list has a
				// focused item or no items at all.
				if (current.FocusedItem != null || current.Items.Count == 0)
				{
					ucSuchPanel.CurrentBeleg = null;
				}
			}
            // Keyboard focus goes back to the document list unless the follow-up list is chosen
            // and focused, in which case that list keeps it.
            if (!ucSuchPanel.folgebelegLVAusgewählt && !ucSuchPanel.FolgeBelegeListView.Focused)
                current.Select();
            else if (ucSuchPanel.folgebelegLVAusgewählt && ucSuchPanel.FolgeBelegeListView.Focused)
                ucSuchPanel.FolgeBelegeListView.Select();
		}

		/// <summary>
		/// Focusing the positions switches the toolbar button and the transfer mode to single
		/// positions.
		/// </summary>
		private void lvPositionen_GotFocus(object sender, EventArgs e)
		{
			// Label and tooltip tell the user that only the chosen positions are transferred.
			tsÜbernehmen.Text = Sprachtools.Translate("Position");
            tsÜbernehmen.ToolTipText = Sprachtools.Translate("Übernimmt die ausgewählte Position - {0}", FenvitoTastenBelegung.GetKey(FenvitoKeyActions.ÜbernehmeÜberführen));
			// From now on Übernahme uses the typed quantities instead of the remaining quantities.
			this.überführungstyp = ÜberführungsTyp.Positionsüberführung;
			tsÜbernehmen.Image = WindowsControlLibrary.Properties.Resources.überführen;
		}

        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            // The base form handles its own toolbar items first; only the transfer button is
            // handled here.
            base.OnToolstripItemClick(e);
            // The dialog closes only when the transfer succeeded; on failure it stays open for
            // correction.
            if (e.ClickedItem == tsÜbernehmen) if (Übernahme()) this.Close();		
        }
        #endregion
        #region Windows Form-Designer generated code

        /// <summary>
        /// Needs the target position and its shipment; both are read below to set the title and the
        /// customer.
        /// </summary>
        public VerladungÜberführungFormular(IVersendungPosition ZielPosition):base(LizenzTyp.WaWi, "01")
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
            // Without a current user, as in the designer, only the controls are built.
            if (User.Current == null) return;
			// The search panel and the position list are switched to their shipment and loading
			// modes before the base form is set up with them.
			ucSuchPanel.ZuSendung3Modus();
			lvPositionen.ZuVerladungModusWechseln(ZielPosition);
			// Must come after InitializeComponent, because it is given the panel and the tab
			// control built there.
			base.InitFenvitoBaseClass(ucSuchPanel, tcFormular,false);
            ziel = ZielPosition;
            // The window title shows the number of the target shipment.
            Text = Sprachtools.Translate("Überführung in Sendung {0}", ZielPosition.Sendung.ColNummer);
            // The editing buttons are taken off the toolbar, since this dialog only reads
            // documents.
            toolStripBase.Items.Remove(tsBearbeiten);
			toolStripBase.Items.Remove(tsNeu);
			toolStripBase.Items.Remove(tsKopieren);
			toolStripBase.Items.Remove(tsLöschen);
			toolStripBase.Items.Remove(tsSpeichern);
			toolStripBase.Items.Remove(tsVerwerfen);
			tsÄnderungen.Visible = true;
			tsÜbernehmen.ToolTipText = Sprachtools.Translate("Übernimmt diesen Beleg - {0}", FenvitoTastenBelegung.GetKey(FenvitoKeyActions.ÜbernehmeÜberführen));
			// The transfer button is placed first on the toolbar; the designer creates it but does
			// not add it.
			toolStripBase.Items.Insert(0, tsÜbernehmen);
			this.DialogResult = DialogResult.Cancel;
			// Setting the customer is bracketed so it does not start a search by itself; the
			// search is started once at the end of the constructor.
			ucSuchPanel.BeginNoSuche();
			// The customer of the target shipment becomes the search partner.
			ucSuchPanel.ucGeschäftspartner.Geschäftspartner = ZielPosition.Sendung.SendungKunde;
			// When the shipment has a customer, the partner field is locked so only that
			// customer's documents can be listed.
			ucSuchPanel.ucGeschäftspartner.Protected = ucSuchPanel.ucGeschäftspartner.Geschäftspartner != null;
			ucSuchPanel.EndNoSuche();
			// Handlers are attached after the bracketed customer setup, so the search started at
			// the end reaches them.
			ucSuchPanel.BelegeListView.SelectedIndexChanged += new EventHandler(BelegeListView_SelectedIndexChanged);
			// The designer protects the list; it is unlocked so quantities and numbers can be
			// entered.
			lvPositionen.Protected = false;
			// Focus on the position list switches the transfer mode, see lvPositionen_GotFocus.
			lvPositionen.GotFocus += new EventHandler(lvPositionen_GotFocus);
			// The packaging option is a user setting and must survive loading a new document into
			// the mask.
			cbPackpläne.ResetBeiMaskenLaden = false;
			// The search is started once, after all setup and handlers are in place.
			ucSuchPanel.SucheBeginnen();
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Components are disposed only on explicit disposal; the base form always gets its
			// call afterwards.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerladungÜberführungFormular));
            this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.fenvitoCheckBox1 = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbVersendet = new WindowsControlLibrary.FenvitoCheckBox();
            this.tbWährung = new WindowsControlLibrary.FenvitoTextBox();
            this.label6 = new WindowsControlLibrary.FenvitoLabel();
            this.cbAbgeschlossen = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbArchiv = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbBestätigt = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbRechnungexportiert = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbWareErhalten = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbVerbucht = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbDATEVausgelagert = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbBezahlt = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbAusgedruckt = new WindowsControlLibrary.FenvitoCheckBox();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.tbVersion = new WindowsControlLibrary.FenvitoTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbPackpläne = new WindowsControlLibrary.FenvitoCheckBox();
            this.lvPositionen = new WaWi.Belege.BaseGUI.ÜberführungsListView();
            this.buMengeGleichRestmenge = new System.Windows.Forms.Button();
            this.grpAllgemein = new System.Windows.Forms.GroupBox();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.tbLieferantenNummer = new WindowsControlLibrary.FenvitoTextBox();
            this.tbBelegNummer = new WindowsControlLibrary.FenvitoTextBox();
            this.dateFällig = new WindowsControlLibrary.FenvitoDatePicker();
            this.lbFällig = new WindowsControlLibrary.FenvitoLabel();
            this.dateAusgang = new WindowsControlLibrary.FenvitoDatePicker();
            this.label12 = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.tbBelegRabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.tbSteuer = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.cobBruttoNetto = new WindowsControlLibrary.FenvitoComboBox();
            this.label9 = new WindowsControlLibrary.FenvitoLabel();
            this.tbLieferant = new WindowsControlLibrary.FenvitoTextBox();
            this.lbGeschäftspartner = new WindowsControlLibrary.FenvitoLabel();
            this.tbNettoGesamtWert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.laBelegnummer2 = new WindowsControlLibrary.FenvitoLabel();
            this.tbBelegnummer2 = new WindowsControlLibrary.FenvitoTextBox();
            this.tbBruttoGesamtWert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label8 = new WindowsControlLibrary.FenvitoLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ucSuchPanel = new WaWi.Belege.Verkauf.VerkaufBelegeSuchPanel();
            this.tsÜbernehmen = new System.Windows.Forms.ToolStripButton();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.tbEnergiekostenZuschlag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.panelDetails.SuspendLayout();
            this.splitterDetails.SuspendLayout();
            this.buttonpanel.SuspendLayout();
            this.tcFormular.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.grpAllgemein.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDetails
            // 
            this.panelDetails.Controls.Add(this.tcFormular);
            this.panelDetails.Location = new System.Drawing.Point(399, 45);
            this.panelDetails.Size = new System.Drawing.Size(676, 628);
            // 
            // splitterDetails
            // 
            this.splitterDetails.Location = new System.Drawing.Point(378, 45);
            this.splitterDetails.MinExtra = 378;
            this.splitterDetails.MinSize = 676;
            this.splitterDetails.Size = new System.Drawing.Size(21, 628);
            // 
            // buttonD
            // 
            this.buttonD.Location = new System.Drawing.Point(0, 886);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(215, 6);
            this.buAbbrechen.Size = new System.Drawing.Size(84, 27);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(121, 6);
            this.buOK.Size = new System.Drawing.Size(84, 27);
            // 
            // buttonpanel
            // 
            this.buttonpanel.Location = new System.Drawing.Point(0, 636);
            this.buttonpanel.Size = new System.Drawing.Size(378, 37);
            // 
            // tcFormular
            // 
            this.tcFormular.ControlGuid = new System.Guid("01e623b1-bb66-4d22-9133-6fcd9879354a");
            this.tcFormular.Controls.Add(this.tabPage1);
            this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcFormular.Location = new System.Drawing.Point(0, 0);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(676, 628);
            this.tcFormular.TabIndex = 47;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.grpAllgemein);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(668, 600);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Allgemein";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.fenvitoCheckBox1);
            this.groupBox3.Controls.Add(this.cbVersendet);
            this.groupBox3.Controls.Add(this.tbWährung);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.cbAbgeschlossen);
            this.groupBox3.Controls.Add(this.cbArchiv);
            this.groupBox3.Controls.Add(this.cbBestätigt);
            this.groupBox3.Controls.Add(this.cbRechnungexportiert);
            this.groupBox3.Controls.Add(this.cbWareErhalten);
            this.groupBox3.Controls.Add(this.cbVerbucht);
            this.groupBox3.Controls.Add(this.cbDATEVausgelagert);
            this.groupBox3.Controls.Add(this.cbBezahlt);
            this.groupBox3.Controls.Add(this.cbAusgedruckt);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.tbVersion);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(0, 152);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(668, 74);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            // 
            // fenvitoCheckBox1
            // 
            this.fenvitoCheckBox1.Location = new System.Drawing.Point(253, 50);
            this.fenvitoCheckBox1.Name = "fenvitoCheckBox1";
            this.fenvitoCheckBox1.Protected = true;
            this.fenvitoCheckBox1.ProtectedHelperMessage = null;
            this.fenvitoCheckBox1.Size = new System.Drawing.Size(112, 21);
            this.fenvitoCheckBox1.TabIndex = 30;
            this.fenvitoCheckBox1.TabStop = false;
            this.fenvitoCheckBox1.Text = "XML exportiert";
            // 
            // cbVersendet
            // 
            this.cbVersendet.Location = new System.Drawing.Point(373, 50);
            this.cbVersendet.Name = "cbVersendet";
            this.cbVersendet.Protected = true;
            this.cbVersendet.ProtectedHelperMessage = null;
            this.cbVersendet.Size = new System.Drawing.Size(85, 21);
            this.cbVersendet.TabIndex = 29;
            this.cbVersendet.TabStop = false;
            this.cbVersendet.Text = "Versendet";
            this.cbVersendet.UseVisualStyleBackColor = true;
            // 
            // tbWährung
            // 
            this.tbWährung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbWährung.Location = new System.Drawing.Point(112, 16);
            this.tbWährung.MaxLength = 32767;
            this.tbWährung.Name = "tbWährung";
            this.tbWährung.Protected = true;
            this.tbWährung.ReadOnly = true;
            this.tbWährung.Size = new System.Drawing.Size(40, 21);
            this.tbWährung.TabIndex = 28;
            this.tbWährung.TabStop = false;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(62, 21);
            this.label6.TabIndex = 27;
            this.label6.Text = "Währung";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbAbgeschlossen
            // 
            this.cbAbgeschlossen.Location = new System.Drawing.Point(253, 32);
            this.cbAbgeschlossen.Name = "cbAbgeschlossen";
            this.cbAbgeschlossen.Protected = true;
            this.cbAbgeschlossen.ProtectedHelperMessage = null;
            this.cbAbgeschlossen.Size = new System.Drawing.Size(112, 19);
            this.cbAbgeschlossen.TabIndex = 26;
            this.cbAbgeschlossen.TabStop = false;
            this.cbAbgeschlossen.Text = "Abgeschlossen";
            // 
            // cbArchiv
            // 
            this.cbArchiv.Location = new System.Drawing.Point(373, 32);
            this.cbArchiv.Name = "cbArchiv";
            this.cbArchiv.Protected = true;
            this.cbArchiv.ProtectedHelperMessage = null;
            this.cbArchiv.Size = new System.Drawing.Size(59, 19);
            this.cbArchiv.TabIndex = 25;
            this.cbArchiv.TabStop = false;
            this.cbArchiv.Text = "Archiv";
            // 
            // cbBestätigt
            // 
            this.cbBestätigt.Location = new System.Drawing.Point(373, 14);
            this.cbBestätigt.Name = "cbBestätigt";
            this.cbBestätigt.Protected = true;
            this.cbBestätigt.ProtectedHelperMessage = null;
            this.cbBestätigt.Size = new System.Drawing.Size(74, 19);
            this.cbBestätigt.TabIndex = 25;
            this.cbBestätigt.TabStop = false;
            this.cbBestätigt.Text = "Bestätigt";
            // 
            // cbRechnungexportiert
            // 
            this.cbRechnungexportiert.Location = new System.Drawing.Point(464, 32);
            this.cbRechnungexportiert.Name = "cbRechnungexportiert";
            this.cbRechnungexportiert.Protected = true;
            this.cbRechnungexportiert.ProtectedHelperMessage = null;
            this.cbRechnungexportiert.Size = new System.Drawing.Size(146, 19);
            this.cbRechnungexportiert.TabIndex = 25;
            this.cbRechnungexportiert.TabStop = false;
            this.cbRechnungexportiert.Text = "Rechnung vollständig";
            // 
            // cbWareErhalten
            // 
            this.cbWareErhalten.Location = new System.Drawing.Point(464, 14);
            this.cbWareErhalten.Name = "cbWareErhalten";
            this.cbWareErhalten.Protected = true;
            this.cbWareErhalten.ProtectedHelperMessage = null;
            this.cbWareErhalten.Size = new System.Drawing.Size(128, 19);
            this.cbWareErhalten.TabIndex = 25;
            this.cbWareErhalten.TabStop = false;
            this.cbWareErhalten.Text = "Ware vollständig";
            // 
            // cbVerbucht
            // 
            this.cbVerbucht.Location = new System.Drawing.Point(464, 32);
            this.cbVerbucht.Name = "cbVerbucht";
            this.cbVerbucht.Protected = true;
            this.cbVerbucht.ProtectedHelperMessage = null;
            this.cbVerbucht.Size = new System.Drawing.Size(92, 19);
            this.cbVerbucht.TabIndex = 26;
            this.cbVerbucht.TabStop = false;
            this.cbVerbucht.Text = "Gebucht";
            // 
            // cbDATEVausgelagert
            // 
            this.cbDATEVausgelagert.Location = new System.Drawing.Point(464, 50);
            this.cbDATEVausgelagert.Name = "cbDATEVausgelagert";
            this.cbDATEVausgelagert.Protected = true;
            this.cbDATEVausgelagert.ProtectedHelperMessage = null;
            this.cbDATEVausgelagert.Size = new System.Drawing.Size(120, 21);
            this.cbDATEVausgelagert.TabIndex = 1;
            this.cbDATEVausgelagert.TabStop = false;
            this.cbDATEVausgelagert.Text = "DATEV exportiert";
            // 
            // cbBezahlt
            // 
            this.cbBezahlt.Location = new System.Drawing.Point(464, 14);
            this.cbBezahlt.Name = "cbBezahlt";
            this.cbBezahlt.Protected = true;
            this.cbBezahlt.ProtectedHelperMessage = null;
            this.cbBezahlt.Size = new System.Drawing.Size(87, 19);
            this.cbBezahlt.TabIndex = 26;
            this.cbBezahlt.TabStop = false;
            this.cbBezahlt.Text = "Bezahlt";
            // 
            // cbAusgedruckt
            // 
            this.cbAusgedruckt.Location = new System.Drawing.Point(253, 14);
            this.cbAusgedruckt.Name = "cbAusgedruckt";
            this.cbAusgedruckt.Protected = true;
            this.cbAusgedruckt.ProtectedHelperMessage = null;
            this.cbAusgedruckt.Size = new System.Drawing.Size(95, 19);
            this.cbAusgedruckt.TabIndex = 26;
            this.cbAusgedruckt.TabStop = false;
            this.cbAusgedruckt.Text = "Ausgedruckt";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(157, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 21);
            this.label5.TabIndex = 22;
            this.label5.Text = "Version";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbVersion
            // 
            this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVersion.Location = new System.Drawing.Point(216, 16);
            this.tbVersion.MaxLength = 32767;
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Protected = true;
            this.tbVersion.ReadOnly = true;
            this.tbVersion.Size = new System.Drawing.Size(29, 21);
            this.tbVersion.TabIndex = 24;
            this.tbVersion.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.cbPackpläne);
            this.groupBox2.Controls.Add(this.lvPositionen);
            this.groupBox2.Controls.Add(this.buMengeGleichRestmenge);
            this.groupBox2.Location = new System.Drawing.Point(0, 232);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(668, 368);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Positionen";
            // 
            // cbPackpläne
            // 
            this.cbPackpläne.AutoSize = true;
            this.cbPackpläne.Checked = true;
            this.cbPackpläne.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPackpläne.Location = new System.Drawing.Point(16, 24);
            this.cbPackpläne.Name = "cbPackpläne";
            this.cbPackpläne.ProtectedHelperMessage = null;
            this.cbPackpläne.Size = new System.Drawing.Size(206, 19);
            this.cbPackpläne.TabIndex = 19;
            this.cbPackpläne.Text = "Verpackungspositionen erstellen";
            this.cbPackpläne.UseVisualStyleBackColor = true;
            // 
            // lvPositionen
            // 
            this.lvPositionen.AllowColumnReorder = true;
            this.lvPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvPositionen.DruckenErmöglichen = false;
            this.lvPositionen.EnablePositionsTextBoxen = true;
            this.lvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPositionen.FullRowSelect = true;
            this.lvPositionen.GridLines = true;
            this.lvPositionen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvPositionen.HideSelection = false;
            this.lvPositionen.IsVerkaufsbelegelistview = false;
            this.lvPositionen.Location = new System.Drawing.Point(0, 52);
            this.lvPositionen.MultiSelect = true;
            this.lvPositionen.Name = "lvPositionen";
            this.lvPositionen.Protected = true;
            this.lvPositionen.Size = new System.Drawing.Size(668, 316);
            this.lvPositionen.SpalteAnpassen = true;
            this.lvPositionen.TabIndex = 22;
            this.lvPositionen.UseCompatibleStateImageBehavior = false;
            this.lvPositionen.View = System.Windows.Forms.View.Details;
            // 
            // buMengeGleichRestmenge
            // 
            this.buMengeGleichRestmenge.Location = new System.Drawing.Point(457, 16);
            this.buMengeGleichRestmenge.Name = "buMengeGleichRestmenge";
            this.buMengeGleichRestmenge.Size = new System.Drawing.Size(135, 26);
            this.buMengeGleichRestmenge.TabIndex = 20;
            this.buMengeGleichRestmenge.Text = "Menge=Restmenge";
            // 
            // grpAllgemein
            // 
            this.grpAllgemein.Controls.Add(this.fenvitoLabel1);
            this.grpAllgemein.Controls.Add(this.tbEnergiekostenZuschlag);
            this.grpAllgemein.Controls.Add(this.fenvitoLabel2);
            this.grpAllgemein.Controls.Add(this.label4);
            this.grpAllgemein.Controls.Add(this.tbLieferantenNummer);
            this.grpAllgemein.Controls.Add(this.tbBelegNummer);
            this.grpAllgemein.Controls.Add(this.dateFällig);
            this.grpAllgemein.Controls.Add(this.lbFällig);
            this.grpAllgemein.Controls.Add(this.dateAusgang);
            this.grpAllgemein.Controls.Add(this.label12);
            this.grpAllgemein.Controls.Add(this.label1);
            this.grpAllgemein.Controls.Add(this.tbBelegRabatt);
            this.grpAllgemein.Controls.Add(this.label3);
            this.grpAllgemein.Controls.Add(this.label2);
            this.grpAllgemein.Controls.Add(this.tbSteuer);
            this.grpAllgemein.Controls.Add(this.cobBruttoNetto);
            this.grpAllgemein.Controls.Add(this.label9);
            this.grpAllgemein.Controls.Add(this.tbLieferant);
            this.grpAllgemein.Controls.Add(this.lbGeschäftspartner);
            this.grpAllgemein.Controls.Add(this.tbNettoGesamtWert);
            this.grpAllgemein.Controls.Add(this.label7);
            this.grpAllgemein.Controls.Add(this.laBelegnummer2);
            this.grpAllgemein.Controls.Add(this.tbBelegnummer2);
            this.grpAllgemein.Controls.Add(this.tbBruttoGesamtWert);
            this.grpAllgemein.Controls.Add(this.label8);
            this.grpAllgemein.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpAllgemein.Location = new System.Drawing.Point(0, 0);
            this.grpAllgemein.Name = "grpAllgemein";
            this.grpAllgemein.Size = new System.Drawing.Size(668, 152);
            this.grpAllgemein.TabIndex = 0;
            this.grpAllgemein.TabStop = false;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(513, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(16, 21);
            this.label4.TabIndex = 19;
            this.label4.Text = "%";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbLieferantenNummer
            // 
            this.tbLieferantenNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbLieferantenNummer.Location = new System.Drawing.Point(112, 88);
            this.tbLieferantenNummer.MaxLength = 32767;
            this.tbLieferantenNummer.Name = "tbLieferantenNummer";
            this.tbLieferantenNummer.Protected = true;
            this.tbLieferantenNummer.ReadOnly = true;
            this.tbLieferantenNummer.Size = new System.Drawing.Size(80, 21);
            this.tbLieferantenNummer.TabIndex = 18;
            this.tbLieferantenNummer.TabStop = false;
            // 
            // tbBelegNummer
            // 
            this.tbBelegNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBelegNummer.Location = new System.Drawing.Point(112, 26);
            this.tbBelegNummer.MaxLength = 32767;
            this.tbBelegNummer.Name = "tbBelegNummer";
            this.tbBelegNummer.Protected = true;
            this.tbBelegNummer.ReadOnly = true;
            this.tbBelegNummer.Size = new System.Drawing.Size(136, 21);
            this.tbBelegNummer.TabIndex = 17;
            this.tbBelegNummer.TabStop = false;
            // 
            // dateFällig
            // 
            this.dateFällig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateFällig.Location = new System.Drawing.Point(561, 24);
            this.dateFällig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateFällig.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateFällig.Name = "dateFällig";
            this.dateFällig.Protected = true;
            this.dateFällig.Size = new System.Drawing.Size(88, 21);
            this.dateFällig.TabIndex = 14;
            this.dateFällig.TabStop = false;
            this.dateFällig.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateFällig.Uhrzeitmöglich = false;
            // 
            // lbFällig
            // 
            this.lbFällig.Location = new System.Drawing.Point(474, 24);
            this.lbFällig.Name = "lbFällig";
            this.lbFällig.Size = new System.Drawing.Size(82, 21);
            this.lbFällig.TabIndex = 13;
            this.lbFällig.Text = "Liefertermin";
            this.lbFällig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateAusgang
            // 
            this.dateAusgang.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateAusgang.Location = new System.Drawing.Point(309, 26);
            this.dateAusgang.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateAusgang.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateAusgang.Name = "dateAusgang";
            this.dateAusgang.Protected = true;
            this.dateAusgang.Size = new System.Drawing.Size(88, 21);
            this.dateAusgang.TabIndex = 15;
            this.dateAusgang.TabStop = false;
            this.dateAusgang.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateAusgang.Uhrzeitmöglich = false;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(256, 26);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(50, 21);
            this.label12.TabIndex = 12;
            this.label12.Text = "Datum";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 21);
            this.label1.TabIndex = 1;
            this.label1.Text = "Belegnummer";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBelegRabatt
            // 
            this.tbBelegRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBelegRabatt.Location = new System.Drawing.Point(459, 56);
            this.tbBelegRabatt.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbBelegRabatt.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbBelegRabatt.Name = "tbBelegRabatt";
            this.tbBelegRabatt.Protected = true;
            this.tbBelegRabatt.ReadOnly = true;
            this.tbBelegRabatt.Size = new System.Drawing.Size(54, 21);
            this.tbBelegRabatt.TabIndex = 10;
            this.tbBelegRabatt.TabStop = false;
            this.tbBelegRabatt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(402, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 21);
            this.label3.TabIndex = 15;
            this.label3.Text = "Rabatt";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(441, 120);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 21);
            this.label2.TabIndex = 14;
            this.label2.Text = "Brutto";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbSteuer
            // 
            this.tbSteuer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSteuer.Location = new System.Drawing.Point(276, 120);
            this.tbSteuer.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbSteuer.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbSteuer.Name = "tbSteuer";
            this.tbSteuer.Protected = true;
            this.tbSteuer.ReadOnly = true;
            this.tbSteuer.Size = new System.Drawing.Size(110, 21);
            this.tbSteuer.TabIndex = 9;
            this.tbSteuer.TabStop = false;
            this.tbSteuer.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // cobBruttoNetto
            // 
            this.cobBruttoNetto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobBruttoNetto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobBruttoNetto.Location = new System.Drawing.Point(309, 56);
            this.cobBruttoNetto.Name = "cobBruttoNetto";
            this.cobBruttoNetto.Protected = true;
            this.cobBruttoNetto.SelectedID = 0;
            this.cobBruttoNetto.Size = new System.Drawing.Size(88, 23);
            this.cobBruttoNetto.TabIndex = 16;
            this.cobBruttoNetto.TabStop = false;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(225, 120);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(48, 21);
            this.label9.TabIndex = 13;
            this.label9.Text = "MwSt";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbLieferant
            // 
            this.tbLieferant.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbLieferant.Location = new System.Drawing.Point(192, 88);
            this.tbLieferant.MaxLength = 32767;
            this.tbLieferant.Name = "tbLieferant";
            this.tbLieferant.Protected = true;
            this.tbLieferant.ReadOnly = true;
            this.tbLieferant.Size = new System.Drawing.Size(457, 21);
            this.tbLieferant.TabIndex = 18;
            this.tbLieferant.TabStop = false;
            // 
            // lbGeschäftspartner
            // 
            this.lbGeschäftspartner.Location = new System.Drawing.Point(8, 88);
            this.lbGeschäftspartner.Name = "lbGeschäftspartner";
            this.lbGeschäftspartner.Size = new System.Drawing.Size(104, 21);
            this.lbGeschäftspartner.TabIndex = 13;
            this.lbGeschäftspartner.Text = "Kunde";
            this.lbGeschäftspartner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNettoGesamtWert
            // 
            this.tbNettoGesamtWert.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNettoGesamtWert.Location = new System.Drawing.Point(112, 120);
            this.tbNettoGesamtWert.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbNettoGesamtWert.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbNettoGesamtWert.Name = "tbNettoGesamtWert";
            this.tbNettoGesamtWert.Protected = true;
            this.tbNettoGesamtWert.ReadOnly = true;
            this.tbNettoGesamtWert.Size = new System.Drawing.Size(104, 21);
            this.tbNettoGesamtWert.TabIndex = 11;
            this.tbNettoGesamtWert.TabStop = false;
            this.tbNettoGesamtWert.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 120);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(62, 21);
            this.label7.TabIndex = 14;
            this.label7.Text = "Netto";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laBelegnummer2
            // 
            this.laBelegnummer2.Location = new System.Drawing.Point(8, 56);
            this.laBelegnummer2.Name = "laBelegnummer2";
            this.laBelegnummer2.Size = new System.Drawing.Size(104, 21);
            this.laBelegnummer2.TabIndex = 14;
            this.laBelegnummer2.Text = "Belegnummer 2";
            this.laBelegnummer2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBelegnummer2
            // 
            this.tbBelegnummer2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBelegnummer2.Location = new System.Drawing.Point(112, 56);
            this.tbBelegnummer2.MaxLength = 32767;
            this.tbBelegnummer2.Name = "tbBelegnummer2";
            this.tbBelegnummer2.Protected = true;
            this.tbBelegnummer2.ReadOnly = true;
            this.tbBelegnummer2.Size = new System.Drawing.Size(136, 21);
            this.tbBelegnummer2.TabIndex = 18;
            this.tbBelegnummer2.TabStop = false;
            // 
            // tbBruttoGesamtWert
            // 
            this.tbBruttoGesamtWert.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBruttoGesamtWert.Location = new System.Drawing.Point(486, 120);
            this.tbBruttoGesamtWert.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbBruttoGesamtWert.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbBruttoGesamtWert.Name = "tbBruttoGesamtWert";
            this.tbBruttoGesamtWert.Protected = true;
            this.tbBruttoGesamtWert.ReadOnly = true;
            this.tbBruttoGesamtWert.Size = new System.Drawing.Size(163, 21);
            this.tbBruttoGesamtWert.TabIndex = 11;
            this.tbBruttoGesamtWert.TabStop = false;
            this.tbBruttoGesamtWert.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(256, 56);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 21);
            this.label8.TabIndex = 12;
            this.label8.Text = "Bezug";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 45);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(378, 591);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 48;
            // 
            // tsÜbernehmen
            // 
            this.tsÜbernehmen.AutoSize = false;
            this.tsÜbernehmen.Image = ((System.Drawing.Image)(resources.GetObject("tsÜbernehmen.Image")));
            this.tsÜbernehmen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsÜbernehmen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsÜbernehmen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsÜbernehmen.Name = "tsÜbernehmen";
            this.tsÜbernehmen.Size = new System.Drawing.Size(70, 36);
            this.tsÜbernehmen.Text = "Komplett";
            this.tsÜbernehmen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsÜbernehmen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.Location = new System.Drawing.Point(649, 56);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(16, 21);
            this.fenvitoLabel1.TabIndex = 22;
            this.fenvitoLabel1.Text = "%";
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbEnergiekostenZuschlag
            // 
            this.tbEnergiekostenZuschlag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEnergiekostenZuschlag.Location = new System.Drawing.Point(595, 56);
            this.tbEnergiekostenZuschlag.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbEnergiekostenZuschlag.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbEnergiekostenZuschlag.Name = "tbEnergiekostenZuschlag";
            this.tbEnergiekostenZuschlag.Protected = true;
            this.tbEnergiekostenZuschlag.ReadOnly = true;
            this.tbEnergiekostenZuschlag.Size = new System.Drawing.Size(54, 21);
            this.tbEnergiekostenZuschlag.TabIndex = 20;
            this.tbEnergiekostenZuschlag.TabStop = false;
            this.toolTip.SetToolTip(this.tbEnergiekostenZuschlag, "Materialsteuerungszuschlag/ Energiekostenzuschlag (MTZ/ETZ)");
            this.tbEnergiekostenZuschlag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.Location = new System.Drawing.Point(535, 56);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(57, 21);
            this.fenvitoLabel2.TabIndex = 21;
            this.fenvitoLabel2.Text = "MTZ/ETZ";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // VerladungÜberführungFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1075, 673);
            this.Controls.Add(this.ucSuchPanel);
            this.Name = "VerladungÜberführungFormular";
            this.Text = "Überführung aus Belegen";
            this.Controls.SetChildIndex(this.panelDetails, 0);
            this.Controls.SetChildIndex(this.splitterDetails, 0);
            this.Controls.SetChildIndex(this.buttonpanel, 0);
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.panelDetails.ResumeLayout(false);
            this.splitterDetails.ResumeLayout(false);
            this.buttonpanel.ResumeLayout(false);
            this.tcFormular.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.grpAllgemein.ResumeLayout(false);
            this.grpAllgemein.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
		/// <summary>
		/// Created by the designer and placed on the toolbar by the constructor;
		/// OnToolstripItemClick compares against it.
		/// </summary>
		private System.Windows.Forms.ToolStripButton tsÜbernehmen;
        private WindowsControlLibrary.FenvitoCheckBox fenvitoCheckBox1;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
        /// <summary>
        /// Filled by MaskenLaden from the document surcharge; the designer makes it read-only.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEnergiekostenZuschlag;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel2;
    }
}
