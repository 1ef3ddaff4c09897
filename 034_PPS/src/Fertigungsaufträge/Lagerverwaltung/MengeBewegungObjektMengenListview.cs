/*
 * An editable list view of storage assignment rows for one production order position, where the
 * user checks rows and edits each row's quantity in place. Init must run first: it records the
 * position, its order and the main position's stored amount, builds the columns and creates a
 * hidden unit-entry control plus the helper that keeps checked indices, colours and the last
 * edited row. Activating a row moves the editor over the quantity column. Validating the editor
 * checks the value against the row's own quantity and against the stored amount minus the other
 * rows' quantities. A valid value is written back to the row, the row is checked and MengeGeändert
 * is raised. Pasted clipboard text checks rows whose serial, batch or drawing-number texts match.
 * BewegungsMengeRueckgaengigHelper holds one candidate value with its two limits and returns the
 * first violated rule as a message.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Artikel.Lagerverwaltung;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
    public class MengeBewegungObjektMengenListview : WindowsControlLibrary.SpecialControls.EditableListView
    {
        #region - EventHandler

        /// <summary>
        /// EventHandler für die EntnahmeMenge
        /// Informiert die GUI über Änderungen bei der EntnahmeMenge
        /// </summary>
        public event EventHandler MengeGeändert;

        #endregion

        #region - Properties

        /// <summary>
        /// The mode has an effect only when it is Mengerückgabe. In that mode LoadColumns4ER
        /// attaches a TempObjekt to each row, and MengeValidieren shows warnings and rejects
        /// values. In every other mode rows get no TempObjekt and every value passes.
        /// </summary>
        public MengeRuckgaengigObjektModus ListViewVerwendungModus
        {
            set { verwendung = value; }
            get { return verwendung; }
        }

        /// <summary>
        /// Das zurzeit ausgewählte EntnahmeEinlagerungsZuo, welches hinzugefügt wird.
        /// </summary>
        public EntnahmeEinlagerungZuo AktuellesEEZ
        {
            // Each assignment also appends the value to allEEz, so setting the same object twice
            // stores it twice. LoadColumns4ER tags the quantity cell with this value, not with its
            // own EEZ argument, so it has to hold the row's assignment before that call.
            set
            {
                akteez = value;
                allEEz.Add(akteez);
            }
        }

        /// <summary>
        /// Set to true when the last editor validation rejected the value or threw, and to false
        /// after a successful one. It starts as false.
        /// </summary>
        public bool IsInvalidOperation
        {
            get { return operationInvalid; }
        }

        /// <summary>
        /// Maps each saved checked index to the assignment tagged on that row's quantity cell. Rows
        /// without an assignment are left out. A duplicate index in the saved list makes Add throw.
        /// Before Init, MeBeHelper is null and this getter throws.
        /// </summary>
        public Dictionary<int, EntnahmeEinlagerungZuo> DicUsedEntnahmeEinlagerungZuos
        {
            get
            {
                Dictionary<int, EntnahmeEinlagerungZuo> retVal = new Dictionary<int, EntnahmeEinlagerungZuo>();
                // These are the indices handed over through SaveCheckedIndexes, not the rows' live
                // Checked state.
                List<int> checkedIndecies = MeBeHelper.ListIndexCheckedItems;

                foreach (ListViewItem item in Items)
                {
                    foreach (int i in checkedIndecies)
                    {
                        if (item.Index == i)
                        {
                            EntnahmeEinlagerungZuo EEZ = GetEntnahmeEinlagerungZuoAusItem(item);
                            if (EEZ != null)
                                retVal.Add(i, EEZ);
                        }
                    }
                }

                return retVal;
            }
        }

        /// <summary>
        /// AktuelleFA
        /// </summary>
        public Fertigungsauftrag AktuelleFA
        {
            set { aktfa = value; }
            get { return aktfa; }
        }


        /// <summary>
        /// AktuelleFAP
        /// </summary>
        public FertigungsauftragPosition AktuelleFAP
        {
            set { aktfap = value; }
        }

        #endregion

        #region - Felder


        /// <summary>
        /// Headers in the order EinlagerungRuckgaengigColumns supplies them. GetMengeColumHeader
        /// treats the element at position 4 as the quantity column.
        /// </summary>
        private List<ColumnHeader> listColumnsHeaders;

        private ZephirColumnTypes[] cols;

        private List<EntnahmeEinlagerungZuo> allEEz = new List<EntnahmeEinlagerungZuo>();

        private EinlagerungRuckgaengigColumns erColumns;

        private Fertigungsauftrag aktfa;

        private FertigungsauftragPosition aktfap;

        /// <summary>
        /// The in-place editor for the quantity cell. It is created hidden and is shown only by
        /// OnItemActivate.
        /// </summary>
        private EinheitenControl ecBewegungsmenge;

        /// <summary>
        /// The main position's stored amount, taken in Init. It is the base for the total upper
        /// limit in CalculateMaximumTotalValuePossibleToAuslagern.
        /// </summary>
        private WertEinheit bereitsMenge;

        /// <summary>
        /// Holds the saved checked indices, the last edited row index, the edit and check colours
        /// and whether editing is enabled. It stays null until Init runs.
        /// </summary>
        MengeBewegunsgHelper MeBeHelper;

        private bool operationInvalid;

        private EntnahmeEinlagerungZuo akteez;

        private MengeRuckgaengigObjektModus verwendung;

        private string messages;

        private MenuItem miInsertFromClipboard;

        private MenuItem miTrennLinien = new MenuItem("-");

        private MenuItem miAlleMarkieren;

        private MenuItem miMarkierungUmkehren;

        private System.ComponentModel.IContainer components;

        #endregion

        #region - Konstruktoren / Destruktor

        public MengeBewegungObjektMengenListview()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adding the control to the container means the control is disposed when the container is
        /// disposed.
        /// </summary>
        public MengeBewegungObjektMengenListview(IContainer container)
            : base()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            container.Add(this);
            InitializeComponent();
        }

        #endregion

        #region - Methoden

        /// <summary>
        /// Returns without doing anything when there is no current user, which leaves the columns,
        /// the editor and the helper null for every later call. fap, its FEAuftrag and that order's
        /// HauptPosition must be non-null. A second call would add the columns and another editor
        /// again.
        /// </summary>
        public void Init(MengeRuckgaengigObjektModus verwendung, FertigungsauftragPosition fap)
        {
            if (User.Current == null)
                return;

            AktuelleFAP = fap;
            AktuelleFA = fap.FEAuftrag;

            // The new instance is replaced on the next line, so bereitsMenge ends up as whatever
            // Eingelagert returns.
            bereitsMenge = new WertEinheit();
            bereitsMenge = AktuelleFA.HauptPosition.Eingelagert;

            SpaltenFestlegen();

            InitializeBewegungsmenge();
        }

        /// <summary>
        /// Column headers must be added before the column types are applied and SetListViewColumns
        /// runs. Checkboxes are switched on last.
        /// </summary>
        private void SpaltenFestlegen()
        {
            erColumns = new EinlagerungRuckgaengigColumns();
            listColumnsHeaders = erColumns.ListColumnHeaders;

            foreach (ColumnHeader ch in listColumnsHeaders)
            {
                Columns.Add(ch);
            }

            erColumns.GetZephirColumnTypes(out cols);
            SetColumnTypes(cols);
            SetListViewColumns();

            CheckBoxes = true;
        }

        /// <summary>
        /// Hooks the editor's Validating, Validated and KeyDown events and the list's scroll event,
        /// so that editing commits on focus loss, commits on the save key and follows scrolling.
        /// </summary>
        private void InitializeBewegungsmenge()
        {
            ecBewegungsmenge = new EinheitenControl();
            ecBewegungsmenge.ShowBerechnenButton = false;
            ecBewegungsmenge.Hide();
            Controls.Add(ecBewegungsmenge);
            ecBewegungsmenge.Validating += new CancelEventHandler(ecBewegungsmenge_Validating);
            ecBewegungsmenge.Validated += new EventHandler(ecBewegungsmenge_Validated);
            ecBewegungsmenge.KeyDown += new KeyEventHandler(ecBewegungsmenge_KeyDown);
            IsScrolled += new ZephirListView.ScrollEventHandler(ecBewegungsmengeListView_IsScrolled);

            MeBeHelper = new MengeBewegunsgHelper();
        }

        /// <summary>
        /// Requires ContextMenu to be assigned already. The paste item stays hidden and disabled
        /// until ContextMenu_Popup finds text on the clipboard.
        /// </summary>
        public void InitializeContextMenuInListView()
        {
            miInsertFromClipboard = new MenuItem(Sprachtools.Translate("Einfügen"), new EventHandler(miInsertFromClipboard_Click));
            miInsertFromClipboard.Shortcut = Shortcut.ShiftIns;
            ContextMenu.MenuItems.Add(miInsertFromClipboard);

            ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
            miInsertFromClipboard.Visible = false;
            miInsertFromClipboard.Enabled = false;
        }

        public void ecBewegungsmengeListView_IsScrolled(object sender, EventArgs e)
        {
            UpdateEinheitenControlLocation();
        }

        /// <summary>
        /// Removing a handler through a new delegate works because delegates with the same target
        /// and method compare equal.
        /// </summary>
        public void DisableValidating()
        {
            ecBewegungsmenge.Validating -= new CancelEventHandler(ecBewegungsmenge_Validating);
            ecBewegungsmenge.Validated -= new EventHandler(ecBewegungsmenge_Validated);
        }

        /// <summary>
        /// The handlers are added without any check, so calling this twice without
        /// DisableValidating in between makes validation run twice per event.
        /// </summary>
        public void EnableValidating()
        {
            ecBewegungsmenge.Validating += new CancelEventHandler(ecBewegungsmenge_Validating);
            ecBewegungsmenge.Validated += new EventHandler(ecBewegungsmenge_Validated);
        }

        /// <summary>
        /// Returns lvi unchanged and without adding it when no position is set or EEZ is null. lvi
        /// must already hold a sub item for every column index, otherwise the indexer throws. The
        /// quantity cell shows the formatted number, a space and the current unit, and gets the
        /// edit colour.
        /// </summary>
        public ListViewItem LoadColumns4ER(ListViewItem lvi, EntnahmeEinlagerungZuo EEZ)
        {
            if (aktfap == null || EEZ == null)
                return lvi;

            lvi.UseItemStyleForSubItems = false;

            #region Indexfelder befüllen
            TempObjekt tmp;

            ValidateVerwendugModus(EEZ, out tmp);

            foreach (ColumnHeader ch in listColumnsHeaders)
            {
                switch (CompareIndexColumHeaders(ch.Index))
                {
                    case 1:
                        lvi.SubItems[ch.Index].Text = EEZ.Serial;
                        break;
                    case 2:
                        lvi.SubItems[ch.Index].Text = EEZ.Charge;
                        break;
                    case 3:
                        lvi.SubItems[ch.Index].Text = EEZ.Zeichnungsnummer;
                        break;
                    case 4:
                        lvi.SubItems[ch.Index].Text =
                            WindowsControlLibrary.Misc.Format.NKSMinAnzeige(EEZ.Menge) + " " + EEZ.Menge.AktEinheit.ToString();
                        lvi.SubItems[ch.Index].BackColor = MeBeHelper.GetEditColor;
                        lvi.SubItems[ch.Index].Tag = akteez;
                        break;
                    default:
                        break;
                }
            }
            #endregion

            // The row tag is null except in Mengerückgabe mode. ItemIstTempObjekt relies on this
            // tag.
            lvi.Tag = tmp;
            Items.AddOptimiert(lvi);

            return lvi;
        }

        /// <summary>
        /// Maps a column index to a code by header name: 1 is serial, 2 is batch, 3 is drawing
        /// number and 4 is quantity. Any other column gives -1, which falls through to the default
        /// branch in LoadColumns4ER.
        /// </summary>
        private short CompareIndexColumHeaders(int index)
        {
            if (index == erColumns.HeaderIndex["chSerienNummer"])
                return 1;
            else if (index == erColumns.HeaderIndex["chChargenNummer"])
                return 2;
            else if (index == erColumns.HeaderIndex["chZeichnungsNummer"])
                return 3;
            else if (index == erColumns.HeaderIndex["chMenge"])
                return 4;
            else
                return -1;
        }

        /// <summary>
        /// Ignores lvi. Returns the index of the chMenge column when it is among the headers,
        /// otherwise -1.
        /// </summary>
        public int GetTaggedZUOlviIndex(ListViewItem lvi)
        {
            foreach (ColumnHeader ch in listColumnsHeaders)
            {
                if (ch.Index == erColumns.HeaderIndex["chMenge"])
                    return ch.Index;
            }

            return -1;
        }

        /// <summary>
        /// The editor's x position is the sum of the widths of the columns shown before the
        /// quantity column, in display order, minus the horizontal scroll offset. For example,
        /// widths 80 and 120 with an offset of 30 give 170. The y position is the top of the first
        /// selected row. If the quantity column is never met, all widths are summed.
        /// </summary>
        private void UpdateEinheitenControlLocation()
        {
            if ((MeBeHelper == null) || !MeBeHelper.TextBoxIsEnabled || (SelectedItems.Count == 0))
                return;

            int combinedWidth = 0;
            int height = 0;

            int[] columnOrder = GetColumnOrder();

            for (int i = 0; i < Columns.Count; i++)
            {
                if (Columns[columnOrder[i]] == GetMengeColumHeader())
                    break;

                combinedWidth += Columns[columnOrder[i]].Width;
            }

            combinedWidth -= ScrollBarOffsetX();
            height = SelectedItems[0].Bounds.Y;

            ecBewegungsmenge.Location = new Point(combinedWidth, height);
            // The quantity column is resized to the editor's width, not the other way round.
            GetMengeColumHeader().Width = ecBewegungsmenge.Width;

            ecBewegungsmenge.Height = ItemHeight;
        }

        /// <summary>
        /// Gives a TempObjekt that wraps the assignment's quantity only in Mengerückgabe mode, and
        /// null in every other mode.
        /// </summary>
        private void ValidateVerwendugModus(EntnahmeEinlagerungZuo EEZ, out TempObjekt tmp)
        {
            if (ListViewVerwendungModus == MengeRuckgaengigObjektModus.Mengeentnahme)
            {
                tmp = null;
            }
            else if (ListViewVerwendungModus == MengeRuckgaengigObjektModus.Mengerückgabe)
            {
                tmp = new TempObjekt(EEZ.Menge);
            }
            else
            {
                tmp = null;
            }
        }

        private bool ItemAusgewählt()
        {
            return (SelectedItems.Count > 0) || (SelectedIndices.Count > 0);
        }

        /// <summary>
        /// Hands the list to the helper. DicUsedEntnahmeEinlagerungZuos and
        /// updateListViewCheckedItems read it back from there.
        /// </summary>
        public void SaveCheckedIndexes(List<int> lci)
        {
            MeBeHelper.ListIndexCheckedItems = lci;
        }

        /// <summary>
        /// Every return path gives false, so the Validating handler never cancels. Failure is shown
        /// instead through operationInvalid, by refocusing the editor, or by an exception. Nothing
        /// happens unless editing is enabled, a last row index is set and within Items, and a row
        /// is selected.
        /// </summary>
        private bool ecBewegungsmengeValidieren()
        {
            if (!MeBeHelper.TextBoxIsEnabled || MeBeHelper.LastIndexIsInitValue || (MeBeHelper.GetLastSelectedIndex >= Items.Count) || !ItemAusgewählt())
                return false;

            ListViewItem item = Items[MeBeHelper.GetLastSelectedIndex];

            if (!ItemIstEntnahmeEinlagerungZuordnungPosition((item)))
                return false;

            if (aktfap == null || aktfa == null)
                return false;

            // The value is not accepted unless the order's main position has a storage place.
            if (aktfa.HauptPosition.Lagerplatz == null)
                return false;

            // The helper gets the row tag, which is a TempObjekt in return mode or otherwise null.
            // The helper's constructor keeps only a non-null object.
            BewegungsMengeRueckgaengigHelper rueckgabeHelper = new BewegungsMengeRueckgaengigHelper(item.Tag);
            // The total limit is bereitsMenge minus the quantities of all other rows that have an
            // assignment. For example, 10 stored with other rows at 3 and 2 gives 5. The row limit
            // is the row's own current quantity, or an empty value when the row has no assignment.
            WertEinheit maxTotalMenge = CalculateMaximumTotalValuePossibleToAuslagern(Items.Count, MeBeHelper.GetLastSelectedIndex); ;

            rueckgabeHelper.MaximumAktMenge = CalculateMaximumAktValueToAuslagern(Items.Count, MeBeHelper.GetLastSelectedIndex);
            rueckgabeHelper.SelectedMenge = ecBewegungsmenge.WertEinheit;
            rueckgabeHelper.MaximumTotalMenge = maxTotalMenge;

            try
            {
                if (MengeValidieren(rueckgabeHelper))
                {
                    EntnahmeEinlagerungZuo EEZ = GetEntnahmeEinlagerungZuoAusItem(item);

                    // A row without an assignment accepts only a value of zero or less. A positive
                    // value returns here without writing anything and leaves the editor open.
                    if (EEZ == null) //if null stelle sicher, dass die Menge zu wenig ist
                    {
                        if (rueckgabeHelper.SelectedMenge.Wert > 0)
                            return false;
                    }
                    else
                        EEZ.Menge = ecBewegungsmenge.WertEinheit;

                    // Writes the assignment, or null, back to the quantity cell's tag. The text
                    // uses the "n" format with the configured number of decimals, for example "n2"
                    // when MengenAngabenNKS_PPS is 2.
                    Items[MeBeHelper.GetLastSelectedIndex].SubItems[(int)(GetMengeColumHeader().Index)].Tag = EEZ;
                    Items[MeBeHelper.GetLastSelectedIndex].SubItems[(int)(GetMengeColumHeader().Index)].Text =
                        rueckgabeHelper.SelectedMenge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());

                    ecBewegungsmenge.Hide();
                    Refresh();
                    Items[MeBeHelper.GetLastSelectedIndex].Selected = true;

                    // A positive quantity gets the check colour and zero gets the edit colour. The
                    // row is then checked whatever the quantity is.
                    CheckItem(item, (rueckgabeHelper.SelectedMenge.Wert > 0));
                    ((Control)this).Focus();

                    if (!item.Checked) // wenn der Item gar nicht gecheckt ist , ..
                        item.Checked = true; // den Item immer checken sonst überschreibt das was im der EEZuordnung steht.

                    // Raised with null event arguments, so handlers must not read them.
                    if (MengeGeändert != null)
                        MengeGeändert(this, null);

                    operationInvalid = false;

                    return false;
                }
                else
                {
                    // The rejected value stays in the editor and the editor takes the focus back,
                    // so the user can correct it in place.
                    item.SubItems[GetMengeColumHeader().Index].BackColor = MeBeHelper.GetEditColor;

                    ecBewegungsmenge.WertEinheit = rueckgabeHelper.SelectedMenge;

                    ecBewegungsmenge.Focus();
                    operationInvalid = true;
                    return false;
                }
            }
            catch (ZephirIllegalOperationException ex)
            {
                if (rueckgabeHelper.SelectedMenge != null)
                    ecBewegungsmenge.WertEinheit = rueckgabeHelper.SelectedMenge;

                ecBewegungsmenge.Focus();
                operationInvalid = true;

                // The new message joins a translated prefix with the caught exception's full text.
                // The original exception is not passed on as the inner exception.
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Unerlaubter Vorgang :\n\n") + (ex));
            }
            catch (ApplicationException ex)
            {
                operationInvalid = true;
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Fehler:\n\n") + (ex));
            }
        }

        /// <summary>
        /// Resizing a column moves the editor and commits the value it is holding.
        /// </summary>
        protected override void OnHeaderTracking()
        {
            base.OnHeaderTracking();
            UpdateEinheitenControlLocation();
            ecBewegungsmenge.ValidateAndAcceptChanges();
        }

        protected override void OnColumnOrderChanged()
        {
            base.OnColumnOrderChanged();
            UpdateEinheitenControlLocation();
        }

        /// <summary>
        /// Summiert die in den anderen Zuordnungen angegebenen Mengen und ermittelt, was eigentlich noch ausgelagert werden 
        /// muss
        /// </summary>
        /// <param name="numberOfItems">Anzahl der Zuordnungen</param>
        /// <param name="currentIndex">Index des Items</param>
        /// <returns>Die zu ersetzende Menge</returns>
        private WertEinheit CalculateMaximumTotalValuePossibleToAuslagern(int numberOfItems, int currentIndex)
        {
            WertEinheit summenMenge = new WertEinheit();

            for (int i = 0; i < numberOfItems; i++)
            {
                if (i != currentIndex)
                {
                    EntnahmeEinlagerungZuo eez = GetEntnahmeEinlagerungZuoAusItem(Items[i]);
                    if (eez != null)
                        summenMenge += eez.Menge;
                }
            }

            return bereitsMenge - summenMenge;
        }

        /// <summary>
        /// The loop visits every row, but only the row at currentIndex affects the result. It
        /// returns an empty value when that row has no assignment.
        /// </summary>
        private WertEinheit CalculateMaximumAktValueToAuslagern(int numberOfItems, int currentIndex)
        {
            WertEinheit Aktmenge = new WertEinheit();

            for (int i = 0; i < numberOfItems; i++)
            {
                if (i == currentIndex)
                {
                    EntnahmeEinlagerungZuo eez = GetEntnahmeEinlagerungZuoAusItem(Items[i]);
                    if (eez != null)
                        Aktmenge = eez.Menge;
                }
            }

            return Aktmenge;
        }
        /// <summary>
        /// A non-empty message rejects the value and shows a warning box only in Mengerückgabe
        /// mode. In every other mode this returns true even when a limit is exceeded.
        /// </summary>
        public bool MengeValidieren(BewegungsMengeRueckgaengigHelper rueckgabeHelper)            
        {
            string message = rueckgabeHelper.MengeValidieren();

            if (verwendung == MengeRuckgaengigObjektModus.Mengerückgabe && !string.IsNullOrEmpty(message))
            {
                MessageBox.Show(this.FindForm(), message, Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        private void CheckItem(ListViewItem item, bool farbe)
        {
            if (item != null)
            {
                item.SubItems[GetMengeColumHeader().Index].BackColor = farbe ? MeBeHelper.GetCheckColor : MeBeHelper.GetEditColor;
            }
        }

        /// <summary>
        /// Shift+Insert is handled only while the list has focus, but Ctrl+V is handled regardless.
        /// Returning true stops base processing. Both keys need InitializeContextMenuInListView to
        /// have run, since the handler reads miInsertFromClipboard. They have an effect only after
        /// a popup has enabled that item.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((Focused && (keyData == (Keys.Shift | Keys.Insert))) || keyData == (Keys.V | Keys.Control))
            {
                //Paste
                miInsertFromClipboard_Click(null, null);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            // The paste item is offered only when the clipboard holds text and the list has at
            // least one row.
            bool clipboardContainsText = Clipboard.GetDataObject().GetDataPresent(DataFormats.Text) && (Items.Count > 0);
            miInsertFromClipboard.Visible = clipboardContainsText;
            miInsertFromClipboard.Enabled = clipboardContainsText;
        }

        private void miInsertFromClipboard_Click(object sender, EventArgs e)
        {
            if (!miInsertFromClipboard.Enabled || Protected)
                return;

            if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
            {
                // Carriage returns become spaces, line feeds become row separators and tabs become
                // field separators. Commas already in the text therefore also separate fields.
                string[] lines = Clipboard.GetDataObject().GetData(DataFormats.Text).ToString().Replace('\r', ' ').Replace('\n', ';').Replace('\t', ',').Split(';');
                foreach (string line in lines)
                {
                    if (line.Trim() == "")
                        continue;

                    string[] criteria = line.Split(',');
                    List<string> lsCriteria = new List<string>();

                    foreach (string crit in criteria)
                    {
                        // At most the first three non-empty fields of a line are kept, trimmed and
                        // lower-cased.
                        if (!string.IsNullOrEmpty(crit) && (lsCriteria.Count < 3))
                            lsCriteria.Add(crit.Trim().ToLower());
                    }

                    if (lsCriteria.Count > 0)
                    {
                        // Only unchecked rows are examined, so pasting never unchecks a row. A row
                        // is checked when every criterion equals one of its sub item texts at
                        // positions 1 to 3, compared without case. For example, the pasted line
                        // "S12<tab>C7" checks a row with serial "S12" and batch "C7", but not a
                        // row that has only "S12". These fixed positions do not use the
                        // HeaderIndex lookup.
                        foreach (ListViewItem item in Items)
                        {
                            if (!item.Checked)
                            {
                                bool check = true;
                                List<string> lsItemInfo = new List<string>();

                                if (!string.IsNullOrEmpty(item.SubItems[1].Text))
                                    lsItemInfo.Add(item.SubItems[1].Text.Trim().ToLower());
                                if (!string.IsNullOrEmpty(item.SubItems[2].Text))
                                    lsItemInfo.Add(item.SubItems[2].Text.Trim().ToLower());
                                if (!string.IsNullOrEmpty(item.SubItems[3].Text))
                                    lsItemInfo.Add(item.SubItems[3].Text.Trim().ToLower());

                                // A row whose three texts are all empty is skipped.
                                if (lsItemInfo.Count != 0)
                                {
                                    foreach (string crit in lsCriteria)
                                    {
                                        bool found = false;

                                        foreach (string itemInfo in lsItemInfo)
                                        {
                                            if (crit == itemInfo)
                                            {
                                                found = true;
                                                break;
                                            }
                                        }
                                        if (!found)
                                        {
                                            check = false;
                                            break;
                                        }
                                    }

                                    item.Checked = check;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                ZephirEvents.Notification(Sprachtools.Translate("Die Zwischenablage enthält keinen Text."));

            }
        }

        /// <summary>
        /// The dialog has a step of 1, starts at 0 and has no cancel button.
        /// </summary>
        private ProgressDialog3 InitProgressDialog()
        {
            ProgressDialog3 pd = new ProgressDialog3();

            pd.LostFocus += new EventHandler(pd_lostfocus);

            pd.AutoSize = true;
            pd.SetStep(1);
            pd.SetValue(0);
            pd.ShowCancelButton = false;
            return pd;
        }

        /// <summary>
        /// When the dialog loses focus and at least one open form is top-level, the dialog takes
        /// the focus back. The loop stops at the first top-level form.
        /// </summary>
        private void pd_lostfocus(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.TopLevel == true)
                {
                    if (sender is ProgressDialog3) ((ProgressDialog3)sender).Focus();
                    break;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Does nothing for protected lists, when editing is disabled, or when the selected row has
        /// neither an assignment nor a TempObjekt.
        /// </summary>
        protected override void OnItemActivate(EventArgs e)
        {
            base.OnItemActivate(e);

            if (!ItemAusgewählt() || Protected || !MeBeHelper.TextBoxIsEnabled)
                return;
            else if (!ItemIstEntnahmeEinlagerungZuordnungPosition(SelectedItems[0]))
                return;

            // The checked state is rebuilt from the saved indices before the editor opens.
            updateListViewCheckedItems();
            Controls.Add(ecBewegungsmenge);
            UpdateEinheitenControlLocation();

            // The index saved here is the row that ecBewegungsmengeValidieren later writes to,
            // even if the selection changes in between.
            MeBeHelper.SetLastSelectedIndex = SelectedIndices[0];
            ecBewegungsmenge.Show();
            // A return row that has only a TempObjekt starts editing at an empty value.
            ecBewegungsmenge.WertEinheit = (WertEinheit)GetAusgewählteEntnahmemenge();
            ecBewegungsmenge.Focus();
        }

        /// <summary>
        /// Unchecks every row, then checks each saved index. A saved index at or beyond Items.Count
        /// throws.
        /// </summary>
        private void updateListViewCheckedItems()
        {
            foreach (ListViewItem item in Items)
                item.Checked = false;

            for (int i = 0; i < MeBeHelper.ListIndexCheckedItems.Count; i++)
            {
                int index = (int)MeBeHelper.ListIndexCheckedItems[i];

                Items[index].Checked = true;
            }
        }

        private WertEinheit GetAusgewählteEntnahmemenge()
        {
            if (!ItemAusgewählt())
                return null;

            ListViewItem item = SelectedItems[0];

            if (!ItemIstEntnahmeEinlagerungZuordnungPosition(item))
                return null;

            EntnahmeEinlagerungZuo EEZ = GetEntnahmeEinlagerungZuoAusItem(item);

            if (EEZ == null)
                return new WertEinheit();

            return EEZ.Menge;
        }

        /// <summary>
        /// The assignment is kept in the quantity cell's tag, not in the row tag, which holds the
        /// TempObjekt.
        /// </summary>
        private EntnahmeEinlagerungZuo GetEntnahmeEinlagerungZuoAusItem(ListViewItem item)
        {
            if (item == null || !ItemIstEntnahmeEinlagerungZuordnung(item))
                return null;

            EntnahmeEinlagerungZuo eez = (EntnahmeEinlagerungZuo)item.SubItems[GetMengeColumHeader().Index].Tag;

            return eez;
        }

        public bool ItemIstTempObjekt(ListViewItem item)
        {
            if (item == null)
                return false;

            return (item.Tag is TempObjekt);
        }

        /// <summary>
        /// Uses the fixed position 4, so the header list must have at least five entries with the
        /// quantity column fifth.
        /// </summary>
        private ColumnHeader GetMengeColumHeader()
        {
            return listColumnsHeaders[4];
        }

        private bool ItemIstEntnahmeEinlagerungZuordnung(ListViewItem item)
        {
            if (item == null || GetMengeColumHeader() == null)
                return false;
            else
                return (item.SubItems[listColumnsHeaders[4].Index].Tag is EntnahmeEinlagerungZuo);
        }

        /// <summary>
        /// A row can be edited when it carries an assignment, a TempObjekt, or both.
        /// </summary>
        private bool ItemIstEntnahmeEinlagerungZuordnungPosition(ListViewItem item)
        {
            return (ItemIstEntnahmeEinlagerungZuordnung(item) || ItemIstTempObjekt(item));
        }

        private void ecBewegungsmenge_Validated(object sender, EventArgs e)
        {
            ecBewegungsmenge.Visible = false;
        }

        private void ecBewegungsmenge_Validating(object sender, CancelEventArgs e)
        {
            // ecBewegungsmengeValidieren always returns false, so focus may leave the editor and
            // Validated then hides it.
            e.Cancel = ecBewegungsmengeValidieren();
        }

        private void ecBewegungsmenge_KeyDown(object sender, KeyEventArgs args)
        {
            // The save key commits the value without the editor losing focus. The result is
            // ignored, and an exception from validation is not caught here.
            if (args.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.SaveEntity))
            {
                ecBewegungsmengeValidieren();
            }
        }
        #endregion

        #region - Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here. The editor is a child control of the
            // list.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }



    #region - BewegungsMengeRueckgaengigHelper
    /// <summary>
    /// Holds one candidate value with the row limit and the total limit, and reports the first rule
    /// the candidate breaks.
    /// </summary>
    public class BewegungsMengeRueckgaengigHelper
    {
        #region - Methoden
        /// <summary>
        /// All three values start as new empty instances until the caller assigns them.
        /// </summary>
        public BewegungsMengeRueckgaengigHelper(object Rueckgabeobjekt)
        {
            if (Rueckgabeobjekt != null)
            {
                rueckgabeobjekt = Rueckgabeobjekt;
                akteez = null;
            }

            maximumTotalMenge = new WertEinheit();
            maximumAktMenge= new WertEinheit();
            ruckgabeMengeCandidate = new WertEinheit();
        }

        /// <summary>
        /// The rules are checked in this order: below zero, above the row limit, above the total
        /// limit. Only the first failing rule gives a message, and an empty string means the value
        /// is accepted. For example, a candidate of 6 with a row limit of 8 and a total limit of 5
        /// gives the total-limit message containing 5.
        /// </summary>
        public string MengeValidieren()
        {
            string message = string.Empty;

            WertEinheit we = ruckgabeMengeCandidate;

            if (we.Wert < 0)
                message = Sprachtools.Translate("Die Rückgabemenge darf nicht kleiner sein als {0}.", 0);
            else if (we > MaximumAktMenge)
                message = Sprachtools.Translate("Die Rückgabemenge darf nicht größer sein als {0}.", MaximumAktMenge);
            else if (we > maximumTotalMenge)
                message = Sprachtools.Translate("Die Rückgabemenge darf nicht größer sein als {0}.", maximumTotalMenge);

            return message;
        }

            #endregion
            #region - Member
            private object rueckgabeobjekt;

        private EntnahmeEinlagerungZuo akteez;

        private WertEinheit ruckgabeMengeCandidate;

        private WertEinheit maximumTotalMenge;
        private WertEinheit maximumAktMenge;
        #endregion
        #region - Properties
        public WertEinheit SelectedMenge
        {
            set { ruckgabeMengeCandidate = value; }
            get
            {
                return ruckgabeMengeCandidate;
            }
        }

        public WertEinheit MaximumAktMenge
        {
            set { maximumAktMenge = value; }
            get
            {
                return maximumAktMenge;
            }
        }

        /// <summary>
        /// The total limit has no getter. MengeValidieren reads the field directly.
        /// </summary>
        public WertEinheit MaximumTotalMenge
        {
            set { maximumTotalMenge = value; }
        }

        #endregion
    }
    #endregion
}
