/*
 * Edits the fields of one Angehöriger in a dialog and saves the record when the dialog is
 * confirmed. The constructor fills the status list from the record's database connection, then
 * MaskenLaden copies the record's values into the controls. When OK closes the dialog, OnClosing
 * validates every control, writes the control values back to the record and calls Save. If
 * validation fails, the close is cancelled and the dialog stays open with the user's input. Cancel
 * closes without writing anything back.
 */
namespace PersonalModul
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WindowsControlLibrary.AnschriftControls;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.SpecialControls;

    public class AngehörigeDialog : ZephirBaseDialog
    {
        /// <summary>
        /// The record being edited: it is read by MaskenLaden and written back and saved by
        /// OnClosing.
        /// </summary>
        private Angehöriger angehöriger;
        private Button buAbbrechen;
        private Button buOK;
        private AnschriftsFeld anschriftsFeld;
		private EditableComboBox cobStatus;
        private IContainer components;
        private ZephirLabel label1;
        private ZephirLabel label2;
        private ZephirLabel label3;
        private ZephirLabel label5;
        private ZephirLabel label6;
        private ZephirLabel label7;        
        private ZephirLabel label8;
        private GroupBox AngehörigeGroupBox;
        private ZephirTextBox tbAnmerkungen;
        private ZephirTextBox tbTelefon;
        private ZephirDatePicker ucdateGeburtstag;
        private ZephirTextBox tbNachname;
        private ZephirTextBox tbVorname;
        private EMailTextBox tbEmail;

        public AngehörigeDialog(Angehöriger Angehöriger)
        {
            this.InitializeComponent();

            // Without a current user, the dialog keeps its controls empty and no record is
            // attached.
            if (User.Current == null)
                return;

            this.angehöriger            = Angehöriger;
            this.anschriftsFeld.User    = this.angehöriger.user;
            // This fills the status list before MaskenLaden runs, so the list already holds its
            // entries when the status text is assigned.
            this.cobStatus.SetContent("Angehoerstatus", 
                                      this.angehöriger.dbConn, 
                                      "angehoerstatus", 
                                      "AngehoerStatusID", 
                                      "aStatus");
            this.MaskenLaden();
        }

        private void MaskenLaden()
        {
            this.tbNachname.Text            = this.angehöriger.Nachname;
            this.tbVorname.Text             = this.angehöriger.Vorname;
            this.anschriftsFeld.Anschrift   = this.angehöriger.anschrift;
            this.tbTelefon.Text             = this.angehöriger.Telefon;
            this.tbEmail.Text               = this.angehöriger.Email;
            this.tbAnmerkungen.Text         = this.angehöriger.Anmerkungen;
            this.cobStatus.Text             = this.angehöriger.Status;
            this.tbTelefon.Text             = this.angehöriger.Telefon;
            this.ucdateGeburtstag.ZephirValue = this.angehöriger.Geburtstag;
        }

        private void buAbbrechen_Click(object sender, EventArgs e)
        {
            // Setting Cancel makes OnClosing skip validation and saving. The button's own
            // DialogResult and the form's CancelButton also route Escape here.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void buOK_Click(object sender, EventArgs e)
        {
            // Saving is left to OnClosing rather than done here, so a failed validation can still
            // veto the close.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (this.DialogResult == DialogResult.OK)
            {
                // When any control fails validation, e.Cancel keeps the dialog open and nothing is
                // written to the record.
                if (this.ValidateAllControls(this) == false)
                {
                    e.Cancel = true;
                    return;
                }

                this.angehöriger.Status         = this.cobStatus.Text;
                this.angehöriger.Nachname       = this.tbNachname.Text;
                this.angehöriger.Vorname        = this.tbVorname.Text;
                this.angehöriger.Telefon        = this.tbTelefon.Text;
                this.angehöriger.Email          = this.tbEmail.Text;
                this.angehöriger.Anmerkungen    = this.tbAnmerkungen.Text;
                this.angehöriger.Geburtstag     = this.ucdateGeburtstag.ZephirValue;
                // Save runs only after all values are copied, so the record is persisted with the
                // complete edited state.
                this.angehöriger.Save();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.AngehörigeGroupBox = new GroupBox();
            this.tbEmail = new EMailTextBox();
            this.tbAnmerkungen = new ZephirTextBox();
            this.tbTelefon = new ZephirTextBox();
            this.tbVorname = new ZephirTextBox();
            this.tbNachname = new ZephirTextBox();
            this.cobStatus = new EditableComboBox();
            this.anschriftsFeld = new AnschriftsFeld();
            this.ucdateGeburtstag = new ZephirDatePicker();
            this.label8 = new ZephirLabel();
            this.label7 = new ZephirLabel();
            this.label6 = new ZephirLabel();
            this.label5 = new ZephirLabel();
            this.label3 = new ZephirLabel();
            this.label2 = new ZephirLabel();
            this.label1 = new ZephirLabel();            
            this.buOK = new Button();
            this.buAbbrechen = new Button();
            this.AngehörigeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // AngehörigeGroupBox
            // 
            this.AngehörigeGroupBox.Controls.Add(this.tbEmail);
            this.AngehörigeGroupBox.Controls.Add(this.tbAnmerkungen);
            this.AngehörigeGroupBox.Controls.Add(this.tbTelefon);
            this.AngehörigeGroupBox.Controls.Add(this.tbVorname);
            this.AngehörigeGroupBox.Controls.Add(this.tbNachname);
            this.AngehörigeGroupBox.Controls.Add(this.cobStatus);
            this.AngehörigeGroupBox.Controls.Add(this.anschriftsFeld);
            this.AngehörigeGroupBox.Controls.Add(this.ucdateGeburtstag);
            this.AngehörigeGroupBox.Controls.Add(this.label8);
            this.AngehörigeGroupBox.Controls.Add(this.label7);
            this.AngehörigeGroupBox.Controls.Add(this.label6);
            this.AngehörigeGroupBox.Controls.Add(this.label5);
            this.AngehörigeGroupBox.Controls.Add(this.label3);
            this.AngehörigeGroupBox.Controls.Add(this.label2);
            this.AngehörigeGroupBox.Controls.Add(this.label1);
            this.AngehörigeGroupBox.Dock = DockStyle.Top;
            this.AngehörigeGroupBox.Location = new Point(0, 0);
            this.AngehörigeGroupBox.Name = "AngehörigeGroupBox";
            this.AngehörigeGroupBox.Size = new Size(538, 362);
            this.AngehörigeGroupBox.TabIndex = 0;
            this.AngehörigeGroupBox.TabStop = false;
            this.AngehörigeGroupBox.Text = "Angehörige";
            // 
            // tbEmail
            // 
            this.tbEmail.Location = new Point(360, 198);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new Size(168, 21);
            this.tbEmail.TabIndex = 9;
            // 
            // tbAnmerkungen
            // 
            this.tbAnmerkungen.AcceptsReturn = true;
            this.tbAnmerkungen.AcceptsTab = true;
            this.tbAnmerkungen.BackColor = SystemColors.Window;
            this.tbAnmerkungen.ForeColor = SystemColors.ControlText;
            this.tbAnmerkungen.Location = new Point(96, 232);
            this.tbAnmerkungen.MaxLength = 65000;
            this.tbAnmerkungen.Multiline = true;
            this.tbAnmerkungen.Name = "tbAnmerkungen";
            this.tbAnmerkungen.ScrollBars = ScrollBars.Both;
            this.tbAnmerkungen.Size = new Size(432, 120);
            this.tbAnmerkungen.TabForwardHandling = false;
            this.tbAnmerkungen.TabIndex = 8;
            // 
            // tbTelefon
            // 
            this.tbTelefon.BackColor = SystemColors.Window;
            this.tbTelefon.ForeColor = SystemColors.ControlText;
            this.tbTelefon.Location = new Point(96, 198);
            this.tbTelefon.Name = "tbTelefon";
            this.tbTelefon.Size = new Size(184, 21);
            this.tbTelefon.TabIndex = 5;
            // 
            // tbVorname
            // 
            this.tbVorname.BackColor = SystemColors.Window;
            this.tbVorname.ForeColor = SystemColors.ControlText;
            this.tbVorname.Location = new Point(376, 24);
            this.tbVorname.Name = "tbVorname";
            this.tbVorname.Size = new Size(152, 21);
            this.tbVorname.TabIndex = 1;
            // 
            // tbNachname
            // 
            this.tbNachname.BackColor = SystemColors.Window;
            this.tbNachname.ForeColor = SystemColors.ControlText;
            this.tbNachname.Location = new Point(96, 24);
            this.tbNachname.Name = "tbNachname";
            this.tbNachname.Size = new Size(200, 21);
            this.tbNachname.TabIndex = 0;
            // 
            // cobStatus
            // 
            this.cobStatus.BackColor = SystemColors.Window;
            this.cobStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobStatus.ForeColor = SystemColors.ControlText;
            this.cobStatus.Location = new Point(376, 56);
            this.cobStatus.Name = "cobStatus";
            this.cobStatus.SelectedID = 0;
            this.cobStatus.Size = new Size(152, 23);
            this.cobStatus.Sorted = true;
            this.cobStatus.TabIndex = 3;
            this.cobStatus.ZJsonSupport = true;
            // 
            // anschriftsFeld
            // 
            this.anschriftsFeld.Location = new Point(8, 88);
            this.anschriftsFeld.Name = "anschriftsFeld";
            this.anschriftsFeld.Size = new Size(520, 103);
            this.anschriftsFeld.TabIndex = 4;
            // 
            // ucdateGeburtstag
            // 
            this.ucdateGeburtstag.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.ucdateGeburtstag.Location = new Point(96, 56);
            this.ucdateGeburtstag.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucdateGeburtstag.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.ucdateGeburtstag.Name = "ucdateGeburtstag";
            this.ucdateGeburtstag.Size = new Size(88, 21);
            this.ucdateGeburtstag.TabIndex = 2;
            // 
            // label8
            // 
            this.label8.Location = new Point(8, 233);
            this.label8.Name = "label8";
            this.label8.Size = new Size(85, 20);
            this.label8.TabIndex = 7;
            this.label8.Text = "Anmerkungen";
            this.label8.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new Point(284, 198);
            this.label7.Name = "label7";
            this.label7.Size = new Size(72, 21);
            this.label7.TabIndex = 6;
            this.label7.Text = "E-Mail";
            this.label7.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.Location = new Point(8, 56);
            this.label6.Name = "label6";
            this.label6.Size = new Size(85, 23);
            this.label6.TabIndex = 1;
            this.label6.Text = "Geburtstag";
            this.label6.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new Point(8, 198);
            this.label5.Name = "label5";
            this.label5.Size = new Size(85, 21);
            this.label5.TabIndex = 5;
            this.label5.Text = "Telefon";
            this.label5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new Point(302, 26);
            this.label3.Name = "label3";
            this.label3.Size = new Size(71, 19);
            this.label3.TabIndex = 3;
            this.label3.Text = "Vorname";
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new Point(8, 24);
            this.label2.Name = "label2";
            this.label2.Size = new Size(85, 21);
            this.label2.TabIndex = 2;
            this.label2.Text = "Nachname";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new Point(289, 56);
            this.label1.Name = "label1";
            this.label1.Size = new Size(83, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Status";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // buOK
            // 
            this.buOK.Location = new Point(360, 368);
            this.buOK.Name = "buOK";
            this.buOK.Size = new Size(80, 24);
            this.buOK.TabIndex = 1;
            this.buOK.Text = "OK";
            this.buOK.Click += new EventHandler(this.buOK_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = DialogResult.Cancel;
            this.buAbbrechen.Location = new Point(448, 368);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new Size(80, 24);
            this.buAbbrechen.TabIndex = 2;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new EventHandler(this.buAbbrechen_Click);
            // 
            // AngehörigeDialog
            // 
            this.AutoScaleBaseSize = new Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new Size(538, 402);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.AngehörigeGroupBox);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "AngehörigeDialog";
            this.Text = "Angehörige";
            this.AngehörigeGroupBox.ResumeLayout(false);
            this.AngehörigeGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
