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
	/// lagerplatz). Als Auswahl (Lagerpicker) liefert OK den gewählten Bereich und Platz; sonst wird die
	/// Bezeichnung des gewählten Lagers bearbeitet und gespeichert.
	/// </summary>
	public class LagerFormular : ZephirDialog
	{
		private IContainer components = null;
		private ZephirTreeView tvLager;
		private ZephirLabel laBezeichnung;
		private ZephirTextBox tbBezeichnung;
		private ZephirButton buSpeichern;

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
			Lager lager = e.Node.Tag as Lager;
			tbBezeichnung.Text = lager == null ? "" : lager.Bezeichnung;
			tbBezeichnung.Enabled = buSpeichern.Enabled = lager != null && !auswahl;
		}

		private void buSpeichern_Click(object sender, EventArgs e)
		{
			Lager lager = tvLager.SelectedNode == null ? null : tvLager.SelectedNode.Tag as Lager;
			if (lager == null || !lager.QueryEditmode())
				return;
			try
			{
				lager.Bezeichnung = tbBezeichnung.Text;
				lager.Save();
			}
			finally
			{
				lager.LeaveEditmode();
			}
			tvLager.SelectedNode.Text = lager.Nummer + Lager.Separator + lager.Bezeichnung;
		}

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

		private void InitializeComponent()
		{
			this.tvLager = new ZephirTreeView();
			this.laBezeichnung = new ZephirLabel();
			this.tbBezeichnung = new ZephirTextBox();
			this.buSpeichern = new ZephirButton();
			this.SuspendLayout();
			this.tvLager.Location = new System.Drawing.Point(12, 12);
			this.tvLager.Name = "tvLager";
			this.tvLager.Size = new System.Drawing.Size(460, 300);
			this.tvLager.HideSelection = false;
			this.tvLager.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tvLager.AfterSelect += new TreeViewEventHandler(this.tvLager_AfterSelect);
			this.laBezeichnung.Location = new System.Drawing.Point(12, 324);
			this.laBezeichnung.Name = "laBezeichnung";
			this.laBezeichnung.Size = new System.Drawing.Size(80, 15);
			this.laBezeichnung.Text = "Bezeichnung";
			this.laBezeichnung.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.tbBezeichnung.Location = new System.Drawing.Point(98, 321);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(280, 23);
			this.tbBezeichnung.Enabled = false;
			this.tbBezeichnung.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.buSpeichern.Location = new System.Drawing.Point(384, 320);
			this.buSpeichern.Name = "buSpeichern";
			this.buSpeichern.Size = new System.Drawing.Size(88, 25);
			this.buSpeichern.Text = "Speichern";
			this.buSpeichern.Enabled = false;
			this.buSpeichern.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buSpeichern.Click += new EventHandler(this.buSpeichern_Click);
			this.ClientSize = new System.Drawing.Size(484, 400);
			this.Controls.Add(this.tvLager);
			this.Controls.Add(this.laBezeichnung);
			this.Controls.Add(this.tbBezeichnung);
			this.Controls.Add(this.buSpeichern);
			this.Name = "LagerFormular";
			this.Text = "Lager";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
