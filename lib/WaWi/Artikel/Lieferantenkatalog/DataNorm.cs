using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Lieferantenkatalog
{
	/// <summary>
	/// Leser für DATANORM-Dateien der Versionen 4 und 5 (Sätze mit ';' getrennt, Preise in Cent):
	/// Vorlaufsatz V, Artikelsätze A und B, Langtextsätze T und Rabattsätze R einer Artikeldatei,
	/// Preissätze P einer Preisdatei. Mit Version 0 wird die Version am Vorlaufsatz erkannt.
	/// </summary>
	public class DataNorm : LieferantenkatalogModul.NormBasisklasse
	{
		public string preisfehler = "";									// Fehlertext beim Laden einer Preisdatei
		public List<Preisobjekt> positionen = new List<Preisobjekt>();	// Preissätze der Preisdatei

		private bool tDatenWarnung;
		private Dictionary<string, decimal> rabattgruppen = new Dictionary<string, decimal>();	// Rabattgruppe -> Rabatt in %
		private Dictionary<string, string> rabatttexte = new Dictionary<string, string>();
		private List<Klasse_Daten> artikel = new List<Klasse_Daten>();
		private Dictionary<Klasse_Daten, string> artikelRabattgruppe = new Dictionary<Klasse_Daten, string>();

		public override bool T_DatenWarnung
		{
			get { return tDatenWarnung; }
			set { tDatenWarnung = value; }
		}

		public override bool R_Daten_vorhanden
		{
			get { return rabattgruppen.Count > 0; }
		}

		protected override void delete_all()
		{
			positionen.Clear();
			rabattgruppen.Clear();
			rabatttexte.Clear();
			artikel.Clear();
			artikelRabattgruppe.Clear();
		}

		private static string[] ZeilenLesen(string FileName)
		{
			Encoding Kodierung;
			try
			{
				Kodierung = Encoding.GetEncoding(437);	// DATANORM-Dateien sind im DOS-Zeichensatz geschrieben
			}
			catch (Exception)
			{
				Kodierung = Encoding.Default;
			}
			return File.ReadAllLines(FileName, Kodierung);
		}

		/// <summary>
		/// Liest eine Artikel- oder Preisdatei. Falsch, wenn kein gültiger Vorlaufsatz der gewählten Version
		/// (Version 0: 4 oder 5) gefunden wurde oder die Datei weder Artikel- noch Preissätze enthält.
		/// </summary>
		public override bool FileName(string FileName)
		{
			byte gewählt = version;
			Delete_All();
			version = gewählt;
			if (!File.Exists(FileName))
				return false;
			string[] Zeilen = ZeilenLesen(FileName);
			byte erkannt = 0;
			foreach (string Zeile in Zeilen)
			{
				if (Zeile.Length > 0 && char.ToUpper(Zeile[0]) == 'V')
				{
					erkannt = VorlaufsatzLesen(Zeile);
					break;
				}
			}
			if (erkannt == 0 || (gewählt != 0 && gewählt != erkannt))
			{
				Delete_All();
				version = gewählt;
				return false;
			}
			version = erkannt;

			Dictionary<string, Klasse_Daten> NachNummer = new Dictionary<string, Klasse_Daten>();
			Dictionary<Klasse_Daten, string> Textschlüssel = new Dictionary<Klasse_Daten, string>();
			Dictionary<string, StringBuilder> Texte = new Dictionary<string, StringBuilder>();
			for (int Nr = 0; Nr < Zeilen.Length; Nr++)
			{
				string Zeile = Zeilen[Nr];
				if (Zeile.Trim().Length == 0)
					continue;
				string[] f = Zeile.Split(';');
				switch (char.ToUpper(Zeile[0]))
				{
					case 'V':
						break;
					case 'A':
						ASatz(f, NachNummer, Textschlüssel);
						break;
					case 'B':
						BSatz(f, NachNummer);
						break;
					case 'T':
						TSatz(f, Texte);
						break;
					case 'R':
						RSatz(f);
						break;
					case 'P':
						PSatz(f);
						break;
					default:
						Error.Add(Sprachtools.Translate("Unbekannten Satztyp gefunden in Zeile {0} ->", Nr + 1) + Zeile + Sprachtools.Translate("\n - Zeile wird nicht verwendet!"));
						break;
				}
			}

			foreach (Klasse_Daten Neu in artikel)
			{
				string Schlüssel;
				if (Textschlüssel.TryGetValue(Neu, out Schlüssel))
				{
					StringBuilder Text;
					if (Texte.TryGetValue(Schlüssel, out Text))
						Neu.langtext = Text.ToString();
					else if (tDatenWarnung)
						Error.Add(Sprachtools.Translate("Für Artikelnummer {0} fehlt der Langtext '{1}'!", Neu.artikelnummer, Schlüssel));
				}
				Add(Neu);
			}
			RabatteSetzen();
			if (artikel.Count == 0 && positionen.Count == 0)
			{
				preisfehler = Sprachtools.Translate("Die Datei enthält weder Artikel- noch Preissätze!");
				return false;
			}
			anzahlArtikel = (uint)(artikel.Count > 0 ? artikel.Count : positionen.Count);
			return true;
		}

		/// <summary>
		/// Vorlaufsatz: DATANORM 4 mit festen Spalten (V, Leerzeichen, Datum TTMMJJ, drei Infotexte zu 40/40/35
		/// Zeichen, Version "04", Währung), DATANORM 5 mit ';' (V;050;…, Datum TTMMJJ(JJ), Währung und Infotexte).
		/// Gibt die erkannte Version zurück, 0 wenn keine.
		/// </summary>
		private byte VorlaufsatzLesen(string Zeile)
		{
			if (Zeile.Length > 1 && Zeile[1] == ';')
			{
				string[] f = Zeile.Split(';');
				if (f.Length < 2 || f[1].Trim().Length < 2)
					return 0;
				byte v;
				if (!byte.TryParse(f[1].Trim().Substring(0, 2), out v) || (v != 4 && v != 5))
					return 0;
				StringBuilder Infotext = new StringBuilder();
				for (int i = 2; i < f.Length; i++)
				{
					string Wert = f[i].Trim();
					if (datum == null && DatumLesen(Wert))
						continue;
					if (währung == null && Wert.Length == 3 && Wert.ToUpper() == Wert && char.IsLetter(Wert[0]))
						währung = Wert;
					else if (Wert.Length > 0)
						Infotext.Append(Infotext.Length > 0 ? "\n" : "").Append(Wert);
				}
				info = Infotext.ToString();
				return DatumPrüfen() ? v : (byte)0;
			}
			if (Zeile.Length < 125 || Zeile.Substring(123, 2) != "04")
				return 0;
			DatumLesen(Zeile.Substring(2, 6));
			info = (Zeile.Substring(8, 40).Trim() + "\n" + Zeile.Substring(48, 40).Trim() + "\n" + Zeile.Substring(88, 35).Trim()).Trim();
			währung = Zeile.Length >= 128 ? Zeile.Substring(125, 3).Trim() : Zeile.Substring(125).Trim();
			return DatumPrüfen() ? (byte)4 : (byte)0;
		}

		// Datum TTMMJJ oder TTMMJJJJ als TT.MM.JJJJ ablegen (so lesen es die Aufrufer)
		private bool DatumLesen(string Wert)
		{
			DateTime d;
			if (Wert.Length == 6 && DateTime.TryParseExact(Wert, "ddMMyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
				|| Wert.Length == 8 && DateTime.TryParseExact(Wert, "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
			{
				datum = d.ToString("dd.MM.yyyy");
				return true;
			}
			return false;
		}

		private bool DatumPrüfen()
		{
			if (datum != null)
				return true;
			Error.Add(Sprachtools.Translate("Der Vorlaufsatz enthält kein gültiges Datum!"));
			return false;
		}

		private static string Feld(string[] f, int i)
		{
			return i < f.Length ? f[i].Trim() : "";
		}

		private static bool Löschsatz(string[] f)
		{
			return Feld(f, 1).ToUpper() == "L";
		}

		private Klasse_Daten Artikel(string Nummer, Dictionary<string, Klasse_Daten> NachNummer)
		{
			Klasse_Daten Neu;
			if (!NachNummer.TryGetValue(Nummer, out Neu))
			{
				Neu = new Klasse_Daten();
				Neu.artikelnummer = Nummer;
				Neu.einheit = "";
				NachNummer.Add(Nummer, Neu);
			}
			return Neu;
		}

		// Preis in Cent (zwei Nachkommastellen ohne Trennzeichen)
		private decimal Preis(string Wert, byte Meldung)
		{
			TestAufZahl(ref Wert, Meldung);
			return Convert.ToDecimal(Wert) / 100;
		}

		/// <summary>
		/// A;Verarbeitungskennzeichen;Artikelnummer;Textkennzeichen;Kurztext1;Kurztext2;Preiskennzeichen;
		/// Preiseinheit;Mengeneinheit;Preis;Rabattgruppe;Hauptwarengruppe;Langtextschlüssel
		/// </summary>
		private void ASatz(string[] f, Dictionary<string, Klasse_Daten> NachNummer, Dictionary<Klasse_Daten, string> Textschlüssel)
		{
			string Nummer = Feld(f, 2);
			if (Nummer.Length == 0 || Löschsatz(f))
				return;
			Klasse_Daten Neu = Artikel(Nummer, NachNummer);
			if (!artikel.Contains(Neu))
				artikel.Add(Neu);
			Neu.kurztext1 = Feld(f, 4);
			Neu.kurztext2 = Feld(f, 5);
			Neu.preiskennzeichen = Feld(f, 6);
			string Wert = Feld(f, 7);
			TestAufZahl(ref Wert, 6);
			Neu.preiseinheit = Convert.ToInt32(Wert);	// 0 = 1, 1 = 10, 2 = 100, 3 = 1000 Einheiten
			if (Neu.preiseinheit > 3)
			{
				Error.Add(Sprachtools.Translate("Für Artikelnummer {0} wurde eine falsche Preiseinheit '{1}' angegeben!", Nummer, Neu.preiseinheit));
				Error.Add(Sprachtools.Translate(" -Wurde auf '0' geändert."));
				Neu.preiseinheit = 0;
			}
			Neu.einheit = Feld(f, 8);
			decimal p = Preis(Feld(f, 9), (byte)(Neu.preiskennzeichen == "2" ? 2 : 1));
			Neu.preis_brutto = p;
			Neu.preis_netto = p;
			artikelRabattgruppe[Neu] = Feld(f, 10);
			// Ohne Hauptwarengruppe steht der Artikel unter seiner Rabattgruppe
			Neu.topBaum = Feld(f, 11).Length > 0 ? Feld(f, 11) : Feld(f, 10).Length > 0 ? Feld(f, 10) : Sprachtools.Translate("ohne Warengruppe");
			if (Feld(f, 12).Length > 0)
				Textschlüssel[Neu] = Feld(f, 12);
		}

		/// <summary>
		/// B;Verarbeitungskennzeichen;Artikelnummer;Matchcode;Alternativ-Artikelnummer;Katalogseite;;;EAN;
		/// Anbindungsnummer;Warengruppe;Kostenart;Verpackungsmenge;Referenznummer-Kürzel;Referenznummer
		/// </summary>
		private void BSatz(string[] f, Dictionary<string, Klasse_Daten> NachNummer)
		{
			string Nummer = Feld(f, 2);
			if (Nummer.Length == 0 || Löschsatz(f))
				return;
			Klasse_Daten Neu = Artikel(Nummer, NachNummer);
			Neu.matchcode = Feld(f, 3);
			Neu.aartikelnummer = Feld(f, 4);
			Neu.katalogseite = Feld(f, 5);
			Neu.eanNummer = Feld(f, 8);
			Neu.baum = Feld(f, 10).Length > 0 ? Feld(f, 10) : null;
			string Wert = Feld(f, 11);
			TestAufZahl(ref Wert, 5);
			Neu.kostenart = Convert.ToInt32(Wert);
			Wert = Feld(f, 12);
			TestAufZahl(ref Wert, 4);
			Neu.verpackungsmenge = Convert.ToInt32(Wert);
			Neu.kürzel_referenznummer = Feld(f, 13);
			Neu.referenznummer = Feld(f, 14);
		}

		/// <summary>
		/// T;Verarbeitungskennzeichen;Textnummer; dann je Zeile Zeilennummer;Textkennzeichen;Text
		/// </summary>
		private void TSatz(string[] f, Dictionary<string, StringBuilder> Texte)
		{
			string Nummer = Feld(f, 2);
			if (Nummer.Length == 0 || Löschsatz(f))
				return;
			StringBuilder Text;
			if (!Texte.TryGetValue(Nummer, out Text))
				Texte.Add(Nummer, Text = new StringBuilder());
			for (int i = 5; i < f.Length; i += 3)
			{
				string Zeile = f[i].TrimEnd();
				if (Zeile.Length == 0)
					continue;
				if (Text.Length > 0)
					Text.Append("\n");
				Text.Append(Zeile);
			}
		}

		/// <summary>
		/// R;[Verarbeitungskennzeichen;]Rabattgruppe;Rabattkennzeichen;Rabatt;Text. Rabattkennzeichen 1: Rabatt in %
		/// mit zwei Nachkommastellen, 2: Multiplikator mit drei Nachkommastellen.
		/// </summary>
		private void RSatz(string[] f)
		{
			int i = Feld(f, 1).Length == 1 && char.IsLetter(Feld(f, 1)[0]) ? 2 : 1;
			string Gruppe = Feld(f, i);
			if (Gruppe.Length == 0)
				return;
			string Wert = Feld(f, i + 2);
			TestAufZahl(ref Wert, 3);
			decimal Rabatt = Feld(f, i + 1) == "2" ? (1 - Convert.ToDecimal(Wert) / 1000) * 100 : Convert.ToDecimal(Wert) / 100;
			rabattgruppen[Gruppe] = Rabatt;
			rabatttexte[Gruppe] = Feld(f, i + 3);
		}

		/// <summary>
		/// P;A; dann bis zu drei Blöcke zu neun Feldern: Artikelnummer;Preiskennzeichen;Preis;… (Preiskennzeichen
		/// 1: Listenpreis/Verkaufspreis, 2: Nettopreis/Einkaufspreis)
		/// </summary>
		private void PSatz(string[] f)
		{
			for (int i = 2; i < f.Length; i += 9)
			{
				string Nummer = Feld(f, i);
				string Kennzeichen = Feld(f, i + 1);
				if (Nummer.Length == 0 || (Kennzeichen != "1" && Kennzeichen != "2"))
				{
					if (i == 2)
						preisfehler = Sprachtools.Translate("Fehlerhafter Preissatz ->") + string.Join(";", f);
					break;
				}
				Preisobjekt p = new Preisobjekt();
				p.Artikelnummer = Nummer;
				p.Iseinkaufpreis = Kennzeichen == "2";
				decimal Wert = Preis(Feld(f, i + 2), (byte)(p.Iseinkaufpreis ? 2 : 1));
				if (p.Iseinkaufpreis)
					p.Einkaufspreis = Wert;
				else
					p.Verkaufspreis = Wert;
				positionen.Add(p);
			}
		}

		// Nettopreis und Rabattfaktor der Listenpreis-Artikel aus ihrer Rabattgruppe
		private void RabatteSetzen()
		{
			foreach (Klasse_Daten Neu in artikel)
			{
				string Gruppe;
				decimal Rabatt;
				if (!artikelRabattgruppe.TryGetValue(Neu, out Gruppe) || !rabattgruppen.TryGetValue(Gruppe, out Rabatt))
					continue;
				Neu.rabattInfotext = rabatttexte[Gruppe];
				if (Neu.preiskennzeichen == "2")
					continue;
				Neu.rabattfaktor = Rabatt;
				Neu.preis_netto = Neu.preis_brutto - Neu.preis_brutto * Rabatt / 100;
			}
		}

		/// <summary>
		/// Liest eine Rabattdatei (R-Sätze) und setzt die Rabatte der geladenen Artikel.
		/// </summary>
		public override bool laden_R_Daten(string fileName)
		{
			if (!File.Exists(fileName))
				return false;
			foreach (string Zeile in ZeilenLesen(fileName))
			{
				if (Zeile.Length > 0 && char.ToUpper(Zeile[0]) == 'R')
					RSatz(Zeile.Split(';'));
			}
			RabatteSetzen();
			return rabattgruppen.Count > 0;
		}

		/// <summary>
		/// Nur Ziffern sind erlaubt; sonst Fehlermeldung und der Wert wird 0.
		/// </summary>
		protected override void TestAufZahl(ref string Text, byte Meldung)
		{
			if (Text == null || Text.Length == 0)
			{
				Text = "0";
				return;
			}
			foreach (char c in Text)
			{
				if (c < '0' || c > '9')
				{
					string[] Namen = { "Unbekannter Wert", "Bruttopreis", "Nettopreis", "Rabattfaktor", "Verpackungsmenge", "Kostenart", "Preiseinheit" };
					Error.Add(Sprachtools.Translate("Fehler im File ") + Sprachtools.Translate(Namen[Meldung < Namen.Length ? Meldung : 0])
						+ Sprachtools.Translate(" erwartet,'{0}' erhalten.\n -Wert wurde auf '0' geändert!", Text));
					Text = "0";
					return;
				}
			}
		}
	}
}
