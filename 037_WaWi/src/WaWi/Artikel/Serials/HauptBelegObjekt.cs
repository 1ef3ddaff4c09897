/*
 * Search result subtype that adds a BelegID, kept in a private field behind a plain get/set
 * property.
 */
namespace WaWi.Artikel.Serials {
	public class HauptBelegObjekt:SuchergebnisObjekt {
		#region private Variablen
		private int belegID;
		#endregion

        #region Property

		public int BelegID {
			get {
				return this.belegID;
			}

			set {
				this.belegID = value;
			}
		}
		#endregion
	}
}
