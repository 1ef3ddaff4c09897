using System;
using System.Collections.Generic;
using System.Reflection;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Artikel.Gebindeverwaltung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Optionen;
using WaWi.Artikel.Rabatte;
using WaWi.Artikel.Reststückverwaltung;
using WaWi.Geschäftspartner;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Artikel.Artikelstamm
{
	/// <summary>
	/// Eine Variante eines Basisartikels: eine Zeile der Tabelle varianten (Nummer, Texte, Preislisten,
	/// Einkaufspreise, Maße, Bestände). Jeder Basisartikel hat mindestens eine Variante, die erste
	/// (kleinste VariantenID) ist seine DefaultVariante. Eine Variante meldet sich beim Anlegen selbst
	/// in der Variantenliste ihres Basisartikels an (<see cref="BasisArtikel.AddVariante"/>).
	/// Gespeichert wird sie mit dem Basisartikel (<see cref="Save"/>).
	/// </summary>
	public class Artikel : IDatensatz, IDatabaseRow, IPrüfling
	{
		/// <summary>
		/// Ein Einkauf der Variante (Wareneingang einer Bestellposition) mit Preis, Menge und dem
		/// Einkaufsfaktor, der damals galt.
		/// </summary>
		public class EkpEintrag
		{
			public DateTime Datum;
			public decimal Preis;
			public decimal Menge;
			public decimal EKMengeProEKP;
			public decimal FaktorEkZuLager;
			public bool bFaktorLagerZuEk;
			public Einheit EkEinheit;
			public string LieferantenBez;
		}

		private static readonly Dictionary<int, Artikel> cache = new Dictionary<int, Artikel>();
		private static bool cacheDataFromDB;

		private DB_Connection dbConn;
		private BasisArtikel basisArtikel;
		private int basisArtikelID;
		private int variantenID;
		private bool isnew;
		private bool modified;
		private ArtikelHistory history;

		private string artikelnummer = "";
		private string artikelnummer2 = "";
		private string basisartikelArtikelnummer = "";
		private string bezeichnung = "";
		private string beschreibung = "";
		private string herstellernummer = "";
		private string addon = "";
		private string barcode = "";
		private string abc = "";
		private int artikelbezeichnungID;
		private int artikelbezeichnung2ID;
		private MehrsprachenText artikelbezeichnungSprachvarianten;
		private MehrsprachenText artikelbezeichnung2Sprachvarianten;
		private bool löschsperre;
		private bool gebindeverwaltung;
		private bool reststückverwaltung;
		private bool nummernverwaltungInLager;
		private decimal[] preisListe = new decimal[6];
		private decimal ekZuschlag;
		private decimal ep;
		private decimal letzterEKP;
		private decimal ekpManuell;
		private decimal letzterEKPHauptlief;
		private decimal gesamtpreis;
		private decimal gesamtmenge;
		private decimal inventurwert;
		private decimal tendenz;
		private ZephirDate dateTendenz;
		private ZephirDate dateSchema;
		private ZephirDate dateLetzterEKP;
		private decimal aktionspreis;
		private ZephirDate aktionspreisGültigVon;
		private ZephirDate aktionspreisGültigBis;
		private WertEinheit gewicht;
		private WertEinheit länge;
		private WertEinheit breite;
		private WertEinheit höhe;
		private WertEinheit vorlaufBestellung;
		private ZephirDate gültigAb;
		private ZephirDate gültigBis;
		private ZephirDate inventurAbschluss;
		private int technologieID;
		private int werkzeugID;
		private int prüfplanID;
		private int defaultLagerplatzID;
		private LagerPlatz defaultLager;
		private decimal bestand;
		private decimal bestellt;
		private decimal reserviert;
		private decimal verfügt;
		private decimal produziert;
		private decimal retoureEK;
		private decimal retoureVK;
		private bool cacheEKP;
		private decimal? durchschnittAllerEKP;
		private bool? einkaufKonsignation;
		private bool? verkaufKonsignation;
		private SortedList<int, VariantenOptionsWert2> optionsWerte;
		private List<Gebindeträger> gebindeträger;
		private List<Gebindedefinition> gebindedefinitionen;
		private List<Reststück> reststücke;
		private LaufnummerAlpha laufendeNummer;

		/// <summary>
		/// Kundenartikelstamm, aus dem die Variante gerade kommt (0: keiner). Wird von Kundenkatalog und
		/// Belegpositionen gesetzt und nicht gespeichert.
		/// </summary>
		public int KundenArtikelstammID;

		/// <summary>Die Artikelnummer des Kunden zum <see cref="KundenArtikelstammID"/>; nicht gespeichert.</summary>
		public string Kundenartikelnummer = "";

		/// <summary>
		/// Lagerplatz, den ein Aufrufer für die nächste Buchung vorgibt; ohne Vorgabe das Standardlager.
		/// </summary>
		private LagerPlatz tempDefaultLager;

		public Artikel()
		{
			dbConn = User.Current.Datenbankverbindung;
			isnew = true;
		}

		/// <summary>
		/// Die Standardvariante (kleinste VariantenID) des Basisartikels; hat er noch keine, eine neue,
		/// die beim Speichern angelegt wird.
		/// </summary>
		public Artikel(BasisArtikel BasisArtikel)
		{
			dbConn = User.Current.Datenbankverbindung;
			basisArtikel = BasisArtikel;
			basisArtikelID = BasisArtikel.ID;
			object id = dbConn.getScalar("SELECT MIN(VariantenID) FROM varianten WHERE BasisArtikelID=@ba",
				new Parameter("ba", basisArtikelID));
			if (id == null || id is DBNull)
			{
				isnew = true;
				modified = true;
			}
			else
			{
				variantenID = Convert.ToInt32(id);
				Load(false);
			}
			BasisArtikel.AddVariante(this);
		}

		public Artikel(BasisArtikel BasisArtikel, int VariantenID)
		{
			dbConn = User.Current.Datenbankverbindung;
			basisArtikel = BasisArtikel;
			basisArtikelID = BasisArtikel.ID;
			variantenID = VariantenID;
			Load(false);
			BasisArtikel.AddVariante(this);
		}

		/// <summary>
		/// Kopie einer Variante für den (neuen) Basisartikel <paramref name="BasisArtikel"/>. Die Zeile wird
		/// sofort angelegt, damit die Kopie eine ID hat; die Artikelnummer ist der nächste Vorschlag des
		/// Nummernkreises.
		/// </summary>
		public Artikel(Artikel CopyValue, BasisArtikel BasisArtikel, bool AuchRabatteKopieren)
			: this(CopyValue, BasisArtikel, AuchRabatteKopieren, false)
		{
		}

		/// <param name="AusVorlage">true: die Kopie ist ein neuer Artikel aus der Vorlage; sie protokolliert
		/// ihre Anlage in der Historie.</param>
		public Artikel(Artikel CopyValue, BasisArtikel BasisArtikel, bool AuchRabatteKopieren, bool AusVorlage)
		{
			dbConn = User.Current.Datenbankverbindung;
			basisArtikel = BasisArtikel;
			basisArtikelID = BasisArtikel.ID;
			WerteKopieren(CopyValue);
			laufendeNummer = ArtikelNummerVorschlagen();
			artikelnummer = laufendeNummer.Nummer;
			// Die Texte gehören der Kopie allein.
			if (CopyValue.artikelbezeichnungID > 0)
				artikelbezeichnungID = MehrsprachenText.Duplicate(dbConn, CopyValue.artikelbezeichnungID);
			if (CopyValue.artikelbezeichnung2ID > 0)
				artikelbezeichnung2ID = MehrsprachenText.Duplicate(dbConn, CopyValue.artikelbezeichnung2ID);
			variantenID = dbConn.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basisArtikelID),
				new Parameter("aArtikelNummer", artikelnummer));
			isnew = true;
			modified = true;
			Speichern();
			if (CopyValue.ID > 0)
			{
				dbConn.nonquery("INSERT INTO variantenoptionswerte (VariantenID, ArtikelOptionsWerteID) SELECT @neu, ArtikelOptionsWerteID FROM variantenoptionswerte WHERE VariantenID=@alt",
					new Parameter("neu", variantenID), new Parameter("alt", CopyValue.ID));
				if (AuchRabatteKopieren)
					RabattCollection.ArtikelRabatteKopieren(CopyValue.ID, variantenID);
			}
			if (AusVorlage)
				History.LogCreation(artikelnummer);
		}

		#region Laden und Speichern

		/// <summary>
		/// Die Variante mit der VariantenID. Ist <see cref="CacheDataFromDB"/> an, kommt eine schon
		/// gelesene Variante aus dem Zwischenspeicher.
		/// </summary>
		public static Artikel Load(int VariantenID)
		{
			if (cacheDataFromDB)
			{
				lock (cache)
				{
					if (cache.TryGetValue(VariantenID, out Artikel gespeichert))
					{
						if (!CacheDataFromDBmitPreisen)
							gespeichert.PreiseNeuLaden();
						return gespeichert;
					}
				}
			}
			Artikel artikel = LoadNoCache(VariantenID);
			if (cacheDataFromDB)
			{
				lock (cache)
					cache[VariantenID] = artikel;
			}
			return artikel;
		}

		/// <summary>Die Variante, immer frisch aus der Datenbank gelesen.</summary>
		public static Artikel LoadNoCache(int VariantenID)
		{
			Artikel artikel = new Artikel();
			artikel.isnew = false;
			artikel.variantenID = VariantenID;
			artikel.Load(false);
			return artikel;
		}

		/// <summary>Die Variante zur Artikelnummer oder null, wenn es keine gibt.</summary>
		public static Artikel TryLoad(string Artikelnummer)
		{
			if (string.IsNullOrEmpty(Artikelnummer))
				return null;
			object id = User.Current.Datenbankverbindung.getScalar("SELECT VariantenID FROM varianten WHERE aArtikelNummer=@nr",
				new Parameter("nr", Artikelnummer));
			if (id == null || id is DBNull)
				return null;
			return Load(Convert.ToInt32(id));
		}

		/// <summary>Die Variante zur Artikelnummer; gibt es keine, eine ZephirRecordNotFoundException.</summary>
		public static Artikel Load(string Artikelnummer)
		{
			Artikel artikel = TryLoad(Artikelnummer);
			if (artikel == null)
				throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Artikel {0} existiert nicht.", Artikelnummer));
			return artikel;
		}

		/// <summary>
		/// An: <see cref="Load(int)"/> merkt sich gelesene Varianten und gibt sie wieder heraus (für
		/// Importe und Überführungen, die dieselben Artikel oft lesen). Aus: der Zwischenspeicher wird
		/// geleert.
		/// </summary>
		public static bool CacheDataFromDB
		{
			get { return cacheDataFromDB; }
			set
			{
				cacheDataFromDB = value;
				if (!value)
				{
					lock (cache)
						cache.Clear();
				}
			}
		}

		/// <summary>
		/// true: auch die Preise zwischengespeicherter Varianten werden nicht neu gelesen.
		/// </summary>
		public static bool CacheDataFromDBmitPreisen { get; set; }

		/// <summary>
		/// Liest die Zeile neu. <paramref name="HistoryAus"/>: die Historie sammelt dabei nichts (so tut es
		/// das Laden ohnehin, das ist der Schalter des Basisartikels beim Sperren).
		/// </summary>
		public void Load(bool HistoryAus)
		{
			bool historyWar = history != null && history.Enabled;
			if (history != null)
				history.Enabled = false;
			try
			{
				using (DataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM varianten WHERE VariantenID=@id", new Parameter("id", variantenID)))
				{
					if (!dr.Read())
						throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Artikelvariante {0} existiert nicht.", variantenID));
					Lesen(dr);
				}
			}
			finally
			{
				if (history != null)
					history.Enabled = historyWar;
			}
			isnew = false;
			modified = false;
		}

		private void Lesen(DataReaderEx dr)
		{
			variantenID = dr.GetInt32("VariantenID");
			int ba = dr.GetNullsafeInt("BasisArtikelID");
			if (ba != basisArtikelID)
			{
				basisArtikelID = ba;
				basisArtikel = null;
			}
			defaultLagerplatzID = dr.GetNullsafeInt("DefaultLagerplatzID");
			defaultLager = null;
			artikelnummer = Text(dr, "aArtikelNummer");
			artikelnummer2 = Text(dr, "aArtikelNummer2");
			artikelbezeichnungID = dr.GetNullsafeInt("ArtikelbezeichnungID");
			artikelbezeichnung2ID = dr.GetNullsafeInt("Artikelbezeichnung2ID");
			artikelbezeichnungSprachvarianten = null;
			artikelbezeichnung2Sprachvarianten = null;
			herstellernummer = Text(dr, "aHerstellernummer");
			addon = Text(dr, "aAddon");
			basisartikelArtikelnummer = Text(dr, "aBasisartikelArtikelnummer");
			bezeichnung = Text(dr, "aBez");
			beschreibung = Text(dr, "aBeschr");
			barcode = Text(dr, "aBarcode");
			löschsperre = dr.GetNullsafeBoolean("bLoeschsperre");
			PreiseLesen(dr);
			ekZuschlag = dr.GetNullsafeDecimal("fpZuschlag");
			ep = dr.GetNullsafeDecimal("fpEP");
			letzterEKP = dr.GetNullsafeDecimal("fpLetzterEKP");
			ekpManuell = dr.GetNullsafeDecimal("fpEKPManuell");
			letzterEKPHauptlief = dr.GetNullsafeDecimal("fpLetzterEKPHauptlief");
			gesamtpreis = dr.GetNullsafeDecimal("fpGesamtpreis");
			gesamtmenge = dr.GetNullsafeDecimal("fpGesamtmenge");
			inventurwert = dr.GetNullsafeDecimal("fpInventurWert");
			tendenz = dr.GetNullsafeDecimal("fpTendenz");
			dateTendenz = dr.GetZephirDate("dateTendenz");
			dateSchema = dr.GetZephirDate("dateSchema");
			dateLetzterEKP = dr.GetZephirDate("dateLetzterEKP");
			gewicht = Maß(dr, "fpGewicht", "fpGewichtWE");
			länge = Maß(dr, "fpLaenge", "fpLaengeWE");
			breite = Maß(dr, "fpBreite", "fpBreiteWE");
			höhe = Maß(dr, "fpHoehe", "fpHoeheWE");
			vorlaufBestellung = Maß(dr, "fpOffsetBestell", "fpOffsetBestellWE");
			gültigAb = dr.GetZephirDate("dateGueltigVon");
			gültigBis = dr.GetZephirDate("dateGueltigBis");
			abc = Text(dr, "aABC");
			technologieID = dr.GetNullsafeInt("TechnologieID");
			gebindeverwaltung = dr.GetNullsafeBoolean("bGebinde");
			prüfplanID = dr.GetNullsafeInt("PruefplanID");
			werkzeugID = dr.GetNullsafeInt("WerkzeugID");
			inventurAbschluss = dr.GetZephirDate("dateInventurAbschluss");
			bestand = dr.GetNullsafeDecimal("fpBestand");
			bestellt = dr.GetNullsafeDecimal("fpBestellt");
			reserviert = dr.GetNullsafeDecimal("fpReserviert");
			verfügt = dr.GetNullsafeDecimal("fpVerfuegt");
			produziert = dr.GetNullsafeDecimal("fpProduziert");
			retoureEK = dr.GetNullsafeDecimal("fpRetoureEK");
			retoureVK = dr.GetNullsafeDecimal("fpRetoureVK");
			// Reststück- und Nummernverwaltung stehen erst in neueren Datenbanken in varianten.
			reststückverwaltung = dr.HasField("bReststueck") && dr.GetNullsafeBoolean("bReststueck");
			nummernverwaltungInLager = dr.HasField("bNummernverwaltungInLager") && dr.GetNullsafeBoolean("bNummernverwaltungInLager");
			optionsWerte = null;
			gebindeträger = null;
			gebindedefinitionen = null;
			reststücke = null;
			durchschnittAllerEKP = null;
		}

		private void PreiseLesen(DataReaderEx dr)
		{
			for (int i = 0; i < 6; i++)
				preisListe[i] = dr.GetNullsafeDecimal("fpPL" + (i + 1));
			aktionspreis = dr.GetNullsafeDecimal("fpAktionspreis");
			aktionspreisGültigVon = dr.GetZephirDate("dateAPGueltigVon");
			aktionspreisGültigBis = dr.GetZephirDate("dateAPGueltigBis");
		}

		private void PreiseNeuLaden()
		{
			if (variantenID <= 0)
				return;
			using (DataReaderEx dr = dbConn.getResultReaderEx("SELECT fpPL1, fpPL2, fpPL3, fpPL4, fpPL5, fpPL6, fpAktionspreis, dateAPGueltigVon, dateAPGueltigBis FROM varianten WHERE VariantenID=@id",
				new Parameter("id", variantenID)))
			{
				if (dr.Read())
					PreiseLesen(dr);
			}
		}

		private static string Text(DataReaderEx dr, string spalte)
		{
			return dr.IsDBNull(spalte) ? "" : dr.GetString(spalte);
		}

		private static WertEinheit Maß(DataReaderEx dr, string wert, string einheit)
		{
			int einheitID = dr.GetNullsafeInt(einheit);
			return new WertEinheit(dr.GetNullsafeDecimal(wert), einheitID > 0 ? EinheitenTabelle.GetEinheitByID(einheitID) : EinheitenTabelle.LeereEinheit);
		}

		private static object MaßWert(WertEinheit maß)
		{
			return maß == null ? 0m : maß.Wert;
		}

		private static object MaßEinheit(WertEinheit maß)
		{
			return maß == null || maß.AktEinheit == null || maß.AktEinheit.ID <= 0 ? DBNull.Value : maß.AktEinheit.ID;
		}

		/// <summary>
		/// Schreibt die Zeile (eine neue wird angelegt), die Texte und die Historie. Der Basisartikel ruft
		/// das für alle Varianten in seiner Transaktion auf.
		/// </summary>
		public void Save()
		{
			if (!isnew && !modified)
			{
				if (history != null)
					history.Save();
				return;
			}
			if (variantenID <= 0)
			{
				variantenID = dbConn.InsertValues_ID("varianten", new Parameter("BasisArtikelID", BasisArtikelID),
					new Parameter("aArtikelNummer", artikelnummer));
				History.LogCreation(artikelnummer);
			}
			Speichern();
			if (laufendeNummer != null && !string.IsNullOrEmpty(artikelnummer))
				laufendeNummer.Save(artikelnummer);
			if (history != null)
				history.Save();
			isnew = false;
			modified = false;
		}

		private void Speichern()
		{
			if (artikelbezeichnungSprachvarianten != null)
			{
				artikelbezeichnungSprachvarianten.Save();
				artikelbezeichnungID = artikelbezeichnungSprachvarianten.ID;
			}
			if (artikelbezeichnung2Sprachvarianten != null)
			{
				artikelbezeichnung2Sprachvarianten.Save();
				artikelbezeichnung2ID = artikelbezeichnung2Sprachvarianten.ID;
			}
			List<Parameter> werte = new List<Parameter>
			{
				new Parameter("BasisArtikelID", BasisArtikelID),
				new Parameter("DefaultLagerplatzID", DB_Connection.NullsafeInt(defaultLagerplatzID)),
				new Parameter("aArtikelNummer", artikelnummer),
				new Parameter("aArtikelNummer2", artikelnummer2),
				new Parameter("ArtikelbezeichnungID", DB_Connection.NullsafeInt(artikelbezeichnungID)),
				new Parameter("Artikelbezeichnung2ID", DB_Connection.NullsafeInt(artikelbezeichnung2ID)),
				new Parameter("aHerstellernummer", herstellernummer),
				new Parameter("aAddon", addon),
				new Parameter("aBasisartikelArtikelnummer", basisartikelArtikelnummer),
				new Parameter("aBez", bezeichnung),
				new Parameter("aBeschr", beschreibung),
				new Parameter("aBarcode", barcode),
				new Parameter("bLoeschsperre", löschsperre),
				new Parameter("fpPL1", preisListe[0]),
				new Parameter("fpPL2", preisListe[1]),
				new Parameter("fpPL3", preisListe[2]),
				new Parameter("fpPL4", preisListe[3]),
				new Parameter("fpPL5", preisListe[4]),
				new Parameter("fpPL6", preisListe[5]),
				new Parameter("fpZuschlag", ekZuschlag),
				new Parameter("fpEP", ep),
				new Parameter("fpLetzterEKP", letzterEKP),
				new Parameter("fpEKPManuell", ekpManuell),
				new Parameter("fpLetzterEKPHauptlief", letzterEKPHauptlief),
				new Parameter("fpGesamtpreis", gesamtpreis),
				new Parameter("fpGesamtmenge", gesamtmenge),
				new Parameter("fpInventurWert", inventurwert),
				new Parameter("fpTendenz", tendenz),
				new Parameter("dateTendenz", dateTendenz),
				new Parameter("dateSchema", dateSchema),
				new Parameter("dateLetzterEKP", dateLetzterEKP),
				new Parameter("fpAktionspreis", aktionspreis),
				new Parameter("dateAPGueltigVon", aktionspreisGültigVon),
				new Parameter("dateAPGueltigBis", aktionspreisGültigBis),
				new Parameter("fpGewicht", MaßWert(gewicht)),
				new Parameter("fpGewichtWE", MaßEinheit(gewicht)),
				new Parameter("fpLaenge", MaßWert(länge)),
				new Parameter("fpLaengeWE", MaßEinheit(länge)),
				new Parameter("fpBreite", MaßWert(breite)),
				new Parameter("fpBreiteWE", MaßEinheit(breite)),
				new Parameter("fpHoehe", MaßWert(höhe)),
				new Parameter("fpHoeheWE", MaßEinheit(höhe)),
				new Parameter("fpOffsetBestell", MaßWert(vorlaufBestellung)),
				new Parameter("fpOffsetBestellWE", MaßEinheit(vorlaufBestellung)),
				new Parameter("dateGueltigVon", gültigAb),
				new Parameter("dateGueltigBis", gültigBis),
				new Parameter("aABC", abc),
				new Parameter("TechnologieID", DB_Connection.NullsafeInt(technologieID)),
				new Parameter("bGebinde", gebindeverwaltung),
				new Parameter("PruefplanID", DB_Connection.NullsafeInt(prüfplanID)),
				new Parameter("WerkzeugID", DB_Connection.NullsafeInt(werkzeugID)),
				new Parameter("dateInventurAbschluss", inventurAbschluss)
			};
			dbConn.UpdateValues("varianten", "VariantenID=" + variantenID, werte.ToArray());
			if (optionsWerte != null)
			{
				foreach (VariantenOptionsWert2 wert in optionsWerte.Values)
				{
					if (wert != null && (wert.Modified || wert.IsNew))
						wert.Save();
				}
			}
		}

		/// <summary>Löscht die Zeile samt Optionswerten und Lagervarianten.</summary>
		public void Delete()
		{
			if (variantenID <= 0)
				return;
			if (löschsperre)
				throw new ApplicationException(Sprachtools.Translate("Die Artikelvariante {0} ist gegen Löschen gesperrt.", artikelnummer));
			dbConn.nonquery("DELETE FROM variantenoptionswerte WHERE VariantenID=@id", new Parameter("id", variantenID));
			dbConn.nonquery("DELETE FROM lagervariante WHERE VariantenID=@id", new Parameter("id", variantenID));
			dbConn.nonquery("DELETE FROM varianten WHERE VariantenID=@id", new Parameter("id", variantenID));
			// BasisArtikel.Delete löscht, bis seine Varianten leer sind: die gelöschte nimmt sich heraus.
			if (basisArtikel != null && basisArtikel.Varianten.Contains(this))
				basisArtikel.Varianten.Remove(this);
			lock (cache)
				cache.Remove(variantenID);
			variantenID = 0;
			isnew = true;
			modified = false;
		}

		/// <summary>Verwirft die Änderungen: eine gespeicherte Variante wird neu gelesen.</summary>
		public void Reject()
		{
			if (variantenID > 0 && !isnew)
				Load(false);
			modified = false;
		}

		public void SetModified()
		{
			modified = true;
		}

		public bool IsNew => isnew;

		public bool Modified => modified;

		private void Ändern(string feld, object alt, object neu)
		{
			if (Equals(alt, neu))
				return;
			History.OnUpdateValue(Sprachtools.Translate(feld), alt, neu);
			modified = true;
		}

		private void WerteKopieren(Artikel v)
		{
			artikelnummer2 = v.artikelnummer2;
			bezeichnung = v.bezeichnung;
			beschreibung = v.beschreibung;
			herstellernummer = v.herstellernummer;
			addon = v.addon;
			basisartikelArtikelnummer = v.basisartikelArtikelnummer;
			barcode = "";
			löschsperre = false;
			Array.Copy(v.preisListe, preisListe, 6);
			ekZuschlag = v.ekZuschlag;
			ep = v.ep;
			letzterEKP = v.letzterEKP;
			ekpManuell = v.ekpManuell;
			letzterEKPHauptlief = v.letzterEKPHauptlief;
			inventurwert = v.inventurwert;
			tendenz = v.tendenz;
			dateTendenz = v.dateTendenz;
			dateSchema = v.dateSchema;
			dateLetzterEKP = v.dateLetzterEKP;
			aktionspreis = v.aktionspreis;
			aktionspreisGültigVon = v.aktionspreisGültigVon;
			aktionspreisGültigBis = v.aktionspreisGültigBis;
			gewicht = v.gewicht == null ? null : new WertEinheit(v.gewicht);
			länge = v.länge == null ? null : new WertEinheit(v.länge);
			breite = v.breite == null ? null : new WertEinheit(v.breite);
			höhe = v.höhe == null ? null : new WertEinheit(v.höhe);
			vorlaufBestellung = v.vorlaufBestellung == null ? null : new WertEinheit(v.vorlaufBestellung);
			gültigAb = v.gültigAb;
			gültigBis = v.gültigBis;
			abc = v.abc;
			technologieID = v.technologieID;
			gebindeverwaltung = v.gebindeverwaltung;
			prüfplanID = v.prüfplanID;
			werkzeugID = v.werkzeugID;
			defaultLagerplatzID = v.defaultLagerplatzID;
		}

		/// <summary>Übernimmt die ID einer Vorlage (die Vorlage wird so zur neuen Variante).</summary>
		public void SetVariantenID(int VariantenID)
		{
			variantenID = VariantenID;
			isnew = VariantenID <= 0;
		}

		#endregion

		#region Kennung und Basisartikel

		public int ID => variantenID;

		public int VariantenID => variantenID;

		public int BasisArtikelID => basisArtikel != null ? basisArtikel.ID : basisArtikelID;

		/// <summary>Der Basisartikel; wird beim ersten Zugriff gelesen.</summary>
		public BasisArtikel BasisArtikel
		{
			get
			{
				if (basisArtikel == null && basisArtikelID > 0)
					basisArtikel = new BasisArtikel(User.Current, basisArtikelID);
				return basisArtikel;
			}
		}

		/// <summary>true, wenn dies die Standardvariante (kleinste VariantenID) ihres Basisartikels ist.</summary>
		public bool IsDefault
		{
			get
			{
				if (basisArtikelID <= 0 && basisArtikel == null)
					return true;
				object min = dbConn.getScalar("SELECT MIN(VariantenID) FROM varianten WHERE BasisArtikelID=@ba", new Parameter("ba", BasisArtikelID));
				return min == null || min is DBNull || variantenID <= 0 || Convert.ToInt32(min) == variantenID;
			}
		}

		public ArtikelHistory History
		{
			get
			{
				if (history == null)
					history = new ArtikelHistory(this);
				return history;
			}
		}

		public string Artikelnummer
		{
			get { return artikelnummer; }
			set
			{
				value = value ?? "";
				if (artikelnummer == value)
					return;
				if (variantenID > 0)
					History.AendereNummer(artikelnummer, value);
				artikelnummer = value;
				modified = true;
			}
		}

		public string Nummer => artikelnummer;

		/// <summary>Die Artikelnummer, wie sie auf Belegen steht.</summary>
		public string QualifizierteNummer => artikelnummer;

		public string Artikelnummer2
		{
			get { return artikelnummer2; }
			set { Ändern("Artikelnummer 2", artikelnummer2, value ?? ""); artikelnummer2 = value ?? ""; }
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { Ändern("Bezeichnung", bezeichnung, value ?? ""); bezeichnung = value ?? ""; }
		}

		public string Beschreibung
		{
			get { return beschreibung; }
			set { Ändern("Beschreibung", beschreibung, value ?? ""); beschreibung = value ?? ""; }
		}

		/// <summary>Die Bezeichnung in den Sprachen (null, solange keine angelegt ist).</summary>
		public MehrsprachenText ArtikelbezeichnungSprachvarianten
		{
			get
			{
				if (artikelbezeichnungSprachvarianten == null && artikelbezeichnungID > 0)
					artikelbezeichnungSprachvarianten = new MehrsprachenText(artikelbezeichnungID);
				return artikelbezeichnungSprachvarianten;
			}
			set { artikelbezeichnungSprachvarianten = value; modified = true; }
		}

		public MehrsprachenText Artikelbezeichnung2Sprachvarianten
		{
			get
			{
				if (artikelbezeichnung2Sprachvarianten == null && artikelbezeichnung2ID > 0)
					artikelbezeichnung2Sprachvarianten = new MehrsprachenText(artikelbezeichnung2ID);
				return artikelbezeichnung2Sprachvarianten;
			}
			set { artikelbezeichnung2Sprachvarianten = value; modified = true; }
		}

		public string Herstellernummer
		{
			get { return herstellernummer; }
			set { Ändern("Herstellernummer", herstellernummer, value ?? ""); herstellernummer = value ?? ""; }
		}

		public string Addon
		{
			get { return addon; }
			set { Ändern("Addon", addon, value ?? ""); addon = value ?? ""; }
		}

		/// <summary>true, wenn das Addon der Variante das Addon eines Optionswerts enthält.</summary>
		public bool AddOnVorhanden(string AddOn)
		{
			return !string.IsNullOrEmpty(AddOn) && (addon ?? "").IndexOf(AddOn, StringComparison.Ordinal) >= 0;
		}

		public string Barcode
		{
			get { return barcode; }
			set { Ändern("Barcode", barcode, value ?? ""); barcode = value ?? ""; }
		}

		public bool Löschsperre
		{
			get { return löschsperre; }
			set { Ändern("Löschsperre", löschsperre, value); löschsperre = value; }
		}

		public string Zeichnungsnummer => BasisArtikel == null ? "" : BasisArtikel.Zeichnungsnummer;

		/// <summary>Die Zeichnungsnummer des Basisartikels zur Artikelnummer ("" ohne Treffer).</summary>
		public static string GetZeichnungsnummer(string Artikelnummer)
		{
			object nr = User.Current.Datenbankverbindung.getScalar(
				"SELECT ba.aZeichnungsnummer FROM varianten v JOIN basisartikel ba ON ba.BasisArtikelID=v.BasisArtikelID WHERE v.aArtikelNummer=@nr",
				new Parameter("nr", Artikelnummer ?? ""));
			return nr == null || nr is DBNull ? "" : nr.ToString();
		}

		/// <summary>Die Artikelnummer der Variante ("" ohne Treffer).</summary>
		public static string GetArtikelnummer(int VariantenID)
		{
			object nr = User.Current.Datenbankverbindung.getScalar("SELECT aArtikelNummer FROM varianten WHERE VariantenID=@id",
				new Parameter("id", VariantenID));
			return nr == null || nr is DBNull ? "" : nr.ToString();
		}

		/// <summary>Der nächste freie Vorschlag aus dem Nummernkreis der Artikelnummern.</summary>
		public static LaufnummerAlpha ArtikelNummerVorschlagen()
		{
			return new LaufnummerAlpha(NummerTyp.Artikelnummer, "varianten", "aArtikelNummer");
		}

		/// <summary>
		/// Der Nummernkreis, aus dem die Artikelnummer dieser (neuen) Variante kommt; null bei einer
		/// gespeicherten Nummer.
		/// </summary>
		public LaufnummerAlpha LaufendeNummer => laufendeNummer;

		public bool EinmalArtikel => BasisArtikel != null && BasisArtikel.ArtikelTyp == ArtikelTyp.EinmalArtikel;

		public string ABCTypDisposition
		{
			get { return abc; }
			set { Ändern("ABC", abc, value ?? ""); abc = value ?? ""; }
		}

		public bool Gebindeverwaltung
		{
			get { return gebindeverwaltung; }
			set { Ändern("Gebindeverwaltung", gebindeverwaltung, value); gebindeverwaltung = value; }
		}

		public bool Reststückverwaltung
		{
			get { return reststückverwaltung; }
			set { Ändern("Reststückverwaltung", reststückverwaltung, value); reststückverwaltung = value; }
		}

		/// <summary>Reststücke tragen eine eigene Nummer im Lager.</summary>
		public bool NummernverwaltungInLager
		{
			get { return nummernverwaltungInLager; }
			set { Ändern("Nummernverwaltung im Lager", nummernverwaltungInLager, value); nummernverwaltungInLager = value; }
		}

		/// <summary>Konsignation im Einkauf; ohne eigene Vorgabe die des Basisartikels.</summary>
		public bool EinkaufKonsignation
		{
			get { return einkaufKonsignation ?? (BasisArtikel != null && BasisArtikel.EinkaufKonsignation); }
			set { einkaufKonsignation = value; }
		}

		public bool VerkaufKonsignation
		{
			get { return verkaufKonsignation ?? (BasisArtikel != null && BasisArtikel.VerkaufKonsignation); }
			set { verkaufKonsignation = value; }
		}

		/// <summary>Die Optionswerte der Variante, nach der Position der Option.</summary>
		public SortedList<int, VariantenOptionsWert2> OptionsWerte
		{
			get
			{
				if (optionsWerte == null)
					optionsWerte = variantenID > 0 ? VariantenOptionsWert2.AlleVariantenWerte(this) : new SortedList<int, VariantenOptionsWert2>();
				return optionsWerte;
			}
		}

		public bool EinOptionswertIstGesetzt()
		{
			foreach (VariantenOptionsWert2 wert in OptionsWerte.Values)
			{
				if (wert != null)
					return true;
			}
			return false;
		}

		#endregion

		#region Preise

		/// <summary>Die sechs Verkaufspreislisten (Index 0 bis 5), in BruttoNetto des Basisartikels.</summary>
		public decimal[] PreisListe
		{
			get { return preisListe; }
			set
			{
				decimal[] neu = new decimal[6];
				if (value != null)
					Array.Copy(value, neu, Math.Min(6, value.Length));
				for (int i = 0; i < 6; i++)
					Ändern("Preisliste " + (i + 1), preisListe[i], neu[i]);
				preisListe = neu;
			}
		}

		public decimal Aktionspreis
		{
			get { return aktionspreis; }
			set { Ändern("Aktionspreis", aktionspreis, value); aktionspreis = value; }
		}

		public ZephirDate AktionspreisGültigVon
		{
			get { return aktionspreisGültigVon; }
			set { Ändern("Aktionspreis gültig von", aktionspreisGültigVon, value); aktionspreisGültigVon = value; }
		}

		public ZephirDate AktionspreisGültigBis
		{
			get { return aktionspreisGültigBis; }
			set { Ändern("Aktionspreis gültig bis", aktionspreisGültigBis, value); aktionspreisGültigBis = value; }
		}

		/// <summary>Zuschlag auf den Einkaufspreis in Prozent.</summary>
		public decimal EkZuschlag
		{
			get { return ekZuschlag; }
			set { Ändern("EK-Zuschlag", ekZuschlag, value); ekZuschlag = value; }
		}

		/// <summary>Der Einstandspreis (EP).</summary>
		public decimal EP
		{
			get { return ep; }
			set { Ändern("Einstandspreis", ep, value); ep = value; }
		}

		public decimal LetzterEKP
		{
			get { return letzterEKP; }
			set { Ändern("Letzter EKP", letzterEKP, value); letzterEKP = value; }
		}

		public decimal EKPmanuell
		{
			get { return ekpManuell; }
			set { Ändern("EKP manuell", ekpManuell, value); ekpManuell = value; }
		}

		public decimal LetzterEKPHauptlief
		{
			get { return letzterEKPHauptlief; }
			set { Ändern("Letzter EKP Hauptlieferant", letzterEKPHauptlief, value); letzterEKPHauptlief = value; }
		}

		/// <summary>Durchschnitt der Lagerwerte: Gesamtpreis durch Gesamtmenge der Einkäufe.</summary>
		public decimal DurchschnittEKP => gesamtmenge == 0 ? letzterEKP : gesamtpreis / gesamtmenge;

		/// <summary>Durchschnitt aller Einkaufspreise der Variante (ungewichtet).</summary>
		public decimal DurchschnittAllerEKP
		{
			get
			{
				if (durchschnittAllerEKP == null)
				{
					EkpEintrag[] einträge = GetLetzteEKPs();
					decimal summe = 0;
					foreach (EkpEintrag e in einträge)
						summe += e.Preis;
					durchschnittAllerEKP = einträge.Length == 0 ? letzterEKP : summe / einträge.Length;
				}
				return durchschnittAllerEKP.Value;
			}
		}

		/// <summary>Der Einkaufspreis nach dem EKP-Schema des Basisartikels.</summary>
		public decimal EKP
		{
			get
			{
				EkpSchema schema = BasisArtikel == null ? EkpSchema.ImmerLetzter : BasisArtikel.EkpSchema;
				if (schema == EkpSchema.EkpManuell)
					return ekpManuell;
				if (schema == EkpSchema.ImmerDurchschnitt || schema == EkpSchema.EkpNeu)
					return DurchschnittEKP;
				if (schema == EkpSchema.ImmerEkpHauptlieferant)
					return letzterEKPHauptlief;
				if (schema == EkpSchema.ImmerDurchschnittAllerEKP)
					return DurchschnittAllerEKP;
				if (schema == EkpSchema.ImmerHerstellungskosten)
					return ep != 0 ? ep : letzterEKP;
				return letzterEKP;
			}
		}

		/// <summary>true: Einkaufspreise werden nicht neu berechnet, solange der Artikel offen ist.</summary>
		public bool CacheEKP
		{
			get { return cacheEKP; }
			set { cacheEKP = value; }
		}

		public decimal Inventurwert
		{
			get { return inventurwert; }
			set { Ändern("Inventurwert", inventurwert, value); inventurwert = value; }
		}

		public decimal Tendenz
		{
			get { return tendenz; }
			set { Ändern("Tendenz", tendenz, value); tendenz = value; }
		}

		public ZephirDate DateTendenz
		{
			get { return dateTendenz; }
			set { Ändern("Datum Tendenz", dateTendenz, value); dateTendenz = value; }
		}

		public ZephirDate DateSchema
		{
			get { return dateSchema; }
			set { Ändern("Datum Schema", dateSchema, value); dateSchema = value; }
		}

		public ZephirDate DateLetzterEKP
		{
			get { return dateLetzterEKP; }
			set { Ändern("Datum letzter EKP", dateLetzterEKP, value); dateLetzterEKP = value; }
		}

		private decimal Steuersatz(bool Verkauf)
		{
			if (BasisArtikel == null)
				return 0;
			var schlüssel = Verkauf ? BasisArtikel.SteuerschlüsselVK : BasisArtikel.SteuerschlüsselEK;
			return schlüssel == null ? 0 : schlüssel.Steuersatz;
		}

		private static decimal Umrechnen(decimal Preis, BruttoNetto Von, BruttoNetto Nach, decimal Steuersatz)
		{
			if (Von == null || Nach == null || Von == Nach || Steuersatz == 0)
				return Preis;
			return Nach == BruttoNetto.Brutto ? FMath.NettoSteuernAufschlagen(Preis, Steuersatz) : FMath.BruttoSteuernAbschlagen(Preis, Steuersatz);
		}

		/// <summary>Ein Verkaufspreis der Preislisten (in BruttoNetto des Basisartikels) umgerechnet nach <paramref name="Ziel"/>.</summary>
		public decimal GetVK(decimal Preis, BruttoNetto Ziel)
		{
			return GetVK(Preis, BasisArtikel == null ? BruttoNetto.Netto : BasisArtikel.BruttoNetto, Ziel);
		}

		public decimal GetVK(decimal Preis, BruttoNetto Quelle, BruttoNetto Ziel)
		{
			return Umrechnen(Preis, Quelle, Ziel, Steuersatz(true));
		}

		/// <summary>Ein (netto geführter) Einkaufspreis umgerechnet nach <paramref name="Ziel"/>.</summary>
		public decimal GetEK(decimal Preis, BruttoNetto Ziel)
		{
			return Umrechnen(Preis, BruttoNetto.Netto, Ziel, Steuersatz(false));
		}

		/// <summary>Die Kosten je Einheit für eine Menge: der Einkaufspreis nach Schema je Lagereinheit.</summary>
		public decimal GetKosten(decimal Menge)
		{
			decimal ekMenge = BasisArtikel == null || BasisArtikel.EKMenge == 0 ? 1 : BasisArtikel.EKMenge;
			return EKP / ekMenge;
		}

		/// <summary>
		/// Selbstkosten aus den Kosten: mit dem Gemeinkostenzuschlag der Lagereinrichtung und dem
		/// EK-Zuschlag der Variante.
		/// </summary>
		public decimal GetSelbstkostenpreis(decimal Kosten)
		{
			object gk = dbConn.getScalar("SELECT fpGemeinkostenZuschlag FROM lagereinrichtung WHERE LagerEinrichtungID=1");
			decimal gemeinkosten = gk == null || gk is DBNull ? 0 : Convert.ToDecimal(gk);
			return FMath.Round(Kosten * (1 + gemeinkosten / 100m) * (1 + ekZuschlag / 100m));
		}

		/// <summary>
		/// Merkt einen Einkauf: letzter EKP (je Preiseinheit), sein Datum, die Summen für den Durchschnitt
		/// und beim Hauptlieferanten dessen letzten EKP. Wird sofort geschrieben.
		/// </summary>
		public void EkpAktualisieren(Lieferant Lieferant, decimal Menge, decimal GesamtPreis, decimal MengeProPreis)
		{
			if (Menge == 0)
				return;
			decimal preis = GesamtPreis / Menge * (MengeProPreis == 0 ? 1 : MengeProPreis);
			letzterEKP = preis;
			dateLetzterEKP = new ZephirDate(dbConn.GetDateTime());
			gesamtpreis += GesamtPreis;
			gesamtmenge += Menge;
			if (Lieferant != null && BasisArtikel != null && BasisArtikel.Lieferant != null && BasisArtikel.Lieferant.ID == Lieferant.ID)
				letzterEKPHauptlief = preis;
			durchschnittAllerEKP = null;
			if (variantenID > 0)
				dbConn.UpdateValues("varianten", "VariantenID=" + variantenID, new Parameter("fpLetzterEKP", letzterEKP),
					new Parameter("dateLetzterEKP", dateLetzterEKP), new Parameter("fpGesamtpreis", gesamtpreis),
					new Parameter("fpGesamtmenge", gesamtmenge), new Parameter("fpLetzterEKPHauptlief", letzterEKPHauptlief));
		}

		/// <summary>Die Einkäufe der Variante, der neueste zuerst.</summary>
		public EkpEintrag[] GetLetzteEKPs()
		{
			return GetLetzteEKPs(variantenID);
		}

		public static EkpEintrag[] GetLetzteEKPs(int VariantenID)
		{
			List<EkpEintrag> liste = new List<EkpEintrag>();
			string sql = "SELECT eb.dateAusgang, eap.fpEKP, eap.fpMenge, ekf.fpEKMenge, ekf.fpFaktorEkZuVk, ekf.bFaktorVkZuEk, ekf.EkEinheitID, k.aFirm1 " +
				"FROM einkaufartikelpositionen eap " +
				"JOIN bestellungartikelpositionen bap ON bap.BestellungArtikelPositionenID=eap.BestellungArtikelPositionenID " +
				"JOIN einkaufbeleg eb ON eb.BelegID=eap.BelegID " +
				"LEFT JOIN einkauffaktor ekf ON ekf.EKFaktorID=bap.EKFaktorID " +
				"LEFT JOIN kunden k ON k.KundenID=eb.GeschaeftspartnerID " +
				"WHERE bap.ArtikelID=@id AND eap.bLagerbebucht=1 ORDER BY eb.dateAusgang DESC, eap.EinkaufArtikelPositionenID DESC";
			using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql, new Parameter("id", VariantenID)))
			{
				while (dr.Read())
				{
					int einheit = dr.GetNullsafeInt("EkEinheitID");
					liste.Add(new EkpEintrag
					{
						Datum = dr.GetNullsafeDateTime("dateAusgang"),
						Preis = dr.GetNullsafeDecimal("fpEKP"),
						Menge = dr.GetNullsafeDecimal("fpMenge"),
						EKMengeProEKP = dr.IsDBNull("fpEKMenge") ? 1 : dr.GetDecimal("fpEKMenge"),
						FaktorEkZuLager = dr.IsDBNull("fpFaktorEkZuVk") ? 1 : dr.GetDecimal("fpFaktorEkZuVk"),
						bFaktorLagerZuEk = dr.GetNullsafeBoolean("bFaktorVkZuEk"),
						EkEinheit = einheit > 0 ? EinheitenTabelle.GetEinheitByID(einheit) : EinheitenTabelle.LeereEinheit,
						LieferantenBez = dr.IsDBNull("aFirm1") ? "" : dr.GetString("aFirm1")
					});
				}
			}
			return liste.ToArray();
		}

		/// <summary>Der Einkaufs-Staffelpreis (Rabatt) der Variante für eine Menge; null ohne Staffel.</summary>
		public Rabatt GetEinkaufspreisFürMenge(WertEinheit Menge)
		{
			Rabatt[] rabatte = RabattCollection.EinkaufArtikelStaffelpreise(this, Menge == null ? 0 : Menge.Wert).Rabatte;
			return rabatte.Length == 0 ? null : rabatte[0];
		}

		#endregion

		#region Maße und Gültigkeit

		public WertEinheit Gewicht
		{
			get { return gewicht; }
			set { Ändern("Gewicht", gewicht?.ToString(), value?.ToString()); gewicht = value; }
		}

		public WertEinheit Länge
		{
			get { return länge; }
			set { Ändern("Länge", länge?.ToString(), value?.ToString()); länge = value; }
		}

		public WertEinheit Breite
		{
			get { return breite; }
			set { Ändern("Breite", breite?.ToString(), value?.ToString()); breite = value; }
		}

		public WertEinheit Höhe
		{
			get { return höhe; }
			set { Ändern("Höhe", höhe?.ToString(), value?.ToString()); höhe = value; }
		}

		/// <summary>Vorlaufzeit für Bestellungen (Wert mit Zeiteinheit).</summary>
		public WertEinheit VorlaufBestellung
		{
			get { return vorlaufBestellung; }
			set { Ändern("Vorlauf Bestellung", vorlaufBestellung?.ToString(), value?.ToString()); vorlaufBestellung = value; }
		}

		public ZephirDate GültigAb
		{
			get { return gültigAb; }
			set { Ändern("Gültig ab", gültigAb, value); gültigAb = value; }
		}

		public ZephirDate GültigBis
		{
			get { return gültigBis; }
			set { Ändern("Gültig bis", gültigBis, value); gültigBis = value; }
		}

		public ZephirDate InventurAbschluss
		{
			get { return inventurAbschluss; }
			set { Ändern("Inventurabschluss", inventurAbschluss, value); inventurAbschluss = value; }
		}

		/// <summary>Die Verkaufseinheit des Basisartikels.</summary>
		public Einheit VKeinheit => BasisArtikel == null || BasisArtikel.VkEinheit == null ? EinheitenTabelle.LeereEinheit : BasisArtikel.VkEinheit.Einheit;

		/// <summary>
		/// Die Einheit einer Belegmenge: die Einheit zur ID, sonst die zur Bezeichnung, sonst die
		/// Verkaufseinheit des Artikels.
		/// </summary>
		public static Einheit GetVKeinheit(int VariantenID, string EinheitBezeichnung, int EinheitID)
		{
			if (EinheitID > 0)
				return EinheitenTabelle.GetEinheitByID(EinheitID);
			if (!string.IsNullOrEmpty(EinheitBezeichnung))
			{
				Einheit einheit = EinheitenTabelle.GetEinheitByBezeichnung(EinheitBezeichnung);
				if (einheit != null)
					return einheit;
			}
			object id = User.Current.Datenbankverbindung.getScalar(
				"SELECT ba.VkEinheitID FROM varianten v JOIN basisartikel ba ON ba.BasisArtikelID=v.BasisArtikelID WHERE v.VariantenID=@id",
				new Parameter("id", VariantenID));
			return id == null || id is DBNull ? EinheitenTabelle.LeereEinheit : EinheitenTabelle.GetEinheitByID(Convert.ToInt32(id));
		}

		#endregion

		#region PPS

		public int TechnologieID
		{
			get { return technologieID; }
			set { Ändern("Technologie", technologieID, value); technologieID = value; }
		}

		/// <summary>Setzt die Technologie und schreibt sie sofort.</summary>
		public void SaveTechnologieID(int TechnologieID)
		{
			technologieID = TechnologieID;
			if (variantenID > 0)
				dbConn.UpdateValues("varianten", "VariantenID=" + variantenID, new Parameter("TechnologieID", DB_Connection.NullsafeInt(technologieID)));
		}

		/// <summary>
		/// Die Mengenstaffeln (kalkmengenstaffel) der Kalkulationen zur Technologie der Variante, die für die
		/// Menge gelten (MengeAb bis zur Menge). FindOK: die Technologie hat mindestens eine Kalkulation.
		/// </summary>
		public int[] GetKalkmengenstaffelIDs(WertEinheit Menge, out bool FindOK)
		{
			FindOK = DatensatzToolkit.IsValidID(technologieID) &&
				dbConn.getSingleColumn_Int("SELECT KALKULATIONSID FROM kalkulation WHERE TechnologieID=@id AND baktuell=1", new Parameter("id", technologieID)).Count > 0;
			if (!FindOK)
				return new int[0];
			return dbConn.getSingleColumn_Int("SELECT ks.KalkMengenStaffelID FROM kalkmengenstaffel ks JOIN kalkulation k ON k.KALKULATIONSID=ks.KALKULATIONSID" +
				" WHERE k.TechnologieID=@id AND k.baktuell=1 AND ks.MengeAb<=@menge ORDER BY ks.MengeAb",
				new Parameter("id", technologieID), new Parameter("menge", Menge.Wert)).ToArray();
		}

		/// <summary>Der Prüfplan der Qualitätsprüfung (0: keiner).</summary>
		public int PrüfplanID
		{
			get { return prüfplanID; }
			set { Ändern("Prüfplan", prüfplanID, value); prüfplanID = value; }
		}

		public int WerkzeugID
		{
			get { return werkzeugID; }
			set { Ändern("Werkzeug", werkzeugID, value); werkzeugID = value; }
		}

		public void SaveWerkzeugID(int WerkzeugID)
		{
			werkzeugID = WerkzeugID;
			if (variantenID > 0)
				dbConn.UpdateValues("varianten", "VariantenID=" + variantenID, new Parameter("WerkzeugID", DB_Connection.NullsafeInt(werkzeugID)));
		}

		public void LoadWerkzeugID()
		{
			if (variantenID <= 0)
				return;
			object id = dbConn.getScalar("SELECT WerkzeugID FROM varianten WHERE VariantenID=@id", new Parameter("id", variantenID));
			werkzeugID = id == null || id is DBNull ? 0 : Convert.ToInt32(id);
		}

		/// <summary>
		/// true, wenn das Werkzeug schon einer anderen Variante zugeordnet ist; deren Nummer und
		/// Bezeichnung kommen in die ref-Parameter.
		/// </summary>
		public bool WerkzeugSchonZugeordnet(int WerkzeugID, ref string Artikelnummer, ref string Artikelbezeichnung)
		{
			using (DataReaderEx dr = dbConn.getResultReaderEx("SELECT aArtikelNummer, aBez FROM varianten WHERE WerkzeugID=@w AND VariantenID<>@id",
				new Parameter("w", WerkzeugID), new Parameter("id", variantenID)))
			{
				if (!dr.Read())
					return false;
				Artikelnummer = Text(dr, "aArtikelNummer");
				Artikelbezeichnung = Text(dr, "aBez");
				return true;
			}
		}

		/// <summary>
		/// Wohin der Bedarf eines Produktionsartikels geht (Tabelle produktionsartikelzuordnung):
		/// 0 Einkauf, 1 Produktionsliste, 2 keine eigene Zuordnung (es gilt die PPS-Einrichtung).
		/// </summary>
		public int GetZuordnung()
		{
			object wert = dbConn.getScalar("SELECT bPPSArtikelInProduktionsliste FROM produktionsartikelzuordnung WHERE VariantenID=@id",
				new Parameter("id", variantenID));
			if (wert == null || wert is DBNull)
				return 2;
			return Convert.ToBoolean(wert) ? 1 : 0;
		}

		/// <summary>
		/// Setzt die Zuordnung des Produktionsartikels (Info.Zuordnung: 0 Einkauf, 1 Produktionsliste, 2 keine eigene)
		/// und schreibt den Stand mit Nutzer und Grund in die Historie (produktionsartikelzuordnunghistorie; Position ist
		/// die Zuordnung).
		/// </summary>
		public void SetZuordung(ProduktionsartikelLagerInfo Info)
		{
			dbConn.nonquery("DELETE FROM produktionsartikelzuordnung WHERE VariantenID=@id", new Parameter("id", variantenID));
			if (Info.Zuordnung != 2)
				dbConn.InsertValues("produktionsartikelzuordnung", new Parameter("VariantenID", variantenID),
					new Parameter("bPPSArtikelInProduktionsliste", Info.Zuordnung == 1));
			dbConn.InsertValues("produktionsartikelzuordnunghistorie", new Parameter("VariantenID", variantenID), new Parameter("Position", Info.Zuordnung),
				new Parameter("aUsername", Info.Nutzer ?? ""), new Parameter("aEditiergrund", Info.Begründung ?? ""), new Parameter("dateErstellt", dbConn.GetDateTime()),
				new Parameter("fpMinbestand", Info.Min), new Parameter("fpNormbestand", Info.Norm), new Parameter("fpMaxbestand", Info.Max),
				new Parameter("fpBestand", Info.Bestand), new Parameter("fpBestellt", Info.Bestellt), new Parameter("fpVerfuegt", Info.Verfügt),
				new Parameter("fpAbrufAuftraege", Info.VerfügtAbruf), new Parameter("fpAbrufBestellungen", Info.BestelltAbruf),
				new Parameter("fpInProduktion", Info.InProduktionGesamt), new Parameter("fpReserviert", Info.Reserviert),
				new Parameter("aPPSEinheit", Info.PPSEinheitString ?? ""), new Parameter("aVKEinheit", Info.VKEinheitString ?? ""),
				new Parameter("fpFaktorVKzuPPS", Info.FaktorLagerZuPPS));
		}

		/// <summary>Die bisherigen Zuordnungen des Produktionsartikels, die neueste zuerst.</summary>
		public ProduktionsartikelLagerInfos GetZuordnungshistorie()
		{
			ProduktionsartikelLagerInfos liste = new ProduktionsartikelLagerInfos();
			using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM produktionsartikelzuordnunghistorie WHERE VariantenID=@id ORDER BY ProduktionsartikelzuordnunghistorieID DESC",
				new Parameter("id", variantenID)))
			{
				while (dr.Read())
					liste.Add(new ProduktionsartikelLagerInfo
					{
						Zuordnung = dr.GetInt32("Position"),
						Nutzer = dr.GetString("aUsername"),
						Begründung = dr.GetString("aEditiergrund"),
						DateErstellt = dr.GetDateTime("dateErstellt"),
						Min = dr.GetDecimal("fpMinbestand"),
						Norm = dr.GetDecimal("fpNormbestand"),
						Max = dr.GetDecimal("fpMaxbestand"),
						Bestand = dr.GetDecimal("fpBestand"),
						Bestellt = dr.GetDecimal("fpBestellt"),
						Verfügt = dr.GetDecimal("fpVerfuegt"),
						VerfügtAbruf = dr.GetDecimal("fpAbrufAuftraege"),
						BestelltAbruf = dr.GetDecimal("fpAbrufBestellungen"),
						InProduktionGesamt = dr.GetDecimal("fpInProduktion"),
						Reserviert = dr.GetDecimal("fpReserviert"),
						PPSEinheitString = dr.GetString("aPPSEinheit"),
						VKEinheitString = dr.GetString("aVKEinheit"),
						FaktorLagerZuPPS = dr.GetDecimal("fpFaktorVKzuPPS")
					});
			}
			return liste;
		}

		/// <summary>Die Vorgabe der PPS-Einrichtung: Bedarf von Produktionsartikeln in die Produktionsliste.</summary>
		public static bool PPSEinrichtungProduktionsartikelInProduktionsliste()
		{
			object einrichtung;
			try
			{
				einrichtung = ObjectSupport.InvokeStaticMethod(Dlls.PPS, "PPS.Einrichtung.PPSEinrichtung", "GetEinrichtung");
			}
			catch (TypeLoadException)
			{
				// ohne den Programmteil PPS gibt es keine PPS-Einrichtung (wie null)
				einrichtung = null;
			}
			PropertyInfo p = einrichtung?.GetType().GetProperty("BedarfInProduktionsliste");
			return p != null && (bool)p.GetValue(einrichtung, null);
		}

		/// <summary>Der früheste bestätigte Liefertermin offener Bestellpositionen (DateTime.MinValue: keiner).</summary>
		public DateTime GetNächstenBestätigtenLiefertermin()
		{
			object termin = dbConn.getScalar("SELECT MIN(dateBestLieferfrist) FROM bestellungartikelpositionen WHERE ArtikelID=@id AND dateBestLieferfrist IS NOT NULL AND fpMenge > fpAbgerufeneMenge",
				new Parameter("id", variantenID));
			return termin == null || termin is DBNull ? DateTime.MinValue : Convert.ToDateTime(termin);
		}

		#endregion

		#region Lager

		public int DefaultLagerplatzID => defaultLagerplatzID;

		/// <summary>Der Standardlagerplatz der Variante (null: keiner).</summary>
		public LagerPlatz DefaultLager
		{
			get
			{
				if (defaultLager == null && defaultLagerplatzID > 0)
					defaultLager = LagerManager.GetLagerPlatz(defaultLagerplatzID);
				return defaultLager;
			}
			set
			{
				int neu = value == null ? 0 : value.ID;
				Ändern("Standardlager", defaultLagerplatzID, neu);
				defaultLager = value;
				defaultLagerplatzID = neu;
			}
		}

		/// <summary>Der Lagerplatz für die nächste Buchung: der vorgegebene, sonst der Standardlagerplatz.</summary>
		public LagerPlatz TempDefaultLager
		{
			get { return tempDefaultLager ?? DefaultLager ?? LagerManager.GetStandardLagerDefaultPlatz(); }
			set { tempDefaultLager = value; }
		}

		public List<LagerVariante> LagerVarianten => LagerVariante.GetByArtikel(this);

		public LEOList LagerEinzelObjekte => LagerEinzelobjekt.GetLagereinzelobjekte(variantenID, LEOTyp.Bestand, Lagerhaltungsstrategien.FIFO);

		public decimal Bestand => bestand;
		public decimal Bestellt => bestellt;
		public decimal Reserviert => reserviert;
		public decimal Verfügt => verfügt;
		public decimal Produziert => produziert;
		public decimal RetoureEK => retoureEK;
		public decimal RetoureVK => retoureVK;

		/// <summary>Bestand abzüglich verfügter Menge, in der Verkaufseinheit; frisch aus der Datenbank.</summary>
		public WertEinheit VerfügbarerLagerbestand
		{
			get
			{
				if (variantenID > 0)
				{
					using (DataReaderEx dr = dbConn.getResultReaderEx("SELECT fpBestand, fpVerfuegt FROM varianten WHERE VariantenID=@id", new Parameter("id", variantenID)))
					{
						if (dr.Read())
						{
							bestand = dr.GetNullsafeDecimal("fpBestand");
							verfügt = dr.GetNullsafeDecimal("fpVerfuegt");
						}
					}
				}
				return new WertEinheit(bestand - verfügt, VKeinheit);
			}
		}

		/// <summary>Der Bestand einer Variante auf allen Lagerplätzen eines Lagerorts.</summary>
		public static decimal GetMengeInLagerAusDB(int VariantenID, int LagerOrtID)
		{
			object menge = User.Current.Datenbankverbindung.getScalar("SELECT SUM(lv.fpBestand) FROM lagervariante lv " +
				"JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID " +
				"WHERE lv.VariantenID=@v AND lb.LagerOrtID=@lo",
				new Parameter("v", VariantenID), new Parameter("lo", LagerOrtID));
			return menge == null || menge is DBNull ? 0 : Convert.ToDecimal(menge);
		}

		/// <summary>Der Bestand dieser Variante im Lagerort (als Prüfling der Qualitätsprüfung).</summary>
		public decimal GetMengeInLager(int lagerOrtID)
		{
			return GetMengeInLagerAusDB(variantenID, lagerOrtID);
		}

		/// <summary>true, wenn Seriennummern der Variante eingelagert sind.</summary>
		public bool SeriennummernSindVorhanden()
		{
			return variantenID > 0 && LagerEinzelobjekt.GetEingelagerteSeriennummern(variantenID).Count > 0;
		}

		public FolgeverarbeitungsObjekt[] FolgeverarbeitungsObjekte => FolgeverarbeitungsObjekt.GetFolgeverarbeitungsObjekte(this);

		/// <summary>Die Alternativartikel unter den Folgeverarbeitungen.</summary>
		public Alternativartikel[] GetAlternativArtikel()
		{
			List<Alternativartikel> liste = new List<Alternativartikel>();
			foreach (FolgeverarbeitungsObjekt objekt in FolgeverarbeitungsObjekte)
			{
				if (objekt is Alternativartikel alternativ)
					liste.Add(alternativ);
			}
			return liste.ToArray();
		}

		/// <summary>Die Gebindeträger der Variante; null setzen lädt sie beim nächsten Zugriff neu.</summary>
		public List<Gebindeträger> Gebindeträger
		{
			get
			{
				if (gebindeträger == null)
				{
					gebindeträger = new List<Gebindeträger>();
					foreach (FolgeverarbeitungsObjekt objekt in FolgeverarbeitungsObjekt.GetGebindeträger(this))
						gebindeträger.Add((Gebindeträger)objekt);
				}
				return gebindeträger;
			}
			set { gebindeträger = value; }
		}

		public List<Gebindedefinition> Gebindedefinitionen
		{
			get
			{
				if (gebindedefinitionen == null)
					gebindedefinitionen = Gebindedefinition.GetGebindeDefinitionenArtikelGebindeTräger(variantenID, 0);
				return gebindedefinitionen;
			}
			set { gebindedefinitionen = value; }
		}

		/// <summary>Die Reststücke der Variante.</summary>
		public List<Reststück> Reststücke
		{
			get
			{
				if (reststücke == null)
				{
					reststücke = new List<Reststück>();
					foreach (int id in dbConn.getSingleColumn_Int("SELECT ReststueckID FROM reststuecke WHERE VariantenID=@id", new Parameter("id", variantenID)))
						reststücke.Add(Reststück.Load(id));
				}
				return reststücke;
			}
		}

		#endregion

		/// <summary>Setzt die VDA-Sachnummer des Kunden für die Variante (Tabelle vda4905artikelzuordnung).</summary>
		public static void SetVDAsachnummer(int VariantenID, int KundenID, string Sachnummer)
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			int n = db.UpdateValues("vda4905artikelzuordnung", "variantenID=" + VariantenID + " AND kundenID=" + KundenID, new Parameter("aSachnummerKunde", Sachnummer ?? ""));
			if (n == 0)
				db.InsertValues("vda4905artikelzuordnung", new Parameter("variantenID", VariantenID), new Parameter("kundenID", KundenID),
					new Parameter("aSachnummerKunde", Sachnummer ?? ""));
		}

		public override string ToString()
		{
			return artikelnummer + " " + bezeichnung;
		}
	}
}
