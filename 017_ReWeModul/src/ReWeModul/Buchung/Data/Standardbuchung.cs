/*
 * Standardbuchung holds one accounting booking: debit (Soll) and credit (Haben) accounts, amounts,
 * tax keys, currency, period, session and payment data. Referenced objects are kept as IDs or
 * account numbers and loaded on first access through KontoFactory and the matching loaders, while
 * the setters write those IDs back so object and key stay in step. Three constructors cover a new
 * booking for a user, an existing booking read by ID through Load, and a balance-carryforward
 * (Saldenvortrag) booking built from an existing booking for one account side. Tax data lives in
 * parallel arrays of StSchlCount slots, and slot 0 drives the derived tax accounts.
 */
#region

using BuchungModul;
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Kostenstelle;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Zahlungsbedingungen;
using ReWeModul.Sitzung;
using Stammdaten.Orte;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WährungsModul;

#endregion

namespace ReWeModul.Buchung.Data
{
	public partial class Standardbuchung : ILockableDatensatz, IStandardbuchung
	{
		/// <summary>
		/// Sizes the parallel arrays stSchl, stSchlIDs, SteuerBetrag, Steuersatz and StSchlWert.
		/// Slot 0 is the only one AktStSchl reads and writes.
		/// </summary>
		public const int StSchlCount = 3;
		private bool aufteilen;
		private List<Buchungsvorgang> buchungsvorgänge = new List<Buchungsvorgang>();
		public DateTime Belegdatum;
		public List<Standardbuchung> Buchungsliste = new List<Standardbuchung>();
		public DateTime BuchungDatum;
		private User user;
		private readonly DB_Connection dbConn;
		private readonly DataRowLocker rowVersionInfo;
		public ZephirDate DatumletzteBuchung;

		public bool DatevAktiv
		{
			get { return datevAktiv; }
			set { datevAktiv = value; }
		}

		private Buchungsvorgang aktBuchVorgang;
		public FiBuParameter fibuParameter;
		private BuchungPeriode aktPeriode;
		private IKontoInterface kontoHaben;
		private IKontoInterface kontoSoll;
		private KontoArt kontoArtHaben;
		private KontoArt kontoArtSoll;
		private IKontoInterface sammelkontoEK;
		private IKontoInterface sammelkontoVK;
		private ZahlungsArt zahlungsArt;
		private Zahlungsbedingung aktZahlungsbedingung;
		public SchlüsselArt tmpSteuerschlüsselArt;

		private Steuerschlüssel qStSchlüsselGewinn;
		private Steuerschlüssel qStSchlüsselMwSt;
		private Steuerschlüssel qStSchlüsselGwSt;

		#region Standardordner => Verwaltung => Sitzung

		public Sitzung.Sitzung AktSitzung;

		#endregion

		private StapelKennzeichenTyp stapelKennzeichen;
		private Standardbuchung eubuchung;
		private Standardbuchung euSkontobuchung;
		private Kostenstelle kstSoll;
		private Kostenstelle kstHaben;
		private Kostenstelle ktrSoll;
		private Kostenstelle ktrHaben;
		public Herkunft Herkunft;

		private IKontoInterface KostenKonto;
		private IKontoInterface ErlösKonto;
		private IKontoInterface SkontoKonto;
		private IKontoInterface MwstKonto;
		private IKontoInterface VStKonto;
		private IKontoInterface qStGwStManuellKonto;

		public Zahlung aktZahlung;
		private Zahlungsposition aktPosition;
		private OPZahlungZuordnung opZahlungZuordnung;
		private OffenePosten aktOPBuchung;
		private Währung währung;
		private User bearbeiter;
		private Ort ort;

