using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.SpecialControls.Einheiten
{
	/// <summary>
	/// Eingabe eines Werts mit Einheit: Zahlenfeld und Auswahl der Einheit (Einheiten einer
	/// Kategorie oder eine vorgegebene Liste), auf Wunsch mit Rechen-Knopf. Beim Wechsel der
	/// Einheit wird der Wert umgerechnet, wenn EinheitenUmrechnen gesetzt ist.
	/// </summary>
	public class EinheitenControl : UserControl, IProtectableControl, IContentchangeableControl, IValidatableControl
	{
		public delegate void tbWertLeaveEvent();

		/// <summary>
		/// Das Zahlenfeld wurde verlassen.
		/// </summary>
		public event tbWertLeaveEvent tbWertleave;

		/// <summary>
		/// Wert oder Einheit wurden geändert.
		/// </summary>
		public event EventHandler ContentChanged;

		private readonly DecimalTextBox tbWert;
		private readonly ComboBox cobEinheit;
		private readonly Button buBerechnen;
		private readonly ErrorProvider errorProvider;

		private IList einheitenListe;
		private EinheitKategorie einheitKategorie;
		private Einheit letzteEinheit;
		private int maxNachkommaStellen = 2;
		private bool textboxProtected;
		private bool comboboxProtected;
		private bool showBerechnenButton = true;
		private bool showCombobox = true;
		private bool einheitenUmrechnen = true;
		private bool intern;
		private WertEinheit maxWertEinheit;

		public EinheitenControl()
		{
			tbWert = new DecimalTextBox();
			cobEinheit = new ComboBox();
			buBerechnen = new Button();
			errorProvider = new ErrorProvider();
			errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;

			SuspendLayout();
			tbWert.Name = "tbWert";
			tbWert.Format = NachkommaFormat(maxNachkommaStellen);
			tbWert.TabIndex = 0;
			tbWert.TextChanged += tbWert_TextChanged;
			tbWert.Leave += tbWert_Leave;

			cobEinheit.Name = "cobEinheit";
			cobEinheit.DropDownStyle = ComboBoxStyle.DropDownList;
			cobEinheit.TabIndex = 1;
			cobEinheit.SelectedIndexChanged += cobEinheit_SelectedIndexChanged;

			buBerechnen.Name = "buBerechnen";
			buBerechnen.Text = "=";
			buBerechnen.TabIndex = 2;
			buBerechnen.TabStop = false;
			buBerechnen.Click += buBerechnen_Click;

			Controls.Add(tbWert);
			Controls.Add(cobEinheit);
			Controls.Add(buBerechnen);
			Size = new Size(180, 21);
			ResumeLayout(false);
			Anordnen();
		}

		#region Wert und Einheit

		/// <summary>
		/// Wert und ausgewählte Einheit. Setzen mit null leert das Zahlenfeld und behält die Einheit;
		/// eine Einheit einer anderen Kategorie füllt die Auswahl mit den Einheiten dieser Kategorie.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WertEinheit WertEinheit
		{
			get { return new WertEinheit(tbWert.Value, Einheit); }
			set
			{
				intern = true;
				try
				{
					if (value == null)
					{
						tbWert.Text = "";
						return;
					}
					if (value.AktEinheit != null)
						EinheitAuswählen(value.AktEinheit);
					tbWert.Value = value.Wert;
				}
				finally
				{
					intern = false;
				}
			}
		}

		/// <summary>
		/// Der Zahlenwert in der ausgewählten Einheit.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public decimal Wert
		{
			get { return tbWert.Value; }
			set
			{
				intern = true;
				try
				{
					tbWert.Value = value;
				}
				finally
				{
					intern = false;
				}
			}
		}

		/// <summary>
		/// Die ausgewählte Einheit.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Einheit Einheit
		{
			get { return cobEinheit.SelectedItem as Einheit ?? letzteEinheit; }
			set
			{
				intern = true;
				try
				{
					if (value != null)
						EinheitAuswählen(value);
				}
				finally
				{
					intern = false;
				}
			}
		}

		/// <summary>
		/// Der Wert, wie er gerade im Feld steht, ohne Prüfung.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public decimal ValueWithoutValidating
		{
			get { return tbWert.Value; }
		}

		/// <summary>
		/// Die gerade ausgewählte Einheit, ohne Prüfung.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Einheit EinheitWithoutValidating
		{
			get { return Einheit; }
		}

		/// <summary>
		/// Die Kategorie, deren Einheiten zur Auswahl stehen; Setzen wählt deren Standardeinheit.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public EinheitKategorie EinheitKategorie
		{
			get
			{
				Einheit e = Einheit;
				if (e != null)
					return e.Kategorie;
				return einheitKategorie;
			}
			set
			{
				einheitKategorie = value;
				if (value == null)
					return;
				intern = true;
				try
				{
					AuswahlFüllen(value);
					Einheit standard = EinheitenTabelle.GetStandardEinheit(value);
					if (standard != null)
						cobEinheit.SelectedItem = standard;
					else if (cobEinheit.Items.Count > 0)
						cobEinheit.SelectedIndex = 0;
					letzteEinheit = cobEinheit.SelectedItem as Einheit;
				}
				finally
				{
					intern = false;
				}
			}
		}

		/// <summary>
		/// Eine feste Liste von Einheiten für die Auswahl; null: die Einheiten der Kategorie.
		/// </summary>
		[DefaultValue(null)]
		public IList EinheitenListe
		{
			get { return einheitenListe; }
			set
			{
				einheitenListe = value;
				if (value == null)
					return;
				Einheit alt = Einheit;
				intern = true;
				try
				{
					cobEinheit.Items.Clear();
					foreach (object o in value)
					{
						Einheit e = o as Einheit;
						if (e != null)
							cobEinheit.Items.Add(e);
					}
					if (alt != null && cobEinheit.Items.Contains(alt))
						cobEinheit.SelectedItem = alt;
					else if (cobEinheit.Items.Count > 0)
						cobEinheit.SelectedIndex = 0;
					letzteEinheit = cobEinheit.SelectedItem as Einheit;
				}
				finally
				{
					intern = false;
				}
			}
		}

		private void AuswahlFüllen(EinheitKategorie kategorie)
		{
			if (einheitenListe != null)
				return;
			cobEinheit.Items.Clear();
			foreach (Einheit e in EinheitenTabelle.GetEinheitenByKategorie(kategorie))
				if (!e.Gesperrt)
					cobEinheit.Items.Add(e);
		}

		private void EinheitAuswählen(Einheit einheit)
		{
			if (!cobEinheit.Items.Contains(einheit))
			{
				if (einheitenListe == null)
				{
					einheitKategorie = einheit.Kategorie;
					AuswahlFüllen(einheit.Kategorie);
				}
				if (!cobEinheit.Items.Contains(einheit))
					cobEinheit.Items.Add(einheit);
			}
			cobEinheit.SelectedItem = einheit;
			letzteEinheit = einheit;
		}

		#endregion

		#region Grenzen und Format

		/// <summary>
		/// Höchstzahl der Nachkommastellen des Werts.
		/// </summary>
		[DefaultValue(2)]
		public int MaxNachkommaStellen
		{
			get { return maxNachkommaStellen; }
			set
			{
				maxNachkommaStellen = Math.Max(0, value);
				tbWert.Format = NachkommaFormat(maxNachkommaStellen);
			}
		}

		private static string NachkommaFormat(int stellen)
		{
			return stellen <= 0 ? "#,##0" : "#,##0." + new string('#', stellen);
		}

		public decimal MinValue
		{
			get { return tbWert.MinValue; }
			set { tbWert.MinValue = value; }
		}

		public decimal MaxValue
		{
			get { return tbWert.MaxValue; }
			set { tbWert.MaxValue = value; }
		}

		/// <summary>
		/// Obergrenze als Wert mit Einheit; die Prüfung rechnet den Wert in deren Einheit um.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WertEinheit MaxWertEinheit
		{
			get { return maxWertEinheit; }
			set { maxWertEinheit = value; }
		}

		[DefaultValue(typeof(int), "0")]
		public int MaxLength
		{
			get { return tbWert.MaxLength == 32767 ? 0 : tbWert.MaxLength; }
			set { tbWert.MaxLength = value <= 0 ? 32767 : value; }
		}

		/// <summary>
		/// Die ID des Ausschussgrunds, zu dem die Menge erfasst wird (0: keiner).
		/// </summary>
		[DefaultValue(0)]
		public int AusschussgrundID { get; set; }

		/// <summary>
		/// Der Benutzer, dessen Mandant die Einheiten liefert (null: der angemeldete).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Benutzerverwaltung.User User { get; set; }

		#endregion

		#region Anzeige und Schutz

		public Color TbWertForeColor
		{
			get { return tbWert.ForeColor; }
			set { tbWert.ForeColor = value; }
		}

		[DefaultValue(true)]
		public bool ShowBerechnenButton
		{
			get { return showBerechnenButton; }
			set
			{
				showBerechnenButton = value;
				Anordnen();
			}
		}

		[DefaultValue(true)]
		public bool ShowCombobox
		{
			get { return showCombobox; }
			set
			{
				showCombobox = value;
				Anordnen();
			}
		}

		/// <summary>
		/// true: beim Wechsel der Einheit wird der Wert in die neue Einheit umgerechnet;
		/// false: die Zahl bleibt stehen.
		/// </summary>
		[DefaultValue(true)]
		public bool EinheitenUmrechnen
		{
			get { return einheitenUmrechnen; }
			set { einheitenUmrechnen = value; }
		}

		/// <summary>
		/// Schützt Zahlenfeld und Einheitenauswahl zugleich.
		/// </summary>
		public bool Protected
		{
			get { return textboxProtected && comboboxProtected; }
			set
			{
				TextboxProtected = value;
				ComboboxProtected = value;
			}
		}

		public bool TextboxProtected
		{
			get { return textboxProtected; }
			set
			{
				textboxProtected = value;
				tbWert.Protected = value;
				tbWert.ReadOnly = value;
				buBerechnen.Enabled = !value;
			}
		}

		public bool ComboboxProtected
		{
			get { return comboboxProtected; }
			set
			{
				comboboxProtected = value;
				cobEinheit.Enabled = !value;
			}
		}

		public bool TextboxProtectedSperre
		{
			get { return tbWert.ProtectedSperre; }
			set { tbWert.ProtectedSperre = value; }
		}

		public bool ProtectedSperre
		{
			get { return tbWert.ProtectedSperre; }
			set { tbWert.ProtectedSperre = value; }
		}

		/// <summary>
		/// Zeigt die Meldung als Fehler am Feld an; ein leerer Text löscht sie.
		/// </summary>
		public void SetErrorprovider(string meldung)
		{
			errorProvider.SetError(this, meldung ?? "");
		}

		private void Anordnen()
		{
			int breite = ClientSize.Width;
			int höhe = tbWert.PreferredHeight;
			int knopf = showBerechnenButton ? höhe : 0;
			int auswahl = showCombobox ? Math.Min(80, Math.Max(50, breite / 3)) : 0;
			int feld = Math.Max(20, breite - auswahl - knopf - (showCombobox ? 2 : 0));
			tbWert.SetBounds(0, 0, feld, höhe);
			cobEinheit.Visible = showCombobox;
			cobEinheit.SetBounds(feld + 2, 0, auswahl, höhe);
			buBerechnen.Visible = showBerechnenButton;
			buBerechnen.SetBounds(breite - knopf, 0, knopf, höhe);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Anordnen();
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			tbWert.Focus();
		}

		#endregion

		#region Prüfen

		/// <summary>
		/// Prüft das Zahlenfeld und die Obergrenze MaxWertEinheit; zeigt Fehler am Feld an.
		/// </summary>
		public bool ValidateAndAcceptChanges()
		{
			if (!tbWert.ValidateAndAcceptChanges())
				return false;
			if (maxWertEinheit != null)
			{
				WertEinheit aktuell = WertEinheit;
				bool zuGroß;
				try
				{
					zuGroß = aktuell.AktEinheit != null && maxWertEinheit.AktEinheit != null
						? aktuell.Convert(maxWertEinheit.AktEinheit).Wert > maxWertEinheit.Wert
						: aktuell.Wert > maxWertEinheit.Wert;
				}
				catch (InvalidOperationException)
				{
					zuGroß = false;
				}
				if (zuGroß)
				{
					SetErrorprovider(Sprachtools.Translate("Der Wert darf höchstens {0} betragen.", maxWertEinheit.ToString()));
					return false;
				}
			}
			SetErrorprovider("");
			return true;
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			ValidateAndAcceptChanges();
			base.OnValidating(e);
		}

		#endregion

		#region Ereignisse

		private void tbWert_TextChanged(object sender, EventArgs e)
		{
			if (!intern)
				OnContentChanged();
		}

		private void tbWert_Leave(object sender, EventArgs e)
		{
			if (tbWertleave != null)
				tbWertleave();
		}

		private void cobEinheit_SelectedIndexChanged(object sender, EventArgs e)
		{
			Einheit neu = cobEinheit.SelectedItem as Einheit;
			if (!intern && einheitenUmrechnen && letzteEinheit != null && neu != null && letzteEinheit.IstUmrechenbarIn(neu) && tbWert.Text.Trim().Length > 0)
			{
				intern = true;
				try
				{
					tbWert.Value = letzteEinheit.Umrechnen(tbWert.Value, neu);
				}
				finally
				{
					intern = false;
				}
			}
			letzteEinheit = neu;
			if (!intern)
				OnContentChanged();
		}

		private void buBerechnen_Click(object sender, EventArgs e)
		{
			// Der Rechner nimmt einen Ausdruck wie "3 * 12,5 + 4" und setzt das Ergebnis als Wert.
			using (Form dialog = new Form())
			using (TextBox tbAusdruck = new TextBox())
			using (Button buOk = new Button())
			using (Button buAbbrechen = new Button())
			{
				dialog.Text = Sprachtools.Translate("Berechnen");
				dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.MinimizeBox = false;
				dialog.MaximizeBox = false;
				dialog.ShowInTaskbar = false;
				dialog.ClientSize = new Size(260, 64);
				tbAusdruck.SetBounds(8, 8, 244, 20);
				tbAusdruck.Text = tbWert.Text;
				buOk.Text = Sprachtools.Translate("OK");
				buOk.DialogResult = DialogResult.OK;
				buOk.SetBounds(96, 36, 75, 23);
				buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
				buAbbrechen.DialogResult = DialogResult.Cancel;
				buAbbrechen.SetBounds(177, 36, 75, 23);
				dialog.Controls.AddRange(new Control[] { tbAusdruck, buOk, buAbbrechen });
				dialog.AcceptButton = buOk;
				dialog.CancelButton = buAbbrechen;
				if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
					return;
				decimal ergebnis;
				if (!Rechenausdruck.Berechnen(tbAusdruck.Text, CultureInfo.CurrentCulture, out ergebnis))
				{
					MessageBox.Show(Sprachtools.Translate("Der Ausdruck kann nicht berechnet werden."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				tbWert.Value = ergebnis;
				tbWert.Focus();
			}
		}

		protected virtual void OnContentChanged()
		{
			if (ContentChanged != null)
				ContentChanged(this, EventArgs.Empty);
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				errorProvider.Dispose();
			base.Dispose(disposing);
		}
	}
}
