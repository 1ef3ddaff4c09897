using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Fenvito;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PersonalModul.Unternehmensstruktur
{
    /// <summary>
    /// Zusammenfassung für BereicheTreeView.
    /// </summary>
    public partial class BereicheTreeView : System.Windows.Forms.TreeView
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ImageList imageList;
        private event EventHandler hinzufügen;
        private event EventHandler hauptbereich;

        private ContextMenu context;
        private MenuItem menuNeuerBereich;
        private MenuItem menuNeu;
        private MenuItem menuLöschen;
        private MenuItem menuBearbeiten;
        private MenuItem menuAufklappen;
        private MenuItem menuZuklappen;
        private DB_Connection dbConn;
        private User user;

        private Bereich aktBereich;

        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BereicheTreeView));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			// 
			// BereicheTreeView
			// 
			this.ImageIndex = 0;
			this.ImageList = this.imageList;
			this.SelectedImageIndex = 0;
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Ereignis außerhalb um einen Unterbereich zu erstellen.
        /// </summary>
        public event System.EventHandler NeuerUnterbereich
        {
            add { hinzufügen += value; } 
            remove { hinzufügen -= value; }
        }

        /// <summary>
        /// Ereignis außerhalb der Klasse um einen Hauptbereich zu erstellen.
        /// </summary>
        public event System.EventHandler NeuerHauptbereich
        {
            add { hauptbereich += value; } 
            remove { hauptbereich -= value; }
        }

        /// <summary>
        /// Der Benutzer, dessen Datenbankverbindung verwendet wird.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public User User
        {
            get
            {
                return this.user;
            }
            set
            {
                // A null value throws here, because Datenbankverbindung is read without a check.
                user       = value;
                dbConn     = user.Datenbankverbindung;
            }
        }

        /// <summary>
        /// Der Konstruktor
        /// </summary>
		public BereicheTreeView()
		{
            //
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

            context = new ContextMenu();
            context.MenuItems.Add(this.menuNeuerBereich = new MenuItem(Sprachtools.Translate("Neuer Bereich"), new EventHandler(this.TreeItemContext_NewRoot)));
            context.MenuItems.Add(this.menuNeu          = new MenuItem(Sprachtools.Translate("Neu"),           new EventHandler(this.TreeItemContext_New)));
            context.MenuItems.Add(this.menuLöschen      = new MenuItem(Sprachtools.Translate("Löschen"),       new EventHandler(this.TreeItemContext_Löschen)));
            context.MenuItems.Add(this.menuBearbeiten   = new MenuItem(Sprachtools.Translate("Bearbeiten"),    new EventHandler(this.TreeItemContext_Bearbeiten)));
            context.MenuItems.Add("-");
            context.MenuItems.Add(this.menuAufklappen   = new MenuItem(Sprachtools.Translate("Alles Aufklappen"), new EventHandler(this.TreeItemContext_Aufklappen)));
            context.MenuItems.Add(this.menuZuklappen    = new MenuItem(Sprachtools.Translate("Alles Zuklappen"), new EventHandler(this.TreeItemContext_Zuklappen)));
            this.ContextMenu = context;
            try
            {
                // AllowDrop can throw when the thread is not STA. The failure is logged so
                // construction can still finish.
                this.AllowDrop = true;                
            }
            catch(Exception ex)
            {
                WindowsControlLibrary.Misc.Logger.Log(ex);
            }
            this.ItemDrag   += new ItemDragEventHandler(this.BereicheTreeView_ItemDrag);
            this.DragOver   += new DragEventHandler(this.BereicheTreeView_DragOver);
            this.DragDrop   += new DragEventHandler(this.BereicheTreeView_DragDrop);
        }

        /// <summary>
        /// Der Eventhandler der bei einem click auf das Menu für einen neuen Hauptbereich ausgeführt wird
        /// </summary>
        private void TreeItemContext_NewRoot(object sender, EventArgs e)
        {
            if( hauptbereich != null )
                hauptbereich(this, EventArgs.Empty);
        }

        /// <summary>
        /// Der Eventhandler der bei einem click auf das Menu für einen neuen Teilbereich ausgeführt wird
        /// </summary>
        private void TreeItemContext_New(object sender, EventArgs e)
        {
            if( hinzufügen != null )
                hinzufügen(this, EventArgs.Empty);
        }

        /// <summary>
        /// Der Eventhandler der bei einem click auf das Menu zum Löschen ausgeführt wird
        /// </summary>
        private void TreeItemContext_Löschen(object sender, EventArgs e)
        {
            this.DeleteSelected();
        }

        /// <summary>
        /// Der Eventhandler der bei einem click auf das Menu zum Bearbeiten ausgeführt wird
        /// </summary>
        private void TreeItemContext_Bearbeiten(object sender, EventArgs e)
        {
            this.BearbeitenSelected();
        }

        /// <summary>
        /// Der Eventhandler der bei einem click auf den Menueintrag Alle Aufklappen ausgeführt wird.
        /// </summary>
        private void TreeItemContext_Aufklappen(object sender, EventArgs e)
        {
            this.ExpandAll();
        }

        /// <summary>
        /// Der Eventhandler der bei einem click auf den Menueintrag Alle Zuklappen ausgeführt wird.
        /// </summary>
        private void TreeItemContext_Zuklappen(object sender, EventArgs e)
        {
            this.CollapseAll();
        }

        /// <summary>
        /// Die Init -Funktion dieses Treeviews
        /// </summary>
        public void Init(int bereichTyp)
        {
            // ID 0 marks the root, and DeleteSelected refuses to delete it. The type set here is
            // passed to every unit later created by InsertNode.
            aktBereich = new Bereich(0);
            aktBereich.typID = bereichTyp;

            Nodes.Clear();
            Füllen(Bereich.GetListe(), this.Nodes, 0, 2);
            ExpandAll();
		}

        /// <summary>
        /// Legt einen neuen Bereich an und fügt ihn in den Baum ein
        /// </summary>
        public void InsertNode(string bez, int parentID)
        {
            try
            {
                Bereich parent = new Bereich(parentID);
                Bereich b;
                // Before Init has run, new units are created with type 0.
                // AddChild turns parent into the new child, which takes the parent's currency, tariff and address.
                b = parent;
                parent.AddChild(bez, aktBereich == null ? 0 : aktBereich.typID, parent.WährungID, parent.EnergieTarif, false,
                    WindowsControlLibrary.Belege.NiederlassungsTyp.KeineNiederlassung, parent.Anschrift ?? new WindowsControlLibrary.AnschriftControls.Anschrift(), false, parent.Email, parent.Web);

                TreeNode nd = new TreeNode(bez);

                // A parent of 0 adds a top-level node. Any other parent ID is only used for the
                // database row; the visible node goes under the selected node, or the first node
                // if none is selected, so the caller must pass the selected node's ID.
                if(parentID == 0)
                    Nodes.Add(nd);
                else
                {
                    Current().Nodes.Add(nd);
                    Current().Expand();
                }

                // Tag always holds the unit ID as an int; DeleteSelected, DeleteNode and DragDrop
                // cast it back with (int).
                nd.Tag = b.BereichID;
                this.SelectedNode = nd;
                Select();
            }
            catch(Exception ex)
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Löscht den selektierten Bereich in der Datenbank.
        /// </summary>
        public void DeleteSelected()
        {
            // The unboxing cast throws if a node has no int Tag.
            if( this.SelectedNode == null || (int)this.SelectedNode.Tag == 0 )
                return;
            if( MessageBox.Show(Sprachtools.Translate("Möchten Sie diesen Bereich wirklich löschen?"), Sprachtools.Translate("Bereich löschen"), MessageBoxButtons.OKCancel) == DialogResult.OK )
            {
                try
                {
                    // The database delete comes first; the node is only removed from the tree if
                    // DeleteNode does not throw.
                    this.DeleteNode(Current());
                    Current().Remove();
                }
                catch(Exception ex)
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Löschen"));
                }
            }
        }

        /// <summary>
        /// Builds the tree from a flat list ordered depth-first, where each entry carries its depth
        /// in Level. Returns the index of the last entry it consumed, so the caller's loop resumes
        /// one past it. Level 1 entries are never shown; level-2 entries become the top nodes
        /// because Init starts at level 2.
        /// </summary>
        private int Füllen(System.Collections.IList bereiche, TreeNodeCollection tnc, int id, int level)
        {
            TreeNodeCollection treeNodeCollection = tnc;
            int i = id;
            for( ; i < bereiche.Count; i++ )
            {
                Bereich bereich = (Bereich)bereiche[i];
                
                // A deeper entry belongs under the node added just before it, so recursion
                // continues into treeNodeCollection, which points at that node's children.
                if( bereich.Level > level )
                    i = Füllen(bereiche, treeNodeCollection, i, level+1);
                else
                {
                    // A shallower entry ends this branch; returning i-1 lets the caller's i++
                    // revisit the same entry at its own level. The Level > 1 check keeps a level-1
                    // entry from ending the branch.
                    if( bereich.Level < level & bereich.Level > 1 )
                        return i-1;
                    if ( bereich.Level != 1 )
                    {
                        TreeNode tnd = new TreeNode(bereich.Bezeichnung);
                        tnd.Tag = bereich.BereichID;
                        // New entries at this level go into tnc, but deeper entries that follow
                        // are added to this node's children.
                        treeNodeCollection = tnd.Nodes;
                        tnc.Add(tnd);
                    }
                }
            }
            // At the end of the list this returns Count-1, so every caller's loop also ends.
            return i-1;
        }

        private void DeleteNode(TreeNode node)
        {
            // The children are deleted before their parent, and each deleted child is removed
            // from the tree. If a child is in use, the exception stops the walk and its ancestors stay.
            TreeNode[] kinder = new TreeNode[node.Nodes.Count];
            node.Nodes.CopyTo(kinder, 0);
            foreach( TreeNode tn in kinder )
            {
                DeleteNode(tn);
                tn.Remove();
            }
            if( !Löschen((int)node.Tag) )
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen des Bereiches {0}", Bereich.FullPath((int)node.Tag)));
        }

        /// <summary>
        /// Returns false only for a constraint violation, meaning the unit is still in use. Other
        /// exceptions propagate to the caller.
        /// </summary>
        private bool Löschen(int pk)
        {
            try
            {
                new Bereich(pk).Delete();
            }
            catch(ZephirConstraintException)
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Dieser Bereich kann nicht gelöscht werden da er bereits verwendet wird."));
                return false;
            }
            return true;
        }

        private void BearbeitenSelected()
        {
            if( this.SelectedNode == null ) return;
            // Editing is routed through the DoubleClick event, so whoever handles double-clicks
            // opens the editor.
            OnDoubleClick(null);
        }

        private TreeNode Current()
        {
            if( this.SelectedNode != null )
                return this.SelectedNode;
            // Throws if the tree is empty.
            return this.Nodes[0];
        }

        /// <summary>
        /// The base implementation is not called, so the normal MouseUp handling is skipped. Click
        /// is raised only for a release on empty space.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if( this.GetNodeAt(e.X, e.Y) == null)
                this.OnClick(e);
        }

        private void BereicheTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void BereicheTreeView_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        private void BereicheTreeView_DragDrop(object sender, DragEventArgs e)
        {
            if( e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false) )
            {
                Point pos = this.PointToClient(new Point(e.X, e.Y));
                TreeNode target = this.GetNodeAt(pos);

                TreeNode sel = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                // Rejects dropping onto nothing, onto itself, or onto one of its direct children.
                // Deeper descendants are not checked here.
                if( target == null || target.Equals(sel) || sel.Nodes.Contains(this.GetNodeAt(pos)) ) return;

                Bereich verschieben = new Bereich((int)sel.Tag);
                Bereich ziel        = new Bereich((int)target.Tag);

                // The tree is only changed after the move succeeds in the database. The clone
                // carries the whole subtree and its Tags, and the original is removed afterwards.
                if( Bereich.Verschieben(verschieben, ziel) )
                {
                    target.Nodes.Add((TreeNode)sel.Clone());
                    ExpandAll();
                    sel.Remove();
                }
            }
        }
	}
}
