/*
 * Drives a quality-management form that lists test plans in a search panel on the left and shows
 * the selected plan read-only in tabs on the right, with its test instructions, multilingual short
 * text and attached documents. Picking a row in the search list builds a Prüfplan from the row's
 * ID, stores it in aktPrüfplan and fills the mask through MaskenLaden, after which UpdateButtons
 * enables the toolbar to match. New and edit actions open PrüfplanEditFormular as an MDI child
 * whose Closed event reloads the mask. In the Überführung dialog mode the form also collects
 * chosen instructions in aktAnweisungen, and the extra toolbar button closes it with
 * DialogResult.OK so a caller can read AktPrüfplan and AktAnweisungen.
 */
using System;
using System.Collections;
using WindowsControlLibrary.BaseControls;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;
using System.Collections.Generic;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using CallaTia;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;

namespace QMModul.OBRAVO
{
    public partial class PrüfplanFormular : ZephirBaseForm2
    {

        /// <summary>
        /// Plan shown in the mask, or null when nothing is selected; most methods return early or
        /// disable buttons on null.
        /// </summary>
        private Prüfplan aktPrüfplan = null;
        /// <summary>
        /// Instructions picked for handover; created in Init, so it stays null if Init is skipped.
        /// </summary>
        private List<Prüfanweisung> aktAnweisungen;
        private PlanFensterModus modus;
        /// <summary>
        /// True means the whole plan is handed over, so Überführen copies every instruction row
        /// instead of the current selection.
        /// </summary>
        private bool komplettÜberführen = false;


        #region Konstruktoren
        public PrüfplanFormular(PlanFensterModus Modus) :
           base(LizenzTyp.QM_Module, "")
        {
            modus = Modus;
            InitializeComponent();

            // Without a logged-in user Init is skipped, leaving the designer layout unfilled and
            // aktAnweisungen null.
            if (User.Current == null) return;

            Init();
        }
        #endregion
        /// <summary>
        /// Gives the base form the current plan record, null when none is selected.
        /// </summary>
        protected override DatabaseLibrary.Base.IDatensatz Datensatz
        {
            get { return aktPrüfplan; }
        }

        #region Properties
        public Prüfplan AktPrüfplan
        {
            get
            {
                return aktPrüfplan;
            }
        }

        /// <summary>
        /// Filled only in the Überführung dialog mode, by the instruction list's selection handler
        /// or by Überführen.
        /// </summary>
        public List<Prüfanweisung> AktAnweisungen
        {
            get
            {
                return aktAnweisungen;
            }
        }
        #endregion

        #region overrides Methoden
        protected override void ÄnderungsHistorie()
        {
        }
        protected override void ÄnderungsÜbersicht()
        {
        }

        /// <summary>
        /// QueryEditmode can throw ApplicationException, for example when the plan cannot enter
        /// edit mode; the message is shown and no edit form opens.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (aktPrüfplan == null) return;

            try
            {
                aktPrüfplan.QueryEditmode();
                PrüfplanEditFormular f = ShowPrüfplanEditFormular(aktPrüfplan);
                if (f != null)
                {
                    // Subscribing to Closed lets the mask reload once editing ends.
                    f.Closed += new EventHandler(PrüfplanEditFormular_Closed);
                    f.Activate();
                }
            }
            catch (System.ApplicationException ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }

