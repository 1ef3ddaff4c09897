/*
 * Holds one supplier assignment (supplier, catalog article, discount and purchase price) together
 * with an optional quantity bracket. GetStaffelPasst tests a planned quantity against that
 * bracket.
 */
namespace PPS.Planung.Technologien.Kalkulation
{
	public class LieferantenZuordnung
	{
		public int LieferantID;
		public int KatalogartikelID;
		public int RabattID;

		public decimal Ekp;

		private decimal menge;
		private bool mengeAb = true;

		public LieferantenZuordnung()
		{
		}

		public LieferantenZuordnung(int LieferantID, int KatalogartikelID, int RabattID, decimal ekp)
		{
			this.LieferantID = LieferantID;
			this.KatalogartikelID = KatalogartikelID;
			this.RabattID = RabattID;
			this.Ekp = ekp;
		}

		public LieferantenZuordnung(int LieferantID, int KatalogartikelID, int RabattID, decimal ekp, bool MengeAb, decimal Menge) : this(LieferantID, KatalogartikelID, RabattID, ekp)
		{
			this.mengeAb = MengeAb;
			this.menge = Menge;
		}

		public bool GetStaffelPasst(decimal ppsmenge)
		{
			// With menge 100 and mengeAb true, the bracket matches 100 or more. With mengeAb
			// false, it matches 100 or less. A menge of zero matches any quantity.
			if(menge == decimal.Zero || (mengeAb &&  menge <= ppsmenge) || (!mengeAb && menge >= ppsmenge))
				return true;
			else
				return false;
		}

		public void SetStaffelPasst()
		{
			// Zeroing the bracket quantity makes every later GetStaffelPasst call return true.
			menge = 0;
		}
	}
}
