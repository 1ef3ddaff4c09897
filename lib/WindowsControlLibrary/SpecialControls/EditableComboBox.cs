using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Neuer Eintrag einer EditableComboBox: der eingegebene Text.
	/// </summary>
	public class NeuerEintragEventArgs : EventArgs
	{
		private readonly string name;

		public NeuerEintragEventArgs(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Der Text des neuen Eintrags.
		/// </summary>
		public string Name
		{
			get { return name; }
		}
	}

	public delegate void NeuerEintragEventHandler(object sender, NeuerEintragEventArgs e);

	/// <summary>
	/// Auswahlliste, deren Einträge aus einer Tabelle kommen (SetContent: Tabelle, ID- und
	/// Textspalte). Ein eingegebener Text, den es noch nicht gibt, wird nach Rückfrage in die
	/// Tabelle aufgenommen (oder über das Ereignis NeuerEintrag von der Maske angelegt).
	/// </summary>
	public partial class EditableComboBox : ZephirComboBox, IProtectableControl
	{
		/// <summary>
		/// Ein neuer Text soll aufgenommen werden; ist das Ereignis belegt, legt der Empfänger den
		/// Datensatz an, sonst die Box selbst.
		/// </summary>
		public event NeuerEintragEventHandler NeuerEintrag;

		private sealed class Eintrag
		{
			internal readonly long ID;
			internal readonly string Text;
			// angezeigt: bei ZJsonSupport der Text (JSON) in der Sprache des Benutzers
			private readonly string anzeige;

			internal Eintrag(long id, string text, bool zJson)
			{
				ID = id;
				Text = text ?? "";
				anzeige = zJson ? new DatabaseLibrary.JSON.ZJson(Benutzerverwaltung.User.Current.ISO639_2B, Text).GetString() : Text;
			}

			public override string ToString()
			{
				return anzeige;
			}
		}

		private sealed class Vergleicher : System.Collections.IComparer
		{
			internal bool Ganzzahlig;

			public int Compare(object x, object y)
			{
				string a = x == null ? "" : x.ToString();
				string b = y == null ? "" : y.ToString();
				if (Ganzzahlig)
				{
					long la, lb;
					bool za = long.TryParse(a, NumberStyles.Integer, CultureInfo.CurrentCulture, out la);
					bool zb = long.TryParse(b, NumberStyles.Integer, CultureInfo.CurrentCulture, out lb);
					if (za && zb)
						return la.CompareTo(lb);
					if (za != zb)
						return za ? -1 : 1;
				}
				return string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
			}
		}

		private string titel = "";
		/// <summary>
		/// Die Verbindung, aus der die Einträge kommen.
		/// </summary>
		protected DB_Connection dbConn;
		/// <summary>
		/// Die Einträge sind geladen.
		/// </summary>
		protected bool initialized;
		private string tabelle;
		private string idSpalte;
		private string textSpalte;
		private string zusatz = "";
		private string whereSpalte;
		private string whereWert;
		private bool sortiert;
		private bool sortInteger;
		private bool isReadOnly;
		private bool allowEmpty = true;
		private bool hinzufügenErlauben = true;
		private bool fragenObHinzufügen = true;
		private bool hinzufügenOhneFrage;
		private bool bearbeitenErlauben = true;
		private bool id0Zulässig;
		private long gewünschteID;
		// die Textspalte ist eine Zahl (steuersatz.fpSatz): ein neuer Eintrag geht als Zahl in die Tabelle
		private bool zahlenSpalte;
		private static readonly System.Text.RegularExpressions.Regex serverDatum = new System.Text.RegularExpressions.Regex(@"\b(\d{4}-\d{2}-\d{2})(?: 00:00:00)?\b");

		#region Inhalt

		/// <summary>
		/// Legt die Quelle der Einträge fest und lädt sie: SELECT idSpalte, textSpalte FROM tabelle
		/// [zusatz], zusatz z.B. "order by aText" oder "where Nummer > 0 order by Nummer".
		/// </summary>
		public void SetContent(string titel, DB_Connection db, string tabelle, string idSpalte, string textSpalte)
		{
			SetContent(titel, db, tabelle, idSpalte, textSpalte, "");
		}

		public void SetContent(string titel, DB_Connection db, string tabelle, string idSpalte, string textSpalte, string zusatz)
		{
			this.titel = titel ?? "";
			this.dbConn = db;
			this.tabelle = tabelle;
			this.idSpalte = idSpalte;
			this.textSpalte = textSpalte;
			this.zusatz = zusatz ?? "";
			Laden();
		}

		/// <summary>
		/// Lädt die Einträge von tabelle, die bedingung erfüllen; whereSpalte und whereWert wie WhereSpalte und
		/// WhereWert (ein neuer Eintrag bekommt den Wert in dieser Spalte).
		/// </summary>
		public void Laden(string textSpalte, string idSpalte, string tabelle, string bedingung, string whereSpalte, string whereWert)
		{
			this.whereSpalte = whereSpalte;
			this.whereWert = whereWert;
			SetContent(titel, dbConn ?? (Benutzerverwaltung.User.Current != null ? Benutzerverwaltung.User.Current.Datenbankverbindung : null), tabelle, idSpalte, textSpalte,
				string.IsNullOrEmpty(bedingung) ? "" : "where " + bedingung);
		}

		/// <summary>
		/// Lädt die Einträge, falls das noch nicht geschehen ist (oder Invalid gerufen wurde).
		/// </summary>
		public void EnsureInited()
		{
			if (!initialized)
				FillComboBox();
		}

		/// <summary>
		/// Erklärt die geladenen Einträge für veraltet; sie werden neu gelesen.
		/// </summary>
		public void Invalid()
		{
			initialized = false;
			long id = SelectedID;
			string text = Text;
			FillComboBox();
			if (id != 0)
				SelectedID = id;
			else if (DropDownStyle != ComboBoxStyle.DropDownList)
				Text = text;
		}

		/// <summary>
		/// Liest die Einträge aus der Tabelle neu.
		/// </summary>
		public virtual void FillComboBox()
		{
			Laden();
		}

		/// <summary>
		/// Die Spalte mit dem Schlüssel der Einträge.
		/// </summary>
		protected string AbfrageID
		{
			get { return idSpalte; }
		}

		protected string Tabelle
		{
			get { return tabelle; }
		}

		/// <summary>
		/// Die Spalte mit dem angezeigten Text.
		/// </summary>
		protected string Abfragespalte
		{
			get { return textSpalte; }
		}

		/// <summary>
		/// Der Zusatz der Abfrage (where/order by), wie bei SetContent übergeben.
		/// </summary>
		protected string Where
		{
			get { return zusatz; }
		}

		private void Laden()
		{
			DB_Connection db = dbConn;
			if (db == null || string.IsNullOrEmpty(tabelle))
				return;
			long alt = gewünschteID != 0 ? gewünschteID : AktuelleID();
			List<Eintrag> einträge = new List<Eintrag>();
			List<Parameter> parameter = new List<Parameter>();
			string sql = "SELECT " + idSpalte + ", " + textSpalte + " FROM " + tabelle;
			string rest = zusatz.Trim();
			if (!string.IsNullOrEmpty(whereSpalte) && whereWert != null)
			{
				sql += " WHERE " + whereSpalte + "=@WhereWert";
				parameter.Add(new Parameter("@WhereWert", whereWert));
				if (rest.StartsWith("where ", StringComparison.OrdinalIgnoreCase))
					rest = "AND " + rest.Substring(6);
			}
			if (rest.Length > 0)
				sql += " " + rest;
			using (IDataReaderEx dr = db.getResultReaderEx(sql, parameter.ToArray()))
			{
				zahlenSpalte = dr.GetFieldType(1) == typeof(decimal);
				while (dr.Read())
				{
					// eine ID ist ein Eintrag: Zeilen, die sie wiederholen (die Hauptposition jeder ihrer USt-Positionen), stehen einmal da
					if (einträge.Exists(e => e.ID == dr.GetInt32(idSpalte)))
						continue;
					// ein Datum, das der Server in den Text setzt (CONCAT(dateBeginn,' - ',dateEnde) der Geschäftsjahre), steht da,
					// wie das Programm es sonst zeigt: 01.01.2026 statt 2026-01-01 00:00:00
					einträge.Add(new Eintrag(dr.GetInt32(idSpalte), serverDatum.Replace(dr.GetString(textSpalte) ?? "", m =>
						DateTime.TryParseExact(m.Groups[1].Value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime tag) ? tag.ToShortDateString() : m.Value), ZJsonSupport));
				}
			}
			BeginUpdate();
			try
			{
				Items.Clear();
				if (sortiert)
					einträge.Sort((a, b) => new Vergleicher { Ganzzahlig = sortInteger }.Compare(a, b));
				foreach (Eintrag e in einträge)
					Items.Add(e);
			}
			finally
			{
				EndUpdate();
			}
			initialized = true;
			if (alt != 0 || id0Zulässig)
				Auswählen(alt);
		}

		#endregion

		#region Auswahl

		/// <summary>
		/// Die ID (Schlüssel der Tabelle) des ausgewählten Eintrags; 0: keiner.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public long SelectedID
		{
			get { return AktuelleID(); }
			set
			{
				if (!initialized)
				{
					gewünschteID = value;
					EnsureInited();
				}
				Auswählen(value);
			}
		}

		private long AktuelleID()
		{
			Eintrag e = SelectedItem as Eintrag;
			if (e == null && DropDownStyle != ComboBoxStyle.DropDownList && Text.Length > 0)
				e = Suchen(Text);
			return e != null ? e.ID : 0;
		}

		private void Auswählen(long id)
		{
			gewünschteID = 0;
			if (id == 0 && !id0Zulässig)
			{
				SelectedIndex = -1;
				if (DropDownStyle != ComboBoxStyle.DropDownList)
					Text = "";
				return;
			}
			for (int i = 0; i < Items.Count; i++)
			{
				Eintrag e = Items[i] as Eintrag;
				if (e != null && e.ID == id)
				{
					SelectedIndex = i;
					return;
				}
			}
			if (initialized)
				SelectedIndex = -1;
			else
				gewünschteID = id;
		}

		/// <summary>
		/// Gesetzt: GetSelectedValueDBKey nimmt die geladenen Einträge, wie sie sind (Masken setzen es, während sie
		/// viele Felder füllen); sonst lädt es sie zuvor, falls noch nicht geschehen.
		/// </summary>
		public static bool CacheDataFromDB_GetSelectedValueDBKey { get; set; }

		/// <summary>
		/// Der Schlüssel des ausgewählten Eintrags (wie SelectedID).
		/// </summary>
		public int GetSelectedValueDBKey()
		{
			if (!CacheDataFromDB_GetSelectedValueDBKey)
				EnsureInited();
			return (int)SelectedID;
		}

		public void SetSelectedValueDBKey(int id)
		{
			SelectedID = id;
		}

		public void SetSelectedValueDBKey(long id)
		{
			SelectedID = id;
		}

		private Eintrag Suchen(string text)
		{
			string gesucht = (text ?? "").Trim();
			foreach (object o in Items)
			{
				Eintrag e = o as Eintrag;
				if (e != null && string.Equals(e.ToString().Trim(), gesucht, StringComparison.CurrentCultureIgnoreCase))
					return e;
			}
			return null;
		}

		#endregion

		#region Eigenschaften

		/// <summary>
		/// Der Schutz, wie ihn abgeleitete Boxen mit eigener Darstellung führen.
		/// </summary>
		protected bool isProtected;

		/// <summary>
		/// Geschützt: keine Auswahl und keine Eingabe. Abgeleitete Boxen können die Darstellung
		/// selbst übernehmen (override).
		/// </summary>
		[DefaultValue(false)]
		public new virtual bool Protected
		{
			get { return base.Protected; }
			set
			{
				isProtected = value;
				base.Protected = value;
			}
		}

		/// <summary>
		/// Einträge alphabetisch (SortInteger: numerisch) sortieren.
		/// </summary>
		public new bool Sorted
		{
			get { return sortiert; }
			set
			{
				sortiert = value;
				if (initialized)
					FillComboBox();
			}
		}

		[DefaultValue(false)]
		public bool SortInteger
		{
			get { return sortInteger; }
			set { sortInteger = value; }
		}

		/// <summary>
		/// Nur auswählen, keine neuen Texte eingeben.
		/// </summary>
		[DefaultValue(false)]
		public bool IsReadOnly
		{
			get { return isReadOnly; }
			set { isReadOnly = value; }
		}

		/// <summary>
		/// false: bei der Prüfung muss ein Eintrag ausgewählt sein.
		/// </summary>
		[DefaultValue(true)]
		public bool AllowEmpty
		{
			get { return allowEmpty; }
			set { allowEmpty = value; }
		}

		[DefaultValue(true)]
		public bool HinzufügenErlauben
		{
			get { return hinzufügenErlauben; }
			set { hinzufügenErlauben = value; }
		}

		/// <summary>
		/// Vor dem Aufnehmen eines neuen Texts nachfragen.
		/// </summary>
		[DefaultValue(true)]
		public bool FragenObHinzufügen
		{
			get { return fragenObHinzufügen; }
			set { fragenObHinzufügen = value; }
		}

		/// <summary>
		/// Neue Texte ohne Rückfrage aufnehmen.
		/// </summary>
		[DefaultValue(false)]
		public bool HinzufügenOhneFrage
		{
			get { return hinzufügenOhneFrage; }
			set { hinzufügenOhneFrage = value; }
		}

		[DefaultValue(true)]
		public bool BearbeitenErlauben
		{
			get { return bearbeitenErlauben; }
			set { bearbeitenErlauben = value; }
		}

		/// <summary>
		/// Ob die ID 0 ein gültiger Eintrag ist (sonst bedeutet 0 "keine Auswahl").
		/// </summary>
		[DefaultValue(false)]
		public bool ID0_zulässig
		{
			get { return id0Zulässig; }
			set { id0Zulässig = value; }
		}

		/// <summary>
		/// Spalte, nach der die Einträge gefiltert werden (mit WhereWert); ein neuer Eintrag bekommt
		/// den Wert in dieser Spalte.
		/// </summary>
		[DefaultValue(null)]
		public string WhereSpalte
		{
			get { return whereSpalte; }
			set
			{
				whereSpalte = value;
				if (initialized)
					FillComboBox();
			}
		}

		[DefaultValue(null)]
		public string WhereWert
		{
			get { return whereWert; }
			set
			{
				whereWert = value;
				if (initialized)
					FillComboBox();
			}
		}

		/// <summary>
		/// Die Texte der Einträge sind mehrsprachig (JSON) gespeichert.
		/// </summary>
		[DefaultValue(false)]
		public bool ZJsonSupport { get; set; }

		/// <summary>
		/// Der Kontenrahmen für Kolumbien ist eingestellt (Einträge mit Codes).
		/// </summary>
		[DefaultValue(false)]
		public bool SKRKolumbienEingestellt { get; set; }

		#endregion

		#region Neue Einträge

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (isReadOnly && !char.IsControl(e.KeyChar))
				e.Handled = true;
			base.OnKeyPress(e);
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			if (!NeuenTextÜbernehmen())
				e.Cancel = true;
			base.OnValidating(e);
		}

		/// <summary>
		/// Steht ein Text im Feld, den es noch nicht gibt, wird er (nach Rückfrage) aufgenommen.
		/// Liefert false, wenn die Eingabe so nicht gültig ist.
		/// </summary>
		private bool NeuenTextÜbernehmen()
		{
			if (DropDownStyle == ComboBoxStyle.DropDownList || isReadOnly || Protected)
				return true;
			string text = Text.Trim();
			if (text.Length == 0)
				return allowEmpty;
			Eintrag vorhanden = Suchen(text);
			if (vorhanden != null)
			{
				if (SelectedItem != vorhanden)
					SelectedItem = vorhanden;
				return true;
			}
			if (!hinzufügenErlauben || dbConn == null)
				return true;
			if (fragenObHinzufügen && !hinzufügenOhneFrage)
			{
				string frage = Sprachtools.Translate("'{0}' ist in {1} noch nicht vorhanden. Soll der Eintrag aufgenommen werden?", text, titel);
				if (MessageBox.Show(FindForm(), frage, Sprachtools.S_Hinweis, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					return true;
			}
			try
			{
				if (!AddText(text))
					return true;
			}
			catch (ZephirException ex)
			{
				MessageBox.Show(FindForm(), Sprachtools.Translate("'{0}' kann nicht aufgenommen werden.", text) + "\n" + ex.Message, Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return true;
			}
			object neu = Suchen(text);
			if (neu == null)
				foreach (object o in Items)
					if (string.Equals(o.ToString(), text, StringComparison.CurrentCultureIgnoreCase))
						neu = o;
			if (neu != null)
				SelectedItem = neu;
			return true;
		}

		/// <summary>
		/// Nimmt einen neuen Text auf (über NeuerEintrag oder selbst in die Tabelle) und lädt die
		/// Einträge neu; liefert, ob er aufgenommen wurde.
		/// </summary>
		public virtual bool AddText(string text)
		{
			if (NeuerEintrag != null)
				NeuerEintrag(this, new NeuerEintragEventArgs(text));
			else
				Einfügen(text);
			FillComboBox();
			return true;
		}

		/// <summary>
		/// Lässt den ausgewählten Eintrag umbenennen (F2, wenn BearbeitenErlauben).
		/// </summary>
		public virtual void ShowEditDialog()
		{
			Eintrag e = SelectedItem as Eintrag;
			if (e == null || dbConn == null)
				return;
			using (Form dialog = new Form())
			using (TextBox tbText = new TextBox())
			using (Button buOk = new Button())
			using (Button buAbbrechen = new Button())
			{
				dialog.Text = titel;
				dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.MinimizeBox = false;
				dialog.MaximizeBox = false;
				dialog.ShowInTaskbar = false;
				dialog.ClientSize = new System.Drawing.Size(300, 64);
				tbText.SetBounds(8, 8, 284, 20);
				tbText.Text = e.Text;
				if (MaxLength > 0)
					tbText.MaxLength = MaxLength;
				buOk.Text = Sprachtools.Translate("OK");
				buOk.DialogResult = DialogResult.OK;
				buOk.SetBounds(136, 36, 75, 23);
				buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
				buAbbrechen.DialogResult = DialogResult.Cancel;
				buAbbrechen.SetBounds(217, 36, 75, 23);
				dialog.Controls.AddRange(new Control[] { tbText, buOk, buAbbrechen });
				dialog.AcceptButton = buOk;
				dialog.CancelButton = buAbbrechen;
				if (dialog.ShowDialog(FindForm()) != DialogResult.OK || tbText.Text.Trim().Length == 0)
					return;
				dbConn.nonquery("UPDATE " + tabelle + " SET " + textSpalte + "=@Text WHERE " + idSpalte + "=@ID",
					new Parameter[] { new Parameter("@Text", tbText.Text.Trim()), new Parameter("@ID", e.ID) });
			}
			long id = e.ID;
			FillComboBox();
			SelectedID = id;
		}

		/// <summary>
		/// Die Einträge der Liste (ID, Text), für den Bearbeitungsdialog (ComboContentEdit).
		/// </summary>
		internal List<KeyValuePair<long, string>> Einträge()
		{
			EnsureInited();
			List<KeyValuePair<long, string>> liste = new List<KeyValuePair<long, string>>();
			foreach (object o in Items)
			{
				Eintrag e = o as Eintrag;
				if (e != null)
					liste.Add(new KeyValuePair<long, string>(e.ID, e.Text));
			}
			return liste;
		}

		/// <summary>
		/// Löscht den Eintrag "id" aus der Tabelle der Liste (für ComboContentEdit).
		/// </summary>
		internal void EintragLöschen(long id)
		{
			if (dbConn == null || string.IsNullOrEmpty(tabelle))
				return;
			dbConn.nonquery("DELETE FROM " + tabelle + " WHERE " + idSpalte + "=@ID", new Parameter[] { new Parameter("@ID", id) });
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F2 && e.Modifiers == Keys.None && bearbeitenErlauben && !Protected && !isReadOnly)
			{
				ShowEditDialog();
				e.Handled = true;
				return;
			}
			base.OnKeyDown(e);
		}

		private void Einfügen(string text)
		{
			List<Parameter> parameter = new List<Parameter>();
			// die Tabellen der Listen zählen ihre ID nicht selbst hoch (kein AUTO_INCREMENT): die nächste freie
			int id = dbConn.NextAvailableID(tabelle, idSpalte);
			parameter.Add(new Parameter("@ID", id));
			// eine Zahl, wie der Benutzer sie schreibt ("0,966"), geht als Zahl in eine Zahlenspalte (als Text nahm der Server 0)
			decimal zahl;
			parameter.Add(new Parameter("@Text", zahlenSpalte && decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out zahl) ? zahl : text));
			string spalten = idSpalte + ", " + textSpalte;
			string werte = "@ID, @Text";
			if (!string.IsNullOrEmpty(whereSpalte) && whereWert != null)
			{
				spalten += ", " + whereSpalte;
				werte += ", @WhereWert";
				parameter.Add(new Parameter("@WhereWert", whereWert));
			}
			dbConn.nonquery("INSERT INTO " + tabelle + " (" + spalten + ") VALUES (" + werte + ")", parameter.ToArray());
			// gewählt, sobald die Liste neu geladen ist, auch wo sie ihn anders schreibt (10,70 als 10,7)
			gewünschteID = id;
		}

		#endregion
	}
}
