/*
 * Keeps an editable in-memory copy of one production order position's quantities and times, so
 * that data-collection postings can be applied and checked against the position's history. The
 * constructor copies the position's figures and stores a second copy of them in the *Alt fields.
 * It then replays the relevant history entries through AddFertigungsauftragHistory, which sums
 * them into the *LtHistorie totals and the actual times. MengenMelden, ZeitErfassen,
 * NeuenHistoryEintragAnlegen and BDEIstSollAbgleich change the totals and add entries through that
 * same method, while HistoryEintragLöschen undoes an entry's effect. BDEHistoryStimmt and Modified
 * compare the current totals with the history totals and with the snapshot, and
 * HistoryAutoKorrektur adds entries for any gap.
 */
using System;
using System.Collections;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Planung.Technologien.PositionenUndCollections;
using DatabaseLibrary;
using PPS.Fertigungsaufträge.Enum;
using PPS.Ressourcen.Maschinen;
using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen.Pool;
using PPS.Ressourcen.Mitarbeiter;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;

namespace PPS.Fertigungsaufträge.BDE
{
	/// <summary>
	/// Zusammenfassung für CachedFAP.
	/// </summary>
	internal class CachedFAP : IFertigungsauftragPosition
	{
		#region Eigenschaften
		/// <summary>
		/// Working quantities and times. The constructor copies the quantities and target times
		/// from the position, but starts the actual times as new values in the unit looked up by ID
		/// 12, so actual times grow only from replayed or new history entries.
		/// </summary>
		private WertEinheit sollMenge;
		private WertEinheit ausschuss;
		private WertEinheit nacharbeit;
		private WertEinheit rüstzeitSoll;
		private WertEinheit rüstzeitIst;
		private WertEinheit sollZeit;
		private WertEinheit istZeit;
		private WertEinheit sollZeitMaschine;
		private WertEinheit istZeitMaschine;
		/// <summary>
		/// Raw good and extra quantities as booked on the position. The IstMenge and Mehrarbeit
		/// getters return these directly only for external production (Fremdfertigung), but their
		/// setters always write here.
		/// </summary>
		private WertEinheit reineIstmenge;
		private WertEinheit reineMehrmenge;
		/// <summary>
		/// Predecessor position and technology position, both copied from the wrapped position in
		/// the constructor.
		/// </summary>
		private FertigungsauftragPosition vorgängerArbeitsgangFAP;
		private TechnologiePosition techposition;
		public int ID
		{
			get { return id; }
		}

		/// <summary>
		/// Snapshot taken in the constructor and compared by Modified. The three time fields are
		/// assigned after the history replay, so they hold the times summed from the loaded
		/// entries.
		/// </summary>
		public WertEinheit RüstzeitAlt;
		public WertEinheit IstZeitAlt;
		public WertEinheit IstZeitMaschineAlt;
		/// <summary>
		/// Good plus extra quantity held as one sum. For in-house production, IstMenge and
		/// Mehrarbeit are split out of this value against sollMenge.
		/// </summary>
		public WertEinheit IstUndMehrMenge;
		public WertEinheit IstUndMehrMengeAlt;
		public WertEinheit AusschussAlt;
		public WertEinheit NacharbeitAlt;
		/// <summary>
		/// Totals rebuilt from the history list by AddFertigungsauftragHistory. They start at zero
		/// in the constructor, and BDEHistoryStimmt is true only while they match the current
		/// totals.
		/// </summary>
		public WertEinheit IstUndMehrMengeLtHistorie;
		public WertEinheit AusschussLtHistorie;
		public WertEinheit NacharbeitLtHistorie;
		public WertEinheit ReineIstmengeAlt;
		public WertEinheit ReineMehrmengeAlt;

		/// <summary>
		/// Which time kinds this operation expects. They are set in the constructor only for
		/// in-house production, from the processor and setter resources of the operation, or all
		/// set to true when that resource list cannot be reached.
		/// </summary>
		public bool bRüstZeit;
		public bool bZeit;
		public bool bZeitMaschine;
		/// <summary>
		/// Position number parsed from PositionsNummer; it stays 0 when the text is not an integer.
		/// </summary>
		public int Nummer;

		/// <summary>
		/// Full history in order, plus sublists holding only machine entries and only personnel
		/// entries. An entry flagged as both goes into both sublists.
		/// </summary>
		private ArrayList history;
		private ArrayList historyNurMaschinen;
		private ArrayList historyNurPersonal;

		public WertEinheit IstZeit
		{
			get { return istZeit; }
			set { istZeit = value; }
		}

		public WertEinheit SollZeit
		{
			get { return sollZeit; }
			set { sollZeit = value; }
		}

		public WertEinheit IstZeitMaschine
		{
			get { return istZeitMaschine; }
			set { istZeitMaschine = value; }
		}

		public WertEinheit SollZeitMaschine
		{
			get { return sollZeitMaschine; }
			set { sollZeitMaschine = value; }
		}

		public WertEinheit RüstzeitSoll
		{
			get { return rüstzeitSoll; }
			set { rüstzeitSoll = value; }
		}

		public WertEinheit RüstzeitIst
		{
			get { return rüstzeitIst; }
			set { rüstzeitIst = value; }
		}
		
		/// <summary>
		/// Bezeichnung, SollMengeOhneGeplantenAusschuss, MengeFF and UnterPositionen read through
		/// to the wrapped position, and their setters discard the value.
		/// </summary>
		public string Bezeichnung
		{
			get { return fap.Bezeichnung; }
			set {}
		}

		public WertEinheit SollMenge
		{
			get { return sollMenge; }
			set { sollMenge = value; }
		}

		public WertEinheit SollMengeOhneGeplantenAusschuss
		{
			get { return fap.SollMengeOhneGeplantenAusschuss; }
			set {}
		}

		/// <summary>
		/// Spezial-Eigenschaft, damit die Sollmenge vom fehlerBerechnen des ersten Arbeitsgangs herausgezaubert werden kann.
		/// </summary>
		public WertEinheit SollMengeLautVorhergehendemAG
		{
			// Returns null whatever the position holds.
			get
			{
				return null;
			}
		}

		public WertEinheit Ausschuss
		{
			get { return ausschuss; }
			set { ausschuss = value; }
		}

		public WertEinheit Nacharbeit
		{
			get { return nacharbeit; }
			set { nacharbeit = value; }
		}

		public WertEinheit MengeFF
		{
			get { return fap.MengeFF; }
			set {}
		}

		/// <summary>
		/// For in-house production the good quantity is capped at the target: with SollMenge 100,
		/// an IstUndMehrMenge of 120 returns 100 and one of 80 returns 80. The setter writes
		/// reineIstmenge, which this getter reads only for external production.
		/// </summary>
		public WertEinheit IstMenge
		{
			get
			{
				if(istFremdfertigung)
				{
					return reineIstmenge;
				}
				if(sollMenge < IstUndMehrMenge)
				{
					return new WertEinheit(sollMenge);
				}
				return new WertEinheit(IstUndMehrMenge);
			}
			set { reineIstmenge = value; }
		}

