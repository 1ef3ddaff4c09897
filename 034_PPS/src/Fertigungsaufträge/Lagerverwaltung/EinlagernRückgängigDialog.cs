/*
 * Reverses a stock-in for one production order position: the constructor loads and bundles the
 * position's stock movement records and shows the order's quantities. It then picks one of two
 * modes. If the position needs serial, batch or drawing numbers, the records at the selected
 * storage location appear as checkable rows, and the quantity to take out is the sum of the
 * checked rows. Otherwise the list is hidden and the quantity is typed in directly. Changing the
 * storage location rebuilds the rows and the stored-quantity figure, and pasted text can check
 * matching rows. Closing with OK is refused while the quantity exceeds the stored quantity;
 * afterwards the caller reads Lagerplatz, Menge and EntnahmeEinlagerungZuos.
 */
using WindowsControlLibrary;
using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.ZephirEinrichtung;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Misc;
using PPS.Planung.Technologien;
using System.Collections.Generic;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
    public class EinlagernRückgängigDialog : ZephirDialog
    {
        #region Felder

        /// <summary>
        /// Paste entry added to the list's existing context menu; its visibility and Enabled state
        /// are reset by ContextMenu_Popup each time the menu opens.
        /// </summary>
        private MenuItem miInsertFromClipboard;

        private FertigungsauftragPosition fap = null;
        /// <summary>
        /// Bundled records for the whole position, loaded once in the constructor and filtered by
        /// storage location in ucLager_AuswahlGeändert.
        /// </summary>
        private List<EntnahmeEinlagerungZuo> eezList;

        #endregion

        #region Initialisierung
        public EinlagernRückgängigDialog (FertigungsauftragPosition fap)
        {
			InitializeComponent();
            // Without a current user, construction stops right after InitializeComponent, so no
            // menu item is added and fap and eezList keep their defaults.
            if (User.Current == null) return;
            this.miInsertFromClipboard = new MenuItem(Sprachtools.Translate("Einfügen"), new EventHandler(miInsertFromClipboard_Click));
            this.miInsertFromClipboard.Shortcut = Shortcut.ShiftIns;
            this.lvAuflistung.ContextMenu.MenuItems.Add(miInsertFromClipboard);
            this.lvAuflistung.ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
            // Starts hidden and disabled, so the paste entry stays unusable until the menu has
            // been opened with text on the clipboard.
            this.miInsertFromClipboard.Visible = false;
            this.miInsertFromClipboard.Enabled = false;

            // Builds a standard numeric format from the configured number of decimals, e.g. 3
            // decimals gives "n3", which shows 1234.5 as 1,234.500 in an English culture.
            format = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;

            this.fap = fap;
            // Records are bundled right after loading; the dialog only ever works on the bundled
            // list.
            eezList = EntnahmeEinlagerungZuo.Bündeln(EntnahmeEinlagerungZuo.Load(fap));

			this.ucAuftrag.TextBoxWidth = 80;
			this.ucTechnologie.TextBoxWidth = 80;

			this.ucAuftrag.Fertigungsauftrag = fap.FEAuftrag;
			this.ucTechnologie.Technologie = fap.FEAuftrag.Technologie;

			// The displayed target quantity excludes the additional quantity, e.g. main position
			// SollMenge 110 with Zusatzmenge 10 shows 100.
			this.ucSollMenge.WertEinheit = this.ucAuftrag.Fertigungsauftrag.HauptPosition.SollMenge - this.ucAuftrag.Fertigungsauftrag.Zusatzmenge;

			this.ucZusatzMenge.WertEinheit = this.ucAuftrag.Fertigungsauftrag.Zusatzmenge;
			this.ucMehrMenge.WertEinheit = this.ucAuftrag.Fertigungsauftrag.Mehrmenge;
			this.ucBereitsEingelagerteMenge.WertEinheit = this.ucAuftrag.Fertigungsauftrag.HauptPosition.Eingelagert;
			// The total adds Mehrmenge to the main position's SollMenge, e.g. 110 + 5 shows 115.
			this.ucGesamtMenge.WertEinheit = this.ucAuftrag.Fertigungsauftrag.HauptPosition.SollMenge + this.ucAuftrag.Fertigungsauftrag.Mehrmenge;

			this.ucAuslagerungsmenge.MinValue = 0;
            // The mode is chosen here, and lvAuflistung.Enabled then serves as the mode flag in
            // every handler. When any kind of number is required, the quantity can't be typed and
            // comes only from checked rows.
            if (fap.IstZeichnungsnummerpflichtig || fap.IstChargennummerpflichtig || fap.IstSeriennummerpflichtig)
            {
				this.ucAuslagerungsmenge.Protected = true;
			}
            else
            {
				// Plain mode: the quantity is preset from the total, the dialog is shrunk to the
				// upper fields, and the list is disabled and hidden, so no rows are ever added to
				// it.
				this.ucAuslagerungsmenge.WertEinheit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(this.ucGesamtMenge.WertEinheit);
				this.Height = 224;
				this.lvAuflistung.Enabled = false;
				this.lvAuflistung.Visible = false;
			}

			// Preselects the main position's storage location; ucLager_AuswahlGeändert also falls
			// back to this location when the selection is cleared.
			this.ucLager.Lagerplatz = this.ucAuftrag.Fertigungsauftrag.HauptPosition.Lagerplatz;

			// The array is indexed by each header's Index, its position in the Columns collection.
			// Letting the user reorder columns only changes DisplayIndex, so these indices stay
			// valid. The quantity column gets a decimal up-down editor.
			ZephirColumnTypes[] columnTypes = new ZephirColumnTypes[this.lvAuflistung.Columns.Count];
			columnTypes[chSeriennummer.Index] = ZephirColumnTypes.Text;
			columnTypes[chChargennummer.Index] = ZephirColumnTypes.Text;
			columnTypes[chZeichnungsnummer.Index] = ZephirColumnTypes.Text;
			columnTypes[chMenge.Index] = ZephirColumnTypes.DecimalUpdown;
			columnTypes[chPosition.Index] = ZephirColumnTypes.Text;
			this.lvAuflistung.SetColumnTypes(columnTypes);
        }
		#endregion

		#region lvAuflistung
		/// <summary>
		/// Cleared while ucLager_AuswahlGeändert rebuilds the rows, so adding or clearing rows does
		/// not trigger a recalculation of the quantity halfway through.
		/// </summary>
		private bool lvAuflistung_ItemChecked_Enabled = true;

		/// <summary>
		/// Recalculates the quantity to take out from all checked rows, not incrementally from the
		/// changed row. That keeps the sum right after any number of check or uncheck events.
		/// </summary>
		private void lvAuflistung_ItemChecked (object sender, ItemCheckedEventArgs e)
		{
			if (this.lvAuflistung.Enabled && lvAuflistung_ItemChecked_Enabled)
			{
				// Starts from zero in the total's current unit and adds each checked row's Menge.
				// For example, with rows of 2, 3 and 5 and the first and last checked, the result
				// is 7.
				this.ucAuslagerungsmenge.WertEinheit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(this.ucGesamtMenge.WertEinheit.AktEinheit);
				foreach (ListViewItem item in this.lvAuflistung.Items)
                {
					if (item.Checked)
					{
						this.ucAuslagerungsmenge.WertEinheit += ((EntnahmeEinlagerungZuo)item.Tag).Menge;
					}
				}
			}
		}
		#endregion

		#region ucLager
		/// <summary>
		/// Runs whenever the storage location selection changes. It rebuilds the rows for that
		/// location and recomputes the stored quantity and the quantity to take out.
		/// </summary>
		private void ucLager_AuswahlGeändert (object sender, EventArgs e)
		{
			// A cleared selection is reset to the main position's location, so the ID comparison
			// below always has a location to read.
			if (this.ucLager.Lagerplatz == null) this.ucLager.Lagerplatz = this.ucAuftrag.Fertigungsauftrag.HauptPosition.Lagerplatz;

			this.lvAuflistung_ItemChecked_Enabled = false;
			// Zero in the base article's PPS unit; it sums the quantities held at the selected
			// location.
			WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit wertEinheit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(this.ucAuftrag.Fertigungsauftrag.Technologie.BasisArtikel.PPSEinheit);
			this.lvAuflistung.Items.Clear();
			foreach (EntnahmeEinlagerungZuo eez in eezList)
			{
				if (eez.LagerplatzID == this.ucLager.Lagerplatz.ID)
				{
					if (this.lvAuflistung.Enabled)
					{
						// In list mode only records with a positive quantity become rows and count
						// toward the sum. In plain mode every record at the location counts, e.g.
						// records of 4 and -1 give 4 in list mode but 3 in plain mode.
						if (eez.Menge.Wert > 0)
						{
							ListViewItem lvItem = new ListViewItem(new string[this.lvAuflistung.Columns.Count]);
							lvItem.SubItems[chSeriennummer.Index].Text = eez.Serial;
							lvItem.SubItems[chChargennummer.Index].Text = eez.Charge;
							lvItem.SubItems[chZeichnungsnummer.Index].Text = eez.Zeichnungsnummer;
							lvItem.SubItems[chMenge.Index].Text = eez.Menge.ToString(this.format);
							// The record travels in Tag; lvAuflistung_ItemChecked and
							// EntnahmeEinlagerungZuos read it back by casting.
							lvItem.Tag = eez;
							this.lvAuflistung.Items.AddOptimiert(lvItem);
							wertEinheit += eez.Menge;
                        }
                    }
                    else
                    {
						wertEinheit += eez.Menge;
                    }
				}
			}
			// Replaces the constructor's figure for the whole main position with the sum for the
			// selected location only. OnClosing checks against this value.
			this.ucBereitsEingelagerteMenge.WertEinheit = wertEinheit;

			// ShowAddedListViewItems is called once after the loop for the rows added with
			// AddOptimiert.
			if (this.lvAuflistung.Enabled)
            {
				this.lvAuflistung.Items.ShowAddedListViewItems();
				// The rebuilt rows start unchecked, so the quantity to take out restarts at zero.
				// Plain mode instead presets it to the full quantity stored at the location.
				this.ucAuslagerungsmenge.WertEinheit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(this.ucAuftrag.Fertigungsauftrag.Technologie.BasisArtikel.PPSEinheit);
			}
            else
            {
				this.ucAuslagerungsmenge.WertEinheit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(this.ucBereitsEingelagerteMenge.WertEinheit);
            }
			this.lvAuflistung_ItemChecked_Enabled = true;
		}
		#endregion

		#region Einfügen von Zwischenablage
		/// <summary>
		/// The paste entry is offered only when the clipboard holds text and there is at least one
		/// row to match against.
		/// </summary>
		private void ContextMenu_Popup (object sender, EventArgs e)
		{
			bool visible = Clipboard.GetDataObject().GetDataPresent(DataFormats.Text) && this.lvAuflistung.Items.Count > 0;
			this.miInsertFromClipboard.Visible = visible;
			this.miInsertFromClipboard.Enabled = visible;
		}

		/// <summary>
		/// Checks every unchecked row whose serial, batch or drawing numbers cover all tokens of
		/// some pasted line. It never unchecks a row, so repeated pastes only add to the selection.
		/// </summary>
		private void miInsertFromClipboard_Click (object sender, EventArgs e)
		{
			// This guard is needed because ProcessCmdKey calls this handler directly without
			// opening the menu. Enabled holds whatever the last ContextMenu_Popup set, and a
			// protected list is never changed.
			if (!this.miInsertFromClipboard.Enabled || this.lvAuflistung.Protected) return;
			if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
			{
				// Normalizes spreadsheet text: CR becomes a space, LF separates lines as ';' and
				// tab separates cells as ','. For example "S1\tC7\r\nS2\r\n" becomes "S1,C7 ;S2
				// ;". Semicolons and commas already in the text also act as separators.
				string all = Clipboard.GetDataObject().GetData(DataFormats.Text).ToString().Replace('\r', ' ').Replace('\n', ';').Replace('\t', ',');
				string[] lines = all.Split(';');
				foreach (string line in lines)
				{
					if (line.Trim() == "") continue;
					string[] splitted = line.Split(',');
					List<string> data = new List<string>();
					foreach (string split in splitted)
					{
						if (string.IsNullOrEmpty(split.Trim())) continue;
						// Keeps at most the first three non-empty cells of a line, trimmed and
						// lowercased, matching the three number columns a row can offer.
						if (data.Count >= 3) continue;
						data.Add(split.Trim().ToLower());
					}
					if (data.Count <= 0) continue;
					foreach (ListViewItem lvItem in this.lvAuflistung.Items)
					{
						// Rows that are already checked are skipped; a later line can only check
						// rows the earlier lines left unchecked.
						if (lvItem.Checked) continue;
						bool check = true;
						List<string> items = new List<string>();
						// Collects the row's non-empty number values in lowercase, so matching
						// ignores case and surrounding spaces. A row without any number is never
						// matched.
						if (!string.IsNullOrEmpty(lvItem.SubItems[chSeriennummer.Index].Text)) items.Add(lvItem.SubItems[chSeriennummer.Index].Text.Trim().ToLower());
						if (!string.IsNullOrEmpty(lvItem.SubItems[chChargennummer.Index].Text)) items.Add(lvItem.SubItems[chChargennummer.Index].Text.Trim().ToLower());
						if (!string.IsNullOrEmpty(lvItem.SubItems[chZeichnungsnummer.Index].Text)) items.Add(lvItem.SubItems[chZeichnungsnummer.Index].Text.Trim().ToLower());
						if (items.Count <= 0) continue;
						// Each pasted token must equal one of the row's values, in any order. For
						// example, tokens s1 and c7 check a row S1/C7/Z3, but tokens s1 and x
						// leave it unchecked.
						foreach (string s in data)
						{
							bool found = false;
							foreach (string i in items)
							{
								if (s == i) found = true;
							}
							if (!found)
							{
								check = false;
								break;
							}
						}
						// Changing Checked raises ItemChecked, so each newly checked row
						// immediately updates the quantity to take out.
						lvItem.Checked = check;
					}
				}
			}
			else
			{
				// Shown only when the handler runs from a shortcut while the clipboard holds no
				// text, because the menu entry itself is hidden in that case.
				ZephirEvents.Notification(Sprachtools.Translate("Die Zwischenablage enthält keinen Text."));
			}
		}
		#endregion

		#region Tastatur
		/// <summary>
		/// Routes Shift+Insert and Ctrl+V in the list to the paste handler, so the shortcut keys
		/// work without opening the context menu.
		/// </summary>
		protected override bool ProcessCmdKey (ref Message msg, Keys keyData)
		{
			// Returning true marks the key as handled, so the list does not also process
			// Shift+Insert or Ctrl+V. The null arguments are fine because the handler ignores
			// them.
			if (this.lvAuflistung.Focused && (keyData == (Keys.Shift | Keys.Insert) || keyData == (Keys.Control | Keys.V)))
			{
				miInsertFromClipboard_Click(null, null);
				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
		#endregion

		#region Eigenschaften

		/// <summary>
		/// Field initializers run before the constructor body, so this default only stays when the
		/// constructor returns early.
		/// </summary>
		private string format = "n2";

        public LagerPlatz Lagerplatz
        {
            get { return this.ucLager.Lagerplatz; }
        }

        /// <summary>
        /// Quantity to take out, either typed in plain mode or summed from the checked rows in list
        /// mode.
        /// </summary>
        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Menge
        {
			get { return this.ucAuslagerungsmenge.WertEinheit; }
        }

        /// <summary>
        /// Records of the checked rows in list order. In plain mode the list never gets rows, so
        /// the result is an empty list.
        /// </summary>
        public List<EntnahmeEinlagerungZuo> EntnahmeEinlagerungZuos
        {
            get
            {
                List<EntnahmeEinlagerungZuo> erg = new List<EntnahmeEinlagerungZuo>();
                foreach (ListViewItem lvItem in this.lvAuflistung.Items)
                {
                    if (lvItem.Checked)
                    {
                        erg.Add((EntnahmeEinlagerungZuo)lvItem.Tag);
                    }
                }
                return erg;
            }
        }
        #endregion

        #region Fehlerprüfung
        /// <summary>
        /// base.OnClosing runs first, so a cancel set there is respected. The check applies only to
        /// OK, so Cancel always closes.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            if (this.DialogResult == DialogResult.OK && !e.Cancel)
            {
                // Limits the quantity to what is stored at the selected location, e.g. 7 stored
                // and 9 entered shows the maximum of 7 and keeps the dialog open.
                if (this.ucAuslagerungsmenge.WertEinheit > this.ucBereitsEingelagerteMenge.WertEinheit)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Es können maximal {0} ausgelagert werden", this.ucBereitsEingelagerteMenge.WertEinheit.ToString(this.format)), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Cancel = true;
                }
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose( bool disposing )
        {
			// Releases the designer container's components only on an explicit dispose, not from
			// the finalizer path.
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
        }



        #endregion

        #region Vom Windows-Formulardesigner generierter Code

        /// <summary>
        /// Designer-managed container that Dispose releases.
        /// </summary>
        private System.ComponentModel.IContainer components;
		private GroupBox groupBox;
		private ColumnHeader chChargennummer;
		private ColumnHeader chPosition;
        private ColumnHeader chMenge;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucAuslagerungsmenge;
        private ColumnHeader chSeriennummer;
        private ColumnHeader chZeichnungsnummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel laEinlagerungsmenge;
        private FertigungsauftragPicker ucAuftrag;
		private WaWi.Artikel.Lagerverwaltung.LagerPicker ucLager;
		private PPS.Planung.Technologien.TechnologiePicker ucTechnologie;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAuftrag;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucBereitsEingelagerteMenge;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucGesamtMenge;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucMehrMenge;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucSollMenge;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucZusatzMenge;
		private GroupBox groupBoxStreifen;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvAuflistung;

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent ()
		{
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.groupBoxStreifen = new System.Windows.Forms.GroupBox();
			this.ucBereitsEingelagerteMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucGesamtMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucMehrMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucZusatzMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucSollMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucLager = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
			this.ucTechnologie = new PPS.Planung.Technologien.TechnologiePicker();
			this.ucAuslagerungsmenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laEinlagerungsmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucAuftrag = new FertigungsauftragPicker();
			this.laAuftrag = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lvAuflistung = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chPosition = new System.Windows.Forms.ColumnHeader();
			this.chSeriennummer = new System.Windows.Forms.ColumnHeader();
			this.chChargennummer = new System.Windows.Forms.ColumnHeader();
			this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			//
			// groupBox
			//
			this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox.Controls.Add(this.groupBoxStreifen);
			this.groupBox.Controls.Add(this.ucBereitsEingelagerteMenge);
			this.groupBox.Controls.Add(this.label8);
			this.groupBox.Controls.Add(this.ucGesamtMenge);
			this.groupBox.Controls.Add(this.label6);
			this.groupBox.Controls.Add(this.label5);
			this.groupBox.Controls.Add(this.label4);
			this.groupBox.Controls.Add(this.label3);
			this.groupBox.Controls.Add(this.ucMehrMenge);
			this.groupBox.Controls.Add(this.ucZusatzMenge);
			this.groupBox.Controls.Add(this.ucSollMenge);
			this.groupBox.Controls.Add(this.label2);
			this.groupBox.Controls.Add(this.label1);
			this.groupBox.Controls.Add(this.ucLager);
			this.groupBox.Controls.Add(this.ucTechnologie);
			this.groupBox.Controls.Add(this.ucAuslagerungsmenge);
			this.groupBox.Controls.Add(this.laEinlagerungsmenge);
			this.groupBox.Controls.Add(this.ucAuftrag);
			this.groupBox.Controls.Add(this.laAuftrag);
			this.groupBox.Controls.Add(this.lvAuflistung);
			this.groupBox.Location = new System.Drawing.Point(2, 0);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(765, 376);
			this.groupBox.TabIndex = 1001;
			this.groupBox.TabStop = false;
			//
			// groupBoxStreifen
			//
			this.groupBoxStreifen.BackColor = System.Drawing.Color.Black;
			this.groupBoxStreifen.Location = new System.Drawing.Point(421, 96);
			this.groupBoxStreifen.Name = "groupBoxStreifen";
			this.groupBoxStreifen.Size = new System.Drawing.Size(337, 2);
			this.groupBoxStreifen.TabIndex = 40;
			this.groupBoxStreifen.TabStop = false;
			//
			// ucBereitsEingelagerteMenge
			//
			this.ucBereitsEingelagerteMenge.ComboboxProtected = true;
			this.ucBereitsEingelagerteMenge.EinheitenListe = null;
			this.ucBereitsEingelagerteMenge.Location = new System.Drawing.Point(132, 97);
			this.ucBereitsEingelagerteMenge.Name = "ucBereitsEingelagerteMenge";
			this.ucBereitsEingelagerteMenge.Protected = true;
			this.ucBereitsEingelagerteMenge.Size = new System.Drawing.Size(271, 23);
			this.ucBereitsEingelagerteMenge.TabIndex = 39;
			this.ucBereitsEingelagerteMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucBereitsEingelagerteMenge.TextboxProtected = true;
			this.ucBereitsEingelagerteMenge.TextboxProtectedSperre = false;
			//
			// label8
			//
			this.label8.Location = new System.Drawing.Point(6, 97);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(127, 20);
			this.label8.TabIndex = 38;
			this.label8.Text = "bereits eingel. Menge";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucGesamtMenge
			//
			this.ucGesamtMenge.ComboboxProtected = true;
			this.ucGesamtMenge.EinheitenListe = null;
			this.ucGesamtMenge.Location = new System.Drawing.Point(535, 103);
			this.ucGesamtMenge.Name = "ucGesamtMenge";
			this.ucGesamtMenge.Protected = true;
			this.ucGesamtMenge.Size = new System.Drawing.Size(224, 23);
			this.ucGesamtMenge.TabIndex = 37;
			this.ucGesamtMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucGesamtMenge.TextboxProtected = true;
			this.ucGesamtMenge.TextboxProtectedSperre = false;
			//
			// label6
			//
			this.label6.Location = new System.Drawing.Point(418, 103);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(93, 20);
			this.label6.TabIndex = 36;
			this.label6.Text = "Gesamtmenge";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label5
			//
			this.label5.Location = new System.Drawing.Point(425, 70);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(110, 20);
			this.label5.TabIndex = 35;
			this.label5.Text = "Mehrmenge";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label4
			//
			this.label4.Location = new System.Drawing.Point(425, 43);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(110, 20);
			this.label4.TabIndex = 34;
			this.label4.Text = "Zusatzmenge";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(425, 15);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(110, 20);
			this.label3.TabIndex = 33;
			this.label3.Text = "Sollmenge";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucMehrMenge
			//
			this.ucMehrMenge.ComboboxProtected = true;
			this.ucMehrMenge.EinheitenListe = null;
			this.ucMehrMenge.Location = new System.Drawing.Point(535, 70);
			this.ucMehrMenge.Name = "ucMehrMenge";
			this.ucMehrMenge.Protected = true;
			this.ucMehrMenge.Size = new System.Drawing.Size(224, 23);
			this.ucMehrMenge.TabIndex = 32;
			this.ucMehrMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMehrMenge.TextboxProtected = true;
			this.ucMehrMenge.TextboxProtectedSperre = false;
			//
			// ucZusatzMenge
			//
			this.ucZusatzMenge.ComboboxProtected = true;
			this.ucZusatzMenge.EinheitenListe = null;
			this.ucZusatzMenge.Location = new System.Drawing.Point(535, 43);
			this.ucZusatzMenge.Name = "ucZusatzMenge";
			this.ucZusatzMenge.Protected = true;
			this.ucZusatzMenge.Size = new System.Drawing.Size(224, 23);
			this.ucZusatzMenge.TabIndex = 31;
			this.ucZusatzMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucZusatzMenge.TextboxProtected = true;
			this.ucZusatzMenge.TextboxProtectedSperre = false;
			//
			// ucSollMenge
			//
			this.ucSollMenge.ComboboxProtected = true;
			this.ucSollMenge.EinheitenListe = null;
			this.ucSollMenge.Location = new System.Drawing.Point(535, 16);
			this.ucSollMenge.Name = "ucSollMenge";
			this.ucSollMenge.Protected = true;
			this.ucSollMenge.Size = new System.Drawing.Size(224, 23);
			this.ucSollMenge.TabIndex = 30;
			this.ucSollMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucSollMenge.TextboxProtected = true;
			this.ucSollMenge.TextboxProtectedSperre = false;
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(6, 70);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 20);
			this.label2.TabIndex = 29;
			this.label2.Text = "Lager";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(6, 43);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(125, 20);
			this.label1.TabIndex = 28;
			this.label1.Text = "Produktionsartikel";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucLager
			//
			this.ucLager.LagerAuswahlAusInventur = false;
			this.ucLager.Location = new System.Drawing.Point(132, 70);
			this.ucLager.Name = "ucLager";
			this.ucLager.Size = new System.Drawing.Size(271, 21);
			this.ucLager.TabIndex = 27;
			// Wired here, so every change of the storage location rebuilds the rows.
			this.ucLager.AuswahlGeändert += new System.EventHandler(this.ucLager_AuswahlGeändert);
			//
			// ucTechnologie
			//
			this.ucTechnologie.Location = new System.Drawing.Point(132, 43);
			this.ucTechnologie.Name = "ucTechnologie";
			this.ucTechnologie.Protected = true;
			this.ucTechnologie.Size = new System.Drawing.Size(271, 21);
			this.ucTechnologie.TabIndex = 26;
			this.ucTechnologie.TabStop = false;
			//
			// ucAuslagerungsmenge
			//
			this.ucAuslagerungsmenge.ComboboxProtected = false;
			this.ucAuslagerungsmenge.EinheitenListe = null;
			this.ucAuslagerungsmenge.Location = new System.Drawing.Point(132, 124);
			this.ucAuslagerungsmenge.Name = "ucAuslagerungsmenge";
			this.ucAuslagerungsmenge.Protected = false;
			this.ucAuslagerungsmenge.Size = new System.Drawing.Size(271, 23);
			this.ucAuslagerungsmenge.TabIndex = 24;
			this.ucAuslagerungsmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAuslagerungsmenge.TextboxProtected = false;
			this.ucAuslagerungsmenge.TextboxProtectedSperre = false;
			//
			// laEinlagerungsmenge
			//
			this.laEinlagerungsmenge.Location = new System.Drawing.Point(6, 124);
			this.laEinlagerungsmenge.Name = "laEinlagerungsmenge";
			this.laEinlagerungsmenge.Size = new System.Drawing.Size(127, 20);
			this.laEinlagerungsmenge.TabIndex = 25;
			this.laEinlagerungsmenge.Text = "auszulagern";
			this.laEinlagerungsmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucAuftrag
			//
			this.ucAuftrag.Fertigungsauftrag = null;
			this.ucAuftrag.Location = new System.Drawing.Point(132, 16);
			this.ucAuftrag.Name = "ucAuftrag";
			this.ucAuftrag.Protected = true;
			this.ucAuftrag.Size = new System.Drawing.Size(271, 21);
			this.ucAuftrag.TabIndex = 23;
			this.ucAuftrag.TabStop = false;
			//
			// laAuftrag
			//
			this.laAuftrag.Location = new System.Drawing.Point(6, 15);
			this.laAuftrag.Name = "laAuftrag";
			this.laAuftrag.Size = new System.Drawing.Size(121, 20);
			this.laAuftrag.TabIndex = 22;
			this.laAuftrag.Text = "Fertigungsauftrag";
			this.laAuftrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// lvAuflistung
			//
			this.lvAuflistung.AllowColumnReorder = true;
			this.lvAuflistung.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lvAuflistung.BackColor = System.Drawing.SystemColors.Window;
			// Check boxes are what lets rows be selected for removal; ItemChecked, paste and
			// EntnahmeEinlagerungZuos all depend on the checked state.
			this.lvAuflistung.CheckBoxes = true;
			// The Position column comes first but no code fills it; the other columns are filled
			// through their Index in this order.
			this.lvAuflistung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosition,
            this.chSeriennummer,
            this.chChargennummer,
            this.chZeichnungsnummer,
            this.chMenge});
			this.lvAuflistung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvAuflistung.FullRowSelect = true;
			this.lvAuflistung.GridLines = true;
			this.lvAuflistung.HideSelection = false;
			this.lvAuflistung.Location = new System.Drawing.Point(8, 156);
			this.lvAuflistung.Name = "lvAuflistung";
			this.lvAuflistung.Protected = false;
			this.lvAuflistung.Size = new System.Drawing.Size(730, 212);
			this.lvAuflistung.TabIndex = 0;
			this.lvAuflistung.UseCompatibleStateImageBehavior = false;
			this.lvAuflistung.View = System.Windows.Forms.View.Details;
			// Wired here, so checking rows, whether by hand or by paste, recalculates the
			// quantity.
			this.lvAuflistung.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvAuflistung_ItemChecked);
			//
			// chPosition
			//
			this.chPosition.Text = "Position";
			this.chPosition.Width = 109;
			//
			// chSeriennummer
			//
			this.chSeriennummer.Text = "Seriennummer";
			this.chSeriennummer.Width = 154;
			//
			// chChargennummer
			//
			this.chChargennummer.Text = "Chargennummer";
			this.chChargennummer.Width = 136;
			//
			// chZeichnungsnummer
			//
			this.chZeichnungsnummer.Text = "Zeichnungsnummer";
			this.chZeichnungsnummer.Width = 154;
			//
			// chMenge
			//
			this.chMenge.Text = "Menge";
			this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMenge.Width = 114;
			//
			// EinlagernRückgängigDialog
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			// Full size for list mode; the constructor reduces Height to 224 in plain mode,
			// cutting off the hidden list.
			this.ClientSize = new System.Drawing.Size(770, 420);
			this.Controls.Add(this.groupBox);
			this.Name = "EinlagernRückgängigDialog";
			this.Text = "Einlagerung rückgängig";
			// Moves groupBox to the front of the z-order among the form's controls.
			this.Controls.SetChildIndex(this.groupBox, 0);
			this.groupBox.ResumeLayout(false);
			this.ResumeLayout(false);

        }
		#endregion
	}
}
