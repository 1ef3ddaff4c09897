/*
 * This is the type of ST1.scn, and None is 0, so new ST1 values start there.
 */
namespace StücklistenModul
{
	public enum SCNr
	{
		None, Next, Nr
	}
}
