/*
 * Runs a step-by-step dialog where each page of a tab control is one step, with Back, Next and
 * Cancel buttons below and the current page's title in a header band. A Next click goes through
 * NächsteSeite, which asks the overridable ValidateStep, then either selects the index from
 * NextStep and calls InitStep, or closes with DialogResult.OK. The tab control's
 * SelectedIndexChanged handler keeps the header text, the Back button's enabled state and the Next
 * caption in line with the selected index. Subclasses shape the flow by overriding ValidateStep,
 * InitStep, NextStep and LastStep.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

#endregion //Using directives.

namespace WindowsControlLibrary
{
    /// <summary>
    /// Assistent Formular
    /// </summary>
    public class WizardFormular : Form
    {
        #region Properties

        /// <summary>
        /// Der Index des akutellen Tabs 
        /// </summary>
        public int CurrentStepIndex
        {
            get
            {
                int back;

                // An empty tab control has no selected index, so 0 is reported instead of whatever
                // SelectedIndex holds then.
                if (tcWizard.TabCount == 0)
                {
                    return 0;
                }
                back = tcWizard.SelectedIndex;

                return back;
            }
        }

        #endregion

        public WizardFormular()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setzt den Text des Weiter-Buttons
        /// </summary>
        /// <param name="text"></param>
        protected void SetButtonWeiterText(string text)
        {
            // NächsteSeite only advances while this caption equals the translated "Weiter", so any
            // other text makes the next click finish the dialog.
            buWeiter.Text = text;
        }


        #region Ereignisbehandlungsroutinen

        /// <summary>
        /// Sorgt für die Anzeige der ersten Seite
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!DesignMode)
            {
                // At run time the panel spans the full form width over the top 32 pixels of the
                // tab control and is brought to the front. That is the strip where the flat tab
                // buttons are drawn.
                pnlHack.Location = tcWizard.Location;
                pnlHack.Size = new Size(this.Width, 32);
                pnlHack.Visible = true;
                pnlHack.BringToFront();
            }
            else
            {
                pnlHack.Visible = false;
            }


            if (tcWizard.TabCount > 0)
            {
                // With one page the first step is also the last, so Next reads "Beenden". The
                // header is set here because assigning the same index again may not raise
                // SelectedIndexChanged.
                buWeiter.Text = tcWizard.TabCount == 1 ? "Beenden".Translate() : "Weiter".Translate();
                lblÜberschrift.Text = tcWizard.TabPages[0].Text;
                tcWizard.SelectedIndex = 0;
                InitStep(0);
            }
            else
            {
                buWeiter.Text = "Beenden".Translate();
            }

            // The first page is showing, so there is nothing to go back to.
            buZurück.Enabled = false;
        }

        /// <summary>
        /// Verhindert das Blättern mit Strg+Tab
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // LButton (1) plus Back (8) gives 9, the Tab key, so this matches Ctrl+Tab. Returning
            // true marks it handled and the tab control does not switch page.
            if (keyData == (Keys.LButton | Keys.Back | Keys.Control))
            {
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Validiert die Eingaben der Seite des Wizards
        /// sollte in der abgeleiteten Klasse überschrieben werden
        /// </summary>
        /// <param name="stepIndex"></param>
        /// <returns></returns>
        protected virtual bool ValidateStep(int stepIndex)
        {
            return true;
        }

        /// <summary>
        /// Initialisert eine Page sobald sie angezeigt wird
        /// soll überschrieben werden.
        /// </summary>
        /// <param name="stepIndex"></param>
        protected virtual void InitStep(int stepIndex)
        {
        }

        /// <summary>
        /// Liefert die Seite bei vorwärts blättern
        /// kann überschrieben werden um z.B. verzweigungen zuzulassen
        /// </summary>
        /// <param name="stepIndex"></param>
        /// <returns></returns>
        protected virtual int NextStep(int stepIndex)
        {
            // Pre-increment returns the next index, e.g. 2 gives 3. The result is assigned to
            // SelectedIndex without a range check, so an override must return a valid page index.
            return ++stepIndex;
        }

        /// <summary>
        /// Liefert die vorherige Seite beim Rückwärts blättern
        /// kann überschrieben werden um z.B. verzweigungen zuzulassen
        /// </summary>
        /// <param name="stepIndex"></param>
        /// <returns></returns>
        protected virtual int LastStep(int stepIndex)
        {
            return --stepIndex;
        }

        /// <summary>
        /// Zeigt die nächste Seite an, deaktiviert und aktualisiert Steuerelemente
        /// kann überschrieben werden es müsste dann aber das Standardverhalten
        /// durch den Aufruf der Basismethode reproduziert werden
        /// </summary>
        protected virtual void NächsteSeite()
        {
            // If validation fails nothing changes and the current page stays. Example with 4
            // pages: at index 1 after StepIsEnd, the caption is "Beenden", so the next click
            // closes with OK instead of moving to index 2.
            if (ValidateStep(CurrentStepIndex))
            {
                if (CurrentStepIndex < tcWizard.TabCount - 1 && buWeiter.Text == "Weiter".Translate())
                {
                    tcWizard.SelectedIndex = NextStep(tcWizard.SelectedIndex);
                    // InitStep runs after the selection change, so SelectedIndexChanged has
                    // already updated the header and buttons by then.
                    InitStep(CurrentStepIndex);
                }
                else
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        /// <summary>
        /// Zeigt die vorherige Seite an
        /// </summary>
        private void VorherigeSeite()
        {
            // Going back neither validates the page being left nor calls InitStep for the page
            // shown.
            if (tcWizard.TabCount == 0)
            {
                return;
            }
            if (CurrentStepIndex > 0)
            {
                tcWizard.SelectedIndex = LastStep(tcWizard.SelectedIndex);
            }
        }

        /// <summary>
        /// SelectedIndexChanged resets the caption to "Weiter" on any page but the last. This call
        /// therefore only holds if made after the selection changes, e.g. from InitStep.
        /// </summary>
        public void StepIsEnd()
        {
            buWeiter.Text = "Beenden".Translate();
        }

        #endregion

        #region generierter Code

        #region Ereignisbehandlungsroutinen

        private void BuWeiter_Click(object sender, EventArgs e)
        {
            NächsteSeite();
        }

        private void BuZurück_Click(object sender, EventArgs e)
        {
            VorherigeSeite();
        }

        private void TcWizard_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tcWizard.TabCount > 0)
            {
                lblÜberschrift.Text = tcWizard.SelectedTab.Text;

                // Both Back and Next states are recomputed from the new index, so navigation in
                // either direction leaves the buttons consistent.
                if (CurrentStepIndex == 0)
                {
                    buZurück.Enabled = false;
                }
                if (CurrentStepIndex > 0)
                {
                    buZurück.Enabled = true;
                }
                if (CurrentStepIndex == tcWizard.TabCount - 1)
                {
                    buWeiter.Text = "Beenden".Translate();
                }
                if (CurrentStepIndex < tcWizard.TabCount - 1)
                {
                    buWeiter.Text = "Weiter".Translate();
                }
            }
        }

        private void buAbbrechen_Click(object sender, EventArgs e)
        {
            // The button also has DialogResult.Cancel set in the designer. The explicit assignment
            // and Close make the result certain here too.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private Panel pnlBottom;
        private Button buZurück;
        private Button buWeiter;
        private Button buAbbrechen;
        /// <summary>
        /// Protected so subclasses can reach the tab control and its pages.
        /// </summary>
        protected FenvitoTabControl tcWizard;
        private GroupBox lineBottom;
        private GroupBox lineTop;
        private Panel pnlTopLeftBorder;
        protected PictureBox pnlTopReightBorder;
        private Panel pnlTop;
        protected FenvitoLabel lblÜberschrift;
        /// <summary>
        /// Hidden in the designer and placed in OnLoad at run time.
        /// </summary>
        private Panel pnlHack;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container before the base form disposes its controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof (WizardFormular));
            tcWizard = new FenvitoTabControl();
            pnlBottom = new Panel();
            buAbbrechen = new Button();
            buWeiter = new Button();
            buZurück = new Button();
            lineBottom = new GroupBox();
            pnlTop = new Panel();
            lblÜberschrift = new FenvitoLabel();
            pnlTopReightBorder = new PictureBox();
            pnlTopLeftBorder = new Panel();
            lineTop = new GroupBox();
            pnlHack = new Panel();
            pnlBottom.SuspendLayout();
            pnlTop.SuspendLayout();
            ((ISupportInitialize) (pnlTopReightBorder)).BeginInit();
            SuspendLayout();
            // 
            // tcWizard
            // 
            tcWizard.Appearance = TabAppearance.FlatButtons;
            tcWizard.ControlGuid = new System.Guid("45775683-7fa9-47ce-abde-be77ab51ab58");
            tcWizard.Dock = DockStyle.Fill;
            tcWizard.Location = new Point(0, 64);
            tcWizard.Name = "tcWizard";
            tcWizard.SelectedIndex = 0;
            tcWizard.Size = new Size(554, 263);
            tcWizard.TabIndex = 0;
            tcWizard.TabStop = false;
            tcWizard.SelectedIndexChanged += TcWizard_SelectedIndexChanged;
            // 
            // pnlBottom
            // 
            pnlBottom.Controls.Add(buAbbrechen);
            pnlBottom.Controls.Add(buWeiter);
            pnlBottom.Controls.Add(buZurück);
            pnlBottom.Controls.Add(lineBottom);
            pnlBottom.Dock = DockStyle.Bottom;
            pnlBottom.Location = new Point(0, 327);
            pnlBottom.Name = "pnlBottom";
            pnlBottom.Size = new Size(554, 64);
            pnlBottom.TabIndex = 3;
            // 
            // buAbbrechen
            // 
            buAbbrechen.Anchor = (AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right);
            buAbbrechen.DialogResult = DialogResult.Cancel;
            buAbbrechen.Location = new Point(458, 24);
            buAbbrechen.Name = "buAbbrechen";
            buAbbrechen.Size = new Size(80, 24);
            buAbbrechen.TabIndex = 3;
            buAbbrechen.Text = "Abbrechen";
            buAbbrechen.Click += buAbbrechen_Click;
            // 
            // buWeiter
            // 
            buWeiter.Anchor = (AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right);
            buWeiter.Location = new Point(362, 24);
            buWeiter.Name = "buWeiter";
            buWeiter.Size = new Size(80, 24);
            buWeiter.TabIndex = 1;
            buWeiter.Text = "Weiter";
            buWeiter.Click += BuWeiter_Click;
            // 
            // buZurück
            // 
            buZurück.Anchor = (AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right);
            buZurück.Location = new Point(282, 24);
            buZurück.Name = "buZurück";
            buZurück.Size = new Size(80, 24);
            buZurück.TabIndex = 2;
            buZurück.Text = "Zurück";
            buZurück.Click += BuZurück_Click;
            // 
            // lineBottom
            // 
            lineBottom.Dock = DockStyle.Top;
            lineBottom.Location = new Point(0, 0);
            lineBottom.Name = "lineBottom";
            lineBottom.Size = new Size(554, 3);
            lineBottom.TabIndex = 0;
            lineBottom.TabStop = false;
            // 
            // pnlTop
            // 
            pnlTop.BackColor = Color.White;
            pnlTop.Controls.Add(lblÜberschrift);
            pnlTop.Controls.Add(pnlTopReightBorder);
            pnlTop.Controls.Add(pnlTopLeftBorder);
            pnlTop.Controls.Add(lineTop);
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Location = new Point(0, 0);
            pnlTop.Name = "pnlTop";
            pnlTop.Size = new Size(554, 64);
            pnlTop.TabIndex = 4;
            // 
            // lblÜberschrift
            // 
            lblÜberschrift.Dock = DockStyle.Fill;
            lblÜberschrift.Location = new Point(61, 0);
            lblÜberschrift.Name = "lblÜberschrift";
            lblÜberschrift.Size = new Size(432, 61);
            lblÜberschrift.TabIndex = 3;
            lblÜberschrift.Text = "Überschrift";
            lblÜberschrift.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlTopReightBorder
            // 
            pnlTopReightBorder.Dock = DockStyle.Right;
            pnlTopReightBorder.Image = ((Image) (resources.GetObject("pnlTopReightBorder.Image")));
            pnlTopReightBorder.Location = new Point(493, 0);
            pnlTopReightBorder.Name = "pnlTopReightBorder";
            pnlTopReightBorder.Size = new Size(61, 61);
            pnlTopReightBorder.SizeMode = PictureBoxSizeMode.StretchImage;
            pnlTopReightBorder.TabIndex = 2;
            pnlTopReightBorder.TabStop = false;
            // 
            // pnlTopLeftBorder
            // 
            pnlTopLeftBorder.Dock = DockStyle.Left;
            pnlTopLeftBorder.Location = new Point(0, 0);
            pnlTopLeftBorder.Name = "pnlTopLeftBorder";
            pnlTopLeftBorder.Size = new Size(61, 61);
            pnlTopLeftBorder.TabIndex = 1;
            // 
            // lineTop
            // 
            lineTop.Dock = DockStyle.Bottom;
            lineTop.Location = new Point(0, 61);
            lineTop.Name = "lineTop";
            lineTop.Size = new Size(554, 3);
            lineTop.TabIndex = 0;
            lineTop.TabStop = false;
            // 
            // pnlHack
            // 
            pnlHack.Location = new Point(8, 248);
            pnlHack.Name = "pnlHack";
            pnlHack.Size = new Size(24, 16);
            pnlHack.TabIndex = 4;
            // 
            // WizardFormular
            // 
            AutoScaleBaseSize = new Size(6, 14);
            CancelButton = buAbbrechen;
            ClientSize = new Size(554, 391);
            Controls.Add(tcWizard);
            Controls.Add(pnlBottom);
            Controls.Add(pnlTop);
            Controls.Add(pnlHack);
            Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((Byte) (0)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "WizardFormular";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "WizardFormular";
            pnlBottom.ResumeLayout(false);
            pnlTop.ResumeLayout(false);
            ((ISupportInitialize) (pnlTopReightBorder)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        #endregion
    }
}
