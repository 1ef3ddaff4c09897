using System;
using System.Collections.Generic;
using System.Linq;


using System.Windows.Forms;
using System.Drawing;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;
using FiBuModul.Base; 

namespace FiBuModul.AuswertungsAufbau.Bilanz
{
    /// <summary>
    /// Tree editor for balance sheet positions; each node's Tag holds the position's database ID as
    /// an int, and every edit is written through a Bilanzposition.
    /// </summary>
    public partial class BilanzTreeView : ZephirTreeView
    {
        private Bilanzposition      aktPosition;
        private FiBuModul.Base.BilanzSeite          seite;

        private System.Windows.Forms.ContextMenu context;
        private System.Windows.Forms.MenuItem menuAufklappen;
        private System.Windows.Forms.MenuItem menuLöschen;
        private System.Windows.Forms.MenuItem menuNeu;
        private System.Windows.Forms.MenuItem menuUmbenennen;
        private System.Windows.Forms.MenuItem menuZuklappen;

        DatabaseLibrary.DB_Connection dbConn = null;
        User user;
        int[,] gb1;
        private int letzteNodeID;
        private System.ComponentModel.IContainer components;

        public BilanzTreeView()
        {
            InitializeComponent();

            // Without a current user (for example at design time) no context menu or drag handlers
            // are attached, so the control stays inert.
            if (User.Current == null)
            {
                return;
            }

            // Kontextmenü am BaumControl anhängen
            context = new ContextMenu();
            context.MenuItems.Add(menuNeu           = new MenuItem(Sprachtools.Translate("Neue Bilanzposition"), new EventHandler(TreeItemContext_New)));
            context.MenuItems.Add(menuLöschen       = new MenuItem(Sprachtools.Translate("Löschen"),        new EventHandler(TreeItemContext_Löschen)));
            context.MenuItems.Add(menuUmbenennen    = new MenuItem(Sprachtools.Translate("Umbennen"),       new EventHandler(TreeItemContext_Umbenennen)));
            context.MenuItems.Add("-");
            context.MenuItems.Add(menuAufklappen    = new MenuItem(Sprachtools.Translate("Alles aufklappen"), new EventHandler(TreeItemContext_Aufklappen)));
            context.MenuItems.Add(menuZuklappen     = new MenuItem(Sprachtools.Translate("Alles zuklappen"), new EventHandler(TreeItemContext_Zuklappen)));

            ContextMenu = context;

            AfterLabelEdit += new NodeLabelEditEventHandler(AfterEdit);

            // DragDrop is wired in InitializeComponent, ItemDrag and DragOver here, so all three
            // only exist together when a user is present.
            this.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.BilanzTreeView_ItemDrag);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.BilanzTreeView_DragOver);


