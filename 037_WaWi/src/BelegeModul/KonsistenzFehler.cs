namespace BelegeModul
{
	/// <summary>
	/// Summary description for KonsistenzFehler.
	/// </summary>
	public class KonsistenzFehler
	{
		/// <summary>
		/// Created empty; the caller sets Typ and Message directly.
		/// </summary>
		public KonsistenzFehler()
		{
		}

		public KonsistenzFehlerTyp Typ;

		public string Message;
	}
}
