/*
 * Search result subtype holding two separate integer IDs, StücklistenID and StücklistenObjektID,
 * each exposed through a plain get/set property with no checks.
 */
namespace WaWi.Artikel.Serials {
	public class StücklistenObjekt:SuchergebnisObjekt {
		private int stücklistenID;
		private int stücklistenObjektID;

		public int StücklistenID {
			get {
				return this.stücklistenID;
			}

			set {
				this.stücklistenID = value;
			}
		}

		public int StücklistenObjektID {
			get {
				return this.stücklistenObjektID;
			}
			set {
				this.stücklistenObjektID = value;
			}
		}
	}
}
