/*
 * Derives a booking's tax key from its debit and credit accounts, reads paid amounts for documents
 * and open items, runs sum checks, converts amounts between foreign and booking currency, and
 * reverses the payment linked to a booking. Every SQL statement goes through dbConn, with record
 * IDs placed directly into the text. ZahlungLöschen does the most work. It finds the Zahlung,
 * walks each payment position and each of its open-item assignments, and either removes the open
 * item or reopens it. It then updates the source document of that open item, and at the end it
 * deletes the Zahlung or marks it unbooked. Two static helpers check the demo booking limit and
 * set the printed flag on bookings.
 */
using BuchungModul;
using System;

using System.Diagnostics;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using FiBuModul;
using FiBuModul.Base;
using DatensatzToolkit = DatabaseLibrary.Base.DatensatzToolkit;

namespace ReWeModul.Buchung.Data
{
	#region Standardbuchung

	public partial class Standardbuchung : ILockableDatensatz, IStandardbuchung
	{
		#region Methoden

        /// <summary>
        /// Sets tmpSteuerschlüssel and tmpSteuerschlüsselArt from the account pair. The key is
        /// taken from whichever side is a Sachkonto with the Mehrwertst or Vorst function in a
        /// matching pairing. Any other pairing gets the null key. Example: Soll is a customer and
        /// Haben is a Sachkonto with Mehrwertst, so the result is Haben's key with type
        /// Mehrwertsteuer.
        /// </summary>
        public void SteuerschlüsselPrüfen()
        {
            // If either account is missing, both temporary fields keep whatever values they held
            // before.
            if (KontoSoll == null || KontoHaben == null)
            {
                return;
            }
            // A Soll account whose KontoArt is not Kunde, Lieferant or Sachkonto matches no
            // branch, so the fields also stay unchanged.
            if (KontoSoll.KontoArt == KontoArt.Kunde)
            {
                if (KontoHaben.KontoArt == KontoArt.Sachkonto &&
                    ((FiBuModul.Sachkonto.SachKonto)KontoHaben).Funktion == KontoFunktion.Mehrwertst)
                {
                    tmpSteuerschlüssel = KontoHaben.Steuerschlüssel.ID;
                    tmpSteuerschlüsselArt = WindowsControlLibrary.Belege.SchlüsselArt.Mehrwertsteuer;
                }
                else
                {
                    // The null key is loaded for User.Current on every call, so each fallback
                    // makes a lookup.
                    tmpSteuerschlüssel = FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(
                    User.Current, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer).ID;
                    tmpSteuerschlüsselArt = WindowsControlLibrary.Belege.SchlüsselArt.NullSchlüssel;
                }
            }
            else if (KontoSoll.KontoArt == KontoArt.Lieferant)
            {
                // With a supplier on the debit side, only a credit Sachkonto with the Vorst
                // function supplies a key. A Mehrwertst account falls through to the null key.
                if (KontoHaben.KontoArt == KontoArt.Sachkonto &&
                    ((FiBuModul.Sachkonto.SachKonto)KontoHaben).Funktion == KontoFunktion.Vorst)
                {
                    tmpSteuerschlüssel = KontoHaben.Steuerschlüssel.ID;
                    tmpSteuerschlüsselArt = WindowsControlLibrary.Belege.SchlüsselArt.Vorsteuer;
                }
                else
                {
                    tmpSteuerschlüssel = FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(
                    User.Current, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer).ID;
                    tmpSteuerschlüsselArt = WindowsControlLibrary.Belege.SchlüsselArt.NullSchlüssel;
                }
            }
            else if (KontoSoll.KontoArt == KontoArt.Sachkonto)
            {


                // In this branch KontoSoll is a Sachkonto, so the casts of KontoSoll hold.
                // KontoHaben is cast only after its KontoArt check, and the short-circuit &&
                // protects that cast. The branches are tested in order and the first match wins.
                if (KontoHaben.KontoArt == KontoArt.Kunde &&
                    ((FiBuModul.Sachkonto.SachKonto)KontoSoll).Funktion == KontoFunktion.Mehrwertst)
                {
                    tmpSteuerschlüssel = KontoSoll.Steuerschlüssel.ID;
                    tmpSteuerschlüsselArt = WindowsControlLibrary.Belege.SchlüsselArt.Mehrwertsteuer;
                }
                else if (KontoHaben.KontoArt == KontoArt.Lieferant &&
                    ((FiBuModul.Sachkonto.SachKonto)KontoSoll).Funktion == KontoFunktion.Vorst)
                {
                    tmpSteuerschlüssel = KontoSoll.Steuerschlüssel.ID;
                    tmpSteuerschlüsselArt = WindowsControlLibrary.Belege.SchlüsselArt.Vorsteuer;
                }
                else if (KontoHaben.KontoArt == KontoArt.Sachkonto &&
                    ((FiBuModul.Sachkonto.SachKonto)KontoSoll).Funktion == KontoFunktion.Geldkonto &&
                    (((FiBuModul.Sachkonto.SachKonto)KontoHaben).Funktion == KontoFunktion.Mehrwertst ||
                    ((FiBuModul.Sachkonto.SachKonto)KontoHaben).Funktion == KontoFunktion.Vorst))
                {
                    // A money account on Soll is paired with a tax account on Haben. The key comes
                    // from Haben, and the type follows Haben's function.
                    tmpSteuerschlüssel = KontoHaben.Steuerschlüssel.ID;
                    tmpSteuerschlüsselArt = ((FiBuModul.Sachkonto.SachKonto)KontoHaben).Funktion == KontoFunktion.Mehrwertst ?
                        WindowsControlLibrary.Belege.SchlüsselArt.Mehrwertsteuer : WindowsControlLibrary.Belege.SchlüsselArt.Vorsteuer;
                }
                else if (KontoHaben.KontoArt == KontoArt.Sachkonto &&
                    ((FiBuModul.Sachkonto.SachKonto)KontoHaben).Funktion == KontoFunktion.Geldkonto &&
                    (((FiBuModul.Sachkonto.SachKonto)KontoSoll).Funktion == KontoFunktion.Mehrwertst ||
                    ((FiBuModul.Sachkonto.SachKonto)KontoSoll).Funktion == KontoFunktion.Vorst))
                {
                    // This is the mirror case: a tax account on Soll with a money account on
                    // Haben, so the key and type come from Soll.
                    tmpSteuerschlüssel = KontoSoll.Steuerschlüssel.ID;
                    tmpSteuerschlüsselArt = ((FiBuModul.Sachkonto.SachKonto)KontoSoll).Funktion == KontoFunktion.Mehrwertst ?
                        WindowsControlLibrary.Belege.SchlüsselArt.Mehrwertsteuer : WindowsControlLibrary.Belege.SchlüsselArt.Vorsteuer;
                }





                else if (KontoHaben.KontoArt == KontoArt.Sachkonto &&
                    ((FiBuModul.Sachkonto.SachKonto)KontoHaben).Funktion == KontoFunktion.KeineUmsatzbuchung &&
                    (((FiBuModul.Sachkonto.SachKonto)KontoSoll).Funktion == KontoFunktion.Mehrwertst ||
                    ((FiBuModul.Sachkonto.SachKonto)KontoSoll).Funktion == KontoFunktion.Vorst))
                {
                    // A KeineUmsatzbuchung account is treated exactly like a money account in the
                    // two cases above.
                    tmpSteuerschlüssel = KontoSoll.Steuerschlüssel.ID;
                    tmpSteuerschlüsselArt = ((FiBuModul.Sachkonto.SachKonto)KontoSoll).Funktion == KontoFunktion.Mehrwertst ?
                        WindowsControlLibrary.Belege.SchlüsselArt.Mehrwertsteuer : WindowsControlLibrary.Belege.SchlüsselArt.Vorsteuer;
                }





                else if ((KontoHaben.KontoArt == KontoArt.Sachkonto) &&
                    (((FiBuModul.Sachkonto.SachKonto)KontoSoll).Funktion == KontoFunktion.KeineUmsatzbuchung) &&
                    ((((FiBuModul.Sachkonto.SachKonto)KontoHaben).Funktion == KontoFunktion.Mehrwertst) ||
                    ((FiBuModul.Sachkonto.SachKonto)KontoHaben).Funktion == KontoFunktion.Vorst))
                {
                    tmpSteuerschlüssel = KontoHaben.Steuerschlüssel.ID;
                    tmpSteuerschlüsselArt = ((FiBuModul.Sachkonto.SachKonto)KontoHaben).Funktion == KontoFunktion.Mehrwertst ?
                        WindowsControlLibrary.Belege.SchlüsselArt.Mehrwertsteuer : WindowsControlLibrary.Belege.SchlüsselArt.Vorsteuer;
                }
                else
                {
                    // Every remaining pairing gets the null key. Examples are two plain
                    // Sachkonten, or a customer on Haben with a Soll account that does not have
                    // the Mehrwertst function.
                    tmpSteuerschlüssel = FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(
                        User.Current, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer).ID;
                    tmpSteuerschlüsselArt = WindowsControlLibrary.Belege.SchlüsselArt.NullSchlüssel;

                }

            }
        }

