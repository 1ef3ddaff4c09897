/*
 * Shows an article's prices and its discounts and surcharges in two list views and works out the
 * resulting unit price, percentage and final price from what is selected. Laden stores the
 * discount collection and the article, then fills both lists from it. A change of selection in
 * either list recalculates through PreisBerechnen and passes the event on through
 * SelectedIndexChanged. A timer that starts enabled keeps polling until Laden has set the
 * collection, so the first calculation runs once data exists. The selection handlers also restart
 * that timer. PreisBerechnen reads rc and artikel, so Laden must come before any price is read.
 */
#region Using Directives 

using System;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

using Stammdaten;

using PersonalModul;

using FiBuModul;

using Logistik;

using FormularModul;

using Textmodul;

using Betriebskalender;


using WaWi.Artikel.Artikelstamm;

#endregion

namespace WaWi.Artikel.Rabatte
{
    public class PreisfindungsControl : ZephirUserControl, IEmptyableControl, IProtectableControl
    {
        #region Vars 


        private Artikel.Artikelstamm.Artikel artikel;
        private RabattCollection rc;
        private User user;
        /// <summary>
        /// Hold the figures from the last PreisBerechnen run. The public getters refresh them
        /// before returning them.
        /// </summary>
        private decimal gesamtEinzelpreis;
        private decimal gesamtrabatt;
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;

        private ZephirLabel label4;
        private ZephirLabel label1;
        private DecimalTextBox tbRabatt;
        private ZephirLabel label8;
        private DecimalTextBox tbEinzelpreis;
        private DecimalTextBox tbEndpreis;
        private ZephirLabel label9;
        private ZephirLabel label5;
        private ZephirLabel label7;
        private Ansichten.EinkaufKatalogartikelStaffelpreiseControl lvPreise;
        private Ansichten.EinkaufKatalogartikelStaffelpreiseControl lvZuschläge;
        private System.Windows.Forms.ColumnHeader chPreisRabatt;
        private System.Windows.Forms.ColumnHeader chMenge;
        private System.Windows.Forms.ColumnHeader chArtikelWarengruppe;
        private System.Windows.Forms.ColumnHeader chKundeKundengruppe;
        private System.Windows.Forms.ColumnHeader chBemerkung;
        private System.Windows.Forms.ColumnHeader chLieferant;
        private System.Windows.Forms.ColumnHeader chHersteller;
        private System.Windows.Forms.ColumnHeader chProjekt;
        private System.Windows.Forms.GroupBox groupBox2;
        private ZephirSplitter zephirSplitter1;
        private ZephirLabel laRabatt;
        private ZephirLabel laAufschlag;
        private DecimalTextBox tbAufschlag;
        private FocusableGroupBox focusableGroupBox1;
        #endregion

        #region Events 


        /// <summary>
        /// Raised after each recalculation caused by either list, with the list view's own sender
        /// and arguments.
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        #endregion

        #region Custom code 


        public PreisfindungsControl()
        {
            this.InitializeComponent();

   
            // Without a current user the constructor stops here. Then no currency labels are set,
            // and only the designer-wired timer handlers react to selection.
            if (null == User.Current) return;
            this.user = User.Current;

          
            // Uses the currency code (WKZ), or the short name (Kurzbez) when the code is empty.
            string Currency = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
            this.label7.Text = Currency;
            this.label8.Text = Currency;
            this.label9.Text = Currency;

            this.lvPreise.SelectedIndexChanged += new System.EventHandler(this.lvPreise_SelectedIndexChanged);
            // Both lists are later given every discount, and these filters decide which ones each
            // list shows: fixed prices above, discounts and surcharges below.
            this.lvPreise.AnzeigeFilter = AnzeigeFilter.Festpreise;
            this.lvZuschläge.SelectedIndexChanged += new System.EventHandler(this.lvZuschläge_SelectedIndexChanged);
            this.lvZuschläge.AnzeigeFilter = AnzeigeFilter.RabatteUndAufschläge;

        }

        protected override void Dispose(bool disposing)
        {
            // components owns timer1, so this also disposes the polling timer.
            if (disposing)
                if (this.components != null)
                    this.components.Dispose();
            base.Dispose(disposing);
        }

        public Rabatt AusgewählterStaffelpreis
        {
            get
            {
                // The surcharge view takes precedence only when an item is actually selected
                // there.
                if (this.lvZuschläge.AusgewählterRabatt != null)
                    return this.lvZuschläge.AusgewählterRabatt;
                else
                    return this.lvPreise.AusgewählterRabatt;
            }
        }

