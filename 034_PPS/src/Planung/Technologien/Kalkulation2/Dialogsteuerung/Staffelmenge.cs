namespace PPS.Planung.Technologien.Kalkulation2.Dialogsteuerung
{
	/// <summary>
	/// Ein Element dieser Collection enthält einen Wert für die Staffelmenge und den jeweiligen Schritt.
	/// </summary>
	public class Staffelmenge
	{
		/// <summary>
		/// One step of the scale: the quantity and its 1-based step number.
		/// </summary>
		private decimal menge;
		/// <summary>
		/// Kept as a decimal even though it only counts steps.
		/// </summary>
		private decimal schritt;

		//Konstruktor
		public Staffelmenge()
		{
            
		}

		public decimal Menge
		{
			get { return menge; }
			set { menge = value; }
		}

		public decimal Schritt
		{
			get { return schritt; }
			set { schritt = value; }
		}
	} // end Class
}
