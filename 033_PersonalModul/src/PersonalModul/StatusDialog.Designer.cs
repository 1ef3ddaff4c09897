using WindowsControlLibrary.BaseControls;

namespace PersonalModul
{
    public partial class StatusDialog
    {
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ZephirLabel laName;
        private System.Windows.Forms.ProgressBar ucprogressBar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
		private void InitializeComponent()
		{
			this.laName = new ZephirLabel();
			this.ucprogressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// laName
			// 
			this.laName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.laName.Location = new System.Drawing.Point(16, 8);
			this.laName.Name = "laName";
			this.laName.Size = new System.Drawing.Size(280, 23);
			this.laName.TabIndex = 0;
			this.laName.Text = "Name";
			this.laName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ucprogressBar
			// 
			this.ucprogressBar.Location = new System.Drawing.Point(16, 48);
			this.ucprogressBar.Name = "ucprogressBar";
			this.ucprogressBar.Size = new System.Drawing.Size(280, 23);
			this.ucprogressBar.TabIndex = 1;
			// 
			// StatusDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(314, 87);
			this.ControlBox = false;
			this.Controls.Add(this.ucprogressBar);
			this.Controls.Add(this.laName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StatusDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Bitte warten...";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
