using System;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PeriodenAbschluss.Quellensteuer
{
	/// <summary>
	/// Die Quellensteuermeldung GwSt eines Ortes: Ort, Intervall und Periode wählen (jährlich: nur das Jahr), die
	/// Meldung berechnen (QStMeldung summiert die Buchungen der Konten, die den Positionen des
	/// Quellensteueraufbaus GwSt zugeordnet sind) und speichern (qstmeldung, qstmeldungpositionen); die gespeicherten
	/// Meldungen stehen in der Liste oben. Berechnen legt die Meldung mit dem Recht New an (ihr Kopfsatz steht gleich in
	/// qstmeldung), Speichern speichert sie mit Edit; ohne das Recht sind die Knöpfe grau.
	/// </summary>
	public class QStMeldungFormular : ZephirBaseForm
	{
		private readonly bool jährlich;
		private ComboBox cobOrt;
		private ComboBox cobIntervall;
		private NumericUpDown nudJahr;
		private NumericUpDown nudPeriode;
		private CheckBox cbBerichtigung;
		private Button buBerechnen;
		private Button buSpeichern;
		private ListView lvMeldungen;
		private DataGridView dgvPositionen;
		private QStMeldung aktMeldung;

		public QStMeldungFormular(User User, bool Jährlich)
			: base(User, CallaTia.LizenzTyp.Quellensteuer, "27")
		{
			jährlich = Jährlich;
			this.Text = Jährlich ? Sprachtools.Translate("Quellensteuermeldung GwSt jährlich") : Sprachtools.Translate("Quellensteuermeldung GwSt");
			cobOrt = new ComboBox { Name = "cobOrt", DropDownStyle = ComboBoxStyle.DropDownList, Left = 8, Top = 8, Width = 160 };
			cobIntervall = new ComboBox { Name = "cobIntervall", DropDownStyle = ComboBoxStyle.DropDownList, Left = 176, Top = 8, Width = 110, Visible = !Jährlich };
			foreach (Abrechnungsintervall i in new[] { Abrechnungsintervall.Monatliche, Abrechnungsintervall.Zweimonatlich, Abrechnungsintervall.Viermonatlich, Abrechnungsintervall.Vierteljährliche })
				cobIntervall.Items.Add(i);
			cobIntervall.SelectedIndex = 0;
			nudJahr = new NumericUpDown { Name = "nudJahr", Minimum = 1900, Maximum = 9999, Value = DateTime.Today.Year, Left = 294, Top = 8, Width = 60 };
			nudPeriode = new NumericUpDown { Name = "nudPeriode", Minimum = 1, Maximum = 12, Value = 1, Left = 362, Top = 8, Width = 44, Visible = !Jährlich };
			cbBerichtigung = new CheckBox { Name = "cbBerichtigung", Text = Sprachtools.Translate("Berichtigung"), Left = 414, Top = 8, Width = 100 };
			buBerechnen = new Button { Name = "buBerechnen", Text = Sprachtools.Translate("Berechnen"), Left = 520, Top = 6, Width = 90 };
			buSpeichern = new Button { Name = "buSpeichern", Text = Sprachtools.Translate("Speichern"), Left = 616, Top = 6, Width = 90, Enabled = false };
			buBerechnen.Click += delegate { Ausführen(Berechnen); };
			buSpeichern.Click += delegate { Ausführen(MeldungSpeichern); };
			buBerechnen.Enabled = PermSet.New;
			Panel kopf = new Panel { Dock = DockStyle.Top, Height = 36 };
			kopf.Controls.AddRange(new Control[] { cobOrt, cobIntervall, nudJahr, nudPeriode, cbBerichtigung, buBerechnen, buSpeichern });
			lvMeldungen = new ListView { Name = "lvMeldungen", View = View.Details, FullRowSelect = true, Dock = DockStyle.Top, Height = 120 };
			lvMeldungen.Columns.Add(Sprachtools.Translate("Ort"), 120);
			lvMeldungen.Columns.Add(Sprachtools.Translate("Jahr"), 60);
			lvMeldungen.Columns.Add(Sprachtools.Translate("Periode"), 60);
			lvMeldungen.Columns.Add(Sprachtools.Translate("Intervall"), 90);
			lvMeldungen.Columns.Add(Sprachtools.Translate("Zahllast"), 100);
			lvMeldungen.Columns.Add(Sprachtools.Translate("Berichtigt"), 70);
			dgvPositionen = new DataGridView { Name = "dgvPositionen", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
			this.Controls.Add(dgvPositionen);
			this.Controls.Add(lvMeldungen);
			this.Controls.Add(kopf);
			this.ClientSize = new System.Drawing.Size(720, 480);
			// Orte, für die ein Quellensteueraufbau GwSt besteht
			using (IDataReaderEx r = User.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT o.OrtID, o.aOrt FROM ort o JOIN qstpositionen q ON q.OrtID = o.OrtID WHERE q.eSKR = @eSKR ORDER BY o.aOrt",
				new Parameter("eSKR", FiBuParameter.GetFibuParameter().SKR.ID)))
			{
				while (r.Read())
					cobOrt.Items.Add(new IntStringPair(r.GetInt32("OrtID"), r.GetString("aOrt")));
			}
			if (cobOrt.Items.Count > 0)
				cobOrt.SelectedIndex = 0;
			MeldungenLaden();
		}

		/// <summary>Die zuletzt berechnete Meldung (null: noch keine).</summary>
		public QStMeldung Meldung
		{
			get { return aktMeldung; }
		}

		/// <summary>Der gewählte Ort (-1: keiner).</summary>
		public int OrtID
		{
			get { return cobOrt.SelectedItem == null ? -1 : ((IntStringPair)cobOrt.SelectedItem).ID; }
			set
			{
				foreach (IntStringPair p in cobOrt.Items)
					if (p.ID == value)
						cobOrt.SelectedItem = p;
			}
		}

		/// <summary>Liest die gespeicherten Meldungen (jährliche oder unterjährige) in die Liste (Tag: QStMeldungID).</summary>
		public void MeldungenLaden()
		{
			lvMeldungen.Items.Clear();
			string bedingung = jährlich ? "q.eTyp = @eTyp" : "q.eTyp <> @eTyp";
			using (IDataReaderEx r = user.Datenbankverbindung.getResultReaderEx("SELECT q.QStMeldungID, o.aOrt, q.Jahr, q.Periode, q.eTyp, q.fpQStZahllast, q.bBerichtigt FROM qstmeldung q JOIN ort o ON o.OrtID = q.OrtID WHERE " + bedingung + " ORDER BY q.Jahr, q.Periode, q.QStMeldungID",
				new Parameter("eTyp", Abrechnungsintervall.Jährliche.ID)))
			{
				while (r.Read())
				{
					ListViewItem lvi = new ListViewItem(r.GetString("aOrt"));
					lvi.SubItems.Add(r.GetInt32("Jahr").ToString());
					lvi.SubItems.Add(r.GetInt32("Periode").ToString());
					lvi.SubItems.Add(Abrechnungsintervall.GetByID(r.GetInt32("eTyp")).ToString());
					lvi.SubItems.Add(r.GetDecimal("fpQStZahllast").ToString("N2"));
					lvi.SubItems.Add(r.GetBoolean("bBerichtigt") ? Sprachtools.Translate("ja") : "");
					lvi.Tag = r.GetInt32("QStMeldungID");
					lvMeldungen.Items.Add(lvi);
				}
			}
		}

		/// <summary>
		/// Berechnet die Meldung des gewählten Ortes und Zeitraums und zeigt ihre Positionen; eine zuvor berechnete,
		/// nicht gespeicherte Meldung wird verworfen.
		/// </summary>
		public void Berechnen()
		{
			if (!PermSet.New)
				return;
			if (OrtID < 0)
				throw new ZephirException(Sprachtools.Translate("Bitte wählen Sie einen Ort aus!"));
			if (aktMeldung != null && aktMeldung.IsNew)
				aktMeldung.Reject();
			aktMeldung = null;
			int jahr = (int)nudJahr.Value;
			int periode = (int)nudPeriode.Value;
			BerichtigungsArtQStGwSt berichtigung = cbBerichtigung.Checked ? BerichtigungsArtQStGwSt.Berichtigung : BerichtigungsArtQStGwSt.Keine;
			SachKontoRahmen skr = FiBuParameter.GetFibuParameter().SKR;
			Stammdaten.Orte.Ort ort = new Stammdaten.Orte.Ort(OrtID);
			Abrechnungsintervall intervall = (Abrechnungsintervall)cobIntervall.SelectedItem;
			if (jährlich)
				aktMeldung = new QStMeldung(user, jahr, berichtigung, skr, ort);
			else if (intervall == Abrechnungsintervall.Monatliche)
				aktMeldung = new QStMeldung(user, new BuchungPeriode(user, periode, jahr), berichtigung, skr, ort);
			else if (intervall == Abrechnungsintervall.Vierteljährliche)
				aktMeldung = new QStMeldung(user, periode, jahr, berichtigung, skr, ort);
			else
				aktMeldung = new QStMeldung(user, periode, jahr, berichtigung, intervall, skr, ort);
			DataTable positionen = new DataTable("Positionen");
			positionen.Columns.Add(Sprachtools.Translate("Kennzahl"), typeof(int));
			positionen.Columns.Add(Sprachtools.Translate("Zeile"), typeof(int));
			positionen.Columns.Add(Sprachtools.Translate("Spalte"), typeof(int));
			positionen.Columns.Add(Sprachtools.Translate("Betrag"), typeof(decimal));
			foreach (QStMeldungpositionen p in aktMeldung.QstListPos)
				positionen.Rows.Add(p.Kennzahl, p.QStZeile, p.QStSpalte, p.Betrag);
			dgvPositionen.DataSource = positionen;
			buSpeichern.Enabled = PermSet.Edit;
		}

		/// <summary>Speichert die berechnete Meldung mit ihren Positionen.</summary>
		public void MeldungSpeichern()
		{
			if (aktMeldung == null || !aktMeldung.IsNew || !PermSet.Edit)
				return;
			aktMeldung.Save();
			buSpeichern.Enabled = false;
			MeldungenLaden();
		}

		private void Ausführen(Action Aktion)
		{
			try
			{
				Aktion();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Der Kopfsatz einer berechneten, nicht gespeicherten Meldung wird wieder gelöscht.
			if (aktMeldung != null && aktMeldung.IsNew)
				aktMeldung.Reject();
			base.OnFormClosed(e);
		}

		private class IntStringPair
		{
			public readonly int ID;
			private readonly string text;

			public IntStringPair(int ID, string Text)
			{
				this.ID = ID;
				this.text = Text;
			}

			public override string ToString()
			{
				return text;
			}
		}
	}
}
