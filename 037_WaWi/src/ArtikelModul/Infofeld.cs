/*
 * Dialog that shows a given text in a rich text box, editable only in edit mode and otherwise
 * protected against changes.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary;
using System.Windows.Forms;

namespace ArtikelModul
{
	public class Infofeld : WindowsControlLibrary.Base.ZephirDialog
	{
		private System.ComponentModel.IContainer components;
		public ZephirRichTextBox zephirRichTextBox1;


		public Infofeld(string inhalt, bool Bearbeitungsmodus)
		{
			InitializeComponent();
			// Only the read-only case changes Protected; in edit mode the designer value false
			// stays in force.
			if (!Bearbeitungsmodus)
			{
				this.zephirRichTextBox1.Protected = true;
			}
			// The text has to be assigned after InitializeComponent, because that method resets
			// the box's Text to an empty string.
			zephirRichTextBox1.Text = inhalt;
			zephirRichTextBox1.miPaletteEntfernen();
		}
		/// <summary>
		/// Verwendete Ressourcen bereinigen.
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
		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.zephirRichTextBox1 = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.SuspendLayout();
			// 
			// zephirRichTextBox1
			// 
			this.zephirRichTextBox1.AcceptsTab = true;
			this.zephirRichTextBox1.HideSelection = false;
			this.zephirRichTextBox1.Location = new System.Drawing.Point(0, 0);
			this.zephirRichTextBox1.MaxLength = 65535;
			this.zephirRichTextBox1.Name = "zephirRichTextBox1";
			this.zephirRichTextBox1.Protected = false;
			this.zephirRichTextBox1.Size = new System.Drawing.Size(700, 462);
			this.zephirRichTextBox1.TabIndex = 1001;
			this.zephirRichTextBox1.TabStop = false;
			this.zephirRichTextBox1.Text = "";
			// 
			// Infofeld
			// 
			this.ClientSize = new System.Drawing.Size(700, 500);
			this.Controls.Add(this.zephirRichTextBox1);
			this.Name = "Infofeld";
			this.Text = "Interna";
			this.Controls.SetChildIndex(this.zephirRichTextBox1, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
