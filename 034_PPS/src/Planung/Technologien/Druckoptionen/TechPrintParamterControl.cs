/*
 * Shows the print options as a checkbox tree and turns the checked nodes into an int flag and
 * back. FillTechPrintTreeView must run first, because Flag only walks existing nodes that carry an
 * EnumWrapper tag. The AfterCheck handler keeps the tree consistent: checking a node checks its
 * parent, and unchecking a node clears its children. It raises ContentChanged unless isLoading is
 * set. The isLoading flag is set during filling and while Flag is assigned. Collapsing is undone
 * at once, so the tree stays fully expanded.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.Druckoptionen
{
    public class TechPrintParamterControl : ZephirTreeView, IContentchangeableControl
    {
        /// <summary>
        /// True while the tree is filled or Flag is assigned, so that check changes made in code
        /// raise no ContentChanged.
        /// </summary>
        private bool isLoading;
        private IContainer components;

        public event EventHandler ContentChanged;

        public TechPrintParamterControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Clears all nodes, so any earlier checks are lost. The roots are TechKurzText,
        /// TechLangText and TechPosition. Under TechPosition sit the two text options, MatPos, Res
        /// and BgPos, and each of the last three holds its own Kurztext node.
        /// </summary>
        public void FillTechPrintTreeView()
        {
            this.isLoading = true;
            this.Nodes.Clear();
            TreeNode techKurzTextNode = new TreeNode(TechPrintOptions.TechKurzText.Bezeichnung);
            techKurzTextNode.Tag = TechPrintOptions.TechKurzText;
            TreeNode techLangTextNode = new TreeNode(TechPrintOptions.TechLangText.Bezeichnung);
            techLangTextNode.Tag = TechPrintOptions.TechLangText;
            TreeNode techPosNode = new TreeNode(TechPrintOptions.TechPosition.Bezeichnung);
            techPosNode.Tag = TechPrintOptions.TechPosition;
            TreeNode techPosKurzTextNode = new TreeNode(TechPrintOptions.TechPositionKurzText.Bezeichnung);
            techPosKurzTextNode.Tag = TechPrintOptions.TechPositionKurzText;
            TreeNode techPosLangTextNode = new TreeNode(TechPrintOptions.TechPositionLangText.Bezeichnung);
            techPosLangTextNode.Tag = TechPrintOptions.TechPositionLangText;
            TreeNode matPosNode = new TreeNode(TechPrintOptions.MatPos.Bezeichnung);
            matPosNode.Tag = TechPrintOptions.MatPos;
            TreeNode matPosBemNode = new TreeNode(TechPrintOptions.MatPosBem.Bezeichnung);
            matPosBemNode.Tag = TechPrintOptions.MatPosBem;
            TreeNode ressNode = new TreeNode(TechPrintOptions.Res.Bezeichnung);
            ressNode.Tag = TechPrintOptions.Res;
            TreeNode resBemNode = new TreeNode(TechPrintOptions.ResBem.Bezeichnung);
            resBemNode.Tag = TechPrintOptions.ResBem;
            TreeNode bgNode = new TreeNode(TechPrintOptions.BgPos.Bezeichnung);
            bgNode.Tag = TechPrintOptions.BgPos;
            TreeNode bgBemNode = new TreeNode(TechPrintOptions.BgPosBem.Bezeichnung);
            bgBemNode.Tag = TechPrintOptions.BgPosBem;

            // Nesting each Kurztext node under its position node means that unchecking the
            // position also clears its Kurztext, and checking the Kurztext also checks the
            // position.
            matPosNode.Nodes.Add(matPosBemNode);
            ressNode.Nodes.Add(resBemNode);
            bgNode.Nodes.Add(bgBemNode);

            techPosNode.Nodes.Add(techPosKurzTextNode);
            techPosNode.Nodes.Add(techPosLangTextNode);
            techPosNode.Nodes.Add(matPosNode);
            techPosNode.Nodes.Add(ressNode);
            techPosNode.Nodes.Add(bgNode);

            this.Nodes.Add(techKurzTextNode);
            this.Nodes.Add(techLangTextNode);
            this.Nodes.Add(techPosNode);

            this.ExpandAll();
            this.isLoading = false;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Flag
        {
            get
            {
                int flag = 0;
                BuildFlag(ref flag, Nodes);
                return flag;
            }
            set
            {
                // The AfterCheck cascade still runs here; only the event is held back. SetFlag
                // sets a parent before its children, so a child bit re-checks its parent:
                // assigning 8 (TechPositionKurzText) reads back as 12, because TechPosition (4)
                // gets checked too.
                this.isLoading = true;
                SetFlag(value, Nodes);
                this.isLoading = false;
            }
        }


        private void TechPrintParamterControl_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Checking a node checks its parent, which fires this handler again and so climbs to
            // the root. Unchecking a node unchecks its direct children, each of which fires again,
            // so the whole subtree is cleared: unchecking TechPosition clears all eight nodes
            // below it. Outside loading, each of these nested changes raises its own
            // ContentChanged.
            if (e.Node.Checked && e.Node.Parent != null)
            {
                e.Node.Parent.Checked = true;
            }
            else if (!e.Node.Checked)
            {
                foreach (TreeNode tn in e.Node.Nodes)
                {
                    tn.Checked = false;
                }
            }
            if (!this.isLoading && this.ContentChanged != null)
            {
                this.ContentChanged(this, EventArgs.Empty);
            }
        }

        private void TechPrintParamterControl_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            // With no plus/minus buttons shown, this keeps every node visible.
            this.ExpandAll();
        }
        /// <summary>
        /// ORs the IDs of checked tagged nodes, for example TechPosition and MatPos checked give
        /// 4|32 = 36. It descends only below nodes tagged with an EnumWrapper, and an unchecked
        /// node's children are still visited.
        /// </summary>
        private static void BuildFlag(ref int flag, TreeNodeCollection tnc)
        {
            foreach (TreeNode tn in tnc)
            {
                if (tn.Tag is EnumWrapper)
                {
                    if (tn.Checked)
                    {
                        flag |= ((EnumWrapper)(tn.Tag)).ID;
                    }
                    BuildFlag(ref flag, tn.Nodes);
                }
            }
        }
        /// <summary>
        /// Checks each tagged node exactly when its bit is set in the flag, and handles parents
        /// before their children; subtrees under untagged nodes are left untouched.
        /// </summary>
        private static void SetFlag(int flag, TreeNodeCollection tnc)
        {
            foreach (TreeNode tn in tnc)
            {
                if (tn.Tag is EnumWrapper)
                {
                    tn.Checked = (flag & ((EnumWrapper)(tn.Tag)).ID) != 0;
                    SetFlag(flag, tn.Nodes);
                }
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

        /// <summary>
        /// The AfterCheck and AfterCollapse handlers are wired here, so the check cascade and the
        /// forced expansion depend on this method running in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TechPrintParamterControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxes = true;
            this.ShowLines = false;
            this.ShowPlusMinus = false;
            this.ShowRootLines = false;
            this.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TechPrintParamterControl_AfterCheck);
            this.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.TechPrintParamterControl_AfterCollapse);
            this.ResumeLayout(false);
        }
    }
}
