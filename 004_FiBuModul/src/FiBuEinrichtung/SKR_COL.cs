/*
 * Maps the account fields of a FiBuParameter onto a grid of SachKontoPicker controls and back, for
 * the two Colombian account plans listed by SKR_Nr. The constructor builds the layout, gives every
 * directly contained picker the current user and sets the six withholding-tax pickers to the
 * Quellensteuer function. LoadFibuParameter fills the pickers from a parameter object and shows or
 * hides the withholding-tax rows according to its Quellensteuermöglich flag. UpdateFibuParameter
 * copies the picker values back into a parameter object. Load is meant to run before Update,
 * because otherwise Update writes back whatever the pickers held by default.
 */
namespace FiBuModul.FiBuEinrichtung
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using FiBuModul.Base;
    using FiBuModul.Sachkonto;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.BaseControls;
    /// <summary>
    /// UserControl für die Anzeige der Sachkonten
    /// </summary>
    public class SKR_COL : UserControl, ISKRControl
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public SKR_COL()
        {
            // This must run first: it creates every picker and label, so the loop and the Funktion
            // assignments below would otherwise hit null fields.
            this.InitializeComponent();
            User aktUser = User.Current;
            // With no current user the constructor stops here, so no picker gets a User and the
            // six withholding-tax pickers keep their default Funktion.
            if (aktUser is null)
            {
                return;
            }

            // Only direct children of this control are visited. Every picker is added straight to
            // this.Controls in InitializeComponent, so each one is reached, but a picker placed
            // inside a nested container would be skipped.
            foreach (Control c in this.Controls)
            {
                if (c is SachKontoPicker)
                {
                    (c as SachKontoPicker).User = aktUser;
                }
            }

            // Only these six pickers get the Quellensteuer function. All other pickers keep the
            // default value of SachKontoPicker.
            this.ucQStMwStVerkauf.Funktion = KontoFunktion.Quellensteuer;
            this.ucQStMwStEinkauf.Funktion = KontoFunktion.Quellensteuer;
            this.ucQStGewinnVerkauf.Funktion = KontoFunktion.Quellensteuer;
            this.ucQStGewinnEinkauf.Funktion = KontoFunktion.Quellensteuer;
            this.ucQStGwStVerkauf.Funktion = KontoFunktion.Quellensteuer;
            this.ucQStGwStEinkauf.Funktion = KontoFunktion.Quellensteuer;
        }

        #endregion

        #region PublicProperties

        /// <summary>
        /// Gibt die Ids des Sachkontorahmen zurück, für die diese Konto-Zuordnung positioniert ist
        /// </summary>
        public List<int> SKR_Nr
        {
            get
            {
                // A new two-element list is built on every call, so a caller that changes the
                // returned list does not affect later results.
                return new List<int>() { SachKontoRahmen.KolumbienPuc98.ID, SachKontoRahmen.KolumbienPuc97.ID };
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Übergabe der aktuellen Parameter aus der Datenbank
        /// </summary>
        /// <param name="FibuParameter">Aktuelle DBParameter</param>
        public void LoadFibuParameter(FiBuParameter FibuParameter)
        {
            // FibuParameter is not checked for null, so a null argument throws here before any
            // picker changes.
            this.ucErlöse.Konto = FibuParameter.Erlöskonto;
            this.ucForderungen.Konto = FibuParameter.Forderungenkonto;
            this.ucHauptkasse.Konto = FibuParameter.Hauptkassekonto;
            this.ucKasse.Konto = FibuParameter.Kassekonto;
            this.ucKosten.Konto = FibuParameter.Kostenkonto;
            this.ucKursDifferenzen.Konto = FibuParameter.ErträgeKurskonto;
            this.ucKuSkonti.Konto = FibuParameter.KuSkontikonto;
            this.ucKuSkontiSrv.Konto = FibuParameter.KuSkontikontoSrv;
            this.ucLiSkonti.Konto = FibuParameter.LiSkontikonto;
            this.ucMwSt.Konto = FibuParameter.MwStkonto;
            this.ucMwStSrv.Konto = FibuParameter.MwStkontoSrv;
            // The flag controls visibility and whether the six withholding-tax accounts are loaded
            // at all. When it is false, those pickers keep whatever Konto they held before, for
            // example from an earlier load where it was true.
            if (FibuParameter.Quellensteuermöglich)
            {
                this.ucQStMwStVerkauf.Visible = true;
                this.ucQStMwStEinkauf.Visible = true;
                this.ucQStGewinnVerkauf.Visible = true;
                this.ucQStGewinnEinkauf.Visible = true;
                this.ucQStGwStVerkauf.Visible = true;
                this.ucQStGwStEinkauf.Visible = true;
                this.ucQStMwStVerkauf.Konto = FibuParameter.QStMwStVerkaufkonto;
                this.ucQStMwStEinkauf.Konto = FibuParameter.QStMwStEinkaufkonto;
                this.ucQStGewinnVerkauf.Konto = FibuParameter.QStGewinnVerkaufkonto;
                this.ucQStGewinnEinkauf.Konto = FibuParameter.QStGewinnEinkaufkonto;
                this.ucQStGwStVerkauf.Konto = FibuParameter.QStGwStVerkaufkonto;
                this.ucQStGwStEinkauf.Konto = FibuParameter.QStGwStEinkaufkonto;
            }
            else
            {
                // Only the pickers are hidden here; the branch above shows them again on a later
                // load with withholding tax allowed, and their labels follow below.
                this.ucQStMwStVerkauf.Visible = false;
                this.ucQStMwStEinkauf.Visible = false;
                this.ucQStGewinnVerkauf.Visible = false;
                this.ucQStGewinnEinkauf.Visible = false;
                this.ucQStGwStVerkauf.Visible = false;
                this.ucQStGwStEinkauf.Visible = false;
            }

            // These six labels are the captions of the withholding-tax pickers. Setting them
            // straight from the flag gives the same result as toggling them inside the branch
            // above, so captions and pickers always appear together.
            this.zephirLabel3.Visible = FibuParameter.Quellensteuermöglich;
            this.zephirLabel4.Visible = FibuParameter.Quellensteuermöglich;
            this.zephirLabel5.Visible = FibuParameter.Quellensteuermöglich;
            this.zephirLabel6.Visible = FibuParameter.Quellensteuermöglich;
            this.zephirLabel7.Visible = FibuParameter.Quellensteuermöglich;
            this.zephirLabel8.Visible = FibuParameter.Quellensteuermöglich;

            // These accounts are loaded whatever the flag says, and they make up the left-column
            // and transit rows of the layout.
            this.ucPosten.Konto = FibuParameter.Postenkonto;
            this.ucSaldenvortragKu.Konto = FibuParameter.SaldenvortragKukonto;
            this.ucSaldenvortragLi.Konto = FibuParameter.SaldenvortragLikonto;
            this.ucSaldenvortragSK.Konto = FibuParameter.SaldenvortragSKkonto;
            this.ucVerbindlichkeiten.Konto = FibuParameter.Verbindlichkeitenkonto;
            this.ucVorsteuer.Konto = FibuParameter.Vorsteuerkonto;
            this.ucVorsteuerSrv.Konto = FibuParameter.VorsteuerkontoSrv;
            this.ucTransitKasse.Konto = FibuParameter.TransitKasseKonto;
        }

        /// <summary>
        /// Überträgt den DBParameter mit den aktuellen Kontowerten
        /// </summary>
        /// <param name="FibuParameter">Aktueller DBParameter</param>
        public void UpdateFibuParameter(ref FiBuParameter FibuParameter)
        {
            // Each assignment mirrors one in LoadFibuParameter. An account added to one method has
            // to be added to the other, or it will not round-trip.
            FibuParameter.Erlöskonto = this.ucErlöse.Konto;
            FibuParameter.ErträgeKurskonto = this.ucKursDifferenzen.Konto;
            FibuParameter.Forderungenkonto = this.ucForderungen.Konto;
            FibuParameter.Hauptkassekonto = this.ucHauptkasse.Konto;
            FibuParameter.Kassekonto = this.ucKasse.Konto;
            FibuParameter.Kostenkonto = this.ucKosten.Konto;
            FibuParameter.KuSkontikonto = this.ucKuSkonti.Konto;
            FibuParameter.KuSkontikontoSrv = this.ucKuSkontiSrv.Konto;
            FibuParameter.LiSkontikonto = this.ucLiSkonti.Konto;
            FibuParameter.MwStkonto = this.ucMwSt.Konto;
            FibuParameter.MwStkontoSrv = this.ucMwStSrv.Konto;
            // The flag is read from the parameter being written, not from picker visibility. When
            // it is false, the stored withholding-tax accounts are left untouched, so hidden
            // pickers cannot overwrite them with stale values.
            if (FibuParameter.Quellensteuermöglich)
            {
                FibuParameter.QStMwStVerkaufkonto = this.ucQStMwStVerkauf.Konto;
                FibuParameter.QStMwStEinkaufkonto = this.ucQStMwStEinkauf.Konto;
                FibuParameter.QStGewinnVerkaufkonto = this.ucQStGewinnVerkauf.Konto;
                FibuParameter.QStGewinnEinkaufkonto = this.ucQStGewinnEinkauf.Konto;
                FibuParameter.QStGwStVerkaufkonto = this.ucQStGwStVerkauf.Konto;
                FibuParameter.QStGwStEinkaufkonto = this.ucQStGwStEinkauf.Konto;
            }

            // Like in the load method, these accounts are always written back regardless of the
            // flag.
            FibuParameter.Postenkonto = this.ucPosten.Konto;
            FibuParameter.SaldenvortragKukonto = this.ucSaldenvortragKu.Konto;
            FibuParameter.SaldenvortragLikonto = this.ucSaldenvortragLi.Konto;
            FibuParameter.SaldenvortragSKkonto = this.ucSaldenvortragSK.Konto;
            FibuParameter.Verbindlichkeitenkonto = this.ucVerbindlichkeiten.Konto;
            FibuParameter.Vorsteuerkonto = this.ucVorsteuer.Konto;
            FibuParameter.VorsteuerkontoSrv = this.ucVorsteuerSrv.Konto;
            FibuParameter.TransitKasseKonto = this.ucTransitKasse.Konto;
        }

        #region AutoGeneratedCode 

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call and only if it
            // was created. The base call then disposes the child controls in this.Controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.zephirLabel2 = new ZephirLabel();
            this.zephirLabel1 = new ZephirLabel();
            this.label54 = new ZephirLabel();
            this.label56 = new ZephirLabel();
            this.label22 = new ZephirLabel();
            this.label21 = new ZephirLabel();
            this.label15 = new ZephirLabel();
            this.label16 = new ZephirLabel();
            this.label14 = new ZephirLabel();
            this.label13 = new ZephirLabel();
            this.label12 = new ZephirLabel();
            this.label11 = new ZephirLabel();
            this.label10 = new ZephirLabel();
            this.label9 = new ZephirLabel();
            this.label8 = new ZephirLabel();
            this.label7 = new ZephirLabel();
            this.label6 = new ZephirLabel();
            this.label2 = new ZephirLabel();
            this.ucMwStSrv = new SachKontoPicker();
            this.ucVorsteuerSrv = new SachKontoPicker();
            this.ucKuSkontiSrv = new SachKontoPicker();
            this.ucKursDifferenzen = new SachKontoPicker();
            this.ucErlöse = new SachKontoPicker();
            this.ucForderungen = new SachKontoPicker();
            this.ucHauptkasse = new SachKontoPicker();
            this.ucKasse = new SachKontoPicker();
            this.ucKosten = new SachKontoPicker();
            this.ucKuSkonti = new SachKontoPicker();
            this.ucLiSkonti = new SachKontoPicker();
            this.ucMwSt = new SachKontoPicker();
            this.ucPosten = new SachKontoPicker();
            this.ucSaldenvortragKu = new SachKontoPicker();
            this.ucSaldenvortragLi = new SachKontoPicker();
            this.ucSaldenvortragSK = new SachKontoPicker();
            this.ucVerbindlichkeiten = new SachKontoPicker();
            this.ucVorsteuer = new SachKontoPicker();
            this.zephirLabel3 = new ZephirLabel();
            this.zephirLabel4 = new ZephirLabel();
            this.ucQStGwStVerkauf = new SachKontoPicker();
            this.ucQStGewinnVerkauf = new SachKontoPicker();
            this.zephirLabel5 = new ZephirLabel();
            this.zephirLabel6 = new ZephirLabel();
            this.zephirLabel7 = new ZephirLabel();
            this.zephirLabel8 = new ZephirLabel();
            this.ucQStGewinnEinkauf = new SachKontoPicker();
            this.ucQStGwStEinkauf = new SachKontoPicker();
            this.ucQStMwStVerkauf = new SachKontoPicker();
            this.ucQStMwStEinkauf = new SachKontoPicker();
            this.zephirLabel9 = new ZephirLabel();
            this.ucTransitKasse = new SachKontoPicker();
            this.SuspendLayout();
            //
            // zephirLabel2
            //
            this.zephirLabel2.Location = new System.Drawing.Point(371, 96);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(253, 21);
            this.zephirLabel2.TabIndex = 14;
            this.zephirLabel2.Text = "Konto Mehrwertsteuer Service";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel1
            //
            this.zephirLabel1.Location = new System.Drawing.Point(371, 160);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(253, 21);
            this.zephirLabel1.TabIndex = 22;
            this.zephirLabel1.Text = "Konto Vorsteuer Service";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label54
            //
            this.label54.Location = new System.Drawing.Point(371, 224);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(253, 21);
            this.label54.TabIndex = 30;
            this.label54.Text = "Konto Kundenskonti Leistung";
            this.label54.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label56
            //
            this.label56.Location = new System.Drawing.Point(3, 256);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(253, 21);
            this.label56.TabIndex = 32;
            this.label56.Text = "Konto Kursdifferenzen";
            this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label22
            //
            this.label22.Location = new System.Drawing.Point(3, 192);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(253, 21);
            this.label22.TabIndex = 24;
            this.label22.Text = "Konto Kunden Saldenvortrag ";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label21
            //
            this.label21.Location = new System.Drawing.Point(3, 224);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(253, 21);
            this.label21.TabIndex = 28;
            this.label21.Text = "Konto Lieferanten Saldenvortrag";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label15
            //
            this.label15.Location = new System.Drawing.Point(3, 160);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(253, 21);
            this.label15.TabIndex = 20;
            this.label15.Text = "Konto Sachkonto Saldenvortrag";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label16
            //
            this.label16.Location = new System.Drawing.Point(371, 256);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(253, 21);
            this.label16.TabIndex = 34;
            this.label16.Text = "Konto Lieferantenskonti";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label14
            //
            this.label14.Location = new System.Drawing.Point(3, 32);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(253, 21);
            this.label14.TabIndex = 4;
            this.label14.Text = "Konto Verbindlichkeiten";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label13
            //
            this.label13.Location = new System.Drawing.Point(3, 64);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(253, 21);
            this.label13.TabIndex = 8;
            this.label13.Text = "Konto durchlfd. Posten";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label12
            //
            this.label12.Location = new System.Drawing.Point(3, 96);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(253, 21);
            this.label12.TabIndex = 12;
            this.label12.Text = "Konto Hauptkasse";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label11
            //
            this.label11.Location = new System.Drawing.Point(3, 128);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(253, 21);
            this.label11.TabIndex = 16;
            this.label11.Text = "Konto Kasse 1";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label10
            //
            this.label10.Location = new System.Drawing.Point(371, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(253, 21);
            this.label10.TabIndex = 2;
            this.label10.Text = "Konto Erlöse";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label9
            //
            this.label9.Location = new System.Drawing.Point(371, 64);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(253, 21);
            this.label9.TabIndex = 10;
            this.label9.Text = "Konto Mehrwertsteuer Waren";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label8
            //
            this.label8.Location = new System.Drawing.Point(371, 32);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(253, 21);
            this.label8.TabIndex = 6;
            this.label8.Text = "Konto Kosten";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label7
            //
            this.label7.Location = new System.Drawing.Point(371, 192);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(253, 21);
            this.label7.TabIndex = 26;
            this.label7.Text = "Konto Kundenskonti Waren";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label6
            //
            this.label6.Location = new System.Drawing.Point(371, 128);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(253, 21);
            this.label6.TabIndex = 18;
            this.label6.Text = "Konto Vorsteuer Waren";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label2
            //
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(253, 21);
            this.label2.TabIndex = 0;
            this.label2.Text = "Konto Forderungen";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ucMwStSrv
            //
            this.ucMwStSrv.BezeichnungVisible = false;
            this.ucMwStSrv.Location = new System.Drawing.Point(630, 96);
            this.ucMwStSrv.Name = "ucMwStSrv";
            this.ucMwStSrv.Size = new System.Drawing.Size(70, 21);
            this.ucMwStSrv.TabIndex = 15;
            this.ucMwStSrv.TextBoxVisible = false;
            //
            // ucVorsteuerSrv
            //
            this.ucVorsteuerSrv.BezeichnungVisible = false;
            this.ucVorsteuerSrv.Location = new System.Drawing.Point(630, 160);
            this.ucVorsteuerSrv.Name = "ucVorsteuerSrv";
            this.ucVorsteuerSrv.Size = new System.Drawing.Size(70, 21);
            this.ucVorsteuerSrv.TabIndex = 23;
            this.ucVorsteuerSrv.TextBoxVisible = false;
            //
            // ucKuSkontiSrv
            //
            this.ucKuSkontiSrv.BezeichnungVisible = false;
            this.ucKuSkontiSrv.Location = new System.Drawing.Point(630, 224);
            this.ucKuSkontiSrv.Name = "ucKuSkontiSrv";
            this.ucKuSkontiSrv.Size = new System.Drawing.Size(70, 21);
            this.ucKuSkontiSrv.TabIndex = 31;
            this.ucKuSkontiSrv.TextBoxVisible = false;
            //
            // ucKursDifferenzen
            //
            this.ucKursDifferenzen.BezeichnungVisible = false;
            this.ucKursDifferenzen.Location = new System.Drawing.Point(262, 256);
            this.ucKursDifferenzen.Name = "ucKursDifferenzen";
            this.ucKursDifferenzen.Size = new System.Drawing.Size(70, 21);
            this.ucKursDifferenzen.TabIndex = 33;
            this.ucKursDifferenzen.TextBoxVisible = false;
            //
            // ucErlöse
            //
            this.ucErlöse.BezeichnungVisible = false;
            this.ucErlöse.Location = new System.Drawing.Point(630, 0);
            this.ucErlöse.Name = "ucErlöse";
            this.ucErlöse.Size = new System.Drawing.Size(70, 21);
            this.ucErlöse.TabIndex = 3;
            this.ucErlöse.TextBoxVisible = false;
            //
            // ucForderungen
            //
            this.ucForderungen.BezeichnungVisible = false;
            this.ucForderungen.Location = new System.Drawing.Point(262, 0);
            this.ucForderungen.Name = "ucForderungen";
            this.ucForderungen.Size = new System.Drawing.Size(70, 21);
            this.ucForderungen.TabIndex = 1;
            this.ucForderungen.TextBoxVisible = false;
            //
            // ucHauptkasse
            //
            this.ucHauptkasse.BezeichnungVisible = false;
            this.ucHauptkasse.Location = new System.Drawing.Point(262, 96);
            this.ucHauptkasse.Name = "ucHauptkasse";
            this.ucHauptkasse.Size = new System.Drawing.Size(70, 21);
            this.ucHauptkasse.TabIndex = 13;
            this.ucHauptkasse.TextBoxVisible = false;
            //
            // ucKasse
            //
            this.ucKasse.BezeichnungVisible = false;
            this.ucKasse.Location = new System.Drawing.Point(262, 128);
            this.ucKasse.Name = "ucKasse";
            this.ucKasse.Size = new System.Drawing.Size(70, 21);
            this.ucKasse.TabIndex = 17;
            this.ucKasse.TextBoxVisible = false;
            //
            // ucKosten
            //
            this.ucKosten.BezeichnungVisible = false;
            this.ucKosten.Location = new System.Drawing.Point(630, 32);
            this.ucKosten.Name = "ucKosten";
            this.ucKosten.Size = new System.Drawing.Size(70, 21);
            this.ucKosten.TabIndex = 7;
            this.ucKosten.TextBoxVisible = false;
            //
            // ucKuSkonti
            //
            this.ucKuSkonti.BezeichnungVisible = false;
            this.ucKuSkonti.Location = new System.Drawing.Point(630, 192);
            this.ucKuSkonti.Name = "ucKuSkonti";
            this.ucKuSkonti.Size = new System.Drawing.Size(70, 21);
            this.ucKuSkonti.TabIndex = 27;
            this.ucKuSkonti.TextBoxVisible = false;
            //
            // ucLiSkonti
            //
            this.ucLiSkonti.BezeichnungVisible = false;
            this.ucLiSkonti.Location = new System.Drawing.Point(630, 256);
            this.ucLiSkonti.Name = "ucLiSkonti";
            this.ucLiSkonti.Size = new System.Drawing.Size(70, 21);
            this.ucLiSkonti.TabIndex = 35;
            this.ucLiSkonti.TextBoxVisible = false;
            //
            // ucMwSt
            //
            this.ucMwSt.BezeichnungVisible = false;
            this.ucMwSt.Location = new System.Drawing.Point(630, 64);
            this.ucMwSt.Name = "ucMwSt";
            this.ucMwSt.Size = new System.Drawing.Size(70, 21);
            this.ucMwSt.TabIndex = 11;
            this.ucMwSt.TextBoxVisible = false;
            //
            // ucPosten
            //
            this.ucPosten.BezeichnungVisible = false;
            this.ucPosten.Location = new System.Drawing.Point(262, 64);
            this.ucPosten.Name = "ucPosten";
            this.ucPosten.Size = new System.Drawing.Size(70, 21);
            this.ucPosten.TabIndex = 9;
            this.ucPosten.TextBoxVisible = false;
            //
            // ucSaldenvortragKu
            //
            this.ucSaldenvortragKu.BezeichnungVisible = false;
            this.ucSaldenvortragKu.Location = new System.Drawing.Point(262, 192);
            this.ucSaldenvortragKu.Name = "ucSaldenvortragKu";
            this.ucSaldenvortragKu.Size = new System.Drawing.Size(70, 21);
            this.ucSaldenvortragKu.TabIndex = 25;
            this.ucSaldenvortragKu.TextBoxVisible = false;
            //
            // ucSaldenvortragLi
            //
            this.ucSaldenvortragLi.BezeichnungVisible = false;
            this.ucSaldenvortragLi.Location = new System.Drawing.Point(262, 224);
            this.ucSaldenvortragLi.Name = "ucSaldenvortragLi";
            this.ucSaldenvortragLi.Size = new System.Drawing.Size(70, 21);
            this.ucSaldenvortragLi.TabIndex = 29;
            this.ucSaldenvortragLi.TextBoxVisible = false;
            //
            // ucSaldenvortragSK
            //
            this.ucSaldenvortragSK.BezeichnungVisible = false;
            this.ucSaldenvortragSK.Location = new System.Drawing.Point(262, 160);
            this.ucSaldenvortragSK.Name = "ucSaldenvortragSK";
            this.ucSaldenvortragSK.Size = new System.Drawing.Size(70, 21);
            this.ucSaldenvortragSK.TabIndex = 21;
            this.ucSaldenvortragSK.TextBoxVisible = false;
            //
            // ucVerbindlichkeiten
            //
            this.ucVerbindlichkeiten.BezeichnungVisible = false;
            this.ucVerbindlichkeiten.Location = new System.Drawing.Point(262, 32);
            this.ucVerbindlichkeiten.Name = "ucVerbindlichkeiten";
            this.ucVerbindlichkeiten.Size = new System.Drawing.Size(70, 21);
            this.ucVerbindlichkeiten.TabIndex = 5;
            this.ucVerbindlichkeiten.TextBoxVisible = false;
            //
            // ucVorsteuer
            //
            this.ucVorsteuer.BezeichnungVisible = false;
            this.ucVorsteuer.Location = new System.Drawing.Point(630, 128);
            this.ucVorsteuer.Name = "ucVorsteuer";
            this.ucVorsteuer.Size = new System.Drawing.Size(70, 21);
            this.ucVorsteuer.TabIndex = 19;
            this.ucVorsteuer.TextBoxVisible = false;
            //
            // zephirLabel3
            //
            this.zephirLabel3.Location = new System.Drawing.Point(371, 349);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(253, 21);
            this.zephirLabel3.TabIndex = 42;
            this.zephirLabel3.Text = "Konto Quellensteuer GwSt Verkauf";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel4
            //
            this.zephirLabel4.Location = new System.Drawing.Point(371, 287);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(253, 21);
            this.zephirLabel4.TabIndex = 44;
            this.zephirLabel4.Text = "Konto Quellensteuer Gewinn Verkauf";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // ucQStGwStVerkauf
            //
            this.ucQStGwStVerkauf.BezeichnungVisible = false;
            this.ucQStGwStVerkauf.Location = new System.Drawing.Point(630, 349);
            this.ucQStGwStVerkauf.Name = "ucQStGwStVerkauf";
            this.ucQStGwStVerkauf.Size = new System.Drawing.Size(70, 21);
            this.ucQStGwStVerkauf.TabIndex = 43;
            this.ucQStGwStVerkauf.TextBoxVisible = false;
            //
            // ucQStGewinnVerkauf
            //
            this.ucQStGewinnVerkauf.BezeichnungVisible = false;
            this.ucQStGewinnVerkauf.Location = new System.Drawing.Point(630, 287);
            this.ucQStGewinnVerkauf.Name = "ucQStGewinnVerkauf";
            this.ucQStGewinnVerkauf.Size = new System.Drawing.Size(70, 21);
            this.ucQStGewinnVerkauf.TabIndex = 45;
            this.ucQStGewinnVerkauf.TextBoxVisible = false;
            //
            // zephirLabel5
            //
            this.zephirLabel5.Location = new System.Drawing.Point(371, 318);
            this.zephirLabel5.Name = "zephirLabel5";
            this.zephirLabel5.Size = new System.Drawing.Size(253, 21);
            this.zephirLabel5.TabIndex = 36;
            this.zephirLabel5.Text = "Konto Quellensteuer MwSt Verkauf";
            this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel6
            //
            this.zephirLabel6.Location = new System.Drawing.Point(3, 318);
            this.zephirLabel6.Name = "zephirLabel6";
            this.zephirLabel6.Size = new System.Drawing.Size(253, 21);
            this.zephirLabel6.TabIndex = 40;
            this.zephirLabel6.Text = "Konto Quellensteuer MwSt Einkauf";
            this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // zephirLabel7
            //
            this.zephirLabel7.Location = new System.Drawing.Point(3, 349);
            this.zephirLabel7.Name = "zephirLabel7";
            this.zephirLabel7.Size = new System.Drawing.Size(253, 21);
            this.zephirLabel7.TabIndex = 46;
            this.zephirLabel7.Text = "Konto Quellensteuer GwSt Einkauf";
            this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // zephirLabel8
            //
            this.zephirLabel8.Location = new System.Drawing.Point(3, 287);
            this.zephirLabel8.Name = "zephirLabel8";
            this.zephirLabel8.Size = new System.Drawing.Size(253, 21);
            this.zephirLabel8.TabIndex = 38;
            this.zephirLabel8.Text = "Konto Quellensteuer Gewinn Einkauf";
            this.zephirLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ucQStGewinnEinkauf
            //
            this.ucQStGewinnEinkauf.BezeichnungVisible = false;
            this.ucQStGewinnEinkauf.Location = new System.Drawing.Point(262, 287);
            this.ucQStGewinnEinkauf.Name = "ucQStGewinnEinkauf";
            this.ucQStGewinnEinkauf.Size = new System.Drawing.Size(70, 21);
            this.ucQStGewinnEinkauf.TabIndex = 39;
            this.ucQStGewinnEinkauf.TextBoxVisible = false;
            //
            // ucQStGwStEinkauf
            //
            this.ucQStGwStEinkauf.BezeichnungVisible = false;
            this.ucQStGwStEinkauf.Location = new System.Drawing.Point(262, 349);
            this.ucQStGwStEinkauf.Name = "ucQStGwStEinkauf";
            this.ucQStGwStEinkauf.Size = new System.Drawing.Size(70, 21);
            this.ucQStGwStEinkauf.TabIndex = 47;
            this.ucQStGwStEinkauf.TextBoxVisible = false;
            //
            // ucQStMwStVerkauf
            //
            this.ucQStMwStVerkauf.BezeichnungVisible = false;
            this.ucQStMwStVerkauf.Location = new System.Drawing.Point(630, 318);
            this.ucQStMwStVerkauf.Name = "ucQStMwStVerkauf";
            this.ucQStMwStVerkauf.Size = new System.Drawing.Size(70, 21);
            this.ucQStMwStVerkauf.TabIndex = 37;
            this.ucQStMwStVerkauf.TextBoxVisible = false;
            //
            // ucQStMwStEinkauf
            //
            this.ucQStMwStEinkauf.BezeichnungVisible = false;
            this.ucQStMwStEinkauf.Location = new System.Drawing.Point(262, 318);
            this.ucQStMwStEinkauf.Name = "ucQStMwStEinkauf";
            this.ucQStMwStEinkauf.Size = new System.Drawing.Size(70, 21);
            this.ucQStMwStEinkauf.TabIndex = 41;
            this.ucQStMwStEinkauf.TextBoxVisible = false;
            //
            // zephirLabel9
            //
            this.zephirLabel9.Location = new System.Drawing.Point(3, 380);
            this.zephirLabel9.Name = "zephirLabel9";
            this.zephirLabel9.Size = new System.Drawing.Size(253, 21);
            this.zephirLabel9.TabIndex = 75;
            this.zephirLabel9.Text = "Konto Bankeinzahlung (Geldtransit)";
            this.zephirLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ucTransitKasse
            //
            this.ucTransitKasse.BezeichnungVisible = false;
            this.ucTransitKasse.Location = new System.Drawing.Point(262, 380);
            this.ucTransitKasse.Name = "ucTransitKasse";
            this.ucTransitKasse.Size = new System.Drawing.Size(70, 21);
            this.ucTransitKasse.TabIndex = 74;
            this.ucTransitKasse.TextBoxVisible = false;
            //
            // SKR_COL
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.zephirLabel9);
            this.Controls.Add(this.ucTransitKasse);
            this.Controls.Add(this.zephirLabel3);
            this.Controls.Add(this.zephirLabel4);
            this.Controls.Add(this.ucQStGwStVerkauf);
            this.Controls.Add(this.ucQStGewinnVerkauf);
            this.Controls.Add(this.zephirLabel5);
            this.Controls.Add(this.zephirLabel6);
            this.Controls.Add(this.zephirLabel7);
            this.Controls.Add(this.zephirLabel8);
            this.Controls.Add(this.ucQStGewinnEinkauf);
            this.Controls.Add(this.ucQStGwStEinkauf);
            this.Controls.Add(this.ucQStMwStVerkauf);
            this.Controls.Add(this.ucQStMwStEinkauf);
            this.Controls.Add(this.zephirLabel2);
            this.Controls.Add(this.ucMwStSrv);
            this.Controls.Add(this.zephirLabel1);
            this.Controls.Add(this.ucVorsteuerSrv);
            this.Controls.Add(this.label54);
            this.Controls.Add(this.label56);
            this.Controls.Add(this.ucKuSkontiSrv);
            this.Controls.Add(this.ucKursDifferenzen);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ucErlöse);
            this.Controls.Add(this.ucForderungen);
            this.Controls.Add(this.ucHauptkasse);
            this.Controls.Add(this.ucKasse);
            this.Controls.Add(this.ucKosten);
            this.Controls.Add(this.ucKuSkonti);
            this.Controls.Add(this.ucLiSkonti);
            this.Controls.Add(this.ucMwSt);
            this.Controls.Add(this.ucPosten);
            this.Controls.Add(this.ucSaldenvortragKu);
            this.Controls.Add(this.ucSaldenvortragLi);
            this.Controls.Add(this.ucSaldenvortragSK);
            this.Controls.Add(this.ucVerbindlichkeiten);
            this.Controls.Add(this.ucVorsteuer);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "SKR_COL";
            this.Size = new System.Drawing.Size(732, 430);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Designer container for non-visual components. Dispose releases it when it is not null.
        /// </summary>
        private IContainer components;

        private ZephirLabel label54;

        private ZephirLabel label56;

        private SachKontoPicker ucKuSkontiSrv;

        private SachKontoPicker ucKursDifferenzen;

        private ZephirLabel label22;

        private ZephirLabel label21;

        private ZephirLabel label15;

        private ZephirLabel label16;

        private ZephirLabel label14;

        private ZephirLabel label13;

        private ZephirLabel label12;

        private ZephirLabel label11;

        private ZephirLabel label10;

        private ZephirLabel label9;

        private ZephirLabel label8;

        private ZephirLabel label7;

        private ZephirLabel label6;

        private ZephirLabel label2;

        private SachKontoPicker ucErlöse;

        private SachKontoPicker ucForderungen;

        private SachKontoPicker ucHauptkasse;

        private SachKontoPicker ucKasse;

        private SachKontoPicker ucKosten;

        private SachKontoPicker ucKuSkonti;

        private SachKontoPicker ucLiSkonti;

        private SachKontoPicker ucMwSt;

        private SachKontoPicker ucPosten;

        private SachKontoPicker ucSaldenvortragKu;

        private SachKontoPicker ucSaldenvortragLi;

        private SachKontoPicker ucSaldenvortragSK;

        private SachKontoPicker ucVerbindlichkeiten;

        private SachKontoPicker ucVorsteuer;

        private ZephirLabel zephirLabel1;

        private SachKontoPicker ucVorsteuerSrv;

        private ZephirLabel zephirLabel2;

        private SachKontoPicker ucMwStSrv;

        /// <summary>
        /// zephirLabel3 to zephirLabel8 caption the six withholding-tax pickers, and
        /// LoadFibuParameter ties their visibility to the Quellensteuermöglich flag.
        /// </summary>
        private ZephirLabel zephirLabel3;

        private ZephirLabel zephirLabel4;

        /// <summary>
        /// The withholding-tax pickers (this one and the five below) are the only ones whose
        /// Funktion the constructor sets and whose visibility LoadFibuParameter changes.
        /// </summary>
        private SachKontoPicker ucQStGwStVerkauf;

        private SachKontoPicker ucQStGewinnVerkauf;

        private ZephirLabel zephirLabel5;

        private ZephirLabel zephirLabel6;

        private ZephirLabel zephirLabel7;

        private ZephirLabel zephirLabel8;

        private SachKontoPicker ucQStGewinnEinkauf;

        private SachKontoPicker ucQStGwStEinkauf;

        private SachKontoPicker ucQStMwStVerkauf;

        private SachKontoPicker ucQStMwStEinkauf;

        /// <summary>
        /// This caption belongs to ucTransitKasse in the bottom row. Unlike the withholding-tax
        /// captions, its visibility is never changed.
        /// </summary>
        private ZephirLabel zephirLabel9;

        /// <summary>
        /// Holds TransitKasseKonto. It is loaded and saved last in both methods and is always
        /// visible.
        /// </summary>
        private SachKontoPicker ucTransitKasse;

        #endregion

        #endregion
    }
}
