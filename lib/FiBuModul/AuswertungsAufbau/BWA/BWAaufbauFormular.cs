using System;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.AuswertungsAufbau.BWA;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Misc;

namespace FiBuModul
{
	/// <summary>
	/// Der Aufbau der Betriebswirtschaftlichen Auswertung: links der Baum der BWA-Positionen (Tabelle bwaaufbau,
	/// Ebenen GruppeID1 bis GruppeID5; Anlegen, Umbenennen und Löschen über das Kontextmenü des BWATreeView),
	/// rechts die Sachkonten des Kontenrahmens, die der gewählten Position zugeordnet sind (Spalte BWA der
	/// Tabelle sachkonto). Als Suchdialog (Suche) gibt er die gewählte Position zurück (BWAPicker).
	/// </summary>
	public class BWAaufbauFormular : ZephirBaseForm
	{
		private readonly DB_Connection dbConn;
		private BWATreeView tvBWA;
		private ListView lvKonten;
		private TextBox tbKonto;
		private Button buZuordnen;
		private Button buEntfernen;
		private Button buÜbernehmen;
		private BWAposition aktPosition;

		public BWAaufbauFormular(User User)
			: this(User, false)
		{
		}

		/// <param name="Suche">true: als Dialog zur Auswahl einer Position (mit Übernehmen-Knopf).</param>
		public BWAaufbauFormular(User User, bool Suche)
			: base(User, CallaTia.LizenzTyp.Buchhaltung, "20")
		{
			this.user = User;
			this.dbConn = User.Datenbankverbindung;
			this.Text = Sprachtools.Translate("BWA-Aufbau");

			tvBWA = new BWATreeView { Name = "tvBWA", Dock = DockStyle.Left, Width = 320, HideSelection = false };
			tvBWA.User = User;
			tvBWA.AfterSelect += delegate { PositionGewählt(); };

			lvKonten = new ListView { Name = "lvKonten", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
			lvKonten.Columns.Add(Sprachtools.Translate("Konto"), 80);
			lvKonten.Columns.Add(Sprachtools.Translate("Bezeichnung"), 260);

			tbKonto = new TextBox { Name = "tbKonto", Left = 8, Top = 8, Width = 90 };
			buZuordnen = new Button { Name = "buZuordnen", Text = Sprachtools.Translate("Konto zuordnen"), Left = 106, Top = 6, Width = 120 };
			buEntfernen = new Button { Name = "buEntfernen", Text = Sprachtools.Translate("Konto entfernen"), Left = 232, Top = 6, Width = 120 };
			buÜbernehmen = new Button { Name = "buÜbernehmen", Text = Sprachtools.Translate("Übernehmen"), Left = 358, Top = 6, Width = 100, Visible = Suche };
			buZuordnen.Click += delegate { KontoZuordnen(); };
			buEntfernen.Click += delegate { KontoEntfernen(); };
			buÜbernehmen.Click += delegate
			{
				if (aktPosition == null)
					return;
				DialogResult = DialogResult.OK;
				Close();
			};

			Panel kopf = new Panel { Dock = DockStyle.Top, Height = 36 };
			kopf.Controls.AddRange(new Control[] { tbKonto, buZuordnen, buEntfernen, buÜbernehmen });
			Panel rechts = new Panel { Dock = DockStyle.Fill };
			rechts.Controls.Add(lvKonten);
			rechts.Controls.Add(kopf);
			this.Controls.Add(rechts);
			this.Controls.Add(tvBWA);
			this.ClientSize = new System.Drawing.Size(760, 480);

			Laden();
			UpdateButtons();
		}

		/// <summary>Die im Baum gewählte Position (null: keine).</summary>
		public BWAposition AusgewähltePosition
		{
			get { return aktPosition; }
		}

		/// <summary>
		/// Baut den Baum aus bwaaufbau auf: die Zeilen kommen nach den fünf Ebenen sortiert, so dass jede
		/// Position direkt hinter ihrer übergeordneten steht; ihre Ebene ist die Zahl der gesetzten GruppeIDs.
		/// </summary>
		private void Laden()
		{
			tvBWA.BeginUpdate();
			tvBWA.Nodes.Clear();
			TreeNode[] letzte = new TreeNode[5];
			ZephirDataTable tab = BWAposition.BWA();
			tab.First();
			while (!tab.EOF)
			{
				int ebene = 0;
				for (int i = 1; i <= 5; i++)
					if (tab.GetInt32("GruppeID" + i) != 0)
						ebene = i;
				TreeNode n = new TreeNode(tab.GetString("aBezeichnung")) { Tag = tab.GetInt32("BWApositionID") };
				if (ebene <= 1 || letzte[ebene - 2] == null)
					tvBWA.Nodes.Add(n);
				else
					letzte[ebene - 2].Nodes.Add(n);
				if (ebene >= 1)
				{
					letzte[ebene - 1] = n;
					for (int i = ebene; i < 5; i++)
						letzte[i] = null;
				}
				tab.Next();
			}
			tvBWA.EndUpdate();
		}

		private void PositionGewählt()
		{
			aktPosition = null;
			if (tvBWA.SelectedNode != null && DatensatzToolkit.IsValidID((int)tvBWA.SelectedNode.Tag))
				aktPosition = new BWAposition(user, (int)tvBWA.SelectedNode.Tag);
			KontenLaden();
			UpdateButtons();
		}

		/// <summary>Zeigt die Sachkonten des Kontenrahmens, die der gewählten Position zugeordnet sind.</summary>
		private void KontenLaden()
		{
			lvKonten.Items.Clear();
			if (aktPosition == null)
				return;
			using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT Nummer, aBezeichnung FROM sachkonto WHERE BWA=@bwa AND SKRNummer=@skr ORDER BY Nummer",
				new Parameter("@bwa", aktPosition.ID), new Parameter("@skr", FiBuParameter.GetFibuParameter(user).SKR.ID)))
			{
				while (dr.Read())
					lvKonten.Items.Add(new ListViewItem(new[] { dr.GetInt32("Nummer").ToString(), dr.GetString("aBezeichnung") }));
			}
		}

