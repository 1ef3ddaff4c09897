/*
 * Handles the work-step positions of a technology shown in the tree list view tlvArbeitsgänge:
 * copying, adding and deleting positions, running the cost calculation and filling the header
 * tabs. Each edit returns early when Änderungssperre is set. After a change the tree is renumbered
 * or reloaded, the buttons are updated and Speicherabfrage is called. MaskenLaden fills each
 * header tab only while it is selected, and the flags stammloaded, printLoaded, kostenloaded,
 * dokumenteloaded and verantwortBereichLoad make most tabs load just once. Kalkulieren clears
 * dokumenteloaded so the documents tab is built again after a new calculation is chosen.
 */
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using System;
using System.Data;
using System.Windows.Forms;
using PPS.Planung.Technologien.PositionenUndCollections;
using DatabaseLibrary;
using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WaWi;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Controls;
using PPS.Planung.Technologien.Logging;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;



namespace PPS.Planung.Technologien
{
    public partial class TechnologieEditForm : WindowsControlLibrary.Base.ZephirBaseForm2, WindowsControlLibrary.Interfaces.ITechnologieEditForm, IDisposable
	{
        /// <summary>
        /// Copies a top-level position to the end of the current technology. Whether or not a
        /// position was copied, the conditions are taken over and refreshed and the tree is
        /// collapsed and renumbered.
        /// </summary>
        private void ItemPosKopieren(TreeListViewItem Tlvi)
        {
            if (Änderungssperre) return;

            // Only top-level positions can be copied. A null item is let through to the else
            // branch, where no position is copied.
            if (Tlvi != null && Tlvi.Level > 0)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Unterpositionen können nicht kopiert werden."));
            }
            else
            {
                // Passing null as the selected item makes the copy go to the end of the list with
                // the highest position number, not next to the original.
                if (Tlvi != null && Tlvi.Tag is TechnologiePosition)
                {
                    NeuePositionAnfügen((TechnologiePosition)Tlvi.Tag, null);
                }
                aktTechnologie.ÜbernehmeBedingungen();
                AktualisiereBedingungen();
                tlvArbeitsgänge.CollapseAll();
                tlvArbeitsgänge.NeuNummerieren();
            }
        }

        /// <summary>
        /// Fills the cost tab from the current calculation. Nothing happens when there is none, so
        /// the fields keep their earlier values.
        /// </summary>
        private void KalkulationLaden()
        {
            if (aktTechnologie.AktKalkulation != null)
            {
                tbKalkBetriebsm.Value = aktTechnologie.AktKalkulation.FaktorMaterial;
                tbKalkFremd.Value = aktTechnologie.AktKalkulation.FaktorFremdleistung;
                tbKalkLohn.Value = aktTechnologie.AktKalkulation.FaktorPersonal;
                tbKalkRess.Value = aktTechnologie.AktKalkulation.FaktorRessourcen;
                ucDateKalkAm.ZephirValue = aktTechnologie.AktKalkulation.ZuletztKalkAm;
                ucDateWaWiÜbernommen.ZephirValue = aktTechnologie.AktKalkulation.ZuletztInWawiÜbernommen;
                laMitarbeiter.Text = aktTechnologie.AktKalkulation.Bearbeiter.VollName;

                ucKalkStaffelErgebnis.Init(aktTechnologie.AktKalkulation);

                // The two radio buttons are exclusive: exactly one is checked, taken from the
                // technology's scrap setting. Protected is cleared on both so the user can switch
                // them.
                this.rbAusBezProdmenge.Checked = aktTechnologie.AusschussNachProduktionsmenge;
                this.rbAusBezGutmenge.Checked = !this.rbAusBezProdmenge.Checked;
                this.rbAusBezProdmenge.Protected = false;
                this.rbAusBezGutmenge.Protected = false;
                // The label follows the calculation's own scrap setting, not the technology's.
                // Scrap counted on production quantity is subtracted, scrap counted on good
                // quantity is added.
                if (aktTechnologie.AktKalkulation.AusschussNachProduktionsmenge)
                {
                    laAusschussStrategie.Text = Sprachtools.Translate("abzügl.");
                }
                else
                {
                    laAusschussStrategie.Text = Sprachtools.Translate("zuzügl.");
                }
            }
        }

