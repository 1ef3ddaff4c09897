/*
 * Settles open items (OffenePosten) against a payment inside one database transaction. It first
 * checks the arguments. It then gathers every account the posting will touch: general-ledger rows
 * go into one dictionary and customer or supplier rows into another, both keyed by row ID, and
 * MRL_Person_Sachkonto locks them all in one step. Next it takes one of three paths: Aufteilung,
 * RestbetragAusbuchen, or one new booking and payment per open item. Each path writes payments,
 * payment positions, OP assignments, source documents, follow-up postings and carry-over bookings,
 * then runs consistency checks. A commit ends the transaction, any exception rolls it back, and
 * the locks are released in finally.
 */
using BuchungModul;
using DatabaseLibrary.Base.MultiRowLock;
using System;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Globalization;

namespace ReWeModul.Buchung.Data
{
	public partial class Standardbuchung
	{
		/// <summary>
		/// restbetrag picks the posting path. OPrestbetrag is used only when writing off the
		/// remaining amount. bezahlt is used only by Aufteilung. Beleg is reused only when its ID
		/// matches the source document, and otherwise the document is loaded from the database.
		/// Returns true on success and reports every failure by throwing.
		/// </summary>
		public bool OPDatevBuchung(FiBuModul.Base.RestbetragDialogResult restbetrag, FiBuModul.Base.ZahlungsArt zahlungsart, decimal OPrestbetrag, bool bezahlt, WaWi.Belege.Interfaces.IBeleg Beleg, System.Collections.Generic.List<OffenePosten> offenePosten)
		{
			// Holds the carry-over bookings in the write-off paths and the per-item booking in the
			// plain path.
			Standardbuchung aktBuchung;

			// Only Aufteilung may run with an empty list, because that path creates its own open
			// item from this booking.
			if (restbetrag != FiBuModul.Base.RestbetragDialogResult.Aufteilung &&
				offenePosten.Count == 0)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Keine Offenen Posten sind vorhanden."));
			}
			// Writing off the remaining amount works on offenePosten[0] alone, so a second item is
			// rejected before any transaction starts.
			if (restbetrag == FiBuModul.Base.RestbetragDialogResult.RestbetragAusbuchen &&
				offenePosten.Count > 1)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Der Restbetrag darf nicht weiterhin als OP bestehen bleiben," +
					"\nda die Herkunft dieses neuen Offenen Postens später sehr schwer nachvollziehbar ist."));
			}

			// Created outside the try block so that finally can always release its locks, whether
			// the transaction was committed or rolled back.
			MRL_Person_Sachkonto multiRowLocker = new MRL_Person_Sachkonto(user);

			try
			{
				// Locking, all postings and all document updates run in this transaction. Only the
				// commit at the end makes them permanent.
				dbConn.BeginTransaction();
				// Keys are row IDs, so each row is locked only once. When a second object for an
				// ID that is already present turns up, it goes into lockedSachkonten or
				// lockedPersonkonten instead, so it can be attached to the locker after locking.
				System.Collections.Generic.Dictionary<int, DatabaseLibrary.Base.ILockableDatensatz3> locked_Rows =
					new System.Collections.Generic.Dictionary<int, DatabaseLibrary.Base.ILockableDatensatz3>();
				System.Collections.Generic.Dictionary<int, DatabaseLibrary.Base.ILockableDatensatz3> locked_Persons =
					new System.Collections.Generic.Dictionary<int, DatabaseLibrary.Base.ILockableDatensatz3>();
				System.Collections.Generic.List<FiBuModul.Base.IKontoInterface> lockedSachkonten = new System.Collections.Generic.List<FiBuModul.Base.IKontoInterface>();
				System.Collections.Generic.List<FiBuModul.Base.IKontoInterface> lockedPersonkonten = new System.Collections.Generic.List<FiBuModul.Base.IKontoInterface>();
				// If either side is a supplier, the purchase collective account (EK) is used.
				// Every other case, customer postings included, uses the sales one (VK).
				FiBuModul.Base.IKontoInterface Sammelkonto = (KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Lieferant || KontoHaben.KontoArt == FiBuModul.Base.KontoArt.Lieferant) ? SammelkontoEK : SammelkontoVK;
				//Zur Sperrung benötigte Parameterkonten einsammeln und prüfen
				if (kontoSoll is FiBuModul.Sachkonto.SachKonto)
				{
					// Each account is cast to IDatabaseRow to get the row ID that serves as the
					// lock key. The Soll side is added first, so these Adds can't collide.
					locked_Rows.Add(((DatabaseLibrary.IDatabaseRow)kontoSoll).ID, kontoSoll);
				}
				else if (kontoSoll.KontoArt == FiBuModul.Base.KontoArt.Lieferant ||
					kontoSoll.KontoArt == FiBuModul.Base.KontoArt.Kunde)
				{
					locked_Persons.Add(((DatabaseLibrary.IDatabaseRow)kontoSoll).ID, kontoSoll);
				}
				// Soll and Haben can be the same account. For example, if both are ledger account
				// 12, the Haben object goes to lockedSachkonten rather than being added twice.
				if (kontoHaben is FiBuModul.Sachkonto.SachKonto)
				{
					if (!locked_Rows.ContainsKey(((DatabaseLibrary.IDatabaseRow)kontoHaben).ID))
					{
						locked_Rows.Add(((DatabaseLibrary.IDatabaseRow)kontoHaben).ID, kontoHaben);
					}
					else
					{
						lockedSachkonten.Add(kontoHaben);
					}
				}
				else if (kontoHaben.KontoArt == FiBuModul.Base.KontoArt.Lieferant ||
					kontoHaben.KontoArt == FiBuModul.Base.KontoArt.Kunde)
				{
					if (!locked_Persons.ContainsKey(((DatabaseLibrary.IDatabaseRow)kontoHaben).ID))
					{
						locked_Persons.Add(((DatabaseLibrary.IDatabaseRow)kontoHaben).ID, kontoHaben);
					}
					else
					{
						lockedPersonkonten.Add(kontoHaben);
					}
				}
				// The collective account is locked only when a customer or supplier is on at least
				// one side.
				if (Sammelkonto != null)
				{
					if (KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Lieferant ||
						KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Kunde ||
						KontoHaben.KontoArt == FiBuModul.Base.KontoArt.Lieferant ||
						KontoHaben.KontoArt == FiBuModul.Base.KontoArt.Kunde)
					{
						if (!locked_Rows.ContainsKey(((DatabaseLibrary.IDatabaseRow)Sammelkonto).ID))
						{
							locked_Rows.Add(((DatabaseLibrary.IDatabaseRow)Sammelkonto).ID, Sammelkonto);
						}
						else
						{
							lockedSachkonten.Add(Sammelkonto);
						}
					}
				}
				// Tax and tax-key accounts are locked only in the two paths that post this booking
				// itself.
				if (restbetrag == FiBuModul.Base.RestbetragDialogResult.RestbetragAusbuchen || restbetrag == FiBuModul.Base.RestbetragDialogResult.Aufteilung)
				{
					// The key type selects either the VAT account or the input-tax account. Any
					// other key type locks neither.
					if (AktStSchl.Schlüsselart == WindowsControlLibrary.Belege.SchlüsselArt.Mehrwertsteuer)
					{
						if (!locked_Rows.ContainsKey(((DatabaseLibrary.IDatabaseRow)MwstKonto).ID))
						{
							locked_Rows.Add(((DatabaseLibrary.IDatabaseRow)MwstKonto).ID, MwstKonto);
						}
						else
						{
							lockedSachkonten.Add(MwstKonto);
						}
					}
					else if (AktStSchl.Schlüsselart == WindowsControlLibrary.Belege.SchlüsselArt.Vorsteuer)
					{
						if (!locked_Rows.ContainsKey(((DatabaseLibrary.IDatabaseRow)VStKonto).ID))
						{
							locked_Rows.Add(((DatabaseLibrary.IDatabaseRow)VStKonto).ID, VStKonto);
						}
						else
						{
							lockedSachkonten.Add(VStKonto);
						}
					}
					if (QStGwStManuellKonto != null)
					{
						if (!locked_Rows.ContainsKey(((DatabaseLibrary.IDatabaseRow)QStGwStManuellKonto).ID))
						{
							locked_Rows.Add(((DatabaseLibrary.IDatabaseRow)QStGwStManuellKonto).ID, QStGwStManuellKonto);
						}
						else
						{
							lockedSachkonten.Add(QStGwStManuellKonto);
						}
					}
					// For each of the three QSt keys, the purchase account is used when Soll is a
					// supplier and the sales account otherwise. The same choice is repeated for
					// the check, the add and the duplicate list.
					if (QStSchlüsselGewinn != null)
					{
						if (!locked_Rows.ContainsKey(KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Lieferant ? ((DatabaseLibrary.IDatabaseRow)QStSchlüsselGewinn.EinkaufsKonto).ID : ((DatabaseLibrary.IDatabaseRow)QStSchlüsselGewinn.VerkaufsKontozumBuchen).ID))
						{
							locked_Rows.Add(KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Lieferant ? ((DatabaseLibrary.IDatabaseRow)QStSchlüsselGewinn.EinkaufsKonto).ID : ((DatabaseLibrary.IDatabaseRow)QStSchlüsselGewinn.VerkaufsKontozumBuchen).ID,
								KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Lieferant ? QStSchlüsselGewinn.EinkaufsKonto : QStSchlüsselGewinn.VerkaufsKontozumBuchen);
						}
						else
						{
							lockedSachkonten.Add(KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Lieferant ? QStSchlüsselGewinn.EinkaufsKonto : QStSchlüsselGewinn.VerkaufsKontozumBuchen);
						}
					}
					if (QStSchlüsselMwSt != null)
					{
						if (!locked_Rows.ContainsKey(KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Lieferant ? ((DatabaseLibrary.IDatabaseRow)QStSchlüsselMwSt.EinkaufsKonto).ID : ((DatabaseLibrary.IDatabaseRow)QStSchlüsselMwSt.VerkaufsKontozumBuchen).ID))
						{
							locked_Rows.Add(KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Lieferant ? ((DatabaseLibrary.IDatabaseRow)QStSchlüsselMwSt.EinkaufsKonto).ID : ((DatabaseLibrary.IDatabaseRow)QStSchlüsselMwSt.VerkaufsKontozumBuchen).ID,
								KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Lieferant ? QStSchlüsselMwSt.EinkaufsKonto : QStSchlüsselMwSt.VerkaufsKontozumBuchen);
						}
						else
						{
							lockedSachkonten.Add(KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Lieferant ? QStSchlüsselMwSt.EinkaufsKonto : QStSchlüsselMwSt.VerkaufsKontozumBuchen);
						}
					}
					if (QStSchlüsselGwSt != null)
					{
						if (!locked_Rows.ContainsKey(KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Lieferant ? ((DatabaseLibrary.IDatabaseRow)QStSchlüsselGwSt.EinkaufsKonto).ID : ((DatabaseLibrary.IDatabaseRow)QStSchlüsselGwSt.VerkaufsKontozumBuchen).ID))
						{
							locked_Rows.Add(KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Lieferant ? ((DatabaseLibrary.IDatabaseRow)QStSchlüsselGwSt.EinkaufsKonto).ID : ((DatabaseLibrary.IDatabaseRow)QStSchlüsselGwSt.VerkaufsKontozumBuchen).ID,
								KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Lieferant ? QStSchlüsselGwSt.EinkaufsKonto : QStSchlüsselGwSt.VerkaufsKontozumBuchen);
						}
						else
						{
							lockedSachkonten.Add(KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Lieferant ? QStSchlüsselGwSt.EinkaufsKonto : QStSchlüsselGwSt.VerkaufsKontozumBuchen);
						}
					}
				}
				// For each open item it locks the discount account, the item's own collective
				// account and, where needed, an exchange-difference account.
				foreach (OffenePosten op in offenePosten)
				{
					//Skontokonto sperren
					if (op.SkontoAbzug != 0)
					{
						// The discount account comes from the item's discount tax key, with the
						// fallback described below.
						FiBuModul.Base.IKontoInterface konto = op.Skontosteuerschlüssel.SkontoKonto;
						if (konto == null)
						{
							// When the discount tax key has no discount account, the parameter
							// account is used. A customer on either side selects the customer
							// account, as in the posting; every other case selects the supplier account.
							konto = (KontoHaben.KontoArt == FiBuModul.Base.KontoArt.Kunde || KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Kunde) ? fibuParameter.KuSkontikonto : fibuParameter.LiSkontikonto;
						}
						if (!locked_Rows.ContainsKey(((DatabaseLibrary.IDatabaseRow)konto).ID))
						{
							locked_Rows.Add(((DatabaseLibrary.IDatabaseRow)konto).ID, konto);
						}
						else
						{
							lockedSachkonten.Add(konto);
						}
					}
					//Verknüpftes Sammelkonto sammeln
					FiBuModul.Base.IKontoInterface opSammel = (KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Lieferant
						|| KontoHaben.KontoArt == FiBuModul.Base.KontoArt.Lieferant) ? op.AktBuchung.SammelkontoEK : op.AktBuchung.SammelkontoVK;
					// The collective account comes from the item's original booking, chosen by the
					// same supplier test as above. An item booked on a different collective
					// account therefore gets that account locked too.
					if (opSammel != null)
					{
						if (KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Lieferant ||
							KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Kunde ||
							KontoHaben.KontoArt == FiBuModul.Base.KontoArt.Lieferant ||
							KontoHaben.KontoArt == FiBuModul.Base.KontoArt.Kunde)
						{
							if (!locked_Rows.ContainsKey(((DatabaseLibrary.IDatabaseRow)opSammel).ID))
							{
								locked_Rows.Add(((DatabaseLibrary.IDatabaseRow)opSammel).ID, opSammel);
							}
							else
							{
								lockedSachkonten.Add(opSammel);
							}
						}
					}
					//Kursdifferenzkonto sperren
					if (restbetrag != FiBuModul.Base.RestbetragDialogResult.RestbetragAusbuchen &&
						restbetrag != FiBuModul.Base.RestbetragDialogResult.Aufteilung &&
						isFremdwährung && AktStSchl.ID == FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(WindowsControlLibrary.Benutzerverwaltung.User.Current, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer).ID)
					{
						// This is reached only on the plain path, in a foreign currency, with the
						// null tax key loaded by NullSchlüsselNummer. The item's payment rate is
						// set to this booking's rate before KursGuVBerechnen, so the gain or loss
						// reflects this payment.
						op.Zahlungskurs = Kurs;
						op.KursGuVBerechnen(true, kontoSoll, kontoHaben, isFremdwährung, NachkommaStelle, AktStSchl);
						// Items for which KursdifferenzNichtVorhanden holds need no
						// exchange-difference account.
						if (!KursdifferenzNichtVorhanden(op, währungID))
						{
							FiBuModul.Base.IKontoInterface Kursdifferenzkonto;
							// A negative KursGuV uses the expense account, or the income account
							// when SKRKolumbienEingestellt is set. Zero or positive uses the
							// income account. A missing account throws, which rolls back the
							// transaction.
							if (op.KursGuV < 0)
							{
								if(fibuParameter.SKRKolumbienEingestellt)
								{
									Kursdifferenzkonto = fibuParameter.ErträgeKurskonto;
								}
								else
								{
									Kursdifferenzkonto = fibuParameter.AufwendungenKurskonto;
								}
								if (Kursdifferenzkonto == null)
								{
									throw new System.ApplicationException(Sprachtools.Translate("Bitte legen Sie das Konto für Aufwendungen aus Kursdifferenzen in der FiBu-Einrichtung fest!"));
								}
							}
							else
							{
								Kursdifferenzkonto = fibuParameter.ErträgeKurskonto;
								if (Kursdifferenzkonto == null)
								{
									throw new System.ApplicationException(Sprachtools.Translate("Bitte legen Sie das Konto für Erträge aus Kursdifferenzen in der FiBu-Einrichtung fest!"));
								}
							}
							if (!locked_Rows.ContainsKey(((DatabaseLibrary.IDatabaseRow)Kursdifferenzkonto).ID))
							{
								locked_Rows.Add(((DatabaseLibrary.IDatabaseRow)Kursdifferenzkonto).ID, Kursdifferenzkonto);
							}
							else
							{
								lockedSachkonten.Add(Kursdifferenzkonto);
							}
						}
					}
				}
				//DBTimestampe abgleichen und zugehörige Objekte sperren
				multiRowLocker.Init(locked_Persons, locked_Rows);
				// Must follow all of the collecting above. Any account added to the dictionaries
				// after this call would not be locked.
				multiRowLocker.QueryEditMode();
				//ggf. bereits abgerufene Personen-Objekte synchronisieren
				if (lockedSachkonten.Count > 0)
				{
					// Attaches the duplicate objects to the same locker. The foreach casts every
					// entry to SachKonto.
					foreach (FiBuModul.Sachkonto.SachKonto konto in lockedSachkonten)
					{
						konto.SetMultiRowLocker(multiRowLocker);
					}
				}
				if (lockedPersonkonten.Count > 0)
				{
					foreach (FiBuModul.Base.PersonKonto konto in lockedPersonkonten)
					{
						konto.SetMultiRowLocker(multiRowLocker);
					}
				}

				// Running counter over bv.Nummer, limited to the current period's JahrID, so
				// numbers restart per fiscal year. Calls that take the counter return its new
				// state, and the result is assigned back so numbering continues.
				WindowsControlLibrary.LaufendeNummern.LaufendeNummer lfdNr = new WindowsControlLibrary.LaufendeNummern.LaufendeNummer(dbConn, false, "buchungsvorgang bv JOIN buchung b ON b.BuchungID=bv.BuchungID JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID", "bv.Nummer", "JahrID=" + AktPeriode.JahrID, false);

				// Both of these paths post this booking itself, not a derived one.
				if (restbetrag == FiBuModul.Base.RestbetragDialogResult.RestbetragAusbuchen ||
					restbetrag == FiBuModul.Base.RestbetragDialogResult.Aufteilung)
				{
					OffenePosten restbetragAusbuchenOP = null;

					if (restbetrag == FiBuModul.Base.RestbetragDialogResult.Aufteilung)
					{
						// The order matters: this booking is posted, then its booking processes,
						// and only then does OPVerbuchen create the open item from it. That item
						// is opened for editing.
						BuchungVerbuchen();
						BuchungsvorgängeBuchen();
						restbetragAusbuchenOP = OPVerbuchen();
						restbetragAusbuchenOP.QueryEditmode();
						// The payment uses ZahlungsArt.Kein with this booking's currency and rate.
						aktZahlung = new Zahlung(user, FiBuModul.Base.ZahlungsArt.Kein);
						aktZahlung.Währung = Währung;
						aktZahlung.Kurs = Kurs;
						aktZahlung.QueryEditmode();
						aktPosition = new Zahlungsposition(user, aktZahlung);
						opZahlungZuordnung = new OPZahlungZuordnung(user, aktPosition, restbetragAusbuchenOP);
						// The assignment covers the item's full remaining amount, as a positive
						// figure, with no discount. For example, Restbetrag -250 gives
						// ZahlungsBetrag 250.
						opZahlungZuordnung.ZahlungsBetrag = System.Math.Abs(restbetragAusbuchenOP.Restbetrag);
						opZahlungZuordnung.SkontoAbzug = 0;
						opZahlungZuordnung.Save();

						// The position copies the business partner data of the new item, and its
						// amount is this booking's Betrag.
						aktPosition.SkontoBetrag = restbetragAusbuchenOP.SkontoAbzug;
						aktPosition.OPBetrag = restbetragAusbuchenOP.Restbetrag;
						aktPosition.KundenNummer = restbetragAusbuchenOP.Geschäftspartner.KontoArt.Bezeichnung + " " + restbetragAusbuchenOP.Geschäftspartner.KontoNr;
						aktPosition.KundenOrt = restbetragAusbuchenOP.Geschäftspartner.Anschrift.Ort;
						aktPosition.Firmenname = restbetragAusbuchenOP.Geschäftspartner.FirmBez1;
						aktPosition.Firmenname2 = restbetragAusbuchenOP.Geschäftspartner.FirmBez2;
						aktPosition.Firmenname3 = restbetragAusbuchenOP.Geschäftspartner.FirmBez3;
						aktPosition.Betrag = Betrag;
						aktPosition.Save();

						// The new item is marked ZahlungGesperrt before it is saved and released.
						restbetragAusbuchenOP.ZahlungGesperrt = true;
						restbetragAusbuchenOP.Save();
						restbetragAusbuchenOP.LeaveEditmode();

						// The payment total is |Betrag| with exactly one record.
						aktZahlung.GesamtBetrag = System.Math.Abs(Betrag);
						aktZahlung.AnzahlDatensätze = 1;
						aktZahlung.Herkunft = FiBuModul.Base.Herkunft.Automatik;
						aktZahlung.Verbucht = true;
						aktZahlung.Save();
						aktZahlung.LeaveEditmode();
						// Links this booking to the payment and to the item's booking before
						// SaveOP writes it.
						ZahlungID = aktZahlung.ID;
						OPBuchungID = restbetragAusbuchenOP.AktBuchung.ID;
						SaveOP();

						//BelegDatensatz
						if (urBelegID != 0)
						{
							// beleg_aus_db records whether this method opened edit mode. Only then
							// is edit mode left in finally, so a caller's document that is already
							// being edited stays in edit mode.
							WaWi.Belege.Interfaces.IBeleg urBeleg;
							bool beleg_aus_db = false;
							if (Beleg == null || Beleg.ID != urBelegID)
							{
								urBeleg = new WaWi.Belege.Base.Beleg_aus_DB(urBelegID);
							}
							else
							{
								urBeleg = Beleg;
							}

							try
							{
								if (!urBeleg.Editiermodus)
								{
									urBeleg.QueryEditmode();
									beleg_aus_db = true;
								}
								// Bezahlt and LetzteZahlung, set to Belegdatum, are written only
								// when bezahlt is true. Verbucht and Abgeschlossen are always set.
								if (bezahlt)
								{
									urBeleg.Bezahlt = true;
									urBeleg.LetzteZahlung = (DatabaseLibrary.ZephirDate)Belegdatum;
								}
								urBeleg.Verbucht = true;
								urBeleg.Abgeschlossen = true;
								urBeleg.BereitsBezahlt = BereitsBezahlt(restbetragAusbuchenOP);
								urBeleg.Save();
							}
							catch (System.ApplicationException ex)
							{
								throw ex;
							}
							finally
							{
								if (beleg_aus_db)
								{
									urBeleg.LeaveEditmode();
								}
							}
						}
					}
					else if (restbetrag == FiBuModul.Base.RestbetragDialogResult.RestbetragAusbuchen)
					{
						// Uses the single checked item. Its booking's collective accounts are
						// copied onto this booking so the posting uses the same ones.
						restbetragAusbuchenOP = offenePosten[0];

						this.SammelkontoEK = restbetragAusbuchenOP.AktBuchung.SammelkontoEK;
						this.SammelkontoVK = restbetragAusbuchenOP.AktBuchung.SammelkontoVK;

						// This checks the instance's ZahlungsArt, not the parameter. For a foreign
						// transfer in a currency other than the client's, Betrag is divided by
						// Kurs and rounded. For example, 1100 at rate 1.1 becomes 1000. Every
						// later use of Betrag sees the converted value.
						if (ZahlungsArt == FiBuModul.Base.ZahlungsArt.Auslandsüberweisung && währungID != WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.WährungID)
						{
							this.Betrag = WindowsControlLibrary.FMath.Round(Betrag / Kurs);
						}

						// This booking is posted before the payment is created. A failure in the
						// ZVSammel check below still rolls it back with the transaction.
						BuchungVerbuchen();
						BuchungsvorgängeBuchen();

						aktZahlung = new Zahlung(user, zahlungsart);
						aktZahlung.Währung = Währung;
						aktZahlung.Kurs = Kurs;
						aktZahlung.QueryEditmode();

						if (restbetragAusbuchenOP.ZVSammel)
						{
							throw new System.ApplicationException(Sprachtools.Translate("Der Offene Posten kann nicht mehr manuell ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden."));
						}

						restbetragAusbuchenOP.QueryEditmode();

						// Posts the item's discount and carries the counter forward.
						lfdNr = SkontoVerbuchen(restbetragAusbuchenOP, lfdNr);

						aktPosition = new Zahlungsposition(user, aktZahlung);
						aktPosition.SkontoBetrag = restbetragAusbuchenOP.SkontoAbzug;
						aktPosition.OPBetrag = restbetragAusbuchenOP.Restbetrag;
						aktPosition.KundenNummer = restbetragAusbuchenOP.Geschäftspartner.KontoArt.Bezeichnung + " " + restbetragAusbuchenOP.Geschäftspartner.KontoNr;
						aktPosition.KundenOrt = restbetragAusbuchenOP.Geschäftspartner.Anschrift.Ort;
						aktPosition.Firmenname = restbetragAusbuchenOP.Geschäftspartner.FirmBez1;
						aktPosition.Firmenname2 = restbetragAusbuchenOP.Geschäftspartner.FirmBez2;
						aktPosition.Firmenname3 = restbetragAusbuchenOP.Geschäftspartner.FirmBez3;
						// The assignment receives Betrag and the item's discount deduction.
						opZahlungZuordnung = new OPZahlungZuordnung(user, aktPosition, restbetragAusbuchenOP);
						opZahlungZuordnung.ZahlungsBetrag = Betrag;
						opZahlungZuordnung.SkontoAbzug = restbetragAusbuchenOP.SkontoAbzug;
						opZahlungZuordnung.Save();
						aktPosition.Betrag = Betrag;

						// The item's ZahlungsBetrag is replaced by Betrag, and its Restbetrag is
						// set to the caller's OPrestbetrag.
						restbetragAusbuchenOP.ZahlungsBetrag = Betrag;
						restbetragAusbuchenOP.Restbetrag = OPrestbetrag;
						restbetragAusbuchenOP.Save();
						restbetragAusbuchenOP.LeaveEditmode();
						aktZahlung.GesamtBetrag += Betrag;
						aktZahlung.AnzahlDatensätze++;

						// Exchange differences are posted after the item is saved and before the
						// position is saved.
						aktZahlung.KursDifferenzBuchen(this, restbetragAusbuchenOP);
						aktPosition.Save();

						// Unlike the other paths, this always loads the document from the
						// database. It marks the document unpaid, clears LetzteZahlung and
						// recomputes BereitsBezahlt from the item.
						if (restbetragAusbuchenOP.AktBuchung.urBelegID != 0)
						{
							WaWi.Belege.Interfaces.IBeleg beleg = new WaWi.Belege.Base.Beleg_aus_DB(restbetragAusbuchenOP.AktBuchung.urBelegID);
							try
							{
								beleg.QueryEditmode();
								beleg.Bezahlt = false;
								beleg.LetzteZahlung = null;
								beleg.BereitsBezahlt = BereitsBezahlt(restbetragAusbuchenOP);
								beleg.Save();
							}
							catch (System.ApplicationException ex)
							{
								throw ex;
							}
							finally
							{
								beleg.LeaveEditmode();
							}
						}

						aktZahlung.Herkunft = FiBuModul.Base.Herkunft.Automatik;
						aktZahlung.Verbucht = true;
						aktZahlung.Save();

						aktZahlung.LeaveEditmode();
						ZahlungID = aktZahlung.ID;
						OPBuchungID = restbetragAusbuchenOP.AktBuchung.ID;
						SaveOP();
					}

					// Both write-off paths have set aktPosition by this point, so its Betrag is
					// the follow-up amount. Partner type Kein skips the follow-up posting.
					if (restbetragAusbuchenOP.Geschäftspartner.Typ != FiBuModul.Base.GeschäftspartnerTyp.Kein)
					{
						//Folgebuchung für OP
						Zahlung.Folgebuchung(restbetragAusbuchenOP.Geschäftspartner.Typ == FiBuModul.Base.GeschäftspartnerTyp.Lieferant, restbetragAusbuchenOP, aktPosition.Betrag, Belegdatum, Belegnummer1, Belegnummer2, BuchungText, AktSitzung, FiBuModul.Base.Herkunft.Automatik, this, Fakturahinweis);
					}

					//ggf. Saldoübernahmen buchen und fortschreiben
					if (AktPeriode.PeriodeStatus == FiBuModul.Base.BPStatus.LtzMonVorjahr ||
						AktPeriode.Jahresabschluss == FiBuModul.Base.Jahresabschluss.Vorläufig)
					{
						// In the last month of the prior year or during a provisional year-end
						// closing, each side flagged for Saldoübernahme gets its own carry-over
						// booking derived from this one.
						if (KontoSoll.Saldoübernahme)
						{
							aktBuchung = new Standardbuchung(this, FiBuModul.Base.KontoSeite.Soll, false);
							aktBuchung.BuchungVerbuchen();
							aktBuchung.BuchungsvorgängeBuchen();
						}
					}
					if (AktPeriode.PeriodeStatus == FiBuModul.Base.BPStatus.LtzMonVorjahr ||
						AktPeriode.Jahresabschluss == FiBuModul.Base.Jahresabschluss.Vorläufig)
					{
						if (KontoHaben.Saldoübernahme)
						{
							aktBuchung = new Standardbuchung(this, FiBuModul.Base.KontoSeite.Haben, false);
							aktBuchung.BuchungVerbuchen();
							aktBuchung.BuchungsvorgängeBuchen();
						}
					}

					// A failed check throws, and either catch block rolls back everything posted
					// above.
					if (!KonsistenzPrüfungSumme())
					{
						throw new DatabaseLibrary.Base.ZephirIllegalOperationException(KonsistenzWarnung_Summe);
					}

					if (!KonsistenzPrüfungOPSumme())
					{
						throw new DatabaseLibrary.Base.ZephirIllegalOperationException(KonsistenzWarnung_OPSumme);
					}
					// The booking is recorded in Buchungsliste only after both checks pass.
					Buchungsliste.Add(this);
				}
				else
				{
					//Sonstige Buchungen
					foreach (OffenePosten opBIB in offenePosten)
					{
						// Each open item gets its own payment, booking and position.
						aktZahlung = new Zahlung(user, zahlungsart);
						aktZahlung.Währung = Währung;
						aktZahlung.Kurs = Kurs;
						aktZahlung.QueryEditmode();

						if (opBIB.ZVSammel)
						{
							throw new System.ApplicationException(Sprachtools.Translate("Der Offene Posten kann nicht mehr manuell ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden"));
						}

						opBIB.QueryEditmode();
						// The item's remaining amount is added to its ZahlungsBetrag and saved
						// before the new booking is built.
						opBIB.ZahlungsBetrag += opBIB.Restbetrag;
						opBIB.Save();
						opBIB.LeaveEditmode();

						// The booking date is taken from the database server clock. Session,
						// currency, rate and cash receipt are copied from this booking.
						aktBuchung = new Standardbuchung(user);
						aktBuchung.BuchungDatum = dbConn.GetDateTime().Date;
						aktBuchung.SitzungID = SitzungID;
						aktBuchung.AktSitzung = AktSitzung;
						aktBuchung.Währung = Währung;
						aktBuchung.Kurs = Kurs;
						aktBuchung.kassenbelegID = this.KassenbelegID;

						aktBuchung.SammelkontoEK = opBIB.AktBuchung.SammelkontoEK;
						aktBuchung.SammelkontoVK = opBIB.AktBuchung.SammelkontoVK;

						// Keeps this booking's sides when the sign matches the account type, and
						// otherwise swaps them. For example, with a supplier on Soll, Restbetrag
						// 300 keeps the sides and -300 swaps them. With a customer on Haben, 300
						// swaps them.
						if ((KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Lieferant && opBIB.Restbetrag > 0) ||
							(KontoHaben.KontoArt == FiBuModul.Base.KontoArt.Lieferant && opBIB.Restbetrag < 0) ||
							(KontoHaben.KontoArt == FiBuModul.Base.KontoArt.Kunde && opBIB.Restbetrag < 0) ||
							(KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Kunde && opBIB.Restbetrag > 0))
						{
							aktBuchung.KontoSoll = KontoSoll;
							aktBuchung.KontoHaben = KontoHaben;
						}
						else
						{
							aktBuchung.KontoSoll = KontoHaben;
							aktBuchung.KontoHaben = KontoSoll;
						}

						aktBuchung.Belegdatum = Belegdatum;
						aktBuchung.Herkunft = FiBuModul.Base.Herkunft.Automatik;
						aktBuchung.AktPeriode = AktPeriode;
						aktBuchung.AusgangBuchText = AusgangBuchText;
						aktBuchung.BuchungText = BuchungText;
						aktBuchung.Fakturahinweis = opBIB.AktBuchung.Fakturahinweis;
						aktBuchung.AktStSchl = AktStSchl;
						// SkontoEin is copied only when the item has a discount. The item's
						// deduction is then added to the booking's SkontoBetrag.
						if (opBIB.SkontoAbzug != 0)
						{
							aktBuchung.SkontoEin = SkontoEin;
						}
						aktBuchung.SkontoBetrag = aktBuchung.SkontoBetrag + opBIB.SkontoAbzug;
						aktBuchung.UrsprungsBelegnummer1 = opBIB.BelegNr1;
						aktBuchung.ZahlungID = aktZahlung.ID;
						aktBuchung.OPBuchungID = opBIB.AktBuchung.ID;
						aktBuchung.Belegnummer1 = opBIB.BelegNr1;
						aktBuchung.Belegnummer2 = opBIB.BelegNr2;
						if (ZahlungsArt == FiBuModul.Base.ZahlungsArt.Auslandsüberweisung && währungID != WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.WährungID)
						{
							// The amount is the absolute remaining amount less the discount. For
							// example, Restbetrag -500 with discount 10 gives 490. For a foreign
							// transfer at rate 0.98 it becomes 500.
							aktBuchung.Betrag = WindowsControlLibrary.FMath.Round((Math.Abs(opBIB.Restbetrag) - opBIB.SkontoAbzug) / Kurs);
						}
						else
						{
							aktBuchung.Betrag = Math.Abs(opBIB.Restbetrag) - opBIB.SkontoAbzug;
						}

						// Posts the booking, then its processes for this item, then the discount,
						// threading the counter through both calls.
						aktBuchung.BuchungVerbuchen();
						lfdNr = aktBuchung.BuchungsvorgängeBuchen(opBIB, lfdNr);
						lfdNr = aktBuchung.SkontoVerbuchen(opBIB, lfdNr);

						aktPosition = new Zahlungsposition(aktBuchung.user, aktZahlung);
						aktPosition.SkontoBetrag = opBIB.SkontoAbzug;
						aktPosition.OPBetrag = opBIB.Restbetrag;
						aktPosition.KundenNummer = opBIB.Geschäftspartner.KontoArt.Bezeichnung + " " + opBIB.Geschäftspartner.KontoNr;
						aktPosition.KundenOrt = opBIB.Geschäftspartner.Anschrift.Ort;
						aktPosition.Firmenname = opBIB.Geschäftspartner.FirmBez1;
						aktPosition.Firmenname2 = opBIB.Geschäftspartner.FirmBez2;
						aktPosition.Firmenname3 = opBIB.Geschäftspartner.FirmBez3;
						opZahlungZuordnung = new OPZahlungZuordnung(user, aktPosition, opBIB);
						opZahlungZuordnung.ZahlungsBetrag = Math.Abs(opBIB.Restbetrag) - opBIB.SkontoAbzug;
						opZahlungZuordnung.SkontoAbzug = opBIB.SkontoAbzug;
						opZahlungZuordnung.Save();

						// The sign is read before OPAusbuchen runs. A negative Restbetrag makes
						// this position subtract from the payment total.
						bool CNDOPAusbuchCheck = false;
						if (opBIB.Restbetrag < 0)
						{
							CNDOPAusbuchCheck = true;
						}
						aktPosition.Betrag = Math.Abs(opBIB.Restbetrag) - opBIB.SkontoAbzug;
						// The item is written off at the new booking's Belegdatum.
						opBIB.OPAusbuchen(new DatabaseLibrary.ZephirDate(aktBuchung.Belegdatum));

						if (CNDOPAusbuchCheck)
						{
							aktZahlung.GesamtBetrag -= aktPosition.Betrag;
						}
						else
						{
							aktZahlung.GesamtBetrag += aktPosition.Betrag;
						}
						aktZahlung.AnzahlDatensätze++;
						aktZahlung.KursDifferenzBuchen(aktBuchung, opBIB);

						aktPosition.Save();

						//Bei manueller Ausbuchung eines op auch als bezahlt an den BelegID setzen

						if (opBIB.AktBuchung.urBelegID != 0)
						{
							WaWi.Belege.Interfaces.IBeleg beleg;
							// beleg_aus_db is true only when this method must open edit mode.
							// finally leaves edit mode only in that case, and only if the document
							// is still in edit mode.
							if (Beleg != null && Beleg.ID == opBIB.AktBuchung.urBelegID)
							{
								beleg = Beleg;
							}
							else
							{
								beleg = new WaWi.Belege.Base.Beleg_aus_DB(opBIB.AktBuchung.urBelegID);
							}
							bool beleg_aus_db = !beleg.Editiermodus;
							try
							{
								if (beleg_aus_db)
								{
									beleg.QueryEditmode();
								}
								beleg.Bezahlt = true;
								// BereitsBezahlt is not updated for pro-forma invoices.
								if (!WindowsControlLibrary.Belege.BelegTypen.IsProformarechnung(beleg.BelegTyp))
								{
									beleg.BereitsBezahlt = aktBuchung.BereitsBezahlt(opBIB);
								}
								beleg.LetzteZahlung = (DatabaseLibrary.ZephirDate)aktBuchung.Belegdatum;
								beleg.Save();
							}
							catch (System.ApplicationException ex)
							{
								throw ex;
							}
							finally
							{
								if (beleg_aus_db && beleg.Editiermodus)
								{
									beleg.LeaveEditmode();
								}
							}
						}
						// Makes the total positive. For example, Restbetrag -200 with no discount
						// gives -200, which is saved as 200.
						aktZahlung.GesamtBetrag = Math.Abs(aktZahlung.GesamtBetrag);
						aktZahlung.Herkunft = FiBuModul.Base.Herkunft.Automatik;
						aktZahlung.Verbucht = true;
						aktZahlung.Save();

						aktZahlung.LeaveEditmode();
						// The follow-up posting uses the new booking's date, numbers, text and
						// session, together with the item's own Fakturahinweis.
						if (opBIB.Geschäftspartner.Typ != FiBuModul.Base.GeschäftspartnerTyp.Kein)
						{
							//Folgebuchung für OP
							Zahlung.Folgebuchung(opBIB.Geschäftspartner.Typ == FiBuModul.Base.GeschäftspartnerTyp.Lieferant, opBIB, aktPosition.Betrag, aktBuchung.Belegdatum, aktBuchung.Belegnummer1, aktBuchung.Belegnummer2, aktBuchung.BuchungText, aktBuchung.AktSitzung, FiBuModul.Base.Herkunft.Automatik, aktBuchung, opBIB.AktBuchung.Fakturahinweis);
						}

						//ggf. Saldoübernahmen buchen und fortschreiben
						if (aktBuchung.AktPeriode.PeriodeStatus == FiBuModul.Base.BPStatus.LtzMonVorjahr ||
							aktBuchung.AktPeriode.Jahresabschluss == FiBuModul.Base.Jahresabschluss.Vorläufig)
						{
							// Carry-over bookings are derived from the per-item booking, not from
							// this one.
							if (aktBuchung.KontoSoll.Saldoübernahme)
							{
								Standardbuchung saldoBuchungSoll = new Standardbuchung(aktBuchung, FiBuModul.Base.KontoSeite.Soll, false);
								saldoBuchungSoll.BuchungVerbuchen();
								saldoBuchungSoll.BuchungsvorgängeBuchen();
							}
						}
						if (aktBuchung.AktPeriode.PeriodeStatus == FiBuModul.Base.BPStatus.LtzMonVorjahr ||
							aktBuchung.AktPeriode.Jahresabschluss == FiBuModul.Base.Jahresabschluss.Vorläufig)
						{
							if (aktBuchung.KontoHaben.Saldoübernahme)
							{
								Standardbuchung saldoBuchungHaben = new Standardbuchung(aktBuchung, FiBuModul.Base.KontoSeite.Haben, false);
								saldoBuchungHaben.BuchungVerbuchen();
								saldoBuchungHaben.BuchungsvorgängeBuchen();
							}
						}

						// The checks run on the new booking, while the warning texts come from
						// this instance.
						if (!aktBuchung.KonsistenzPrüfungSumme())
						{
							throw new DatabaseLibrary.Base.ZephirIllegalOperationException(KonsistenzWarnung_Summe);
						}

						if (!aktBuchung.KonsistenzPrüfungOPSumme())
						{
							throw new DatabaseLibrary.Base.ZephirIllegalOperationException(KonsistenzWarnung_OPSumme);
						}
						Buchungsliste.Add(aktBuchung);
					}
				}
				// One commit covers all items. The state flags are reset only after it succeeds.
				dbConn.Commit();
				isnew = false;
				modified = false;
				aufteilen = false;
				return true;
			}
			catch (System.ApplicationException ex)
			{
				// Open-item data is reset before the rollback. The message is wrapped with a
				// translated prefix.
				aufteilen = false;
				OPDatenZurückSetzen();
				dbConn.Rollback();
				throw new System.ApplicationException(Sprachtools.Translate("Fehler in der Buchung aufgetreten.\n{0}",ex.Message));
			}
			catch (System.Exception ex)
			{
				// Other exceptions get the same reset and rollback and are rethrown unwrapped.
				aufteilen = false;
				OPDatenZurückSetzen();
				dbConn.Rollback();
				throw ex;
			}
			finally
			{
				// Locks are released only when MRL_Base.MRLVerwenden is set. This runs after
				// either commit or rollback.
				if (MRL_Base.MRLVerwenden)
				{
					multiRowLocker.LeaveEditMode();
				}
			}

		}
	}
}
