namespace PPS.Stammdaten {
	using System;
	using WindowsControlLibrary.Misc;
	using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
	using System.Collections;
    using System.Windows.Forms;
	using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Strukturen;
    using WindowsControlLibrary.KategorienControls;
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
	
	public class GesamtTreeView : System.Windows.Forms.TreeView {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem menuNeuerStamm;
        private System.Windows.Forms.MenuItem menuNeu;
        private System.Windows.Forms.MenuItem menuLöschen;
        private System.Windows.Forms.MenuItem menuUmbenennen;
        private System.Windows.Forms.MenuItem menuAllesAufklappen;
        private System.Windows.Forms.MenuItem menuAllesZuklappen;
        private DB_Connection dbConn;
        private Benutzerverwaltung.User user;
        private KategorienTyp kategorienTyp;
        private int lieferantID;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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
            // 
            // GesamtTreeView
            // 
            this.ImageIndex = 0;
            this.ImageList = this.imageList1;
            this.LabelEdit = true;
            this.SelectedImageIndex = 0;

            this.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.AfterEdit);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyWasPressed);
            this.ResumeLayout(false);
		}

        public User User {
            get {
                return user;
            }
            set {
                if (value != null) {
                    user = value;
                    dbConn = user.Datenbankverbindung;
                }
            }
        }

		#endregion

        public GesamtTreeView() {
                InitializeComponent();
                // Erstelle das generelle Contextmenü
                contextMenu1.MenuItems.Add(menuNeuerStamm = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Neuer Stamm"), new System.EventHandler(this.TreeItemContext_NewRoot)));
                contextMenu1.MenuItems.Add(menuNeu = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Neu"), new System.EventHandler(this.TreeItemContext_New)));
                contextMenu1.MenuItems.Add(menuLöschen = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Löschen"), new System.EventHandler(this.TreeItemContext_Löschen)));
                contextMenu1.MenuItems.Add(menuUmbenennen = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Umbenennen"), new System.EventHandler(this.TreeItemContext_Umbenennen)));
                contextMenu1.MenuItems.Add(new System.Windows.Forms.MenuItem(Sprachtools.Translate("-")));
                contextMenu1.MenuItems.Add(menuAllesAufklappen = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Alles Aufklappen"), new System.EventHandler(this.Expand)));
                contextMenu1.MenuItems.Add(menuAllesZuklappen = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Alles Zuklappen"), new System.EventHandler(this.Collapse)));
                this.ContextMenu = contextMenu1;
                // PopUp Halten
                this.ContextMenu.Popup += new System.EventHandler(this.WillPopUp);
	}

        /// <summary>
        /// Lädt die TreeViewStruktur neu.
        /// </summary>
        public void Init(KategorienTyp kategorienTyp, int lieferantID) {
            this.lieferantID = lieferantID;
            this.kategorienTyp = kategorienTyp;
            this.Nodes.Clear();				// Sonst wird bei jedem Init die alte Struktur erweitert!
            this.Füllen(Kategorie.GetListe(user, this.kategorienTyp, lieferantID), this.Nodes, 0, 2);
            this.ExpandAll();
        }
		
		private int Füllen(IList kategorien, TreeNodeCollection tnc, int id, int level) {
			TreeNodeCollection subnodes = tnc;
			int i = id;
			
			for (; i < kategorien.Count; i++) {
				Kategorie k = (Kategorie)kategorien[i];
				if (k.Level > level) {
					i = Füllen(kategorien, subnodes, i, level + 1);
				}
				else {
					if (k.Level < level & k.Level > 1) {
						return i - 1;
					}
					if (k.Level != 1) {
						TreeNode tn = new TreeNode(k.Bezeichnung);
						tn.Tag = k.KategorienID;
						subnodes = tn.Nodes;
						tnc.Add(tn);
					}
				}
			}
			return i - 1;
		}

        public string Path {
            get {
                return (this.SelectedNode == null ? "" : this.SelectedNode.FullPath);
            }
        }

        public int NodePK {
            get {
                if (this.SelectedNode == null) {
                    return (int)this.kategorienTyp;
                }
                return (int)this.SelectedNode.Tag;
            }
        }

        /// <summary>
        /// Lässt alle Knoten aufklappen.
        /// Methode wird aufgerufen wenn Context->alles aufklappen ausgewählt wird.
        /// </summary>
        private void Expand(object sender, System.EventArgs e) {
            this.ExpandAll();
        }

        /// <summary>
        /// Lässt alle Knoten zuklappen.
        /// Methode wird aufgerufen wenn Context->alles zuklappen ausgewählt wird.
        /// </summary>
        private void Collapse(object sender, System.EventArgs e) {
            this.CollapseAll();
        }

        /// <summary>
        /// Reagiert auf Tastendruck. Funktion ist für Kontextmenü, ohne Strg noch Shift
        /// gedacht, zur schnellen Bedienung.
        /// </summary>
        private void KeyWasPressed(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Insert || e.KeyCode == Keys.F7) {
                e.Handled = true;
                this.New();
            } else if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.F4) {
                e.Handled = true;
                this.RenameSelected();
            } else if (e.KeyCode == Keys.Delete) {
                e.Handled = true;
                this.DeleteSelected();
            }
        }

        private void WillPopUp(object sender, EventArgs e) {
            System.Drawing.Point click = this.PointToClient(Control.MousePosition);
            this.SelectedNode = this.GetNodeAt(click);
            if (this.SelectedNode == null) {
                this.menuNeu.Enabled = false;
                this.menuLöschen.Enabled = false;
                this.menuUmbenennen.Enabled = false;
            }
            else {
                if ((int)this.SelectedNode.Tag == 0)
                    this.menuLöschen.Enabled = false;
                else
                    this.menuLöschen.Enabled = true;
                this.menuNeu.Enabled = true;
                this.menuUmbenennen.Enabled = true;
            }
            if (this.Nodes.Count < 2) {    // Wenn nur der Systemknoten existiert, 
                this.menuAllesAufklappen.Enabled = false;   // kann man nicht lange ausklappen.
                this.menuAllesZuklappen.Enabled = false;
            }
            else {
                this.menuAllesAufklappen.Enabled = true;
                this.menuAllesZuklappen.Enabled = true;
            }
        }
        
        private void AfterEdit(Object sender, NodeLabelEditEventArgs e) {
            if (e.CancelEdit)
                return;
            try {
                new Kategorie(user, (int)e.Node.Tag).Rename(e.Label == null ? e.Node.Text : e.Label);
            } catch(ApplicationException ex) {
                ZephirEvents.Notification(ex);
                e.Node.BeginEdit();
            }
        }

        /// <returns>If Löschen was cancelled by user</returns>
        private bool Löschen(int pk) {
            if (this.SelectedNode == null)
                return true;
            try {
                new Kategorie(user, pk).Delete((KategorienTyp)null);
            }
            catch (ZephirConstraintException) {
                // Allgemeine Notification
                ZephirEvents.Notification(Sprachtools.Translate("Die Kategorie kann nicht gelöscht werden da sie bereits verwendet wird."));
                return false;
            }
            return true;
        }

        #region TreeView Bearbeitung
        /// <summary>
        /// Liefert den aktuellen Knoten, wenn vorhanden, wenn nicht,
        /// den Wurzelknoten.
        /// </summary>
        private TreeNode Current() {
            if (this.SelectedNode != null)
                return this.SelectedNode;
            else
                return this.Nodes[0];
        }

        /// <summary>
        /// Implementiert Context->Neuer Stamm: die Funktion kann nicht NewToCurrent benutzen, da man
        /// sonst keinen Stamm erstellen kann wenn ein Knoten ausgewählt ist.
        /// </summary>
        private void TreeItemContext_NewRoot(object sender, EventArgs e) {
            InsertNode("Neuer Stamm", (int)this.kategorienTyp);
        }

        /// <summary>
        /// Implementiert Context->Neu und weist dem Datenbankknoten einen
        /// eindeutigen Tag (primary-key) zu. Es wird im treeView ein neuer Eintrag angelegt.
        /// </summary>
        private void New() {
            if (this.SelectedNode == null) {
                // Hier kann nur Spitzenkategorie angelegt werden
            } else {
                int parentID = (int)this.Current().Tag;
                this.InsertNode("Neue Gruppe", parentID);
            }
        }

        private void InsertNode(string bez, int parentID) {
            try {
                Kategorie parent = new Kategorie(user, parentID);
                TreeNode k = new TreeNode(bez);
                Kategorie c = parent.AddChild(k.Text, this.lieferantID);
                if (parentID == (int)this.kategorienTyp)
                    this.Nodes.Add(k);
                else {
                    this.Current().Nodes.Add(k);
                    this.Current().Expand();
                }
                k.Tag = c.KategorienID;
                k.BeginEdit();
            } catch(Exception) {
                ZephirEvents.Notification(Sprachtools.Translate("Die Kategorie konnte nicht erstellt werden"));
            }
            return;
        }

        /// <summary>
        /// Implementiert Context->Neu (Hack, die Methodensignatur muß vom Typ EventHandler sein, deswegen wird
        /// hier eine zweite angelegt.
        /// </summary>
        private void TreeItemContext_New(object sender, System.EventArgs e) {
            New();
        }

        private void DeleteSelected() {
            if (this.SelectedNode == null || (int)this.SelectedNode.Tag == 0)
                return;
            if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie die aktuelle Artikelkategorie löschen möchten?"), Sprachtools.Translate("Artikelkategorie löschen"), MessageBoxButtons.OKCancel) == DialogResult.OK) {
                if (this.Löschen((int)this.Current().Tag))
                    this.Current().Remove();
            }
        }

        private void RenameSelected() {
            if (this.SelectedNode == null)
                return;
            this.Current().BeginEdit();
        }

        /// <summary>
        /// Implementiert Context->Löschen (Hack, die Methodensignatur muß vom Typ EventHandler sein, deswegen wird
        /// hier eine zweite angelegt.
        /// </summary>
        private void TreeItemContext_Löschen(object sender, System.EventArgs e) {
            this.DeleteSelected();
        }

        /// <summary>
        /// Implementiert Context->Umbenennen (Hack, die Methodensignatur muß vom Typ EventHandler sein, deswegen wird
        /// hier eine zweite angelegt.
        /// </summary>
        private void TreeItemContext_Umbenennen(object sender, System.EventArgs e) {
            this.RenameSelected();
        }
        #endregion
	}
}
