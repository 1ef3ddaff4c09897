/*
 * Shows the balance-sheet positions of one side as an editable tree whose node tags hold position
 * IDs, and writes edits through to Bilanzposition objects. Context-menu commands insert, delete,
 * rename, expand and collapse nodes. Inserting puts the new node into label editing, and finishing
 * the edit renames the stored position. Dragging a node onto another moves the position in the
 * database first and only then moves the tree node. User must be set before deleting, renaming or
 * dropping, since those paths load positions with it, and Seite decides which side new positions
 * belong to.
 */
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

namespace FiBuModul
{
	/// <summary>
	///		Eine Bilanzbaum-Steuerung.
	/// </summary>
	public class BilanzTreeView : WindowsControlLibrary.BaseControls.ZephirTreeView
	{
		/// <summary>
		/// Last position created or loaded by insert, delete or rename; the finally blocks leave
		/// edit mode on it.
		/// </summary>
		private FiBuModul.Bilanzposition aktPosition;
		private FiBuModul.Base.BilanzSeite seite;
		private System.Windows.Forms.ContextMenu context;
		private System.Windows.Forms.MenuItem menuNeuerBereich;
		private System.Windows.Forms.MenuItem menuNeu;
		private System.Windows.Forms.MenuItem menuLöschen;
		private System.Windows.Forms.MenuItem menuUmbenennen;
		private System.Windows.Forms.MenuItem menuAufklappen;
		private System.Windows.Forms.MenuItem menuZuklappen;
		private DB_Connection dbConn = null;
		private Benutzerverwaltung.User user = null;
        /// <summary>
        /// Filled by Füllen with two integer columns per table row.
        /// </summary>
        private int[,] gb1;
		private System.ComponentModel.IContainer components;

		public Benutzerverwaltung.User User
		{
			get
			{
				return user;
			}
			set
			{
				this.user = value;
				// The connection is replaced only for a non-null user; setting null keeps the
				// previous one.
				if (value != null) dbConn = user.Datenbankverbindung;
			}
		}

