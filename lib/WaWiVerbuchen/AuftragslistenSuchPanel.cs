using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Rechnungsbücher;

namespace WaWiVerbuchen
{
	/// <summary>
	/// Suchpanel der Auftragsliste (AuftragslistenFormular): die Verkaufsaufträge einer Auswertungsperiode
	/// (WaWiVerbuchung.VerbuchungsBelegeSuchen mit VerbuchungsTyp.VKAuftrag) als Baum, unter jedem Auftrag
	/// seine Artikelpositionen. Die Filter sind dieselben, die das Formular beim Drucken anhängt
	/// (abgeschlossene/gelieferte ausblenden, Rechnung erhalten ja/nein, Kundennummer); OhneSummen und
	/// OhnePositionen sind Druckoptionen.
	/// </summary>
	public class AuftragslistenSuchPanel : SuchPanel
	{
		const string Alle = "Alle";
		const string Berechnet = "Berechnet";
		const string NichtBerechnet = "Nicht berechnet";

		private WaWiAuswertungsPeriode aktPeriode;
		private int displayMax = 500;
		private bool periodeSetzen;
		private IBeleg aktBeleg;

		private GroupBox gbSuche;
		private GroupBox gbAufträge;
		private Label laPeriode;
		private Label laKundenNummer;
		private Label laBezahlt;
		private Label laText;
		public WaWiAuswertungsPeriodePicker ucAuswertungsPeriodePicker;
		private TextBox tbKundenNummer;
		private ComboBox cobBezahlt;
		private CheckBox cbAbgeschlosseneAusblenden;
		private CheckBox cbGelieferteAusblenden;
		private CheckBox cbOhneSummen;
		private CheckBox cbOhnePositionen;
		private TreeListView lvAufträge;
		private ColumnHeader chBelegNr;
		private ColumnHeader chDatum;
		private ColumnHeader chKundenNr;
		private ColumnHeader chKunde;
		private ColumnHeader chNetto;
		private ColumnHeader chBrutto;
		private ColumnHeader chAbgeschlossen;
		private ColumnHeader chGeliefert;
		private ColumnHeader chBerechnet;

		public AuftragslistenSuchPanel()
		{
			InitializeComponent();
			cobBezahlt.Items.Add(Sprachtools.Translate(Alle));
			cobBezahlt.Items.Add(Sprachtools.Translate(Berechnet));
			cobBezahlt.Items.Add(Sprachtools.Translate(NichtBerechnet));
			cobBezahlt.SelectedIndex = 0;

			ucAuswertungsPeriodePicker.AuswahlGeändert += new EventHandler(ucAuswertungsPeriodePicker_AuswahlGeändert);
			tbKundenNummer.TextChanged += new EventHandler(OnBenutzereingabe);
			cobBezahlt.SelectedIndexChanged += new EventHandler(OnBenutzereingabe);
			cbAbgeschlosseneAusblenden.CheckedChanged += new EventHandler(OnBenutzereingabe);
			cbGelieferteAusblenden.CheckedChanged += new EventHandler(OnBenutzereingabe);
		}

		#region Eigenschaften

		public override ZephirListView ActiveListView
		{
			get { return lvAufträge; }
		}

		/// <summary>
		/// Die Periode, deren Aufträge gelistet werden; der Picker zeigt sie an.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public WaWiAuswertungsPeriode Periode
		{
			get { return aktPeriode; }
			set
			{
				aktPeriode = value;
				periodeSetzen = true;
				try
				{
					ucAuswertungsPeriodePicker.Auswertungsperiode = value;
				}
				finally
				{
					periodeSetzen = false;
				}
			}
		}

		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