		/// <summary>
		/// Counterpart of IstMenge. For in-house production it is the part of IstUndMehrMenge above
		/// the target, so 120 against 100 gives 20. When the target is not reached it is zero in
		/// the target's unit.
		/// </summary>
		public WertEinheit Mehrarbeit
		{
			get
			{
				if(istFremdfertigung)
				{
					return reineMehrmenge;
				}
				if(sollMenge > IstUndMehrMenge)
				{
					return new WertEinheit(0, sollMenge.AktEinheit);
				}
				return new WertEinheit(IstUndMehrMenge - sollMenge);
			}
			set { reineMehrmenge = value; }
		}

		public ArrayList UnterPositionen
		{
			get { return fap.UnterPositionen; }
			set {}
		}

		public ArrayList History
		{
			get { return history; }
		}


		public ArrayList HistoryNurMaschineneinträge
		{
			get { return historyNurMaschinen; }
		}

		public ArrayList HistoryNurPersonaleinträge
		{
			get { return historyNurPersonal; }
		}


		public bool IstFremdfertigung
		{
			get { return istFremdfertigung; }
		}

		public FertigungsauftragPosition VorgängerArbeitsgangFAP
		{
			get {return vorgängerArbeitsgangFAP;}
		}

		public TechnologiePosition TechPosition
		{
			get {return techposition;}
		}
		#endregion


		/// <summary>
		/// True when the history totals equal the current good-plus-extra, scrap and rework totals.
		/// For external production, the good-plus-extra side is the sum of the two raw quantities.
		/// </summary>
		public bool BDEHistoryStimmt
		{
			get
			{
				if(!istFremdfertigung)
				{
					return (IstUndMehrMengeLtHistorie == IstUndMehrMenge && AusschussLtHistorie == Ausschuss && NacharbeitLtHistorie == Nacharbeit);
				}
				else
				{
					return (IstUndMehrMengeLtHistorie == reineIstmenge + reineMehrmenge && AusschussLtHistorie == Ausschuss && NacharbeitLtHistorie == Nacharbeit);
				}
			}
		}

		private int id;
		private bool istFremdfertigung;


		private bool modified;

		/// <summary>
		/// Reports a change once SetModified has been called, or when good-plus-extra, scrap or
		/// rework differ from the construction snapshot. The raw extra quantity counts only for
		/// external production, and time changes alone do not make this true.
		/// </summary>
		public bool Modified
		{
			get
			{
				if (modified) return true;
				return( (IstUndMehrMengeAlt != IstUndMehrMenge) ||
					(AusschussAlt != Ausschuss) || 
					(NacharbeitAlt != Nacharbeit) || 
					(ReineMehrmengeAlt != reineMehrmenge && istFremdfertigung));
			}
		}

		/// <summary>
		/// The wrapped position that this cache was built from.
		/// </summary>
		public FertigungsauftragPosition FertigungsauftragPosition
		{
			get { return fap; }
		}

		/// <summary>
		/// True when this position sorts before the other one under
		/// GenericFertigungsauftragPositionComparer, and false for null or for this same instance.
		/// KommtNach runs the same test with the arguments swapped.
		/// </summary>
		public bool KommtVor(CachedFAP cfap)
		{
			if(cfap == this || cfap == null) return false;
			GenericFertigungsauftragPositionComparer comp = new GenericFertigungsauftragPositionComparer();
			return comp.Compare(fap, cfap.fap) == -1;
		}

		public bool KommtNach(CachedFAP cfap)
		{
			if(cfap == this || cfap == null) return false;
			GenericFertigungsauftragPositionComparer comp = new GenericFertigungsauftragPositionComparer();
			return comp.Compare(cfap.fap, fap) == -1;
		}

		#region Konstruktoren, Konstruktoren-Unterroutinen
		/// <summary>
		/// Owning order cache, whose history cache is cleared after postings, and the wrapped
		/// position that supplies the pass-through values and the comparer key.
		/// </summary>
		private CachedFA fa;
		private FertigungsauftragPosition fap;

		/// <summary>
		/// Scrap reason ID copied from the position, exposed both as this public field and through
		/// the property below.
		/// </summary>
		public int ausschussgrundID;

		public int AusschussgrundID 
		{
			get { return ausschussgrundID; }
			set{ ausschussgrundID = value;}
		}

