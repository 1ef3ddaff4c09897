/*
 * Small modal dialog where the user picks a snooze period from the ErinnerungZeitraum values in a
 * drop-down list, which Wiedererinnern then returns as a TimeSpan.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;


namespace PIMModul.Nachrichten
{
	/// <summary>
	/// Zusammenfassung für SpäterErinnernDialog.
	/// </summary>
	public class SpäterErinnernDialog : ZephirDialog
	{
		private IContainer components;

		private ZephirLabel	label1;
		private ZephirComboBox cobZeitraum;

		public SpäterErinnernDialog()
		{
			InitializeComponent();

			cobZeitraum.Items.AddRange(ErinnerungZeitraum.GetValues());
			// Preselecting the first entry means SelectedItem is set even if the user never opens
			// the list. DropDownList style keeps the choice among the listed values.
			cobZeitraum.SelectedIndex = 0;

			// Pressing Enter confirms through the inherited OkButton.
			AcceptButton = OkButton;

		}

		public TimeSpan Wiedererinnern{ get{ return (cobZeitraum.SelectedItem as ErinnerungZeitraum).TimeSpan; } }

		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobZeitraum = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 25);
			this.label1.TabIndex = 0;
			this.label1.Text = "Wieder erinnern in:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobZeitraum
			// 
			this.cobZeitraum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cobZeitraum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobZeitraum.Location = new System.Drawing.Point(136, 16);
			this.cobZeitraum.Name = "cobZeitraum";
			this.cobZeitraum.Size = new System.Drawing.Size(136, 23);
			this.cobZeitraum.TabIndex = 1;
			// 
			// SpäterErinnernDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(282, 103);
			this.Controls.Add(this.cobZeitraum);
			this.Controls.Add(this.label1);
			this.Name = "SpäterErinnernDialog";
			this.Text = "Erinnerung";
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.cobZeitraum, 0);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
