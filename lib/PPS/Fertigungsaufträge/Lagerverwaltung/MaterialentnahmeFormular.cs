using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Interfaces;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
	/// Materialscheine (materialentnahmeschein): oben die Scheine mit ihrem Fertigungsauftrag, unten die
	/// Materialpositionen des Auftrags des gewählten Scheins mit Soll- und entnommener Menge. Ein neuer
	/// Schein wird zu einer Auftragsnummer über Materialentnahmeschein angelegt (Nummer: die höchste bisherige plus eins). Die Korrektur (MaterialentnahmeKorrekturFormular) zeigt dieselben Scheine.
	/// </summary>
	public partial class MaterialentnahmeFormular : Form
	{
		private ZephirLabel laAuftrag;
		private ZephirTextBox tbAuftrag;
		private ZephirButton buFiltern;
		private ZephirButton buNeu;
		private ListView lvScheine;
		private ListView lvMaterial;
		private ZephirLabel laMeldung;
		private ZephirTextBox tbMenge;
		private ZephirButton buEntnehmen, buRückgabe, buÜbersicht;

		private readonly bool korrektur;
		private int auftragFilter;
		// die Rechte an den Scheinen: Lizenz und Rolle der Fertigungsaufträge (wie die Materialentnahme-Korrektur)
		private Benutzerverwaltung.DatensatzPermSet dsPermSet;

		public MaterialentnahmeFormular() : this(false)
		{
		}

		/// <param name="Korrektur">true: als Materialentnahme-Korrektur geöffnet</param>
		public MaterialentnahmeFormular(bool Korrektur)
		{
			korrektur = Korrektur;
			dsPermSet = new Benutzerverwaltung.DatensatzPermSet("50", CallaTia.LizenzTyp.PPS, false, this);
			InitializeComponent();
			buNeu.Enabled = dsPermSet.New;
			buEntnehmen.Enabled = buRückgabe.Enabled = buÜbersicht.Enabled = dsPermSet.Edit;
			ScheineLaden();
		}

		private void InitializeComponent()
		{
			laAuftrag = new ZephirLabel();
			tbAuftrag = new ZephirTextBox();
			buFiltern = new ZephirButton();
			buNeu = new ZephirButton();
			lvScheine = new ListView();
			lvMaterial = new ListView();
			laMeldung = new ZephirLabel();
			SuspendLayout();

			laAuftrag.Location = new Point(8, 11);
			laAuftrag.Size = new Size(110, 20);
			laAuftrag.Text = "Auftragsnummer";
			tbAuftrag.Location = new Point(120, 8);
			tbAuftrag.Size = new Size(150, 20);
			buFiltern.Location = new Point(280, 6);
			buFiltern.Size = new Size(90, 24);
			buFiltern.Text = "Filtern";
			buFiltern.Click += buFiltern_Click;
			buNeu.Location = new Point(380, 6);
			buNeu.Size = new Size(130, 24);
			buNeu.Text = "Neuer Materialschein";
			buNeu.Click += buNeu_Click;

			lvScheine.Location = new Point(8, 38);
			lvScheine.Size = new Size(776, 200);
			lvScheine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lvScheine.View = View.Details;
			lvScheine.FullRowSelect = true;
			lvScheine.HideSelection = false;
			lvScheine.MultiSelect = false;
			lvScheine.Columns.Add("Materialschein", 110);
			lvScheine.Columns.Add("Auftrag", 120);
			lvScheine.Columns.Add("Angelegt", 140);
			lvScheine.Columns.Add("Bearbeiter", 140);
			lvScheine.SelectedIndexChanged += lvScheine_SelectedIndexChanged;

			lvMaterial.Location = new Point(8, 246);
			lvMaterial.Size = new Size(776, 180);
			lvMaterial.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvMaterial.View = View.Details;
			lvMaterial.FullRowSelect = true;
			lvMaterial.Columns.Add("Pos.", 70);
			lvMaterial.Columns.Add("Artikel", 160);
			lvMaterial.Columns.Add("Sollmenge", 100, HorizontalAlignment.Right);
			lvMaterial.Columns.Add("Entnommen", 100, HorizontalAlignment.Right);
			lvMaterial.Columns.Add("Offen", 100, HorizontalAlignment.Right);

			laMeldung.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			laMeldung.Location = new Point(8, 432);
			laMeldung.Size = new Size(776, 20);

			tbMenge = new ZephirTextBox();
			tbMenge.Location = new Point(8, 462);
			tbMenge.Size = new Size(100, 20);
			tbMenge.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			buEntnehmen = new ZephirButton();
			buEntnehmen.Location = new Point(116, 460);
			buEntnehmen.Size = new Size(110, 24);
			buEntnehmen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			buEntnehmen.Text = "Entnehmen";
			buEntnehmen.Click += (s, e) => Buchen(true);
			buRückgabe = new ZephirButton();
			buRückgabe.Location = new Point(232, 460);
			buRückgabe.Size = new Size(110, 24);
			buRückgabe.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			buRückgabe.Text = "Rückgabe";
			buRückgabe.Click += (s, e) => Buchen(false);
			buÜbersicht = new ZephirButton();
			buÜbersicht.Location = new Point(348, 460);
			buÜbersicht.Size = new Size(110, 24);
			buÜbersicht.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			buÜbersicht.Text = "Entnahmen...";
			buÜbersicht.Click += (s, e) => Übersicht();

			ClientSize = new Size(792, 492);
			Controls.AddRange(new Control[] { laAuftrag, tbAuftrag, buFiltern, buNeu, lvScheine, lvMaterial, laMeldung, tbMenge, buEntnehmen, buRückgabe, buÜbersicht });
			Name = "MaterialentnahmeFormular";
			Text = korrektur ? "Materialentnahme-Korrektur" : "Materialscheine";
			ResumeLayout(false);
		}

		public ListView Scheine
		{
			get { return lvScheine; }
		}

		public ListView Material
		{
			get { return lvMaterial; }
		}

		public string Meldung
		{
			get { return laMeldung.Text; }
		}

		/// <summary>Zeigt nur die Scheine dieses Auftrags (0: alle).</summary>
		public void Filtern(int AuftragID)
		{
			auftragFilter = AuftragID;
			ScheineLaden();
		}

		public void ScheineLaden()
		{
			DB_Connection db = Benutzerverwaltung.User.Current.Datenbankverbindung;
			lvScheine.BeginUpdate();
			lvScheine.Items.Clear();
			lvMaterial.Items.Clear();
			using (DataReaderEx rd = db.getResultReaderEx("SELECT ms.MaterialentnahmescheinID, ms.AuftragID, ms.aMaterialentnahmescheinnummer, ms.dateAngelegt,"
				+ " COALESCE(f.aAuftragNummer,'') AS aAuftragNummer, COALESCE(u.aUserName,'') AS aUserName"
				+ " FROM materialentnahmeschein ms LEFT JOIN fertigungsauftrag f ON f.AuftragID=ms.AuftragID LEFT JOIN `user` u ON u.UserID=ms.Bearbeiter"
				+ " WHERE @auftrag=0 OR ms.AuftragID=@auftrag ORDER BY ms.MaterialentnahmescheinID",
				new Parameter("auftrag", auftragFilter)))
			{
				while (rd.Read())
				{
					ListViewItem lvi = new ListViewItem(rd.GetString("aMaterialentnahmescheinnummer"));
					lvi.SubItems.Add(rd.GetString("aAuftragNummer"));
					object angelegt = rd.GetValue("dateAngelegt");
					lvi.SubItems.Add(angelegt is DateTime ? ((DateTime)angelegt).ToString("g") : "");
					lvi.SubItems.Add(rd.GetString("aUserName"));
					lvi.Tag = Convert.ToInt32(rd.GetValue("AuftragID"));
					lvScheine.Items.Add(lvi);
				}
			}
			lvScheine.EndUpdate();
		}

		/// <summary>Zeigt die Materialpositionen des Auftrags.</summary>
		public void MaterialLaden(int AuftragID)
		{
			DB_Connection db = Benutzerverwaltung.User.Current.Datenbankverbindung;
			lvMaterial.BeginUpdate();
			lvMaterial.Items.Clear();
			using (DataReaderEx rd = db.getResultReaderEx("SELECT p.PositionID, p.aPositionsNummer, COALESCE(v.aArtikelNummer,'') AS aArtikelNummer,"
				+ " COALESCE(p.fpSollmenge,0) AS soll, COALESCE(p.fpEntnahme,0) AS entnommen"
				+ " FROM fertigungsauftragsposition p LEFT JOIN varianten v ON v.VariantenID=p.KomponentenID"
				+ " WHERE p.AuftragID=@auftrag AND p.eTyp=@typ ORDER BY p.aPositionsNummer, p.PositionID",
				new Parameter("auftrag", AuftragID), new Parameter("typ", FAPositionsTyp.Material.ID)))
			{
				while (rd.Read())
				{
					decimal soll = rd.GetDecimal("soll");
					decimal entnommen = rd.GetDecimal("entnommen");
					ListViewItem lvi = new ListViewItem(rd.GetString("aPositionsNummer"));
					lvi.SubItems.Add(rd.GetString("aArtikelNummer"));
					lvi.SubItems.Add(soll.ToString("0.###"));
					lvi.SubItems.Add(entnommen.ToString("0.###"));
					lvi.SubItems.Add((soll - entnommen).ToString("0.###"));
					lvi.Tag = Convert.ToInt32(rd.GetValue("PositionID"));
					lvMaterial.Items.Add(lvi);
				}
			}
			lvMaterial.EndUpdate();
		}

		/// <summary>
		/// Legt zum Auftrag mit dieser Nummer einen Materialschein an; gibt seine Nummer zurück (null, wenn es
		/// den Auftrag nicht gibt oder das Recht dazu fehlt).
		/// </summary>
		public string NeuerSchein(string AuftragNummer)
		{
			if (!dsPermSet.New)
				return null;
			DB_Connection db = Benutzerverwaltung.User.Current.Datenbankverbindung;
			object id = db.getScalar("SELECT AuftragID FROM fertigungsauftrag WHERE aAuftragNummer=@nr", new Parameter("nr", AuftragNummer));
			if (id == null || id == DBNull.Value)
			{
				laMeldung.Text = "Kein Fertigungsauftrag mit der Nummer " + AuftragNummer + ".";
				return null;
			}
			Materialentnahmeschein schein = new Materialentnahmeschein();
			schein.Fertigungsauftrag = new Fertigungsauftrag(Convert.ToInt32(id));
			schein.Save();
			laMeldung.Text = "Materialschein " + schein.Materialentnahmescheinnummer + " angelegt.";
			ScheineLaden();
			return schein.Materialentnahmescheinnummer;
		}

		/// <summary>
		/// Öffnet die Übersicht der Entnahmen der gewählten Materialposition (MaterialentnahmeHauptDialog): dort
		/// wird eine neue Entnahme über den Materialentnahmedialog auf den Schein des Auftrags gebucht (darum nur mit dem Recht dazu).
		/// </summary>
		public void Übersicht()
		{
			if (!dsPermSet.Edit)
				return;
			if (lvScheine.SelectedItems.Count != 1 || lvMaterial.SelectedItems.Count != 1)
			{
				laMeldung.Text = "Bitte Schein und Materialposition wählen.";
				return;
			}
			int auftrag = (int)lvScheine.SelectedItems[0].Tag;
			try
			{
				using (MaterialentnahmeHauptDialog dlg = new MaterialentnahmeHauptDialog(new Fertigungsauftrag(auftrag), (int)lvMaterial.SelectedItems[0].Tag, null))
					dlg.ShowDialog(this);
			}
			catch (Exception ex)
			{
				laMeldung.Text = ex.Message;
			}
			MaterialLaden(auftrag);
		}

		/// <summary>
		/// Bucht die eingegebene Menge der gewählten Materialposition über den gewählten Schein (Materialentnahmeschein):
		/// Entnahme vom Lagerplatz des Entnahmevorschlags, sonst Rückgabe der entnommenen Bestandsobjekte (nur mit dem Recht dazu).
		/// </summary>
		public bool Buchen(bool Entnahme)
		{
			decimal menge;
			if (lvScheine.SelectedItems.Count != 1 || lvMaterial.SelectedItems.Count != 1 || !decimal.TryParse(tbMenge.Text, out menge) || menge <= 0)
			{
				laMeldung.Text = "Bitte Schein, Materialposition und eine Menge über 0 wählen.";
				return false;
			}
			if (!dsPermSet.Edit)
				return false;
			int auftrag = (int)lvScheine.SelectedItems[0].Tag;
			object id = Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar("SELECT MaterialentnahmescheinID FROM materialentnahmeschein WHERE aMaterialentnahmescheinnummer=@nr",
				new Parameter("nr", lvScheine.SelectedItems[0].Text));
			try
			{
				Materialentnahmeschein schein = new Materialentnahmeschein(Convert.ToInt32(id));
				schein.GenerateEntnahmeEinlagerungZuordnung(0, auftrag, (int)lvMaterial.SelectedItems[0].Tag, menge, Entnahme);
				if (Entnahme)
					schein.Entnahme(false);
				else
					schein.Rückgabe();
				laMeldung.Text = (Entnahme ? "Entnommen: " : "Zurückgegeben: ") + menge.ToString("0.###");
			}
			catch (Exception ex)
			{
				laMeldung.Text = ex.Message;
				return false;
			}
			finally
			{
				MaterialLaden(auftrag);
			}
			return true;
		}

		private void lvScheine_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lvScheine.SelectedItems.Count == 1)
				MaterialLaden((int)lvScheine.SelectedItems[0].Tag);
			else
				lvMaterial.Items.Clear();
		}

		private void buFiltern_Click(object sender, EventArgs e)
		{
			string nr = tbAuftrag.Text.Trim();
			object id = nr.Length == 0 ? null : Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar(
				"SELECT AuftragID FROM fertigungsauftrag WHERE aAuftragNummer=@nr", new Parameter("nr", nr));
			// leer: alle Scheine; eine Nummer, die kein Auftrag trägt: keiner (-1 ist keine AuftragID)
			Filtern(nr.Length == 0 ? 0 : id == null || id == DBNull.Value ? -1 : Convert.ToInt32(id));
		}

		private void buNeu_Click(object sender, EventArgs e)
		{
			NeuerSchein(tbAuftrag.Text.Trim());
		}
	}
}
