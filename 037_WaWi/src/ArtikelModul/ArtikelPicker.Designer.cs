using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
namespace ArtikelModul
{
	partial class ArtikelPicker : WindowsControlLibrary.Base.BasePicker
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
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
			((System.ComponentModel.ISupportInitialize)(this.epBezeichnung)).BeginInit();
			this.SuspendLayout();
			// 
			// ArtikelPicker
			// 
			this.Name = "ArtikelPicker";
			((System.ComponentModel.ISupportInitialize)(this.epBezeichnung)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