        /// <summary>
        /// Checks that there are positions, that the calculation may run, that units agree and that
        /// no article is blocked. Only then does it update own-work and resource costs and open
        /// KalkulationForm. The whole run sits inside a database transaction that is rolled back on
        /// an ApplicationException. Other exception types are not caught here.
        /// </summary>
        private void Kalkulieren(bool BDefaultKalkulation)
        {
            if (aktTechnologie != null)
            {
                if (aktTechnologie.Positioncollection.Count == 0)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Keine Elemente zum Kalkulieren hinterlegt!"));
                }
                else
                {
                    using (TransactionWrapper transaction = TransactionWrapper.Wrap(User.Current.Datenbankverbindung))
                    {
                        try
                        {
                            // Calls the short-text tab's leave handler directly before
                            // calculating. It gets null for sender and event arguments, so that
                            // handler must not use them.
                            tabSprachenKurztext_Leave(null, null);
                            TechnologiePosition artikelPositionMitFehler = null;

                            // If there is no current calculation or this check fails, no branch
                            // runs and no message is shown. Only the focus is reset at the end.
                            if (aktTechnologie.AktKalkulation != null && aktTechnologie.AktKalkulation.CheckPositionZumKalkulieren()) // prüfen, ob irgendeine Position keinen Preis hat
                            {
                                if (aktTechnologie.EinheitenkonfliktLosgrößeLetzterAG())
                                {
                                    string strKat = Sprachtools.Translate("nicht definiert");
                                    TechnologiepositionCollection coll = aktTechnologie.Positioncollection;

                                    // Finds the position with the highest position number, taken
                                    // as the last work step. For numbers 10, 30, 20 the loop keeps
                                    // 30.
                                    if (coll.Count > 0)
                                    {
                                        TechnologiePosition lastAG = coll[0];
                                        for (int l = 1; l < coll.Count; ++l)
                                        {
                                            if (coll[l].PositionsNummer > lastAG.PositionsNummer)
                                            {
                                                lastAG = coll[l];
                                            }
                                        }
                                        // Any null or failure along the chain to the unit category
                                        // is swallowed. The message then shows the translated
                                        // "nicht definiert".
                                        try
                                        {
                                            strKat = lastAG.Arbeitsgang.Bearbeitungsmenge.AktEinheit.Kategorie.Bezeichnung;
                                        }
                                        catch { }
                                    }
                                    
                                    
                                    MessageBox.Show(this, Sprachtools.Translate("Technologie {0} - {1}: Die Einheiten der Ausbringmenge des letzten Arbeitsganges (Kategorie: {2}) und der Losgröße der Technologie (Kategorie: {3}) sind verschieden!\r\n", 
                                        aktTechnologie.TechnologieNummer,
                                        aktTechnologie.Bezeichnung,
                                        strKat, 
                                        aktTechnologie.Losgröße.AktEinheit.Kategorie.Bezeichnung)
                                        , Sprachtools.Translate("Kalkulation"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    // A blocked article stops the calculation. If the blocking
                                    // position is known, it is selected and its material dialog is
                                    // opened so the user can correct it, and saving is then
                                    // offered.
                                    if (aktTechnologie.AbbruchBeiArtikelSperre(out artikelPositionMitFehler))
                                    {
                                        if (null != artikelPositionMitFehler)
                                        {
                                            TreeListViewItem tlvi = getItemFromTechPos(artikelPositionMitFehler);
                                            tlvi.Selected = true;
                                            showTechPosArbeitsgangAddDlg(tlvi, Positionsart.Material);
                                            Speicherabfrage(); ;
                                        }
                                    }
                                    else
                                    {
                                        aktTechnologie.UpdateKostenEigenleistungRessourcen(true);
                                        using (KalkulationForm form = new KalkulationForm(this, aktTechnologie, aktTechnologie.Losgröße, KalkFormModus.KalkulierenUndStatusänderungErlauben,
                                            BDefaultKalkulation ? KalkFormAutoNeu.DefaultKalkulation : KalkFormAutoNeu.Nie))
                                        {
                                            // The form can report an abort before it is shown. In
                                            // that case the dialog is skipped and the current
                                            // calculation is kept.
                                            if (!form.AbbruchDurchBenutzer)
                                            {
                                                // The transaction wrapper is disposed while the
                                                // modal dialog is open and restarted afterwards, so
                                                // the following steps and the rollback path run on a
                                                // restarted transaction.
                                                transaction.Dispose();
                                                form.ShowDialog(this);
                                                transaction.Restart();
                                                aktTechnologie.AktKalkulation = form.GewählteKalkulation;
                                                KalkulationLaden();
                                                // Clearing this flag makes MaskenLaden rebuild the
                                                // documents tab the next time it is shown.
                                                this.dokumenteloaded = false;
                                            }
                                        }
                                        cobStatus.SelectedItem = aktTechnologie.Status;
                                        // AbbruchBeiArtikelSperre can still return a position
                                        // through its out parameter when it reports no abort. That
                                        // position's tree item is then refreshed.
                                        if (artikelPositionMitFehler != null)
                                        {
                                            tlvArbeitsgänge.PositionUpdate(artikelPositionMitFehler, (TechnologieTreeListViewItem)getItemFromTechPos(artikelPositionMitFehler));
                                        }
                                        MaskenLaden();
                                    }
                                }
                            }
                        }
                        catch (ApplicationException ex)
                        {
                            transaction.Rollback();
                            ZephirEvents.Notification(Sprachtools.Translate("Es ist ein Fehler aufgetreten: {0}", ex.Message));
                        }
                    }
                }
                // Moves focus to the main window and then back to this form, on every path that
                // had a technology, including the one with no positions.
                WindowsControlLibrary.Base.ZephirBaseForm2.MainWindow.Select();
                this.Select();
            }
        }

        /// <summary>
        /// Copying via this command never copies anything: with a technology loaded it only shows
        /// the notice. Positions are copied through ItemPosKopieren instead.
        /// </summary>
        protected override void Kopieren()
        {
            if (aktTechnologie != null)
            {
                try
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Das Kopieren von Technologiepositionen ist nicht möglich."));
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(ex);
                }
            }
        }
                
