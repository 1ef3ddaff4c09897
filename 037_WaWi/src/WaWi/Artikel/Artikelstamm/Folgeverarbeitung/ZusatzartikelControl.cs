/*
 * Edits one follow-up article record. Laden copies the fields of the passed object into the
 * controls, and Save writes them back into that same object, so Laden must run before Save. While
 * the user edits, the total price is recomputed from unit price times quantity. The list-price
 * checkbox locks the unit price and fills it from the chosen article's first price-list entry.
 * Validate only checks that the upper threshold is not below the lower one.
 */
using System;
using FiBuModul.Base;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using System.Windows.Forms;

namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung
{
    /// <summary>
    /// Control zum Bearbeiten von zusätzlichen Artikeln für die Usercontrol für die Folgeverarbeitung
    /// </summary>
    public class ZusatzartikelControl : FolgeverarbeitungsControl
    {
        /// <summary>
        /// Set only by Laden and written by Save; it stays null until Laden runs, so calling Save
        /// first throws a NullReferenceException.
        /// </summary>
        private Folgeartikel folgeArtikel;

        private System.ComponentModel.IContainer components;
        private ArtikelPicker ucArtikel;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbGesamtpreis;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEinzelpreis;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbEinzelpreis;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMenge;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbSkontierbar;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbMengeFixiert;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbListenpreis;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbUnterSchwelle;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbOberSchwelle;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbLBS;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKBS;
        private System.Windows.Forms.GroupBox groupBox;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbNie;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbNachfrage;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbImmer;
        private System.Windows.Forms.ImageList imageList1;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbEinVerkauf;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbVerkauf;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbEinkauf;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ZusatzartikelControl()
        {
            // Must come first because every later step uses the controls it creates; at design
            // time the early return below skips the handler wiring.
            InitializeComponent();

            // wenn nur entwickelt wird, wird diese Variable gesetzt, die Voraussetzung der weiteren Funktion ist...
            if (User.Current == null)
                return;

            ZephirEinrichtung ZEinrichtung = ZephirEinrichtung.GetEinrichtung();
            // Anzeigeformat bestimmen
            tbMenge.Format = "n" + ZEinrichtung.MengenangabenNKS.ToString();
            tbUnterSchwelle.Format = "n" + ZEinrichtung.MengenangabenNKS.ToString();
            tbOberSchwelle.Format = "n" + ZEinrichtung.MengenangabenNKS.ToString();
            tbEinzelpreis.Format = "n" + ZEinrichtung.EinzelpreiseNKS_VK.ToString();
            tbGesamtpreis.Format = "n" + ZEinrichtung.EinzelpreiseNKS_VK.ToString();

            // Both boxes share one handler, so a change to either price or quantity refreshes the
            // total.
            tbEinzelpreis.TextChanged += new EventHandler(tbMenge_TextChanged);
            tbMenge.TextChanged += new EventHandler(tbMenge_TextChanged);

            // Brings the price lock and the total in line with the initial control values before
            // any data is loaded.
            cbListenpreis_CheckedChanged(this, EventArgs.Empty);
            tbMenge_TextChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Daten laden
        /// </summary>
        public override void Laden(FolgeverarbeitungsObjekt FVObj)
        {
            // Throws InvalidCastException if the object is not a Folgeartikel.
            this.folgeArtikel = (Folgeartikel)FVObj;

            // alle daten aus dem Objekt ins Control kopieren
            cbMengeFixiert.Checked = folgeArtikel.MengeFixiert;

            ucArtikel.Artikel = folgeArtikel.FolgeArtikel;
            tbEinzelpreis.Value = folgeArtikel.Einzelpreis;
            tbMenge.Value = folgeArtikel.Menge;
            tbUnterSchwelle.Value = this.folgeArtikel.UnterSchwellenwert;
            tbOberSchwelle.Value = this.folgeArtikel.OberSchwellenwert;
            // Computed directly, e.g. Menge 2.5 and Einzelpreis 4 give 10.
            tbGesamtpreis.Value = this.folgeArtikel.Menge * this.folgeArtikel.Einzelpreis;

            cbSkontierbar.Checked = folgeArtikel.Skontierbar;
            // This runs after the price is loaded, so if switching the box on raises
            // CheckedChanged, the handler replaces the loaded price with the list price.
            cbListenpreis.Checked = folgeArtikel.Listenpreis;
            cbKBS.Checked = folgeArtikel.KBS;
            cbLBS.Checked = folgeArtikel.LBS;

            // Any value other than the two named cases selects rbNachfrage, which Save maps to
            // ImmerVorschlagen.
            switch (folgeArtikel.FolgeartikelAnwendung)
            {
                case FolgeartikelAnwendung.ImmerVerwenden:
                    rbImmer.Checked = true;
                    break;
                case FolgeartikelAnwendung.NieVorschlagen:
                    rbNie.Checked = true;
                    break;
                default:
                    rbNachfrage.Checked = true;
                    break;
            }
            // Any other area selects rbEinVerkauf, which Save stores as EinkaufUndVerkauf.
            if (folgeArtikel.GültigkeitsBereich == WaWiBereich.Einkauf)
                rbEinkauf.Checked = true;
            else if (folgeArtikel.GültigkeitsBereich == WaWiBereich.Verkauf)
                rbVerkauf.Checked = true;
            else
                rbEinVerkauf.Checked = true;
        }

        /// <summary>
        /// Daten speichern
        /// </summary>
        public override void Save()
        {
            // Save does not call Validate, so the caller must check the thresholds first.
            folgeArtikel.FolgeArtikel = ucArtikel.Artikel;
            folgeArtikel.Einzelpreis = tbEinzelpreis.Value;
            folgeArtikel.Menge = tbMenge.Value;
            folgeArtikel.UnterSchwellenwert = tbUnterSchwelle.Value;
            folgeArtikel.OberSchwellenwert = tbOberSchwelle.Value;

            folgeArtikel.Skontierbar = cbSkontierbar.Checked;
            folgeArtikel.MengeFixiert = cbMengeFixiert.Checked;
            folgeArtikel.Listenpreis = cbListenpreis.Checked;
            folgeArtikel.KBS = cbKBS.Checked;
            folgeArtikel.LBS = cbLBS.Checked;

            // The else branch stands for rbNachfrage, so a group with no checked button is also
            // saved as ImmerVorschlagen.
            if (rbImmer.Checked)
                folgeArtikel.FolgeartikelAnwendung = FolgeartikelAnwendung.ImmerVerwenden;
            else if (rbNie.Checked)
                folgeArtikel.FolgeartikelAnwendung = FolgeartikelAnwendung.NieVorschlagen;
            else
                folgeArtikel.FolgeartikelAnwendung = FolgeartikelAnwendung.ImmerVorschlagen;

            // As above, the else branch means rbEinVerkauf or no selection.
            if (rbEinkauf.Checked)
                folgeArtikel.GültigkeitsBereich = WaWiBereich.Einkauf;
            else if (rbVerkauf.Checked)
                folgeArtikel.GültigkeitsBereich = WaWiBereich.Verkauf;
            else
                folgeArtikel.GültigkeitsBereich = WaWiBereich.EinkaufUndVerkauf;
        }

        /// <summary>
        /// Prüft, ob die Eingabe gültig ist
        /// </summary>
        public bool Validate()
        {
            // Equal thresholds pass, e.g. 5 to 5 is valid and 10 to 5 is not; the default 0 to 0
            // is valid.
            return tbOberSchwelle.Value >= tbUnterSchwelle.Value;
        }

        private void cbListenpreis_CheckedChanged(object sender, EventArgs e)
        {
            // The protection follows the checkbox; when it is switched off, the last filled price
            // stays in the box.
            tbEinzelpreis.Protected = cbListenpreis.Checked;
            if (cbListenpreis.Checked && ucArtikel.Artikel != null)
            {
                // Takes the entry at index 0; with no article chosen, the price is left unchanged.
                this.tbEinzelpreis.Value = ucArtikel.Artikel.PreisListe[0];
            }
        }

        private void tbMenge_TextChanged(object sender, EventArgs e)
        {
            // E.g. 4.50 times 3 gives 13.50; this runs on every text change of either box.
            tbGesamtpreis.Value = tbEinzelpreis.Value * tbMenge.Value;
        }

        private void ucArtikel_AuswahlGeändert(object sender, EventArgs e)
        {
            // An empty selection resets the price to 0 and the quantity to 1, and the quantity
            // change in turn recomputes the total to 0.
            if (ucArtikel.Artikel == null)
            {
                tbEinzelpreis.Value = 0;
                tbMenge.Value = 1;
            }
            else
            {
                // With list price off, a price the user typed is kept when the article changes.
                if (cbListenpreis.Checked)
                    this.tbEinzelpreis.Value = ucArtikel.Artikel.PreisListe[0];
            }
        }

        #region Dispose

        /// <summary>
        /// Disposes the control
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The components container, which owns imageList1, is released only on explicit
            // disposal and not from a finalizer.
            if( disposing )
            {
                if(components!=null)
                {
                    components.Dispose();
                }
            }
            // Runs on both paths so that the base class can release its own resources.
            base.Dispose( disposing );
		}

        #endregion

        #region Vom Designer generierter Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZusatzartikelControl));
            this.ucArtikel = new ArtikelPicker();
            this.tbGesamtpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbEinzelpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.lbEinzelpreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.cbSkontierbar = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbMengeFixiert = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbListenpreis = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbUnterSchwelle = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.cbLBS = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbKBS = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.rbNie = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbNachfrage = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbImmer = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.tbOberSchwelle = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbVerkauf = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbEinkauf = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbEinVerkauf = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ucArtikel
            // 
            this.ucArtikel.AllowEmpty = false;
            this.ucArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucArtikel.Artikel = null;
            this.ucArtikel.ArtikelNummer = "";
            this.ucArtikel.ArtikelValidieren = true;
            this.ucArtikel.Location = new System.Drawing.Point(138, 1);
            this.ucArtikel.Name = "ucArtikel";
            this.ucArtikel.Size = new System.Drawing.Size(329, 21);
            this.ucArtikel.Suchmodus = false;
            this.ucArtikel.TabIndex = 1;
            this.ucArtikel.AuswahlGeändert += new System.EventHandler(this.ucArtikel_AuswahlGeändert);
            // 
            // tbGesamtpreis
            // 
            this.tbGesamtpreis.BackColor = System.Drawing.Color.Beige;
            this.tbGesamtpreis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.tbGesamtpreis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbGesamtpreis.Location = new System.Drawing.Point(138, 182);
            this.tbGesamtpreis.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbGesamtpreis.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbGesamtpreis.Name = "tbGesamtpreis";
            this.tbGesamtpreis.Protected = true;
            this.tbGesamtpreis.ReadOnly = true;
            this.tbGesamtpreis.Size = new System.Drawing.Size(121, 21);
            this.tbGesamtpreis.TabIndex = 11;
            this.tbGesamtpreis.TabStop = false;
            this.toolTip.SetToolTip(this.tbGesamtpreis, "Der Gesamtpreis der sich aus Menge und Einzelpreis ergibt");
            this.tbGesamtpreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbEinzelpreis
            // 
            this.tbEinzelpreis.BackColor = System.Drawing.Color.Beige;
            this.tbEinzelpreis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.tbEinzelpreis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEinzelpreis.Location = new System.Drawing.Point(138, 156);
            this.tbEinzelpreis.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbEinzelpreis.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbEinzelpreis.Name = "tbEinzelpreis";
            this.tbEinzelpreis.Protected = true;
            this.tbEinzelpreis.ReadOnly = true;
            this.tbEinzelpreis.Size = new System.Drawing.Size(121, 21);
            this.tbEinzelpreis.TabIndex = 10;
            this.tbEinzelpreis.TabStop = false;
            this.tbEinzelpreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // lbEinzelpreis
            // 
            this.lbEinzelpreis.Location = new System.Drawing.Point(0, 156);
            this.lbEinzelpreis.Name = "lbEinzelpreis";
            this.lbEinzelpreis.Size = new System.Drawing.Size(107, 23);
            this.lbEinzelpreis.TabIndex = 5;
            this.lbEinzelpreis.Text = "Einzelpreis";
            this.lbEinzelpreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(0, 182);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(107, 23);
            this.label5.TabIndex = 8;
            this.label5.Text = "Gesamtpreis";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(107, 23);
            this.label3.TabIndex = 2;
            this.label3.Text = "Menge";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMenge
            // 
            this.tbMenge.BackColor = System.Drawing.SystemColors.Window;
            this.tbMenge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.tbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMenge.Location = new System.Drawing.Point(138, 53);
            this.tbMenge.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbMenge.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbMenge.Name = "tbMenge";
            this.tbMenge.Size = new System.Drawing.Size(121, 21);
            this.tbMenge.TabIndex = 7;
            this.tbMenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // cbSkontierbar
            // 
            this.cbSkontierbar.AutoSize = true;
            this.cbSkontierbar.Location = new System.Drawing.Point(280, 209);
            this.cbSkontierbar.Name = "cbSkontierbar";
            this.cbSkontierbar.Size = new System.Drawing.Size(89, 19);
            this.cbSkontierbar.TabIndex = 22;
            this.cbSkontierbar.Text = "Skontierbar";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Folgeartikel";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbMengeFixiert
            // 
            this.cbMengeFixiert.AutoSize = true;
            this.cbMengeFixiert.Location = new System.Drawing.Point(139, 77);
            this.cbMengeFixiert.Name = "cbMengeFixiert";
            this.cbMengeFixiert.Size = new System.Drawing.Size(77, 19);
            this.cbMengeFixiert.TabIndex = 30;
            this.cbMengeFixiert.Text = "Menge fix";
            this.toolTip.SetToolTip(this.cbMengeFixiert, "Wenn aktiviert wird immer die angegebene Menge verwendet, ansonsten wird die Meng" +
                    "e mit der Menge in der Belegposition multipliziert");
            // 
            // cbListenpreis
            // 
            this.cbListenpreis.AutoSize = true;
            this.cbListenpreis.Location = new System.Drawing.Point(139, 209);
            this.cbListenpreis.Name = "cbListenpreis";
            this.cbListenpreis.Size = new System.Drawing.Size(88, 19);
            this.cbListenpreis.TabIndex = 31;
            this.cbListenpreis.Text = "Listenpreis";
            this.toolTip.SetToolTip(this.cbListenpreis, "Wenn aktiviert wird der Listenpreis der Artikels gezogen, ansonsten kann ein abwe" +
                    "ichender Preis eingegeben werden");
            this.cbListenpreis.CheckedChanged += new System.EventHandler(this.cbListenpreis_CheckedChanged);
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(0, 105);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(92, 23);
            this.zephirLabel1.TabIndex = 32;
            this.zephirLabel1.Text = "Schwelle";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbUnterSchwelle
            // 
            this.tbUnterSchwelle.BackColor = System.Drawing.SystemColors.Window;
            this.tbUnterSchwelle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.tbUnterSchwelle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbUnterSchwelle.Location = new System.Drawing.Point(138, 106);
            this.tbUnterSchwelle.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbUnterSchwelle.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbUnterSchwelle.Name = "tbUnterSchwelle";
            this.tbUnterSchwelle.Size = new System.Drawing.Size(118, 21);
            this.tbUnterSchwelle.TabIndex = 13;
            this.tbUnterSchwelle.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            // 
            // cbLBS
            // 
            this.cbLBS.AutoSize = true;
            this.cbLBS.Location = new System.Drawing.Point(280, 28);
            this.cbLBS.Name = "cbLBS";
            this.cbLBS.Size = new System.Drawing.Size(149, 19);
            this.cbLBS.TabIndex = 20;
            this.cbLBS.Text = "Lieferantenbeistellung";
            // 
            // cbKBS
            // 
            this.cbKBS.AutoSize = true;
            this.cbKBS.Location = new System.Drawing.Point(139, 28);
            this.cbKBS.Name = "cbKBS";
            this.cbKBS.Size = new System.Drawing.Size(130, 19);
            this.cbKBS.TabIndex = 21;
            this.cbKBS.Text = "Kundenbeistellung";
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.rbNie);
            this.groupBox.Controls.Add(this.rbNachfrage);
            this.groupBox.Controls.Add(this.rbImmer);
            this.groupBox.Location = new System.Drawing.Point(272, 48);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(154, 76);
            this.groupBox.TabIndex = 14;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Einfügemodus";
            // 
            // rbNie
            // 
            this.rbNie.AutoSize = true;
            this.rbNie.Location = new System.Drawing.Point(8, 52);
            this.rbNie.Name = "rbNie";
            this.rbNie.Size = new System.Drawing.Size(42, 19);
            this.rbNie.TabIndex = 3;
            this.rbNie.TabStop = true;
            this.rbNie.Text = "nie";
            this.rbNie.UseVisualStyleBackColor = true;
            // 
            // rbNachfrage
            // 
            this.rbNachfrage.AutoSize = true;
            this.rbNachfrage.Location = new System.Drawing.Point(8, 34);
            this.rbNachfrage.Name = "rbNachfrage";
            this.rbNachfrage.Size = new System.Drawing.Size(102, 19);
            this.rbNachfrage.TabIndex = 2;
            this.rbNachfrage.TabStop = true;
            this.rbNachfrage.Text = "auf Nachfrage";
            this.rbNachfrage.UseVisualStyleBackColor = true;
            // 
            // rbImmer
            // 
            this.rbImmer.AutoSize = true;
            this.rbImmer.Checked = true;
            this.rbImmer.Location = new System.Drawing.Point(8, 16);
            this.rbImmer.Name = "rbImmer";
            this.rbImmer.Size = new System.Drawing.Size(61, 19);
            this.rbImmer.TabIndex = 1;
            this.rbImmer.TabStop = true;
            this.rbImmer.Text = "immer";
            this.rbImmer.UseVisualStyleBackColor = true;
            // 
            // tbOberSchwelle
            // 
            this.tbOberSchwelle.BackColor = System.Drawing.SystemColors.Window;
            this.tbOberSchwelle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.tbOberSchwelle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbOberSchwelle.Location = new System.Drawing.Point(138, 132);
            this.tbOberSchwelle.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbOberSchwelle.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbOberSchwelle.Name = "tbOberSchwelle";
            this.tbOberSchwelle.Size = new System.Drawing.Size(118, 21);
            this.tbOberSchwelle.TabIndex = 36;
            this.tbOberSchwelle.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.Location = new System.Drawing.Point(93, 128);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(41, 23);
            this.zephirLabel3.TabIndex = 37;
            this.zephirLabel3.Text = "bis";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbVerkauf);
            this.groupBox1.Controls.Add(this.rbEinkauf);
            this.groupBox1.Controls.Add(this.rbEinVerkauf);
            this.groupBox1.Location = new System.Drawing.Point(271, 129);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(154, 76);
            this.groupBox1.TabIndex = 38;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Gültigkeitsbereich";
            // 
            // rbVerkauf
            // 
            this.rbVerkauf.AutoSize = true;
            this.rbVerkauf.Location = new System.Drawing.Point(8, 34);
            this.rbVerkauf.Name = "rbVerkauf";
            this.rbVerkauf.Size = new System.Drawing.Size(65, 19);
            this.rbVerkauf.TabIndex = 2;
            this.rbVerkauf.TabStop = true;
            this.rbVerkauf.Text = "Verkauf";
            this.rbVerkauf.UseVisualStyleBackColor = true;
            // 
            // rbEinkauf
            // 
            this.rbEinkauf.AutoSize = true;
            this.rbEinkauf.Location = new System.Drawing.Point(8, 16);
            this.rbEinkauf.Name = "rbEinkauf";
            this.rbEinkauf.Size = new System.Drawing.Size(66, 19);
            this.rbEinkauf.TabIndex = 1;
            this.rbEinkauf.TabStop = true;
            this.rbEinkauf.Text = "Einkauf";
            this.rbEinkauf.UseVisualStyleBackColor = true;
            // 
            // rbEinVerkauf
            // 
            this.rbEinVerkauf.AutoSize = true;
            this.rbEinVerkauf.Location = new System.Drawing.Point(8, 52);
            this.rbEinVerkauf.Name = "rbEinVerkauf";
            this.rbEinVerkauf.Size = new System.Drawing.Size(114, 19);
            this.rbEinVerkauf.TabIndex = 0;
            this.rbEinVerkauf.TabStop = true;
            this.rbEinVerkauf.Text = "Ein- und Verkauf";
            this.rbEinVerkauf.UseVisualStyleBackColor = true;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(98, 105);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(36, 23);
            this.zephirLabel2.TabIndex = 39;
            this.zephirLabel2.Text = "von";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ZusatzartikelControl
            // 
            this.Controls.Add(this.zephirLabel2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.zephirLabel3);
            this.Controls.Add(this.tbOberSchwelle);
            this.Controls.Add(this.cbKBS);
            this.Controls.Add(this.cbLBS);
            this.Controls.Add(this.ucArtikel);
            this.Controls.Add(this.tbUnterSchwelle);
            this.Controls.Add(this.tbGesamtpreis);
            this.Controls.Add(this.tbEinzelpreis);
            this.Controls.Add(this.tbMenge);
            this.Controls.Add(this.zephirLabel1);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.cbMengeFixiert);
            this.Controls.Add(this.cbListenpreis);
            this.Controls.Add(this.lbEinzelpreis);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbSkontierbar);
            this.Controls.Add(this.label1);
            this.Name = "ZusatzartikelControl";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.cbSkontierbar, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.lbEinzelpreis, 0);
            this.Controls.SetChildIndex(this.cbListenpreis, 0);
            this.Controls.SetChildIndex(this.cbMengeFixiert, 0);
            this.Controls.SetChildIndex(this.groupBox, 0);
            this.Controls.SetChildIndex(this.zephirLabel1, 0);
            this.Controls.SetChildIndex(this.tbMenge, 0);
            this.Controls.SetChildIndex(this.tbEinzelpreis, 0);
            this.Controls.SetChildIndex(this.tbGesamtpreis, 0);
            this.Controls.SetChildIndex(this.tbUnterSchwelle, 0);
            this.Controls.SetChildIndex(this.ucArtikel, 0);
            this.Controls.SetChildIndex(this.cbLBS, 0);
            this.Controls.SetChildIndex(this.cbKBS, 0);
            this.Controls.SetChildIndex(this.tbOberSchwelle, 0);
            this.Controls.SetChildIndex(this.zephirLabel3, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.zephirLabel2, 0);
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion // vom Designer generierter Code
    }
}
