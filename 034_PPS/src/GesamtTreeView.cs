/*
 * Shows a category hierarchy in a tree and lets the user create, rename and delete categories,
 * writing each change to the database through Kategorie objects. Init loads a flat category list
 * and Füllen turns it into nested nodes, each node's Tag holding its KategorienID as an int. The
 * context menu and the keys F2/F4, Delete and F7/Insert both lead to the same rename, delete and
 * insert helpers. A new node goes into the database first and then into label editing, so
 * AfterEdit stores the name the user types. User must be set before Init, since loading and every
 * database call use it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;

using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

using WindowsControlLibrary.KategorienControls;

namespace PPS{
	public class GesamtTreeView : System.Windows.Forms.TreeView {
		private System.Windows.Forms.MenuItem menuNeuerStamm;
		private System.Windows.Forms.MenuItem menuNeu;
		private System.Windows.Forms.MenuItem menuLöschen;
		private System.Windows.Forms.MenuItem menuUmbenennen;
		private System.Windows.Forms.MenuItem menuAllesAufklappen;
		private System.Windows.Forms.MenuItem menuAllesZuklappen;
				
		private DB_Connection dbConn;
		private WindowsControlLibrary.KategorienControls.KategorienTyp kategorienTyp;

		private WindowsControlLibrary.Benutzerverwaltung.User user;
		public WindowsControlLibrary.Benutzerverwaltung.User User{
			get{
				return user;
			}
			// Null is ignored, so an existing user and connection stay in place.
			set{
				if(value!=null){
					user=value;
					dbConn=user.Datenbankverbindung;
				}
			}
		}
		private int lieferantID;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ContextMenu contextMenu1;

		public GesamtTreeView(){
			InitializeComponent();
			// Each item is kept in a field so WillPopUp can enable or disable it before the menu
			// opens.
			contextMenu1.MenuItems.Add(menuNeuerStamm=new System.Windows.Forms.MenuItem(WindowsControlLibrary.Globalization.Sprachtools.Translate("Neuer Stamm"),new EventHandler(this.TreeItemContext_NewRoot)));
			contextMenu1.MenuItems.Add(menuNeu=new System.Windows.Forms.MenuItem(WindowsControlLibrary.Globalization.Sprachtools.Translate("Neu"),new EventHandler(this.TreeItemContext_New)));
			contextMenu1.MenuItems.Add(menuLöschen=new System.Windows.Forms.MenuItem(WindowsControlLibrary.Globalization.Sprachtools.Translate("Löschen"),new EventHandler(this.TreeItemContext_Löschen)));
			contextMenu1.MenuItems.Add(menuUmbenennen=new System.Windows.Forms.MenuItem(WindowsControlLibrary.Globalization.Sprachtools.Translate("Umbenennen"),new EventHandler(this.TreeItemContext_Umbenennen)));
			contextMenu1.MenuItems.Add(new System.Windows.Forms.MenuItem("-"));
			contextMenu1.MenuItems.Add(menuAllesAufklappen=new System.Windows.Forms.MenuItem(WindowsControlLibrary.Globalization.Sprachtools.Translate("Alles Aufklappen"),new EventHandler(Expand)));
			contextMenu1.MenuItems.Add(menuAllesZuklappen=new System.Windows.Forms.MenuItem(WindowsControlLibrary.Globalization.Sprachtools.Translate("Alles Zuklappen"),new EventHandler(Collapse)));
			this.ContextMenu=contextMenu1;
			this.ContextMenu.Popup+=new EventHandler(this.WillPopUp);
		}

		/// <summary>
		/// Clears and rebuilds all nodes, starting at index 0 and treating level 2 as the top level
		/// of the tree.
		/// </summary>
		public void Init(KategorienTyp kategorienTyp, int lieferantID){
			this.lieferantID=lieferantID;
			this.kategorienTyp=kategorienTyp;
			this.Nodes.Clear();
			Füllen(WindowsControlLibrary.KategorienControls.Kategorie.GetListe(user,this.kategorienTyp,lieferantID),Nodes,0,2);
			this.ExpandAll();
		}
		/// <summary>
		/// Walks the list from index id and returns the index of the last entry it consumed, so the
		/// caller's loop resumes after it. The list must be ordered so children follow their
		/// parent. Example with levels 1,2,3,3,2: the level-1 entry is skipped, the first level 2
		/// becomes root A, the two level 3 entries go into A through the recursive call, which
		/// stops at the last level 2 and returns 3. That entry then becomes a second root.
		/// </summary>
		private int Füllen(IList kategorien, TreeNodeCollection tnc,int id,int level){
			TreeNodeCollection parentNode=tnc;
			for(int i = id;i < kategorien.Count;++i){
				Kategorie k = (Kategorie)kategorien[i];
				if(k.Level>level){
					// parentNode is the child collection of the node added last, so deeper entries
					// hang under it.
					i=Füllen(kategorien,parentNode,i,level+1);
					continue;
				}else if(k.Level<level&&k.Level>1) {
					// Handing back i-1 lets the caller's ++i read this shallower entry again at
					// its own level.
					return i-1;
				}
				// Level-1 entries never get a node of their own.
				if(k.Level!=1){
					TreeNode nn = new TreeNode(k.Bezeichnung);
					nn.Tag = k.KategorienID;
					parentNode = nn.Nodes;
					tnc.Add(nn);	
				}
			}
			// Reaching the end returns the last index, which also ends every caller's loop.
			return (int)(kategorien.Count-1);
		}

		public string Path{
			get{
				if(this.SelectedNode==null)return"";
				return this.SelectedNode.FullPath;
			}
		}

		public int NodePK{
			get{
				// With no selection the category type's int value is returned, the same value
				// InsertNode treats as the root parent.
				if(this.SelectedNode==null)return(int)this.kategorienTyp;
				return(int)this.SelectedNode.Tag;
			}
		}

		void Expand(object sender, EventArgs e) {
			this.ExpandAll();
		}

		void Collapse(object sender, EventArgs e) {
			this.CollapseAll();
		}

		private void KeyWasPressed(object sender, System.Windows.Forms.KeyEventArgs e) {
			switch (e.KeyCode) {
				case Keys.F2 :
				case Keys.F4 :
				e.Handled = true;
				RenameSelected();
				return;

				case Keys.Delete :
				e.Handled = true;
				DeleteSelected();
				return;

				case Keys.F7 :
				case Keys.Insert :
				e.Handled = true;
				New();
				return;
			}		
		}
		// verwaltung des Kontextmenüs
		private void WillPopUp(object sender,EventArgs e) {
		// Right-clicking a node selects it first, so the menu actions work on the node under the
		// mouse.
		TreeNode tn=this.GetNodeAt(this.PointToClient(Control.MousePosition));
		this.SelectedNode=tn;
 			// Fall 1: Es ist kein Knoten markiert
 			//Menüeinträge nicht wählbar machen
			if(tn==null) {
				this.menuNeu.Enabled = false;
				this.menuLöschen.Enabled=false;
				this.menuUmbenennen.Enabled=false;
			}
 			// Fall 2: Es ist ein Knoten markiert
			else {
 				// Kategorien löschbar machen
				if((int)tn.Tag==0) { 
					this.menuLöschen.Enabled = false;
				}
				else {
					this.menuLöschen.Enabled = true;
				}

				this.menuNeu.Enabled = true;
				this.menuUmbenennen.Enabled=true;
			}
			// Only the top-level node count is checked, so a single root with children still
			// disables both items.
			if(this.Nodes.Count<2) {
				this.menuAllesAufklappen.Enabled = false;
				this.menuAllesZuklappen.Enabled = false;
			}
			else {
				this.menuAllesAufklappen.Enabled = true;
				this.menuAllesZuklappen.Enabled = true;
			}
		}
		private void AfterEdit(object sender, NodeLabelEditEventArgs e) {
			// Label is null when the text was left unchanged, and the current text is then saved.
			if(e.CancelEdit)return;
			try {
				new Kategorie(user, (int)e.Node.Tag).Rename(e.Label==null?e.Node.Text:e.Label);
			} catch(ApplicationException ex) {
				ZephirEvents.Notification(ex);
				e.CancelEdit = true;
				// After a failed rename the edit is cancelled and reopened, so the user has to
				// enter a name that is accepted.
				e.Node.BeginEdit(); //wir ändern !
			}
		}

		/// <summary>
		/// Returns true when the node may be removed from the tree. A constraint violation shows a
		/// notice and returns false; other exceptions are not caught here.
		/// </summary>
		private bool Löschen(int pk) {
			if (this.SelectedNode==null) return true;
			try{
				new Kategorie(user, pk).Delete(null);
			}
			catch (DatabaseLibrary.Base.ZephirConstraintException)
			{
				ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Kategorie kann nicht gelöscht werden da sie bereits verwendet wird."));
				return false;
			}
			return true;
		}

		private TreeNode Current() {
			// Without a selection this falls back to the first root node; the callers check
			// SelectedNode before using it.
			return this.SelectedNode!=null?this.SelectedNode:this.Nodes[0];
		}
		
		// Neuen Stamm anlegen
		void TreeItemContext_NewRoot(object sender, EventArgs e) {
			InsertNode("Neuer Stamm",(int)this.kategorienTyp);
		}
		private void New() {
			if (this.SelectedNode==null) return;
			int curID=(int)this.Current().Tag;
			InsertNode("Neue Gruppe",curID);
		}
		/// <summary>
		/// The category is created in the database before any node exists, so a failure there
		/// leaves the tree as it was and only shows the generic notice.
		/// </summary>
		private void InsertNode(string bez,int parentID){
			try{
				Kategorie parent=new Kategorie(user, parentID);
				TreeNode newNode=new TreeNode(bez);
				Kategorie newKategory=parent.AddChild(newNode.Text,lieferantID);

				// A parent ID equal to the category type's int value means a new root; otherwise
				// the node goes under the current node, which is expanded so it stays visible.
				if(parentID==(int)this.kategorienTyp)
					this.Nodes.Add(newNode);
				else{
					this.Current().Nodes.Add(newNode);
					this.Current().Expand();
				}
				newNode.Tag=newKategory.KategorienID;
				// Starting the edit right away lets AfterEdit store the name the user types over
				// the default text.
				newNode.BeginEdit();
			}
			catch(System.Exception){
				ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Kategorie konnte nicht erstellt werden"));
			}
		}

		void TreeItemContext_New(object sender, EventArgs e) {
			New();
		}

		private void DeleteSelected() {
			if(this.SelectedNode==null || (int)this.SelectedNode.Tag==0) return;
			//Wirklich löschen?
			if (MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sind Sie sicher dass Sie die aktuelle Artikelkategorie löschen möchten?"),WindowsControlLibrary.Globalization.Sprachtools.Translate("Artikelkategorie löschen"),MessageBoxButtons.OKCancel)==DialogResult.OK) {
				// The node leaves the tree only after the database delete succeeded.
				if (this.Löschen((int)this.Current().Tag)) this.Current().Remove();
			}
		}
		private void RenameSelected() {
			if(this.SelectedNode==null) return;
			this.Current().BeginEdit();
		}

		void TreeItemContext_Löschen(object sender, EventArgs e) {
			DeleteSelected();
		}

		void TreeItemContext_Umbenennen(object sender, EventArgs e) {
			RenameSelected();
		}

		// dispose
		protected override void Dispose( bool disposing ) {
			// components owns the image list created in InitializeComponent.
			if(disposing && components != null){
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GesamtTreeView));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.ImageIndex = 0;
			this.ImageList = this.imageList1;
			this.LabelEdit = true;
			this.SelectedImageIndex = 0;
			this.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.AfterEdit);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyWasPressed);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