        private void Init()
        {
            InitZephirBaseClass(ucPrüfpläne, tcPrüfplan, false);
            SetEditable(groupBox1, false);
            SetEditable(groupBox2, false);
            SetEditable(groupBox3, false);

            tsÄnderungen.Visible = true;
            aktAnweisungen = new List<Prüfanweisung>();

            ucPrüfpläne.VorauswahlSetzen(null);
            ucPrüfpläne.SucheBeginnen();
            ucPrüfpläne.SuchfeldFokussieren();

            // Dialog mode shows the OK, Cancel and extend buttons and shortens the search panel by
            // 32 pixels, so its bottom moves from 592 (48 + 544) to 560, clear of the buttons at y
            // 601.
            if (modus == PlanFensterModus.Dialog)
            {
                buOK.Visible = true;
                buAbbrechen.Visible = true;
                buErweitern.Visible = true;
                ucPrüfpläne.Size = new Size(ucPrüfpläne.Size.Width, ucPrüfpläne.Size.Height - 32);
            }
            else if(modus == PlanFensterModus.DialogÜberführung)
            {
                // The instruction list has no rows yet, so this starts as true, meaning a complete
                // handover.
                komplettÜberführen = lvPrüfanweisungen.SelectedItems.Count == 0;
                lvPrüfanweisungen.Protected = false;
                tsNeu.Visible = false;
                tsBearbeiten.Visible = false;
                tsLöschen.Visible = false;
                // The handover button is inserted at position 1 of the base toolbar, replacing the
                // hidden new, edit and delete buttons.
                toolStripBase.Items.Insert(1, tsÜberführen);            
            }
            else
            {
                buAbbrechen.Visible = false;
                buOK.Visible = false;
                buErweitern.Visible = false;
            }
            // Save and discard are removed in every mode because editing happens only in the
            // separate edit form.
            toolStripBase.Items.Remove(tsSpeichern);
            toolStripBase.Items.Remove(tsVerwerfen);

            aktPrüfplan = null;

            // The status combo holds the enum names, which MaskenLaden matches with Enum.GetName.
            cobStatus.Items.AddRange(Enum.GetNames(typeof(PrüfplanStatus)));
            ucPrüfpläne.ActiveListView.SelectedIndexChanged += new System.EventHandler(this.PrüfplanListView_SelectedIndexChanged);
            ucPrüfpläne.ActiveListView.ItemActivate += new EventHandler(this.PrüfplanListView_ItemActivate);


            tabSprachenKurztext.User = user;

            // Reiter "Dokumente"
            DocPfad dokumentenPfad = new DocPfad(user);
            docControl.Initialize("PruefplanDokumente", 1, dokumentenPfad.Pruefplaene);


            // aktPrüfplan is null here, so MaskenLaden leaves the mask empty and UpdateButtons
            // disables everything but New.
            MaskenLaden();
            UpdateButtons();
        }

