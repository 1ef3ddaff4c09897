using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Benutzerverwaltung;


namespace FiBuModul {
	public class KategorienSuchPanel : WindowsControlLibrary.SuchPanel {

		private System.ComponentModel.IContainer components;
		private FocusableGroupBox gbKategorien;
		private KategorienTreeView tvKategorie;

		public KategorienSuchPanel() {

			InitializeComponent();
		}
        
		/// <summary>
		/// Stores the user, passes it on to the tree view and takes its database connection only
		/// when the user is not null.
		/// </summary>
		public override User User {
			set {
				user = value;
				tvKategorie.User = value;
				
				if (value != null) {
					//Kein Zugriff mehr auf das Authentifizierungsmodul --> es muss in den geerbeten Ableitungen exclusiv programmiert werden.
					//Multiple Nutzung wird nähmlich für möglich gehalten.
					dbConn = user.Datenbankverbindung;
				}
			}
		}

		/// <summary>
		/// Returns the same tree view as TreeViewKategorie.
		/// </summary>
		public KategorienTreeView AktiveTreeView {
			get {
					return tvKategorie;
			}
		}

		public KategorienTreeView TreeViewKategorie {
			get {
				return tvKategorie;
			}
		}
		
		/// <summary>
		/// Selects the top node when the node collection is not null, then gives the tree view
		/// focus.
		/// </summary>
		private void Suchen() {
			
			if (this.AktiveTreeView.Nodes != null) {
				this.AktiveTreeView.SelectedNode = this.AktiveTreeView.TopNode;
				
				this.AktiveTreeView.Select();
			}
			
			this.AktiveTreeView.Focus();
	
		}

		public override void SuchfeldFokussieren() {
		}

		/// <summary>
		/// Rebuilds the category tree from scratch on each call.
		/// </summary>
		public override void SucheBeginnen() {
			Init(TreeViewKategorie);
		}

		
		private void Init1(WindowsControlLibrary.BaseControls.ZephirTreeView treeView) {

		}

		private void Init(WindowsControlLibrary.BaseControls.ZephirTreeView treeView) {
		
			try {
				treeView.BeginUpdate();
				treeView.Nodes.Clear();

				int KatId = 0;
				
				TreeNode parent = new TreeNode();
				TreeNode node = new TreeNode();

				// An item becomes a new root whenever its ParentID differs from the previous
				// item's ParentID; otherwise it goes under the latest root. For ParentIDs 5, 5, 7
				// the first item is a root, the second its child and the third a new root. Each
				// node's Tag holds the category ID.
				foreach (KontenKategorie kat in KontenKategorie.GetValues()) {

					if (KatId != kat.ParentID) {

						parent = new TreeNode(kat.Bezeichnung);
						parent.Tag = kat.ID;

						treeView.Nodes.Add(parent);

					} else {

						node = new TreeNode(kat.Bezeichnung);
						node.Tag = kat.ID;
						
						parent.Nodes.Add(node);
					}

					KatId = kat.ParentID;
					
				}	
				
				// Runs inside BeginUpdate, before the tree is collapsed.
				Suchen();
				
				treeView.CollapseAll();
				treeView.EndUpdate();
				
			} catch (Exception ex) {
				// Any failure while loading is reported and not rethrown.
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Switching tabs reloads the tree.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)  {
			SucheBeginnen();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()  {
			this.gbKategorien = new FocusableGroupBox();
			this.tvKategorie = new KategorienTreeView();
			this.gbKategorien.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbKategorien
			// 
			this.gbKategorien.Controls.Add(this.tvKategorie);
			this.gbKategorien.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbKategorien.Name = "gbKategorien";
			this.gbKategorien.Text = "Kategorien";
			// 
			// tvKategorie
			// 
			this.tvKategorie.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvKategorie.Name = "tvKategorie";
			// 
			// KategorienSuchPanel
			//             
			this.Controls.Add(this.gbKategorien);
			this.Name = "KategorienSuchPanel";
			this.gbKategorien.ResumeLayout(false);
			this.ResumeLayout(false);
		}
 }
}
