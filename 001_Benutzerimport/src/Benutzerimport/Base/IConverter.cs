using System;

namespace Benutzerimport.Base
{
	/// <summary>
	/// Zusammenfassung für IConverter.
	/// </summary>
	public class IConverter
	{


		public IConverter()
		{
		}

		/// <summary>
		/// Inserts dots after the 4th and 6th characters: "20040101" gives "2004.01.01". Input that
		/// already contains a dot is returned unchanged. An empty string returns null.
		/// </summary>
		public static string DateTimeConverter(string s)
		{
			// 20040101 to 2004.01.01
			if (s.IndexOf ('.') != -1) return s; //here is a dot!
			string x = null;
			for (int i=0; i < s.ToCharArray().Length; i++)
			{
				if (i == 3 || i == 5) 
				{
					x = x + s[i];
					x += ".";
				}
				else x = x + s[i];
			}
			return x;
		}
	}
}