		/// <summary>
		/// The order of steps matters. Quantities and zeroed history totals come first, then the
		/// *Alt snapshot, then the virtual external-service entry, then the copied history. The
		/// time snapshots come last, because the replay with zeitenAddieren set is what fills the
		/// actual times.
		/// </summary>
		public CachedFAP(FertigungsauftragPosition fap, CachedFA fa)
		{
			SollMenge = new WertEinheit(fap.SollMenge);
			IstUndMehrMenge = new WertEinheit(fap.IstMenge + fap.Mehrarbeit);
			Ausschuss = new WertEinheit(fap.Ausschuss);
			Nacharbeit = new WertEinheit(fap.Nacharbeit);

			reineIstmenge = new WertEinheit(fap.IstMenge);
			reineMehrmenge = new WertEinheit(fap.Mehrarbeit);

			// History totals begin at zero and are filled only by the entries added further down.
			IstUndMehrMengeLtHistorie = new WertEinheit(0, fap.IstMenge.AktEinheit);
			AusschussLtHistorie = new WertEinheit(0, fap.Ausschuss.AktEinheit);
			NacharbeitLtHistorie = new WertEinheit(0, fap.Nacharbeit.AktEinheit);

			RüstzeitSoll = new WertEinheit(fap.RüstzeitSoll);
			// Actual times start in the unit with ID 12 rather than as the position's figures, and
			// are rebuilt from the time entries in the history.
			RüstzeitIst = new WertEinheit(EinheitenTabelle.GetEinheitByID(12));

			SollZeit = new WertEinheit(fap.SollZeit);
			IstZeit = new WertEinheit(EinheitenTabelle.GetEinheitByID(12));

			SollZeitMaschine = new WertEinheit(fap.SollZeitMaschine);
			IstZeitMaschine = new WertEinheit(EinheitenTabelle.GetEinheitByID(12));

			id = fap.ID;

			int.TryParse(fap.PositionsNummer, out Nummer);

			history = new ArrayList();
			historyNurMaschinen = new ArrayList();
			historyNurPersonal = new ArrayList();

			istFremdfertigung = fap.IstFremdfertigung;

			this.fa = fa;
			this.fap = fap;
			vorgängerArbeitsgangFAP = fap.VorgängerArbeitsgangFAP;
			techposition = fap.TechPosition;

			AusschussgrundID = fap.AusschussgrundID;

			// Time flags are derived only for in-house production; for other positions all three
			// stay false. A processor resource sets the machine or the labour flag depending on
			// its structure type, and a setter resource sets the setup flag. One resource can set
			// both kinds of flag.
			if(fap.IstEigenfertigung)
			{
				if(fap.TechPosition != null && fap.TechPosition.Arbeitsgang != null && fap.TechPosition.Arbeitsgang.Eigenleistung != null && fap.TechPosition.Arbeitsgang.Eigenleistung.Ressourcen != null)
				{
					foreach(EigenleistungRessourcen er in fap.TechPosition.Arbeitsgang.Eigenleistung.Ressourcen)
					{

						if(er.Bearbeiter)
						{
							if(er.Ressource.StrukturTyp == StrukturTyp.Maschine || er.Ressource.StrukturTyp == StrukturTyp.Maschinenpool)
							{
								bZeitMaschine=true;
							}
							else if(er.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft || er.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftgruppe || er.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftpool)
							{
								bZeit=true;
							}
						}
						if(er.Einrichter)
						{
							bRüstZeit=true;
						}
					}
				}
				else
				{
					bRüstZeit=true;
					bZeit=true;
					bZeitMaschine=true;
				}
			}

			// Hier muss man zwischendurch noch die Zahlen sichern für die Kostenstellenrechnung
			IstUndMehrMengeAlt = new WertEinheit(fap.IstMenge + fap.Mehrarbeit);
			AusschussAlt = new WertEinheit(fap.Ausschuss);
			NacharbeitAlt = new WertEinheit(fap.Nacharbeit);
			ReineIstmengeAlt = new WertEinheit(fap.IstMenge);
			ReineMehrmengeAlt = new WertEinheit(fap.Mehrarbeit);
			
			// An external-service quantity in the same unit category as the good quantity is
			// entered as a virtual Zurückgemeldet entry, so it counts toward
			// IstUndMehrMengeLtHistorie like a posted return. A quantity in another category is
			// left out.
			WertEinheit fleistungsMenge = fap.FremdleistungsMenge;
			if(fleistungsMenge != null && fleistungsMenge.AktEinheit.Kategorie == IstUndMehrMenge.AktEinheit.Kategorie)
			{
				FertigungsauftragHistory fahf = new FertigungsauftragHistory(fap.ID, 0, 0, ArbeitsgangStatus.Zurückgemeldet, fleistungsMenge, 1, false);
				fahf.ArbeitskraftName="";
				fahf.Maschinenbezeichung="";
				fahf.EingetragenAm=null;
				fahf.Sollmenge = fap.SollMenge;
				fahf.Istmenge = fleistungsMenge;
				fahf.Ausschuss = new WertEinheit(0, this.IstUndMehrMenge.AktEinheit);
				fahf.Nacharbeit = new WertEinheit(0, this.IstUndMehrMenge.AktEinheit);
				fahf.Mehrarbeit = new WertEinheit(0, this.IstUndMehrMenge.AktEinheit);
				fahf.IstVirtuell = true;
				AddFertigungsauftragHistory(fahf, true);
			}



			// wichtig deswegen, weil man vorher vor allem die Fremdfertigungsmenge ermitteln musste.
			foreach (FertigungsauftragHistory fah_ in fap.History)
			{
				// Entries with other statuses are skipped. Each accepted entry is added as a new
				// FertigungsauftragHistory built from the loaded one, with time summing switched
				// on.
				if(fah_.Status == ArbeitsgangStatus.Zurückgemeldet || 
					fah_.Status == ArbeitsgangStatus.Nacharbeit ||
					fah_.Status == ArbeitsgangStatus.Ausschuss || 
					fah_.Status == ArbeitsgangStatus.Mehrarbeit ||
					fah_.Status == ArbeitsgangStatus.Zeiterfassung ||
					fah_.Status == ArbeitsgangStatus.Rüstzeit)
				{
					FertigungsauftragHistory fah = new FertigungsauftragHistory(fah_);
					AddFertigungsauftragHistory(fah, true);
				}
			}

			// für die Istzeitauswertung...
			RüstzeitAlt = RüstzeitIst;
			IstZeitAlt = IstZeit;
			IstZeitMaschineAlt = IstZeitMaschine;
		}

