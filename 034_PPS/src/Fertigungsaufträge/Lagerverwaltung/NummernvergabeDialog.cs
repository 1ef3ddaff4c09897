/*
 * Collects, for one production order position being put into stock, rows that each carry a
 * quantity plus serial, batch and drawing number and version, and hands them out through
 * Nummernliste once the dialog closes with OK. Each row lives in lvAuflistung with its exact
 * quantity in Tag, and the add, edit and delete handlers keep the total and the OK button current
 * through UpdateButtons. Adding a row opens the entry dialog via ShowNummernEingabe, whose last
 * quantity is kept in schrittweite and then drives Hochzählen, which fills further rows by
 * counting serial or batch numbers on. Batch numbers can also come from Chargennummer_Generator,
 * which reads the stored aChargenNr counter and existing stock and order numbers inside a database
 * transaction and advances that counter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Serials;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Belege.Serials;
using WindowsControlLibrary;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;
using Seriennummern = WaWi.Artikel.Serials.Seriennummern;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
    public class NummernvergabeDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        /// <summary>
        /// InitializeComponent must run first, since every later step configures its controls; fap
        /// and einlagerVorschlag set here are read by the list handlers and UpdateButtons.
        /// </summary>
        public NummernvergabeDialog(FertigungsauftragPosition FAP)
        {
            this.InitializeComponent();

            // Without a logged-in user the dialog stays empty and no data is loaded.
            if (User.Current == null)
            {
                return;
            }
            // tbMenge shows as many decimals as the PPS quantity setting allows, and UpdateButtons
            // reuses the same format string for the total label.
            tbMenge.Format = "n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
            fap = FAP;
            // The storage proposal is converted to the PPS unit, and all quantity limits in this
            // dialog are based on it.
            einlagerVorschlag = fap.EinlagerVorschlag.Convert(fap.WaWiArtikel.BasisArtikel.PPSEinheit).Wert;
            // The per-row quantity is bounded from 1 up to the whole storage proposal; a proposal
            // of 12 lets tbMenge range over 1 to 12.
            tbMenge.MaxValue = einlagerVorschlag;
            tbMenge.MinValue = 1;
            if(fap.IstSeriennummerpflichtig)
            {
                // For serial-numbered items the quantity per row is fixed at the stock-to-PPS
                // factor and cannot be edited.
                tbMenge.Protected = true;
                tbMenge.Value = fap.WaWiArtikel.BasisArtikel.FaktorLagerZuPPS;
            }
            else
            {
                // Items without serial numbers start with the whole proposal, so a single added
                // row can take the full quantity.
                tbMenge.Value = einlagerVorschlag;
            }
            lbEinheit.Text = fap.WaWiArtikel.BasisArtikel.PPSEinheit.Einheitenzeichen;

            // Vorgaben für die Serialnummernvergabe eintragen.
            // Wird auch von der Chargennummer genutzt.
            cobSerialVorgabe.Items.AddRange(SerialVorgabe.GetValues());
            // When the setup asks for batch number proposals the mode starts at counting up,
            // otherwise at no proposal; ItemHinzufügen and Hochzählen read the mode on each
            // addition.
            cobSerialVorgabe.SelectedItem = WaWiEinrichtung.GetEinrichtung().ChargenNrVorschlag ? SerialVorgabe.Hochzählen : SerialVorgabe.Keine;
            // Items needing neither serial nor batch numbers keep the mode combo disabled at its
            // initial value.
            cobSerialVorgabe.Enabled = fap.IstSeriennummerpflichtig || fap.IstChargennummerpflichtig;

            // ItemHinzufügen reads this setup later to decide whether the batch counter is saved.
            einrichtung = WaWiEinrichtung.GetEinrichtung();


            Text = Sprachtools.Translate("Serien- und Chargennummernvergabe für '{0}'", fap.Bezeichnung);

            AbbrechenButton.Enabled = true;
            try
            {
                // Serial numbers already in stock are loaded only for this serial number mode; any
                // error leaves the list empty.
                if (fap.FEAuftrag.Technologie.BasisArtikel.SerienNrVerw == WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf)
                {
                    // The list holds serial numbers already in stock for the order's default
                    // variant; both SNistEindeutig overloads reject any number found in it,
                    // including the batch numbers that Hochzählen checks.
                    ungültigeSN = LagerEinzelobjekt.GetEingelagerteSeriennummern(fap.FEAuftrag.Technologie.BasisArtikel.DefaultVariante.ID);
                }
            }
            catch
            {
                // nothing
            }

            // With no rows yet the total shows zero and OK is enabled, since EinträgeÜberprüfen
            // finds no incomplete row.
            UpdateButtons();
        }


        /// <summary>
        /// The position's flags for serial, batch and drawing numbers decide which columns are
        /// mandatory and which counting branch runs.
        /// </summary>
        private FertigungsauftragPosition fap;
        /// <summary>
        /// Storage proposal in the PPS unit; it caps the total in Hochzählen and the quantity left
        /// when editing, or adding rows without serial or batch numbers.
        /// </summary>
        private decimal einlagerVorschlag;

        /// <summary>
        /// Stays empty unless the constructor loads stored serial numbers.
        /// </summary>
        List<string> ungültigeSN = new List<string>();

        /// <summary>
        /// Nummernvergabe
        /// </summary>
        List<NummernvergabeMenge> nummernListe = new List<NummernvergabeMenge>();

        /// <summary>
        /// Nummernvergabe
        /// </summary>
        public List<NummernvergabeMenge> Nummernliste
        {
            // OnClosing clears the list on every close and refills it only for an accepted OK, so
            // callers read it after ShowDialog returns.
            get { return nummernListe; }
        }


        /// <summary>
        /// Gesamtmenge der Nummernvergabe
        /// </summary>
        private decimal GesamtMenge
        {
            get
            {
                // The sum uses each row's Tag rather than its displayed text, so rounding in the
                // Menge column never changes the total; rows with a null Tag add nothing.
                decimal Gesamtmenge = 0;
                foreach (ListViewItem Lvi in lvAuflistung.Items)
                {
                    if (Lvi != lvAuflistung.NeuItem && Lvi.Tag != null)
                    {
                        Gesamtmenge += (decimal)Lvi.Tag;
                    }
                }
                return Gesamtmenge;
            }
        }


        /// <summary>
        /// Erhöht den hinteren Teil der Seriennummer ab der angegebenen Stelle.
        /// </summary>
        private string Addon(string LastSN, int Stellen)
        {
            // Stellen is clamped to the string length, so with "AB" and Stellen 20 the whole "AB"
            // stays fixed and an empty tail is passed to Seriennummern.Increment.
            string FirstPart = LastSN.Substring(0, Stellen > LastSN.Length ? LastSN.Length : Stellen);

            string NewSN = FirstPart + Seriennummern.Increment(LastSN.Substring(Stellen > LastSN.Length ? LastSN.Length : Stellen));
            // When the tail could not be incremented, a new incremented digit is appended so the
            // result still differs from the input.
            if (NewSN == LastSN)
            {
                return NewSN + Seriennummern.Increment("0");
            }
            else
            {
                return NewSN;
            }
        }

        /// <summary>
        /// Repeats the entry dialog until the input passes the checks or the user cancels; returns
        /// null on cancel.
        /// </summary>
        private NummernvergabeMenge ShowNummernEingabe(string SN, string CN, string ZN, string Ver, decimal Menge, decimal MaxMenge, ListViewItem Lvi, bool Bearbeiten)
        {
            // Next keeps the loop running; Obj stays null unless an entry passes every check.
            bool Next = true;
            NummernvergabeMenge Obj = null;

            while (Next)
            {
                // A new entry dialog is built on each pass with the values from the previous pass,
                // so a rejected entry reopens already filled in.
                using (NummerneingabeDialog Dlg = new NummerneingabeDialog(SN, CN, ZN, Ver, Menge, MaxMenge, fap, Bearbeiten))
                {
                    if (Dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        SN = Dlg.Seriennummer;
                        CN = Dlg.Chargennummer;
                        ZN = Dlg.Zeichnungsnummer;
                        Ver = Dlg.Version;
                        Menge = Dlg.Menge;
                        // The entered quantity becomes the step width for later automatic
                        // counting.
                        schrittweite = Dlg.Menge;
                        // The checks run in this order and the first failing one decides: missing
                        // serial number, duplicate serial number, missing batch number, missing
                        // drawing number; for a missing value OK in the message box reopens the
                        // entry dialog and Cancel ends the loop with null.
                        if (SN == "" && fap.IstSeriennummerpflichtig)
                        {
                            Next = MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie eine Seriennummer ein."), Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK;
                            continue;
                        }
                        else if (fap.IstSeriennummerpflichtig && !SNistEindeutig(SN, Lvi))
                        {
                            // This warning offers only OK and leaves Next set, so a duplicate
                            // serial number always leads back into the entry dialog.
                            MessageBox.Show(this, Sprachtools.Translate("Die Seriennummer \"{0}\" ist schon in der Liste, bzw. im Lager vorhanden.", SN), Sprachtools.Translate("Seriennummer nicht eindeutig"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            continue;
                        }
                        else if (CN == "" && fap.IstChargennummerpflichtig)
                        {
                            Next = MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie eine Chargennummer ein."), Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK;
                            continue;
                        }
                        else if (ZN == "" && fap.IstZeichnungsnummerpflichtig)
                        {
                            Next = MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie eine Zeichnungsnummer ein."), Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK;
                            continue;
                        }
                        Obj = new NummernvergabeMenge();
                        Obj.Menge = Menge;
                        Obj.Serial = SN;
                        Obj.Charge = CN;
                        Obj.Zeichnungsnummer = ZN;
                        Obj.Version = Ver;
                        Next = false;
                        continue;
                    }
                    // Closing the entry dialog with anything but OK ends the loop and the method
                    // returns null.
                    Next = false;
                }
            }
            return Obj;
        }



        /// <summary>
        /// Prüft, ob die Seriennummer weder in der Liste noch im Lager vorhanden ist.
        /// </summary>
        /// <param name="SN">Seriennummer</param>
        /// <param name="Sel">Eintrag, der beim Vergleich übersprungen wird</param>
        public bool SNistEindeutig(string SN, ListViewItem Sel)
        {
            // An empty serial number counts as unique, so rows without serial numbers never clash
            // with each other.
            if (SN == "") return true;

            foreach (ListViewItem Lvi in lvAuflistung.Items)
            {
                // The new-entry row and the row being edited are skipped; ItemHinzufügen passes
                // null, so every filled row is compared.
                if (Lvi != lvAuflistung.NeuItem && Lvi != Sel && Lvi.SubItems[chSeriennummer.Index].Text == SN)
                {

                    return false;
                }
            }
            foreach (string Str in ungültigeSN)
            {
                if (Str == SN)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Dummy only sets this overload apart; it checks a prepared list instead of the list view
        /// rows.
        /// </summary>
        private bool SNistEindeutig(string SN, List<string> SNList, bool Dummy)
        {
            // Hochzählen passes the numbers collected from the rows plus each number it has
            // assigned so far; the same list form serves for serial and batch numbers, and both
            // are also checked against ungültigeSN.
            if (SN == "") return true;

            foreach (string S in SNList)
            {
                if (S == SN) return false;
            }

            foreach (string Str in ungültigeSN)
            {
                if (Str == SN)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Überprüft ob die Einträge in der Nummernliste vollständig sind.
        /// </summary>
        /// <returns>True Vollständig<br>False Nicht Vollständig</br></returns>
        private bool EinträgeÜberprüfen()
        {
            // Mandatory columns must be filled in every row except the empty entry row, or OK
            // stays disabled.
            foreach (ListViewItem LVI in lvAuflistung.Items)
            {
                if (LVI != lvAuflistung.NeuItem)
                {
                    // A list with no rows besides the entry row passes, so OK can be pressed with
                    // no numbers assigned.
                    if ((fap.IstChargennummerpflichtig && (LVI.SubItems[chChargennummer.Index].Text == ""))
                        || (fap.IstSeriennummerpflichtig && (LVI.SubItems[chSeriennummer.Index].Text == ""))
                        || (fap.IstZeichnungsnummerpflichtig && (LVI.SubItems[chZeichnungsnummer.Index].Text == "")))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private void UpdateButtons()
        {
            // Called after each change to the rows so that OK and the total follow the list; the
            // total uses tbMenge's format and the PPS unit sign.
            OkButton.Enabled = EinträgeÜberprüfen();
            lbGesamtMenge.Text = Sprachtools.Translate("Gesamtmenge") + ": " + GesamtMenge.ToString(tbMenge.Format) + " " + fap.WaWiArtikel.BasisArtikel.PPSEinheit.Einheitenzeichen;
        }



        private void cobSerialVorgabe_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The digits field only matters in Addon mode, where Addon keeps that many leading
            // characters fixed and counts on the rest.
            tbSerialAddonStellen.Enabled = ((cobSerialVorgabe.SelectedItem as SerialVorgabe) == SerialVorgabe.Addon) && cobSerialVorgabe.Visible;
        }

        private void lvAuflistung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            // Nothing happens when no row or only the new-entry row is selected.
            if ((lvAuflistung.SelectedItems.Count > 0) && lvAuflistung.SelectedItems[0] != lvAuflistung.NeuItem)
            {
                ListViewItem Lvi = lvAuflistung.SelectedItems[0];
                decimal Gesamtmenge = GesamtMenge;
                decimal MaxMenge;
                // Tag holds the exact quantity, while the cell texts give the current numbers that
                // prefill the entry dialog.
                decimal MengeAkt = (decimal)Lvi.Tag;
                string SerialAkt = Lvi.SubItems[chSeriennummer.Index].Text;
                string ChargeAkt = Lvi.SubItems[chChargennummer.Index].Text;
                string ZeichnungsAkt = Lvi.SubItems[chZeichnungsnummer.Index].Text;
                string VersionAkt = Lvi.SubItems[chVersion.Index].Text;
                if (fap.IstSeriennummerpflichtig)
                {
                    // A serial-numbered row may hold at most the fixed per-row quantity shown in
                    // tbMenge.
                    MaxMenge = tbMenge.Value;
                }
                else
                {
                    // Editing may grow a row only by what is still unassigned, the row's own
                    // quantity included.
                    MaxMenge = einlagerVorschlag - Gesamtmenge + MengeAkt;
                }
                // Passing the row lets its own serial number pass the uniqueness check; for other
                // items a proposal of 10, a total of 8 and this row at 3 give MaxMenge 10 - 8 + 3
                // = 5.
                NummernvergabeMenge Obj = ShowNummernEingabe(SerialAkt, ChargeAkt, ZeichnungsAkt, VersionAkt, MengeAkt, MaxMenge, Lvi, true);
                if (Obj != null)
                {
                    Lvi.SubItems[chSeriennummer.Index].Text = Obj.Serial;
                    Lvi.SubItems[chChargennummer.Index].Text = Obj.Charge;
                    Lvi.SubItems[chZeichnungsnummer.Index].Text = Obj.Zeichnungsnummer;
                    Lvi.SubItems[chVersion.Index].Text = Obj.Version;
                    // The cell shows the quantity with the display decimals, while Tag keeps the
                    // exact value used for totals and the result list.
                    Lvi.SubItems[chMenge.Index].Text = Obj.Menge.ToString("N" + ZephirEinrichtung.GetEinrichtung().MengenAnzeigenMinNKS_PPS);
                    Lvi.Tag = Obj.Menge;
                    UpdateButtons();
                }
            }
        }


        /// <summary>
        /// Last quantity confirmed in the entry dialog, even for an entry the checks then reject;
        /// Hochzählen uses it as the quantity per local batch row and as the generator's step
        /// width.
        /// </summary>
        private decimal schrittweite = 0;

        private void lvAuflistung_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            // Rows are added against tbMenge: after each accepted entry the loop reopens the entry
            // dialog until the total reaches tbMenge or the user cancels.
            decimal Gesamtmenge = GesamtMenge;
            bool Next = true;

            // No new row once the entered quantity is already assigned.
            if (Gesamtmenge >= tbMenge.Value)
            {
                MessageBox.Show(this, Sprachtools.Translate("Es können keine weiteren Objekte angelegt werden, weil sonst die Menge für die Einlagerung überschritten würde."), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            while (Gesamtmenge < tbMenge.Value && Next)
            {
                decimal MaxMenge, NewMenge;
                string SN = "", CN = "";
                // Drawing number and version default to the order's values and fall back to the
                // base article's when the order's are null or blank.
                string ZN = fap.FEAuftrag.ZeichnungsNummer == null ? "" : fap.FEAuftrag.ZeichnungsNummer;
                string Ver = fap.FEAuftrag.Version == null ? "" : fap.FEAuftrag.Version;
                if (ZN.Trim() == "" && fap.FEAuftrag.Technologie.BasisArtikel.Zeichnungsnummer != null)
                {
                    ZN = fap.FEAuftrag.Technologie.BasisArtikel.Zeichnungsnummer;
                }
                if (Ver.Trim() == "" && fap.FEAuftrag.Technologie.BasisArtikel.Version != null)
                {
                    Ver = fap.FEAuftrag.Technologie.BasisArtikel.Version;
                }

                // With serial or batch numbers the suggestion is the whole rest up to tbMenge;
                // otherwise the cap is the rest of the proposal and the suggestion at most
                // tbMenge, so proposal 10, tbMenge 4 and total 3 give MaxMenge 7 and NewMenge 4.
                if (fap.IstSeriennummerpflichtig || fap.IstChargennummerpflichtig)
                {
                    MaxMenge = tbMenge.Value - Gesamtmenge;
                    NewMenge = tbMenge.Value - Gesamtmenge;
                }
                else
                {
                    MaxMenge = einlagerVorschlag - Gesamtmenge;
                    NewMenge = Math.Min(MaxMenge, tbMenge.Value);
                }
                if (fap.IstSeriennummerpflichtig || fap.IstChargennummerpflichtig)
                {
                    // Suggests the first serial number not yet used, trying at most 1000 times.
                    int i = 1000;
                    int c = 0;
                    do
                    {
                        // The suggestion starts from an empty string and is counted on in the
                        // selected mode until it is in no row and not in stock; batch-numbered
                        // items get this serial suggestion too.
                        SN = (cobSerialVorgabe.SelectedItem as SerialVorgabe) == SerialVorgabe.Addon ? Addon(SN, Convert.ToInt32(tbSerialAddonStellen.Value)) : Seriennummern.Increment(SN);
                    }
                    while ((c++ < i) && !SNistEindeutig(SN, null));
                }
                NummernvergabeMenge Obj = ShowNummernEingabe(SN, CN, ZN, Ver, NewMenge, MaxMenge, null, false);
                if (Obj != null)
                {
                    // The batch counter is saved only for batch-numbered items when the setup asks
                    // for batch number proposals.
                    laufendeNummernSpeichern = fap.IstChargennummerpflichtig && einrichtung.ChargenNrVorschlag;
                    // The date comes from the database connection, and the same value serves every
                    // counter saved for this entry.
                    ZephirDate Datum = new ZephirDate(User.Current.Datenbankverbindung.GetDate());
                    if ((cobSerialVorgabe.SelectedItem as SerialVorgabe) != SerialVorgabe.Keine)
                    {
                        // In a counting mode the entry is not added as typed; Hochzählen builds
                        // the rows from it, starting at its serial or batch number.
                        Hochzählen(Obj, schrittweite, Datum);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(Obj.Charge))
                        {
                            // Without automatic counting, the typed batch number is written
                            // directly as the current counter.
                            User.Current.Datenbankverbindung.nonquery("UPDATE laufendenummern SET aWert=" + DbTools.ValueToDBValue(Obj.Charge) + " WHERE aBez='aChargenNr'");
                        }

                        // Each row starts with one empty cell per column, so columns left unset
                        // read as empty text.
                        ListViewItem Lvi = new ListViewItem(new string[lvAuflistung.Columns.Count]);
                        Lvi.SubItems[chChargennummer.Index].Text = Obj.Charge;
                        Lvi.SubItems[chSeriennummer.Index].Text = Obj.Serial;
                        Lvi.SubItems[chZeichnungsnummer.Index].Text = Obj.Zeichnungsnummer;
                        Lvi.SubItems[chMenge.Index].Text = Obj.Menge.ToString("N" + ZephirEinrichtung.GetEinrichtung().MengenAnzeigenMinNKS_PPS);
                        Lvi.SubItems[chVersion.Index].Text = Obj.Version;
                        Lvi.Tag = Obj.Menge;
                        lvAuflistung.Items.Add(Lvi);
                        UpdateButtons();

                        // LaufendeNummerSpeichern ignores batch numbers shorter than eight
                        // characters, so for such a batch only the direct UPDATE above takes
                        // effect.
                        if (laufendeNummernSpeichern)
                        {
                            LaufendeNummerSpeichern(Obj.Charge, Datum);
                        }
                    }

                    // Re-reading the total from the rows also counts rows that Hochzählen added.
                    Gesamtmenge = GesamtMenge;
                    continue;
                }
                Next = false;
            }
        }


        private WaWiEinrichtung einrichtung;
        /// <summary>
        /// Set on each accepted entry in ItemHinzufügen and read by Hochzählen's local batch
        /// counting, so it must be set before Hochzählen runs.
        /// </summary>
        private bool laufendeNummernSpeichern;

        /// <summary>
        /// Fills the remaining quantity with automatically numbered rows, first by serial number,
        /// otherwise by batch number; nothing happens when both are empty.
        /// </summary>
        private void Hochzählen(NummernvergabeMenge Obj, decimal Schrittweite, ZephirDate Datum)
        {
            // Caps how often one number is counted on while looking for an unused one.
            int i = 10000;
            string LastSN, LastChargenNr;
            // The serial branch wins whenever the entry has a serial number; the batch branch runs
            // only when the serial number is empty.
            if ((cobSerialVorgabe.SelectedItem as SerialVorgabe) != SerialVorgabe.Keine && Obj.Serial != "")
            {
                // Hochzählen der Seriennummern
                LastSN = Obj.Serial;
                decimal Gesamtmenge = GesamtMenge;
                // SerialList starts with the serial cells of all existing rows, empty ones
                // included, and grows with each number assigned here.
                List<string> SerialList = new List<string>(100);
                foreach (ListViewItem Lvi in lvAuflistung.Items)
                {
                    if (Lvi != lvAuflistung.NeuItem)
                    {
                        SerialList.Add(Lvi.SubItems[chSeriennummer.Index].Text);
                    }
                }
                // With serial numbers every row takes a full tbMenge, so a row that would exceed
                // the storage proposal is not added.
                while ((Gesamtmenge < einlagerVorschlag) && (!fap.IstSeriennummerpflichtig || (Gesamtmenge + tbMenge.Value <= einlagerVorschlag)))
                {
                    int zaehlerSN = 0;

                    ListViewItem Lvi = new ListViewItem(new string[lvAuflistung.Columns.Count]);
                    // The row is added before its serial number is known; its serial cell stays
                    // empty while the candidates are checked against SerialList.
                    lvAuflistung.Items.Add(Lvi);
                    // With a proposal of 10, tbMenge 3 and no rows, serial items get rows of 3, 3
                    // and 3 and stop at 9, while other items get 3, 3, 3 and a last row of 1.
                    decimal MengeAkt = Math.Min(tbMenge.Value, einlagerVorschlag - Gesamtmenge);
                    string SnAkt = LastSN;
                    Lvi.SubItems[chMenge.Index].Text = MengeAkt.ToString("N" + ZephirEinrichtung.GetEinrichtung().MengenAnzeigenMinNKS_PPS);
                    // The row stores MengeAkt, which may be smaller than tbMenge on the last pass.
                    Lvi.Tag = MengeAkt;
                    Lvi.SubItems[chChargennummer.Index].Text = Obj.Charge;
                    Lvi.SubItems[chZeichnungsnummer.Index].Text = Obj.Zeichnungsnummer;
                    Lvi.SubItems[chVersion.Index].Text = Obj.Version;
                    // The entered number is used first; a number already in the list is increased,
                    // at most 10000 times, after that the last candidate is used even if it is a
                    // duplicate.
                    while ((zaehlerSN++ < i) && !SNistEindeutig(SnAkt, SerialList, false))
                    {
                        // Laufendenummer erhöhen
                        SnAkt = (cobSerialVorgabe.SelectedItem as SerialVorgabe) == SerialVorgabe.Addon ? Addon(SnAkt, Convert.ToInt32(tbSerialAddonStellen.Value)) : Seriennummern.Increment(SnAkt);
                    }
                    Lvi.SubItems[chSeriennummer.Index].Text = SnAkt;
                    // Each assigned number is the start for the next row and joins SerialList, so
                    // later rows skip it.
                    LastSN = SnAkt;
                    SerialList.Add(LastSN);
                    Gesamtmenge = Gesamtmenge + MengeAkt;
                }
            }
            else if ((cobSerialVorgabe.SelectedItem as SerialVorgabe) != SerialVorgabe.Keine && Obj.Charge != "")
            {
                // Hochzählen der Chargennummern

                decimal Gesamtmenge = GesamtMenge;
                // The generator gets the rest of the proposal capped at tbMenge; proposal 10,
                // tbMenge 6 and no rows give 6.
                decimal MengeAkt = Math.Min(tbMenge.Value, einlagerVorschlag - Gesamtmenge);
                LastChargenNr = Obj.Charge;
                List<string> ChargenList = new List<string>(100);
                foreach (ListViewItem Lvi in lvAuflistung.Items)
                {
                    if (Lvi != lvAuflistung.NeuItem)
                    {
                        // Batch cells of all rows, empty ones included.
                        ChargenList.Add(Lvi.SubItems[chChargennummer.Index].Text);
                    }
                }
                WaWiEinrichtung Einrichtung = WaWiEinrichtung.GetEinrichtung();
                // When the batch generator may be used, the database numbering replaces the local
                // counting below.
                if (ObjektnummernGenerator.ChargengeneratorVerwendbar(null, Einrichtung, false, true, fap.IstChargennummerpflichtig))
                {
                    try
                    {
                        // The cast to int drops any fraction, so a schrittweite of 2.5 becomes 2,
                        // and zero makes the generator put the whole quantity into one batch; the
                        // generator runs its own transaction and advances the stored counter.
                        List<NummernvergabeMenge> Liste = Chargennummer_Generator(LastChargenNr, MengeAkt, (Int32)schrittweite, false, out _);
                        int NKS = ZephirEinrichtung.GetEinrichtung().MengenAnzeigenMinNKS_PPS;
                        foreach (NummernvergabeMenge Nvm in Liste)
                        {
                            // Generated rows carry no serial number; their drawing number and
                            // version come from the entry.
                            ListViewItem Lvi1 = new ListViewItem(new string[lvAuflistung.Columns.Count]);
                            Lvi1.SubItems[chMenge.Index].Text = Nvm.Menge.ToString("N" + NKS);
                            Lvi1.SubItems[chZeichnungsnummer.Index].Text = Obj.Zeichnungsnummer;
                            Lvi1.SubItems[chChargennummer.Index].Text = Nvm.Charge;
                            Lvi1.SubItems[chVersion.Index].Text = Obj.Version;
                            Lvi1.Tag = Nvm.Menge;
                            lvAuflistung.Items.Add(Lvi1);
                        }
                    }
                    catch
                    {
                        // Any generator error surfaces as a general ApplicationException, and the
                        // original exception is dropped.
                        throw new ApplicationException(Sprachtools.Translate("Fehler aufgetreten!"));
                    }
                }
                else
                {
                    // Each row uses the last entered quantity; a zero schrittweite would never
                    // raise Gesamtmenge and the loop would not end.
                    while (Gesamtmenge < tbMenge.Value)
                    {
                        // With tbMenge 10, schrittweite 5 and no rows, two rows of 5 are added.
                        int zaehlerSN = 0;

                        ListViewItem Lvi = new ListViewItem(new string[lvAuflistung.Columns.Count]);
                        lvAuflistung.Items.Add(Lvi);
                        MengeAkt = schrittweite;
                        // Each row takes the batch number reached so far, so the first row gets
                        // the entered batch number as typed, without a uniqueness check.
                        string ChNrAkt = LastChargenNr;
                        Lvi.SubItems[chMenge.Index].Text = schrittweite.ToString("N" + ZephirEinrichtung.GetEinrichtung().MengenAnzeigenMinNKS_PPS);
                        Lvi.Tag = schrittweite;
                        Lvi.SubItems[chChargennummer.Index].Text = ChNrAkt;
                        Lvi.SubItems[chZeichnungsnummer.Index].Text = Obj.Zeichnungsnummer;
                        Lvi.SubItems[chVersion.Index].Text = Obj.Version;

                        // Laufendenummer speichern
                        if (laufendeNummernSpeichern)
                        {
                            // The counter is saved before the number is incremented, so it records
                            // the batch just placed in the row.
                            LaufendeNummerSpeichern(ChNrAkt, Datum);
                        }

                        // The do-while always counts on at least once, so the next row gets a
                        // different number, and keeps counting while the candidate is in
                        // ChargenList or ungültigeSN.
                        do
                        {
                            // Chargennummer erhöhen
                            ChNrAkt = (cobSerialVorgabe.SelectedItem as SerialVorgabe) == SerialVorgabe.Addon ? Addon(ChNrAkt, Convert.ToInt32(tbSerialAddonStellen.Value)) : Seriennummern.Increment(ChNrAkt);
                        } while ((zaehlerSN++ < i) && !SNistEindeutig(ChNrAkt, ChargenList, false));

                        LastChargenNr = ChNrAkt;
                        ChargenList.Add(LastChargenNr);
                        Gesamtmenge = Gesamtmenge + MengeAkt;
                    }
                }
            }
            // The total and OK state are refreshed even when neither branch ran.
            UpdateButtons();
        }


        /// <summary>
        /// Legt sammt Datum eine Laufende Nummer an
        /// </summary>
        private void LaufendeNummerSpeichern(string Charge, ZephirDate Datum)
        {

            // Day and month are padded to two digits so the date matches a batch prefix in
            // YYYYMMDD form.
            string Tag = Datum.Date.Day.ToString("D2");
            string Monat = Datum.Date.Month.ToString("D2");
            string Jahr = Datum.Date.Year.ToString();
            string ChargenDate = "";
            // Batch numbers shorter than eight characters save nothing.
            if (Charge.Length >= 8)
            {
                ChargenDate = Charge.Substring(0, 8);
            }
            else
            {
                return;
            }
            int ChargenZeit = 0;
            // The running part is carried over only when the batch starts with this date;
            // otherwise, or when the rest is not a number, ChargenZeit stays 0 and the stored
            // value ends in 0001.
            if (ChargenDate == Jahr + Monat + Tag)
            {
                Int32.TryParse(Charge.Substring(8), out ChargenZeit);
            }
            // A batch "202401150041" entered on that day stores "202401150042".
            Charge = Jahr + Monat + Tag + (ChargenZeit + 1).ToString("D4");
            // D4 pads to at least four digits; a running part of 9999 stores 10000, one character
            // longer than usual.
            Laufnummer.SetNummer(Charge.ToString(), NummerTyp.Chargennummer.ToString());
        }


        private void lvAuflistung_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if ((lvAuflistung.SelectedItems.Count > 0) && lvAuflistung.SelectedItems[0] != lvAuflistung.NeuItem)
            {
                // The new-entry row cannot be deleted; UpdateButtons runs either way.
                lvAuflistung.Items.Remove(lvAuflistung.SelectedItems[0]);
            }
            UpdateButtons();
        }



        protected override void OnClosing(CancelEventArgs e)
        {
            // base.OnClosing raises the Closing event first, so e.Cancel already reflects its
            // handlers when the check below reads it.
            base.OnClosing(e);
            // The result list is rebuilt on every closing and filled only when closing with OK is
            // not cancelled.
            nummernListe.Clear();

            if (DialogResult == DialogResult.OK && !e.Cancel)
            {
                foreach (ListViewItem Lvi in lvAuflistung.Items)
                {
                    if (Lvi != lvAuflistung.NeuItem && Lvi.Tag != null)
                    {
                        // Each row becomes one result with its quantity in the PPS unit and its
                        // four number cells as text.
                        nummernListe.Add(new NummernvergabeMenge(new WertEinheit((decimal)Lvi.Tag, fap.WaWiArtikel.BasisArtikel.PPSEinheit),
                            Lvi.SubItems[chSeriennummer.Index].Text, Lvi.SubItems[chChargennummer.Index].Text, Lvi.SubItems[chZeichnungsnummer.Index].Text, Lvi.SubItems[chVersion.Index].Text));
                        continue;
                    }
                }
            }
        }



        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Passes every key unchanged to the base dialog.
            return base.ProcessCmdKey(ref msg, keyData);
        }


        #region Generators

        /// <summary>
        /// Erstellt eine Liste mit Chargennummern
        /// </summary>
        /// <param name="Startnummer">Beginn</param>
        /// <param name="Menge">Gesamtmenge</param>
        /// <param name="Schrittweite">Kleinste Menge pro Charge</param>
        public static List<NummernvergabeMenge> Chargennummer_Generator(string Startnummer, decimal Menge, int Schrittweite, bool ErsteChargeausgeben, out string ErsteCharge)
        {
            // Returns an empty list for zero quantity, null when only the first number is asked
            // for, and otherwise one entry per batch.
            List<NummernvergabeMenge> Liste = new List<NummernvergabeMenge>();
            ErsteCharge = "";
            if (Schrittweite < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Die Schrittweite darf nicht negativ sein."));
            }
            // Zero quantity yields an empty list, with no database access and no transaction.
            if (Menge == 0)
            {
                return Liste;
            }
            int Chargenanzahl;
            if (Schrittweite == 0)
            {
                // Without a step width the whole quantity goes into a single batch.
                Chargenanzahl = 1;
                // Convert.ToInt32 rounds here, 2.5 to 2, but the single batch takes the full
                // LfdMenge, so no quantity is lost.
                Schrittweite = Convert.ToInt32(Math.Abs(Menge));
            }
            else
            {
                // Rounds up: Menge 25 with Schrittweite 10 gives 2 full batches plus one for the
                // remainder 5, so 3 batches.
                Chargenanzahl = Convert.ToInt32(Math.Floor(Math.Abs(Menge) / Schrittweite));
                if ((Math.Abs(Menge) % Schrittweite) != 0)
                {
                    Chargenanzahl++;
                }
            }

            // User.Current must be set before this method is called.
            DB_Connection dbVerbindung = User.Current.Datenbankverbindung;

            try
            {
                // The transaction is opened only when a list is built; fetching just the first
                // number reads without one.
                if (!ErsteChargeausgeben)
                {
                    // The Commit and Rollback below belong to this transaction and run only when
                    // it was opened.
                    dbVerbindung.BeginTransaction();
                }

                int Nr = 0;
                string Chargennummer = "";
                string DatePart = "";
                ZephirDate RefDate = null;
                bool Found = false;

                // Nur gültiges Format mit AChargennr verwenden.
                // Prüfen ob Datum (YYYYMMDD) + 4 Zahlen.
                if (Startnummer.Length == 12 && Int32.TryParse(Startnummer.Substring(8), out Nr))
                { 
                    // Only the date part is kept from a valid start number; Nr is replaced by the
                    // database query further down.
                    DatePart = Startnummer.Substring(0, 8);
                    RefDate = ObjektnummernGenerator.CheckDate_DE(DatePart);
                    Found = RefDate != null;
                }
                

                // aChargenNr aus laufendenummern verwenden
                if (!Found)
                {
                    // Falls back to the stored aChargenNr, accepted only if it carries today's
                    // database date; otherwise numbering starts fresh at today.
                    Chargennummer = dbVerbindung.gettext("SELECT aWert FROM laufendenummern WHERE aBez='aChargenNr'");
                    // The stored value must begin with the database's current date in the same
                    // yyyyMMdd form.
                    DatePart = dbVerbindung.GetDate().ToString("yyyyMMdd");
                    if (Chargennummer.Length == 12 && Chargennummer.StartsWith(DatePart) && Int32.TryParse(Chargennummer.Substring(8), out Nr))
                    {
                        DatePart = Chargennummer.Substring(0, 8);
                        RefDate = ObjektnummernGenerator.CheckDate_DE(DatePart);
                        Found = RefDate != null;
                    }
                }

                if(!Found)
                { 
                    // Neither source gave a valid date, so the database's current date is used and
                    // numbering starts with it.
                    RefDate = new ZephirDate(dbVerbindung.GetDate());
                    DatePart = RefDate.Date.ToString("yyyyMMdd");
                    Nr = 1;
                }

                decimal LfdMenge = Menge;
                // Each batch gets at most Schrittweite and never more than the whole quantity,
                // with the sign of Menge.
                decimal MengeAkt = Menge > 0 ? FMath.Clamp<decimal>(Schrittweite, 0, Menge) : -FMath.Clamp<decimal>(Schrittweite, 0, -Menge);
                // Spielraum has the opposite sign to Menge, so LfdMenge shrinks toward zero
                // whether Menge is positive or negative.
                decimal Spielraum = -MengeAkt;

                // Chargennummer erhöhen: the highest number of the date is read once, as the
                // batches of this list are not stored yet; each pass then counts on from it.
                Nr = Convert.ToInt32(dbVerbindung.getScalar("SELECT DISTINCT Nummer FROM (SELECT SUBSTRING(aChargenNummer,9,10) AS Nummer FROM lagereinzelobjekte WHERE aChargenNummer LIKE " + DbTools.ValueToDBValue(DatePart + "%") + " UNION" +
                        " SELECT SUBSTRING(aCharge, 9, 10) AS Nummer FROM bestellungartikelobjekt WHERE aCharge LIKE " + DbTools.ValueToDBValue(DatePart + "%") + ") X ORDER BY 1 DESC LIMIT 1"));
                // The highest running number stored for this date prefix is counted on by one, so
                // a highest number 0041 makes the first batch end in 0042.
                Nr++;

                do
                {
                    Chargennummer = DatePart + Nr.ToString("D4");

                    // In this mode only the first number is wanted; the method returns null
                    // instead of a list.
                    if (ErsteChargeausgeben)
                    {
                        ErsteCharge = Chargennummer;
                        return null;
                    }

                    // The last batch takes the remainder: Menge 25, step 10 gives 10, 10 and then
                    // LfdMenge 5.
                    NummernvergabeMenge Ks = new NummernvergabeMenge() { Menge = Chargenanzahl == 1 ? LfdMenge : MengeAkt, Charge = Chargennummer };
                    Liste.Add(Ks);
                    // For Menge -25 and step 10, MengeAkt is -10 and Spielraum 10, so LfdMenge
                    // goes -25, -15, -5 and the batches get -10, -10 and -5.
                    LfdMenge = LfdMenge + Spielraum;

                    Chargenanzahl--;
                    // After the loop Nr is one past the last number used, while Chargennummer
                    // holds the last number generated.
                    Nr++;

                } while (Chargenanzahl > 0);

                if (!ErsteChargeausgeben)
                {
                    // The counter is advanced only when the stored value is older or lower than
                    // the next free number.
                    if (IsValidChargenNummer(dbVerbindung, Nr, RefDate))
                    {

                        // Storing the last generated number makes the next run count on after it.
                        dbVerbindung.nonquery("UPDATE laufendenummern SET aWert=" + DbTools.ValueToDBValue(Chargennummer) + " WHERE aBez='aChargenNr'");
                    }
                    dbVerbindung.Commit();
                }
            }
            catch (Exception)
            {
                // When only the first number was asked for, an error is not rethrown; the method
                // then returns the still empty list and ErsteCharge stays empty.
                if (dbVerbindung != null && !ErsteChargeausgeben)
                {
                    dbVerbindung.Rollback();
                    throw;
                }
            }
            return Liste;
        }


        /// <summary>
        /// Überprüft ob es nötig ist (true) die aChargenNr zu erhöhen.
        /// </summary>
        private static bool IsValidChargenNummer(DB_Connection DBConn, int LaufendeNr, ZephirDate Date)
        {
            bool Gefunden = false;
            // The stored counter is read again on the caller's connection, inside its transaction.
            string Chargennummer = DBConn.gettext("SELECT aWert FROM laufendenummern WHERE aBez='aChargenNr'");
            int Nr;
            if (Chargennummer.Length == 12 && Int32.TryParse(Chargennummer.Substring(8), out Nr))
            {
                // On the same date the running numbers are compared; a stored date later than the
                // reference date blocks the update, so the counter is never moved backwards.
                string datum = Date.Date.ToString("yyyyMMdd");
                // On the same date, a stored running number of 41 against a next free 44 gives 41
                // >= 44 false, so the counter is advanced; a stored value from an earlier date is
                // always replaced, and the ordinal compare holds because both dates are
                // fixed-width digit strings.
                if (Chargennummer.Substring(0, 8) == datum ? Nr >= LaufendeNr : string.CompareOrdinal(Chargennummer.Substring(0, 8), datum) > 0)
                {
                    // Letzte ist größer als die noch nicht benutze Charge
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // A stored value that is not twelve characters with a numeric tail leaves the
                // counter untouched.
                return Gefunden;
            }
        }

        #endregion


        #region Vom Windows Form-Designer generierter Code

        private IContainer components;
        private ColumnHeader chChargennummer;
        private ColumnHeader chMenge;
        private ColumnHeader chPosition;
        private ColumnHeader chSeriennummer;
        private ColumnHeader chZeichnungsnummer;
        private ColumnHeader chVersion;
        private DecimalTextBox tbMenge;
        private GroupBox gbAuflistung;
        private ZephirComboBox cobSerialVorgabe;
        private ZephirLabel lbEinheit;
        private ZephirLabel zephirLabel1;
        private ZephirLabel lbGesamtMenge;
        private ZephirLabel zephirLabel4;
        private EditableListView lvAuflistung;
        private ZephirNumericUpDown tbSerialAddonStellen;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rows are created with one cell per column and the code addresses cells through each
        /// ColumnHeader.Index, which follows the order set here and stays fixed when
        /// AllowColumnReorder lets users drag columns.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NummernvergabeDialog));
            this.lbEinheit = new ZephirLabel();
            this.zephirLabel4 = new ZephirLabel();
            this.tbMenge = new DecimalTextBox();
            this.zephirLabel1 = new ZephirLabel();
            this.tbSerialAddonStellen = new ZephirNumericUpDown();
            this.cobSerialVorgabe = new ZephirComboBox();
            this.gbAuflistung = new GroupBox();
            this.lvAuflistung = new EditableListView();
            this.chPosition = new ColumnHeader();
            this.chSeriennummer = new ColumnHeader();
            this.chChargennummer = new ColumnHeader();
            this.chZeichnungsnummer = new ColumnHeader();
            this.chVersion = new ColumnHeader();
            this.chMenge = new ColumnHeader();
            this.lbGesamtMenge = new ZephirLabel();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbSerialAddonStellen)).BeginInit();
            this.gbAuflistung.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(618, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(530, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 266);
            this.buttonPanel.Size = new System.Drawing.Size(704, 40);
            // 
            // lbEinheit
            // 
            this.lbEinheit.AutoSize = true;
            this.lbEinheit.Location = new System.Drawing.Point(457, 19);
            this.lbEinheit.Name = "lbEinheit";
            this.lbEinheit.Size = new System.Drawing.Size(14, 15);
            this.lbEinheit.TabIndex = 17;
            this.lbEinheit.Text = "?";
            this.lbEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel4
            // 
            this.zephirLabel4.Location = new System.Drawing.Point(292, 15);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(67, 25);
            this.zephirLabel4.TabIndex = 16;
            this.zephirLabel4.Text = "Menge";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbMenge
            // 
            this.tbMenge.Location = new System.Drawing.Point(365, 17);
            this.tbMenge.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
            this.tbMenge.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.tbMenge.Name = "tbMenge";
            this.tbMenge.Size = new System.Drawing.Size(91, 21);
            this.tbMenge.TabIndex = 15;
            this.tbMenge.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(6, 15);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(88, 25);
            this.zephirLabel1.TabIndex = 14;
            this.zephirLabel1.Text = "Vorgabe";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSerialAddonStellen
            // 
            this.tbSerialAddonStellen.Enabled = false;
            this.tbSerialAddonStellen.Location = new System.Drawing.Point(236, 17);
            this.tbSerialAddonStellen.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.tbSerialAddonStellen.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.tbSerialAddonStellen.Name = "tbSerialAddonStellen";
            this.tbSerialAddonStellen.Size = new System.Drawing.Size(40, 21);
            this.tbSerialAddonStellen.TabIndex = 13;
            this.tbSerialAddonStellen.Value = new decimal(new int[] { 20, 0, 0, 0 });
            // 
            // cobSerialVorgabe
            // 
            this.cobSerialVorgabe.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobSerialVorgabe.Location = new System.Drawing.Point(100, 16);
            this.cobSerialVorgabe.Name = "cobSerialVorgabe";
            this.cobSerialVorgabe.SelectedID = 0;
            this.cobSerialVorgabe.Size = new System.Drawing.Size(136, 23);
            this.cobSerialVorgabe.TabIndex = 12;
            this.cobSerialVorgabe.SelectedIndexChanged += new EventHandler(this.cobSerialVorgabe_SelectedIndexChanged);
            // 
            // gbAuflistung
            // 
            this.gbAuflistung.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gbAuflistung.Controls.Add(this.lbEinheit);
            this.gbAuflistung.Controls.Add(this.lvAuflistung);
            this.gbAuflistung.Controls.Add(this.zephirLabel4);
            this.gbAuflistung.Controls.Add(this.zephirLabel1);
            this.gbAuflistung.Controls.Add(this.tbMenge);
            this.gbAuflistung.Controls.Add(this.cobSerialVorgabe);
            this.gbAuflistung.Controls.Add(this.tbSerialAddonStellen);
            this.gbAuflistung.Location = new System.Drawing.Point(0, 0);
            this.gbAuflistung.Name = "gbAuflistung";
            this.gbAuflistung.Size = new System.Drawing.Size(704, 264);
            this.gbAuflistung.TabIndex = 3;
            this.gbAuflistung.TabStop = false;
            // 
            // lvAuflistung
            // 
            this.lvAuflistung.AllowColumnReorder = true;
            this.lvAuflistung.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvAuflistung.BackColor = System.Drawing.SystemColors.Window;
            this.lvAuflistung.Columns.AddRange(new ColumnHeader[] {
                this.chPosition,
                this.chSeriennummer,
                this.chChargennummer,
                this.chZeichnungsnummer,
                this.chVersion,
                this.chMenge});
            this.lvAuflistung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAuflistung.FullRowSelect = true;
            this.lvAuflistung.GridLines = true;
            this.lvAuflistung.HideSelection = false;
            this.lvAuflistung.ItemActivateAktion = ItemActivateAktion.Bearbeiten;
            this.lvAuflistung.Location = new System.Drawing.Point(3, 48);
            this.lvAuflistung.Name = "lvAuflistung";
            this.lvAuflistung.Protected = false;
            this.lvAuflistung.Size = new System.Drawing.Size(697, 212);
            this.lvAuflistung.SpalteAnpassen = true;
            this.lvAuflistung.SpaltenGeschützt = new int[] { 0, 0, 0, 0, 0, 0 };
            this.lvAuflistung.TabIndex = 0;
            this.lvAuflistung.UseCompatibleStateImageBehavior = false;
            this.lvAuflistung.View = View.Details;
            this.lvAuflistung.ItemLöschen += new ListViewEditEventHandler(this.lvAuflistung_ItemLöschen);
            this.lvAuflistung.ItemBearbeiten += new ListViewEditEventHandler(this.lvAuflistung_ItemBearbeiten);
            this.lvAuflistung.ItemHinzufügen += new ListViewEditEventHandler(this.lvAuflistung_ItemHinzufügen);
            // 
            // chPosition
            // 
            this.chPosition.Text = "Position";
            this.chPosition.Width = 74;
            // 
            // chSeriennummer
            // 
            this.chSeriennummer.Text = "Seriennummer";
            this.chSeriennummer.Width = 131;
            // 
            // chChargennummer
            // 
            this.chChargennummer.Text = "Chargennummer";
            this.chChargennummer.Width = 132;
            // 
            // chZeichnungsnummer
            // 
            this.chZeichnungsnummer.Text = "Zeichnungsnummer";
            this.chZeichnungsnummer.Width = 143;
            // 
            // chVersion
            // 
            this.chVersion.Text = "Version";
            this.chVersion.Width = 80;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.TextAlign = HorizontalAlignment.Right;
            this.chMenge.Width = 103;
            // 
            // lbGesamtMenge
            // 
            this.lbGesamtMenge.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lbGesamtMenge.AutoSize = true;
            this.lbGesamtMenge.Location = new System.Drawing.Point(4, 278);
            this.lbGesamtMenge.Name = "lbGesamtMenge";
            this.lbGesamtMenge.Size = new System.Drawing.Size(90, 15);
            this.lbGesamtMenge.TabIndex = 15;
            this.lbGesamtMenge.Text = "Gesamtmenge";
            this.lbGesamtMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NummernvergabeDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(704, 306);
            this.Controls.Add(this.lbGesamtMenge);
            this.Controls.Add(this.gbAuflistung);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(712, 333);
            this.Name = "NummernvergabeDialog";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.gbAuflistung, 0);
            this.Controls.SetChildIndex(this.lbGesamtMenge, 0);
            this.buttonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbSerialAddonStellen)).EndInit();
            this.gbAuflistung.ResumeLayout(false);
            this.gbAuflistung.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