		/// <summary>Ordnet das Sachkonto mit der eingegebenen Nummer der gewählten Position zu.</summary>
		private void KontoZuordnen()
		{
			int nummer;
			if (aktPosition == null || !PermSet.Edit || !int.TryParse(tbKonto.Text, out nummer))
				return;
			if (dbConn.nonquery("UPDATE sachkonto SET BWA=@bwa WHERE Nummer=@nr AND SKRNummer=@skr", new Parameter("@bwa", aktPosition.ID),
				new Parameter("@nr", nummer), new Parameter("@skr", FiBuParameter.GetFibuParameter(user).SKR.ID)) == 0)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Das Sachkonto {0} gibt es nicht.", nummer));
				return;
			}
			tbKonto.Text = "";
			KontenLaden();
		}

		/// <summary>Nimmt das in der Liste gewählte Sachkonto aus der Position.</summary>
		private void KontoEntfernen()
		{
			if (aktPosition == null || !PermSet.Edit || lvKonten.SelectedItems.Count == 0)
				return;
			dbConn.nonquery("UPDATE sachkonto SET BWA=0 WHERE Nummer=@nr AND SKRNummer=@skr AND BWA=@bwa",
				new Parameter("@nr", int.Parse(lvKonten.SelectedItems[0].Text)), new Parameter("@skr", FiBuParameter.GetFibuParameter(user).SKR.ID),
				new Parameter("@bwa", aktPosition.ID));
			KontenLaden();
		}

		protected override void UpdateButtons()
		{
			// the tree's menu and the buttons store at once: the tool bar's record steps have no job here (nothing is loaded into an edit)
			foreach (string knopf in new[] { "Neu", "Bearbeiten", "Speichern", "Verwerfen", "Löschen", "Kopieren", "Drucken", "Schnelldrucken" })
				SchaltflächeAktivieren(knopf, false);
			// the account buttons store at once: only with the mask's right (licence and role), as its Bearbeiten asks
			buZuordnen.Enabled = aktPosition != null && PermSet.Edit;
			buEntfernen.Enabled = aktPosition != null && PermSet.Edit;
			buÜbernehmen.Enabled = aktPosition != null;
		}
	}
}
