/*
 * A Windows Forms window that lists stock per article and storage location in a list view, grouped
 * by one of four radio-button modes, with optional article and storage filters and a total
 * inventory value. The constructor builds the controls, restores the last grouping mode from the
 * user's settings while reloads are suppressed, and gives the list view a value type for each
 * column. Picker changes, the zero-stock checkbox, a grouping button becoming checked, F5 and the
 * refresh button all call Anzeigen. Anzeigen asks LagerObjektGenerator for result objects and
 * turns each one into a list row. On closing, the chosen mode is stored as a number from 1 to 4
 * under the same settings key the constructor reads.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using KundenkatalogModul;
using WindowsControlLibrary;
using Fenvito;
using WindowsControlLibrary.Base;
using ArtikelModul;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
using ArtikelPicker = WaWi.Artikel.Artikelstamm.ArtikelPicker;
using LagerPicker = WaWi.Artikel.Lagerverwaltung.LagerPicker;
using KundenkatalogVerwenden = WaWi.Artikel.Kundenkatalog.KundenkatalogVerwenden;
using LagerObjektGenerator = WaWi.Artikel.Serials.LagerObjektGenerator;
using SuchergebnisObjekt = WaWi.Artikel.Serials.SuchergebnisObjekt;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
namespace LagerModul {
    public class LagerMonitorFormular : ZephirBaseWindow {
        private IContainer components;
        private ZephirTabControl tcFormular;
        private TabPage tabBestände;
        private ZephirLabel label1;
        private ArtikelPicker ucArtikel;
        private ZephirListView lvBestände;
        private ColumnHeader chBez1;
        private ColumnHeader chLager;
        private ColumnHeader chMenge;
        private ColumnHeader chLagerplatz;
        private ZephirToolBar toolBar;
        private ColumnHeader chInventurwert;
        private GroupBox groupBox1;
        private LagerPicker ucLager;
        private ZephirLabel label2;
        private ZephirLabel label3;
        private ToolBarButton buAuffrischen;
        private ToolBarButton buBeenden;
        private ImageList imageList1;
        private ToolBarButton buHilfe;
        private DecimalTextBox tbGesamtWert;
        private RadioButton raArtikelZusammenfassen;
        private RadioButton raLagerbereicheZusammenfassen;
        private RadioButton raLagerplätzeEinzeln;
        private RadioButton raLagerorteZusammenfassen;
        private ColumnHeader chBestellt;
        private ColumnHeader chBez1Nr;
        private ColumnHeader chInProduktion;
        private ColumnHeader chReserviert;
	    private WindowsControlLibrary.BaseControls.ZephirCheckBox cbNullBestände;
        /// <summary>
        /// While true, Anzeigen returns at once. The constructor sets it so that restoring the
        /// radio selection does not start a load.
        /// </summary>
        private bool isLoading;
	    private ColumnHeader chBez2;
	    private ColumnHeader chVerfügt;
	    private ZephirLabel lbSearchResult;
        private ZephirEinrichtung waWiEinrichtung;


        /// <summary>
        /// Benutzte Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The contained components are released only on an explicit Dispose, not from the
            // finalizer path.
            if (disposing && components != null) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Diese Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof (LagerMonitorFormular));
            tcFormular = new ZephirTabControl();
            tabBestände = new TabPage();
            lvBestände = new ZephirListView();
            chBez1Nr = new ColumnHeader();
            chBez1 = new ColumnHeader();
            chBez2 = new ColumnHeader();
            chLager = new ColumnHeader();
            chLagerplatz = new ColumnHeader();
            chMenge = new ColumnHeader();
            chBestellt = new ColumnHeader();
            chVerfügt = new ColumnHeader();
            chReserviert = new ColumnHeader();
            chInProduktion = new ColumnHeader();
            chInventurwert = new ColumnHeader();
            label1 = new ZephirLabel();
            toolBar = new ZephirToolBar();
            buAuffrischen = new ToolBarButton();
            buHilfe = new ToolBarButton();
            buBeenden = new ToolBarButton();
            imageList1 = new ImageList(components);
            groupBox1 = new GroupBox();
            cbNullBestände = new ZephirCheckBox();
            raLagerplätzeEinzeln = new RadioButton();
            raArtikelZusammenfassen = new RadioButton();
            ucLager = new LagerPicker();
            label2 = new ZephirLabel();
            ucArtikel = new ArtikelPicker();
            raLagerorteZusammenfassen = new RadioButton();
            raLagerbereicheZusammenfassen = new RadioButton();
            tbGesamtWert = new DecimalTextBox();
            label3 = new ZephirLabel();
            lbSearchResult = new ZephirLabel();
            tcFormular.SuspendLayout();
            tabBestände.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // tcFormular
            // 
            tcFormular.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                                | AnchorStyles.Left)
                                | AnchorStyles.Right;
            tcFormular.ControlGuid = new Guid("6b8ff628-419c-4fc0-87e4-71c5919d972e");
            tcFormular.Controls.Add(tabBestände);
            tcFormular.Location = new Point(0, 156);
            tcFormular.Name = "tcFormular";
            tcFormular.SelectedIndex = 0;
            tcFormular.Size = new Size(928, 376);
            tcFormular.TabIndex = 0;
            // 
            // tabBestände
            // 
            tabBestände.Controls.Add(lvBestände);
            tabBestände.Location = new Point(4, 24);
            tabBestände.Name = "tabBestände";
            tabBestände.Size = new Size(920, 348);
            tabBestände.TabIndex = 0;
            tabBestände.Text = "Bestände";
            // 
            // lvBestände
            // 
            lvBestände.AllowColumnReorder = true;
            lvBestände.BackColor = SystemColors.Window;
            lvBestände.Columns.AddRange(new ColumnHeader[] {
            chBez1Nr,
            chBez1,
            chBez2,
            chLager,
            chLagerplatz,
            chMenge,
            chBestellt,
            chVerfügt,
            chReserviert,
            chInProduktion,
            chInventurwert});
            lvBestände.Dock = DockStyle.Fill;
            lvBestände.ForeColor = SystemColors.ControlText;
            lvBestände.FullRowSelect = true;
            lvBestände.GridLines = true;
            lvBestände.HideSelection = false;
            lvBestände.Location = new Point(0, 0);
            lvBestände.MultiSelect = true;
            lvBestände.Name = "lvBestände";
            lvBestände.Protected = false;
            lvBestände.Size = new Size(920, 348);
            lvBestände.TabIndex = 0;
            lvBestände.UseCompatibleStateImageBehavior = false;
            lvBestände.View = View.Details;
            // 
            // chBez1Nr
            // 
            chBez1Nr.Text = "Art.-Nr.";
            chBez1Nr.Width = 80;
            // 
            // chBez1
            // 
            chBez1.Text = "Bezeichnung 1";
            chBez1.Width = 120;
            // 
            // chBez2
            // 
            chBez2.Text = "Bezeichnung 2";
            chBez2.Width = 120;
            // 
            // chLager
            // 
            chLager.Text = "Lager";
            chLager.Width = 160;
            // 
            // chLagerplatz
            // 
            chLagerplatz.Text = "Lagerplatz";
            chLagerplatz.Width = 80;
            // 
            // chMenge
            // 
            chMenge.Text = "Bestand";
            chMenge.TextAlign = HorizontalAlignment.Right;
            chMenge.Width = 80;
            // 
            // chBestellt
            // 
            chBestellt.Text = "Bestellt";
            chBestellt.TextAlign = HorizontalAlignment.Right;
            chBestellt.Width = 80;
            // 
            // chVerfügt
            // 
            chVerfügt.Text = "Verfügt";
            chVerfügt.TextAlign = HorizontalAlignment.Right;
            chVerfügt.Width = 80;
            // 
            // chReserviert
            // 
            chReserviert.Text = "Reserviert";
            chReserviert.TextAlign = HorizontalAlignment.Right;
            chReserviert.Width = 80;
            // 
            // chInProduktion
            // 
            chInProduktion.Text = "In Prod.";
            chInProduktion.TextAlign = HorizontalAlignment.Right;
            chInProduktion.Width = 80;
            // 
            // chInventurwert
            // 
            chInventurwert.Text = "Inventurwert";
            chInventurwert.TextAlign = HorizontalAlignment.Right;
            chInventurwert.Width = 80;
            // 
            // label1
            // 
            label1.Location = new Point(448, 18);
            label1.Name = "label1";
            label1.Size = new Size(67, 21);
            label1.TabIndex = 1;
            label1.Text = "Nur Artikel";
            label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolBar
            // 
            toolBar.Appearance = ToolBarAppearance.Flat;
            toolBar.Buttons.AddRange(new ToolBarButton[] {
            buAuffrischen,
            buHilfe,
            buBeenden});
            toolBar.DropDownArrows = true;
            toolBar.ImageList = imageList1;
            toolBar.Location = new Point(0, 0);
            toolBar.Name = "toolBar";
            toolBar.ShowToolTips = true;
            toolBar.Size = new Size(928, 44);
            toolBar.TabIndex = 5;
            toolBar.ButtonClick += toolBar_ButtonClick;
            // 
            // buAuffrischen
            // 
            buAuffrischen.ImageIndex = 2;
            buAuffrischen.Name = "buAuffrischen";
            buAuffrischen.Text = "Auffrischen";
            // 
            // buHilfe
            // 
            buHilfe.ImageIndex = 1;
            buHilfe.Name = "buHilfe";
            buHilfe.Text = "Hilfe";
            // 
            // buBeenden
            // 
            buBeenden.ImageIndex = 0;
            buBeenden.Name = "buBeenden";
            buBeenden.Text = "Beenden";
            // 
            // imageList1
            // 
            imageList1.ImageStream = ((ImageListStreamer) (resources.GetObject("imageList1.ImageStream")));
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "");
            imageList1.Images.SetKeyName(1, "");
            imageList1.Images.SetKeyName(2, "");
            // 
            // groupBox1
            // 
            groupBox1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                                | AnchorStyles.Right);
            groupBox1.Controls.Add(cbNullBestände);
            groupBox1.Controls.Add(raLagerplätzeEinzeln);
            groupBox1.Controls.Add(raArtikelZusammenfassen);
            groupBox1.Controls.Add(ucLager);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(ucArtikel);
            groupBox1.Controls.Add(raLagerorteZusammenfassen);
            groupBox1.Controls.Add(raLagerbereicheZusammenfassen);
            groupBox1.Location = new Point(0, 48);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(928, 88);
            groupBox1.TabIndex = 6;
            groupBox1.TabStop = false;
            groupBox1.Text = " Anzeige";
            // 
            // cbNullBestände
            // 
            cbNullBestände.AutoSize = true;
            cbNullBestände.Location = new Point(16, 64);
            cbNullBestände.Name = "cbNullBestände";
            cbNullBestände.Size = new Size(169, 19);
            cbNullBestände.TabIndex = 9;
            cbNullBestände.Text = "Nullbestände ausblenden";
            cbNullBestände.UseVisualStyleBackColor = true;
            cbNullBestände.CheckedChanged += cbNullBestände_CheckedChanged;
            // 
            // raLagerplätzeEinzeln
            // 
            raLagerplätzeEinzeln.Location = new Point(240, 40);
            raLagerplätzeEinzeln.Name = "raLagerplätzeEinzeln";
            raLagerplätzeEinzeln.Size = new Size(200, 24);
            raLagerplätzeEinzeln.TabIndex = 8;
            raLagerplätzeEinzeln.Text = "Lagerplätze einzeln auflisten";
            raLagerplätzeEinzeln.CheckedChanged += raLagerplätzeEinzeln_CheckedChanged;
            // 
            // raArtikelZusammenfassen
            // 
            raArtikelZusammenfassen.Checked = true;
            raArtikelZusammenfassen.Location = new Point(16, 18);
            raArtikelZusammenfassen.Name = "raArtikelZusammenfassen";
            raArtikelZusammenfassen.Size = new Size(168, 24);
            raArtikelZusammenfassen.TabIndex = 7;
            raArtikelZusammenfassen.TabStop = true;
            raArtikelZusammenfassen.Text = "Lager zusammenfassen";
            raArtikelZusammenfassen.CheckedChanged += raArtikelZusammenfassen_CheckedChanged;
            // 
            // ucLager
            // 
            ucLager.LagerAuswahlAusInventur = false;
            ucLager.Location = new Point(520, 50);
            ucLager.Name = "ucLager";
            ucLager.Size = new Size(396, 21);
            ucLager.TabIndex = 6;
            ucLager.AuswahlGeändert += ucLager_AuswahlGeändert;
            // 
            // label2
            // 
            label2.Location = new Point(448, 50);
            label2.Name = "label2";
            label2.Size = new Size(66, 21);
            label2.TabIndex = 5;
            label2.Text = "Nur Lager";
            label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ucArtikel
            // 
            ucArtikel.Artikel = null;
            ucArtikel.ArtikelNummer = "";
            ucArtikel.ArtikelValidieren = true;
            ucArtikel.Location = new Point(520, 18);
            ucArtikel.Name = "ucArtikel";
            ucArtikel.Size = new Size(396, 21);
            ucArtikel.TabIndex = 2;
            ucArtikel.AuswahlGeändert += ucArtikel_AuswahlGeändert;
            // 
            // raLagerorteZusammenfassen
            // 
            raLagerorteZusammenfassen.Location = new Point(16, 40);
            raLagerorteZusammenfassen.Name = "raLagerorteZusammenfassen";
            raLagerorteZusammenfassen.Size = new Size(216, 24);
            raLagerorteZusammenfassen.TabIndex = 7;
            raLagerorteZusammenfassen.Text = "Lagerbereiche zusammenfassen";
            raLagerorteZusammenfassen.CheckedChanged += LägerZusammenfassen_CheckedChanged;
            // 
            // raLagerbereicheZusammenfassen
            // 
            raLagerbereicheZusammenfassen.Location = new Point(240, 18);
            raLagerbereicheZusammenfassen.Name = "raLagerbereicheZusammenfassen";
            raLagerbereicheZusammenfassen.Size = new Size(200, 24);
            raLagerbereicheZusammenfassen.TabIndex = 7;
            raLagerbereicheZusammenfassen.Text = "Lagerplätze zusammenfassen";
            raLagerbereicheZusammenfassen.CheckedChanged += raLagerbereicheZusammenfassen_CheckedChanged;
            // 
            // tbGesamtWert
            // 
            tbGesamtWert.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            tbGesamtWert.BackColor = Color.Beige;
            tbGesamtWert.ForeColor = SystemColors.ControlText;
            tbGesamtWert.Location = new Point(92, 544);
            tbGesamtWert.MaxValue = new Decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            tbGesamtWert.MinValue = new Decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            tbGesamtWert.Name = "tbGesamtWert";
            tbGesamtWert.Protected = true;
            tbGesamtWert.ReadOnly = true;
            tbGesamtWert.Size = new Size(112, 21);
            tbGesamtWert.TabIndex = 7;
            tbGesamtWert.TabStop = false;
            tbGesamtWert.Value = new Decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label3
            // 
            label3.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            label3.Location = new Point(8, 544);
            label3.Name = "label3";
            label3.Size = new Size(78, 21);
            label3.TabIndex = 1;
            label3.Text = "Gesamtwert";
            label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lbSearchResult
            // 
            lbSearchResult.AutoSize = true;
            lbSearchResult.Location = new Point(14, 136);
            lbSearchResult.Name = "lbSearchResult";
            lbSearchResult.Size = new Size(168, 15);
            lbSearchResult.TabIndex = 8;
            lbSearchResult.Text = "Keine Datensätze vorhanden.";
            lbSearchResult.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LagerMonitorFormular
            // 
            AutoScaleBaseSize = new Size(6, 14);
            ClientSize = new Size(928, 573);
            Controls.Add(lbSearchResult);
            Controls.Add(tbGesamtWert);
            Controls.Add(groupBox1);
            Controls.Add(toolBar);
            Controls.Add(tcFormular);
            Controls.Add(label3);
            Icon = ((Icon) (resources.GetObject("$this.Icon")));
            Name = "LagerMonitorFormular";
            Text = "Lagerbestände";
            tcFormular.ResumeLayout(false);
            tabBestände.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        public LagerMonitorFormular() : base(HandBuchTyp.StammdatenBestandsbuchung) {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();
            // Setting Checked below raises CheckedChanged, whose handlers call Anzeigen; this flag
            // makes those calls return without loading.
            isLoading = true;

            ucArtikel.KundenkatalogVerwenden = KundenkatalogVerwenden.NurSuche;
            // The value defaults to 1 when nothing is stored. Any other value, such as the 0 that
            // OnClosing writes when no button is checked, matches no case, and the designer
            // default raArtikelZusammenfassen stays checked.
            int filter = User.Current.GetIntValue(GetType(), "filter", 1);
            switch (filter) {
                case 1:
                    raArtikelZusammenfassen.Checked = true;
                    break;
                case 2:
                    raLagerorteZusammenfassen.Checked = true;
                    break;
                case 3:
                    raLagerbereicheZusammenfassen.Checked = true;
                    break;
                case 4:
                    raLagerplätzeEinzeln.Checked = true;
                    break;
            }
            // The constructor itself never calls Anzeigen, so the list stays empty until the first
            // filter change, refresh or F5.
            isLoading = false;

            // The array is indexed by each header's Index, so designer column order does not
            // matter. chReserviert and chInProduktion are not assigned and keep the array's
            // default value.
            ZephirColumnTypes[] types = new ZephirColumnTypes[lvBestände.Columns.Count];
            types[chBez1.Index] = ZephirColumnTypes.String;
            types[chBez2.Index] = ZephirColumnTypes.String;
            types[chBez1Nr.Index] = ZephirColumnTypes.String;
            types[chLager.Index] = ZephirColumnTypes.String;
            types[chLagerplatz.Index] = ZephirColumnTypes.String;
            types[chMenge.Index] = ZephirColumnTypes.Decimal;
            types[chInventurwert.Index] = ZephirColumnTypes.Decimal;
	        types[chVerfügt.Index] = ZephirColumnTypes.Decimal;
	        types[chBestellt.Index] = ZephirColumnTypes.Decimal;
            lvBestände.SetColumnTypes(types);

            // Every storage type is admitted in the storage picker.
            ucLager.ZulässigeLagerTypen.AddRange(WaWi.Artikel.Lagerverwaltung.LagerTyp.GetValues());
            waWiEinrichtung = ZephirEinrichtung.GetEinrichtung();
        }

        /// <summary>
        /// Runs after the parameterless constructor, so isLoading is already false when the article
        /// is assigned.
        /// </summary>
        public LagerMonitorFormular(Artikel artikel) : this() { ucArtikel.Artikel = artikel; }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            // Draws a 3-pixel inset strip across the form width directly below the toolbar.
            ControlPaint.DrawBorder(e.Graphics, new Rectangle(0, toolBar.Height, Width, 3),
                                    SystemColors.Control, ButtonBorderStyle.Inset);
        }

        private void Anzeigen() {
            if (isLoading)
            {
                return;
            }

            // The list is cleared first, so if no mode is checked it stays empty while the
            // notification is shown.
            lvBestände.Items.Clear();
            WaWi.Artikel.Serials.LagerObjekteDarstellung darstellung;
            if (raArtikelZusammenfassen.Checked) {
                darstellung = WaWi.Artikel.Serials.LagerObjekteDarstellung.ArtikelZusammenfassen;
            }
            else if (raLagerbereicheZusammenfassen.Checked) {
                darstellung = WaWi.Artikel.Serials.LagerObjekteDarstellung.LagerbereicheZusammenfassen;
            }
            else if (raLagerorteZusammenfassen.Checked) {
                darstellung = WaWi.Artikel.Serials.LagerObjekteDarstellung.LagerorteZusammenfassen;
            }
            else if (raLagerplätzeEinzeln.Checked) {
                darstellung = WaWi.Artikel.Serials.LagerObjekteDarstellung.LagerplätzeEinzeln;
            }
            else {
                ZephirEvents.Notification(Sprachtools.Translate("Sie müssen erst eine Auswahl treffen"));
                return;
            }

            LagerObjektGenerator lo = null;
            try
            {
                ProgressDialogAsyncNew.Instance.StartProgressbar(this, Sprachtools.Translate("Lade Lagerbestände..."));
                // A chosen storage place that is not the default takes precedence; otherwise the
                // storage area from the picker is passed instead, and the place argument is null.
                if (ucLager.Lagerplatz != null && !ucLager.Lagerplatz.IsDefault)
                {
                    lo = new LagerObjektGenerator(ucArtikel.Artikel, null, ucLager.Lagerplatz, darstellung, null, false, null, null, null);
                }
                else
                {
                    lo = new LagerObjektGenerator(ucArtikel.Artikel, null, null, darstellung, null, false, ucLager.LagerBereich, null, null);
                }
            }
            finally
            {
                // The progress dialog is closed even if the generator throws. The exception then
                // propagates, and nothing below runs.
                ProgressDialogAsyncNew.Instance.DisposeProgressbar();
            }
            decimal gesamt = 0;
            
			// Sized for all result objects before filtering, so skipped zero rows leave null slots
			// at the end.
			ListViewItem[] items = new ListViewItem[lo.SuchergebnisObjekte.Length];
			int index = 0;
            // Counts down once per skipped row and ends as the number of rows kept.
            int BestandsZeilen = lo.SuchergebnisObjekte.Length;

            // Rows are built only while the Bestände tab is selected. Otherwise the list stays
            // empty, and the total is set to 0.
            if (tcFormular.SelectedTab == tabBestände) {
				foreach (SuchergebnisObjekt so in lo.SuchergebnisObjekte) {
				    // Only an exact quantity of 0 is hidden; negative stock is still listed.
				    if(cbNullBestände.Checked && (so.Menge == 0))
				    {
                        BestandsZeilen--;
				        continue;
				    }
                    // One empty string per column, so every header's Index has a subitem to write
                    // into.
                    ListViewItem lvi = new ListViewItem(new string[lvBestände.Columns.Count]);
                    lvi.SubItems[chBez1.Index].Text = so.Artikelbez;
                    lvi.SubItems[chBez2.Index].Text = so.Artikelbez2;
                    lvi.SubItems[chBez1Nr.Index].Text = so.Artikelnummer;
                    lvi.SubItems[chLager.Index].Text = so.FundOrtBez;
                    lvi.SubItems[chLagerplatz.Index].Text = so.FundPositionBez;
                    lvi.SubItems[chMenge.Index].Text = so.Menge.Menge();
                    lvi.SubItems[chBestellt.Index].Text = so.Bestellt.Menge();
                    lvi.SubItems[chVerfügt.Index].Text = so.Verfügt.Menge();
                    lvi.SubItems[chInProduktion.Index].Text = so.InProduktion.Menge();
                    lvi.SubItems[chReserviert.Index].Text = so.Reserviert.Menge();
                    lvi.SubItems[chInventurwert.Index].Text = so.Inventurwert.NKSMinAnzeige();
                    // The inventory value is taken per VkPreisPro units. For example, Menge 10,
                    // Inventurwert 25 and VkPreisPro 100 give 2.5 before rounding. Each row is
                    // rounded before it is added, and a row with a VkPreisPro of 0 adds nothing.
                    if (so.VkPreisPro != 0)
                        gesamt += FMath.Round(so.Menge * so.Inventurwert / so.VkPreisPro);
                    items[index++] = lvi;
				}
                if (cbNullBestände.Checked)
                {
                    // Kept rows fill items from the front, so skipped rows leave nulls at the end.
                    // Reversing moves the nulls to the front, and the copy takes the last
                    // BestandsZeilen entries. For 5 objects with 2 zero rows, [a,b,c,null,null]
                    // becomes [null,null,c,b,a], and [c,b,a] is reversed back to [a,b,c] for display.
                    ListViewItem[] ColllItems = new ListViewItem[BestandsZeilen];
                    Array.Reverse(items);
                    Array.Copy(items, items.Length - BestandsZeilen, ColllItems, 0, BestandsZeilen);
                    Array.Reverse(ColllItems);
                    lvBestände.Items.AddRange(ColllItems);
                }
                else
                {
                    // Without the zero filter, every object produced a row, so items holds no
                    // nulls.
                    lvBestände.Items.AddRange(items);
                }
			}
            // The total covers only rows that were shown. Hidden zero rows would have added
            // nothing anyway, since their quantity is 0.
            tbGesamtWert.Value = gesamt;

            // The count is read from the list view after adding, so it reflects the zero filter.
            if (lvBestände.Items.Count > 0)
            {
                lbSearchResult.Text = "Datensätze: " + (lvBestände.Items.Count).ToString();
            }
            else
            {
                lbSearchResult.Text = "Keine Datensätze vorhanden.";
            }
        }

        /// <summary>
        /// F5 is caught at form level whatever control has focus. Returning true marks the key as
        /// handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            if (keyData == Keys.F5) {
                Anzeigen();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Buttons are matched by reference against the toolbar's button fields.
        /// </summary>
        private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e) {
            if (e.Button == buBeenden) {
                Close();
                return;
            }
            if (e.Button == buHilfe) {
                Hilfe();
                return;
            }
            if (e.Button == buAuffrischen) {
                Anzeigen();
            }
        }

        /// <summary>
        /// The mode is saved even if a Closing handler set e.Cancel. The numbers 1 to 4 match the
        /// constructor's switch, and 0 is written when no button is checked.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e) {
            base.OnClosing(e);
            int filter = 0;
            if (raArtikelZusammenfassen.Checked) {
                filter = 1;
            }
            else if(raLagerorteZusammenfassen.Checked) {
                filter = 2;
            }
            else if (raLagerbereicheZusammenfassen.Checked) {
                filter = 3;
            }
            else if (raLagerplätzeEinzeln.Checked) {
                filter = 4;
            }
            User.Current.SetIntValue(GetType(), "filter", filter);
        }

        /// <summary>
        /// Switching radio buttons raises CheckedChanged on both the old and the new button.
        /// Reacting only to the newly checked one loads once per switch.
        /// </summary>
        private void raArtikelZusammenfassen_CheckedChanged(object sender, EventArgs e) {
            if (raArtikelZusammenfassen.Checked) {
                Anzeigen();
            }
        }

        private void LägerZusammenfassen_CheckedChanged(object sender, EventArgs e) {
            if (raLagerorteZusammenfassen.Checked) {
                Anzeigen();
            }
        }

        private void raLagerbereicheZusammenfassen_CheckedChanged(object sender, EventArgs e) {
            if (raLagerbereicheZusammenfassen.Checked) {
                Anzeigen();
            }
        }

        private void raLagerplätzeEinzeln_CheckedChanged(object sender, EventArgs e) {
            if (raLagerplätzeEinzeln.Checked) {
                Anzeigen();
            }
        }

        /// <summary>
        /// Any change of the article selection reloads with the current mode and storage filter.
        /// </summary>
        private void ucArtikel_AuswahlGeändert(object sender, EventArgs e) {
            Anzeigen();
        }

        /// <summary>
        /// Any change of the storage selection reloads, which re-evaluates the choice between
        /// storage place and storage area.
        /// </summary>
        private void ucLager_AuswahlGeändert(object sender, EventArgs e) {
            Anzeigen();
        }

        /// <summary>
        /// Both checking and unchecking reload, because rows hidden earlier have to be fetched
        /// again.
        /// </summary>
        private void cbNullBestände_CheckedChanged(object sender, EventArgs e) { Anzeigen();}
    }
}
