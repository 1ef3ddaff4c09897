namespace Benutzerimport.Base
{
	/// <summary>
	/// DateiBinaryReader
	/// </summary>
	public class DateiBinaryReader
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DateiBinaryReader()
		{
		}
	}
}