            Protected = false;

        }

        public User User
        {
            get
            {
                return user;
            }
            set
            {
                // Setting a user also takes over its database connection; assigning null keeps the
                // previous connection.
                user = value;
                if (user != null)
                {
                    this.dbConn = user.Datenbankverbindung;
                }
            }
        }

        public FiBuModul.Base.BilanzSeite Seite
        {
            set { seite = value; }
        }
        public int LetzteNodeID { get { return letzteNodeID; } set { letzteNodeID = value; } }

    #region Programmlogik

        /// <summary>
        /// Trägt einen TreeNode aus dem BilanztreeView aus.
        /// </summary>
        /// <param name="Node">Der aus dem Baum auszutragende Knoten.</param>
        private void DeleteNode(TreeNode Node)
        {
            try
            {
                // The Tag must be a boxed int; any other Tag makes the cast throw.
                Löschen((int)Node.Tag);
            }
            catch (Exception e)
            {
                ZephirEvents.Notification(e);
                // Rethrowing with "throw e" resets the stack trace; the caller also notifies, so
                // the error is reported twice.
                throw e;
            }
        }

        public void DeleteSelected()
        {
            // Tag 0 marks a node without a stored position, which is never deleted.
            if (this.SelectedNode == null || (int)this.SelectedNode.Tag == 0)
            {
                return;
            }

            if (
                MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die Bilanzposition wirklich löschen?"), 
                    Sprachtools.Translate("Position löschen"), 
                    MessageBoxButtons.OKCancel) 
                == DialogResult.OK)
            {
                try
                {
                    // The database delete runs first, so the node stays in the tree when it
                    // throws; Löschen returns false on a constraint conflict, and the node is
                    // then kept as well.
                    if (Löschen((int)this.SelectedNode.Tag))
                    {
                        this.SelectedNode.Remove();
                    }
                }
                catch (Exception e)
                {
                    ZephirEvents.Notification(e);
                }
            }
        }
        private void Füllen(DatabaseLibrary.ZephirDataTable Bilanz)
        {
            // Reads each row's first two integer columns into gb1; an empty table leaves gb1 as it
            // was.
            int i = Bilanz.RowCount; //filling local var to avoid excessive calling of the Sql-Proc via property
            if (i == 0) return;
            gb1 = new int[i,2];
            i = 0;
            Bilanz.First();
            while (!Bilanz.EOF)
            {
                this.gb1[i, 0] = Bilanz.GetInt32(0);
                this.gb1[i, 1] = Bilanz.GetInt32(1);
                ++i;
                Bilanz.Next();
            }
        }
        public void InsertChildNode()
        {
            int EbeneID = 0;            
            int NodeHaut = 0;
            int NodeNr = 0;
            int Kontentiefe = 0;
            int Ordnungszahl = 0;
            FiBuModul.Base.BilanzSeite bilSeite = seite;

            // Every new position starts with the default name from Kategorie.NeuerStamm and is
            // renamed afterwards.
            string Bez = Kategorie.NeuerStamm;

            TreeNode tn = new TreeNode(Bez);
            if (this.SelectedNode == null)
            {
                //wenn Baum noch "leer"
                NodeHaut = 1;
                NodeNr = 0;
                Kontentiefe = 0;
                Nodes.Add(tn);
            }
            else
            {
                // A selection at depth 2 is moved to its parent, so new nodes never go deeper than
                // the third level.
                int EbenenTiefe = ErmittleKnotentiefe(SelectedNode);
                if (EbenenTiefe == 2)
                {
                    SelectedNode = SelectedNode.Parent;
                }

                if (EbenenTiefe == 0)
                {   //Kind einer Liste
                    // At depth 0 the new node gets NodeHaut from the root's 1-based index and
                    // NodeNr from the child count plus one.
                    NodeHaut = this.SelectedNode.Index + 1;
                    NodeNr = this.SelectedNode.Nodes.Count + 1;
                    Kontentiefe = 0;
                }
                else
                {
                    NodeHaut = this.SelectedNode.Parent.Index + 1;
                    NodeNr = this.SelectedNode.Index + 1;
                    Kontentiefe = this.SelectedNode.Nodes.Count + 1;
                    
                }           

                this.SelectedNode.Nodes.Add(tn);
                
            }
            // EbeneID is always 0 here, so for example NodeHaut 2 and NodeNr 3 give 0*1000 + 2*100
            // + 3 = 203; a root gets Ordnungszahl = NodeHaut.
            if (NodeNr != 0)
            {
                Ordnungszahl = (EbeneID * 1000) + (NodeHaut * 100) + NodeNr;
            }
            else if (NodeHaut != 0)
            {
                Ordnungszahl = (EbeneID * 10) + (NodeHaut);
            }

            // The constructor is given the SKR ID from the global FiBu parameters and the chosen
            // side, then its ID is stored in the Tag.
            aktPosition = new Bilanzposition(User,Bez, EbeneID, NodeHaut, NodeNr, Kontentiefe, 
                FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKR.ID, Ordnungszahl, bilSeite);
            tn.Tag = aktPosition.ID;
            tn.Text = aktPosition.Bezeichnung;            
            this.ExpandAll();
        }
        public void InsertNode(string Bez, int ParentID)
        {
            try
            {
                TreeNode tn = new TreeNode(Bez);

                this.aktPosition = new Bilanzposition(ParentID, Bez, this.seite);
                tn.Tag = aktPosition.ID;
                tn.Text = aktPosition.Bezeichnung;


                if (SelectedNode == null)
                {
                    //wenn Baum noch "leer"
                    this.Nodes.Add(tn);
                }
                else
                {
                    // The new node goes under the selection; at the third level or below it
                    // becomes a sibling instead, keeping the depth limit.
                    if (SelectedNode != null && SelectedNode.Parent != null && SelectedNode.Parent.Parent != null)
                    {
                        SelectedNode.Parent.Nodes.Add(tn);
                    }
                    else
                    {
                        SelectedNode.Nodes.Add(tn);
                    }
                }
                this.SelectedNode = tn;
                // Starting a label edit right away lets the user replace the default name;
                // AfterEdit then saves it.
                tn.BeginEdit();
                this.letzteNodeID = ParentID;
            }
            catch (Exception e)
            {
                ZephirEvents.Notification(e);
            }
        }
        private bool Löschen(int PK)
        {
            try { 
                // A ZephirConstraintException means the position is still referenced; the user is
                // told and false is returned.
                aktPosition = new Bilanzposition(user, PK); 
                aktPosition.Delete(); 
            } 
            catch (ZephirConstraintException) 
            { 
                ZephirEvents.Notification(Sprachtools.Translate("Diese Position kann nicht gelöscht werden, da sie bereits verwendet wird.")); 
                return false; 
            }
            finally
            { 
                // aktPosition may still hold an earlier object if the constructor threw, so that
                // one leaves edit mode then.
                if(aktPosition != null)
                    aktPosition.LeaveEditmode(); 
            } 
            return true;
        }


        private void RenameSelected()
        {
            if (this.SelectedNode == null)
            {
                return;
            }
            this.SelectedNode.BeginEdit();
        }

        private void AfterEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Cancelled edits never reach the database.
            if (e.CancelEdit)
            {
                return;
            }

            try
            {
                if (e != null && DatensatzToolkit.IsValidID((int)e.Node.Tag))
                {
                    aktPosition = new Bilanzposition(user, (int)e.Node.Tag);

                    // A null Label means the text was not changed, so the current node text is
                    // saved again.
                    aktPosition.Rename(e.Label == null ? e.Node.Text : e.Label);
                }
            }
            catch (System.ApplicationException appe)
            {
                ZephirEvents.Notification(appe);
                e.CancelEdit = true;
                // After a rejected name the editor reopens so the user can correct it.
                e.Node.BeginEdit();
            }
            finally
            { 
                if(aktPosition != null)
                    aktPosition.LeaveEditmode(); 
            } 
        }

    #endregion

    #region Events

        /// <summary>
        /// Represents the method that will handle the System.Windows.Forms.Control.DragDrop
        /// event of a System.Windows.Forms.Control
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// A System.Windows.Forms.DragEventArgs that contains the event data.
        /// </param>
        protected
        void BilanzTreeView_DragDrop(
                object sender,
                System.Windows.Forms.DragEventArgs e)
        {
            // Check whether the Data of the event object
            // (System.Windows.Forms.DragEventArgs e) includes a System.Windows.Forms.TreeNode.
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false)) 
            { 
                // Drop coordinates come in screen space and must be mapped to client space before
                // GetNodeAt.
                Point pointTargetTreeViewClientPosition; 
                // The TreeNode that is being dragged.
                TreeNode nodeDraggedNode;

                pointTargetTreeViewClientPosition =                    
                        // Maps the current mouse position from screen coordinates
                        // to the client coordinates of this TreeView.
                        this.PointToClient(
                                new Point(e.X, e.Y)
                                );

                // The node at the drop position.
                TreeNode TargetNode = this.GetNodeAt(pointTargetTreeViewClientPosition);                                

                nodeDraggedNode =
                        (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode"); 

                // Check whether the node is dropped onto another node.
                if (TargetNode != null && !TargetNode.Equals(nodeDraggedNode))  
                {
                    // Check whether the source node already contains the target node.
                    if (!IstNachfahre(TargetNode, nodeDraggedNode))
                    {

                        Bilanzposition Qst = new Bilanzposition(this.user, (int)nodeDraggedNode.Tag);
                        Bilanzposition Knot = new Bilanzposition(this.user, (int)TargetNode.Tag);

                        //Methode zum Verschieben
                        if (Bilanzposition.Verschieben(user, Qst, Knot))
                        {  
                            // Attach a copy of the dragged node to the target node.
                            TargetNode.Nodes.Add((TreeNode)nodeDraggedNode.Clone()); 
                            // Expand the tree so the user can see the dropped child.
                            this.ExpandAll();  
                            // Remove the dragged node from the source.
                            nodeDraggedNode.Remove();
                        }
                    }
                }
            }
        }

        private static bool IstNachfahre(TreeNode node, TreeNode vorfahre)
        {
            for (TreeNode p = node.Parent; p != null; p = p.Parent)
            {
                if (p == vorfahre)
                {
                    return true;
                }
            }
            return false;
        }

        // Evente der Bilanz TreeViews
        /// <summary>
        /// Represents the method that will handle the System.Windows.Forms.Control.DragOver
        /// event of a System.Windows.Forms.Control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// A System.Windows.Forms.DragEventArgs that contains the event data.
        /// </param>
        protected
        void BilanzTreeView_DragOver(
                object sender,
                System.Windows.Forms.DragEventArgs e)
        {
            // This code sets the drag effect to indicate that a move effect is valid.
            // The move effect is part of the System.Windows.Forms.DragDropEffects
            // object included in the drag-and-drop operation.
            e.Effect = DragDropEffects.Move;

        }

        /// <summary>
        /// Represents the method that will handle the System.Windows.Forms.Control.ItemDrag
        /// event of a System.Windows.Forms.Control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// A System.Windows.Forms.ItemDragEventArgs that contains the event data.
        /// </param>
        protected 
        void BilanzTreeView_ItemDrag(
                object sender,
                System.Windows.Forms.ItemDragEventArgs e)
        {
            // Passing the TreeNode itself gives DragDrop its TreeNode format.
            this.DoDragDrop(e.Item, DragDropEffects.Move); 
        }

//Events ContextMenü
        private void TreeItemContext_Aufklappen(object sender, EventArgs e)
        {
            this.ExpandAll();
        }
        private void TreeItemContext_Löschen(object sender, EventArgs e)
        {
            this.DeleteSelected();
        }
        private void TreeItemContext_New(object sender, EventArgs e)
        {
            this.InsertChildNode();            
        }
        private void TreeItemContext_Umbenennen(object sender, EventArgs e)
        {
            this.RenameSelected();
        }
        private void TreeItemContext_Zuklappen(object sender, EventArgs e)
        {
            this.CollapseAll();
        }
    #endregion
    
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    #region Designer generated Code
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BilanzTV
            // 
            this.LabelEdit = true;
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.BilanzTreeView_DragDrop);
            this.ResumeLayout(false);

        }
        #endregion
    #endregion
    }
}
