using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace Fenvito.Customizing.MenuConfig
{
	/// <summary>
	/// Wählt einen Eintrag des Hauptmenüs, neben dem ein dynamischer Menüeintrag stehen soll: der Baum zeigt die
	/// Einträge des Menüs (ohne die Zugriffstasten-&amp;), String ist der Pfad des gewählten in der Form, die
	/// DynamicMenu liest ("Datei/Stammdaten/Länder"); null, wenn nichts gewählt wurde.
	/// </summary>
	public class DynMenuPicker : Form
	{
		private const char Trenner = '/';
		private readonly TreeView tvMenü = new TreeView();
		private string pfad;

		public DynMenuPicker(Menu Menü)
		{
			Text = Sprachtools.Translate("Menüeintrag auswählen");
			Size = new Size(360, 480);
			StartPosition = FormStartPosition.CenterParent;
			tvMenü.Dock = DockStyle.Fill;
			tvMenü.PathSeparator = Trenner.ToString();
			tvMenü.HideSelection = false;
			if (Menü != null)
				Einfügen(tvMenü.Nodes, Menü);
			tvMenü.NodeMouseDoubleClick += delegate { Übernehmen(); };
			Button buOK = new Button { Text = Sprachtools.Translate("OK"), Dock = DockStyle.Bottom };
			buOK.Click += delegate { Übernehmen(); };
			Controls.Add(tvMenü);
			Controls.Add(buOK);
			AcceptButton = buOK;
		}

		/// <summary>Der Pfad des gewählten Eintrags (null: keiner gewählt).</summary>
		public string String
		{
			get { return pfad; }
		}

		private void Übernehmen()
		{
			if (tvMenü.SelectedNode == null)
				return;
			pfad = tvMenü.SelectedNode.FullPath;
			DialogResult = DialogResult.OK;
		}

		private static void Einfügen(TreeNodeCollection Knoten, Menu Menü)
		{
			foreach (MenuItem mi in Menü.MenuItems)
			{
				if (mi.Text == "-")
					continue;
				TreeNode n = Knoten.Add(Regex.Replace(mi.Text, "&(?!&)", ""));
				Einfügen(n.Nodes, mi);
			}
		}
	}
}
