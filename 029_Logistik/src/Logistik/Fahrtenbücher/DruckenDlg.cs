/*
 * Shows an evaluation's report in a preview with a print and exit toolbar. The constructor gives
 * the toolbar the form date and prepares the report document with the evaluation's data set before
 * assigning it to the toolbar. It keeps that data set for printing. Toolbar clicks are routed by
 * button tag: "tbDrucken" prints through a newly created kernel, and "tbExit" closes the dialog.
 */
#region Imports

using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using FormularModul;
using FormularModul.CRXI_R2;
using WindowsControlLibrary.Base;

#endregion

namespace Logistik.Fahrtenbücher
{
	/// <summary>
	/// Drucken
	/// </summary>
	public class DruckenDlg:  WindowsControlLibrary.Base.ZephirDialog
	{
        #region Members
		
		private FormularModul.Toolbar0 cR_Toolbar1;
		/// <summary>
		/// Stays null when the constructor returns early for a missing user, and then the click
		/// handler ignores every button.
		/// </summary>
		private System.Data.DataSet ds = default(System.Data.DataSet);

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Zeigt die Auswertung in einer Vorschau an.
        /// </summary>
        public DruckenDlg(DateTime DT, FormularModul.CRXI_R2.ReportDocumentHolder Doc, Tools.Auswertung Aus)
        {
            InitializeComponent();

            if (global::WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;

            cR_Toolbar1.FormDate = DT;
            // The document is prepared with Aus.Daten as its data before the toolbar receives it
            // as Document.
            cR_Toolbar1.Kernel.PrepareReport(Doc, false, true, null, Aus.Daten, null, null, "");
            cR_Toolbar1.Document = Doc;
            ds = Aus.Daten;
        }

		/// <summary>
		/// Bereinigen benutzter Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.cR_Toolbar1 = new FormularModul.Toolbar0();
			this.SuspendLayout();
			// 
			// cR_Toolbar1
			// 
			this.cR_Toolbar1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.cR_Toolbar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cR_Toolbar1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cR_Toolbar1.Location = new System.Drawing.Point(0, 0);
			this.cR_Toolbar1.Name = "cR_Toolbar1";
			this.cR_Toolbar1.ShowExitButton = true;
			this.cR_Toolbar1.ShowInfoButton = true;
			this.cR_Toolbar1.ShowLoadButton = false;
			this.cR_Toolbar1.ShowWarningButton = false;
			this.cR_Toolbar1.Size = new System.Drawing.Size(730, 439);
			this.cR_Toolbar1.TabIndex = 1001;
			this.cR_Toolbar1.CR_TB_Click += new FormularModul.ToolBarButtonEventHandler(this.cR_Toolbar1_CR_TB_Click);
			// 
			// DruckenDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(730, 479);
			this.Controls.Add(this.cR_Toolbar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MaximizeBox = true;
			this.Name = "DruckenDlg";
			this.Text = "Drucken";
			this.Controls.SetChildIndex(this.cR_Toolbar1, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event-Handler cR_ToolBar


		private void cR_Toolbar1_CR_TB_Click(System.Object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if ((ds == null))
				return;
			// Each toolbar button must carry a non-null Tag, since ToString is called on it
			// directly.
			string tag = e.Button.Tag.ToString();
			
			if (tag == "tbDrucken") 
			{
                // A fresh kernel is created for the current user on every print click instead of
                // reusing cR_Toolbar1.Kernel.
                FormularModul.IKernel Kernel = KernelBase.CreateKernel(global::WindowsControlLibrary.Benutzerverwaltung.User.Current);

                // Prints the toolbar's document with its page count and current page, using the
                // stored data set, and stores the returned result in Ausgedruckt.
                cR_Toolbar1.Ausgedruckt = Kernel.StdPrint(0, "", cR_Toolbar1.Document, cR_Toolbar1.Pages, cR_Toolbar1.CurrentPage, new System.Collections.ArrayList(), true, true, ds, null, false);
			} 
            else if (tag == "tbExit") 
            {
				Close();
			}
		}
		#endregion
	}
}