		/// <summary>
		/// Creates a new booking. The demo check throws before any state is set. The User setter
		/// also fills bearbeiterID, and it stores the user field that the following lines read.
		/// Defaults are ID 0, a single booking, the mandant's home currency at rate 1, and the
		/// flags new and modified.
		/// </summary>
		public Standardbuchung(User User)
		{
			if (User.Demo && CheckDemoConstraints()) throw new ZephirDemoException();
			this.User = User;
			dbConn = user.Datenbankverbindung;

			fibuParameter = FiBuParameter.GetFibuParameter(user);

		    BuchungID = 0;

			stapelKennzeichen = StapelKennzeichenTyp.EINZELBUCHUNG;

			währungID = user.Mandant.WährungID;

			kurs = 1.00m;
			isFremdwährung = false;
			OPs = new List<int>();
			datevAktiv = true;
			isnew = true;
			modified = true;
		    Aufteilen = false;
		}

	    /// <summary>
	    /// Loads an existing booking. BuchungID is assigned before Load, which reads the record for
	    /// that ID. The row locker is created only after the record has been read.
	    /// </summary>
	    public Standardbuchung(User User, int BuchungID)

		{
			this.User = User;
			datevAktiv = true;
			Aufteilen = false;

			fibuParameter = FiBuParameter.GetFibuParameter(user);

			dbConn = user.Datenbankverbindung;
			this.BuchungID = BuchungID;
			Load();

            this.rowVersionInfo = this.CreateDataRowLocker();
		}
		/// <summary>
		/// Builds a carryforward booking from an existing booking for one side. The selected source
		/// account keeps its side and the opposite side gets a carryforward account from
		/// fibuParameter. With Korrektur the source accounts are swapped and the texts use the
		/// correction variants. The current user is used, not the source booking's user.
		/// </summary>
		public Standardbuchung(Standardbuchung Buchung, KontoSeite Seite, bool Korrektur = false)
		{
		    this.User = User.Current;
			if (user.Demo && CheckDemoConstraints()) throw new ZephirDemoException();
			dbConn = user.Datenbankverbindung;


			BuchungID = 0;
			datevAktiv = true;
			stapelKennzeichen = StapelKennzeichenTyp.EINZELBUCHUNG;
			fibuParameter = Buchung.fibuParameter;
			OPs = new List<int>();

			// Reuses the session of the current period. If there is none, a new one named after
			// the carryforward is created and saved first, so akts.ID and AktPeriode can be read
			// below.
			var akts = Sitzung.Sitzung.SitzungAktPeriode();
			if (akts == null)
			{
				akts = new Sitzung.Sitzung(user);
				akts.QueryEditmode();
				akts.Bezeichnung = Korrektur
					? Sprachtools.Translate("Vortragsbuchung: Korrektur")
					: Sprachtools.Translate("Vortragsbuchung");

				akts.Save();
				akts.LeaveEditmode();
			}

			SitzungID = akts.ID;
			aktPeriode = akts.AktPeriode;

			Herkunft = Herkunft.SALDENVORTRAG;

			VortragBuchung = true;
			BuchungText = Korrektur
				? Sprachtools.Translate("Vortragsbuchung: Korrektur")
				: Sprachtools.Translate("Vortragsbuchung");

			//Periodenjahr Vortragssalden = Folgejahr : normalerweise dieses
			if (Buchung.BuchungDatum.Year < fibuParameter.DateEndeJahr.Year)
			{
				// If the source booking's year is earlier than the year of
				// fibuParameter.DateEndeJahr, the date is rebuilt with Datumholen for that end
				// year; otherwise the source date is kept. A source in year N-1 with year end in N
				// therefore moves into year N.
				BuchungDatum = Datumholen(fibuParameter.DateEndeJahr.Year);
			}
			else
			{
				BuchungDatum = Buchung.BuchungDatum;
			}
			//Periodenjahr Vortragssalden = Folgejahr : normalerweise dieses
			if (Buchung.Belegdatum.Year < fibuParameter.DateEndeJahr.Year)
			{
				// Same year rule as for BuchungDatum, applied to the receipt date.
				Belegdatum = Datumholen(fibuParameter.DateEndeJahr.Year);
			}
			else
			{
				Belegdatum = Buchung.Belegdatum;
			}

			// Receipt numbers get a translated prefix, "SV " or "SVK " for a correction. A source
			// number 4711 becomes "SV 4711".
			Belegnummer1 = (Korrektur ? Sprachtools.Translate("SVK ") : Sprachtools.Translate("SV ")) +
			               Buchung.Belegnummer1;
			Belegnummer2 = (Korrektur ? Sprachtools.Translate("SVK ") : Sprachtools.Translate("SV ")) +
			               Buchung.Belegnummer2;
			kurs = Buchung.Kurs;
			währungID = Buchung.währungID;
			// isFremdwährung is true whenever the copied currency differs from the mandant's home
			// currency.
			isFremdwährung = !(währungID == User.Current.Mandant.WährungID);

			// The counter account depends on the kept account's type: Sachkonto uses
			// SaldenvortragSKkonto, Kunde uses SaldenvortragKukonto and every other type uses
			// SaldenvortragLikonto. For a Sachkonto the amount is net unless the source uses the
			// null tax key. For example, Betrag 119 with SteuerBetrag[0] 19 gives 100. Person
			// accounts keep the gross amount.
			if (Seite == KontoSeite.Soll)
			{
				KontoSoll = Korrektur ? Buchung.KontoHaben : Buchung.KontoSoll;
			    // kontoSoll is the field the KontoSoll setter just filled.
			    if (kontoSoll.KontoArt == KontoArt.Sachkonto)
				{
			        KontoHaben = fibuParameter.SaldenvortragSKkonto;
			        Betrag = Buchung.AktStSchl.ID == FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(User.Current, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer).ID ? Buchung.Betrag : Buchung.Betrag - Buchung.SteuerBetrag[0];
				}
			    else if (kontoSoll.KontoArt == KontoArt.Kunde)
				{
			        KontoHaben = fibuParameter.SaldenvortragKukonto;
			        Betrag = Buchung.Betrag;
				}
				else
				{
			        KontoHaben = fibuParameter.SaldenvortragLikonto;
			        Betrag = Buchung.Betrag;
				}
			}
			else
			{
				// Mirror of the Soll branch, with the kept account on the Haben side and the
				// carryforward account on Soll.
				KontoHaben = Korrektur ? Buchung.KontoSoll : Buchung.KontoHaben;
			    if (kontoHaben.KontoArt == KontoArt.Sachkonto)
				{
			        KontoSoll = fibuParameter.SaldenvortragSKkonto;
			        Betrag = Buchung.AktStSchl.ID == FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(User.Current, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer).ID ? Buchung.Betrag : Buchung.Betrag - Buchung.SteuerBetrag[0];
				}
			    else if (kontoHaben.KontoArt == KontoArt.Kunde)
				{
			        KontoSoll = fibuParameter.SaldenvortragKukonto;
			        Betrag = Buchung.Betrag;
				}
				else
				{
			        KontoSoll = fibuParameter.SaldenvortragLikonto;
			        Betrag = Buchung.Betrag;
				}
			}
			// Reading the source's getters may itself fall back to the fibuParameter default
			// accounts when the source has no stored ID.
			SammelkontoEK = Buchung.SammelkontoEK;
			SammelkontoVK = Buchung.SammelkontoVK;

			// Cost centres are not carried into the carryforward booking.
			kstHaben = null;
			kstSoll = null;
			bearbeiterID = Buchung.bearbeiterID;
			DatevSchl = Buchung.DatevSchl;
			SkontoBetrag = Buchung.SkontoBetrag;
			SkontoEin = Buchung.SkontoEin;
			PeriodischVerbuchen = Buchung.PeriodischVerbuchen;
			datevAktiv = Buchung.datevAktiv;
			// The original receipt link is cleared, but the cash receipt ID is copied.
			urBelegID = 0;
			kassenbelegID = Buchung.KassenbelegID;

		    // The carryforward always uses the null tax key. The setter also refreshes the derived
		    // revenue, cost, input-tax, discount and VAT accounts to match that key.
		    AktStSchl = FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(User.Current, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer);
            // The message is built from the final accounts and amount, so it must come after both
            // sides and Betrag are set.
            MeldungFolgebuchungAusgeben(Korrektur ? Sprachtools.Translate("Saldovortrag: Korrektur") : Sprachtools.Translate("Saldovortrag"), KontoSoll.KontoNr.ToString(), KontoSoll.Bezeichnung, KontoHaben.KontoNr.ToString(), KontoHaben.Bezeichnung, Betrag);
		}
		/// <summary>
		/// Loads the period lazily from periodeID when that ID is valid. The setter keeps periodeID
		/// in step and uses 0 for null.
		/// </summary>
		public BuchungPeriode AktPeriode
		{
			get
			{
				if (aktPeriode == null && DatensatzToolkit.IsValidID(periodeID))
				{
					aktPeriode = new BuchungPeriode(User.Current, periodeID);
				}
				return aktPeriode;
			}

			set
			{
				aktPeriode = value;
				periodeID = (aktPeriode == null ? 0 : aktPeriode.ID);
			}
		}

