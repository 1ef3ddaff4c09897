using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Auswertung.Historie
{
	/// <summary>
	/// Ein Reiter der Artikel-/Stücklistenauskunft (Einkauf oder Verkauf): die Belegpositionen des Artikels bzw.
	/// der Stückliste (Eingangs- bzw. Ausgangsrechnungen, mit "nur offene" die noch nicht überführten Positionen
	/// aller Belege des Bereichs) und darunter die Zusammenfassung (Menge, Wert, Rohertrag je Zeitraum, Bestand).
	/// </summary>
	public class HistorieMaske : ZephirUserControl
	{
		// Belegtypen der Rechnungen, wie die Zusammenfassung sie zählt
		private const int EINGANGSRECHNUNG = 0x60000005;
		private const int AUSGANGSRECHNUNG = 0x20000005;

		private ArtikelPicker ucArtikel;
		private WaWi.Stückliste.StücklistenPicker ucStückliste;
		private CheckBox cbNurOffene;
		private Button btSuchen;
		private ListView lvBelege;
		private ColumnHeader chDatum, chBeleg, chPosition, chNummer, chBezeichnung, chMenge, chEinzelpreis, chGesamtpreis, chÜberführt;
		public GroupBox gbZusammenfassung;
		public TextBox tbMengeVJ, tbMengeVMon, tbMengelfdJahr, tbMengelfdMon, tbMengeGes;
		public TextBox tbWertVJ, tbWertVMon, tbWertlfdJahr, tbWertlfdMon, tbWertGes;
		public TextBox tbRohVJ, tbRohVMon, tbRohlfdJahr, tbRohlfdMon, tbRohGes;
		public TextBox tbBestand, tbVerfügtBestellt;
		public Label label25, label26, label27, label28, label29, label30;

		private User user;
		private WaWiBereich bereich = WaWiBereich.Einkauf;
		private WaWi.Artikel.Artikelstamm.Artikel variante;
		private WaWi.Stückliste.Stückliste stückliste;
		private bool isArtikel = true;
		private bool istInitialisiert;
		private bool konstruktorauftruf;
		private string listViewName = "";
		private string belegPositionsGeneratorQuery = "";
		private IPPSContainer auswertungFormular;
		private Form form;

		public HistorieMaske()
		{
			ucArtikel = new ArtikelPicker();
			ucArtikel.Location = new Point(8, 8);
			ucArtikel.Width = 400;
			ucStückliste = new WaWi.Stückliste.StücklistenPicker();
			ucStückliste.Location = ucArtikel.Location;
			ucStückliste.StklstValidieren = false;
			cbNurOffene = new CheckBox();
			cbNurOffene.Text = Sprachtools.Translate("nur offene");
			cbNurOffene.Location = new Point(420, 10);
			btSuchen = new Button();
			btSuchen.Text = Sprachtools.Translate("Suchen");
			btSuchen.Location = new Point(540, 8);
			btSuchen.Click += delegate { UpdateAnzeige(true); };

			lvBelege = new ListView();
			lvBelege.View = View.Details;
			lvBelege.FullRowSelect = true;
			lvBelege.Location = new Point(8, 40);
			lvBelege.Size = new Size(960, 330);
			lvBelege.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			chDatum = Spalte("Datum", 80);
			chBeleg = Spalte("Beleg", 90);
			chPosition = Spalte("Pos.", 50);
			chNummer = Spalte("Nummer", 100);
			chBezeichnung = Spalte("Bezeichnung", 200);
			chMenge = Spalte("Menge", 70);
			chEinzelpreis = Spalte("Einzelpreis", 80);
			chGesamtpreis = Spalte("Gesamtpreis", 90);
			chÜberführt = Spalte("überführt", 90);

			gbZusammenfassung = new GroupBox();
			gbZusammenfassung.Text = Sprachtools.Translate("Zusammenfassung");
			gbZusammenfassung.Location = new Point(8, 378);
			gbZusammenfassung.Size = new Size(960, 150);
			gbZusammenfassung.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			string[] zeiträume = new string[] { "Vorjahr", "Vormonat", "lfd. Jahr", "lfd. Monat", "Gesamt" };
			for (int i = 0; i < zeiträume.Length; i++)
				Beschriftung(zeiträume[i], 110 + i * 110, 18);
			Beschriftung("Menge", 8, 40);
			Beschriftung("Wert", 8, 66);
			label25 = Beschriftung("Rohertrag", 8, 92);
			tbMengeVJ = Feld(0, 40); tbMengeVMon = Feld(1, 40); tbMengelfdJahr = Feld(2, 40); tbMengelfdMon = Feld(3, 40); tbMengeGes = Feld(4, 40);
			tbWertVJ = Feld(0, 66); tbWertVMon = Feld(1, 66); tbWertlfdJahr = Feld(2, 66); tbWertlfdMon = Feld(3, 66); tbWertGes = Feld(4, 66);
			tbRohVJ = Feld(0, 92); tbRohVMon = Feld(1, 92); tbRohlfdJahr = Feld(2, 92); tbRohlfdMon = Feld(3, 92); tbRohGes = Feld(4, 92);
			// die übrigen Beschriftungen der Rohertragszeile (unter den Zeiträumen), die der Einkauf ausblendet
			label26 = Beschriftung("", 110, 116);
			label27 = Beschriftung("", 220, 116);
			label28 = Beschriftung("", 330, 116);
			label29 = Beschriftung("", 440, 116);
			label30 = Beschriftung("", 550, 116);
			Beschriftung("Bestand", 680, 40);
			tbBestand = Feld(6, 40);
			Beschriftung("verfügt/bestellt", 680, 66);
			tbVerfügtBestellt = Feld(6, 66);

			Controls.Add(ucArtikel);
			Controls.Add(ucStückliste);
			Controls.Add(cbNurOffene);
			Controls.Add(btSuchen);
			Controls.Add(lvBelege);
			Controls.Add(gbZusammenfassung);
			Size = new Size(976, 540);
		}

		private ColumnHeader Spalte(string text, int breite)
		{
			ColumnHeader ch = new ColumnHeader();
			ch.Text = Sprachtools.Translate(text);
			ch.Width = breite;
			lvBelege.Columns.Add(ch);
			return ch;
		}

		private Label Beschriftung(string text, int x, int y)
		{
			Label l = new Label();
			l.Text = text.Length == 0 ? "" : Sprachtools.Translate(text);
			l.Location = new Point(x, y);
			l.AutoSize = true;
			gbZusammenfassung.Controls.Add(l);
			return l;
		}

		private TextBox Feld(int spalte, int y)
		{
			TextBox tb = new TextBox();
			tb.ReadOnly = true;
			tb.TextAlign = HorizontalAlignment.Right;
			tb.Location = new Point(spalte == 6 ? 790 : 110 + spalte * 110, y - 3);
			tb.Width = 100;
			gbZusammenfassung.Controls.Add(tb);
			return tb;
		}

		#region Eigenschaften

		public bool IstInitialisiert
		{
			get { return istInitialisiert; }
			set { istInitialisiert = value; }
		}

		/// <summary>Gesetzt, wenn die Maske beim Aufbau des Formulars (leer) geladen wird.</summary>
		public bool Konstruktorauftruf
		{
			get { return konstruktorauftruf; }
			set { konstruktorauftruf = value; }
		}

		/// <summary>Name der Belegliste (für die gespeicherten Spalteneinstellungen).</summary>
		public string ListViewName
		{
			get { return listViewName; }
			set { listViewName = value; lvBelege.Name = value; }
		}

		public bool NurOffene
		{
			get { return cbNurOffene.Checked; }
			set { cbNurOffene.Checked = value; }
		}

		public IPPSContainer AuswertungFormular
		{
			get { return auswertungFormular; }
			set { auswertungFormular = value; }
		}

		public Form Form
		{
			get { return form; }
			set { form = value; }
		}

		public ArtikelPicker UcArtikel
		{
			get { return ucArtikel; }
		}

		/// <summary>Der angezeigte Artikel (im Picker gewählt, sonst der übergebene).</summary>
		public WaWi.Artikel.Artikelstamm.Artikel Artikel
		{
			get { return ucArtikel.Artikel ?? variante; }
		}

		/// <summary>Die angezeigte Stückliste (im Picker gewählt, sonst die übergebene).</summary>
		public WaWi.Stückliste.Stückliste Stückliste
		{
			get { return ucStückliste.Stückliste ?? stückliste; }
		}

		/// <summary>Die Abfrage der zuletzt angezeigten Positionen (für den Druck).</summary>
		public string BelegPositionsGeneratorQuery
		{
			get { return belegPositionsGeneratorQuery; }
		}

		public ListView BelegeListView
		{
			get { return lvBelege; }
		}

		#endregion

		/// <summary>
		/// Übernimmt Bereich, Artikel bzw. Stückliste; mit "laden" false wird die Anzeige geleert.
		/// </summary>
		public void Init(User User, WaWiBereich WawiB, WaWi.Artikel.Artikelstamm.Artikel Variante, WaWi.Stückliste.Stückliste SL, bool ISArtikel, bool laden)
		{
			user = User;
			bereich = WawiB;
			variante = Variante;
			stückliste = SL;
			isArtikel = ISArtikel;
			ucArtikel.Visible = isArtikel;
			ucStückliste.Visible = !isArtikel;
			if (!laden)
			{
				lvBelege.Items.Clear();
				foreach (Control c in gbZusammenfassung.Controls)
					if (c is TextBox)
						c.Text = "";
			}
			istInitialisiert = true;
		}

		public void SetTextColumnHeaderÜberführt(string text)
		{
			chÜberführt.Text = text;
		}

		/// <summary>
		/// Liest die Positionen neu und rechnet die Zusammenfassung (nur für einen Artikel).
		/// </summary>
		public virtual void UpdateAnzeige(bool immerAnzeigen)
		{
			lvBelege.Items.Clear();
			WaWi.Artikel.Artikelstamm.Artikel artikel = Artikel;
			WaWi.Stückliste.Stückliste stückliste = Stückliste;
			if ((isArtikel && artikel == null) || (!isArtikel && stückliste == null))
				return;
			DB_Connection db = (user ?? User.Current).Datenbankverbindung;
			string belegTyp = (bereich == WaWiBereich.Verkauf ? AUSGANGSRECHNUNG : EINGANGSRECHNUNG).ToString();
			string bedingung = isArtikel ? "bap.ArtikelID=" + artikel.ID : "bap.StuecklisteID=" + stückliste.ID;
			// nur offene: die Positionen aller Belege des Bereichs, die noch nicht ganz in Rechnung sind
			string belege = NurOffene
				? "(b.BelegTyp & 0xF0000000)=" + (bereich == WaWiBereich.Verkauf ? "0x20000000" : "0x60000000") + " AND eap.fpMenge > eap.fpInRechnung"
				: "b.BelegTyp=" + belegTyp;
			belegPositionsGeneratorQuery =
				"SELECT b.dateAusgang, b.BelegNummer, b.BelegNummer2, eap.aBelegPositionsNummer, bap.aArtikelNummer, bap.aArtikelNummer2, " +
				"bap.aZeichnungsnummer, bap.aVersion, eap.fpMenge, '' AS aEKEinheit, b.Kundennummer, b.aLieferantenBez, eap.fpGesamtpreis AS fpGesamtPreis, " +
				"eap.fpEinzelpreis, eap.fpRabatt, s.aNummer AS StlNummer, (eap.fpMenge - eap.fpInRechnung) AS Warenrest, b.eBruttoNetto AS ebruttonetto, " +
				"NULL AS StlPos, NULL AS StlEP, NULL AS StlGP, bap.aBez1, bap.aBez2, b.fpRabatt AS BelegRabatt " +
				"FROM einkaufbeleg b JOIN einkaufartikelpositionen eap ON b.BelegID=eap.BelegID " +
				"JOIN bestellungartikelpositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID " +
				"LEFT JOIN stuecklisten s ON bap.StuecklisteID=s.StuecklistenID " +
				"WHERE " + bedingung + " AND " + belege + " ORDER BY b.dateAusgang DESC, b.BelegNummer DESC";
			using (DataReaderEx dr = db.getResultReaderEx(belegPositionsGeneratorQuery))
			{
				while (dr.Read())
				{
					ListViewItem lvi = new ListViewItem(dr.IsDBNull("dateAusgang") ? "" : dr.GetDateTime("dateAusgang").ToShortDateString());
					lvi.SubItems.Add(dr.GetNullsafeString("BelegNummer"));
					lvi.SubItems.Add(dr.GetNullsafeString("aBelegPositionsNummer"));
					lvi.SubItems.Add(isArtikel ? dr.GetNullsafeString("aArtikelNummer") : dr.GetNullsafeString("StlNummer"));
					lvi.SubItems.Add(dr.GetNullsafeString("aBez1"));
					lvi.SubItems.Add(WindowsControlLibrary.Misc.Format.NKSMinAnzeige(dr.IsDBNull("fpMenge") ? 0m : dr.GetDecimal("fpMenge")));
					lvi.SubItems.Add((dr.IsDBNull("fpEinzelpreis") ? 0m : dr.GetDecimal("fpEinzelpreis")).ToString("N2"));
					lvi.SubItems.Add((dr.IsDBNull("fpGesamtPreis") ? 0m : dr.GetDecimal("fpGesamtPreis")).ToString("N2"));
					lvi.SubItems.Add(WindowsControlLibrary.Misc.Format.NKSMinAnzeige(dr.IsDBNull("Warenrest") ? 0m : dr.GetDecimal("Warenrest")));
					lvBelege.Items.Add(lvi);
				}
			}
			if (isArtikel)
			{
				Zusammenfassung z = new Zusammenfassung(bereich, artikel, false);
				tbMengeVJ.Text = z.MengeVorjahr.ToString("N2"); tbMengeVMon.Text = z.MengeVormonat.ToString("N2");
				tbMengelfdJahr.Text = z.MengeLfdJahr.ToString("N2"); tbMengelfdMon.Text = z.MengeLfdMonat.ToString("N2"); tbMengeGes.Text = z.MengeGesamt.ToString("N2");
				tbWertVJ.Text = z.WertVorjahr.ToString("N2"); tbWertVMon.Text = z.WertVormonat.ToString("N2");
				tbWertlfdJahr.Text = z.WertLfdJahr.ToString("N2"); tbWertlfdMon.Text = z.WertLfdMonat.ToString("N2"); tbWertGes.Text = z.WertGesamt.ToString("N2");
				tbRohVJ.Text = z.RohErtragVJ.ToString("N2"); tbRohVMon.Text = z.RohErtragVM.ToString("N2");
				tbRohlfdJahr.Text = z.RohErtragAktJahr.ToString("N2"); tbRohlfdMon.Text = z.RohErtragAktMonat.ToString("N2"); tbRohGes.Text = z.RohErtragGesamt.ToString("N2");
				tbBestand.Text = z.Bestand.ToString("N2");
				tbVerfügtBestellt.Text = z.VerfügtBestellt.ToString("N2");
			}
		}
	}
}
