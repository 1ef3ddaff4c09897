using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary
{
	using WindowsControlLibrary.KategorienControls;

	/// <summary>
	/// Datei > Stammdaten > Kategorien: die Kategorienbäume (Artikel-, Kunden-, Lieferanten-, Warenkategorien) als
	/// Baum; unter der gewählten Kategorie wird eine neue angelegt, sie wird umbenannt oder samt ihren
	/// Unterkategorien gelöscht (Kategorie.AddChild, Rename, Delete). Lizenz und Rolle wie die Stammdatenmasken Sprachen
	/// und Länder: Anlegen mit dem Recht New, Umbenennen mit Edit, Löschen mit Delete; ohne das Recht sind die Knöpfe grau.
	/// </summary>
	public class KategorienEditDialog : Form
	{
		private readonly User user;
		private readonly ComboBox cobTyp = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
		private readonly TreeView tvKategorien = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
		private readonly TextBox tbBezeichnung = new TextBox { Width = 150 };
		private DatensatzPermSet dsPermSet;

		public KategorienEditDialog(User user)
		{
			dsPermSet = new DatensatzPermSet("4C", CallaTia.LizenzTyp.Standard, false, this);
			this.user = user;
			Text = Sprachtools.Translate("Kategorien");
			Size = new Size(520, 520);
			foreach (KategorienTyp typ in KategorienTyp.GetValues())
				if (typ.ID != 0)
					cobTyp.Items.Add(typ);
			cobTyp.SelectedIndexChanged += delegate { Laden(); };
			tvKategorien.AfterSelect += delegate { tbBezeichnung.Text = Gewählt == null ? "" : Gewählt.Bezeichnung; };
			FlowLayoutPanel pnKnöpfe = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
			Button buNeu = new Button { Text = Sprachtools.Translate("Neue Unterkategorie"), AutoSize = true, Enabled = dsPermSet.New };
			buNeu.Click += delegate { Neu(tbBezeichnung.Text); };
			Button buUmbenennen = new Button { Text = Sprachtools.Translate("Umbenennen"), AutoSize = true, Enabled = dsPermSet.Edit };
			buUmbenennen.Click += delegate { Umbenennen(tbBezeichnung.Text); };
			Button buLöschen = new Button { Text = Sprachtools.Translate("Löschen"), Enabled = dsPermSet.Delete };
			buLöschen.Click += delegate
			{
				if (MessageBox.Show(this, Sprachtools.Translate("Wollen Sie die Kategorie mit allen Unterkategorien löschen?"), Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
					Löschen();
			};
			pnKnöpfe.Controls.AddRange(new Control[] { tbBezeichnung, buNeu, buUmbenennen, buLöschen });
			Controls.Add(tvKategorien);
			Controls.Add(cobTyp);
			Controls.Add(pnKnöpfe);
			cobTyp.SelectedIndex = 0;
		}

		public TreeView Baum => tvKategorien;

		private Kategorie Gewählt => tvKategorien.SelectedNode == null ? null : (Kategorie)tvKategorien.SelectedNode.Tag;

		/// <summary>Füllt den Baum des gewählten Typs (die Liste kommt nach lft: jeder Knoten nach seinem Elternknoten).</summary>
		private void Laden()
		{
			int gewählt = Gewählt == null ? 0 : Gewählt.ID;
			tvKategorien.Nodes.Clear();
			List<TreeNode> offen = new List<TreeNode>();
			foreach (Kategorie k in Kategorie.GetListe(user, (KategorienTyp)cobTyp.SelectedItem, -1))
			{
				while (offen.Count > 0 && ((Kategorie)offen[offen.Count - 1].Tag).Right < k.Left)
					offen.RemoveAt(offen.Count - 1);
				TreeNode knoten = new TreeNode(k.Bezeichnung) { Tag = k };
				if (offen.Count == 0)
					tvKategorien.Nodes.Add(knoten);
				else
					offen[offen.Count - 1].Nodes.Add(knoten);
				offen.Add(knoten);
				if (k.ID == gewählt || (gewählt == 0 && k.IsRoot))
					tvKategorien.SelectedNode = knoten;
			}
			tvKategorien.ExpandAll();
		}

		/// <summary>Wählt die Kategorie mit der ID im Baum.</summary>
		public void Wählen(int ID)
		{
			foreach (TreeNode n in Alle(tvKategorien.Nodes))
				if (((Kategorie)n.Tag).ID == ID)
					tvKategorien.SelectedNode = n;
		}

		private static IEnumerable<TreeNode> Alle(TreeNodeCollection knoten)
		{
			foreach (TreeNode n in knoten)
			{
				yield return n;
				foreach (TreeNode u in Alle(n.Nodes))
					yield return u;
			}
		}

		public void Neu(string Bezeichnung)
		{
			if (Gewählt == null || Bezeichnung.Trim() == "" || !dsPermSet.New)
				return;
			Kategorie neu = Gewählt.AddChild(Bezeichnung.Trim());
			Laden();
			Wählen(neu.ID);
		}

		public void Umbenennen(string Bezeichnung)
		{
			if (Gewählt == null || Gewählt.IsRoot || Bezeichnung.Trim() == "" || !dsPermSet.Edit)
				return;
			Gewählt.Rename(Bezeichnung.Trim());
			Laden();
		}

		public void Löschen()
		{
			if (Gewählt == null || Gewählt.IsRoot || !dsPermSet.Delete)
				return;
			Gewählt.Delete((KategorienTyp)cobTyp.SelectedItem);
			tvKategorien.SelectedNode = null;
			Laden();
		}
	}
}
