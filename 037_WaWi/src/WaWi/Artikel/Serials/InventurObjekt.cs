/*
 * Search result subtype adding an inventory ID and a customer text.
 */
namespace WaWi.Artikel.Serials {
	public class InventurObjekt:SuchergebnisObjekt {
		private int inventurID;

		/// <summary>
		/// Starts as an empty string, so KundenBezeichnung reads empty rather than null until set.
		/// </summary>
		private string kundenBezeichnung = "";
		public int InventurID {
			get {
				return this.inventurID;
			}

			set {
				this.inventurID = value;
			}
		}

		public string KundenBezeichnung {
			get {
				return this.kundenBezeichnung;
			}

			set {
				this.kundenBezeichnung = value;
			}
		}
	}
}
