using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.BankenControls.KreditkartenControls
{
	/// <summary>
	/// Zeigt die <see cref="Kreditkarten"/> eines Geschäftspartners zur Auswahl; mit "+" wird eine Karte erfasst, mit
	/// "-" die gewählte aus der Liste genommen (gespeichert wird mit der Liste).
	/// </summary>
	public class KreditkartenPicker : UserControl, IProtectableControl
	{
		private readonly ComboBox cobKarten = new ComboBox();
		private readonly Button buNeu = new Button();
		private readonly Button buLöschen = new Button();
		private Kreditkarten kreditkarten;
		private bool geschützt;
		private bool lädt;

		/// <summary>Der Benutzer, über dessen Datenbankverbindung eine Liste nach ihrer ID gelesen wird.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public User user;

		/// <summary>Nach jeder Änderung der Auswahl oder der Liste.</summary>
		public event EventHandler AuswahlGeändert;

		public KreditkartenPicker()
		{
			SuspendLayout();
			cobKarten.DropDownStyle = ComboBoxStyle.DropDownList;
			cobKarten.Name = "cobKarten";
			cobKarten.SelectedIndexChanged += delegate { Melden(); };
			buNeu.Text = "+";
			buNeu.Name = "buNeu";
			buNeu.Click += delegate { Neu(); };
			buLöschen.Text = "-";
			buLöschen.Name = "buLöschen";
			buLöschen.Click += delegate { Löschen(); };
			Controls.Add(cobKarten);
			Controls.Add(buNeu);
			Controls.Add(buLöschen);
			Name = "KreditkartenPicker";
			Size = new Size(360, 21);
			ResumeLayout(false);
			Anordnen();
		}

		private void Melden()
		{
			buLöschen.Enabled = !geschützt && Kreditkarte != null;
			if (!lädt && AuswahlGeändert != null)
				AuswahlGeändert(this, EventArgs.Empty);
		}

		private void Anordnen()
		{
			int knopf = 24;
			cobKarten.SetBounds(0, 0, Math.Max(0, Width - 2 * knopf - 4), 21);
			buNeu.SetBounds(Math.Max(0, Width - 2 * knopf - 2), 0, knopf, 21);
			buLöschen.SetBounds(Math.Max(0, Width - knopf), 0, knopf, 21);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (buLöschen != null)
				Anordnen();
		}

		/// <summary>Schreibgeschützt: gewählt werden kann, erfasst und gelöscht nicht.</summary>
		[DefaultValue(false)]
		public bool Protected
		{
			get { return geschützt; }
			set
			{
				geschützt = value;
				buNeu.Enabled = !value && kreditkarten != null;
				buLöschen.Enabled = !value && Kreditkarte != null;
			}
		}

		/// <summary>Die Liste, aus der gewählt wird; gewählt ist danach ihre Standardkarte.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Kreditkarten Kreditkarten
		{
			get { return kreditkarten; }
			set
			{
				kreditkarten = value;
				Füllen(value == null ? null : value.Standard);
			}
		}

		/// <summary>Die ID der angezeigten Liste, -1 für keine; gesetzt wird die Liste über <see cref="user"/> gelesen.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int KreditkartenID
		{
			get { return kreditkarten == null ? -1 : kreditkarten.KreditkartenID; }
			set
			{
				if (value <= 0 || user == null)
					Kreditkarten = null;
				else
					Kreditkarten = new Kreditkarten(user.Datenbankverbindung, value);
			}
		}

		/// <summary>Die gewählte Karte oder null.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Kreditkarte Kreditkarte
		{
			get { return cobKarten.SelectedItem as Kreditkarte; }
			set
			{
				cobKarten.SelectedItem = value;
				if (value == null)
					cobKarten.SelectedIndex = -1;
			}
		}

		private void Füllen(Kreditkarte auswahl)
		{
			lädt = true;
			try {
				cobKarten.Items.Clear();
				if (kreditkarten != null)
					foreach (Kreditkarte k in kreditkarten)
						cobKarten.Items.Add(k);
				Kreditkarte = auswahl;
			}
			finally {
				lädt = false;
			}
			buNeu.Enabled = !geschützt && kreditkarten != null;
			Melden();
		}

		private void Neu()
		{
			if (geschützt || kreditkarten == null)
				return;
			using (KarteDialog dlg = new KarteDialog()) {
				if (dlg.ShowDialog(FindForm()) != DialogResult.OK || dlg.Kartennummer.Length == 0)
					return;
				Kreditkarte k = new Kreditkarte(kreditkarten);
				k.Kartenart = dlg.Kartenart;
				k.Kartennummer = dlg.Kartennummer;
				k.Inhaber = dlg.Inhaber;
				k.GültigBis = dlg.GültigBis;
				Füllen(k);
			}
		}

		private void Löschen()
		{
			Kreditkarte k = Kreditkarte;
			if (geschützt || k == null)
				return;
			bool warStandard = k.Standard;
			k.Delete();
			if (warStandard && kreditkarten.Count > 0)
				kreditkarten[0].Standard = true;
			Füllen(kreditkarten.Standard);
		}

		/// <summary>Erfasst die Angaben einer neuen Karte.</summary>
		private class KarteDialog : Form
		{
			private readonly TextBox tbKartenart = new TextBox();
			private readonly TextBox tbKartennummer = new TextBox();
			private readonly TextBox tbInhaber = new TextBox();
			private readonly WinFormsDateTimePicker dtGültigBis = new WinFormsDateTimePicker();

			public KarteDialog()
			{
				Text = "Kreditkarte";
				FormBorderStyle = FormBorderStyle.FixedDialog;
				StartPosition = FormStartPosition.CenterParent;
				MinimizeBox = MaximizeBox = ShowInTaskbar = false;
				ClientSize = new Size(320, 150);
				string[] texte = { "Kartenart", "Kartennummer", "Inhaber", "Gültig bis" };
				Control[] felder = { tbKartenart, tbKartennummer, tbInhaber, dtGültigBis };
				for (int i = 0; i < felder.Length; i++) {
					Controls.Add(new Label { Text = texte[i], Location = new Point(8, 11 + i * 26), Size = new Size(96, 18) });
					felder[i].SetBounds(108, 8 + i * 26, 204, 21);
					Controls.Add(felder[i]);
				}
				dtGültigBis.Format = DateTimePickerFormat.Custom;
				dtGültigBis.CustomFormat = "MM/yyyy";
				dtGültigBis.ShowCheckBox = true;
				dtGültigBis.Checked = false;
				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(156, 118), Size = new Size(75, 23) };
				Button abbrechen = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(237, 118), Size = new Size(75, 23) };
				Controls.Add(ok);
				Controls.Add(abbrechen);
				AcceptButton = ok;
				CancelButton = abbrechen;
			}

			public string Kartenart { get { return tbKartenart.Text.Trim(); } }

			public string Kartennummer { get { return tbKartennummer.Text.Trim(); } }

			public string Inhaber { get { return tbInhaber.Text.Trim(); } }

			/// <summary>Der letzte Tag des gewählten Monats; DateTime.MinValue, wenn nichts angegeben ist.</summary>
			public DateTime GültigBis
			{
				get
				{
					if (!dtGültigBis.Checked)
						return DateTime.MinValue;
					DateTime d = dtGültigBis.Value.Date;
					return new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month));
				}
			}
		}
	}
}