		/// <summary>
		/// Adds one entry. It does nothing if this same instance is already in the list, and it
		/// turns Mehrarbeit entries into Zurückgemeldet. An entry not marked deleted is summed into
		/// its matching total before being inserted in order. In this class only the constructor
		/// passes zeitenAddieren as true; the posting paths pass false because they have already
		/// raised the time fields.
		/// </summary>
		public void AddFertigungsauftragHistory(FertigungsauftragHistory fah, bool zeitenAddieren)
		{
			foreach (FertigungsauftragHistory fah_ in history)
			{
				if(fah_ == fah) return;
			}

			if(fah.Status == ArbeitsgangStatus.Mehrarbeit)
			{
				fah.Status = ArbeitsgangStatus.Zurückgemeldet;
			}

			if(!fah.MarkedAsDeleted)
			{
				if(fah.Status == ArbeitsgangStatus.Zurückgemeldet)
				{
					// An entry in a different unit category from the total has its value replaced
					// by zero in the total's unit, so it still goes into the list but adds
					// nothing.
					if(fah.Wert.AktEinheit.Kategorie != this.IstUndMehrMengeLtHistorie.AktEinheit.Kategorie)
					{
						fah.Wert = new WertEinheit(0, this.IstUndMehrMengeLtHistorie.AktEinheit);
					}
					this.IstUndMehrMengeLtHistorie += fah.Wert;

				}
				else if(fah.Status == ArbeitsgangStatus.Ausschuss)
				{
					if(fah.Wert.AktEinheit.Kategorie != this.AusschussLtHistorie.AktEinheit.Kategorie)
					{
						fah.Wert = new WertEinheit(0, this.AusschussLtHistorie.AktEinheit);
					}
					this.AusschussLtHistorie += fah.Wert;
					// Scrap is counted inside the gross Zurückgemeldet entries, so it is taken
					// back out of the good-plus-extra total here. A return of 30 with a scrap
					// entry of 5 leaves 25.
					this.IstUndMehrMengeLtHistorie -= fah.Wert;

				}
				else if(fah.Status == ArbeitsgangStatus.Nacharbeit)
				{
					if(fah.Wert.AktEinheit.Kategorie != this.NacharbeitLtHistorie.AktEinheit.Kategorie)
					{
						fah.Wert = new WertEinheit(0, this.NacharbeitLtHistorie.AktEinheit);
					}
					this.NacharbeitLtHistorie += fah.Wert;
				}
				else if(fah.Status == ArbeitsgangStatus.Zeiterfassung && fah.IstPersonaleintrag)
				{
					// A time value in another category is replaced by a new value in the unit with
					// ID 12. The actual time grows only when zeitenAddieren is set.
					if(fah.Wert.AktEinheit.Kategorie != this.istZeit.AktEinheit.Kategorie)
					{
						fah.Wert = new WertEinheit(EinheitenTabelle.GetEinheitByID(12));
					}
					if(zeitenAddieren)
					{
						this.istZeit += fah.Wert;
					}

				}
				else if(fah.Status == ArbeitsgangStatus.Zeiterfassung && fah.IstMaschineneintrag)
				{
					if(fah.Wert.AktEinheit.Kategorie != this.istZeitMaschine.AktEinheit.Kategorie)
					{
						fah.Wert = new WertEinheit(EinheitenTabelle.GetEinheitByID(12));
					}
					if(zeitenAddieren)
					{
						this.istZeitMaschine += fah.Wert;
					}
				}
				else if(fah.Status == ArbeitsgangStatus.Rüstzeit)
				{
					if(fah.Wert.AktEinheit.Kategorie != this.rüstzeitIst.AktEinheit.Kategorie)						
					{
						fah.Wert = new WertEinheit(EinheitenTabelle.GetEinheitByID(12));
					}
					if(zeitenAddieren)
					{
						this.rüstzeitIst += fah.Wert;
					}
				}
			}

			// History-Eintrag sortiert einfügen
			int idx = history.Count;
			// Walks back from the end to find the insertion slot. It stops at the front, behind an
			// undated entry, or, for a dated entry, behind the first entry from an earlier day or
			// from the same day with a status ID no higher. An undated entry passes over dated
			// ones until it reaches an undated one or the front. With entries on days 1 and 3, a
			// day-2 entry goes between them.
			for(idx = history.Count; idx >= 0; idx--)
			{
				if(idx == 0)
				{
					break;
				}

				FertigungsauftragHistory cuHistory = (FertigungsauftragHistory)history[idx-1];
				if(cuHistory.EingetragenAm == null)
				{
					break;
				}

				// Sicherstellen, dass z.b. zieldatum (opmaxkonv) < endedatum (backfeed)
				if(fah.EingetragenAm != null)
				{
					if(
						(cuHistory.EingetragenAm.Date < fah.EingetragenAm.Date) ||
						(cuHistory.EingetragenAm.Date == fah.EingetragenAm.Date && cuHistory.Status.ID <= fah.Status.ID)
						)
					{
						
						// A same-day entry with the same status, worker, machine and unit category
						// is folded into its predecessor. The predecessor's value grows, while the
						// new entry drops to zero and is marked deleted but is still inserted. The
						// totals above already include its value, so they still equal the sum of
						// the list.
						if(cuHistory.Status == fah.Status && cuHistory.ArbeitskraftID == fah.ArbeitskraftID &&
							cuHistory.MaschinenID == fah.MaschinenID &&
							cuHistory.Wert.AktEinheit.Kategorie == fah.Wert.AktEinheit.Kategorie &&
							cuHistory.EingetragenAm.Date == fah.EingetragenAm.Date)
						{
							// Wird mit dem obigen Eintrag gleichgesetzt
							cuHistory.Wert += fah.Wert;
							fah.Wert.Wert = 0;
							fah.MarkedAsDeleted = true;
							break;
						}
						else
						{
							break;
						}
					}
				}
			}
			history.Insert(idx, fah);

			if(fah.IstMaschineneintrag)
			{
				// History-Eintrag sortiert einfügen
				idx = historyNurMaschinen.Count;
				// The same walk for the machine list, except that an undated entry stops at once
				// and is appended at the end. No merging happens here.
				for(idx = historyNurMaschinen.Count; idx >= 0; idx--)
				{
					if(idx == 0)
					{
						break;
					}

					FertigungsauftragHistory cuHistory = (FertigungsauftragHistory)historyNurMaschinen[idx-1];
					if(cuHistory.EingetragenAm == null)
					{
						break;
					}
							// Sicherstellen, dass z.b. zieldatum (opmaxkonv) < endedatum (backfeed)
					if(
						(fah.EingetragenAm == null) ||
						(cuHistory.EingetragenAm.Date < fah.EingetragenAm.Date) ||
						(cuHistory.EingetragenAm.Date == fah.EingetragenAm.Date && cuHistory.Status.ID <= fah.Status.ID)
						)
					{
						break;
					}
				}
				historyNurMaschinen.Insert(idx, fah);
			}

			if(fah.IstPersonaleintrag)
			{
				// History-Eintrag sortiert einfügen
				idx = historyNurPersonal.Count;
				// The personnel list is ordered the same way as the machine list.
				for(idx = historyNurPersonal.Count; idx >= 0; idx--)
				{
					if(idx == 0)
					{
						break;
					}

					FertigungsauftragHistory cuHistory = (FertigungsauftragHistory)historyNurPersonal[idx-1];
					if(cuHistory.EingetragenAm == null)
					{
						break;
					}
							// Sicherstellen, dass z.b. zieldatum (opmaxkonv) < endedatum (backfeed)
					if(
						(fah.EingetragenAm == null) ||
						(cuHistory.EingetragenAm.Date < fah.EingetragenAm.Date) ||
						(cuHistory.EingetragenAm.Date == fah.EingetragenAm.Date && cuHistory.Status.ID <= fah.Status.ID)
						)
					{
						break;
					}
				}
				historyNurPersonal.Insert(idx, fah);
			}
		}
		#endregion


		/// <summary>
		/// Adds a correction entry with no worker or machine and with zero actual, scrap, rework
		/// and extra figures. It does nothing while the position ID is 0. A default date leaves the
		/// entry without a date. Times are not summed, and the instance is flagged as modified.
		/// </summary>
		public void NeuenHistoryEintragAnlegen(WertEinheit menge, ArbeitsgangStatus status, DateTime date)
		{
			if(id == 0) return;

			FertigungsauftragHistory fah = new FertigungsauftragHistory(id, 0, 0, status, menge, 1, false);
			fah.ArbeitskraftName="";
			fah.Maschinenbezeichung="";
			fah.EingetragenAm=null;
			fah.Sollmenge = this.SollMenge;
			fah.Istmenge = new WertEinheit(0, this.IstUndMehrMenge.AktEinheit);
			fah.Ausschuss = new WertEinheit(0, this.IstUndMehrMenge.AktEinheit);
			fah.Nacharbeit = new WertEinheit(0, this.IstUndMehrMenge.AktEinheit);
			fah.Mehrarbeit = new WertEinheit(0, this.IstUndMehrMenge.AktEinheit);
			fah.IstVirtuell = false;
			fah.BDEEingabe = false;
			if(date != default(DateTime)) fah.EingetragenAm = new ZephirDate(date);
			AddFertigungsauftragHistory(fah, false);

			this.SetModified();
		}

		/// <summary>
		/// Finds the entry by reference and undoes its effect on both the current totals and the
		/// history totals; an entry not in the list is ignored. Deleting a return on external
		/// production also lowers the raw extra quantity. Deleting scrap moves its value back into
		/// good-plus-extra, and for external production also into the raw good quantity. A time
		/// entry flagged as both personnel and machine lowers both times.
		/// </summary>
		public void HistoryEintragLöschen(FertigungsauftragHistory fah)
		{
			foreach(FertigungsauftragHistory cuFah in History)
			{
				if(cuFah == fah)
				{
					fah.MarkedAsDeleted = true;
					if(fah.Status == ArbeitsgangStatus.Zurückgemeldet)
					{
						this.IstUndMehrMenge -= fah.Wert;
						this.IstUndMehrMengeLtHistorie -= fah.Wert;
						if(this.istFremdfertigung) this.reineMehrmenge -= fah.Wert;
					}
					else if(fah.Status == ArbeitsgangStatus.Ausschuss)
					{
						this.Ausschuss -= fah.Wert;
						this.AusschussLtHistorie -= fah.Wert;
						this.IstUndMehrMenge += fah.Wert;
						this.IstUndMehrMengeLtHistorie += fah.Wert;
						if(this.istFremdfertigung) this.reineIstmenge += fah.Wert;

					}
					else if(fah.Status == ArbeitsgangStatus.Nacharbeit)
					{
						this.Nacharbeit -= fah.Wert;
						this.NacharbeitLtHistorie -= fah.Wert;
					}
					else if(fah.Status == ArbeitsgangStatus.Rüstzeit && fah.IstPersonaleintrag)
					{
						this.RüstzeitIst -= fah.Wert;
					}
					else if(fah.Status == ArbeitsgangStatus.Zeiterfassung && fah.IstPersonaleintrag)
					{
						this.IstZeit -= fah.Wert;
					}

					if(fah.Status == ArbeitsgangStatus.Zeiterfassung && fah.IstMaschineneintrag)
					{
						this.IstZeitMaschine -= fah.Wert;
					}

					break;
				}
			}

		}


