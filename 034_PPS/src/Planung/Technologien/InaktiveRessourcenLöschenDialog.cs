/*
 * Fills a list view from the position wrappers passed in, lets the user untick rows, and on
 * closing turns the rows still ticked back into one wrapper per position. The constructor puts
 * each row object both into lvPositionen and into the per-wrapper list in lviWrappers. Each row
 * also carries its resource and position in tags, so OnClosing can rebuild wrappers without
 * looking anything up. The result is empty until the form closes, so TechPosResWrappers is meant
 * to be read afterwards. It is filled on Cancel as well as on OK, so only the DialogResult tells
 * the two apart.
 */
namespace PPS.Planung.Technologien
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using WindowsControlLibrary.Misc;
    using WindowsControlLibrary.Benutzerverwaltung;
    using PPS.Planung.Technologien.PositionenUndCollections;
    using System.Drawing;
    using PPS.Ressourcen.Mitarbeiter;
    using PPS.Planung.Arbeitsgänge;
    using WindowsControlLibrary.Globalization;

    /// <summary>
    /// Lists the resources of each routing position, all ticked at first. When the dialog closes,
    /// the ticked resources are collected per position into TechPosResWrappers.
    /// </summary>
    public class InaktiveRessourcenLöschenDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds one row list per input wrapper, in input order. OnClosing uses it to regroup rows
        /// by their position.
        /// </summary>
        List<List<ListViewItem>> lviWrappers;
        /// <summary>
        /// Result list returned by TechPosResWrappers: empty after the list constructor and null
        /// after the designer constructor or when no user is current.
        /// </summary>
        List<TechnologiePositionRessourcenWrapper> techPosResWrappers;

        #region Designer Variablen

        /// <summary>
        /// Container for designer components, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label laHinweis;
        private System.Windows.Forms.Button buOK;
        private CheckedListView lvPositionen;
        private System.Windows.Forms.ColumnHeader chPosition;
        private System.Windows.Forms.ColumnHeader chArbeitsgang;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chPersonalnummer;
        private System.Windows.Forms.ColumnHeader chEintrittsdatum;
        private System.Windows.Forms.ColumnHeader chAustrittsdatum;
        /// <summary>
        /// Cancel button, which the Abbruch key also clicks.
        /// </summary>
        private System.Windows.Forms.Button button1;

        #endregion

        /// <summary>
        /// Standardkonstruktor für den Desginer
        /// </summary>
        public InaktiveRessourcenLöschenDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Konstruktor für die Dialogaufrufe
        /// </summary>
        public InaktiveRessourcenLöschenDialog(List<TechnologiePositionRessourcenWrapper> techPosResWrappers)
        {
            // Must run first, because the column Index values and lvPositionen used below exist
            // only after it.
            InitializeComponent();

            // Without a current user the dialog stays untranslated and shows no rows.
            if (User.Current == null)
                return;

            // Runs before any rows are added, so only the designer texts are translated and the
            // row data is left as it is.
            Sprachtools.ControlÜbersetzen(this);

            // These settings override the designer values, which turn the select-all and
            // deselect-all features off.
            lvPositionen.FullRowSelect = true;
            lvPositionen.EnableAlleMarkieren = true;
            lvPositionen.EnableAlleDemarkieren = true;

            // The result is a fresh list, filled only in OnClosing. The list passed in is only
            // read.
            this.techPosResWrappers = new List<TechnologiePositionRessourcenWrapper>();
            lviWrappers = new List<List<ListViewItem>>();

            // An empty input list adds no rows, and OnClosing then returns an empty result.
            foreach (TechnologiePositionRessourcenWrapper techPosResWrapper in techPosResWrappers)
            {
                List<ListViewItem> lvis = new List<ListViewItem>();
                lviWrappers.Add(lvis);

                foreach (EigenleistungRessourcen eilr in techPosResWrapper.ELRessourcen)
                {
                    // Sizing the array to the column count creates every subitem up front, so the
                    // assignments by column Index below cannot go out of range.
                    ListViewItem lvi = new ListViewItem(new string[this.lvPositionen.Columns.Count]);

                    // alle maschinellen Ressourcen dunkelblau hinterlegen, alle menschlichen bekommen Standardfarbe
                    if (!eilr.Ressource.IsHumanRessource)
                        lvi.BackColor = Color.DarkBlue;

                    // Every row of one wrapper repeats its position and work step. For example,
                    // work step number 20 with Bezeichnung "Drehen" shows "20 - Drehen".
                    lvi.SubItems[chPosition.Index].Text = techPosResWrapper.TechPosition.PositionsString;
                    lvi.SubItems[chArbeitsgang.Index].Text = techPosResWrapper.TechPosition.Arbeitsgang.Nummer + " - " +
                        techPosResWrapper.TechPosition.Arbeitsgang.Bezeichnung;
                    lvi.SubItems[chName.Index].Text = eilr.Ressource.Bezeichnung;

                    // Only Arbeitskraft resources fill the date cells; other resources leave both
                    // blank.
                    Arbeitskraft ak = eilr.Ressource as Arbeitskraft;

                    if (ak != null)
                    {
                        DateTime eintritt = ak.DateEintritt;
                        DateTime austritt = ak.DateAustritt;

                        // Dates in 1970 or earlier count as unset and leave the cell blank. For
                        // example, a date in year 1 shows nothing.
                        if (eintritt.Year > 1970)
                            lvi.SubItems[chEintrittsdatum.Index].Text = eintritt.ToString();
                        if (austritt.Year > 1970)
                            lvi.SubItems[chAustrittsdatum.Index].Text = austritt.ToString();
                    }

                    // OnClosing reads the resource back from the row Tag and the position from the
                    // position subitem Tag.
                    lvi.Tag = eilr;
                    // Every row in one inner list gets the same position object here, which
                    // OnClosing relies on.
                    lvi.SubItems[chPosition.Index].Tag = techPosResWrapper.TechPosition; // Position
                    lvi.Checked = true;
                    // Image 1 is the ticked mark. OnClosing tests ImageIndex, not Checked.
                    lvi.ImageIndex = 1;

                    // The same object goes into the view and into lvis, so ticking in the view
                    // changes exactly what OnClosing reads.
                    this.lvPositionen.Items.Add(lvi);
                    lvis.Add(lvi);
                }
            }
        }

        /// <summary>
        /// Rückgabe der ausgewählten, zu löschenden hinzugefügten Ressourcen pro dazugehöriger Technologieposition
        /// </summary>
        public List<TechnologiePositionRessourcenWrapper> TechPosResWrappers
        {
            get { return this.techPosResWrappers; }
        }

        /// <summary>
        /// Übernahme der markierten Ressourcen pro Technologieposition beim Schließen
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // This runs on every close, whatever the DialogResult. A position whose rows are all
            // unticked gets no wrapper, because tp stays null.
            if (this.lviWrappers == null)
                return;

            // Each inner list stands for one input wrapper, in input order, so the output keeps
            // that order minus positions with nothing ticked.
            foreach (List<ListViewItem> lvis in this.lviWrappers)
            {
                List<EigenleistungRessourcen> eilrs = new List<EigenleistungRessourcen>();
                TechnologiePosition tp = null;

                foreach (ListViewItem lvi in lvis)
                {
                    if (lvi.ImageIndex == 1) // Häkchen?
                    {
                        // Resources keep the order of the ticked rows, which is their order in
                        // ELRessourcen.
                        eilrs.Add(lvi.Tag as EigenleistungRessourcen);
                        // Overwriting on each ticked row is harmless, since all rows of one list
                        // share the same position.
                        tp = lvi.SubItems[chPosition.Index].Tag as TechnologiePosition;
                    }
                }

                if (tp != null)
                    this.techPosResWrappers.Add(new TechnologiePositionRessourcenWrapper(eilrs, tp));
            }
        }

        /// <summary>
        /// The keys are looked up again on every press. OK is tested first, so if both actions map
        /// to the same key, it acts as OK. Any other key goes to the normal form handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Clicking the button lets its DialogResult close the form, so the configured keys act
            // like OK and Cancel.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.OK))
            {
                buOK.PerformClick();
                return true;
            }
            else
                if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Abbruch))
                {
                    button1.PerformClick();
                    return true;
                }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The components container is released only when disposing is true; the base form then
        /// releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The order of the AddRange call sets the column Index values the
        /// constructor writes to. With ControlBox off, the form can only close through the two
        /// buttons, whose DialogResult ends the dialog, or through the mapped keys.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InaktiveRessourcenLöschenDialog));
            this.laHinweis = new System.Windows.Forms.Label();
            this.buOK = new System.Windows.Forms.Button();
            this.lvPositionen = new CheckedListView();
            this.chPosition = new System.Windows.Forms.ColumnHeader();
            this.chArbeitsgang = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chPersonalnummer = new System.Windows.Forms.ColumnHeader();
            this.chEintrittsdatum = new System.Windows.Forms.ColumnHeader();
            this.chAustrittsdatum = new System.Windows.Forms.ColumnHeader();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // laHinweis
            // 
            this.laHinweis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.laHinweis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.laHinweis.Location = new System.Drawing.Point(8, 8);
            this.laHinweis.Name = "laHinweis";
            this.laHinweis.Size = new System.Drawing.Size(403, 40);
            this.laHinweis.TabIndex = 1;
            this.laHinweis.Text = "Es wurden Mitarbeiter gefunden, die bereits ausgeschieden sind.";
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(8, 240);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(304, 24);
            this.buOK.TabIndex = 2;
            this.buOK.Text = "Ausgewählte Mitarbeiter aus Technologie entfernen";
            this.buOK.UseVisualStyleBackColor = true;
            // 
            // lvPositionen
            // 
            this.lvPositionen.AllowColumnReorder = true;
            this.lvPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvPositionen.BackColor = System.Drawing.SystemColors.Window;
            this.lvPositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosition,
            this.chArbeitsgang,
            this.chName,
            this.chPersonalnummer,
            this.chEintrittsdatum,
            this.chAustrittsdatum});
            this.lvPositionen.EnableAlleDemarkieren = false;
            this.lvPositionen.EnableAlleMarkieren = false;
            this.lvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPositionen.FullRowSelect = true;
            this.lvPositionen.GridLines = true;
            this.lvPositionen.HideSelection = false;
            this.lvPositionen.Location = new System.Drawing.Point(8, 32);
            this.lvPositionen.Name = "lvPositionen";
            this.lvPositionen.Protected = false;
            this.lvPositionen.Size = new System.Drawing.Size(404, 200);
            this.lvPositionen.TabIndex = 4;
            this.lvPositionen.UseCompatibleStateImageBehavior = false;
            this.lvPositionen.View = System.Windows.Forms.View.Details;
            // 
            // chPosition
            // 
            this.chPosition.Text = "AG-Pos.";
            this.chPosition.Width = 66;
            // 
            // chArbeitsgang
            // 
            this.chArbeitsgang.Text = "Arbeitsgang";
            this.chArbeitsgang.Width = 107;
            // 
            // chName
            // 
            this.chName.Text = "Nachname";
            this.chName.Width = 198;
            // 
            // chPersonalnummer
            // 
            this.chPersonalnummer.Text = "Pers.-Nr.";
            // 
            // chEintrittsdatum
            // 
            this.chEintrittsdatum.Text = "Eintrittsdatum";
            this.chEintrittsdatum.Width = 100;
            // 
            // chAustrittsdatum
            // 
            this.chAustrittsdatum.Text = "Austrittsdatum";
            this.chAustrittsdatum.Width = 100;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(320, 240);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(92, 24);
            this.button1.TabIndex = 5;
            this.button1.Text = "Abbrechen";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // InaktiveRessourcenLöschenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 273);
            this.ControlBox = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lvPositionen);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.laHinweis);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(1000, 700);
            this.MinimumSize = new System.Drawing.Size(420, 200);
            this.Name = "InaktiveRessourcenLöschenDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Technologie synchronisieren";
            this.ResumeLayout(false);

        }
    }
}
