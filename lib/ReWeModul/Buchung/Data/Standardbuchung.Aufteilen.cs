using System;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Misc;
using FiBuModul.Base;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Zahlungsbedingungen;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace ReWeModul.Buchung.Data
{
	/// <summary>
	/// Die aufgeteilte Buchung (AufteilenBuchen): nach der älteren BuchungModul-Kopie, auf den
	/// Buchungsvorgängen der neueren Klasse.
	/// </summary>
	public partial class Standardbuchung
	{
		/// <summary>
		/// Bucht die Zeilen (Hilfskonten) einer aufgeteilten Buchung: Kopf, wiederkehrende Buchung
		/// und OP, dann je Zeile Netto (mit Steuerschlüssel) bzw. Brutto auf das Konto, Forderungen/
		/// Verbindlichkeiten bei Personenkonten und die Steuer; alles in einer Transaktion.
		/// </summary>
		public void AufteilenVerbuchen(Steuerschlüssel[] Steuerschlüssel, List<Hilfskonto> Konten)
		{
			this.Konten = Konten;
			stSchl = Steuerschlüssel;
			// Kontonummer 0 ist das Gegenkonto jeder Zeile einer aufgeteilten Buchung.
			IKontoInterface kheit = KontoFactory.CreateKonto(user, 0, KontoArt.Sachkonto);

			try
			{
				dbConn.BeginTransaction();
				for (int j = 0; j < stSchl.Length; j++)
				{
					Steuersatz[j] = 0.00M;
					SteuerBetrag[j] = 0.00M;
				}
				// Steuer je Schlüssel über alle Zeilen mit diesem Schlüssel.
				foreach (Hilfskonto hk in Konten)
				{
					for (int k = 0; k < stSchl.Length; k++)
					{
						if (DatensatzToolkit.Vergleich(hk.Steuerschlüssel, stSchl[k]))
						{
							Steuersatz[k] = hk.Steuerschlüssel.Steuersatz;
							SteuerBetrag[k] = SteuerBetrag[k] + (hk.BruttoBetrag - hk.NettoBetrag);
						}
					}
				}

				BuchungVerbuchen();

				if (PeriodischVerbuchen)
				{
					new WiederkehrendeBuchung(user, this, Konten)
					{
						wdhZahlbedingungID = WiederkehrendeZBEDID == -1 ? Zahlungsbedingung.GetStandardZBedingung(user).ID : WiederkehrendeZBEDID,
						SollBesteuerung = fibuParameter.SollBesteuerung
					}.Save();
				}

				OPVerbuchen();

				foreach (Hilfskonto hk in Konten)
				{
					// Bei Debitoren, Kreditoren und Sammelkonten gilt der Ausgangstext.
					if (hk.Konto.KontoArt == KontoArt.Kunde || hk.Konto.KontoArt == KontoArt.Lieferant || hk.Konto.Funktion == KontoFunktion.Sammelkonto)
						BuchungText = AusgangBuchText;
					else
						BuchungText = hk.BuchungText;

					KontoSeite seite = hk.KontoSeite;
					decimal soll = seite == KontoSeite.Soll ? hk.Betrag : 0;
					decimal haben = seite == KontoSeite.Haben ? hk.Betrag : 0;
					if (hk.Kostenstelle != null)
						hk.Kostenstelle.UmsatzBuchen((SachKonto)hk.Konto, soll, haben, aktPeriode);
					if (hk.Kostenträger != null)
						hk.Kostenträger.UmsatzBuchen((SachKonto)hk.Konto, soll, haben, aktPeriode);

					// Mit Steuerschlüssel bekommt das Konto den Nettobetrag, sonst den Bruttobetrag.
					aktBuchVorgang = new Buchungsvorgang(this, hk.Konto, kheit, hk.Steuerschlüssel.ID != 0 ? hk.NettoBetrag : hk.BruttoBetrag,
						seite, hk.Kostenstelle, hk.Kostenträger, hk.Steuerschlüssel, BuchungText, 0);

					if (hk.Konto.KontoArt == KontoArt.Kunde)
						aktBuchVorgang = new Buchungsvorgang(this, fibuParameter.Forderungenkonto, kheit, hk.Betrag, seite, null, null, hk.Steuerschlüssel, BuchungText, 0);
					else if (hk.Konto.KontoArt == KontoArt.Lieferant)
						aktBuchVorgang = new Buchungsvorgang(this, fibuParameter.Verbindlichkeitenkonto, kheit, hk.Betrag, seite, null, null, hk.Steuerschlüssel, BuchungText, 0);

					if (hk.Steuerschlüssel.ID != 0)
					{
						decimal steuerbetrag = hk.BruttoBetrag - hk.NettoBetrag;
						if (hk.Konto.Funktion == KontoFunktion.Mehrwertst)
							aktBuchVorgang = new Buchungsvorgang(this, hk.Steuerschlüssel.MwStKonto, kheit, steuerbetrag, seite, null, null, hk.Steuerschlüssel, "MwSt. " + hk.BuchungText, 0);
						else if (hk.Konto.Funktion == KontoFunktion.Vorst)
							aktBuchVorgang = new Buchungsvorgang(this, hk.Steuerschlüssel.VstKonto, kheit, steuerbetrag, seite, null, null, hk.Steuerschlüssel, "VorSt. " + hk.BuchungText, 0);
					}
				}

				if (!KonsistenzPrüfungSumme()) throw new ZephirIllegalOperationException(KonsistenzWarnung_Summe);
				if (!KonsistenzPrüfungOPSumme()) throw new ZephirIllegalOperationException(KonsistenzWarnung_OPSumme);

				dbConn.Commit();
				isnew = false;
				modified = false;
				aufteilen = false;
			}
			catch (ApplicationException aex)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler in der Buchung aufgetreten!\n{0}", aex.Message));
			}
			catch (Exception)
			{
				dbConn.Rollback();
				throw;
			}
		}
	}
}
