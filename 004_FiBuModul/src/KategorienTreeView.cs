/*
 * Tree view for categories whose context menu only expands or collapses all nodes. The User
 * property stores the user and takes the user's database connection. The tree's nodes are not
 * filled anywhere in this class. Unlike the balance-sheet tree, it has no insert, delete, rename
 * or drag handlers.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Windows.Forms;

namespace FiBuModul
{
	/// <summary>
	///		Eine Kategorienbaum-Steuerung.
	/// </summary>
	public class KategorienTreeView : WindowsControlLibrary.BaseControls.ZephirTreeView
	{
		private System.Windows.Forms.ContextMenu context;
		private System.Windows.Forms.MenuItem menuAufklappen;
		private System.Windows.Forms.MenuItem menuZuklappen;
		private DatabaseLibrary.DB_Connection dbConn = null;
		private Benutzerverwaltung.User user = null;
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
				// Setting null keeps the previous connection.
				if (value != null) dbConn = user.Datenbankverbindung;
			}
		}

		#region Konstruktor
		public KategorienTreeView()
		{
			// Designer Aufruf
			InitializeComponent();

			// ContextMenu- Handler
			context = new System.Windows.Forms.ContextMenu();
			// The menu starts with a separator line above the two entries.
			context.MenuItems.Add("-");
			context.MenuItems.Add(menuAufklappen = new System.Windows.Forms.MenuItem(WindowsControlLibrary.Globalization.Sprachtools.Translate("Alles Aufklappen"), new System.EventHandler(this.TreeItemContext_Aufklappen)));
			context.MenuItems.Add(menuZuklappen = new System.Windows.Forms.MenuItem(WindowsControlLibrary.Globalization.Sprachtools.Translate("Alles Zuklappen"), new System.EventHandler(this.TreeItemContext_Zuklappen)));
			// Assigning the menu makes it appear on right-click anywhere in the tree.
			this.ContextMenu = context;

			// Nicht ODBC-globalen DataTreeView einstellen
			base.Protected = false;
		}
		#endregion
		
		#region QuelltextRegion
		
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
		#endregion

		#region Vom Komponenten-Designer generierte Methode
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf nicht
		/// mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();	
			this.ResumeLayout(false);

		}
		#endregion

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
