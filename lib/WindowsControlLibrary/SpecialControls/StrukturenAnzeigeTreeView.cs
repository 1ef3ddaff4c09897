using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Strukturen;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Zeigt einen Strukturbaum (Tabelle strukturtyp) mit den Datensätzen darunter: die Knoten des Baums
	/// tragen ihre StrukturTypID (int) als Tag, der Wurzelknoten hat keinen Parent; die Datensätze hängen
	/// als <see cref="TreeViewObject"/> (Tag) unter ihrem Knoten (UnterTypID).
	/// </summary>
	public class StrukturenAnzeigeTreeView : ZephirTreeView
	{
		private User user;

		/// <summary>Der Benutzer, über dessen Verbindung der Baum gelesen wird (null: der angemeldete).</summary>
		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public User User
		{
			get { return user; }
			set { user = value; }
		}

		/// <summary>Der ausgewählte Knoten (ein Strukturknoten oder ein Datensatz), null wenn keiner.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TreeNode AktuelleNode
		{
			get { return SelectedNode; }
		}

		/// <summary>
		/// Baut den Baum <paramref name="typ"/> auf: alle Knoten aus strukturtyp (nach lft), darunter die
		/// Datensätze der Liste (<see cref="TreeViewObject"/>). Ein Datensatz ohne bekannten Knoten hängt
		/// unter der Wurzel.
		/// </summary>
		public void Init(StrukturTyp typ, IList objekte)
		{
			BeginUpdate();
			try
			{
				Nodes.Clear();
				Dictionary<int, TreeNode> knoten = new Dictionary<int, TreeNode>();
				TreeNode wurzel = null;
				User u = user ?? User.Current;
				if (u != null && u.Datenbankverbindung != null)
				{
					// Verschachtelte Mengen: ein Knoten steht unter dem letzten offenen Knoten, dessen rgt größer ist.
					Stack<KeyValuePair<int, TreeNode>> offen = new Stack<KeyValuePair<int, TreeNode>>();
					using (IDataReaderEx dr = u.Datenbankverbindung.getResultReaderEx(
						"SELECT StrukturTypID, aBezeichnung, lft, rgt FROM strukturtyp WHERE root=@root ORDER BY lft",
						new Parameter("root", (int)typ)))
					{
						while (dr.Read())
						{
							int id = dr.GetInt32("StrukturTypID");
							int lft = dr.GetNullsafeInt("lft");
							int rgt = dr.GetNullsafeInt("rgt");
							TreeNode node = new TreeNode(dr.GetString("aBezeichnung"));
							node.Tag = id;
							while (offen.Count > 0 && offen.Peek().Key < lft)
								offen.Pop();
							if (offen.Count > 0)
								offen.Peek().Value.Nodes.Add(node);
							else
							{
								Nodes.Add(node);
								if (wurzel == null)
									wurzel = node;
							}
							offen.Push(new KeyValuePair<int, TreeNode>(rgt, node));
							knoten[id] = node;
						}
					}
				}
				if (objekte != null)
				{
					foreach (object o in objekte)
					{
						TreeViewObject tvo = o as TreeViewObject;
						if (tvo == null)
							continue;
						TreeNode node = new TreeNode(tvo.Bezeichnung);
						node.Tag = tvo;
						TreeNode über;
						if (!knoten.TryGetValue(tvo.UnterTypID, out über))
							über = wurzel;
						if (über != null)
							über.Nodes.Add(node);
						else
							Nodes.Add(node);
					}
				}
				if (wurzel != null)
					wurzel.Expand();
			}
			finally
			{
				EndUpdate();
			}
		}
	}
}
