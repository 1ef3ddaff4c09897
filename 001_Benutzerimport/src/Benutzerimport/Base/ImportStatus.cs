/*
 * Six members 0 to 5; the default 0 is Auslesen, not None, which is 5.
 */
namespace Benutzerimport.Base
{
	public enum ImportStatus
	{
		Auslesen = 0,
		Bearbeiten = 1,
		Übertragen = 2,
		Erstellen = 3,
		Löschen = 4,
		None = 5
	}
}
