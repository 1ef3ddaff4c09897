/*
 * A tree control for editing BWA positions, in which each node's Tag holds the integer ID of its
 * position. Context menu commands create, delete, rename, expand and collapse nodes, and label
 * edits are stored through AfterEdit. Each delete or rename builds a BWAposition for the node's ID
 * and calls LeaveEditmode on it in a finally block. The User property must be set before deleting
 * or renaming, because those calls pass the stored user.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Strukturen;
using DatabaseLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;



namespace FiBuModul.AuswertungsAufbau.BWA
{
	/// <summary>
	/// TreeView zur Bearbeitung der BWA - Positionen.
	/// </summary>
	public class BWATreeView : ZephirTreeView
	{
		#region Private vars
		/// <summary>
		/// Holds the position object of the latest insert, delete or rename, and is replaced by
		/// each one.
		/// </summary>
		BWAposition aktPosition = null;		
		ContextMenu context = null;
		MenuItem menuNeu = null;
		MenuItem menuAufklappen;
		MenuItem menuNeuerBereich;
		MenuItem menuLöschen;
		MenuItem menuUmbenennen;
		MenuItem menuZuklappen;
		DB_Connection dbConn = null;
		private User user = null;
		#endregion

		public BWATreeView()
		{
			InitializeComponent();

			// Without a current user, no context menu and no AfterEdit handler are attached.
			// Labels can still be edited, since InitializeComponent sets LabelEdit, but the
			// changes are not stored.
			if(User.Current == null)
				return;

			context = new ContextMenu();
			// The order of these Add calls is the order of the menu entries, and the "-" entry is
			// a separator line.
			context.MenuItems.Add(menuNeuerBereich=new MenuItem(Kategorie.NeuerStamm,new EventHandler(TreeItemContext_NewRoot)));
			context.MenuItems.Add(menuNeu=new MenuItem(Sprachtools.Translate("Neu"),new EventHandler(TreeItemContext_New)));					
			context.MenuItems.Add(menuLöschen=new MenuItem(Sprachtools.Translate("Löschen"),new EventHandler(TreeItemContext_Löschen)));
			context.MenuItems.Add(menuUmbenennen=new MenuItem(Sprachtools.Translate("Umbennen"),new EventHandler(TreeItemContext_Umbenennen)));
			context.MenuItems.Add("-");							
			context.MenuItems.Add(menuAufklappen=new MenuItem(Sprachtools.Translate("Alles aufklappen"),new EventHandler(TreeItemContext_Aufklappen)));					
			context.MenuItems.Add(menuZuklappen=new MenuItem(Sprachtools.Translate("Alles zuklappen"),new EventHandler(TreeItemContext_Zuklappen)));					

			ContextMenu=context;
			AfterLabelEdit+=new NodeLabelEditEventHandler(AfterEdit);			
			Protected = false; // Die Struktur der Auswertungen darf von jedem geändert werden!
		}

		#region Eigenschaften
		public User User
		{
			get{return user;}
			set
			{
				// Assigning null clears user but leaves dbConn from the previous user in place.
				user = value;
				if(user != null)
					dbConn = user.Datenbankverbindung;
			}
		}
		#endregion

		#region Helper
		/// <summary>
		/// The cast expects an int in Tag. Any exception is reported and rethrown to the caller,
		/// DeleteSelected, which catches it.
		/// </summary>
		private bool DeleteNode(TreeNode Node)
		{
			try
			{
				return Löschen((int)Node.Tag);
			}
			catch(Exception e)
			{
				ZephirEvents.Notification(e);
				throw e;
			}
		}
		#endregion

		#region Operationen

		#region Delete
		public void DeleteSelected()
		{
			// A missing selection or an ID of 0 ends the method before the confirmation dialog is
			// shown.
			if(SelectedNode == null || (int)SelectedNode.Tag == 0)	return;

			if(MessageBox.Show(this,Sprachtools.Translate("Wollen Sie die BWA - Position wirklich löschen?"),Sprachtools.Translate("Position löschen"),MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				try
				{
					// The node leaves the tree only when Löschen returns true, so a position still
					// in use stays visible.
					if(DeleteNode(SelectedNode))
						SelectedNode.Remove();
				}
				catch(Exception e)
				{
					ZephirEvents.Notification(e);
				}
			}
		}
		#endregion

		#region Insert

		/// <summary>
		/// Fügt eine Position innerhalb von diesem TreeView ein
		/// </summary>
		/// <param name="Bez">Bezeichnung der Position</param>
		/// <param name="ParentID">ID der übergeordneten Position, 0 für einen Stamm</param>
		public void InsertNode(string Bez, int ParentID)
		{
			try
			{
				TreeNode n = new TreeNode(Bez);
				aktPosition = new BWAposition(ParentID,Bez);
				// The new node carries the ID taken from the BWAposition built from ParentID and
				// the label.
				n.Tag = aktPosition.ID;

				// ParentID 0 always adds a root node. For example, New with a selected node whose
				// Tag is 7 passes 7, and the node goes under the selected node, or to the root if
				// nothing is selected.
				if(ParentID == 0)
					Nodes.Add(n);
				else if(SelectedNode == null)
					Nodes.Add(n);
				else
					SelectedNode.Nodes.Add(n);

				SelectedNode = n;
				// Selecting the node and opening the label editor lets the user type the name at
				// once, and AfterEdit then stores it as a rename.
				n.BeginEdit();
			}
			catch(Exception e)
			{
				ZephirEvents.Notification(e);
			}
		}
		#endregion

		#region Löschen
		private bool Löschen(int PK)
		{
			try
			{
				aktPosition = new BWAposition(user,PK);
				aktPosition.Delete();
			}
			catch(ZephirConstraintException)
			{
				// A constraint exception means the position is in use, so it is reported and false
				// is returned. Other exceptions pass up to DeleteNode.
				ZephirEvents.Notification(Sprachtools.Translate("Diese Position kann nicht gelöscht werden da sie bereits verwendet wird.") );
				return false;
			}
			finally
			{
				if(aktPosition != null)	aktPosition.LeaveEditmode();
			}

			return true;
		}
		#endregion

		#region New

		/// <summary>
		/// Legt eine neue Position an, entweder als Root oder als Child Item, je nach SelectedNode 
		/// </summary>
		private void New()
		{
			if(SelectedNode == null)
				InsertNode(Kategorie.NeuerStamm,0);
			else
				InsertNode(Kategorie.NeuePosition,(int)SelectedNode.Tag);
		}
		#endregion	

		#region Edit
		/// <summary>
		/// Benennt die Position um
		/// </summary>
		private void RenameSelected()
		{			
			if(SelectedNode == null)	return;

			SelectedNode.BeginEdit();
		}
		#endregion

		private void AfterEdit(object sender, NodeLabelEditEventArgs e)
		{			
			// A cancelled edit stores nothing.
			if(e.CancelEdit)	return;

			try
			{
				if(e != null)
				{
					// Only nodes whose Tag is a valid ID are renamed. A null Label means the text
					// was left unchanged, so the current node text is used.
					if(DatensatzToolkit.IsValidID((int)e.Node.Tag))
					{
						aktPosition = new BWAposition(user,(int)e.Node.Tag);					
						aktPosition.Rename( e.Label == null?  e.Node.Text : e.Label);			
					}
				}
			}
			catch(ApplicationException aEx) 
			{ 
				ZephirEvents.Notification(aEx);
				// Cancelling restores the old label and reopening the editor makes the user enter
				// a name that is accepted.
				e.CancelEdit = true;
				e.Node.BeginEdit();			
			}
			finally
			{
				if(aktPosition != null)	aktPosition.LeaveEditmode();
			}		
		}
		#endregion		

		#region Events - Context

		private void TreeItemContext_Aufklappen(object sender, EventArgs e)
		{
			ExpandAll();
		}

		private void TreeItemContext_Löschen(object sender, EventArgs e)
		{
			DeleteSelected();
		}

		private void TreeItemContext_New(object sender, EventArgs e)
		{
			New();
		}

		private void TreeItemContext_NewRoot(object sender, EventArgs e)
		{
			// Always creates a root node, whatever is selected.
			InsertNode(Kategorie.NeuerStamm,0);
		}

		private void TreeItemContext_Umbenennen(object sender, EventArgs e)
		{
			RenameSelected();
		}

		private void TreeItemContext_Zuklappen(object sender, EventArgs e)
		{
			CollapseAll();
		}
		#endregion		

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are disposed when called from Dispose().
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// BWATreeView
			// 
			this.LabelEdit = true;
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
