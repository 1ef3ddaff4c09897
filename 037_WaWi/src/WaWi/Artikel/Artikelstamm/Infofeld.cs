using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Artikel.Artikelstamm
{
	/// <summary>
	/// Dialog that shows the given content in a rich text box; the content is limited to 65535
	/// characters by MaxLength.
	/// </summary>
	public class Infofeld : WindowsControlLibrary.Base.ZephirDialog
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public WindowsControlLibrary.BaseControls.ZephirRichTextBox zephirRichTextBox1;

		public Infofeld(string Inhalt, bool Bearbeitungsmodus)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// Wenn man nicht am Login angemeldet ist, darf man ganz normale im Code erstelle
			// Controls nicht mehr mit Binding auf Datenbankwerte starten.
			if(User.Current==null) return;

			// Outside edit mode the text box is set to Protected; the designer default is false.
			if (!Bearbeitungsmodus)
				zephirRichTextBox1.Protected = true;

			this.zephirRichTextBox1.Text = Inhalt;
			// Called after the text is assigned, so it acts on the loaded content.
			this.zephirRichTextBox1.miPaletteEntfernen();
		}
		
        #region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Die Bereinigung aller verwendeten Ressourcen.
		/// </summary>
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

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung - Ändern Sie nicht den Inhalt dieser Methode
		/// mit dem Code-Editor.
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