		/// <summary>
		/// Der Auftrag der gewählten Zeile (bei einer Positionszeile der Auftrag darüber), sonst null.
		/// </summary>
		[System.ComponentModel.Browsable(false), System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public IBeleg AktBeleg
		{
			get { return aktBeleg; }
		}

		public bool AbgeschlosseneAusblenden
		{
			get { return cbAbgeschlosseneAusblenden.Checked; }
		}

		/// <summary>
		/// 0: alle Aufträge, 1: nur mit erhaltener Rechnung, 2: nur ohne.
		/// </summary>
		public int Bezahlt
		{
			get { return cobBezahlt.SelectedIndex < 0 ? 0 : cobBezahlt.SelectedIndex; }
		}

		public bool GelieferteAusblenden
		{
			get { return cbGelieferteAusblenden.Checked; }
		}

		public string KundenNummer
		{
			get { return tbKundenNummer.Text; }
		}

		public bool OhneSummen
		{
			get { return cbOhneSummen.Checked; }
		}

		public bool OhnePositionen
		{
			get { return cbOhnePositionen.Checked; }
		}

		#endregion

		/// <summary>
		/// Gibt das Panel zur Eingabe frei und sucht, wenn SucheBeimStart gesetzt ist.
		/// </summary>
		public void SuchPanelAktivieren()
		{
			isLoading = false;
			if (SucheBeimStart)
				SucheBeginnen();
		}

		public override void SuchfeldFokussieren()
		{
			tbKundenNummer.Focus();
		}

		public void AlleAufklappen()
		{
			lvAufträge.ExpandAll();
		}

		public void AlleZuklappen()
		{
			lvAufträge.CollapseAll();
		}

		/// <summary>
		/// Die Abfrage der Aufträge der Periode mit den Filtern des Panels; ohne gültige Periode null.
		/// </summary>
		private string Abfrage(List<Parameter> parameter)
		{
			if (aktPeriode == null || !aktPeriode.PeriodeOK())
				return null;
			ZephirDate von = new ZephirDate(new DateTime(aktPeriode.JahrAnfang, aktPeriode.MonatAnfang, 1));
			ZephirDate bis = new ZephirDate(new DateTime(aktPeriode.JahrEnde, aktPeriode.MonatEnde, DateTime.DaysInMonth(aktPeriode.JahrEnde, aktPeriode.MonatEnde)));
			string query = WaWiVerbuchung.VerbuchungsBelegeSuchen(VerbuchungsTyp.VKAuftrag, von, bis, false);
			if (AbgeschlosseneAusblenden)
				query += " AND e.bGebucht=0";
			if (Bezahlt == 1)
				query += " AND e.bRechnungErhalten=1";
			else if (Bezahlt == 2)
				query += " AND e.bRechnungErhalten=0";
			if (GelieferteAusblenden)
				query += " AND e.bWareErhalten=0";
			long kundenNummer;
			if (KundenNummer != null && long.TryParse(KundenNummer.Trim(), out kundenNummer))
			{
				query += " AND e.Kundennummer=@kundenNummer";
				parameter.Add(new Parameter("@kundenNummer", kundenNummer.ToString()));
			}
			return query;
		}

		public override void SucheBeginnen()
		{
			int gewählt = aktBeleg != null ? aktBeleg.ID : 0;
			lvAufträge.BeginUpdate();
			try
			{
				lvAufträge.Items.Clear();
				List<Parameter> parameter = new List<Parameter>();
				string query = Abfrage(parameter);
				if (query == null)
				{
					laText.Text = "";
					return;
				}
				Dictionary<int, TreeListViewItem> zeilen = new Dictionary<int, TreeListViewItem>();
				int anzahl = 0;
				using (IDataReaderEx dr = dbConn.getResultReaderEx(query + " ORDER BY e.belegNummer", parameter.ToArray()))
				{
					while (dr.Read())
					{
						anzahl++;
						if (anzahl > displayMax)
							continue;
						TreeListViewItem zeile = new TreeListViewItem(new string[lvAufträge.Columns.Count]);
						ZeileFüllen(zeile, dr);
						lvAufträge.Items.Add(zeile);
						zeilen[(int)zeile.Tag] = zeile;
					}
				}
				PositionenFüllen(zeilen, query, parameter);
				if (anzahl > displayMax)
					laText.Text = Sprachtools.Translate("Zu viele Datensätze gefunden(" + anzahl + "). Es werden nur die ersten {0} angezeigt.", displayMax);
				else
					DisplayResultStatus(laText, anzahl);
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Achtung"));
			}
			finally
			{
				lvAufträge.EndUpdate();
			}
			// die vorher gewählte Zeile wieder wählen, sonst gilt kein Auftrag als gewählt
			aktBeleg = null;
			foreach (TreeListViewItem zeile in lvAufträge.Items)
			{
				if ((int)zeile.Tag == gewählt)
				{
					zeile.Selected = true;
					zeile.Focused = true;
					break;
				}
			}
			AuswahlÜbernehmen();
		}

		private void ZeileFüllen(TreeListViewItem zeile, IDataReaderEx dr)
		{
			decimal netto = dr.GetDecimal("fpGesamtwert");
			zeile.SubItems[chBelegNr.Index].Text = dr.GetString("belegNummer");
			zeile.SubItems[chDatum.Index].Text = Format.Date(dr.GetZephirDate("dateAusgang"));
			zeile.SubItems[chKundenNr.Index].Text = dr.GetString("kundenNummer");
			zeile.SubItems[chKunde.Index].Text = dr.GetString("aFirm1");
			zeile.SubItems[chNetto.Index].Text = Format.Währung(netto);
			zeile.SubItems[chBrutto.Index].Text = Format.Währung(netto + dr.GetDecimal("fpSteuerBetrag"));
			zeile.SubItems[chAbgeschlossen.Index].Text = dr.GetBoolean("bGebucht") ? "Ja" : "Nein";
			zeile.SubItems[chGeliefert.Index].Text = dr.GetBoolean("bWareErhalten") ? "Ja" : "Nein";
			zeile.SubItems[chBerechnet.Index].Text = dr.GetBoolean("bRechnungErhalten") ? "Ja" : "Nein";
			zeile.Tag = dr.GetInt32("belegID");
		}

		/// <summary>
		/// Hängt unter jeden gelisteten Auftrag seine Artikelpositionen (die Positionen eines Hauptbelegs stehen in
		/// bestellungartikelpositionen): Nummer, Artikel, Bezeichnung, Menge, Gesamtpreis.
		/// </summary>
		private void PositionenFüllen(Dictionary<int, TreeListViewItem> zeilen, string query, List<Parameter> parameter)
		{
			if (zeilen.Count == 0)
				return;
			using (IDataReaderEx dr = dbConn.getResultReaderEx(
				"SELECT BestellungID, aBelegPositionsNummer, aArtikelNummer, aBez1, fpMenge, fpGesamtPreis FROM bestellungartikelpositionen " +
				"WHERE BestellungID IN (SELECT c.belegID FROM (" + query + ") AS c) ORDER BY BestellungID, BelegPosition", parameter.ToArray()))
			{
				while (dr.Read())
				{
					TreeListViewItem auftrag;
					if (!zeilen.TryGetValue(dr.GetInt32("BestellungID"), out auftrag))
						continue;
					TreeListViewItem pos = new TreeListViewItem(new string[lvAufträge.Columns.Count]);
					pos.SubItems[chBelegNr.Index].Text = dr.GetString("aBelegPositionsNummer");
					pos.SubItems[chDatum.Index].Text = dr.GetString("aArtikelNummer");
					pos.SubItems[chKunde.Index].Text = dr.GetString("aBez1");
					pos.SubItems[chKundenNr.Index].Text = dr.GetDecimal("fpMenge").Menge();
					pos.SubItems[chNetto.Index].Text = Format.Währung(dr.GetDecimal("fpGesamtPreis"));
					pos.Tag = auftrag.Tag;
					auftrag.Items.Add(pos);
				}
			}
		}

		/// <summary>
		/// Liest die Zeile des gewählten Auftrags neu (nach dem Abschließen oder Bearbeiten) und lädt den Auftrag neu.
		/// </summary>
		public void UpdateSelectedItem()
		{
			TreeListViewItem zeile = GewählterAuftrag();
			if (zeile == null)
				return;
			List<Parameter> parameter = new List<Parameter>();
			string query = Abfrage(parameter);
			if (query == null)
				return;
			parameter.Add(new Parameter("@belegID", (int)zeile.Tag));
			using (IDataReaderEx dr = dbConn.getResultReaderEx(query + " AND e.belegID=@belegID", parameter.ToArray()))
			{
				if (dr.Read())
					ZeileFüllen(zeile, dr);
			}
			aktBeleg = null;
			AuswahlÜbernehmen();
		}

		private TreeListViewItem GewählterAuftrag()
		{
			if (lvAufträge.SelectedItems.Count == 0)
				return null;
			TreeListViewItem zeile = lvAufträge.SelectedItems[0];
			while (zeile.Parent != null)
				zeile = zeile.Parent;
			return zeile;
		}

		private void AuswahlÜbernehmen()
		{
			TreeListViewItem zeile = GewählterAuftrag();
			if (zeile == null)
				aktBeleg = null;
			else if (aktBeleg == null || aktBeleg.ID != (int)zeile.Tag)
				aktBeleg = BelegController.BelegLaden((int)zeile.Tag);
		}

		private void lvAufträge_SelectedIndexChanged(object sender, EventArgs e)
		{
			AuswahlÜbernehmen();
		}

		private void ucAuswertungsPeriodePicker_AuswahlGeändert(object sender, EventArgs e)
		{
			if (periodeSetzen)
				return;
			aktPeriode = ucAuswertungsPeriodePicker.Auswertungsperiode;
			OnBenutzereingabe(sender, e);
		}

		private void InitializeComponent()
		{
			this.gbSuche = new GroupBox();
			this.laPeriode = new Label();
			this.ucAuswertungsPeriodePicker = new WaWiAuswertungsPeriodePicker();
			this.laKundenNummer = new Label();
			this.tbKundenNummer = new TextBox();
			this.laBezahlt = new Label();
			this.cobBezahlt = new ComboBox();
			this.cbAbgeschlosseneAusblenden = new CheckBox();
			this.cbGelieferteAusblenden = new CheckBox();
			this.cbOhneSummen = new CheckBox();
			this.cbOhnePositionen = new CheckBox();
			this.laText = new Label();
			this.gbAufträge = new GroupBox();
			this.lvAufträge = new TreeListView();
			this.chBelegNr = new ColumnHeader();
			this.chDatum = new ColumnHeader();
			this.chKundenNr = new ColumnHeader();
			this.chKunde = new ColumnHeader();
			this.chNetto = new ColumnHeader();
			this.chBrutto = new ColumnHeader();
			this.chAbgeschlossen = new ColumnHeader();
			this.chGeliefert = new ColumnHeader();
			this.chBerechnet = new ColumnHeader();
			this.gbSuche.SuspendLayout();
			this.gbAufträge.SuspendLayout();
			this.SuspendLayout();
			// gbSuche
			this.gbSuche.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.gbSuche.Controls.Add(this.laPeriode);
			this.gbSuche.Controls.Add(this.ucAuswertungsPeriodePicker);
			this.gbSuche.Controls.Add(this.laKundenNummer);
			this.gbSuche.Controls.Add(this.tbKundenNummer);
			this.gbSuche.Controls.Add(this.laBezahlt);
			this.gbSuche.Controls.Add(this.cobBezahlt);
			this.gbSuche.Controls.Add(this.cbAbgeschlosseneAusblenden);
			this.gbSuche.Controls.Add(this.cbGelieferteAusblenden);
			this.gbSuche.Controls.Add(this.cbOhneSummen);
			this.gbSuche.Controls.Add(this.cbOhnePositionen);
			this.gbSuche.Controls.Add(this.laText);
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(904, 104);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// laPeriode
			this.laPeriode.Location = new System.Drawing.Point(8, 18);
			this.laPeriode.Name = "laPeriode";
			this.laPeriode.Size = new System.Drawing.Size(64, 21);
			this.laPeriode.Text = "Periode";
			this.laPeriode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// ucAuswertungsPeriodePicker
			this.ucAuswertungsPeriodePicker.Location = new System.Drawing.Point(80, 16);
			this.ucAuswertungsPeriodePicker.Name = "ucAuswertungsPeriodePicker";
			this.ucAuswertungsPeriodePicker.Size = new System.Drawing.Size(280, 23);
			this.ucAuswertungsPeriodePicker.TabIndex = 1;
			// laKundenNummer
			this.laKundenNummer.Location = new System.Drawing.Point(376, 18);
			this.laKundenNummer.Name = "laKundenNummer";
			this.laKundenNummer.Size = new System.Drawing.Size(72, 21);
			this.laKundenNummer.Text = "Kunden-Nr.";
			this.laKundenNummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// tbKundenNummer
			this.tbKundenNummer.Location = new System.Drawing.Point(456, 16);
			this.tbKundenNummer.Name = "tbKundenNummer";
			this.tbKundenNummer.Size = new System.Drawing.Size(96, 21);
			this.tbKundenNummer.TabIndex = 2;
			// laBezahlt
			this.laBezahlt.Location = new System.Drawing.Point(568, 18);
			this.laBezahlt.Name = "laBezahlt";
			this.laBezahlt.Size = new System.Drawing.Size(72, 21);
			this.laBezahlt.Text = "Rechnung";
			this.laBezahlt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// cobBezahlt
			this.cobBezahlt.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobBezahlt.Location = new System.Drawing.Point(648, 16);
			this.cobBezahlt.Name = "cobBezahlt";
			this.cobBezahlt.Size = new System.Drawing.Size(120, 23);
			this.cobBezahlt.TabIndex = 3;
			// cbAbgeschlosseneAusblenden
			this.cbAbgeschlosseneAusblenden.Location = new System.Drawing.Point(80, 46);
			this.cbAbgeschlosseneAusblenden.Name = "cbAbgeschlosseneAusblenden";
			this.cbAbgeschlosseneAusblenden.Size = new System.Drawing.Size(200, 24);
			this.cbAbgeschlosseneAusblenden.TabIndex = 4;
			this.cbAbgeschlosseneAusblenden.Text = "Abgeschlossene ausblenden";
			// cbGelieferteAusblenden
			this.cbGelieferteAusblenden.Location = new System.Drawing.Point(288, 46);
			this.cbGelieferteAusblenden.Name = "cbGelieferteAusblenden";
			this.cbGelieferteAusblenden.Size = new System.Drawing.Size(180, 24);
			this.cbGelieferteAusblenden.TabIndex = 5;
			this.cbGelieferteAusblenden.Text = "Gelieferte ausblenden";
			// cbOhneSummen
			this.cbOhneSummen.Location = new System.Drawing.Point(480, 46);
			this.cbOhneSummen.Name = "cbOhneSummen";
			this.cbOhneSummen.Size = new System.Drawing.Size(140, 24);
			this.cbOhneSummen.TabIndex = 6;
			this.cbOhneSummen.Text = "Druck ohne Summen";
			// cbOhnePositionen
			this.cbOhnePositionen.Location = new System.Drawing.Point(628, 46);
			this.cbOhnePositionen.Name = "cbOhnePositionen";
			this.cbOhnePositionen.Size = new System.Drawing.Size(160, 24);
			this.cbOhnePositionen.TabIndex = 7;
			this.cbOhnePositionen.Text = "Druck ohne Positionen";
			// laText
			this.laText.Location = new System.Drawing.Point(80, 76);
			this.laText.Name = "laText";
			this.laText.Size = new System.Drawing.Size(480, 21);
			this.laText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// gbAufträge
			this.gbAufträge.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.gbAufträge.Controls.Add(this.lvAufträge);
			this.gbAufträge.Location = new System.Drawing.Point(0, 104);
			this.gbAufträge.Name = "gbAufträge";
			this.gbAufträge.Size = new System.Drawing.Size(904, 352);
			this.gbAufträge.TabIndex = 1;
			this.gbAufträge.TabStop = false;
			this.gbAufträge.Text = "Aufträge";
			// lvAufträge
			this.lvAufträge.Columns.AddRange(new ColumnHeader[] {
				this.chBelegNr, this.chDatum, this.chKundenNr, this.chKunde, this.chNetto,
				this.chBrutto, this.chAbgeschlossen, this.chGeliefert, this.chBerechnet});
			this.lvAufträge.Dock = DockStyle.Fill;
			this.lvAufträge.FullRowSelect = true;
			this.lvAufträge.HideSelection = false;
			this.lvAufträge.MultiSelect = false;
			this.lvAufträge.Name = "lvAufträge";
			this.lvAufträge.TabIndex = 0;
			this.lvAufträge.View = View.Details;
			this.lvAufträge.SelectedIndexChanged += new EventHandler(this.lvAufträge_SelectedIndexChanged);
			this.chBelegNr.Text = "Auftrag / Pos.";
			this.chBelegNr.Width = 110;
			this.chDatum.Text = "Datum / Artikel";
			this.chDatum.Width = 100;
			this.chKundenNr.Text = "Kundennr. / Menge";
			this.chKundenNr.Width = 90;
			this.chKunde.Text = "Kunde / Bezeichnung";
			this.chKunde.Width = 180;
			this.chNetto.Text = "Netto";
			this.chNetto.Width = 90;
			this.chBrutto.Text = "Brutto";
			this.chBrutto.Width = 90;
			this.chAbgeschlossen.Text = "Abgeschlossen";
			this.chAbgeschlossen.Width = 90;
			this.chGeliefert.Text = "Geliefert";
			this.chGeliefert.Width = 70;
			this.chBerechnet.Text = "Berechnet";
			this.chBerechnet.Width = 70;
			// AuftragslistenSuchPanel
			this.Controls.Add(this.gbAufträge);
			this.Controls.Add(this.gbSuche);
			this.Name = "AuftragslistenSuchPanel";
			this.Size = new System.Drawing.Size(904, 456);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.gbAufträge.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
