/*
 * Shows a fixed warning that the chosen resource is locked and offers three buttons, each of which
 * stores its choice in ergebnis for the caller. buOK and buAbbrechen come from the ZephirDialog
 * base and are relabelled and wired to this class's handlers in InitializeComponent. buSuche is
 * added here to the inherited buttonPanel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PPS.Planung.Arbeitsgänge
{
    /// <summary>
    /// Warning that the chosen resource is locked. The caller reads ergebnis after the dialog
    /// closes to see which of the three choices was made.
    /// </summary>
    public class RessourcenFADialog : WindowsControlLibrary.Base.ZephirDialog
    {
        /// <summary>
        /// Starts at 0, so closing the dialog without pressing a button reads as "andere Ressource
        /// aussuchen".
        /// </summary>
        public int ergebnis = 0;
        //Ergebnis: 0 = andere Ressource aussuchen
        //          1 = Ressource wird trotzdem verwendet
        //          2 = Ressource wird nicht verwendet

        private IContainer components;
    private GroupBox groupBox1;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbMeldung;
    private PictureBox pictureBox1;
    private WindowsControlLibrary.BaseControls.ZephirButton buSuche;

        public RessourcenFADialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        

        /// <summary>
        /// This is the only handler here that closes the dialog itself.
        /// </summary>
        private void buSuche_Click(object sender, EventArgs e)
        {
            // Set explicitly because buOK and buAbbrechen do not close the dialog, so ergebnis may
            // already hold 1 or 2 from an earlier click.
            ergebnis = 0;
            Close();
        }

        /// <summary>
        /// This handler only records the choice and does not close the dialog.
        /// </summary>
        private void buOK_Click(object sender, EventArgs e)
        {
            ergebnis = 1;
        }        

        private void buAbbrechen_Click(object sender, EventArgs e)
        {
            // This choice must be told apart from the default 0 that a close without any button
            // leaves.
            ergebnis = 2;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


    /// <summary>
    /// The three buttons sit left to right in buttonPanel at x = 7, 135 and 272.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (RessourcenFADialog));
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.tbMeldung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.buSuche = new WindowsControlLibrary.BaseControls.ZephirButton();
      this.buttonPanel.SuspendLayout();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize) (this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Location = new System.Drawing.Point(272, 8);
      this.buAbbrechen.Size = new System.Drawing.Size(109, 23);
      this.buAbbrechen.Text = "nicht verwenden";
      this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
      this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
      // 
      // buOK
      // 
      this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
      this.buOK.Location = new System.Drawing.Point(135, 8);
      this.buOK.Size = new System.Drawing.Size(126, 23);
      this.buOK.Text = "trotzdem verwenden";
      this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
      this.buOK.Click += new System.EventHandler(this.buOK_Click);
      // 
      // buttonPanel
      // 
      this.buttonPanel.Controls.Add(this.buSuche);
      this.buttonPanel.Location = new System.Drawing.Point(0, 77);
      this.buttonPanel.Size = new System.Drawing.Size(401, 40);
      this.buttonPanel.Controls.SetChildIndex(this.buOK, 0);
      this.buttonPanel.Controls.SetChildIndex(this.buAbbrechen, 0);
      this.buttonPanel.Controls.SetChildIndex(this.buSuche, 0);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.tbMeldung);
      this.groupBox1.Controls.Add(this.pictureBox1);
      this.groupBox1.Location = new System.Drawing.Point(0, 3);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(399, 69);
      this.groupBox1.TabIndex = 1005;
      this.groupBox1.TabStop = false;
      // 
      // tbMeldung
      // 
      this.tbMeldung.AcceptsReturn = true;
      this.tbMeldung.AcceptsTab = true;
      this.tbMeldung.BackColor = System.Drawing.Color.Beige;
      this.tbMeldung.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbMeldung.Location = new System.Drawing.Point(45, 20);
      this.tbMeldung.MaxLength = 65000;
      this.tbMeldung.Multiline = true;
      this.tbMeldung.Name = "tbMeldung";
      this.tbMeldung.Protected = true;
      this.tbMeldung.ReadOnly = true;
      this.tbMeldung.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.tbMeldung.Size = new System.Drawing.Size(347, 41);
      this.tbMeldung.TabForwardHandling = false;
      this.tbMeldung.TabIndex = 1002;
      this.tbMeldung.TabStop = false;
      this.tbMeldung.Text = "Die ausgewählte Ressource ist gesperrt.";
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = ((System.Drawing.Image) (resources.GetObject("pictureBox1.Image")));
      this.pictureBox1.Location = new System.Drawing.Point(5, 20);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(34, 39);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBox1.TabIndex = 1003;
      this.pictureBox1.TabStop = false;
      // 
      // buSuche
      // 
      this.buSuche.Location = new System.Drawing.Point(7, 8);
      this.buSuche.Name = "buSuche";
      this.buSuche.Size = new System.Drawing.Size(120, 23);
      this.buSuche.TabIndex = 503;
      this.buSuche.Text = "andere aussuchen";
      this.buSuche.UseVisualStyleBackColor = true;
      this.buSuche.Click += new System.EventHandler(this.buSuche_Click);
      // 
      // RessourcenFADialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(401, 117);
      this.Controls.Add(this.groupBox1);
      this.Name = "RessourcenFADialog";
      this.Text = "Hinweis";
      this.Controls.SetChildIndex(this.buttonPanel, 0);
      this.Controls.SetChildIndex(this.groupBox1, 0);
      this.buttonPanel.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize) (this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
