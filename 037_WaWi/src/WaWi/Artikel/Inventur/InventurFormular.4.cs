/*
 * Handles the lifecycle steps of the current inventory held in aktInventur: deleting it, starting
 * it through a selection run, creating a new one, and filling the form's controls and lists from
 * it. Almost every step branches on aktInventur.Art: Normal inventories work with
 * aktInventurauswahl, selection presets and the counting and difference lists, while Lagerbuchung
 * inventories work with aktLagerbuchungAuswahl and the relocation list. The editiermodus field is
 * saved, forced off and restored around bulk control updates in MaskenLaden and Selection. Status
 * Bearbeitung versus Laufend decides which start, load and context-menu actions apply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Änderungsverfolgung;
using WindowsControlLibrary.Misc;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using static DatabaseLibrary.DbTools;
using WaWi.JALRONO;
using WaWi.Artikel.Lagerverwaltung;
using static WindowsControlLibrary.Globalization.Sprachtools;
using static WaWi.Common.AssemblyInfo;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WaWi.Artikel.Inventur
{
    #region Klasse
    public partial class InventurFormular : ZephirBaseForm2
    {
        /// <summary>
        /// Returns silently unless the toolbar button is enabled, the user's role grants Löschen
        /// and the search list has at least one row. Only after the Yes answer is anything written.
        /// </summary>
        protected override void Löschen()
        {
            if ((!tsLöschen.Enabled) || (!user.RolePermission(Rolle, RoleAccess.Löschen)) || (inventurSuchPanel.InventurListView.Items.Count == 0))
            {
                return;
            }
            try
            {
                if (MessageBox.Show(this, Translate("Möchten Sie diese Inventur wirklich löschen?"), S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {

                    // The deletion is logged and the history saved before any record is removed,
                    // so the entry is written even if a later delete throws.
                    aktInventur.History.LogItemGelöscht(Translate("Inventur"), aktInventur.InventurID.ToString());
                    aktInventur.History.Save();
                    switch (aktInventur.Art.ID)
                    {
                        case (int)Art.Normal:
                            // The selection object is built from the inventory while it still
                            // exists; its own Delete runs only after the inventory row is gone.
                            aktInventurauswahl = new InventurAuswahl(aktInventur);
                            if (aktInventur.Status == StatusTyp.Laufend)
                            {
                                // Selection flags are cleared only for a running inventory; one
                                // still in Bearbeitung gets no flag cleanup.
                                InventurAuswahl.LöschenFlags(aktInventur.InventurID);
                            }
                            // Normal inventories also drop their stored selection presets. The
                            // Lagerbuchung branch below has no such step.
                            Zuordnungselektionsvorgabe.DeleteZuordnung(user, aktInventur.InventurID);
                            aktInventur.Delete();
                            aktInventurauswahl.Delete();
                            lvDifferenzliste2.Items.Clear();
                            break;
                        case (int)Art.Lagerbuchung:
                            aktLagerbuchungAuswahl = new LagerbuchungAuswahl(aktInventur);
                            if (aktInventur.Status == StatusTyp.Laufend)
                            {
                                LagerbuchungAuswahl.LöschenFlag(aktInventur.InventurID);
                            }
                            aktInventur.Delete();
                            aktLagerbuchungAuswahl.Delete();
                            lvUmlagerungsBelege.Items.Clear();
                            break;
                        default:
                            break;
                    }
                    // Runs for every Art, including the default case that deleted nothing, so the
                    // search list row is removed by InventurID in all cases.
                    inventurSuchPanel.InventurListView.DeleteItem(aktInventur.InventurID);
                }
            }
            catch (ApplicationException m)
            {
                // Only ApplicationException is caught and shown; any other exception type leaves
                // this method.
                ZephirEvents.Notification(m);
            }
        }
        /// <summary>
        /// Does nothing when there is no current inventory or its status is not Bearbeitung.
        /// Otherwise it loads the difference list from DifferenzlisteQuery, using the
        /// zero-difference checkbox as its argument, and fills the Soll, Ist, difference and
        /// position totals.
        /// </summary>
        private void LvDifferenzlisteLaden()
        {
            if (aktInventur != null)
            {
                if (aktInventur.Status == StatusTyp.Bearbeitung)
                {
                    Cursor = Cursors.WaitCursor;
                    lvDifferenzliste2.Init(dbConn, DifferenzlisteQuery(cbNulldiffernz.Checked), "InventurVarianteID", 500);
                    // Each row adds value × quantity ÷ sales-quantity factor, where a NULL or zero
                    // factor counts as 1 to avoid dividing by zero. For example, Soll value 2.50,
                    // quantity 10 and factor 5 give 5.00, and factor 0 gives 25.00. IFNULL makes
                    // both sums 0 when the inventory has no rows.
                    IList liste = dbConn.getSingleRow_Raw("SELECT IFNULL(SUM(iv.fpSollWert*iv.fpSollMenge/IF(b.fpVKMenge IS NULL OR b.fpVKMenge=0,1,b.fpVKMenge)),0) AS SollWert,IFNULL(SUM(iv.fpIstWert*iv.fpIstMenge/IF(b.fpVKMenge IS NULL OR b.fpVKMenge=0,1,b.fpVKMenge)),0) AS IstWert FROM inventurvariante iv LEFT JOIN varianten v ON v.VariantenID=iv.VariantenID  LEFT JOIN basisartikel b ON b.BasisartikelID=v.BasisartikelID WHERE InventurID=" + aktInventur.InventurID.ToString());
                    decimal sollWert = ToDecimal(liste[0]);
                    // Only the Soll total is clamped at zero. With Soll −3 and Ist 7, the boxes
                    // show Soll 0, Ist 7 and difference 7.
                    if (sollWert < 0)
                    {
                        sollWert = 0;
                    }
                    decimal istWert = ToDecimal(liste[1]);
                    tbSollwert.Format = nks;
                    tbIstwert.Format = nks;
                    tbDifferenz.Format = nks;
                    tbSollwert.Text = sollWert.ToString(nksw);
                    tbIstwert.Text = istWert.ToString(nksw);
                    tbDifferenz.Text = (istWert - sollWert).ToString(nksw);
                    // The position count is the sum of the Positionen column over every counting
                    // list of this inventory, taken as text directly from the database.
                    tbPosition.Text = dbConn.gettext("SELECT SUM(Positionen) FROM zaehlliste WHERE InventurID=" + aktInventur.InventurID.ToString());
                    Cursor = Cursors.Default;
                }
            }
        }
        /// <summary>
        /// Builds one list item per relocation entry, numbered 1, 2, 3… in the order given. It then
        /// replaces the whole list in a single BeginUpdate/EndUpdate pass and shows or hides the
        /// serial, batch and drawing columns to match their checkboxes.
        /// </summary>
        private void LvUmlagerungsListeLaden(List<UmlagerungsListeTag> Positionen)
        {
            List<ListViewItem> lvis = new List<ListViewItem>();
            int platznummer = 1;
            foreach (UmlagerungsListeTag lDataroum in Positionen)
            {
                // The string array is sized to the column count so that every SubItems index used
                // below exists before cells are assigned by column Index.
                ListViewItem itm = new ListViewItem(new string[lvUmlagerungsListe.Columns.Count]);
                itm.SubItems[chULPos.Index].Text = platznummer.ToString();
                platznummer++;
                itm.SubItems[chULVariantenNummer.Index].Text = lDataroum.VariantenNummer;
                itm.SubItems[chULVariantenBez.Index].Text = lDataroum.VarBezeichnung;
                itm.SubItems[chULVariantenBez2.Index].Text = lDataroum.VarBezeichnung2;
                // Serial, batch and drawing numbers are written only when their tracking checkbox
                // is set. Otherwise those cells stay empty and their columns are hidden further
                // down.
                if (cbSerienLagerbuchung.Checked)
                {
                    itm.SubItems[chULSeriennummer.Index].Text = lDataroum.Seriennummer;
                }
                if (cbChargenLagerbuchung.Checked)
                {
                    itm.SubItems[chULChargennummer.Index].Text = lDataroum.Chargennummer;
                }
                if (cbZeichnungenLagerbuchung.Checked)
                {
                    itm.SubItems[chULZeichnungsnummer.Index].Text = lDataroum.Zeichnungsnummer;
                }
                itm.SubItems[chULZeichnungsnummerStamm.Index].Text = lDataroum.Zeichnungsnummerstamm;
                // All three quantities use the decimal-place format from the global setup, which
                // is looked up again for each value.
                itm.SubItems[chULMengeAusgangslager.Index].Text = lDataroum.MengeAusgangslager.ToString(ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.GetFormat());
                itm.SubItems[chULMengeZiellager.Index].Text = lDataroum.MengeZiellager.ToString(ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.GetFormat());
                itm.SubItems[chULUmlagerungsmenge.Index].Text = lDataroum.Umlagerungsmenge.ToString(ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.GetFormat());
                // The source storage place is resolved from its ID. Store number and name are
                // always shown, but the area cells are filled only for a non-default area and the
                // place cells only for a non-default place.
                LagerPlatz lp = LagerManager.GetLagerPlatz(lDataroum.AusgangsLOPlatzID);
                itm.SubItems[chULAusgangsLagerNummer.Index].Text = lp.LagerBereich.Lager.Nummer;
                itm.SubItems[chULAusgangsLagerBezeichnung.Index].Text = lp.LagerBereich.Lager.Bezeichnung;
                if (!lp.LagerBereich.IsDefault)
                {
                    itm.SubItems[chULAusgangslagerBereichNummer.Index].Text = lp.LagerBereich.Nummer;
                    itm.SubItems[chULAusgangslagerBereichBezeichnung.Index].Text = lp.LagerBereich.Bezeichnung;
                }
                if (!lp.IsDefault)
                {
                    itm.SubItems[chULAusgangslagerPlatzNummer.Index].Text = lp.Nummer.ToString();
                    itm.SubItems[chULAusgangslagerPlatzBezeichnung.Index].Text = lp.Bezeichnung;
                }
                // The same variable is reused for the target place, which follows the same
                // default-area and default-place rules.
                lp = LagerManager.GetLagerPlatz(lDataroum.ZielLOPlatzID);
                itm.SubItems[chULZielLagerNummer.Index].Text = lp.LagerBereich.Lager.Nummer;
                itm.SubItems[chULZielLagerBezeichnung.Index].Text = lp.LagerBereich.Lager.Bezeichnung;
                if (!lp.LagerBereich.IsDefault)
                {
                    itm.SubItems[chULZiellagerBereichNummer.Index].Text = lp.LagerBereich.Nummer;
                    itm.SubItems[chULZiellagerBereichBezeichnung.Index].Text = lp.LagerBereich.Bezeichnung;
                }
                if (!lp.IsDefault)
                {
                    itm.SubItems[chULZiellagerPlatzNummer.Index].Text = lp.Nummer.ToString();
                    itm.SubItems[chULZiellagerPlatzBezeichnung.Index].Text = lp.Bezeichnung;
                }
                itm.SubItems[chULdateAusgang.Index].Text = lDataroum.DateAusgang.ToShortDateString();
                // The receipt date is shown only when it is strictly later than the issue date; an
                // equal or earlier date leaves the cell blank.
                if (lDataroum.DateEingang > lDataroum.DateAusgang)
                {
                    itm.SubItems[chULdateEingang.Index].Text = lDataroum.DateEingang.ToShortDateString();
                }
                // Entries already booked are shaded dark gray; all others keep the default
                // background.
                if (lDataroum.Gebucht)
                {
                    itm.BackColor = Color.DarkGray;
                }
                // The source entry stays attached to the item so that later handlers can read it
                // back from the list.
                itm.Tag = lDataroum;
                lvis.Add(itm);
            }
            lvUmlagerungsListe.BeginUpdate();
            lvUmlagerungsListe.Items.Clear();
            lvUmlagerungsListe.Items.AddRange(lvis.ToArray());
            lvUmlagerungsListe.EndUpdate();
            // For a checked option, the column is reopened to a set pixel width only if it is
            // currently hidden at 0, so a width the user chose is kept. Unchecking sets the width
            // to 0, which hides the column.
            if (cbSerienLagerbuchung.Checked)
            {
                if (chULSeriennummer.Width == 0)
                {
                    chULSeriennummer.Width = 100;
                }
            }
            else
            {
                chULSeriennummer.Width = 0;
            }
            if (cbChargenLagerbuchung.Checked)
            {
                if (chULChargennummer.Width == 0)
                {
                    chULChargennummer.Width = 120;
                }
            }
            else
            {
                chULChargennummer.Width = 0;
            }
            if (cbZeichnungenLagerbuchung.Checked)
            {
                if (chULZeichnungsnummer.Width == 0)
                {
                    chULZeichnungsnummer.Width = 150;
                }
            }
            else
            {
                chULZeichnungsnummer.Width = 0;
            }
        }
        /// <summary>
        /// Builds and loads the SQL for one counting list's positions. An inner query, or a UNION
        /// of queries, groups inventory rows by variant, storage place and business partner, plus
        /// tracking columns chosen by the three checkboxes. An outer SELECT then formats storage
        /// paths, rounds prices and computes total values.
        /// </summary>
        private void LvZähllistePositionLaden(Zählliste ZL)
        {
            // The fourth placeholder takes the whole GROUP BY clause, so each part is a full
            // SELECT … FROM … WHERE … GROUP BY statement.
            string queryraw = "SELECT {0} FROM {1} WHERE {2} {3}";
            // The sales unit comes from ELT on eVkEinheitModus: 1 picks the unit symbol, 2 the
            // name and 3 the plural name. Any other mode yields NULL from ELT, so IFNULL falls
            // back to the symbol. vkmengenfaktor uses the same NULL-or-zero-to-1 rule as the
            // difference totals.
            string queryselect = "iv.*,lo.aBez AS LagerBezeichnung, lb.aBez AS LagerbereichBezeichnung,SUM(iv.fpSollMenge) AS sumSollMenge, SUM(iv.fpIstMenge) AS sumIstMenge, IFNULL(ELT(b.eVkEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS aVkEinheit, b.aZeichnungsnummer AS ZeichnungsnummerStamm, IF(b.fpVKMenge IS NULL OR b.fpVKMenge=0,1,b.fpVKMenge) AS vkmengenfaktor, lo.aNummer AS LagerOrtNummer, lp.aBez AS LagerplatzBezeichung,lb.aNummer AS LagerBereichNummer, lp.Nummer AS PlatzNummer, iv.aGeschaefstpartnerBezeichnung AS Kunde ";
            string queryfrom = "inventurvariante iv LEFT JOIN varianten v ON iv.VariantenId=v.VariantenID LEFT JOIN basisartikel b ON v.BasisartikelID=b.BasisArtikelID LEFT JOIN ppseinheit eh ON eh.EinheitID=b.VkEinheitID LEFT JOIN lagerort lo ON iv.LagerOrtID=lo.LagerOrtID LEFT JOIN lagerbereich lb ON iv.LagerBereichID = lb.LagerBereichID LEFT JOIN lagerplatz lp ON iv.LagerPlatzID=lp.LagerPlatzID ";
            string querywhere = "ZaehllisteID=" + ZL.ZähllisteID.ToString();
            string queryGroupBySpalten = "GROUP BY VariantenID,LagerplatzID,GeschaeftspartnerID";
            string query = "";
            // Rows with a serial number are also grouped by inventurvarianteID, so each serialized
            // row stays on its own line. With all three options set, the remaining rows split into
            // batch-numbered rows grouped by batch and rows with neither number grouped by drawing
            // number. The WHERE filters are disjoint, so a row lands in at most one part of the
            // UNION.
            if (cbChargennummern.Checked && cbSeriennummern.Checked && cbZeichnungsnummern.Checked)
            {
                query = string.Format(queryraw, queryselect, queryfrom, querywhere + " AND aSeriennummer!=''", queryGroupBySpalten + ",aSeriennummer, iv.inventurvarianteID ");
                query += " UNION ";
                query += string.Format(queryraw, queryselect, queryfrom, querywhere + " AND aSeriennummer='' AND aChargennummer!=''", queryGroupBySpalten + ",aChargennummer ");
                query += " UNION ";
                query += string.Format(queryraw, queryselect, queryfrom, querywhere + " AND aSeriennummer='' AND aChargennummer=''", queryGroupBySpalten + ",aZeichnungsnummer ");
            }
            else if (cbChargennummern.Checked && cbSeriennummern.Checked && !cbZeichnungsnummern.Checked)
            {
                query = string.Format(queryraw, queryselect, queryfrom, querywhere + " AND aSeriennummer!=''", queryGroupBySpalten + ",aSeriennummer, iv.inventurvarianteID ");
                query += " UNION ";
                query += string.Format(queryraw, queryselect, queryfrom, querywhere + " AND aSeriennummer=''", queryGroupBySpalten + ",aChargennummer ");
            }
            else if (!cbChargennummern.Checked && cbSeriennummern.Checked && cbZeichnungsnummern.Checked)
            {
                query = string.Format(queryraw, queryselect, queryfrom, querywhere + " AND aSeriennummer!=''", queryGroupBySpalten + ",aSeriennummer, iv.inventurvarianteID ");
                query += " UNION ";
                query += string.Format(queryraw, queryselect, queryfrom, querywhere + " AND aSeriennummer=''", queryGroupBySpalten + ",aZeichnungsnummer ");
            }
            else if (cbChargennummern.Checked && !cbSeriennummern.Checked && cbZeichnungsnummern.Checked)
            {
                query = string.Format(queryraw, queryselect, queryfrom, querywhere + " AND aChargennummer!=''", queryGroupBySpalten + ",aChargennummer ");
                query += " UNION ";
                query += string.Format(queryraw, queryselect, queryfrom, querywhere + " AND aChargennummer=''", queryGroupBySpalten + ",aZeichnungsnummer ");
            }
            else if (cbSeriennummern.Checked)
            {
                query = string.Format(queryraw, queryselect, queryfrom, querywhere + " AND aSeriennummer!=''", queryGroupBySpalten + ",aSeriennummer, iv.inventurvarianteID ");
                query += " UNION ";
                query += string.Format(queryraw, queryselect, queryfrom, querywhere + " AND aSeriennummer=''", queryGroupBySpalten);
            }
            else if (cbChargennummern.Checked)
            {
                query = string.Format(queryraw, queryselect, queryfrom, querywhere, queryGroupBySpalten + ",aChargennummer ");
            }
            else if (cbZeichnungsnummern.Checked)
            {
                query = string.Format(queryraw, queryselect, queryfrom, querywhere, queryGroupBySpalten + ",aZeichnungsnummer ");
            }
            else
            {
                query = string.Format(queryraw, queryselect, queryfrom, querywhere, queryGroupBySpalten);
            }
            lvZähllistePositionen2.Items.Clear();
            // Soll and Ist unit prices are rounded to the decimal places that the setup defines
            // for unit prices.
            string fpSollIstWert = "ROUND(fpSollWert," + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS.ToString() + ") AS fpSollWert,ROUND(fpIstWert," + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS.ToString() + ") AS fpIstWert,";
            // CONCAT_WS skips NULL arguments. An empty area therefore drops the area and place
            // parts, and place number 0 drops only the place. For example, store L1, area B2 and
            // place 0 join to L1, separator, B2. The total Ist value is unit value × summed Ist
            // quantity ÷ factor: 4.00 × 6 ÷ 2 gives 12.00.
            string ganzequery = "SELECT aVariantenNummer,aVariantenBezeichnung,aVariantenBezeichnung2,CONCAT_WS('" + Lager.Separator + "',aLagerortNummer,IF(aLagerbereich='',NULL,CONCAT_WS('" + Lager.Separator + "',aLagerbereichNummer,IF(LagerplatzNummer=0,NULL,LagerplatzNummer)))) AS LagerNummer,CONCAT_WS('" + Lager.Separator + "',aLagerortBezeichnung,IF(aLagerbereich='',NULL,CONCAT_WS('" + Lager.Separator + "',aLagerbereich,IF(Lagerplatznummer=0,NULL,LagerplatzBezeichung)))) AS LagerBezeichnung,aSeriennummer,aChargennummer,aZeichnungsnummer, ZeichnungsnummerStamm,sumSollMenge,sumIstMenge,aVKEinheit," + fpSollIstWert + "(fpIstWert*sumIstMenge)/vkmengenfaktor AS fpGesamtIstWert,vkmengenfaktor, Kunde, InventurVarianteID FROM (";
            // The inner statement is wrapped as a derived table, so the outer column list applies
            // the same way to every UNION part.
            string endung = ") AS subquery";
            query = ganzequery + query + endung;
            // The list loads the assembled query keyed by InventurVarianteID; old items were
            // cleared first.
            lvZähllistePositionen2.Init(dbConn, query, "InventurVarianteID", 1000);
        }
        /// <summary>
        /// Copies the current inventory into the form. editiermodus is held false while the
        /// controls are set and restored before the serial checkbox handler and UpdateButtons run,
        /// so those two see the original mode.
        /// </summary>
        protected override void MaskenLaden()
        {
            bool bak_editiermodus = editiermodus;
            editiermodus = false;
            tbNummer.Value = aktInventur.InventurNr;
            upBearbeiter.DatensatzID = aktInventur.BearbeiterID;
            tbBezeichnung.Text = aktInventur.Bezeichnung;
            tbInfo.Text = aktInventur.Info;
            ucStandardlager.Lagerplatz = aktInventur.LagerFürNichtZugeordneteArtikel;
            // Only the checkbox group that matches the inventory's Art is set; an unknown Art
            // leaves both groups as they were.
            switch (aktInventur.Art.ID)
            {
                case (int)Art.Normal:
                    cbSeriennummern.Checked = aktInventur.SeriennummerVerwaltung;
                    cbChargennummern.Checked = aktInventur.ChargennummerVerwaltung;
                    cbZeichnungsnummern.Checked = aktInventur.ZeichnungsnummerVerwaltung;
                    cbInvBeiNullbestand.Checked = aktInventur.InventurBeiNullbestand;
                    // A Soll preset forces value printing off. Without a preset, cbWertDruck keeps
                    // its current state.
                    if (aktInventur.Sollvorgabe)
                    {
                        cbSollVorgabe.Checked = true;
                        cbWertDruck.Checked = false;
                    }
                    else
                    {
                        cbSollVorgabe.Checked = false;
                    }
                    // The enum values are used directly as combo indices, so the order of the
                    // combo items must match the order of the enum members.
                    cobWertbasis.SelectedIndex = (int)aktInventur.Wertbasis;
                    cobFehlmengenbasis.SelectedIndex = (int)aktInventur.Fehlmengenbasis;
                    break;
                case (int)Art.Lagerbuchung:
                    cbSerienLagerbuchung.Checked = aktInventur.SeriennummerVerwaltung;
                    cbChargenLagerbuchung.Checked = aktInventur.ChargennummerVerwaltung;
                    cbZeichnungenLagerbuchung.Checked = aktInventur.ZeichnungsnummerVerwaltung;
                    break;
                default:
                    break;
            }
            // A date equal to DateTime.MinValue's date marks "not set" and shows an empty box.
            // Only the date part is compared.
            if (aktInventur.start.Date.Equals(DateTime.MinValue.Date))
            {
                tbStart.Text = "";
            }
            else
            {
                tbStart.Text = aktInventur.start.ToString();
            }
            if (aktInventur.abschluss.Date.Equals(DateTime.MinValue.Date))
            {
                tbAbschluss.Text = "";
            }
            else
            {
                tbAbschluss.Text = aktInventur.abschluss.ToString();
            }
            // Same index-equals-enum rule as above for the Art combo.
            cobArt.SelectedIndex = (int)aktInventur.Art;
            // Bearbeitung sets start and clears gestartet, and Laufend does the reverse. Any other
            // status leaves both flags as the previously loaded inventory set them.
            if (aktInventur.Status == StatusTyp.Bearbeitung)
            {
                start = true;
                gestartet = false;
            }
            else if (aktInventur.Status == StatusTyp.Laufend)
            {
                start = false;
                gestartet = true;
            }
            loadTabPage();
            editiermodus = bak_editiermodus;
            // Calls the serial checkbox handler directly, with the checkbox as sender, so that its
            // dependent controls follow the newly loaded value.
            cbSeriennummern_CheckedChanged(cbSeriennummern, new EventArgs());
            UpdateButtons();
        }
        /// <summary>
        /// Returns unless the toolbar button is enabled and the role grants Neu. The creation block
        /// runs only when Speicherabfrage returns true, but the last two lines run in either case:
        /// they set the editor to the current user and call Speichern.
        /// </summary>
        protected override void Neu()
        {
            if ((!tsNeu.Enabled) || (!user.RolePermission(Rolle, RoleAccess.Neu)))
            {
                return;
            }
            if (Speicherabfrage())
            {
                try
                {
                    // The new inventory reuses the Art and value basis of the user's last
                    // inventory, and counting at zero stock is switched on by default.
                    aktInventur = new Inventur(user)
                    {
                        Art = Inventur.LetzeInventurArt(user),
                        Wertbasis = Inventur.LetzeNormalinventurWertbasis(user)

                    };
                    upBearbeiter.DatensatzID = aktInventur.BearbeiterID;
                    aktInventur.InventurBeiNullbestand = true;
                    resetTabPages();
                    // A row of four empty cells stands in the search list until UpdateListViewItem
                    // fills it. insertingInventur is true only while the row is added and
                    // selected, and the row's Tag holds the new InventurID.
                    ListViewItem lvi = new ListViewItem(new string[] { "", "", "", "" });
                    insertingInventur = true;
                    inventurSuchPanel.InventurListView.Items.Add(lvi);
                    inventurSuchPanel.InventurListView.EnsureVisible(lvi.Index);
                    lvi.Selected = true;
                    lvi.Focused = true;
                    lvi.Tag = aktInventur.InventurID;
                    insertingInventur = false;
                    // MaskenLaden ends with UpdateButtons, so the toolbar states set a few lines
                    // below come after it and override whatever it chose.
                    Bearbeiten();
                    MaskenLaden();
                    ZusammenfassungListViewFüllen();
                    tbStart.Text = "";
                    tbAbschluss.Text = "";
                    LeereMaskeLaden();
                    start = true;
                    tsSpeichern.Enabled = true;
                    tsVerwerfen.Enabled = true;
                    tsBearbeiten.Enabled = false;
                    tsLöschen.Enabled = false;
                    tsStartAbschluss.Enabled = true;
                    buZähllisten.Enabled = false;
                    cobFehlmengenbasis.SelectedIndex = 0;
                    cobVorgabe.SelectedIndex = -1;

                    // Takes the next running number for "inventur". If that leaves the box empty,
                    // it falls back to the highest existing aNummer plus one. A non-numeric result
                    // makes int.Parse throw, which the catch below reports. The number is then
                    // written to both the inventory row and the 'Inventur' counter row.
                    tbNummer.Value = int.Parse(WindowsControlLibrary.LaufendeNummern.Laufnummer.GetLaufendeNummer("inventur", invTabelle, invTabelle.aNummer));
                    if (tbNummer.Text == "")
                    {
                        tbNummer.Value = int.Parse(WindowsControlLibrary.LaufendeNummern.Laufnummer.Increment(WindowsControlLibrary.LaufendeNummern.LaufnummerAlpha.GetMaxValueIntFromVarchar("inventur", "aNummer")));
                    }
                    User.Current.Datenbankverbindung.UpdateValues("inventur", "InventurID=" + aktInventur.InventurID.ToString(),
                            new Parameter("aNummer", tbNummer.Value));
                    User.Current.Datenbankverbindung.UpdateValues("laufendenummern", "aBez='Inventur'",
                            new Parameter("aWert", tbNummer.Value));
                    InitInventurArt();
                    UpdateListViewItem();
                }
                catch (Exception n)
                {
                    ZephirEvents.Notification(n);
                }
                // Runs after the try block, so the list tab is selected and the number box focused
                // even when creation failed.
                tcFormular.SelectedTab = tabPageInventurListe;
                tbNummer.Focus();
            }
            upBearbeiter.DatensatzID = User.Current.ID;
            Speichern();
        }
        /// <summary>
        /// Sets every tab page's Tag to false and drops the cached relocation list.
        /// </summary>
        private void resetTabPages()
        {
            foreach (TabPage page in tcFormular.TabPages)
            {
                page.Tag = false;
            }
            umlagerungsliste = null;
        }
        /// <summary>
        /// Starts the current inventory by running its selection and then StartInventur in a
        /// progress dialog. It returns true on success, and false on cancel or on any caught
        /// exception.
        /// </summary>
        private bool Selection()
        {
            bool bak_editiermodus = editiermodus;
            try
            {
                editiermodus = false;
                switch (aktInventur.Art.ID)
                {
                    case (int)Art.Normal:
                        aktInventurauswahl = new InventurAuswahl(aktInventur);
                        // Starts at index 1, so the first summary row is not read. Each further
                        // row's Tag is cast to a selection preset without a null check, and any
                        // failure lands in the catch below.
                        for (int i = 1; i < lvZusammenfassung.Items.Count; i++)
                        {
                            Zuordnungselektionsvorgabe zivazuordnung = (Zuordnungselektionsvorgabe)lvZusammenfassung.Items[i].Tag;
                            aktInventurauswahl.AuswahlArt = zivazuordnung.vorgArt;
                            aktInventurauswahl.AuswahlVonInt = zivazuordnung.VonInt;
                            aktInventurauswahl.AuswahlBisInt = zivazuordnung.BisInt;
                            aktInventurauswahl.AuswahlVonString = zivazuordnung.VonString;
                            aktInventurauswahl.AuswahlBisString = zivazuordnung.BisString;
                            aktInventurauswahl.alleLager = zivazuordnung.alleLager;
                            // The same selection object is reused for all rows. A row that covers
                            // all stores, or that has an empty store list, keeps the store
                            // assignments set by an earlier row.
                            if (!aktInventurauswahl.alleLager)
                            {
                                if (zivazuordnung.Lagerliste.Count != 0)
                                {
                                    aktInventurauswahl.lagerzuordnungen = zivazuordnung.Lagerliste;
                                }
                            }
                            // For minimum-value presets, Und maps to the Mindestwert operator; for
                            // other kinds it maps to Und. Nicht always stays Nicht, and any other
                            // link type runs no selection for that row.
                            if (aktInventurauswahl.AuswahlArt == VorgArt.Mindestwert)
                            {
                                if (zivazuordnung.vorgVerknuepfung == VorgVerknuepfung.Und)
                                {
                                    aktInventurauswahl.Selektion(LogischeVerknüfpung.Mindestwert);
                                }
                                if (zivazuordnung.vorgVerknuepfung == VorgVerknuepfung.Nicht)
                                {
                                    aktInventurauswahl.Selektion(LogischeVerknüfpung.Nicht);
                                }
                            }
                            else
                            {
                                if (zivazuordnung.vorgVerknuepfung == VorgVerknuepfung.Und)
                                {
                                    aktInventurauswahl.Selektion(LogischeVerknüfpung.Und);
                                }
                                if (zivazuordnung.vorgVerknuepfung == VorgVerknuepfung.Nicht)
                                {
                                    aktInventurauswahl.Selektion(LogischeVerknüfpung.Nicht);
                                }
                            }
                        }
                        // After all rows are applied, the partial selections are split and then
                        // merged. The Soll preset and value basis query runs before the start
                        // dialog opens.
                        aktInventurauswahl.SelektionenTrennen();
                        aktInventurauswahl.SelektionVereinen();
                        aktInventur.SollvorgabeWertbasisAbfrage();
                        ProgressDialogBGW progressDialogBGW = new ProgressDialogBGW() { Text = Translate("Inventurstart"), Workerthread = this.StartInventur };
                        // A cancelled start returns false; edit mode is restored on every path.
                        if (progressDialogBGW.ShowDialog(this) == DialogResult.Cancel)
                        {
                            editiermodus = bak_editiermodus;
                            return false;
                        }
                        break;
                    case (int)Art.Lagerbuchung:
                        aktLagerbuchungAuswahl = new LagerbuchungAuswahl(aktInventur);

                        // Also starts at index 1, but rows with a null Tag are skipped. Each
                        // remaining entry is copied into the selection, appended to its list and
                        // selected at once.
                        for (int i = 1; i < lvZusammenfassungLagerbuchung.Items.Count; i++)
                        {
                            if (lvZusammenfassungLagerbuchung.Items[i].Tag != null)
                            {
                                ZuordnungLagerbuchungselektion zugel = (ZuordnungLagerbuchungselektion)lvZusammenfassungLagerbuchung.Items[i].Tag;
                                aktLagerbuchungAuswahl.varianteID = zugel.artikelID;
                                aktLagerbuchungAuswahl.ausgangsLagerOrtID = zugel.ausgangsLagerOrtID;
                                aktLagerbuchungAuswahl.ausgangsLOBereichID = zugel.ausgangsLOBereichID;
                                aktLagerbuchungAuswahl.ausgangsLOPlatzID = zugel.ausgangsLOPlatzID;
                                aktLagerbuchungAuswahl.ziellagerOrtID = zugel.ziellagerOrtID;
                                aktLagerbuchungAuswahl.zielLOBereichID = zugel.zielLOBereichID;
                                aktLagerbuchungAuswahl.zielLOPlatzID = zugel.zielLOPlatzID;
                                aktLagerbuchungAuswahl.umlagerungsmenge = zugel.umlagerungsmenge;
                                aktLagerbuchungAuswahl.lagerbuchungsselektionsliste.Add(zugel);
                                aktLagerbuchungAuswahl.Selektion();
                            }
                        }
                        progressDialogBGW = new ProgressDialogBGW() { Workerthread = this.StartInventur };
                        if (progressDialogBGW.ShowDialog(this) == DialogResult.Cancel)
                        {
                            editiermodus = bak_editiermodus;
                            return false;
                        }

                        // The relocation list is determined only after the start dialog finished
                        // without being cancelled.
                        UmlagerungsListeBestimmen();
                        break;
                    default:
                        break;
                }
                editiermodus = bak_editiermodus;
            }
            catch (Exception i)
            {
                // An exception is reported and the start counts as failed.
                ZephirEvents.Notification(i);
                editiermodus = bak_editiermodus;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Opens the selection dialog only for an inventory in Bearbeitung, switching editing on
        /// first if it is off. The dialog is modal and disposed when it closes.
        /// </summary>
        private void SelektionBilden()
        {
            if (aktInventur == null)
            {
                return;
            }
            if (aktInventur.Status == StatusTyp.Bearbeitung)
            {
                if (!editiermodus)
                {
                    Editiermodus(true);
                }
                using (SelektionFormular sf = new SelektionFormular(this))
                {
                    sf.ShowDialog(this);
                }
            }
        }
        /// <summary>
        /// Leaves edit mode, forgets the current inventory, rebuilds the tab control with just the
        /// list, counting list and difference list pages in that order, and empties the mask. It
        /// always returns true.
        /// </summary>
        private bool NichtsAusgewählt()
        {
            Editiermodus(false);
            aktInventur = null;
            tcFormular.TabPages.Clear();
            tcFormular.TabPages.Add(tabPageInventurListe);
            tcFormular.TabPages.Add(tabPageZähllisten);
            tcFormular.TabPages.Add(tabPageDifferenzliste);
            LeereMaskeLaden();
            return true;
        }
        /// <summary>
        /// With no current inventory, nothing is added. Otherwise Start and Close are inserted at
        /// the user item index and the next one. Start is enabled only in Bearbeitung and Close
        /// only in Laufend, and both also need the start/close toolbar button to be enabled.
        /// </summary>
        protected override void OnContextMenuAnpassen(ZephirListView lv)
        {
            if (aktInventur != null)
            {
                base.itemMenu.MenuItems.Add(BenutzerContextMenüItemIndex, miStart);
                base.itemMenu.MenuItems.Add(BenutzerContextMenüItemIndex + 1, miAbschluss);
                miStart.Enabled = aktInventur.Status == StatusTyp.Bearbeitung && tsStartAbschluss.Enabled;
                miAbschluss.Enabled = aktInventur.Status == StatusTyp.Laufend && tsStartAbschluss.Enabled;
            }
        }
    }
    #endregion
}
