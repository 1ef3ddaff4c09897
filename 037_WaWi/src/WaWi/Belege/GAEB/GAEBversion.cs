/*
 * Lists three GAEB versions as an enum, valued 0 to 2 in declaration order.
 */
namespace WaWi.Belege.GAEB {
	public enum GAEBversion {
		GAEB90,
		GAEB2000,
		GAEBXML
	}
}
