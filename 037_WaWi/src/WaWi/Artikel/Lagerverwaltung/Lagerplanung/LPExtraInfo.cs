/*
 * Plain data holder pairing a ZephirDate value with a BelegTyp.
 */
using WindowsControlLibrary.Belege;

namespace WaWi.Artikel.Lagerverwaltung.Lagerplanung
{
	class LPExtraInfo
	{
		public DatabaseLibrary.ZephirDate Fällig2;
		public BelegTyp BelegTyp;
	}
}