        /// <summary>
        /// Loads the IDs of every Buchungsvorgang row of this booking and passes both document
        /// numbers to each of them. A booking with no rows changes nothing.
        /// </summary>
        public void SpeichernBelegNr(String belegNr1, String belegNr2)
        {
            foreach(int buchVorg in dbConn.getSingleColumn_Int32("SELECT BuchungvorgangID FROM Buchungsvorgang WHERE BuchungID=" + this.ID ))
            {
                Buchungsvorgang bv = new Buchungsvorgang(user, buchVorg);
                bv.SpeichernBelegNr(belegNr1, belegNr2);
            }
            
        }
		/// <summary>
		/// Sums credit remainder minus debit remainder over the open items whose booking points to
		/// this document through urBelegID. Without matching rows the result stays 0.
		/// </summary>
		public decimal BelegBezahlt(WaWi.Belege.Interfaces.IBeleg beleg)
		{
			try
			{
				decimal belBezahlt = 0;

				Object ergebnis;

				ergebnis = dbConn.getScalar("SELECT SUM(fpRestbetragHaben-fpRestbetragSoll) FROM offene_posten op LEFT JOIN buchung b USING(BuchungID) WHERE urBelegID=" + beleg.ID + " GROUP BY urBelegID");
				if (ergebnis != null)
				{
					belBezahlt = Convert.ToDecimal(ergebnis);

					//In der DB werden natürlich wie gewohnt die OPs gebucht, aber das Restort zeigt immer den reellen Wert an.
                    //Bei manchen Konten (in diesem Fall der Lieferantenrechung) wird dieser umgedreht, also +X statt -X, daher
                    //muss hier auch umgedreht werden, wenn es sich um eine Eingangrechnung handelt.
					if (beleg.Geschäftspartner.Typ == GeschäftspartnerTyp.Lieferant)
					{
						// Supplier documents flip the sign. Example: a sum of -150 is returned as
						// 150.
						return decimal.Negate(belBezahlt);
					}
				}
				return belBezahlt;
			}
			catch (Exception err)
			{
				// Any failure, including the access to Geschäftspartner, rolls back the
				// connection's transaction before the exception is rethrown.
				dbConn.Rollback();
				throw err;
			}
		}

