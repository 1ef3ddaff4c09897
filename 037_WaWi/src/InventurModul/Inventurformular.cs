/*
 * Loads a stock-count record (aktInventur) into the form and drives the two kinds of run the code
 * knows: Art ID 0, a normal count, and Art ID 3, a stock transfer. InitInventurArt picks the tabs
 * and list views for the kind of run, MaskenLaden fills the controls, and Editiermodus sets which
 * controls and buttons can be used for the current status. The selection lists keep a fixed entry
 * row at index 0, so every loop over them starts at 1, and each later row's Tag holds its
 * selection object. Selection turns those rows into a selection object and runs StartInventur in a
 * progress dialog, and SpeichernZuordnung stores rows whose ID is -1 with Insert. The methods
 * share aktInventur, the editiermodus flag and the list views.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security.Permissions;
using WindowsControlLibrary;
using ArtikelModul;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Globalization;


using Inventur = WaWi.Artikel.Inventur.Inventur;
namespace InventurModul
{
    public partial class InventurFormular : WindowsControlLibrary.ZephirBaseForm
    {
        /// <summary>
        /// Fills the transfer list from positions. Every element must be an UmlagerungsListeTag,
        /// because the foreach casts each one and fails on any other type.
        /// </summary>
        private void LvUmlagerungsListeLaden(IList positionen)
        {
            // Rows are first collected here and then added all at once at the end, so the ListView
            // is cleared and filled in a single update.
            ArrayList _ales = new ArrayList();
            // Running position number shown in the first column, starting at 1 for the first
            // position.
            int _a = 1;
            foreach (UmlagerungsListeTag _helper in positionen)
            {
                // The string array only sizes the sub-items to the column count, so each column
                // can then be set through its header's Index whatever the column order.
                ListViewItem _alv = new ListViewItem(new string[lvUmlagerungsListe.Columns.Count]);
                _alv.SubItems[chULPos.Index].Text = _a.ToString();
                _a++;
                _alv.SubItems[chULVariantenNummer.Index].Text = _helper.VariantenNummer;
                _alv.SubItems[chULVariantenBez.Index].Text = _helper.VarBezeichnung;
                // The serial, batch and drawing number columns are filled only while the matching
                // checkbox is ticked. Otherwise they stay empty.
                if (cbSerienLagerbuchung.Checked)
                {
                    _alv.SubItems[chULSeriennummer.Index].Text = _helper.Seriennummer;
                }
                if (cbChargenLagerbuchung.Checked)
                {
                    _alv.SubItems[chULChargennummer.Index].Text = _helper.Chargennummer;
                }
                if (cbZeichnungenLagerbuchung.Checked)
                {
                    _alv.SubItems[chULZeichnungsnummer.Index].Text = _helper.Zeichnungsnummer;
                }

                // The decimal places for quantities come from the global setup MengenangabenNKS
                // through GetFormat. For example, 2 gives the format "n2".
                _alv.SubItems[chULMenge.Index].Text = _helper.Menge.ToString(GetFormat(ZephirEinrichtung.GetEinrichtung().MengenangabenNKS));
                _alv.SubItems[chULUmlagerungsmenge.Index].Text = _helper.Umlagerungsmenge.ToString(GetFormat(ZephirEinrichtung.GetEinrichtung().MengenangabenNKS));

                // The storage name and area name are looked up from the area ID, and the result is
                // dereferenced straight away, so every ID must resolve to an area.
                LagerBereich _lb = LagerManager.GetLagerBereich(_helper.AusgangsLOBereichID);
                _alv.SubItems[chULAusgangsLager.Index].Text = _lb.Lager.Bezeichnung;
                _alv.SubItems[chULAusgangslagerBereich.Index].Text = _lb.Bezeichnung;

                _lb = LagerManager.GetLagerBereich(_helper.ZielLOBereichID);
                _alv.SubItems[chULZielLager.Index].Text = _lb.Lager.Bezeichnung;
                _alv.SubItems[chULZiellagerBereich.Index].Text = _lb.Bezeichnung;
                _alv.SubItems[chULdateAusgang.Index].Text = _helper.DateAusgang.ToShortDateString();
                // The receipt date is shown only when it is later than the issue date. An equal or
                // earlier date, such as an unset one, leaves the cell blank.
                if (_helper.DateEingang > _helper.DateAusgang)
                {
                    _alv.SubItems[chULdateEingang.Index].Text = _helper.DateEingang.ToShortDateString();
                }
                // Rows already booked are shown in dark grey. They are still listed and still
                // carry their Tag.
                if (_helper.Gebucht)
                {
                    _alv.BackColor = Color.DarkGray;
                }

                // The Tag keeps the source object so that later code can read the row's data back
                // from the list item.
                _alv.Tag = _helper;
                _ales.Add(_alv);
            }
            // BeginUpdate and EndUpdate wrap the clear and the AddRange, so the control redraws
            // only once, however many rows there are.
            lvUmlagerungsListe.BeginUpdate();
            lvUmlagerungsListe.Items.Clear();
            lvUmlagerungsListe.Items.AddRange((ListViewItem[])_ales.ToArray(typeof(ListViewItem)));
            lvUmlagerungsListe.EndUpdate();
        }
        /// <summary>
        /// Opens the transfer selection dialog, either for a new row (neu) or for the selected row.
        /// It does nothing unless a record is loaded and its status is Bearbeitung.
        /// </summary>
        private void SelektionLagerbuchungBilden(bool neu)
        {
            if (aktInventur == null) return;
            if (aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Bearbeitung)
            {
                // Switches the form into edit mode first, so that the buttons enabled after the
                // dialog are not reset afterwards by Editiermodus.
                if (!editiermodus)
                {
                    Editiermodus(true);
                }
                if (neu)
                {
                    // The dialog gets the current target storage area and target place defaults
                    // and the list itself.
                    LagerbuchungSelektionFormular _f = new LagerbuchungSelektionFormular(user, ucZielLagerVorgabe.LagerBereich,
                            (WaWi.Artikel.Lagerverwaltung.LagerPlatz)cobZielLagerplatzVorgabe.SelectedItem, lvZusammenfassungLagerbuchung);
                    if (_f.ShowDialog(this) == DialogResult.OK)
                    {
                        // The new row is added only when the dialog closes with OK. Cancel leaves
                        // the list unchanged.
                        HinzulvZusammenfassungLagerbuchung(_f.variante, _f.ausgangslager, _f.ziellager, _f.menge);
                    }

                }
                else
                {
                    // Editing needs a selected row. With no selection, SelectedItems[0] throws, so
                    // callers must only take this path while a row is selected.
                    WaWi.Artikel.Inventur.ZuordnungLagerbuchungselektion _z = (WaWi.Artikel.Inventur.ZuordnungLagerbuchungselektion)lvZusammenfassungLagerbuchung.SelectedItems[0].Tag;
                    LagerbuchungSelektionFormular _f = new LagerbuchungSelektionFormular(user, _z, lvZusammenfassungLagerbuchung);
                    if (_f.ShowDialog(this) == DialogResult.OK)
                    {
                        // Only this edit path enables buSpeichern directly. The add path relies on
                        // UpdateButtons in HinzulvZusammenfassungLagerbuchung.
                        buSpeichernVorgabe.Enabled = true;
                        AktuallisierelvZusammenfassungLagerbuchung(_f.variante, _f.ausgangslager, _f.ziellager, _f.menge);
                        buSpeichern.Enabled = true;
                    }
                }
            }
        }
        /// <summary>
        /// Appends one transfer selection row built from the chosen variant, source storage, target
        /// storage and quantity, with a new ZuordnungLagerbuchungselektion in its Tag.
        /// </summary>
        private void HinzulvZusammenfassungLagerbuchung(WaWi.Artikel.Artikelstamm.Artikel variante, UmlagerungLagervariante ausgangslager, UmlagerungLagervariante ziellager, decimal umlagerungsmenge)
        {
            ListViewItem _alv = new ListViewItem(new string[lvZusammenfassungLagerbuchung.Columns.Count]);
            WaWi.Artikel.Inventur.ZuordnungLagerbuchungselektion _z = new WaWi.Artikel.Inventur.ZuordnungLagerbuchungselektion(user);
            _z.artikelNummer = variante.Artikelnummer;
            _z.artikelBez = variante.Bezeichnung;
            _z.artikelID = variante.ID;
            _z.ausgangsLagerOrtID = ausgangslager.lagerortID;
            _z.ausgangsLOBereichID = ausgangslager.lagerbereichID;
            _z.ausgangsLOPlatzID = ausgangslager.lagerplatzID;
            _z.ziellagerOrtID = ziellager.lagerortID;
            _z.zielLOBereichID = ziellager.lagerbereichID;
            _z.zielLOPlatzID = ziellager.lagerplatzID;
            // menge takes the quantity carried by the source storage entry, while umlagerungsmenge
            // is the amount to move. Both are shown in separate columns.
            _z.menge = ausgangslager.menge;
            _z.umlagerungsmenge = umlagerungsmenge;
            // An ID of -1 marks the selection as not yet stored, so SpeichernZuordnung will Insert
            // it rather than Update it.
            _z.ZuordnungLagerbuchungselektionID = -1;
            _alv.SubItems[chZLBArtikel.Index].Text = _z.artikelNummer;
            _alv.SubItems[chZLBArtikelBez.Index].Text = _z.artikelBez;

            // The storage and area texts come from the dialog's storage entries.
            // ZusammenfassungListViewLaden instead looks them up from the area IDs when rows are
            // reloaded.
            _alv.SubItems[chZLBAusgangsLOLB.Index].Text = ausgangslager.lagerort;
            _alv.SubItems[chZLBAusgangsLBLB.Index].Text = ausgangslager.lagerbereich;

            _alv.SubItems[chZLBZielLOLB.Index].Text = ziellager.lagerort;
            _alv.SubItems[chZLBZielLBLB.Index].Text = ziellager.lagerbereich;

            _alv.SubItems[chZLBMengeLB.Index].Text = ausgangslager.menge.ToString(GetFormat(ZephirEinrichtung.GetEinrichtung().MengenangabenNKS));
            _alv.SubItems[chZLBUmlagerungsmenge.Index].Text = umlagerungsmenge.ToString(GetFormat(ZephirEinrichtung.GetEinrichtung().MengenangabenNKS));
            _alv.Tag = _z;
            lvZusammenfassungLagerbuchung.Items.Add(_alv);
            // Adding a row enables saving the selections and then refreshes the button states.
            buSpeichernVorgabe.Enabled = true;
            UpdateButtons();
        }

        /// <summary>
        /// Builds a .NET standard numeric format string with group separators. For example, 3 gives
        /// "n3", and 1234.5m formatted with "n3" under en-US culture gives "1,234.500".
        /// </summary>
        public static string GetFormat(int nachkommastellen)
        {
            return "n" + nachkommastellen.ToString();
        }

        /// <summary>
        /// Rewrites the selected transfer row in place. Its Tag object is changed rather than
        /// replaced, so its stored ID is kept and SpeichernZuordnung will Update it instead of
        /// inserting it again.
        /// </summary>
        private void AktuallisierelvZusammenfassungLagerbuchung(WaWi.Artikel.Artikelstamm.Artikel variante, UmlagerungLagervariante ausgangslager, UmlagerungLagervariante ziellager, decimal umlagerungsmenge)
        {
            // Like the edit path that calls it, this needs a selected row in
            // lvZusammenfassungLagerbuchung.
            ListViewItem _lvitem = lvZusammenfassungLagerbuchung.SelectedItems[0];
            WaWi.Artikel.Inventur.ZuordnungLagerbuchungselektion _z = (WaWi.Artikel.Inventur.ZuordnungLagerbuchungselektion)_lvitem.Tag;
            _z.artikelNummer = variante.Artikelnummer;
            _z.artikelBez = variante.Bezeichnung;
            _z.artikelID = variante.ID;
            _z.ausgangsLagerOrtID = ausgangslager.lagerortID;
            _z.ausgangsLOBereichID = ausgangslager.lagerbereichID;
            _z.ausgangsLOPlatzID = ausgangslager.lagerplatzID;
            _z.ziellagerOrtID = ziellager.lagerortID;
            _z.zielLOBereichID = ziellager.lagerbereichID;
            _z.zielLOPlatzID = ziellager.lagerplatzID;
            _z.menge = ausgangslager.menge;
            _z.umlagerungsmenge = umlagerungsmenge;
            _lvitem.SubItems[chZLBArtikel.Index].Text = _z.artikelNummer;
            _lvitem.SubItems[chZLBArtikelBez.Index].Text = _z.artikelBez;

            _lvitem.SubItems[chZLBAusgangsLOLB.Index].Text = ausgangslager.lagerort;
            _lvitem.SubItems[chZLBAusgangsLBLB.Index].Text = ausgangslager.lagerbereich;

            _lvitem.SubItems[chZLBZielLOLB.Index].Text = ziellager.lagerort;
            _lvitem.SubItems[chZLBZielLBLB.Index].Text = ziellager.lagerbereich;

            _lvitem.SubItems[chZLBMengeLB.Index].Text = ausgangslager.menge.ToString(GetFormat(ZephirEinrichtung.GetEinrichtung().MengenangabenNKS));
            _lvitem.SubItems[chZLBUmlagerungsmenge.Index].Text = umlagerungsmenge.ToString(GetFormat(ZephirEinrichtung.GetEinrichtung().MengenangabenNKS));
            _lvitem.Tag = _z;
            // The Update call repaints the list so the changed sub-item texts appear at once.
            lvZusammenfassungLagerbuchung.Update();
            buSpeichernVorgabe.Enabled = true;
            UpdateButtons();
        }
        #region protected override void Editiermodus(bool editable)
        /// <summary>
        /// Sets the editiermodus flag and applies it to every tab page. When editing, it then
        /// narrows the editable controls by kind of run and status, and when not editing, it
        /// disables all action buttons.
        /// </summary>
        protected override void Editiermodus(bool editable)
        {
            editiermodus = editable;
            foreach (TabPage _tp in tcFormular.TabPages)
            {
                SetEditable(_tp, editable);
            }
            if (editiermodus)
            {
                buBearbeiten.Enabled = false;
                // Focus goes to the description field. inventurSuchPanel is taken out of the tab
                // order while editing and put back when editing ends.
                tbBezeichnung.Focus();
                inventurSuchPanel.TabStop = false;
                // Start/finish and discard are offered only for records that are in Bearbeitung or
                // Laufend.
                if (aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Laufend || aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Bearbeitung)
                {
                    buStartAbschluss.Enabled = true;
                    buVerwerfen.Enabled = true;
                }
                // Only Art IDs 0 and 3 get extra rules. Any other kind keeps the editable state
                // set by the tab-page loop above.
                switch (aktInventur.Art.ID)
                {
                    case 0: // Normalinventur
                        {
                            if (aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Bearbeitung)
                            {
                                buZähllisten.Enabled = false;
                                cobVorgabe.Enabled = true;
                                SetEditable(groupBox5, true);
                            }
                            else if (aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Laufend)
                            {
                                // A running normal count locks the selection list and both group
                                // boxes, and enables only the count lists button among the
                                // selection actions.
                                lvZusammenfassung.Protected = true;
                                SetEditable(groupBox5, false);
                                SetEditable(groupBox6, false);
                                SetEditable(AllgemeinGroupBox, false);
                                buZähllisten.Enabled = true;
                                buVorgabeHinzu.Enabled = false;
                                buLöschenVorgabe.Enabled = false;
                                buSpeichernVorgabe.Enabled = false;
                            }
                            else if (aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Neu)
                            {
                                // A new record of this kind has its whole tab control locked even
                                // in edit mode.
                                SetEditable(tcFormular, false);
                                buZähllisten.Enabled = false;
                            }
                            break;
                        }
                    case 3: // Lagerbuchung
                        {
                            if (aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Bearbeitung)
                            {
                                SetEditable(groupBox6, true);
                            }
                            else if (aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Laufend)
                            {
                                // A running transfer run locks its selection list and the general
                                // and transfer group boxes.
                                lvZusammenfassungLagerbuchung.Protected = true;
                                SetEditable(AllgemeinGroupBox, false);
                                SetEditable(groupBox6, false);
                            }
                            else if (aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Neu)
                            {
                                // For a new transfer record, everything is locked except the three
                                // checkboxes for the transfer documents.
                                SetEditable(tcFormular, false);
                                cbSerienUmlagerungsBeleg.Protected = false;
                                cbChargenUmlagerungsBeleg.Protected = false;
                                cbZeichnungsUmlagerungsBeleg.Protected = false;
                            }
                            break;
                        }
                    default: break;
                }
            }
            else
            {
                // Leaving edit mode locks the tab control and disables every action button,
                // including buBearbeiten.
                SetEditable(tcFormular, false);
                buBearbeiten.Enabled = false;
                buSpeichern.Enabled = false;
                buVerwerfen.Enabled = false;
                buLöschen.Enabled = false;
                buStartAbschluss.Enabled = false;
                buZähllisten.Enabled = false;
                buSpeichernVorgabe.Enabled = false;
                buLöschenVorgabe.Enabled = false;
                buVorgabeHinzu.Enabled = false;
                inventurSuchPanel.TabStop = true;
                cbSeriennummern.Protected = false;
                cbChargennummern.Protected = false;
                cbZeichnungsnummern.Protected = false;
                cbSerienUmlagerungsBeleg.Protected = false;
                cbChargenUmlagerungsBeleg.Protected = false;
                cbZeichnungsUmlagerungsBeleg.Protected = false;
                cbSerienLagerbuchung.Protected = false;
                cbChargenLagerbuchung.Protected = false;
                cbZeichnungenLagerbuchung.Protected = false;

                cbSollVorgabe.Protected = false;
                cbWertDruck.Protected = false;
            }

            // This block runs in both modes: these checkboxes are always left unprotected, and the
            // number, date and value fields are always read-only.
            cbSollVorgabe.Protected = false;
            cbWertDruck.Protected = false;
            cbSeriennummern.Protected = false;
            cbChargennummern.Protected = false;
            cbZeichnungsnummern.Protected = false;
            tbNummer.Protected = true;
            tbAbschluss.Protected = true;
            tbStart.Protected = true;
            tbDifferenz.Protected = true;
            tbSollwert.Protected = true;
            tbPosition.Protected = true;
            tbIstwert.Protected = true;
            cbNulldiffernz.Protected = false;
        }
        #endregion

        /// <summary>
        /// Copies aktInventur into the controls for its kind of run, sets the start and gestartet
        /// flags from its status, loads the tab page, and then refreshes dependent controls.
        /// </summary>
        protected override void MaskenLaden()
        {
            //Allgemeine Daten
            bool _editiermodus = editiermodus;
            // editiermodus is held false while the controls are filled and is restored before the
            // serial number handler and UpdateButtons run.
            editiermodus = false;
            tbNummer.Text = aktInventur.InventurNr.ToString();
            SetBearbeiterPicker(aktInventur);
            tbBezeichnung.Text = aktInventur.Bezeichnung;
            tbInfo.Text = aktInventur.Info;
            ucStandardlager.Lagerplatz = aktInventur.LagerFürNichtZugeordneteArtikel;
            switch (aktInventur.Art.ID)
            {
                case 0: // Normalinventur
                    cbSeriennummern.Checked = aktInventur.SeriennummerVerwaltung;
                    cbChargennummern.Checked = aktInventur.ChargennummerVerwaltung;
                    cbZeichnungsnummern.Checked = aktInventur.ZeichnungsnummerVerwaltung;
                    cbInvBeiNullbestand.Checked = aktInventur.InventurBeiNullbestand;
                    // With a target value given, the value print checkbox is forced off. Without
                    // one, cbWertDruck keeps whatever state it had.
                    if (aktInventur.Sollvorgabe)
                    {
                        cbSollVorgabe.Checked = true;
                        cbWertDruck.Checked = false;
                    }
                    else
                    {
                        cbSollVorgabe.Checked = false;
                    }
                    // The combo indexes are the enum values cast to int, so the combo item order
                    // must match the order of the Wertbasis and Fehlmengenbasis enums.
                    cobWertbasis.SelectedIndex = (int)aktInventur.Wertbasis;
                    cobFehlmengenbasis.SelectedIndex = (int)aktInventur.Fehlmengenbasis;

                    break;
                case 3: // Lagerbuchung
                    cbSerienLagerbuchung.Checked = aktInventur.SeriennummerVerwaltung;
                    cbChargenLagerbuchung.Checked = aktInventur.ChargennummerVerwaltung;
                    cbZeichnungenLagerbuchung.Checked = aktInventur.ZeichnungsnummerVerwaltung;
                    break;
            }

            // An unset start date is DateTime.MinValue, and it is blanked by comparing its
            // date part with DateTime.MinValue, independent of the current culture.
            if (aktInventur.start.Date == DateTime.MinValue) tbStart.Text = "";
            else tbStart.Text = aktInventur.start.ToString();
            // The same date check blanks an unset completion date.
            if (aktInventur.abschluss.Date == DateTime.MinValue) tbAbschluss.Text = "";
            else tbAbschluss.Text = aktInventur.abschluss.ToString();
            cobArt.SelectedIndex = (int)aktInventur.Art;
            // The start and gestartet flags are set only for Bearbeitung and Laufend. Any other
            // status leaves their previous values in place.
            if (aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Bearbeitung)
            {
                start = true;
                gestartet = false;
            }
            else if (aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Laufend)
            {
                start = false;
                gestartet = true;
            }
            loadTabPage();
            editiermodus = _editiermodus;
            // The handler is called directly with the serial number checkbox as sender, so
            // dependent controls follow the loaded values even if Checked did not change.
            cbSeriennummern_CheckedChanged(cbSeriennummern, new EventArgs());
            UpdateButtons();
        }
        /// <summary>
        /// Builds the selection for the current kind of run from the list rows, then runs
        /// StartInventur in a progress dialog. It returns true on success and false on cancel or
        /// error.
        /// </summary>
        private bool Selection()
        {
            bool _editiermodus = editiermodus;
            try
            {
                // editiermodus is held false for the whole run and restored before each return.
                editiermodus = false;
                switch (aktInventur.Art.ID)
                {
                    case 0: // Normalinventur
                        {
                            aktInventurauswahl = new InventurAuswahl(aktInventur);
                            // Row 0 is the entry row that Empty() creates and that carries the
                            // "new selection filter" text, not a filter, so the loop starts at 1.
                            // Every later row's Tag must be a WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe.
                            for (int _a = 1; _a < lvZusammenfassung.Items.Count; _a++)
                            {
                                WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe _z = (WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe)lvZusammenfassung.Items[_a].Tag;
                                // The same selection object is reused for every row. Its fields
                                // are overwritten for each row, and Selektion is then applied with
                                // them.
                                aktInventurauswahl.AuswahlArt = (VorgArt)_z.vorgArt.ID;
                                aktInventurauswahl.AuswahlVonInt = (int)_z.VonInt;
                                aktInventurauswahl.AuswahlBisInt = (int)_z.BisInt;
                                aktInventurauswahl.AuswahlVonString = _z.VonString;
                                aktInventurauswahl.AuswahlBisString = _z.BisString;
                                aktInventurauswahl.LagerVon = _z.LagerVon;
                                aktInventurauswahl.LagerBis = _z.LagerBis;
                                aktInventurauswahl.LagerVonID = _z.LagerVonID;
                                aktInventurauswahl.LagerBisID = _z.LagerBisID;
                                // Und calls Selektion(true) and Nicht calls Selektion(false). A
                                // row with any other link value changes the fields but adds no
                                // selection step.
                                if (_z.vorgVerknuepfung == WaWi.Artikel.Inventur.VorgVerknuepfung.Und)
                                {
                                    aktInventurauswahl.Selektion(true);
                                }
                                if (_z.vorgVerknuepfung == WaWi.Artikel.Inventur.VorgVerknuepfung.Nicht)
                                {
                                    aktInventurauswahl.Selektion(false);
                                }


                            }
                            // After all rows are applied, the partial selections are combined
                            // once. Then the target value basis is queried before the count is
                            // started.
                            aktInventurauswahl.SelektionVereinen();
                            aktInventur.SollvorgabeWertbasisAbfrage();
                            ProgressDialogBGW _pBGW = new ProgressDialogBGW();
                            _pBGW.Text = Sprachtools.Translate("Inventurstart");
                            _pBGW.Workerthread = new ProgressDialogBGW.WorkerThread(StartInventur);
                            // Cancelling the progress dialog returns false, as does an exception,
                            // which is also reported.
                            if (_pBGW.ShowDialog(this) == DialogResult.Cancel) { WarengruppenIDList.Clear(); editiermodus = _editiermodus; return false; }

                            break;
                        }
                    case 3: // Lagerbuchung
                        {
                            aktLagerbuchungAuswahl = new WaWi.Artikel.Inventur.LagerbuchungAuswahl(aktInventur);
                            // Transfer rows with a null Tag are skipped. Each other row sets the
                            // selection fields and calls Selektion once.
                            for (int _a = 1; _a < lvZusammenfassungLagerbuchung.Items.Count; _a++)
                            {
                                if (lvZusammenfassungLagerbuchung.Items[_a].Tag != null)
                                {
                                    WaWi.Artikel.Inventur.ZuordnungLagerbuchungselektion _z = (WaWi.Artikel.Inventur.ZuordnungLagerbuchungselektion)lvZusammenfassungLagerbuchung.Items[_a].Tag;
                                    aktLagerbuchungAuswahl.varianteID = _z.artikelID;
                                    aktLagerbuchungAuswahl.ausgangsLagerOrtID = _z.ausgangsLagerOrtID;
                                    aktLagerbuchungAuswahl.ausgangsLOBereichID = _z.ausgangsLOBereichID;
                                    aktLagerbuchungAuswahl.ausgangsLOPlatzID = _z.ausgangsLOPlatzID;
                                    aktLagerbuchungAuswahl.ziellagerOrtID = _z.ziellagerOrtID;
                                    aktLagerbuchungAuswahl.zielLOBereichID = _z.zielLOBereichID;
                                    aktLagerbuchungAuswahl.zielLOPlatzID = _z.zielLOPlatzID;
                                    aktLagerbuchungAuswahl.umlagerungsmenge = _z.umlagerungsmenge;
                                    aktLagerbuchungAuswahl.Selektion();
                                }
                            }
                            ProgressDialogBGW _pBGW = new ProgressDialogBGW();
                            _pBGW.Workerthread = new ProgressDialogBGW.WorkerThread(StartInventur);
                            if (_pBGW.ShowDialog(this) == DialogResult.Cancel) { WarengruppenIDList.Clear(); editiermodus = _editiermodus; return false; }
                            // The transfer list is determined only after the progress dialog
                            // finished without cancel.
                            UmlagerungsListeBestimmen();
                            break;
                        }
                }

                // editiermodus is restored on every path.
                WarengruppenIDList.Clear();
                editiermodus = _editiermodus;
            }
            catch (Exception _ex)
            {
                // Any exception is reported through ZephirEvents.Notification instead of being
                // passed on to the caller.
                ZephirEvents.Notification(_ex);
                editiermodus = _editiermodus;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Shows the list views and group boxes for the kind of run and adds or removes its tab
        /// pages, then selects the inventory list tab.
        /// </summary>
        private void InitInventurArt()
        {
            // The tab change handler is detached while pages are removed and added, so those
            // changes do not trigger it. It is attached again before the final tab selection, so
            // that selection does trigger it.
            tcFormular.SelectedIndexChanged -= new System.EventHandler(this.tcFormular_SelectedIndexChanged);
            switch (aktInventur.Art.ID)
            {
                case 0: // Normalinventur
                    {
                        lvUmlagerungsListe.Visible = false;
                        groupBox6.Visible = false;
                        groupBox5.Visible = true;
                        InventurGroupBox.Visible = false;
                        lvZusammenfassungLagerbuchung.Visible = false;
                        lvZusammenfassung.Visible = true;

                        if (tcFormular.TabPages.Contains(tabPageUmlagerungsliste))
                        {
                            tcFormular.TabPages.Remove(tabPageUmlagerungsliste);
                        }
                        if (tcFormular.TabPages.Contains(tabPageUmlagerungsbelege))
                        {
                            tcFormular.TabPages.Remove(tabPageUmlagerungsbelege);
                        }
                        if (!tcFormular.TabPages.Contains(tabPageZähllisten))
                        {
                            // Pages added here go to the end of the tab strip, so the tab order
                            // depends on which pages were already present.
                            tcFormular.TabPages.Add(tabPageZähllisten);
                        }
                        if (!tcFormular.TabPages.Contains(tabPageDifferenzliste))
                        {
                            tcFormular.TabPages.Add(tabPageDifferenzliste);
                        }
                        break;
                    }
                case 3: // Lagerbuchung
                    {
                        lvUmlagerungsListe.Visible = true;
                        groupBox6.Visible = true;
                        groupBox5.Visible = false;
                        InventurGroupBox.Visible = false;
                        lvZusammenfassungLagerbuchung.Visible = true;
                        lvZusammenfassung.Visible = false;
                        if (tcFormular.TabPages.Contains(tabPageDifferenzliste))
                        {
                            tcFormular.TabPages.Remove(tabPageDifferenzliste);
                        }
                        if (tcFormular.TabPages.Contains(tabPageZähllisten))
                        {
                            tcFormular.TabPages.Remove(tabPageZähllisten);
                        }
                        if (!tcFormular.TabPages.Contains(tabPageUmlagerungsliste))
                        {
                            tcFormular.TabPages.Add(tabPageUmlagerungsliste);
                        }
                        if (!tcFormular.TabPages.Contains(tabPageUmlagerungsbelege))
                        {
                            tcFormular.TabPages.Add(tabPageUmlagerungsbelege);
                        }
                        break;
                    }

            }
            tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged);
            tcFormular.SelectedTab = tabPageInventurListe;
            // The list item is refreshed only after the pages and the selected tab are in place.
            UpdateListViewItem();
        }
        /// <summary>
        /// Stores the selection rows of the current kind of run. It returns false after the first
        /// exception, so rows saved before that point stay stored.
        /// </summary>
        private bool SpeichernZuordnung()
        {
            switch (aktInventur.Art.ID)
            {
                case 0: // Normalinventur
                    {
                        try
                        {
                            for (int _a = 1; _a < lvZusammenfassung.Items.Count; _a++)
                            {
                                WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe _z = (WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe)lvZusammenfassung.Items[_a].Tag;
                                // Normal count rows are only inserted when new (ID -1). Rows
                                // already stored are not written again here.
                                if (_z.ZuordnungsID == -1)
                                {
                                    _z.InventurID = aktInventur.InventurID;
                                    _z.Insert();
                                }
                            }
                        }
                        catch (Exception _ex)
                        {
                            ZephirEvents.Notification(_ex);
                            return false;
                        }
                        break;
                    }
                case 3: // Lagerbuchung
                    {
                        try
                        {
                            for (int _a = 1; _a < lvZusammenfassungLagerbuchung.Items.Count; _a++)
                            {
                                WaWi.Artikel.Inventur.ZuordnungLagerbuchungselektion _z = (WaWi.Artikel.Inventur.ZuordnungLagerbuchungselektion)lvZusammenfassungLagerbuchung.Items[_a].Tag;
                                // Transfer rows are inserted when new and updated otherwise, which
                                // also stores changes made through
                                // AktuallisierelvZusammenfassungLagerbuchung.
                                if (_z.ZuordnungLagerbuchungselektionID == -1)
                                {
                                    _z.InventurID = aktInventur.InventurID;
                                    _z.Insert();
                                }
                                else
                                {
                                    _z.Update();
                                }
                            }
                        }
                        catch (Exception _ex)
                        {
                            ZephirEvents.Notification(_ex);
                            return false;
                        }
                        break;
                    }
            }
            return true;
        }
        /// <summary>
        /// Tells whether the list for the current kind of run holds any rows besides the entry row.
        /// </summary>
        private bool ZusammenfassungVorhanden()
        {
            switch (aktInventur.Art.ID)
            {
                case 0: // Normalinventur
                    {
                        int _a = 0;
                        // The empty loop only leaves _a equal to Items.Count. A count of exactly
                        // 1, just the entry row, gives false. Any other count, including 0, gives
                        // true, and kinds other than 0 and 3 give false.
                        for (; _a < lvZusammenfassung.Items.Count; _a++) { }
                        if (_a == 1)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                case 3: // Lagerbuchung
                    {
                        int _a = 0;
                        for (; _a < lvZusammenfassungLagerbuchung.Items.Count; _a++) { }
                        if (_a == 1)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                default: return false;
            }
        }
        /// <summary>
        /// Resets both selection lists to just their entry row with its prompt text, whatever the
        /// kind of run.
        /// </summary>
        private void ZusammenfassungListViewFüllen()
        {
            lvZusammenfassung.Empty();
            lvZusammenfassung.NeuItem.Text = Sprachtools.Translate("Neuen Selektionsfilter erstellen...");
            lvZusammenfassungLagerbuchung.Empty();
            lvZusammenfassungLagerbuchung.NeuItem.Text = Sprachtools.Translate("Neuen Selektionsfilter erstellen...");
        }
        /// <summary>
        /// Reloads the selection rows of the current kind of run from aktInventur.ZuordList after
        /// rebuilding the entry row, so the loaded rows start at index 1.
        /// </summary>
        private void ZusammenfassungListViewLaden()
        {
            switch (aktInventur.Art.ID)
            {

                case 0: // Normalinventur
                    {
                        lvZusammenfassung.Items.Clear();
                        ZusammenfassungListViewFüllen();
                        // ErmittleZuordnung is called before ZuordList is read, so the loop works
                        // on the record's current selections.
                        aktInventur.ErmittleZuordnung();

                        foreach (WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe _z in aktInventur.ZuordList)
                        {
                            ListViewItem _alv = new ListViewItem(new string[lvZusammenfassung.Columns.Count]);
                            _alv.SubItems[chZNIArt.Index].Text = _z.vorgArt.ToString();
                            _alv.SubItems[chZNIVon.Index].Text = _z.VonString;
                            // A set lower bound with an empty upper bound is shown as
                            // Inventur.unendlich. For example, Von "100" and Bis "" shows
                            // unendlich in the Bis column, and two empty bounds stay empty.
                            _alv.SubItems[chZNIBis.Index].Text = (_z.VonString != "" && _z.BisString == "") ? Inventur.unendlich : _z.BisString;
                            _alv.SubItems[chZNIVonLager.Index].Text = _z.LagerVon;
                            _alv.SubItems[chZNIBisLager.Index].Text = _z.LagerBis;
                            _alv.SubItems[chZNIVerknüpfung.Index].Text = _z.vorgVerknuepfung.ToString();
                            _alv.Tag = _z;
                            lvZusammenfassung.Items.Add(_alv);
                        }
                        break;
                    }
                case 3: // Lagerbuchung
                    {
                        lvZusammenfassungLagerbuchung.Items.Clear();
                        ZusammenfassungListViewFüllen();
                        aktInventur.ErmittleZuordnung();

                        // ZuordList must hold WaWi.Artikel.Inventur.ZuordnungLagerbuchungselektion objects for this kind
                        // of run. The cast in the foreach fails otherwise.
                        foreach (WaWi.Artikel.Inventur.ZuordnungLagerbuchungselektion _z in aktInventur.ZuordList)
                        {
                            ListViewItem _alv = new ListViewItem(new string[lvZusammenfassungLagerbuchung.Columns.Count]);
                            _alv.SubItems[chZLBArtikel.Index].Text = _z.artikelNummer;
                            _alv.SubItems[chZLBArtikelBez.Index].Text = _z.artikelBez;

                            // Unlike a newly added row, a reloaded row gets its storage and area
                            // names from LagerManager using the stored area IDs.
                            LagerBereich _lb = LagerManager.GetLagerBereich(_z.ausgangsLOBereichID);
                            _alv.SubItems[chZLBAusgangsLOLB.Index].Text = _lb.Lager.Bezeichnung;
                            _alv.SubItems[chZLBAusgangsLBLB.Index].Text = _lb.Bezeichnung;

                            _lb = LagerManager.GetLagerBereich(_z.zielLOBereichID);
                            _alv.SubItems[chZLBZielLOLB.Index].Text = _lb.Lager.Bezeichnung;
                            _alv.SubItems[chZLBZielLBLB.Index].Text = _lb.Bezeichnung;

                            _alv.SubItems[chZLBMengeLB.Index].Text = _z.menge.ToString(GetFormat(ZephirEinrichtung.GetEinrichtung().MengenangabenNKS));
                            _alv.SubItems[chZLBUmlagerungsmenge.Index].Text = _z.umlagerungsmenge.ToString(GetFormat(ZephirEinrichtung.GetEinrichtung().MengenangabenNKS));
                            _alv.Tag = _z;
                            this.lvZusammenfassungLagerbuchung.Items.Add(_alv);

                        }
                        break;
                    }

            }
        }

        /// <summary>
        /// Copies the value basis and shortage basis combo selections into aktInventur and then
        /// calls RahmenwerteSpeichern.
        /// </summary>
        private void SollvorgabeWertbasisSpeichern()
        {
            // This is the reverse of the casts in MaskenLaden, so it relies on the same match
            // between combo order and enum values.
            aktInventur.Wertbasis = (WaWi.Artikel.Inventur.Wertbasis)cobWertbasis.SelectedIndex;
            aktInventur.Fehlmengenbasis = (WaWi.Artikel.Inventur.Fehlmengenbasis)cobFehlmengenbasis.SelectedIndex;
            aktInventur.RahmenwerteSpeichern();
        }
    }
}
