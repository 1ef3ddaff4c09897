/*
 * Three members valued 0 to 2, where Nein is the default value.
 */
namespace KundenkatalogModul
{
	public enum KundenkatalogVerwenden { Nein, NurSuche, AlsEingabeZulassen }
}
