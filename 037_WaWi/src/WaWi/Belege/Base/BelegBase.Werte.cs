/*
 * Holds the value properties of a Beleg. Most setters pass a translated label with the old and new
 * value to History.OnUpdateValue before storing the field, so each change is recorded. Totals,
 * tax, discount and Skonto amounts are read through getters that call UpdateStats first, so they
 * are recomputed on access. Derived figures such as Gesamtwert, Zahlbetrag and the brutto/netto
 * tax arrays are built on those getters. Some setters enforce an order of states: Verbucht and
 * VertreterAbgerechnet need Abgeschlossen first, and closing or reopening books or removes stock
 * planning for the article positions. Edit state comes from the row locker, and the currency is
 * loaded lazily from its ID.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FormularModul;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WährungsModul;

namespace WaWi.Belege.Base
{
	public abstract partial class BelegBase : BelegExt, IBeleg, IDatensatzExt, IDatensatz, IDatabaseRow, ILockableDatensatz2, ILockableDatensatz, ILagerbewegung, IDisposable
	{
		/// <summary>
		/// Loads the currency from währungID on the first read when the ID is valid and nothing is
		/// cached, and copies its decimal places into nks_Währung so NksBelegwährung matches. The
		/// setter stores the ID first, logs against the still cached old currency, then replaces
		/// it; the decimal places change only for a non-null value, so clearing the currency keeps
		/// the previous count.
		/// </summary>
		public override Währung Währung
		{
			get
			{
				if (DatensatzToolkit.IsValidID(währungID) && währung == null)
				{
					währung = Währung.GetByID(währungID);
					nks_Währung = währung.Nachkommastellen;
				}
				return währung;
			}
			set
			{
				währungID = DatensatzToolkit.GetNullSafeID(value);
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Währung"), währung, value);
				währung = value;
				if (value != null)
				{
					nks_Währung = währung.Nachkommastellen;
				}
			}
		}

		/// <summary>
		/// Like most setters here, this logs before assigning, so History receives the value being
		/// replaced as well as the new one.
		/// </summary>
		public ZephirDate AUbestätigtAm
		{
			get
			{
				return aUBestätigtAm;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Auftragsbestätigung gedruckt"), aUBestätigtAm, value);
				aUBestätigtAm = value;
			}
		}

		public ZephirDate FälligkeitsDatum
		{
			get
			{
				return fälligkeitsDatum;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fälligkeitsdatum"), fälligkeitsDatum, value);
				fälligkeitsDatum = value;
			}
		}

		public ZephirDate FälligkeitsDatum2
		{
			get
			{
				return fälligkeitsDatum2;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fälligkeitsdatum 2"), fälligkeitsDatum2, value);
				fälligkeitsDatum2 = value;
			}
		}

		public ZephirDate FälligkeitsDatumBestätigt
		{
			get
			{
				return fälligkeitsDatumBestätigt;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferterminbestätigung"), fälligkeitsDatumBestätigt, value);
				fälligkeitsDatumBestätigt = value;
			}
		}

		public ZephirDate KursDatum
		{
			get
			{
				return kursDatum;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Kursdatum"), kursDatum, value);
				kursDatum = value;
			}
		}

		/// <summary>
		/// Assigning the current value returns at once, so no booking or history entry is repeated.
		/// Closing updates purchase prices on purchase invoices, books stock planning when planning
		/// is deferred until closing for main Belege, and then calls ABR_Collector. Reopening under
		/// the same setting removes that planning again. The flag itself is stored last, after
		/// these steps.
		/// </summary>
		public bool Abgeschlossen
		{
			get
			{
				return abgeschlossen;
			}
			set
			{
				if (abgeschlossen == value)
				{
					return;
				}
				if (value)
				{
					// Only a Beleg that is both a Rechnungsbeleg and an Einkaufbeleg updates
					// purchase prices; the partner is cast to Lieferant, so this path expects a
					// supplier as Geschäftspartner.
					if (BelegTypen.IsRechnungsbeleg(belegTyp) && BelegTypen.IsEinkaufbeleg(belegTyp))
					{
						foreach (IArtikelPosition artikelPosition in ArtikelPositionen)
						{
							if (artikelPosition.Artikel != null)
							{
								// Each article receives the position's quantity, total price and
								// quantity per price unit; positions without an article are
								// skipped.
								artikelPosition.Artikel.EkpAktualisieren((WaWi.Geschäftspartner.Lieferant)Geschäftspartner, artikelPosition.Menge, artikelPosition.GesamtPreis, artikelPosition.MengeProPreis);
							}
						}
					}
					if (Wawieinrichtung.LagerplanungErstNachBelegabschluss && BelegTypen.IsHauptbeleg(belegTyp))
					{
						foreach (IArtikelPosition artikelPosition2 in ArtikelPositionen)
						{
							// BasisArtikelPosition gets the two-argument overload of
							// Lagerplanung_buchen; any other position goes through the interface
							// method with only the first flag.
							BasisArtikelPosition basisArtikelPosition = artikelPosition2 as BasisArtikelPosition;
							if (basisArtikelPosition != null)
							{
								basisArtikelPosition.Lagerplanung_buchen(true, false);
							}
							else
							{
								artikelPosition2.Lagerplanung_buchen(true);
							}
						}
					}
					// The closing date is taken from the database connection, not from the local
					// clock.
					ABR_Collector(this, (ZephirDate)dbConn.GetDate());
				}
				else if (Wawieinrichtung.LagerplanungErstNachBelegabschluss && BelegTypen.IsHauptbeleg(belegTyp))
				{
					foreach (IArtikelPosition artikelPosition3 in ArtikelPositionen)
					{
						if (artikelPosition3 is BasisArtikelPosition)
						{
							(artikelPosition3 as BasisArtikelPosition).LagerplanungLöschen2();
						}
						else
						{
							// For positions other than BasisArtikelPosition, the planning type is
							// derived once per position from belegTyp and the position, and each
							// non-null planning entry is deleted with it.
							LagerplanungsTyp planungstyp = LagerplanungsTyp.GetPlanungstyp(belegTyp, artikelPosition3);
							foreach (Lagerplanung lagerplanung in artikelPosition3.Lagerplanungen)
							{
								if (lagerplanung != null)
								{
									lagerplanung.Delete(planungstyp);
								}
							}
						}
					}
				}
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Abgeschlossen"), abgeschlossen, value);
				abgeschlossen = value;
			}
		}

		/// <summary>
		/// This setter writes no history entry; the same holds for IsNew, IstFix, RechnungErhalten,
		/// WareErhalten, OrtID, OrtName, VertragID and the two Addon values.
		/// </summary>
		public bool AnschriftÄnderungsDialogAktiv
		{
			get
			{
				return anschriftÄnderungsDialogAktiv;
			}
			set
			{
				anschriftÄnderungsDialogAktiv = value;
			}
		}

		public bool Archiv
		{
			get
			{
				return archiv;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Archiv"), archiv, value);
				archiv = value;
			}
		}

		public bool Ausgedruckt
		{
			get
			{
				return ausgedruckt;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Ausgedruckt"), ausgedruckt, value);
				ausgedruckt = value;
			}
		}

		public bool Barzahlung
		{
			get
			{
				return barzahlung;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Barzahlung"), barzahlung, value);
				barzahlung = value;
			}
		}

		public bool Bestätigt
		{
			get
			{
				return bestätigt;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bestätigt"), bestätigt, value);
				bestätigt = value;
			}
		}

		public bool Bezahlt
		{
			get
			{
				return bezahlt;
			}
			// BelegVerifizieren runs before the log and the assignment, so if it throws, the flag
			// keeps its old value and nothing is logged.
			set
			{
				if (bezahlt == value)
				{
					return;
				}
				if (bezahlt && value)
				{
					throw new ZephirIllegalOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Diese Rechnung ist schon bezahlt worden!"));
				}
				BelegVerifizieren();
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bezahlt"), bezahlt, value);
				bezahlt = value;
			}
		}

		public bool DatevAusgelagert
		{
			get
			{
				return datevAusgelagert;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("DATEV ausgelagert"), datevAusgelagert, value);
				datevAusgelagert = value;
			}
		}

		public bool DirektLieferung
		{
			get
			{
				return direktLieferung;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Direktlieferung"), direktLieferung, value);
				direktLieferung = value;
			}
		}

		/// <summary>
		/// Reads true only for an ArtikelAuftragsbestätigung whose print settings contain
		/// EndgültigerDruck. The setter sets or clears that bit through the BelegDruckeinstellungen
		/// property for any type, so setting true on another Beleg type still reads false.
		/// </summary>
		public bool DruckAsAUBestätigung
		{
			get
			{
				return belegTyp == BelegTyp.ArtikelAuftragsbestätigung && (belegDruckeinstellungen & BelegDruckeinstellungen.EndgültigerDruck) != 0;
			}
			set
			{
				if (value)
				{
					BelegDruckeinstellungen |= BelegDruckeinstellungen.EndgültigerDruck;
					return;
				}
				BelegDruckeinstellungen &= ~BelegDruckeinstellungen.EndgültigerDruck;
			}
		}

		/// <summary>
		/// A new Beleg counts as editable without holding a row lock.
		/// </summary>
		public bool Editiermodus
		{
			get
			{
				return isnew || rowLocker.Editiermodus;
			}
		}

		/// <summary>
		/// True as soon as any non-null position asks for an Einlagerung. Only when there are no
		/// positions, or the list is null, does the Wawieinrichtung default decide. Example: three
		/// positions that are all false give false even with the default on, while zero positions
		/// give the default.
		/// </summary>
		public bool EinlagerungErzeugen
		{
			get
			{
				bool result = false;
				bool flag = false;
				if (ArtikelPositionen != null)
				{
					flag = (ArtikelPositionen.Count > 0);
					foreach (IArtikelPosition artikelPosition in ArtikelPositionen)
					{
						if (artikelPosition != null && artikelPosition.EinlagerungErzeugen)
						{
							result = true;
							break;
						}
					}
				}
				return result || (Wawieinrichtung.EinlagerungErzeugen && !flag);
			}
		}

		/// <summary>
		/// Any one of these states blocks changes to invoice values, including simply not being in
		/// edit mode.
		/// </summary>
		public bool FakturawerteGeschützt
		{
			get
			{
				return geschützt || archiv || abgeschlossen || verbucht || !Editiermodus;
			}
		}

		public bool Geschützt
		{
			get
			{
				return geschützt;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Geschützt"), geschützt, value);
				geschützt = value;
			}
		}

		public bool IsDeleted
		{
			get
			{
				return deleted;
			}
		}

		public bool IsDisposed
		{
			get
			{
				return disposed;
			}
		}

		public bool IsNew
		{
			get
			{
				return isnew;
			}
			set
			{
				isnew = value;
			}
		}

		public bool IstFix
		{
			get
			{
				return istFix;
			}
			set
			{
				istFix = value;
			}
		}

		public bool IsFremdwährung
		{
			get
			{
				return isFremdwährung;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Ist Fremdwährung"), isFremdwährung, value);
				isFremdwährung = value;
			}
		}

		/// <summary>
		/// True when the integer value of typSchlüssel is 1 to 3 or 8 and above, or when gaebFormat
		/// holds non-blank text; values 0 and 4 to 7 with no format give false.
		/// </summary>
		public bool IstGaebBeleg
		{
			get
			{
				return (int)typSchlüssel >= 8 || ((int)typSchlüssel >= 1 && (int)typSchlüssel <= 3) || !string.IsNullOrWhiteSpace(gaebFormat);
			}
		}

		public bool KomplettLieferung
		{
			get
			{
				return komplettLieferung;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Komplettlieferung"), komplettLieferung, value);
				komplettLieferung = value;
			}
		}

		public bool Konsignation
		{
			get
			{
				return konsignation;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Konsignation"), konsignation, value);
				konsignation = value;
			}
		}

		/// <summary>
		/// Groups the Beleg types that maintain stock; it depends on belegTyp only, never on the
		/// positions.
		/// </summary>
		public bool LagerpflegeBeleg
		{
			get
			{
				return belegTyp == BelegTyp.ArtikelEinkaufsListe || BelegTypen.IstRüstbeleg(belegTyp) || BelegTypen.IsLieferschein(belegTyp) || BelegTypen.IsBeistellbeleg(belegTyp) || BelegTypen.IstEinlagerungsbeleg(belegTyp) || BelegTypen.IsWarenrücknahmerückgabe(belegTyp);
			}
		}

		public bool Modified
		{
			get
			{
				return modified;
			}
		}

		public bool RealEditiermodus
		{
			get
			{
				return rowLocker.RealEditiermodus;
			}
		}

		public bool RechnungErhalten
		{
			get
			{
				return rechnungErhalten;
			}
			set
			{
				rechnungErhalten = value;
			}
		}

		public bool Repariert
		{
			get
			{
				return repariert;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("repariert"), repariert, value);
				repariert = value;
			}
		}

		public bool RowLockerVersionChanged
		{
			get
			{
				return rowLocker.VersionChanged;
			}
		}

		public bool TempEditiermodus
		{
			get
			{
				return rowLocker.TempEditiermodus;
			}
		}

		public bool Rechnungexportiert
		{
			get
			{
				return rechnungexportiert;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Elektronische Rechnung exportiert"), rechnungexportiert, value);
				rechnungexportiert = value;
			}
		}

		public bool Umgerechnet
		{
			get
			{
				return umgerechnet;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("umgerechnet"), umgerechnet, value);
				umgerechnet = value;
			}
		}

		public bool Verbucht
		{
			get
			{
				return verbucht;
			}
			// Refuses true before the Beleg is closed, but false is allowed at any time. There is
			// no equality shortcut, so assigning the same value verifies and logs again.
			set
			{
				if (!abgeschlossen && value)
				{
					throw new InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Beleg muss erst abgeschlossen werden, bevor er gebucht werden kann."));
				}
				BelegVerifizieren();
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Verbucht"), verbucht, value);
				verbucht = value;
			}
		}

		public bool VertreterAbgerechnet
		{
			get
			{
				return vertreterAbgerechnet;
			}
			// A one-way flag: it can only be set after closing and can never be reset, while
			// assigning the current value is ignored without error.
			set
			{
				if (vertreterAbgerechnet == value)
				{
					return;
				}
				if (!abgeschlossen && value)
				{
					throw new InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Beleg muss erst abgeschlossen werden, bevor Vertreter abgerechnet werden können."));
				}
				if (vertreterAbgerechnet && !value)
				{
					throw new InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der 'Vertreter abgerechnet'-Status kann nicht mehr zurückgesetzt werden."));
				}
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Vertreter abgerechnet"), vertreterAbgerechnet, value);
				vertreterAbgerechnet = value;
			}
		}

		public bool VorgangAbgeschlossen
		{
			get
			{
				return vorgangAbgeschlossen;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Vorgang abgeschlossen"), vorgangAbgeschlossen, value);
				vorgangAbgeschlossen = value;
			}
		}

		public bool WareErhalten
		{
			get
			{
				return wareErhalten;
			}
			set
			{
				wareErhalten = value;
			}
		}

		/// <summary>
		/// Both tax arrays are filled by UpdateStats, which runs on each read of these two
		/// properties.
		/// </summary>
		public decimal[] SteuerschlüsselGesamtWert
		{
			get
			{
				UpdateStats();
				return stSchlGesamtWert;
			}
		}

		/// <summary>
		/// Returns three entries, one per Steuerschlüssel slot. For a netto Beleg each gross value
		/// is the stored value plus its tax, for example 100 plus 19 gives 119. For a brutto Beleg
		/// the stored values are already gross and are copied. Each indexed read goes through the
		/// getters, so UpdateStats runs once per access.
		/// </summary>
		public decimal[] SteuerschlüsselGesamtWertBrutto
		{
			get
			{
				decimal[] array = new decimal[3];
				if (BruttoNetto == BruttoNetto.Netto)
				{
					array[0] = SteuerschlüsselGesamtWert[0] + SteuerschlüsselSteuerBetrag[0];
					array[1] = SteuerschlüsselGesamtWert[1] + SteuerschlüsselSteuerBetrag[1];
					array[2] = SteuerschlüsselGesamtWert[2] + SteuerschlüsselSteuerBetrag[2];
				}
				else
				{
					array[0] = SteuerschlüsselGesamtWert[0];
					array[1] = SteuerschlüsselGesamtWert[1];
					array[2] = SteuerschlüsselGesamtWert[2];
				}
				return array;
			}
		}

		/// <summary>
		/// Mirrors the gross array: for a brutto Beleg, 119 minus a tax of 19 gives 100, and a
		/// netto Beleg's values are copied unchanged.
		/// </summary>
		public decimal[] SteuerschlüsselGesamtWertNetto
		{
			get
			{
				decimal[] array = new decimal[3];
				if (BruttoNetto == BruttoNetto.Brutto)
				{
					array[0] = SteuerschlüsselGesamtWert[0] - SteuerschlüsselSteuerBetrag[0];
					array[1] = SteuerschlüsselGesamtWert[1] - SteuerschlüsselSteuerBetrag[1];
					array[2] = SteuerschlüsselGesamtWert[2] - SteuerschlüsselSteuerBetrag[2];
				}
				else
				{
					array[0] = SteuerschlüsselGesamtWert[0];
					array[1] = SteuerschlüsselGesamtWert[1];
					array[2] = SteuerschlüsselGesamtWert[2];
				}
				return array;
			}
		}

		public decimal[] SteuerschlüsselSteuerBetrag
		{
			get
			{
				UpdateStats();
				return stSchlSteuerBeträge;
			}
		}

		/// <summary>
		/// The Skonto base is the gross total minus the sum of the three QSt amounts, for example
		/// 1190 minus 40 gives 1150.
		/// </summary>
		public decimal BasisBetragSkonto
		{
			get
			{
                return BruttoGesamtWert - QStGesamtBetrag;
            }
		}

		public override decimal BelegRabatt
		{
			get
			{
				return belegRabatt;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Belegrabatt"), belegRabatt, value);
				belegRabatt = value;
			}
		}

		public decimal BereitsBezahlt
		{
			get
			{
				return bereitsBezahlt;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bereits bezahlt"), bereitsBezahlt, value);
				bereitsBezahlt = value;
			}
		}

		public decimal BruttoGesamtWert
		{
			get
			{
				UpdateStats();
				return bruttoGesamtWert;
			}
		}

		public override decimal EnergiekostenZuschlag {
			get
			{
				return energiekostenZuschlag;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Belegzuschlag"), energiekostenZuschlag, value);
				energiekostenZuschlag = value;
			}
		}

		/// <summary>
		/// Any BruttoNetto value other than Brutto uses the netto total.
		/// </summary>
		public decimal Gesamtwert
		{
			get
			{
				if (BruttoNetto != BruttoNetto.Brutto)
				{
					return NettoGesamtWert;
				}
				return BruttoGesamtWert;
			}
		}

		public decimal Kurs
		{
			get
			{
				return kurs;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Kurs"), kurs, value);
				kurs = value;
			}
		}

		public decimal Marge
		{
			get
			{
				return marge;
			}
		}

		public decimal NettoGesamtWert
		{
			get
			{
				UpdateStats();
				return nettoGesamtWert;
			}
		}

		/// <summary>
		/// Adds the three QSt fields directly, without the UpdateStats call made by the individual
		/// getters, so it returns what the last recalculation left.
		/// </summary>
		public decimal QStGesamtBetrag
		{
			get
			{
				return qStGewinnBetrag + qStMwStBetrag + qStGwStBetrag;
			}
		}

		public decimal QStGewinnBetrag
		{
			get
			{
				UpdateStats();
				return qStGewinnBetrag;
			}
		}

		public decimal QStMwStBetrag
		{
			get
			{
				UpdateStats();
				return qStMwStBetrag;
			}
		}

		public decimal QStGwStBetrag
		{
			get
			{
				UpdateStats();
				return qStGwStBetrag;
			}
		}

		public decimal ProformarechnungBetrag
		{
			get
			{
				return proformarechnungBetrag;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Proformarechnungbetrag"), proformarechnungBetrag, value);
				proformarechnungBetrag = value;
			}
		}

		/// <summary>
		/// The discount amount on the raw netto total, scaled by the surcharge factor. Example: a
		/// raw total of 1000, BelegRabatt 10 and EnergiekostenZuschlag 5 give 1000 × 0.10 × 1.05 =
		/// 105.
		/// </summary>
		public decimal RabattAbsolutRohgesamtwertNetto
		{
			get
			{
				return RohGesamtWertNetto * (BelegRabatt / 100m) * (1m + EnergiekostenZuschlag/100);
			}
		}

		public decimal RohGesamtWert
		{
			get
			{
				if (BruttoNetto != BruttoNetto.Brutto)
				{
					return RohGesamtWertNetto;
				}
				return RohGesamtWertBrutto;
			}
		}

		public decimal RohGesamtWertBrutto
		{
			get
			{
				UpdateStats();
				return rohGesamtWertBrutto;
			}
		}

		public decimal RohGesamtWertNetto
		{
			get
			{
				UpdateStats();
				return rohGesamtWertNetto;
			}
		}

		public decimal Rohgewinn
		{
			get
			{
				return rohgewinn;
			}
		}

		public decimal Wechselgeld
		{
			get
			{
				return wechselgeld;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Wechselgeld"), wechselgeld, value);
				wechselgeld = value;
			}
		}

		public decimal Skontiert1
		{
			get
			{
				UpdateStats();
				return skontiert1;
			}
		}

		public decimal Skontiert2
		{
			get
			{
				UpdateStats();
				return skontiert2;
			}
		}

		public decimal Skontobetrag1
		{
			get
			{
				UpdateStats();
				return skontoBetrag1;
			}
		}

		public decimal Skontobetrag2
		{
			get
			{
				UpdateStats();
				return skontoBetrag2;
			}
		}

		/// <summary>
		/// True as soon as any position has a nonzero called-off quantity; an empty position list
		/// gives false.
		/// </summary>
		public bool IstBelegÜberführt
		{
			get
			{
				foreach (IArtikelPosition artikelPosition in ArtikelPositionen)
				{
					if (artikelPosition.AbgerufeneMenge != 0m)
					{
						return true;
					}
				}
				return false;
			}
		}

		public override decimal SteuerBetrag
		{
			get
			{
				UpdateStats();
				return steuerBetrag;
			}
		}

		/// <summary>
		/// Gross total minus the amount already paid, for example 119 minus 50 gives 69; an
		/// overpayment gives a negative result.
		/// </summary>
		public decimal Zahlbetrag
		{
			get
			{
				return BruttoGesamtWert - BereitsBezahlt;
			}
		}

		/// <summary>
		/// The surcharge applied to the discounted raw netto total. With the figures above, 1000 ×
		/// 0.90 × 5 / 100 = 45.
		/// </summary>
		public decimal ZuschlagAbsolutRohgesamtwertNetto
		{
			get
			{
				return RohGesamtWertNetto * (1m - belegRabatt / 100m) * EnergiekostenZuschlag / 100m;
			}
		}

		/// <summary>
		/// Callers get a read-only view; IDs are added only through AddGesperrtenBeleg.
		/// </summary>
		public ReadOnlyCollection<int> GesperrteHauptBelegeIDs_List
		{
			get
			{
				return gesperrteHauptBelege.AsReadOnly();
			}
		}

		public int AngebotsStatusID
		{
			get
			{
				return angebotsstatusID;
			}
			set
			{
				// Logs a generic update entry, without the values, only when the ID changes and at
				// least one of the old or new IDs is valid; a switch between two invalid IDs is
				// stored without logging.
				if ((DatensatzToolkit.IsValidID(angebotsstatusID) || DatensatzToolkit.IsValidID(value)) && angebotsstatusID != value)
				{
					History.LogUpdate(WindowsControlLibrary.Globalization.Sprachtools.Translate("Angebotablehnungsgrund"));
				}
				angebotsstatusID = value;
			}
		}

		public int Chance
		{
			get
			{
				return chance;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Chance"), chance, value);
				chance = value;
			}
		}

		/// <summary>
		/// A stored 0 reads as 1, so callers never see zero; SerialAddon below follows the same
		/// rule.
		/// </summary>
		public int ChargenAddon
		{
			get
			{
				if (chargenAddon != 0)
				{
					return chargenAddon;
				}
				return 1;
			}
			set
			{
				chargenAddon = value;
			}
		}

		public int DefaultLieferanschriftID
		{
            // When delivery addresses exist, an unset (0) ID or one that matches no address is
            // replaced by the first address's ID and written back to the field, so reading can
            // change the stored value. With no addresses the stored value is returned unchanged,
            // possibly 0.
            get
            {
                if (Lieferanschriften.Count != 0)
                {
                    if (defaultLieferanschriftID == 0)
                    {
                        defaultLieferanschriftID = Lieferanschriften[0].ID;
                    }
                    else
                    {
                        bool flag = false;
                        foreach (WaWi.Belege.Allgemein.Lieferanschrift lieferanschrift in Lieferanschriften)
                        {
                            if (lieferanschrift.ID == defaultLieferanschriftID)
                            {
                                flag = true;
                                break;
                            }
                        }
                        if (!flag)
                        {
                            defaultLieferanschriftID = Lieferanschriften[0].ID;
                        }
                    }
                }
                return defaultLieferanschriftID;
            }
            set
			{
				defaultLieferanschriftID = value;
			}
		}

		public int DefaultVertreterAnteil2
		{
			get
			{
				return defaultVertreterAnteil2;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Anteil Vertreter 2 "), defaultVertreterAnteil2, value);
				defaultVertreterAnteil2 = value;
			}
		}

		public int FixeLieferanschriftID
		{
			get
			{
				return fixeLieferanschriftID;
			}
			// Values are ignored without error unless the Beleg is an EinkaufLieferschein.
			set
			{
				if (belegTyp == BelegTyp.EinkaufLieferschein)
				{
					fixeLieferanschriftID = value;
				}
			}
		}

		public int GeschäftspartnerID
		{
			get
			{
				return geschäftspartnerID;
			}
		}

		public int ID
		{
			get
			{
				return belegID;
			}
		}

		public int Lieferantennummer
		{
			get
			{
				return lieferantennummer;
			}
		}

		/// <summary>
		/// Reading goes through Währung, which may load the currency, and whenever a currency
		/// exists its decimal places override any value set through this setter.
		/// </summary>
		public override int NksBelegwährung
		{
			get
			{
				if (Währung != null)
				{
					nks_Währung = Währung.Nachkommastellen;
				}

				return nks_Währung;
			}
			set
			{
				nks_Währung = value;
			}
		}

		public int OrtID
		{
			get
			{
				UpdateStats();
				return ortID;
			}
			set
			{
				ortID = value;
			}
		}

		/// <summary>
		/// Values below 1, including 0 and negatives, read as 1, while the raw value is what gets
		/// stored and logged.
		/// </summary>
		public int PositionsnummernSchrittweite
		{
			get
			{
				if (positionsnummernSchrittweite < 1)
				{
					return 1;
				}
				return positionsnummernSchrittweite;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Positionsnummernschrittweite"), positionsnummernSchrittweite, value);
				positionsnummernSchrittweite = value;
			}
		}

		public int PreisListe
		{
			get
			{
				return preisliste;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Preisliste"), preisliste, value);
				preisliste = value;
			}
		}

		/// <summary>
		/// Version and change state here come from the row locker, separate from the logged Version
		/// property below.
		/// </summary>
		public int RowLockerVersion
		{
			get
			{
				return rowLocker.Version;
			}
		}

		public int SerialAddon
		{
			get
			{
				if (serialAddon != 0)
				{
					return serialAddon;
				}
				return 1;
			}
			set
			{
				serialAddon = value;
			}
		}

		public int Version
		{
			get
			{
				return version;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Version"), version, value);
				version = value;
			}
		}

		public int VertragID
		{
			get
			{
				return vertragid;
			}
			set
			{
				vertragid = value;
			}
		}

		public long BelegNummer
		{
			get
			{
				return belegnummer;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Belegnummer"), belegnummer, value);
				belegnummer = value;
			}
		}

		public string BelegNummer2
		{
			get
			{
				return belegnummer2;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Belegnummer 2"), belegnummer2, value);
				belegnummer2 = value;
			}
		}

		public string Fakturahinweis
		{
			get
			{
				return fakturahinweis;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fakturahinweis"), fakturahinweis, value);
				fakturahinweis = value;
			}
		}

		/// <summary>
		/// The label for the due date depends on the Beleg type; for an Einkaufsliste it switches
		/// on EinlagerungErzeugen, and every unlisted type falls back to Liefertermin.
		/// </summary>
		public string FälligkeitsDatumBez
		{
			get
			{
				switch (belegTyp)
				{
					case BelegTyp.ArtikelAngebot:
					case BelegTyp.ArtikelEinkaufsAngebot:
						return WindowsControlLibrary.Globalization.Sprachtools.Translate("Gültig bis");
					case BelegTyp.EinkaufEingangsrechnung:
					case BelegTyp.ArtikelKonsiAuftrag:
					case BelegTyp.ArtikelKonsiLieferschein:
					case BelegTyp.ArtikelÜberstellung:
					case BelegTyp.ArtikelRechnung:
					case BelegTyp.ArtikelKonsiRechnung:
						return WindowsControlLibrary.Globalization.Sprachtools.Translate("Fällig");
					case BelegTyp.ArtikelEinkaufsListe:
						if (!EinlagerungErzeugen)
						{
							return WindowsControlLibrary.Globalization.Sprachtools.Translate("Liefertermin");
						}
						return WindowsControlLibrary.Globalization.Sprachtools.Translate("Einlagern bis");
					default:
						return WindowsControlLibrary.Globalization.Sprachtools.Translate("Liefertermin");
				}
			}
		}

		public string LieferantenAnsp
		{
			get
			{
				return lieferantenAnsp;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Ansprechpartner"), lieferantenAnsp, value);
				lieferantenAnsp = value;
			}
		}

		public string LieferantenBez
		{
			get
			{
				return lieferantenBez;
			}
		}

		public string LieferantenBez2
		{
			get
			{
				return lieferantenBez2;
			}
		}

		public string LieferantenBez3
		{
			get
			{
				return lieferantenBez3;
			}
		}

		public string Notizen
		{
			get
			{
				return notizen;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Notizen"), notizen, value);
				notizen = value;
			}
		}

		public string ObjektBezeichnung
		{
			get
			{
				return objektBezeichnung;
			}
			set
			{
				History.OnUpdateValue(WindowsControlLibrary.Globalization.Sprachtools.Translate("Objektbezeichnung"), objektBezeichnung, value);
				objektBezeichnung = value;
			}
		}

		public string OrtName
		{
			get
			{
				return ortName;
			}
			set
			{
				ortName = value;
			}
		}

		public string VolleNummer
		{
			get
			{
				// Joins the type's short code and the number with a space.
				return BelegeToolkit.BelegTypKurzzeichen(belegTyp) + " " + belegnummer.ToString();
			}
		}

		public string WarningMessage
		{
			get
			{
				return warningMessage;
			}
		}

		public string ZahlungsbedingungMatchcode
		{
			get
			{
				if (zahlungsbedingung != null)
				{
					return zahlungsbedingung.Matchcode;
				}
				// Returns an empty string rather than null when no Zahlungsbedingung is set.
				return "";
			}
		}

		private void _RemoveBelegController_()
		{
			RemoveBelegController3();
		}

        /// <summary>
        /// The controller is informed of every ID, but the local list is left untouched for the
        /// Beleg's own ID, and false is returned without calling Add. For any other ID the result
        /// of Add is returned.
        /// </summary>
        public bool AddGesperrtenBeleg(int BelegID)
        {
            if (belegController != null)
            {
                belegController.AddGesperrtenBeleg(BelegID);
            }
            return belegID != BelegID && gesperrteHauptBelege.Add(BelegID);
        }

        /// <summary>
        /// Unlike AddGesperrtenBeleg, this adds the ID without comparing it to the Beleg's own ID.
        /// </summary>
        public void AddHauptBeleg(int HauptbelegID)
		{
			HauptBelege.Add(HauptbelegID);
		}
	}
}
