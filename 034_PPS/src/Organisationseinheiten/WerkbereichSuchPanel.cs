/*
 * Shows a tree of areas above a list of the resources assigned to one area; the list is loaded for
 * a given area id by Fill_lvRessourcen, which reads through the connection taken from User, so
 * User must be set first. Focus handlers record whether the tree or the list was focused last, and
 * ActiveListView reports the list only in the second case. Terminal mode enlarges the tree and
 * hides the list and splitter.
 */
using WindowsControlLibrary;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Strukturen;
using PersonalModul.Unternehmensstruktur;
using DatabaseLibrary;

namespace PPS.Organisationseinheiten
{
    public partial class WerkbereichSuchPanel : SuchPanel
    {
        public WerkbereichSuchPanel()
        {
            InitializeComponent();

            // Any exception while setting AllowDrop is logged, not thrown, so construction
            // continues.
            try
            {
                treeView.AllowDrop = true;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            treeView.GotFocus += new EventHandler(treeview_GotFocus);
            lvRessourcen.GotFocus += new EventHandler(lvRessourcen_GotFocus);

            lvRessourcen.MultiSelect = true;
            // Overrides the designer value false.
            lvRessourcen.Protected = true;
        }
		
		public override User User
		{
			set
			{
				this.user = value;
				// A null user leaves the previous connection in place.
				if (value != null)
				{
					this.dbConn = this.user.Datenbankverbindung;
				}
			}
		}

		public BereicheTreeView treeBereiche
		{
			get
			{
				return treeView;

			}
		}

        private bool terminal = false;
        public bool Terminal
        {
            get
            {
                return this.terminal;
            }
            set
            {
                // Only true changes the layout; setting false later stores the flag but restores
                // neither font, visibility nor docking.
                if (value == true)
                {
                    this.treeView.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
                    this.gbRessourcen.Visible = false;
                    this.zephirSplitter2.Visible = false;
                    this.treeView.Dock = DockStyle.Fill;
                }
                this.terminal = value;
            }
        }

		public ZephirListView LvRessourcen
		{
			get{return lvRessourcen;}
		}

		public override void Listenwechsel()
		{
			// Toggles focus: from the list or elsewhere to the tree, and from the tree to the
			// list.
			if (!treeView.Focused)
			{
				treeView.Focus();
				return;
			}

			lvRessourcen.Focus();
		}

		/// <summary>
		/// Starts true, so ActiveListView returns null until the list has received focus.
		/// </summary>
		private bool wblvActive = true;
		private void lvRessourcen_GotFocus(object sender, System.EventArgs e)
		{
			wblvActive = false;
		}

		private void treeview_GotFocus(object sender, System.EventArgs e)
		{
			wblvActive = true;
		}

		public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get
			{
				if (wblvActive)
					return null;
				else
					return LvRessourcen;
			}
		}

		public void Fill_lvRessourcen(int id)
		{
			// EndUpdate sits in finally so drawing resumes even if the query throws.
			lvRessourcen.BeginUpdate();
			try
			{
			lvRessourcen.Items.Clear();

            // Keeps only the three structure types Abteilung, Maschiene and Arbeitsplatz for the
            // given werkbereichID.
            string sql = "SELECT ressourcenheaderID, aNummer, aBezeichnung, typid FROM ressourcenheader WHERE (typid = " + (int)StrukturTyp.Abteilung +
                " OR typid = " + (int)StrukturTyp.Maschiene + " OR typid = " + (int)StrukturTyp.Arbeitsplatz + ") AND werkbereichID = " + id;

			using (IDataReaderEx reader = dbConn.getResultReaderEx(sql)) 
            {
                while (reader.Read())
                {
                    // One empty subitem per column lets each value be placed by its column's
                    // Index.
                    ListViewItem lvItem = new ListViewItem(new string[lvRessourcen.Columns.Count]);

                    lvItem.SubItems[chNummer.Index].Text = reader.GetString("aNummer");
                    lvItem.SubItems[chBezeichnung.Index].Text = reader.GetString("aBezeichnung");
                    // Shows the enum member name; a typid with no named member appears as its
                    // number.
                    lvItem.SubItems[chTyp.Index].Text = ((WindowsControlLibrary.Strukturen.StrukturTyp)reader.GetInt32("typid")).ToString();
                    // The resource header id is kept in Tag for later lookups of the selected
                    // item.
                    lvItem.Tag = reader.GetInt32("ressourcenheaderID");

                    lvRessourcen.Items.Add(lvItem);
                }
            }

			}
			finally
			{
				lvRessourcen.EndUpdate();
			}
		}

        public override void SuchfeldFokussieren()
        {
            if (treeBereiche.Nodes != null)
            {
                // Selects the topmost visible node before focusing the tree.
                treeBereiche.SelectedNode = treeBereiche.TopNode;
                treeBereiche.Select();
            }
            treeView.Focus();
            
        }

        public override void SucheBeginnen()
        {
        }

        public bool CanDragDrop
        {
            get
            {
                return treeView.CanDragDrop;
            }
            set
            {
                treeView.CanDragDrop = value;
            }
        }
    }
}
