namespace Benutzerimport.Base
{
	/// <summary>
	/// Placeholder with no members beyond the constructor.
	/// </summary>
	public class ExcelReader
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ExcelReader()
		{
		}
	}
}
