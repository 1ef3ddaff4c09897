using System;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using FiBuModul.AuswertungsAufbau.Umsatzsteuer;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace FiBuModul.AuswertungsAufbau.Quellensteuer
{
	/// <summary>
	/// Der Auswertungsaufbau der Quellensteuer: die Positionen (Kennzahl, Zeile, Spalte, Oberposition, Bezeichnung)
	/// eines Jahres und die ihnen zugeordneten Sachkonten, deren Buchungen die Meldung je Position summiert.
	/// GwSt = false: QSt Gewinn und MwSt (UStPosition vom Typ Quellensteuer, ustpositionen/qstkontozuordnung);
	/// GwSt = true: QSt GwSt je Ort (QStPosition, qstpositionen/qstgwstkontozuordnung).
	/// Neu legt mit dem Recht New an, Speichern, Zuordnen und Entfernen ändern mit Edit, Löschen löscht mit Delete; ohne
	/// das Recht sind die Knöpfe grau.
	/// </summary>
	public class QStAufbauFormular : ZephirBaseForm
	{
		private readonly bool gwSt;
		private ComboBox cobOrt;
		private NumericUpDown nudJahr;
		private ListView lvPositionen;
		private NumericUpDown tbKZ;
		private NumericUpDown tbZeile;
		private NumericUpDown tbSpalte;
		private TextBox tbOberposition;
		private TextBox tbBezeichnung;
		private Button buNeu;
		private Button buSpeichern;
		private Button buLöschen;
		private ListView lvKonten;
		private NumericUpDown tbKontoNr;
		private Button buKontoZuordnen;
		private Button buKontoEntfernen;
		private UStPosition ustPosition;
		private QStPosition qstPosition;

		public QStAufbauFormular(User User, bool GwSt)
			: base(User, CallaTia.LizenzTyp.Quellensteuer, "27")
		{
			gwSt = GwSt;
			this.Text = GwSt ? Sprachtools.Translate("Quellensteueraufbau GwSt") : Sprachtools.Translate("Quellensteueraufbau Gewinn und MwSt");
			cobOrt = new ComboBox { Name = "cobOrt", DropDownStyle = ComboBoxStyle.DropDownList, Left = 8, Top = 8, Width = 160, Visible = GwSt };
			nudJahr = new ZephirNumericUpDown { Name = "nudJahr", Minimum = 0, Maximum = 9999, Value = FiBuParameter.GetFibuParameter().DateBeginnJahr.Year, Left = 176, Top = 8, Width = 60 };
			buNeu = new Button { Name = "buNeu", Text = Sprachtools.Translate("Neu"), Left = 244, Top = 6, Width = 80 };
			buSpeichern = new Button { Name = "buSpeichern", Text = Sprachtools.Translate("Speichern"), Left = 330, Top = 6, Width = 80 };
			buLöschen = new Button { Name = "buLöschen", Text = Sprachtools.Translate("Löschen"), Left = 416, Top = 6, Width = 80 };
			Panel kopf = new Panel { Dock = DockStyle.Top, Height = 36 };
			kopf.Controls.AddRange(new Control[] { cobOrt, nudJahr, buNeu, buSpeichern, buLöschen });

			lvPositionen = new ListView { Name = "lvPositionen", View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, Dock = DockStyle.Left, Width = 380 };
			lvPositionen.Columns.Add(Sprachtools.Translate("KZ"), 50);
			lvPositionen.Columns.Add(Sprachtools.Translate("Zeile"), 45);
			lvPositionen.Columns.Add(Sprachtools.Translate("Spalte"), 45);
			lvPositionen.Columns.Add(Sprachtools.Translate("Oberposition"), 110);
			lvPositionen.Columns.Add(Sprachtools.Translate("Bezeichnung"), 120);

			Panel maske = new Panel { Dock = DockStyle.Fill };
			tbKZ = Zahl(maske, "tbKZ", "Kennzahl", 8);
			tbZeile = Zahl(maske, "tbZeile", "Zeile", 34);
			tbSpalte = Zahl(maske, "tbSpalte", "Spalte", 60);
			tbOberposition = Textfeld(maske, "tbOberposition", "Oberposition", 86);
			tbBezeichnung = Textfeld(maske, "tbBezeichnung", "Bezeichnung", 112);
			lvKonten = new ListView { Name = "lvKonten", View = View.Details, FullRowSelect = true, HideSelection = false, Left = 8, Top = 170, Width = 300, Height = 200 };
			lvKonten.Columns.Add(Sprachtools.Translate("Konto"), 80);
			lvKonten.Columns.Add(Sprachtools.Translate("Bezeichnung"), 200);
			tbKontoNr = new ZephirNumericUpDown { Name = "tbKontoNr", Minimum = 0, Maximum = 999999999, Left = 8, Top = 140, Width = 100 };
			buKontoZuordnen = new Button { Name = "buKontoZuordnen", Text = Sprachtools.Translate("Zuordnen"), Left = 116, Top = 138, Width = 90 };
			buKontoEntfernen = new Button { Name = "buKontoEntfernen", Text = Sprachtools.Translate("Entfernen"), Left = 212, Top = 138, Width = 90 };
			maske.Controls.AddRange(new Control[] { lvKonten, tbKontoNr, buKontoZuordnen, buKontoEntfernen });

			this.Controls.Add(maske);
			this.Controls.Add(lvPositionen);
			this.Controls.Add(kopf);
			this.ClientSize = new System.Drawing.Size(720, 480);

			if (GwSt)
			{
				using (IDataReaderEx r = User.Datenbankverbindung.getResultReaderEx("SELECT OrtID, aOrt FROM ort ORDER BY aOrt"))
				{
					while (r.Read())
						cobOrt.Items.Add(new IntStringPair(r.GetInt32("OrtID"), r.GetString("aOrt")));
				}
				if (cobOrt.Items.Count > 0)
					cobOrt.SelectedIndex = 0;
				cobOrt.SelectedIndexChanged += delegate { Ausführen(PositionenLaden); };
			}
			nudJahr.ValueChanged += delegate { Ausführen(PositionenLaden); };
			lvPositionen.SelectedIndexChanged += delegate
			{
				if (lvPositionen.SelectedItems.Count > 0)
					Ausführen(() => PositionAuswählen((int)lvPositionen.SelectedItems[0].Tag));
			};
			buNeu.Click += delegate { Ausführen(PositionNeu); };
			buSpeichern.Click += delegate { Ausführen(PositionSpeichern); };
			buLöschen.Click += delegate { Ausführen(PositionLöschen); };
			buNeu.Enabled = PermSet.New;
			buSpeichern.Enabled = buKontoZuordnen.Enabled = buKontoEntfernen.Enabled = PermSet.Edit;
			buLöschen.Enabled = PermSet.Delete;
			buKontoZuordnen.Click += delegate { Ausführen(() => KontoZuordnen((int)tbKontoNr.Value)); };
			buKontoEntfernen.Click += delegate
			{
				if (lvKonten.SelectedItems.Count > 0)
					Ausführen(() => KontoEntfernen((int)lvKonten.SelectedItems[0].Tag));
			};
			PositionenLaden();
		}

		#region Eigenschaften

		/// <summary>ID der gewählten Position (UStID bzw. QStID; -1: keine).</summary>
		public int PositionID
		{
			get
			{
				if (gwSt)
					return qstPosition == null ? -1 : qstPosition.ID;
				return ustPosition == null ? -1 : ustPosition.ID;
			}
		}

		/// <summary>Der gewählte Ort (nur GwSt; -1: keiner).</summary>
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

		public int Jahr
		{
			get { return (int)nudJahr.Value; }
			set { nudJahr.Value = value; }
		}

		private SachKontoRahmen SKR
		{
			get { return FiBuParameter.GetFibuParameter().SKR; }
		}

		#endregion

		#region Methoden

		/// <summary>Liest die Positionen des Jahres (GwSt: des Ortes) in die Liste (Tag: ID der Position).</summary>
		public void PositionenLaden()
		{
			lvPositionen.Items.Clear();
			if (gwSt && OrtID < 0)
				return;
			string sql = gwSt
				? "SELECT QStID AS ID, Kennzahl, QStZeile AS Zeile, QStSpalte AS Spalte, aBezeichnung, aDetailliert FROM qstpositionen"
				  + " WHERE Jahr = @Jahr AND eSKR = @eSKR AND OrtID = @OrtID AND Options BETWEEN -1 AND 0 ORDER BY QStZeile, QStSpalte, QStID"
				: "SELECT UStID AS ID, Kennzahl, UStZeile AS Zeile, UStSpalte AS Spalte, aBezeichnung, aDetailliert FROM ustpositionen"
				  + " WHERE eTyp = @eTyp AND Jahr = @Jahr AND eSKR = @eSKR AND Options BETWEEN -1 AND 0 ORDER BY UStZeile, UStSpalte, UStID";
			using (IDataReaderEx r = dbConn.getResultReaderEx(sql, new Parameter("eTyp", (int)PositionsTyp.Quellensteuer), new Parameter("Jahr", Jahr),
				new Parameter("eSKR", SKR.ID), new Parameter("OrtID", OrtID)))
			{
				while (r.Read())
				{
					ListViewItem lvi = new ListViewItem(r.GetNullsafeInt("Kennzahl").ToString());
					lvi.SubItems.Add(r.GetNullsafeInt("Zeile").ToString());
					lvi.SubItems.Add(r.GetNullsafeInt("Spalte").ToString());
					lvi.SubItems.Add(r.GetNullsafeString("aBezeichnung"));
					lvi.SubItems.Add(new ZJson(User.Current.ISO639_2B, r.GetNullsafeString("aDetailliert")).GetString());
					lvi.Tag = r.GetInt32("ID");
					lvPositionen.Items.Add(lvi);
				}
			}
		}

		/// <summary>Lädt die Position mit der ID in die Maske.</summary>
		public void PositionAuswählen(int ID)
		{
			if (gwSt)
			{
				qstPosition = new QStPosition(user, ID);
				tbKZ.Value = qstPosition.Kennzahl;
				tbZeile.Value = qstPosition.Zeile;
				tbSpalte.Value = qstPosition.Spalte;
				tbOberposition.Text = qstPosition.Bezeichnung;
				tbBezeichnung.Text = qstPosition.Detailliert;
			}
			else
			{
				ustPosition = new UStPosition(user, ID);
				tbKZ.Value = ustPosition.Kennzahl;
				tbZeile.Value = ustPosition.Zeile;
				tbSpalte.Value = ustPosition.Spalte;
				tbOberposition.Text = ustPosition.Bezeichnung;
				tbBezeichnung.Text = ustPosition.Detailliert;
			}
			KontenLaden();
		}

		/// <summary>
		/// Legt eine neue Position des Jahres (GwSt: des Ortes) an; die Zeile steht gleich in der Tabelle und wird
		/// beim Verwerfen (Schließen ohne Speichern) wieder gelöscht.
		/// </summary>
		public void PositionNeu()
		{
			if (!PermSet.New)
				return;
			PositionVerwerfen();
			if (gwSt)
			{
				if (OrtID < 0)
					throw new ZephirException(Sprachtools.Translate("Bitte wählen Sie einen Ort aus!"));
				qstPosition = new QStPosition(user, Jahr, SKR, OrtID);
			}
			else
				ustPosition = new UStPosition(user, PositionsTyp.Quellensteuer, Jahr, SKR);
			tbKZ.Value = 0;
			tbZeile.Value = 0;
			tbSpalte.Value = 0;
			tbOberposition.Text = "";
			tbBezeichnung.Text = "";
			lvKonten.Items.Clear();
		}

		/// <summary>
		/// Speichert die Maske in die gewählte Position. Die Oberposition bekommt die Nummer, die ihre Bezeichnung im
		/// Aufbau schon hat, sonst die nächste freie.
		/// </summary>
		public void PositionSpeichern()
		{
			if (PositionID < 0 || !PermSet.Edit)
				return;
			if (string.IsNullOrEmpty(tbOberposition.Text))
				throw new ZephirException(Sprachtools.Translate("Die Oberposition darf nicht leer sein."));
			int nummer = OberpositionNummer(tbOberposition.Text);
			if (gwSt)
			{
				qstPosition.Kennzahl = (int)tbKZ.Value;
				qstPosition.Zeile = (int)tbZeile.Value;
				qstPosition.Spalte = (int)tbSpalte.Value;
				qstPosition.Bezeichnung = tbOberposition.Text;
				qstPosition.Detailliert = tbBezeichnung.Text;
				qstPosition.QstPosition = nummer;
				qstPosition.OrtID = OrtID;
				qstPosition.Save();
			}
			else
			{
				ustPosition.Kennzahl = (int)tbKZ.Value;
				ustPosition.Zeile = (int)tbZeile.Value;
				ustPosition.Spalte = (int)tbSpalte.Value;
				ustPosition.Bezeichnung = tbOberposition.Text;
				ustPosition.Detailliert = tbBezeichnung.Text;
				ustPosition.UstPosition = nummer;
				ustPosition.Jahr = Jahr;
				ustPosition.Save();
			}
			int id = PositionID;
			PositionenLaden();
			foreach (ListViewItem lvi in lvPositionen.Items)
				lvi.Selected = (int)lvi.Tag == id;
		}

		/// <summary>Löscht die gewählte Position.</summary>
		public void PositionLöschen()
		{
			if (PositionID < 0 || !PermSet.Delete)
				return;
			if (gwSt)
			{
				qstPosition.Delete();
				qstPosition = null;
			}
			else
			{
				ustPosition.Delete();
				ustPosition = null;
			}
			lvKonten.Items.Clear();
			PositionenLaden();
		}

		/// <summary>Ordnet das Sachkonto mit der Nummer der gewählten Position zu.</summary>
		public void KontoZuordnen(int KontoNr)
		{
			if (!PermSet.Edit)
				return;
			if (PositionID < 0)
				throw new ZephirException(Sprachtools.Translate("Bitte wählen Sie eine Position aus!"));
			SachKonto sk = SachKonto.SachKontoLaden(KontoNr);
			if (gwSt)
				qstPosition.Save(qstPosition.ID, sk.ID);
			else
				ustPosition.Save(ustPosition.ID, sk.ID);
			KontenLaden();
		}

		/// <summary>Entfernt die Zuordnung des Sachkontos (ID) von der gewählten Position.</summary>
		public void KontoEntfernen(int SachKontoID)
		{
			if (PositionID < 0 || !PermSet.Edit)
				return;
			if (gwSt)
				qstPosition.delete(qstPosition.ID, SachKontoID);
			else
				ustPosition.delete(ustPosition.ID, SachKontoID);
			KontenLaden();
		}

		/// <summary>Liest die der gewählten Position zugeordneten Sachkonten in die Liste (Tag: SachKontoID).</summary>
		private void KontenLaden()
		{
			lvKonten.Items.Clear();
			if (PositionID < 0)
				return;
			string sql = gwSt
				? "SELECT s.SachKontoID, s.Nummer, s.aBezeichnung FROM qstgwstkontozuordnung z JOIN sachkonto s ON s.SachKontoID = z.SkID WHERE z.QStID = @ID ORDER BY s.Nummer"
				: "SELECT s.SachKontoID, s.Nummer, s.aBezeichnung FROM qstkontozuordnung z JOIN sachkonto s ON s.SachKontoID = z.SkID WHERE z.UStID = @ID ORDER BY s.Nummer";
			using (IDataReaderEx r = dbConn.getResultReaderEx(sql, new Parameter("ID", PositionID)))
			{
				while (r.Read())
				{
					ListViewItem lvi = new ListViewItem(r.GetNullsafeInt("Nummer").ToString());
					lvi.SubItems.Add(r.GetNullsafeString("aBezeichnung"));
					lvi.Tag = r.GetInt32("SachKontoID");
					lvKonten.Items.Add(lvi);
				}
			}
		}

		/// <summary>
		/// Die Nummer der Oberposition mit der Bezeichnung im Aufbau des Jahres (GwSt: des Ortes); eine neue
		/// Bezeichnung bekommt die höchste Nummer + 1.
		/// </summary>
		private int OberpositionNummer(string Bezeichnung)
		{
			string tabelle = gwSt ? "qstpositionen" : "ustpositionen";
			string spalte = gwSt ? "QstPosition" : "UstPosition";
			string id = gwSt ? "QStID" : "UStID";
			string filter = gwSt ? " AND OrtID = @OrtID" : " AND eTyp = @eTyp";
			Parameter[] parameter = { new Parameter("eTyp", (int)PositionsTyp.Quellensteuer), new Parameter("Jahr", Jahr), new Parameter("eSKR", SKR.ID),
				new Parameter("OrtID", OrtID), new Parameter("ID", PositionID), new Parameter("Bezeichnung", Bezeichnung) };
			object vorhanden = dbConn.getScalar("SELECT CAST(" + spalte + " AS SIGNED) FROM " + tabelle + " WHERE Jahr = @Jahr AND eSKR = @eSKR" + filter
				+ " AND " + id + " <> @ID AND aBezeichnung = @Bezeichnung LIMIT 1", parameter);
			if (vorhanden != null && vorhanden != DBNull.Value)
				return Convert.ToInt32(vorhanden);
			return Convert.ToInt32(dbConn.getScalar("SELECT IFNULL(MAX(CAST(" + spalte + " AS SIGNED)), 0) + 1 FROM " + tabelle + " WHERE Jahr = @Jahr AND eSKR = @eSKR" + filter
				+ " AND " + id + " <> @ID", parameter));
		}

		/// <summary>Eine neue, nie gespeicherte Position wird wieder gelöscht.</summary>
		private void PositionVerwerfen()
		{
			if (ustPosition != null && ustPosition.IsNew)
				ustPosition.Reject();
			if (qstPosition != null && qstPosition.IsNew)
				qstPosition.Reject();
			ustPosition = null;
			qstPosition = null;
		}

		private NumericUpDown Zahl(Panel Maske, string Name, string Beschriftung, int Top)
		{
			Maske.Controls.Add(new Label { Text = Sprachtools.Translate(Beschriftung), Left = 8, Top = Top + 3, Width = 90 });
			NumericUpDown feld = new ZephirNumericUpDown { Name = Name, Minimum = 0, Maximum = 999999, Left = 100, Top = Top, Width = 80 };
			Maske.Controls.Add(feld);
			return feld;
		}

		private TextBox Textfeld(Panel Maske, string Name, string Beschriftung, int Top)
		{
			Maske.Controls.Add(new Label { Text = Sprachtools.Translate(Beschriftung), Left = 8, Top = Top + 3, Width = 90 });
			TextBox feld = new TextBox { Name = Name, Left = 100, Top = Top, Width = 200 };
			Maske.Controls.Add(feld);
			return feld;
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

		/// <summary>Die Maske hat keinen Editiermodus: die Basis, die ihn beim Laden auf die Zahlfelder anwendet, schützt sie nicht.</summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Schützen(this, false);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			PositionVerwerfen();
			base.OnFormClosed(e);
		}

		#endregion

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
