/*
 * Creates a docked Crystal ActiveX report viewer and restores its saved state from resources. It
 * wires the viewer's view, key, download and zoom events to handlers on this control, and Dispose
 * releases the components container.
 */
using System.Runtime;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CRAXDRT;
using AxCrystalActiveXReportViewerLib11_5;

namespace FormularModul
{
	public partial class AxReportViewer : System.Windows.Forms.UserControl
	{
		#region Component Designer generated code
		private System.ComponentModel.IContainer components;
		private AxCrystalActiveXReportViewerLib11_5.AxCrystalActiveXReportViewer crystalAXReportViewer;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The null check lets Dispose run safely when no container was created, and base
			// disposal still follows.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxReportViewer));
			this.crystalAXReportViewer = new AxCrystalActiveXReportViewerLib11_5.AxCrystalActiveXReportViewer();
			((System.ComponentModel.ISupportInitialize)(this.crystalAXReportViewer)).BeginInit();
			this.SuspendLayout();
			// 
			// crystalAXReportViewer
			// 
			this.crystalAXReportViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.crystalAXReportViewer.Enabled = true;
			this.crystalAXReportViewer.Location = new System.Drawing.Point(0, 0);
			this.crystalAXReportViewer.Margin = new System.Windows.Forms.Padding(0);
			this.crystalAXReportViewer.Name = "crystalAXReportViewer";
			this.crystalAXReportViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("crystalAXReportViewer.OcxState")));
			this.crystalAXReportViewer.Size = new System.Drawing.Size(545, 312);
			this.crystalAXReportViewer.TabIndex = 1;
			this.crystalAXReportViewer.TabStop = false;
			this.crystalAXReportViewer.UseWaitCursor = true;
			this.crystalAXReportViewer.ViewChanged += new AxCrystalActiveXReportViewerLib11_5._ICRViewerEvents_ViewChangedEventHandler(this.crystalAXReportViewer_ViewChanged);
			this.crystalAXReportViewer.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.crystalAXReportViewer_PreviewKeyDown);
			this.crystalAXReportViewer.DownloadStarted += new AxCrystalActiveXReportViewerLib11_5._ICRViewerEvents_DownloadStartedEventHandler(this.crystalAXReportViewer_DownloadStarted);
			this.crystalAXReportViewer.DownloadFinished += new AxCrystalActiveXReportViewerLib11_5._ICRViewerEvents_DownloadFinishedEventHandler(this.crystalAXReportViewer_DownloadFinished);
			this.crystalAXReportViewer.ZoomLevelChanged += new AxCrystalActiveXReportViewerLib11_5._ICRViewerEvents_ZoomLevelChangedEventHandler(this.crystalAXReportViewer_ZoomLevelChanged);
			// 
			// AxReportViewer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.crystalAXReportViewer);
			this.Name = "AxReportViewer";
			this.Size = new System.Drawing.Size(545, 312);
			((System.ComponentModel.ISupportInitialize)(this.crystalAXReportViewer)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
