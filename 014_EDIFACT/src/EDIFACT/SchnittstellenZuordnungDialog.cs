/*
 * Dialog that collects an identifier and a description in two text boxes. Callers read them
 * through two read-only properties that return the boxes' current text. The window is 450×167, and
 * its controls use fixed positions.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EDIFACT 
{
	public class SchnittstellenZuordnungDialog : WindowsControlLibrary.Base.ZephirDialog
	{
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichner;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBeschreibung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;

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
			this.tbBezeichner = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbBeschreibung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.SuspendLayout();
			// 
			// tbBezeichner
			// 
			this.tbBezeichner.Location = new System.Drawing.Point(112, 40);
			this.tbBezeichner.Name = "tbBezeichner";
			this.tbBezeichner.Size = new System.Drawing.Size(216, 21);
			this.tbBezeichner.TabIndex = 0;
			// 
			// tbBeschreibung
			// 
			this.tbBeschreibung.Location = new System.Drawing.Point(112, 80);
			this.tbBeschreibung.Name = "tbBeschreibung";
			this.tbBeschreibung.Size = new System.Drawing.Size(328, 21);
			this.tbBeschreibung.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Bezeichner";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "Beschreibung";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SchnittstellenZuordnungDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = null;
			this.ClientSize = new System.Drawing.Size(450, 167);
			this.Controls.Add(this.tbBeschreibung);
			this.Controls.Add(this.tbBezeichner);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "SchnittstellenZuordnungDialog";
			this.Text = "Schnittstellenzuordnung";
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.tbBezeichner, 0);
			this.Controls.SetChildIndex(this.tbBeschreibung, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Anpassbare Eigenschaften (hierhin ziehen, was individuell im Dialog geändert wurde)
		/// <summary>
		/// Returns the live Text of tbBezeichner unchanged, without trimming, so an empty box gives
		/// an empty string.
		/// </summary>
		public string Bezeichner
		{
			get
			{
				return this.tbBezeichner.Text;
			}

		}

		/// <summary>
		/// Returns the live Text of tbBeschreibung unchanged, without trimming.
		/// </summary>
		public string Beschreibung
		{
			get
			{
				return this.tbBeschreibung.Text;
			}

		}


		#endregion

		public SchnittstellenZuordnungDialog()
		{
			//
			// Erforderlich für Windows Form-Designer-Unterstützung
			//
			InitializeComponent();
		}
	}
}
