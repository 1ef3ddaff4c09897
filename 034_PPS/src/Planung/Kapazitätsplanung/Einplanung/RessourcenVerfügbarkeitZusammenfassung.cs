/*
 * Computes the earliest start of an operation across all the resources it uses.
 * VerfügbarkeitBerechnen asks a RessourcenChecker about each single resource and each group
 * member, and leaves pools until after that pass, so that PoolsAuswerten can pick a pool member
 * against the latest start found so far. The latest start is kept in maxDate, and every checked
 * resource ID is appended to RessourcenIDs. Machines taken from pools are remembered in a static
 * list that all instances share.
 */
using System;
using System.Collections;

using PPS.Ressourcen.Pool;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen;

using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	/// <summary>
	/// Summary description for RessourcenVerfügbarkeitZusammenfassung.
	/// </summary>
	public class RessourcenVerfügbarkeitZusammenfassung
	{
		private ArrayList alleRessourcen = new ArrayList();
		private ArrayList poolRessourcen = new ArrayList();
		/// <summary>
		/// Both evaluation methods append to this list and nothing clears it, so after several
		/// calls it holds the IDs from all of them.
		/// </summary>
		private ArrayList ressourcenIDs = new ArrayList();
		
		
		private DateTime maxDate;
		
		private DateTime nowDate;
		private DateTime startDate;
		public static ArrayList maschinen_aus_pools = new ArrayList();
		public System.Collections.ArrayList RessourcenIDs
		{
			get 
			{
				return ressourcenIDs;
			}
		}
		public RessourcenVerfügbarkeitZusammenfassung(System.Collections.ArrayList alleRessourcen)
		{
			this.alleRessourcen.AddRange(alleRessourcen);
			maxDate = DateTime.MinValue;

			// Current time from the database connection; no checker starts earlier than this.
			nowDate = User.Current.Datenbankverbindung.GetDateTime();
		}
		
		/// <summary>
		/// Returns the later of ab and the latest earliest-start found over all resources. Every
		/// checker is built from the later of ab and nowDate.
		/// </summary>
		public System.DateTime VerfügbarkeitBerechnen(DateTime ab, int minuten) 
		{
			DateTime d = new DateTime(0);
			startDate = ab > nowDate ? ab : nowDate;
			foreach(PPS.Planung.Arbeitsgänge.EigenleistungRessourcen ressourceneinsatz in alleRessourcen)
			{
				if (   ressourceneinsatz.Ressource.StrukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft
					|| ressourceneinsatz.Ressource.StrukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Maschine
					|| ressourceneinsatz.Ressource.StrukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Werkzeuge)
				{
					RessourcenChecker rc = new RessourcenChecker(startDate, ressourceneinsatz.Ressource);
					d = rc.StartBestimmen(minuten);
					ressourcenIDs.Add(ressourceneinsatz.Ressource.RessourcenHeaderID);
				}
				else if (ressourceneinsatz.Ressource.StrukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraftgruppe)
				{
					DateTime latestDate = new DateTime(0);
					// Each member of a group is checked on its own, and the latest start among
					// them raises maxDate directly.
					foreach (Arbeitskraft ma in ((ArbeitskraftGruppe)ressourceneinsatz.Ressource).ArbeitskraftListe)
					{
						RessourcenChecker rc = new RessourcenChecker(startDate, ma);
						latestDate = rc.StartBestimmen(minuten);
						if (latestDate > maxDate)
							maxDate = latestDate;
						ressourcenIDs.Add(ma.RessourcenHeaderID);
					}
				}
				else if (ressourceneinsatz.Ressource.StrukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraftpool)
				{
					// Pools are only collected here and are evaluated after the loop, because
					// GetBestFitMember needs maxDate from all non-pool resources.
					poolRessourcen.Add(ressourceneinsatz);
				}
				else if (ressourceneinsatz.Ressource.StrukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Maschinenpool)
				{
					poolRessourcen.Add(ressourceneinsatz);
				}
				if (d > maxDate)
					maxDate = d;
			}
			// vorwärts only reaches GetBestFitMember; the checkers always start from startDate.
			PoolsAuswerten(minuten, true);
			if (ab > maxDate)
				return ab;
			else
				return maxDate;
		}
		private void PoolsAuswerten(int minuten, bool vorwärts) 
		{
			DateTime d = new DateTime(0);
			IRessourcenInterface Ressource = null;
			foreach(PPS.Planung.Arbeitsgänge.EigenleistungRessourcen ressourceneinsatz in poolRessourcen)
			{
				bool found = false;
				if (ressourceneinsatz.Ressource.StrukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Maschinenpool)
				{
					// A machine already taken from some pool, by this or any other instance, is
					// reused when it also belongs to this pool; if several belong, the last match
					// in the list wins.
					if (maschinen_aus_pools.Count > 0)
					{
						//Die bereits ermittelten Maschinen werden auf Zugehörigkeit zum Pool geprüft
						foreach(IRessourcenInterface ir1 in maschinen_aus_pools)
						{
							foreach(IRessourcenInterface ir2 in ((Maschinenpool)ressourceneinsatz.Ressource).MemberList)
							{
								if (ir1.RessourcenHeaderID == ir2.RessourcenHeaderID)
								{
									Ressource = ir1;
									found = true;
								}
							}
						}
					}
				}
				if (!found)
				{
					// Otherwise the pool picks a member for maxDate and the duration; worker pools
					// always take this path.
					Ressource = ((PoolBase)ressourceneinsatz.Ressource).GetBestFitMember(maxDate, minuten, vorwärts);
					// Only added when a member was found.
					if (Ressource != null)
						maschinen_aus_pools.Add(Ressource);
				}
				// An empty result is an error for both pool types, with a translated message
				// naming the pool.
				if (Ressource == null)
				{
					if (ressourceneinsatz.Ressource.StrukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraftpool)
					{
						throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Arbeitskraftpool '{0}' enthält keine verfügbaren Mitarbeiter", ressourceneinsatz.Ressource.Nummer + " - " + ressourceneinsatz.Ressource.Bezeichnung));
					}
					else
					{
						throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Maschinenpool '{0}' enthält keine verfügbaren Maschinen", ressourceneinsatz.Ressource.Nummer + " - " + ressourceneinsatz.Ressource.Bezeichnung));
					}
				}
				RessourcenChecker rc = new RessourcenChecker(startDate, Ressource);
				d = rc.StartBestimmen(minuten);
				ressourcenIDs.Add(Ressource.RessourcenHeaderID);
				if (d > maxDate)
					maxDate = d;
			}
		}
	}
}
