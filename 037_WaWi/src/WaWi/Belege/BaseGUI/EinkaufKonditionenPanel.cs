/*
 * Shows a supplier's purchase conditions on two tabs: a catalogue article list with per-article
 * scale prices beneath it, and the supplier's scale prices and discounts with a read-only
 * catalogue article detail beneath them. Assigning a supplier reloads the catalogue list at once
 * if its tab is showing. Otherwise the supplier goes to the discount control and the catalogue
 * list is marked stale, so the next switch to its tab reloads it. The three-state archive checkbox
 * supplies the filter value passed to each catalogue load. Selecting a row in either list
 * refreshes the view beneath it, and Protected passes the read-only state to the editable child
 * controls.
 */
#region

using WindowsControlLibrary;
using System;
using System.Windows.Forms;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Rabatte;
using WaWi.Artikel.Rabatte.Ansichten;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

#endregion

namespace WaWi.Belege.BaseGUI
{
    public class EinkaufKonditionenPanel : ZephirUserControl, IProtectableControl
    {
        #region Fields

        protected Lieferant ausgewählterLieferant;
        protected bool isProtected;
        /// <summary>
        /// Set once the catalogue list has been loaded by a tab switch. It is reset when the supplier
        /// changes while another tab is shown, so the list is loaded again on the next switch.
        /// </summary>
        internal bool tabControlEinkaufspreise_geladen = false;

        #endregion

        #region Properties

        public Lieferant AusgewählterLieferant
        {
            get
            {
                return ausgewählterLieferant;
            }
            set
            {
                ausgewählterLieferant = value;

                //Katalogartikel neu laden
                if (ausgewählterLieferant != null)
                {
                    // A null supplier changes nothing here, so the lists keep showing the previous
                    // supplier's data.
                    if (tabControlEinkaufspreise.SelectedTab == tabKatalogartikel)
                    {
                        // Reuses the checkbox handler's reload path, which stores the checkbox
                        // state, relabels it, reloads the list and refreshes the scale price view.
                        this.zcbNurArchiv_CheckStateChanged(this, EventArgs.Empty);
                    }
                    else
                    {
                        tabControlEinkaufspreise_geladen = false;
                        ucEinkaufLieferantenArtikelpreiseControl.Lieferant = ausgewählterLieferant;
                    }
                }
            }
        }

        /// <summary>
        /// The detail list on the second tab is left out because the designer makes it permanently
        /// protected.
        /// </summary>
        public bool Protected
        {
            get
            {
                return isProtected;
            }
            set
            {
                isProtected = value;
                lvLieferantenpreise.Protected = isProtected;
                ucEinkaufKatalogartikelStaffelpreise.Protected = isProtected;
                ucEinkaufLieferantenArtikelpreiseControl.Protected = isProtected;
            }
        }

        /// <summary>
        /// Setting this only changes the stored filter value; it neither updates the checkbox nor
        /// reloads the list.
        /// </summary>
        public CheckState Checkstate
        {
            get { return checkState; }
            set { checkState = value; }
        }
        /// <summary>
        /// Indeterminate is the filter sent to every load until the checkbox changes while a
        /// supplier is set.
        /// </summary>
        protected CheckState checkState = CheckState.Indeterminate;

        #endregion

        #region Constructors

        public EinkaufKonditionenPanel()
            : base()
        {
            this.InitializeComponent();

            zcbNurArchiv.FireDirtyOn = false;
            zcbNurArchiv.ResetBeiMaskenLaden = false;
        }

        /// <summary>
        /// Writes the field directly, bypassing the property setter, so nothing is loaded here and
        /// the loaded flag stays false.
        /// </summary>
        public EinkaufKonditionenPanel(Lieferant lieferant)
            : this()
        {
            ausgewählterLieferant = lieferant;
        }

        #endregion

        #region Events

