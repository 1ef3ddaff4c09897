using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace FiBuModul.Sachkonto
{
	/// <summary>
	/// Datei > Dienste > Sachkontenrahmen aktualisieren (stand nirgends, nur genannt): die durchgeführten
	/// Aktualisierungen (skraktualisierung), eine neue mit Bezeichnung und Jahr festhalten und dabei die
	/// Steuerschlüssel des eingestellten Sachkontenrahmens gegen die eingerichteten Steuersätze prüfen
	/// (fehlende: SKRSteuerschlüsselEinfügeDlg), und die Hinweise dazu (SKRAktualisierungHinweiseDlg).
	/// Konten ändert die Aktualisierung nicht: welche ein neuer Kontenrahmen bringt, steht nirgends.
	/// Bezeichnung und Jahr nehmen Eingaben an, "Aktualisierung durchführen" hält fest und "Fehlende Steuerschlüssel" (sein Dialog
	/// speichert Hinweise) öffnet nur mit dem Recht Edit; ohne sind sie grau.
	/// </summary>
	public class SKRAktualisierungFormular : ZephirBaseForm2
	{
		private ZephirListView lvAktualisierungen;
		private ZephirTextBox tbBezeichnung;
		private IntegerTextBox tbJahr;
		private ZephirButton buDurchführen;
		private ZephirButton buSteuerschlüssel;
		private ZephirButton buHinweise;

		/// <summary>
		/// Die Steuersätze, für die jeder Sachkontenrahmen einen Mehrwertsteuer- und einen Vorsteuerschlüssel
		/// braucht: die eingerichteten Sätze (Tabelle steuersatz), mit Punkt als Dezimaltrenner, wie sie in
		/// die Abfrage der Steuerschlüssel eingehen.
		/// </summary>
		public static List<string> steuersätze
		{
			get
			{
				List<string> result = new List<string>();
				foreach (string satz in User.Current.Datenbankverbindung.getSingleColumn("SELECT DISTINCT fpSatz FROM steuersatz ORDER BY fpSatz"))
				{
					decimal wert;
					if (decimal.TryParse(satz, NumberStyles.Number, CultureInfo.InvariantCulture, out wert)
						|| decimal.TryParse(satz, out wert))
						result.Add(wert.ToString("0.####", CultureInfo.InvariantCulture));
				}
				return result;
			}
		}

		public SKRAktualisierungFormular(User User)
			: base(User, CallaTia.LizenzTyp.FiBu, "29")
		{
			this.user = User;
			InitializeComponent();
			if (User == null)
				return;
			this.dbConn = User.Datenbankverbindung;
			this.tbJahr.Value = this.dbConn.GetDate().Year;
			this.buDurchführen.Click += (s, e) => DurchführenKlick();
			this.buSteuerschlüssel.Click += (s, e) => SteuerschlüsselPrüfen();
			this.buHinweise.Click += (s, e) =>
			{
				using (SKRAktualisierungHinweiseDlg dlg = new SKRAktualisierungHinweiseDlg(this.user))
					dlg.ShowDialog(this);
			};
			AktualisierungenLaden();
			UpdateButtons();
		}

		public ZephirListView AktualisierungenListView
		{
			get { return lvAktualisierungen; }
		}

		private void AktualisierungenLaden()
		{
			lvAktualisierungen.Items.Clear();
			foreach (SKRAktualisierung a in SKRAktualisierung.Alle(this.user))
			{
				ListViewItem item = new ListViewItem(new string[] { a.Bezeichnung, a.Jahr.ToString(),
					a.AktualisierungsDatum == DateTime.MinValue ? "" : a.AktualisierungsDatum.ToString("g") });
				item.Tag = a;
				lvAktualisierungen.Items.Add(item);
			}
		}

		/// <summary>
		/// Hält die Aktualisierung fest und gibt die Steuerschlüssel zurück, die dem Sachkontenrahmen danach
		/// fehlen ("Satz;M" / "Satz;V").
		/// </summary>
		public List<string> Durchführen(string Bezeichnung, int Jahr)
		{
			if (string.IsNullOrEmpty(Bezeichnung) || Jahr <= 0)
				throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie Bezeichnung und Jahr der Aktualisierung an."));
			SKRAktualisierung.Anlegen(this.user, Bezeichnung, Jahr);
			AktualisierungenLaden();
			return SKRSteuerschlüsselEinfügeDlg.FehlendeSteuerschlüsselFinden(FiBuParameter.GetFibuParameter(this.user));
		}

		private void DurchführenKlick()
		{
			if (!PermSet.Edit)
				return;
			try
			{
				if (Durchführen(tbBezeichnung.Text, tbJahr.Value).Count > 0)
					SteuerschlüsselPrüfen();
				tbBezeichnung.Text = string.Empty;
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>Zeigt die fehlenden Steuerschlüssel zum Anlegen (beim Schließen als Hinweise gespeichert).</summary>
		private void SteuerschlüsselPrüfen()
		{
			if (!PermSet.Edit)
				return;
			using (SKRSteuerschlüsselEinfügeDlg dlg = new SKRSteuerschlüsselEinfügeDlg(this.user))
			{
				if (dlg.FehlendeSteuerschlüssel.Count == 0)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Dem Sachkontenrahmen fehlt kein Steuerschlüssel."));
					return;
				}
				dlg.ShowDialog(this);
			}
		}

		protected override void UpdateButtons()
		{
			this.tsNeu.Visible = false;
			this.tsBearbeiten.Visible = false;
			this.tsSpeichern.Visible = false;
			this.tsVerwerfen.Visible = false;
			this.tsLöschen.Visible = false;
			this.tsKopieren.Visible = false;
			this.tsDrucken.Visible = false;
			this.buDurchführen.Enabled = PermSet.Edit;
			this.buSteuerschlüssel.Enabled = PermSet.Edit;
		}

		/// <summary>Die Maske hat keinen Editiermodus: Bezeichnung und Jahr, die die Basis beim Laden schützt, sind mit dem Recht frei.</summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Schützen(this, !PermSet.Edit);
		}

		private void InitializeComponent()
		{
			lvAktualisierungen = new ZephirListView();
			tbBezeichnung = new ZephirTextBox();
			tbJahr = new IntegerTextBox();
			buDurchführen = new ZephirButton();
			buSteuerschlüssel = new ZephirButton();
			buHinweise = new ZephirButton();
			SuspendLayout();

			lvAktualisierungen.View = View.Details;
			lvAktualisierungen.FullRowSelect = true;
			lvAktualisierungen.Dock = DockStyle.Fill;
			lvAktualisierungen.Columns.Add(Sprachtools.Translate("Bezeichnung"), 300);
			lvAktualisierungen.Columns.Add(Sprachtools.Translate("Jahr"), 80);
			lvAktualisierungen.Columns.Add(Sprachtools.Translate("Durchgeführt am"), 160);

			tbBezeichnung.Width = 260;
			tbJahr.Width = 60;
			buDurchführen.Text = Sprachtools.Translate("Aktualisierung durchführen");
			buDurchführen.AutoSize = true;
			buSteuerschlüssel.Text = Sprachtools.Translate("Fehlende Steuerschlüssel");
			buSteuerschlüssel.AutoSize = true;
			buHinweise.Text = Sprachtools.Translate("Hinweise");
			buHinweise.AutoSize = true;

			FlowLayoutPanel kopf = new FlowLayoutPanel();
			kopf.Dock = DockStyle.Top;
			kopf.Height = 40;
			kopf.Controls.AddRange(new Control[] { Beschriftung("Bezeichnung"), tbBezeichnung, Beschriftung("Jahr"), tbJahr,
				buDurchführen, buSteuerschlüssel, buHinweise });

			Controls.Add(lvAktualisierungen);
			Controls.Add(kopf);
			ClientSize = new Size(800, 500);
			Text = Sprachtools.Translate("Sachkontenrahmen aktualisieren");
			ResumeLayout(false);
		}

		private static ZephirLabel Beschriftung(string Text)
		{
			ZephirLabel label = new ZephirLabel();
			label.Text = Sprachtools.Translate(Text);
			label.AutoSize = true;
			return label;
		}
	}
}
