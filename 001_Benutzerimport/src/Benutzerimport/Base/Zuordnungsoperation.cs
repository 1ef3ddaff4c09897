/*
 * Three members; Null is -1, so the default value 0 is Lesen, not Null.
 */
namespace Benutzerimport.Base
{
	public enum Zuordnungsoperation
	{
		Null = -1,
		Lesen = 0,
		Schreiben = 1
	}
	
}