        protected override void Löschen()
        {
            if(aktPrüfplan == null) return;

            if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie Prüfplan \"{0}\" wirklich löschen?", aktPrüfplan.Bezeichnung),
                Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                IList InUseList = new List<string[]>();
                // IsInVerwendung fills InUseList with string arrays whose first three entries are
                // used in the blocking message below.
                if (!aktPrüfplan.IsInVerwendung(ref InUseList))
                {
                    aktPrüfplan.Delete();
                    // The document control is activated for this plan before its column is
                    // removed, and both steps happen after the plan record itself is deleted.
                    docControl.Activate(aktPrüfplan.ID, "");
                    docControl.KillColumn(aktPrüfplan.ID);
                    aktPrüfplan = null;
                    LeereMaskeLaden(tcPrüfplan);
                    ucPrüfpläne.SucheBeginnen();
                }
                else
                {
                    string title = Sprachtools.Translate("Löschen");
                    string text = Sprachtools.Translate("Der Prüfplan kann nicht gelöscht werden, da er noch verwendet wird!\r\n\r\n");
                    foreach (string[] item in InUseList)
                    {
                        // Each usage becomes one bullet line, so three using records give three
                        // lines after the heading.
                        text += Sprachtools.Translate("* {0} ({1} - {2})\r\n", item[0], item[1], item[2]);
                    }

                    ZephirBaseDialog Dialog = new EventLogWindow(text, title);
                    Dialog.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Does nothing when no plan is selected; clearing the mask is left to LeereMaskeLaden.
        /// </summary>
        protected override void MaskenLaden()
        {
            if (aktPrüfplan != null)
            {
                tbNummer.Text = aktPrüfplan.Nummer;
                tbBezeichnung.Text = aktPrüfplan.Bezeichnung;
                tbVersion.Text = aktPrüfplan.Version.ToString();
                cobStatus.SelectedItem = Enum.GetName(typeof(QMModul.OBRAVO.PrüfplanStatus), aktPrüfplan.Status);
                zdtAngelegtAm.ZephirValue = (DatabaseLibrary.ZephirDate)aktPrüfplan.AngelegtAm;
                zdtGültigVon.ZephirValue = aktPrüfplan.GültigVon;
                zdtGültigBis.ZephirValue = aktPrüfplan.GültigBis;
                ucBearbeiter.Mitarbeiter = aktPrüfplan.Bearbeiter;
                tbPpmRate.Text = aktPrüfplan.PpmRate.ToString();

                // Items are cleared first so FillListView does not append to rows of the previous
                // plan.
                lvPrüfanweisungen.Items.Clear();
                lvPrüfanweisungen.FillListView(aktPrüfplan);

                tabSprachenKurztext.MehrsprachenText = aktPrüfplan.KurzText;

                try
                {
                    // An ArgumentOutOfRangeException from the document control is swallowed so the
                    // rest of the mask still shows.
                    docControl.Activate(aktPrüfplan.ID, aktPrüfplan.Nummer.ToString());
                }
                catch (ArgumentOutOfRangeException)
                {

                }
            }
        }

        protected override void Neu()
        {
            // The new, unsaved plan becomes the current one, so the reload after the edit form
            // closes shows it.
            aktPrüfplan = new Prüfplan(false);
            PrüfplanEditFormular f = ShowPrüfplanEditFormular(aktPrüfplan);
            if (f != null)
            {
                f.Closed += new EventHandler(PrüfplanEditFormular_Closed);
                f.Activate();
            }
        }

        /// <summary>
        /// The mask is refilled from aktPrüfplan before the base reload runs.
        /// </summary>
        protected override void Neuladen()
        {
            MaskenLaden();

            base.Neuladen();
        }

        /// <summary>
        /// Both Show overloads hide the dialog buttons, so a non-modal open never shows OK, Cancel
        /// or extend, whatever the mode.
        /// </summary>
        public new void Show()
        {
            buAbbrechen.Visible = false;
            buOK.Visible = false;
            buErweitern.Visible = false;

            base.Show();
        }

        public new void Show(IWin32Window owner)
        {
            buAbbrechen.Visible = false;
            buOK.Visible = false;
            buErweitern.Visible = false;

            base.Show(owner);
        }

        private PrüfplanEditFormular ShowPrüfplanEditFormular(Prüfplan PrüfPlan)
        {
            PrüfplanEditFormular f = new PrüfplanEditFormular(PrüfPlan);
            // The edit form is opened as an MDI child of this form and returned so the caller can
            // hook its Closed event.
            MdiHelper.AddChild(f, this);
            return f;
        }

        /// <summary>
        /// Always reports true, since this form has no unsaved edits of its own.
        /// </summary>
        protected override bool Speicherabfrage()
        {
            return true;
        }

        private void Überführen()
        {
            // With no instruction selected every row's Tag is added; otherwise aktAnweisungen
            // already holds the selection from the list handler.
            if (komplettÜberführen)
                foreach (ListViewItem item in lvPrüfanweisungen.Items)
                {
                    aktAnweisungen.Add((Prüfanweisung)item.Tag);
                }


            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// New is always enabled; edit, delete and handover follow whether a plan is loaded.
        /// </summary>
        protected override void UpdateButtons()
        {
            if (aktPrüfplan == null)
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
        #endregion Methoden

        #region Event Methoden

        /// <summary>
        /// Clearing the selection and calling the handler with nulls resets the handover to
        /// Komplett whenever the instruction list loses focus.
        /// </summary>
        private void lvPrüfanweisungen_Leave(object sender, EventArgs e)
        {
            lvPrüfanweisungen.SelectedItems.Clear();
            lvPrüfanweisungen_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Only the Überführung dialog mode tracks instructions. One selected row replaces the
        /// list, several rows replace it with all selected rows, and no selection clears the list
        /// and switches to handing over the whole plan.
        /// </summary>
        private void lvPrüfanweisungen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (modus != PlanFensterModus.DialogÜberführung)
                return;

            if (lvPrüfanweisungen.SelectedItems.Count == 1)
            {
                tsÜberführen.Text = Sprachtools.Translate("Position");
                aktAnweisungen.Clear();
                aktAnweisungen.Add((Prüfanweisung)lvPrüfanweisungen.SelectedItems[0].Tag);
                komplettÜberführen = false;
            }
            else if (lvPrüfanweisungen.SelectedItems.Count > 1)
            {
                tsÜberführen.Text = Sprachtools.Translate("Positionen");
                // With several rows selected, each selection change rebuilds the list from all
                // currently selected items.
                aktAnweisungen.Clear();
                foreach (ListViewItem item in lvPrüfanweisungen.SelectedItems)
                    aktAnweisungen.Add((Prüfanweisung)item.Tag);
                komplettÜberführen = false;
            }
            else
            {
                tsÜberführen.Text = Sprachtools.Translate("Komplett");
                aktAnweisungen.Clear();
                komplettÜberführen = true;
            }
        }

        /// <summary>
        /// Leaves edit mode on the current plan before the form closes, pairing with QueryEditmode
        /// in Bearbeiten.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (aktPrüfplan != null)
                aktPrüfplan.LeaveEditmode();

            base.OnClosed(e);
        }

        /// <summary>
        /// Only the handover button is handled here; every other toolbar click goes to the base
        /// form.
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
        /// The mask is reloaded only if the search list has columns; the handler is then detached
        /// from the closed form.
        /// </summary>
        private void PrüfplanEditFormular_Closed(object sender, EventArgs e)
        {
            if (ucPrüfpläne.ActiveListView.Columns.Count > 0)
            {
                Neuladen();
            }
            ((PrüfplanEditFormular)sender).Closed -= new EventHandler(PrüfplanEditFormular_Closed);
        }

        /// <summary>
        /// Activating a row, for example by double-click or Enter, opens the selected plan for
        /// editing.
        /// </summary>
        private void PrüfplanListView_ItemActivate(object sender, EventArgs e)
        {
            if (ucPrüfpläne.ActiveListView.SelectedItems.Count > 0)
            {
                Bearbeiten();
            }
        }

        /// <summary>
        /// A new Prüfplan is loaded from the Tag of the first selected row. In the Überführung mode
        /// a plan that is not released triggers the message, clears the current plan, the mask and
        /// the chosen instructions, refreshes the buttons and returns early.
        /// </summary>
        private void PrüfplanListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handover label returns to Komplett because the new plan's instructions start
            // with no selection.
            tsÜberführen.Text = Sprachtools.Translate("Komplett");

            if (ucPrüfpläne.ActiveListView.SelectedItems.Count > 0)
            {
                // Each search row's Tag holds the plan ID as an int, and the constructor loads
                // that plan.
                aktPrüfplan = new Prüfplan((int)ucPrüfpläne.ActiveListView.SelectedItems[0].Tag);

                if (modus == PlanFensterModus.DialogÜberführung && aktPrüfplan.Status != PrüfplanStatus.Freigegeben)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Der ausgewählte Prüfplan ist nicht zur Verwendung freigegeben."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    aktPrüfplan = null;
                    aktAnweisungen.Clear();
                    lvPrüfanweisungen.Items.Clear();
                    miDatensatzÄnderungen.Enabled = false;
                    LeereMaskeLaden(tcPrüfplan);
                    UpdateButtons();
                    return;
                }

                miDatensatzÄnderungen.Enabled = true;

                MaskenLaden();
            }
            else
            {
                aktPrüfplan = null;
                // Deselecting the focused item keeps the list and the empty mask in step.
                if (ucPrüfpläne.ActiveListView.FocusedItem != null)
                    ucPrüfpläne.ActiveListView.FocusedItem.Selected = false;

                miDatensatzÄnderungen.Enabled = false;
                LeereMaskeLaden(tcPrüfplan);
                cobStatus.SelectedItem = null;
            }

            UpdateButtons();

            // Focus returns to the search list so keyboard navigation keeps working after each
            // selection.
            ucPrüfpläne.ActiveListView.Focus();
        }

        private void tcPrüfplan_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching to either of the two tabs built in the designer sends focus back to the
            // search list.
            if (tcPrüfplan.SelectedTab == tabPage1 || tcPrüfplan.SelectedTab == tpDokumente)
            {
                ucPrüfpläne.ActiveListView.Focus();
                return;
            }
        }
        #endregion Event Methoden
    }
}
