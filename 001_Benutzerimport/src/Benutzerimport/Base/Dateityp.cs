/*
 * Unbekannt is 0, so a default-initialised value of this type is Unbekannt.
 */
namespace Benutzerimport.Base
{
	public enum Dateityp
	{
		Unbekannt = 0,
		Textdatei = 1,
		DBase = 2,
		Excel = 3
		
	}
}
