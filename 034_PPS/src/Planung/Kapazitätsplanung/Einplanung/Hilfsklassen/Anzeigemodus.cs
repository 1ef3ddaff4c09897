namespace PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen
{
	public class Anzeigemodus
	{
		#region Enumerations
		public enum Art 
		{ 
			Stunde, 
			Tag, 
			Woche, 
			Monat,
			Jahr,
			// der Name, unter dem der Converter die Stundenachse prüft
			StundenGenau = Stunde
		};

		#endregion

    #region Methods
    /// <summary>
    /// Stunde is not offered here, although the coordinate conversion supports it. Monat and Jahr
    /// are offered but throw when bars are moved.
    /// </summary>
    public static object[] GetAnzeigeModi()
    {
      return new object[] { Art.Tag, Art.Woche, Art.Monat, Art.Jahr};
    }
    #endregion
  }
}
