/*
 * A confirmation dialog for deleting a document, closed with OK or Cancel, whose Lagerpflege
 * property reports whether stock should be adjusted. The constructor taking a flag either locks
 * the stock checkbox when the role permission is missing or hides the checkbox and shortens the
 * prompt. The parameterless constructor refuses to run once a current user exists.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using System;

namespace WaWi.Belege.BaseGUI
{
	public class BelegLöschenDlg : ZephirBaseDialog
	{
        private Button buOK;
        private System.Windows.Forms.Button buAbbrechen;
        private ZephirCheckBox cbLagerpflege;
        private ZephirLabel label1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Lagerbestand entsprechend anpassen?
        /// </summary>
		public bool Lagerpflege { get { return cbLagerpflege.Checked; } }

        public BelegLöschenDlg()
		{
			InitializeComponent();
			// Throws whenever a user is set, so this constructor only completes where no user is
			// present, as in the designer.
			if (User.Current != null)
			{
				throw new ApplicationException("Ctor nur für den Designer verwenden.");
			}
		}

		public BelegLöschenDlg(bool LagerpflegeCheckbox)
		{
			InitializeComponent();
			
			if ( LagerpflegeCheckbox )
			{
				// Gesperrt is true unless the user has role "1A" with the requested invoke, read,
				// write and create access; without it the checkbox is protected and a tooltip
				// shows the missing rights.
				var Gesperrt = !User.Current.RolePermission("1A", RoleAccess.invoke | RoleAccess.lesezugriff | RoleAccess.schreibzugriff | RoleAccess.neuanlage);
				cbLagerpflege.Protected = Gesperrt;
				if ( Gesperrt )
					toolTip.SetToolTip(cbLagerpflege, RollenRechte_Msg.Message(RollenRechte_Msg.Msg.NichtAusreichendeRechte) + "\r"
												+ "\rRolle: WaWi / Lager / erweiterte Lagerpflege"
												+ "\rRechte: " + "L"   
												+             "S"   
												+             "N"   
												+             "X"); 
			}
			else
			{	// außerplanmäßige Benutzung
				// The default prompt tells the user to untick 'Lagerpflege', which makes no sense
				// once the checkbox is hidden, so the text is replaced.
				label1.Text = Sprachtools.Translate("Möchten sie den markierten Beleg wirklich löschen?");
				// Hiding leaves Checked at the true set in InitializeComponent, so Lagerpflege
				// still returns true in this case.
				cbLagerpflege.Visible = false;
			}
		}

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.buOK = new Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.cbLagerpflege = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.SuspendLayout();
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.DialogResult = DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(184, 96);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(75, 23);
            this.buOK.TabIndex = 0;
            this.buOK.Text = "OK";
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buAbbrechen.DialogResult = DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(272, 96);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.buAbbrechen.TabIndex = 0;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // cbLagerpflege
            // 
            this.cbLagerpflege.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbLagerpflege.Checked = true;
            this.cbLagerpflege.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbLagerpflege.Location = new System.Drawing.Point(16, 96);
            this.cbLagerpflege.Name = "cbLagerpflege";
            this.cbLagerpflege.Size = new System.Drawing.Size(98, 21);
            this.cbLagerpflege.TabIndex = 1;
            this.cbLagerpflege.Text = "Lagerpflege";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(16, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(328, 72);
            this.label1.TabIndex = 2;
            this.label1.Text = "Möchten Sie den markierten Beleg wirklich löschen? Entfernen Sie das Häkchen aus" +
                " dem Feld \'Lagerpflege\', wenn der Lagerbestand nicht wieder zurückgesetzt werden " +
                "soll.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BelegLöschenDlg
            // 
            this.AcceptButton = this.buOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(354, 127);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbLagerpflege);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.buAbbrechen);
            this.Name = "BelegLöschenDlg";
            this.Text = "Beleg löschen";
            this.ResumeLayout(false);

        }
        #endregion
#endregion
	}
}