		/// <summary>
		/// A cached list is returned only when it has entries. An empty list triggers
		/// Buchungvorgängeladen again on every read.
		/// </summary>
		public List<Buchungsvorgang> Buchungsvorgänge
		{
			get
			{
				if (buchungsvorgänge.Count > 0)
					return buchungsvorgänge;
				Buchungvorgängeladen();
				return buchungsvorgänge;
			}
			set { buchungsvorgänge = value; }
		}

		/// <summary>
		/// Loads the editing user lazily from bearbeiterID, through the connection of the current
		/// user field.
		/// </summary>
		public User Bearbeiter
		{
			get
			{
				if (bearbeiter == null && DatensatzToolkit.IsValidID(bearbeiterID))
				{
					bearbeiter = new User(user, bearbeiterID);
				}
				return bearbeiter;
			}
		}

		/// <summary>
		/// Write-only. It records the user's ID as bearbeiterID, or 0 for null, before storing the
		/// user.
		/// </summary>
		public User User
		{
			set
			{
				if (value != null)
				{
					bearbeiterID = value.ID;
				}
				else
				{
					bearbeiterID = 0;
				}
				user = value;
			}
		}

		/// <summary>
		/// Loads the linked EU booking by euBuchungID when that ID is nonzero and caches it. With
		/// ID 0 and nothing assigned it returns null.
		/// </summary>
		public Standardbuchung EUBuchung
		{
			get
			{
				if (eubuchung == null)
				{
					if (euBuchungID != 0)
					{
						eubuchung = new Standardbuchung(User.Current, euBuchungID);
						return eubuchung;
					}
					return null;
				}
				return eubuchung;
			}
			set { eubuchung = value; }
		}
		public Standardbuchung EUSkontobuchung
		{
			get { return euSkontobuchung; }
			set { euSkontobuchung = value; }
		}

