/*
 * Finishes a till receipt: it shows the amount due and the discount, takes the amount handed over
 * or a card payment, and works out the change. The constructor fills in the amounts and, for a
 * refund, locks Gegeben to the payout. Shown then runs the payment-type handler once for the
 * preselected cash option. Each edit of Gegeben recomputes the change and switches OK on or off.
 * Closing with OK checks the amounts again and, for a cash refund, the till balance. When the
 * static KassenBelegEditFormular.kdf is set, the handlers copy the amount given, the change, the
 * payment amount and the payment type into it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using FiBuModul.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using ReWeModul.Kassenbuch;


namespace ReWeModul.Kasse
{
    /// <summary>
    /// buOK, buAbbrechen, buttonPanel and toolTip are not declared in this class and come from
    /// ZephirDialog.
    /// </summary>
    public class BonAbschließenDialog : ZephirDialog
    {
        #region Variablen

        /// <summary>
        /// Taken from User.Current. When there is no current user it stays null, but retoure then
        /// stays false, so the cash-refund message in OnClosing never reads it.
        /// </summary>
        private User user;
        private Kassenblatt sitzung;
        /// <summary>
        /// Starts as Kein and is set only by rdbBargeld_CheckedChanged. Because Shown runs the cash
        /// branch, it is already Bar by the time the cashier can act.
        /// </summary>
        public ZahlungsArt Zahlungsart = ZahlungsArt.Kein;

        /// <summary>
        /// Puts the dialog in refund mode. The constructor, the Gegeben handler, the payment-type
        /// handler, Shown and OnClosing all read it.
        /// </summary>
        private bool retoure;

        /// <summary>
        /// Aktueller Kassenbestand
        /// </summary>
        public decimal Kassenbestand;
        #endregion

        private IContainer components;
        private ZephirLabel label2;
        private ZephirLabel label1;
        private ZephirLabel label3;
        private ZephirLabel label4;
        private ZephirLabel label5;
        private ZephirLabel label6;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbZuZahlen;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbGegeben;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbWechselgeld;
        private GroupBox groupBox1;
        public RadioButton rdbKreditkarte;
        public RadioButton rdbEC_Karte;
        public RadioButton rdbBargeld;
        private GroupBox groupBox2;
        public RadioButton rdbBon;
        public RadioButton rdbBon_Rechnung;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbSkonto;
        private ZephirLabel zephirLabel1;
        private ZephirLabel label7;

        /// <summary>
        /// Skonto is only displayed. The amount due is used exactly as passed and is not reduced by
        /// the discount.
        /// </summary>
        public BonAbschließenDialog(Kassenblatt sitzung, decimal zuZahlenderBetrag, decimal Skonto, bool Retoure)
        {
            InitializeComponent();

            // Without a current user the dialog stays in its designer state: the currency labels
            // show "?", and the amounts, sitzung and retoure are left unset.
            if (User.Current == null)
                return;
            user = User.Current;
            // Uses the currency code, or the short name when the code is empty.
            string wkz = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
            label1.Text = wkz;
            label4.Text = wkz;
            label6.Text = wkz;
            label7.Text = wkz;

            this.sitzung = sitzung;
            dtbSkonto.Value = Skonto;
            dtbZuZahlen.Value = zuZahlenderBetrag;
            this.retoure = Retoure;

            if (Retoure)
            {
                label2.Text = Sprachtools.Translate("Auszuzahlender Betrag");
                label5.Enabled = false;
                label6.Enabled = false;
                dtbWechselgeld.Enabled = false;
                dtbGegeben.ReadOnly = true;
                dtbGegeben.BackColor = System.Drawing.Color.Beige;
                dtbGegeben.Value = zuZahlenderBetrag;
                rdbBon_Rechnung.Text = Sprachtools.Translate("Bon + Gutschrift");
                // For a refund, OK is available at once and cash is the preselected payment type.
                buOK.Enabled = true;
                ActiveControl= rdbBargeld;
            }
        }

        #region Events

        private void tbGegeben_TextChanged(object sender, EventArgs e)
        {
            try
            {
                decimal gegeben;
                decimal wechselgeld;
                if (decimal.TryParse(dtbGegeben.Text, out gegeben))
                {
                    // Example: due 17.50 and given 20.00 gives change 2.50. Given 15.00 gives
                    // -2.50, which disables OK.
                    wechselgeld = gegeben - dtbZuZahlen.Value;
                }
                else
	            {
                    // Text that does not parse counts as nothing given and zero change. This also
                    // keeps OK enabled, because zero passes the check.
                    gegeben = 0;
                    wechselgeld = 0;
	            }

                dtbWechselgeld.Value = wechselgeld;

                // OK stays disabled while the change is negative, except for a refund, where
                // Gegeben is read-only and equals the amount.
                buOK.Enabled = (wechselgeld >=0 || retoure);
                // Mirrors the amount given and the change into the open receipt form, if there is
                // one.
                if (KassenBelegEditFormular.kdf != null)
                {
                    KassenBelegEditFormular.kdf.dtbGegeben.Value = gegeben;
                    KassenBelegEditFormular.kdf.dtbWechselgeld.Value = wechselgeld;
                }
            }
            catch (FormatException)
            {}
        }

        #endregion
        #region Overrides

        protected override void OnClosing(CancelEventArgs e)
        {
            // The base handler runs first. The checks below can still cancel the close even if the
            // base left it open.
            base.OnClosing(e);
            // Only a close with OK is checked. Cancel or any other result closes without these
            // checks.
            if (DialogResult == DialogResult.OK)
            {
                // A non-negative amount needs at least that much handed over. A negative amount
                // (credit note) needs Gegeben at or below it, e.g. due -20.00 lets -20.00 or
                // -25.00 pass and blocks -15.00.
                if (dtbZuZahlen.Value >= 0) // "normaler" Belegbetrag
                {
                    // Short payment cancels the close without a message, so the dialog just stays
                    // open.
                    if (dtbGegeben.Value < dtbZuZahlen.Value)
                                e.Cancel = true;
                }
                else // Gutschrift
                {
                    if (dtbGegeben.Value > dtbZuZahlen.Value)
                                 e.Cancel = true;
                }
                // A refund paid in cash must not exceed Kassenbestand; card refunds skip this
                // check. Example: refund 120.00 with a balance of 80.00 shows an overshoot of
                // 40.00 and keeps the dialog open. Kassenbestand is a public field, so the caller
                // has to set it before the dialog closes.
                if(retoure && rdbBargeld.Checked && dtbZuZahlen.Value > Kassenbestand)
                {
                    // The message has two lines: the first shows the shortfall and the currency,
                    // and the second asks the cashier to raise the till balance or pick another
                    // payment type.
                    MessageBox.Show(this, string.Format("{0}\r\n{1}"
                            , Sprachtools.Translate("Der Auszahlbetrag überschreitet den aktuellen Kassenbestand um {0:n2}{1}."
                                        , (dtbZuZahlen.Value - Kassenbestand)
                                        , (user.Mandant.Währung.WKZ == "" ? user.Mandant.Währung.Kurzbez : user.Mandant.Währung.WKZ))
                            , Sprachtools.Translate("Der Bon kann erst nach einer Erhöhung des Kassenbestandes oder der Wahl einer anderen Zahlungsart erstellt werden.")
                            )
                        , Sprachtools.S_Achtung
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Exclamation);
                    e.Cancel = true;
                }
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Save, direct search and the enter action all confirm the dialog, and they go through
            // the same OnClosing checks as a click on OK.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Save)
                || keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.DirekteSuche)
                || keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.EnterAction))
            {
                // The key is handled like a real click. Returning true stops the key from going on
                // to the focused control.
                buOK.Focus();
                buOK.PerformClick();
                return true;
            }
            return false;
        }
        #endregion

        private void rdbBargeld_CheckedChanged(object sender, EventArgs e)
        {            
            // This placeholder is the text sent to kdf when the tag matches none of the cases.
            string zahlart = "- - -";
            // The Tag values "0", "1" and "2" choose the payment type. Any other tag leaves "- -
            // -" and keeps the current Zahlungsart.
            string tag = (sender as Control).Tag.ToString();            
            switch (tag )
            {
                case "0":
                    zahlart = Sprachtools.Translate("Barzahlung");
                    Zahlungsart = ZahlungsArt.Bar;
                    // A cash refund keeps the prefilled Gegeben and the enabled OK button, and
                    // falls through to the block below.
                    if (retoure) break;
                    // Lets the cashier type the amount given again after a card option had locked
                    // the field.
                    dtbGegeben.Protected = false;
                    // With a positive amount due, resetting Gegeben to zero makes the change
                    // negative until enough is entered.
                    dtbGegeben.Value = 0;
                    // OK stays off until the Gegeben handler sees a change of zero or more.
                    buOK.Enabled = false;
                    break;
                case "1":
                    zahlart = Sprachtools.Translate("EC-Karte");
                    Zahlungsart = ZahlungsArt.EC_Karte;
                    // A card pays the exact amount, so the sale can be confirmed at once.
                    buOK.Enabled = true;
                    break;
                // rdbKreditkarte is disabled in the designer, so in the designer state this case
                // is reached only through code.
                case "2":
                    zahlart = Sprachtools.Translate("Kreditkarte");
                    Zahlungsart = ZahlungsArt.Kreditkarte;
                    break;
            }

            // A card payment, or any refund, fixes Gegeben to the full amount due and protects the
            // field, so the change works out to zero.
            if (tag != "0" || retoure)
            {
                dtbGegeben.Protected = true;
                dtbGegeben.Value = dtbZuZahlen.Value;
                if (KassenBelegEditFormular.kdf != null)
                {
                    // The payment amount in kdf is written only on this path. For cash it keeps
                    // whatever value it held before.
                    KassenBelegEditFormular.kdf.dtbZahlbetrag.Value = dtbZuZahlen.Value;
                }
            }

            if (KassenBelegEditFormular.kdf != null)
            {
                KassenBelegEditFormular.kdf.ztbZahlart.Text = zahlart;
            }
        }

        private void BonAbschließenDialog_Shown(object sender, EventArgs e)
        {
            // Resets OK before the cash branch: it is off for a sale until enough money is
            // entered, and on for a refund.
            buOK.Enabled = retoure;
            // Runs the cash branch once on show, because rdbBargeld is already checked in the
            // designer and so raises no CheckedChanged by itself.
            rdbBargeld_CheckedChanged(rdbBargeld, e);
        }

        #region Vom Designer generierter Code

        /// <summary>
        /// Disposes the designer component container, then lets ZephirDialog release its own
        /// resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the layout. Cash and "Bon" are preselected, and AcceptButton makes Enter click
        /// OK, so Enter goes through the OnClosing checks. The amount due, the discount and the
        /// change fields are read-only and protected. Only Gegeben is editable, and its TextChanged
        /// drives the change calculation. All three payment buttons share one CheckedChanged
        /// handler and are told apart by their Tag strings "0", "1" and "2". Each amount field gets
        /// the same MinValue and MaxValue, equal in size and opposite in sign.
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtbZuZahlen = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtbGegeben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtbWechselgeld = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdbKreditkarte = new System.Windows.Forms.RadioButton();
            this.rdbEC_Karte = new System.Windows.Forms.RadioButton();
            this.rdbBargeld = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rdbBon = new System.Windows.Forms.RadioButton();
            this.rdbBon_Rechnung = new System.Windows.Forms.RadioButton();
            this.dtbSkonto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buttonPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(208, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(120, 8);
            this.toolTip.SetToolTip(this.buOK, "F2, F9, Strg+Enter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 282);
            this.buttonPanel.Size = new System.Drawing.Size(294, 40);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(123, 21);
            this.label2.TabIndex = 0;
            this.label2.Text = "Zu zahlender Betrag";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbZuZahlen
            // 
            this.dtbZuZahlen.BackColor = System.Drawing.Color.Beige;
            this.dtbZuZahlen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtbZuZahlen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbZuZahlen.Location = new System.Drawing.Point(161, 16);
            this.dtbZuZahlen.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.dtbZuZahlen.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.dtbZuZahlen.Name = "dtbZuZahlen";
            this.dtbZuZahlen.Protected = true;
            this.dtbZuZahlen.ProtectedSperre = true;
            this.dtbZuZahlen.ReadOnly = true;
            this.dtbZuZahlen.Size = new System.Drawing.Size(100, 21);
            this.dtbZuZahlen.TabForwardHandling = false;
            this.dtbZuZahlen.TabIndex = 1;
            this.dtbZuZahlen.TabStop = false;
            this.dtbZuZahlen.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(265, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 21);
            this.label1.TabIndex = 2;
            this.label1.Text = "?";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(123, 21);
            this.label3.TabIndex = 3;
            this.label3.Text = "Gegeben";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbGegeben
            // 
            this.dtbGegeben.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtbGegeben.Location = new System.Drawing.Point(161, 80);
            this.dtbGegeben.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.dtbGegeben.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.dtbGegeben.Name = "dtbGegeben";
            this.dtbGegeben.Size = new System.Drawing.Size(100, 21);
            this.dtbGegeben.TabForwardHandling = false;
            this.dtbGegeben.TabIndex = 4;
            this.dtbGegeben.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtbGegeben.TextChanged += new System.EventHandler(this.tbGegeben_TextChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(265, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(16, 21);
            this.label4.TabIndex = 5;
            this.label4.Text = "?";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(123, 21);
            this.label5.TabIndex = 6;
            this.label5.Text = "Skonto";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(265, 80);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(16, 21);
            this.label6.TabIndex = 8;
            this.label6.Text = "?";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbWechselgeld
            // 
            this.dtbWechselgeld.BackColor = System.Drawing.Color.Beige;
            this.dtbWechselgeld.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtbWechselgeld.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbWechselgeld.Location = new System.Drawing.Point(161, 112);
            this.dtbWechselgeld.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.dtbWechselgeld.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.dtbWechselgeld.Name = "dtbWechselgeld";
            this.dtbWechselgeld.Protected = true;
            this.dtbWechselgeld.ReadOnly = true;
            this.dtbWechselgeld.Size = new System.Drawing.Size(100, 21);
            this.dtbWechselgeld.TabForwardHandling = false;
            this.dtbWechselgeld.TabIndex = 7;
            this.dtbWechselgeld.TabStop = false;
            this.dtbWechselgeld.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdbKreditkarte);
            this.groupBox1.Controls.Add(this.rdbEC_Karte);
            this.groupBox1.Controls.Add(this.rdbBargeld);
            this.groupBox1.Location = new System.Drawing.Point(6, 139);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(282, 79);
            this.groupBox1.TabIndex = 502;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Zahlungsart";
            // 
            // rdbKreditkarte
            // 
            this.rdbKreditkarte.AutoSize = true;
            this.rdbKreditkarte.Enabled = false;
            this.rdbKreditkarte.Location = new System.Drawing.Point(155, 22);
            this.rdbKreditkarte.Name = "rdbKreditkarte";
            this.rdbKreditkarte.Size = new System.Drawing.Size(84, 19);
            this.rdbKreditkarte.TabIndex = 2;
            this.rdbKreditkarte.Tag = "2";
            this.rdbKreditkarte.Text = "Kreditkarte";
            this.rdbKreditkarte.UseVisualStyleBackColor = true;
            this.rdbKreditkarte.CheckedChanged += new System.EventHandler(this.rdbBargeld_CheckedChanged);
            // 
            // rdbEC_Karte
            // 
            this.rdbEC_Karte.AutoSize = true;
            this.rdbEC_Karte.Location = new System.Drawing.Point(18, 47);
            this.rdbEC_Karte.Name = "rdbEC_Karte";
            this.rdbEC_Karte.Size = new System.Drawing.Size(75, 19);
            this.rdbEC_Karte.TabIndex = 1;
            this.rdbEC_Karte.Tag = "1";
            this.rdbEC_Karte.Text = "EC-Karte";
            this.rdbEC_Karte.UseVisualStyleBackColor = true;
            this.rdbEC_Karte.CheckedChanged += new System.EventHandler(this.rdbBargeld_CheckedChanged);
            // 
            // rdbBargeld
            // 
            this.rdbBargeld.AutoSize = true;
            this.rdbBargeld.Checked = true;
            this.rdbBargeld.Location = new System.Drawing.Point(18, 22);
            this.rdbBargeld.Name = "rdbBargeld";
            this.rdbBargeld.Size = new System.Drawing.Size(68, 19);
            this.rdbBargeld.TabIndex = 0;
            this.rdbBargeld.TabStop = true;
            this.rdbBargeld.Tag = "0";
            this.rdbBargeld.Text = "Bargeld";
            this.rdbBargeld.UseVisualStyleBackColor = true;
            this.rdbBargeld.CheckedChanged += new System.EventHandler(this.rdbBargeld_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rdbBon);
            this.groupBox2.Controls.Add(this.rdbBon_Rechnung);
            this.groupBox2.Location = new System.Drawing.Point(6, 224);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(282, 57);
            this.groupBox2.TabIndex = 503;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Druck";
            // 
            // rdbBon
            // 
            this.rdbBon.AutoSize = true;
            this.rdbBon.Checked = true;
            this.rdbBon.Location = new System.Drawing.Point(155, 22);
            this.rdbBon.Name = "rdbBon";
            this.rdbBon.Size = new System.Drawing.Size(47, 19);
            this.rdbBon.TabIndex = 1;
            this.rdbBon.TabStop = true;
            this.rdbBon.Tag = "1";
            this.rdbBon.Text = "Bon";
            this.rdbBon.UseVisualStyleBackColor = true;
            // 
            // rdbBon_Rechnung
            // 
            this.rdbBon_Rechnung.AutoSize = true;
            this.rdbBon_Rechnung.Location = new System.Drawing.Point(18, 22);
            this.rdbBon_Rechnung.Name = "rdbBon_Rechnung";
            this.rdbBon_Rechnung.Size = new System.Drawing.Size(117, 19);
            this.rdbBon_Rechnung.TabIndex = 0;
            this.rdbBon_Rechnung.Tag = "0";
            this.rdbBon_Rechnung.Text = "Bon + Rechnung";
            this.rdbBon_Rechnung.UseVisualStyleBackColor = true;
            // 
            // dtbSkonto
            // 
            this.dtbSkonto.BackColor = System.Drawing.Color.Beige;
            this.dtbSkonto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtbSkonto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbSkonto.Location = new System.Drawing.Point(161, 48);
            this.dtbSkonto.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.dtbSkonto.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.dtbSkonto.Name = "dtbSkonto";
            this.dtbSkonto.Protected = true;
            this.dtbSkonto.ProtectedSperre = true;
            this.dtbSkonto.ReadOnly = true;
            this.dtbSkonto.Size = new System.Drawing.Size(100, 21);
            this.dtbSkonto.TabForwardHandling = false;
            this.dtbSkonto.TabIndex = 504;
            this.dtbSkonto.TabStop = false;
            this.dtbSkonto.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(8, 112);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(123, 21);
            this.zephirLabel1.TabIndex = 505;
            this.zephirLabel1.Text = "Wechselgeld";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(265, 112);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(16, 21);
            this.label7.TabIndex = 506;
            this.label7.Text = "?";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BonAbschließenDialog
            // 
            this.AcceptButton = this.buOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(294, 322);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.zephirLabel1);
            this.Controls.Add(this.dtbSkonto);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.dtbZuZahlen);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dtbGegeben);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.dtbWechselgeld);
            this.Name = "BonAbschließenDialog";
            this.Text = "Kassenbon abschließen";
            this.Shown += new System.EventHandler(this.BonAbschließenDialog_Shown);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.dtbWechselgeld, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.dtbGegeben, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.dtbZuZahlen, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.dtbSkonto, 0);
            this.Controls.SetChildIndex(this.zephirLabel1, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.buttonPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