		/// <summary>
		/// Adds entries for whatever the history is missing, so that the history totals line up
		/// with the current ones. It clears the order's history cache first. Entries are dated on
		/// the completion date of a finished order, and otherwise on the time returned by the
		/// current user's database connection.
		/// </summary>
		public void HistoryAutoKorrektur()
		{
			fa.DeleteHistoryCache();
			WertEinheit fehlmenge;
			DateTime zeitpunkt;

			if(fa.Fertigungsauftrag != null && fa.Fertigungsauftrag.Status == FertigungsauftragStatus.Abgeschlossen)
				zeitpunkt = fa.Fertigungsauftrag.FertiggestelltAm.Date;
			else
				zeitpunkt = User.Current.Datenbankverbindung.GetDateTime();

			// Zurückgemeldetes
			if(istFremdfertigung)
			{
				// The return gap includes scrap, because the scrap entry added next is subtracted
				// from the good-plus-extra history total again. For example, IstUndMehrMenge 50
				// and Ausschuss 5 against history totals of 40 and 3 give a return entry of 12 and
				// a scrap entry of 2. The history then shows 52 − 2 = 50 and 5.
				fehlmenge = reineIstmenge + reineMehrmenge + this.Ausschuss - this.IstUndMehrMengeLtHistorie - this.AusschussLtHistorie;
			}
			else
			{
				fehlmenge = this.IstUndMehrMenge + this.Ausschuss - this.IstUndMehrMengeLtHistorie - this.AusschussLtHistorie;
			}
			if(fehlmenge.Wert != 0)
			{
				NeuenHistoryEintragAnlegen(fehlmenge, ArbeitsgangStatus.Zurückgemeldet, zeitpunkt);
			}

			// Ausschuss
			fehlmenge = this.Ausschuss - this.AusschussLtHistorie;
			if(fehlmenge.Wert != 0)
			{
				NeuenHistoryEintragAnlegen(fehlmenge, ArbeitsgangStatus.Ausschuss, zeitpunkt);
			}

			// Nacharbeit
			fehlmenge = this.Nacharbeit - this.NacharbeitLtHistorie;
			if(fehlmenge.Wert != 0)
			{
				NeuenHistoryEintragAnlegen(fehlmenge, ArbeitsgangStatus.Nacharbeit, zeitpunkt);
			}
		}

		#region BDE-Eintrag
		/// <summary>
		/// Books a quantity report in which zurückgemeldet is the gross amount including scrap.
		/// Nothing happens when all four amounts are zero. checkPositiveWerte can throw before any
		/// total changes. The good and extra parts are then rebalanced against the target, the
		/// totals are raised, and history entries are written so that the history totals move by
		/// the same amounts.
		/// </summary>
		public void MengenMelden(WertEinheit zurückgemeldet, WertEinheit ausschuss, 
			WertEinheit mehrmenge, WertEinheit nacharbeit, Arbeitskraft arbeitskraft, Maschine maschine, bool terminal)
		{
			if(zurückgemeldet.Wert == 0 && ausschuss.Wert == 0 && mehrmenge.Wert == 0 && nacharbeit.Wert == 0) return;

			#region Planungs-sonstwas
			// The good amount is the gross report minus scrap, so 30 reported with 5 scrap gives
			// 25.
			WertEinheit zurück = zurückgemeldet - ausschuss;
			WertEinheit mmenge = mehrmenge;

			WertEinheit historyAusschussSumme = ausschuss + this.Ausschuss;
			WertEinheit historyNacharbeitSumme = nacharbeit + this.Nacharbeit;
			WertEinheit historyIstUndMehrmengeSumme = mehrmenge + this.Mehrarbeit;
			this.checkPositiveWerte(nacharbeit, ausschuss, zurück, mmenge);

			WertEinheit [] check = {zurück, mmenge};
			check = modifyGutmengeMehrabeitIfnecessary(check);

			zurück = check[0];
			mmenge = check[1];

			// External production with an open external order books all good and extra quantity as
			// raw extra. Otherwise extra and good are booked separately, and the good part goes
			// into reineIstmenge through the IstMenge setter.
			if(istFremdfertigung && fap.FEAuftrag.Status != FertigungsauftragStatus.Abgeschlossen)
			{
				Mehrarbeit+= zurück + mmenge;
			}
			else
			{
				Mehrarbeit+= mmenge;
				IstMenge += zurück;
			}

			// The net effect of each of these two pairs is that Ausschuss and Nacharbeit grow by
			// the reported amount.
			Ausschuss = historyAusschussSumme - ausschuss;
			Ausschuss += ausschuss;

			Nacharbeit = historyNacharbeitSumme - nacharbeit;
			Nacharbeit += nacharbeit;

			IstUndMehrMenge+= zurück + mmenge;

			// The return entry carries the gross amount, because AddFertigungsauftragHistory
			// subtracts the scrap entry from the good-plus-extra history total. Good 25, scrap 5
			// and extra 0 give an entry of 30 and a history change of 25, matching
			// IstUndMehrMenge.
			WertEinheit zurückhistory = zurück + ausschuss + mmenge;
			#endregion Planungs-sonstwas

			#region History-Gleichung in BDE auf jeden Fall Wahr
			if(zurückhistory.Wert != 0) HistoryeintragAnlegen(arbeitskraft, maschine, ArbeitsgangStatus.Zurückgemeldet, zurückhistory, SollMenge, IstMenge, 1, true);
			if(ausschuss.Wert != 0) HistoryeintragAnlegen(arbeitskraft, maschine, ArbeitsgangStatus.Ausschuss, ausschuss, SollMenge, IstMenge, 1, true);
			if(nacharbeit.Wert != 0) HistoryeintragAnlegen(arbeitskraft, maschine, ArbeitsgangStatus.Nacharbeit, nacharbeit, SollMenge, IstMenge, 1, true);
			#endregion History-Gleichung
		}

