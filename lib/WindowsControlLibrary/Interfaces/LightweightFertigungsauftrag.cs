using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein Fertigungsauftrag nur mit seiner Nummer (für Meldungen der Belege): gefunden über eine
	/// Belegzuordnung (feauftragbelegzuordnung) oder eine Fremdleistung (fremdleistung -> fertigungsauftragsposition).
	/// </summary>
	public class LightweightFertigungsauftrag
	{
		private int auftragID;
		private string volleNummer;

		private LightweightFertigungsauftrag(IDataReaderEx rd)
		{
			auftragID = rd.GetInt32("AuftragID");
			volleNummer = FertigungsauftragArt.GetAuftragArtKürzel(rd.GetInt32("eArt")) + " " + rd.GetString("aAuftragNummer");
		}

		public int ID
		{
			get { return auftragID; }
		}

		/// <summary>
		/// Kürzel der Auftragsart und Auftragsnummer, z.B. "K 1234".
		/// </summary>
		public string VolleNummer
		{
			get { return volleNummer; }
		}

		public static LightweightFertigungsauftrag GetByFeAuftragBelegZuordnung(int ZuordnungID)
		{
			return Laden("SELECT fa.AuftragID, fa.eArt, fa.aAuftragNummer FROM feauftragbelegzuordnung z JOIN fertigungsauftrag fa ON fa.AuftragID=z.FeAuftragID WHERE z.ZuordnungID=@id", ZuordnungID);
		}

		public static LightweightFertigungsauftrag GetByFremdleistung(int FlID)
		{
			return Laden("SELECT fa.AuftragID, fa.eArt, fa.aAuftragNummer FROM fremdleistung fl JOIN fertigungsauftragsposition fap ON fap.PositionID=fl.FAPID JOIN fertigungsauftrag fa ON fa.AuftragID=fap.AuftragID WHERE fl.FLID=@id", FlID);
		}

		private static LightweightFertigungsauftrag Laden(string Sql, int ID)
		{
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(Sql, new Parameter("id", ID)))
				return rd.Read() ? new LightweightFertigungsauftrag(rd) : null;
		}
	}
}
