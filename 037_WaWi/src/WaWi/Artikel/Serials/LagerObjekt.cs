/*
 * Search result subtype adding a purchase price EKP and an integer object ID.
 */
namespace WaWi.Artikel.Serials {
	public class LagerObjekt:SuchergebnisObjekt {
		private decimal ekp;
		private int lagerEinzelObjektID;
		public decimal EKP {
			get {
				return this.ekp;
			}

			set {
				this.ekp = value;
			}
		}

		/// <summary>
		/// The property name differs from its backing field lagerEinzelObjektID, but both hold the
		/// same value.
		/// </summary>
		public int LagerObjektID {
			get {
				return this.lagerEinzelObjektID;
			}

			set {
				this.lagerEinzelObjektID = value;
			}
		}
	}
}
