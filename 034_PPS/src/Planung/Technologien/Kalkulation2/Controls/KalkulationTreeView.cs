/*
 * A tree list view whose nodes cannot be expanded or collapsed unless IsLoading is true. Code that
 * opens or closes nodes itself sets IsLoading first and resets it afterwards. The two cancel
 * handlers are attached in InitializeComponent.
 */
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls.TreeListView;


namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
    [DesignerCategory("Form")]
    public class KalkulationTreeView : PPSComponentTreeView
    {
        #region Properties
        private bool isLoading;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// While this is false, the handlers below cancel both expanding and collapsing.
        /// </summary>
        public bool IsLoading
        {
            set { isLoading = value; }
            get { return isLoading; }
        }
        #endregion

        #region Konstruktoren
        public KalkulationTreeView()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Routinen
        #region Event-Handler
        /// <summary>
        /// Cancels any expand request unless isLoading is set; the collapse handler below follows
        /// the same rule.
        /// </summary>
        private void KalkulationTreeView_BeforeExpand(object sender, TreeListViewCancelEventArgs e)
        {
            e.Cancel = !isLoading;
        }

        private void KalkulationTreeView_BeforeCollapse(object sender, TreeListViewCancelEventArgs e)
        {
            e.Cancel = !isLoading;
        }
        #endregion
        #endregion

        #region Vom Windows.Forms-Designer generierter Code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // KalkulationTreeView
            //
            this.BeforeExpand += new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewCancelEventHandler(this.KalkulationTreeView_BeforeExpand);
            this.BeforeCollapse += new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewCancelEventHandler(this.KalkulationTreeView_BeforeCollapse);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
