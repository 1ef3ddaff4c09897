/*
 * A small fixed-border wait dialog with a status label above a progress bar: callers set the bar's
 * maximum, advance it one step at a time and replace the label text, which is redrawn at once.
 */
namespace WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterControls
{
	using System.Drawing;
	using System.Windows.Forms;
	using WindowsControlLibrary.Globalization;
  using WindowsControlLibrary.Benutzerverwaltung;

	public class Statusdialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
    private ProgressBar pbImport;
    private WindowsControlLibrary.BaseControls.ZephirLabel laStatus;

		public Statusdialog()
		{
			InitializeComponent();
      // Without a current user the constructor returns early, so the controls keep the
      // untranslated designer texts.
      if(User.Current == null) return;
      Sprachtools.ControlÜbersetzen(this);
		}

    public void ProgressbarWerteSetzen(int Anzahl)
    {
      // Call this before Schritt; Increment stops at this maximum, so extra steps leave the bar
      // full.
      this.pbImport.Maximum = Anzahl;
    }

    public void Schritt()
    {
      this.pbImport.Increment(1);
    }

    public void UpdateTextBox(string Text)
    {
      this.laStatus.Text = Text;
      // Update repaints the label right away, so the new text shows even while the calling thread
      // is busy.
      this.laStatus.Update();
    }

		/// <summary>
		/// Bereinigung aller verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerfunktion. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Statusdialog));
			this.pbImport = new System.Windows.Forms.ProgressBar();
			this.laStatus = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.SuspendLayout();
			// 
			// pbImport
			// 
			this.pbImport.Location = new System.Drawing.Point(7, 32);
			this.pbImport.Name = "pbImport";
			this.pbImport.Size = new System.Drawing.Size(296, 23);
			this.pbImport.TabIndex = 0;
			// 
			// laStatus
			// 
			this.laStatus.Location = new System.Drawing.Point(13, 7);
			this.laStatus.Name = "laStatus";
			this.laStatus.Size = new System.Drawing.Size(291, 14);
			this.laStatus.TabIndex = 1;
			this.laStatus.Text = "Kein Transfer";
			this.laStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Statusdialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(312, 59);
			this.ControlBox = false;
			this.Controls.Add(this.laStatus);
			this.Controls.Add(this.pbImport);
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.Font = new System.Drawing.Font("Arial", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Statusdialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Bitte warten...";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