		public Ort Ort
		{
			get { return ort; }
			set { ort = value; }
		}

		public StapelKennzeichenTyp StapelKennzeichen
		{
			get { return stapelKennzeichen; }
		}

		public ZahlungsArt ZahlungsArt
		{
			get { return zahlungsArt; }
			set { zahlungsArt = value; }
		}

		public Zahlungsbedingung Zahlungsbedingung
		{
			get { return aktZahlungsbedingung; }
			set { aktZahlungsbedingung = value; }
		}

		/// <summary>
		/// Resolution order: if an ID is known, or the cached account has a valid ID and a type,
		/// the account is reloaded only when nothing is cached or its row-locker version changed. A
		/// Sachkonto is reloaded by ID, a Kunde or Lieferant by number, and any other type gives
		/// null. With only a number, a Sachkonto throws because it needs an ID, and a person
		/// account loads by number. With neither, the result is null.
		/// </summary>
		public IKontoInterface KontoHaben
		{
			get
			{
				if (kontoHabenID != 0 || (kontoHaben != null && DatensatzToolkit.IsValidID(kontoHaben.ID) &&
				    kontoArtHaben !=
				    null)) //Aktualisiere Konto nach objektspeicherung
				{
					if (kontoHaben == null ||
					    (kontoHaben is SachKonto && (kontoHaben as SachKonto).RowLockerVersionChanged) ||
					    (kontoHaben is PersonKonto && (kontoHaben as PersonKonto).RowLockerVersionChanged))
					{
						if (kontoArtHaben == KontoArt.Sachkonto)
						{
							kontoHaben = KontoFactory.CreateKonto(user, kontoHabenID, kontoArtHaben);
						}
						else if (kontoArtHaben == KontoArt.Kunde || kontoArtHaben == KontoArt.Lieferant)
						{
							kontoHaben = KontoFactory.CreateKonto(user, kontoHabenNr, kontoArtHaben);
						}
						else
						{
							kontoHaben = null;
						}
					}
				}
				else if (kontoHabenNr != 0)
				{
					if (kontoArtHaben == KontoArt.Sachkonto)
					{
						throw new ApplicationException(
							Sprachtools.Translate(
								"Es wurde leider keine ID im Quellcode vergeben und der Datensatz konnt nicht gefunden werden."));
					}
					kontoHaben = KontoFactory.CreateKonto(user, kontoHabenNr, kontoArtHaben);
				}
				else
				{
					kontoHaben = null;
				}

				return kontoHaben;
			}

			set
			{
				// Copies number, type and ID from the assigned account so the getter can rebuild
				// it later.
				kontoHaben = value;
				if (kontoHaben != null)
				{
					kontoHabenNr = kontoHaben.KontoNr;
					kontoArtHaben = kontoHaben.KontoArt;
					kontoHabenID = kontoHaben.ID;
					return;
				}
				kontoHabenNr = 0;
				kontoArtHaben = null;
			}
		}

