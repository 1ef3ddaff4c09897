using WindowsControlLibrary.Misc;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using WindowsControlLibrary;
using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen;
using PPS.Ressourcen.Pool;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
	/// <summary>
	/// Beinhaltet Informationen zu den für ein Angebot benötigten AGs.
	/// </summary>
	public class LEFangebotAGzuordnung
	{
		/// <summary>
		/// Nummer des Arbeitsgangs im Bestellvorgang
		/// </summary>
		public string ArbeitsgangNr = "";

		/// <summary>
		/// Rüstzeit
		/// </summary>
		public WertEinheit RüstZeit = new WertEinheit(EinheitenTabelle.GetEinheitByID(14));

		/// <summary>
		/// Bearbeitungszeit
		/// </summary>
		public WertEinheit BearbeitungsZeit = new WertEinheit(EinheitenTabelle.GetEinheitByID(14));

		/// <summary>
		/// zeitlicher Maschinenanteil bei Nachtarbeit in Stunden pro Tag
		/// </summary>
		private decimal tsMaschNettoRatioWerktag = 0.666667m;
		/// <summary>
		/// zeitlicher Maschinenanteil bei Nachtarbeit in Stunden pro Tag
		/// </summary>
		private decimal tsMaschNettoRatioSamstag = 0.333333m;
		/// <summary>
		/// zeitlicher Maschinenanteil bei Nachtarbeit in Stunden pro Tag
		/// </summary>
		private decimal tsMaschNettoRatioSonntag = 0m;
		/// <summary>
		/// zeitlicher Maschinenanteil bei Nachtarbeit in Stunden pro Tag
		/// </summary>
		private decimal tsMaschNettoRatioFeiertag = 0m;
		/// <summary>
		/// zeitlicher Maschinenanteil bei Nachtarbeit in Stunden pro Tag
		/// </summary>
		public decimal TSmaschNettoRatioWerktag
		{
			get
			{
				return this.tsMaschNettoRatioWerktag;
			}
			set
			{
				// The setters clamp to the range 0..1. LadeTechnologie writes the fields directly,
				// so that clamp does not apply there.
				this.tsMaschNettoRatioWerktag = Math.Max(0, Math.Min(1, value));
			}
		}
		/// <summary>
		/// zeitlicher Maschinenanteil bei Nachtarbeit in Stunden pro Tag
		/// </summary>
		public decimal TSmaschNettoRatioSamstag
		{
			get
			{
				return this.tsMaschNettoRatioSamstag;
			}
			set
			{
				this.tsMaschNettoRatioSamstag = Math.Max(0, Math.Min(1, value));
			}
		}
		/// <summary>
		/// zeitlicher Maschinenanteil bei Nachtarbeit in Stunden pro Tag
		/// </summary>
		public decimal TSmaschNettoRatioSonntag
		{
			get
			{
				return this.tsMaschNettoRatioSonntag;
			}
			set
			{
				this.tsMaschNettoRatioSonntag = Math.Max(0, Math.Min(1, value));
			}
		}
		/// <summary>
		/// zeitlicher Maschinenanteil bei Nachtarbeit in Stunden pro Tag
		/// </summary>
		public decimal TSmaschNettoRatioFeiertag
		{
			get
			{
				return this.tsMaschNettoRatioFeiertag;
			}
			set
			{
				this.tsMaschNettoRatioFeiertag = Math.Max(0, Math.Min(1, value));
			}
		}

		/// <summary>
		/// Wert der Rüstzeit als Integer
		/// </summary>
		public int RüstZeitMinuten
		{
			get
			{
				// Unit 12 is the minute unit. The cast to int drops the fraction, so 2.9 minutes
				// gives 2.
				WertEinheit Minuten = this.RüstZeit.GetConverted(EinheitenTabelle.GetEinheitByID(12));
				return (int)Minuten.Wert;
			}
		}

		/// <summary>
		/// Wert der Bearbeitungszeit als Integer
		/// </summary>
		public int BearbeitungsZeitMinuten
		{
			get
			{
				WertEinheit Minuten = this.BearbeitungsZeit.GetConverted(EinheitenTabelle.GetEinheitByID(12));
				return (int)Minuten.Wert;
			}
		}

		/// <summary>
		/// ID des Arbeitsgangs
		/// </summary>
		public int ArbeitsgangID = 0;

		/// <summary>
		/// Anzahl Arbeitskräfte für die Rüstzeit
		/// </summary>
		public int AnzahlAKTA = 0;

		/// <summary>
		/// Anzahl Arbeitskräfte für die Bearbeitungszeit
		/// </summary>
		public int AnzahlAKTS = 0;

		/// <summary>
		/// bei Eigenleistung wahr
		/// </summary>
		public bool Eigenleistung = true;

		/// <summary>
		/// Bezeichnung der Zuordnung, nicht des Arbeitsgangs
		/// </summary>
		public string Bezeichnung = "", Kommentar = "";

		/// <summary>
		/// @PropertyValue der Position im FA (nach Anlage ist im all. die Position im Beleg)
		/// </summary>
		public string PositionNr = "", OriginalPosNr = "";

		/// <summary>
		/// wenn wahr, dann noch nicht in der DB gespeichert
		/// </summary>
		public bool Neu = true;

		/// <summary>
		/// IDs der im FA existierenden Zuordnungen
		/// </summary>
		public List<int> LefZuordnungIDs = new List<int>();

		/// <summary>
		/// setzt ReadOnly. ReadOnly setzt verhindert Bearbeitung des Arbeitsganges in der Liste
		/// </summary>
		public bool ReadOnly = false;

		/// <summary>
		/// sucht in der DB nach bestehenden LEFzuordnungen;
		/// </summary>
		/// <param name="belegePosID">BelegePos.ID</param>
		/// <param name="meldungenListe">sammelt eventuelle Fehlermeldungen</param>
		/// <param name="nutzerEinstellungen">zur Ersetzung von Gruppen und Pools</param>
		/// <returns>vorhandene LEFzuordnung in sortierter Reihenfolge</returns>
		public static List<LEFangebotAGzuordnung> LadeBestehendeZuordnungen(int belegePosID, SortedList<int, LEFfehlerArbeitsgang> meldungenListe, LeitstandEFNutzereinstellungen nutzerEinstellungen)
		{
			//alle nötigen LEFzuordnungen zu diesem Angebot/Beleg
			IList<LEFzuordnung> lefList = LEFzuordnung.LadeEinträgeBelegPosition(belegePosID, meldungenListe, null, nutzerEinstellungen, false);
			// Grouping below relies on this sort. Entries with the same position must be adjacent,
			// or one step is split into several entries.
			lefList = QuickSortNachPosNum(lefList);//sortieren nach Position im FA

			List<LEFangebotAGzuordnung> returnlist = new List<LEFangebotAGzuordnung>();

			LEFangebotAGzuordnung lefgzo = null;
			foreach (LEFzuordnung lef in lefList)
			{
				// Starts a new entry whenever the position changes. Entries loaded from the
				// database are marked as saved and read-only.
				if (lefgzo == null || lefgzo.PositionNr != lef.PositionAGinFA)
				{ //neuen Eintrag machen
					lefgzo = new LEFangebotAGzuordnung();
					lefgzo.Neu = false;
					lefgzo.ReadOnly = true;
					lefgzo.OriginalPosNr = lef.PositionAGinFA;
					lefgzo.PositionNr = lef.PositionAGinFA;
					returnlist.Add(lefgzo);
				}

				lefgzo.LefZuordnungIDs.Add(lef.ID);
				// The name, comment and work step are taken from the last assignment of the group,
				// overwriting earlier ones.
				lefgzo.Bezeichnung = lef.Bezeichnung;
				lefgzo.Kommentar = lef.Kommentar;
				lefgzo.ArbeitsgangID = lef.ArbeitsgangID;
				lefgzo.ArbeitsgangNr = lef.ArbeitsgangNummer;
				lefgzo.Eigenleistung = lef.IsEigenleistung;

				if (lef.IsEigenleistung)
				{
					if (lef.BearbTyp == ArbeitsgangTyp.Rüstvorgang)
					{
						lefgzo.RüstZeit += new WertEinheit(lef.NettoMinuten, EinheitenTabelle.GetEinheitByID(12));
						// The staff count is the maximum over the group, not the sum. Time, by
						// contrast, is summed.
						if (lefgzo.AnzahlAKTA < lef.AnzahlMitarbeiter) lefgzo.AnzahlAKTA = lef.AnzahlMitarbeiter;
					}
					else
					{//TV
						lefgzo.BearbeitungsZeit += new WertEinheit(lef.NettoMinuten, EinheitenTabelle.GetEinheitByID(12));
						if (lefgzo.AnzahlAKTS < lef.AnzahlMitarbeiter) lefgzo.AnzahlAKTS = lef.AnzahlMitarbeiter;
					}
				}
				else
				{//Fremdleistung
					// For outside work, all minutes go into RüstZeit regardless of the step type.
					lefgzo.RüstZeit += new WertEinheit(lef.NettoMinuten, EinheitenTabelle.GetEinheitByID(12));
				}
			}

			foreach (LEFangebotAGzuordnung lefag in returnlist)
			{//einheiten erstellen
				// Display units: a value of at least 1 of unit 14, or exactly zero, is shown in
				// unit 14. A value of at least 1 of unit 13 is shown in unit 13. Anything smaller
				// stays in minutes.
				if (lefag.RüstZeit >= new WertEinheit(1, EinheitenTabelle.GetEinheitByID(14)) ||
					lefag.RüstZeit.Wert==0)//wenn nichts ist, dann auch als Tage anzeigen.
				{
					lefag.RüstZeit.ConvertTo(EinheitenTabelle.GetEinheitByID(14));
				}
				else if (lefag.RüstZeit >= new WertEinheit(1, EinheitenTabelle.GetEinheitByID(13)))
				{
					lefag.RüstZeit.ConvertTo(EinheitenTabelle.GetEinheitByID(13));
				}

				if (lefag.BearbeitungsZeit >= new WertEinheit(1, EinheitenTabelle.GetEinheitByID(14)) ||
					lefag.BearbeitungsZeit.Wert==0)
				{
					lefag.BearbeitungsZeit.ConvertTo(EinheitenTabelle.GetEinheitByID(14));
				}
				else if (lefag.BearbeitungsZeit >= new WertEinheit(1, EinheitenTabelle.GetEinheitByID(13)))
				{
					lefag.BearbeitungsZeit.ConvertTo(EinheitenTabelle.GetEinheitByID(13));
				}

			}

			return returnlist;
		}


		/// <summary>
		/// lädt die Technologiedaten eines Belegs
		/// </summary>
		/// <param name="belegePosID">BelegPos.ID</param>
		/// <returns></returns>
		public static List<LEFangebotAGzuordnung> LadeTechnologie(int belegePosID)
		{
			List<LEFangebotAGzuordnung> returnlist = new List<LEFangebotAGzuordnung>();

			string cmd = @"SELECT ag.arbeitsgangid, ag.aarbeitsgangnummer, tp.bcaneigen,vfl.fpoffsetbestell,
 vfl.fpoffsetbestellWE,tp.fpmengevar,tp.fpmengefix,ag.abezeichnung,tp.posnummer
	FROM bestellungartikelpositionen p
	JOIN varianten v ON p.artikelid=v.variantenid AND p.bestellungartikelpositionenid=" + belegePosID + @"
	JOIN techposition tp ON tp.technologieID=v.technologieid
	JOIN arbeitsgang ag ON ag.arbeitsgangid = tp.komponentid
	LEFT JOIN fremdleistungTechPosZuo fl ON  fl.techposid=tp.positionid
	LEFT JOIN varianten vfl ON fl.aartikelbezeichnung=vfl.aartikelnummer
	ORDER BY tp.posnummer";
			using (IDataReaderEx ag = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(cmd))
			{
				while (ag.Read())
				{
					// Each row loads its own Arbeitsgang object, so the cost grows with the number
					// of technology positions.
					Arbeitsgang Ag = new Arbeitsgang(ag.GetInt32("arbeitsgangid"));
					LEFangebotAGzuordnung lef = new LEFangebotAGzuordnung();
					lef.Neu = true;
					lef.ArbeitsgangID = ag.GetInt32("arbeitsgangid");
					lef.ArbeitsgangNr = ag.GetString("aarbeitsgangnummer");
					lef.Bezeichnung = ag.GetString("abezeichnung");
					lef.PositionNr = ag.GetString("posnummer");
					lef.ReadOnly = false;
					if (ag.GetInt16("bcaneigen") == 1 && Ag.Eigenleistung!=null)
					{//Eigenleistung
						lef.RüstZeit = Ag.Eigenleistung.Zeitobjekt.NullsafeTA;
						lef.BearbeitungsZeit = Ag.Eigenleistung.Zeitobjekt.NullsafeTSMasch;
						// Times are scaled by the variable plus the fixed quantity. For example,
						// 30 with quantities 2 and 1 gives 90. A total of zero gives zero time.
						lef.RüstZeit.Wert *= (ag.GetDecimal("fpmengevar") + ag.GetDecimal("fpmengefix")); //mit Anzahl multiplizieren
						lef.BearbeitungsZeit.Wert *= (ag.GetDecimal("fpmengevar") + ag.GetDecimal("fpmengefix")); //mit Anzahl multiplizieren						
						
						// kalenderabhängige Anteile übernehmen
						if (Ag.Eigenleistung.Zeitobjekt.TSMaschNettoEnabled)
						{
							lef.tsMaschNettoRatioFeiertag = Ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioFeiertag;
							lef.tsMaschNettoRatioSamstag = Ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioSamstag;
							lef.tsMaschNettoRatioSonntag = Ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioSonntag;
							lef.tsMaschNettoRatioWerktag = Ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioWerktag;
						}
						else
						{
							lef.tsMaschNettoRatioFeiertag = 1m;
							lef.tsMaschNettoRatioSamstag = 1m;
							lef.tsMaschNettoRatioSonntag = 1m;
							lef.tsMaschNettoRatioWerktag = 1m;
						}


						foreach (EigenleistungRessourcen res in Ag.Eigenleistung.Ressourcen)
						{//alle Ressourcen, sollten meist nur Arbeitskräfte sein
							int anzRess = 0;
							if (res.Ressource is Arbeitskraft)
							{
								anzRess = 1;
							}
							else if (res.Ressource is Lohnpool)
							{//hier gibt es schon Mitarbeiterzahlen
								anzRess = res.AnzahlRessourcen;
							}
							else if (res.Ressource is ArbeitskraftGruppe)
							{
								anzRess = ArbeitskraftGruppe.GetAnzahlSubRessourcen(((IDatabaseRow)res.Ressource).ID);
							}
							// A resource that is both setter and operator counts toward both
							// AnzahlAKTA and AnzahlAKTS.
							if (res.Einrichter)
							{
								lef.AnzahlAKTA += anzRess;
							}
							if (res.Bearbeiter)
							{
								lef.AnzahlAKTS += anzRess;
							}
						}
					}
					else
					{//Fremdleistung
						lef.Eigenleistung = false;
						lef.tsMaschNettoRatioFeiertag = 1m;
						lef.tsMaschNettoRatioSamstag = 1m;
						lef.tsMaschNettoRatioSonntag = 1m;
						lef.tsMaschNettoRatioWerktag = 1m;
						// Outside work takes its lead time from the linked article. Without one,
						// it defaults to 48 of unit 13.
						if (!ag.IsDBNull("fpoffsetbestellwe"))
						{
							lef.RüstZeit = WE.GetWertEinheit(ag, "fpoffsetbestell");
						}
						else
						{//kein Lieferant hinterlegt
							lef.RüstZeit = new WertEinheit(48, EinheitenTabelle.GetEinheitByID(13));
						}
					}
					returnlist.Add(lef);
				}
			}
			return returnlist;
		}

		/// <summary>
		/// Sortiert die Liste nach den PosNr in @list.
		/// dabei sind Nummern einzugeben
		/// </summary>
		private static IList<LEFzuordnung> QuickSortNachPosNum(IList<LEFzuordnung> list)
		{
			// Three-way partition around the middle element's position. Ties go to middle, so
			// equal positions remain adjacent.
			if (list.Count < 2)
				return list;

			List<LEFzuordnung> first = new List<LEFzuordnung>(list.Count);
			List<LEFzuordnung> second = new List<LEFzuordnung>(list.Count);
			List<LEFzuordnung> middle = new List<LEFzuordnung>(2);

			string mid = list[list.Count / 2].PositionAGinFA;

			int stelle;
			for (int i = 0; i < list.Count; i++)
			{
				stelle = CompareNumString(list[i].PositionAGinFA, mid);
				if (stelle < 0)
					first.Add(list[i]);
				else if (stelle > 0)
					second.Add(list[i]);
				else
					middle.Add(list[i]);
			}

			// The cast to List holds because every call with two or more items returns a new List.
			if (first.Count > 1)
				first = (List<LEFzuordnung>)QuickSortNachPosNum(first);
			if (second.Count > 1)
				second = (List<LEFzuordnung>)QuickSortNachPosNum(second);

			first.AddRange(middle);
			first.AddRange(second);

			return first;
		}

		/// <summary>
		/// wenn beide Werte Nummern sind dann nach der Größe und nicht alphanumerisch vergleichen
		/// @returns wie String.Compare
		/// </summary>
		private static int CompareNumString(string small, string big)
		{
			int s = 0, b = 0;
			// The comparison is numeric only when both parse as int, so "9" comes before "10". If
			// either is not a number, it falls back to string comparison.
			bool isint = int.TryParse(small, out s);
			isint = isint && int.TryParse(big, out b);
			if (isint)
			{
				if (s < b)
					return -1;
				else if (s > b)
					return 1;
				else
					return 0;
			}
			else
				return String.Compare(small, big);
		}
	}
}
