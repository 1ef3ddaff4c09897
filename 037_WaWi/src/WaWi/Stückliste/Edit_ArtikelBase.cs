/*
 * Edits one bill-of-materials position in a dialog. The constructor copies the position's values
 * into the controls, configures the pickers with the user and falls back to the defaults in Daten
 * where the position has none, and sets display formats from the decimal places in the global
 * settings. The unit price, quantity, discount and total fields are linked through their
 * Validating handlers, which recompute each other with the static helpers of Stückliste and then
 * refresh a negative-margin warning that compares the cost price with the total. A button toggles
 * an extended panel, and on closing that state is written to Edit_Form.EditArtikelExtended.
 */
using DatabaseLibrary;
using FiBuModul.Steuerschlüssel;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Stückliste
{
    /// <summary>
    /// Subclasses get the controls through protected fields and can change the price calculation
    /// and margin warning through the virtual methods.
    /// </summary>
    public class Edit_ArtikelBase : ZephirBaseDialog
    {
        /// <summary>
        /// Position being edited, source of every initial control value.
        /// </summary>
        protected StücklistenPosition slpos;
        protected WindowsControlLibrary.Benutzerverwaltung.User user;
        protected DB_Connection dbConn;
        protected Edit_Form.Daten daten;
        protected SingleObjects so;
        protected bool artikelchanging;
        /// <summary>
        /// Cost price per preisProMenge units, compared against the total for the negative-margin
        /// warning.
        /// </summary>
        protected decimal skPreis;
        /// <summary>
        /// Read on closing in place of the button state when the second tab is selected.
        /// </summary>
        protected int erw;
        private System.ComponentModel.IContainer components;
        private ImageList Bilder;
        protected ErrorProvider errorProvider1;
        protected WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
        protected TabPage tabPage1;
        protected GroupBox groupBox1;
        protected LagerPicker lagerPicker;
        protected FiBuModul.SteuerschlüsselPicker steuerschlüsselPicker;
        protected FiBuModul.Kostenstelle.KostenstellePicker kostenträgerPicker;
        protected FiBuModul.Kostenstelle.KostenstellePicker kostenstellePicker;
        protected Button buErweitert;
        protected Button buAbbrechen;
        protected Button buOK;
        private WindowsControlLibrary.BaseControls.ZephirLabel label16;
        public WindowsControlLibrary.BaseControls.ZephirTextBox tbBez;
        public WindowsControlLibrary.BaseControls.ZephirTextBox tbBez2;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbMenge;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox dtbRabatt;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbGPreis;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbEzPreis;
        private WindowsControlLibrary.BaseControls.ZephirLabel label9;
        private WindowsControlLibrary.BaseControls.ZephirLabel label22;
        private WindowsControlLibrary.BaseControls.ZephirLabel label18;
        private WindowsControlLibrary.BaseControls.ZephirLabel label17;
        private WindowsControlLibrary.BaseControls.ZephirLabel label7;
        private WindowsControlLibrary.BaseControls.ZephirLabel Rabatt;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        protected WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private WindowsControlLibrary.BaseControls.ZephirLabel label12;
        protected WindowsControlLibrary.BaseControls.ZephirLabel lbNegRohertrag;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbEKPreis;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbEPMenge;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbLohnminuten;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        protected TabPage tabPage4;
        private GroupBox groupBox2;
        protected Button btOK2;
        protected Button btCancel2;
        protected PositionsObjekteControl_SL posObjCtrl;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
        protected WindowsControlLibrary.BaseControls.ZephirTextBox tbBemerkungen;
        protected Panel panelExtension;
        protected WindowsControlLibrary.SpecialControls.Einheiten.EinheitenPicker2 ucEinheitenPicker;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel4;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel5;

        /// <summary>
        /// Quantity the unit price refers to, taken from the position; with 100, a unit price of 5
        /// means 5 per 100 units.
        /// </summary>
        protected decimal preisProMenge = 1;
        /// <summary>
        /// Decimal places for unit prices and currency amounts; the defaults of 2 are replaced from
        /// the settings in the constructor.
        /// </summary>
        protected int ep_nks = 2;
        protected int gp_nks = 2;

        /// <summary>
        /// Only builds the controls; user, position, data and settings-based formats stay unset.
        /// </summary>
        public Edit_ArtikelBase()
        {
            InitializeComponent();

            var u = WindowsControlLibrary.Benutzerverwaltung.User.Current;
        }

        public Edit_ArtikelBase(WindowsControlLibrary.Benutzerverwaltung.User User, StücklistenPosition StklstPos, Edit_Form.Daten Daten)
        {
            InitializeComponent();

            // Without a current user the dialog keeps designer defaults and every field stays
            // unset.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current is null) return;

            // Provision positions add their matching storage type to the picker's allowed types.
            if (StklstPos.Art == WindowsControlLibrary.Belege.PositionsTyp.Kundenbeistellung)
            {
                lagerPicker.ZulässigeLagerTypen.Add(LagerTyp.Kundenbeistelllager);
            }
            else if (StklstPos.Art == WindowsControlLibrary.Belege.PositionsTyp.Lieferantenbeistellung)
            {
                lagerPicker.ZulässigeLagerTypen.Add(LagerTyp.Lieferantenbeistelllager);
            }

            user = User;
            dbConn = user.Datenbankverbindung;

            // Currency code when not empty, otherwise the short name; all three currency labels
            // use the same rule.
            label9.Text = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
            zephirLabel4.Text = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
            zephirLabel5.Text = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;

            kostenstellePicker.user = user;
            kostenträgerPicker.user = user;
            steuerschlüsselPicker.User = user;            
            steuerschlüsselPicker.Schlüsselart = WindowsControlLibrary.Belege.SchlüsselArt.Mehrwertsteuer;
            lagerPicker.User = user;

            daten = Daten;
            slpos = StklstPos;
            so = slpos.Objekte;

            // Settings are read once here; their decimal places drive both the formats and the
            // rounding in the handlers.
            WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung einr = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();

            ep_nks = einr.EinzelpreiseNKS;
            gp_nks = einr.WährungsangabenNKS;

            dtbMenge.Format = "N" + einr.MengenangabenNKS.ToString();
            string s = "N" + einr.EinzelpreiseNKS.ToString();
            dtbEzPreis.Format = s;
            dtbEKPreis.Format = s;
            dtbGPreis.Format = "N" + einr.WährungsangabenNKS.ToString();

            dtbLohnminuten.Value = slpos.EzLohnminuten;

            preisProMenge = slpos.MengeProPreis;

            dtbEzPreis.Value = slpos.Einzelpreis;
            dtbEKPreis.Value = slpos.EkPreis;
            tbBemerkungen.Text = slpos.Beschreibung2;
            dtbRabatt.Value = slpos.Rabatt;
            // Assigning the discount above may raise TextChanged and set the flag, so it is
            // cleared to keep the first Validating from recomputing.
            dtbRabatt.Tag = false;
            dtbMenge.Value = slpos.Menge;
            tbBez.Text = slpos.Bezeichnung;
            tbBez2.Text = slpos.Beschreibung;
            ucEinheitenPicker.SetzeEinheit(slpos.WaWiEinheit);

            // With neither description nor article number the dialog cannot be confirmed;
            // otherwise the designer caption "Weiter" becomes the translated "OK".
            if (slpos.Bezeichnung == "" && slpos.Artikelnummer == "") buOK.Enabled = false;
            else buOK.Text = Sprachtools.Translate("OK");

            kostenstellePicker.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle;
            kostenträgerPicker.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenträger;

            // An ID of -1 means the position has none, so the document's default from Daten is
            // used.
            kostenstellePicker.KostenstelleID = (slpos.KostenstelleID == -1) ? daten.KostenstelleID : slpos.KostenstelleID;
            kostenträgerPicker.KostenstelleID = (slpos.KostentraegerID == -1) ? daten.KostenträgerID : slpos.KostentraegerID;

            // Tax keys below 1 count as unset and fall back to the default key.
            steuerschlüsselPicker.StSchlID = (slpos.StSchl_VK < 1) ? daten.SteuerschlüsselID : slpos.StSchl_VK;

            // Zero means no storage place, leaving the picker empty.
            if (slpos.LagerplatzID != 0)
            {
                lagerPicker.Lagerplatz = LagerManager.GetLagerPlatz(slpos.LagerplatzID);
            }
        }

        // Gesamtpreis-Berechnung:
        protected virtual void gPreisBerechnung(bool BFull)
        {
            // With BFull the total is then used to re-derive unit price and discount and refresh
            // the warning; the discount handler passes false so the typed discount is not
            // overwritten before it is recalculated.
            dtbGPreis.Value = Stückliste.sCalcGsPreis(dtbEzPreis.Value, preisProMenge, dtbMenge.Value, dtbRabatt.Value);
            if (BFull) ValidateEzPreis_Rabatt();
        }


        // Kontrollanzeige für gewählte Mengeneinheit:
        protected void Update_LbEPMenge(bool ForceShow)
        {
            // Shown when prices refer to more than one unit or when forced; with preisProMenge 10
            // and two places it reads the translated text followed by 10 formatted as N2.
            if (preisProMenge != 1 | ForceShow == true)
            {
                lbEPMenge.Text = Sprachtools.Translate("Einzelpreis pro ") + preisProMenge.ToString("N" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS);
                lbEPMenge.Visible = true;
            }
            else lbEPMenge.Visible = false;
        }

        // Negativer-Rohertrag-Anzeige:
        protected virtual void Update_LbNegRohertrag()
        {
            // Scales the cost price to the quantity and rounds both sides to currency places, so
            // sub-cent differences never show the warning; skPreis 4, preisProMenge 1, quantity 3
            // give 12, and a total of 10 shows the label. preisProMenge must be nonzero.
            decimal sk = decimal.Round(skPreis / preisProMenge * dtbMenge.Value, gp_nks);
            decimal gp = decimal.Round(dtbGPreis.Value, gp_nks);

            lbNegRohertrag.Visible = sk > gp; // SelbstkostenPreis > Gesamtpreis
        }

        private void ValidateEzPreis_Rabatt()
        {
            // Discount starts at 0 and stays 0 when quantity is zero; otherwise the helper returns
            // the unit price and writes the discount through the ref argument.
            decimal rab;
            rab = 0;
            if (dtbMenge.Value == 0) dtbGPreis.Value = 0M;
            else dtbEzPreis.Value = Stückliste.sRecalcEzPr_Rabatt(dtbEzPreis.Value, preisProMenge, dtbGPreis.Value, dtbMenge.Value, ref rab);
            dtbRabatt.Value = rab;
            // Cleared because the discount was set by code, not typed.
            dtbRabatt.Tag = false;
            Update_LbNegRohertrag();
        }

        // Button für Erweitert-Panel:
        protected void buErweitert_Click(object sender, EventArgs e)
        {
            // Tag must already hold a boxed int, 0 collapsed or 1 extended; each click flips it.
            if ((int)buErweitert.Tag == 0)                  // --> Erweitert
            {
                buErweitert.Tag = 1;
                buErweitert.ImageIndex = 1;
                buErweitert.Text = Sprachtools.Translate("Verringern");

                // The heights expand or shrink the dialog around the extension panel, whose cost
                // price and notes fields are enabled only while shown.
                Size = new System.Drawing.Size(676, 407);
                panelExtension.Visible = true;
                dtbEKPreis.Enabled = true;
                dtbEKPreis.Focus();
                tbBemerkungen.Enabled = true;
            }
            else                                             // --> Verringern
            {
                buErweitert.Tag = 0;
                buErweitert.ImageIndex = 0;
                buErweitert.Text = Sprachtools.Translate("Erweitern");

                Size = new System.Drawing.Size(676, 226);
                panelExtension.Visible = false;
                dtbEKPreis.Enabled = false;
                tbBemerkungen.Enabled = false;
            }
        }

        private void dtbEKPreis_Leave(object sender, EventArgs e)
        {
            // Overwrites skPreis only when the shown value differs from its rounded form, so an
            // unrounded cost price survives if the user left it unchanged; 1.2345 with two places
            // shows 1.23 and is kept.
            if (FMath.Round(skPreis, ep_nks) != dtbEKPreis.Value)
            {
                skPreis = dtbEKPreis.Value;
            }
            Update_LbNegRohertrag();
        }

        private void dtbEKPreis_Validating(object sender, CancelEventArgs e)
        {
            Update_LbNegRohertrag();
        }

        private void dtbEzPreis_Leave(object sender, EventArgs e)
        {
            // A cleared unit price also clears discount and total.
            if (dtbEzPreis.Value == 0M)
            {
                dtbRabatt.Value = 0;
                dtbGPreis.Value = 0;
            }
        }

        private void dtbEzPreis_Validating(object sender, CancelEventArgs e)
        {
            // A zero unit price is derived from the total. For example, total 90, discount 10 and
            // quantity 3 give 90 / 0.9 / 3 = 33.33.
            if (dtbEzPreis.Value == 0)                              // --> EzPreis = 0
            {
                decimal ep;
                ep = 0;
                if (dtbMenge.Value != 0)
                {
                    // A 100 percent discount or a zero quantity leaves the derived price at 0,
                    // since the divisor would be zero.
                    if (dtbRabatt.Value == 0) ep = dtbGPreis.Value * preisProMenge / dtbMenge.Value;
                    else if (dtbRabatt.Value != 100m) ep = dtbGPreis.Value * preisProMenge / (dtbMenge.Value * (1m - dtbRabatt.Value / 100m));
                }
                // Rounded to unit-price places before the total is re-derived from it.
                dtbEzPreis.Value = FMath.Round(ep, ep_nks);
            }
            else                                                        // --> EzPreis <> 0
            {
                // A given unit price always determines the total.
                dtbGPreis.Value = Stückliste.sCalcGsPreis(dtbEzPreis.Value, preisProMenge, dtbMenge.Value, dtbRabatt.Value);
            }
            // Both branches end by recomputing unit price and discount from the now current total.
            ValidateEzPreis_Rabatt();
        }

        private void dtbGPreis_Validating(object sender, CancelEventArgs e)
        {
            // A typed total drives the unit price and discount instead of the other way round.
            ValidateEzPreis_Rabatt();
        }

        private void dtbMenge_Validating(object sender, CancelEventArgs e)
        {
            gPreisBerechnung(true);
        }

        private void dtbRabatt_TextChanged(object sender, EventArgs e)
        {
            // Marks a typed change so Validating recomputes only after real edits; code that sets
            // the value clears the flag afterwards.
            dtbRabatt.Tag = true;                                                   // --> TextChanged
        }

        private void dtbRabatt_Validating(object sender, CancelEventArgs e)
        {
            // Any exception from the calculation cancels validation, keeping focus in the discount
            // field.
            if ((bool)dtbRabatt.Tag == true)                                        // --> TextChanged()
            {
                try
                {
                    gPreisBerechnung(false);
                    // The discount is recomputed from unit price and the new total, so the field
                    // shows the value the rounded total actually implies.
                    dtbRabatt.Value = Stückliste.sCalcRabatt(dtbEzPreis.Value, preisProMenge, dtbGPreis.Value, dtbMenge.Value);
                    dtbRabatt.Tag = false;
                }
                catch (Exception) { e.Cancel = true; }
            }
        }

        private void Edit_ArtikelBase_Closing(object sender, CancelEventArgs e)
        {
            // On the second tab erw decides the saved state, otherwise the toggle button's Tag
            // does; list view column layout is saved as well.
            Edit_Form.EditArtikelExtended = tabControl1.SelectedIndex == 1 ? erw == 1 : (int)buErweitert.Tag == 1;
            posObjCtrl.lvObjekte.SaveListViewColumns();
        }

        private void tbBez_KeyDown(object sender, KeyEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Edit_ArtikelBase));
            this.Bilder = new System.Windows.Forms.ImageList(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucEinheitenPicker = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenPicker2();
            this.lbNegRohertrag = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbEPMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.panelExtension = new System.Windows.Forms.Panel();
            this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtbEKPreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtbLohnminuten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lagerPicker = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
            this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.steuerschlüsselPicker = new FiBuModul.SteuerschlüsselPicker();
            this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.kostenträgerPicker = new FiBuModul.Kostenstelle.KostenstellePicker();
            this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.kostenstellePicker = new FiBuModul.Kostenstelle.KostenstellePicker();
            this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.buErweitert = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.buOK = new System.Windows.Forms.Button();
            this.tbBez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbBez2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.dtbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dtbRabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dtbGPreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dtbEzPreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.Rabatt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.btOK2 = new System.Windows.Forms.Button();
            this.btCancel2 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.posObjCtrl = new WaWi.Stückliste.PositionsObjekteControl_SL();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panelExtension.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Bilder
            // 
            this.Bilder.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("Bilder.ImageStream")));
            this.Bilder.TransparentColor = System.Drawing.Color.Transparent;
            this.Bilder.Images.SetKeyName(0, "");
            this.Bilder.Images.SetKeyName(1, "");
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // tabControl1
            // 
            this.tabControl1.ControlGuid = new System.Guid("3d9a2f7b-60fc-48ea-a4d1-d695379d9787");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(660, 369);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(652, 341);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Allgemein";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.zephirLabel4);
            this.groupBox1.Controls.Add(this.ucEinheitenPicker);
            this.groupBox1.Controls.Add(this.lbNegRohertrag);
            this.groupBox1.Controls.Add(this.lbEPMenge);
            this.groupBox1.Controls.Add(this.panelExtension);
            this.groupBox1.Controls.Add(this.buErweitert);
            this.groupBox1.Controls.Add(this.buAbbrechen);
            this.groupBox1.Controls.Add(this.buOK);
            this.groupBox1.Controls.Add(this.tbBez);
            this.groupBox1.Controls.Add(this.tbBez2);
            this.groupBox1.Controls.Add(this.dtbMenge);
            this.groupBox1.Controls.Add(this.dtbRabatt);
            this.groupBox1.Controls.Add(this.dtbGPreis);
            this.groupBox1.Controls.Add(this.dtbEzPreis);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.Rabatt);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(652, 341);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Artikel";
            this.groupBox1.Leave += new System.EventHandler(this.dtbEzPreis_Leave);
            // 
            // zephirLabel4
            // 
            this.zephirLabel4.Location = new System.Drawing.Point(404, 96);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(24, 20);
            this.zephirLabel4.TabIndex = 199;
            this.zephirLabel4.Text = "?";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucEinheitenPicker
            // 
            this.ucEinheitenPicker.Location = new System.Drawing.Point(121, 96);
            this.ucEinheitenPicker.Name = "ucEinheitenPicker";
            this.ucEinheitenPicker.Size = new System.Drawing.Size(108, 21);
            this.ucEinheitenPicker.TabIndex = 198;
            // 
            // lbNegRohertrag
            // 
            this.lbNegRohertrag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbNegRohertrag.ForeColor = System.Drawing.Color.Red;
            this.lbNegRohertrag.Location = new System.Drawing.Point(237, 128);
            this.lbNegRohertrag.Name = "lbNegRohertrag";
            this.lbNegRohertrag.Size = new System.Drawing.Size(128, 24);
            this.lbNegRohertrag.TabIndex = 197;
            this.lbNegRohertrag.Text = "Negativer Rohertrag!";
            this.lbNegRohertrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbNegRohertrag.Visible = false;
            // 
            // lbEPMenge
            // 
            this.lbEPMenge.Location = new System.Drawing.Point(237, 72);
            this.lbEPMenge.Name = "lbEPMenge";
            this.lbEPMenge.Size = new System.Drawing.Size(218, 20);
            this.lbEPMenge.TabIndex = 196;
            this.lbEPMenge.Text = "Einzelpreis";
            this.lbEPMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbEPMenge.Visible = false;
            // 
            // panelExtension
            // 
            this.panelExtension.Controls.Add(this.zephirLabel5);
            this.panelExtension.Controls.Add(this.zephirLabel3);
            this.panelExtension.Controls.Add(this.dtbEKPreis);
            this.panelExtension.Controls.Add(this.zephirLabel2);
            this.panelExtension.Controls.Add(this.dtbLohnminuten);
            this.panelExtension.Controls.Add(this.zephirLabel1);
            this.panelExtension.Controls.Add(this.lagerPicker);
            this.panelExtension.Controls.Add(this.label12);
            this.panelExtension.Controls.Add(this.label8);
            this.panelExtension.Controls.Add(this.steuerschlüsselPicker);
            this.panelExtension.Controls.Add(this.label17);
            this.panelExtension.Controls.Add(this.kostenträgerPicker);
            this.panelExtension.Controls.Add(this.label18);
            this.panelExtension.Controls.Add(this.kostenstellePicker);
            this.panelExtension.Controls.Add(this.label16);
            this.panelExtension.Controls.Add(this.tbBemerkungen);
            this.panelExtension.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelExtension.Location = new System.Drawing.Point(3, 158);
            this.panelExtension.Name = "panelExtension";
            this.panelExtension.Size = new System.Drawing.Size(646, 180);
            this.panelExtension.TabIndex = 195;
            // 
            // zephirLabel5
            // 
            this.zephirLabel5.Location = new System.Drawing.Point(213, 3);
            this.zephirLabel5.Name = "zephirLabel5";
            this.zephirLabel5.Size = new System.Drawing.Size(24, 20);
            this.zephirLabel5.TabIndex = 200;
            this.zephirLabel5.Text = "?";
            this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.Location = new System.Drawing.Point(8, 107);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(68, 24);
            this.zephirLabel3.TabIndex = 194;
            this.zephirLabel3.Text = "Notiz";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbEKPreis
            // 
            this.dtbEKPreis.BackColor = System.Drawing.SystemColors.Window;
            this.dtbEKPreis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtbEKPreis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbEKPreis.Format = "F2";
            this.dtbEKPreis.Location = new System.Drawing.Point(117, 3);
            this.dtbEKPreis.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.dtbEKPreis.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.dtbEKPreis.Name = "dtbEKPreis";
            this.dtbEKPreis.Size = new System.Drawing.Size(96, 21);
            this.dtbEKPreis.TabIndex = 11;
            this.dtbEKPreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.dtbEKPreis.Leave += new System.EventHandler(this.dtbEKPreis_Leave);
            this.dtbEKPreis.Validating += new System.ComponentModel.CancelEventHandler(this.dtbEKPreis_Validating);
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(601, 35);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(32, 21);
            this.zephirLabel2.TabIndex = 193;
            this.zephirLabel2.Text = "min";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbLohnminuten
            // 
            this.dtbLohnminuten.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtbLohnminuten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbLohnminuten.Format = "F1";
            this.dtbLohnminuten.Location = new System.Drawing.Point(521, 35);
            this.dtbLohnminuten.MaxValue = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.dtbLohnminuten.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.dtbLohnminuten.Name = "dtbLohnminuten";
            this.dtbLohnminuten.Protected = true;
            this.dtbLohnminuten.ReadOnly = true;
            this.dtbLohnminuten.Size = new System.Drawing.Size(80, 21);
            this.dtbLohnminuten.TabIndex = 191;
            this.dtbLohnminuten.TabStop = false;
            this.dtbLohnminuten.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(413, 35);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(105, 21);
            this.zephirLabel1.TabIndex = 192;
            this.zephirLabel1.Text = "Lohnminuten";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lagerPicker
            // 
            this.lagerPicker.LagerAuswahlAusInventur = false;
            this.lagerPicker.Location = new System.Drawing.Point(339, 3);
            this.lagerPicker.Name = "lagerPicker";
            this.lagerPicker.Protected = true;
            this.lagerPicker.Size = new System.Drawing.Size(286, 21);
            this.lagerPicker.TabIndex = 12;
            this.lagerPicker.TabStop = false;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(247, 3);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(86, 21);
            this.label12.TabIndex = 187;
            this.label12.Text = "Lager";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 3);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(110, 21);
            this.label8.TabIndex = 186;
            this.label8.Text = "Selbstkostenpreis";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // steuerschlüsselPicker
            // 
            this.steuerschlüsselPicker.Location = new System.Drawing.Point(117, 83);
            this.steuerschlüsselPicker.Name = "steuerschlüsselPicker";
            this.steuerschlüsselPicker.NullZulässig = false;
            this.steuerschlüsselPicker.Size = new System.Drawing.Size(248, 21);
            this.steuerschlüsselPicker.TabIndex = 15;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(8, 59);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(80, 21);
            this.label17.TabIndex = 189;
            this.label17.Text = "Kostenträger";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // kostenträgerPicker
            // 
            this.kostenträgerPicker.KSTNummer = "";
            this.kostenträgerPicker.KSTValidieren = true;
            this.kostenträgerPicker.Location = new System.Drawing.Point(117, 59);
            this.kostenträgerPicker.Name = "kostenträgerPicker";
            this.kostenträgerPicker.Size = new System.Drawing.Size(248, 21);
            this.kostenträgerPicker.TabIndex = 14;
            this.kostenträgerPicker.TextBoxVisible = true;
            this.kostenträgerPicker.Typ = null;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(8, 83);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(72, 21);
            this.label18.TabIndex = 190;
            this.label18.Text = "StSchl. VK";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // kostenstellePicker
            // 
            this.kostenstellePicker.KSTNummer = "";
            this.kostenstellePicker.KSTValidieren = true;
            this.kostenstellePicker.Location = new System.Drawing.Point(117, 35);
            this.kostenstellePicker.Name = "kostenstellePicker";
            this.kostenstellePicker.Size = new System.Drawing.Size(248, 21);
            this.kostenstellePicker.TabIndex = 13;
            this.kostenstellePicker.TextBoxVisible = true;
            this.kostenstellePicker.Typ = null;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 35);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(80, 21);
            this.label16.TabIndex = 188;
            this.label16.Text = "Kostenstelle";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBemerkungen
            // 
            this.tbBemerkungen.AcceptsReturn = true;
            this.tbBemerkungen.AcceptsTab = true;
            this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
            this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBemerkungen.Location = new System.Drawing.Point(82, 109);
            this.tbBemerkungen.MaxLength = 255;
            this.tbBemerkungen.Multiline = true;
            this.tbBemerkungen.Name = "tbBemerkungen";
            this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbBemerkungen.Size = new System.Drawing.Size(543, 64);
            this.tbBemerkungen.TabForwardHandling = false;
            this.tbBemerkungen.TabIndex = 195;
            // 
            // buErweitert
            // 
            this.buErweitert.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buErweitert.ImageIndex = 1;
            this.buErweitert.ImageList = this.Bilder;
            this.buErweitert.Location = new System.Drawing.Point(374, 128);
            this.buErweitert.Name = "buErweitert";
            this.buErweitert.Size = new System.Drawing.Size(80, 24);
            this.buErweitert.TabIndex = 10;
            this.buErweitert.Text = "Verringern";
            this.buErweitert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buErweitert.Click += new System.EventHandler(this.buErweitert_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.CausesValidation = false;
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(548, 128);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
            this.buAbbrechen.TabIndex = 9;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(460, 128);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(80, 24);
            this.buOK.TabIndex = 8;
            this.buOK.Text = "Weiter";
            // 
            // tbBez
            // 
            this.tbBez.BackColor = System.Drawing.SystemColors.Window;
            this.tbBez.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBez.Location = new System.Drawing.Point(328, 23);
            this.tbBez.MaxLength = 32767;
            this.tbBez.Name = "tbBez";
            this.tbBez.Size = new System.Drawing.Size(300, 21);
            this.tbBez.TabIndex = 1;
            this.tbBez.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbBez_KeyDown);
            // 
            // tbBez2
            // 
            this.tbBez2.BackColor = System.Drawing.SystemColors.Window;
            this.tbBez2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBez2.Location = new System.Drawing.Point(328, 48);
            this.tbBez2.MaxLength = 32767;
            this.tbBez2.Name = "tbBez2";
            this.tbBez2.Size = new System.Drawing.Size(300, 21);
            this.tbBez2.TabIndex = 2;
            // 
            // dtbMenge
            // 
            this.dtbMenge.BackColor = System.Drawing.SystemColors.Window;
            this.dtbMenge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbMenge.Format = "F2";
            this.dtbMenge.Location = new System.Drawing.Point(121, 72);
            this.dtbMenge.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.dtbMenge.MinValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            -2147483648});
            this.dtbMenge.Name = "dtbMenge";
            this.dtbMenge.Size = new System.Drawing.Size(108, 21);
            this.dtbMenge.TabIndex = 3;
            this.dtbMenge.Value = new decimal(new int[] {
            100,
            0,
            0,
            131072});
            this.dtbMenge.Validating += new System.ComponentModel.CancelEventHandler(this.dtbMenge_Validating);
            // 
            // dtbRabatt
            // 
            this.dtbRabatt.BackColor = System.Drawing.SystemColors.Window;
            this.dtbRabatt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtbRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbRabatt.Format = "F3";
            this.dtbRabatt.Location = new System.Drawing.Point(524, 72);
            this.dtbRabatt.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.dtbRabatt.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtbRabatt.Name = "dtbRabatt";
            this.dtbRabatt.Size = new System.Drawing.Size(104, 21);
            this.dtbRabatt.TabIndex = 6;
            this.dtbRabatt.Value = new decimal(new int[] {
            0,
            0,
            0,
            196608});
            this.dtbRabatt.TextChanged += new System.EventHandler(this.dtbRabatt_TextChanged);
            this.dtbRabatt.Validating += new System.ComponentModel.CancelEventHandler(this.dtbRabatt_Validating);
            // 
            // dtbGPreis
            // 
            this.dtbGPreis.BackColor = System.Drawing.SystemColors.Window;
            this.dtbGPreis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtbGPreis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbGPreis.Format = "F2";
            this.dtbGPreis.Location = new System.Drawing.Point(524, 96);
            this.dtbGPreis.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.dtbGPreis.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.dtbGPreis.Name = "dtbGPreis";
            this.dtbGPreis.Size = new System.Drawing.Size(104, 21);
            this.dtbGPreis.TabIndex = 7;
            this.dtbGPreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.dtbGPreis.Validating += new System.ComponentModel.CancelEventHandler(this.dtbGPreis_Validating);
            // 
            // dtbEzPreis
            // 
            this.dtbEzPreis.BackColor = System.Drawing.SystemColors.Window;
            this.dtbEzPreis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtbEzPreis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbEzPreis.Format = "F2";
            this.dtbEzPreis.Location = new System.Drawing.Point(308, 96);
            this.dtbEzPreis.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.dtbEzPreis.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.dtbEzPreis.Name = "dtbEzPreis";
            this.dtbEzPreis.Size = new System.Drawing.Size(96, 21);
            this.dtbEzPreis.TabIndex = 5;
            this.dtbEzPreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.dtbEzPreis.Leave += new System.EventHandler(this.dtbEzPreis_Leave);
            this.dtbEzPreis.Validating += new System.ComponentModel.CancelEventHandler(this.dtbEzPreis_Validating);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(628, 96);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(24, 20);
            this.label9.TabIndex = 194;
            this.label9.Text = "?";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(628, 72);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(16, 20);
            this.label22.TabIndex = 191;
            this.label22.Text = "%";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(441, 96);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 20);
            this.label7.TabIndex = 180;
            this.label7.Text = "Gesamtpreis";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Rabatt
            // 
            this.Rabatt.Location = new System.Drawing.Point(473, 72);
            this.Rabatt.Name = "Rabatt";
            this.Rabatt.Size = new System.Drawing.Size(48, 20);
            this.Rabatt.TabIndex = 185;
            this.Rabatt.Text = "Rabatt";
            this.Rabatt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 96);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 20);
            this.label5.TabIndex = 183;
            this.label5.Text = "Einheit";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 72);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 21);
            this.label4.TabIndex = 182;
            this.label4.Text = "Menge";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(235, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 20);
            this.label1.TabIndex = 181;
            this.label1.Text = "Bezeichnung 2";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(235, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 21);
            this.label3.TabIndex = 179;
            this.label3.Text = "Bezeichnung 1";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 22);
            this.label2.TabIndex = 178;
            this.label2.Text = "ArtikelBase";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(233, 96);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 20);
            this.label6.TabIndex = 184;
            this.label6.Text = "Einzelpreis";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.btOK2);
            this.tabPage4.Controls.Add(this.btCancel2);
            this.tabPage4.Controls.Add(this.groupBox2);
            this.tabPage4.Location = new System.Drawing.Point(4, 24);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(652, 341);
            this.tabPage4.TabIndex = 4;
            this.tabPage4.Text = "Serien/Chargen";
            // 
            // btOK2
            // 
            this.btOK2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btOK2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK2.Location = new System.Drawing.Point(464, 310);
            this.btOK2.Name = "btOK2";
            this.btOK2.Size = new System.Drawing.Size(83, 24);
            this.btOK2.TabIndex = 175;
            this.btOK2.Text = "OK";
            // 
            // btCancel2
            // 
            this.btCancel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btCancel2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel2.Location = new System.Drawing.Point(553, 310);
            this.btCancel2.Name = "btCancel2";
            this.btCancel2.Size = new System.Drawing.Size(88, 24);
            this.btCancel2.TabIndex = 174;
            this.btCancel2.Text = "Abbrechen";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.posObjCtrl);
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(655, 304);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Objekte";
            // 
            // posObjCtrl
            // 
            this.posObjCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.posObjCtrl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.posObjCtrl.Location = new System.Drawing.Point(3, 16);
            this.posObjCtrl.Name = "posObjCtrl";
            this.posObjCtrl.Protected = false;
            this.posObjCtrl.Size = new System.Drawing.Size(646, 282);
            this.posObjCtrl.TabIndex = 1;
            // 
            // Edit_ArtikelBase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(660, 368);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Edit_ArtikelBase";
            this.Text = "Stückliste: ArtikelBase";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Edit_ArtikelBase_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelExtension.ResumeLayout(false);
            this.panelExtension.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
