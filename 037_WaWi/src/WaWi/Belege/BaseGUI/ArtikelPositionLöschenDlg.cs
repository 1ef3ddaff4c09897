/*
 * Asks the user to confirm deleting the marked positions and collects two yes/no choices: stock
 * maintenance (Lagerpflege) and keeping the positions in predecessor documents (Rückbuchung). The
 * constructor picks one of two layouts. An empty text gives a compact layout with no text box. Any
 * other text gives a larger, resizable layout with a read-only text box and a copy button. It then
 * adjusts the label, the checkbox visibility and the permission lock. The caller reads Lagerpflege
 * and Rückbuchung after the OK or Cancel button closes the dialog through its DialogResult.
 */
using WindowsControlLibrary;

#pragma warning disable CA1416
namespace WaWi.Belege.BaseGUI
{
    #region using


    using System;
    using System.Drawing;
    using System.Windows.Forms;

    #endregion

    public class ArtikelPositionLöschenDlg : WindowsControlLibrary.Base.ZephirBaseDialog
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        private System.Windows.Forms.Button buOK;
        private System.Windows.Forms.Button buAbbrechen;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbLagerpflege;
        /// <summary>
        /// Reads the checkbox live. Both layouts start it checked, so a caller that never shows it
        /// still gets true.
        /// </summary>
        public bool Lagerpflege { get { return cbLagerpflege.Checked; } }

        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbRückbuchung;
        /// <summary>
        /// Starts checked but hidden. If the constructor leaves it hidden, this still returns true,
        /// because the user cannot untick it.
        /// </summary>
        public bool Rückbuchung { get { return cbRückbuchung.Checked; } }

        /// <summary>
        /// Exists only in the layout built by InitializeComponent. In the compact layout this field
        /// and buKopieren stay null, so nothing may touch them there.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirTextBox textbox;
		private System.Windows.Forms.Button buKopieren;

        /// <summary>
        /// The text argument does two jobs: it selects the layout and becomes the read-only content
        /// of the text box. The three flags only change visibility, position and label wording.
        /// </summary>
        public ArtikelPositionLöschenDlg(bool lagerpflegeAnzeigen, bool rückbuchenAnzeigen, bool singular, string text)
        {
            if (text == "")
            {
                InitializeComponentOhneTextbox();
            }
            else
            {
                InitializeComponent();

                // With neither checkbox shown, the text box grows into the unused checkbox row: 72
                // + 137 + 20 reaches y 229, past the row at y 220. If only Lagerpflege is shown,
                // it moves from x 299 to the left slot that cbRückbuchung would use.
                if (!rückbuchenAnzeigen && !lagerpflegeAnzeigen)
                {
                    textbox.Size = new System.Drawing.Size(this.textbox.Size.Width, this.textbox.Size.Height + 20);
                }
                else if (!rückbuchenAnzeigen)
                    cbLagerpflege.Location = new Point(16, 220);

                textbox.Text = text;
            }

            // Replaces the plural question, so it must run before the lines below append to
            // label1.Text; run later, it would wipe their notices.
            if (singular == true)
                label1.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Möchten sie die markierte Position wirklich löschen?");

            // Appends one line per condition, so with both conditions true the label has three
            // lines of text.
            if (text != "")
                label1.Text += WindowsControlLibrary.Globalization.Sprachtools.Translate("\r\nNachfolgende Bezüge zu Fertigungsaufträgen gehen dabei verloren.");
            if (lagerpflegeAnzeigen)
                label1.Text += WindowsControlLibrary.Globalization.Sprachtools.Translate("\r\nEntfernen Sie das Häkchen aus dem Feld 'Lagerpflege', wenn der Lagerbestand nicht wieder zurückgesetzt werden soll.");

            cbRückbuchung.Visible = rückbuchenAnzeigen;
            cbLagerpflege.Visible = lagerpflegeAnzeigen;

            // The user needs ReadWrite or Update rights under role key "1A"; without them, protect
            // is true.
            var protect = !WindowsControlLibrary.Benutzerverwaltung.User.Current.RolePermission("1A", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.ReadWrite | WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Update);

            // Sets cbLagerpflege's Protected flag to protect; the tooltip below is added only when
            // it is true.
            cbLagerpflege.Protected = protect;
            if (protect == true)
            {
                // Joins the permission message for read-only access with the role path and the
                // rights needed.
                toolTip.SetToolTip(cbLagerpflege, WindowsControlLibrary.Benutzerverwaltung.RollenRechte_Msg.Message(WindowsControlLibrary.Benutzerverwaltung.RollenRechte_Msg.Msg.Roll_Read)
                    + "\r\rRolle: WaWi / Lager / erweiterte Lagerpflege\rRechte: LSNX");
            }
        }