		/// <summary>
		/// Same resolution rules as KontoHaben, applied to the Soll fields.
		/// </summary>
		public IKontoInterface KontoSoll
		{
			get
			{
				if (kontoSollID != 0 || (kontoSoll != null && DatensatzToolkit.IsValidID(kontoSoll.ID) && kontoArtSoll != null))
				{
					//Aktualisiere Konto nach Objektspeicherung
					if (kontoSoll == null || (kontoSoll is SachKonto && (kontoSoll as SachKonto).RowLockerVersionChanged) ||
					    (kontoSoll is PersonKonto && (kontoSoll as PersonKonto).RowLockerVersionChanged))
					{
						if (kontoArtSoll == KontoArt.Sachkonto)
						{
							kontoSoll = KontoFactory.CreateKonto(user, kontoSollID, kontoArtSoll);
						}
						else if (kontoArtSoll == KontoArt.Kunde || kontoArtSoll == KontoArt.Lieferant)
						{
							kontoSoll = KontoFactory.CreateKonto(user, kontoSollNr, kontoArtSoll);
						}
						else
						{
							kontoSoll = null;
						}
					}
				}
				else if (kontoSollNr != 0)
				{
					if (kontoArtSoll == KontoArt.Sachkonto)
					{
						throw new ApplicationException(
							Sprachtools.Translate(
								"Es wurde leider keine ID im Quellcode vergeben und der Datensatz konnt nicht gefunden werden."));
					}
					kontoSoll = KontoFactory.CreateKonto(user, kontoSollNr, kontoArtSoll);
				}
				else
				{
					kontoSoll = null;
				}

				return kontoSoll;
			}
			set
			{
				kontoSoll = value;
				if (kontoSoll != null)
				{
					kontoSollNr = kontoSoll.KontoNr;
					kontoArtSoll = kontoSoll.KontoArt;
					kontoSollID = kontoSoll.ID;
					return;
				}
				kontoSollNr = 0;
				kontoArtSoll = null;
			}
		}

