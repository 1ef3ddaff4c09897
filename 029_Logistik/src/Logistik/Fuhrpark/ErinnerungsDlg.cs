/*
 * Dialog for creating or editing a reminder that is due at a date, at a km reading, or at both.
 * The constructor fills the type combo box and, for an existing reminder, copies its fields into
 * the controls; changing the selected type shows only the inputs that type needs. On closing with
 * OK, the inputs are checked against the selected type and written back into the Erinnerung object
 * passed in, so the caller reads the result from that same object rather than from a return value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PersonalModul;
using Logistik.Tools;
using Stammdaten;
using Globalization = WindowsControlLibrary.Globalization;

namespace Logistik.Fuhrpark
{
	public class ErinnerungsDlg : ZephirDialog
	{		
		private ZephirDateTimePicker pickDatum;
		private ZephirComboBox cobErinnerungsArt;
		private ZephirTextBox tbErinnerung;
		private DecimalTextBox tbKmStand;
		private System.Windows.Forms.CheckBox checkAnzeigen;
		private ZephirLabel laDatum;
		private ZephirLabel laKmStand;
		private ZephirLabel laArt;
		private ZephirLabel laErinnerung;

		/// <summary>
		/// Reminder object owned by the caller; OnClosing writes the edited values straight into
		/// it.
		/// </summary>
		private Erinnerung er;
		private System.ComponentModel.IContainer components;

		public ErinnerungsDlg(Erinnerung ER, bool Isnew)
		{
			InitializeComponent();
			if (User.Current == null)
			{
				return;
			}
			er = ER;
			cobErinnerungsArt.Items.AddRange(ErinnerungsArt.GetValues());
			// Setting the index raises SelectedIndexChanged, so the visible fields match the
			// default type before the dialog is shown. Types are used as combo indexes by their
			// ID, here and when editing, so the order returned by GetValues must match the IDs.
			cobErinnerungsArt.SelectedIndex = ErinnerungsArt.KmStand.ID;
			if(!Isnew)
			{
				// Runs after the default selection, so an existing reminder's own type replaces
				// it.
				felderFüllen();
				Text = Globalization.Sprachtools.Translate("Erinnerung Bearbeiten");
			}
			else
			{
				Text = Globalization.Sprachtools.Translate("Erinnerung Hinzufügen");
			}
		}

		private void felderFüllen()
		{
			pickDatum.ZephirValue = er.datum;
			tbKmStand.Value = er.kmStand;		
			cobErinnerungsArt.SelectedIndex = er.art.ID;
			tbErinnerung.Text = er.erinnerung;
			checkAnzeigen.Checked = er.anzeigen;          
		}

		/// <summary>
		/// Index 0 shows only the date, 1 only the km reading, 2 and 3 both; any other index,
		/// including -1 when the selection is cleared, throws.
		/// </summary>
		private void cobErinnerungsArt_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch(cobErinnerungsArt.SelectedIndex)
			{
				case 0:
					laKmStand.Visible = false;
					tbKmStand.Visible = false;
					laDatum.Visible = true;
					pickDatum.Visible = true;
					break;
				case 1:
					laDatum.Visible = false;
					pickDatum.Visible = false;
					laKmStand.Visible = true;
					tbKmStand.Visible = true;
					break;
				case 2:
					// Making every child visible also restores whichever pair an earlier switch to
					// case 0 or 1 had hidden.
					foreach(Control c in Controls)
					{
						c.Visible = true;
					}
					break;
				case 3:
					foreach(Control c in Controls)
					{
						c.Visible = true;
					}
					break;
				default:
					throw new ZephirIllegalOperationException(
						Globalization.Sprachtools.Translate("Combobox hat ungültigen Index"));
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{				
			base.OnClosing (e);
			// Checks apply only to OK; closing any other way leaves the reminder untouched. A
			// failed check sets e.Cancel, which keeps the dialog open for correction.
			if(DialogResult == DialogResult.OK)
			{
				switch(cobErinnerungsArt.SelectedIndex)
				{
					case 0:
						if(pickDatum.ZephirValue != null)
						{
							er.datum = pickDatum.ZephirValue;
							// A date-only reminder keeps no km reading, and the km-only case
							// likewise clears the date.
							er.kmStand = 0;
						}
						else
						{
							MessageBox.Show(this, Globalization.Sprachtools.Translate("Bitte geben Sie ein Datum ein."),
								Globalization.Sprachtools.Translate("Ungültiges Datum"),
								MessageBoxButtons.OK,MessageBoxIcon.Error);	
							e.Cancel = true;
						}
						break;
					case 1:
						// The km field counts as empty when its text is "" or its value is zero,
						// whatever number format the text is shown in.
						if(tbKmStand.Text != "" && tbKmStand.Value != 0)
						{
							er.kmStand = tbKmStand.Value;
							er.datum = null;
						}
						else
						{
							MessageBox.Show(this, Globalization.Sprachtools.Translate("Bitte geben Sie einen Kilometerstand ein."),
								Globalization.Sprachtools.Translate("Ungültiger Kilometerstand"),
								MessageBoxButtons.OK,MessageBoxIcon.Error);
							e.Cancel = true;
						}
						break;
					case 2:
						if(pickDatum.ZephirValue != null && tbKmStand.Text != "" && tbKmStand.Value != 0)
						{
							er.datum = pickDatum.ZephirValue;
							er.kmStand = tbKmStand.Value;
						}
						else
						{
							MessageBox.Show(this, Globalization.Sprachtools.Translate("Bitte geben Sie ein Datum und einen Kilometerstand ein."),
								Globalization.Sprachtools.Translate("Ungültige Eingabe"),
								MessageBoxButtons.OK,MessageBoxIcon.Error);
							e.Cancel = true;
						}
						break;
					case 3:
						if(pickDatum.ZephirValue != null && tbKmStand.Text != "" && tbKmStand.Value != 0)
						{
							er.datum = pickDatum.ZephirValue;
							er.kmStand = tbKmStand.Value;							
						}
						else
						{
							MessageBox.Show(this, Globalization.Sprachtools.Translate("Bitte geben Sie ein Datum und einen Kilometerstand ein."),
								Globalization.Sprachtools.Translate("Ungültige Eingabe"),
								MessageBoxButtons.OK,MessageBoxIcon.Error);
							e.Cancel = true;
						}
						break;
					default:
						MessageBox.Show(this, Globalization.Sprachtools.Translate("Bitte geben Sie eine Erinnerungsart ein."),
							Globalization.Sprachtools.Translate("Ungültige Eingabe"),
							MessageBoxButtons.OK,MessageBoxIcon.Error);
						e.Cancel = true;
						break;
				}
				// These three values are written whenever OK was pressed, even when a check above
				// cancelled the close.
				er.erinnerung = tbErinnerung.Text;

				er.anzeigen = checkAnzeigen.Checked;

				er.art = (ErinnerungsArt)cobErinnerungsArt.SelectedItem;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if(components != null)
					components.Dispose();
			base.Dispose( disposing );
		}
	
		#region Windows Form Designer generated code
		/// <summary>
		/// The reminder text is limited to 100 characters, and the display checkbox starts checked,
		/// so a new reminder is shown unless the user clears it.
		/// </summary>
		private void InitializeComponent()
		{
			this.pickDatum = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.cobErinnerungsArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbErinnerung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbKmStand = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.checkAnzeigen = new System.Windows.Forms.CheckBox();
			this.laDatum = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laKmStand = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laArt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laErinnerung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.SuspendLayout();
			// 
			// pickDatum
			// 
			this.pickDatum.Algorithmus = 0;
			this.pickDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.pickDatum.LeftAllign = false;
			this.pickDatum.Location = new System.Drawing.Point(88, 8);
			this.pickDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.pickDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.pickDatum.Name = "pickDatum";
			this.pickDatum.Protected = false;
			this.pickDatum.Size = new System.Drawing.Size(128, 22);
			this.pickDatum.TabIndex = 200;
			this.pickDatum.TopAllign = false;
			// 
			// cobErinnerungsArt
			// 
			this.cobErinnerungsArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobErinnerungsArt.Location = new System.Drawing.Point(88, 72);
			this.cobErinnerungsArt.Name = "cobErinnerungsArt";
			this.cobErinnerungsArt.Size = new System.Drawing.Size(152, 23);
			this.cobErinnerungsArt.TabIndex = 202;
			this.cobErinnerungsArt.SelectedIndexChanged += new System.EventHandler(this.cobErinnerungsArt_SelectedIndexChanged);
			// 
			// tbErinnerung
			// 
			this.tbErinnerung.AcceptsReturn = true;
			this.tbErinnerung.AcceptsTab = true;
			this.tbErinnerung.Location = new System.Drawing.Point(8, 128);
			this.tbErinnerung.MaxLength = 100;
			this.tbErinnerung.Multiline = true;
			this.tbErinnerung.Name = "tbErinnerung";
			this.tbErinnerung.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbErinnerung.Size = new System.Drawing.Size(232, 96);
			this.tbErinnerung.TabForwardHandling = false;
			this.tbErinnerung.TabIndex = 203;
			// 
			// tbKmStand
			// 
			this.tbKmStand.Location = new System.Drawing.Point(88, 40);
			this.tbKmStand.MaxValue = new decimal(new int[] {
																1316134902,
																2328,
																0,
																65536});
			this.tbKmStand.MinValue = new decimal(new int[] {
																0,
																0,
																0,
																0});
			this.tbKmStand.Name = "tbKmStand";
			this.tbKmStand.Size = new System.Drawing.Size(104, 21);
			this.tbKmStand.TabIndex = 201;
			this.tbKmStand.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.tbKmStand.Value = new decimal(new int[] {
															0,
															0,
															0,
															0});
			// 
			// checkAnzeigen
			// 
			this.checkAnzeigen.Checked = true;
			this.checkAnzeigen.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkAnzeigen.Location = new System.Drawing.Point(8, 232);
			this.checkAnzeigen.Name = "checkAnzeigen";
			this.checkAnzeigen.Size = new System.Drawing.Size(160, 24);
			this.checkAnzeigen.TabIndex = 204;
			this.checkAnzeigen.Text = "Erinnerung anzeigen";
			// 
			// laDatum
			// 
			this.laDatum.Location = new System.Drawing.Point(8, 8);
			this.laDatum.Name = "laDatum";
			this.laDatum.Size = new System.Drawing.Size(48, 23);
			this.laDatum.TabIndex = 1003;
			this.laDatum.Text = "Datum";
			this.laDatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laKmStand
			// 
			this.laKmStand.Location = new System.Drawing.Point(8, 40);
			this.laKmStand.Name = "laKmStand";
			this.laKmStand.Size = new System.Drawing.Size(64, 23);
			this.laKmStand.TabIndex = 1004;
			this.laKmStand.Text = "Km Stand";
			this.laKmStand.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laArt
			// 
			this.laArt.Location = new System.Drawing.Point(8, 72);
			this.laArt.Name = "laArt";
			this.laArt.Size = new System.Drawing.Size(72, 23);
			this.laArt.TabIndex = 1005;
			this.laArt.Text = "Erinnern bei";
			this.laArt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laErinnerung
			// 
			this.laErinnerung.Location = new System.Drawing.Point(8, 104);
			this.laErinnerung.Name = "laErinnerung";
			this.laErinnerung.Size = new System.Drawing.Size(96, 23);
			this.laErinnerung.TabIndex = 1006;
			this.laErinnerung.Text = "Erinnerungstext";
			this.laErinnerung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ErinnerungsDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(250, 303);
			this.Controls.Add(this.laErinnerung);
			this.Controls.Add(this.laArt);
			this.Controls.Add(this.laKmStand);
			this.Controls.Add(this.laDatum);
			this.Controls.Add(this.checkAnzeigen);
			this.Controls.Add(this.tbKmStand);
			this.Controls.Add(this.tbErinnerung);
			this.Controls.Add(this.cobErinnerungsArt);
			this.Controls.Add(this.pickDatum);
			this.Name = "ErinnerungsDlg";
			this.Text = "ErinnerungsDlg";
			this.Controls.SetChildIndex(this.pickDatum, 0);
			this.Controls.SetChildIndex(this.cobErinnerungsArt, 0);
			this.Controls.SetChildIndex(this.tbErinnerung, 0);
			this.Controls.SetChildIndex(this.tbKmStand, 0);
			this.Controls.SetChildIndex(this.checkAnzeigen, 0);
			this.Controls.SetChildIndex(this.laDatum, 0);
			this.Controls.SetChildIndex(this.laKmStand, 0);
			this.Controls.SetChildIndex(this.laArt, 0);
			this.Controls.SetChildIndex(this.laErinnerung, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
