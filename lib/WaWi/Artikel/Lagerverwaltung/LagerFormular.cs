using System;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Lagerverwaltung
{
	/// <summary>
	/// Die Lager des Mandanten als Baum (Lager • Lagerbereiche • Lagerplätze, Tabellen lagerort, lagerbereich,
	/// lagerplatz). Als Auswahl (Lagerpicker) liefert OK den gewählten Bereich und Platz; sonst (Lager > Lager) legt
	/// die Maske Lager, Bereiche und Plätze an (Lager, LagerBereich, LagerPlatz), benennt den gewählten Knoten um
	/// und löscht ihn (die Prüfungen der Datenklassen: Standardlager, Hilfslager, verwendete Lager bleiben).
	/// Links sucht das LagerSuchPanel Lager nach ihren Feldern oder einer Lagerplatznummer; der gewählte Treffer
	/// wird im Baum gewählt.
	/// </summary>
	public class LagerFormular : ZephirDialog
	{
		private IContainer components = null;
		private ZephirTreeView tvLager;
		private ZephirLabel laBezeichnung, laStraße, laPlzOrt, laTyp;
		public LagerSuchPanel LagerSuchpanel;
		private ZephirTextBox tbBezeichnung;
		private ZephirButton buSpeichern, buNeuesLager, buNeuerBereich, buNeuerPlatz, buLöschen;
		// Anschrift des Lagers (Straße, PLZ, Ort) und Typ des Bereichs
		private ZephirTextBox tbStraße, tbPlz, tbOrt;
		private ComboBox cbTyp;

		private readonly bool auswahl;
		private readonly WaWi.Artikel.Artikelstamm.Artikel artikel;
		// die Rechte an den Lagern: Lizenz und Rolle der Lagermasken Lagerauskunft und Inventur
		private DatensatzPermSet dsPermSet;

		public LagerFormular() : this(false, null)
		{
		}

		public LagerFormular(bool Auswahl) : this(Auswahl, null)
		{
		}

		/// <summary>
		/// Mit Artikel zeigen Bereiche mit Lagerplatzführung nur die Plätze, die den Artikel aufnehmen können.
		/// </summary>
		public LagerFormular(bool Auswahl, WaWi.Artikel.Artikelstamm.Artikel Artikel)
		{
			auswahl = Auswahl;
			artikel = Artikel;
			dsPermSet = new DatensatzPermSet("16", CallaTia.LizenzTyp.Bewegungen, false, this);
			InitializeComponent();
			buOK.Visible = auswahl;
			buNeuesLager.Visible = buNeuerBereich.Visible = buNeuerPlatz.Visible = buLöschen.Visible = !auswahl;
			buNeuesLager.Enabled = buNeuerBereich.Enabled = buNeuerPlatz.Enabled = dsPermSet.New;
			if (User.Current == null)
				return;
			LagerLaden();
		}

		public LagerBereich GewählterLagerBereich { get; private set; }

		public LagerPlatz GewählterLagerPlatz { get; private set; }

		private void LagerLaden()
		{
			// der gewählte Knoten bleibt gewählt (mit seinem neu geladenen Datensatz): so lässt er sich wieder speichern
			IDatabaseRow gewählt = tvLager.SelectedNode == null ? null : tvLager.SelectedNode.Tag as IDatabaseRow;
			tvLager.Nodes.Clear();
			foreach (object id in User.Current.Datenbankverbindung.getSingleColumn("SELECT LagerOrtID FROM lagerort ORDER BY aNummer"))
			{
				Lager lager = new Lager(Convert.ToInt32(id));
				TreeNode lagerKnoten = tvLager.Nodes.Add(lager.Nummer + Lager.Separator + lager.Bezeichnung);
				lagerKnoten.Tag = lager;
				foreach (LagerBereich bereich in lager.LagerBereiche)
				{
					TreeNode bereichKnoten = lagerKnoten.Nodes.Add(bereich.Nummer + Lager.Separator + bereich.Bezeichnung);
					bereichKnoten.Tag = bereich;
					foreach (LagerPlatz platz in artikel == null ? bereich.Lagerplätze : bereich.LagerplätzeFürArtikel(artikel))
					{
						if (!platz.IsDefault)
							bereichKnoten.Nodes.Add(platz.FullName).Tag = platz;
					}
				}
			}
			tvLager.ExpandAll();
			if (gewählt != null)
				Wählen(tvLager.Nodes, gewählt);
			LagerSuchpanel.SucheBeginnen();
		}

		/// <summary>Wählt unter den Knoten den mit dem Datensatz "Gewählt" (gleiche Art, gleiche ID).</summary>
		private void Wählen(TreeNodeCollection Knoten, IDatabaseRow Gewählt)
		{
			foreach (TreeNode k in Knoten)
			{
				IDatabaseRow d = k.Tag as IDatabaseRow;
				if (d != null && d.GetType() == Gewählt.GetType() && d.ID == Gewählt.ID)
					tvLager.SelectedNode = k;
				Wählen(k.Nodes, Gewählt);
			}
		}

		private void tvLager_AfterSelect(object sender, TreeViewEventArgs e)
		{
			object gewählt = e.Node.Tag;
			tbBezeichnung.Text = gewählt is Lager ? ((Lager)gewählt).Bezeichnung : gewählt is LagerBereich ? ((LagerBereich)gewählt).Bezeichnung
				: gewählt is LagerPlatz ? ((LagerPlatz)gewählt).Bezeichnung : "";
			tbBezeichnung.Enabled = buSpeichern.Enabled = gewählt != null && !auswahl && dsPermSet.Edit;
			buLöschen.Enabled = gewählt != null && !auswahl && dsPermSet.Delete;
			Lager lager = gewählt as Lager;
			tbStraße.Text = lager == null ? "" : lager.Anschrift.Straße;
			tbPlz.Text = lager == null ? "" : lager.Anschrift.Plz;
			tbOrt.Text = lager == null ? "" : lager.Anschrift.Ort;
			tbStraße.Enabled = tbPlz.Enabled = tbOrt.Enabled = lager != null && !auswahl && dsPermSet.Edit;
			cbTyp.SelectedItem = gewählt is LagerBereich ? ((LagerBereich)gewählt).LagerTyp : null;
			cbTyp.Enabled = gewählt is LagerBereich && !auswahl && dsPermSet.Edit;
		}

		/// <summary>
		/// Wählt im Baum das Lager des gewählten Treffers (nach einer Lagerplatzsuche den gefundenen Platz) und
		/// zeigt seine Bereiche in der Bereichsliste der Suche.
		/// </summary>
		private void LagerSuchpanel_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (LagerSuchpanel.LagerListView.SelectedItems.Count == 0)
				return;
			int lagerID = (int)LagerSuchpanel.LagerListView.SelectedItems[0].Tag;
			LagerSuchpanel.BereicheListView.Items.Clear();
			foreach (TreeNode lagerKnoten in tvLager.Nodes)
				if (((Lager)lagerKnoten.Tag).ID == lagerID)
				{
					tvLager.SelectedNode = lagerKnoten;
					foreach (TreeNode bereichKnoten in lagerKnoten.Nodes)
					{
						LagerBereich bereich = (LagerBereich)bereichKnoten.Tag;
						LagerSuchpanel.BereicheListView.Items.Add(new ListViewItem(new[] { bereich.Nummer, bereich.Bezeichnung, bereich.Bemerkung }) { Tag = bereich });
						foreach (TreeNode platzKnoten in bereichKnoten.Nodes)
							if (LagerSuchpanel.lagerplatzsuche && LagerSuchpanel.lpIDs.Contains(((LagerPlatz)platzKnoten.Tag).ID))
								tvLager.SelectedNode = platzKnoten;
					}
				}
		}

		/// <summary>Wählt im Baum den in der Bereichsliste der Suche gewählten Bereich.</summary>
		private void BereicheListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (LagerSuchpanel.BereicheListView.SelectedItems.Count == 1)
				foreach (TreeNode lagerKnoten in tvLager.Nodes)
					foreach (TreeNode bereichKnoten in lagerKnoten.Nodes)
						if (((LagerBereich)bereichKnoten.Tag).ID == ((LagerBereich)LagerSuchpanel.BereicheListView.SelectedItems[0].Tag).ID)
							tvLager.SelectedNode = bereichKnoten;
		}

		/// <summary>Das Lager des gewählten Knotens (auch eines Bereichs oder Platzes).</summary>
		private Lager GewähltesLager
		{
			get
			{
				TreeNode k = tvLager.SelectedNode;
				while (k != null && !(k.Tag is Lager))
					k = k.Parent;
				return k == null ? null : (Lager)k.Tag;
			}
		}

		/// <summary>Speichert die Bezeichnung des gewählten Lagers (mit Anschrift), Bereichs (mit Typ) oder Platzes (nur mit dem Recht dazu).</summary>
		public void Speichern()
		{
			if (!dsPermSet.Edit)
				return;
			object gewählt = tvLager.SelectedNode == null ? null : tvLager.SelectedNode.Tag;
			if (gewählt is LagerPlatz platz)
			{
				platz.Bezeichnung = tbBezeichnung.Text;
				platz.Save();
			}
			else if (gewählt is LagerBereich || gewählt is Lager)
			{
				Lager lager = GewähltesLager;
				// ein anderer Benutzer hat das Lager seit dem Laden gespeichert: seine Änderung bleibt, die Maske zeigt sie wieder (Ausführen)
				if (lager.RowLockerVersionChanged)
					throw new ApplicationException(Sprachtools.Translate("Das Lager kann nicht gespeichert werden, da es inzwischen von einem anderen Benutzer geändert wurde."));
				lager.QueryEditmode();
				try
				{
					LagerBereich bereich = gewählt as LagerBereich;
					if (bereich != null)
					{
						bereich = lager.LagerBereiche.Find(b => b.ID == bereich.ID);
						bereich.Bezeichnung = tbBezeichnung.Text;
						if (cbTyp.SelectedItem != null)
							bereich.LagerTyp = (LagerTyp)cbTyp.SelectedItem;
					}
					else
					{
						lager.Bezeichnung = tbBezeichnung.Text;
						lager.Anschrift.Straße = tbStraße.Text;
						lager.Anschrift.Plz = tbPlz.Text;
						lager.Anschrift.Ort = tbOrt.Text;
					}
					lager.Save();
				}
				finally
				{
					lager.LeaveEditmode();
				}
			}
			LagerLaden();
		}

		/// <summary>Legt ein Lager (als Kopie der Einstellungen des Standardlagers), einen Bereich im gewählten Lager oder einen Platz im gewählten Bereich an (nur mit dem Recht dazu).</summary>
		public void Neu(Type Art)
		{
			if (!dsPermSet.New)
				return;
			Lager lager = null;
			if (Art == typeof(Lager))
			{
				lager = new Lager();
				// QueryEditmode lädt eine geänderte Zeile neu ("Kopie von …"): der Name, den Lager() setzt, kommt danach wieder
				string name = lager.Bezeichnung;
				lager.QueryEditmode();
				try { lager.Bezeichnung = name; lager.Save(); } finally { lager.LeaveEditmode(); }
			}
			else if (Art == typeof(LagerBereich) && GewähltesLager != null)
				LagerBereich.LadeOderErstelleLagerbereich(User.Current, GewähltesLager, Sprachtools.Translate("Neuer Lagerbereich"));
			else if (Art == typeof(LagerPlatz) && tvLager.SelectedNode != null && tvLager.SelectedNode.Tag is LagerBereich)
				new LagerPlatz((LagerBereich)tvLager.SelectedNode.Tag, false).Save();
			LagerLaden();
			if (lager != null)
				Wählen(tvLager.Nodes, lager);
		}

		/// <summary>Löscht den gewählten Platz, Bereich (mit seinen Plätzen) oder das Lager nach Rückfrage (nur mit dem Recht dazu).</summary>
		public void Löschen()
		{
			if (!dsPermSet.Delete)
				return;
			object gewählt = tvLager.SelectedNode == null ? null : tvLager.SelectedNode.Tag;
			if (gewählt is LagerPlatz)
			{
				// a place that holds stock is refused by its references, as LagerBereich.Delete refuses an area
				try { ((LagerPlatz)gewählt).Delete(); }
				catch (DatabaseLibrary.Base.ZephirConstraintException) { throw new ApplicationException(Sprachtools.Translate("Der Lagerplatz kann nicht gelöscht werden, da er noch Objekte beinhaltet!")); }
			}
			else if (gewählt is LagerBereich)
				((LagerBereich)gewählt).Delete();
			else if (gewählt is Lager)
				((Lager)gewählt).Delete();
			LagerLaden();
		}

		private void Ausführen(Action Aktion, bool Rückfrage)
		{
			if (Rückfrage && MessageBox.Show(this, Sprachtools.Translate("Den gewählten Eintrag wirklich löschen?"), Sprachtools.Translate("Achtung"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			try
			{
				Aktion();
			}
			catch (Exception ex)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
				LagerLaden();
			}
		}

		private void buSpeichern_Click(object sender, EventArgs e) { Ausführen(Speichern, false); }
		private void buNeuesLager_Click(object sender, EventArgs e) { Ausführen(() => Neu(typeof(Lager)), false); }
		private void buNeuerBereich_Click(object sender, EventArgs e) { Ausführen(() => Neu(typeof(LagerBereich)), false); }
		private void buNeuerPlatz_Click(object sender, EventArgs e) { Ausführen(() => Neu(typeof(LagerPlatz)), false); }
		private void buLöschen_Click(object sender, EventArgs e) { Ausführen(Löschen, true); }

		/// <summary>
		/// Ein Lagerplatz liefert seinen Bereich mit, ein Bereich keinen Platz, ein Lager seinen Standardbereich.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			if (!auswahl || DialogResult != DialogResult.OK)
				return;
			object gewählt = tvLager.SelectedNode == null ? null : tvLager.SelectedNode.Tag;
			GewählterLagerPlatz = gewählt as LagerPlatz;
			GewählterLagerBereich = GewählterLagerPlatz != null ? GewählterLagerPlatz.LagerBereich
				: gewählt is Lager ? ((Lager)gewählt).DefaultBereich : gewählt as LagerBereich;
			if (GewählterLagerBereich == null)
			{
				MessageBox.Show(this, Sprachtools.Translate("Bitte wählen Sie ein Lager aus."), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK);
				e.Cancel = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private static ZephirLabel Beschriftung(string Text, int Y)
		{
			ZephirLabel l = new ZephirLabel { Text = Text, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
			l.SetBounds(12, Y + 3, 80, 15);
			return l;
		}

		private static ZephirButton Knopf(string Text, int X, EventHandler Klick)
		{
			ZephirButton b = new ZephirButton();
			b.Text = Sprachtools.Translate(Text);
			b.SetBounds(X, 386, 110, 25);
			b.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			b.Click += Klick;
			return b;
		}

		private void InitializeComponent()
		{
			this.tvLager = new ZephirTreeView();
			this.laBezeichnung = new ZephirLabel();
			this.tbBezeichnung = new ZephirTextBox();
			this.buSpeichern = new ZephirButton();
			this.buNeuesLager = Knopf("Neues Lager", 12, buNeuesLager_Click);
			this.buNeuerBereich = Knopf("Neuer Bereich", 128, buNeuerBereich_Click);
			this.buNeuerPlatz = Knopf("Neuer Platz", 244, buNeuerPlatz_Click);
			this.buLöschen = Knopf("Löschen", 360, buLöschen_Click);
			this.buLöschen.Enabled = false;
			this.tbStraße = new ZephirTextBox { Name = "tbStraße", Enabled = false, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
			this.tbStraße.SetBounds(98, 288, 280, 23);
			this.tbPlz = new ZephirTextBox { Name = "tbPlz", Enabled = false, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
			this.tbPlz.SetBounds(98, 320, 60, 23);
			this.tbOrt = new ZephirTextBox { Name = "tbOrt", Enabled = false, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
			this.tbOrt.SetBounds(164, 320, 214, 23);
			this.cbTyp = new ComboBox { Name = "cbTyp", Enabled = false, DropDownStyle = ComboBoxStyle.DropDownList, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
			this.cbTyp.SetBounds(98, 352, 150, 23);
			this.cbTyp.Items.AddRange(LagerTyp.GetValues());
			this.laStraße = Beschriftung("Straße", 288);
			this.laPlzOrt = Beschriftung("PLZ / Ort", 320);
			this.laTyp = Beschriftung("Typ", 352);
			this.LagerSuchpanel = new LagerSuchPanel { Name = "LagerSuchpanel", Dock = DockStyle.Left };
			this.LagerSuchpanel.LagerListView.SelectedIndexChanged += new EventHandler(this.LagerSuchpanel_SelectedIndexChanged);
			this.LagerSuchpanel.BereicheListView.SelectedIndexChanged += new EventHandler(this.BereicheListView_SelectedIndexChanged);
			// die Maske rechts neben der Suche, in ihrer Entwurfsgröße, damit die Anker gelten
			Panel maske = new Panel { Dock = DockStyle.Fill, Size = new System.Drawing.Size(484, 424) };
			this.SuspendLayout();
			this.tvLager.Location = new System.Drawing.Point(12, 12);
			this.tvLager.Name = "tvLager";
			this.tvLager.Size = new System.Drawing.Size(460, 235);
			this.tvLager.HideSelection = false;
			this.tvLager.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tvLager.AfterSelect += new TreeViewEventHandler(this.tvLager_AfterSelect);
			this.laBezeichnung.Location = new System.Drawing.Point(12, 259);
			this.laBezeichnung.Name = "laBezeichnung";
			this.laBezeichnung.Size = new System.Drawing.Size(80, 15);
			this.laBezeichnung.Text = "Bezeichnung";
			this.laBezeichnung.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.tbBezeichnung.Location = new System.Drawing.Point(98, 256);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(280, 23);
			this.tbBezeichnung.Enabled = false;
			this.tbBezeichnung.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.buSpeichern.Location = new System.Drawing.Point(384, 255);
			this.buSpeichern.Name = "buSpeichern";
			this.buSpeichern.Size = new System.Drawing.Size(88, 25);
			this.buSpeichern.Text = "Speichern";
			this.buSpeichern.Enabled = false;
			this.buSpeichern.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buSpeichern.Click += new EventHandler(this.buSpeichern_Click);
			this.ClientSize = new System.Drawing.Size(884, 544);
			// kleiner (auch eine gemerkte Größe der Maske ohne Suche) verdeckte die Suche oder die Felder
			this.MinimumSize = this.Size;
			maske.Controls.AddRange(new Control[] { this.laStraße, this.tbStraße, this.laPlzOrt, this.tbPlz, this.tbOrt, this.laTyp, this.cbTyp });
			maske.Controls.Add(this.tvLager);
			maske.Controls.Add(this.laBezeichnung);
			maske.Controls.Add(this.tbBezeichnung);
			maske.Controls.Add(this.buSpeichern);
			maske.Controls.AddRange(new Control[] { this.buNeuesLager, this.buNeuerBereich, this.buNeuerPlatz, this.buLöschen });
			this.Controls.Add(maske);
			this.Controls.Add(this.LagerSuchpanel);
			maske.BringToFront();
			this.Name = "LagerFormular";
			this.Text = "Lager";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
