namespace PPS.Planung.Technologien.Kalkulation2 {
	/// <summary>
	/// Beschreibt die Zuordnung eines Lieferanten für die Beschaffung eines Artikels.
	/// </summary>
	public class LieferantenZuordnung {
		public int LieferantID, KatalogartikelID, RabattID;
		private decimal menge=0;
		/// <summary>
		/// True means the tier applies from the quantity upward; false means up to the quantity.
		/// </summary>
		private bool mengeAb=true;

		// Standard-Konstruktor.
		public LieferantenZuordnung() {
		}

		/* Konstruktor, der die Zuordnung eines Lieferanten anlegt. */
		public LieferantenZuordnung(int LieferantID, int KatalogartikelID, int RabattID) {
			this.LieferantID=LieferantID;
			this.KatalogartikelID=KatalogartikelID;
			this.RabattID=RabattID;
		}

		/* ... und ein weiterer Konstruktor, der auch die Mengenstaffel berücksichtigt. */
		public LieferantenZuordnung(int LieferantID, int KatalogartikelID, int RabattID, bool MengeAb, decimal Menge) : this(LieferantID, KatalogartikelID, RabattID) {
			mengeAb=MengeAb;
			menge=Menge;
		}

		/* Stellt fest und gibt zurück, ob die Menge der Items dieser Position auch in die Kalkulation hineingehört,
		 * wenn eine Lieferanten-Mengenstaffel vorhanden ist */
		public bool GetStaffelPasst(decimal ppsmenge) {
			// A quantity of 0 means no tier, so every quantity fits. Example: tier 100 "ab" fits
			// 100 and 150 but not 99; both bounds are inclusive.
			if(menge==0 || (mengeAb==true && menge<=ppsmenge) || (mengeAb==false && menge>=ppsmenge)) return true;
			return false;
		}

		/* Die Mengenstaffel so definieren, dass sie auf jeden Fall passt */
		public void SetStaffelPasst() {
			menge=0;
		}
	}
}
