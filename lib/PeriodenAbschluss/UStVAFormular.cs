using System;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using PeriodenAbschluss.Umsatzsteuer;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PeriodenAbschluss
{
	/// <summary>
	/// Die Umsatzsteuer-Voranmeldung: Abrechnungsintervall (vorbelegt aus FiBuParameter.UStVoranmeldung) und Zeitraum
	/// wählen (Monat: Buchungsperiode; Quartal, 2-/4-monatlich, Jahr: Nummer im Jahr), die Meldung berechnen
	/// (UStVoranmeldung summiert die Umsätze der UStVA-Konten je Kennzahl) und speichern (ustva, ustvapositionen); die
	/// gespeicherten Meldungen stehen in der Liste oben und werden mit ihrer Wahl wieder geöffnet. ELSTER/Druck über das
	/// ElsterFormular. Mit der Steuerart Quellensteuer die Quellensteuermeldung Gewinn und MwSt (Positionen
	/// vom Typ Quellensteuer, qstkontozuordnung). Berechnen legt die Meldung mit dem Recht New an (ihr Kopfsatz steht gleich
	/// in ustva), Speichern speichert sie mit Edit; ohne das Recht sind die Knöpfe grau.
	/// </summary>
	public class UStVAFormular : ZephirBaseForm
	{
		private ComboBox cobIntervall;
		private ComboBox cobPeriode;
		private CheckBox cbBerichtigung;
		private Button buBerechnen;
		private Button buSpeichern;
		private Button buElster;
		private ListView lvMeldungen;
		private DataGridView dgvPositionen;
		private UStVoranmeldung aktMeldung;
		private readonly UStVoranmeldungSteuerart steuerart;

		public UStVAFormular(User User, UStVoranmeldungSteuerart Steuerart = null)
			: base(User, Steuerart == UStVoranmeldungSteuerart.Quellensteuer ? CallaTia.LizenzTyp.Quellensteuer : CallaTia.LizenzTyp.UStFormular, "20")
		{
			steuerart = Steuerart ?? UStVoranmeldungSteuerart.Umsatzsteuer;
			this.Text = Sprachtools.Translate(steuerart == UStVoranmeldungSteuerart.Quellensteuer ? "Quellensteuermeldung Gewinn und MwSt" : "Umsatzsteuer - Voranmeldung");
			cobIntervall = new ComboBox { Name = "cobIntervall", DropDownStyle = ComboBoxStyle.DropDownList, Left = 8, Top = 8, Width = 110 };
			cobPeriode = new ComboBox { Name = "cobPeriode", DropDownStyle = ComboBoxStyle.DropDownList, Left = 126, Top = 8, Width = 150 };
			cbBerichtigung = new CheckBox { Name = "cbBerichtigung", Text = Sprachtools.Translate("Berichtigung"), Left = 284, Top = 8, Width = 100 };
			buBerechnen = new Button { Name = "buBerechnen", Text = Sprachtools.Translate("Berechnen"), Left = 392, Top = 6, Width = 90 };
			buSpeichern = new Button { Name = "buSpeichern", Text = Sprachtools.Translate("Speichern"), Left = 490, Top = 6, Width = 90, Enabled = false };
			buElster = new Button { Name = "buElster", Text = Sprachtools.Translate("ELSTER/Druck"), Left = 588, Top = 6, Width = 100, Enabled = false };
			buBerechnen.Click += delegate { Ausführen(Berechnen); };
			buSpeichern.Click += delegate { Ausführen(Speichern); };
			buElster.Click += delegate { Ausführen(Elster); };
			buBerechnen.Enabled = PermSet.New;
			Panel kopf = new Panel { Dock = DockStyle.Top, Height = 36 };
			kopf.Controls.AddRange(new Control[] { cobIntervall, cobPeriode, cbBerichtigung, buBerechnen, buSpeichern, buElster });
			lvMeldungen = new ListView { Name = "lvMeldungen", View = View.Details, FullRowSelect = true, Dock = DockStyle.Top, Height = 120 };
			lvMeldungen.Columns.Add(Sprachtools.Translate("Jahr"), 60);
			lvMeldungen.Columns.Add(Sprachtools.Translate("Periode"), 60);
			lvMeldungen.Columns.Add(Sprachtools.Translate("Datum"), 90);
			lvMeldungen.Columns.Add(Sprachtools.Translate("Zahllast"), 100);
			lvMeldungen.Columns.Add(Sprachtools.Translate("Berichtigt"), 70);
			lvMeldungen.Columns.Add(Sprachtools.Translate("Intervall"), 100);
			lvMeldungen.SelectedIndexChanged += delegate { if (lvMeldungen.SelectedItems.Count > 0) Ausführen(() => Öffnen((int)lvMeldungen.SelectedItems[0].Tag)); };
			dgvPositionen = new DataGridView { Name = "dgvPositionen", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
			this.Controls.Add(dgvPositionen);
			this.Controls.Add(lvMeldungen);
			this.Controls.Add(kopf);
			this.ClientSize = new System.Drawing.Size(700, 480);
			cobIntervall.Items.AddRange(Abrechnungsintervall.GetValues());
			cobIntervall.SelectedIndexChanged += delegate { ZeiträumeLaden(); };
			cobIntervall.SelectedItem = User.Current == null ? Abrechnungsintervall.Monatliche : FiBuParameter.GetFibuParameter().UStVoranmeldung ?? Abrechnungsintervall.Monatliche;
			MeldungenLaden();
		}

		/// <summary>Das Abrechnungsintervall der Meldung.</summary>
		public Abrechnungsintervall Intervall
		{
			get { return (Abrechnungsintervall)cobIntervall.SelectedItem; }
			set { cobIntervall.SelectedItem = value; }
		}

		/// <summary>
		/// Die Zeiträume des Intervalls: monatlich die Buchungsperioden (ID: PeriodeID), sonst je Jahr der Buchungsperioden
		/// die Quartale, 2-/4-Monatszeiträume oder das Jahr (ID: Jahr * 100 + Nummer im Jahr).
		/// </summary>
		private void ZeiträumeLaden()
		{
			cobPeriode.Items.Clear();
			if (Intervall == Abrechnungsintervall.Monatliche)
			{
				using (IDataReaderEx r = user.Datenbankverbindung.getResultReaderEx("SELECT PeriodeID, aBezeichnung FROM buchungsperiode ORDER BY Jahr, Monat"))
				{
					while (r.Read())
						cobPeriode.Items.Add(new IntStringPair(r.GetInt32("PeriodeID"), r.GetString("aBezeichnung")));
				}
			}
			else
			{
				int anzahl = Intervall == Abrechnungsintervall.Vierteljährliche ? 4 : Intervall == Abrechnungsintervall.Zweimonatlich ? 6 : Intervall == Abrechnungsintervall.Viermonatlich ? 3 : 1;
				foreach (string jahr in user.Datenbankverbindung.getSingleColumn("SELECT DISTINCT Jahr FROM buchungsperiode ORDER BY Jahr"))
					for (int i = 1; i <= anzahl; i++)
						cobPeriode.Items.Add(new IntStringPair(int.Parse(jahr) * 100 + i, anzahl == 1 ? jahr : i + "/" + jahr));
			}
			if (cobPeriode.Items.Count > 0)
				cobPeriode.SelectedIndex = cobPeriode.Items.Count - 1;
		}

		/// <summary>Die zuletzt berechnete Meldung (null: noch keine).</summary>
		public UStVoranmeldung Meldung
		{
			get { return aktMeldung; }
		}

		/// <summary>Wählt die Buchungsperiode der Meldung.</summary>
		public int PeriodeID
		{
			get { return cobPeriode.SelectedItem == null ? -1 : ((IntStringPair)cobPeriode.SelectedItem).ID; }
			set
			{
				foreach (IntStringPair p in cobPeriode.Items)
					if (p.ID == value)
						cobPeriode.SelectedItem = p;
			}
		}

		/// <summary>Liest die gespeicherten Meldungen der Steuerart in die Liste (Tag: UStVAID).</summary>
		public void MeldungenLaden()
		{
			lvMeldungen.Items.Clear();
			using (IDataReaderEx r = user.Datenbankverbindung.getResultReaderEx("SELECT UStVAID, Jahr, Periode, dateDatum, fpUStZahllast, bBerichtigt, eTyp FROM ustva WHERE eSteuerart=@eSteuerart ORDER BY Jahr, Periode, UStVAID",
				new Parameter("eSteuerart", steuerart.ID)))
			{
				while (r.Read())
				{
					ListViewItem lvi = new ListViewItem(r.GetInt32("Jahr").ToString());
					lvi.SubItems.Add(r.GetInt32("Periode").ToString());
					lvi.SubItems.Add(Convert.ToString(r.GetZephirDate("dateDatum")));
					lvi.SubItems.Add(r.GetDecimal("fpUStZahllast").ToString("N2"));
					lvi.SubItems.Add(r.GetBoolean("bBerichtigt") ? Sprachtools.Translate("ja") : "");
					lvi.SubItems.Add(Convert.ToString(Abrechnungsintervall.GetByID(r.GetInt32("eTyp"))));
					lvi.Tag = r.GetInt32("UStVAID");
					lvMeldungen.Items.Add(lvi);
				}
			}
		}

		/// <summary>
		/// Berechnet die Meldung der gewählten Periode und zeigt ihre Positionen; eine zuvor berechnete, nicht
		/// gespeicherte Meldung wird verworfen.
		/// </summary>
		public void Berechnen()
		{
			if (!PermSet.New)
				return;
			if (PeriodeID < 0)
				throw new ZephirException(Sprachtools.Translate("Bitte wählen Sie eine Buchungsperiode aus!"));
			if (aktMeldung != null && aktMeldung.IsNew)
				aktMeldung.Reject();
			aktMeldung = null;
			BerichtigungsArt berichtigung = cbBerichtigung.Checked ? BerichtigungsArt.Berichtigung : BerichtigungsArt.Keine;
			if (Intervall == Abrechnungsintervall.Monatliche)
				aktMeldung = new UStVoranmeldung(user, new BuchungPeriode(user, PeriodeID), berichtigung, FiBuParameter.GetFibuParameter(), steuerart, null);
			else if (Intervall == Abrechnungsintervall.Vierteljährliche)
				aktMeldung = new UStVoranmeldung(user, PeriodeID % 100, PeriodeID / 100, berichtigung, FiBuParameter.GetFibuParameter(), steuerart, null);
			else
				aktMeldung = new UStVoranmeldung(user, PeriodeID % 100, PeriodeID / 100, berichtigung, Intervall, FiBuParameter.GetFibuParameter(), steuerart, null);
			PositionenZeigen();
			buSpeichern.Enabled = PermSet.Edit;
		}

		/// <summary>Öffnet eine gespeicherte Meldung (ustva) mit ihren gespeicherten Positionen; eine nicht gespeicherte wird verworfen.</summary>
		public void Öffnen(int UStVAID)
		{
			if (aktMeldung != null && aktMeldung.IsNew)
				aktMeldung.Reject();
			aktMeldung = new UStVoranmeldung(user, UStVAID, FiBuParameter.GetFibuParameter(), null);
			PositionenZeigen();
			buSpeichern.Enabled = false;
		}

		/// <summary>Übermittelt oder druckt die gespeicherte Meldung über das ElsterFormular.</summary>
		public void Elster()
		{
			if (aktMeldung == null || aktMeldung.IsNew)
				throw new ZephirException(Sprachtools.Translate("Bitte speichern Sie die Meldung zuerst."));
			using (PeriodenAbschluss.Elster.ElsterFormular elster = new PeriodenAbschluss.Elster.ElsterFormular(user, aktMeldung, null, null))
				elster.ShowDialog(this);
		}

		private void PositionenZeigen()
		{
			DataTable positionen = new DataTable("Positionen");
			positionen.Columns.Add(Sprachtools.Translate("Kennzahl"), typeof(int));
			positionen.Columns.Add(Sprachtools.Translate("Zeile"), typeof(int));
			positionen.Columns.Add(Sprachtools.Translate("Spalte"), typeof(int));
			positionen.Columns.Add(Sprachtools.Translate("Betrag"), typeof(decimal));
			foreach (UStVoranmeldungpositionen p in aktMeldung.UstVAListPos)
				positionen.Rows.Add(p.Kennzahl, p.UStZeile, p.UStSpalte, p.Betrag);
			dgvPositionen.DataSource = positionen;
			buElster.Enabled = true;
		}

		/// <summary>Speichert die berechnete Meldung mit ihren Positionen.</summary>
		public void Speichern()
		{
			if (aktMeldung == null || !PermSet.Edit)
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
