/*
 * Lists inspection orders in a search panel and shows the selected one read-only on three tabs:
 * master data with its instructions, the tested item, and its documents. Selecting a search row
 * loads the order by the row's ID into aktPrüfauftrag. MaskenLaden and the instruction list then
 * fill from that order, and UpdateButtons enables actions depending on whether it is null. New and
 * Edit open a separate edit form as an MDI child, and closing that form reloads this window. In
 * transfer-dialog mode only released orders can be chosen. The instruction-list selection then
 * decides whether Überführen hands back the selected instructions or every shown row through
 * AktAnweisungen, before closing with OK.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;

using CallaTia;

namespace QMModul.OBRAVO
{
	/// <summary>
	/// Zusammenfassung für PrüfauftragFormular.
	/// </summary>
	public partial class PrüfauftragFormular : ZephirBaseForm2
	{
		private ZephirTabControl    tcPrüfauftrag;
		private TabPage				tabPage1;
		private FocusableGroupBox   groupBox3;
        private MehrsprachenTextTab tabSprachenKurztext;
		private FocusableGroupBox   groupBox1;
		private ZephirDatePicker    zdtGültigBis;
		private ZephirLabel         zephirLabel7;
		private ZephirDatePicker    zdtGültigVon;
		private ZephirLabel         zephirLabel3;
		private ZephirLabel         zephirLabel12;
		private ZephirTextBox       tbVersion;
		private ZephirLabel         zephirLabel10;
        private ZephirDatePicker    zdtAngelegtAm;
		private ZephirLabel         zephirLabel6;
		private ZephirComboBox      cobStatus;
		private ZephirLabel         zephirLabel5;
		private ZephirTextBox       tbBezeichnung;
		private ZephirTextBox       tbNummer;
		private ZephirLabel         zephirLabel2;
		private ZephirLabel         zephirLabel1;
		private FocusableGroupBox   groupBox2;
		private PrüfanweisungListView lvPrüfanweisungen;
		private PrüfauftragSuchPanel   ucPrüfaufträge;
        private ZephirComboBox        cobTyp;
        private ZephirLabel           zephirLabel15;
		private TabPage				tabPage2;
		private ZephirTextBox         tbZeichnungsnummer;
        private ZephirLabel           zephirLabel9;
        private PrüfplanPicker        ucPrüfplan;
        private ZephirLabel           zephirLabel14;
        private ZephirLabel           zephirLabel13;
        private ZephirTextBox         tbPpmRate;
        private ZephirLabel           zephirLabel11;
        private TabPage               tabPage3;
        private GroupBox              groupBox4;
        private GroupBox              groupBox5;
        private DocControl            docControl;
        private ImageList             imageList2;
        private ZephirLabel           zephirLabel4;
        private PersonalModul.PersonalPicker ucPrüfer;
        private WaWi.Artikel.Artikelstamm.ArtikelPicker ucArtikel;
        private PrüfmittelPicker ucPrüfmittel;
        private WindowsControlLibrary.Benutzerverwaltung.UserPicker ucBearbeiter;
        private ToolStripButton       tsÜberführen;

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The order the mask currently shows. It is null when no row is selected or a non-released
		/// order was rejected, and UpdateButtons then disables Edit, Delete and transfer.
		/// </summary>
		private Prüfauftrag aktPrüfauftrag;
		/// <summary>
		/// Fixed at construction; it decides the toolbar layout and whether selections in the
		/// instruction list are tracked.
		/// </summary>
		private PlanFensterModus modus;
		/// <summary>
		/// Created once in Init and afterwards only cleared and refilled, so the reference returned
		/// by AktAnweisungen stays the same object for the lifetime of the window.
		/// </summary>
		private System.Collections.Generic.List<Prüfanweisung> aktAnweisungen;
        /// <summary>
        /// True means Überführen adds every shown instruction row; false means aktAnweisungen
        /// already holds the selected rows.
        /// </summary>
        private bool komplettÜberführen;

		/// <summary>
		/// Parameterless constructor for designer support only; it skips Init, so the window stays
		/// without handlers or search.
		/// </summary>
		private PrüfauftragFormular() : base(LizenzTyp.QMModul, "")
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
		}

		/// <summary>
		/// The mode is stored before InitializeComponent and Init because Init reads it to choose
		/// which toolbar buttons remain.
		/// </summary>
		public PrüfauftragFormular(PlanFensterModus modus): base(LizenzTyp.QMModul, "")
		{
			this.modus = modus;
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

            // Init must run after InitializeComponent because it wires up and configures the
            // controls created there.
            Init();
		}			

        private void Init()
        {
			// The tab control is set non-editable because changes are made only in
			// PrüfauftragEditForm, not in this mask.
			InitZephirBaseClass(ucPrüfaufträge, tcPrüfauftrag, false);
			base.SetEditable(tcPrüfauftrag, false);

            aktAnweisungen = new System.Collections.Generic.List<Prüfanweisung>();
            tsÄnderungen.Visible = true;
			// Dialog mode replaces New, Edit and Delete with the transfer button; in normal mode
			// the dialog buttons are hidden instead.
			if (modus == PlanFensterModus.DialogÜberführung)
			{
                // The instruction list is still empty at this point, so this always starts as
                // true: transferring without any row selection hands back every instruction.
                komplettÜberführen = lvPrüfanweisungen.SelectedItems.Count == 0;
                lvPrüfanweisungen.Protected = false;

				toolStripBase.Items.Remove(tsNeu);
                toolStripBase.Items.Remove(tsBearbeiten);
                toolStripBase.Items.Remove(tsLöschen);
                // Index 1 places the transfer button second in the toolbar, where the removed New
                // button stood.
                toolStripBase.Items.Insert(1, tsÜberführen);
            }
			else
			{
                buAbbrechen.Visible = false;
                buOK.Visible = false;
                buErweitern.Visible = false;
			}

            // Save and discard are removed in both modes because editing happens in the separate
            // edit form.
            toolStripBase.Items.Remove(tsSpeichern);
            toolStripBase.Items.Remove(tsVerwerfen);

			ucPrüfaufträge.VorauswahlSetzen(null);
            ucPrüfaufträge.SucheBeginnen();
			ucPrüfaufträge.SuchfeldFokussieren();
			// Starting with no current order means the UpdateButtons call at the end leaves only
			// New enabled.
			aktPrüfauftrag = null;

            // These handlers are attached only after the first search has run, so the initial
            // result set does not raise selection events through them.
            ucPrüfaufträge.ActiveListView.SelectedIndexChanged += new System.EventHandler(PrüfauftragListView_SelectedIndexChanged);
            ucPrüfaufträge.ActiveListView.ItemActivate += new EventHandler(PrüfauftragListView_ItemActivate);

            // The multilingual short-text tab needs the current user before any text is assigned
            // to it in MaskenLaden.
            tabSprachenKurztext.User = user;

            DocPfad pfad = new DocPfad(user);
            // Documents for orders are kept in the table "PruefauftragDokumente" under the order
            // path from DocPfad.
            docControl.Initialize("PruefauftragDokumente", 1, pfad.Pruefauftraege);

            // With aktPrüfauftrag still null, MaskenLaden returns at once here, so the mask stays
            // empty until a row is selected.
            MaskenLaden();
            UpdateButtons();
        }	

        /// <summary>
        /// The transfer button is handled here because the base class dispatches only its own
        /// toolbar items; every other click is passed on unchanged.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == tsÜberführen)
            {
                Überführen();
            }
            else
            {
                base.OnToolstripItemClick(e);
            }
        }

        /// <summary>
        /// Example: with three instruction rows shown and none selected, all three are added; with
        /// rows two and three selected, aktAnweisungen already holds just those two and nothing is
        /// added here.
        /// </summary>
        private void Überführen()
        {
            // In full mode the list is filled only here, just before closing, from the rows
            // currently shown; in position mode it already holds what the selection handler
            // collected.
            if(komplettÜberführen)
            {
                foreach(ListViewItem i in lvPrüfanweisungen.Items)
                {
                    aktAnweisungen.Add((Prüfanweisung)i.Tag);
                }
            }

            // Setting DialogResult before Close lets the caller see OK and then read
            // AktAnweisungen.
            DialogResult = DialogResult.OK;
            Close();
        }

		/// <summary>
		/// A new, unsaved order becomes the current order and is opened in the edit form; the
		/// Closed handler later reloads this window.
		/// </summary>
		protected override void Neu()
		{
			aktPrüfauftrag = new Prüfauftrag();
            PrüfauftragEditForm form = ShowPrüfauftragEditForm(aktPrüfauftrag);
            if(form != null)
            {
                // Subscribing to Closed is how this window learns that editing finished, so it can
                // refresh the mask and the search list.
                form.Closed += new System.EventHandler(PrüfauftragEditForm_Closed);
                form.Activate();
            }
		}			


		protected override void Bearbeiten()
		{
			// Without a current order there is nothing to edit, so the call does nothing.
			if(aktPrüfauftrag == null) return;

			try
			{
				// QueryEditmode throws ApplicationException when the order cannot be edited; the
				// message is shown and no edit form is opened.
				aktPrüfauftrag.QueryEditmode();

                PrüfauftragEditForm form = ShowPrüfauftragEditForm(aktPrüfauftrag);
                if(form != null)
                {
                    form.Closed += new System.EventHandler(PrüfauftragEditForm_Closed);
                    form.Activate();
                }
			}
            catch(ApplicationException exc)
			{
                MessageBox.Show(this, exc.Message);
			}
		}

		protected override void Löschen()
		{
			if(aktPrüfauftrag == null) return;

			// The order's name is inserted into the translated question through the {0}
			// placeholder; only Yes proceeds.
			if(MessageBox.Show(this,
				Sprachtools.Translate("Möchten Sie Prüfauftrag \"{0}\" wirklich löschen?", aktPrüfauftrag.Bezeichnung),
				Sprachtools.Translate("Prüfauftrag löschen"),
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
                    // Deletion failures are reported through ZephirEvents and leave the current
                    // order and mask unchanged.
                    aktPrüfauftrag.Delete();

                    // The document control has to be activated for this order before its document
                    // column can be removed; both happen after the order itself is deleted.
                    docControl.Activate(aktPrüfauftrag.ID, "");
                    docControl.KillColumn(aktPrüfauftrag.ID);
					aktPrüfauftrag = null;
                    // The mask is emptied and the search re-run so the removed order's data and
                    // row are no longer shown.
                    LeereMaskeLaden(tcPrüfauftrag);
                    ucPrüfaufträge.SucheBeginnen();
				}
				catch(ApplicationException exc)
				{
					ZephirEvents.Notification(exc);
				}
			}
		}

		protected override void Neuladen()
		{
			// The mask is refreshed from the current order before the base class performs its own
			// reload.
			MaskenLaden();

			base.Neuladen();
		}

		/// <summary>
		/// Change overview and history are deliberately empty for inspection orders.
		/// </summary>
		protected override void ÄnderungsÜbersicht() { }

		protected override void ÄnderungsHistorie() { }

        /// <summary>
        /// The edit form is registered as an MDI child of this window and returned so the caller
        /// can attach its Closed handler.
        /// </summary>
        private PrüfauftragEditForm ShowPrüfauftragEditForm(Prüfauftrag prüfauftrag)
        {
            PrüfauftragEditForm frm = new PrüfauftragEditForm(prüfauftrag);
            MdiHelper.AddChild(frm, this);

            return frm;
        }

		/// <summary>
		/// Transfer, edit and delete need a current order; New is always available.
		/// </summary>
		protected override void UpdateButtons()
		{
			if(aktPrüfauftrag == null)
			{
				tsNeu.Enabled = true;
				tsBearbeiten.Enabled = false;
				tsLöschen.Enabled = false;
                tsÜberführen.Enabled = false;
			}
			else
			{
				tsNeu.Enabled = true;
				tsBearbeiten.Enabled = true;
				tsLöschen.Enabled = true;
                tsÜberführen.Enabled = true;
			}
		}

		private void tcPrüfauftrag_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(tcPrüfauftrag.SelectedTab == tabPage1 ||
				tcPrüfauftrag.SelectedTab == tabPage2 ||
                tcPrüfauftrag.SelectedTab == tabPage3)
			{ 
                // Switching tabs returns focus to the order list so keyboard navigation stays
                // there.
                ucPrüfaufträge.ActiveListView.Focus();
			}
		}

		/// <summary>
		/// Fills the read-only mask from aktPrüfauftrag; nothing happens when it is null.
		/// </summary>
		protected override void MaskenLaden()
		{
			if(aktPrüfauftrag == null) return;

			tbNummer.Text         = aktPrüfauftrag.Nummer;
			tbBezeichnung.Text    = aktPrüfauftrag.Bezeichnung;
			tbVersion.Text        = aktPrüfauftrag.Version.ToString();

			// AngelegtAm is cast to ZephirDate because the date picker takes a ZephirDate value,
			// while the validity dates are assigned directly.
			zdtAngelegtAm.ZephirValue = (ZephirDate)aktPrüfauftrag.AngelegtAm;
			zdtGültigVon.ZephirValue  = aktPrüfauftrag.GültigVon;
			zdtGültigBis.ZephirValue  = aktPrüfauftrag.GültigBis;

			// Which picker is visible depends on the type: goods receipt and goods issue show an
			// article, Prüfmittel shows a test device. Other types leave both pickers as they
			// were.
			if(aktPrüfauftrag.Typ == PrüfauftragTyp.Wareneingang ||
               aktPrüfauftrag.Typ == PrüfauftragTyp.Warenausgang)
            {
                ucPrüfmittel.Visible = false;
                ucArtikel.Visible = true;
                // The cast goes through object because Prüfling is declared as a different type;
                // it throws InvalidCastException if the stored item does not match the order type.
                ucArtikel.Artikel = (WaWi.Artikel.Artikelstamm.Artikel)(object)aktPrüfauftrag.Prüfling;
			}
            else if(aktPrüfauftrag.Typ == PrüfauftragTyp.Prüfmittel)
            {
                ucArtikel.Visible = false;
                ucPrüfmittel.Visible = true;
                ucPrüfmittel.Prüfmittel = (Prüfmittel)(object)aktPrüfauftrag.Prüfling;
            }

            ucBearbeiter.Mitarbeiter = aktPrüfauftrag.Bearbeiter;			
            // Type and status are shown by their enum names, e.g. type Wareneingang shows the text
            // "Wareneingang".
            cobTyp.Text = aktPrüfauftrag.Typ.ToString();
            cobStatus.Text = aktPrüfauftrag.Status.ToString();
            // The ppm rate comes from the order's own plan and is left empty when the order has
            // none.
            tbPpmRate.Text = aktPrüfauftrag.Prüfplan != null ? aktPrüfauftrag.Prüfplan.PpmRate.ToString() : "";
            ucPrüfer.Mitarbeiter = aktPrüfauftrag.Prüfer;
			tabSprachenKurztext.MehrsprachenText = aktPrüfauftrag.KurzText;

            // An ArgumentOutOfRangeException from the document control is ignored so that the rest
            // of the mask still loads when the documents cannot be activated.
            try
            {
                // The document control is opened for this order's ID, with the order number as
                // second argument.
                docControl.Activate(aktPrüfauftrag.ID, aktPrüfauftrag.Nummer.ToString());
            }
            catch(ArgumentOutOfRangeException)
            { }

			if(aktPrüfauftrag.Prüfling != null)
			{
				tbZeichnungsnummer.Text = aktPrüfauftrag.Prüfling.Zeichnungsnummer;
				// A PrüfplanID of 0 means the tested item has no plan, so the plan picker and
				// instruction list are left unchanged.
				if(aktPrüfauftrag.Prüfling.PrüfplanID != 0)
				{
					// This plan is loaded from the tested item's PrüfplanID, not from
					// aktPrüfauftrag.Prüfplan, which supplies the ppm rate above and the
					// instruction list in the selection handler.
					ucPrüfplan.Prüfplan = new Prüfplan(aktPrüfauftrag.Prüfling.PrüfplanID);
                    lvPrüfanweisungen.FillListView(ucPrüfplan.Prüfplan);
				}
			}
		}		

		/// <summary>
		/// Always true, so the base class continues without prompting to save changes.
		/// </summary>
		protected override bool Speicherabfrage()
		{
			return true;
		}		

		/// <summary>
		/// Gives the base class the current order as its record; null while nothing is selected.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return aktPrüfauftrag;
			}
		}

        /// <summary>
        /// Instructions selected for transfer; read by the caller after the dialog closes with OK.
        /// </summary>
        public System.Collections.Generic.List<Prüfanweisung> AktAnweisungen
        {
            get
            {
                return aktAnweisungen;
            }
        }

		#region Ereignisbehandlung

        /// <summary>
        /// Central handler for the search list: it replaces the current order, refills mask and
        /// instruction list, and updates the buttons.
        /// </summary>
        private void PrüfauftragListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Every new order selection resets the transfer caption to full mode; the instruction
            // rows are refilled below and no row is selected yet.
            this.tsÜberführen.Text = Sprachtools.Translate("Komplett");

            if (ucPrüfaufträge.ActiveListView.SelectedItems.Count > 0)
			{
                // Each search row's Tag holds the order ID as int, and a fresh Prüfauftrag is
                // built from it on every selection change.
                aktPrüfauftrag = new Prüfauftrag((int)ucPrüfaufträge.ActiveListView.SelectedItems[0].Tag);

                // In dialog mode an order that is not released is rejected before the mask is
                // loaded; the current order, mask and instruction list are cleared so nothing
                // can be transferred.
                if (modus == PlanFensterModus.DialogÜberführung && aktPrüfauftrag.Status != PrüfauftragStatus.Freigegeben)
                {
                    MessageBox.Show(
                        this,
                        Sprachtools.Translate("Der ausgewählte Prüfauftrag ist nicht zur Verwendung freigegeben!"),
                        Sprachtools.Translate("Achtung!"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);

                    aktPrüfauftrag = null;
                    lvPrüfanweisungen.Items.Clear();
                    this.miDatensatzÄnderungen.Enabled = false;
                    LeereMaskeLaden(tcPrüfauftrag);
                    UpdateButtons();
                    return;
                }

				// The record-changes menu entry is available only while a valid order is loaded.
				this.miDatensatzÄnderungen.Enabled = true;

				MaskenLaden();

                // Clearing before refilling matters because MaskenLaden may already have filled
                // the list from the tested item's plan; without the clear the rows would appear
                // twice.
                lvPrüfanweisungen.Items.Clear();
                if (aktPrüfauftrag.Prüfplan != null)
                {
                    lvPrüfanweisungen.FillListView(aktPrüfauftrag.Prüfplan);
                }

            }
			else
			{
				// With no selected row the current order is dropped, and the mask and instruction
				// list are cleared to match.
				aktPrüfauftrag = null;
                if (ucPrüfaufträge.ActiveListView.FocusedItem != null)
                {
                    ucPrüfaufträge.ActiveListView.FocusedItem.Selected = false;
                }
                lvPrüfanweisungen.Items.Clear();
                this.miDatensatzÄnderungen.Enabled = false;
				LeereMaskeLaden(tcPrüfauftrag);
			}

			UpdateButtons();
            // Focus goes back to the search list so keyboard navigation continues there after the
            // mask is reloaded.
            ucPrüfaufträge.ActiveListView.Focus();
        }	

		private void PrüfauftragListView_ItemActivate(object sender, EventArgs e)
		{
            // Activating a search row opens the edit form, the same as the Edit button, but only
            // while a row is selected.
            if (ucPrüfaufträge.ActiveListView.SelectedItems.Count > 0)
			{
				Bearbeiten();
			}
		}

		/// <summary>
		/// Closing the edit form refreshes this window and then detaches the handler; removing a
		/// new delegate works because delegates with the same target and method compare equal.
		/// </summary>
		private void PrüfauftragEditForm_Closed(object sender, EventArgs e)
		{
            if(ucPrüfaufträge.ActiveListView.Columns.Count > 0)
            {
			    // Reloading is skipped while the search list has no columns.
			    Neuladen();
            }
            ((Form)sender).Closed -= new EventHandler(PrüfauftragEditForm_Closed);
		}		

		/// <summary>
		/// Keeps the button caption, aktAnweisungen and komplettÜberführen consistent with the
		/// instruction rows selected right now.
		/// </summary>
		private void lvPrüfanweisungen_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Selection tracking is only needed when instructions are handed back in dialog mode.
			if(modus != PlanFensterModus.DialogÜberführung)
			{
				return;
			}

			// Example: selecting only row four sets the caption to "Position" and the list to that
			// one instruction.
			if(lvPrüfanweisungen.SelectedItems.Count == 1)
			{
                this.tsÜberführen.Text = Sprachtools.Translate("Position");
				aktAnweisungen.Clear();
				aktAnweisungen.Add((Prüfanweisung)lvPrüfanweisungen.SelectedItems[0].Tag);
                komplettÜberführen = false;
			}
			else if(lvPrüfanweisungen.SelectedItems.Count > 1)
			{
                this.tsÜberführen.Text = Sprachtools.Translate("Positionen");
				// With more than one row selected, the list is rebuilt from all currently
				// selected rows.
				aktAnweisungen.Clear();
				foreach(ListViewItem i in lvPrüfanweisungen.SelectedItems)
				{
					aktAnweisungen.Add((Prüfanweisung)i.Tag);
				}
                komplettÜberführen = false;
			}
			else
			{
                this.tsÜberführen.Text = Sprachtools.Translate("Komplett");
				aktAnweisungen.Clear();
                komplettÜberführen = true;
			}			
		}

        private void lvPrüfanweisungen_Leave(object sender, EventArgs e)
        {
            // Leaving the instruction list drops its selection and runs the selection handler
            // directly, which switches back to full transfer with an empty list.
            lvPrüfanweisungen.SelectedItems.Clear();
            // Passing null sender and arguments is fine because the handler reads neither.
            lvPrüfanweisungen_SelectedIndexChanged(null, null);
        }        

		#endregion Ereignisbehandlung
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only with disposing true are the designer components, such as imageList2, disposed;
			// the base class is always called afterwards.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrüfauftragFormular));
            this.tcPrüfauftrag = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox2 = new WindowsControlLibrary.FocusableGroupBox();
            this.lvPrüfanweisungen = new QMModul.OBRAVO.PrüfanweisungListView();
            this.groupBox3 = new WindowsControlLibrary.FocusableGroupBox();
            this.tabSprachenKurztext = new WindowsControlLibrary.SpecialControls.MehrsprachenTextTab();
            this.groupBox1 = new WindowsControlLibrary.FocusableGroupBox();
            this.ucPrüfer = new PersonalModul.PersonalPicker();
            this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.zephirLabel15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zdtGültigBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zdtGültigVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucBearbeiter = new WindowsControlLibrary.Benutzerverwaltung.UserPicker();
            this.zephirLabel12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbVersion = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zdtAngelegtAm = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobStatus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ucArtikel = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
            this.ucPrüfmittel = new QMModul.PrüfmittelPicker();
            this.zephirLabel13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbZeichnungsnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbPpmRate = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.ucPrüfplan = new QMModul.OBRAVO.PrüfplanPicker();
            this.zephirLabel14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.docControl = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.ucPrüfaufträge = new QMModul.OBRAVO.PrüfauftragSuchPanel();
            this.tsÜberführen = new System.Windows.Forms.ToolStripButton();
            this.tcPrüfauftrag.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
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
            // 
            // tcPrüfauftrag
            // 
            this.tcPrüfauftrag.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcPrüfauftrag.ControlGuid = new System.Guid("81f8dd4e-de00-4862-bea6-0cfb53dcadcf");
            this.tcPrüfauftrag.Controls.Add(this.tabPage1);
            this.tcPrüfauftrag.Controls.Add(this.tabPage2);
            this.tcPrüfauftrag.Controls.Add(this.tabPage3);
            this.tcPrüfauftrag.Location = new System.Drawing.Point(396, 46);
            this.tcPrüfauftrag.Name = "tcPrüfauftrag";
            this.tcPrüfauftrag.SelectedIndex = 0;
            this.tcPrüfauftrag.Size = new System.Drawing.Size(568, 617);
            this.tcPrüfauftrag.TabIndex = 48;
            this.tcPrüfauftrag.SelectedIndexChanged += new System.EventHandler(this.tcPrüfauftrag_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(560, 589);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Prüfauftrag";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.lvPrüfanweisungen);
            this.groupBox2.Location = new System.Drawing.Point(2, 164);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(556, 232);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Prüfanweisungen";
            // 
            // lvPrüfanweisungen
            // 
            this.lvPrüfanweisungen.AllowColumnReorder = true;
            this.lvPrüfanweisungen.AllowDrop = true;
            this.lvPrüfanweisungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvPrüfanweisungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPrüfanweisungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPrüfanweisungen.FullRowSelect = true;
            this.lvPrüfanweisungen.GridLines = true;
            this.lvPrüfanweisungen.HideSelection = false;
            this.lvPrüfanweisungen.Location = new System.Drawing.Point(3, 17);
            this.lvPrüfanweisungen.MultiSelect = true;
            this.lvPrüfanweisungen.Name = "lvPrüfanweisungen";
            this.lvPrüfanweisungen.Protected = false;
            this.lvPrüfanweisungen.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvPrüfanweisungen.RecoverConditions = new bool[5];
            this.lvPrüfanweisungen.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvPrüfanweisungen.RecoverText = "";
            this.lvPrüfanweisungen.Size = new System.Drawing.Size(550, 212);
            this.lvPrüfanweisungen.SpalteAnpassen = true;
            this.lvPrüfanweisungen.SpaltenGeschützt = new int[14];
            this.lvPrüfanweisungen.TabIndex = 0;
            this.lvPrüfanweisungen.UseCompatibleStateImageBehavior = false;
            this.lvPrüfanweisungen.View = System.Windows.Forms.View.Details;
            this.lvPrüfanweisungen.SelectedIndexChanged += new System.EventHandler(this.lvPrüfanweisungen_SelectedIndexChanged);
            this.lvPrüfanweisungen.Leave += new System.EventHandler(this.lvPrüfanweisungen_Leave);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.tabSprachenKurztext);
            this.groupBox3.Location = new System.Drawing.Point(2, 402);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(556, 186);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Kurztext";
            // 
            // tabSprachenKurztext
            // 
            this.tabSprachenKurztext.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabSprachenKurztext.ControlGuid = new System.Guid("09409dc3-19f7-430f-863a-f90050adfdba");
            this.tabSprachenKurztext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSprachenKurztext.ItemSize = new System.Drawing.Size(52, 18);
            this.tabSprachenKurztext.Location = new System.Drawing.Point(3, 17);
            this.tabSprachenKurztext.MehrsprachenText = null;
            this.tabSprachenKurztext.Name = "tabSprachenKurztext";
            this.tabSprachenKurztext.PaletteMehrsprache = null;
            this.tabSprachenKurztext.Protected = true;
            this.tabSprachenKurztext.SelectedIndex = 0;
            this.tabSprachenKurztext.Size = new System.Drawing.Size(550, 166);
            this.tabSprachenKurztext.TabIndex = 5;
            this.tabSprachenKurztext.Text = "MehrsprachenTextTab";
            this.tabSprachenKurztext.User = null;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.ucPrüfer);
            this.groupBox1.Controls.Add(this.zephirLabel4);
            this.groupBox1.Controls.Add(this.cobTyp);
            this.groupBox1.Controls.Add(this.zephirLabel15);
            this.groupBox1.Controls.Add(this.zdtGültigBis);
            this.groupBox1.Controls.Add(this.zephirLabel7);
            this.groupBox1.Controls.Add(this.zdtGültigVon);
            this.groupBox1.Controls.Add(this.zephirLabel3);
            this.groupBox1.Controls.Add(this.ucBearbeiter);
            this.groupBox1.Controls.Add(this.zephirLabel12);
            this.groupBox1.Controls.Add(this.tbVersion);
            this.groupBox1.Controls.Add(this.zephirLabel10);
            this.groupBox1.Controls.Add(this.zdtAngelegtAm);
            this.groupBox1.Controls.Add(this.zephirLabel6);
            this.groupBox1.Controls.Add(this.cobStatus);
            this.groupBox1.Controls.Add(this.zephirLabel5);
            this.groupBox1.Controls.Add(this.tbBezeichnung);
            this.groupBox1.Controls.Add(this.tbNummer);
            this.groupBox1.Controls.Add(this.zephirLabel2);
            this.groupBox1.Controls.Add(this.zephirLabel1);
            this.groupBox1.Location = new System.Drawing.Point(2, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(556, 161);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Stammdaten";
            // 
            // ucPrüfer
            // 
            this.ucPrüfer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPrüfer.BewerberAusblenden = false;
            this.ucPrüfer.Location = new System.Drawing.Point(90, 104);
            this.ucPrüfer.Mitarbeiter = null;
            this.ucPrüfer.Name = "ucPrüfer";
            this.ucPrüfer.Size = new System.Drawing.Size(262, 21);
            this.ucPrüfer.TabIndex = 56;
            // 
            // zephirLabel4
            // 
            this.zephirLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel4.Location = new System.Drawing.Point(8, 104);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(48, 21);
            this.zephirLabel4.TabIndex = 55;
            this.zephirLabel4.Text = "Prüfer";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobTyp
            // 
            this.cobTyp.FormattingEnabled = true;
            this.cobTyp.Location = new System.Drawing.Point(192, 20);
            this.cobTyp.Name = "cobTyp";
            this.cobTyp.SelectedID = 0;
            this.cobTyp.Size = new System.Drawing.Size(160, 23);
            this.cobTyp.TabIndex = 54;
            // 
            // zephirLabel15
            // 
            this.zephirLabel15.Location = new System.Drawing.Point(163, 20);
            this.zephirLabel15.Name = "zephirLabel15";
            this.zephirLabel15.Size = new System.Drawing.Size(26, 21);
            this.zephirLabel15.TabIndex = 53;
            this.zephirLabel15.Text = "Typ";
            this.zephirLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zdtGültigBis
            // 
            this.zdtGültigBis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zdtGültigBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtGültigBis.Location = new System.Drawing.Point(442, 104);
            this.zdtGültigBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtGültigBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtGültigBis.Name = "zdtGültigBis";
            this.zdtGültigBis.Size = new System.Drawing.Size(101, 21);
            this.zdtGültigBis.TabIndex = 40;
            this.zdtGültigBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.zdtGültigBis.Uhrzeitmöglich = false;
            // 
            // zephirLabel7
            // 
            this.zephirLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel7.Location = new System.Drawing.Point(356, 104);
            this.zephirLabel7.Name = "zephirLabel7";
            this.zephirLabel7.Size = new System.Drawing.Size(57, 21);
            this.zephirLabel7.TabIndex = 39;
            this.zephirLabel7.Text = "gültig bis";
            this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zdtGültigVon
            // 
            this.zdtGültigVon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zdtGültigVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtGültigVon.Location = new System.Drawing.Point(442, 77);
            this.zdtGültigVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtGültigVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtGültigVon.Name = "zdtGültigVon";
            this.zdtGültigVon.Size = new System.Drawing.Size(101, 21);
            this.zdtGültigVon.TabIndex = 38;
            this.zdtGültigVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.zdtGültigVon.Uhrzeitmöglich = false;
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel3.Location = new System.Drawing.Point(356, 76);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(59, 21);
            this.zephirLabel3.TabIndex = 29;
            this.zephirLabel3.Text = "gültig von";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBearbeiter
            // 
            this.ucBearbeiter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucBearbeiter.Location = new System.Drawing.Point(90, 76);
            this.ucBearbeiter.Name = "ucBearbeiter";
            this.ucBearbeiter.Size = new System.Drawing.Size(262, 21);
            this.ucBearbeiter.TabIndex = 28;
            // 
            // zephirLabel12
            // 
            this.zephirLabel12.Location = new System.Drawing.Point(8, 76);
            this.zephirLabel12.Name = "zephirLabel12";
            this.zephirLabel12.Size = new System.Drawing.Size(64, 21);
            this.zephirLabel12.TabIndex = 22;
            this.zephirLabel12.Text = "Bearbeiter";
            this.zephirLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbVersion
            // 
            this.tbVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbVersion.BackColor = System.Drawing.Color.Beige;
            this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVersion.Location = new System.Drawing.Point(442, 131);
            this.tbVersion.MaxLength = 32767;
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Protected = true;
            this.tbVersion.ReadOnly = true;
            this.tbVersion.Size = new System.Drawing.Size(100, 21);
            this.tbVersion.TabIndex = 19;
            this.tbVersion.TabStop = false;
            // 
            // zephirLabel10
            // 
            this.zephirLabel10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel10.Location = new System.Drawing.Point(356, 132);
            this.zephirLabel10.Name = "zephirLabel10";
            this.zephirLabel10.Size = new System.Drawing.Size(49, 21);
            this.zephirLabel10.TabIndex = 17;
            this.zephirLabel10.Text = "Version";
            this.zephirLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zdtAngelegtAm
            // 
            this.zdtAngelegtAm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zdtAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtAngelegtAm.Location = new System.Drawing.Point(442, 48);
            this.zdtAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtAngelegtAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtAngelegtAm.Name = "zdtAngelegtAm";
            this.zdtAngelegtAm.Protected = true;
            this.zdtAngelegtAm.Size = new System.Drawing.Size(101, 21);
            this.zdtAngelegtAm.TabIndex = 11;
            this.zdtAngelegtAm.TabStop = false;
            this.zdtAngelegtAm.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.zdtAngelegtAm.Uhrzeitmöglich = false;
            // 
            // zephirLabel6
            // 
            this.zephirLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel6.Location = new System.Drawing.Point(356, 48);
            this.zephirLabel6.Name = "zephirLabel6";
            this.zephirLabel6.Size = new System.Drawing.Size(76, 21);
            this.zephirLabel6.TabIndex = 10;
            this.zephirLabel6.Text = "angelegt am";
            this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobStatus
            // 
            this.cobStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cobStatus.FormattingEnabled = true;
            this.cobStatus.Location = new System.Drawing.Point(442, 20);
            this.cobStatus.Name = "cobStatus";
            this.cobStatus.SelectedID = 0;
            this.cobStatus.Size = new System.Drawing.Size(100, 23);
            this.cobStatus.TabIndex = 9;
            // 
            // zephirLabel5
            // 
            this.zephirLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel5.Location = new System.Drawing.Point(356, 20);
            this.zephirLabel5.Name = "zephirLabel5";
            this.zephirLabel5.Size = new System.Drawing.Size(42, 21);
            this.zephirLabel5.TabIndex = 8;
            this.zephirLabel5.Text = "Status";
            this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBezeichnung.Location = new System.Drawing.Point(90, 48);
            this.tbBezeichnung.MaxLength = 32767;
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(262, 21);
            this.tbBezeichnung.TabIndex = 4;
            // 
            // tbNummer
            // 
            this.tbNummer.Location = new System.Drawing.Point(90, 20);
            this.tbNummer.MaxLength = 32767;
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(49, 21);
            this.tbNummer.TabIndex = 3;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(8, 48);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(78, 21);
            this.zephirLabel2.TabIndex = 1;
            this.zephirLabel2.Text = "Bezeichnung";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(8, 20);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(56, 21);
            this.zephirLabel1.TabIndex = 0;
            this.zephirLabel1.Text = "Nummer";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox4);
            this.tabPage2.Location = new System.Drawing.Point(4, 24);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(560, 589);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Prüfling";
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.ucArtikel);
            this.groupBox4.Controls.Add(this.ucPrüfmittel);
            this.groupBox4.Controls.Add(this.zephirLabel13);
            this.groupBox4.Controls.Add(this.tbZeichnungsnummer);
            this.groupBox4.Controls.Add(this.zephirLabel11);
            this.groupBox4.Controls.Add(this.zephirLabel9);
            this.groupBox4.Controls.Add(this.tbPpmRate);
            this.groupBox4.Controls.Add(this.ucPrüfplan);
            this.groupBox4.Controls.Add(this.zephirLabel14);
            this.groupBox4.Location = new System.Drawing.Point(2, 0);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(556, 133);
            this.groupBox4.TabIndex = 65;
            this.groupBox4.TabStop = false;
            // 
            // ucArtikel
            // 
            this.ucArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucArtikel.Artikel = null;
            this.ucArtikel.ArtikelNummer = "";
            this.ucArtikel.ArtikelValidieren = true;
            this.ucArtikel.Location = new System.Drawing.Point(98, 20);
            this.ucArtikel.Name = "ucArtikel";
            this.ucArtikel.Size = new System.Drawing.Size(328, 21);
            this.ucArtikel.Suchmodus = false;
            this.ucArtikel.TabIndex = 66;
            // 
            // ucPrüfmittel
            // 
            this.ucPrüfmittel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPrüfmittel.Location = new System.Drawing.Point(98, 20);
            this.ucPrüfmittel.Name = "ucPrüfmittel";
            this.ucPrüfmittel.Prüfmittel = null;
            this.ucPrüfmittel.Size = new System.Drawing.Size(328, 21);
            this.ucPrüfmittel.TabIndex = 65;
            // 
            // zephirLabel13
            // 
            this.zephirLabel13.Location = new System.Drawing.Point(8, 20);
            this.zephirLabel13.Name = "zephirLabel13";
            this.zephirLabel13.Size = new System.Drawing.Size(49, 21);
            this.zephirLabel13.TabIndex = 59;
            this.zephirLabel13.Text = "Prüfling";
            this.zephirLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbZeichnungsnummer
            // 
            this.tbZeichnungsnummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbZeichnungsnummer.Location = new System.Drawing.Point(98, 76);
            this.tbZeichnungsnummer.MaxLength = 32767;
            this.tbZeichnungsnummer.Name = "tbZeichnungsnummer";
            this.tbZeichnungsnummer.Size = new System.Drawing.Size(328, 21);
            this.tbZeichnungsnummer.TabIndex = 64;
            // 
            // zephirLabel11
            // 
            this.zephirLabel11.Location = new System.Drawing.Point(8, 104);
            this.zephirLabel11.Name = "zephirLabel11";
            this.zephirLabel11.Size = new System.Drawing.Size(83, 21);
            this.zephirLabel11.TabIndex = 57;
            this.zephirLabel11.Text = "zul. ppm-Rate";
            this.zephirLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel9
            // 
            this.zephirLabel9.Location = new System.Drawing.Point(8, 76);
            this.zephirLabel9.Name = "zephirLabel9";
            this.zephirLabel9.Size = new System.Drawing.Size(66, 21);
            this.zephirLabel9.TabIndex = 63;
            this.zephirLabel9.Text = "Zeichn. Nr.";
            this.zephirLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPpmRate
            // 
            this.tbPpmRate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tbPpmRate.Location = new System.Drawing.Point(98, 104);
            this.tbPpmRate.MaxLength = 32767;
            this.tbPpmRate.Name = "tbPpmRate";
            this.tbPpmRate.Size = new System.Drawing.Size(50, 21);
            this.tbPpmRate.TabIndex = 58;
            this.toolTip.SetToolTip(this.tbPpmRate, "Gibt an, wieviele Teile von 1 Mio. Teilen fehlerhaft sein dürfen.");
            // 
            // ucPrüfplan
            // 
            this.ucPrüfplan.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPrüfplan.Location = new System.Drawing.Point(98, 48);
            this.ucPrüfplan.Name = "ucPrüfplan";
            this.ucPrüfplan.Prüfplan = null;
            this.ucPrüfplan.Size = new System.Drawing.Size(328, 21);
            this.ucPrüfplan.TabIndex = 62;
            // 
            // zephirLabel14
            // 
            this.zephirLabel14.Location = new System.Drawing.Point(8, 48);
            this.zephirLabel14.Name = "zephirLabel14";
            this.zephirLabel14.Size = new System.Drawing.Size(53, 21);
            this.zephirLabel14.TabIndex = 60;
            this.zephirLabel14.Text = "Prüfplan";
            this.zephirLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox5);
            this.tabPage3.Location = new System.Drawing.Point(4, 24);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(560, 589);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Dokumente";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.docControl);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox5.Location = new System.Drawing.Point(0, 0);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(560, 589);
            this.groupBox5.TabIndex = 0;
            this.groupBox5.TabStop = false;
            // 
            // docControl
            // 
            this.docControl.Activated = false;
            this.docControl.DocDataTable = null;
            this.docControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.docControl.HalfProtected = false;
            this.docControl.Location = new System.Drawing.Point(3, 17);
            this.docControl.Name = "docControl";
            this.docControl.Protected = false;
            this.docControl.RootName = null;
            this.docControl.Size = new System.Drawing.Size(554, 569);
            this.docControl.TabIndex = 6;
            this.docControl.TableName = null;
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "");
            this.imageList2.Images.SetKeyName(1, "");
            // 
            // ucPrüfaufträge
            // 
            this.ucPrüfaufträge.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ucPrüfaufträge.AutomatischeSuche = true;
            this.ucPrüfaufträge.Location = new System.Drawing.Point(0, 46);
            this.ucPrüfaufträge.Name = "ucPrüfaufträge";
            this.ucPrüfaufträge.ProtectedSperre = true;
            this.ucPrüfaufträge.Size = new System.Drawing.Size(390, 617);
            this.ucPrüfaufträge.SucheBeimStart = true;
            this.ucPrüfaufträge.TabIndex = 49;
            // 
            // tsÜberführen
            // 
            this.tsÜberführen.AutoSize = false;
            this.tsÜberführen.Image = ((System.Drawing.Image)(resources.GetObject("tsÜberführen.Image")));
            this.tsÜberführen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsÜberführen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsÜberführen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsÜberführen.Name = "tsÜberführen";
            this.tsÜberführen.Size = new System.Drawing.Size(70, 36);
            this.tsÜberführen.Text = "Komplett";
            this.tsÜberführen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsÜberführen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // PrüfauftragFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(964, 664);
            this.Controls.Add(this.ucPrüfaufträge);
            this.Controls.Add(this.tcPrüfauftrag);
            this.Name = "PrüfauftragFormular";
            this.Text = "Prüfaufträge";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.tcPrüfauftrag, 0);
            this.Controls.SetChildIndex(this.ucPrüfaufträge, 0);
            this.tcPrüfauftrag.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
