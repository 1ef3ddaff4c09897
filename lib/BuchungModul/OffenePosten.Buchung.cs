using FiBuModul.Base;
using FiBuModul.Steuerschlüssel;
using ReWeModul.Buchung.Data;
using WindowsControlLibrary;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace BuchungModul
{
	/// <summary>
	/// Members of the open item the newer booking chain (ReWeModul.Buchung.Data) uses and the only
	/// copy of OffenePosten lacks.
	/// </summary>
	public partial class OffenePosten
	{
		private Steuerschlüssel skontosteuerschlüssel;

		public OffenePosten(Benutzerverwaltung.User user, Standardbuchung AktBuchung, IKontoInterface Konto, Steuerschlüssel stSchl)
			: this(user, AktBuchung, Konto)
		{
			skontosteuerschlüssel = stSchl;
		}

		/// <summary>The tax key of the discount; without one set, the key of the item's booking.</summary>
		public Steuerschlüssel Skontosteuerschlüssel
		{
			get { return skontosteuerschlüssel ?? (AktBuchung == null ? null : AktBuchung.AktStSchl); }
			set { skontosteuerschlüssel = value; }
		}

		/// <summary>The item's turnover: Soll minus Haben.</summary>
		public decimal Umsatz
		{
			get { return UmsatzSoll - UmsatzHaben; }
		}

		/// <summary>
		/// Computes the rate gain or loss (KursGuV) of settling the item at Zahlungskurs: for the
		/// same foreign currency at another rate the amount is recalculated at the payment rate and
		/// the difference kept; otherwise it is 0.
		/// </summary>
		public void KursGuVBerechnen(bool vollständig, IKontoInterface kontoSoll, IKontoInterface kontoHaben, bool isFremdwährung, int nachkommaStelle, Steuerschlüssel stSchl)
		{
			decimal betragFibu = System.Math.Abs(Restbetrag);
			if (!vollständig || !isFremdwährung || Kurs == Zahlungskurs || Zahlungskurs == 0 || Währung == null || Währung.ID == Benutzerverwaltung.User.Current.Mandant.WährungID)
			{
				KursGuV = 0.0M;
				return;
			}
			decimal betragbuch = FMath.Round(FMath.Round(betragFibu * Kurs, nachkommaStelle) / Zahlungskurs, nachkommaStelle);
			// The sign starts from the item type; negative turnover and supplier bookings flip it.
			bool positiv = (OffenerPostenTyp == OPTyp.Gutschrift);
			if (UmsatzSoll < 0 || UmsatzHaben < 0)
				positiv = !positiv;
			if (kontoSoll.KontoArt == KontoArt.Lieferant || kontoHaben.KontoArt == KontoArt.Lieferant)
				positiv = !positiv;
			KursGuV = positiv ? betragFibu - betragbuch : betragbuch - betragFibu;
		}
	}
}