		/// <summary>
		/// Same as the overload above, except that agID is stored as the scrap reason on the scrap
		/// entry only. The return and rework entries are passed reason 0.
		/// </summary>
		public void MengenMelden(WertEinheit zurückgemeldet, WertEinheit ausschuss, 
			WertEinheit mehrmenge, WertEinheit nacharbeit, Arbeitskraft arbeitskraft, Maschine maschine, int agID, bool terminal)
		{
			if(zurückgemeldet.Wert == 0 && ausschuss.Wert == 0 && mehrmenge.Wert == 0 && nacharbeit.Wert == 0) return;

			#region Planungs-sonstwas
			WertEinheit zurück = zurückgemeldet - ausschuss;
			WertEinheit mmenge = mehrmenge;

			WertEinheit historyAusschussSumme = ausschuss + this.Ausschuss;
			WertEinheit historyNacharbeitSumme = nacharbeit + this.Nacharbeit;
			WertEinheit historyIstUndMehrmengeSumme = mehrmenge + this.Mehrarbeit;
			this.checkPositiveWerte(nacharbeit, ausschuss, zurück, mmenge);

			WertEinheit [] check = {zurück, mmenge};
			check = modifyGutmengeMehrabeitIfnecessary(check);

			zurück = check[0];
			mmenge = check[1];

			if(istFremdfertigung && fap.FEAuftrag.Status != FertigungsauftragStatus.Abgeschlossen)
			{
				Mehrarbeit+= zurück + mmenge;
			}
			else
			{
				Mehrarbeit+= mmenge;
				IstMenge += zurück;
			}

			Ausschuss = historyAusschussSumme - ausschuss;
			Ausschuss += ausschuss;

			Nacharbeit = historyNacharbeitSumme - nacharbeit;
			Nacharbeit += nacharbeit;

			IstUndMehrMenge+= zurück + mmenge;

			WertEinheit zurückhistory = zurück + ausschuss + mmenge;
			#endregion Planungs-sonstwas

			#region History-Gleichung in BDE auf jeden Fall Wahr
			if(zurückhistory.Wert != 0) HistoryeintragAnlegen(arbeitskraft, maschine, ArbeitsgangStatus.Zurückgemeldet, zurückhistory, SollMenge, IstMenge, 0, 1, true);
			if(ausschuss.Wert != 0) HistoryeintragAnlegen(arbeitskraft, maschine, ArbeitsgangStatus.Ausschuss, ausschuss, SollMenge, IstMenge, agID, 1, true);
			if(nacharbeit.Wert != 0) HistoryeintragAnlegen(arbeitskraft, maschine, ArbeitsgangStatus.Nacharbeit, nacharbeit, SollMenge, IstMenge, 0, 1, true);
			#endregion History-Gleichung
		}

		/// <summary>
		/// Rejects a report that would make total rework, total scrap or good-plus-extra negative,
		/// throwing ArgumentException with a translated message. Negative amounts that only reduce
		/// a positive total are allowed through.
		/// </summary>
		private void checkPositiveWerte(WertEinheit nacharbeit, WertEinheit ausschuss, WertEinheit gutmenge, WertEinheit mehrarbeit)
		{
			WertEinheit check = nacharbeit + Nacharbeit;
			if(check.Wert < 0)
				throw new System.ArgumentException(Sprachtools.Translate("Summierte Nacharbeit kann nicht negativ sein.", new object[]{check.ToString()}));
			check = ausschuss + Ausschuss;
			if(check.Wert < 0)
				throw new System.ArgumentException(Sprachtools.Translate("Summierter Ausschuss kann nicht negativ sein.", new object[]{check.ToString()}));
			check = gutmenge + mehrarbeit + IstMenge + Mehrarbeit;
			if(check.Wert < 0)
				throw new System.ArgumentException(Sprachtools.Translate("Summierte zurückgemeldete Menge kann nicht negativ sein.", new object[]{check.ToString()}));
		}

		/// <summary>
		/// Moves quantity between the good and extra parts of a report, writing back into the same
		/// two-element array. First, any part of the good amount that would take IstMenge past
		/// SollMenge becomes extra. With target 100, actual 90 and a report of 20, the result is 10
		/// good and 10 extra.
		/// </summary>
		private WertEinheit [] modifyGutmengeMehrabeitIfnecessary(WertEinheit [] gmANDma)
		{
			WertEinheit gutmenge = gmANDma[0];
			WertEinheit mehrarbeit = gmANDma[1];

			// Wenn IstMenge überschritten wurde, wird gutmenge zu 0 und der Rest sind Mehrarbeit
			WertEinheit ueberschuss = gutmenge + IstMenge - SollMenge;
			if(ueberschuss.Wert > 0) 
			{
				gutmenge-= ueberschuss;
				mehrarbeit+= ueberschuss;
			}

			// aber angenommen die IST-Menge hätte schon mit Zurückmeldung Soll-Werte erreicht. Nachträglich eine
			// große Zurückmeldung würde ebenso zur Istmengenkorrektur durch Mehrarbeit führen...
			ueberschuss = gutmenge + IstMenge - SollMenge;
			// If the target is still not reached and extra was reported, extra is moved into good
			// up to the shortfall. With target 100, actual 60, good 10 and extra 15, the result is
			// good 25 and extra 0.
			if(ueberschuss.Wert < 0 && mehrarbeit.Wert > 0) 
			{
				WertEinheit laufgutmenge = new WertEinheit(0 - ueberschuss.Wert, ueberschuss.AktEinheit);
				if(laufgutmenge > mehrarbeit) laufgutmenge = mehrarbeit;
				gutmenge += laufgutmenge;
				mehrarbeit -= laufgutmenge;
			}

			// A negative good amount is offset against the extra already booked on the position,
			// up to that amount. Good −5 with booked extra 8 becomes good 0 and report extra −5,
			// so the reduction comes out of extra.
			if(gutmenge.Wert < 0 && Mehrarbeit.Wert > 0) 
			{
				WertEinheit laufgutmenge = new WertEinheit(0 - gutmenge.Wert, gutmenge.AktEinheit);
				if(laufgutmenge > Mehrarbeit) laufgutmenge = Mehrarbeit;
				gutmenge += laufgutmenge;
				mehrarbeit -= laufgutmenge;
			}

			gmANDma[0] = gutmenge;
			gmANDma[1] = mehrarbeit;
			return gmANDma;
		}

		/// <summary>
		/// Public entry point: records a duration as a data-collection posting with pool size 1.
		/// </summary>
		public void ZeitErfassen(WertEinheit dauer, Arbeitskraft arbeitskraft, Maschine maschine, bool rüst)
		{
			ZeitErfassen(dauer,arbeitskraft, maschine,rüst, 1, true);
		}

		/// <summary>
		/// Adds the duration to setup time when a worker sets up, to labour time for other worker
		/// postings, and to machine time for machine postings that are not setup; machine setup
		/// changes no time field. A history entry is written in every case, with matching target
		/// and actual values. Non-setup postings with neither worker nor machine get
		/// default-constructed values. Time summing stays off because the field was already raised
		/// here.
		/// </summary>
		private void ZeitErfassen(WertEinheit dauer, Arbeitskraft arbeitskraft, Maschine maschine, bool rüst, int poolGröße, bool bdeMeldung)
		{
			if(rüst == true && arbeitskraft != null)
			{
				RüstzeitIst += dauer;
			}
			else if(arbeitskraft != null)
			{
				IstZeit += dauer;
			}
			else if(maschine != null)
			{
				if(rüst==false)
				{
					IstZeitMaschine += dauer;
				}
			}

			if(rüst == true)
			{
				HistoryeintragAnlegen(arbeitskraft, maschine, rüst ? ArbeitsgangStatus.Rüstzeit : ArbeitsgangStatus.Zeiterfassung,
					dauer, RüstzeitSoll, RüstzeitIst, poolGröße, bdeMeldung);
			}
			else if(arbeitskraft != null)
			{
				HistoryeintragAnlegen(arbeitskraft, maschine, rüst ? ArbeitsgangStatus.Rüstzeit : ArbeitsgangStatus.Zeiterfassung,
				   dauer, SollZeit, IstZeit, poolGröße, bdeMeldung);
			}
			else if(maschine != null)
			{
				HistoryeintragAnlegen(arbeitskraft, maschine, rüst ? ArbeitsgangStatus.Rüstzeit : ArbeitsgangStatus.Zeiterfassung,
					dauer, SollZeitMaschine, IstZeitMaschine, poolGröße, bdeMeldung);
			}
			else
			{
				WertEinheit nullWe = new WertEinheit();
				HistoryeintragAnlegen(arbeitskraft, maschine, rüst ? ArbeitsgangStatus.Rüstzeit : ArbeitsgangStatus.Zeiterfassung,
					dauer, nullWe, nullWe, poolGröße, bdeMeldung);
			}
		}
		
