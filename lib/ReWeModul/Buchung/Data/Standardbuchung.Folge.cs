using System;
using System.Windows.Forms;
using BuchungModul;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Kostenstelle;
using FiBuModul.Sachkonto;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace ReWeModul.Buchung.Data
{
	/// <summary>
	/// Helpers of the booking the pieces of Standardbuchung call and none declares: dates of the
	/// carry-forward, loading the lines, cost centres, rate differences, the follow-up message.
	/// </summary>
	public partial class Standardbuchung
	{
		/// <summary>The first day of the fiscal year that begins in the given year.</summary>
		public DateTime Datumholen(int jahr)
		{
			return new DateTime(jahr, fibuParameter.DateBeginnJahr.Month, 1);
		}

		private void Buchungvorgängeladen()
		{
			buchungsvorgänge = new System.Collections.Generic.List<Buchungsvorgang>();
			foreach (string id in dbConn.getSingleColumn("SELECT BuchungvorgangID FROM buchungsvorgang WHERE BuchungID=" + ID))
			{
				buchungsvorgänge.Add(new Buchungsvorgang(user, int.Parse(id)));
			}
		}

		/// <summary>
		/// Cost centres and cost units are charged the net amount, Betrag less the tax, and only on
		/// general ledger sides.
		/// </summary>
		public void KostenstellenVerbuchen()
		{
			if (kstHaben != null && KontoHaben.KontoArt == KontoArt.Sachkonto)
				new Kostenstelle(user, kstHaben.ID).UmsatzBuchen((SachKonto)KontoHaben, 0, Betrag - SteuerBetrag[0], AktPeriode);
			if (kstSoll != null && KontoSoll.KontoArt == KontoArt.Sachkonto)
				new Kostenstelle(user, kstSoll.ID).UmsatzBuchen((SachKonto)KontoSoll, Betrag - SteuerBetrag[0], 0, AktPeriode);
			if (ktrSoll != null && KontoSoll.KontoArt == KontoArt.Sachkonto)
				new Kostenstelle(user, ktrSoll.ID).UmsatzBuchen((SachKonto)KontoSoll, Betrag - SteuerBetrag[0], 0, AktPeriode);
			if (ktrHaben != null && KontoHaben.KontoArt == KontoArt.Sachkonto)
				new Kostenstelle(user, ktrHaben.ID).UmsatzBuchen((SachKonto)KontoHaben, 0, Betrag - SteuerBetrag[0], AktPeriode);
		}

		/// <summary>
		/// True when the item leaves no rate difference to book: no gain or loss was computed, or
		/// the item is in the client's currency.
		/// </summary>
		public static bool KursdifferenzNichtVorhanden(OffenePosten op, int währungID)
		{
			return op.KursGuV == 0m || währungID == WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.WährungID;
		}

		/// <summary>Tells the user which follow-up booking was written (both accounts and the amount).</summary>
		public static void MeldungFolgebuchungAusgeben(string art, string sollNr, string sollBezeichnung, string habenNr, string habenBezeichnung, decimal betrag)
		{
			MessageBox.Show(ZephirBaseForm4.MainWindow,
				Sprachtools.Translate("Es wurde eine Folgebuchung ({0}) erzeugt:\nSoll {1} {2}\nHaben {3} {4}\nBetrag {5}", art, sollNr, sollBezeichnung, habenNr, habenBezeichnung, betrag.ToString("N2")),
				Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		/// <summary>
		/// Posts the follow-up tax entry (input tax to output tax) for tax keys whose cost account
		/// (purchase) or revenue account (sale) has Folgebuchung set, as BelegBuchung.Folgebuchung
		/// does for documents: the keys' net values at the standard rate (16 % for document dates
		/// from July to December 2020), only the first such account and later keys on it. The
		/// follow-up is linked through EUBuchungID.
		/// </summary>
		private void Folgebuchung()
		{
			if (EUBuchungID != 0)
			{
				return;
			}
			bool einkauf = KontoSoll.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Lieferant;
			decimal steuersatz = (Belegdatum.Date < new DateTime(2021, 1, 1) && Belegdatum > new DateTime(2020, 6, 30, 23, 59, 59))
				? FiBuParameter.Steuersatz16 / 100 : FiBuParameter.Steuersatz19 / 100;
			decimal vstbetrag = decimal.Zero;
			SachKonto folgeKonto = null;
			for (int i = 0; i < stSchl.Length; i++)
			{
				SachKonto konto = stSchl[i] == null ? null : (SachKonto)(einkauf ? stSchl[i].Kostenkonto : stSchl[i].Erlöskonto);
				if (konto != null && konto.Folgebuchung && konto.MwStKonto != null && konto.VstKonto != null
					&& (folgeKonto == null || folgeKonto.ID == konto.ID))
				{
					vstbetrag += StSchlWert[i] * steuersatz;
					folgeKonto = konto;
				}
			}
			if (vstbetrag == decimal.Zero)
			{
				return;
			}
			Standardbuchung follow = new Standardbuchung(user);
			follow.KontoSoll = folgeKonto.VstKonto;
			follow.KontoHaben = folgeKonto.MwStKonto;
			follow.Belegnummer1 = Belegnummer1;
			follow.Belegnummer2 = Belegnummer2;
			follow.Belegdatum = Belegdatum;
			follow.BuchungDatum = dbConn.GetDateTime().Date;
			follow.Betrag = vstbetrag;
			follow.Währung = Währung;
			follow.Kurs = Kurs;
			follow.Zahlungsbedingung = Zahlungsbedingung;
			follow.BuchungText = BuchungText;
			follow.Fakturahinweis = Fakturahinweis;
			follow.Herkunft = Herkunft.Sonstiges;
			follow.AktPeriode = AktPeriode;
			follow.SitzungID = SitzungID;
			follow.DatevAktiv = false;
			follow.AktStSchl = FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(user, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer);
			follow.SteuerBetrag[0] = decimal.Zero;
			follow.DatevSchl = 0;
			follow.StandardBuchungVerbuchen();
			if (!follow.KonsistenzPrüfungSumme())
			{
				throw new ZephirIllegalOperationException(KonsistenzWarnung_Summe);
			}
			EUBuchungID = follow.ID;
			dbConn.UpdateValues("buchung", "BuchungID=" + ID, new DatabaseLibrary.Parameter("EUBuchungID", EUBuchungID));
			MeldungFolgebuchungAusgeben(Sprachtools.Translate("Steuer"),
				follow.KontoSoll.KontoNr.ToString(), follow.KontoSoll.Bezeichnung,
				follow.KontoHaben.KontoNr.ToString(), follow.KontoHaben.Bezeichnung, vstbetrag);
		}
	}
}
