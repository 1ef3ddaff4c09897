using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace AnlagenBuchhaltung.Kategorien
{
    /// <summary>
    /// Zusammenfassung für KategorieTreeView.
    /// </summary>
    public class KategorieTreeView : TreeView
    {
        #region KategorieTreeView
        #region Mitglieder
        private DB_Connection dbConn;
        private User user;

        /// <summary>
        /// Kategorie-Instanz, beim Init mit der Wurzelkategorie belegt
        /// </summary>
        private Kategorie aktKategorie;
        private System.Windows.Forms.MenuItem menuAufklappen;
        private System.Windows.Forms.MenuItem menuBearbeiten;
        private System.Windows.Forms.MenuItem menuLöschen;
        private System.Windows.Forms.MenuItem menuNeu;
        private System.Windows.Forms.MenuItem menuNeueKategorie;
        private System.Windows.Forms.MenuItem menuZuklappen;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ContextMenu context;

        #endregion
        #region Constructors/Destructors

        public KategorieTreeView()
        {
            InitializeComponent();
            if (User.Current == null) return;

            context.MenuItems.Add(menuNeueKategorie = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Neue Kategorie"), new System.EventHandler(this.TreeItemContext_NewRoot)));
            context.MenuItems.Add(menuNeu = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Neu"), new System.EventHandler(this.TreeItemContext_New)));
            context.MenuItems.Add(menuLöschen = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Löschen"), new System.EventHandler(this.TreeItemContext_Löschen)));
            context.MenuItems.Add(menuBearbeiten = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Bearbeiten"), new System.EventHandler(this.TreeItemContext_Bearbeiten)));
            context.MenuItems.Add("-");
            context.MenuItems.Add(menuAufklappen = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Alles aufklappen"), new System.EventHandler(this.TreeItemContext_Aufklappen)));
            context.MenuItems.Add(menuZuklappen = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Alles zuklappen"), new System.EventHandler(this.TreeItemContext_Zuklappen)));
            ContextMenu = context;
        }
        #endregion
        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]/*Designer killen*/
        public User User
        {
            get { return user; }
            set
            {
                if (value == null) return;
                user = value;
                dbConn = user.Datenbankverbindung;
            }
        }
        #endregion
        #region Methoden
        #region Hilfsfunktionen
        /// <summary>
        /// Do same as Edit Entry
        /// </summary>
        private void BearbeitenSelected()
        {
            if (SelectedNode == null) return;
            OnDoubleClick(null);
        }
        /// <summary>
        /// Da bei Wurzel-Objekten MouseDown kein zugewiesenes Node
        /// zurückgibt und somit kein ContextMenu angezeigt werden kann
        /// wird hier überprüft ob das Root-Objekt angeklickt wurde und bei
        /// true eben diesen zurückgegeben.
        /// </summary>
        private TreeNode Current()
        {
            if (SelectedNode != null)
                return SelectedNode;
            return Nodes[0];
        }

        private void DeleteNode(TreeNode Node)
        {
            foreach (TreeNode t in Node.Nodes)
                DeleteNode(t);
            if (!Löschen((int)Node.Tag))
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der Kategorie {0}", Kategorie.FullPath(User.Current, (int)Node.Tag)));

        }

        public void DeleteSelected()
        {
            if (SelectedNode == null) return;

            if (SelectedNode == null || (int)SelectedNode.Tag == 0)
            {
                //No need to ask
                return;
            }

            if ((MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Kategorie wirklich löschen?"), Sprachtools.Translate("Kategorie löschen"), MessageBoxButtons.OKCancel) == DialogResult.OK))
            {
                try
                {
                    /*Child Knoten mit anhängen lassen*/
                    DeleteNode(Current());
                    Current().Remove();
                }
                catch (Exception e)
                {
                    ZephirEvents.Notification(e, Sprachtools.Translate("Fehler beim Löschen"));
                }
                
            }
        }

        /// <summary>
        /// Recursive Tree Population Maschine 
        /// </summary>
        /// <param name="Kategorien">Liste der Kategorien</param>
        /// <param name="TNC">Aktuele TreeNodeCollection</param>
        /// <param name="ID">Position in der Liste</param>
        /// <param name="Level">Ebene</param>
        /// <returns>ID der zuletzt bearbeiteten Kategorie in der Liste</returns>
        protected int Füllen(IList Kategorien, TreeNodeCollection TNC, int ID, int Level)
        {
            var tncTempCol = TNC;
            for (var i = ID; i < Kategorien.Count; i++)
            {
                var kategorie = (Kategorie)Kategorien[i];
                if (kategorie.Level > Level)
                {
                    i = Füllen(Kategorien, tncTempCol, i, Level + 1);
                    continue;
                }
                if (kategorie.Level < Level && kategorie.Level > 1) return i - 1;
                if (kategorie.Level == 1) continue;
                var tempNode = new TreeNode(kategorie.KategorieName);
                tempNode.Tag = kategorie.ID;
                tncTempCol = tempNode.Nodes;
                
                TNC.Add(tempNode);
                
            }
            return (Kategorien.Count -1); 
        }
        #endregion

 
        public void Init()
        {
            if (user == null) return;

            aktKategorie = new Kategorie(user, 1);
            Nodes.Clear();
            Füllen(Kategorie.GetListe(user), Nodes, 1, 2);
            ExpandAll();
        }

        /// <summary>
        /// Fügt einen neuen Eintrag ein
        /// ParentId muss bekannt sein.
        /// </summary>
        /// <param name="Bez">Token Beispiel {"de-DE":"Default", "en-EN":"Standard"}</param>
        /// <param name="ParentID">we need some parent for our very interesting child</param>
        public  void InsertNode(string Bez, int ParentID)
        {
            try
            {
                Kategorie k = new Kategorie(user, ParentID);
                Kategorie newKat;
                TreeNode node;
                if (ParentID == 1)
                {
                    newKat = k.AddChild(Bez);
                    node = new TreeNode(newKat.KategorieName);
                    Nodes.Add(node);
                }
                else
                {
                    if (Current() != null)
                    {
                        //Aktueller Knoten NICHT! das Rootnode
                        TreeNode tn = Current();
                        int count = 0;

                        //Counter is their für die EBene bist in welche Tief wir gehen dürfen
                        while (tn.Parent != null)
                        {
                            // dann der Pareant
                            tn = tn.Parent;
                            count++;
                        }
                        //Dürfen damit Maximal 3 Ebenen tiefer als Root gehen 
                        //Das Rootnode zählt Nicht dazu 
                        if (count >= 2)
                            throw new ApplicationException(Sprachtools.Translate("Kategorien dürfen nicht mehr als 3 Ebenen tief geschachtelt werden."));
                    }
                    newKat = k.AddChild(Bez);
                    node = new TreeNode(newKat.KategorieName);
                    //Child Knoten mit anhängen lassen
                    Current().Nodes.Add(node);
                    Current().Expand();
                }
                
                node.Tag = newKat.ID;
                SelectedNode = node;
                Select();
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
                 
        }

        /// <summary>
        /// Löschen einer Node 
        /// PK wird übergeben um in die DB zu löschen 
        /// </summary>
        /// <returns>true wenn sich die Kategorie löschen lässt</returns>
        private bool Löschen(int PK)
        {
            try
            { 
                Kategorie k = new Kategorie(user, PK); 
                k.Delete();
            }
            catch (ZephirConstraintException)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Diese Kategorie kann nicht gelöscht werden da sie bereits verwendet wird."));
                return false;
            }

            return true;
        }

        private void New()
        {
            if (SelectedNode == null) return;
            int parentID = (int)Current().Tag;
            InsertNode(new ZJson(User.Current.ISO639_2B, Sprachtools.Translate("Neue Kategorie")).JSON, parentID);

        }



        #endregion

        #region Event Handling
        #region Drag_ Events
        private void KategorieTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void KategorieTreeView_DragDrop(object sender, DragEventArgs e)
        {
            //Check that there is a TreeNode being dragged     
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                //Point where the mouse is when the mouse Button is released
                Point pt = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));

                //See what node is current under the mouse cursor
                TreeNode DropTarget = GetNodeAt(pt);
                if (DropTarget == null)
                    return;

                // if drop target node,
                // we must make sure the target node is not a child of the dragged node
                TreeNode dNode = (System.Windows.Forms.TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                if (DropTarget.Equals(dNode) || dNode.Nodes.Contains(GetNodeAt(pt)))
                    return;

                Kategorie KIst = new Kategorie(user, (int)dNode.Tag);
                Kategorie KSoll = new Kategorie(user, (int)DropTarget.Tag);

                if (Kategorie.Verschieben(user, KIst, KSoll))
                {
                    (DropTarget).Nodes.Add((TreeNode)dNode.Clone());
                    ExpandAll();
                    dNode.Remove();
                }
            }
        }

        private void KategorieTreeView_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        #endregion

        /// <summary>
        /// If we Clocked on emptyArea Fire the OnClicked EventHandler behave Like it got fired already
        /// // retreieves the node at the mouse pointer
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (GetNodeAt(e.X, e.Y) == null)
            {
                OnClick(e);
                return;
            }
        }

        #region Context_Menu_EventHandling
        private void TreeItemContext_Aufklappen(object sender, System.EventArgs e)
        {
            ExpandAll();
        }

        private void TreeItemContext_Bearbeiten(object sender, System.EventArgs e)
        {
            BearbeitenSelected();

        }

        private void TreeItemContext_Löschen(object sender, System.EventArgs e)
        {
            DeleteSelected();
        }

        private void TreeItemContext_New(object sender, System.EventArgs e)
        {
            New();
        }

        private void TreeItemContext_NewRoot(object sender, System.EventArgs e)
        {
            InsertNode(new ZJson(User.Current.ISO639_2B, Sprachtools.Translate("Neue Kategorie")).JSON, 1);

        }

        private void TreeItemContext_Zuklappen(object sender, System.EventArgs e)
        {
            CollapseAll();
        } 
	#endregion
	#endregion
		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Bereinigen der verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf 
		/// nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KategorieTreeView));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.context = new System.Windows.Forms.ContextMenu();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            // 
            // KategorieTreeView
            // 
            this.ImageIndex = 0;
            this.ImageList = this.imageList;
            this.SelectedImageIndex = 0;
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.KategorieTreeView_DragDrop);
            this.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.KategorieTreeView_ItemDrag);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.KategorieTreeView_DragOver);
            this.ResumeLayout(false);
		}
		#endregion
        #endregion
		#endregion

    }
}
