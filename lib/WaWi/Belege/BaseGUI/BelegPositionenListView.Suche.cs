using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Die erweiterte Suche der Positionsliste (Kontextmenü mit Suchfeld: Enter springt zur nächsten Position, in
	/// deren Spalten der Text vorkommt) und die Frage, ob für eine Spalte eine gespeicherte Einstellung besteht.
	/// </summary>
	public partial class BelegPositionenListView
	{
		private bool advSucheErmöglichen;
		private ContextMenuStrip cmsAdvSuche;
		private ToolStripTextBox tbAdvSuche;

		/// <summary>Ob die erweiterte Suche (Kontextmenü cmsAllowAdvSuche) aufgehen darf.</summary>
		[System.ComponentModel.Browsable(false), System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool AdvSucheErmöglichen
		{
			get { return advSucheErmöglichen; }
			set { advSucheErmöglichen = value; }
		}

		/// <summary>Das Kontextmenü der erweiterten Suche: ein Suchfeld, Enter sucht ab der gewählten Position weiter.</summary>
		[System.ComponentModel.Browsable(false), System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public ContextMenuStrip cmsAllowAdvSuche
		{
			get
			{
				if (cmsAdvSuche == null)
				{
					cmsAdvSuche = new ContextMenuStrip();
					tbAdvSuche = new ToolStripTextBox();
					tbAdvSuche.ToolTipText = Sprachtools.Translate("Suchtext (Enter: nächste Position)");
					tbAdvSuche.KeyDown += tbAdvSuche_KeyDown;
					cmsAdvSuche.Items.Add(new ToolStripLabel(Sprachtools.Translate("Positionen durchsuchen")));
					cmsAdvSuche.Items.Add(tbAdvSuche);
					cmsAdvSuche.Opening += delegate(object sender, System.ComponentModel.CancelEventArgs e) { e.Cancel = !advSucheErmöglichen; };
					cmsAdvSuche.Opened += delegate { tbAdvSuche.Focus(); };
				}
				return cmsAdvSuche;
			}
		}

		private void tbAdvSuche_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Enter)
				return;
			e.SuppressKeyPress = true;
			string text = tbAdvSuche.Text.Trim();
			if (text.Length == 0 || Items.Count == 0)
				return;
			int start = SelectedIndices.Count > 0 ? SelectedIndices[0] + 1 : 0;
			for (int n = 0; n < Items.Count; n++)
			{
				ListViewItem item = Items[(start + n) % Items.Count];
				foreach (ListViewItem.ListViewSubItem sub in item.SubItems)
				{
					if (sub.Text.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0)
					{
						SelectedItems.Clear();
						item.Selected = true;
						item.Focused = true;
						item.EnsureVisible();
						return;
					}
				}
			}
		}

		/// <summary>
		/// Ob der Benutzer (sein Profil) für die Liste Listenname eine gespeicherte Einstellung der Spalte Spalte hat.
		/// </summary>
		public bool Spaltendatensatzexistiert(string Listenname, string Spalte)
		{
			User user = User.Current;
			if (user == null || user.Datenbankverbindung == null)
				return false;
			object anzahl = user.Datenbankverbindung.getScalar(
				"SELECT COUNT(*) FROM listviewcolumnindices c JOIN listviews l ON l.ListViewID=c.ListViewID WHERE l.aName=? AND c.aName=? AND c.ProfileID=?",
				new Parameter("Liste", Listenname), new Parameter("Spalte", Spalte),
				new Parameter("ProfileID", user.Profile != null ? user.Profile.ID : 0));
			return anzahl != null && !(anzahl is DBNull) && Convert.ToInt32(anzahl) > 0;
		}
	}
}
