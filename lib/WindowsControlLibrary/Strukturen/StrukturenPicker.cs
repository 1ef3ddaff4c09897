using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.Strukturen
{
	/// <summary>
	/// Wählt einen Knoten aus einem Strukturbaum (<see cref="StrukturTyp"/>): ein Textfeld mit dem Pfad des
	/// gewählten Knotens und ein Knopf, der den Baum zur Auswahl zeigt.
	/// </summary>
	public class StrukturenPicker : UserControl
	{
		public TextBox tbPath;
		private Button buSuchen;
		private User user;
		private StrukturTyp strukturTyp = StrukturTyp.Keine;
		private Struktur struktur;
		private bool isRoot;
		private bool geschützt;

		/// <summary>Nach jeder Änderung der Auswahl.</summary>
		public event EventHandler AuswahlGeändert;

		public StrukturenPicker()
		{
			tbPath = new TextBox();
			buSuchen = new Button();
			SuspendLayout();
			tbPath.ReadOnly = true;
			tbPath.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			tbPath.Location = new Point(0, 0);
			tbPath.Name = "tbPath";
			tbPath.Size = new Size(Width - 26, 20);
			tbPath.TabIndex = 0;
			buSuchen.Anchor = AnchorStyles.Right | AnchorStyles.Top;
			buSuchen.Location = new Point(Width - 24, 0);
			buSuchen.Name = "buSuchen";
			buSuchen.Size = new Size(24, 20);
			buSuchen.TabIndex = 1;
			buSuchen.Text = "...";
			buSuchen.Click += new EventHandler(buSuchen_Click);
			Controls.Add(tbPath);
			Controls.Add(buSuchen);
			Name = "StrukturenPicker";
			Size = new Size(200, 20);
			ResumeLayout(false);
			PerformLayout();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (tbPath == null)
				return;
			int knopf = buSuchen.Visible ? buSuchen.Width + 2 : 0;
			tbPath.Width = Math.Max(0, Width - knopf);
			buSuchen.Left = Width - buSuchen.Width;
		}

		/// <summary>Der Benutzer, über dessen Datenbankverbindung der Baum gelesen wird.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public User User
		{
			get { return user ?? User.Current; }
			set { user = value; }
		}

		/// <summary>Der Baum, aus dem gewählt wird: sein Wurzelknoten in der Tabelle strukturtyp hat die ID (int)StrukturTyp.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StrukturTyp StrukturTyp
		{
			get { return strukturTyp; }
			set { strukturTyp = value; }
		}

		/// <summary>true: nur die Knoten der ersten Ebene unter der Wurzel (die Typen) sind wählbar.</summary>
		[DefaultValue(false)]
		public bool IsRoot
		{
			get { return isRoot; }
			set { isRoot = value; }
		}

		/// <summary>Schreibgeschützt: die Auswahl kann nicht geändert werden.</summary>
		[DefaultValue(false)]
		public bool Protected
		{
			get { return geschützt; }
			set
			{
				geschützt = value;
				buSuchen.Enabled = !value;
			}
		}

		[DefaultValue(true)]
		public bool BuSuchenVisible
		{
			get { return buSuchen.Visible; }
			set
			{
				buSuchen.Visible = value;
				OnSizeChanged(EventArgs.Empty);
			}
		}

		/// <summary>Der gewählte Knoten oder null.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Struktur Struktur
		{
			get { return struktur; }
			set
			{
				struktur = value;
				tbPath.Text = value == null ? "" : value.Pfad;
				OnAuswahlGeändert();
			}
		}

		/// <summary>Die ID des gewählten Knotens, 0 wenn keiner gewählt ist.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int StrukturenID
		{
			get { return struktur == null ? 0 : struktur.StrukturID; }
			set { Struktur = value <= 0 ? null : new Struktur(User, value); }
		}

		[Browsable(false)]
		public bool StrukturIstAusgewählt
		{
			get { return struktur != null; }
		}

		protected virtual void OnAuswahlGeändert()
		{
			if (AuswahlGeändert != null)
				AuswahlGeändert(this, EventArgs.Empty);
		}

		private void buSuchen_Click(object sender, EventArgs e)
		{
			if (geschützt || strukturTyp == StrukturTyp.Keine)
				return;
			Struktur wurzel = new Struktur(User, (int)strukturTyp);
			using (Form dlg = new Form())
			using (TreeView tv = new TreeView())
			using (Button ok = new Button())
			using (Button abbrechen = new Button()) {
				dlg.Text = wurzel.Bezeichnung;
				dlg.StartPosition = FormStartPosition.CenterParent;
				dlg.Size = new Size(360, 420);
				dlg.MinimizeBox = dlg.MaximizeBox = false;
				tv.Dock = DockStyle.Top;
				tv.Height = 340;
				tv.HideSelection = false;
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.Location = new Point(180, 350);
				abbrechen.Text = "Abbrechen";
				abbrechen.DialogResult = DialogResult.Cancel;
				abbrechen.Location = new Point(262, 350);
				dlg.Controls.AddRange(new Control[] { tv, ok, abbrechen });
				dlg.AcceptButton = ok;
				dlg.CancelButton = abbrechen;

				TreeNode wurzelKnoten = new TreeNode(wurzel.Bezeichnung);
				wurzelKnoten.Tag = wurzel;
				tv.Nodes.Add(wurzelKnoten);
				// The nodes come in lft order; a stack of open parents places each one.
				Stack<KeyValuePair<Struktur, TreeNode>> offen = new Stack<KeyValuePair<Struktur, TreeNode>>();
				offen.Push(new KeyValuePair<Struktur, TreeNode>(wurzel, wurzelKnoten));
				foreach (Struktur s in Struktur.Unterknoten(User, wurzel.Root, wurzel.Left, wurzel.Right)) {
					while (offen.Count > 1 && s.Left > offen.Peek().Key.Right)
						offen.Pop();
					if (isRoot && offen.Count > 1)
						continue;
					TreeNode knoten = new TreeNode(s.Bezeichnung);
					knoten.Tag = s;
					offen.Peek().Value.Nodes.Add(knoten);
					offen.Push(new KeyValuePair<Struktur, TreeNode>(s, knoten));
					if (struktur != null && s.StrukturID == struktur.StrukturID)
						tv.SelectedNode = knoten;
				}
				wurzelKnoten.Expand();
				// the choice when the dialog closes: Mono destroys the tree's handle before ShowDialog returns, its SelectedNode then answers null
				TreeNode gewählt = null;
				dlg.FormClosing += delegate { gewählt = tv.SelectedNode; };
				if (dlg.ShowDialog(FindForm()) == DialogResult.OK && gewählt != null && gewählt != wurzelKnoten)
					Struktur = (Struktur)gewählt.Tag;
			}
		}
	}
}
