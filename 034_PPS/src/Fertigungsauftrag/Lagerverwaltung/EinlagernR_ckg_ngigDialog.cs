/*
 * Reverses a stock entry for a production order position. It shows the order's quantities, lets
 * the user pick a storage location and works out how much to take back out of stock. The
 * constructor fills the quantity fields and loads the bundled entry records once into eezList.
 * Each location change rebuilds the list from those records for the chosen location and recomputes
 * the stored and outgoing quantities. When the position needs serial, batch or drawing numbers,
 * the outgoing quantity is the sum of the checked rows, which can also be ticked by pasting
 * identifiers from the clipboard; otherwise the list is hidden and the whole stored quantity is
 * proposed. Closing with OK is refused while the outgoing quantity exceeds the stored one, and
 * callers read the result through Lagerplatz, Menge and EntnahmeEinlagerungZuos.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using LagerModul;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Fertigungsauftrag.Lagerverwaltung
{
    /// <summary>
    /// Zusammenfassende Beschreibung für EinlagernRückgängigDialog.
    /// </summary>
    public partial class EinlagernRückgängigDialog : ZephirDialog
    {
        /// <summary>
        /// Paste entry for the list's context menu; it stays hidden and disabled until
        /// ContextMenu_Popup finds text on the clipboard and at least one row in the list.
        /// </summary>
        private MenuItem miInsertFromClipboard;
        private FertigungsauftragPosition fap;
        /// <summary>
        /// Entry records of the position, loaded and bundled once in the constructor and filtered
        /// by location in ucLager_AuswahlGeändert.
        /// </summary>
        private List<EntnahmeEinlagerungZuo> eezList;

        /// <summary>
        /// Number format for quantities; the constructor replaces the two-decimal default with the
        /// configured count of decimals, e.g. 3 gives "n3".
        /// </summary>
        private string format = "n2";
        /// <summary>
        /// Cleared while ucLager_AuswahlGeändert rebuilds the list so that clearing and adding rows
        /// does not recompute the outgoing quantity halfway through.
        /// </summary>
        private bool lvAuflistung_ItemChecked_Enabled = true;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="fap">FertigungsauftragPosition</param>
        public EinlagernRückgängigDialog(FertigungsauftragPosition fap)
            : base()
        {
            InitializeComponent();
            // Without a logged-in user the dialog keeps only its designer state: no paste entry,
            // no quantities and no entry records.
            if (Benutzerverwaltung.User.Current == null) return;

            this.miInsertFromClipboard = new MenuItem(Sprachtools.Translate("Einfügen"), new EventHandler(miInsertFromClipboard_Click));
            this.miInsertFromClipboard.Shortcut = Shortcut.ShiftIns;
            this.lvAuflistung.ContextMenu.MenuItems.Add(miInsertFromClipboard);
            this.lvAuflistung.ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
            this.miInsertFromClipboard.Visible = false;
            this.miInsertFromClipboard.Enabled = false;
            format = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;
            this.fap = fap;
            this.eezList = EntnahmeEinlagerungZuo.Bündeln(EntnahmeEinlagerungZuo.Load(fap));
            this.ucAuftrag.TextBoxWidth = 80;
            this.ucTechnologie.TextBoxWidth = 80;
            this.ucAuftrag.Fertigungsauftrag = fap.FEAuftrag;
            this.ucTechnologie.Technologie = fap.FEAuftrag.Technologie;

            // The main position's target quantity includes the additional quantity, so it is
            // subtracted here and shown separately; e.g. target 110 with additional 10 and surplus
            // 5 shows 100, 10 and 5.
            this.ucSollMenge.WertEinheit = this.ucAuftrag.Fertigungsauftrag.HauptPosition.SollMenge - this.ucAuftrag.Fertigungsauftrag.Zusatzmenge;
            this.ucZusatzMenge.WertEinheit = this.ucAuftrag.Fertigungsauftrag.Zusatzmenge;
            this.ucMehrMenge.WertEinheit = this.ucAuftrag.Fertigungsauftrag.Mehrmenge;
            
            this.ucBereitsEingelagerteMenge.WertEinheit = this.ucAuftrag.Fertigungsauftrag.HauptPosition.Eingelagert;

            // Total is target plus surplus, 115 in the example above, and it becomes the proposed
            // outgoing quantity when no tracking numbers are required.
            this.ucGesamtMenge.WertEinheit = this.ucAuftrag.Fertigungsauftrag.HauptPosition.SollMenge + this.ucAuftrag.Fertigungsauftrag.Mehrmenge;
            this.ucAuslagerungsmenge.MinValue = new decimal(0);

            // If any tracking number is required, the quantity field is read-only and follows the
            // checked rows through lvAuflistung_ItemChecked.
            if (fap.IstZeichnungsnummerpflichtig ||
                fap.IstChargennummerpflichtig ||
                fap.IstSeriennummerpflichtig)
            {
                this.ucAuslagerungsmenge.Protected = true;
            }
            else
            {
                // Without tracking numbers the list is hidden and disabled and the dialog shrunk,
                // so only the quantity field is used; ucLager_AuswahlGeändert replaces this value
                // with the stored quantity at the chosen location.
                this.ucAuslagerungsmenge.WertEinheit  = new WertEinheit(this.ucGesamtMenge.WertEinheit);
                Height = 224;
                this.lvAuflistung.Enabled = false;
                this.lvAuflistung.Visible = false;
            }

            ucLager.Lagerplatz = ucAuftrag.Fertigungsauftrag.HauptPosition.Lagerplatz;

            // Tells the list which columns hold text and which hold numbers; only the quantity
            // column is numeric.
            ZephirColumnTypes[] columnTypes = new ZephirColumnTypes[lvAuflistung.Columns.Count];
            columnTypes[chSeriennummer.Index] = ZephirColumnTypes.STRING;
            columnTypes[chChargennummer.Index] = ZephirColumnTypes.STRING;
            columnTypes[chZeichnungsnummer.Index] = ZephirColumnTypes.STRING;
            columnTypes[chMenge.Index] = ZephirColumnTypes.NUMBER;
            columnTypes[chPosition.Index] = ZephirColumnTypes.STRING;
            this.lvAuflistung.SetColumnTypes(columnTypes);
        }
        private void lvAuflistung_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Starts from zero in the total field's current unit and adds the quantity of every
            // checked row, so each check or uncheck recomputes the full sum; e.g. checked rows of
            // 2 and 3 give 5.
            if(lvAuflistung.Enabled && lvAuflistung_ItemChecked_Enabled)
            {
                ucAuslagerungsmenge.WertEinheit = new WertEinheit(ucGesamtMenge.WertEinheit.AktEinheit);
                foreach(ListViewItem item in lvAuflistung.Items)
                    if(item.Checked)
                        ucAuslagerungsmenge.WertEinheit +=  ((EntnahmeEinlagerungZuo)item.Tag).Menge;
            }
        }
        private void ucLager_AuswahlGeändert(object sender, EventArgs e)
        {
            // An empty selection falls back to the main position's location, so the filter below
            // always has a location ID to compare against.
            if (ucLager.Lagerplatz == null)
                ucLager.Lagerplatz = ucAuftrag.Fertigungsauftrag.HauptPosition.Lagerplatz;
            lvAuflistung_ItemChecked_Enabled = false;
            // Running sum of the stored quantity at the chosen location, starting from zero in the
            // base article's production unit.
            WertEinheit einheit = new WertEinheit(ucAuftrag.Fertigungsauftrag.Technologie.BasisArtikel.PPSEinheit);
            lvAuflistung.Items.Clear();
            foreach (EntnahmeEinlagerungZuo eez in eezList)
                if (eez.LagerPlatzID == ucLager.Lagerplatz.ID)
                    if (lvAuflistung.Enabled)
                    {
                        // With the list in use, only records with a positive quantity become rows
                        // and count toward the sum; with the list disabled, every record of the
                        // location is summed.
                        if (eez.Menge.Wert > 0)
                        {
                            ListViewItem item = new ListViewItem(new string[lvAuflistung.Columns.Count]);
                            item.SubItems[chSeriennummer.Index].Text = eez.Serial;
                            item.SubItems[chChargennummer.Index].Text = eez.Charge;
                            item.SubItems[chZeichnungsnummer.Index].Text = eez.Zeichnungsnummer;
                            item.SubItems[chMenge.Index].Text = eez.Menge.ToString(format);
                            item.Tag = eez;
                            lvAuflistung.Items.AddOptimiert(item);
                            einheit += eez.Menge;
                        }
                    }
                    else
                        einheit += eez.Menge;
                ucBereitsEingelagerteMenge.WertEinheit = einheit;

            // After a rebuild no row is checked, so with the list in use the outgoing quantity is
            // reset to zero; without it, the outgoing quantity must equal the full stored quantity
            // at the location.
            if(lvAuflistung.Enabled)
                {
                    lvAuflistung.Items.ShowAddedListViewItems();
                    this.ucAuslagerungsmenge.WertEinheit = new WertEinheit(this.ucAuftrag.Fertigungsauftrag.Technologie.BasisArtikel.PPSEinheit);
                    }
            //Auslagerung müssens atsächlich eingelagerten Bestand entsprechen
            else
                this.ucAuslagerungsmenge.WertEinheit = new WertEinheit(this.ucBereitsEingelagerteMenge.WertEinheit);
            lvAuflistung_ItemChecked_Enabled = true;
        }
        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            // The paste entry is offered only if the clipboard holds text and the list has rows to
            // match against.
            bool b = Clipboard.GetDataObject().GetDataPresent(DataFormats.Text) && lvAuflistung.Items.Count > 0;
            miInsertFromClipboard.Visible = b;
            miInsertFromClipboard.Enabled = b;
        }
        private void miInsertFromClipboard_Click(object sender, EventArgs e)
        {
            if (!miInsertFromClipboard.Enabled || lvAuflistung.Protected) return;
            if(Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
                {
                // Newlines separate rows and tabs separate columns, as in text copied from a
                // spreadsheet: each newline becomes ';', each tab ',' and each carriage return a
                // space that is trimmed later.
                string[] werte = Clipboard.GetDataObject().GetData(DataFormats.Text).ToString().Replace('\r',' ').Replace('\n',';').Replace('\t',',').Split(';');
                foreach(string wert in werte)
                    if(!string.IsNullOrEmpty(wert.Trim()))
                        {
                        // Keeps at most the first three non-empty columns of a row, trimmed and
                        // lower-cased for comparison.
                        string[] zeile = wert.Split(',');
                        List<string> spalten = new List<string>();
                        foreach(string s in zeile)
                            if(!string.IsNullOrEmpty(s.Trim()))
                                if(spalten.Count < 3)
                                    spalten.Add(s.Trim().ToLower());
                        if(spalten.Count > 0)
                            foreach(ListViewItem item in lvAuflistung.Items)
                                {
                                // An unchecked row is checked only if every pasted value equals
                                // its serial, batch or drawing number, ignoring case; e.g. a
                                // pasted row SN1 tab C7 checks the row with serial sn1 and batch
                                // c7. Rows already checked and rows without any number are left
                                // alone. Checking fires lvAuflistung_ItemChecked, which updates
                                // the quantity.
                                if(!item.Checked)
                                    {
                                    bool b = true;
                                    List<string> strings = new List<string>();
                                    if(!string.IsNullOrEmpty(item.SubItems[chSeriennummer.Index].Text)) strings.Add(item.SubItems[chSeriennummer.Index].Text.Trim().ToLower());
                                    if(!string.IsNullOrEmpty(item.SubItems[chChargennummer.Index].Text)) strings.Add(item.SubItems[chChargennummer.Index].Text.Trim().ToLower());
                                    if(!string.IsNullOrEmpty(item.SubItems[chZeichnungsnummer.Index].Text)) strings.Add(item.SubItems[chZeichnungsnummer.Index].Text.Trim().ToLower());
                                    if(strings.Count > 0)
                                        {
                                        foreach(string s in spalten)
                                            {
                                            bool enthalten = false;
                                            foreach(string str in strings)
                                                if(s==str) {enthalten=true; break; }
                                            if(!enthalten) {b = false; break; }
                                            }
                                        item.Checked = b;
                                        }
                                    }
                                }
                        }
                return;
                }
            // Reached only when the clipboard holds no text.
            ZephirEvents.Notification(Sprachtools.Translate("Die Zwischenablage enthält keinen Text."));
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Shift+Insert and Ctrl+V on the focused list run the same paste as the menu entry,
            // first refreshing its enabled state. Returning true stops the key from being
            // processed further.
            if(lvAuflistung.Focused && (keyData == (Keys.Insert | Keys.Shift) || keyData == (Keys.V | Keys.Control)))
                {
                ContextMenu_Popup(null, null);
                miInsertFromClipboard_Click(null, null);
                return true;
                }
            else    return base.ProcessCmdKey (ref msg, keyData);
        }
        /// <summary>
        /// Lagerplatz
        /// </summary>
        public LagerPlatz Lagerplatz { get { return ucLager.Lagerplatz; } }
        /// <summary>
        /// Menge
        /// </summary>
        public WertEinheit Menge { get { return ucAuslagerungsmenge.WertEinheit; } }
        /// <summary>
        /// EntnahmeEinlagerungZuos
        /// </summary>
        public List<EntnahmeEinlagerungZuo> EntnahmeEinlagerungZuos 
        { 
            // Returns the records behind the checked rows in list order; when the list is hidden
            // it has no rows, so the result is empty.
            get 
            {
                List<EntnahmeEinlagerungZuo> result = new List<EntnahmeEinlagerungZuo>();
                foreach (ListViewItem item in lvAuflistung.Items)
                    if (item.Checked)
                        result.Add((EntnahmeEinlagerungZuo)item.Tag);
                return result;
            }
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Checked only for OK and only if base handling did not already cancel; an outgoing
            // quantity above the stored one shows the maximum and keeps the dialog open.
            if (DialogResult == DialogResult.OK && !e.Cancel && ucAuslagerungsmenge.WertEinheit > ucBereitsEingelagerteMenge.WertEinheit)
            {
                MessageBox.Show(Sprachtools.Translate("Es können maximal {0} augelagert werden", new object[] { ucBereitsEingelagerteMenge.WertEinheit.ToString(format) }), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }
    }
}
