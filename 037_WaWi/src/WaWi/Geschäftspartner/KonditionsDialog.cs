/*
 * Edits one KundenKondition, an agreement between a customer and a supplier that holds a purchase
 * discount, a sales discount, a price basis and a price date. One side of the pair is the partner
 * passed in as gpaktuell, and the other side is chosen in the picker. The einkauf flag decides
 * which side is which throughout. The constructor stores its arguments and calls MaskeLaden, which
 * fills the currency label, the discount formats, the picker type and the field values. On closing
 * with OK, OnClosing runs Validierung, which counts existing kundenkonditionen rows for the same
 * pair, and only if it passes copies the fields into Kondition, creating it if needed, and calls
 * Save.
 */
using FiBuModul.Base;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WaWi.Geschäftspartner
{
    /// <summary>
    /// buOK, buAbbrechen, buttonPanel and toolTip are not declared in this class, so they come from
    /// ZephirDialog; InitializeComponent only repositions them.
    /// </summary>
    public class KonditionsDialog : ZephirDialog
    {
        public ZephirLabel lPreisdatum;
        public ZephirDatePicker datePreisdatum;
        public ZephirLabel label22;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox tbVKRabatt;
        public ZephirLabel lVKRabatt;
        public ZephirLabel zephirLabel1;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox tbEKRabatt;
        public ZephirLabel lEKRabatt;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox tbPreisbasis;
        public ZephirLabel lPreisbasis;
        public ZephirLabel laWährung;
        public ZephirLabel lGeschäftspartner;

        /// <summary>
        /// Null means a new agreement. After a successful OK close it holds the saved object,
        /// including a newly created one, so the caller can read it back.
        /// </summary>
        public KundenKondition Kondition;
        /// <summary>
        /// The partner on the fixed side. OnClosing casts it to Lieferant when einkauf is set and
        /// to Kunden otherwise. MaskeLaden reads its WaehrungID without a null check.
        /// </summary>
        private Geschäftspartner gpaktuell;
        private GeschäftspartnerPicker ucGeschäftspartner;
        /// <summary>
        /// Assigned only when User.Current is non-null. MaskeLaden and Validierung dereference it.
        /// </summary>
        private User user;
        /// <summary>
        /// True for the purchase side, where the picker supplies the customer and gpaktuell the
        /// supplier. False reverses the roles.
        /// </summary>
        private bool einkauf;

        public KonditionsDialog(KundenKondition Kondition, bool Einkauf, Geschäftspartner AktuellerGP)
        {
            InitializeComponent();

            // Without a current user the constructor stops before storing the arguments and
            // loading the form, so the dialog shows designer defaults.
            User use = User.Current;
            if (use == null)
                return;
            else
                user = use;


            // this. is required because the parameter has the same name as the field.
            this.Kondition = Kondition;
            einkauf = Einkauf;
            gpaktuell = AktuellerGP;

            // Must run after the three assignments above, because it reads Kondition, einkauf and
            // gpaktuell.
            MaskeLaden();
        }

        private void MaskeLaden()
        {

            ucGeschäftspartner.User = User.Current;

            int wkznachkomma = 0;
            // These are the configured unit-price decimal places for sales and in general. Both
            // are read fresh on each load.
            int einzelpreiseVk = ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK;
            int einzelpreise = ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS;
            int format;

            // Shows the partner's currency when it has a valid ID, otherwise the client's
            // currency. WKZ is preferred, with Kurzbez used when WKZ is empty.
            if (DatensatzToolkit.IsValidID(gpaktuell.WaehrungID))
            {
                var wkz = WährungsModul.Währung.GetByID(gpaktuell.WaehrungID);
                laWährung.Text = wkz.WKZ != "" ? wkz.WKZ : wkz.Kurzbez;
                wkznachkomma = wkz.Nachkommastellen;
            }
            else
            {
                laWährung.Text = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
                wkznachkomma = user.Mandant.Währung.Nachkommastellen;
            }

            // Picks the larger of the currency's decimal places and the configured sales
            // unit-price places, e.g. currency 2 and EinzelpreiseNKS_VK 4 give 4.
            if (wkznachkomma >= einzelpreiseVk) format = wkznachkomma;
            else format = einzelpreiseVk;

            // This overwrites the previous result. When the currency has fewer places than
            // EinzelpreiseNKS, format becomes EinzelpreiseNKS_VK, not EinzelpreiseNKS.
            if (wkznachkomma >= einzelpreise) format = wkznachkomma;
            else format = einzelpreiseVk;

            // Only the two discount boxes get the derived format, e.g. "n4". tbPreisbasis keeps
            // its designer format.
            tbVKRabatt.Format = "n" + format.ToString();
            tbEKRabatt.Format = "n" + format.ToString();

            // On the purchase side (einkauf) the picker selects customers, because the current
            // partner is the supplier, and on the sales side it selects suppliers.
            if (einkauf)
            {
                lGeschäftspartner.Text = Sprachtools.Translate("Kunde");
                ucGeschäftspartner.GeschäftspartnerTyp = GeschäftspartnerTyp.Kunde;
            }
            else
            {
                lGeschäftspartner.Text = Sprachtools.Translate("Lieferant");
                ucGeschäftspartner.GeschäftspartnerTyp = GeschäftspartnerTyp.Lieferant;
            }

            // For a new agreement the boxes keep their designer values of zero, and the picker
            // stays empty.
            if (Kondition != null)
            {
                // Only the picker side is shown. The fixed side is implied by gpaktuell.
                if (einkauf)
                    ucGeschäftspartner.Geschäftspartner = Kondition.Kunde;
                else
                    ucGeschäftspartner.Geschäftspartner = Kondition.Lieferant;

                tbVKRabatt.Value = Kondition.VKRabatt;
                tbEKRabatt.Value = Kondition.EKRabatt;
                tbPreisbasis.Value = Kondition.Preisbasis;
                datePreisdatum.ZephirValue = Kondition.Preisdatum;
            }

        }

        /// <summary>
        /// Returns true when the save may go ahead, and false after warning that another row
        /// already uses the same customer and supplier pair.
        /// </summary>
        private bool Validierung()
        {
            // Only runs the duplicate check when the picked partner differs from the one stored on
            // an existing agreement (one null and the other not, or both set with different IDs).
            // A new agreement (Kondition null) skips the check entirely, and so does an unchanged
            // partner.
            if (Kondition != null &&
                (ucGeschäftspartner.Geschäftspartner == null && (einkauf ? Kondition.Kunde != null : Kondition.Lieferant != null) ||
                ucGeschäftspartner.Geschäftspartner != null && (einkauf ? Kondition.Kunde == null : Kondition.Lieferant == null) ||
                (ucGeschäftspartner.Geschäftspartner != null && (einkauf ? Kondition.Kunde != null : Kondition.Lieferant != null)) && 
                ucGeschäftspartner.Geschäftspartner.ID != (einkauf ? Kondition.Kunde.ID : Kondition.Lieferant.ID)))
            {
                // The column the picker fills depends on direction: with einkauf the picker
                // supplies KundenID and gpaktuell supplies LieferantID, otherwise the reverse. A
                // missing side becomes "IS NULL", so an agreement without a partner is counted
                // like any other pair. IDs are concatenated as integers.
                var query = "SELECT COUNT(*) FROM kundenkonditionen WHERE KundenID " + (einkauf ? ((ucGeschäftspartner.Geschäftspartner != null) ? (" = " + ucGeschäftspartner.Geschäftspartner.ID.ToString()) : " IS NULL ") : (gpaktuell != null ? " = " + gpaktuell.ID.ToString() : " IS NULL ")) + " AND LieferantID " + (einkauf ? (gpaktuell != null ? " = " + gpaktuell.ID.ToString() : " IS NULL ") : (ucGeschäftspartner.Geschäftspartner != null ? " = " + ucGeschäftspartner.Geschäftspartner.ID.ToString() : " IS NULL "));

                // The single COUNT(*) value is read as the first element of the returned
                // collection. Example: with einkauf, picked customer ID 12 and gpaktuell ID 5,
                // rows with KundenID = 12 AND LieferantID = 5 are counted. With no picked
                // customer, the condition becomes KundenID IS NULL AND LieferantID = 5.
                var result = user.Datenbankverbindung.getSingleColumn_Int32(query);

                // A null or empty result counts as no conflict, so the save goes ahead.
                if (result != null && result.Count > 0 && Convert.ToInt32(result[0]) > 0)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Es darf nur eine Standardkondition und eine Kondition je Kunde und Lieferant existieren."), Sprachtools.Translate("Fehler bei der Validierung"),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // Returning false skips the save, but the close is not cancelled here, so the
                    // dialog still closes without storing anything.
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }

        /// <summary>
        /// Handle the Closing event and save the condition.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult.OK == this.DialogResult)
            {
                if (Validierung())
                {
                    // A new agreement is tied to the current partner on the fixed side. The cast
                    // assumes gpaktuell is a Lieferant when einkauf is set and a Kunden otherwise.
                    if (Kondition == null)
                    {
                        // The object is created only here, so a rejected or cancelled new
                        // agreement leaves Kondition null for the caller.
                        Kondition = new KundenKondition();
                        if (einkauf)
                            Kondition.Lieferant = (Lieferant)gpaktuell;
                        else
                            Kondition.Kunde = (Kunden)gpaktuell;
                    }

                    // The picker side is overwritten on every save. The fixed side is set only for
                    // new agreements, so an existing agreement keeps its stored partner there.
                    if (einkauf)
                    {
                        // An `as` cast: a picked partner of another type is stored as null.
                        Kondition.Kunde = ucGeschäftspartner.Geschäftspartner == null ? null : ucGeschäftspartner.Geschäftspartner as Kunden;
                    }
                    else
                    {
                        Kondition.Lieferant = ucGeschäftspartner.Geschäftspartner == null ? null : ucGeschäftspartner.Geschäftspartner as Lieferant;
                    }

                    // The designer limits both discount boxes to the range -100 to 100, so these
                    // values stay within it. A date is always present because datePreisdatum has
                    // AllowEmpty set to false.
                    Kondition.EKRabatt = tbEKRabatt.Value;
                    Kondition.VKRabatt = tbVKRabatt.Value;
                    Kondition.Preisbasis = tbPreisbasis.Value;
                    Kondition.Preisdatum = datePreisdatum.ZephirValue;
                    // Saving happens only on OK and only after validation passes. Cancel never
                    // touches Kondition.
                    Kondition.Save();
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless designer code assigns a container, so this disposes
            // only what was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call disposes the form itself together with the controls added to it in
            // InitializeComponent.
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lPreisdatum = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.datePreisdatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbVKRabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.lVKRabatt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbEKRabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.lEKRabatt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbPreisbasis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.lPreisbasis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laWährung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lGeschäftspartner = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucGeschäftspartner = new WaWi.Geschäftspartner.GeschäftspartnerPicker();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(323, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(235, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 192);
            this.buttonPanel.Size = new System.Drawing.Size(409, 40);
            // 
            // lPreisdatum
            // 
            this.lPreisdatum.Location = new System.Drawing.Point(12, 142);
            this.lPreisdatum.Name = "lPreisdatum";
            this.lPreisdatum.Size = new System.Drawing.Size(108, 21);
            this.lPreisdatum.TabIndex = 1005;
            this.lPreisdatum.Text = "Preisdatum";
            this.lPreisdatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // datePreisdatum
            // 
            this.datePreisdatum.AllowEmpty = false;
            this.datePreisdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.datePreisdatum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.datePreisdatum.Location = new System.Drawing.Point(166, 142);
            this.datePreisdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.datePreisdatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.datePreisdatum.Name = "datePreisdatum";
            this.datePreisdatum.Size = new System.Drawing.Size(88, 21);
            this.datePreisdatum.TabIndex = 1006;
            this.datePreisdatum.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.datePreisdatum.Uhrzeitmöglich = false;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(272, 110);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(19, 21);
            this.label22.TabIndex = 1009;
            this.label22.Text = "%";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbVKRabatt
            // 
            this.tbVKRabatt.BackColor = System.Drawing.SystemColors.Window;
            this.tbVKRabatt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbVKRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVKRabatt.Format = "N4";
            this.tbVKRabatt.Location = new System.Drawing.Point(166, 110);
            this.tbVKRabatt.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.tbVKRabatt.MinValue = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.tbVKRabatt.Name = "tbVKRabatt";
            this.tbVKRabatt.Size = new System.Drawing.Size(104, 21);
            this.tbVKRabatt.TabIndex = 1008;
            this.toolTip.SetToolTip(this.tbVKRabatt, "Der für diesen Artikel gewährte Rabatt (nur aktiv, wenn der Positionsrabatt für diesen Artikel nicht deaktiviert wurde).");
            this.tbVKRabatt.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // lVKRabatt
            // 
            this.lVKRabatt.Location = new System.Drawing.Point(12, 110);
            this.lVKRabatt.Name = "lVKRabatt";
            this.lVKRabatt.Size = new System.Drawing.Size(110, 21);
            this.lVKRabatt.TabIndex = 1007;
            this.lVKRabatt.Text = "VK-Rabatt";
            this.lVKRabatt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(272, 78);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(19, 21);
            this.zephirLabel1.TabIndex = 1012;
            this.zephirLabel1.Text = "%";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbEKRabatt
            // 
            this.tbEKRabatt.BackColor = System.Drawing.SystemColors.Window;
            this.tbEKRabatt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbEKRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEKRabatt.Format = "N4";
            this.tbEKRabatt.Location = new System.Drawing.Point(166, 78);
            this.tbEKRabatt.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.tbEKRabatt.MinValue = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.tbEKRabatt.Name = "tbEKRabatt";
            this.tbEKRabatt.Size = new System.Drawing.Size(104, 21);
            this.tbEKRabatt.TabIndex = 1011;
            this.toolTip.SetToolTip(this.tbEKRabatt, "Der für diesen Artikel gewährte Rabatt (nur aktiv, wenn der Positionsrabatt für diesen Artikel nicht deaktiviert wurde).");
            this.tbEKRabatt.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // lEKRabatt
            // 
            this.lEKRabatt.Location = new System.Drawing.Point(12, 78);
            this.lEKRabatt.Name = "lEKRabatt";
            this.lEKRabatt.Size = new System.Drawing.Size(110, 21);
            this.lEKRabatt.TabIndex = 1010;
            this.lEKRabatt.Text = "EK-Rabatt";
            this.lEKRabatt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPreisbasis
            // 
            this.tbPreisbasis.BackColor = System.Drawing.SystemColors.Window;
            this.tbPreisbasis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbPreisbasis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPreisbasis.Location = new System.Drawing.Point(166, 46);
            this.tbPreisbasis.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbPreisbasis.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbPreisbasis.Name = "tbPreisbasis";
            this.tbPreisbasis.Size = new System.Drawing.Size(104, 21);
            this.tbPreisbasis.TabIndex = 1015;
            this.tbPreisbasis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // lPreisbasis
            // 
            this.lPreisbasis.Location = new System.Drawing.Point(12, 46);
            this.lPreisbasis.Name = "lPreisbasis";
            this.lPreisbasis.Size = new System.Drawing.Size(112, 21);
            this.lPreisbasis.TabIndex = 1013;
            this.lPreisbasis.Text = "Preisbasis";
            this.lPreisbasis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laWährung
            // 
            this.laWährung.Location = new System.Drawing.Point(271, 49);
            this.laWährung.Name = "laWährung";
            this.laWährung.Size = new System.Drawing.Size(32, 18);
            this.laWährung.TabIndex = 1014;
            this.laWährung.Text = "?";
            this.laWährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lGeschäftspartner
            // 
            this.lGeschäftspartner.Location = new System.Drawing.Point(12, 14);
            this.lGeschäftspartner.Name = "lGeschäftspartner";
            this.lGeschäftspartner.Size = new System.Drawing.Size(119, 21);
            this.lGeschäftspartner.TabIndex = 1016;
            this.lGeschäftspartner.Text = "?";
            this.lGeschäftspartner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucGeschäftspartner
            // 
            this.ucGeschäftspartner.GeschäftspartnerÄnderbar = true;
            this.ucGeschäftspartner.Location = new System.Drawing.Point(166, 13);
            this.ucGeschäftspartner.Name = "ucGeschäftspartner";
            this.ucGeschäftspartner.NummerValidieren = true;
            this.ucGeschäftspartner.Size = new System.Drawing.Size(224, 21);
            this.ucGeschäftspartner.TabIndex = 1017;
            // 
            // KonditionsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(409, 232);
            this.Controls.Add(this.ucGeschäftspartner);
            this.Controls.Add(this.lGeschäftspartner);
            this.Controls.Add(this.tbPreisbasis);
            this.Controls.Add(this.lPreisbasis);
            this.Controls.Add(this.laWährung);
            this.Controls.Add(this.zephirLabel1);
            this.Controls.Add(this.tbEKRabatt);
            this.Controls.Add(this.lEKRabatt);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.tbVKRabatt);
            this.Controls.Add(this.lVKRabatt);
            this.Controls.Add(this.lPreisdatum);
            this.Controls.Add(this.datePreisdatum);
            this.Name = "KonditionsDialog";
            this.Text = "Kondition";
            this.Controls.SetChildIndex(this.datePreisdatum, 0);
            this.Controls.SetChildIndex(this.lPreisdatum, 0);
            this.Controls.SetChildIndex(this.lVKRabatt, 0);
            this.Controls.SetChildIndex(this.tbVKRabatt, 0);
            this.Controls.SetChildIndex(this.label22, 0);
            this.Controls.SetChildIndex(this.lEKRabatt, 0);
            this.Controls.SetChildIndex(this.tbEKRabatt, 0);
            this.Controls.SetChildIndex(this.zephirLabel1, 0);
            this.Controls.SetChildIndex(this.laWährung, 0);
            this.Controls.SetChildIndex(this.lPreisbasis, 0);
            this.Controls.SetChildIndex(this.tbPreisbasis, 0);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.lGeschäftspartner, 0);
            this.Controls.SetChildIndex(this.ucGeschäftspartner, 0);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
