using System;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;

namespace FiBuModul.AuswertungsAufbau.Bilanz
{
	/// <summary>
	/// Suchpanel des Bilanzaufbaus: je Bilanzseite (Aktiva, Passiva und die beiden Seiten des kolumbianischen
	/// Kontenrahmens, Patrimonio und Gruppe 49) eine Registerkarte mit dem Baum der Bilanzpositionen (Tabelle
	/// bilanzaufbau). Der Baum der gewählten Seite wird beim Wechsel der Registerkarte neu geladen; der Tag
	/// jedes Knotens ist die BilanzpositionID.
	/// </summary>
	public class BilanzaufbauSuchPanel : WindowsControlLibrary.SuchPanel
	{
		private ZephirTabControl tabControl;
		private TabPage tabAktiva;
		private TabPage tabPassiva;
		private TabPage tabPatrimonio;
		private TabPage tabGruppe49;
		private BilanzTreeView tvAktiva;
		private BilanzTreeView tvPassiva;
		private BilanzTreeView tvPatrimonio;
		private BilanzTreeView tvGruppe49;

		/// <summary>Ein Knoten eines der Bäume wurde ausgewählt.</summary>
		public event EventHandler SelectedNodeChanged;

		public BilanzaufbauSuchPanel()
		{
			this.tabControl = new ZephirTabControl();
			this.tabControl.Dock = DockStyle.Fill;
			this.tabAktiva = this.Seitenkarte("Aktiva", out this.tvAktiva, BilanzSeite.Aktiva);
			this.tabPassiva = this.Seitenkarte("Passiva", out this.tvPassiva, BilanzSeite.Passiva);
			this.tabPatrimonio = this.Seitenkarte("Patrimonio", out this.tvPatrimonio, BilanzSeite.Patrimonio);
			this.tabGruppe49 = this.Seitenkarte("Gruppe 49", out this.tvGruppe49, BilanzSeite.Gruppe49);
			this.tabControl.SelectedIndexChanged += new EventHandler(this.tabControl_SelectedIndexChanged);
			this.Controls.Add(this.tabControl);
			this.Name = "BilanzaufbauSuchPanel";
			this.Size = new System.Drawing.Size(432, 400);
			// die Bäume arbeiten wie das Panel mit dem angemeldeten Benutzer, solange kein anderer gesetzt wird
			if (User.Current != null)
				this.User = User.Current;
		}

		private TabPage Seitenkarte(string Text, out BilanzTreeView Baum, BilanzSeite Seite)
		{
			TabPage seite = new TabPage(WindowsControlLibrary.Globalization.Sprachtools.Translate(Text));
			Baum = new BilanzTreeView();
			Baum.Dock = DockStyle.Fill;
			Baum.HideSelection = false;
			Baum.LabelEdit = true;
			Baum.Seite = Seite;
			Baum.AfterSelect += delegate { if (this.SelectedNodeChanged != null) this.SelectedNodeChanged(this, EventArgs.Empty); };
			seite.Controls.Add(Baum);
			this.tabControl.TabPages.Add(seite);
			return seite;
		}

		public override User User
		{
			set
			{
				this.user = value;
				this.tvAktiva.User = value;
				this.tvPassiva.User = value;
				this.tvPatrimonio.User = value;
				this.tvGruppe49.User = value;
				if (value != null)
					this.dbConn = this.user.Datenbankverbindung;
			}
		}

		public BilanzTreeView TreeViewAktiva { get { return this.tvAktiva; } }
		public BilanzTreeView TreeViewPassiva { get { return this.tvPassiva; } }
		public BilanzTreeView TreeViewPatrimonio { get { return this.tvPatrimonio; } }
		public BilanzTreeView TreeViewGruppe49 { get { return this.tvGruppe49; } }

		/// <summary>Der Baum der gewählten Registerkarte.</summary>
		public BilanzTreeView ActiveTreeView
		{
			get
			{
				if (this.tabControl.SelectedTab == this.tabPassiva) return this.tvPassiva;
				if (this.tabControl.SelectedTab == this.tabPatrimonio) return this.tvPatrimonio;
				if (this.tabControl.SelectedTab == this.tabGruppe49) return this.tvGruppe49;
				return this.tvAktiva;
			}
		}

		/// <summary>Kein Knoten oder ein Knoten ohne gespeicherte Position (Tag 0) ist ausgewählt.</summary>
		public bool WurzelSelektiert
		{
			get
			{
				TreeNode knoten = this.ActiveTreeView.SelectedNode;
				return knoten == null || !(knoten.Tag is int) || (int)knoten.Tag == 0;
			}
		}

		public BilanzSeite Seite
		{
			get
			{
				if (this.tabControl.SelectedTab == this.tabPassiva) return BilanzSeite.Passiva;
				if (this.tabControl.SelectedTab == this.tabPatrimonio) return BilanzSeite.Patrimonio;
				if (this.tabControl.SelectedTab == this.tabGruppe49) return BilanzSeite.Gruppe49;
				return BilanzSeite.Aktiva;
			}
			set
			{
				switch (value)
				{
					case BilanzSeite.Passiva: this.tabControl.SelectedTab = this.tabPassiva; break;
					case BilanzSeite.Patrimonio: this.tabControl.SelectedTab = this.tabPatrimonio; break;
					case BilanzSeite.Gruppe49: this.tabControl.SelectedTab = this.tabGruppe49; break;
					default: this.tabControl.SelectedTab = this.tabAktiva; break;
				}
			}
		}

		public override void SucheBeginnen()
		{
			if (this.DesignMode || this.dbConn == null) return;
			this.Init(this.ActiveTreeView, this.Seite);
		}

		/// <summary>
		/// Baut den Baum einer Seite aus den nach GruppeID1 und GruppeID2 sortierten Positionen auf: eine neue
		/// GruppeID1 öffnet einen Knoten der ersten Ebene, eine neue GruppeID2 einen der zweiten, jede andere
		/// Zeile wird Knoten der dritten Ebene.
		/// </summary>
		private void Init(BilanzTreeView treeView, BilanzSeite seite)
		{
			try
			{
				ZephirDataTable zdtBilanz = Bilanzposition.Bilanz(seite);
				treeView.BeginUpdate();
				treeView.Nodes.Clear();
				zdtBilanz.First();
				int aktGruppe1 = 0;
				int aktGruppe2 = 0;
				TreeNode knoten1 = new TreeNode();
				TreeNode knoten2 = new TreeNode();
				while (!zdtBilanz.EOF)
				{
					TreeNode knoten = new TreeNode(zdtBilanz.GetString("aBezeichnung"));
					knoten.Tag = zdtBilanz.GetInt32("BilanzpositionID");
					if (aktGruppe1 != zdtBilanz.GetInt32("GruppeID1"))
					{
						knoten1 = knoten;
						treeView.Nodes.Add(knoten);
					}
					else if (aktGruppe2 != zdtBilanz.GetInt32("GruppeID2"))
					{
						knoten2 = knoten;
						knoten1.Nodes.Add(knoten);
					}
					else
						knoten2.Nodes.Add(knoten);
					aktGruppe1 = zdtBilanz.GetInt32("GruppeID1");
					aktGruppe2 = zdtBilanz.GetInt32("GruppeID2");
					zdtBilanz.Next();
				}
				treeView.ExpandAll();
				treeView.EndUpdate();
				if (treeView.Nodes.Count > 0)
					treeView.SelectedNode = treeView.Nodes[0];
			}
			catch (Exception ex)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
			}
		}

		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.SucheBeginnen();
		}
	}
}
