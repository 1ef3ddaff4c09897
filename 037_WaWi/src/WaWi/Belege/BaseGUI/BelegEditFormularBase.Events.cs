/*
 * Menu and toolbar handlers for a document edit form, plus the form's close logic. The handlers
 * add, change, repair, move and delete the document's positions. Most of them read the selected
 * list row through AusgewähltePosition or lvPositionen.SelectedItems, change or save position
 * objects, and then rebuild the position list from the shared beleg with FillListview. The two
 * add-position handlers run a loop: each pass saves a placeholder position, opens a selection
 * dialog, and then either inserts the position or deletes it. OnClosing decides whether closing
 * goes ahead and refreshes the open list forms, and OnClosed then releases the document and its
 * controller.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.BaseGUI
{
    public partial class BelegEditFormularBase
    {
        #region Events

        #region miKonditionsartikel_Click

        /// <summary>
        /// Adds article positions one after another until the selection dialog stops asking for the
        /// next one, or until EinfügeTest refuses. The last position type is recorded as Artikel,
        /// not as a condition article, so the toolbar's New button repeats an article insert when
        /// the user setting keeps the last type.
        /// </summary>
        void miKonditonsartikel_Click(object sender, EventArgs e)
        {
            // Both menu entries must be enabled and the primary entry must be available. If either
            // entry is disabled the handler does nothing.
            if (!miKonditionsartikel.Enabled || !miKonditionsartikel2.Enabled || !miKonditionsartikel.Available) return;

            // Pending field values are applied and the business partner is checked before any
            // position is created. If either step fails, nothing is inserted.
            if (!WerteÜbernehmen()) return;
            if (!GeschäftspartnerTest()) return;

            SaveLVPosition();
            letzterPositionsTyp = WindowsControlLibrary.Belege.NeuPositionsTyp.Artikel;
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current.Konfig.ImmerletztenPositionsTyp)
            {
                tsNeuDropDown.ToolTipText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Erstellt eine neue Artikel-Position - F7");
                WindowsControlLibrary.Benutzerverwaltung.User.Current.Konfig.NeuPositionsTyp = letzterPositionsTyp;
            }
            tsNeuDropDown.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Neu");

            // The argument is true whenever the sender is not a MenuItem, which includes a null
            // sender, for example when the handler is called directly.
            EinfügeindexSetzen(GetEinfügeIndex(!(sender is MenuItem)));

            try
            {
                bool weiter = true;
                bool neu = true;
                bool LetzterIstUmwandlung = false;
                // Each pass creates one position. The loop ends when EinfügeTest fails, when the
                // dialog reports no next item, or after a conversion (Umwandlung).
                while (weiter)
                {
                    // Only the first pass calls EinfügeTest with true; every later pass calls it
                    // with false.
                    if (!EinfügeTest(neu)) break;
                    neu = false;

                    WaWi.Belege.Base.BasisArtikelPosition entity = new WaWi.Belege.Base.BasisArtikelPosition(beleg, WindowsControlLibrary.Belege.PositionsTyp.Artikel);
                    //Muß damit schon mal gesaved werden, weil sonst ja keine PosNr zur Verfügung steht für Artikelsuche und NummerID-Zuweisung
                    entity.BelegPositionsNummerHistorie = WaWi.Belege.Base.Belege.PositionenNummerHistoriefiltern(beleg, WaWi.Belege.Base.PosNummerierungsOptionen.Alle);
                    // The history flag is switched on only around Save and switched off straight
                    // after, so later saves of this entity run without it. Delete in the cancel
                    // branch uses the same pattern.
                    entity.belegpositonsnummerhistorieverwenden = true;
                    entity.Save();
                    entity.belegpositonsnummerhistorieverwenden = false;

                    DialogResult result;
                    using (DirektArtikelAuswahlDialog dialog = new DirektArtikelAuswahlDialog(entity, true,
                                                                                              buttonzustand,
                                                                                              IstVerkaufsbelegeAufrufer, beleg.Kurs, cbKonsignation.Checked, enableGAEB))
                    {
                        dialog.NettoGesamtwert = tbNettoGesamtwert.Value;
                        dialog.BruttoGesamtwert = tbBruttoGesamtwert.Value;
                        result = dialog.ShowDialog(this);

                        if (result == DialogResult.OK)
                        {
                            // Direct articles from a supplier list take their order number,
                            // drawing number and version from the linked supplier article when the
                            // dialog closes with OK.
                            if (entity.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.DirektArtikelLv)
                            {
                                entity.Bestellnummer = entity.Lieferantenartikel.Bestellnummer;
                                entity.Zeichnungsnummer = entity.Lieferantenartikel.Zeichnungsnummer;
                                entity.Version = entity.Lieferantenartikel.Version;
                            }

                            // Lifecycle creation is requested only when an article is set and its
                            // base article has Lebenslauf enabled. A position without an article
                            // yields false.
                            entity.LebenslaufErzeugen = entity.Artikel != null && entity.Artikel.BasisArtikel.Lebenslauf;

                            // The due date is captured before the insert and written back, both to
                            // the document and to the date field afterwards. Whatever
                            // InsertBelegPosition does to the due date is therefore undone.
                            DatabaseLibrary.ZephirDate bis = beleg.FälligkeitsDatum;
                            InsertBelegPosition(entity, true);
                            beleg.FälligkeitsDatum = bis;
                            dateFällig.ZephirValue = bis;
                            FireEvents(entity);
                            KonditionsmaskeSetzen(true);
                        }
                        else
                        {
                            // On cancel the placeholder saved above is removed again, with the
                            // same history flag around the call as for the save.
                            entity.belegpositonsnummerhistorieverwenden = true;
                            entity.Delete();
                            entity.belegpositonsnummerhistorieverwenden = false;
                        }
                        LetzterIstUmwandlung = dialog.Umwandlung;
                        // When the dialog reports a conversion, weiter is left as it was, and the
                        // block below ends the loop instead.
                        if (!dialog.Umwandlung) weiter = dialog.Nächster;
                    }

                    lvPositionen.FillListview(beleg);
                    // The new position is selected only when another pass follows.
                    if (weiter) Selektion(entity);
                    lvPositionen.EnsureVisible2(aktLVPosition);
                    lvPositionen.UpdateControls(lvPositionen.ScrollBarOffsetY());

                    // After a conversion, OK opens the new position for editing and Cancel
                    // restarts the article insert through miArtikel_Click. The loop always stops
                    // here.
                    if (LetzterIstUmwandlung)
                    {
                        if (result == DialogResult.OK)
                        {
                            Selektion(entity);
                            Bearbeiten();
                        }
                        else if (result == DialogResult.Cancel)
                        {
                            miArtikel_Click(null, null);
                        }
                        weiter = false;
                    }
                }
            }
            catch (ApplicationException ex) { ZephirEvents.Notification(ex); }
        }
        #endregion

        #region miKopieAnzeigen_Click

        /// <summary>
        /// Opens the bill of materials of the selected position in a dialog, only when that
        /// position is an article position of type Stückliste. In every other case it does nothing.
        /// </summary>
        private void miKopieAnzeigen_Click(object sender, EventArgs e)
        {
            WaWi.Belege.Interfaces.IArtikelPosition ap = AusgewähltePosition as WaWi.Belege.Interfaces.IArtikelPosition;

            if (ap != null && ap.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Stückliste)
            {
                using (WaWi.Stückliste.Edit_Form Dlg = new WaWi.Stückliste.Edit_Form(WindowsControlLibrary.Benutzerverwaltung.User.Current, ap.Stückliste, true, true))
                {
                    Dlg.ShowDialog(this);
                }
            }
        }
        #endregion

        #region miKopieren2_Click
        private void miKopieren2_Click(object sender, EventArgs e)
        {
            Kopieren();
        }
        #endregion

        #region miLieferdatumÄndern_Click

        /// <summary>
        /// Sets one delivery date on all selected rows. The dialog is pre-filled with the earliest
        /// delivery date found among them, or with today if none has one.
        /// </summary>
        private void miLieferdatumÄndern_Click(object sender, EventArgs e)
        {
            if (lvPositionen.SelectedItems == null || lvPositionen.SelectedItems.Count == 0) return;

            try
            {
                // DateTime.MaxValue serves as the start value for the minimum search. If it
                // survives the loop, no selected row had a delivery date. Example: dates of 12 May
                // and 3 May give 3 May as the default.
                DatabaseLibrary.ZephirDate min = DateTime.MaxValue;
                foreach (ListViewItem lvItem in lvPositionen.SelectedItems)
                {
                    WaWi.Belege.Interfaces.IArtikelPosition ap = lvItem.Tag as WaWi.Belege.Interfaces.IArtikelPosition;

                    // Rows that are not article positions, and article positions without a
                    // delivery date, are skipped.
                    if (ap != null && ap.MappedLieferfrist != null &&
                        min > ap.MappedLieferfrist)
                    {
                        min = ap.MappedLieferfrist;
                    }
                }
                if (min == DateTime.MaxValue)
                {
                    min = DateTime.Now;
                }
                using (LieferdatumDlg dlg = new LieferdatumDlg())
                {
                    dlg.dateTimePicker1.Value = min.Date;

                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // Only the date part of the picked value is kept.
                        min = dlg.dateTimePicker1.Value.Date;

                        foreach (ListViewItem lvItem in lvPositionen.SelectedItems)
                        {
                            WaWi.Belege.Interfaces.IArtikelPosition ap = lvItem.Tag as WaWi.Belege.Interfaces.IArtikelPosition;

                            if (ap != null)
                            {
                                ap.MappedLieferfrist = min;
                                // Lagerplanung muss gleichzeitig ebenfalls geändert werden, ansonsten Fehler, dass Einhaltung der Lieferfrist unsicher. (ZE-1591 / 22.2.21)
                                foreach (WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung l in ap.Lagerplanungen)
                                {
                                    // Every stock-planning entry of the position gets the same
                                    // date and is saved one by one, before the position itself.
                                    l.Termin = min.Date;
                                    l.Save();
                                }

                                // The list row is updated before the position is saved.
                                lvPositionen.UpdateListViewItem(lvItem, ap, 0);
                                ap.Save();
                            }
                        }
                    }
                    // This runs after the dialog closes, whether it returned OK or not. The
                    // due-date field is updated only when NeueLieferfristBerechnen returns true.
                    if (Beleg.NeueLieferfristBerechnen())
                    {
                        dateFällig.ZephirValue = Beleg.FälligkeitsDatum.Date;
                    }
                }
			}
			catch (Exception ex)
            {
                // Any exception from the whole block is shown to the user as its message text, and
                // the handler then returns.
                ZephirEvents.Notification(ex.Message);
            }
        }
        #endregion

        #region miLieferdetails_Click
        /// <summary>
        /// Shows availability details for the selected article position only. miVerfügbarkeit_Click
        /// passes all article positions of the document instead.
        /// </summary>
        private void miLieferdetails_Click(object sender, EventArgs e)
        {
            using (Lieferdetails dlg = new Lieferdetails())
            {
                dlg.VerfügbarkeitAnzeigen(this, AusgewählteArtikelPosition);
            }
        }
        #endregion

        #region miLieferFix_Click
        /// <summary>
        /// Toggles the fixed-delivery flag of the document. Red label colours and the menu text
        /// show the current state.
        /// </summary>
        private void miLieferFix_Click(object sender, EventArgs e)
        {
            if (!beleg.IstFix)
            {
                beleg.IstFix = true;
                dateFällig.ForeColor = System.Drawing.Color.Red;
                lbFällig.ForeColor = System.Drawing.Color.Red;
                miLieferFix.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Liefertermin normal");
            }
            else
            {
                beleg.IstFix = false;
                lbFällig.ForeColor = Control.DefaultForeColor;
                dateFällig.ForeColor = Control.DefaultForeColor;
                miLieferFix.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Liefertermin fix");
            }

            // The question is asked only if the document has article positions. On Yes each
            // position gets the document's new flag and is saved.
            if (beleg.ArtikelPositionen.Count > 0)
            {
                if (MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Liefertermin-Status wurde geändert. Soll dieser Status für alle Positionen übernommen werden?"),
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Für alle Artikelpositionen übernehmen"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    foreach (WaWi.Belege.Interfaces.IArtikelPosition posi in beleg.ArtikelPositionen)
                    {
                        posi.IstFix = beleg.IstFix;
                        posi.Save();
                    }
                }
            }

            // The document is marked modified and saved, even when the user answered No, and the
            // list is then rebuilt to show the new state.
            Beleg.SetModified();
            Speichern();

            lvPositionen.FillListview(beleg);
        }
        #endregion

        #region miLöschen2_Click

        void miLöschen2_Click(object sender, EventArgs e)
        {
            Löschen();
        }
        #endregion

        #region miReparieren_Click

        /// <summary>
        /// Resets called-off and returned quantities on the article positions of a document that
        /// has no follow-up positions. Invoice and credit documents are never touched.
        /// </summary>
        void miReparieren_Click(object sender, EventArgs e)
        {
            string text;
            int anzahl = 0;

            WindowsControlLibrary.Belege.BelegTyp bt = beleg.BelegTyp;
            if (WindowsControlLibrary.Belege.BelegTypen.IsRechnungsbeleg(bt) || WindowsControlLibrary.Belege.BelegTypen.IsGutschriftbeleg(bt))
            {
                text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Es wurden keine Positionen repariert.");
            }
            else
            {
                string strsql;

                // Main documents count order positions that are linked to purchase positions. All
                // other documents count purchase positions whose predecessor is one of this
                // document's positions. The document ID is appended to the SQL text as is.
                if (WindowsControlLibrary.Belege.BelegTypen.IsHauptbeleg(bt))
                {
                    strsql = "SELECT COUNT(*) FROM bestellungartikelpositionen bap JOIN einkaufartikelpositionen eap ON bap.BestellungArtikelPositionenID=eap.BestellungArtikelPositionenID JOIN einkaufbeleg eb ON bap.BestellungID=eb.BelegID WHERE eb.BelegID=" + beleg.ID;
                }
                else
                {
                    strsql = "SELECT COUNT(*) FROM einkaufartikelpositionen eap1 JOIN einkaufartikelpositionen eap2 ON eap1.EinkaufArtikelPositionenID=eap2.VorgaengerPositionID WHERE eap1.BelegID=" + beleg.ID;
                }

                object oAnzahl = dbConn.getScalar(strsql);
                // Positions are changed only if the count is exactly zero. A null result, like a
                // non-zero count, leads to the "already has follow-up positions" message.
                if (oAnzahl != null && Convert.ToInt32(oAnzahl) == 0)
                {
                    foreach (WaWi.Belege.Interfaces.IArtikelPosition ap in beleg.ArtikelPositionen)
                    {
                        // Only positions with a called-off quantity above zero count as repaired.
                        // Example: quantities 5, 0 and 2 reset two positions, and the message
                        // reports 2.
                        if (ap.AbgerufeneMenge > 0)
                        {
                            anzahl++;
                            ap.AbgerufeneMenge = 0;
                            ap.RetoureMenge = 0;
                            ap.Save();
                        }
                    }

                    if (anzahl == 0)
                    {
                        text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Es wurden keine Positionen repariert.");
                    }
                    else
                    {
                        // The full check and the list refresh run only when at least one position
                        // was changed.
                        beleg.KomplettPrüfung();
                        lvPositionen.RefreshItems();
                        text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Es wurden {0} Position(en) repariert.", anzahl);
                    }
                }
                else
                {
                    text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Beleg hat bereits Folgepositionen und kann daher nicht repariert werden.");
                }
            }

            System.Windows.Forms.MessageBox.Show(this, text, WindowsControlLibrary.Globalization.Sprachtools.Translate("Belegreparatur"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }
        #endregion

        #region miStaffelnEinfügen_Click
        /// <summary>
        /// Creates one alternative position per tier discount chosen in the dialog, each a copy of
        /// the selected position with the tier's quantity and price.
        /// </summary>
        private void miStaffelnEinfügen_Click(object sender, EventArgs e)
        {
            if (AusgewählteArtikelPosition == null) return;

            try
            {
                WaWi.Belege.Interfaces.IArtikelPosition ap = AusgewählteArtikelPosition;
                WaWi.Belege.Base.BasisArtikelPosition basisap = ap as WaWi.Belege.Base.BasisArtikelPosition;

                // For purchase documents with an article and a business partner, the article must
                // have a supplier article. Otherwise only a notice is shown and nothing is
                // created.
                if (WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) &&
                    ap != null &&
                    DatabaseLibrary.Base.DatensatzToolkit.IsValidID(ap.ArtikelID) &&
                    DatabaseLibrary.Base.DatensatzToolkit.IsValidID(beleg.GeschäftspartnerID) &&
                    !DatabaseLibrary.Base.DatensatzToolkit.IsValidID(ap.LieferantenartikelID))
                {
                    System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Staffeln können erst hinzugefügt werden, wenn für diesen Artikel ein Katalogartikel beim gewählten Lieferanten angelegt wurde."),
                        WindowsControlLibrary.Globalization.Sprachtools.Translate("Warnung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                using (StaffelpositionenErzeugenDialog dlg = new StaffelpositionenErzeugenDialog(ap, beleg.FälligkeitsDatum.Date, beleg.BelegDatum, Beleg.BelegTyp, beleg.BelegNummer2))
                {
                    //Einstellung weitergeben ob Staffeln ohne Ablaufdatum gespeichert werden sollen
                    dlg.StaffelnOhneAblaufdatum = WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().KundenpreiseOhneAblaufdatumSpeichern;
                    dlg.BelegNummer = beleg.BelegNummer;
                    dlg.IsLieferant = beleg.Geschäftspartner is WaWi.Geschäftspartner.Lieferant;
                    dlg.BelegNummer2 = beleg.BelegNummer2; //optionale beleg-nummer ist nun d. Gültigkeitsbeginn

                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // The insert index is set once, and all tier positions go in from there.
                        EinfügeindexSetzen(GetEinfügeIndex(false));

                        foreach (WaWi.Artikel.Rabatte.Rabatt rabatt in dlg.AusgewählteRabatte)
                        {
                            WaWi.Belege.Interfaces.IArtikelPosition newap = new WaWi.Belege.Base.BasisArtikelPosition(beleg, basisap, basisap.Menge, WindowsControlLibrary.Belege.Preisbasis.Automatisch);

                            // Short text and long text are cleared from the print view flags of
                            // each copy. All other flags stay as they were copied.
                            newap.ArtikelDruckAnsicht &= ~(WindowsControlLibrary.Belege.ArtikelDruckAnsicht.Kurztext | WindowsControlLibrary.Belege.ArtikelDruckAnsicht.Langtext);

                            // The percentage comes from the discount's price-list table, indexed
                            // by the business partner's price list.
                            decimal proz = rabatt.Preisliste[ap.Beleg.Geschäftspartner.Preisliste];

                            // Sales documents compute a net sales price from the percentage, and
                            // purchase documents a purchase price. In both cases the result is
                            // then passed through WertAnzeigen with the document's price decimal
                            // setting.
                            if (WindowsControlLibrary.Belege.BelegTypen.IsVerkaufbeleg(Beleg.BelegTyp))
                            {
                                newap.EinzelPreis = newap.Artikel.GetVK(proz, WindowsControlLibrary.Belege.BruttoNetto.Netto, basisap.Beleg.BruttoNetto);
                            }
                            else
                            {
                                newap.EinzelPreis = newap.Artikel.GetEK(proz, basisap.Beleg.BruttoNetto);
                            }

                            newap.EinzelPreis = beleg.WertAnzeigen(newap.EinzelPreis, beleg.NksPreise);

                            newap.Menge = rabatt.Menge;
                            // The cost price is derived from costs at the tier quantity, which is
                            // why Menge is set just before it.
                            newap.EKP = newap.Artikel.GetSelbstkostenpreis(WaWi.Belege.Base.PositionsToolkit.GetKosten(newap, newap.Menge, null));
                            newap.AlternativPosition = WaWi.Belege.Base.AlternativPosition.Alternativ;
                            newap.Save();
                            // The staffeleinfügen flag is set before every insert, so
                            // InsertBelegPosition sees it for each tier position.
                            staffeleinfügen = true;
                            InsertBelegPosition(newap, true);
                        }

                        lvPositionen.FillListview(beleg);
                    }
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex.Message);
            }
        }
        #endregion

        #region miSteuerobjekt_Click

        /// <summary>
        /// This handler checks the miFormatPosition entries, not an entry of its own. It runs if at
        /// least one of the two is enabled and the primary one is available, and then adds a text
        /// position with true, whereas miText_Click passes false.
        /// </summary>
        private void miSteuerobjekt_Click(object sender, EventArgs e)
        {
            if (!this.miFormatPosition.Enabled && !this.miFormatPosition2.Enabled) return;
            if (!this.miFormatPosition.Available) return;

            NeueTextposition(true);
        }
        #endregion

        #region miStückliste_Click

        /// <summary>
        /// Adds bill-of-materials positions in a loop, in the same way as the article handler
        /// above, but without conversion handling.
        /// </summary>
        void miStückliste_Click(object sender, EventArgs e)
        {
            if (!miStückliste.Enabled || !miStückliste2.Enabled || !miStückliste.Available) return;

            if (!WerteÜbernehmen()) return;
            if (!GeschäftspartnerTest()) return;

            SaveLVPosition();
            letzterPositionsTyp = WindowsControlLibrary.Belege.NeuPositionsTyp.Stückliste;

            if (WindowsControlLibrary.Benutzerverwaltung.User.Current.Konfig.ImmerletztenPositionsTyp)
            {
                tsNeuDropDown.ToolTipText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Erstellt eine neue Stücklisten-Position - F7");
                WindowsControlLibrary.Benutzerverwaltung.User.Current.Konfig.NeuPositionsTyp = letzterPositionsTyp;
            }
            tsNeuDropDown.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Neu");

            EinfügeindexSetzen(GetEinfügeIndex(!(sender is MenuItem)));

            try
            {
                bool weiter = true;
                bool neu = true;
                while (weiter)
                {
                    if (!EinfügeTest(neu))
                        break;

                    neu = false;

                    WaWi.Belege.Interfaces.IArtikelPosition ap = new WaWi.Belege.Base.BasisArtikelPosition(beleg, WindowsControlLibrary.Belege.PositionsTyp.Stückliste);
                    // The position is saved before its defaults are set. The storage location,
                    // cost centre and cost unit are taken from the form's default controls and
                    // stay null when those controls have none.
                    ap.Save();

                    ap.ZielLager = ucDefaultLager.LagerBereich == null ? null : ucDefaultLager.LagerBereich.DefaultLagerPlatz;
                    ap.Kostenstelle = ucDefaultKostenstelle.Kostenstelle != null ? ucDefaultKostenstelle.Kostenstelle : null;
                    ap.Kostenträger = ucDefaultKostenträger.Kostenstelle != null ? ucDefaultKostenträger.Kostenstelle : null;

                    using (StücklistenAuswahlDialog dlg = new StücklistenAuswahlDialog(ap, true, buttonzustand, IstVerkaufsbelegeAufrufer))
                    {
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            // When splitting is chosen, the bill of materials is expanded into the
                            // document at the current insert index, and the placeholder position
                            // is then deleted. Otherwise the placeholder itself is inserted, and
                            // the due date is kept as in the article handler.
                            if (dlg.Aufteilen)
                            {
                                StücklisteInBelegAufteilen(ap, dlg.Stückliste, ap.Menge, einfügeIndex);
                                ap.Delete();
                            }
                            else
                            {
                                DatabaseLibrary.ZephirDate bis = beleg.FälligkeitsDatum;
                                InsertBelegPosition(ap, true);
                                beleg.FälligkeitsDatum = bis;
                                dateFällig.ZephirValue = bis;
                            }

                            // FireEvents runs for both outcomes of OK, including the split case,
                            // where the placeholder has already been deleted.
                            FireEvents(ap);
                        }
                        else
                        {
                            ap.Delete();
                        }
                        weiter = dlg.Nächster;
                    }

                    lvPositionen.FillListview(beleg);
                    if (weiter) Selektion(ap);
                    lvPositionen.EnsureVisible2(aktLVPosition);
                    lvPositionen.UpdateControls(lvPositionen.ScrollBarOffsetY());
                }
                // The tax key mask is reloaded once, after the loop ends, whether it ended by the
                // dialog or by a failed EinfügeTest. It is not reloaded when an
                // ApplicationException is caught.
                SteuerschlüsselMaskenladen();
            }
            catch (ApplicationException ex) { ZephirEvents.Notification(ex); }
        }
        #endregion

        #region miTechnologie_Click

        private void miTechnologie_Click(object sender, EventArgs e)
        {
            WaWi.Belege.Interfaces.IArtikelPosition artPosi = AusgewähltePosition as WaWi.Belege.Interfaces.IArtikelPosition;
            if (artPosi == null) return;

            // A line without an article yields no base article and gets the info message below.
            WaWi.Artikel.Artikelstamm.BasisArtikel artikel = artPosi.Artikel != null ? artPosi.Artikel.BasisArtikel : null;

            // The technology dialog is shown only for production articles.
            if (artikel != null && artikel.ArtikelTyp == WaWi.Artikel.Artikelstamm.ArtikelTyp.Produktionsartikel)
            {
                using (WaWi.Belege.Spezial.TechnologieAnzeigenDialog dlg = new WaWi.Belege.Spezial.TechnologieAnzeigenDialog(artikel))
                {
                    dlg.ShowDialog(this);
                }
            }
            else
            {
                MessageBox.Show(this,WindowsControlLibrary.Globalization.Sprachtools.Translate("Der ausgewählte Artikel ist kein Produktionsartikel."), WindowsControlLibrary.Globalization.Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion

        #region miDirektartikelZuStammartikel_Click
        /// <summary>
        /// Opens a new-article form pre-filled with the direct article's texts. If a variant was
        /// chosen that is not locked and the user agrees, the position then points to that
        /// article's number.
        /// </summary>
        private void miDirektartikelZuStammartikel_Click(object sender, EventArgs e)
        {
            WaWi.Belege.Interfaces.IArtikelPosition artPosi = AusgewähltePosition as WaWi.Belege.Interfaces.IArtikelPosition;
            if (artPosi == null) return;

            using (WaWi.Artikel.Artikelstamm.ArtikelFormular dlg = new WaWi.Artikel.Artikelstamm.ArtikelFormular("", artPosi.ArtikelNummer2, artPosi.Bezeichnung1, artPosi.Bezeichnung2, artPosi.KurzText, artPosi.LangText, false))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    if (dlg.GewählteVariante != null && !dlg.GewählteVariante.BasisArtikel.ArtikelSperre)
                    {
                        if (MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Möchten Sie den Direktartikel durch den angelegten Artikel ersetzen?"), "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            WaWi.Artikel.Artikelstamm.Artikel ar = dlg.GewählteVariante;
                            artPosi.ArtikelNummer = ar.Nummer;
                            // Only the article-number cell of the first selected row is rewritten
                            // in place. The list is not rebuilt here, and the position is not
                            // saved in this method.
                            lvPositionen.SelectedItems[0].SubItems[lvPositionen.chArtikelNr.Index].Text = artPosi.ArtikelNummer;
                        }
                    }
                }
            }
        }
        #endregion

        #region miText_Click

        /// <summary>
        /// A text position is added if either text menu entry is enabled and the primary one is
        /// available.
        /// </summary>
        void miText_Click(object sender, EventArgs e)
        {
            if (!this.miText.Enabled && !this.miText2.Enabled) return;
            if (!this.miText.Available) return;

            NeueTextposition(false);
        }
        #endregion

        #region miÜbernehmen_Click

        void miÜbernehmen_Click(object sender, EventArgs e)
        {
            BelegÜbernahme();
        }
        #endregion

        #region miVerfügbarkeit_Click

        private void miVerfügbarkeit_Click(object sender, EventArgs e)
        {
            using (Lieferdetails dlg = new Lieferdetails())
            {
                dlg.VerfügbarkeitAnzeigen(this, beleg.ArtikelPositionen);
            }
        }
        #endregion

        #region miVerschiebenAn_Click
        /// <summary>
        /// Moves the first selected row to a position picked in a dialog. The dialog counts from
        /// one and the list from zero, so position 3 becomes index 2.
        /// </summary>
        private void miVerschiebenAn_Click(object sender, EventArgs e)
        {
            bool isok = false;
            int Nr = 0;
            using (WaWi.Belege.BaseGUI.PositionenVerschiebenDialog pvd = new WaWi.Belege.BaseGUI.PositionenVerschiebenDialog(lvPositionen.Items))
            {
                pvd.ShowDialog();
                if (pvd.DialogResult == DialogResult.OK)
                {
                    Nr = pvd.Position - 1;
                    isok = true;
                }

            }
            if (isok)
            {
                lvPositionen.Verschieben(lvPositionen.SelectedItems[0], Nr, false);
            }


        }
        #endregion

        #region miZeileEinfügen_Click

        /// <summary>
        /// Inserts an empty text position at the insert index, only while a position is selected.
        /// It then scrolls to the new row first and to the saved list position after that.
        /// </summary>
        void miZeileEinfügen_Click(object sender, EventArgs e)
        {
            if (AusgewähltePosition != null)
            {
                SaveLVPosition();

                WaWi.Belege.Interfaces.ITextPosition entity = new WaWi.Belege.Base.BestellungTextPosition(beleg);
                EinfügeindexSetzen(GetEinfügeIndex(false));
                InsertBelegPosition(entity, true);
                lvPositionen.FillListview(beleg);

                lvPositionen.Items[entity.Index].EnsureVisible();

                lvPositionen.EnsureVisible2(aktLVPosition);
            }
        }
        #endregion

        #region OnClosed

        /// <summary>
        /// The document is disposed only if it was deleted. The controller is released only if this
        /// form owns its release: its token is removed and its lock flag cleared before Dispose.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e); //Schließen

            if (beleg != null && beleg.IsDeleted)    //03.04.07 (Mantis:128801)
            {
                beleg.Dispose();
                beleg = null;
            }
            if (belegControllerFreigeben && belegController != null)
            {
                belegController.RemoveToken(token); //07.08.07 MantisID:138509
                belegController.DisposeSperre = false;  //14.09.05 MantisID:139478
                belegController.Dispose(); //21.11.2014 ZE-638
            }
        }
        #endregion

        #region OnClosing
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The flag is true only while the base closing logic runs, and it is reset before this
            // form's own save prompt below.
            skipSpeicherabfrage = true; //2.2.10, siehe 18439

            base.OnClosing(e); //Schließen
            skipSpeicherabfrage = false;
            if (istgeschlossen) return; //if bereits closed/closing, kein 2ter Aufruf (nicht schön, aber funktioniert)

            isClosing = true;
            try
            {
                // Closing is cancelled when the save prompt returns false, unless the previous
                // attempt failed. Example: the first close throws, sets the flag and cancels; the
                // second close then goes through even if the prompt returns false, and the flag is
                // cleared.
                if (!Speicherabfrage() && !fehlerBeimSpeichern)
                {
                    e.Cancel = true;
                }
                fehlerBeimSpeichern = false;
            }
            catch (Exception ex)
            {
                fehlerBeimSpeichern = true;
                e.Cancel = true;
                MessageBox.Show(this, "[TRACE #002] Es ist ein Fehler beim Speichern aufgetreten!" + "\r\n" + "\r\n" + ex.Message);
            }

            // The purchase or sales list form is looked up and refreshed only if closing goes
            // ahead, the document exists and it was not handed on for further use. Inside this
            // branch the last argument is always true.
            if (!e.Cancel && beleg != null && !überfuehrtzumweiterverwenden)
            {
                if (WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
                {
                    WaWi.Belege.Einkauf.EinkaufsBelegeFormular einkaufsbelege = WindowsControlLibrary.Base.MdiHelper.CheckFormularInstance_ReturnForm(typeof(WaWi.Belege.Einkauf.EinkaufsBelegeFormular), "Einkaufsbelege", !überfuehrtzumweiterverwenden) as WaWi.Belege.Einkauf.EinkaufsBelegeFormular;
                    if (einkaufsbelege != null)
                    {
                        if (UpdateNachSchließen)
                        {
                            einkaufsbelege.SucheBeginnenMitAuswahl();
                            einkaufsbelege.UpdateFolgeBelegListView();
                        }
                    }
                }
                else
                {
                    WaWi.Belege.Verkauf.VerkaufsBelegeFormular verkaufsbelege = WindowsControlLibrary.Base.MdiHelper.CheckFormularInstance_ReturnForm(typeof(WaWi.Belege.Verkauf.VerkaufsBelegeFormular), "Verkaufsbelege", !überfuehrtzumweiterverwenden) as WaWi.Belege.Verkauf.VerkaufsBelegeFormular;
                    if (verkaufsbelege != null)
                    {
                        if (UpdateNachSchließen)
                        {
                            verkaufsbelege.SucheBeginnenMitAuswahl();
                            verkaufsbelege.UpdateFolgeBelegListView();
                        }
                    }
                }
            }
            isClosing = false;
            // Both flags are reset on every call, whether the close is cancelled or not.
            überfuehrtzumweiterverwenden = false;

            if (!e.Cancel)      //13.10.10 MantisID:0000031
                istgeschlossen = true;

            // For open documents that allow condition articles, the checkbox state is stored as a
            // user value, under a key built from the Konditionsartikel name and the document ID.
            if (!beleg.Abgeschlossen && konditionsartikelmöglich)
            {
                WindowsControlLibrary.Benutzerverwaltung.User.Current.SetBoolValue(GetType(), WindowsControlLibrary.Benutzerverwaltung.User.Konditionsartikel + Beleg.ID.ToString(), cbKonditionsartikel.Checked);
            }
        }
        #endregion

        #region OnToolstripItemClick
        /// <summary>
        /// Routes toolbar clicks to the form's actions. Unhandled items and Beenden go to the base
        /// class.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            switch (SelectToolStripItemClickedCase(e.ClickedItem))
            {
                case WaWi.Belege.Base.eIC_BEFB.tsBeenden:
                    // A pending address change is dropped when the document has no delivery
                    // addresses, before the base class handles closing.
                    if (anschriftGeändert && beleg.Lieferanschriften.Count == 0)
                        anschriftGeändert = false;
                    base.OnToolstripItemClick(e);
                    break;
                case WaWi.Belege.Base.eIC_BEFB.tsÜbernehmenDropDown:
                    // The drop-down items act only when ButtonPressed is true. Otherwise the click
                    // does nothing.
                    if (tsÜbernehmenDropDown.ButtonPressed)
                    {
                        WindowsControlLibrary.Misc.Toolkit.BeginWait();
                        BelegÜbernahme();
                        WindowsControlLibrary.Misc.Toolkit.EndWait();
                    }
                    break;
                case WaWi.Belege.Base.eIC_BEFB.tsÜbernehmen:
                    // The wait cursor is shown around the takeover. EndWait is called only if
                    // BelegÜbernahme returns normally.
                    WindowsControlLibrary.Misc.Toolkit.BeginWait();
                    BelegÜbernahme();
                    WindowsControlLibrary.Misc.Toolkit.EndWait();
                    break; ;
                case WaWi.Belege.Base.eIC_BEFB.tsÜberführen:
                    ÜberführungsMenuAnzeigen();
                    break;
                case WaWi.Belege.Base.eIC_BEFB.tsAbschließen:
                    FunktionsMenuAnzeigen();
                    break;
                case WaWi.Belege.Base.eIC_BEFB.tsSenden:
                    BelegSenden();
                    break;
                case WaWi.Belege.Base.eIC_BEFB.tsDruckenDropDown:
                    if (tsDruckenDropDown.ButtonPressed)
                    {
                        Drucken();
                    }
                    break;
                case WaWi.Belege.Base.eIC_BEFB.tsNeuDropDown:
                    if (tsNeuDropDown.ButtonPressed)
                    {
                        Neu();
                    }
                    break;
                case WaWi.Belege.Base.eIC_BEFB.tsBearbeiten:
                    Bearbeitungsschleife();
                    break;
                case WaWi.Belege.Base.eIC_BEFB.None:
                default:
                    base.OnToolstripItemClick(e);
                    break;
            }
        }
        #endregion

        #endregion
    }
}
