using System;
using System.Drawing;
using System.Windows.Forms;
using CallaTia;
using DatabaseLibrary;
using ReWeModul.Kassenbuch;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace BuchungModul
{
	/// <summary>
	/// Kassenbuchung (Rechnungswesen > Kassenbuchung; stand nirgends): die Kassenblätter eines Kassenbuchs, die Belege
	/// des gewählten Blattes, ein neues Blatt (ReWeModul.Kassenbuch.Kassenblatt), Einnahmen und Ausgaben als Kassenbelege
	/// erfassen und das Blatt verbuchen. Lizenz und Rolle wie die Kassenbuchmaske (KassenbuchFormular). Kassenbuch,
	/// Blätter (Suche, offene oder alle) und Belege zeigt das Suchpanel der Maske (KassenblattSuchPanel). Ein gewählter Beleg
	/// wird bis zum Verbuchen geändert oder gelöscht; Verbuchen bucht jeden Beleg als Standardbuchung einer Sitzung.
	/// </summary>
	public class KassenblattFormular : ZephirBaseForm
	{
		private Kassenblatt aktKassenblatt;
		private Kassenbeleg aktBeleg;
		private KassenblattSuchPanel ucSuchPanel;
		private KassenbuchPicker ucKassenbuch;
		private ZephirListView lvKassenblätter;
		private ZephirListView lvBelege;
		private ZephirTextBox tbBezeichnung;
		private ZephirTextBox tbKommentar;
		private ZephirLabel laBestand;
		private ZephirDatePicker dateBeleg;
		private ZephirTextBox tbBuchungstext;
		private ZephirTextBox tbBelegNr;
		private ZephirComboBox cobEinnahmeAusgabe;
		private DecimalTextBox tbBetrag;
		private FiBuModul.Sachkonto.SachKontoPicker ucGegenkonto;
		private ZephirButton buNeu;
		private ZephirButton buSpeichern;
		private ZephirButton buBelegErfassen;
		private ZephirButton buVerbuchen;
		private ZephirButton buBelegLöschen;

		public KassenblattFormular(User user) : this(user, false) { }

		public KassenblattFormular(User user, bool suche) : base(user, (LizenzTyp)131093, "2A")
		{
			InitializeComponent();
			// the search panel (book, sheets, entries, search terms) stays usable outside the edit mode
			InitZephirBaseClass(ucSuchPanel, null, suche);
			if (User.Current == null) return;
			cobEinnahmeAusgabe.Items.AddRange(EinnahmeAusgabeTyp.GetValues());
			cobEinnahmeAusgabe.SelectedItem = EinnahmeAusgabeTyp.Einnahme;
			dateBeleg.ZephirValue = new ZephirDate(DateTime.Today);
			ucGegenkonto.User = User.Current;
			ucSuchPanel.User = this.user;
			ucKassenbuch.User = this.user;
			ucKassenbuch.AuswahlGeändert += (s, e) => KassenblätterLaden();
			lvKassenblätter.SelectedIndexChanged += (s, e) =>
			{
				if (lvKassenblätter.SelectedItems.Count > 0)
				{
					aktKassenblatt = new Kassenblatt(this.user, (int)lvKassenblätter.SelectedItems[0].Tag);
					aktBeleg = null;
					MaskenLaden();
				}
			};
			buNeu.Click += (s, e) => Neu();
			buSpeichern.Click += (s, e) => Speichern();
			buBelegErfassen.Click += (s, e) => BelegErfassen();
			buVerbuchen.Click += (s, e) => Verbuchen();
			buBelegLöschen.Click += (s, e) => BelegLöschen();
			lvBelege.SelectedIndexChanged += (s, e) => BelegLaden();
		}

		/// <summary>Das gewählte Kassenbuch (die Blätter werden neu gelesen).</summary>
		public Kassenbuch Kassenbuch
		{
			get { return ucKassenbuch.Kassenbuch; }
			set { ucKassenbuch.Kassenbuch = value; KassenblätterLaden(); }
		}

		public Kassenblatt AktKassenblatt
		{
			get { return aktKassenblatt; }
		}

		private void KassenblätterLaden()
		{
			lvKassenblätter.Items.Clear();
			if (Kassenbuch == null)
				return;
			ucSuchPanel.SucheBeginnen();
		}

		protected override void MaskenLaden()
		{
			ucSuchPanel.EinträgeFüllen(aktKassenblatt);
			if (aktKassenblatt == null)
				return;
			tbBezeichnung.Text = aktKassenblatt.Bezeichnung;
			tbKommentar.Text = aktKassenblatt.Kommentar;
			laBestand.Text = string.Format(Sprachtools.Translate("Anfangsbestand {0:N2}  Einnahmen {1:N2}  Ausgaben {2:N2}  Endbestand {3:N2}"),
				aktKassenblatt.Anfangsbestand, aktKassenblatt.EinnahmenBetrag, aktKassenblatt.AusgabenBetrag, aktKassenblatt.Endbestand);
			SetEditable(gbEingabe, !aktKassenblatt.Verbucht);
			// name and comment of an open sheet are typed as its entries are (the own Speichern stores them)
			SetEditable(tbBezeichnung, !aktKassenblatt.Verbucht);
			SetEditable(tbKommentar, !aktKassenblatt.Verbucht);
		}

		/// <summary>Die Knöpfe der Maske sind nur mit dem Recht hell, das ihre Aktion verlangt.</summary>
		protected override void UpdateButtons()
		{
			base.UpdateButtons();
			buNeu.Enabled = PermSet.New;
			buSpeichern.Enabled = buVerbuchen.Enabled = PermSet.Edit;
			buBelegErfassen.Enabled = aktBeleg == null ? PermSet.New : PermSet.Edit;
			buBelegLöschen.Enabled = PermSet.Delete;
		}

		/// <summary>Legt im gewählten Kassenbuch ein neues Kassenblatt an (das Blatt prüft, ob eines offen ist).</summary>
		protected override void Neu()
		{
			// Blätter und Belege anlegen, ändern, verbuchen und löschen nur mit dem Recht der Maske (Lizenz und Rolle)
			if (!PermSet.New)
				return;
			if (Kassenbuch == null)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie ein Kassenbuch."));
				return;
			}
			try
			{
				// the book as stored: a Verbuchen in this mask recomputed the sheet's copy of it, not the picker's
				aktKassenblatt = new Kassenblatt(this.user, new Kassenbuch(this.user, Kassenbuch.ID));
				KassenblätterLaden();
				MaskenLaden();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		protected override bool Speichern()
		{
			if (aktKassenblatt == null || !PermSet.Edit)
				return false;
			try
			{
				aktKassenblatt.QueryEditmode();
				aktKassenblatt.Bezeichnung = tbBezeichnung.Text;
				aktKassenblatt.Kommentar = tbKommentar.Text;
				aktKassenblatt.Save(true);
				aktKassenblatt.LeaveEditmode();
				KassenblätterLaden();
				return true;
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
		}

		/// <summary>Erfasst eine Einnahme oder Ausgabe als Kassenbeleg des Blattes und rechnet die Bestände neu.</summary>
		private bool BelegErfassen()
		{
			if (aktKassenblatt == null || aktKassenblatt.Verbucht || tbBetrag.Value <= 0 || !(aktBeleg == null ? PermSet.New : PermSet.Edit))
				return false;
			if (ucGegenkonto.Konto == null)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie das Gegenkonto an."));
				return false;
			}
			Kassenbeleg beleg = null;
			try
			{
				beleg = aktBeleg ?? new Kassenbeleg(this.user, aktKassenblatt);
				beleg.DateBelegDatum = dateBeleg.ZephirValue;
				beleg.BuchungsText = tbBuchungstext.Text;
				beleg.BelegNr1 = tbBelegNr.Text;
				beleg.Konto = ucGegenkonto.Konto;
				bool ausgabe = cobEinnahmeAusgabe.SelectedItem == EinnahmeAusgabeTyp.Ausgabe;
				beleg.BetragAusgabe = ausgabe ? tbBetrag.Value : 0;
				beleg.BetragEinnahme = ausgabe ? 0 : tbBetrag.Value;
				// Steuerschlüssel des Gegenkontos, Steuer aus dem Bruttobetrag
				beleg.SteuerschlüsselPrüfen(beleg.Konto);
				beleg.SteuerBerechnen(tbBetrag.Value, beleg.Steuerschlüssel);
				beleg.Save();
				BelegeNeuRechnen();
				return true;
			}
			catch (ApplicationException ex)
			{
				// ein neuer, abgelehnter Beleg (die Zeile legt sein Konstruktor an) bleibt nicht leer im Blatt
				if (aktBeleg == null && beleg != null)
					beleg.Reject();
				ZephirEvents.Notification(ex);
				return false;
			}
		}

		/// <summary>Lädt den gewählten Beleg des Blattes in die Eingabe (ändern oder löschen, solange er nicht verbucht ist).</summary>
		private void BelegLaden()
		{
			aktBeleg = lvBelege.SelectedItems.Count > 0 ? new Kassenbeleg(this.user, (int)lvBelege.SelectedItems[0].Tag) : null;
			UpdateButtons();
			if (aktBeleg == null)
				return;
			dateBeleg.ZephirValue = aktBeleg.DateBelegDatum;
			tbBelegNr.Text = aktBeleg.BelegNr1;
			tbBuchungstext.Text = aktBeleg.BuchungsText;
			ucGegenkonto.Konto = aktBeleg.Konto;
			cobEinnahmeAusgabe.SelectedItem = aktBeleg.BetragAusgabe != 0 ? EinnahmeAusgabeTyp.Ausgabe : EinnahmeAusgabeTyp.Einnahme;
			tbBetrag.Value = aktBeleg.BetragAusgabe + aktBeleg.BetragEinnahme;
			SetEditable(gbEingabe, !aktBeleg.Verbucht && !aktKassenblatt.Verbucht);
		}

		/// <summary>Löscht den gewählten, noch nicht verbuchten Beleg.</summary>
		private bool BelegLöschen()
		{
			if (aktBeleg == null || aktBeleg.Verbucht || aktKassenblatt.Verbucht || !PermSet.Delete)
				return false;
			aktBeleg.Delete();
			BelegeNeuRechnen();
			return true;
		}

		/// <summary>Bestände und Summen des Blattes neu rechnen, Eingabe leeren, ohne gewählten Beleg neu zeigen.</summary>
		private void BelegeNeuRechnen()
		{
			aktBeleg = null;
			aktKassenblatt.BeständeAktualisieren();
			aktKassenblatt.Ausrechnen_Kassenblatt();
			tbBetrag.Value = 0;
			tbBuchungstext.Text = string.Empty;
			tbBelegNr.Text = string.Empty;
			lvBelege.SelectedItems.Clear();
			// the list of sheets shows the new sums
			KassenblätterLaden();
			MaskenLaden();
		}

		/// <summary>Verbucht das Blatt in der im Dialog gewählten Sitzung, wenn der Bestand nach keinem Beleg negativ wird.</summary>
		private bool Verbuchen()
		{
			if (aktKassenblatt == null || aktKassenblatt.Verbucht || !PermSet.Edit)
				return false;
			if (!aktKassenblatt.BeständePrüfen())
			{
				ZephirEvents.Notification(Sprachtools.Translate("Der Kassenbestand wird negativ, das Kassenblatt kann nicht verbucht werden."));
				return false;
			}
			using (KassenblattVerbuchenVerwaltung dialog = new KassenblattVerbuchenVerwaltung(this.user, aktKassenblatt.Sitzung, aktKassenblatt))
				return dialog.ShowDialog(this) == DialogResult.OK && Verbuchen(dialog.Sitzung);
		}

		/// <summary>
		/// Bucht jeden unverbuchten Beleg als Standardbuchung der Sitzung (Kasse gegen das Gegenkonto, mit Steuerschlüssel und
		/// Steuer des Belegs, wie Kassenblatt.BelegInKasseBuchen sie baut), markiert ihn verbucht und verbucht das Blatt.
		/// </summary>
		private bool Verbuchen(ReWeModul.Sitzung.Sitzung sitzung)
		{
			try
			{
				foreach (Kassenbeleg beleg in aktKassenblatt.Kassenbelege())
				{
					if (beleg.Verbucht)
						continue;
					bool einnahme = beleg.BetragEinnahme != 0;
					ReWeModul.Buchung.Data.Standardbuchung buchung = new ReWeModul.Buchung.Data.Standardbuchung(this.user)
					{
						Belegdatum = beleg.DateBelegDatum.Date,
						SteuerBetrag = { [0] = beleg.Steuer },
						SitzungID = sitzung.ID,
						AktSitzung = sitzung,
						AusgangBuchText = beleg.BuchungsText,
						BuchungText = beleg.BuchungsText,
						BuchungDatum = this.user.Datenbankverbindung.GetDateTime(),
						AktPeriode = sitzung.AktPeriode,
						Belegnummer1 = beleg.BelegNr1,
						Belegnummer2 = beleg.BelegNr2,
						AktStSchl = beleg.Steuerschlüssel,
						DatevSchl = beleg.DATEV,
						KontoSoll = einnahme ? aktKassenblatt.Sachkonto : beleg.Konto,
						KontoHaben = einnahme ? beleg.Konto : aktKassenblatt.Sachkonto,
						Betrag = einnahme ? beleg.BetragEinnahme : beleg.BetragAusgabe,
						Herkunft = FiBuModul.Base.Herkunft.Kasse,
						KassenbelegID = beleg.ID,
						ZahlungsArt = FiBuModul.Base.ZahlungsArt.Bar
					};
					buchung.StandardBuchungVerbuchen();
					beleg.Verbucht = true;
					beleg.Save();
					// der Beleg kennt seine Buchung (Standardbuchung.Delete setzt sie wieder auf 0)
					this.user.Datenbankverbindung.nonquery("UPDATE kassenbeleg SET BuchungID=@BuchungID WHERE KassenbelegID=@KassenbelegID",
						new Parameter("BuchungID", buchung.ID), new Parameter("KassenbelegID", beleg.ID));
				}
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				MaskenLaden();
				return false;
			}
			aktKassenblatt.Sitzung = sitzung;
			aktKassenblatt.Ausrechnen_Kassenblatt();
			aktKassenblatt.Kassenbuch.Ausrechnen_Kassenbuch();
			aktKassenblatt.Verbuchen();
			KassenblätterLaden();
			MaskenLaden();
			return aktKassenblatt.Verbucht;
		}

		private GroupBox gbEingabe;

		private void InitializeComponent()
		{
			ucSuchPanel = new KassenblattSuchPanel();
			ucKassenbuch = ucSuchPanel.ucKassenbuch;
			lvKassenblätter = ucSuchPanel.KassenblattListView;
			lvBelege = ucSuchPanel.EintragListView;
			tbBezeichnung = new ZephirTextBox();
			tbKommentar = new ZephirTextBox();
			laBestand = new ZephirLabel();
			dateBeleg = new ZephirDatePicker();
			tbBuchungstext = new ZephirTextBox();
			tbBelegNr = new ZephirTextBox();
			cobEinnahmeAusgabe = new ZephirComboBox();
			tbBetrag = new DecimalTextBox();
			ucGegenkonto = new FiBuModul.Sachkonto.SachKontoPicker();
			buNeu = new ZephirButton();
			buSpeichern = new ZephirButton();
			buBelegErfassen = new ZephirButton();
			buVerbuchen = new ZephirButton();
			buBelegLöschen = new ZephirButton();
			gbEingabe = new GroupBox();
			SuspendLayout();

			cobEinnahmeAusgabe.DropDownStyle = ComboBoxStyle.DropDownList;
			buNeu.Text = Sprachtools.Translate("Neues Kassenblatt");
			buSpeichern.Text = Sprachtools.Translate("Speichern");
			buBelegErfassen.Text = Sprachtools.Translate("Beleg erfassen");
			buVerbuchen.Text = Sprachtools.Translate("Verbuchen");
			buBelegLöschen.Text = Sprachtools.Translate("Beleg löschen");
			// in the flow rows each button is as wide as its caption (the default width cut "Neues Kassenblatt" to "Neues")
			foreach (ZephirButton bu in new[] { buNeu, buSpeichern, buBelegErfassen, buVerbuchen, buBelegLöschen })
				bu.AutoSize = true;
			laBestand.AutoSize = true;
			gbEingabe.Text = Sprachtools.Translate("Kassenbeleg");

			FlowLayoutPanel eingabe = Fluss(FlowDirection.LeftToRight);
			eingabe.Controls.AddRange(new Control[] { Beschriftung("Datum"), dateBeleg, Beschriftung("Beleg-Nr."), tbBelegNr,
				Beschriftung("Buchungstext"), tbBuchungstext, Beschriftung("Gegenkonto"), ucGegenkonto, cobEinnahmeAusgabe, Beschriftung("Betrag"), tbBetrag, buBelegErfassen, buBelegLöschen });
			gbEingabe.Controls.Add(eingabe);
			gbEingabe.Size = new Size(900, 80);

			FlowLayoutPanel kopf = Fluss(FlowDirection.LeftToRight);
			kopf.Dock = DockStyle.Top;
			kopf.Height = 70;
			kopf.Controls.AddRange(new Control[] { buNeu, Beschriftung("Bezeichnung"), tbBezeichnung,
				Beschriftung("Kommentar"), tbKommentar, buSpeichern, buVerbuchen });

			FlowLayoutPanel seite = Fluss(FlowDirection.TopDown);
			seite.WrapContents = false;
			ucSuchPanel.Size = new Size(900, 440);
			seite.Controls.AddRange(new Control[] { ucSuchPanel, laBestand, gbEingabe });

			Controls.Add(seite);
			Controls.Add(kopf);
			ClientSize = new Size(940, 680);
			Text = Sprachtools.Translate("Kassenbuchung");
			ResumeLayout(false);
		}

		private static FlowLayoutPanel Fluss(FlowDirection Richtung)
		{
			FlowLayoutPanel fluss = new FlowLayoutPanel();
			fluss.Dock = DockStyle.Fill;
			fluss.AutoScroll = true;
			fluss.FlowDirection = Richtung;
			return fluss;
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
