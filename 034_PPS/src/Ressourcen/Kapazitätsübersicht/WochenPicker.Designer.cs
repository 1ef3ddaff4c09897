using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using System.Drawing;

namespace PPS.Ressourcen.Kapazitätsübersicht
{
	public partial class WochenPicker
	{
		private IContainer components = null;
		private ZephirDatePicker ucDateVon;
		private ZephirDatePicker ucDateBis;
		private Button buWoZurück;
		private Button buWoVor;
		private ZephirLabel lbKw;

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
			this.ucDateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.ucDateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.buWoZurück = new System.Windows.Forms.Button();
			this.buWoVor = new System.Windows.Forms.Button();
			this.lbKw = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.SuspendLayout();
			// 
			// ucDateVon
			// 
			this.ucDateVon.Location = new System.Drawing.Point(32, 0);
			this.ucDateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucDateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucDateVon.Name = "ucDateVon";
			this.ucDateVon.Size = new System.Drawing.Size(88, 21);
			this.ucDateVon.TabIndex = 0;
			this.ucDateVon.ContentChanged += new System.EventHandler(this.ucDateVon_ContentChanged);
			// 
			// ucDateBis
			// 
			this.ucDateBis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ucDateBis.Location = new System.Drawing.Point(326, 0);
			this.ucDateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucDateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucDateBis.Name = "ucDateBis";
			this.ucDateBis.Size = new System.Drawing.Size(88, 21);
			this.ucDateBis.TabIndex = 1;
			this.ucDateBis.ContentChanged += new System.EventHandler(this.ucDateBis_ContentChanged);
			// 
			// buWoZurück
			// 
			this.buWoZurück.Location = new System.Drawing.Point(0, 0);
			this.buWoZurück.Name = "buWoZurück";
			this.buWoZurück.Size = new System.Drawing.Size(32, 20);
			this.buWoZurück.TabIndex = 2;
			this.buWoZurück.Text = "<";
			this.buWoZurück.Click += new System.EventHandler(this.buWoZurück_Click);
			// 
			// buWoVor
			// 
			this.buWoVor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buWoVor.Location = new System.Drawing.Point(414, 0);
			this.buWoVor.Name = "buWoVor";
			this.buWoVor.Size = new System.Drawing.Size(32, 20);
			this.buWoVor.TabIndex = 3;
			this.buWoVor.Text = ">";
			this.buWoVor.Click += new System.EventHandler(this.buWoVor_Click);
			// 
			// lbKw
			// 
			this.lbKw.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbKw.Location = new System.Drawing.Point(120, 0);
			this.lbKw.Name = "lbKw";
			this.lbKw.Size = new System.Drawing.Size(207, 23);
			this.lbKw.TabIndex = 4;
			this.lbKw.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// WochenPicker
			// 
			this.Controls.Add(this.lbKw);
			this.Controls.Add(this.buWoVor);
			this.Controls.Add(this.buWoZurück);
			this.Controls.Add(this.ucDateBis);
			this.Controls.Add(this.ucDateVon);
			this.Name = "WochenPicker";
			this.Size = new System.Drawing.Size(446, 20);
			this.ResumeLayout(false);

		}

		#endregion Designer Code
	}


}
