using System;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using System.Drawing;

namespace PPS.Ressourcen.Kapazitätsübersicht
{
	public partial class Kapazitätsübersicht
	{

		private IContainer components = null;
		private KapaitätsDiagramm uckapaitätsDiagramm;
		private WochenPicker ucWochenPicker;

		#region Designer Code *****************************************************************************

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ucWochenPicker = new PPS.Ressourcen.Kapazitätsübersicht.WochenPicker();
			this.uckapaitätsDiagramm = new PPS.Ressourcen.Kapazitätsübersicht.KapaitätsDiagramm();
			this.SuspendLayout();
			// 
			// ucWochenPicker
			// 
			this.ucWochenPicker.Location = new System.Drawing.Point(29, 3);
			this.ucWochenPicker.Name = "ucWochenPicker";
			this.ucWochenPicker.Size = new System.Drawing.Size(454, 21);
			this.ucWochenPicker.TabIndex = 16;
			this.ucWochenPicker.DateChange += new System.EventHandler(this.ucDatePicker_ContentChanged);
			// 
			// uckapaitätsDiagramm
			// 
			this.uckapaitätsDiagramm.Location = new System.Drawing.Point(8, 23);
			this.uckapaitätsDiagramm.Name = "uckapaitätsDiagramm";
			this.uckapaitätsDiagramm.Size = new System.Drawing.Size(504, 352);
			this.uckapaitätsDiagramm.TabIndex = 15;
			// 
			// Kapazitätsübersicht
			// 
			this.Controls.Add(this.ucWochenPicker);
			this.Controls.Add(this.uckapaitätsDiagramm);
			this.Name = "Kapazitätsübersicht";
			this.Size = new System.Drawing.Size(544, 378);
			this.ResumeLayout(false);

		}

		#endregion Designer Code
	}


}
