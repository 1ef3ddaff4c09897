using System;
using System.Collections;
using System.Windows.Forms;
using CallaTia;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Logistik.Fuhrpark;
using Logistik.Tools;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace Logistik.Fahrtenbücher
{
	/// <summary>
	/// Das Fahrtenbuch eines Fahrzeugs (Tabelle fahrtenbuch): oben das Fahrzeug, darunter seine Fahrten; eine neue Fahrt
	/// beginnt am Ende der letzten (Ort und Kilometerstand), Speichern prüft sie (Fahrtenbuch.Save). Beim Wechsel des
	/// Fahrzeugs werden fällige Erinnerungen gezeigt. Eine Fahrt kann einer Route (fahrzeugroute: sie setzt Von/Nach und
	/// den Kilometerstand am Ende) und einer Reise (fahrtenbuchreise) angehören. "Auswertung" zeigt die Fahrten, die
	/// die Auswertungsdialoge wählen.
	/// </summary>
	public class FahrtenbuchFormular : ZephirBaseForm2
	{
		private ComboBox cobFahrzeug;
		private ListView lvFahrten;
		private TabControl tabControl;
		private TabPage tpFahrt;
		private DateTimePicker dtAbfahrt, dtAnkunft;
		private ZephirTextBox tbVonPLZ, tbVonOrt, tbNachPLZ, tbNachOrt, tbFahrerName, tbFahrerVorname, tbBemerkungen;
		private DecimalTextBox tbKmAnfang, tbKmEnde;
		private ComboBox cobNutzung;
		private ComboBox cobRoute, cobReise;
		private Fahrtenbuch aktFahrt;
		private int fahrzeugID;

		/// <summary>Eintrag der Routen- und Reiseauswahl; ID 0: keine.</summary>
		private class Eintrag
		{
			public int ID;
			public string Text;
			public override string ToString() => Text;
		}

		private class FahrzeugEintrag
		{
			public int ID;
			public string Text;
			public override string ToString() => Text;
		}

		public FahrtenbuchFormular() : base(LizenzTyp.WaWi_Logistik, "A1")
		{
			InitializeComponent();
			InitZephirBaseClass(null, tabControl, false);
			Editiermodus(false);
			toolStripBase?.Items.Add(new ToolStripButton(Sprachtools.Translate("Auswertung"), null, (s, e) => Auswerten()));
			if (User.Current == null)
				return;
			foreach (IList zeile in User.Current.Datenbankverbindung.getmore(
				"SELECT FahrzeugID, FahrzeugNr, aKennzeichen FROM fahrzeug WHERE bArchiviert=0 ORDER BY FahrzeugNr"))
				cobFahrzeug.Items.Add(new FahrzeugEintrag { ID = Convert.ToInt32(zeile[0]), Text = zeile[1] + " " + zeile[2] });
			foreach (var (combo, sql) in new[] { (cobRoute, "SELECT FahrzeugRouteID, aRoute FROM fahrzeugroute ORDER BY aRoute"),
				(cobReise, "SELECT ReiseID, CONCAT(aNummer, ' ', aReiseName) FROM fahrtenbuchreise ORDER BY aNummer") })
			{
				combo.Items.Add(new Eintrag { ID = 0, Text = "" });
				foreach (IList zeile in User.Current.Datenbankverbindung.getmore(sql))
					combo.Items.Add(new Eintrag { ID = Convert.ToInt32(zeile[0]), Text = Convert.ToString(zeile[1]) });
			}
			if (cobFahrzeug.Items.Count > 0)
				cobFahrzeug.SelectedIndex = 0;
		}

		private static void Wählen(ComboBox Combo, int ID)
		{
			foreach (Eintrag e in Combo.Items)
				if (e.ID == ID)
					Combo.SelectedItem = e;
		}

		/// <summary>Eine gewählte Route setzt Von und Nach der Fahrt und den Kilometerstand am Ende (Anfang plus Entfernung).</summary>
		private void cobRoute_SelectionChangeCommitted(object sender, EventArgs e)
		{
			Eintrag gewählt = cobRoute.SelectedItem as Eintrag;
			if (!editiermodus || gewählt == null || gewählt.ID <= 0)
				return;
			Route route = new Route(User.Current, gewählt.ID);
			tbVonPLZ.Text = route.VonPLZ;
			tbVonOrt.Text = route.VonOrt;
			tbNachPLZ.Text = route.NachPLZ;
			tbNachOrt.Text = route.NachOrt;
			tbKmEnde.Value = tbKmAnfang.Value + route.Entfernung;
		}

		protected override IDatensatz Datensatz => aktFahrt;

		private Control Feld(Control Feld, string Beschriftung, int Spalte, int Zeile, int Breite)
		{
			Label la = new Label();
			la.Text = Sprachtools.Translate(Beschriftung);
			la.SetBounds(8 + Spalte * 300, 12 + Zeile * 26, 96, 20);
			Feld.SetBounds(108 + Spalte * 300, 10 + Zeile * 26, Breite, 20);
			tpFahrt.Controls.Add(la);
			tpFahrt.Controls.Add(Feld);
			return Feld;
		}

		private static DateTimePicker Zeitpunkt()
		{
			WinFormsDateTimePicker dt = new WinFormsDateTimePicker();
			dt.Format = DateTimePickerFormat.Custom;
			dt.CustomFormat = "dd.MM.yyyy HH:mm";
			return dt;
		}

		private void InitializeComponent()
		{
			cobFahrzeug = new ComboBox();
			cobFahrzeug.DropDownStyle = ComboBoxStyle.DropDownList;
			cobFahrzeug.Dock = DockStyle.Top;
			cobFahrzeug.SelectedIndexChanged += cobFahrzeug_SelectedIndexChanged;
			lvFahrten = new ListView();
			lvFahrten.View = View.Details;
			lvFahrten.FullRowSelect = true;
			lvFahrten.HideSelection = false;
			lvFahrten.MultiSelect = false;
			foreach (string spalte in new[] { "Abfahrt", "Ankunft", "Von", "Nach", "Km Anfang", "Km Ende", "Entfernung", "Fahrer", "Nutzung", "Storniert" })
				lvFahrten.Columns.Add(Sprachtools.Translate(spalte), 90);
			lvFahrten.Dock = DockStyle.Fill;
			lvFahrten.SelectedIndexChanged += lvFahrten_SelectedIndexChanged;
			tabControl = new TabControl();
			tpFahrt = new TabPage(Sprachtools.Translate("Fahrt"));
			tabControl.TabPages.Add(tpFahrt);
			tabControl.Dock = DockStyle.Bottom;
			tabControl.Height = 230;
			dtAbfahrt = (DateTimePicker)Feld(Zeitpunkt(), "Abfahrt", 0, 0, 160);
			dtAnkunft = (DateTimePicker)Feld(Zeitpunkt(), "Ankunft", 1, 0, 160);
			tbVonPLZ = (ZephirTextBox)Feld(new ZephirTextBox(), "Von PLZ", 0, 1, 60);
			tbVonOrt = (ZephirTextBox)Feld(new ZephirTextBox(), "Von Ort", 0, 2, 180);
			tbNachPLZ = (ZephirTextBox)Feld(new ZephirTextBox(), "Nach PLZ", 1, 1, 60);
			tbNachOrt = (ZephirTextBox)Feld(new ZephirTextBox(), "Nach Ort", 1, 2, 180);
			tbKmAnfang = (DecimalTextBox)Feld(new DecimalTextBox(), "Km Anfang", 0, 3, 100);
			tbKmEnde = (DecimalTextBox)Feld(new DecimalTextBox(), "Km Ende", 1, 3, 100);
			tbFahrerName = (ZephirTextBox)Feld(new ZephirTextBox(), "Fahrer Name", 0, 4, 180);
			tbFahrerVorname = (ZephirTextBox)Feld(new ZephirTextBox(), "Fahrer Vorname", 1, 4, 180);
			cobNutzung = (ComboBox)Feld(new ComboBox(), "Nutzung", 0, 5, 180);
			cobNutzung.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (NutzungsArt art in NutzungsArt.GetValues())
				if (art.ID != NutzungsArt.Keiner.ID)
					cobNutzung.Items.Add(art);
			tbBemerkungen = (ZephirTextBox)Feld(new ZephirTextBox(), "Bemerkungen", 1, 5, 180);
			cobRoute = (ComboBox)Feld(new ComboBox(), "Route", 0, 6, 180);
			cobReise = (ComboBox)Feld(new ComboBox(), "Reise", 1, 6, 180);
			cobRoute.DropDownStyle = cobReise.DropDownStyle = ComboBoxStyle.DropDownList;
			cobRoute.SelectionChangeCommitted += cobRoute_SelectionChangeCommitted;
			Controls.Add(lvFahrten);
			Controls.Add(tabControl);
			Controls.Add(cobFahrzeug);
			Text = Sprachtools.Translate("Fahrtenbuch");
			ClientSize = new System.Drawing.Size(960, 560);
		}

		private void cobFahrzeug_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!Speicherabfrage())
				return;
			FahrzeugEintrag fz = cobFahrzeug.SelectedItem as FahrzeugEintrag;
			fahrzeugID = fz == null ? 0 : fz.ID;
			aktFahrt = null;
			FahrtenLaden();
			LeereMaskeLaden(tabControl);
			UpdateButtons();
			if (fahrzeugID > 0)
				GUITools.CheckandShowErinnerung(fahrzeugID);
		}

		/// <summary>
		/// Auswertung: AuswertungDlg wählt die Art; Fahrtenbuch und Kosten fragen Zeitraum und Filter (AuswertungsConfigDlg,
		/// Kosten nur den Zeitraum), die Steuerbetrachtung Jahr und Monate (AuswertungSteuerDlg: die Fahrten mit privater
		/// Nutzung). Die Liste zeigt danach die passenden Fahrten des Fahrzeugs.
		/// </summary>
		private void Auswerten()
		{
			if (!Speicherabfrage())
				return;
			using (AuswertungDlg wahl = new AuswertungDlg())
			{
				if (wahl.ShowDialog(this) != DialogResult.OK)
					return;
				if (wahl.GewählterTyp == Auswertungstyp.Steuerbetrachtung)
					using (AuswertungSteuerDlg dlg = new AuswertungSteuerDlg())
					{
						if (dlg.ShowDialog(this) == DialogResult.OK)
							FahrtenLaden(f => f.Nutzungsid == NutzungsArt.Privat.ID && f.Abfahrt.Year == dlg.Jahr
								&& f.Abfahrt.Month >= dlg.VonMonat && f.Abfahrt.Month <= dlg.BisMonat);
					}
				else
					using (AuswertungsConfigDlg dlg = new AuswertungsConfigDlg(fahrzeugID, wahl.GewählterTyp))
					{
						if (dlg.ShowDialog(this) == DialogResult.OK)
							FahrtenLaden(f => f.Abfahrt >= dlg.Von && f.Abfahrt <= dlg.Bis && (wahl.GewählterTyp == Auswertungstyp.Kosten || Passt(dlg, f)));
					}
			}
		}

		/// <summary>Die Filter der Fahrtenbuch-Auswertung: Nutzungsarten, Fahrer und Suchtext (in Bemerkung, Nutzung oder Start/Ziel).</summary>
		public static bool Passt(AuswertungsConfigDlg Dlg, Fahrtenbuch Fahrt)
		{
			if (!(Dlg.ShowGeschäftlich && Fahrt.Nutzungsid == NutzungsArt.Geschäftlich.ID || Dlg.ShowPrivat && Fahrt.Nutzungsid == NutzungsArt.Privat.ID
				|| Dlg.ShowWA && Fahrt.Nutzungsid == NutzungsArt.Wohnung.ID))
				return false;
			if (Dlg.Fahrer != null && Dlg.Fahrer.Name != Fahrt.Fahrername + ", " + Fahrt.Fahrervorname)
				return false;
			string text = Dlg.FilterInBemerkung ? Fahrt.Bemerkungen : Dlg.FilterInNutzung ? Fahrt.Nutzung : Fahrt.VonOrt + " " + Fahrt.NachOrt;
			return !Dlg.IsTextFilter || (text ?? "").IndexOf(Dlg.TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0;
		}

		/// <summary>Die Fahrten des gewählten Fahrzeugs, die neueste zuerst (nur die, die passen, wenn ein Filter gegeben ist).</summary>
		public void FahrtenLaden(Predicate<Fahrtenbuch> Passt = null)
		{
			lvFahrten.Items.Clear();
			if (fahrzeugID <= 0)
				return;
			foreach (IList zeile in User.Current.Datenbankverbindung.getmore("SELECT FahrtenbuchID FROM fahrtenbuch WHERE FahrzeugID=@fz ORDER BY datetimeAbfahrt DESC",
				new Parameter("fz", fahrzeugID)))
			{
				Fahrtenbuch fahrt = new Fahrtenbuch(User.Current, Convert.ToInt32(zeile[0]));
				if (Passt != null && !Passt(fahrt))
					continue;
				ListViewItem item = new ListViewItem(new string[lvFahrten.Columns.Count]);
				ZeileSetzen(item, fahrt);
				lvFahrten.Items.Add(item);
			}
		}

		private static void ZeileSetzen(ListViewItem Item, Fahrtenbuch Fahrt)
		{
			Item.Tag = Fahrt.ID;
			Item.SubItems[0].Text = Fahrt.Abfahrt.ToString("g");
			Item.SubItems[1].Text = Fahrt.Ankunft.ToString("g");
			Item.SubItems[2].Text = Fahrt.AnschriftVon.Plz + " " + Fahrt.AnschriftVon.Ort;
			Item.SubItems[3].Text = Fahrt.AnschriftNach.Plz + " " + Fahrt.AnschriftNach.Ort;
			Item.SubItems[4].Text = Fahrt.KmStandAnfang.ToString("N1");
			Item.SubItems[5].Text = Fahrt.KmStandEnde.ToString("N1");
			Item.SubItems[6].Text = Fahrt.Entfernung.ToString("N1");
			Item.SubItems[7].Text = Fahrt.Fahrername + ", " + Fahrt.Fahrervorname;
			NutzungsArt art = NutzungsArt.GetByID(Fahrt.Nutzungsid);
			Item.SubItems[8].Text = art == null ? "" : art.Bezeichnung;
			Item.SubItems[9].Text = Fahrt.Storniert ? Sprachtools.Translate("ja") : "";
		}

		private void lvFahrten_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (editiermodus || lvFahrten.SelectedItems.Count == 0)
				return;
			aktFahrt = new Fahrtenbuch(User.Current, (int)lvFahrten.SelectedItems[0].Tag);
			MaskenLaden();
			UpdateButtons();
		}

		protected override void MaskenLaden()
		{
			if (aktFahrt == null)
				return;
			if (aktFahrt.Abfahrt > dtAbfahrt.MinDate)
				dtAbfahrt.Value = aktFahrt.Abfahrt;
			if (aktFahrt.Ankunft > dtAnkunft.MinDate)
				dtAnkunft.Value = aktFahrt.Ankunft;
			tbVonPLZ.Text = aktFahrt.AnschriftVon.Plz;
			tbVonOrt.Text = aktFahrt.AnschriftVon.Ort;
			tbNachPLZ.Text = aktFahrt.AnschriftNach.Plz;
			tbNachOrt.Text = aktFahrt.AnschriftNach.Ort;
			tbKmAnfang.Value = aktFahrt.KmStandAnfang;
			tbKmEnde.Value = aktFahrt.KmStandEnde;
			tbFahrerName.Text = aktFahrt.Fahrername;
			tbFahrerVorname.Text = aktFahrt.Fahrervorname;
			tbBemerkungen.Text = aktFahrt.Bemerkungen;
			cobNutzung.SelectedItem = NutzungsArt.GetByID(aktFahrt.Nutzungsid);
			Wählen(cobRoute, aktFahrt.RoutenID);
			Wählen(cobReise, aktFahrt.ReiseID);
		}

		/// <summary>Eine neue Fahrt beginnt, wo die letzte nicht stornierte Fahrt des Fahrzeugs endete.</summary>
		protected override void Neu()
		{
			if (fahrzeugID <= 0 || !Speicherabfrage())
				return;
			Fahrtenbuch letzte = null, davor = null;
			GUITools.LetztenEintragSetzen(new Fahrzeug(User.Current, fahrzeugID), null, ref letzte, ref davor);
			aktFahrt = new Fahrtenbuch(User.Current);
			aktFahrt.Fahrzeugid = fahrzeugID;
			LeereMaskeLaden(tabControl);
			DateTime jetzt = DateTime.Now;
			dtAbfahrt.Value = jetzt;
			dtAnkunft.Value = jetzt.AddHours(1);
			tbKmAnfang.Value = FBToolkit.GetAktuellenKmStand(fahrzeugID);
			tbKmEnde.Value = tbKmAnfang.Value;
			if (letzte != null)
			{
				tbVonPLZ.Text = letzte.AnschriftNach.Plz;
				tbVonOrt.Text = letzte.AnschriftNach.Ort;
				tbFahrerName.Text = letzte.Fahrername;
				tbFahrerVorname.Text = letzte.Fahrervorname;
			}
			base.Neu();
			tbVonPLZ.Focus();
		}

		protected override bool Speichern()
		{
			try
			{
				aktFahrt.Abfahrt = dtAbfahrt.Value;
				aktFahrt.Ankunft = dtAnkunft.Value;
				aktFahrt.AnschriftVon.Plz = tbVonPLZ.Text;
				aktFahrt.AnschriftVon.Ort = tbVonOrt.Text;
				aktFahrt.AnschriftNach.Plz = tbNachPLZ.Text;
				aktFahrt.AnschriftNach.Ort = tbNachOrt.Text;
				aktFahrt.VonOrt = tbVonOrt.Text;
				aktFahrt.NachOrt = tbNachOrt.Text;
				aktFahrt.KmStandAnfang = tbKmAnfang.Value;
				aktFahrt.KmStandEnde = tbKmEnde.Value;
				aktFahrt.Entfernung = tbKmEnde.Value - tbKmAnfang.Value;
				aktFahrt.Fahrername = tbFahrerName.Text;
				aktFahrt.Fahrervorname = tbFahrerVorname.Text;
				aktFahrt.Bemerkungen = tbBemerkungen.Text;
				NutzungsArt art = cobNutzung.SelectedItem as NutzungsArt;
				aktFahrt.Nutzungsid = art == null ? 0 : art.ID;
				aktFahrt.Nutzung = art == null ? "" : art.Bezeichnung;
				Eintrag route = cobRoute.SelectedItem as Eintrag, reise = cobReise.SelectedItem as Eintrag;
				aktFahrt.RoutenID = route == null ? 0 : route.ID;
				aktFahrt.ReiseID = reise == null || reise.ID <= 0 ? -1 : reise.ID;
			}
			catch (ArgumentException ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			aktFahrt.Save();
			if (aktFahrt.IsNew)
				return false;
			FahrtenLaden();
			return true;
		}

		protected override void Verwerfen()
		{
			aktFahrt = aktFahrt == null || aktFahrt.IsNew ? null : new Fahrtenbuch(User.Current, aktFahrt.ID);
			if (aktFahrt == null)
				LeereMaskeLaden(tabControl);
			base.Verwerfen();
		}

		protected override void Löschen()
		{
			if (aktFahrt == null || MessageBox.Show(this, Sprachtools.Translate("Diese Fahrt wirklich löschen?"), Sprachtools.S_Achtung,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			aktFahrt.Delete();
			aktFahrt = null;
			LeereMaskeLaden(tabControl);
			FahrtenLaden();
			UpdateButtons();
		}
	}
}
