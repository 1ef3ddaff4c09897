/*
 * Narrows the inherited search panel to the documents tab. The constructor removes
 * tabPageBestellungen and tabPagePreisanfragen, takes dbConn from the user and creates the
 * BelegController. Each selection in lvBelege then loads that document into CurrentBeleg.
 * Erweitern switches the panel between its parent's width and the 368-pixel designed width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Belege;
using WaWi.Belege.Base;
using WaWi.Belege.BaseGUI;

namespace EDIFACT.Controls
{
    public class BelegeSuchPanel : BelegeSuchPanelBase
    {
        private BelegController belegController;
        private System.ComponentModel.IContainer components;

        public BelegeSuchPanel() : base()
        {
            InitializeComponent();

            // In the designer the constructor stops here, so both tab pages stay and no controller
            // is created.
            if (DesignMode)
                return;

            tabControl.TabPages.Remove(tabPageBestellungen);
            tabControl.TabPages.Remove(tabPagePreisanfragen);
            // dbConn is only assigned when a user is present.
            if (user != null)
                dbConn = user.Datenbankverbindung;
            belegController = BelegController.CreateBelegControllerStrong();
        }

        ~BelegeSuchPanel()
        {
            // The controller is released by Dispose, or by the finalizer if the panel is never disposed.
            belegController.Dispose();
        }

        public void SetBelegTyp(BelegTyp typ)
        {
            belegTyp = typ;
        }

        public override void Erweitern()
        {
            // The first call stretches the panel to Parent's width, so Parent must be set. The
            // next call returns it to 368, the width the designer gives the panel and its tab
            // control.
            if (Extended == false)
            {
                this.SetBounds(this.Bounds.X, this.Bounds.Y, this.Parent.Width, this.Bounds.Height);
                Extended = true;
            }
            else
            {
                this.SetBounds(this.Bounds.X, this.Bounds.Y, 368, this.Bounds.Height);
                Extended = false;
            }
        }

        private void lvBelege_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The focused item's Tag must hold the document ID as an int, because it is cast
            // directly before Lade_Beleg loads it.
            CurrentBeleg = belegController.Lade_Beleg((int)this.lvBelege.FocusedItem.Tag);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                belegController.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabControl.SuspendLayout();
            this.tabPagePreisanfragen.SuspendLayout();
            this.tabPageBelege.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tabControl.Size = new System.Drawing.Size(368, 376);
            // 
            // tabPagePreisanfragen
            // 
            this.tabPagePreisanfragen.Size = new System.Drawing.Size(360, 348);
            // 
            // lbFirma
            // 
            this.lbFirma.Size = new System.Drawing.Size(39, 15);
            this.lbFirma.Text = "Firma";
            // 
            // lvPreisanfragen
            // 
            this.lvPreisanfragen.Size = new System.Drawing.Size(360, 348);
            // 
            // lvBelege
            // 
            this.lvBelege.SelectedIndexChanged += new System.EventHandler(this.lvBelege_SelectedIndexChanged);
            // 
            // lvFolgeBelege
            // 
            this.lvFolgeBelege.Size = new System.Drawing.Size(0, 53);
            // 
            // BelegeSuchPanel
            // 
            this.Name = "BelegeSuchPanel";
            this.Size = new System.Drawing.Size(368, 520);
            this.tabControl.ResumeLayout(false);
            this.tabPagePreisanfragen.ResumeLayout(false);
            this.tabPageBelege.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
