namespace PPS.Fertigungsaufträge.Auschussgruende
{
    partial class AGFormular
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AGFormular));
            this.tabAusschussgrund = new System.Windows.Forms.TabPage();
            this.gbAGtext = new System.Windows.Forms.GroupBox();
            this.tabSprachenAGText = new WindowsControlLibrary.SpecialControls.MehrsprachenTextTab();
            this.gbAGSprachVar = new System.Windows.Forms.GroupBox();
            this.tbCode = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tabSprachenAG = new WindowsControlLibrary.SpecialControls.MehrsprachenTextTab();
            this.laAGCode = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.AGSuchPanel = new PPS.Fertigungsaufträge.Auschussgruende.AusschussgruendeSuchPanel();
            this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabAusschussgrund.SuspendLayout();
            this.gbAGtext.SuspendLayout();
            this.gbAGSprachVar.SuspendLayout();
            this.tcFormular.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.TabIndex = 2;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // buErweitern
            // 
            this.buErweitern.TabIndex = 3;
            // 
            // buOK
            // 
            this.buOK.TabIndex = 1;
            // 
            // tabAusschussgrund
            // 
            this.tabAusschussgrund.BackColor = System.Drawing.SystemColors.Control;
            this.tabAusschussgrund.Controls.Add(this.gbAGtext);
            this.tabAusschussgrund.Controls.Add(this.gbAGSprachVar);
            this.tabAusschussgrund.Location = new System.Drawing.Point(4, 24);
            this.tabAusschussgrund.Name = "tabAusschussgrund";
            this.tabAusschussgrund.Padding = new System.Windows.Forms.Padding(3);
            this.tabAusschussgrund.Size = new System.Drawing.Size(334, 340);
            this.tabAusschussgrund.TabIndex = 0;
            this.tabAusschussgrund.Text = "Ausschussgrund";
            // 
            // gbAGtext
            // 
            this.gbAGtext.Controls.Add(this.tabSprachenAGText);
            this.gbAGtext.Location = new System.Drawing.Point(6, 166);
            this.gbAGtext.Name = "gbAGtext";
            this.gbAGtext.Size = new System.Drawing.Size(322, 168);
            this.gbAGtext.TabIndex = 1;
            this.gbAGtext.TabStop = false;
            this.gbAGtext.Text = "Ausschussgrundtext";
            // 
            // tabSprachenAGText
            // 
            this.tabSprachenAGText.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabSprachenAGText.ControlGuid = new System.Guid("205c49f0-756d-4e60-9909-ac10bad0be59");
            this.tabSprachenAGText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSprachenAGText.ItemSize = new System.Drawing.Size(52, 18);
            this.tabSprachenAGText.Location = new System.Drawing.Point(3, 17);
            this.tabSprachenAGText.MehrsprachenText = null;
            this.tabSprachenAGText.Name = "tabSprachenAGText";
            this.tabSprachenAGText.PaletteMehrsprache = null;
            this.tabSprachenAGText.Protected = false;
            this.tabSprachenAGText.SelectedIndex = 0;
            this.tabSprachenAGText.Size = new System.Drawing.Size(316, 148);
            this.tabSprachenAGText.TabIndex = 0;
            this.tabSprachenAGText.Text = "MehrsprachenTextTab";
            this.tabSprachenAGText.User = null;
            // 
            // gbAGSprachVar
            // 
            this.gbAGSprachVar.Controls.Add(this.tbCode);
            this.gbAGSprachVar.Controls.Add(this.tabSprachenAG);
            this.gbAGSprachVar.Controls.Add(this.laAGCode);
            this.gbAGSprachVar.Location = new System.Drawing.Point(6, 6);
            this.gbAGSprachVar.Name = "gbAGSprachVar";
            this.gbAGSprachVar.Size = new System.Drawing.Size(322, 140);
            this.gbAGSprachVar.TabIndex = 0;
            this.gbAGSprachVar.TabStop = false;
            this.gbAGSprachVar.Text = "Allgemein";
            // 
            // tbCode
            // 
            this.tbCode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbCode.Location = new System.Drawing.Point(173, 23);
            this.tbCode.MaxLength = 32767;
            this.tbCode.Name = "tbCode";
            this.tbCode.Size = new System.Drawing.Size(103, 21);
            this.tbCode.TabIndex = 1;
            // 
            // tabSprachenAG
            // 
            this.tabSprachenAG.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabSprachenAG.ControlGuid = new System.Guid("14c0f357-b2cd-4387-b0c5-99c5916e5d58");
            this.tabSprachenAG.ItemSize = new System.Drawing.Size(52, 18);
            this.tabSprachenAG.Location = new System.Drawing.Point(9, 49);
            this.tabSprachenAG.MehrsprachenText = null;
            this.tabSprachenAG.Name = "tabSprachenAG";
            this.tabSprachenAG.PaletteMehrsprache = null;
            this.tabSprachenAG.Protected = false;
            this.tabSprachenAG.SelectedIndex = 0;
            this.tabSprachenAG.Size = new System.Drawing.Size(300, 78);
            this.tabSprachenAG.TabIndex = 2;
            this.tabSprachenAG.Text = "MehrsprachenTextTab";
            this.tabSprachenAG.User = null;
            // 
            // laAGCode
            // 
            this.laAGCode.AutoSize = true;
            this.laAGCode.Location = new System.Drawing.Point(6, 25);
            this.laAGCode.Name = "laAGCode";
            this.laAGCode.Size = new System.Drawing.Size(135, 15);
            this.laAGCode.TabIndex = 0;
            this.laAGCode.Text = "Ausschussgrund-Code";
            this.laAGCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AGSuchPanel
            // 
            this.AGSuchPanel.AutomatischeSuche = true;
            this.AGSuchPanel.AutoSize = true;
            this.AGSuchPanel.DisplayMax = 5000;
            this.AGSuchPanel.Location = new System.Drawing.Point(12, 48);
            this.AGSuchPanel.Name = "AGSuchPanel";
            this.AGSuchPanel.ProtectedSperre = true;
            this.AGSuchPanel.Size = new System.Drawing.Size(395, 368);
            this.AGSuchPanel.SucheBeimStart = true;
            this.AGSuchPanel.TabIndex = 0;
            // 
            // tcFormular
            // 
            this.tcFormular.ControlGuid = new System.Guid("dceca228-eb97-411b-a19e-a79df64f0548");
            this.tcFormular.Controls.Add(this.tabAusschussgrund);
            this.tcFormular.ItemSize = new System.Drawing.Size(106, 20);
            this.tcFormular.Location = new System.Drawing.Point(413, 48);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(342, 368);
            this.tcFormular.TabIndex = 1;
            // 
            // AGFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 426);
            this.Controls.Add(this.tcFormular);
            this.Controls.Add(this.AGSuchPanel);
            this.Name = "AGFormular";
            this.Text = "Ausschussgründe";
            this.Controls.SetChildIndex(this.AGSuchPanel, 0);
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.tabAusschussgrund.ResumeLayout(false);
            this.gbAGtext.ResumeLayout(false);
            this.gbAGSprachVar.ResumeLayout(false);
            this.gbAGSprachVar.PerformLayout();
            this.tcFormular.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
        private System.Windows.Forms.TabPage tabAusschussgrund;
        private System.Windows.Forms.GroupBox gbAGSprachVar;
        private System.Windows.Forms.GroupBox gbAGtext;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAGCode;
        private WindowsControlLibrary.SpecialControls.MehrsprachenTextTab tabSprachenAG;
        private WindowsControlLibrary.SpecialControls.MehrsprachenTextTab tabSprachenAGText;
        private AusschussgruendeSuchPanel AGSuchPanel;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbCode;
    }
}
