using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CallaTia;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Bestellobligoliste
{
	/// <summary>
	/// Eine offene Bestellung der Bestellobligoliste: Lieferant, Belegnummer, Daten und der noch offene Wert.
	/// </summary>
	public class BestellobligoPosten
	{
		public int BelegID;
		public int BelegNummer;
		public int LieferantID;
		public string LieferantNummer;
		public string Lieferant;
		public DateTime? Erstellt;
		public DateTime? Fällig;
		public decimal Wert;
	}

	/// <summary>
	/// Einkauf > Berichte > Bestellobligoliste: die Bestellungen (einkaufbeleg, BelegTyp Bestellung), die weder
	/// abgeschlossen noch archiviert sind und deren Rechnung noch nicht eingegangen ist, nach Lieferant und Nummer, mit
	/// dem Wert, den sie noch binden, und der Summe darunter. Offen ist je Position der Anteil der Menge, der noch
	/// nicht geliefert (abgerufen) oder noch nicht berechnet ist; ganz gelieferte und berechnete Bestellungen fehlen.
	/// </summary>
	public class BestellobligoForm : ZephirBaseForm2
	{
		private ListView lvBestellungen;
		private Label laSumme;
		private readonly List<BestellobligoPosten> posten = new List<BestellobligoPosten>();

		public BestellobligoForm() : this(User.Current)
		{
		}

		public BestellobligoForm(User User)
			: base(User, LizenzTyp.WaWi, WindowsControlLibrary.Benutzerverwaltung.Rolle.WaWi_Einkauf_Lieferanten.Code)
		{
			this.user = User;
			InitializeComponent();
			InitZephirBaseClass(null, null, false);
			Neuladen();
		}

		/// <summary>Die offenen Bestellungen, wie die Liste sie zeigt.</summary>
		public IList<BestellobligoPosten> Posten => posten;

		/// <summary>Die Summe der offenen Bestellwerte.</summary>
		public decimal Summe
		{
			get
			{
				decimal s = 0;
				foreach (BestellobligoPosten p in posten)
					s += p.Wert;
				return s;
			}
		}

		/// <summary>Liest die offenen Bestellungen des Mandanten.</summary>
		public static List<BestellobligoPosten> Laden(DB_Connection Db)
		{
			List<BestellobligoPosten> liste = new List<BestellobligoPosten>();
			using (IDataReaderEx rd = Db.getResultReaderEx(
				"SELECT b.BelegID, b.BelegNummer, b.GeschaeftspartnerID, k.Nummer, k.aFirm1, b.dateErstellung, b.dateFaellig, " +
				"(SELECT COALESCE(SUM(p.fpGesamtPreis * GREATEST(p.fpMenge - LEAST(p.fpAbgerufeneMenge, p.fpInRechnung), 0) / p.fpMenge), 0) " +
				"FROM bestellungartikelpositionen p WHERE p.BestellungID = b.BelegID AND p.fpMenge <> 0) AS fpOffen " +
				"FROM einkaufbeleg b LEFT JOIN kunden k ON k.KundenID = b.GeschaeftspartnerID " +
				"WHERE b.BelegTyp = @typ AND b.bVorgangabgeschlossen = 0 AND b.bArchiv = 0 AND b.bRechnungErhalten = 0 " +
				"HAVING fpOffen > 0 ORDER BY k.aFirm1, b.BelegNummer",
				new Parameter("typ", (int)BelegTyp.Bestellung)))
			{
				while (rd.Read())
				{
					BestellobligoPosten p = new BestellobligoPosten();
					p.BelegID = rd.GetInt32("BelegID");
					p.BelegNummer = rd.GetNullsafeInt("BelegNummer");
					p.LieferantID = rd.GetNullsafeInt("GeschaeftspartnerID");
					p.LieferantNummer = rd.IsDBNull("Nummer") ? "" : Convert.ToString(rd.GetValue("Nummer"));
					p.Lieferant = rd.GetNullsafeString("aFirm1");
					p.Erstellt = rd.IsDBNull("dateErstellung") ? null : rd.GetDateTime("dateErstellung");
					p.Fällig = rd.IsDBNull("dateFaellig") ? null : rd.GetDateTime("dateFaellig");
					p.Wert = rd.GetDecimal("fpOffen");
					liste.Add(p);
				}
			}
			return liste;
		}

		private void InitializeComponent()
		{
			lvBestellungen = new ListView();
			lvBestellungen.View = View.Details;
			lvBestellungen.FullRowSelect = true;
			lvBestellungen.Columns.Add(Sprachtools.Translate("Lieferant"), 90);
			lvBestellungen.Columns.Add(Sprachtools.Translate("Name"), 220);
			lvBestellungen.Columns.Add(Sprachtools.Translate("Bestellung"), 90);
			lvBestellungen.Columns.Add(Sprachtools.Translate("Datum"), 90);
			lvBestellungen.Columns.Add(Sprachtools.Translate("Fällig"), 90);
			lvBestellungen.Columns.Add(Sprachtools.Translate("Offener Wert"), 110, HorizontalAlignment.Right);
			lvBestellungen.Dock = DockStyle.Fill;
			laSumme = new Label();
			laSumme.Dock = DockStyle.Bottom;
			laSumme.Height = 24;
			laSumme.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			Controls.Add(lvBestellungen);
			Controls.Add(laSumme);
			lvBestellungen.BringToFront();
			Text = Sprachtools.Translate("Bestellobligoliste");
			ClientSize = new System.Drawing.Size(760, 460);
		}

		protected override void Neuladen()
		{
			posten.Clear();
			posten.AddRange(Laden(user.Datenbankverbindung));
			lvBestellungen.BeginUpdate();
			lvBestellungen.Items.Clear();
			foreach (BestellobligoPosten p in posten)
			{
				ListViewItem li = new ListViewItem(new string[] {
					p.LieferantNummer, p.Lieferant, p.BelegNummer.ToString(),
					p.Erstellt.HasValue ? p.Erstellt.Value.ToShortDateString() : "",
					p.Fällig.HasValue ? p.Fällig.Value.ToShortDateString() : "",
					p.Wert.ToString("N2") });
				li.Tag = p;
				lvBestellungen.Items.Add(li);
			}
			lvBestellungen.EndUpdate();
			laSumme.Text = Sprachtools.Translate("Summe offener Bestellungen: {0}", Summe.ToString("N2"));
		}
	}
}