        /// <summary>
        /// Returns the absolute value of the summed payment amounts assigned to the open item, so
        /// the sign of the direction is lost. Example: -80 is returned as 80.
        /// </summary>
        public decimal BereitsBezahlt(OffenePosten aktOP)
        {
            Object ergebnis = dbConn.getScalar("SELECT SUM(fpZahlungsbetrag) FROM opzahlungzuordnung WHERE opID=" + aktOP.ID + " GROUP BY opID");
                return Math.Abs(Convert.ToDecimal(ergebnis));
        }

        /// <summary>
        /// Considers only the Sachkonto lines of this booking. Credit minus debit must come to
        /// exactly zero. Example: 100 credit and 100 debit gives true.
        /// </summary>
        public bool KonsistenzPrüfungSumme()
		{
			Object ergebnis = dbConn.getScalar("SELECT SUM(fpUmsatzhaben-fpUmsatzsoll) FROM buchungsvorgang WHERE eKontoArtKonto=" + KontoArt.Sachkonto.ID + " AND BuchungID=" + this.ID);
			return Convert.ToDecimal(ergebnis) == 0.00M;
		}

		/// <summary>
		/// Compares the current balance with the open-item total of one person account. The debit
		/// side is preferred, and the credit side is checked only when the debit account is not a
		/// PersonKonto. If neither side is one, the method returns true.
		/// </summary>
		public bool KonsistenzPrüfungOPSumme()
		{
			if (KontoSoll is PersonKonto)
			{
				PersonKonto p = KontoSoll as PersonKonto;
				
				return p.SaldoAktuell == p.OffenePosten;
			}
			else if (KontoHaben is PersonKonto)
			{
				PersonKonto p = KontoHaben as PersonKonto;
				
				return p.SaldoAktuell == p.OffenePosten;
			}
			return true;
        } 

