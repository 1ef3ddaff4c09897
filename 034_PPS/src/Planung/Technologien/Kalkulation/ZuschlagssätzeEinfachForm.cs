/*
 * A dialog that edits one overhead rate. The constructor takes the Zuschlagssatz stored in the Tag
 * of the given ListViewItem and shows its Satz in a decimal box. OnClosing writes the edited value
 * back into that same object only when the dialog closes with OK, so any other result leaves the
 * object unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// ZuschlagssätzeEinfachForm.
	/// </summary>
	public class ZuschlagssätzeEinfachForm : FenvitoDialog
	{
		private System.Windows.Forms.GroupBox gbZuschlagssätze;
		private FenvitoLabel laMaterial;
		private System.ComponentModel.Container components=null;
		internal DecimalTextBox dtbMaterial;
		private PPS.Planung.Technologien.Kalkulation2.Zuschlagssatz zuschlagssatz;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public ZuschlagssätzeEinfachForm(ListViewItem lvi)
		{
			// The Tag must hold a Kalkulation2.Zuschlagssatz; any other type makes this cast throw
			// InvalidCastException.
			zuschlagssatz=(PPS.Planung.Technologien.Kalkulation2.Zuschlagssatz)lvi.Tag;
			InitializeComponent();
			// This must follow InitializeComponent, which creates dtbMaterial and sets its Value
			// to 0.
			dtbMaterial.Value=zuschlagssatz.Satz;
		}

		// Hier werden die aktuellen ZS-Werte ins Object zurückgeschrieben.
		private void updateKalkSatz()
		{
			zuschlagssatz.Satz=dtbMaterial.Value;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if (DialogResult==DialogResult.OK)
			{
				updateKalkSatz();
			}
			base.OnClosing (e);
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.laMaterial = new WindowsControlLibrary.FenvitoLabel();
			this.dtbMaterial = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.gbZuschlagssätze = new System.Windows.Forms.GroupBox();
			this.gbZuschlagssätze.SuspendLayout();
			this.SuspendLayout();
			// 
			// laMaterial
			// 
			this.laMaterial.Location = new System.Drawing.Point(24, 32);
			this.laMaterial.Name = "laMaterial";
			this.laMaterial.Size = new System.Drawing.Size(189, 14);
			this.laMaterial.TabIndex = 0;
			this.laMaterial.Text = "Gemeinkostenzuschlagssatz (%)";
			// 
			// dtbMaterial
			// 
			this.dtbMaterial.BackColor = System.Drawing.SystemColors.Window;
			this.dtbMaterial.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbMaterial.Format = "n2";
			this.dtbMaterial.Location = new System.Drawing.Point(224, 32);
			this.dtbMaterial.MaxLength = 19;
			this.dtbMaterial.MaxValue = new decimal(new int[] {1316134902,
																  2328,
																  0,
																  65536});
			this.dtbMaterial.MinValue = new decimal(new int[] {1316134902,
																  2328,
																  0,
																  -2147418112});
			this.dtbMaterial.Name = "dtbMaterial";
			this.dtbMaterial.Size = new System.Drawing.Size(88, 21);
			this.dtbMaterial.TabIndex = 4;
			this.dtbMaterial.Text = "0,00";
			this.dtbMaterial.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.dtbMaterial.Value = new decimal(new int[] {
															   0,
															   0,
															   0,
															   0});
			// 
			// gbZuschlagssätze
			// 
			this.gbZuschlagssätze.Controls.Add(this.dtbMaterial);
			this.gbZuschlagssätze.Controls.Add(this.laMaterial);
			this.gbZuschlagssätze.Location = new System.Drawing.Point(8, 8);
			this.gbZuschlagssätze.Name = "gbZuschlagssätze";
			this.gbZuschlagssätze.Size = new System.Drawing.Size(336, 72);
			this.gbZuschlagssätze.TabIndex = 8;
			this.gbZuschlagssätze.TabStop = false;
			// 
			// ZuschlagssätzeEinfachForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(354, 127);
			this.Controls.Add(this.gbZuschlagssätze);
			this.Name = "ZuschlagssätzeEinfachForm";
			this.Text = "Zuschlagssätze  bei mehrstufiger Zuschlagskalkulation";
			this.Controls.SetChildIndex(this.gbZuschlagssätze, 0);
			this.gbZuschlagssätze.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
