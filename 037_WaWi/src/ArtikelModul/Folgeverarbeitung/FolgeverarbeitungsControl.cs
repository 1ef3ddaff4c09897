/*
 * Base panel for follow-up processing: Laden and Save are empty virtual hooks that a subclass
 * overrides to fill its controls from a FolgeverarbeitungsObjekt and write them back, over a
 * hidden narrow panel.
 */
using System.Windows.Forms;
using WindowsControlLibrary;

namespace ArtikelModul.Folgeverarbeitung
{
	public class FolgeverarbeitungsControl : WindowsControlLibrary.Base.ZephirUserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;

		public FolgeverarbeitungsControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Does nothing here, so callers may invoke it on the base class without effect.
		/// </summary>
		public virtual void Laden(FolgeverarbeitungsObjekt fvobj)
		{
		}

		public virtual void Save()
		{
		}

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
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.panel1.Location = new System.Drawing.Point(96, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(2, 162);
			this.panel1.TabIndex = 0;
			this.panel1.Visible = false;
			// 
			// FolgeverarbeitungsControl
			// 
			this.Controls.Add(this.panel1);
			this.Name = "FolgeverarbeitungsControl";
			this.Size = new System.Drawing.Size(208, 168);
			this.ResumeLayout(false);

		}
	}
}
