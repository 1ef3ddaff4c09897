/*
 * Builds the availability of a set of machines and workers for one date from their time models.
 * The constructor keeps only machines and workers and copies each one's time models and their
 * planning entries into arrays. Build picks the matching shift entry per resource for the date
 * and, if asked, for the day before. It skips days with vacation or sickness and holidays the
 * shift does not work, and adds full-day entries for extra work. RessourcenVerfügbarkeitBilden
 * merges all shift days into one RessourcenVerfügbarkeit running from the earliest start to the
 * latest end. Its sorted, non-overlapping break list comes from gaps, deviations, other absences
 * and machine reports.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Strukturen;

using PPS.Ressourcen;
using PPS.Ressourcen.Meldungen;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Planung.Technologien.Zeitplanung;

using Betriebskalender.Kalender;
using Betriebskalender.Betriebskalendar;
using System.Linq;
using AbweichungStatus = Betriebskalender.Betriebskalendar.AbweichungStatus;
using Betriebskalender.EinsatzPlanung;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	public class SchichtKapazitätBuilder
	{
		private ArrayList ressourcen;

		public RessourcenSchichtmodellZuordnung[] RessSchichtmodellZuordnung
		{
			get { return resSmZuo; }
		}
		private RessourcenSchichtmodellZuordnung[] resSmZuo;

		public SchichtKapazitätBuilder(ArrayList ressourcen)
		{
			if (ressourcen == null)
			{
				throw new NullReferenceException(Sprachtools.Translate("Die Ressourcensammlung zur Bildung des Schichtmodells ist nicht initialisiert."));
			}
			this.ressourcen =  new ArrayList();

			foreach(IRessourcenInterface ire in ressourcen)
			{
				// Only machines and workers are kept; other resource types get no entry and Build
				// ignores them.
				if (ire is Maschine || ire is Arbeitskraft)
				{
					this.ressourcen.Add(ire);
				}
			}


			resSmZuo = new RessourcenSchichtmodellZuordnung[this.ressourcen.Count];
			for(int i=0;i<this.ressourcen.Count;i++)
			{
				resSmZuo[i] = new RessourcenSchichtmodellZuordnung();
				resSmZuo[i].iri = (IRessourcenInterface)this.ressourcen[i];
				// The arrays are filled once here, so Build works with what the collections held
				// at construction.
				SchichtmodellEinsatzplanungZuordnung[] schichtmodellEpoArray = new SchichtmodellEinsatzplanungZuordnung[resSmZuo[i].iri.ZeitPlanungObjekt.ZeitmodellCollection.Count];
				for(int j=0;j<schichtmodellEpoArray.Length;j++)
				{
					schichtmodellEpoArray[j] = new SchichtmodellEinsatzplanungZuordnung();
					schichtmodellEpoArray[j].zm = resSmZuo[i].iri.ZeitPlanungObjekt.ZeitmodellCollection[j];
					schichtmodellEpoArray[j].epo = new EinsatzplanungObjekt[schichtmodellEpoArray[j].zm.EinsatzplanungCollection.Count];
					for(int k=0;k<schichtmodellEpoArray[j].zm.EinsatzplanungCollection.Count;k++)
					{
						schichtmodellEpoArray[j].epo[k] = schichtmodellEpoArray[j].zm.EinsatzplanungCollection[k];
					}
				}
				resSmZuo[i].sez = schichtmodellEpoArray;
			}
		}

		public RessourcenVerfügbarkeit Build(DateTime date_for_build, bool AddPreviousDay)
		{
			//Abwesenheiten die in diese Schicht fallen
			ArrayList schichttage = new ArrayList();
			// DayOfWeek counts Sunday as 0; mapping it to 7 gives Monday=1 through Sunday=7, which
			// is matched against WoTag and used as a 1-based index into Von_k and Bis_k.
			int wochenTag = (int)date_for_build.DayOfWeek;
			if (wochenTag == 0)
				wochenTag = 7;

			DateTime datePreviousDay = new DateTime();
			try
			{
				// Subtracting a day from DateTime.MinValue throws; the default value then stays,
				// and its Year of 1 makes the code below skip the previous day.
				datePreviousDay = date_for_build.Date.AddDays(-1);
			}
			catch {}

			bool abwUrlaubKrank = false;
			bool abwUrlaubKrankPreviousDay = false;
			// wenn man aktuell krank ist, dann ist man das möglicherweise auch schon eine Weile, oder noch eine Weile
			for (int i=0; i < this.resSmZuo.Length; i++)
			{
				// The flags are shared by all resources, so vacation or sickness of any one of
				// them drops the whole day. The end test adds a day, so an absence counts through
				// its whole last date: one ending 3 March 08:00 still covers 3 March 15:00.
				foreach (AbwesenheitObj abw in this.resSmZuo[i].iri.ZeitPlanungObjekt.ZeitmodellCollection.AbwesenheitsListe)
				{
					if (abw.AbwesenheitArt == AbwesenheitsTyp.Urlaub || abw.AbwesenheitArt == AbwesenheitsTyp.Krank)
					{
						if (abw.AbwZeitVon <= date_for_build && abw.AbwZeitBis.AddDays(1) > date_for_build.Date)
						{
							abwUrlaubKrank = true;
						}
						if (abw.AbwZeitVon <= datePreviousDay && abw.AbwZeitBis.AddDays(1) > datePreviousDay.Date)
						{
							abwUrlaubKrankPreviousDay = true;
						}
					}
				}
			}

		// per Ressource können mehrere Schichtmodelle (in diesem Fall natürlich ein Schichtmodell) zugeorndet sein (nur 1 muss zutreffen)
			for (int j=0; j < this.resSmZuo.Length; j++)
			{
				bool keinSchichtmodellZum_date = true;
				bool keinSchichtmodellZum_datePreviousDay = true;
				for(int k=0;k<resSmZuo[j].sez.Length;k++)
				{
					Zeitmodell zm = resSmZuo[j].sez[k].zm;

					// der Vortag
					if (AddPreviousDay && datePreviousDay.Year > 1 && keinSchichtmodellZum_datePreviousDay && zm.IsAktuell(datePreviousDay) && !abwUrlaubKrankPreviousDay)
					{
                        //Bug82260: Korrektur der Wochentags-Berechnung. Sonst passiert es, dass eine Schicht verdoppelt
                        //Oder über Nacht abgerissen wird
						int wo_tag = wochenTag - 1;
                        // Monday minus one gives 0, which wraps to Sunday (7).
                        if (wo_tag == 0)
                            wo_tag = 7;

						keinSchichtmodellZum_datePreviousDay = false;
						int aktWoNo = zm.AktWoNummer(zm.AbstandWochen(datePreviousDay, zm.Beginn));
						
						Betriebskalendar lastSchicht = null;
						// lastSchicht is set on every pass, so after a match it is that entry's
						// shift and without a match the last entry's shift; either way, that
						// shift's MehrArbeit deviations for the day are checked.
						for (int i=0;i < resSmZuo[j].sez[k].epo.Length;i++)
						{
							EinsatzplanungObjekt epo = resSmZuo[j].sez[k].epo[i];
							lastSchicht = epo.AktSchicht;
							if (epo.WoTag == wo_tag && epo.WoNr == aktWoNo)
							{
								RegulärenSchichttagHinzufügen(schichttage, datePreviousDay, wo_tag, epo);
								break;
							}
						}
						Betriebskalendar Schicht = lastSchicht;
						if (Schicht != null)
						{
							AbweichendenSchichttagHinzufügen(schichttage, datePreviousDay, Schicht.ID);
						}
					}
					// ab hier der eigentliche Arbeitstag
					if (zm.IsAktuell(date_for_build))
					{
						keinSchichtmodellZum_date = false;
						if (!abwUrlaubKrank)
						{
							int aktWoNo = zm.AktWoNummer(zm.AbstandWochen(date_for_build, zm.Beginn));
							Betriebskalendar lastSchicht = null;
							for (int i=0;i < resSmZuo[j].sez[k].epo.Length;i++)
							{
								EinsatzplanungObjekt epo = resSmZuo[j].sez[k].epo[i];
								lastSchicht = epo.AktSchicht;
								if (epo.WoTag == wochenTag && epo.WoNr == aktWoNo)
								{
									RegulärenSchichttagHinzufügen(schichttage, date_for_build, wochenTag, epo);
									break;
								}
							}
							Betriebskalendar Schicht = lastSchicht;
							// Either break ends the model loop, so without vacation or sickness
							// the first model current on the date decides it, and later models are
							// not checked for the previous day either.
							if (Schicht == null)
								break;
							AbweichendenSchichttagHinzufügen(schichttage, date_for_build, Schicht.ID);
							break;
						}
					}
				}
				// A resource on vacation still counts as having a model; only a date with no
				// current model at all is an error.
				if (keinSchichtmodellZum_date)
				{
					throw new ApplicationException(Sprachtools.Translate("Der Ressource '{0}' wurde für den {1} kein Zeitmodell zugeordnet!", resSmZuo[j].iri.Bezeichnung, date_for_build.ToShortDateString()));
				}
			}
			return RessourcenVerfügbarkeitBilden(schichttage, date_for_build);
		}

		private bool RegulärenSchichttagHinzufügen(ArrayList schichttage, DateTime tag, int dayOfWeek, EinsatzplanungObjekt epo)
		{
			// sollte der feiertag in einer solchen schicht noch frei sein?
			if (!epo.ArbeitAnFeiertage)
			{
				ArrayList feiertage = Betriebskalendar.FeiertageList(tag, tag, User.Current.Mandant.DefaultLandID);
				if (feiertage.Count > 0)
					return false;
			}
			Betriebskalendar Schicht = epo.AktSchicht;
			// Von_k and Bis_k hold times as text with hours at positions 0-1 and minutes at 3-4.
			// An end not later than the start, e.g. 22:00 to 06:00, moves to the next day in the
			// Schichttag constructor, which also keeps only the deviations that concern this day.
			schichttage.Add(new Schichttag(Schicht.Von_k[dayOfWeek-1], Schicht.Bis_k[dayOfWeek-1], tag, false, Abweichung.GetAbweichungenSortiert(Schicht.ID).Cast<Abweichung>().ToList()));
			return true;
		}
		private bool AbweichendenSchichttagHinzufügen(ArrayList schichttage, DateTime tag, int kalenderID)
		{
			List<Abweichung> lsta = Abweichung.GetAbweichungenSortiert(kalenderID).Cast<Abweichung>().ToList();

			foreach (Abweichung abw in lsta)
			{
				// One MehrArbeit deviation on the day is enough. "00:00" to "00:00" yields a full
				// 24-hour Schichttag flagged EigentlichKeinSchichttag;
				// RessourcenVerfügbarkeitBilden turns it into a break and then cuts the extra work
				// out of it.
				if (abw.AbweichungStatus == AbweichungStatus.MehrArbeit && abw.BetrifftTag(tag))
				{
					schichttage.Add(new Schichttag("00:00", "00:00", tag, true, lsta));
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Keeps the list sorted by von and free of overlaps by merging u into any break it
		/// touches, including one that ends exactly at u.von. Example: with 08:00-09:00,
		/// 09:30-10:00 and 11:00-12:00, adding 08:30-09:45 matches index 0. The inner scan stops at
		/// 11:00 with newBis 10:00, index 1 is removed and index 0 becomes 08:00-10:00.
		/// </summary>
		private void AddUnterbrechungChronologisch(Unterbrechung u, ArrayList unterbrechungen)
		{
			int i = 0;
			//Eine Hohnleiter wie in Assembler Zeiten!
			bool raus = false;
			for (i=0; i <= unterbrechungen.Count; i++)
			{
				if (i == unterbrechungen.Count)
					break;
				Unterbrechung j = (Unterbrechung)unterbrechungen[i];
				if (j.bis < u.von) // würde die Unterbrechung i keine andere schneiden, kommt sie hinter die aktuelle Unterbrechung
					continue;
				if (j.von > u.bis) // an dieser Stelle muss u eingefügt werden
					break;

				// sonst wird das alte Element benutzt
				DateTime newBis = u.bis;
				int t = i;
				for (t=i; t <= unterbrechungen.Count; t++)
				{
					if (t == unterbrechungen.Count)
						break;
					Unterbrechung ji = (Unterbrechung)unterbrechungen[t];
					if (ji.von > u.bis)
						break;
					if (ji.bis > newBis)
						newBis = ji.bis;
				}
				// der schlimmste Fall: das Element überschneidet mehrere Elemente
				for (int k=t-i;k>1;k--)
				{
					// Removes the t-i-1 breaks after index i that fall inside the merged range;
					// index i itself is reused.
					unterbrechungen.RemoveAt(i+1);
				}

				j.bis = newBis;
				if (u.von < j.von) 
					j.von = u.von;
				raus = true;
			}
			if (!raus)
				unterbrechungen.Insert(i, u); // das Element kommt an die Position i
		}

		/// <summary>
		/// Cuts the working time a out of the sorted break list. Example: break 12:00-14:00 with
		/// extra work 12:30-13:00 becomes 12:00-12:30 and 13:00-14:00.
		/// </summary>
		private void AddArbeitszeitChronologisch(Arbeitszeit a, ArrayList unterbrechungen)
		{
			for (int i=0; i < unterbrechungen.Count; i++)
			{
				if (i == unterbrechungen.Count)
					break;
				Unterbrechung j = (Unterbrechung)unterbrechungen[i];
				if (j.bis <= a.von) 
					continue;
				// The list is sorted, so no break from here on can overlap a.
				if (j.von >= a.bis) 
					return;
		// a.von <= j.bis && a.bis >= j.von
		// beim 1. Durblauf sollten die Arbeitszeiten i.d.R. nicht schneiden / wiederholen!?!
				if (j.von >= a.von && j.bis <= a.bis) // vollständig abdeckbare Pause
				{
					// i-- makes the loop revisit the index that the next break has moved into.
					unterbrechungen.RemoveAt(i--);
				}
				else if (j.von < a.von && j.bis > a.bis)
				{
					Unterbrechung newUnter = new Unterbrechung();
					newUnter.bis = j.bis;
					newUnter.von = a.bis;
					j.bis = a.von;
					unterbrechungen.Insert((i = i + 1), newUnter); // das Element kommt an die Position i
				}
				// es gibt noch eine weitere Überschneidung links, dann aber sind a.von <= j.von
				else if (j.von < a.von)
				{
					j.bis = a.von;
				}
				// es gibt noch eine weitere Überschneidung rechts, dann gilt j.bis>=a.bis
				else if (j.bis > a.bis)
				{
					j.von = a.bis;
				}
			}
		}

		private RessourcenVerfügbarkeit RessourcenVerfügbarkeitBilden(ArrayList schichttage, DateTime datum)
		{
			// No shift day, e.g. because of a holiday, vacation or no matching entry, yields null
			// rather than an empty availability.
			if (schichttage.Count == 0)
				return null;

			RessourcenVerfügbarkeit verfügbarkeit = new RessourcenVerfügbarkeit();
			verfügbarkeit.datum = datum;
			DateTime ersterTag = datum.Date;
			DateTime tagNachLetztemTag = ersterTag.AddDays(1);

			// The two sorts give the latest end and the earliest start, and they leave the list
			// sorted by start for the loops below.
			schichttage.Sort(new DateComparer_Bis_ASC());
			verfügbarkeit.bis = ((Schichttag)schichttage[schichttage.Count - 1]).bis;
			schichttage.Sort(new DateComparer_Von_ASC());
			verfügbarkeit.von = ((Schichttag)schichttage[0]).von;

			// Lücken zwischen den Schichttagen werden zu Unterbrechungen
			DateTime bisherigesEnde = new DateTime();
			for (int i=0; i < schichttage.Count; i++)
			{
				Schichttag st = (Schichttag)schichttage[i];
				// bisherigesEnde is the latest end of all earlier days, so a gap appears only
				// where a day starts after every earlier one has ended: a previous-day shift
				// 22:00-06:00 and a day shift 08:00-16:00 give a break 06:00-08:00.
				if (i > 0 && ((Schichttag)schichttage[i-1]).bis > bisherigesEnde)
					bisherigesEnde = ((Schichttag)schichttage[i-1]).bis;
				if (i > 0 && st.von > bisherigesEnde)
				{
					Unterbrechung lücke = new Unterbrechung();
					lücke.von = bisherigesEnde;
					lücke.bis = st.von;
					AddUnterbrechungChronologisch(lücke, verfügbarkeit.unterbrechungen);
				}
				if (st.EigentlichKeinSchichttag)
				{
					Unterbrechung unter = new Unterbrechung();
					unter.von = st.von;
					unter.bis = st.bis;
					AddUnterbrechungChronologisch(unter, verfügbarkeit.unterbrechungen);
				}
			}

			// Abweichungen der Schichttage einarbeiten
			for (int i=0; i < schichttage.Count; i++)
			{
				Schichttag st = (Schichttag)schichttage[i];
				// Deviation minutes are added to the date of the shift start, and ersterTag and
				// tagNachLetztemTag widen to cover every shift day for the absence and report
				// checks below.
				DateTime tag = st.von.Date;
				if (ersterTag > tag)
					ersterTag = tag;
				if (tagNachLetztemTag < tag.AddDays(1))
					tagNachLetztemTag = tag.AddDays(1);
				for (int k=0; k < st.Abweichungen.Count; k++)
				{
					Abweichung abw = (Abweichung)st.Abweichungen[k];
					// Extra work is applied after the breaks from gaps and full-day entries exist,
					// so it can cut time out of them; free time and reduced work add breaks.
					if (abw.AbweichungStatus == AbweichungStatus.MehrArbeit)
					{
						Arbeitszeit arbeitszeit = new Arbeitszeit();
						arbeitszeit.von = tag.AddMinutes(abw.VonInMinuten);
						arbeitszeit.bis = tag.AddMinutes(abw.BisInMinuten);
						AddArbeitszeitChronologisch(arbeitszeit, verfügbarkeit.unterbrechungen);
					}
					else if (abw.AbweichungStatus == AbweichungStatus.Frei || abw.AbweichungStatus == AbweichungStatus.WenigArbeit)
					{
						Unterbrechung unter = new Unterbrechung();
						unter.von = tag.AddMinutes(abw.VonInMinuten);
						unter.bis = tag.AddMinutes(abw.BisInMinuten);
						AddUnterbrechungChronologisch(unter, verfügbarkeit.unterbrechungen);
					}
				}
			}

			// Abwesenheiten (außer Urlaub und Krankheit) und Maschinenmeldungen
			foreach (RessourcenSchichtmodellZuordnung zuo in resSmZuo)
			{
				// Absences of every resource that overlap the span of the shift days become
				// breaks; vacation and sickness are skipped here because Build already drops those
				// days.
				foreach (AbwesenheitObj abw in zuo.iri.ZeitPlanungObjekt.ZeitmodellCollection.AbwesenheitsListe)
				{
					if (abw.AbwZeitVon < tagNachLetztemTag && abw.AbwZeitBis > ersterTag
						&& abw.AbwesenheitArt != AbwesenheitsTyp.Urlaub && abw.AbwesenheitArt != AbwesenheitsTyp.Krank)
					{
						Unterbrechung unter = new Unterbrechung();
						unter.von = abw.AbwZeitVon;
						unter.bis = abw.AbwZeitBis;
						AddUnterbrechungChronologisch(unter, verfügbarkeit.unterbrechungen);
					}
				}
				if (zuo.iri.StrukturTyp == StrukturTyp.Maschine)
				{
					foreach (Meldung meldung in ((Maschine)zuo.iri).AlleMeldungen)
					{
						if (meldung.DatetimeVon < tagNachLetztemTag && meldung.DatetimeBis >= ersterTag)
						{
							Unterbrechung unter = new Unterbrechung();
							// ZephirDates compare as dates, so >= keeps a report that ends on the first
							// day. Their Date keeps the time of day: a report from 10:00 to 14:00 becomes
							// a break from 10:00 to 14:00.
							unter.von = meldung.DatetimeVon.Date;
							unter.bis = meldung.DatetimeBis.Date;
							AddUnterbrechungChronologisch(unter, verfügbarkeit.unterbrechungen);
						}
					}
				}
			}
			return verfügbarkeit;
		}

		public class RessourcenSchichtmodellZuordnung
		{
			public RessourcenSchichtmodellZuordnung()
			{
			}
			public RessourcenSchichtmodellZuordnung(IRessourcenInterface iri, SchichtmodellEinsatzplanungZuordnung[] sez)
			{
				this.iri = iri;
				this.sez = sez;
			}
			public IRessourcenInterface iri;
			public SchichtmodellEinsatzplanungZuordnung[] sez;
		}
		public class SchichtmodellEinsatzplanungZuordnung
		{
			public SchichtmodellEinsatzplanungZuordnung()
			{
			}
			public SchichtmodellEinsatzplanungZuordnung(Zeitmodell zm, EinsatzplanungObjekt[] epo)
			{
				this.zm = zm;
				this.epo = epo;
			}
			public Zeitmodell zm;
			public EinsatzplanungObjekt[] epo;
			private System.Collections.Generic.Dictionary<int, EinsatzplanungObjekt> htTab = null;
			/// <summary>
			/// Looks up an entry by a key of WoTag shifted left by eight bits plus WoNr, so day 3
			/// of week 2 gives 770. The table is built on the first call, and for a duplicate key
			/// the first entry is kept.
			/// </summary>
			public EinsatzplanungObjekt GetEpo(int dayOfWeek, int aktWoNo)
			{
				if (htTab == null)
				{
					// 2009-05-18: Performanceverbesserung, Laufzeitoptimiertung
					htTab = new System.Collections.Generic.Dictionary<int,EinsatzplanungObjekt>(1 + epo.Length);
					foreach(EinsatzplanungObjekt eo in epo)
					{
						if (!htTab.ContainsKey((eo.WoTag << 8) + eo.WoNr))
							htTab.Add(((eo.WoTag << 8) + eo.WoNr), eo);
					}
				}
				if (htTab.ContainsKey((dayOfWeek << 8) + aktWoNo))
					return htTab[(dayOfWeek << 8) + aktWoNo];
				return null;
			}
		}

		/// <summary>
		/// Orders Schichttag objects by start; RessourcenVerfügbarkeitBilden uses it together with
		/// the end comparer below.
		/// </summary>
		class DateComparer_Von_ASC : System.Collections.IComparer
		{
			#region IComparer Members

			public int Compare(object st1, object st2)
			{
				return DateTime.Compare(((Schichttag)st1).von, ((Schichttag)st2).von);
			}

			#endregion

		}
		class DateComparer_Bis_ASC : System.Collections.IComparer
		{
			#region IComparer Members

			public int Compare(object st1, object st2)
			{
				return DateTime.Compare(((Schichttag)st1).bis, ((Schichttag)st2).bis);
			}

			#endregion

		}
	}
}
