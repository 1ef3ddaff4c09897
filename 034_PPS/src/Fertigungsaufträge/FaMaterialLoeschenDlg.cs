/*
 * Asks the user to confirm deleting one material line of a production order and to choose how
 * stock is handled, which callers read through the three Pflege properties. The two-argument
 * constructor translates every text, builds the caption and then attaches the check box handlers.
 * The parameterless constructor translates only the first message and attaches no check box
 * handler. Each handler detaches all three handlers, clears the two other boxes and reattaches
 * them, so once attached at most one box stays checked. A Paint handler draws a warning icon to
 * the left of the labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Confirmation dialog for deleting one material line of a production order. The three check
	/// boxes behave as mutually exclusive stock-handling options.
	/// </summary>
	public class FaMaterialLoeschenDlg : ZephirDialog
	{
        /// <summary>
        /// Top-left corner of the warning icon in client pixels, shared by every instance; y 38
        /// puts it between the first message at y 29 and the first check box at y 76.
        /// </summary>
        private static int icon_posX = 20;
        private static int icon_posY = 38;

		private System.ComponentModel.IContainer components;
        private ZephirLabel laNachricht;
        private ZephirLabel laNachricht2;
        private ZephirCheckBox cbMaterialpflege;
        private ZephirCheckBox cbLagerpflegeVOLL;
        private ZephirCheckBox cbOhnepflege;


		public FaMaterialLoeschenDlg()
		{
			InitializeComponent();

            #region Abbruch da User nicht benutzt wird
            // With no current user, the constructor stops right after designer setup. The designer
            // texts then stay, and no Paint handler is attached.
            if (User.Current == null)
            return;
            #endregion

            // Only this label is translated here; the second label and the check box texts keep
            // their designer strings.
            this.laNachricht.Text = Sprachtools.Translate("Wollen Sie die markierte Position wirklich löschen?");

            this.Paint += this.FaMaterialLoeschenDlg_Paint;
		}

        /// <summary>
        /// FAP and FAID are used only to build the caption.
        /// </summary>
        public FaMaterialLoeschenDlg(FertigungsauftragPosition FAP, int FAID)
        {
            // Designer setup runs first, so every control exists before the early return below and
            // before the texts are set.
            InitializeComponent();

            #region Abbruch da User nicht benutzt wird
            // With no current user, the exclusivity handlers are never attached either, so several
            // boxes could be checked at once.
            if (User.Current == null)
                return;
            #endregion

            // FAP must not be null, since its type and text are read here. With FAID 12, the
            // caption shows 12 followed by the position type and the position's own text.
            this.Text = Sprachtools.Translate("Fertigungsauftrag {0}, {1} {2} löschen", FAID, FAP.Typ.ToString(), FAP.ToString());
            this.laNachricht.Text = Sprachtools.Translate("Wollen Sie die markierte Position wirklich löschen?");
            this.laNachricht2.Text = Sprachtools.Translate("Bitte wählen Sie die Art der Lagerpflege:");
            this.cbOhnepflege.Text = Sprachtools.Translate("Ohne Lagerpflege (nicht empfohlen)");
            this.cbLagerpflegeVOLL.Text = Sprachtools.Translate("Lagerpflege vollständig");
            this.cbMaterialpflege.Text = Sprachtools.Translate("Lagerpflege gemäß BDE");

            this.Paint += this.FaMaterialLoeschenDlg_Paint;

            // Handlers are attached only after setup, so the designer default (cbMaterialpflege
            // checked) raises no handler.
            this.EnableCheckBoxEventHandler();
        }

        /// <summary>
        /// Unchecking the only checked box leaves all three options false, so callers must handle
        /// the case where nothing is chosen.
        /// </summary>
        public bool PflegeMaterial { get { return this.cbMaterialpflege.Checked; } }
        public bool PflegeOhne { get { return this.cbOhnepflege.Checked; } }
        public bool PflegeVoll { get { return this.cbLagerpflegeVOLL.Checked; } }

        #region Checkbox Eventhandler
        /// <summary>
        /// Attaching twice would run each handler twice per change, which is why every handler
        /// pairs Disable with Enable.
        /// </summary>
        private void EnableCheckBoxEventHandler()
        {
            this.cbOhnepflege.CheckedChanged += this.cbOhnepflege_CheckedChanged;
            this.cbMaterialpflege.CheckedChanged += this.cbMaterialpflege_CheckedChanged;
            this.cbLagerpflegeVOLL.CheckedChanged += this.cbLagerpflegeVOLL_CheckedChanged;
        }

        private void DisableCheckBoxEventHandler()
        {
            this.cbOhnepflege.CheckedChanged -= this.cbOhnepflege_CheckedChanged;
            this.cbMaterialpflege.CheckedChanged -= this.cbMaterialpflege_CheckedChanged;
            this.cbLagerpflegeVOLL.CheckedChanged -= this.cbLagerpflegeVOLL_CheckedChanged;
        }

        private void cbLagerpflegeVOLL_CheckedChanged(object sender, EventArgs e)
        {
            // Detach first, so that clearing the other boxes does not re-enter these handlers and
            // cascade.
            this.DisableCheckBoxEventHandler();

            // This also runs when the box itself is being unchecked, and it still clears the
            // others.
            this.cbMaterialpflege.Checked = false;
            this.cbOhnepflege.Checked = false;

            // Reattaching restores the exclusivity for the next user click.
            this.EnableCheckBoxEventHandler();
        }

        /// <summary>
        /// Same detach, clear and reattach pattern, here keeping only the BDE-based option.
        /// </summary>
        private void cbMaterialpflege_CheckedChanged(object sender, EventArgs e)
        {
            this.DisableCheckBoxEventHandler();

            this.cbOhnepflege.Checked = false;
            this.cbLagerpflegeVOLL.Checked = false;

            this.EnableCheckBoxEventHandler();
        }
        /// <summary>
        /// Same pattern, keeping only the option without stock handling.
        /// </summary>
        private void cbOhnepflege_CheckedChanged(object sender, EventArgs e)
        {
            this.DisableCheckBoxEventHandler();

            this.cbMaterialpflege.Checked = false;
            this.cbLagerpflegeVOLL.Checked = false;

            this.EnableCheckBoxEventHandler();
        }
        #endregion

        /// <summary>
        /// Draws the warning icon in the free area left of the message labels, which start at x 70.
        /// </summary>
        private void FaMaterialLoeschenDlg_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// The icon is created on every paint and disposed by the using block; it is drawn
			// without scaling inside a rectangle the size of the system warning icon.
			using (Icon si = new Icon(SystemIcons.Warning, 45, 45))
				g.DrawIconUnstretched(si, new Rectangle(icon_posX, icon_posY, SystemIcons.Warning.Width, SystemIcons.Warning.Height)); 
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposing is true only for an explicit Dispose call, so the component container is
			// released only then, while the base dialog is disposed in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
            this.laNachricht = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbMaterialpflege = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.laNachricht2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbLagerpflegeVOLL = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbOhnepflege = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(366, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(278, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 151);
            this.buttonPanel.Size = new System.Drawing.Size(452, 40);
            // 
            // laNachricht
            // 
            this.laNachricht.AutoSize = true;
            this.laNachricht.Location = new System.Drawing.Point(70, 29);
            this.laNachricht.Name = "laNachricht";
            this.laNachricht.Size = new System.Drawing.Size(285, 15);
            this.laNachricht.TabIndex = 501;
            this.laNachricht.Text = "Wollen Sie die markierte Position wirklich löschen?";
            this.laNachricht.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbMaterialpflege
            // 
            this.cbMaterialpflege.AutoSize = true;
            this.cbMaterialpflege.Checked = true;
            this.cbMaterialpflege.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMaterialpflege.Location = new System.Drawing.Point(73, 76);
            this.cbMaterialpflege.Name = "cbMaterialpflege";
            this.cbMaterialpflege.Size = new System.Drawing.Size(163, 19);
            this.cbMaterialpflege.TabIndex = 502;
            this.cbMaterialpflege.Text = "Lagerpflege gemäß BDE";
            this.cbMaterialpflege.UseVisualStyleBackColor = true;
            // 
            // laNachricht2
            // 
            this.laNachricht2.AutoSize = true;
            this.laNachricht2.Location = new System.Drawing.Point(70, 48);
            this.laNachricht2.Name = "laNachricht2";
            this.laNachricht2.Size = new System.Drawing.Size(226, 15);
            this.laNachricht2.TabIndex = 503;
            this.laNachricht2.Text = "Bitte wählen Sie die Art der Lagerpflege:";
            this.laNachricht2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbLagerpflegeVOLL
            // 
            this.cbLagerpflegeVOLL.AutoSize = true;
            this.cbLagerpflegeVOLL.Location = new System.Drawing.Point(73, 102);
            this.cbLagerpflegeVOLL.Name = "cbLagerpflegeVOLL";
            this.cbLagerpflegeVOLL.Size = new System.Drawing.Size(154, 19);
            this.cbLagerpflegeVOLL.TabIndex = 504;
            this.cbLagerpflegeVOLL.Text = "Lagerpflege vollständig";
            this.cbLagerpflegeVOLL.UseVisualStyleBackColor = true;
            // 
            // cbOhnepflege
            // 
            this.cbOhnepflege.AutoSize = true;
            this.cbOhnepflege.Location = new System.Drawing.Point(73, 128);
            this.cbOhnepflege.Name = "cbOhnepflege";
            this.cbOhnepflege.Size = new System.Drawing.Size(222, 19);
            this.cbOhnepflege.TabIndex = 505;
            this.cbOhnepflege.Text = "ohne Lagerpflege (nicht empfohlen)";
            this.cbOhnepflege.UseVisualStyleBackColor = true;
            // 
            // FaMaterialLoeschenDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(452, 191);
            this.Controls.Add(this.cbOhnepflege);
            this.Controls.Add(this.cbLagerpflegeVOLL);
            this.Controls.Add(this.laNachricht2);
            this.Controls.Add(this.cbMaterialpflege);
            this.Controls.Add(this.laNachricht);
            this.Name = "FaMaterialLoeschenDlg";
            this.Text = "Fertigungsauftrag Löschen ";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.laNachricht, 0);
            this.Controls.SetChildIndex(this.cbMaterialpflege, 0);
            this.Controls.SetChildIndex(this.laNachricht2, 0);
            this.Controls.SetChildIndex(this.cbLagerpflegeVOLL, 0);
            this.Controls.SetChildIndex(this.cbOhnepflege, 0);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
