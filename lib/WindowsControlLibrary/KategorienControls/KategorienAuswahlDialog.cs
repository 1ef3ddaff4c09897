using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.KategorienControls
{
	/// <summary>
	/// Zeigt einen Kategorienbaum zur Auswahl einer Kategorie (für <see cref="KategorienPicker"/> und
	/// <see cref="KategorienListenAnzeige"/>).
	/// </summary>
	internal class KategorienAuswahlDialog : Form
	{
		private readonly TreeView tvKategorien = new TreeView();
		private readonly Button buOK = new Button();
		private readonly Button buAbbrechen = new Button();
		private TreeNode gewählt;

		public KategorienAuswahlDialog(User user, KategorienTyp typ, int lieferantID, int ausgewählt)
		{
			Text = typ == null || typ.ID == 0 ? "Kategorien" : typ.Bezeichnung;
			StartPosition = FormStartPosition.CenterParent;
			Size = new Size(360, 440);
			MinimizeBox = MaximizeBox = false;
			tvKategorien.Dock = DockStyle.Top;
			tvKategorien.Height = 360;
			tvKategorien.HideSelection = false;
			tvKategorien.DoubleClick += delegate { if (tvKategorien.SelectedNode != null) DialogResult = DialogResult.OK; };
			buOK.Text = "OK";
			buOK.DialogResult = DialogResult.OK;
			buOK.Location = new Point(180, 370);
			buAbbrechen.Text = "Abbrechen";
			buAbbrechen.DialogResult = DialogResult.Cancel;
			buAbbrechen.Location = new Point(262, 370);
			Controls.AddRange(new Control[] { tvKategorien, buOK, buAbbrechen });
			AcceptButton = buOK;
			CancelButton = buAbbrechen;

			// The list comes in (root, lft) order; a stack of open parents places each node.
			Stack<KeyValuePair<Kategorie, TreeNode>> offen = new Stack<KeyValuePair<Kategorie, TreeNode>>();
			foreach (Kategorie k in Kategorie.GetListe(user, typ, lieferantID)) {
				while (offen.Count > 0 && (offen.Peek().Key.Root != k.Root || k.Left > offen.Peek().Key.Right))
					offen.Pop();
				TreeNode knoten = new TreeNode(k.Bezeichnung);
				knoten.Tag = k;
				if (offen.Count == 0)
					tvKategorien.Nodes.Add(knoten);
				else
					offen.Peek().Value.Nodes.Add(knoten);
				offen.Push(new KeyValuePair<Kategorie, TreeNode>(k, knoten));
				if (k.KategorienID == ausgewählt)
					tvKategorien.SelectedNode = knoten;
			}
			foreach (TreeNode n in tvKategorien.Nodes)
				n.Expand();
		}

		/// <summary>
		/// Die Auswahl beim Schließen: Mono zerstört das Fenster des Baums, bevor ShowDialog zurückkehrt, dann antwortet
		/// sein SelectedNode null.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			gewählt = tvKategorien.SelectedNode;
			base.OnFormClosing(e);
		}

		/// <summary>Die gewählte Kategorie oder null.</summary>
		public Kategorie Kategorie
		{
			get
			{
				TreeNode knoten = tvKategorien.IsHandleCreated ? tvKategorien.SelectedNode : gewählt;
				return knoten == null ? null : (Kategorie)knoten.Tag;
			}
		}
	}
}
