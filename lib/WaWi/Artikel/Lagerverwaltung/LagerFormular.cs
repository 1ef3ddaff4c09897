using System;
using System.ComponentModel;
using System.Windows.Forms;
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
	/// </summary>
	public class LagerFormular : ZephirDialog
	{
		private IContainer components = null;
		private ZephirTreeView tvLager;
		private ZephirLabel laBezeichnung;
		private ZephirTextBox tbBezeichnung;
		private ZephirButton buSpeichern, buNeuesLager, buNeuerBereich, buNeuerPlatz, buLöschen;
		// Anschrift des Lagers (Straße, PLZ, Ort) und Typ des Bereichs
		private ZephirTextBox tbStraße, tbPlz, tbOrt;
		private ComboBox cbTyp;

		private readonly bool auswahl;
		private readonly WaWi.Artikel.Artikelstamm.Artikel artikel;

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
			InitializeComponent();
			buOK.Visible = auswahl;
			buNeuesLager.Visible = buNeuerBereich.Visible = buNeuerPlatz.Visible = buLöschen.Visible = !auswahl;
			if (User.Current == null)
				return;
			LagerLaden();
		}

		public LagerBereich GewählterLagerBereich { get; private set; }

		public LagerPlatz GewählterLagerPlatz { get; private set; }

		private void LagerLaden()
		{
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
		}

		private void tvLager_AfterSelect(object sender, TreeViewEventArgs e)
		{
			object gewählt = e.Node.Tag;
			tbBezeichnung.Text = gewählt is Lager ? ((Lager)gewählt).Bezeichnung : gewählt is LagerBereich ? ((LagerBereich)gewählt).Bezeichnung
				: gewählt is LagerPlatz ? ((LagerPlatz)gewählt).Bezeichnung : "";
			tbBezeichnung.Enabled = buSpeichern.Enabled = buLöschen.Enabled = gewählt != null && !auswahl;
			Lager lager = gewählt as Lager;
			tbStraße.Text = lager == null ? "" : lager.Anschrift.Straße;
			tbPlz.Text = lager == null ? "" : lager.Anschrift.Plz;
			tbOrt.Text = lager == null ? "" : lager.Anschrift.Ort;
			tbStraße.Enabled = tbPlz.Enabled = tbOrt.Enabled = lager != null && !auswahl;
			cbTyp.SelectedItem = gewählt is LagerBereich ? ((LagerBereich)gewählt).LagerTyp : null;
			cbTyp.Enabled = gewählt is LagerBereich && !auswahl;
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

		/// <summary>Speichert die Bezeichnung des gewählten Lagers (mit Anschrift), Bereichs (mit Typ) oder Platzes.</summary>
		public void Speichern()
		{
			object gewählt = tvLager.SelectedNode == null ? null : tvLager.SelectedNode.Tag;
			if (gewählt is LagerPlatz platz)
			{
				platz.Bezeichnung = tbBezeichnung.Text;
				platz.Save();
			}
			else if (gewählt is LagerBereich || gewählt is Lager)
			{
				Lager lager = GewähltesLager;
				if (!lager.QueryEditmode())
					return;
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

		/// <summary>Legt ein Lager (als Kopie der Einstellungen des Standardlagers), einen Bereich im gewählten Lager oder einen Platz im gewählten Bereich an.</summary>
		public void Neu(Type Art)
		{
			if (Art == typeof(Lager))
			{
				Lager lager = new Lager();
				if (lager.QueryEditmode())
					try { lager.Save(); } finally { lager.LeaveEditmode(); }
			}
			else if (Art == typeof(LagerBereich) && GewähltesLager != null)
				LagerBereich.LadeOderErstelleLagerbereich(User.Current, GewähltesLager, Sprachtools.Translate("Neuer Lagerbereich"));
			else if (Art == typeof(LagerPlatz) && tvLager.SelectedNode != null && tvLager.SelectedNode.Tag is LagerBereich)
				new LagerPlatz((LagerBereich)tvLager.SelectedNode.Tag, false).Save();
			LagerLaden();
		}

		/// <summary>Löscht den gewählten Platz, Bereich (mit seinen Plätzen) oder das Lager nach Rückfrage.</summary>
		public void Löschen()
		{
			object gewählt = tvLager.SelectedNode == null ? null : tvLager.SelectedNode.Tag;
			if (gewählt is LagerPlatz)
				((LagerPlatz)gewählt).Delete();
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

		private static ZephirButton Knopf(string Text, int X, EventHandler Klick)
		{
			ZephirButton b = new ZephirButton();
			b.Text = Sprachtools.Translate(Text);
			b.SetBounds(X, 322, 110, 25);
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
			this.tbStraße.SetBounds(12, 288, 150, 23);
			this.tbPlz = new ZephirTextBox { Name = "tbPlz", Enabled = false, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
			this.tbPlz.SetBounds(168, 288, 60, 23);
			this.tbOrt = new ZephirTextBox { Name = "tbOrt", Enabled = false, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
			this.tbOrt.SetBounds(234, 288, 120, 23);
			this.cbTyp = new ComboBox { Name = "cbTyp", Enabled = false, DropDownStyle = ComboBoxStyle.DropDownList, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
			this.cbTyp.SetBounds(360, 288, 112, 23);
			this.cbTyp.Items.AddRange(LagerTyp.GetValues());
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
			this.ClientSize = new System.Drawing.Size(484, 400);
			this.Controls.AddRange(new Control[] { this.tbStraße, this.tbPlz, this.tbOrt, this.cbTyp });
			this.Controls.Add(this.tvLager);
			this.Controls.Add(this.laBezeichnung);
			this.Controls.Add(this.tbBezeichnung);
			this.Controls.Add(this.buSpeichern);
			this.Controls.AddRange(new Control[] { this.buNeuesLager, this.buNeuerBereich, this.buNeuerPlatz, this.buLöschen });
			this.Name = "LagerFormular";
			this.Text = "Lager";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
