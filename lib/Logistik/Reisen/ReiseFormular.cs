using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using CallaTia;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace Logistik.Reisen
{
	/// <summary>
	/// Die Reisen des Fahrtenbuchs (Tabelle fahrtenbuchreise): links alle Reisen, rechts Nummer und Name der gewählten
	/// und die Fahrten, die zu ihr gehören (fahrtenbuch.ReiseID), darunter ihre Etappen (fahrtenbuchreisezuordnung, ReiseFahrt):
	/// im Bearbeiten wird eine Fahrt des Fahrtenbuchs als nächste Etappe übernommen (Orte, Entfernung, Nutzung, Route und
	/// Fahrzeit) oder die gewählte Etappe entfernt.
	/// </summary>
	public class ReiseFormular : ZephirBaseForm2
	{
		private ListView lvReisen;
		private TabControl tabControl;
		private TabPage tpReise;
		private ZephirTextBox tbNummer, tbName;
		private ListView lvFahrten, lvEtappen;
		private ComboBox cobFahrt;
		private ZephirButton buEtappe, buEtappeEntfernen;
		private Reise aktReise;

		public ReiseFormular() : base(LizenzTyp.WaWi_Logistik, "A1")
		{
			InitializeComponent();
			InitZephirBaseClass(null, tabControl, false);
			Editiermodus(false);
			ReisenLaden();
		}

		protected override IDatensatz Datensatz => aktReise;

		private void InitializeComponent()
		{
			lvReisen = new ListView();
			lvReisen.View = View.Details;
			lvReisen.FullRowSelect = true;
			lvReisen.HideSelection = false;
			lvReisen.MultiSelect = false;
			lvReisen.Columns.Add(Sprachtools.Translate("Nummer"), 100);
			lvReisen.Columns.Add(Sprachtools.Translate("Reise"), 200);
			lvReisen.Dock = DockStyle.Left;
			lvReisen.Width = 320;
			lvReisen.SelectedIndexChanged += lvReisen_SelectedIndexChanged;
			tabControl = new TabControl();
			tpReise = new TabPage(Sprachtools.Translate("Reise"));
			tabControl.TabPages.Add(tpReise);
			tabControl.Dock = DockStyle.Fill;
			Label laNummer = new Label();
			laNummer.Text = Sprachtools.Translate("Nummer");
			laNummer.SetBounds(8, 12, 96, 20);
			tbNummer = new ZephirTextBox();
			tbNummer.SetBounds(108, 10, 120, 20);
			Label laName = new Label();
			laName.Text = Sprachtools.Translate("Name");
			laName.SetBounds(8, 38, 96, 20);
			tbName = new ZephirTextBox();
			tbName.SetBounds(108, 36, 300, 20);
			lvFahrten = new ListView();
			lvFahrten.View = View.Details;
			lvFahrten.FullRowSelect = true;
			foreach (string spalte in new[] { "Abfahrt", "Ankunft", "Von", "Nach", "Entfernung" })
				lvFahrten.Columns.Add(Sprachtools.Translate(spalte), 100);
			lvFahrten.SetBounds(8, 66, 520, 150);
			lvFahrten.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lvEtappen = new ListView();
			lvEtappen.View = View.Details;
			lvEtappen.FullRowSelect = true;
			lvEtappen.HideSelection = false;
			foreach (string spalte in new[] { "Etappe", "Von", "Nach", "Entfernung", "Route" })
				lvEtappen.Columns.Add(Sprachtools.Translate(spalte), 100);
			lvEtappen.SetBounds(8, 252, 520, 130);
			lvEtappen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			cobFahrt = new ComboBox();
			cobFahrt.DropDownStyle = ComboBoxStyle.DropDownList;
			cobFahrt.SetBounds(8, 224, 280, 20);
			buEtappe = new ZephirButton();
			buEtappe.Text = Sprachtools.Translate("Als Etappe");
			buEtappe.SetBounds(296, 222, 110, 24);
			buEtappe.Click += (s, e) => EtappeHinzufügen(cobFahrt.SelectedItem is KeyValuePair<int, string> fahrt ? fahrt.Key : 0);
			buEtappeEntfernen = new ZephirButton();
			buEtappeEntfernen.Text = Sprachtools.Translate("Etappe entfernen");
			buEtappeEntfernen.SetBounds(412, 222, 116, 24);
			buEtappeEntfernen.Click += (s, e) => EtappeEntfernen(lvEtappen.SelectedItems.Count == 1 ? (int)lvEtappen.SelectedItems[0].Tag : 0);
			cobFahrt.SelectedIndexChanged += (s, e) => UpdateButtons();
			lvEtappen.SelectedIndexChanged += (s, e) => UpdateButtons();
			tpReise.Controls.AddRange(new Control[] { laNummer, tbNummer, laName, tbName, lvFahrten, cobFahrt, buEtappe, buEtappeEntfernen, lvEtappen });
			Controls.Add(tabControl);
			Controls.Add(lvReisen);
			Text = Sprachtools.Translate("Reisen");
			ClientSize = new System.Drawing.Size(880, 460);
		}

		public ListView Etappen => lvEtappen;

		/// <summary>Die Etappen der Reise in ihrer Reihenfolge.</summary>
		private void EtappenLaden()
		{
			lvEtappen.Items.Clear();
			// no leg stays chosen (Clear reports no change of the selection)
			UpdateButtons();
			if (aktReise == null || aktReise.IsNew)
				return;
			foreach (IList zeile in User.Current.Datenbankverbindung.getmore("SELECT FahrtenbuchReiseZuordnungID, Sequence FROM fahrtenbuchreisezuordnung" +
				" WHERE ReiseID=@reise ORDER BY Sequence", new Parameter("reise", aktReise.ID)))
			{
				ReiseFahrt etappe = new ReiseFahrt(aktReise, Convert.ToInt32(zeile[0]));
				object route = etappe.RoutenID > 0 ? User.Current.Datenbankverbindung.getScalar("SELECT aRoute FROM fahrzeugroute WHERE FahrzeugRouteID=@id",
					new Parameter("id", etappe.RoutenID)) : null;
				lvEtappen.Items.Add(new ListViewItem(new[] { zeile[1].ToString(), etappe.AnschriftVon.Plz + " " + etappe.AnschriftVon.Ort,
					etappe.AnschriftNach.Plz + " " + etappe.AnschriftNach.Ort, etappe.Entfernung.ToString("N1"), Convert.ToString(route) }) { Tag = etappe.ZuordnungID });
			}
		}

		/// <summary>Übernimmt die Fahrt als letzte Etappe der Reise (nur im Bearbeiten einer gespeicherten Reise).</summary>
		public bool EtappeHinzufügen(int FahrtenbuchID)
		{
			if (!editiermodus || aktReise == null || aktReise.IsNew || FahrtenbuchID <= 0)
				return false;
			DB_Connection db = User.Current.Datenbankverbindung;
			int nächste = Convert.ToInt32(db.getScalar("SELECT COALESCE(MAX(Sequence),0)+1 FROM fahrtenbuchreisezuordnung WHERE ReiseID=@reise",
				new Parameter("reise", aktReise.ID)));
			db.nonquery("INSERT INTO fahrtenbuchreisezuordnung (ReiseID, AnschriftVonID, AnschriftNachID, NutzungsID, fpEntfernung, datetimeFahrtzeit," +
				" aBemerkungen, Sequence, FahrzeugRouteID) SELECT @reise, AnschriftVonID, AnschriftNachID, NutzungsID, fpEntfernung," +
				" ADDTIME('0001-01-01 00:00:00', TIMEDIFF(datetimeAnkunft, datetimeAbfahrt)), aBemerkungen, @seq, FahrzeugRouteID FROM fahrtenbuch WHERE FahrtenbuchID=@fahrt",
				new Parameter("reise", aktReise.ID), new Parameter("seq", nächste), new Parameter("fahrt", FahrtenbuchID));
			EtappenLaden();
			return true;
		}

		/// <summary>Entfernt die Etappe (nur im Bearbeiten).</summary>
		public bool EtappeEntfernen(int ZuordnungID)
		{
			if (!editiermodus || aktReise == null || ZuordnungID <= 0)
				return false;
			User.Current.Datenbankverbindung.nonquery("DELETE FROM fahrtenbuchreisezuordnung WHERE FahrtenbuchReiseZuordnungID=@id AND ReiseID=@reise",
				new Parameter("id", ZuordnungID), new Parameter("reise", aktReise.ID));
			EtappenLaden();
			return true;
		}

		protected override void UpdateButtons()
		{
			base.UpdateButtons();
			// the legs change only in the edit mode: "Als Etappe" of a saved journey with a trip chosen, "Etappe entfernen" with a leg chosen
			buEtappe.Enabled = editiermodus && aktReise != null && !aktReise.IsNew && cobFahrt.SelectedItem != null;
			buEtappeEntfernen.Enabled = editiermodus && aktReise != null && lvEtappen.SelectedItems.Count == 1;
		}

		private void ReisenLaden()
		{
			lvReisen.Items.Clear();
			if (User.Current == null)
				return;
			foreach (IList zeile in User.Current.Datenbankverbindung.getmore("SELECT ReiseID, aNummer, aReiseName FROM fahrtenbuchreise ORDER BY aNummer"))
				lvReisen.Items.Add(new ListViewItem(new[] { zeile[1].ToString(), zeile[2].ToString() }) { Tag = Convert.ToInt32(zeile[0]) });
			cobFahrt.Items.Clear();
			foreach (IList zeile in User.Current.Datenbankverbindung.getmore("SELECT FahrtenbuchID, datetimeAbfahrt, aVonOrt, aNachOrt, fpEntfernung" +
				" FROM fahrtenbuch WHERE bStorniert=0 ORDER BY datetimeAbfahrt DESC"))
				cobFahrt.Items.Add(new KeyValuePair<int, string>(Convert.ToInt32(zeile[0]), zeile[1] + " " + zeile[2] + " - " + zeile[3] + " (" + Convert.ToDecimal(zeile[4]).ToString("N1") + " km)"));
			cobFahrt.DisplayMember = "Value";
		}

		private void lvReisen_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (editiermodus || lvReisen.SelectedItems.Count == 0)
				return;
			aktReise = new Reise(User.Current, (int)lvReisen.SelectedItems[0].Tag);
			MaskenLaden();
			UpdateButtons();
		}

		protected override void MaskenLaden()
		{
			lvFahrten.Items.Clear();
			EtappenLaden();
			if (aktReise == null)
				return;
			tbNummer.Text = aktReise.Nummer;
			tbName.Text = aktReise.ReiseName;
			if (aktReise.IsNew)
				return;
			foreach (IList zeile in User.Current.Datenbankverbindung.getmore("SELECT datetimeAbfahrt, datetimeAnkunft, aVonOrt, aNachOrt, fpEntfernung" +
				" FROM fahrtenbuch WHERE ReiseID=@reise AND bStorniert=0 ORDER BY datetimeAbfahrt", new Parameter("reise", aktReise.ID)))
				lvFahrten.Items.Add(new ListViewItem(new[] { zeile[0].ToString(), zeile[1].ToString(), zeile[2].ToString(), zeile[3].ToString(), zeile[4].ToString() }));
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			aktReise = new Reise(User.Current);
			LeereMaskeLaden(tabControl);
			base.Neu();
			tbNummer.Focus();
		}

		protected override void Bearbeiten()
		{
			if (aktReise == null)
				return;
			try
			{
				if (aktReise.QueryEditmode())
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
				aktReise.Nummer = tbNummer.Text;
				aktReise.ReiseName = tbName.Text;
				aktReise.Save();
			}
			catch (ArgumentException ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			ReisenLaden();
			return true;
		}

		protected override void Verwerfen()
		{
			aktReise = aktReise == null || aktReise.IsNew ? null : new Reise(User.Current, aktReise.ID);
			if (aktReise == null)
				LeereMaskeLaden(tabControl);
			base.Verwerfen();
		}

		protected override void Löschen()
		{
			if (aktReise == null || MessageBox.Show(this, Sprachtools.Translate("Diese Reise wirklich löschen?"), Sprachtools.S_Achtung,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			aktReise.Delete();
			aktReise = null;
			LeereMaskeLaden(tabControl);
			ReisenLaden();
			UpdateButtons();
		}
	}
}
