/*
 * Exception for an invalid work step, carrying its message, free integer flags and a severity.
 */
namespace PPS.Planung.Arbeitsgänge
{
	public class ArbeitsgangNotValidException : System.Exception
	{
		public int Flags = 0;
		public AGExceptionMöglichkeit Abbruchbedingung;		
		public string ExceptionText
		{
			set { exText = value; }
			get { return exText; }
		}
		private string exText = "";
		/// <summary>
		/// Message and ExceptionText start equal, but only ExceptionText can change afterwards.
		/// </summary>
		public ArbeitsgangNotValidException(string exText) : base(exText)
		{
			ExceptionText = exText;
		}

		public enum AGExceptionMöglichkeit
		{
			Hinweis = 1,
			Abbruch = 2,
		}
	}
}
