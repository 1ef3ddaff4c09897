using System;
using System.Collections.Generic;
using Betriebskalender.EinsatzPlanung;
using DatabaseLibrary;

namespace PPS.Planung.Technologien.Zeitplanung
{
	/// <summary>
	/// Ein Schichtmodell aus der Historie eines Schichtmodell-Sets (eine Zeile der ZeitmodellCollection:
	/// Eintritts-/Austrittsdatum, Anfangswoche, Wochenanzahl, Bezeichnung, SchichtmodellID).
	/// Die Wochen des Modells laufen ab dem Eintritt reihum über WoAnzahl Wochen, beginnend mit der
	/// Anfangswoche (wie TimeTableControl.ErsteDatensatzHistory).
	/// </summary>
	public class Zeitmodell
	{
		private static bool cacheDataFromDB_EinsatzplanungCollection;
		private static Dictionary<int, EinsatzplanungCollection> cacheEinsatzplanungCollection = new Dictionary<int, EinsatzplanungCollection>();

		private readonly ZephirDataRow zdr;
		private readonly List<AbwesenheitObj> abwListe;
		private EinsatzplanungCollection einsatzplanungCollection;

		public Zeitmodell(ZephirDataRow zdr, List<AbwesenheitObj> abwListe)
		{
			this.zdr = zdr;
			this.abwListe = abwListe;
		}

		/// <summary>
		/// Solange true, teilen sich alle Zeitmodelle eines Schichtmodells dessen Einsatzplanung
		/// (einmal gelesen); beim Abschalten wird der Zwischenspeicher geleert.
		/// </summary>
		public static bool CacheDataFromDB_EinsatzplanungCollection
		{
			get { return cacheDataFromDB_EinsatzplanungCollection; }
			set
			{
				cacheDataFromDB_EinsatzplanungCollection = value;
				if (!value)
					cacheEinsatzplanungCollection.Clear();
			}
		}

		public int SchichtmodellID
		{
			get { return zdr.IsDBNull("SchichtmodellID") ? 0 : zdr.GetInt32("SchichtmodellID"); }
		}

		public string Bezeichnung
		{
			get { return zdr.IsDBNull("aBezeichnung") ? "" : zdr.GetString("aBezeichnung"); }
		}

		/// <summary>
		/// Eintrittsdatum: ab diesem Tag gilt das Modell.
		/// </summary>
		public DateTime Beginn
		{
			get { return zdr.IsDBNull("Eintrittsdatum") ? DateTime.MinValue : zdr.GetDateTime("Eintrittsdatum"); }
		}

		/// <summary>
		/// Austrittsdatum: bis einschließlich diesem Tag gilt das Modell (leer: unbefristet).
		/// </summary>
		public DateTime Ende
		{
			get { return zdr.IsDBNull("Austrittsdatum") ? DateTime.MaxValue : zdr.GetDateTime("Austrittsdatum"); }
		}

		public int WoAnzahl
		{
			get { return zdr.IsDBNull("WoAnzahl") || zdr.GetInt32("WoAnzahl") < 1 ? 1 : zdr.GetInt32("WoAnzahl"); }
		}

		/// <summary>
		/// Woche des Modells, mit der es am Eintrittsdatum beginnt.
		/// </summary>
		public int Anfangswoche
		{
			get { return zdr.IsDBNull("AnfangsschichtID") || zdr.GetInt32("AnfangsschichtID") < 1 ? 1 : zdr.GetInt32("AnfangsschichtID"); }
		}

		public List<AbwesenheitObj> AbwesenheitsListe
		{
			get { return abwListe; }
		}

		public EinsatzplanungCollection EinsatzplanungCollection
		{
			get
			{
				if (einsatzplanungCollection == null)
				{
					if (cacheDataFromDB_EinsatzplanungCollection)
					{
						if (!cacheEinsatzplanungCollection.TryGetValue(SchichtmodellID, out einsatzplanungCollection))
						{
							einsatzplanungCollection = new EinsatzplanungCollection(SchichtmodellID);
							cacheEinsatzplanungCollection[SchichtmodellID] = einsatzplanungCollection;
						}
					}
					else
						einsatzplanungCollection = new EinsatzplanungCollection(SchichtmodellID);
				}
				return einsatzplanungCollection;
			}
		}

		/// <summary>
		/// Gilt das Modell am Tag "Datum" (zwischen Eintritt und Austritt, beide einschließlich)?
		/// </summary>
		public bool IsAktuell(DateTime Datum)
		{
			return Datum.Date >= Beginn.Date && Datum.Date <= Ende.Date;
		}

		/// <summary>
		/// Abstand in Kalenderwochen vom Beginn bis zum Datum (0 in derselben Woche).
		/// </summary>
		public int AbstandWochen(DateTime Datum, DateTime Beginn)
		{
			return TimeTableControl.AbstandWochen(Beginn, Datum);
		}

		/// <summary>
		/// Die Woche des Modells (1 … WoAnzahl), die "Abstand" Wochen nach dem Beginn gilt.
		/// </summary>
		public int AktWoNummer(int Abstand)
		{
			int woche = (Anfangswoche - 1 + Abstand) % WoAnzahl;
			if (woche < 0)
				woche += WoAnzahl;
			return woche + 1;
		}
	}
}
