using System;
using System.Collections;
using System.Windows.Forms;
using CallaTia;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace Logistik.Intrastat
{
	/// <summary>
	/// Die Intrastat-Meldungen: links die Meldungen nach Zeitraum, rechts Zeitraum, Bemerkungen und Abschluss der
	/// gewählten und ihre Positionen (Warennummer, Länder, Masse, Menge, Beträge).
	/// </summary>
	public class IntrastatFormular : ZephirBaseForm2
	{
		private ListView lvMeldungen;
		private TabControl tabControl;
		private TabPage tpMeldung;
		private WinFormsDateTimePicker dtVon, dtBis;
		private ZephirTextBox tbBemerkungen;
		private CheckBox cbAbgeschlossen;
		private ListView lvPositionen;
		private Button btPositionen;
		private IntraMeldung aktMeldung;

		public IntrastatFormular(User User) : base(User, LizenzTyp.WaWi_Intrastat, "04")
		{
			InitializeComponent();
			InitZephirBaseClass(null, tabControl, false);
			Editiermodus(false);
			MeldungenLaden();
		}

		protected override IDatensatz Datensatz => aktMeldung;

		private void InitializeComponent()
		{
			lvMeldungen = new ListView();
			lvMeldungen.View = View.Details;
			lvMeldungen.FullRowSelect = true;
			lvMeldungen.HideSelection = false;
			lvMeldungen.MultiSelect = false;
			lvMeldungen.Columns.Add(Sprachtools.Translate("Von"), 90);
			lvMeldungen.Columns.Add(Sprachtools.Translate("Bis"), 90);
			lvMeldungen.Columns.Add(Sprachtools.Translate("Abgeschlossen"), 90);
			lvMeldungen.Dock = DockStyle.Left;
			lvMeldungen.Width = 290;
			lvMeldungen.SelectedIndexChanged += lvMeldungen_SelectedIndexChanged;
			tabControl = new TabControl();
			tabControl.Dock = DockStyle.Fill;
			tpMeldung = new TabPage(Sprachtools.Translate("Meldung"));
			tabControl.TabPages.Add(tpMeldung);
			dtVon = new WinFormsDateTimePicker();
			dtVon.Format = DateTimePickerFormat.Short;
			dtVon.SetBounds(108, 10, 110, 20);
			dtBis = new WinFormsDateTimePicker();
			dtBis.Format = DateTimePickerFormat.Short;
			dtBis.SetBounds(232, 10, 110, 20);
			tbBemerkungen = new ZephirTextBox();
			tbBemerkungen.SetBounds(108, 36, 360, 20);
			cbAbgeschlossen = new CheckBox();
			cbAbgeschlossen.Text = Sprachtools.Translate("Abgeschlossen");
			cbAbgeschlossen.SetBounds(108, 60, 200, 20);
			Label laZeitraum = new Label();
			laZeitraum.Text = Sprachtools.Translate("Zeitraum");
			laZeitraum.SetBounds(8, 12, 96, 20);
			Label laBemerkungen = new Label();
			laBemerkungen.Text = Sprachtools.Translate("Bemerkungen");
			laBemerkungen.SetBounds(8, 38, 96, 20);
			lvPositionen = new ListView();
			lvPositionen.View = View.Details;
			lvPositionen.FullRowSelect = true;
			foreach (string spalte in new[] { "Warennummer", "Bezeichnung", "Land", "Eigenmasse", "Menge", "Rechnungsbetrag", "Stat. Wert" })
				lvPositionen.Columns.Add(Sprachtools.Translate(spalte), 90);
			lvPositionen.SetBounds(8, 88, 640, 300);
			lvPositionen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			btPositionen = new Button();
			btPositionen.Text = Sprachtools.Translate("Positionen erzeugen");
			btPositionen.SetBounds(480, 34, 168, 24);
			btPositionen.Click += btPositionen_Click;
			tpMeldung.Controls.AddRange(new Control[] { laZeitraum, dtVon, dtBis, laBemerkungen, tbBemerkungen, cbAbgeschlossen, btPositionen, lvPositionen });
			Controls.Add(tabControl);
			Controls.Add(lvMeldungen);
			Text = Sprachtools.Translate("Intrastat-Meldungen");
			ClientSize = new System.Drawing.Size(980, 480);
		}

		private void MeldungenLaden()
		{
			lvMeldungen.Items.Clear();
			if (user == null)
				return;
			foreach (IList zeile in user.Datenbankverbindung.getmore(
				"SELECT IntraMeldungsID, dateMeldungVon, dateMeldungBis, bAbgeschlossen FROM intrastatmeldungen ORDER BY dateMeldungVon DESC"))
				lvMeldungen.Items.Add(new ListViewItem(new[] { Datum(zeile[1]), Datum(zeile[2]),
					Convert.ToInt32(zeile[3]) != 0 ? Sprachtools.Translate("ja") : "" }) { Tag = Convert.ToInt32(zeile[0]) });
		}

		private static string Datum(object Wert) => Wert is DateTime ? ((DateTime)Wert).ToShortDateString() : Convert.ToString(Wert);

		private void lvMeldungen_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (editiermodus || lvMeldungen.SelectedItems.Count == 0)
				return;
			aktMeldung = new IntraMeldung((int)lvMeldungen.SelectedItems[0].Tag);
			MaskenLaden();
			UpdateButtons();
		}

		protected override void MaskenLaden()
		{
			lvPositionen.Items.Clear();
			if (aktMeldung == null)
				return;
			if (aktMeldung.MeldungVon != null)
				dtVon.Value = aktMeldung.MeldungVon.Date;
			if (aktMeldung.MeldungBis != null)
				dtBis.Value = aktMeldung.MeldungBis.Date;
			tbBemerkungen.Text = aktMeldung.Bemerkungen;
			cbAbgeschlossen.Checked = aktMeldung.Abgeschlossen;
			if (aktMeldung.IsNew)
				return;
			foreach (IList zeile in user.Datenbankverbindung.getmore("SELECT p.aWarenNummer, p.aWarenBezeichnung, l.aLandname, p.Eigenmasse, p.Menge," +
				" p.RechnungsBetrag, p.StatistischerWarenwert FROM intrastatmeldungspositionen p LEFT JOIN land l ON l.LandID=p.VersendungsBestimmungsLandID" +
				" WHERE p.IntraMeldungsID=@id ORDER BY p.MeldungsPositionenID", new Parameter("id", aktMeldung.ID)))
			{
				string[] werte = new string[zeile.Count];
				for (int i = 0; i < werte.Length; i++)
					werte[i] = Convert.ToString(zeile[i]);
				lvPositionen.Items.Add(new ListViewItem(werte));
			}
		}

		/// <summary>Erzeugt die Positionen des Zeitraums der gezeigten, gespeicherten Meldung (IntraMeldung.PositionenErzeugen):
		/// nicht im Editiermodus (die Positionen werden sofort gespeichert) und wie Bearbeiten nur mit dem Recht zum Bearbeiten.</summary>
		private void btPositionen_Click(object sender, EventArgs e)
		{
			if (aktMeldung == null || editiermodus || !PermSet.Edit)
				return;
			try
			{
				aktMeldung.PositionenErzeugen();
			}
			catch (ArgumentException ex)
			{
				ZephirEvents.Notification(ex);
			}
			MaskenLaden();
		}

		protected override void UpdateButtons()
		{
			base.UpdateButtons();
			// "Positionen erzeugen" only where its handler acts: a report shown outside the edit mode, with PermSet.Edit (as Bearbeiten)
			btPositionen.Enabled = aktMeldung != null && !editiermodus && PermSet.Edit;
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			aktMeldung = new IntraMeldung();
			LeereMaskeLaden(tabControl);
			MaskenLaden();
			base.Neu();
		}

		protected override void Bearbeiten()
		{
			if (aktMeldung == null)
				return;
			try
			{
				if (aktMeldung.QueryEditmode())
					MaskenLaden();
				base.Bearbeiten();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		protected override bool Speichern()
		{
			try
			{
				aktMeldung.MeldungVon = new ZephirDate(dtVon.Value.Date);
				aktMeldung.MeldungBis = new ZephirDate(dtBis.Value.Date);
				aktMeldung.Bemerkungen = tbBemerkungen.Text;
				aktMeldung.Abgeschlossen = cbAbgeschlossen.Checked;
				aktMeldung.Save();
			}
			catch (ArgumentException ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			MeldungenLaden();
			return true;
		}

		protected override void Verwerfen()
		{
			aktMeldung = aktMeldung == null || aktMeldung.IsNew ? null : new IntraMeldung(aktMeldung.ID);
			if (aktMeldung == null)
				LeereMaskeLaden(tabControl);
			base.Verwerfen();
		}

		protected override void Löschen()
		{
			if (aktMeldung == null || MessageBox.Show(this, Sprachtools.Translate("Diese Meldung wirklich löschen?"), Sprachtools.S_Achtung,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			aktMeldung.Delete();
			aktMeldung = null;
			LeereMaskeLaden(tabControl);
			MeldungenLaden();
			UpdateButtons();
		}
	}
}
