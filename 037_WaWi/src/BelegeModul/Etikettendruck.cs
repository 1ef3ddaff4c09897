/*
 * Presents the positions handed in through ArtikelPositionen as rows of a tickable grid and turns
 * the ticked rows into label print data. The caller sets ArtikelPositionen before showing the
 * dialog. Load then fills the grid, expanding positions with serial, batch or drawing number
 * handling into one row per individual object while the Einzelobjekte box is ticked. Each row's
 * Tag holds the position or object it came from, which the print button reads back to build
 * _druckDaten before closing with OK. The actual printing only happens afterwards, when the caller
 * invokes AusgewaehltePositionenDrucken.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Collections.Generic;
using System.Windows.Forms;
using ArtikelModul;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WaWi.Artikel.Artikelstamm;

namespace BelegeModul
{
    public class Etikettendruck : ZephirBaseDialog
    {
        #region Felder

        /// <summary>
        /// Must equal the Name of colAuswahl, since the select-all and print handlers look up the
        /// tick cell by this key.
        /// </summary>
        private const string CN_AUSWAHL = "colAuswahl";

        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ZephirButton buAbbrechen;
        private WindowsControlLibrary.BaseControls.ZephirButton buDrucken;
        private System.Windows.Forms.DataGridView dgvPositionen;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbEinzelbOjekteAnzeigen;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbSelectAll;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colAuswahl;
        private System.Windows.Forms.DataGridViewTextBoxColumn colArtikelnr;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBezeichnung;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLager;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBarcode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSeriennr;
        private System.Windows.Forms.DataGridViewTextBoxColumn colChargennr;
        private System.Windows.Forms.DataGridViewTextBoxColumn colZeichnungsnr;

        /// <summary>
        /// Private copy of the positions, read only when the grid is built, so assigning new
        /// positions after Load shows nothing until the Einzelobjekte box is toggled.
        /// </summary>
        private IArtikelPosition[] _artikelPositionen;

        /// <summary>
        /// Result of the last print click. It is null until then and is reset whenever the grid is
        /// rebuilt, which AusgewaehltePositionenDrucken treats as nothing to print.
        /// </summary>
        private EtikettenDruckDaten[] _druckDaten;

        #endregion Felder

        #region Eigenschaften

        /// <summary>
        /// Gibt die Liste der gewählten Artikelpositionen zurück
        /// </summary>
        public List<IArtikelPosition> ArtikelPositionen
        {
            // The getter hands out a fresh list, so adding or removing entries on it does not
            // change the dialog's positions; before any assignment it yields an empty list.
            get
            {
                if (_artikelPositionen == null)
                {
                    return new List<IArtikelPosition>();
                }

                List<IArtikelPosition> ret = new List<IArtikelPosition>(_artikelPositionen.Length);
                foreach (IArtikelPosition pos in _artikelPositionen)
                {
                    ret.Add(pos);
                }

                return ret;
            }

            set
            {
                // Copies the incoming list into an array of its own; a null list throws here
                // because Count is read first.
                _artikelPositionen = new IArtikelPosition[value.Count];
                value.CopyTo(_artikelPositionen);
            }
        }

        #endregion Eigenschaften

        #region Methoden

        /// <summary>
        /// räumt auf
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region vom Designer generierter Code

        /// <summary>
        /// Designer Unterstützung - nicht diese Methode mit dem Code-Editor ändern.
        /// </summary>
        private void InitializeComponent()
        {
            buAbbrechen = new WindowsControlLibrary.BaseControls.ZephirButton();
            buDrucken = new WindowsControlLibrary.BaseControls.ZephirButton();
            dgvPositionen = new System.Windows.Forms.DataGridView();
            colAuswahl = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            colArtikelnr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            colBezeichnung = new System.Windows.Forms.DataGridViewTextBoxColumn();
            colLager = new System.Windows.Forms.DataGridViewTextBoxColumn();
            colBarcode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            colSeriennr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            colChargennr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            colZeichnungsnr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            cbEinzelbOjekteAnzeigen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            cbSelectAll = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            ((System.ComponentModel.ISupportInitialize)(dgvPositionen)).BeginInit();
            SuspendLayout();
            // 
            // buAbbrechen
            // 
            buAbbrechen.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buAbbrechen.Location = new System.Drawing.Point(707, 400);
            buAbbrechen.Name = "buAbbrechen";
            buAbbrechen.Size = new System.Drawing.Size(82, 24);
            buAbbrechen.TabIndex = 4;
            buAbbrechen.Text = "&Abbrechen";
            buAbbrechen.UseVisualStyleBackColor = true;
            // 
            // buDrucken
            // 
            buDrucken.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            buDrucken.Location = new System.Drawing.Point(619, 400);
            buDrucken.Name = "buDrucken";
            buDrucken.Size = new System.Drawing.Size(82, 24);
            buDrucken.TabIndex = 3;
            buDrucken.Text = "&Drucken";
            toolTip.SetToolTip(buDrucken, "Drucken (F9)");
            buDrucken.UseVisualStyleBackColor = true;
            buDrucken.Click += new System.EventHandler(buDrucken_Click);
            // 
            // dgvPositionen
            // 
            dgvPositionen.AllowUserToAddRows = false;
            dgvPositionen.AllowUserToDeleteRows = false;
            dgvPositionen.AllowUserToOrderColumns = true;
            dgvPositionen.AllowUserToResizeRows = false;
            dgvPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            dgvPositionen.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvPositionen.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            colAuswahl,
            colArtikelnr,
            colBezeichnung,
            colLager,
            colBarcode,
            colSeriennr,
            colChargennr,
            colZeichnungsnr});
            dgvPositionen.Location = new System.Drawing.Point(12, 62);
            dgvPositionen.Name = "dgvPositionen";
            dgvPositionen.RowHeadersVisible = false;
            dgvPositionen.Size = new System.Drawing.Size(777, 329);
            dgvPositionen.TabIndex = 2;
            // 
            // colAuswahl
            // 
            colAuswahl.HeaderText = "";
            colAuswahl.Name = "colAuswahl";
            colAuswahl.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            colAuswahl.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            colAuswahl.Width = 24;
            // 
            // colArtikelnr
            // 
            colArtikelnr.HeaderText = "Artikelnummer";
            colArtikelnr.Name = "colArtikelnr";
            colArtikelnr.ReadOnly = true;
            // 
            // colBezeichnung
            // 
            colBezeichnung.HeaderText = "Bezeichnung";
            colBezeichnung.Name = "colBezeichnung";
            colBezeichnung.ReadOnly = true;
            // 
            // colLager
            // 
            colLager.HeaderText = "Lager";
            colLager.Name = "colLager";
            colLager.ReadOnly = true;
            // 
            // colBarcode
            // 
            colBarcode.HeaderText = "Barcode";
            colBarcode.Name = "colBarcode";
            colBarcode.ReadOnly = true;
            // 
            // colSeriennr
            // 
            colSeriennr.HeaderText = "Seriennummer";
            colSeriennr.Name = "colSeriennr";
            colSeriennr.ReadOnly = true;
            // 
            // colChargennr
            // 
            colChargennr.HeaderText = "Chargennummer";
            colChargennr.Name = "colChargennr";
            colChargennr.ReadOnly = true;
            colChargennr.Width = 110;
            // 
            // colZeichnungsnr
            // 
            colZeichnungsnr.HeaderText = "Zeichnungsnummer";
            colZeichnungsnr.Name = "colZeichnungsnr";
            colZeichnungsnr.ReadOnly = true;
            colZeichnungsnr.Width = 125;
            // 
            // cbEinzelbOjekteAnzeigen
            // 
            cbEinzelbOjekteAnzeigen.AutoSize = true;
            cbEinzelbOjekteAnzeigen.Checked = true;
            cbEinzelbOjekteAnzeigen.CheckState = System.Windows.Forms.CheckState.Checked;
            cbEinzelbOjekteAnzeigen.Location = new System.Drawing.Point(12, 12);
            cbEinzelbOjekteAnzeigen.Name = "cbEinzelbOjekteAnzeigen";
            cbEinzelbOjekteAnzeigen.Size = new System.Drawing.Size(152, 19);
            cbEinzelbOjekteAnzeigen.TabIndex = 0;
            cbEinzelbOjekteAnzeigen.Text = "&Einzelobjekte anzeigen";
            cbEinzelbOjekteAnzeigen.UseVisualStyleBackColor = true;
            cbEinzelbOjekteAnzeigen.CheckedChanged += new System.EventHandler(cbEinzelbOjekteAnzeigen_CheckedChanged);
            // 
            // cbSelectAll
            // 
            cbSelectAll.AutoSize = true;
            cbSelectAll.Location = new System.Drawing.Point(12, 37);
            cbSelectAll.Name = "cbSelectAll";
            cbSelectAll.Size = new System.Drawing.Size(105, 19);
            cbSelectAll.TabIndex = 1;
            cbSelectAll.Text = "Alle &markieren";
            cbSelectAll.UseVisualStyleBackColor = true;
            cbSelectAll.CheckedChanged += new System.EventHandler(cbSelectAll_CheckedChanged);
            // 
            // Etikettendruck
            // 
            AcceptButton = buDrucken;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = buAbbrechen;
            ClientSize = new System.Drawing.Size(801, 433);
            Controls.Add(cbSelectAll);
            Controls.Add(cbEinzelbOjekteAnzeigen);
            Controls.Add(dgvPositionen);
            Controls.Add(buDrucken);
            Controls.Add(buAbbrechen);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            KeyPreview = true;
            MinimumSize = new System.Drawing.Size(215, 215);
            Name = "Etikettendruck";
            Text = "Etikettendruck";
            Load += new System.EventHandler(Etikettendruck_Load);
            KeyDown += new System.Windows.Forms.KeyEventHandler(Etikettendruck_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(dgvPositionen)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion vom Designer generierter Code

        /// <summary>
        /// Lädt die Artikelpositionen in die DataGridView
        /// </summary>
        private void LoadArtikelPositionenToDataGridView(bool einzelObjekteAnzeigen)
        {
            // Without assigned positions the grid keeps its current rows and _druckDaten stays
            // untouched.
            if (_artikelPositionen == null)
            {
                return;
            }

            // Die DruckDaten müssen wegen der möglicherweise neuen Daten gelöscht werden
            _druckDaten = null;

            // Rebuilding from scratch drops all ticks; every new row gets the current state of
            // cbSelectAll instead.
            dgvPositionen.Rows.Clear();

            string warnung;
            foreach (IArtikelPosition pos in _artikelPositionen)
            {
                // Stücklisten haben natürlich keine eigenen Seriennummern
                if (pos.Stückliste != null || pos.Artikel == null)
                {
                    // Positions with a bill of materials or without an article get no row at all
                    // and so can never be printed from this dialog.
                    continue;
                }

                try
                {
                    // Example: a serial-managed position with three recorded individual objects
                    // yields three rows, each tagged with its object. With the box unticked, or
                    // with no objects recorded, it yields one row tagged with the position and
                    // empty serial, batch and drawing number cells.
                    if (einzelObjekteAnzeigen
                        && (pos.SerienNrVerw != SerienNrVerw.Keine
                        || pos.ChargenNrVerw != ChargenNrVerw.Keine
                        || pos.ZeichnungsNrVerw != ZeichnungsNrVerw.Keine)
                        && pos.EinzelObjekte.Count > 0)
                    {
                        foreach (IPositionsEinzelObjekt eO in pos.EinzelObjekte)
                        {
                            dgvPositionen.Rows.Add(new object[]
                            {
                                cbSelectAll.Checked,
                                pos.ArtikelNummer,
                                pos.Bezeichnung1,
                                pos.ZielLager.FullName,
                                pos.Artikel.Barcode,
                                eO.Serial,
                                eO.Charge,
                                eO.Zeichnungsnummer,
                                eO.Version
                            });

                            // The Tag set here is what buDrucken_Click later tells apart by type.
                            dgvPositionen.Rows[dgvPositionen.Rows.Count - 1].Tag = eO;
                        }
                    }
                    else
                    {
                        dgvPositionen.Rows.Add(new object[]
                        {
                            cbSelectAll.Checked,
                            pos.ArtikelNummer,
                            pos.Bezeichnung1,
                            pos.ZielLager.FullName,
                            pos.Artikel.Barcode,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty
                        });

                        dgvPositionen.Rows[dgvPositionen.Rows.Count - 1].Tag = pos;
                    }
                }
                catch
                {
                    // Sollte der Fall eintreffen, soll das Programm nicht gleich abstürzen.
                    warnung = Sprachtools.Translate("Die Belegposition {0} konnte nicht geladen werden!\nSie ist daher nicht auswählbar.", pos.BelegPositionsNummer);
                    // A failure while reading one position only skips that position with a
                    // notification, so the remaining positions still load.
                    ZephirEvents.Notification(warnung);
                }
            }

            // Sizing runs once after all rows are in, so widths fit the longest cell content
            // rather than the designer widths.
            dgvPositionen.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        /// <summary>
        /// Beim Laden soll die DataGridView mit Inhalten gefüllt werden
        /// </summary>
        private void Etikettendruck_Load(object sender, EventArgs e)
        {
            LoadArtikelPositionenToDataGridView(cbEinzelbOjekteAnzeigen.Checked);
        }

        /// <summary>
        /// Wird die das Häkchen gesetzt, an ob die Einzelobjekte angezeigt werden sollen oder nicht
        /// </summary>
        private void cbEinzelbOjekteAnzeigen_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling rebuilds the grid, which also discards earlier print data and any hand-set
            // ticks.
            LoadArtikelPositionenToDataGridView(cbEinzelbOjekteAnzeigen.Checked);
        }

        /// <summary>
        /// Soll der Haken für alle Artikel gesetzt werden. Unabhängig davon, ob ein
        /// Haken vorher gesetzt war oder nicht.
        /// </summary>
        private void cbSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dgvPositionen.Rows)
            {
                // Sets every row to the box's state, so unticking clears all rows, including ones
                // ticked by hand.
                row.Cells[CN_AUSWAHL].Value = cbSelectAll.Checked;
            }
        }

        /// <summary>
        /// Gab es eine Auswahl und soll nach der Auswahl gedruckt werden.
        /// </summary>
        private void buDrucken_Click(object sender, EventArgs e)
        {
            WaWi.Artikel.Artikelstamm.Artikel artikel = null;
            List<EtikettenDruckDaten> daten = new List<EtikettenDruckDaten>();

            foreach (DataGridViewRow row in dgvPositionen.Rows)
            {
                artikel = null;

                // Rows created by the loader always start with a bool here, taken from
                // cbSelectAll.
                if ((bool)row.Cells[CN_AUSWAHL].Value)
                {
                    if (row.Tag is IArtikelPosition)
                    {
                        artikel = ((IArtikelPosition)row.Tag).Artikel;
                        // A whole position prints with empty serial, batch, drawing number and
                        // version.
                        daten.Add(new EtikettenDruckDaten(artikel,
                                                          string.Empty,
                                                          string.Empty,
                                                          string.Empty,
                                                          string.Empty));
                    }
                    else if (row.Tag is IPositionsEinzelObjekt)
                    {
                        IPositionsEinzelObjekt pEo = (IPositionsEinzelObjekt)row.Tag;
                        artikel = pEo.Artikel;
                        daten.Add(new EtikettenDruckDaten(artikel,
                                                          pEo.Serial,
                                                          pEo.Charge,
                                                          pEo.Zeichnungsnummer,
                                                          pEo.Version));
                    }
                }
            }

            // Even with nothing ticked this becomes an empty array rather than null, so the later
            // print call still runs.
            _druckDaten = daten.ToArray();

            // Closing with OK tells the caller that _druckDaten was filled; the Abbrechen button
            // closes without ever setting it.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public Etikettendruck()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Druckt die ausgewählten Positionen
        /// </summary>
        public void AusgewaehltePositionenDrucken(Form mdiParent)
        {
            // Does nothing when print was never clicked or the grid was rebuilt after the last
            // click.
            if (_druckDaten != null)
            {
                global::ArtikelModul.ArtikelDruck.EtikettendruckMitSn(_druckDaten, mdiParent, false);
            }
        }

        /// <summary>
        /// Beim Drücken der F9-Taste wird die Drucken-Funktion aufgerufen
        /// </summary>
        private void Etikettendruck_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F9)
            {
                // Reuses the button handler, so F9 collects the ticked rows and closes just like a
                // click. KeyPreview lets the form see the key even while the grid has focus.
                buDrucken_Click(sender, EventArgs.Empty);
            }
        }

        #endregion Methoden
    }
}