        public bool Protected
        {
            // The getter reads only the price list, while the setter applies the value to both
            // lists.
            get { return this.lvPreise.Protected; }
            set
            {
                this.lvPreise.Protected = value;
                this.lvZuschläge.Protected = value;
            }
        }

        /// <summary>
        /// Each read recalculates and rewrites the text boxes as a side effect. Laden must already
        /// have run.
        /// </summary>
        public decimal GesamtEinzelpreis { get { PreisBerechnen(); return gesamtEinzelpreis; } }
        public decimal Gesamtrabatt { get { PreisBerechnen(); return gesamtrabatt; } }

        public void Empty()
        {
            this.lvPreise.Empty();
            this.lvZuschläge.Empty();
        }

        #region Eigene Funktionen

        private void FillListViews()
        {
            this.Empty();
            // The price list gets the loaded collection itself. The surcharge list gets a separate
            // collection built below.
            this.lvPreise.Rabatte = this.rc;

            // Für die Zuschläge eine neue RabattCollection zusammenstellen
            this.lvZuschläge.Empty();
            RabattCollection rcZuschläge = new RabattCollection();
            // The copy takes over the default values but forces the type to RabattAbMenge, so new
            // entries made in the surcharge list start as percentage discounts.
            rcZuschläge.DefaultWerte.DatenKopieren(this.rc.DefaultWerte);
            rcZuschläge.DefaultWerte.RabattTyp = RabattTyp.RabattAbMenge;
            foreach (Rabatt r in rc.Rabatte)
            {
                // The new object is not kept here. Each copy reaches rcZuschläge only through this
                // constructor's first argument.
                new Rabatt(rcZuschläge, r);
            }           
           
            
            this.lvZuschläge.Rabatte = rcZuschläge;
        }

        /// <summary>
        /// Lädt die Preise und Zuschläge für einen Artikel
        /// </summary>
        public void Laden(RabattCollection RC, Artikel.Artikelstamm.Artikel Artikel)
        {
            if (RC == null) throw new ArgumentNullException("rc");
            if (Artikel == null) throw new ArgumentNullException("artikel");

            rc = RC;
            artikel = Artikel;

            // Shows the article's base price at once, before any selection has been made.
            tbEinzelpreis.Value = artikel.EKP;
            // Surcharges are chosen by ticking check boxes, and PreisBerechnen combines every
            // selected entry.
            this.lvZuschläge.ShowCheckBoxes = true;
            this.FillListViews();
        }



