/*
 * Shows a modal quantity prompt for taking stock from, or returning stock to, a single storage
 * object (leo), chosen by the entnahme flag. The constructor fills labels and title for the chosen
 * mode and caps the quantity box at the object's quantity converted to the PPS unit. In return
 * mode it also lists a "Neu" row plus related charge objects, and the ItemChecked handler keeps
 * exactly one row checked while recording its storage object. Callers read Entnahmemenge,
 * Komplettentnahme and EinlagerLEO after the dialog closes with OK.
 */
using WindowsControlLibrary.FenvitoEinrichtung;
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using FenvitoTastenBelegung = WindowsControlLibrary.Misc.ZephirTastenBelegung;
using FenvitoKeyActions = WindowsControlLibrary.Misc.ZephirKeyActions;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
    /// <summary>
    /// Dialog zur Eingabe der Entnahme- bzw. Rückgabemenge.
    /// </summary>
	public class ChargenmengeDialog : FenvitoDialog
	{
        #region Windows Form-Designer Felder...

        private FenvitoCheckBox cbKomplett;
        private DecimalTextBox dtbMenge;
        private FenvitoLabel laMenge;
        private FenvitoLabel laGesamt;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion
        private System.Windows.Forms.GroupBox groupBox1;
        private FenvitoLabel lbHinweis;
        private FenvitoListView lvLeos;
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
        /// <summary>
        /// Storage object of the checked list row; stays null when the "Neu" row is chosen and in
        /// withdrawal mode, where the list is never filled.
        /// </summary>
        private WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt einlagerLEO;
        
        private FenvitoEinrichtung einrichtung;
        /// <summary>
        /// Starts true so the checks made while the constructor fills the list only record the row
        /// and skip the one-row-only pass in lvLeos_ItemChecked.
        /// </summary>
        private bool isLoading = true;
        #region Constructor / Destructor...
		public ChargenmengeDialog(WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt leo, WaWi.Artikel.Artikelstamm.Artikel artikel, bool entnahme)
			: base()
		{
			InitializeComponent();

            // With no storage object the dialog keeps the designer texts and the designer limits
            // of the quantity box.
            if (leo == null)
                return;

            // The setup is read for the number of decimals used when the maximum quantity is
            // shown.
            einrichtung = FenvitoEinrichtung.GetEinrichtung();
            WaWi.Artikel.Lagerverwaltung.LagerPlatz Lp = WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(leo.LagerplatzID);
            string LpName = Lp.FullName;
            if (entnahme)
            {
                // In withdrawal mode the target list is hidden, and equal minimum, current and
                // maximum sizes fix the form at 511 by 180 so the empty list area is cut off.
                lbHinweis.Visible = false;
                lvLeos.Visible = false;

                this.MinimumSize = new System.Drawing.Size(511, 180);
                this.Size = new System.Drawing.Size(511, 180);
                this.MaximumSize = new System.Drawing.Size(511, 180);

                this.Text = (string.IsNullOrEmpty(leo.Charge) ? WindowsControlLibrary.Globalization.Sprachtools.Translate("Entnahme für {0}", artikel.Nummer) : WindowsControlLibrary.Globalization.Sprachtools.Translate("Entnahme für {0} Charge {1}", artikel.Nummer, leo.Charge));
                
                laMenge.Text = (artikel.BasisArtikel.PPSEinheit.MatchCode + " " + WindowsControlLibrary.Globalization.Sprachtools.Translate("entnehmen"));

                cbKomplett.Text = (string.IsNullOrEmpty(leo.Charge) ? WindowsControlLibrary.Globalization.Sprachtools.Translate("alle entnehmen") : WindowsControlLibrary.Globalization.Sprachtools.Translate("komplette Charge entnehmen"));

                // The message is the question, the maximum quantity in the PPS unit with the
                // configured minimum decimals, and the full name of the storage place, one per
                // line.
                laGesamt.Text =
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Welche Menge soll von der " + (string.IsNullOrEmpty(leo.Charge) ? "Zeichnungsnummer" : "Charge") + "{0} entnommen werden?", (string.IsNullOrEmpty(leo.Charge) ? leo.Zeichnungsnummer : leo.Charge))
                    + "\r\n" + WindowsControlLibrary.Globalization.Sprachtools.Translate("Die maximale Entnahmemenge beträgt {0}", (artikel.BasisArtikel.VkEinheitZuPpsEinheit(leo.Menge)).ToString("n" + einrichtung.MengenAnzeigeMinNKS)
                     + " " + artikel.BasisArtikel.PPSEinheit.MatchCode) + "\r\n" + WindowsControlLibrary.Globalization.Sprachtools.Translate("Lager") + ": " + LpName;
            }
            else
            {
                this.Text = (string.IsNullOrEmpty(leo.Charge) ? WindowsControlLibrary.Globalization.Sprachtools.Translate("Rückgabe für {0}", artikel.Nummer) : WindowsControlLibrary.Globalization.Sprachtools.Translate("Rückgabe für {0} Charge {1}", artikel.Nummer, leo.Charge));

                laMenge.Text = (artikel.BasisArtikel.PPSEinheit.MatchCode + " " + WindowsControlLibrary.Globalization.Sprachtools.Translate("zurückgeben"));

                cbKomplett.Text = (string.IsNullOrEmpty(leo.Charge) ? WindowsControlLibrary.Globalization.Sprachtools.Translate("alle zurückgeben") : WindowsControlLibrary.Globalization.Sprachtools.Translate("komplette Charge zurückgeben"));

                laGesamt.Text =
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Welche Menge soll von der " + (string.IsNullOrEmpty(leo.Charge) ? "Zeichnungsnummer" : "Charge") + " zurückgegeben werden?\r\nDie maximale Rückgabemenge beträgt {0}", 
                    (artikel.BasisArtikel.VkEinheitZuPpsEinheit(leo.Menge)).ToString("n" + einrichtung.MengenAnzeigeMinNKS) 
                    + " " + artikel.BasisArtikel.PPSEinheit.MatchCode) + "\r\n" + WindowsControlLibrary.Globalization.Sprachtools.Translate("Lager") + ": " + LpName;


                lvLeos.BeginUpdate();
                // Each row starts with one empty string per column, so every SubItem index exists
                // before cells are set by their column's Index.
                ListViewItem lvi = new ListViewItem(new string[lvLeos.Columns.Count]);
                // The blue "Neu" row carries no Tag, so checking it sets einlagerLEO to null.
                lvi.SubItems[this.chReststücknummer.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Neu");
                lvi.ForeColor = System.Drawing.Color.Blue;
                lvLeos.Items.AddOptimiert(lvi);

                // Lieber alle auffüllen, wenn es welche gibt.
                foreach (WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt lagerEinzelobjekt in WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt.GetVerwandteLagereinzelobjekte(leo, WaWi.Artikel.Lagerverwaltung.LEOTyp.Charge, true))
                {
                    ListViewItem item = new ListViewItem(new string[lvLeos.Columns.Count]);
                    item.Tag = lagerEinzelobjekt;
                    item.SubItems[this.chBezeichnung.Index].Text = lagerEinzelobjekt.Bezeichnung;
                    // The stock quantity is shown twice, as stored in the sales unit and converted
                    // to the PPS unit.
                    item.SubItems[this.chMenge.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(lagerEinzelobjekt.Menge) + " " + artikel.BasisArtikel.VKEinheit;
                    item.SubItems[this.chMengePPS.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(artikel.BasisArtikel.VkEinheitZuPpsEinheit(lagerEinzelobjekt.Menge)) + " " + artikel.BasisArtikel.PPSEinheit;
                    item.SubItems[this.chSeriennummer.Index].Text = lagerEinzelobjekt.Serial;
                    item.SubItems[this.chChargennummer.Index].Text = lagerEinzelobjekt.Charge;
                    item.SubItems[this.chZeichnungsnummer.Index].Text = lagerEinzelobjekt.Zeichnungsnummer;
                    // The purchase date is preferred, with the manufacturing date as the fallback,
                    // else the cell stays empty.
                    item.SubItems[this.chEinkauf.Index].Text = (lagerEinzelobjekt.EinkaufsDatum != null ? lagerEinzelobjekt.EinkaufsDatum.Date.ToShortDateString() : (lagerEinzelobjekt.HerstellungsDatum != null ? lagerEinzelobjekt.HerstellungsDatum.Date.ToShortDateString() : ""));

                    if (lvLeos.Columns.Contains(chArtikelnummer))
                    {
                        item.SubItems[this.chArtikelnummer.Index].Text = artikel.Artikelnummer;
                    }

                    // The type comes from the article, not the row, so every row gets the same
                    // text; serial numbers win over charges, charges over drawing numbers, and
                    // with none of these the cell stays empty.
                    if (artikel.BasisArtikel.SerienNrVerw == WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf)
                    {
                        item.SubItems[this.chTyp.Index].Text = "Seriennummer";
                    }
                    else if (artikel.BasisArtikel.ChargenNrVerw == WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf)
                    {
                        item.SubItems[this.chTyp.Index].Text = "Charge";
                    }
                    else if (artikel.BasisArtikel.ZeichnungsNrVerw == WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf)
                    {
                        item.SubItems[this.chTyp.Index].Text = "Zeichnungsnummer";
                    }

                    lvLeos.Items.AddOptimiert(item);
                }

                lvLeos.Items.ShowAddedListViewItems();
                lvLeos.EndUpdate();

                // Pre-checks the first related object if one exists, else the "Neu" row; with
                // three related objects Count is 4 and index 1 is checked, with none Count is 1
                // and index 0 is checked.
                lvLeos.Items[Math.Min(1, lvLeos.Items.Count - 1)].Checked = true;
            }

            // Cleared only after the pre-check, so from here on user clicks run the one-row-only
            // pass.
            isLoading = false;
            
            dtbMenge.MinValue = 0;
            // The cap is the object's quantity in the PPS unit, the same value that checking
            // cbKomplett writes into the box.
            dtbMenge.MaxValue = artikel.BasisArtikel.VkEinheitZuPpsEinheit(leo.Menge);
            
		}
        #endregion

        #region Properties...
        /// <summary>
        /// Quantity entered in the PPS unit, used for withdrawal and return alike.
        /// </summary>
        public decimal Entnahmemenge
        {
            get { return dtbMenge.Value; }
        }
        public bool Komplettentnahme
        {
            get
            {
                return cbKomplett.Checked;
            }
        }

        /// <summary>
        /// Null in withdrawal mode and when "Neu" was chosen, otherwise the related storage object
        /// whose row was last checked.
        /// </summary>
        public WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt EinlagerLEO
        {
            get
            {
                return einlagerLEO;
            }
        }
        #endregion

        #region Cleanup...

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.cbKomplett = new WindowsControlLibrary.FenvitoCheckBox();
            this.dtbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.laMenge = new WindowsControlLibrary.FenvitoLabel();
            this.laGesamt = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvLeos = new WindowsControlLibrary.FenvitoListView();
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
            this.lbHinweis = new WindowsControlLibrary.FenvitoLabel();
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
            this.groupBox1.Size = new System.Drawing.Size(505, 285);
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
            this.lvLeos.Size = new System.Drawing.Size(489, 142);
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
            // ChargenmengeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(505, 325);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximumSize = new System.Drawing.Size(1024, 750);
            this.MinimumSize = new System.Drawing.Size(511, 350);
            this.Name = "ChargenmengeDialog";
            this.Text = "Chargenmenge";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Checking the box fills in the maximum and locks the field; unchecking only unlocks it
        /// and leaves the maximum in place.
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
        /// Keeps exactly one row checked and remembers its storage object.
        /// </summary>
        private void lvLeos_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (e.Item.Checked)
            {
                // Runs before the isLoading test, so rows checked during construction are recorded
                // too; unchecking a row leaves einlagerLEO as it was.
                einlagerLEO = e.Item.Tag as WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt;
            }

            // Setting item.Checked inside the loop raises this event again, and this return stops
            // that from starting the loop once more.
            if (isLoading)
                    return;

            isLoading = true;
            bool check = false;
            foreach (ListViewItem item in lvLeos.Items)
            {
                // Every row except the clicked one is unchecked and the clicked one is checked, so
                // unchecking the only checked row checks it again and a row always stays chosen.
                check = (e.Item == item);

                if (item.Checked != check)
                    item.Checked = check;
            }
            isLoading = false;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The OK key and both Enter variants confirm the dialog, so Enter in the quantity box
            // closes it with OK instead of moving focus or adding a line.
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.ButtonOk) ||
                keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.EnterForNewline) ||
                keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.EnterToAdvance))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();

                // Returning true marks the key as handled so the base form does not process it as
                // well.
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
