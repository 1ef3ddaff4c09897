/*
 * A modal dialog that asks how much to withdraw from or return to one stock object, with the
 * amount entered in the article's PPS unit. The constructor sets the title and labels for the
 * chosen mode and, for a return, fills a checkbox list with a "Neu" row plus related stock
 * objects. It then limits the amount box to between zero and the object's quantity converted to
 * the PPS unit. After the dialog closes, the caller reads Entnahmemenge, Komplettentnahme and
 * EinlagerLEO. The list handler and the constructor share the isLoading flag, which decides
 * whether a check event only records the checked object or also unchecks the other rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
    public class EntnahmemengeChargeDialog : ZephirDialog
    {
        /// <summary>
        /// Starts true so that check events raised while the constructor fills the list only record
        /// einlagerLEO and skip the unchecking loop.
        /// </summary>
        private bool isLoading = true;

        public EntnahmemengeChargeDialog(LagerEinzelobjekt leo, Artikel artikel, bool entnahme)
        {
            InitializeComponent();

            // Without a stock object the dialog keeps its designer texts and the designer bounds
            // of dtbMenge, and isLoading stays true.
            if (leo == null) return;

            einrichtung = ZephirEinrichtung.GetEinrichtung();

            var lp = LagerManager.GetLagerPlatz(leo.LagerplatzID);
            var lps = lp.FullName;

            // True means withdrawal, where the list and hint are hidden; false means return, where
            // the target stock object is picked from the list.
            if (entnahme)
            {
                lbHinweis.Visible = false;
                lvLeos.Visible = false;
                // change the size from 350 down to 184
                MinimumSize = new Size(511, 184);
                Size = MinimumSize;
                // Setting MaximumSize to the same value as MinimumSize stops the shrunken
                // withdrawal form from being resized.
                MaximumSize = MinimumSize;

                Text = String.IsNullOrEmpty(leo.Charge)
                           ? Sprachtools.Translate("Entnahme für {0}", artikel.Nummer)
                           : Sprachtools.Translate("Entnahme für {0} Charge {1}", artikel.Nummer, leo.Charge);

                laMenge.Text = artikel.BasisArtikel.PPSEinheit.MatchCode + " " + Sprachtools.Translate("entnehmen");
                cbKomplett.Text = String.IsNullOrEmpty(leo.Charge)
                                      ? Sprachtools.Translate("alle entnehmen")
                                      : Sprachtools.Translate("komplette Charge entnehmen");

                // The question names the batch when leo.Charge is set, otherwise the drawing
                // number. The maximum is leo.Menge converted from the sales unit to the PPS unit
                // and formatted with einrichtung.MengenAnzeigeMinNKS decimal places; a setting of
                // 2, for example, gives the format "n2".
                laGesamt.Text = Sprachtools.Translate(
                    "Welche Menge soll von der " + (String.IsNullOrEmpty(leo.Charge)
                                                        ? "Zeichnungsnummer"
                                                        : "Charge") + "{0} entnommen werden?"
                    ,
                    String.IsNullOrEmpty(leo.Charge)
                        ? leo.Zeichnungsnummer
                        : leo.Charge)
                                + "\r\n" +
                                Sprachtools.Translate("Die maximale Entnahmemenge beträgt {0}"
                                                      , artikel.BasisArtikel.VkEinheitZuPpsEinheit(leo.Menge).ToString("n" + einrichtung.MengenAnzeigeMinNKS) + " " +
                                                        artikel.BasisArtikel.PPSEinheit.MatchCode) +
                                "\r\n" +
                                Sprachtools.Translate("Lager") + ": " + lps;
            }
            else
            {
                Text = String.IsNullOrEmpty(leo.Charge)
                           ? Sprachtools.Translate("Rückgabe für {0}", artikel.Nummer)
                           : Sprachtools.Translate("Rückgabe für {0} Charge {1}", artikel.Nummer, leo.Charge);

                laMenge.Text = artikel.BasisArtikel.PPSEinheit.MatchCode + " " + Sprachtools.Translate("zurückgeben");
                cbKomplett.Text = String.IsNullOrEmpty(leo.Charge)
                                      ? Sprachtools.Translate("alle zurückgeben")
                                      : Sprachtools.Translate("komplette Charge zurückgeben");


                // Unlike the withdrawal text, the whole two-line template with its {0} placeholder
                // is passed to one Translate call.
                laGesamt.Text = Sprachtools.Translate(
                    "Welche Menge soll von der " + (String.IsNullOrEmpty(leo.Charge)
                                                        ? "Zeichnungsnummer"
                                                        : "Charge") + " zurückgegeben werden?\r\nDie maximale Rückgabemenge beträgt {0}",
                    artikel.BasisArtikel.VkEinheitZuPpsEinheit(leo.Menge).ToString("n" + einrichtung.MengenAnzeigeMinNKS) + " " +
                    artikel.BasisArtikel.PPSEinheit.MatchCode) + "\r\n" + Sprachtools.Translate("Lager") + ": " + lps;

                lvLeos.BeginUpdate();

                // This placeholder row has no Tag, so checking it sets einlagerLEO to null through
                // the "as" cast.
                ListViewItem lvi = new ListViewItem(new string[lvLeos.Columns.Count]);
                lvi.SubItems[chReststücknummer.Index].Text = Sprachtools.Translate("Neu");
                lvi.ForeColor = Color.Blue;
                lvLeos.Items.AddOptimiert(lvi);

                List<LagerEinzelobjekt> verwandteLeos = LagerEinzelobjekt.GetVerwandteLagereinzelobjekte(leo, LEOTyp.Lagern, true);

                foreach (LagerEinzelobjekt vleo in verwandteLeos)
                {
                    lvi = new ListViewItem(new string[lvLeos.Columns.Count]);
                    lvi.Tag = vleo;
                    lvi.SubItems[chBezeichnung.Index].Text = vleo.Bezeichnung;
                    // chMenge shows the raw quantity in the sales unit, and chMengePPS shows the
                    // same quantity converted to the PPS unit.
                    lvi.SubItems[chMenge.Index].Text = vleo.Menge.NKSMinAnzeige() + " " + artikel.BasisArtikel.VKEinheit;
                    lvi.SubItems[chMengePPS.Index].Text = artikel.BasisArtikel.VkEinheitZuPpsEinheit(vleo.Menge).NKSMinAnzeige() + " " + artikel.BasisArtikel.PPSEinheit;
                    lvi.SubItems[chSeriennummer.Index].Text = vleo.Serial;
                    lvi.SubItems[chChargennummer.Index].Text = vleo.Charge;
                    lvi.SubItems[chZeichnungsnummer.Index].Text = vleo.Zeichnungsnummer;
                    ListViewItem.ListViewSubItem lvsi = lvi.SubItems[chEinkauf.Index];
                    // The entry date falls back from the purchase date to the production date, and
                    // to an empty cell when neither applies.
                    lvsi.Text = vleo.EinkaufsDatum != null ? vleo.EinkaufsDatum.Date.ToShortDateString() :
                                vleo.HerstellungsDatum != null ? vleo.HerstellungsDatum.Date.ToShortDateString() : "";

                    // The article number column is filled only when that column is part of the
                    // list.
                    if (lvLeos.Columns.Contains(chArtikelnummer))
                    {
                        lvi.SubItems[chArtikelnummer.Index].Text = artikel.Artikelnummer;
                    }

                    // The type column takes the first of serial, batch or drawing-number tracking
                    // set to LagerPlusVerkauf. If none is set, the cell stays empty.
                    if (artikel.BasisArtikel.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf)
                    {
                        lvi.SubItems[chTyp.Index].Text = "Seriennummer";
                    }
                    else if (artikel.BasisArtikel.ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf)
                    {
                        lvi.SubItems[chTyp.Index].Text = "Charge";
                    }
                    else if (artikel.BasisArtikel.ZeichnungsNrVerw == ZeichnungsNrVerw.LagerPlusVerkauf)
                    {
                        lvi.SubItems[chTyp.Index].Text = "Zeichnungsnummer";
                    }
                    lvLeos.Items.AddOptimiert(lvi);
                }

                lvLeos.Items.ShowAddedListViewItems();

                lvLeos.EndUpdate();

                // Math.Min(1, Count - 1) checks the first related object when there is one,
                // otherwise the "Neu" row. With three related objects Count is 4 and index 1 is
                // checked; with none Count is 1 and index 0 is checked. Because isLoading is still
                // true, the handler only records einlagerLEO here.
                lvLeos.Items[Math.Min(1, lvLeos.Items.Count - 1)].Checked = true;
            }

            // From here on, check changes made by the user run the single-check logic in
            // lvLeos_ItemChecked.
            isLoading = false;

            dtbMenge.MinValue = 0;
            // cbKomplett_CheckedChanged copies this MaxValue into the box, so a complete
            // withdrawal or return equals the full quantity in the PPS unit.
            dtbMenge.MaxValue = artikel.BasisArtikel.VkEinheitZuPpsEinheit(leo.Menge);
        }

        /// <summary>
        /// The amount is in the PPS unit, the same unit as the bounds set in the constructor.
        /// </summary>
        public decimal Entnahmemenge
        {
            get { return dtbMenge.Value; }
        }

        public bool Komplettentnahme
        {
            get { return cbKomplett.Checked; }
        }

        /// <summary>
        /// Null for a withdrawal, because the list stays empty there, and null when the "Neu" row
        /// is the checked row.
        /// </summary>
        public LagerEinzelobjekt EinlagerLEO
        {
            get
            {
                return einlagerLEO;
            }
        }

        /// <summary>
        /// Checking fills in the maximum and locks the box. Unchecking only unlocks it and leaves
        /// the maximum as the current value.
        /// </summary>
        private void cbKomplett_CheckedChanged(object sender, EventArgs e)
        {
            if (cbKomplett.Checked)
            {
                dtbMenge.Value = dtbMenge.MaxValue;
                dtbMenge.Protected = true;
            }
            else
            {
                dtbMenge.Protected = false;
            }
        }

        /// <summary>
        /// Set only by lvLeos_ItemChecked and read through EinlagerLEO.
        /// </summary>
        private LagerEinzelobjekt einlagerLEO;
        /// <summary>
        /// Read in the constructor for the number of decimal places shown in the maximum amount.
        /// </summary>
        private ZephirEinrichtung einrichtung;

        private void lvLeos_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // The checked object is recorded before the isLoading test, so the constructor's
            // default check still sets einlagerLEO.
            if (e.Item.Checked)
            {
                einlagerLEO = e.Item.Tag as LagerEinzelobjekt;
            }
            if (isLoading) return;
			#region Solange das ListView nur ein einziges Item checked haben darf, ist dieser Code nötig, um alle anderen zu deselektieren
            // Raising the flag stops the Checked changes made inside the loop from running this
            // loop again. Those nested events uncheck rows, so they leave einlagerLEO alone.
            isLoading = true;
            bool fired;
            foreach (ListViewItem lvi in lvLeos.Items)
            {
                // Only the row that raised the event is set to checked. Unchecking the one checked
                // row therefore checks it again, and exactly one row stays checked after any user
                // action.
                fired = lvi == e.Item;
                if (lvi.Checked != fired)
                {
                    lvi.Checked = fired;
                }
            }
            isLoading = false;
			#endregion
        }

        /// <summary>
        /// Each of the three configured keys closes the dialog with OK, keeping the amount entered
        /// so far. All other keys go to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // 1. Buchen/Entnahme/Rückgabe
            // 2. Löschen
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.BookingRawInput) ||
                keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Returndelivery) ||
                keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Deleting))
            {
                DialogResult = DialogResult.OK;
                Close();

                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region Vom Designer generiert

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it was created and the call comes from Dispose
            // rather than a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbKomplett = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.dtbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.laMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laGesamt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvLeos = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chReststücknummer = new System.Windows.Forms.ColumnHeader();
            this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chMengePPS = new System.Windows.Forms.ColumnHeader();
            this.chLänge = new System.Windows.Forms.ColumnHeader();
            this.chBreite = new System.Windows.Forms.ColumnHeader();
            this.chHöhe = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chSeriennummer = new System.Windows.Forms.ColumnHeader();
            this.chChargennummer = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
            this.chEinkauf = new System.Windows.Forms.ColumnHeader();
            this.lbHinweis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbKomplett
            // 
            this.cbKomplett.Location = new System.Drawing.Point(259, 82);
            this.cbKomplett.Name = "cbKomplett";
            this.cbKomplett.Size = new System.Drawing.Size(237, 19);
            this.cbKomplett.TabIndex = 0;
            this.cbKomplett.Text = "komplette Charge entnehmen";
            this.cbKomplett.UseVisualStyleBackColor = true;
            this.cbKomplett.CheckedChanged += new System.EventHandler(this.cbKomplett_CheckedChanged);
            // 
            // dtbMenge
            // 
            this.dtbMenge.Location = new System.Drawing.Point(8, 81);
            this.dtbMenge.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbMenge.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtbMenge.Name = "dtbMenge";
            this.dtbMenge.Size = new System.Drawing.Size(100, 21);
            this.dtbMenge.TabIndex = 1;
            this.dtbMenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // laMenge
            // 
            this.laMenge.Location = new System.Drawing.Point(113, 81);
            this.laMenge.Name = "laMenge";
            this.laMenge.Size = new System.Drawing.Size(138, 21);
            this.laMenge.TabIndex = 2;
            this.laMenge.Text = "entnehmen";
            this.laMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laGesamt
            // 
            this.laGesamt.Location = new System.Drawing.Point(8, 16);
            this.laGesamt.Name = "laGesamt";
            this.laGesamt.Size = new System.Drawing.Size(488, 52);
            this.laGesamt.TabIndex = 3;
            this.laGesamt.Text = "Label";
            this.laGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvLeos);
            this.groupBox1.Controls.Add(this.lbHinweis);
            this.groupBox1.Controls.Add(this.laGesamt);
            this.groupBox1.Controls.Add(this.cbKomplett);
            this.groupBox1.Controls.Add(this.dtbMenge);
            this.groupBox1.Controls.Add(this.laMenge);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(505, 294);
            this.groupBox1.TabIndex = 1001;
            this.groupBox1.TabStop = false;
            // 
            // lvLeos
            // 
            this.lvLeos.AllowColumnReorder = true;
            this.lvLeos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvLeos.BackColor = System.Drawing.SystemColors.Window;
            this.lvLeos.CheckBoxes = true;
            this.lvLeos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chReststücknummer,
            this.chArtikelnummer,
            this.chBezeichnung,
            this.chMenge,
            this.chMengePPS,
            this.chLänge,
            this.chBreite,
            this.chHöhe,
            this.chTyp,
            this.chSeriennummer,
            this.chChargennummer,
            this.chZeichnungsnummer,
            this.chEinkauf});
            this.lvLeos.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLeos.FullRowSelect = true;
            this.lvLeos.GridLines = true;
            this.lvLeos.HideSelection = false;
            this.lvLeos.Location = new System.Drawing.Point(8, 136);
            this.lvLeos.Name = "lvLeos";
            this.lvLeos.Protected = false;
            this.lvLeos.Size = new System.Drawing.Size(489, 151);
            this.lvLeos.TabIndex = 10;
            this.lvLeos.UseCompatibleStateImageBehavior = false;
            this.lvLeos.View = System.Windows.Forms.View.Details;
            this.lvLeos.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvLeos_ItemChecked);
            // 
            // chReststücknummer
            // 
            this.chReststücknummer.Text = "Reststücknr.";
            this.chReststücknummer.Width = 120;
            // 
            // chArtikelnummer
            // 
            this.chArtikelnummer.Text = "Artikelnr.";
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 100;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            // 
            // chMengePPS
            // 
            this.chMengePPS.Text = "Menge in PPS-Einheit";
            // 
            // chLänge
            // 
            this.chLänge.Text = "Länge";
            // 
            // chBreite
            // 
            this.chBreite.Text = "Breite";
            // 
            // chHöhe
            // 
            this.chHöhe.Text = "Höhe";
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 120;
            // 
            // chSeriennummer
            // 
            this.chSeriennummer.Text = "Seriennr.";
            this.chSeriennummer.Width = 120;
            // 
            // chChargennummer
            // 
            this.chChargennummer.Text = "Chargennr.";
            this.chChargennummer.Width = 120;
            // 
            // chZeichnungsnummer
            // 
            this.chZeichnungsnummer.Text = "Zeichnungsnr.";
            this.chZeichnungsnummer.Width = 120;
            // 
            // chEinkauf
            // 
            this.chEinkauf.Text = "Lagereingangsdatum";
            // 
            // lbHinweis
            // 
            this.lbHinweis.Location = new System.Drawing.Point(8, 112);
            this.lbHinweis.Name = "lbHinweis";
            this.lbHinweis.Size = new System.Drawing.Size(488, 24);
            this.lbHinweis.TabIndex = 4;
            this.lbHinweis.Text = "Wählen Sie aus, welchem Lagerobjekt die Rückgabemenge hinzugefügt wird.";
            this.lbHinweis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EntnahmemengeChargeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(505, 334);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximumSize = new System.Drawing.Size(1024, 750);
            this.MinimumSize = new System.Drawing.Size(511, 350);
            this.Name = "EntnahmemengeChargeDialog";
            this.Text = "Chargenmenge";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKomplett;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbMenge;
        private WindowsControlLibrary.BaseControls.ZephirLabel laMenge;
        private WindowsControlLibrary.BaseControls.ZephirLabel laGesamt;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbHinweis;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvLeos;
        private System.Windows.Forms.ColumnHeader chReststücknummer;
        private System.Windows.Forms.ColumnHeader chArtikelnummer;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chMenge;
        private System.Windows.Forms.ColumnHeader chMengePPS;
        private System.Windows.Forms.ColumnHeader chLänge;
        private System.Windows.Forms.ColumnHeader chBreite;
        private System.Windows.Forms.ColumnHeader chHöhe;
        private System.Windows.Forms.ColumnHeader chTyp;
        private System.Windows.Forms.ColumnHeader chSeriennummer;
        private System.Windows.Forms.ColumnHeader chChargennummer;
        private System.Windows.Forms.ColumnHeader chZeichnungsnummer;
        private System.Windows.Forms.ColumnHeader chEinkauf;
        #endregion
    }
}