		/// <summary>
		/// Builds an entry for this position's ID, using worker and machine IDs of 0 when absent,
		/// and attaches the target and actual values. Quantity statuses also get the current
		/// rework, scrap and extra totals. The entry is then added without time summing, and the
		/// order's history cache is cleared.
		/// </summary>
		private FertigungsauftragHistory HistoryeintragAnlegen(Arbeitskraft arbeitskraft, Maschine maschine, ArbeitsgangStatus status, 
			WertEinheit menge, WertEinheit weSollmenge, WertEinheit weIstmenge, int poolGröße, bool bdeEingabe)
		{
			int akID = arbeitskraft == null ? 0 : arbeitskraft.ID;
			int mID = maschine == null ? 0 : maschine.ID;

			FertigungsauftragHistory fah = new FertigungsauftragHistory(ID, akID, mID, status, menge, poolGröße, bdeEingabe);
			fah.Fap = fap;
			fah.Sollmenge = weSollmenge;
			fah.Istmenge = weIstmenge;

			if(arbeitskraft != null)
			{
				fah.ArbeitskraftName=arbeitskraft.Bezeichnung;
			}
			if(maschine != null)
			{
				fah.Maschinenbezeichung=maschine.Bezeichnung;
			}
			if(status.ID == ArbeitsgangStatus.Ausschuss.ID || status.ID == ArbeitsgangStatus.Nacharbeit.ID ||
				status.ID == ArbeitsgangStatus.Zurückgemeldet.ID || status.ID == ArbeitsgangStatus.Mehrarbeit.ID)
			{
				fah.Nacharbeit = this.Nacharbeit;
				fah.Ausschuss = this.Ausschuss;
				fah.Mehrarbeit = this.Mehrarbeit;
			}
			AddFertigungsauftragHistory(fah, false);
			fa.DeleteHistoryCache();
			return fah;
		}



		/// <summary>
		/// Variant used when a scrap reason is given. Target and actual are set only when passed.
		/// The totals are filled only when the entry has no unit on them and the status is not
		/// Zurückgemeldet, and a non-zero agID is stored as the scrap reason.
		/// </summary>
		private FertigungsauftragHistory HistoryeintragAnlegen(Arbeitskraft arbeitskraft, Maschine maschine, ArbeitsgangStatus status, 
			WertEinheit menge, WertEinheit weSollmenge, WertEinheit weIstmenge, int agID, int poolGröße, bool bdeEingabe)
		{
			int akID = arbeitskraft == null ? 0 : arbeitskraft.ID;
			int mID = maschine == null ? 0 : maschine.ID;

			FertigungsauftragHistory fah = new FertigungsauftragHistory(ID, akID, mID, status, menge, poolGröße, bdeEingabe);
			fah.Fap = fap;

			if(weIstmenge!=null)
			{
				fah.Istmenge = weIstmenge;
			}
			if(weSollmenge!=null)
			{
				fah.Sollmenge = weSollmenge;
			}


			if(arbeitskraft != null)
			{
				fah.ArbeitskraftName=arbeitskraft.Bezeichnung;
			}
			if(maschine != null)
			{
				fah.Maschinenbezeichung=maschine.Bezeichnung;
			}
			if(status.ID == ArbeitsgangStatus.Ausschuss.ID || status.ID == ArbeitsgangStatus.Nacharbeit.ID ||
				status.ID == ArbeitsgangStatus.Zurückgemeldet.ID || status.ID == ArbeitsgangStatus.Mehrarbeit.ID)
			{
				if(fah.Nacharbeit.AktEinheit == null && status.ID != ArbeitsgangStatus.Zurückgemeldet.ID)
				{
					WertEinheit nullMenge = new WertEinheit(); 
					nullMenge = this.Nacharbeit;
					if(status.ID != ArbeitsgangStatus.Nacharbeit.ID)
					{
						nullMenge.Wert = 0;
						fah.Nacharbeit = nullMenge;
					}
					else
					{
						fah.Nacharbeit = this.Nacharbeit;
					}
				}
				if(fah.Ausschuss.AktEinheit == null && status.ID != ArbeitsgangStatus.Zurückgemeldet.ID)
				{
					WertEinheit nullMenge = new WertEinheit(); 
					nullMenge = this.Ausschuss;
					if(status.ID != ArbeitsgangStatus.Ausschuss.ID)
					{
						nullMenge.Wert = 0;
						fah.Ausschuss = nullMenge;
					}
					else
					{
						fah.Ausschuss = this.Ausschuss;
					}
				}
				if(this.Mehrarbeit.AktEinheit == null && status.ID != ArbeitsgangStatus.Zurückgemeldet.ID)
				{
					fah.Mehrarbeit = this.Mehrarbeit;
				}

				if(agID != 0)
				{
					fah.AusschussgrundID = agID;
				}
			}
			AddFertigungsauftragHistory(fah, false);
			fa.DeleteHistoryCache();
			return fah;
		}

		#endregion BDE-Eintrag

		/// <summary>
		/// Ermittelt die Ist-Rüstzeit neu aus den nicht gelöschten History-Einträgen (größerer Wert aus Personal- und Maschineneinträgen).
		/// </summary>
		public WertEinheit RüstzeitIstNeuErmitteln()
		{
			// Both sums start in the unit with ID 13. Personnel and machine setup entries are
			// summed separately and the larger sum is returned, so two personnel entries of 1 each
			// against one machine entry of 1.5 give 2.
			WertEinheit rzvirtuell = new WertEinheit(EinheitenTabelle.GetEinheitByID(13));
			WertEinheit rzreal = new WertEinheit(EinheitenTabelle.GetEinheitByID(13));
			foreach(FertigungsauftragHistory _fah in History)
			{
				if(_fah.IstPersonaleintrag && _fah.Status == ArbeitsgangStatus.Rüstzeit && !_fah.MarkedAsDeleted)
					rzreal += _fah.Wert;

				if(_fah.IstMaschineneintrag && _fah.Status == ArbeitsgangStatus.Rüstzeit && !_fah.MarkedAsDeleted)
					rzvirtuell += _fah.Wert;
			}
			if(rzvirtuell > rzreal) return rzvirtuell;
			return rzreal;
		}

