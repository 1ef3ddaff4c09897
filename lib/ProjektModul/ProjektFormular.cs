using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using PersonalModul.Projektstunden;
using ProjektModul.ProjektPlan;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace ProjektModul
{
	/// <summary>
	/// Die Projektverwaltung: oben die Suche über Nummer und Bezeichnung mit der Liste der
	/// Projekte, unten die Daten des gewählten Projekts zum Bearbeiten (Neu, Speichern, Löschen); zum
	/// gespeicherten Projekt sein Projektplan (ProjektplanSuchpanel), seine Ressourcen und Stunden
	/// (RessourcenListView), sein Budget (ProjektBudgets) und der Druck der Projektakte (ProjektDruck).
	/// Als Auswahl (ProjektePicker) übernimmt OK oder ein Doppelklick das gewählte Projekt in
	/// AktProjekt.
	/// </summary>
	public class ProjektFormular : Form
	{
		private readonly bool auswahl;
		private Projekt aktProjekt;

		private TextBox tbSuche;
		private Button btSuchen;
		private ListView lvProjekte;
		private TextBox tbNummer;
		private TextBox tbBezeichnung;
		private TextBox tbBeschreibung;
		private TextBox tbText;
		private DateTimePicker dtpStart;
		private DateTimePicker dtpAbschluss;
		private NumericUpDown nudSollstunden;
		private ComboBox cobStatus;
		private CheckBox cbGesperrt;
		private Button btNeu;
		private Button btSpeichern;
		private Button btLöschen;
		private Button btOK;
		private Button btAbbrechen;
		private Button[] btProjekt = new Button[0];

		/// <summary>
		/// Die Projektverwaltung als eigenes Fenster.
		/// </summary>
		public ProjektFormular()
			: this(false, null)
		{
		}

		/// <summary>
		/// "Auswahl": das Formular dient als Auswahldialog (OK/Abbrechen); "Projekt" ist vorgewählt.
		/// </summary>
		public ProjektFormular(bool Auswahl, Projekt Projekt)
		{
			this.auswahl = Auswahl;
			InitializeComponent();
			ListeLaden();
			Anzeigen(Projekt);
		}

		/// <summary>
		/// Das gewählte (angezeigte) Projekt; null, solange keines gewählt oder das neue noch nicht
		/// gespeichert ist.
		/// </summary>
		public Projekt AktProjekt
		{
			get { return aktProjekt != null && !aktProjekt.IsNew ? aktProjekt : null; }
		}

		private void InitializeComponent()
		{
			this.Text = Sprachtools.Translate("Projekte");
			this.ClientSize = new Size(auswahl ? 640 : 740, 572);
			this.StartPosition = FormStartPosition.CenterParent;

			tbSuche = new TextBox { Location = new Point(8, 10), Width = 480 };
			btSuchen = new Button { Location = new Point(496, 8), Width = 136, Text = Sprachtools.Translate("Suchen") };
			btSuchen.Click += delegate { ListeLaden(); };
			tbSuche.KeyDown += delegate (object s, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) ListeLaden(); };

			lvProjekte = new ListView { Location = new Point(8, 38), Size = new Size(624, 200), View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
			lvProjekte.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lvProjekte.Columns.Add(Sprachtools.Translate("Nummer"), 100);
			lvProjekte.Columns.Add(Sprachtools.Translate("Bezeichnung"), 300);
			lvProjekte.Columns.Add(Sprachtools.Translate("Start"), 100);
			lvProjekte.Columns.Add(Sprachtools.Translate("Abschluss"), 100);
			lvProjekte.SelectedIndexChanged += LvProjekte_SelectedIndexChanged;
			lvProjekte.DoubleClick += delegate { if (auswahl && AktProjekt != null) { DialogResult = DialogResult.OK; Close(); } };

			int y = 248;
			tbNummer = Feld("Nummer", ref y, 22);
			tbBezeichnung = Feld("Bezeichnung", ref y, 22);
			tbBeschreibung = Feld("Beschreibung", ref y, 22);
			dtpStart = Datum("Start", ref y);
			dtpAbschluss = Datum("Abschluss", ref y);
			Beschriftung("Sollstunden", y);
			nudSollstunden = new NumericUpDown { Location = new Point(120, y), Width = 120, Maximum = 1000000, DecimalPlaces = 2 };
			Controls.Add(nudSollstunden);
			y += 28;
			Beschriftung("Status", y);
			cobStatus = new ComboBox { Location = new Point(120, y), Width = 160, DropDownStyle = ComboBoxStyle.DropDownList };
			cobStatus.Items.AddRange(new object[] { StatusTyp.offen, StatusTyp.aktiv, StatusTyp.abgeschlossen });
			cbGesperrt = new CheckBox { Location = new Point(300, y), Width = 120, Text = Sprachtools.Translate("Gesperrt") };
			Controls.Add(cobStatus);
			Controls.Add(cbGesperrt);
			y += 28;
			tbText = Feld("Text", ref y, 60);
			tbText.Multiline = true;

			btNeu = Knopf("Neu", 8);
			btNeu.Click += delegate { Anzeigen(new Projekt()); };
			btSpeichern = Knopf("Speichern", 112);
			btSpeichern.Click += BtSpeichern_Click;
			btLöschen = Knopf("Löschen", 216);
			btLöschen.Click += BtLöschen_Click;
			if (auswahl)
			{
				btOK = Knopf("OK", 424);
				btOK.Click += delegate { if (AktProjekt != null) { DialogResult = DialogResult.OK; Close(); } };
				btAbbrechen = Knopf("Abbrechen", 528);
				btAbbrechen.DialogResult = DialogResult.Cancel;
				this.AcceptButton = btOK;
				this.CancelButton = btAbbrechen;
			}
			else
			{
				btProjekt = new Button[] { Knopf("Projektplan", 320), Knopf("Ressourcen", 424), Knopf("Budget", 528), Knopf("Drucken", 632) };
				btProjekt[0].Click += delegate { Zeigen("Projektplan", Projektplan()); };
				btProjekt[1].Click += delegate { Zeigen("Ressourcen", Ressourcen()); };
				btProjekt[2].Click += delegate { MessageBox.Show(this, Budget(), Sprachtools.Translate("Budget"), MessageBoxButtons.OK, MessageBoxIcon.Information); };
				btProjekt[3].Click += delegate { new ProjektDruck { AktProjekt = AktProjekt, NurAusgewähltesProjektAnzeigen = true, BerichtsInformationen = "Projektakte" }.DruckVorschau(); };
			}
			Controls.Add(tbSuche);
			Controls.Add(btSuchen);
			Controls.Add(lvProjekte);
		}

		private void Beschriftung(string Text, int Y)
		{
			Controls.Add(new Label { Location = new Point(8, Y + 3), Width = 108, Text = Sprachtools.Translate(Text) });
		}

		private TextBox Feld(string Text, ref int Y, int Höhe)
		{
			Beschriftung(Text, Y);
			TextBox tb = new TextBox { Location = new Point(120, Y), Size = new Size(512, Höhe) };
			Controls.Add(tb);
			Y += Höhe + 6;
			return tb;
		}

		private DateTimePicker Datum(string Text, ref int Y)
		{
			Beschriftung(Text, Y);
			DateTimePicker dtp = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker { Location = new Point(120, Y), Width = 160, Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false };
			Controls.Add(dtp);
			Y += 28;
			return dtp;
		}

		private Button Knopf(string Text, int X)
		{
			Button bt = new Button { Location = new Point(X, 540), Width = 100, Text = Sprachtools.Translate(Text) };
			bt.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			Controls.Add(bt);
			return bt;
		}

		/// <summary>
		/// Füllt die Liste mit den Projekten, deren Nummer oder Bezeichnung den Suchtext enthält.
		/// </summary>
		private void ListeLaden()
		{
			string such = "%" + tbSuche.Text.Trim() + "%";
			lvProjekte.BeginUpdate();
			try
			{
				lvProjekte.Items.Clear();
				using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
					"SELECT ProjektID, Nummer, aBezeichnung, dateStart, dateAbschluss FROM projekte WHERE Nummer LIKE ? OR aBezeichnung LIKE ? ORDER BY Nummer",
					new Parameter("Nummer", such), new Parameter("aBezeichnung", such)))
				{
					while (rd.Read())
					{
						ZephirDate start = rd.GetZephirDate("dateStart");
						ZephirDate abschluss = rd.GetZephirDate("dateAbschluss");
						ListViewItem lvi = new ListViewItem(new string[] {
							rd.GetNullsafeString("Nummer"), rd.GetNullsafeString("aBezeichnung"),
							start == null ? "" : start.Date.ToShortDateString(),
							abschluss == null ? "" : abschluss.Date.ToShortDateString() });
						lvi.Tag = rd.GetInt32("ProjektID");
						lvProjekte.Items.Add(lvi);
					}
				}
			}
			finally
			{
				lvProjekte.EndUpdate();
			}
		}

		private void LvProjekte_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lvProjekte.SelectedItems.Count == 1)
				Anzeigen(new Projekt((int)lvProjekte.SelectedItems[0].Tag));
		}

		/// <summary>
		/// Zeigt "Projekt" in den Feldern (null leert sie).
		/// </summary>
		private void Anzeigen(Projekt Projekt)
		{
			aktProjekt = Projekt;
			tbNummer.Text = Projekt == null ? "" : Projekt.Nummer;
			tbBezeichnung.Text = Projekt == null ? "" : Projekt.Bezeichnung;
			tbBeschreibung.Text = Projekt == null ? "" : Projekt.Beschreibung;
			tbText.Text = Projekt == null ? "" : Projekt.Text;
			DatumSetzen(dtpStart, Projekt == null ? null : Projekt.Start);
			DatumSetzen(dtpAbschluss, Projekt == null ? null : Projekt.Abschluss);
			nudSollstunden.Value = Projekt == null ? 0 : Math.Min(nudSollstunden.Maximum, Math.Max(0, Projekt.Sollstunden));
			cobStatus.SelectedItem = Projekt == null ? StatusTyp.offen : Projekt.Status;
			cbGesperrt.Checked = Projekt != null && Projekt.Gesperrt;
			btSpeichern.Enabled = Projekt != null;
			btLöschen.Enabled = Projekt != null && !Projekt.IsNew;
			foreach (Button bt in btProjekt)
				bt.Enabled = AktProjekt != null;
		}

		/// <summary>Der Projektplan des gewählten Projekts (Plan-ID = Projekt-ID) mit seinen Schritten.</summary>
		private ProjektplanSuchpanel Projektplan()
		{
			ProjektplanSuchpanel plan = new ProjektplanSuchpanel();
			plan.ProjektPlanID = AktProjekt.ID;
			plan.AbfrageBeginnen("", plan.AlleFelder);
			return plan;
		}

		/// <summary>Die Ressourcen des gewählten Projekts mit ihren gebuchten Stunden.</summary>
		private RessourcenListView Ressourcen()
		{
			RessourcenListView liste = new RessourcenListView();
			liste.Laden(AktProjekt.ID, 0, RessourcenListen.GetProjektRessourcenListe(AktProjekt.ID), ProjektStundenListen.GetProjektStundenListe(AktProjekt.ID));
			return liste;
		}

		/// <summary>
		/// Material- und Personalkosten des gewählten Projekts und ihr Saldo zur Planung, über die Laufzeit des
		/// Projekts (ohne Start bzw. Abschluss vom Anfang bzw. bis zum Ende des laufenden Jahres).
		/// </summary>
		private string Budget()
		{
			DateTime von = AktProjekt.Start != null ? AktProjekt.Start.Date : new DateTime(DateTime.Today.Year, 1, 1);
			DateTime bis = AktProjekt.Abschluss != null ? AktProjekt.Abschluss.Date : new DateTime(DateTime.Today.Year, 12, 31);
			return string.Format("{0} - {1}\r\n{2}: {3:N2}\r\n{4}: {5:N2}\r\n{6}: {7:N2}\r\n{8}: {9:N2}", von.ToShortDateString(), bis.ToShortDateString(),
				Sprachtools.Translate("Materialkosten"), ProjektBudgets.Materialkosten(AktProjekt, von, bis),
				Sprachtools.Translate("Saldo Materialkosten"), ProjektBudgets.SaldoMaterialkosten(AktProjekt, von, bis),
				Sprachtools.Translate("Personalkosten"), ProjektBudgets.Personalkosten(AktProjekt, von, bis),
				Sprachtools.Translate("Saldo Personalkosten"), ProjektBudgets.SaldoPersonalkosten(AktProjekt, von, bis));
		}

		private void Zeigen(string Titel, Control Inhalt)
		{
			Form f = new Form { Text = Sprachtools.Translate(Titel) + ": " + AktProjekt.Bezeichnung, ClientSize = new Size(760, 420), StartPosition = FormStartPosition.CenterParent };
			Inhalt.Dock = DockStyle.Fill;
			f.KeyPreview = true;
			f.KeyDown += delegate (object s, KeyEventArgs e) { if (e.KeyCode == Keys.Escape) f.Close(); };
			f.Controls.Add(Inhalt);
			f.ShowDialog(this);
			f.Dispose();
		}

		private static void DatumSetzen(DateTimePicker Dtp, ZephirDate Datum)
		{
			if (Datum != null)
			{
				Dtp.Value = Datum.Date;
				Dtp.Checked = true;
			}
			else
				Dtp.Checked = false;
		}

		private void BtSpeichern_Click(object sender, EventArgs e)
		{
			if (aktProjekt == null)
				return;
			try
			{
				// auch ein neues, dessen Speichern abgelehnt wurde (finally gibt die Bearbeitung frei), wird wieder bearbeitet
				if (!aktProjekt.QueryEditmode())
					return;
				try
				{
					aktProjekt.Nummer = tbNummer.Text.Trim();
					aktProjekt.Bezeichnung = tbBezeichnung.Text.Trim();
					aktProjekt.Beschreibung = tbBeschreibung.Text;
					aktProjekt.Text = tbText.Text;
					aktProjekt.Start = dtpStart.Checked ? new ZephirDate(dtpStart.Value.Date) : null;
					aktProjekt.Abschluss = dtpAbschluss.Checked ? new ZephirDate(dtpAbschluss.Value.Date) : null;
					aktProjekt.Sollstunden = nudSollstunden.Value;
					aktProjekt.Status = cobStatus.SelectedItem as StatusTyp;
					aktProjekt.Gesperrt = cbGesperrt.Checked;
					aktProjekt.Save();
				}
				finally
				{
					aktProjekt.LeaveEditmode();
				}
				ListeLaden();
				Anzeigen(aktProjekt);
			}
			catch (ApplicationException ex)
			{
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void BtLöschen_Click(object sender, EventArgs e)
		{
			if (aktProjekt == null || aktProjekt.IsNew)
				return;
			if (MessageBox.Show(this, Sprachtools.Translate("Soll das Projekt '{0}' gelöscht werden?", aktProjekt.Nummer), Text,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			if (!aktProjekt.QueryEditmode())
				return;
			try
			{
				aktProjekt.Delete();
			}
			finally
			{
				aktProjekt.LeaveEditmode();
			}
			ListeLaden();
			Anzeigen(null);
		}
	}
}