        /// <summary>
        /// Asks once for all selected positions, with No as the default button, and then deletes
        /// each one. Messages from failed deletions are gathered and shown together in one log
        /// window.
        /// </summary>
        protected override void Löschen()
        {
            String meldungen = string.Empty;

            if (tlvArbeitsgänge.SelectedItems.Count > 0 && !Änderungssperre)
            {
                // The "en" suffix turns the singular into the plural. With three items selected
                // the text reads "Positionen".
                if (MessageBox.Show(this, Sprachtools.Translate("Markierte Position{0} wirklich löschen?", tlvArbeitsgänge.SelectedItems.Count > 1 ? "en" : ""),
                        Sprachtools.Translate("Auftragsposition{0} löschen", tlvArbeitsgänge.SelectedItems.Count > 1 ? "en" : ""), MessageBoxButtons.YesNo,
                         MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }

                foreach (TreeListViewItem tlvi in tlvArbeitsgänge.SelectedItems)
                {
                    PositionLöschen(tlvi, ref meldungen);
                }
                
                // Each PositionLöschen call appends to meldungen, so the window appears only if at
                // least one position was refused or failed.
                if (meldungen != "")
                {
                    using (EventLogWindow eventLogWindow = new EventLogWindow(meldungen, Sprachtools.Translate("Positionen löschen")))
                    {
                        eventLogWindow.ShowDialog(this);
                    }
                }
				tlvArbeitsgänge.NeuNummerieren();
                UpdateButtons();
            }
        }
        
        /// <summary>
        /// Loads only the header tab that is currently selected. Editing mode is switched off while
        /// the fields are filled and set back to its old value at the end.
        /// </summary>
        protected override void MaskenLaden()
		{
            Boolean b = editiermodus;
            editiermodus = false;
			// While the position tab is selected, the quantity, stock and stock-structure tabs are
			// removed from tcListview.
			if (tcListview.SelectedTab == tabPosition)
			{
				tcListview.TabPages.Remove(tabMenge);
				tcListview.TabPages.Remove(tabLager);
                tcListview.TabPages.Remove(tabLagerStruktur);
            }

			if (aktTechnologie != null)
			{
                rbAusBezProdmenge.Protected = false;
                rbAusBezGutmenge.Protected = false;

                // Master data is loaded once per stammloaded cycle. Selecting the tab again keeps
                // what the user has typed.
                if (tcHeader.SelectedTab == tabStammdaten && !this.stammloaded)
				{
                    this.stammloaded = true;
                    this.rbAusBezProdmenge.Checked = aktTechnologie.AusschussNachProduktionsmenge;
                    this.rbAusBezGutmenge.Checked = !this.rbAusBezProdmenge.Checked;
                    tbBezeichnung.Text = aktTechnologie.Bezeichnung;
                    tbMatchcode.Text = aktTechnologie.Suchbegriff;
					tbNummer.Text = aktTechnologie.TechnologieNummer;
					if (aktTechnologie.TechnologieNummer != null)
					{
						// Fills the copy-number field only when the technology has a number. For a
						// number like 4711 it shows the translated "Kopie von BG " followed by
						// 4711.
						tbNummerUBG.Text = Sprachtools.Translate("Kopie von BG ") + aktTechnologie.TechnologieNummer;
					}
					tbVersion.Value = aktTechnologie.Version;
					ucLosgröße.WertEinheit = aktTechnologie.Losgröße;
                    cobStatus.SelectedItem = aktTechnologie.Status;
					dateAngelegtAm.ZephirValue = aktTechnologie.AngelegtAm;
					dateGültigAB.ZephirValue = aktTechnologie.GültigAb;
					dateGültigBis.ZephirValue = aktTechnologie.GültigBis;
					// The change date is shown only if it is later than the creation date.
					// Otherwise the creation date is shown in its place, for example when both are
					// equal.
					if (aktTechnologie.GeändertAm.CompareTo(aktTechnologie.AngelegtAm) > 0)
					{
						dateGeändertAm.ZephirValue = aktTechnologie.GeändertAm;
					}
					else
					{
						dateGeändertAm.ZephirValue = aktTechnologie.AngelegtAm;
					}
					ucBearbeiter.Mitarbeiter = aktTechnologie.Bearbeiter;

					if (aktTechnologie.BasisArtikel != null)
					{
						tbZeichnungsNummer.Text = aktTechnologie.BasisArtikel.Zeichnungsnummer;
						tbZeichnNrVersion.Text = aktTechnologie.BasisArtikel.Version;
						if (aktTechnologie.BasisArtikel.DefaultVariante != null)
						{
							tbBezeichnung2.Text = aktTechnologie.BasisArtikel.DefaultVariante.Beschreibung;
						}
					}
                    this.ucWerkbereiche.Organisationseinheit = aktTechnologie.Werkbereich;
				}

                if (tcHeader.SelectedTab == tabDruckoption && !this.printLoaded)
                {
                    // The guard above ensures printLoaded was false here, so the toggle sets it to
                    // true.
                    this.printLoaded = !this.printLoaded;
                    this.techPrintCheckBox1.SetFlagTechnologie(aktTechnologie.Druckoptionen);
                    this.uctechnologieÜberführung.AktTechnologie = aktTechnologie;
                }

                if (tcHeader.SelectedTab == tabKosten)
				{
					// The flag is set only after a calculation was loaded. Without a calculation
					// the tab is tried again on every visit.
					if (!this.kostenloaded && aktTechnologie.AktKalkulation != null)
					{
						KalkulationLaden();
						this.kostenloaded = true;
					}
				}

				if (tcHeader.SelectedTab == tabDokumente && !this.dokumenteloaded)
				{
					this.tabSprachenLangtext.MehrsprachenText = aktTechnologie.LangBeschreibung;
					this.tabSprachenKurztext.MehrsprachenText = aktTechnologie.KurzBeschreibung;

                    if (aktTechnologie != null)
                    {
                        this.docControl1.Empty();
                        DocPfad Doc = new DocPfad(this.user);
                        this.docControl1.TreeViewVisible = true;
                        WaWi.Artikel.Artikelstamm.BasisArtikel basisArtikel = this.AktuelleTechnologie.BasisArtikel;
                        WaWi.Artikel.Artikelstamm.Artikel defaultArtikel = basisArtikel == null ? null : basisArtikel.DefaultVariante;
                        string artikelZusatz = " (" + Sprachtools.Translate("Artikel") + ")";
                        string technologieZusatz = " (" + Sprachtools.Translate("Technologie") + ")";
                        // The document control is activated twice, first with the technology's
                        // documents and then, if there is a base article with a default variant,
                        // with that article's documents. Each entry is labelled with its number
                        // and a translated suffix.
                        this.docControl1.Initialize("TechnologieDokumente");
                        this.docControl1.Activate(this.AktuelleTechnologie.ID, this.AktuelleTechnologie.Nummer.ToString() + " " + technologieZusatz, Doc.Artikel, 1, false);

                        if (basisArtikel != null && defaultArtikel != null)
                        {
                            this.docControl1.Initialize("ArtikelDokumente");
                            this.docControl1.Activate(basisArtikel.ArtikelID, defaultArtikel.Artikelnummer.ToString() + " " + artikelZusatz, Doc.Artikel, 1, true);
                        }
                    }                    
					this.dokumenteloaded = true;
				}

				if (tcHeader.SelectedTab == tabVerantwortungsbereiche && !this.verantwortBereichLoad)
				{
					this.techVerantwortungBereichControl.InitTechnologie(aktTechnologie.VerantwortBereiche);
					this.verantwortBereichLoad = true;
				}

                // History and the copies list have no loaded flag and are filled again each time
                // their tab is selected.
                if (tcHeader.SelectedTab == tabHistory)
                {
                    this.logControl1.Init(aktTechnologie.ID, HistoryTables.Technologie, null);
                }

                if (tcHeader.SelectedTab == tabKopien)
                {
                    this.lvKopien.FillListview(aktTechnologie);
                }
			}
			else
			{
				// With no technology, the header tabs are cleared instead.
				LeereMaskeLaden(tcHeader);
			}
			editiermodus = b;
		}

        /// <summary>
        /// The New command always adds a position through NeuePositionAnfügen.
        /// </summary>
        protected override void Neu()
        {
            NeuePositionAnfügen();
        }

        /// <summary>
        /// With one item selected that belongs to another technology (a subassembly shown in the
        /// tree), the new position goes into that subassembly after a confirmation. Otherwise it
        /// goes to the current technology. In the second case the dialog opens again after each
        /// accepted position until the user cancels. Errors, including the cycle check, are caught
        /// at the end and shown as a notification.
        /// </summary>
        private void NeuePositionAnfügen()
        {
            if (Änderungssperre) return;

            bool autoKopieren = false;
            TreeListViewItem item = null;
            if (tlvArbeitsgänge.SelectedItems.Count == 1)
            {
                item = tlvArbeitsgänge.SelectedItems[0];
            }

            try
            {
                // Stays true when nothing or more than one item is selected, or the item has no
                // tag. The position is then added at top level of the current technology.
                bool addAsSubpos = true;
                if (item != null && item.Tag != null)
                {
                    item = getTechPosItem(item);
                    if (((TechnologiePosition)item.Tag).Technologie.ID != aktTechnologie.ID)
                    {
                        addAsSubpos = false;
                    }
                }

                if (addAsSubpos)
                {
                    // A technology that is still new is saved first. If saving fails, nothing is
                    // added.
                    if (aktTechnologie.IsNew == true)
                    {
                        if (Speichern() == false)
                        {
                            return;
                        }
                    }

                    if (this.Speicherabfrage() == true)
                    {
                        autoKopieren = true;

                        TechnologiePosition neuTechPos = new TechnologiePosition(aktTechnologie.Positioncollection, this.aktTechnologie);
                        neuTechPos.PositionsNummer = tlvArbeitsgänge.GetMaxPosNumber();
                        neuTechPos.Überführungsflag = 0;
                        neuTechPos.IsNew = true;
                        using (TechArbeitsgangAddDlg dlg = new TechArbeitsgangAddDlg(neuTechPos, this.aktTechnologie, neuTechPos.PositionsNummer, false))
                        {
                            if (Änderungssperre) dlg.SetReadOnly();
                            dlg.TechnologiePositionNurEinmalAuswählen = false;

                            DialogResult res = dlg.ShowDialog(this);
                            // OK, Yes and No all accept the position. Any other result removes the
                            // new position from the collection again.
                            switch (res)
                            {
                                case DialogResult.OK:
                                case DialogResult.Yes:
                                case DialogResult.No:
                                    {
                                        dlg.TechPos.IsNew = false;
                                        // Rejects a work step whose subassemblies contain the
                                        // current technology, which would nest it in itself. The
                                        // position is removed before the exception reaches the
                                        // catch below.
                                        foreach (BaugruppenPosition bp in dlg.TechPos.BaugruppenCollection)
                                        {
                                            if (Planung.Arbeitsgänge.BaugruppenCheck.IsTechInBGTech(aktTechnologie, bp.Technologie))
                                            {
                                                aktTechnologie.Positioncollection.Remove(neuTechPos);
                                                throw new ApplicationException(Sprachtools.Translate("Der ausgewählte Arbeitsgang enthält die Technologie {0}! Zuweisung nicht möglich!", aktTechnologie.Bezeichnung));
                                            }
                                        }

                                        aktTechnologie.Positioncollection.UpdateSinglePosition(dlg.TechPos, true);
                                        tlvArbeitsgänge.PositionAnfügen(dlg.TechPos, this.aktTechnologie);
                                        // Each tree item's tag is replaced with the object held in
                                        // the collection under the same PosID, so the tree and the
                                        // collection refer to the same instances.
                                        foreach (TreeListViewItem tlvi in tlvArbeitsgänge.Items)
                                        {
                                            if (tlvi.Tag is TechnologiePosition)
                                            {
                                                tlvi.Tag = aktTechnologie.Positioncollection.PositionByID(((TechnologiePosition)tlvi.Tag).PosID);
                                            }
                                        }
                                        UpdateButtons();

                                        if (tlvArbeitsgänge.Items.Count > 0)
                                        {
                                            TreeListViewItem tlvTemp = tlvArbeitsgänge.Items[0];
                                            // Walks the visible items from the top and selects the
                                            // first one holding the new position. The walk ends at
                                            // the last visible item if none matches.
                                            do
                                            {
                                                if ((tlvTemp.Tag is TechnologiePosition) && (neuTechPos.ID == ((TechnologiePosition)tlvTemp.Tag).ID))
                                                {
                                                    tlvTemp.Selected = true;
                                                    break;
                                                }
                                                tlvTemp = tlvTemp.NextVisibleItem;
                                            } while (tlvTemp != null);
                                        }

                                        break;
                                    }
                                default:
                                    neuTechPos = dlg.TechPos;
                                    this.aktTechnologie.Positioncollection.Remove(neuTechPos);
                                    return;
                            }
                        }
                    }

                    // The recursive call opens the next dialog. When that call ends through a
                    // cancel, it returns early. Each outer call then runs Speicherabfrage and
                    // TreeViewLoad once as the calls unwind.
                    if (autoKopieren)
                    {
                        NeuePositionAnfügen();
                    }
                }
                else
                {
                    //BESTAETIGUNG
                    if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie an die Baugruppe \"{0}\" eine neue Position anfügen?", ((TechnologiePosition)item.Tag).Technologie.Bezeichnung), Sprachtools.Translate("Neue Position anfügen?"), MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        return;
                    }

                    // Moves up to the subassembly item whose tag is a Technologie. The new
                    // position is numbered after that subassembly's last subposition.
                    item = getBaugruppenItem(item);
                    Technologie tempTech = (Technologie)item.Tag;
                    TechnologiePosition neuTechPos = new TechnologiePosition(tempTech.Positioncollection, tempTech);
                    neuTechPos.PositionsNummer = tlvArbeitsgänge.GetMaxSubPosNumber(item);
                    using (TechArbeitsgangAddDlg dlg = new TechArbeitsgangAddDlg(neuTechPos, tempTech, neuTechPos.PositionsNummer, false))
                    {
                        if (Änderungssperre) dlg.SetReadOnly();
                        dlg.TechnologiePositionNurEinmalAuswählen = false;

                        DialogResult res = dlg.ShowDialog(this);
                        switch (res)
                        {
                            case DialogResult.OK:
                            case DialogResult.Yes:
                            case DialogResult.No:
                                {
                                    dlg.TechPos.IsNew = false;
                                    // Forces saving because the change is made in the
                                    // subassembly's collection rather than the current
                                    // technology's.
                                    this.speichernErzwingen = true;
                                    tempTech.Positioncollection.UpdateSinglePosition(dlg.TechPos, true);
                                    tlvArbeitsgänge.PositionAnfügen(item, neuTechPos);
                                    tlvArbeitsgänge.CollapseAll();
                                    UpdateButtons();

                                    if (tlvArbeitsgänge.Items.Count > 0)
                                    {
                                        TreeListViewItem tlvTemp = tlvArbeitsgänge.Items[0];
                                        do
                                        {
                                            if ((tlvTemp.Tag is TechnologiePosition) && (dlg.TechPos.ID == ((TechnologiePosition)tlvTemp.Tag).ID))
                                            {
                                                tlvTemp.Selected = true;
                                                break;
                                            }
                                            tlvTemp = tlvTemp.NextVisibleItem;
                                        } while (tlvTemp != null);
                                    }

                                    break;
                                }
                            default:
                                tempTech.Positioncollection.Remove(neuTechPos);
                                return;
                        }
                    }
                }

                Speicherabfrage();
                TreeViewLoad(false);
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Copies OldTechPos into a collection chosen by where SelectedItem sits. A top-level item
        /// gets a copy with the item's own number, inserted in the tree by that item. A deeper item
        /// gets a copy in its parent technology's collection. With no item, the copy gets the
        /// highest number and is added at the end.
        /// </summary>
        private void NeuePositionAnfügen(TechnologiePosition OldTechPos, TreeListViewItem SelectedItem)
        {
            TechnologiePosition newTechPos;
            if (SelectedItem != null)
            {
                if (SelectedItem.Level == 0)
                {
                    newTechPos = OldTechPos.Copy(OldTechPos, aktTechnologie.Positioncollection, aktTechnologie, false, aktTechnologie.Variante);
                    newTechPos.PositionsNummer = ((TechnologiePosition)SelectedItem.Tag).PositionsNummer;
                    tlvArbeitsgänge.PositionAnfügen(newTechPos, SelectedItem);
                }
                else
                {
                    TreeListViewItem techParent = getParentTechItem(SelectedItem);
                    TreeListViewItem techPosParent = getParentTechPosItem(SelectedItem);
                    newTechPos = OldTechPos.Copy(OldTechPos, ((Technologie)techParent.Tag).Positioncollection, (Technologie)techParent.Tag, false, aktTechnologie.Variante);
                    // The first copy under a subassembly takes the parent position's number, and
                    // each later one adds 10. A parent numbered 30 gives 30, then 40, then 50,
                    // because tempPosNr keeps its value between calls.
                    if (this.tempPosNr == 0)
                    {
                        this.tempPosNr = ((TechnologiePosition)techPosParent.Tag).PositionsNummer;
                    }
                    else
                    {
                        this.tempPosNr += 10;
                    }
                    newTechPos.PositionsNummer = this.tempPosNr;                    
                }                
            }
            else
            {
                newTechPos = OldTechPos.Copy(OldTechPos, aktTechnologie.Positioncollection, aktTechnologie, false, aktTechnologie.Variante);
                newTechPos.PositionsNummer = tlvArbeitsgänge.GetMaxPosNumber();
                tlvArbeitsgänge.PositionAnfügen(newTechPos, aktTechnologie);
            }

            // Copies are marked as not new once they are placed.
            if (newTechPos != null)
            {
                newTechPos.IsNew = false;
            }
        }

        /// <summary>
        /// Deletes one position, appending any refusal to Meldungen instead of showing it. It does
        /// nothing unless something is selected and editing is allowed.
        /// </summary>
        public void PositionLöschen(TreeListViewItem Tlvi, ref string Meldungen)
        {
            #region positionslöschen

            if (tlvArbeitsgänge.SelectedIndices.Count > 0 && !Änderungssperre)
            {
                if (Tlvi.Tag is TechnologiePosition)
                {
                    TechnologiePosition tp = (TechnologiePosition)Tlvi.Tag;

                    // Any non-empty result means subassemblies used by this position are being
                    // edited elsewhere. The position is kept, and the work step number with the
                    // header and every non-empty entry is added to the messages.
                    string[] res = aktTechnologie.BaugruppenInEditMode(false, new int[] { tp.ID });
                    if (res.Length > 0)
                    {
                        Meldungen = Meldungen + tp.Arbeitsgang.ArbeitsgangNummer + ": " + Sprachtools.Translate("Baugruppen werden zur Zeit bearbeitet. Arbeitsgang kann nicht gelöscht werden.\r\n\r\n");

                        foreach (string s in res)
                        {
                            if (s != null && s != "")
                            {
                                Meldungen = Meldungen + s + "\r\n";
                            }
                        }
                        return;
                    }

                    #region posLöschen
                    try
                    {
                        // A subposition belongs to a subassembly, so it is removed from a
                        // Technologie object built from its parent technology ID rather than from
                        // the current technology.
                        if (Tlvi.Level > 0)
                        {
                            TechnologiePosition techPos = (TechnologiePosition)Tlvi.Tag;
                            Technologie tempTech = new Technologie(techPos.ParentTechnologieID);
                            tempTech.Positioncollection.Remove(techPos);
                        }
                        else
                        {
                            aktTechnologie.Positioncollection.Remove((TechnologiePosition)Tlvi.Tag);
                        }

                        tlvArbeitsgänge.RemoveItemByTag(Tlvi.Tag);

                        // Tree tags are mapped again by PosID so they refer to the objects still
                        // held in the current collection.
                        foreach (TreeListViewItem tlvi in tlvArbeitsgänge.Items)
                        {
                            if (tlvi.Tag is TechnologiePosition)
                            {
                                tlvi.Tag = aktTechnologie.Positioncollection.PositionByID(((TechnologiePosition)tlvi.Tag).PosID);
                            }
                        }
                    }
                    catch (ApplicationException)
                    {
                        // Only ApplicationException is turned into a message. Saving is still
                        // forced and offered below, even when the removal failed.
                        Meldungen = Meldungen + tp.Arbeitsgang.ArbeitsgangNummer + ": " + Sprachtools.Translate("Technologieposition kann nicht gelöscht werden.");
                    }
                    #endregion
                    speichernErzwingen = true;
                    
                    // Switches the technology into editing mode when it is not already in it,
                    // before the save prompt.
                    if (aktTechnologie != null && !aktTechnologie.Editiermodus) 
                    {
                        aktTechnologie.QueryEditmode();
                    }

                    Speicherabfrage();
                }
            }

            #endregion
        }
    }
}
