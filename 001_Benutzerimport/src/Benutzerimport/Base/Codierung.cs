/*
 * Three members; NULL is 0, so an uninitialised field of this type reads as NULL.
 */
namespace Benutzerimport.Base
{
	public enum Codierung
	{
		NULL = 0,
		ASCII = 1, 
		ANSI = 2
	}
}