		/// <summary>
		/// Gleicht die Istwerte an die Sollwerte an (nur Eigenfertigung).
		/// </summary>
		/// <param name="überschreiben">Bei False wird die Soll-Ist-Abweichung ermittelt und so auf den verbleibenden Soll-Rest verteilt. True überschreibt unbedingt alles.</param>
		public void BDEIstSollAbgleich(bool überschreiben)
		{
			// External production is left unchanged.
			if(this.IstFremdfertigung) return;

			decimal zeitenMengeVerhältnis = 1;

			WertEinheit restsollistzeit;
			// Without overwriting, the ratio is the share of the target still open: target 100 and
			// actual 40 give 0.6 and a remaining return of 60, and nothing is done once actual
			// reaches the target. With overwriting, or with a zero target, every history entry is
			// marked deleted, the times, scrap, extra and history totals are zeroed, and the full
			// target is booked.
			if(!überschreiben && this.SollMenge.Wert != 0)
			{
				WertEinheit dieseIstmenge = this.IstMenge.GetConverted(this.SollMenge.AktEinheit);
				zeitenMengeVerhältnis = 1 - dieseIstmenge.Wert / this.SollMenge.Wert;
				if(zeitenMengeVerhältnis <= 0) return;
				restsollistzeit = this.SollMenge - dieseIstmenge;
			}
			else
			{
				foreach (FertigungsauftragHistory _fah in History)
				{
					_fah.MarkedAsDeleted = true;
				}
				restsollistzeit = this.SollMenge;
				RüstzeitIst.Wert = 0;
				IstZeit.Wert = 0;
				IstZeitMaschine.Wert = 0;
				Ausschuss.Wert = 0;
				Mehrarbeit.Wert = 0;
				IstUndMehrMengeLtHistorie.Wert = 0;
				AusschussLtHistorie.Wert = 0;
			}
			// The good quantity is set to the target before the resource check, so these two
			// values stay set even when the operation cannot be done in-house and the method
			// returns below.
			reineIstmenge = sollMenge;
			IstUndMehrMenge = sollMenge;

			Arbeitsgang arbeitsgang = new Arbeitsgang(fap.KomponentenID);
			if(!arbeitsgang.CanEigen) return;
			// The open quantity is posted as a return with no worker or machine, not flagged as a
			// data-collection input.
			HistoryeintragAnlegen(null, null, ArbeitsgangStatus.Zurückgemeldet, restsollistzeit, SollMenge, SollMenge, 1, false);

			// Each resource gets target times scaled by the open share: TPLohn or TPMasch times
			// MengeAGSoll for processors, and TS once for setters. Pools and groups split the time
			// evenly and pass the member count as pool size. For example, TPLohn 2, MengeAGSoll
			// 100, ratio 0.6 and three members give 40 per member. Empty pools and groups get
			// nothing, and other structure types are skipped.
			foreach(EigenleistungRessourcen er in arbeitsgang.Eigenleistung.Ressourcen)
			{
				if(er.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft)
				{
					Arbeitskraft ak = new Arbeitskraft(((IDatabaseRow)er.Ressource).ID);
					if(er.Bearbeiter) ZeitErfassen(NullsafeWerteinheitZeit(arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn) * fap.MengeAGSoll 
						* zeitenMengeVerhältnis, ak, null, false, 1, false);
					if(er.Einrichter) ZeitErfassen(NullsafeWerteinheitZeit(arbeitsgang.Eigenleistung.Zeitobjekt.TS) 
						* zeitenMengeVerhältnis, ak, null, true , 1, false);
				}
				else if(er.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftpool)
				{
					ArrayList membList = new Lohnpool(((IDatabaseRow)er.Ressource).ID).MemberList;
					if(membList.Count != 0)
					{
						foreach(Arbeitskraft ak in membList)
						{
							if(er.Bearbeiter) ZeitErfassen(NullsafeWerteinheitZeit(arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn) * fap.MengeAGSoll 
								* zeitenMengeVerhältnis / membList.Count, ak, null, false, membList.Count, false);
							if(er.Einrichter) ZeitErfassen(NullsafeWerteinheitZeit(arbeitsgang.Eigenleistung.Zeitobjekt.TS)
								* zeitenMengeVerhältnis / membList.Count, ak, null, true, membList.Count, false);
						}
					}
				}
				else if(er.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftgruppe)
				{
					ArbeitskraftGruppe g = new ArbeitskraftGruppe(((IDatabaseRow)er.Ressource).ID);
					ArrayList membList = g.ArbeitskraftListe;
					if(membList.Count != 0)
					{
						decimal buildFactor = 1;
						buildFactor = 1m / membList.Count;
						foreach(Arbeitskraft ak in membList)
						{
							if(er.Bearbeiter) ZeitErfassen(NullsafeWerteinheitZeit(arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn) * fap.MengeAGSoll 
								* buildFactor * zeitenMengeVerhältnis , ak, null, false, membList.Count, false);
							if(er.Einrichter) ZeitErfassen(NullsafeWerteinheitZeit(arbeitsgang.Eigenleistung.Zeitobjekt.TS)
								* buildFactor * zeitenMengeVerhältnis, ak, null, true, membList.Count, false);
						}
					}
				}
				else if(er.Ressource.StrukturTyp == StrukturTyp.Maschine)
				{
					Maschine ma = new Maschine(((IDatabaseRow)er.Ressource).ID);
					if(er.Bearbeiter) ZeitErfassen(NullsafeWerteinheitZeit(arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch) * fap.MengeAGSoll 
						* zeitenMengeVerhältnis , null, ma, false, 1, false);
					if(er.Einrichter) ZeitErfassen(NullsafeWerteinheitZeit(arbeitsgang.Eigenleistung.Zeitobjekt.TS) 
						* zeitenMengeVerhältnis , null, ma, true, 1, false);
				}
				else if(er.Ressource.StrukturTyp == StrukturTyp.Maschinenpool)
				{
					ArrayList membList = new Maschinenpool(((IDatabaseRow)er.Ressource).ID).MemberList;
					if(membList.Count != 0)
					{
						foreach(Maschine ak in membList)
						{
							if(er.Bearbeiter) ZeitErfassen(NullsafeWerteinheitZeit( arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch) * fap.MengeAGSoll 
								* zeitenMengeVerhältnis / membList.Count, null, ak, false, membList.Count, false);
							if(er.Einrichter) ZeitErfassen(NullsafeWerteinheitZeit(arbeitsgang.Eigenleistung.Zeitobjekt.TS) 
								* zeitenMengeVerhältnis / membList.Count, null, ak, true, membList.Count, false);
						}
					}
				}
			}
			// The IstMenge setter stores the target in reineIstmenge. For in-house production,
			// IstMenge still reads from the IstUndMehrMenge set above.
			this.IstMenge = SollMenge;

			if(überschreiben) this.Ausschuss.Wert = 0;
		}

		/// <summary>
		/// A missing time counts as a new value in the unit with ID 12.
		/// </summary>
		private WertEinheit NullsafeWerteinheitZeit(WertEinheit we)
		{
			if(we != null) return we;
			return new WertEinheit(EinheitenTabelle.GetEinheitByID(12));
		}

		/// <summary>
		/// Shows the wrapped position's Bezeichnung.
		/// </summary>
		public override string ToString()
		{
			return this.Bezeichnung;
		}

		/// <summary>
		/// Once set, Modified reports true regardless of the snapshot comparison.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}
	}
}