        /// <summary>
        /// Rechnet den Wert bei Fremdwährung mit dem Kurs um. Wird beim Sachkonto verwendet, da dort in Fremdwährung gebucht werden kann.
        /// </summary>
        /// <param name="wert">Wert, der angezeigt wird.</param>
        /// <returns>Umgerechneter Wert.</returns>
        public decimal WertAnzeigen(decimal wert)
        {
            // Uses two decimal places.
            return WertAnzeigen(wert, 2);
        }

		/// <summary>
        /// Rechnet den Wert bei Fremdwährung mit dem Kurs um. Wird beim Sachkonto verwendet, da dort in Fremdwährung gebucht werden kann.
		/// </summary>
        /// <param name="wert">Wert, der angezeigt wird.</param>
        /// <param name="währungsNKS">Die Anzahl an NKS bei der Fremdwährung, die verwendet werden soll.</param>
		/// <returns>Umgerechneter Wert.</returns>
		public decimal WertAnzeigen(decimal wert, int währungsNKS)
		{
            // Without a foreign currency the value is returned unchanged and without rounding.
            if (!isFremdwährung)
            {
                return wert;
            }
            // Multiplies by Kurs and then rounds. Example: 10 × 1.23456 = 12.3456, which becomes
            // 12.35 with two places.
            return FMath.Round(wert * Kurs, währungsNKS);
		}

		/// <summary>
		/// Rechnet den Wert bei Fremdwährung mit dem Kurs um. Wird beim Sachkonto verwendet, da dort in Fremdwährung gebucht werden kann.
		/// </summary>
        /// <param name="wert">Wert, der eingegeben wird.</param>
		/// <returns>Umgerechneter Wert.</returns>
		public decimal WertEingeben(decimal wert)
        {
            // Uses two decimal places, the same as WertAnzeigen.
            return WertEingeben(wert, 2);
        }

		/// <summary>
		/// Rechnet den Wert bei Fremdwährung mit dem Kurs um. Wird beim Sachkonto verwendet, da dort in Fremdwährung gebucht werden kann.
		/// </summary>
        /// <param name="wert">Wert, der eingegeben wird.</param>
        /// <param name="währungsNKS">Die Anzahl an NKS bei der Fremdwährung, die verwendet werden soll.</param>
        /// <returns>Umgerechneter Wert.</returns>
        public decimal WertEingeben(decimal wert, int währungsNKS)
        {
            if (!isFremdwährung)
            {
                return wert;
            }
            // This is the inverse of WertAnzeigen, so it divides by Kurs. Example: 12.35 / 1.23456
            // ≈ 10.0036, which becomes 10.00. A Kurs of zero makes the decimal division throw
            // DivideByZeroException.
            return FMath.Round(wert / Kurs, währungsNKS);
		}

