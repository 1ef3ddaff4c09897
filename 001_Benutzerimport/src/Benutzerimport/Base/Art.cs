/*
 * Four members; Null is -1, so the default value 0 is Vor_Speicherung, not Null.
 */
namespace Benutzerimport.Base
{
	public enum Art
	{
		Null = -1,
		Vor_Speicherung = 0,
		Nach_Speicherung = 1,
		Vor_Transfer = 2
	}
}
