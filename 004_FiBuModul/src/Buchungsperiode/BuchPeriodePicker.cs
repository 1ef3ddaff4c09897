/*
 * Lets the user pick an accounting period by typing month and year, or by opening a search dialog,
 * and shows the period number and status in a read-only box. Every assignment goes through the
 * BuchPeriode setter, which refreshes the three boxes and raises AuswahlGeändert. Typing only
 * marks the control as modified. The typed month and year are turned into a period later, when the
 * control validates. The modified flag, the protection flag and the error provider are shared by
 * validation, the setter and the key and button handlers, so a period is rebuilt from text only
 * after the user has edited a focused box.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace FiBuModul.Buchungsperiode
{
    public class BuchPeriodePicker : UserControl, IProtectableControl, IValidatableControl, IContentchangeableControl
    {
        /// <summary>
        /// Set only by the second constructor or the User setter.
        /// </summary>
        private User user = null;
        
        private BuchungPeriode buchPeriode = null;
        
        /// <summary>
        /// Becomes true when the last validation could not build a period, and false after a
        /// successful one; it is public so that callers can read it.
        /// </summary>
        public bool fehler = false;
        /// <summary>
        /// When true, OnValidating does nothing at all, and it does not even raise Validating for
        /// subscribers.
        /// </summary>
        public bool keineValidierung = false;
        private bool isProtected = false;
        /// <summary>
        /// Re-entrancy guard for ValidateAndAcceptChanges.
        /// </summary>
        private bool isValidating = false;
        /// <summary>
        /// Set only by user edits in a focused box; it decides whether validation rebuilds the
        /// period from the text.
        /// </summary>
        private bool modified = false;

        #region Designervariablen

        private IContainer components;
        private IntegerTextBox tbBuchJahr;
        private ZephirTextBox tbPeriodeArt;
        private IntegerTextBox tbBuchMonat;
        protected ZephirSuchButton buSuchen;
        #endregion
        public ErrorProvider error;

        #region Events
        public event EventHandler AuswahlGeändert;

        public event EventHandler ContentChanged;
        #endregion

        #region Konstruktoren
        public BuchPeriodePicker()
        {
            InitializeComponent();

            // Without a current user, the year box gets no error provider host.
            if (User.Current == null) return;

            tbBuchJahr.ErrorProviderHost = this;
        }
        public BuchPeriodePicker(User User)
        {
            InitializeComponent();

            // The parameter shadows the User property; the passed-in value is stored.
            if (User == null) return;

            user = User;
            tbBuchJahr.ErrorProviderHost = this;
        }
        #endregion
        #region Eigenschaften

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public User User
        {
            get
            {
                // Returns the assigned user, or User.Current when none has been set.
                return user ?? User.Current;
            }
            set { user = value; }
        }

        public BuchungPeriode BuchPeriode
        {
            set
            {
                // Clears any earlier validation message before the new period is shown.
                error.SetError(this, "");

                buchPeriode = value;

                if (value != null)
                {
                    // The label is a lock marker plus a prefix chosen in a fixed order. Example: a
                    // locked current period gives the translated "Akt.Periode " followed by
                    // "Gesperrt", while a period that matches no branch shows only
                    // "Abgeschl.Periode ", without the lock marker.
                    String periodeArt = value.Gesperrt ? Sprachtools.Translate("Gesperrt") : "";

                    if (value.PeriodeStatus == BPStatus.Folgeperiode)
                    {
                        periodeArt = Sprachtools.Translate("Folgeperiode ") + periodeArt;
                    }
                    else if (value.PeriodeStatus == BPStatus.Aktuell)
                    {
                        periodeArt = Sprachtools.Translate("Akt.Periode ") + periodeArt;
                    }
                    else if (value.Jahresabschluss == Jahresabschluss.Vorläufig)
                    {
                        periodeArt = Sprachtools.Translate("Vorjahr ") + periodeArt;
                    }
                    else if (value.PeriodeStatus == BPStatus.Vorperiode)
                    {
                        periodeArt = Sprachtools.Translate("Vorperiode ") + periodeArt;
                    }
                    else if (value.PeriodeStatus == BPStatus.LtzMonVorjahr)
                    {
                        periodeArt = Sprachtools.Translate("Ltz.Monat Vorjahr ") + periodeArt;
                    }
                    else
                    {
                        periodeArt = Sprachtools.Translate("Abgeschl.Periode ");
                    }
                    // Writing these values raises TextChanged on both boxes, but that sets
                    // modified only when the box has focus.
                    tbBuchMonat.Value = value.Monat;
                    tbBuchJahr.Value = value.Jahr;
                    tbPeriodeArt.Text = Sprachtools.Translate("{0}/{1}", value.PeriodeNr, periodeArt);
                }
                else
                {
                    // Empty text makes IsEmpty true, and AuswahlGeändert still fires below for a
                    // null period.
                    tbBuchMonat.Text = "";
                    tbBuchJahr.Text = "";
                    tbPeriodeArt.Text = "";
                }

                OnAuswahlGeändert();
            }
            get { return buchPeriode; }
        }

        public bool Protected
        {
            set
            {
                isProtected = value;
                tbBuchMonat.Protected = isProtected;
                tbBuchJahr.Protected = isProtected;
                buSuchen.Protected = isProtected;
                // The status box stays read-only whether or not the picker is protected.
                tbPeriodeArt.Protected = true;
                // A protected picker is skipped when the user tabs through the form.
                this.TabStop = !isProtected;
            }
            get { return isProtected; }
        }

        public int PeriodeID
        {
            get
            {
                // Returns 0 when no period is selected.
                if (buchPeriode != null)
                    return buchPeriode.ID;
                else
                    return 0;
            }
            set
            {
                error.SetError(this, "");

                BuchungPeriode tmp = null;
                // An ID that fails IsValidID clears the selection. A valid ID loads the period
                // with User.Current rather than the User property, and the setter raises
                // AuswahlGeändert in both cases.
                if (value.IsValidID())
                    tmp = new BuchungPeriode(User.Current, value);
                BuchPeriode = tmp;
            }
        }
        #endregion

        #region Methoden
        private bool Suchen()
        {
            if (Protected)
                return false;

            // The dialog is disposed after use, and only OK assigns the chosen period through the
            // setter and returns true.
            using (BuchPeriodeSuchDialog bpDialog = new BuchPeriodeSuchDialog())
            {
                if (bpDialog.ShowDialog(this) == DialogResult.OK)
                {
                    BuchPeriode = bpDialog.AusgewähltePeriode;
                    return true;
                }
                else
                    return false;
            }
        }

        public bool ValidateAndAcceptChanges()
        {
            // A nested call during validation reports success without validating again.
            if (isValidating)
                return true;

            isValidating = true;

            // Runs the same logic as focus-driven validation and returns false if that logic
            // cancelled, for example because the period constructor threw.
            CancelEventArgs e = new CancelEventArgs();
            OnValidating(e);

            isValidating = false;
            return !e.Cancel;
        }

        public bool IsEmpty()
        {
            // Whitespace counts as empty here, while OnValidating treats only exact empty text as
            // no period.
            if (string.IsNullOrWhiteSpace(tbBuchMonat.Text) || string.IsNullOrWhiteSpace(tbBuchJahr.Text))
                return true;

            return false;
        }
        #endregion

        #region Eventhandler
        private void buSuchen_Click(object sender, EventArgs e)
        {
            Suchen();
        }
        protected void OnAuswahlGeändert()
        {
            if (AuswahlGeändert != null)
                AuswahlGeändert(this, new EventArgs());
        }
        protected void OnContentChanged(object sender, EventArgs e)
        {
            // Only edits in a focused box of an unprotected picker count as user changes, but
            // ContentChanged is raised for every text change.
            if (((Control)sender).Focused && !Protected)
                modified = true;

            if (ContentChanged != null)
                ContentChanged(this, new EventArgs());
        }
        #endregion
        #region Events überschreiben
        protected override void OnValidating(CancelEventArgs e)
        {
            if (!keineValidierung)
            {
                // A protected picker neither validates nor raises Validating.
                if (isProtected) return;
                try
                {
                    // Without user edits the current period is kept and only the subscribers are
                    // notified.
                    if (!modified)
                    {
                        base.OnValidating(e);
                        return;
                    }

                    if ((tbBuchMonat.Text == "") || (tbBuchJahr.Text == ""))
                    {
                        // Es ist notwendig im Fall einer fehlerhaften Eingabe ohne Exception-Handling mit null zu arbeiten.
                        BuchPeriode = null;
                    }
                    else
                    {
                        // Es ist notwendig hier BuchPeriode zu schreiben, da sonst eine Listener-Rekursive erzeugt wird.
                        BuchPeriode = new BuchungPeriode(User.Current, tbBuchMonat.Value, tbBuchJahr.Value);
                    }

                    error.SetError(this, "");
                    modified = false;
                    fehler = false;
                }
                catch (Exception)
                {
                    // Cancelling keeps focus in the control, and the message stays until a later
                    // assignment or a successful validation clears it.
                    e.Cancel = true;
                    error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Buchungsperiode ein."));
                    fehler = true;
                }
                base.OnValidating(e);
            }
        }
        #endregion
        #region Tastenbelegungen nachprogrammiert
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only the configured search key is handled here; every other key goes to the base
            // class.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Suche))
            {
                Suchen();
                // The key is handled here unless the picker is protected.
                return !Protected;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generierter Code
        /// <summary>
        /// Both number boxes feed OnContentChanged. The search button does not cause validation, so
        /// clicking it does not first validate half-typed text.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BuchPeriodePicker));
            this.tbBuchJahr = new IntegerTextBox();
            this.tbBuchMonat = new IntegerTextBox();
            this.tbPeriodeArt = new ZephirTextBox();
            this.buSuchen = new ZephirSuchButton();
            this.error = new ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            //
            // tbBuchJahr
            //
            this.tbBuchJahr.BackColor = System.Drawing.SystemColors.Window;
            this.tbBuchJahr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBuchJahr.Location = new Point(24, 0);
            this.tbBuchJahr.MaxLength = 11;
            this.tbBuchJahr.Name = "tbBuchJahr";
            this.tbBuchJahr.Size = new Size(40, 21);
            this.tbBuchJahr.TabIndex = 1;
            this.tbBuchJahr.Value = 2003;
            this.tbBuchJahr.TextChanged += new EventHandler(OnContentChanged);
            //
            // tbBuchMonat
            //
            this.tbBuchMonat.BackColor = System.Drawing.SystemColors.Window;
            this.tbBuchMonat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBuchMonat.Location = new Point(0, 0);
            this.tbBuchMonat.MaxLength = 11;
            this.tbBuchMonat.Name = "tbBuchMonat";
            this.tbBuchMonat.Size = new Size(24, 21);
            this.tbBuchMonat.TabIndex = 0;
            this.tbBuchMonat.Value = 12;
            this.tbBuchMonat.TextChanged += new EventHandler(OnContentChanged);
            //
            // tbPeriodeArt
            //
            this.tbPeriodeArt.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
							| AnchorStyles.Left)
							| AnchorStyles.Right));
            this.tbPeriodeArt.BackColor = System.Drawing.SystemColors.Window;
            this.tbPeriodeArt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPeriodeArt.Location = new Point(83, 0);
            this.tbPeriodeArt.Name = "tbPeriodeArt";
            this.tbPeriodeArt.Size = new Size(189, 21);
            this.tbPeriodeArt.TabIndex = 3;
            this.tbPeriodeArt.TabStop = false;
            //
            // buSuchen
            //
            this.buSuchen.CausesValidation = false;
            this.buSuchen.Location = new Point(64, 0);
            this.buSuchen.Name = "buSuchen";
            this.buSuchen.Size = new Size(19, 22);
            this.buSuchen.TabIndex = 2;
            this.buSuchen.TabStop = false;
            this.buSuchen.Click += new EventHandler(this.buSuchen_Click);
            //
            // error
            //
            this.error.ContainerControl = this;
            //
            // BuchPeriodePicker
            //
            this.Controls.Add(this.buSuchen);
            this.Controls.Add(this.tbPeriodeArt);
            this.Controls.Add(this.tbBuchJahr);
            this.Controls.Add(this.tbBuchMonat);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "BuchPeriodePicker";
            this.Size = new Size(272, 24);
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