		/// <summary>
		/// A customer account on either side selects the sales collective account (VK). Otherwise a
		/// supplier account selects the purchase one (EK). Customer wins if both appear, and any
		/// other combination gives null. The setter stores into the matching one and clears the
		/// other. In all remaining cases, including a null value, it clears both.
		/// </summary>
		public IKontoInterface Sammelkonto
		{
			// interpretiert das Gegenkonto je nach Kontoart als Sammelkonto
			get
			{
				if (KontoSoll != null && KontoHaben != null)
				{
					if (KontoSoll.KontoArt.ID == KontoArt.Kunde.ID || KontoHaben.KontoArt.ID == KontoArt.Kunde.ID)
					{
						return SammelkontoVK;
					}
					if (KontoSoll.KontoArt.ID == KontoArt.Lieferant.ID || KontoHaben.KontoArt.ID == KontoArt.Lieferant.ID)
					{
						return SammelkontoEK;
					}
				}
				return null;
			}
			set
			{
				if (KontoHaben != null && KontoSoll != null && value != null)
				{
					if (KontoSoll.KontoArt.ID == KontoArt.Kunde.ID || KontoHaben.KontoArt.ID == KontoArt.Kunde.ID)
					{
						SammelkontoVK = value;
						SammelkontoEK = null;
						return;
					}
					if (KontoSoll.KontoArt.ID == KontoArt.Lieferant.ID || KontoHaben.KontoArt.ID == KontoArt.Lieferant.ID)
					{
						SammelkontoEK = value;
						SammelkontoVK = null;
						return;
					}
					SammelkontoEK = null;
					SammelkontoVK = null;
					return;
				}
				SammelkontoEK = null;
				SammelkontoVK = null;
			}
		}

		public IKontoInterface SammelkontoEK
		{
			get
			{
				// With no cached account, a nonzero ID loads a Sachkonto. ID 0 falls back to
				// fibuParameter.Verbindlichkeitenkonto and records its ID. Reading this property
				// can therefore change sammelkontoEKID.
				if (sammelkontoEK == null)
				{
					if (sammelkontoEKID != 0)
					{
						sammelkontoEK = KontoFactory.CreateKonto(user, sammelkontoEKID, KontoArt.Sachkonto);
					}
					else
					{
						sammelkontoEK = fibuParameter.Verbindlichkeitenkonto;
						sammelkontoEKID = sammelkontoEK.ID;
					}
				}
				else if (sammelkontoEKID == 0)
				{
					sammelkontoEKID = sammelkontoEK.ID;
				}
				return sammelkontoEK;
			}
			set
			{
				sammelkontoEK = value;
				if (sammelkontoEK != null)
				{
					sammelkontoEKID = sammelkontoEK.ID;
					return;
				}
				sammelkontoEKID = 0;
			}
		}

		public IKontoInterface SammelkontoVK
		{
			get
			{
				// Same lazy rules as SammelkontoEK, with fibuParameter.Forderungenkonto as the
				// default.
				if (sammelkontoVK == null)
				{
					if (sammelkontoVKID != 0)
					{
						sammelkontoVK = KontoFactory.CreateKonto(user, sammelkontoVKID, KontoArt.Sachkonto);
					}
					else
					{
						sammelkontoVK = fibuParameter.Forderungenkonto;
						sammelkontoVKID = sammelkontoVK.ID;
					}
				}
				else if (sammelkontoVKID == 0)
				{
					sammelkontoVKID = sammelkontoVK.ID;
				}
				return sammelkontoVK;
			}
			set
			{
				sammelkontoVK = value;
				if (sammelkontoVK != null)
				{
					sammelkontoVKID = sammelkontoVK.ID;
					return;
				}
				sammelkontoVKID = 0;
			}
		}

		public IKontoInterface QStGwStManuellKonto
		{
			get { return qStGwStManuellKonto; }
			set { qStGwStManuellKonto = value; }
		}