		#region Konstruktor
		public BilanzTreeView()
		{
			// Designer Aufruf
			InitializeComponent();

			// ContextMenu- Handler
			context = new System.Windows.Forms.ContextMenu();
			context.MenuItems.Add(menuNeuerBereich = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Neuer Stamm"), new System.EventHandler(this.TreeItemContext_NewRoot)));
			context.MenuItems.Add(menuNeu = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Neu"), new System.EventHandler(this.TreeItemContext_New)));
			context.MenuItems.Add(menuLöschen = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Löschen"), new System.EventHandler(this.TreeItemContext_Löschen)));
			context.MenuItems.Add(menuUmbenennen = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Umbennen"), new System.EventHandler(this.TreeItemContext_Umbenennen)));
			context.MenuItems.Add("-");
			context.MenuItems.Add(menuAufklappen = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Alles Aufklappen"), new System.EventHandler(this.TreeItemContext_Aufklappen)));
			context.MenuItems.Add(menuZuklappen = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Alles Zuklappen"), new System.EventHandler(this.TreeItemContext_Zuklappen)));
			this.ContextMenu = context;

			// Label edits are saved to the database in AfterEdit.
			this.AfterLabelEdit += new NodeLabelEditEventHandler(this.AfterEdit);

			// Drag&Drop
			this.DragDrop += new DragEventHandler(this.BilanzTreeView_DragDrop);
			this.ItemDrag += new ItemDragEventHandler(this.BilanzTreeView_ItemDrag);
			this.DragOver += new DragEventHandler(this.BilanzTreeView_DragOver);

			// Nicht ODBC-globalen DataTreeView einstellen
			base.Protected = false;
		}
		#endregion
		
		#region QuelltextRegion
		// Neuer Stamm Knoten
		private void  TreeItemContext_NewRoot(object sender, System.EventArgs e)
		{
			// Parent ID 0 is passed for a root position. The selection is cleared so the tree
			// node is placed at the top level.
			this.SelectedNode = null;
			InsertNode("Neuer Stamm", 0);
		}

		// Neuer Knoten
		private void TreeItemContext_New(object sender, System.EventArgs e)
		{
			New();
		}

		// Löschen
		private void TreeItemContext_Löschen(object sender, System.EventArgs e)
		{
			DeleteSelected();
		}

		// Umbennenen
		private void TreeItemContext_Umbenennen(object sender, System.EventArgs e)
		{
			RenameSelected();
		}

		// Aufklappen
		private void  TreeItemContext_Aufklappen(System.Object sender, System.EventArgs e)
		{
			ExpandAll();
		}

		// Zuklappen
		private void TreeItemContext_Zuklappen(System.Object sender, System.EventArgs e)
		{
			CollapseAll();
		}

		// Bilanz- Position einfügen
		public void InsertNode(string bez, int parentID)
		{
			try
			{
				TreeNode tn = new TreeNode(bez);
				// The position is created with its parent ID and side before the node is placed,
				// so its new ID can go into the tag.
				aktPosition = new Bilanzposition(parentID, bez, seite);
				tn.Tag = aktPosition.ID;

				// Placement works as follows. With no selection, the new node becomes a root. If
				// the selected node is at the third level or deeper, the new node becomes its
				// sibling under the same parent. Otherwise the new node becomes a child of the
				// selection. Example: with Root > A > B and B selected, the new node goes under A.
				if (this.SelectedNode == null)
					this.Nodes.Add(tn);
				else
					if (this.SelectedNode != null && this.SelectedNode.Parent != null && this.SelectedNode.Parent.Parent != null)
					this.SelectedNode.Parent.Nodes.Add(tn);
				else
					this.SelectedNode.Nodes.Add(tn);

				this.SelectedNode = tn;
				// Starting the label edit lets the user replace the default name, which AfterEdit
				// then saves.
				tn.BeginEdit();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		// Bilanz-Position Löschen
		public void DeleteSelected()
		{
			// Nodes tagged 0 are never deleted.
			if (this.SelectedNode != null && (int)this.SelectedNode.Tag != 0)
				if (MessageBox.Show(Sprachtools.Translate("Wollen Sie die Bilanzposition wirklich löschen?"),
					Sprachtools.Translate("Position löschen"),
					MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				try
				{
					DeleteNode(this.SelectedNode);
					// Reached only when the delete succeeded; a refused delete throws
					// OperationCanceledException, which is ignored, so the node stays.
					this.SelectedNode.Remove();
				}
				catch (OperationCanceledException)
				{
				}
				catch (Exception ex)
				{
					ZephirEvents.Notification(ex);
				}
			}
		}

		private void Füllen(ZephirDataTable bilanz)
		{
			int count = bilanz.RowCount;
			if (count != 0)
			{
				// One row per record, with column 0 in slot 0 and column 1 in slot 1; an empty
				// table leaves gb1 unchanged.
				gb1 = new int[count, 2];
				count = 0;
				bilanz.First();
				while(!bilanz.EOF)
				{
					gb1[count, 0] = bilanz.GetInt32(0);
					gb1[count, 1] = bilanz.GetInt32(1);
					count++;
					bilanz.Next();
				}
			}
		}

		private void New()
		{
			// Matches InsertNode's placement so the parent ID fits where the node lands. A
			// third-level selection uses its parent's ID, any other selection uses its own ID, and
			// no selection gives a root with ID 0.
			if (this.SelectedNode != null && this.SelectedNode.Parent != null && this.SelectedNode.Parent.Parent != null)
				InsertNode("Neue Position", (int)this.SelectedNode.Parent.Tag);
			else 
				if (this.SelectedNode != null)
				InsertNode("Neue Position", (int)this.SelectedNode.Tag);
			else
				InsertNode("Neuer Stamm", 0);
		}

		private void  DeleteNode(TreeNode node)
		{
			bool gelöscht;
			try
			{
				gelöscht = Löschen((int)node.Tag);
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				// Other errors are reported and passed on to the caller.
				throw ex;
			}
			// False means the position is still in use; the cancellation tells DeleteSelected to
			// keep the node.
			if (!gelöscht)
				throw new OperationCanceledException();
		}

		public FiBuModul.Base.BilanzSeite Seite
		{ 
		 set 
		{
		 seite = value;
		}
		}

		private bool Löschen(int pk) 
		{
			try
			{
				aktPosition = new Bilanzposition(user, pk);
				aktPosition.Delete();
			}
			catch (ZephirConstraintException)
			{
				// A constraint violation means the position is referenced elsewhere, so it is kept
				// and false is returned.
				ZephirEvents.Notification(Sprachtools.Translate("Diese Position kann nicht gelöscht werden da sie bereits verwendet wird."));
				return false;
			}
			finally
			{
				if (aktPosition != null)
					aktPosition.LeaveEditmode();
			}
			return true;
		}

		private void RenameSelected()
		{
			if (this.SelectedNode != null)
				this.SelectedNode.BeginEdit();
		}

		private void AfterEdit(object sender, NodeLabelEditEventArgs e)
		{
			if (e.CancelEdit) return;
			try
			{
				// Nodes without a valid ID are not written back.
				if (e != null && DatensatzToolkit.IsValidID((int)e.Node.Tag))
				{
					this.aktPosition = new Bilanzposition(user, (int)e.Node.Tag);
					// Label is null when the text was not changed, so the node's current text is
					// saved instead.
					aktPosition.Rename(e.Label == null ? e.Node.Text : e.Label);
				}
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				// Cancelling restores the old label, and editing restarts so the user can enter
				// another name.
				e.CancelEdit = true;
				e.Node.BeginEdit();
			}
			finally
			{
				if (aktPosition != null)
					aktPosition.LeaveEditmode();
			}
		}
		#endregion

		#region Vom Komponenten-Designer generierte Methode
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf nicht
		/// mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();	
			this.LabelEdit = true;

			this.ResumeLayout(false);

		}
		#endregion

		protected void BilanzTreeView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
			{
				System.Windows.Forms.TreeNode sourceNode;
				System.Drawing.Point pt = this.PointToClient(new System.Drawing.Point(e.X, e.Y));

				TreeNode target = this.GetNodeAt(pt);
				sourceNode = e.Data.GetData("System.Windows.Forms.TreeNode") as TreeNode;
				// The drop is refused on empty space, on the source itself, and on any descendant
				// of the source.
				if(target != null && !target.Equals(sourceNode) && !sourceNode.Nodes.Contains(this.GetNodeAt(pt)) && !IstNachfahre(target, sourceNode))
				{
					// Both positions are loaded from the IDs in the node tags before the move is
					// tried.
					Bilanzposition source = new Bilanzposition(user, (int)sourceNode.Tag);
					Bilanzposition dest = new Bilanzposition(user, (int)target.Tag);
					if (Bilanzposition.Verschieben(user, source, dest))
					{
						// The tree changes only when Verschieben reports success. A clone of the
						// source subtree goes under the target before the original is removed.
						target.Nodes.Add(sourceNode.Clone() as TreeNode);
						this.ExpandAll();
						sourceNode.Remove();
					}
				}
			}
		}

		private static bool IstNachfahre(TreeNode node, TreeNode vorfahr)
		{
			// Walks up from node's parent to the root. For Root > A > B, IstNachfahre(B, Root) is
			// true and IstNachfahre(A, B) is false.
			for (TreeNode p = node.Parent; p != null; p = p.Parent)
				if (p == vorfahr) return true;
			return false;
		}

		protected void BilanzTreeView_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Move is always allowed while dragging; invalid targets are filtered out on drop.
			e.Effect = DragDropEffects.Move;
		}

		protected void BilanzTreeView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			this.DoDragDrop(e.Item, DragDropEffects.Move);
		}
		#region Bereinigungsroutinen
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if ( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