        /// <summary>
        /// Builds the compact 410 x 151 layout, with the Rückbuchung checkbox at y 88 above
        /// Lagerpflege at y 112.
        /// </summary>
        private void InitializeComponentOhneTextbox()
        {
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.cbLagerpflege = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbRückbuchung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.SuspendLayout();
            //
            // buOK
            //
            this.buOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            // The DialogResult values on the two buttons close the modal dialog and report the
            // choice; no click handlers are needed.
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(240, 120);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(75, 23);
            this.buOK.TabIndex = 0;
            this.buOK.Text = "OK";
            //
            // buAbbrechen
            //
            this.buAbbrechen.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(328, 120);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.buAbbrechen.TabIndex = 0;
            this.buAbbrechen.Text = "Abbrechen";
            //
            // cbLagerpflege
            //
            this.cbLagerpflege.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.cbLagerpflege.Checked = true;
            this.cbLagerpflege.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbLagerpflege.Location = new System.Drawing.Point(16, 112);
            this.cbLagerpflege.Name = "cbLagerpflege";
            this.cbLagerpflege.Size = new System.Drawing.Size(94, 21);
            this.cbLagerpflege.TabIndex = 1;
            this.cbLagerpflege.Text = "Lagerpflege";
            //
            // label1
            //
            this.label1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(16, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(392, 56);
            this.label1.TabIndex = 2;
            this.label1.Text = "Möchten Sie die markierten Positionen wirklich löschen?";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cbRückbuchung
            //
            this.cbRückbuchung.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.cbRückbuchung.Checked = true;
            this.cbRückbuchung.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRückbuchung.Location = new System.Drawing.Point(16, 88);
            this.cbRückbuchung.Name = "cbRückbuchung";
            this.cbRückbuchung.Size = new System.Drawing.Size(268, 21);
            this.cbRückbuchung.TabIndex = 1;
            this.cbRückbuchung.Text = "Positionen in Vorgängerbelegen beibehalten";
            this.cbRückbuchung.Visible = false;
            //
            // ArtikelPositionLöschenDlg
            //
            this.AcceptButton = this.buOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(410, 151);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbLagerpflege);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.cbRückbuchung);
            this.Name = "ArtikelPositionLöschenDlg";
            this.Text = "Positionen löschen";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Passing true as the second argument keeps the copied text on the clipboard after the
        /// application exits.
        /// </summary>
        private void buKopieren_Click(object sender, System.EventArgs e)
        {
			Clipboard.SetDataObject(textbox.Text, true);
        }

		/// <summary>
		/// Frees the designer container if one was created, then lets the base dialog release its
		/// own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the 469 x 283 resizable layout. The text box is anchored on all four sides, so it
        /// takes up any growth between the minimum size of 472 x 263 and the maximum of 1000 x 750.
        /// </summary>
        private void InitializeComponent()
        {
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.cbLagerpflege = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbRückbuchung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.textbox = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.buKopieren = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // buOK
            //
            this.buOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(299, 252);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(75, 23);
            this.buOK.TabIndex = 0;
            this.buOK.Text = "OK";
            //
            // buAbbrechen
            //
            this.buAbbrechen.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(380, 252);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.buAbbrechen.TabIndex = 1;
            this.buAbbrechen.Text = "Abbrechen";
            //
            // cbLagerpflege
            //
            this.cbLagerpflege.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.cbLagerpflege.Checked = true;
            this.cbLagerpflege.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbLagerpflege.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cbLagerpflege.Location = new System.Drawing.Point(299, 220);
            this.cbLagerpflege.Name = "cbLagerpflege";
            this.cbLagerpflege.Size = new System.Drawing.Size(94, 21);
            this.cbLagerpflege.TabIndex = 6;
            this.cbLagerpflege.Text = "Lagerpflege";
            //
            // label1
            //
            this.label1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(13, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(444, 64);
            this.label1.TabIndex = 2;
            this.label1.Text = "Möchten sie die markierten Positionen wirklich löschen?";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cbRückbuchung
            //
            this.cbRückbuchung.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.cbRückbuchung.Checked = true;
            this.cbRückbuchung.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRückbuchung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cbRückbuchung.Location = new System.Drawing.Point(16, 220);
            this.cbRückbuchung.Name = "cbRückbuchung";
            this.cbRückbuchung.Size = new System.Drawing.Size(272, 21);
            this.cbRückbuchung.TabIndex = 4;
            this.cbRückbuchung.Text = "Positionen in Vorgängerbelegen beibehalten";
            this.cbRückbuchung.Visible = false;
            //
            // textbox
            //
            this.textbox.AcceptsReturn = true;
            this.textbox.AcceptsTab = true;
            this.textbox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right))));
            this.textbox.BackColor = System.Drawing.Color.Beige;
            this.textbox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textbox.Location = new System.Drawing.Point(16, 72);
            this.textbox.MaxLength = 65000;
            this.textbox.Multiline = true;
            this.textbox.Name = "textbox";
            this.textbox.Protected = true;
            this.textbox.ReadOnly = true;
            this.textbox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textbox.Size = new System.Drawing.Size(437, 137);
            this.textbox.TabForwardHandling = false;
            this.textbox.TabIndex = 2;
            this.textbox.TabStop = false;
            //
            // buKopieren
            //
            this.buKopieren.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buKopieren.Location = new System.Drawing.Point(16, 252);
            this.buKopieren.Name = "buKopieren";
            this.buKopieren.Size = new System.Drawing.Size(200, 23);
            this.buKopieren.TabIndex = 7;
            this.buKopieren.Text = "in Zwischenablage kopieren";
            this.buKopieren.Click += new System.EventHandler(this.buKopieren_Click);
            //
            // ArtikelPositionLöschenDlg
            //
            this.AcceptButton = this.buOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(469, 283);
            this.Controls.Add(this.buKopieren);
            this.Controls.Add(this.textbox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbLagerpflege);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.cbRückbuchung);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximumSize = new System.Drawing.Size(1000, 750);
            this.MinimumSize = new System.Drawing.Size(472, 263);
            this.Name = "ArtikelPositionLöschenDlg";
            this.Text = "Positionen löschen";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
