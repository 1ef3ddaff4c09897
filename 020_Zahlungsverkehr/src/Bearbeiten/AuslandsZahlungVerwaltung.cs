/*
 * Extends the payment editing dialog with a group box for a second bank connection and a currency,
 * which the two read-only properties expose. The constructor builds the extra controls, fills the
 * picker with the current user's client bank connections, loads the currency list and moves the OK
 * and Cancel buttons down by the group's height. Change handlers are hooked into that group and
 * all its nested controls, and they set a shared flag. When the dialog closes with OK, that flag
 * decides whether Speichern runs, and a failed save keeps the dialog open.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;

namespace Zahlungsverkehr.Bearbeiten
{
	public class AuslandsZahlungVerwaltung : Zahlungsverkehr.Bearbeiten.ZahlungVerwaltung
	{
        /// <summary>
        /// Supplies the Mandant whose bank connections fill the picker and which is saved whenever
        /// the picker selection changes.
        /// </summary>
        User user;
        /// <summary>
        /// Set only by changes inside gbBankverbindung2 and read in OnClosing to decide whether to
        /// save.
        /// </summary>
        bool modified = false;

        private System.ComponentModel.IContainer components=null;

        public AuslandsZahlungVerwaltung()
			: base()
		{
        }

        public AuslandsZahlungVerwaltung(User User,
            FiBuModul.Base.ZahlungsArt ZahlungsArt, int Anzahl, decimal Betrag,
            WährungsModul.Währung Währung)
            : base(User, ZahlungsArt, Anzahl, Betrag, Währung)
        {
            // Must run first, because every following line uses controls created here.
            InitializeComponent();

            this.user = User;

            // Without a current user, the dialog keeps its designer defaults: no currency list, no
            // change tracking and no moved buttons.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;

            this.ucBankverbindung2.BezeichnungVisible = false;

            // The filter argument keeps the currency with WaehrungID 0 out of the list.
            this.cobWährung2.Laden("aKuerzel", "WaehrungID", "Waehrung", "WaehrungID<>0", false);

            // Buttons nach unten Schieben
            this.buOK.Location = new Point(this.buOK.Location.X,
                this.buOK.Location.Y + this.gbBankverbindung2.Height);
            // With the designer height of 183, a button at Y=400 ends up at Y=583, below the added
            // group.
            this.buAbbrechen.Location = new Point(this.buAbbrechen.Location.X,
                this.buAbbrechen.Location.Y + this.gbBankverbindung2.Height);

            this.ChangedHandlerInstallieren(this.gbBankverbindung2);
            this.ucBankverbindung2.Bankverbindungen = this.user.Mandant.Bankverbindungen;
            this.ucBankverbindung2.Mandantenverbindung = true;
            this.cobWährung2.SelectedID = 0;
        }

        public WindowsControlLibrary.BankenControls.KontenControls.Bankverbindung BankverbindungEntgelt
        {
            get
            {
                return this.ucBankverbindung2.Bankverbindung;
            }
        }

        public string Währung_A //Entgelte
        {
            get
            {
                return this.cobWährung2.Text;
            }
        }
        
        /// <summary>
        /// Attaches the change handler to the control itself, chosen by its type, then recurses
        /// into every child, so containers at any depth are covered. A ComboBox gets four events,
        /// so one selection may fire the handler several times, which only sets the flag again.
        /// </summary>
        private void ChangedHandlerInstallieren(Control Container)
        {
            WindowsControlLibrary.IContentchangeableControl icc =
                Container as WindowsControlLibrary.IContentchangeableControl;

            if (icc != null)
            {
                icc.ContentChanged += new EventHandler(IrgendEtwasWurdeVerändert);
            }
            if (Container is TextBox)
            {
                ((TextBox)Container).TextChanged += new EventHandler(IrgendEtwasWurdeVerändert);
            }
            if (Container is WindowsControlLibrary.SpecialControls.DecimalTextBox)
            {
                ((WindowsControlLibrary.SpecialControls.DecimalTextBox)Container).TextChanged +=
                    new EventHandler(IrgendEtwasWurdeVerändert);
            }
            if (Container is WindowsControlLibrary.SpecialControls.IntegerTextBox)
            {
                ((WindowsControlLibrary.SpecialControls.IntegerTextBox)Container).TextChanged +=
                    new EventHandler(IrgendEtwasWurdeVerändert);
            }
            if (Container is ComboBox)
            {
                ((ComboBox)Container).TextChanged += new EventHandler(IrgendEtwasWurdeVerändert);
                ((ComboBox)Container).SelectedIndexChanged += new EventHandler(IrgendEtwasWurdeVerändert);
                ((ComboBox)Container).SelectedValueChanged += new EventHandler(IrgendEtwasWurdeVerändert);
                ((ComboBox)Container).SelectionChangeCommitted += new EventHandler(IrgendEtwasWurdeVerändert);
            }

            foreach (Control ctrl in Container.Controls)
                this.ChangedHandlerInstallieren(ctrl);
        }

        private void IrgendEtwasWurdeVerändert(object sender, EventArgs e)
        {
            this.modified = true;
        }

        /// <summary>
        /// Saves only when closing with OK and something changed. Other dialog results close
        /// without saving. If Speichern returns false, e.Cancel keeps the form open and
        /// base.OnClosing is skipped.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                if (this.modified)
                    if ( ! this.Speichern())
                    {
                        e.Cancel = true;
                        return;
                    }
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Persists the client on every picker selection change, whether or not the dialog is later
        /// confirmed.
        /// </summary>
        private void ucBankverbindung_AuswahlGeändert(object sender, EventArgs e)
        {
            this.user.Mandant.Save();
        }

        #region Vom Windows Form-Designer generierter Code
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.cobWährung2 = new WindowsControlLibrary.FenvitoComboBox();
            this.label12 = new WindowsControlLibrary.FenvitoLabel();
            this.ucBankverbindung2 = new WindowsControlLibrary.BankenControls.KontenControls.BankverbindungPicker1();
            this.label9 = new WindowsControlLibrary.FenvitoLabel();
            this.label10 = new WindowsControlLibrary.FenvitoLabel();
            this.gbBankverbindung2 = new System.Windows.Forms.GroupBox();
            this.gbZahlungsart.SuspendLayout();
            this.gbBank.SuspendLayout();
            this.gbBankverbindung2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbZahlungsart
            // 
            this.gbZahlungsart.Size = new System.Drawing.Size(533, 96);
            // 
            // gbBank
            // 
            this.gbBank.Size = new System.Drawing.Size(533, 212);
            // 
            // cobWährung2
            // 
            this.cobWährung2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobWährung2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.cobWährung2.ItemHeight = 15;
            this.cobWährung2.Location = new System.Drawing.Point(127, 153);
            this.cobWährung2.Name = "cobWährung2";
            this.cobWährung2.Size = new System.Drawing.Size(88, 23);
            this.cobWährung2.Sorted = true;
            this.cobWährung2.TabIndex = 50;
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.label12.Location = new System.Drawing.Point(8, 153);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(56, 23);
            this.label12.TabIndex = 51;
            this.label12.Text = "Währung";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBankverbindung2
            // 
            this.ucBankverbindung2.Bankverbindung = null;
            this.ucBankverbindung2.BankverbindungID = -1;
            this.ucBankverbindung2.Location = new System.Drawing.Point(128, 24);
            this.ucBankverbindung2.Name = "ucBankverbindung2";
            this.ucBankverbindung2.Size = new System.Drawing.Size(394, 123);
            this.ucBankverbindung2.TabIndex = 6;
            this.ucBankverbindung2.AuswahlGeändert += new System.EventHandler(this.ucBankverbindung_AuswahlGeändert);
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.label9.Location = new System.Drawing.Point(8, 48);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(100, 21);
            this.label9.TabIndex = 5;
            this.label9.Text = "BLZ";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.label10.Location = new System.Drawing.Point(8, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 21);
            this.label10.TabIndex = 3;
            this.label10.Text = "Bankverbindung";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbBankverbindung2
            // 
            this.gbBankverbindung2.BackColor = System.Drawing.SystemColors.Control;
            this.gbBankverbindung2.Controls.Add(this.cobWährung2);
            this.gbBankverbindung2.Controls.Add(this.label12);
            this.gbBankverbindung2.Controls.Add(this.ucBankverbindung2);
            this.gbBankverbindung2.Controls.Add(this.label9);
            this.gbBankverbindung2.Controls.Add(this.label10);
            this.gbBankverbindung2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.gbBankverbindung2.Location = new System.Drawing.Point(0, 314);
            this.gbBankverbindung2.Name = "gbBankverbindung2";
            this.gbBankverbindung2.Size = new System.Drawing.Size(528, 183);
            this.gbBankverbindung2.TabIndex = 4;
            this.gbBankverbindung2.TabStop = false;
            this.gbBankverbindung2.Text = "Mit Entgelten und Auslagen zu belastendes Konto, falls abweichend";
            this.gbBankverbindung2.Controls.SetChildIndex(this.label10, 0);
            this.gbBankverbindung2.Controls.SetChildIndex(this.label9, 0);
            this.gbBankverbindung2.Controls.SetChildIndex(this.ucBankverbindung2, 0);
            this.gbBankverbindung2.Controls.SetChildIndex(this.label12, 0);
            this.gbBankverbindung2.Controls.SetChildIndex(this.cobWährung2, 0);
            // 
            // AuslandsZahlungVerwaltung
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(533, 495);
            this.Controls.Add(this.gbBankverbindung2);
            this.Name = "AuslandsZahlungVerwaltung";
            this.Controls.SetChildIndex(this.gbZahlungsart, 0);
            this.Controls.SetChildIndex(this.gbBank, 0);
            this.Controls.SetChildIndex(this.gbBankverbindung2, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.gbZahlungsart.ResumeLayout(false);
            this.gbZahlungsart.PerformLayout();
            this.gbBank.ResumeLayout(false);
            this.gbBank.PerformLayout();
            this.gbBankverbindung2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private WindowsControlLibrary.BankenControls.KontenControls.BankverbindungPicker1 ucBankverbindung2;
        private WindowsControlLibrary.FenvitoComboBox cobWährung2;
        private WindowsControlLibrary.FenvitoLabel label12;
        private WindowsControlLibrary.FenvitoLabel label9;
        private WindowsControlLibrary.FenvitoLabel label10;
        private System.Windows.Forms.GroupBox gbBankverbindung2;
    }
}
