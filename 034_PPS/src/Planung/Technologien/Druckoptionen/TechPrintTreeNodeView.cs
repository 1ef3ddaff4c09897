/*
 * Wraps a single TechPrintParamterControl that is docked to fill a user control. The inner control
 * is filled in the constructor, so its option tree is ready as soon as the view exists. Protected
 * and Flag are passed straight through to the inner control.
 */
using WindowsControlLibrary;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;

namespace PPS.Planung.Technologien.Druckoptionen
{
    public class TechPrintTreeNodeView : UserControl, IProtectableControl, IEmptyableControl
    {
        private IContainer components;
        private TechPrintParamterControl ucTechPrintParamterControl;

        public TechPrintTreeNodeView()
        {
            // InitializeComponent has to come first because it creates ucTechPrintParamterControl,
            // and only then can the tree be filled.
            this.InitializeComponent();
            this.ucTechPrintParamterControl.FillTechPrintTreeView();
        }

        #region IProtectableControl Members
        public bool Protected
        {
            get
            {
                return ucTechPrintParamterControl.Protected;
            }
            set
            {
                ucTechPrintParamterControl.Protected = value;
            }
        }
        #endregion

        #region IEmptyableControl Members

        public void Empty()
        {

        }

        #endregion

        /// <summary>
        /// Assigning this sets the inner control's checks without raising its ContentChanged, but
        /// the parent-and-child check cascade still applies.
        /// </summary>
        public int Flag
        {
            get
            {
                return ucTechPrintParamterControl.Flag;
            }
            set
            {
                ucTechPrintParamterControl.Flag = value;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ucTechPrintParamterControl = new PPS.Planung.Technologien.Druckoptionen.TechPrintParamterControl();
            this.SuspendLayout();
            // 
            // ucTechPrintParamterControl
            // 
            this.ucTechPrintParamterControl.BackColor = System.Drawing.SystemColors.Window;
            this.ucTechPrintParamterControl.CheckBoxes = true;
            this.ucTechPrintParamterControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucTechPrintParamterControl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ucTechPrintParamterControl.Location = new System.Drawing.Point(0, 0);
            this.ucTechPrintParamterControl.Name = "ucTechPrintParamterControl";
            this.ucTechPrintParamterControl.Protected = false;
            this.ucTechPrintParamterControl.ShowLines = false;
            this.ucTechPrintParamterControl.ShowPlusMinus = false;
            this.ucTechPrintParamterControl.ShowRootLines = false;
            this.ucTechPrintParamterControl.Size = new System.Drawing.Size(616, 352);
            this.ucTechPrintParamterControl.TabIndex = 0;
            // 
            // TechPrintTreeNodeView
            // 
            this.Controls.Add(this.ucTechPrintParamterControl);
            this.Name = "TechPrintTreeNodeView";
            this.Size = new System.Drawing.Size(616, 352);
            this.ResumeLayout(false);
        }
    }
}
