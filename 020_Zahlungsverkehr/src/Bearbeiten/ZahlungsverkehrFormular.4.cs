/*
 * Builds and opens a payment advice print preview from the collected open items, routes toolbar
 * clicks to the SEPA, foreign payment, direct debit and voucher actions, and reacts to selection
 * and currency changes in the search panel. The handlers share form state: OPs, aktOP, ids,
 * isFremdwährung and währungsNKS. OPs is cleared on every list selection change and is read again
 * when the advice is built. isFremdwährung is set by the currency handler and then used to format
 * the advice amounts. Selection and currency changes take effect only when Speicherabfrage returns
 * true; closing the form first ends edit mode on the active payment parameters.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul;
using FiBuModul.Base;
using FormularModul;
using ReWeModul.Buchung;
using ReWeModul.Buchung.DataAccess;
using ReWeModul.Buchung.Data;
using Stammdaten;
using Stammdaten.gesamt;
using Stammdaten.gesamt.DataAccess;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BankenControls;
using WindowsControlLibrary.BankenControls.KontenControls;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace Zahlungsverkehr.Bearbeiten
{
    public partial class ZahlungsverkehrFormular : WindowsControlLibrary.Base.FenvitoBaseForm3
    {
        /// <summary>
        /// Turns the qualifying entries of OPs into rows of a single table named Zahlungsavis and
        /// hands it, with header parameters, to a PreviewForm. The preview opens only if all those
        /// rows share one KontoNr.
        /// </summary>
        private void miZahlungsavis_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Both parts are required up front because the IBAN and BIC header parameters
                // below read the default account directly.
                if (user.Mandant.Bankverbindungen == null
                    || user.Mandant.Bankverbindungen.DefaultKonto == null)
                    throw new System.ApplicationException(Sprachtools.Translate("Es stehen keine plausiblen Mandantenbankdaten zur Verfügung!"));

                DataSet ds = new DataSet("Zahlungsavis");
                DataTable table = new DataTable("Zahlungsavis");
                table.Columns.Add("KundenNr", typeof(string));
                table.Columns.Add("LieferantenNr", typeof(string));
                table.Columns.Add("firma1", typeof(string));
                table.Columns.Add("firma2", typeof(string));
                table.Columns.Add("firma3", typeof(string));
                table.Columns.Add("ort", typeof(string));
                table.Columns.Add("plz", typeof(string));
                table.Columns.Add("strasse", typeof(string));
                table.Columns.Add("vzw1", typeof(string));
                table.Columns.Add("vzw2", typeof(string));
                table.Columns.Add("vzw3", typeof(string));
                table.Columns.Add("vzw4", typeof(string));
                table.Columns.Add("Betrag", typeof(decimal));
                table.Columns.Add("op_betrag", typeof(decimal));
                table.Columns.Add("skonto", typeof(decimal));
                table.Columns.Add("IBAN", typeof(string));
                table.Columns.Add("SWIFT", typeof(string));
                table.Columns.Add("kz", typeof(string));

                // anzahl counts the rows added and becomes the Anzahl parameter. lfnr holds the
                // first row's KontoNr, and samelf turns false as soon as a later row has a
                // different one.
                int anzahl = 0;
                bool samelf = true;
                string lfnr = "";
                foreach (OffenePosten op in OPs)
                {
                    // Items without a bank connection, or that are blocked or hidden for payment,
                    // get no row, so they neither count towards anzahl nor affect the
                    // single-supplier check.
                    if (op.ZahlungsArt == op.ZahlungsArt && op.Bankverbindung != null && !op.ZahlungGesperrt && !op.ZahlungAusgeblendet)
                    {
                        // The first qualifying item sets the reference account number that every
                        // later item is compared with.
                        if (anzahl == 0)
                        {
                            lfnr = op.KontoNr;
                        }
                        else
                        {
                            if (lfnr != op.KontoNr)
                                samelf = false;
                        }

                        DataRow row = table.NewRow();
                        row["KundenNr"] = op.KontoNr;
                        row["LieferantenNr"] = op.Geschäftspartner.EigeneNummer;
                        row["firma1"] = op.Geschäftspartner.FirmBez1;
                        row["firma2"] = op.Geschäftspartner.FirmBez2;
                        row["firma3"] = op.Geschäftspartner.FirmBez3;
                        row["ort"] = op.Geschäftspartner.Anschrift.Ort;
                        row["plz"] = op.Geschäftspartner.Anschrift.Plz;
                        row["strasse"] = op.Geschäftspartner.Anschrift.Straße;
                        row["vzw1"] = op.VerwZweck1;
                        row["vzw2"] = op.VerwZweck2;
                        row["vzw3"] = op.VerwZweck3;
                        row["vzw4"] = op.VerwZweck4;
                        // The three amounts go through WertAnzeigen with the currency decimals and
                        // the isFremdwährung flag from the last currency selection, so they match
                        // the currency shown in the form.
                        row["skonto"] = op.WertAnzeigen(op.SkontoAbzug, währungsNKS, isFremdwährung);
                        row["op_betrag"] = op.WertAnzeigen(op.Restbetrag, währungsNKS, isFremdwährung);
                        row["Betrag"] = op.WertAnzeigen(op.ZahlungsBetrag, währungsNKS, isFremdwährung);
                        row["IBAN"] = op.Bankverbindung.IBAN;
                        row["SWIFT"] = op.Bankverbindung.SWIFT;
                        // Items flagged Zusammenfassen are marked "Z"; all other items get an
                        // empty marker.
                        row["kz"] = (op.Zusammenfassen ? "Z" : "");

                        table.Rows.Add(row);
                        anzahl++;
                    }
                }
                // Example: qualifying items with KontoNr 70001, 70001 and 70002 set samelf to
                // false on the third item, so a warning appears instead of the preview. If no item
                // qualifies, samelf stays true and the preview opens with an empty table and
                // Anzahl "0".
                if (samelf)
                {
                    ds.Tables.Add(table);

                    ArrayList parameter = new ArrayList();

                    parameter.Add(new FormularModul.FormParam("Anzahl", anzahl.ToString()));
                    parameter.Add(new FormularModul.FormParam("Währung", ucSuchPanel.Auftragswährung.Bezeichnung));
                    parameter.Add(new FormularModul.FormParam("Name", "Zahlungsavis ( " + ucSuchPanel.ZahlungsArt.Bezeichnung + " )"));//Kopfzeile obere Reihe	
                    parameter.Add(new FormularModul.FormParam("IBAN", user.Mandant.Bankverbindungen.DefaultKonto.IBAN));
                    parameter.Add(new FormularModul.FormParam("BIC", user.Mandant.Bankverbindungen.DefaultKonto.Bank.Swift));
                    // The formatted address has its line breaks replaced by three spaces, so it
                    // becomes a single line.
                    parameter.Add(new FormularModul.FormParam("Mandantenanschrift", user.Mandant.Anschrift.Formatierte_Komplettanschrift(user.Mandant.Firma1, user.Mandant.Firma2, "", "").Replace("\r\n", "   ")));
                    parameter.Add(new FormularModul.FormParam("Firma", user.Mandant.Firma));


                    PreviewForm f = new PreviewForm(user, ModulNummer.Zahlungsverkehr, Formular.Maske.Druck, Formular.SubMaske.Zahlungsavis,
                        0, parameter, null, -1, ds);
                    f.Caption = Sprachtools.Translate("Zahlungsverkehr / Zahlungsavis ( {0} )", ucSuchPanel.ZahlungsArt.Bezeichnung);
                    // The preview opens as an MDI child of this form rather than as a modal
                    // dialog.
                    MdiHelper.AddChild(f, this);
                }
                else
                {
                    MessageBox.Show(this, Sprachtools.Translate("Bitte wählen Sie Offene Posten von nur einem Lieferanten aus."), Sprachtools.S_Warnung);
                }
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Leaves edit mode on the current payment parameters before base closing runs, so the
        /// object is not left in edit mode after the form is gone.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (aktZahlParameter != null)
                aktZahlParameter.LeaveEditmode();

            base.OnClosed(e);
        }
        /// <summary>
        /// Handles the form's own toolbar items and passes every other item to the base class.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == tsFunktionen)
            {
                tsFunktionen.ShowDropDown();
            }
            else if (e.ClickedItem == tsSEPA)
            {
                // The SEPA button produces a SEPA credit transfer only when the payment type is
                // Überweisung; any other payment type goes to DTAZV.
                if (ucSuchPanel.ZahlungsArt == ZahlungsArt.Überweisung)
                    CCT_CDD_CDB(SEPAZahlungsart.Überweisung, Lastschriftart.KeineLastschrift);
                else
                    DTAZV();
            }
            else if (e.ClickedItem == tsLastschrift)
            {
                tsLastschrift.ShowDropDown();
            }
            else if (e.ClickedItem == tsEinzelSammelbeleg)
            {
                EinzelSammelbeleg();
            }
            else if (e.ClickedItem == tsDruckenDropDown)
            {
                // The print drop-down opens only when its button part is pressed and the item is
                // enabled.
                if (tsDruckenDropDown.ButtonPressed && tsDruckenDropDown.Enabled)
                    tsDruckenDropDown.ShowDropDown();
            }
            else
                base.OnToolstripItemClick(e);
        }
        private void OPListView_ItemActivate(object sender, EventArgs e)
        {
            this.Bearbeiten();
        }
        /// <summary>
        /// Skips all work if Speicherabfrage returns false. Otherwise it clears OPs and loads the
        /// first selected item through the first id of the int array stored in its Tag.
        /// </summary>
        private void OPListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.Speicherabfrage())
            {
                OPs.Clear();
                if (ucSuchPanel.OPListView.SelectedItems.Count > 0)
                {
                    // Edit mode is switched off here only when pageflag is false.
                    if (!pageflag)
                        this.Editiermodus(false);
                    ids = (int[])ucSuchPanel.OPListView.SelectedItems[0].Tag;
                    OPAusgewählt(ids[0]);
                    // A failed load falls back to the no-selection state. When column 1 is active,
                    // a partner whose translated type is Kunde triggers a warning, because
                    // customers and suppliers must not be mixed in one run, but the selection is
                    // kept.
                    if (aktOP == null)
                        KeinOPAusgewählt();
                    else if (ucSuchPanel.AusgewählteSpalte == 1 && aktOP.Geschäftspartner != null &&
                         aktOP.Geschäftspartner.Typ.Bezeichnung == Sprachtools.Translate("Kunde"))
                        System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Kunden und Lieferanten dürfen nicht in einem Zahlungslauf erscheinen, sonst sind Folgefehler zu befürchten."));
                }
                else
                    KeinOPAusgewählt();

                // The voucher menu entries are enabled only for exactly one selected item; zero or
                // several items disable both.
                if (ucSuchPanel.OPListView.SelectedItems.Count == 1)
                {
                    miBelege.Enabled = true;
                    miBelegelistview.Enabled = true;
                }
                else
                {
                    miBelege.Enabled = false;
                    miBelegelistview.Enabled = false;
                }
                UpdateButtons();
            }
        }
        private void ucBankverbindung_AuswahlGeändert(object sender, EventArgs e)
        {
            try
            {
                // Partner changes are saved only when the bank connection control is editable and
                // an item is loaded. Save errors of type ApplicationException become
                // notifications.
                if (!ucBankverbindung.Protected && aktOP != null)
                    aktOP.Geschäftspartner.Save();
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
        }
        private void ucSuchPanel_AuswahlGeändert(object sender, EventArgs e)
        {
            if (this.Speicherabfrage())
            {
                // isFremdwährung is true whenever the order currency's ID differs from the
                // client's currency ID; the advice amounts are formatted with it.
                isFremdwährung = !(User.Current.Mandant.WährungID == ucSuchPanel.Auftragswährung.ID);

                // When the currency has no WKZ, its Kurzbez is shown on all seven currency labels
                // instead.
                string WKZ = ucSuchPanel.Auftragswährung.WKZ != "" ? ucSuchPanel.Auftragswährung.WKZ : ucSuchPanel.Auftragswährung.Kurzbez;
                this.laWährung1.Text = WKZ;
                this.laWährung2.Text = WKZ;
                this.laWährung3.Text = WKZ;
                this.laWährung4.Text = WKZ;
                this.laWährung5.Text = WKZ;
                this.laWährung6.Text = WKZ;
                this.laWährung7.Text = WKZ;

                // A currency change clears the current item and then recalculates the totals and
                // button states in that order.
                KeinOPAusgewählt();
                GesamtsummeAktualisieren();
                UpdateButtons();
            }
        }

        /// <summary>
        /// Disposes the designer component container only on explicit disposal, not when called
        /// from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
