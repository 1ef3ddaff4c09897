/*
 * Four price bases, each with a fixed integer value from 0 to 3.
 */
namespace WaWi.Belege.BaseGUI
{
	public enum PreisbasisEnum : int{
		Katalogartikel = 0,
		Stammartikel   = 1,
		Selbstkostenpreis = 2,
		Automatisch = 3
	}
}
