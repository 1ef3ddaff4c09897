/*
 * Three schemes with fixed values 0 to 2; EKPManuell is 0.
 */
namespace PPS.Einrichtung
{
	public enum BGKalkschema
	{
		EKPManuell = 0,
		EKPEingestellt = 1,
		EKPKalkuliert = 2
	}
}