		public Steuerschlüssel AktStSchl
		{
			get
			{
				// An empty slot 0 is filled with the null tax key, so the getter never returns
				// null for a loaded key.
				if (stSchl[0] == null)
				{
					stSchl[0] = FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(user, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer);
				}
				ErlösKonto = stSchl[0].Erlöskonto;
				KostenKonto = stSchl[0].Kostenkonto;
				VStKonto = stSchl[0].VstKonto;
				SkontoKonto = stSchl[0].SkontoKonto;
				// With SollBesteuerung the regular VAT account is used, otherwise the MwStNFKonto
				// variant.
				if (fibuParameter.SollBesteuerung)
				{
					MwstKonto = stSchl[0].MwStKonto;
				}
				else
				{
					MwstKonto = stSchl[0].MwStNFKonto;
				}
				return stSchl[0];
			}
			set
			{
				// Assigning null stores the null tax key instead. The derived accounts are
				// refreshed just as in the getter.
				if (value == null)
				{
					stSchl[0] = FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(user, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer);
				}
				else
				{
					stSchl[0] = value;
				}
				ErlösKonto = stSchl[0].Erlöskonto;
				KostenKonto = stSchl[0].Kostenkonto;
				VStKonto = stSchl[0].VstKonto;
				SkontoKonto = stSchl[0].SkontoKonto;
				if (fibuParameter.SollBesteuerung)
				{
					MwstKonto = stSchl[0].MwStKonto;
				}
				else
				{
					MwstKonto = stSchl[0].MwStNFKonto;
				}
			}
		}

		public Steuerschlüssel[] Steuerschlüssel
		{
			get
			{
				// Returns the array itself, so callers share it with AktStSchl, which works on
				// slot 0 of whatever array is stored.
				return stSchl;
			}
			set
			{
				stSchl = value;
			}
		}

		public Steuerschlüssel QStSchlüsselGewinn
		{
			get
			{
				// While the ID is valid the key is loaded again on every read. The cached field is
				// returned only when the ID is not valid.
				if (DatensatzToolkit.IsValidID(qStSchlüsselGewinnID))
				{
					qStSchlüsselGewinn = FiBuModul.Steuerschlüssel.Steuerschlüssel.LoadSpeicherobjekt(qStSchlüsselGewinnID);
				}
				return qStSchlüsselGewinn;
			}
			set
			{
				// Stores 0 as the ID for null.
				qStSchlüsselGewinnID = (value == null ? 0 : value.ID);
				qStSchlüsselGewinn = value;
			}
		}

		public Steuerschlüssel QStSchlüsselMwSt
		{
			get
			{
				// Same reload-on-every-read rule as QStSchlüsselGewinn.
				if (DatensatzToolkit.IsValidID(qStSchlüsselMwStID))
				{
					qStSchlüsselMwSt = FiBuModul.Steuerschlüssel.Steuerschlüssel.LoadSpeicherobjekt(qStSchlüsselMwStID);
				}
				return qStSchlüsselMwSt;
			}
			set
			{
				qStSchlüsselMwStID = (value == null ? 0 : value.ID);
				qStSchlüsselMwSt = value;
			}
		}

		public Steuerschlüssel QStSchlüsselGwSt
		{
			get
			{
				// Same reload-on-every-read rule as QStSchlüsselGewinn.
				if (DatensatzToolkit.IsValidID(qStSchlüsselGwStID))
				{
					qStSchlüsselGwSt = FiBuModul.Steuerschlüssel.Steuerschlüssel.LoadSpeicherobjekt(qStSchlüsselGwStID);
				}
				return qStSchlüsselGwSt;
			}
			set
			{
				qStSchlüsselGwStID = (value == null ? 0 : value.ID);
				qStSchlüsselGwSt = value;
			}
		}

		public Kostenstelle KSTSoll
		{
			get { return kstSoll; }
			set { kstSoll = value; }
		}

		public Kostenstelle KSTHaben
		{
			get { return kstHaben; }
			set { kstHaben = value; }
		}

		public Kostenstelle KTRSoll
		{
			get { return ktrSoll; }
			set { ktrSoll = value; }
		}

		public Kostenstelle KTRHaben
		{
			get { return ktrHaben; }
			set { ktrHaben = value; }
		}

