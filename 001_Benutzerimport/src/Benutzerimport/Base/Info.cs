/*
 * Two public string fields; as a struct it is copied on assignment, so changing a copy leaves the
 * original unchanged.
 */
namespace Benutzerimport.Base
{
	public struct Info
	{
		public string neuID;
		public string Text;
	}
}
