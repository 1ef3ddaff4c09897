using System;
using System.Collections;
using System.Windows.Forms;
using CallaTia;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using Fenvito.Mailing;
using FormularModul;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace AuswertungModul
{
	/// <summary>
	/// Die Kontenblätter: links die Kontensuche (KontenSuchPanel, Sachkonten, Kunden und Lieferanten mit Perioden von/bis), rechts das
	/// Kontenblatt des gewählten Kontos (KontenblätterSuchPanel: seine Buchungen der Perioden, Umsätze und
	/// Salden), wie die Kostenstellen-Kontenblätter (KstKontenblätterFormular) aufgebaut und wie sie gedruckt: das
	/// gewählte Konto oder, ohne Wahl, alle Sachkonten der Perioden (Formular Modul 10, Maske 1, Untermaske 16).
	/// </summary>
	public class KontenblätterFormular : ZephirBaseForm
	{
		private KontenSuchPanel ucSuchPanel;
		private ZephirTabControl tcFormular;
		private TabPage tabEinzel;
		private KontenblätterSuchPanel ucKontenblätterSuchPanel;
		private GeschaeftsJahr jahr;
		private IKontoInterface konto;
		private readonly MailMessage emh = new MailMessage { Betreff = "Kontenblätter", Anhang = "Kontenblatt" };

		public KontenblätterFormular(User user)
			: this(user, false)
		{
		}

		public KontenblätterFormular(User user, bool suche)
			: base(user, (LizenzTyp)131093, "26")
		{
			this.Text = Sprachtools.Translate("Kontenblätter");
			ucSuchPanel = new KontenSuchPanel { Name = "ucSuchPanel", Dock = DockStyle.Left, Width = 440 };
			ucKontenblätterSuchPanel = new KontenblätterSuchPanel { Name = "ucKontenblätterSuchPanel", Dock = DockStyle.Fill };
			tabEinzel = new TabPage(Sprachtools.Translate("Einzelkontennachweis")) { Name = "tabEinzel" };
			tabEinzel.Controls.Add(ucKontenblätterSuchPanel);
			tcFormular = new ZephirTabControl { Name = "tcFormular", Dock = DockStyle.Fill };
			tcFormular.TabPages.Add(tabEinzel);
			this.Controls.Add(tcFormular);
			this.Controls.Add(ucSuchPanel);

			InitZephirBaseClass(ucSuchPanel, tcFormular, suche);
			WindowState = FormWindowState.Maximized;

			ucSuchPanel.User = user;
			ucKontenblätterSuchPanel.User = user;

			buNeu.Visible = false;
			buBearbeiten.Visible = false;
			buSpeichern.Visible = false;
			buVerwerfen.Visible = false;
			buLöschen.Visible = false;
			buKopieren.Visible = false;

			ucSuchPanel.SachKontoListView.SelectedIndexChanged += KontoListView_SelectedIndexChanged;
			ucSuchPanel.KundenKontoListView.SelectedIndexChanged += KontoListView_SelectedIndexChanged;
			ucSuchPanel.LieferantenKontoListView.SelectedIndexChanged += KontoListView_SelectedIndexChanged;
			ucSuchPanel.PeriodeVon.AuswahlGeändert += Zeitraum_AuswahlGeändert;
			ucSuchPanel.PeriodeBis.AuswahlGeändert += Zeitraum_AuswahlGeändert;
			try
			{
				BuchungPeriode aktPeriode = BuchungPeriode.GetAktBuchungsPeriode();
				ucSuchPanel.PeriodeVon.BuchPeriode = aktPeriode;
				ucSuchPanel.PeriodeBis.BuchPeriode = aktPeriode;
			}
			catch (ApplicationException ex)
			{
				// ohne aktuelle Buchungsperiode öffnet die Maske mit leeren Perioden
				MessageBox.Show(ex.Message, Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			ucSuchPanel.SucheBeginnen();
			ucSuchPanel.SuchfeldFokussieren();
		}

		/// <summary>
		/// Das in der Liste des Reiters (Sachkonten, Kunden, Lieferanten) gewählte Konto wird geladen und sein Kontenblatt gezeigt.
		/// </summary>
		private void KontoListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				ListView liste = (ListView)sender;
				if (liste.SelectedItems.Count == 0)
					return;
				int nummer = Convert.ToInt32(liste.SelectedItems[0].Text);
				if (liste == ucSuchPanel.SachKontoListView)
					konto = SachKonto.SachKontoLaden(nummer);
				else
					konto = PersonKonto.PersonKontoLaden(user, nummer, liste == ucSuchPanel.KundenKontoListView ? KontoArt.Kunde : KontoArt.Lieferant);
				ucKontenblätterSuchPanel.Konto = konto;
				ucKontenblätterSuchPanel.Jahr = jahr;
				ucKontenblätterSuchPanel.SucheBeginnen();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Die Perioden von/bis werden dem Kontenblatt gegeben (nur innerhalb eines Geschäftsjahres).
		/// </summary>
		private void Zeitraum_AuswahlGeändert(object sender, EventArgs e)
		{
			if (ucSuchPanel.PeriodeVon.BuchPeriode == null || ucSuchPanel.PeriodeBis.BuchPeriode == null)
				return;
			if (ucSuchPanel.PeriodeVon.BuchPeriode.JahrID != ucSuchPanel.PeriodeBis.BuchPeriode.JahrID)
			{
				MessageBox.Show(Sprachtools.Translate("Die Auswertung ist nur innerhalb eines Geschäftsjahres möglich."));
				ucSuchPanel.PeriodeVon.Focus();
				return;
			}
			ucKontenblätterSuchPanel.PeriodeVon = ucSuchPanel.PeriodeVon.BuchPeriode;
			ucKontenblätterSuchPanel.PeriodeBis = ucSuchPanel.PeriodeBis.BuchPeriode;
			jahr = new GeschaeftsJahr(user, ucSuchPanel.PeriodeVon.BuchPeriode.JahrID);
			ucKontenblätterSuchPanel.Konto = konto;
			ucKontenblätterSuchPanel.Jahr = jahr;
			ucKontenblätterSuchPanel.SucheBeginnen();
		}

		protected override void Drucken()
		{
			try
			{
				PreviewForm frm = new PreviewForm(user, 10, 1, 16, 0, DruckParameter(), null, emh, null);
				frm.Caption = Sprachtools.Translate("Kontenblätter") + " : " + (konto != null ? konto.KontoNr.ToString() : SachKonto.ErstesKonto().KontoNr + " - " + SachKonto.LetztesKonto().KontoNr);
				WindowsControlLibrary.Base.MdiHelper.AddChild(frm, this);
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Die Parameter des Drucks: die Perioden von/bis, das gewählte Konto (sonst das erste bis letzte Sachkonto), Mandant,
		/// Geschäftsjahr und die Druckeinstellungen der Auswertungen, wie beim Druck der Kostenstellen-Kontenblätter.
		/// </summary>
		private ArrayList DruckParameter()
		{
			if (ucSuchPanel.PeriodeVon.BuchPeriode == null || ucSuchPanel.PeriodeBis.BuchPeriode == null)
				throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen gültigen Zeitraum aus!"));
			AuswertungEinrichtung ae = AuswertungEinrichtung.GetEinrichtung(user);
			ArrayList al = new ArrayList();
			al.Add(new FormParam("PeriodeID1", ucSuchPanel.PeriodeVon.PeriodeID));
			al.Add(new FormParam("PeriodeID2", ucSuchPanel.PeriodeBis.PeriodeID));
			al.Add(new FormParam("KontoID1", konto != null ? konto.KontoNr : SachKonto.ErstesKonto().KontoNr));
			al.Add(new FormParam("KontoID2", konto != null ? konto.KontoNr : SachKonto.LetztesKonto().KontoNr));
			al.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
			al.Add(new FormParam("Währung", "EURO"));
			al.Add(new FormParam("GeschäftsjahrID", ucSuchPanel.PeriodeVon.BuchPeriode.JahrID));
			al.Add(new FormParam("KundenKZ", KontoArt.Kunde.Bezeichnung));
			al.Add(new FormParam("LieferantenKZ", KontoArt.Lieferant.Bezeichnung));
			al.Add(new FormParam("Druckdatum", ae.Druckdatum));
			al.Add(new FormParam("Druckzeit", ae.Druckzeit));
			al.Add(new FormParam("SKR", FiBuParameter.GetFibuParameter().SKR.ID));
			al.Add(new FormParam("SeiteJeKonto", ae.SeiteJeKonto));
			return al;
		}

		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get { return null; }
		}

		protected override void UpdateButtons()
		{
		}

		protected override void Neu()
		{
		}

		protected override void Bearbeiten()
		{
		}

		protected override bool Speichern()
		{
			return true;
		}

		protected override void Verwerfen()
		{
		}

		protected override void Löschen()
		{
		}

		protected override void Kopieren()
		{
		}
	}
}
