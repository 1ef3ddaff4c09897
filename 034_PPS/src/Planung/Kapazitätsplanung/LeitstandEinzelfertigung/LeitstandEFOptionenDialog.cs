/*
 * Fills and edits the pages of an options dialog: list views of machines, workers, storage places,
 * subcontractors and carriers, a time-model page and a monthly machine evaluation. Each list item
 * is built from a data object, and that object is kept in the item's Tag so later selection code
 * can read it back. The time-model page shares the fields lefZeitmodellTag and
 * lefZeitmodellGueltigkeit. It shows either the single-day group or the validity-range group, and
 * its Leave and SelectedIndexChanged handlers write user input back into those objects.
 * InitListViewSort has to run before any SortBy call. LadeZeitmodellSchemata has to fill the model
 * combo box before SetAnzeigeZeitmodellGültigkeit can match a model by name.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using System.Windows.Forms;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public partial class LeitstandEFOptionenDialog : ZephirDialog
    {
        #region Felder

        /// <summary>
        /// Passes straight through to the visibility of cbAlleMaschinen; both branches of the
        /// setter assign the value that was given.
        /// </summary>
        private bool cbAlleMaschinenVisible
        {
            get
            {
                return cbAlleMaschinen.Visible;
            }
            set
            {
                if (value)
                {
                    cbAlleMaschinen.Visible = true;
                }
                else
                {
                    cbAlleMaschinen.Visible = false;
                }
            }
        }

        /// <summary>
        /// Legt fest ob der Reiter mit der Maschinenauswertung angezeigt werden soll.
        /// </summary>
        public bool MaschinenauswertungSichtbar
        {
            // Visibility is read from the tab collection itself, so the property always matches
            // what is really shown and needs no separate flag.
            get { return tbMaschine.TabPages.Contains(tabMaschAuswertung); }
            set
            {
                // Comparing with the current state keeps the tab from being inserted twice or
                // removed when it is already absent.
                if (value != MaschinenauswertungSichtbar)
                {
                    // Index 1 places the evaluation tab as the second page of tbMaschine.
                    if (value)
                        tbMaschine.TabPages.Insert(1, tabMaschAuswertung);
                    else
                        tbMaschine.TabPages.Remove(tabMaschAuswertung);
                }
            }
        }

        #endregion

        #region ListView-Funktionen

        /// <summary>
        /// Tells each list view how to compare its columns when sorting. This has to be done before
        /// SortBy, as LadelvZeitmodelle calls it.
        /// </summary>
        private void InitListViewSort()
        {
            ZephirColumnTypes[] clt;
            // Each array is sized to the list's column count. Columns not assigned here keep the
            // enum's default value.
            clt = new ZephirColumnTypes[lvMaschMonate.Columns.Count];
            clt[chMSmonat.Index] = ZephirColumnTypes.ZeitraumDatum;
            clt[chMSkostenM.Index] = ZephirColumnTypes.Currency;
            clt[chMShsoll.Index] = ZephirColumnTypes.Decimal;
            clt[chMSksoll.Index] = ZephirColumnTypes.Currency;
            lvMaschMonate.SetColumnTypes(clt);

            clt = new ZephirColumnTypes[lvMAmonat.Columns.Count];
            clt[chMAmonat.Index] = ZephirColumnTypes.ZeitraumDatum;
            lvMAmonat.SetColumnTypes(clt);

            // Single days and validity ranges share these columns in one list, so both date
            // columns are typed as plain dates.
            clt = new ZephirColumnTypes[lvZeitmodelle.Columns.Count];
            clt[chSchemaVon.Index] = ZephirColumnTypes.Datum;
            clt[chSchemaBis.Index] = ZephirColumnTypes.Datum;
            clt[chSchemaZeitmodell.Index] = ZephirColumnTypes.String;
            clt[chSchemaArt.Index] = ZephirColumnTypes.String;
            lvZeitmodelle.SetColumnTypes(clt);

            clt = new ZephirColumnTypes[lvEinzeltag.Columns.Count];
            clt[chEinzeltagVon.Index] = ZephirColumnTypes.ZeitraumDatum;
            clt[chEinzeltagBis.Index] = ZephirColumnTypes.ZeitraumDatum;
            clt[chEinzeltagAnzahl.Index] = ZephirColumnTypes.Integer;
            lvEinzeltag.SetColumnTypes(clt);
        }

        #endregion ListView-Funktionen

        #region Zeitmodell-Tab

        /// <summary>
        /// Switches the time-model page to the single-day group, unlocks its controls and fills the
        /// interval list from lefZeitmodellTag.
        /// </summary>
        private void SetAnzeigeZeitmodellTag()
        {
            dtEinzeltag.Protected = false;
            lvEinzeltag.Protected = false;
            buEinzeltagLöschen.Protected = false;
            buEinzeltagZeitraumLöschen.Protected = false;
            gbEinzeltag.Visible = true;
            gbZeitschema.Visible = false;

            // The list is rebuilt from scratch and always starts with the NeuItem entry, even when
            // no single day is selected.
            lvEinzeltag.Items.Clear();
            lvEinzeltag.Items.Add(lvEinzeltag.NeuItem);

            if (lefZeitmodellTag == null)
            {
                dtEinzeltag.ZephirValue = null;
                return;
            }

            // Only dates in years 1901 to 2998 are copied into the date field; a date outside that
            // range leaves the field's value as it was.
            if (lefZeitmodellTag.Datum.Year > 1900 && lefZeitmodellTag.Datum.Year < 2999)
                dtEinzeltag.ZephirValue = lefZeitmodellTag.Datum;

            foreach (var av in lefZeitmodellTag)
            {
                // An array of empty strings the size of the column count creates one sub-item per
                // column, so every column index below is valid.
                ListViewItem lvi = new ListViewItem(new string[lvEinzeltag.Columns.Count]);
                lvi.SubItems[chEinzeltagVon.Index].Text = av.von.ToString("HH:mm");
                // The sub-item Tag keeps the full DateTime next to the "HH:mm" text.
                lvi.SubItems[chEinzeltagVon.Index].Tag = av.von;
                lvi.SubItems[chEinzeltagBis.Index].Text = av.bis.ToString("HH:mm");
                lvi.SubItems[chEinzeltagBis.Index].Tag = av.bis;
                lvi.SubItems[chEinzeltagAnzahl.Index].Text = av.Anzahl.ToString();
                // The interval object itself sits in the item Tag so the row can be mapped back to
                // its data.
                lvi.Tag = av;
                lvEinzeltag.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Copies the chosen model into the selected validity range. It does nothing while the
        /// enable flag is false or when no range is selected.
        /// </summary>
        private void cobZeitschemaAuswahl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!cobZeitschemaAuswahl_SelectedIndexChanged_Enabled)
                return;
            if (lefZeitmodellGueltigkeit == null)
                return;

            // With no selected entry the range keeps its current model.
            if (cobZeitschemaAuswahl.SelectedItem != null)
                lefZeitmodellGueltigkeit.LEFzeitmodell = ((LEFzeitmodell)cobZeitschemaAuswahl.SelectedItem);
        }

        /// <summary>
        /// Applies a changed start date to the selected validity range when the field loses focus.
        /// </summary>
        private void dtZeitschemaVon_Leave(object sender, EventArgs e)
        {
            if (lefZeitmodellGueltigkeit == null)
                return;
            if (dtZeitschemaVon.ZephirValue == null || dtZeitschemaBis.ZephirValue == null)
                return;
            // dtZeitschemaVonValue holds the last applied start date, so leaving the field without
            // a change does not write to the object again.
            if (dtZeitschemaVonValue == dtZeitschemaVon.ZephirValue)
                return;

            // Only the date part is stored; any time of day typed into the field is dropped.
            lefZeitmodellGueltigkeit.Von = dtZeitschemaVon.ZephirValue.Date;
            // Both fields are refilled from the object, so they show exactly the Von and Bis
            // values the object holds after the assignment.
            dtZeitschemaVon.ZephirValue = lefZeitmodellGueltigkeit.Von;
            dtZeitschemaBis.ZephirValue = lefZeitmodellGueltigkeit.Bis;

            // Remembers the applied value for the check at the top of the next call.
            dtZeitschemaVonValue = dtZeitschemaVon.ZephirValue.Date;
        }

        /// <summary>
        /// Mirror of dtZeitschemaVon_Leave for the end date. It uses dtZeitschemaBisValue as its
        /// own last-applied value.
        /// </summary>
        private void dtZeitschemaBis_Leave(object sender, EventArgs e)
        {
            if (lefZeitmodellGueltigkeit == null)
                return;
            if ((dtZeitschemaBis.ZephirValue == null) || (dtZeitschemaVon.ZephirValue == null))
                return;
            if (dtZeitschemaBisValue == dtZeitschemaBis.ZephirValue)
                return;

            // As with the start date, only the date part is stored, and both fields are then
            // refreshed from the object.
            lefZeitmodellGueltigkeit.Bis = dtZeitschemaBis.ZephirValue.Date;
            dtZeitschemaBis.ZephirValue = lefZeitmodellGueltigkeit.Bis;
            dtZeitschemaVon.ZephirValue = lefZeitmodellGueltigkeit.Von;

            dtZeitschemaBisValue = dtZeitschemaBis.ZephirValue.Date;
        }

        /// <summary>
        /// Switches the time-model page to the validity-range group and shows the dates and model
        /// of lefZeitmodellGueltigkeit.
        /// </summary>
        private void SetAnzeigeZeitmodellGültigkeit()
        {
            if (lefZeitmodellGueltigkeit != null)
            {
                dtZeitschemaVon.ZephirValue = lefZeitmodellGueltigkeit.von;
                dtZeitschemaBis.ZephirValue = lefZeitmodellGueltigkeit.bis;
                bool nameFound = false;
                // The model is matched by its Bezeichnung against the combo box entries, so
                // LadeZeitmodellSchemata must already have filled the list. The first entry with
                // an equal name wins.
                foreach (LEFzeitmodell lefzm in cobZeitschemaAuswahl.Items)
                {
                    if (lefzm.Bezeichnung == lefZeitmodellGueltigkeit.Bezeichnung)
                    {
                        cobZeitschemaAuswahl.SelectedItem = lefzm;
                        nameFound = true;
                        break;
                    }
                }
                // If no entry has that name, the selection is cleared and the range is marked as
                // unmodified.
                if (!nameFound)
                {
                    cobZeitschemaAuswahl.SelectedIndex = -1;
                    lefZeitmodellGueltigkeit.IsModified = false;
                }
            }
            // These controls are unlocked and the group is shown even when no validity range is
            // set.
            cobZeitschemaAuswahl.Protected = false;
            buZeitschemaAuswahl.Protected = false;
            dtZeitschemaVon.Protected = false;
            dtZeitschemaBis.Protected = false;
            buZeitschemaLöschen.Protected = false;

            gbEinzeltag.Visible = false;
            gbZeitschema.Visible = true;
        }

        /// <summary>
        /// Wählt die Seite Allgemein aus
        /// </summary>
        public void SetTabAllgemein()
        {
            tabControl.SelectedTab = tabAllgemein;
        }

        /// <summary>
        /// Wählt die Seite Maschinen aus
        /// </summary>
        public void SetTabMaschinen()
        {
            tabControl.SelectedTab = tabMaschinen;
        }

        /// <summary>
        /// Wählt die Seite Arbeitskräfte aus
        /// </summary>
        public void SetTabArbeitskräfte()
        {
            tabControl.SelectedTab = tabArbeitskräfte;
        }

        /// <summary>
        /// Wählt die Seite Ablagen aus
        /// </summary>
        public void SetTabAblagen()
        {
            tabControl.SelectedTab = tabAblagen;
        }

        /// <summary>
        /// Wählt die Seite Fremdleister aus
        /// </summary>
        public void SetTabFremdleister()
        {
            tabControl.SelectedTab = tabFremdleister;
        }

        /// <summary>
        /// Wählt die Seite Speditionen aus
        /// </summary>
        public void SetTabSpeditionen()
        {
            tabControl.SelectedTab = tabSpeditionen;
        }

        /// <summary>
        /// Wählt den entsprechenden Eintrag aus
        /// </summary>
        /// <param name="lefmid"></param>
        public void SelectMaschineID(int lefmid)
        {
            // IDs of zero or less select nothing. Otherwise the first item with a matching ID is
            // selected and scrolled into view, and the search stops there.
            if (lefmid > 0)
            {
                foreach (ListViewItem lvi in lvMaschinen.Items)
                {
                    // Every item's Tag is expected to hold an LEFmaschine, as SetLEFmaschine2Lvi
                    // sets it.
                    if ((lvi.Tag as LEFmaschine).ID == lefmid)
                    {
                        lvi.Selected = true;
                        lvi.EnsureVisible();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Wählt den entsprechenden Monat aus
        /// </summary>
        /// <param name="monat"></param>
        public void SelectMonat(DateTime monat)
        {
            // Selects the first row of the monthly machine list whose month matches. Rows whose
            // Tag is not an LEFmaschinenMonat are skipped.
            foreach (ListViewItem lvi in lvMaschMonate.Items)
            {
                if (lvi.Tag != null && lvi.Tag is LEFmaschinenMonat)
                {
                    // Only month and year are compared, so the day is ignored: passing 17 March
                    // 2021 matches a row whose Monat is 1 March 2021.
                    if (((LEFmaschinenMonat)lvi.Tag).Monat.Month == monat.Month && ((LEFmaschinenMonat)lvi.Tag).Monat.Year == monat.Year)
                    {
                        lvi.Selected = true;
                        lvi.EnsureVisible();
                        // After a match the "all machines" box is unchecked. If nothing matches,
                        // that box keeps its state.
                        cbAlleMaschinen.Checked = false;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Writes one machine into a list row and keeps the machine in the row's Tag.
        /// </summary>
        private void SetLEFmaschine2Lvi(LEFmaschine lefm, ListViewItem lvi)
        {
            lvi.Tag = lefm;

            lvi.SubItems[chMaschNr.Index].Text = lefm.MaschNr;
            lvi.SubItems[chMaschBez.Index].Text = lefm.MaschBez;
            lvi.SubItems[chStatus.Index].Text = (lefm.Archiv ? WindowsControlLibrary.Globalization.Sprachtools.Translate("stillgelegt") : WindowsControlLibrary.Globalization.Sprachtools.Translate("aktiv"));

            // The visibility column joins the admin and the read-only setting with " / ". For
            // example, admin IMMER and read-only automatic on an active machine gives the
            // translations of "ja / auto (ja)". Automatic shows "auto (nein)" for archived
            // machines and "auto (ja)" otherwise.
            string AnzeigeSichtbarkeit = "";
            if (lefm.SichtbarkeitAdmin == LEFsichtbarkeit.IMMER)
                AnzeigeSichtbarkeit += WindowsControlLibrary.Globalization.Sprachtools.Translate("ja") + " / ";
            else if (lefm.SichtbarkeitAdmin == LEFsichtbarkeit.NIE)
                AnzeigeSichtbarkeit += WindowsControlLibrary.Globalization.Sprachtools.Translate("nein") + " / ";
            else if (lefm.Archiv) //  AUTOMATISCH
                AnzeigeSichtbarkeit += WindowsControlLibrary.Globalization.Sprachtools.Translate("auto (nein)") + " / ";
            else // AUTOMATISCH
                AnzeigeSichtbarkeit += WindowsControlLibrary.Globalization.Sprachtools.Translate("auto (ja)") + " / ";

            if (lefm.SichtbarkeitReadonly == LEFsichtbarkeit.IMMER)
                AnzeigeSichtbarkeit += WindowsControlLibrary.Globalization.Sprachtools.Translate("ja");
            else if (lefm.SichtbarkeitReadonly == LEFsichtbarkeit.NIE)
                AnzeigeSichtbarkeit += WindowsControlLibrary.Globalization.Sprachtools.Translate("nein");
            else if (lefm.Archiv) //  AUTOMATISCH
                AnzeigeSichtbarkeit += WindowsControlLibrary.Globalization.Sprachtools.Translate("auto (nein)");
            else // AUTOMATISCH
                AnzeigeSichtbarkeit += WindowsControlLibrary.Globalization.Sprachtools.Translate("auto (ja)");

            lvi.SubItems[chSichtbarkeit.Index].Text = AnzeigeSichtbarkeit;
            lvi.SubItems[chBeschreibung.Index].Text = lefm.Beschreibung;

            // Archived machines are drawn in gray in addition to the "stillgelegt" status text.
            if (lefm.Archiv)
                lvi.ForeColor = Color.Gray;
        }

        /// <summary>
        /// Writes one worker into a list row and keeps the worker in the row's Tag. It works like
        /// the machine version, but with a single visibility value.
        /// </summary>
        private void SetLEFarbeitskraft2Lvi(LEFarbeitskraft lefa, ListViewItem lvi)
        {
            lvi.Tag = lefa;

            lvi.SubItems[chAKNr.Index].Text = lefa.ArbeitskraftNr;
            lvi.SubItems[chAKName.Index].Text = lefa.ArbeitskraftBez;
            lvi.SubItems[chAKStatus.Index].Text = (lefa.Archiv ? WindowsControlLibrary.Globalization.Sprachtools.Translate("ausgeschieden") : WindowsControlLibrary.Globalization.Sprachtools.Translate("aktiv"));
            string AnzeigeSichtbarkeit = "";
            // Fixed settings are shown as "immer" or "nie". Automatic follows the archive flag, as
            // it does for machines.
            if (lefa.Sichtbarkeit == LEFsichtbarkeit.IMMER)
                AnzeigeSichtbarkeit += WindowsControlLibrary.Globalization.Sprachtools.Translate("immer");
            else if (lefa.Sichtbarkeit == LEFsichtbarkeit.NIE)
                AnzeigeSichtbarkeit += WindowsControlLibrary.Globalization.Sprachtools.Translate("nie");
            else if (lefa.Archiv) //  AUTOMATISCH
                AnzeigeSichtbarkeit += WindowsControlLibrary.Globalization.Sprachtools.Translate("auto (nein)");
            else // AUTOMATISCH
                AnzeigeSichtbarkeit += WindowsControlLibrary.Globalization.Sprachtools.Translate("auto (ja)");
            lvi.SubItems[chAKSichtbar.Index].Text = AnzeigeSichtbarkeit;

            if (lefa.Archiv)
                lvi.ForeColor = Color.Gray;
        }

        /// <summary>
        /// Reloads the combined list of single days and validity ranges for the chosen period and
        /// clears the current selection on the time-model page.
        /// </summary>
        private void LadelvZeitmodelle()
        {
            // The list is loaded for the range of dtZeitmodellVon/Bis, so both must be filled.
            if (dtZeitmodellVon.ZephirValue == null || dtZeitmodellBis.ZephirValue == null)
                return;

            // Both selections are reset because the objects they point to are replaced by the
            // freshly loaded ones.
            lefZeitmodellTag = null;
            lefZeitmodellGueltigkeit = null;

            lvZeitmodelle.Items.Clear();
            lvZeitmodelle.Items.Add(lvZeitmodelle.NeuItem);

            // Single days and validity ranges are loaded for the same date range and shown
            // together in one list.
            IList<LEFzeitmodellTag> einzeltage = LEFzeitmodellTag.LadeEinzeltage(dtZeitmodellVon.ZephirValue.Date, dtZeitmodellBis.ZephirValue.Date);
            IList<LEFzeitmodellGueltigkeit> gültigkeiten = LEFzeitmodellGueltigkeit.LadeGültigkeiten(dtZeitmodellVon.ZephirValue.Date, dtZeitmodellBis.ZephirValue.Date);

            foreach (LEFzeitmodellTag lztag in einzeltage)
            {
                ListViewItem lvi = new ListViewItem(new string[lvZeitmodelle.Columns.Count]);
                // A single day fills both date columns with its one date and leaves the model
                // column empty.
                lvi.SubItems[chSchemaVon.Index].Text = lztag.Datum.ToShortDateString();
                lvi.SubItems[chSchemaBis.Index].Text = lztag.Datum.ToShortDateString();
                lvi.SubItems[chSchemaZeitmodell.Index].Text = "";
                lvi.SubItems[chSchemaArt.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Einzeltag");
                lvi.Tag = lztag;
                // Rows are queued with AddOptimiert and shown together by ShowAddedListViewItems
                // after both loops.
                lvZeitmodelle.Items.AddOptimiert(lvi);
            }

            foreach (LEFzeitmodellGueltigkeit lzgw in gültigkeiten)
            {
                ListViewItem lvi = new ListViewItem(new string[lvZeitmodelle.Columns.Count]);
                lvi.SubItems[chSchemaVon.Index].Text = lzgw.von.ToShortDateString();
                lvi.SubItems[chSchemaBis.Index].Text = lzgw.bis.ToShortDateString();
                lvi.SubItems[chSchemaZeitmodell.Index].Text = lzgw.Bezeichnung;
                lvi.SubItems[chSchemaArt.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Zeitschema");
                lvi.Tag = lzgw;
                lvZeitmodelle.Items.AddOptimiert(lvi);
            }
            lvZeitmodelle.Items.ShowAddedListViewItems();

            // Sorting uses the column types set in InitListViewSort.
            lvZeitmodelle.SortBy();
        }

        /// <summary>
        /// Refills the model combo box with the loaded model names. SetAnzeigeZeitmodellGültigkeit
        /// depends on this list for its name matching.
        /// </summary>
        private void LadeZeitmodellSchemata()
        {
            cobZeitschemaAuswahl.Items.Clear();
            foreach (LEFzeitmodell lzm in LEFzeitmodell.LadeModellNamen())
                cobZeitschemaAuswahl.Items.Add(lzm);
        }

        /// <summary>
        /// Fills the evaluation fields for one machine month, or clears them when monat is null.
        /// </summary>
        private void ResetAuswertung(LEFmaschinenMonat monat)
        {           
            // A zero value in the unit looked up by ID 13 serves two purposes: it is the empty
            // value for the null case, and its AktEinheit is the target of every Convert below, so
            // all times share one unit.
            WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit ze = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(13));
            // Without a month, all times are zero, all rates and the target costs are 0, and the
            // target fields are locked.
            if (monat == null)
            {
                tbMonat.Text = "";
                ucSollStunden.Protected = true;
                tbSollKosten.Protected = true;
                tbSollKosten.Value = 0;
                ucOffeneStunden.WertEinheit = ze;
                ucPlanStundenBrutto.WertEinheit = ze;
                ucPlanStundenNetto.WertEinheit = ze;
                ucPlanStundenBruttoAngebot.WertEinheit = ze;
                ucPlanStundenNettoAngebot.WertEinheit = ze;
                ucIstStundenBrutto.WertEinheit = ze;
                ucIstStundenNetto.WertEinheit = ze;
                tbOffeneStunden.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucOffeneStunden.WertEinheit, false, 14);
                tbPlanStundenBruttoAngebot.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucPlanStundenBruttoAngebot.WertEinheit, false, 14);
                tbPlanStundenNettoAngebot.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucPlanStundenNettoAngebot.WertEinheit, false, 14);
                tbPlanStundenBrutto.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucPlanStundenBrutto.WertEinheit, false, 14);
                tbPlanStundenNetto.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucPlanStundenNetto.WertEinheit, false, 14);
                tbIstStundenBrutto.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucIstStundenBrutto.WertEinheit, false, 14);
                tbIstStundenNetto.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucIstStundenNetto.WertEinheit, false, 14);
                tbSollKostensatz.Value = 0;
                tbPlanKostensatzBrutto.Value = 0;
                tbPlanKostensatzNetto.Value = 0;
                tbIstKostensatzBrutto.Value = 0;
                tbIstKostensatzNetto.Value = 0;
                SetSollstundenAuswertung(ze);
                return;
            }
            
            // The month's figures are brought up to date before any of them are read.
            monat.BerechneFallsNotwendig();

            tbMonat.Text = Monat2String(monat.Monat);
            // With "all machines" checked, the target hours and target costs are locked.
            ucSollStunden.Protected = cbAlleMaschinen.Checked;
            tbSollKosten.Protected = cbAlleMaschinen.Checked;
            tbSollKosten.Value = monat.SollKostenGesamt;
            ucPlanStundenBruttoAngebot.WertEinheit = monat.PlanZeitBruttoAngebot.Convert(ze.AktEinheit);
            ucPlanStundenNettoAngebot.WertEinheit = monat.PlanZeitNettoAngebot.Convert(ze.AktEinheit);
            ucPlanStundenBrutto.WertEinheit = monat.PlanZeitBrutto.Convert(ze.AktEinheit);
            ucPlanStundenNetto.WertEinheit = monat.PlanZeitNetto.Convert(ze.AktEinheit);
            ucIstStundenBrutto.WertEinheit = monat.IstZeitBrutto.Convert(ze.AktEinheit);
            ucIstStundenNetto.WertEinheit = monat.IstZeitNetto.Convert(ze.AktEinheit);
            tbPlanStundenBruttoAngebot.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucPlanStundenBruttoAngebot.WertEinheit, false, 14);
            tbPlanStundenNettoAngebot.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucPlanStundenNettoAngebot.WertEinheit, false, 14);
            tbPlanStundenBrutto.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucPlanStundenBrutto.WertEinheit, false, 14);
            tbPlanStundenNetto.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucPlanStundenNetto.WertEinheit, false, 14);
            tbIstStundenBrutto.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucIstStundenBrutto.WertEinheit, false, 14);
            tbIstStundenNetto.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucIstStundenNetto.WertEinheit, false, 14);
            tbSollKostensatz.Value = monat.SollKostenProStunde;
            tbPlanKostensatzBrutto.Value = monat.PlanKostenBruttoProStunde;
            tbPlanKostensatzNetto.Value = monat.PlanKostenNettoProStunde;
            tbIstKostensatzBrutto.Value = monat.IstKostenBruttoProStunde;
            tbIstKostensatzNetto.Value = monat.IstKostenNettoProStunde;
            // SetSollstundenAuswertung must run after the net plan and actual fields are set,
            // because it divides them by the target hours. The open hours below must run after it,
            // because they read ucSollStunden.
            SetSollstundenAuswertung(monat.SollZeit.Convert(ze.AktEinheit));
            // Open hours are the target hours minus the net planned hours: for example, 160 h
            // target and 120 h planned gives 40 h open.
            ucOffeneStunden.WertEinheit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(ucSollStunden.WertEinheit - ucPlanStundenNetto.WertEinheit);
            tbOffeneStunden.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucOffeneStunden.WertEinheit, false, 14);
        }

        /// <summary>
        /// Shows the target hours and derives the plan and actual utilisation from the net plan and
        /// actual fields already set.
        /// </summary>
        private void SetSollstundenAuswertung(WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit sollstunden)
        {
            ucSollStunden.WertEinheit = sollstunden;
            tbSollStunden.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucSollStunden.WertEinheit, false, 14);
            // Utilisation is only computed for a positive target. A target of zero or less shows 0
            // and avoids dividing by zero. Example: 120 h planned net against 160 h target gives
            // 100 × 0.75 = 75.
            if (sollstunden.Wert > 0)
            {
                tbAuslastungPlan.Value = 100 * WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Dividieren(ucPlanStundenNetto.WertEinheit, sollstunden);
                tbAuslastungIst.Value = 100 * WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Dividieren(ucIstStundenNetto.WertEinheit, sollstunden);
            }
            else
            {
                tbAuslastungPlan.Value = 0;
                tbAuslastungIst.Value = 0;
            }
        }

        /// <summary>
        /// Loads all entries once and spreads them over the storage, subcontractor and carrier
        /// lists.
        /// </summary>
        private void LadeAblagen()
        {
            LEFablageCollection lefaC = new LEFablageCollection();
            lefaC.LadeEinträge();

            lvAblagen.Items.Clear();
            lvFl.Items.Clear();
            lvSped.Items.Clear();
            foreach (LEFablage lefa in lefaC)
            {
                // One collection feeds three lists, split by type. Entries of any other type are
                // not shown. All three lists are cleared before they are filled.
                if (lefa.LEFablageTyp == LEFablageTyp.LAGER)
                {
                    ListViewItem lvi = new ListViewItem(new string[lvAblagen.Columns.Count]);
                    LefAblage2lvi(lefa, lvi);
                    lvAblagen.Items.Add(lvi);
                }
                else if (lefa.LEFablageTyp == LEFablageTyp.FREMDLEISTER)
                {
                    ListViewItem lvi = new ListViewItem(new string[lvFl.Columns.Count]);
                    LefFl2lvi(lefa, lvi);
                    lvFl.Items.Add(lvi);
                }
                else if (lefa.LEFablageTyp == LEFablageTyp.SPEDITION)
                {
                    ListViewItem lvi = new ListViewItem(new string[lvSped.Columns.Count]);
                    LefSped2lvi(lefa, lvi);
                    lvSped.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// Each visibility column shows "ja" only for IMMER; NIE and automatic both show "nein".
        /// </summary>
        private void LefAblage2lvi(LEFablage lefa, ListViewItem lvi)
        {
            lvi.SubItems[chAblageBez.Index].Text = lefa.Bezeichnung;
            lvi.SubItems[chAblageKommentar.Index].Text = lefa.Kommentar;
            lvi.SubItems[chAblageSichtbarA.Index].Text = (lefa.SichtbarkeitAdmin == LEFsichtbarkeit.IMMER ? WindowsControlLibrary.Globalization.Sprachtools.Translate("ja") : WindowsControlLibrary.Globalization.Sprachtools.Translate("nein"));
            lvi.SubItems[chAblageSichtbarR.Index].Text = (lefa.SichtbarkeitReadonly == LEFsichtbarkeit.IMMER ? WindowsControlLibrary.Globalization.Sprachtools.Translate("ja") : WindowsControlLibrary.Globalization.Sprachtools.Translate("nein"));
            lvi.Tag = lefa;
        }

        /// <summary>
        /// Same mapping as for storage places, written to the subcontractor columns.
        /// </summary>
        private void LefFl2lvi(LEFablage lefa, ListViewItem lvi)
        {
            lvi.SubItems[chFlBez.Index].Text = lefa.Bezeichnung;
            lvi.SubItems[chFlKommentar.Index].Text = lefa.Kommentar;
            lvi.SubItems[chFlSichtbarA.Index].Text = (lefa.SichtbarkeitAdmin == LEFsichtbarkeit.IMMER ? WindowsControlLibrary.Globalization.Sprachtools.Translate("ja") : WindowsControlLibrary.Globalization.Sprachtools.Translate("nein"));
            lvi.SubItems[chFlSichtbarR.Index].Text = (lefa.SichtbarkeitReadonly == LEFsichtbarkeit.IMMER ? WindowsControlLibrary.Globalization.Sprachtools.Translate("ja") : WindowsControlLibrary.Globalization.Sprachtools.Translate("nein"));
            lvi.Tag = lefa;
        }

        /// <summary>
        /// Same mapping as for storage places, written to the carrier columns.
        /// </summary>
        private void LefSped2lvi(LEFablage lefa, ListViewItem lvi)
        {
            lvi.SubItems[chSpedBez.Index].Text = lefa.Bezeichnung;
            lvi.SubItems[chSpedKommentar.Index].Text = lefa.Kommentar;
            lvi.SubItems[chSpedSichtbarA.Index].Text = (lefa.SichtbarkeitAdmin == LEFsichtbarkeit.IMMER ? WindowsControlLibrary.Globalization.Sprachtools.Translate("ja") : WindowsControlLibrary.Globalization.Sprachtools.Translate("nein"));
            lvi.SubItems[chSpedSichtbarR.Index].Text = (lefa.SichtbarkeitReadonly == LEFsichtbarkeit.IMMER ? WindowsControlLibrary.Globalization.Sprachtools.Translate("ja") : WindowsControlLibrary.Globalization.Sprachtools.Translate("nein"));
            lvi.Tag = lefa;
        }

        #endregion
    }
}
