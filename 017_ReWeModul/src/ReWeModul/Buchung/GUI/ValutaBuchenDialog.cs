/*
 * Lets the user confirm or change the payment condition, payment method and due dates of a single
 * booking, and shows the resulting discount rates, discounted amounts and dates. The constructor
 * takes the condition and payment method from the booking's customer or supplier account, falls
 * back to the standard condition, and hands the condition to the picker. The picker's change event
 * stores the selection and refills every derived field through MaskenLaden. When the dialog closes
 * with OK, OnClosing runs Validierung and then Speichern. Speichern writes the dates into the
 * condition and the booking and may open the cost-centre dialog; by setting DialogResult to Cancel
 * it tells OnClosing to keep this dialog open.
 */
using WindowsControlLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Zahlungsbedingungen;
using ReWeModul.Buchung.Data;
using System;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using System.Collections.Generic;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace ReWeModul.Buchung.GUI
{
    public class ValutaBuchenDialog : ZephirBaseDialog
    {

        #region Felder
        //
        Standardbuchung aktBuchung;
        /// <summary>
        /// The condition currently shown. The constructor sets it, the picker handler replaces it,
        /// and Speichern writes the edited dates into this same object before assigning it to the
        /// booking.
        /// </summary>
        Zahlungsbedingung aktZahlungsbedingung;
        User user;
        /// <summary>
        /// When true, Speichern skips the KSTbuchen dialog even if cost accounting applies.
        /// </summary>
        bool bereitsKSTverbucht;
        /// <summary>
        /// Result flag for the caller. Speichern sets it to true only after the KSTbuchen dialog
        /// returns OK, and to false on the plain OK path. The KSTbuchen cancel path and the
        /// exception path leave it unchanged.
        /// </summary>
        public bool Kostenstellverbucht;
        //

        private System.ComponentModel.IContainer components;
        private DecimalTextBox tbBetrag;
        private System.Windows.Forms.GroupBox groupBox1;
        private ZephirLabel label1;
        private ZephirLabel label5;
        private ZephirLabel label8;
        private ZahlungsbedingungenPicker ucZahlungsbedingung;
        private System.Windows.Forms.Button buBuchen;
        private System.Windows.Forms.Button buAbbrechen;
        private ZephirLabel label6;
        private ZephirLabel label11;
        private ZephirLabel label10;
        private ZephirDatePicker tbfälligmit2;
        private DecimalTextBox tbSkonto2;
        private DecimalTextBox tbbetragmSk2;
        private ZephirLabel label12;
        private ZephirLabel label4;
        private ZephirDatePicker tbfälligMit;
        private ZephirLabel label3;
        private ZephirLabel label2;
        private ZephirLabel label7;
        private DecimalTextBox tbbetragmSkonto;
        private DecimalTextBox tbSkonto;
        private ZephirDatePicker tbFälligohne;
        private ZephirComboBox cobZahlungsart;
        private ZephirLabel label9;
        private ZephirCheckBox cbFixeTermine;
        private ZephirCheckBox cbFolgemonat;

        #endregion

        #region Konstruktoren
        public ValutaBuchenDialog(User User, Standardbuchung AktBuchung, bool BereitsKSTverbucht)
        {
            #region Vorbereitungen

            InitializeComponent();

            // Without a current user the constructor stops right after building the controls, so
            // no booking, condition or picker handler is set up.
            if (User.Current == null) return;

            Editiermodus(false);
            user = User;
            ucZahlungsbedingung.User = user;

            aktBuchung = AktBuchung;
            bereitsKSTverbucht = BereitsKSTverbucht;
            Editiermodus(true);
            // The amounts, rates and the two checkboxes are marked Protected; only the three
            // due-date pickers are left with Protected false for editing.
            tbBetrag.Protected = true;
            tbbetragmSk2.Protected = true;
            tbbetragmSkonto.Protected = true;
            tbFälligohne.Protected = false;
            tbfälligMit.Protected = false;
            tbfälligmit2.Protected = false;
            tbSkonto.Protected = true;
            tbSkonto2.Protected = true;

            cbFixeTermine.Protected = true;
            cbFolgemonat.Protected = true;
            #endregion

            #region cobZahlungsart befüllen
            cobZahlungsart.Items.AddRange(ZahlungsArt.GetValues());
            // The Haben side is checked after the Soll side, so if both accounts are customer or
            // supplier accounts, the Haben account's condition and payment method win. The cast
            // assumes such accounts are PersonKonto instances.
            if (aktBuchung.KontoSoll.KontoArt == KontoArt.Kunde || aktBuchung.KontoSoll.KontoArt == KontoArt.Lieferant)
            {
                this.aktZahlungsbedingung = aktBuchung.KontoSoll.Zahlungsbedingung;
                cobZahlungsart.SelectedItem = ((PersonKonto)aktBuchung.KontoSoll).ZahlungsArt;
            }
            if (aktBuchung.KontoHaben.KontoArt == KontoArt.Kunde || aktBuchung.KontoHaben.KontoArt == KontoArt.Lieferant)
            {
                this.aktZahlungsbedingung = aktBuchung.KontoHaben.Zahlungsbedingung;
                cobZahlungsart.SelectedItem = ((PersonKonto)aktBuchung.KontoHaben).ZahlungsArt;
            }

            // Reached when neither account is a customer or supplier account, or when the matching
            // account carries no condition.
            if (aktZahlungsbedingung == null)
            {
                aktZahlungsbedingung = FiBuModul.Zahlungsbedingungen.Zahlungsbedingung.GetStandardZBedingung(user);
            }


            #endregion

            #region EventHandler
            // The handler is attached before the condition is assigned to the picker, so a change
            // event raised by that assignment already fills the fields.
            ucZahlungsbedingung.AuswahlGeändert += new EventHandler(ucZahlungsbedingung_AuswahlGeändert);
            #endregion

            #region Änderbare Felder laden
            this.ucZahlungsbedingung.Zahlungsbedingung = aktZahlungsbedingung;
            #endregion
        }
        #endregion

        #region Methoden

        /// <summary>
        /// Lädt alle Masken neu, wann immer von außen Änderungen gemacht wurden
        /// </summary>
        private void MaskenLaden()
        {
            // A null condition cannot be shown or saved, so the OK button is disabled until the
            // picker delivers one.
            if (aktZahlungsbedingung != null)
            {
                #region zugewiesenes Objekt (ZB) anzeigen
                tbSkonto.Value = aktZahlungsbedingung.SkontoSatz;
                tbSkonto2.Value = aktZahlungsbedingung.SkontoSatz2;
                // The net due date is the document date plus NettoTage, adjusted by the fixed-date
                // and following-month flags of the condition; .Date drops any time part.
                tbFälligohne.ZephirValue = Zahlungsbedingung.Fälligkeitsdatumausrechnen(aktBuchung.Belegdatum, aktZahlungsbedingung.NettoTage, aktZahlungsbedingung.FixeTermine, aktZahlungsbedingung.Folgemonat).Date;
                // With a discount rate of 0 the discount date falls back to the net due date. An
                // unused discount then passes Validierung's check that discount dates are not
                // later than the net date.
                tbfälligMit.ZephirValue = aktZahlungsbedingung.SkontoSatz > 0 ? Zahlungsbedingung.Fälligkeitsdatumausrechnen(aktBuchung.Belegdatum, aktZahlungsbedingung.SkontoTage, aktZahlungsbedingung.FixeTermine, aktZahlungsbedingung.Folgemonat).Date : Zahlungsbedingung.Fälligkeitsdatumausrechnen(aktBuchung.Belegdatum, aktZahlungsbedingung.NettoTage, aktZahlungsbedingung.FixeTermine, aktZahlungsbedingung.Folgemonat).Date;
                tbfälligmit2.ZephirValue = aktZahlungsbedingung.SkontoSatz2 > 0 ? Zahlungsbedingung.Fälligkeitsdatumausrechnen(aktBuchung.Belegdatum, aktZahlungsbedingung.SkontoTage2, aktZahlungsbedingung.FixeTermine, aktZahlungsbedingung.Folgemonat).Date : Zahlungsbedingung.Fälligkeitsdatumausrechnen(aktBuchung.Belegdatum, aktZahlungsbedingung.NettoTage, aktZahlungsbedingung.FixeTermine, aktZahlungsbedingung.Folgemonat).Date;
                // Both discounted amounts come from the booking amount and the respective rate via
                // FMath.ProzentAbschlagen; they are recomputed each time the picker selection
                // changes.
                tbbetragmSkonto.Value = FMath.ProzentAbschlagen(aktBuchung.Betrag, aktZahlungsbedingung.SkontoSatz);
                tbbetragmSk2.Value = FMath.ProzentAbschlagen(aktBuchung.Betrag, aktZahlungsbedingung.SkontoSatz2);
                tbBetrag.Value = aktBuchung.Betrag;
                this.cbFixeTermine.Checked = aktZahlungsbedingung.FixeTermine;
                this.cbFolgemonat.Checked = aktZahlungsbedingung.Folgemonat;
                #endregion

                buBuchen.Enabled = true;
            }
            else
            {
                ZephirEvents.Notification(Sprachtools.Translate("Keine Zahlungsbedingung gewählt!"));
                buBuchen.Enabled = false;
            }
        }

        /// <summary>
        /// Übernimmt die Eingaben in die Buchung und verbucht bei Bedarf die Kostenstellen.
        /// </summary>
        private void Speichern()
        {
            // These assignments happen before the try block, so the booking already holds the new
            // condition, dates and payment method even if the steps below fail.
            aktZahlungsbedingung.DatumFällig = tbFälligohne.ZephirValue;
            aktZahlungsbedingung.DatumSkonto1 = tbfälligMit.ZephirValue;
            aktZahlungsbedingung.DatumSkonto2 = tbfälligmit2.ZephirValue;
            aktBuchung.Zahlungsbedingung = aktZahlungsbedingung;
            aktBuchung.ZahlungsArt = (ZahlungsArt)cobZahlungsart.SelectedItem;
            // The discount flag is on as soon as either of the two discount rates is positive.
            aktBuchung.SkontoEin = aktZahlungsbedingung.SkontoSatz > 0 || aktZahlungsbedingung.SkontoSatz2 > 0;


            try
            {

                FiBuParameter fp = FiBuParameter.GetFibuParameter(user);
                // The cost-centre dialog opens only when all of these hold: cost-centre or
                // cost-unit accounting is enabled, at least one of the two accounts is flagged for
                // it, and the booking was not already distributed.
                if (fp.KSTRechnung || fp.KTRRechnung)
                {
                    if (aktBuchung.KontoHaben.KSTRechnung || aktBuchung.KontoSoll.KSTRechnung)
                    {
                        if (bereitsKSTverbucht == false)
                        {
                            using (KSTbuchen kstb = new KSTbuchen(user, fp.KSTRechnung, fp.KTRRechnung, aktBuchung))
                            {

                                // The split and valuta buttons of the nested dialog are disabled,
                                // so from here it can only be confirmed or cancelled.
                                kstb.buAufteilen.Enabled = false;
                                kstb.buValuta.Enabled = false;

                                kstb.ShowDialog(this);
                                // This dialog's result mirrors the nested one. Cancel makes
                                // OnClosing keep this dialog open.
                                if (kstb.DialogResult == DialogResult.OK)
                                {
                                    Kostenstellverbucht = true;
                                    kstb.Close();
                                    this.DialogResult = DialogResult.OK;
                                }
                                else
                                {
                                    kstb.Close();
                                    this.DialogResult = DialogResult.Cancel;
                                }
                                // The return skips the plain OK assignment below, so the nested
                                // dialog's outcome stands.
                                return;
                            }

                        }
                    }
                }
                Kostenstellverbucht = false;
                this.DialogResult = DialogResult.OK;
            }
            catch (ApplicationException ex)
            {
                // Any ApplicationException raised in the block is shown as a message, and Cancel
                // keeps the dialog open for another attempt.
                MessageBox.Show(this, ex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Überprüft die formale Richtigkeit der User-Eingaben auf maximale Plausibilität.
        /// </summary>
        /// <returns>true, wenn Eingaben in Ordnung sind.</returns>
        private bool Validierung()
        {
            // The null checks come first, so the date comparisons below only run on filled values.
            // Checks stop at the first failure, which shows one message and returns false.
            if (tbFälligohne.ZephirValue == null)
            {
                MessageBox.Show(this, Sprachtools.Translate("Der Fälligkeitsdatum ohne Skonto darf nicht leer sein."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (tbfälligMit.ZephirValue == null)
            {
                MessageBox.Show(this, Sprachtools.Translate("Der Fälligkeitsdatum mit Skonto 1 darf nicht leer sein."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (tbfälligmit2.ZephirValue == null)
            {
                MessageBox.Show(this, Sprachtools.Translate("Der Fälligkeitsdatum mit Skonto 2 darf nicht leer sein."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            // Both discount dates must lie on or before the net due date, and all three on or
            // after the document date.
            if (tbfälligMit.ZephirValue > tbFälligohne.ZephirValue)
            {
                MessageBox.Show(this, Sprachtools.Translate("Der Fälligkeitsdatum mit Skonto 1 darf nicht größer sein als das Fälligkeitsdatum ohne Skonto."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (tbfälligmit2.ZephirValue > tbFälligohne.ZephirValue)
            {
                MessageBox.Show(this, Sprachtools.Translate("Der Fälligkeitsdatum mit Skonto 2 darf nicht größer sein als das Fälligkeitsdatum ohne Skonto."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (tbFälligohne.ZephirValue < aktBuchung.Belegdatum)
            {
                MessageBox.Show(this, Sprachtools.Translate("Der Fälligkeitsdatum ohne Skonto darf nicht kleiner sein als das Belegdatum."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (tbfälligMit.ZephirValue < aktBuchung.Belegdatum)
            {
                MessageBox.Show(this, Sprachtools.Translate("Der Fälligkeitsdatum mit Skonto 1 darf nicht kleiner sein als das Belegdatum."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (tbfälligmit2.ZephirValue < aktBuchung.Belegdatum)
            {
                MessageBox.Show(this, Sprachtools.Translate("Der Fälligkeitsdatum mit Skonto 2 darf nicht kleiner sein als das Belegdatum."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }
        #endregion

        #region Methoden
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Events

        /// <summary>
        /// Validiert bzw. speichert ggbFalls die Daten
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Only an OK close is validated and saved; closing with Abbrechen or the window button
            // passes straight to the base handler.
            if (this.DialogResult == DialogResult.OK)
            {
                if (Validierung())
                {
                    Speichern();
                    // Speichern signals a cancelled cost-centre dialog or an exception through
                    // DialogResult, so the close is cancelled and the user can correct or retry.
                    if (this.DialogResult == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }
            // Reached only when the close is not cancelled, so the base class and its Closing
            // handlers see only closes that go through.
            base.OnClosing(e);
        }

        /// <summary>
        /// Lädt die Lade-Methode nach jeder Änderung im ZayhlungsbedingungenPicker neu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucZahlungsbedingung_AuswahlGeändert(object sender, EventArgs e)
        {
            // The picker's selection may be null, and MaskenLaden handles that case by disabling
            // OK.
            aktZahlungsbedingung = ucZahlungsbedingung.Zahlungsbedingung;
            MaskenLaden();
        }
        #endregion

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// buBuchen has DialogResult OK and is the AcceptButton, so both a click and Enter start
        /// the OK path in OnClosing. buAbbrechen is the CancelButton, so Escape closes without
        /// validation.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValutaBuchenDialog));
            this.tbBetrag = new DecimalTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbFolgemonat = new ZephirCheckBox();
            this.cbFixeTermine = new ZephirCheckBox();
            this.label9 = new ZephirLabel();
            this.cobZahlungsart = new ZephirComboBox();
            this.tbFälligohne = new ZephirDatePicker();
            this.label6 = new ZephirLabel();
            this.label11 = new ZephirLabel();
            this.label10 = new ZephirLabel();
            this.tbfälligmit2 = new ZephirDatePicker();
            this.tbSkonto2 = new DecimalTextBox();
            this.tbbetragmSk2 = new DecimalTextBox();
            this.label12 = new ZephirLabel();
            this.label4 = new ZephirLabel();
            this.tbfälligMit = new ZephirDatePicker();
            this.label3 = new ZephirLabel();
            this.label2 = new ZephirLabel();
            this.label7 = new ZephirLabel();
            this.tbbetragmSkonto = new DecimalTextBox();
            this.tbSkonto = new DecimalTextBox();
            this.ucZahlungsbedingung = new ZahlungsbedingungenPicker();
            this.label8 = new ZephirLabel();
            this.label5 = new ZephirLabel();
            this.label1 = new ZephirLabel();
            this.buBuchen = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbBetrag
            // 
            this.tbBetrag.BackColor = System.Drawing.Color.Beige;
            this.tbBetrag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbBetrag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBetrag.Location = new System.Drawing.Point(144, 173);
            this.tbBetrag.MaxValue = new decimal(new int[] { 1316134911, 2328, 0, 0 });
            this.tbBetrag.MinValue = new decimal(new int[] { 1316134911, 2328, 0, -2147483648 });
            this.tbBetrag.Name = "tbBetrag";
            this.tbBetrag.Protected = true;
            this.tbBetrag.ReadOnly = true;
            this.tbBetrag.Size = new System.Drawing.Size(134, 21);
            this.tbBetrag.TabIndex = 5;
            this.tbBetrag.TabStop = false;
            this.tbBetrag.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbFolgemonat);
            this.groupBox1.Controls.Add(this.cbFixeTermine);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.cobZahlungsart);
            this.groupBox1.Controls.Add(this.tbFälligohne);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.tbfälligmit2);
            this.groupBox1.Controls.Add(this.tbSkonto2);
            this.groupBox1.Controls.Add(this.tbbetragmSk2);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tbfälligMit);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.tbbetragmSkonto);
            this.groupBox1.Controls.Add(this.tbSkonto);
            this.groupBox1.Controls.Add(this.ucZahlungsbedingung);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbBetrag);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(576, 241);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // cbFolgemonat
            // 
            this.cbFolgemonat.Location = new System.Drawing.Point(445, 205);
            this.cbFolgemonat.Name = "cbFolgemonat";
            this.cbFolgemonat.Protected = true;
            this.cbFolgemonat.Size = new System.Drawing.Size(125, 19);
            this.cbFolgemonat.TabIndex = 56;
            this.cbFolgemonat.TabStop = false;
            this.cbFolgemonat.Text = "Folgemonat";
            this.cbFolgemonat.UseVisualStyleBackColor = true;
            // 
            // cbFixeTermine
            // 
            this.cbFixeTermine.Location = new System.Drawing.Point(316, 205);
            this.cbFixeTermine.Name = "cbFixeTermine";
            this.cbFixeTermine.Protected = true;
            this.cbFixeTermine.Size = new System.Drawing.Size(123, 19);
            this.cbFixeTermine.TabIndex = 55;
            this.cbFixeTermine.TabStop = false;
            this.cbFixeTermine.Text = "Fixe Termine";
            this.cbFixeTermine.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label9.Location = new System.Drawing.Point(8, 205);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(130, 21);
            this.label9.TabIndex = 54;
            this.label9.Text = "Zahlungsart";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobZahlungsart
            // 
            this.cobZahlungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobZahlungsart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cobZahlungsart.ItemHeight = 15;
            this.cobZahlungsart.Location = new System.Drawing.Point(144, 205);
            this.cobZahlungsart.Name = "cobZahlungsart";
            this.cobZahlungsart.SelectedID = 0;
            this.cobZahlungsart.Size = new System.Drawing.Size(152, 23);
            this.cobZahlungsart.TabIndex = 53;
            // 
            // tbFälligohne
            // 
            this.tbFälligohne.Location = new System.Drawing.Point(476, 173);
            this.tbFälligohne.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.tbFälligohne.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.tbFälligohne.Name = "tbFälligohne";
            this.tbFälligohne.Size = new System.Drawing.Size(88, 21);
            this.tbFälligohne.TabIndex = 52;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(191, 109);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(19, 22);
            this.label6.TabIndex = 51;
            this.label6.Text = "%";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(10, 141);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(132, 21);
            this.label11.TabIndex = 50;
            this.label11.Text = "Betrag mit Skonto 2";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(287, 109);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(181, 22);
            this.label10.TabIndex = 47;
            this.label10.Text = "Fällig mit Skonto 2";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbfälligmit2
            // 
            this.tbfälligmit2.Location = new System.Drawing.Point(476, 109);
            this.tbfälligmit2.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.tbfälligmit2.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.tbfälligmit2.Name = "tbfälligmit2";
            this.tbfälligmit2.Size = new System.Drawing.Size(88, 21);
            this.tbfälligmit2.TabIndex = 48;
            // 
            // tbSkonto2
            // 
            this.tbSkonto2.BackColor = System.Drawing.SystemColors.Window;
            this.tbSkonto2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbSkonto2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSkonto2.Location = new System.Drawing.Point(144, 109);
            this.tbSkonto2.MaxValue = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.tbSkonto2.MinValue = new decimal(new int[] { 999999999, 0, 0, -2147483648 });
            this.tbSkonto2.Name = "tbSkonto2";
            this.tbSkonto2.Size = new System.Drawing.Size(38, 21);
            this.tbSkonto2.TabIndex = 45;
            this.tbSkonto2.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // tbbetragmSk2
            // 
            this.tbbetragmSk2.BackColor = System.Drawing.Color.Beige;
            this.tbbetragmSk2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbbetragmSk2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbbetragmSk2.Location = new System.Drawing.Point(144, 141);
            this.tbbetragmSk2.MaxValue = new decimal(new int[] { -727379969, 232, 0, 0 });
            this.tbbetragmSk2.MinValue = new decimal(new int[] { -727379969, 232, 0, -2147483648 });
            this.tbbetragmSk2.Name = "tbbetragmSk2";
            this.tbbetragmSk2.Protected = true;
            this.tbbetragmSk2.ReadOnly = true;
            this.tbbetragmSk2.Size = new System.Drawing.Size(134, 21);
            this.tbbetragmSk2.TabIndex = 49;
            this.tbbetragmSk2.TabStop = false;
            this.tbbetragmSk2.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(10, 109);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(132, 22);
            this.label12.TabIndex = 46;
            this.label12.Text = "Skonto 2";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(290, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(178, 22);
            this.label4.TabIndex = 43;
            this.label4.Text = "Fällig mit Skonto 1";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbfälligMit
            // 
            this.tbfälligMit.Location = new System.Drawing.Point(476, 48);
            this.tbfälligMit.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.tbfälligMit.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.tbfälligMit.Name = "tbfälligMit";
            this.tbfälligMit.Size = new System.Drawing.Size(88, 21);
            this.tbfälligMit.TabIndex = 39;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(191, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(19, 22);
            this.label3.TabIndex = 41;
            this.label3.Text = "%";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(132, 22);
            this.label2.TabIndex = 40;
            this.label2.Text = "Skonto 1";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(10, 78);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(132, 22);
            this.label7.TabIndex = 44;
            this.label7.Text = "Betrag mit Skonto 1";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbbetragmSkonto
            // 
            this.tbbetragmSkonto.BackColor = System.Drawing.Color.Beige;
            this.tbbetragmSkonto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbbetragmSkonto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbbetragmSkonto.Location = new System.Drawing.Point(144, 79);
            this.tbbetragmSkonto.MaxValue = new decimal(new int[] { -727379969, 232, 0, 0 });
            this.tbbetragmSkonto.MinValue = new decimal(new int[] { -727379969, 232, 0, -2147483648 });
            this.tbbetragmSkonto.Name = "tbbetragmSkonto";
            this.tbbetragmSkonto.Protected = true;
            this.tbbetragmSkonto.ReadOnly = true;
            this.tbbetragmSkonto.Size = new System.Drawing.Size(134, 21);
            this.tbbetragmSkonto.TabIndex = 42;
            this.tbbetragmSkonto.TabStop = false;
            this.tbbetragmSkonto.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // tbSkonto
            // 
            this.tbSkonto.BackColor = System.Drawing.SystemColors.Window;
            this.tbSkonto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbSkonto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSkonto.Location = new System.Drawing.Point(144, 48);
            this.tbSkonto.MaxValue = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.tbSkonto.MinValue = new decimal(new int[] { 999999999, 0, 0, -2147483648 });
            this.tbSkonto.Name = "tbSkonto";
            this.tbSkonto.Size = new System.Drawing.Size(38, 21);
            this.tbSkonto.TabIndex = 38;
            this.tbSkonto.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // ucZahlungsbedingung
            // 
            this.ucZahlungsbedingung.Location = new System.Drawing.Point(144, 17);
            this.ucZahlungsbedingung.Name = "ucZahlungsbedingung";
            this.ucZahlungsbedingung.Size = new System.Drawing.Size(422, 23);
            this.ucZahlungsbedingung.TabIndex = 23;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(10, 17);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(132, 22);
            this.label8.TabIndex = 12;
            this.label8.Text = "Zahl.-bed.";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(284, 173);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(184, 21);
            this.label5.TabIndex = 8;
            this.label5.Text = "Fällig ohne Skonto";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 173);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(132, 21);
            this.label1.TabIndex = 3;
            this.label1.Text = "Betrag";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buBuchen
            // 
            this.buBuchen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buBuchen.Location = new System.Drawing.Point(376, 248);
            this.buBuchen.Name = "buBuchen";
            this.buBuchen.Size = new System.Drawing.Size(77, 24);
            this.buBuchen.TabIndex = 5;
            this.buBuchen.Text = "OK";
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(470, 248);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(96, 24);
            this.buAbbrechen.TabIndex = 19;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // ValutaBuchenDialog
            // 
            this.AcceptButton = this.buBuchen;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(576, 279);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buBuchen);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ValutaBuchenDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Valuta buchen";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
