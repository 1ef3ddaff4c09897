/*
 * Modal dialog with one labeled text box for entering a constant value, laid out in fixed pixel
 * positions on a 362×247 client area.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EDIFACT 
{
	public class KonstanteDialog : WindowsControlLibrary.Base.ZephirDialog
	{
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKonstante;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;

		/// <summary>
		/// All content comes from InitializeComponent. The entered text stays only in tbKonstante,
		/// since no accessor is declared here.
		/// </summary>
		public KonstanteDialog()
		{
			//
			// Erforderlich für Windows Form-Designer-Unterstützung
			//
			InitializeComponent();

		}

		/// <summary>
		/// Zurücksetzen aller benutzten Ressourcen
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Benötigte Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbKonstante = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.SuspendLayout();
			// 
			// tbKonstante
			// 
			this.tbKonstante.Location = new System.Drawing.Point(24, 104);
			this.tbKonstante.Name = "tbKonstante";
			this.tbKonstante.Size = new System.Drawing.Size(312, 21);
			this.tbKonstante.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 72);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 23);
			this.label1.TabIndex = 1002;
			this.label1.Text = "Konstante";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// KonstanteDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(362, 247);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbKonstante);
			this.Name = "KonstanteDialog";
			this.Text = "Konstanten Wert eintragen";
			this.Controls.SetChildIndex(this.tbKonstante, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