        /// <summary>
        /// Unlike the catalogue list, the discount control receives the supplier again on every
        /// switch to its tab.
        /// </summary>
        private void tabControlEinkaufspreise_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControlEinkaufspreise.SelectedTab == tabKatalogartikel)
            {
                // Load the catalogue list only on the first switch to this tab for the current
                // supplier; after that the list is left as it was.
                if (!tabControlEinkaufspreise_geladen)
                {
                    // The CheckState enum is passed as its integer value: Unchecked 0, Checked 1,
                    // Indeterminate 2.
                    lvLieferantenpreise.Laden(AusgewählterLieferant, (int)this.checkState);
                    tabControlEinkaufspreise_geladen = true;
                }
            }
            else
            {
                ucEinkaufLieferantenArtikelpreiseControl.Lieferant = ausgewählterLieferant;
            }
        }

        private void lvLieferantenpreise_SelectedIndexChanged(object sender, EventArgs e)
        {
            Lieferantenkatalog kl = lvLieferantenpreise.Katalogartikel;
            // The label and the scale price control both fill the same group box, and the label
            // was added first, so while visible it covers the control as a hint to pick a
            // catalogue article.
            laLieferantenkatalogAuswählen.Visible = kl == null || kl.Artikel == null;
            ucEinkaufKatalogartikelStaffelpreise.Lieferantenartikel = kl;
        }

        private void zcbNurArchiv_CheckStateChanged(object sender, EventArgs e)
        {
            // Without a supplier the new checkbox state is neither stored nor used for a reload,
            // so the stored filter can differ from what the checkbox shows.
            if (AusgewählterLieferant != null)
            {
                checkState = zcbNurArchiv.CheckState;
            }

            if (AusgewählterLieferant != null)
            {
                // Indeterminate is labelled as ignoring archive status, while both other states
                // keep the "only archived" label.
                zcbNurArchiv.Text = checkState == CheckState.Indeterminate ? Sprachtools.Translate("Archiv-Status ignorieren") : Sprachtools.Translate("Nur Archivierte");
                lvLieferantenpreise.Laden(AusgewählterLieferant, (int)this.checkState);
                // The reload can change or drop the selection, so the hint label and scale price
                // view are recomputed.
                this.lvLieferantenpreise_SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        private void ucEinkaufLieferantenArtikelpreiseControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first leaves the detail list empty when no discount is selected or the
            // discount has no catalogue article.
            this.ucAktuellerKatalogartikel.Empty();
            Rabatt rabatt = this.ucEinkaufLieferantenArtikelpreiseControl.AusgewählterRabatt;
            if (rabatt != null)
            {
                var artikel = rabatt.Katalogartikel;
                if (artikel != null)
                {
                    this.ucAktuellerKatalogartikel.InsertLieferantenPreis(artikel);
                }
            }
        }
        #endregion

        #region ZephirUserControl Members

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a managed dispose releases the designer container; the base class runs in both
            // cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControlEinkaufspreise = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabKatalogartikel = new System.Windows.Forms.TabPage();
            this.focusableGroupBox3 = new WindowsControlLibrary.FocusableGroupBox();
            this.laLieferantenkatalogAuswählen = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucEinkaufKatalogartikelStaffelpreise = new WaWi.Artikel.Rabatte.Ansichten.EinkaufKatalogartikelStaffelpreiseControl();
            this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gbLieferantenPreis = new WindowsControlLibrary.FocusableGroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lvLieferantenpreise = new WaWi.Artikel.Lieferantenkatalog.KatalogartikelListView();
            this.zcbNurArchiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.tabStaffelpreiseUndRabatte = new System.Windows.Forms.TabPage();
            this.ucEinkaufLieferantenArtikelpreiseControl = new WaWi.Artikel.Rabatte.Ansichten.EinkaufLieferantenArtikelpreiseControl();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.ucAktuellerKatalogartikel = new WaWi.Artikel.Lieferantenkatalog.KatalogartikelListView();
            this.tabControlEinkaufspreise.SuspendLayout();
            this.tabKatalogartikel.SuspendLayout();
            this.focusableGroupBox3.SuspendLayout();
            this.gbLieferantenPreis.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabStaffelpreiseUndRabatte.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlEinkaufspreise
            // 
            this.tabControlEinkaufspreise.ControlGuid = new System.Guid("d7728f97-3947-47d5-a469-79a074ef48a1");
            this.tabControlEinkaufspreise.Controls.Add(this.tabKatalogartikel);
            this.tabControlEinkaufspreise.Controls.Add(this.tabStaffelpreiseUndRabatte);
            this.tabControlEinkaufspreise.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlEinkaufspreise.Location = new System.Drawing.Point(0, 0);
            this.tabControlEinkaufspreise.Name = "tabControlEinkaufspreise";
            this.tabControlEinkaufspreise.SelectedIndex = 0;
            this.tabControlEinkaufspreise.Size = new System.Drawing.Size(740, 678);
            this.tabControlEinkaufspreise.TabIndex = 50;
            this.tabControlEinkaufspreise.SelectedIndexChanged += new System.EventHandler(this.tabControlEinkaufspreise_SelectedIndexChanged);
            // 
            // tabKatalogartikel
            // 
            this.tabKatalogartikel.Controls.Add(this.focusableGroupBox3);
            this.tabKatalogartikel.Controls.Add(this.zephirSplitter1);
            this.tabKatalogartikel.Controls.Add(this.gbLieferantenPreis);
            this.tabKatalogartikel.Location = new System.Drawing.Point(4, 24);
            this.tabKatalogartikel.Name = "tabKatalogartikel";
            this.tabKatalogartikel.Size = new System.Drawing.Size(732, 650);
            this.tabKatalogartikel.TabIndex = 0;
            this.tabKatalogartikel.Text = "Katalogartikel";
            // 
            // focusableGroupBox3
            // 
            this.focusableGroupBox3.Controls.Add(this.laLieferantenkatalogAuswählen);
            this.focusableGroupBox3.Controls.Add(this.ucEinkaufKatalogartikelStaffelpreise);
            this.focusableGroupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.focusableGroupBox3.Location = new System.Drawing.Point(0, 200);
            this.focusableGroupBox3.Name = "focusableGroupBox3";
            this.focusableGroupBox3.Size = new System.Drawing.Size(732, 450);
            this.focusableGroupBox3.TabIndex = 4;
            this.focusableGroupBox3.TabStop = false;
            this.focusableGroupBox3.Text = "Katalogartikelspezifische Staffelpreise und Rabatte";
            // 
            // laLieferantenkatalogAuswählen
            // 
            this.laLieferantenkatalogAuswählen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.laLieferantenkatalogAuswählen.Location = new System.Drawing.Point(3, 17);
            this.laLieferantenkatalogAuswählen.Name = "laLieferantenkatalogAuswählen";
            this.laLieferantenkatalogAuswählen.Size = new System.Drawing.Size(726, 430);
            this.laLieferantenkatalogAuswählen.TabIndex = 2;
            this.laLieferantenkatalogAuswählen.Text = "Sie müssen zuerst einen Katalogartikel auswählen, um Einkaufsstaffelpreise anlegen" +
    " zu können";
            this.laLieferantenkatalogAuswählen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ucEinkaufKatalogartikelStaffelpreise
            // 
            this.ucEinkaufKatalogartikelStaffelpreise.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucEinkaufKatalogartikelStaffelpreise.Location = new System.Drawing.Point(3, 17);
            this.ucEinkaufKatalogartikelStaffelpreise.Name = "ucEinkaufKatalogartikelStaffelpreise";
            this.ucEinkaufKatalogartikelStaffelpreise.Protected = false;
            this.ucEinkaufKatalogartikelStaffelpreise.Rabatte = null;
            this.ucEinkaufKatalogartikelStaffelpreise.Size = new System.Drawing.Size(726, 430);
            this.ucEinkaufKatalogartikelStaffelpreise.StaffelImportierenMöglich = false;
            this.ucEinkaufKatalogartikelStaffelpreise.TabIndex = 1;
            // 
            // zephirSplitter1
            // 
            this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.zephirSplitter1.Location = new System.Drawing.Point(0, 185);
            this.zephirSplitter1.MinExtra = 50;
            this.zephirSplitter1.MinSize = 50;
            this.zephirSplitter1.Name = "zephirSplitter1";
            this.zephirSplitter1.Size = new System.Drawing.Size(732, 15);
            this.zephirSplitter1.TabIndex = 3;
            this.zephirSplitter1.TabStop = false;
            // 
            // gbLieferantenPreis
            // 
            this.gbLieferantenPreis.Controls.Add(this.panel2);
            this.gbLieferantenPreis.Controls.Add(this.zcbNurArchiv);
            this.gbLieferantenPreis.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbLieferantenPreis.ForeColor = System.Drawing.Color.Black;
            this.gbLieferantenPreis.Location = new System.Drawing.Point(0, 0);
            this.gbLieferantenPreis.Name = "gbLieferantenPreis";
            this.gbLieferantenPreis.Size = new System.Drawing.Size(732, 185);
            this.gbLieferantenPreis.TabIndex = 1;
            this.gbLieferantenPreis.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lvLieferantenpreise);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 39);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(726, 143);
            this.panel2.TabIndex = 52;
            // 
            // lvLieferantenpreise
            // 
            this.lvLieferantenpreise.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLieferantenpreise.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLieferantenpreise.Location = new System.Drawing.Point(0, 0);
            this.lvLieferantenpreise.Name = "lvLieferantenpreise";
            this.lvLieferantenpreise.Protected = false;
            this.lvLieferantenpreise.Size = new System.Drawing.Size(726, 143);
            this.lvLieferantenpreise.TabIndex = 0;
            this.lvLieferantenpreise.SelectedIndexChanged += new System.EventHandler(this.lvLieferantenpreise_SelectedIndexChanged);
            // 
            // zcbNurArchiv
            // 
            this.zcbNurArchiv.Dock = System.Windows.Forms.DockStyle.Top;
            this.zcbNurArchiv.Location = new System.Drawing.Point(3, 17);
            this.zcbNurArchiv.Name = "zcbNurArchiv";
            this.zcbNurArchiv.Size = new System.Drawing.Size(726, 22);
            this.zcbNurArchiv.TabIndex = 51;
            this.zcbNurArchiv.Text = "Nur Archivierte";
            this.zcbNurArchiv.ThreeState = true;
            this.zcbNurArchiv.CheckStateChanged += new System.EventHandler(this.zcbNurArchiv_CheckStateChanged);
            // 
            // tabStaffelpreiseUndRabatte
            // 
            this.tabStaffelpreiseUndRabatte.Controls.Add(this.ucEinkaufLieferantenArtikelpreiseControl);
            this.tabStaffelpreiseUndRabatte.Controls.Add(this.groupBox9);
            this.tabStaffelpreiseUndRabatte.Location = new System.Drawing.Point(4, 24);
            this.tabStaffelpreiseUndRabatte.Name = "tabStaffelpreiseUndRabatte";
            this.tabStaffelpreiseUndRabatte.Size = new System.Drawing.Size(732, 650);
            this.tabStaffelpreiseUndRabatte.TabIndex = 1;
            this.tabStaffelpreiseUndRabatte.Text = "Staffelpreise und Rabatte";
            this.tabStaffelpreiseUndRabatte.Visible = false;
            // 
            // ucEinkaufLieferantenArtikelpreiseControl
            // 
            this.ucEinkaufLieferantenArtikelpreiseControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucEinkaufLieferantenArtikelpreiseControl.Location = new System.Drawing.Point(0, 0);
            this.ucEinkaufLieferantenArtikelpreiseControl.Name = "ucEinkaufLieferantenArtikelpreiseControl";
            this.ucEinkaufLieferantenArtikelpreiseControl.Protected = false;
            this.ucEinkaufLieferantenArtikelpreiseControl.Rabatte = null;
            this.ucEinkaufLieferantenArtikelpreiseControl.Size = new System.Drawing.Size(732, 567);
            this.ucEinkaufLieferantenArtikelpreiseControl.StaffelImportierenMöglich = false;
            this.ucEinkaufLieferantenArtikelpreiseControl.TabIndex = 6;
            this.ucEinkaufLieferantenArtikelpreiseControl.SelectedIndexChanged += new System.EventHandler(this.ucEinkaufLieferantenArtikelpreiseControl_SelectedIndexChanged);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.ucAktuellerKatalogartikel);
            this.groupBox9.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox9.Location = new System.Drawing.Point(0, 567);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(732, 83);
            this.groupBox9.TabIndex = 5;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Katalogartikeldaten des ausgewählten Staffelpreises";
            // 
            // ucAktuellerKatalogartikel
            // 
            this.ucAktuellerKatalogartikel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucAktuellerKatalogartikel.Location = new System.Drawing.Point(3, 17);
            this.ucAktuellerKatalogartikel.Name = "ucAktuellerKatalogartikel";
            this.ucAktuellerKatalogartikel.Protected = true;
            this.ucAktuellerKatalogartikel.ProtectedSperre = true;
            this.ucAktuellerKatalogartikel.Size = new System.Drawing.Size(726, 63);
            this.ucAktuellerKatalogartikel.TabIndex = 3;
            // 
            // EinkaufKonditionenPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlEinkaufspreise);
            this.Name = "EinkaufKonditionenPanel";
            this.Size = new System.Drawing.Size(740, 678);
            this.tabControlEinkaufspreise.ResumeLayout(false);
            this.tabKatalogartikel.ResumeLayout(false);
            this.focusableGroupBox3.ResumeLayout(false);
            this.gbLieferantenPreis.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabStaffelpreiseUndRabatte.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion
        private ZephirTabControl tabControlEinkaufspreise;
        private System.Windows.Forms.TabPage tabKatalogartikel;
        private FocusableGroupBox focusableGroupBox3;
        private ZephirLabel laLieferantenkatalogAuswählen;
        private EinkaufKatalogartikelStaffelpreiseControl ucEinkaufKatalogartikelStaffelpreise;
        private ZephirSplitter zephirSplitter1;
        private FocusableGroupBox gbLieferantenPreis;
        private System.Windows.Forms.Panel panel2;
        private KatalogartikelListView lvLieferantenpreise;
        private ZephirCheckBox zcbNurArchiv;
        private System.Windows.Forms.TabPage tabStaffelpreiseUndRabatte;
        private EinkaufLieferantenArtikelpreiseControl ucEinkaufLieferantenArtikelpreiseControl;
        private System.Windows.Forms.GroupBox groupBox9;
        /// <summary>
        /// Holds at most the single catalogue article of the selected discount and is set read-only
        /// by the designer.
        /// </summary>
        private KatalogartikelListView ucAktuellerKatalogartikel;

        #endregion

    }
}
