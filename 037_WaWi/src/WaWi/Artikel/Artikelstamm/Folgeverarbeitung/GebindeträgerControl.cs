/*
 * Edits a Gebindeträger follow-up object together with its packaging definition (capacity, unit,
 * over-quantity flag). Laden copies the object and the first definition found for the source
 * article and carrier into the controls. Save writes the controls back, creates a definition if
 * none was found, and stores the carrier before the definition. While editing, the handlers keep
 * the total price equal to unit price times quantity and can lock the unit price to the picked
 * article's list price. The fields set by Laden are read by Save, so Laden must run first.
 */
using System;
using FiBuModul.Base;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Artikel.Gebindeverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung
{
    public class GebindeträgerControl : FolgeverarbeitungsControl
    {
        /// <summary>
        /// Object being edited. Laden assigns it, and Save writes the control values back into it.
        /// </summary>
        private Gebindeträger gebindeträger;
        /// <summary>
        /// First definition found in Laden, or null. Save creates a new one when it is still null.
        /// </summary>
        private Gebindedefinition gebindedefinition;
        /// <summary>
        /// Carrier article, whose name goes into the definition's Bez. Laden sets it, and a new
        /// selection in the picker replaces it.
        /// </summary>
        private Artikel gebindeartikel;        
        private Artikel ursprungsartikel;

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
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbListenpreis;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbLBS;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKBS;
        private System.Windows.Forms.GroupBox groupBox;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbNie;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbNachfrage;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbImmer;
        private System.Windows.Forms.GroupBox gbGültigkeitsbereich;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbEinVerkauf;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbVerkauf;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbEinkauf;
        protected WindowsControlLibrary.SpecialControls.Einheiten.EinheitenPicker2 ucEinheitArtikel;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKapazität;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbÜbermenge;

        public GebindeträgerControl()
        {
            this.InitializeComponent();
            // Without a logged-in user the constructor stops here. The designer formats then stay
            // in place, and the price recalculation handlers are never attached.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
            {
                return;
            }

            ZephirEinrichtung e = ZephirEinrichtung.GetEinrichtung();

            // The setup supplies the number of decimals for the standard "n" format. For example,
            // a value of 3 gives "n3", which shows 1234.5 as 1,234.500.
            this.tbMenge.Format = "n" + e.MengenangabenNKS.ToString();
            this.tbKapazität.Format = "n" + e.MengenangabenNKS.ToString();
            this.tbEinzelpreis.Format = "n" + e.EinzelpreiseNKS_VK.ToString();
            this.tbGesamtpreis.Format = "n" + e.EinzelpreiseNKS_VK.ToString();

            // Both price inputs share one handler, so the total follows a change in either of
            // them.
            this.tbEinzelpreis.TextChanged += new System.EventHandler(this.tbMenge_TextChanged);
            this.tbMenge.TextChanged += new System.EventHandler(this.tbMenge_TextChanged); 
            

            // Runs both handlers once so the lock on the unit price and the total match the
            // initial control state.
            this.cbListenpreis_CheckedChanged(this, EventArgs.Empty);
            this.tbMenge_TextChanged(this, EventArgs.Empty);
        }

        public override void Laden(FolgeverarbeitungsObjekt fvobj)
        {
            this.gebindeträger = (Gebindeträger)fvobj;
            this.gebindeartikel = this.gebindeträger.GebindeträgerArtikel != null ? this.gebindeträger.GebindeträgerArtikel : null;
            this.ursprungsartikel = this.gebindeträger.ParentArtikel != null ? this.gebindeträger.ParentArtikel : null;

            // Definitions are looked up only when both articles are present. Otherwise the empty
            // list leads to a capacity of 1 and no over-quantity flag.
            List<Gebindedefinition> gebindedefinitionen = this.gebindeartikel != null && this.ursprungsartikel != null ? Gebindedefinition.GetGebindeDefinitionenArtikelGebindeTräger(this.ursprungsartikel.ID, this.gebindeträger.ID) : new List<Gebindedefinition>();

            this.gebindedefinition = gebindedefinitionen.Count > 0 ? gebindedefinitionen[0] : null;
            this.tbKapazität.Value = this.gebindedefinition != null ? this.gebindedefinition.Kapazität : 1m;

            // The unit picker is preset to the sales unit of the source article's base article.
            this.ucEinheitArtikel.SetzeEinheit(this.ursprungsartikel.BasisArtikel.VkEinheit);
            this.cbÜbermenge.Checked = this.gebindedefinition != null ? this.gebindedefinition.Übermenge : false;

            // The article is set before the checkboxes. Checking Listenpreis below raises its
            // handler, which reads this article and can overwrite the loaded unit price with the
            // list price.
            this.ucArtikel.Artikel = this.gebindeträger.GebindeträgerArtikel;            
            this.tbEinzelpreis.Value = this.gebindeträger.Einzelpreis;
            this.tbMenge.Value = this.gebindeträger.Menge;
            // The total is set directly, so it is correct even when the handlers were not attached
            // in the constructor.
            this.tbGesamtpreis.Value = this.gebindeträger.Menge * this.gebindeträger.Einzelpreis;
            this.cbSkontierbar.Checked = this.gebindeträger.Skontierbar;
            this.cbListenpreis.Checked = this.gebindeträger.Listenpreis;
            this.cbKBS.Checked = this.gebindeträger.KBS;
            this.cbLBS.Checked = this.gebindeträger.LBS;

            // Any value other than ImmerVerwenden or NieVorschlagen is shown as "auf Nachfrage".
            if (this.gebindeträger.FolgeartikelAnwendung == FolgeartikelAnwendung.ImmerVerwenden)
            {
                this.rbImmer.Checked = true;
            }
            else if (this.gebindeträger.FolgeartikelAnwendung == FolgeartikelAnwendung.NieVorschlagen)
            {
                this.rbNie.Checked = true;
            }
            else
            {
                this.rbNachfrage.Checked = true;
            }

            // Any area other than Einkauf or Verkauf is shown as "Ein- und Verkauf".
            if (this.gebindeträger.GültigkeitsBereich == WaWiBereich.Einkauf)
            {
                this.rbEinkauf.Checked = true;
            }
            else if (this.gebindeträger.GültigkeitsBereich == WaWiBereich.Verkauf)
            {
                this.rbVerkauf.Checked = true;
            }
            else
            {
                this.rbEinVerkauf.Checked = true;
            }

        }

        public override void Save()
        {
            this.gebindeträger.GebindeträgerArtikel = this.ucArtikel.Artikel;
            this.gebindeträger.Einzelpreis = this.tbEinzelpreis.Value;
            this.gebindeträger.Menge = this.tbMenge.Value;
            this.gebindeträger.Skontierbar = this.cbSkontierbar.Checked;
            this.gebindeträger.Listenpreis = this.cbListenpreis.Checked;
            this.gebindeträger.KBS = this.cbKBS.Checked;
            this.gebindeträger.LBS = this.cbLBS.Checked;

            // This is the reverse of the mapping in Laden. "auf Nachfrage" is stored as
            // ImmerVorschlagen.
            if (this.rbImmer.Checked)
            {
                this.gebindeträger.FolgeartikelAnwendung = FolgeartikelAnwendung.ImmerVerwenden;
            }
            else if (this.rbNie.Checked)
            {
                this.gebindeträger.FolgeartikelAnwendung = FolgeartikelAnwendung.NieVorschlagen;
            }
            else
            {
                this.gebindeträger.FolgeartikelAnwendung = FolgeartikelAnwendung.ImmerVorschlagen;
            }

            if (this.rbEinkauf.Checked)
            {
                this.gebindeträger.GültigkeitsBereich = WaWiBereich.Einkauf;
            }
            else if (this.rbVerkauf.Checked)
            {
                this.gebindeträger.GültigkeitsBereich = WaWiBereich.Verkauf;
            }
            else
            {
                this.gebindeträger.GültigkeitsBereich = WaWiBereich.EinkaufUndVerkauf;
            }


            if (this.gebindedefinition == null)
            {
                this.gebindedefinition = new Gebindedefinition();
            }

            // Builds a name such as "Äpfel auf Palette", with "auf" run through the translation
            // helper.
            this.gebindedefinition.Bez = this.ursprungsartikel.Bezeichnung + " " + Sprachtools.Translate("auf") + " " + this.gebindeartikel.Bezeichnung;
            this.gebindedefinition.Kapazität = this.tbKapazität.Value;
            this.gebindedefinition.EinheitGebinde = this.ucEinheitArtikel.WaWiEinheit;
            this.gebindedefinition.Übermenge = this.cbÜbermenge.Checked;
            // The source article's ID is stored as VariantenID, the same ID that Laden passes to
            // the definition lookup.
            this.gebindedefinition.VariantenID = this.ursprungsartikel.ID;


            // The carrier is saved first. It is then attached to the definition, and the
            // definition is saved last, after the carrier it refers to.
            this.gebindeträger.Save();
            this.gebindedefinition.Gebindeträger = this.gebindeträger;
            this.gebindedefinition.Speichern();
        }

        /// <summary>
        /// When Listenpreis is checked, the unit price box is locked and takes the first entry of
        /// the article's price list. When it is unchecked, the box is unlocked and keeps its
        /// current value.
        /// </summary>
        private void cbListenpreis_CheckedChanged(object sender, EventArgs e)
        {
            this.tbEinzelpreis.Protected = this.cbListenpreis.Checked;

            // With no article picked, the box is only locked and its value stays unchanged.
            if (this.cbListenpreis.Checked && this.ucArtikel.Artikel != null)
            {
                this.tbEinzelpreis.Value = this.ucArtikel.Artikel.PreisListe[0];
            }
        }

        /// <summary>
        /// Recomputes the total from the current values. For example, a unit price of 2.50 and a
        /// quantity of 4 give 10.00.
        /// </summary>
        private void tbMenge_TextChanged(object sender, EventArgs e)
        {
            this.tbGesamtpreis.Value = this.tbEinzelpreis.Value * this.tbMenge.Value;
        }

        /// <summary>
        /// Keeps the carrier article in step with the picker, so Save names the definition after
        /// the current choice.
        /// </summary>
        private void ucArtikel_AuswahlGeändert(object sender, EventArgs e)
        {
            this.gebindeartikel = this.ucArtikel.Artikel;

            // Clearing the selection resets the price to 0 and the quantity to 1.
            if (this.ucArtikel.Artikel == null)
            {
                this.tbEinzelpreis.Value = 0m;
                this.tbMenge.Value = 1m;
                return;
            }

            // A newly picked article takes effect immediately when the list price option is
            // active.
            if (this.cbListenpreis.Checked)
            {
                this.tbEinzelpreis.Value = this.ucArtikel.Artikel.PreisListe[0];
            }
        }

        /// <summary>
        /// Frees the designer container, if one was created, before the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the child controls and wires the picker and Listenpreis events. The
        /// unit and total price boxes start locked and read-only, and "immer" starts selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.ucArtikel = new ArtikelPicker();
            this.tbGesamtpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbEinzelpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.lbEinzelpreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.cbSkontierbar = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbListenpreis = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbLBS = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbKBS = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.rbNie = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbNachfrage = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbImmer = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.gbGültigkeitsbereich = new System.Windows.Forms.GroupBox();
            this.rbEinVerkauf = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbVerkauf = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbEinkauf = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.ucEinheitArtikel = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenPicker2();
            this.tbKapazität = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbÜbermenge = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.groupBox.SuspendLayout();
            this.gbGültigkeitsbereich.SuspendLayout();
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
            this.ucArtikel.Location = new System.Drawing.Point(138, 8);
            this.ucArtikel.Name = "ucArtikel";
            this.ucArtikel.Size = new System.Drawing.Size(309, 21);
            this.ucArtikel.Suchmodus = false;
            this.ucArtikel.TabIndex = 1;
            this.ucArtikel.AuswahlGeändert += new System.EventHandler(this.ucArtikel_AuswahlGeändert);
            // 
            // tbGesamtpreis
            // 
            this.tbGesamtpreis.BackColor = System.Drawing.Color.Beige;
            this.tbGesamtpreis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbGesamtpreis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbGesamtpreis.Location = new System.Drawing.Point(137, 144);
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
            this.tbEinzelpreis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbEinzelpreis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEinzelpreis.Location = new System.Drawing.Point(137, 171);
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
            this.lbEinzelpreis.Location = new System.Drawing.Point(-3, 170);
            this.lbEinzelpreis.Name = "lbEinzelpreis";
            this.lbEinzelpreis.Size = new System.Drawing.Size(108, 23);
            this.lbEinzelpreis.TabIndex = 5;
            this.lbEinzelpreis.Text = "Einzelpreis";
            this.lbEinzelpreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(-3, 143);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(108, 23);
            this.label5.TabIndex = 8;
            this.label5.Text = "Gesamtpreis";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 116);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(108, 23);
            this.label3.TabIndex = 2;
            this.label3.Text = "Menge";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMenge
            // 
            this.tbMenge.BackColor = System.Drawing.SystemColors.Window;
            this.tbMenge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMenge.Location = new System.Drawing.Point(137, 117);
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
            this.cbSkontierbar.Location = new System.Drawing.Point(137, 198);
            this.cbSkontierbar.Name = "cbSkontierbar";
            this.cbSkontierbar.Size = new System.Drawing.Size(89, 19);
            this.cbSkontierbar.TabIndex = 22;
            this.cbSkontierbar.Text = "Skontierbar";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Gebindeträger";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbListenpreis
            // 
            this.cbListenpreis.AutoSize = true;
            this.cbListenpreis.Location = new System.Drawing.Point(137, 223);
            this.cbListenpreis.Name = "cbListenpreis";
            this.cbListenpreis.Size = new System.Drawing.Size(88, 19);
            this.cbListenpreis.TabIndex = 31;
            this.cbListenpreis.Text = "Listenpreis";
            this.toolTip.SetToolTip(this.cbListenpreis, "Wenn aktiviert wird der Listenpreis der Artikels gezogen, ansonsten kann ein abwe" +
        "ichender Preis eingegeben werden");
            this.cbListenpreis.CheckedChanged += new System.EventHandler(this.cbListenpreis_CheckedChanged);
            // 
            // cbLBS
            // 
            this.cbLBS.AutoSize = true;
            this.cbLBS.Location = new System.Drawing.Point(138, 40);
            this.cbLBS.Name = "cbLBS";
            this.cbLBS.Size = new System.Drawing.Size(149, 19);
            this.cbLBS.TabIndex = 20;
            this.cbLBS.Text = "Lieferantenbeistellung";
            // 
            // cbKBS
            // 
            this.cbKBS.AutoSize = true;
            this.cbKBS.Location = new System.Drawing.Point(294, 40);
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
            this.groupBox.Location = new System.Drawing.Point(278, 92);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(169, 76);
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
            // gbGültigkeitsbereich
            // 
            this.gbGültigkeitsbereich.Controls.Add(this.rbEinVerkauf);
            this.gbGültigkeitsbereich.Controls.Add(this.rbVerkauf);
            this.gbGültigkeitsbereich.Controls.Add(this.rbEinkauf);
            this.gbGültigkeitsbereich.Location = new System.Drawing.Point(278, 174);
            this.gbGültigkeitsbereich.Name = "gbGültigkeitsbereich";
            this.gbGültigkeitsbereich.Size = new System.Drawing.Size(169, 76);
            this.gbGültigkeitsbereich.TabIndex = 32;
            this.gbGültigkeitsbereich.TabStop = false;
            this.gbGültigkeitsbereich.Text = "Gültigkeitsbereich";
            // 
            // rbEinVerkauf
            // 
            this.rbEinVerkauf.AutoSize = true;
            this.rbEinVerkauf.Location = new System.Drawing.Point(8, 52);
            this.rbEinVerkauf.Name = "rbEinVerkauf";
            this.rbEinVerkauf.Size = new System.Drawing.Size(114, 19);
            this.rbEinVerkauf.TabIndex = 2;
            this.rbEinVerkauf.TabStop = true;
            this.rbEinVerkauf.Text = "Ein- und Verkauf";
            this.rbEinVerkauf.UseVisualStyleBackColor = true;
            // 
            // rbVerkauf
            // 
            this.rbVerkauf.AutoSize = true;
            this.rbVerkauf.Location = new System.Drawing.Point(8, 34);
            this.rbVerkauf.Name = "rbVerkauf";
            this.rbVerkauf.Size = new System.Drawing.Size(65, 19);
            this.rbVerkauf.TabIndex = 1;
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
            this.rbEinkauf.TabIndex = 0;
            this.rbEinkauf.TabStop = true;
            this.rbEinkauf.Text = "Einkauf";
            this.rbEinkauf.UseVisualStyleBackColor = true;
            // 
            // ucEinheitArtikel
            // 
            this.ucEinheitArtikel.Location = new System.Drawing.Point(255, 65);
            this.ucEinheitArtikel.Name = "ucEinheitArtikel";
            this.ucEinheitArtikel.Size = new System.Drawing.Size(104, 21);
            this.ucEinheitArtikel.TabIndex = 62;
            // 
            // tbKapazität
            // 
            this.tbKapazität.AllowEmpty = false;
            this.tbKapazität.AllowZero = false;
            this.tbKapazität.BackColor = System.Drawing.SystemColors.Window;
            this.tbKapazität.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbKapazität.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKapazität.Format = "n4";
            this.tbKapazität.Location = new System.Drawing.Point(137, 65);
            this.tbKapazität.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbKapazität.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbKapazität.Name = "tbKapazität";
            this.tbKapazität.Size = new System.Drawing.Size(112, 21);
            this.tbKapazität.TabIndex = 61;
            this.tbKapazität.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.AutoSize = true;
            this.zephirLabel2.Location = new System.Drawing.Point(0, 68);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(57, 15);
            this.zephirLabel2.TabIndex = 60;
            this.zephirLabel2.Text = "Kapazität";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbÜbermenge
            // 
            this.cbÜbermenge.Location = new System.Drawing.Point(137, 92);
            this.cbÜbermenge.Name = "cbÜbermenge";
            this.cbÜbermenge.Size = new System.Drawing.Size(92, 19);
            this.cbÜbermenge.TabIndex = 63;
            this.cbÜbermenge.Text = "Übermenge";
            this.cbÜbermenge.UseVisualStyleBackColor = true;
            // 
            // GebindeträgerControl
            // 
            this.Controls.Add(this.cbÜbermenge);
            this.Controls.Add(this.ucEinheitArtikel);
            this.Controls.Add(this.tbKapazität);
            this.Controls.Add(this.zephirLabel2);
            this.Controls.Add(this.gbGültigkeitsbereich);
            this.Controls.Add(this.cbKBS);
            this.Controls.Add(this.cbLBS);
            this.Controls.Add(this.ucArtikel);
            this.Controls.Add(this.tbGesamtpreis);
            this.Controls.Add(this.tbEinzelpreis);
            this.Controls.Add(this.tbMenge);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.cbListenpreis);
            this.Controls.Add(this.lbEinzelpreis);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbSkontierbar);
            this.Controls.Add(this.label1);
            this.Name = "GebindeträgerControl";
            this.Size = new System.Drawing.Size(450, 253);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.cbSkontierbar, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.lbEinzelpreis, 0);
            this.Controls.SetChildIndex(this.cbListenpreis, 0);
            this.Controls.SetChildIndex(this.groupBox, 0);
            this.Controls.SetChildIndex(this.tbMenge, 0);
            this.Controls.SetChildIndex(this.tbEinzelpreis, 0);
            this.Controls.SetChildIndex(this.tbGesamtpreis, 0);
            this.Controls.SetChildIndex(this.ucArtikel, 0);
            this.Controls.SetChildIndex(this.cbLBS, 0);
            this.Controls.SetChildIndex(this.cbKBS, 0);
            this.Controls.SetChildIndex(this.gbGültigkeitsbereich, 0);
            this.Controls.SetChildIndex(this.zephirLabel2, 0);
            this.Controls.SetChildIndex(this.tbKapazität, 0);
            this.Controls.SetChildIndex(this.ucEinheitArtikel, 0);
            this.Controls.SetChildIndex(this.cbÜbermenge, 0);
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.gbGültigkeitsbereich.ResumeLayout(false);
            this.gbGültigkeitsbereich.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