        private void WiederkehrendeBuchungLöschen()
        {
            // The removal itself is done by WiederkehrendeBuchung for this booking.
            WiederkehrendeBuchung.Löschen(this);  
        }

		/// <summary>
		/// Reverses the payment belonging to this booking. Each open-item assignment is either
		/// removed together with its open item or only released. The linked source documents and
		/// the Zahlung itself are updated afterwards.
		/// </summary>
		private void ZahlungLöschen()
		{
			try
			{
				// Bookings with origin Herkunft.DatevImport cannot be reversed while datevAktiv is
				// set.
				if (datevAktiv && this.Herkunft == Herkunft.DatevImport)
				{
					throw new ZephirIllegalOperationException(Sprachtools.Translate("Die DATEV-Schnittstelle war beim Buchen aktiv!"));
				}

				Object vgID = null;
				// Without a valid ZahlungID the payment is looked up by BuchungID. If none is
				// found, vgID stays null and the method does nothing.
				if (!DatensatzToolkit.IsValidID(this.ZahlungID))
				{
                    vgID =  dbConn.getScalar("SELECT ZahlungID FROM zahlung WHERE BuchungID="+this.BuchungID);
				}

				if(DatensatzToolkit.IsValidID(this.ZahlungID)|| vgID!=null)
				{
					// The collective-payment check runs only for a payment found through the
					// lookup. It counts the distinct bookings that reach this payment through open
					// items, assignments and payment positions. More than one booking is refused.
					if (!DatensatzToolkit.IsValidID(this.ZahlungID))
					{
                        String statement = "SELECT COUNT(DISTINCT b.buchungid) AS Anzahl " +
                                            "FROM buchung b " + 
                                            "JOIN offene_posten op ON b.buchungid = op.buchungID " +
                                            "JOIN opzahlungzuordnung opz ON opz.opid =op.opid " +
                                            "JOIN zahlungsposition zp ON opz.zahlungspositionID = zp.zahlungspositionID " +
                                            "JOIN zahlung z ON zp.zahlungid = z.zahlungID " +
                                            "WHERE z.ZahlungID =" + (vgID != null ? vgID.ToString() : null);
                        int a = int.Parse(dbConn.gettext(statement));

						if (a > 1)
						{
							throw new ZephirIllegalOperationException(Sprachtools.Translate("Sammelzahlungen können nicht gelöscht werden."));
						}
					}
                    // Uses the booking's own ZahlungID when it is valid, otherwise the ID found by
                    // the lookup.
                    aktZahlung = new Zahlung(user, (DatensatzToolkit.IsValidID(this.ZahlungID)) ? this.ZahlungID : Convert.ToInt32(vgID));
					foreach (Zahlungsposition aktZp in aktZahlung.Zahlungsposition)
					{
                        
						foreach (OPZahlungZuordnung opz in aktZp.OPZahlungZuordnung )
						{
							// Case 1 applies when all of these hold: the open item is open, the
							// payment comes from KontoauszüBwandler, this is the item's only
							// assignment, and credit minus debit equals the remaining amount. In
							// that case the assignment and the open item are both removed.
							OffenePosten op = new OffenePosten(user, opz.OPID);

                                // Fall 1 - die OPZahlungszuordnung wird gelöscht
							if (op.OPStatus == OPStatus.offen
								&& aktZahlung.Herkunft == Herkunft.KontoauszüBwandler
								&& op.Anzahl_ZahlungsZuordnungen == 1
								&& op.UmsatzHaben - op.UmsatzSoll == op.Restbetrag)
							{
								opz.Delete();
								op.OPLöschen(this);
                                    
                                // A urBelegID of 0 means there is no source document. Otherwise
                                // the document is marked unpaid, and its paid amount is read back
                                // after opz.Delete has run. A proforma invoice whose paid amount
                                // falls to zero is set to unbooked.
                                if (op.AktBuchung.urBelegID != 0)
                                {
                                    //Signalize the IBeleg that the payment was removed
                                    WaWi.Belege.Interfaces.IBeleg beleg = new WaWi.Belege.Base.Beleg_aus_DB(op.AktBuchung.urBelegID);
                                    try
                                    {
                                        beleg.QueryEditmode();
                                        beleg.Bezahlt = false;
                                        beleg.LetzteZahlung = null;
                                        beleg.BereitsBezahlt = BereitsBezahlt(op);
                                        if (beleg.BereitsBezahlt == 0.00M && WindowsControlLibrary.Belege.BelegTypen.IsProformarechnung(beleg.BelegTyp))
                                        {
                                            beleg.Verbucht = false;
                                        }
                                        beleg.Save();
                                    }
                                    catch (System.ApplicationException er)
                                    {
                                        throw er;
                                    }
                                    finally
                                    {
                                        // LeaveEditmode is called in finally, so the edit mode is
                                        // left even when Save throws.
                                        beleg.LeaveEditmode();
                                    }

                                }
							} 

                                // Fall 2 die OPZahlungszuordnung wird nur aufgehoben
							else
							{
								// Case 2 reopens the open item and adds the assigned amount back
								// to its Restbetrag. The sign depends on the origin of the
								// payment.
								op.QueryEditmode();
								op.OPStatus = OPStatus.offen;
								if (aktZahlung.Herkunft == Herkunft.KontoauszüBwandler)
								{
									// The amount includes the discount. Example: a payment of 97
									// with a discount of 3 restores 100. With several payment
									// positions, the item's own credit-minus-debit sign decides
									// the direction. With one position, the direction depends on
									// kontoArtHaben being Sachkonto.
									decimal teilbetrag = (opz.ZahlungsBetrag + opz.SkontoAbzug);
									if (aktZahlung.Zahlungsposition.Count > 1)
									{
										if (op.UmsatzHaben - op.UmsatzSoll > 0.00M)
										{
											op.Restbetrag = op.Restbetrag + teilbetrag;
										}
										else
										{
											op.Restbetrag = op.Restbetrag - teilbetrag;
										}
									}
										else if (kontoArtHaben == KontoArt.Sachkonto)
									{
										op.Restbetrag = op.Restbetrag + teilbetrag;
									}
									else
									{
										op.Restbetrag = op.Restbetrag - teilbetrag;
									}
								}
                                else if (this.Herkunft != Herkunft.DatevImport || op.Geschäftspartner.Typ == GeschäftspartnerTyp.Lieferant)
                                {
                                    // For payments from other sources, the item's own
                                    // ZahlungsBetrag and SkontoAbzug are used, with the discount
                                    // added in the direction of the amount. Example: 97 and 3 give
                                    // +100, and -97 and 3 give -100.
                                    op.Restbetrag = op.Restbetrag + (op.ZahlungsBetrag > 0.00M ?
                                        (op.ZahlungsBetrag + op.SkontoAbzug) :
                                        (op.ZahlungsBetrag - op.SkontoAbzug));
                                }
                                else if (op.ZahlungsArt == ZahlungsArt.Überweisung)
                                {
                                    // A DatevImport customer item paid by Überweisung uses the
                                    // same formula.
                                    op.Restbetrag = op.Restbetrag + (op.ZahlungsBetrag > 0.00M ?
                                                                     (op.ZahlungsBetrag + op.SkontoAbzug) :
                                                                     (op.ZahlungsBetrag - op.SkontoAbzug));
                                }
                                else
                                {
                                    // Every other DatevImport customer item inverts the sign.
                                    // Example: 97 and 3 subtract 100.
                                    op.Restbetrag = op.Restbetrag + (op.ZahlungsBetrag > 0.00M ?
                                         (-1 * (op.ZahlungsBetrag + op.SkontoAbzug)) :
                                         (-1 * (op.ZahlungsBetrag - op.SkontoAbzug)));
                                }

                                if (Herkunft != Herkunft.DatevImport)
                                {
                                    // Outside DatevImport, the paid amount is recomputed from the
                                    // turnover minus the new Restbetrag, and the discount is
                                    // cleared. Example: a turnover of 100 with a Restbetrag of 100
                                    // gives 0.
                                    op.ZahlungsBetrag = op.UmsatzSoll + op.UmsatzHaben - op.Restbetrag;
                                    op.SkontoAbzug = 0.00M;
                                }
								op.Save();
								op.LeaveEditmode();

                                if (op.AktBuchung.urBelegID != 0)
                                {
                                    //Signalize the IBeleg that the payment was removed
                                    
                                    WaWi.Belege.Base.Beleg_aus_DB beleg = new WaWi.Belege.Base.Beleg_aus_DB(op.AktBuchung.urBelegID);
                                    try
                                    {
                                        beleg.QueryEditmode(true, new WindowsControlLibrary.Base.Helper.Token());
                                        beleg.Bezahlt = false;
                                        beleg.LetzteZahlung = null;
                                        // Here the assignment still exists, so its absolute amount
                                        // is subtracted from the sum. Example: 100 minus 40 gives
                                        // 60. QuickSave writes only the three flagged fields.
                                        beleg.BereitsBezahlt = BereitsBezahlt(op) - Math.Abs(opz.ZahlungsBetrag);
                                        if (beleg.BereitsBezahlt == 0.00M && WindowsControlLibrary.Belege.BelegTypen.IsProformarechnung(beleg.BelegTyp))
                                        {
                                            beleg.Verbucht = false;
                                        }
                                        beleg.QuickSave(WaWi.Belege.Base.QuickSaveEnumBeleg.Bezahlt | WaWi.Belege.Base.QuickSaveEnumBeleg.BereitsBezahlt | WaWi.Belege.Base.QuickSaveEnumBeleg.LetzteZahlung);
                                    }
                                    catch (System.ApplicationException er)
                                    {
                                        throw er;
                                    }
                                    finally
                                    {
                                        beleg.LeaveEditmode();
                                    }

                                }
                                

							}
						}
					}

					// After all positions are handled, a payment from KontoauszüBwandler is
					// deleted. Any other payment is kept but marked unbooked.
					if (aktZahlung.Herkunft == Herkunft.KontoauszüBwandler)
					{
						aktZahlung.Delete();
					}
					else
					{
						aktZahlung.QueryEditmode();
						aktZahlung.Verbucht = false;
						aktZahlung.Save();
						aktZahlung.LeaveEditmode();
					}
				}
			}
			catch (Exception err)
			{
				throw err;
			}
		}

        /// <summary>
        /// Returns true, after showing a warning, when a demo user already has 500 or more
        /// bookings. Example: 499 gives false and 500 gives true. Non-demo users get false without
        /// any query.
        /// </summary>
        public static bool CheckDemoConstraints()
        {
            if (User.Current.Demo)
            {
                int MaxNum = 500;
                string Type = "Buchnungen";

                Object num = User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM buchung");
                Trace.WriteLine(num, "Neue Buchnung");
                if (Convert.ToInt32(num) >= MaxNum)
                {
                    MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Sie können in der Demo-Version nur {0} {1} verwalten.", MaxNum, Type),
                    Sprachtools.Translate("ZEPHIR Avenue Demo"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return true;
                }
            }
            return false;
        }

        public static void DruckStatusSetzen()
        {
            try
            {
                // Sets bGedruckt to true on every buchung row with eStapelKennzeichen 1, across
                // the whole table and not just the current booking.
                User.Current.Datenbankverbindung.UpdateValues("buchung", "eStapelKennzeichen=" + 1, new Parameter("bGedruckt", true));
            }
            catch (System.ApplicationException er)
            {
                throw er;
            }
        }

		#endregion
	}

	#endregion

}
