/*
 * Six members valued 0 to 5, where Inventurwert is the default.
 */
namespace InventurModul
{
	public enum Wertbasis { Inventurwert, EKPmanuell, LetzterEKP, DurchEKP, NiederstwertPrinzip, DurchLager }
}