        /// <summary>
        /// Gets the base price from the selected fixed price if there is one. Otherwise it uses the
        /// catalog list price reduced by its discount group, when prices are to be suggested, and
        /// failing that the article's EKP. Fixed amounts are then summed and percentages multiplied
        /// together. Example: base 100, a fixed surcharge of 5 and a 10% RabattAbMenge give a sum
        /// of 5 and a factor of 0.9. The final price is then (100+5)*0.9 = 94.5, the percentage
        /// shown is 10 and gesamtEinzelpreis is 105.
        /// </summary>
        private void PreisBerechnen()
        {
            if (null == User.Current) return;

            decimal GesamtMultiplikator = 1m;
            decimal GesamtSumme = 0;

  
            decimal EKP;
            if (this.lvPreise.AusgewählterRabatt != null)
                EKP = this.lvPreise.AusgewählterRabatt.Wert;
            else if (rc.DefaultWerte.Katalogartikel != null && rc.DefaultWerte.Katalogartikel.Preisvorschlagen == true)
            {
                EKP = rc.DefaultWerte.Katalogartikel.Listenpreis;
                GesamtMultiplikator *= (1 - rc.DefaultWerte.Katalogartikel.Rabattgruppe / 100);
            }
            else
                EKP = artikel.EKP;

 
            foreach (Rabatt r in this.lvZuschläge.AusgewählteRabatte)
            {
                // Discounts are applied only when the base article allows position discounts
                // (PositionsRabatt). Surcharges always apply. Any other discount type is ignored.
                if (r.RabattTyp == RabattTyp.NachlassFestAbMenge || r.RabattTyp == RabattTyp.AufschlagFestBisMenge)
                {
                    if (r.RabattTyp == RabattTyp.NachlassFestAbMenge && artikel.BasisArtikel.PositionsRabatt)
                        GesamtSumme = GesamtSumme - r.Wert;
                    else if (r.RabattTyp == RabattTyp.AufschlagFestBisMenge)
                        GesamtSumme = GesamtSumme + r.Wert;
                }
                else if (r.RabattTyp == RabattTyp.AufschlagProzentBisMenge || r.RabattTyp == RabattTyp.RabattAbMenge)
                {
                    if (r.RabattTyp == RabattTyp.RabattAbMenge && artikel.BasisArtikel.PositionsRabatt)
                        GesamtMultiplikator = GesamtMultiplikator * (1 - (r.Wert / 100));
                    else if (r.RabattTyp == RabattTyp.AufschlagProzentBisMenge)
                        GesamtMultiplikator = GesamtMultiplikator * (1 + (r.Wert / 100));
                }
            }

            tbEinzelpreis.Value = EKP;

            // A sum of exactly zero is labelled as reductions (Nachlässe), with the value 0.
            this.laAufschlag.Text = GesamtSumme > 0 ? Sprachtools.Translate("Aufschläge") : Sprachtools.Translate("Nachlässe");
            this.tbAufschlag.Value = Math.Abs(GesamtSumme);


            // The text box shows only the size of the change. Whether it is a surcharge or a
            // discount is carried by this label, and a factor of exactly 1 reads as discounts
            // (Rabatte) with 0.
            this.laRabatt.Text = GesamtMultiplikator > 1 ? Sprachtools.Translate("Aufschläge") : Sprachtools.Translate("Rabatte");
            this.tbRabatt.Value = Math.Abs(100 * (1 - GesamtMultiplikator));

            tbEndpreis.Value = (EKP + GesamtSumme) * GesamtMultiplikator;

            gesamtrabatt = 100 * (1 - GesamtMultiplikator);
            gesamtEinzelpreis = EKP + GesamtSumme;
        }


        public void ValidateAuswahl()
        {
            // Runs only when the selected fixed price names a supplier. Every selected surcharge
            // must then name the same supplier according to Vergleich, or the operation is
            // refused.
            if (this.lvPreise.AusgewählterRabatt != null && this.lvPreise.AusgewählterRabatt.Lieferant != null)
            {
                foreach (Rabatt rab in this.lvZuschläge.AusgewählteRabatte)
                {
                    if (DatabaseLibrary.Base.DatensatzToolkit.Vergleich(this.lvPreise.AusgewählterRabatt.Lieferant, rab.Lieferant) == false)
                        throw new DatabaseLibrary.Base.ZephirIllegalOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie dürfen nicht Rabatte unterschiedlicher Lieferanten auswählen!"));
                }
            }
        }
        #endregion


        private void lvPreise_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Preis berechnen lassen
            try
            {
                this.PreisBerechnen();
            }
            catch (DatabaseLibrary.Base.ZephirIllegalOperationException ex)
            {
                ZephirEvents.Notification(ex);
            }

            // SelectedIndexChanged auslösen
            if (this.SelectedIndexChanged != null)
                this.SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Designer-wired second handler: it only restarts the timer, which recalculates on its
        /// next tick.
        /// </summary>
        private void lvPreise_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            timer1.Start();
        }

        private void lvZuschläge_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Preis berechnen lassen
            try
            {
                this.PreisBerechnen();
            }
            catch (DatabaseLibrary.Base.ZephirIllegalOperationException ex)
            {
                ZephirEvents.Notification(ex);
            }

