/*
 * Lets the user list consignment positions on two tabs and move checked ones on: delivery-note
 * positions for a customer on the Verkauf tab, and goods-receipt and storage positions for a
 * supplier on the Einkauf tab, each filtered by article and date range. Refresh, from the toolbar
 * or its key, builds a new Konsignationsliste from the current tab's filters and runs its read
 * method in a ProgressDialogBGW. It then fills the matching KonsignationsListview and puts the
 * position count into the group box title. The fields aktLieferscheinliste and aktEinkaufsliste
 * hold the last list read on each tab, and UpdateButtons reads their CheckedPositions to enable
 * Übergabe and Prüfen. Transfers run on a background worker through the list views and re-read the
 * list on success.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WaWi.Geschäftspartner;
using WaWi.JALRONO;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using CallaTia;
namespace WaWi.Belege.Konsignation
{
	/// <summary>
	/// Has no record of its own, since Datensatz returns null, so Init hides and disables the base
	/// toolbar's new, edit, discard, delete and save buttons and keeps only Refresh plus the two
	/// added buttons.
	/// </summary>
	public class KonsignationsFormular : ZephirBaseForm2
	{
        /// <summary>
        /// Stays null until the first read on the Verkauf tab and is replaced on every refresh;
        /// UpdateButtons treats null as "no checked positions".
        /// </summary>
        private Konsignationsliste aktLieferscheinliste = null;
        /// <summary>
        /// Counterpart for the Einkauf tab, with the same null rule as aktLieferscheinliste.
        /// </summary>
        private Konsignationsliste aktEinkaufsliste = null;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripSplitButton tsÜberführen;
        private System.Windows.Forms.ToolStripMenuItem miÜberführungNeuerAK;
        private System.Windows.Forms.ToolStripMenuItem miÜberführungNeuerVK;
        private System.Windows.Forms.ToolStripButton tsPrüfen;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcKonsignation;
        private System.Windows.Forms.TabPage tpVerkauf;
        private System.Windows.Forms.TabPage tpEinkauf;
        private ZephirLabel laDatumVon;
        private ZephirDatePicker dpVerkaufDatumBis;
        private ZephirLabel laDatumBis;
        private ZephirDatePicker dpVerkaufDatumVon;
        private FocusableGroupBox gbLieferscheinliste;
        private KonsignationsListview lvLieferscheinliste;
        private KundenPicker kundenPicker;
        private ArtikelPicker artikelPickerVerkauf;
        private FocusableGroupBox gbKonsignationslisteEinkauf;
        private ZephirDatePicker dpDatumBisEinkauf;
        private ZephirLabel lVonEinkauf;
        private ZephirLabel lBisEinkauf;
        private ZephirDatePicker dpDatumVonEinkauf;
        private ArtikelPicker artikelPickerEinkauf;
        private ZephirLabel lArtikelEinkauf;
        private ZephirLabel lLieferant;
        private LieferantenPicker lieferantenPicker;
        private GroupBox gbMeldungen;
        private ZephirTextBox tbMeldungenVerkauf;
        private ZephirSplitter zephirSplitter1;
        private GroupBox gbMeldungenEinkauf;
        private ZephirTextBox tbMeldungenEinkauf;
        private ZephirSplitter zephirSplitter2;
        private KonsignationsListview lvKonsignationslisteEinkauf;
        private ZephirLabel lArtikelVerkauf;
        private ZephirLabel lKunde;
		/// <summary>
		/// Chains to the main constructor with LizenzTyp.Keine and a null role.
		/// </summary>
		public KonsignationsFormular() : this((LizenzTyp)LizenzTyp.Keine, null) { }
        public KonsignationsFormular(CallaTia.LizenzTyp Lizenztyp, string Rolle)
            : base(Lizenztyp, Rolle)
		{
            // Both list views must exist before InitializeComponent, because that method sets
            // their properties and adds them to the group boxes but never constructs them; without
            // these lines it would fail on a null field. The constructor argument is true for the
            // delivery-note list and false for the purchase list.
            lvLieferscheinliste = new KonsignationsListview(true);
            lvKonsignationslisteEinkauf = new KonsignationsListview(false);
			InitializeComponent();
			//
			// Required for Windows Form Designer support
			//
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
			{
                // With no current user, Init and the permission set below are skipped and the form
                // keeps only its designer state.
                return;
			}
            Init();
            CallaTia.LizenzTyp neededLizenzTyp = (CallaTia.LizenzTyp)17003827;
            // The created permission set is not kept in a field; the form itself is handed to it.
            new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("02", neededLizenzTyp, false, this);
		}
        /// <summary>
        /// Null because this form edits no single record; its controls are filters only.
        /// </summary>
        protected override DatabaseLibrary.Base.IDatensatz Datensatz 
        { 
            get 
            { 
                return null; 
            } 
        }

        /// <summary>
        /// Customer, article, supplier and dates are filters of this form without a record: they stay open after the
        /// base has protected the fields on load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetEditable(this, true);
        }

        /// <summary>
        /// Reads the purchase list. It validates all controls first, then builds a list from
        /// supplier, article and date range and runs AuslesenEinkauf in a progress dialog. If the
        /// dialog does not return OK, the method returns before UpdateButtons. If the result has
        /// its error flag set, the messages are shown in one error box; otherwise the list view is
        /// filled.
        /// </summary>
        private void EinkauflisteAuslesen()
        {
            try
            {
                if (this.ValidateAllControls(this))
                {
                    tbMeldungenEinkauf.Text = string.Empty;
                    // The field is replaced before the read runs, so after a cancelled or failed
                    // read it refers to the new list, not the one that was last displayed.
                    aktEinkaufsliste = new Konsignationsliste(lieferantenPicker.Lieferant, 
                        artikelPickerEinkauf.Artikel, dpDatumVonEinkauf.ZephirValue, dpDatumBisEinkauf.ZephirValue);
                    ThreadSteuerelementDaten ausgabe = new ThreadSteuerelementDaten();
                    // The same ThreadSteuerelementDaten instance is passed into the dialog, and
                    // the result is read back from pd.Result afterwards.
                    ProgressDialogBGW pd = new ProgressDialogBGW("", ausgabe);
                    pd.Workerthread = aktEinkaufsliste.AuslesenEinkauf;
                    if (pd.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    ausgabe = (ThreadSteuerelementDaten)pd.Result;
                    if (ausgabe.fehler)
                    {
                        string meldungen = "";
                        foreach (string meldung in ausgabe.meldungen)
                        {
                            // Messages are appended with no separator, so "A" and "B" become "AB".
                            meldungen += meldung;
                        }
                        MessageBox.Show(this, meldungen, WindowsControlLibrary.Globalization.Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        this.ListViewEinkaufslisteFüllen();
                    }
                }
            }
            catch (Exception ex)
            {
                // As on the delivery-note path, any error is shown to the user and not rethrown,
                // so the buttons are still updated afterwards.
                MessageBox.Show(this, ex.Message, WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler gefunden"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.UpdateButtons();
        }

        /// <summary>
        /// Clears the message box and lets the list view check the purchase list. A passing check
        /// shows an information box; a failing one copies the list view's ÜberführungsMeldungen
        /// into the message box.
        /// </summary>
        private void EinkaufslistePrüfen()
        {
            tbMeldungenEinkauf.Text = string.Empty;
            if (lvKonsignationslisteEinkauf.EinkaufslisteÜberprüfen())
            {
                MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Wareneingangs- und Einlagerungsliste scheint ordnungsgemäß zu sein."), WindowsControlLibrary.Globalization.Sprachtools.Translate("Keine Fehler gefunden"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                tbMeldungenEinkauf.Text = lvKonsignationslisteEinkauf.ÜberführungsMeldungen;
            }
        }
        /// <summary>
        /// Runs once from the constructor. It focuses the customer picker, turns off the base
        /// record buttons, relabels Refresh as "Anzeigen" and adds Übergabe and Prüfen to the
        /// toolbar. It sets tooltips by permission, wires the list views' check and activate
        /// events, applies the height rule and sets the initial button state.
        /// </summary>
        private void Init()
        {
            tpVerkauf.Select();
            this.ActiveControl = kundenPicker;
            this.InitZephirBaseClass(null, null, false);
            tsNeu.Visible = false;
            tsBearbeiten.Visible = false;
            tsVerwerfen.Visible = false;
            tsLöschen.Visible = false;
            tsSpeichern.Visible = false;
            tsNeu.Enabled = false;
            tsBearbeiten.Enabled = false;
            tsVerwerfen.Enabled = false;
            tsLöschen.Enabled = false;
            tsSpeichern.Enabled = false;
            
            tsRefresh.Visible = true;
            tsRefresh.Text = "Anzeigen";
            if (PermSet.Read)
            {
                tsRefresh.ToolTipText = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} - Lieferschein- oder Einkauspositionen gemäß eingestellter Kriterien anzeigen", WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Refresh));
            }
            else
            {
                tsRefresh.ToolTipText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie besitzen für das Lesen von Belegpositionen keine Benutzerrechte.");
            }
            // Inserted at indexes 1 and 2, so Übergabe directly follows the first base item and
            // Prüfen follows Übergabe.
            toolStripBase.Items.Insert(1, tsÜberführen);
            toolStripBase.Items.Insert(2, tsPrüfen);
            // Both New and Edit are needed, the same condition UpdateButtons uses to enable these
            // buttons; only the tooltip text is chosen here.
            if (PermSet.New && PermSet.Edit)
            {
                tsÜberführen.ToolTipText = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} - Überführt die ausgewählten Positionen in einen Abruf oder in einen Konsignationsverbrauch", WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Überführen));
                tsPrüfen.ToolTipText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Prüft die Richtigkeit der aktuellen Lieferscheinliste oder Wareneingangs- und Einlagerungsliste");
            }
            else
            {
                tsÜberführen.ToolTipText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie besitzen für die Überführung oder Änderung von Belegpositionen keine Benutzerrechte.");
                tsPrüfen.ToolTipText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie besitzen für diese Funktion keine ausreichenden Benutzerrechte");
            }
            // The two transfer menu items are attached to the split button here, not in
            // InitializeComponent.
            tsÜberführen.DropDownItems.AddRange(new ToolStripItem[] { miÜberführungNeuerAK, miÜberführungNeuerVK });

            // Checking or activating an item only recomputes the buttons; MeldungAnzeigen is wired
            // in InitializeComponent.
            lvLieferscheinliste.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(lvLieferscheinliste_ItemChecked);
            lvLieferscheinliste.ItemActivate += new EventHandler(lvLieferscheinliste_ItemActivate);

            lvKonsignationslisteEinkauf.ItemActivate += new EventHandler(lvKonsignationslisteEinkauf_ItemActivate);
            lvKonsignationslisteEinkauf.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(lvKonsignationslisteEinkauf_ItemChecked);

            // Called directly with a null EventArgs so the height cap applies before the first
            // real resize.
            this.KonsignationslisteFormular_Resize(this, null);
            UpdateButtons();
        }

        /// <summary>
        /// Counterpart of EinkauflisteAuslesen for the Verkauf tab. It builds the list from
        /// customer, article and date range and reads it with AuslesenVerkauf, with the same
        /// cancel, error and catch handling.
        /// </summary>
        private void LieferscheinlisteAuslesen()
        {
            try
            {
                if (this.ValidateAllControls(this))
                {
                    this.tbMeldungenVerkauf.Text = string.Empty;
                    aktLieferscheinliste = new Konsignationsliste(this.kundenPicker.Kunde,
                        this.artikelPickerVerkauf.Artikel, dpVerkaufDatumVon.ZephirValue, dpVerkaufDatumBis.ZephirValue);
                    ThreadSteuerelementDaten ausgabe = new ThreadSteuerelementDaten();
                    ProgressDialogBGW pd = new ProgressDialogBGW("", ausgabe);
                    pd.Workerthread = aktLieferscheinliste.AuslesenVerkauf;
                    if (pd.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    ausgabe = (ThreadSteuerelementDaten)pd.Result;
                    if (ausgabe.fehler)
                    {
                        string meldungen = "";
                        foreach (string meldung in ausgabe.meldungen)
                        {
                            meldungen += meldung;
                        }
                        MessageBox.Show(this, meldungen, WindowsControlLibrary.Globalization.Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        ListViewLieferscheinlisteFüllen();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler gefunden"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.UpdateButtons();
        }

        /// <summary>
        /// Counterpart of EinkaufslistePrüfen for the delivery-note list and its message box.
        /// </summary>
        private void LieferscheinlistePrüfen()
        {
            tbMeldungenVerkauf.Text = string.Empty;
            if (lvLieferscheinliste.LieferscheinlisteÜberprüfen())
            {
                MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Lieferscheinliste scheint ordnungsgemäß zu sein"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Keine Fehler gefunden"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                tbMeldungenVerkauf.Text = lvLieferscheinliste.ÜberführungsMeldungen;
            }
        }
        /// <summary>
        /// Does nothing while no purchase list has been read. The title counts the list view's
        /// items: 0 gives "Keine Einkaufspositionen gefunden", 1 gives "Eine Einkaufsposition
        /// gefunden", and 7 gives "Wareneingangs- und Einlagerungsliste (7 Einkaufspositionen
        /// gefunden)".
        /// </summary>
        private void ListViewEinkaufslisteFüllen()
        {
            if (aktEinkaufsliste == null)
            {
                return;
            }
            try
            {
                lvKonsignationslisteEinkauf.EinkauflisteFüllen(aktEinkaufsliste);
                int anzahlPositions = lvKonsignationslisteEinkauf.Items.Count;
                string anzeigeText = "";
                if (anzahlPositions == 0)
                {
                    anzeigeText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Keine Einkaufspositionen gefunden");
                }
                else if (anzahlPositions == 1)
                {
                    anzeigeText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Eine Einkaufsposition gefunden");
                }
                else
                {
                    anzeigeText = anzahlPositions.ToString() + WindowsControlLibrary.Globalization.Sprachtools.Translate(" Einkaufspositionen gefunden");
                }
                gbKonsignationslisteEinkauf.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Wareneingangs- und Einlagerungsliste (") + anzeigeText + ")";
                UpdateButtons();
            }
            catch (Exception ex)
            {
                // Only the message is carried over; the catch in EinkauflisteAuslesen then shows
                // it to the user.
                throw new ApplicationException(ex.Message);
            }
        }
        /// <summary>
        /// Same count and title rules as ListViewEinkaufslisteFüllen, applied to the delivery-note
        /// list view and its group box.
        /// </summary>
        private void ListViewLieferscheinlisteFüllen()
        {
            if (aktLieferscheinliste == null)
            {
                return;
            }
            try
            {
                lvLieferscheinliste.VerkaufslisteFüllen(aktLieferscheinliste);
                int anzahlPositions = lvLieferscheinliste.Items.Count;
                string anzeigeText = "";
                if (anzahlPositions == 0)
                {
                    anzeigeText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Keine Lieferscheinpositionen gefunden");
                }
                else if(anzahlPositions==1)
                {
                    anzeigeText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Eine Lieferscheinposition gefunden");
                }
                else
                {
                    anzeigeText = anzahlPositions.ToString() + WindowsControlLibrary.Globalization.Sprachtools.Translate(" Lieferscheinpositionen gefunden");
                }
                gbLieferscheinliste.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferscheinliste (") + anzeigeText + ")";
                UpdateButtons();
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }
        /// <summary>
        /// Works only on the selected tab. DatensatzsperrenAufheben is called on that tab's
        /// previous list, if any, before it is read again; the other tab's list is left as it is.
        /// </summary>
        private void OnRefresh()
        {
            if (tcKonsignation.SelectedTab == tpVerkauf)
            {
                if (aktLieferscheinliste != null)
                {
                    aktLieferscheinliste.DatensatzsperrenAufheben();
                }
                this.LieferscheinlisteAuslesen();
            }
            else
            {
                if (aktEinkaufsliste != null)
                {
                    aktEinkaufsliste.DatensatzsperrenAufheben();
                }
                this.EinkauflisteAuslesen();
            }
        }
        /// <summary>
        /// Guards the keyboard shortcut as well as the button, so the dropdown opens only when
        /// Übergabe is visible and enabled.
        /// </summary>
        private void ÜberführungsMenuAnzeigen()
        {
            if (tsÜberführen.Enabled == false || tsÜberführen.Visible == false)
            {
                return;
            }
            tsÜberführen.ShowDropDown();
        }
		/// <summary>
		/// PrepareButtons runs first and this method then overrides its results, so Refresh stays
		/// enabled only if the base enabled it and Read is granted. Übergabe and Prüfen need at
		/// least one checked position in the current tab's list plus New and Edit. The two menu
		/// items each follow their own list, whatever tab is selected. Example: on Verkauf with 3
		/// checked delivery positions and no purchase list, "In Abruf(e)" is enabled and "In
		/// Konsignationsverbrauch(e)" is disabled.
		/// </summary>
		protected override void UpdateButtons()
		{
			base.PrepareButtons(false);
			tsRefresh.Enabled = tsRefresh.Enabled && PermSet.Read;
            if (tcKonsignation.SelectedTab == tpVerkauf)
            {
                tsÜberführen.Enabled = aktLieferscheinliste != null && aktLieferscheinliste.CheckedPositions.Count > 0
                    && PermSet.New && PermSet.Edit;
            }
            else
            {
                tsÜberführen.Enabled = aktEinkaufsliste != null && aktEinkaufsliste.CheckedPositions.Count > 0
                    && PermSet.New && PermSet.Edit;
            }
            // The menu items are recomputed only while Übergabe is enabled; otherwise they keep
            // their previous state.
            if (tsÜberführen.Enabled == true)
            {
                miÜberführungNeuerAK.Enabled = aktLieferscheinliste != null && aktLieferscheinliste.CheckedPositions.Count > 0;
                miÜberführungNeuerVK.Enabled = aktEinkaufsliste != null && aktEinkaufsliste.CheckedPositions.Count > 0;
            }
            if (tcKonsignation.SelectedTab == tpVerkauf)
            {
                tsPrüfen.Enabled = (aktLieferscheinliste != null && aktLieferscheinliste.CheckedPositions.Count > 0)
                    && PermSet.New && PermSet.Edit;
            }
            else
            {
                tsPrüfen.Enabled = (aktEinkaufsliste != null && aktEinkaufsliste.CheckedPositions.Count > 0)
                    && PermSet.New && PermSet.Edit;
            }
		}
        /// <summary>
        /// Caps the current tab's list view at five sixths of its group box height and never
        /// enlarges it. With a group box of 527, the integer check gives 439, so a list of 400
        /// stays. With 425, the check gives 354 and the decimal 354.17 is truncated to 354.
        /// </summary>
        private void KonsignationslisteFormular_Resize(object sender, System.EventArgs e)
        {
            if (tcKonsignation.SelectedTab == tpVerkauf)
            {
                int hoeheGB = gbLieferscheinliste.Height;
                if (lvLieferscheinliste.Height > hoeheGB * 5 / 6)
                {
                    decimal hoeheNeu = hoeheGB * (5m / 6m);
                    lvLieferscheinliste.Height = (int)hoeheNeu;
                }
            }
            else
            {
                int hoeheGB = gbKonsignationslisteEinkauf.Height;
                if (lvKonsignationslisteEinkauf.Height > hoeheGB * 5 / 6)
                {
                    decimal hoeheNeu = hoeheGB * (5m / 6m);
                    lvKonsignationslisteEinkauf.Height = (int)hoeheNeu;
                }
            }
        }

        /// <summary>
        /// Activating a purchase item recomputes the buttons.
        /// </summary>
        private void lvKonsignationslisteEinkauf_ItemActivate(object sender, System.EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Checking or unchecking a purchase item can change whether any positions are checked, so
        /// the buttons are recomputed.
        /// </summary>
        private void lvKonsignationslisteEinkauf_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Raised by the purchase list view; copies its ÜberführungsMeldungen into the Einkauf
        /// message box.
        /// </summary>
        private void lvKonsignationslisteEinkauf_MeldungAnzeigen(object sender, System.EventArgs e)
        {
            tbMeldungenEinkauf.Text = lvKonsignationslisteEinkauf.ÜberführungsMeldungen;
        }

        /// <summary>
        /// Same for the delivery-note list view and the Verkauf message box.
        /// </summary>
        private void lvLieferscheinliste_MeldungAnzeigen(object sender, System.EventArgs e)
        {
            tbMeldungenVerkauf.Text = lvLieferscheinliste.ÜberführungsMeldungen;
        }

        /// <summary>
        /// Handles the "In Abruf(e) überführen" item. The progress dialog runs
        /// PositionenInNeuenAbrufÜberführen on its worker. Afterwards the list view's
        /// ÜberführungErfolgreich decides between re-reading the delivery-note list and showing its
        /// messages. InvokeIfRequired runs each delegate on the thread that owns the given control.
        /// </summary>
        private void miÜberführungNeuerLK_Click(object sender, System.EventArgs e)
        {
            ProgressDialogBGW pd = new ProgressDialogBGW();
            pd.Workerthread = PositionenInNeuenAbrufÜberführen;
            WaWi.JALRONO.Multithreading.InvokeIfRequired(pd, new MethodInvoker(delegate { pd.ShowDialog(this); }));
            if (lvLieferscheinliste.ÜberführungErfolgreich)
            {
                LieferscheinlisteAuslesen();
                return;
            }
            WaWi.JALRONO.Multithreading.InvokeIfRequired(this, new MethodInvoker(delegate { tbMeldungenVerkauf.Text = lvLieferscheinliste.ÜberführungsMeldungen; }));
        }

        /// <summary>
        /// Same sequence for the consumption transfer on the purchase list view.
        /// </summary>
        private void miÜberführungNeuerVK_Click(object sender, System.EventArgs e)
        {
            ProgressDialogBGW pd = new ProgressDialogBGW();
            pd.Workerthread = PositionenInNeueVerbrauchsmeldungÜberführen;
            WaWi.JALRONO.Multithreading.InvokeIfRequired(pd, new MethodInvoker(delegate { pd.ShowDialog(this); }));
            if (lvKonsignationslisteEinkauf.ÜberführungErfolgreich)
            {
                EinkauflisteAuslesen();
                return;
            }
            WaWi.JALRONO.Multithreading.InvokeIfRequired(this, new MethodInvoker(delegate { tbMeldungenEinkauf.Text = lvKonsignationslisteEinkauf.ÜberführungsMeldungen; }));
        }

        /// <summary>
		/// OnToolstripClick wird überschrieben, sodass für einzelnen Button eigene Reaktion angegeben werden kann.
		/// </summary>
		protected override void OnToolstripItemClick(System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
			// Base handling runs first, then the form's own buttons are dispatched.
			base.OnToolstripItemClick (e);
			if (e.ClickedItem == tsRefresh)
			{
				this.OnRefresh();
			}
			else if (e.ClickedItem == tsÜberführen)
			{
                this.ÜberführungsMenuAnzeigen();
			}
            else if (e.ClickedItem == tsPrüfen)
            {
                // Prüfen checks the list on the selected tab only.
                if (tcKonsignation.SelectedTab == tpVerkauf)
                {
                    this.LieferscheinlistePrüfen();
                }
                else
                {
                    this.EinkaufslistePrüfen();
                }
            }
		}		
		/// <summary>
		/// Switching tabs changes which list the buttons depend on, so they are recomputed.
		/// </summary>
		private void tcKonsignation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            this.UpdateButtons();		
		}

		/// <summary>
		/// Activating a delivery-note item recomputes the buttons.
		/// </summary>
		private void lvLieferscheinliste_ItemActivate(object sender, System.EventArgs e)
		{
            UpdateButtons();
		}
        /// <summary>
        /// Runs on the progress dialog's worker thread and hands the worker and its DoWork
        /// arguments straight to the list view.
        /// </summary>
        private void PositionenInNeuenAbrufÜberführen(ZephirBackgroundWorker worker, DoWorkEventArgs e)
        {
            this.lvLieferscheinliste.PositionenInNeuenAbrufÜberführen(worker, e);
        }
        /// <summary>
        /// Worker-thread counterpart for the purchase list view's consumption transfer.
        /// </summary>
        private void PositionenInNeueVerbrauchsmeldungÜberführen(ZephirBackgroundWorker worker, DoWorkEventArgs e)
        {
            this.lvKonsignationslisteEinkauf.PositionenInNeueVerbauchsmeldungÜberführen(worker, e);
        }
		/// <summary>
		/// The Übergabe key is consumed by returning true. The Refresh key triggers a refresh and
		/// is then still passed to the base.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData) 
		{
            if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Überführen))
            {
                this.ÜberführungsMenuAnzeigen();
                return true;
            }			
			if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Refresh))
			{
				this.OnRefresh();
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

        /// <summary>
        /// Checking or unchecking a delivery-note item recomputes the buttons.
        /// </summary>
        private void lvLieferscheinliste_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
        {
            this.UpdateButtons();
        }

        /// <summary>
        /// DatensatzsperrenAufheben is called on both lists whatever the disposing flag, before the
        /// components and the base are disposed.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
            if (aktLieferscheinliste != null)
            {
                aktLieferscheinliste.DatensatzsperrenAufheben();
            }
            if (aktEinkaufsliste != null)
            {
                aktEinkaufsliste.DatensatzsperrenAufheben();
            }
			if(disposing)
			{				
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KonsignationsFormular));
            this.tsÜberführen = new System.Windows.Forms.ToolStripSplitButton();
            this.miÜberführungNeuerAK = new System.Windows.Forms.ToolStripMenuItem();
            this.miÜberführungNeuerVK = new System.Windows.Forms.ToolStripMenuItem();
            this.tsPrüfen = new System.Windows.Forms.ToolStripButton();
            this.tcKonsignation = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tpVerkauf = new System.Windows.Forms.TabPage();
            this.dpVerkaufDatumBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.laDatumVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laDatumBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.kundenPicker = new WaWi.Geschäftspartner.KundenPicker();
            this.dpVerkaufDatumVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.artikelPickerVerkauf = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
            this.lArtikelVerkauf = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lKunde = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbLieferscheinliste = new WindowsControlLibrary.FocusableGroupBox();
            this.gbMeldungen = new System.Windows.Forms.GroupBox();
            this.tbMeldungenVerkauf = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.tpEinkauf = new System.Windows.Forms.TabPage();
            this.artikelPickerEinkauf = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
            this.dpDatumBisEinkauf = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.lVonEinkauf = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lBisEinkauf = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dpDatumVonEinkauf = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.lArtikelEinkauf = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lLieferant = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lieferantenPicker = new WaWi.Geschäftspartner.LieferantenPicker();
            this.gbKonsignationslisteEinkauf = new WindowsControlLibrary.FocusableGroupBox();
            this.gbMeldungenEinkauf = new System.Windows.Forms.GroupBox();
            this.tbMeldungenEinkauf = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirSplitter2 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.tcKonsignation.SuspendLayout();
            this.tpVerkauf.SuspendLayout();
            this.gbLieferscheinliste.SuspendLayout();
            this.gbMeldungen.SuspendLayout();
            this.tpEinkauf.SuspendLayout();
            this.gbKonsignationslisteEinkauf.SuspendLayout();
            this.gbMeldungenEinkauf.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(741, 12);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            this.imageList.Images.SetKeyName(21, "");
            this.imageList.Images.SetKeyName(22, "");
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(896, 12);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(599, 12);
            // 
            // tsÜberführen
            // 
            this.tsÜberführen.AutoSize = false;
            this.tsÜberführen.Enabled = false;
            this.tsÜberführen.Image = ((System.Drawing.Image)(resources.GetObject("tsÜberführen.Image")));
            this.tsÜberführen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsÜberführen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsÜberführen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsÜberführen.Name = "tsÜberführen";
            this.tsÜberführen.Size = new System.Drawing.Size(76, 36);
            this.tsÜberführen.Text = "Übergabe";
            this.tsÜberführen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsÜberführen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // miÜberführungNeuerAK
            // 
            this.miÜberführungNeuerAK.Name = "miÜberführungNeuerAK";
            this.miÜberführungNeuerAK.Size = new System.Drawing.Size(32, 19);
            this.miÜberführungNeuerAK.Text = "In Abruf(e) überführen";
            this.miÜberführungNeuerAK.Click += new System.EventHandler(this.miÜberführungNeuerLK_Click);
            // 
            // miÜberführungNeuerVK
            // 
            this.miÜberführungNeuerVK.Name = "miÜberführungNeuerVK";
            this.miÜberführungNeuerVK.Size = new System.Drawing.Size(32, 19);
            this.miÜberführungNeuerVK.Text = "In Konsignationsverbrauch(e) überführen";
            this.miÜberführungNeuerVK.Click += new System.EventHandler(this.miÜberführungNeuerVK_Click);
            // 
            // tsPrüfen
            // 
            this.tsPrüfen.AutoSize = false;
            this.tsPrüfen.Enabled = false;
            this.tsPrüfen.Image = ((System.Drawing.Image)(resources.GetObject("tsPrüfen.Image")));
            this.tsPrüfen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsPrüfen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsPrüfen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsPrüfen.Name = "tsPrüfen";
            this.tsPrüfen.Size = new System.Drawing.Size(70, 36);
            this.tsPrüfen.Text = "Prüfen";
            this.tsPrüfen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsPrüfen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // tcKonsignation
            // 
            this.tcKonsignation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tcKonsignation.ControlGuid = new System.Guid("915904c7-bdc6-4919-b82b-7757061aa3cc");
            this.tcKonsignation.Controls.Add(this.tpVerkauf);
            this.tcKonsignation.Controls.Add(this.tpEinkauf);
            this.tcKonsignation.Location = new System.Drawing.Point(0, 38);
            this.tcKonsignation.Name = "tcKonsignation";
            this.tcKonsignation.SelectedIndex = 0;
            this.tcKonsignation.Size = new System.Drawing.Size(984, 627);
            this.tcKonsignation.TabIndex = 48;
            this.tcKonsignation.SelectedIndexChanged += new System.EventHandler(this.tcKonsignation_SelectedIndexChanged);
            // 
            // tpVerkauf
            // 
            this.tpVerkauf.BackColor = System.Drawing.SystemColors.Control;
            this.tpVerkauf.Controls.Add(this.dpVerkaufDatumBis);
            this.tpVerkauf.Controls.Add(this.laDatumVon);
            this.tpVerkauf.Controls.Add(this.laDatumBis);
            this.tpVerkauf.Controls.Add(this.kundenPicker);
            this.tpVerkauf.Controls.Add(this.dpVerkaufDatumVon);
            this.tpVerkauf.Controls.Add(this.artikelPickerVerkauf);
            this.tpVerkauf.Controls.Add(this.lArtikelVerkauf);
            this.tpVerkauf.Controls.Add(this.lKunde);
            this.tpVerkauf.Controls.Add(this.gbLieferscheinliste);
            this.tpVerkauf.Location = new System.Drawing.Point(4, 24);
            this.tpVerkauf.Name = "tpVerkauf";
            this.tpVerkauf.Padding = new System.Windows.Forms.Padding(3);
            this.tpVerkauf.Size = new System.Drawing.Size(976, 599);
            this.tpVerkauf.TabIndex = 0;
            this.tpVerkauf.Text = "Verkauf";
            // 
            // dpVerkaufDatumBis
            // 
            this.dpVerkaufDatumBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dpVerkaufDatumBis.Location = new System.Drawing.Point(229, 40);
            this.dpVerkaufDatumBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dpVerkaufDatumBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dpVerkaufDatumBis.Name = "dpVerkaufDatumBis";
            this.dpVerkaufDatumBis.Size = new System.Drawing.Size(88, 21);
            this.dpVerkaufDatumBis.TabIndex = 3;
            this.dpVerkaufDatumBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dpVerkaufDatumBis.Uhrzeitmöglich = false;
            // 
            // laDatumVon
            // 
            this.laDatumVon.Location = new System.Drawing.Point(12, 40);
            this.laDatumVon.Name = "laDatumVon";
            this.laDatumVon.Size = new System.Drawing.Size(71, 21);
            this.laDatumVon.TabIndex = 4;
            this.laDatumVon.Text = "Datum von";
            this.laDatumVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laDatumBis
            // 
            this.laDatumBis.Location = new System.Drawing.Point(186, 40);
            this.laDatumBis.Name = "laDatumBis";
            this.laDatumBis.Size = new System.Drawing.Size(40, 21);
            this.laDatumBis.TabIndex = 5;
            this.laDatumBis.Text = "bis";
            this.laDatumBis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // kundenPicker
            // 
            this.kundenPicker.AnsprechpartnerPflicht = false;
            this.kundenPicker.KundenNummer = "";
            this.kundenPicker.KundeValidieren = true;
            this.kundenPicker.Location = new System.Drawing.Point(92, 13);
            this.kundenPicker.Name = "kundenPicker";
            this.kundenPicker.Size = new System.Drawing.Size(344, 21);
            this.kundenPicker.TabIndex = 0;
            // 
            // dpVerkaufDatumVon
            // 
            this.dpVerkaufDatumVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dpVerkaufDatumVon.Location = new System.Drawing.Point(92, 40);
            this.dpVerkaufDatumVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dpVerkaufDatumVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dpVerkaufDatumVon.Name = "dpVerkaufDatumVon";
            this.dpVerkaufDatumVon.Size = new System.Drawing.Size(88, 21);
            this.dpVerkaufDatumVon.TabIndex = 2;
            this.dpVerkaufDatumVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dpVerkaufDatumVon.Uhrzeitmöglich = false;
            // 
            // artikelPickerVerkauf
            // 
            this.artikelPickerVerkauf.Artikel = null;
            this.artikelPickerVerkauf.ArtikelNummer = "";
            this.artikelPickerVerkauf.ArtikelValidieren = true;
            this.artikelPickerVerkauf.Location = new System.Drawing.Point(510, 13);
            this.artikelPickerVerkauf.Name = "artikelPickerVerkauf";
            this.artikelPickerVerkauf.Size = new System.Drawing.Size(315, 21);
            this.artikelPickerVerkauf.TabIndex = 0;
            // 
            // lArtikelVerkauf
            // 
            this.lArtikelVerkauf.Location = new System.Drawing.Point(442, 13);
            this.lArtikelVerkauf.Name = "lArtikelVerkauf";
            this.lArtikelVerkauf.Size = new System.Drawing.Size(65, 21);
            this.lArtikelVerkauf.TabIndex = 9;
            this.lArtikelVerkauf.Text = "Artikel";
            this.lArtikelVerkauf.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lKunde
            // 
            this.lKunde.Location = new System.Drawing.Point(12, 13);
            this.lKunde.Name = "lKunde";
            this.lKunde.Size = new System.Drawing.Size(71, 21);
            this.lKunde.TabIndex = 8;
            this.lKunde.Text = "Kunde";
            this.lKunde.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbLieferscheinliste
            // 
            this.gbLieferscheinliste.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbLieferscheinliste.Controls.Add(this.gbMeldungen);
            this.gbLieferscheinliste.Controls.Add(this.zephirSplitter1);
            this.gbLieferscheinliste.Controls.Add(this.lvLieferscheinliste);
            this.gbLieferscheinliste.Location = new System.Drawing.Point(9, 67);
            this.gbLieferscheinliste.Name = "gbLieferscheinliste";
            this.gbLieferscheinliste.Size = new System.Drawing.Size(959, 527);
            this.gbLieferscheinliste.TabIndex = 7;
            this.gbLieferscheinliste.TabStop = false;
            this.gbLieferscheinliste.Text = "Lieferscheinliste";
            // 
            // gbMeldungen
            // 
            this.gbMeldungen.Controls.Add(this.tbMeldungenVerkauf);
            this.gbMeldungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeldungen.Location = new System.Drawing.Point(3, 432);
            this.gbMeldungen.Name = "gbMeldungen";
            this.gbMeldungen.Size = new System.Drawing.Size(953, 92);
            this.gbMeldungen.TabIndex = 48;
            this.gbMeldungen.TabStop = false;
            this.gbMeldungen.Text = "Meldungen";
            // 
            // tbMeldungenVerkauf
            // 
            this.tbMeldungenVerkauf.AcceptsReturn = true;
            this.tbMeldungenVerkauf.AcceptsTab = true;
            this.tbMeldungenVerkauf.BackColor = System.Drawing.Color.Beige;
            this.tbMeldungenVerkauf.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbMeldungenVerkauf.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMeldungenVerkauf.Location = new System.Drawing.Point(3, 17);
            this.tbMeldungenVerkauf.MaxLength = 255;
            this.tbMeldungenVerkauf.Multiline = true;
            this.tbMeldungenVerkauf.Name = "tbMeldungenVerkauf";
            this.tbMeldungenVerkauf.Protected = true;
            this.tbMeldungenVerkauf.ProtectedSperre = true;
            this.tbMeldungenVerkauf.ReadOnly = true;
            this.tbMeldungenVerkauf.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbMeldungenVerkauf.Size = new System.Drawing.Size(947, 72);
            this.tbMeldungenVerkauf.TabForwardHandling = false;
            this.tbMeldungenVerkauf.TabIndex = 0;
            this.tbMeldungenVerkauf.TabStop = false;
            // 
            // zephirSplitter1
            // 
            this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.zephirSplitter1.Location = new System.Drawing.Point(3, 417);
            this.zephirSplitter1.MinExtra = 50;
            this.zephirSplitter1.MinSize = 50;
            this.zephirSplitter1.Name = "zephirSplitter1";
            this.zephirSplitter1.Size = new System.Drawing.Size(953, 15);
            this.zephirSplitter1.TabIndex = 48;
            this.zephirSplitter1.TabStop = false;
            // 
            // tpEinkauf
            // 
            this.tpEinkauf.BackColor = System.Drawing.SystemColors.Control;
            this.tpEinkauf.Controls.Add(this.artikelPickerEinkauf);
            this.tpEinkauf.Controls.Add(this.dpDatumBisEinkauf);
            this.tpEinkauf.Controls.Add(this.lVonEinkauf);
            this.tpEinkauf.Controls.Add(this.lBisEinkauf);
            this.tpEinkauf.Controls.Add(this.dpDatumVonEinkauf);
            this.tpEinkauf.Controls.Add(this.lArtikelEinkauf);
            this.tpEinkauf.Controls.Add(this.lLieferant);
            this.tpEinkauf.Controls.Add(this.lieferantenPicker);
            this.tpEinkauf.Controls.Add(this.gbKonsignationslisteEinkauf);
            this.tpEinkauf.Location = new System.Drawing.Point(4, 24);
            this.tpEinkauf.Name = "tpEinkauf";
            this.tpEinkauf.Padding = new System.Windows.Forms.Padding(3);
            this.tpEinkauf.Size = new System.Drawing.Size(976, 599);
            this.tpEinkauf.TabIndex = 1;
            this.tpEinkauf.Text = "Einkauf";
            // 
            // artikelPickerEinkauf
            // 
            this.artikelPickerEinkauf.Artikel = null;
            this.artikelPickerEinkauf.ArtikelNummer = "";
            this.artikelPickerEinkauf.ArtikelValidieren = true;
            this.artikelPickerEinkauf.Location = new System.Drawing.Point(510, 13);
            this.artikelPickerEinkauf.Name = "artikelPickerEinkauf";
            this.artikelPickerEinkauf.Size = new System.Drawing.Size(315, 21);
            this.artikelPickerEinkauf.TabIndex = 0;
            // 
            // dpDatumBisEinkauf
            // 
            this.dpDatumBisEinkauf.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dpDatumBisEinkauf.Location = new System.Drawing.Point(229, 40);
            this.dpDatumBisEinkauf.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dpDatumBisEinkauf.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dpDatumBisEinkauf.Name = "dpDatumBisEinkauf";
            this.dpDatumBisEinkauf.Size = new System.Drawing.Size(88, 21);
            this.dpDatumBisEinkauf.TabIndex = 3;
            this.dpDatumBisEinkauf.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dpDatumBisEinkauf.Uhrzeitmöglich = false;
            // 
            // lVonEinkauf
            // 
            this.lVonEinkauf.Location = new System.Drawing.Point(12, 40);
            this.lVonEinkauf.Name = "lVonEinkauf";
            this.lVonEinkauf.Size = new System.Drawing.Size(71, 21);
            this.lVonEinkauf.TabIndex = 4;
            this.lVonEinkauf.Text = "Datum von";
            this.lVonEinkauf.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lBisEinkauf
            // 
            this.lBisEinkauf.Location = new System.Drawing.Point(186, 40);
            this.lBisEinkauf.Name = "lBisEinkauf";
            this.lBisEinkauf.Size = new System.Drawing.Size(40, 21);
            this.lBisEinkauf.TabIndex = 5;
            this.lBisEinkauf.Text = "bis";
            this.lBisEinkauf.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dpDatumVonEinkauf
            // 
            this.dpDatumVonEinkauf.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dpDatumVonEinkauf.Location = new System.Drawing.Point(92, 40);
            this.dpDatumVonEinkauf.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dpDatumVonEinkauf.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dpDatumVonEinkauf.Name = "dpDatumVonEinkauf";
            this.dpDatumVonEinkauf.Size = new System.Drawing.Size(88, 21);
            this.dpDatumVonEinkauf.TabIndex = 2;
            this.dpDatumVonEinkauf.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dpDatumVonEinkauf.Uhrzeitmöglich = false;
            // 
            // lArtikelEinkauf
            // 
            this.lArtikelEinkauf.Location = new System.Drawing.Point(442, 13);
            this.lArtikelEinkauf.Name = "lArtikelEinkauf";
            this.lArtikelEinkauf.Size = new System.Drawing.Size(65, 21);
            this.lArtikelEinkauf.TabIndex = 14;
            this.lArtikelEinkauf.Text = "Artikel";
            this.lArtikelEinkauf.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lLieferant
            // 
            this.lLieferant.Location = new System.Drawing.Point(12, 13);
            this.lLieferant.Name = "lLieferant";
            this.lLieferant.Size = new System.Drawing.Size(71, 21);
            this.lLieferant.TabIndex = 13;
            this.lLieferant.Text = "Lieferant";
            this.lLieferant.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lieferantenPicker
            // 
            this.lieferantenPicker.InStaffelpreiseRabatte = false;
            this.lieferantenPicker.Location = new System.Drawing.Point(92, 13);
            this.lieferantenPicker.Name = "lieferantenPicker";
            this.lieferantenPicker.Size = new System.Drawing.Size(344, 21);
            this.lieferantenPicker.TabIndex = 12;
            // 
            // gbKonsignationslisteEinkauf
            // 
            this.gbKonsignationslisteEinkauf.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbKonsignationslisteEinkauf.Controls.Add(this.gbMeldungenEinkauf);
            this.gbKonsignationslisteEinkauf.Controls.Add(this.zephirSplitter2);
            this.gbKonsignationslisteEinkauf.Controls.Add(this.lvKonsignationslisteEinkauf);
            this.gbKonsignationslisteEinkauf.Location = new System.Drawing.Point(9, 67);
            this.gbKonsignationslisteEinkauf.Name = "gbKonsignationslisteEinkauf";
            this.gbKonsignationslisteEinkauf.Size = new System.Drawing.Size(959, 533);
            this.gbKonsignationslisteEinkauf.TabIndex = 11;
            this.gbKonsignationslisteEinkauf.TabStop = false;
            this.gbKonsignationslisteEinkauf.Text = "Wareneingangs- und Einlagerungsliste";
            // 
            // gbMeldungenEinkauf
            // 
            this.gbMeldungenEinkauf.Controls.Add(this.tbMeldungenEinkauf);
            this.gbMeldungenEinkauf.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeldungenEinkauf.Location = new System.Drawing.Point(3, 432);
            this.gbMeldungenEinkauf.Name = "gbMeldungenEinkauf";
            this.gbMeldungenEinkauf.Size = new System.Drawing.Size(953, 98);
            this.gbMeldungenEinkauf.TabIndex = 48;
            this.gbMeldungenEinkauf.TabStop = false;
            this.gbMeldungenEinkauf.Text = "Meldungen";
            // 
            // tbMeldungenEinkauf
            // 
            this.tbMeldungenEinkauf.AcceptsReturn = true;
            this.tbMeldungenEinkauf.AcceptsTab = true;
            this.tbMeldungenEinkauf.BackColor = System.Drawing.Color.Beige;
            this.tbMeldungenEinkauf.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbMeldungenEinkauf.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMeldungenEinkauf.Location = new System.Drawing.Point(3, 17);
            this.tbMeldungenEinkauf.MaxLength = 255;
            this.tbMeldungenEinkauf.Multiline = true;
            this.tbMeldungenEinkauf.Name = "tbMeldungenEinkauf";
            this.tbMeldungenEinkauf.Protected = true;
            this.tbMeldungenEinkauf.ProtectedSperre = true;
            this.tbMeldungenEinkauf.ReadOnly = true;
            this.tbMeldungenEinkauf.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbMeldungenEinkauf.Size = new System.Drawing.Size(947, 78);
            this.tbMeldungenEinkauf.TabForwardHandling = false;
            this.tbMeldungenEinkauf.TabIndex = 0;
            this.tbMeldungenEinkauf.TabStop = false;
            // 
            // zephirSplitter2
            // 
            this.zephirSplitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.zephirSplitter2.Location = new System.Drawing.Point(3, 417);
            this.zephirSplitter2.MinExtra = 50;
            this.zephirSplitter2.MinSize = 50;
            this.zephirSplitter2.Name = "zephirSplitter2";
            this.zephirSplitter2.Size = new System.Drawing.Size(953, 15);
            this.zephirSplitter2.TabIndex = 48;
            this.zephirSplitter2.TabStop = false;
            // 
            // lvKonsignationslisteEinkauf
            // 
            this.lvKonsignationslisteEinkauf.AllowColumnReorder = true;
            this.lvKonsignationslisteEinkauf.BackColor = System.Drawing.SystemColors.Window;
            this.lvKonsignationslisteEinkauf.Dock = System.Windows.Forms.DockStyle.Top;
            this.lvKonsignationslisteEinkauf.EnableTextBox = true;
            this.lvKonsignationslisteEinkauf.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvKonsignationslisteEinkauf.FullRowSelect = true;
            this.lvKonsignationslisteEinkauf.GridLines = true;
            this.lvKonsignationslisteEinkauf.HideSelection = false;
            this.lvKonsignationslisteEinkauf.Location = new System.Drawing.Point(3, 17);
            this.lvKonsignationslisteEinkauf.Name = "lvKonsignationslisteEinkauf";
            this.lvKonsignationslisteEinkauf.Protected = false;
            this.lvKonsignationslisteEinkauf.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvKonsignationslisteEinkauf.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvKonsignationslisteEinkauf.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvKonsignationslisteEinkauf.RecoverText = "";
            this.lvKonsignationslisteEinkauf.Size = new System.Drawing.Size(953, 400);
            this.lvKonsignationslisteEinkauf.SpalteAnpassen = true;
            this.lvKonsignationslisteEinkauf.SpaltenGeschützt = new int[0];
            this.lvKonsignationslisteEinkauf.TabIndex = 0;
            this.lvKonsignationslisteEinkauf.UseCompatibleStateImageBehavior = false;
            this.lvKonsignationslisteEinkauf.View = System.Windows.Forms.View.Details;
            this.lvKonsignationslisteEinkauf.MeldungAnzeigen += new System.EventHandler(this.lvKonsignationslisteEinkauf_MeldungAnzeigen);
            // 
            // lvLieferscheinliste
            // 
            this.lvLieferscheinliste.AllowColumnReorder = true;
            this.lvLieferscheinliste.BackColor = System.Drawing.SystemColors.Window;
            this.lvLieferscheinliste.Dock = System.Windows.Forms.DockStyle.Top;
            this.lvLieferscheinliste.EnableTextBox = true;
            this.lvLieferscheinliste.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLieferscheinliste.FullRowSelect = true;
            this.lvLieferscheinliste.GridLines = true;
            this.lvLieferscheinliste.HideSelection = false;
            this.lvLieferscheinliste.Location = new System.Drawing.Point(3, 17);
            this.lvLieferscheinliste.Name = "lvLieferscheinliste";
            this.lvLieferscheinliste.Protected = false;
            this.lvLieferscheinliste.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvLieferscheinliste.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvLieferscheinliste.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvLieferscheinliste.RecoverText = "";
            this.lvLieferscheinliste.Size = new System.Drawing.Size(953, 400);
            this.lvLieferscheinliste.SpalteAnpassen = true;
            this.lvLieferscheinliste.SpaltenGeschützt = new int[0];
            this.lvLieferscheinliste.TabIndex = 0;
            this.lvLieferscheinliste.UseCompatibleStateImageBehavior = false;
            this.lvLieferscheinliste.View = System.Windows.Forms.View.Details;
            this.lvLieferscheinliste.MeldungAnzeigen += new System.EventHandler(this.lvLieferscheinliste_MeldungAnzeigen);
            // 
            // KonsignationsFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 662);
            this.Controls.Add(this.tcKonsignation);
            this.MinimumSize = new System.Drawing.Size(1000, 700);
            this.Name = "KonsignationsFormular";
            this.Text = "Konsignationsmeldung";
            this.Resize += new System.EventHandler(this.KonsignationslisteFormular_Resize);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.tcKonsignation, 0);
            this.tcKonsignation.ResumeLayout(false);
            this.tpVerkauf.ResumeLayout(false);
            this.gbLieferscheinliste.ResumeLayout(false);
            this.gbMeldungen.ResumeLayout(false);
            this.gbMeldungen.PerformLayout();
            this.tpEinkauf.ResumeLayout(false);
            this.gbKonsignationslisteEinkauf.ResumeLayout(false);
            this.gbMeldungenEinkauf.ResumeLayout(false);
            this.gbMeldungenEinkauf.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
