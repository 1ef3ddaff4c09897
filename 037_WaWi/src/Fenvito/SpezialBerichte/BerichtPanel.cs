/*
 * Base panel for one kind of special report. The owning SpezialBerichteFormular is handed in
 * through SetOwner, and the virtual report operations do nothing until a subclass overrides them.
 */
using System.Windows.Forms;
using System.Drawing;

using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using Fenvito.Dal;
using WindowsControlLibrary;

namespace WaWi.Berichtsgenerator.SpezialBerichte
{
	public partial class BerichtPanel : WindowsControlLibrary.Base.ZephirUserControl
	{
		/// <summary>
		/// Null until SetOwner is called; subclasses reach the owning form through this field.
		/// </summary>
		protected SpezialBerichteFormular form;

		private System.ComponentModel.IContainer components;

		public BerichtPanel()
		{
			InitializeComponent();
		}

		public void SetOwner(SpezialBerichteFormular form)
		{
			this.form = form;
		}

		public virtual void InitForm() {}

		public virtual SpezialBerichtTyp SpezialBerichtTyp
		{
			// Returns null unless a subclass overrides it.
			get { return null; }
		}

		public virtual void BerichtErstellen() { }

		public virtual void Speichern() {}

		public virtual void Laden(int SpezialBerichtID) { }

		public virtual void Löschen() { }

		public virtual void Drucken() {}

		public virtual void Neu() { }

		/// <summary>
		/// Disposes the designer components only on an explicit dispose, then lets the base class
		/// clean up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // BerichtPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BerichtPanel";
            this.ResumeLayout(false);

		}

		#endregion
	}
}
