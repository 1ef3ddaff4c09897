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
	/// Hauptmenüs (SchichtModellFormular(User)) werden Modelle angelegt (Neu), bearbeitet (Bezeichnung,
	/// Bemerkung, Wochenzahl und die Schichten je Woche und Wochentag in der Schichtliste), gespeichert,
	/// kopiert und gelöscht (SchichtModell Save/Copy/Delete).
	/// </summary>
	public class SchichtModellFormular : Form
	{
		private readonly bool suche;
		private readonly User user;
		// die Rechte an den Modellen: Lizenz des Schichtmodells (BetriebskalendarFormular), Rolle der Schichtpläne
		private DatensatzPermSet dsPermSet;
		private SchichtModell gewaehlterSchichtModell;

		private TextBox tbSuche;
		private ListView lvSchichtModelle;
		private Button buOK;
		private Button buAbbrechen;
		private Panel pnBearbeiten;
		private Label lbNummer;
		private TextBox tbBezeichnung;
		private TextBox tbBemerkung;
		private NumericUpDown nudWochen;
		private ComboBox cbSchicht;
		private SchichtListView lvSchichten;
		private Button buNeu;
		private Button buSpeichern;
		private Button buKopieren;
		private Button buLöschen;
		private bool laden;
		/// <summary>Aufbau des geladenen Modells: (Woche, Wochentag) -> SchichtID.</summary>
		private System.Collections.Generic.Dictionary<int, int> aufbau = new System.Collections.Generic.Dictionary<int, int>();

		/// <summary>Eine Schicht der Auswahl (Tabelle betriebskalender) mit ihren Arbeitstagen.</summary>
		private class Schicht
		{
			public int ID;
			public string Name;
			public bool[] Tage = new bool[7];
			public override string ToString() { return Name; }
		}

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
			this.dsPermSet = new DatensatzPermSet("B9", CallaTia.LizenzTyp.PPS, false, this);
			InitializeComponent();
			this.buNeu.Enabled = dsPermSet.New;
			this.buOK.Visible = suche;
			this.buAbbrechen.Text = suche ? Sprachtools.Translate("Abbrechen") : Sprachtools.Translate("Schließen");
			if (suche)
			{
				this.pnBearbeiten.Visible = buNeu.Visible = buSpeichern.Visible = buKopieren.Visible = buLöschen.Visible = false;
				this.ClientSize = new Size(492, 365);
			}
			else
			{
				lvSchichten.SetEmbeddingForm(this);
				SchichtenLaden();
				ModellAnzeigen();
			}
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
					if (!suche && gewaehlterSchichtModell != null && (int)item.Tag == gewaehlterSchichtModell.ID)
					{
						laden = true;
						item.Selected = true;
						laden = false;
					}
				}
			}
			lvSchichtModelle.EndUpdate();
		}

		private void lvSchichtModelle_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (laden)
				return;
			if (!suche && !ModellVerlassen())
				return;
			if (lvSchichtModelle.SelectedItems.Count == 0)
				gewaehlterSchichtModell = null;
			else
			{
				gewaehlterSchichtModell = new SchichtModell((int)lvSchichtModelle.SelectedItems[0].Tag);
				// Bearbeitet wird im Fenster des Hauptmenüs mit dem Recht dazu; hält ein anderer Benutzer das Modell, bleibt es zu lesen.
				if (!suche && dsPermSet.Edit)
					try { gewaehlterSchichtModell.QueryEditmode(); }
					catch (ApplicationException ex) { MessageBox.Show(this, ex.Message, Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information); }
			}
			if (!suche)
				ModellAnzeigen();
		}

		/// <summary>
		/// Vor dem Wechsel zu einem anderen Modell: ein verändertes wird auf Nachfrage gespeichert oder
		/// verworfen (ein nie gespeichertes neues Modell wird dabei gelöscht), die Sperre wird freigegeben.
		/// false: der Benutzer bleibt beim Modell.
		/// </summary>
		private bool ModellVerlassen()
		{
			SchichtModell modell = gewaehlterSchichtModell;
			if (modell == null || modell.Deleted)
				return true;
			if (modell.Modified && lvSchichten.Bearbeiten)
			{
				DialogResult antwort = MessageBox.Show(this, Sprachtools.Translate("Die Änderungen am Schichtmodell {0} speichern?", modell.Nummer), Sprachtools.S_Hinweis, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (antwort == DialogResult.Cancel || antwort == DialogResult.Yes && !Speichern())
					return false;
				if (antwort == DialogResult.No)
					modell.Reject();
			}
			if (!modell.Deleted && lvSchichten.Bearbeiten)
				modell.LeaveEditmode();
			gewaehlterSchichtModell = null;
			return true;
		}

		/// <summary>Die Schichten (Tabelle betriebskalender) für die Auswahl über der Schichtliste.</summary>
		private void SchichtenLaden()
		{
			cbSchicht.Items.Clear();
			foreach (System.Data.DataRow zeile in new SchichtModell(true).CbSchichtLaden().Rows)
			{
				Schicht schicht = new Schicht();
				schicht.ID = Convert.ToInt32(zeile["BetriebskalendarID"]);
				schicht.Name = new ZJson(user.ISO639_2B, Convert.ToString(zeile["aBezeichnung"])).GetString();
				for (int tag = 0; tag < 7; tag++)
					schicht.Tage[tag] = zeile[tag + 2] != DBNull.Value && Convert.ToBoolean(zeile[tag + 2]);
				cbSchicht.Items.Add(schicht);
			}
			if (cbSchicht.Items.Count > 0)
				cbSchicht.SelectedIndex = 0;
		}

		private void cbSchicht_SelectedIndexChanged(object sender, EventArgs e)
		{
			Schicht schicht = cbSchicht.SelectedItem as Schicht;
			lvSchichten.AktSchichtID = schicht == null ? 0 : schicht.ID;
			if (schicht != null)
			{
				lvSchichten.SchichtBezeichnung = Kürzel(schicht.ID, schicht.Name);
				lvSchichten.SchichtArbeitstage = schicht.Tage;
			}
		}

		/// <summary>Zeichen einer Schicht in der Schichtliste: '0' für die Schicht 1, sonst der erste Buchstabe ihres Namens.</summary>
		private static char Kürzel(int SchichtID, string Name)
		{
			return SchichtID == 1 || string.IsNullOrEmpty(Name) ? '0' : Name[0];
		}

		/// <summary>Zeigt das gewählte Modell mit seinem Aufbau; bearbeitbar, solange es gesperrt ist.</summary>
		private void ModellAnzeigen()
		{
			laden = true;
			SchichtModell modell = gewaehlterSchichtModell;
			aufbau.Clear();
			string[,] texte = new string[53, 8];
			if (modell != null)
				foreach (SchichtWoche tag in modell.ModellAufbauAfterLoad(modell.ID))
				{
					aufbau[tag.woNummer * 10 + tag.woTag] = tag.schichtID;
					if (tag.woNummer < 53 && tag.woTag >= 1 && tag.woTag <= 7)
						texte[tag.woNummer, tag.woTag] = Kürzel(tag.schichtID, tag.Bezeichnung).ToString();
				}
			lbNummer.Text = modell == null ? "" : modell.Nummer;
			tbBezeichnung.Text = modell == null ? "" : modell.Bezeichnung;
			tbBemerkung.Text = modell == null ? "" : modell.Bemerkung;
			nudWochen.Value = modell == null ? 1 : Math.Max(1, Math.Min(52, modell.WoAnzahl));
			lvSchichten.Items.Clear();
			WochenAnpassen(texte);
			bool bearbeiten = modell != null && modell.Editiermodus;
			lvSchichten.Bearbeiten = bearbeiten;
			tbBezeichnung.ReadOnly = tbBemerkung.ReadOnly = !bearbeiten;
			nudWochen.Enabled = buSpeichern.Enabled = bearbeiten;
			buLöschen.Enabled = bearbeiten && dsPermSet.Delete;
			buKopieren.Enabled = modell != null && dsPermSet.New;
			laden = false;
		}

		/// <summary>Eine Zeile je Woche des Modells; neue Wochen kommen leer (oder mit den geladenen Schichten) dazu.</summary>
		private void WochenAnpassen(string[,] Texte)
		{
			while (lvSchichten.Items.Count > nudWochen.Value)
				lvSchichten.Items.RemoveAt(lvSchichten.Items.Count - 1);
			while (lvSchichten.Items.Count < nudWochen.Value)
			{
				int woche = lvSchichten.Items.Count + 1;
				ListViewItem item = new ListViewItem(Sprachtools.Translate("{0}. Woche", woche));
				int[] ids = new int[7];
				for (int tag = 1; tag <= 7; tag++)
				{
					int id;
					ids[tag - 1] = aufbau.TryGetValue(woche * 10 + tag, out id) ? id : 0;
					item.SubItems.Add(Texte == null ? (ids[tag - 1] > 0 ? "?" : "") : Texte[woche, tag] ?? "");
				}
				item.Tag = ids;
				lvSchichten.Items.Add(item);
			}
		}

		private void nudWochen_ValueChanged(object sender, EventArgs e)
		{
			if (laden)
				return;
			WochenAnpassen(null);
			SetSchichtmodellModified();
		}

		private void Feld_TextChanged(object sender, EventArgs e)
		{
			if (!laden)
				SetSchichtmodellModified();
		}

		/// <summary>
		/// Speichert das gewählte Modell: Bezeichnung, Bemerkung, Wochenzahl und den Aufbau der Schichtliste
		/// (neue, geänderte und geleerte Tage gegenüber dem geladenen Aufbau).
		/// </summary>
		private bool Speichern()
		{
			SchichtModell modell = gewaehlterSchichtModell;
			if (modell == null || !modell.Editiermodus)
				return false;
			if (tbBezeichnung.Text.Trim() == "")
			{
				MessageBox.Show(this, Sprachtools.Translate("Bitte eine Bezeichnung eingeben."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
				tbBezeichnung.Focus();
				return false;
			}
			modell.Bezeichnung = tbBezeichnung.Text.Trim();
			modell.Bemerkung = tbBemerkung.Text;
			modell.WoAnzahl = (int)nudWochen.Value;
			System.Collections.ArrayList neu = new System.Collections.ArrayList(), geändert = new System.Collections.ArrayList(), gelöscht = new System.Collections.ArrayList();
			for (int woche = 1; woche <= 52; woche++)
				for (int tag = 1; tag <= 7; tag++)
				{
					int alt, jetzt = woche <= lvSchichten.Items.Count ? ((int[])lvSchichten.Items[woche - 1].Tag)[tag - 1] : 0;
					bool da = aufbau.TryGetValue(woche * 10 + tag, out alt);
					SchichtWoche eintrag = new SchichtWoche();
					eintrag.SchichtModellID = modell.ID;
					eintrag.woNummer = woche;
					eintrag.woTag = tag;
					eintrag.schichtID = jetzt;
					if (!da && jetzt > 0)
						neu.Add(eintrag);
					else if (da && jetzt > 0 && jetzt != alt)
						geändert.Add(eintrag);
					else if (da && jetzt <= 0)
						gelöscht.Add(eintrag);
				}
			modell.ArrInsert = neu;
			modell.ArrUpdate = geändert;
			modell.ArrDelete = gelöscht;
			try
			{
				modell.Save();
			}
			catch (ApplicationException ex)
			{
				MessageBox.Show(this, ex.Message, Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			finally
			{
				modell.ArrInsert = new System.Collections.ArrayList();
				modell.ArrUpdate = new System.Collections.ArrayList();
				modell.ArrDelete = new System.Collections.ArrayList();
			}
			ListeLaden();
			ModellAnzeigen();
			return true;
		}

		private void buNeu_Click(object sender, EventArgs e)
		{
			if (!dsPermSet.New || !ModellVerlassen())
				return;
			gewaehlterSchichtModell = new SchichtModell();
			ModellAnzeigen();
			tbBezeichnung.Focus();
		}

		private void buSpeichern_Click(object sender, EventArgs e)
		{
			Speichern();
		}

		/// <summary>Kopiert das gewählte Modell (mit seinen Schichten) unter neuer Nummer und zeigt die Kopie.</summary>
		private void buKopieren_Click(object sender, EventArgs e)
		{
			SchichtModell quelle = gewaehlterSchichtModell;
			if (quelle == null || !dsPermSet.New || quelle.Modified && lvSchichten.Bearbeiten && !Speichern())
				return;
			SchichtModell kopie = quelle.Copy(quelle);
			kopie.SetModifiedFalse();
			kopie.IsNew = false;
			if (quelle.Editiermodus)
				quelle.LeaveEditmode();
			gewaehlterSchichtModell = kopie;
			ListeLaden();
			ModellAnzeigen();
		}

		/// <summary>Löscht das gewählte Modell, wenn kein Mitarbeiter es zugeordnet hat.</summary>
		private void buLöschen_Click(object sender, EventArgs e)
		{
			SchichtModell modell = gewaehlterSchichtModell;
			if (modell == null || !dsPermSet.Delete)
				return;
			if (Convert.ToInt32(user.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM schichtmodellhistoryset WHERE SchichtModellID=?", new Parameter("SchichtModellID", modell.ID))) > 0)
			{
				MessageBox.Show(this, Sprachtools.Translate("Das Schichtmodell wird verwendet und kann nicht gelöscht werden!"), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			if (!modell.IsNew && MessageBox.Show(this, Sprachtools.Translate("Schichtmodell {0} löschen?", modell.Nummer), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			modell.Delete();
			gewaehlterSchichtModell = null;
			ListeLaden();
			ModellAnzeigen();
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
		/// Beim Schließen wird ein verändertes Modell auf Nachfrage gespeichert (Fenster des Hauptmenüs).
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!suche && !ModellVerlassen())
				e.Cancel = true;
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
			this.pnBearbeiten = new Panel();
			this.lbNummer = new Label();
			this.tbBezeichnung = new TextBox();
			this.tbBemerkung = new TextBox();
			this.nudWochen = new NumericUpDown();
			this.cbSchicht = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.lvSchichten = new SchichtListView();
			this.buNeu = new Button();
			this.buSpeichern = new Button();
			this.buKopieren = new Button();
			this.buLöschen = new Button();
			this.SuspendLayout();

			this.tbSuche.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			this.tbSuche.Location = new Point(8, 8);
			this.tbSuche.Size = new Size(476, 20);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.TextChanged += new EventHandler(this.tbSuche_TextChanged);

			this.lvSchichtModelle.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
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

			// Rechts das gewählte Modell: Nummer, Bezeichnung, Bemerkung, Wochen, Schicht und die Schichtliste
			// (Spalte je Wochentag; linke Maustaste setzt die gewählte Schicht, rechte leert den Tag).
			this.pnBearbeiten.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.pnBearbeiten.Location = new Point(492, 8);
			this.pnBearbeiten.Size = new Size(440, 318);
			this.pnBearbeiten.Name = "pnBearbeiten";
			string[] beschriftungen = { "Nummer", "Bezeichnung", "Bemerkung", "Wochen", "Schicht" };
			Control[] felder = { this.lbNummer, this.tbBezeichnung, this.tbBemerkung, this.nudWochen, this.cbSchicht };
			for (int i = 0; i < felder.Length; i++)
			{
				Label beschriftung = new Label();
				beschriftung.Text = Sprachtools.Translate(beschriftungen[i]);
				beschriftung.Location = new Point(0, 3 + i * 26);
				beschriftung.Size = new Size(90, 20);
				felder[i].Location = new Point(95, i * 26);
				felder[i].Size = new Size(i == 3 ? 60 : 340, 20);
				this.pnBearbeiten.Controls.Add(beschriftung);
				this.pnBearbeiten.Controls.Add(felder[i]);
			}
			this.lbNummer.Name = "lbNummer";
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.TextChanged += new EventHandler(this.Feld_TextChanged);
			this.tbBemerkung.Name = "tbBemerkung";
			this.tbBemerkung.TextChanged += new EventHandler(this.Feld_TextChanged);
			this.nudWochen.Name = "nudWochen";
			this.nudWochen.Minimum = 1;
			this.nudWochen.Maximum = 52;
			this.nudWochen.ValueChanged += new EventHandler(this.nudWochen_ValueChanged);
			this.cbSchicht.Name = "cbSchicht";
			this.cbSchicht.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbSchicht.SelectedIndexChanged += new EventHandler(this.cbSchicht_SelectedIndexChanged);
			this.lvSchichten.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lvSchichten.Location = new Point(0, 134);
			this.lvSchichten.Size = new Size(440, 184);
			this.lvSchichten.Name = "lvSchichten";
			this.lvSchichten.View = View.Details;
			this.lvSchichten.FullRowSelect = false;
			this.lvSchichten.Columns.Add(Sprachtools.Translate("Woche"), 80);
			foreach (string tag in new[] { "Mo", "Di", "Mi", "Do", "Fr", "Sa", "So" })
				this.lvSchichten.Columns.Add(Sprachtools.Translate(tag), 48);
			this.pnBearbeiten.Controls.Add(this.lvSchichten);

			Button[] knöpfe = { this.buNeu, this.buSpeichern, this.buKopieren, this.buLöschen };
			string[] knopfTexte = { "Neu", "Speichern", "Kopieren", "Löschen" };
			EventHandler[] klicks = { this.buNeu_Click, this.buSpeichern_Click, this.buKopieren_Click, this.buLöschen_Click };
			for (int i = 0; i < knöpfe.Length; i++)
			{
				knöpfe[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
				knöpfe[i].Location = new Point(8 + i * 81, 334);
				knöpfe[i].Size = new Size(75, 23);
				knöpfe[i].Name = "bu" + knopfTexte[i];
				knöpfe[i].Text = Sprachtools.Translate(knopfTexte[i]);
				knöpfe[i].Click += klicks[i];
				this.Controls.Add(knöpfe[i]);
			}

			this.AcceptButton = this.buOK;
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new Size(940, 365);
			this.Controls.Add(this.pnBearbeiten);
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
