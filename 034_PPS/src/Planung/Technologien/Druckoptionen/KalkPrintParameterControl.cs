/*
 * Shows the three print options as a check-box tree and turns their checked state into one integer
 * bit mask and back. FillKalkPrintView builds a fixed shape: TechnologiePosition as first root
 * with UnterPositionen as its only child, and TechnologieKurztext as second root. Flag relies on
 * exactly this shape, so the tree must be filled first. AfterCheck keeps a checked child under a
 * checked parent and raises ContentChanged, which isLoading silences while filling and while Flag
 * writes.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.Druckoptionen
{
    public partial class KalkPrintParameterControl : ZephirTreeView, IContentchangeableControl
    {
        /// <summary>
        /// True while the tree is changed from code, so AfterCheck raises no ContentChanged.
        /// </summary>
        bool isLoading = false;

        public event EventHandler ContentChanged;

        public KalkPrintParameterControl()
        {
            InitializeComponent();
            
        }

        public void FillKalkPrintView()
        {
            isLoading = true;

            Nodes.Clear();
            TreeNode root1 = new TreeNode(KalkPrintOptions.TechnologiePosition.Bezeichnung);
            root1.Tag = KalkPrintOptions.TechnologiePosition;

            TreeNode root2 = new TreeNode(KalkPrintOptions.UnterPositionen.Bezeichnung);
            root2.Tag = KalkPrintOptions.UnterPositionen;

            TreeNode root5 = new TreeNode(KalkPrintOptions.TechnologieKurztext.Bezeichnung);
            root5.Tag = KalkPrintOptions.TechnologieKurztext;

            root1.Nodes.Add(root2);
            Nodes.Add(root1);
            Nodes.Add(root5);
            ExpandAll();

            isLoading = false;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Int32 Flag
        {
            set
            {
                isLoading = true;
                bool oldProtected = Protected;

                // Protected is turned off while the three boxes are written and set back to its
                // old value afterwards.
                Protected = false;
                Nodes[0].Checked = (value & (Nodes[0].Tag as KalkPrintOptions).ID) != 0;
                // Once AfterCheck runs for the child, checking it also checks the parent, so a
                // value of 2 ends with both boxes checked and reads back as 3.
                Nodes[0].Nodes[0].Checked = (value & (Nodes[0].Nodes[0].Tag as KalkPrintOptions).ID) != 0;
                Nodes[1].Checked = (value & (Nodes[1].Tag as KalkPrintOptions).ID) != 0;
                Protected = oldProtected;

                isLoading = false;
            }            
            
            get
            {
                // ORs the IDs of the checked nodes; e.g. both roots checked gives 1 | 4 = 5, and
                // nothing checked gives 0.
                int retVal = 0;
                if (Nodes[0].Checked) 
                {
                    retVal = retVal | (Nodes[0].Tag as KalkPrintOptions).ID;
                }

                if (Nodes[0].Nodes[0].Checked)
                {
                    retVal = retVal | (Nodes[0].Nodes[0].Tag as KalkPrintOptions).ID;
                }

                if (Nodes[1].Checked)
                {
                    retVal = retVal | (Nodes[1].Tag as KalkPrintOptions).ID;
                }

                return retVal;
            }
        }

        private void KalkPrintParameterControl_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Checked && e.Node.Parent != null)
            {
                e.Node.Parent.Checked = true;
            }
            else if (!e.Node.Checked)
            {
                // Each cleared child runs this handler again, so the clearing reaches every level
                // below.
                foreach (TreeNode tn in e.Node.Nodes)
                {
                    tn.Checked = false;
                }
            }

            if (!isLoading && ContentChanged != null)
            {
                ContentChanged(this, EventArgs.Empty);
            }
        }

        private void KalkPrintParameterControl_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            // Re-expands at once, so the tree never stays collapsed.
            this.ExpandAll();
        }
    }
}