		public Währung Währung
		{
			get
			{
				// Loads the currency lazily from währungID.
				if (währung == null)
				{
					währung = Währung.GetByID(währungID);
				}
				return währung;
			}

			set
			{
				währung = value;
				// The setter keeps währungID and isFremdwährung in step, using ID 0 for null.
				währungID = (value != null? value.ID: 0);
				isFremdwährung = !(währungID == User.Current.Mandant.WährungID);
			}
		}

		public bool Aufteilen
		{
			get { return aufteilen; }
			set { aufteilen = value; }
		}

		public List<OffenePosten> OPListe = new List<OffenePosten>();

		public List<Hilfskonto> Konten = new List<Hilfskonto>();

		private decimal betrag;

		private decimal qStGwStSteuersatz;
		private decimal qStGewinnBetrag;
		private decimal qStMwStBetrag;
		private decimal qStGwStBetrag;

		private decimal kurs;

		public decimal SkontoBetrag;

		public decimal SkontoSteuer;

		private decimal zahlbetrag;
		/// <summary>
		/// One tax key per slot. Slot 0 is filled on demand by AktStSchl.
		/// </summary>
		private Steuerschlüssel[] stSchl = new Steuerschlüssel[StSchlCount];

		public List<int> OPs = new List<int>();

		public List<int> GelöschteBuchungenIDs = new List<int>();

		public bool WeitereBuchungenLöschen = true;

		public int AnzWiederholungen;

		private bool datevAktiv;

		private bool deleted;

		private bool modified;

        public string Fakturahinweis;

		private bool isFremdwährung;

		private bool isnew;
		private int bearbeiterID;
		/// <summary>
		/// 0 marks a booking that has no stored ID yet; both the new-booking and the carryforward
		/// constructors set it.
		/// </summary>
		private int BuchungID;

		public int DatevSchl;

	    private int euBuchungID;

		private int kassenbelegID;

		/// <summary>
		/// kontoHabenID and kontoHabenNr are the keys KontoHaben uses to reload the account;
		/// Sachkonten need the ID, person accounts the number.
		/// </summary>
		private int kontoHabenID;
		private int kontoHabenNr;

		/// <summary>
		/// kontoSollID and kontoSollNr are the matching keys for KontoSoll.
		/// </summary>
		private int kontoSollID;
		private int kontoSollNr;
		private int nummer;
		public int OPBuchungID;
		private int periodeID;

		private int qStSchlüsselGewinnID;
		private int qStSchlüsselMwStID;
		private int qStSchlüsselGwStID;

		/// <summary>
		/// 0 means no collective account is stored, and the getters then use the fibuParameter
		/// defaults.
		/// </summary>
		private int sammelkontoEKID;
		private int sammelkontoVKID;
		public int SitzungID;
		public int stSchlNummer;
		public int tmpSteuerschlüssel;
		public int WiederkehrendeZBEDID;
		private string kostenstelle = "";
		private string kostenträger = "";
		private int urBelegID;

		private int währungID;

		public int ZahlungID;

		public string AusgangBuchText = "";

		public string Belegnummer1 = "";

		public string Belegnummer2 = "";

		public string BuchungText = "";

		public bool NeueErsteEUBuchung;

		public bool NeueZweiteEUBuchung;

		/* Buchungsvariablen */

		public bool OhneEndZeitpunkt;

		public bool PeriodischVerbuchen;

		public bool Quellensteuerbuchen;

		public bool Sammelzahlungbuchung;

		public bool SkontoEin;

		public bool VortragBuchung;

		/// <summary>
		/// Tax amount per slot. The carryforward constructor subtracts index 0 to get the net
		/// amount of a Sachkonto booking.
		/// </summary>
		public decimal[] SteuerBetrag = new decimal[StSchlCount];

        public decimal[] Steuersatz = new decimal[StSchlCount];

        public decimal[] StSchlWert = new decimal[StSchlCount];

		private int[] stSchlIDs = new int[StSchlCount];
		public string datevStSchlNummer;

		public string UrsprungsBelegnummer1 = "";
	}
}