            // SelectedIndexChanged auslösen
            if (this.SelectedIndexChanged != null)
                this.SelectedIndexChanged(sender, e);
        }


        private void lvZuschläge_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Until Laden has supplied a collection, each tick does nothing and the timer keeps
            // running. After one calculation it stops until a selection change restarts it.
            if (rc != null)
            {
                PreisBerechnen();
                timer1.Stop();
            }
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Windows Forms docks controls in reverse order of adding. The fill-docked surcharge box
        /// is added first, so it takes the space left between the top price box with its splitter
        /// and the bottom totals box.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new ZephirLabel();
            this.laRabatt = new ZephirLabel();
            this.laAufschlag = new ZephirLabel();
            this.label1 = new ZephirLabel();
            this.tbRabatt = new DecimalTextBox();
            this.tbAufschlag = new DecimalTextBox();
            this.label8 = new ZephirLabel();
            this.tbEinzelpreis = new DecimalTextBox();
            this.tbEndpreis = new DecimalTextBox();
            this.label9 = new ZephirLabel();
            this.label5 = new ZephirLabel();
            this.label7 = new ZephirLabel();
            this.chPreisRabatt = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chArtikelWarengruppe = new System.Windows.Forms.ColumnHeader();
            this.chKundeKundengruppe = new System.Windows.Forms.ColumnHeader();
            this.chBemerkung = new System.Windows.Forms.ColumnHeader();
            this.chLieferant = new System.Windows.Forms.ColumnHeader();
            this.chHersteller = new System.Windows.Forms.ColumnHeader();
            this.chProjekt = new System.Windows.Forms.ColumnHeader();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lvPreise = new Ansichten.EinkaufKatalogartikelStaffelpreiseControl();
            this.zephirSplitter1 = new ZephirSplitter();
            this.focusableGroupBox1 = new FocusableGroupBox();
            this.lvZuschläge = new Ansichten.EinkaufKatalogartikelStaffelpreiseControl();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.focusableGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.laRabatt);
            this.groupBox1.Controls.Add(this.laAufschlag);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbRabatt);
            this.groupBox1.Controls.Add(this.tbAufschlag);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.tbEinzelpreis);
            this.groupBox1.Controls.Add(this.tbEndpreis);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(0, 360);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(658, 64);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(424, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 21);
            this.label4.TabIndex = 3;
            this.label4.Text = "Endpreis";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laRabatt
            // 
            this.laRabatt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.laRabatt.Location = new System.Drawing.Point(280, 8);
            this.laRabatt.Name = "laRabatt";
            this.laRabatt.Size = new System.Drawing.Size(104, 21);
            this.laRabatt.TabIndex = 2;
            this.laRabatt.Text = "Rabatt";
            this.laRabatt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laAufschlag
            // 
            this.laAufschlag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.laAufschlag.Location = new System.Drawing.Point(144, 8);
            this.laAufschlag.Name = "laAufschlag";
            this.laAufschlag.Size = new System.Drawing.Size(120, 21);
            this.laAufschlag.TabIndex = 1;
            this.laAufschlag.Text = "Aufschlag";
            this.laAufschlag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(16, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "Preis";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRabatt
            // 
            this.tbRabatt.BackColor = System.Drawing.Color.Beige;
            this.tbRabatt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRabatt.Location = new System.Drawing.Point(280, 32);
            this.tbRabatt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRabatt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbRabatt.Name = "tbRabatt";
            this.tbRabatt.Protected = true;
            this.tbRabatt.ReadOnly = true;
            this.tbRabatt.Size = new System.Drawing.Size(88, 21);
            this.tbRabatt.TabIndex = 9;
            this.tbRabatt.TabStop = false;
            this.tbRabatt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbAufschlag
            // 
            this.tbAufschlag.BackColor = System.Drawing.Color.Beige;
            this.tbAufschlag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbAufschlag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAufschlag.Location = new System.Drawing.Point(144, 32);
            this.tbAufschlag.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbAufschlag.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbAufschlag.Name = "tbAufschlag";
            this.tbAufschlag.Protected = true;
            this.tbAufschlag.ReadOnly = true;
            this.tbAufschlag.Size = new System.Drawing.Size(88, 21);
            this.tbAufschlag.TabIndex = 7;
            this.tbAufschlag.TabStop = false;
            this.tbAufschlag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(232, 32);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(12, 21);
            this.label8.TabIndex = 8;
            this.label8.Text = "?";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbEinzelpreis
            // 
            this.tbEinzelpreis.BackColor = System.Drawing.Color.Beige;
            this.tbEinzelpreis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEinzelpreis.Location = new System.Drawing.Point(16, 32);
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
            this.tbEinzelpreis.Size = new System.Drawing.Size(88, 21);
            this.tbEinzelpreis.TabIndex = 4;
            this.tbEinzelpreis.TabStop = false;
            this.tbEinzelpreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbEndpreis
            // 
            this.tbEndpreis.BackColor = System.Drawing.Color.Beige;
            this.tbEndpreis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbEndpreis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEndpreis.Location = new System.Drawing.Point(424, 32);
            this.tbEndpreis.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbEndpreis.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbEndpreis.Name = "tbEndpreis";
            this.tbEndpreis.Protected = true;
            this.tbEndpreis.ReadOnly = true;
            this.tbEndpreis.Size = new System.Drawing.Size(88, 21);
            this.tbEndpreis.TabIndex = 12;
            this.tbEndpreis.TabStop = false;
            this.tbEndpreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(512, 32);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(12, 21);
            this.label9.TabIndex = 13;
            this.label9.Text = "?";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(368, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(16, 21);
            this.label5.TabIndex = 10;
            this.label5.Text = "%";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(104, 32);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(12, 21);
            this.label7.TabIndex = 5;
            this.label7.Text = "?";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chPreisRabatt
            // 
            this.chPreisRabatt.Text = "Preis";
            this.chPreisRabatt.Width = 65;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMenge.Width = 70;
            // 
            // chArtikelWarengruppe
            // 
            this.chArtikelWarengruppe.Text = "Artikel / -gruppe";
            this.chArtikelWarengruppe.Width = 116;
            // 
            // chKundeKundengruppe
            // 
            this.chKundeKundengruppe.Text = "Kunde / -gruppe";
            this.chKundeKundengruppe.Width = 117;
            // 
            // chBemerkung
            // 
            this.chBemerkung.Text = "Bezeichnung";
            this.chBemerkung.Width = 86;
            // 
            // chLieferant
            // 
            this.chLieferant.Text = "Lieferant";
            // 
            // chHersteller
            // 
            this.chHersteller.Text = "Hersteller";
            this.chHersteller.Width = 70;
            // 
            // chProjekt
            // 
            this.chProjekt.Text = "Projekt";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lvPreise);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(658, 216);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Preise";
            // 
            // lvPreise
            // 
            this.lvPreise.BackColor = System.Drawing.SystemColors.Window;
            this.lvPreise.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPreise.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPreise.Location = new System.Drawing.Point(3, 17);
            this.lvPreise.Name = "lvPreise";
            this.lvPreise.Protected = false;
            this.lvPreise.Rabatte = null;
            this.lvPreise.Size = new System.Drawing.Size(652, 196);
            this.lvPreise.StaffelImportierenMöglich = false;
            this.lvPreise.TabIndex = 7;
            this.lvPreise.SelectedIndexChanged += new System.EventHandler(this.lvPreise_SelectedIndexChanged_1);
            // 
            // zephirSplitter1
            // 
            this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.zephirSplitter1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zephirSplitter1.Location = new System.Drawing.Point(0, 216);
            this.zephirSplitter1.MinExtra = 50;
            this.zephirSplitter1.MinSize = 50;
            this.zephirSplitter1.Name = "zephirSplitter1";
            this.zephirSplitter1.Size = new System.Drawing.Size(658, 15);
            this.zephirSplitter1.TabIndex = 9;
            this.zephirSplitter1.TabStop = false;
            // 
            // focusableGroupBox1
            // 
            this.focusableGroupBox1.Controls.Add(this.lvZuschläge);
            this.focusableGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.focusableGroupBox1.ForeColor = System.Drawing.Color.Black;
            this.focusableGroupBox1.Location = new System.Drawing.Point(0, 231);
            this.focusableGroupBox1.Name = "focusableGroupBox1";
            this.focusableGroupBox1.Size = new System.Drawing.Size(658, 129);
            this.focusableGroupBox1.TabIndex = 14;
            this.focusableGroupBox1.TabStop = false;
            this.focusableGroupBox1.Text = "Nachlässe / Aufschläge";
            // 
            // lvZuschläge
            // 
            this.lvZuschläge.BackColor = System.Drawing.SystemColors.Window;
            this.lvZuschläge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvZuschläge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvZuschläge.Location = new System.Drawing.Point(3, 17);
            this.lvZuschläge.Name = "lvZuschläge";
            this.lvZuschläge.Protected = false;
            this.lvZuschläge.Rabatte = null;
            this.lvZuschläge.Size = new System.Drawing.Size(652, 109);
            this.lvZuschläge.StaffelImportierenMöglich = false;
            this.lvZuschläge.TabIndex = 0;
            this.lvZuschläge.SelectedIndexChanged += new System.EventHandler(this.lvZuschläge_SelectedIndexChanged_1);
            // 
            // PreisfindungsControl
            // 
            this.Controls.Add(this.focusableGroupBox1);
            this.Controls.Add(this.zephirSplitter1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "PreisfindungsControl";
            this.Size = new System.Drawing.Size(658, 424);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.focusableGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
