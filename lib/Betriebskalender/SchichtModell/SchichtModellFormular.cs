using System;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.JSON;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace Betriebskalender.SchichtModell
{
	/// <summary>
	/// Übersicht der Schichtmodelle (Tabelle schichtmodell). Als Suche (SchichtModellFormular(true))
	/// wird ein Modell gewählt und mit OK als GewaehlterSchichtModell zurückgegeben; als Fenster des
	/// Hauptmenüs (SchichtModellFormular(User)) zeigt es die Modelle und speichert das gewählte.
	/// </summary>
	public class SchichtModellFormular : Form
	{
		private readonly bool suche;
		private readonly User user;
		private SchichtModell gewaehlterSchichtModell;

		private TextBox tbSuche;
		private ListView lvSchichtModelle;
		private Button buOK;
		private Button buAbbrechen;

		public SchichtModellFormular(bool Suche)
			: this(User.Current, Suche)
		{
		}

		public SchichtModellFormular(User User)
			: this(User, false)
		{
		}

		private SchichtModellFormular(User User, bool Suche)
		{
			this.user = User;
			this.suche = Suche;
			InitializeComponent();
			this.buOK.Visible = suche;
			this.buAbbrechen.Text = suche ? Sprachtools.Translate("Abbrechen") : Sprachtools.Translate("Schließen");
			ListeLaden();
		}

		/// <summary>Das in der Liste gewählte Schichtmodell (null = keines).</summary>
		public SchichtModell GewaehlterSchichtModell
		{
			get { return gewaehlterSchichtModell; }
		}

		/// <summary>
		/// Eine eingebettete Schichtliste hat das Modell verändert: das gewählte Modell wird als
		/// verändert markiert.
		/// </summary>
		public void SetSchichtmodellModified()
		{
			if (gewaehlterSchichtModell != null)
				gewaehlterSchichtModell.SetModified();
		}

		/// <summary>
		/// Füllt die Liste mit den Schichtmodellen, deren Nummer oder Bezeichnung den Suchtext
		/// enthält.
		/// </summary>
		private void ListeLaden()
		{
			lvSchichtModelle.BeginUpdate();
			lvSchichtModelle.Items.Clear();
			string suchtext = "%" + (tbSuche.Text ?? "").Trim() + "%";
			using (IDataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
				"SELECT SchichtModellID, aModellNummer, aBezeichnung, aBemerkung FROM schichtmodell WHERE aModellNummer LIKE ? OR aBezeichnung LIKE ? ORDER BY aModellNummer",
				new Parameter("aModellNummer", suchtext), new Parameter("aBezeichnung", suchtext)))
			{
				while (rd.Read())
				{
					ListViewItem item = new ListViewItem(rd.GetString("aModellNummer"));
					item.SubItems.Add(new ZJson(user.ISO639_2B, rd.GetString("aBezeichnung")).GetString());
					item.SubItems.Add(new ZJson(user.ISO639_2B, rd.GetString("aBemerkung")).GetString());
					item.Tag = rd.GetInt32("SchichtModellID");
					lvSchichtModelle.Items.Add(item);
				}
			}
			lvSchichtModelle.EndUpdate();
		}

		private void lvSchichtModelle_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lvSchichtModelle.SelectedItems.Count == 0)
			{
				gewaehlterSchichtModell = null;
				return;
			}
			gewaehlterSchichtModell = new SchichtModell((int)lvSchichtModelle.SelectedItems[0].Tag);
		}

		private void lvSchichtModelle_DoubleClick(object sender, EventArgs e)
		{
			if (suche && gewaehlterSchichtModell != null)
				Auswählen();
		}

		private void tbSuche_TextChanged(object sender, EventArgs e)
		{
			ListeLaden();
		}

		private void buOK_Click(object sender, EventArgs e)
		{
			if (gewaehlterSchichtModell == null)
			{
				MessageBox.Show(this, Sprachtools.Translate("Bitte ein Schichtmodell auswählen."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			Auswählen();
		}

		private void Auswählen()
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Beim Schließen wird ein verändertes Modell gespeichert (Fenster des Hauptmenüs).
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!suche && gewaehlterSchichtModell != null && gewaehlterSchichtModell.Modified)
				gewaehlterSchichtModell.Save();
			base.OnFormClosing(e);
		}

		private void buAbbrechen_Click(object sender, EventArgs e)
		{
			if (suche)
				this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void InitializeComponent()
		{
			this.tbSuche = new TextBox();
			this.lvSchichtModelle = new ListView();
			this.buOK = new Button();
			this.buAbbrechen = new Button();
			this.SuspendLayout();

			this.tbSuche.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.tbSuche.Location = new Point(8, 8);
			this.tbSuche.Size = new Size(476, 20);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.TextChanged += new EventHandler(this.tbSuche_TextChanged);

			this.lvSchichtModelle.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lvSchichtModelle.Location = new Point(8, 36);
			this.lvSchichtModelle.Size = new Size(476, 290);
			this.lvSchichtModelle.Name = "lvSchichtModelle";
			this.lvSchichtModelle.View = View.Details;
			this.lvSchichtModelle.FullRowSelect = true;
			this.lvSchichtModelle.HideSelection = false;
			this.lvSchichtModelle.MultiSelect = false;
			this.lvSchichtModelle.Columns.Add(Sprachtools.Translate("Nummer"), 90);
			this.lvSchichtModelle.Columns.Add(Sprachtools.Translate("Bezeichnung"), 180);
			this.lvSchichtModelle.Columns.Add(Sprachtools.Translate("Bemerkung"), 200);
			this.lvSchichtModelle.SelectedIndexChanged += new EventHandler(this.lvSchichtModelle_SelectedIndexChanged);
			this.lvSchichtModelle.DoubleClick += new EventHandler(this.lvSchichtModelle_DoubleClick);

			this.buOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buOK.Location = new Point(328, 334);
			this.buOK.Size = new Size(75, 23);
			this.buOK.Name = "buOK";
			this.buOK.Text = Sprachtools.Translate("OK");
			this.buOK.Click += new EventHandler(this.buOK_Click);

			this.buAbbrechen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buAbbrechen.Location = new Point(409, 334);
			this.buAbbrechen.Size = new Size(75, 23);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Click += new EventHandler(this.buAbbrechen_Click);

			this.AcceptButton = this.buOK;
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new Size(492, 365);
			this.Controls.Add(this.tbSuche);
			this.Controls.Add(this.lvSchichtModelle);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.buAbbrechen);
			this.Name = "SchichtModellFormular";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = Sprachtools.Translate("Schichtmodelle");
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
