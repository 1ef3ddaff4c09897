using System;
using System.Collections.Generic;
using DatabaseLibrary;
using FiBuModul.Kostenstelle;
using PPS.Betriebsmittel;
using PPS.Fertigungsaufträge;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Berichte
{
	/// <summary>Spalten der Übersicht des Arbeitsgangberichts (wie BerichtArbeitsgangPanel.lvÜbersicht); Wert ist der Ist-Betrag.</summary>
	internal enum ColumnTabelle1 { Spalte1, Spalte2, Spalte3, Spalte4, Wert = Spalte3 }

	/// <summary>Spalten der Einzelpositionen (wie BerichtArbeitsgangPanel.tlvEinzelpositionen).</summary>
	internal enum ColumnTabelle2 { Spalte1, Spalte2, Spalte3, Spalte4, Spalte5 }

	/// <summary>Spalten der Tabelle ArbeitsgangBerichtDetailsUnterpositionen des Drucks.</summary>
	internal enum ColumnDetailsUnterpositionen { Zeilentyp, Spaltenmarkierung, Spalte1, Spalte2, Spalte3, Spalte4 }

	/// <summary>
	/// Ein abgeschlossener Fertigungsauftrag mit der Position des berichteten Arbeitsgangs (eine Zeile der Abfrage in
	/// BerichtArbeitsgang); Vorkalkulation, alle Positionen und Unteraufträge werden beim ersten Zugriff gelesen.
	/// </summary>
	internal class LightWeightFertigungsauftrag
	{
		public readonly int ID;
		public Technologie Technologie;
		public int VorkalkulationID;
		public string Nummer = "";
		public string Kürzel = "";
		public DateTime Von;
		public DateTime Bis;
		public Arbeitsgang AG;
		public LightWeightFertigungsauftragPosition AGFap;
		/// <summary>Kosten des Auftrags in der gewählten Kostenstelle (vom Bericht aufsummiert).</summary>
		public decimal KostenstellenKosten;
		public decimal KostenstellenKostenSoll;

		private Planung.Technologien.Kalkulation.Kalkulation vorkalkulation;
		private List<LightWeightFertigungsauftragPosition> positionen;
		private List<LightWeightUnterauftrag> unteraufträge;
		private List<FertigungsauftragHistory> history;

		public LightWeightFertigungsauftrag(int id)
		{
			ID = id;
		}

		/// <summary>Die Vorkalkulation des Auftrags, null ohne.</summary>
		public Planung.Technologien.Kalkulation.Kalkulation Vorkalkulation
		{
			get
			{
				if (vorkalkulation == null && VorkalkulationID > 0)
					vorkalkulation = new Planung.Technologien.Kalkulation.Kalkulation(VorkalkulationID);
				return vorkalkulation;
			}
		}

		/// <summary>Alle Positionen des Auftrags.</summary>
		public List<LightWeightFertigungsauftragPosition> GetAllePositionen()
		{
			if (positionen == null)
			{
				positionen = new List<LightWeightFertigungsauftragPosition>();
				using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM fertigungsauftragsposition WHERE AuftragID = ?id", new Parameter("id", ID)))
					while (rd.Read())
						positionen.Add(new LightWeightFertigungsauftragPosition(this)
						{
							ID = rd.GetInt32("PositionID"),
							Typ = FAPositionsTyp.GetByID(rd.GetInt32("eTyp")),
							IstMenge = WE.GetWertEinheit(rd, "fpIstMenge"),
							SollMenge = WE.GetWertEinheit(rd, "fpSollMenge"),
							Nacharbeit = WE.GetWertEinheit(rd, "fpNacharbeit"),
							Mehrarbeit = WE.GetWertEinheit(rd, "fpMehrarbeit"),
							Ausschuss = WE.GetWertEinheit(rd, "fpAusschuss"),
							KomponentenID = rd.GetInt32("KomponentenID"),
							MengeAGSoll = rd.GetDecimal("fpMengeAGSoll"),
							PositionsNummer = rd.GetString("aPositionsNummer"),
							TechPosMatZuordnungID = rd.GetNullsafeInt("TechPosMatID"),
							TechPosID = rd.GetNullsafeInt("TechPosID"),
						});
			}
			return positionen;
		}

		/// <summary>Der Arbeitsgang der Position fapID, 0 wenn sie keine Arbeitsgangposition des Auftrags ist.</summary>
		public int GetArbeitsgangID(int fapID)
		{
			foreach (LightWeightFertigungsauftragPosition fap in GetAllePositionen())
				if (fap.ID == fapID && fap.Typ == FAPositionsTyp.Arbeitsgang)
					return fap.KomponentenID;
			return 0;
		}

		/// <summary>Die Position zur Material- oder Baugruppenzuordnung der Technologie, null ohne.</summary>
		public static LightWeightFertigungsauftragPosition FindMatBgFapByMatPos(MatZuordnungBase matPos, List<LightWeightFertigungsauftragPosition> positionen)
		{
			return positionen.Find(p => p.TechPosMatZuordnungID == matPos.MatZuOrdnungID);
		}

		/// <summary>Die Unteraufträge im Baum dieses Auftrags.</summary>
		public List<LightWeightUnterauftrag> UnterAufträge
		{
			get
			{
				if (unteraufträge == null)
				{
					unteraufträge = new List<LightWeightUnterauftrag>();
					using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT AuftragID, aAuftragNummer, ParentFAPID FROM fertigungsauftrag WHERE root = ?id AND AuftragID <> ?id", new Parameter("id", ID)))
						while (rd.Read())
							unteraufträge.Add(new LightWeightUnterauftrag { ID = rd.GetInt32("AuftragID"), AuftragNummer = rd.GetString("aAuftragNummer"), ParentFAPID = rd.GetNullsafeInt("ParentFAPID") });
				}
				return unteraufträge;
			}
		}

		/// <summary>Die Rückmeldungen des Auftrags (FertigungsauftragHistory.GetHistory), einmal gelesen.</summary>
		internal List<FertigungsauftragHistory> History
		{
			get
			{
				if (history == null)
				{
					history = new List<FertigungsauftragHistory>();
					foreach (FertigungsauftragHistory fah in FertigungsauftragHistory.GetHistory(ID))
						history.Add(fah);
				}
				return history;
			}
		}
	}

	/// <summary>Eine Position eines LightWeightFertigungsauftrag, mit ihren Rückmeldungen, ihrer Fremdleistung und ihrem Artikel.</summary>
	internal class LightWeightFertigungsauftragPosition
	{
		private readonly LightWeightFertigungsauftrag auftrag;
		private Fertigungsaufträge.Fremdleistung.Fremdleistung fremdleistung;

		public int ID;
		public FAPositionsTyp Typ;
		public WertEinheit IstMenge;
		public WertEinheit SollMenge;
		public WertEinheit Nacharbeit;
		public WertEinheit Mehrarbeit;
		public WertEinheit Ausschuss;
		public int KomponentenID;
		public decimal MengeAGSoll;
		public string PositionsNummer = "";
		public int TechPosMatZuordnungID;
		public int FremdleistungID;
		public int TechPosID;

		public LightWeightFertigungsauftragPosition(LightWeightFertigungsauftrag auftrag)
		{
			this.auftrag = auftrag;
		}

		/// <summary>Die Rückmeldungen dieser Position.</summary>
		public List<FertigungsauftragHistory> History
		{
			get { return auftrag.History.FindAll(h => h.FapID == ID); }
		}

		/// <summary>Die Fremdleistung der Position, null ohne.</summary>
		public Fertigungsaufträge.Fremdleistung.Fremdleistung Fremdleistung
		{
			get
			{
				if (fremdleistung == null && FremdleistungID > 0)
					fremdleistung = new Fertigungsaufträge.Fremdleistung.Fremdleistung(null, FremdleistungID);
				return fremdleistung;
			}
		}

		/// <summary>Der Artikel einer Materialposition, sonst null.</summary>
		public WaWi.Artikel.Artikelstamm.Artikel WaWiArtikel
		{
			get { return Typ == FAPositionsTyp.Material ? new Material(KomponentenID).WaWiArtikel : null; }
		}
	}

	/// <summary>Ein Unterauftrag im Baum eines Fertigungsauftrags.</summary>
	internal class LightWeightUnterauftrag
	{
		public int ID;
		public string AuftragNummer = "";
		public int ParentFAPID;
	}

	/// <summary>Die Kosten einer Ressource (Arbeitskraft oder Maschine) an einem Auftrag, Ist und Soll.</summary>
	internal abstract class RessourcenKostenWrapper
	{
		public decimal Kosten;
		public decimal KostenSoll;
		public decimal FixKosten;
		public decimal FixKostenSoll;
		public bool FixkostenSollGesetzt;
		public bool RüstkostenGesetzt;
		public bool RüstkostenSollGesetzt;
	}

	internal class ArbeitskraftWrapper : RessourcenKostenWrapper
	{
		public readonly Arbeitskraft Arbeitskraft;
		public int KostenStellenID;
		public int KostenStellenNummer;
		public string KostenStellenBez = "";

		public ArbeitskraftWrapper(Arbeitskraft arbeitskraft)
		{
			Arbeitskraft = arbeitskraft;
		}
	}

	internal class MaschinenWrapper : RessourcenKostenWrapper
	{
		public readonly Maschine Maschine;

		public MaschinenWrapper(Maschine maschine)
		{
			Maschine = maschine;
		}
	}

	/// <summary>Die Lohnkosten einer Kostenstelle in einem AGKostenObjekt.</summary>
	internal class KostenStellenPosition
	{
		public int KstID;
		public int KstNummer;
		public string Bezeichnung = "";
		public decimal Betrag;
		public decimal BetragSoll;
	}

	/// <summary>Die aufsummierten Kosten eines Arbeitsgangs über die Aufträge des Berichts, Ist und Soll.</summary>
	internal class AGKostenObjekt
	{
		public Arbeitsgang Arbeitsgang;
		public int AnzahlDurchführungen;
		public decimal Fixkosten, FixkostenSoll, Maschinen, MaschinenSoll, Material, MaterialSoll, Werkzeuge, WerkzeugeSoll,
			Unteraufträge, UnteraufträgeSoll, Fremdleistung, FremdleistungSoll;
		public readonly List<KostenStellenPosition> KostenStellenPositionen = new List<KostenStellenPosition>();

		/// <summary>Addiert die Lohnkosten zur Position der Kostenstelle (eine je Kostenstelle).</summary>
		public void AddKostenStellenPosition(int kstID, int kstNummer, string bezeichnung, decimal betrag, decimal betragSoll)
		{
			KostenStellenPosition pos = KostenStellenPositionen.Find(p => p.KstID == kstID);
			if (pos == null)
				KostenStellenPositionen.Add(pos = new KostenStellenPosition { KstID = kstID, KstNummer = kstNummer, Bezeichnung = bezeichnung ?? "" });
			pos.Betrag += betrag;
			pos.BetragSoll += betragSoll;
		}

		/// <summary>Entfernt Kostenstellen ohne Ist- und Sollkosten und ordnet die übrigen nach Nummer.</summary>
		public void KostenStellenPositionenAufräumen()
		{
			KostenStellenPositionen.RemoveAll(p => p.Betrag == 0 && p.BetragSoll == 0);
			KostenStellenPositionen.Sort((a, b) => a.KstNummer.CompareTo(b.KstNummer));
		}

		private decimal Lohn(bool soll)
		{
			decimal summe = 0;
			foreach (KostenStellenPosition pos in KostenStellenPositionen)
				summe += soll ? pos.BetragSoll : pos.Betrag;
			return summe;
		}

		/// <summary>Ist-Kosten des Arbeitsgangs: Fixkosten, Lohn, Maschinen, Material, Werkzeuge, Unteraufträge, Fremdleistung.</summary>
		public decimal GesamtAG
		{
			get { return Fixkosten + Lohn(false) + Maschinen + Material + Werkzeuge + Unteraufträge + Fremdleistung; }
		}

		public decimal GesamtAGSoll
		{
			get { return FixkostenSoll + Lohn(true) + MaschinenSoll + MaterialSoll + WerkzeugeSoll + UnteraufträgeSoll + FremdleistungSoll; }
		}
	}
}
