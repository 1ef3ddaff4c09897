/*
 * Asks whether to copy an article and offers two check boxes, whose states the two read-only
 * properties pass to the caller.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System.Drawing;
using WindowsControlLibrary;

namespace ArtikelModul
{
	public class ArtikelKopierenDialog : ZephirDialog
	{
		private System.ComponentModel.IContainer components;
		private ZephirLabel label1;
		private ZephirCheckBox cbRabatteMitKopieren;
		private ZephirCheckBox raKatalogartikelMitkopieren;

		/// <summary>
		/// Reads the check box live instead of keeping its own copy.
		/// </summary>
		public bool AuchRabatteMitkopieren
		{
			get { return cbRabatteMitKopieren.Checked; }
		}

		public bool AuchKatalogartikelMitkopieren
		{
			get { return raKatalogartikelMitkopieren.Checked; }
		}

		public ArtikelKopierenDialog()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each SetChildIndex call moves a control to index 0, so the discount check box, moved
		/// last, ends up first.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new ZephirLabel();
			this.cbRabatteMitKopieren = new ZephirCheckBox();
			this.raKatalogartikelMitkopieren = new ZephirCheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new Size(192, 21);
			this.label1.TabIndex = 1001;
			this.label1.Text = "Soll dieser Artikel kopiert werden?";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// cbRabatteMitKopieren
			// 
			this.cbRabatteMitKopieren.Location = new Point(16, 48);
			this.cbRabatteMitKopieren.Name = "cbRabatteMitKopieren";
			this.cbRabatteMitKopieren.Size = new Size(239, 21);
			this.cbRabatteMitKopieren.TabIndex = 1002;
			this.cbRabatteMitKopieren.Text = "Auch Staffelpreise/Rabatte mitkopieren";
			// 
			// raKatalogartikelMitkopieren
			// 
			this.raKatalogartikelMitkopieren.Location = new Point(16, 72);
			this.raKatalogartikelMitkopieren.Name = "raKatalogartikelMitkopieren";
			this.raKatalogartikelMitkopieren.Size = new Size(198, 21);
			this.raKatalogartikelMitkopieren.TabIndex = 1002;
			this.raKatalogartikelMitkopieren.Text = "Auch Katalogartikel mitkopieren";
			// 
			// ArtikelKopierenDialog
			// 
			this.AutoScaleBaseSize = new Size(6, 14);
			this.ClientSize = new Size(314, 151);
			this.Controls.Add(this.cbRabatteMitKopieren);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.raKatalogartikelMitkopieren);
			this.Name = "ArtikelKopierenDialog";
			this.Text = "Artikel kopieren";
			this.Controls.SetChildIndex(this.raKatalogartikelMitkopieren, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.cbRabatteMitKopieren, 0);
			this.ResumeLayout(false);
		}
	}
}
