namespace PPS.Planung.Kapazitätsplanung
{
	/// <summary>
	/// Eine Position der Kapazitätsterminierung nach Kalenderwochen (Tabelle kwterminierungposition).
	/// </summary>
	public class kwTerminierungPosition
	{
		public kwTerminierungPosition(int KwPositionID)
		{
			this.KwPositionID = KwPositionID;
		}

		public int KwPositionID { get; private set; }
	}
}
