/*
 * Extends the shared advanced-settings dialog with one checkbox, cbJoins, whose checked state
 * FilterSpeichern reads and writes.
 */
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Fertigungsaufträge
{
	public class FertigungsauftragErwEinstDlg : WindowsControlLibrary.Base.FormErweiterteEinstellungenDialog
	{
		#region Designer-Felder

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.CheckBox cbJoins;

		#endregion

		#region Konstruktor

		public FertigungsauftragErwEinstDlg()
		{
			InitializeComponent();

			// Without a current user the translated tooltip for cbJoins is not set, and the
			// constructor ends here.
			if (User.Current == null)
				return;

			toolTip.SetToolTip(cbJoins, 
				Sprachtools.Translate("gesetzte Werte in Suchfeldern werden gespeichert"));
		}

		#endregion Konstruktor

		#region Properties

		public bool FilterSpeichern
		{
			get => cbJoins.Checked;
			set => cbJoins.Checked = value;
		}

		#endregion Properties

		#region Dispose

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

		#endregion Dispose

		/// <summary>
		/// Each SetChildIndex(…, 0) call moves its control to the front, so cbJoins, set last, ends
		/// on top; the group box grows to height 100 to fit the checkbox placed at y 68.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbJoins = new System.Windows.Forms.CheckBox();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox
			// 
			this.groupBox.Controls.Add(this.cbJoins);
			this.groupBox.Size = new System.Drawing.Size(218, 100);
			this.groupBox.Controls.SetChildIndex(this.cbAutomatischeSuche, 0);
			this.groupBox.Controls.SetChildIndex(this.cbSucheBeimStart, 0);
			this.groupBox.Controls.SetChildIndex(this.cbJoins, 0);
			// 
			// toolTip.
			// 
			this.toolTip.SetToolTip(this.cbSucheBeimStart, "sucht beim Öffnen des Fensters nach Datensätzen");
			this.toolTip.SetToolTip(this.cbAutomatischeSuche, "automatische Suche bei Eingabe eines Suchbegriffs");
			// 
			// cbJoins
			// 
			this.cbJoins.AutoSize = true;
			this.cbJoins.Location = new System.Drawing.Point(12, 68);
			this.cbJoins.Name = "cbJoins";
			this.cbJoins.Size = new System.Drawing.Size(135, 19);
			this.cbJoins.TabIndex = 14;
			this.cbJoins.Text = "Suchfilter speichern";
			this.cbJoins.UseVisualStyleBackColor = true;
			// 
			// FertigungsauftragErwEinstDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(224, 140);
			this.Name = "FertigungsauftragErwEinstDlg";
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
